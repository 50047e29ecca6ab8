/*
 * Fills PredictionDocument with prediction text for a WPF user control. Each Show method clears
 * the document, gets its text, mostly from the shared static GlobalFunction.gPredictionText after
 * a Prediction or Yogas call, and adds styled runs or paragraphs. The dasa paths first pass that
 * text through ApplyDasaMarkers or ResolveSubDasaText, which replace markers with dates, age
 * branches and mantra names. MatchingIndex and monthIndex pick the reading, and each Show method
 * ends by copying PredictionFromDBFlag into FromDatabase and setting akes and aket.
 * RunChartPrediction sends chart matching to a lazily created DallaRa.Matrimony and then to a
 * render method.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Resources;

using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrediction : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Shows a dasa reading as two paragraphs: a heading holding rasi, then the reading after
        /// ApplyDasaMarkers has filled in the dates from sStrings and settled the age branch.
        /// planetPosition and planetDegs are only passed on to the reading lookup.
        /// </summary>
        internal void ShowDasaReading(
            string rasi, short[] planetPosition, double[] planetDegs,
            string[] sStrings)
        {
            // strs is never changed, so this method always leaves akes as an empty string.
            string strs = "";
            PredictionDocument.Blocks.Clear();
            // A new Prediction is made on each call, and the text used below is read from
            // GlobalFunction.gPredictionText after GetDasaReading, with monthIndex narrowed to a
            // byte.
            Prediction prediction = new Prediction();
            prediction.GetDasaReading((short)MatchingIndex, akem, (byte)monthIndex,
                planetPosition, planetDegs);
            // Stays a default FontFamily unless PredictionFontFamily is 1 or 2, and only the body
            // run uses it.
            System.Windows.Media.FontFamily fmmy1 = new System.Windows.Media.FontFamily();
            ThemePalette NVCs;
            NVCs = GlobalState.LoadDefaultFontScheme();
            if (GlobalFunction.PredictionFontFamily == 1)
                fmmy1 = NVCs.TextFamily11;
            else if (GlobalFunction.PredictionFontFamily == 2)
                fmmy1 = NVCs.TextFamily13;

            // Must run before the body run is built, because it rewrites
            // GlobalFunction.gPredictionText in place and the run reads the rewritten text.
            ApplyDasaMarkers(sStrings);
            PredictionDocument.TextAlignment = System.Windows.TextAlignment.Justify;
            System.Windows.Documents.Run PredictionDataText_Run1 = new System.Windows.Documents.Run();
            PredictionDataText_Run1.Text = rasi;

            // The heading always uses akeq.TextFamily11 with ThemeColor03 on ThemeColor01,
            // whatever the prediction font setting is.
            PredictionDataText_Run1.FontFamily = akeq.TextFamily11;
            PredictionDataText_Run1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            PredictionDataText_Run1.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor01);

            PredictionDataText_Run1.FontSize = aken;
            PredictionDocument.Blocks.Add(new System.Windows.Documents.Paragraph(PredictionDataText_Run1));
            PredictionDataText_Run1 = new System.Windows.Documents.Run();
            // The leading line break starts the body paragraph on a fresh line, which adds space
            // below the heading.
            PredictionDataText_Run1.Text = "\r\n" + DallaRa.GlobalFunction.gPredictionText;
            PredictionDataText_Run1.FontFamily = fmmy1;
            PredictionDataText_Run1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            PredictionDataText_Run1.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor01);

            PredictionDataText_Run1.FontSize = aken;
            PredictionDocument.Blocks.Add(new System.Windows.Documents.Paragraph(PredictionDataText_Run1));
            // Clears the shared flag and mirrors it, so FromDatabase is always false after this
            // method.
            DallaRa.GlobalFunction.PredictionFromDBFlag = false;
            FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;
            akes = strs;
            // This method never sets the document-level font, so aket records whatever font an
            // earlier call left there.
            aket = PredictionDocument.FontFamily;
        }

        /// <summary>
        /// Rewrites GlobalFunction.gPredictionText by walking five markers in a fixed order:
        /// &lt;MDFrom&gt;, &lt;MDTo&gt;, an age If marker, &lt;ELSE&gt; or &lt;Else&gt;, and
        /// &lt;EndIf&gt;. It copies the text between them and puts dasa dates in place of the first
        /// two. Each search starts just after the last marker found, so a marker that sits before
        /// an earlier one in that order is never matched. Only the first occurrence of each marker
        /// is handled, and later repeats pass through unchanged inside the copied text.
        /// </summary>
        private void ApplyDasaMarkers(string[] DasaDates)
        {
            // monthIndex picks the start date in DasaDates and the next entry gives the end date,
            // so DasaDates needs monthIndex + 2 entries when <MDTo> is present.
            byte mahaDasalordIndex = (byte)monthIndex;
            byte loop1;
            int textLength, loopfrom;
            // The MahaDasaSmall notes entry supplies the date separator once its DateSeparator=
            // prefix is stripped; it replaces every slash in the dates that are inserted.
            string NumberSeparator = DallaRa.GlobalFunction.GetTable_Notes("MahaDasaSmall", akem, 0);
            NumberSeparator = NumberSeparator.Replace("DateSeparator=", "");
            textLength = DallaRa.GlobalFunction.gPredictionText.Length;
            string predictionStr = "";
            // loop2 is the read cursor: the position just past the last marker found, where the
            // next search and copy begin.
            int loop2 = 0;
            // Stays false unless the >30 If marker is found, so when no If marker exists the Else
            // and EndIf choices use the <30 test.
            bool greaterThan30 = false;
            loopfrom = 0;
            for (loop1 = 0; loop1 < 5; loop1++)
            {
                if (loop1 == 0)
                {
                    loopfrom = DallaRa.GlobalFunction.gPredictionText.IndexOf("<MDFrom>", loop2);
                }
                else if (loop1 == 1)
                {
                    loopfrom = DallaRa.GlobalFunction.gPredictionText.IndexOf("<MDTo>", loop2);
                }
                else if (loop1 == 2)
                {
                    loopfrom = DallaRa.GlobalFunction.gPredictionText.IndexOf("<If(VPYear-DOB>30)>", loop2);
                    // The >30 form is tried first and the <30 form is searched only when it is
                    // absent, so a text holding both uses the >30 marker and keeps the other as
                    // plain text.
                    greaterThan30 = loopfrom != -1;
                    if (loopfrom == -1)
                        loopfrom = DallaRa.GlobalFunction.gPredictionText.IndexOf
                            ("<If(VPYear-DOB<30)>", loop2);
                }
                else if (loop1 == 3)
                {
                    loopfrom = DallaRa.GlobalFunction.gPredictionText.IndexOf("<ELSE>", loop2);
                    // Falls back to the mixed-case <Else> spelling when <ELSE> is not found after
                    // the cursor.
                    if (loop2 == -1 || loopfrom == -1)
                        loopfrom = DallaRa.GlobalFunction.gPredictionText.IndexOf("<Else>", loop2);
                }
                else if (loop1 == 4)
                { loopfrom = DallaRa.GlobalFunction.gPredictionText.IndexOf("<EndIf>", loop2); }

                // When a marker is missing nothing is copied and the cursor stays put, so that
                // stretch of text joins the segment before the next marker found, or the tail.
                if (loopfrom != -1)
                {
                    // The age test follows the If marker that was found, ">30" or "<30". A
                    // gap of exactly 30 satisfies neither.
                    bool SubDasaMahadaConditions = greaterThan30 ?
                        (DallaRa.GlobalFunction.ActiveSet.OptPredictionYear -
                        DallaRa.GlobalFunction.ActiveSet.DOB.Year > 30) :
                        (DallaRa.GlobalFunction.ActiveSet.OptPredictionYear -
                        DallaRa.GlobalFunction.ActiveSet.DOB.Year < 30);
                    // MDFrom, MDTo and the If marker always copy the text before them. Text before
                    // Else is kept only when the age test holds, and text before EndIf only when
                    // it does not. For example, born 1990 with prediction year 2015 gives 25, so
                    // with the "<30" marker the If branch is kept and the Else branch is dropped.
                    if (loop1 < 3 || (loop1 == 3 && SubDasaMahadaConditions) ||
                        (loop1 == 4 && !SubDasaMahadaConditions))
                    {
                        // Copies from the cursor up to, but not including, the marker.
                        predictionStr += DallaRa.GlobalFunction.gPredictionText.Substring(loop2, loopfrom - loop2);
                    }
                }

                if (loop1 == 0 && loopfrom != -1)
                {
                    // The start date is appended right after the text that came before <MDFrom>,
                    // so it takes the marker's place. GlobalState.AppendText receives the date
                    // string and akem.
                    string txt = GlobalState.AppendText(DasaDates[mahaDasalordIndex], akem);
                    predictionStr += txt.Replace("/", NumberSeparator);
                    // Skips the 8 characters of "<MDFrom>".
                    loopfrom += 8;
                }
                else if (loop1 == 1 && loopfrom != -1)
                {
                    // The end date is the entry after the start date, which assumes DasaDates
                    // holds consecutive boundaries.
                    string txt = GlobalState.AppendText(DasaDates[mahaDasalordIndex + 1], akem);
                    predictionStr += txt.Replace("/", NumberSeparator);
                    // 6 is the length of "<MDTo>".
                    loopfrom += 6;
                }
                else if (loop1 == 2)
                {
                    // Both If markers are 19 characters long, so the same skip fits whichever form
                    // was found.
                    if (loopfrom != -1)
                        loopfrom += 19;
                }
                else if (loop1 == 3)
                {
                    // Both Else spellings are 6 characters long.
                    if (loopfrom != -1)
                        loopfrom += 6;
                }
                else if (loop1 == 4)
                {
                    // 7 is the length of <EndIf>.
                    if (loopfrom != -1)
                        loopfrom += 7;
                }

                // The cursor moves only on a hit, so a missing marker never shifts where the next
                // search starts.
                if (loopfrom != -1)
                    loop2 = loopfrom;
            }

            // After the loop, loopfrom holds the EndIf result. Whether or not EndIf is present,
            // the tail from the last found marker to the end of the text is copied.
            if (loopfrom == -1)
                loopfrom = textLength;

            // The tail after the last marker found is always appended, whatever the age test
            // gives. With no markers at all, the cursor is still 0 and the whole text is copied
            // unchanged.
            predictionStr += DallaRa.GlobalFunction.gPredictionText.Substring(loop2, textLength - loop2);
            if (DallaRa.GlobalFunction.gPredictionText == "")
                DallaRa.GlobalFunction.gPredictionText = string.Empty;

            // The rebuilt text replaces the shared text, which the calling Show method then reads.
            DallaRa.GlobalFunction.gPredictionText = predictionStr;
        }

        /// <summary>
        /// Shows a maha dasa reading laid out like ShowDasaReading, but the markers are resolved by
        /// ResolveSubDasaText, which fills maha dasa and sub-period dates and a mantra name instead
        /// of age branches.
        /// </summary>
        internal void ShowMahaDasaReading(string rasi,
            string[] sStrings, byte rasiIndex, short[] planetPosition, double[] planetDegs,
            string[] planetMenusString)
        {
            string repStr = "";
            PredictionDocument.Blocks.Clear();
            Prediction prediction = new Prediction();
            prediction.GetDasaReading((short)MatchingIndex, akem, (byte)monthIndex,
                planetPosition, planetDegs);

            // sStrings holds the maha dasa dates, indexed by rasiIndex. planetMenusString holds
            // the sub-period dates, indexed by monthIndex. planetDegs[15] is truncated to a byte
            // to give the current lord, and planetPosition[monthIndex] gives the selected lord, so
            // planetDegs needs at least 16 entries.
            DallaRa.GlobalFunction.gPredictionText = ResolveSubDasaText(DallaRa.GlobalFunction.gPredictionText,
                sStrings, rasiIndex, planetMenusString,
                (byte)monthIndex,
                (byte)planetDegs[15], (byte)planetPosition[monthIndex]);
            // Same font choice as ShowDasaReading: TextFamily11 for setting 1, TextFamily13 for
            // setting 2, otherwise a default FontFamily.
            System.Windows.Media.FontFamily fmmy1 = new System.Windows.Media.FontFamily();
            ThemePalette NVCs;
            NVCs = GlobalState.LoadDefaultFontScheme();
            if (GlobalFunction.PredictionFontFamily == 1)
                fmmy1 = NVCs.TextFamily11;
            else if (GlobalFunction.PredictionFontFamily == 2)
                fmmy1 = NVCs.TextFamily13;
            PredictionDocument.TextAlignment = System.Windows.TextAlignment.Justify;
            System.Windows.Documents.Run PredictionDataText_Run1 = new System.Windows.Documents.Run();
            PredictionDataText_Run1.Text = rasi;

            PredictionDataText_Run1.FontFamily = akeq.TextFamily11;
            PredictionDataText_Run1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            PredictionDataText_Run1.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            PredictionDataText_Run1.FontSize = aken;
            PredictionDocument.Blocks.Add(new System.Windows.Documents.Paragraph(PredictionDataText_Run1));

            PredictionDataText_Run1 = new System.Windows.Documents.Run();
            PredictionDataText_Run1.Text = "\r\n" + DallaRa.GlobalFunction.gPredictionText;
            PredictionDataText_Run1.FontFamily = fmmy1;
            PredictionDataText_Run1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            PredictionDataText_Run1.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            PredictionDataText_Run1.FontSize = aken;
            
            PredictionDocument.Blocks.Add(new System.Windows.Documents.Paragraph(PredictionDataText_Run1));
            DallaRa.GlobalFunction.PredictionFromDBFlag = false;
            FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;
            // repStr is never changed, so akes is left empty here as well.
            akes = repStr;
            aket = PredictionDocument.FontFamily;
           return;
        }

        /// <summary>
        /// Returns predStr with its maha dasa date markers, sub-period date markers and at most one
        /// mantra-name marker replaced. Date markers match only when their bracketed number equals
        /// currentLord.
        /// </summary>
        private string ResolveSubDasaText(string predStr, string[] DasaDates, byte rasi,
            string[] subDasaDates, byte subDasaIndex, byte currentLord, byte selectedLord)
        {
            // The value 4 sits at index 0 and index 9, and the lookup below keeps the last match,
            // so 4 always maps to position 9.
            byte[] dasaDates = new byte[] { 4, 9, 6, 1, 2, 3, 8, 5, 7, 4 };
            int CurrentMaha = 0, SelectedMaha = 0, fromStandPoint = 0, index = 0;
            // Each match overwrites the one before it. A lord that is not in the table leaves its
            // position at 0.
            foreach (int index1 in dasaDates)
            {
                if (index1 == currentLord)
                    CurrentMaha = index;
                if (index1 == selectedLord)
                    SelectedMaha = index;
                index += 1;
            }
            // fromStandPoint counts forward steps from the current lord's position to the selected
            // one, wrapping by 9 (array length minus one). For example, current 8 at 6 and
            // selected 9 at 1 give 1 - 6 + 9 = 4. Current 6 at 2 and selected 2 at 4 give 2, and
            // equal positions give 0.
            if (CurrentMaha < SelectedMaha)
                fromStandPoint = SelectedMaha - CurrentMaha;
            if (CurrentMaha > SelectedMaha)
                fromStandPoint = (SelectedMaha - CurrentMaha) + (dasaDates.Length-1);
            // With fromStandPoint 4 and currentLord 8, these tags become <SubDasaLord4Date[8]> and
            // <SubDasaLord5Date[8]>.
            string txFrom = "<SubDasaLord" + fromStandPoint + "Date[" + currentLord + "]>";
            string txTo = "<SubDasaLord" + (fromStandPoint + 1) + "Date[" + currentLord + "]>";
            // Same separator lookup as ApplyDasaMarkers, applied to every date inserted below.
            string NumberSeparator=DallaRa.GlobalFunction.GetTable_Notes("MahaDasaSmall", akem, 0);
            NumberSeparator = NumberSeparator.Replace("DateSeparator=","");
            
            // The check accepts any <MahaDasaFrom tag, but only the tag bracketing currentLord is
            // replaced, so tags for other lords stay in the text. String.Replace swaps every
            // occurrence of the matching tag.
            if (predStr.Contains("<MahaDasaFrom"))
            {
                string dts;
                dts = GlobalState.AppendText(DasaDates[rasi], akem);
                predStr = predStr.Replace("<MahaDasaFrom[" + currentLord + "]>", dts.Replace ("/",NumberSeparator));
            }
            // Any <MahaDasaTo tag causes DasaDates[rasi + 1] to be read, so DasaDates needs rasi +
            // 2 entries whenever such a tag appears.
            if (predStr.Contains("<MahaDasaTo"))
            {
              string dts;
              dts = GlobalState.AppendText(DasaDates[rasi + 1], akem);
               predStr = predStr.Replace("<MahaDasaTo[" + currentLord + "]>", dts.Replace("/", NumberSeparator));
            }
            if (predStr.Contains(txFrom))
            {
                string dts;
                // The sub-period start comes from subDasaDates at subDasaIndex, and the end below
                // comes from the next entry.
                dts = GlobalState.AppendText(subDasaDates[subDasaIndex], akem);
                predStr = predStr.Replace(txFrom, dts.Replace("/", NumberSeparator));
            }

            if (predStr.Contains(txTo))
            {
                string dts;
                dts = GlobalState.AppendText(subDasaDates[subDasaIndex + 1], akem);
               predStr = predStr.Replace(txTo, dts.Replace("/", NumberSeparator));
            }

            string[] NavamanNames;

            // The mantra names are expanded from the DBPlanetMantraSmallNm resource on every call,
            // even when no mantra marker is present, and are indexed 0 to 8 below.
            NavamanNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBPlanetMantraSmallNm")
                , ref LanguageResources);

            if (predStr.Contains("<AstroStrings."))
            {
                // The chain stops at its first hit, so only the lowest-numbered PlanetMantraSmall
                // marker present is replaced. For example, text holding (2) and (5) gets only (2)
                // filled in.
                if (predStr.Contains("<AstroStrings.PlanetMantraSmall(0)>"))
                    predStr = predStr.Replace("<AstroStrings.PlanetMantraSmall(0)>", NavamanNames[0]);
                else if (predStr.Contains("<AstroStrings.PlanetMantraSmall(1)>"))
                    predStr = predStr.Replace("<AstroStrings.PlanetMantraSmall(1)>", NavamanNames[1]);
                else if (predStr.Contains("<AstroStrings.PlanetMantraSmall(2)>"))
                    predStr = predStr.Replace("<AstroStrings.PlanetMantraSmall(2)>", NavamanNames[2]);
                else if (predStr.Contains("<AstroStrings.PlanetMantraSmall(3)>"))
                    predStr = predStr.Replace("<AstroStrings.PlanetMantraSmall(3)>", NavamanNames[3]);
                else if (predStr.Contains("<AstroStrings.PlanetMantraSmall(4)>"))
                    predStr = predStr.Replace("<AstroStrings.PlanetMantraSmall(4)>", NavamanNames[4]);
                else if (predStr.Contains("<AstroStrings.PlanetMantraSmall(5)>"))
                    predStr = predStr.Replace("<AstroStrings.PlanetMantraSmall(5)>", NavamanNames[5]);
                else if (predStr.Contains("<AstroStrings.PlanetMantraSmall(6)>"))
                    predStr = predStr.Replace("<AstroStrings.PlanetMantraSmall(6)>", NavamanNames[6]);
                else if (predStr.Contains("<AstroStrings.PlanetMantraSmall(7)>"))
                    predStr = predStr.Replace("<AstroStrings.PlanetMantraSmall(7)>", NavamanNames[7]);
                else if (predStr.Contains("<AstroStrings.PlanetMantraSmall(8)>"))
                    predStr = predStr.Replace("<AstroStrings.PlanetMantraSmall(8)>", NavamanNames[8]);
                
            }
            // Markers that did not match are returned exactly as they were.
            return predStr;
        }

        /// <summary>
        /// Builds a remedy or reading picked by the pair MatchingIndex and monthIndex, then renders
        /// it. The 2/4 pair is laid out line by line with shloka lookups, and every other pair goes
        /// through TextLayout.MakeColouredText. A pair with no branch leaves tx empty, so only
        /// styling is applied and an empty string is rendered.
        /// </summary>
        private void ShowGemsPrediction()
        {
            string tx = "";
            Prediction prediction = new Prediction();
            PredictionDocument.Blocks.Clear();
            System.Windows.Media.FontFamily fontFamily = new System.Windows.Media.FontFamily();
            if (MatchingIndex == 1 && monthIndex == 5)
            {
                // Two gem readings for the first entry of ActiveSet.Rasi are joined into one text.
                prediction.GetGemsReading(0, DallaRa.GlobalFunction.ActiveSet.Rasi[0], akem);
                tx = DallaRa.GlobalFunction.gPredictionText;
                prediction.GetGemsReading(1, DallaRa.GlobalFunction.ActiveSet.Rasi[0], akem);
                // The second reading follows a blank line, and each of its lines starts with a
                // tab. A second text with lines A and B is added as an empty line, then a tab
                // before A and a tab before B.
                tx = tx + "\r\n\r\n\t" + DallaRa.GlobalFunction.gPredictionText.Replace("\r\n", "\r\n\t");
                DallaRa.GlobalFunction.PredictionFromDBFlag = false;
                FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;
            }
            else if (MatchingIndex == 1 && monthIndex == 6)
            {
                // This branch and the next take fixed text from resources instead of a reading
                // lookup.
                tx = LanguageResources.GetString("RemHowToWearStone");
                DallaRa.GlobalFunction.PredictionFromDBFlag = false;
                FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;
            }
            else if (MatchingIndex == 2 && monthIndex == 4)
            {
                // Only the first segment of the expanded RemSadeSati resource is used.
                tx = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("RemSadeSati"),
                    ref LanguageResources)[0];
                DallaRa.GlobalFunction.PredictionFromDBFlag = false;
                FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;
            }
            else if (MatchingIndex == 4)
            {
                if (monthIndex == 0)
                {
                    prediction.GetReading(5, (byte)monthIndex, akem);
                    tx = DallaRa.GlobalFunction.gPredictionText;
                }
                else if (monthIndex == 1)
                {
                    // For monthIndex 1, a non-empty reading 10 goes into a paragraph of two
                    // wrapping TextBlocks. The second block holds reading 11 in TextFamily12 and
                    // ThemeColor03. That paragraph is added before the main text, which is then
                    // replaced by reading 4.
                    prediction.GetReading(10, (byte)monthIndex, akem);
                    tx = DallaRa.GlobalFunction.gPredictionText;
                    // An empty reading 10 skips both TextBlocks, and reading 11 is never fetched.
                    if (tx != "")
                    {
                        ThemePalette NVCs;
                        NVCs = GlobalState.LoadDefaultFontScheme();
                        if (GlobalFunction.PredictionFontFamily == 1)
                            fontFamily = NVCs.TextFamily11;
                        else if (GlobalFunction.PredictionFontFamily == 2)
                            fontFamily = NVCs.TextFamily13;
                        System.Windows.Documents.Paragraph Paragraph1 = new System.Windows.Documents.Paragraph();
                        System.Windows.Controls.TextBlock textBlock1 = new System.Windows.Controls.TextBlock();
                        textBlock1.TextWrapping = System.Windows.TextWrapping.Wrap;
                        textBlock1.FontFamily = fontFamily;
                        textBlock1.FontSize = aken;
                        textBlock1.Text = tx + "\r\n";
                        Paragraph1.Inlines.Add(textBlock1);

                        prediction.GetReading(11, (byte)monthIndex, akem);
                        // Reading 11 overwrites the shared text, so tx has to be read again after
                        // each GetReading call.
                        tx = DallaRa.GlobalFunction.gPredictionText;
                        NVCs = GlobalState.LoadDefaultFontScheme();
                        fontFamily = NVCs.TextFamily12;
                        textBlock1 = new System.Windows.Controls.TextBlock();
                        textBlock1.TextWrapping = System.Windows.TextWrapping.Wrap;
                        textBlock1.FontFamily = fontFamily;
                        textBlock1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        textBlock1.FontSize = aken;
                        textBlock1.Text = tx;
                        Paragraph1.Inlines.Add(textBlock1);
                        PredictionDocument.Blocks.Add(Paragraph1);
                    }
                    // tx ends up as reading 4, which is what gets rendered below and stored in
                    // akes.
                    prediction.GetReading(4, (byte)monthIndex, akem);
                    tx = DallaRa.GlobalFunction.gPredictionText;
                }
            }
            else if (MatchingIndex == 5)
            {
                // In this branch and the MatchingIndex 4 branch, PredictionFromDBFlag is not
                // cleared, so FromDatabase takes whatever value the global holds after the
                // lookups.
                if (monthIndex == 1)
                {
                    prediction.GetReading(7, (byte)monthIndex, akem);
                    tx = DallaRa.GlobalFunction.gPredictionText;
                }
                else if (monthIndex == 2)
                {
                    prediction.GetReading(6, (byte)monthIndex, akem);
                    tx = DallaRa.GlobalFunction.gPredictionText;
                }
            }
            // The sade sati text is laid out line by line so shloka markers can be swapped for
            // shloka text in its own font. This path never sets the document font, so aket keeps
            // the font it had before.
            if (MatchingIndex == 2 && monthIndex == 4)
            {
                PredictionDocument.Foreground = 
                    new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                PredictionDocument.Background =
                    new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                PredictionDocument.FontSize = aken;
                PredictionDocument.TextAlignment = System.Windows.TextAlignment.Justify;
                System.Windows.Documents.Run shlokaRun;
                // Strips every trailing CRLF pair. Empty lines left inside the text are skipped in
                // the loop.
                while (tx.EndsWith("\r\n"))
                    tx = tx.Substring(0, tx.Length - 2);

                string[] BukdatArr = tx.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                string strs = "";
                int loop1;
            
                for (loop1 = 0; loop1 < BukdatArr.Length; loop1++)
                {
                    strs = BukdatArr[loop1];

                    if (BukdatArr[loop1] != "")
                    {
                        if (BukdatArr[loop1].Contains("<Shloka("))
                        {
                            // Reads the single character after <Shloka( as a 1-based number and
                            // takes that segment of RemSadeSatiShloka, so <Shloka(2)> selects
                            // index 1. Only one character is read, and the whole line is replaced
                            // by the shloka, so any other text on that line is dropped.
                            int lengthOfShlokaDetails = Convert.ToInt32(BukdatArr[loop1].Substring
                                (BukdatArr[loop1].IndexOf("<Shloka(") + 8, 1));
                            
                            strs = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("RemSadeSatiShloka"),
                                ref LanguageResources)[lengthOfShlokaDetails - 1];
                            shlokaRun = new System.Windows.Documents.Run();
                            {
                                // Shloka lines use TextFamily12 and plain lines use TextFamily11,
                                // and each line becomes its own paragraph.
                                shlokaRun.FontFamily = akeq.TextFamily12;
                                shlokaRun.Text = strs;
                            }
                            PredictionDocument.Blocks.Add(
                                 new System.Windows.Documents.Paragraph(shlokaRun));
                        }
                        else
                        {
                            shlokaRun = new System.Windows.Documents.Run();
                            {
                                shlokaRun.FontFamily = akeq.TextFamily11;
                                shlokaRun.Text = strs;
                                }
                            PredictionDocument.Blocks.Add(
                                 new System.Windows.Documents.Paragraph(shlokaRun));
                        }
                    }
                }
            }
            else
            {
                // The wear-the-stone text always uses akeq.TextFamily11. Every other path follows
                // the prediction font setting, and the document font stays unchanged when that
                // setting is neither 1 nor 2.
                if (MatchingIndex == 1 && monthIndex == 6)
                {
                    PredictionDocument.FontFamily = akeq.TextFamily11;
                }
                else
                {
                    ThemePalette NVCs;
                    NVCs = GlobalState.LoadDefaultFontScheme();
                    if (GlobalFunction.PredictionFontFamily == 1)
                        PredictionDocument.FontFamily = NVCs.TextFamily11;
                    else if (GlobalFunction.PredictionFontFamily == 2)
                        PredictionDocument.FontFamily = NVCs.TextFamily13;
                }
                PredictionDocument.Foreground =
                    new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                PredictionDocument.Background =
                    new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                PredictionDocument.FontSize = aken;
                PredictionDocument.TextAlignment = System.Windows.TextAlignment.Justify;
                // Colouring uses ThemeColor03 and ThemeColor27, the same pair this class uses for
                // headings and body text elsewhere.
                TextLayout.MakeColouredText(tx, PredictionDocument.FontFamily.Source,
                    aken,
            GlobalState.FontScheme.ThemeColor03, GlobalState.FontScheme.ThemeColor27, PredictionDocument);
            }

            // Read without being cleared here, so its value depends on whether the chosen branch
            // set it to false.
            FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;
            // akes keeps the final tx, which for MatchingIndex 4 with monthIndex 1 is reading 4
            // alone.
            akes = tx;
            aket = PredictionDocument.FontFamily;
        }

        /// <summary>
        /// Shows a yoga reading chosen by MatchingIndex and monthIndex. For monthIndex 1 or 4, a
        /// sentence listing the yoga's planets and its name follows, built from text pieces.
        /// </summary>
        internal void ShowYogaPrediction(ref DallaRa.Yogas yogasCalc)
        {
            string yogaName = "";
            string tx = "";
            string planetText = "";
            System.Windows.Media.FontFamily fontFamily = new System.Windows.Media.FontFamily();
            PredictionDocument.Blocks.Clear();
            DallaRa.Yogas yogas = yogasCalc;
            // The narrowed MatchingIndex is used both for the prediction call and to index
            // yogasCalc.YogaPlanetArr below.
            short yogaIndex = (byte)MatchingIndex;
            // yogaName comes back through the ref parameter, and the reading text comes back
            // through GlobalFunction.gPredictionText.
            yogas.CallYogaPrediction((byte)yogaIndex, (byte)monthIndex, ref yogaName, akem);
            tx = DallaRa.GlobalFunction.gPredictionText;
            ThemePalette NVCs;
            NVCs = GlobalState.LoadDefaultFontScheme();
            // Setting 2 picks TextFamily16 here, unlike the TextFamily13 the other readings use.
            if (GlobalFunction.PredictionFontFamily == 1)
                fontFamily = NVCs.TextFamily11;
            else if (GlobalFunction.PredictionFontFamily == 2)
                fontFamily = NVCs.TextFamily16;

            System.Windows.Documents.Paragraph yogaParagraph = new System.Windows.Documents.Paragraph();
            System.Windows.Documents.Run yogaRun = new System.Windows.Documents.Run();
            yogaRun.FontSize = aken;
            yogaRun.FontFamily = fontFamily;
            yogaRun.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            yogaRun.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            yogaRun.Text = tx;
            yogaParagraph.Inlines.Add(yogaRun);
            // The planet sentence is added as a second run in the same paragraph, always in
            // akeq.TextFamily11.
            if (monthIndex == 1 || monthIndex == 4)
            {
                string[] planetIndexes;
                byte loop1;
                // akem 13 uses YogaTextsB with planetNames, and any other value uses akds with
                // PlanetNamesB.
                if (akem == 13)
                {
                    planetText = "\r\n\r\n" + YogaTextsB[0] + " " + akeg + " ";
                    // Each entry of YogaPlanetArr is a comma-separated list of planet indexes,
                    // each parsed as a byte. Every name, including the last, is followed by akeh,
                    // so "0,4" gives name 0, akeh, name 4, akeh.
                    planetIndexes = yogasCalc.YogaPlanetArr[yogaIndex].Split(',');
                    for (loop1 = 0; loop1 < planetIndexes.Length; loop1++)
                        planetText = planetText + planetNames[Convert.ToByte(planetIndexes[loop1])].ToString() + akeh;
                    planetText = planetText + "\r\n" + YogaTextsB[1] + " " + akeg + " ";
                    planetText = planetText + yogaName + " ";
                    planetText += YogaTextsB[2];
                }
                else
                {
                    planetText = "\r\n\r\n" + akds[0] + " " + akeg + " ";
                    planetIndexes = yogasCalc.YogaPlanetArr[yogaIndex].Split(',');
                    for (loop1 = 0; loop1 < planetIndexes.Length; loop1++)
                        planetText = planetText + PlanetNamesB[Convert.ToByte(planetIndexes[loop1])].ToString() + akeh;
                    planetText = planetText + "\r\n" + akds[1] + " " + akeg + " ";
                    // Where the yoga name goes depends on akem. It comes before akds[2] for 1, 2,
                    // 3, 7, 8 or 9, and after it with a leading space for 0, 4, 5 or 6. For any
                    // other value it is left out.
                    if (akem == 1 || akem == 2 || akem == 3 || akem == 7 || akem == 8 || akem == 9)
                        planetText = planetText + yogaName + " ";
                    planetText += akds[2];
                    if (akem == 0 || akem == 4 || akem == 6 || akem == 5)
                        planetText = planetText + " " + yogaName;
                }
                yogaRun = new System.Windows.Documents.Run();
                yogaRun.FontSize = aken;
                yogaRun.FontFamily = akeq.TextFamily11;
                yogaRun.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                yogaRun.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                yogaRun.Text = planetText;
                yogaParagraph.Inlines.Add(yogaRun);
            }
            // Only monthIndex 2 sets the document font; otherwise the font keeps its earlier
            // value, which aket then records.
            if (monthIndex == 2)
                PredictionDocument.FontFamily = akeq.TextFamily27;
            PredictionDocument.FontSize = aken;
            PredictionDocument.Foreground =
                new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            PredictionDocument.Background =
                new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            PredictionDocument.TextAlignment = System.Windows.TextAlignment.Justify;
            PredictionDocument.Blocks.Add(yogaParagraph);
            DallaRa.GlobalFunction.PredictionFromDBFlag = false;
            FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;
            // akes keeps only the reading text, without the planet sentence.
            akes = tx;
            aket = PredictionDocument.FontFamily;
        }

        /// <summary>
        /// Runs the chart-matching step that MatchingIndex selects, then its renderer. When akep is
        /// 0, the matching values are recomputed into this object's fields. Otherwise the
        /// calculation is skipped and the renderer uses the values already in those fields.
        /// </summary>
        private void RunChartPrediction()
        {
            // Matcher is created once, on first use, and reused by later calls.
            if (Matcher == null)
                Matcher = new DallaRa.Matrimony();
            switch (MatchingIndex)
            {
                case 1:
                    // Ashtakoot
                    if (akep == 0)
                        Matcher.CallAshtakootChartPrediction(out MaleKootValues,
                           out FemaleKootValues, out ChartNotesA, out akez,
                           out ChartPointsA, out akfe);
                    // Rendering happens even when the calculation is skipped, so it then depends
                    // on fields filled by an earlier call.
                    RenderAshtakootPrediction();
                    break;
                case 2:
                    // Mangalik
                    if (akep == 0)
                        ChoiceMode =
                            Matcher.CallManglikMatchingPrediction(out akff,
                            out ManglikPointsA, out akfi, out ManglikPointsB, out ManglikFlagsB,
                            ref ManglikScoreA, ref MatchingCountG, ref ManglikScoreC, ref MatchingCountH,
                            ref akfl, ref akgr, ref PlanetPairF, ref ManglikScoreF, ref ManglikScoreD,
                            ref akgs, ref PlanetPairG, ref akfo, ref MatchingCountC, ref MatchingCountA,
                            ref MatchingCountF, ref MatchingCountD, ref MatchingCountB, ref MatchingCountE,
                            ref NadiScore, ref akfr, ref akfs, ref akft, ref GrahaScore, ref VarnaScore,
                            ref VashyaScore, ref TaraScore, ref akfy, ref NadiFlag, ref GanaFlag,
                            ref BhakootFlag, ref YoniFlag, ref akge, ref VarnaFlag, ref akgg, ref akgh,
                            ref MaitriFlag, ref PlanetPairA, ref PlanetPairB, ref akgl, ref PlanetPairD,
                            ref akgn, ref PlanetPairsA, ref PlanetPairsB, ref MatchingCountI, ref MatchingCountJ
                           ); 
                    // ChoiceMode is assigned only when the calculation runs. BuildPrediction2 then
                    // renders from the out and ref fields filled by that call.
                    BuildPrediction2();
                    break;
                case 3:// Conclusion
                    if (akep == 0)
                        Matcher.CallMatchingConclusionCalc
                            (out ChoiceMode,
                        out akez, out akff);

                    // The conclusion is shown through ShowDatabasePrediction, with ChoiceMode,
                    // akez and akff refreshed only when akep is 0.
                    ShowDatabasePrediction();
                    break;

                case 5:
                    if (akep == 0)
                        Matcher.CallAshtakootChartCalc(out MaleKootValues,
                           out FemaleKootValues, out ChartNotesA, out ChartNotesB, out ChartNote);
                    // Case 5 also fills ChartNotesB and ChartNote besides the koot values it
                    // shares with case 1, then renders for the current monthIndex.
                    RenderKootPrediction((byte)monthIndex);
                    break;
                // MatchingIndex 4, like any value with no case, does nothing here.
                case 4:
                    break;
            }
        }
    }
}

/*
 * Fills PredictionDocument with either the annual reading or the text for one yoga, using text and
 * chart data from varshPhal. BuildReadings puts three TextBlocks inside one Paragraph: the reading
 * notes, a centred separator line and the main reading, each taken from
 * GlobalFunction.gPredictionText right after the matching varshPhal call. BuildYogas takes a yoga
 * number, gets the yoga tables from CallVPYoga, fills resource templates with planet names, signs
 * and formatted times, and shows the result as a single Run. Both methods leave the shown text in
 * gPredictionText, reset PredictionFromDBFlag to false and store the document font in aket, so
 * these shared values reflect the last build.
 */
using System;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Drawing.Imaging;
using DallaRa;

namespace Horoscope
{
    public partial class LeoPrediction
    {
        /// <summary>
        /// Builds the reading view in three passes of one loop: pass 0 shows the notes from
        /// CallVPReadingNotes, pass 1 a fixed separator line, and pass 2 the reading from
        /// CallVPReading. All three TextBlocks go into one Paragraph, so they appear in that order.
        /// </summary>
        void BuildReadings()
        {
            // Clearing first makes each call replace the previous view instead of adding to it.
            PredictionDocument.Blocks.Clear();
            // These starting values matter only when PredictionFontFamily is neither 1 nor 2. Then
            // pass 0 keeps this empty FontFamily, and pass 2 keeps the TextFamily25 font left over
            // from pass 1.
            ThemePalette clsfonts = default(ThemePalette);
            FontFamily fmalayalamfont = new FontFamily();
            Paragraph paraMalam = new Paragraph();
            TextBlock txtb = new System.Windows.Controls.TextBlock();
            // A byte counter is enough for the three passes, 0 to 2.
            for (byte j = 0; j < 3; j++)
            {
                if (j == 0)
                {
                    // The text to show is read from the shared gPredictionText right after this
                    // call, so this call must come before the trim loop below.
                    varshPhal.CallVPReadingNotes(MatchingIndex, akem);
                    clsfonts = GlobalState.LoadDefaultFontScheme();
                    if (GlobalFunction.PredictionFontFamily == 1)
                    {
                        fmalayalamfont = clsfonts.TextFamily11;
                    }
                    else if (GlobalFunction.PredictionFontFamily == 2)
                    {
                        fmalayalamfont = clsfonts.TextFamily16;
                    }
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    }
                    txtb = new TextBlock();
                    // Each block gets a new TextBlock with its own font, colour and alignment,
                    // because one Paragraph holds blocks that are styled differently.
                    txtb.FontFamily = fmalayalamfont;
                    txtb.FontSize = aken;
                    txtb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                    txtb.TextAlignment = TextAlignment.Justify;
                    txtb.TextWrapping = TextWrapping.Wrap;
                    txtb.Text = GlobalFunction.gPredictionText + "\r\n";
                    // Adding a TextBlock to Inlines wraps it in an InlineUIContainer, so the block
                    // is laid out as one inline element inside the paragraph.
                    paraMalam.Inlines.Add(txtb);
                }
                else if (j == 1)
                {
                    // gPredictionText is overwritten with the separator here, so after the loop it
                    // holds the text of pass 2, not the notes.
                    GlobalFunction.gPredictionText = "-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-";
                    fmalayalamfont = akeq.TextFamily25;
                    txtb = new TextBlock();
                    txtb.FontFamily = fmalayalamfont;
                    // The width is set only on this block, so the centred alignment applies across
                    // that fixed width. TextWrapping is not set, so the separator stays on one
                    // line.
                    txtb.Width = AyanamsaValue;
                    txtb.FontSize = aken;
                    txtb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    txtb.TextAlignment = TextAlignment.Center;
                    txtb.Text = GlobalFunction.gPredictionText + "\r\n";
                    paraMalam.Inlines.Add(txtb);
                }
                else
                {
                    // Same steps as pass 0, but with the main reading from CallVPReading.
                    // Justified, wrapped text in ThemeColor27, matching the notes block.
                    varshPhal.CallVPReading(MatchingIndex, akem);
                    clsfonts = GlobalState.LoadDefaultFontScheme();
                    if (GlobalFunction.PredictionFontFamily == 1)
                    {
                        fmalayalamfont = clsfonts.TextFamily11;
                    }
                    else if (GlobalFunction.PredictionFontFamily == 2)
                    {
                        fmalayalamfont = clsfonts.TextFamily16;
                    }
                    // Same trimming as pass 0, so the reading also ends with exactly one CRLF.
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0,GlobalFunction.gPredictionText.Length - 2);
                    }
                    txtb = new TextBlock();
                    txtb.FontFamily = fmalayalamfont;
                    txtb.FontSize = aken;
                    txtb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                    txtb.TextAlignment = TextAlignment.Justify;
                    txtb.TextWrapping = TextWrapping.Wrap;
                    txtb.Text = GlobalFunction.gPredictionText + "\r\n";
                    paraMalam.Inlines.Add(txtb);
                }
            }
            // The background is set on the whole document, not on each block, so the space around
            // the TextBlocks uses the same colour.
            PredictionDocument.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            // The paragraph is added only after all three passes, so the document gets one block
            // holding the notes, the separator and the reading.
            PredictionDocument.Blocks.Add(paraMalam);
            // Clearing the shared flag and copying it into FromDatabase marks this view as
            // computed here, not loaded from the database.
            GlobalFunction.PredictionFromDBFlag = false;
            FromDatabase = GlobalFunction.PredictionFromDBFlag;
            // Here the document font is stored as it stands, because this method sets fonts only
            // on the TextBlocks, not on the document.
            aket = PredictionDocument.FontFamily;
        }

        /// <summary>
        /// Shows the text for yoga number i. Yogas 1 to 16 each have their own case below, and any
        /// other value with a positive slot only gets the header. When the yoga's slot in
        /// housePositions is 0, the VPYogaDetail17 resource text follows the header instead of the
        /// yoga details.
        /// </summary>
        void BuildYogas(byte i)
        {
            string KeyType;
            PredictionDocument.Blocks.Clear();
            CalculationHelpers CM = new CalculationHelpers();
            // All yoga tables come from this one call. housePositions picks the slot, akik and
            // akil hold planet and sign indexes per slot, akim holds 1-based indexes into akee,
            // akin holds detail numbers, and akip holds the two raw values that are formatted as
            // times.
            varshPhal.CallVPYoga(out housePositions, out akik, out akil, out akim, out akin, out akip);
            // akio holds the formatted time pair for each row of akip, with the same row indexes,
            // so akio[j1] matches akik[j1] and akim[j1] below.
            akio = new string[akip.Length][];
            for (ushort j = 0; j < akip.Length; j++)
            {
                akio[j] = new string[2];
                continue;
            }
            for (ushort j = 0; j < akip.Length; j++)
            {
                // Each value becomes a colon-separated string. The later Split(':') reads three
                // fields, hours, minutes and seconds, from it.
                CM.FormatHourMinuteSecondRound(akip[j][0], out akio[j][0]);
                CM.FormatHourMinuteSecondRound(akip[j][1], out akio[j][1]);
                continue;
            }
            StringBuilder S1 = new StringBuilder();
            // The header is fetched with key "VarshYoga1" and FromVarshRes false. The yoga details
            // later use "VarshYoga" with FromVarshRes true.
            string strLang = "VarshYoga1";
            KeyType = strLang;
            bool FromVarshRes = false;
            // RasiArr is the list of sign names expanded from the VarshYogaStr resource, indexed
            // below with 1-based sign numbers minus one.
            string[] RasiArr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VarshYogaStr"), ref LanguageResources);
            string strForDetail = varshPhal.CallVPYogaDetails(KeyType, i, FromVarshRes, akem);
            S1.Append(strForDetail + "\r\n");
            ushort j1 = 0;
            // Finds the slot in housePositions for yoga i. Yogas 1 and 2 use slots 0 and 1, yoga 3
            // uses the first non-zero slot in 2..9, yoga 4 the first in 10..17, and yogas 5 and up
            // use slot i + 13. For example, yoga 5 maps to 18 and yoga 16 to 29. These are the
            // same indexes the switch cases set for j1.
            if (i <= 2)
            {
                j1 = (ushort)housePositions[i - 1];
            }
            else
            {
                if (i == 3)
                {
                    for (ushort k = 2; k <= 9; k++)
                    {
                        if (housePositions[k] != 0)
                        {
                            j1 = (ushort)housePositions[k];
                            break;
                        }
                    }
                }
                else if (i == 4)
                {
                    for (ushort k = 10; k <= 17; k++)
                    {
                        if (housePositions[k] != 0)
                        {
                            j1 = (ushort)housePositions[k];
                            break;
                        }
                    }
                }
                else
                {
                    j1 = (ushort)housePositions[i + 13];
                }
            }
            // Only a positive value counts as present. If no slot in the scanned range is
            // non-zero, j1 stays 0 and the else branch runs.
            if (j1 > 0)
            {
                KeyType = "VarshYoga";
                FromVarshRes = true;
                switch (i)
                {
                    case 1:
                        strForDetail = varshPhal.CallVPYogaDetails(KeyType, i, FromVarshRes, akem);
                        S1.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail1"),ref LanguageResources)[0]);
                        S1.Append(strForDetail);
                        break;
                    case 2:
                        strForDetail = varshPhal.CallVPYogaDetails(KeyType, i, FromVarshRes, akem);
                        S1.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail2"),ref LanguageResources)[0]);
                        S1.Append(strForDetail);
                        break;
                    case 3:
                        // Unlike the other yogas, yoga 3 can occur in several slots. Each slot
                        // 2..9 with a positive value adds its own filled template and detail text,
                        // in slot order.
                        for (j1 = 2; j1 <= 9; j1++)
                        {
                            if (housePositions[j1] > 0)
                            {
                                // {0} is replaced only in the new template, with a sign name from
                                // akik[j1][2], which is 1-based.
                                S1.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail3"),ref LanguageResources)[0].Replace("{0}", RasiArr[akik[j1][2] - 1]));
                                string[] strA = (akio[j1][0].Split(':'));

                                // Each of the hour, minute and second fields is padded to width 2
                                // and joined with akeg. For example "5:7:30" becomes "05", "07"
                                // and "30" with akeg between them.
                                string strT = GlobalState.AppendTextWithPadding(strA[0], 2, akem) + akeg + GlobalState.AppendTextWithPadding(strA[1], 2, akem) + akeg + GlobalState.AppendTextWithPadding(strA[2], 2, akem);
                                // This Replace runs over all of S1, not just the new template.
                                // Placeholders in earlier blocks were already filled in their own
                                // pass, so only the new block's {1}..{3} remain. planetNames is
                                // indexed directly, while akee takes akim minus one.
                                S1 = S1.Replace("{1}", planetNames[akik[j1][0]]).Replace("{2}", akee[akim[j1][0] - 1]).Replace("{3}", strT);
                                strA = (akio[j1][1].Split(':'));
                                strT = GlobalState.AppendTextWithPadding(strA[0], 2, akem) + akeg + GlobalState.AppendTextWithPadding(strA[1], 2, akem) + akeg + GlobalState.AppendTextWithPadding(strA[2], 2, akem);
                                S1 = S1.Replace("{4}", planetNames[akik[j1][1]]).Replace("{5}", akee[akim[j1][1] - 1]).Replace("{6}", strT);
                                // For yoga 3 and yoga 4, the detail text is chosen by akin[j1] for
                                // that slot, not by i, so each occurrence can carry its own
                                // description.
                                strForDetail = varshPhal.CallVPYogaDetails(KeyType, (byte)akin[j1], FromVarshRes, akem);

                                S1.Append(strForDetail);
                            }
                        }
                        break;
                    case 4:
                        // Yoga 4 works like yoga 3 over slots 10..17. Here the first three
                        // placeholders are filled in the template itself, and {3}..{5} are filled
                        // across the builder.
                        for (j1 = 10; j1 <= 17; j1++)
                        {
                            if (housePositions[j1] > 0)
                            {
                                string[] strA = (akio[j1][0].Split(':'));
                                string strT = GlobalState.AppendTextWithPadding(strA[0], 2, akem) + akeg + GlobalState.AppendTextWithPadding(strA[1], 2, akem) + akeg + GlobalState.AppendTextWithPadding(strA[2], 2, akem);
                                S1.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail4"),ref LanguageResources)[0].Replace("{0}", planetNames[akik[j1][0]]).Replace("{1}", akee[akim[j1][0] - 1]).Replace("{2}", strT));
                                strA = (akio[j1][1].Split(':'));
                                strT = GlobalState.AppendTextWithPadding(strA[0], 2, akem) + akeg + GlobalState.AppendTextWithPadding(strA[1], 2, akem) + akeg + GlobalState.AppendTextWithPadding(strA[2], 2, akem);
                                S1 = S1.Replace("{3}", planetNames[akik[j1][1]]).Replace("{4}", akee[akim[j1][1] - 1]).Replace("{5}", strT);
                                strForDetail = varshPhal.CallVPYogaDetails(KeyType, (byte)akin[j1], FromVarshRes, akem);

                                S1.Append(strForDetail);
                            }
                        }
                        break;
                    case 5:
                        // Yogas 5 to 16 use the fixed slot found earlier. Their templates take up
                        // to three planet names from akik[j1].
                        j1 = 18;
                        S1.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail5"),ref LanguageResources)[0].Replace("{0}", planetNames[akik[j1][0]]).Replace("{1}", planetNames[akik[j1][1]]).Replace("{2}", planetNames[akik[j1][2]]));
                        strForDetail = varshPhal.CallVPYogaDetails(KeyType, i, FromVarshRes, akem);
                        S1.Append(strForDetail);
                        break;
                    case 6:
                        j1 = 19;
                        S1.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail6"),ref LanguageResources)[0].Replace("{0}", planetNames[akik[j1][0]]).Replace("{1}", planetNames[akik[j1][1]]).Replace("{2}", planetNames[akik[j1][2]]));
                        strForDetail = varshPhal.CallVPYogaDetails(KeyType, i, FromVarshRes, akem);
                        S1.Append(strForDetail);
                        break;
                    case 7:
                        j1 = 20;
                        S1.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail7"),ref LanguageResources)[0].Replace("{0}", planetNames[akik[j1][0]]).Replace("{1}", planetNames[akik[j1][1]]).Replace("{2}", planetNames[akik[j1][2]]));
                        strForDetail = varshPhal.CallVPYogaDetails(KeyType, i, FromVarshRes, akem);
                        // {3} is replaced before the detail text is appended, so the replacement
                        // reaches only the template text added above.
                        S1 = S1.Replace("{3}", planetNames[akik[j1][3]]);
                        S1.Append(strForDetail);
                        break;
                    case 8:
                        j1 = 21;
                        S1.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail8"),ref LanguageResources)[0].Replace("{0}", planetNames[akik[j1][0]]).Replace("{1}", planetNames[akik[j1][1]]).Replace("{2}", planetNames[akik[j1][2]]));
                        strForDetail = varshPhal.CallVPYogaDetails(KeyType, i, FromVarshRes, akem);
                        S1.Append(strForDetail);
                        break;
                    case 9:
                        j1 = 22;
                        S1.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail9"),ref LanguageResources)[0].Replace("{0}", planetNames[akik[j1][0]]).Replace("{1}", planetNames[akik[j1][1]]).Replace("{2}", planetNames[akik[j1][2]]));
                        strForDetail = varshPhal.CallVPYogaDetails(KeyType, i, FromVarshRes, akem);
                        S1.Append(strForDetail);
                        break;
                    case 10:
                        j1 = 23;
                        S1.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail10"),ref LanguageResources)[0].Replace("{0}", planetNames[akik[j1][0]]).Replace("{1}", planetNames[akik[j1][1]]));
                        strForDetail = varshPhal.CallVPYogaDetails(KeyType, i, FromVarshRes, akem);
                        S1.Append(strForDetail);
                        break;
                    case 11:
                        j1 = 24;
                        S1.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail11"),ref LanguageResources)[0].Replace("{0}", planetNames[akik[j1][0]]).Replace("{1}", planetNames[akik[j1][1]]).Replace("{2}", planetNames[akik[j1][2]]));
                        strForDetail = varshPhal.CallVPYogaDetails(KeyType, i, FromVarshRes, akem);
                        // Here {3} is a sign name rather than a planet, taken from akil[j1][0],
                        // which is 1-based.
                        S1 = S1.Replace("{3}", RasiArr[akil[j1][0] - 1]);
                        S1.Append(strForDetail);
                        break;
                    case 12:
                        j1 = 25;
                        S1.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail12"),ref LanguageResources)[0].Replace("{0}", planetNames[akik[j1][0]]).Replace("{1}", planetNames[akik[j1][1]]));
                        S1 = S1.Replace("{2}", planetNames[akik[j1][2]]).Replace("{3}", planetNames[akik[j1][3]]);
                        strForDetail = varshPhal.CallVPYogaDetails(KeyType, i, FromVarshRes, akem);
                        S1.Append(strForDetail);
                        break;
                    case 13:
                        j1 = 26;
                        S1.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail13"),ref LanguageResources)[0].Replace("{0}", planetNames[akik[j1][0]]).Replace("{1}", planetNames[akik[j1][1]]));
                        strForDetail = varshPhal.CallVPYogaDetails(KeyType, i, FromVarshRes, akem);
                        S1.Append(strForDetail);
                        break;
                    case 14:
                        j1 = 27;
                        S1.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail14"),ref LanguageResources)[0].Replace("{0}", planetNames[akik[j1][0]]).Replace("{1}", planetNames[akik[j1][1]]).Replace("{2}", planetNames[akik[j1][2]]));
                        strForDetail = varshPhal.CallVPYogaDetails(KeyType, i, FromVarshRes, akem);
                        S1 = S1.Replace("{3}", planetNames[akik[j1][3]]);
                        S1.Append(strForDetail);
                        break;
                    case 15:
                        j1 = 28;
                        strForDetail = varshPhal.CallVPYogaDetails(KeyType, i, FromVarshRes, akem);
                        S1.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail15"),ref LanguageResources)[0]);
                        S1.Append(strForDetail);
                        break;
                    case 16:
                        j1 = 29;
                        strForDetail = varshPhal.CallVPYogaDetails(KeyType, i, FromVarshRes, akem);
                        S1.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail16"),ref LanguageResources)[0]);
                        S1.Append(strForDetail);
                        break;
                }
            }
            else
            {
                // This runs when the yoga's slot is 0, so the output is the header followed by
                // this resource text.
                S1.Append(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPYogaDetail17"),ref LanguageResources)[0]);
            }
            // The assembled text goes into the shared gPredictionText before display, replacing
            // what was there.
            GlobalFunction.gPredictionText = S1.ToString();
            ThemePalette clsfonts = GlobalState.LoadDefaultFontScheme();
            if (GlobalFunction.PredictionFontFamily == 1)
            {
                PredictionDocument.FontFamily = clsfonts.TextFamily11;
            }
            else if (GlobalFunction.PredictionFontFamily == 2)
            {
                // Font choice 2 uses TextFamily13 here, while BuildReadings uses TextFamily16. Any
                // other choice keeps the document's current font.
                PredictionDocument.FontFamily = clsfonts.TextFamily13;
            }
            PredictionDocument.FontSize = aken;
            PredictionDocument.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            PredictionDocument.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            PredictionDocument.TextAlignment = TextAlignment.Justify;
            // Unlike BuildReadings, all styling is set on the document, and the text goes in as
            // one plain Run, so CRLFs inside it produce the line breaks.
            PredictionDocument.Blocks.Add(new Paragraph(new Run(GlobalFunction.gPredictionText)));
            GlobalFunction.PredictionFromDBFlag = false;
            FromDatabase = GlobalFunction.PredictionFromDBFlag;
            // akes keeps a copy of the shown text, and aket the font just applied.
            akes = GlobalFunction.gPredictionText;
            aket = PredictionDocument.FontFamily;
        }

    }
}

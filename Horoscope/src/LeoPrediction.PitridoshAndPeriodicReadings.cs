/*
 * Fills the PredictionDocument with one kind of reading at a time: a Pitridosh reading, a monthly
 * reading, a weekly or daily reading built on the monthly one, or a yearly reading with a section
 * for every month. Each Show method clears the document's blocks and builds a single Paragraph
 * whose inlines are TextBlocks. Headings are centered at width AyanamsaValue in ThemeColor03, and
 * body text is justified in ThemeColor27. The text comes mostly through the shared static
 * DallaRa.GlobalFunction.gPredictionText: each Prediction call writes it, and the code reads it
 * right after, so a call must come before the TextBlock that shows its result. Each method ends by
 * setting the background, adding the paragraph, copying PredictionFromDBFlag into FromDatabase and
 * storing the document's font family in aket.
 */
using System.Windows.Controls ;
using System.Windows.Documents ;
using System.Windows.Media ;
using System.Windows.Markup;
using System.Windows;
using System ;
using DallaRa;
using System.Resources;

namespace Horoscope
{
    public sealed partial class LeoPrediction : UserControl
    {
        /// <summary>
        /// Builds the Pitridosh reading in English when akem is 0 or 11 and in Hindi otherwise,
        /// passing 0 or 1 to the table lookups. MatchingIndex 1 shows the fixed table sections, and
        /// MatchingIndex 0 shows header 6 with a computed prediction. For any other MatchingIndex
        /// only an empty paragraph is added.
        /// </summary>
        private void ShowPitridoshReading()
        {
            string s;
            string txt;
            string p_Start;
            string p_End;

            int i;

            txt = "";
            p_Start = "";
            p_End = "";
            PredictionDocument.Blocks.Clear();


            s = "";
            string[] astrPlanet;
            string[] Reading_Option;
            Prediction oPrediction;
            string NotSymbol;

            string lng;
            // For example, akem 11 gives "English" and language byte 0, while akem 5 gives "Hindi"
            // and byte 1; later lookups recompute the byte from lng with the same test.
            if (akem == 0 || akem == 11)
            {
                lng = "English"; //0
            }
            else
            {
                lng = "Hindi";  //1
            }
            System.Resources.ResourceManager lResourceManager = GlobalState.GetLanguageResourceManager(lng);
            // Note 8 stays in s only for the MatchingIndex 0 branch, where it is passed to
            // GetPitridoshPrediction; the MatchingIndex 1 branch overwrites s with the first
            // header before using it.
            s = DallaRa.GlobalFunction.GetTable_Notes("Pitridosh", (byte)(lng == "English" ? 0 : 1), 8);
            // NotSymbol is note 9, placed between the two planet names in the combined entry below
            // and also passed to GetPitridoshPrediction.
            NotSymbol = DallaRa.GlobalFunction.GetTable_Notes("Pitridosh", (byte)(lng == "English" ? 0 : 1), (byte)9);
         string[] InChartPlanetNm = GlobalState.ExpandTemplateSegments(lResourceManager.GetString("AstroPlanetNm"), ref LanguageResources);

            // Entries 1 and 2 are the planet names at indexes 7 and 8 of the expanded name list,
            // and entry 3 joins them around NotSymbol, so the list must have at least nine entries
            // or these lines throw IndexOutOfRangeException.
            astrPlanet = new string[] { "", InChartPlanetNm[7], InChartPlanetNm[8], "" };
            astrPlanet[3] = InChartPlanetNm[7] + " " + NotSymbol + " " + InChartPlanetNm[8];
            Reading_Option = GlobalState.ExpandTemplateSegments(lResourceManager.GetString("HouseReadingOptNm"), ref lResourceManager);
            oPrediction = new Prediction();
            ThemePalette defaultScheme;
            defaultScheme = new ThemePalette();
            System.Windows.Media.FontFamily fontFamily;
            fontFamily = new FontFamily();
            // All headings and bodies go into this one paragraph as inline TextBlocks, in the
            // order they are added.
            System.Windows.Documents.Paragraph paragraph = new System.Windows.Documents.Paragraph();

            if (MatchingIndex == 1)
            {
                // Runs sections 1, 2, 3, 4, 5 and 7, each as a header plus note pair; section 6 is
                // skipped because note 6 serves as the text that replaces a Shloka line, and
                // header 6 is the heading of the MatchingIndex 0 branch.
                for (i = 1; i <= 7; i++)
                {
                    if (i != 6)
                    {
                        s = DallaRa.GlobalFunction.GetTable_Header("Pitridosh", (byte)(lng == "English" ? 0 : 1), (byte)i);
                        // The scheme is fetched again before every block rather than once per
                        // method, and only the font family is taken from it; colors come from
                        // GlobalState.FontScheme.
                        defaultScheme = GlobalState.LoadDefaultFontScheme();

                        // Only values 1 and 2 pick a family; any other value leaves fontFamily as
                        // it was, which before the first match is the empty FontFamily created
                        // above.
                        if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                        {
                            fontFamily = defaultScheme.TextFamily11;
                        }
                        else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                        {
                            fontFamily = defaultScheme.TextFamily16;
                        }

                        System.Windows.Controls.TextBlock t = new System.Windows.Controls.TextBlock();
                        t.FontFamily = fontFamily;
                        t.FontSize = aken;

                        // Only heading blocks get this fixed width, which gives the centered text
                        // a known width to center within; body blocks set no width.
                        t.Width = AyanamsaValue;
                        t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        t.TextAlignment = TextAlignment.Center; //Center
                        t.TextWrapping = TextWrapping.Wrap; //Wrap
                        t.Text = s + "\r\n";
                        paragraph.Inlines.Add(t);

                        // gPredictionText is reused here as a work buffer for the static note,
                        // which replaces whatever an earlier prediction call left in it.
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.GetTable_Notes("Pitridosh", (byte)(lng == "English" ? 0 : 1), (byte)i);

                        // Trailing line breaks are stripped so the split below yields no empty
                        // last entries; for example "a\r\nb\r\n\r\n" becomes "a\r\nb" and splits
                        // into "a" and "b".
                        while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                        {
                            DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                        }

                        // StringSplitOptions.None keeps empty lines inside the note, so blank
                        // lines there still produce line breaks in the body text.
                        var p_Strings = DallaRa.GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                        // s is cleared so it can collect the note's ordinary lines, each with its
                        // line break restored.
                        s = "";

                        // Ordinary lines gather in s; a line holding "<Shloka>" first flushes what
                        // has gathered as a body block and then adds note 6 in its place, and the
                        // marker line's own text is never shown. For lines "x", "y", "<Shloka>",
                        // "z" the blocks are "x\r\ny\r\n", note 6, then "z\r\n" after the loop.
                        for (int k = 0; k < p_Strings.Length; k++)
                        {
                            p_Start = p_Strings[k];

                            if (p_Strings[k].Contains("<Shloka>"))
                            {
                                defaultScheme = GlobalState.LoadDefaultFontScheme();
                                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                                {
                                    fontFamily = defaultScheme.TextFamily11;
                                }
                                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                                {
                                    fontFamily = defaultScheme.TextFamily16;
                                }

                                t = new System.Windows.Controls.TextBlock();
                                t.FontFamily = fontFamily;
                                t.FontSize = aken;

                                t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                                t.TextAlignment = TextAlignment.Justify;
                                t.TextWrapping = TextWrapping.Wrap;
                                // When the marker is the first line or follows another marker, s
                                // is empty and an empty TextBlock is still added.
                                t.Text = s;
                                paragraph.Inlines.Add(t);
                                s = "";

                                // Note 6 is read again for every marker line, so each occurrence
                                // shows the same inserted text.
                                p_End = DallaRa.GlobalFunction.GetTable_Notes("Pitridosh", (byte)(lng == "English" ? 0 : 1), (byte)6);

                                defaultScheme = GlobalState.LoadDefaultFontScheme();

                                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                                {
                                    fontFamily = defaultScheme.TextFamily12;
                                }
                                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                                {
                                    fontFamily = defaultScheme.TextFamily12;
                                }

                                t = new System.Windows.Controls.TextBlock();
                                t.FontFamily = fontFamily;

                                // The inserted text takes its size from the scheme's TextSize12
                                // instead of aken, so it does not follow the size used for the
                                // rest of the reading.
                                t.FontSize = defaultScheme.TextSize12;

                                t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                                t.TextAlignment = TextAlignment.Justify;
                                t.TextWrapping = TextWrapping.Wrap;
                                t.Text = p_End + "\r\n";
                                paragraph.Inlines.Add(t);
                            }
                            else
                            {
                                s = (s + p_Strings[k]) + "\r\n";
                            }
                        }

                        // Flushes the lines after the last marker, or the whole note when it has
                        // no marker; when the last line was a marker, s is empty and an empty
                        // block is added.
                        defaultScheme = GlobalState.LoadDefaultFontScheme();

                        if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                        {
                            fontFamily = defaultScheme.TextFamily11;
                        }
                        else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                        {
                            fontFamily = defaultScheme.TextFamily16;
                        }

                        t = new System.Windows.Controls.TextBlock();
                        t.FontFamily = fontFamily;
                        t.FontSize = aken;

                        t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                        t.TextAlignment = TextAlignment.Justify;
                        t.TextWrapping = TextWrapping.Wrap;
                        t.Text = s;
                        paragraph.Inlines.Add(t);
                    }
                }
            }

            else if (MatchingIndex == 0)
            {
                // Header 6 is the only heading in this branch; the body is the calculated
                // prediction, not a static note.
                txt = DallaRa.GlobalFunction.GetTable_Header("Pitridosh", (byte)(lng == "English" ? 0 : 1), 6);
                defaultScheme = GlobalState.LoadDefaultFontScheme();

                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                {
                    fontFamily = defaultScheme.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                {
                    fontFamily = defaultScheme.TextFamily16;
                }

                System.Windows.Controls.TextBlock t = new System.Windows.Controls.TextBlock();
                t.FontFamily = fontFamily;
                t.FontSize = aken;

                t.Width = AyanamsaValue;
                t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                t.TextAlignment = TextAlignment.Center; //Center
                t.TextWrapping = TextWrapping.Wrap; //Wrap
                t.Text = txt + "\r\n";
                paragraph.Inlines.Add(t);

                // The prediction arrives in gPredictionText, which is read below; s still holds
                // note 8 from above here, because this branch never changes it.
                oPrediction.GetPitridoshPrediction((byte)(lng == "English" ? 0 : 1), InChartPlanetNm, astrPlanet, Reading_Option, NotSymbol, akeh, s); //Prediction

                // remove last line feed
                while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                }

                defaultScheme = GlobalState.LoadDefaultFontScheme();

                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                {
                    fontFamily = defaultScheme.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                {
                    fontFamily = defaultScheme.TextFamily16;
                }

                t = new System.Windows.Controls.TextBlock();
                t.FontFamily = fontFamily;
                t.FontSize = aken;

                t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                t.TextAlignment = TextAlignment.Justify;
                t.TextWrapping = TextWrapping.Wrap;
                // Exactly one line break ends the body, since the loop above removed every
                // trailing one.
                t.Text = DallaRa.GlobalFunction.gPredictionText + "\r\n";
                paragraph.Inlines.Add(t);
            }

            PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);

            // Add the Paragraph to the document.
            PredictionDocument.Blocks.Add(paragraph);

            // The flag is copied as the prediction calls left it; unlike the weekly, daily and
            // yearly readings, this method does not reset it first.
            FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;

            // Unlike the other readings, this method leaves PredictionDocument.FontSize unchanged.
            aket = PredictionDocument.FontFamily;
        }

        /// <summary>
        /// Builds the monthly reading for month monthIndex + 1 of the year in Variant. One
        /// calculation yields ManiS, MaS and a per-section planets array, and each section is a
        /// MahPhal header followed by the text GetMahPrediction produces for it.
        /// </summary>
        private void ShowMahPhalReading()
        {
            string Snm = "";
            byte ManiS = default(byte), MaS = default(byte);
            string s;

            int MahIxAll;
            Prediction oPrediction;

            PredictionDocument.Blocks.Clear();

            oPrediction = new DallaRa.Prediction();
            ThemePalette son_F;
            son_F = new ThemePalette();
            byte[] planets;
            planets = null;
            // monthIndex counts from zero while the calculation takes a month from 1 to 12, so
            // monthIndex 0 gives 1.
            MahIxAll = 1 + monthIndex;
            // MahPredictionCalc fills ManiS, MaS and planets by reference. planets starts as null and must
            // come back with an entry for each section index used below.
            oPrediction.MahPredictionCalc(MahIxAll, Variant, ref ManiS, ref MaS, ref planets);
            System.Windows.Documents.Paragraph paragraph = new System.Windows.Documents.Paragraph();
            s = "";
            System.Windows.Documents.Run r = new System.Windows.Documents.Run();
            System.Windows.Controls.TextBlock t = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();
            System.Windows.Media.FontFamily fontFamily;
            fontFamily = new FontFamily();

            // Sections run from 1 to 8, but section 8 appears only when ActiveSet.Sex is not 0, so
            // seven or eight sections are shown and planets needs that many entries.
            for (int k = 1; k <= 8; k++)
            {
                if (k == 8)
                {
                    if (DallaRa.GlobalFunction.ActiveSet.Sex == 0)
                    {
                        break;
                    }
                }

                // Unlike the Pitridosh reading, akem goes to the table lookup as the language byte
                // unchanged.
                s = DallaRa.GlobalFunction.GetTable_Header("MahPhal", akem, (byte)k);

                son_F = GlobalState.LoadDefaultFontScheme();

                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                {
                    fontFamily = son_F.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                {
                    fontFamily = son_F.TextFamily16;
                }

                t = new System.Windows.Controls.TextBlock();
                t.FontFamily = fontFamily;
                t.FontSize = aken;

                t.Width = AyanamsaValue;
                t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                t.TextAlignment = TextAlignment.Center; //Center
                t.TextWrapping = TextWrapping.Wrap; //Wrap
                t.Text = s + "\r\n";
                paragraph.Inlines.Add(t);
                // planets[k - 1] maps the section number, counted from 1, to the array index
                // counted from 0; the result is left in gPredictionText and shown in the next
                // block.
                oPrediction.GetMahPrediction((byte)k, ManiS, MaS, planets[k - 1], akem); //Prediction

                son_F = GlobalState.LoadDefaultFontScheme();

                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                {
                    fontFamily = son_F.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                {
                    fontFamily = son_F.TextFamily16;
                }

                t = new System.Windows.Controls.TextBlock();
                t.FontFamily = fontFamily;
                t.FontSize = aken;

                t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                t.TextAlignment = TextAlignment.Justify;
                t.TextWrapping = TextWrapping.Wrap;
                t.Text = DallaRa.GlobalFunction.gPredictionText + "\r\n";
                paragraph.Inlines.Add(t);
            }

            // The document's own font size is set to aken as well, matching the size given to each
            // TextBlock.
            PredictionDocument.FontSize = (double)aken;

            PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);

            // Add the Paragraph to the document.
            PredictionDocument.Blocks.Add(paragraph);

            FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;

            // Snm is never changed in this method, so akes is always set to an empty string.
            akes = Snm;

            aket = PredictionDocument.FontFamily;
        }

        /// <summary>
        /// Builds the same seven or eight monthly sections as ShowMahPhalReading for month
        /// monthIndex + 1 of the year in Variant, then adds a weekly part: heading 0 of the
        /// WeeklyPredictionText table followed by a heading and body for each of four weeks.
        /// </summary>
        private void ShowWeeklyReading()
        {
            /// <summary>
           /// 週間
           /// </summary>
            String Snm = "";
            byte ManiS = default(byte), MaS = default(byte);
            string s;
            int MahIxAll;
            Prediction oPrediction;
            byte[] planets;

            PredictionDocument.Blocks.Clear();
            oPrediction = new Prediction();
            ThemePalette son_F;
            son_F = new ThemePalette();
            planets = null;
            MahIxAll = 1 + monthIndex;
            // The same monthly calculation as in ShowMahPhalReading; its ManiS, MaS and planets
            // feed only the monthly sections, not the weekly part.
            oPrediction.MahPredictionCalc(MahIxAll, Variant, //           ByRef
            ref ManiS, //           ByRef
            ref MaS, ref planets);
            System.Windows.Documents.Paragraph paragraph = new System.Windows.Documents.Paragraph();
            s = "";
            System.Windows.Documents.Run r = new System.Windows.Documents.Run();
            System.Windows.Controls.TextBlock t = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();
            System.Windows.Media.FontFamily fontFamily;
            fontFamily = new FontFamily();

            for (int k = 1; k <= 8; k++)
            {
                if (k == 8)
                {
                    if (DallaRa.GlobalFunction.ActiveSet.Sex == 0)
                    {
                        break;
                    }
                }

                s = DallaRa.GlobalFunction.GetTable_Header("MahPhal", akem, (byte)k);

                son_F = GlobalState.LoadDefaultFontScheme();

                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                {
                    fontFamily = son_F.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                {
                    fontFamily = son_F.TextFamily16;
                }

                t = new System.Windows.Controls.TextBlock();
                t.FontFamily = fontFamily;
                t.FontSize = aken;

                t.Width = AyanamsaValue;
                t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                t.TextAlignment = TextAlignment.Center; //Center
                t.TextWrapping = TextWrapping.Wrap; //Wrap
                t.Text = s + "\r\n";
                paragraph.Inlines.Add(t);
                oPrediction.GetMahPrediction((byte)k, ManiS, MaS, planets[k - 1], akem); //Prediction

                son_F = GlobalState.LoadDefaultFontScheme();
                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                {
                    fontFamily = son_F.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                {
                    fontFamily = son_F.TextFamily16;
                }

                t = new System.Windows.Controls.TextBlock();
                t.FontFamily = fontFamily;
                t.FontSize = aken;
                t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                t.TextAlignment = TextAlignment.Justify;
                t.TextWrapping = TextWrapping.Wrap;
                t.Text = DallaRa.GlobalFunction.gPredictionText + "\r\n";
                paragraph.Inlines.Add(t);
            }

            // Header 0 titles the whole weekly part, and headers 1 to 4 title the weeks in the
            // loop below.
            s = DallaRa.GlobalFunction.GetTable_Header("WeeklyPredictionText", akem, 0);

            son_F = GlobalState.LoadDefaultFontScheme();

            if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
            {
                fontFamily = son_F.TextFamily11;
            }
            else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
            {
                fontFamily = son_F.TextFamily16;
            }

            t = new System.Windows.Controls.TextBlock();
            t.FontFamily = fontFamily;
            t.FontSize = aken;

            t.Width = AyanamsaValue;
            t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            t.TextAlignment = TextAlignment.Center; //Center
            t.TextWrapping = TextWrapping.Wrap;
            t.Text = s + "\r\n";
            paragraph.Inlines.Add(t);

            // Each pass asks GetWeeklyPrediction for week k of the month, and its text in
            // gPredictionText becomes the body of that week.
            for (int k = 1; k <= 4; k++)
            {
                s = DallaRa.GlobalFunction.GetTable_Header("WeeklyPredictionText", akem, (byte)k);

                oPrediction.GetWeeklyPrediction(1 + monthIndex, Variant, k, akem); //Prediction

                // A week's heading is added only when its text is longer than 10 characters; the
                // body block is added either way, so an empty result still adds a block holding
                // just a line break.
                if (DallaRa.GlobalFunction.gPredictionText.Length > 10)
                {
                    son_F = GlobalState.LoadDefaultFontScheme();
                    if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                    {
                        fontFamily = son_F.TextFamily11;
                    }
                    else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                    {
                        fontFamily = son_F.TextFamily16;
                    }

                    t = new System.Windows.Controls.TextBlock();
                    t.FontFamily = fontFamily;

                    t.Width = AyanamsaValue;
                    t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    t.TextAlignment = TextAlignment.Center; //Center
                    t.TextWrapping = TextWrapping.Wrap; //Wrap
                    t.Text = s + "\r\n";
                    paragraph.Inlines.Add(t);
                }

                son_F = GlobalState.LoadDefaultFontScheme();

                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                {
                    fontFamily = son_F.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                {
                    fontFamily = son_F.TextFamily16;
                }

                t = new System.Windows.Controls.TextBlock();
                t.FontFamily = fontFamily;
                t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                t.TextAlignment = TextAlignment.Justify;
                t.TextWrapping = TextWrapping.Wrap;
                t.Text = DallaRa.GlobalFunction.gPredictionText + "\r\n";
                paragraph.Inlines.Add(t);
            }

            PredictionDocument.FontSize = aken;

            PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);

            // Add the Paragraph to the document.
            PredictionDocument.Blocks.Add(paragraph);
            // The flag is reset to false before it is copied, so FromDatabase is always false
            // after this method.
            DallaRa.GlobalFunction.PredictionFromDBFlag = false;
            FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;

            akes = Snm;

            aket = PredictionDocument.FontFamily;
        }

        /// <summary>
        /// Builds the monthly sections for month monthIndex + 1 of the year in Variant, then one
        /// dated heading and body for every day of that month.
        /// </summary>
        private void ShowDailyReading()
        {
            /// <summary>
            /// 日毎
            /// </summary>
            String Snm = "";
            byte ManiS = default(byte), MaS = default(byte);
            string s;

            int MahIxAll;
            DtType UDt;
            Prediction oPrediction;

            byte[] planets;

            PredictionDocument.Blocks.Clear();

            oPrediction = new DallaRa.Prediction();
            ThemePalette son_F;
            son_F = new ThemePalette();
            planets = null;
            MahIxAll = 1 + monthIndex;
            // These ManiS and MaS values serve only the monthly sections; the daily loop below
            // overwrites both for each day, so the monthly sections must be built first.
            oPrediction.MahPredictionCalc(MahIxAll, Variant, //           ByRef
            ref ManiS, //           ByRef
            ref MaS, ref planets);
            System.Windows.Documents.Paragraph paragraph = new System.Windows.Documents.Paragraph();
            s = "";
            System.Windows.Documents.Run r = new System.Windows.Documents.Run();
            System.Windows.Controls.TextBlock t = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();
            System.Windows.Media.FontFamily fontFamily;
            fontFamily = new FontFamily();

            for (int k = 1; k <= 8; k++)
            {
                if (k == 8)
                {
                    if (DallaRa.GlobalFunction.ActiveSet.Sex == 0)
                    {
                        break;
                    }
                }

                s = DallaRa.GlobalFunction.GetTable_Header("MahPhal", akem, (byte)k);

                son_F = GlobalState.LoadDefaultFontScheme();

                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                {
                    fontFamily = son_F.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                {
                    fontFamily = son_F.TextFamily16;
                }

                t = new System.Windows.Controls.TextBlock();
                t.FontFamily = fontFamily;
                t.FontSize = aken;

                t.Width = AyanamsaValue;
                t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                t.TextAlignment = TextAlignment.Center; //Center
                t.TextWrapping = TextWrapping.Wrap; //Wrap
                t.Text = s + "\r\n";
                paragraph.Inlines.Add(t);

                oPrediction.GetMahPrediction((byte)k, ManiS, MaS, planets[k - 1], akem); //Prediction

                son_F = GlobalState.LoadDefaultFontScheme();

                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                {
                    fontFamily = son_F.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                {
                    fontFamily = son_F.TextFamily16;
                }

                t = new System.Windows.Controls.TextBlock();
                t.FontFamily = fontFamily;
                t.FontSize = aken;
                t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                t.TextAlignment = TextAlignment.Justify;
                t.TextWrapping = TextWrapping.Wrap;
                t.Text = DallaRa.GlobalFunction.gPredictionText + "\r\n";
                paragraph.Inlines.Add(t);
            }


            var ss = new DallaRa.Astronomy();

            byte Area = 0;
            // Variant is used as the year and monthIndex + 1 as the month, so monthIndex must be 0
            // to 11 or the DateTime constructor throws ArgumentOutOfRangeException.
            var TD = new DateTime((int)Variant, monthIndex + 1, 1);
            short WDay;

            // The first of the next month minus one day gives the month's last day and so its
            // length; for a February in a leap year, the date moves to the first of March, then
            // back to the 29th, giving 29.
            int DayLoop = TD.AddMonths(1).AddDays(-1).Day;
            for (int i = 1; i <= DayLoop; i++)
            {
                // Recalculates ManiS, MaS and Area for day i; Area starts at 0 and is passed by
                // reference, so each day begins with the value the previous day left.
                oPrediction.GetDailyPredictionCalcWithArea(monthIndex + 1, Variant, i, //           ByRef
                ref ManiS, //          ByRef
                ref MaS, ref Area);
                UDt = new DtType();
                UDt.Day = i;
                UDt.Month = 1 + monthIndex;
                UDt.Year = Variant;
                // The date text comes from DtType with every "/" replaced by akei.
                s = UDt.DateToStr().Replace("/", akei);

                // The day number from ss.Days for this date and ActiveSet.TOB is shifted by dZone
                // / 360 and by TCor / 24 as fractions of a day, reduced by 1 and taken modulo 7
                // with FloorRemainder. The result is cast to short and indexes akef, so it must
                // fall between 0 and 6.
                WDay = (short)CalculationHelpers.FloorRemainder(ss.Days(UDt, DallaRa.GlobalFunction.ActiveSet.TOB) + (DallaRa.GlobalFunction.ActiveSet.dZone / 360d - DallaRa.GlobalFunction.ActiveSet.TCor / 24d) - 1, 7);

                t = new System.Windows.Controls.TextBlock();
                // The day heading always uses akeq.TextFamily11 and ignores PredictionFontFamily,
                // unlike every other block here.
                t.FontFamily = akeq.TextFamily11;
                t.FontSize = aken;

                t.Width = AyanamsaValue;
                t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                t.TextAlignment = TextAlignment.Center; //Center
                t.TextWrapping = TextWrapping.Wrap; //Wrap
                t.Text = s + " " + akef[WDay] + "\r\n";
                paragraph.Inlines.Add(t);

                s = "";
                // The buffer is cleared first, then each of the three parts is appended to s with
                // a line break; parts "A", "B" and "C" give "A\r\nB\r\nC\r\n".
                DallaRa.GlobalFunction.gPredictionText = "";
                for (byte j = 1; j <= 3; j++)
                {
                    oPrediction.GetDailyPrediction(j, ManiS, MaS, Area, akem);
                    s = (s + DallaRa.GlobalFunction.gPredictionText) + "\r\n";
                }

                son_F = GlobalState.LoadDefaultFontScheme();
                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                {
                    fontFamily = son_F.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                {
                    fontFamily = son_F.TextFamily16;
                }

                t = new System.Windows.Controls.TextBlock();
                t.FontFamily = fontFamily;
                t.FontSize = aken;
                t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                t.TextAlignment = TextAlignment.Justify;
                t.TextWrapping = TextWrapping.Wrap;
                t.Text = s;
                paragraph.Inlines.Add(t);
            }

            PredictionDocument.FontSize = aken;

            PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);

            // Add the Paragraph to the document.
            PredictionDocument.Blocks.Add(paragraph);
            // The flag is reset to false before it is copied, so FromDatabase is always false
            // after this method.
            DallaRa.GlobalFunction.PredictionFromDBFlag = false;
            FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;

            akes = Snm;

            aket = PredictionDocument.FontFamily;
        }

        /// <summary>
        /// Builds the yearly reading for the year in Variant: first the yearly text chosen through
        /// b, then a heading and body for each of the twelve months from January to December, each
        /// showing section b of that month's calculation.
        /// </summary>
        private void ShowYearlyReading(byte b)
        {
            /// <summary>
            // 年
            // </summary>
            string s;
            byte ManiS = default(byte), MaS = default(byte);

            Prediction oPrediction;
            byte[] planets;

            PredictionDocument.Blocks.Clear();

            oPrediction = new Prediction();
            ThemePalette son_F;
            son_F = new ThemePalette();
            planets = null;
            // b indexes this 7-entry table, and below planets at b - 1 as the 1-based monthly
            // section, so it must be between 1 and 6 (entries 0 and 5 are unused; the one caller
            // passes 1, 2, 3, 4 or 6).
            byte[] ss_t = new byte[] { 0, 5, 2, 1, 6, 0, 3};

            // ss_t maps b to the second argument of GetYearlyPrediction, so b = 3 passes 1 and b =
            // 6 passes 3.
            oPrediction.GetYearlyPrediction(Variant, ss_t[b], 0, akem);
            // Trailing line breaks are stripped and one is added back when the text is shown, so
            // the yearly text always ends with exactly one line break.
            while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
            }

            System.Windows.Documents.Paragraph paragraph = new System.Windows.Documents.Paragraph();
            System.Windows.Documents.Run r = new System.Windows.Documents.Run();
            System.Windows.Controls.TextBlock t = new System.Windows.Controls.TextBlock();
            System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();
            System.Windows.Media.FontFamily fontFamily;
            fontFamily = new FontFamily();

            son_F = GlobalState.LoadDefaultFontScheme();

            if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
            {
                fontFamily = son_F.TextFamily11;
            }
            else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
            {
                fontFamily = son_F.TextFamily16;
            }

            t = new System.Windows.Controls.TextBlock();
            t.FontFamily = fontFamily;
            t.FontSize = aken;

            t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            t.TextAlignment = TextAlignment.Justify;
            t.TextWrapping = TextWrapping.Wrap;
            t.Text = DallaRa.GlobalFunction.gPredictionText + "\r\n";
            paragraph.Inlines.Add(t);

            /// <summary>
            // 月
            // </summary>
            int MNo = b;
            // Months are counted from January 1 of the year, so AddMonths(i) for i from 0 to 11
            // visits each month of that year once.
            var sDate = new DateTime((int)Variant, 1, 1);
            var MonthDate = sDate.AddMonths(0);
            for (int i = 0; i < 12; i++)
            {
                MonthDate = sDate.AddMonths(i);

                int m = MonthDate.Month;
                // Note 1 is a template whose "<MonthYear>" is replaced below with the month's name
                // and year.
                s = DallaRa.GlobalFunction.GetTable_Notes("Monthly_Prediction", akem, 1);
                son_F = GlobalState.LoadDefaultFontScheme();

                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                {
                    fontFamily = son_F.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                {
                    fontFamily = son_F.TextFamily16;
                }

                // monthNames is indexed by month minus one and needs twelve entries; month 3 gives
                // monthNames[2], a space and the year.
                s = s.Replace("<MonthYear>", monthNames[m - 1] + " " + MonthDate.Year.ToString());

                t = new System.Windows.Controls.TextBlock();
                t.FontFamily = fontFamily;
                t.FontSize = aken;

                t.Width = AyanamsaValue;
                t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                t.TextAlignment = TextAlignment.Center; //Center
                t.TextWrapping = TextWrapping.Wrap; //Wrap
                t.Text = s + "\r\n";
                paragraph.Inlines.Add(t);
                // The calculation is rerun for each month, so planets, ManiS and MaS always belong to
                // the month whose heading was just added.
                oPrediction.MahPredictionCalc(MonthDate.Month, MonthDate.Year, ref ManiS, //             ByRef
                ref MaS, ref planets);

                // MNo stays equal to b for every month, so each month shows the same section, read
                // from planets at index b - 1.
                oPrediction.GetMahPrediction((byte)MNo, ManiS, MaS, planets[MNo - 1], akem); //Prediction

                // Trailing line breaks are stripped so exactly one line break follows each month's
                // text.
                while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                }

                son_F = new ThemePalette();
                son_F = GlobalState.LoadDefaultFontScheme();

                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                {
                    fontFamily = son_F.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                {
                    fontFamily = son_F.TextFamily16;
                }

                t = new System.Windows.Controls.TextBlock();
                t.FontFamily = fontFamily;
                t.FontSize = aken;

                t.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                t.TextAlignment = TextAlignment.Justify;
                t.TextWrapping = TextWrapping.Wrap;
                t.Text = DallaRa.GlobalFunction.gPredictionText + "\r\n";
                paragraph.Inlines.Add(t);
            }

            // The document's own font size is set to aken, matching the size given to most
            // TextBlocks.
            PredictionDocument.FontSize = aken;

            PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);

            // Add the Paragraph to the document.
            PredictionDocument.Blocks.Add(paragraph);
            // The flag is reset to false before it is copied, so FromDatabase is always false
            // after this method.
            DallaRa.GlobalFunction.PredictionFromDBFlag = false;
            FromDatabase = DallaRa.GlobalFunction.PredictionFromDBFlag;

            aket = PredictionDocument.FontFamily;
        }

        /// <summary>
        /// Stores a reference date in ReferenceDate. No other checks or side effects take place.
        /// </summary>
        public void SetReferenceDate(System.DateTime b)
        {
            ReferenceDate = b;
        }

        /// <summary>
        /// Returns the value last passed to SetReferenceDate, or the field's initial value if the
        /// setter has not been called.
        /// </summary>
        public System.DateTime GetReferenceDate()
        {
            return ReferenceDate;
        }
    }
}

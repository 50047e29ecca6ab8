/*
 * Fills the PredictionDocument flow document with horoscope reading text, taking one branch per
 * MatchingIndex value (0 to 5), with monthIndex choosing either one entry or, for certain values,
 * a whole list. Every lookup, whether on the Prediction object or on GlobalFunction, leaves its
 * text in the shared GlobalFunction.gPredictionText field, and the code reads that field straight
 * after each call, so the order of calls matters. Single-entry modes pass one string to
 * TextLayout.MakeColouredText. List modes build one Paragraph of TextBlock pairs: a centred header
 * in ThemeColor03 and a justified body in ThemeColor27. Every branch then records FromDatabase and
 * _PredictionFontFamily.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;


namespace Horoscope
{
    /// <summary>
    /// User Control class. Functions related to Horoscope prediction.
    /// </summary>
    public sealed partial class LeoPrediction : UserControl
    {
        /// <summary>
        /// Rebuilds PredictionDocument for the current MatchingIndex and monthIndex, using
        /// GlobalPredictionFlag for every lookup and fontSize for every run of text. A
        /// MatchingIndex outside 0 to 5 matches no branch, so the document is only cleared.
        /// </summary>
        private void BuildPrediction()
        {
            // Holds the text for single-entry rendering and becomes _Reading. Modes 3 and 5 never
            // assign it.
            string pText;

            // Starts empty rather than null, so the += in mode 4 yields exactly the fetched text.
            pText = "";

            // Each call replaces earlier content instead of appending to it. The list branches
            // clear again before they build their paragraph.
            PredictionDocument.Blocks.Clear();

            // One Prediction instance serves every lookup in this call. The code reads each of its
            // results from GlobalFunction.gPredictionText right after the call, before another
            // lookup can overwrite that field.
            Prediction p = new Prediction();

            // Mode 0 shows one reading fetched with topic 1 for the entry monthIndex.
            if (MatchingIndex == 0)
            {
                // The first argument selects the topic. Modes 1 and 2 pass 2 and 3 here.
                p.GetReading(1, (byte)monthIndex, GlobalPredictionFlag);

                // Copied at once, because any later lookup writes over the same shared field.
                pText = GlobalFunction.gPredictionText;

                ThemePalette fPrediction;
                fPrediction = new ThemePalette();

                // The loaded scheme replaces the palette just constructed. The palette only
                // supplies font families here, while the colours come from GlobalState.FontScheme.
                fPrediction = GlobalState.LoadDefaultFontScheme();

                // Option 1 selects TextFamily11 and option 2 selects TextFamily13. Any other value
                // keeps the document's current font, which is still passed on below through
                // FontFamily.Source.
                if (GlobalFunction.PredictionFontFamily == 1)
                    PredictionDocument.FontFamily = fPrediction.TextFamily11;
                else if (GlobalFunction.PredictionFontFamily == 2)
                    PredictionDocument.FontFamily = fPrediction.TextFamily13;

                // All text in this mode uses the control's fontSize, which is also passed to
                // MakeColouredText.
                PredictionDocument.FontSize = fontSize;

                // Body colour ThemeColor27 on background ThemeColor01; every branch uses this same
                // pair for body text and background.
                PredictionDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                // Justified alignment applies to whatever MakeColouredText adds to the document.
                PredictionDocument.TextAlignment = TextAlignment.Justify;

                // Receives the text, the font name, the size, ThemeColor03 as the accent colour,
                // ThemeColor27 as the body colour, and the target document. The font must be set
                // first because its Source is read here.
                TextLayout.MakeColouredText(pText, PredictionDocument.FontFamily.Source, fontSize, GlobalState.FontScheme.ThemeColor03, GlobalState.FontScheme.ThemeColor27, PredictionDocument);

                // FromDatabase mirrors the global flag as the lookup left it. Single-entry modes
                // leave that flag as it is, unlike the list modes, which reset it to false.
                FromDatabase = GlobalFunction.PredictionFromDBFlag;
                // _Reading keeps the text exactly as fetched, and _PredictionFontFamily keeps the
                // document font chosen above.
                _Reading = pText;
                _PredictionFontFamily = PredictionDocument.FontFamily;
            }
            else if (MatchingIndex == 1)
            {
                // In mode 1 a monthIndex of 12 shows all twelve entries in one paragraph instead
                // of a single one.
                if (monthIndex == 12)
                {
                    PredictionDocument.Blocks.Clear();

                    // These starting values are replaced inside the loop before they are used.
                    ThemePalette fPrediction = new ThemePalette();
                    FontFamily ff = new FontFamily();
                    Paragraph parPredictions = new Paragraph();

                    TextBlock tb = new TextBlock();
                    string strHouseParameter = "";

                    // i runs from 0 to 11, and the same i selects both the note row and the
                    // reading.
                    for (int i = 0; i <= 11; i++)
                    {
                        // The header comes from GetTable_Notes on table "Planet_In_House_Reading",
                        // row i.
                        strHouseParameter = GlobalFunction.GetTable_Notes("Planet_In_House_Reading", GlobalPredictionFlag, (byte)i);
                        // The scheme is reloaded on each pass, and ff follows
                        // PredictionFontFamily.
                        fPrediction = GlobalState.LoadDefaultFontScheme();

                        // TextBlock runs use TextFamily16 for option 2, where the whole-document
                        // modes use TextFamily13. Any other option keeps the previous ff.
                        if (GlobalFunction.PredictionFontFamily == 1)
                            ff = fPrediction.TextFamily11;
                        else if (GlobalFunction.PredictionFontFamily == 2)
                            ff = fPrediction.TextFamily16;

                        // Header block: a fixed width of AyanamsaValue with centred text, so the
                        // header is centred within that width. The trailing CRLF pushes the body
                        // onto its own line.
                        tb = new TextBlock();
                        tb.FontFamily = ff;
                        tb.Width = AyanamsaValue;
                        tb.FontSize = fontSize;
                        tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        tb.TextAlignment = TextAlignment.Center;
                        tb.TextWrapping = TextWrapping.Wrap;
                        tb.Text = strHouseParameter + "\r\n";
                        // A TextBlock added to Inlines is hosted inline inside the paragraph, so
                        // header and body blocks flow one after another in a single Paragraph.
                        parPredictions.Inlines.Add(tb);

                        // This is the same topic-2 call that the single-entry path makes when
                        // monthIndex is i, so the list shows the twelve single readings one after
                        // another.
                        p.GetReading(2, (byte)i, GlobalPredictionFlag);

                        // Strips every trailing CRLF pair. For example, "text\r\n\r\n" becomes
                        // "text". An empty string does not end with CRLF, so the loop stops at
                        // once.
                        while (GlobalFunction.gPredictionText.EndsWith("\r\n") == true)
                        {
                            GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                        }
                        // Adds back exactly one line break, so the spacing between entries does
                        // not depend on how the stored text ends.
                        pText = GlobalFunction.gPredictionText + "\r\n";

                        // The palette is reloaded and ff is chosen by the same rule as for the
                        // header.
                        fPrediction = new ThemePalette();

                        fPrediction = GlobalState.LoadDefaultFontScheme();

                        if (GlobalFunction.PredictionFontFamily == 1)
                            ff = fPrediction.TextFamily11;
                        else if (GlobalFunction.PredictionFontFamily == 2)
                            ff = fPrediction.TextFamily16;


                        // Body block: no fixed width, justified, in the body colour ThemeColor27.
                        tb = new TextBlock();

                        tb.FontFamily = ff;
                        tb.FontSize = fontSize;
                        tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                        tb.TextAlignment = TextAlignment.Justify;
                        tb.TextWrapping = TextWrapping.Wrap;
                        tb.Text = pText;
                        parPredictions.Inlines.Add(tb);
                    }

                    // Only the background is set on the document. Each TextBlock carries its own
                    // font, size and colour.
                    PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                    PredictionDocument.Blocks.Add(parPredictions);

                    // The global flag is cleared, so FromDatabase is false after a list, and any
                    // later reader of PredictionFromDBFlag also sees false.
                    GlobalFunction.PredictionFromDBFlag = false;
                    FromDatabase = GlobalFunction.PredictionFromDBFlag;
                    // This records the document's own font, not the TextFamily16 used by the
                    // blocks.
                    _PredictionFontFamily = PredictionDocument.FontFamily;

                    // Returns early so the single-entry code below does not run and add a second
                    // rendering.
                    return;
                }

                // Any monthIndex other than 12 reads one entry with topic 2.
                p.GetReading(2, (byte)monthIndex, GlobalPredictionFlag);

                // The text is used as fetched, with no trimming of trailing CRLFs, unlike mode 2's
                // single path.
                pText = GlobalFunction.gPredictionText;


                ThemePalette fPrediction2;
                fPrediction2 = new ThemePalette();

                fPrediction2 = GlobalState.LoadDefaultFontScheme();

                // Same font rule as mode 0: TextFamily11 or TextFamily13.
                if (GlobalFunction.PredictionFontFamily == 1)
                    PredictionDocument.FontFamily = fPrediction2.TextFamily11;
                else if (GlobalFunction.PredictionFontFamily == 2)
                    PredictionDocument.FontFamily = fPrediction2.TextFamily13;

                PredictionDocument.FontSize = fontSize;

                PredictionDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                PredictionDocument.TextAlignment = TextAlignment.Justify;

                // Rendered the same way as mode 0.
                TextLayout.MakeColouredText(pText, PredictionDocument.FontFamily.Source, fontSize, GlobalState.FontScheme.ThemeColor03, GlobalState.FontScheme.ThemeColor27, PredictionDocument);

                // FromDatabase keeps the flag as the lookup set it, and _Reading stores the raw
                // text.
                FromDatabase = GlobalFunction.PredictionFromDBFlag;
                _Reading = pText;
                _PredictionFontFamily = PredictionDocument.FontFamily;
            }
            else if (MatchingIndex == 2)
            {
                // In mode 2 a monthIndex of 9 shows nine entries in one paragraph.
                if (monthIndex == 9)
                {
                    PredictionDocument.Blocks.Clear();

                    ThemePalette fPrediction = new ThemePalette();
                    FontFamily ff = new FontFamily();
                    Paragraph parPredictions = new Paragraph();

                    TextBlock tb = new TextBlock();
                    // The initial "Nakshatra_Reading" is replaced in every pass before tablename
                    // is first read.
                    string tablename = "Nakshatra_Reading";
                    string strHouseParameter = "";


                    // i runs from 0 to 8.
                    for (int i = 0; i <= 8; i++)
                    {
                        tablename = "Planet_in_House_Reading";
                        // Header rows are 1-based (i + 1 gives 1 to 9), while the reading call
                        // below uses i itself (0 to 8).
                        strHouseParameter = GlobalFunction.GetTable_Header(tablename, GlobalPredictionFlag, (byte)(i + 1));
                        fPrediction = GlobalState.LoadDefaultFontScheme();

                        if (GlobalFunction.PredictionFontFamily == 1)
                            ff = fPrediction.TextFamily11;
                        else if (GlobalFunction.PredictionFontFamily == 2)
                            ff = fPrediction.TextFamily16;

                        tb = new TextBlock();
                        tb.FontFamily = ff;
                        // Centred header with fixed width AyanamsaValue, as in mode 1.
                        tb.Width = AyanamsaValue;
                        tb.FontSize = fontSize;
                        tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        tb.TextAlignment = TextAlignment.Center;
                        tb.TextWrapping = TextWrapping.Wrap;
                        tb.Text = strHouseParameter + "\r\n";
                        parPredictions.Inlines.Add(tb);

                        // Topic 3 reading for entry i, which is then trimmed to a single trailing
                        // CRLF.
                        p.GetReading(3, (byte)i, GlobalPredictionFlag);
                        while (GlobalFunction.gPredictionText.EndsWith("\r\n") == true)
                        {
                            GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                        }
                        pText = GlobalFunction.gPredictionText + "\r\n";

                        // mValue holds the 1-based row passed to the Sun, Moon or Mars reading
                        // table.
                        short mValue = 0;
                        // When GlobalPredictionFlag is 4, no Sun, Moon or Mars text is added to
                        // any entry.
                        if (GlobalPredictionFlag != 4)
                        {

                            // Entries 0, 1 and 2 each get an extra reading, from the Sun, Moon and
                            // Mars tables in that order.
                            if (i == 0)
                            {
                                tablename = "Sun_Reading";
                                // The row is the remainder of Rasi[1] minus Rasi[0] modulo 12,
                                // plus one. For example, Rasi[1] = 7 and Rasi[0] = 3 give 4, then
                                // row 5.
                                mValue = (short)((CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[1] - GlobalFunction.ActiveSet.Rasi[0], 12) * 1) + 1);

                                // The third argument is always 1. The result comes back in
                                // gPredictionText and is appended after "\r\n". Since pText
                                // already ends with CRLF, this leaves one blank line between the
                                // two readings.
                                GlobalFunction.GetSunMoonMarsPrediction(tablename, (ushort)mValue, 1, GlobalPredictionFlag);
                                pText = pText + "\r\n" + GlobalFunction.gPredictionText;
                            }
                            else if (i == 1)
                            {
                                tablename = "Moon_Reading";
                                // Moon row: Rasi[2] measured from Rasi[0], computed the same way.
                                mValue = (short)((CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[2] - GlobalFunction.ActiveSet.Rasi[0], 12) * 1) + 1);

                                GlobalFunction.GetSunMoonMarsPrediction(tablename, (ushort)mValue, 1, GlobalPredictionFlag);
                                pText = pText + "\r\n" + GlobalFunction.gPredictionText;
                            }
                            else if (i == 2)
                            {
                                tablename = "Mars_Reading";
                                // Mars row: Rasi[3] measured from Rasi[0].
                                mValue = (short)((CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[3] - GlobalFunction.ActiveSet.Rasi[0], 12) * 1) + 1);

                                GlobalFunction.GetSunMoonMarsPrediction(tablename, (ushort)mValue, 1, GlobalPredictionFlag);
                                pText = pText + "\r\n" + GlobalFunction.gPredictionText;
                            }
                            else
                            {
                                // Entries 3 to 8 only clear the shared field. pText already holds
                                // their reading, so what is displayed does not change.
                                GlobalFunction.gPredictionText = "";
                            }
                        }

                        // The scheme is reloaded and ff is chosen again before the body block.
                        fPrediction = new ThemePalette();
                        fPrediction = GlobalState.LoadDefaultFontScheme();

                        if (GlobalFunction.PredictionFontFamily == 1)
                            ff = fPrediction.TextFamily11;
                        else if (GlobalFunction.PredictionFontFamily == 2)
                            ff = fPrediction.TextFamily16;


                        // The body block holds the entry's reading plus any appended Sun, Moon or
                        // Mars text.
                        tb = new TextBlock();
                        tb.FontFamily = ff;
                        tb.FontSize = fontSize;
                        tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                        tb.TextAlignment = TextAlignment.Justify;
                        tb.TextWrapping = TextWrapping.Wrap;
                        tb.Text = pText;
                        parPredictions.Inlines.Add(tb);
                    }

                    // Finishes the same way as mode 1's list: background, paragraph, FromDatabase
                    // forced false, font recorded, then an early return.
                    PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                    PredictionDocument.Blocks.Add(parPredictions);

                    GlobalFunction.PredictionFromDBFlag = false;
                    FromDatabase = GlobalFunction.PredictionFromDBFlag;
                    _PredictionFontFamily = PredictionDocument.FontFamily;

                    return;
                }

                // MatchingIndex + 1 is 3 here, the same topic the nine-entry loop uses, with
                // monthIndex as the entry.
                p.GetReading((short)(MatchingIndex + 1), (byte)monthIndex, GlobalPredictionFlag);

                // Trimmed to exactly one trailing CRLF, as in the list.
                while (GlobalFunction.gPredictionText.EndsWith("\r\n") == true)
                {
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                }
                pText = GlobalFunction.gPredictionText + "\r\n";

                string strGocharTable = "";
                short mValue2 = 0;
                // Applies the same Sun/Moon/Mars rule for monthIndex 0, 1 and 2 as the list
                // applies for i 0 to 2, so a single page's text matches the list entry with the
                // same index.
                if (GlobalPredictionFlag != 4)
                {

                    if (monthIndex == 0)
                    {
                        strGocharTable = "Sun_Reading";
                        // Same row formula as the list: (Rasi[1] − Rasi[0]) modulo 12, plus one.
                        mValue2 = (short)((CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[1] - GlobalFunction.ActiveSet.Rasi[0], 12) * 1) + 1);

                        GlobalFunction.GetSunMoonMarsPrediction(strGocharTable, (ushort)mValue2, 1, GlobalPredictionFlag);
                        pText = pText + "\r\n" + GlobalFunction.gPredictionText;
                    }
                    else if (monthIndex == 1)
                    {
                        strGocharTable = "Moon_Reading";
                        mValue2 = (short)((CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[2] - GlobalFunction.ActiveSet.Rasi[0], 12) * 1) + 1);
                        GlobalFunction.GetSunMoonMarsPrediction(strGocharTable, (ushort)mValue2, 1, GlobalPredictionFlag);
                        pText = pText + "\r\n" + GlobalFunction.gPredictionText;
                    }
                    else if (monthIndex == 2)
                    {
                        strGocharTable = "Mars_Reading";
                        mValue2 = (short)((CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[3] - GlobalFunction.ActiveSet.Rasi[0], 12) * 1) + 1);

                        GlobalFunction.GetSunMoonMarsPrediction(strGocharTable, (ushort)mValue2, 1, GlobalPredictionFlag);
                        pText = pText + "\r\n" + GlobalFunction.gPredictionText;
                    }
                    else
                    {
                        // Other entries only clear the shared field. pText keeps the reading
                        // already fetched.
                        GlobalFunction.gPredictionText = "";
                    }
                }

                ThemePalette fPrediction2;
                fPrediction2 = new ThemePalette();

                fPrediction2 = GlobalState.LoadDefaultFontScheme();

                // Same font rule as modes 0 and 1.
                if (GlobalFunction.PredictionFontFamily == 1)
                    PredictionDocument.FontFamily = fPrediction2.TextFamily11;
                else if (GlobalFunction.PredictionFontFamily == 2)
                    PredictionDocument.FontFamily = fPrediction2.TextFamily13;

                PredictionDocument.FontSize = fontSize;

                PredictionDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                PredictionDocument.TextAlignment = TextAlignment.Justify;

                // Rendered through MakeColouredText like the other single-entry modes.
                TextLayout.MakeColouredText(pText, PredictionDocument.FontFamily.Source, fontSize, GlobalState.FontScheme.ThemeColor03, GlobalState.FontScheme.ThemeColor27, PredictionDocument);

                // FromDatabase keeps the flag as the lookups left it.
                FromDatabase = GlobalFunction.PredictionFromDBFlag;
                _Reading = pText;
                _PredictionFontFamily = PredictionDocument.FontFamily;
            }
            else if (MatchingIndex == 3)
            {
                // Mode 3 walks fifteen groups of lookups and splits each result into a header line
                // and a body. The byte i is reused as the outer counter in several groups, and
                // each loop resets it.
                byte i = 0;
                ThemePalette fPrediction = new ThemePalette();
                FontFamily ff = new FontFamily();
                Paragraph parPredictions = new Paragraph();
                string strHeader = "";
                TextBlock tb = new TextBlock();

                // Groups 1 to 5 make one lookup each, groups 6 to 10 make twelve each, and groups
                // 11 to 15 make one lookup per set of planet numbers.
                for (int j = 1; j <= 15; j++)
                {
                    // Cleared before each lookup, so an entry for which the lookup sets no text
                    // fails the length test below instead of showing the previous entry's text.
                    GlobalFunction.gPredictionText = "";
                    if (j < 6)
                    {
                        // Groups 1 to 5 pass 0 as the third argument.
                        p.GetReadingOnBirth((short)j, GlobalPredictionFlag, 0);

                        // Results shorter than five characters count as no reading: they add
                        // neither a header nor a body.
                        if (GlobalFunction.gPredictionText.Length >= 5)
                        {
                            // The header is everything before the first CRLF, and the body starts
                            // two characters after it, so the text must contain a CRLF. For
                            // example, "Title\r\nBody\r\n" gives the header "Title" and the body
                            // "Body\r\n", which the trim below reduces to "Body".
                            strHeader = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.IndexOf("\r\n"));
                            GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("\r\n") + 2);

                            while (GlobalFunction.gPredictionText.EndsWith("\r\n") == true)
                            {
                                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                            }

                            // ff is picked from the fresh scheme. The reload after it does not
                            // change ff.
                            fPrediction = GlobalState.LoadDefaultFontScheme();

                            if (GlobalFunction.PredictionFontFamily == 1)
                                ff = fPrediction.TextFamily11;
                            else if (GlobalFunction.PredictionFontFamily == 2)
                                ff = fPrediction.TextFamily16;

                            fPrediction = new ThemePalette();
                            fPrediction = GlobalState.LoadDefaultFontScheme();

                            // Centred header block with fixed width AyanamsaValue, in
                            // ThemeColor03.
                            tb = new TextBlock();
                            tb.FontFamily = ff;
                            tb.Width = AyanamsaValue;
                            tb.FontSize = fontSize;
                            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                            tb.TextAlignment = TextAlignment.Center;
                            tb.TextWrapping = TextWrapping.Wrap;
                            tb.Text = strHeader + "\r\n";
                            parPredictions.Inlines.Add(tb);

                            // Justified body block in ThemeColor27, ending with one CRLF.
                            tb = new TextBlock();
                            tb.FontFamily = ff;

                            tb.FontSize = fontSize;
                            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                            tb.TextAlignment = TextAlignment.Justify;
                            tb.TextWrapping = TextWrapping.Wrap;
                            tb.Text = GlobalFunction.gPredictionText + "\r\n";
                            parPredictions.Inlines.Add(tb);
                        }
                    }
                    else if (j >= 6 && j < 11)
                    {
                        // Groups 6 to 10 pass i from 0 to 11 as the third argument: 12 lookups per
                        // group, 60 in all.
                        for (i = 0; i <= 11; i++)
                        {
                            GlobalFunction.gPredictionText = "";

                            p.GetReadingOnBirth((short)j, GlobalPredictionFlag, (byte)i);
                            if (GlobalFunction.gPredictionText.Length >= 5)
                            {
                                strHeader = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.IndexOf("\r\n"));
                                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("\r\n") + 2);

                                while (GlobalFunction.gPredictionText.EndsWith("\r\n") == true)
                                {
                                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                                }

                                fPrediction = GlobalState.LoadDefaultFontScheme();

                                if (GlobalFunction.PredictionFontFamily == 1)
                                    ff = fPrediction.TextFamily11;
                                else if (GlobalFunction.PredictionFontFamily == 2)
                                    ff = fPrediction.TextFamily16;



                                fPrediction = new ThemePalette();
                                fPrediction = GlobalState.LoadDefaultFontScheme();

                                tb = new TextBlock();
                                tb.FontFamily = ff;
                                tb.FontSize = fontSize;
                                tb.Width = AyanamsaValue;
                                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                                tb.TextAlignment = TextAlignment.Center;
                                tb.TextWrapping = TextWrapping.Wrap;
                                tb.Text = strHeader + "\r\n";
                                parPredictions.Inlines.Add(tb);

                                tb = new TextBlock();
                                tb.FontFamily = ff;

                                tb.FontSize = fontSize;
                                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                                tb.TextAlignment = TextAlignment.Justify;
                                tb.TextWrapping = TextWrapping.Wrap;
                                tb.Text = GlobalFunction.gPredictionText + "\r\n";
                                parPredictions.Inlines.Add(tb);
                            }
                        }
                    }

                    else if (j == 11)
                    {
                        // Group 11 takes every pair of planet numbers 1 to 7 with i < i2, from
                        // (1,2) to (6,7): 21 lookups. The four unused slots are passed as 0.
                        for (i = 1; i <= 6; i++)
                        {
                            for (byte i2 = (byte)(i + 1); i2 <= 7; i2++)
                            {
                                GlobalFunction.gPredictionText = "";

                                // Passes j as the group number, then the planet numbers, padded
                                // with zeros to six slots.
                                p.GetReadingOnPlanetWithPlanets((short)j, GlobalPredictionFlag, i, (byte)i2, 0, 0, 0, 0);
                                if (GlobalFunction.gPredictionText.Length >= 5)
                                {
                                    strHeader = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.IndexOf("\r\n"));
                                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("\r\n") + 2);

                                    while (GlobalFunction.gPredictionText.EndsWith("\r\n") == true)
                                    {
                                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                                    }

                                    fPrediction = GlobalState.LoadDefaultFontScheme();

                                    if (GlobalFunction.PredictionFontFamily == 1)
                                        ff = fPrediction.TextFamily11;
                                    else if (GlobalFunction.PredictionFontFamily == 2)
                                        ff = fPrediction.TextFamily16;


                                    fPrediction = new ThemePalette();
                                    fPrediction = GlobalState.LoadDefaultFontScheme();


                                    tb = new TextBlock();
                                    tb.FontFamily = ff;
                                    tb.FontSize = fontSize;
                                    tb.Width = AyanamsaValue;
                                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

                                    tb.TextAlignment = TextAlignment.Center;
                                    tb.TextWrapping = TextWrapping.Wrap;
                                    tb.Text = strHeader + "\r\n";
                                    parPredictions.Inlines.Add(tb);

                                    tb = new TextBlock();
                                    tb.FontFamily = ff;

                                    tb.FontSize = fontSize;
                                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                                    tb.TextAlignment = TextAlignment.Justify;
                                    tb.TextWrapping = TextWrapping.Wrap;
                                    tb.Text = GlobalFunction.gPredictionText + "\r\n";
                                    parPredictions.Inlines.Add(tb);
                                }
                            }
                        }
                    }
                    else if (j == 12)
                    {
                        // Group 12 covers strictly increasing triples of planet numbers 1 to 7: 35
                        // lookups, with three zero slots.
                        for (i = 1; i <= 5; i++)
                        {
                            for (byte i2 = (byte)(i + 1); i2 <= 6; i2++)
                            {
                                for (byte i3 = (byte)(i2 + 1); i3 <= 7; i3++)
                                {
                                    GlobalFunction.gPredictionText = "";

                                    p.GetReadingOnPlanetWithPlanets((short)j, GlobalPredictionFlag, i, (byte)i2, (byte)i3, 0, 0, 0);
                                    if (GlobalFunction.gPredictionText.Length >= 5)
                                    {
                                        strHeader = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.IndexOf("\r\n"));
                                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("\r\n") + 2);

                                        while (GlobalFunction.gPredictionText.EndsWith("\r\n") == true)
                                        {
                                            GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                                        }

                                        fPrediction = GlobalState.LoadDefaultFontScheme();

                                        if (GlobalFunction.PredictionFontFamily == 1)
                                            ff = fPrediction.TextFamily11;
                                        else if (GlobalFunction.PredictionFontFamily == 2)
                                            ff = fPrediction.TextFamily16;



                                        fPrediction = new ThemePalette();
                                        fPrediction = GlobalState.LoadDefaultFontScheme();


                                        tb = new TextBlock();
                                        tb.FontFamily = ff;
                                        tb.FontSize = fontSize;
                                        tb.Width = AyanamsaValue;
                                        tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

                                        tb.TextAlignment = TextAlignment.Center;
                                        tb.TextWrapping = TextWrapping.Wrap;
                                        tb.Text = strHeader + "\r\n";
                                        parPredictions.Inlines.Add(tb);

                                        tb = new TextBlock();
                                        tb.FontFamily = ff;

                                        tb.FontSize = fontSize;
                                        tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                                        tb.TextAlignment = TextAlignment.Justify;
                                        tb.TextWrapping = TextWrapping.Wrap;
                                        tb.Text = GlobalFunction.gPredictionText + "\r\n";
                                        parPredictions.Inlines.Add(tb);
                                    }
                                }
                            }
                        }
                    }
                    else if (j == 13)
                    {
                        // Group 13 covers strictly increasing quadruples: 35 lookups, with two
                        // zero slots.
                        for (i = 1; i <= 4; i++)
                        {
                            for (byte i2 = (byte)(i + 1); i2 <= 5; i2++)
                            {
                                for (byte i3 = (byte)(i2 + 1); i3 <= 6; i3++)
                                {
                                    for (byte i4 = (byte)(i3 + 1); i4 <= 7; i4++)
                                    {
                                        GlobalFunction.gPredictionText = "";

                                        p.GetReadingOnPlanetWithPlanets((short)j, GlobalPredictionFlag, i, (byte)i2, (byte)i3, (byte)i4, 0, 0);
                                        if (GlobalFunction.gPredictionText.Length >= 5)
                                        {
                                            strHeader = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.IndexOf("\r\n"));
                                            GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("\r\n") + 2);

                                            while (GlobalFunction.gPredictionText.EndsWith("\r\n") == true)
                                            {
                                                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                                            }

                                            fPrediction = GlobalState.LoadDefaultFontScheme();

                                            if (GlobalFunction.PredictionFontFamily == 1)
                                                ff = fPrediction.TextFamily11;
                                            else if (GlobalFunction.PredictionFontFamily == 2)
                                                ff = fPrediction.TextFamily16;


                                            fPrediction = new ThemePalette();
                                            fPrediction = GlobalState.LoadDefaultFontScheme();


                                            tb = new TextBlock();
                                            tb.FontFamily = ff;
                                            tb.FontSize = fontSize;
                                            tb.Width = AyanamsaValue;
                                            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

                                            tb.TextAlignment = TextAlignment.Center;
                                            tb.TextWrapping = TextWrapping.Wrap;
                                            tb.Text = strHeader + "\r\n";
                                            parPredictions.Inlines.Add(tb);

                                            tb = new TextBlock();
                                            tb.FontFamily = ff;

                                            tb.FontSize = fontSize;
                                            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                                            tb.TextAlignment = TextAlignment.Justify;
                                            tb.TextWrapping = TextWrapping.Wrap;
                                            tb.Text = GlobalFunction.gPredictionText + "\r\n";
                                            parPredictions.Inlines.Add(tb);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (j == 14)
                    {
                        // Group 14 covers strictly increasing sets of five: 21 lookups, with one
                        // zero slot.
                        for (i = 1; i <= 3; i++)
                        {
                            for (byte i2 = (byte)(i + 1); i2 <= 4; i2++)
                            {
                                for (byte i3 = (byte)(i2 + 1); i3 <= 5; i3++)
                                {
                                    for (byte i4 = (byte)(i3 + 1); i4 <= 6; i4++)
                                    {
                                        for (byte i5 = (byte)(i4 + 1); i5 <= 7; i5++)
                                        {
                                            GlobalFunction.gPredictionText = "";

                                            p.GetReadingOnPlanetWithPlanets((short)j, GlobalPredictionFlag, i, (byte)i2, (byte)i3, (byte)i4, (byte)i5, 0);
                                            if (GlobalFunction.gPredictionText.Length >= 5)
                                            {
                                                strHeader = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.IndexOf("\r\n"));
                                                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("\r\n") + 2);

                                                while (GlobalFunction.gPredictionText.EndsWith("\r\n") == true)
                                                {
                                                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                                                }

                                                fPrediction = GlobalState.LoadDefaultFontScheme();

                                                if (GlobalFunction.PredictionFontFamily == 1)
                                                    ff = fPrediction.TextFamily11;
                                                else if (GlobalFunction.PredictionFontFamily == 2)
                                                    ff = fPrediction.TextFamily16;


                                                fPrediction = new ThemePalette();
                                                fPrediction = GlobalState.LoadDefaultFontScheme();


                                                tb = new TextBlock();
                                                tb.FontFamily = ff;
                                                tb.FontSize = fontSize;
                                                tb.Width = AyanamsaValue;
                                                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

                                                tb.TextAlignment = TextAlignment.Center;
                                                tb.TextWrapping = TextWrapping.Wrap;
                                                tb.Text = strHeader + "\r\n";
                                                parPredictions.Inlines.Add(tb);

                                                tb = new TextBlock();
                                                tb.FontFamily = ff;

                                                tb.FontSize = fontSize;
                                                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                                                tb.TextAlignment = TextAlignment.Justify;
                                                tb.TextWrapping = TextWrapping.Wrap;
                                                tb.Text = GlobalFunction.gPredictionText + "\r\n";
                                                parPredictions.Inlines.Add(tb);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (j == 15)
                    {
                        // Group 15 covers sets of six out of seven: 7 lookups, with all six slots
                        // filled. Across all fifteen groups mode 3 makes 5 + 60 + 119 = 184
                        // lookups.
                        for (i = 1; i <= 2; i++)
                        {
                            for (byte i2 = (byte)(i + 1); i2 <= 3; i2++)
                            {
                                for (byte i3 = (byte)(i2 + 1); i3 <= 4; i3++)
                                {
                                    for (byte i4 = (byte)(i3 + 1); i4 <= 5; i4++)
                                    {
                                        for (byte i5 = (byte)(i4 + 1); i5 <= 6; i5++)
                                        {
                                            for (byte i6 = (byte)(i5 + 1); i6 <= 7; i6++)
                                            {
                                                GlobalFunction.gPredictionText = "";

                                                p.GetReadingOnPlanetWithPlanets((short)j, GlobalPredictionFlag, i, (byte)i2, (byte)i3, (byte)i4, (byte)i5, (byte)i6);
                                                if (GlobalFunction.gPredictionText.Length >= 5)
                                                {
                                                    strHeader = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.IndexOf("\r\n"));
                                                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(GlobalFunction.gPredictionText.IndexOf("\r\n") + 2);

                                                    while (GlobalFunction.gPredictionText.EndsWith("\r\n") == true)
                                                    {
                                                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                                                    }

                                                    fPrediction = GlobalState.LoadDefaultFontScheme();

                                                    if (GlobalFunction.PredictionFontFamily == 1)
                                                        ff = fPrediction.TextFamily11;
                                                    else if (GlobalFunction.PredictionFontFamily == 2)
                                                        ff = fPrediction.TextFamily16;


                                                    fPrediction = new ThemePalette();
                                                    fPrediction = GlobalState.LoadDefaultFontScheme();


                                                    tb = new TextBlock();
                                                    tb.FontFamily = ff;
                                                    tb.FontSize = fontSize;
                                                    tb.Width = AyanamsaValue;
                                                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

                                                    tb.TextAlignment = TextAlignment.Center;
                                                    tb.TextWrapping = TextWrapping.Wrap;
                                                    tb.Text = strHeader + "\r\n";
                                                    parPredictions.Inlines.Add(tb);

                                                    tb = new TextBlock();
                                                    tb.FontFamily = ff;

                                                    tb.FontSize = fontSize;
                                                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                                                    tb.TextAlignment = TextAlignment.Justify;
                                                    tb.TextWrapping = TextWrapping.Wrap;
                                                    tb.Text = GlobalFunction.gPredictionText + "\r\n";
                                                    parPredictions.Inlines.Add(tb);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }


                // The single paragraph is added only after all groups have run.
                PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                PredictionDocument.Blocks.Add(parPredictions);


                // The global flag is reset to false, so FromDatabase is false, as in the other
                // list modes.
                GlobalFunction.PredictionFromDBFlag = false;
                FromDatabase = GlobalFunction.PredictionFromDBFlag;
                // This branch never assigns pText, so _Reading receives the empty string from the
                // start of the method.
                _Reading = pText;
                _PredictionFontFamily = PredictionDocument.FontFamily;
                return;

            }
            else if (MatchingIndex == 4)
            {
                // Mode 4 fetches one reading with GetGocharReading, passing Variant and
                // monthIndex.
                p.GetGocharReading(Variant, (byte)monthIndex, GlobalPredictionFlag);
                // Appending to the empty pText gives exactly the fetched text.
                pText += GlobalFunction.gPredictionText;

                ThemePalette fPrediction;
                fPrediction = new ThemePalette();

                fPrediction = GlobalState.LoadDefaultFontScheme();

                // Option 2 uses TextFamily12 here, where modes 0 to 2 use TextFamily13.
                if (GlobalFunction.PredictionFontFamily == 1)
                    PredictionDocument.FontFamily = fPrediction.TextFamily11;
                else if (GlobalFunction.PredictionFontFamily == 2)
                    PredictionDocument.FontFamily = fPrediction.TextFamily12;

                PredictionDocument.FontSize = fontSize;

                PredictionDocument.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                PredictionDocument.TextAlignment = TextAlignment.Justify;

                // Rendered through MakeColouredText like the other single-entry modes.
                TextLayout.MakeColouredText(pText, PredictionDocument.FontFamily.Source, fontSize, GlobalState.FontScheme.ThemeColor03, GlobalState.FontScheme.ThemeColor27, PredictionDocument);

                // FromDatabase keeps the flag as set by the lookup, and _Reading stores the text.
                FromDatabase = GlobalFunction.PredictionFromDBFlag;
                _Reading = pText;
                _PredictionFontFamily = PredictionDocument.FontFamily;
            }
            else if (MatchingIndex == 5)
            {
                // Mode 5 builds one paragraph by following the script in arr, one section per
                // element.
                PredictionDocument.Blocks.Clear();

                ThemePalette fPrediction;

                fPrediction = new ThemePalette();
                FontFamily ff = new FontFamily();
                Paragraph parPredictions = new Paragraph();
                TextBlock tb = new TextBlock();

                // The byte array a, filled through the out parameter of CallAvakhadaCalc, supplies
                // every row used below: a[4] and a[5] for Nakshatra_Reading; a[4], a[2], a[9],
                // a[10] and a[3] for the shloka tables; a[18] for Paya_Vichar.
                Teva t = new Teva();

                byte[] a;
                t.CallAvakhadaCalc(out a);

                // The initial table name is overwritten in every branch before it is read.
                string tablename = "Nakshatra_Reading";
                // topicindex holds the 1-based Sun, Moon or Mars row, computed the same way as in
                // mode 2.
                ushort topicindex = 0;
                // Values 1 to 19 are topic numbers for Nakshatra_Reading, 0 means the next shloka,
                // 20 means Paya_Vichar, and 30, 40 and 50 mean the Moon, Sun and Mars readings.
                // The array has 36 elements, 16 of them zeros.
                int[] arr = { 1, 0, 2, 0, 3, 0, 4, 0, 5, 0, 20, 6, 0, 7, 0, 8, 0, 9, 0, 10, 0, 11, 0, 12, 0, 14, 0, 15, 0, 16, 0, 30, 40, 50, 17, 0 };

                // shlokanakshatraindex selects the shloka table (0 Nakshatra, 1 Rashi, 2 Gana, 3
                // Yoni, 4 Planet), and shlokaindex is the 1-based shloka within it. These give 5 +
                // 8 + 1 + 1 + 1 = 16 shlokas, one for each zero in arr, so the last zero takes the
                // Planet shloka.
                int shlokanakshatraindex = 0;
                int shlokaindex = 1;
                // Length of the latest Nakshatra_Reading text before trimming. Only the topic
                // branch sets it, and it decides whether the shlokas that follow are shown.
                int textLength = 0;
                for (int i = 0; i < arr.Length; i++)
                {
                    if (arr[i] > 0 && arr[i] < 20) //-----Nakshatra,Rashi,Gana,Yoni and Maha Nakshatra Prediction
                    {
                        tablename = "Nakshatra_Reading";
                        // The arguments are the row a[4] + 1, the value a[5], the topic arr[i]
                        // converted to a byte (every topic in arr is at most 17), and the flag.
                        GlobalFunction.GetNakshatraPrediction(tablename, (ushort)(a[4] + 1), (ushort)(a[5]), (ushort)Convert.ToByte(arr[i]), GlobalPredictionFlag);
                        // Measured before the trailing CRLFs are removed, so trailing line breaks
                        // count toward the five-character test on the shloka side.
                        textLength = GlobalFunction.gPredictionText.Length;
                        fPrediction = GlobalState.LoadDefaultFontScheme();

                        if (GlobalFunction.PredictionFontFamily == 1)
                            ff = fPrediction.TextFamily11;
                        else if (GlobalFunction.PredictionFontFamily == 2)
                            ff = fPrediction.TextFamily16;

                        // Strips trailing CRLFs, so a text made only of line breaks ends up empty
                        // and fails the check below.
                        while (GlobalFunction.gPredictionText.EndsWith("\r\n") == true)
                        {
                            GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                        }

                        // Only a topic text of at least five characters after trimming adds a
                        // block.
                        if (GlobalFunction.gPredictionText.Length >= 5)
                        {
                            tb = new TextBlock();
                            tb.FontFamily = ff;
                            tb.FontSize = fontSize;
                            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                            tb.TextAlignment = TextAlignment.Justify;
                            tb.TextWrapping = TextWrapping.Wrap;
                            // Justified block in the body colour, ending with one CRLF. It has no
                            // fixed width.
                            tb.Text = GlobalFunction.gPredictionText + "\r\n";

                            parPredictions.Inlines.Add(tb);
                        }
                    }
                    else if (arr[i] == 0) //-----shlokas for Nakshatra,Rashi,Gana,Yoni and Planet
                    {
                        string meanings = "";

                        // Nakshatra shlokas 1 to 5 for row a[4] + 1. The meaning is fetched with
                        // the same shloka number before shlokaindex is advanced.
                        if (shlokanakshatraindex == 0)
                        {
                            tablename = "Shlokas_on_Nakshatra";
                            GlobalFunction.GetShlokas(tablename, (ushort)(a[4] + 1), (ushort)shlokaindex, GlobalPredictionFlag);
                            meanings = GlobalFunction.GetShlokasMeaning(tablename, (ushort)(a[4] + 1), (ushort)shlokaindex, GlobalPredictionFlag);
                            shlokaindex++;

                            // After the fifth Nakshatra shloka, the sequence moves to the Rashi
                            // table and restarts at 1.
                            if (shlokaindex > 5)
                            {
                                shlokanakshatraindex++;
                                shlokaindex = 1;
                            }
                        }
                        else if (shlokanakshatraindex == 1)
                        {
                            tablename = "Shlokas_on_Rashi";
                            // Rashi shlokas 1 to 8 for row a[2] + 1. meanings stays empty, so no
                            // meaning block follows them.
                            GlobalFunction.GetShlokas(tablename, (ushort)(a[2] + 1), (ushort)shlokaindex, GlobalPredictionFlag);
                            meanings = "";
                            shlokaindex++;

                            if (shlokaindex > 8)
                            {
                                shlokanakshatraindex++;
                                shlokaindex = 1;
                            }
                        }

                        else if (shlokanakshatraindex == 2)
                        {
                            // Gana has a single shloka for row a[9] + 1. shlokaindex passes 1
                            // after one use, which moves the sequence on.
                            tablename = "Shlokas_on_Gana";
                            GlobalFunction.GetShlokas(tablename, (ushort)(a[9] + 1), (ushort)shlokaindex, GlobalPredictionFlag);
                            meanings = GlobalFunction.GetShlokasMeaning(tablename, (ushort)(a[9] + 1), (ushort)shlokaindex, GlobalPredictionFlag);
                            shlokaindex++;

                            if (shlokaindex > 1)
                            {
                                shlokanakshatraindex++;
                                shlokaindex = 1;
                            }
                        }
                        else if (shlokanakshatraindex == 3)
                        {
                            // Yoni has a single shloka for row a[10] + 1, with its meaning.
                            tablename = "Shlokas_on_Yoni";
                            GlobalFunction.GetShlokas(tablename, (ushort)(a[10] + 1), (ushort)shlokaindex, GlobalPredictionFlag);
                            meanings = GlobalFunction.GetShlokasMeaning(tablename, (ushort)(a[10] + 1), (ushort)shlokaindex, GlobalPredictionFlag);
                            shlokaindex++;

                            if (shlokaindex > 1)
                            {
                                shlokanakshatraindex++;
                                shlokaindex = 1;
                            }
                        }
                        else if (shlokanakshatraindex == 4)
                        {
                            tablename = "Shlokas_on_Planet";
                            // The Planet row is a[3] itself, without the + 1 the other tables use,
                            // and it has no meaning.
                            GlobalFunction.GetShlokas(tablename, (ushort)(a[3]), (ushort)shlokaindex, GlobalPredictionFlag);
                            meanings = "";
                            shlokaindex++;

                            if (shlokaindex > 1)
                            {
                                shlokanakshatraindex++;
                                shlokaindex = 1;
                            }
                        }

                        // A shloka is shown only if the Nakshatra topic just before it produced at
                        // least five characters. For example, the zero after topic 2 is tested
                        // against topic 2's text length. Otherwise the shared field is cleared and
                        // the shloka is skipped, although the shloka counters have already
                        // advanced.
                        if (textLength < 5)
                            GlobalFunction.gPredictionText = "";
                        else
                        {
                            // The shloka text is read from gPredictionText after GetShlokas, then
                            // trimmed and checked for length like the other entries.
                            while (GlobalFunction.gPredictionText.EndsWith("\r\n") == true)
                            {
                                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                            }

                            if (GlobalFunction.gPredictionText.Length < 5)
                                GlobalFunction.gPredictionText = "";
                            else
                            {
                                // Shloka block: always TextFamily12 from the most recently loaded
                                // scheme, whatever PredictionFontFamily says. It is centred within
                                // width AyanamsaValue, in ThemeColor03, with no CRLF added.
                                tb = new TextBlock();
                                tb.FontFamily = fPrediction.TextFamily12;
                                tb.Width = AyanamsaValue;
                                tb.FontSize = fontSize;
                                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                                tb.TextAlignment = TextAlignment.Center;
                                tb.TextWrapping = TextWrapping.Wrap;
                                tb.Text = GlobalFunction.gPredictionText;
                                parPredictions.Inlines.Add(tb);

                                // The meaning is moved into the shared field so it can be tested
                                // and shown like any other text. It is empty for the Rashi and
                                // Planet tables.
                                GlobalFunction.gPredictionText = meanings;

                                // A meaning of at least five characters follows its shloka as a
                                // justified block ending in CRLF.
                                if (GlobalFunction.gPredictionText.Length >= 5)
                                {
                                    tb = new TextBlock();
                                    tb.FontFamily = fPrediction.TextFamily12;
                                    tb.FontSize = fontSize;
                                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                                    tb.TextAlignment = TextAlignment.Justify;
                                    tb.TextWrapping = TextWrapping.Wrap;
                                    tb.Text = GlobalFunction.gPredictionText + "\r\n";
                                    parPredictions.Inlines.Add(tb);
                                }
                            }
                        }
                    }
                    else if (arr[i] == 20) //-----Paya Vichar
                    {
                        // Paya_Vichar row a[18] + 1. The block is added only if the text keeps at
                        // least five characters after trimming.
                        tablename = "Paya_Vichar";
                        GlobalFunction.GetPayaVicharPrediction(tablename, (ushort)(a[18] + 1), GlobalPredictionFlag);
                        fPrediction = GlobalState.LoadDefaultFontScheme();

                        if (GlobalFunction.PredictionFontFamily == 1)
                            ff = fPrediction.TextFamily11;
                        else if (GlobalFunction.PredictionFontFamily == 2)
                            ff = fPrediction.TextFamily16;

                        while (GlobalFunction.gPredictionText.EndsWith("\r\n") == true)
                        {
                            GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                        }

                        if (GlobalFunction.gPredictionText.Length >= 5)
                        {
                            tb = new TextBlock();
                            tb.FontFamily = ff;

                            tb.FontSize = fontSize;
                            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                            tb.TextAlignment = TextAlignment.Justify;
                            tb.TextWrapping = TextWrapping.Wrap;
                            // No CRLF is added after Paya_Vichar text, unlike the topic blocks.
                            tb.Text = GlobalFunction.gPredictionText;
                            parPredictions.Inlines.Add(tb);
                        }
                    }
                    else if (arr[i] == 30) //-----Moon Reading is always from Rashi
                    {
                        tablename = "Moon_Reading";
                        // Moon row: (Rasi[2] − Rasi[0]) modulo 12, plus one. For example, Rasi[2]
                        // = 9 and Rasi[0] = 2 give 7, then row 8.
                        topicindex = (ushort)((CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[2] - GlobalFunction.ActiveSet.Rasi[0], 12) * 1) + 1);

                        GlobalFunction.GetSunMoonMarsPrediction(tablename, (ushort)topicindex, 1, GlobalPredictionFlag);
                        fPrediction = new ThemePalette();
                        fPrediction = GlobalState.LoadDefaultFontScheme();

                        if (GlobalFunction.PredictionFontFamily == 1)
                            ff = fPrediction.TextFamily11;
                        else if (GlobalFunction.PredictionFontFamily == 2)
                            ff = fPrediction.TextFamily16;


                        while (GlobalFunction.gPredictionText.EndsWith("\r\n") == true)
                        {
                            GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                        }

                        if (GlobalFunction.gPredictionText.Length >= 5)
                        {
                            tb = new TextBlock();
                            tb.FontFamily = ff;

                            tb.FontSize = fontSize;
                            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                            tb.TextAlignment = TextAlignment.Justify;
                            tb.TextWrapping = TextWrapping.Wrap;
                            // Shown without a trailing CRLF.
                            tb.Text = GlobalFunction.gPredictionText;
                            parPredictions.Inlines.Add(tb);
                        }
                    }
                    else if (arr[i] == 40) //-----Sun Reading is always from Rashi
                    {
                        tablename = "Sun_Reading";
                        // Sun row from Rasi[1] measured from Rasi[0], by the same formula.
                        topicindex = (ushort)((CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[1] - GlobalFunction.ActiveSet.Rasi[0], 12) * 1) + 1);
                        GlobalFunction.GetSunMoonMarsPrediction(tablename, (ushort)topicindex, 1, GlobalPredictionFlag);

                        fPrediction = new ThemePalette();
                        fPrediction = GlobalState.LoadDefaultFontScheme();

                        if (GlobalFunction.PredictionFontFamily == 1)
                            ff = fPrediction.TextFamily11;
                        else if (GlobalFunction.PredictionFontFamily == 2)
                            ff = fPrediction.TextFamily16;


                        while (GlobalFunction.gPredictionText.EndsWith("\r\n") == true)
                        {
                            GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                        }

                        if (GlobalFunction.gPredictionText.Length >= 5)
                        {
                            tb = new TextBlock();
                            tb.FontFamily = ff;

                            tb.FontSize = fontSize;
                            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                            tb.TextAlignment = TextAlignment.Justify;
                            tb.TextWrapping = TextWrapping.Wrap;
                            tb.Text = GlobalFunction.gPredictionText;
                            parPredictions.Inlines.Add(tb);
                        }
                    }
                    else if (arr[i] == 50) //-----Mars Reading is always from Rashi
                    {
                        tablename = "Mars_Reading";
                        // Mars row from Rasi[3] measured from Rasi[0]. These three readings come
                        // right before topic 17 in arr.
                        topicindex = (ushort)((CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[3] - GlobalFunction.ActiveSet.Rasi[0], 12) * 1) + 1);
                        GlobalFunction.GetSunMoonMarsPrediction(tablename, (ushort)topicindex, 1, GlobalPredictionFlag);

                        fPrediction = new ThemePalette();
                        fPrediction = GlobalState.LoadDefaultFontScheme();

                        if (GlobalFunction.PredictionFontFamily == 1)
                            ff = fPrediction.TextFamily11;
                        else if (GlobalFunction.PredictionFontFamily == 2)
                            ff = fPrediction.TextFamily16;


                        while (GlobalFunction.gPredictionText.EndsWith("\r\n") == true)
                        {
                            GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                        }

                        if (GlobalFunction.gPredictionText.Length >= 5)
                        {
                            tb = new TextBlock();
                            tb.FontFamily = ff;

                            tb.FontSize = fontSize;
                            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
                            tb.TextAlignment = TextAlignment.Justify;
                            tb.TextWrapping = TextWrapping.Wrap;
                            tb.Text = GlobalFunction.gPredictionText;
                            parPredictions.Inlines.Add(tb);
                        }
                    }
                }

                // One paragraph holds every section in script order, added to the cleared
                // document.
                PredictionDocument.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                PredictionDocument.Blocks.Add(parPredictions);
                // The global flag is reset, so FromDatabase is false after mode 5, as after the
                // other list modes.
                GlobalFunction.PredictionFromDBFlag = false;

                FromDatabase = GlobalFunction.PredictionFromDBFlag;
                // This records the document's font, which this branch never changes.
                _PredictionFontFamily = PredictionDocument.FontFamily;


            }
        }
    }
}

/*
 * Builds the text and title of several two-person reading reports for the printing form, and
 * rewrites prediction text that holds name placeholders or conditional blocks. Each Build method
 * walks the male set and then the female set. It points the shared GlobalFunction.ActiveSet at one
 * of them, calls a reading routine, and reads that call's output from the shared
 * GlobalFunction.gPredictionText. The text is trimmed of trailing CRLF pairs, mostly placed under
 * a WrapSubHeading2Eng name heading, and appended to ReportText; nothing here clears ReportText,
 * so whatever it already holds stays in front. Each builder ends by setting the amyc title from
 * localized header text in the loaded theme's colour and font, and takes ImageSource from the same
 * theme. PersonalizeText and ResolveConditionalBlocks return rewritten strings driven by the names
 * and array values in the shared sets.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Printing;
using System.Windows;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.Windows.Documents;
using System.Resources;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrintingEditingForm : System.Windows.Window
    {
        /// <summary>
        /// Replaces name placeholders in report text with the two people's names when lxtLanguageCode is 0;
        /// otherwise rewrites the same placeholders to the short markers "lqJh" and "Jh". Blank
        /// names are first replaced in the shared sets, so the change persists beyond this call.
        /// </summary>
        private string PersonalizeText(string s)
        {
            // Defaults come from Sex: a female set with Sex 1 gets "Ms.", any other value gets
            // "Mr."; the male check below uses the opposite test, with Sex 0 giving "Mr.".
            if (GlobalFunction.FemaleSet.Name.Trim() == "")
            {
                if (GlobalFunction.FemaleSet.Sex == 1)
                    GlobalFunction.FemaleSet.Name = "Ms.";
                else
                    GlobalFunction.FemaleSet.Name = "Mr.";
            }
            // The full marker "lqJh" is replaced before the male pass rewrites "Jh"; with the
            // order swapped, "lqJh" would become "lq" followed by the male name.
            if (lxtLanguageCode == 0)
            {
                s = s.Replace("lqJh", GlobalFunction.FemaleSet.Name);
                // "Mrs" and "Ms" match as plain substrings, not whole words, so "Ms." becomes the
                // female name followed by a period.
                s = s.Replace("Mrs", GlobalFunction.FemaleSet.Name);
                s = s.Replace("Ms", GlobalFunction.FemaleSet.Name);
                s = s.Replace("<Name.2>", GlobalFunction.FemaleSet.Name);
                s = s.Replace("<NAME.2>", GlobalFunction.FemaleSet.Name);
                s = s.Replace("<Name. 2>", GlobalFunction.FemaleSet.Name);
                s = s.Replace("<NAME. 2>", GlobalFunction.FemaleSet.Name);
            }
            else
            {
                // In the lxtLanguageCode != 0 branch the placeholders become the marker "lqJh". The male pass
                // below then rewrites only "Mr." and the "<Name.1>" forms, so these markers
                // survive.
                s = s.Replace("Mrs", "lqJh");
                s = s.Replace("Ms", "lqJh");
                s = s.Replace("<Name.2>", "lqJh");
                s = s.Replace("<NAME.2>", "lqJh");
                s = s.Replace("<Name. 2>", "lqJh");
                s = s.Replace("<NAME. 2>", "lqJh");
            }

            if (GlobalFunction.MaleSet.Name.Trim() == "")
            {
                if (GlobalFunction.MaleSet.Sex == 0)
                    GlobalFunction.MaleSet.Name = "Mr.";
                else
                    GlobalFunction.MaleSet.Name = "Ms.";
            }
            if (lxtLanguageCode == 0)
            {
                // "Jh" is matched as a plain substring, so every occurrence left after the female
                // pass takes the male name, including one inside other words.
                s = s.Replace("Jh", GlobalFunction.MaleSet.Name);
                s = s.Replace("Mr.", GlobalFunction.MaleSet.Name);
                s = s.Replace("<Name.1>", GlobalFunction.MaleSet.Name);
                s = s.Replace("<NAME.1>", GlobalFunction.MaleSet.Name);
                s = s.Replace("<Name. 1>", GlobalFunction.MaleSet.Name);
                s = s.Replace("<NAME. 1>", GlobalFunction.MaleSet.Name);
            }
            else
            {
                // Replacing "Mr." leaves "Mrs" alone because "Mrs" has no period, and by this
                // point "Mrs" has already become "lqJh".
                s = s.Replace("Mr.", "Jh");
                s = s.Replace("<Name.1>", "Jh");
                s = s.Replace("<NAME.1>", "Jh");
                s = s.Replace("<Name. 1>", "Jh");
                s = s.Replace("<NAME. 1>", "Jh");
            }
            return s;
        }
        /// <summary>
        /// Resolves one MVASHYA/FVASHYA conditional block, keeping the branch that matches the
        /// couple's values. The text is returned unchanged unless MaleArr[6] or FemaleArr[6] is 9,
        /// or both are 10. Tags are found with IndexOf on their first occurrence, so only the first
        /// block is resolved. Every tag the chosen path looks for must exist: a missing one gives
        /// -1, and Substring then throws ArgumentOutOfRangeException.
        /// </summary>
        private string ResolveConditionalBlocks(string PredictionText)
        {
            string s = PredictionText;
            int i = 0;
            int j = 0;

            // Both arrays are read from MaleSet. The three branches below split the cases that
            // pass this test, and the third takes every case the first two leave.
            if (((GlobalFunction.MaleSet.MaleArr[6] == 9 || GlobalFunction.MaleSet.FemaleArr[6] == 9) || (GlobalFunction.MaleSet.MaleArr[6] == 10 && GlobalFunction.MaleSet.FemaleArr[6] == 10)))
            {
                if (GlobalFunction.MaleSet.MaleArr[6] == 9 && GlobalFunction.MaleSet.FemaleArr[6] != 10 && GlobalFunction.MaleSet.FemaleArr[6] != 9)
                {
                    // Worked case: "A<IF(MVASHYA=1)>B<ELSE>C<ENDIF>D" with MaleArr[1] equal to 1
                    // gives "A"+"B"+"D". The opening tag is 15 characters, hence i += 15, and
                    // "<ENDIF>" is 7, hence j + 7.
                    if (GlobalFunction.MaleSet.MaleArr[1] == 1)
                    {
                        i = PredictionText.IndexOf("<IF(MVASHYA=1)>");
                        s = PredictionText.Substring(0, i);
                        i += 15;
                        j = PredictionText.IndexOf("<ELSE>");
                        s = s + PredictionText.Substring(i, j - i);
                        j = PredictionText.IndexOf("<ENDIF>");
                        s = s + PredictionText.Substring(j + 7);
                    }
                    else
                    {
                        // Any other MaleArr[1] keeps the else branch: the text from just past
                        // "<ELSE>" (6 characters) up to "<ENDIF>". The same example then gives
                        // "A"+"C"+"D".
                        i = PredictionText.IndexOf("<IF(MVASHYA=1)>");
                        s = PredictionText.Substring(0, i);
                        i = PredictionText.IndexOf("<ELSE>") + 6;
                        j = PredictionText.IndexOf("<ENDIF>");
                        s = s + PredictionText.Substring(i, j - i);
                        s = s + PredictionText.Substring(j + 7);
                    }
                }
                else if (GlobalFunction.MaleSet.FemaleArr[6] == 9 && GlobalFunction.MaleSet.MaleArr[6] != 10 && GlobalFunction.MaleSet.MaleArr[6] != 9)
                {
                    // Mirrors the branch above for the female value, using the FVASHYA tag, which
                    // is also 15 characters.
                    if (GlobalFunction.MaleSet.FemaleArr[1] == 1)
                    {
                        i = PredictionText.IndexOf("<IF(FVASHYA=1)>");
                        s = PredictionText.Substring(0, i);
                        i += 15;
                        j = PredictionText.IndexOf("<ELSE>");
                        s = s + PredictionText.Substring(i, j - i);
                        j = PredictionText.IndexOf("<ENDIF>");
                        s = s + PredictionText.Substring(j + 7);
                    }
                    else
                    {
                        i = PredictionText.IndexOf("<IF(FVASHYA=1)>");
                        s = PredictionText.Substring(0, i);
                        i = PredictionText.IndexOf("<ELSE>") + 6;
                        j = PredictionText.IndexOf("<ENDIF>");
                        s = s + PredictionText.Substring(i, j - i);
                        s = s + PredictionText.Substring(j + 7);
                    }

                }
                else if (GlobalFunction.MaleSet.MaleArr[6] == 9 && (GlobalFunction.MaleSet.FemaleArr[6] == 10 || GlobalFunction.MaleSet.FemaleArr[6] == 9) || (GlobalFunction.MaleSet.FemaleArr[6] == 9 && (GlobalFunction.MaleSet.MaleArr[6] == 10 || GlobalFunction.MaleSet.MaleArr[6] == 9) || (GlobalFunction.MaleSet.FemaleArr[6] == 10 && GlobalFunction.MaleSet.MaleArr[6] == 10)))
                {
                    // Nested form: the opening "<IF(MVASHYA=1)> <IF(FVASHYA=1)>" is 15 + 1 space +
                    // 15 = 31 characters, and the close "<ENDIF><ENDIF>" is 14. PredictionText is
                    // cut forward as tags are consumed, so later IndexOf calls search only the
                    // remainder.
                    if (GlobalFunction.MaleSet.MaleArr[1] == 1)
                    {
                        if (GlobalFunction.MaleSet.FemaleArr[1] == 1)
                        {
                            // Both values 1: keeps the text between the double opening and the
                            // first "<ELSE>", then jumps past the closing pair.
                            i = PredictionText.IndexOf("<IF(MVASHYA=1)> <IF(FVASHYA=1)>");
                            s = PredictionText.Substring(0, i);
                            PredictionText = PredictionText.Substring(i + 31);
                            j = PredictionText.IndexOf("<ELSE>");
                            s = s + PredictionText.Substring(0, j);
                            PredictionText = PredictionText.Substring(j + 6);
                            j = PredictionText.IndexOf("<ENDIF><ENDIF>");
                            s = s + PredictionText.Substring(j + 14);
                        }
                        else
                        {
                            // Male 1, female not 1: keeps the text from after the first "<ELSE>"
                            // up to the first "<ENDIF>" in the remainder.
                            i = PredictionText.IndexOf("<IF(MVASHYA=1)> <IF(FVASHYA=1)>");
                            s = PredictionText.Substring(0, i);
                            PredictionText = PredictionText.Substring(i + 31);
                            i = PredictionText.IndexOf("<ELSE>") + 6;
                            j = PredictionText.IndexOf("<ENDIF>");
                            s = s + PredictionText.Substring(i, j - i);
                            PredictionText = PredictionText.Substring(j - i + 7);
                            j = PredictionText.IndexOf("<ENDIF><ENDIF>");
                            s = s + PredictionText.Substring(j + 14);
                        }
                    }
                    else if (GlobalFunction.MaleSet.FemaleArr[1] == 1)
                    {
                        // Male not 1, female 1: skips to the next "<IF(FVASHYA=1)>" after the
                        // double opening and keeps the text from there to the following "<ELSE>".
                        i = PredictionText.IndexOf("<IF(MVASHYA=1)> <IF(FVASHYA=1)>");
                        s = PredictionText.Substring(0, i);
                        PredictionText = PredictionText.Substring(i + 31);
                        i = PredictionText.IndexOf("<IF(FVASHYA=1)>");
                        PredictionText = PredictionText.Substring(i + 15);
                        j = PredictionText.IndexOf("<ELSE>");
                        s = s + PredictionText.Substring(0, j);
                        PredictionText = PredictionText.Substring(j + 6);
                        j = PredictionText.IndexOf("<ENDIF><ENDIF>");
                        s = s + PredictionText.Substring(j + 14);

                    }
                    else
                    {
                        // Neither value 1: after that second FVASHYA tag, keeps the text from the
                        // next "<ELSE>" up to the closing pair.
                        i = PredictionText.IndexOf("<IF(MVASHYA=1)> <IF(FVASHYA=1)>");
                        s = PredictionText.Substring(0, i);
                        PredictionText = PredictionText.Substring(i + 31);
                        i = PredictionText.IndexOf("<IF(FVASHYA=1)>");
                        PredictionText = PredictionText.Substring(i + 15);
                        i = PredictionText.IndexOf("<ELSE>") + 6;
                        j = PredictionText.IndexOf("<ENDIF><ENDIF>");
                        s = s + PredictionText.Substring(i, j - i);
                        s = s + PredictionText.Substring(j + 14);
                    }

                }
            }

            return s;

        }
        /// <summary>
        /// Appends an optional centred shloka, a general reading, and then one reading per person
        /// under a name heading, and titles the section from the "KaalSarp" header.
        /// </summary>
        private void BuildKaalSarpReport()
        {
            DallaRa.Prediction predict = new DallaRa.Prediction();

            // 'start From Kaalsarp
            predict.GetReadingKaalSarp(lxtLanguageCode, false, 3);

            // Every trailing CRLF is removed here, so an empty or all-CRLF result becomes "" and
            // the shloka block is skipped.
            while (GlobalFunction.gPredictionText.EndsWith("\r\n")) {
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            }

            if (GlobalFunction.gPredictionText != "")
                ReportText = ReportText + this.WrapCenteredShloka(GlobalFunction.gPredictionText) + "\r\n\r\n";

            predict.GetReadingKaalSarp(lxtLanguageCode, true, 0);
            // Only one trailing CRLF is trimmed from the general reading, so a result ending in
            // two still carries one line break before the blank lines added next.
            if (GlobalFunction.gPredictionText.EndsWith("\r\n"))
            {
                GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
            }
            ReportText = ReportText + GlobalFunction.gPredictionText;
            ReportText = ReportText + "\r\n\r\n";


            for (int i = 0; i < 2; i++)
            {
                if (i == 0)
                {
                    // The per-person reading is fetched while ActiveSet points at that person's
                    // set. The name is captured before the call because ActiveSet is set to null
                    // right after it.
                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
                }
                else
                {
                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
                }

                string gstrName = GlobalFunction.ActiveSet.Name;

                ReportText = ReportText + WrapSubHeading2Eng(gstrName);

                ReportText = ReportText + "\r\n\r\n";

                predict.GetReadingKaalSarp(lxtLanguageCode, true, 1);
                GlobalFunction.ActiveSet = null;

                if (GlobalFunction.gPredictionText.EndsWith("\r\n")) {
                    GlobalFunction.gPredictionText =  GlobalFunction.gPredictionText.Substring(0,  GlobalFunction.gPredictionText.Length - 2);
                }

                ReportText = ReportText + GlobalFunction.gPredictionText;

                // Blank lines are added only after the first person, so the section ends with no
                // trailing break.
                if (i == 0)
                {
                    ReportText = ReportText + "\r\n\r\n";
                }
            }

            // The title follows the same pattern in every builder here: the header text for the
            // section key, colour ThemeColor03 and family TextFamily08 of the loaded theme, in
            // bold.
            string strRTL = GlobalFunction.GetTable_Header("KaalSarp", lxtLanguageCode, 0);
            ThemePalette t =  GlobalState.LoadFontSchemeWithCount();

            this.amyc.Text = strRTL;
            this.amyc.Foreground = new SolidColorBrush(t.ThemeColor03);
            this.amyc.FontFamily = t.TextFamily08;
            this.amyc.FontWeight = System.Windows.FontWeights.Bold;

            ImageSource = t.TextFamily11.Source;
        }
        /// <summary>
        /// Appends numerology predictions for both people in two groups and titles the section from
        /// the "Num_Redical" header.
        /// </summary>
        private void BuildNumerologyReport()
        {
            DallaRa.Numerology numer = new DallaRa.Numerology();

            string gstrName = "";


            // i runs 0, 1, 2, but the body skips i == 1, so CallNumerologyPrediction runs for
            // indexes 0 and 2 only. The output order is male 0, female 0, male 2, female 2, each
            // under its own name heading.
            for (byte i = 0; i <= 2; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    if (j == 0)
                    {
                        GlobalFunction.ActiveSet = null;
                        GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
                    }
                    else
                    {
                        GlobalFunction.ActiveSet = null;
                        GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
                    }

                    gstrName = GlobalFunction.ActiveSet.Name;

                    if (i != 1)
                    {
                        // When i is 2, the male heading opens the second group, and two line
                        // breaks separate it from the female text of group 0, which ends without a
                        // break.
                        if (i > 0 && j == 0)
                            ReportText = ReportText + "\r\n\r\n";

                        ReportText = ReportText + WrapSubHeading2Eng(gstrName);
                        ReportText = ReportText + "\r\n\r\n";

                        // i is passed as the prediction index. gPredictionText is read only after
                        // ActiveSet is cleared, so only the call itself runs with the person
                        // active.
                        numer.CallNumerologyPrediction(i, lxtLanguageCode);

                        GlobalFunction.ActiveSet = null;
                        while (GlobalFunction.gPredictionText.EndsWith("\r\n")) {
                            GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                        }
                        ReportText = ReportText + GlobalFunction.gPredictionText;
                        if (j == 0)
                            ReportText = ReportText + "\r\n\r\n";
                    }
                }
            }

            string strRTL = GlobalFunction.GetTable_Header("Num_Redical", lxtLanguageCode, 0);
            ThemePalette t = GlobalState.LoadFontSchemeWithCount();

            this.amyc.Text = strRTL;
            this.amyc.Foreground = new SolidColorBrush(t.ThemeColor03);
            this.amyc.FontFamily = t.TextFamily08;
            this.amyc.FontWeight = System.Windows.FontWeights.Bold;

            ImageSource = t.TextFamily11.Source;

        }
        /// <summary>
        /// Appends one navamsa reading per person, fetched with GetReading(1, 0, ...) while that
        /// person's set is active.
        /// </summary>
        private void BuildNavamsaReport()
        {

            DallaRa.Prediction predict = new DallaRa.Prediction();

            for (int i = 0; i < 2; i++)
            {
                if (i == 0)
                {
                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
                }
                else
                {
                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
                }

                predict.GetReading((short)1, 0, lxtLanguageCode);
                while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                }

                // The name must be read before ActiveSet is cleared on the next line, otherwise
                // Name would be read through null.
                string gstrName = GlobalFunction.ActiveSet.Name;
                GlobalFunction.ActiveSet = null;

                ReportText = ReportText + WrapSubHeading2Eng(gstrName);
                ReportText = ReportText + "\r\n\r\n";

                ReportText = ReportText + GlobalFunction.gPredictionText;
                if (i == 0)
                    ReportText = ReportText + "\r\n\r\n";
            }

            string strRTL = GlobalFunction.GetTable_Header("Navamsa_Reading", lxtLanguageCode, 0);
            ThemePalette t = GlobalState.LoadFontSchemeWithCount();

            this.amyc.Text = strRTL;
            this.amyc.Foreground = new SolidColorBrush(t.ThemeColor03);
            this.amyc.FontFamily = t.TextFamily08;
            this.amyc.FontWeight = System.Windows.FontWeights.Bold;


            ImageSource = t.TextFamily11.Source;
        }
        /// <summary>
        /// Appends a planet-in-house reading for the planet chosen by ItemIndex for each person.
        /// For indexes 0, 1 and 2, the reading is followed by a Sun, Moon or Mars prediction keyed
        /// by a value derived from the set's Rasi entries.
        /// </summary>
        private void BuildPlanetInHouseReport()
        {
            string strData;
            DallaRa.Prediction predict = new DallaRa.Prediction();

            for (int i = 0; i < 2; i++)
            {
                if (i == 0)
                {
                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
                }
                else
                {
                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
                }

                // ItemIndex is cast to byte here, and the heading later asks for subtitle
                // ItemIndex + 1.
                predict.GetReading((short)3, (byte)ItemIndex, lxtLanguageCode);
                string gstrName = GlobalFunction.ActiveSet.Name;

                ReportText = ReportText + WrapSubHeading2Eng(gstrName);
                ReportText = ReportText + "\r\n\r\n";

                // Only readings for indexes above 2 are trimmed here. For 0 to 2 the reading
                // becomes a title that keeps its own trailing breaks, in front of the two breaks
                // the prefix adds.
                if (ItemIndex > 2)
                {
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    }
                }
                string gstrPrintTitle = "";

                if (ItemIndex == 0)
                {
                    // The reading is saved as the title because GetSunMoonMarsPrediction
                    // overwrites gPredictionText.
                    gstrPrintTitle = GlobalFunction.gPredictionText;
                    string gstrKey = "Sun_Reading";
                    // resid is the difference Rasi[1] - Rasi[0] passed to FloorRemainderFloat with
                    // 12, plus one. For Rasi[1] = 5 and Rasi[0] = 2, the difference 3 gives 4. The
                    // byte cast truncates the float result.
                    byte resid = (byte)(CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[1] - GlobalFunction.ActiveSet.Rasi[0], 12f) + 1f);
                    GlobalFunction.GetSunMoonMarsPrediction(gstrKey, resid, 1, lxtLanguageCode);
                    // The extra prediction is prefixed with a blank line so it starts a new
                    // paragraph after the title.
                    GlobalFunction.gPredictionText = "\r\n\r\n" + GlobalFunction.gPredictionText;
                }
                else if (ItemIndex == 1)
                {
                    gstrPrintTitle = GlobalFunction.gPredictionText;
                    string gstrKey = "Moon_Reading";
                    // Same rule with Rasi[2]; the Mars key below uses Rasi[3].
                    byte resid = (byte)(CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[2] - GlobalFunction.ActiveSet.Rasi[0], 12f) + 1f);
                    GlobalFunction.GetSunMoonMarsPrediction(gstrKey, resid, 1, lxtLanguageCode);
                    GlobalFunction.gPredictionText = "\r\n\r\n" + GlobalFunction.gPredictionText;
                }
                else if (ItemIndex == 2)
                {
                    gstrPrintTitle = GlobalFunction.gPredictionText;
                    string gstrKey = "Mars_Reading";
                    byte resid = (byte)(CalculationHelpers.FloorRemainderFloat(GlobalFunction.ActiveSet.Rasi[3] - GlobalFunction.ActiveSet.Rasi[0], 12f) + 1f);
                    GlobalFunction.GetSunMoonMarsPrediction(gstrKey, resid, 1, lxtLanguageCode);
                    GlobalFunction.gPredictionText = "\r\n\r\n" + GlobalFunction.gPredictionText;
                }
                // This trim runs for every ItemIndex. For indexes above 2, gPredictionText is the
                // reading already trimmed and gstrPrintTitle is empty, so the reading is appended
                // unchanged.
                while (GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                }
                // ActiveSet is cleared only now, after the Rasi values above have been read from
                // it.
                GlobalFunction.ActiveSet = null;

                gstrPrintTitle = gstrPrintTitle + GlobalFunction.gPredictionText;
                GlobalFunction.gPredictionText = gstrPrintTitle;
                ReportText = ReportText + GlobalFunction.gPredictionText;
                if (i == 0)
                    ReportText = ReportText + "\r\n\r\n";
            }

            strData = "Planet_in_House_Reading";

            string strRTL = GlobalFunction.GetTable_Header(strData, lxtLanguageCode, 0);
            // Element 0 is the table header, and ItemIndex + 1 selects the planet's subtitle.
            // These are joined with minusSign to form the heading.
            string s = GlobalFunction.GetTable_Header(strData, lxtLanguageCode, (byte)(ItemIndex + 1));
            ThemePalette tx = GlobalState.LoadFontSchemeWithCount();
            Resources = GlobalState.GetCurrentResourceManager();

            this.ApplyLocalizedStyling();

            s = strRTL + " " + minusSign + " " + s;

            this.ApplyLanguageResources();

            this.amyc.Text = s;
            this.amyc.Foreground = new SolidColorBrush(tx.ThemeColor03);
            this.amyc.FontFamily = tx.TextFamily08;
            this.amyc.FontWeight = System.Windows.FontWeights.Bold;

            ImageSource = tx.TextFamily11.Source;

        }
        /// <summary>
        /// Appends a house-notes reading per person, fetched with GetReading(2, MonthOffset, ...),
        /// and titles it with the note text that GetTable_Notes returns for ItemIndex rather than
        /// with a table header.
        /// </summary>
        private void BuildHouseNotesReport()
        {

            DallaRa.Prediction predict = new DallaRa.Prediction();

            for (int i = 0; i < 2; i++)
            {
                if (i == 0)
                {
                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
                }
                else
                {
                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
                }

                // MonthOffset picks the reading for both people while ItemIndex picks the title,
                // so the two indexes vary independently.
                predict.GetReading(2, (byte)(this.MonthOffset), lxtLanguageCode);
                while (GlobalFunction.gPredictionText.EndsWith("\r\n")) {
                    GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                }
                string gstrName = GlobalFunction.ActiveSet.Name;

                GlobalFunction.ActiveSet = null;

                ReportText = ReportText + WrapSubHeading2Eng(gstrName);
                ReportText = ReportText + "\r\n\r\n";

                ReportText = ReportText + GlobalFunction.gPredictionText;
                if (i == 0)
                    ReportText = ReportText + "\r\n\r\n";
            }

            string strRTL = GlobalFunction.GetTable_Notes("Planet_In_House_Reading", lxtLanguageCode, (byte)(this.ItemIndex));
            ThemePalette t = GlobalState.LoadFontSchemeWithCount();

            this.amyc.Text = strRTL;
            this.amyc.Foreground = new SolidColorBrush(t.ThemeColor03);
            this.amyc.FontFamily = t.TextFamily08;
            this.amyc.FontWeight = System.Windows.FontWeights.Bold;


            ImageSource = t.TextFamily11.Source;
        }
        /// <summary>
        /// Appends five nakshatra sections per person, each a prediction followed by its shloka,
        /// using values from each set's avakhada calculation.
        /// </summary>
        private void BuildNakshatraReport()
        {
            DallaRa.Teva teva = new DallaRa.Teva();

            byte[] m;
            // CallAvakhadaCalc runs once per person with that set active. Only entries 4 and 5 of
            // the returned arrays are used below: entry 4 plus one as the index passed to both
            // lookups, and entry 5 as the second argument of the prediction lookup.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
            teva.CallAvakhadaCalc(out m);
            GlobalFunction.ActiveSet = null;

            byte[] f;
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
            teva.CallAvakhadaCalc(out f);
            GlobalFunction.ActiveSet = null;

            string gstrKey = "Nakshatra_Reading";

            // The section numbers 1 to 5 drive the inner loop. Convert.ToByte would throw
            // OverflowException for a value outside 0..255.
            int[] gintShloka = { 1, 2, 3, 4, 5 };
            int[] cc = gintShloka;
            // mm and ff count shloka numbers per person, starting at 1 and rising once per
            // section, so on the third pass both the section number and the shloka number are 3.
            int mm = 1;
            int ff = 1;
            int gintLen;
            string gstrName = "";
            string gstrData = "";
            for (int i = 0; i < 2; i++)
            {
                if (i == 0)
                {
                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
                }
                else
                {
                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
                }

                gstrName = GlobalFunction.ActiveSet.Name;

                if (i > 0 )
                    ReportText = ReportText + "\r\n\r\n";

                ReportText = ReportText + WrapSubHeading2Eng(gstrName);
                ReportText = ReportText + "\r\n\r\n";


                for (int intsh = 0; intsh < cc.Length; intsh++)
                {
                    gstrKey = "Nakshatra_Reading";
                    if (i == 0)
                        GlobalFunction.GetNakshatraPrediction(gstrKey, (ushort)(m[4] + 1), m[5], (ushort)System.Convert.ToByte(cc[intsh]), lxtLanguageCode);
                    else
                        GlobalFunction.GetNakshatraPrediction(gstrKey, (ushort)(f[4] + 1), f[5], (ushort)System.Convert.ToByte(cc[intsh]), lxtLanguageCode);

                    // gintLen records the raw length before trimming, so a prediction of only
                    // "\r\n\r\n" (length 4) also suppresses its shloka later.
                    gintLen = GlobalFunction.gPredictionText.Length;
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n")) {
                        GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    }

                    // Predictions shorter than five characters after trimming are left out, and no
                    // blank lines are added for them.
                    if (GlobalFunction.gPredictionText.Length >= 5)
                        ReportText = ReportText + GlobalFunction.gPredictionText + "\r\n\r\n";

                    gstrKey = "Shlokas_on_Nakshatra";

                    if (i == 0)
                    {
                        GlobalFunction.GetShlokas(gstrKey, (ushort)(m[4] + 1), (ushort)mm, lxtLanguageCode);
                        mm++;
                    }
                    else
                    {
                        GlobalFunction.GetShlokas(gstrKey, (ushort)(f[4] + 1), (ushort)ff, lxtLanguageCode);
                        ff++;
                    }

                    // A shloka is printed only if the raw prediction had at least five characters
                    // and the shloka has at least five both before and after trimming. Otherwise
                    // gPredictionText is emptied.
                    if (gintLen < 5 || GlobalFunction.gPredictionText.Length < 5)
                        GlobalFunction.gPredictionText = "";
                    else
                    {
                        while (GlobalFunction.gPredictionText.EndsWith("\r\n")) {
                            GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                        }

                        if (GlobalFunction.gPredictionText.Length < 5)
                            GlobalFunction.gPredictionText = "";
                        else
                        {
                            // WrapShloka("", 1) and WrapShloka("", 2) enclose the shloka. Its
                            // lines are split on CRLF and indented two tabs, or four when under 15
                            // characters, then joined with single breaks so the last line carries
                            // none.
                            ReportText = ReportText + WrapShloka("", 1);

                            string[] gstrLines = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                            for (int i1 = 0; i1 < gstrLines.Length; i1++)
                            {
                                gstrData = "\t\t" + gstrLines[i1];
                                if (gstrLines[i1].Length < 15)
                                    gstrData = "\t\t\t\t" + gstrLines[i1];
                                ReportText = ReportText + gstrData;

                                if (i1 < gstrLines.Length - 1)
                                    ReportText = ReportText + "\r\n";
                            }

                            ReportText = ReportText + WrapShloka("", 2);
                            // Blank lines follow each shloka except the one in the last section,
                            // so each person's block ends on the shloka close.
                            if (intsh < cc.Length - 1)
                                ReportText = ReportText + "\r\n\r\n";
                        }
                    }
                }
            }

            string strRTL = GlobalFunction.GetTable_Header("Nakshatra_Reading", lxtLanguageCode, 0);
            ThemePalette t = GlobalState.LoadFontSchemeWithCount();

            this.amyc.Text = strRTL;
            this.amyc.Foreground = new SolidColorBrush(t.ThemeColor03);
            this.amyc.FontFamily = t.TextFamily08;
            this.amyc.FontWeight = System.Windows.FontWeights.Bold;

            ImageSource = t.TextFamily11.Source;

        }
    }
}

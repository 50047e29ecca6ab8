/*
 * Builds the report text for a two-person reading form, one section per reading type. The
 * Nakshatra, Gana, Yoni and Paya methods first run `CallAvakhadaCalc` once with
 * `GlobalFunction.ActiveSet` on `MaleSet` and once on `FemaleSet`, giving one byte array per
 * person. They then index those arrays to request prediction and shloka text. Every
 * `GlobalFunction` lookup returns its text through the shared static `gPredictionText`, so each
 * result must be trimmed and copied into `ReportText` before the next lookup overwrites it. Each
 * method ends by loading a font scheme and styling the `amyc` heading with a table header, then
 * setting `ImageSource`.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Printing;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Printing.Interop;
using DallaRa;
using System.Resources;
using System.Drawing;

using System.Windows.Markup;



namespace Horoscope
{
    public sealed partial class LeoPrintingEditingForm : System.Windows.Window
    {
        /// <summary>
        /// Writes, for each person, eight nakshatra predictions (one per `idx` entry), each
        /// followed by a shloka. The first seven shlokas come from "Shlokas_on_Rashi" and the
        /// eighth from "Shlokas_on_Planet". Text is appended to `ReportText`, and the heading is
        /// then set from header 1 of "Nakshatra_Reading".
        /// </summary>
        private void ShowNakshatraReading2()
        {
            //---------------------------------------------
            byte[] tmp, tmpF;

            Teva vm = new Teva();

            // `CallAvakhadaCalc` reads whichever set is active when it runs, so the set is
            // switched before each call. `tmp` ends up with the male values and `tmpF` with the
            // female ones, and the loops below only index these arrays.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
            vm.CallAvakhadaCalc(out tmp);

            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
            vm.CallAvakhadaCalc(out tmpF);

            //-------------
            GlobalFunction.ActiveSet = null;

            string fnt = "Nakshatra_Reading";
            // Each entry is passed as the third argument of `GetNakshatraPrediction` to pick one
            // reading. The eight entries also match the eight shlokas the counters below hand out,
            // so changing the count changes which entries get a shloka.
            int[] idx = { 6, 7, 8, 9, 10, 11, 12, 17 };


            // These are per-person shloka cursors. The first number selects the source (0 Rashi, 1
            // Planet) and the second selects the shloka item number. Trace for the male side:
            // j=0..6 fetch Rashi items 1..7. After j=6 the item number reaches 8, so the source
            // moves to 1 and the item resets to 1. At j=7 the code fetches Planet item 1, and the
            // source then becomes 2, so no further shloka call is made.
            int idxRashi = 0, idxNavaShas = 1;
            int idxRashiF = 0, idxNavaShasF = 1;

            int lc;
            string tx1 = "";

            // Pass 0 writes the male section from `tmp` and pass 1 writes the female section from
            // `tmpF`. `ActiveSet` is switched as well so that `ActiveSet.Name` gives the right
            // heading.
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

                // Only the first pass starts without leading blank lines, so the two person
                // sections are separated without a gap at the top of the report.
                tx1 = GlobalFunction.ActiveSet.Name;

                if (i > 0) ReportText += "\r\n\r\n";
                ReportText += WrapSubHeading2Eng(tx1);
                ReportText += "\r\n\r\n";
                //--------------

                for (int j = 0; j < idx.Length; j++)
                {
                    fnt = "Nakshatra_Reading";
                    if (i == 0)
                    {
                        // The prediction is keyed by `tmp[4] + 1`, `tmp[5]` and the reading
                        // number. The result is not returned; it arrives in `gPredictionText`.
                        GlobalFunction.GetNakshatraPrediction(fnt, (ushort)Convert.ToUInt16((tmp[4] + 1)), (ushort)Convert.ToUInt16(tmp[5]), (ushort)Convert.ToByte(idx[j]), lxtLanguageCode);
                    }
                    else
                    {
                        GlobalFunction.GetNakshatraPrediction(fnt, (ushort)Convert.ToUInt16((tmpF[4] + 1)), (ushort)Convert.ToUInt16(tmpF[5]), (ushort)Convert.ToByte(idx[j]), lxtLanguageCode);
                    }

                    // `lc` keeps the untrimmed length so that the shloka step below can tell
                    // whether this prediction had any text.
                    lc = GlobalFunction.gPredictionText.Length;
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n")) GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    // Predictions shorter than 5 characters after trailing CRLFs are removed are
                    // treated as empty and left out of the report.
                    if (GlobalFunction.gPredictionText.Length >= 5)
                    {
                        ReportText = ReportText + GlobalFunction.gPredictionText + "\r\n\r\n";
                    }

                    if (i == 0)
                    {
                        // Each call below overwrites `gPredictionText` with shloka text, replacing
                        // the prediction that was just appended.
                        if (idxRashi == 0)
                        {
                            fnt = "Shlokas_on_Rashi";
                            // The Rashi shloka is keyed by `tmp[2] + 1` and the current item
                            // number 1..7.
                            GlobalFunction.GetShlokas(fnt, (ushort)(tmp[2] + 1), (ushort)Convert.ToByte(idxNavaShas), lxtLanguageCode);
                            idxNavaShas++;
                            if (idxNavaShas > 7) { idxRashi++; idxNavaShas = Convert.ToByte(1); }
                        }
                        else if (idxRashi == 1)
                        {
                            fnt = "Shlokas_on_Planet";
                            // The Planet shloka uses `tmp[3]` without the +1 used for the Rashi
                            // key. Only item 1 is taken before the source moves past 1.
                            GlobalFunction.GetShlokas(fnt, (ushort)(tmp[3]), (ushort)Convert.ToByte(idxNavaShas), lxtLanguageCode);
                            idxNavaShas++;
                            if (idxNavaShas > 1) { idxRashi++; idxNavaShas = Convert.ToByte(1); }
                        }
                    }
                    else
                    {
                        // Same cursor logic as the male branch, with its own counters and the
                        // `tmpF` values, so the female shloka sequence restarts at Rashi item 1.
                        if (idxRashiF == 0)
                        {
                            fnt = "Shlokas_on_Rashi";
                            GlobalFunction.GetShlokas(fnt, (ushort)(tmpF[2] + 1), (ushort)Convert.ToByte(idxNavaShasF), lxtLanguageCode);
                            idxNavaShasF++;
                            if (idxNavaShasF > 7) { idxRashiF++; idxNavaShasF = Convert.ToByte(1); }
                        }
                        else if (idxRashiF == 1)
                        {
                            fnt = "Shlokas_on_Planet";
                            GlobalFunction.GetShlokas(fnt, (ushort)(tmpF[3]), (ushort)Convert.ToByte(idxNavaShasF), lxtLanguageCode);
                            idxNavaShasF++;
                            if (idxNavaShasF > 1) { idxRashiF++; idxNavaShasF = Convert.ToByte(1); }
                        }
                    }

                    // A shloka is written only when the prediction had at least 5 characters
                    // before trimming and the shloka has at least 5. For example, a prediction
                    // "abc\r\n" has `lc` = 5, so it is skipped by the check above (trimmed length
                    // 3) but its shloka is still written. Otherwise `gPredictionText` is cleared.
                    if (lc < 5 || GlobalFunction.gPredictionText.Length < 5)
                    {
                        GlobalFunction.gPredictionText = "";
                    }
                    else
                    {
                        while (GlobalFunction.gPredictionText.EndsWith("\r\n")) GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                        // This rechecks the shloka after its trailing CRLFs are trimmed, since a
                        // text of mostly line breaks can drop below 5 characters.
                        if (lc < 5 || GlobalFunction.gPredictionText.Length < 5)
                        {
                            GlobalFunction.gPredictionText = "";
                        }
                        else
                        {
                            //----------------
                            ReportText = ReportText + WrapShloka("", 1);

                            // The shloka is laid out line by line between the `WrapShloka` markers
                            // 1 and 2. A CRLF is placed between lines but not after the last one,
                            // so the closing marker follows directly.
                            string[] stringSeparators = new string[] { "\r\n" };
                            string[] NumberAsString = GlobalFunction.gPredictionText.Split(stringSeparators, StringSplitOptions.None);
                            for (int id = 0; id < NumberAsString.Length; id++)
                            {
                                tx1 = "\t\t" + NumberAsString[id];
                                // Short lines are indented further: a 10-character line gets four
                                // tabs, while a 20-character line keeps two.
                                if (NumberAsString[id].Length < 15) tx1 = "\t\t\t\t" + NumberAsString[id];
                                ReportText = ReportText + tx1;
                                if (id < NumberAsString.Length - 1) ReportText += "\r\n";
                            }

                            ReportText = ReportText + WrapShloka("", 2);
                            //----------------
                            if (j < idx.Length - 1) ReportText = ReportText + "\r\n\r\n";
                        }
                    }
                }
            }
            //--------------------------------
            string mnRead = "";

            // Header 1 of the "Nakshatra_Reading" table becomes the window heading, in the
            // language given by `lxtLanguageCode`.
            mnRead = GlobalFunction.GetTable_Header("Nakshatra_Reading", lxtLanguageCode, (byte)1);
            ThemePalette fSrMn;
            fSrMn = new ThemePalette();
            // `fSrMn` is replaced by the loaded scheme, which supplies the heading colour
            // (`ThemeColor03`), the heading font (`TextFamily08`) and the image source
            // (`TextFamily11`).
            fSrMn = GlobalState.LoadFontSchemeWithCount();


            amyc.Text = mnRead;
            amyc.Foreground = new SolidColorBrush(fSrMn.ThemeColor03);
            amyc.FontFamily = fSrMn.TextFamily08;
            amyc.FontWeight = FontWeights.Bold;

            // `ImageSource` is set from the image source of `TextFamily11` in the loaded scheme.
            ImageSource = fSrMn.TextFamily11.Source;
            //---------------------------------
        }

        /// <summary>
        /// Writes one Paya reading per person, keyed by byte 18 of that person's Avakhada result.
        /// It then sets the heading from header 0 of "Paya_Vichar".
        /// </summary>
        private void ShowPayaVichar()
        {
            byte[] tmp, tmpF;

            Teva vm = new Teva();

            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
            // As in the other readings, the active set must be switched before each calculation so
            // that `tmp` and `tmpF` belong to different people.
            vm.CallAvakhadaCalc(out tmp);

            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
            vm.CallAvakhadaCalc(out tmpF);

            //-------------
            GlobalFunction.ActiveSet = null;

            string fnt = "Nakshatra_Reading";

            string tx1 = "";
            string mnRead = "";

            for (int j = 0; j < 2; j++)
            {
                fnt = "Paya_Vichar";
                if (j == 0)
                {
                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
                    // The prediction is keyed only by `tmp[18] + 1`. `ActiveSet` is switched here
                    // as well so that the name heading below matches the person.
                    GlobalFunction.GetPayaVicharPrediction(fnt, (ushort)Convert.ToUInt16((tmp[18] + 1)), lxtLanguageCode);
                }
                else
                {
                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
                    GlobalFunction.GetPayaVicharPrediction(fnt, (ushort)Convert.ToUInt16((tmpF[18] + 1)), lxtLanguageCode);
                }

                while (GlobalFunction.gPredictionText.EndsWith("\r\n")) GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);

                // A person's name heading and text are written only when the trimmed prediction
                // has at least 5 characters. If the male text is empty, the female section still
                // starts with the two leading blank lines because `j` > 0.
                if (GlobalFunction.gPredictionText.Length >= 5)
                {
                    tx1 = GlobalFunction.ActiveSet.Name;
                    if (j > 0) ReportText += "\r\n\r\n";
                    ReportText += WrapSubHeading2Eng(tx1);
                    ReportText += "\r\n\r\n";
                    //--------------
                    ReportText += GlobalFunction.gPredictionText;
                }
            }
            //--------------------------------

            mnRead = GlobalFunction.GetTable_Header("Paya_Vichar", lxtLanguageCode, (byte)0);
            ThemePalette fSrMn;
            fSrMn = new ThemePalette();
            fSrMn = GlobalState.LoadFontSchemeWithCount();


            amyc.Text = mnRead;
            amyc.Foreground = new SolidColorBrush(fSrMn.ThemeColor03);
            amyc.FontFamily = fSrMn.TextFamily08;
            amyc.FontWeight = FontWeights.Bold;

            ImageSource = fSrMn.TextFamily11.Source;
        }


        /// <summary>
        /// Writes two Gana-related nakshatra readings (numbers 14 and 15) per person, each followed
        /// by a "Shlokas_on_Gana" shloka. It then sets the heading from header 2 of
        /// "Nakshatra_Reading".
        /// </summary>
        private void ShowGanaReading()
        {
            byte[] tmp, tmpF;

            Teva vm = new Teva();

            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
            // `tmp` and `tmpF` come from separate calculations with the male and female sets
            // active, in that order.
            vm.CallAvakhadaCalc(out tmp);

            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
            vm.CallAvakhadaCalc(out tmpF);

            //-------------
            GlobalFunction.ActiveSet = null;

            string fnt = "Nakshatra_Reading";
            // Each reading number here is paired by position with shloka item `j + 1`, so reading
            // 14 gets item 1 and reading 15 gets item 2.
            int[] idx = { 14, 15 };

            int lc;
            string tx1 = "";
            string mnRead = "";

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

                tx1 = GlobalFunction.ActiveSet.Name;
                if (i > 0) ReportText += "\r\n\r\n";
                ReportText += WrapSubHeading2Eng(tx1);
                ReportText += "\r\n\r\n";
                //--------------

                for (int j = 0; j < idx.Length; j++)
                {
                    fnt = "Nakshatra_Reading";

                    if (i == 0)
                    {
                        // The prediction keys are the same as in the nakshatra reading (`tmp[4] +
                        // 1` and `tmp[5]`) plus the reading number. The result arrives in
                        // `gPredictionText`.
                        GlobalFunction.GetNakshatraPrediction(fnt, (ushort)Convert.ToUInt16((tmp[4] + 1)), (ushort)Convert.ToUInt16(tmp[5]), (ushort)Convert.ToByte(idx[j]), lxtLanguageCode);
                    }
                    else
                    {
                        GlobalFunction.GetNakshatraPrediction(fnt, (ushort)Convert.ToUInt16((tmpF[4] + 1)), (ushort)Convert.ToUInt16(tmpF[5]), (ushort)Convert.ToByte(idx[j]), lxtLanguageCode);
                    }

                    // The untrimmed length is saved before trimming so that the shloka gate below
                    // can drop the shloka when this prediction was shorter than 5 characters.
                    lc = GlobalFunction.gPredictionText.Length;
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n")) GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    if (GlobalFunction.gPredictionText.Length >= 5)
                    {
                        ReportText = ReportText + GlobalFunction.gPredictionText + "\r\n\r\n";
                    }

                    fnt = "Shlokas_on_Gana";
                    if (i == 0)
                    {
                        // The shloka is keyed by `tmp[9] + 1` and replaces the prediction in
                        // `gPredictionText`. Unlike the nakshatra reading, no cursor is needed
                        // because the item number follows `j` directly.
                        GlobalFunction.GetShlokas(fnt, (ushort)(tmp[9] + 1), (ushort)Convert.ToByte(j + 1), lxtLanguageCode);
                    }
                    else
                    {
                        GlobalFunction.GetShlokas(fnt, (ushort)(tmpF[9] + 1), (ushort)Convert.ToByte(j + 1), lxtLanguageCode);
                    }

                    // The same two-step gate is used as in the nakshatra reading. The shloka is
                    // written only if both the untrimmed prediction and the trimmed shloka reach 5
                    // characters; otherwise `gPredictionText` is cleared.
                    if (lc < 5 || GlobalFunction.gPredictionText.Length < 5)
                    {
                        GlobalFunction.gPredictionText = "";
                    }
                    else
                    {
                        while (GlobalFunction.gPredictionText.EndsWith("\r\n")) GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                        if (lc < 5 || GlobalFunction.gPredictionText.Length < 5)
                        {
                            GlobalFunction.gPredictionText = "";
                        }
                        else
                        {
                            //----------------
                            ReportText = ReportText + WrapShloka("", 1);

                            // Layout matches the other readings: lines under 15 characters get
                            // four tabs, others get two, and CRLFs go only between lines.
                            string[] stringSeparators = new string[] { "\r\n" };
                            string[] NumberAsString = GlobalFunction.gPredictionText.Split(stringSeparators, StringSplitOptions.None);
                            for (int id = 0; id < NumberAsString.Length; id++)
                            {
                                tx1 = "\t\t" + NumberAsString[id];
                                if (NumberAsString[id].Length < 15) tx1 = "\t\t\t\t" + NumberAsString[id];
                                ReportText = ReportText + tx1;
                                if (id < NumberAsString.Length - 1) ReportText += "\r\n";
                            }

                            ReportText = ReportText + WrapShloka("", 2);
                            //----------------
                            if (j < idx.Length - 1) ReportText = ReportText + "\r\n\r\n";
                        }
                    }
                }
            }
            //--------------------------------
            mnRead = GlobalFunction.GetTable_Header("Nakshatra_Reading", lxtLanguageCode, (byte)2);
            ThemePalette fSrMn;
            fSrMn = new ThemePalette();
            fSrMn = GlobalState.LoadFontSchemeWithCount();

            // The heading styling is the same as in the other readings. Only the header index (2)
            // differs.
            amyc.Text = mnRead;
            amyc.Foreground = new SolidColorBrush(fSrMn.ThemeColor03);
            amyc.FontFamily = fSrMn.TextFamily08;
            amyc.FontWeight = FontWeights.Bold;

            ImageSource = fSrMn.TextFamily11.Source;
            //---------------------------------
        }

        /// <summary>
        /// Writes one Yoni reading (number 16) per person with its "Shlokas_on_Yoni" shloka. It
        /// then sets the heading from header 3 of "Nakshatra_Reading".
        /// </summary>
        private void ShowYoniReading()
        {
            byte[] tmp, tmpF;

            Teva vm = new Teva();

            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
            // The two Avakhada results are computed up front, male first and then female, with the
            // matching set active for each call.
            vm.CallAvakhadaCalc(out tmp);

            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
            vm.CallAvakhadaCalc(out tmpF);

            //-------------
            GlobalFunction.ActiveSet = null;

            string fnt = "Nakshatra_Reading";
            // With a single entry, the loop below runs once per person, so one name heading is
            // written per person even though the heading sits inside the inner loop.
            int[] idx = { 16 };

            int lc;
            string tx1 = "";
            string mnRead = "";

            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < idx.Length; j++)
                {
                    fnt = "Nakshatra_Reading";
                    if (i == 0)
                    {
                        GlobalFunction.ActiveSet = null;
                        GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
                        // `ActiveSet` is switched together with the prediction call because the
                        // name heading is read from `ActiveSet` right after this branch.
                        GlobalFunction.GetNakshatraPrediction(fnt, (ushort)Convert.ToUInt16((tmp[4] + 1)), (ushort)Convert.ToUInt16(tmp[5]), (ushort)Convert.ToByte(idx[j]), lxtLanguageCode);
                    }
                    else
                    {
                        GlobalFunction.ActiveSet = null;
                        GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
                        GlobalFunction.GetNakshatraPrediction(fnt, (ushort)Convert.ToUInt16((tmpF[4] + 1)), (ushort)Convert.ToUInt16(tmpF[5]), (ushort)Convert.ToByte(idx[j]), lxtLanguageCode);
                    }

                    // The heading is written after the prediction call but before the prediction
                    // text, so it appears even when the prediction is too short to print.
                    tx1 = GlobalFunction.ActiveSet.Name;
                    if (i > 0) ReportText += "\r\n\r\n";

                    ReportText += WrapSubHeading2Eng(tx1);
                    ReportText += "\r\n\r\n";

                    lc = GlobalFunction.gPredictionText.Length;
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n")) GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    if (GlobalFunction.gPredictionText.Length >= 5)
                    {
                        ReportText = ReportText + GlobalFunction.gPredictionText + "\r\n\r\n";
                    }

                    if (i == 0)
                    {
                        GlobalFunction.ActiveSet = null;
                        GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
                        fnt = "Shlokas_on_Yoni";
                        // The Yoni shloka is keyed by `tmp[10] + 1`, and item `j + 1` is always 1
                        // because `idx` has one entry.
                        GlobalFunction.GetShlokas(fnt, (ushort)(tmp[10] + 1), (ushort)Convert.ToByte(j + 1), lxtLanguageCode);
                    }
                    else
                    {
                        GlobalFunction.ActiveSet = null;
                        GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
                        fnt = "Shlokas_on_Yoni";
                        GlobalFunction.GetShlokas(fnt, (ushort)(tmpF[10] + 1), (ushort)Convert.ToByte(j + 1), lxtLanguageCode);
                    }

                    // The shloka is kept only if the untrimmed prediction and the trimmed shloka
                    // are each at least 5 characters. Otherwise `gPredictionText` is cleared and
                    // nothing more is written for this person.
                    if (lc < 5 || GlobalFunction.gPredictionText.Length < 5)
                    {
                        GlobalFunction.gPredictionText = "";
                    }
                    else
                    {
                        while (GlobalFunction.gPredictionText.EndsWith("\r\n")) GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                        if (lc < 5 || GlobalFunction.gPredictionText.Length < 5)
                        {
                            GlobalFunction.gPredictionText = "";
                        }
                        else
                        {
                            //----------------
                            ReportText = ReportText + WrapShloka("", 1);

                            // The shloka is split on CRLF and indented line by line: four tabs for
                            // lines under 15 characters, two tabs for longer ones.
                            string[] stringSeparators = new string[] { "\r\n" };
                            string[] NumberAsString = GlobalFunction.gPredictionText.Split(stringSeparators, StringSplitOptions.None);
                            for (int id = 0; id < NumberAsString.Length; id++)
                            {
                                tx1 = "\t\t" + NumberAsString[id];
                                if (NumberAsString[id].Length < 15) tx1 = "\t\t\t\t" + NumberAsString[id];
                                ReportText = ReportText + tx1;
                                if (id < NumberAsString.Length - 1) ReportText += "\r\n";
                            }

                            ReportText = ReportText + WrapShloka("", 2);
                            //----------------
                            if (j < idx.Length - 1) ReportText = ReportText + "\r\n\r\n";
                        }
                    }
                }
            }
            //--------------------------------
            mnRead = GlobalFunction.GetTable_Header("Nakshatra_Reading", lxtLanguageCode, (byte)3);
            ThemePalette fSrMn;
            fSrMn = new ThemePalette();
            fSrMn = GlobalState.LoadFontSchemeWithCount();

            // The heading styling is the same as in the other readings, using header 3.
            amyc.Text = mnRead;
            amyc.Foreground = new SolidColorBrush(fSrMn.ThemeColor03);
            amyc.FontFamily = fSrMn.TextFamily08;
            amyc.FontWeight = FontWeights.Bold;

            ImageSource = fSrMn.TextFamily11.Source;
            //---------------------------------
        }
        //---------------------------------------
        private void ShowMahaDasa()
        {

            // Writes the Maha Dasha periods that overlap the current year for each person. Each
            // period gets a name heading, a planet heading, a date-range heading and the dasha
            // reading text. The window heading comes from header 0 of "MahaDasaSmall".
            Prediction pd = new Prediction();
            Dashas das = new Dashas();

            // `sDt`/`dDt` receive period boundary dates as strings split on '/' with the year as
            // the third part, and `sDtPlanetID`/`dDtPlanetID` receive each period's planet. Period
            // `i` runs from date `i` to date `i + 1`, which is why the date arrays hold 10 entries
            // for 9 periods.
            string[] sDt = new string[10], dDt = new string[10];
            short[] sDtPlanetID = new short[9], dDtPlanetID = new short[9];

            double[] dbDt = null, dbDtF = null;
            int levelID = 0;

            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
            // Each call fills the arrays for whichever set is active, so the male results go into
            // the `s...` and `dbDt` arrays and the female results into the `d...` and `dbDtF`
            // arrays.
            das.CallDashaPredictionCalc(1, 0, ref dbDt, ref levelID, ref sDt, ref sDtPlanetID, 1);

            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
            das.CallDashaPredictionCalc(1, 0, ref dbDtF, ref levelID, ref dDt, ref dDtPlanetID, 1);

            //---
            int current_Year = GlobalFunction.LKVarshYear;
            // `iF` is the first period to print and `iT` is one past the last. Both stay 0 when no
            // date matches, and then nothing is printed for that person.
            int iF = 0, iT = 0;

            // The start index is one before the first date whose year is at least the current
            // year, so the period already running at the start of the year is included. For
            // example, if date 3 is the first such date, `iF` = 2. The result is clamped at 0, and
            // a positive `MonthOffset` shifts it.
            for (int i = 0; i < 9; i++)
            {
                string[] tmp = sDt[i].ToString().Split('/');
                if (Convert.ToInt32(tmp[2]) >= current_Year)
                {
                    iF = i - 1;
                    if (iF < 0) iF = 0;
                    if (MonthOffset > 0)
                    {
                        iF = iF + MonthOffset;
                    }
                    break;
                }
            }
            // The end index is the first date whose year is at least the next year. If that is
            // date 4, `iT` = 4 and, with `iF` = 2, periods 2 and 3 are printed. A positive
            // `MonthOffset` shifts this bound by the same amount as `iF`.
            for (int i = 0; i < 9; i++)
            {
                string[] tmp = sDt[i].ToString().Split('/');
                if (Convert.ToInt32(tmp[2]) >= current_Year + 1)
                {
                    iT = i;
                    if (iT < 0) iT = 0;
                    if (MonthOffset > 0)
                    {
                        iT = iT + MonthOffset;
                    }
                    break;
                }
            }
            //---
            //---
            string tmpT = "";

            // Pass 0 uses the male window computed above. The window for pass 1 is recomputed from
            // `dDt` at the end of pass 0.
            for (int input = 0; input < 2; input++)
            {
                if (input > 0) ReportText += "\r\n\r\n";
                for (byte i = (byte)iF; i < (byte)iT; i++)
                {
                    // Header 1 holds a `<Planet1>` placeholder, which is replaced with the
                    // period's planet name below.
                    tmpT = GlobalFunction.GetTable_Header("MahaDasaSmall", lxtLanguageCode, (byte)1);
                    if (input == 0)
                    {
                        GlobalFunction.ActiveSet = null;
                        GlobalFunction.ActiveSet = GlobalFunction.MaleSet;

                        // `GetDasaReading` fills `gPredictionText` with the reading for period
                        // `i`, which is copied into the report after the headings below.
                        pd.GetDasaReading(2, lxtLanguageCode, i, sDtPlanetID, dbDt); //--- Maha Dasha
                        Resources = GlobalState.GetCurrentResourceManager();
                        ApplyLocalizedStyling();
                        ExpandDasaBlock(sDt, i);

                        tmpT = tmpT.Replace("<Planet1>", PlanetNames[sDtPlanetID[i]]);
                    }
                    else
                    {
                        GlobalFunction.ActiveSet = null;
                        GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;

                        pd.GetDasaReading(2, lxtLanguageCode, i, dDtPlanetID, dbDtF); //--- Maha Dasha
                        Resources = GlobalState.GetCurrentResourceManager();
                        ApplyLocalizedStyling();
                        ExpandDasaBlock(dDt, i);

                        tmpT = tmpT.Replace("<Planet1>", PlanetNames[dDtPlanetID[i]]);
                    }
                    // Every period after the first in a person's window starts on a new page,
                    // preceded by blank lines.
                    if (i > iF) { ReportText = ReportText + "\r\n\r\n"; ReportText += NewPageMarker(); }

                    ReportText += WrapSubHeading2Eng(GlobalFunction.ActiveSet.Name);
                    ReportText += "\r\n\r\n";

                    ReportText += WrapSubHeading2(tmpT);

                    //-----------------------
                    tmpT = GlobalFunction.GetTable_Header("MahaDasaSmall", lxtLanguageCode, (byte)2);
                    if (input == 0)
                    {
                        tmpT = tmpT.Replace("<Date1>", sDt[(int)i]).Replace("<Date2>", sDt[i + 1]);
                    }
                    else
                    {
                        tmpT = tmpT.Replace("<Date1>", dDt[(int)i]).Replace("<Date2>", dDt[i + 1]);
                    }

                    ReportText += WrapSubHeading2Eng(tmpT);
                    ReportText += "\r\n\r\n";

                    while (GlobalFunction.gPredictionText.EndsWith("\r\n")) GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);

                    // The reading is appended after trailing CRLFs are removed. Blank lines follow
                    // only if another period comes after it.
                    ReportText = ReportText + GlobalFunction.gPredictionText;

                    if (i < iT - 1) ReportText = ReportText + "\r\n\r\n";
                }

                // This recomputes the window from the female dates for the next pass. If no female
                // date reaches the year, `iF` or `iT` keeps its male value. The recomputation
                // after pass 1 does not affect the output.
                for (int i = 0; i < 9; i++)
                {
                    string[] tmp = dDt[i].ToString().Split('/');
                    if (Convert.ToInt32(tmp[2]) >= current_Year)
                    {
                        iF = i - 1;
                        if (iF < 0) iF = 0;
                        if (MonthOffset > 0)
                        {
                            iF = iF + MonthOffset;
                        }
                        break;
                    }
                }
                for (int i = 0; i < 9; i++)
                {
                    string[] tmp = dDt[i].ToString().Split('/');
                    if (Convert.ToInt32(tmp[2]) >= current_Year + 1)
                    {
                        iT = i;
                        if (iT < 0) iT = 0;
                        if (MonthOffset > 0)
                        {
                            iT = iT + MonthOffset;
                        }
                        break;
                    }
                }
            }

            // `ActiveSet` is left on `MaleSet` rather than `FemaleSet`, so
            // `ApplyLanguageResources` and any later code see the male set.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.MaleSet;

            string mnReadW;

            ApplyLanguageResources();
            mnReadW = GlobalFunction.GetTable_Header("MahaDasaSmall", lxtLanguageCode, (byte)0);

            ThemePalette fSrMn;
            fSrMn = new ThemePalette();
            fSrMn = GlobalState.LoadFontSchemeWithCount();

            amyc.Text = mnReadW;
            amyc.Foreground = new SolidColorBrush(fSrMn.ThemeColor03);
            amyc.FontFamily = fSrMn.TextFamily08;
            amyc.FontWeight = FontWeights.Bold;

            // `ImageSource` is set from `TextFamily11` of the loaded scheme, as in the other
            // readings.
            ImageSource = fSrMn.TextFamily11.Source;
        }
        //---------------------------------------
        private void ShowVarshesh()
        {
            // Writes the Varshesh reading in three steps: the notes, a separator line, then the
            // reading itself, all with reading code 2. The loop only orders these steps. This
            // method does not touch `ActiveSet`.
            ThemePalette fSrMn;
            fSrMn = new ThemePalette();
            for (byte i = 0; i < 3; i++)
            {
                if (i == 0)
                {
                    // `CallVPReadingNotes` delivers its text through `gPredictionText`, which is
                    // trimmed and then followed by a blank line.
                    VarshPhalReader.CallVPReadingNotes(2, lxtLanguageCode);
                    fSrMn = new ThemePalette();
                    fSrMn = GlobalState.LoadFontSchemeWithCount();
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n")) GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    ReportText = ReportText + GlobalFunction.gPredictionText + "\r\n\r\n";
                }
                else if (i == 1)
                {
                    // `gPredictionText` is overwritten with the separator line before
                    // `WrapSpecial` formats it, so the notes text is no longer held there
                    // afterwards.
                    GlobalFunction.gPredictionText = "-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-";
                    ReportText += WrapSpecial(GlobalFunction.gPredictionText);
                    ReportText += "\r\n\r\n";
                }
                else
                {
                    // `CallVPReading` also returns through `gPredictionText`. Here no blank line
                    // follows, so the report ends with the reading.
                    VarshPhalReader.CallVPReading(2, lxtLanguageCode);
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n")) GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    fSrMn = new ThemePalette();
                    // The scheme loaded in this last step is the one used to style the heading
                    // below.
                    fSrMn = GlobalState.LoadFontSchemeWithCount();
                    ReportText += GlobalFunction.gPredictionText;
                }
            }
            //------------
            string mnRead = GlobalFunction.GetTable_Header("Varshesh", lxtLanguageCode, (byte)0);
            amyc.Text = mnRead;

            amyc.Foreground = new SolidColorBrush(fSrMn.ThemeColor03);
            amyc.FontFamily = fSrMn.TextFamily08;
            amyc.FontWeight = FontWeights.Bold;

            ImageSource = fSrMn.TextFamily11.Source;
            //---------------------------------
        }

        /// <summary>
        /// Writes the Muntha notes, a separator line and the Muntha reading, using reading code 0
        /// in both calls. It then sets the heading from the "Muntha" table.
        /// </summary>
        private void ShowMuntha()
        {
            for (byte i = 0; i < 3; i++)
            {
                if (i == 0)
                {
                    // The notes text is trimmed of trailing CRLFs and followed by one blank line
                    // before the separator.
                    VarshPhalReader.CallVPReadingNotes(0, lxtLanguageCode);
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n")) GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    ReportText = ReportText + GlobalFunction.gPredictionText + "\r\n\r\n";
                }
                else if (i == 1)
                {
                    GlobalFunction.gPredictionText = "-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-";
                    ReportText += WrapSpecial(GlobalFunction.gPredictionText);
                    ReportText += "\r\n\r\n";
                }
                else
                {
                    // The reading is appended without a trailing blank line, matching the Varshesh
                    // layout.
                    VarshPhalReader.CallVPReading(0, lxtLanguageCode);
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n")) GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    ReportText += GlobalFunction.gPredictionText;
                }
            }
            //------------
            string mnRead = GlobalFunction.GetTable_Header("Muntha", lxtLanguageCode, (byte)0);
            ThemePalette fSrMn;
            fSrMn = new ThemePalette();
            fSrMn = GlobalState.LoadFontSchemeWithCount();
            amyc.Text = mnRead;
            amyc.Foreground = new SolidColorBrush(fSrMn.ThemeColor03);
            amyc.FontFamily = fSrMn.TextFamily08;
            amyc.FontWeight = FontWeights.Bold;

            ImageSource = fSrMn.TextFamily11.Source;
            //---------------------------------
        }

        /// <summary>
        /// Writes the Munthesh notes, separator and reading with reading code 1. Unlike Muntha, it
        /// also ends the reading with a blank line.
        /// </summary>
        private void ShowMunthesh()
        {
            for (byte i = 0; i < 3; i++)
            {
                if (i == 0)
                {
                    VarshPhalReader.CallVPReadingNotes(1, lxtLanguageCode);
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n")) GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    ReportText = ReportText + GlobalFunction.gPredictionText + "\r\n\r\n";
                }
                else if (i == 1)
                {
                    GlobalFunction.gPredictionText = "-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-";
                    ReportText += WrapSpecial(GlobalFunction.gPredictionText);
                    ReportText += "\r\n\r\n";
                }
                else
                {
                    VarshPhalReader.CallVPReading(1, lxtLanguageCode);
                    while (GlobalFunction.gPredictionText.EndsWith("\r\n")) GlobalFunction.gPredictionText = GlobalFunction.gPredictionText.Substring(0, GlobalFunction.gPredictionText.Length - 2);
                    // The trailing blank line here means the report text ends with CRLFs, unlike
                    // the Muntha and Varshesh readings.
                    ReportText = ReportText + GlobalFunction.gPredictionText + "\r\n\r\n";
                }
            }
            //------------
            string mnRead = GlobalFunction.GetTable_Header("Munthesh", lxtLanguageCode, (byte)0);
            ThemePalette fSrMn;
            fSrMn = new ThemePalette();
            fSrMn = GlobalState.LoadFontSchemeWithCount();
            // The heading comes from the "Munthesh" table and is styled with the scheme loaded
            // just above.
            amyc.Text = mnRead;
            amyc.Foreground = new SolidColorBrush(fSrMn.ThemeColor03);
            amyc.FontFamily = fSrMn.TextFamily08;
            amyc.FontWeight = FontWeights.Bold;

            ImageSource = fSrMn.TextFamily11.Source;
            //---------------------------------
        }
    }
}

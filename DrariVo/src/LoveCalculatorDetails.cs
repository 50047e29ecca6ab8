/*
 * Derives, from the first letters of each of two typed names, a position from 1 to 108, and from
 * that position a rasi, a nakshatra and a pada, then scores the pair and shows the result in a WPF
 * user control. InitializeComp must run first, because it loads the language code, the localized
 * caption lists, the fonts and the colours that everything else reads. On each click,
 * CalculateButton_Click runs taskoflove once per name. taskoflove writes its results into shared
 * fields, so the handler copies them into the boy and girl fields between the two calls. The six
 * numbers go to MatchCalculator.CalculateScore, whose score becomes a percentage that
 * suminformation animates on the UI thread; GetLovePredictions then fetches text for the rasi
 * pair, fills in the names and resolves the sections that depend on vashya.
 * startCalculatorForFirstTxt and its per-key helpers form a second derivation of the same
 * positions, and that derivation sets pada to zero.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Microsoft.Win32;
using System.Windows.Threading;
using System.Resources;


namespace DrariVo
{
    public sealed partial class LoveCalculatorDetails : UserControl
    {
        public LoveCalculatorDetails()
        {
            // Builds the controls declared in the markup. The named text boxes, text blocks,
            // labels and progress bar used by every method below exist only after this call.
            InitializeComponent();
        }

        /// <summary>
        /// The rasi, nakshatra and pada fields are scratch outputs that each derivation overwrites.
        /// The boy and girl fields keep copies taken between the two calls.
        /// </summary>
        private int letterCode, letterKey, jisu3Samkhyu01, loopIndex, charCode, nameLength,
                    boyNakshatra, boyRasi, boyPada, maleVashya, girlNakshatra, girlRasi, girlPada,
                    femaleVashya, nakshatraNumber, rasiNumber, padaNumber, spareNumber;
        /// <summary>
        /// Holds the one-, two- or three-character slice of the name after its first letter, which
        /// taskoflove compares in its inner switches. A case may widen it with Substring before
        /// comparing, so its length depends on the branch taken.
        /// </summary>
        private string namePrefix;
        /// <summary>
        /// Scratch character for taskoflove. The first character and then each later character of
        /// the name pass through it in turn, and each pass overwrites it.
        /// </summary>
        private char currentChar;
        /// <summary>
        /// returnVal first holds the raw score from CalculateScore and is then overwritten with
        /// that score scaled to 0..100. matchPercent is the rounded and shifted figure that the bar
        /// animates to.
        /// </summary>
        private double returnVal, matchPercent;
        /// <summary>
        /// Localized rasi names. They are indexed with a 1-based rasi number minus one, so rasi 1
        /// reads entry 0.
        /// </summary>
        private string[] str_Rasi;
        /// <summary>
        /// Localized nakshatra names. Like str_Rasi, they are read with a 1-based number minus one.
        /// </summary>
        private string[] str_Nakshatra;
        /// <summary>
        /// Reset to the four strings "1" to "4" at the start of each taskoflove call.
        /// </summary>
        private string[] quarterNames;
        /// <summary>
        /// Created once with the control and reused on every click. CalculateScore receives the six
        /// saved numbers and returns the score that the handler scales out of 36.
        /// </summary>
        private MatchCalculator compatibilityCalculator = new MatchCalculator();
        public string fonttypeinUsePub;
        public System.Windows.Media.FontFamily fontFamilyInUsePub;
        public bool fontInUsePub;
        /// <summary>
        /// Style object returned by SharedState.LoadColours. Its LabelFont, iw, it, ButtonFont and
        /// PredictionFont1 faces and its size members style every caption and result run. It stays
        /// null until InitializeComp sets it.
        /// </summary>
        private ScreenTheme fontOption;
        /// <summary>
        /// Filled through a ref argument by SharedState.SetLanguage. Every localized list and
        /// caption in SettingCaptionsText is read from it.
        /// </summary>
        ResourceManager captionsResource;
        /// <summary>
        /// Passed by reference to SharedState.SetLanguage, together with languageCode,
        /// captionsResource and fontSize.
        /// </summary>
        System.Windows.Media.FontFamily selectedFontFamily;
        /// <summary>
        /// Set by reference in InitializeComp. Zero and nonzero choose the order of captions and
        /// names, and 1 also selects fixed strings for the name placeholders.
        /// </summary>
        internal Byte languageCode;
        /// <summary>
        /// Also filled by reference in SharedState.SetLanguage during InitializeComp.
        /// </summary>
        private Int32 fontSize;
        /// <summary>
        /// Localized captions split from LoveCalcStr. Entries 0 to 2 go to boylb, Diafflb and
        /// labcal, entries 3 and 4 introduce the rasi and nakshatra results, entries 5 and 6 frame
        /// the names above the bar, and entry 7 is the output label.
        /// </summary>
        private string[] captionsText;
        /// <summary>
        /// Localized list separator. It is read before any Split in SettingCaptionsText, and every
        /// resource list there is cut on it.
        /// </summary>
        private string COMMA;
        /// <summary>
        /// Localized colon placed, with a space on each side, between a name or caption and the
        /// sign name in the result runs.
        /// </summary>
        private string COLON;

        /// <summary>
        /// Handles the calculate button. It checks both names, derives and shows each person's rasi
        /// and nakshatra, scores the pair, animates the percentage and writes the prediction. All
        /// of this runs on the UI thread in one try block.
        /// </summary>
        private void CalculateButton_Click(object sender, RoutedEventArgs e)
        {
            // One variable serves every run, but a new Run object is created before each Add,
            // since a WPF inline element can belong to only one parent collection.
            Run textRun;

            try
            {
                // Length counts every character, spaces included. On failure the method returns
                // before clearing anything, so the previous results stay on screen.
                if (lovecalTextboxes.Text.ToString().Length < 3 || lovecalTextboxes1.Text.ToString().Length < 3)
                {
                    // The message is a fixed English string and does not come from
                    // captionsResource, so it does not change with languageCode.
                    MessageBox.Show("Minimum 3 Character");
                    return;
                }
                // Clearing the inlines makes a repeated click replace the earlier output instead
                // of appending to it.
                boyres.Inlines.Clear();
                net1comab.Inlines.Clear();
                girlres.Inlines.Clear();
                Ncomab.Inlines.Clear();


                // Shows the results grid before any result run is written into it.
                MaingriddFlag.Visibility = Visibility.Visible;

                // After the length check above, the text is at least three characters long, so
                // this branch always runs when it is reached.
                if (lovecalTextboxes.Text != "")
                {
                    taskoflove(lovecalTextboxes.Text);

                    // Copy the results right after the call. rasiNumber, nakshatraNumber and
                    // padaNumber are shared fields, and the second call below overwrites them. If
                    // these assignments moved after that call, both people would get the second
                    // name's values.
                    boyRasi = rasiNumber;
                    // Chained comparisons evaluate left to right. (languageCode == 0) == true gives a
                    // bool, and != false leaves it unchanged, so the test is simply languageCode == 0.
                    // When it holds, the caption run comes first and the name with its sign
                    // follows. Otherwise the name comes first and the caption with the sign comes
                    // after.
                    if (languageCode == Convert.ToByte(0) == true != false)
                    {
                        textRun = new Run();
                        textRun.Text = captionsText[3];
                        textRun.FontFamily = fontOption.LabelFont;
                        boyres.Inlines.Add(textRun);
                        textRun = new Run();
                        // rasiNumber is 1-based and reaches 12 for position 108, so str_Rasi must
                        // hold at least 12 entries.
                        textRun.Text = lovecalTextboxes.Text + " " + COLON + " " + str_Rasi[rasiNumber - 1];
                        // Name and sign share one run here, so the localized sign name is drawn in
                        // the iw face used for typed names.
                        textRun.FontFamily = fontOption.iw;
                        boyres.Inlines.Add(textRun);
                    }
                    else
                    {
                        textRun = new Run();
                        textRun.Text = lovecalTextboxes.Text;
                        textRun.FontFamily = fontOption.iw;
                        boyres.Inlines.Add(textRun);
                        textRun = new Run();
                        // In this order the caption and the sign share one run in the label face,
                        // so the sign takes the caption font instead of iw.
                        textRun.Text = captionsText[3] + " " + COLON + " " + str_Rasi[rasiNumber - 1];
                        textRun.FontFamily = fontOption.LabelFont;
                        boyres.Inlines.Add(textRun);
                    }

                    boyNakshatra = nakshatraNumber;

                    // Same order rule as for the rasi line. This one fills net1comab with caption
                    // 4 and the nakshatra name.
                    if (languageCode == Convert.ToByte(0) == true != false)
                    {
                        textRun = new Run();
                        textRun.Text = captionsText[4];
                        textRun.FontFamily = fontOption.LabelFont;
                        net1comab.Inlines.Add(textRun);
                        textRun = new Run();
                        // nakshatraNumber is 1-based and reaches 27, so str_Nakshatra must hold at
                        // least 27 entries.
                        textRun.Text = lovecalTextboxes.Text + " " + COLON + " " + str_Nakshatra[nakshatraNumber - 1];
                        textRun.FontFamily = fontOption.iw;
                        net1comab.Inlines.Add(textRun);
                    }
                    else
                    {
                        textRun = new Run();
                        textRun.Text = lovecalTextboxes.Text;
                        textRun.FontFamily = fontOption.iw;
                        net1comab.Inlines.Add(textRun);
                        textRun = new Run();
                        textRun.Text = captionsText[4] + " " + COLON + " " + str_Nakshatra[nakshatraNumber - 1];
                        textRun.FontFamily = fontOption.LabelFont;
                        net1comab.Inlines.Add(textRun);
                    }

                    // Taken from the first call's results before the second call replaces them: the
                    // pada, 1 to 4, that places the name in its rasi for the vashya.
                    boyPada = padaNumber;
                }
                // The second text box passes the same length check, so this branch also runs. It
                // supplies the girl values.
                if (lovecalTextboxes1.Text != "")
                {
                    // This reuses and overwrites the same scratch fields, so the first person's
                    // rasi, nakshatra and pada must already be saved.
                    taskoflove(lovecalTextboxes1.Text);

                    // Writes the second person's rasi into girlres, using the values that the call
                    // just above has written into the shared fields.
                    if (languageCode == Convert.ToByte(0) == true != false)
                    {
                        textRun = new Run();
                        textRun.Text = captionsText[3];
                        textRun.FontFamily = fontOption.LabelFont;
                        girlres.Inlines.Add(textRun);
                        textRun = new Run();
                        // rasiNumber now holds the second name's value. girlRasi is copied only
                        // after both runs are added, which works because nothing between the call
                        // and the copy writes the shared fields.
                        textRun.Text = lovecalTextboxes1.Text + " " + COLON + " " + str_Rasi[rasiNumber - 1];
                        textRun.FontFamily = fontOption.iw;
                        girlres.Inlines.Add(textRun);
                    }
                    else
                    {
                        textRun = new Run();
                        textRun.Text = lovecalTextboxes1.Text;
                        textRun.FontFamily = fontOption.iw;
                        girlres.Inlines.Add(textRun);
                        textRun = new Run();
                        textRun.Text = captionsText[3] + " " + COLON + " " + str_Rasi[rasiNumber - 1];
                        textRun.FontFamily = fontOption.LabelFont;
                        girlres.Inlines.Add(textRun);
                    }

                    girlRasi = rasiNumber;

                    // Caption 4 and the second nakshatra name go into Ncomab, in the same two
                    // orders used for the first person.
                    if (languageCode == Convert.ToByte(0) == true != false)
                    {
                        textRun = new Run();
                        textRun.Text = captionsText[4];
                        textRun.FontFamily = fontOption.LabelFont;
                        Ncomab.Inlines.Add(textRun);
                        textRun = new Run();
                        textRun.Text = lovecalTextboxes1.Text + " " + COLON + " " + str_Nakshatra[nakshatraNumber - 1];
                        textRun.FontFamily = fontOption.iw;
                        Ncomab.Inlines.Add(textRun);
                    }
                    else
                    {
                        textRun = new Run();
                        textRun.Text = lovecalTextboxes1.Text;
                        textRun.FontFamily = fontOption.iw;
                        Ncomab.Inlines.Add(textRun);
                        textRun = new Run();
                        textRun.Text = captionsText[4] + " " + COLON + " " + str_Nakshatra[nakshatraNumber - 1];
                        textRun.FontFamily = fontOption.LabelFont;
                        Ncomab.Inlines.Add(textRun);
                    }

                    // Both copies come after the display lines. They feed CalculateScore right
                    // below, alongside the first person's saved values.
                    girlNakshatra = nakshatraNumber;
                    girlPada = padaNumber;
                }

                // CalculateScore also fills maleVashya and femaleVashya through out parameters.
                // makeTrickToCalculateMVASHYAMANGA reads them, so this call must run before
                // GetLovePredictions.
                returnVal = compatibilityCalculator.CalculateScore(boyNakshatra, girlNakshatra, boyRasi, girlRasi, boyPada, girlPada, out maleVashya, out femaleVashya);

                // Scales a score out of 36 to a percentage. A score of 18 gives 50.
                returnVal = returnVal * 100 / 36;
                // Rounds up, then adds 20. Examples: 18 gives 50 and then 70, 0 gives 20, 36 gives
                // 100 and then 120.
                matchPercent = Math.Ceiling(returnVal); matchPercent += 20;
                // Takes the 20 back once the sum reaches 90. So 27 gives 75, then 95, then 75
                // again, and 36 ends at 100. For scores between 0 and 36, the result stays between
                // 20 and 100, and a raw 50 and a raw 70 both show as 70.
                if (matchPercent >= 90) matchPercent -= 20;

                // Copies this control's own Visibility so the panel shows whenever the control
                // does. It must be set before suminformation, because the animation holds the
                // thread until it finishes.
                suminfostack.Visibility = this.Visibility;

                // suminformation returns only after the bar reaches the percentage, so the
                // prediction text below appears after the animation.
                suminformation(matchPercent);
                // Reads boyRasi, girlRasi, maleVashya and femaleVashya exactly as this click left
                // them.
                GetLovePredictions();
            }
            catch (Exception ex)
            {
                // Any exception from the derivation, the array lookups or the template handling
                // ends up here as a message box. Fields assigned before the failure keep their new
                // values.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Builds the final prediction text in three stages and shows it in ffrdschn: lookup by
        /// language and rasi pair, then name substitution, then resolution of the conditional
        /// sections.
        /// </summary>
        private void GetLovePredictions()
        {

            // The output label becomes visible only once a calculation reaches this point.
            outputlbl.Visibility = Visibility.Visible;
            // A new Matrimony object is created for each call. The text it returns can carry name
            // placeholders and IF, ELSE and ENDIF markers, which the next two steps handle.
            DallaRa.Matrimony conrey = new DallaRa.Matrimony();
            // The prediction text depends only on languageCode and the two rasi numbers. Nakshatra and
            // pada do not change it, and the vashya flags only pick sections within it.
            string fvalue = conrey.GetLovePred(0, languageCode, boyRasi, girlRasi);

            // Names are put in first, then the conditional sections are resolved on the result.
            fvalue = COMPELLING(fvalue);

            // Picks sections using the maleVashya and femaleVashya values that CalculateScore
            // wrote during this click.
            fvalue = makeTrickToCalculateMVASHYAMANGA(fvalue);

            ffrdschn.Visibility = Visibility.Visible;
            // Assigning Text replaces the whole previous prediction, so repeated clicks do not
            // pile up text.
            ffrdschn.Text = fvalue;
        }


        /// <summary>
        /// Resolves the conditional sections of the prediction text using the vashya flags. The
        /// text changes only when either rasi is 9 or both are 10; any other pair is returned
        /// unchanged. Marker lengths: "&lt;IF(MVASHYA=1)&gt;" and "&lt;IF(FVASHYA=1)&gt;" are 15
        /// characters, "&lt;ELSE&gt;" is 6, "&lt;ENDIF&gt;" is 7, the combined opener is 31 and
        /// "&lt;ENDIF&gt;&lt;ENDIF&gt;" is 14. If a needed marker is absent, IndexOf returns -1 and
        /// Substring throws. That exception reaches the catch in CalculateButton_Click.
        /// </summary>
        private string makeTrickToCalculateMVASHYAMANGA(string inputValue)
        {
            // Starts as the whole input, so any rasi pair outside the handled cases returns the
            // text untouched.
            string outputValue = inputValue;
            int startIndex = 0, endIndex = 0;
            // Examples: for boyRasi 9 and girlRasi 4 the male-only branch runs, and for 4 and 9
            // the female-only one. For 9 and 10, 9 and 9, or 10 and 10 the combined branch runs. A
            // pair such as 10 and 4 fails this test and comes back unchanged.
            if (boyRasi == 9 || girlRasi == 9 || (boyRasi == 10 && girlRasi == 10))
            {
                // Only the first person is in rasi 9, and the second is outside 9 and 10, so there
                // is a single male block. The output is the text before the opener, then the
                // flag-1 part between the opener and "<ELSE>", then the text after "<ENDIF>".
                if (boyRasi == 9 && girlRasi != 10 && girlRasi != 9)
                {
                    if (maleVashya == 1)
                    {
                        startIndex = inputValue.IndexOf("<IF(MVASHYA=1)>");
                        outputValue = inputValue.Substring(0, startIndex);
                        // Skips the 15-character opener so the kept part starts right after it.
                        startIndex = startIndex + 15;
                        endIndex = inputValue.IndexOf("<ELSE>");
                        // Worked case with maleVashya 1: for "Ab<IF(MVASHYA=1)>X<ELSE>Y<ENDIF>Z"
                        // the opener sits at 2, so the head is "Ab". The kept part starts at 17
                        // and ends at "<ELSE>" at 18, giving "X". "<ENDIF>" sits at 25, so the
                        // tail starts at 32 and is "Z". The result is "AbXZ".
                        outputValue = outputValue + inputValue.Substring(startIndex, endIndex - startIndex);
                        endIndex = inputValue.IndexOf("<ENDIF>");
                        // Searches the whole input from the start, so the first "<ENDIF>" anywhere
                        // in the text closes this block.
                        outputValue = outputValue + inputValue.Substring(endIndex + 7);
                    }
                    else
                    {
                        // When the flag is not 1, keep the part between "<ELSE>" (6 characters)
                        // and "<ENDIF>" (7 characters) instead.
                        startIndex = inputValue.IndexOf("<IF(MVASHYA=1)>");
                        outputValue = inputValue.Substring(0, startIndex);
                        startIndex = inputValue.IndexOf("<ELSE>") + 6;
                        endIndex = inputValue.IndexOf("<ENDIF>");
                        // With the flag not 1, the same sample gives a start of 18 + 6 = 24 and an
                        // end at 25, so "Y" is kept and the result is "AbYZ".
                        outputValue = outputValue + inputValue.Substring(startIndex, endIndex - startIndex);
                        outputValue = outputValue + inputValue.Substring(endIndex + 7);
                    }
                }
                else if (girlRasi == 9 && boyRasi != 10 && boyRasi != 9)
                {
                    // Mirror of the male block, for when only the second person is in rasi 9.
                    if (femaleVashya == 1)
                    {
                        startIndex = inputValue.IndexOf("<IF(FVASHYA=1)>");
                        outputValue = inputValue.Substring(0, startIndex);
                        startIndex = startIndex + 15;
                        endIndex = inputValue.IndexOf("<ELSE>");
                        outputValue = outputValue + inputValue.Substring(startIndex, endIndex - startIndex);
                        endIndex = inputValue.IndexOf("<ENDIF>");
                        outputValue = outputValue + inputValue.Substring(endIndex + 7);
                    }
                    else
                    {
                        startIndex = inputValue.IndexOf("<IF(FVASHYA=1)>");
                        outputValue = inputValue.Substring(0, startIndex);
                        startIndex = inputValue.IndexOf("<ELSE>") + 6;
                        endIndex = inputValue.IndexOf("<ENDIF>");
                        outputValue = outputValue + inputValue.Substring(startIndex, endIndex - startIndex);
                        outputValue = outputValue + inputValue.Substring(endIndex + 7);
                    }
                }

                else if((boyRasi == 9 && (girlRasi == 10 || girlRasi == 9)) || (girlRasi == 9 && (boyRasi == 10 || boyRasi == 9)) || (girlRasi == 10 && boyRasi == 10))
                {
                    if (maleVashya == 1)
                    {
                        if (femaleVashya == 1)
                        {
                            // The combined opener is matched with exactly one space between the
                            // two tests. A text that writes them with other spacing is not found,
                            // and IndexOf returns -1.
                            startIndex = inputValue.IndexOf("<IF(MVASHYA=1)> <IF(FVASHYA=1)>");
                            outputValue = inputValue.Substring(0, startIndex);
                            // Cutting inputValue after the 31-character opener makes later
                            // searches look only at the remainder. From here on, indexes are
                            // relative to the shortened string.
                            inputValue = inputValue.Substring(startIndex + 31);
                            endIndex = inputValue.IndexOf("<ELSE>");
                            // With both flags 1, the kept part is A: everything from just after
                            // the opener up to the first "<ELSE>".
                            outputValue = outputValue + inputValue.Substring(0, endIndex);
                            // The rest of the shortened text after "<ELSE>" is searched for
                            // "<ENDIF><ENDIF>", and everything past those 14 characters is kept.
                            inputValue = inputValue.Substring(endIndex + 6);
                            endIndex = inputValue.IndexOf("<ENDIF><ENDIF>");
                            // The first "<ENDIF><ENDIF>" after A closes the whole nested block, so
                            // B, C and D are all dropped and only the tail is appended.
                            outputValue = outputValue + inputValue.Substring(endIndex + 14);
                        }
                        else
                        {
                            startIndex = inputValue.IndexOf("<IF(MVASHYA=1)> <IF(FVASHYA=1)>");
                            outputValue = inputValue.Substring(0, startIndex);
                            inputValue = inputValue.Substring(startIndex + 31);
                            // Keeps the part between the first "<ELSE>" and the first "<ENDIF>" of
                            // the remainder, which is the second inner choice.
                            startIndex = inputValue.IndexOf("<ELSE>") + 6;
                            endIndex = inputValue.IndexOf("<ENDIF>");
                            outputValue = outputValue + inputValue.Substring(startIndex, endIndex - startIndex);
                            inputValue = inputValue.Substring(endIndex - startIndex + 7);
                            endIndex = inputValue.IndexOf("<ENDIF><ENDIF>");
                            // The tail after the double closer is appended, as in the other three
                            // flag cases.
                            outputValue = outputValue + inputValue.Substring(endIndex + 14);
                        }
                    }
                    else
                    {
                        if (femaleVashya == 1)
                        {
                            startIndex = inputValue.IndexOf("<IF(MVASHYA=1)> <IF(FVASHYA=1)>");
                            outputValue = inputValue.Substring(0, startIndex);
                            inputValue = inputValue.Substring(startIndex + 31);
                            // When the male flag is not 1, the first inner section is skipped by
                            // jumping to the second "<IF(FVASHYA=1)>" in the remainder.
                            startIndex = inputValue.IndexOf("<IF(FVASHYA=1)>");
                            inputValue = inputValue.Substring(startIndex + 15);
                            endIndex = inputValue.IndexOf("<ELSE>");
                            // C is the text between the inner opener and the inner "<ELSE>" that
                            // follows it.
                            outputValue = outputValue + inputValue.Substring(0, endIndex);
                            inputValue = inputValue.Substring(endIndex + 6);
                            endIndex = inputValue.IndexOf("<ENDIF><ENDIF>");
                            outputValue = outputValue + inputValue.Substring(endIndex + 14);
                        }
                        else
                        {
                            startIndex = inputValue.IndexOf("<IF(MVASHYA=1)> <IF(FVASHYA=1)>");
                            outputValue = inputValue.Substring(0, startIndex);
                            inputValue = inputValue.Substring(startIndex + 31);
                            startIndex = inputValue.IndexOf("<IF(FVASHYA=1)>");
                            inputValue = inputValue.Substring(startIndex + 15);
                            // Both flags are not 1: keep the text from the inner "<ELSE>" up to
                            // the closing "<ENDIF><ENDIF>".
                            startIndex = inputValue.IndexOf("<ELSE>") + 6;
                            endIndex = inputValue.IndexOf("<ENDIF><ENDIF>");
                            outputValue = outputValue + inputValue.Substring(startIndex, endIndex - startIndex);
                            outputValue = outputValue + inputValue.Substring(endIndex + 14);
                        }
                    }
                }

            }

            // Returns either the unchanged input or the head, the chosen section and the tail
            // joined together.
            return outputValue;
        }

        /// <summary>
        /// Writes the names caption and then animates the bar from 0 to ml in steps of 0.1 on the
        /// UI thread. The caller is held until the bar arrives, which for ml = 70 is about 700
        /// steps.
        /// </summary>
        private void suminformation(double ml)
        {
            // The range 0..100 matches the percentage, and resetting to 0 makes every click
            // animate from the start instead of from the previous result.
            minussuminfoprogrss.Minimum = 0;
            minussuminfoprogrss.Maximum = 100;
            minussuminfoprogrss.Value = 0;
            // Value pushed to the bar on each step. The label below is derived from the same
            // value, so the bar and the number move together.
            double i = 0;
            // The signature matches DependencyObject.SetValue, so the bar's setter can be handed
            // to Dispatcher.Invoke.
            SetValueDelegate setProgress = new SetValueDelegate(minussuminfoprogrss.SetValue);
            // Cleared before the new runs are added, so a repeated click does not repeat the names
            // caption.
            ApertureGrid1.Inlines.Clear();


            Run textRun;
            // For languageCode 0 the order is caption 6, first name, caption 5, second name. For any
            // other value it is first name, caption 5, second name, caption 6. Each run carries
            // its own font so captions and typed names can use different faces.
            if (languageCode == Convert.ToByte(0) == true != false)
            {
                textRun = new Run();
                textRun.Text = captionsText[6];
                textRun.FontFamily = fontOption.LabelFont;
                ApertureGrid1.Inlines.Add(textRun);
                textRun = new Run();
                textRun.Text = lovecalTextboxes.Text;
                textRun.FontFamily = fontOption.iw;
                ApertureGrid1.Inlines.Add(textRun);
                textRun = new Run();
                textRun.Text = captionsText[5];
                textRun.FontFamily = fontOption.LabelFont;
                ApertureGrid1.Inlines.Add(textRun);
                textRun = new Run();
                textRun.Text = lovecalTextboxes1.Text;
                textRun.FontFamily = fontOption.iw;
                ApertureGrid1.Inlines.Add(textRun);
            }
            else
            {
                textRun = new Run();
                textRun.Text = lovecalTextboxes.Text;
                textRun.FontFamily = fontOption.iw;
                ApertureGrid1.Inlines.Add(textRun);
                textRun = new Run();
                textRun.Text = captionsText[5];
                textRun.FontFamily = fontOption.LabelFont;
                ApertureGrid1.Inlines.Add(textRun);
                textRun = new Run();
                textRun.Text = lovecalTextboxes1.Text;
                textRun.FontFamily = fontOption.iw;
                ApertureGrid1.Inlines.Add(textRun);
                textRun = new Run();
                textRun.Text = captionsText[6];
                textRun.FontFamily = fontOption.LabelFont;
                ApertureGrid1.Inlines.Add(textRun);
            }

            // The loop reads back the bar's own Value, which is held within Maximum 100. The
            // largest possible ml of 100 therefore still ends the loop. Steps of 0.1 are not exact
            // in binary, so the last step can land slightly past ml.
            do
            {
                // At 0.1 per step, each whole percent takes about ten Invoke calls and ten label
                // updates.
                i = i + 0.100000000;

                // Invoking at Background priority from the UI thread lets queued work of higher
                // priority, including rendering, run before each step. That is why the bar and
                // label are redrawn while the loop is still going.
                this.Dispatcher.Invoke(setProgress, DispatcherPriority.Background, ProgressBar.ValueProperty, i);

                // Flooring keeps the label from running ahead of the bar. A value of 57.9 shows
                // "57 %".
                countprogrssnum.Content = Math.Floor(i).ToString() + " %";

            } while (minussuminfoprogrss.Value < ml);
        }

        /// <summary>
        /// The button's letter-to-position derivation: it fills nakshatraNumber, rasiNumber and
        /// padaNumber. It reads the letters after the first from its own upper-cased copy,
        /// lovenamms. It returns early whenever the first text box is empty, whatever new1name
        /// holds.
        /// </summary>
        private void taskoflove(string new1name)
        {
            quarterNames = new string[] { "1", "2", "3", "4" };
            // Collects the upper-cased characters after the first. It is padded to three
            // characters before any prefix is read.
            string lovenamms = string.Empty;
            if (lovecalTextboxes.Text == "")
                return;

            try
            {
                // Substring(0, 1) needs a non-empty argument. An empty string throws here, and
                // control goes to the catch.
                currentChar = Convert.ToChar(new1name.Substring(0, 1));
                // Convert.ToInt16 throws OverflowException for a character above 32767, which also
                // sends control to the catch.
                letterCode = Convert.ToInt16(currentChar);
                // Only codes 65 to 122 are processed. Anything else leaves nakshatraNumber,
                // rasiNumber and padaNumber as the previous call left them.
                if (letterCode >= 65)
                {
                    if (letterCode <= 122)
                    {
                        // Lower-case c, s, t and y are moved to 91, 94, 95 and 96, giving keys
                        // 2370, 2400, 2410 and 2420 apart from their upper-case forms; upper-case
                        // C, for instance, gives 2130. Other lower-case letters drop by 32 to
                        // upper case, so 'r' (114) becomes 'R' (82).
                        if (letterCode == 99)
                            letterCode = 91;
                        else if (letterCode == 115)
                            letterCode = 94;
                        else if (letterCode == 116)
                            letterCode = 95;
                        else if (letterCode == 121)
                            letterCode = 96;
                        else if (letterCode > 96)
                            letterCode = letterCode - 32;

                        // Starts at the second character because the first one already chose the
                        // key. lovenamms ends up holding characters 2..n.
                        nameLength = new1name.Length; loopIndex = 2;

                        // loopIndex is 1-based, so Substring(loopIndex - 1, 1) reads the character
                        // at loopIndex - 1. A three-letter name runs the body twice, for indexes 1
                        // and 2.
                        while (loopIndex <= nameLength)
                        {
                            currentChar = Convert.ToChar(new1name.Substring(loopIndex - 1, 1));
                            // Every later character is converted the same way, so one character
                            // above 32767 anywhere in the name ends in the catch.
                            charCode = Convert.ToInt16(currentChar);
                            // Subtracting 32 only above 96 upper-cases a to z and leaves digits
                            // and capitals as they are.
                            if (charCode > 96)
                                charCode = charCode - 32;
                            // Builds lovenamms one character at a time. A ten-character name gives
                            // nine characters here.
                            lovenamms += Convert.ToChar(charCode);
                            loopIndex = loopIndex + 1;
                        }

                        // 'A' gives 2110 and 'R' gives 2280, ten apart per code point.
                        letterKey = ((letterCode - 64) * 10) + 2100;
                        // The prefixes come from the characters after the first. Padded with
                        // spaces, as startCalculatorForFirstTxt keeps a space for a missing letter,
                        // a three-letter name reads its three-character prefix without throwing.
                        lovenamms = lovenamms.PadRight(3);
                        // The default prefix is one character. Cases that need two or three
                        // characters widen it with Substring before comparing.
                        namePrefix = lovenamms.Substring(0, 1);
                        // Reachable keys run from 2110 for A to 2360 for Z, plus 2370 to 2420 for
                        // the remapped lower-case c, s, t and y. A first character from '[' to
                        // '`', codes 91 to 96, typed directly also lands on 2370 to 2420.
                        switch (letterKey)
                        {
                            case 2120:
                                // Key 2120 comes from B or b. For "BHARAT" the slice "HA" goes to
                                // the default, which reads "HAR" and gets 75. That gives nakshatra
                                // 19, rasi 9 and pada 3.
                                namePrefix = lovenamms.Substring(0, 2);
                                switch (namePrefix)
                                {
                                    case "HI":
                                        jisu3Samkhyu01 = 76;
                                        break;
                                    case "HU":
                                        jisu3Samkhyu01 = 77;
                                        break;
                                    case "HO":
                                        // For "BHOOMI" the slice "HO" widens to "HOO" and gets 77,
                                        // which becomes 76: nakshatra 20, rasi 9 and pada 1.
                                        namePrefix = lovenamms.Substring(0, 3);
                                        if (namePrefix == "HOO")
                                            jisu3Samkhyu01 = 77;
                                        else
                                            jisu3Samkhyu01 = 82;
                                        break;
                                    case "HE":
                                        namePrefix = lovenamms.Substring(0, 3);
                                        if (namePrefix == "HEE")
                                            jisu3Samkhyu01 = 76;
                                        else
                                            jisu3Samkhyu01 = 81;
                                        break;
                                    default:
                                        namePrefix = lovenamms.Substring(0, 3);
                                        if (namePrefix == "HAI")
                                            jisu3Samkhyu01 = 81;
                                        else if (namePrefix == "HAU")
                                            jisu3Samkhyu01 = 82;
                                        else
                                            jisu3Samkhyu01 = 75;
                                        break;
                                }
                                break;
                            // Key 2130 comes only from an upper-case C, because a lower-case c was
                            // moved to 2370 above.
                            case 2130:
                                switch (namePrefix)
                                {
                                    case "HI":
                                        jisu3Samkhyu01 = 108;
                                        break;
                                    case "HE":
                                        namePrefix = lovenamms.Substring(0, 3);
                                        if (namePrefix == "HEE")
                                            jisu3Samkhyu01 = 108;
                                        else
                                            jisu3Samkhyu01 = 2;
                                        break;
                                    case "HU":
                                        jisu3Samkhyu01 = 1;
                                        break;
                                    case "HO":
                                        namePrefix = lovenamms.Substring(0, 3);
                                        if (namePrefix == "HOO")
                                            jisu3Samkhyu01 = 1;
                                        else
                                            jisu3Samkhyu01 = 3;
                                        break;
                                    // For "CHAITRA" the one-character prefix "H" comes here. The
                                    // three-character read "HAI" gives 2, which becomes 1:
                                    // nakshatra 1, rasi 1 and pada 2.
                                    default:
                                        namePrefix = lovenamms.Substring(0, 3);
                                        if (namePrefix == "HAI")
                                            jisu3Samkhyu01 = 2;
                                        else if (namePrefix == "HAU")
                                            jisu3Samkhyu01 = 3;
                                        else
                                            jisu3Samkhyu01 = 7;
                                        break;
                                }
                                break;
                            // Key 2140 is D or d. For "DEEPA" the prefix "E" widens to "EE" and
                            // gets 33, which becomes 32: nakshatra 9, rasi 4 and pada 1.
                            case 2140:
                                switch (namePrefix)
                                {
                                    case "H":
                                        jisu3Samkhyu01 = 80;
                                        break;
                                    case "I":
                                        jisu3Samkhyu01 = 33;
                                        break;
                                    case "E":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "EE")
                                            jisu3Samkhyu01 = 33;
                                        else
                                            jisu3Samkhyu01 = 35;
                                        break;
                                    case "U":
                                        jisu3Samkhyu01 = 34;
                                        break;
                                    case "O":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "OO")
                                            jisu3Samkhyu01 = 34;
                                        else
                                            jisu3Samkhyu01 = 36;
                                        break;
                                    default:
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "AI")
                                            jisu3Samkhyu01 = 35;
                                        else if (namePrefix == "AU")
                                            jisu3Samkhyu01 = 36;
                                        else
                                            jisu3Samkhyu01 = 32;
                                        break;
                                }
                                break;
                            // Key 2150 is E or e. For "ESHA" the prefix "S" gives 12, which
                            // becomes 11: nakshatra 3, rasi 2 and pada 4.
                            case 2150:
                                if (namePrefix == "E")
                                    jisu3Samkhyu01 = 10;
                                else
                                    jisu3Samkhyu01 = 12;
                                break;
                            // Key 2160 is F or f, and it has a single fixed position whatever
                            // follows. 79 becomes 78: nakshatra 20, rasi 9 and pada 3.
                            case 2160:
                                jisu3Samkhyu01 = 79;
                                break;
                            // Key 2170 is G or g. For "GITA" the prefix "I" gives 90, which
                            // becomes 89: nakshatra 23, rasi 10 and pada 2.
                            case 2170:
                                switch (namePrefix)
                                {
                                    case "H":
                                        jisu3Samkhyu01 = 22;
                                        break;
                                    case "I":
                                        jisu3Samkhyu01 = 90;
                                        break;
                                    case "E":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "EE")
                                            jisu3Samkhyu01 = 90;
                                        else
                                            jisu3Samkhyu01 = 92;
                                        break;
                                    case "U":
                                        jisu3Samkhyu01 = 91;
                                        break;
                                    case "O":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "OO")
                                            jisu3Samkhyu01 = 91;
                                        else
                                            jisu3Samkhyu01 = 93;
                                        break;
                                    default:
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "AI")
                                            jisu3Samkhyu01 = 92;
                                        else if (namePrefix == "AU")
                                            jisu3Samkhyu01 = 93;
                                        else
                                            jisu3Samkhyu01 = 89;
                                        break;
                                }
                                break;
                            // Key 2180 is H or h. For "HARI" the prefix "A" widens to "AR",
                            // matches neither "AI" nor "AU", and gets 27, which becomes 26:
                            // nakshatra 7, rasi 3 and pada 3.
                            case 2180:
                                switch (namePrefix)
                                {
                                    case "I":
                                        jisu3Samkhyu01 = 28;
                                        break;
                                    case "E":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "EE")
                                            jisu3Samkhyu01 = 28;
                                        else
                                            jisu3Samkhyu01 = 30;
                                        break;
                                    case "U":
                                        jisu3Samkhyu01 = 29;
                                        break;
                                    case "O":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "OO")
                                            jisu3Samkhyu01 = 29;
                                        else
                                            jisu3Samkhyu01 = 31;
                                        break;
                                    default:
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "AI")
                                            jisu3Samkhyu01 = 30;
                                        else if (namePrefix == "AU")
                                            jisu3Samkhyu01 = 32;
                                        else
                                            jisu3Samkhyu01 = 27;
                                        break;
                                }
                                break;
                            case 2190:
                                jisu3Samkhyu01 = 10;
                                break;
                            // Key 2200 is J or j. For "JAYA" the prefix "A" falls to the default,
                            // 83, which becomes 82: nakshatra 21, rasi 10 and pada 3.
                            case 2200:
                                switch (namePrefix)
                                {
                                    case "H":
                                        jisu3Samkhyu01 = 103;
                                        break;
                                    case "I":
                                        jisu3Samkhyu01 = 84;
                                        break;
                                    case "E":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "EE")
                                            jisu3Samkhyu01 = 84;
                                        else
                                            jisu3Samkhyu01 = 83;
                                        break;
                                    default:
                                        jisu3Samkhyu01 = 83;
                                        break;
                                }
                                break;
                            // Key 2210 is K or k. For "KUMAR" the prefix "U" gives 21, which
                            // becomes 20: nakshatra 6, rasi 3 and pada 1.
                            case 2210:
                                switch (namePrefix)
                                {
                                    case "O":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "OO")
                                            jisu3Samkhyu01 = 21;
                                        else
                                            jisu3Samkhyu01 = 26;
                                        break;
                                    case "I":
                                        jisu3Samkhyu01 = 20;
                                        break;
                                    case "U":
                                        jisu3Samkhyu01 = 21;
                                        break;
                                    // For "KHUSHI" the prefix "H" widens to "HU" and gets 86,
                                    // which becomes 85: nakshatra 22, rasi 10 and pada 2.
                                    case "H":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "HI")
                                        {
                                            jisu3Samkhyu01 = 85;
                                        }
                                        else if (namePrefix == "HU")
                                        {
                                            jisu3Samkhyu01 = 86;
                                        }
                                        else if (namePrefix == "HE")
                                        {
                                            namePrefix = lovenamms.Substring(0, 3);
                                            if (namePrefix == "HEE")
                                                jisu3Samkhyu01 = 85;
                                            else
                                                jisu3Samkhyu01 = 87;
                                        }
                                        else if (namePrefix == "HO")
                                        {
                                            namePrefix = lovenamms.Substring(0, 3);
                                            if (namePrefix == "HOO")
                                                jisu3Samkhyu01 = 86;
                                            else
                                                jisu3Samkhyu01 = 88;
                                        }
                                        else
                                        {
                                            jisu3Samkhyu01 = 85;
                                        }
                                        break;
                                    case "E":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "EE")
                                            jisu3Samkhyu01 = 20;
                                        else
                                            jisu3Samkhyu01 = 25;
                                        break;
                                    default:
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "AI")
                                            jisu3Samkhyu01 = 25;
                                        else if (namePrefix == "AU")
                                            jisu3Samkhyu01 = 26;
                                        namePrefix = lovenamms.Substring(0, 3);
                                        if (namePrefix == "HAI")
                                            jisu3Samkhyu01 = 87;
                                        else if (namePrefix == "HAU")
                                            jisu3Samkhyu01 = 88;
                                        else
                                            jisu3Samkhyu01 = 19;
                                        break;
                                }
                                break;
                            // Key 2220 is L or l. For "LATA" the slice "AT" gives 4, which becomes
                            // 3: nakshatra 1, rasi 1 and pada 4.
                            case 2220:
                                switch (namePrefix)
                                {
                                    case "I":
                                        jisu3Samkhyu01 = 5;
                                        break;
                                    case "U":
                                        jisu3Samkhyu01 = 6;
                                        break;
                                    case "E":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "EE")
                                            jisu3Samkhyu01 = 5;
                                        else
                                            jisu3Samkhyu01 = 7;
                                        break;
                                    case "O":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "OO")
                                            jisu3Samkhyu01 = 6;
                                        else
                                            jisu3Samkhyu01 = 8;
                                        break;
                                    default:
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "AI")
                                            jisu3Samkhyu01 = 7;
                                        else if (namePrefix == "AU")
                                            jisu3Samkhyu01 = 8;
                                        else
                                            jisu3Samkhyu01 = 4;
                                        break;
                                }
                                break;
                            // Key 2230 is M or m. For "MOHAN" the prefix "O" widens to "OH" and
                            // gets 41, which becomes 40: nakshatra 11, rasi 5 and pada 1.
                            case 2230:
                                switch (namePrefix)
                                {
                                    case "I":
                                        jisu3Samkhyu01 = 38;
                                        break;
                                    case "U":
                                        jisu3Samkhyu01 = 39;
                                        break;
                                    case "E":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "EE")
                                            jisu3Samkhyu01 = 38;
                                        else
                                            jisu3Samkhyu01 = 40;
                                        break;
                                    case "O":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "OO")
                                            jisu3Samkhyu01 = 39;
                                        else
                                            jisu3Samkhyu01 = 41;
                                        break;
                                    default:
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "AI")
                                            jisu3Samkhyu01 = 40;
                                        else if (namePrefix == "AU")
                                            jisu3Samkhyu01 = 41;
                                        else
                                            jisu3Samkhyu01 = 37;
                                        break;
                                }
                                break;
                            // Key 2240 is N or n. For "NEHA" the prefix "E" widens to "EH" and
                            // gets 68, which becomes 67: nakshatra 17, rasi 8 and pada 4.
                            case 2240:
                                switch (namePrefix)
                                {
                                    case "I":
                                        jisu3Samkhyu01 = 66;
                                        break;
                                    case "U":
                                        jisu3Samkhyu01 = 67;
                                        break;
                                    case "E":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "EE")
                                            jisu3Samkhyu01 = 66;
                                        else
                                            jisu3Samkhyu01 = 68;
                                        break;
                                    case "O":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "OO")
                                            jisu3Samkhyu01 = 67;
                                        else
                                            jisu3Samkhyu01 = 69;
                                        break;
                                    default:
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "AI")
                                            jisu3Samkhyu01 = 68;
                                        else if (namePrefix == "AU")
                                            jisu3Samkhyu01 = 69;
                                        else
                                            jisu3Samkhyu01 = 65;
                                        break;
                                }
                                break;
                            // Key 2250 is O or o. For "OMAR" the prefix "M" gives 13, which
                            // becomes 12: nakshatra 4, rasi 2 and pada 1.
                            case 2250:
                                if (namePrefix == "U")
                                    jisu3Samkhyu01 = 11;
                                else
                                    jisu3Samkhyu01 = 13;
                                break;
                            // Key 2260 is P or p. For "PRIYA" the prefix "R" widens to "RI" and
                            // gets 47, which becomes 46: nakshatra 12, rasi 6 and pada 3.
                            case 2260:
                                switch (namePrefix)
                                {
                                    case "H":
                                        jisu3Samkhyu01 = 79;
                                        break;
                                    case "I":
                                        jisu3Samkhyu01 = 48;
                                        break;
                                    case "U":
                                        jisu3Samkhyu01 = 49;
                                        break;
                                    case "E":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "EE")
                                            jisu3Samkhyu01 = 48;
                                        else
                                            jisu3Samkhyu01 = 53;
                                        break;
                                    case "O":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "OO")
                                            jisu3Samkhyu01 = 49;
                                        else
                                            jisu3Samkhyu01 = 54;
                                        break;
                                    default:
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "AI")
                                            jisu3Samkhyu01 = 53;
                                        else if (namePrefix == "AU")
                                            jisu3Samkhyu01 = 54;
                                        else
                                            jisu3Samkhyu01 = 47;
                                        break;
                                }
                                break;
                            // Key 2270 is Q or q. For "QUOTA" the prefix "U" widens to "UO" and
                            // gets 26, which becomes 25: nakshatra 7, rasi 3 and pada 2.
                            case 2270:
                                switch (namePrefix)
                                {
                                    case "I":
                                        jisu3Samkhyu01 = 20;
                                        break;
                                    case "E":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "EE")
                                            jisu3Samkhyu01 = 20;
                                        else
                                            jisu3Samkhyu01 = 25;
                                        break;
                                    case "U":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "UO")
                                            jisu3Samkhyu01 = 26;
                                        else
                                            jisu3Samkhyu01 = 21;
                                        break;
                                    case "O":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "OO")
                                            jisu3Samkhyu01 = 21;
                                        else
                                            jisu3Samkhyu01 = 26;
                                        break;
                                    default:
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "AI")
                                            jisu3Samkhyu01 = 25;
                                        else if (namePrefix == "AU")
                                            jisu3Samkhyu01 = 26;
                                        else
                                            jisu3Samkhyu01 = 19;
                                        break;
                                }
                                break;
                            // Key 2280 is R or r. "RAVI" reads "AV" and gets 55, which becomes 54:
                            // nakshatra 14, rasi 7 and pada 3.
                            case 2280:
                                switch (namePrefix)
                                {
                                    case "I":
                                        jisu3Samkhyu01 = 56;
                                        break;
                                    case "E":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "EE")
                                            jisu3Samkhyu01 = 56;
                                        else
                                            jisu3Samkhyu01 = 58;
                                        break;
                                    case "U":
                                        jisu3Samkhyu01 = 57;
                                        break;
                                    case "O":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "OO")
                                            jisu3Samkhyu01 = 57;
                                        else
                                            jisu3Samkhyu01 = 59;
                                        break;
                                    default:
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "AI")
                                            jisu3Samkhyu01 = 58;
                                        else if (namePrefix == "AU")
                                            jisu3Samkhyu01 = 59;
                                        else
                                            jisu3Samkhyu01 = 55;
                                        break;
                                }
                                break;
                            // Key 2290 comes only from an upper-case S, because a lower-case s was
                            // moved to 2400. For "SITA" the prefix "I" gives 95, which becomes 94:
                            // nakshatra 24, rasi 11 and pada 3.
                            case 2290:
                                switch (namePrefix)
                                {
                                    case "H":
                                        jisu3Samkhyu01 = 50;
                                        break;
                                    case "I":
                                        jisu3Samkhyu01 = 95;
                                        break;
                                    case "E":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "EE")
                                            jisu3Samkhyu01 = 95;
                                        else
                                            jisu3Samkhyu01 = 97;
                                        break;
                                    case "U":
                                        jisu3Samkhyu01 = 96;
                                        break;
                                    case "O":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "OO")
                                            jisu3Samkhyu01 = 96;
                                        else
                                            jisu3Samkhyu01 = 98;
                                        break;
                                    default:
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "AI")
                                            jisu3Samkhyu01 = 97;
                                        else if (namePrefix == "AU")
                                            jisu3Samkhyu01 = 98;
                                        else
                                            jisu3Samkhyu01 = 94;
                                        break;
                                }
                                break;
                            // Key 2300 comes only from an upper-case T, because lower-case t goes
                            // to 2410. For "TARA" the slice "AR" gives 42, which becomes 41:
                            // nakshatra 11, rasi 5 and pada 2.
                            case 2300:
                                switch (namePrefix)
                                {
                                    case "H":
                                        jisu3Samkhyu01 = 52;
                                        break;
                                    case "I":
                                        jisu3Samkhyu01 = 43;
                                        break;
                                    case "U":
                                        jisu3Samkhyu01 = 44;
                                        break;
                                    case "E":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "EE")
                                            jisu3Samkhyu01 = 43;
                                        else
                                            jisu3Samkhyu01 = 45;
                                        break;
                                    case "O":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "OO")
                                            jisu3Samkhyu01 = 44;
                                        else
                                            jisu3Samkhyu01 = 46;
                                        break;
                                    default:
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "AI")
                                            jisu3Samkhyu01 = 45;
                                        else if (namePrefix == "AU")
                                            jisu3Samkhyu01 = 46;
                                        else
                                            jisu3Samkhyu01 = 42;
                                        break;
                                }
                                break;
                            // Key 2310 is U or u and is fixed. 11 becomes 10: nakshatra 3, rasi 2
                            // and pada 3.
                            case 2310:
                                jisu3Samkhyu01 = 11;
                                break;
                            // V and W share one table, so names that differ only in that first
                            // letter get the same position. For "VIJAY" the prefix "I" gives 15,
                            // which becomes 14: nakshatra 4, rasi 2 and pada 3.
                            case 2320:
                            case 2330:
                                switch (namePrefix)
                                {
                                    case "I":
                                        jisu3Samkhyu01 = 15;
                                        break;
                                    case "E":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "EE")
                                            jisu3Samkhyu01 = 15;
                                        else
                                            jisu3Samkhyu01 = 17;
                                        break;
                                    case "U":
                                        jisu3Samkhyu01 = 16;
                                        break;
                                    case "O":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "OO")
                                            jisu3Samkhyu01 = 16;
                                        else
                                            jisu3Samkhyu01 = 18;
                                        break;
                                    default:
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "AI")
                                            jisu3Samkhyu01 = 17;
                                        else if (namePrefix == "AU")
                                            jisu3Samkhyu01 = 18;
                                        else
                                            jisu3Samkhyu01 = 14;
                                        break;
                                }
                                break;
                            // Key 2340 is X or x and is fixed. 103 becomes 102: nakshatra 26, rasi
                            // 12 and pada 3.
                            case 2340:
                                jisu3Samkhyu01 = 103;
                                break;
                            // Key 2350 comes only from an upper-case Y, because lower-case y goes
                            // to 2420. For "YASH" the slice "AS" gives 70, which becomes 69:
                            // nakshatra 18, rasi 8 and pada 2.
                            case 2350:
                                switch (namePrefix)
                                {
                                    case "I":
                                        jisu3Samkhyu01 = 71;
                                        break;
                                    case "E":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "EE")
                                            jisu3Samkhyu01 = 71;
                                        else
                                            jisu3Samkhyu01 = 73;
                                        break;
                                    case "U":
                                        jisu3Samkhyu01 = 72;
                                        break;
                                    case "O":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "OO")
                                            jisu3Samkhyu01 = 72;
                                        else
                                            jisu3Samkhyu01 = 74;
                                        break;
                                    default:
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "AI")
                                            jisu3Samkhyu01 = 73;
                                        else if (namePrefix == "AU")
                                            jisu3Samkhyu01 = 74;
                                        else
                                            jisu3Samkhyu01 = 70;
                                        break;
                                }
                                break;
                            // Key 2360 is Z or z. For "ZOYA" the prefix "O" goes to the default,
                            // whose slice "OY" is not "EE", so it gets 83: nakshatra 21, rasi 10
                            // and pada 3.
                            case 2360:
                                switch (namePrefix)
                                {
                                    case "H":
                                        jisu3Samkhyu01 = 103;
                                        break;
                                    case "I":
                                        jisu3Samkhyu01 = 84;
                                        break;
                                    default:
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "EE")
                                            jisu3Samkhyu01 = 84;
                                        else
                                            jisu3Samkhyu01 = 83;
                                        break;
                                }
                                break;
                            // Key 2370 comes from a lower-case c or a typed '['. 24 becomes 23:
                            // nakshatra 6, rasi 3 and pada 4.
                            case 2370:
                                jisu3Samkhyu01 = 24;
                                break;
                            // Key 2380 is reached only from a first character '\', since no letter
                            // is moved to code 92. For a prefix "I" the position 100 becomes 99:
                            // nakshatra 25, rasi 12 and pada 4.
                            case 2380:
                                switch (namePrefix)
                                {
                                    case "H":
                                        jisu3Samkhyu01 = 78;
                                        break;
                                    case "I":
                                        jisu3Samkhyu01 = 100;
                                        break;
                                    case "U":
                                        jisu3Samkhyu01 = 101;
                                        break;
                                    case "E":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "EE")
                                            jisu3Samkhyu01 = 100;
                                        else
                                            jisu3Samkhyu01 = 105;
                                        break;
                                    case "O":
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "OO")
                                            jisu3Samkhyu01 = 101;
                                        else
                                            jisu3Samkhyu01 = 106;
                                        break;
                                    default:
                                        namePrefix = lovenamms.Substring(0, 2);
                                        if (namePrefix == "AI")
                                            jisu3Samkhyu01 = 105;
                                        else if (namePrefix == "AU")
                                            jisu3Samkhyu01 = 106;
                                        else
                                            jisu3Samkhyu01 = 96;
                                        break;
                                }
                                break;
                            // Key 2390 is reached only from a first character ']'. 51 becomes 50:
                            // nakshatra 13, rasi 6 and pada 3.
                            case 2390:
                                jisu3Samkhyu01 = 51;
                                break;
                            // Key 2400 is a lower-case s or a typed '^'. 50 becomes 49: nakshatra
                            // 13, rasi 6 and pada 2.
                            case 2400:
                                jisu3Samkhyu01 = 50;
                                break;
                            // Key 2410 is a lower-case t or a typed '_'. For "tina" the prefix "I"
                            // gives 61, which becomes 60: nakshatra 16, rasi 7 and pada 1.
                            case 2410:
                                switch (namePrefix)
                                {
                                    case "H":
                                        jisu3Samkhyu01 = 102;
                                        break;
                                    case "I":
                                        jisu3Samkhyu01 = 61;
                                        break;
                                    case "U":
                                        jisu3Samkhyu01 = 62;
                                        break;
                                    case "E":
                                        namePrefix = lovenamms.Substring(1, 2);
                                        if (namePrefix == "EE")
                                            jisu3Samkhyu01 = 61;
                                        else
                                            jisu3Samkhyu01 = 63;
                                        break;
                                    case "O":
                                        namePrefix = lovenamms.Substring(1, 2);
                                        if (namePrefix == "OO")
                                            jisu3Samkhyu01 = 62;
                                        else
                                            jisu3Samkhyu01 = 64;
                                        break;
                                    default:
                                        namePrefix = lovenamms.Substring(1, 2);
                                        if (namePrefix == "AI")
                                            jisu3Samkhyu01 = 63;
                                        else if (namePrefix == "AU")
                                            jisu3Samkhyu01 = 64;
                                        else
                                            jisu3Samkhyu01 = 60;
                                        break;
                                }
                                break;
                            // Key 2420 is a lower-case y or a typed '`'. 104 becomes 103:
                            // nakshatra 26, rasi 12 and pada 4.
                            case 2420:
                                jisu3Samkhyu01 = 104;
                                break;
                            // Only key 2110, from A or a, reaches this default, since every other
                            // reachable key has a case. For "ANIL" the prefix "N" gives 9, which
                            // becomes 8: nakshatra 3, rasi 1 and pada 1.
                            default:
                                switch (namePrefix)
                                {
                                    case "I":
                                    case "E":
                                    case "Y":
                                        jisu3Samkhyu01 = 12;
                                        break;
                                    case "U":
                                        jisu3Samkhyu01 = 13;
                                        break;
                                    default:
                                        jisu3Samkhyu01 = 9;
                                        break;
                                }
                                break;
                        }


                        // Same grouping as in startCalculatorForFirstTxt, plus pada as the place
                        // within a group of four. For example, 76 becomes 75, giving nakshatra
                        // 75/4+1 = 19, rasi 75/9+1 = 9 and pada 75%4+1 = 4.
                        jisu3Samkhyu01--;
                        nakshatraNumber = Convert.ToInt32((jisu3Samkhyu01 / 4)) + 1;
                        // Both operands are ints, so the division truncates before the conversion.
                        // 75 / 9 is 8, giving rasi 9.
                        rasiNumber = Convert.ToInt32((jisu3Samkhyu01 / 9)) + 1;
                        padaNumber = jisu3Samkhyu01 % 4 + 1;
                    }
                }
            }

            catch (Exception)
            {
                // Derives from whatever jisu3Samkhyu01 holds when the exception hit, which can be
                // a value set by an earlier call.
                jisu3Samkhyu01--;
                nakshatraNumber = Convert.ToInt32((jisu3Samkhyu01 / 4)) + 1;
                rasiNumber = Convert.ToInt32((jisu3Samkhyu01 / 9)) + 1;
                padaNumber = jisu3Samkhyu01 % 4 + 1;
            }
        }

        /// <summary>
        /// Must run before the button is used. It sets languageCode, captionsResource, fontOption and the
        /// caption arrays that the click handler reads.
        /// </summary>
        internal void InitializeComp()
        {
            // Comes first because it fills languageCode and captionsResource by reference, and
            // SettingCaptionsText reads captionsResource.
            SharedState.SetLanguage(ref languageCode, ref captionsResource, ref selectedFontFamily, ref fontSize);
            // Loads the font names for the current language, limited to rows with schselect of at
            // least 1.
            SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
            SharedState.LoadFonts();
            // fontOption must be set before SettingText and before any result run takes its font
            // from it.
            fontOption = SharedState.LoadColours();
            // Fills COMMA, COLON and the caption arrays. A click before this call hits null arrays
            // in the handler, and its catch shows the resulting message.
            SettingCaptionsText();
            SettingText();
            // Applied last. It reads only SharedState, not the fonts or captions set just before.
            SettingMainStackPanelColors();
        }

        /// <summary>
        /// Every list comes from one resource string split on the localized separator, so no entry
        /// may itself contain that separator. StringSplitOptions.None keeps empty entries so
        /// positions stay aligned. captionsText is read at indexes 0 to 7.
        /// </summary>
        private void SettingCaptionsText()
        {
            // Read before the lists below, since every Split uses it as the separator.
            COMMA = captionsResource.GetString("Comma");
            COLON = captionsResource.GetString("Colon");
            this.str_Rasi = captionsResource.GetString("AstroRasiNm").Split(new string[] { COMMA }, StringSplitOptions.None);
            str_Nakshatra = captionsResource.GetString("AstroNakshatraNm").Split(new string[] { COMMA }, StringSplitOptions.None);
            captionsText = captionsResource.GetString("LoveCalcStr").Split(new string[] { COMMA }, StringSplitOptions.None);
            // The heading reuses the third entry of the daily prediction captions.
            netcomab.Content = captionsResource.GetString("DailyPredictionStr").Split(new string[] { COMMA }, StringSplitOptions.None)[2];
            // Index 7 needs at least eight LoveCalcStr entries. The click handler and
            // suminformation read indexes 3 to 6 of the same array.
            outputlbl.Content = captionsText[7];
            boylb.Content = captionsText[0];
            Diafflb.Content = captionsText[1];
            labcal.Content = captionsText[2];
            // Empties the result blocks so nothing shown in an earlier language remains.
            boyres.Text = "";
            net1comab.Text = "";
            girlres.Text = "";
            Ncomab.Text = "";
            ApertureGrid1.Text = "";
        }

        /// <summary>
        /// The heading and output label get fixed sizes; the other sizes come from fontOption.
        /// </summary>
        private void SettingText()
        {
            // fontOption.it is the heading face, used for netcomab and outputlbl with the fixed
            // sizes 20 and 14.
            netcomab.FontFamily = fontOption.it;
            netcomab.FontSize = 20;

            outputlbl.FontFamily = fontOption.it;
            outputlbl.FontSize = 14;

            // boylb and Diafflb share the label face and size, the same LabelFont used for caption
            // runs in the results.
            boylb.FontFamily = fontOption.LabelFont;
            boylb.FontSize = fontOption.LabelFontSize;

            Diafflb.FontFamily = fontOption.LabelFont;
            Diafflb.FontSize = fontOption.LabelFontSize;

            // The prediction block takes PredictionFont1, with its size from fontOption.jy.
            ffrdschn.FontFamily = fontOption.PredictionFont1;
            ffrdschn.FontSize = fontOption.jy;

            // The button caption label uses the button face and size instead of the label ones.
            labcal.FontFamily = fontOption.ButtonFont;
            labcal.FontSize = fontOption.ButtonFontSize;
        }

        /// <summary>
        /// Fills the name placeholders. Both spellings are replaced because Replace is
        /// case-sensitive. "&lt;Name.1&gt;" takes the first text box and "&lt;Name.2&gt;" the
        /// second. When languageCode is 1, fixed strings are used instead of the typed names.
        /// </summary>
        private string COMPELLING(string massageValue)
        {
            // The comparison is between bytes, so every value other than 1, including 0, takes the
            // else branch and inserts the typed names.
            if (languageCode == Convert.ToByte(1))
            {
                // Each Replace returns a new string with every occurrence filled, so a tag used
                // several times is replaced everywhere.
                massageValue = massageValue.Replace("<Name.2>", "lqJh");
                massageValue = massageValue.Replace("<Name.1>", "Jh");
                massageValue = massageValue.Replace("<NAME.2>", "lqJh");
                massageValue = massageValue.Replace("<NAME.1>", "Jh");
            }
            else
            {
                // Typed names go in exactly as entered, with no trimming or change of case.
                massageValue = massageValue.Replace("<Name.2>", lovecalTextboxes1.Text);
                massageValue = massageValue.Replace("<Name.1>", lovecalTextboxes.Text);
                massageValue = massageValue.Replace("<NAME.2>", lovecalTextboxes1.Text);
                massageValue = massageValue.Replace("<NAME.1>", lovecalTextboxes.Text);
            }
            return massageValue;
        }
        /// <summary>
        /// Recomputes the selected colour set from SharedState.ColourScheme, stores it back in SharedState.Theme,
        /// and gives each control its own new brush.
        /// </summary>
        private void SettingMainStackPanelColors()
        {
            // The newly computed set replaces SharedState.Theme, so any other reader of that
            // shared property sees it too.
            SharedState.Theme = SharedState.GetColourSet(SharedState.ColourScheme);

            // The heading, labels and result blocks use LabelForeground on LabelBackground.
            netcomab.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelForeground);
            outputlbl.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelForeground);

            netcomab.Background = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelBackground);
            outputlbl.Background = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelBackground);

            boylb.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelForeground);
            Diafflb.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelForeground);

            boyres.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelForeground);
            net1comab.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelForeground);
            girlres.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelForeground);
            Ncomab.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelForeground);

            boyres.Background = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelBackground);
            net1comab.Background = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelBackground);
            girlres.Background = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelBackground);
            Ncomab.Background = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelBackground);

            ApertureGrid1.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelForeground);

            // The two input boxes get only a foreground here. Their background is not changed by
            // this method.
            lovecalTextboxes.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.TextForeground);
            lovecalTextboxes1.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.TextForeground);

            ApertureGrid1.Background = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelBackground);

            // The percentage label uses the label pair, so it matches the result blocks around the
            // bar.
            countprogrssnum.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelForeground);
            countprogrssnum.Background = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelBackground);

            // The prediction block uses TextForeground on TextBackground, unlike the label pair
            // used above.
            ffrdschn.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.TextForeground);
            ffrdschn.Background = new System.Windows.Media.SolidColorBrush(SharedState.Theme.TextBackground);

            labcal.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelForeground);
            labcal.Background = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelBackground);
        }

        /// <summary>
        /// Second derivation. It upper-cases the name, picks a helper by the key of its first
        /// letter, passes it the second letter and the two- and three-character slices after the
        /// first, and turns the returned position into nakshatra and rasi in the same shared fields
        /// that taskoflove writes.
        /// </summary>
        private void startCalculatorForFirstTxt(string new1name)
        {
            // Holds, in turn, the first character's code, then the key, then the helper's
            // position.
            int sumout = 0;
            // An empty name yields nakshatra 1, rasi 1 and pada 0 without any lookup. The button
            // handler never gets here, because it rejects names shorter than three characters.
            if (new1name.Length == 0)
            {
                nakshatraNumber = 1;
                rasiNumber = 1;
                padaNumber = 0;
                return;
            }
            // Upper-casing here means every checkConditionForSummout helper compares only against
            // upper-case letters.
            new1name = new1name.ToUpper();

            // newc starts as the first letter and is replaced by the second letter when the name
            // has at least two characters.
            string newc = new1name.Substring(0, 1);
            string nname2 = " ", nname3 = " ";

            // nname2 is filled only when the name is longer than two characters, and nname3 only
            // when it is longer than three. A name of exactly three letters keeps nname3 as a
            // single space, so no three-letter check such as "HEE" matches it. The button handler
            // demands at least three characters, so nname2 is always set when called from there.
            if (new1name.Length > 2)
                nname2 = new1name.Substring(1, 2);
            if (new1name.Length > 3)
                nname3 = new1name.Substring(1, 3);

            // The implicit char-to-int conversion stores the code of the upper-cased first
            // character.
            sumout = Convert.ToChar(newc);
            // A one-letter name keeps newc as its own first letter, so the helper compares the
            // first letter against its cases.
            if (new1name.Length > 1)
                newc = new1name.Substring(1, 1);

            // After upper-casing, 'A' (65) gives 2110 and 'Z' (90) gives 2360, with each letter
            // ten apart. A first character that matches no case keeps the raw key. For a digit
            // such as '1' (49) that is 1950, which becomes nakshatraNumber 488 and rasiNumber 217.
            // The array lookups in CalculateButton_Click then throw, and its catch shows the
            // message.
            sumout = (sumout - 64) * 10 + 2100;

            switch (sumout)
            {
                // "ANIL" takes key 2110, its helper gets "N" and returns 9, which becomes 8:
                // nakshatra 3 and rasi 1.
                case 2110:
                    sumout = checkConditionForSummout2110(newc);
                    break;
                case 2120:
                    // "BHEEM" passes "HE" and "HEE" and gets 76, which becomes 75: nakshatra 19
                    // and rasi 9.
                    sumout = checkConditionForSummout2120(nname2, nname3);
                    break;
                case 2130:
                    // "CHAITRA" passes "HA" and "HAI". "HA" goes to the helper's default, where
                    // "HAI" gives 2, which becomes 1: nakshatra 1 and rasi 1.
                    sumout = checkConditionForSummout2130(nname2, nname3);
                    break;
                case 2140:
                    sumout = checkConditionForSummout2140(newc, nname2);
                    break;
                case 2150:
                    sumout = checkConditionForSummout2150(newc);
                    break;
                case 2160:
                    // Helpers for keys 2160, 2190, 2310, 2340 and 2370 take no letters and return
                    // fixed positions.
                    sumout = checkConditionForSummout2160();
                    break;
                case 2170:
                    sumout = checkConditionForSummout2170(newc, nname2);
                    break;
                case 2180:
                    sumout = checkConditionForSummout2180(newc, nname2);
                    break;
                case 2190:
                    sumout = checkConditionForSummout2190();
                    break;
                case 2200:
                    sumout = checkConditionForSummout2200(newc, nname2);
                    break;
                case 2210:
                    sumout = checkConditionForSummout2210(newc, nname2, nname3);
                    break;
                case 2220:
                    sumout = checkConditionForSummout2220(newc, nname2);
                    break;
                case 2230:
                    sumout = checkConditionForSummout2230(newc, nname2);
                    break;
                case 2240:
                    sumout = checkConditionForSummout2240(newc, nname2);
                    break;
                case 2250:
                    sumout = checkConditionForSummout2250(newc);
                    break;
                case 2260:
                    sumout = checkConditionForSummout2260(newc, nname2);
                    break;
                case 2270:
                    sumout = checkConditionForSummout2270(newc, nname2);
                    break;
                case 2280:
                    sumout = checkConditionForSummout2280(newc, nname2);
                    break;
                case 2290:
                    sumout = checkConditionForSummout2290(newc, nname2);
                    break;
                case 2300:
                    sumout = checkConditionForSummout2300(newc, nname2);
                    break;
                case 2310:
                    sumout = checkConditionForSummout2310();
                    break;
                case 2320:
                    sumout = checkConditionForSummout2320(newc, nname2);
                    break;
                case 2330:
                    sumout = checkConditionForSummout2330(newc, nname2);
                    break;
                case 2340:
                    sumout = checkConditionForSummout2340();
                    break;
                case 2350:
                    sumout = checkConditionForSummout2350(newc, nname2);
                    break;
                case 2360:
                    sumout = checkConditionForSummout2360(newc, nname2);
                    break;
                case 2370:
                    sumout = checkConditionForSummout2370();
                    break;
                case 2380:
                    sumout = checkConditionForSummout2380(newc, nname2);
                    break;
                case 2390:
                    // Helpers 2390, 2400 and 2420 accept newc and nname2 but return fixed
                    // positions without reading them.
                    sumout = checkConditionForSummout2390(newc, nname2);
                    break;
                case 2400:
                    sumout = checkConditionForSummout2400(newc, nname2);
                    break;
                case 2410:
                    sumout = checkConditionForSummout2410(newc, nname2);
                    break;
                case 2420:
                    sumout = checkConditionForSummout2420(newc, nname2);
                    break;
            }


            // Shifts the 1-based position to 0-based so that groups of four and of nine line up.
            // Positions 1..108 give nakshatraNumber 1..27 and rasiNumber 1..12. For example,
            // "RAVI" takes key 2280, gets 55, and becomes 54 here. That gives nakshatraNumber
            // 54/4+1 = 14 and rasiNumber 54/9+1 = 7.
            sumout--;
            // Subtracting the remainder first makes this plain integer division for non-negative
            // values. For 54 it is (54 - 2) / 4 + 1 = 14.
            nakshatraNumber = (sumout - (sumout % 4)) / 4 + 1;
            // For 54, 54 % 9 is 0, so (54 - 0) / 9 + 1 gives rasi 7.
            rasiNumber = (sumout - (sumout % 9)) / 9 + 1;
            // Pada is always zero on this path; the button takes the pada from taskoflove.
            padaNumber = 0;
        }

        /// <summary>
        /// Positions here are 1-based values from 1 to 108 that the caller turns into nakshatra and
        /// rasi.
        /// </summary>
        private Int32 checkConditionForSummout2110(string newc)
        {
            int sumout = 0;
            switch (newc)
            {
                case "I":
                case "E":
                case "Y":
                    sumout = 12;
                    break;
                case "U":
                    sumout = 13;
                    break;
                default:
                    sumout = 9;
                    break;
            }
            return sumout;
        }
        /// <summary>
        /// Key 2120 compares two and three letters after B. For "BHOOMI", nname2 "HO" and nname3
        /// "HOO" give 77, which becomes 76: nakshatra 20 and rasi 9.
        /// </summary>
        private Int32 checkConditionForSummout2120(string nname2, string nname3)
        {
            int sumout = 0;
            switch (nname2)
            {
                case "HI":
                    sumout = 76;
                    break;
                case "HU":
                    sumout = 77;
                    break;
                case "HO":
                    if (nname3 == "HOO")
                        sumout = 77;
                    else
                        sumout = 82;
                    break;
                case "HE":
                    if (nname3 == "HEE")
                        sumout = 76;
                    else
                        sumout = 81;
                    break;
                default:
                    if (nname3 == "HAI")
                        sumout = 81;
                    else if (nname3 == "HAU")
                        sumout = 82;
                    else
                        sumout = 75;
                    break;
            }
            return sumout;
        }
        /// <summary>
        /// The positions 108 and 1 sit at opposite ends of the range. 108 gives nakshatra 27 and
        /// rasi 12, while 1 gives nakshatra 1 and rasi 1.
        /// </summary>
        private Int32 checkConditionForSummout2130(string nname2, string nname3)
        {
            int sumout = 0;
            switch (nname2)
            {
                case "HI":
                    sumout = 108;
                    break;
                case "HE":
                    if (nname3 == "HEE")
                        sumout = 108;
                    else
                        sumout = 2;
                    break;
                case "HU":
                    sumout = 1;
                    break;
                case "HO":
                    if (nname3 == "HOO")
                        sumout = 1;
                    else
                        sumout = 3;
                    break;
                // For any other slice, with no "HAI" or "HAU", the position is 107. That becomes
                // 106, giving nakshatra 27 and rasi 12.
                default:
                    if (nname3 == "HAI")
                        sumout = 2;
                    else if (nname3 == "HAU")
                        sumout = 3;
                    else
                        sumout = 107;
                    break;
            }
            return sumout;
        }
        /// <summary>
        /// For "DEEPA", newc "E" with nname2 "EE" gives 33, which becomes 32: nakshatra 9 and rasi
        /// 4.
        /// </summary>
        private Int32 checkConditionForSummout2140(string newc, string nname2)
        {
            int sumout = 0;
            switch (newc)
            {
                case "H":
                    sumout = 80;
                    break;
                case "I":
                    sumout = 33;
                    break;
                case "E":
                    if (nname2 == "EE")
                        sumout = 33;
                    else
                        sumout = 35;
                    break;
                case "U":
                    sumout = 34;
                    break;
                case "O":
                    if (nname2 == "OO")
                        sumout = 34;
                    else
                        sumout = 36;
                    break;
                default:
                    if (nname2 == "AI")
                        sumout = 35;
                    else if (nname2 == "AU")
                        sumout = 36;
                    else
                        sumout = 32;
                    break;
            }
            return sumout;
        }
        /// <summary>
        /// For "ESHA", newc "S" is not "E", so the result is 12, which becomes 11: nakshatra 3 and
        /// rasi 2.
        /// </summary>
        private Int32 checkConditionForSummout2150(string newc)
        {
            int sumout = 0;
            switch (newc)
            {
                case "E":
                    sumout = 10;
                    break;
                default:
                    sumout = 12;
                    break;
            }
            return sumout;
        }

        /// <summary>
        /// Keys with no sub-cases return a fixed position. 79 becomes 78, giving nakshatra 20 and
        /// rasi 9.
        /// </summary>
        private Int32 checkConditionForSummout2160()
        {
            return 79;
        }
        /// <summary>
        /// For "GITA", newc "I" gives 90, which becomes 89: nakshatra 23 and rasi 10.
        /// </summary>
        private Int32 checkConditionForSummout2170(string newc, string nname2)
        {
            int sumout = 0;
            switch (newc)
            {
                case "H":
                    sumout = 22;
                    break;
                case "I":
                    sumout = 90;
                    break;
                case "E":
                    if (nname2 == "EE")
                        sumout = 90;
                    else
                        sumout = 92;
                    break;
                case "U":
                    sumout = 91;
                    break;
                case "O":
                    if (nname2 == "OO")
                        sumout = 91;
                    else
                        sumout = 93;
                    break;
                default:
                    if (nname2 == "AI")
                        sumout = 92;
                    else if (nname2 == "AU")
                        sumout = 93;
                    else
                        sumout = 96;
                    break;
            }
            return sumout;
        }
        /// <summary>
        /// For "HARI", newc "A" and nname2 "AR" match no vowel pair and give 27, which becomes 26:
        /// nakshatra 7 and rasi 3.
        /// </summary>
        private Int32 checkConditionForSummout2180(string newc, string nname2)
        {
            int sumout = 0;
            switch (newc)
            {
                case "I":
                    sumout = 28;
                    break;
                case "E":
                    if (nname2 == "EE")
                        sumout = 28;
                    else
                        sumout = 30;
                    break;
                case "U":
                    sumout = 29;
                    break;
                case "O":
                    if (nname2 == "OO")
                        sumout = 29;
                    else
                        sumout = 31;
                    break;
                default:
                    if (nname2 == "AI")
                        sumout = 30;
                    else if (nname2 == "AU")
                        sumout = 32;
                    else
                        sumout = 27;
                    break;
            }
            return sumout;
        }
        /// <summary>
        /// Fixed position 10, which becomes 9: nakshatra 3 and rasi 2.
        /// </summary>
        private Int32 checkConditionForSummout2190()
        {
            return 10;
        }

        /// <summary>
        /// The default gives 83, which becomes 82, giving nakshatra 21 and rasi 10.
        /// </summary>
        private int checkConditionForSummout2200(string newc, string nname2)
        {
            int sumout = 0;
            switch (newc)
            {
                case "H":
                    sumout = 103;
                    break;
                case "I":
                    sumout = 84;
                    break;
                case "E":
                    if (nname2 == "EE")
                        sumout = 84;
                    else
                        sumout = 83;
                    break;
                default:
                    sumout = 83;
                    break;
            }
            return sumout;
        }
        /// <summary>
        /// For "KUMAR", newc "U" gives 21, which becomes 20: nakshatra 6 and rasi 3.
        /// </summary>
        private int checkConditionForSummout2210(string newc, string nname2, string nname3)
        {
            int sumout = 0;
            switch (newc)
            {
                case "O":
                    if (nname2 == "OO")
                        sumout = 21;
                    else
                        sumout = 26;
                    break;
                case "I":
                    sumout = 20;
                    break;
                case "U":
                    sumout = 21;
                    break;
                // For "KHUSHI", newc "H" and nname2 "HU" give 86, which becomes 85: nakshatra 22
                // and rasi 10.
                case "H":
                    if (nname2 == "HI")
                    {
                        sumout = 85;
                    }
                    else if (nname2 == "HU")
                    {
                        sumout = 86;
                    }
                    else if (nname2 == "HE")
                    {
                        if (nname3 == "HEE")
                            sumout = 85;
                        else
                            sumout = 87;
                    }
                    else if (nname2 == "HO")
                    {
                        if (nname3 == "HOO")
                            sumout = 86;
                        else
                            sumout = 88;
                    }
                    else
                    {
                        sumout = 85;
                    }
                    break;
                case "E":
                    if (nname2 == "EE")
                        sumout = 20;
                    else
                        sumout = 25;
                    break;
                default:
                    if (nname2 == "AI")
                        sumout = 25;
                    else if (nname2 == "AU")
                        sumout = 26;
                    else if (nname3 == "HAI")
                        sumout = 87;
                    else if (nname3 == "HAU")
                        sumout = 88;
                    else
                        sumout = 19;
                    break;
            }
            return sumout;
        }
        /// <summary>
        /// For "LATA", newc "A" with nname2 "AT" gives 4, which becomes 3: nakshatra 1 and rasi 1.
        /// </summary>
        private int checkConditionForSummout2220(string newc, string nname2)
        {
            int sumout = 0;
            switch (newc)
            {
                case "I":
                    sumout = 5;
                    break;
                case "U":
                    sumout = 6;
                    break;
                case "E":
                    if (nname2 == "EE")
                        sumout = 5;
                    else
                        sumout = 7;
                    break;
                case "O":
                    if (nname2 == "OO")
                        sumout = 6;
                    else
                        sumout = 8;
                    break;
                default:
                    if (nname2 == "AI")
                        sumout = 7;
                    else if (nname2 == "AU")
                        sumout = 8;
                    else
                        sumout = 4;
                    break;
            }
            return sumout;
        }
        /// <summary>
        /// For "MOHAN", newc "O" with nname2 "OH" gives 41, which becomes 40: nakshatra 11 and rasi
        /// 5.
        /// </summary>
        private int checkConditionForSummout2230(string newc, string nname2)
        {
            int sumout = 0;
            switch (newc)
            {
                case "I":
                    sumout = 38;
                    break;
                case "U":
                    sumout = 39;
                    break;
                case "E":
                    if (nname2 == "EE")
                        sumout = 38;
                    else
                        sumout = 40;
                    break;
                case "O":
                    if (nname2 == "OO")
                        sumout = 39;
                    else
                        sumout = 41;
                    break;
                default:
                    if (nname2 == "AI")
                        sumout = 40;
                    else if (nname2 == "AU")
                        sumout = 41;
                    else
                        sumout = 37;
                    break;
            }
            return sumout;
        }
        /// <summary>
        /// For "NEHA", newc "E" with nname2 "EH" gives 68, which becomes 67: nakshatra 17 and rasi
        /// 8.
        /// </summary>
        private int checkConditionForSummout2240(string newc, string nname2)
        {
            int sumout = 0;
            switch (newc)
            {
                case "I":
                    sumout = 66;
                    break;
                case "U":
                    sumout = 67;
                    break;
                case "E":
                    if (nname2 == "EE")
                        sumout = 66;
                    else
                        sumout = 68;
                    break;
                case "O":
                    if (nname2 == "OO")
                        sumout = 67;
                    else
                        sumout = 69;
                    break;
                default:
                    if (nname2 == "AI")
                        sumout = 68;
                    else if (nname2 == "AU")
                        sumout = 69;
                    else
                        sumout = 65;
                    break;
            }
            return sumout;
        }
        /// <summary>
        /// For "OMAR", newc "M" is not "U", so the result is 13, which becomes 12: nakshatra 4 and
        /// rasi 2.
        /// </summary>
        private int checkConditionForSummout2250(string newc)
        {
            int sumout = 0;
            switch (newc)
            {
                case "U":
                    sumout = 11;
                    break;
                default:
                    sumout = 13;
                    break;
            }
            return sumout;
        }
        /// <summary>
        /// For "PRIYA", newc "R" with nname2 "RI" falls to 47, which becomes 46: nakshatra 12 and
        /// rasi 6.
        /// </summary>
        private int checkConditionForSummout2260(string newc, string nname2)
        {
            int sumout = 0;
            switch (newc)
            {
                case "H":
                    sumout = 79;
                    break;
                case "I":
                    sumout = 48;
                    break;
                case "U":
                    sumout = 49;
                    break;
                case "E":
                    if (nname2 == "EE")
                        sumout = 48;
                    else
                        sumout = 53;
                    break;
                case "O":
                    if (nname2 == "OO")
                        sumout = 49;
                    else
                        sumout = 54;
                    break;
                default:
                    if (nname2 == "AI")
                        sumout = 53;
                    else if (nname2 == "AU")
                        sumout = 54;
                    else
                        sumout = 47;
                    break;
            }
            return sumout;
        }
        /// <summary>
        /// For "QUOTA", newc "U" with nname2 "UO" gives 26, which becomes 25: nakshatra 7 and rasi
        /// 3.
        /// </summary>
        private int checkConditionForSummout2270(string newc, string nname2)
        {
            int sumout = 0;
            switch (newc)
            {
                case "I":
                    sumout = 20;
                    break;
                case "E":
                    if (nname2 == "EE")
                        sumout = 20;
                    else
                        sumout = 25;
                    break;
                case "U":
                    if (nname2 == "UO")
                        sumout = 26;
                    else
                        sumout = 21;
                    break;
                case "O":
                    if (nname2 == "OO")
                        sumout = 21;
                    else
                        sumout = 26;
                    break;
                default:
                    if (nname2 == "AI")
                        sumout = 25;
                    else if (nname2 == "AU")
                        sumout = 26;
                    else
                        sumout = 19;
                    break;
            }
            return sumout;
        }
        /// <summary>
        /// For "REENA", newc "E" with nname2 "EE" gives 56, which becomes 55: nakshatra 14 and rasi
        /// 7.
        /// </summary>
        private int checkConditionForSummout2280(string newc, string nname2)
        {
            int sumout = 0;
            switch (newc)
            {
                case "I":
                    sumout = 56;
                    break;
                case "E":
                    if (nname2 == "EE")
                        sumout = 56;
                    else
                        sumout = 58;
                    break;
                case "U":
                    sumout = 57;
                    break;
                case "O":
                    if (nname2 == "OO")
                        sumout = 57;
                    else
                        sumout = 59;
                    break;
                default:
                    if (nname2 == "AI")
                        sumout = 58;
                    else if (nname2 == "AU")
                        sumout = 59;
                    else
                        sumout = 55;
                    break;
            }
            return sumout;
        }
        /// <summary>
        /// For "SITA", newc "I" gives 95, which becomes 94: nakshatra 24 and rasi 11.
        /// </summary>
        private int checkConditionForSummout2290(string newc, string nname2)
        {
            int sumout = 0;
            switch (newc)
            {
                case "H":
                    sumout = 50;
                    break;
                case "I":
                    sumout = 95;
                    break;
                case "E":
                    if (nname2 == "EE")
                        sumout = 95;
                    else
                        sumout = 97;
                    break;
                case "U":
                    sumout = 96;
                    break;
                case "O":
                    if (nname2 == "OO")
                        sumout = 96;
                    else
                        sumout = 98;
                    break;
                default:
                    if (nname2 == "AI")
                        sumout = 97;
                    else if (nname2 == "AU")
                        sumout = 98;
                    else
                        sumout = 94;
                    break;
            }
            return sumout;
        }
        /// <summary>
        /// For "TARA", newc "A" with nname2 "AR" gives 42, which becomes 41: nakshatra 11 and rasi
        /// 5.
        /// </summary>
        private int checkConditionForSummout2300(string newc, string nname2)
        {
            int sumout = 0;
            switch (newc)
            {
                case "H":
                    sumout = 52;
                    break;
                case "I":
                    sumout = 43;
                    break;
                case "U":
                    sumout = 44;
                    break;
                case "E":
                    if (nname2 == "EE")
                        sumout = 43;
                    else
                        sumout = 45;
                    break;
                case "O":
                    if (nname2 == "OO")
                        sumout = 44;
                    else
                        sumout = 46;
                    break;
                default:
                    if (nname2 == "AI")
                        sumout = 45;
                    else if (nname2 == "AU")
                        sumout = 46;
                    else
                        sumout = 42;
                    break;
            }
            return sumout;
        }
        /// <summary>
        /// Fixed position 11, which becomes 10: nakshatra 3 and rasi 2.
        /// </summary>
        private int checkConditionForSummout2310()
        {
            return 11;
        }
        /// <summary>
        /// For "VIJAY", newc "I" gives 15, which becomes 14: nakshatra 4 and rasi 2.
        /// </summary>
        private int checkConditionForSummout2320(string newc, string nname2)
        {
            int sumout = 0;
            switch (newc)
            {
                case "I":
                    sumout = 15;
                    break;
                case "E":
                    if (nname2 == "EE")
                        sumout = 15;
                    else
                        sumout = 17;
                    break;
                case "U":
                    sumout = 16;
                    break;
                case "O":
                    if (nname2 == "OO")
                        sumout = 16;
                    else
                        sumout = 18;
                    break;
                default:
                    if (nname2 == "AI")
                        sumout = 17;
                    else if (nname2 == "AU")
                        sumout = 18;
                    else
                        sumout = 14;
                    break;
            }
            return sumout;
        }
        /// <summary>
        /// Returns the same values as the 2320 helper for every input, so V and W names land on the
        /// same positions.
        /// </summary>
        private int checkConditionForSummout2330(string newc, string nname2)
        {
            int sumout = 0;
            switch (newc)
            {
                case "I":
                    sumout = 15;
                    break;
                case "E":
                    if (nname2 == "EE")
                        sumout = 15;
                    else
                        sumout = 17;
                    break;
                case "U":
                    sumout = 16;
                    break;
                case "O":
                    if (nname2 == "OO")
                        sumout = 16;
                    else
                        sumout = 18;
                    break;
                default:
                    if (nname2 == "AI")
                        sumout = 17;
                    else if (nname2 == "AU")
                        sumout = 18;
                    else
                        sumout = 14;
                    break;
            }
            return sumout;
        }
        /// <summary>
        /// Fixed position 103, which becomes 102: nakshatra 26 and rasi 12.
        /// </summary>
        private int checkConditionForSummout2340()
        {
            return 103;
        }

        /// <summary>
        /// For "YASH", newc "A" with nname2 "AS" gives 70, which becomes 69: nakshatra 18 and rasi
        /// 8.
        /// </summary>
        private int checkConditionForSummout2350(string newc, string nname2)
        {
            int sumout = 0;
            switch (newc)
            {
                case "I":
                    sumout = 71;
                    break;
                case "E":
                    if (nname2 == "EE")
                        sumout = 71;
                    else
                        sumout = 73;
                    break;
                case "U":
                    sumout = 72;
                    break;
                case "O":
                    if (nname2 == "OO")
                        sumout = 72;
                    else
                        sumout = 74;
                    break;
                default:
                    if (nname2 == "AI")
                        sumout = 73;
                    else if (nname2 == "AU")
                        sumout = 74;
                    else
                        sumout = 70;
                    break;
            }
            return sumout;
        }
        /// <summary>
        /// For "ZOYA", newc "O" goes to the default, and nname2 "OY" is not "EE", so the result is
        /// 83, which becomes 82: nakshatra 21 and rasi 10.
        /// </summary>
        private int checkConditionForSummout2360(string newc, string nname2)
        {
            int sumout = 0;
            switch (newc)
            {
                case "H":
                    sumout = 103;
                    break;
                case "I":
                    sumout = 84;
                    break;
                default:
                    if (nname2 == "EE")
                        sumout = 84;
                    else
                        sumout = 83;
                    break;
            }
            return sumout;
        }
        /// <summary>
        /// The caller upper-cases the name, so no letter reaches this key and only a first '['
        /// does. 24 becomes 23: nakshatra 6 and rasi 3.
        /// </summary>
        private int checkConditionForSummout2370()
        {
            return 24;
        }
        /// <summary>
        /// Reached only from a first character '\'. newc "I" gives 100, which becomes 99: nakshatra
        /// 25 and rasi 12.
        /// </summary>
        private int checkConditionForSummout2380(string newc, string nname2)
        {
            int sumout = 0;
            switch (newc)
            {
                case "H":
                    sumout = 78;
                    break;
                case "I":
                    sumout = 100;
                    break;
                case "U":
                    sumout = 101;
                    break;
                case "E":
                    if (nname2 == "EE")
                        sumout = 100;
                    else
                        sumout = 105;
                    break;
                case "O":
                    if (nname2 == "OO")
                        sumout = 101;
                    else
                        sumout = 106;
                    break;
                default:
                    if (nname2 == "AI")
                        sumout = 105;
                    else if (nname2 == "AU")
                        sumout = 106;
                    else
                        sumout = 96;
                    break;
            }
            return sumout;
        }
        /// <summary>
        /// Reached only from a first character ']'. 51 becomes 50: nakshatra 13 and rasi 6.
        /// </summary>
        private int checkConditionForSummout2390(string newc, string nname2)
        {
            return 51;
        }
        /// <summary>
        /// Reached only from a first character '^', since ToUpper turned any s into S. 50 becomes
        /// 49: nakshatra 13 and rasi 6.
        /// </summary>
        private int checkConditionForSummout2400(string newc, string nname2)
        {
            return 50;
        }
        /// <summary>
        /// Reached only from a first character '_'. newc "I" gives 61, which becomes 60: nakshatra
        /// 16 and rasi 7.
        /// </summary>
        private int checkConditionForSummout2410(string newc, string nname2)
        {
            int sumout = 0;
            switch (newc)
            {
                case "H":
                    sumout = 102;
                    break;
                case "I":
                    sumout = 61;
                    break;
                case "U":
                    sumout = 62;
                    break;
                case "E":
                    if (nname2 == "EE")
                        sumout = 61;
                    else
                        sumout = 63;
                    break;
                case "O":
                    if (nname2 == "OO")
                        sumout = 62;
                    else
                        sumout = 64;
                    break;
                default:
                    if (nname2 == "AI")
                        sumout = 63;
                    else if (nname2 == "AU")
                        sumout = 64;
                    else
                        sumout = 60;
                    break;
            }
            return sumout;
        }
        /// <summary>
        /// Reached only from a first character '`'. 104 becomes 103: nakshatra 26 and rasi 12.
        /// </summary>
        private int checkConditionForSummout2420(string newc, string nname2)
        {
            return 104;
        }

        /// <summary>
        /// Same shape as DependencyObject.SetValue, so the progress bar's setter can pass through
        /// Dispatcher.Invoke.
        /// </summary>
        private delegate void SetValueDelegate(DependencyProperty property, object value);
    }
}

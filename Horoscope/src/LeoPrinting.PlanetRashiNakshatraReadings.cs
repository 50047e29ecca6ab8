/*
 * Prints the two-person prediction sections of a report onto printed pages: planet readings, rashi
 * readings, a nakshatra table header, nakshatra readings with their shlokas, and nakshatra
 * readings paired with rashi and planet shlokas. Each print method first records CurrentKey in
 * RenderedKeys and returns early when TryPrintEditedPrediction reports that it handled the
 * section. Otherwise it builds one justified PredictionBlock and loops over the male set and then
 * the female set. For each person it points the shared DallaRa.GlobalFunction.ActiveSet at that
 * set, asks a DallaRa call to fill the shared gPredictionText, splits that text on CRLF and feeds
 * it line by line through AppendFittedLine and FinishPageAndStart so long text flows onto new
 * pages. Because ActiveSet and gPredictionText are global, each fetch must be read back before the
 * next call overwrites it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting
    {
        //=============================================================================================================
        // Method    : PrintPlanetReadings
        // Xtics     :   <left, right, top, bottom, width, height> = PRINTER ARGUMENT DETAILS
        //=============================================================================================================
        private void PrintPlanetReadings(double left, double right, double top, double bottom, double width, double height)
        {
            // Records the section key before any early return, so the key is listed even when an
            // edited prediction is printed in place of the generated text.
            if (RenderedKeys.Contains(CurrentKey) == false)
            {
                RenderedKeys.Add(CurrentKey);
            }
            // A true result means an edited text was printed for this section; the generated
            // reading below is then skipped entirely.
            if (TryPrintEditedPrediction(left, right, top, bottom, width, height) != false)
            {
                return;
            }
            // Column layout is set up before PredictionBlock is sized, because the block takes its
            // width from ContentPanel.Width.
            SetupColumnLayout(left, right, top, bottom, width, height);
            int consumed = 0;
            // One Prediction instance serves both people; which person it reads is decided by
            // ActiveSet, not by the instance.
            Prediction prediction = new Prediction();

            // SectionStack and PredictionBlock are shared fields, so FinishPageAndStart and the
            // fitting helpers work on the same objects that are attached to the page at the end of
            // this method.
            SectionStack = new System.Windows.Controls.StackPanel();
            PredictionBlock = new System.Windows.Controls.TextBlock();
            // Block height is fixed to BlockHeight2, the same height passed to AppendFittedLine
            // when measuring, so measured and drawn areas agree.
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            PredictionBlock.FontFamily = Fonts.TextFamily11;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = ToFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = ToFontStyle(Fonts.TextStyle11);
            TextBlock spacer = new TextBlock();
            string line = "";

            // Clears the running measurement before any text is fitted, so the first line starts
            // at the top of the fresh block.
            ResetMeasure();

            string fitted;
            string readingKey = "";
            string previousText = "";
            string[] lines;
            byte house = 0;
            // Person 0 reads the male set and person 1 the female set; both sections go into the
            // same PredictionBlock, one after the other.
            for (int person = 0; person < 2; person++)
            {
                previousText = "";
                if (person == 0)
                {
                    // ActiveSet is cleared and then assigned; all DallaRa calls below read
                    // whichever set is active at the time they run.
                    DallaRa.GlobalFunction.ActiveSet = null;
                    DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
                }
                else
                {
                    DallaRa.GlobalFunction.ActiveSet = null;
                    DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
                }

                // Reading group 3 with MonthOffset2 as the selector; the code below reads the
                // result from gPredictionText.
                prediction.GetReading(3, (byte)MonthOffset2, ChartType);
                line = DallaRa.GlobalFunction.ActiveSet.Name;
                // For selectors above 2 only the GetReading text is used, so its trailing CRLF
                // pairs are stripped here; for 0 to 2 it is kept untrimmed as the lead-in to the
                // Sun, Moon or Mars reading.
                if (MonthOffset2 > 2)
                {
                    while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                    }
                }
                // Selectors 0, 1 and 2 each save the GetReading text in previousText and then
                // fetch an extra house-based reading that overwrites gPredictionText.
                if (MonthOffset2 == 0) //sun
                {
                    previousText = DallaRa.GlobalFunction.gPredictionText;

                    readingKey = "Sun_Reading";
                    // House is the sign distance of Rasi[1] from Rasi[0], counted from 1. Taking a
                    // floor remainder, Rasi[1]=2 and Rasi[0]=10 give -8, which wraps to 4, so
                    // house is 5; equal signs give house 1.
                    house = (byte)(CalculationHelpers.FloorRemainderFloat(DallaRa.GlobalFunction.ActiveSet.Rasi[1] - DallaRa.GlobalFunction.ActiveSet.Rasi[0], 12f) + 1f);

                    DallaRa.GlobalFunction.GetSunMoonMarsPrediction(readingKey, house, 1, ChartType);

                    // Two CRLF pairs put an empty line between the saved GetReading text and the
                    // house reading when the two are joined below.
                    DallaRa.GlobalFunction.gPredictionText = "\r\n\r\n" + DallaRa.GlobalFunction.gPredictionText;
                }
                else if (MonthOffset2 == 1) //moon
                {
                    previousText = DallaRa.GlobalFunction.gPredictionText;

                    readingKey = "Moon_Reading";
                    house = (byte)(CalculationHelpers.FloorRemainderFloat(DallaRa.GlobalFunction.ActiveSet.Rasi[2] - DallaRa.GlobalFunction.ActiveSet.Rasi[0], 12f) + 1f);

                    DallaRa.GlobalFunction.GetSunMoonMarsPrediction(readingKey, house, 1, ChartType);

                    DallaRa.GlobalFunction.gPredictionText = "\r\n\r\n" + DallaRa.GlobalFunction.gPredictionText;
                }
                else if (MonthOffset2 == 2) //mars
                {
                    previousText = DallaRa.GlobalFunction.gPredictionText;

                    readingKey = "Mars_Reading";
                    house = (byte)(CalculationHelpers.FloorRemainderFloat(DallaRa.GlobalFunction.ActiveSet.Rasi[3] - DallaRa.GlobalFunction.ActiveSet.Rasi[0], 12f) + 1f);

                    DallaRa.GlobalFunction.GetSunMoonMarsPrediction(readingKey, house, 1, ChartType);

                    DallaRa.GlobalFunction.gPredictionText = "\r\n\r\n" + DallaRa.GlobalFunction.gPredictionText;
                }

                // Trailing CRLF pairs are removed so the split below does not end in empty lines
                // that would add blank space after the text.
                while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                }

                // The person's name was already copied into line, so ActiveSet can be released
                // before printing starts.
                DallaRa.GlobalFunction.ActiveSet = null;
                // Joins the saved GetReading text with the house reading; when MonthOffset2 is
                // above 2, previousText is empty and gPredictionText is left as it was.
                previousText += DallaRa.GlobalFunction.gPredictionText;
                DallaRa.GlobalFunction.gPredictionText = previousText;

                // PredictionFontFamily 1 or 2 chooses the font used by AddWrappedText; any other
                // value keeps the PredictionFont already set.
                ThemePalette fontScheme = GlobalState.LoadFontSchemeWithCount();
                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                {
                    PredictionFont = fontScheme.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                {
                    PredictionFont = fontScheme.TextFamily16;
                }
                // Prints the person's name as a centered section heading before that person's
                // text.
                AddCenteredSection(line, width * ScaleX, Fonts.TextFamily25, left, top, width, height);

                string text = DallaRa.GlobalFunction.gPredictionText;
                int index;
                string[] separators = new string[] { "\r\n" };

                // StringSplitOptions.None keeps empty entries, so blank lines inside the text stay
                // as separate entries.
                lines = text.Split(separators, StringSplitOptions.None);
                for (index = 0; index < lines.Length; index++)
                {
                    line = lines[index];

                    // Empty lines are skipped unless OverflowState is non-zero, so blank lines are
                    // only carried while a fitting overflow is in progress.
                    if (OverflowState != 0 || lines[index] != "")
                    {
                        // Empty lines that are kept are counted in EmptyLineCount, which is shared
                        // with the layout code.
                        if (line.Length == 0)
                            EmptyLineCount++;

                        do
                        {
                            if (line.Length > 0)
                            {
                                // The line is measured with a CRLF added, against the scaled width
                                // and BlockHeight2; OverflowState is updated by reference and the
                                // last argument here is lines.Length + 9.
                                AppendFittedLine(width * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fitted, ref OverflowState, lines.Length + 9);
                            }
                            else
                                fitted = "";

                            // Adds the fitted part to PredictionBlock and returns how many
                            // characters of line it used. When nothing fits, fitted is empty and
                            // the count can be 0.
                            consumed = TextLayout.AddWrappedText(fitted, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                            // Whatever AddWrappedText did not use stays in line and is printed on
                            // the next page on the next pass.
                            line = line.Substring(consumed);

                            // Stops once the line is used up, unless OverflowState is 100 and more
                            // lines follow. In that case FinishPageAndStart still runs, and the
                            // do-while then ends because line is empty, so the following line
                            // starts on a new page.
                            if (line.Length <= 0 && (OverflowState != 100 || index >= lines.Length - 1))
                                break;

                            // Ends the current page and opens another at the same left and top,
                            // passing 0 for right and bottom.
                            FinishPageAndStart(left, 0d, top, 0d, width, height);
                        } while (line.Length > 0);
                    }
                }

                // Counts the gap after each person's section as an empty line.
                EmptyLineCount++;

                fitted = "";
                // The spacer is an empty TextBlock with a 6-point scaled font and half the scaled
                // line height, giving a small gap between the two people's sections.
                spacer = new System.Windows.Controls.TextBlock();
                spacer.FontSize = 6d * FontScale;
                spacer.Text = fitted;
                spacer.LineHeight = LineSpacing * FontScale / 2d;
                spacer.Width = ContentPanel.Width;

                // Adding a TextBlock to Inlines wraps it in an InlineUIContainer, so it sits
                // inline after that person's text.
                PredictionBlock.Inlines.Add(spacer);
            }

            // The finished block is attached only after both people are printed: block into
            // SectionStack, stack into ContentPanel, panel onto Page.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }

        //=============================================================================================================
        // Method    : PrintRashiReadings
        // Xtics     :   <left, right, top, bottom, width, height> = PRINTER ARGUMENT DETAILS
        //=============================================================================================================
        private void PrintRashiReadings(double left, double right, double top, double bottom, double width, double height)
        {
            // Same key bookkeeping as the planet readings: recorded before any early return.
            if (RenderedKeys.Contains(CurrentKey) == false)
            {
                RenderedKeys.Add(CurrentKey);
            }

            // An edited prediction, when present, replaces the generated rashi readings.
            if (TryPrintEditedPrediction(left, right, top, bottom, width, height) != false)
            {
                return;
            }

            // Here the measurement is reset before the column layout is set up, the reverse of the
            // planet-reading order.
            ResetMeasure();
            SetupColumnLayout(left, right, top, bottom, width, height);
            int consumed = 0;
            Prediction prediction = new Prediction();
            string[] lines = null;
            string line = "";

            SectionStack = new System.Windows.Controls.StackPanel();
            PredictionBlock = new System.Windows.Controls.TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = System.Windows.TextAlignment.Justify;
            PredictionBlock.FontWeight = ToFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = ToFontStyle(Fonts.TextStyle11);
            string fitted;
            TextBlock spacer = new TextBlock();

            for (int person = 0; person < 2; person++)
            {
                if (person == 0)
                {
                    DallaRa.GlobalFunction.ActiveSet = null;
                    DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
                }
                else
                {
                    DallaRa.GlobalFunction.ActiveSet = null;
                    DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
                }

                // Reading group 2 with MonthOffset2 as selector; the text comes back in
                // gPredictionText.
                prediction.GetReading(2, (byte)MonthOffset2, ChartType);

                while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                }
                // The name is read before ActiveSet is cleared on the next line; reading it after
                // that would fail on a null set.
                line = DallaRa.GlobalFunction.ActiveSet.Name;

                // Nothing below reads ActiveSet, so it is released before printing begins.
                DallaRa.GlobalFunction.ActiveSet = null;

                ThemePalette fontScheme = GlobalState.LoadFontSchemeWithCount();
                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                {
                    PredictionFont = fontScheme.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                {
                    PredictionFont = fontScheme.TextFamily16;
                }
                // The person's name is printed with AddSectionHeading, not AddCenteredSection as
                // in the planet readings.
                AddSectionHeading(line, width * ScaleX, Fonts.TextFamily25, left, top, width, height);

                string text = DallaRa.GlobalFunction.gPredictionText;
                string[] separators = new string[] { "\r\n" };

                // Empty entries are kept, and empty lines are handled by the OverflowState check
                // below, as in the planet readings.
                lines = text.Split(separators, StringSplitOptions.None);
                for (int index = 0; index < lines.Length; index++)
                {
                    line = lines[index];

                    // As above, blank lines are only printed while OverflowState is non-zero.
                    if (OverflowState != 0 || lines[index] != "")
                    {
                        if (line.Length == 0)
                            EmptyLineCount++;

                        do
                        {
                            if (line.Length > 0)
                            {
                                // The last argument here is lines.Length, without the + 9 used in
                                // the planet readings.
                                AppendFittedLine(width * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fitted, ref OverflowState, lines.Length);
                            }
                            else
                                fitted = "";

                            consumed = TextLayout.AddWrappedText(fitted, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                            line = line.Substring(consumed);

                            // Same exit rule as in the planet readings: finish when the line is
                            // used up, except under OverflowState 100 with lines still to come,
                            // which forces one page break.
                            if (line.Length <= 0 && (OverflowState != 100 || index >= lines.Length - 1))
                                break;

                            // A new page is started whenever text remains or a forced break is
                            // pending.
                            FinishPageAndStart(left, 0d, top, 0d, width, height);
                        } while (line.Length > 0);
                    }
                }

                EmptyLineCount++;

                fitted = "";
                // Half-line spacer that separates the male and female sections.
                spacer = new System.Windows.Controls.TextBlock();
                spacer.FontSize = 6d * FontScale;
                spacer.Text = fitted;
                spacer.LineHeight = LineSpacing * FontScale / 2d;
                spacer.Width = ContentPanel.Width;

                PredictionBlock.Inlines.Add(spacer);
            }

            // Attaches the block, stack and panel to the page once both people are done.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }

        //=============================================================================================================
        // Method    : PrintNakshatraTable
        // Xtics     :   <left, right, top, bottom, width, height> = PRINTER ARGUMENT DETAILS
        //=============================================================================================================
        private void PrintNakshatraTable(double left, double right, double top, double bottom, double width, double height)
        {
            // Fetches the header text for the nakshatra table from DallaRa for the current
            // ChartType; the result is returned, not read from gPredictionText.
            string header = DallaRa.GlobalFunction.GetTable_Header("Nakshatra_Reading", ChartType, 1);

            ThemePalette fontScheme;
            fontScheme = GlobalState.LoadFontSchemeWithCount();

            // The header is drawn centered in the given area with font family 09 of the freshly
            // loaded scheme.
            AddCenteredText(fontScheme.TextFamily09, header, left, right, top, bottom, width, height);
        }

        //=============================================================================================================
        // Method    : PrintNakshatraReadings
        // Xtics     :   <left, right, top, bottom, width, height> = PRINTER ARGUMENT DETAILS
        //=============================================================================================================
        private void PrintNakshatraReadings(double left, double right, double top, double bottom, double width, double height)
        {
            // Same key bookkeeping and edited-text check as the other reading methods.
            if (RenderedKeys.Contains(CurrentKey) == false)
            {
                RenderedKeys.Add(CurrentKey);
            }

            // When an edited text is printed, CallAvakhadaCalc and every reading below are
            // skipped.
            if (TryPrintEditedPrediction(left, right, top, bottom, width, height) != false)
            {
                return;
            }

            SetupColumnLayout(left, right, top, bottom, width, height);
            int consumed = 0;
            byte[] maleDetails, femaleDetails;
            Teva teva = new Teva();

            // Both detail arrays are computed up front, each with its own set active, so the loop
            // below can use either person's values without recomputing.
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
            // maleDetails is filled for the male set; entries 4 and 5 are passed to the nakshatra
            // readings below.
            teva.CallAvakhadaCalc(out maleDetails);

            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
            teva.CallAvakhadaCalc(out femaleDetails);

            // ActiveSet is cleared between the detail calculation and printing; the person loop
            // sets it again.
            DallaRa.GlobalFunction.ActiveSet = null;
            string readingKey = "Nakshatra_Reading";

            // Five reading types, 1 to 5, printed in this order for each person.
            int[] readingTypes = new int[] { 1, 2, 3, 4, 5 };
            // Separate shloka counters start at 1 for each person and go up once per reading type,
            // so type 1 pairs with shloka 1, up to type 5 with shloka 5.
            int maleShlokaIndex = 1;
            int femaleShlokaIndex = 1;
            int readingLength = 0;
            TextBlock row;
            row = new System.Windows.Controls.TextBlock();
            string line = "";
            string fitted = "";
            ResetMeasure();
            string[] lines;

            SectionStack = new System.Windows.Controls.StackPanel();
            PredictionBlock = new System.Windows.Controls.TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            PredictionBlock.FontFamily = Fonts.TextFamily11;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = ToFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = ToFontStyle(Fonts.TextStyle11);
            for (int person = 0; person < 2; person++)
            {
                if (person == 0)
                {
                    DallaRa.GlobalFunction.ActiveSet = null;
                    DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
                }
                else
                {
                    DallaRa.GlobalFunction.ActiveSet = null;
                    DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
                }
                // Unlike the planet and rashi methods, ActiveSet stays set while this person's
                // readings are printed.
                line = DallaRa.GlobalFunction.ActiveSet.Name;
                AddCenteredSection(line, width * ScaleX, Fonts.TextFamily25, left, top, width, height);

                for (int typeIndex = 0; typeIndex < readingTypes.Length; typeIndex++)
                {
                    readingKey = "Nakshatra_Reading";

                    if (person == 0)
                    {
                        // Takes detail entry 4 plus 1, entry 5 and the reading type, each cast to
                        // ushort; the text is read from gPredictionText.
                        DallaRa.GlobalFunction.GetNakshatraPrediction(readingKey, (ushort)(maleDetails[4] + 1), (ushort)maleDetails[5], (ushort)System.Convert.ToByte(readingTypes[typeIndex]), ChartType);
                    }
                    else
                    {
                        DallaRa.GlobalFunction.GetNakshatraPrediction(readingKey, (ushort)(femaleDetails[4] + 1), (ushort)femaleDetails[5], (ushort)System.Convert.ToByte(readingTypes[typeIndex]), ChartType);
                    }
                    // The length is saved before trimming, and it also decides below whether the
                    // paired shloka is printed.
                    readingLength = DallaRa.GlobalFunction.gPredictionText.Length;

                    ThemePalette fontScheme = GlobalState.LoadFontSchemeWithCount();
                    if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                    {
                        PredictionFont = fontScheme.TextFamily11;
                    }
                    else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                    {
                        PredictionFont = fontScheme.TextFamily16;
                    }
                    // Trailing CRLF pairs are trimmed before the length check and split.
                    while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                    }
                    // Readings shorter than 5 characters after trimming are not printed, and no
                    // spacer is added for them.
                    if (DallaRa.GlobalFunction.gPredictionText.Length >= 5)
                    {
                        string text = DallaRa.GlobalFunction.gPredictionText;
                        string[] separators = new string[] { "\r\n" };

                        lines = text.Split(separators, StringSplitOptions.None);
                        for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
                        {
                            line = lines[lineIndex];

                            if (OverflowState != 0 || lines[lineIndex] != "")
                            {
                                if (line.Length == 0)
                                    EmptyLineCount++;

                                do
                                {
                                    if (line.Length > 0)
                                    {
                                        // Measured like the rashi text, with lines.Length as the
                                        // last argument.
                                        AppendFittedLine(width * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fitted, ref OverflowState, lines.Length);
                                    }
                                    else
                                        fitted = "";

                                    consumed = TextLayout.AddWrappedText(fitted, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                                    line = line.Substring(consumed);

                                    // Same exit rule as the other reading loops: OverflowState 100
                                    // with lines still to come forces one page break.
                                    if (line.Length <= 0 && (OverflowState != 100 || lineIndex >= lines.Length - 1))
                                        break;

                                    FinishPageAndStart(left, 0d, top, 0d, width, height);

                                    // After every page change ActiveSet is set again to this
                                    // person's set, so it is the same after FinishPageAndStart as
                                    // before.
                                    if (person == 0)
                                    {
                                        DallaRa.GlobalFunction.ActiveSet = null;
                                        DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
                                    }
                                    else
                                    {
                                        DallaRa.GlobalFunction.ActiveSet = null;
                                        DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
                                    }
                                } while (line.Length > 0);
                            }
                        }

                        // Counts and adds a half-line gap after each printed reading.
                        EmptyLineCount++;

                        fitted = "";
                        // Reuses the row variable for the spacer; a new TextBlock is made each
                        // time, since one element cannot sit in two places.
                        row = new System.Windows.Controls.TextBlock();
                        row.FontSize = 6d * FontScale;
                        row.Text = fitted;
                        row.LineHeight = LineSpacing * FontScale / 2d;
                        row.Width = ContentPanel.Width;

                        PredictionBlock.Inlines.Add(row);
                    }

                    // The shloka is fetched after the reading, which replaces the reading text in
                    // gPredictionText.
                    readingKey = "Shlokas_on_Nakshatra";
                    if (person == 0)
                    {
                        // Uses the same entry 4 plus 1 as the reading and this person's shloka
                        // counter, then moves the counter on.
                        DallaRa.GlobalFunction.GetShlokas(readingKey, (ushort)(maleDetails[4] + 1), (ushort)maleShlokaIndex, ChartType);

                        maleShlokaIndex++;
                    }
                    else
                    {
                        DallaRa.GlobalFunction.GetShlokas(readingKey, (ushort)(femaleDetails[4] + 1), (ushort)femaleShlokaIndex, ChartType);

                        femaleShlokaIndex++;
                    }
                    // The shloka is dropped when either the reading (length before trimming) or
                    // the shloka is shorter than 5 characters, so a shloka is only printed after a
                    // reading of at least that length.
                    if (readingLength < 5 || DallaRa.GlobalFunction.gPredictionText.Length < 5)
                    {
                        DallaRa.GlobalFunction.gPredictionText = "";
                    }
                    else
                    {
                        // Trailing CRLF pairs are removed so the shloka ends without empty rows.
                        while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                        {
                            DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                        }

                        string shlokaText = DallaRa.GlobalFunction.gPredictionText;

                        string[] shlokaSeparators = new string[] { "\r\n" };

                        lines = shlokaText.Split(shlokaSeparators, StringSplitOptions.None);
                        for (int shlokaIndex = 0; shlokaIndex < lines.Length; shlokaIndex++)
                        {
                            // Every shloka line is indented by two tabs.
                            line = "\t\t" + lines[shlokaIndex];
                            // A last line under 15 characters gets four tabs, pushing it further
                            // right; for example a 10-character closing line is printed after four
                            // tabs instead of two.
                            if (shlokaIndex == lines.Length - 1 && lines[shlokaIndex].Length < 15)
                            {
                                line = "\t\t\t\t" + lines[shlokaIndex];
                            }
                            // The check uses the raw split entry, because line always holds at
                            // least the tab prefix.
                            if (OverflowState != 0 || lines[shlokaIndex] != "")
                            {
                                do
                                {
                                    if (line.Length > 0)
                                    {
                                        AppendFittedLine(width * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fitted, ref OverflowState, lines.Length + 9);
                                    }
                                    else
                                        fitted = "";

                                    // The trailing CRLF added for measuring is removed, so each
                                    // row shows only its text.
                                    while (fitted.EndsWith("\r\n"))
                                    {
                                        fitted = fitted.Substring(0, fitted.Length - 2);
                                    }

                                    // Each shloka piece gets its own left-aligned TextBlock in
                                    // heading size, font family 12 and colour 30, set apart from
                                    // the justified reading text.
                                    row = new System.Windows.Controls.TextBlock();
                                    row.Width = ContentPanel.Width;
                                    row.FontSize = HeadingFontSize;
                                    row.FontFamily = Fonts.TextFamily12;
                                    row.FontWeight = ToFontWeight(Fonts.TextStyle12);
                                    row.FontStyle = ToFontStyle(Fonts.TextStyle12);
                                    row.LineHeight = LineSpacing * FontScale;
                                    row.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                    row.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor30);
                                    row.Text = fitted;
                                    row.TextAlignment = System.Windows.TextAlignment.Left;

                                    PredictionBlock.Inlines.Add(row);
                                    // Consumption is the trimmed fitted length. For "\t\tabc" (5
                                    // characters) measured as "\t\tabc\r\n", a fully fitting
                                    // result trims back to 5, consumed is 5, line becomes empty
                                    // and the loop breaks.
                                    consumed = fitted.Length;
                                    line = line.Substring(consumed);
                                    // Same exit rule as the reading lines: stop when used up
                                    // unless a forced break under OverflowState 100 is pending.
                                    if (line.Length <= 0 && (OverflowState != 100 || shlokaIndex >= lines.Length - 1))
                                        break;

                                    FinishPageAndStart(left, 0d, top, 0d, width, height);

                                    if (person == 0)
                                    {
                                        DallaRa.GlobalFunction.ActiveSet = null;
                                        DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
                                    }
                                    else
                                    {
                                        DallaRa.GlobalFunction.ActiveSet = null;
                                        DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
                                    }
                                } while (line.Length > 0);
                            }
                        }

                        EmptyLineCount++;

                        fitted = "";
                        // A half-line spacer follows each printed shloka as well.
                        row = new System.Windows.Controls.TextBlock();
                        row.FontSize = 6d * FontScale;
                        row.Text = fitted;
                        row.LineHeight = LineSpacing * FontScale / 2d;
                        row.Width = ContentPanel.Width;

                        PredictionBlock.Inlines.Add(row);
                    }
                }
            }

            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }

        //=============================================================================================================
        // Method    : PrintNakshatraShlokas
        // Xtics     :   <left, right, top, bottom, width, height> = PRINTER ARGUMENT DETAILS
        //=============================================================================================================
        private void PrintNakshatraShlokas(double left, double right, double top, double bottom, double width, double height)
        {
            // Same key bookkeeping and edited-text check as the nakshatra readings.
            if (RenderedKeys.Contains(CurrentKey) == false)
            {
                RenderedKeys.Add(CurrentKey);
            }

            if (TryPrintEditedPrediction(left, right, top, bottom, width, height) != false)
            {
                return;
            }

            // Layout is set first; the detail arrays are then computed for both people as in
            // PrintNakshatraReadings.
            SetupColumnLayout(left, right, top, bottom, width, height);
            int consumed = 0;
            byte[] maleDetails, femaleDetails;
            Teva teva = new Teva();

            // maleDetails is computed with the male set active; entries 2, 3, 4 and 5 are used
            // below.
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
            teva.CallAvakhadaCalc(out maleDetails);

            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
            teva.CallAvakhadaCalc(out femaleDetails);

            DallaRa.GlobalFunction.ActiveSet = null;
            string readingKey = "Nakshatra_Reading";

            // Eight reading types: 6 to 12, then 17.
            int[] readingTypes = new int[] { 6, 7, 8, 9, 10, 11, 12, 17 };
            // Each person has a group counter and an index counter; group 0 gives rashi shlokas
            // and group 1 planet shlokas.
            int maleShlokaGroup = 0;
            int maleShlokaIndex = 1;
            int femaleShlokaGroup = 0;
            int femaleShlokaIndex = 1;
            int readingLength = 0;
            TextBlock row;
            row = new System.Windows.Controls.TextBlock();
            string line = "";
            string fitted = "";
            ResetMeasure();
            string[] lines;

            SectionStack = new System.Windows.Controls.StackPanel();
            PredictionBlock = new System.Windows.Controls.TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            PredictionBlock.FontFamily = Fonts.TextFamily11;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = ToFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = ToFontStyle(Fonts.TextStyle11);
            for (int person = 0; person < 2; person++)
            {
                if (person == 0)
                {
                    DallaRa.GlobalFunction.ActiveSet = null;
                    DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
                }
                else
                {
                    DallaRa.GlobalFunction.ActiveSet = null;
                    DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
                }

                line = DallaRa.GlobalFunction.ActiveSet.Name;
                AddCenteredSection(line, width * ScaleX, Fonts.TextFamily25, left, top, width, height);

                for (int typeIndex = 0; typeIndex < readingTypes.Length; typeIndex++)
                {
                    readingKey = "Nakshatra_Reading";

                    if (person == 0)
                    {
                        // The reading call is the same as in PrintNakshatraReadings, only with the
                        // later types.
                        DallaRa.GlobalFunction.GetNakshatraPrediction(readingKey, (ushort)(maleDetails[4] + 1), (ushort)maleDetails[5], (ushort)System.Convert.ToByte(readingTypes[typeIndex]), ChartType);
                    }
                    else
                    {
                        DallaRa.GlobalFunction.GetNakshatraPrediction(readingKey, (ushort)(femaleDetails[4] + 1), (ushort)femaleDetails[5], (ushort)System.Convert.ToByte(readingTypes[typeIndex]), ChartType);
                    }
                    // The length before trimming again gates whether the shloka that follows is
                    // printed.
                    readingLength = DallaRa.GlobalFunction.gPredictionText.Length;

                    ThemePalette fontScheme = GlobalState.LoadFontSchemeWithCount();
                    if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                    {
                        PredictionFont = fontScheme.TextFamily11;
                    }
                    else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                    {
                        PredictionFont = fontScheme.TextFamily16;
                    }
                    while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                    }
                    // Readings under 5 characters after trimming are skipped, with no spacer.
                    if (DallaRa.GlobalFunction.gPredictionText.Length >= 5)
                    {
                        string text = DallaRa.GlobalFunction.gPredictionText;
                        string[] separators = new string[] { "\r\n" };

                        lines = text.Split(separators, StringSplitOptions.None);
                        for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
                        {
                            line = lines[lineIndex];

                            if (OverflowState != 0 || lines[lineIndex] != "")
                            {
                                if (line.Length == 0)
                                    EmptyLineCount++;

                                do
                                {
                                    if (line.Length > 0)
                                    {
                                        AppendFittedLine(width * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fitted, ref OverflowState, lines.Length);
                                    }
                                    else
                                        fitted = "";

                                    consumed = TextLayout.AddWrappedText(fitted, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);

                                    line = line.Substring(consumed);

                                    if (line.Length <= 0 && (OverflowState != 100 || lineIndex >= lines.Length - 1))
                                        break;

                                    FinishPageAndStart(left, 0d, top, 0d, width, height);

                                    // ActiveSet is set back to the current person after each page
                                    // change, as in the nakshatra readings.
                                    if (person == 0)
                                    {
                                        DallaRa.GlobalFunction.ActiveSet = null;
                                        DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
                                    }
                                    else
                                    {
                                        DallaRa.GlobalFunction.ActiveSet = null;
                                        DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
                                    }
                                } while (line.Length > 0);
                            }
                        }

                        EmptyLineCount++;

                        fitted = "";
                        row = new System.Windows.Controls.TextBlock();
                        row.FontSize = 6d * FontScale;
                        row.Text = fitted;
                        row.LineHeight = LineSpacing * FontScale / 2d;
                        row.Width = ContentPanel.Width;

                        PredictionBlock.Inlines.Add(row);
                    }

                    // Chooses which shloka goes with the current reading type, based on this
                    // person's group counter.
                    if (person == 0)
                    {
                        // Group 0 fetches rashi shlokas using detail entry 2 plus 1.
                        if (maleShlokaGroup == 0)
                        {
                            readingKey = "Shlokas_on_Rashi";
                            DallaRa.GlobalFunction.GetShlokas(readingKey, (ushort)(maleDetails[2] + 1), (ushort)maleShlokaIndex, ChartType);

                            maleShlokaIndex++;

                            // After the seventh rashi shloka the group moves on and the index
                            // restarts at 1. Traced over the eight types, types 6 to 12 get rashi
                            // shlokas 1 to 7 and type 17 gets planet shloka 1.
                            if (maleShlokaIndex > 7)
                            {
                                maleShlokaGroup++;
                                maleShlokaIndex = 1;
                            }
                        }
                        else if (maleShlokaGroup == 1)
                        {
                            // Group 1 fetches a planet shloka using detail entry 3 as is, without
                            // the plus 1 used for the rashi number.
                            readingKey = "Shlokas_on_Planet";
                            DallaRa.GlobalFunction.GetShlokas(readingKey, (ushort)maleDetails[3], (ushort)maleShlokaIndex, ChartType);

                            maleShlokaIndex++;

                            // Only one planet shloka is taken; the index goes from 1 to 2, which
                            // moves the group on to 2.
                            if (maleShlokaIndex > 1)
                            {
                                maleShlokaGroup++;
                                maleShlokaIndex = 1;
                            }
                        }
                    }
                    else if (femaleShlokaGroup == 0)
                    {
                        // The female branch repeats the male grouping with its own counters, which
                        // start again at group 0, index 1.
                        readingKey = "Shlokas_on_Rashi";
                        DallaRa.GlobalFunction.GetShlokas(readingKey, (ushort)(femaleDetails[2] + 1), (ushort)femaleShlokaIndex, ChartType);

                        femaleShlokaIndex++;

                        // As for the male set, seven rashi shlokas are taken before moving to the
                        // planet shloka.
                        if (femaleShlokaIndex > 7)
                        {
                            femaleShlokaGroup++;
                            femaleShlokaIndex = 1;
                        }
                    }
                    else if (femaleShlokaGroup == 1)
                    {
                        // Planet shloka for the female set, again with detail entry 3 not offset.
                        readingKey = "Shlokas_on_Planet";
                        DallaRa.GlobalFunction.GetShlokas(readingKey, (ushort)femaleDetails[3], (ushort)femaleShlokaIndex, ChartType);

                        femaleShlokaIndex++;

                        if (femaleShlokaIndex > 1)
                        {
                            femaleShlokaGroup++;
                            femaleShlokaIndex = 1;
                        }
                    }
                    // As in the nakshatra readings, a short reading or short shloka clears
                    // gPredictionText, and nothing is printed for it.
                    if (readingLength < 5 || DallaRa.GlobalFunction.gPredictionText.Length < 5)
                    {
                        DallaRa.GlobalFunction.gPredictionText = "";
                    }
                    else
                    {
                        while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                        {
                            DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                        }

                        string shlokaText = DallaRa.GlobalFunction.gPredictionText;

                        string[] shlokaSeparators = new string[] { "\r\n" };

                        lines = shlokaText.Split(shlokaSeparators, StringSplitOptions.None);
                        for (int shlokaIndex = 0; shlokaIndex < lines.Length; shlokaIndex++)
                        {
                            // Shloka lines get a two-tab indent, or four tabs for a short last
                            // line, as in PrintNakshatraReadings.
                            line = "\t\t" + lines[shlokaIndex];
                            if (shlokaIndex == lines.Length - 1 && lines[shlokaIndex].Length < 15)
                            {
                                line = "\t\t\t\t" + lines[shlokaIndex];
                            }
                            // The raw entry is tested, because the tab prefix means line is never
                            // empty.
                            if (OverflowState != 0 || lines[shlokaIndex] != "")
                            {
                                do
                                {
                                    if (line.Length > 0)
                                    {
                                        AppendFittedLine(width * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fitted, ref OverflowState, lines.Length + 9);
                                    }
                                    else
                                        fitted = "";

                                    // Trailing CRLF pairs are stripped from the fitted piece
                                    // before it is shown and counted.
                                    while (fitted.EndsWith("\r\n"))
                                    {
                                        fitted = fitted.Substring(0, fitted.Length - 2);
                                    }

                                    row = new System.Windows.Controls.TextBlock();
                                    row.Width = ContentPanel.Width;
                                    row.FontSize = HeadingFontSize;
                                    row.FontFamily = Fonts.TextFamily12;
                                    row.FontWeight = ToFontWeight(Fonts.TextStyle12);
                                    row.FontStyle = ToFontStyle(Fonts.TextStyle12);
                                    row.LineHeight = LineSpacing * FontScale;
                                    row.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                    row.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor30);
                                    row.Text = fitted;
                                    row.TextAlignment = System.Windows.TextAlignment.Left;

                                    PredictionBlock.Inlines.Add(row);
                                    // consumed is the trimmed length, so only the visible
                                    // characters are removed from line and any unfitted rest
                                    // carries to the next page.
                                    consumed = fitted.Length;
                                    line = line.Substring(consumed);
                                    if (line.Length <= 0 && (OverflowState != 100 || shlokaIndex >= lines.Length - 1))
                                        break;

                                    FinishPageAndStart(left, 0d, top, 0d, width, height);

                                    // Keeps ActiveSet on the current person after the page break.
                                    if (person == 0)
                                    {
                                        DallaRa.GlobalFunction.ActiveSet = null;
                                        DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
                                    }
                                    else
                                    {
                                        DallaRa.GlobalFunction.ActiveSet = null;
                                        DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
                                    }
                                } while (line.Length > 0);
                            }
                        }

                        // Adds a half-line spacer after each printed shloka.
                        EmptyLineCount++;

                        fitted = "";
                        row = new System.Windows.Controls.TextBlock();
                        row.FontSize = 6d * FontScale;
                        row.Text = fitted;
                        row.LineHeight = LineSpacing * FontScale / 2d;
                        row.Width = ContentPanel.Width;

                        PredictionBlock.Inlines.Add(row);
                    }
                }
            }

            // Both people's readings and shlokas are now in PredictionBlock; it is attached to the
            // page through SectionStack and ContentPanel.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }
    }
}

/*
 * Prints blocks of prediction text as WPF elements for a paged printout. Each text printer records
 * CurrentKey in RenderedKeys and lets TryPrintEditedPrediction take over if it returns true.
 * Otherwise it sets up a column, fills the global gPredictionText through varshPhal or
 * BuildYogaText, splits that text into lines and feeds each line through AppendFittedLine and
 * TextLayout.AppendText into one justified TextBlock, calling FinishPageAndStart when a line does
 * not fit. The four header printers only fetch a table heading from GetTable_Header and centre it
 * in TextFamily09. All methods share state through fields (PredictionBlock, SectionStack,
 * ContentPanel, Page, OverflowState, EmptyLineCount, PredictionFont) and the global text, so each
 * generator call must come before its text is read, and SetupColumnLayout must come before the
 * block is sized.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Runtime.Versioning;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {






        /// <summary>
        /// Prints notes and readings for index 2 in three passes over one TextBlock. Section 0
        /// takes its text from CallVPReadingNotes(2, ChartType), section 1 adds a centred bold
        /// separator row, and section 2 takes its text from CallVPReading(2, ChartType). Left,
        /// width, scale and margin go to the layout calls and to FinishPageAndStart. Top and height
        /// reach only SetupColumnLayout and TryPrintEditedPrediction.
        /// </summary>
        private void PrintReadingNotesType2(double left, double top, double width, double height, double scale, double margin)
        {
            // line outlives the section loop, and the separator in section 1 is measured from what
            // section 0 left in it. That is always empty: each inner loop ends only with an empty
            // remainder, and skipped entries are empty too.
            string line = "";
            // The key is recorded before the edited-prediction check, so it counts as rendered
            // even when the method returns early below. The Contains test keeps the key from being
            // added twice.
            if (!RenderedKeys.Contains((object)CurrentKey))
            {
                RenderedKeys.Add((object)CurrentKey);
            }

            // A true result ends the method here, so no layout is set up, no generator is called
            // and no element is added to Page by this method.
            if (TryPrintEditedPrediction(left, top, width, height, scale, margin))
            {
                return;
            }

            int consumed = 0;
            // Layout must be set up and the measure reset before PredictionBlock is sized. The
            // block takes BlockHeight2 and the width of ContentPanel from this setup.
            SetupColumnLayout(left, top, width, height, scale, margin);
            ResetMeasure();
            string fittedText;
            string[] lines = null;
            // SectionStack and PredictionBlock are replaced, not reused, so each call starts a
            // fresh block. The block's fixed Height is BlockHeight2, the same height limit passed
            // to every AppendFittedLine call below.
            SectionStack = new System.Windows.Controls.StackPanel();
            PredictionBlock = new System.Windows.Controls.TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
            PredictionBlock.TextAlignment = System.Windows.TextAlignment.Justify;
            // Only weight and style come from TextStyle11. The block gets no font family of its
            // own, because each appended part is given PredictionFont.Source explicitly.
            PredictionBlock.FontWeight = ToFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = ToFontStyle(Fonts.TextStyle11);
            System.Windows.Controls.TextBlock spacer = new System.Windows.Controls.TextBlock();
            // Three fixed sections in order: notes, separator, readings.
            for (byte section = 0; section < 3; section++)
            {
                if (section == 0)
                {
                    // Fills the shared gPredictionText, which the lines below read. It must stay
                    // ahead of the trimming and splitting, and the global is overwritten again in
                    // sections 1 and 2.
                    varshPhal.CallVPReadingNotes(2, ChartType);
                    ThemePalette palette = GlobalState.LoadFontSchemeWithCount();
                    // Only values 1 and 2 switch the font. Any other value leaves PredictionFont
                    // as it was, which can be TextFamily25 left from an earlier separator row.
                    if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                    {
                        PredictionFont = palette.TextFamily11;
                    }
                    else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                    {
                        PredictionFont = palette.TextFamily16;
                    }

                    // Strips every trailing line break so Split yields no empty final entries. For
                    // example, "A\r\nB\r\n\r\n" becomes "A\r\nB", which splits into two lines.
                    // Breaks inside the text are kept.
                    while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                    }

                    string text = DallaRa.GlobalFunction.gPredictionText;
                    string[] separators = new string[1] { "\r\n" };
                    // StringSplitOptions.None keeps blank entries between breaks, so "A\r\n\r\nB"
                    // gives ["A", "", "B"]. An empty text still gives one entry, [""].
                    lines = text.Split(separators, StringSplitOptions.None);
                    for (int i = 0; i < lines.Length; i++)
                    {
                        line = lines[i];
                        // Blank entries are dropped only while OverflowState is 0. Once
                        // OverflowState is non-zero, a blank entry is counted in EmptyLineCount
                        // and goes through the loop with empty fittedText.
                        if (OverflowState != 0 || !(lines[i] == ""))
                        {
                            if (line.Length == 0)
                            {
                                EmptyLineCount++;
                            }

                            // Each pass fits as much of line as the current page allows, cuts off
                            // the part AppendText reports as consumed, and starts a new page for
                            // any rest, so one long line can span several pages.
                            do
                            {
                                if (line.Length > 0)
                                {
                                    // Measures line plus a break against width scale * ScaleX and
                                    // height BlockHeight2 with LineSpacing2. The fitting part
                                    // comes back in fittedText, OverflowState is updated by ref,
                                    // and lines.Length is passed as the line count of this text.
                                    AppendFittedLine((scale * ScaleX), BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                                }
                                else
                                {
                                    fittedText = "";
                                }

                                // Appends the fitted part to PredictionBlock in PredictionFont at
                                // SmallFontSize2, with line height LineSpacing * FontScale and
                                // colour ThemeColor27. The returned count is used as the number of
                                // characters of line already placed.
                                consumed = TextLayout.AppendText(fittedText, line, PredictionFont.Source, SmallFontSize2, (double)LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                // The count must lie between 0 and line.Length, because Substring
                                // throws past the end. For example, a 120-character line with 80
                                // consumed leaves 40 characters for the next page.
                                line = line.Substring(consumed);
                                // The loop exits when the line is used up, except when
                                // OverflowState is 100 and more lines follow. In that case control
                                // falls through to FinishPageAndStart, so the page ends before the
                                // next line even though nothing of this one is left.
                                if (line.Length <= 0 && (OverflowState != 100 || i >= lines.Length - 1))
                                {
                                    break;
                                }

                                // Top and height are passed as 0.0 here, unlike in the first
                                // layout, so only left, width, scale and margin reach the
                                // continuation page.
                                FinishPageAndStart(left, 0.0, width, 0.0, scale, margin);
                            }
                            while (line.Length > 0);
                        }
                    }

                    // After the notes, an empty half-height row (font 6 * FontScale, line height
                    // half of LineSpacing * FontScale) is added and counted in EmptyLineCount.
                    EmptyLineCount++;
                    fittedText = "";
                    spacer = new System.Windows.Controls.TextBlock();
                    spacer.FontSize = 6.0 * FontScale;
                    spacer.Text = fittedText;
                    spacer.LineHeight = (double)LineSpacing * FontScale / 2.0;
                    spacer.Width = ContentPanel.Width;
                    // Inlines.Add with a UIElement wraps it in an InlineUIContainer, so the spacer
                    // sits in the block's text flow. Its ContentPanel.Width makes it fill the line
                    // it sits on.
                    PredictionBlock.Inlines.Add((System.Windows.UIElement)spacer);
                }
                else if (section == 1)
                {
                    // Overwrites gPredictionText with the separator, so the notes text is no
                    // longer in the global and section 2 must refill it.
                    DallaRa.GlobalFunction.gPredictionText = "-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-";
                    PredictionFont = Fonts.TextFamily25;
                    // Measures one row for the separator. line is empty here, so only "\r\n" is
                    // passed, with a count of 1. This call may still change OverflowState before
                    // the readings start. The row's visible text comes from gPredictionText below.
                    AppendFittedLine((scale * ScaleX), BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
                    spacer = new System.Windows.Controls.TextBlock();
                    spacer.FontSize = (double)SmallFontSize2;
                    spacer.FontFamily = PredictionFont;
                    // Bold, centred TextFamily25 in ThemeColor03 with a full line height of
                    // LineSpacing * FontScale, unlike the half-height spacers around it.
                    spacer.Foreground = new System.Windows.Media.SolidColorBrush(Fonts.ThemeColor03);
                    spacer.FontWeight = System.Windows.FontWeights.Bold;
                    spacer.TextAlignment = System.Windows.TextAlignment.Center;
                    spacer.Text = DallaRa.GlobalFunction.gPredictionText;
                    spacer.LineHeight = (double)LineSpacing * FontScale;
                    spacer.Width = ContentPanel.Width;
                    PredictionBlock.Inlines.Add((System.Windows.UIElement)spacer);
                    // A second half-height empty row follows, so the separator sits between two
                    // spacers.
                    EmptyLineCount++;
                    fittedText = "";
                    spacer = new System.Windows.Controls.TextBlock();
                    spacer.FontSize = 6.0 * FontScale;
                    spacer.Text = fittedText;
                    spacer.LineHeight = (double)LineSpacing * FontScale / 2.0;
                    spacer.Width = ContentPanel.Width;
                    PredictionBlock.Inlines.Add((System.Windows.UIElement)spacer);
                }
                else
                {
                    // The readings come from CallVPReading with the same index. Here the trailing
                    // breaks are stripped before the font is chosen, which changes nothing because
                    // the font choice does not read the text.
                    varshPhal.CallVPReading(2, ChartType);
                    while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                    }

                    // The font must be chosen again because section 1 set PredictionFont to
                    // TextFamily25. With PredictionFontFamily outside 1 and 2, the readings keep
                    // that separator font.
                    ThemePalette palette = GlobalState.LoadFontSchemeWithCount();
                    if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                    {
                        PredictionFont = palette.TextFamily11;
                    }
                    else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                    {
                        PredictionFont = palette.TextFamily16;
                    }

                    string text = DallaRa.GlobalFunction.gPredictionText;
                    string[] separators = new string[1] { "\r\n" };
                    lines = text.Split(separators, StringSplitOptions.None);
                    // Same fitting loop as in section 0. No spacer follows the readings, so the
                    // block ends on the last reading line.
                    for (int i = 0; i < lines.Length; i++)
                    {
                        line = lines[i];
                        if (OverflowState != 0 || !(lines[i] == ""))
                        {
                            if (line.Length == 0)
                            {
                                EmptyLineCount++;
                            }

                            do
                            {
                                if (line.Length > 0)
                                {
                                    AppendFittedLine((scale * ScaleX), BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                                }
                                else
                                {
                                    fittedText = "";
                                }

                                consumed = TextLayout.AppendText(fittedText, line, PredictionFont.Source, SmallFontSize2, (double)LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                line = line.Substring(consumed);
                                if (line.Length <= 0 && (OverflowState != 100 || i >= lines.Length - 1))
                                {
                                    break;
                                }

                                FinishPageAndStart(left, 0.0, width, 0.0, scale, margin);
                            }
                            while (line.Length > 0);
                        }
                    }
                }
            }

            // Nests the block in SectionStack, SectionStack in ContentPanel and ContentPanel in
            // Page, using whatever the fields hold after any page breaks. WPF throws if an element
            // that already has a parent is added again, so none of these may already be attached.
            SectionStack.Children.Add((System.Windows.UIElement)PredictionBlock);
            ContentPanel.Children.Add((System.Windows.UIElement)SectionStack);
            Page.Children.Add((System.Windows.UIElement)ContentPanel);
        }

        /// <summary>
        /// Centres the Muntha table heading, fetched with index 0 for the current ChartType, in the
        /// palette's TextFamily09 over the given area.
        /// </summary>
        private void PrintMunthaHeader(double left, double top, double width, double height, double scale, double margin)
        {
            string header = DallaRa.GlobalFunction.GetTable_Header("Muntha", ChartType, (byte)0);
            ThemePalette palette = GlobalState.LoadFontSchemeWithCount();
            AddCenteredText(palette.TextFamily09, header, left, top, width, height, scale, margin);
        }

        /// <summary>
        /// The same three-part print for index 0: notes from CallVPReadingNotes(0, ChartType), a
        /// separator row, then readings from CallVPReading(0, ChartType).
        /// </summary>
        private void PrintReadingNotesType0(double left, double top, double width, double height, double scale, double margin)
        {
            string line = "";
            // CurrentKey is recorded at most once, and before the edited-prediction check can
            // return.
            if (!RenderedKeys.Contains((object)CurrentKey))
            {
                RenderedKeys.Add((object)CurrentKey);
            }

            // An edited prediction replaces the generated text entirely. Nothing after this point
            // runs when it reports success.
            if (TryPrintEditedPrediction(left, top, width, height, scale, margin))
            {
                return;
            }

            int consumed = 0;
            SetupColumnLayout(left, top, width, height, scale, margin);
            ResetMeasure();
            string fittedText;
            string[] lines = null;
            SectionStack = new System.Windows.Controls.StackPanel();
            PredictionBlock = new System.Windows.Controls.TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
            PredictionBlock.TextAlignment = System.Windows.TextAlignment.Justify;
            PredictionBlock.FontWeight = ToFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = ToFontStyle(Fonts.TextStyle11);
            System.Windows.Controls.TextBlock spacer = new System.Windows.Controls.TextBlock();
            for (byte section = 0; section < 3; section++)
            {
                if (section == 0)
                {
                    // The index picks which notes the generator writes. The four text printers
                    // differ only in this index and in one extra EmptyLineCount step in this
                    // printer's separator.
                    varshPhal.CallVPReadingNotes(0, ChartType);
                    ThemePalette palette = GlobalState.LoadFontSchemeWithCount();
                    // PredictionFontFamily 1 selects TextFamily11 and 2 selects TextFamily16. Any
                    // other value keeps the previous PredictionFont.
                    if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                    {
                        PredictionFont = palette.TextFamily11;
                    }
                    else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                    {
                        PredictionFont = palette.TextFamily16;
                    }

                    // Each pass removes one two-character break from the end. A text of only
                    // breaks ends as "", which splits to [""].
                    while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                    }

                    string text = DallaRa.GlobalFunction.gPredictionText;
                    string[] separators = new string[1] { "\r\n" };
                    // For "Sun\r\nMoon" this gives two entries, and each of them passes
                    // lines.Length 2 to AppendFittedLine as the count.
                    lines = text.Split(separators, StringSplitOptions.None);
                    for (int i = 0; i < lines.Length; i++)
                    {
                        line = lines[i];
                        // With OverflowState 0, a blank entry is passed over without touching
                        // EmptyLineCount. With any other value it is counted, and AppendText
                        // receives two empty strings.
                        if (OverflowState != 0 || !(lines[i] == ""))
                        {
                            if (line.Length == 0)
                            {
                                EmptyLineCount++;
                            }

                            do
                            {
                                if (line.Length > 0)
                                {
                                    // The break added to line is only for measuring. AppendText
                                    // below receives line without it.
                                    AppendFittedLine((scale * ScaleX), BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                                }
                                else
                                {
                                    fittedText = "";
                                }

                                consumed = TextLayout.AppendText(fittedText, line, PredictionFont.Source, SmallFontSize2, (double)LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                line = line.Substring(consumed);
                                // Trace with lines.Length 3 and OverflowState 100: after entry 0
                                // is used up the test fails and a page break follows. On entry 2,
                                // the last, the loop ends even at 100.
                                if (line.Length <= 0 && (OverflowState != 100 || i >= lines.Length - 1))
                                {
                                    break;
                                }

                                // Runs only between fits of one entry, or after an entry at
                                // OverflowState 100, so the rest is fitted only after the new page
                                // is set up.
                                FinishPageAndStart(left, 0.0, width, 0.0, scale, margin);
                            }
                            while (line.Length > 0);
                        }
                    }

                    // The half-height empty row and its EmptyLineCount step close the notes before
                    // the separator.
                    EmptyLineCount++;
                    fittedText = "";
                    spacer = new System.Windows.Controls.TextBlock();
                    spacer.FontSize = 6.0 * FontScale;
                    spacer.Text = fittedText;
                    spacer.LineHeight = (double)LineSpacing * FontScale / 2.0;
                    spacer.Width = ContentPanel.Width;
                    PredictionBlock.Inlines.Add((System.Windows.UIElement)spacer);
                }
                else if (section == 1)
                {
                    // From here the global holds the separator, not the notes.
                    DallaRa.GlobalFunction.gPredictionText = "-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-";
                    PredictionFont = Fonts.TextFamily25;
                    // In this printer EmptyLineCount is raised before the separator is measured as
                    // well as after it, so section 1 adds 2 to the count here.
                    EmptyLineCount++;
                    AppendFittedLine((scale * ScaleX), BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
                    spacer = new System.Windows.Controls.TextBlock();
                    spacer.FontSize = (double)SmallFontSize2;
                    spacer.FontFamily = PredictionFont;
                    spacer.Foreground = new System.Windows.Media.SolidColorBrush(Fonts.ThemeColor03);
                    spacer.FontWeight = System.Windows.FontWeights.Bold;
                    spacer.TextAlignment = System.Windows.TextAlignment.Center;
                    spacer.Text = DallaRa.GlobalFunction.gPredictionText;
                    spacer.LineHeight = (double)LineSpacing * FontScale;
                    spacer.Width = ContentPanel.Width;
                    PredictionBlock.Inlines.Add((System.Windows.UIElement)spacer);
                    EmptyLineCount++;
                    fittedText = "";
                    spacer = new System.Windows.Controls.TextBlock();
                    spacer.FontSize = 6.0 * FontScale;
                    spacer.Text = fittedText;
                    spacer.LineHeight = (double)LineSpacing * FontScale / 2.0;
                    spacer.Width = ContentPanel.Width;
                    PredictionBlock.Inlines.Add((System.Windows.UIElement)spacer);
                }
                else
                {
                    // Replaces the separator text in gPredictionText with the readings for index
                    // 0.
                    varshPhal.CallVPReading(0, ChartType);
                    while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                    }

                    // Re-selects the text font after section 1 switched PredictionFont to
                    // TextFamily25.
                    ThemePalette palette = GlobalState.LoadFontSchemeWithCount();
                    if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                    {
                        PredictionFont = palette.TextFamily11;
                    }
                    else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                    {
                        PredictionFont = palette.TextFamily16;
                    }

                    string text = DallaRa.GlobalFunction.gPredictionText;
                    string[] separators = new string[1] { "\r\n" };
                    lines = text.Split(separators, StringSplitOptions.None);
                    // The loop and its exit test match the notes pass: the same width, height and
                    // spacing, and the same page-break rule at OverflowState 100.
                    for (int i = 0; i < lines.Length; i++)
                    {
                        line = lines[i];
                        if (OverflowState != 0 || !(lines[i] == ""))
                        {
                            if (line.Length == 0)
                            {
                                EmptyLineCount++;
                            }

                            do
                            {
                                if (line.Length > 0)
                                {
                                    AppendFittedLine((scale * ScaleX), BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                                }
                                else
                                {
                                    fittedText = "";
                                }

                                consumed = TextLayout.AppendText(fittedText, line, PredictionFont.Source, SmallFontSize2, (double)LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                line = line.Substring(consumed);
                                if (line.Length <= 0 && (OverflowState != 100 || i >= lines.Length - 1))
                                {
                                    break;
                                }

                                FinishPageAndStart(left, 0.0, width, 0.0, scale, margin);
                            }
                            while (line.Length > 0);
                        }
                    }
                }
            }

            // The block is attached even when the readings were empty. An empty text splits into
            // [""], which is skipped while OverflowState is 0, leaving only the notes and
            // separator rows.
            SectionStack.Children.Add((System.Windows.UIElement)PredictionBlock);
            ContentPanel.Children.Add((System.Windows.UIElement)SectionStack);
            Page.Children.Add((System.Windows.UIElement)ContentPanel);
        }

        /// <summary>
        /// Centres the Munthesh heading, fetched with index 0 for ChartType, in TextFamily09.
        /// </summary>
        private void PrintMuntheshHeader(double left, double top, double width, double height, double scale, double margin)
        {
            string header = DallaRa.GlobalFunction.GetTable_Header("Munthesh", ChartType, (byte)0);
            ThemePalette palette = GlobalState.LoadFontSchemeWithCount();
            AddCenteredText(palette.TextFamily09, header, left, top, width, height, scale, margin);
        }

        /// <summary>
        /// The index 1 version of the three-part print: notes from CallVPReadingNotes(1,
        /// ChartType), a separator, then readings from CallVPReading(1, ChartType).
        /// </summary>
        private void PrintReadingNotesType1(double left, double top, double width, double height, double scale, double margin)
        {
            string line = "";
            // Marks CurrentKey as rendered once, whichever path the method takes afterwards.
            if (!RenderedKeys.Contains((object)CurrentKey))
            {
                RenderedKeys.Add((object)CurrentKey);
            }

            // Returning here skips SetupColumnLayout, so the column fields keep whatever state
            // they held before this call.
            if (TryPrintEditedPrediction(left, top, width, height, scale, margin))
            {
                return;
            }

            int consumed = 0;
            SetupColumnLayout(left, top, width, height, scale, margin);
            ResetMeasure();
            string fittedText;
            string[] lines = null;
            SectionStack = new System.Windows.Controls.StackPanel();
            PredictionBlock = new System.Windows.Controls.TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
            PredictionBlock.TextAlignment = System.Windows.TextAlignment.Justify;
            PredictionBlock.FontWeight = ToFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = ToFontStyle(Fonts.TextStyle11);
            System.Windows.Controls.TextBlock spacer = new System.Windows.Controls.TextBlock();
            for (byte section = 0; section < 3; section++)
            {
                if (section == 0)
                {
                    // The generator writes its result into the global gPredictionText, and the
                    // next lines read it from there.
                    varshPhal.CallVPReadingNotes(1, ChartType);
                    ThemePalette palette = GlobalState.LoadFontSchemeWithCount();
                    if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                    {
                        PredictionFont = palette.TextFamily11;
                    }
                    else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                    {
                        PredictionFont = palette.TextFamily16;
                    }

                    // For example, "\r\n\r\n" trims to "" and then prints nothing while
                    // OverflowState is 0.
                    while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                    }

                    string text = DallaRa.GlobalFunction.gPredictionText;
                    string[] separators = new string[1] { "\r\n" };
                    // Splitting on the two-character break only; a lone "\n" stays inside an
                    // entry.
                    lines = text.Split(separators, StringSplitOptions.None);
                    for (int i = 0; i < lines.Length; i++)
                    {
                        line = lines[i];
                        // line was just set from lines[i], so this is the same as testing line for
                        // emptiness.
                        if (OverflowState != 0 || !(lines[i] == ""))
                        {
                            if (line.Length == 0)
                            {
                                EmptyLineCount++;
                            }

                            do
                            {
                                if (line.Length > 0)
                                {
                                    // The count passed is lines.Length, not the number of entries
                                    // left, so every entry of one text reports the same total.
                                    AppendFittedLine((scale * ScaleX), BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                                }
                                else
                                {
                                    fittedText = "";
                                }

                                // AppendText receives both the fitted part and the full remaining
                                // line. Its return value, not fittedText's length, decides what is
                                // cut off.
                                consumed = TextLayout.AppendText(fittedText, line, PredictionFont.Source, SmallFontSize2, (double)LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                // With consumed equal to line.Length the remainder is empty and
                                // the loop can end. Any smaller count leaves a tail for the next
                                // page.
                                line = line.Substring(consumed);
                                // Ends this entry unless a pending OverflowState of 100 forces a
                                // page break before the next entry.
                                if (line.Length <= 0 && (OverflowState != 100 || i >= lines.Length - 1))
                                {
                                    break;
                                }

                                // The do-while repeats only after this call, so every second and
                                // later fit of one entry happens after a new page has been
                                // started.
                                FinishPageAndStart(left, 0.0, width, 0.0, scale, margin);
                            }
                            while (line.Length > 0);
                        }
                    }

                    // Closes the notes with a half-height empty row before the separator.
                    EmptyLineCount++;
                    fittedText = "";
                    spacer = new System.Windows.Controls.TextBlock();
                    spacer.FontSize = 6.0 * FontScale;
                    spacer.Text = fittedText;
                    spacer.LineHeight = (double)LineSpacing * FontScale / 2.0;
                    spacer.Width = ContentPanel.Width;
                    PredictionBlock.Inlines.Add((System.Windows.UIElement)spacer);
                }
                else if (section == 1)
                {
                    // The separator text replaces the notes in the global, and section 2 refills
                    // it.
                    DallaRa.GlobalFunction.gPredictionText = "-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-";
                    PredictionFont = Fonts.TextFamily25;
                    // Reuses the empty leftover from section 0's loop, so only "\r\n" is measured,
                    // with a count of 1.
                    AppendFittedLine((scale * ScaleX), BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
                    spacer = new System.Windows.Controls.TextBlock();
                    spacer.FontSize = (double)SmallFontSize2;
                    spacer.FontFamily = PredictionFont;
                    spacer.Foreground = new System.Windows.Media.SolidColorBrush(Fonts.ThemeColor03);
                    spacer.FontWeight = System.Windows.FontWeights.Bold;
                    spacer.TextAlignment = System.Windows.TextAlignment.Center;
                    spacer.Text = DallaRa.GlobalFunction.gPredictionText;
                    spacer.LineHeight = (double)LineSpacing * FontScale;
                    spacer.Width = ContentPanel.Width;
                    PredictionBlock.Inlines.Add((System.Windows.UIElement)spacer);
                    EmptyLineCount++;
                    fittedText = "";
                    spacer = new System.Windows.Controls.TextBlock();
                    spacer.FontSize = 6.0 * FontScale;
                    spacer.Text = fittedText;
                    spacer.LineHeight = (double)LineSpacing * FontScale / 2.0;
                    spacer.Width = ContentPanel.Width;
                    PredictionBlock.Inlines.Add((System.Windows.UIElement)spacer);
                }
                else
                {
                    // Writes the readings for index 1 into gPredictionText.
                    varshPhal.CallVPReading(1, ChartType);
                    while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                    }

                    // The font is re-chosen because the separator left PredictionFont set to
                    // TextFamily25.
                    ThemePalette palette = GlobalState.LoadFontSchemeWithCount();
                    if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                    {
                        PredictionFont = palette.TextFamily11;
                    }
                    else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                    {
                        PredictionFont = palette.TextFamily16;
                    }

                    string text = DallaRa.GlobalFunction.gPredictionText;
                    string[] separators = new string[1] { "\r\n" };
                    lines = text.Split(separators, StringSplitOptions.None);
                    // Each reading entry goes through the same fit, append and page-break loop as
                    // the notes.
                    for (int i = 0; i < lines.Length; i++)
                    {
                        line = lines[i];
                        if (OverflowState != 0 || !(lines[i] == ""))
                        {
                            if (line.Length == 0)
                            {
                                EmptyLineCount++;
                            }

                            do
                            {
                                if (line.Length > 0)
                                {
                                    AppendFittedLine((scale * ScaleX), BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                                }
                                else
                                {
                                    fittedText = "";
                                }

                                consumed = TextLayout.AppendText(fittedText, line, PredictionFont.Source, SmallFontSize2, (double)LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                line = line.Substring(consumed);
                                if (line.Length <= 0 && (OverflowState != 100 || i >= lines.Length - 1))
                                {
                                    break;
                                }

                                FinishPageAndStart(left, 0.0, width, 0.0, scale, margin);
                            }
                            while (line.Length > 0);
                        }
                    }
                }
            }

            // Adds the last block, stack and panel held in the fields to Page.
            SectionStack.Children.Add((System.Windows.UIElement)PredictionBlock);
            ContentPanel.Children.Add((System.Windows.UIElement)SectionStack);
            Page.Children.Add((System.Windows.UIElement)ContentPanel);
        }

        /// <summary>
        /// Centres the Varsh_Lagnesh heading, fetched with index 0 for ChartType, in TextFamily09.
        /// </summary>
        private void PrintVarshLagneshHeader(double left, double top, double width, double height, double scale, double margin)
        {
            string header = DallaRa.GlobalFunction.GetTable_Header("Varsh_Lagnesh", ChartType, (byte)0);
            ThemePalette palette = GlobalState.LoadFontSchemeWithCount();
            AddCenteredText(palette.TextFamily09, header, left, top, width, height, scale, margin);
        }

        /// <summary>
        /// The index 3 version of the three-part print: notes from CallVPReadingNotes(3,
        /// ChartType), a separator, then readings from CallVPReading(3, ChartType).
        /// </summary>
        private void PrintReadingNotesType3(double left, double top, double width, double height, double scale, double margin)
        {
            string line = "";
            // Records the key once, even if TryPrintEditedPrediction then handles the output.
            if (!RenderedKeys.Contains((object)CurrentKey))
            {
                RenderedKeys.Add((object)CurrentKey);
            }

            // On success the edited text stands in for all three sections.
            if (TryPrintEditedPrediction(left, top, width, height, scale, margin))
            {
                return;
            }

            int consumed = 0;
            SetupColumnLayout(left, top, width, height, scale, margin);
            ResetMeasure();
            string fittedText;
            string[] lines = null;
            SectionStack = new System.Windows.Controls.StackPanel();
            PredictionBlock = new System.Windows.Controls.TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
            PredictionBlock.TextAlignment = System.Windows.TextAlignment.Justify;
            PredictionBlock.FontWeight = ToFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = ToFontStyle(Fonts.TextStyle11);
            System.Windows.Controls.TextBlock spacer = new System.Windows.Controls.TextBlock();
            for (byte section = 0; section < 3; section++)
            {
                if (section == 0)
                {
                    // Must run before the text is trimmed and split, since it fills
                    // gPredictionText.
                    varshPhal.CallVPReadingNotes(3, ChartType);
                    ThemePalette palette = GlobalState.LoadFontSchemeWithCount();
                    // Values other than 1 or 2 keep the earlier PredictionFont.
                    if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                    {
                        PredictionFont = palette.TextFamily11;
                    }
                    else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                    {
                        PredictionFont = palette.TextFamily16;
                    }

                    // Trailing breaks are removed so the split produces no empty final entries
                    // that would print as blank rows once OverflowState is non-zero.
                    while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                    }

                    string text = DallaRa.GlobalFunction.gPredictionText;
                    string[] separators = new string[1] { "\r\n" };
                    // Keeps blank entries between breaks; their handling depends on OverflowState
                    // below.
                    lines = text.Split(separators, StringSplitOptions.None);
                    for (int i = 0; i < lines.Length; i++)
                    {
                        line = lines[i];
                        // A blank entry is kept only when OverflowState is non-zero.
                        if (OverflowState != 0 || !(lines[i] == ""))
                        {
                            if (line.Length == 0)
                            {
                                EmptyLineCount++;
                            }

                            do
                            {
                                if (line.Length > 0)
                                {
                                    // Width scale * ScaleX and height BlockHeight2 bound the fit;
                                    // OverflowState carries over from earlier lines, sections and
                                    // printers.
                                    AppendFittedLine((scale * ScaleX), BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                                }
                                else
                                {
                                    fittedText = "";
                                }

                                // The text colour comes from DefaultScheme.ThemeColor27, while the
                                // separator uses Fonts.ThemeColor03.
                                consumed = TextLayout.AppendText(fittedText, line, PredictionFont.Source, SmallFontSize2, (double)LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                line = line.Substring(consumed);
                                // An empty remainder on the last entry always ends the loop,
                                // whatever OverflowState holds.
                                if (line.Length <= 0 && (OverflowState != 100 || i >= lines.Length - 1))
                                {
                                    break;
                                }

                                // Starts a new page, passing 0.0 for both top and height.
                                FinishPageAndStart(left, 0.0, width, 0.0, scale, margin);
                            }
                            while (line.Length > 0);
                        }
                    }

                    // A half-height empty row separates the notes from the separator.
                    EmptyLineCount++;
                    fittedText = "";
                    spacer = new System.Windows.Controls.TextBlock();
                    spacer.FontSize = 6.0 * FontScale;
                    spacer.Text = fittedText;
                    spacer.LineHeight = (double)LineSpacing * FontScale / 2.0;
                    spacer.Width = ContentPanel.Width;
                    PredictionBlock.Inlines.Add((System.Windows.UIElement)spacer);
                }
                else if (section == 1)
                {
                    // The notes text in the global is replaced by the separator here.
                    DallaRa.GlobalFunction.gPredictionText = "-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-";
                    PredictionFont = Fonts.TextFamily25;
                    // Measures one line's worth of space for the separator, with a count of 1.
                    AppendFittedLine((scale * ScaleX), BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
                    spacer = new System.Windows.Controls.TextBlock();
                    spacer.FontSize = (double)SmallFontSize2;
                    spacer.FontFamily = PredictionFont;
                    spacer.Foreground = new System.Windows.Media.SolidColorBrush(Fonts.ThemeColor03);
                    spacer.FontWeight = System.Windows.FontWeights.Bold;
                    spacer.TextAlignment = System.Windows.TextAlignment.Center;
                    spacer.Text = DallaRa.GlobalFunction.gPredictionText;
                    spacer.LineHeight = (double)LineSpacing * FontScale;
                    spacer.Width = ContentPanel.Width;
                    PredictionBlock.Inlines.Add((System.Windows.UIElement)spacer);
                    EmptyLineCount++;
                    fittedText = "";
                    spacer = new System.Windows.Controls.TextBlock();
                    spacer.FontSize = 6.0 * FontScale;
                    spacer.Text = fittedText;
                    spacer.LineHeight = (double)LineSpacing * FontScale / 2.0;
                    spacer.Width = ContentPanel.Width;
                    PredictionBlock.Inlines.Add((System.Windows.UIElement)spacer);
                }
                else
                {
                    // Writes the index 3 readings into the global before they are read below.
                    varshPhal.CallVPReading(3, ChartType);
                    while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    {
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                    }

                    // Restores the text font that the separator replaced.
                    ThemePalette palette = GlobalState.LoadFontSchemeWithCount();
                    if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                    {
                        PredictionFont = palette.TextFamily11;
                    }
                    else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                    {
                        PredictionFont = palette.TextFamily16;
                    }

                    string text = DallaRa.GlobalFunction.gPredictionText;
                    string[] separators = new string[1] { "\r\n" };
                    lines = text.Split(separators, StringSplitOptions.None);
                    // The same per-entry fitting loop as the notes pass.
                    for (int i = 0; i < lines.Length; i++)
                    {
                        line = lines[i];
                        if (OverflowState != 0 || !(lines[i] == ""))
                        {
                            if (line.Length == 0)
                            {
                                EmptyLineCount++;
                            }

                            do
                            {
                                if (line.Length > 0)
                                {
                                    AppendFittedLine((scale * ScaleX), BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                                }
                                else
                                {
                                    fittedText = "";
                                }

                                consumed = TextLayout.AppendText(fittedText, line, PredictionFont.Source, SmallFontSize2, (double)LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                line = line.Substring(consumed);
                                if (line.Length <= 0 && (OverflowState != 100 || i >= lines.Length - 1))
                                {
                                    break;
                                }

                                FinishPageAndStart(left, 0.0, width, 0.0, scale, margin);
                            }
                            while (line.Length > 0);
                        }
                    }
                }
            }

            // The block, stack and panel are attached to Page once, after all three sections.
            SectionStack.Children.Add((System.Windows.UIElement)PredictionBlock);
            ContentPanel.Children.Add((System.Windows.UIElement)SectionStack);
            Page.Children.Add((System.Windows.UIElement)ContentPanel);
        }

        /// <summary>
        /// Centres the overall yoga heading, index 0 of the VarshYoga1 table. PrintYogaSection uses
        /// indexes 1 to 16 of the same table for its per-yoga titles.
        /// </summary>
        private void PrintVarshYogaHeader(double left, double top, double width, double height, double scale, double margin)
        {
            string header = DallaRa.GlobalFunction.GetTable_Header("VarshYoga1", ChartType, (byte)0);
            ThemePalette palette = GlobalState.LoadFontSchemeWithCount();
            AddCenteredText(palette.TextFamily09, header, left, top, width, height, scale, margin);
        }

        /// <summary>
        /// Prints sixteen yoga entries into one justified PredictionBlock, each as a centred title
        /// followed by its text, with a half-height empty row after every entry. There is no
        /// separator row and no second generator call.
        /// </summary>
        private void PrintYogaSection(double left, double top, double width, double height, double scale, double margin)
        {
            if (!RenderedKeys.Contains((object)CurrentKey))
            {
                RenderedKeys.Add((object)CurrentKey);
            }

            if (TryPrintEditedPrediction(left, top, width, height, scale, margin))
            {
                return;
            }

            int consumed = 0;
            string line = "";
            // fittedText first holds each yoga's title, then the fitting loop overwrites it with
            // fitted parts.
            string fittedText = "";
            SetupColumnLayout(left, top, width, height, scale, margin);
            ResetMeasure();
            string[] lines = null;
            SectionStack = new System.Windows.Controls.StackPanel();
            PredictionBlock = new System.Windows.Controls.TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
            PredictionBlock.TextAlignment = System.Windows.TextAlignment.Justify;
            PredictionBlock.FontWeight = ToFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = ToFontStyle(Fonts.TextStyle11);
            System.Windows.Controls.TextBlock spacer = new System.Windows.Controls.TextBlock();
            // yoga runs from 1 to 16. The same value goes to BuildYogaText and, as the header
            // index, to GetTable_Header, which keeps each title paired with its text.
            for (byte yoga = 1; yoga < 17; yoga++)
            {
                // Must run before the trim below, since it leaves this yoga's text in
                // gPredictionText.
                BuildYogaText(yoga);
                // The palette is loaded on every pass and supplies both the text font and
                // TextFamily04 for the title. PredictionFont is never set to TextFamily25 here,
                // but it can still carry that value from an earlier printer.
                ThemePalette palette = GlobalState.LoadFontSchemeWithCount();
                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                {
                    PredictionFont = palette.TextFamily11;
                }
                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                {
                    PredictionFont = palette.TextFamily16;
                }

                while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                }

                fittedText = DallaRa.GlobalFunction.GetTable_Header("VarshYoga1", ChartType, yoga);
                // The title is added through AddCenteredSection at width scale * ScaleX before any
                // of its text lines, so it precedes them in the output.
                AddCenteredSection(fittedText, (scale * ScaleX), palette.TextFamily04, left, width, scale, margin);
                string text = DallaRa.GlobalFunction.gPredictionText;
                string[] separators = new string[1] { "\r\n" };
                lines = text.Split(separators, StringSplitOptions.None);
                for (int i = 0; i < lines.Length; i++)
                {
                    line = lines[i];
                    // An empty yoga text gives [""], which is skipped while OverflowState is 0, so
                    // the title is followed directly by the spacer.
                    if (OverflowState != 0 || !(lines[i] == ""))
                    {
                        if (line.Length == 0)
                        {
                            EmptyLineCount++;
                        }

                        do
                        {
                            if (line.Length > 0)
                            {
                                // lines.Length here counts only the current yoga's lines, not the
                                // whole section.
                                AppendFittedLine((scale * ScaleX), BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                            }
                            else
                            {
                                fittedText = "";
                            }

                            consumed = TextLayout.AppendText(fittedText, line, PredictionFont.Source, SmallFontSize2, (double)LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                            line = line.Substring(consumed);
                            // Same exit rule as the reading printers: at OverflowState 100, a page
                            // break follows unless this is the last entry of this yoga.
                            if (line.Length <= 0 && (OverflowState != 100 || i >= lines.Length - 1))
                            {
                                break;
                            }

                            // A page break mid-entry continues the same yoga's text after the new
                            // page is set up; the title is not repeated.
                            FinishPageAndStart(left, 0.0, width, 0.0, scale, margin);
                        }
                        while (line.Length > 0);
                    }
                }

                // A spacer closes every entry, the sixteenth too, so the block ends on a
                // half-height empty row.
                EmptyLineCount++;
                fittedText = "";
                spacer = new System.Windows.Controls.TextBlock();
                spacer.FontSize = 6.0 * FontScale;
                spacer.Text = fittedText;
                spacer.LineHeight = (double)LineSpacing * FontScale / 2.0;
                spacer.Width = ContentPanel.Width;
                PredictionBlock.Inlines.Add((System.Windows.UIElement)spacer);
            }

            // All sixteen entries share one PredictionBlock, which is attached to Page only after
            // the last entry.
            SectionStack.Children.Add((System.Windows.UIElement)PredictionBlock);
            ContentPanel.Children.Add((System.Windows.UIElement)SectionStack);
            Page.Children.Add((System.Windows.UIElement)ContentPanel);
        }
    }
}

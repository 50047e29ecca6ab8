/*
 * Builds the text elements of a printed page and loads the colour and font schemes for an optional
 * sign footer. AddCenteredText and AddStyledRuns get a scale from ComputeScale, pull it halfway
 * toward 1, and add a Viewbox-wrapped panel straight to Page. AddHeading, AddBoldTitle and
 * AddFontText first measure their line with AppendFittedLine, start a new page through
 * FinishPageAndStart when a check returns 100, then append a TextBlock to PredictionBlock.
 * AddSignSection loads localized content and calls LoadStyleSettings to fill the shared colour
 * fields and ChoicePanel font slots from the LeoMaster database, lays out up to four sections of
 * lines in a bottom band, and then calls AddPageHeader. Fields such as ScaleX, ScaleY,
 * OverflowState, TitleFontSize and CellFontSize carry state between these calls.
 */
using DallaRa;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {
        /// <summary>
        /// Adds one centred title to Page and returns a height for the caller's layout. The text
        /// sits in a fixed-size StackPanel inside a uniform Viewbox, so the Viewbox enlarges or
        /// shrinks the text to fill that box. TitleFontSize is set here as a side effect, and the
        /// return value reads it back.
        /// </summary>
        private double AddCenteredText(FontFamily family, string text, double left, double right, double top, double bottom, double width, double height)
        {
            BaseOffset = 0;
            // ComputeScale sets ScaleX and ScaleY. The smaller of the two is kept so the title
            // follows the tighter axis. For example, ScaleX 1.1 and ScaleY 0.95 give 0.95.
            ComputeScale(width, height);
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // The scale factor is pulled halfway toward 1 so titles shrink or grow only half as
            // much as the page. For example, ScaleX 0.8 and ScaleY 1.2 give min 0.8, then (0.8 + 1) /
            // 2 = 0.9.
            scale = (scale + 1d) / 2d;
            // The cast truncates rather than rounds. For example, HeaderFontBase 20 and Padding 2 at scale
            // 0.9 give 22 * 0.9 = 19.8, so the size becomes 19.
            TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
            // The heading offsets are added to the raw left and top before scaling, but the right
            // and bottom margins are passed through unscaled.
            double marginLeft = ScaleHorizontal(left + moveHeadingX);
            double marginTop = ScaleVertical(top + moveHeadingY);
            StackPanel outerPanel = new StackPanel();
            // The panel size uses WidthScale and HeightScale rather than ScaleX and ScaleY. The
            // inner panel gets the same size, so the Viewbox has a fixed box to fit.
            outerPanel.Width = width * WidthScale;
            outerPanel.Height = height * HeightScale;
            outerPanel.Margin = new Thickness(marginLeft, marginTop, right, bottom);
            Viewbox viewbox = new Viewbox();
            // Uniform stretch keeps the text's aspect ratio when the Viewbox resizes it.
            viewbox.Stretch = Stretch.Uniform;
            StackPanel innerPanel = new StackPanel();
            innerPanel.Width = width * WidthScale;
            innerPanel.Height = height * HeightScale;
            innerPanel.HorizontalAlignment = HorizontalAlignment.Center;
            TextBlock textBlock = new TextBlock();
            textBlock.FontSize = (double)TitleFontSize;
            textBlock.FontFamily = family;
            // Style and weight come from TextStyle09, but the family comes from the caller.
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle09);
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle09);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.Text = text;
            textBlock.TextAlignment = TextAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            innerPanel.Children.Add(textBlock);
            viewbox.Child = innerPanel;
            outerPanel.Children.Add(viewbox);
            Page.Children.Add(outerPanel);
            // The caller gets the page height scaled by ScaleY, minus the title size in use. For
            // example, height 100, ScaleY 1.2 and TitleFontSize 19 give 101.
            return height * ScaleY - TitleFontSize;
        }

        /// <summary>
        /// Works like AddCenteredText, but builds one justified TextBlock from several Runs, each
        /// with its own family and size. texts, families and sizes are read at the same index, so
        /// families and sizes need at least texts.Length entries. Unlike AddCenteredText, nothing
        /// is returned and TitleFontSize is left alone.
        /// </summary>
        private void AddStyledRuns(string[] texts, FontFamily[] families, int[] sizes, double left, double right, double top, double bottom, double width, double height)
        {
            BaseOffset = 0;
            ComputeScale(width, height);
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // The same halfway pull toward 1 as in AddCenteredText, applied here to each run's
            // size.
            scale = (scale + 1d) / 2d;
            double marginLeft = ScaleHorizontal(left + moveHeadingX);
            double marginTop = ScaleVertical(top + moveHeadingY);
            StackPanel outerPanel = new StackPanel();
            outerPanel.Width = width * WidthScale;
            outerPanel.Height = height * HeightScale;
            outerPanel.Margin = new Thickness(marginLeft, marginTop, right, bottom);
            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = Stretch.Uniform;
            StackPanel innerPanel = new StackPanel();
            innerPanel.Width = width * WidthScale;
            innerPanel.Height = height * HeightScale;
            innerPanel.HorizontalAlignment = HorizontalAlignment.Center;
            TextBlock textBlock = new TextBlock();
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.TextAlignment = TextAlignment.Justify;
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle09);
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle09);
            Run run;
            int runSize = 0;
            // An empty texts array still adds an empty TextBlock to the page.
            for (int i = 0; i < texts.Length; i++)
            {
                // Each size is truncated after scaling. For example, sizes[i] 14 and Padding 2 at
                // scale 0.9 give 16 * 0.9 = 14.4, so the size becomes 14.
                runSize = (int)((sizes[i] + Padding) * scale);
                run = new Run();
                run.FontFamily = families[i];
                run.Text = texts[i];
                run.FontSize = (double)runSize;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textBlock.Inlines.Add(run);
            }
            innerPanel.Children.Add(textBlock);
            viewbox.Child = innerPanel;
            outerPanel.Children.Add(viewbox);
            Page.Children.Add(outerPanel);
        }

        /// <summary>
        /// Appends a centred heading to PredictionBlock after checking that it fits.
        /// AppendFittedLine measures the text against lineWidth and BlockHeight2. When
        /// OverflowState comes back as 100, FinishPageAndStart begins a new page and the line is
        /// measured again, so it is counted on the new page. fittedText is not read afterwards.
        /// </summary>
        private void AddHeading(string text, double lineWidth, double pageLeft, double pageTop, double pageRight, double pageBottom)
        {
            string fittedText;
            // The appended "\r\n" makes the heading count as a complete line in the fitting check.
            AppendFittedLine(lineWidth, BlockHeight2, text + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
            if (OverflowState == 100)
            {
                FinishPageAndStart(pageLeft, 0d, pageTop, 0d, pageRight, pageBottom);
                AppendFittedLine(lineWidth, BlockHeight2, text + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
            }
            TextBlock headingBlock = new TextBlock();
            headingBlock.Width = ContentPanel.Width;
            headingBlock.FontSize = (double)HeadingFontSize;
            headingBlock.FontFamily = Fonts.TextFamily12;
            headingBlock.FontWeight = GetFontWeight(Fonts.TextStyle12);
            headingBlock.FontStyle = GetFontStyle(Fonts.TextStyle12);
            // LineHeight scales with FontScale. For example, LineSpacing 14 and FontScale 1.5 give
            // 21.
            headingBlock.LineHeight = LineSpacing * FontScale;
            headingBlock.HorizontalAlignment = HorizontalAlignment.Center;
            headingBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor30);
            headingBlock.Text = text;
            headingBlock.TextWrapping = TextWrapping.Wrap;
            headingBlock.TextAlignment = TextAlignment.Center;
            PredictionBlock.Inlines.Add(headingBlock);
        }

        /// <summary>
        /// Appends a bold centred title, two points smaller than a heading and in ThemeColor05,
        /// followed by an empty spacer block. On overflow a new page is started before the title
        /// block is built.
        /// </summary>
        private void AddBoldTitle(string text, double lineWidth, double pageLeft, double pageTop, double pageRight, double pageBottom)
        {
            string fittedText;
            AppendFittedLine(lineWidth, BlockHeight2, text + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
            if (OverflowState == 100)
            {
                FinishPageAndStart(pageLeft, 0d, pageTop, 0d, pageRight, pageBottom);
            }
            TextBlock titleBlock = new TextBlock();
            titleBlock.Width = ContentPanel.Width;
            titleBlock.FontSize = (double)(HeadingFontSize - 2);
            titleBlock.FontFamily = Fonts.TextFamily12;
            titleBlock.FontWeight = FontWeights.Bold;
            titleBlock.LineHeight = LineSpacing * FontScale;
            titleBlock.HorizontalAlignment = HorizontalAlignment.Center;
            titleBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            titleBlock.Text = text;
            titleBlock.TextWrapping = TextWrapping.Wrap;
            titleBlock.TextAlignment = TextAlignment.Center;
            PredictionBlock.Inlines.Add(titleBlock);
            // The spacer line below the title is counted in EmptyLineCount.
            EmptyLineCount++;
            fittedText = "";
            titleBlock = new TextBlock();
            // The spacer has empty text, a font size of 6 * FontScale and half the usual line
            // height. For example, FontScale 1.5 and LineSpacing 14 give size 9 and line height
            // 10.5.
            titleBlock.FontSize = 6d * FontScale;
            titleBlock.Text = fittedText;
            titleBlock.LineHeight = LineSpacing * FontScale / 2d;
            titleBlock.Width = ContentPanel.Width;
            PredictionBlock.Inlines.Add(titleBlock);
        }

        /// <summary>
        /// Appends a centred line in a caller-chosen font family, using TitleFontSize2 and
        /// TextStyle04. Two checks can move the line to a new page: OverflowState returned by
        /// AppendFittedLine, or, when that passes, the limit returned by GetVisibleLineLimitShort.
        /// In either case the line is measured again after FinishPageAndStart.
        /// </summary>
        private void AddFontText(string text, double lineWidth, FontFamily family, double pageLeft, double pageTop, double pageRight, double pageBottom)
        {
            string fittedText;
            // visibleLimit starts at 0 and is only filled in through the ref call on the
            // no-overflow path.
            int visibleLimit = 0;
            AppendFittedLine(lineWidth, BlockHeight2, text + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
            if (OverflowState == 100)
            {
                FinishPageAndStart(pageLeft, 0d, pageTop, 0d, pageRight, pageBottom);
                AppendFittedLine(lineWidth, BlockHeight2, text + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
            }
            else
            {
                GetVisibleLineLimitShort(ref visibleLimit);
                if (visibleLimit == 100)
                {
                    FinishPageAndStart(pageLeft, 0d, pageTop, 0d, pageRight, pageBottom);
                    AppendFittedLine(lineWidth, BlockHeight2, text + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
                }
            }
            TextBlock textBlock = new TextBlock();
            textBlock.Width = ContentPanel.Width;
            textBlock.FontSize = (double)TitleFontSize2;
            textBlock.FontFamily = family;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle04);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle04);
            textBlock.LineHeight = LineSpacing * FontScale;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Text = text;
            textBlock.TextAlignment = TextAlignment.Center;
            PredictionBlock.Inlines.Add(textBlock);
        }

        /// <summary>
        /// Reads four colours and four font slots for the sign footer. Both specs are
        /// '#'-separated: field 0 holds a name and fields 1 to 4 hold indexes. For example,
        /// colorSpec "X#1#2#3#4" sets AccentColor from colors[1] and BackColor from colors[4]. Any
        /// exception is shown in a MessageBox with this method's name. Fields assigned before the
        /// failure keep their new values, and the rest keep their old ones.
        /// </summary>
        private void LoadStyleSettings(string colorSpec, string fontSpec)
        {
            try
            {
                string[] colorParts = colorSpec.Split('#');
                string[] fontParts = fontSpec.Split('#');
                int accentIndex;
                int firstLineIndex;
                int textIndex;
                int backIndex;
                // A spec with fewer than three fields falls back to the fixed indexes 60 to 63
                // here, and 19 to 22 for fonts.
                if (colorParts.Length > 2)
                {
                    accentIndex = Convert.ToInt32(colorParts[1]);
                    firstLineIndex = Convert.ToInt32(colorParts[2]);
                    textIndex = Convert.ToInt32(colorParts[3]);
                    backIndex = Convert.ToInt32(colorParts[4]);
                }
                else
                {
                    accentIndex = 60;
                    firstLineIndex = 61;
                    textIndex = 62;
                    backIndex = 63;
                }
                int fontIndexA;
                int fontIndexB;
                int fontIndexC;
                int fontIndexD;
                if (fontParts.Length > 2)
                {
                    fontIndexA = Convert.ToInt32(fontParts[1]);
                    fontIndexB = Convert.ToInt32(fontParts[2]);
                    fontIndexC = Convert.ToInt32(fontParts[3]);
                    fontIndexD = Convert.ToInt32(fontParts[4]);
                }
                else
                {
                    fontIndexA = 19;
                    fontIndexB = 20;
                    fontIndexC = 21;
                    fontIndexD = 22;
                }
                // The colour scheme is looked up by ColorSchemeName, not by the name inside colorSpec.
                string query = "select Schvalue from Colormaster where Schname like '" + EscapeSqlLiteral(ColorSchemeName) + "'";
                // Colour_Master.ColorSplitter expands the stored scheme value into a Color array,
                // and the four indexes select from it. This lookup has no fallback query, so a
                // null result ends in the catch block.
                object result = DBModule.GetExecuteScalar(query, "LeoMaster", true);
                Color[] colors = Colour_Master.ColorSplitter(result.ToString());
                AccentColor = colors[accentIndex];
                FirstLineColor = colors[firstLineIndex];
                TextColor = colors[textIndex];
                BackColor = colors[backIndex];
                // Only the text before " - " is used as the language. For example, "English -
                // Standard" gives "English".
                string[] languageParts = fontParts[0].Split(new string[] { " - " }, StringSplitOptions.None);
                // The language comes from the text before " - ". The scheme name comes from FontSchemeName.
                query = "select Schval from Fontmaster where schlang like '" + EscapeSqlLiteral(languageParts[0]) + "' and Schname like '" + EscapeSqlLiteral(FontSchemeName) + "'";
                result = DBModule.GetExecuteScalar(query, "LeoMaster", true);
                // A null result, meaning no matching row, falls back to the English Standard font
                // scheme.
                if (result == null)
                {
                    query = "select Schval from Fontmaster where schlang like 'English' and Schname like 'Standard'";
                    result = DBModule.GetExecuteScalar(query, "LeoMaster", true);
                }
                FontDefinition[] fontSlots = GlobalState.ParseFontSlots(result.ToString());
                // The index order is mapped to the slots AddSignSection reads for sections 0 to 3.
                // Field 1 goes to ChoicePanelC, field 2 to ChoicePanelA, field 3 to ChoicePanelB
                // and field 4 to ChoicePanelD.
                ChoicePanelC = fontSlots[fontIndexA];
                ChoicePanelA = fontSlots[fontIndexB];
                ChoicePanelB = fontSlots[fontIndexC];
                ChoicePanelD = fontSlots[fontIndexD];
            }
            catch (Exception ex)
            {
                // A new StackFrame taken here reports the current method, so the message names
                // LoadStyleSettings.
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Works like LoadStyleSettings with three differences. The colour scheme name is field 0
        /// of colorSpec, or schemeName when that is not empty. An unknown colour scheme falls back
        /// to "Standard". The font scheme name is the text after " - " in fontSpec field 0. The
        /// colour indexes are always read from fields 1 to 4 with no defaults, so a colorSpec with
        /// fewer than five fields raises and is reported by the catch block.
        /// </summary>
        private void LoadStyleOverride(string colorSpec, string fontSpec, string schemeName)
        {
            try
            {
                string[] colorParts = colorSpec.Split('#');
                string[] fontParts = fontSpec.Split('#');
                // An empty schemeName keeps the name already in colorSpec.
                if (schemeName != "")
                {
                    colorParts[0] = schemeName;
                }
                int accentIndex = Convert.ToInt32(colorParts[1]);
                int firstLineIndex = Convert.ToInt32(colorParts[2]);
                int textIndex = Convert.ToInt32(colorParts[3]);
                int backIndex = Convert.ToInt32(colorParts[4]);
                int fontIndexA;
                int fontIndexB;
                int fontIndexC;
                int fontIndexD;
                if (fontParts.Length > 2)
                {
                    fontIndexA = Convert.ToInt32(fontParts[1]);
                    fontIndexB = Convert.ToInt32(fontParts[2]);
                    fontIndexC = Convert.ToInt32(fontParts[3]);
                    fontIndexD = Convert.ToInt32(fontParts[4]);
                }
                else
                {
                    fontIndexA = 19;
                    fontIndexB = 20;
                    fontIndexC = 21;
                    fontIndexD = 22;
                }
                string query = "select Schvalue from Colormaster where Schname like '" + EscapeSqlLiteral(colorParts[0]) + "'";
                object result = DBModule.GetExecuteScalar(query, "LeoMaster", true);
                // A missing colour scheme is retried once under the name "Standard".
                if (result == null)
                {
                    colorParts[0] = "Standard";
                    query = "select Schvalue from Colormaster where Schname like '" + EscapeSqlLiteral(colorParts[0]) + "'";
                    result = DBModule.GetExecuteScalar(query, "LeoMaster", true);
                }
                Color[] colors = Colour_Master.ColorSplitter(result.ToString());
                AccentColor = colors[accentIndex];
                FirstLineColor = colors[firstLineIndex];
                TextColor = colors[textIndex];
                BackColor = colors[backIndex];
                string[] languageParts = fontParts[0].Split(new string[] { " - " }, StringSplitOptions.None);
                // languageParts[1] needs a " - " in fontSpec field 0. Without one the index raises
                // after the colours have already been assigned.
                query = "select Schval from Fontmaster where schlang like '" + EscapeSqlLiteral(languageParts[0]) + "' and Schname like '" + EscapeSqlLiteral(languageParts[1]) + "'";
                result = DBModule.GetExecuteScalar(query, "LeoMaster", true);
                if (result == null)
                {
                    query = "select Schval from Fontmaster where schlang like 'English' and Schname like 'Standard'";
                    result = DBModule.GetExecuteScalar(query, "LeoMaster", true);
                }
                FontDefinition[] fontSlots = GlobalState.ParseFontSlots(result.ToString());
                ChoicePanelC = fontSlots[fontIndexA];
                ChoicePanelA = fontSlots[fontIndexB];
                ChoicePanelB = fontSlots[fontIndexC];
                ChoicePanelD = fontSlots[fontIndexD];
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Draws a multi-line sign footer in the bottom band, but only when EndPage and ChartStyleA
        /// are both 1, then adds the page-number line. Empty or whitespace-only content skips the
        /// footer and LoadStyleSettings and goes straight to AddPageHeader.
        /// </summary>
        private void AddSignSection(double width, double height, int pageNumber)
        {
            if (EndPage == 1 && ChartStyleA == 1)
            {
                string colorSpec;
                string fontSpec;
                string[] alignments;
                // LoadLocalizedValues also returns the colour spec, the font spec and one
                // alignment code per section through its out parameters.
                string content = CalculationHelpers.LoadLocalizedValues(1, WarningText, ChartType, "Astrology_Master", out colorSpec, out fontSpec, out alignments);
                if (content.Trim() == "")
                {
                    AddPageHeader(width, height, pageNumber);
                    return;
                }
                LoadStyleSettings(colorSpec, fontSpec);
                string sectionSeparator = "*#*";
                string lineSeparator = "\r\n";
                // One trailing GlobalState.SegmentSeparator is removed before the content is
                // split.
                if (content.EndsWith(GlobalState.SegmentSeparator))
                {
                    content = content.Substring(0, content.Length - GlobalState.SegmentSeparator.Length);
                }
                // For example, "A*#*B\r\nC" gives the sections "A" and "B\r\nC". The second
                // section then adds two rows.
                string[] sections = content.Split(new string[] { sectionSeparator }, StringSplitOptions.None);
                double marginLeft = ScaleHorizontal(0d);
                // This uses the same vertical position and band height as AddPageHeader. The
                // footer and the page-number line share the band above the bottom margin. For
                // example, akve 1000, ColumnGap 40 and FooterBandHeight 20 give a top of 940.
                double marginTop = akve - (ColumnGap + FooterBandHeight);
                // Every section adds its rows to this single-column grid, so the rows stack in
                // section order.
                Grid linesGrid = new Grid();
                linesGrid.ColumnDefinitions.Add(new ColumnDefinition());
                StackPanel linesPanel = new StackPanel();
                linesPanel.Orientation = Orientation.Horizontal;
                TextBlock lineBlock;
                // rowIndex starts at -1 so that the first row added is row 0, and it keeps
                // counting across sections.
                int rowIndex = -1;
                Grid footerGrid = new Grid();
                footerGrid.RowDefinitions.Add(new RowDefinition());
                footerGrid.ColumnDefinitions.Add(new ColumnDefinition());
                Viewbox viewbox = new Viewbox();
                footerGrid.Margin = new Thickness(marginLeft, marginTop, 0d, 0d);
                footerGrid.Width = width;
                footerGrid.Height = ColumnGap;
                footerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
                footerGrid.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(viewbox, 0);
                Grid.SetColumn(viewbox, 0);
                string[] lines = null;
                for (int section = 0; section < sections.Length; section++)
                {
                    // Sections shorter than two characters, including empty ones, add no rows. A
                    // skipped section does not shift the styling of later ones, because each
                    // branch is chosen by its position. Sections after index 3 are ignored.
                    if (sections[section].Length >= 2)
                    {
                        // Section 0 uses ChoicePanelC and AccentColor. Its alignment comes from
                        // alignments[0], so alignments needs an entry for each section that is
                        // drawn.
                        if (section == 0)
                        {
                            lines = sections[section].Split(new string[] { lineSeparator }, StringSplitOptions.None);
                            for (int i = 0; i < lines.Length; i++)
                            {
                                linesGrid.RowDefinitions.Add(new RowDefinition());
                                rowIndex++;
                                lineBlock = new TextBlock();
                                lineBlock.FontSize = ChoicePanelC.Size;
                                lineBlock.FontFamily = ChoicePanelC.Family;
                                lineBlock.FontWeight = ChoicePanelC.Spec.Weight;
                                lineBlock.Foreground = new SolidColorBrush(AccentColor);
                                lineBlock.Text = lines[i];
                                // Alignment codes go through ToTextAlignment, where 0 is Left, 1
                                // is Right and 2 is Center.
                                lineBlock.TextAlignment = ToTextAlignment(Convert.ToInt32(alignments[0]));
                                Grid.SetRow(lineBlock, rowIndex);
                                Grid.SetColumn(lineBlock, 0);
                                Grid.SetColumnSpan(lineBlock, 2);
                                linesGrid.Children.Add(lineBlock);
                            }
                        }
                        // Section 1 uses ChoicePanelA and FirstLineColor.
                        if (section == 1)
                        {
                            lines = sections[section].Split(new string[] { lineSeparator }, StringSplitOptions.None);
                            for (int i = 0; i < lines.Length; i++)
                            {
                                linesGrid.RowDefinitions.Add(new RowDefinition());
                                rowIndex++;
                                lineBlock = new TextBlock();
                                lineBlock.FontSize = ChoicePanelA.Size;
                                lineBlock.FontFamily = ChoicePanelA.Family;
                                lineBlock.FontWeight = ChoicePanelA.Spec.Weight;
                                lineBlock.Foreground = new SolidColorBrush(FirstLineColor);
                                lineBlock.Text = lines[i];
                                lineBlock.TextAlignment = ToTextAlignment(Convert.ToInt32(alignments[1]));
                                Grid.SetRow(lineBlock, rowIndex);
                                Grid.SetColumn(lineBlock, 0);
                                Grid.SetColumnSpan(lineBlock, 2);
                                linesGrid.Children.Add(lineBlock);
                            }
                        }
                        // Section 2 uses ChoicePanelB and TextColor.
                        if (section == 2)
                        {
                            lines = sections[section].Split(new string[] { lineSeparator }, StringSplitOptions.None);
                            for (int i = 0; i < lines.Length; i++)
                            {
                                linesGrid.RowDefinitions.Add(new RowDefinition());
                                rowIndex++;
                                lineBlock = new TextBlock();
                                lineBlock.FontSize = ChoicePanelB.Size;
                                lineBlock.FontFamily = ChoicePanelB.Family;
                                lineBlock.FontWeight = ChoicePanelB.Spec.Weight;
                                lineBlock.Foreground = new SolidColorBrush(TextColor);
                                lineBlock.Text = lines[i];
                                lineBlock.TextAlignment = ToTextAlignment(Convert.ToInt32(alignments[2]));
                                Grid.SetRow(lineBlock, rowIndex);
                                Grid.SetColumn(lineBlock, 0);
                                Grid.SetColumnSpan(lineBlock, 2);
                                linesGrid.Children.Add(lineBlock);
                            }
                        }
                        // Section 3 uses ChoicePanelD and BackColor.
                        if (section == 3)
                        {
                            lines = sections[section].Split(new string[] { lineSeparator }, StringSplitOptions.None);
                            for (int i = 0; i < lines.Length; i++)
                            {
                                linesGrid.RowDefinitions.Add(new RowDefinition());
                                rowIndex++;
                                lineBlock = new TextBlock();
                                lineBlock.FontSize = ChoicePanelD.Size;
                                lineBlock.FontFamily = ChoicePanelD.Family;
                                lineBlock.FontWeight = ChoicePanelD.Spec.Weight;
                                lineBlock.Foreground = new SolidColorBrush(BackColor);
                                lineBlock.Text = lines[i];
                                lineBlock.TextAlignment = ToTextAlignment(Convert.ToInt32(alignments[3]));
                                Grid.SetRow(lineBlock, rowIndex);
                                Grid.SetColumn(lineBlock, 0);
                                Grid.SetColumnSpan(lineBlock, 2);
                                linesGrid.Children.Add(lineBlock);
                            }
                        }
                    }
                }
                // The Viewbox scales the whole block of lines to fit the band of width by
                // ColumnGap, centred and anchored at the top.
                viewbox.HorizontalAlignment = HorizontalAlignment.Center;
                viewbox.VerticalAlignment = VerticalAlignment.Top;
                linesPanel.HorizontalAlignment = HorizontalAlignment.Right;
                linesPanel.Children.Add(linesGrid);
                viewbox.Child = linesPanel;
                footerGrid.Children.Add(viewbox);
                // The footer grid is added before the page-number grid that AddPageHeader places
                // at the same margin.
                Page.Children.Add(footerGrid);
            }
            // This runs after the footer and also when the footer condition is false.
            AddPageHeader(width, height, pageNumber);
        }

        /// <summary>
        /// Maps a stored alignment code to a TextAlignment. Any code other than 1 or 2 gives Left.
        /// For example, 3 gives Left and 1 gives Right.
        /// </summary>
        private TextAlignment ToTextAlignment(int code)
        {
            TextAlignment alignment = TextAlignment.Left;
            if (code == 0)
            {
                alignment = TextAlignment.Left;
            }
            else if (code == 1)
            {
                alignment = TextAlignment.Right;
            }
            else if (code == 2)
            {
                alignment = TextAlignment.Center;
            }
            return alignment;
        }

        /// <summary>
        /// This adds the page-number line, "label : number", in the fixed band above the bottom
        /// margin. PageNumberCentred centres it; otherwise it is aligned to the right.
        /// </summary>
        private void AddPageHeader(double width, double height, int pageNumber)
        {
            double marginLeft = ScaleHorizontal(0d);
            // The top margin is the same value AddSignSection uses, so the page number shares the
            // footer's band.
            double marginTop = akve - (ColumnGap + FooterBandHeight);
            Grid contentGrid = new Grid();
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // Three rows are defined, but the text is placed only in row 0.
            for (int row = 0; row < 3; row++)
            {
                contentGrid.RowDefinitions.Add(new RowDefinition());
            }
            contentGrid.Width = width;
            contentGrid.Height = ColumnGap;
            TextBlock pageText;
            Grid outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            outerGrid.Margin = new Thickness(marginLeft, marginTop, 0d, 0d);
            outerGrid.Width = width;
            outerGrid.Height = ColumnGap;
            outerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            outerGrid.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            if (PageNumberCentred)
            {
                viewbox.HorizontalAlignment = HorizontalAlignment.Center;
            }
            else
            {
                viewbox.HorizontalAlignment = HorizontalAlignment.Right;
            }
            pageText = new TextBlock();
            if (PageNumberCentred)
            {
                pageText.HorizontalAlignment = HorizontalAlignment.Center;
            }
            else
            {
                pageText.HorizontalAlignment = HorizontalAlignment.Right;
            }
            pageText.Margin = new Thickness(10d, 0d, 0d, 0d);
            Grid.SetRow(pageText, 0);
            // The label is element 4 of the expanded GlobalHomeStr resource, so that template
            // needs at least five segments.
            string[] homeStrings = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("GlobalHomeStr"), ref LanguageResources);
            Run run = new Run();
            run.FontFamily = Fonts.TextFamily01;
            run.Text = homeStrings[4];
            run.FontSize = (double)BaseSize;
            run.FontWeight = FontWeights.Bold;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            pageText.Inlines.Add(run);
            // CellFontSize is a shared field. It stays at BaseSize for ChartType 0 or 11 and is
            // two smaller for any other chart type. For example, BaseSize 12 with ChartType 3
            // gives 10.
            CellFontSize = BaseSize;
            if (ChartType != 0 && ChartType != 11)
            {
                CellFontSize = BaseSize - 2;
            }
            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            // For example, pageNumber 5 gives " : 5" after the bold label run.
            run.Text = " : " + pageNumber.ToString();
            run.FontSize = (double)CellFontSize;
            run.FontWeight = FontWeights.Bold;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            pageText.Inlines.Add(run);
            contentGrid.Children.Add(pageText);
            viewbox.Child = contentGrid;
            outerGrid.Children.Add(viewbox);
            Page.Children.Add(outerGrid);
        }
    }
}

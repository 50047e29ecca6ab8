/*
 * Builds the numerology sections of a printed report as WPF elements and adds them to the shared
 * Page panel. DrawNumberSquare lays out a three-by-three grid of digits taken from a fixed table
 * row, chosen by the radical number that Numerology.FillNumerology returns for the active set's
 * date of birth and name. The two header methods print a centered table heading. The prediction
 * methods split prediction text on CRLF, fit it piece by piece into PredictionBlock and call a
 * page-finishing method when text remains after a fit. They share Page, ContentPanel,
 * SectionPanel, PredictionBlock, OverflowState and EmptyLineCount, and they size their text with
 * SmallFontSize2, which DrawNumberSquare sets.
 */
using System;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows;
using System.Printing;
using DallaRa;
using System.Resources;

namespace Horoscope {
    public sealed partial class LeoPrinting : UserControl {
        #region "Report Utilities"
        #region "Numerology - Header Section"
        /// <summary>
        /// Draws the number square for the active set. Right and bottom are used as given for the
        /// container margin, while left and top pass through ToPageLeft and ToPageTop; the grid and
        /// container are sized as width times WidthScale and height times HeightScale.
        /// </summary>
        void DrawNumberSquare(double left, double right, double top, double bottom, double width, double height)
        {
            // Numerology - Number Square
            double marginRight;
            double marginBottom;
            double marginLeft;
            double marginTop;
            marginRight = right;
            marginBottom = bottom;
            // ComputeScale runs after BaseOffset is reset and before ToPageLeft and ToPageTop, so
            // the margins are worked out against this section's area.
            BaseOffset = 0;
            ComputeScale(width, height);
            marginLeft = ToPageLeft(left);
            marginTop = ToPageTop(top);
            double fontScale;
            fontScale = ScaleX;

            // The cell font stops growing at ScaleY, but the column widths still use the
            // full ScaleX, so large scales widen the square without enlarging the digits.
            if (ScaleX > ScaleY)
                fontScale = ScaleY;

            // Example: if BaseFontSize + Padding is 20, ScaleX is 1.5 and ScaleY is 1.25,
            // fontScale becomes 1.25 and the cell font is 25, while each column below is 70 * 1.5
            // = 105 wide. The cast to int drops any fraction.
            SmallFontSize2 = (int)((BaseFontSize + Padding) * fontScale);

            // Grid Initialisation
            Grid numberGrid = new Grid();
            numberGrid.Width = width * WidthScale;
            numberGrid.Height = height * HeightScale;

            // Three columns of 70 units scaled by ScaleX; with the three equal rows added further
            // down, they form the 3 by 3 square addressed by cellIndex % 3 and cellIndex / 3.
            ColumnDefinition column = new ColumnDefinition();
            column.Width = new GridLength(70 * ScaleX);
            numberGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(70 * ScaleX);
            numberGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(70 * ScaleX);
            numberGrid.ColumnDefinitions.Add(column);

            TextBlock cell;

            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox viewbox = new Viewbox();

            container.Margin = new Thickness(marginLeft, marginTop, marginRight, marginBottom);
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            // With Stretch.Fill the Viewbox scales the number grid to the space the container
            // gives it, without keeping the aspect ratio, so the scaled column widths set
            // proportions more than final size.
            viewbox.Stretch = Stretch.Fill;

            // Nine rows of nine values, one row per radicalNumber from 1 to 9, read by the loop
            // below in cell order, left to right and top to bottom.
            short[] fnt = new short[] {
                                        // 1st Set (Sets from 1 to 9)
                                        6, 1, 8, 7, 5, 3, 2, 9, 4, 
                                        7, 2, 9, 8, 6, 4, 3, 10, 5,
                                        8, 3, 10, 9, 7, 5, 4, 11, 6,
                                        9, 4, 11, 10, 8, 6, 5, 12, 7,
                                        10, 5, 12, 11, 9, 7, 6, 13, 8,
                                        11, 6, 13, 12, 10, 8, 7, 14, 9,
                                        12, 7, 14, 13, 11, 9, 8, 15, 10,
                                        13, 8, 15, 14, 12, 10, 9, 16, 11,
                                        14, 9, 16, 15, 13, 11, 10, 17, 12
                                    };

            string cellText = "";

            numberGrid.RowDefinitions.Add(new RowDefinition());
            numberGrid.RowDefinitions.Add(new RowDefinition());
            numberGrid.RowDefinitions.Add(new RowDefinition());

            // FillNumerology must assign every out argument, so these starting values are
            // replaced; of all of them only radicalNumber is used by this method.
            short radicalNumber = 1;
            short secondNumber = 1;
            short nameNumber = 1;
            short twelfthNumber = 1;
            short thirteenthNumber = 1;
            string letterValues = string.Empty;
            ushort[] numberCounts = default;
            short thirdNumber = 1;
            short eighthNumber = 1;
            short ninthNumber = 1;
            string eleventhText = string.Empty;
            string tenthText = string.Empty;
            short[] numberList = null;

            DallaRa.Numerology numerology = new Numerology();
            // DOB and Name are read from GlobalFunction.ActiveSet, so the square reflects
            // whichever set is active when printing runs.
            numerology.FillNumerology(DallaRa.GlobalFunction.ActiveSet.DOB, DallaRa.GlobalFunction.ActiveSet.Name, out radicalNumber, out secondNumber, out thirdNumber, out numberCounts, out numberList, out nameNumber, out letterValues, out eighthNumber, out ninthNumber, out tenthText, out eleventhText, out twelfthNumber, out thirteenthNumber);

            // Every cell draws a 2-unit left and top edge; right and bottom edges are added only
            // on the last column (cells 2, 5, 8) and the last row (cells 6, 7, 8), so inner lines
            // are drawn once and not doubled.
            double borderLeft = 2;
            double borderRight = 0;
            double borderTop = 2;
            double borderBottom = 0;

            for (byte cellIndex = 0; cellIndex < 9; cellIndex++)
            {
                Border cellBorder = new Border();

                // Example: cell 8 gets 2 on all four sides, cell 4 only on left and top. Both
                // right and bottom are set in every branch, so no value carries over from the
                // previous cell.
                if (cellIndex == 2 || cellIndex == 5)
                {
                    borderRight = 2;
                    borderBottom = 0;
                }
                else if (cellIndex == 6 || cellIndex == 7)
                {
                    borderBottom = 2;
                    borderRight = 0;
                }
                else if (cellIndex == 8)
                {
                    borderRight = 2;
                    borderBottom = 2;
                }
                else
                {
                    borderRight = 0;
                    borderBottom = 0;
                }

                cellBorder.BorderThickness = new Thickness(borderLeft, borderTop, borderRight, borderBottom);
                // The border colour ThemeColor31 and the digit colour ThemeColor03 both come from
                // GlobalState.DefaultScheme.
                cellBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

                // Example: radicalNumber 3 and cellIndex 4 read index (3 - 1) * 9 + 4 = 22. A
                // radicalNumber outside 1 to 9 would index outside the array and throw
                // IndexOutOfRangeException.
                cellText = fnt[(radicalNumber - 1) * 9 + cellIndex].ToString();

                cell = new TextBlock();
                cell.FontFamily = Fonts.TextFamily25;
                cell.FontSize = SmallFontSize2;
                cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                // Column is cellIndex % 3 and row is the integer division cellIndex / 3, so cell 7
                // goes to row 2, column 1.
                Grid.SetColumn(cellBorder, cellIndex % 3);
                Grid.SetRow(cellBorder, Convert.ToInt32(Math.Floor((double)(cellIndex / 3))));

                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.VerticalAlignment = VerticalAlignment.Center;

                cell.Text = cellText;

                cellBorder.Child = cell;

                numberGrid.Children.Add(cellBorder);
            }

            // The grid becomes the Viewbox's child, and only when the container is added to Page
            // below does anything from this method reach the page.
            viewbox.Child = numberGrid;
            container.Children.Add(viewbox);
            
            // Print
            Page.Children.Add(container);
        }

        /// <summary>
        /// Prints the "Num_Redical" heading for the current ChartType, centered in the given area.
        /// </summary>
        void PrintRedicalSection(double left, double right, double top, double bottom, double width, double height)
        {
            // Numerology - Numerology Header
            string header;
            ThemePalette scheme;
            header = DallaRa.GlobalFunction.GetTable_Header("Num_Redical", ChartType, 0);
            // A font scheme is loaded for this heading, and only its TextFamily09 is used.
            scheme = GlobalState.LoadFontSchemeWithCount();
            
            // Print
            AddCenteredText(scheme.TextFamily09, header, left, right, top, bottom, width, height);
        }

        /// <summary>
        /// Prints predictions 0, 2 and 3 one after another into a single PredictionBlock, breaking
        /// pages as needed, and finally adds the block through SectionPanel and ContentPanel to
        /// Page.
        /// </summary>
        void PrintPredictionSection(double left, double right, double top, double bottom, double width, double height)
        {
            // Numerology - Numerology Output
            int consumed;
            DallaRa.Numerology numerology;
            consumed = 0;
            numerology = new Numerology();

            // Layout is set up and measuring reset before the first AppendFittedLine call below.
            SetupColumnLayout(left, right, top, bottom, width, height);
            ResetMeasure();

            string[] paragraphs;
            paragraphs = null;

            // A new StackPanel and TextBlock replace whatever a previous section left in these
            // shared fields; the block's height is fixed at BlockHeight2 and its width follows
            // ContentPanel.
            SectionPanel = new StackPanel();
            PredictionBlock = new TextBlock();

            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);

            string paragraph;
            string fitted;
            TextBlock spacer = new TextBlock();

            // Print the numerology predictions except the second one
            for (byte predictionIndex = 0; predictionIndex < 4; predictionIndex++)
            {
                // The loop runs 0 to 3 and skips index 1, so predictions 0, 2 and 3 are printed.
                if (predictionIndex != 1)
                {
                    // The text handled below is whatever GlobalFunction.gPredictionText holds
                    // after this call, so the call must come before that field is read.
                    numerology.CallNumerologyPrediction(predictionIndex, ChartType);

                    ThemePalette scheme;
                    scheme = GlobalState.LoadFontSchemeWithCount();

                    // A PredictionFontFamily other than 1 or 2 leaves PredictionFont at the value
                    // it already had.
                    if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                        PredictionFont = scheme.TextFamily11;
                    else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                        PredictionFont = scheme.TextFamily16;

                    // Remove trailing line breaks - avoids extra line at end of para
                    while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);

                    // Actual Prediction Text
                    string predictionText;
                    int line;

                    predictionText = DallaRa.GlobalFunction.gPredictionText;
                    // Splitting on CRLF with StringSplitOptions.None keeps empty entries, so
                    // "A\r\n\r\nB" gives "A", "" and "B", and blank lines between paragraphs
                    // survive as empty strings.
                    paragraphs = predictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                    for (line = 0; line < paragraphs.Length; line++)
                    {
                        paragraph = paragraphs[line];
                        // Empty lines are skipped while OverflowState is 0; otherwise they are
                        // passed on, counted in EmptyLineCount and fitted as an empty string.
                        if (OverflowState != 0 || (paragraphs[line] != ""))
                        {
                            if (paragraph.Length == 0)
                                EmptyLineCount++;

                            do
                            {
                                // AppendFittedLine receives the available width (width * ScaleX),
                                // BlockHeight2, the paragraph with CRLF appended and the paragraph
                                // count. It sets fitted and may change OverflowState, which the
                                // exit test below reads.
                                if (paragraph.Length > 0)
                                    AppendFittedLine(width * ScaleX, BlockHeight2, paragraph + "\r\n", LineSpacing2, out fitted, ref OverflowState, paragraphs.Length);
                                else
                                    fitted = "";

                                // add paragraph to block
                                consumed = TextLayout.AddPredictionText(fitted, paragraph, PredictionFont.Source, SmallFontSize2, (LineSpacing * FontScale), GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                // AddPredictionText is given fitted, the whole paragraph and
                                // PredictionBlock; its result is the number of characters dropped
                                // from the front of paragraph. For a 300-character paragraph with
                                // 120 consumed, the next pass starts at character 120.
                                paragraph = paragraph.Substring(consumed);

                                // The loop ends without a page break when the paragraph is used
                                // up, unless OverflowState is 100 and more lines follow. In that
                                // case FinishPageAndStart runs once and the while test then ends
                                // the loop, so the next line begins after the break.
                                if ((paragraph.Length <= 0) && ((OverflowState != 100) || (line >= paragraphs.Length - 1)))
                                    break;

                                // Print
                                FinishPageAndStart(left, 0, top, 0, width, height);
                            } while (paragraph.Length > 0);
                        }
                    }

                    // Next Para
                    EmptyLineCount++;
                    fitted = "";

                    // After each prediction, an empty TextBlock is added as an inline spacer, half
                    // of LineSpacing * FontScale high, to separate it from the next one.
                    spacer = new TextBlock();
                    spacer.FontSize = 6 * FontScale;

                    spacer.Text = fitted;
                    spacer.LineHeight = LineSpacing * FontScale / 2;
                    spacer.Width = ContentPanel.Width;

                    PredictionBlock.Inlines.Add(spacer);
                }
            }

            // Print Final Prediction
            SectionPanel.Children.Add(PredictionBlock);
            // The block is attached to ContentPanel, and then to Page, only once, after all
            // predictions are fitted.
            ContentPanel.Children.Add(SectionPanel);

            // Print
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Works like PrintPredictionSection, but prints only predictions 0 and 2, as listed in
        /// predictionIndexes.
        /// </summary>
        void PrintPredictionPair(double left, double right, double top, double bottom, double width, double height)
        {
            // Numerology - First and Third Numerology Output
            int consumed;
            DallaRa.Numerology numerology;
            consumed = 0;
            numerology = new Numerology();

            SetupColumnLayout(left, right, top, bottom, width, height);
            ResetMeasure();

            string[] paragraphs;
            paragraphs = null;

            SectionPanel = new StackPanel();
            PredictionBlock = new TextBlock();

            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);

            string paragraph;
            string fitted;
            TextBlock spacer = new TextBlock();

            byte[] predictionIndexes = new byte[] { 0, 2 };

            for (byte position = 0; position < predictionIndexes.Length; position++)
            {
                // Each index in predictionIndexes is passed in turn, and the text is again read
                // from gPredictionText after the call.
                numerology.CallNumerologyPrediction(predictionIndexes[position], ChartType);

                ThemePalette scheme;
                scheme = GlobalState.LoadFontSchemeWithCount();

                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                    PredictionFont = scheme.TextFamily11;
                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                    PredictionFont = scheme.TextFamily16;

                // Remove trailing line breaks - avoids extra line at end of para
                while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                    DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);

                // Actual Prediction Text
                string predictionText = DallaRa.GlobalFunction.gPredictionText;
                paragraphs = predictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                for (int line = 0; line < paragraphs.Length; line++)
                {
                    paragraph = paragraphs[line];
                    if (OverflowState != 0 || (paragraphs[line] != ""))
                    {
                        if (paragraph.Length == 0)
                            EmptyLineCount++;

                        do
                        {
                            if (paragraph.Length > 0)
                                AppendFittedLine(width * ScaleX, BlockHeight2, paragraph + "\r\n", LineSpacing2, out fitted, ref OverflowState, paragraphs.Length);
                            else
                                fitted = "";

                            // add paragraph to block
                            consumed = TextLayout.AddPredictionText(fitted, paragraph, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                            paragraph = paragraph.Substring(consumed);

                            // Same exit rule as in PrintPredictionSection: a page break is taken
                            // only when text remains, or when OverflowState is 100 and lines still
                            // follow.
                            if ((paragraph.Length <= 0) && ((OverflowState != 100) || (line >= paragraphs.Length - 1)))
                                break;

                            // Print
                            FinishPageAndStart(left, 0, top, 0, width, height);
                        } while (paragraph.Length > 0);
                    }
                }

                // Next Para
                EmptyLineCount++;
                fitted = "";

                spacer = new TextBlock();
                spacer.FontSize = 6 * FontScale;

                spacer.Text = fitted;
                spacer.LineHeight = LineSpacing * FontScale / 2;
                spacer.Width = ContentPanel.Width;

                PredictionBlock.Inlines.Add(spacer);
            }

            SectionPanel.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionPanel);

            // Print
            Page.Children.Add(ContentPanel);
        }

        /// <summary>
        /// Prints the "Num_Name" heading the same way PrintRedicalSection prints its heading.
        /// </summary>
        void PrintNameSection(double left, double right, double top, double bottom, double width, double height)
        {
            // Numerology - Numerology Name
            string header;
            ThemePalette scheme;
            header = DallaRa.GlobalFunction.GetTable_Header("Num_Name", ChartType, 0);
            scheme = GlobalState.LoadFontSchemeWithCount();
            
            // Print
            AddCenteredText(scheme.TextFamily09, header, left, right, top, bottom, width, height);
        }

        /// <summary>
        /// Prints the name section in this order: an intro text, the spaced-out name and its letter
        /// values, the name and third numbers, predictions of types 1 and 4, a closing text, the A
        /// to Z letter value table and last an example grid sized from a database value. Page
        /// breaks here use FinishPageAndStartAlt with zero offsets.
        /// </summary>
        void PrintNameNumerology(double left, double right, double top, double bottom, double width, double height)
        {
            // Numerology - Numerology Name Output

            ushort[] numberCounts = default;
            short[] numberList = default;

            // Unlike the other prediction methods, ResetMeasure runs here only after the intro
            // text has been placed in gPredictionText.
            SetupColumnLayout(left, right, top, bottom, width, height);

            int consumed;
            double usedHeight;
            consumed = 0;
            usedHeight = 0;

            // The intro text is segment 0 of the expanded PrnNumNameStr1 resource; it is stored in
            // gPredictionText so it is split and fitted like prediction text.
            DallaRa.GlobalFunction.gPredictionText = GlobalState.ExpandTemplateSegments(ResourceStrings.GetString("PrnNumNameStr1"), ref ResourceStrings)[0];

            ResetMeasure();

            string paragraph;
            string fitted;
            string[] paragraphs;

            paragraphs = null;

            SectionPanel = new StackPanel();
            PredictionBlock = new TextBlock();

            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);

            TextBlock spacer = new TextBlock();

            PredictionFont = Fonts.TextFamily11;

            // Only one trailing CRLF is removed here, whereas the prediction passes use a while
            // loop.
            if (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);

            // Actual Prediction Text
            string predictionText = DallaRa.GlobalFunction.gPredictionText;
            paragraphs = predictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            for (int line = 0; line < paragraphs.Length; line++)
            {
                paragraph = paragraphs[line];

                if (OverflowState != 0 || (paragraphs[line] != ""))
                {
                    if (paragraph.Length == 0)
                        EmptyLineCount++;

                    // This first loop has no do-while, so each intro line gets a single fit and
                    // add, with no page break between its parts.
                    if (paragraph.Length > 0)
                        AppendFittedLine(width * ScaleX, BlockHeight2, paragraph + "\r\n", LineSpacing2, out fitted, ref OverflowState, paragraphs.Length);
                    else
                        fitted = "";

                    // add paragraph to block
                    consumed = TextLayout.AddPredictionText(fitted, paragraph, PredictionFont.Source, SmallFontSize2, (LineSpacing * FontScale), GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                }
            }

            // Next Para
            EmptyLineCount++;
            fitted = "";

            spacer = new TextBlock();
            spacer.FontSize = 6 * FontScale;

            spacer.Text = fitted;
            spacer.LineHeight = LineSpacing * FontScale / 2;
            spacer.Width = ContentPanel.Width;

            PredictionBlock.Inlines.Add(spacer);

            short radicalNumber = 1;
            short secondNumber = 1;
            short nameNumber = 1;
            short twelfthNumber = 1;
            short thirteenthNumber = 1;
            string letterValues = string.Empty;
            short thirdNumber = 1;
            short eighthNumber = 1;
            short ninthNumber = 1;
            string eleventhText = string.Empty;
            string tenthText = string.Empty;

            DallaRa.Numerology numerology = new Numerology();
            // FillNumerology runs again for this section. nameNumber, thirdNumber, letterValues,
            // twelfthNumber and thirteenthNumber feed the output below, and every value except
            // numberCounts and numberList goes to ReplacePlaceholders.
            numerology.FillNumerology(DallaRa.GlobalFunction.ActiveSet.DOB, DallaRa.GlobalFunction.ActiveSet.Name, out radicalNumber, out secondNumber, out thirdNumber, out numberCounts, out numberList, out nameNumber, out letterValues, out eighthNumber, out ninthNumber, out tenthText, out eleventhText, out twelfthNumber, out thirteenthNumber);

            // Each character of the name is followed by a space, so "ABC" becomes "A B C " with a
            // trailing space. An empty name yields an empty string, and both heading lines are
            // skipped.
            char[] characters = DallaRa.GlobalFunction.ActiveSet.Name.ToCharArray();

            paragraph = "";
            for (int charIndex = 0; charIndex < characters.Length; charIndex++)
                paragraph += characters[charIndex] + " ";

            if (paragraph.Length > 0)
            {
                // Name Print
                AddHeadingBlock(paragraph, width * ScaleX, Fonts.TextFamily25, left, top, width, height);

                characters = letterValues.ToCharArray();
                paragraph = "";

                // Letter values are joined with "+", and a space in letterValues replaces the
                // preceding "+" so groups stay apart. Example: "12 3" builds "1+", "1+2+", "1+2 ",
                // "1+2 3+".
                for (int charIndex = 0; charIndex < characters.Length; charIndex++)
                {
                    if (characters[charIndex] == ' ')
                        paragraph = paragraph.Substring(0, paragraph.Length - 1) + characters[charIndex];
                    else
                        paragraph += characters[charIndex] + "+";
                }
                // The last character, a trailing "+" when the string ends in a value, is dropped,
                // so "1+2 3+" becomes "1+2 3"; a result of one character is kept as is.
                if (paragraph.Length > 1)
                    paragraph = paragraph.Substring(0, paragraph.Length - 1);

                AddHeadingBlock(paragraph, width * ScaleX, Fonts.TextFamily25, left, top, width, height);
            }

            string[] runTexts;
            FontFamily[] runFamilies;
            int[] runSizes;

            runTexts = new string[4];
            runFamilies = new FontFamily[4];
            runSizes = new int[4];

            // Labels use TextFamily04 and numbers use TextFamily25, alternating across the four
            // runs.
            runFamilies[0] = Fonts.TextFamily04;
            runFamilies[1] = Fonts.TextFamily25;
            runFamilies[2] = Fonts.TextFamily04;
            runFamilies[3] = Fonts.TextFamily25;

            // The same resource is expanded twice: segment 0 labels nameNumber and segment 1
            // labels thirdNumber. The tab keeps both pairs on one line.
            runTexts[0] = GlobalState.ExpandTemplateSegments(ResourceStrings.GetString("lNumerologyNamank"), ref ResourceStrings)[0];
            runTexts[1] = " : " + nameNumber + "\t";
            runTexts[2] = GlobalState.ExpandTemplateSegments(ResourceStrings.GetString("lNumerologyNamank"), ref ResourceStrings)[1];
            runTexts[3] = " : " + thirdNumber;

            runSizes[0] = NameFontSize;
            runSizes[1] = NameFontSize;
            runSizes[2] = NameFontSize;
            runSizes[3] = NameFontSize;

            AddMultiRunParagraph(runTexts, runFamilies, runSizes, width * ScaleX, left, top, width, height);

            byte predictionType = 1;
            byte pass = 0;

            for (pass = 0; pass < 2; pass++)
            {
                // Pass 0 requests prediction type 1 and pass 1 requests type 4; both passes use
                // twelfthNumber, thirteenthNumber and nameNumber.
                if (pass == 0)
                    predictionType = 1;
                else
                    predictionType = 4;

                numerology.CallNumNamePrediction(predictionType, twelfthNumber, thirteenthNumber, nameNumber, ChartType);

                // An empty prediction is skipped entirely, including its spacer.
                if (DallaRa.GlobalFunction.gPredictionText != "")
                {
                    // Remove trailing line breaks - avoids extra line at end of para
                    while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);

                    // ReplacePlaceholders runs only on pass 1, and before gPredictionText is read
                    // for the split below.
                    if (pass == 1)
                        ReplacePlaceholders(radicalNumber, secondNumber, thirdNumber, nameNumber, letterValues, eighthNumber, ninthNumber, tenthText, eleventhText, twelfthNumber, thirteenthNumber);

                    ThemePalette scheme;
                    scheme = GlobalState.LoadFontSchemeWithCount();

                    if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                        PredictionFont = scheme.TextFamily11;
                    else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                        PredictionFont = scheme.TextFamily16;

                    // Actual Prediction Text
                    predictionText = DallaRa.GlobalFunction.gPredictionText;
                    paragraphs = predictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                    for (int line = 0; line < paragraphs.Length; line++)
                    {
                        paragraph = paragraphs[line];

                        if (OverflowState != 0 || (paragraphs[line] != ""))
                        {
                            if (paragraph.Length == 0)
                                EmptyLineCount++;

                            do
                            {
                                if (paragraph.Length > 0)
                                    AppendFittedLine(width * ScaleX, BlockHeight2, paragraph + "\r\n", LineSpacing2, out fitted, ref OverflowState, paragraphs.Length);
                                else
                                    fitted = "";

                                consumed = TextLayout.AddPredictionText(fitted, paragraph, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                paragraph = paragraph.Substring(consumed);

                                // Page breaks in this section use FinishPageAndStartAlt with zero
                                // left and top. The other prediction methods use
                                // FinishPageAndStart, which receives the section's left and top.
                                if ((paragraph.Length <= 0) && ((OverflowState != 100) || (line >= paragraphs.Length - 1)))
                                    break;

                                // Name Output Print
                                FinishPageAndStartAlt(0, 0, 0, 0, width, height);
                            } while (paragraph.Length > 0);
                        }
                    }

                    // Next Para
                    EmptyLineCount++;
                    fitted = "";

                    spacer = new TextBlock();
                    spacer.FontSize = 6 * FontScale;

                    spacer.Text = fitted;
                    spacer.LineHeight = LineSpacing * FontScale / 2;
                    spacer.Width = ContentPanel.Width;

                    PredictionBlock.Inlines.Add(spacer);
                }
            }

            // The closing text is segment 0 of PrnNumNameStr2 and is set directly, so it does not
            // depend on the last prediction call.
            DallaRa.GlobalFunction.gPredictionText = GlobalState.ExpandTemplateSegments(ResourceStrings.GetString("PrnNumNameStr2"), ref ResourceStrings)[0];

            // Remove trailing line break - avoids extra line at end of para
            if (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);

            PredictionFont = Fonts.TextFamily11;

            predictionText = DallaRa.GlobalFunction.gPredictionText;
            paragraphs = predictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);

            for (int line = 0; line < paragraphs.Length; line++)
            {
                paragraph = paragraphs[line];

                if (OverflowState != 0 || (paragraphs[line] != ""))
                {
                    if (paragraph.Length == 0)
                        EmptyLineCount++;

                    do
                    {
                        // Here the value returned by AppendFittedLine is kept in usedHeight; the
                        // letter value row below sets usedHeight again before the test.
                        if (paragraph.Length > 0)
                            usedHeight = AppendFittedLine(width * ScaleX, BlockHeight2, paragraph + "\r\n", LineSpacing2, out fitted, ref OverflowState, paragraphs.Length);
                        else
                            fitted = "";

                        consumed = TextLayout.AddPredictionText(fitted, paragraph, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                        paragraph = paragraph.Substring(consumed);

                        if ((paragraph.Length <= 0) && ((OverflowState != 100) || (line >= paragraphs.Length - 1)))
                            break;

                        // Name Output Print
                        FinishPageAndStartAlt(0, 0, 0, 0, width, height);
                    } while (paragraph.Length > 0);
                }
            }

            // Next Para
            EmptyLineCount++;
            fitted = "";

            spacer = new TextBlock();
            spacer.FontSize = 6 * FontScale;

            spacer.Text = fitted;
            spacer.LineHeight = LineSpacing * FontScale / 2;
            spacer.Width = ContentPanel.Width;

            PredictionBlock.Inlines.Add(spacer);

            // letters and letterNumbers are parallel arrays of 26 entries each, where
            // letterNumbers[i] belongs to letters[i]; they print in the same order as two
            // space-separated rows.
            string[] letters = new string[]{"A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", 
                                            "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z"
                                            };
            short[] letterNumbers = new short[]{
                                        1, 2, 3, 4, 5, 8, 3, 5, 1, 
                                        1, 2, 3, 4, 5, 7, 8, 1, 2, 
                                        3, 4, 6, 6, 6, 5, 1, 7
                                        };
            paragraph = "";
            for (int letterIndex = 0; letterIndex < letters.Length; letterIndex++)
                paragraph += letters[letterIndex] + " ";

            // The loop leaves a trailing space, which this Substring removes; with 26 letters the
            // string is never empty.
            paragraph = paragraph.Substring(0, paragraph.Length - 1);

            // Letters
            if (ChartType == 0)
                CellFontSize = SmallFontSize2;
            else
                CellFontSize = SmallFontSize2 - 4;
            // CellFontSize is SmallFontSize2 for ChartType 0 and 4 smaller otherwise, so 24
            // becomes 20.
            AddSizedSection(paragraph, width * ScaleX, Fonts.TextFamily25, CellFontSize, left, top, width, height);
            
            paragraph = "";
            for (int numberIndex = 0; numberIndex < letterNumbers.Length; numberIndex++)
                paragraph += letterNumbers[numberIndex].ToString() + " ";

            paragraph = paragraph.Substring(0, paragraph.Length - 1);

            // Letter values
            if (ChartType == 0)
                CellFontSize = SmallFontSize2;
            else
                CellFontSize = SmallFontSize2 - 4;

            // The height returned for the letter value row is kept for the space test below.
            usedHeight = AddSizedSection(paragraph, width * ScaleX, Fonts.TextFamily25, CellFontSize, left, top, width, height);

            // If less than 250 units of BlockHeight2 remain, the page is finished and a new one
            // started; with BlockHeight2 1000 and usedHeight 800, only 200 remain. Otherwise
            // PredictionBlock is attached to the current ContentPanel.
            if ((BlockHeight2 - usedHeight) < 250)
                FinishPageAndStartAlt(0, 0, 0, 0, width, height);
            else
            {
                SectionPanel.Children.Add(PredictionBlock);
                ContentPanel.Children.Add(SectionPanel);
            }

            // Size of the example grid
            string query = "Select distinct ScreenSize from [ScreenMaster] where Screens like 'NumNameExample'";
            // The query reads the ScreenSize text for the NumNameExample screen through
            // DBModule.GetExecuteScalar with "LeoMaster", and its string form is used.
            string screenSize = DallaRa.DBModule.GetExecuteScalar(query, "LeoMaster", true).ToString();

            string[] sizeParts = screenSize.Split(',');

            PageWidth2 = Convert.ToDouble(sizeParts[0]);
            PageHeight2 = Convert.ToDouble(sizeParts[1]);

            // Only PageHeight2, together with the section width, is passed to BuildNumberGrid; the
            // grid goes into a new SectionPanel on ContentPanel.
            Grid exampleGrid = BuildNumberGrid(0, 0, 0, 0, width, PageHeight2);
            SectionPanel = new StackPanel();
            SectionPanel.Children.Add(exampleGrid);
            // ContentPanel, now holding the example grid, is added to Page last, so the grid
            // follows all text of this section.
            ContentPanel.Children.Add(SectionPanel);
            
            // Print as final page
            Page.Children.Add(ContentPanel);
        }
        #endregion
        #endregion
    }
}

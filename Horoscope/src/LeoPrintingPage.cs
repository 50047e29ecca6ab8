/*
 * Builds the printed parts of a yearly report page. Each method takes a box as left, right, top,
 * bottom, width and height, turns it into WPF elements and adds them to Page. Short headings go
 * through AddStyledRuns or AddStretchedTitle. The birth header and the house status table are
 * built by hand inside a Viewbox so they scale to their box. The three text sections
 * (AddTevaSection, AddReadingSection, AddNoteSection) share one flow: record CurrentKey, let
 * TryPrintEditedPrediction take over, call SetupColumnLayout and ResetMeasure, then split the text
 * in DallaRa.GlobalFunction.gPredictionText into lines, fit each with AppendFittedLine and
 * TextLayout.AddFittedRun, and call FinishPageAndStart when a line does not fit; fields such as
 * OverflowState, EmptyLineCount, PredictionFont and PredictionBlock carry state between these
 * calls.
 */
using System;
using System.Drawing.Printing;
using System.Linq;
using System.Printing;
using System.Runtime.CompilerServices;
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
        /// Builds a two-row table for StartYear. The first row holds the label Latitudes[0] and the
        /// house numbers 1 to 12. The second row holds Latitudes[1] and, under each house, either
        /// HouseMarks[0] or a pair of separators, chosen from the status bytes that
        /// CallLkVarshHouseStatus returns. The table sits in a Viewbox inside a one-cell frame
        /// grid, and only the frame is added to Page.
        /// </summary>
        void AddHouseStatusGrid(double left, double right, double top, double bottom, double width, double height)
        {
            double x = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            BaseOffset = 0;
            SetPageScale(width, height);
            // These page coordinates are taken after SetPageScale has been called for this box's
            // width and height.
            double pageLeft = ToPageX(x);
            double pageTop = ToPageY(top);
            double scale = ScaleX;
            // The smaller of the two axis scales is used for the fonts so text does not outgrow
            // either dimension.
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // The cast truncates toward zero. For example, BaseSize plus Padding of 10 at a scale
            // of 0.85 gives 8.5, stored as 8; CellFontSize works the same way from ValueBaseSize.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            Grid table = new Grid();
            // The table gets the box size scaled by WidthScale and HeightScale. Its columns add up
            // to 52 plus 12 times 34, which is 460 units times ScaleX, and the Viewbox scales the
            // finished table to fit the frame.
            table.Width = width * this.WidthScale;
            table.Height = height * this.HeightScale;
            ColumnDefinition column = new ColumnDefinition();
            // The first column holds the row label and is wider; the next twelve are one per
            // house, 13 columns in all, matching column indexes 0 to 12 below.
            column.Width = new GridLength(52d * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(34d * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(34d * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(34d * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(34d * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(34d * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(34d * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(34d * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(34d * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(34d * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(34d * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(34d * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(34d * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(34d * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            TextBlock cell;
            // Starts at -1 so the first added row becomes row 0.
            int row = -1;
            // The frame is a single-cell grid whose only child is the Viewbox, so the frame's size
            // and margin decide where the table lands on the page.
            Grid frame = new Grid();
            frame.RowDefinitions.Add(new RowDefinition());
            frame.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            // Only left and top are converted with ToPageX and ToPageY; the right and bottom
            // margins are used as passed in.
            frame.Margin = new Thickness(pageLeft, pageTop, rightMargin, bottomMargin);
            frame.Width = width * this.WidthScale;
            frame.Height = height * this.HeightScale;
            frame.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            // Left alignment keeps the table against the frame's left edge when the uniform scale
            // leaves spare width.
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            // Uniform stretch scales the whole table to fit the frame while keeping its aspect
            // ratio.
            viewbox.Stretch = Stretch.Uniform;
            // mark is overwritten for every house in the second row, so its starting value is
            // never shown.
            string mark = "";
            byte[] status = null;
            DallaRa.LalKitab lalKitab = new DallaRa.LalKitab();
            // status starts as null and is filled through ref for StartYear; the second row
            // indexes it directly.
            lalKitab.CallLkVarshHouseStatus(ref status, StartYear);
            // Latitudes is a shared field and is replaced here with the expanded tLKVarshHouse
            // template. The template must give at least two entries, because index 0 labels the
            // number row and index 1 labels the status row.
            Latitudes = GlobalState.ExpandTemplateSegments(StringResources.GetString("tLKVarshHouse"), ref StringResources);
            // A row definition is added before row is raised, so row always names the row just
            // added.
            table.RowDefinitions.Add(new RowDefinition());
            row = row + 1;
            cell = new TextBlock();
            cell.FontSize = this.SmallFontSize2;
            cell.FontFamily = this.Fonts.TextFamily11;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.Text = Latitudes[0];
            table.Children.Add(cell);
            // The header cells use CellFontSize and TextFamily25 in ThemeColor05, unlike the
            // labels, which use SmallFontSize2 and TextFamily11 in ThemeColor03.
            for (int house = 1; house <= 12; house++)
            {
                cell = new TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFamily25;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, house);
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.Text = house.ToString();
                table.Children.Add(cell);
            }
            table.RowDefinitions.Add(new RowDefinition());
            row = row + 1;
            cell = new TextBlock();
            cell.FontSize = SmallFontSize2;
            cell.FontFamily = Fonts.TextFamily11;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.Text = Latitudes[1];
            table.Children.Add(cell);
            for (int house = 1; house <= 12; house++)
            {
                // status is indexed by house number 1 to 12, so it must hold at least 13 entries;
                // entry 0 is never read, and a value of 1 marks the house.
                if (status[house] == 1)
                {
                    mark = HouseMarks[0];
                }
                else
                {
                    // Houses without the mark show two separators so every column has text of
                    // similar width.
                    mark = Separator + Separator;
                }
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily11;
                // The house marks use ThemeColor10, which sets them apart from the labels and the
                // house numbers.
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, house);
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.Text = mark;
                table.Children.Add(cell);
            }
            // The nesting is table inside Viewbox inside frame, and nothing appears until the
            // frame is added to Page on the last line.
            viewbox.Child = table;
            frame.Children.Add(viewbox);
            Page.Children.Add(frame);
        }
        /// <summary>
        /// Prints a one-line heading from two parts: segment 3 of PrnLKHeadStr plus a space, and
        /// the year range. The texts, families and sizes arrays are matched by index, and
        /// AddStyledRuns lays each part out in its own font and size inside the box.
        /// </summary>
        void AddYearHeader(double left, double right, double top, double bottom, double width, double height)
        {
            // Both starting values are replaced before use, so only the array length of two
            // matters here.
            string[] texts = new[] {
                "दशा",
                ""
            };
            // Segment 3 of the expanded PrnLKHeadStr template is used, so that template must
            // expand to at least four entries.
            texts[0] = GlobalState.ExpandTemplateSegments(StringResources.GetString("PrnLKHeadStr"), ref StringResources)[3] + " ";
            // The heading spans two calendar years, for example 2020 gives 2020-2021.
            texts[1] = System.Convert.ToString(StartYear) + "-" + System.Convert.ToString(StartYear + 1);
            FontFamily[] families = new FontFamily[] {
                Fonts.TextFamily09,
                Fonts.TextFamily25
            };
            int[] sizes = new int[] {
                HeaderFontSize,
                0
            };
            sizes[0] = HeaderFontSize;
            // ChartType 0 uses the full header size for the year range; other chart types use a
            // size 3 points smaller.
            if (ChartType == 0)
            {
                sizes[1] = HeaderFontSize;
            }
            else
            {
                sizes[1] = HeaderFontSize - 3;
            }
            AddStyledRuns(texts, families, sizes, left, right, top, bottom, width, height);
        }
        /// <summary>
        /// Prints a centred two-line block. The first line shows segment 2 of PrnLKHeadStr followed
        /// by the age. The second line shows segment 3, Separator and the current period text from
        /// LeoDashaDisplay. The method also sets the shared DallaRa.GlobalFunction.Dashadate, which
        /// keeps its value after the method returns.
        /// </summary>
        void AddBirthHeader(double left, double right, double top, double bottom, double width, double height)
        {
            double x = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            BaseOffset = 0;
            SetPageScale(width, height);
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // For example, TitleBaseSize plus Padding of 14 at a scale of 0.5 gives a title size
            // of 7.
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            // ChartType 0 and 11 keep the age at title size; other types print it 4 points smaller
            // before scaling.
            if (ChartType == 0 || ChartType == 11)
            {
                CellFontSize = (int)((TitleBaseSize + Padding) * scale);
            }
            else
            {
                // For example, with TitleBaseSize 14, Padding 0 and a scale of 1, the age is
                // printed at (14 - 4) * 1 = 10.
                CellFontSize = (int)((TitleBaseSize - 4 + Padding) * scale);
            }
            double pageLeft = ToPageX(x);
            double pageTop = ToPageY(top);
            // The outer panel is placed by its margin. The lines panel inside the Viewbox has the
            // same box size, so uniform stretch scales both lines together.
            StackPanel outer = new StackPanel();
            outer.Width = width * this.WidthScale;
            outer.Height = height * this.HeightScale;
            outer.Margin = new Thickness(pageLeft, pageTop, rightMargin, bottomMargin);
            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = Stretch.Uniform;
            StackPanel lines = new StackPanel();
            lines.Orientation = System.Windows.Controls.Orientation.Vertical;
            lines.Width = width * this.WidthScale;
            lines.Height = height * this.HeightScale;
            TextBlock title;
            // Each printed line is its own centred StackPanel holding one TextBlock, added in
            // order to the vertical lines panel.
            StackPanel linePanel = new StackPanel();
            linePanel.HorizontalAlignment = HorizontalAlignment.Center;
            title = new TextBlock();
            title.FontWeight = GetFontWeight(Fonts.TextStyle06);
            title.FontStyle = GetFontStyle(Fonts.TextStyle06);
            title.HorizontalAlignment = HorizontalAlignment.Center;
            // The title is built from two Runs so the title text and the age can differ in font
            // family and size while staying on one line.
            Run run = new Run();
            run.FontFamily = Fonts.TextFamily06;
            run.Text = GlobalState.ExpandTemplateSegments(StringResources.GetString("PrnLKHeadStr"), ref StringResources)[2];
            run.FontSize = TitleFontSize2;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            title.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            // The age shown counts the current year as the first, so a start year 30 after the
            // birth year shows 31.
            run.Text = " - " + System.Convert.ToString(System.Convert.ToInt32(StartYear - BirthData.DOB.Year) + 1);
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            title.Inlines.Add(run);
            linePanel.Children.Add(title);
            lines.Children.Add(linePanel);
            // The display object is created here, but its period text is read only after Dashadate
            // has been set below.
            LeoDashaDisplay dashaDisplay = new LeoDashaDisplay();
            linePanel = new StackPanel();
            linePanel.HorizontalAlignment = HorizontalAlignment.Center;
            title = new TextBlock();
            title.FontSize = TitleFontSize2;
            title.FontFamily = Fonts.TextFamily06;
            title.FontWeight = GetFontWeight(Fonts.TextStyle06);
            title.FontStyle = GetFontStyle(Fonts.TextStyle06);
            title.HorizontalAlignment = HorizontalAlignment.Center;
            title.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The period date is the birthday in the start year; a 29 February birth in a non-leap
            // year uses the last day of February.
            DallaRa.GlobalFunction.Dashadate = new DateTime(StartYear, BirthData.DOB.Month, Math.Min(BirthData.DOB.Day, DateTime.DaysInMonth(StartYear, BirthData.DOB.Month)));
            // dashaLine is another reference to the same TextBlock as title, so setting its Text
            // fills the block that is added next.
            TextBlock dashaLine = title;
            // The five parts are joined with no extra spacing, giving segment 3, a space,
            // Separator, a space and the period text.
            string[] parts = new[] {
                "",
                "",
                "",
                "",
                ""
            };
            parts[0] = GlobalState.ExpandTemplateSegments(StringResources.GetString("PrnLKHeadStr"), ref StringResources)[3];
            parts[1] = " ";
            parts[2] = Separator;
            parts[3] = " ";
            // The current period text is read after Dashadate is set, so it reflects the birthday
            // of the start year.
            parts[4] = dashaDisplay.GetCurrentDashaStr(ChartType, 11);
            dashaLine.Text = string.Concat(parts);
            linePanel.Children.Add(title);
            lines.Children.Add(linePanel);
            viewbox.Child = lines;
            outer.Children.Add(viewbox);
            Page.Children.Add(outer);
        }
        /// <summary>
        /// Prints segment 4 of the expanded PrnLKHeadStr template as a stretched title filling the
        /// box.
        /// </summary>
        void AddFirstSection(double left, double right, double top, double bottom, double width, double height)
        {
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(StringResources.GetString("PrnLKHeadStr"), ref StringResources)[4], left, right, top, bottom, width, height);
        }
        /// <summary>
        /// Prints segment 3 of PrnLKTevaNm as a title. AddTevaSection uses segments 0 to 2 of the
        /// same template as the three trait names.
        /// </summary>
        void AddNameSection(double left, double right, double top, double bottom, double width, double height)
        {
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(StringResources.GetString("PrnLKTevaNm"), ref StringResources)[3], left, right, top, bottom, width, height);
        }
        /// <summary>
        /// Prints three traits, each with a heading, a fixed description and a computed result. All
        /// the text goes into one justified PredictionBlock, and pages are broken inside the line
        /// loops when text overflows.
        /// </summary>
        void AddTevaSection(double left, double right, double top, double bottom, double width, double height)
        {
            // heading is used only in the second pass of each trait.
            string heading;
            // The key is recorded before the edited-text check so the section counts as rendered
            // even when an edited prediction replaces it.
            if (!RenderedKeys.Contains(CurrentKey))
            {
                RenderedKeys.Add(CurrentKey);
            }
            // An edited prediction, when present, is printed instead and the computed text is
            // skipped.
            if (TryPrintEditedPrediction(left, right, top, bottom, width, height))
            {
                return;
            }
            // The column layout is set up first, and PredictionBlock later takes its width from
            // ContentPanel.Width.
            SetupColumnLayout(left, right, top, bottom, width, height);
            // HeaderTexts entries 0 to 2 are the trait descriptions and Latitudes entries 0 to 2
            // are the trait names. Reassigning Latitudes replaces the house labels that
            // AddHouseStatusGrid stored there.
            HeaderTexts = GlobalState.ExpandTemplateSegments(StringResources.GetString("PrnLKTevaDetails"), ref StringResources);
            Latitudes = GlobalState.ExpandTemplateSegments(StringResources.GetString("PrnLKTevaNm"), ref StringResources);
            byte[] tevaResults;
            DallaRa.LalKitab lalKitab = new DallaRa.LalKitab();
            // tevaResults comes back through out, and entries 0 to 2 are read in the second
            // passes.
            lalKitab.CallGetLkTeva(out tevaResults);
            // consumed holds the number of characters the latest AddFittedRun call placed.
            int consumed = 0;
            string[] results;
            int pass = 0;
            ResetMeasure();
            string[] lines = null;
            string line = "";
            string fittedText = "";
            SectionStack = new StackPanel();
            // The block has a fixed height, BlockHeight2, and wraps justified text. Every line and
            // spacer of the three traits is appended to its Inlines.
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            TextBlock spacer = new TextBlock();
            PredictionFont = Fonts.TextFamily11;
            // Three traits, each done in two passes: pass 0 prints the trait name and its fixed
            // description, pass 1 prints the computed result chosen by tevaResults for that trait.
            for (byte teva = 0; teva < 3; teva++)
            {
                pass = 0;
                // The while loop with pass runs exactly twice per trait, ending through the break
                // below.
                while (true)
                {
                    int detailLine, resultLine;
                    if (pass == 0)
                    {
                        // The trait name is added as a centred heading across the scaled width
                        // before its text is laid out.
                        AddCenteredSection(Latitudes[(int)teva], width * ScaleX, Fonts.TextFamily04, left, top, width, height);
                        // The shared gPredictionText is overwritten with the trait description,
                        // and anything left there by earlier code is discarded.
                        DallaRa.GlobalFunction.gPredictionText = HeaderTexts[(int)teva];
                        // Trailing line breaks are trimmed so the split does not yield empty last
                        // lines that would add blank gaps at the end of the block.
                        while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                        {
                            // For example, "abc\r\n\r\n" loses two characters on each pass and
                            // ends as "abc".
                            DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                        }
                        string[] separators = new[] {
                            "\r\n"
                        };
                        // StringSplitOptions.None keeps empty entries, so "a\r\n\r\nb" splits into
                        // "a", "" and "b", and the blank middle entry reaches the rule below.
                        lines = DallaRa.GlobalFunction.gPredictionText.Split(separators, StringSplitOptions.None);
                        for (detailLine = 0; detailLine < lines.Length; detailLine++)
                        {
                            line = lines[detailLine];
                            // Blank source lines are dropped while OverflowState is 0 and kept
                            // otherwise; a kept blank line adds an empty run and raises
                            // EmptyLineCount, which counts vertical gaps.
                            if (!(OverflowState == 0) || !(lines[detailLine] == ""))
                            {
                                if (line.Length == 0)
                                {
                                    EmptyLineCount += 1;
                                }
                                // For example, a 120-character line from which AddFittedRun places
                                // 80 leaves 40 characters. Since text remains, FinishPageAndStart
                                // opens a new page, and the next pass places the rest.
                                do
                                {
                                    if (line.Length > 0)
                                    {
                                        // The line is passed with its line break restored because
                                        // the split removed it; lines.Length is passed as the
                                        // number of lines in this text block.
                                        AppendFittedLine(width * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                                    }
                                    else
                                    {
                                        fittedText = "";
                                    }
                                    // AddFittedRun returns how many characters of the line it
                                    // placed, so the Substring call keeps only the part still to
                                    // print; a return larger than the line length would throw.
                                    consumed = TextLayout.AddFittedRun(fittedText, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                    line = line.Substring(consumed);
                                    // Leave only when the line is used up and either the block did
                                    // not overflow (OverflowState 100) or this is the last source
                                    // line; otherwise a fresh page is started even with nothing
                                    // left of this line, so the next line begins on a new page.
                                    if (line.Length <= 0 && (OverflowState != 100 || detailLine >= lines.Length - 1))
                                    {
                                        break;
                                    }
                                    // The new page is started with right and bottom margins of 0,
                                    // not with this method's right and bottom.
                                    FinishPageAndStart(left, 0d, top, 0d, width, height);
                                }
                                while (line.Length > 0);
                            }
                        }
                        // After each text block a half-height empty spacer is added and counted in
                        // EmptyLineCount so the measured height keeps pace with what is drawn.
                        EmptyLineCount += 1;
                        fittedText = "";
                        spacer = new TextBlock();
                        // The spacer has a font size of 6 times FontScale and a line height of
                        // half the scaled line spacing; for example, LineSpacing 12 at FontScale 1
                        // gives 6. Adding a TextBlock to Inlines wraps it in an InlineUIContainer.
                        spacer.FontSize = 6d * FontScale;
                        spacer.Text = fittedText;
                        spacer.LineHeight = LineSpacing * FontScale / 2d;
                        spacer.Width = ContentPanel.Width;
                        PredictionBlock.Inlines.Add(spacer);
                    }
                    else
                    {
                        // The result heading is segment 5 of PrnMatchStr, the same for all three
                        // traits.
                        heading = GlobalState.ExpandTemplateSegments(StringResources.GetString("PrnMatchStr"), ref StringResources)[5];
                        AddCenteredSection(heading, width * ScaleX, Fonts.TextFamily04, left, top, width, height);
                        // The trait number picks the template of result strings: 0 uses
                        // PrnLKRatandh, 1 uses PrnLKDharmi, and 2 uses PrnLKNaabalig.
                        if (teva == 0)
                        {
                            results = GlobalState.ExpandTemplateSegments(StringResources.GetString("PrnLKRatandh"), ref StringResources);
                        }
                        else
                        {
                            if (teva == 1)
                            {
                                results = GlobalState.ExpandTemplateSegments(StringResources.GetString("PrnLKDharmi"), ref StringResources);
                            }
                            else
                            {
                                results = GlobalState.ExpandTemplateSegments(StringResources.GetString("PrnLKNaabalig"), ref StringResources);
                            }
                        }
                        // tevaResults holds, per trait, an index into that trait's result strings;
                        // an index at or past the end of results throws.
                        DallaRa.GlobalFunction.gPredictionText = results[(int)tevaResults[(int)teva]];
                        while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                        {
                            DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                        }
                        // resultText takes the trimmed text, and the result lines follow the same
                        // fitting and page-break rules as the description.
                        string resultText = DallaRa.GlobalFunction.gPredictionText;
                        string[] separators = new[] {
                                "\r\n"
                            };
                        lines = resultText.Split(separators, StringSplitOptions.None);
                        for (resultLine = 0; resultLine < lines.Length; resultLine++)
                        {
                            line = lines[resultLine];
                            if (!(OverflowState == 0) || !(lines[resultLine] == ""))
                            {
                                if (line.Length == 0)
                                {
                                    EmptyLineCount += 1;
                                }
                                do
                                {
                                    if (line.Length > 0)
                                    {
                                        AppendFittedLine(width * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                                    }
                                    else
                                    {
                                        fittedText = "";
                                    }
                                    consumed = TextLayout.AddFittedRun(fittedText, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                    line = line.Substring(consumed);
                                    if (line.Length <= 0 && (OverflowState != 100 || resultLine >= lines.Length - 1))
                                    {
                                        break;
                                    }
                                    FinishPageAndStart(left, 0d, top, 0d, width, height);
                                }
                                while (line.Length > 0);
                            }
                        }
                        // The same half-height spacer closes the result text, so every trait's
                        // pass 1 ends with one spacer.
                        EmptyLineCount += 1;
                        fittedText = "";
                        spacer = new TextBlock();
                        spacer.FontSize = 6d * FontScale;
                        spacer.Text = fittedText;
                        spacer.LineHeight = LineSpacing * FontScale / 2d;
                        spacer.Width = ContentPanel.Width;
                        PredictionBlock.Inlines.Add(spacer);
                    }
                    // Only two passes per trait: the loop ends after pass 1.
                    if (pass != 0)
                    {
                        break;
                    }
                    pass++;
                }
            }
            // The filled block is attached to the page only after all text is placed; pages
            // started by FinishPageAndStart in between are handled there.
            SectionStack.Children.Add(PredictionBlock);
            // The attach order is PredictionBlock into SectionStack, SectionStack into
            // ContentPanel, then ContentPanel into Page.
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }
        /// <summary>
        /// Works like AddYearHeader, but the title comes from table header 0 of LkVarshPred for the
        /// current ChartType, and both fonts come from a freshly loaded scheme rather than from
        /// Fonts.
        /// </summary>
        void AddVarshHeader(double left, double right, double top, double bottom, double width, double height)
        {
            // Header index 0 is the table title; indexes 1 to 9 head the readings in
            // AddReadingSection.
            string header = DallaRa.GlobalFunction.GetTable_Header("LkVarshPred", this.ChartType, 0);
            ThemePalette scheme;
            scheme = default(ThemePalette);
            // The default value is replaced at once, and families below read TextFamily09 and
            // TextFamily25 from this loaded scheme.
            scheme = GlobalState.LoadFontSchemeWithCount();
            string[] texts = new[] {
                "वर्षफल",
                ""
            };
            // Only the length of the starting array matters, since both entries are replaced
            // before AddStyledRuns is called.
            texts[0] = header + " ";
            texts[1] = System.Convert.ToString(StartYear) + "-" + System.Convert.ToString(StartYear + 1);
            FontFamily[] families = new FontFamily[] {
                scheme.TextFamily09,
                scheme.TextFamily25
            };
            int[] sizes = new int[] {
                HeaderFontSize,
                0
            };
            sizes[0] = HeaderFontSize;
            // As in the year header, only ChartType 0 keeps the year range at full header size.
            if (ChartType == 0)
            {
                sizes[1] = HeaderFontSize;
            }
            else
            {
                sizes[1] = HeaderFontSize - 3;
            }
            AddStyledRuns(texts, families, sizes, left, right, top, bottom, width, height);
        }
        /// <summary>
        /// Prints ten readings for StartYear into one PredictionBlock, which is attached to Page at
        /// the end. Readings 1 to 9 each get a table heading. The tenth adds the table notes, the
        /// reading fetched with index 0, and then the closing LKReading text, breaking pages
        /// whenever a line overflows.
        /// </summary>
        void AddReadingSection(double left, double right, double top, double bottom, double width, double height)
        {
            if (!RenderedKeys.Contains(CurrentKey))
            {
                RenderedKeys.Add(CurrentKey);
            }
            if (TryPrintEditedPrediction(left, right, top, bottom, width, height))
            {
                return;
            }
            SetupColumnLayout(left, right, top, bottom, width, height);
            int consumed = 0;
            string noteText = "";
            // A single LalKitab instance serves all ten fetches.
            DallaRa.LalKitab lalKitab = new DallaRa.LalKitab();
            ResetMeasure();
            string[] lines = null;
            string line = "";
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            string fittedText;
            ThemePalette scheme;
            scheme = default(ThemePalette);
            TextBlock spacer = new TextBlock();
            // Readings 1 to 9 each fetch a reading and print its table heading; reading 10 fetches
            // with index 0 and prints the table notes in place of a heading, then a closing text.
            for (byte reading = 1; reading <= 10; reading++)
            {
                if (reading == 10)
                {
                    // CallGetLkReading leaves its text in gPredictionText, which the lines below
                    // read and trim.
                    lalKitab.CallGetLkReading(2, 0, 0, ChartType, StartYear);
                }
                else
                {
                    // The reading number is the third argument; the other arguments are the same
                    // for every fetch apart from reading 10, which passes 0 for the third.
                    lalKitab.CallGetLkReading(2, 0, reading, ChartType, StartYear);
                }
                while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
                {
                    DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
                }
                // Readings 1 to 9 print table header entries 1 to 9 of LkVarshPred, centred in
                // TextFamily04 of a scheme reloaded for each reading.
                if (reading < 10)
                {
                    fittedText = DallaRa.GlobalFunction.GetTable_Header("LkVarshPred", this.ChartType, reading);
                    scheme = GlobalState.LoadFontSchemeWithCount();
                    AddCenteredSection(fittedText, width * ScaleX, scheme.TextFamily04, left, top, width, height);
                }
                else
                {
                    // The notes are printed in ThemeColor03, not in ThemeColor27 like the
                    // readings. Because the font choice below runs later in the pass, the notes
                    // use whatever PredictionFont the ninth reading left.
                    noteText = DallaRa.GlobalFunction.GetTable_Notes("LkVarshPred", this.ChartType, 0);
                    do
                    {
                        // The whole note text is passed as one line with a line count of 1, since
                        // it is not split on line breaks.
                        AppendFittedLine(width * ScaleX, BlockHeight2, noteText + "\r\n", LineSpacing2, out fittedText, ref OverflowState, 1);
                        consumed = TextLayout.AddFittedRun(fittedText, noteText, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor03, PredictionBlock);
                        noteText = noteText.Substring(consumed);
                        // The notes have no line count other than 1, so only the overflow state
                        // decides whether another page is needed after the text is used up.
                        if (noteText.Length <= 0 && OverflowState != 100)
                        {
                            break;
                        }
                        FinishPageAndStart(left, 0d, top, 0d, width, height);
                    }
                    while (noteText.Length > 0);
                    // After the notes, a half-height spacer separates them from the reading 10
                    // text that follows.
                    EmptyLineCount += 1;
                    fittedText = "";
                    spacer = new TextBlock();
                    spacer.FontSize = 6d * FontScale;
                    spacer.Text = fittedText;
                    spacer.LineHeight = LineSpacing * FontScale / 2d;
                    spacer.Width = ContentPanel.Width;
                    PredictionBlock.Inlines.Add(spacer);
                }
                scheme = default(ThemePalette);
                // The scheme is loaded again here so the font choice below reads its families.
                scheme = GlobalState.LoadFontSchemeWithCount();
                // The font for the reading text follows PredictionFontFamily: 1 and 2 pick a
                // family, any other value keeps the font from the previous reading.
                if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
                {
                    PredictionFont = scheme.TextFamily11;
                }
                else
                {
                    if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
                    {
                        PredictionFont = scheme.TextFamily16;
                    }
                }
                // readingText holds the trimmed text fetched at the start of this pass, which the
                // notes branch did not change.
                string readingText = DallaRa.GlobalFunction.gPredictionText;
                int readingLine;
                string[] separators = new[] {
                    "\r\n"
                };
                lines = readingText.Split(separators, StringSplitOptions.None);
                // Each reading line goes through the same blank-line rule and fit, advance and
                // new-page loop as in AddTevaSection.
                for (readingLine = 0; readingLine < lines.Length; readingLine++)
                {
                    line = lines[readingLine];
                    if (!(OverflowState == 0) || !(lines[readingLine] == ""))
                    {
                        if (line.Length == 0)
                        {
                            EmptyLineCount += 1;
                        }
                        do
                        {
                            if (line.Length > 0)
                            {
                                AppendFittedLine(width * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                            }
                            else
                            {
                                fittedText = "";
                            }
                            consumed = TextLayout.AddFittedRun(fittedText, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                            line = line.Substring(consumed);
                            if (line.Length <= 0 && (OverflowState != 100 || readingLine >= lines.Length - 1))
                            {
                                break;
                            }
                            FinishPageAndStart(left, 0d, top, 0d, width, height);
                        }
                        while (line.Length > 0);
                    }
                }
                // Every reading, including the tenth, is followed by one half-height spacer before
                // the next reading starts.
                EmptyLineCount += 1;
                fittedText = "";
                spacer = new TextBlock();
                spacer.FontSize = 6d * FontScale;
                spacer.Text = fittedText;
                spacer.LineHeight = LineSpacing * FontScale / 2d;
                spacer.Width = ContentPanel.Width;
                PredictionBlock.Inlines.Add(spacer);
                if (reading == 10)
                {
                    // Raising reading to 11 here ends the loop after this pass, so the closing
                    // text prints once and is not fetched again.
                    reading++;
                    // The closing text replaces gPredictionText. Unlike the readings, it is not
                    // trimmed, so trailing line breaks become empty entries that the blank-line
                    // rule then handles.
                    DallaRa.GlobalFunction.gPredictionText = GlobalState.ExpandTemplateSegments(StringResources.GetString("LKReading"), ref StringResources)[0];
                    // The closing text always uses the standard text family, whatever the readings
                    // set.
                    PredictionFont = Fonts.TextFamily11;
                    string closingText = DallaRa.GlobalFunction.gPredictionText;
                    string[] closingSeparators = new[] {
                            "\r\n"
                        };
                    lines = closingText.Split(closingSeparators, StringSplitOptions.None);
                    // No spacer follows the closing text, so the block ends right after its last
                    // line.
                    for (int closingLine = 0; closingLine < lines.Length; closingLine++)
                    {
                        line = lines[closingLine];
                        if (!(OverflowState == 0) || !(lines[closingLine] == ""))
                        {
                            if (line.Length == 0)
                            {
                                EmptyLineCount += 1;
                            }
                            do
                            {
                                if (line.Length > 0)
                                {
                                    AppendFittedLine(width * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                                }
                                else
                                {
                                    fittedText = "";
                                }
                                consumed = TextLayout.AddFittedRun(fittedText, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                                line = line.Substring(consumed);
                                if (line.Length <= 0 && (OverflowState != 100 || closingLine >= lines.Length - 1))
                                {
                                    break;
                                }
                                FinishPageAndStart(left, 0d, top, 0d, width, height);
                            }
                            while (line.Length > 0);
                        }
                    }
                }
            }
            // The block is attached only after all ten readings and the closing text have been
            // placed.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }
        void AddSummarySection(double left, double right, double top, double bottom, double width, double height)
        {
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(StringResources.GetString("PrnLKHeadStr"), ref StringResources)[7], left, right, top, bottom, width, height);
        }
        /// <summary>
        /// Prints segment 0 of the LKNote template as one justified block in TextFamily11, with no
        /// heading and no trailing spacer. It uses the same recording, edited-text check and line
        /// fitting as the other text sections.
        /// </summary>
        void AddNoteSection(double left, double right, double top, double bottom, double width, double height)
        {
            if (!RenderedKeys.Contains(CurrentKey))
            {
                RenderedKeys.Add(CurrentKey);
            }
            if (TryPrintEditedPrediction(left, right, top, bottom, width, height))
            {
                return;
            }
            SetupColumnLayout(left, right, top, bottom, width, height);
            int consumed = 0;
            // gPredictionText is set before ResetMeasure, and the text is split as it is, without
            // trimming trailing line breaks.
            DallaRa.GlobalFunction.gPredictionText = GlobalState.ExpandTemplateSegments(StringResources.GetString("LKNote"), ref StringResources)[0];
            PredictionFont = Fonts.TextFamily11;
            ResetMeasure();
            string[] lines = null;
            string line = "";
            SectionStack = new StackPanel();
            // The block is set up the same way as in the other text sections: fixed height
            // BlockHeight2, the width of ContentPanel, and justified wrapping.
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            string fittedText;
            string[] separators = new[] {
                "\r\n"
            };
            // The note text is split on line breaks and wrapped the same way as the readings,
            // moving to a new page when a line does not fit.
            lines = DallaRa.GlobalFunction.gPredictionText.Split(separators, StringSplitOptions.None);
            for (int noteLine = 0; noteLine < lines.Length; noteLine++)
            {
                line = lines[noteLine];
                if (!(OverflowState == 0) || !(lines[noteLine] == ""))
                {
                    if (line.Length == 0)
                    {
                        EmptyLineCount += 1;
                    }
                    do
                    {
                        if (line.Length > 0)
                        {
                            AppendFittedLine(width * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fittedText, ref OverflowState, lines.Length);
                        }
                        else
                        {
                            fittedText = "";
                        }
                        consumed = TextLayout.AddFittedRun(fittedText, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                        line = line.Substring(consumed);
                        // A line counts as finished when nothing is left of it and either the
                        // block did not overflow or it is the last note line; otherwise the loop
                        // starts a new page before going on.
                        if (line.Length <= 0 && (OverflowState != 100 || noteLine >= lines.Length - 1))
                        {
                            break;
                        }
                        FinishPageAndStart(left, 0d, top, 0d, width, height);
                    }
                    while (line.Length > 0);
                }
            }
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }
    }
}

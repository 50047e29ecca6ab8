/*
 * Builds the printed favourable-points content as WPF elements and appends them to the current
 * Page. Two grid builders fetch the calculated values from Remedies.CallFavourablePointsCalc, turn
 * their numeric codes into localized names, and lay out a two-column label/value table inside a
 * Viewbox. The text builder flows a long localized passage over as many pages as it needs,
 * starting new pages through StartPage, AddTitle and AddCurrentPage. All three share the control's
 * scale fields, which CalculateScale sets before any scaled size is read. They also write
 * font-size and name-list fields that later steps and other members of the class read.
 */
using System;
using System.Printing;
using System.Resources;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls;
using System.Data;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Builds the 20-row favourable-points table and adds it to Page. Font sizes here are
        /// damped toward the design size, and borders and rules are drawn only when DrawBorders is
        /// set.
        /// </summary>
        private void BuildListingGrid(double left, double right, double top, double bottom, double width, double height)
        {
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            // BaseOffset is cleared and CalculateScale runs before any scale field or
            // ScaleHorizontal/ScaleVertical is read below, so every size on this page uses the
            // current width and height.
            BaseOffset = 0;
            CalculateScale(width, height);
            double scaledLeft = ScaleHorizontal(leftMargin);
            double scaledTop = ScaleVertical(top);
            // The smaller of the two axis scales is used so that text is sized for the tighter
            // dimension.
            double scale = HorizontalScale;
            if (HorizontalScale > VerticalScale)
            {
                scale = VerticalScale;
            }
            // Pulls the scale halfway back toward 1 so fonts change less than the page does. For
            // example, 0.6 becomes 0.8 and 1.4 becomes 1.2.
            scale = (scale + 1) / 2;
            FontScale = scale;
            // Padding is added before scaling, and the int cast truncates. A base plus padding of
            // 12 at scale 0.8 gives 9.6, which is stored as 9.
            SmallFontSize2 = (int)(((double)(BaseSize + Padding)) * scale);
            HeaderFontSize = (int)(((double)(HeaderFontBase + Padding)) * scale);
            LabelFontSize = (int)(((double)(LabelFontBase + Padding)) * scale);
            TitleFontSize2 = (int)(((double)(TitleFontBase2 + Padding)) * scale);
            CellFontSize = (int)(((double)(ValueBaseSize + Padding)) * scale);
            Grid table = new Grid();
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;
            ColumnDefinition column = new ColumnDefinition();
            // Fixed design widths of 180 and 272 units for the label and value columns, stretched
            // only by the horizontal scale.
            column.Width = new GridLength(180 * HorizontalScale);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(272 * HorizontalScale);
            table.ColumnDefinitions.Add(column);
            TextBlock cell;
            // Starts at -1 so the first increment in the loop yields row 0. After the loop it
            // holds the last row index, 19, which the rule helpers use.
            int row = -1;
            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            // The Viewbox later gets Stretch.Fill, so the table is stretched to the container on
            // each axis independently and may lose its aspect ratio.
            Viewbox viewbox = new Viewbox();
            // Only the left and top margins are scaled. The right and bottom values are applied
            // exactly as passed in.
            container.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Fill;
            string[] values = null;
            Remedies remedies = new Remedies();
            // Remedies fills the array through the ref argument. The loop below reads indices 0 to
            // 19 by position, so each slot has a fixed meaning.
            remedies.CallFavourablePointsCalc(ref values);
            // The two label resources are joined with SegmentSeparator so they expand into one
            // array. The loop reads entries 0 to 19 from it as row labels.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lFavourabllepoints1") + GlobalState.SegmentSeparator + LanguageResources.GetString("lFavourabllepoints2"), ref LanguageResources);
            // Each of these lists maps a numeric code from values to a localized name. They are
            // stored in fields shared with BuildFavourablePointsGrid.
            StoneNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavStoneNm"), ref LanguageResources);
            GodNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstGodNm"), ref LanguageResources);
            OtherStoneNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstOtherStoneNm"), ref LanguageResources);
            MetalNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavMetalNm"), ref LanguageResources);
            FavColorNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavColorNm"), ref LanguageResources);
            DirectionNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavDirectionNm"), ref LanguageResources);
            TimeNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavTimeNm"), ref LanguageResources);
            CerealNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstCerealsNm"), ref LanguageResources);
            LiquidNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstLiquidsNm"), ref LanguageResources);
            ItemNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstItemNm"), ref LanguageResources);
            int first = 0;
            int count = 20;
            string text = "";
            string[] parts;
            int index;
            byte weekdayIndex;
            byte planetIndex;
            byte signIndex;
            byte signIndex2;
            byte stoneIndex;
            byte itemIndex;
            // One pass adds one grid row holding a label cell in column 0 and a value cell in
            // column 1.
            for (index = first; index < count; index++)
            {
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                cell = new TextBlock();
                cell.FontSize = LabelFontSize;
                cell.FontFamily = Fonts.TextFamily03;
                cell.FontWeight = ToFontWeight(Fonts.TextStyle03);
                cell.FontStyle = ToFontStyle(Fonts.TextStyle03);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Margin = new Thickness(CellIndent, 0, 0, 0);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                cell.Text = HeaderTexts[index];
                table.Children.Add(cell);
                cell = new TextBlock();
                // The first five values are shown as raw text in the cell font. Every later row
                // holds codes that are looked up as names and shown in the smaller font.
                if (index < 5)
                {
                    cell.FontSize = CellFontSize;
                    cell.FontFamily = Fonts.TextFamily25;
                }
                else
                {
                    cell.FontSize = SmallFontSize2;
                    cell.FontFamily = Fonts.TextFamily05;
                }
                cell.FontWeight = ToFontWeight(Fonts.TextStyle05);
                cell.FontStyle = ToFontStyle(Fonts.TextStyle05);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 1);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Margin = new Thickness(CellIndent, 0, 0, 0);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // Picks the conversion for the value by row position. Some rows hold a single
                // code, and rows 5, 6, 7, 8, 11 and 17 hold comma-separated code lists.
                if (index < 5)
                {
                    cell.Text = values[index];
                }
                else if (index == 5)
                {
                    // Each code in the list is trimmed, parsed and mapped to a name, followed by
                    // SeparatorText and a space. An empty value splits into one empty string,
                    // which Convert.ToInt32 rejects with a FormatException.
                    parts = values[index].Split(',');
                    text = "";
                    for (weekdayIndex = 0; weekdayIndex < parts.Length; weekdayIndex++)
                    {
                        text += WeekdayNames[Convert.ToInt32(parts[weekdayIndex].Trim())] + SeparatorText + " ";
                    }
                    // Cuts the last two characters. With a one-character SeparatorText, "1, 4"
                    // becomes the two names joined by separator and space, without the trailing
                    // pair.
                    text = text.Substring(0, text.Length - 2);
                    cell.Text = text;
                }
                else if (index == 6)
                {
                    parts = values[index].Split(',');
                    text = "";
                    for (planetIndex = 0; planetIndex < parts.Length; planetIndex++)
                    {
                        // Planet codes use PlanetNames here, while BuildFavourablePointsGrid uses
                        // PlanetNames2.
                        text += PlanetNames[Convert.ToInt32(parts[planetIndex].Trim())] + SeparatorText + " ";
                    }
                    text = text.Substring(0, text.Length - 2);
                    cell.Text = text;
                }
                else if (index == 7)
                {
                    parts = values[index].Split(',');
                    text = "";
                    for (signIndex = 0; signIndex < parts.Length; signIndex++)
                    {
                        // Rows 7 and 8 both map their codes through SignNames2.
                        text += SignNames2[Convert.ToInt32(parts[signIndex].Trim())] + SeparatorText + " ";
                    }
                    text = text.Substring(0, text.Length - 2);
                    cell.Text = text;
                }
                else if (index == 8)
                {
                    parts = values[index].Split(',');
                    text = "";
                    for (signIndex2 = 0; signIndex2 < parts.Length; signIndex2++)
                    {
                        text += SignNames2[Convert.ToInt32(parts[signIndex2].Trim())] + SeparatorText + " ";
                    }
                    text = text.Substring(0, text.Length - 2);
                    cell.Text = text;
                }
                else if (index == 9)
                {
                    // Single-code rows parse the whole value string as one index into its name
                    // list.
                    cell.Text = GodNames[Convert.ToInt32(values[index])];
                }
                else if (index == 10)
                {
                    cell.Text = StoneNames[Convert.ToInt32(values[index])];
                }
                else if (index == 11)
                {
                    parts = values[index].Split(',');
                    text = "";
                    for (stoneIndex = 0; stoneIndex < parts.Length; stoneIndex++)
                    {
                        text += OtherStoneNames[Convert.ToInt32(parts[stoneIndex].Trim())] + SeparatorText + " ";
                    }
                    text = text.Substring(0, text.Length - 2);
                    cell.Text = text;
                }
                else if (index == 12)
                {
                    // Row 12 uses the same StoneNames list as row 10.
                    cell.Text = StoneNames[Convert.ToInt32(values[index])];
                }
                else if (index == 13)
                {
                    cell.Text = MetalNames[Convert.ToInt32(values[index])];
                }
                else if (index == 14)
                {
                    cell.Text = FavColorNames[Convert.ToInt32(values[index])];
                }
                else if (index == 15)
                {
                    cell.Text = DirectionNames[Convert.ToInt32(values[index])];
                }
                else if (index == 16)
                {
                    cell.Text = TimeNames[Convert.ToInt32(values[index])];
                }
                else if (index == 17)
                {
                    parts = values[index].Split(',');
                    text = "";
                    for (itemIndex = 0; itemIndex < parts.Length; itemIndex++)
                    {
                        text += ItemNames[Convert.ToInt32(parts[itemIndex].Trim())] + SeparatorText + " ";
                    }
                    text = text.Substring(0, text.Length - 2);
                    // The trailing separator is trimmed in the same way as the other list rows.
                    cell.Text = text;
                }
                else if (index == 18)
                {
                    cell.Text = CerealNames[Convert.ToInt32(values[index])];
                }
                else if (index == 19)
                {
                    cell.Text = LiquidNames[Convert.ToInt32(values[index])];
                }
                table.Children.Add(cell);
            }
            // Borders and internal rules are added only in this branch. Otherwise the bare table
            // goes straight into the Viewbox.
            if (DrawBorders)
            {
                Border border = new Border();
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderCornerRadius);
                int columnIndex = 1;
                // Both rule helpers receive the table by ref. The vertical rules start at row 0
                // and use the value column's index. The row rules span row 0 through the last row
                // built.
                AddVerticalRules(ref table, 0, row + 1, columnIndex);
                AddRangeRowRules(ref table, 0, columnIndex + 1, row);
                border.Child = table;
                viewbox.Child = border;
            }
            else
            {
                viewbox.Child = table;
            }
            container.Children.Add(viewbox);
            // The finished block is appended to whatever page is current in Page.
            Page.Children.Add(container);
        }

        /// <summary>
        /// Lays out the favourable-points title and its long body text. It splits the body across
        /// pages by repeatedly fitting the remaining text with FitTextLines and starting a fresh
        /// page for each leftover part.
        /// </summary>
        private void BuildFavourablePointsText(double width, double height)
        {
            double offsetLeft = 0;
            double offsetTop = 0;
            double offsetBottom = 0;
            BaseOffset = 0;
            CalculateScale(width, height);
            double marginLeft = ScaleHorizontal(offsetLeft);
            double marginTop = ScaleVertical(offsetTop);
            StackPanel panel = new StackPanel();
            panel.Margin = new Thickness(marginLeft, marginTop, offsetTop, offsetBottom);
            panel.VerticalAlignment = VerticalAlignment.Top;
            TextBox textBox;
            StackPanel innerPanel = new StackPanel();
            // Usable height for the first page. The title's share is taken off after the title is
            // built.
            double availableHeight = height * VerticalScale;
            // The smaller axis scale is used undamped here, unlike in BuildListingGrid.
            double scale = HorizontalScale;
            if (HorizontalScale > VerticalScale)
            {
                scale = VerticalScale;
            }
            panel.Width = width * WidthScale;
            panel.Height = height * HeightScale;
            SmallFontSize2 = (int)(((double)(TextFontBase + Padding)) * scale);
            TitleFontSize = (int)(((double)TitleFontBase) * scale);
            // Clamps the body font size. Anything under 10 drops to 8 with a title of 14, and
            // anything over 26 is capped at 26 with a title of 36, so a computed 9 prints at 8.
            if (SmallFontSize2 < 10)
            {
                SmallFontSize2 = 8;
                TitleFontSize = 14;
            }
            else if (SmallFontSize2 > 26)
            {
                SmallFontSize2 = 26;
                TitleFontSize = 36;
            }
            double lineScale = VerticalScale;
            // Clamps the line scale asymmetrically. Above 2 becomes 1.8, below 0.6 becomes 0.8,
            // and values from 0.6 to 2 pass through unchanged.
            if (lineScale > 2)
            {
                lineScale = 1.8;
            }
            else if (lineScale < 0.6)
            {
                lineScale = 0.8;
            }
            TextBox titleBox = new TextBox();
            titleBox.IsReadOnly = true;
            titleBox.FontSize = TitleFontSize;
            titleBox.FontFamily = Fonts.TextFamily11;
            titleBox.FontWeight = FontWeights.Bold;
            titleBox.HorizontalAlignment = HorizontalAlignment.Center;
            titleBox.Margin = new Thickness(0, 0, 0, 20);
            // The PrnFavourablePoints resource expands into segments: segment 0 is the title, and
            // segment 1 below is the body text.
            titleBox.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFavourablePoints"), ref LanguageResources)[0];
            titleBox.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            titleBox.TextAlignment = TextAlignment.Justify;
            titleBox.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            titleBox.BorderBrush = Brushes.White;
            innerPanel.Children.Add(titleBox);
            panel.Children.Add(innerPanel);
            // Removes the title's 20-unit bottom margin plus roughly one line of its font size
            // from the height left for the body.
            availableHeight -= 20 + TitleFontSize;
            int consumed = 0;
            int retries = 0;
            double textHeight = 0;
            string fittedText;
            string remainingText = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFavourablePoints"), ref LanguageResources)[1];
            this.PredictionFont = Fonts.TextFamily11;
            // FitTextLines returns the height used and, through fittedText, the part of
            // remainingText that fits. If it overflows or leaves less than 20 × lineScale spare,
            // the height is cut once by 40 × lineScale and the fit is retried. A second result is
            // always accepted. For example, at lineScale 1 a 590 fit in 600 is retried at 560.
            while (true)
            {
                textHeight = FitTextLines(width * HorizontalScale, availableHeight, remainingText, lineScale, out fittedText);
                if (((availableHeight - textHeight) < (20 * lineScale)) || (textHeight > availableHeight))
                    if (retries == 0)
                    {
                        availableHeight -= 40 * lineScale;
                        retries++;
                        continue;
                    }
                break;
            }
            // Reset so the fit on each following page gets its own single retry.
            retries = 0;
            innerPanel = new StackPanel();
            innerPanel.HorizontalAlignment = HorizontalAlignment.Center;
            textBox = new TextBox();
            textBox.IsReadOnly = true;
            // The box height is fixed to the measured fit, and scrolling is disabled, so only the
            // fitted text shows.
            textBox.Height = textHeight;
            textBox.Width = panel.Width;
            textBox.TextWrapping = TextWrapping.Wrap;
            textBox.FontSize = SmallFontSize2;
            textBox.FontFamily = this.PredictionFont;
            textBox.HorizontalAlignment = HorizontalAlignment.Center;
            textBox.VerticalAlignment = VerticalAlignment.Top;
            textBox.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
            textBox.Text = fittedText;
            textBox.TextAlignment = TextAlignment.Justify;
            textBox.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            textBox.BorderBrush = Brushes.White;
            innerPanel.Children.Add(textBox);
            // Each pass consumes the text placed in the last box. If any is left, it closes the
            // current page and builds the next box. If none is left, it attaches the last box and
            // stops.
            while (true)
            {
                // Substring by length assumes fittedText is a prefix of remainingText. The rest
                // starts right after the characters already placed.
                consumed = (fittedText).Length;
                remainingText = remainingText.Substring(consumed);
                if (remainingText.Length > 0)
                {
                    panel.Children.Add(innerPanel);
                    Page.Children.Add(panel);
                    // The sign section is added with PageNumber before any counter below changes,
                    // so it belongs to the page just filled.
                    AddSignSection(width * HorizontalScale, height, PageNumber);
                    // In page-limit mode, only PageNumber2 advances. Once it equals MaxPages the
                    // loop ends and any text still remaining is not printed.
                    if (PageLimitMode)
                    {
                        if (MaxPages != PageNumber2)
                        {
                            PageNumber2++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        // In normal mode, the page number advances and AddCurrentPage runs. The
                        // new page is then labelled with the prefix and a bracketed counter, so
                        // page 3 of prefix X reads "X-[3]".
                        PageNumber++;
                        AddCurrentPage();
                        PageNumber2++;
                        PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
                    }
                    // Continuation pages get the full height back, because they carry no body
                    // title. StartPage and AddTitle set up the new page before its panel is built.
                    availableHeight = height * VerticalScale;
                    StartPage();
                    AddTitle(ColumnGap2, BlockHeight);
                    panel = new StackPanel();
                    panel.Margin = new Thickness(marginLeft, marginTop, offsetTop, offsetBottom);
                    BaseOffset = 0;
                    // Scale, font sizes and line scale are recomputed exactly as for the first
                    // page.
                    CalculateScale(width, height);
                    scale = HorizontalScale;
                    if (HorizontalScale > VerticalScale)
                    {
                        scale = VerticalScale;
                    }
                    panel.Width = width * WidthScale;
                    panel.Height = height * HeightScale;
                    SmallFontSize2 = (int)(((double)(TextFontBase + Padding)) * scale);
                    TitleFontSize = (int)(((double)TitleFontBase) * scale);
                    if (SmallFontSize2 < 10)
                    {
                        SmallFontSize2 = 8;
                        TitleFontSize = 14;
                    }
                    else if (SmallFontSize2 > 26)
                    {
                        SmallFontSize2 = 26;
                        TitleFontSize = 36;
                    }
                    lineScale = VerticalScale;
                    if (lineScale > 2)
                    {
                        lineScale = 1.8;
                    }
                    else if (lineScale < 0.6)
                    {
                        lineScale = 0.8;
                    }
                    // For chart types 1 and 3 at a scale below 1, the body font is reset to the
                    // unpadded base times scale plus 2. A base of 12 at 0.75 gives 9 + 2 = 11.
                    // This applies only on continuation pages.
                    if ((ChartType == 1) || (ChartType == 3))
                    {
                        if (scale < 1)
                        {
                            SmallFontSize2 = (int)((double)TextFontBase * scale) + 2;
                        }
                    }
                    this.PredictionFont = Fonts.TextFamily11;
                    // Same single-retry fit as on the first page, now against the full page
                    // height.
                    while (true)
                    {
                        textHeight = FitTextLines(width * HorizontalScale, availableHeight, remainingText, lineScale, out fittedText);
                        if (((availableHeight - textHeight) < (20 * lineScale)) || (textHeight > availableHeight))
                            if (retries == 0)
                            {
                                availableHeight -= 40 * lineScale;
                                retries++;
                                continue;
                            }
                        break;
                    }
                    retries = 0;
                    innerPanel = new StackPanel();
                    innerPanel.HorizontalAlignment = HorizontalAlignment.Center;
                    innerPanel.VerticalAlignment = VerticalAlignment.Top;
                    textBox = new TextBox();
                    textBox.IsReadOnly = true;
                    textBox.Height = textHeight;
                    textBox.Width = panel.Width;
                    textBox.TextWrapping = TextWrapping.Wrap;
                    textBox.FontSize = SmallFontSize2;
                    textBox.FontFamily = this.PredictionFont;
                    textBox.HorizontalAlignment = HorizontalAlignment.Center;
                    textBox.VerticalAlignment = VerticalAlignment.Top;
                    textBox.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
                    textBox.Text = fittedText;
                    textBox.TextAlignment = TextAlignment.Justify;
                    textBox.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                    textBox.BorderBrush = Brushes.White;
                    innerPanel.Children.Add(textBox);
                }
                else
                {
                    panel.Children.Add(innerPanel);
                    Page.Children.Add(panel);
                    break;
                }
            }
        }

        /// <summary>
        /// Builds the same 20-row favourable-points table as BuildListingGrid with undamped,
        /// clamped font sizes. It uses the PlanetNames2 and SignNames lists, always wraps the table
        /// in a Border, and always draws rules.
        /// </summary>
        private void BuildFavourablePointsGrid(double left, double right, double top, double bottom, double width, double height)
        {
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            BaseOffset = 0;
            CalculateScale(width, height);
            double scaledLeft = ScaleHorizontal(leftMargin);
            double scaledTop = ScaleVertical(top);
            // The smaller axis scale is used as is. It is not pulled toward 1 as in
            // BuildListingGrid.
            double scale = HorizontalScale;
            if (HorizontalScale > VerticalScale)
            {
                scale = VerticalScale;
            }
            SmallFontSize2 = (int)(((double)(BaseSize + Padding)) * scale);
            HeaderFontSize = (int)(((double)(HeaderFontBase + Padding)) * scale);
            LabelFontSize = (int)(((double)(LabelFontBase + Padding)) * scale);
            TitleFontSize2 = (int)(((double)(TitleFontBase2 + Padding)) * scale);
            CellFontSize = (int)(((double)(ValueBaseSize + Padding)) * scale);
            // Clamps the small font to 8–26 and sets the value-cell font by chart type. Chart
            // types 0 and 11 get 8 or 26, and others get 7 or 24, at the low or high end.
            if (SmallFontSize2 < 10)
            {
                SmallFontSize2 = 8;
                TitleFontSize = 14;
                if ((ChartType == 0) || (ChartType == 11))
                {
                    CellFontSize = 8;
                }
                else
                {
                    CellFontSize = 7;
                }
            }
            else if (SmallFontSize2 > 26)
            {
                SmallFontSize2 = 26;
                TitleFontSize = 36;
                if ((ChartType == 0) || (ChartType == 11))
                {
                    CellFontSize = 26;
                }
                else
                {
                    CellFontSize = 24;
                }
            }
            double lineScale = VerticalScale;
            if (lineScale > 2)
            {
                lineScale = 1.8;
            }
            else if (lineScale < 0.6)
            {
                lineScale = 0.8;
            }
            Grid table = new Grid();
            _ = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFavourablePoints"), ref LanguageResources)[0];
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;
            ColumnDefinition column = new ColumnDefinition();
            column.Width = new GridLength(180 * HorizontalScale);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(272 * HorizontalScale);
            table.ColumnDefinitions.Add(column);
            int row = -1;
            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = Stretch.Uniform;
            // Only the left and top margins are scaled. The right and bottom margins are used as
            // passed in.
            container.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Fill;
            string[] values = null;
            Remedies remedies = new Remedies();
            // The same Remedies calculation fills values through the ref argument. Rows 0 to 19
            // read it by fixed position.
            remedies.CallFavourablePointsCalc(ref values);
            // The label and name lists are rebuilt into the same shared fields that
            // BuildListingGrid uses.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lFavourabllepoints1") + GlobalState.SegmentSeparator + LanguageResources.GetString("lFavourabllepoints2"), ref LanguageResources);
            StoneNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavStoneNm"), ref LanguageResources);
            GodNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstGodNm"), ref LanguageResources);
            OtherStoneNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstOtherStoneNm"), ref LanguageResources);
            MetalNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavMetalNm"), ref LanguageResources);
            FavColorNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavColorNm"), ref LanguageResources);
            DirectionNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavDirectionNm"), ref LanguageResources);
            TimeNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavTimeNm"), ref LanguageResources);
            CerealNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstCerealsNm"), ref LanguageResources);
            LiquidNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstLiquidsNm"), ref LanguageResources);
            ItemNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstItemNm"), ref LanguageResources);
            int first = 0;
            int count = 20;
            TextBlock cell;
            string text = "";
            string[] parts;
            int index;
            byte weekdayIndex;
            byte planetIndex;
            byte signIndex;
            byte signIndex2;
            for (index = first; index < count; index++)
            {
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                cell = new TextBlock();
                cell.FontSize = LabelFontSize;
                cell.FontFamily = Fonts.TextFamily03;
                cell.FontWeight = ToFontWeight(Fonts.TextStyle03);
                cell.FontStyle = ToFontStyle(Fonts.TextStyle03);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Margin = new Thickness(CellIndent, 0, 0, 0);
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                cell.Text = HeaderTexts[index];
                table.Children.Add(cell);
                cell = new TextBlock();
                // The first five rows show raw values in the cell font. Later rows show looked-up
                // names in the small font.
                if (index < 5)
                {
                    cell.FontSize = CellFontSize;
                    cell.FontFamily = Fonts.TextFamily25;
                }
                else
                {
                    cell.FontSize = SmallFontSize2;
                    cell.FontFamily = Fonts.TextFamily05;
                }
                cell.FontWeight = ToFontWeight(Fonts.TextStyle05);
                cell.FontStyle = ToFontStyle(Fonts.TextStyle05);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 1);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Margin = new Thickness(CellIndent, 0, 0, 0);
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                if (index < 5)
                {
                    cell.Text = values[index];
                }
                else if (index == 5)
                {
                    // Comma lists are trimmed, parsed, mapped to names, joined with SeparatorText
                    // and a space, and then stripped of the final two characters.
                    parts = values[index].Split(',');
                    text = "";
                    for (weekdayIndex = 0; weekdayIndex < parts.Length; weekdayIndex++)
                    {
                        text += WeekdayNames[Convert.ToInt32(parts[weekdayIndex].Trim())] + SeparatorText + " ";
                    }
                    text = text.Substring(0, text.Length - 2);
                    cell.Text = text;
                }
                else if (index == 6)
                {
                    parts = values[index].Split(',');
                    text = "";
                    for (planetIndex = 0; planetIndex < parts.Length; planetIndex++)
                    {
                        // Planet codes are mapped through PlanetNames2 here, not PlanetNames.
                        text += PlanetNames2[Convert.ToInt32(parts[planetIndex].Trim())] + SeparatorText + " ";
                    }
                    text = text.Substring(0, text.Length - 2);
                    cell.Text = text;
                }
                else if (index == 7)
                {
                    parts = values[index].Split(',');
                    text = "";
                    for (signIndex = 0; signIndex < parts.Length; signIndex++)
                    {
                        // Rows 7 and 8 map sign codes through SignNames, where BuildListingGrid
                        // uses SignNames2.
                        text += SignNames[Convert.ToInt32(parts[signIndex].Trim())] + SeparatorText + " ";
                    }
                    text = text.Substring(0, text.Length - 2);
                    cell.Text = text;
                }
                else if (index == 8)
                {
                    parts = values[index].Split(',');
                    text = "";
                    for (signIndex2 = 0; signIndex2 < parts.Length; signIndex2++)
                    {
                        text += SignNames[Convert.ToInt32(parts[signIndex2].Trim())] + SeparatorText + " ";
                    }
                    text = text.Substring(0, text.Length - 2);
                    cell.Text = text;
                }
                else if (index == 9)
                {
                    // Single-code rows parse the whole value as one index into their list.
                    cell.Text = GodNames[Convert.ToInt32(values[index])];
                }
                else if (index == 10)
                {
                    cell.Text = StoneNames[Convert.ToInt32(values[index])];
                }
                else if (index == 11)
                {
                    parts = values[index].Split(',');
                    text = "";
                    for (byte stoneIndex = 0; stoneIndex < parts.Length; stoneIndex++)
                    {
                        text += OtherStoneNames[Convert.ToInt32(parts[stoneIndex].Trim())] + SeparatorText + " ";
                    }
                    text = text.Substring(0, text.Length - 2);
                    cell.Text = text;
                }
                else if (index == 12)
                {
                    cell.Text = StoneNames[Convert.ToInt32(values[index])];
                }
                else if (index == 13)
                {
                    cell.Text = MetalNames[Convert.ToInt32(values[index])];
                }
                else if (index == 14)
                {
                    cell.Text = FavColorNames[Convert.ToInt32(values[index])];
                }
                else if (index == 15)
                {
                    cell.Text = DirectionNames[Convert.ToInt32(values[index])];
                }
                else if (index == 16)
                {
                    cell.Text = TimeNames[Convert.ToInt32(values[index])];
                }
                else if (index == 17)
                {
                    parts = values[index].Split(',');
                    text = "";
                    for (byte itemIndex = 0; itemIndex < parts.Length; itemIndex++)
                    {
                        text += ItemNames[Convert.ToInt32(parts[itemIndex].Trim())] + SeparatorText + " ";
                    }
                    text = text.Substring(0, text.Length - 2);
                    cell.Text = text;
                }
                else if (index == 18)
                {
                    cell.Text = CerealNames[Convert.ToInt32(values[index])];
                }
                else if (index == 19)
                {
                    cell.Text = LiquidNames[Convert.ToInt32(values[index])];
                }
                table.Children.Add(cell);
            }
            // The Border always wraps the table. Its outline and rounded corners are set only when
            // DrawBorders is on, and otherwise it keeps its default zero thickness.
            Border border = new Border();
            if (DrawBorders)
            {
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderCornerRadius);
            }
            // Rules are drawn whether or not borders are. Vertical rules and range row rules start
            // at row 2, and AddRowRules draws a separate rule for row 1 alone.
            int columnIndex = 1;
            AddVerticalRules(ref table, 2, row + 1, columnIndex);
            int[] ruleRows = { 1 };
            AddRowRules(ref table, ruleRows, columnIndex + 1, 1);
            AddRangeRowRules(ref table, 2, columnIndex + 1, row);
            border.Child = table;
            viewbox.Child = border;
            container.Children.Add(viewbox);
            // The finished table is appended to the current Page.
            Page.Children.Add(container);
        }
    }
}

/*
 * Builds WPF elements for a print page and adds them to the shared Page panel: multi-line text
 * blocks styled by the text's position, a single bold title, and a name title for one or two
 * people. The two multi-line methods read the text, colour scheme, font scheme and alignment codes
 * from the PrintingText_Master table through DallaRa.DBModule, with a fallback to a default row.
 * They call LoadStyleOverride before reading the ChoicePanel fonts and colour fields, so that
 * order matters. Each method calls ComputeScale before ScaleHorizontal, ScaleVertical, ScaleX or
 * ScaleY are read, and writes font sizes into shared fields such as SmallFontSize2. AddTitle hands
 * off to AddGenderTitle in one print mode.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

using PdfSharp.Pdf;
using PdfSharp.Drawing;
using System.Windows.Controls.Primitives;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Draws the stored text for the current element inside a box of the given size and
        /// position, with each text segment styled by its position. Nothing is added to Page when
        /// neither the chart-specific row nor the default row has non-blank text. The label
        /// parameter is not read in the method body.
        /// </summary>
        private void AddMultiLineText(double left, double right, double top, double bottom, double width, double height, string label)
        {
            // The lookup key joins ElementName and ElementIndex as text, so a name and index of 5
            // look up the key with "5" appended to the name.
            string textKey = "" + ElementName + ElementIndex;
            string colorScheme, fontScheme;
            colorScheme = ""; fontScheme = "";

            // Single quotes in the key are doubled so the key fits inside the SQL string literal,
            // while ChartType is joined as a bare value with no quotes.
            string query = "Select * from [PrintingText_Master] where TextName='" + textKey.Replace("'", "''") +
                       "' and SchLangCode=" + ChartType + "";
            DataTable table = new DataTable();
            table = DallaRa.DBModule.GetDataTable(query, "LeoMaster", true);
            string text;
            string[] alignments;
            // Only the first row is read when more than one row matches. The TextAlign column
            // holds comma-separated codes, one for each segment.
            if (table.Rows.Count > 0)
            {
                text = table.Rows[0]["value"].ToString();
                colorScheme = table.Rows[0]["ColorSch"].ToString();
                fontScheme = table.Rows[0]["FontSch"].ToString();
                alignments = table.Rows[0]["TextAlign"].ToString().Split(',');
            }
            else
            {
                // The fallback row is chosen by TextName and IsDefault=1 alone, with no ChartType
                // filter, so a text with no entry for this chart type still prints its default
                // value.
                query = "Select value,ColorSch,FontSch,TextAlign from [PrintingText_Master] where IsDefault=1 and TextName='" + textKey.Replace("'", "''") + "'";
                table = DallaRa.DBModule.GetDataTable(query, "LeoMaster", true);
                if (table.Rows.Count > 0)
                {
                    text = table.Rows[0]["value"].ToString();
                    colorScheme = table.Rows[0]["ColorSch"].ToString();
                    fontScheme = table.Rows[0]["FontSch"].ToString();
                    alignments = table.Rows[0]["TextAlign"].ToString().Split(',');
                }
                else
                {
                    text = string.Empty;
                    colorScheme = "";
                    fontScheme = "";
                    alignments = new string[] { "2", "2", "2", "2" };
                }
            }

            // The method returns before LoadStyleOverride, ComputeScale or any shared font field
            // is touched, so a blank text leaves all of that state unchanged.
            if (text.Trim() == "")
                return;

            // Scheme ColorSchemeName is passed to the override only when it matches the global print colour
            // scheme. Otherwise an empty scheme is passed, so the row's own colour and font
            // schemes apply without it.
            if (ColorSchemeName == GlobalState.PrintColorScheme)
            {
                LoadStyleOverride(colorScheme, fontScheme, ColorSchemeName);
            }
            else
            {
                LoadStyleOverride(colorScheme, fontScheme, "");
            }
            string segmentSeparator, lineSeparator;
            segmentSeparator = "*#*"; lineSeparator = "\r\n";
            // A single trailing occurrence of GlobalState.SegmentSeparator is removed before the
            // text is split, so the text does not end with a separator.
            if (text.EndsWith(GlobalState.SegmentSeparator))
            {
                text = text.Substring(0, text.Length - GlobalState.SegmentSeparator.Length);
            }
            // The position of each segment picks its style. Segment 0 uses ChoicePanelC with AccentColor,
            // segment 1 uses ChoicePanelA with FirstLineColor, segment 2 uses ChoicePanelB with
            // TextColor, and segment 3 uses ChoicePanelD with BackColor. Any segment after the fourth is
            // never drawn.
            string[] segments = text.Split(new string[] { segmentSeparator }, StringSplitOptions.None);
            double marginLeft;
            double marginTop;
            double scale;
            // BaseOffset is reset before ComputeScale runs, and the left and top margins are converted
            // only after it. ScaleHorizontal and ScaleVertical therefore work from the size set for this block.
            BaseOffset = 0; ComputeScale(width, height);
            marginLeft = ScaleHorizontal(left);
            marginTop = ScaleVertical(top);
            // The scale is the smaller of ScaleX and ScaleY, so the text block never grows past the
            // tighter of the two factors. For example, ScaleX 1.2 and ScaleY 0.9 give 0.9. A BaseSize
            // of 12 then becomes (int)10.8, which is 10, because the cast truncates rather than
            // rounds.
            scale = ScaleX;
            if (ScaleX > ScaleY)
                scale = ScaleY;
            // These four sizes go into shared fields used by other drawing code, and each is
            // truncated to an int. The TextBlocks below take their sizes from the ChoicePanel
            // fields instead.
            SmallFontSize2 = (int)(BaseSize * scale);
            TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)(ValueBaseSize * scale);
            Grid textGrid;
            textGrid = new Grid();
            textGrid.ColumnDefinitions.Add(new ColumnDefinition());
            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal; 
            // rowIndex starts at -1 and goes up each time a RowDefinition is added, so the first
            // TextBlock lands in row 0 and every row index matches a row that exists.
            int rowIndex = -1;
            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();

            // With Stretch.Fill the Viewbox scales width and height separately, so the rows can be
            // stretched out of their aspect ratio to fill the box.
            viewbox.Stretch = Stretch.Fill;
            // Only the left and top margins go through ScaleHorizontal and ScaleVertical. The
            // right and bottom margins are used as passed in.
            container.Margin = new Thickness(marginLeft, marginTop, right, bottom);
            // The container is the requested size scaled by WidthScale horizontally and by HeightScale
            // vertically. The Viewbox fits all rows inside this box.
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            string[] lines;
            lines = null;

            // Rows are added in segment order. For example, "Head*#*One\r\nTwo" gives segment 0 as
            // row 0 and segment 1 as rows 1 and 2.
            for (int i = 0; i < segments.Length; i++)
            {
                // A segment shorter than two characters, such as "" or "x", adds no rows, so the
                // rows of the next segment take its place.
                if (segments[i].Length < 2) { }
                else
                {
                    if (i == 0)
                    {
                        // StringSplitOptions.None keeps empty lines, so "A\r\n\r\nB" becomes three
                        // rows with an empty middle row.
                        lines = segments[i].Split(new string[] { lineSeparator }, StringSplitOptions.None);
                        for (int j = 0; j < lines.Length; j++)
                        {
                            textGrid.RowDefinitions.Add(new RowDefinition());
                            rowIndex += 1;
                            TextBlock textBlock = new TextBlock();
                            textBlock.FontSize = ChoicePanelC.Size;
                            textBlock.FontFamily = ChoicePanelC.Family;
                            textBlock.FontWeight = ChoicePanelC.Spec.Weight;
                            textBlock.Foreground = new SolidColorBrush(AccentColor);
                            textBlock.Text = lines[j];
                            // The first alignment code must exist and parse as an integer.
                            // Otherwise Convert.ToInt32 throws before the container is added to
                            // Page.
                            textBlock.TextAlignment = ToTextAlignment(Convert.ToInt32(alignments[0]));
                            Grid.SetRow(textBlock, rowIndex);
                            Grid.SetColumn(textBlock, 0);
                            Grid.SetColumnSpan(textBlock, 2);
                            textGrid.Children.Add(textBlock);
                        }
                    }
                    if (i == 1)
                    {
                        lines = segments[i].Split(new string[] { lineSeparator }, StringSplitOptions.None);
                        for (int j = 0; j < lines.Length; j++)
                        {
                            textGrid.RowDefinitions.Add(new RowDefinition());
                            rowIndex += 1;
                            TextBlock textBlock = new TextBlock();
                            textBlock.FontSize = ChoicePanelA.Size;
                            textBlock.FontFamily = ChoicePanelA.Family;
                            textBlock.FontWeight = ChoicePanelA.Spec.Weight;
                            textBlock.Foreground = new SolidColorBrush(FirstLineColor);
                            textBlock.Text = lines[j];
                            textBlock.TextAlignment = ToTextAlignment(Convert.ToInt32(alignments[1]));
                            Grid.SetRow(textBlock, rowIndex);
                            Grid.SetColumn(textBlock, 0);
                            Grid.SetColumnSpan(textBlock, 2);
                            textGrid.Children.Add(textBlock);
                        }
                    }
                    if (i == 2)
                    {
                        lines = segments[i].Split(new string[] { lineSeparator }, StringSplitOptions.None);
                        TextBlock textBlock = new TextBlock();
                        for (int j = 0; j < lines.Length; j++)
                        {
                            textGrid.RowDefinitions.Add(new RowDefinition());
                            rowIndex += 1;
                            textBlock = new TextBlock();
                            textBlock.FontSize = ChoicePanelB.Size;
                            textBlock.FontFamily = ChoicePanelB.Family;
                            textBlock.FontWeight = ChoicePanelB.Spec.Weight;
                            textBlock.Foreground = new SolidColorBrush(TextColor);
                            textBlock.Text = lines[j];
                            textBlock.TextAlignment = ToTextAlignment(Convert.ToInt32(alignments[2]));
                            Grid.SetRow(textBlock, rowIndex);
                            Grid.SetColumn(textBlock, 0);
                            Grid.SetColumnSpan(textBlock, 2);
                            textGrid.Children.Add(textBlock);
                        }
                    }
                    if (i == 3)
                    {
                        lines = segments[i].Split(new string[] { lineSeparator }, StringSplitOptions.None);
                        for (int j = 0; j < lines.Length; j++)
                        {
                            textGrid.RowDefinitions.Add(new RowDefinition());
                            rowIndex += 1;
                            TextBlock textBlock = new TextBlock();
                            textBlock.FontSize = ChoicePanelD.Size;
                            textBlock.FontFamily = ChoicePanelD.Family;
                            textBlock.FontWeight = ChoicePanelD.Spec.Weight;
                            textBlock.Foreground = new SolidColorBrush(BackColor);
                            textBlock.Text = lines[j];
                            // The fourth segment uses the fourth alignment code, so TextAlign must
                            // have at least four comma-separated parts for a text that has a
                            // fourth segment.
                            textBlock.TextAlignment = ToTextAlignment(Convert.ToInt32(alignments[3]));
                            Grid.SetRow(textBlock, rowIndex);
                            Grid.SetColumn(textBlock, 0);
                            Grid.SetColumnSpan(textBlock, 2);
                            textGrid.Children.Add(textBlock);
                        }
                    }
                }
            }
            // The Viewbox sits at the top centre of the container, and the horizontal StackPanel
            // inside it holds the one text grid aligned right.
            viewbox.HorizontalAlignment = HorizontalAlignment.Center;
            viewbox.VerticalAlignment = VerticalAlignment.Top;
            panel.HorizontalAlignment = HorizontalAlignment.Right;
            panel.Children.Add(textGrid);

            viewbox.Child = panel;

            container.Children.Add(viewbox);
            // The container is added to Page only after all rows are built, so an exception in the
            // loop leaves Page without a partial block.
            Page.Children.Add(container);
        }
        /// <summary>
        /// This does the same job as AddMultiLineText but sizes and positions with ComputeScale, ScaleHorizontal and
        /// ScaleVertical. It also leaves the Viewbox at its WPF default Stretch, which is Uniform, so text
        /// keeps its aspect ratio instead of being stretched to fill.
        /// </summary>
        private void AddMultiLineTextAlt(double left, double right, double top, double bottom, double width, double height)
        {
            // The lookup, fallback, blank-text return and style loading follow the same steps as
            // in AddMultiLineText, so a change to the table or key format has to be made in both
            // methods.
            string textKey = "" + ElementName + ElementIndex;
            string colorScheme, fontScheme;
            colorScheme = ""; fontScheme = "";

            // The query picks the row for this element and ChartType. When it finds none, the
            // default-row query below takes over.
            string query = "Select * from [PrintingText_Master] where TextName='" + textKey.Replace("'", "''") +
                       "' and SchLangCode=" + ChartType + "";
            DataTable table = new DataTable();
            table = DallaRa.DBModule.GetDataTable(query, "LeoMaster", true);
            string text;
            string[] alignments;
            if (table.Rows.Count > 0)
            {
                text = table.Rows[0]["value"].ToString();
                colorScheme = table.Rows[0]["ColorSch"].ToString();
                fontScheme = table.Rows[0]["FontSch"].ToString();
                alignments = table.Rows[0]["TextAlign"].ToString().Split(',');
            }
            else
            {
                query = "Select value,ColorSch,FontSch,TextAlign from [PrintingText_Master] where IsDefault=1 and TextName='" + textKey.Replace("'", "''") + "'";
                table = DallaRa.DBModule.GetDataTable(query, "LeoMaster", true);
                if (table.Rows.Count > 0)
                {
                    text = table.Rows[0]["value"].ToString();
                    colorScheme = table.Rows[0]["ColorSch"].ToString();
                    fontScheme = table.Rows[0]["FontSch"].ToString();
                    alignments = table.Rows[0]["TextAlign"].ToString().Split(',');
                }
                else
                {
                    text = string.Empty;
                    colorScheme = "";
                    fontScheme = "";
                    alignments = new string[] { "2", "2", "2", "2" };
                }
            }

            // When both lookups come back blank, the method ends here with no style, scale or page
            // change.
            if (text.Trim() == "")
                return;

            if (ColorSchemeName == GlobalState.PrintColorScheme)
            {
                LoadStyleOverride(colorScheme, fontScheme, ColorSchemeName);
            }
            else
            {
                LoadStyleOverride(colorScheme, fontScheme, "");
            }
            string segmentSeparator, lineSeparator;
            segmentSeparator = "*#*"; lineSeparator = "\r\n";
            // Only one trailing GlobalState.SegmentSeparator is removed, while the split below
            // uses the literal "*#*".
            if (text.EndsWith(GlobalState.SegmentSeparator))
            {
                text = text.Substring(0, text.Length - GlobalState.SegmentSeparator.Length);
            }
            string[] segments = text.Split(new string[] { segmentSeparator }, StringSplitOptions.None);
            double marginLeft;
            double marginTop;
            double scale;
            // BaseOffset is reset before ComputeScale so that ScaleHorizontal and ScaleVertical use the size set for this
            // block.
            BaseOffset = 0; ComputeScale(width, height);
            marginLeft = ScaleHorizontal(left);
            marginTop = ScaleVertical(top);
            // The scale is the smaller of the two factors. For example, ScaleX 0.8 and ScaleY 1.1
            // give 0.8, so a BaseSize of 15 becomes 12.
            scale = ScaleX;
            if (ScaleX > ScaleY)
                scale = ScaleY;
            // These sizes go into the shared fields just as in AddMultiLineText, and the text rows
            // use the ChoicePanel sizes.
            SmallFontSize2 = (int)(BaseSize * scale);
            TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)(ValueBaseSize * scale);
            Grid textGrid;
            textGrid = new Grid();
            textGrid.ColumnDefinitions.Add(new ColumnDefinition());
            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal; 
            int rowIndex = -1;
            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
           
            container.ColumnDefinitions.Add(new ColumnDefinition());
            // No Stretch is set here, so the Viewbox keeps the rows' proportions and may leave
            // blank space in the container on one axis.
            Viewbox viewbox = new Viewbox();
            // The left and top margins are scaled, the right and bottom margins are raw, and the
            // box size is width times WidthScale by height times HeightScale.
            container.Margin = new Thickness(marginLeft, marginTop, right, bottom);
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);

            string[] lines;
            lines = null;

            // Each segment index up to 3 maps to a fixed ChoicePanel and colour field, and
            // segments from index 4 on add no rows.
            for (int i = 0; i < segments.Length; i++)
            {
                // Segments of zero or one character are skipped without using a row index.
                if (segments[i].Length < 2) { }
                else
                {
                    if (i == 0)
                    {
                        lines = segments[i].Split(new string[] { lineSeparator }, StringSplitOptions.None);
                        for (int j = 0; j < lines.Length; j++)
                        {
                            textGrid.RowDefinitions.Add(new RowDefinition());
                            rowIndex += 1;
                            TextBlock textBlock = new TextBlock();
                            textBlock.FontSize = ChoicePanelC.Size;
                            textBlock.FontFamily = ChoicePanelC.Family;
                            textBlock.FontWeight = ChoicePanelC.Spec.Weight;
                            textBlock.Foreground = new SolidColorBrush(AccentColor);
                            textBlock.Text = lines[j];
                            // The alignment code is converted per line, so every line of a segment
                            // shares that segment's code.
                            textBlock.TextAlignment = ToTextAlignment(Convert.ToInt32(alignments[0]));
                            Grid.SetRow(textBlock, rowIndex);
                            Grid.SetColumn(textBlock, 0);
                            Grid.SetColumnSpan(textBlock, 2);
                            textGrid.Children.Add(textBlock);

                        }
                    }
                    if (i == 1)
                    {
                        lines = segments[i].Split(new string[] { lineSeparator }, StringSplitOptions.None);
                        for (int j = 0; j < lines.Length; j++)
                        {
                            textGrid.RowDefinitions.Add(new RowDefinition());
                            rowIndex += 1;
                            TextBlock textBlock = new TextBlock();
                            textBlock.FontSize = ChoicePanelA.Size;
                            textBlock.FontFamily = ChoicePanelA.Family;
                            textBlock.FontWeight = ChoicePanelA.Spec.Weight;
                            textBlock.Foreground = new SolidColorBrush(FirstLineColor);
                            textBlock.Text = lines[j];
                            textBlock.TextAlignment = ToTextAlignment(Convert.ToInt32(alignments[1]));
                            Grid.SetRow(textBlock, rowIndex);
                            Grid.SetColumn(textBlock, 0);

                            Grid.SetColumnSpan(textBlock, 2);
                            textGrid.Children.Add(textBlock);
                        }
                    }
                    if (i == 2)
                    {
                        lines = segments[i].Split(new string[] { lineSeparator }, StringSplitOptions.None);
                        TextBlock textBlock = new TextBlock();
                        for (int j = 0; j < lines.Length; j++)
                        {
                            textGrid.RowDefinitions.Add(new RowDefinition());
                            rowIndex += 1;
                            textBlock = new TextBlock();
                            textBlock.FontSize = ChoicePanelB.Size;
                            textBlock.FontFamily = ChoicePanelB.Family;
                            textBlock.FontWeight = ChoicePanelB.Spec.Weight;
                            textBlock.Foreground = new SolidColorBrush(TextColor);
                            textBlock.Text = lines[j];
                            textBlock.TextAlignment = ToTextAlignment(Convert.ToInt32(alignments[2]));
                            Grid.SetRow(textBlock, rowIndex);
                            Grid.SetColumn(textBlock, 0);

                            Grid.SetColumnSpan(textBlock, 2);
                            textGrid.Children.Add(textBlock);
                        }
                    }
                    if (i == 3)
                    {
                        lines = segments[i].Split(new string[] { lineSeparator }, StringSplitOptions.None);
                        for (int j = 0; j < lines.Length; j++)
                        {
                            textGrid.RowDefinitions.Add(new RowDefinition());
                            rowIndex += 1;
                            TextBlock textBlock = new TextBlock();
                            textBlock.FontSize = ChoicePanelD.Size;
                            textBlock.FontFamily = ChoicePanelD.Family;
                            textBlock.FontWeight = ChoicePanelD.Spec.Weight;
                            textBlock.Foreground = new SolidColorBrush(BackColor);
                            textBlock.Text = lines[j];
                            textBlock.TextAlignment = ToTextAlignment(Convert.ToInt32(alignments[3]));
                            Grid.SetRow(textBlock, rowIndex);
                            Grid.SetColumn(textBlock, 0);

                            Grid.SetColumnSpan(textBlock, 2);
                            textGrid.Children.Add(textBlock);
                        }
                    }
                }
            }
            viewbox.HorizontalAlignment = HorizontalAlignment.Center;
            viewbox.VerticalAlignment = VerticalAlignment.Top;
            panel.HorizontalAlignment = HorizontalAlignment.Right;
            panel.Children.Add(textGrid);

            viewbox.Child = panel;

            container.Children.Add(viewbox);
            // The finished container becomes a child of Page only at the end, after every row has
            // been built.
            Page.Children.Add(container);
        }
        /// <summary>
        /// Adds the person's name as a bold title, but only when PrintStage is 1 and ChartStyleB is
        /// 1. Otherwise nothing happens.
        /// </summary>
        private void AddTitle(double width, double height)
        {

            if (PrintStage == 1 && ChartStyleB == 1)
            {
                // The title starts from WorkingSet.Name. It is built before the print mode 9
                // check, so that branch does not use it.
                string title = WorkingSet.Name;
                if (printMode == 3)
                {
                    // In print mode 3 the title gets a year span with no space before it. For
                    // example, Year 5 gives "Name(Year 5-6)".
                    title = title + "(Year " + Year + "-" + (Year + 1) + ")";
                }
                // Because of the && operator, ChartSourceText is parsed only in print mode 9.
                // There it must hold an integer, or Convert.ToInt32 throws. A positive value sends
                // the title to AddGenderTitle and stops here.
                if (printMode == 9 && Convert.ToInt32(GlobalState.ChartSourceText) > 0)
                {
                    AddGenderTitle(width, height);
                    return;
                }
                double left, right, top, bottom;
                left = 0; right = 0; top = 0; bottom = 0;
                System.Windows.Controls.Grid
                    titleGrid = new System.Windows.Controls.Grid();
                titleGrid.ColumnDefinitions.Add(new ColumnDefinition());
                StackPanel panel = new StackPanel();
                // ComputeScale has to run before ScaleHorizontal and before ScaleX and ScaleY are
                // compared below.
                ComputeScale(width, height);
                double marginLeft = ScaleHorizontal(left);
                // Because top is 0, the top margin equals LeftMargin and is not scaled.
                double marginTop = top + LeftMargin;
                double scale = ScaleX;
                if (ScaleX > ScaleY)
                    scale = ScaleY;
                // The title size is (HeaderFontBase + Padding) scaled by the smaller of ScaleX and
                // ScaleY, then banded. Below 10 it becomes 18, above 26 it becomes 36, and 10 to 26
                // is kept. For example, a base of 20 at scale 0.4 gives 8, which becomes 18.
                SmallFontSize2 = (int)(((HeaderFontBase + Padding)) * scale);
                if (SmallFontSize2 < 10)
                    SmallFontSize2 = 18;
                else if (SmallFontSize2 > 26) { SmallFontSize2 = 36; }
                int rowIndex = -1;
                System.Windows.Controls.Grid
                    container = new System.Windows.Controls.Grid();
                container.RowDefinitions.Add(new RowDefinition());
                container.ColumnDefinitions.Add(new ColumnDefinition());
                container.Margin = new Thickness(marginLeft, marginTop, right, bottom);
                // Unlike the multi-line blocks, this container uses width and height without
                // WidthScale or HeightScale, and it has no Viewbox. The title therefore keeps the
                // banded font size and is not fitted to the box.
                container.Width = width; container.Height = height; container.HorizontalAlignment = HorizontalAlignment.Center;
                Grid.SetRow(panel, 0);
                Grid.SetColumn(panel, 0);
                titleGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex += 1;
                TextBlock textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFamily25;
                textBlock.FontWeight = FontWeights.Bold;
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                // The colour comes from the global palette and not from the row schemes used by
                // the multi-line text.
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                textBlock.Text = title;
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0);
                titleGrid.Children.Add(textBlock);
               
                
                panel.Children.Add(titleGrid);
                container.Children.Add(panel);
                // The vertical StackPanel holds the one-row title grid and is added to Page as the
                // only child of the container.
                Page.Children.Add(container);
            }
        }
        /// <summary>
        /// Shows the names of one or two people as a title that fits the width by BlockHeight box.
        /// It is reached from AddTitle in print mode 9 and checks the same PrintStage and
        /// ChartStyleB condition itself, so it is harmless to call directly.
        /// </summary>
        private void AddGenderTitle(double width, double height)
        {
            if (PrintStage == 1 && ChartStyleB == 1)
            {

                double left, right, top, bottom;
                left = 0; right = 0; top = 0; bottom = 0;
                ComputeScale(width, height);
                double marginLeft = ScaleHorizontal(left);
                double marginTop = top + LeftMargin;
                // The font size is HeaderFontBase with no scaling or banding, because the Uniform
                // Viewbox below resizes the whole name grid to fit.
                SmallFontSize2 = HeaderFontBase;
                Grid
                    nameGrid = new Grid();
                // The grid has two equal star columns, so when both names are shown each gets half
                // the width.
                nameGrid.Width = width; nameGrid.Height = BlockHeight;
                nameGrid.ColumnDefinitions.Add(new ColumnDefinition());
                nameGrid.ColumnDefinitions.Add(new ColumnDefinition());
                StackPanel
                    panel = new StackPanel();
                int rowIndex = -1;
                Grid
                    container = new Grid();
                container.RowDefinitions.Add(new RowDefinition());
                container.ColumnDefinitions.Add(new ColumnDefinition());
                container.Margin = new Thickness(marginLeft, marginTop, right, bottom);
                // The container height is BlockHeight and not the height passed in, which is used
                // only by ComputeScale.
                container.Width = width; container.Height = BlockHeight; container.HorizontalAlignment = HorizontalAlignment.Center;
                Grid.SetRow(panel, 0);
                Grid.SetColumn(panel, 0);

                nameGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex += 1;
                Viewbox
                    viewbox = new Viewbox();
                // Uniform scaling keeps the names' proportions while the whole grid shrinks or
                // grows to fit the container.
                viewbox.Stretch = Stretch.Uniform;
                // The ending of PageLabelPrefix picks the names. "M" is tested before "F", so a
                // prefix ending in "M" always shows only MaleSet's name.
                if (PageLabelPrefix.EndsWith("M"))
                {
                    TextBlock textBlock = new TextBlock();
                    textBlock.FontSize = SmallFontSize2;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    textBlock.FontWeight = FontWeights.Bold;
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    textBlock.Text = DallaRa.GlobalFunction.MaleSet.Name;
                    Grid.SetRow(textBlock, rowIndex);
                    Grid.SetColumn(textBlock, 0);
                    // The single name spans both columns so that it is centred across the full
                    // grid width.
                    Grid.SetColumnSpan(textBlock, 2);
                    nameGrid.Children.Add(textBlock);
                }
                else if (PageLabelPrefix.EndsWith("F"))
                {
                    TextBlock textBlock = new TextBlock();
                    textBlock.FontSize = SmallFontSize2;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    textBlock.FontWeight = FontWeights.Bold;
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    textBlock.Text = DallaRa.GlobalFunction.FemaleSet.Name;
                    Grid.SetRow(textBlock, rowIndex);
                    Grid.SetColumn(textBlock, 0);
                    Grid.SetColumnSpan(textBlock, 2);
                    nameGrid.Children.Add(textBlock);
                }
                else
                {
                    TextBlock textBlock = new TextBlock();
                    textBlock.FontSize = SmallFontSize2;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    textBlock.FontWeight = FontWeights.Bold;
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    textBlock.Text = DallaRa.GlobalFunction.MaleSet.Name;
                    Grid.SetRow(textBlock, rowIndex);
                    Grid.SetColumn(textBlock, 0);
                    nameGrid.Children.Add(textBlock);
                    textBlock = new TextBlock();
                    textBlock.FontSize = SmallFontSize2;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    textBlock.FontWeight = FontWeights.Bold;
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    textBlock.Text = DallaRa.GlobalFunction.FemaleSet.Name;
                    textBlock.Margin = new Thickness(0, 0, 0, 0);
                    Grid.SetRow(textBlock, rowIndex);
                    Grid.SetColumn(textBlock, 1);
                    nameGrid.Children.Add(textBlock);
                }
               
                // The name grid goes inside the Viewbox, the Viewbox into the StackPanel, and the
                // panel into the container that is added to Page last.
                viewbox.Child = nameGrid;
                panel.Children.Add(viewbox);
                container.Children.Add(panel);
                Page.Children.Add(container);
            }
        }
    }
}

/*
 * Fills ChartGrid with a five-column table and builds the same content as tab-separated text in
 * ExportText. Two bold heading rows show the first day of the birth month and year with the active
 * set's latitude, longitude and zone. A row of column headers follows, then RowCount data rows
 * read from DateStrings, SignIndexes, SignIndexes2 and Degrees2, each looked up by the row number
 * i. Grid rows are added one at a time, and a running counter holds the index of the newest row,
 * which every cell, line and splitter uses for placement.
 */
using DallaRa;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Rows end up as: 0 the date and latitude heading, 1 the longitude and zone heading, 2 the
        /// column headers, and from 3 onward one row per data index i (grid row 3 + i). On screen,
        /// angle strings keep their ':' characters. In the export copy ':' is swapped for
        /// TimeSeparator, and TimeSeparator also replaces the ' : ' between labels and values.
        /// </summary>
        private void BuildLayout5()
        {
            string str = "";
            // A new buffer is created on each call, so the export text always matches only the
            // layout built by this call.
            ExportText = new System.Text.StringBuilder();
            // Children, rows and columns are all cleared so that a repeated call starts from an
            // empty grid instead of stacking onto the previous layout.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox field = new Viewbox();
            field.Stretch = Stretch.Uniform;

            // Five default (equal star-sized) columns, indexes 0 to 4, one for each field written
            // per data row in the loop below.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());


            TextBlock localTBlock;
            // num13 starts at -1 so the first increment after adding a row makes it 0. From then
            // on it is always the index of the most recently added row.
            int num13 = -1;
            int i;

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            num13++;
            // daysMnths is used only for the export text, where DateSeparator follows the month
            // and the year; the on-screen runs below use a literal comma there instead. For
            // example, a March birth date looks up month index 2 and gives "01 <month name><sep>
            // <year><sep>  ".
            string daysMnths = string.Concat(new object[] { "01 ", GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1], DateSeparator, "   ", 
                BirthDate.Year, DateSeparator, "  " });

            // For sign indexes 0 and 11 the numeric runs keep the full TextSize21; for every other
            // index they are drawn 3 units smaller. Only the TextFamily25 runs use TextFontSize,
            // while the TextFamily21 label runs stay at TextSize21. For example, a TextSize21 of
            // 20 gives 17 when SignIndex is 5.
            if (SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize21;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize21 - 3);
            }

            // The first heading row is a single bold TextBlock spanning all five columns. It is
            // assembled from Runs so that fixed digits and resource labels can use different font
            // families and sizes.
            localTBlock = new TextBlock();
            localTBlock.FontWeight = FontWeights.Bold;
            Grid.SetRow(localTBlock, num13);
            Grid.SetColumn(localTBlock, 0);
            Grid.SetColumnSpan(localTBlock, 5);
            localTBlock.HorizontalAlignment = HorizontalAlignment.Center;
            localTBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Run run = new Run();
            run.FontFamily = fontSettings.TextFamily25;
            // The heading always shows day 01 of the birth month, not the actual birth day.
            run.Text = "01 ";
            run.FontSize = TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            localTBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily21;
            // Month names come from the DBMonthNm resource expanded into an array; BirthDate.Month
            // - 1 maps month 1 to index 0.
            run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1];
            run.FontSize = fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            localTBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = ",   " + BirthDate.Year + ",  ";
            run.FontSize = TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            localTBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily21;
            // Element 7 of the expanded lBirthDetails array is the label shown before the
            // latitude. Elements 8 and 9 are used the same way before the longitude and the zone
            // in the next row.
            run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7];
            run.FontSize = fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            localTBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = " : " + GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " ";
            run.FontSize = TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            localTBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily21;
            // DirectionLbl maps the latitude's Direction to an int that indexes the expanded
            // DirectionLabels array.
            run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + " ";
            run.FontSize = fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            localTBlock.Inlines.Add(run);

            ChartGrid.Children.Add(localTBlock);

            // Export line for the first heading: the daysMnths date, the label, TimeSeparator, the
            // latitude with ':' replaced by TimeSeparator, and the direction label, ending in
            // CRLF.
            ExportText.Append(daysMnths + " " + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7] + " " + TimeSeparator + " " + 
                GlobalFunction.ActiveSet.Latitude.LatLongToStrShort().Replace(":", TimeSeparator) + " " + 
                GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + "\r\n");
           
            
            // Second heading row, for longitude and zone. It is built the same way as the first,
            // in its own spanning TextBlock.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            num13++;
            localTBlock = new TextBlock();
            localTBlock.FontWeight = FontWeights.Bold;
            Grid.SetRow(localTBlock, num13);
            Grid.SetColumn(localTBlock, 0);
            Grid.SetColumnSpan(localTBlock, 5);
            localTBlock.HorizontalAlignment = HorizontalAlignment.Center;
            localTBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            run = new Run();
            run.FontFamily = fontSettings.TextFamily21;
            run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8];
            run.FontSize = fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            localTBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = " : " + GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " ";
            run.FontSize = TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            localTBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily21;
            run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] + " ";
            run.FontSize = fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            localTBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily21;
            run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9];
            run.FontSize = fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            localTBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = " : " + GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " ";
            run.FontSize = TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            localTBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily21;
            // This run has no trailing space, unlike the other direction runs, because it ends the
            // line.
            run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)];
            run.FontSize = fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            localTBlock.Inlines.Add(run);

            ChartGrid.Children.Add(localTBlock);

            // Second export line, with the same label and separator pattern as the first,
            // terminated with CRLF.
            ExportText.Append(GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8] + " " + TimeSeparator + " " + GlobalFunction.ActiveSet.Longitude.LatLongToStrShort().Replace(":", TimeSeparator) + " " + 
                GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] + " " + 
                GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9] + " " + TimeSeparator + " " + GlobalFunction.ActiveSet.Zone.LatLongToStrShort().Replace(":", TimeSeparator) + " " + 
                GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)] + "\r\n");

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            num13++;

            // HeaderLabels is kept in the field as well as used here. Its entries become bold
            // headers placed in columns 0, 1, 2 and so on, in array order.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangNakshatra"), ref resources);

            str = "";
            for (i = 0; i < HeaderLabels.Length; i++)
            {
                localTBlock = new TextBlock();
                localTBlock.FontSize = fontSettings.TextSize22;
                localTBlock.FontFamily = fontSettings.TextFamily22;
                localTBlock.FontWeight = FontWeights.Bold;
                localTBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(localTBlock, num13);
                Grid.SetColumn(localTBlock, i);
                localTBlock.HorizontalAlignment = HorizontalAlignment.Center;
                localTBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                localTBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                localTBlock.Text = HeaderLabels[i];
                ChartGrid.Children.Add(localTBlock);

                // Header labels are joined with tabs but no line break. The CRLF written at the
                // start of the first data row ends this line.
                str = str + HeaderLabels[i] + "\t";
            }

            ExportText.Append(str);

            // A GridSplitter 1 unit high, bottom-aligned in the header row and spanning all five
            // columns, draws the rule under the headers.
            GridSplitter splitter = new GridSplitter();
            splitter.Height = 1.0;
            splitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            splitter.HorizontalAlignment = HorizontalAlignment.Stretch;
            splitter.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow((UIElement)splitter, num13);
            Grid.SetColumn((UIElement)splitter, 0);
            Grid.SetColumnSpan((UIElement)splitter, 5);
            ChartGrid.Children.Add((UIElement)splitter);

            // Same sign-index rule as the heading, now based on TextSize23. It sizes the date,
            // number and degree cells, while the name cells in columns 1 and 3 use TextSize23
            // unchanged.
            if (SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize23 - 3);
            }

            str = "";
            // One grid row per data index i from 0 to RowCount - 1. Each collection is looked up
            // with i as the key, and a missing key leaves that cell blank. Each export row starts
            // with CRLF and every cell is followed by a tab, so export lines end in a tab.
            for (i = 0; i < RowCount; i++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                num13++;

                ExportText.Append("\r\n");

                // Column 0 shows the stored date string for this row, or stays blank.
                if (DateStrings.Contains(i))
                {
                    str = DateStrings[i].ToString();
                }
                else
                {
                    str = "";
                }

                localTBlock = new TextBlock();
                localTBlock.FontSize = TextFontSize;
                localTBlock.FontFamily = fontSettings.TextFamily25;
                localTBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(localTBlock, num13);
                Grid.SetColumn(localTBlock, 0);
                localTBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                localTBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                localTBlock.HorizontalAlignment = HorizontalAlignment.Center;
                localTBlock.Text = str;
                ChartGrid.Children.Add(localTBlock);

                ExportText.Append(str + "\t");

                // Column 1 shows the entry of SignNames2 chosen by SignIndexes[i], or stays blank.
                if (SignIndexes.Contains(i))
                {
                    str = SignNames2[Convert.ToInt32(SignIndexes[i])];
                }
                else
                {
                    str = "";
                }

                localTBlock = new TextBlock();
                localTBlock.FontSize = fontSettings.TextSize23;
                localTBlock.FontFamily = fontSettings.TextFamily23;
                localTBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(localTBlock, num13);
                Grid.SetColumn(localTBlock, 1);
                localTBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                localTBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                localTBlock.HorizontalAlignment = HorizontalAlignment.Center;
                localTBlock.Text = str;
                ChartGrid.Children.Add(localTBlock);

                ExportText.Append(str + "\t");

                localTBlock = new TextBlock();
                localTBlock.FontSize = TextFontSize;
                localTBlock.FontFamily = fontSettings.TextFamily25;
                localTBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(localTBlock, num13);
                Grid.SetColumn(localTBlock, 2);
                localTBlock.VerticalAlignment = VerticalAlignment.Center;
                localTBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                localTBlock.HorizontalAlignment = HorizontalAlignment.Center;
                // Column 2 shows the zero-based SignIndexes2 value as a one-based two-digit
                // number, so 0 becomes "01" and 26 becomes "27". This lookup has no Contains
                // check, so every i below RowCount needs an entry in SignIndexes2.
                localTBlock.Text = string.Format("{0:D2}", Convert.ToInt32(SignIndexes2[i])+1);
                ChartGrid.Children.Add(localTBlock);

                ExportText.Append(string.Format("{0:D2}", Convert.ToInt32(SignIndexes2[i])+1) + "\t");


                // Column 3 needs both Degrees2 and SignIndexes2 to hold i. When they do, the name
                // is the NakshatraNames3 entry at the SignIndexes2 value.
                if (Degrees2.Contains(i))
                {
                    if (SignIndexes2.Contains(i))
                    {
                        str = NakshatraNames3[Convert.ToInt32(SignIndexes2[i])];
                    }
                    else
                    {
                        str = "";
                    }
                }
                else
                {
                    str = "";
                }

                localTBlock = new TextBlock();
                localTBlock.FontSize = fontSettings.TextSize23;
                localTBlock.FontFamily = fontSettings.TextFamily23;
                localTBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(localTBlock, num13);
                Grid.SetColumn(localTBlock, 3);
                localTBlock.VerticalAlignment = VerticalAlignment.Center;
                localTBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                localTBlock.HorizontalAlignment = HorizontalAlignment.Center;
                localTBlock.Text = str;
                ChartGrid.Children.Add(localTBlock);

                ExportText.Append(str + "\t");


                str = "";
                // Column 4: a nonzero degree of either sign is formatted as degrees, minutes and
                // seconds. Exactly 0.0 shows "---", and a missing key leaves the cell blank.
                if (Degrees2.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(Degrees2[i])) > 0.0)
                    {
                        degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(Degrees2[i]), out str);
                    }
                    else
                    {
                        str = "---";
                    }
                }
                else
                {
                    str = "";
                }

                localTBlock = new TextBlock();
                localTBlock.FontSize = TextFontSize;
                localTBlock.FontFamily = fontSettings.TextFamily25;
                localTBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(localTBlock, num13);
                Grid.SetColumn(localTBlock, 4);
                localTBlock.VerticalAlignment = VerticalAlignment.Center;
                localTBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                localTBlock.HorizontalAlignment = HorizontalAlignment.Center;
                localTBlock.Text = str;
                ChartGrid.Children.Add(localTBlock);

                // Only the export copy swaps ':' for TimeSeparator; the on-screen cell keeps the
                // formatter's text.
                ExportText.Append(str.Replace(":", TimeSeparator) + "\t");

                // Unless hideSeparators is set, a thin bottom border goes under the previous row
                // whenever i is a nonzero multiple of 5, so rules fall after data rows 4, 9, 14
                // and so on. For example, at i = 5 num13 is 8, so the border goes on row 7, which
                // is the row of i = 4.
                if ((!hideSeparators) && (i > 0) && (i % 5 == 0))
                {
                    Border local4 = new Border();
                    local4.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
                    local4.BorderBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                    local4.HorizontalAlignment = HorizontalAlignment.Stretch;
                    local4.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                    Grid.SetRow((UIElement)local4, num13 - 1);
                    Grid.SetColumn((UIElement)local4, 0);
                    Grid.SetColumnSpan((UIElement)local4, 5);
                    ChartGrid.Children.Add((UIElement)local4);
                }
            }
            
            // Vertical 1-unit rules on the left edge of columns 1 to 4 divide the five columns;
            // none is drawn at column 0. They start at row 3, the first data row, and span down
            // through the last row.
            for (int index = 1; index < 5; ++index)
            {
                GridSplitter left_bar = new GridSplitter();
                left_bar.Width = 1.0;
                left_bar.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                left_bar.HorizontalAlignment = HorizontalAlignment.Left;
                left_bar.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow((UIElement)left_bar, 3);
                Grid.SetColumn((UIElement)left_bar, index);
                Grid.SetRowSpan((UIElement)left_bar, num13 + 1);
                ChartGrid.Children.Add((UIElement)left_bar);
            }

            // rset + 1 makes 5 the second argument. It is passed with start row 3 and the last row
            // index num13 to AddHorizontalSeparatorsFrom, which takes ChartGrid by reference.
            int rset = 4;
            AddHorizontalSeparatorsFrom(ref ChartGrid, 3, rset + 1, num13);
        }
    }
}

/*
 * Builds two tables in the shared ChartGrid: birth location details followed by a four-column
 * day-by-day table, or a two-column sidereal table. Each render clears the grid and replaces
 * ExportText, so only the last table drawn is shown and exported. Every cell added to the grid is
 * mirrored into ExportText as tab-separated text, with ":" swapped for TimeSeparator in values.
 * The data arrays PlanetNames, PlanetDegrees, Distances and DateNumbers are read by row index and
 * must already be filled for the row count each method computes. HeaderLabels and TextFontSize are
 * reused scratch fields that each method overwrites.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Threading;

using System.Resources;
using DallaRa;
using System.Data;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for lsLeoPlanetDegree.xaml
    /// </summary>
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Lays out three centred location lines (rows 0–2), a header row (row 3), then one data
        /// row per day from the birth day to the end of its month. Column 0 of each data row holds
        /// a name, and columns 1–3 hold values formatted as degrees, minutes and seconds.
        /// </summary>
        void RenderBirthDetails()
        {
            // A fresh builder is used each time, so export text never carries rows from an earlier
            // render.
            ExportText = new StringBuilder();
            // Rows, columns and children are all cleared, because the row indexes used below
            // assume an empty grid starting at row 0.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            Viewbox viewBox = new Viewbox();
            viewBox.Stretch = Stretch.Uniform;
            // The grid always has exactly four columns; the location lines and the horizontal
            // header splitter span all of them.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // Called before MonthDays is read, because the lookup on the next line depends on
            // whatever it sets for this year.
            CalculationHelpers.UpdateFebruaryDays(BirthDate.Year);
            // MonthDays is indexed directly by the 1-based month number, so it must have an entry
            // at index 12 for December.
            int totDayMonth = CalculationHelpers.MonthDays[BirthDate.Month];
            // Counts the days left in the month, counting the birth day itself. For example, a
            // birth on the 10th of a 31-day month gives 31 - 10 + 1 = 22 data rows, and a birth on
            // the last day gives 1.
            int remDay = totDayMonth - BirthDate.Day + 1;
            TextBlock textBlock;
            string txt = "";
            int row = -1;
            // Only index 0 comes from resources. Indexes 1 and 2 are fixed time strings shown as
            // the headers of columns 1 and 2.
            HeaderLabels = new string[3];
            HeaderLabels[0] = GlobalState.ExpandTemplateSegments(resources.GetString("Date"), ref resources)[0];
            HeaderLabels[1] = "00:00:00";
            HeaderLabels[2] = "12:00:00";
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            // Sign indexes 0 and 11 keep the full size, and every other sign is 3 points smaller.
            // The int cast truncates, so a TextSize21 of 14.5 gives 14 for indexes 0 and 11 and 11
            // for the rest.
            if (SignIndex == 0 || SignIndex == 11) 
                TextFontSize = (int)fontSettings.TextSize21;
            else 
                TextFontSize = (int)(fontSettings.TextSize21 - 3.0);
            textBlock = new TextBlock();
            textBlock.FontWeight = FontWeights.Bold;
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 4);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            // Each location line has three runs: a resource label, the value, and a direction
            // word. Only the value run uses the numeric font and the reduced TextFontSize; the
            // label runs always use the full TextSize21.
            Run rn = new Run();
            rn.FontFamily = fontSettings.TextFamily21;
            rn.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7];
            rn.FontSize = fontSettings.TextSize21;
            rn.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(rn);
            rn = new Run();
            rn.FontFamily = fontSettings.TextFamily25;
            // The value is shown with its own ":" separators here, while the export copy below
            // swaps them for TimeSeparator.
            rn.Text = " : " + GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " ";
            rn.FontSize = TextFontSize;
            rn.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(rn);
            rn = new Run();
            rn.FontFamily = fontSettings.TextFamily21;
            // The direction enum is mapped to an int that picks a segment of the DirectionLabels
            // template, so the template must have a segment for every mapped value.
            rn.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)
                [(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)];
            rn.FontSize = fontSettings.TextSize21;
            rn.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(rn);

            ChartGrid.Children.Add(textBlock);
            // The export line is the label, TimeSeparator between spaces, the value, the direction
            // word and CRLF. The template is expanded again here instead of reusing the run texts.
            ExportText.Append(GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7] + " " + TimeSeparator + " " + GlobalFunction.ActiveSet.Latitude.LatLongToStrShort().Replace(":", TimeSeparator) + " " + 
                GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + "\r\n");

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontWeight = FontWeights.Bold;
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 4);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            rn = new Run();
            rn.FontFamily = fontSettings.TextFamily21;
            // Same three-run layout as the latitude line, using template segment 8 and the
            // longitude value.
            rn.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8];
            rn.FontSize = fontSettings.TextSize21;
            rn.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(rn);
            rn = new Run();
            rn.FontFamily = fontSettings.TextFamily25;
            rn.Text = " : " + GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " ";
            rn.FontSize = TextFontSize;
            rn.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(rn);
            rn = new Run();
            rn.FontFamily = fontSettings.TextFamily21;
            rn.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)
                [(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)];
            rn.FontSize = fontSettings.TextSize21;
            rn.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(rn);

            ChartGrid.Children.Add(textBlock);
            ExportText.Append(GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8] + " " + TimeSeparator + " " + 
                GlobalFunction.ActiveSet.Longitude.LatLongToStrShort().Replace(":", TimeSeparator) + " " + 
                GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] + "\r\n");

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontWeight = FontWeights.Bold;
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 4);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            rn = new Run();
            rn.FontFamily = fontSettings.TextFamily21;
            // Same layout again for the zone, using template segment 9.
            rn.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9];
            rn.FontSize = fontSettings.TextSize21;
            rn.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(rn);
            rn = new Run();
            rn.FontFamily = fontSettings.TextFamily25;
            rn.Text = " : " + GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " ";
            rn.FontSize = TextFontSize;
            rn.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(rn);
            rn = new Run();
            rn.FontFamily = fontSettings.TextFamily21;
            rn.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)
                [(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)];
            rn.FontSize = fontSettings.TextSize21;
            rn.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(rn);

            ChartGrid.Children.Add(textBlock);
            ExportText.Append(GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9] + " " + TimeSeparator + " " + 
                GlobalFunction.ActiveSet.Zone.LatLongToStrShort().Replace(":", TimeSeparator) + " " + 
                GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)] + "\r\n");

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            int col = 0;
            // The header row uses the TextSize22 family of settings, with the same 3-point
            // reduction for the other signs.
            if (SignIndex == 0 || SignIndex == 11)
                TextFontSize = (int)fontSettings.TextSize22;
            else
                TextFontSize = (int)(fontSettings.TextSize22 - 3.0);

            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize22;
            textBlock.FontFamily = fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, col);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            // Column 0 of the header uses the header font. Columns 1-2 use the numeric font at the
            // reduced size TextFontSize.
            textBlock.Text = HeaderLabels[0];
            ChartGrid.Children.Add(textBlock);
            // The header export row is tab-separated. No newline is added here because each data
            // row starts with its own CRLF.
            txt += HeaderLabels[col].Replace(":", TimeSeparator) + "\t";
            for (col = 1; col < 3; col++)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, col);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                // Note that marginLeft and marginRight pad only the numeric cells.
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.Text = HeaderLabels[col];
                ChartGrid.Children.Add(textBlock);
                txt += HeaderLabels[col].Replace(":", TimeSeparator) + "\t";
            }
            ExportText.Append(txt);
            textBlock = new TextBlock();
            textBlock.FontSize = TextFontSize;
            textBlock.FontFamily = fontSettings.TextFamily25;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 3);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // Column 3's header is the time of birth itself rather than a label, so this column
            // has no entry in HeaderLabels.
            textBlock.Text = GlobalFunction.ActiveSet.TOB.TimeToStrFull();
            ChartGrid.Children.Add(textBlock);
            ExportText.Append(GlobalFunction.ActiveSet.TOB.TimeToStrFull().Replace(":", TimeSeparator) + "\t");

            // A 1-pixel-high splitter aligned to the bottom of the header row draws the rule
            // between the header and the data.
            GridSplitter gridSplitter = new GridSplitter();
            gridSplitter.Height = 1;
            gridSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            gridSplitter.HorizontalAlignment = HorizontalAlignment.Stretch;
            gridSplitter.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(gridSplitter, row);
            Grid.SetColumn(gridSplitter, 0);
            Grid.SetColumnSpan(gridSplitter, 4);
            ChartGrid.Children.Add(gridSplitter);
            // The data rows use TextSize23, with the same sign-based reduction.
            if (SignIndex == 0 || SignIndex == 11)
                TextFontSize = (int)fontSettings.TextSize23;
            else
                TextFontSize = (int)(fontSettings.TextSize23 - 3.0);
            // Reads index i of PlanetNames, PlanetDegrees, Distances and DateNumbers, so each
            // array needs at least remDay entries. With remDay = 22, indexes 0–21 are read.
            for (int i = 0; i < remDay; i++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                row++;
                string sr = "";
                // CRLF is written before each row rather than after, which ends the header line
                // and leaves no trailing newline after the last row.
                ExportText.Append("\r\n");
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Text = PlanetNames[i];
                ChartGrid.Children.Add(textBlock);
                ExportText.Append(PlanetNames[i] + "\t");
                // The formatter returns its text through sr, and the same variable is reused for
                // columns 1, 2 and 3 in turn.
                degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees[i], out sr);
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Text = sr;
                ChartGrid.Children.Add(textBlock);
                ExportText.Append(sr.Replace(":", TimeSeparator) + "\t");
                degreeFormatter.FormatDegreeMinuteSecond(Distances[i], out sr);
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 2);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Text = sr;
                ChartGrid.Children.Add(textBlock);
                ExportText.Append(sr.Replace(":", TimeSeparator) + "\t");
                degreeFormatter.FormatDegreeMinuteSecond(DateNumbers[i], out sr);
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 3);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Text = sr;
                ChartGrid.Children.Add(textBlock);
                ExportText.Append(sr.Replace(":", TimeSeparator) + "\t");
            }
            // Vertical lines go on the left edge of columns 1, 2 and 3, giving three dividers
            // between the four columns.
            for (col = 1; col < 4; col++)
            {
                gridSplitter = new GridSplitter();
                gridSplitter.Width = 1;
                gridSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                gridSplitter.HorizontalAlignment = HorizontalAlignment.Left;
                gridSplitter.VerticalAlignment = VerticalAlignment.Stretch;
                // The dividers start at row 3, the header row, so the three full-width location
                // lines above it stay undivided.
                Grid.SetRow(gridSplitter, 3);
                Grid.SetColumn(gridSplitter, col);
                Grid.SetRowSpan(gridSplitter, row + 1);
                ChartGrid.Children.Add(gridSplitter);
            }
            // rht is the header row index, so rht + 1 = 4 is the first data row.
            int rht = 3;

            // The helper is passed 4, the first data row and the last row index, so its horizontal
            // lines cover only the data rows.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 4, rht + 1, row);
        }

        /// <summary>
        /// Renders a two-column table with one row per time step across a day. Column 0 shows
        /// DateNumbers formatted as rounded minutes and seconds, and column 1 shows PlanetDegrees
        /// as a zodiac position.
        /// </summary>
        void RenderSidTable()
        {
            ExportText = new StringBuilder();
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            Viewbox viewBox = new Viewbox();
            viewBox.Stretch = Stretch.Uniform;
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // 1440 is the number of minutes in a day, and integer division gives the row count. A
            // MinNextSet of 15 gives 96 rows, one of 7 gives 205 because the remainder is dropped,
            // and 0 would throw DivideByZeroException.
            int diff = 1440 / panchang.MinNextSet;
            TextBlock textBlock;
            int row = -1;
            // Here HeaderLabels takes every segment of the template, replacing the three-entry
            // array set by the birth details render.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchAscSidTable"), ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            string txt = "";
            for (int col = 0; col < 2; col++)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize22;
                textBlock.FontFamily = fontSettings.TextFamily22;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, col);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Only the even segments 0 and 2 are shown, so the template needs at least three
                // segments; segment 1 is skipped.
                textBlock.Text = HeaderLabels[col * 2];
                ChartGrid.Children.Add(textBlock);
                // Header export cells are tab-separated with no newline; each data row begins with
                // its own CRLF.
                txt += HeaderLabels[col * 2] + "\t";
            }
            ExportText.Append(txt);
            GridSplitter gridSplitter = new GridSplitter();
            gridSplitter.Height = 1;
            gridSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            gridSplitter.HorizontalAlignment = HorizontalAlignment.Stretch;
            gridSplitter.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(gridSplitter, row);
            Grid.SetColumn(gridSplitter, 0);
            Grid.SetColumnSpan(gridSplitter, 2);
            ChartGrid.Children.Add(gridSplitter);
            // The font size is set only for the data rows; the header above used TextSize22
            // directly.
            if (SignIndex == 0 || SignIndex == 11)
                TextFontSize = (int)fontSettings.TextSize23;
            else
                TextFontSize = (int)(fontSettings.TextSize23 - 3.0);
            // Reads DateNumbers and PlanetDegrees at indexes 0 to diff - 1, so both arrays must
            // hold at least diff entries.
            for (int i = 0; i < diff; i++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                row++;
                ExportText.Append("\r\n");
                // Column 0 uses the rounded minute-second format, while the birth details table
                // formats DateNumbers as degrees, minutes and seconds.
                string st = degreeFormatter.FormatMinuteSecondRounded(DateNumbers[i]);
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Text = st;
                ChartGrid.Children.Add(textBlock);
                ExportText.Append(st.Replace(":", TimeSeparator) + "\t");
                // Column 1 shows the degree value as a zodiac position instead of raw degrees.
                st = degreeFormatter.FormatZodiacPosition(PlanetDegrees[i]);
                textBlock = new TextBlock();
                textBlock.FontSize = TextFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Text = st;
                ChartGrid.Children.Add(textBlock);
                ExportText.Append(st.Replace(":", TimeSeparator) + "\t");
            }
            // The single vertical divider starts at row 0, so unlike the birth details table it
            // also splits the header row.
            gridSplitter = new GridSplitter();
            gridSplitter.Width = 1;
            gridSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
            gridSplitter.HorizontalAlignment = HorizontalAlignment.Left;
            gridSplitter.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetRow(gridSplitter, 0);
            Grid.SetColumn(gridSplitter, 1);
            Grid.SetRowSpan(gridSplitter, row + 1);
            ChartGrid.Children.Add(gridSplitter);
            // lastCol is the index of the last column, so lastCol + 1 = 2 is the column count
            // passed on.
            int lastCol = 1;
            // The helper receives 1, the column count and the last row index, so its horizontal
            // lines run through the final sidereal row.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastCol + 1, row);
        }
    }
}

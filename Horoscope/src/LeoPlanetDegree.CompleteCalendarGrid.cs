/*
 * Builds a 35-column calendar table in ChartGrid from the rows of eclipseCalendar, and writes a
 * tab-separated text copy of the same content into ExportText. BuildCalendarGrid clears the grid,
 * writes a title row with the birth month and year and the active latitude, longitude and zone,
 * then two heading rows, then one grid row per DataTable row, and last draws the rule lines.
 * Labels come from resource strings split into segments by GlobalState.ExpandTemplateSegments.
 * Cell values are either shown as stored or looked up in name arrays such as MonthNames,
 * SignNames2 and YogaNames2. The grid and ExportText are both rebuilt from scratch on each call.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Data;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPlanetDegree.xaml
    /// </summary>
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Does all of its work in one pass: title row 0, heading rows 1 and 2, data rows from row
        /// 3 on, then splitters and borders. Each visual cell is paired with an ExportText.Append
        /// of the same text, so any cell added, moved or removed here must be changed in both
        /// places or the export columns will no longer line up with the grid. The row counter iRow
        /// is the single source of the current row; the final splitter spans and the closing call
        /// rely on its value after the data loop.
        /// </summary>
        private void BuildCalendarGrid()
        {
            // Holds the "01 month, year, " prefix of the title. It is used only for the exported
            // text; the on-screen title builds the same words again as separate Runs so that each
            // part can get its own font.
            string strHeader = "";

            // A new builder on each call, so the export holds only the table from the latest build
            // and never text left over from an earlier one.
            ExportText = new StringBuilder();

            // Children, rows and columns are all cleared because every call adds its own
            // definitions and elements; without this, a second call would stack a new table on top
            // of the old one and add 35 more columns.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            // Fixed layout of 35 columns: column 0 holds Date, column 1 holds Day, and columns 2
            // to 34 hold the calendar blocks. The header blocks of four columns each, the
            // five-column block at 26 and the four-column block at 31 all assume exactly this
            // count.
            for (int col = 0; col != 35; col++)
            {
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            }
            // Starts at -1 and is increased each time a RowDefinition is added, so it always holds
            // the index of the newest row. Row 0 is the title, rows 1 and 2 are headings, and data
            // row k ends up at index 3 + k.
            int iRow = -1;
            TextBlock txtBlock = new TextBlock();
            string strText = "";
            Run TBR;
            int j, i;
            GridSplitter gSplitter;
            Border Bdr;

            // Row 0 is the title row.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            iRow = iRow + 1;

            // Built only for ExportText. The month name is picked with BirthDate.Month - 1 because
            // the split DBMonthNm array is zero-based; a birth date in March (Month 3) selects
            // segment 2. The day part is always the literal "01 ".
            strHeader = "01 " + GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1] + ",   " + BirthDate.Year + ",  ";

            // Signs 0 and 11 keep the full TextSize21 for the numeric runs, and every other
            // SignIndex uses three points less. The value is truncated to int. It applies only to
            // runs in TextFamily25; the label runs below keep TextSize21.
            if ((SignIndex == 0) || (SignIndex == 11))
                cellFontSize = (int)fontSettings.TextSize21;
            else
                cellFontSize = (int)(fontSettings.TextSize21 - 3);

            // The title TextBlock is placed in row 0 and spans columns 0 to 30. Its content is
            // built from Runs rather than from Text so that numbers and labels can use different
            // font families and sizes on one line.
            txtBlock = new TextBlock();
            txtBlock.FontWeight = FontWeights.Bold;
            Grid.SetRow(txtBlock, iRow);
            Grid.SetColumn(txtBlock, 0);
            Grid.SetColumnSpan(txtBlock, 31);
            txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            // Each Run is created fresh, then filled and added before TBR is reassigned. Runs in
            // TextFamily25 with cellFontSize carry numbers and punctuation, and runs in
            // TextFamily21 with TextSize21 carry text from resources. All runs share ThemeColor05.
            TBR = new Run();
            TBR.FontFamily = fontSettings.TextFamily25;
            TBR.Text = "01 ";
            TBR.FontSize = cellFontSize;
            TBR.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

            txtBlock.Inlines.Add(TBR);
            TBR = new Run();
            TBR.FontFamily = fontSettings.TextFamily21;
            // The same month-name lookup as in strHeader, repeated so that the name can get the
            // label font instead of the numeric one.
            TBR.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1];
            TBR.FontSize = fontSettings.TextSize21;
            TBR.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

            txtBlock.Inlines.Add(TBR);
            TBR = new Run();
            TBR.FontFamily = fontSettings.TextFamily25;
            // The year is followed by spaces and a comma so that the next run, the latitude label,
            // starts apart from the date.
            TBR.Text = ",   " + BirthDate.Year + ",  ";
            TBR.FontSize = cellFontSize;
            TBR.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

            txtBlock.Inlines.Add(TBR);
            TBR = new Run();
            TBR.FontFamily = fontSettings.TextFamily21;
            // Segment 7 of lBirthDetails is the label placed before the latitude value; segments 8
            // and 9 below do the same for longitude and zone. The split array must have at least
            // ten segments or this indexing fails.
            TBR.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7];
            TBR.FontSize = fontSettings.TextSize21;
            TBR.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

            txtBlock.Inlines.Add(TBR);
            TBR = new Run();
            TBR.FontFamily = fontSettings.TextFamily25;
            // LatLongToStrShort gives the short text form of the active set's latitude, framed by
            // " : " before and a space after so the direction label that follows stays separate.
            TBR.Text = " : " + GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " ";
            TBR.FontSize = cellFontSize;
            TBR.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

            txtBlock.Inlines.Add(TBR);
            TBR = new Run();
            TBR.FontFamily = fontSettings.TextFamily21;
            // The direction of the latitude is mapped by GlobalFunction.DirectionLbl, cast to int,
            // and used as an index into the split DirectionLabels resource. A trailing space
            // separates it from the longitude label.
            TBR.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + " ";
            TBR.FontSize = fontSettings.TextSize21;
            TBR.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

            txtBlock.Inlines.Add(TBR);
            TBR = new Run();
            TBR.FontFamily = fontSettings.TextFamily21;
            // Longitude label, built the same way as the latitude label above but from segment 8.
            TBR.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8];
            TBR.FontSize = fontSettings.TextSize21;
            TBR.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

            txtBlock.Inlines.Add(TBR);
            TBR = new Run();
            TBR.FontFamily = fontSettings.TextFamily25;
            // Longitude value, using the same framing as the latitude value.
            TBR.Text = " : " + GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " ";
            TBR.FontSize = cellFontSize;
            TBR.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

            txtBlock.Inlines.Add(TBR);
            TBR = new Run();
            TBR.FontFamily = fontSettings.TextFamily21;
            // Direction label for the longitude, from the same DirectionLabels lookup as for
            // latitude.
            TBR.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] + " ";
            TBR.FontSize = fontSettings.TextSize21;
            TBR.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

            txtBlock.Inlines.Add(TBR);
            TBR = new Run();
            TBR.FontFamily = fontSettings.TextFamily21;
            // Zone label from segment 9, followed by the zone value and its direction in the same
            // pattern.
            TBR.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9];
            TBR.FontSize = fontSettings.TextSize21;
            TBR.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

            txtBlock.Inlines.Add(TBR);
            TBR = new Run();
            TBR.FontFamily = fontSettings.TextFamily25;
            TBR.Text = " : " + GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " ";
            TBR.FontSize = cellFontSize;
            TBR.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

            txtBlock.Inlines.Add(TBR);
            TBR = new Run();
            TBR.FontFamily = fontSettings.TextFamily21;
            // The zone direction is the last run of the title, so unlike the two earlier direction
            // runs it gets no trailing space.
            TBR.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)];
            TBR.FontSize = fontSettings.TextSize21;
            TBR.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

            txtBlock.Inlines.Add(TBR);

            // Only after all runs are in place is the title added to the grid.
            ChartGrid.Children.Add(txtBlock);

            // Writes the whole title as one export line ending in "\r\n". It repeats every lookup
            // used for the on-screen runs, so a change to a label or value above must be mirrored
            // here. The spacing differs a little from the screen: one space joins strHeader to the
            // latitude label.
            ExportText.Append(strHeader + " "
                + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7] + " : "
                + GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " "
                + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + " "
                + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8] + " : "
                + GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " "
                + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] + " "
                + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9] + " : "
                + GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " "
                + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)] + "\r\n");

            // Adds rows 1 and 2. After the second increment iRow is 2, so the headings below use
            // iRow - 1 for row 1 and iRow for row 2.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            iRow = iRow + 1;

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            iRow = iRow + 1;

            // strText collects the heading labels for the export, each followed by a tab.
            strText = "";
            // The Date heading in column 0 spans rows 1 and 2, since that column has no
            // sub-labels. All heading blocks use TextSize22, TextFamily22, bold and ThemeColor03.
            txtBlock = new TextBlock();
            txtBlock.FontSize = fontSettings.TextSize22;
            txtBlock.FontFamily = fontSettings.TextFamily22;
            txtBlock.FontWeight = FontWeights.Bold;
            txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

            Grid.SetRow(txtBlock, iRow - 1);
            Grid.SetRowSpan(txtBlock, 2);
            Grid.SetColumn(txtBlock, 0);
            txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            // Segment 0 of PrnAstroGraph is the label of the Date column.
            txtBlock.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PrnAstroGraph"), ref resources)[0];
            ChartGrid.Children.Add(txtBlock);
            strText = strText + GlobalState.ExpandTemplateSegments(resources.GetString("PrnAstroGraph"), ref resources)[0] + "\t";

            // The Day heading in column 1, also spanning both heading rows. Its text is segment 1
            // of tPanchangSunRise.
            txtBlock = new TextBlock();
            txtBlock.FontSize = fontSettings.TextSize22;
            txtBlock.FontFamily = fontSettings.TextFamily22;
            txtBlock.FontWeight = FontWeights.Bold;
            txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

            Grid.SetRow(txtBlock, iRow - 1);
            Grid.SetRowSpan(txtBlock, 2);
            Grid.SetColumn(txtBlock, 1);
            txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            txtBlock.Text = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRise"), ref resources)[1];
            ChartGrid.Children.Add(txtBlock);
            strText = strText + GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRise"), ref resources)[1] + "\t";

            // The split AstroCalendarTypeNm labels name the calendar blocks. The loop handles all
            // but the last two, and segments 6 and 7 are placed by hand below with other widths.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("AstroCalendarTypeNm"), ref resources);

            // Each label i covers four columns starting at i * 4 + 2. With eight segments the loop
            // runs for i = 0 to 5 and fills columns 2 to 25 in blocks starting at 2, 6, 10, 14, 18
            // and 22, which ends just where the fixed block at column 26 begins.
            for (i = 0; i < HeaderLabels.Length - 2; i++)
            {
                txtBlock = new TextBlock();
                txtBlock.FontSize = fontSettings.TextSize22;
                txtBlock.FontFamily = fontSettings.TextFamily22;
                txtBlock.FontWeight = FontWeights.Bold;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

                Grid.SetRow(txtBlock, iRow - 1);
                Grid.SetColumn(txtBlock, i * 4 + 2);
                Grid.SetColumnSpan(txtBlock, 4);
                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.Text = HeaderLabels[i];
                ChartGrid.Children.Add(txtBlock);
                strText = strText + HeaderLabels[i] + "\t";
            }

            // strText is cleared after each of the header appends that follow, so each Append
            // writes only the labels gathered since the previous one. The export layout depends
            // on this exact sequence of appends.
            ExportText.Append(strText);
            strText = "";


            // Segment 6 gets a five-column block, columns 26 to 30, because its sub-label row
            // below has five entries, one more than the other blocks.
            txtBlock = new TextBlock();
            txtBlock.FontSize = fontSettings.TextSize22;
            txtBlock.FontFamily = fontSettings.TextFamily22;
            txtBlock.FontWeight = FontWeights.Bold;
            txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

            Grid.SetRow(txtBlock, iRow - 1);
            Grid.SetColumn(txtBlock, 26);
            Grid.SetColumnSpan(txtBlock, 5);
            txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            // The indexing assumes AstroCalendarTypeNm has at least eight segments; the loop bound
            // above adapts to the length, but these fixed indices do not.
            txtBlock.Text = HeaderLabels[6];
            ChartGrid.Children.Add(txtBlock);
            strText = strText + HeaderLabels[6] + "\t";

            ExportText.Append(strText);
            strText = "";


            // Segment 7 gets the last four-column block, columns 31 to 34.
            txtBlock = new TextBlock();
            txtBlock.FontSize = fontSettings.TextSize22;
            txtBlock.FontFamily = fontSettings.TextFamily22;
            txtBlock.FontWeight = FontWeights.Bold;
            txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

            Grid.SetRow(txtBlock, iRow - 1);
            Grid.SetColumn(txtBlock, 31);
            Grid.SetColumnSpan(txtBlock, 4);
            txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            txtBlock.Text = HeaderLabels[7];
            ChartGrid.Children.Add(txtBlock);
            strText = strText + HeaderLabels[7] + "\t";

            ExportText.Append(strText);
            strText = "";


            // Replaces HeaderLabels with seven single labels, each the first segment of its own
            // resource. Their positions in this array are used by index below: 0 Samvat, 1 Saka, 2
            // Kollam, 3 San, 4 Paksha, 5 Mah, 6 Tithi.
            HeaderLabels = new string[]
            {
                GlobalState.ExpandTemplateSegments(resources.GetString("Samvat"), ref resources)[0],
                GlobalState.ExpandTemplateSegments(resources.GetString("Saka"), ref resources)[0],
                GlobalState.ExpandTemplateSegments(resources.GetString("Kollam"), ref resources)[0],
                GlobalState.ExpandTemplateSegments(resources.GetString("San"), ref resources)[0],
                GlobalState.ExpandTemplateSegments(resources.GetString("Paksha"), ref resources)[0],
                GlobalState.ExpandTemplateSegments(resources.GetString("Mah"), ref resources)[0],
                GlobalState.ExpandTemplateSegments(resources.GetString("Tithi"), ref resources)[0]
            };

            // Writes the sub-labels of the six four-column blocks in row 2. For block i, column i
            // * 4 + 2 gets label 0, the next column a block-specific label, the third label 5 and
            // the fourth label 6. For i = 1 this is columns 6, 7, 8 and 9.
            for (i = 0; i != 6; i++)
            {

                txtBlock = new TextBlock();
                txtBlock.FontSize = fontSettings.TextSize22;
                txtBlock.FontFamily = fontSettings.TextFamily22;
                txtBlock.FontWeight = FontWeights.Bold;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

                // Sub-labels occupy only row 2 and one column each, unlike the block headings
                // above which span four columns in row 1.
                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, i * 4 + 2);
                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.Text = HeaderLabels[0];
                ChartGrid.Children.Add(txtBlock);
                strText = strText + HeaderLabels[0] + "\t";

                txtBlock = new TextBlock();
                txtBlock.FontSize = fontSettings.TextSize22;
                txtBlock.FontFamily = fontSettings.TextFamily22;
                txtBlock.FontWeight = FontWeights.Bold;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, i * 4 + 3);
                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                // The second column of each block is usually label 1. Block 2 (columns 10 to 13)
                // uses label 3 and block 4 (columns 18 to 21) uses label 2 instead. The export
                // text follows the same choice so that screen and export agree.
                if (i == 2)
                {
                    txtBlock.Text = HeaderLabels[3];
                    strText = strText + HeaderLabels[3] + "\t";
                }
                else
                    if (i == 4)
                    {
                        txtBlock.Text = HeaderLabels[2];
                        strText = strText + HeaderLabels[2] + "\t";
                    }
                    else
                    {
                        txtBlock.Text = HeaderLabels[1];
                        strText = strText + HeaderLabels[1] + "\t";
                    }
                ChartGrid.Children.Add(txtBlock);

                txtBlock = new TextBlock();
                txtBlock.FontSize = fontSettings.TextSize22;
                txtBlock.FontFamily = fontSettings.TextFamily22;
                txtBlock.FontWeight = FontWeights.Bold;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, i * 4 + 4);
                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                // Third column of each block: label 5.
                txtBlock.Text = HeaderLabels[5];
                ChartGrid.Children.Add(txtBlock);
                strText = strText + HeaderLabels[5] + "\t";

                txtBlock = new TextBlock();
                txtBlock.FontSize = fontSettings.TextSize22;
                txtBlock.FontFamily = fontSettings.TextFamily22;
                txtBlock.FontWeight = FontWeights.Bold;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, i * 4 + 5);
                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                // Fourth column of each block: label 6. After six passes strText holds 24
                // tab-terminated labels.
                txtBlock.Text = HeaderLabels[6];
                ChartGrid.Children.Add(txtBlock);
                strText = strText + HeaderLabels[6] + "\t";
            }

            // Everything written to strText since it was last cleared is appended here, which is
            // the sub-labels of the six blocks.
            ExportText.Append(strText);


            // Sub-labels of the five-column block at columns 26 to 30: labels 0, 1, 5, 4 and 6.
            // This is the only block with label 4 and the only one with five columns, which is why
            // its heading spans five.
            txtBlock = new TextBlock();
            txtBlock.FontSize = fontSettings.TextSize22;
            txtBlock.FontFamily = fontSettings.TextFamily22;
            txtBlock.FontWeight = FontWeights.Bold;
            txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

            Grid.SetRow(txtBlock, iRow);
            Grid.SetColumn(txtBlock, 26);
            txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            txtBlock.Text = HeaderLabels[0];
            ChartGrid.Children.Add(txtBlock);
            // From here strText is reset rather than extended, and each label is appended with an
            // extra "\t", so each of the remaining sub-labels is followed by two tabs in the
            // export.
            strText = HeaderLabels[0] + "\t";


            ExportText.Append(strText + "\t");

            txtBlock = new TextBlock();
            txtBlock.FontSize = fontSettings.TextSize22;
            txtBlock.FontFamily = fontSettings.TextFamily22;
            txtBlock.FontWeight = FontWeights.Bold;
            txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

            Grid.SetRow(txtBlock, iRow);
            Grid.SetColumn(txtBlock, 27);
            txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            // Column 27 of the five-column block: label 1.
            txtBlock.Text = HeaderLabels[1];
            ChartGrid.Children.Add(txtBlock);
            strText = HeaderLabels[1] + "\t";

            ExportText.Append(strText + "\t");

            txtBlock = new TextBlock();
            txtBlock.FontSize = fontSettings.TextSize22;
            txtBlock.FontFamily = fontSettings.TextFamily22;
            txtBlock.FontWeight = FontWeights.Bold;
            txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

            Grid.SetRow(txtBlock, iRow);
            Grid.SetColumn(txtBlock, 28);
            txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            // Column 28: label 5.
            txtBlock.Text = HeaderLabels[5];
            ChartGrid.Children.Add(txtBlock);
            strText = HeaderLabels[5] + "\t";

            ExportText.Append(strText + "\t");

            txtBlock = new TextBlock();
            txtBlock.FontSize = fontSettings.TextSize22;
            txtBlock.FontFamily = fontSettings.TextFamily22;
            txtBlock.FontWeight = FontWeights.Bold;
            txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

            Grid.SetRow(txtBlock, iRow);
            Grid.SetColumn(txtBlock, 29);
            txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            // Column 29 holds label 4, the entry that sets this block apart from the four-column
            // ones.
            txtBlock.Text = HeaderLabels[4];
            ChartGrid.Children.Add(txtBlock);
            strText = HeaderLabels[4] + "\t";

            ExportText.Append(strText + "\t");

            txtBlock = new TextBlock();
            txtBlock.FontSize = fontSettings.TextSize22;
            txtBlock.FontFamily = fontSettings.TextFamily22;
            txtBlock.FontWeight = FontWeights.Bold;
            txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

            Grid.SetRow(txtBlock, iRow);
            Grid.SetColumn(txtBlock, 30);
            txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            // Column 30, last of the five-column block: label 6.
            txtBlock.Text = HeaderLabels[6];
            ChartGrid.Children.Add(txtBlock);
            strText = HeaderLabels[6] + "\t";

            ExportText.Append(strText + "\t");

            txtBlock = new TextBlock();
            txtBlock.FontSize = fontSettings.TextSize22;
            txtBlock.FontFamily = fontSettings.TextFamily22;
            txtBlock.FontWeight = FontWeights.Bold;
            txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

            Grid.SetRow(txtBlock, iRow);
            // Sub-labels of the last block, columns 31 to 34: labels 0, 1, 5 and 6, in the same
            // order as the four-column blocks.
            Grid.SetColumn(txtBlock, 31);
            txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            txtBlock.Text = HeaderLabels[0];
            ChartGrid.Children.Add(txtBlock);
            strText = HeaderLabels[0] + "\t";

            ExportText.Append(strText + "\t");

            txtBlock = new TextBlock();
            txtBlock.FontSize = fontSettings.TextSize22;
            txtBlock.FontFamily = fontSettings.TextFamily22;
            txtBlock.FontWeight = FontWeights.Bold;
            txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

            Grid.SetRow(txtBlock, iRow);
            Grid.SetColumn(txtBlock, 32);
            txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            // Column 32: label 1.
            txtBlock.Text = HeaderLabels[1];
            ChartGrid.Children.Add(txtBlock);
            strText = HeaderLabels[1] + "\t";

            ExportText.Append(strText + "\t");

            txtBlock = new TextBlock();
            txtBlock.FontSize = fontSettings.TextSize22;
            txtBlock.FontFamily = fontSettings.TextFamily22;
            txtBlock.FontWeight = FontWeights.Bold;
            txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

            Grid.SetRow(txtBlock, iRow);
            Grid.SetColumn(txtBlock, 33);
            txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            // Column 33: label 5.
            txtBlock.Text = HeaderLabels[5];
            ChartGrid.Children.Add(txtBlock);
            strText = HeaderLabels[5] + "\t";

            ExportText.Append(strText + "\t");

            txtBlock = new TextBlock();
            txtBlock.FontSize = fontSettings.TextSize22;
            txtBlock.FontFamily = fontSettings.TextFamily22;
            txtBlock.FontWeight = FontWeights.Bold;
            txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

            Grid.SetRow(txtBlock, iRow);
            Grid.SetColumn(txtBlock, 34);
            txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            // Column 34, the last column of the grid: label 6.
            txtBlock.Text = HeaderLabels[6];
            ChartGrid.Children.Add(txtBlock);
            strText = HeaderLabels[6] + "\t";

            ExportText.Append(strText + "\t");


            // A 1-pixel splitter at the bottom of row 0, across all 35 columns, sets the title off
            // from the headings.
            gSplitter = new GridSplitter();
            gSplitter.Height = 1;
            gSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            gSplitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            gSplitter.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

            Grid.SetRow(gSplitter, 0);
            Grid.SetColumn(gSplitter, 0);
            Grid.SetColumnSpan(gSplitter, 35);
            ChartGrid.Children.Add(gSplitter);

            // The bottom rule of row 1 starts at column 2 and spans 33 columns, because the Date
            // and Day headings in columns 0 and 1 span both heading rows and must not be cut
            // through.
            gSplitter = new GridSplitter();
            gSplitter.Height = 1;
            gSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            gSplitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            gSplitter.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

            Grid.SetRow(gSplitter, 1);
            Grid.SetColumn(gSplitter, 2);
            Grid.SetColumnSpan(gSplitter, 33);
            ChartGrid.Children.Add(gSplitter);

            // iRow is still 2 here, so this rule runs under the sub-label row across all columns
            // and separates the headings from the data.
            gSplitter = new GridSplitter();
            gSplitter.Height = 1;
            gSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            gSplitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            gSplitter.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

            Grid.SetRow(gSplitter, iRow);
            Grid.SetColumn(gSplitter, 0);
            Grid.SetColumnSpan(gSplitter, 35);
            ChartGrid.Children.Add(gSplitter);

            // Sets the numeric cell size for data rows from TextSize23 in the same way as the
            // title: full size for SignIndex 0 and 11, three points less otherwise.
            if ((SignIndex == 0) || (SignIndex == 11))
                cellFontSize = (int)fontSettings.TextSize23;
            else
                cellFontSize = (int)(fontSettings.TextSize23 - 3);


            strText = "";
            // Split month-name arrays used only by the TamMah and KerMah columns. All other month
            // columns use MonthNames.
            string[] strMonthTam = GlobalState.ExpandTemplateSegments(resources.GetString("DBTamilMahNm"), ref resources);
            string[] strMonthKer = GlobalState.ExpandTemplateSegments(resources.GetString("DBKeralaMahNm"), ref resources);

            // One grid row per DataTable row, in table order. If eclipseCalendar has no rows, the
            // table shows only the title and headings, and the splitters below still span the
            // header rows.
            for (int k = 0; k != eclipseCalendar.Rows.Count; k++)
            {
                // For data row k this makes iRow equal 3 + k; k = 0 lands in row 3, right after
                // the sub-label row.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                iRow++;
                // The line break is written before each data row rather than after, so the heading
                // labels end without one and the export does not end with a trailing "\r\n".
                ExportText.Append("\r\n");

                // An empty ToString() is treated as no value; a DBNull cell also gives an empty
                // string here, so missing values show as blank cells. Every column below uses the
                // same test.
                if (eclipseCalendar.Rows[k]["Date"].ToString() != "")
                    strText = eclipseCalendar.Rows[k]["Date"].ToString();
                else
                    strText = "";

                txtBlock = new TextBlock();
                // Date values use the numeric style: cellFontSize with TextFamily25 and
                // ThemeColor10. All data cells share ThemeColor10, the margin and centring.
                txtBlock.FontSize = cellFontSize;
                txtBlock.FontFamily = fontSettings.TextFamily25;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 0);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                // The Day value is used directly as a zero-based index into SignNames2, so a value
                // of 0 selects its first entry. Values outside the array bounds throw.
                if (eclipseCalendar.Rows[k]["Day"].ToString() != "")
                    strText = SignNames2[Convert.ToInt32(eclipseCalendar.Rows[k]["Day"])];
                else
                    strText = "";

                txtBlock = new TextBlock();
                // Cells that show names looked up from arrays use TextSize23 with TextFamily23
                // rather than the numeric style.
                txtBlock.FontSize = fontSettings.TextSize23;
                txtBlock.FontFamily = fontSettings.TextFamily23;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 1);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                // First data block, columns 2 to 5: NatSamvat, NatSaka, NatMah and NatTithi. The
                // other four-column blocks repeat this Samvat, Saka, Mah, Tithi order with their
                // own column prefixes.
                if (eclipseCalendar.Rows[k]["NatSamvat"].ToString() != "")
                    strText = eclipseCalendar.Rows[k]["NatSamvat"].ToString();
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = cellFontSize;
                txtBlock.FontFamily = fontSettings.TextFamily25;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 2);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                if (eclipseCalendar.Rows[k]["NatSaka"].ToString() != "")
                    strText = eclipseCalendar.Rows[k]["NatSaka"].ToString();
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = cellFontSize;
                txtBlock.FontFamily = fontSettings.TextFamily25;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 3);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                // Month columns hold one-based numbers, hence the - 1: a NatMah of 1 selects
                // MonthNames[0] and 12 selects MonthNames[11]. The same offset applies to every
                // Mah column below.
                if (eclipseCalendar.Rows[k]["NatMah"].ToString() != "")
                    strText = MonthNames[Convert.ToInt32(eclipseCalendar.Rows[k]["NatMah"]) - 1];
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = fontSettings.TextSize23;
                txtBlock.FontFamily = fontSettings.TextFamily23;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 4);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                // NatTithi is shown as stored, in the numeric style.
                if (eclipseCalendar.Rows[k]["NatTithi"].ToString() != "")
                    strText = eclipseCalendar.Rows[k]["NatTithi"].ToString();
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = cellFontSize;
                txtBlock.FontFamily = fontSettings.TextFamily25;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 5);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                // Second block, columns 6 to 9, read from the Pun columns in the same order.
                if (eclipseCalendar.Rows[k]["PunSamvat"].ToString() != "")
                    strText = eclipseCalendar.Rows[k]["PunSamvat"].ToString();
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = cellFontSize;
                txtBlock.FontFamily = fontSettings.TextFamily25;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 6);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                if (eclipseCalendar.Rows[k]["PunSaka"].ToString() != "")
                    strText = eclipseCalendar.Rows[k]["PunSaka"].ToString();
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = cellFontSize;
                txtBlock.FontFamily = fontSettings.TextFamily25;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 7);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                // PunMah uses the shared MonthNames array with the one-based offset.
                if (eclipseCalendar.Rows[k]["PunMah"].ToString() != "")
                    strText = MonthNames[Convert.ToInt32(eclipseCalendar.Rows[k]["PunMah"]) - 1];
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = fontSettings.TextSize23;
                txtBlock.FontFamily = fontSettings.TextFamily23;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 8);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                if (eclipseCalendar.Rows[k]["PunTithi"].ToString() != "")
                    strText = eclipseCalendar.Rows[k]["PunTithi"].ToString();
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = cellFontSize;
                txtBlock.FontFamily = fontSettings.TextFamily25;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 9);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                // Third block, columns 10 to 13, read from the Ben columns.
                if (eclipseCalendar.Rows[k]["BenSamvat"].ToString() != "")
                    strText = eclipseCalendar.Rows[k]["BenSamvat"].ToString();
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = cellFontSize;
                txtBlock.FontFamily = fontSettings.TextFamily25;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 10);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                if (eclipseCalendar.Rows[k]["BenSaka"].ToString() != "")
                    strText = eclipseCalendar.Rows[k]["BenSaka"].ToString();
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = cellFontSize;
                txtBlock.FontFamily = fontSettings.TextFamily25;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 11);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                // BenMah is looked up in MonthNames like the other shared month columns.
                if (eclipseCalendar.Rows[k]["BenMah"].ToString() != "")
                    strText = MonthNames[Convert.ToInt32(eclipseCalendar.Rows[k]["BenMah"]) - 1];
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = fontSettings.TextSize23;
                txtBlock.FontFamily = fontSettings.TextFamily23;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 12);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                // BenTithi is shown as stored but with the name style (TextSize23, TextFamily23)
                // rather than the numeric style used for the Tithi values of other blocks.
                if (eclipseCalendar.Rows[k]["BenTithi"].ToString() != "")
                    strText = eclipseCalendar.Rows[k]["BenTithi"].ToString();
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = fontSettings.TextSize23;
                txtBlock.FontFamily = fontSettings.TextFamily23;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 13);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                // Fourth block, columns 14 to 17, read from the Tam columns.
                if (eclipseCalendar.Rows[k]["TamSamvat"].ToString() != "")
                    strText = eclipseCalendar.Rows[k]["TamSamvat"].ToString();
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = cellFontSize;
                txtBlock.FontFamily = fontSettings.TextFamily25;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 14);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                if (eclipseCalendar.Rows[k]["TamSaka"].ToString() != "")
                    strText = eclipseCalendar.Rows[k]["TamSaka"].ToString();
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = cellFontSize;
                txtBlock.FontFamily = fontSettings.TextFamily25;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 15);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                // TamMah indexes strMonthTam, not MonthNames, with the same one-based offset.
                if (eclipseCalendar.Rows[k]["TamMah"].ToString() != "")
                    strText = strMonthTam[Convert.ToInt32(eclipseCalendar.Rows[k]["TamMah"]) - 1];
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = fontSettings.TextSize23;
                txtBlock.FontFamily = fontSettings.TextFamily23;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 16);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                // TamTithi is shown as stored, in the numeric style.
                if (eclipseCalendar.Rows[k]["TamTithi"].ToString() != "")
                    strText = eclipseCalendar.Rows[k]["TamTithi"].ToString();
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = cellFontSize;
                txtBlock.FontFamily = fontSettings.TextFamily25;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 17);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                // Fifth block, columns 18 to 21, read from the Ker columns.
                if (eclipseCalendar.Rows[k]["KerSamvat"].ToString() != "")
                    strText = eclipseCalendar.Rows[k]["KerSamvat"].ToString();
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = cellFontSize;
                txtBlock.FontFamily = fontSettings.TextFamily25;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 18);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                if (eclipseCalendar.Rows[k]["KerSaka"].ToString() != "")
                    strText = eclipseCalendar.Rows[k]["KerSaka"].ToString();
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = cellFontSize;
                txtBlock.FontFamily = fontSettings.TextFamily25;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 19);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                // KerMah indexes strMonthKer with the one-based offset.
                if (eclipseCalendar.Rows[k]["KerMah"].ToString() != "")
                    strText = strMonthKer[Convert.ToInt32(eclipseCalendar.Rows[k]["KerMah"]) - 1];
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = fontSettings.TextSize23;
                txtBlock.FontFamily = fontSettings.TextFamily23;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 20);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                // KerTithi, like BenTithi, is shown as stored but in the name style.
                if (eclipseCalendar.Rows[k]["KerTithi"].ToString() != "")
                    strText = eclipseCalendar.Rows[k]["KerTithi"].ToString();
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = fontSettings.TextSize23;
                txtBlock.FontFamily = fontSettings.TextFamily23;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 21);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                // Sixth four-column block, columns 22 to 25, read from the Nep columns.
                if (eclipseCalendar.Rows[k]["NepSamvat"].ToString() != "")
                    strText = eclipseCalendar.Rows[k]["NepSamvat"].ToString();
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = cellFontSize;
                txtBlock.FontFamily = fontSettings.TextFamily25;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 22);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                if (eclipseCalendar.Rows[k]["NepSaka"].ToString() != "")
                    strText = eclipseCalendar.Rows[k]["NepSaka"].ToString();
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = cellFontSize;
                txtBlock.FontFamily = fontSettings.TextFamily25;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 23);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                // NepMah uses MonthNames with the one-based offset.
                if (eclipseCalendar.Rows[k]["NepMah"].ToString() != "")
                    strText = MonthNames[Convert.ToInt32(eclipseCalendar.Rows[k]["NepMah"]) - 1];
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = fontSettings.TextSize23;
                txtBlock.FontFamily = fontSettings.TextFamily23;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 24);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                if (eclipseCalendar.Rows[k]["NepTithi"].ToString() != "")
                    strText = eclipseCalendar.Rows[k]["NepTithi"].ToString();
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = cellFontSize;
                txtBlock.FontFamily = fontSettings.TextFamily25;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 25);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                // The five-column block at columns 26 to 30 reads the Ch columns. ChTithi feeds
                // two cells: a two-way name in column 29 and a number in column 30.
                if (eclipseCalendar.Rows[k]["ChSamvat"].ToString() != "")
                    strText = eclipseCalendar.Rows[k]["ChSamvat"].ToString();
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = cellFontSize;
                txtBlock.FontFamily = fontSettings.TextFamily25;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 26);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                if (eclipseCalendar.Rows[k]["ChSaka"].ToString() != "")
                    strText = eclipseCalendar.Rows[k]["ChSaka"].ToString();
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = cellFontSize;
                txtBlock.FontFamily = fontSettings.TextFamily25;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 27);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                // ChMah uses MonthNames with the one-based offset.
                if (eclipseCalendar.Rows[k]["ChMah"].ToString() != "")
                    strText = MonthNames[Convert.ToInt32(eclipseCalendar.Rows[k]["ChMah"]) - 1];
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = fontSettings.TextSize23;
                txtBlock.FontFamily = fontSettings.TextFamily23;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 28);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                // Values above 15 select YogaNames2[1] and values up to 15 select YogaNames2[0]; a
                // ChTithi of 18 gives entry 1, and 15 gives entry 0.
                if (eclipseCalendar.Rows[k]["ChTithi"].ToString() != "")
                    if (Convert.ToInt32(eclipseCalendar.Rows[k]["ChTithi"]) > 15)
                        strText = YogaNames2[1];
                    else
                        strText = YogaNames2[0];
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = fontSettings.TextSize23;
                txtBlock.FontFamily = fontSettings.TextFamily23;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 29);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                // The same ChTithi value is reduced for column 30 by
                // CalculationHelpers.FloorRemainderFloat with 15 and truncated to int.
                if (eclipseCalendar.Rows[k]["ChTithi"].ToString() != "")
                {
                    j = (int)(CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(eclipseCalendar.Rows[k]["ChTithi"]), 15));
                    // A result of 0 is shown as 15, so this column never shows 0.
                    if (j == 0)
                        j = 15;
                    strText = j.ToString();
                }
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = cellFontSize;
                txtBlock.FontFamily = fontSettings.TextFamily25;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 30);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                // The last block, columns 31 to 34, reads the Kr columns. It has no separate name
                // column and shows only the reduced Tithi number.
                if (eclipseCalendar.Rows[k]["KrSamvat"].ToString() != "")
                    strText = eclipseCalendar.Rows[k]["KrSamvat"].ToString();
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = cellFontSize;
                txtBlock.FontFamily = fontSettings.TextFamily25;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 31);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                if (eclipseCalendar.Rows[k]["KrSaka"].ToString() != "")
                    strText = eclipseCalendar.Rows[k]["KrSaka"].ToString();
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = cellFontSize;
                txtBlock.FontFamily = fontSettings.TextFamily25;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 32);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");


                // KrMah uses MonthNames with the one-based offset.
                if (eclipseCalendar.Rows[k]["KrMah"].ToString() != "")
                    strText = MonthNames[Convert.ToInt32(eclipseCalendar.Rows[k]["KrMah"]) - 1];
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = fontSettings.TextSize23;
                txtBlock.FontFamily = fontSettings.TextFamily23;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 33);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                // KrTithi gets the same reduction with 15 as ChTithi in column 30, including
                // showing 0 as 15.
                if (eclipseCalendar.Rows[k]["KrTithi"].ToString() != "")
                {
                    j = (int)(CalculationHelpers.FloorRemainderFloat(Convert.ToInt32(eclipseCalendar.Rows[k]["KrTithi"]), 15));
                    if (j == 0)
                        j = 15;
                    strText = j.ToString();
                }
                else
                    strText = "";

                txtBlock = new TextBlock();
                txtBlock.FontSize = cellFontSize;
                txtBlock.FontFamily = fontSettings.TextFamily25;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(txtBlock, iRow);
                Grid.SetColumn(txtBlock, 34);
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.Text = strText;
                ChartGrid.Children.Add(txtBlock);
                ExportText.Append(strText + "\t");

                // Draws a rule after every fifth data row unless hideSeparators is set. The test
                // skips k = 0 and the border goes on the previous row: at k = 5, iRow is 8 and the
                // border sits under row 7, the fifth data row.
                if ((k > 0) && (k % 5 == 0) && !hideSeparators)
                {
                    Bdr = new Border();
                    Bdr.BorderThickness = new Thickness(0, 0, 0, 1);
                    Bdr.BorderBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
                    Bdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    Bdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

                    // Placed at the bottom of row iRow - 1 and spanning all 35 columns, so it
                    // falls between data rows k - 1 and k and not under the row just added.
                    Grid.SetRow(Bdr, iRow - 1);
                    Grid.SetColumn(Bdr, 0);
                    Grid.SetColumnSpan(Bdr, 35);
                    ChartGrid.Children.Add(Bdr);
                }

            }

            // Gives, for each column index, the row where that column's vertical rule starts. A
            // value of 1 starts the rule in heading row 1, at the left edges of columns 1, 2, 6,
            // 10, 14, 18, 22, 26 and 31, which are the block boundaries. A value of 2 starts it at
            // the sub-label row, inside a block.
            int[] irsplt = { 1, 1, 1, 2, 2, 2, 1, 2, 2, 2, 1, 2, 2, 2, 1, 2, 2, 2, 1, 2, 2, 2, 1, 2, 2, 2, 1, 2, 2, 2, 2, 1, 2, 2, 2, 2 };

            // One vertical splitter for each of columns 1 to 34, drawn at the column's left edge;
            // column 0 gets none because the grid's left side needs no rule.
            for (i = 1; i != 35; i++)
            {
                gSplitter = new GridSplitter();
                gSplitter.Width = 1;
                gSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
                gSplitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                gSplitter.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

                // For example, column 6 reads irsplt[6] = 1 and its rule starts in row 1, while
                // column 7 reads 2 and its rule starts in row 2, below the block heading.
                Grid.SetRow(gSplitter, irsplt[i]);
                Grid.SetColumn(gSplitter, i);
                // iRow now holds the index of the last data row, so a span of iRow + 1 from the
                // start row reaches at least to the bottom of the table, whatever number of data
                // rows was added.
                Grid.SetRowSpan(gSplitter, iRow + 1);
                ChartGrid.Children.Add(gSplitter);
            }


            // 34 is the index of the last column, so i2 + 1 passes the column count, 35.
            int i2 = 34;

            // Passes the grid by ref together with 2, the column count and the last row index to
            // AddHorizontalSeparatorsFrom. It must run after the data loop, since iRow only holds
            // its final value here.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 2, i2 + 1, iRow);
        }
    }
}

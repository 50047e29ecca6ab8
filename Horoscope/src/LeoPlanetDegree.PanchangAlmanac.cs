/*
 * Builds a month panchang table for BirthDate inside ChartGrid and, at the same time, a
 * tab-separated text copy of that table in ExportText. BuildPanchangGrid7 clears both, lays out 23
 * columns, writes a title line and three header rows, then walks row indexes 0 to RowCount-1 over
 * many tables keyed by row index. It adds one grid row per index, plus a titled section row each
 * time subLordIndices changes value. Each cell is drawn as a TextBlock and appended to ExportText
 * in the same order, so the screen and the export keep the same column order. The fields
 * HeaderLabels, SSTR, LanguageFontSize and calculator are overwritten on every call.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Markup;
using System.Runtime;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPlanetDegree.xaml
    /// </summary>
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Rebuilds the whole table on each call, so calling it again replaces the previous table
        /// instead of adding to it. BirthDate, RowCount, SignIndex, the font settings and the
        /// row-keyed tables must be filled before the call. Most cell lookups first test the table
        /// with Contains(i), so a row index with no entry in a table gives an empty cell rather
        /// than a lookup. Grid placement relies on iRow always naming the last row definition
        /// added.
        /// </summary>
        private void BuildPanchangGrid7()
        {
            // A new StringBuilder drops any export text from an earlier build; every Append below
            // writes into this instance, and callers read the finished export from it.
            ExportText = new StringBuilder();
            // Children, row definitions and column definitions are all cleared because the code
            // below places every cell by absolute row and column index and adds rows one at a
            // time; anything left from an earlier build would overlap or shift the new cells.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            // Scratch string reused for the title pieces and for the section titles later on.
            string strTemp = "";
            Viewbox dkg = new Viewbox();
            dkg.Stretch = Stretch.Uniform;
            // Each ColumnDefinition added with no width is a star column, so the 23 definitions
            // added here share the width equally. The iCol value set below equals this count and
            // is used as the full-width column span.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            // Must equal the number of ColumnDefinitions above: it is the span of full-width rows
            // and rules, and the vertical-rule loops run from column 1 to iCol-1, that is 1 to 22.
            int iCol = 23;
            TextBlock LText;
            // Starts at -1 so that the first increment gives row 0; after each RowDefinitions.Add
            // the next line increments it, keeping iRow equal to the index of the newest row.
            int iRow = -1;
            //Add ROW 0

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            iRow++;

            // Captions for the two upper header rows. Entries 0-2, 4-6 and 8-13 are read below, so
            // the expanded resource must yield at least 14 entries. HeaderLabels is replaced twice
            // further down with smaller arrays for the lower header rows.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("PanchRpt3OptNm"), ref resources);
            // Name lists indexed by stored table values in the data loop: nakshatra names for
            // column 6, yoga names for column 9, karan names for column 12, day names for column 1
            // and rasi names for column 19.
            string[] LNameList = GlobalState.ExpandTemplateSegments(resources.GetString("NakshatraNm2"), ref resources);
            string[] YNameList = GlobalState.ExpandTemplateSegments(resources.GetString("YogaNm2"), ref resources);
            string[] KNameList = GlobalState.ExpandTemplateSegments(resources.GetString("KaranNm2"), ref resources);
            string[] DayNameList = GlobalState.ExpandTemplateSegments(resources.GetString("DayNm2"), ref resources);
            string[] RNameList = GlobalState.ExpandTemplateSegments(resources.GetString("RasiNm2"), ref resources);

            // Must run before MonthDays is read, so that the February entry matches BirthDate.Year
            // instead of whatever year was last set.
            CalculationHelpers.UpdateFebruaryDays(BirthDate.Year);
            // MonthDays is indexed directly by the one-based month, while the month-name list
            // further down is indexed by Month - 1.
            int TM = CalculationHelpers.MonthDays[BirthDate.Month];
            // Days from BirthDate.Day through the end of the month, counting both ends. For a
            // 30-day month and Day 12: 30 - 12 + 1 = 19, so the title starts with "12-19".
            int DM = TM - BirthDate.Day + 1;

            // SignIndex 0 and 11 keep the full TextSize21; every other value uses a size 3 points
            // smaller. The cast happens after the subtraction and truncates, so 20.5 gives 17.
            if (SignIndex == 0 || SignIndex == 11)
            {
                LanguageFontSize = (int)fontSettings.TextSize21;
            }
            else
            {
                LanguageFontSize = (int)(fontSettings.TextSize21 - 3);
            }

            // Title cell for row 0, spanning all iCol columns. It is built from several Runs so
            // that the numeric parts can use TextFamily25 at LanguageFontSize while the words use
            // TextFamily21 at TextSize21.
            LText = new TextBlock();
            LText.FontWeight = FontWeights.Bold;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 0);
            Grid.SetRowSpan(LText, 1);
            Grid.SetColumnSpan(LText, iCol);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            Run aRun = new Run();
            aRun.FontFamily = fontSettings.TextFamily25;
            // On screen the day and DM are joined by "-", while the export line below joins them
            // with LabelSeparator.
            aRun.Text = BirthDate.Day + "-" + DM + " ";
            aRun.FontSize = LanguageFontSize;
            aRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

            LText.Inlines.Add(aRun);
            // The empty string literal makes the expression a string concatenation from the start,
            // so Day is turned into text before LabelSeparator is added, whatever type
            // LabelSeparator has.
            ExportText.Append(BirthDate.Day + "" + LabelSeparator + DM + " ");

            aRun = new Run();
            aRun.FontFamily = fontSettings.TextFamily21;
            // The month-name list is zero-based, so January (Month 1) reads entry 0.
            aRun.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1];
            aRun.FontSize = fontSettings.TextSize21;
            aRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            LText.Inlines.Add(aRun);

            ExportText.Append(GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1]);

            aRun = new Run();
            aRun.FontFamily = fontSettings.TextFamily25;
            aRun.Text = " " + BirthDate.Year + ", ";
            aRun.FontSize = LanguageFontSize;
            aRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            LText.Inlines.Add(aRun);

            // The export uses DateSeparator where the screen shows a comma after the year.
            ExportText.Append(" " + BirthDate.Year + "" + DateSeparator + " ");

            strTemp = "";
            // PreVal holds the last value written, so a value is written only when it differs from
            // the one before it. Consecutive repeats collapse but values that come back later
            // appear again: table values 3,3,4,3 give the names for 3, 4, 3.
            int PreVal = -1;
            for (int i = 0; i < RowCount; i++)
            {
                // Row indexes that have no charanTable entry are skipped without resetting PreVal,
                // so gaps do not break the run of an equal value.
                if (charanTable.Contains(i) && PreVal != Convert.ToInt32(charanTable[i]))
                {
                    // Each stored value is used as an index into KaranaNames, and every name is
                    // followed by LabelSeparator, which leaves one separator too many at the end.
                    strTemp = strTemp + KaranaNames[Convert.ToInt32(charanTable[i])] + LabelSeparator;
                    PreVal = Convert.ToInt32(charanTable[i]);
                }
            }
            // Drops the last character, which is the trailing separator when LabelSeparator is one
            // character long. At least one entry must have been written, otherwise there is
            // nothing to remove.
            strTemp = strTemp.Substring(0, strTemp.Length - 1);
            // Only the first entry of the expanded Samvat resource is used, padded with a space on
            // each side.
            strTemp = strTemp + " "+ GlobalState.ExpandTemplateSegments(resources.GetString("Samvat"), ref resources)[0] + " ";

            aRun = new Run();
            aRun.FontFamily = fontSettings.TextFamily21;
            aRun.Text = strTemp;
            aRun.FontSize = fontSettings.TextSize21;
            aRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            LText.Inlines.Add(aRun);

            ExportText.Append(strTemp);

            strTemp = "";
            PreVal = -1;
            // Same change-only scan as above, but over panchangExtraTable1. The stored numbers are
            // written themselves rather than looked up in a name list.
            for (int i = 0; i < RowCount; i++)
            {
                if (panchangExtraTable1.Contains(i) && PreVal != Convert.ToInt32(panchangExtraTable1[i]))
                {
                    strTemp = strTemp + Convert.ToInt32(panchangExtraTable1[i]) + LabelSeparator;
                    PreVal = Convert.ToInt32(panchangExtraTable1[i]);
                }
            }
            // Same trailing-separator trim as above, with the same requirement that at least one
            // value was written.
            strTemp = strTemp.Substring(0, strTemp.Length - 1);

            aRun = new Run();
            aRun.FontFamily = fontSettings.TextFamily21;
            aRun.Text = strTemp;
            aRun.FontSize = fontSettings.TextSize21;
            aRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            LText.Inlines.Add(aRun);

            ExportText.Append(strTemp);

             // Saka and Samvat labels separate the first numeric list from the second one, which
             // follows.
             strTemp = " " + GlobalState.ExpandTemplateSegments(resources.GetString("Saka"), ref resources)[0] + " " + GlobalState.ExpandTemplateSegments(resources.GetString("Samvat"), ref resources)[0] + " ";

            aRun = new Run();
            aRun.FontFamily = fontSettings.TextFamily21;
            aRun.Text = strTemp;
            aRun.FontSize = fontSettings.TextSize21;
            aRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            LText.Inlines.Add(aRun);

            ExportText.Append(strTemp);

            PreVal = -1;
            strTemp = "";
            // Third change-only scan, over panchangExtraTable2, again writing the numbers
            // themselves.
            for (int i = 0; i < RowCount; i++)
            {
                if (panchangExtraTable2.Contains(i) && PreVal != Convert.ToInt32(panchangExtraTable2[i]))
                {
                    strTemp = strTemp + Convert.ToInt32(panchangExtraTable2[i]) + LabelSeparator;
                    PreVal = Convert.ToInt32(panchangExtraTable2[i]);
                }
            }
            strTemp = strTemp.Substring(0, strTemp.Length - 1);

            aRun = new Run();
            aRun.FontFamily = fontSettings.TextFamily21;
            aRun.Text = strTemp;
            aRun.FontSize = fontSettings.TextSize21;
            aRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            LText.Inlines.Add(aRun);

            // Two line breaks end the title block in the export, leaving an empty line before the
            // header rows.
            ExportText.Append(strTemp + "\r\n\r\n");

            ChartGrid.Children.Add(LText);

            // ADD Line: END
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            // Row 1 carries the rule drawn under the title and the upper captions of the two-row
            // headers.
            iRow++;
            // A GridSplitter one pixel high, placed at the top of row 1 across all columns, is
            // drawn as a horizontal rule between the title and the headers.
            GridSplitter LLine = new GridSplitter();
            LLine.Height = 1;
            LLine.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            LLine.HorizontalAlignment = HorizontalAlignment.Stretch;
            LLine.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(LLine, iRow);
            Grid.SetColumn(LLine, 0);
            Grid.SetRowSpan(LLine, 1);
            Grid.SetColumnSpan(LLine, iCol);
            ChartGrid.Children.Add(LLine);

            // ROW 0 Insertion:
            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.FontWeight = FontWeights.Bold;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            // Spans rows 1 and 2 over columns 15-16, so this caption stands over the two time
            // columns that are labelled in row 3.
            Grid.SetRowSpan(LText, 2);
            Grid.SetColumn(LText, 15);
            Grid.SetColumnSpan(LText, 2);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = HeaderLabels[10];

            ChartGrid.Children.Add(LText);
            // Fifteen tabs move the export to column 15, matching the grid column. Two tabs follow
            // because the caption covers two columns.
            ExportText.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t" + HeaderLabels[10] + "\t\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.FontWeight = FontWeights.Bold;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 17);
            // Only row 1: the caption HeaderLabels[8], added later, fills the lower half of
            // columns 17-18 with bottom alignment, so the two stack.
            Grid.SetRowSpan(LText, 1);
            Grid.SetColumnSpan(LText, 2);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = HeaderLabels[11];

            ChartGrid.Children.Add(LText);
            ExportText.Append(HeaderLabels[11] + "\t\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.FontWeight = FontWeights.Bold;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 19);
            // Row 1 only, for the same reason: HeaderLabels[9] is later placed bottom-aligned
            // beneath it in columns 19-20.
            Grid.SetRowSpan(LText, 1);
            Grid.SetColumnSpan(LText, 2);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = HeaderLabels[12];

            ChartGrid.Children.Add(LText);
            ExportText.Append(HeaderLabels[12] + "\t\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.FontWeight = FontWeights.Bold;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            // Spans rows 1-2 over columns 21-22, so it covers the whole upper header above the
            // last two columns.
            Grid.SetRowSpan(LText, 2);
            Grid.SetColumn(LText, 21);
            Grid.SetColumnSpan(LText, 2);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = HeaderLabels[13];

            ChartGrid.Children.Add(LText);

            // Line break ends the first header line of the export; the lower captions start a new
            // line.
            ExportText.Append(HeaderLabels[13] + "\r\n");

            // ADD Line: END
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            // iRow becomes 2. Captions placed at iRow - 1 below land in row 1 and span two rows.
            iRow++;

            // ROW 1 Insertion:

            strTemp = "";
            // Columns 0-2 get single-cell captions from HeaderLabels entries 0-2 in row 2 only; in
            // the export each is followed by one tab.
            for (Byte colCounter = 0; colCounter < 3; colCounter++)
            {
                LText = new TextBlock();
                LText.FontSize = fontSettings.TextSize21;
                LText.FontFamily = fontSettings.TextFamily21;
                LText.FontWeight = FontWeights.Bold;
                LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(LText, iRow);
                Grid.SetColumn(LText, colCounter);
                LText.HorizontalAlignment = HorizontalAlignment.Center;
                LText.VerticalAlignment = VerticalAlignment.Center;
                LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                LText.Text = HeaderLabels[colCounter];

                ChartGrid.Children.Add(LText);
                strTemp = strTemp + HeaderLabels[colCounter] + "\t";
            }
            ExportText.Append(strTemp);

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.FontWeight = FontWeights.Bold;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            // iRow - 1 is row 1, and a span of 2 rows and 3 columns centres this caption over
            // columns 3-5, which are split into three sub-columns in row 4.
            Grid.SetRow(LText, iRow - 1);
            Grid.SetRowSpan(LText, 2);
            Grid.SetColumn(LText, 3);
            Grid.SetColumnSpan(LText, 3);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lGhatak"), ref resources)[1];

            ChartGrid.Children.Add(LText);
            // Three tabs follow because the caption covers three grid columns.
            ExportText.Append(GlobalState.ExpandTemplateSegments(resources.GetString("lGhatak"), ref resources)[1] + "\t\t\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.FontWeight = FontWeights.Bold;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow - 1);
            Grid.SetRowSpan(LText, 2);
            Grid.SetColumn(LText, 6);
            Grid.SetColumnSpan(LText, 3);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = HeaderLabels[4];

            ChartGrid.Children.Add(LText);
            ExportText.Append(HeaderLabels[4] + "\t\t\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.FontWeight = FontWeights.Bold;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow - 1);
            Grid.SetRowSpan(LText, 2);
            Grid.SetColumn(LText, 9);
            Grid.SetColumnSpan(LText, 3);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = HeaderLabels[5];

            ChartGrid.Children.Add(LText);
            ExportText.Append(HeaderLabels[5] + "\t\t\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.FontWeight = FontWeights.Bold;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow - 1);
            Grid.SetRowSpan(LText, 2);
            Grid.SetColumn(LText, 12);
            Grid.SetColumnSpan(LText, 3);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = HeaderLabels[6];

            ChartGrid.Children.Add(LText);
            // Three tabs cover columns 12-14 and two more skip columns 15-16, whose caption was
            // already written on the previous export line, so the next caption lands on column 17.
            ExportText.Append(HeaderLabels[6] + "\t\t\t\t\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.FontWeight = FontWeights.Bold;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow - 1);
            Grid.SetRowSpan(LText, 2);
            Grid.SetColumn(LText, 17);
            Grid.SetColumnSpan(LText, 2);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            // Bottom alignment inside the two-row span puts this caption in row 2, under
            // HeaderLabels[11], which sits centred in row 1 of the same columns.
            LText.VerticalAlignment = VerticalAlignment.Bottom;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = HeaderLabels[8];

            ChartGrid.Children.Add(LText);
            ExportText.Append(HeaderLabels[8] + "\t\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.FontWeight = FontWeights.Bold;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow - 1);
            Grid.SetRowSpan(LText, 2);
            Grid.SetColumn(LText, 19);
            Grid.SetColumnSpan(LText, 2);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            // Bottom-aligned for the same reason, under HeaderLabels[12] in columns 19-20.
            LText.VerticalAlignment = VerticalAlignment.Bottom;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = HeaderLabels[9];

            ChartGrid.Children.Add(LText);
            ExportText.Append(HeaderLabels[9] + "\t\t");

            // ADD Line: END
            LLine = new GridSplitter();
            LLine.Height = 1;
            LLine.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            LLine.HorizontalAlignment = HorizontalAlignment.Stretch;
            LLine.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(LLine, iRow);
            Grid.SetColumn(LLine, 3);
            Grid.SetColumnSpan(LLine, iCol - 3);
            ChartGrid.Children.Add(LLine);

            // SUNRISE Row
            HeaderLabels = new string[] { GlobalState.ExpandTemplateSegments(resources.GetString("PanchangRiseSet"), ref resources)[2], GlobalState.ExpandTemplateSegments(resources.GetString("PanchangRiseSet"), ref resources)[1] };
            ExportText.Append("\r\n");
            // ADD Line: END
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            // iRow becomes 3, the row that holds the rise and set sub-captions.
            iRow++;

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.FontWeight = FontWeights.Bold;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 15);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = HeaderLabels[0];

            ChartGrid.Children.Add(LText);
            // Fifteen tabs align the first caption with column 15, as on the first header line.
            ExportText.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t" + HeaderLabels[0] + "\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.FontWeight = FontWeights.Bold;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 16);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = HeaderLabels[1];

            ChartGrid.Children.Add(LText);
            // One tab moves from column 16 to 17 and four more reach column 21, where the pair of
            // captions is repeated.
            ExportText.Append(HeaderLabels[1] + "\t\t\t\t\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.FontWeight = FontWeights.Bold;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 21);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // The same pair of captions is repeated under the caption that spans columns 21-22.
            LText.Text = HeaderLabels[0];

            ChartGrid.Children.Add(LText);
            ExportText.Append(HeaderLabels[0] + "\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.FontWeight = FontWeights.Bold;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 22);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = HeaderLabels[1];

            ChartGrid.Children.Add(LText);
            ExportText.Append(HeaderLabels[1] + "\t");

            // HeaderLabels is replaced a second time, with the five captions for row 4. They go to
            // columns 3, 6, 9, 12 and 19, the first column of each group.
            HeaderLabels = new string[] { GlobalState.ExpandTemplateSegments(resources.GetString("lGhatak"), ref resources)[1],
                GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangNakshatra"), ref resources)[3],
                    GlobalState.ExpandTemplateSegments(resources.GetString("TevaCommonStr"), ref resources)[0], GlobalState.ExpandTemplateSegments(resources.GetString("TevaCommonStr"), ref resources)[10],
                    GlobalState.ExpandTemplateSegments(resources.GetString("TevaCommonStr"), ref resources)[7] };

            // Four resource words used in pairs: entries 0 and 1 form one sub-column caption and
            // entries 2 and 3 the other.
            SSTR = new string[] { GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources)[1],
                GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources)[2],
                GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources)[4],
                GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources)[5] };


            ExportText.Append("\r\n");
            // ADD Line: END
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            // iRow becomes 4, the last header row. These captions are not bold, unlike the rows
            // above.
            iRow++;

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 3);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = HeaderLabels[0];

            ChartGrid.Children.Add(LText);
            // Three tabs move the export to column 3 before the first row-4 caption.
            ExportText.Append("\t\t\t" + HeaderLabels[0] + "\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 4);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // Each group from column 3 to column 14 repeats the same layout: a caption, then one
            // column captioned with the first word pair and one with the second.
            LText.Text = SSTR[0] + " " + SSTR[1];

            ChartGrid.Children.Add(LText);
            ExportText.Append(SSTR[0] + " " + SSTR[1] + "\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 5);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = SSTR[2] + " " + SSTR[3];

            ChartGrid.Children.Add(LText);
            ExportText.Append(SSTR[2] + " " + SSTR[3] + "\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 6);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = HeaderLabels[1];

            ChartGrid.Children.Add(LText);
            ExportText.Append(HeaderLabels[1] + "\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 7);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = SSTR[0] + " " + SSTR[1];

            ChartGrid.Children.Add(LText);
            ExportText.Append(SSTR[0] + " " + SSTR[1] + "\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 8);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = SSTR[2] + " " + SSTR[3];

            ChartGrid.Children.Add(LText);
            ExportText.Append(SSTR[2] + " " + SSTR[3] + "\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 9);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = HeaderLabels[2];

            ChartGrid.Children.Add(LText);
            ExportText.Append(HeaderLabels[2] + "\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 10);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = SSTR[0] + " " + SSTR[1];

            ChartGrid.Children.Add(LText);
            ExportText.Append(SSTR[0] + " " + SSTR[1] + "\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 11);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = SSTR[2] + " " + SSTR[3];

            ChartGrid.Children.Add(LText);
            ExportText.Append(SSTR[2] + " " + SSTR[3] + "\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 12);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = HeaderLabels[3];

            ChartGrid.Children.Add(LText);
            ExportText.Append(HeaderLabels[3] + "\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 13);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = SSTR[0] + " " + SSTR[1];

            ChartGrid.Children.Add(LText);
            ExportText.Append(SSTR[0] + " " + SSTR[1] + "\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 14);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = SSTR[2] + " " + SSTR[3];

            ChartGrid.Children.Add(LText);
            ExportText.Append(SSTR[2] + " " + SSTR[3] + "\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 15);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // Columns 15 to 17 all carry the first word pair, and column 18 carries the second
            // pair, following the pattern of the groups to the left.
            LText.Text = SSTR[0] + " " + SSTR[1];

            ChartGrid.Children.Add(LText);
            ExportText.Append(SSTR[0] + " " + SSTR[1] + "\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 16);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = SSTR[0] + " " + SSTR[1];

            ChartGrid.Children.Add(LText);
            ExportText.Append(SSTR[0] + " " + SSTR[1] + "\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 17);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = SSTR[0] + " " + SSTR[1];

            ChartGrid.Children.Add(LText);
            ExportText.Append(SSTR[0] + " " + SSTR[1] + "\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 18);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = SSTR[2] + " " + SSTR[3];

            ChartGrid.Children.Add(LText);
            ExportText.Append(SSTR[2] + " " + SSTR[3] + "\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 19);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = HeaderLabels[4];

            ChartGrid.Children.Add(LText);
            ExportText.Append(HeaderLabels[4] + "\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 20);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // Columns 20, 21 and 22 all use the first word pair; the header part of the export
            // ends here without a line break, because every data row begins with its own.
            LText.Text = SSTR[0] + " " + SSTR[1];

            ChartGrid.Children.Add(LText);
            ExportText.Append(SSTR[0] + " " + SSTR[1] + "\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 21);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = SSTR[0] + " " + SSTR[1];

            ChartGrid.Children.Add(LText);
            ExportText.Append(SSTR[0] + " " + SSTR[1] + "\t");

            LText = new TextBlock();
            LText.FontSize = fontSettings.TextSize21;
            LText.FontFamily = fontSettings.TextFamily21;
            LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(LText, iRow);
            Grid.SetColumn(LText, 22);
            LText.HorizontalAlignment = HorizontalAlignment.Center;
            LText.VerticalAlignment = VerticalAlignment.Center;
            LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            LText.Text = SSTR[0] + " " + SSTR[1];

            ChartGrid.Children.Add(LText);
            ExportText.Append(SSTR[0] + " " + SSTR[1] + "\t");

            // ADD Line: END
            LLine = new GridSplitter();
            LLine.Height = 1;
            LLine.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            LLine.HorizontalAlignment = HorizontalAlignment.Stretch;
            LLine.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(LLine, iRow);
            Grid.SetColumn(LLine, 0);
            Grid.SetColumnSpan(LLine, iCol);
            ChartGrid.Children.Add(LLine);

            // Vertical Line
            int iRow1 = 1;
            for (int i = 1; i < iCol; i++)
            {
                // Column 20 gets no rule, so columns 19 and 20 read as one block. The same column
                // is skipped again in both later rule loops.
                if (i != 20)
                {
                    LLine = new GridSplitter();
                    LLine.Width = 1;
                    // Columns 1-3 and the first column of each group (6, 9, 12, 15, 17, 19, 21)
                    // get ThemeColor31 rules that start at row 1. All others are inner sub-column
                    // rules in ThemeColor33 that start at row 3.
                    if (i < 4 || i == 6 || i == 9 || i == 12 || i == 15 || i == 17 || i == 19 || i == 21)
                    {
                        iRow1 = 1;
                        LLine.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
                    }
                    else
                    {
                        iRow1 = 3;
                        LLine.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                    }
                    LLine.HorizontalAlignment = HorizontalAlignment.Left;
                    LLine.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(LLine, iRow1);
                    Grid.SetColumn(LLine, i);
                    // The span runs from the start row down to the current last row. With iRow 4:
                    // start row 1 gives 4 rows (1-4), start row 3 gives 2 rows (3-4).
                    Grid.SetRowSpan(LLine, iRow + 1 - iRow1);
                    ChartGrid.Children.Add(LLine);
                }
            }


            // ROW Filling: Now

            iRow1 = iRow + 1;

            strTemp = "";
            PreVal = -1;

            // Data rows use TextSize23 as the base for LanguageFontSize, with the same choice as
            // for the title: full size for SignIndex 0 or 11 and 3 points smaller otherwise.
            if (SignIndex == 0 || SignIndex == 11)
            {
                LanguageFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                LanguageFontSize = (int)(fontSettings.TextSize23 - 3);
            }


            String strT;
            // TempDate starts as BirthDate and only its Day changes later, when the date column
            // moves to a new day. Every time-to-ghati conversion in a row uses it.
            DallaRa.DtType TempDate = new DallaRa.DtType();
            DallaRa.TmType TempTime = new DallaRa.TmType();
            double dblTime = 0.0;
            // TempFun provides FormatHmsWithWrap for the converted times. The calculator field
            // gets a new Astronomy instance each time the table is built.
            CalculationHelpers TempFun = new CalculationHelpers();
            calculator = new DallaRa.Astronomy();
            // Last date value shown in column 0. It starts at 0, so the first date is shown unless
            // its stored value is 0.
            int oLd = 0;
            TempDate.Day = BirthDate.Day;
            TempDate.Month = BirthDate.Month;
            TempDate.Year = BirthDate.Year;
            for (int i = 0; i < RowCount; i++)
            {
                // A new section starts when subLordIndices has an entry for this row that differs
                // from the previous one. For values 0,0,1,1 sections start at i = 0 and i = 2; a
                // row without an entry continues the current section.
                if (subLordIndices.Contains(i) && PreVal != Convert.ToInt32(subLordIndices[i]))
                {
                    PreVal = Convert.ToInt32(subLordIndices[i]);
                    // For any section after the first one, the light vertical rules of the section
                    // just finished are drawn from iRow1 down to the current last row. The section
                    // that starts at i = 0 has nothing above it to close.
                    if (i > 0)
                    {
                        // GRID SPLITTER for START/END Display
                        for (int j = 1; j < iCol; j++)
                        {
                            if (j != 20)
                            {
                                LLine = new GridSplitter();
                                LLine.Width = 1;
                                LLine.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                                LLine.HorizontalAlignment = HorizontalAlignment.Left;
                                LLine.VerticalAlignment = VerticalAlignment.Stretch;
                                Grid.SetRow(LLine, iRow1);
                                Grid.SetColumn(LLine, j);
                                Grid.SetRowSpan(LLine, iRow + 1 - iRow1);
                                ChartGrid.Children.Add(LLine);
                            }
                        }
                    }
                    // Rule under the last row before the section title row is added.
                    LLine = new GridSplitter();
                    LLine.Height = 1;
                    LLine.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
                    LLine.HorizontalAlignment = HorizontalAlignment.Stretch;
                    LLine.VerticalAlignment = VerticalAlignment.Bottom;
                    Grid.SetRow(LLine, iRow);
                    Grid.SetColumn(LLine, 0);
                    Grid.SetColumnSpan(LLine, iCol);
                    ChartGrid.Children.Add(LLine);

                    // Row 3:
                    // ADD Line: END
                    ChartGrid.RowDefinitions.Add(new RowDefinition());
                    // New full-width row for the section title.
                    iRow++;

                    // Two line breaks in the export leave an empty line before the section title.
                    ExportText.Append("\r\n\r\n");
                    // The title joins AstroAdhik indexed by charanTable[i], YogaNames2 indexed by
                    // subLordIndices[i], and entry 3 of the PanchRpt3OptNm resource. Unlike most
                    // lookups, charanTable is read here without a Contains test.
                    strTemp = AstroAdhik[Convert.ToInt32(charanTable[i])] + " " + YogaNames2[Convert.ToInt32(subLordIndices[i])] + " " + GlobalState.ExpandTemplateSegments(resources.GetString("PanchRpt3OptNm"), ref resources)[3];
                    // A bracketed suffix is added only in two cases: jainReportTable is 1 while
                    // the section value is 0, or jainReportTable is 2 while the section value is
                    // 1.
                    if ((Convert.ToInt32(jainReportTable[i]) == 1 && Convert.ToInt32(subLordIndices[i]) == 0) ||
                        (Convert.ToInt32(jainReportTable[i]) == 2 && Convert.ToInt32(subLordIndices[i]) == 1))
                    {
                        strTemp = strTemp + " (" + GlobalState.ExpandTemplateSegments(resources.GetString("AstroAdhikNm"), ref resources)[1] + ")";
                    }

                    LText = new TextBlock();
                    LText.FontSize = fontSettings.TextSize22;
                    LText.FontFamily = fontSettings.TextFamily22;
                    LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    Grid.SetRow(LText, iRow);
                    Grid.SetColumn(LText, 0);
                    Grid.SetColumnSpan(LText, iCol);
                    LText.VerticalAlignment = VerticalAlignment.Center;
                    LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    LText.HorizontalAlignment = HorizontalAlignment.Center;
                    LText.Text = strTemp;
                    ChartGrid.Children.Add(LText);

                    // Three tabs put the section title in column 3 of the export.
                    ExportText.Append("\t\t\t" + strTemp + "\r\n");

                    LLine = new GridSplitter();
                    LLine.Height = 1;
                    LLine.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
                    LLine.HorizontalAlignment = HorizontalAlignment.Stretch;
                    LLine.VerticalAlignment = VerticalAlignment.Bottom;
                    Grid.SetRow(LLine, iRow);
                    Grid.SetColumn(LLine, 0);
                    Grid.SetColumnSpan(LLine, iCol);
                    ChartGrid.Children.Add(LLine);

                    // The next section's vertical rules start below this title row, so the title
                    // row stays free of column rules.
                    iRow1 = iRow + 1;
                }

                // Every row index adds exactly one grid row, even when all its cells end up empty.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                iRow++;

                // Called once per data row, before its cells, with the grid passed by reference,
                // the new row index, iCol + 1 and the index after this row.
                AddHorizontalSeparatorsFrom(ref ChartGrid, iRow, iCol + 1, iRow + 1);

                // Every data row starts on a new export line; each cell below is followed by a
                // tab.
                ExportText.Append("\r\n");
                // Column 0: Date
                // Populate Date First Time
                if (DateStrings.Contains(i))
                {
                    if (oLd != Convert.ToInt32(DateStrings[i]))
                    {
                        strT = DateStrings[i].ToString();
                        // When the day changes, TempDate moves to it, so the time conversions in
                        // this row and the following ones use the new day.
                        TempDate.Day = Convert.ToInt32(DateStrings[i]);
                    }
                    else
                    {
                        strT = "";
                    }
                }
                else
                {
                    strT = "";
                }


                LText = new TextBlock();
                LText.FontSize = LanguageFontSize;
                LText.FontFamily = fontSettings.TextFamily25;
                LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(LText, iRow);
                Grid.SetColumn(LText, 0);
                LText.VerticalAlignment = VerticalAlignment.Center;
                LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                LText.HorizontalAlignment = HorizontalAlignment.Center;
                LText.Text = strT;
                ChartGrid.Children.Add(LText);
                ExportText.Append(strT + "\t");

                // The day name follows the same first-row-of-day rule and is where oLd moves to
                // the new date, so both columns are blank on the second and later rows of a day.
                if (SignIndexes.Contains(i))
                {
                    if (oLd != Convert.ToInt32(DateStrings[i]))
                    {
                        oLd = Convert.ToInt32(DateStrings[i]);
                        // SignIndexes values index the day names, so they must fall inside the
                        // range of DayNameList.
                        strT = DayNameList[Convert.ToInt32(SignIndexes[i])];
                    }
                    else
                    {
                        strT = "";
                    }
                }
                else
                {
                    strT = "";
                }

                LText = new TextBlock();
                LText.FontSize = fontSettings.TextSize23;
                LText.FontFamily = fontSettings.TextFamily23;
                LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(LText, iRow);
                Grid.SetColumn(LText, 1);
                LText.VerticalAlignment = VerticalAlignment.Center;
                LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                LText.HorizontalAlignment = HorizontalAlignment.Center;
                LText.Text = strT;
                ChartGrid.Children.Add(LText);

                ExportText.Append(strT + "\t");

                if (EventNotes.Contains(i))
                {
                    // The value is converted to an integer before display, so any fraction it
                    // holds is not shown.
                    strT = Convert.ToInt32(EventNotes[i]).ToString();
                }
                else
                {
                    strT = "";
                }

                LText = new TextBlock();
                LText.FontSize = LanguageFontSize;
                LText.FontFamily = fontSettings.TextFamily25;
                LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(LText, iRow);
                Grid.SetColumn(LText, 2);
                LText.VerticalAlignment = VerticalAlignment.Center;
                LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                LText.HorizontalAlignment = HorizontalAlignment.Center;
                LText.Text = strT;
                ChartGrid.Children.Add(LText);

                ExportText.Append(strT + "\t");
                // Column 3 shows DegreeValues only on rows that also have an agnivaasaDurations
                // entry.
                if (agnivaasaDurations.Contains(i))
                {
                    if (DegreeValues.Contains(i))
                    {
                        strT = DegreeValues[i].ToString();
                    }
                    else
                    {
                        strT = "";
                    }
                }
                else
                {
                    strT = "";
                }


                LText = new TextBlock();
                LText.FontSize = LanguageFontSize;
                LText.FontFamily = fontSettings.TextFamily25;
                LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(LText, iRow);
                Grid.SetColumn(LText, 3);
                LText.VerticalAlignment = VerticalAlignment.Center;
                LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                LText.HorizontalAlignment = HorizontalAlignment.Center;
                LText.Text = strT;
                ChartGrid.Children.Add(LText);
                // Only the export swaps ":" for TimeSeparator; the screen keeps the formatter's
                // colons.
                ExportText.Append(strT.Replace(":", TimeSeparator) + "\t");

                // Column 4 formats the agnivaasaDurations value as degrees, minutes and seconds. A
                // value of zero counts as no value and leaves the cell blank.
                if (agnivaasaDurations.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(agnivaasaDurations[i])) > 0)
                    {
                        degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(agnivaasaDurations[i]), out strT);
                    }
                    else
                    {
                        strT = "";
                    }
                }
                else
                {
                    strT = "";
                }

                LText = new TextBlock();
                LText.FontSize = LanguageFontSize;
                LText.FontFamily = fontSettings.TextFamily25;
                LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(LText, iRow);
                Grid.SetColumn(LText, 4);
                LText.VerticalAlignment = VerticalAlignment.Center;
                LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                LText.HorizontalAlignment = HorizontalAlignment.Center;
                LText.Text = strT;
                ChartGrid.Children.Add(LText);
                ExportText.Append(strT.Replace(":", TimeSeparator) + "\t");

                // Column 5 is derived from the text of column 4: the string is parsed back into a
                // time, converted to ghati with TempDate, and formatted again. A blank column 4
                // gives a blank column 5, because strT stays empty.
                if (strT != "")
                {
                    TempTime.StrToTmType(strT);
                    dblTime = calculator.TimeToGhati(TempDate, TempTime);
                    TempFun.FormatHmsWithWrap(dblTime, out strT);
                }

                LText = new TextBlock();
                LText.FontSize = LanguageFontSize;
                LText.FontFamily = fontSettings.TextFamily25;
                LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(LText, iRow);
                Grid.SetColumn(LText, 5);
                LText.VerticalAlignment = VerticalAlignment.Center;
                LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                LText.HorizontalAlignment = HorizontalAlignment.Center;
                LText.Text = strT;
                ChartGrid.Children.Add(LText);
                ExportText.Append(strT.Replace(":", TimeSeparator) + "\t");

                // Column 6 shows a nakshatra name only when Degrees2 is non-zero and SignIndexes2
                // has an entry to index LNameList with.
                if (Degrees2.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(Degrees2[i])) > 0)
                    {
                        if (SignIndexes2.Contains(i))
                        {
                            strT = LNameList[Convert.ToInt32(SignIndexes2[i])];
                        }
                        else
                        {
                            strT = "";
                        }
                    }
                    else
                    {
                        strT = "";
                    }
                }
                else
                {
                    strT = "";
                }

                // Column 6: Nakshatra
                LText = new TextBlock();
                LText.FontSize = fontSettings.TextSize23;
                LText.FontFamily = fontSettings.TextFamily23;
                LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(LText, iRow);
                Grid.SetColumn(LText, 6);
                LText.VerticalAlignment = VerticalAlignment.Center;
                LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                LText.HorizontalAlignment = HorizontalAlignment.Center;
                LText.Text = strT;
                ChartGrid.Children.Add(LText);
                ExportText.Append(strT + "\t");

                // Column 7 uses the same non-zero Degrees2 test as column 6, so the name and its
                // time are either both shown or both blank, unless SignIndexes2 has no entry for
                // this row.
                if (Degrees2.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(Degrees2[i])) > 0)
                    {
                        degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(Degrees2[i]), out strT);
                    }
                    else
                    {
                        strT = "";
                    }
                }
                else
                {
                    strT = "";
                }

                // Column 7: Nakshatra Time 
                LText = new TextBlock();
                LText.FontSize = LanguageFontSize;
                LText.FontFamily = fontSettings.TextFamily25;
                LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(LText, iRow);
                Grid.SetColumn(LText, 7);
                LText.VerticalAlignment = VerticalAlignment.Center;
                LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                LText.HorizontalAlignment = HorizontalAlignment.Center;
                LText.Text = strT;
                ChartGrid.Children.Add(LText);

                ExportText.Append(strT.Replace(":", TimeSeparator) + "\t");

                // Column 8 converts column 7's text in the same way as column 5 converts column 4.
                if (strT != "")
                {
                    TempTime.StrToTmType(strT);
                    dblTime = calculator.TimeToGhati(TempDate, TempTime);
                    TempFun.FormatHmsWithWrap(dblTime, out strT);
                }

                LText = new TextBlock();
                LText.FontSize = LanguageFontSize;
                LText.FontFamily = fontSettings.TextFamily25;
                LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(LText, iRow);
                Grid.SetColumn(LText, 8);
                LText.VerticalAlignment = VerticalAlignment.Center;
                LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                LText.HorizontalAlignment = HorizontalAlignment.Center;
                LText.Text = strT;
                ChartGrid.Children.Add(LText);
                ExportText.Append(strT.Replace(":", TimeSeparator) + "\t");

                // Column 9 shows a yoga name from YNameList, indexed by Pyrg, when EndDegrees is
                // non-zero.
                if (EndDegrees.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(EndDegrees[i])) > 0)
                    {
                        if (Pyrg.Contains(i))
                        {
                            strT = YNameList[Convert.ToInt32(Pyrg[i])];
                        }
                        else
                        {
                            strT = "";
                        }
                    }
                    else
                    {
                        strT = "";
                    }
                }
                else
                {
                    strT = "";
                }
                // Column 9: Yoga
                LText = new TextBlock();
                LText.FontSize = fontSettings.TextSize23;
                LText.FontFamily = fontSettings.TextFamily23;
                LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(LText, iRow);
                Grid.SetColumn(LText, 9);
                LText.VerticalAlignment = VerticalAlignment.Center;
                LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                LText.HorizontalAlignment = HorizontalAlignment.Center;
                LText.Text = strT;
                ChartGrid.Children.Add(LText);
                ExportText.Append(strT + "\t");

                // Column 10 formats the same EndDegrees value, with the same test for zero as
                // column 9.
                if (EndDegrees.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(EndDegrees[i])) > 0)
                    {
                        degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(EndDegrees[i]), out strT);
                    }
                    else
                    {
                        strT = "";
                    }
                }
                else
                {
                    strT = "";
                }

                // Column 10: Yoga Time
                LText = new TextBlock();
                LText.FontSize = LanguageFontSize;
                LText.FontFamily = fontSettings.TextFamily25;
                LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(LText, iRow);
                Grid.SetColumn(LText, 10);
                LText.VerticalAlignment = VerticalAlignment.Center;
                LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                LText.HorizontalAlignment = HorizontalAlignment.Center;
                LText.Text = strT;
                ChartGrid.Children.Add(LText);
                ExportText.Append(strT.Replace(":", TimeSeparator) + "\t");

                // Column 11 is column 10's time converted to ghati, as in the earlier groups.
                if (strT != "")
                {
                    TempTime.StrToTmType(strT);
                    dblTime = calculator.TimeToGhati(TempDate, TempTime);
                    TempFun.FormatHmsWithWrap(dblTime, out strT);
                }

                LText = new TextBlock();
                LText.FontSize = LanguageFontSize;
                LText.FontFamily = fontSettings.TextFamily25;
                LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(LText, iRow);
                Grid.SetColumn(LText, 11);
                LText.VerticalAlignment = VerticalAlignment.Center;
                LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                LText.HorizontalAlignment = HorizontalAlignment.Center;
                LText.Text = strT;
                ChartGrid.Children.Add(LText);
                ExportText.Append(strT.Replace(":", TimeSeparator) + "\t");

                // Column 12 has no test for zero: any Longitudes2 entry lets the karan name from
                // KNameList, indexed by NakshatraIndexes, be shown.
                if (Longitudes2.Contains(i))
                {
                    if (NakshatraIndexes.Contains(i))
                    {
                        strT = KNameList[Convert.ToInt32(NakshatraIndexes[i])];
                    }
                    else
                    {
                        strT = "";
                    }
                }
                else
                {
                    strT = "";
                }
                // Column 12: KARAN
                LText = new TextBlock();
                LText.FontSize = fontSettings.TextSize23;
                LText.FontFamily = fontSettings.TextFamily23;
                LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(LText, iRow);
                Grid.SetColumn(LText, 12);
                LText.VerticalAlignment = VerticalAlignment.Center;
                LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                LText.HorizontalAlignment = HorizontalAlignment.Center;
                LText.Text = strT;
                ChartGrid.Children.Add(LText);

                ExportText.Append(strT + "\t");

                if (Longitudes2.Contains(i))
                {
                    // Unlike the other groups, a zero Longitudes2 value is still formatted and
                    // shown.
                    degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(Longitudes2[i]), out strT);
                }
                else
                {
                    strT = "";
                }

                // Column 13: KARAN TIME
                LText = new TextBlock();
                LText.FontSize = LanguageFontSize;
                LText.FontFamily = fontSettings.TextFamily25;
                LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(LText, iRow);
                Grid.SetColumn(LText, 13);
                LText.VerticalAlignment = VerticalAlignment.Center;
                LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                LText.HorizontalAlignment = HorizontalAlignment.Center;
                LText.Text = strT;
                ChartGrid.Children.Add(LText);
                ExportText.Append(strT.Replace(":", TimeSeparator) + "\t");

                // This uses the same Contains test as column 13 instead of testing the text, so it
                // converts exactly the rows whose column 13 was filled.
                if (Longitudes2.Contains(i))
                {
                    TempTime.StrToTmType(strT);
                    dblTime = calculator.TimeToGhati(TempDate, TempTime);
                    TempFun.FormatHmsWithWrap(dblTime, out strT);
                }

                LText = new TextBlock();
                LText.FontSize = LanguageFontSize;
                LText.FontFamily = fontSettings.TextFamily25;
                LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(LText, iRow);
                Grid.SetColumn(LText, 14);
                LText.VerticalAlignment = VerticalAlignment.Center;
                LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                LText.HorizontalAlignment = HorizontalAlignment.Center;
                LText.Text = strT;
                ChartGrid.Children.Add(LText);
                ExportText.Append(strT.Replace(":", TimeSeparator) + "\t");

                // Populate Sunrise Time
                if (firstTimeTable.Contains(i))
                {
                    // A separate TmType is made for the formatting so that TempTime, which the
                    // ghati conversions use, is not changed.
                    DallaRa.TmType TempTimeIn12 = new DallaRa.TmType();
                    if (!DallaRa.GlobalFunction.OptCalculationMode)
                    {
                        strT = TempTimeIn12.TimeStr(Convert.ToDouble(firstTimeTable[i]));
                    }
                    else
                    {
                        strT = TempTimeIn12.TimeStrFull(Convert.ToDouble(firstTimeTable[i]));
                    }
                }
                else
                {
                    strT = "";
                }

                LText = new TextBlock();
                LText.FontSize = LanguageFontSize;
                LText.FontFamily = fontSettings.TextFamily25;
                LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(LText, iRow);
                Grid.SetColumn(LText, 15);
                LText.VerticalAlignment = VerticalAlignment.Center;
                LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                LText.HorizontalAlignment = HorizontalAlignment.Center;
                LText.Text = strT;
                ChartGrid.Children.Add(LText);
                ExportText.Append(strT.Replace(":", TimeSeparator) + "\t");

                // Column 16 formats secondTimeTable in the same way, following the same
                // calculation-mode choice.
                if (secondTimeTable.Contains(i))
                {
                    DallaRa.TmType TempTimeIn12 = new DallaRa.TmType();
                    if (!DallaRa.GlobalFunction.OptCalculationMode)
                    {
                        strT = TempTimeIn12.TimeStr(Convert.ToDouble(secondTimeTable[i]));
                    }
                    else
                    {
                        strT = TempTimeIn12.TimeStrFull(Convert.ToDouble(secondTimeTable[i]));
                    }
                }
                else
                {
                    strT = "";
                }

                // Sunset Time
                LText = new TextBlock();
                LText.FontSize = LanguageFontSize;
                LText.FontFamily = fontSettings.TextFamily25;
                LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(LText, iRow);
                Grid.SetColumn(LText, 16);
                LText.VerticalAlignment = VerticalAlignment.Center;
                LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                LText.HorizontalAlignment = HorizontalAlignment.Center;
                LText.Text = strT;
                ChartGrid.Children.Add(LText);
                ExportText.Append(strT.Replace(":", TimeSeparator) + "\t");

                // Column 17 formats the sunriseReportTable value as degrees, minutes and seconds,
                // with no test for zero.
                if (sunriseReportTable.Contains(i))
                {
                    degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(sunriseReportTable[i]), out strT);
                }
                else
                {
                    strT = "";
                }

                LText = new TextBlock();
                LText.FontSize = LanguageFontSize;
                LText.FontFamily = fontSettings.TextFamily25;
                LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(LText, iRow);
                Grid.SetColumn(LText, 17);
                LText.VerticalAlignment = VerticalAlignment.Center;
                LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                LText.HorizontalAlignment = HorizontalAlignment.Center;
                LText.Text = strT;
                ChartGrid.Children.Add(LText);

                ExportText.Append(strT.Replace(":", TimeSeparator) + "\t");

                // Column 18 scales the same value by 2.5 before formatting it as a time, for
                // example 4.0 becomes 10.0. Without an entry, strT is still the empty string from
                // column 17, so the cell is blank.
                if (sunriseReportTable.Contains(i))
                {
                    dblTime = Convert.ToDouble(sunriseReportTable[i]) * 2.5;
                    TempFun.FormatHmsWithWrap(dblTime, out strT);
                }

                LText = new TextBlock();
                LText.FontSize = LanguageFontSize;
                LText.FontFamily = fontSettings.TextFamily25;
                LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(LText, iRow);
                Grid.SetColumn(LText, 18);
                LText.VerticalAlignment = VerticalAlignment.Center;
                LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                LText.HorizontalAlignment = HorizontalAlignment.Center;
                LText.Text = strT;
                ChartGrid.Children.Add(LText);
                ExportText.Append(strT.Replace(":", TimeSeparator) + "\t");

                // Column 19 tells three cases apart: no Pr entry gives a blank cell; a zero Pr
                // value, or a row with no DegreeRows entry, gives "--"; otherwise the rasi name
                // from RNameList indexed by DegreeRows is shown.
                if (Pr.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(Pr[i])) > 0)
                    {
                        if (DegreeRows.Contains(i))
                        {
                            strT = RNameList[Convert.ToInt32(DegreeRows[i])];
                        }
                        else
                        {
                            strT = "--";
                        }
                    }
                    else
                    {
                        strT = "--";
                    }
                }
                else
                {
                    strT = "";
                }
                // Rasi
                LText = new TextBlock();
                LText.FontSize = fontSettings.TextSize23;
                LText.FontFamily = fontSettings.TextFamily23;
                LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(LText, iRow);
                Grid.SetColumn(LText, 19);
                LText.HorizontalAlignment = HorizontalAlignment.Center;
                LText.VerticalAlignment = VerticalAlignment.Center;
                LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                LText.Text = strT;
                ChartGrid.Children.Add(LText);
                ExportText.Append(strT.Replace(":", TimeSeparator) + "\t");

                // Column 20 shows the Pr value in degree form only when it is non-zero, so a "--"
                // in column 19 comes with a blank time.
                if (Pr.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(Pr[i])) > 0)
                    {
                        degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(Pr[i]), out strT);
                    }
                    else
                    {
                        strT = "";
                    }
                }
                else
                {
                    strT = "";
                }

                // Rasi Time
                LText = new TextBlock();
                LText.FontSize = LanguageFontSize;
                LText.FontFamily = fontSettings.TextFamily25;
                LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(LText, iRow);
                Grid.SetColumn(LText, 20);
                LText.VerticalAlignment = VerticalAlignment.Center;
                LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                LText.HorizontalAlignment = HorizontalAlignment.Center;
                LText.Text = strT;
                ChartGrid.Children.Add(LText);
                ExportText.Append(strT.Replace(":", TimeSeparator) + "\t");

                // Columns 21 and 22 show firstLabelTable and moonDetailTable values as their plain
                // text, with no formatting.
                if (firstLabelTable.Contains(i))
                {
                    strT = firstLabelTable[i].ToString();
                }
                else
                {
                    strT = "";
                }

                LText = new TextBlock();
                LText.FontSize = LanguageFontSize;
                LText.FontFamily = fontSettings.TextFamily25;
                LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(LText, iRow);
                Grid.SetColumn(LText, 21);
                LText.VerticalAlignment = VerticalAlignment.Center;
                LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                LText.HorizontalAlignment = HorizontalAlignment.Center;
                LText.Text = strT;
                ChartGrid.Children.Add(LText);
                ExportText.Append(strT.Replace(":", TimeSeparator) + "\t");

                if (moonDetailTable.Contains(i))
                {
                    strT = moonDetailTable[i].ToString();
                }
                else
                {
                    strT = "";
                }

                LText = new TextBlock();
                LText.FontSize = LanguageFontSize;
                LText.FontFamily = fontSettings.TextFamily25;
                LText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(LText, iRow);
                Grid.SetColumn(LText, 22);
                LText.VerticalAlignment = VerticalAlignment.Center;
                LText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                LText.HorizontalAlignment = HorizontalAlignment.Center;
                LText.Text = strT;
                ChartGrid.Children.Add(LText);
                // Each export row ends with a tab after column 22 and is closed by the line break
                // at the start of the next row.
                ExportText.Append(strT.Replace(":", TimeSeparator) + "\t");
            }

            // After the loop, the light vertical rules for the last section are drawn from iRow1
            // down to the last data row. Only the rules for the earlier sections were drawn inside
            // the loop, when the next section began.
            for (int i = 1; i < iCol; i++)
            {
                // Column 20 is skipped again, matching the header rules and the per-section rules.
                if (i != 20)
                {
                    LLine = new GridSplitter();
                    LLine.Width = 1;
                    LLine.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                    LLine.HorizontalAlignment = HorizontalAlignment.Left;
                    LLine.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(LLine, iRow1);
                    Grid.SetColumn(LLine, i);
                    Grid.SetRowSpan(LLine, iRow + 1 - iRow1);
                    ChartGrid.Children.Add(LLine);
                }
            }
        }
    }
}

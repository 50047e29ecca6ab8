/*
 * Builds a day-by-day table for the rest of the birth month inside the shared ChartGrid, and
 * builds a tab-separated text copy of the same table in ExportText. BuildDegreeGrid3 works from
 * the top down. It adds a title row with the month, the year and the active latitude, longitude
 * and zone, then a row of three group headers and a row of column headers. It then adds one row
 * for each day counted from the birth day to the end of that month, and each row reads the class's
 * precomputed tables by index. Those tables, and the font, theme, margin, separator and SignIndex
 * fields, must be filled before the call. Every on-screen cell gets a matching export field, so
 * the two outputs stay column-aligned.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Data;
using System.Text;
using DallaRa;


namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Rebuilds the grid and the export text from nothing on each call. Rows are appended one
        /// at a time, and each cell is placed in the row held by rowIndex, so a cell must be added
        /// only after its RowDefinition has been added and rowIndex has been moved on.
        /// </summary>
        void BuildDegreeGrid3()
        {
            // A fresh StringBuilder is used so that calling this method again does not append a
            // second copy of the table to earlier export text.
            ExportText = new StringBuilder();
            // Children, rows and columns are all cleared first; otherwise a second call would
            // stack new cells and definitions on top of the old ones.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = Stretch.Uniform;
            // Eleven equal columns are added. Column 0 holds the date, column 1 the sign, columns
            // 2 and 3 two times, column 4 the sunrise-table value, and columns 5 to 10 three pairs
            // of values under the three group headers.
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
            // February's entry in MonthDays must be set for the birth year before the month length
            // is read; otherwise a leap-year February would give the wrong row count.
            CalculationHelpers.UpdateFebruaryDays(BirthDate.Year);
            // MonthDays is indexed by the month number exactly as BirthDate gives it, without
            // subtracting one.
            int dys = CalculationHelpers.MonthDays[BirthDate.Month];
            // The number of data rows counts the birth day itself. For example, a birth on the
            // 20th of a 31-day month gives 31 - 20 + 1 = 12 rows, and a birth on the last day
            // gives 1 row.
            int irws = dys - BirthDate.Day + 1;

            TextBlock tb;
            // rowIndex starts at -1 and is incremented each time a row is added, so it always holds the
            // index of the newest row.
            int rowIndex = -1;

            // Row 0 is the title line; it holds a single TextBlock built from several Runs.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            // This string is used only for the export text. It uses DateSeparator where the
            // on-screen runs below use a literal comma. The month list is zero-based, so January
            // maps to entry 0.
            string sBirthDetails = "01 " + GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1] +
                DateSeparator + "   " + BirthDate.Year + DateSeparator + "  ";

            // SignIndex 0 and 11 keep the full TextSize21 for numeric runs; every other value
            // shrinks them by 3 points. Word runs below ignore rowFontSize and always use
            // TextSize21.
            if (SignIndex == 0 || SignIndex == 11)
            {
                rowFontSize = (int)fontSettings.TextSize21;
            }
            else
            {
                rowFontSize = (int)(fontSettings.TextSize21 - 3);
            }

            tb = new TextBlock();
            tb.FontWeight = FontWeights.Bold;
            Grid.SetRow(tb, rowIndex);
            Grid.SetColumn(tb, 0);
            // The span is larger than the eleven columns, and WPF clamps it to the last column, so
            // the title is centred across the full grid width.
            Grid.SetColumnSpan(tb, 27);
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            // Numeric runs use TextFamily25 at rowFontSize, and localized words use TextFamily21
            // at TextSize21. This alternation repeats for each value and label in the title.
            Run runNo = new Run();
            runNo.FontFamily = fontSettings.TextFamily25;
            runNo.Text = "01 ";
            runNo.FontSize = rowFontSize;
            runNo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tb.Inlines.Add(runNo);

            runNo = new Run();            
            runNo.FontFamily = fontSettings.TextFamily21;
            runNo.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1];
            runNo.FontSize = fontSettings.TextSize21;
            runNo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tb.Inlines.Add(runNo);

            runNo = new Run();
            runNo.FontFamily = fontSettings.TextFamily25;
            runNo.Text = ",   " + BirthDate.Year + ",  ";
            runNo.FontSize = rowFontSize;
            runNo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tb.Inlines.Add(runNo);

            runNo = new Run();
            runNo.FontFamily = fontSettings.TextFamily21;
            // Entries 7, 8 and 9 of the lBirthDetails list label the latitude, longitude and zone
            // values in that order; the same indexes are reused for the export line.
            runNo.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7];
            runNo.FontSize = fontSettings.TextSize21;
            runNo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tb.Inlines.Add(runNo);

            runNo = new Run();
            runNo.FontFamily = fontSettings.TextFamily25;
            runNo.Text = " : " + GlobalFunction.ActiveSet.Latitude.LatLongToStrShort()+ " ";
            runNo.FontSize = rowFontSize;
            runNo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tb.Inlines.Add(runNo);

            runNo = new Run();
            runNo.FontFamily = fontSettings.TextFamily21;
            // DirectionLbl maps a coordinate's direction to an enum. Its integer value then
            // indexes the localized DirectionLabels list, so the enum order must match the order
            // of that list.
            runNo.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + " ";
            runNo.FontSize = fontSettings.TextSize21;
            runNo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tb.Inlines.Add(runNo);

            runNo = new Run();
            runNo.FontFamily = fontSettings.TextFamily21;
            runNo.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8];
            runNo.FontSize = fontSettings.TextSize21;
            runNo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tb.Inlines.Add(runNo);

            runNo = new Run();
            runNo.FontFamily = fontSettings.TextFamily25;
            runNo.Text = " : " + GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " ";
            runNo.FontSize = rowFontSize;
            runNo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tb.Inlines.Add(runNo);

            runNo = new Run();
            runNo.FontFamily = fontSettings.TextFamily21;
            runNo.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] + " ";
            runNo.FontSize = fontSettings.TextSize21;
            runNo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tb.Inlines.Add(runNo);

            runNo = new Run();
            runNo.FontFamily = fontSettings.TextFamily21;
            runNo.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9];
            runNo.FontSize = fontSettings.TextSize21;
            runNo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tb.Inlines.Add(runNo);

            runNo = new Run();
            runNo.FontFamily = fontSettings.TextFamily25;
            runNo.Text = " : " + GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " ";
            runNo.FontSize = rowFontSize;
            runNo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tb.Inlines.Add(runNo);

            runNo = new Run();
            runNo.FontFamily = fontSettings.TextFamily21;
            // This is the last run of the title. It has no trailing space, unlike the earlier
            // direction runs, because nothing follows it on the line.
            runNo.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)];
            runNo.FontSize = fontSettings.TextSize21;
            runNo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tb.Inlines.Add(runNo);

            ChartGrid.Children.Add(tb);
            // This export line repeats the title's pieces in the same order. Colons in the
            // coordinates are replaced by TimeSeparator, and a CRLF closes the line before the
            // header rows.
            ExportText.Append(sBirthDetails + " " + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7] +
                " " + TimeSeparator + " " + GlobalFunction.ActiveSet.Latitude.LatLongToStrShort().Replace(":", TimeSeparator) +
                " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] +
                " " + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8] + " " + TimeSeparator + " " + GlobalFunction.ActiveSet.Longitude.LatLongToStrShort().Replace(":", TimeSeparator) +
                " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] +
                " " + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9] + " " + TimeSeparator + " " + GlobalFunction.ActiveSet.Zone.LatLongToStrShort().Replace(":", TimeSeparator) +
                " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)] + "\r\n");
            // Row 1 holds the three group headers. Each spans two columns above the pairs in
            // columns 5–6, 7–8 and 9–10.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            // Entries 0–6 of HeaderLabels are column headers for row 2, and entries 7–9 are the
            // group headers for row 1.
            HeaderLabels = new string[10];
            HeaderLabels[0] = GlobalState.ExpandTemplateSegments(resources.GetString("PrnAstroGraph"), ref resources)[0];
            HeaderLabels[1] = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRise"), ref resources)[1];
            HeaderLabels[2] = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRise"), ref resources)[2];
            HeaderLabels[3] = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRise"), ref resources)[3];
            HeaderLabels[4] = GlobalState.ExpandTemplateSegments(resources.GetString("PanchRpt3OptNm"), ref resources)[8];
            HeaderLabels[5] = GlobalState.ExpandTemplateSegments(resources.GetString("PrnPanchRahuRpt"), ref resources)[0];
            HeaderLabels[6] = GlobalState.ExpandTemplateSegments(resources.GetString("PrnPanchRahuRpt"), ref resources)[1];

            HeaderLabels[7] = GlobalState.ExpandTemplateSegments(resources.GetString("lRahuKaal"), ref resources)[9];
            HeaderLabels[8] = GlobalState.ExpandTemplateSegments(resources.GetString("lRahuKaal"), ref resources)[10];
            HeaderLabels[9] = GlobalState.ExpandTemplateSegments(resources.GetString("lRahuKaal"), ref resources)[11];

            // The first group header starts at column 5 and spans two columns, so it is centred
            // over the first pair of value columns.
            tb = new TextBlock();
            tb.FontSize = fontSettings.TextSize22;
            tb.FontFamily = fontSettings.TextFamily22;
            tb.FontWeight = FontWeights.Bold;
            tb.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
            Grid.SetRow(tb, rowIndex);
            Grid.SetColumn(tb, 5);
            Grid.SetColumnSpan(tb, 2);
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            tb.Text = HeaderLabels[7];
            ChartGrid.Children.Add(tb);
            // Five leading tabs skip the export fields for columns 0–4. The two tabs after each
            // group header move the next header over its own pair of fields.
            ExportText.Append("\t\t\t\t\t" + HeaderLabels[7] + "\t\t");

            tb = new TextBlock();
            tb.FontSize = fontSettings.TextSize22;
            tb.FontFamily = fontSettings.TextFamily22;
            tb.FontWeight = FontWeights.Bold;
            tb.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
            Grid.SetRow(tb, rowIndex);
            Grid.SetColumn(tb, 7);
            Grid.SetColumnSpan(tb, 2);
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            tb.Text = HeaderLabels[8];
            ChartGrid.Children.Add(tb);
            ExportText.Append(HeaderLabels[8] + "\t\t");

            tb = new TextBlock();
            tb.FontSize = fontSettings.TextSize22;
            tb.FontFamily = fontSettings.TextFamily22;
            tb.FontWeight = FontWeights.Bold;
            tb.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
            Grid.SetRow(tb, rowIndex);
            Grid.SetColumn(tb, 9);
            Grid.SetColumnSpan(tb, 2);
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            tb.Text = HeaderLabels[9];
            ChartGrid.Children.Add(tb);
            // The third group header ends the export line with CRLF instead of tabs.
            ExportText.Append(HeaderLabels[9] + "\r\n");

            // Row 2 holds the column headers, one per column.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;

            // Columns 0–4 take HeaderLabels 0–4 directly, so the loop index doubles as the label
            // index.
            for (int column = 0; column < 5; column++)
            {
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize22;
                tb.FontFamily = fontSettings.TextFamily22;
                tb.FontWeight = FontWeights.Bold;
                tb.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, column);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = HeaderLabels[column];
                ChartGrid.Children.Add(tb);
                ExportText.Append(HeaderLabels[column] + "\t");
            }

            // Columns 5 to 10 alternate HeaderLabels 5 and 6, giving each of the three groups the
            // same pair of sub-headers.
            tb = new TextBlock();
            tb.FontSize = fontSettings.TextSize22;
            tb.FontFamily = fontSettings.TextFamily22;
            tb.FontWeight = FontWeights.Bold;
            tb.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
            Grid.SetRow(tb, rowIndex);
            Grid.SetColumn(tb, 5);
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            tb.Text = HeaderLabels[5];
            ChartGrid.Children.Add(tb);
            ExportText.Append(HeaderLabels[5] + "\t");

            tb = new TextBlock();
            tb.FontSize = fontSettings.TextSize22;
            tb.FontFamily = fontSettings.TextFamily22;
            tb.FontWeight = FontWeights.Bold;
            tb.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
            Grid.SetRow(tb, rowIndex);
            Grid.SetColumn(tb, 6);
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            tb.Text = HeaderLabels[6];
            ChartGrid.Children.Add(tb);
            ExportText.Append(HeaderLabels[6] + "\t");

            tb = new TextBlock();
            tb.FontSize = fontSettings.TextSize22;
            tb.FontFamily = fontSettings.TextFamily22;
            tb.FontWeight = FontWeights.Bold;
            tb.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
            Grid.SetRow(tb, rowIndex);
            Grid.SetColumn(tb, 7);
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            tb.Text = HeaderLabels[5];
            ChartGrid.Children.Add(tb);
            ExportText.Append(HeaderLabels[5] + "\t");

            tb = new TextBlock();
            tb.FontSize = fontSettings.TextSize22;
            tb.FontFamily = fontSettings.TextFamily22;
            tb.FontWeight = FontWeights.Bold;
            tb.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
            Grid.SetRow(tb, rowIndex);
            Grid.SetColumn(tb, 8);
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            tb.Text = HeaderLabels[6];
            ChartGrid.Children.Add(tb);
            ExportText.Append(HeaderLabels[6] + "\t");

            tb = new TextBlock();
            tb.FontSize = fontSettings.TextSize22;
            tb.FontFamily = fontSettings.TextFamily22;
            tb.FontWeight = FontWeights.Bold;
            tb.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
            Grid.SetRow(tb, rowIndex);
            Grid.SetColumn(tb, 9);
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            tb.Text = HeaderLabels[5];
            ChartGrid.Children.Add(tb);
            ExportText.Append(HeaderLabels[5] + "\t");

            tb = new TextBlock();
            tb.FontSize = fontSettings.TextSize22;
            tb.FontFamily = fontSettings.TextFamily22;
            tb.FontWeight = FontWeights.Bold;
            tb.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
            Grid.SetRow(tb, rowIndex);
            Grid.SetColumn(tb, 10);
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            tb.Text = HeaderLabels[6];
            ChartGrid.Children.Add(tb);
            // The last header has no trailing tab and no newline. Each data row's export begins
            // with its own CRLF, which ends this header line.
            ExportText.Append(HeaderLabels[6]);

            // A one-pixel-high GridSplitter set to the bottom of row 2 serves as a horizontal rule
            // under the column headers. Its span of 16 is clamped to the eleven columns.
            GridSplitter gs1 = new GridSplitter();
            gs1.Height = 1;
            gs1.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor31);
            gs1.HorizontalAlignment = HorizontalAlignment.Stretch;
            gs1.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(gs1, rowIndex);
            Grid.SetColumn(gs1, 0);
            Grid.SetColumnSpan(gs1, 16);
            ChartGrid.Children.Add(gs1);

            // Data rows repeat the title's rule with TextSize23: full size for SignIndex 0 and 11,
            // and 3 points smaller for every other sign.
            if (SignIndex == 0 || SignIndex == 11)
                rowFontSize = (int)fontSettings.TextSize23;
            else rowFontSize = (int)(fontSettings.TextSize23 - 3);

            string sTime = "";
            // Each pass adds one row. Every table is read at index i, so DateStrings, SignIndexes,
            // the two time tables, sunriseReportTable and all six rahuKaal tables must each hold
            // at least irws entries.
            for (int i = 0; i < irws; i++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex++;
                // The newline is written at the start of each row, not at the end. The export
                // therefore ends after the last row's trailing tab, with no final CRLF.
                ExportText.Append("\r\n");
                tb = new TextBlock();
                tb.FontSize = rowFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, 0);
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                // Column 0 shows DateStrings[i] as its string form and leaves the text unchanged
                // in the export.
                tb.Text = DateStrings[i].ToString();
                ChartGrid.Children.Add(tb);
                ExportText.Append(DateStrings[i].ToString() + "\t");

                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize23;
                tb.FontFamily = fontSettings.TextFamily23;
                tb.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, 1);
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                // SignIndexes[i] is converted to an int and used to pick the name from SignNames2.
                // Unlike the other data cells, this one uses the fixed TextSize23 and TextFamily23
                // rather than rowFontSize.
                tb.Text = SignNames2[Convert.ToInt32(SignIndexes[i])];
                ChartGrid.Children.Add(tb);
                ExportText.Append(SignNames2[Convert.ToInt32(SignIndexes[i])] + "\t");

                // OptCalculationMode chooses between TimeStr and TimeStrFull for both time
                // columns. The same choice applies to firstTimeTable here and secondTimeTable
                // below.
                TmType tst = new TmType();
                if (!DallaRa.GlobalFunction.OptCalculationMode) sTime = tst.TimeStr(Convert.ToDouble(firstTimeTable[i]));
                else sTime = tst.TimeStrFull(Convert.ToDouble(firstTimeTable[i]));
                tb = new TextBlock();
                tb.FontSize = rowFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, 2);
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.Text = sTime;
                ChartGrid.Children.Add(tb);
                // The grid shows the time with its colons, while the export replaces each colon
                // with TimeSeparator.
                ExportText.Append(sTime.Replace(":", TimeSeparator) + "\t");
                if (!DallaRa.GlobalFunction.OptCalculationMode) sTime = tst.TimeStr(Convert.ToDouble(secondTimeTable[i]));
                else sTime = tst.TimeStrFull(Convert.ToDouble(secondTimeTable[i]));
                tb = new TextBlock();
                tb.FontSize = rowFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, 3);
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.Text = sTime;
                ChartGrid.Children.Add(tb);
                ExportText.Append(sTime.Replace(":", TimeSeparator) + "\t");

                // FormatDegreeMinuteSecond returns its text through the out parameter, which
                // overwrites sTime before it is shown in column 4 and exported.
                degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(sunriseReportTable[i]), out sTime);
                tb = new TextBlock();
                tb.FontSize = rowFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, 4);
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.Text = sTime;
                ChartGrid.Children.Add(tb);
                ExportText.Append(sTime.Replace(":", TimeSeparator) + "\t");

                // rahuKaalTable1 through rahuKaalTable6 fill columns 5 through 10 in order, so
                // tables 1–2, 3–4 and 5–6 sit under the three group headers.
                degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(rahuKaalTable1[i]), out sTime);
                tb = new TextBlock();
                tb.FontSize = rowFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, 5);
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.Text = sTime;
                ChartGrid.Children.Add(tb);
                ExportText.Append(sTime.Replace(":", TimeSeparator) + "\t");

                degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(rahuKaalTable2[i]), out sTime);
                tb = new TextBlock();
                tb.FontSize = rowFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, 6);
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.Text = sTime;
                ChartGrid.Children.Add(tb);
                ExportText.Append(sTime.Replace(":", TimeSeparator) + "\t");

                degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(rahuKaalTable3[i]), out sTime);
                tb = new TextBlock();
                tb.FontSize = rowFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, 7);
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.Text = sTime;
                ChartGrid.Children.Add(tb);
                ExportText.Append(sTime.Replace(":", TimeSeparator) + "\t");

                degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(rahuKaalTable4[i]), out sTime);
                tb = new TextBlock();
                tb.FontSize = rowFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, 8);
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.Text = sTime;
                ChartGrid.Children.Add(tb);
                ExportText.Append(sTime.Replace(":", TimeSeparator) + "\t");

                degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(rahuKaalTable5[i]), out sTime);
                tb = new TextBlock();
                tb.FontSize = rowFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, 9);
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.Text = sTime;
                ChartGrid.Children.Add(tb);
                ExportText.Append(sTime.Replace(":", TimeSeparator) + "\t");
                degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(rahuKaalTable6[i]), out sTime);
                tb = new TextBlock();
                tb.FontSize = rowFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, 10);
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.Text = sTime;
                ChartGrid.Children.Add(tb);
                // Every data row's export ends with a tab after the column-10 value.
                ExportText.Append(sTime.Replace(":", TimeSeparator) + "\t");

                // The test uses i > 0, but the line goes on the previous row. At i = 5 it is drawn
                // under the row of i = 4, and at i = 10 under the row of i = 9, which splits the
                // days into groups of five. Setting hideSeparators turns these lines off.
                if (i > 0 && i % 5 == 0 && !hideSeparators)
                {
                    Border border = new Border();
                    border.BorderThickness = new Thickness(0, 0, 0, 1);
                    border.BorderBrush = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor33);
                    border.HorizontalAlignment = HorizontalAlignment.Stretch;
                    border.VerticalAlignment = VerticalAlignment.Bottom;
                    // Data row i sits at grid row i + 3, so rowIndex - 1 is the row just above the
                    // current day.
                    Grid.SetRow(border, rowIndex - 1);
                    Grid.SetColumn(border, 0);
                    Grid.SetColumnSpan(border, 11);
                    ChartGrid.Children.Add(border);
                }
            }
            // The vertical rules start at column 1, because column 0's left edge is the grid's own
            // border. Each rule is a one-pixel-wide GridSplitter aligned to the left edge of its
            // column.
            for (int column = 1; column < 11; column++)
            {
                GridSplitter gs = new GridSplitter();
                gs.Width = 1;
                gs.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor33);
                gs.HorizontalAlignment = HorizontalAlignment.Left;
                gs.VerticalAlignment = VerticalAlignment.Stretch;
                // The rules start at the column-header row and leave the title and group-header
                // rows undivided.
                Grid.SetRow(gs, 2);
                Grid.SetColumn(gs, column);
                // The span of rowIndex + 1 reaches the last data row; any excess past the end of
                // the grid is clamped by WPF.
                Grid.SetRowSpan(gs, rowIndex + 1);
                ChartGrid.Children.Add(gs);
            }

            // Ten columns follow column 0, so clSpan + 1 is the full width of eleven columns.
            int clSpan = 10;
            // AddHorizontalSeparatorsFrom receives the grid by reference, along with start row 2,
            // an eleven-column span and the index of the last data row.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 2, clSpan + 1, rowIndex);
        }
    }
}

/*
 * Rebuilds ChartGrid as a one-month table and, alongside it, writes the same content into
 * ExportText as tab-separated text. It adds a title row with the month, year and the active set's
 * latitude, longitude and zone. It then adds a row of two group captions, a header row of sixteen
 * labels, and one grid row per report row up to RowCount. Each cell is read from a table keyed by
 * row index that is filled elsewhere in the class, and a missing key gives a blank cell. Borders
 * and the class's separator helpers are added last, over the finished rows.
 */
using System;
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;



namespace Horoscope {
  public sealed partial class LeoPlanetDegree {
    /// <summary>
    /// Builds every grid child and the export text in one pass, row by row. The row-keyed tables,
    /// RowCount, the name arrays (SignNames2, YogaNames2, KaranaNames, ajay, elementNames, ajax),
    /// BirthDate, SignIndex and hideSeparators must already be set before the call. Each index
    /// stored in a table must fit the array it selects from, or the lookup throws.
    /// </summary>
    private void BuildDegreeGrid5(){
      string initialText = "";
      // A fresh builder replaces the old one, so after the call ExportText holds only this report
      // and never text from an earlier build.
      ExportText = new StringBuilder();
      // Children, rows and columns are all cleared, so repeated calls rebuild the grid from
      // nothing instead of stacking a second table on the first.
      ChartGrid.Children.Clear();
      ChartGrid.RowDefinitions.Clear();
      ChartGrid.ColumnDefinitions.Clear();
      string cellText = initialText;
      Viewbox viewbox = new Viewbox();
      viewbox.Stretch = Stretch.Uniform;
      // Sixteen equal columns, 0 to 15. Every column index and span of 16 used below depends on
      // this count.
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
      TextBlock textBlock;
      // rowIndex starts at -1 and is incremented right after each RowDefinition is added, so it
      // always names the newest row. Row 0 is the title, row 1 the captions, row 2 the headers,
      // and data row r lands on grid row r + 3.
      int rowIndex = -1;
      ChartGrid.RowDefinitions.Add(new RowDefinition());
      rowIndex++;
      string dateText = "";
      // This array builds only the export form of the date. The screen title assembles the same
      // pieces from separate runs below.
      object[] dateParts = new object[7];
      dateParts[0] = "01 ";
      // Month runs 1 to 12, so Month - 1 selects entries 0 to 11 of the expanded month-name list.
      // For a March BirthDate this is entry 2, and the list needs twelve entries.
      dateParts[1] = GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1];
      dateParts[2] = DateSeparator;
      dateParts[3] = "   ";
      dateParts[4] = BirthDate.Year;
      dateParts[5] = DateSeparator;
      dateParts[6] = "  ";
      dateText = string.Concat(dateParts);
      Run run;
      // The smaller size is used for every SignIndex except 0 and 11, three points below
      // TextSize21. It applies only to the numeric runs of the title; the label runs keep
      // TextSize21.
      if ((SignIndex == 0) || (SignIndex == 11)) {
        TextFontSize = (int)fontSettings.TextSize21;
      }
      else {
        TextFontSize = (int)(fontSettings.TextSize21 - 3);
      }
      // One bold, centred TextBlock spans all 16 columns and holds the whole title as a chain of
      // Runs.
      textBlock = new TextBlock();
      textBlock.FontWeight = FontWeights.Bold;
      Grid.SetRow(textBlock, rowIndex);
      Grid.SetColumn(textBlock, 0);
      Grid.SetColumnSpan(textBlock, 16);
      textBlock.HorizontalAlignment = HorizontalAlignment.Center;
      textBlock.VerticalAlignment = VerticalAlignment.Center;
      // The runs alternate. Numbers and punctuation use TextFamily25 at TextFontSize, and
      // localized words use TextFamily21 at TextSize21, so each kind of text can be rendered in
      // its own font.
      run = new Run();
      run.FontFamily = fontSettings.TextFamily25;
      run.Text = "01 ";
      run.FontSize = TextFontSize;
      run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
      textBlock.Inlines.Add(run);
      run = new Run();
      run.FontFamily = fontSettings.TextFamily21;
      run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1];
      run.FontSize = fontSettings.TextSize21;
      run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
      textBlock.Inlines.Add(run);
      run = new Run();
      run.FontFamily = fontSettings.TextFamily25;
      // On screen the year is set off with literal commas, while the export line uses
      // DateSeparator in those places.
      run.Text = ",   " + BirthDate.Year + ",  ";
      run.FontSize = TextFontSize;
      run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
      textBlock.Inlines.Add(run);
      run = new Run();
      run.FontFamily = fontSettings.TextFamily21;
      // Entries 7, 8 and 9 of the expanded lBirthDetails list are the captions placed in front of
      // the latitude, longitude and zone values respectively.
      run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7];
      run.FontSize = fontSettings.TextSize21;
      run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
      textBlock.Inlines.Add(run);
      run = new Run();
      run.FontFamily = fontSettings.TextFamily25;
      run.Text = " : " + GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " ";
      run.FontSize = TextFontSize;
      run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
      textBlock.Inlines.Add(run);
      run = new Run();
      run.FontFamily = fontSettings.TextFamily21;
      // DirectionLbl maps the coordinate's Direction to a position in the DirectionLabels list,
      // and the cast to int turns that into the list index.
      run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + " ";
      run.FontSize = fontSettings.TextSize21;
      run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
      textBlock.Inlines.Add(run);
      run = new Run();
      run.FontFamily = fontSettings.TextFamily21;
      run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8];
      run.FontSize = fontSettings.TextSize21;
      run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
      textBlock.Inlines.Add(run);
      run = new Run();
      run.FontFamily = fontSettings.TextFamily25;
      run.Text = " : " + GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " ";
      run.FontSize = TextFontSize;
      run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
      textBlock.Inlines.Add(run);
      run = new Run();
      run.FontFamily = fontSettings.TextFamily21;
      run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] + " ";
      run.FontSize = fontSettings.TextSize21;
      run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
      textBlock.Inlines.Add(run);
      run = new Run();
      run.FontFamily = fontSettings.TextFamily21;
      run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9];
      run.FontSize = fontSettings.TextSize21;
      run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
      textBlock.Inlines.Add(run);
      run = new Run();
      run.FontFamily = fontSettings.TextFamily25;
      run.Text = " : " + GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " ";
      run.FontSize = TextFontSize;
      run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
      textBlock.Inlines.Add(run);
      run = new Run();
      run.FontFamily = fontSettings.TextFamily21;
      // Unlike the two direction runs before it, the zone direction gets no trailing space,
      // because it ends the title.
      run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)];
      run.FontSize = fontSettings.TextSize21;
      run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
      textBlock.Inlines.Add(run);
      ChartGrid.Children.Add(textBlock);
      // exportBuilder refers to the same StringBuilder as ExportText, so appending through either
      // name adds to one text.
      StringBuilder exportBuilder = ExportText;
      string[] exportParts = new string[26];
      exportParts[0] = dateText;
      exportParts[1] = " ";
      exportParts[2] = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7];
      exportParts[3] = " ";
      exportParts[4] = TimeSeparator;
      exportParts[5] = " ";
      // The coordinate text uses ':' between its parts. In export each ':' becomes TimeSeparator,
      // and the same swap is applied to times and degree values further down.
      exportParts[6] = GlobalFunction.ActiveSet.Latitude.LatLongToStrShort().Replace(":", TimeSeparator);
      exportParts[7] = " ";
      exportParts[8] = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)];
      exportParts[9] = " ";
      exportParts[10] = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8];
      exportParts[11] = " ";
      exportParts[12] = TimeSeparator;
      exportParts[13] = " ";
      exportParts[14] = GlobalFunction.ActiveSet.Longitude.LatLongToStrShort().Replace(":", TimeSeparator);
      exportParts[15] = " ";
      exportParts[16] = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)];
      exportParts[17] = " ";
      exportParts[18] = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9];
      exportParts[19] = " ";
      exportParts[20] = TimeSeparator;
      exportParts[21] = " ";
      exportParts[22] = GlobalFunction.ActiveSet.Zone.LatLongToStrShort().Replace(":", TimeSeparator);
      exportParts[23] = " ";
      exportParts[24] = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)];
      // The title line ends with CRLF, which makes it the first line of the exported text.
      exportParts[25] = "\r\n";
      exportBuilder.Append(string.Concat(exportParts));
      ChartGrid.RowDefinitions.Add(new RowDefinition());
      rowIndex++;
      // The list holds 18 labels. Entries 0 to 15 head columns 0 to 15, and entries 16 and 17 are
      // the two group captions. The Samvat, Saka and Mah labels appear twice because columns 7–9
      // and 10–12 show the same three kinds of value for the two groups.
      HeaderLabels = new string[18] { GlobalState.ExpandTemplateSegments(resources.GetString("PrnAstroGraph"), ref resources)[0], GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRise"), ref resources)[1], GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRise"), ref resources)[2], GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRise"), ref resources)[3], GlobalState.ExpandTemplateSegments(resources.GetString("PanchRpt3OptNm"), ref resources)[3], GlobalState.ExpandTemplateSegments(resources.GetString("lGhatak"), ref resources)[1], GlobalState.ExpandTemplateSegments(resources.GetString("Ending"), ref resources)[0], GlobalState.ExpandTemplateSegments(resources.GetString("Samvat"), ref resources)[0], GlobalState.ExpandTemplateSegments(resources.GetString("Saka"), ref resources)[0], GlobalState.ExpandTemplateSegments(resources.GetString("Mah"), ref resources)[0], GlobalState.ExpandTemplateSegments(resources.GetString("Samvat"), ref resources)[0], GlobalState.ExpandTemplateSegments(resources.GetString("Saka"), ref resources)[0], GlobalState.ExpandTemplateSegments(resources.GetString("Mah"), ref resources)[0], GlobalState.ExpandTemplateSegments(resources.GetString("PrnPanchRahuRpt"), ref resources)[2], GlobalState.ExpandTemplateSegments(resources.GetString("PrnPanchRahuRpt"), ref resources)[3], GlobalState.ExpandTemplateSegments(resources.GetString("PrnPanchRahuRpt"), ref resources)[4], GlobalState.ExpandTemplateSegments(resources.GetString("AstroCalendarTypeNm"), ref resources)[7], GlobalState.ExpandTemplateSegments(resources.GetString("AstroCalendarTypeNm"), ref resources)[6] };
      textBlock = new TextBlock();
      textBlock.FontSize = fontSettings.TextSize22;
      textBlock.FontFamily = fontSettings.TextFamily22;
      textBlock.FontWeight = FontWeights.Bold;
      textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
      Grid.SetRow(textBlock, rowIndex);
      // Caption 16 spans columns 7 to 9, above the first Samvat, Saka and Mah group.
      Grid.SetColumn(textBlock, 7);
      Grid.SetColumnSpan(textBlock, 3);
      textBlock.HorizontalAlignment = HorizontalAlignment.Center;
      textBlock.VerticalAlignment = VerticalAlignment.Center;
      textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
      textBlock.Text = "------" + HeaderLabels[16] + "------";
      ChartGrid.Children.Add(textBlock);
      // Seven leading tabs place the caption in the eighth tab field of the export line, matching
      // grid column 7.
      ExportText.Append("\t\t\t\t\t\t\t------" + HeaderLabels[16] + "------\t\t");
      textBlock = new TextBlock();
      textBlock.FontSize = fontSettings.TextSize22;
      textBlock.FontFamily = fontSettings.TextFamily22;
      textBlock.FontWeight = FontWeights.Bold;
      textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
      Grid.SetRow(textBlock, rowIndex);
      // Caption 17 spans columns 10 to 12, above the second Samvat, Saka and Mah group.
      Grid.SetColumn(textBlock, 10);
      Grid.SetColumnSpan(textBlock, 3);
      textBlock.HorizontalAlignment = HorizontalAlignment.Center;
      textBlock.VerticalAlignment = VerticalAlignment.Center;
      textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
      textBlock.Text = "------" + HeaderLabels[17] + "------";
      ChartGrid.Children.Add(textBlock);
      // CRLF closes the caption line. The header line that follows is not closed here.
      ExportText.Append("------" + HeaderLabels[17] + "------\r\n");
      ChartGrid.RowDefinitions.Add(new RowDefinition());
      rowIndex++;
      cellText = "";
      // HeaderLabels.Length - 2 is 16, so the loop covers labels 0 to 15 and skips the two
      // captions. The label count must stay at sixteen columns plus two captions for this bound to
      // fit the grid.
      for (byte headerColumn = 0; headerColumn < HeaderLabels.Length - 2; headerColumn++) {
        textBlock = new TextBlock();
        textBlock.FontSize = fontSettings.TextSize22;
        textBlock.FontFamily = fontSettings.TextFamily22;
        textBlock.FontWeight = FontWeights.Bold;
        textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
        Grid.SetRow(textBlock, rowIndex);
        Grid.SetColumn(textBlock, headerColumn);
        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
        textBlock.VerticalAlignment = VerticalAlignment.Center;
        textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
        textBlock.Text = HeaderLabels[headerColumn];
        ChartGrid.Children.Add(textBlock);
        // Each label is followed by a tab, so the header line ends in a tab and no newline. The
        // data loop writes CRLF at the start of each row, so the last exported row has no line
        // ending.
        cellText += HeaderLabels[headerColumn] + "\t";
      }
      ExportText.Append(cellText);
      // A one-pixel splitter pinned to the bottom of the header row across all 16 columns draws
      // the rule under the headings.
      GridSplitter splitter = new GridSplitter();
      splitter.Height = 1;
      splitter.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor31);
      splitter.HorizontalAlignment = HorizontalAlignment.Stretch;
      splitter.VerticalAlignment = VerticalAlignment.Bottom;
      Grid.SetRow(splitter, rowIndex);
      Grid.SetColumn(splitter, 0);
      Grid.SetColumnSpan(splitter, 16);
      ChartGrid.Children.Add(splitter);
      // The same size rule applies to the data cells. The numeric columns use TextFontSize, which is zds,
      // or zds - 3 unless SignIndex is 0 or 11. The name columns always use zds with the zdr
      // family.
      if ((SignIndex == 0) || (SignIndex == 11)) {
        TextFontSize = (int)fontSettings.TextSize23;
      }
      else {
        TextFontSize = (int)(fontSettings.TextSize23 - 3);
      }
      // The data rows use TextFontSize for the numeric columns 0, 2, 3, 5, 6, 7, 8, 10 and 11.
      // Columns 1, 4, 9, 12, 13, 14 and 15 use TextSize23 with TextFamily23.
      cellText = "";
      // Holds the last date whose sign was shown. It starts at 0, so a first row whose date
      // converts to 0 is treated as a repeat and shown blank.
      int lastDate = 0;
      // With no rows, nothing is added here and rowIndex stays at 2 for the separator calls below.
      for (int row = 0; row < RowCount; row++) {
        ChartGrid.RowDefinitions.Add(new RowDefinition());
        rowIndex++;
        // The line break comes before the row's cells, which ends the header line and then each
        // earlier data row in turn.
        ExportText.Append("\r\n");
        // A date is shown only when it differs from lastDate. For example, with dates 5, 5, 6 and
        // signs on all three rows, the column reads "5", blank, "6". lastDate is updated only in
        // the sign step below.
        if (DateStrings.Contains(row)) {
          if (lastDate != Convert.ToInt32(DateStrings[row])) {
            cellText = DateStrings[row].ToString();
          }
          else {
            cellText = "";
          }
        }
        else {
          cellText = "";
        }
        textBlock = new TextBlock();
        textBlock.FontSize = TextFontSize;
        textBlock.FontFamily = fontSettings.TextFamily25;
        textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
        Grid.SetRow(textBlock, rowIndex);
        Grid.SetColumn(textBlock, 0);
        textBlock.VerticalAlignment = VerticalAlignment.Center;
        textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
        textBlock.Text = cellText;
        ChartGrid.Children.Add(textBlock);
        ExportText.Append(cellText + "\t");
        // The sign name and the lastDate update happen only when SignIndexes has the row. A row
        // with a date but no sign entry leaves lastDate unchanged, so the next row with the same
        // date shows that date again. This step also reads DateStrings for the same row.
        if (SignIndexes.Contains(row)) {
          if (lastDate != Convert.ToInt32(DateStrings[row])) {
            lastDate = Convert.ToInt32(DateStrings[row]);
            cellText = SignNames2[Convert.ToInt32(SignIndexes[row])];
          }
          else {
            cellText = "";
          }
        }
        else {
          cellText = "";
        }
        textBlock = new TextBlock();
        textBlock.FontSize = fontSettings.TextSize23;
        textBlock.FontFamily = fontSettings.TextFamily23;
        textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
        Grid.SetRow(textBlock, rowIndex);
        Grid.SetColumn(textBlock, 1);
        textBlock.VerticalAlignment = VerticalAlignment.Center;
        textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
        textBlock.Text = cellText;
        ChartGrid.Children.Add(textBlock);
        ExportText.Append(cellText + "\t");
        // TmType turns the numeric time value into text. The choice between the two formats
        // depends only on GlobalFunction.OptCalculationMode.
        TmType timeFormatter = new TmType();
        // When OptCalculationMode is false the shorter TimeStr form is used; otherwise TimeStrFull
        // is used.
        if (firstTimeTable.Contains(row)) {
          if (!GlobalFunction.OptCalculationMode) {
            cellText = timeFormatter.TimeStr(Convert.ToDouble(firstTimeTable[row]));
          }
          else {
            cellText = timeFormatter.TimeStrFull(Convert.ToDouble(firstTimeTable[row]));
          }
        }
        else {
          cellText = "";
        }
        textBlock = new TextBlock();
        textBlock.FontSize = TextFontSize;
        textBlock.FontFamily = fontSettings.TextFamily25;
        textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
        Grid.SetRow(textBlock, rowIndex);
        Grid.SetColumn(textBlock, 2);
        textBlock.VerticalAlignment = VerticalAlignment.Center;
        textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
        textBlock.Text = cellText;
        ChartGrid.Children.Add(textBlock);
        // The screen keeps ':' in the time, while the export swaps it for TimeSeparator.
        ExportText.Append(cellText.Replace(":", TimeSeparator) + "\t");
        if (secondTimeTable.Contains(row)) {
          if (!GlobalFunction.OptCalculationMode) {
            cellText = timeFormatter.TimeStr(Convert.ToDouble(secondTimeTable[row]));
          }
          else {
            cellText = timeFormatter.TimeStrFull(Convert.ToDouble(secondTimeTable[row]));
          }
        }
        else {
          cellText = "";
        }
        textBlock = new TextBlock();
        textBlock.FontSize = TextFontSize;
        textBlock.FontFamily = fontSettings.TextFamily25;
        textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
        Grid.SetRow(textBlock, rowIndex);
        Grid.SetColumn(textBlock, 3);
        textBlock.VerticalAlignment = VerticalAlignment.Center;
        textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
        textBlock.Text = cellText;
        ChartGrid.Children.Add(textBlock);
        ExportText.Append(cellText.Replace(":", TimeSeparator) + "\t");
        // The name in column 4 needs an entry in both agnivaasaDurations and subLordIndices. A
        // subLordIndices entry alone still leaves the cell blank.
        if (agnivaasaDurations.Contains(row)) {
          if (subLordIndices.Contains(row)) {
            cellText = YogaNames2[Convert.ToInt32(subLordIndices[row])];
          }
          else {
            cellText = "";
          }
        }
        else {
          cellText = "";
        }
        textBlock = new TextBlock();
        textBlock.FontSize = fontSettings.TextSize23;
        textBlock.FontFamily = fontSettings.TextFamily23;
        textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
        Grid.SetRow(textBlock, rowIndex);
        Grid.SetColumn(textBlock, 4);
        textBlock.VerticalAlignment = VerticalAlignment.Center;
        textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
        textBlock.Text = cellText;
        ChartGrid.Children.Add(textBlock);
        ExportText.Append(cellText + "\t");
        // Column 5 is gated by agnivaasaDurations in the same way and prints the DegreeValues
        // entry as plain text.
        if (agnivaasaDurations.Contains(row)) {
          if (DegreeValues.Contains(row)) {
            cellText = DegreeValues[row].ToString();
          }
          else {
            cellText = "";
          }
        }
        else {
          cellText = "";
        }
        textBlock = new TextBlock();
        textBlock.FontSize = TextFontSize;
        textBlock.FontFamily = fontSettings.TextFamily25;
        textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
        Grid.SetRow(textBlock, rowIndex);
        Grid.SetColumn(textBlock, 5);
        textBlock.VerticalAlignment = VerticalAlignment.Center;
        textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
        textBlock.Text = cellText;
        ChartGrid.Children.Add(textBlock);
        ExportText.Append(cellText + "\t");
        // cellText is reset before the call because FormatDegreeMinuteSecond fills it only through
        // its out parameter.
        cellText = "";
        if (agnivaasaDurations.Contains(row)) {
          // Abs lets negative values through to the formatter, while an exact zero gives a blank
          // cell, the same as a missing entry.
          if (Math.Abs(Convert.ToDouble(agnivaasaDurations[row])) > 0) {
            degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(agnivaasaDurations[row]), out cellText);
          }
          else {
            cellText = "";
          }
        }
        else {
          cellText = "";
        }
        textBlock = new TextBlock();
        textBlock.FontSize = TextFontSize;
        textBlock.FontFamily = fontSettings.TextFamily25;
        textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
        Grid.SetRow(textBlock, rowIndex);
        Grid.SetColumn(textBlock, 6);
        textBlock.VerticalAlignment = VerticalAlignment.Center;
        textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
        textBlock.Text = cellText;
        ChartGrid.Children.Add(textBlock);
        ExportText.Append(cellText.Replace(":", TimeSeparator) + "\t");
        // Columns 7 and 8 print their table values through ToString with no further formatting.
        if (panchangExtraTable3.Contains(row)) {
          cellText = panchangExtraTable3[row].ToString();
        }
        else {
          cellText = "";
        }
        textBlock = new TextBlock();
        textBlock.FontSize = TextFontSize;
        textBlock.FontFamily = fontSettings.TextFamily25;
        textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
        Grid.SetRow(textBlock, rowIndex);
        Grid.SetColumn(textBlock, 7);
        textBlock.VerticalAlignment = VerticalAlignment.Center;
        textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
        textBlock.Text = cellText;
        ChartGrid.Children.Add(textBlock);
        ExportText.Append(cellText + "\t");
        cellText = "";
        if (panchangExtraTable4.Contains(row)) {
          cellText = panchangExtraTable4[row].ToString();
        }
        else {
          cellText = "";
        }
        textBlock = new TextBlock();
        textBlock.FontSize = TextFontSize;
        textBlock.FontFamily = fontSettings.TextFamily25;
        textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
        Grid.SetRow(textBlock, rowIndex);
        Grid.SetColumn(textBlock, 8);
        textBlock.VerticalAlignment = VerticalAlignment.Center;
        textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
        textBlock.Text = cellText;
        ChartGrid.Children.Add(textBlock);
        ExportText.Append(cellText + "\t");
        cellText = "";
        // Column 9 uses the table value as an index into KaranaNames. The number has to convert to
        // an int within the array's bounds.
        if (panchangExtraTable5.Contains(row)) {
          cellText = KaranaNames[Convert.ToInt32(panchangExtraTable5[row])];
        }
        else {
          cellText = "";
        }
        textBlock = new TextBlock();
        textBlock.FontSize = fontSettings.TextSize23;
        textBlock.FontFamily = fontSettings.TextFamily23;
        textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
        Grid.SetRow(textBlock, rowIndex);
        Grid.SetColumn(textBlock, 9);
        textBlock.VerticalAlignment = VerticalAlignment.Center;
        textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
        textBlock.Text = cellText;
        ChartGrid.Children.Add(textBlock);
        ExportText.Append(cellText + "\t");
        // Columns 10 and 11 fill the second group from panchangExtraTable1 and
        // panchangExtraTable2, in the same way as columns 7 and 8.
        if (panchangExtraTable1.Contains(row)) {
          cellText = panchangExtraTable1[row].ToString();
        }
        else {
          cellText = "";
        }
        textBlock = new TextBlock();
        textBlock.FontSize = TextFontSize;
        textBlock.FontFamily = fontSettings.TextFamily25;
        textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
        Grid.SetRow(textBlock, rowIndex);
        Grid.SetColumn(textBlock, 10);
        textBlock.VerticalAlignment = VerticalAlignment.Center;
        textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
        textBlock.Text = cellText;
        ChartGrid.Children.Add(textBlock);
        ExportText.Append(cellText + "\t");
        cellText = "";
        if (panchangExtraTable2.Contains(row)) {
          cellText = panchangExtraTable2[row].ToString();
        }
        else {
          cellText = "";
        }
        textBlock = new TextBlock();
        textBlock.FontSize = TextFontSize;
        textBlock.FontFamily = fontSettings.TextFamily25;
        textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
        Grid.SetRow(textBlock, rowIndex);
        Grid.SetColumn(textBlock, 11);
        textBlock.VerticalAlignment = VerticalAlignment.Center;
        textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
        textBlock.Text = cellText;
        ChartGrid.Children.Add(textBlock);
        ExportText.Append(cellText + "\t");
        // Column 12 also draws from KaranaNames, so both groups' third column share one name list.
        if (charanTable.Contains(row)) {
          cellText = KaranaNames[Convert.ToInt32(charanTable[row])];
        }
        else {
          cellText = "";
        }
        textBlock = new TextBlock();
        textBlock.FontSize = fontSettings.TextSize23;
        textBlock.FontFamily = fontSettings.TextFamily23;
        textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
        Grid.SetRow(textBlock, rowIndex);
        Grid.SetColumn(textBlock, 12);
        textBlock.VerticalAlignment = VerticalAlignment.Center;
        textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
        textBlock.Text = cellText;
        ChartGrid.Children.Add(textBlock);
        ExportText.Append(cellText + "\t");
        // Column 13 selects a name from ajay using the panchangExtraTable6 value as the index.
        if (panchangExtraTable6.Contains(row)) {
          cellText = ajay[Convert.ToInt32(panchangExtraTable6[row])];
        }
        else {
          cellText = "";
        }
        textBlock = new TextBlock();
        textBlock.FontSize = fontSettings.TextSize23;
        textBlock.FontFamily = fontSettings.TextFamily23;
        textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
        Grid.SetRow(textBlock, rowIndex);
        Grid.SetColumn(textBlock, 13);
        textBlock.VerticalAlignment = VerticalAlignment.Center;
        textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
        textBlock.Text = cellText;
        ChartGrid.Children.Add(textBlock);
        ExportText.Append(cellText + "\t");
        // Column 14 selects a name from elementNames using the EventNotes value as the index.
        if (EventNotes.Contains(row)) {
          cellText = elementNames[Convert.ToInt32(EventNotes[row])];
        }
        else {
          cellText = "";
        }
        textBlock = new TextBlock();
        textBlock.FontSize = fontSettings.TextSize23;
        textBlock.FontFamily = fontSettings.TextFamily23;
        textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
        Grid.SetRow(textBlock, rowIndex);
        Grid.SetColumn(textBlock, 14);
        textBlock.VerticalAlignment = VerticalAlignment.Center;
        textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
        textBlock.Text = cellText;
        ChartGrid.Children.Add(textBlock);
        ExportText.Append(cellText + "\t");
        cellText = "";
        // Column 15 selects a name from ajax, and its cell ends the row's export line with a tab.
        if (panchangExtraTable7.Contains(row)) {
          cellText = ajax[Convert.ToInt32(panchangExtraTable7[row])];
        }
        else {
          cellText = "";
        }
        textBlock = new TextBlock();
        textBlock.FontSize = fontSettings.TextSize23;
        textBlock.FontFamily = fontSettings.TextFamily23;
        textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
        Grid.SetRow(textBlock, rowIndex);
        Grid.SetColumn(textBlock, 15);
        textBlock.VerticalAlignment = VerticalAlignment.Center;
        textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
        textBlock.Text = cellText;
        ChartGrid.Children.Add(textBlock);
        // Every cell, even a blank one, adds a tab to the export, so each data line keeps sixteen
        // tab-separated fields.
        ExportText.Append(cellText + "\t");
        // The line is drawn on grid row rowIndex - 1, the bottom of the previous data row. At row
        // 5, rowIndex is 8 and the border sits under grid row 7 (data row 4). The lines therefore
        // fall after every fifth data row. hideSeparators turns them off.
        if ((row > 0) && ((row % 5) == 0) && !hideSeparators) {
          Border separator = new Border();
          separator.BorderThickness = new Thickness(0, 0, 0, 1);
          separator.BorderBrush = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor33);
          separator.HorizontalAlignment = HorizontalAlignment.Stretch;
          separator.VerticalAlignment = VerticalAlignment.Bottom;
          Grid.SetRow(separator, rowIndex - 1);
          Grid.SetColumn(separator, 0);
          Grid.SetColumnSpan(separator, 16);
          ChartGrid.Children.Add(separator);
        }
      }
      // Left borders on columns 1 to 15 draw the lines between columns. Column 0 gets none because
      // it is the table's left edge.
      if (!hideSeparators) {
        for (int column = 1; column < 16; column++) {
          Border separator = new Border();
          separator.BorderThickness = new Thickness(1, 0, 0, 0);
          separator.BorderBrush = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor33);
          separator.HorizontalAlignment = HorizontalAlignment.Left;
          separator.VerticalAlignment = VerticalAlignment.Stretch;
          // The vertical lines start at the header row, grid row 2, so they do not cut through the
          // title or caption rows.
          Grid.SetRow(separator, 2);
          Grid.SetColumn(separator, column);
          // rowIndex + 1 is the total number of grid rows (RowCount + 3), used here as the row
          // span.
          Grid.SetRowSpan(separator, rowIndex + 1);
          ChartGrid.Children.Add(separator);
        }
      }
      // lastColumn is the index of the final column. lastColumn + 1 below gives the column count
      // of 16.
      int lastColumn = 15;
      // These helpers run whether or not hideSeparators is set. The array has 15 entries, one for
      // each column boundary from 1 to 15. rowIndex + 1 passes the total number of rows.
      AddVerticalSeparatorsByRow(ref ChartGrid, new int[] { 1, 1, 1, 1, 1, 1, 1, 2, 2, 1, 2, 2, 1, 1, 1 }, rowIndex + 1, lastColumn);
      // new int[1] is a one-element array holding 0.
      AddHorizontalSeparators(ref ChartGrid, new int[1], lastColumn + 1, 1);
      AddRoundedSeparators(ref ChartGrid, new int[] { 1 }, 7, 6, 1);
      // Row 3 is the first data row, and rowIndex is the last one.
      AddHorizontalSeparatorsFrom(ref ChartGrid, 3, lastColumn + 1, rowIndex);
    }

  }
}

/*
 * Builds one printed page holding a table of ascendants by sidereal time, laid out as a WPF Grid
 * for one latitude. The method first sets scales and font sizes from the page size. It then writes
 * a title and a latitude caption, and fills three blocks of eight hour columns from a single
 * CallAscTableReportForPrint call made for a fixed date, time and place. While it computes, it
 * swaps the global ayanamsa option and the global active settings object. The finished grid is
 * wrapped in a frame and a Viewbox and added to Page, and the ayanamsa option is then put back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
  public sealed partial class LeoPrinting : UserControl
  {
    /// <summary>
    /// left, right and bottom are margins and top is the top offset; width and height are the page
    /// size in the units that ComputeScale, WidthScale and HeightScale expect. Only left and top go
    /// through the pixel converters before they are used as margins.
    /// </summary>
    private void BuildAscendantGrid2(double left, double right, double top, double bottom, double width, double height)
    {
      double leftMargin = left;
      double rightMargin = right;
      double bottomMargin = bottom;
      StartPage();
      BaseOffset = 0;
      // ComputeScale must run before ColumnScale, RowScale, WidthScale or HeightScale are read
      // below, because every size that follows depends on them.
      ComputeScale(width, height);
      double leftPx = ToHorizontalPixels(leftMargin);
      double topPx = ToVerticalPixels(top);
      double scale = ColumnScale;
      // Fonts use the smaller of the two scales so text fits both ways. For example, with
      // ColumnScale 1.2 and RowScale 0.9, scale is 0.9, and with BaseSize 10, Padding 0 and
      // ChartType 0, SmallFontSize2 = (int)(13 * 0.9) = 11 after truncation.
      if (ColumnScale > RowScale)
      {
        scale = RowScale;
      }
      // Types 0 and 11 share one set of size offsets and every other type gets another. The casts
      // truncate, so small scales can push a size down by almost a whole point.
      if (ChartType != 0 && ChartType != 11)
      {
        SmallFontSize2 = (int)((BaseSize + 5 + Padding) * scale);
        TitleFontSize = (int)((TitleBaseSize + 2 + Padding) * scale);
        TitleFontSize2 = (int)((SubtitleBaseSize + 1 + Padding) * scale);
        CellFontSize = (int)((BaseSize + 1 + Padding) * scale);
      }
      else
      {
        SmallFontSize2 = (int)((BaseSize + 3 + Padding) * scale);
        TitleFontSize = (int)((TitleBaseSize + 2 + Padding) * scale);
        TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
        CellFontSize = (int)((BaseSize + 3 + Padding) * scale);
      }
      CalculationHelpers formatter = new CalculationHelpers();
      Grid table = new Grid();
      // The table is sized to the same scaled box as pageGrid, and the Viewbox below stretches it
      // to fill that box.
      table.Width = width * WidthScale;
      table.Height = height * HeightScale;
      // There are nine columns: column 0, 40 units wide, holds the minute labels, and columns 1 to
      // 8 are 75 units each and hold hour values. At ColumnScale 1 the table is 40 + 8 × 75 = 640
      // units wide.
      ColumnDefinition column = new ColumnDefinition();
      column.Width = new GridLength(40d * ColumnScale);
      table.ColumnDefinitions.Add(column);
      column = new ColumnDefinition();
      column.Width = new GridLength(75d * ColumnScale);
      table.ColumnDefinitions.Add(column);
      column = new ColumnDefinition();
      column.Width = new GridLength(75d * ColumnScale);
      table.ColumnDefinitions.Add(column);
      column = new ColumnDefinition();
      column.Width = new GridLength(75d * ColumnScale);
      table.ColumnDefinitions.Add(column);
      column = new ColumnDefinition();
      column.Width = new GridLength(75d * ColumnScale);
      table.ColumnDefinitions.Add(column);
      column = new ColumnDefinition();
      column.Width = new GridLength(75d * ColumnScale);
      table.ColumnDefinitions.Add(column);
      column = new ColumnDefinition();
      column.Width = new GridLength(75d * ColumnScale);
      table.ColumnDefinitions.Add(column);
      column = new ColumnDefinition();
      column.Width = new GridLength(75d * ColumnScale);
      table.ColumnDefinitions.Add(column);
      column = new ColumnDefinition();
      column.Width = new GridLength(75d * ColumnScale);
      table.ColumnDefinitions.Add(column);
      TextBlock textBlock;
      // row always holds the index of the last row definition in use, so starting at -1 makes the
      // first increment land on row 0.
      int row = -1;
      Grid pageGrid = new Grid();
      pageGrid.RowDefinitions.Add(new RowDefinition());
      pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
      Viewbox viewbox = new Viewbox();
      pageGrid.Margin = new Thickness(leftPx, topPx, rightMargin, bottomMargin);
      pageGrid.Width = width * WidthScale;
      pageGrid.Height = height * HeightScale;
      pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
      Grid.SetRow(viewbox, 0);
      Grid.SetColumn(viewbox, 0);
      viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      // With Stretch.Fill the table is scaled on each axis on its own to fill the page grid, so
      // its aspect ratio is not kept.
      viewbox.Stretch = System.Windows.Media.Stretch.Fill;
      string[] latitudeLabels, notes, cityNames;
      int cellColumn;
      string text;
      Border border;
      int columnCount, blockStartRow;
      Run run;
      Panchang panchang;
      DtType date;
      SetClass settings;
      TmType time;
      double[] siderealTimes = null, ascendants = null;
      byte savedAyanamsa;
      int latitudeIndex;
      string[] unitLabels;
      int i, valueIndex, block, col, minuteRow;
      Border frame;
      // Latitudes, latitudeLabels, notes and cityNames are all indexed by latitudeIndex. Each must
      // have at least as many entries as the loop at the latitude loop runs, which is once.
      this.Latitudes = new string[] { "18:58N" };
      latitudeLabels = new string[] { "18:58" };
      notes = new string[] { "", "" };
      cityNames = new string[] { "", "" };
      cellColumn = 0;
      text = "";
      columnCount = 9;
      // ChartType 0 uses the English title, note and city; every other type uses the strings in
      // the other branch.
      if (ChartType == 0)
      {
        text = "Ascendent Table- Based on Sidereal Time";
        notes = new string[] { "(Pune 18:34, Ahemadnagar 19:05)" };
        cityNames = new string[] { "Mumbai" };
      }
      else
      {
        text = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
        notes = new string[] { "¼iq.ks 18%34] vgenuxj 19%05½" };
        cityNames = new string[] { "eqEcbZ" };
      }
      // Rows 0 and 1 hold the title, which spans both rows and all nine columns.
      table.RowDefinitions.Add(new RowDefinition());
      row++;
      table.RowDefinitions.Add(new RowDefinition());
      row++;
      textBlock = new TextBlock();
      textBlock.FontSize = TitleFontSize;
      textBlock.FontFamily = Fonts.TextFamily08;
      textBlock.FontWeight = FontWeights.Bold;
      textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
      Grid.SetRow(textBlock, row - 1);
      Grid.SetRowSpan(textBlock, 2);
      Grid.SetColumn(textBlock, 0);
      Grid.SetColumnSpan(textBlock, 9);
      textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
      textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      textBlock.Text = text;
      table.Children.Add(textBlock);
      blockStartRow = 0;
      panchang = new Panchang();
      date = default(DtType);
      settings = new SetClass();
      // Astronomy is created only when it is missing, so an existing instance is reused.
      if (this.Astronomy == null)
      {
        this.Astronomy = new Astronomy();
      }
      time = default(TmType);
      // The global ayanamsa index is saved here and restored on the method's last line, so the
      // value 7 applies only while this table is computed.
      savedAyanamsa = DallaRa.GlobalFunction.OptAyanamsaIndex;
      DallaRa.GlobalFunction.OptAyanamsaIndex = 7;
      for (latitudeIndex = 0; latitudeIndex < 1; latitudeIndex++)
      {
        // The two caption rows get a fixed height of 16 × RowScale. Rows added without a height
        // keep the Grid default star sizing and share what space is left.
        table.RowDefinitions.Add(new RowDefinition());
        row++;
        table.RowDefinitions[row].Height = new GridLength(16d * RowScale);
        table.RowDefinitions.Add(new RowDefinition());
        row++;
        table.RowDefinitions[row].Height = new GridLength(16d * RowScale);
        textBlock = new TextBlock();
        textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
        Grid.SetRow(textBlock, row - 1);
        Grid.SetRowSpan(textBlock, 2);
        Grid.SetColumn(textBlock, 0);
        Grid.SetColumnSpan(textBlock, 9);
        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        run = new Run();
        // ExpandTemplateSegments splits the resource string, and index 7 picks the segment used as
        // the caption's leading word.
        run.Text = GlobalState.ExpandTemplateSegments(ResourceStrings.GetString("lBirthDetails"), ref ResourceStrings)[7];
        run.FontFamily = Fonts.TextFamily11;
        run.FontSize = TitleFontSize2;
        run.FontWeight = FontWeights.Bold;
        textBlock.Inlines.Add(run);
        run = new Run();
        run.Text = " " + latitudeLabels[latitudeIndex] + " ";
        run.FontFamily = Fonts.TextFamily25;
        if (ChartType == 0 || ChartType == 11)
        {
          run.FontSize = TitleFontSize2;
        }
        else
        {
          run.FontSize = TitleFontSize2 - 4;
        }
        run.FontWeight = FontWeights.Bold;
        textBlock.Inlines.Add(run);
        run = new Run();
        // The latitude string is parsed here only so that its Direction can pick the direction
        // label from the DirectionLabelsFullNm segments.
        settings.Latitude.StrToLatLongType(Latitudes[latitudeIndex]);
        run.Text = GlobalState.ExpandTemplateSegments(ResourceStrings.GetString("DirectionLabelsFullNm"), ref ResourceStrings)[(int)DallaRa.GlobalFunction.DirectionLbl(settings.Latitude.Direction)];
        run.FontFamily = Fonts.TextFamily11;
        run.FontSize = TitleFontSize2;
        run.FontWeight = FontWeights.Bold;
        textBlock.Inlines.Add(run);
        // A city name and a note are added only when their entries are non-empty. The city is
        // joined with separatorText and the note uses the smaller font.
        if (cityNames[latitudeIndex] != "")
        {
          run = new Run();
          run.Text = separatorText + " " + cityNames[latitudeIndex];
          run.FontFamily = Fonts.TextFamily11;
          run.FontSize = TitleFontSize2;
          run.FontWeight = FontWeights.Bold;
          textBlock.Inlines.Add(run);
        }
        if (notes[latitudeIndex] != "")
        {
          run = new Run();
          run.Text = " " + notes[latitudeIndex];
          run.FontFamily = Fonts.TextFamily11;
          if (ChartType == 0 || ChartType == 11)
          {
            run.FontSize = SmallFontSize2 - 1;
          }
          else
          {
            run.FontSize = SmallFontSize2 + 1;
          }
          textBlock.Inlines.Add(run);
        }
        table.Children.Add(textBlock);
        border = new Border();
        border.BorderThickness = new Thickness(0d, 0.25, 0d, 0d);
        border.CornerRadius = new CornerRadius(BorderCornerRadius);
        border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
        border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
        border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
        Grid.SetRow(border, row);
        Grid.SetColumn(border, 0);
        Grid.SetColumnSpan(border, 9);
        table.Children.Add(border);
        unitLabels = new string[3] { "jk", "d", "fo" };
        // 24 rows make three blocks of eight: one hour row, one unit row and six minute rows.
        for (i = 0; i < 24; i++)
        {
          table.RowDefinitions.Add(new RowDefinition());
        }
        row++;
        // blockStartRow marks the hour row of the current block, so the vertical rules can span
        // from it and row can be rewound to it for each column.
        blockStartRow = row;
        textBlock = new TextBlock();
        textBlock.FontSize = SmallFontSize2;
        textBlock.FontFamily = Fonts.TextFamily06;
        textBlock.FontWeight = FontWeights.Bold;
        textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
        Grid.SetRow(textBlock, row);
        Grid.SetColumn(textBlock, 0);
        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        textBlock.Text = GlobalState.ExpandTemplateSegments(ResourceStrings.GetString("PanchHMS"), ref ResourceStrings)[1];
        table.Children.Add(textBlock);
        // A fresh SetClass replaces the one used for the direction lookup. It gets a fixed date,
        // midnight time, longitude and zone, and the latitude is overwritten with the table's
        // latitude.
        settings = new SetClass();
        settings.DOB.StrToDtType("01/01/2001");
        settings.TOB.StrToTmType("00:00:00");
        settings.Latitude.StrToLatLongType("00:00N");
        settings.Longitude.StrToLatLongType("82:30E");
        settings.Zone.StrToLatLongType("82:30E");
        settings.City = "Delhi";
        settings.Country = "India";
        settings.TCor = 0d;
        settings.Latitude.StrToLatLongType(Latitudes[latitudeIndex]);
        DallaRa.GlobalFunction.ActiveSet = null;
        // ActiveSet is assigned before SetAstroData and the report call, so whatever they read
        // from the global active set is these fixed settings.
        DallaRa.GlobalFunction.ActiveSet = settings;
        Astronomy.SetAstroData();
        // date gets its value by formatting DOB to a string and parsing it back into the separate
        // DtType.
        date.StrToDtType(settings.DOB.DateToStr());
        // The report fills both arrays. The loops below read ascendants at every index from 0 to
        // 143 and siderealTimes only at multiples of 6 up to 138, so the arrays must be at least
        // that long.
        panchang.CallAscTableReportForPrint(date, out siderealTimes, out ascendants);
        // valueIndex runs on across columns and blocks and grows by 6 per column. Block b, column
        // c starts at (b × 8 + c − 1) × 6; for block 1, column 3 that is (8 + 2) × 6 = 60.
        valueIndex = 0;
        for (block = 0; block < 3; block++)
        {
          for (col = 1; col < 9; col++)
          {
            cellColumn = col;
            textBlock = new TextBlock();
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, cellColumn);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // The hour row shows only the Hour part of the formatted sidereal time, followed by
            // the first TimeUnitLabels entry in a smaller font.
            text = formatter.FormatMinuteSecondRounded(siderealTimes[valueIndex]);
            time.StrToTmType(text);
            run = new Run(time.Hour.ToString() + " ");
            run.FontSize = CellFontSize;
            run.FontWeight = FontWeights.Bold;
            run.FontFamily = Fonts.TextFamily25;
            textBlock.Inlines.Add(run);
            run = new Run();
            run.Text = TimeUnitLabels[0];
            run.FontSize = SmallFontSize2;
            run.FontWeight = FontWeights.Bold;
            run.FontFamily = Fonts.TextFamily05;
            textBlock.Inlines.Add(run);
            table.Children.Add(textBlock);
            // Each column pass draws a top rule and a bottom rule across all nine columns on the
            // hour row.
            border = new Border();
            border.BorderThickness = new Thickness(0d, 0.25, 0d, 0d);
            border.CornerRadius = new CornerRadius(BorderCornerRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(border, row);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 9);
            table.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0d, 0.25, 0d, 0d);
            border.CornerRadius = new CornerRadius(BorderCornerRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(border, row);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 9);
            table.Children.Add(border);
            row++;
            // ChartType 0 builds the unit row from literal text with two superscript marks at half
            // size. Other types use the three unitLabels joined by colons.
            if (ChartType == 0)
            {
              textBlock = new TextBlock();
              textBlock.FontSize = CellFontSize;
              textBlock.FontFamily = Fonts.TextFamily25;
              textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
              Grid.SetRow(textBlock, row);
              Grid.SetColumn(textBlock, col);
              textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
              textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
              run = new Run("s  :  ");
              run.BaselineAlignment = BaselineAlignment.Center;
              run.FontSize = CellFontSize;
              run.FontWeight = FontWeights.Bold;
              run.FontFamily = Fonts.TextFamily25;
              textBlock.Inlines.Add(run);
              run = new Run("o");
              run.BaselineAlignment = BaselineAlignment.Superscript;
              run.FontSize = CellFontSize * 0.5;
              run.FontWeight = FontWeights.Bold;
              run.FontFamily = Fonts.TextFamily25;
              textBlock.Inlines.Add(run);
              run = new Run("  :  ");
              run.BaselineAlignment = BaselineAlignment.Center;
              run.FontSize = CellFontSize;
              run.FontWeight = FontWeights.Bold;
              run.FontFamily = Fonts.TextFamily25;
              textBlock.Inlines.Add(run);
              run = new Run("'");
              run.BaselineAlignment = BaselineAlignment.Superscript;
              run.FontSize = CellFontSize * 0.5;
              run.FontWeight = FontWeights.Bold;
              run.FontFamily = Fonts.TextFamily25;
              textBlock.Inlines.Add(run);
              table.Children.Add(textBlock);
            }
            else
            {
              textBlock = new TextBlock();
              textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
              Grid.SetRow(textBlock, row);
              Grid.SetColumn(textBlock, col);
              textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
              textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
              run = new Run();
              run.Text = unitLabels[0];
              run.FontSize = SmallFontSize2 - 1;
              run.FontWeight = FontWeights.Bold;
              run.FontFamily = Fonts.TextFamily06;
              textBlock.Inlines.Add(run);
              run = new Run(" : ");
              run.FontSize = CellFontSize - 1;
              run.FontWeight = FontWeights.Bold;
              run.FontFamily = Fonts.TextFamily25;
              textBlock.Inlines.Add(run);
              run = new Run();
              run.Text = unitLabels[1];
              run.FontSize = SmallFontSize2 - 1;
              run.FontWeight = FontWeights.Bold;
              run.FontFamily = Fonts.TextFamily06;
              textBlock.Inlines.Add(run);
              run = new Run(" : ");
              run.FontSize = CellFontSize - 1;
              run.FontWeight = FontWeights.Bold;
              run.FontFamily = Fonts.TextFamily25;
              textBlock.Inlines.Add(run);
              run = new Run();
              run.Text = unitLabels[2];
              run.FontSize = SmallFontSize2 - 1;
              run.FontWeight = FontWeights.Bold;
              run.FontFamily = Fonts.TextFamily06;
              textBlock.Inlines.Add(run);
              table.Children.Add(textBlock);
            }
            // Each column fills six rows below the unit row with one ascendant value each,
            // consuming six consecutive entries of ascendants.
            for (minuteRow = 0; minuteRow < 6; minuteRow++)
            {
              row++;
              // Minute labels 00, 10, 20, 30, 40 and 50 go into column 0 only on the pass for
              // column 1, so each block gets them once.
              if (cellColumn == 1)
              {
                textBlock = new TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = String.Format("{0:D2}", minuteRow * 10);
                table.Children.Add(textBlock);
              }
              text = formatter.FormatZodiacPosition(ascendants[valueIndex]);
              valueIndex++;
              textBlock = new TextBlock();
              textBlock.FontSize = CellFontSize;
              textBlock.FontFamily = Fonts.TextFamily25;
              textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
              Grid.SetRow(textBlock, row);
              Grid.SetColumn(textBlock, cellColumn);
              textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
              textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
              textBlock.Text = text;
              table.Children.Add(textBlock);
            }
            // The divider to the right of column 0 is drawn once per block, on the first column
            // pass, over the block's eight rows.
            if (cellColumn == 1)
            {
              border = new Border();
              border.BorderThickness = new Thickness(0.25, 0d, 0d, 0d);
              border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
              border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
              border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
              Grid.SetRow(border, blockStartRow);
              Grid.SetColumn(border, 0);
              // At this point row is the block's last minute row. For the first block the span is
              // 11 − 4 + 1 = 8 rows.
              Grid.SetRowSpan(border, row - blockStartRow + 1);
              table.Children.Add(border);
            }
            border = new Border();
            border.BorderThickness = new Thickness(0.25, 0d, 0d, 0d);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            Grid.SetRow(border, blockStartRow);
            Grid.SetColumn(border, cellColumn);
            Grid.SetRowSpan(border, row - blockStartRow + 1);
            table.Children.Add(border);
            // Rewinding row lets the next column fill the same eight rows. After column 8 row is
            // left on the last minute row, so the increment that follows moves to the next block's
            // hour row: rows 4–11, then 12–19, then 20–27.
            if (cellColumn < 8)
            {
              row = blockStartRow;
            }
          }
          row++;
          blockStartRow = row;
        }
      }
      // This heavier rule sits on top of row 2, the first caption row, and separates the title
      // from the body.
      border = new Border();
      border.BorderThickness = new Thickness(0d, 0.5, 0d, 0d);
      border.CornerRadius = new CornerRadius(BorderCornerRadius);
      border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
      border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
      border.VerticalAlignment = System.Windows.VerticalAlignment.Top;
      Grid.SetRow(border, 2);
      Grid.SetColumn(border, 0);
      Grid.SetColumnSpan(border, 9);
      table.Children.Add(border);
      border = new Border();
      border.BorderThickness = new Thickness(0d, 0.5, 0d, 0.5);
      border.CornerRadius = new CornerRadius(BorderCornerRadius);
      border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
      border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
      border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
      // The closing rule is placed from the final value of row, which the block loop leaves one
      // past the last block.
      Grid.SetRow(border, row + 1);
      Grid.SetColumn(border, 0);
      Grid.SetColumnSpan(border, 9);
      table.Children.Add(border);
      // The side lines are drawn only when there is no outer frame; with ShowFrame set, the frame
      // supplies the outline.
      if (!ShowFrame)
      {
        border = new Border();
        border.BorderThickness = new Thickness(0.5, 0d, 0.5, 0d);
        border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
        border.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
        Grid.SetRow(border, 2);
        Grid.SetColumn(border, 0);
        Grid.SetRowSpan(border, row + 1);
        table.Children.Add(border);
        border = new Border();
        border.BorderThickness = new Thickness(0.5, 0d, 0.5, 0d);
        border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
        border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
        border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
        Grid.SetRow(border, 2);
        Grid.SetColumn(border, 14);
        Grid.SetRowSpan(border, row + 1);
        table.Children.Add(border);
      }
      // frame is always created and always wraps the table; it gets a visible 1-unit outline only
      // when ShowFrame is set.
      frame = new Border();
      if (ShowFrame)
      {
        frame.BorderThickness = new Thickness(1d, 1d, 1d, 1d);
        frame.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
        frame.CornerRadius = new CornerRadius(BorderCornerRadius);
      }
      columnCount = 9;
      // The rule helpers run after every cell exists. They take the table by reference, with the
      // column count and the final row extent.
      AddVerticalRules(ref table, 4, row + 1, columnCount);
      AddRowRules(ref table, new int[] { 1, 2, 3 }, columnCount + 1, 3);
      AddRangeRowRules(ref table, 5, columnCount + 1, row);
      AddVerticalRulesAt(ref table, 3, new int[] { 17, 20, 23 }, 1);
      // The visual tree is table, then frame, then viewbox, then pageGrid, then Page; pageGrid
      // carries the margins and the scaled page size.
      frame.Child = table;
      viewbox.Child = frame;
      pageGrid.Children.Add(viewbox);
      Page.Children.Add(pageGrid);
      // The ayanamsa option saved at the start is restored here so that later calculations use the
      // caller's setting again.
      DallaRa.GlobalFunction.OptAyanamsaIndex = savedAyanamsa;
    }
  }
}

/*
 * Builds printable report sections from varshPhal results and localized resource strings, and adds
 * each finished element to Page. The three table builders share one layout: ComputeScale(width,
 * height) runs first, the smaller of ScaleX and ScaleY sizes every font, and a Grid is wrapped in
 * a Border, then in a Viewbox set to Stretch.Fill, then in an outer Grid placed by scaled left and
 * top margins. The two text builders take element 1 of the PrnSaham resource and fit it to the
 * box. One uses FitTextLines and a read-only TextBox; the other searches for a line spacing and
 * feeds a TextBlock. Shared fields such as the font sizes, HeaderTexts, LineSpacing, OverflowState
 * and EmptyLineCount are overwritten here, so each call leaves them as the next section finds
 * them.
 */
namespace Horoscope
{
  /// <summary>Interaction logic for LeoPrinting.xaml</summary>
  public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
  {
    /// <summary>
    /// Builds an eight-column table: column 0 holds row labels and columns 1-7 hold one column for
    /// each planet index 1-7. Rows 0-1 hold the title and row 2 the planet names. From row 3 come
    /// label rows from two resource lists, beside 12 rows of position names, three numeric strength
    /// rows and one net-position row. Only the title, header and label loops add RowDefinitions.
    /// The data rows therefore rely on the two label lists together having created rows 3 through
    /// 18.
    /// </summary>
    private void BuildVargaGrid(double left, double right, double top, double bottom, double width, double height)
    {
      double leftMargin = left;
      double rightMargin = right;
      double bottomMargin = bottom;
      BaseOffset = 0;
      ComputeScale(width, height);
      double scaledLeft = ScaleHorizontal(leftMargin);
      double scaledTop = ScaleVertical(top);
      // The smaller of the two scales drives every font, so text sized for one direction still
      // fits the other; for example ScaleX 1.2 and ScaleY 0.9 give 0.9.
      double scale = ScaleX;
      if (ScaleX > ScaleY)
        scale = ScaleY;
      // Each size is (base + Padding) * scale, truncated toward zero by the int cast; for example
      // base 10, Padding 2 and scale 0.9 give 10.8, stored as 10.
      SmallFontSize2 = (int) ((BaseSize + Padding) * scale);
      HeaderFontSize = (int) ((HeaderFontBase + Padding) * scale);
      LabelFontSize = (int) ((LabelBaseSize + Padding) * scale);
      TitleFontSize2 = (int) ((TitleBaseSize + Padding) * scale);
      CellFontSize = (int) ((ValueBaseSize + Padding) * scale);
      string cellText = "";
      System.Windows.Controls.Grid table = new System.Windows.Controls.Grid();
      table.Width = width * WidthScale;
      table.Height = height * HeightScale;
      System.Windows.Controls.ColumnDefinition column = new System.Windows.Controls.ColumnDefinition();
      // GridLength(double) is an absolute pixel width, so the label column is 55*ScaleX and each
      // of the seven planet columns is 45*ScaleX, 370*ScaleX in all before the Viewbox rescales
      // it.
      column.Width = new System.Windows.GridLength(55 * ScaleX);
      table.ColumnDefinitions.Add(column);
      column = new System.Windows.Controls.ColumnDefinition();
      column.Width = new System.Windows.GridLength(45 * ScaleX);
      table.ColumnDefinitions.Add(column);
      column = new System.Windows.Controls.ColumnDefinition();
      column.Width = new System.Windows.GridLength(45 * ScaleX);
      table.ColumnDefinitions.Add(column);
      column = new System.Windows.Controls.ColumnDefinition();
      column.Width = new System.Windows.GridLength(45 * ScaleX);
      table.ColumnDefinitions.Add(column);
      column = new System.Windows.Controls.ColumnDefinition();
      column.Width = new System.Windows.GridLength(45 * ScaleX);
      table.ColumnDefinitions.Add(column);
      column = new System.Windows.Controls.ColumnDefinition();
      column.Width = new System.Windows.GridLength(45 * ScaleX);
      table.ColumnDefinitions.Add(column);
      column = new System.Windows.Controls.ColumnDefinition();
      column.Width = new System.Windows.GridLength(45 * ScaleX);
      table.ColumnDefinitions.Add(column);
      column = new System.Windows.Controls.ColumnDefinition();
      column.Width = new System.Windows.GridLength(45 * ScaleX);
      table.ColumnDefinitions.Add(column);
      System.Windows.Controls.TextBlock cell;
      // Row starts at -1 and is incremented right after each RowDefinitions.Add, so it always
      // holds the index of the newest row; the first two adds leave it at 1.
      int row = -1;
      System.Windows.Controls.Grid outerGrid = new System.Windows.Controls.Grid();
      outerGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
      outerGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
      System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
      // Only the left and top margins go through the scale helpers; the right and bottom values
      // are applied as given.
      outerGrid.Margin = new System.Windows.Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
      outerGrid.Width = width * WidthScale;
      outerGrid.Height = height * HeightScale;
      outerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
      System.Windows.Controls.Grid.SetRow(viewbox, 0);
      System.Windows.Controls.Grid.SetColumn(viewbox, 0);
      viewbox.Width = width * WidthScale;
      viewbox.Height = height * HeightScale;
      viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      // Stretch.Fill makes the Viewbox resize the finished table to exactly width*WidthScale by
      // height*HeightScale, even if that changes its aspect ratio.
      viewbox.Stretch = System.Windows.Media.Stretch.Fill;
      table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
      row = row + 1;
      table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
      row = row + 1;
      cell = new System.Windows.Controls.TextBlock();
      cell.FontSize = TitleFontSize2;
      cell.FontFamily = Fonts.TextFamily06;
      cell.FontWeight = GetFontWeight(Fonts.TextStyle06);
      cell.FontStyle = GetFontStyle(Fonts.TextStyle06);
      cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
      cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
      System.Windows.Controls.Grid.SetRow(cell, 0);
      // The title spans rows 0-1 and all eight columns, so both of the first two RowDefinitions
      // serve it alone.
      System.Windows.Controls.Grid.SetRowSpan(cell, 2);
      System.Windows.Controls.Grid.SetColumn(cell, 0);
      System.Windows.Controls.Grid.SetColumnSpan(cell, 8);
      // Element 2 of the expanded PrnVHeadStr segments is the title text.
      cell.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnVHeadStr"), ref LanguageResources)[2];
      table.Children.Add(cell);
      // After this call vargaPositions is read as [0-11][0-6]: twelve rows, each with seven planet
      // entries.
      byte[][] vargaPositions = null;
      varshPhal.CallDwadasvargeeya(out vargaPositions);
      byte[] firstStrengths = null;
      byte[] secondStrengths = null;
      byte[] thirdStrengths = null;
      byte[] netPositions = null;
      // The three strength arrays and netPositions are read only at indexes 1-7 below, so element
      // 0 is never shown.
      varshPhal.CallShowVPAmsa(out firstStrengths, out secondStrengths, out thirdStrengths, out netPositions);
      HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnDwadasvargaStrShort"), ref LanguageResources);
      table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
      row = row + 1;
      byte index;
      byte planet;
      // Header row 2 puts PlanetNames2[1] through [7] into columns 1-7 and leaves column 0 empty
      // above the labels.
      for (index = 1; index <= 7; index++)
      {
        cell = new System.Windows.Controls.TextBlock();
        cell.FontSize = HeaderFontSize;
        cell.FontFamily = Fonts.TextFamily08;
        cell.FontWeight = GetFontWeight(Fonts.TextStyle08);
        cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
        cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
        System.Windows.Controls.Grid.SetRow(cell, row);
        System.Windows.Controls.Grid.SetColumn(cell, index);
        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
        cell.Text = PlanetNames2[index];
        table.Children.Add(cell);
      }
      // Each label gets its own new row, so this list fixes how many rows follow row 2; twelve
      // entries put the last label on row 14.
      for (index = 0; index < HeaderTexts.Length; index++)
      {
        table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
        row = row + 1;
        cell = new System.Windows.Controls.TextBlock();
        cell.FontSize = LabelFontSize;
        cell.FontFamily = Fonts.TextFamily03;
        cell.FontWeight = GetFontWeight(Fonts.TextStyle03);
        cell.FontStyle = GetFontStyle(Fonts.TextStyle03);
        cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
        System.Windows.Controls.Grid.SetRow(cell, row);
        System.Windows.Controls.Grid.SetColumn(cell, 0);
        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
        cell.Text = HeaderTexts[index];
        table.Children.Add(cell);
      }
      // HeaderTexts is reused for the second label list, which continues directly after the first
      // list's rows.
      HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAmsa&D12Bala"), ref LanguageResources);
      for (index = 0; index < HeaderTexts.Length; index++)
      {
        table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
        row = row + 1;
        cell = new System.Windows.Controls.TextBlock();
        cell.FontSize = LabelFontSize;
        cell.FontFamily = Fonts.TextFamily03;
        cell.FontWeight = GetFontWeight(Fonts.TextStyle03);
        cell.FontStyle = GetFontStyle(Fonts.TextStyle03);
        cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
        System.Windows.Controls.Grid.SetRow(cell, row);
        System.Windows.Controls.Grid.SetColumn(cell, 0);
        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
        cell.Text = HeaderTexts[index];
        table.Children.Add(cell);
      }
      string[] positionNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroVPPositionNm"), ref LanguageResources);
      // Row is rewound to 2 so the twelve data rows start on row 3, beside the first label,
      // whatever the label loops left in row.
      row = 2;
      // The outer loop runs over the 12 rows and the inner loop over the seven planets; planet p
      // goes into column p + 1, past the label column.
      for (index = 0; index < 12; index++)
      {
        row = row + 1;
        for (planet = 0; planet < 7; planet++)
        {
          cell = new System.Windows.Controls.TextBlock();
          cell.FontSize = SmallFontSize2;
          cell.FontFamily = Fonts.TextFamily05;
          cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
          cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
          cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
          System.Windows.Controls.Grid.SetRow(cell, row);
          System.Windows.Controls.Grid.SetColumn(cell, planet + 1);
          cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
          cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
          cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
          // The stored byte is an index into positionNames, so each value must be below that
          // list's length.
          cell.Text = positionNames[vargaPositions[index][planet]];
          table.Children.Add(cell);
        }
      }
      string[] netPositionNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroVPNetPositionNm"), ref LanguageResources);
      // After the twelve data rows row is 14, so the first strength row lands on 15, level with
      // the first entry of the second label list when the first list has twelve entries.
      row = row + 1;
      for (index = 1; index <= 7; index++)
      {
        // Byte.ToString prints a plain decimal number; for example a value of 7 appears as 7.
        cellText = firstStrengths[index].ToString();
        cell = new System.Windows.Controls.TextBlock();
        cell.FontSize = CellFontSize;
        cell.FontFamily = Fonts.TextFamily25;
        cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
        cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
        cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
        System.Windows.Controls.Grid.SetRow(cell, row);
        System.Windows.Controls.Grid.SetColumn(cell, index);
        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
        cell.Text = cellText;
        table.Children.Add(cell);
      }
      // The second strength row lands on row 16 and follows the same cell layout as the first.
      row = row + 1;
      for (index = 1; index <= 7; index++)
      {
        cellText = secondStrengths[index].ToString();
        cell = new System.Windows.Controls.TextBlock();
        cell.FontSize = CellFontSize;
        cell.FontFamily = Fonts.TextFamily25;
        cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
        cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
        cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
        System.Windows.Controls.Grid.SetRow(cell, row);
        System.Windows.Controls.Grid.SetColumn(cell, index);
        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
        cell.Text = cellText;
        table.Children.Add(cell);
      }
      // The third strength row lands on row 17.
      row = row + 1;
      for (index = 1; index <= 7; index++)
      {
        cellText = thirdStrengths[index].ToString();
        cell = new System.Windows.Controls.TextBlock();
        cell.FontSize = CellFontSize;
        cell.FontFamily = Fonts.TextFamily25;
        cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
        cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
        cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
        System.Windows.Controls.Grid.SetRow(cell, row);
        System.Windows.Controls.Grid.SetColumn(cell, index);
        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
        cell.Text = cellText;
        table.Children.Add(cell);
      }
      // The net-position row lands on row 18 and, like the varga rows, shows a name looked up by
      // index instead of a number.
      row = row + 1;
      for (index = 1; index <= 7; index++)
      {
        cell = new System.Windows.Controls.TextBlock();
        cell.FontSize = SmallFontSize2;
        cell.FontFamily = Fonts.TextFamily05;
        cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
        cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
        cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
        System.Windows.Controls.Grid.SetRow(cell, row);
        System.Windows.Controls.Grid.SetColumn(cell, index);
        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
        // Each netPositions entry indexes netPositionNames, so values must stay below that list's
        // length.
        cell.Text = netPositionNames[netPositions[index]];
        table.Children.Add(cell);
      }
      System.Windows.Controls.Border border = new System.Windows.Controls.Border();
      // Without BordersEnabled the Border stays bare and only wraps the table.
      if (BordersEnabled)
      {
        border.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
        border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
        border.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
      }
      // With row at 18, the vertical rule call covers rows 2 through 19 and uses column 7 as the
      // last column.
      int lastColumn = 7;
      AddVerticalRules(ref table, 2, row + 1, lastColumn);
      // Rows 1 and 2, the title's lower row and the planet header, are passed as the rows for the
      // single-row rule call.
      int[] ruleRows = new int[2];
      ruleRows[0] = 1;
      ruleRows[1] = 2;
      AddRowRules(ref table, ruleRows, lastColumn + 1, 2);
      // The range call then covers rows 3 through the final data row across all eight columns.
      AddRangeRowRules(ref table, 3, lastColumn + 1, row);
      // Nesting order: table inside border, border inside viewbox, viewbox inside outerGrid, and
      // only outerGrid is added to Page.
      border.Child = table;
      viewbox.Child = border;
      outerGrid.Children.Add(viewbox);
      Page.Children.Add(outerGrid);
    }

    /// <summary>
    /// Shows element 1 of the PrnSaham resource as justified, read-only, wrapped text in a TextBox.
    /// The box height is the one FitTextLines returns for the scaled width and height.
    /// </summary>
    private void BuildSahamText(double left, double right, double top, double bottom, double width, double height)
    {
      double leftMargin = left;
      double rightMargin = right;
      double bottomMargin = bottom;
      BaseOffset = 0;
      ComputeScale(width, height);
      double scaledLeft = ScaleHorizontal(leftMargin);
      double scaledTop = ScaleVertical(top);
      string fittedText;
      System.Windows.Controls.StackPanel panel = new System.Windows.Controls.StackPanel();
      panel.Orientation = System.Windows.Controls.Orientation.Vertical;
      panel.Margin = new System.Windows.Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
      // The height given to the fitting call is scaled by ScaleY, while the panel itself is sized
      // with HeightScale.
      double availableHeight = height * ScaleY;
      double scale = ScaleX;
      if (ScaleX > ScaleY)
        scale = ScaleY;
      panel.Width = width * WidthScale;
      panel.Height = height * HeightScale;
      SmallFontSize2 = (int) ((BaseSize + Padding) * scale);
      // The computed size is clamped: a result below 10 becomes 8, above 26 becomes 26, and 10-26
      // is kept; for example 9 gives 8, 18 stays 18 and 30 gives 26.
      if (SmallFontSize2 < 10)
        SmallFontSize2 = 8;
      else
        if (SmallFontSize2 > 26)
          SmallFontSize2 = 26;
      double spacing = ScaleY;
      // The spacing follows ScaleY but is held between 0.8 and 1.8. For example, 2.5 becomes 1.8 and
      // 0.5 becomes 0.8, while 0.6-2 passes through unchanged.
      if (spacing > 2)
        spacing = 1.8;
      else
        if (spacing < 0.6)
          spacing = 0.8;
      // Element 1 of the expanded PrnSaham segments is the body text; the other builders use
      // element 1 and element 0 of the same resource.
      string text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnSaham"), ref LanguageResources)[1];
      double textHeight = 0;
      // The same family, TextFamily11, is later set on the TextBox that shows the fitted text.
      PredictionFont = Fonts.TextFamily11;
      // FitTextLines returns the height used for the TextBox and hands back, in fittedText, the
      // text the box shows.
      textHeight = FitTextLines(width * ScaleX, availableHeight, text, spacing, out fittedText);
      System.Windows.Controls.StackPanel textPanel = new System.Windows.Controls.StackPanel();
      System.Windows.Controls.TextBox textBox = new System.Windows.Controls.TextBox();
      textBox.IsReadOnly = true;
      textBox.Width = panel.Width;
      textBox.Height = textHeight;
      textBox.TextWrapping = System.Windows.TextWrapping.Wrap;
      textBox.FontSize = SmallFontSize2;
      textBox.FontFamily = Fonts.TextFamily11;
      textBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
      textBox.VerticalAlignment = System.Windows.VerticalAlignment.Top;
      textBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
      textBox.Text = fittedText;
      textBox.TextAlignment = System.Windows.TextAlignment.Justify;
      // With a fixed height and the scroll bar disabled, text taller than the box is cut off
      // instead of scrolling.
      textBox.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled;
      textBox.BorderBrush = System.Windows.Media.Brushes.White;
      textPanel.Children.Add(textBox);
      panel.Children.Add(textPanel);
      Page.Children.Add(panel);
    }

    /// <summary>
    /// Lays out element 1 of PrnSaham line by line into PredictionBlock in two passes. The first
    /// pass searches for a LineSpacing at which every line fits, and the second rebuilds a fresh
    /// block at that spacing and places it on Page. SetupColumnLayout runs first;
    /// ContentPanel.Width, BlockHeight2 and ScaleX are read right after it.
    /// </summary>
    private void BuildPrintTextBlocks(double left, double right, double top, double bottom, double width, double height)
    {
      SetupColumnLayout(left, right, top, bottom, width, height);
      string text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnSaham"), ref LanguageResources)[1];
      PredictionFont = Fonts.TextFamily11;
      ResetMeasure();
      // The text is split only on CRLF, so a lone LF stays inside a line; StringSplitOptions.None
      // keeps empty lines, which the loops test.
      string[] lines = text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
      string line = "";
      string fittedLine = "";
      SectionStack = new System.Windows.Controls.StackPanel();
      PredictionBlock = new System.Windows.Controls.TextBlock();
      PredictionBlock.Height = BlockHeight2;
      PredictionBlock.Width = ContentPanel.Width;
      PredictionBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
      PredictionBlock.TextAlignment = System.Windows.TextAlignment.Justify;
      PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
      PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
      // Retried records that the spacing has been raised at least once; after that, any overflow
      // ends the search.
      int consumed = 0;
      double usedHeight = 0;
      bool retried = false;
      while (true)
      {
        int index = 0;
        while (index < lines.Length)
        {
          line = lines[index];
          // Empty lines are skipped while OverflowState is 0; once it is nonzero every line, empty
          // or not, is processed.
          if (OverflowState != 0 || lines[index] != "")
          {
            // In this pass the counter is raised for every processed line, not just empty ones.
            EmptyLineCount = EmptyLineCount + 1;
            // UsedHeight keeps only the value returned for the most recent line, and the outer
            // loop tests it once the whole text has been laid out.
            usedHeight = AppendFittedLine(width * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fittedLine, ref OverflowState, lines.Length);
            consumed = TextLayout.AppendLines(fittedLine, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
            // Consumed is how much of the line AppendLines placed. Anything left means the line did not
            // fit at the current spacing.
            line = line.Substring(consumed);
            if (line.Length > 0)
            {
              LineSpacing = LineSpacing - 1;
              // The search stops if the spacing has already been raised once or has fallen below
              // 1. It clamps the spacing to at least 1 and sets OverflowState to 100, which ends
              // the outer loop as well. For example: overflow at 22 drops it to 21; if 21 fits
              // with room to spare it rises to 22 again, and that second overflow stops the search
              // at 21.
              if (retried || LineSpacing < 1)
              {
                if (LineSpacing < 1)
                  LineSpacing = 1;
                OverflowState = 100;
                break;
              }
              // Setting index to 0 and continuing restarts the inner loop. PredictionBlock is not
              // renewed here, so text from failed tries builds up in it until the second pass
              // replaces it.
              index = 0;
              ResetMeasure();
              continue;
            }
          }
          index = index + 1;
        }
        // The search ends once the text fills the block to within 30 of BlockHeight2, or after an
        // overflow stop. For example, with BlockHeight2 500, a used height of 400 is below 470, so
        // the spacing rises by one and the text is laid out again; 480 ends the search.
        if (!(usedHeight < BlockHeight2 - 30) || OverflowState == 100)
          break;
        retried = true;
        LineSpacing = LineSpacing + 1;
        ResetMeasure();
      }
      // The second pass starts from a new SectionStack and PredictionBlock, so nothing appended
      // during the search reaches the page.
      ResetMeasure();
      SectionStack = new System.Windows.Controls.StackPanel();
      PredictionBlock = new System.Windows.Controls.TextBlock();
      PredictionBlock.Height = BlockHeight2;
      PredictionBlock.Width = ContentPanel.Width;
      PredictionBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
      PredictionBlock.TextAlignment = System.Windows.TextAlignment.Justify;
      PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
      PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
      for (int index = 0; index < lines.Length; index++)
      {
        line = lines[index];
        if (OverflowState != 0 || lines[index] != "")
        {
          // Empty lines reach here only when OverflowState is nonzero, for example 100 after an
          // overflow stop; they are counted and appended as empty text without fitting.
          if (line.Length == 0)
            EmptyLineCount = EmptyLineCount + 1;
          if (line.Length > 0)
            AppendFittedLine(width * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fittedLine, ref OverflowState, lines.Length);
          else
            fittedLine = "";
          // Every admitted line is appended with the LineSpacing found above, scaled by FontScale.
          consumed = TextLayout.AppendLines(fittedLine, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
          line = line.Substring(consumed);
        }
      }
      SectionStack.Children.Add(PredictionBlock);
      ContentPanel.Children.Add(SectionStack);
      Page.Children.Add(ContentPanel);
      // LineSpacing is set back to 22 after the section is placed. The search above starts from
      // whatever value the field holds on entry.
      LineSpacing = 22;
    }

    /// <summary>
    /// Takes element 0 of PrnSaham, keeps the text before the first '#', or the whole string if
    /// there is none, and passes it with the same bounds to AddStretchedTitle.
    /// </summary>
    private void BuildSahamSections(double left, double right, double top, double bottom, double width, double height)
    {
      string text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnSaham"), ref LanguageResources)[0];
      AddStretchedTitle(text.Split('#')[0], left, right, top, bottom, width, height);
    }

    /// <summary>
    /// Builds a five-column table with one header row and 25 saham rows. Each row shows name, sign
    /// name, degree within the sign, the planet name from RLord, and a date built from the saham
    /// time. The ColumnDefinitions have default star widths, so the five columns share the table
    /// width equally.
    /// </summary>
    private void BuildSahamTable(double left, double right, double top, double bottom, double width, double height)
    {
      double leftMargin = left;
      double rightMargin = right;
      double bottomMargin = bottom;
      BaseOffset = 0;
      ComputeScale(width, height);
      double scaledLeft = ScaleHorizontal(leftMargin);
      double scaledTop = ScaleVertical(top);
      double scale = ScaleX;
      if (ScaleX > ScaleY)
        scale = ScaleY;
      SmallFontSize2 = (int) ((BaseSize + Padding) * scale);
      HeaderFontSize = (int) ((HeaderFontBase + Padding) * scale);
      LabelFontSize = (int) ((LabelBaseSize + Padding) * scale);
      TitleFontSize2 = (int) ((TitleBaseSize + Padding) * scale);
      CellFontSize = (int) ((ValueBaseSize + Padding) * scale);
      string cellText = "";
      System.Windows.Controls.Grid table = new System.Windows.Controls.Grid();
      table.Width = width * WidthScale;
      table.Height = height * HeightScale;
      table.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
      table.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
      table.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
      table.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
      table.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
      System.Windows.Controls.TextBlock cell;
      int row = -1;
      System.Windows.Controls.Grid outerGrid = new System.Windows.Controls.Grid();
      outerGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
      outerGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
      System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
      outerGrid.Margin = new System.Windows.Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
      outerGrid.Width = width * WidthScale;
      outerGrid.Height = height * HeightScale;
      outerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
      System.Windows.Controls.Grid.SetRow(viewbox, 0);
      System.Windows.Controls.Grid.SetColumn(viewbox, 0);
      viewbox.Width = width * WidthScale;
      viewbox.Height = height * HeightScale;
      viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      viewbox.Stretch = System.Windows.Media.Stretch.Fill;
      short[] sahamSigns = null;
      double[] sahamLongitudes = null;
      double[] sahamTimes = null;
      double baseTime = 0;
      // The three arrays come back from varshPhal and are read at indexes 0-24 below, so each must
      // hold at least 25 entries.
      varshPhal.CallVarshSahams(out sahamSigns, out sahamLongitudes, out sahamTimes, out baseTime);
      CalculationHelpers formatter = new CalculationHelpers();
      HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lVarsheshwar1"), ref LanguageResources);
      Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tSaham"), ref LanguageResources);
      // The rows cover saham indexes firstSaham through sahamCount - 1, that is 0-24, which also
      // index sahamNames.
      int firstSaham = 0;
      int sahamCount = 25;
      int index = 0;
      table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
      row = row + 1;
      // Header text i goes into column i, so the tSaham list is expected to hold one entry for
      // each of the five columns.
      for (index = 0; index < Latitudes.Length; index++)
      {
        cell = new System.Windows.Controls.TextBlock();
        cell.FontSize = HeaderFontSize;
        cell.FontFamily = Fonts.TextFamily08;
        cell.FontWeight = GetFontWeight(Fonts.TextStyle08);
        cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
        cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
        System.Windows.Controls.Grid.SetRow(cell, row);
        System.Windows.Controls.Grid.SetColumn(cell, index);
        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
        cell.Text = Latitudes[index];
        table.Children.Add(cell);
      }
      // One date value is reused for every row; NumToDateType refills it before each DateToStr
      // call.
      DallaRa.DtType date = default(DallaRa.DtType);
      double degree;
      string[] sahamNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroSahamNm"), ref LanguageResources);
      for (index = firstSaham; index < sahamCount; index++)
      {
        table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
        row = row + 1;
        cell = new System.Windows.Controls.TextBlock();
        cell.FontSize = LabelFontSize;
        cell.FontFamily = Fonts.TextFamily03;
        cell.FontWeight = GetFontWeight(Fonts.TextStyle03);
        cell.FontStyle = GetFontStyle(Fonts.TextStyle03);
        cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
        System.Windows.Controls.Grid.SetRow(cell, row);
        System.Windows.Controls.Grid.SetColumn(cell, 0);
        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
        cell.Text = sahamNames[index];
        table.Children.Add(cell);
        cell = new System.Windows.Controls.TextBlock();
        cell.FontSize = SmallFontSize2;
        cell.FontFamily = Fonts.TextFamily05;
        cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
        cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
        cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
        System.Windows.Controls.Grid.SetRow(cell, row);
        System.Windows.Controls.Grid.SetColumn(cell, 1);
        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
        // The sign value indexes RasiNames directly, but at 546 the same value is passed to RLord
        // plus one.
        cell.Text = RasiNames[sahamSigns[index]];
        table.Children.Add(cell);
        // The longitude is reduced to its place within a 30-degree sign before formatting; for
        // example 75.5 gives 15.5.
        degree = CalculationHelpers.FloorRemainder(sahamLongitudes[index], 30);
        formatter.FormatDegreeMinuteSecond(degree, out cellText);
        cell = new System.Windows.Controls.TextBlock();
        cell.FontSize = CellFontSize;
        cell.FontFamily = Fonts.TextFamily25;
        cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
        cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
        cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
        System.Windows.Controls.Grid.SetRow(cell, row);
        System.Windows.Controls.Grid.SetColumn(cell, 2);
        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
        cell.Text = cellText;
        table.Children.Add(cell);
        cell = new System.Windows.Controls.TextBlock();
        cell.FontSize = SmallFontSize2;
        cell.FontFamily = Fonts.TextFamily05;
        cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
        cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
        cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
        System.Windows.Controls.Grid.SetRow(cell, row);
        System.Windows.Controls.Grid.SetColumn(cell, 3);
        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
        cell.Text = PlanetNames[DallaRa.Astronomy.RLord((byte) (sahamSigns[index] + 1))];
        table.Children.Add(cell);
        // Each saham time is an offset added to baseTime before conversion; for example 2.5 and a
        // base of 1000 give 1002.5.
        date.NumToDateType(sahamTimes[index] + baseTime);
        cellText = date.DateToStr();
        cell = new System.Windows.Controls.TextBlock();
        cell.FontSize = CellFontSize;
        cell.FontFamily = Fonts.TextFamily25;
        cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
        cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
        cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
        System.Windows.Controls.Grid.SetRow(cell, row);
        System.Windows.Controls.Grid.SetColumn(cell, 4);
        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
        cell.Text = cellText;
        table.Children.Add(cell);
      }
      System.Windows.Controls.Border border = new System.Windows.Controls.Border();
      if (BordersEnabled)
      {
        border.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
        border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
        border.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
      }
      // With 25 saham rows the last row index is 25; lastColumn 4 marks the fifth and last column.
      int lastColumn = 4;
      AddVerticalRules(ref table, 0, row + 1, lastColumn);
      // A new int[1] holds only 0, so the header row alone is passed to the single-row rule call.
      int[] ruleRows = new int[1];
      AddRowRules(ref table, ruleRows, lastColumn + 1, 1);
      // The range call covers rows 1 through 25, the saham rows, across all five columns.
      AddRangeRowRules(ref table, 1, lastColumn + 1, row);
      border.Child = table;
      viewbox.Child = border;
      outerGrid.Children.Add(viewbox);
      // Only the outer grid joins Page; the table reaches it through the border and the
      // Stretch.Fill viewbox, as in the varga table.
      Page.Children.Add(outerGrid);
    }
  }
}

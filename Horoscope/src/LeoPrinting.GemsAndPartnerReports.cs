/*
 * Lays out printable report pages inside the LeoPrinting control. BuildGemsGrid builds a scaled
 * three-column table of stone names and day texts, wraps it in a Viewbox inside a holder placed by
 * margins, and adds it to Page. The prediction, numerology and reading reports share one pattern.
 * Each records CurrentKey and stops early when TryPrintEditedPrediction returns true. It then
 * points the global ActiveSet at MaleSet and then FemaleSet, lets a DallaRa generator leave text
 * in the global gPredictionText, splits that text on CRLF and feeds each line through
 * AppendFittedLine, TextLayout.AppendLines and FinishPageAndStart into the shared PredictionBlock.
 * OverflowState and EmptyLineCount carry pagination state across these calls, the finished
 * PredictionBlock is nested into SectionStack, ContentPanel and Page, and BuildPlanetInHouseReport
 * prints only a centered title line.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
  public sealed partial class LeoPrinting : UserControl
  {
    #region Class Methods

    /// <summary>
    /// Builds the gems page: a name banner, up to three rows of stone name plus weekdays in columns
    /// 1 and 2, then any further stones in columns 1 and 2 under a second label. The grid is
    /// wrapped in a Viewbox so it scales to the holder size.
    /// </summary>
    private void BuildGemsGrid(double px, double py, double ph, double ps, double pZ, double pX)
    {
      // The six arguments map as follows: px and ph become the scaled left and top margins of the
      // holder, py and ps are used unscaled as its right and bottom margins, and pZ and pX are the
      // base width and height passed to ComputeScale and multiplied by WidthScale and HeightScale.
      double left = px;
      double right = py;
      double bottom = ps;
      BaseOffset = 0;
      ComputeScale(pZ, pX);
      double x = ScaleHorizontal(left);
      double y = ScaleVertical(ph);
      double scale = ScaleX;
      // Font scale is capped at ScaleY, so a large ScaleX cannot push text sizes past that
      // limit.
      if (ScaleX > ScaleY)
        scale = ScaleY;
      // Each size adds Padding to a base size, multiplies by the capped scale and truncates to
      // int. For example, base 10, Padding 2 and scale 1.25 give (int)15.0 = 15, and scale 1.3
      // gives (int)15.6, which is still 15.
      SmallFontSize2 = (int)((BaseSize + Padding) * scale);
      HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
      LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
      TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
      CellFontSize = (int)((TitleBaseSize + Padding) * scale);
      // Chart types other than 0 and 11 get cell text three base points smaller. With
      // TitleBaseSize 14, Padding 0 and scale 1.5, that is (int)16.5 = 16 instead of 21.
      if (ChartType != 0 && ChartType != 11)
        CellFontSize = (int)((TitleBaseSize - 3 + Padding) * scale);
      new CalculationHelpers();
      // Latitudes holds ten strings: slot 0 takes the first segment of the GemsOptNm resource, and
      // slots 1 to 9 take planet names from the dasha result below.
      Latitudes = new string[10];
      Grid table = new Grid();
      Latitudes[0] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("GemsOptNm"), ref LanguageResources)[0];
      // HeaderTexts supplies the labels for the first three rows, and StoneNames is indexed by
      // byte 0 of each gem entry.
      HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lFavourableGems"), ref LanguageResources);
      StoneNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavStoneNm"), ref LanguageResources);
      table.Width = pZ * WidthScale;
      table.Height = pX * HeightScale;
      string days;
      ColumnDefinition column = new ColumnDefinition();
      // Three fixed-width columns, in the ratio 100 : 80 : 220, scaled by ScaleX. Cells
      // spanning four columns refer past the last defined column.
      column.Width = new GridLength(100 * ScaleX);
      table.ColumnDefinitions.Add(column);
      column = new ColumnDefinition();
      column.Width = new GridLength(80 * ScaleX);
      table.ColumnDefinitions.Add(column);
      column = new ColumnDefinition();
      column.Width = new GridLength(220 * ScaleX);
      table.ColumnDefinitions.Add(column);
      TextBlock cell;
      // row starts at -1 and is raised right after each RowDefinition is added, so it always holds
      // the index of the last row; after the next two lines it is 0.
      int row = -1;
      table.RowDefinitions.Add(new RowDefinition());
      row++;
      // The holder is a one-cell grid placed on the page by its margins, and the Viewbox fills its
      // only cell.
      Grid holder = new Grid();
      holder.RowDefinitions.Add(new RowDefinition());
      holder.ColumnDefinitions.Add(new ColumnDefinition());
      Viewbox box = new Viewbox();
      box.Stretch = Stretch.Uniform;
      holder.Margin = new Thickness(x, y, right, bottom);
      holder.Width = pZ * WidthScale;
      holder.Height = pX * HeightScale;
      holder.HorizontalAlignment = HorizontalAlignment.Stretch;
      Grid.SetRow(box, 0);
      Grid.SetColumn(box, 0);
      box.HorizontalAlignment = HorizontalAlignment.Left;
      // This Fill replaces the Uniform set above, so the box stretches the table to the holder's
      // width and height independently.
      box.Stretch = Stretch.Fill;
      DashaData = new DallaRa.Dashas();
      double[] dashaData = null;
      int dashaCount = 0;
      // The dasha array is read from element 21 in steps of two, so planets 1 to 9 take elements
      // 21, 23 and so on up to 37. Each value is truncated to int and used as an index into
      // PlanetNames.
      int index = 21;
      DashaData.CallDashaCalc(0, 0, 1, 0, ref dashaData, ref dashaCount);
      for (int planet = 1; planet <= 9; planet++)
      {
        Latitudes[planet] = PlanetNames[(int)dashaData[index]];
        index += 2;
      }
      DallaRa.Remedies remedies = new DallaRa.Remedies();
      byte[][] gems = null;
      // DashaGems fills gems by ref and returns a count. In each entry, byte 0 indexes StoneNames
      // and bytes 1 to 3 index akrs, with 0 marking an empty day slot.
      int gemCount = remedies.DashaGems(ref gems);
      // Row 1 is added before the name cell is placed. The cell sits at row - 1 = 0 with a row
      // span of 2, so it covers rows 0 and 1 as a banner across the columns.
      table.RowDefinitions.Add(new RowDefinition());
      row++;
      cell = new TextBlock();
      cell.FontSize = CellFontSize;
      cell.FontFamily = Fonts.TextFamily25;
      cell.FontWeight = GetFontWeight(Fonts.TextStyle06);
      cell.FontStyle = GetFontStyle(Fonts.TextStyle06);
      Grid.SetRow(cell, row - 1);
      Grid.SetRowSpan(cell, 2);
      Grid.SetColumn(cell, 0);
      Grid.SetColumnSpan(cell, 4);
      cell.HorizontalAlignment = HorizontalAlignment.Center;
      cell.VerticalAlignment = VerticalAlignment.Center;
      cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
      cell.Text = DallaRa.GlobalFunction.ActiveSet.Name;
      table.Children.Add(cell);
      // Entries 0 to 2 each get their own row: a HeaderTexts label in column 0, the stone name in
      // column 1 and its day list in column 2.
      for (index = 0; index < 3; index++)
      {
        if (index < 3)
        {
          table.RowDefinitions.Add(new RowDefinition());
          row++;
          cell = new TextBlock();
          cell.FontSize = LabelFontSize;
          cell.FontFamily = Fonts.TextFamily03;
          cell.FontWeight = GetFontWeight(Fonts.TextStyle03);
          cell.FontStyle = GetFontStyle(Fonts.TextStyle03);
          Grid.SetRow(cell, row);
          Grid.SetColumn(cell, 0);
          cell.HorizontalAlignment = HorizontalAlignment.Left;
          cell.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
          cell.VerticalAlignment = VerticalAlignment.Center;
          cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
          cell.Text = HeaderTexts[index];
          table.Children.Add(cell);
        }
        // The label row is added before this check. An entry whose stone byte is 8 therefore
        // leaves a row holding only its label and ends the loop, so no later entry among the first
        // three is shown.
        if (gems[index][0] == 8)
          break;
        cell = new TextBlock();
        cell.FontSize = SmallFontSize2;
        cell.FontFamily = Fonts.TextFamily05;
        cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
        cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
        Grid.SetRow(cell, row);
        Grid.SetColumn(cell, 1);
        cell.HorizontalAlignment = HorizontalAlignment.Left;
        cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
        cell.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
        cell.VerticalAlignment = VerticalAlignment.Center;
        cell.Text = StoneNames[gems[index][0]];
        table.Children.Add(cell);
        // Days are joined from bytes 1 to 3, skipping zeros, with each one followed by
        // separatorText and a space; the last two characters are then dropped. With a
        // one-character separator "," and day texts A and B, this gives "A, B, " and then "A, B".
        days = string.Empty;
        for (byte item = 1; item <= 3; item++)
        {
          if (gems[index][item] > 0)
          {
            days += akrs[gems[index][item]];
            days = days + separatorText + " ";
          }
        }
        // The length check keeps Substring from failing when no day was added and days is still
        // empty.
        if (days.Length >= 2)
          days = days.Substring(0, days.Length - 2);
        cell = new TextBlock();
        cell.FontSize = SmallFontSize2;
        cell.FontFamily = Fonts.TextFamily05;
        cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
        cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
        Grid.SetRow(cell, row);
        Grid.SetColumn(cell, 2);
        cell.HorizontalAlignment = HorizontalAlignment.Left;
        cell.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
        cell.VerticalAlignment = VerticalAlignment.Center;
        cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
        cell.Text = days;
        table.Children.Add(cell);
      }
      // Entries after the first three are listed only when gemCount exceeds 2. They appear under a
      // second label made from segment 1 of the lFavourabllepoints2 resource plus Colon.
      if (gemCount > 2)
      {
        table.RowDefinitions.Add(new RowDefinition());
        row++;
        cell = new TextBlock();
        cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
        cell.FontSize = LabelFontSize;
        cell.FontFamily = Fonts.TextFamily03;
        cell.FontWeight = GetFontWeight(Fonts.TextStyle03);
        cell.FontStyle = GetFontStyle(Fonts.TextStyle03);
        Grid.SetRow(cell, row);
        Grid.SetColumn(cell, 0);
        cell.HorizontalAlignment = HorizontalAlignment.Left;
        cell.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lFavourabllepoints2"), ref LanguageResources)[1] + Colon;
        table.Children.Add(cell);
        // Runs from entry 3 through entry gemCount inclusive. Entry 3 shares the label's row and
        // each later entry adds its own row, so with gemCount = 5, entries 3, 4 and 5 take three
        // consecutive rows.
        for (index = 3; index <= gemCount; index++)
        {
          if (index > 3)
          {
            table.RowDefinitions.Add(new RowDefinition());
            row++;
          }
          cell = new TextBlock();
          cell.FontSize = SmallFontSize2;
          cell.FontFamily = Fonts.TextFamily05;
          cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
          cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
          Grid.SetRow(cell, row);
          Grid.SetColumn(cell, 1);
          Grid.SetColumnSpan(cell, 1);
          cell.HorizontalAlignment = HorizontalAlignment.Left;
          cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
          cell.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
          cell.VerticalAlignment = VerticalAlignment.Center;
          cell.Text = StoneNames[gems[index][0]];
          table.Children.Add(cell);
          days = string.Empty;
          for (byte item = 1; item <= 3; item++)
          {
            if (gems[index][item] > 0)
            {
              days += akrs[gems[index][item]];
              days = days + separatorText + " ";
            }
          }
          if (days.Length >= 2)
            days = days.Substring(0, days.Length - 2);
          cell = new TextBlock();
          cell.FontSize = SmallFontSize2;
          cell.FontFamily = Fonts.TextFamily05;
          cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
          cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
          Grid.SetRow(cell, row);
          Grid.SetColumn(cell, 2);
          cell.HorizontalAlignment = HorizontalAlignment.Left;
          cell.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
          cell.VerticalAlignment = VerticalAlignment.Center;
          cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
          cell.Text = days;
          table.Children.Add(cell);
        }
      }
      // With borders on, the table goes inside a rounded Border and the rule helpers run first.
      // row + 1 is the row count because row is the last index, and firstRow is 2. Without
      // borders, the bare table goes straight into the Viewbox.
      if (BordersEnabled)
      {
        Border border = new Border();
        border.BorderThickness = new Thickness(1, 1, 1, 1);
        border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
        border.CornerRadius = new CornerRadius(BorderRadius);
        int firstRow = 2;
        AddVerticalRules(ref table, 2, row + 1, firstRow);
        int[] ruleRows = new int[] { 1 };
        AddRowRules(ref table, ruleRows, firstRow + 1, 1);
        AddRangeRowRules(ref table, 2, firstRow + 1, row);
        border.Child = table;
        box.Child = border;
      }
      else
        box.Child = table;
      // Nothing is returned: the only output is the holder appended to Page.
      holder.Children.Add(box);
      Page.Children.Add(holder);
    }

    /// <summary>
    /// Prints a reading in three parts into one justified PredictionBlock. First comes a heading
    /// from GetReadingKaalSarp(ChartType, false, 3), then the main text from mode 0, then, for
    /// MaleSet and FemaleSet, a name heading followed by the text from mode 1. Each generator call
    /// leaves its result in the global gPredictionText, which is read right after the call.
    /// </summary>
    private void BuildPredictionReport(double left, double right, double top, double bottom, double width, double height)
    {
      // CurrentKey is recorded once in RenderedKeys before any output. When
      // TryPrintEditedPrediction returns true, the method stops, so none of the generated text is
      // laid out.
      if (!RenderedKeys.Contains(CurrentKey))
        RenderedKeys.Add(CurrentKey);
      if (TryPrintEditedPrediction(left, right, top, bottom, width, height))
        return;
      SetupColumnLayout(left, right, top, bottom, width, height);
      int consumed = 0;
      DallaRa.Prediction prediction = new DallaRa.Prediction();
      ResetMeasure();
      string fontTag;
      TextBlock spacer = new TextBlock();
      string[] lines = null;
      SectionStack = new StackPanel();
      PredictionBlock = new TextBlock();
      // Height is left unset here, unlike the numerology and reading reports, which fix it to
      // BlockHeight2.
      PredictionBlock.Width = ContentPanel.Width;
      PredictionBlock.TextWrapping = TextWrapping.Wrap;
      PredictionBlock.TextAlignment = TextAlignment.Justify;
      PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
      PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
      prediction.GetReadingKaalSarp(ChartType, false, 3);
      // Every trailing CRLF is stripped so that no blank lines follow the heading. A text made
      // only of CRLFs becomes empty, and then the heading and spacer are skipped.
      while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
      string line, fitted;
      ThemePalette theme = GlobalState.LoadFontSchemeWithCount();
      // PredictionFontFamily 1 or 2 picks a family from the freshly loaded theme; any other value
      // keeps whatever PredictionFont already holds.
      if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
        PredictionFont = theme.TextFamily11;
      else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
        PredictionFont = theme.TextFamily16;
      if (DallaRa.GlobalFunction.gPredictionText != "")
      {
        AddHeading(DallaRa.GlobalFunction.gPredictionText, width * ScaleX, left, top, width, height);
        EmptyLineCount++;
        fitted = "";
        // The spacer is an empty 6-point run whose line height is half of LineSpacing, both scaled
        // by FontScale, which gives a half-line gap. EmptyLineCount was raised just before to
        // count it.
        spacer = new TextBlock();
        spacer.FontSize = 6 * FontScale;
        spacer.Text = fitted;
        spacer.LineHeight = LineSpacing * FontScale / 2;
        spacer.Width = ContentPanel.Width;
        PredictionBlock.Inlines.Add(spacer);
      }
      prediction.GetReadingKaalSarp(ChartType, true, 0);
      // Only one trailing CRLF is removed here, using if rather than while, so any further blank
      // lines at the end stay as empty entries after the split.
      if (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
        DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
      string[] separators = new string[] { "\r\n" };
      // StringSplitOptions.None keeps empty entries, so a blank line between paragraphs becomes
      // its own entry.
      lines = DallaRa.GlobalFunction.gPredictionText.Split(separators, StringSplitOptions.None);
      for (int l = 0; l < lines.Length; l++)
      {
        line = lines[l];
        // An empty entry is skipped while OverflowState is 0. Once OverflowState is non-zero,
        // empty entries are laid out too and counted in EmptyLineCount.
        if (OverflowState != 0 || !(lines[l] == ""))
        {
          if (lines[l].Contains("<Bold>"))
          {
            line = lines[l].Replace("<Bold>", "");
            // The tag name lies between "<Font><" and the first "/>". For
            // "<Font><F1/>Title</Font></Bold>", the start is 0 + 7 = 7 and the length is 9 - 0 - 7
            // = 2, giving "F1". Removing the markers and "<F1/>" then leaves "Title".
            fontTag = line.Substring(line.IndexOf("<Font><") + 7, line.IndexOf("/>") - line.IndexOf("<Font><") - 7);
            line = line.Replace("</Bold>", "").Replace("<Font>", "").Replace("</Font>", "").Replace("<" + fontTag + "/>", "").Trim();
            // Heading lines are added as a separate block and do not go through the page-fitting
            // loop below.
            AddHeadingBlock(line, width * ScaleX, Fonts.TextFamily04, left, top, width, height);
          }
          else
          {
            if (line.Length == 0)
              EmptyLineCount++;
            // Each pass fits as much of the line as the current page holds. AppendLines returns how many
            // characters it placed, and the rest carries over to a fresh page. An empty line still
            // makes one pass, which adds an empty run.
            do
            {
              if (line.Length > 0)
                AppendFittedLine(width * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fitted, ref OverflowState, lines.Length);
              else
                fitted = "";
              consumed = TextLayout.AppendLines(fitted, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
              line = line.Substring(consumed);
              // A fully placed line ends the pass unless OverflowState is 100 and more lines
              // follow. In that case FinishPageAndStart still runs once, so the next line begins
              // on a fresh page.
              if (line.Length <= 0 && (OverflowState != 100 || l >= lines.Length - 1))
                break;
              FinishPageAndStart(left, 0, top, 0, width, height);
            }
            while (line.Length > 0);
          }
        }
      }
      EmptyLineCount++;
      fitted = "";
      spacer = new TextBlock();
      spacer.FontSize = 6 * FontScale;
      spacer.Text = fitted;
      spacer.LineHeight = LineSpacing * FontScale / 2;
      spacer.Width = ContentPanel.Width;
      PredictionBlock.Inlines.Add(spacer);
      // Each set is active only long enough to read its Name and generate its text. ActiveSet is
      // set to null right after GetReadingKaalSarp, so code after that point must not read
      // ActiveSet.Name.
      for (int set = 0; set < 2; set++)
      {
        if (set == 0)
        {
          DallaRa.GlobalFunction.ActiveSet = null;
          DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
        }
        else
        {
          DallaRa.GlobalFunction.ActiveSet = null;
          DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
        }
        line = DallaRa.GlobalFunction.ActiveSet.Name;
        AddCenteredSection(line, width * ScaleX, Fonts.TextFamily25, left, top, width, height);
        prediction.GetReadingKaalSarp(ChartType, true, 1);
        DallaRa.GlobalFunction.ActiveSet = null;
        if (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
          DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
        lines = DallaRa.GlobalFunction.gPredictionText.Split(separators, StringSplitOptions.None);
        for (int m = 0; m < lines.Length; m++)
        {
          line = lines[m];
          if (OverflowState != 0 || !(lines[m] == ""))
          {
            if (lines[m].Contains("<Bold>"))
            {
              line = lines[m].Replace("<Bold>", "");
              fontTag = line.Substring(line.IndexOf("<Font><") + 7, line.IndexOf("/>") - line.IndexOf("<Font><") - 7);
              line = line.Replace("</Bold>", "").Replace("<Font>", "").Replace("</Font>", "").Replace("<" + fontTag + "/>", "").Trim();
              AddHeadingBlock(line, width * ScaleX, Fonts.TextFamily04, left, top, width, height);
            }
            else
            {
              if (line.Length == 0)
                EmptyLineCount++;
              do
              {
                if (line.Length > 0)
                  AppendFittedLine(width * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fitted, ref OverflowState, lines.Length);
                else
                  fitted = "";
                consumed = TextLayout.AppendLines(fitted, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                line = line.Substring(consumed);
                if (line.Length <= 0 && (OverflowState != 100 || m >= lines.Length - 1))
                  break;
                FinishPageAndStart(left, 0, top, 0, width, height);
              }
              while (line.Length > 0);
            }
          }
        }
        EmptyLineCount++;
        fitted = "";
        spacer = new TextBlock();
        spacer.FontSize = 6 * FontScale;
        spacer.Text = fitted;
        spacer.LineHeight = LineSpacing * FontScale / 2;
        spacer.Width = ContentPanel.Width;
        PredictionBlock.Inlines.Add(spacer);
      }
      // By now the block holds every run; it is nested into SectionStack, then ContentPanel, then
      // Page.
      SectionStack.Children.Add(PredictionBlock);
      ContentPanel.Children.Add(SectionStack);
      Page.Children.Add(ContentPanel);
    }

    /// <summary>
    /// Prints numerology text for MaleSet and FemaleSet for kinds 0 and 2; kind 1 selects each set
    /// but adds no heading or text. Sections come in the order kind 0 male, kind 0 female, kind 2
    /// male, kind 2 female, each as a name heading plus the generated text.
    /// </summary>
    private void BuildNumerologyReport(double left, double right, double top, double bottom, double width, double height)
    {
      if (!RenderedKeys.Contains(CurrentKey))
        RenderedKeys.Add(CurrentKey);
      if (TryPrintEditedPrediction(left, right, top, bottom, width, height))
        return;
      SetupColumnLayout(left, right, top, bottom, width, height);
      int consumed = 0;
      DallaRa.Numerology numerology = new DallaRa.Numerology();
      ResetMeasure();
      string[] lines = null;
      SectionStack = new StackPanel();
      PredictionBlock = new TextBlock();
      PredictionBlock.Height = BlockHeight2;
      PredictionBlock.Width = ContentPanel.Width;
      PredictionBlock.TextWrapping = TextWrapping.Wrap;
      PredictionBlock.TextAlignment = TextAlignment.Justify;
      PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
      PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
      string line, fitted;
      string[] separators = new string[] { "\r\n" };
      for (byte kind = 0; kind < 3; kind++)
      {
        for (int set = 0; set < 2; set++)
        {
          if (set == 0)
          {
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
          }
          else
          {
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
          }
          line = DallaRa.GlobalFunction.ActiveSet.Name;
          // Kind 1 is skipped here, so CallNumerologyPrediction only ever receives kind 0 or 2.
          if (kind != 1)
          {
            AddSectionHeading(line, width * ScaleX, Fonts.TextFamily25, left, top, width, height);
            numerology.CallNumerologyPrediction(kind, ChartType);
            // The heading has already taken the set's name, so clearing ActiveSet after generation
            // does not affect it.
            DallaRa.GlobalFunction.ActiveSet = null;
            ThemePalette theme = GlobalState.LoadFontSchemeWithCount();
            if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
              PredictionFont = theme.TextFamily11;
            else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
              PredictionFont = theme.TextFamily16;
            while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
              DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
            lines = DallaRa.GlobalFunction.gPredictionText.Split(separators, StringSplitOptions.None);
            for (int l = 0; l < lines.Length; l++)
            {
              line = lines[l];
              // There is no <Bold> heading branch here, unlike BuildPredictionReport: every kept
              // entry goes straight through the page-fitting loop.
              if (OverflowState != 0 || !(lines[l] == ""))
              {
                if (line.Length == 0)
                  EmptyLineCount++;
                do
                {
                  if (line.Length > 0)
                    AppendFittedLine(width * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fitted, ref OverflowState, lines.Length);
                  else
                    fitted = "";
                  consumed = TextLayout.AppendLines(fitted, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                  line = line.Substring(consumed);
                  // This is the same break rule as in the prediction report: OverflowState 100
                  // forces a page break after a fully placed line unless it is the last one.
                  if (line.Length <= 0 && (OverflowState != 100 || l >= lines.Length - 1))
                    break;
                  FinishPageAndStart(left, 0, top, 0, width, height);
                }
                while (line.Length > 0);
              }
            }
          }
        }
      }
      SectionStack.Children.Add(PredictionBlock);
      ContentPanel.Children.Add(SectionStack);
      Page.Children.Add(ContentPanel);
    }

    /// <summary>
    /// Prints GetReading(1, 0, ChartType) text once for MaleSet and once for FemaleSet. Each
    /// appears under the set's name and is followed by a half-line spacer.
    /// </summary>
    private void BuildReadingReport(double left, double right, double top, double bottom, double width, double height)
    {
      if (!RenderedKeys.Contains(CurrentKey))
        RenderedKeys.Add(CurrentKey);
      if (TryPrintEditedPrediction(left, right, top, bottom, width, height))
        return;
      SetupColumnLayout(left, right, top, bottom, width, height);
      DallaRa.Prediction prediction = new DallaRa.Prediction();
      string line, fitted;
      string[] lines = null;
      SectionStack = new StackPanel();
      PredictionBlock = new TextBlock();
      PredictionBlock.Height = BlockHeight2;
      PredictionBlock.Width = ContentPanel.Width;
      PredictionBlock.TextWrapping = TextWrapping.Wrap;
      PredictionBlock.TextAlignment = TextAlignment.Justify;
      PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
      PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
      TextBlock spacer = new TextBlock();
      int consumed = 0;
      ResetMeasure();
      string[] separators = new string[] { "\r\n" };
      for (int set = 0; set < 2; set++)
      {
        if (set == 0)
        {
          DallaRa.GlobalFunction.ActiveSet = null;
          DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.MaleSet;
        }
        else
        {
          DallaRa.GlobalFunction.ActiveSet = null;
          DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.FemaleSet;
        }
        prediction.GetReading(1, 0, ChartType);
        while (DallaRa.GlobalFunction.gPredictionText.EndsWith("\r\n"))
          DallaRa.GlobalFunction.gPredictionText = DallaRa.GlobalFunction.gPredictionText.Substring(0, DallaRa.GlobalFunction.gPredictionText.Length - 2);
        // The name is read before ActiveSet is set to null on the next line; swapping the two
        // lines would make ActiveSet.Name throw NullReferenceException.
        line = DallaRa.GlobalFunction.ActiveSet.Name;
        DallaRa.GlobalFunction.ActiveSet = null;
        ThemePalette theme = GlobalState.LoadFontSchemeWithCount();
        if (DallaRa.GlobalFunction.PredictionFontFamily == 1)
          PredictionFont = theme.TextFamily11;
        else if (DallaRa.GlobalFunction.PredictionFontFamily == 2)
          PredictionFont = theme.TextFamily16;
        lines = DallaRa.GlobalFunction.gPredictionText.Split(separators, StringSplitOptions.None);
        // The heading is added after the split but before any line is laid out, so it always sits
        // above its set's text.
        AddSectionHeading(line, width * ScaleX, Fonts.TextFamily25, left, top, width, height);
        for (int l = 0; l < lines.Length; l++)
        {
          line = lines[l];
          if (OverflowState != 0 || !(lines[l] == ""))
          {
            if (line.Length == 0)
              EmptyLineCount++;
            do
            {
              if (line.Length > 0)
                AppendFittedLine(width * ScaleX, BlockHeight2, line + "\r\n", LineSpacing2, out fitted, ref OverflowState, lines.Length);
              else
                fitted = "";
              consumed = TextLayout.AppendLines(fitted, line, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
              line = line.Substring(consumed);
              // A fully placed line breaks out unless OverflowState is 100 and lines remain, in
              // which case a new page is started before the next line.
              if (line.Length <= 0 && (OverflowState != 100 || l >= lines.Length - 1))
                break;
              FinishPageAndStart(left, 0, top, 0, width, height);
            }
            while (line.Length > 0);
          }
        }
        EmptyLineCount++;
        fitted = "";
        spacer = new TextBlock();
        spacer.FontSize = 6 * FontScale;
        spacer.Text = fitted;
        spacer.LineHeight = LineSpacing * FontScale / 2;
        spacer.Width = ContentPanel.Width;
        PredictionBlock.Inlines.Add(spacer);
      }
      SectionStack.Children.Add(PredictionBlock);
      ContentPanel.Children.Add(SectionStack);
      Page.Children.Add(ContentPanel);
    }

    /// <summary>
    /// Prints only a centered title for the Planet_in_House_Reading table: header 0 joined to
    /// header MonthOffset2 + 1 by Separator.
    /// </summary>
    private void BuildPlanetInHouseReport(double left, double right, double top, double bottom, double width, double height)
    {
      string tableName = "Planet_in_House_Reading";
      string title = DallaRa.GlobalFunction.GetTable_Header(tableName, ChartType, 0);
      // The subtitle index is MonthOffset2 + 1 cast to byte, so MonthOffset2 = 0 selects header 1,
      // the entry after the title's header 0.
      string subtitle = DallaRa.GlobalFunction.GetTable_Header(tableName, ChartType, (byte)(MonthOffset2 + 1));
      ThemePalette theme = GlobalState.LoadFontSchemeWithCount();
      // The current resource manager is loaded and its strings read before the title is assembled
      // and drawn; SelectResourceByLanguage runs only after drawing.
      LanguageResources = GlobalState.GetCurrentResourceManager();
      LoadResourceStrings();
      // Title "T", subtitle "S" and Separator "-" give "T - S".
      title = title + " " + Separator + " " + subtitle;
      AddCenteredText(theme.TextFamily09, title, left, right, top, bottom, width, height);
      SelectResourceByLanguage();
    }

    #endregion
  }
}

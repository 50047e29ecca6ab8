/*
 * Builds the printed Bhava Bala table and the Bhava Bala and Ashtakvarga bar graphs as WPF
 * elements and adds them to Page. Each render method clears BaseOffset, calls ComputeScale with
 * its target width and height, and turns its left and top margins into page offsets with
 * ScaleHorizontal and ScaleVertical. It then sets font sizes from the resulting scale factors.
 * Those sizes go into shared fields such as SmallFontSize2 and CellFontSize, so each render call
 * overwrites what the previous one set. Data is read from DallaRa.GlobalFunction.ActiveSet, and
 * each non-title method, unless it returns early on IsDisabled, adds one container grid to Page.
 * The two title-only methods use segment 0 of a template string whose later segments title the
 * individual graphs.
 */
namespace Horoscope
{
  using System.Resources;

  using System.Media;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Media;
  using System.Windows.Controls.Primitives;
  using System.Windows.Documents;
  using System.Windows.Media.Animation;

  using System.Windows.Threading;
  using DallaRa;

  public sealed partial class LeoPrinting : UserControl
  {
    #region BhavaBala
    /// <summary>
    /// Draws a 13-column grid with a title spanning rows 0 and 1, twelve sign abbreviations in row
    /// 2, and six labelled rows (3 to 8) of values from ActiveSet.Bhava. The grid is placed in a
    /// Viewbox inside a margin-positioned container, and a rounded border and rule lines are added
    /// when BordersEnabled is set.
    /// </summary>
    void RenderBhavaBalaTable(double left, double right, double top, double bottom, double width, double height)
    {
      double marginLeft = left;
      double marginRight = right;
      double marginBottom = bottom;
      // BaseOffset is a shared field, and zeroing it keeps a value left by an earlier render call
      // from carrying into this layout.
      BaseOffset = 0;
      // ComputeScale must run before ScaleHorizontal and ScaleVertical. The offsets and the ScaleX, ScaleY, WidthScale and HeightScale
      // factors read below are used only after this call.
      ComputeScale(width, height);
      // Only the left and top margins are scaled; the right and bottom margins go into the
      // container's Thickness unchanged.
      double offsetLeft = ScaleHorizontal(marginLeft);
      double offsetTop = ScaleVertical(top);
      double scale = ScaleX;
      // The smaller of ScaleX and ScaleY is used so the fonts fit in both directions. Using the larger
      // one would let text overflow the cells on the tighter axis.
      if (ScaleX > ScaleY)
      {
        scale = ScaleY;
      }

      // The int cast truncates rather than rounds. For example, if BaseSize + Padding is 10 and
      // the scale is 0.85, the product 8.5 becomes a font size of 8.
      SmallFontSize2 = (int)((BaseSize + Padding) * scale);
      HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
      LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
      TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
      CellFontSize = (int)((ValueBaseSize + Padding) * scale);


      // The table and its container are both sized width * WidthScale by height * HeightScale, so
      // the Viewbox starts with content already at the target size.
      System.Windows.Controls.Grid table = new Grid();
      table.Width = width * WidthScale;
      table.Height = height * HeightScale;

      System.Windows.Controls.ColumnDefinition columnDef = new ColumnDefinition();
      // Column 0 holds the component labels and is four times as wide as each value column. The
      // total is 160 + 12 * 40 = 640 units, times ScaleX.
      columnDef.Width = new System.Windows.GridLength(160 * ScaleX);
      table.ColumnDefinitions.Add(columnDef);
      columnDef = new ColumnDefinition();
      columnDef.Width = new System.Windows.GridLength(40 * ScaleX);
      table.ColumnDefinitions.Add(columnDef);
      columnDef = new ColumnDefinition();
      columnDef.Width = new System.Windows.GridLength(40 * ScaleX);
      table.ColumnDefinitions.Add(columnDef);
      columnDef = new ColumnDefinition();
      columnDef.Width = new System.Windows.GridLength(40 * ScaleX);
      table.ColumnDefinitions.Add(columnDef);
      columnDef = new ColumnDefinition();
      columnDef.Width = new System.Windows.GridLength(40 * ScaleX);
      table.ColumnDefinitions.Add(columnDef);
      columnDef = new ColumnDefinition();
      columnDef.Width = new System.Windows.GridLength(40 * ScaleX);
      table.ColumnDefinitions.Add(columnDef);
      columnDef = new ColumnDefinition();
      columnDef.Width = new System.Windows.GridLength(40 * ScaleX);
      table.ColumnDefinitions.Add(columnDef);
      columnDef = new ColumnDefinition();
      columnDef.Width = new System.Windows.GridLength(40 * ScaleX);
      table.ColumnDefinitions.Add(columnDef);
      columnDef = new ColumnDefinition();
      columnDef.Width = new System.Windows.GridLength(40 * ScaleX);
      table.ColumnDefinitions.Add(columnDef);
      columnDef = new ColumnDefinition();
      columnDef.Width = new System.Windows.GridLength(40 * ScaleX);
      table.ColumnDefinitions.Add(columnDef);
      columnDef = new ColumnDefinition();
      columnDef.Width = new System.Windows.GridLength(40 * ScaleX);
      table.ColumnDefinitions.Add(columnDef);
      columnDef = new ColumnDefinition();
      columnDef.Width = new System.Windows.GridLength(40 * ScaleX);
      table.ColumnDefinitions.Add(columnDef);
      columnDef = new ColumnDefinition();
      columnDef.Width = new System.Windows.GridLength(40 * ScaleX);
      table.ColumnDefinitions.Add(columnDef);
      // Each row is added with "add definition, then row++", and row starts at -1, so after each
      // step row is the index of the row just added.
      TextBlock text;
      int row = -1;

      // Row 0 holds no element of its own; the title added later spans it together with row 1.
      table.RowDefinitions.Add(new RowDefinition());
      row++;
      System.Windows.Controls.StackPanel panel = new StackPanel();
      panel.Orientation = Orientation.Vertical;
      panel.HorizontalAlignment = HorizontalAlignment.Center;

      System.Windows.Controls.Grid container = new System.Windows.Controls.Grid();

      container.RowDefinitions.Add(new RowDefinition());
      container.ColumnDefinitions.Add(new ColumnDefinition());
      System.Windows.Controls.Viewbox box = new System.Windows.Controls.Viewbox();
      container.Margin = new System.Windows.Thickness(offsetLeft, offsetTop, marginRight, marginBottom);
      container.Width = width * WidthScale;
      container.Height = height * HeightScale;
      container.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
      System.Windows.Controls.Grid.SetRow(box, 0);
      System.Windows.Controls.Grid.SetColumn(box, 0);
      box.HorizontalAlignment = HorizontalAlignment.Left;
      // Stretch.Fill lets the table's proportions change to fill the container exactly, instead of
      // keeping its aspect ratio as Uniform would.
      box.Stretch = Stretch.Fill;

      // Latitudes supplies the six row labels read at index 0 to 5 below. The resource must expand
      // to at least six segments, or the label loop throws an index exception.
      Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBhavaBalaStr"), ref LanguageResources);

      DallaRa.Astronomy astronomy = new DallaRa.Astronomy();
      // The Bhava Bala calculation is called before ActiveSet.Bhava is read in the value loop
      // further down.
      astronomy.CallBhavaBalaCalc();

      table.RowDefinitions.Add(new RowDefinition());
      row++;
      text = new System.Windows.Controls.TextBlock();
      text.FontSize = TitleFontSize2;
      text.FontFamily = Fonts.TextFamily06;
      text.FontWeight = GetFontWeight(Fonts.TextStyle06);
      text.FontStyle = GetFontStyle(Fonts.TextStyle06);
      text.HorizontalAlignment = HorizontalAlignment.Center;
      text.VerticalAlignment = VerticalAlignment.Center;
      text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

      // Here row is 1, so the title starts at row 0 and spans rows 0 and 1 across all 13 columns,
      // centred in that block.
      Grid.SetRow(text, row - 1);
      Grid.SetRowSpan(text, 2);
      Grid.SetColumn(text, 0);
      Grid.SetColumnSpan(text, 13);
      // Segment 2 of the expanded ShadbalOptNm resource supplies the title, so that resource needs
      // at least three segments.
      text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("ShadbalOptNm"), ref LanguageResources)[2];
      table.Children.Add(text);

      table.RowDefinitions.Add(new RowDefinition());
      row++;

      int column;
      // The header row is row 2. Sign abbreviations go into columns 1 to 12, which leaves column 0
      // empty above the labels, and SignAbbreviations needs at least twelve entries.
      for (column = 0; column < 12; column++)
      {
        text = new System.Windows.Controls.TextBlock();
        text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
        text.FontSize = CellFontSize;
        text.FontFamily = Fonts.TextFamily25;
        text.FontWeight = GetFontWeight(Fonts.TextStyle08);
        text.FontStyle = GetFontStyle(Fonts.TextStyle08);
        Grid.SetRow(text, row);
        Grid.SetColumn(text, column + 1);
        text.HorizontalAlignment = HorizontalAlignment.Right;
        text.VerticalAlignment = VerticalAlignment.Center;
        text.Margin = new Thickness(0, 0, BorderPadRight, 0);
        text.Text = SignAbbreviations[column];
        table.Children.Add(text);
      }

      // The loop variable here counts label rows, not columns. Six iterations add rows 3 to 8 and
      // write one label per row into column 0.
      for (column = 0; column < 6; column++)
      {
        table.RowDefinitions.Add(new RowDefinition());
        row++;
        text = new System.Windows.Controls.TextBlock();
        text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
        text.FontSize = LabelFontSize;
        text.FontFamily = Fonts.TextFamily03;
        text.FontWeight = GetFontWeight(Fonts.TextStyle03);
        text.FontStyle = GetFontStyle(Fonts.TextStyle03);
        Grid.SetRow(text, row);
        Grid.SetColumn(text, 0);
        text.HorizontalAlignment = HorizontalAlignment.Left;
        text.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
        text.VerticalAlignment = VerticalAlignment.Center;
        text.Text = Latitudes[column];
        table.Children.Add(text);
      }

      // The label loop left row at 8, so it is set back to 2 here; the first increment then puts
      // component 0 in row 3, beside its label. Without this reset, the value rows would be set
      // beyond the nine rows the table has.
      row = 2;
      for (byte component = 0; component < 6; component++)
      {
        row++;
        for (column = 0; column < 12; column++)
        {
          text = new System.Windows.Controls.TextBlock();
          text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
          text.FontSize = CellFontSize;
          text.FontFamily = Fonts.TextFamily25;
          text.FontWeight = GetFontWeight(Fonts.TextStyle05);
          text.FontStyle = GetFontStyle(Fonts.TextStyle05);
          Grid.SetRow(text, row);
          Grid.SetColumn(text, column + 1);
          text.HorizontalAlignment = HorizontalAlignment.Right;
          text.VerticalAlignment = VerticalAlignment.Center;
          text.Margin = new Thickness(0, 0, BorderPadRight, 0);
          // Component 4 is shown with one decimal (3.46 prints as 3.5), and every other component
          // is rounded to a whole number (123.6 prints as 124). Both formats use the current
          // culture's decimal separator.
          if (component == 4)
            text.Text = string.Format("{0:F1}", DallaRa.GlobalFunction.ActiveSet.Bhava[component][column]);
          else
            text.Text = string.Format("{0:F0}", DallaRa.GlobalFunction.ActiveSet.Bhava[component][column]);

          table.Children.Add(text);
        }
      }

      // When BordersEnabled is set, the table gets a rounded border and rule lines. The rules are added to
      // the grid before the grid goes into the frame.
      if (BordersEnabled)
      {
        System.Windows.Controls.Border frame = new System.Windows.Controls.Border();
        frame.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
        frame.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
        frame.CornerRadius = new System.Windows.CornerRadius(BorderRadius);

        // After the loops row is 8, so row + 1 is 9, the table's row count. lastColumn + 1 is 13,
        // its column count. Rows 1 and 2 are passed as a list and rows 3 up to row as a range.
        int lastColumn = 12;
        AddVerticalRules(ref table, 2, row + 1, lastColumn);
        int[] ruleRows = { 1, 2 };
        AddRowRules(ref table, ruleRows, lastColumn + 1, 2);

        AddRangeRowRules(ref table, 3, lastColumn + 1, row);
        // The rules are already in the table's children when it is wrapped in the border, and the
        // Viewbox then scales border and table together.
        frame.Child = table;
        box.Child = frame;
      }
      else
        box.Child = table;

      container.Children.Add(box);
      // The finished container is appended to Page; nothing earlier in the method adds to Page.
      Page.Children.Add(container);
    }

    /// <summary>
    /// Adds only the section heading, taken from segment 0 of PrnBhavabalaGraphStr. The
    /// per-component bar graphs use segments 1 onward of the same string.
    /// </summary>
    void RenderBhavaBalaGraph(double left, double right, double top, double bottom, double width, double height)
    {
      AddStretchedTitle(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBhavabalaGraphStr"), ref LanguageResources)[0], left, right, top, bottom, width, height);
    }

    /// <summary>
    /// Draws one bar graph for the Bhava component chosen by index. It uses ActiveSet.Bhava[index]
    /// as the values and segment index + 1 of PrnBhavabalaGraphStr as the title, so index 0 to 5
    /// maps to title segments 1 to 6. Any other index falls to the default axis range but must
    /// still be a valid index into Bhava and titles.
    /// </summary>
    void RenderBhavaBalaBarGraph(int index, double left, double right, double top, double bottom, double width, double height)
    {
      double marginLeft = left;
      double marginRight = right;
      double marginBottom = bottom;

      // The check comes before ComputeScale and BaseOffset, so a disabled print leaves the layout state
      // unchanged.
      if (IsDisabled)
        return;

      BaseOffset = 0;
      ComputeScale(width, height);

      double offsetLeft = ScaleHorizontal(marginLeft);
      double offsetTop = ScaleVertical(top);

      // Unlike the table, the graphs scale fonts by the larger of WidthScale and HeightScale.
      double scale = WidthScale;
      if (HeightScale > WidthScale)
      {
        scale = HeightScale;
      }

      // Only SmallFontSize2 is recalculated here, and the other shared font sizes keep whatever
      // the last render set.
      SmallFontSize2 = (int)((BaseSize + Padding) * scale);

      // layout has a title row and a graph row that fills the remaining height, placed in the
      // container's single cell.
      System.Windows.Controls.Grid layout = new Grid();

      System.Windows.Controls.RowDefinition titleRow = new System.Windows.Controls.RowDefinition();
      // The title row is the title font size plus 5, so a 12-point title gives a 17-unit row.
      titleRow.Height = new System.Windows.GridLength(SmallFontSize2 + 5);
      layout.RowDefinitions.Add(titleRow);
      layout.RowDefinitions.Add(new RowDefinition());
      layout.ColumnDefinitions.Add(new ColumnDefinition());
      System.Windows.Controls.StackPanel panel = new StackPanel();

      System.Windows.Controls.Grid container = new System.Windows.Controls.Grid();
      container.RowDefinitions.Add(new RowDefinition());
      container.ColumnDefinitions.Add(new ColumnDefinition());

      new System.Windows.Controls.Viewbox();

      container.Margin = new System.Windows.Thickness(offsetLeft, offsetTop, marginRight, marginBottom);
      container.Width = (width * WidthScale);
      container.Height = (height * HeightScale);
      container.HorizontalAlignment = HorizontalAlignment.Left;
      System.Windows.Controls.Grid.SetRow(layout, 0);
      System.Windows.Controls.Grid.SetColumn(layout, 0);

      System.Windows.Controls.Viewbox box = new System.Windows.Controls.Viewbox();

      panel = new StackPanel();

      string[] titles;
      titles = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBhavabalaGraphStr"), ref LanguageResources);

      System.Windows.Controls.TextBlock title = new System.Windows.Controls.TextBlock();
      title.FontSize = SmallFontSize2;
      title.FontFamily = Fonts.TextFamily11;
      title.FontWeight = FontWeights.Bold;
      title.HorizontalAlignment = HorizontalAlignment.Center;
      title.VerticalAlignment = VerticalAlignment.Center;
      title.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
      title.Margin = new Thickness(15, 0, 0, 0);
      // Segment index + 1 is taken, so segment 0 stays reserved for the heading drawn by
      // RenderBhavaBalaGraph.
      title.Text = titles[index + 1].ToString();
      panel.Children.Add(title);
      // The title keeps its proportions with Uniform, while the graph box below uses Fill and
      // stretches to the full cell.
      box.Stretch = System.Windows.Media.Stretch.Uniform;
      System.Windows.Controls.Grid.SetRow(box, 0);
      System.Windows.Controls.Grid.SetColumn(box, 0);
      box.Child = panel;
      layout.Children.Add(box);


      panel = new StackPanel();
      DallaRa.Astronomy astronomy = new DallaRa.Astronomy();
      // The calculation runs before ActiveSet.Bhava[index] is passed to the graph at
      // SetMonthlyValues.
      astronomy.CallBhavaBalaCalc();

      LeoBarPrintGraph graph = new LeoBarPrintGraph();
      box = new System.Windows.Controls.Viewbox();
      System.Windows.Controls.Grid.SetRow(box, 1);
      System.Windows.Controls.Grid.SetColumn(box, 0);
      box.Stretch = System.Windows.Media.Stretch.Fill;

      // All configuration on the graph, including values, axis range and label row height, is set
      // before ShowMonthlyValues, which receives the sizes.
      graph.SetSchemaName(FontSchemeName);
      graph.SetPackageType(1);
      graph.SetCultureId(ChartType);
      graph.SetChartCultureId(TransitFlag);
      graph.SetGraphCategory(2);
      graph.SetChartType(6);
      graph.SetDisplayMode(1);
      graph.SetMonthlyValues(DallaRa.GlobalFunction.ActiveSet.Bhava[index]);
      // This pins the first row of the graph's labelGrid to 10 units, so labelGrid must already
      // have at least one row definition or the indexer throws.
      graph.labelGrid.RowDefinitions[0].Height = new GridLength(10);
      // Each component gets a fixed axis. Index 0 runs 0 to 600 in ten steps of 60; index 1 runs 0
      // to 60 in six steps of 10; index 3 runs 0 to 720 in six steps of 120; index 4 runs 0 to 12
      // in six steps of 2; index 5 runs 0 to 150 in fifteen steps of 10.
      switch (index)
      {
        case 0:
          graph.SetStartValue(0);
          graph.SetEndValue(600);
          graph.SetStepValue(60);
          break;
        case 1:
          graph.SetStartValue(0);
          graph.SetEndValue(60);
          graph.SetStepValue(10);
          break;
        case 2:
          // Index 2 is the only range that includes negatives: -120 to 120 in steps of 30, which
          // gives eight intervals around zero.
          graph.SetStartValue(-120);
          graph.SetEndValue(120);
          graph.SetStepValue(30);
          break;
        case 3:
          graph.SetStartValue(0);
          graph.SetEndValue(720);
          graph.SetStepValue(120);
          break;
        case 4:
          graph.SetStartValue(0);
          graph.SetEndValue(12);
          graph.SetStepValue(2);
          break;
        case 5:
          graph.SetStartValue(0);
          graph.SetEndValue(150);
          graph.SetStepValue(10);
          break;
        default:
          graph.SetStartValue(0);
          graph.SetEndValue(600);
          graph.SetStepValue(60);
          break;
      }

      // The size passed is the scaled area plus one title font size on each axis, then the Fill
      // Viewbox fits the graph back into its row. For example, a width of 200 at WidthScale 1.5
      // with a 12-point font gives 312.
      graph.ShowMonthlyValues((width * WidthScale) + SmallFontSize2, (height * HeightScale) + SmallFontSize2, SmallFontSize2 + 2);
      panel.Children.Add(graph);
      box.Child = panel;

      layout.Children.Add(box);


      container.Children.Add(layout);

      Page.Children.Add(container);
    }

    /// <summary>
    /// Draws a single bar graph of thirteen values taken from ActiveSet.Trikona row 8, titled with
    /// segment 3 of PrnAshtakvargaGraphStr, using a fixed 0 to 20 axis.
    /// </summary>
    void RenderTrikonaGraph(double left, double right, double top, double bottom, double width, double height)
    {
      double marginLeft = left;
      double marginRight = right;
      double marginBottom = bottom;
      if (IsDisabled)
        return;
      BaseOffset = 0;
      ComputeScale(width, height);

      double offsetLeft = ScaleHorizontal(marginLeft);
      double offsetTop = ScaleVertical(top);

      double scale = WidthScale;
      if (HeightScale > WidthScale)
        scale = HeightScale;

      // Unlike the table, CellFontSize here comes from the larger of the two scales, and it sizes
      // the value labels passed to ShowRasiValues.
      SmallFontSize2 = (int)((BaseSize + Padding) * scale);
      CellFontSize = (int)((ValueBaseSize + Padding) * scale);

      System.Windows.Controls.Grid layout = new Grid();

      System.Windows.Controls.RowDefinition titleRow = new System.Windows.Controls.RowDefinition();
      titleRow.Height = new GridLength(SmallFontSize2 + 5);
      layout.RowDefinitions.Add(titleRow);
      layout.RowDefinitions.Add(new RowDefinition());
      layout.ColumnDefinitions.Add(new ColumnDefinition());
      System.Windows.Controls.StackPanel panel = new StackPanel();

      System.Windows.Controls.Grid container = new System.Windows.Controls.Grid();
      container.RowDefinitions.Add(new RowDefinition());
      container.ColumnDefinitions.Add(new ColumnDefinition());

      new System.Windows.Controls.Viewbox();

      container.Margin = new System.Windows.Thickness(offsetLeft, offsetTop, marginRight, marginBottom);
      container.Width = (width * WidthScale);
      container.Height = (height * HeightScale);
      container.HorizontalAlignment = HorizontalAlignment.Left;
      System.Windows.Controls.Grid.SetRow(layout, 0);
      System.Windows.Controls.Grid.SetColumn(layout, 0);

      System.Windows.Controls.Viewbox box = new System.Windows.Controls.Viewbox();

      panel = new StackPanel();

      System.Windows.Controls.TextBlock title = new System.Windows.Controls.TextBlock();
      title.FontSize = SmallFontSize2;
      title.FontFamily = Fonts.TextFamily11;
      title.FontWeight = FontWeights.Bold;
      title.HorizontalAlignment = HorizontalAlignment.Center;
      title.VerticalAlignment = VerticalAlignment.Center;
      title.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
      title.Margin = new Thickness(15, 0, 0, 0);
      // Segment 3 is the Trikona title, and segments 4 and 5 title the Ekadhipatya and Shodya
      // graphs.
      title.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAshtakvargaGraphStr"), ref LanguageResources)[3];
      panel.Children.Add(title);
      box.Stretch = System.Windows.Media.Stretch.Uniform;
      System.Windows.Controls.Grid.SetRow(box, 0);
      System.Windows.Controls.Grid.SetColumn(box, 0);
      box.Child = panel;
      layout.Children.Add(box);

      panel = new StackPanel();

      byte[] firstValues;
      byte[] secondValues;
      DallaRa.Astronomy astronomy = new DallaRa.Astronomy();
      // The Ashtakvarga calculation is called before ActiveSet.Trikona is read below.
      astronomy.CallAshtakVargaCalc(out firstValues, out secondValues);

      LeoBarPrintGraph graph = new LeoBarPrintGraph();
      box = new System.Windows.Controls.Viewbox();
      System.Windows.Controls.Grid.SetRow(box, 1);
      System.Windows.Controls.Grid.SetColumn(box, 0);
      box.Stretch = System.Windows.Media.Stretch.Fill;

      graph.SetSchemaName(FontSchemeName);
      graph.SetPackageType(1);
      graph.SetCultureId(ChartType);
      graph.SetChartCultureId(TransitFlag);
      graph.SetGraphCategory(2);
      graph.SetChartType(6);
      graph.SetDisplayMode(1);
      graph.labelGrid.RowDefinitions[0].Height = new GridLength(10);
      // The loop bound is inclusive, sign <= 12, so it fills all 13 slots of this array, indices 0
      // to 12, and Trikona must have at least 13 columns in row 8.
      graph.SetRasiValues(new int[13]);
      for (int sign = 0; sign <= 12; sign++)
        graph.GetRasiValues()[sign] = DallaRa.GlobalFunction.ActiveSet.Trikona[8, sign];
      // The axis runs 0 to 20 in steps of 2, ten intervals, and is the same for the Ekadhipatya
      // graph.
      graph.SetStartValue(0);
      graph.SetEndValue(20);
      graph.SetStepValue(2);

      // ShowRasiValues takes a fourth size, the value-label font (CellFontSize + 2), in addition
      // to the padded area and title font used by the monthly graph.
      graph.ShowRasiValues((width * WidthScale) + SmallFontSize2, (height * HeightScale) + SmallFontSize2, SmallFontSize2 + 2, CellFontSize + 2);
      panel.Children.Add(graph);
      box.Child = panel;
      layout.Children.Add(box);

      container.Children.Add(layout);

      Page.Children.Add(container);
    }


    /// <summary>
    /// Matches RenderTrikonaGraph except that the title is segment 4 and the values come from row 8
    /// of ActiveSet.Ekadhipatya.
    /// </summary>
    void RenderEkadhipatyaGraph(double left, double right, double top, double bottom, double width, double height)
    {
      double marginLeft = left;
      double marginRight = right;
      double marginBottom = bottom;
      if (IsDisabled)
        return;
      BaseOffset = 0;
      ComputeScale(width, height);

      double offsetLeft = ScaleHorizontal(marginLeft);
      double offsetTop = ScaleVertical(top);

      double scale = WidthScale;
      if (HeightScale > WidthScale)
        scale = HeightScale;

      SmallFontSize2 = (int)((BaseSize + Padding) * scale);
      CellFontSize = (int)((ValueBaseSize + Padding) * scale);

      System.Windows.Controls.Grid layout = new Grid();

      System.Windows.Controls.RowDefinition titleRow = new System.Windows.Controls.RowDefinition();
      titleRow.Height = new GridLength(SmallFontSize2 + 5);
      layout.RowDefinitions.Add(titleRow);
      layout.RowDefinitions.Add(new RowDefinition());
      layout.ColumnDefinitions.Add(new ColumnDefinition());
      System.Windows.Controls.StackPanel panel = new StackPanel();

      System.Windows.Controls.Grid container = new System.Windows.Controls.Grid();
      container.RowDefinitions.Add(new RowDefinition());
      container.ColumnDefinitions.Add(new ColumnDefinition());

      new System.Windows.Controls.Viewbox();

      container.Margin = new System.Windows.Thickness(offsetLeft, offsetTop, marginRight, marginBottom);
      container.Width = (width * WidthScale);
      container.Height = (height * HeightScale);
      container.HorizontalAlignment = HorizontalAlignment.Left;
      System.Windows.Controls.Grid.SetRow(layout, 0);
      System.Windows.Controls.Grid.SetColumn(layout, 0);

      System.Windows.Controls.Viewbox box = new System.Windows.Controls.Viewbox();

      panel = new StackPanel();

      System.Windows.Controls.TextBlock title = new System.Windows.Controls.TextBlock();
      title.FontSize = SmallFontSize2;
      title.FontFamily = Fonts.TextFamily11;
      title.FontWeight = FontWeights.Bold;
      title.HorizontalAlignment = HorizontalAlignment.Center;
      title.VerticalAlignment = VerticalAlignment.Center;
      title.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
      title.Margin = new Thickness(15, 0, 0, 0);
      title.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAshtakvargaGraphStr"), ref LanguageResources)[4];
      panel.Children.Add(title);
      box.Stretch = System.Windows.Media.Stretch.Uniform;
      System.Windows.Controls.Grid.SetRow(box, 0);
      System.Windows.Controls.Grid.SetColumn(box, 0);
      box.Child = panel;
      layout.Children.Add(box);

      panel = new StackPanel();

      byte[] firstValues;
      byte[] secondValues;
      DallaRa.Astronomy astronomy = new DallaRa.Astronomy();
      // Runs the same Ashtakvarga calculation as the Trikona graph before ActiveSet.Ekadhipatya is
      // read.
      astronomy.CallAshtakVargaCalc(out firstValues, out secondValues);

      LeoBarPrintGraph graph = new LeoBarPrintGraph();
      box = new System.Windows.Controls.Viewbox();
      System.Windows.Controls.Grid.SetRow(box, 1);
      System.Windows.Controls.Grid.SetColumn(box, 0);
      box.Stretch = System.Windows.Media.Stretch.Fill;

      graph.SetSchemaName(FontSchemeName);
      graph.SetPackageType(1);
      graph.SetCultureId(ChartType);
      graph.SetChartCultureId(TransitFlag);
      graph.SetGraphCategory(2);
      graph.SetChartType(6);
      graph.SetDisplayMode(1);
      graph.labelGrid.RowDefinitions[0].Height = new GridLength(10);
      graph.SetRasiValues(new int[13]);
      for (int sign = 0; sign <= 12; sign++)
        graph.GetRasiValues()[sign] = DallaRa.GlobalFunction.ActiveSet.Ekadhipatya[8, sign];
      graph.SetStartValue(0);
      graph.SetEndValue(20);
      graph.SetStepValue(2);

      graph.ShowRasiValues((width * WidthScale) + SmallFontSize2, (height * HeightScale) + SmallFontSize2, SmallFontSize2 + 2, CellFontSize + 2);
      panel.Children.Add(graph);
      box.Child = panel;
      layout.Children.Add(box);

      container.Children.Add(layout);

      Page.Children.Add(container);
    }

    /// <summary>
    /// Draws a three-series planet graph from the RASHIPINDA, GRAHAPINDA and SHODYAPINDA sets of
    /// ActiveSet, titled with segment 5 of PrnAshtakvargaGraphStr. Its legend lines come from
    /// tAstakvargaShodya.
    /// </summary>
    void RenderShodyaGraph(double left, double right, double top, double bottom, double width, double height)
    {
      double marginLeft = left;
      double marginRight = right;
      double marginBottom = bottom;
      if (IsDisabled)
        return;
      BaseOffset = 0;
      ComputeScale(width, height);

      double offsetLeft = ScaleHorizontal(marginLeft);
      double offsetTop = ScaleVertical(top);

      double scale = WidthScale;
      if (HeightScale > WidthScale)
        scale = HeightScale;
      SmallFontSize2 = (int)((BaseSize + Padding) * scale);

      System.Windows.Controls.Grid layout = new Grid();

      System.Windows.Controls.RowDefinition titleRow = new System.Windows.Controls.RowDefinition();

      titleRow.Height = new GridLength(SmallFontSize2 + 5);
      layout.RowDefinitions.Add(titleRow);
      layout.RowDefinitions.Add(new RowDefinition());
      layout.ColumnDefinitions.Add(new ColumnDefinition());
      System.Windows.Controls.StackPanel panel = new StackPanel();

      System.Windows.Controls.Grid container = new System.Windows.Controls.Grid();
      container.RowDefinitions.Add(new RowDefinition());
      container.ColumnDefinitions.Add(new ColumnDefinition());

      new System.Windows.Controls.Viewbox();

      container.Margin = new System.Windows.Thickness(offsetLeft, offsetTop, marginRight, marginBottom);
      container.Width = (width * WidthScale);
      container.Height = (height * HeightScale);
      container.HorizontalAlignment = HorizontalAlignment.Left;
      System.Windows.Controls.Grid.SetRow(layout, 0);
      System.Windows.Controls.Grid.SetColumn(layout, 0);

      System.Windows.Controls.Viewbox box = new System.Windows.Controls.Viewbox();

      panel = new StackPanel();

      System.Windows.Controls.TextBlock title = new System.Windows.Controls.TextBlock();
      title.FontSize = SmallFontSize2;
      title.FontFamily = Fonts.TextFamily11;
      title.FontWeight = FontWeights.Bold;
      title.HorizontalAlignment = HorizontalAlignment.Center;
      title.VerticalAlignment = VerticalAlignment.Center;
      title.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
      title.Margin = new Thickness(15, 0, 0, 0);
      title.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAshtakvargaGraphStr"), ref LanguageResources)[5];
      panel.Children.Add(title);
      box.Stretch = System.Windows.Media.Stretch.Uniform;
      System.Windows.Controls.Grid.SetRow(box, 0);
      System.Windows.Controls.Grid.SetColumn(box, 0);
      box.Child = panel;
      layout.Children.Add(box);

      // headings supplies the three legend lines at index 0 to 2, so tAstakvargaShodya must expand
      // to at least three segments.
      string[] headings = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAstakvargaShodya"), ref LanguageResources);

      panel = new StackPanel();

      LeoBarPrintGraph graph = new LeoBarPrintGraph();
      box = new System.Windows.Controls.Viewbox();
      System.Windows.Controls.Grid.SetRow(box, 1);
      System.Windows.Controls.Grid.SetColumn(box, 0);
      box.Stretch = System.Windows.Media.Stretch.Fill;

      graph.SetSchemaName(FontSchemeName);
      graph.SetPackageType(1);
      graph.SetCultureId(ChartType);
      graph.SetChartCultureId(TransitFlag);
      graph.SetGraphCategory(2);
      graph.SetChartType(6);
      graph.SetDisplayMode(1);
      // No calculation is called in this method, so the three sets are read as they stand in
      // ActiveSet when the method runs.
      graph.SetPlanetStrengths(DallaRa.GlobalFunction.ActiveSet.RASHIPINDA);
      graph.SetPlanetPointsAlt(DallaRa.GlobalFunction.ActiveSet.GRAHAPINDA);
      graph.SetRatingPoints(DallaRa.GlobalFunction.ActiveSet.SHODYAPINDA);
      graph.labelGrid.RowDefinitions[0].Height = new GridLength(10);
      // The axis runs 0 to 300 in steps of 30, ten intervals, and is shared by all three series.
      graph.SetStartValue(0);
      graph.SetEndValue(300);
      graph.SetStepValue(30);
      graph.SetLineOneText(headings[0]);
      graph.SetLineTwoText(headings[1]);
      graph.SetLineThreeText(headings[2]);

      // Like the other graphs, the requested size is the scaled area plus one title font size, and
      // the Fill Viewbox brings it back into the graph row.
      graph.ShowPlanetPoints((width * WidthScale) + SmallFontSize2, (height * HeightScale) + SmallFontSize2, SmallFontSize2 + 2);
      panel.Children.Add(graph);
      box.Child = panel;
      layout.Children.Add(box);

      container.Children.Add(layout);

      Page.Children.Add(container);
    }


    /// <summary>
    /// Adds only the Ashtakvarga section heading from segment 0 of PrnAshtakvargaGraphStr, ahead of
    /// the graphs titled by segments 3 to 5.
    /// </summary>
    void RenderAshtakvargaGraph(double left, double right, double top, double bottom, double width, double height)
    {
      AddStretchedTitle(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAshtakvargaGraphStr"), ref LanguageResources)[0], left, right, top, bottom, width, height);
    }
    #endregion

  }
}

/*
 * Lays out a printed Tara Chakra table on the page in one of two sizes and composes a three-part
 * stretched title. Both table builders follow the same steps: they zero BaseOffset, call
 * UpdateScale, derive five font sizes from the smaller of ScaleX and ScaleY, get three byte
 * position arrays from CallTaraChakraCalc, and fill a title row plus nine four-column rows in a
 * grid. That grid sits inside a Viewbox inside an outer sized grid, which is appended to Page. The
 * wide table left-aligns cells with CellMargin, uses NakshatraNames3, and adds a border and rule
 * lines. The narrow table centres cells, uses NakshatraNames2 and adds neither. Each call
 * overwrites the shared HeaderTexts and font size fields, so code that reads them later sees the
 * values from the last call.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace Horoscope
{
  public sealed partial class LeoPrinting : UserControl, IComponentConnector
  {
    /// <summary>
    /// Appends one wide table to Page on each call, and nothing removes an earlier one. The six
    /// arguments set the outer grid's margin and size, so the table fills the box they describe.
    /// </summary>
    private void BuildWideChart(double left, double right, double top, double bottom, double width, double height)
    {
      double leftInput = left;
      double rightMargin = right;
      double bottomMargin = bottom;
      // BaseOffset is zeroed before UpdateScale runs, so this layout does not start from the value
      // an earlier layout left behind. UpdateScale is called before ScaleX and ScaleY are read
      // below, so font sizes and column widths follow this call's width and height.
      this.BaseOffset = 0;
      this.UpdateScale(width, height);
      double marginLeft = ToLeftMargin(leftInput);
      double marginTop = ToTopMargin(top);
      double scale = this.ScaleX;
      // Fonts are capped at ScaleY so large print areas do not give oversized text. Example:
      // ScaleX 2.4 with ScaleY 1.5 uses 1.5.
      if (this.ScaleX > this.ScaleY)
        scale = this.ScaleY;
      // The (int) cast truncates rather than rounds. For example, a base of 8 with Padding 1 at
      // scale 1.5 gives 13.5, which becomes 13. Padding is added before scaling, so it grows with
      // the page too.
      this.SmallFontSize2 = (int) (((double) this.BaseSize + (double) this.Padding) * scale);
      this.HeaderFontSize = (int) (((double) this.HeaderFontBase + (double) this.Padding) * scale);
      this.LabelFontSize = (int) (((double) this.LabelFontBase + (double) this.Padding) * scale);
      this.TitleFontSize2 = (int) (((double) this.TitleFontBase + (double) this.Padding) * scale);
      this.CellFontSize = (int) (((double) this.ValueBaseSize + (double) this.Padding) * scale);
      Grid grid1 = new Grid();
      // The PrnAstroHeader template is expanded, segment 5 is joined to the AstroTaraNm1 string
      // with SegmentSeparator, and the result is expanded again. The first expansion must yield at
      // least six segments or the index throws. Only HeaderTexts[0] is shown in this table.
      this.HeaderTexts = GlobalState.ExpandTemplateSegments(GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[5] + GlobalState.SegmentSeparator + this.LanguageResources.GetString("AstroTaraNm1"), ref this.LanguageResources);
      // The inner grid's size is set here, but its four fixed columns decide its measured width.
      // The Viewbox then stretches whatever it measures to the outer grid.
      grid1.Width = width * this.WidthScale;
      grid1.Height = height * this.HeightScale;
      ColumnDefinition columnDefinition = new ColumnDefinition();
      // Column widths use the uncapped ScaleX while the fonts stop at ScaleY. On a large
      // page the columns keep widening and the text stops growing. All four columns are equal, so
      // the table is 360 × ScaleX wide before the Viewbox scales it.
      columnDefinition.Width = new GridLength(90.0 * this.ScaleX);
      grid1.ColumnDefinitions.Add(columnDefinition);
      columnDefinition = new ColumnDefinition();
      columnDefinition.Width = new GridLength(90.0 * this.ScaleX);
      grid1.ColumnDefinitions.Add(columnDefinition);
      columnDefinition = new ColumnDefinition();
      columnDefinition.Width = new GridLength(90.0 * this.ScaleX);
      grid1.ColumnDefinitions.Add(columnDefinition);
      columnDefinition = new ColumnDefinition();
      columnDefinition.Width = new GridLength(90.0 * this.ScaleX);
      grid1.ColumnDefinitions.Add(columnDefinition);
      // row starts at -1, and every RowDefinitions.Add is followed by ++row, so row always holds
      // the index of the newest row. After the empty first row it is 0, after the title row 1, and
      // after the loop 10, which means eleven rows in all.
      int row = -1;
      grid1.RowDefinitions.Add(new RowDefinition());
      ++row;
      // The outer grid carries the page margins and the target size. With Stretch.Fill the Viewbox
      // scales the table independently in width and height, so text can be squashed when the page
      // box has a different aspect ratio from the table.
      Grid grid2 = new Grid();
      grid2.RowDefinitions.Add(new RowDefinition());
      grid2.ColumnDefinitions.Add(new ColumnDefinition());
      Viewbox viewbox1 = new Viewbox();
      grid2.Margin = new Thickness(marginLeft, marginTop, rightMargin, bottomMargin);
      grid2.Width = width * this.WidthScale;
      grid2.Height = height * this.HeightScale;
      grid2.HorizontalAlignment = HorizontalAlignment.Stretch;
      Grid.SetRow((UIElement) viewbox1, 0);
      Grid.SetColumn((UIElement) viewbox1, 0);
      viewbox1.HorizontalAlignment = HorizontalAlignment.Left;
      viewbox1.Stretch = Stretch.Fill;
      byte[] firstPositions;
      byte[] secondPositions;
      byte[] thirdPositions;
      // Each of the three arrays is read at indices 0 to 8, so each needs at least nine entries.
      // Every value is used as an index into the nakshatra name array and must fall inside it.
      new DallaRa.Teva().CallTaraChakraCalc(out firstPositions, out secondPositions, out thirdPositions);
      grid1.RowDefinitions.Add(new RowDefinition());
      ++row;
      TextBlock textBlock2 = new TextBlock();
      textBlock2.FontSize = (double) this.TitleFontSize2;
      textBlock2.FontFamily = this.Fonts.TextFamily06;
      textBlock2.FontWeight = GetFontWeight(this.Fonts.TextStyle06);
      textBlock2.FontStyle = GetFontStyle(this.Fonts.TextStyle06);
      textBlock2.HorizontalAlignment = HorizontalAlignment.Center;
      textBlock2.VerticalAlignment = VerticalAlignment.Center;
      textBlock2.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
      // Placed at row 0 and spanning two rows and all four columns, the title covers both the
      // empty first row and the title row. This lets it take up the height of two rows.
      Grid.SetRow((UIElement) textBlock2, 0);
      Grid.SetRowSpan((UIElement) textBlock2, 2);
      Grid.SetColumn((UIElement) textBlock2, 0);
      Grid.SetColumnSpan((UIElement) textBlock2, 4);
      Grid.SetRowSpan((UIElement) textBlock2, 2);
      textBlock2.Text = this.HeaderTexts[0];
      grid1.Children.Add((UIElement) textBlock2);
      // Each pass adds one row, from 2 to 10. Column 0 shows StarNames[index], and columns 1 to 3
      // show the nakshatra names picked by the first, second and third position arrays at that
      // same index.
      for (byte index = 0; (int) index < 9; ++index)
      {
        grid1.RowDefinitions.Add(new RowDefinition());
        ++row;
        textBlock2 = new TextBlock();
        textBlock2.FontSize = (double) this.LabelFontSize;
        textBlock2.FontFamily = this.Fonts.TextFamily03;
        textBlock2.FontWeight = GetFontWeight(this.Fonts.TextStyle03);
        textBlock2.FontStyle = GetFontStyle(this.Fonts.TextStyle03);
        Grid.SetRow((UIElement) textBlock2, row);
        Grid.SetColumn((UIElement) textBlock2, 0);
        textBlock2.HorizontalAlignment = HorizontalAlignment.Left;
        // CellMargin indents the left-aligned text from the cell edge and from any vertical rule
        // drawn there.
        textBlock2.Margin = new Thickness(LeoPrinting.CellMargin, 0.0, 0.0, 0.0);
        textBlock2.VerticalAlignment = VerticalAlignment.Center;
        textBlock2.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
        textBlock2.Text = this.StarNames[(int) index];
        grid1.Children.Add((UIElement) textBlock2);
        TextBlock textBlock3 = new TextBlock();
        textBlock3.FontSize = (double) this.SmallFontSize2;
        textBlock3.FontFamily = this.Fonts.TextFamily05;
        textBlock3.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
        textBlock3.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
        Grid.SetRow((UIElement) textBlock3, row);
        Grid.SetColumn((UIElement) textBlock3, 1);
        textBlock3.HorizontalAlignment = HorizontalAlignment.Left;
        textBlock3.Margin = new Thickness(LeoPrinting.CellMargin, 0.0, 0.0, 0.0);
        textBlock3.VerticalAlignment = VerticalAlignment.Center;
        textBlock3.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
        textBlock3.Text = this.NakshatraNames3[(int) firstPositions[(int) index]];
        grid1.Children.Add((UIElement) textBlock3);
        TextBlock textBlock4 = new TextBlock();
        textBlock4.FontSize = (double) this.SmallFontSize2;
        textBlock4.FontFamily = this.Fonts.TextFamily05;
        textBlock4.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
        textBlock4.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
        Grid.SetRow((UIElement) textBlock4, row);
        Grid.SetColumn((UIElement) textBlock4, 2);
        textBlock4.HorizontalAlignment = HorizontalAlignment.Left;
        textBlock4.Margin = new Thickness(LeoPrinting.CellMargin, 0.0, 0.0, 0.0);
        textBlock4.VerticalAlignment = VerticalAlignment.Center;
        textBlock4.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
        textBlock4.Text = this.NakshatraNames3[(int) secondPositions[(int) index]];
        grid1.Children.Add((UIElement) textBlock4);
        TextBlock textBlock5 = new TextBlock();
        textBlock5.FontSize = (double) this.SmallFontSize2;
        textBlock5.FontFamily = this.Fonts.TextFamily05;
        textBlock5.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
        textBlock5.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
        Grid.SetRow((UIElement) textBlock5, row);
        Grid.SetColumn((UIElement) textBlock5, 3);
        textBlock5.HorizontalAlignment = HorizontalAlignment.Left;
        textBlock5.Margin = new Thickness(LeoPrinting.CellMargin, 0.0, 0.0, 0.0);
        textBlock5.VerticalAlignment = VerticalAlignment.Center;
        textBlock5.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
        textBlock5.Text = this.NakshatraNames3[(int) thirdPositions[(int) index]];
        grid1.Children.Add((UIElement) textBlock5);
      }
      // The border always wraps the table. When ShowBorder is false it keeps WPF's default zero
      // thickness and no brush, so no frame shows, but the nesting stays the same.
      Border border1 = new Border();
      if (LeoPrinting.ShowBorder)
      {
        border1.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
        border1.BorderBrush = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
        border1.CornerRadius = new CornerRadius(LeoPrinting.BorderRadius);
      }
      // The rule helpers are called whether or not ShowBorder is set. With the values here,
      // AddVerticalRules gets 2, 11 (the row count, row + 1) and 3. AddRowRules gets the row list
      // {1} and 4, and AddRangeRowRules gets 2, 4 and 10.
      int startRow = 3;
      this.AddVerticalRules(ref grid1, 2, row + 1, startRow);
      int[] ruleRows = new int[1]{ 1 };
      this.AddRowRules(ref grid1, ruleRows, startRow + 1, 1);
      this.AddRangeRowRules(ref grid1, 2, startRow + 1, row);
      // The nesting runs table, then border, then Viewbox, then outer grid, then Page. Because the
      // border is inside the Viewbox, its line thickness and corner radius are scaled along with
      // the text.
      border1.Child = (UIElement) grid1;
      viewbox1.Child = (UIElement) border1;
      grid2.Children.Add((UIElement) viewbox1);
      this.Page.Children.Add((UIElement) grid2);
    }

    /// <summary>
    /// Follows the same steps as BuildWideChart and fills the same eleven rows from one
    /// CallTaraChakraCalc result. It differs in centred cells with no CellMargin, a title aligned
    /// to the top, NakshatraNames2 instead of NakshatraNames3, and no border or rules around the
    /// table.
    /// </summary>
    private void BuildNarrowChart(double left, double right, double top, double bottom, double width, double height)
    {
      double leftInput = left;
      double rightMargin = right;
      double bottomMargin = bottom;
      this.BaseOffset = 0;
      this.UpdateScale(width, height);
      double marginLeft = ToLeftMargin(leftInput);
      double marginTop = ToTopMargin(top);
      double scale = this.ScaleX;
      if (this.ScaleX > this.ScaleY)
        scale = this.ScaleY;
      this.SmallFontSize2 = (int) (((double) this.BaseSize + (double) this.Padding) * scale);
      this.HeaderFontSize = (int) (((double) this.HeaderFontBase + (double) this.Padding) * scale);
      this.LabelFontSize = (int) (((double) this.LabelFontBase + (double) this.Padding) * scale);
      this.TitleFontSize2 = (int) (((double) this.TitleFontBase + (double) this.Padding) * scale);
      this.CellFontSize = (int) (((double) this.ValueBaseSize + (double) this.Padding) * scale);
      Grid grid1 = new Grid();
      // This is the same two-step template expansion as in the wide table. PrnAstroHeader still
      // needs at least six segments.
      this.HeaderTexts = GlobalState.ExpandTemplateSegments(GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnAstroHeader"), ref this.LanguageResources)[5] + GlobalState.SegmentSeparator + this.LanguageResources.GetString("AstroTaraNm1"), ref this.LanguageResources);
      grid1.Width = width * this.WidthScale;
      grid1.Height = height * this.HeightScale;
      ColumnDefinition columnDefinition = new ColumnDefinition();
      // The narrow table uses 40-unit columns instead of 90, so it measures 160 × ScaleX
      // before scaling. It has no border or rules, and every cell is centred.
      columnDefinition.Width = new GridLength(40.0 * this.ScaleX);
      grid1.ColumnDefinitions.Add(columnDefinition);
      columnDefinition = new ColumnDefinition();
      columnDefinition.Width = new GridLength(40.0 * this.ScaleX);
      grid1.ColumnDefinitions.Add(columnDefinition);
      columnDefinition = new ColumnDefinition();
      columnDefinition.Width = new GridLength(40.0 * this.ScaleX);
      grid1.ColumnDefinitions.Add(columnDefinition);
      columnDefinition = new ColumnDefinition();
      columnDefinition.Width = new GridLength(40.0 * this.ScaleX);
      grid1.ColumnDefinitions.Add(columnDefinition);
      // The row counter follows the same -1 start as the wide table and also ends at 10 after the
      // loop.
      int row = -1;
      grid1.RowDefinitions.Add(new RowDefinition());
      ++row;
      StackPanel stackPanel = new StackPanel();
      stackPanel.Orientation = Orientation.Vertical;
      stackPanel.HorizontalAlignment = HorizontalAlignment.Center;
      Grid grid2 = new Grid();
      grid2.RowDefinitions.Add(new RowDefinition());
      grid2.ColumnDefinitions.Add(new ColumnDefinition());
      Viewbox viewbox1 = new Viewbox();
      grid2.Margin = new Thickness(marginLeft, marginTop, rightMargin, bottomMargin);
      grid2.Width = width * this.WidthScale;
      grid2.Height = height * this.HeightScale;
      grid2.HorizontalAlignment = HorizontalAlignment.Stretch;
      Grid.SetRow((UIElement) viewbox1, 0);
      Grid.SetColumn((UIElement) viewbox1, 0);
      viewbox1.HorizontalAlignment = HorizontalAlignment.Left;
      viewbox1.Stretch = Stretch.Fill;
      byte[] firstPositions;
      byte[] secondPositions;
      byte[] thirdPositions;
      // The name lookups below rely on the same conditions as in the wide table: at least nine
      // entries per array, with each value a valid index into NakshatraNames2.
      new DallaRa.Teva().CallTaraChakraCalc(out firstPositions, out secondPositions, out thirdPositions);
      grid1.RowDefinitions.Add(new RowDefinition());
      ++row;
      TextBlock textBlock2 = new TextBlock();
      textBlock2.FontSize = (double) this.TitleFontSize2;
      textBlock2.FontFamily = this.Fonts.TextFamily06;
      textBlock2.FontWeight = GetFontWeight(this.Fonts.TextStyle06);
      textBlock2.FontStyle = GetFontStyle(this.Fonts.TextStyle06);
      textBlock2.HorizontalAlignment = HorizontalAlignment.Center;
      // Here the title is top-aligned inside its two-row span, where the wide table centres it.
      textBlock2.VerticalAlignment = VerticalAlignment.Top;
      textBlock2.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
      Grid.SetRow((UIElement) textBlock2, 0);
      Grid.SetColumn((UIElement) textBlock2, 0);
      Grid.SetColumnSpan((UIElement) textBlock2, 4);
      Grid.SetRowSpan((UIElement) textBlock2, 2);
      textBlock2.Text = this.HeaderTexts[0];
      grid1.Children.Add((UIElement) textBlock2);
      for (byte index = 0; (int) index < 9; ++index)
      {
        grid1.RowDefinitions.Add(new RowDefinition());
        ++row;
        textBlock2 = new TextBlock();
        textBlock2.FontSize = (double) this.LabelFontSize;
        textBlock2.FontFamily = this.Fonts.TextFamily03;
        textBlock2.FontWeight = GetFontWeight(this.Fonts.TextStyle03);
        textBlock2.FontStyle = GetFontStyle(this.Fonts.TextStyle03);
        Grid.SetRow((UIElement) textBlock2, row);
        Grid.SetColumn((UIElement) textBlock2, 0);
        // No margin and no vertical alignment are set on the narrow cells, so the text uses the
        // TextBlock defaults within its row.
        textBlock2.HorizontalAlignment = HorizontalAlignment.Center;
        textBlock2.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
        textBlock2.Text = this.StarNames[(int) index];
        grid1.Children.Add((UIElement) textBlock2);
        TextBlock textBlock3 = new TextBlock();
        textBlock3.FontSize = (double) this.SmallFontSize2;
        textBlock3.FontFamily = this.Fonts.TextFamily05;
        textBlock3.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
        textBlock3.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
        Grid.SetRow((UIElement) textBlock3, row);
        Grid.SetColumn((UIElement) textBlock3, 1);
        textBlock3.HorizontalAlignment = HorizontalAlignment.Center;
        textBlock3.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
        textBlock3.Text = this.NakshatraNames2[(int) firstPositions[(int) index]];
        grid1.Children.Add((UIElement) textBlock3);
        TextBlock textBlock4 = new TextBlock();
        textBlock4.FontSize = (double) this.SmallFontSize2;
        textBlock4.FontFamily = this.Fonts.TextFamily05;
        textBlock4.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
        textBlock4.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
        Grid.SetRow((UIElement) textBlock4, row);
        Grid.SetColumn((UIElement) textBlock4, 2);
        textBlock4.HorizontalAlignment = HorizontalAlignment.Center;
        textBlock4.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
        textBlock4.Text = this.NakshatraNames2[(int) secondPositions[(int) index]];
        grid1.Children.Add((UIElement) textBlock4);
        TextBlock textBlock5 = new TextBlock();
        textBlock5.FontSize = (double) this.SmallFontSize2;
        textBlock5.FontFamily = this.Fonts.TextFamily05;
        textBlock5.FontWeight = GetFontWeight(this.Fonts.TextStyle05);
        textBlock5.FontStyle = GetFontStyle(this.Fonts.TextStyle05);
        Grid.SetRow((UIElement) textBlock5, row);
        Grid.SetColumn((UIElement) textBlock5, 3);
        textBlock5.HorizontalAlignment = HorizontalAlignment.Center;
        textBlock5.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
        textBlock5.Text = this.NakshatraNames2[(int) thirdPositions[(int) index]];
        grid1.Children.Add((UIElement) textBlock5);
      }
      // The table goes straight into the Viewbox with no Border, so no frame or rule lines are
      // drawn, whatever ShowBorder holds.
      viewbox1.Child = (UIElement) grid1;
      grid2.Children.Add((UIElement) viewbox1);
      this.Page.Children.Add((UIElement) grid2);
    }

    /// <summary>
    /// Unlike the table builders, this method neither zeroes BaseOffset nor calls UpdateScale. It
    /// only builds the text and passes the six layout arguments unchanged to AddStretchedTitle.
    /// </summary>
    private void ComposeTitleAndRender(double left, double right, double top, double bottom, double width, double height)
    {
      // JaiminiOptNm is expanded three times, and segments 0, 1 and 2 are taken from it, so it
      // must yield at least three. They are rejoined with SegmentSeparator and expanded again into
      // HeaderTexts, which replaces whatever a table builder stored there.
      this.HeaderTexts = GlobalState.ExpandTemplateSegments(string.Concat(new string[5]
      {
        GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("JaiminiOptNm"), ref this.LanguageResources)[0],
        GlobalState.SegmentSeparator,
        GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("JaiminiOptNm"), ref this.LanguageResources)[1],
        GlobalState.SegmentSeparator,
        GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("JaiminiOptNm"), ref this.LanguageResources)[2]
      }), ref this.LanguageResources);
      // The shown title is the first three HeaderTexts entries joined with the instance field
      // separatorText rather than SegmentSeparator. The separator that appears on the page can
      // therefore differ from the one used to split the template.
      this.AddStretchedTitle(string.Concat(new string[5]
      {
        this.HeaderTexts[0],
        this.separatorText,
        this.HeaderTexts[1],
        this.separatorText,
        this.HeaderTexts[2]
      }), left, right, top, bottom, width, height);
    }
  }
}

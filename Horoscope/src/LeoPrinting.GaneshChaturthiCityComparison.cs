/*
 * Builds one printed page with a 50-year table in a 14-column Grid. For each year and each of 13
 * month columns, the table shows a date read from the Ujjain table, next to a symbol saying how
 * that date compares with the matching Delhi date. BuildPanchangLayout4 first derives font sizes
 * from the page's scale factors. It then lays out a title row, a row of location labels with a
 * symbol legend, a header row of SignNames3 entries, and 50 year rows. Each year row is filled
 * from two GetDataTable queries, with "----" placeholders wherever a date is missing or cannot be
 * split. Border rules, two helper rule calls and an optional frame finish the grid, which ends up
 * inside a Viewbox in a sized panel added to Page.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Data;
using System.Linq;
using DallaRa;

namespace Horoscope
{
  /// <summary>
  /// Interaction logic for LeoPrinting.xaml
  /// </summary>
  public sealed partial class LeoPrinting : UserControl, IComponentConnector
  {
    /// <summary>
    /// left and top go through ScaleLeftMargin and ScaleTopMargin, while right and bottom are used
    /// as passed. width and height feed ComputeScale, and, multiplied by WidthScale and
    /// HeightScale, they size both the outer panel and the table grid. Nothing is returned: the
    /// only output is the panel appended to Page at the end.
    /// </summary>
    private void BuildPanchangLayout4(double left, double right, double top, double bottom, double width, double height)
    {
      double leftMargin = left;
      double rightMargin = right;
      double bottomMargin = bottom;
      this.StartPage();
      this.BaseOffset = 0;
      // ComputeScale is called with this page's width and height before any of ColumnScale,
      // RowScale, WidthScale or HeightScale is read below, so this call must stay ahead of every
      // scaled size in the method.
      this.ComputeScale(width, height);
      double scaledLeft = this.ScaleLeftMargin(leftMargin);
      double scaledTop = this.ScaleTopMargin(top);
      // Text uses the smaller of the two scale factors so it fits in both directions. For example,
      // ColumnScale 0.9 and RowScale 0.75 give a fontScale of 0.75.
      double fontScale = this.ColumnScale;
      if (this.ColumnScale > this.RowScale)
        fontScale = this.RowScale;
      // Each size is truncated by the int cast, and Padding is added to every size except
      // TitleFontSize2. For example, BaseSize 12, Padding 2 and fontScale 0.75 give SmallFontSize2
      // = 14 × 0.75 = 10.5 → 10, CellFontSize = 11 × 0.75 = 8.25 → 8, and TitleFontSize2 = 11 ×
      // 0.75 = 8.25 → 8.
      this.SmallFontSize2 = (int) (((double) this.BaseSize + (double) this.Padding) * fontScale);
      this.TitleFontSize = (int) (((double) this.TitleBaseSize + (double) this.Padding) * fontScale);
      this.TitleFontSize2 = (int) (((double) this.BaseSize - 1.0) * fontScale);
      this.CellFontSize = (int) (((double) this.BaseSize - 3.0 + (double) this.Padding) * fontScale);
      new Panchang();
      // startDate is 1 January of StartYear, so its Day and Month are always 1 and the later
      // DateTime values built from it also fall on 1 January. StartYear must cast to a year
      // DateTime accepts (1 to 9999), or the constructor throws.
      DtType startDate = new DtType();
      DateTime dateTime = new DateTime((int) this.StartYear, 1, 1);
      int day1 = dateTime.Day;
      startDate.Day = day1;
      dateTime = new DateTime((int) this.StartYear, 1, 1);
      int month = dateTime.Month;
      startDate.Month = month;
      dateTime = new DateTime((int) this.StartYear, 1, 1);
      int year1 = dateTime.Year;
      startDate.Year = year1;
      // The table grid gets the same scaled size as the panel that will hold it.
      Grid tableGrid = new Grid();
      tableGrid.Width = width * this.WidthScale;
      tableGrid.Height = height * this.HeightScale;
      // Column 0 holds the years and is 42 units wide; columns 1 to 13 are 46 units each. That
      // totals 42 + 13 × 46 = 640 units times ColumnScale, so a ColumnScale of 0.9 gives 576.
      // These are fixed pixel widths; the Viewbox later stretches the whole grid to the panel.
      ColumnDefinition columnDefinition1 = new ColumnDefinition();
      columnDefinition1.Width = new System.Windows.GridLength(42.0 * this.ColumnScale);
      tableGrid.ColumnDefinitions.Add(columnDefinition1);
      ColumnDefinition columnDefinition2 = new ColumnDefinition();
      columnDefinition2.Width = new System.Windows.GridLength(46.0 * this.ColumnScale);
      tableGrid.ColumnDefinitions.Add(columnDefinition2);
      ColumnDefinition columnDefinition3 = new ColumnDefinition();
      columnDefinition3.Width = new System.Windows.GridLength(46.0 * this.ColumnScale);
      tableGrid.ColumnDefinitions.Add(columnDefinition3);
      ColumnDefinition columnDefinition4 = new ColumnDefinition();
      columnDefinition4.Width = new System.Windows.GridLength(46.0 * this.ColumnScale);
      tableGrid.ColumnDefinitions.Add(columnDefinition4);
      ColumnDefinition columnDefinition5 = new ColumnDefinition();
      columnDefinition5.Width = new System.Windows.GridLength(46.0 * this.ColumnScale);
      tableGrid.ColumnDefinitions.Add(columnDefinition5);
      ColumnDefinition columnDefinition6 = new ColumnDefinition();
      columnDefinition6.Width = new System.Windows.GridLength(46.0 * this.ColumnScale);
      tableGrid.ColumnDefinitions.Add(columnDefinition6);
      ColumnDefinition columnDefinition7 = new ColumnDefinition();
      columnDefinition7.Width = new System.Windows.GridLength(46.0 * this.ColumnScale);
      tableGrid.ColumnDefinitions.Add(columnDefinition7);
      ColumnDefinition columnDefinition8 = new ColumnDefinition();
      columnDefinition8.Width = new System.Windows.GridLength(46.0 * this.ColumnScale);
      tableGrid.ColumnDefinitions.Add(columnDefinition8);
      ColumnDefinition columnDefinition9 = new ColumnDefinition();
      columnDefinition9.Width = new System.Windows.GridLength(46.0 * this.ColumnScale);
      tableGrid.ColumnDefinitions.Add(columnDefinition9);
      ColumnDefinition columnDefinition10 = new ColumnDefinition();
      columnDefinition10.Width = new System.Windows.GridLength(46.0 * this.ColumnScale);
      tableGrid.ColumnDefinitions.Add(columnDefinition10);
      ColumnDefinition columnDefinition11 = new ColumnDefinition();
      columnDefinition11.Width = new System.Windows.GridLength(46.0 * this.ColumnScale);
      tableGrid.ColumnDefinitions.Add(columnDefinition11);
      ColumnDefinition columnDefinition12 = new ColumnDefinition();
      columnDefinition12.Width = new System.Windows.GridLength(46.0 * this.ColumnScale);
      tableGrid.ColumnDefinitions.Add(columnDefinition12);
      ColumnDefinition columnDefinition13 = new ColumnDefinition();
      columnDefinition13.Width = new System.Windows.GridLength(46.0 * this.ColumnScale);
      tableGrid.ColumnDefinitions.Add(columnDefinition13);
      ColumnDefinition columnDefinition14 = new ColumnDefinition();
      columnDefinition14.Width = new System.Windows.GridLength(46.0 * this.ColumnScale);
      tableGrid.ColumnDefinitions.Add(columnDefinition14);
      // row starts at -1 and is incremented before each header row, so the title, the details line
      // and the header land in rows 0, 1 and 2.
      int row = -1;
      Grid panel = new Grid();
      panel.RowDefinitions.Add(new RowDefinition());
      panel.ColumnDefinitions.Add(new ColumnDefinition());
      // With Stretch.Fill the Viewbox scales the framed grid non-uniformly to fill the panel's
      // single cell. It receives its child and joins the panel only at the end of the method.
      Viewbox viewbox = new Viewbox();
      // Only the left and top margins are scaled; the right and bottom margins are applied as
      // given.
      panel.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
      panel.Width = width * this.WidthScale;
      panel.Height = height * this.HeightScale;
      panel.HorizontalAlignment = HorizontalAlignment.Stretch;
      Grid.SetRow((UIElement) viewbox, 0);
      Grid.SetColumn((UIElement) viewbox, 0);
      viewbox.HorizontalAlignment = HorizontalAlignment.Left;
      viewbox.Stretch = Stretch.Fill;
      // Row 0 is added before the title is assigned to it; the two other header rows are added the
      // same way before they are filled.
      tableGrid.RowDefinitions.Add(new RowDefinition());
      ++row;
      TextBlock textBlock1 = new TextBlock();
      textBlock1.HorizontalAlignment = HorizontalAlignment.Center;
      textBlock1.VerticalAlignment = VerticalAlignment.Bottom;
      textBlock1.Margin = new Thickness(TitleMarginLeft, 0.0, TitleMarginRight, 0.0);
      Grid.SetRow((UIElement) textBlock1, row);
      Grid.SetColumn((UIElement) textBlock1, 0);
      // The title spans all 14 columns, so it is centred over the whole table.
      Grid.SetColumnSpan((UIElement) textBlock1, 14);
      // When ChartType is 1, the title is assembled from separate runs: label segments in
      // TitleFont and the two years in DigitFont. The years run from StartYear to StartYear + 49,
      // so StartYear 2000 prints 2000 and 2049.
      if (this.ChartType == 1)
      {
        Run run1;
        // run1 and run2 refer to the same Run: formatting is set through one name and Text through
        // the other. The runs below follow the same pattern.
        Run run2 = run1 = new Run();
        run1.FontSize = (double) this.TitleFontSize;
        run1.FontWeight = FontWeights.Bold;
        run1.FontFamily = this.Fonts.TitleFont;
        run1.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
        run2.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPanchSankrantiRpt"), ref this.LanguageResources)[7];
        textBlock1.Inlines.Add((Inline) run2);
        Run run3;
        Run run4 = run3 = new Run();
        run3.FontSize = (double) this.SmallFontSize2;
        run3.FontWeight = FontWeights.Bold;
        run3.FontFamily = this.Fonts.TitleFont;
        run3.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
        run4.Text = " " + this.Separator + " " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPanchEkadashiRpt"), ref this.LanguageResources)[3] + " ";
        textBlock1.Inlines.Add((Inline) run3);
        Run run5;
        Run run6 = run5 = new Run();
        run5.FontSize = (double) this.CellFontSize;
        run5.FontWeight = FontWeights.Bold;
        run5.FontFamily = this.Fonts.DigitFont;
        run5.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
        run6.Text = string.Format("{0} ", (object) startDate.Year);
        textBlock1.Inlines.Add((Inline) run5);
        Run run7;
        Run run8 = run7 = new Run();
        run7.FontSize = (double) this.SmallFontSize2;
        run7.FontWeight = FontWeights.Bold;
        run7.FontFamily = this.Fonts.TitleFont;
        run7.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
        run8.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPanchEkadashiRpt"), ref this.LanguageResources)[5] + " ";
        textBlock1.Inlines.Add((Inline) run7);
        Run run9;
        Run run10 = run9 = new Run();
        run9.FontSize = (double) this.CellFontSize;
        run9.FontWeight = FontWeights.Bold;
        run9.FontFamily = this.Fonts.DigitFont;
        run9.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
        // 49 is added rather than 50 because the 50 printed years include both ends of the range.
        int lastYear = startDate.Year + 49;
        run10.Text = lastYear.ToString() + " ";
        textBlock1.Inlines.Add((Inline) run9);
        Run run11;
        Run run12 = run11 = new Run();
        run11.FontSize = (double) this.SmallFontSize2;
        run11.FontWeight = FontWeights.Bold;
        run11.FontFamily = this.Fonts.TitleFont;
        run11.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
        run12.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPanchEkadashiRpt"), ref this.LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPanchEkadashiRpt"), ref this.LanguageResources)[6];
        textBlock1.Inlines.Add((Inline) run11);
        tableGrid.Children.Add((UIElement) textBlock1);
      }
      else
      {
        // Any other ChartType gets a single non-bold run that concatenates nine pieces. These are
        // two localized segments with a year after each, the first localized word at the front,
        // and single spaces between the pieces.
        Run run;
        Run run1 = run = new Run();
        run.FontSize = (double) this.SmallFontSize2;
        run.FontFamily = this.Fonts.TitleFont;
        run.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
        Run run2 = run1;
        string[] strArray = new string[9];
        strArray[0] = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tKPTable"), ref this.LanguageResources)[8];
        strArray[1] = " ";
        strArray[2] = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPanchEkadashiRpt"), ref this.LanguageResources)[3];
        strArray[3] = " ";
        strArray[4] = startDate.Year.ToString();
        strArray[5] = " ";
        strArray[6] = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tKPTable"), ref this.LanguageResources)[9];
        strArray[7] = " ";
        strArray[8] = (startDate.Year + 49).ToString();
        run2.Text = string.Concat(strArray);
        textBlock1.Inlines.Add((Inline) run1);
        tableGrid.Children.Add((UIElement) textBlock1);
      }
      // Row 1 carries two blocks: location text on the left, over columns 1 to 8, and the symbol
      // legend on the right.
      tableGrid.RowDefinitions.Add(new RowDefinition());
      ++row;
      TextBlock textBlock2 = new TextBlock();
      textBlock2.HorizontalAlignment = HorizontalAlignment.Left;
      textBlock2.VerticalAlignment = VerticalAlignment.Center;
      textBlock2.Margin = new Thickness(4.0, 0.0, 0.0, 0.0);
      Grid.SetRow((UIElement) textBlock2, row);
      Grid.SetColumn((UIElement) textBlock2, 1);
      Grid.SetColumnSpan((UIElement) textBlock2, 8);
      Run run13;
      Run run14 = run13 = new Run();
      run13.FontSize = (double) this.SmallFontSize2;
      run13.FontWeight = FontWeights.Bold;
      run13.FontFamily = this.Fonts.LabelFont;
      run13.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
      // A fixed prefix is joined with LabelSuffix ahead of the localized label; the text is
      // printed as it stands.
      run14.Text = "mTtSu" + this.LabelSuffix + " " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("lBirthDetails"), ref this.LanguageResources)[7];
      textBlock2.Inlines.Add((Inline) run13);
      Run run15;
      Run run16 = run15 = new Run();
      run15.FontSize = (double) this.CellFontSize;
      run15.FontWeight = FontWeights.Bold;
      run15.FontFamily = this.Fonts.DigitFont;
      run15.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
      // The digit strings in this row are fixed literals. Only the direction labels after them
      // depend on GlobalFunction.ActiveSet, through DirectionLbl indexing into the DirectionLabels
      // segments.
      run16.Text = " : 23:11 ";
      textBlock2.Inlines.Add((Inline) run15);
      Run run17;
      Run run18 = run17 = new Run();
      run17.FontSize = (double) this.SmallFontSize2;
      run17.FontWeight = FontWeights.Bold;
      run17.FontFamily = this.Fonts.LabelFont;
      run17.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
      run18.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("DirectionLabels"), ref this.LanguageResources)[(int) GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + " " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("lBirthDetails"), ref this.LanguageResources)[8];
      textBlock2.Inlines.Add((Inline) run17);
      Run run19;
      Run run20 = run19 = new Run();
      run19.FontSize = (double) this.CellFontSize;
      run19.FontWeight = FontWeights.Bold;
      run19.FontFamily = this.Fonts.DigitFont;
      run19.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
      run20.Text = " : 82:30 ";
      textBlock2.Inlines.Add((Inline) run19);
      Run run21;
      Run run22 = run21 = new Run();
      run21.FontSize = (double) this.SmallFontSize2;
      run21.FontWeight = FontWeights.Bold;
      run21.FontFamily = this.Fonts.LabelFont;
      run21.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
      run22.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("DirectionLabels"), ref this.LanguageResources)[(int) GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)];
      textBlock2.Inlines.Add((Inline) run21);
      tableGrid.Children.Add((UIElement) textBlock2);
      // The legend shows ComparisonSymbols[1] with its label. Data cells use that same symbol when
      // the Ujjain date is later than the Delhi date, or when the Delhi value cannot be split into
      // two tokens.
      TextBlock textBlock3 = new TextBlock();
      textBlock3.HorizontalAlignment = HorizontalAlignment.Right;
      textBlock3.VerticalAlignment = VerticalAlignment.Center;
      textBlock3.Margin = new Thickness(0.0, 0.0, 4.0, 0.0);
      Grid.SetRow((UIElement) textBlock3, row);
      Grid.SetColumn((UIElement) textBlock3, 8);
      Grid.SetColumnSpan((UIElement) textBlock3, 14);
      Run run23;
      Run run24 = run23 = new Run();
      // Symbol runs here and in the data cells are drawn 3 points smaller than SmallFontSize2.
      run23.FontSize = (double) (this.SmallFontSize2 - 3);
      run23.FontWeight = FontWeights.Bold;
      run23.FontFamily = this.Fonts.SymbolFont;
      run23.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
      run24.Text = this.ComparisonSymbols[1] + " ";
      textBlock3.Inlines.Add((Inline) run23);
      Run run25;
      Run run26 = run25 = new Run();
      run25.FontSize = (double) this.SmallFontSize2;
      run25.FontWeight = FontWeights.Bold;
      run25.FontFamily = this.Fonts.LabelFont;
      run25.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
      run26.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPanchCompareRpt"), ref this.LanguageResources)[1];
      textBlock3.Inlines.Add((Inline) run25);
      tableGrid.Children.Add((UIElement) textBlock3);
      // Row 2 is the column header row.
      tableGrid.RowDefinitions.Add(new RowDefinition());
      ++row;
      // This heading sits in column 0 and spans rows 0 to 2, so it stands over the year labels and
      // wraps within the 42-unit column. It shares the row 0 cell with the start of the title.
      TextBlock textBlock4 = new TextBlock();
      textBlock4.FontSize = (double) this.SmallFontSize2;
      textBlock4.FontWeight = FontWeights.Bold;
      textBlock4.FontFamily = this.Fonts.LabelFont;
      textBlock4.HorizontalAlignment = HorizontalAlignment.Center;
      textBlock4.VerticalAlignment = VerticalAlignment.Center;
      textBlock4.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
      textBlock4.TextWrapping = TextWrapping.Wrap;
      Grid.SetRow((UIElement) textBlock4, 0);
      Grid.SetRowSpan((UIElement) textBlock4, 3);
      Grid.SetColumn((UIElement) textBlock4, 0);
      textBlock4.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPanchEkadashiRpt"), ref this.LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPanchEkadashiRpt"), ref this.LanguageResources)[3];
      tableGrid.Children.Add((UIElement) textBlock4);
      // The header writes 13 entries from SignNames3 into columns 1 to 13, using the remainder of
      // (9 + index) by 12. Index 0 gives 9, index 2 gives 11, index 3 gives 0, and index 12 gives
      // 21 → 9, so columns 1 and 13 both show SignNames3[9]. This matches the data loop, which
      // also starts and ends on key 9.
      for (int index = 0; index < 13; ++index)
      {
        TextBlock textBlock5 = new TextBlock();
        textBlock5.FontSize = (double) this.SmallFontSize2;
        textBlock5.FontWeight = FontWeights.Bold;
        textBlock5.FontFamily = this.Fonts.LabelFont;
        textBlock5.HorizontalAlignment = HorizontalAlignment.Center;
        textBlock5.VerticalAlignment = VerticalAlignment.Center;
        textBlock5.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
        Grid.SetRow((UIElement) textBlock5, row);
        Grid.SetColumn((UIElement) textBlock5, index + 1);
        textBlock5.Text = this.SignNames3[(int) CalculationHelpers.FloorRemainderFloat((float) (9 + index), 12f)];
        tableGrid.Children.Add((UIElement) textBlock5);
      }
      // All 50 year rows are added at once, so the grid has 53 rows (3 header rows plus 50). Each
      // has the default star height, so they share the height equally.
      int yearCount = 50;
      for (int index = 0; index < yearCount; ++index)
        tableGrid.RowDefinitions.Add(new RowDefinition());
      // Starting one year early and calling AddYears(1) before each use makes the first label
      // StartYear. Rows 3 to 52 therefore show StartYear through StartYear + 49. Because the date
      // is 1 January, AddYears never has to adjust a leap day.
      DateTime dateTime1 = new DateTime(startDate.Year - 1, startDate.Month, startDate.Day);
      DtType dt2 = new DtType();
      // lastHeaderRow keeps the value 2, the header row, so the data loop can start writing at row
      // 3.
      int lastHeaderRow = row;
      for (int index1 = 0; index1 < yearCount; ++index1)
      {
        dateTime1 = dateTime1.AddYears(1);
        ++row;
        TextBlock textBlock5_1 = new TextBlock();
        textBlock5_1.FontSize = (double) this.CellFontSize;
        textBlock5_1.FontFamily = this.Fonts.DigitFont;
        textBlock5_1.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.YearColor);
        Grid.SetRow((UIElement) textBlock5_1, row);
        Grid.SetColumn((UIElement) textBlock5_1, 0);
        textBlock5_1.HorizontalAlignment = HorizontalAlignment.Center;
        textBlock5_1.VerticalAlignment = VerticalAlignment.Center;
        textBlock5_1.Text = string.Format("{0}", (object) dateTime1.Year);
        tableGrid.Children.Add((UIElement) textBlock5_1);
      }
      int index2 = 0;
      DateTime dateTime2 = new DateTime(startDate.Year - 1, startDate.Month, startDate.Day);
      // The year-label loop advanced row to 52, so it is rewound before the data loop increments
      // it again row by row.
      row = lastHeaderRow;
      // These starting values are replaced before they are read in any row that has data, and rows
      // without data never read them.
      string firstColumn = "_0_K";
      string secondColumn = "_0_S";
      string comparisonSymbol = string.Empty;
      // index3 is the position in MonthKeys. It is reset to 9 for every year so that each row
      // starts at the key under header column 1.
      int index3 = 9;
      for (int index1 = 0; index1 < yearCount; ++index1)
      {
        index3 = 9;
        ++row;
        int column = 0;
        // dateTime2 walks the same years as the year labels, so data row r holds year StartYear +
        // (r − 3).
        dateTime2 = dateTime2.AddYears(1);
        dt2.Day = dateTime2.Day;
        dt2.Month = dateTime2.Month;
        dt2.Year = dateTime2.Year;
        // Two queries per year, 100 per page. Only Rows[0] is read, and a year that either table
        // lacks gets no dates.
        DataTable ujjainTable = DBModule.GetDataTable("Select * from Festival_GaneshChaturthi_Ujjain where year=" + (object) dateTime2.Year, "LeoMaster", true);
        DataTable delhiTable = DBModule.GetDataTable("Select * from Festival_GaneshChaturthi_Delhi where year=" + (object) dateTime2.Year, "LeoMaster", true);
        // count is 0 when either table has no row for the year. The first cell and the month loop
        // are then both skipped, column stays 0, and the filler loop writes "----" into all 13
        // month columns.
        int count = Math.Min(ujjainTable.Rows.Count, delhiTable.Rows.Count);
        if (count > 0)
        {
          index2 = index3;
          // The first cell reads only the "_0" field of MonthKeys[9]. Unlike the later columns, it
          // never checks a second date.
          firstColumn = this.MonthKeys[index2] + "_0";
          string str5 = ujjainTable.Rows[0][firstColumn].ToString();
          char[] chArray1 = new char[1]{ ' ' };
          // A stored value must split on a single space into exactly two tokens, a day and a month
          // name. For example "5 X" gives ["5", "X"]. An empty value splits to [""], a single
          // token, and is shown as "----".
          string[] strArray = str5.Split(chArray1);
          string str6 = delhiTable.Rows[0][firstColumn].ToString();
          char[] chArray2 = new char[1]{ ' ' };
          string[] strArray2 = str6.Split(chArray2);
          // Whether a date is printed depends only on the Ujjain value; the Delhi value only
          // decides the symbol.
          if (strArray.Length == 2)
          {
            if (strArray2.Length == 2)
            {
              // Both dates are built in the row's year, with the day from Convert.ToInt32(token 0)
              // and the month from IndexOfMonth(token 1) + 1, so an index of 0 means January. A
              // non-numeric day throws FormatException, and a day or month outside DateTime's
              // range throws ArgumentOutOfRangeException; either one stops the page build.
              DateTime DtU = new DateTime(Convert.ToInt32(dateTime2.Year), this.IndexOfMonth(strArray[1]) + 1, Convert.ToInt32((object) strArray[0]));
              DateTime DtD = new DateTime(Convert.ToInt32(dateTime2.Year), this.IndexOfMonth(strArray2[1]) + 1, Convert.ToInt32((object) strArray2[0]));
              comparisonSymbol = string.Empty;
              // ComparisonSymbols[0] marks an Ujjain date earlier than Delhi's,
              // ComparisonSymbols[1] a later one, and an empty string the same day. For example,
              // Ujjain on the 5th and Delhi on the 6th of the same month gives
              // ComparisonSymbols[0].
              if (DtU.CompareTo(DtD) < 0)
                comparisonSymbol = this.ComparisonSymbols[0];
              else if (DtU.CompareTo(DtD) > 0)
                comparisonSymbol = this.ComparisonSymbols[1];
            }
            else
              comparisonSymbol = this.ComparisonSymbols[1];
            // column is advanced before placing the cell, so the first date lands in column 1,
            // under SignNames3[9].
            ++column;
            // A single-date cell holds the symbol, the day digits plus a space, and the name from
            // LookupMonthName. It is right-aligned with a 1-unit right margin.
            TextBlock textBlock5_1 = new TextBlock();
            textBlock5_1.HorizontalAlignment = HorizontalAlignment.Right;
            textBlock5_1.VerticalAlignment = VerticalAlignment.Center;
            textBlock5_1.Margin = new Thickness(0.0, 0.0, 1.0, 0.0);
            Run run5_1 = new Run();
            run5_1.FontFamily = this.Fonts.SymbolFont;
            run5_1.Text = comparisonSymbol;
            run5_1.FontSize = (double) (this.SmallFontSize2 - 3);
            run5_1.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            textBlock5_1.Inlines.Add((Inline) run5_1);
            Run run5_2 = new Run();
            run5_2.FontFamily = this.Fonts.DigitFont;
            run5_2.Text = strArray[0] + " ";
            run5_2.FontSize = (double) this.CellFontSize;
            run5_2.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            textBlock5_1.Inlines.Add((Inline) run5_2);
            Run run5_3 = new Run();
            run5_3.FontFamily = this.Fonts.MonthFont;
            run5_3.Text = this.LookupMonthName(strArray[1]);
            run5_3.FontSize = (double) this.SmallFontSize2;
            run5_3.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            textBlock5_1.Inlines.Add((Inline) run5_3);
            Grid.SetColumn((UIElement) textBlock5_1, column);
            Grid.SetRow((UIElement) textBlock5_1, row);
            tableGrid.Children.Add((UIElement) textBlock5_1);
          }
          else
          {
            // When the Ujjain value does not split into two tokens, the cell still advances
            // column, so the later months stay under their headers.
            ++column;
            TextBlock textBlock5_1 = new TextBlock();
            textBlock5_1.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock5_1.VerticalAlignment = VerticalAlignment.Center;
            Run run5_1 = new Run();
            run5_1.FontFamily = this.Fonts.DigitFont;
            run5_1.Text = "----";
            run5_1.FontSize = (double) this.CellFontSize;
            run5_1.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            textBlock5_1.Inlines.Add((Inline) run5_1);
            Grid.SetColumn((UIElement) textBlock5_1, column);
            Grid.SetRow((UIElement) textBlock5_1, row);
            tableGrid.Children.Add((UIElement) textBlock5_1);
          }
        }
        // With index3 advancing by one mod 12 from 9, passes 1 to 12 read keys 10, 11, 0, 1 … 9,
        // and pass 12 gives (9 + 12) mod 12 = 9. On pass 13 index3 is 10 again and the index5 > 10
        // check breaks; pass 1 also yields 10 but is let through. This makes 12 cells here plus
        // the first, filling columns 1 to 13.
        for (int index5 = 1; count > 0 && index5 < 14; ++index5)
        {
          index3 = (int) CalculationHelpers.FloorRemainderFloat((float) (index3 + 1), 12f);
          index2 = index3;
          if (index3 == 10 && index5 > 10)
            break;
          // The second visit to key 9, in column 13, reads fields with "1" inserted before the
          // suffix. For a key "K" that means "K1_0" and "K1_1" instead of "K_0" and "K_1", so
          // columns 1 and 13 come from different fields.
          if (index3 == 9)
          {
            firstColumn = this.MonthKeys[index2] + "1_0";
            secondColumn = this.MonthKeys[index2] + "1_1";
          }
          else
          {
            firstColumn = this.MonthKeys[index2] + "_0";
            secondColumn = this.MonthKeys[index2] + "_1";
          }
          string str5_1 = ujjainTable.Rows[0][firstColumn].ToString();
          char[] chArray = new char[1]{ ' ' };
          string[] strArray1 = str5_1.Split(chArray);
          string str6 = delhiTable.Rows[0][firstColumn].ToString();
          char[] chArray2 = new char[1]{ ' ' };
          string[] strArray2 = str6.Split(chArray2);
          if (strArray1.Length == 2)
          {
            // An empty Ujjain "_1" field means this month has one date. A database NULL also
            // counts as empty here, because DBNull.ToString() returns an empty string. Otherwise
            // both dates share the cell.
            if (ujjainTable.Rows[0][secondColumn].ToString() == "")
            {
              if (strArray2.Length == 2)
              {
                DateTime DtU = new DateTime(Convert.ToInt32(dateTime2.Year), this.IndexOfMonth(strArray1[1]) + 1, Convert.ToInt32((object) strArray1[0]));
                DateTime DtD = new DateTime(Convert.ToInt32(dateTime2.Year), this.IndexOfMonth(strArray2[1]) + 1, Convert.ToInt32((object) strArray2[0]));
                comparisonSymbol = string.Empty;
                if (DtU.CompareTo(DtD) < 0)
                  comparisonSymbol = this.ComparisonSymbols[0];
                else if (DtU.CompareTo(DtD) > 0)
                  comparisonSymbol = this.ComparisonSymbols[1];
              }
              else
                comparisonSymbol = this.ComparisonSymbols[1];
              // Laid out the same way as the first cell: symbol, day with a trailing space, then
              // the month name, right-aligned.
              ++column;
              TextBlock textBlock5_1 = new TextBlock();
              textBlock5_1.HorizontalAlignment = HorizontalAlignment.Right;
              textBlock5_1.VerticalAlignment = VerticalAlignment.Center;
              textBlock5_1.Margin = new Thickness(0.0, 0.0, 1.0, 0.0);
              Run run5_1 = new Run();
              run5_1.FontFamily = this.Fonts.SymbolFont;
              run5_1.Text = comparisonSymbol;
              run5_1.FontSize = (double) (this.SmallFontSize2 - 3);
              run5_1.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
              textBlock5_1.Inlines.Add((Inline) run5_1);
              Run run5_2 = new Run();
              run5_2.FontFamily = this.Fonts.DigitFont;
              run5_2.Text = strArray1[0] + " ";
              run5_2.FontSize = (double) this.CellFontSize;
              run5_2.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
              textBlock5_1.Inlines.Add((Inline) run5_2);
              Run run5_3 = new Run();
              run5_3.FontFamily = this.Fonts.MonthFont;
              run5_3.Text = this.LookupMonthName(strArray1[1]);
              run5_3.FontSize = (double) this.SmallFontSize2;
              run5_3.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
              textBlock5_1.Inlines.Add((Inline) run5_3);
              Grid.SetColumn((UIElement) textBlock5_1, column);
              Grid.SetRow((UIElement) textBlock5_1, row);
              tableGrid.Children.Add((UIElement) textBlock5_1);
            }
            else
            {
              // In the two-date case each date gets its own comparison: this one compares the "_0"
              // fields, and the block further down compares the "_1" fields.
              if (strArray2.Length == 2)
              {
                DateTime DtU = new DateTime(Convert.ToInt32(dateTime2.Year), this.IndexOfMonth(strArray1[1]) + 1, Convert.ToInt32((object) strArray1[0]));
                DateTime DtD = new DateTime(Convert.ToInt32(dateTime2.Year), this.IndexOfMonth(strArray2[1]) + 1, Convert.ToInt32((object) strArray2[0]));
                comparisonSymbol = string.Empty;
                if (DtU.CompareTo(DtD) < 0)
                  comparisonSymbol = this.ComparisonSymbols[0];
                else if (DtU.CompareTo(DtD) > 0)
                  comparisonSymbol = this.ComparisonSymbols[1];
              }
              else
                comparisonSymbol = this.ComparisonSymbols[1];
              ++column;
              // This block collects both dates in order: symbol, day (no trailing space), month,
              // "/", symbol, day, month.
              TextBlock textBlock1_1 = new TextBlock();
              textBlock1_1.HorizontalAlignment = HorizontalAlignment.Left;
              textBlock1_1.VerticalAlignment = VerticalAlignment.Center;
              Run run5 = new Run();
              run5.FontFamily = this.Fonts.SymbolFont;
              run5.Text = comparisonSymbol;
              run5.FontSize = (double) (this.SmallFontSize2 - 3);
              run5.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
              textBlock1_1.Inlines.Add((Inline) run5);
              Run run6 = new Run();
              run6.FontFamily = this.Fonts.DigitFont;
              run6.Text = strArray1[0];
              run6.FontSize = (double) this.CellFontSize;
              run6.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
              textBlock1_1.Inlines.Add((Inline) run6);
              Run run7 = new Run();
              run7.FontFamily = this.Fonts.MonthFont;
              run7.Text = this.LookupMonthName(strArray1[1]);
              run7.FontSize = (double) this.SmallFontSize2;
              run7.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
              textBlock1_1.Inlines.Add((Inline) run7);
              // The second dates come from the "_1" fields of both tables. The Delhi token count
              // decides between a real comparison and the fallback ComparisonSymbols[1].
              string str5_2 = ujjainTable.Rows[0][secondColumn].ToString();
              char[] chArray3 = new char[1]{ ' ' };
              string[] strArray3 = str5_2.Split(chArray3);
              string str5_3 = delhiTable.Rows[0][secondColumn].ToString();
              char[] chArray4 = new char[1]{ ' ' };
              string[] strArray4 = str5_3.Split(chArray4);
              if (strArray4.Length == 2)
              {
                DateTime DtU = new DateTime(Convert.ToInt32(dateTime2.Year), this.IndexOfMonth(strArray3[1]) + 1, Convert.ToInt32((object) strArray3[0]));
                DateTime DtD = new DateTime(Convert.ToInt32(dateTime2.Year), this.IndexOfMonth(strArray4[1]) + 1, Convert.ToInt32((object) strArray4[0]));
                comparisonSymbol = string.Empty;
                if (DtU.CompareTo(DtD) < 0)
                  comparisonSymbol = this.ComparisonSymbols[0];
                else if (DtU.CompareTo(DtD) > 0)
                  comparisonSymbol = this.ComparisonSymbols[1];
              }
              else
                comparisonSymbol = this.ComparisonSymbols[1];
              // Stretch.Fill makes the Viewbox scale the two-date line non-uniformly to whatever
              // size it is given.
              Viewbox cellViewbox = new Viewbox();
              cellViewbox.Stretch = Stretch.Fill;
              TextBlock textBlock5_1 = new TextBlock();
              textBlock5_1.HorizontalAlignment = HorizontalAlignment.Right;
              textBlock5_1.VerticalAlignment = VerticalAlignment.Center;
              textBlock5_1.Margin = new Thickness(1.0, 0.0, 1.0, 0.0);
              textBlock5_1.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
              Run run5_1 = new Run();
              run5_1.FontFamily = this.Fonts.DigitFont;
              run5_1.Text = "/";
              run5_1.FontSize = (double) this.CellFontSize;
              run5_1.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
              textBlock1_1.Inlines.Add((Inline) run5_1);
              Run run5_2 = new Run();
              run5_2.FontFamily = this.Fonts.SymbolFont;
              run5_2.Text = comparisonSymbol;
              run5_2.FontSize = (double) (this.SmallFontSize2 - 3);
              run5_2.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
              textBlock1_1.Inlines.Add((Inline) run5_2);
              Run run5_3 = new Run();
              run5_3.FontFamily = this.Fonts.DigitFont;
              run5_3.Text = strArray3[0];
              run5_3.FontSize = (double) this.CellFontSize;
              run5_3.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
              textBlock1_1.Inlines.Add((Inline) run5_3);
              Run run5_4 = new Run();
              run5_4.FontFamily = this.Fonts.MonthFont;
              run5_4.Text = this.LookupMonthName(strArray3[1]);
              run5_4.FontSize = (double) this.SmallFontSize2;
              run5_4.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
              textBlock1_1.Inlines.Add((Inline) run5_4);
              cellViewbox.Child = (UIElement) textBlock1_1;
              Grid.SetColumn((UIElement) cellViewbox, column);
              Grid.SetRow((UIElement) cellViewbox, row);
              // InlineCollection.Add(UIElement) wraps the Viewbox in an InlineUIContainer. The
              // outer right-aligned TextBlock is therefore the element that becomes the grid child
              // at this row and column.
              textBlock5_1.Inlines.Add((UIElement) cellViewbox);
              Grid.SetColumn((UIElement) textBlock5_1, column);
              Grid.SetRow((UIElement) textBlock5_1, row);
              tableGrid.Children.Add((UIElement) textBlock5_1);
            }
          }
          else
          {
            // The Ujjain "_0" value did not split into two tokens, so the month shows "----" but
            // still takes its column.
            ++column;
            TextBlock textBlock5_1 = new TextBlock();
            textBlock5_1.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock5_1.VerticalAlignment = VerticalAlignment.Center;
            Run run5_1 = new Run();
            run5_1.FontFamily = this.Fonts.DigitFont;
            run5_1.Text = "----";
            run5_1.FontSize = (double) this.CellFontSize;
            run5_1.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            textBlock5_1.Inlines.Add((Inline) run5_1);
            Grid.SetColumn((UIElement) textBlock5_1, column);
            Grid.SetRow((UIElement) textBlock5_1, row);
            tableGrid.Children.Add((UIElement) textBlock5_1);
          }
        }
        // column counts the cells written for this row. Every column from column + 1 through 13 gets
        // a "----" placeholder, so rows with fewer parsed dates still fill the grid.
        for (int index5 = column + 1; index5 < 14; ++index5)
        {
          TextBlock textBlock1_1 = new TextBlock();
          textBlock1_1.HorizontalAlignment = HorizontalAlignment.Center;
          textBlock1_1.VerticalAlignment = VerticalAlignment.Center;
          Run run = new Run();
          run.FontFamily = this.Fonts.DigitFont;
          run.Text = "----";
          run.FontSize = (double) this.CellFontSize;
          run.Foreground = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
          textBlock1_1.Inlines.Add((Inline) run);
          Grid.SetColumn((UIElement) textBlock1_1, index5);
          Grid.SetRow((UIElement) textBlock1_1, row);
          tableGrid.Children.Add((UIElement) textBlock1_1);
        }
      }
      // A childless Border with only a bottom thickness draws as a horizontal rule. This one sits
      // at the top of row 0 across all 14 columns.
      Border border1 = new Border();
      border1.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
      border1.CornerRadius = new CornerRadius(BorderRadius);
      border1.BorderBrush = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
      border1.HorizontalAlignment = HorizontalAlignment.Stretch;
      border1.VerticalAlignment = VerticalAlignment.Top;
      Grid.SetRow((UIElement) border1, 0);
      Grid.SetColumn((UIElement) border1, 0);
      Grid.SetColumnSpan((UIElement) border1, 14);
      tableGrid.Children.Add((UIElement) border1);
      // This rule sits under the details row and starts at column 1, leaving column 0 open where
      // the column-0 heading spans rows 0 to 2.
      Border border2 = new Border();
      border2.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
      border2.CornerRadius = new CornerRadius(BorderRadius);
      border2.BorderBrush = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
      border2.HorizontalAlignment = HorizontalAlignment.Stretch;
      border2.VerticalAlignment = VerticalAlignment.Bottom;
      Grid.SetRow((UIElement) border2, 1);
      Grid.SetColumn((UIElement) border2, 1);
      Grid.SetColumnSpan((UIElement) border2, 14);
      tableGrid.Children.Add((UIElement) border2);
      // This rule sits under the header row and separates the sign names from the year rows.
      Border border3 = new Border();
      border3.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
      border3.CornerRadius = new CornerRadius(BorderRadius);
      border3.BorderBrush = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
      border3.HorizontalAlignment = HorizontalAlignment.Stretch;
      border3.VerticalAlignment = VerticalAlignment.Bottom;
      Grid.SetRow((UIElement) border3, 2);
      Grid.SetColumn((UIElement) border3, 0);
      Grid.SetColumnSpan((UIElement) border3, 14);
      tableGrid.Children.Add((UIElement) border3);
      // Thin rules mark off groups of five years. After the data loop row is 52 (header rows 0 to
      // 2 plus 50 years), so 52 / 5 = 10 and index runs 1 to 9. That draws the top edge of rows 8,
      // 13, … 48, and the first rule falls after the five years in rows 3 to 7.
      for (int index = 1; index < row / 5; ++index)
      {
        Border border4 = new Border();
        border4.BorderThickness = new Thickness(0.0, 0.0, 0.0, 0.5);
        border4.CornerRadius = new CornerRadius(BorderRadius);
        border4.BorderBrush = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.GridLineColor);
        border4.HorizontalAlignment = HorizontalAlignment.Stretch;
        border4.VerticalAlignment = VerticalAlignment.Top;
        Grid.SetRow((UIElement) border4, index * 5 + 3);
        Grid.SetColumn((UIElement) border4, 0);
        Grid.SetColumnSpan((UIElement) border4, 14);
        tableGrid.Children.Add((UIElement) border4);
      }
      // Separates the year column from the months over every row (row + 1 = 53 rows).
      foreach (int column in new int[1]{ 0 })
      {
        Border border1_1 = new Border();
        border1_1.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
        border1_1.BorderBrush = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
        border1_1.HorizontalAlignment = HorizontalAlignment.Right;
        border1_1.VerticalAlignment = VerticalAlignment.Stretch;
        Grid.SetRow((UIElement) border1_1, 0);
        Grid.SetColumn((UIElement) border1_1, column);
        Grid.SetRowSpan((UIElement) border1_1, row + 1);
        tableGrid.Children.Add((UIElement) border1_1);
      }
      // Columns 1 to 12 each get a thin 0.5 right edge from row 2 down to the last row. The right
      // edge of column 13 is drawn only in the non-rounded branch below.
      foreach (int column in new int[12]
      {
        1,
        2,
        3,
        4,
        5,
        6,
        7,
        8,
        9,
        10,
        11,
        12
      })
      {
        Border border1_1 = new Border();
        border1_1.BorderThickness = new Thickness(0.5, 0.0, 0.0, 0.0);
        border1_1.BorderBrush = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
        border1_1.HorizontalAlignment = HorizontalAlignment.Right;
        border1_1.VerticalAlignment = VerticalAlignment.Stretch;
        Grid.SetRow((UIElement) border1_1, 2);
        Grid.SetColumn((UIElement) border1_1, column);
        Grid.SetRowSpan((UIElement) border1_1, row);
        tableGrid.Children.Add((UIElement) border1_1);
      }
      // Without the rounded frame, the outer edges are drawn as grid borders: the right side of
      // column 13, the left side of column 0, and the bottom of the last row. With it, the
      // enclosing Border draws all four sides instead.
      if (!RoundedFrame)
      {
        Border border1_1 = new Border();
        border1_1.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
        border1_1.BorderBrush = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
        border1_1.HorizontalAlignment = HorizontalAlignment.Right;
        border1_1.VerticalAlignment = VerticalAlignment.Stretch;
        Grid.SetRow((UIElement) border1_1, 0);
        Grid.SetColumn((UIElement) border1_1, 13);
        Grid.SetRowSpan((UIElement) border1_1, row + 1);
        tableGrid.Children.Add((UIElement) border1_1);
        Border border5 = new Border();
        border5.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
        border5.BorderBrush = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
        border5.HorizontalAlignment = HorizontalAlignment.Left;
        border5.VerticalAlignment = VerticalAlignment.Stretch;
        Grid.SetRow((UIElement) border5, 0);
        Grid.SetColumn((UIElement) border5, 0);
        Grid.SetRowSpan((UIElement) border5, row + 1);
        tableGrid.Children.Add((UIElement) border5);
        Border border6 = new Border();
        border6.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
        border6.CornerRadius = new CornerRadius(BorderRadius);
        border6.BorderBrush = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
        border6.HorizontalAlignment = HorizontalAlignment.Stretch;
        border6.VerticalAlignment = VerticalAlignment.Bottom;
        // row is the last year row here, so this closes the bottom of the table.
        Grid.SetRow((UIElement) border6, row);
        Grid.SetColumn((UIElement) border6, 0);
        Grid.SetColumnSpan((UIElement) border6, 14);
        tableGrid.Children.Add((UIElement) border6);
      }
      // When RoundedFrame is false this Border keeps zero thickness, so it only wraps the grid and
      // draws nothing.
      Border border = new Border();
      if (RoundedFrame)
      {
        border.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
        border.BorderBrush = (Brush) new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
        // CornerRadius rounds the frame using the same BorderRadius given to the horizontal rules.
        border.CornerRadius = new CornerRadius(BorderRadius);
      }
      // columnCount + 1 passes 15 as an argument, one more than the 14 grid columns.
      int columnCount = 14;
      int index6 = 2;
      // The grid is passed by ref with a starting row index of 2, the width argument and the last
      // row index, 52 after the data loop.
      this.AddRangeRowRules(ref tableGrid, index6, columnCount + 1, row);
      int num5_1 = 1;
      int[] columns = new int[3]{ 0, 2, 4 };
      // This call receives the grid, the value 1, column positions 0, 2 and 4, and the last row
      // index.
      this.AddVerticalRulesAt(ref tableGrid, num5_1, columns, row);
      // The elements nest as grid inside border, border inside Viewbox, Viewbox inside panel, and
      // panel on Page. The table appears on the page only with the final Add.
      border.Child = (UIElement) tableGrid;
      viewbox.Child = (UIElement) border;
      panel.Children.Add((UIElement) viewbox);
      this.Page.Children.Add((UIElement) panel);
    }
  }
}

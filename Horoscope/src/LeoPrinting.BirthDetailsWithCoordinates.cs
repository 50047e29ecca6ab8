/*
 * Builds one printed block of birth details for the active chart and adds it to Page. The block is
 * a two-column WPF grid of localized labels and formatted values, wrapped in a Viewbox and a
 * positioned outer grid. Labels come from one string array assembled from language resource
 * segments; values come from GlobalFunction.ActiveSet, a fresh Astronomy instance and a Teva
 * planet calculation. Each row is appended the same way: add a RowDefinition, advance a running
 * row index, then place a bold label in column 0 and a value in column 1. Scale factors are
 * computed before any size is derived, and the rule lines are added only after the last row
 * exists.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
  /// <summary>
  /// The printing section.
  /// </summary>
  public sealed partial class LeoPrinting : UserControl
  {
    #region Printing Section
    #region Methods
    /// <summary>
    /// Takes the block's edges plus its unscaled width and height and returns nothing. Besides
    /// adding a new outer grid to Page, it writes the fields BaseOffset, SmallFontSize2,
    /// CellFontSize and Astronomy, and GlobalFunction.gPackageType. Each call adds another grid to
    /// Page rather than replacing an earlier one.
    /// </summary>
    private void BuildHoroscopeGrid2(double left, double right, double top, double bottom, double width, double height)
    {
      // Local copies of the left, right and bottom arguments; top is used directly when the margin
      // is computed.
      double leftEdge = left, rightEdge = right, bottomEdge = bottom;
      // BaseOffset is a shared field, so zeroing it at the start of each call overwrites whatever
      // an earlier call left in it.
      BaseOffset = 0;

      // This runs before ScaleHorizontal and ScaleVertical are called and before ScaleX and ScaleY are read below.
      ComputeScale(width, height);

      // These scaled left and top values become the outer grid's margin further down.
      double marginLeft = ScaleHorizontal(leftEdge);
      double marginTop = ScaleVertical(top);

      // Font sizes use the smaller of ScaleX and ScaleY so that text fits both directions. For
      // example, ScaleX 1.2 and ScaleY 0.8 give 0.8.
      double scale = ScaleX;
      if (ScaleX > ScaleY)
      {
        scale = ScaleY;
      }

      // The int cast truncates. With hypothetical BaseSize 10, Padding 2 and scale 0.8, the label
      // size is 12 × 0.8 = 9.6, stored as 9. SmallFontSize2 is used for labels and unit words, and
      // CellFontSize, built from ValueBaseSize, for value text.
      SmallFontSize2 = (int)((BaseSize + Padding) * scale);
      CellFontSize = (int)((ValueBaseSize + Padding) * scale);

      // One CalculationHelpers instance serves every formatting call below: the hour–minute–second
      // value and the three signed values.
      CalculationHelpers helpers = new CalculationHelpers();

      #region Personal
      string[] rc;
      // Builds the label array by taking single segments of the lBirthDetails, tIshtaphal and
      // State resources, joining them with SegmentSeparator and splitting the joined string again.
      // The result holds lBirthDetails segments 1–4 in rc[0]–rc[3], tIshtaphal segment 0 in rc[4],
      // lBirthDetails segments 5–11 in rc[5]–rc[11], and the State segment last. Segment 0 of
      // lBirthDetails is never taken. The optional state row reads its label through rc.Length -
      // 1, the last element.
      rc = GlobalState.ExpandTemplateSegments(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[1] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[2] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[3] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[4] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tIshtaphal"), ref LanguageResources)[0] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[5] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[6] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[9] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[10] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[11] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("State"), ref LanguageResources)[0], ref LanguageResources);

      // gr0 is the inner table. Its two fixed-width columns hold label and value, and it receives
      // one RowDefinition per printed row.
      System.Windows.Controls.Grid gr0 = new System.Windows.Controls.Grid();
      // gr0 gets the same scaled size as gr1. Inside the Fill Viewbox, this fixed size sets the
      // table's natural proportions, which the Viewbox then stretches.
      gr0.Width = width * WidthScale;
      gr0.Height = height * HeightScale;
      System.Windows.Controls.ColumnDefinition xcw = new System.Windows.Controls.ColumnDefinition();
      // Column widths scale by ScaleX alone, unlike the fonts, which use the smaller of the two
      // factors.
      xcw.Width = new System.Windows.GridLength(130 * ScaleX);
      gr0.ColumnDefinitions.Add(xcw);
      xcw = new System.Windows.Controls.ColumnDefinition();
      xcw.Width = new System.Windows.GridLength(140 * ScaleX);
      gr0.ColumnDefinitions.Add(xcw);

      // clr is the index of the row being filled. Starting at -1 makes the first ++clr land on row
      // 0, and after the last row it equals the row count minus one.
      int clr = -1;
      // gr1 is the outer container. It is a single cell holding the Viewbox, and its margin and
      // size fix where the block sits on Page.
      System.Windows.Controls.Grid gr1 = new System.Windows.Controls.Grid();
      gr1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
      gr1.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

      System.Windows.Controls.Viewbox vb = new System.Windows.Controls.Viewbox();

      // Left and top are converted through ScaleHorizontal and ScaleVertical, while right and bottom pass into the
      // margin unchanged.
      gr1.Margin = new System.Windows.Thickness(marginLeft, marginTop, rightEdge, bottomEdge);
      gr1.Width = width * WidthScale;
      gr1.Height = height * HeightScale;
      gr1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

      System.Windows.Controls.Grid.SetRow(vb, 0);
      System.Windows.Controls.Grid.SetColumn(vb, 0);
      vb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      // With Stretch.Fill, the Viewbox scales gr0 to fill its cell on each axis independently, so
      // the table's aspect ratio is not kept.
      vb.Stretch = System.Windows.Media.Stretch.Fill;

      // A new RowDefinition has the default star height. Because gr0 has a fixed Height, all rows
      // share that height equally, so adding the optional state row makes every row shorter.
      gr0.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
      ++clr;

      // Every column-0 label uses the same style: bold, Fonts.zch, SmallFontSize2 and DegreeColor.
      // Column-1 values use TextColor.
      System.Windows.Controls.TextBlock tb0 = new System.Windows.Controls.TextBlock();
      tb0.FontSize = SmallFontSize2;
      tb0.FontFamily = Fonts.zch;
      tb0.FontWeight = System.Windows.FontWeights.Bold;
      tb0.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb0.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      // BorderPadLeft is the only margin on every cell, giving each label and value the same left
      // inset inside its column.
      tb0.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      tb0.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
      System.Windows.Controls.Grid.SetRow(tb0, clr);
      System.Windows.Controls.Grid.SetColumn(tb0, 0);
      tb0.Text = rc[0];
      gr0.Children.Add(tb0);

      System.Windows.Controls.TextBlock tb1 = new System.Windows.Controls.TextBlock();
      tb1.FontSize = SmallFontSize2;
      tb1.FontFamily = Fonts.zch;
      tb1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb1.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      tb1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
      System.Windows.Controls.Grid.SetRow(tb1, clr);
      System.Windows.Controls.Grid.SetColumn(tb1, 1);
      // Casting ActiveSet.Sex to int indexes SexNames directly, so the enum's numeric values must
      // match the order of SexNames.
      tb1.Text = SexNames[(int)GlobalFunction.ActiveSet.Sex];
      gr0.Children.Add(tb1);

      gr0.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
      ++clr;

      System.Windows.Controls.TextBlock tb2 = new System.Windows.Controls.TextBlock();
      tb2.FontSize = SmallFontSize2;
      tb2.FontFamily = Fonts.zch;
      tb2.FontWeight = System.Windows.FontWeights.Bold;
      tb2.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb2.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb2.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      tb2.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
      System.Windows.Controls.Grid.SetRow(tb2, clr);
      System.Windows.Controls.Grid.SetColumn(tb2, 0);
      tb2.Text = rc[1];
      gr0.Children.Add(tb2);

      double Tob;
      string msg;
      DtType bDay;

      // The Astronomy field is replaced with a new instance on every call, and any other member
      // that reads the field afterwards sees this instance.
      Astronomy = new Astronomy();

      // SunRise is given the birth's day number, and bDay receives the converted date. Only
      // bDay.Day is compared afterwards; it decides whether the date and weekday rows print a
      // single day or a pair.
      Tob = Astronomy.SunRise(GlobalFunction.ActiveSet.DayNum);
      msg = "";
      bDay = default(DtType);

      bDay.NumToDateType(Tob);

      // When the converted day equals the birth day, the date prints as DateToStr gives it.
      // Otherwise the day number of the calendar day before DOB is prefixed with a hyphen. DOB on
      // 1 March of a non-leap year gives the prefix "28-", because the step back goes through
      // DateTime and rolls over month and year.
      if (bDay.Day == GlobalFunction.ActiveSet.DOB.Day)
      {
        msg = GlobalFunction.ActiveSet.DOB.DateToStr();
      }
      else
      {
        // The DateTime constructor throws ArgumentOutOfRangeException if DOB holds a year, month
        // or day outside the calendar's range.
        DateTime nt = new DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, GlobalFunction.ActiveSet.DOB.Day);
        nt = nt.AddDays(-1);
        msg = nt.Day.ToString() + "-" + GlobalFunction.ActiveSet.DOB.DateToStr();
      }

      System.Windows.Controls.TextBlock tb3 = new System.Windows.Controls.TextBlock();
      // Value text uses Fonts.zdx at CellFontSize. Where a unit word follows a value, that word is
      // a separate Run in Fonts.zch at SmallFontSize2.
      tb3.FontSize = CellFontSize;
      tb3.FontFamily = Fonts.zdx;
      tb3.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb3.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb3.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      tb3.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
      System.Windows.Controls.Grid.SetRow(tb3, clr);
      System.Windows.Controls.Grid.SetColumn(tb3, 1);
      tb3.Text = msg;

      gr0.Children.Add(tb3);

      gr0.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
      ++clr;

      System.Windows.Controls.TextBlock tb4 = new System.Windows.Controls.TextBlock();
      tb4.FontSize = SmallFontSize2;
      tb4.FontFamily = Fonts.zch;
      tb4.FontWeight = System.Windows.FontWeights.Bold;
      tb4.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb4.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb4.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      tb4.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
      System.Windows.Controls.Grid.SetRow(tb4, clr);
      System.Windows.Controls.Grid.SetColumn(tb4, 0);
      tb4.Text = rc[2];
      gr0.Children.Add(tb4);

      // The weekday index is the floor remainder modulo 7 of DayNum plus (dZone/360 − TCor/24)
      // minus 1. The cast to short drops any fractional part, and the result indexes DayNames and
      // WeekdayNames.
      short dayIndex = (short)CalculationHelpers.FloorRemainder(GlobalFunction.ActiveSet.DayNum + (GlobalFunction.ActiveSet.dZone / 360 - GlobalFunction.ActiveSet.TCor / 24) - 1, 7);
      short previousDayIndex = 0;

      if (bDay.Day == GlobalFunction.ActiveSet.DOB.Day)
      {
        msg = DayNames[dayIndex];
      }
      else
      {
        // The previous weekday wraps around: index 0 gives 6, and any other index gives itself
        // minus one, so 3 gives 2.
        if (dayIndex == 0)
        {
          previousDayIndex = 6;
        }
        else
        {
          previousDayIndex = (short)(dayIndex - 1);
        }
        // The pair prints WeekdayNames for the earlier day, then Separator, then DayNames for the
        // current day, matching the two-day form of the date row.
        msg = WeekdayNames[previousDayIndex] + Separator + DayNames[dayIndex];
      }

      System.Windows.Controls.TextBlock tb5 = new System.Windows.Controls.TextBlock();
      tb5.FontSize = SmallFontSize2;
      tb5.FontFamily = Fonts.zch;
      tb5.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb5.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb5.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      tb5.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
      System.Windows.Controls.Grid.SetRow(tb5, clr);
      System.Windows.Controls.Grid.SetColumn(tb5, 1);
      tb5.Text = msg;
      gr0.Children.Add(tb5);

      gr0.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
      ++clr;

      System.Windows.Controls.TextBlock tb6 = new System.Windows.Controls.TextBlock();
      tb6.FontSize = SmallFontSize2;
      tb6.FontFamily = Fonts.zch;
      tb6.FontWeight = System.Windows.FontWeights.Bold;
      tb6.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb6.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb6.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      tb6.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
      System.Windows.Controls.Grid.SetRow(tb6, clr);
      System.Windows.Controls.Grid.SetColumn(tb6, 0);
      tb6.Text = rc[3];
      gr0.Children.Add(tb6);

      // tb7 sets no font of its own. Each Run carries its own family and size, so the number and
      // its unit can be styled differently within one cell.
      System.Windows.Controls.TextBlock tb7 = new System.Windows.Controls.TextBlock();
      tb7.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb7.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb7.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      System.Windows.Controls.Grid.SetRow(tb7, clr);
      System.Windows.Controls.Grid.SetColumn(tb7, 1);

      Run r1 = new Run();
      r1.FontFamily = Fonts.zdx;
      // Time of birth, followed by TimeUnitLabels[0]; the same unit follows both correction rows
      // further down.
      r1.Text = GlobalFunction.ActiveSet.TOB.TimeToStrFull();
      r1.FontSize = CellFontSize;
      r1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
      tb7.Inlines.Add(r1);

      r1 = new Run();
      r1.FontFamily = Fonts.zch;
      // The leading space separates the unit word from the number in the preceding Run.
      r1.Text = " " + TimeUnitLabels[0];
      r1.FontSize = SmallFontSize2;
      r1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
      tb7.Inlines.Add(r1);

      gr0.Children.Add(tb7);

      gr0.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
      ++clr;

      System.Windows.Controls.TextBlock tb8 = new System.Windows.Controls.TextBlock();
      tb8.FontSize = SmallFontSize2;
      tb8.FontFamily = Fonts.zch;
      tb8.FontWeight = System.Windows.FontWeights.Bold;
      tb8.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb8.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb8.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      tb8.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
      System.Windows.Controls.Grid.SetRow(tb8, clr);
      System.Windows.Controls.Grid.SetColumn(tb8, 0);
      tb8.Text = rc[4];
      gr0.Children.Add(tb8);

      // Tob is reused and now holds the value TimeToGhati returns for the birth date and time. The
      // sunrise value is no longer needed once bDay was filled from it.
      Tob = Astronomy.TimeToGhati(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);

      // The formatted text is written into msg through the out parameter, replacing the weekday
      // text it held before.
      helpers.FormatHourMinuteSecondRound(Tob, out msg);

      System.Windows.Controls.TextBlock tb9 = new System.Windows.Controls.TextBlock();
      tb9.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb9.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb9.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      System.Windows.Controls.Grid.SetRow(tb9, clr);
      System.Windows.Controls.Grid.SetColumn(tb9, 1);

      r1 = new Run();
      r1.FontFamily = Fonts.zdx;
      r1.Text = msg;
      r1.FontSize = CellFontSize;
      r1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
      tb9.Inlines.Add(r1);

      r1 = new Run();
      r1.FontFamily = Fonts.zch;
      // This row takes TimeUnitLabels[1], the only use of that index in this method.
      r1.Text = " " + TimeUnitLabels[1];
      r1.FontSize = SmallFontSize2;
      r1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
      tb9.Inlines.Add(r1);

      gr0.Children.Add(tb9);

      gr0.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
      ++clr;

      System.Windows.Controls.TextBlock tb10 = new System.Windows.Controls.TextBlock();
      tb10.FontSize = SmallFontSize2;
      tb10.FontFamily = Fonts.zch;
      tb10.FontWeight = System.Windows.FontWeights.Bold;
      tb10.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb10.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb10.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      tb10.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
      System.Windows.Controls.Grid.SetRow(tb10, clr);
      System.Windows.Controls.Grid.SetColumn(tb10, 0);
      // The city row uses rc[6], and the country row after it uses rc[5], so the printed order
      // differs from the array order. Any change to resource segment order must keep this mapping.
      tb10.Text = rc[6];
      gr0.Children.Add(tb10);

      System.Windows.Controls.TextBlock tb11 = new System.Windows.Controls.TextBlock();
      tb11.FontSize = CellFontSize;
      tb11.FontFamily = Fonts.zdx;
      tb11.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb11.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb11.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      tb11.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
      System.Windows.Controls.Grid.SetRow(tb11, clr);
      System.Windows.Controls.Grid.SetColumn(tb11, 1);
      tb11.Text = GlobalFunction.ActiveSet.City;
      gr0.Children.Add(tb11);

      // The state row is added only when ActiveSet.State is not equal to "". When present, it sits
      // between the city and country rows and shifts every later row down by one. A null State
      // also passes this test, so it still adds a row.
      if (GlobalFunction.ActiveSet.State != "")
      {
        gr0.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
        ++clr;

        // Unlike the other labels, tb12 sets no FontWeight, so the state label prints in the
        // default weight.
        System.Windows.Controls.TextBlock tb12 = new System.Windows.Controls.TextBlock();
        tb12.FontSize = SmallFontSize2;
        tb12.FontFamily = Fonts.zch;
        tb12.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        tb12.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        tb12.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
        tb12.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
        System.Windows.Controls.Grid.SetRow(tb12, clr);
        System.Windows.Controls.Grid.SetColumn(tb12, 0);
        // The last array element is the State resource segment, which was appended after the
        // lBirthDetails segments.
        tb12.Text = rc[rc.Length - 1];
        gr0.Children.Add(tb12);

        System.Windows.Controls.TextBlock tb13 = new System.Windows.Controls.TextBlock();
        tb13.FontSize = CellFontSize;
        tb13.FontFamily = Fonts.zdx;
        tb13.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        tb13.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        tb13.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
        tb13.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
        System.Windows.Controls.Grid.SetRow(tb13, clr);
        System.Windows.Controls.Grid.SetColumn(tb13, 1);
        tb13.Text = GlobalFunction.ActiveSet.State;
        gr0.Children.Add(tb13);
      }

      gr0.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
      ++clr;
      System.Windows.Controls.TextBlock tb14 = new System.Windows.Controls.TextBlock();
      tb14.FontSize = SmallFontSize2;
      tb14.FontFamily = Fonts.zch;
      tb14.FontWeight = System.Windows.FontWeights.Bold;
      tb14.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb14.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb14.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      tb14.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
      System.Windows.Controls.Grid.SetRow(tb14, clr);
      System.Windows.Controls.Grid.SetColumn(tb14, 0);
      tb14.Text = rc[5];
      gr0.Children.Add(tb14);

      System.Windows.Controls.TextBlock tb15 = new System.Windows.Controls.TextBlock();
      tb15.FontSize = CellFontSize;
      tb15.FontFamily = Fonts.zdx;
      tb15.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb15.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb15.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      tb15.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
      System.Windows.Controls.Grid.SetRow(tb15, clr);
      System.Windows.Controls.Grid.SetColumn(tb15, 1);
      tb15.Text = GlobalFunction.ActiveSet.Country;
      gr0.Children.Add(tb15);

      gr0.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
      ++clr;
      System.Windows.Controls.TextBlock tb16 = new System.Windows.Controls.TextBlock();
      tb16.FontSize = SmallFontSize2;
      tb16.FontFamily = Fonts.zch;
      tb16.FontWeight = System.Windows.FontWeights.Bold;
      tb16.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb16.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb16.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      tb16.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
      System.Windows.Controls.Grid.SetRow(tb16, clr);
      System.Windows.Controls.Grid.SetColumn(tb16, 0);
      tb16.Text = rc[7];
      gr0.Children.Add(tb16);

      // The latitude text is followed by a direction word. The direction enum goes through
      // GlobalFunction.DirectionLbl to an index into the DirectionLabelsFullNm segments. That
      // resource is expanded again for each of the three coordinate rows.
      msg = GlobalFunction.ActiveSet.Latitude.LatLongToStrShort();

      System.Windows.Controls.TextBlock tb17 = new System.Windows.Controls.TextBlock();
      tb17.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb17.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb17.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      System.Windows.Controls.Grid.SetRow(tb17, clr);
      System.Windows.Controls.Grid.SetColumn(tb17, 1);

      r1 = new Run();
      r1.FontFamily = Fonts.zdx;
      r1.Text = msg;
      r1.FontSize = CellFontSize;
      r1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
      tb17.Inlines.Add(r1);

      r1 = new Run();
      r1.FontFamily = Fonts.zch;
      r1.Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)];
      r1.FontSize = SmallFontSize2;
      r1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
      tb17.Inlines.Add(r1);

      gr0.Children.Add(tb17);

      gr0.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
      ++clr;
      System.Windows.Controls.TextBlock tb18 = new System.Windows.Controls.TextBlock();
      tb18.FontSize = SmallFontSize2;
      tb18.FontFamily = Fonts.zch;
      tb18.FontWeight = System.Windows.FontWeights.Bold;
      tb18.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb18.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb18.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      tb18.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
      System.Windows.Controls.Grid.SetRow(tb18, clr);
      System.Windows.Controls.Grid.SetColumn(tb18, 0);
      tb18.Text = rc[8];
      gr0.Children.Add(tb18);

      // Longitude uses the same two-Run layout and direction lookup as latitude.
      msg = GlobalFunction.ActiveSet.Longitude.LatLongToStrShort();

      System.Windows.Controls.TextBlock tb19 = new System.Windows.Controls.TextBlock();
      tb19.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb19.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb19.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      System.Windows.Controls.Grid.SetRow(tb19, clr);
      System.Windows.Controls.Grid.SetColumn(tb19, 1);

      r1 = new Run();
      r1.FontFamily = Fonts.zdx;
      r1.Text = msg;
      r1.FontSize = CellFontSize;
      r1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
      tb19.Inlines.Add(r1);

      r1 = new Run();
      r1.FontFamily = Fonts.zch;
      r1.Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)];
      r1.FontSize = SmallFontSize2;
      r1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
      tb19.Inlines.Add(r1);

      gr0.Children.Add(tb19);

      gr0.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
      ++clr;
      System.Windows.Controls.TextBlock tb20 = new System.Windows.Controls.TextBlock();
      tb20.FontSize = SmallFontSize2;
      tb20.FontFamily = Fonts.zch;
      tb20.FontWeight = System.Windows.FontWeights.Bold;
      tb20.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb20.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb20.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      tb20.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
      System.Windows.Controls.Grid.SetRow(tb20, clr);
      System.Windows.Controls.Grid.SetColumn(tb20, 0);
      tb20.Text = rc[9];
      gr0.Children.Add(tb20);

      // Zone is formatted with LatLongToStrShort and a direction word, so it prints in the same
      // value-plus-direction form as the coordinates.
      msg = GlobalFunction.ActiveSet.Zone.LatLongToStrShort();

      System.Windows.Controls.TextBlock tb21 = new System.Windows.Controls.TextBlock();
      tb21.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb21.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb21.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      System.Windows.Controls.Grid.SetRow(tb21, clr);
      System.Windows.Controls.Grid.SetColumn(tb21, 1);

      r1 = new Run();
      r1.FontFamily = Fonts.zdx;
      r1.Text = msg;
      r1.FontSize = CellFontSize;
      r1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
      tb21.Inlines.Add(r1);

      r1 = new Run();
      r1.FontFamily = Fonts.zch;
      r1.Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)];
      r1.FontSize = SmallFontSize2;
      r1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
      tb21.Inlines.Add(r1);

      gr0.Children.Add(tb21);

      gr0.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
      ++clr;

      System.Windows.Controls.TextBlock tb22 = new System.Windows.Controls.TextBlock();
      tb22.FontSize = SmallFontSize2;
      tb22.FontFamily = Fonts.zch;
      tb22.FontWeight = System.Windows.FontWeights.Bold;
      tb22.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb22.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb22.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      tb22.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
      System.Windows.Controls.Grid.SetRow(tb22, clr);
      System.Windows.Controls.Grid.SetColumn(tb22, 0);
      tb22.Text = rc[10];
      gr0.Children.Add(tb22);

      // The rc[10] row shows TotCor minus TCor, and the rc[11] row shows TCor itself, so the two
      // printed values add up to TotCor. For example, TotCor 5.5 and TCor 0.5 pass 5.0 and 0.5 to
      // FormatSignedHms.
      helpers.FormatSignedHms(GlobalFunction.ActiveSet.TotCor - GlobalFunction.ActiveSet.TCor, out msg);

      System.Windows.Controls.TextBlock tb23 = new System.Windows.Controls.TextBlock();
      tb23.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb23.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb23.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      System.Windows.Controls.Grid.SetRow(tb23, clr);
      System.Windows.Controls.Grid.SetColumn(tb23, 1);

      r1 = new Run();
      r1.FontFamily = Fonts.zdx;
      r1.Text = msg;
      r1.FontSize = CellFontSize;
      r1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
      tb23.Inlines.Add(r1);

      r1 = new Run();
      r1.FontFamily = Fonts.zch;
      r1.Text = " " + TimeUnitLabels[0];
      r1.FontSize = SmallFontSize2;
      r1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
      tb23.Inlines.Add(r1);

      gr0.Children.Add(tb23);

      gr0.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
      ++clr;
      System.Windows.Controls.TextBlock tb24 = new System.Windows.Controls.TextBlock();
      tb24.FontSize = SmallFontSize2;
      tb24.FontFamily = Fonts.zch;
      tb24.FontWeight = System.Windows.FontWeights.Bold;
      tb24.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb24.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb24.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      tb24.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
      System.Windows.Controls.Grid.SetRow(tb24, clr);
      System.Windows.Controls.Grid.SetColumn(tb24, 0);
      tb24.Text = rc[11];
      gr0.Children.Add(tb24);

      helpers.FormatSignedHms(GlobalFunction.ActiveSet.TCor, out msg);

      System.Windows.Controls.TextBlock tb25 = new System.Windows.Controls.TextBlock();
      tb25.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb25.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb25.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      System.Windows.Controls.Grid.SetRow(tb25, clr);
      System.Windows.Controls.Grid.SetColumn(tb25, 1);

      r1 = new Run();
      r1.FontFamily = Fonts.zdx;
      r1.Text = msg;
      r1.FontSize = CellFontSize;
      r1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
      tb25.Inlines.Add(r1);

      r1 = new Run();
      r1.FontFamily = Fonts.zch;
      r1.Text = " " + TimeUnitLabels[0];
      r1.FontSize = SmallFontSize2;
      r1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
      tb25.Inlines.Add(r1);

      gr0.Children.Add(tb25);

      // gPackageType is a shared global. It is set to 12 immediately before the Teva call and
      // stays 12 afterwards for any later reader.
      GlobalFunction.gPackageType = 12;
      Teva gTeva = new Teva();
      // Of the seven outputs, only the ayanamsa type and value are used here; the planet degree
      // and data arrays are not read.
      gTeva.CallPlanetDegreeCalc(out double[] planetDegrees, out byte[] planetData1, out byte[] planetData2, out byte[] planetData3, out int[] planetData4, out int ayanamsaType, out double ayanamsaValue);

      string ayanamsaText = "";

      // Types below 10 name their own entry in AyanamsaNames. Types 10 and above use
      // AyanamsaNames[10] followed by the offset, so type 13 prints AyanamsaNames[10] then "3".
      // Both forms end with a space and MiscStrings[1]. A negative type falls into the first
      // branch.
      if (ayanamsaType < 10)
      {
        ayanamsaText = AyanamsaNames[ayanamsaType] + " " + MiscStrings[1];
      }
      else
      {
        ayanamsaText = AyanamsaNames[10] + (ayanamsaType - 10) + " " + MiscStrings[1];
      }

      System.Windows.Controls.TextBlock tb26 = new System.Windows.Controls.TextBlock();

      tb26 = new System.Windows.Controls.TextBlock();

      gr0.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
      ++clr;
      tb26.FontSize = SmallFontSize2;
      tb26.FontFamily = Fonts.zch;
      tb26.FontWeight = System.Windows.FontWeights.Bold;
      tb26.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb26.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb26.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      tb26.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
      System.Windows.Controls.Grid.SetRow(tb26, clr);
      System.Windows.Controls.Grid.SetColumn(tb26, 0);
      // This label is built from AyanamsaNames and MiscStrings rather than taken from rc. It keeps
      // the bold DegreeColor style of the array labels.
      tb26.Text = ayanamsaText;
      gr0.Children.Add(tb26);

      // The ayanamsa value goes through the same signed formatter as the two corrections, but it
      // is set as plain Text with no unit Run after it.
      helpers.FormatSignedHms(ayanamsaValue, out msg);

      System.Windows.Controls.TextBlock tb27 = new System.Windows.Controls.TextBlock();
      tb27.FontSize = CellFontSize;
      tb27.FontFamily = Fonts.zdx;
      tb27.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.TextColor);
      tb27.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
      tb27.VerticalAlignment = System.Windows.VerticalAlignment.Center;
      tb27.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
      tb27.Text = msg;
      System.Windows.Controls.Grid.SetRow(tb27, clr);
      System.Windows.Controls.Grid.SetColumn(tb27, 1);
      gr0.Children.Add(tb27);

      // The rule helpers run only after the last row, so the counts include every row.
      // AddVerticalRules receives 0, the row count clr + 1 (13 rows without a state, 14 with one)
      // and column 1. AddRangeRowRules receives 0, ruleColumn + 1 = 2 and the last row index clr.
      int ruleColumn = 1;
      AddVerticalRules(ref gr0, 0, clr + 1, ruleColumn);
      AddRangeRowRules(ref gr0, 0, ruleColumn + 1, clr);

      // The nesting is gr0 inside the Viewbox, the Viewbox inside gr1, and gr1 on Page. Nothing
      // appears until gr1 is added to Page.
      vb.Child = gr0;
      gr1.Children.Add(vb);

      Page.Children.Add(gr1);
      #endregion
    }
    #endregion
    #endregion
  }
}

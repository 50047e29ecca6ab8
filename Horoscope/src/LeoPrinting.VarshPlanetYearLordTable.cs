/*
 * Builds a seven-column WPF table of planet data and appends it to Page, sized to a target width
 * and height. ComputeScale sets ScaleX and ScaleY, and the font sizes and column widths are
 * derived from them. Localized strings from LanguageResources supply the title, the header labels
 * and the label of the last row. CallPlanetDegreeCalc runs twice, each time after the global
 * package type and active set are switched; the ten planet rows and one extra row read the second
 * run's outputs together with the Retro and Combust flags of GlobalFunction.VarshPhalSet. The
 * finished grid is wrapped in a Border, then a filling Viewbox, then an outer one-cell grid that
 * carries the margins.
 */
namespace Horoscope
{
  using System;
  using System.Data;
  using System.Text;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Markup;
  using System.Windows.Media;
  using System.Windows.Controls.Primitives;
  using System.Resources;
  using DallaRa;
  public sealed partial class LeoPrinting : UserControl, IComponentConnector
  {
    /// <summary>
    /// Lays out a table of 14 rows: a title spanning rows 0 and 1, a header in row 2, planet rows 3
    /// to 12, and a final row 13 for entry 10 of the computed arrays. The lookups use array
    /// positions 0 to 10, so the calculation outputs, Retro and Combust need at least 11 entries,
    /// and each name table must cover every value stored in them; otherwise an
    /// IndexOutOfRangeException ends the build before anything reaches Page. BaseOffset, the five
    /// font-size fields, MonthTitle, Latitudes and two GlobalFunction globals are changed along the
    /// way.
    /// </summary>
    private void BuildHoroscopeGrid4(double mleft, double mtop, double mright, double mbottom, double _width, double _height)
    {
      double unscaledLeft = mleft;
      double rightMargin = mtop;
      double bottomMargin = mbottom;
      this.BaseOffset = 0;
      // ComputeScale runs before any use of ScaleX or ScaleY below; the font sizes and column
      // widths read those fields directly.
      this.ComputeScale(_width, _height);
      // Only the first two margins of grid2 go through GetX and GetY, taken from mleft and mright.
      // The third and fourth, taken from mtop and mbottom, are used as received, unscaled.
      double scaledLeft = (double) this.GetX(unscaledLeft);
      double scaledTop = (double) this.GetY(mright);
      // The font scale is the smaller of ScaleX and ScaleY, so text never exceeds either factor.
      // Column widths below use ScaleX alone, so text and columns can scale by different amounts.
      double fontScale = this.ScaleX;
      if (this.ScaleX > this.ScaleY)
        fontScale = this.ScaleY;
      // Each size adds Padding to its base, multiplies by fontScale, and the int cast truncates.
      // For example, a base of 10 with Padding 2 and fontScale 0.85 gives 12 * 0.85 = 10.2, stored
      // as 10.
      this.SmallFontSize2 = (int) ((double) (this.BaseSize + this.Padding) * fontScale);
      this.HeaderFontSize = (int) ((double) (this.HeaderFontBase + this.Padding) * fontScale);
      this.LabelFontSize = (int) ((double) (this.LabelBaseSize + this.Padding) * fontScale);
      this.TitleFontSize2 = (int) ((double) (this.TitleBaseSize + this.Padding) * fontScale);
      this.CellFontSize = (int) ((double) (this.ValueBaseSize + this.Padding) * fontScale);
      string timeText = "";
      Grid grid1 = new Grid();
      // The table grid, the Viewbox and the outer grid all get the same width * WidthScale by height *
      // HeightScale box.
      grid1.Width = _width * this.WidthScale;
      grid1.Height = _height * this.HeightScale;
      // The seven widths are 45, 20, 70, 60, 40, 75 and 20 times ScaleX, 330 * ScaleX in all; with
      // ScaleX 1.5 the columns total 495. They are fixed widths, so their sum does not depend on
      // the Width given to grid1 above.
      grid1.ColumnDefinitions.Add(new ColumnDefinition()
      {
        Width = new GridLength(45.0 * this.ScaleX)
      });
      grid1.ColumnDefinitions.Add(new ColumnDefinition()
      {
        Width = new GridLength(20.0 * this.ScaleX)
      });
      grid1.ColumnDefinitions.Add(new ColumnDefinition()
      {
        Width = new GridLength(70.0 * this.ScaleX)
      });
      grid1.ColumnDefinitions.Add(new ColumnDefinition()
      {
        Width = new GridLength(60.0 * this.ScaleX)
      });
      grid1.ColumnDefinitions.Add(new ColumnDefinition()
      {
        Width = new GridLength(40.0 * this.ScaleX)
      });
      grid1.ColumnDefinitions.Add(new ColumnDefinition()
      {
        Width = new GridLength(75.0 * this.ScaleX)
      });
      grid1.ColumnDefinitions.Add(new ColumnDefinition()
      {
        Width = new GridLength(20.0 * this.ScaleX)
      });
      // newRow holds the index of the last added row definition. Starting at -1, the first
      // increment yields 0, and after the two title rows it is 1.
      int newRow = -1;
      StackPanel stackPanel1 = new StackPanel();
      stackPanel1.Orientation = Orientation.Vertical;
      stackPanel1.HorizontalAlignment = HorizontalAlignment.Center;
      // grid2 is a single-cell outer container; its margin positions the table on Page, and the
      // Viewbox sits in its one cell.
      Grid grid2 = new Grid();
      grid2.RowDefinitions.Add(new RowDefinition());
      grid2.ColumnDefinitions.Add(new ColumnDefinition());
      Viewbox viewbox = new Viewbox();
      grid2.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
      grid2.Width = _width * this.WidthScale;
      grid2.Height = _height * this.HeightScale;
      grid2.HorizontalAlignment = HorizontalAlignment.Stretch;
      Grid.SetRow((UIElement) viewbox, 0);
      Grid.SetColumn((UIElement) viewbox, 0);
      viewbox.Width = _width * this.WidthScale;
      viewbox.Height = _height * this.HeightScale;
      viewbox.HorizontalAlignment = HorizontalAlignment.Left;
      // Stretch.Fill scales the bordered table separately in each direction to the Viewbox size,
      // so the table's aspect ratio is not kept.
      viewbox.Stretch = Stretch.Fill;
      grid1.RowDefinitions.Add(new RowDefinition());
      ++newRow;
      grid1.RowDefinitions.Add(new RowDefinition());
      ++newRow;
      TextBlock child1 = new TextBlock();
      child1.FontSize = (double) this.TitleFontSize2;
      child1.FontFamily = this.Fonts.TextFamily06;
      child1.FontWeight = this.GetFontWeight(this.Fonts.TextStyle06);
      child1.FontStyle = this.GetFontStyle(this.Fonts.TextStyle06);
      child1.HorizontalAlignment = HorizontalAlignment.Center;
      child1.VerticalAlignment = VerticalAlignment.Center;
      child1.Foreground = (Brush) new SolidColorBrush(ChartData.ChartColors.HeaderColor);
      Grid.SetRow((UIElement) child1, 0);
      // The title covers rows 0 and 1 and all seven columns, centred in that area.
      Grid.SetRowSpan((UIElement) child1, 2);
      Grid.SetColumn((UIElement) child1, 0);
      Grid.SetColumnSpan((UIElement) child1, 7);
      // Part 9 of the split PrnPlanetDegStr resource is the title text, so the split must yield at
      // least ten parts.
      child1.Text = ChartData.SplitResourceText(this.LanguageResources.GetString("PrnPlanetDegStr"), ref this.LanguageResources)[9];
      grid1.Children.Add((UIElement) child1);
      // MonthTitle and Latitudes are stored in fields rather than locals; MonthTitle later labels
      // the final row built after the planet loop.
      this.MonthTitle = ChartData.SplitResourceText(this.LanguageResources.GetString("AstroMunthaNm"), ref this.LanguageResources)[0];
      this.Latitudes = ChartData.SplitResourceText(this.LanguageResources.GetString("PrnVPlanetDegreeStr"), ref this.LanguageResources);
      string[] strArray1 = new string[7];
      // The header labels are entries 6 to 12 of Latitudes, one per column; Array.Copy throws an
      // ArgumentException when Latitudes has fewer than 13 entries.
      Array.Copy((Array) this.Latitudes, 6, (Array) strArray1, 0, 7);
      grid1.RowDefinitions.Add(new RowDefinition());
      ++newRow;
      // strArray1 has exactly seven entries, so this loop writes one header cell into each column
      // of row 2.
      for (int index = 0; index < strArray1.Length; ++index)
      {
        TextBlock child2 = new TextBlock();
        child2.FontSize = (double) this.HeaderFontSize;
        child2.FontFamily = this.Fonts.TextFamily08;
        child2.FontWeight = this.GetFontWeight(this.Fonts.TextStyle08);
        child2.FontStyle = this.GetFontStyle(this.Fonts.TextStyle08);
        child2.HorizontalAlignment = HorizontalAlignment.Left;
        child2.VerticalAlignment = VerticalAlignment.Center;
        // BorderPadLeft indents the text from the left edge of its column; every header and body
        // cell gets the same left margin.
        child2.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
        child2.Foreground = (Brush) new SolidColorBrush(ChartData.ChartColors.HeaderColor);
        Grid.SetRow((UIElement) child2, newRow);
        Grid.SetColumn((UIElement) child2, index);
        child2.Text = strArray1[index];
        grid1.Children.Add((UIElement) child2);
      }
      // gPackageType and ActiveSet are global state assigned before each CallPlanetDegreeCalc,
      // which takes no input arguments. After this method they stay at 3 and VarshPhalSet for any
      // code that runs next.
      GlobalFunction.gPackageType = 12;
      GlobalFunction.ActiveSet = null;
      GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
      double[] td1;
      byte[] p1;
      byte[] p2;
      byte[] p3;
      int[] p5;
      int h1;
      double h2;
      Teva teva = new Teva();
      teva.CallPlanetDegreeCalc(out td1, out p1, out p2, out p3, out p5, out h1, out h2);
      GlobalFunction.gPackageType = 3;
      GlobalFunction.ActiveSet = null;
      GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
      double[] td3;
      byte[] p6;
      byte[] p7;
      byte[] p8;
      int[] p10;
      int h3;
      double h4;
      // Both calls share one Teva instance. Every cell below is filled from this second call's
      // td3, p6, p7 and p10, or from Retro and Combust in GlobalFunction.VarshPhalSet.
      teva.CallPlanetDegreeCalc(out td3, out p6, out p7, out p8, out p10, out h3, out h4);
      // One CalculationHelpers instance is reused for all eleven formatted time strings.
      CalculationHelpers calculationHelpers = new CalculationHelpers();
      // Entries 0 to 9 each get one row with seven cells, one per column. Entry 10 is laid out
      // separately after the loop, with a different label and a fixed retro cell.
      for (int index = 0; index < 10; ++index)
      {
        grid1.RowDefinitions.Add(new RowDefinition());
        ++newRow;
        TextBlock child2 = new TextBlock();
        child2.FontSize = (double) this.LabelFontSize;
        child2.FontFamily = this.Fonts.TextFamily03;
        child2.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
        child2.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
        child2.HorizontalAlignment = HorizontalAlignment.Left;
        child2.VerticalAlignment = VerticalAlignment.Center;
        child2.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
        child2.Foreground = (Brush) new SolidColorBrush(ChartData.ChartColors.DegreeColor);
        Grid.SetRow((UIElement) child2, newRow);
        Grid.SetColumn((UIElement) child2, 0);
        // Column 0 holds the planet name from PlanetNames2 in the label font and DegreeColor,
        // unlike the data cells, which use TextColor.
        child2.Text = this.PlanetNames2[index];
        grid1.Children.Add((UIElement) child2);
        TextBlock textBlock1 = new TextBlock();
        textBlock1.FontSize = (double) this.SmallFontSize2;
        textBlock1.FontFamily = this.Fonts.TextFamily05;
        textBlock1.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
        textBlock1.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
        textBlock1.HorizontalAlignment = HorizontalAlignment.Left;
        textBlock1.VerticalAlignment = VerticalAlignment.Center;
        textBlock1.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
        textBlock1.Foreground = (Brush) new SolidColorBrush(ChartData.ChartColors.TextColor);
        Grid.SetRow((UIElement) textBlock1, newRow);
        Grid.SetColumn((UIElement) textBlock1, 1);
        // The retro column maps the byte flag Retro[index] of VarshPhalSet to a display string
        // through RetroNames.
        textBlock1.Text = this.RetroNames[(int) GlobalFunction.VarshPhalSet.Retro[index]];
        grid1.Children.Add((UIElement) textBlock1);
        TextBlock textBlock2 = new TextBlock();
        textBlock2.FontSize = (double) this.SmallFontSize2;
        textBlock2.FontFamily = this.Fonts.TextFamily05;
        textBlock2.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
        textBlock2.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
        textBlock2.HorizontalAlignment = HorizontalAlignment.Left;
        textBlock2.VerticalAlignment = VerticalAlignment.Center;
        textBlock2.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
        textBlock2.Foreground = (Brush) new SolidColorBrush(ChartData.ChartColors.TextColor);
        Grid.SetRow((UIElement) textBlock2, newRow);
        Grid.SetColumn((UIElement) textBlock2, 2);
        // p6 holds bytes that index RasiNames directly; any value up to 255 can reach this lookup,
        // so RasiNames must cover whatever the calculation stores.
        textBlock2.Text = this.RasiNames[(int) p6[index]];
        grid1.Children.Add((UIElement) textBlock2);
        // Each call overwrites timeText, so its starting empty string is never displayed.
        calculationHelpers.FormatHourMinuteSecondRound(td3[index], out timeText);
        // The time cell and the number cell in column 4 use CellFontSize and TextFamily25 but take
        // weight and style from TextStyle05, like the other data cells.
        TextBlock child3 = new TextBlock();
        child3.FontSize = (double) this.CellFontSize;
        child3.FontFamily = this.Fonts.TextFamily25;
        child3.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
        child3.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
        child3.HorizontalAlignment = HorizontalAlignment.Left;
        child3.VerticalAlignment = VerticalAlignment.Center;
        child3.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
        child3.Foreground = (Brush) new SolidColorBrush(ChartData.ChartColors.TextColor);
        Grid.SetRow((UIElement) child3, newRow);
        Grid.SetColumn((UIElement) child3, 3);
        child3.Text = timeText;
        grid1.Children.Add((UIElement) child3);
        TextBlock child4 = new TextBlock();
        child4.FontSize = (double) this.CellFontSize;
        child4.FontFamily = this.Fonts.TextFamily25;
        child4.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
        child4.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
        child4.HorizontalAlignment = HorizontalAlignment.Left;
        child4.VerticalAlignment = VerticalAlignment.Center;
        child4.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
        child4.Foreground = (Brush) new SolidColorBrush(ChartData.ChartColors.TextColor);
        Grid.SetRow((UIElement) child4, newRow);
        Grid.SetColumn((UIElement) child4, 4);
        // p10 is shown as a plain decimal integer, with no name lookup.
        child4.Text = p10[index].ToString();
        grid1.Children.Add((UIElement) child4);
        TextBlock child5 = new TextBlock();
        child5.FontSize = (double) this.SmallFontSize2;
        child5.FontFamily = this.Fonts.TextFamily05;
        child5.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
        child5.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
        child5.HorizontalAlignment = HorizontalAlignment.Left;
        child5.VerticalAlignment = VerticalAlignment.Center;
        child5.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
        child5.Foreground = (Brush) new SolidColorBrush(ChartData.ChartColors.TextColor);
        Grid.SetRow((UIElement) child5, newRow);
        Grid.SetColumn((UIElement) child5, 5);
        // p7 values index NakshatraNames3 for column 5, the same way p6 indexes RasiNames.
        child5.Text = this.NakshatraNames3[(int) p7[index]];
        grid1.Children.Add((UIElement) child5);
        TextBlock child6 = new TextBlock();
        child6.FontSize = (double) this.SmallFontSize2;
        child6.FontFamily = this.Fonts.TextFamily05;
        child6.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
        child6.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
        child6.HorizontalAlignment = HorizontalAlignment.Left;
        child6.VerticalAlignment = VerticalAlignment.Center;
        child6.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
        child6.Foreground = (Brush) new SolidColorBrush(ChartData.ChartColors.TextColor);
        Grid.SetRow((UIElement) child6, newRow);
        Grid.SetColumn((UIElement) child6, 6);
        // Combust flags come from VarshPhalSet, not from the outputs of either
        // CallPlanetDegreeCalc call.
        child6.Text = this.CombustNames[(int) GlobalFunction.VarshPhalSet.Combust[index]];
        grid1.Children.Add((UIElement) child6);
      }
      // Row 13 shows entry 10 of each array under the MonthTitle label, using the same column
      // layout and fonts as the planet rows.
      grid1.RowDefinitions.Add(new RowDefinition());
      ++newRow;
      TextBlock child7 = new TextBlock();
      child7.Foreground = (Brush) new SolidColorBrush(ChartData.ChartColors.DegreeColor);
      child7.FontSize = (double) this.LabelFontSize;
      child7.FontFamily = this.Fonts.TextFamily03;
      child7.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
      child7.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
      Grid.SetRow((UIElement) child7, newRow);
      Grid.SetColumn((UIElement) child7, 0);
      child7.HorizontalAlignment = HorizontalAlignment.Left;
      child7.VerticalAlignment = VerticalAlignment.Center;
      child7.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
      child7.Text = this.MonthTitle;
      grid1.Children.Add((UIElement) child7);
      TextBlock child8 = new TextBlock();
      child8.Foreground = (Brush) new SolidColorBrush(ChartData.ChartColors.TextColor);
      child8.FontSize = (double) this.SmallFontSize2;
      child8.FontFamily = this.Fonts.TextFamily05;
      child8.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
      child8.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
      Grid.SetRow((UIElement) child8, newRow);
      Grid.SetColumn((UIElement) child8, 1);
      child8.HorizontalAlignment = HorizontalAlignment.Left;
      child8.VerticalAlignment = VerticalAlignment.Center;
      child8.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
      // The retro cell of this row is always RetroNames[0]; it is not looked up from Retro[10].
      child8.Text = this.RetroNames[0];
      grid1.Children.Add((UIElement) child8);
      TextBlock child9 = new TextBlock();
      child9.Foreground = (Brush) new SolidColorBrush(ChartData.ChartColors.TextColor);
      child9.FontSize = (double) this.SmallFontSize2;
      child9.FontFamily = this.Fonts.TextFamily05;
      child9.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
      child9.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
      Grid.SetRow((UIElement) child9, newRow);
      Grid.SetColumn((UIElement) child9, 2);
      child9.HorizontalAlignment = HorizontalAlignment.Left;
      child9.VerticalAlignment = VerticalAlignment.Center;
      child9.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
      // Index 10 is the eleventh entry, so p6, p7, td3, p10 and Combust must each hold at least 11
      // elements.
      child9.Text = this.RasiNames[(int) p6[10]];
      grid1.Children.Add((UIElement) child9);
      // timeText is overwritten again here with the formatted value of td3[10].
      calculationHelpers.FormatHourMinuteSecondRound(td3[10], out timeText);
      TextBlock child10 = new TextBlock();
      child10.Foreground = (Brush) new SolidColorBrush(ChartData.ChartColors.TextColor);
      child10.FontSize = (double) this.CellFontSize;
      child10.FontFamily = this.Fonts.TextFamily25;
      child10.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
      child10.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
      Grid.SetRow((UIElement) child10, newRow);
      Grid.SetColumn((UIElement) child10, 3);
      child10.HorizontalAlignment = HorizontalAlignment.Left;
      child10.VerticalAlignment = VerticalAlignment.Center;
      child10.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
      child10.Text = timeText;
      grid1.Children.Add((UIElement) child10);
      TextBlock child11 = new TextBlock();
      child11.Foreground = (Brush) new SolidColorBrush(ChartData.ChartColors.TextColor);
      child11.FontSize = (double) this.CellFontSize;
      child11.FontFamily = this.Fonts.TextFamily25;
      child11.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
      child11.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
      Grid.SetRow((UIElement) child11, newRow);
      Grid.SetColumn((UIElement) child11, 4);
      child11.HorizontalAlignment = HorizontalAlignment.Left;
      child11.VerticalAlignment = VerticalAlignment.Center;
      child11.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
      child11.Text = p10[10].ToString();
      grid1.Children.Add((UIElement) child11);
      TextBlock child12 = new TextBlock();
      child12.Foreground = (Brush) new SolidColorBrush(ChartData.ChartColors.TextColor);
      child12.FontSize = (double) this.SmallFontSize2;
      child12.FontFamily = this.Fonts.TextFamily05;
      child12.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
      child12.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
      Grid.SetRow((UIElement) child12, newRow);
      Grid.SetColumn((UIElement) child12, 5);
      child12.HorizontalAlignment = HorizontalAlignment.Left;
      child12.VerticalAlignment = VerticalAlignment.Center;
      child12.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
      child12.Text = this.NakshatraNames3[(int) p7[10]];
      grid1.Children.Add((UIElement) child12);
      TextBlock child13 = new TextBlock();
      child13.Foreground = (Brush) new SolidColorBrush(ChartData.ChartColors.TextColor);
      child13.FontSize = (double) this.SmallFontSize2;
      child13.FontFamily = this.Fonts.TextFamily05;
      child13.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
      child13.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
      Grid.SetRow((UIElement) child13, newRow);
      Grid.SetColumn((UIElement) child13, 6);
      child13.HorizontalAlignment = HorizontalAlignment.Left;
      child13.VerticalAlignment = VerticalAlignment.Center;
      child13.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
      child13.Text = this.CombustNames[(int) GlobalFunction.VarshPhalSet.Combust[10]];
      grid1.Children.Add((UIElement) child13);
      // The Border always wraps grid1. Without BordersEnabled it keeps the WPF defaults of zero
      // thickness and no brush, so it draws nothing.
      Border border = new Border();
      if (BordersEnabled)
      {
        border.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
        border.BorderBrush = (Brush) new SolidColorBrush(ChartData.ChartColors.BorderColor);
        border.CornerRadius = new CornerRadius(BorderRadius);
      }
      // With length 6, length + 1 = 7 matches the column count, and newRow + 1 = 14 is the total
      // row count at this point.
      int length = 6;
      // The rules are added after all cells and before grid1 is placed in the Border;
      // AddVerticalRules receives 2, 14 and 6.
      this.AddVerticalRules(ref grid1, 2, newRow + 1, length);
      int[] rows = new int[2]{ 1, 2 };
      // Rows 1 and 2, the second title row and the header row, are passed with a column count of
      // 7.
      this.AddRowRules(ref grid1, rows, length + 1, 2);
      // AddRangeRowRules receives the range 3 to 13, which covers the ten planet rows and the
      // final row.
      this.AddRangeRowRules(ref grid1, 3, length + 1, newRow);
      // grid1 goes inside the border, the border inside the viewbox, the viewbox inside grid2, and
      // grid2 onto Page. Adding to Page last means an exception anywhere above leaves Page
      // unchanged.
      border.Child = (UIElement) grid1;
      viewbox.Child = (UIElement) border;
      grid2.Children.Add((UIElement) viewbox);
      this.Page.Children.Add((UIElement) grid2);
    }
  }
}

/*
 * These methods build regions of a printed page and add each one to Page at scaled margins. Every
 * layout method resets BaseOffset and calls ComputeScale with its width and height before it
 * derives margins and font sizes. The font sizes go into shared fields such as SmallFontSize2,
 * TitleFontSize2 and CellFontSize, which stay set after the method returns. The two yoga karaka
 * methods get a planet order, karaka labels and a strength matrix from one DallaRa.Remedies call.
 * They lay these out in an eleven-column grid, add rule lines, and nest the grid in a Border, a
 * Viewbox and a container Grid. The text methods expand a localized template into segments and
 * show one segment in a justified, wrapping TextBlock, while the title methods pass segment 0 to
 * AddStretchedTitle.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl
	{
      /// <summary>
      /// Builds the yoga karaka table in three parts: a title over grid rows 0 and 1, a header row
      /// (row 2) with two label headings and nine planet headings, and nine data rows (rows 3 to
      /// 11). All data comes from one Remedies call. planetOrder and karakaLabels need at least
      /// nine entries, and strengths needs nine rows of nine values, or the indexing below throws.
      /// The font size fields set here stay in effect for later panels.
      /// </summary>
      private void AddYogaKarakasGridPanel(double left, double right, double top, double bottom, double width, double height)
 {
     // Only left and top go through the scale helpers; right and bottom are used unscaled in the
     // container margin below.
     double leftInput = left;
     double rightMargin = right;
     double bottomMargin = bottom;
     // BaseOffset is reset before ComputeScale so the margins from ScaleHorizontal and ScaleVertical are not skewed by an
     // offset left behind by an earlier panel.
     BaseOffset = 0;
     ComputeScale(width, height);
     double leftMargin = ScaleHorizontal(leftInput);
     double topMargin = ScaleVertical(top);
     // The font scale takes the smaller of ScaleX and ScaleY, so text never grows past the tighter of
     // the two factors. Column widths, however, scale by ScaleX alone.
     double scale = ScaleX;
     if (ScaleX > ScaleY)
         scale = ScaleY;
     // Each size is (base + Padding) * scale, and the int cast drops the fraction. For example,
     // base 10, Padding 2 and scale 0.9 give 10.8, which is stored as 10.
     SmallFontSize2 = (int) ((BaseSize + Padding) * scale);
     HeaderFontSize = (int) ((HeaderFontBase + Padding) * scale);
     LabelFontSize = (int) ((LabelBaseSize + Padding) * scale);
     TitleFontSize2 = (int) ((TitleBaseSize + Padding) * scale);
     CellFontSize = (int) ((ValueBaseSize + Padding) * scale);
     Grid table = new Grid();
     // The table and the container both take width * WidthScale by height * HeightScale, so the
     // Viewbox fills the region the margins place.
     table.Width = width * WidthScale;
     table.Height = height * HeightScale;
     ColumnDefinition columnDef = new ColumnDefinition();
     // Eleven columns: planet name, karaka label, then one column per planet heading. The nominal
     // widths sum to 570, so at ScaleX 1.2 the columns total 684 units before the Viewbox
     // stretches them.
     columnDef.Width = new GridLength(60.0 * ScaleX);
     table.ColumnDefinitions.Add(columnDef);
     columnDef = new ColumnDefinition();
     columnDef.Width = new GridLength(80.0 * ScaleX);
     table.ColumnDefinitions.Add(columnDef);
     columnDef = new ColumnDefinition();
     columnDef.Width = new GridLength(40.0 * ScaleX);
     table.ColumnDefinitions.Add(columnDef);
     columnDef = new ColumnDefinition();
     columnDef.Width = new GridLength(50.0 * ScaleX);
     table.ColumnDefinitions.Add(columnDef);
     columnDef = new ColumnDefinition();
     columnDef.Width = new GridLength(50.0 * ScaleX);
     table.ColumnDefinitions.Add(columnDef);
     columnDef = new ColumnDefinition();
     columnDef.Width = new GridLength(60.0 * ScaleX);
     table.ColumnDefinitions.Add(columnDef);
     columnDef = new ColumnDefinition();
     columnDef.Width = new GridLength(50.0 * ScaleX);
     table.ColumnDefinitions.Add(columnDef);
     columnDef = new ColumnDefinition();
     columnDef.Width = new GridLength(50.0 * ScaleX);
     table.ColumnDefinitions.Add(columnDef);
     columnDef = new ColumnDefinition();
     columnDef.Width = new GridLength(50.0 * ScaleX);
     table.ColumnDefinitions.Add(columnDef);
     columnDef = new ColumnDefinition();
     columnDef.Width = new GridLength(40.0 * ScaleX);
     table.ColumnDefinitions.Add(columnDef);
     columnDef = new ColumnDefinition();
     columnDef.Width = new GridLength(40.0 * ScaleX);
     table.ColumnDefinitions.Add(columnDef);
     TextBlock text;
     // row starts at -1 and goes up by one after each RowDefinition is added, so it always holds
     // the index of the newest row.
     int row = -1;
     table.RowDefinitions.Add(new RowDefinition());
     row = row + 1;
     // The one-cell container carries the page margins; the Viewbox goes inside it.
     Grid container = new Grid();
     container.RowDefinitions.Add(new RowDefinition());
     container.ColumnDefinitions.Add(new ColumnDefinition());

     Viewbox viewbox = new Viewbox();
     container.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
     container.Width = width * WidthScale;
     container.Height = height * HeightScale;
     container.HorizontalAlignment = HorizontalAlignment.Stretch;
     Grid.SetRow(viewbox, 0);
     Grid.SetColumn(viewbox, 0);
     viewbox.HorizontalAlignment = HorizontalAlignment.Left;
     // With Stretch.Fill the Viewbox scales the bordered table to the container on both axes
     // independently, so the aspect ratio can change.
     viewbox.Stretch = Stretch.Fill;

     byte[] planetOrder = null;
     byte[][] strengths = null;
     string[] karakaLabels = null;
     DallaRa.Remedies remedies = new DallaRa.Remedies();
     // The three arrays start as null and are filled by reference here; nothing reads them before
     // this call.
     remedies.CallYogaKarakasDashaStrength(ref planetOrder, ref karakaLabels, ref strengths);
     table.RowDefinitions.Add(new RowDefinition());
     row = row + 1;
     text = new TextBlock();
     text.FontSize = TitleFontSize2;
     text.FontFamily = Fonts.TextFamily06;
     text.FontWeight = GetFontWeight(Fonts.TextStyle06);
     text.FontStyle = GetFontStyle(Fonts.TextStyle06);
     text.HorizontalAlignment = HorizontalAlignment.Center;
     text.VerticalAlignment = VerticalAlignment.Center;
     text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
     // At this point row is 1, so the title starts at row 0 and spans rows 0 and 1 across all
     // eleven columns. The second RowDefinition gives it that height.
     Grid.SetRow(text, row - 1);
     Grid.SetRowSpan(text, 2);
     Grid.SetColumn(text, 0);
     Grid.SetColumnSpan(text, 11);
     // The expanded header template must have at least three segments, because the title is
     // segment 2.
     text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnYogaKarakasHeader"), ref LanguageResources)[2];
     table.Children.Add(text);
     // Latitudes is a shared field and is replaced here. The two headings use its segments 4 and
     // 5, so the tYogaKarka template must expand to at least six segments.
     Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tYogaKarka"), ref LanguageResources);
     table.RowDefinitions.Add(new RowDefinition());
     row = row + 1;
     text = new TextBlock();
     text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
     text.FontSize = HeaderFontSize;
     text.FontFamily = Fonts.TextFamily08;
     text.FontWeight = GetFontWeight(Fonts.TextStyle08);
     text.FontStyle = GetFontStyle(Fonts.TextStyle08);
     Grid.SetRow(text, row);
     Grid.SetColumn(text, 0);
     text.HorizontalAlignment = HorizontalAlignment.Left;
     text.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
     text.VerticalAlignment = VerticalAlignment.Center;
     // Segment 4 heads the planet-name column (column 0) and segment 5 heads the karaka column
     // (column 1).
     text.Text = Latitudes[4];
     table.Children.Add(text);
     text = new TextBlock();
     text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
     text.FontSize = HeaderFontSize;
     text.FontFamily = Fonts.TextFamily08;
     text.FontWeight = GetFontWeight(Fonts.TextStyle08);
     text.FontStyle = GetFontStyle(Fonts.TextStyle08);
     Grid.SetRow(text, row);
     Grid.SetColumn(text, 1);
     text.HorizontalAlignment = HorizontalAlignment.Center;
     text.VerticalAlignment = VerticalAlignment.Center;
     text.Text = Latitudes[5];
     table.Children.Add(text);
     // PlanetNames entries 1 to 9 go into columns 2 to 10 (index + 1); this loop never reads entry
     // 0.
     int index = 1;
     for (; index <= 9; index = index + 1)
     {
         text = new TextBlock();
         text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
         text.FontSize = HeaderFontSize;
         text.FontFamily = Fonts.TextFamily08;
         text.FontWeight = GetFontWeight(Fonts.TextStyle08);
         text.FontStyle = GetFontStyle(Fonts.TextStyle08);
         Grid.SetRow(text, row);
         Grid.SetColumn(text, index + 1);
         text.HorizontalAlignment = HorizontalAlignment.Center;
         text.VerticalAlignment = VerticalAlignment.Center;
         text.Text = this.PlanetNames[index];
         table.Children.Add(text);
     }
     index = 1;
     byte cell;
     // Each pass adds one row, so index 1 lands on grid row 3 and index 9 on row 11. The arrays
     // are read at index - 1 because the loop counts from 1.
     for (; index <= 9; index = index + 1)
     {
         table.RowDefinitions.Add(new RowDefinition());
         row = row + 1;
         text = new TextBlock();
         text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
         text.FontSize = LabelFontSize;
         text.FontFamily = Fonts.TextFamily03;
         text.FontWeight = GetFontWeight(Fonts.TextStyle03);
         text.FontStyle = GetFontStyle(Fonts.TextStyle03);
         Grid.SetRow(text, row);
         Grid.SetColumn(text, 0);
         text.HorizontalAlignment = HorizontalAlignment.Left;
         text.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
         text.VerticalAlignment = VerticalAlignment.Center;
         // planetOrder maps each row position to a PlanetNames index, so rows follow the order
         // Remedies returned, while the columns stay in the fixed order 1 to 9.
         text.Text = this.PlanetNames[planetOrder[index - 1]];
         table.Children.Add(text);
         text = new TextBlock();
         text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
         text.FontSize = CellFontSize;
         text.FontFamily = Fonts.TextFamily25;
         text.FontWeight = GetFontWeight(Fonts.TextStyle05);
         text.FontStyle = GetFontStyle(Fonts.TextStyle05);
         Grid.SetRow(text, row);
         Grid.SetColumn(text, 1);
         text.HorizontalAlignment = HorizontalAlignment.Center;
         text.VerticalAlignment = VerticalAlignment.Center;
         text.Text = karakaLabels[index - 1];
         table.Children.Add(text);
         // cell is a byte but only runs from 1 to 9. The value strengths[index - 1][cell - 1]
         // lands in column cell + 1, which is under the heading PlanetNames[cell].
         for (cell = 1; cell <= 9; cell++)
         {
             text = new TextBlock();
             text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
             text.FontSize = CellFontSize;
             text.FontFamily = Fonts.TextFamily25;
             text.FontWeight = GetFontWeight(Fonts.TextStyle05);
             text.FontStyle = GetFontStyle(Fonts.TextStyle05);
             Grid.SetRow(text, row);
             Grid.SetColumn(text, cell + 1);
             text.HorizontalAlignment = HorizontalAlignment.Center;
             text.VerticalAlignment = VerticalAlignment.Center;
             // Each byte prints as a plain decimal from 0 to 255.
             text.Text = strengths[index - 1][cell - 1].ToString();
             table.Children.Add(text);
         }
     }
     Border border = new Border();
     // When BordersEnabled is false, the border has no thickness or brush and only wraps the table.
     if (BordersEnabled)
     {
         border.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
         border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
         border.CornerRadius = new CornerRadius(BorderRadius);
     }
     // After the loops row is 11, so row + 1 is the total row count (12) and lastColumn + 1 is the
     // column count (11).
     int lastColumn = 10;
     AddVerticalRules(ref table, 2, row + 1, lastColumn);
     // Rows 1 and 2 are the lower half of the title and the header row.
     int[] ruledRows = new int[2];
     ruledRows[0] = 1;
     ruledRows[1] = 2;
     AddRowRules(ref table, ruledRows, lastColumn + 1, 2);
     // 3 is the first data row and row (11) is the last, so this call covers the data rows the
     // loop produced.
     AddRangeRowRules(ref table, 3, lastColumn + 1, row);
     // The nesting is container, then Viewbox, then Border, then table. Only the container is
     // added to Page, and it alone carries the margins.
     border.Child = table;
     viewbox.Child = border;
     container.Children.Add(viewbox);
     Page.Children.Add(container);
 }
		
      /// <summary>
      /// This builds the same table as AddYogaKarakasGridPanel but narrows the columns to 35/90/32.
      /// It also right-aligns the headers and strength cells with a right margin of BorderPadRight and uses
      /// PlanetNames2 instead of PlanetNames.
      /// </summary>
      private void AddYogaKarakasRightPanel(double left, double right, double top, double bottom, double width, double height)
 {
     double leftInput = left;
     double rightMargin = right;
     double bottomMargin = bottom;
     // This method resets BaseOffset, calls ComputeScale and takes the smaller scale factor for
     // fonts in the same order as the grid variant.
     BaseOffset = 0;
     ComputeScale(width, height);
     double leftMargin = ScaleHorizontal(leftInput);
     double topMargin = ScaleVertical(top);
     double scale = ScaleX;
     if (ScaleX > ScaleY)
         scale = ScaleY;
     SmallFontSize2 = (int) ((BaseSize + Padding) * scale);
     HeaderFontSize = (int) ((HeaderFontBase + Padding) * scale);
     LabelFontSize = (int) ((LabelBaseSize + Padding) * scale);
     TitleFontSize2 = (int) ((TitleBaseSize + Padding) * scale);
     CellFontSize = (int) ((ValueBaseSize + Padding) * scale);
     Grid table = new Grid();
     table.Width = width * WidthScale;
     table.Height = height * HeightScale;
     ColumnDefinition columnDef = new ColumnDefinition();
     // The nominal widths sum to 413 (35 + 90 + nine times 32), against 570 in the grid variant.
     // At the same ScaleX this table starts about 72% as wide, before the Viewbox stretches it to
     // the container.
     columnDef.Width = new GridLength(35.0 * ScaleX);
     table.ColumnDefinitions.Add(columnDef);
     columnDef = new ColumnDefinition();
     columnDef.Width = new GridLength(90.0 * ScaleX);
     table.ColumnDefinitions.Add(columnDef);
     columnDef = new ColumnDefinition();
     columnDef.Width = new GridLength(32.0 * ScaleX);
     table.ColumnDefinitions.Add(columnDef);
     columnDef = new ColumnDefinition();
     columnDef.Width = new GridLength(32.0 * ScaleX);
     table.ColumnDefinitions.Add(columnDef);
     columnDef = new ColumnDefinition();
     columnDef.Width = new GridLength(32.0 * ScaleX);
     table.ColumnDefinitions.Add(columnDef);
     columnDef = new ColumnDefinition();
     columnDef.Width = new GridLength(32.0 * ScaleX);
     table.ColumnDefinitions.Add(columnDef);
     columnDef = new ColumnDefinition();
     columnDef.Width = new GridLength(32.0 * ScaleX);
     table.ColumnDefinitions.Add(columnDef);
     columnDef = new ColumnDefinition();
     columnDef.Width = new GridLength(32.0 * ScaleX);
     table.ColumnDefinitions.Add(columnDef);
     columnDef = new ColumnDefinition();
     columnDef.Width = new GridLength(32.0 * ScaleX);
     table.ColumnDefinitions.Add(columnDef);
     columnDef = new ColumnDefinition();
     columnDef.Width = new GridLength(32.0 * ScaleX);
     table.ColumnDefinitions.Add(columnDef);
     columnDef = new ColumnDefinition();
     columnDef.Width = new GridLength(32.0 * ScaleX);
     table.ColumnDefinitions.Add(columnDef);
     TextBlock text;
     int row = -1;
     table.RowDefinitions.Add(new RowDefinition());
     row = row + 1;
     Grid container = new Grid();
     container.RowDefinitions.Add(new RowDefinition());
     container.ColumnDefinitions.Add(new ColumnDefinition());

     Viewbox viewbox = new Viewbox();
     container.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
     container.Width = width * WidthScale;
     container.Height = height * HeightScale;
     container.HorizontalAlignment = HorizontalAlignment.Stretch;
     Grid.SetRow(viewbox, 0);
     Grid.SetColumn(viewbox, 0);
     viewbox.HorizontalAlignment = HorizontalAlignment.Left;
     viewbox.Stretch = Stretch.Fill;

     byte[] planetOrder = null;
     byte[][] strengths = null;
     string[] karakaLabels = null;
     DallaRa.Remedies remedies = new DallaRa.Remedies();
     // Each variant makes its own Remedies call, so the arrays are not shared between the two
     // panels.
     remedies.CallYogaKarakasDashaStrength(ref planetOrder, ref karakaLabels, ref strengths);
     table.RowDefinitions.Add(new RowDefinition());
     row = row + 1;
     text = new TextBlock();
     text.FontSize = TitleFontSize2;
     text.FontFamily = Fonts.TextFamily06;
     text.FontWeight = GetFontWeight(Fonts.TextStyle06);
     text.FontStyle = GetFontStyle(Fonts.TextStyle06);
     text.HorizontalAlignment = HorizontalAlignment.Center;
     text.VerticalAlignment = VerticalAlignment.Center;
     text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
     // The same title layout as the grid variant: rows 0 and 1, spanning all eleven columns.
     Grid.SetRow(text, row - 1);
     Grid.SetRowSpan(text, 2);
     Grid.SetColumn(text, 0);
     Grid.SetColumnSpan(text, 11);
     text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnYogaKarakasHeader"), ref LanguageResources)[2];
     table.Children.Add(text);
     // This reassigns the shared Latitudes field, so whichever panel runs last leaves its
     // expansion there.
     Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tYogaKarka"), ref LanguageResources);
     table.RowDefinitions.Add(new RowDefinition());
     row = row + 1;
     text = new TextBlock();
     text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
     text.FontSize = HeaderFontSize;
     text.FontFamily = Fonts.TextFamily08;
     text.FontWeight = GetFontWeight(Fonts.TextStyle08);
     text.FontStyle = GetFontStyle(Fonts.TextStyle08);
     Grid.SetRow(text, row);
     Grid.SetColumn(text, 0);
     text.HorizontalAlignment = HorizontalAlignment.Left;
     text.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
     text.VerticalAlignment = VerticalAlignment.Center;
     text.Text = Latitudes[4];
     table.Children.Add(text);
     text = new TextBlock();
     text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
     text.FontSize = HeaderFontSize;
     text.FontFamily = Fonts.TextFamily08;
     text.FontWeight = GetFontWeight(Fonts.TextStyle08);
     text.FontStyle = GetFontStyle(Fonts.TextStyle08);
     Grid.SetRow(text, row);
     Grid.SetColumn(text, 1);
     text.HorizontalAlignment = HorizontalAlignment.Center;
     text.VerticalAlignment = VerticalAlignment.Center;
     text.Text = Latitudes[5];
     table.Children.Add(text);
     int index = 1;
     for (; index <= 9; index = index + 1)
     {
         text = new TextBlock();
         text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
         text.FontSize = HeaderFontSize;
         text.FontFamily = Fonts.TextFamily08;
         text.FontWeight = GetFontWeight(Fonts.TextStyle08);
         text.FontStyle = GetFontStyle(Fonts.TextStyle08);
         Grid.SetRow(text, row);
         Grid.SetColumn(text, index + 1);
         // Right alignment with a BorderPadRight right margin keeps each heading inset from its
         // column's right edge. The data cells below use the same inset, so headings and numbers
         // line up.
         text.HorizontalAlignment = HorizontalAlignment.Right;
         text.Margin = new Thickness(0.0, 0.0, BorderPadRight, 0.0);
         text.VerticalAlignment = VerticalAlignment.Center;
         text.Text = this.PlanetNames2[index];
         table.Children.Add(text);
     }
     index = 1;
     byte cell;
     for (; index <= 9; index = index + 1)
     {
         table.RowDefinitions.Add(new RowDefinition());
         row = row + 1;
         text = new TextBlock();
         text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
         text.FontSize = LabelFontSize;
         text.FontFamily = Fonts.TextFamily03;
         text.FontWeight = GetFontWeight(Fonts.TextStyle03);
         text.FontStyle = GetFontStyle(Fonts.TextStyle03);
         Grid.SetRow(text, row);
         Grid.SetColumn(text, 0);
         text.HorizontalAlignment = HorizontalAlignment.Left;
         text.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
         text.VerticalAlignment = VerticalAlignment.Center;
         // Every value in planetOrder must be a valid index into PlanetNames2, not just into
         // PlanetNames.
         text.Text = this.PlanetNames2[planetOrder[index - 1]];
         table.Children.Add(text);
         text = new TextBlock();
         text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
         text.FontSize = CellFontSize;
         text.FontFamily = Fonts.TextFamily25;
         text.FontWeight = GetFontWeight(Fonts.TextStyle05);
         text.FontStyle = GetFontStyle(Fonts.TextStyle05);
         Grid.SetRow(text, row);
         Grid.SetColumn(text, 1);
         text.HorizontalAlignment = HorizontalAlignment.Center;
         text.VerticalAlignment = VerticalAlignment.Center;
         text.Text = karakaLabels[index - 1];
         table.Children.Add(text);
         for (cell = 1; cell <= 9; cell++)
         {
             text = new TextBlock();
             text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
             text.FontSize = CellFontSize;
             text.FontFamily = Fonts.TextFamily25;
             text.FontWeight = GetFontWeight(Fonts.TextStyle05);
             text.FontStyle = GetFontStyle(Fonts.TextStyle05);
             Grid.SetRow(text, row);
             Grid.SetColumn(text, cell + 1);
             // These use the same right alignment and inset as the headings above, so each number
             // sits under its planet heading.
             text.HorizontalAlignment = HorizontalAlignment.Right;
             text.Margin = new Thickness(0.0, 0.0, BorderPadRight, 0.0);
             text.VerticalAlignment = VerticalAlignment.Center;
             text.Text = strengths[index - 1][cell - 1].ToString();
             table.Children.Add(text);
         }
     }
     Border border = new Border();
     if (BordersEnabled)
     {
         border.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
         border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
         border.CornerRadius = new CornerRadius(BorderRadius);
     }
     int lastColumn = 10;
     // The rule calls match the grid variant's, since the row and column counts are the same (12
     // and 11).
     AddVerticalRules(ref table, 2, row + 1, lastColumn);
     int[] ruledRows = new int[2];
     ruledRows[0] = 1;
     ruledRows[1] = 2;
     AddRowRules(ref table, ruledRows, lastColumn + 1, 2);
     AddRangeRowRules(ref table, 3, lastColumn + 1, row);
     border.Child = table;
     viewbox.Child = border;
     container.Children.Add(viewbox);
     Page.Children.Add(container);
 }
		
      /// <summary>
      /// Title-only panel that uses segment 0 of the PrnSudarshan template. AddSudarshanText shows
      /// segment 1 of the same template, so the heading and the body come from one resource string.
      /// </summary>
      private void AddSudarshanPanel(double left, double right, double top, double bottom, double width, double height)
 {
     string caption = LanguageResources.GetString("PrnSudarshan");
     AddStretchedTitle(GlobalState.ExpandTemplateSegments(caption, ref LanguageResources)[0], left, right, top, bottom, width, height);
 }
		
      /// <summary>
      /// Shows the body text of the PrnSudarshan template in a StackPanel sized to the scaled
      /// region. Unlike the table panels, it bases the font on WidthScale and HeightScale, damped
      /// toward 1.0, rather than on ScaleX and ScaleY.
      /// </summary>
      private void AddSudarshanText(double left, double right, double top, double bottom, double width, double height)
 {
     double leftInput = left;
     double rightMargin = right;
     double bottomMargin = bottom;
     BaseOffset = 0;
     ComputeScale(width, height);
     double leftMargin = ScaleHorizontal(leftInput);
     double topMargin = ScaleVertical(top);
     // The text scale is the larger of WidthScale and HeightScale, averaged with 1.0 to damp it. For
     // example, 1.6 becomes 1.3 and 0.4 becomes 0.7.
     double scale = WidthScale;
     if (HeightScale > WidthScale)
         scale = HeightScale;
     scale = (scale + 1.0) / 2.0;
     // SmallFontSize2 is held between 10 and 26. TitleFontSize and TitleFontSize2 change only when
     // a clamp applies: 16 and 12 at the low end, 36 and 30 at the high end. Otherwise they keep
     // the values an earlier panel left. For example, base plus Padding of 14 at scale 0.7 gives
     // 9.8, which truncates to 9 and is raised to 10.
     SmallFontSize2 = (int) ((BaseCaptionSize + Padding) * scale);
     if (SmallFontSize2 < 10)
     {
         SmallFontSize2 = 10;
         TitleFontSize = 16;
         TitleFontSize2 = 12;
     }
         else if (SmallFontSize2 > 26)
     {
         SmallFontSize2 = 26;
         TitleFontSize = 36;
         TitleFontSize2 = 30;
     }
     // The panel uses the same scaled size and margin rules as the table containers, but it is not
     // wrapped in a Viewbox, so the text wraps instead of being scaled.
     StackPanel panel = new StackPanel();
     panel.Width = width * WidthScale;
     panel.Height = height * HeightScale;
     panel.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
     panel.VerticalAlignment = VerticalAlignment.Top;
     panel.HorizontalAlignment = HorizontalAlignment.Stretch;

     string[] segments = new string[0];
     // The empty array set just above is replaced at once. This template must expand to at least
     // two segments, because the body is segment 1.
     segments = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnSudarshan"), ref LanguageResources);
     TextBlock textBlock = new TextBlock();
     textBlock.Width = panel.Width;
     textBlock.Height = panel.Height;
     textBlock.TextWrapping = TextWrapping.Wrap;
     // LineHeight uses the damped scale directly, not the clamped font size, so line spacing keeps
     // following scale even when the font size is held at 10 or 26.
     textBlock.LineHeight = LineSpacing * scale;
     textBlock.FontSize = SmallFontSize2;
     textBlock.FontFamily = Fonts.TextFamily01;
     textBlock.HorizontalAlignment = HorizontalAlignment.Center;
     textBlock.VerticalAlignment = VerticalAlignment.Top;
     textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
     textBlock.FontWeight = GetFontWeight(Fonts.TextStyle01);
     textBlock.FontStyle = GetFontStyle(Fonts.TextStyle01);
     textBlock.Text = segments[1];
     // Justified alignment with wrapping spreads each full line to the panel width; the
     // TextBlock's width and height match the panel's.
     textBlock.TextAlignment = TextAlignment.Justify;
     panel.Children.Add(textBlock);
     Page.Children.Add(panel);
 }
		
      /// <summary>
      /// Title-only panel like AddSudarshanPanel, but it takes segment 0 of the PricesOpt1
      /// template.
      /// </summary>
      private void AddPricesOptionPanel(double left, double right, double top, double bottom, double width, double height)
 {
     string caption = LanguageResources.GetString("PricesOpt1");
     AddStretchedTitle(GlobalState.ExpandTemplateSegments(caption, ref LanguageResources)[0], left, right, top, bottom, width, height);
 }
		
      /// <summary>
      /// Same layout, scaling and font clamping as AddSudarshanText. It shows segment 0 of
      /// PrnSarvatobhadraStr instead of segment 1 of PrnSudarshan, so the template needs only one
      /// segment.
      /// </summary>
      private void AddSarvatobhadraText(double left, double right, double top, double bottom, double width, double height)
 {
     double leftInput = left;
     double rightMargin = right;
     double bottomMargin = bottom;
     BaseOffset = 0;
     ComputeScale(width, height);
     double leftMargin = ScaleHorizontal(leftInput);
     double topMargin = ScaleVertical(top);
     double scale = WidthScale;
     if (HeightScale > WidthScale)
         scale = HeightScale;
     // For example, a WidthScale of 0.8 with a HeightScale of 1.4 picks 1.4, which is damped to
     // 1.2.
     scale = (scale + 1.0) / 2.0;
     SmallFontSize2 = (int) ((BaseCaptionSize + Padding) * scale);
     // The same 10 to 26 clamp as AddSudarshanText; it resets the title sizes only when a limit
     // applies.
     if (SmallFontSize2 < 10)
     {
         SmallFontSize2 = 10;
         TitleFontSize = 16;
         TitleFontSize2 = 12;
     }
         else if (SmallFontSize2 > 26)
     {
         SmallFontSize2 = 26;
         TitleFontSize = 36;
         TitleFontSize2 = 30;
     }
     StackPanel panel = new StackPanel();
     panel.Width = width * WidthScale;
     panel.Height = height * HeightScale;
     panel.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
     panel.VerticalAlignment = VerticalAlignment.Top;
     panel.HorizontalAlignment = HorizontalAlignment.Stretch;

     string[] segments = new string[0];
     // Only segment 0 is read, so a template that expands to a single segment is enough here.
     segments = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnSarvatobhadraStr"), ref LanguageResources);
     TextBlock textBlock = new TextBlock();
     textBlock.Width = panel.Width;
     textBlock.Height = panel.Height;
     textBlock.TextWrapping = TextWrapping.Wrap;
     textBlock.LineHeight = LineSpacing * scale;
     textBlock.FontSize = SmallFontSize2;
     textBlock.FontFamily = Fonts.TextFamily01;
     textBlock.HorizontalAlignment = HorizontalAlignment.Center;
     textBlock.VerticalAlignment = VerticalAlignment.Top;
     textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
     textBlock.FontWeight = GetFontWeight(Fonts.TextStyle01);
     textBlock.FontStyle = GetFontStyle(Fonts.TextStyle01);
     textBlock.Text = segments[0];
     textBlock.TextAlignment = TextAlignment.Justify;
     panel.Children.Add(textBlock);
     // The StackPanel goes onto Page with its own margin, so it is placed independently of any
     // earlier panel.
     Page.Children.Add(panel);
 }
	}
}

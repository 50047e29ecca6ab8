/*
 * Builds two printed tables as WPF grids and places each on Page: a planet strength table with
 * eleven value rows, and a smaller table with two. Both methods follow the same path. They reset
 * BaseOffset and call ComputeScale, derive margins and font sizes from the scale, and lay out a
 * label column plus seven fixed-width planet columns. They then fetch the numbers from a new
 * DallaRa.Astronomy instance and fill the title, header, label and value cells. The finished grid,
 * optionally wrapped in a Border with rule lines, goes into a Viewbox that fills a container
 * positioned by margins. The font-size fields, HeaderTexts and Latitudes are class members that
 * each call overwrites.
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
		/// Adds one table to Page per call, with 14 grid rows (0 to 13): a title across rows 0 and
		/// 1, planet names in row 2, and eleven labelled value rows 3 to 13. The shadbala array
		/// must hold at least 11 inner arrays of at least 7 values, and the lShadbala expansion at
		/// least 11 strings. Otherwise indexing throws before anything is added to Page.
		/// </summary>
		private void BuildShadbalaChart(double left, double right, double top, double bottom, double width, double height)
		{
			double leftValue = left;
			double rightMargin = right;
			double bottomMargin = bottom;
			// BaseOffset is cleared and ComputeScale runs before any scaled value is read; the
			// margins, font sizes and column widths below all read the scale after this point.
			BaseOffset = 0;
			ComputeScale(width, height);
			// Only the left and top margins go through ScaleHorizontal and ScaleVertical; right
			// and bottom reach the container margin as passed in.
			double leftMargin = ScaleHorizontal(leftValue);
			double topMargin = ScaleVertical(top);
			// The font scale is the smaller of ScaleX and ScaleY, so text never grows past either
			// factor. Column widths below still use ScaleX alone, so text and columns can scale by
			// different amounts.
			double scale = ScaleX;
			if (ScaleX > ScaleY)
			{
				scale = ScaleY;
			}
			// Each size is truncated by the int cast, not rounded: a base plus Padding of 10 at
			// scale 0.85 gives 8.5, stored as 8. These are class members, so every call overwrites
			// the sizes any earlier table set.
			SmallFontSize2 = (int)((BaseSize + Padding) * scale);
			HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
			LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
			TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
			CellFontSize = (int)((ValueBaseSize + Padding) * scale);
			Grid grid = new Grid();
			// The inner grid gets the same nominal size as the container; the Viewbox below is
			// what fits the grid and its fixed columns into the container.
			grid.Width = (double)width * WidthScale;
			grid.Height = (double)height * HeightScale;
			ColumnDefinition columnDefinition = new ColumnDefinition();
			// A 55-unit label column plus seven 35-unit planet columns, all multiplied by ScaleX. At
			// ScaleX 1.0 that is 55 + 7 × 35 = 300 units.
			columnDefinition.Width = new GridLength(55.0 * ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			columnDefinition = new ColumnDefinition();
			columnDefinition.Width = new GridLength(35.0 * ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			columnDefinition = new ColumnDefinition();
			columnDefinition.Width = new GridLength(35.0 * ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			columnDefinition = new ColumnDefinition();
			columnDefinition.Width = new GridLength(35.0 * ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			columnDefinition = new ColumnDefinition();
			columnDefinition.Width = new GridLength(35.0 * ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			columnDefinition = new ColumnDefinition();
			columnDefinition.Width = new GridLength(35.0 * ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			columnDefinition = new ColumnDefinition();
			columnDefinition.Width = new GridLength(35.0 * ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			columnDefinition = new ColumnDefinition();
			columnDefinition.Width = new GridLength(35.0 * ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			// row holds the index of the most recently added row; starting at -1 makes the first
			// Add produce row 0.
			int row = -1;

			grid.RowDefinitions.Add(new RowDefinition());
			row++;

			// container is a single-cell outer grid that carries the page position through its
			// margins; the Viewbox in its one cell holds the table.
			Grid container = new Grid();
			container.RowDefinitions.Add(new RowDefinition());
			container.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox viewbox = new Viewbox();
			container.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
			container.Width = (double)width * WidthScale;
			container.Height = (double)height * HeightScale;
			container.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(viewbox, 0);
			Grid.SetColumn(viewbox, 0);
			viewbox.HorizontalAlignment = HorizontalAlignment.Left;
			// Stretch.Fill scales width and height independently, so the table fills the container
			// exactly even when that changes its aspect ratio.
			viewbox.Stretch = Stretch.Fill;
			// A new calculation object is created on each call. In the array it returns, the first
			// index selects the table row (0 to 10) and the second selects the planet column minus
			// one.
			DallaRa.Astronomy astronomy = new DallaRa.Astronomy();
			double[][] shadbala;
			astronomy.CallShadBalCalc(out shadbala);
			// This second row exists so the title can span two rows; every RowDefinition keeps the
			// default star height, so the title takes 2 of the 14 equal rows.
			grid.RowDefinitions.Add(new RowDefinition());
			row++;
			TextBlock textBlock = new TextBlock();
			textBlock.FontSize = TitleFontSize2;
			textBlock.FontFamily = Fonts.TextFamily06;
			textBlock.FontWeight = GetFontWeight(Fonts.TextStyle06);
			textBlock.FontStyle = GetFontStyle(Fonts.TextStyle06);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			// row is 1 here, so the title starts at row 0 and spans rows 0 to 1 across all eight
			// columns.
			Grid.SetRow(textBlock, row - 1);
			Grid.SetRowSpan(textBlock, 2);
			Grid.SetColumn(textBlock, 0);
			Grid.SetColumnSpan(textBlock, 8);
			// The title is element 0 of the expanded ShadbalOptNm string; the other table uses
			// element 1 of the same expansion.
			textBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("ShadbalOptNm"), ref LanguageResources)[0];
			grid.Children.Add(textBlock);
			grid.RowDefinitions.Add(new RowDefinition());
			row++;
			// HeaderTexts keeps the expanded labels as class state; only the first eleven are
			// read, one per data row.
			string[] labels = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lShadbala"), ref LanguageResources);
			HeaderTexts = labels;
			// Header cells fill columns 1 to 7 from PlanetNames2[1] to PlanetNames2[7], so index 0
			// is not read here and the array needs at least eight entries. Right alignment with
			// the BorderPadRight margin matches the value cells, so each name sits over its
			// numbers.
			for (int i = 1; i <= 7; i++)
			{
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				textBlock.FontSize = HeaderFontSize;
				textBlock.FontFamily = Fonts.TextFamily08;
				textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
				textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, i);
				textBlock.HorizontalAlignment = HorizontalAlignment.Right;
				textBlock.Margin = new Thickness(0.0, 0.0, BorderPadRight, 0.0);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Text = PlanetNames2[i];
				grid.Children.Add(textBlock);
			}
			// This loop is what adds the eleven data rows (3 to 13); the value loop below writes
			// into the same rows without adding any.
			for (int i = 0; i < 11; i++)
			{
				grid.RowDefinitions.Add(new RowDefinition());
				row++;
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				textBlock.FontSize = LabelFontSize;
				textBlock.FontFamily = Fonts.TextFamily03;
				textBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
				textBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				// HeaderTexts[i] labels grid row i + 3, the same row that shows shadbala[i]; for
				// example, HeaderTexts[0] sits beside the values from shadbala[0].
				textBlock.Text = HeaderTexts[i];
				grid.Children.Add(textBlock);
			}
			// Values are filled column by column: row is reset to 3 for each planet i and stepped
			// through rows 3 to 13, reading shadbala[0..10][i - 1]. For i = 1, the first planet
			// column gets shadbala[0][0] down to shadbala[10][0].
			for (int i = 1; i <= 7; i++)
			{
				row = 3;
				// Each of the eleven blocks in this loop repeats the same styling (ThemeColor10,
				// TextFamily25, TextStyle05) and differs only in array row and number format, so a
				// style change has to be made in every block.
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				textBlock.FontSize = CellFontSize;
				textBlock.FontFamily = Fonts.TextFamily25;
				textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
				textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, i);
				textBlock.HorizontalAlignment = HorizontalAlignment.Right;
				textBlock.Margin = new Thickness(0.0, 0.0, BorderPadRight, 0.0);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				// F0 rounds to a whole number in the current culture, e.g. 123.6 prints as 124.
				textBlock.Text = $"{shadbala[0][i - 1]:F0}";
				grid.Children.Add(textBlock);
				row++;
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				textBlock.FontSize = CellFontSize;
				textBlock.FontFamily = Fonts.TextFamily25;
				textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
				textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, i);
				textBlock.HorizontalAlignment = HorizontalAlignment.Right;
				textBlock.Margin = new Thickness(0.0, 0.0, BorderPadRight, 0.0);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Text = $"{shadbala[1][i - 1]:F0}";
				grid.Children.Add(textBlock);
				row++;
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				textBlock.FontSize = CellFontSize;
				textBlock.FontFamily = Fonts.TextFamily25;
				textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
				textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, i);
				textBlock.HorizontalAlignment = HorizontalAlignment.Right;
				textBlock.Margin = new Thickness(0.0, 0.0, BorderPadRight, 0.0);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Text = $"{shadbala[2][i - 1]:F0}";
				grid.Children.Add(textBlock);
				row++;
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				textBlock.FontSize = CellFontSize;
				textBlock.FontFamily = Fonts.TextFamily25;
				textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
				textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, i);
				textBlock.HorizontalAlignment = HorizontalAlignment.Right;
				textBlock.Margin = new Thickness(0.0, 0.0, BorderPadRight, 0.0);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Text = $"{shadbala[3][i - 1]:F0}";
				grid.Children.Add(textBlock);
				row++;
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				textBlock.FontSize = CellFontSize;
				textBlock.FontFamily = Fonts.TextFamily25;
				textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
				textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, i);
				textBlock.HorizontalAlignment = HorizontalAlignment.Right;
				textBlock.Margin = new Thickness(0.0, 0.0, BorderPadRight, 0.0);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Text = $"{shadbala[4][i - 1]:F0}";
				grid.Children.Add(textBlock);
				row++;
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				textBlock.FontSize = CellFontSize;
				textBlock.FontFamily = Fonts.TextFamily25;
				textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
				textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, i);
				textBlock.HorizontalAlignment = HorizontalAlignment.Right;
				textBlock.Margin = new Thickness(0.0, 0.0, BorderPadRight, 0.0);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Text = $"{shadbala[5][i - 1]:F0}";
				grid.Children.Add(textBlock);
				row++;
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				textBlock.FontSize = CellFontSize;
				textBlock.FontFamily = Fonts.TextFamily25;
				textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
				textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, i);
				textBlock.HorizontalAlignment = HorizontalAlignment.Right;
				textBlock.Margin = new Thickness(0.0, 0.0, BorderPadRight, 0.0);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Text = $"{shadbala[6][i - 1]:F0}";
				grid.Children.Add(textBlock);
				row++;
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				textBlock.FontSize = CellFontSize;
				textBlock.FontFamily = Fonts.TextFamily25;
				textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
				textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, i);
				textBlock.HorizontalAlignment = HorizontalAlignment.Right;
				textBlock.Margin = new Thickness(0.0, 0.0, BorderPadRight, 0.0);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				// Array rows 7 and 9 are shown with one decimal (F1), e.g. 12.34 prints as 12.3;
				// all other rows use F0.
				textBlock.Text = $"{shadbala[7][i - 1]:F1}";
				grid.Children.Add(textBlock);
				row++;
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				textBlock.FontSize = CellFontSize;
				textBlock.FontFamily = Fonts.TextFamily25;
				textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
				textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, i);
				textBlock.HorizontalAlignment = HorizontalAlignment.Right;
				textBlock.Margin = new Thickness(0.0, 0.0, BorderPadRight, 0.0);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Text = $"{shadbala[8][i - 1]:F0}";
				grid.Children.Add(textBlock);
				row++;
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				textBlock.FontSize = CellFontSize;
				textBlock.FontFamily = Fonts.TextFamily25;
				textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
				textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, i);
				textBlock.HorizontalAlignment = HorizontalAlignment.Right;
				textBlock.Margin = new Thickness(0.0, 0.0, BorderPadRight, 0.0);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Text = $"{shadbala[9][i - 1]:F1}";
				grid.Children.Add(textBlock);
				row++;
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				textBlock.FontSize = CellFontSize;
				textBlock.FontFamily = Fonts.TextFamily25;
				textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
				textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, i);
				textBlock.HorizontalAlignment = HorizontalAlignment.Right;
				textBlock.Margin = new Thickness(0.0, 0.0, BorderPadRight, 0.0);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Text = $"{shadbala[10][i - 1]:F0}";
				grid.Children.Add(textBlock);
			}
			// After the loops row is 13, the last row index, because the final cell has no
			// increment after it; the rule calls below receive 14 (row + 1) and 13 (row).
			if (BordersEnabled)
			{
				Border border = new Border();
				border.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
				border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				border.CornerRadius = new CornerRadius(BorderRadius);
				// lastColumn is the index of the last planet column; lastColumn + 1 equals the
				// grid's column count of 8.
				int lastColumn = 7;
				AddVerticalRules(ref grid, 2, row + 1, lastColumn);
				// Rows 1 and 2 are passed as an explicit list, and the data rows from 3 up to row
				// are passed as a range.
				AddRowRules(ref grid, new int[2] { 1, 2 }, lastColumn + 1, 2);
				AddRangeRowRules(ref grid, 3, lastColumn + 1, row);
				// With borders on, the rules are added to the grid before it is wrapped in a
				// rounded 1-unit Border, and the Border rather than the grid becomes the Viewbox
				// child.
				border.Child = grid;
				viewbox.Child = border;
			}
			else
			{
				viewbox.Child = grid;
			}
			container.Children.Add(viewbox);
			// Each call appends a new container to Page and removes nothing, so calling this twice
			// draws the table twice.
			Page.Children.Add(container);
		}

		/// <summary>
		/// Adds a smaller table to Page the same way as the strength table: a title over rows 0 and
		/// 1, planet names in row 2, and two labelled value rows 3 and 4, five rows in all. The
		/// result array needs at least two inner arrays of seven values, the tIshtaphal expansion
		/// at least three strings, and the ShadbalOptNm expansion at least two.
		/// </summary>
		private void BuildIshtaKashtaChart(double left, double right, double top, double bottom, double width, double height)
		{
			double leftValue = left;
			double rightMargin = right;
			double bottomMargin = bottom;
			BaseOffset = 0;
			ComputeScale(width, height);
			double leftMargin = ScaleHorizontal(leftValue);
			double topMargin = ScaleVertical(top);
			double scale = ScaleX;
			if (ScaleX > ScaleY)
			{
				scale = ScaleY;
			}
			SmallFontSize2 = (int)((BaseSize + Padding) * scale);
			HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
			LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
			TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
			CellFontSize = (int)((ValueBaseSize + Padding) * scale);
			Grid grid = new Grid();
			grid.Width = (double)width * WidthScale;
			grid.Height = (double)height * HeightScale;
			ColumnDefinition columnDefinition = new ColumnDefinition();
			// The label column is wider here (164 units) than in the strength table, with seven
			// 68-unit planet columns. At ScaleX 1.0 that is 164 + 7 × 68 = 640 units.
			columnDefinition.Width = new GridLength(164.0 * ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			columnDefinition = new ColumnDefinition();
			columnDefinition.Width = new GridLength(68.0 * ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			columnDefinition = new ColumnDefinition();
			columnDefinition.Width = new GridLength(68.0 * ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			columnDefinition = new ColumnDefinition();
			columnDefinition.Width = new GridLength(68.0 * ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			columnDefinition = new ColumnDefinition();
			columnDefinition.Width = new GridLength(68.0 * ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			columnDefinition = new ColumnDefinition();
			columnDefinition.Width = new GridLength(68.0 * ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			columnDefinition = new ColumnDefinition();
			columnDefinition.Width = new GridLength(68.0 * ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			columnDefinition = new ColumnDefinition();
			columnDefinition.Width = new GridLength(68.0 * ScaleX);
			grid.ColumnDefinitions.Add(columnDefinition);
			int row = -1;

			grid.RowDefinitions.Add(new RowDefinition());
			row++;

			Grid container = new Grid();
			container.RowDefinitions.Add(new RowDefinition());
			container.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox viewbox = new Viewbox();
			container.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
			container.Width = (double)width * WidthScale;
			container.Height = (double)height * HeightScale;
			container.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(viewbox, 0);
			Grid.SetColumn(viewbox, 0);
			viewbox.HorizontalAlignment = HorizontalAlignment.Left;
			viewbox.Stretch = Stretch.Fill;
			// Latitudes holds the row-label parts as class state: entries 0 and 1 begin the two
			// labels, and entry 2 is a suffix shared by both, joined with a space.
			Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tIshtaphal"), ref LanguageResources);
			DallaRa.Astronomy astronomy = new DallaRa.Astronomy();
			// The array starts null and is passed by ref, so every value cell read below depends
			// on CallIshtaKashtaCalc assigning it.
			double[][] ishtaKashta = null;
			astronomy.CallIshtaKashtaCalc(ref ishtaKashta);
			// The title spans this row and the one before it, which is 2 of the 5 equal-height
			// rows.
			grid.RowDefinitions.Add(new RowDefinition());
			row++;
			TextBlock textBlock = new TextBlock();
			textBlock.FontSize = TitleFontSize2;
			textBlock.FontFamily = Fonts.TextFamily06;
			textBlock.FontWeight = GetFontWeight(Fonts.TextStyle06);
			textBlock.FontStyle = GetFontStyle(Fonts.TextStyle06);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(textBlock, row - 1);
			Grid.SetRowSpan(textBlock, 2);
			Grid.SetColumn(textBlock, 0);
			Grid.SetColumnSpan(textBlock, 8);
			// Element 1 of the ShadbalOptNm expansion titles this table; the strength table uses
			// element 0.
			textBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("ShadbalOptNm"), ref LanguageResources)[1];
			grid.Children.Add(textBlock);
			int column = 0;
			grid.RowDefinitions.Add(new RowDefinition());
			row++;
			column = 1;
			// Same header layout as the strength table, with columns 1 to 7 taking PlanetNames2[1]
			// to PlanetNames2[7].
			while (column <= 7)
			{
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				textBlock.FontSize = HeaderFontSize;
				textBlock.FontFamily = Fonts.TextFamily08;
				textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
				textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, column);
				textBlock.HorizontalAlignment = HorizontalAlignment.Right;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(0.0, 0.0, BorderPadRight, 0.0);
				textBlock.Text = PlanetNames2[column];
				grid.Children.Add(textBlock);
				column++;
			}
			grid.RowDefinitions.Add(new RowDefinition());
			row++;
			textBlock = new TextBlock();
			textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			textBlock.FontSize = LabelFontSize;
			textBlock.FontFamily = Fonts.TextFamily03;
			textBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
			textBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = HorizontalAlignment.Left;
			textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Text = Latitudes[0] + " " + Latitudes[2];
			grid.Children.Add(textBlock);
			grid.RowDefinitions.Add(new RowDefinition());
			row++;
			textBlock = new TextBlock();
			textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
			textBlock.FontSize = LabelFontSize;
			textBlock.FontFamily = Fonts.TextFamily03;
			textBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
			textBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = HorizontalAlignment.Left;
			textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Text = Latitudes[1] + " " + Latitudes[2];
			grid.Children.Add(textBlock);
			// row is reset to 3 for each column, so every planet column writes array row 0 to grid
			// row 3 and array row 1 to grid row 4. row ends at 4, with no increment after the
			// second cell.
			column = 1;
			while (column <= 7)
			{
				row = 3;
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				textBlock.FontSize = CellFontSize;
				textBlock.FontFamily = Fonts.TextFamily25;
				textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
				textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, column);
				textBlock.HorizontalAlignment = HorizontalAlignment.Right;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(0.0, 0.0, BorderPadRight, 0.0);
				// F2 keeps two decimals in the current culture, e.g. 0.456 prints as 0.46.
				textBlock.Text = $"{ishtaKashta[0][column - 1]:F2}";
				grid.Children.Add(textBlock);
				row++;
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				textBlock.FontSize = CellFontSize;
				textBlock.FontFamily = Fonts.TextFamily25;
				textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
				textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, column);
				textBlock.HorizontalAlignment = HorizontalAlignment.Right;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(0.0, 0.0, BorderPadRight, 0.0);
				textBlock.Text = $"{ishtaKashta[1][column - 1]:F2}";
				grid.Children.Add(textBlock);
				column++;
			}
			if (BordersEnabled)
			{
				Border border = new Border();
				border.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
				border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				border.CornerRadius = new CornerRadius(BorderRadius);
				int lastColumn = 7;
				// With row at 4, the rule calls receive 5 and 4 here, where the strength table
				// passes 14 and 13.
				AddVerticalRules(ref grid, 2, row + 1, lastColumn);
				AddRowRules(ref grid, new int[2] { 1, 2 }, lastColumn + 1, 2);
				AddRangeRowRules(ref grid, 3, lastColumn + 1, row);
				border.Child = grid;
				viewbox.Child = border;
			}
			else
			{
				viewbox.Child = grid;
			}
			container.Children.Add(viewbox);
			// Like the strength table, each call adds another container to Page without removing
			// earlier ones.
			Page.Children.Add(container);
		}
	}
}

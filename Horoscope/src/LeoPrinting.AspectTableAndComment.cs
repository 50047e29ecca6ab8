/*
 * Builds two printable blocks for the page. The first is a grid of per-planet values and a
 * six-column matrix of aspect names and numbers from the calculator. The second is a comment
 * block: an intro paragraph, a fixed reference table of angles and two number columns, then a
 * closing paragraph. Each method runs ComputeScale first and then rescales the shared font-size
 * fields, so whichever method ran last leaves its sizes and its Latitudes strings in place. Each
 * table is wrapped in a Border and a filling Viewbox, and the result is appended to Page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Data;
using Microsoft.Win32;
using System.Drawing.Printing;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Resources;
using System.Text;

namespace Horoscope
{
	/// <summary>
	/// LeoPrinting.xaml 的交互逻辑
	/// </summary>

	public sealed partial class LeoPrinting : UserControl
	{
		/// <summary>
		/// Lays out a 7-column grid. Column 0 holds each planet's name and degree on alternating
		/// rows. Columns 1 to 6 show, for planets 7 to 12, a header, a total, and then an aspect
		/// name and strength against each of the 12 planets, on the same row pairs as the labels.
		/// </summary>
		void BuildAspectTable(double left, double right, double top, double bottom, double width, double height)
		{
			double leftPos = left, rightMargin = right, bottomMargin = bottom;

			double leftMargin, topMargin, scale;

			BaseOffset = 0;
			// ComputeScale has to run before the lines below, because the ScaleX and ScaleY it
			// leaves behind feed the margins, every font size and the column widths.
			ComputeScale(width, height);
			// Only the left and top margins go through the scaling helpers; right and bottom are
			// used exactly as passed in.
			leftMargin = ScaleHorizontal(leftPos);
			topMargin = ScaleVertical(top);

			// The font scale is the smaller of ScaleX and ScaleY. Column widths below still use ScaleX
			// alone.
			scale = ScaleX;
			if(ScaleX > ScaleY)
				scale = ScaleY;
			// Sizes are truncated to whole numbers. For example, a base plus padding of 10 at
			// scale 0.85 gives 8.5, which becomes 8.
			SmallFontSize2 = (int)((BaseSize + Padding) * scale);
			HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
			LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
			TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
			CellFontSize = (int)((ValueBaseSize + Padding) * scale);

			// The grid and its outer container get the same scaled size, so the Viewbox below has
			// a fixed box to fill.
			System.Windows.Controls.Grid table = new Grid();
			table.Width = width * WidthScale;
			table.Height = height * HeightScale;

			// Seven equal columns of 60 * ScaleX: column 0 is the label column and columns 1 to 6
			// take planets 7 to 12.
			ColumnDefinition column = new ColumnDefinition();
			column.Width = new System.Windows.GridLength(60 * ScaleX);
			table.ColumnDefinitions.Add(column);

			column = new System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(60 * ScaleX);
			table.ColumnDefinitions.Add(column);

			column = new System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(60 * ScaleX);
			table.ColumnDefinitions.Add(column);

			column = new System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(60 * ScaleX);
			table.ColumnDefinitions.Add(column);

			column = new System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(60 * ScaleX);
			table.ColumnDefinitions.Add(column);

			column = new System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(60 * ScaleX);
			table.ColumnDefinitions.Add(column);

			column = new System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(60 * ScaleX);
			table.ColumnDefinitions.Add(column);

			System.Windows.Controls.TextBlock text;
			// Row starts at -1 so that after each "add a RowDefinition, then increment", it holds
			// the index of the row just added.
			int row = -1;

			table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;

			System.Windows.Controls.Grid container = new Grid();
			container.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			container.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			System.Windows.Controls.Viewbox viewbox = new Viewbox();
			container.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
			container.Width = width * WidthScale;
			container.Height = height * HeightScale;
			container.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			System.Windows.Controls.Grid.SetRow(viewbox, 0);
			System.Windows.Controls.Grid.SetColumn(viewbox, 0);
			viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			// Stretch.Fill scales the finished table on both axes to the container size, so its
			// proportions can change when width and height differ in ratio from the content.
			viewbox.Stretch = System.Windows.Media.Stretch.Fill;

			double[] totals;
			double[][] strengths;
			short[][] aspectTypes;
			DallaRa.Teva calculator;
			calculator = new DallaRa.Teva();
			// Below, the outputs are indexed from 1 to 12: totals[planet], and aspectTypes and
			// strengths as [other][planet]. Each array must therefore reach index 12.
			calculator.CallAspectsCalc(3, out aspectTypes, out totals, out strengths);

			table.RowDefinitions.Add(new RowDefinition());
			row++;
			text = new TextBlock();
			text.FontSize = TitleFontSize2;
			text.FontFamily = Fonts.TextFamily06;
			text.FontWeight = GetFontWeight(Fonts.TextStyle06);
			text.FontStyle = GetFontStyle(Fonts.TextStyle06);
			text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			// Row is 1 at this point, so the title starts at row 0 and spans rows 0 and 1 across
			// all seven columns.
			System.Windows.Controls.Grid.SetRow(text, row - 1);
			System.Windows.Controls.Grid.SetRowSpan(text, 2);
			System.Windows.Controls.Grid.SetColumn(text, 0);
			System.Windows.Controls.Grid.SetColumnSpan(text, 7);
			// This takes the sixth segment of the expanded template, so the resource must expand
			// to at least six segments.
			text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAspectStr"), ref LanguageResources)[5];
			table.Children.Add(text);

			// These add rows 2 and 3. Column 0 stays empty there; the matrix loop puts each
			// column's header and total in them.
			table.RowDefinitions.Add(new RowDefinition());
			row++;
			table.RowDefinitions.Add(new RowDefinition());
			row++;
			Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAspects"), ref LanguageResources);
			// Each planet adds two rows: its name at row 2p+2 and its degree at 2p+3. Planet 1
			// lands on rows 4 and 5 and planet 12 on rows 26 and 27, leaving row at 27.
			for(int planet = 1; planet <= 12; planet++) {
				table.RowDefinitions.Add(new RowDefinition());
				row++;
				text = new TextBlock();
				text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				text.FontSize = LabelFontSize;
				text.FontFamily = Fonts.TextFamily03;
				text.FontWeight = GetFontWeight(Fonts.TextStyle03);
				text.FontStyle = GetFontStyle(Fonts.TextStyle03);
				System.Windows.Controls.Grid.SetRow(text, row);
				System.Windows.Controls.Grid.SetColumn(text, 0);
				text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				text.Text = PlanetNames2[planet];
				table.Children.Add(text);

				table.RowDefinitions.Add(new RowDefinition());
				row++;

				text = new TextBlock();
				text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				text.FontSize = CellFontSize;
				text.FontFamily = Fonts.TextFamily25;
				text.FontWeight = GetFontWeight(Fonts.TextStyle03);
				text.FontStyle = GetFontStyle(Fonts.TextStyle03);
				System.Windows.Controls.Grid.SetRow(text, row);
				System.Windows.Controls.Grid.SetColumn(text, 0);
				text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				// "F2" rounds to two decimals and uses the current culture's separator, so 123.456
				// prints as 123.46 or 123,46.
				text.Text = string.Format("{0:F2}",
					DallaRa.GlobalFunction.ActiveSet.PlanetDegree[planet]);
				table.Children.Add(text);
			}
			int other, col;
			// Planets 7 to 12 map to grid columns 1 to 6. Each column restarts at the fixed header
			// row 2, whatever row the label loop ended on.
			for(int planet = 7; planet <= 12; planet++) {
				col = planet - 6;
				row = 2;
				text = new TextBlock();
				text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				text.FontSize = HeaderFontSize;
				text.FontFamily = Fonts.TextFamily08;
				text.FontWeight = GetFontWeight(Fonts.TextStyle08);
				text.FontStyle = GetFontStyle(Fonts.TextStyle08);
				System.Windows.Controls.Grid.SetRow(text, row);
				System.Windows.Controls.Grid.SetColumn(text, col);
				text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				// Latitudes now holds the tAspects segments, and planet - 1 reads entries 6 to 11,
				// so the list needs at least twelve.
				text.Text = Latitudes[planet - 1];
				table.Children.Add(text);

				row++;
				text = new TextBlock();
				text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				text.FontSize = CellFontSize;
				text.FontFamily = Fonts.TextFamily25;
				text.FontWeight = GetFontWeight(Fonts.TextStyle08);
				text.FontStyle = GetFontStyle(Fonts.TextStyle08);
				System.Windows.Controls.Grid.SetRow(text, row);
				System.Windows.Controls.Grid.SetColumn(text, col);
				text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				text.Text = string.Format("{0:F2}", totals[planet]);
				table.Children.Add(text);

				// For other = 1, the pair lands on rows 4 and 5, and so on up to 26 and 27. Each
				// name and strength pair therefore sits beside the matching planet's label and
				// degree, and the loop ends with row at 27.
				for(other = 1; other <= 12; other++) {
					row++;
					text = new TextBlock();
					text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					text.FontSize = SmallFontSize2;
					text.FontFamily = Fonts.TextFamily05;
					text.FontWeight = GetFontWeight(Fonts.TextStyle05);
					text.FontStyle = GetFontStyle(Fonts.TextStyle05);
					System.Windows.Controls.Grid.SetRow(text, row);
					System.Windows.Controls.Grid.SetColumn(text, col);
					text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
					text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					// The stored aspect type is used directly as an index into signNames, so every
					// value the calculator returns must be a valid index there.
					text.Text = signNames[aspectTypes[other][planet]];
					table.Children.Add(text);

					row++;
					text = new TextBlock();
					text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					text.FontSize = CellFontSize;
					text.FontFamily = Fonts.TextFamily25;
					text.FontWeight = GetFontWeight(Fonts.TextStyle05);
					text.FontStyle = GetFontStyle(Fonts.TextStyle05);
					System.Windows.Controls.Grid.SetRow(text, row);
					System.Windows.Controls.Grid.SetColumn(text, col);
					text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
					text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					text.Text = string.Format("{0:F2}", strengths[other][planet]);
					table.Children.Add(text);
				}
			}

			// A Border is always created; when BordersEnabled is false it keeps default values and
			// only wraps the table.
			System.Windows.Controls.Border border = new System.Windows.Controls.Border();
			if(BordersEnabled == true) {
				border.BorderThickness = new Thickness(1, 1, 1, 1);
				border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				border.CornerRadius = new CornerRadius(BorderRadius);
			}
			int lastColumn = 6;
			// The last column index is 6, and row + 1 is 28 here, one past the last filled row.
			AddVerticalRules(ref table, 2, row + 1, lastColumn);
			AddRowRules(ref table, new int[] { 1, 2, 3 }, lastColumn + 1, 3);
			// The range runs from row 4, the first planet row, to row 27, the last row filled.
			AddRangeRowRules(ref table, 4, lastColumn + 1, row);

			border.Child = table;
			viewbox.Child = border;

			container.Children.Add(viewbox);
			Page.Children.Add(container);
			return;
		}

		/// <summary>
		/// Builds a vertical stack: the first comment segment as justified text, a small spacer,
		/// the reference table in a fixed-height frame, and then the second comment segment laid
		/// out line by line.
		/// </summary>
		void BuildAspectComment(double left, double right, double top, double bottom, double width, double height)
		{
			double leftPos = left, rightMargin = right, bottomMargin = bottom;

			double leftMargin, topMargin, scale;

			BaseOffset = 0;
			ComputeScale(width, height);
			leftMargin = ScaleHorizontal(leftPos);
			topMargin = ScaleVertical(top);

			scale = ScaleX;
			if(ScaleX > ScaleY)
				scale = ScaleY;

			// The comment under Aspect only need half size
			scale = (scale + 1) / 2;
			// (scale + 1) / 2 moves the scale halfway toward 1, so 0.6 becomes 0.8 and 1.4 becomes
			// 1.2. The text therefore changes size less than the page. FontScale keeps this value
			// for the spacer and the line spacing further down.
			FontScale = scale;
			// === end half size ===

			SmallFontSize2 = (int)((BaseSize + Padding) * scale);
			HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
			// Here the label size comes from BaseSize, so it matches SmallFontSize2 and not the
			// table's LabelBaseSize.
			LabelFontSize = (int)((BaseSize + Padding) * scale);
			TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
			CellFontSize = (int)((ValueBaseSize + Padding) * scale);

			// The panel is centred and stacks its children from the top: intro text, table frame
			// and closing text.
			System.Windows.Controls.StackPanel panel = new System.Windows.Controls.StackPanel();
			panel.Width = width * WidthScale;
			panel.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
			panel.HorizontalAlignment = HorizontalAlignment.Center;
			panel.VerticalAlignment = VerticalAlignment.Top;
			panel.Orientation = System.Windows.Controls.Orientation.Vertical;

			// Segment 0 is the intro paragraph; segment 1 of the same resource is read again for
			// the closing text.
			string comment = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAspectComment"), ref LanguageResources)[0];
			System.Windows.Controls.TextBlock text;

			System.Windows.Controls.StackPanel commentPanel;

			commentPanel = new System.Windows.Controls.StackPanel();
			commentPanel.Width = width * WidthScale;
			commentPanel.HorizontalAlignment = HorizontalAlignment.Center;
			// This outer TextBlock serves as a wrapping container. The inner TextBlocks added to
			// its Inlines are UI elements, so they are hosted inline and each keeps its own font
			// settings.
			text = new TextBlock();
			text.Width = panel.Width;
			text.TextWrapping = TextWrapping.Wrap;
			text.TextAlignment = TextAlignment.Justify;
			commentPanel.Children.Add(text);

			System.Windows.Controls.TextBlock part;
			part = new TextBlock();
			part.TextWrapping = TextWrapping.Wrap;
			part.Width = panel.Width;
			part.FontSize = SmallFontSize2;
			part.FontFamily = Fonts.TextFamily01;
			part.FontWeight = GetFontWeight(Fonts.TextStyle01);
			part.FontStyle = GetFontStyle(Fonts.TextStyle01);
			part.HorizontalAlignment = HorizontalAlignment.Center;
			part.VerticalAlignment = VerticalAlignment.Top;
			part.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor27);
			part.Text = comment;
			text.Inlines.Add(part);

			comment = "";
			part = new TextBlock();
			// The spacer has no text, so only its size and line height make the gap. With
			// LineSpacing 20 and FontScale 0.8, the line height is 8.
			part.FontSize = 6 * FontScale;
			part.Text = comment;
			part.LineHeight = LineSpacing * FontScale / 2;
			part.Width = panel.Width;
			text.Inlines.Add(part);

			panel.Children.Add(commentPanel);

			System.Windows.Controls.Grid table = new Grid();
			table.Width = width * WidthScale;
			// Eight columns form two identical halves of 150, 60, 50 and 60 times ScaleX, so ten
			// entries can sit in two side-by-side lists of five.
			ColumnDefinition column = new ColumnDefinition();
			column.Width = new GridLength(150 * ScaleX);
			table.ColumnDefinitions.Add(column);

			column = new System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(60 * ScaleX);
			table.ColumnDefinitions.Add(column);

			column = new System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(50 * ScaleX);
			table.ColumnDefinitions.Add(column);

			column = new System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(60 * ScaleX);
			table.ColumnDefinitions.Add(column);

			column = new System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(150 * ScaleX);
			table.ColumnDefinitions.Add(column);

			column = new System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(60 * ScaleX);
			table.ColumnDefinitions.Add(column);

			column = new System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(50 * ScaleX);
			table.ColumnDefinitions.Add(column);

			column = new System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(60 * ScaleX);
			table.ColumnDefinitions.Add(column);

			int row;
			row = -1;

			table.RowDefinitions.Add(new RowDefinition());
			row++;

			System.Windows.Controls.Grid frame = new Grid();
			frame.RowDefinitions.Add(new RowDefinition());
			frame.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox viewbox = new Viewbox();
			frame.Width = width * WidthScale;
			// Unlike the aspect table, the frame height is a fixed 110 * HeightScale and does not
			// depend on the height parameter.
			frame.Height = 110 * HeightScale;
			frame.HorizontalAlignment = HorizontalAlignment.Stretch;
			System.Windows.Controls.Grid.SetRow(viewbox, 0);
			System.Windows.Controls.Grid.SetColumn(viewbox, 0);
			viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			viewbox.VerticalAlignment = VerticalAlignment.Center;
			viewbox.Stretch = System.Windows.Media.Stretch.Fill;


			// Latitudes is reused here for the column headings. HeaderTexts supplies the ten row
			// names read below, so it needs at least ten segments.
			Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAspectTopHead"), ref LanguageResources);
			HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAspectLeftHead"), ref LanguageResources);
			// These three arrays run in parallel with HeaderTexts at indexes 0 to 9. The same
			// index fills one row of name, angle, and the two number columns.
			int[] angles = { 0, 120, 60, 40, 135, 180, 90, 45, 72, 150 };
			int[] wideOrbs = { 15, 6, 6, 1, 1, 15, 6, 1, 1, 1 };
			int[] narrowOrbs = { 10, 3, 3, 1, 1, 10, 3, 1, 1, 1 };

			int index;
			int col;
			col = 0;
			// The eight headings cycle through Latitudes, wrapping to 0 at its end. A list of four
			// fills both halves with the same labels. Columns 0 and 4 hold names, so they are
			// left-aligned.
			for(index = 0; index < 8; index++) {
				text = new TextBlock();
				text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				text.FontSize = HeaderFontSize;
				text.FontFamily = Fonts.TextFamily08;
				text.FontWeight = GetFontWeight(Fonts.TextStyle08);
				text.FontStyle = GetFontStyle(Fonts.TextStyle08);
				System.Windows.Controls.Grid.SetRow(text, row);
				System.Windows.Controls.Grid.SetColumn(text, index);
				if(index % 4 == 0)
					text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				else
					text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				text.Text = Latitudes[col];
				table.Children.Add(text);

				col++;
				if(col == Latitudes.Length)
					col = 0;
			}

			// Together with row 0, these make six rows: the header plus five data rows for each
			// half.
			table.RowDefinitions.Add(new RowDefinition());
			table.RowDefinitions.Add(new RowDefinition());
			table.RowDefinitions.Add(new RowDefinition());
			table.RowDefinitions.Add(new RowDefinition());
			table.RowDefinitions.Add(new RowDefinition());

			row = 0;
			col = 0;
			// Row is incremented before each entry, so entries 0 to 4 go on rows 1 to 5 in columns
			// 0 to 3.
			for(index = 0; index < 10; index++) {
				row++;
				text = new TextBlock();
				text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				text.FontSize = SmallFontSize2;
				text.FontFamily = Fonts.TextFamily05;
				text.FontWeight = GetFontWeight(Fonts.TextStyle05);
				text.FontStyle = GetFontStyle(Fonts.TextStyle05);
				System.Windows.Controls.Grid.SetRow(text, row);
				System.Windows.Controls.Grid.SetColumn(text, col);
				// The name spans two columns and is indented by BorderPadLeft.
				System.Windows.Controls.Grid.SetColumnSpan(text, 2);
				text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				text.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
				text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				text.Text = HeaderTexts[index];
				table.Children.Add(text);

				col++;
				text = new TextBlock();
				text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				text.FontSize = CellFontSize;
				text.FontFamily = Fonts.TextFamily25;
				text.FontWeight = GetFontWeight(Fonts.TextStyle05);
				text.FontStyle = GetFontStyle(Fonts.TextStyle05);
				System.Windows.Controls.Grid.SetRow(text, row);
				System.Windows.Controls.Grid.SetColumn(text, col);
				text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				text.Text = angles[index].ToString();
				table.Children.Add(text);

				col++;
				text = new TextBlock();
				text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				text.FontSize = CellFontSize;
				text.FontFamily = Fonts.TextFamily25;
				text.FontWeight = GetFontWeight(Fonts.TextStyle05);
				text.FontStyle = GetFontStyle(Fonts.TextStyle05);
				System.Windows.Controls.Grid.SetRow(text, row);
				System.Windows.Controls.Grid.SetColumn(text, col);
				text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				text.Text = wideOrbs[index].ToString();
				table.Children.Add(text);

				col++;
				text = new TextBlock();
				text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				text.FontSize = CellFontSize;
				text.FontFamily = Fonts.TextFamily25;
				text.FontWeight = GetFontWeight(Fonts.TextStyle05);
				text.FontStyle = GetFontStyle(Fonts.TextStyle05);
				System.Windows.Controls.Grid.SetRow(text, row);
				System.Windows.Controls.Grid.SetColumn(text, col);
				text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				text.Text = narrowOrbs[index].ToString();
				table.Children.Add(text);

				// Tracing this: after entries 0 to 3, col returns to 0. After entry 4, col becomes
				// 4 and row resets to 0, so entries 5 to 9 fill rows 1 to 5 in columns 4 to 7. The
				// loop leaves row at 5.
				if(index > 3)
					col = 4;
				else
					col = 0;
				if(index == 4)
					row = 0;
			}

			System.Windows.Controls.Border border = new System.Windows.Controls.Border();
			if(BordersEnabled == true) {
				border.BorderThickness = new Thickness(1, 1, 1, 1);
				border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				border.CornerRadius = new CornerRadius(BorderRadius);
			}
			int lastColumn = 7;
			// Row is 5 after the loop, so row + 1 passes 6, one past the last data row; the last
			// column index is 7.
			AddVerticalRules(ref table, 0, row + 1, lastColumn);
			AddRowRules(ref table, new int[] { 0 }, lastColumn + 1, 1);
			AddRangeRowRules(ref table, 1, lastColumn + 1, row);

			border.Child = table;
			viewbox.Child = border;

			frame.Children.Add(viewbox);
			panel.Children.Add(frame);

			string commentText, line;
			// The "\r\n" prefix makes the split below return an empty first line, which leaves a
			// blank line between the table and the closing text.
			commentText = "\r\n" + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAspectComment"), ref LanguageResources)[1];
			commentPanel = new System.Windows.Controls.StackPanel();
			commentPanel.Width = width * WidthScale;
			commentPanel.HorizontalAlignment = HorizontalAlignment.Center;

			ResetMeasure();
			text = new TextBlock();
			text.Width = panel.Width;
			text.TextWrapping = TextWrapping.Wrap;
			text.TextAlignment = TextAlignment.Justify;
			text.FontWeight = GetFontWeight(Fonts.TextStyle01);
			text.FontStyle = GetFontStyle(Fonts.TextStyle01);

			string[] lines;
			lines = commentText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
			line = "";
			for(index = 0; index < lines.Length; index++) {
				line = lines[index];
				// Each line is appended separately, with line spacing (LineSpacing - 4) *
				// FontScale. For example, LineSpacing 20 at FontScale 0.8 gives 12.8.
				TextLayout.AppendLines(line, line, Fonts.TextFamily01.Source, SmallFontSize2, (LineSpacing - 4) * FontScale,
				 GlobalState.DefaultScheme.ThemeColor27, text);
			}
			commentPanel.Children.Add(text);
			panel.Children.Add(commentPanel);

			// The whole stack is added to Page in one step, after the frame and both text panels
			// are in place.
			Page.Children.Add(panel);
			return;
		}

	}
}

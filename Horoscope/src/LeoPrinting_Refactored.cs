/*
 * Builds printed muhurta page sections as WPF elements and adds each finished block to Page: a
 * title line, a subtitle line, a table with one best time per date, and a grid of per-date charts
 * plus a bar chart block. Each builder returns at once when IsDisabled is set. Otherwise it resets
 * BaseOffset, calls ComputeScale for its box size, and only then reads ScaleX and ScaleY and
 * converts left and top through ScaleHorizontal and ScaleVertical; right and bottom are used
 * unscaled. The table and chart builders set GlobalFunction.ActiveSet to activeSet before querying
 * muhurtaProcess, then clear it to null when done. Both pick each date's time row with the highest
 * column 2 score, and both overwrite shared fields such as dateTable, timeTable, timeBuffer and
 * timeIndexes on every call.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Data;
using System.Resources;
using DallaRa;
using Microsoft.Win32;
using System.Windows.Threading;


namespace Horoscope
{
	/// <summary>
	/// Interaction logic for LeoPrinting.xaml
	/// </summary>
	public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// Lays out an eight-column table with three header rows and one row per date from
		/// CallFillDates, filled from that date's highest-scoring time row and its MuhurtaArray
		/// record. The table is wrapped in a Border, a Viewbox and a Grid with margins, and that
		/// outer Grid is added to Page.
		/// </summary>
		private void BuildMuhurtaTable(double left, double right, double top, double bottom, double width, double height)
		{
			double leftValue = left;
			double rightMargin = right;
			double bottomMargin = bottom;
			// This return comes before any shared field or ActiveSet is touched, so a disabled
			// call adds nothing and changes no state.
			if (IsDisabled)
			{
				return;
			}
			BaseOffset = 0;
			ComputeScale(width, height);
			double leftMargin = ScaleHorizontal(leftValue);
			double topMargin = ScaleVertical(top);
			// The scale is the smaller of ScaleX and ScaleY, so fonts fit the tighter of the two
			// directions.
			double scale = ScaleX;
			if (ScaleX > ScaleY)
			{
				scale = ScaleY;
			}
			// Each size is the base plus Padding, times the smaller scale, truncated to int. For
			// example, a base of 10, a Padding of 2 and a scale of 0.5 give 6.
			SmallFontSize2 = (int)((BaseSize + Padding) * scale);
			HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
			LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
			CellFontSize = (int)((ValueBaseSize + Padding) * scale);
			Grid table = new Grid();
			table.Width = width * WidthScale;
			table.Height = height * HeightScale;
			ColumnDefinition column = new ColumnDefinition();
			TextBlock text;
			// Starting at -1 lets each row += 1 that follows a RowDefinition add yield the index
			// of the row just added.
			int row = -1;
			Grid container = new Grid();
			Viewbox viewbox = new Viewbox();
			string cellText = "";
			int bestScore = 0;
			// position serves two roles: it is the column cursor for the first header row, and
			// later the index of the best time row for each date.
			byte position = 0;
			column = new ColumnDefinition();
			// The eight widths sum to 460 * ScaleX and are fixed regardless of data. Columns 0 to
			// 7 receive date, the two time cells, weekday, grade, two sign names and the nakshatra
			// name.
			column.Width = new GridLength(80 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(65 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(65 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(45 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(45 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(50 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(45 * ScaleX);
			table.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(65 * ScaleX);
			table.ColumnDefinitions.Add(column);
			table.RowDefinitions.Add(new RowDefinition());
			row += 1;
			container = new Grid();
			container.RowDefinitions.Add(new RowDefinition());
			container.ColumnDefinitions.Add(new ColumnDefinition());
			viewbox = new Viewbox();
			// Only left and top were scaled above. Right and bottom go into the margin as they
			// were passed in.
			container.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
			container.Width = width * WidthScale;
			container.Height = height * HeightScale;
			container.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(viewbox, 0);
			Grid.SetColumn(viewbox, 0);
			viewbox.HorizontalAlignment = HorizontalAlignment.Left;
			// Fill scales width and height independently, so the table fills the container box
			// even if that changes its proportions. The two header builders use Uniform instead.
			viewbox.Stretch = Stretch.Fill;
			GlobalFunction.ActiveSet = null;
			// ActiveSet must hold activeSet while CallFillDates, CallFillTime and SetRecForMuArr
			// run below. It is cleared again at the end of the method.
			GlobalFunction.ActiveSet = activeSet;
			// Rows of dateTable provide the date text in column 0 and a WeekdayNames index in
			// column 1.
			dateTable = muhurtaProcess.CallFillDates(dateMode);
			// The header resource is split into segments, and indexes 0 to 10 are read below,
			// spread over the three header rows.
			Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuTimesTopHead"), ref LanguageResources);
			byte headerIndex;
			// Seven labels cover eight columns. When position reaches 1, that label spans columns
			// 1 and 2 and position skips to 3, so the labels land in columns 0, 1-2, 3, 4, 5, 6
			// and 7.
			for (headerIndex = 0; headerIndex <= 6; headerIndex++)
			{
				text = new TextBlock();
				text.FontSize = HeaderFontSize;
				text.FontFamily = Fonts.TextFamily08;
				text.FontWeight = GetFontWeight(Fonts.TextStyle08);
				text.FontStyle = GetFontStyle(Fonts.TextStyle08);
				text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				Grid.SetRow(text, row);
				Grid.SetColumn(text, position);
				if (position == 1)
				{
					Grid.SetColumnSpan(text, 2);
					position += 1;
				}
				position += 1;
				text.HorizontalAlignment = HorizontalAlignment.Center;
				text.VerticalAlignment = VerticalAlignment.Center;
				text.Text = Latitudes[headerIndex];
				table.Children.Add(text);
			}
			// The second header row puts segment 7 in column 0 and segment 8 across columns 1 and
			// 2, with nothing in columns 3 to 7.
			table.RowDefinitions.Add(new RowDefinition());
			row += 1;
			text = new TextBlock();
			text.FontSize = HeaderFontSize;
			text.FontFamily = Fonts.TextFamily08;
			text.FontWeight = GetFontWeight(Fonts.TextStyle08);
			text.FontStyle = GetFontStyle(Fonts.TextStyle08);
			text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(text, row);
			Grid.SetColumn(text, 0);
			text.HorizontalAlignment = HorizontalAlignment.Center;
			text.VerticalAlignment = VerticalAlignment.Center;
			text.Text = Latitudes[7];
			table.Children.Add(text);
			text = new TextBlock();
			text.FontSize = HeaderFontSize;
			text.FontFamily = Fonts.TextFamily08;
			text.FontWeight = GetFontWeight(Fonts.TextStyle08);
			text.FontStyle = GetFontStyle(Fonts.TextStyle08);
			text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(text, row);
			Grid.SetColumn(text, 1);
			Grid.SetColumnSpan(text, 2);
			text.HorizontalAlignment = HorizontalAlignment.Center;
			text.VerticalAlignment = VerticalAlignment.Center;
			text.Text = Latitudes[8];
			table.Children.Add(text);
			// The third header row splits columns 1 and 2 into separate labels, segments 9 and 10.
			// Data rows therefore start at row index 3.
			table.RowDefinitions.Add(new RowDefinition());
			row += 1;
			text = new TextBlock();
			text.FontSize = HeaderFontSize;
			text.FontFamily = Fonts.TextFamily08;
			text.FontWeight = GetFontWeight(Fonts.TextStyle08);
			text.FontStyle = GetFontStyle(Fonts.TextStyle08);
			text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(text, row);
			Grid.SetColumn(text, 1);
			text.HorizontalAlignment = HorizontalAlignment.Center;
			text.VerticalAlignment = VerticalAlignment.Center;
			text.Text = Latitudes[9];
			table.Children.Add(text);
			text = new TextBlock();
			text.FontSize = HeaderFontSize;
			text.FontFamily = Fonts.TextFamily08;
			text.FontWeight = GetFontWeight(Fonts.TextStyle08);
			text.FontStyle = GetFontStyle(Fonts.TextStyle08);
			text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			Grid.SetRow(text, row);
			Grid.SetColumn(text, 2);
			text.HorizontalAlignment = HorizontalAlignment.Center;
			text.VerticalAlignment = VerticalAlignment.Center;
			text.Text = Latitudes[10];
			table.Children.Add(text);
			int dateIndex, timeIndex;
			// Each date adds exactly one table row, so the final row equals 2 plus the number of
			// dates.
			for (dateIndex = 0; dateIndex < dateTable.Rows.Count; dateIndex++)
			{
				table.RowDefinitions.Add(new RowDefinition());
				row += 1;
				cellText = dateTable.Rows[dateIndex][0].ToString();
				text = new TextBlock();
				text.FontSize = CellFontSize;
				text.FontFamily = Fonts.TextFamily25;
				text.FontWeight = GetFontWeight(Fonts.TextStyle05);
				text.FontStyle = GetFontStyle(Fonts.TextStyle05);
				text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(text, row);
				Grid.SetColumn(text, 0);
				text.HorizontalAlignment = HorizontalAlignment.Center;
				text.VerticalAlignment = VerticalAlignment.Center;
				text.Text = cellText;
				table.Children.Add(text);
				bestTimeIndex = 0;
				// For this date, columns 0 and 1 of each time row are text, column 2 is the score
				// used for ranking, and column 3 is a SignNames index.
				timeTable = muhurtaProcess.CallFillTime(dateIndex, out timeBuffer, out timeIndexes);
				position = 0;
				bestScore = 0;
				// The strict < comparison keeps the first row among equal highest scores. If no
				// score is above 0, position stays 0 and bestScore stays 0. For example, scores
				// 15, 42, 42 give position 1 and bestScore 42.
				for (timeIndex = 0; timeIndex < timeTable.Rows.Count; timeIndex++)
				{
					if (bestScore < System.Convert.ToInt32(timeTable.Rows[timeIndex][2]))
					{
						bestScore = System.Convert.ToInt32(timeTable.Rows[timeIndex][2]);
						position = (byte)timeIndex;
					}
				}
				// The returned index selects the MuhurtaArray record read for columns 6 and 7,
				// where element 2 of its Rasi and Nakshatra arrays is used.
				recordResult = muhurtaProcess.SetRecForMuArr(2, dateIndex, position);
				cellText = timeTable.Rows[position][0].ToString();
				text = new TextBlock();
				text.FontSize = CellFontSize;
				text.FontFamily = Fonts.TextFamily25;
				text.FontWeight = GetFontWeight(Fonts.TextStyle05);
				text.FontStyle = GetFontStyle(Fonts.TextStyle05);
				text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(text, row);
				Grid.SetColumn(text, 1);
				text.HorizontalAlignment = HorizontalAlignment.Center;
				text.VerticalAlignment = VerticalAlignment.Center;
				text.Text = cellText;
				table.Children.Add(text);
				cellText = timeTable.Rows[position][1].ToString();
				text = new TextBlock();
				text.FontSize = CellFontSize;
				text.FontFamily = Fonts.TextFamily25;
				text.FontWeight = GetFontWeight(Fonts.TextStyle05);
				text.FontStyle = GetFontStyle(Fonts.TextStyle05);
				text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(text, row);
				Grid.SetColumn(text, 2);
				text.HorizontalAlignment = HorizontalAlignment.Center;
				text.VerticalAlignment = VerticalAlignment.Center;
				text.Text = cellText;
				table.Children.Add(text);
				// The weekday cell and the two sign cells use TextFamily05 at SmallFontSize2. The
				// other data cells use TextFamily25 at CellFontSize.
				cellText = WeekdayNames[System.Convert.ToInt32(dateTable.Rows[dateIndex][1])];
				text = new TextBlock();
				text.FontSize = SmallFontSize2;
				text.FontFamily = Fonts.TextFamily05;
				text.FontWeight = GetFontWeight(Fonts.TextStyle05);
				text.FontStyle = GetFontStyle(Fonts.TextStyle05);
				text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(text, row);
				Grid.SetColumn(text, 3);
				text.HorizontalAlignment = HorizontalAlignment.Center;
				text.VerticalAlignment = VerticalAlignment.Center;
				text.Text = cellText;
				table.Children.Add(text);
				// Maps bestScore to a grade: below 1 gives D, 1 to 19 gives C-, then each band of
				// ten steps up one grade, and 90 or more gives A+. For example, 42 falls in the
				// band below 50 and gives B-.
				if (bestScore < 1)
				{
					cellText = "D";
				}
				else if (bestScore < 20)
				{
					cellText = "C-";
				}
				else if (bestScore < 30)
				{
					cellText = "C";
				}
				else if (bestScore < 40)
				{
					cellText = "C+";
				}
				else if (bestScore < 50)
				{
					cellText = "B-";
				}
				else if (bestScore < 60)
				{
					cellText = "B";
				}
				else if (bestScore < 70)
				{
					cellText = "B+";
				}
				else if (bestScore < 80)
				{
					cellText = "A-";
				}
				else if (bestScore < 90)
				{
					cellText = "A";
				}
				else
				{
					cellText = "A+";
				}
				text = new TextBlock();
				text.FontSize = CellFontSize;
				text.FontFamily = Fonts.TextFamily25;
				text.FontWeight = GetFontWeight(Fonts.TextStyle05);
				text.FontStyle = GetFontStyle(Fonts.TextStyle05);
				text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(text, row);
				Grid.SetColumn(text, 4);
				text.HorizontalAlignment = HorizontalAlignment.Center;
				text.VerticalAlignment = VerticalAlignment.Center;
				text.Text = cellText;
				table.Children.Add(text);
				text = new TextBlock();
				text.FontSize = SmallFontSize2;
				text.FontFamily = Fonts.TextFamily05;
				text.FontWeight = GetFontWeight(Fonts.TextStyle05);
				text.FontStyle = GetFontStyle(Fonts.TextStyle05);
				text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(text, row);
				Grid.SetColumn(text, 5);
				text.HorizontalAlignment = HorizontalAlignment.Center;
				text.VerticalAlignment = VerticalAlignment.Center;
				text.Text = SignNames[System.Convert.ToInt32(timeTable.Rows[position][3])];
				table.Children.Add(text);
				text = new TextBlock();
				text.FontSize = SmallFontSize2;
				text.FontFamily = Fonts.TextFamily05;
				text.FontWeight = GetFontWeight(Fonts.TextStyle05);
				text.FontStyle = GetFontStyle(Fonts.TextStyle05);
				text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(text, row);
				Grid.SetColumn(text, 6);
				text.HorizontalAlignment = HorizontalAlignment.Center;
				text.VerticalAlignment = VerticalAlignment.Center;
				text.Text = SignNames[muhurtaProcess.MuhurtaArray[recordResult].Rasi[2]];
				table.Children.Add(text);
				text = new TextBlock();
				text.FontSize = SmallFontSize2;
				text.FontFamily = Fonts.TextFamily05;
				text.FontWeight = GetFontWeight(Fonts.TextStyle05);
				text.FontStyle = GetFontStyle(Fonts.TextStyle05);
				text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
				Grid.SetRow(text, row);
				Grid.SetColumn(text, 7);
				text.HorizontalAlignment = HorizontalAlignment.Center;
				text.VerticalAlignment = VerticalAlignment.Center;
				text.Text = NakshatraNames2[muhurtaProcess.MuhurtaArray[recordResult].Nakshatra[2]];
				table.Children.Add(text);
			}
			// The Border always sits between the table and the Viewbox. Only its outline depends
			// on the flag below.
			Border border = new Border();
			// The outline and rounded corners are drawn only when BordersEnabled is set. Otherwise the
			// border is still used as a plain wrapper.
			if (BordersEnabled)
			{
				border.BorderThickness = new Thickness(1, 1, 1, 1);
				border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				border.CornerRadius = new CornerRadius(BorderRadius);
			}
			// lastColumn + 1 is the column count, 8, passed to the rule helpers. Rules are added
			// after all cells exist, so row holds the last data row and row + 1 is the total row
			// count.
			int lastColumn = 7;
			int[] spannedColumns = {
				1,
				2
			};
			AddRowRules(ref table, spannedColumns, lastColumn + 1, 2);
			AddRangeRowRules(ref table, 3, lastColumn + 1, row);
			// Column 1 is left out of this list, which starts at 0. In rows 0 and 1 its header
			// label spans into column 2, so it is passed separately below with a start value of 2.
			AddVerticalRulesAt(ref table, 0, new int[] {
				0,
				2,
				3,
				4,
				5,
				6
			}, row + 1);
			int ruleRow = 2;
			int[] ruleColumns = {
				1
			};
			AddVerticalRulesAt(ref table, ruleRow, ruleColumns, row + 1);
			// The nesting order is table inside Border, inside Viewbox, inside container, and the
			// container is placed on Page.
			border.Child = table;
			viewbox.Child = border;
			container.Children.Add(viewbox);
			Page.Children.Add(container);
			GlobalFunction.ActiveSet = null;
		}

		/// <summary>
		/// Builds one bold, centred title line from segment 2 of the PrnMuhurtaHeader resource. A
		/// Uniform Viewbox fits the line into the scaled box without changing its proportions, and
		/// the outer StackPanel carries the margins and is added to Page.
		/// </summary>
		private void BuildMuhurtaHeader(double left, double right, double top, double bottom, double width, double height)
		{
			double leftValue = left;
			double rightMargin = right;
			double bottomMargin = bottom;
			if (IsDisabled)
			{
				return;
			}
			BaseOffset = 0;
			ComputeScale(width, height);
			double scale = ScaleX;
			if (ScaleX > ScaleY)
			{
				scale = ScaleY;
			}
			// Only TitleFontSize is derived here, from HeaderFontBase plus Padding times the
			// smaller of ScaleX and ScaleY.
			TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
			double leftMargin = ScaleHorizontal(leftValue);
			double topMargin = ScaleVertical(top);
			StackPanel outer = new StackPanel();
			outer.Width = width * WidthScale;
			outer.Height = height * HeightScale;
			outer.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = Stretch.Uniform;
			TextBlock text;
			StackPanel inner = new StackPanel();
			inner.Width = width * WidthScale;
			inner.Height = height * HeightScale;
			inner.HorizontalAlignment = HorizontalAlignment.Center;
			text = new TextBlock();
			text.FontSize = TitleFontSize;
			text.FontFamily = Fonts.TextFamily11;
			text.FontWeight = FontWeights.Bold;
			text.HorizontalAlignment = HorizontalAlignment.Center;
			text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			// Segment 2 is used here, while BuildMuhurtaSubHeader reads segment 3 of the same
			// resource.
			text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaHeader"), ref LanguageResources)[2];
			inner.Children.Add(text);
			viewbox.Child = inner;
			outer.Children.Add(viewbox);
			Page.Children.Add(outer);
		}

		/// <summary>
		/// Mirrors BuildMuhurtaHeader step for step, but shows segment 3 of the PrnMuhurtaHeader
		/// resource, so the two lines share the same font, colour and scaling.
		/// </summary>
		private void BuildMuhurtaSubHeader(double left, double right, double top, double bottom, double width, double height)
		{
			double leftValue = left;
			double rightMargin = right;
			double bottomMargin = bottom;
			if (IsDisabled)
			{
				return;
			}
			BaseOffset = 0;
			ComputeScale(width, height);
			double scale = ScaleX;
			if (ScaleX > ScaleY)
			{
				scale = ScaleY;
			}
			TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
			double leftMargin = ScaleHorizontal(leftValue);
			double topMargin = ScaleVertical(top);
			StackPanel outer = new StackPanel();
			outer.Width = width * WidthScale;
			outer.Height = height * HeightScale;
			outer.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = Stretch.Uniform;
			TextBlock text;
			StackPanel inner = new StackPanel();
			inner.Width = width * WidthScale;
			inner.Height = height * HeightScale;
			inner.HorizontalAlignment = HorizontalAlignment.Center;
			text = new TextBlock();
			text.FontSize = TitleFontSize;
			text.FontFamily = Fonts.TextFamily11;
			text.FontWeight = FontWeights.Bold;
			text.HorizontalAlignment = HorizontalAlignment.Center;
			text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaHeader"), ref LanguageResources)[3];
			inner.Children.Add(text);
			viewbox.Child = inner;
			outer.Children.Add(viewbox);
			Page.Children.Add(outer);
		}

		/// <summary>
		/// Lays out one chart per date in a five-column grid, along with a bar chart block three
		/// columns wide. For each date, the highest-scoring time row is passed to ShowTimesKundli,
		/// and BuildChartCell builds the chart from kundliBuffer. Each builder call leaves its
		/// result in MainGrid, which is placed in the grid right after the call.
		/// </summary>
		private void BuildKundliGrid(double left, double right, double top, double bottom, double width, double height)
		{
			double leftValue = left;
			double rightMargin = right;
			double bottomMargin = bottom;
			if (IsDisabled)
			{
				return;
			}
			BaseOffset = 0;
			ComputeScale(width, height);
			double leftMargin = ScaleHorizontal(leftValue);
			double topMargin = ScaleVertical(top);
			Grid grid = new Grid();
			grid.Width = width * WidthScale;
			grid.Height = height * HeightScale;
			ColumnDefinition column = new ColumnDefinition();
			// Five equal columns of 128 * ScaleX. The bar chart built at width 384 matches the
			// three columns it spans.
			column.Width = new GridLength(128 * ScaleX);
			grid.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(128 * ScaleX);
			grid.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(128 * ScaleX);
			grid.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(128 * ScaleX);
			grid.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(128 * ScaleX);
			grid.ColumnDefinitions.Add(column);
			int row = -1;
			grid.RowDefinitions.Add(new RowDefinition());
			row += 1;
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
			viewbox.Stretch = Stretch.Uniform;
			GlobalFunction.ActiveSet = null;
			GlobalFunction.ActiveSet = activeSet;
			dateTable = muhurtaProcess.CallFillDates(dateMode);
			bool barChartAdded = false;
			string dateText = "";
			int bestScore = 0;
			int columnIndex = 0;
			// The date count is saved once so the layout rules below can check for more than 10
			// dates and detect the last date.
			int dateCount = dateTable.Rows.Count;
			for (int dateIndex = 0; dateIndex < dateTable.Rows.Count; dateIndex++)
			{
				dateText = dateTable.Rows[dateIndex][0].ToString();
				// ColIndex is a shared field set before CallFillTime and ShowTimesKundli, and both
				// calls receive it as the date index.
				ColIndex = dateIndex;
				bestTimeIndex = 0;
				timeTable = muhurtaProcess.CallFillTime(ColIndex, out timeBuffer, out timeIndexes);
				bestScore = 0;
				// Same selection rule as in the table: the first row with the highest column 2
				// score wins, and bestTimeIndex stays 0 when no score is above 0.
				for (int timeIndex = 0; timeIndex < timeTable.Rows.Count; timeIndex++)
				{
					if (bestScore < System.Convert.ToInt32(timeTable.Rows[timeIndex][2]))
					{
						bestScore = System.Convert.ToInt32(timeTable.Rows[timeIndex][2]);
						bestTimeIndex = timeIndex;
					}
				}
				muhurtaProcess.ShowTimesKundli(ColIndex, bestTimeIndex, out kundliBuffer, out CurrentIndex);
				BuildChartCell(1, 1, dateText, kundliBuffer, 0, 0, 0, 0, 128, 160, Fonts.TextFamily25);
				// With more than 10 dates, dates 0 to 4 fill row 0 and dates 5 to 9 fill row 1.
				// Date 10 then goes in column 0 of row 2, and the bar chart takes columns 1 to 3,
				// leaving column 4 for date 11.
				if (dateCount > 10 && row > 1)
				{
					if (dateIndex == 10)
					{
						Grid.SetRow(MainGrid, row);
						Grid.SetColumn(MainGrid, columnIndex);
						grid.Children.Add(MainGrid);
						columnIndex += 1;
						// BuildBarChartBlock replaces MainGrid, so the chart for date 10 must
						// already be added before this call.
						BuildBarChartBlock(0, 0, 0, 0, 384, 160);
						Grid.SetRow(MainGrid, row);
						Grid.SetColumn(MainGrid, columnIndex);
						Grid.SetColumnSpan(MainGrid, 3);
						grid.Children.Add(MainGrid);
						barChartAdded = true;
						columnIndex += 3;
					}
					else
					{
						Grid.SetRow(MainGrid, row);
						Grid.SetColumn(MainGrid, columnIndex);
						grid.Children.Add(MainGrid);
						columnIndex += 1;
					}
				}
				else
				{
					Grid.SetRow(MainGrid, row);
					Grid.SetColumn(MainGrid, columnIndex);
					grid.Children.Add(MainGrid);
					columnIndex += 1;
				}
				// A new row starts only after column 4 is filled and more dates remain, so no
				// empty row is left after the last chart.
				if (columnIndex > 4 && dateIndex < dateCount - 1)
				{
					grid.RowDefinitions.Add(new RowDefinition());
					row += 1;
					columnIndex = 0;
				}
			}
			// With 10 dates or fewer, the bar chart goes on its own new row in columns 1 to 3. For
			// example, 7 dates fill row 0 and columns 0 to 1 of row 1, and the bar chart goes on
			// row 2.
			if (barChartAdded == false)
			{
				grid.RowDefinitions.Add(new RowDefinition());
				row += 1;
				columnIndex = 1;
				BuildBarChartBlock(0, 0, 0, 0, 384, 160);
				Grid.SetRow(MainGrid, row);
				Grid.SetColumn(MainGrid, columnIndex);
				Grid.SetColumnSpan(MainGrid, 3);
				grid.Children.Add(MainGrid);
				barChartAdded = true;
			}
			viewbox.Child = grid;
			container.Children.Add(viewbox);
			Page.Children.Add(container);
			// ActiveSet is cleared here only after all muhurtaProcess calls for the grid have
			// finished.
			GlobalFunction.ActiveSet = null;
		}
	}
}

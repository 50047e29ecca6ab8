/*
 * Fetches the yearly festival list for the StartDate to EndDate span from DallaRa.Panchang under
 * the "Jain Samvat" calendar and flattens it into a DataTable, with a month heading row placed
 * before each run of festivals from the same month. It then lays those rows out in three
 * side-by-side columns per page. Each page is a WPF tree of Page, pageGrid, Viewbox, outer Border
 * and tableGrid; tableGrid holds a two-row title band and one body row with three column grids of
 * date, weekday and festival name cells. A cursor (columnIndex, rowIndex) walks the rows. A column
 * grid is attached when it fills, and filling the third column closes the page, draws its rules
 * and frame and, if rows remain, starts a fresh page. Each page's row budget comes from splitting
 * the total in two, and sizes are scaled by ColumnScale and RowScale after StartPage and
 * SetPageScale run.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using Horoscope;
using DallaRa;
namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl, IComponentConnector
	{
		/// <summary>
		/// left, right, top and bottom become the page grid's margin, with left and top passed
		/// through ScaleHorizontal and ScaleVertical and right and bottom used as given; width and
		/// height size both the page grid and the table through WidthScale and HeightScale.
		/// </summary>
		private void PrintFestivalCalendar(double left, double right, double top, double bottom, double width, double height)
		{
			// Filled by the report call below as tables keyed by the festival index 0 to count-1;
			// festivalDetails and festivalExtras are received but not read afterwards.
			Hashtable festivalNames = null;
			Hashtable festivalDates = null;
			Hashtable festivalDetails = null;
			Hashtable festivalExtras = null;
			Hashtable weekdays = null;
			int festivalCount = 0;
			LoadDtTypes();
			// Only Day, Month and Year are copied from StartDate and EndDate into the DallaRa date
			// values the report call takes.
			DallaRa.DtType fromDate = default(DallaRa.DtType);
			fromDate.Day = StartDate.Day;
			fromDate.Month = StartDate.Month;
			fromDate.Year = StartDate.Year;
			DallaRa.DtType toDate = default(DallaRa.DtType);
			toDate.Day = EndDate.Day;
			toDate.Month = EndDate.Month;
			toDate.Year = EndDate.Year;
			string calendarName;
			DallaRa.Panchang panchang = new DallaRa.Panchang();
			// One row per printed line: either a month heading (Date 0, empty FestivalValue) or a
			// festival. SNo keeps insertion order, and the drawing loop reads the rows in that
			// order.
			System.Data.DataTable festivalTable = new DataTable();
			festivalTable.Columns.AddRange(new System.Data.DataColumn[7]
			{
				new System.Data.DataColumn("SNo", typeof(int)),
				new System.Data.DataColumn("FestivalType", typeof(int)),
				new System.Data.DataColumn("Date", typeof(int)),
				new System.Data.DataColumn("MonthNo", typeof(int)),
				new System.Data.DataColumn("Year", typeof(int)),
				new System.Data.DataColumn("FestivalValue", typeof(string)),
				new System.Data.DataColumn("Vaar", typeof(string))
			});
			new DegreeFormatter();
			string title = "";
			int firstColumnRows = 0;
			int secondColumnRows = 0;
			int thirdColumnRows = 0;
			// The body always has three columns; columnCount also sets how far the title and
			// horizontal rules span.
			int columnCount = 3;
			int currentMonth = 0;
			System.Data.DataRow row = null;
			int serialNo = 0;
			int festivalType = 0;
			// Set before the report call so that it is in effect when the festival list is built.
			panchang.FillSubEventFlag = false;
			calendarName = "Jain Samvat";
			// Returns how many festivals were found. Each festivalDates entry is text that the
			// loop splits on '/' as day, month, year.
			festivalCount = panchang.PanchangYearlyFestivalReport_FP(fromDate, toDate, calendarName, out festivalNames, out festivalDates, out festivalDetails, out festivalExtras, out weekdays, ChartType);
			// Every row gets type 1; nothing in this method reads FestivalType back.
			festivalType = 1;
			for (int index = 0; index < festivalCount; index++)
			{
				// A heading row is inserted whenever the month differs from the previous
				// festival's month. Only the month is compared, so a heading is emitted whenever
				// the month value changes, whatever the year. For example, festivals dated
				// 3/1/2025, 14/1/2025 and 2/2/2025 produce heading(1), 3, 14, heading(2), 2.
				if (currentMonth != Convert.ToInt32(festivalDates[index].ToString().Split('/')[1]))
				{
					currentMonth = Convert.ToInt32(festivalDates[index].ToString().Split('/')[1]);
					serialNo++;
					row = festivalTable.NewRow();
					row["SNo"] = serialNo;
					row["FestivalType"] = festivalType;
					// Date 0 and an empty FestivalValue mark this as a heading row; real festival
					// dates are at least 1.
					row["Date"] = 0;
					row["MonthNo"] = currentMonth;
					row["Year"] = Convert.ToInt32(festivalDates[index].ToString().Split('/')[2]);
					// Vaar is a string column, so the 0 here and the weekday numbers below are
					// stored as text and converted back with Convert.ToInt32 before indexing
					// WeekdayNames.
					row["Vaar"] = 0;
					row["FestivalValue"] = "";
					festivalTable.Rows.Add(row);
				}
				serialNo++;
				row = festivalTable.NewRow();
				row["SNo"] = serialNo;
				row["FestivalType"] = festivalType;
				// For "14/1/2025", part 0 gives Date 14, part 1 MonthNo 1 and part 2 Year 2025.
				row["Date"] = Convert.ToInt32(festivalDates[index].ToString().Split('/')[0]);
				row["MonthNo"] = Convert.ToInt32(festivalDates[index].ToString().Split('/')[1]);
				row["Year"] = Convert.ToInt32(festivalDates[index].ToString().Split('/')[2]);
				row["Vaar"] = Convert.ToInt32(weekdays[index]);
				row["FestivalValue"] = festivalNames[index].ToString();
				festivalTable.Rows.Add(row);
			}
			// The total counts heading rows as well as festivals, because each occupies one grid
			// row.
			serialNo = festivalTable.Rows.Count;
			columnCount = 3;
			int totalRows = serialNo;
			// The first page gets the floor of half the rows, and the next page gets the rest.
			// With 41 rows, the first page holds 20.
			int pageRows = Convert.ToInt32(Math.Floor(totalRows / 2d));
			int rowsPerColumn = Convert.ToInt32(Math.Floor(pageRows / (double)columnCount));
			// Splits the page's rows over three columns. A remainder of 1 gives the first column
			// one extra row, and a remainder of 2 gives the first and second columns one extra row
			// each. Since a remainder of 3 cannot occur, the third column keeps rowsPerColumn. For
			// example, 20 rows gives rowsPerColumn 6 with remainder 2, so the columns get 7, 7 and
			// 6.
			if (pageRows == rowsPerColumn * columnCount)
			{
				firstColumnRows = (secondColumnRows = (thirdColumnRows = rowsPerColumn));
			}
			else
			{
				firstColumnRows = (secondColumnRows = (thirdColumnRows = rowsPerColumn));
				if (pageRows - rowsPerColumn * columnCount > 0)
				{
					firstColumnRows++;
				}
				if (pageRows - (rowsPerColumn * columnCount + 1) > 0)
				{
					secondColumnRows++;
				}
				if (pageRows - (rowsPerColumn * columnCount + 2) > 0)
				{
					thirdColumnRows++;
				}
			}
			double leftMargin = left;
			double rightMargin = right;
			double bottomMargin = bottom;
			// StartPage and SetPageScale are called before ColumnScale, RowScale, WidthScale and
			// HeightScale are read for this page; every later page repeats the same order.
			StartPage();
			BaseOffset = 0;
			SetPageScale(width, height);
			double scaledLeft = ScaleHorizontal(leftMargin);
			double scaledTop = ScaleVertical(top);
			// Uses the smaller of the two axis scales so text sized from it fits both ways. For
			// example, ColumnScale 1.2 and RowScale 0.9 give a font scale of 0.9.
			double fontScale = ColumnScale;
			if (ColumnScale > RowScale)
			{
				fontScale = RowScale;
			}
			// Chart types 0 and 11 take the English-text sizes; every other type takes the sizes
			// used with Fonts.HindiFont. Each size is truncated to an int after scaling.
			if (ChartType != 0 && ChartType != 11)
			{
				SmallFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale);
				TitleFontSize = (int)((HeadingSize + 2 + Padding) * fontScale);
				TitleFontSize2 = (int)((BaseSize + 1 + Padding) * fontScale);
				CellFontSize = (int)((BaseSize - 5 + Padding) * fontScale);
			}
			else
			{
				SmallFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale);
				TitleFontSize = (int)((HeadingSize - 1 + Padding) * fontScale);
				TitleFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale);
				CellFontSize = (int)((ValueBaseSize - 1 + Padding) * fontScale);
			}
			// The outer table has three equal-ish columns (213, 213, 214 units, times
			// ColumnScale). Each one hosts one column grid in the body row.
			Grid tableGrid = new Grid();
			tableGrid.Width = width * WidthScale;
			tableGrid.Height = height * HeightScale;
			ColumnDefinition column = new ColumnDefinition();
			column.Width = new GridLength(213.0 * ColumnScale);
			tableGrid.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(213.0 * ColumnScale);
			tableGrid.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(214.0 * ColumnScale);
			tableGrid.ColumnDefinitions.Add(column);
			// lastRow is the index of the last row added to tableGrid. Rows 0 and 1 form the title
			// band, and row 2, added later, is the body. The rule and border placement below
			// depends on lastRow being 2 when a page is closed.
			int lastRow = -1;
			Grid pageGrid = new Grid();
			pageGrid.RowDefinitions.Add(new RowDefinition());
			pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
			// The Viewbox scales the whole framed table uniformly to fit the page grid, so the
			// fixed unit sizes above only set proportions.
			Viewbox viewbox = new Viewbox();
			pageGrid.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
			pageGrid.Width = width * WidthScale;
			pageGrid.Height = height * HeightScale;
			pageGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(viewbox, 0);
			Grid.SetColumn(viewbox, 0);
			viewbox.HorizontalAlignment = HorizontalAlignment.Left;
			viewbox.Stretch = Stretch.Uniform;
			tableGrid.RowDefinitions.Add(new RowDefinition());
			lastRow++;
			tableGrid.RowDefinitions[lastRow].Height = new GridLength(12.0 * RowScale);
			tableGrid.RowDefinitions.Add(new RowDefinition());
			lastRow++;
			tableGrid.RowDefinitions[lastRow].Height = new GridLength(12.0 * RowScale);
			// Non-0/11 chart types replace the English title with a string meant to be rendered in
			// Fonts.HindiFont.
			title = "Vrat and Parv";
			if (ChartType != 0 && ChartType != 11)
			{
				title = "ozr ,oa ioZ";
			}
			TextBlock textBlock;
			System.Windows.Documents.Run run;
			object[] parts;
			// The Hindi title is built from separate Runs: the title and year range in the Hindi
			// font at TitleFontSize, with the brackets in the English font four points smaller.
			// The block spans both title rows and all three columns.
			if (ChartType != 0 && ChartType != 11)
			{
				textBlock = new TextBlock();
				textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				Grid.SetRow(textBlock, lastRow - 1);
				Grid.SetRowSpan(textBlock, 2);
				Grid.SetColumn(textBlock, 0);
				Grid.SetColumnSpan(textBlock, columnCount);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				run = new System.Windows.Documents.Run();
				run.FontSize = TitleFontSize;
				run.FontFamily = Fonts.HindiFont;
				run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				run.FontWeight = FontWeights.Bold;
				run.Text = title;
				textBlock.Inlines.Add(run);
				run = new System.Windows.Documents.Run();
				run.FontSize = TitleFontSize - 4;
				run.FontFamily = Fonts.EnglishFont;
				run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				run.FontWeight = FontWeights.Bold;
				run.Text = " (";
				textBlock.Inlines.Add(run);
				run = new System.Windows.Documents.Run();
				run.FontSize = TitleFontSize;
				run.FontFamily = Fonts.HindiFont;
				run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				run.FontWeight = FontWeights.Bold;
				// Shows the start year in full and the end year minus 2000, joined by Separator.
				// For example, 2024 and 2025 give 2024, Separator, 25; an end year below 2010
				// gives a single digit.
				run.Text = $"{fromDate.Year}{Separator}{toDate.Year - 2000}";
				textBlock.Inlines.Add(run);
				run = new System.Windows.Documents.Run();
				run.FontSize = TitleFontSize - 4;
				run.FontFamily = Fonts.EnglishFont;
				run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				run.FontWeight = FontWeights.Bold;
				run.Text = ")";
				textBlock.Inlines.Add(run);
				tableGrid.Children.Add(textBlock);
			}
			else
			{
				// The English title is one TextBlock whose text is concatenated from the parts
				// array.
				textBlock = new TextBlock();
				textBlock.FontSize = TitleFontSize;
				textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
				textBlock.FontFamily = Fonts.EnglishFont;
				textBlock.FontWeight = FontWeights.Bold;
				Grid.SetRow(textBlock, lastRow - 1);
				Grid.SetRowSpan(textBlock, 2);
				Grid.SetColumn(textBlock, 0);
				Grid.SetColumnSpan(textBlock, columnCount);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				parts = new object[6];
				parts[0] = title;
				parts[1] = " (";
				parts[2] = fromDate.Year;
				parts[3] = "-";
				parts[4] = toDate.Year - 2000;
				parts[5] = ")";
				// For example, "Vrat and Parv", 2024 and 2025 give "Vrat and Parv (2024-25)".
				textBlock.Text = string.Concat(parts);
				tableGrid.Children.Add(textBlock);
			}
			// The body row gets the default star height, so it takes all height left after the two
			// 12-unit title rows.
			tableGrid.RowDefinitions.Add(new RowDefinition());
			lastRow++;
			// Each column grid has three inner columns: date (30), weekday (33) and festival name
			// (150), times ColumnScale. It has exactly as many rows as its share of the page's
			// rows.
			Grid firstColumnGrid = new Grid();
			column = new ColumnDefinition();
			column.Width = new GridLength(30.0 * ColumnScale);
			firstColumnGrid.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(33.0 * ColumnScale);
			firstColumnGrid.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(150.0 * ColumnScale);
			firstColumnGrid.ColumnDefinitions.Add(column);
			// These rows are star-sized. Heading rows are later fixed at 12 times RowScale, and
			// the festival rows share the remaining height equally.
			for (int r = 0; r < firstColumnRows; r++)
			{
				firstColumnGrid.RowDefinitions.Add(new RowDefinition());
			}
			Grid secondColumnGrid = new Grid();
			column = new ColumnDefinition();
			column.Width = new GridLength(30.0 * ColumnScale);
			secondColumnGrid.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(33.0 * ColumnScale);
			secondColumnGrid.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(150.0 * ColumnScale);
			secondColumnGrid.ColumnDefinitions.Add(column);
			for (int r = 0; r < secondColumnRows; r++)
			{
				secondColumnGrid.RowDefinitions.Add(new RowDefinition());
			}
			Grid thirdColumnGrid = new Grid();
			column = new ColumnDefinition();
			column.Width = new GridLength(30.0 * ColumnScale);
			thirdColumnGrid.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(33.0 * ColumnScale);
			thirdColumnGrid.ColumnDefinitions.Add(column);
			column = new ColumnDefinition();
			column.Width = new GridLength(150.0 * ColumnScale);
			thirdColumnGrid.ColumnDefinitions.Add(column);
			for (int r = 0; r < thirdColumnRows; r++)
			{
				thirdColumnGrid.RowDefinitions.Add(new RowDefinition());
			}
			// All three column grids sit in the body row, one per outer column. Each is added to
			// tableGrid's children only once it fills.
			Grid.SetRow(firstColumnGrid, lastRow);
			Grid.SetColumn(firstColumnGrid, 0);
			Grid.SetRow(secondColumnGrid, lastRow);
			Grid.SetColumn(secondColumnGrid, 1);
			Grid.SetRow(thirdColumnGrid, lastRow);
			Grid.SetColumn(thirdColumnGrid, 2);
			// columnIndex (0 to 2) and rowIndex are the write cursor inside the current page.
			// lastDate holds the last festival date written in the current month, so repeated
			// dates print once.
			int columnIndex = 0;
			int lastDate = 0;
			currentMonth = 0;
			int rowIndex = 0;
			int[] separatorColumns = null;
			Border cell;
			Border line;
			Border outerBorder;
			// Heading rows and festival rows share one cursor, so each table row uses exactly one
			// grid row in the current column.
			for (int i = 0; i < festivalTable.Rows.Count; i++)
			{
				// A heading row always comes before the festivals of its month, so a month change
				// is seen only on heading rows, and festival rows always take the else branch.
				if (currentMonth != Convert.ToInt32(festivalTable.Rows[i]["MonthNo"]))
				{
					currentMonth = Convert.ToInt32(festivalTable.Rows[i]["MonthNo"]);
					// Cleared so the first festival of a new month always shows its date and
					// weekday.
					lastDate = 0;
					cell = new Border();
					cell.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.5);
					cell.BorderBrush = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
					cell.HorizontalAlignment = HorizontalAlignment.Stretch;
					textBlock = new TextBlock();
					textBlock.FontSize = SmallFontSize2;
					textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
					textBlock.FontFamily = Fonts.HindiFont;
					textBlock.FontWeight = FontWeights.Bold;
					textBlock.HorizontalAlignment = HorizontalAlignment.Center;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					// MonthNo runs from 1 to 12, so it is shifted down by one to index MonthNames.
					// For example, month 1 reads MonthNames[0], followed by the year.
					textBlock.Text = MonthNames[currentMonth - 1] + " " + Convert.ToInt32(festivalTable.Rows[i]["Year"]);
					cell.Child = textBlock;
					Grid.SetColumn(cell, 0);
					Grid.SetRow(cell, rowIndex);
					Grid.SetColumnSpan(cell, 3);
					if (columnIndex == 0)
					{
						// Heading rows get a fixed height, unlike festival rows, which stay
						// star-sized.
						firstColumnGrid.RowDefinitions[rowIndex].Height = new GridLength(12.0 * RowScale);
						firstColumnGrid.Children.Add(cell);
					}
					else if (columnIndex == 1)
					{
						secondColumnGrid.RowDefinitions[rowIndex].Height = new GridLength(12.0 * RowScale);
						secondColumnGrid.Children.Add(cell);
					}
					else if (columnIndex == 2)
					{
						thirdColumnGrid.RowDefinitions[rowIndex].Height = new GridLength(12.0 * RowScale);
						thirdColumnGrid.Children.Add(cell);
					}
					// Moves the cursor past the row just written before the fullness checks.
					rowIndex++;
					// A column grid is added to tableGrid only when it is full, so a partly filled
					// column is never attached. A heading can land as the last row of a column or
					// page, in which case its entries start in the next one. A column with no
					// rows counts as full at once and is passed over in the same step.
					if (columnIndex == 0)
					{
						if (rowIndex >= firstColumnRows)
						{
							rowIndex = 0;
							columnIndex++;
							tableGrid.Children.Add(firstColumnGrid);
						}
					}
					if (columnIndex == 1)
					{
						if (rowIndex >= secondColumnRows)
						{
							rowIndex = 0;
							columnIndex++;
							tableGrid.Children.Add(secondColumnGrid);
						}
					}
					// A full third column ends the page: the grid is attached, rules and frame are
					// drawn, and the page tree is added to Page.
					if (columnIndex == 2 && rowIndex >= thirdColumnRows)
					{
						rowIndex = 0;
						columnIndex = 0;
						tableGrid.Children.Add(thirdColumnGrid);
						// These two Borders carry only a bottom edge. One is aligned to the top
						// and one to the bottom of the body row (row 2), so together they draw
						// lines above and below the body.
						line = new Border();
						line.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
						line.CornerRadius = new CornerRadius(BorderRadius);
						line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
						line.HorizontalAlignment = HorizontalAlignment.Stretch;
						line.VerticalAlignment = VerticalAlignment.Top;
						Grid.SetRow(line, 2);
						Grid.SetColumn(line, 0);
						Grid.SetColumnSpan(line, columnCount);
						tableGrid.Children.Add(line);
						line = new Border();
						line.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
						line.CornerRadius = new CornerRadius(BorderRadius);
						line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
						line.HorizontalAlignment = HorizontalAlignment.Stretch;
						line.VerticalAlignment = VerticalAlignment.Bottom;
						Grid.SetRow(line, 2);
						Grid.SetColumn(line, 0);
						Grid.SetColumnSpan(line, columnCount);
						tableGrid.Children.Add(line);
						line = new Border();
						line.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
						line.CornerRadius = new CornerRadius(BorderRadius);
						line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
						line.HorizontalAlignment = HorizontalAlignment.Stretch;
						line.VerticalAlignment = VerticalAlignment.Bottom;
						// With lastRow at 2, this puts a line under row 1, the bottom of the title
						// band.
						Grid.SetRow(line, lastRow - 1);
						Grid.SetColumn(line, 0);
						Grid.SetColumnSpan(line, columnCount);
						tableGrid.Children.Add(line);
						// Draws a vertical line at the right edge of each outer column. The span
						// lastRow - 1 equals 1, so it covers only the body row.
						separatorColumns = new int[3]
						{
							0,
							1,
							2
						};
						for (int c = 0; c < separatorColumns.Length; c++)
						{
							line = new Border();
							line.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
							line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
							line.HorizontalAlignment = HorizontalAlignment.Right;
							line.VerticalAlignment = VerticalAlignment.Stretch;
							Grid.SetRow(line, 2);
							Grid.SetColumn(line, separatorColumns[c]);
							Grid.SetRowSpan(line, lastRow - 1);
							tableGrid.Children.Add(line);
						}
						// Without RoundedFrame, the outer Border stays without an outline, so the
						// left, right and bottom edges are drawn here as separate straight lines.
						if (!RoundedFrame)
						{
							line = new Border();
							line.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
							line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
							line.HorizontalAlignment = HorizontalAlignment.Right;
							line.VerticalAlignment = VerticalAlignment.Stretch;
							Grid.SetRow(line, 2);
							Grid.SetColumn(line, columnCount);
							Grid.SetRowSpan(line, lastRow + 1);
							tableGrid.Children.Add(line);
							line = new Border();
							line.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
							line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
							line.HorizontalAlignment = HorizontalAlignment.Left;
							line.VerticalAlignment = VerticalAlignment.Stretch;
							Grid.SetRow(line, 2);
							Grid.SetColumn(line, 0);
							Grid.SetRowSpan(line, lastRow + 1);
							tableGrid.Children.Add(line);
							line = new Border();
							line.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
							line.CornerRadius = new CornerRadius(BorderRadius);
							line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
							line.HorizontalAlignment = HorizontalAlignment.Stretch;
							line.VerticalAlignment = VerticalAlignment.Bottom;
							Grid.SetRow(line, lastRow);
							Grid.SetColumn(line, 0);
							Grid.SetColumnSpan(line, columnCount);
							tableGrid.Children.Add(line);
						}
						// With RoundedFrame, the outer Border draws a 1-unit outline with
						// BorderRadius corners instead of the separate edge lines.
						outerBorder = new Border();
						if (RoundedFrame)
						{
							outerBorder.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
							outerBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
							outerBorder.CornerRadius = new CornerRadius(BorderRadius);
						}
						int headerRows = 1;
						// Both helpers take tableGrid by ref. The grid is placed into outerBorder
						// only after they return, so it uses whatever grid they leave in the
						// variable.
						AddRangeRowRules(ref tableGrid, 2, headerRows + 1, lastRow);
						int ruleWidth = 1;
						AddVerticalRulesAt(ref tableGrid, ruleWidth, new int[3]
						{
							0,
							2,
							4
						}, lastRow);
						// The finished page tree is Page, pageGrid, Viewbox, outerBorder and
						// tableGrid. Page's background is set on every closed page.
						outerBorder.Child = tableGrid;
						viewbox.Child = outerBorder;
						pageGrid.Children.Add(viewbox);
						Page.Children.Add(pageGrid);
						Page.Background = new SolidColorBrush(ChartData.ChartColors.BackgroundColor);
						// A new page is set up only if table rows remain. When the last row closes
						// a page, the loop simply ends.
						if (i < festivalTable.Rows.Count - 1)
						{
							// With a page limit, reaching MaxPages returns at once. The remaining
							// rows are not drawn, and GlobalFunction.ActiveSet is left untouched.
							if (pageLimitEnabled)
							{
								if (MaxPages == PageNumber2)
								{
									return;
								}
								PageNumber2++;
							}
							else
							{
								// Without a limit, the current page is registered through
								// AddCurrentPage and labelled with PageLabelPrefix and the running
								// count in the form prefix-[n]. For example, the third page is
								// labelled prefix-[3].
								PageNumber++;
								AddCurrentPage();
								PageNumber2++;
								PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
							}
							// Simplifies to totalRows - pageRows, so the second page gets the rows
							// the first left. With 41 rows, 41 - 20 = 21, split 7, 7, 7. The two
							// pages sum to 41, so the final row closes the second page's third
							// column exactly.
							pageRows = totalRows - pageRows * 2 + pageRows;
							rowsPerColumn = Convert.ToInt32(Math.Floor(pageRows / (double)columnCount));
							if (pageRows == rowsPerColumn * columnCount)
							{
								firstColumnRows = (secondColumnRows = (thirdColumnRows = rowsPerColumn));
							}
							else
							{
								firstColumnRows = (secondColumnRows = (thirdColumnRows = rowsPerColumn));
								if (pageRows - rowsPerColumn * columnCount > 0)
								{
									firstColumnRows++;
								}
								if (pageRows - (rowsPerColumn * columnCount + 1) > 0)
								{
									secondColumnRows++;
								}
								if (pageRows - (rowsPerColumn * columnCount + 2) > 0)
								{
									thirdColumnRows++;
								}
							}
							leftMargin = left;
							rightMargin = right;
							bottomMargin = bottom;
							// The new page is rebuilt with the same steps as the first one:
							// StartPage, scale, margins and then the grids.
							StartPage();
							BaseOffset = 0;
							SetPageScale(width, height);
							scaledLeft = ScaleHorizontal(leftMargin);
							scaledTop = ScaleVertical(top);
							fontScale = ColumnScale;
							if (ColumnScale > RowScale)
							{
								fontScale = RowScale;
							}
							// On later pages, the Hindi branch uses BaseSize for SmallFontSize2
							// and BaseSize - 3 for CellFontSize. The first page used BaseSize - 1
							// and BaseSize - 5.
							if (ChartType != 0 && ChartType != 11)
							{
								SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);
								TitleFontSize = (int)((HeadingSize + 2 + Padding) * fontScale);
								TitleFontSize2 = (int)((BaseSize + 1 + Padding) * fontScale);
								CellFontSize = (int)((BaseSize - 3 + Padding) * fontScale);
							}
							else
							{
								SmallFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale);
								TitleFontSize = (int)((HeadingSize - 1 + Padding) * fontScale);
								TitleFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale);
								CellFontSize = (int)((ValueBaseSize - 1 + Padding) * fontScale);
							}
							// All grids are created anew, because the previous ones now belong to
							// the closed page's tree.
							tableGrid = new Grid();
							tableGrid.Width = width * WidthScale;
							tableGrid.Height = height * HeightScale;
							column = new ColumnDefinition();
							column.Width = new GridLength(213.0 * ColumnScale);
							tableGrid.ColumnDefinitions.Add(column);
							column = new ColumnDefinition();
							column.Width = new GridLength(213.0 * ColumnScale);
							tableGrid.ColumnDefinitions.Add(column);
							column = new ColumnDefinition();
							column.Width = new GridLength(214.0 * ColumnScale);
							tableGrid.ColumnDefinitions.Add(column);
							lastRow = -1;
							pageGrid = new Grid();
							pageGrid.RowDefinitions.Add(new RowDefinition());
							pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
							viewbox = new Viewbox();
							pageGrid.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
							pageGrid.Width = width * WidthScale;
							pageGrid.Height = height * HeightScale;
							pageGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
							Grid.SetRow(viewbox, 0);
							Grid.SetColumn(viewbox, 0);
							viewbox.HorizontalAlignment = HorizontalAlignment.Left;
							viewbox.Stretch = Stretch.Uniform;
							tableGrid.RowDefinitions.Add(new RowDefinition());
							lastRow++;
							tableGrid.RowDefinitions[lastRow].Height = new GridLength(12.0 * RowScale);
							tableGrid.RowDefinitions.Add(new RowDefinition());
							lastRow++;
							tableGrid.RowDefinitions[lastRow].Height = new GridLength(12.0 * RowScale);
							// Rebuilds the same two-row title band as on the first page, using the
							// new TitleFontSize.
							title = "Vrat and Parv";
							if (ChartType != 0 && ChartType != 11)
							{
								title = "ozr ,oa ioZ";
							}
							if (ChartType != 0 && ChartType != 11)
							{
								textBlock = new TextBlock();
								textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
								Grid.SetRow(textBlock, lastRow - 1);
								Grid.SetRowSpan(textBlock, 2);
								Grid.SetColumn(textBlock, 0);
								Grid.SetColumnSpan(textBlock, columnCount);
								textBlock.HorizontalAlignment = HorizontalAlignment.Center;
								textBlock.VerticalAlignment = VerticalAlignment.Center;
								run = new System.Windows.Documents.Run();
								run.FontSize = TitleFontSize;
								run.FontFamily = Fonts.HindiFont;
								run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
								run.FontWeight = FontWeights.Bold;
								run.Text = title;
								textBlock.Inlines.Add(run);
								run = new System.Windows.Documents.Run();
								run.FontSize = TitleFontSize - 4;
								run.FontFamily = Fonts.EnglishFont;
								run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
								run.FontWeight = FontWeights.Bold;
								run.Text = " (";
								textBlock.Inlines.Add(run);
								run = new System.Windows.Documents.Run();
								run.FontSize = TitleFontSize;
								run.FontFamily = Fonts.HindiFont;
								run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
								run.FontWeight = FontWeights.Bold;
								run.Text = $"{fromDate.Year}{Separator}{toDate.Year - 2000}";
								textBlock.Inlines.Add(run);
								run = new System.Windows.Documents.Run();
								run.FontSize = TitleFontSize - 4;
								run.FontFamily = Fonts.EnglishFont;
								run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
								run.FontWeight = FontWeights.Bold;
								run.Text = ")";
								textBlock.Inlines.Add(run);
								tableGrid.Children.Add(textBlock);
							}
							else
							{
								textBlock = new TextBlock();
								textBlock.FontSize = TitleFontSize;
								textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
								textBlock.FontFamily = Fonts.EnglishFont;
								textBlock.FontWeight = FontWeights.Bold;
								Grid.SetRow(textBlock, lastRow - 1);
								Grid.SetRowSpan(textBlock, 2);
								Grid.SetColumn(textBlock, 0);
								Grid.SetColumnSpan(textBlock, columnCount);
								textBlock.HorizontalAlignment = HorizontalAlignment.Center;
								textBlock.VerticalAlignment = VerticalAlignment.Center;
								parts = new object[6];
								parts[0] = title;
								parts[1] = " (";
								parts[2] = fromDate.Year;
								parts[3] = "-";
								parts[4] = toDate.Year - 2000;
								parts[5] = ")";
								textBlock.Text = string.Concat(parts);
								tableGrid.Children.Add(textBlock);
							}
							// The body row is added at index 2 again, and the cursor restarts at
							// the top of the first column.
							tableGrid.RowDefinitions.Add(new RowDefinition());
							lastRow++;
							rowIndex = 0;
							firstColumnGrid = new Grid();
							column = new ColumnDefinition();
							column.Width = new GridLength(30.0 * ColumnScale);
							firstColumnGrid.ColumnDefinitions.Add(column);
							column = new ColumnDefinition();
							column.Width = new GridLength(33.0 * ColumnScale);
							firstColumnGrid.ColumnDefinitions.Add(column);
							column = new ColumnDefinition();
							column.Width = new GridLength(150.0 * ColumnScale);
							firstColumnGrid.ColumnDefinitions.Add(column);
							for (int r = 0; r < firstColumnRows; r++)
							{
								firstColumnGrid.RowDefinitions.Add(new RowDefinition());
							}
							secondColumnGrid = new Grid();
							column = new ColumnDefinition();
							column.Width = new GridLength(30.0 * ColumnScale);
							secondColumnGrid.ColumnDefinitions.Add(column);
							column = new ColumnDefinition();
							column.Width = new GridLength(33.0 * ColumnScale);
							secondColumnGrid.ColumnDefinitions.Add(column);
							column = new ColumnDefinition();
							column.Width = new GridLength(150.0 * ColumnScale);
							secondColumnGrid.ColumnDefinitions.Add(column);
							for (int r = 0; r < secondColumnRows; r++)
							{
								secondColumnGrid.RowDefinitions.Add(new RowDefinition());
							}
							thirdColumnGrid = new Grid();
							column = new ColumnDefinition();
							column.Width = new GridLength(30.0 * ColumnScale);
							thirdColumnGrid.ColumnDefinitions.Add(column);
							column = new ColumnDefinition();
							column.Width = new GridLength(33.0 * ColumnScale);
							thirdColumnGrid.ColumnDefinitions.Add(column);
							column = new ColumnDefinition();
							column.Width = new GridLength(150.0 * ColumnScale);
							thirdColumnGrid.ColumnDefinitions.Add(column);
							for (int r = 0; r < thirdColumnRows; r++)
							{
								thirdColumnGrid.RowDefinitions.Add(new RowDefinition());
							}
							// The new column grids are placed in the body row. columnIndex was
							// already reset to 0 when the page closed.
							Grid.SetRow(firstColumnGrid, lastRow);
							Grid.SetColumn(firstColumnGrid, 0);
							Grid.SetRow(secondColumnGrid, lastRow);
							Grid.SetColumn(secondColumnGrid, 1);
							Grid.SetRow(thirdColumnGrid, lastRow);
							Grid.SetColumn(thirdColumnGrid, 2);
						}
					}
				}
				else
				{
					// Festivals falling on the same date as the previous one get only a name cell,
					// leaving their date and weekday cells empty.
					if (lastDate != Convert.ToInt32(festivalTable.Rows[i]["Date"]))
					{
						cell = new Border();
						cell.HorizontalAlignment = HorizontalAlignment.Stretch;
						textBlock = new TextBlock();
						textBlock.FontSize = CellFontSize;
						textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
						textBlock.FontFamily = Fonts.EnglishFont;
						textBlock.Margin = new Thickness(2.0, 0.0, 0.0, 0.0);
						textBlock.HorizontalAlignment = HorizontalAlignment.Left;
						textBlock.VerticalAlignment = VerticalAlignment.Center;
						// Zero-pads the day to two digits. For example, 5 becomes "05".
						textBlock.Text = string.Format("{0:D2}", Convert.ToInt32(festivalTable.Rows[i]["Date"]));
						cell.Child = textBlock;
						Grid.SetColumn(cell, 0);
						Grid.SetRow(cell, rowIndex);
						if (columnIndex == 0)
						{
							firstColumnGrid.Children.Add(cell);
						}
						else if (columnIndex == 1)
						{
							secondColumnGrid.Children.Add(cell);
						}
						else if (columnIndex == 2)
						{
							thirdColumnGrid.Children.Add(cell);
						}
						cell = new Border();
						cell.HorizontalAlignment = HorizontalAlignment.Stretch;
						textBlock = new TextBlock();
						textBlock.FontSize = SmallFontSize2;
						textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
						textBlock.FontFamily = Fonts.HindiFont;
						textBlock.HorizontalAlignment = HorizontalAlignment.Center;
						textBlock.VerticalAlignment = VerticalAlignment.Center;
						// Vaar comes back from the string column as text and is converted to an
						// int index into WeekdayNames.
						textBlock.Text = WeekdayNames[Convert.ToInt32(festivalTable.Rows[i]["Vaar"])];
						cell.Child = textBlock;
						Grid.SetColumn(cell, 1);
						Grid.SetRow(cell, rowIndex);
						if (columnIndex == 0)
						{
							firstColumnGrid.Children.Add(cell);
						}
						else if (columnIndex == 1)
						{
							secondColumnGrid.Children.Add(cell);
						}
						else if (columnIndex == 2)
						{
							thirdColumnGrid.Children.Add(cell);
						}
					}
					// Updated for every festival row, so the next row on the same date skips the
					// date and weekday cells.
					lastDate = Convert.ToInt32(festivalTable.Rows[i]["Date"]);
					cell = new Border();
					cell.HorizontalAlignment = HorizontalAlignment.Stretch;
					textBlock = new TextBlock();
					textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
					textBlock.Margin = new Thickness(2.0, 0.0, 0.0, 0.0);
					textBlock.HorizontalAlignment = HorizontalAlignment.Left;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					// The festival name is a single Run in the Hindi font at SmallFontSize2,
					// left-aligned with a 2-unit margin.
					run = new System.Windows.Documents.Run();
					run.Text = festivalTable.Rows[i]["FestivalValue"].ToString();
					run.FontFamily = Fonts.HindiFont;
					run.FontSize = SmallFontSize2;
					textBlock.Inlines.Add(run);
					cell.Child = textBlock;
					Grid.SetColumn(cell, 2);
					Grid.SetRow(cell, rowIndex);
					if (columnIndex == 0)
					{
						firstColumnGrid.Children.Add(cell);
					}
					else if (columnIndex == 1)
					{
						secondColumnGrid.Children.Add(cell);
					}
					else if (columnIndex == 2)
					{
						thirdColumnGrid.Children.Add(cell);
					}
					// Advances the cursor with the same cascading fullness rules described at the
					// heading rows.
					rowIndex++;
					if (columnIndex == 0)
					{
						if (rowIndex >= firstColumnRows)
						{
							rowIndex = 0;
							columnIndex++;
							tableGrid.Children.Add(firstColumnGrid);
						}
					}
					if (columnIndex == 1)
					{
						if (rowIndex >= secondColumnRows)
						{
							rowIndex = 0;
							columnIndex++;
							tableGrid.Children.Add(secondColumnGrid);
						}
					}
					// Closes the page exactly as in the heading branch: rules, frame, page tree
					// and, if rows remain, a new page.
					if (columnIndex == 2 && rowIndex >= thirdColumnRows)
					{
						rowIndex = 0;
						columnIndex = 0;
						tableGrid.Children.Add(thirdColumnGrid);
						line = new Border();
						line.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
						line.CornerRadius = new CornerRadius(BorderRadius);
						line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
						line.HorizontalAlignment = HorizontalAlignment.Stretch;
						line.VerticalAlignment = VerticalAlignment.Top;
						Grid.SetRow(line, 2);
						Grid.SetColumn(line, 0);
						Grid.SetColumnSpan(line, columnCount);
						tableGrid.Children.Add(line);
						line = new Border();
						line.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
						line.CornerRadius = new CornerRadius(BorderRadius);
						line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
						line.HorizontalAlignment = HorizontalAlignment.Stretch;
						line.VerticalAlignment = VerticalAlignment.Bottom;
						Grid.SetRow(line, 2);
						Grid.SetColumn(line, 0);
						Grid.SetColumnSpan(line, columnCount);
						tableGrid.Children.Add(line);
						line = new Border();
						line.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
						line.CornerRadius = new CornerRadius(BorderRadius);
						line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
						line.HorizontalAlignment = HorizontalAlignment.Stretch;
						line.VerticalAlignment = VerticalAlignment.Bottom;
						Grid.SetRow(line, lastRow - 1);
						Grid.SetColumn(line, 0);
						Grid.SetColumnSpan(line, columnCount);
						tableGrid.Children.Add(line);
						separatorColumns = new int[3]
						{
							0,
							1,
							2
						};
						for (int c = 0; c < separatorColumns.Length; c++)
						{
							line = new Border();
							line.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
							line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
							line.HorizontalAlignment = HorizontalAlignment.Right;
							line.VerticalAlignment = VerticalAlignment.Stretch;
							Grid.SetRow(line, 2);
							Grid.SetColumn(line, separatorColumns[c]);
							Grid.SetRowSpan(line, lastRow - 1);
							tableGrid.Children.Add(line);
						}
						if (!RoundedFrame)
						{
							line = new Border();
							line.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
							line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
							line.HorizontalAlignment = HorizontalAlignment.Right;
							line.VerticalAlignment = VerticalAlignment.Stretch;
							Grid.SetRow(line, 2);
							Grid.SetColumn(line, columnCount);
							Grid.SetRowSpan(line, lastRow + 1);
							tableGrid.Children.Add(line);
							line = new Border();
							line.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
							line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
							line.HorizontalAlignment = HorizontalAlignment.Left;
							line.VerticalAlignment = VerticalAlignment.Stretch;
							Grid.SetRow(line, 2);
							Grid.SetColumn(line, 0);
							Grid.SetRowSpan(line, lastRow + 1);
							tableGrid.Children.Add(line);
							line = new Border();
							line.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
							line.CornerRadius = new CornerRadius(BorderRadius);
							line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
							line.HorizontalAlignment = HorizontalAlignment.Stretch;
							line.VerticalAlignment = VerticalAlignment.Bottom;
							Grid.SetRow(line, lastRow);
							Grid.SetColumn(line, 0);
							Grid.SetColumnSpan(line, columnCount);
							tableGrid.Children.Add(line);
						}
						outerBorder = new Border();
						if (RoundedFrame)
						{
							outerBorder.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
							outerBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
							outerBorder.CornerRadius = new CornerRadius(BorderRadius);
						}
						int headerRows = 1;
						// The body row starts at 2, and with headerRows 1 the next argument is
						// also 2; lastRow is 2 here.
						AddRangeRowRules(ref tableGrid, 2, headerRows + 1, lastRow);
						int ruleWidth = 1;
						AddVerticalRulesAt(ref tableGrid, ruleWidth, new int[3]
						{
							0,
							2,
							4
						}, lastRow);
						outerBorder.Child = tableGrid;
						viewbox.Child = outerBorder;
						pageGrid.Children.Add(viewbox);
						Page.Children.Add(pageGrid);
						Page.Background = new SolidColorBrush(ChartData.ChartColors.BackgroundColor);
						// Same continuation rule as in the heading branch: another page only when
						// this was not the last table row.
						if (i < festivalTable.Rows.Count - 1)
						{
							if (pageLimitEnabled)
							{
								if (MaxPages == PageNumber2)
								{
									return;
								}
								PageNumber2++;
							}
							else
							{
								PageNumber++;
								AddCurrentPage();
								PageNumber2++;
								PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
							}
							// Again gives the next page totalRows minus the previous page's rows.
							pageRows = totalRows - pageRows * 2 + pageRows;
							rowsPerColumn = Convert.ToInt32(Math.Floor(pageRows / (double)columnCount));
							if (pageRows == rowsPerColumn * columnCount)
							{
								firstColumnRows = (secondColumnRows = (thirdColumnRows = rowsPerColumn));
							}
							else
							{
								firstColumnRows = (secondColumnRows = (thirdColumnRows = rowsPerColumn));
								if (pageRows - rowsPerColumn * columnCount > 0)
								{
									firstColumnRows++;
								}
								if (pageRows - (rowsPerColumn * columnCount + 1) > 0)
								{
									secondColumnRows++;
								}
								if (pageRows - (rowsPerColumn * columnCount + 2) > 0)
								{
									thirdColumnRows++;
								}
							}
							leftMargin = left;
							rightMargin = right;
							bottomMargin = bottom;
							StartPage();
							BaseOffset = 0;
							SetPageScale(width, height);
							scaledLeft = ScaleHorizontal(leftMargin);
							scaledTop = ScaleVertical(top);
							fontScale = ColumnScale;
							if (ColumnScale > RowScale)
							{
								fontScale = RowScale;
							}
							if (ChartType != 0 && ChartType != 11)
							{
								// Uses the same later-page font sizes as in the heading branch.
								SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);
								TitleFontSize = (int)((HeadingSize + 2 + Padding) * fontScale);
								TitleFontSize2 = (int)((BaseSize + 1 + Padding) * fontScale);
								CellFontSize = (int)((BaseSize - 3 + Padding) * fontScale);
							}
							else
							{
								SmallFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale);
								TitleFontSize = (int)((HeadingSize - 1 + Padding) * fontScale);
								TitleFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale);
								CellFontSize = (int)((ValueBaseSize - 1 + Padding) * fontScale);
							}
							// A fresh table, page grid and Viewbox for the next page, with lastRow
							// restarting at -1.
							tableGrid = new Grid();
							tableGrid.Width = width * WidthScale;
							tableGrid.Height = height * HeightScale;
							column = new ColumnDefinition();
							column.Width = new GridLength(213.0 * ColumnScale);
							tableGrid.ColumnDefinitions.Add(column);
							column = new ColumnDefinition();
							column.Width = new GridLength(213.0 * ColumnScale);
							tableGrid.ColumnDefinitions.Add(column);
							column = new ColumnDefinition();
							column.Width = new GridLength(214.0 * ColumnScale);
							tableGrid.ColumnDefinitions.Add(column);
							lastRow = -1;
							pageGrid = new Grid();
							pageGrid.RowDefinitions.Add(new RowDefinition());
							pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
							viewbox = new Viewbox();
							pageGrid.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
							pageGrid.Width = width * WidthScale;
							pageGrid.Height = height * HeightScale;
							pageGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
							Grid.SetRow(viewbox, 0);
							Grid.SetColumn(viewbox, 0);
							viewbox.HorizontalAlignment = HorizontalAlignment.Left;
							viewbox.Stretch = Stretch.Uniform;
							tableGrid.RowDefinitions.Add(new RowDefinition());
							lastRow++;
							tableGrid.RowDefinitions[lastRow].Height = new GridLength(12.0 * RowScale);
							tableGrid.RowDefinitions.Add(new RowDefinition());
							lastRow++;
							tableGrid.RowDefinitions[lastRow].Height = new GridLength(12.0 * RowScale);
							title = "Vrat and Parv";
							if (ChartType != 0 && ChartType != 11)
							{
								title = "ozr ,oa ioZ";
							}
							if (ChartType != 0 && ChartType != 11)
							{
								textBlock = new TextBlock();
								textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
								Grid.SetRow(textBlock, lastRow - 1);
								Grid.SetRowSpan(textBlock, 2);
								Grid.SetColumn(textBlock, 0);
								Grid.SetColumnSpan(textBlock, columnCount);
								textBlock.HorizontalAlignment = HorizontalAlignment.Center;
								textBlock.VerticalAlignment = VerticalAlignment.Center;
								run = new System.Windows.Documents.Run();
								run.FontSize = TitleFontSize;
								run.FontFamily = Fonts.HindiFont;
								run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
								run.FontWeight = FontWeights.Bold;
								run.Text = title;
								textBlock.Inlines.Add(run);
								run = new System.Windows.Documents.Run();
								run.FontSize = TitleFontSize - 4;
								run.FontFamily = Fonts.EnglishFont;
								run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
								run.FontWeight = FontWeights.Bold;
								run.Text = " (";
								textBlock.Inlines.Add(run);
								run = new System.Windows.Documents.Run();
								run.FontSize = TitleFontSize;
								run.FontFamily = Fonts.HindiFont;
								run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
								run.FontWeight = FontWeights.Bold;
								run.Text = $"{fromDate.Year}{Separator}{toDate.Year - 2000}";
								textBlock.Inlines.Add(run);
								run = new System.Windows.Documents.Run();
								run.FontSize = TitleFontSize - 4;
								run.FontFamily = Fonts.EnglishFont;
								run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
								run.FontWeight = FontWeights.Bold;
								run.Text = ")";
								textBlock.Inlines.Add(run);
								tableGrid.Children.Add(textBlock);
							}
							else
							{
								textBlock = new TextBlock();
								textBlock.FontSize = TitleFontSize;
								textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
								textBlock.FontFamily = Fonts.EnglishFont;
								textBlock.FontWeight = FontWeights.Bold;
								Grid.SetRow(textBlock, lastRow - 1);
								Grid.SetRowSpan(textBlock, 2);
								Grid.SetColumn(textBlock, 0);
								Grid.SetColumnSpan(textBlock, columnCount);
								textBlock.HorizontalAlignment = HorizontalAlignment.Center;
								textBlock.VerticalAlignment = VerticalAlignment.Center;
								parts = new object[6];
								parts[0] = title;
								parts[1] = " (";
								parts[2] = fromDate.Year;
								parts[3] = "-";
								parts[4] = toDate.Year - 2000;
								parts[5] = ")";
								textBlock.Text = string.Concat(parts);
								tableGrid.Children.Add(textBlock);
							}
							// Body row at index 2 again, with the cursor back at row 0 of the
							// first column.
							tableGrid.RowDefinitions.Add(new RowDefinition());
							lastRow++;
							rowIndex = 0;
							firstColumnGrid = new Grid();
							column = new ColumnDefinition();
							column.Width = new GridLength(30.0 * ColumnScale);
							firstColumnGrid.ColumnDefinitions.Add(column);
							column = new ColumnDefinition();
							column.Width = new GridLength(33.0 * ColumnScale);
							firstColumnGrid.ColumnDefinitions.Add(column);
							column = new ColumnDefinition();
							column.Width = new GridLength(150.0 * ColumnScale);
							firstColumnGrid.ColumnDefinitions.Add(column);
							for (int r = 0; r < firstColumnRows; r++)
							{
								firstColumnGrid.RowDefinitions.Add(new RowDefinition());
							}
							secondColumnGrid = new Grid();
							column = new ColumnDefinition();
							column.Width = new GridLength(30.0 * ColumnScale);
							secondColumnGrid.ColumnDefinitions.Add(column);
							column = new ColumnDefinition();
							column.Width = new GridLength(33.0 * ColumnScale);
							secondColumnGrid.ColumnDefinitions.Add(column);
							column = new ColumnDefinition();
							column.Width = new GridLength(150.0 * ColumnScale);
							secondColumnGrid.ColumnDefinitions.Add(column);
							for (int r = 0; r < secondColumnRows; r++)
							{
								secondColumnGrid.RowDefinitions.Add(new RowDefinition());
							}
							thirdColumnGrid = new Grid();
							column = new ColumnDefinition();
							column.Width = new GridLength(30.0 * ColumnScale);
							thirdColumnGrid.ColumnDefinitions.Add(column);
							column = new ColumnDefinition();
							column.Width = new GridLength(33.0 * ColumnScale);
							thirdColumnGrid.ColumnDefinitions.Add(column);
							column = new ColumnDefinition();
							column.Width = new GridLength(150.0 * ColumnScale);
							thirdColumnGrid.ColumnDefinitions.Add(column);
							for (int r = 0; r < thirdColumnRows; r++)
							{
								thirdColumnGrid.RowDefinitions.Add(new RowDefinition());
							}
							// Attaches the new column grids to the body row of the new table.
							Grid.SetRow(firstColumnGrid, lastRow);
							Grid.SetColumn(firstColumnGrid, 0);
							Grid.SetRow(secondColumnGrid, lastRow);
							Grid.SetColumn(secondColumnGrid, 1);
							Grid.SetRow(thirdColumnGrid, lastRow);
							Grid.SetColumn(thirdColumnGrid, 2);
						}
					}
				}
			}
			// Cleared only when the loop runs to the end. The page-limit return above exits before
			// this line.
			DallaRa.GlobalFunction.ActiveSet = null;
		}
	}
}

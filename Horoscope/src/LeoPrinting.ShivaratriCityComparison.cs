/*
 * Builds one printed page: a fifty-year table of festival dates, with one row per year and
 * thirteen month columns. For each year it reads a row from the Ujjain and the Delhi Shivaratri
 * tables and marks each date of the chosen city with a symbol that tells whether that date is
 * earlier or later than the other city's. BuildPanchangGrid11 sets ComparisonSymbols and the font
 * sizes first. CompareFestivalDates, AddFestivalDateRuns and CreateFestivalDashCell then read
 * those fields, so they only work after the builder has set them. The finished grid is wrapped in
 * a Border and a Viewbox and added to Page.
 */
using System;
using System.IO.IsolatedStorage;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Printing;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using DallaRa;
using System.Windows.Media.Effects;
using PdfSharp.Pdf.IO;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.Security.RightsManagement;
using System.Windows.Xps;
using System.Windows.Media.Animation;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;


namespace Horoscope
{
    /// <summary>
    /// Horoscope printing
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {

		/// <summary>
		/// Lays out rows in a fixed order: a two-row title (rows 0–1), a city and coordinates line
		/// (row 2), a month header (row 3) and fifty year rows (4–53). Later code hard-codes rows
		/// 2, 3 and the five-year grouping, so it depends on this order.
		/// </summary>
		private void BuildPanchangGrid11(double left, double right, double top, double bottom, double width, double height)
		{
			// isDelhi decides which city's table is primary and the order of the two comparison
			// symbols. With the swapped order, "+" marks an earlier Ujjain date in both cases,
			// provided both dates parse.
			bool isDelhi = false;
			if (DallaRa.GlobalFunction.MaleSet.City == "Delhi")
			{
				isDelhi = true;
				ComparisonSymbols = new string[] { "*", "+" };
			}
			else
			{
				ComparisonSymbols = new string[] { "+", "*" };
			}
			StartPage();
			BaseOffset = 0;
			ApplyPageSize(width, height);
			double marginLeft = ScaleLeftMargin(left);
			double marginTop = ScaleTopMargin(top);
			// The font scale follows ScaleX but is capped at ScaleY, so large pages
			// don't grow the text without limit. Column widths still use the uncapped ScaleX.
			double scale = ScaleX;
			// For example, ScaleX 1.3 and ScaleY 1.1 give a font scale of 1.1.
			if (ScaleX > ScaleY)
			{
				scale = ScaleY;
			}
			// Chart types 0 and 11 share the second set of base sizes. Every other type uses the
			// first set.
			if (ChartType != 0 && ChartType != 11)
			{
				SmallFontSize2 = (int)((BaseSize + Padding) * scale);
				TitleFontSize = (int)((TitleFontBase + Padding) * scale);
				TitleFontSize2 = (int)((BaseSize - 1) * scale);
				CellFontSize = (int)((BaseSize - 3 + Padding) * scale);
			}
			else
			{
				SmallFontSize2 = (int)((BaseSize - 2 + Padding) * scale);
				TitleFontSize = (int)((HeaderFontBase - 1) * scale);
				TitleFontSize2 = (int)((HeaderFontBase2 - 1) * scale);
				CellFontSize = (int)((ValueBaseSize - 2 + Padding) * scale);
			}
			new Panchang();
			DallaRa.DtType startDate;
			startDate = default(DallaRa.DtType);
			// Only StartYear matters here, since the date is fixed to 1 January. The table then
			// covers startDate.Year through startDate.Year + 49; for example, 2000 gives
			// 2000–2049.
			System.DateTime firstDay = new System.DateTime((int)StartYear, 1, 1);
			startDate.Day = firstDay.Day;
			startDate.Month = firstDay.Month;
			startDate.Year = firstDay.Year;
			Grid table = new Grid();
			table.Width = width * WidthScale;
			table.Height = height * HeightScale;
			// Fourteen columns: a 42-unit year column and thirteen 46-unit month columns. The
			// spans of 14 and the column index 13 used below rely on this count.
			ColumnDefinition column = new ColumnDefinition();
			column.Width = new GridLength(42.0 * ScaleX);
			table.ColumnDefinitions.Add(column);
			for (int monthColumn = 0; monthColumn < 13; monthColumn++)
			{
				column = new ColumnDefinition();
				column.Width = new GridLength(46.0 * ScaleX);
				table.ColumnDefinitions.Add(column);
			}
			TextBlock cell;
			// row starts at -1 so that after each RowDefinition is added and row is incremented,
			// row holds the index of the newest row. The title therefore sits in rows 0–1.
			int row = -1;
			Grid outerGrid = new Grid();
			outerGrid.RowDefinitions.Add(new RowDefinition());
			outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
			Viewbox viewbox = new Viewbox();
			outerGrid.Margin = new Thickness(marginLeft, marginTop, right, bottom);
			outerGrid.Width = width * WidthScale;
			outerGrid.Height = height * HeightScale;
			outerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
			Grid.SetRow(viewbox, 0);
			Grid.SetColumn(viewbox, 0);
			viewbox.HorizontalAlignment = HorizontalAlignment.Left;
			viewbox.Stretch = Stretch.Fill;
			table.RowDefinitions.Add(new RowDefinition());
			row++;
			table.RowDefinitions.Add(new RowDefinition());
			row++;
			cell = new TextBlock();
			cell.HorizontalAlignment = HorizontalAlignment.Center;
			cell.VerticalAlignment = VerticalAlignment.Center;
			cell.Margin = new Thickness(TitleMarginLeft, 0.0, TitleMarginRight, 0.0);
			Grid.SetRow(cell, row - 1);
			Grid.SetRowSpan(cell, 2);
			Grid.SetColumn(cell, 0);
			Grid.SetColumnSpan(cell, 14);
			System.Windows.Media.Color headerColor = GlobalState.DefaultScheme.PrimaryBrushColor;
			// Chart type 1 builds the title from separate runs so the two years can use the number
			// font three points smaller. Other types use a single run at TitleFontSize2.
			if (ChartType == 1)
			{
				cell.Inlines.Add(CreateFestivalRun(ReportText("PrnPanchSankrantiRpt", 10), Fonts.TitleFont, TitleFontSize, headerColor, true));
				cell.Inlines.Add(CreateFestivalRun(" " + Separator + " " + ReportText("PrnPanchEkadashiRpt", 3) + " ", Fonts.TitleFont, TitleFontSize, headerColor, true));
				cell.Inlines.Add(CreateFestivalRun(startDate.Year.ToString() + " ", Fonts.NumberFont, TitleFontSize - 3, headerColor, true));
				cell.Inlines.Add(CreateFestivalRun(ReportText("PrnPanchEkadashiRpt", 5) + " ", Fonts.TitleFont, TitleFontSize, headerColor, true));
				int lastYear = startDate.Year + 49;
				cell.Inlines.Add(CreateFestivalRun(lastYear.ToString() + " ", Fonts.NumberFont, TitleFontSize - 3, headerColor, true));
				cell.Inlines.Add(CreateFestivalRun(ReportText("PrnPanchEkadashiRpt", 4) + " " + ReportText("PrnPanchEkadashiRpt", 6), Fonts.TitleFont, TitleFontSize, headerColor, true));
				table.Children.Add(cell);
			}
			else
			{
				string titleText = ReportText("PrnPanchSankrantiRpt", 10)
					+ " - " + ReportText("tKPTable", 8)
					+ " " + ReportText("PrnPanchEkadashiRpt", 3)
					+ " " + startDate.Year.ToString()
					+ " " + ReportText("tKPTable", 9)
					+ " " + (startDate.Year + 49).ToString();
				cell.Inlines.Add(CreateFestivalRun(titleText, Fonts.TitleFont, TitleFontSize2, headerColor, true));
				table.Children.Add(cell);
			}
			string cityName = "";
			string latitudeText = "";
			string longitudeText = "";
			string noteText = "";
			// The city label, coordinate strings and note depend on the primary city. For chart
			// types other than 0 and 11, the label switches to a different stored string.
			if (!isDelhi)
			{
				cityName = "Ujjain";
				if (ChartType != 0 && ChartType != 11)
				{
					cityName = "mTtSu";
				}
				latitudeText = " : 23:11 ";
				longitudeText = " : 82:30 ";
				noteText = ReportText("PrnPanchCompareRpt", 1);
			}
			else
			{
				cityName = "Delhi";
				if (ChartType != 0 && ChartType != 11)
				{
					cityName = "fnYyh";
				}
				latitudeText = " : 28:39 ";
				longitudeText = " : 77:13 ";
				noteText = "mTtSu esa ioZ ,d fnu ckn";
			}
			// Row 2 holds the label and coordinates on the left, across columns 0–7, and the note
			// on the right, preceded by "*" in the symbol font.
			table.RowDefinitions.Add(new RowDefinition());
			row++;
			cell = new TextBlock();
			cell.HorizontalAlignment = HorizontalAlignment.Left;
			cell.VerticalAlignment = VerticalAlignment.Center;
			cell.Margin = new Thickness(4.0, 0.0, 0.0, 0.0);
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 0);
			Grid.SetColumnSpan(cell, 8);
			cell.Inlines.Add(CreateFestivalRun(cityName + separatorText + " " + ReportText("lBirthDetails", 7), Fonts.LabelFont, SmallFontSize2, headerColor, true));
			cell.Inlines.Add(CreateFestivalRun(latitudeText, Fonts.NumberFont, CellFontSize, headerColor, true));
			cell.Inlines.Add(CreateFestivalRun(ReportText("DirectionLabels", 0) + " " + ReportText("lBirthDetails", 8), Fonts.LabelFont, SmallFontSize2, headerColor, true));
			cell.Inlines.Add(CreateFestivalRun(longitudeText, Fonts.NumberFont, CellFontSize, headerColor, true));
			cell.Inlines.Add(CreateFestivalRun(ReportText("DirectionLabels", 2), Fonts.LabelFont, SmallFontSize2, headerColor, true));
			table.Children.Add(cell);
			cell = new TextBlock();
			cell.HorizontalAlignment = HorizontalAlignment.Right;
			cell.VerticalAlignment = VerticalAlignment.Center;
			cell.Margin = new Thickness(0.0, 0.0, 4.0, 0.0);
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 8);
			Grid.SetColumnSpan(cell, 14);
			cell.Inlines.Add(CreateFestivalRun("* ", Fonts.SymbolFont, SmallFontSize2 - 3, headerColor, true));
			cell.Inlines.Add(CreateFestivalRun(noteText, Fonts.LabelFont, SmallFontSize2, headerColor, true));
			table.Children.Add(cell);
			table.RowDefinitions.Add(new RowDefinition());
			row++;
			cell = new TextBlock();
			cell.FontSize = (double)SmallFontSize2;
			cell.FontWeight = FontWeights.Bold;
			cell.FontFamily = Fonts.LabelFont;
			cell.HorizontalAlignment = HorizontalAlignment.Center;
			cell.VerticalAlignment = VerticalAlignment.Center;
			cell.Foreground = new SolidColorBrush(headerColor);
			cell.TextWrapping = TextWrapping.Wrap;
			Grid.SetRow(cell, row);
			Grid.SetColumn(cell, 0);
			cell.Text = ReportText("PrnPanchEkadashiRpt", 4) + " " + ReportText("PrnPanchEkadashiRpt", 3);
			table.Children.Add(cell);
			for (int monthHeader = 0; monthHeader < 13; monthHeader++)
			{
				cell = new TextBlock();
				cell.FontSize = (double)SmallFontSize2;
				cell.FontWeight = FontWeights.Bold;
				cell.FontFamily = Fonts.LabelFont;
				cell.HorizontalAlignment = HorizontalAlignment.Center;
				cell.VerticalAlignment = VerticalAlignment.Center;
				cell.Foreground = new SolidColorBrush(headerColor);
				Grid.SetRow(cell, row);
				Grid.SetColumn(cell, monthHeader + 1);
				// Header column m+1 shows SignNames3[(9 + m) mod 12]. Column 1 shows index 9,
				// column 4 wraps to index 0, and column 13 (m = 12) repeats index 9. The data loop
				// walks months in the same order.
				cell.Text = SignNames3[(int)CalculationHelpers.FloorRemainderFloat(9 + monthHeader, 12f)];
				table.Children.Add(cell);
			}
			// All fifty year rows are added before any cell, so cells placed at rows 4–53 always
			// find a row.
			int yearCount = 50;
			for (int yearRow = 0; yearRow < yearCount; yearRow++)
			{
				table.RowDefinitions.Add(new RowDefinition());
			}
			// Starts one year early because each pass adds a year before drawing. The first label
			// is therefore startDate.Year itself.
			System.DateTime currentDate = new System.DateTime(startDate.Year - 1, startDate.Month, startDate.Day);
			int headerRow = row;
			int dataColumn = -1;
			for (int yearRow = 0; yearRow < yearCount; yearRow++)
			{
				currentDate = currentDate.AddYears(1);
				row++;
				cell = new TextBlock();
				cell.FontSize = (double)CellFontSize;
				cell.FontFamily = Fonts.NumberFont;
				cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
				Grid.SetRow(cell, row);
				Grid.SetColumn(cell, 0);
				cell.HorizontalAlignment = HorizontalAlignment.Center;
				cell.VerticalAlignment = VerticalAlignment.Center;
				cell.Text = currentDate.Year.ToString();
				table.Children.Add(cell);
			}
			// Reset for the data pass. row goes back to the header row (3), so year n's dates land
			// on the same row as its label.
			currentDate = new System.DateTime(startDate.Year - 1, startDate.Month, startDate.Day);
			row = headerRow;
			System.Windows.Media.Color textColor = GlobalState.DefaultScheme.TextColor;
			string firstKey = "_0_K";
			string secondKey = "_0_S";
			string symbol = "";
			int monthIndex = 9;
			for (int yearRow = 0; yearRow < yearCount; yearRow++)
			{
				monthIndex = 9;
				row++;
				dataColumn = 0;
				currentDate = currentDate.AddYears(1);
				System.Data.DataTable primaryTable;
				System.Data.DataTable otherTable;
				if (!isDelhi)
				{
					// Two queries run per year. Only Rows[0] of each result is read, and tableRows
					// guards against an empty result from either table.
					primaryTable = DBModule.GetDataTable("Select * from Festival_Shivaratri_Ujjain where year=" + currentDate.Year, "LeoMaster", true);
					otherTable = DBModule.GetDataTable("Select * from Festival_Shivaratri_Delhi where year=" + currentDate.Year, "LeoMaster", true);
				}
				else
				{
					otherTable = DBModule.GetDataTable("Select * from Festival_Shivaratri_Ujjain where year=" + currentDate.Year, "LeoMaster", true);
					primaryTable = DBModule.GetDataTable("Select * from Festival_Shivaratri_Delhi where year=" + currentDate.Year, "LeoMaster", true);
				}
				string[] primaryParts = new string[0];
				string[] otherParts = new string[0];
				// A year that either table lacks gets no dates: the opening column and the loop below
				// are skipped, and the filler draws "----" in every column.
				int tableRows = Math.Min(primaryTable.Rows.Count, otherTable.Rows.Count);
				if (tableRows > 0)
				{
					// A field is expected as "day month" separated by one space. Anything that
					// does not split into exactly two parts is drawn as "----" in that column.
					firstKey = MonthColumnPrefixes[monthIndex] + "_0";
					primaryParts = primaryTable.Rows[0][firstKey].ToString().Split(new char[] { ' ' });
					otherParts = otherTable.Rows[0][firstKey].ToString().Split(new char[] { ' ' });
					if (primaryParts.Length == 2)
					{
						symbol = CompareFestivalDates(primaryParts, otherParts, currentDate.Year);
						dataColumn++;
						cell = new TextBlock();
						cell.HorizontalAlignment = HorizontalAlignment.Right;
						cell.VerticalAlignment = VerticalAlignment.Center;
						cell.Margin = new Thickness(0.0, 0.0, 1.0, 0.0);
						AddFestivalDateRuns(cell, symbol, primaryParts, " ", textColor);
						Grid.SetColumn(cell, dataColumn);
						Grid.SetRow(cell, row);
						table.Children.Add(cell);
					}
					else
					{
						dataColumn++;
						table.Children.Add(CreateFestivalDashCell(dataColumn, row, textColor));
					}
				}
				// monthIndex steps 10, 11, 0, 1 … 8 for steps 1–11 (columns 2–12) and reaches 9
				// again at step 12 (column 13).
				for (int step = 1; tableRows > 0 && step < 14; step++)
				{
					monthIndex = (int)CalculationHelpers.FloorRemainderFloat(monthIndex + 1, 12f);
					// At step 13 monthIndex becomes 10 and the loop stops. The row therefore holds
					// at most thirteen date columns, matching the header.
					if (monthIndex == 10 && step > 10)
					{
						break;
					}
					// The second time month 9 comes round (step 12), the keys use the "1_0"/"1_1"
					// fields. This way column 13 reads different fields from column 1's "_0".
					if (monthIndex == 9)
					{
						firstKey = MonthColumnPrefixes[monthIndex] + "1_0";
						secondKey = MonthColumnPrefixes[monthIndex] + "1_1";
					}
					else
					{
						firstKey = MonthColumnPrefixes[monthIndex] + "_0";
						secondKey = MonthColumnPrefixes[monthIndex] + "_1";
					}
					primaryParts = primaryTable.Rows[0][firstKey].ToString().Split(new char[] { ' ' });
					otherParts = otherTable.Rows[0][firstKey].ToString().Split(new char[] { ' ' });
					if (primaryParts.Length == 2)
					{
						// An empty second field means the month has one date. Otherwise both dates
						// are shown in one column, joined by "/".
						if (primaryTable.Rows[0][secondKey].ToString() == "")
						{
							symbol = CompareFestivalDates(primaryParts, otherParts, currentDate.Year);
							dataColumn++;
							cell = new TextBlock();
							cell.HorizontalAlignment = HorizontalAlignment.Right;
							cell.VerticalAlignment = VerticalAlignment.Center;
							cell.Margin = new Thickness(0.0, 0.0, 1.0, 0.0);
							AddFestivalDateRuns(cell, symbol, primaryParts, " ", textColor);
							Grid.SetColumn(cell, dataColumn);
							Grid.SetRow(cell, row);
							table.Children.Add(cell);
						}
						else
						{
							symbol = CompareFestivalDates(primaryParts, otherParts, currentDate.Year);
							dataColumn++;
							// The pair is built without a space after the day and placed in a
							// Fill-stretched Viewbox, so both dates shrink to the cell width.
							// Chart type 0 adds 2-unit top and bottom margins.
							TextBlock datePair = new TextBlock();
							datePair.HorizontalAlignment = HorizontalAlignment.Left;
							datePair.VerticalAlignment = VerticalAlignment.Center;
							AddFestivalDateRuns(datePair, symbol, primaryParts, "", textColor);
							primaryParts = primaryTable.Rows[0][secondKey].ToString().Split(new char[] { ' ' });
							otherParts = otherTable.Rows[0][secondKey].ToString().Split(new char[] { ' ' });
							// The second date gets its own symbol by comparing the second fields
							// of both tables.
							symbol = CompareFestivalDates(primaryParts, otherParts, currentDate.Year);
							Viewbox pairBox = new Viewbox();
							pairBox.Stretch = Stretch.Fill;
							if (ChartType == 0)
							{
								pairBox.Margin = new Thickness(0.0, 2.0, 0.0, 2.0);
							}
							cell = new TextBlock();
							cell.HorizontalAlignment = HorizontalAlignment.Right;
							cell.VerticalAlignment = VerticalAlignment.Center;
							cell.Margin = new Thickness(1.0, 0.0, 1.0, 0.0);
							cell.Foreground = new SolidColorBrush(textColor);
							datePair.Inlines.Add(CreateFestivalRun("/", Fonts.NumberFont, CellFontSize, textColor, false));
							AddFestivalDateRuns(datePair, symbol, primaryParts, "", textColor);
							pairBox.Child = datePair;
							Grid.SetColumn(pairBox, dataColumn);
							Grid.SetRow(pairBox, row);
							cell.Inlines.Add(pairBox);
							Grid.SetColumn(cell, dataColumn);
							Grid.SetRow(cell, row);
							table.Children.Add(cell);
						}
					}
					else
					{
						dataColumn++;
						table.Children.Add(CreateFestivalDashCell(dataColumn, row, textColor));
					}
				}
				// Fills the remaining columns up to 13 with "----". After a full row dataColumn is
				// 13, so nothing is added.
				for (int emptyColumn = dataColumn + 1; emptyColumn < 14; emptyColumn++)
				{
					table.Children.Add(CreateFestivalDashCell(emptyColumn, row, textColor));
				}
			}
			System.Windows.Media.Color borderColor = GlobalState.DefaultScheme.BorderColor;
			// Rules under row 2 (coordinates) and row 3 (month header).
			Border rule = CreateFestivalRule(new Thickness(0.0, 0.0, 0.0, 1.0), borderColor, HorizontalAlignment.Stretch, VerticalAlignment.Bottom, true);
			Grid.SetRow(rule, 2);
			Grid.SetColumn(rule, 0);
			Grid.SetColumnSpan(rule, 14);
			table.Children.Add(rule);
			rule = CreateFestivalRule(new Thickness(0.0, 0.0, 0.0, 1.0), borderColor, HorizontalAlignment.Stretch, VerticalAlignment.Bottom, true);
			Grid.SetRow(rule, 3);
			Grid.SetColumn(rule, 0);
			Grid.SetColumnSpan(rule, 14);
			table.Children.Add(rule);
			// After the data, row is 53 and 53 / 5 is 10, so groups 1–9 put thin rules at the top
			// of rows 9, 14, … 49. Each rule separates a block of five years, the first block
			// being rows 4–8.
			for (int group = 1; group < row / 5; group++)
			{
				rule = CreateFestivalRule(new Thickness(0.0, 0.0, 0.0, 0.5), GlobalState.DefaultScheme.GridLineColor, HorizontalAlignment.Stretch, VerticalAlignment.Top, true);
				Grid.SetRow(rule, group * 5 + 4);
				Grid.SetColumn(rule, 0);
				Grid.SetColumnSpan(rule, 14);
				table.Children.Add(rule);
			}
			// A single entry, 0: a heavier 1.0 rule on the right edge of the year column.
			int[] ruleColumns = new int[1];
			for (int index = 0; index < ruleColumns.Length; index++)
			{
				rule = CreateFestivalRule(new Thickness(1.0, 0.0, 0.0, 0.0), borderColor, HorizontalAlignment.Right, VerticalAlignment.Stretch, false);
				Grid.SetRow(rule, 3);
				Grid.SetColumn(rule, ruleColumns[index]);
				Grid.SetRowSpan(rule, row + 1);
				table.Children.Add(rule);
			}
			// Columns 1–12 get 0.5 right edges. Column 13's right edge comes either from the block
			// below or from the frame.
			ruleColumns = new int[]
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
			};
			for (int index = 0; index < ruleColumns.Length; index++)
			{
				rule = CreateFestivalRule(new Thickness(0.5, 0.0, 0.0, 0.0), borderColor, HorizontalAlignment.Right, VerticalAlignment.Stretch, false);
				Grid.SetRow(rule, 3);
				Grid.SetColumn(rule, ruleColumns[index]);
				Grid.SetRowSpan(rule, row);
				table.Children.Add(rule);
			}
			// Without the outer frame, this block draws the table's right, left and bottom edges
			// itself. With the frame, the Border supplies them with rounded corners.
			if (!DrawOuterBorder)
			{
				rule = CreateFestivalRule(new Thickness(1.0, 0.0, 0.0, 0.0), borderColor, HorizontalAlignment.Right, VerticalAlignment.Stretch, false);
				Grid.SetRow(rule, 3);
				Grid.SetColumn(rule, 13);
				Grid.SetRowSpan(rule, row + 1);
				table.Children.Add(rule);
				rule = CreateFestivalRule(new Thickness(1.0, 0.0, 0.0, 0.0), borderColor, HorizontalAlignment.Left, VerticalAlignment.Stretch, false);
				Grid.SetRow(rule, 3);
				Grid.SetColumn(rule, 0);
				Grid.SetRowSpan(rule, row + 1);
				table.Children.Add(rule);
				rule = CreateFestivalRule(new Thickness(0.0, 0.0, 0.0, 1.0), borderColor, HorizontalAlignment.Stretch, VerticalAlignment.Bottom, true);
				Grid.SetRow(rule, row);
				Grid.SetColumn(rule, 0);
				Grid.SetColumnSpan(rule, 14);
				table.Children.Add(rule);
			}
			Border frame = new Border();
			if (DrawOuterBorder)
			{
				frame.BorderThickness = new Thickness(1.0);
				frame.BorderBrush = new SolidColorBrush(borderColor);
				frame.CornerRadius = new CornerRadius(BorderCornerRadius);
			}
			int columnCount = 14;
			// Both helpers take the table by ref and receive the last row index (53). The column
			// argument is columnCount + 1, that is 15.
			AddRangeRowRules(ref table, 2, 1 + columnCount, row);
			int firstRuleRow = 1;
			ruleColumns = new int[]
			{
				0,
				2,
				4
			};
			AddVerticalRulesAt(ref table, firstRuleRow, ruleColumns, row);
			// Nesting: table, then frame, then the Fill viewbox, then outerGrid with margins, then
			// Page. The Viewbox stretches the fixed column widths to the page area.
			frame.Child = table;
			viewbox.Child = frame;
			outerGrid.Children.Add(viewbox);
			Page.Children.Add(outerGrid);
		}

		/// <summary>
		/// Looks up the resource string for key, splits it into segments with
		/// ExpandTemplateSegments and returns the segment at index. An index beyond the available
		/// segments fails instead of returning text.
		/// </summary>
		private string ReportText(string key, int index)
		{
			return GlobalState.ExpandTemplateSegments(LanguageResources.GetString(key), ref LanguageResources)[index];
		}

		/// <summary>
		/// Builds one styled inline. When bold is false, FontWeight is left unset, so the run takes
		/// the weight of its TextBlock.
		/// </summary>
		private static System.Windows.Documents.Run CreateFestivalRun(string text, System.Windows.Media.FontFamily font, double size, System.Windows.Media.Color color, bool bold)
		{
			System.Windows.Documents.Run run = new System.Windows.Documents.Run();
			run.FontSize = size;
			if (bold)
			{
				run.FontWeight = FontWeights.Bold;
			}
			run.FontFamily = font;
			run.Foreground = new SolidColorBrush(color);
			run.Text = text;
			return run;
		}

		/// <summary>
		/// Returns ComparisonSymbols[0] when the primary date is earlier, [1] when it is later, and
		/// "" when both fall on the same day. For example, "14 Feb" against "15 Feb" gives [0]. An
		/// other value that does not split into two parts also yields [1].
		/// </summary>
		private string CompareFestivalDates(string[] primaryParts, string[] otherParts, int year)
		{
			if (otherParts.Length != 2)
			{
				return ComparisonSymbols[1];
			}
			// Both dates use the row's year, with the month index shifted by one. A non-numeric
			// day makes Convert.ToInt32 throw, and an impossible day makes the DateTime
			// constructor throw.
			System.DateTime primaryDate = new System.DateTime(year, IndexOfMonth(primaryParts[1]) + 1, System.Convert.ToInt32(primaryParts[0]));
			System.DateTime otherDate = new System.DateTime(year, IndexOfMonth(otherParts[1]) + 1, System.Convert.ToInt32(otherParts[0]));
			if (primaryDate.CompareTo(otherDate) < 0)
			{
				return ComparisonSymbols[0];
			}
			if (primaryDate.CompareTo(otherDate) > 0)
			{
				return ComparisonSymbols[1];
			}
			return "";
		}

		/// <summary>
		/// Adds three runs: the comparison symbol in the symbol font three points below
		/// SmallFontSize2, the day plus daySuffix, and the month name from LookupMonthName.
		/// Single-date cells pass " " as the suffix, while two-date cells pass "" to stay narrow.
		/// </summary>
		private void AddFestivalDateRuns(TextBlock target, string symbol, string[] dateParts, string daySuffix, System.Windows.Media.Color color)
		{
			target.Inlines.Add(CreateFestivalRun(symbol, Fonts.SymbolFont, SmallFontSize2 - 3, color, false));
			target.Inlines.Add(CreateFestivalRun(dateParts[0] + daySuffix, Fonts.NumberFont, CellFontSize, color, false));
			target.Inlines.Add(CreateFestivalRun(LookupMonthName(dateParts[1]), Fonts.MonthFont, SmallFontSize2, color, false));
		}

		/// <summary>
		/// Placeholder cell for a month with no usable date, positioned directly in the given grid
		/// cell.
		/// </summary>
		private TextBlock CreateFestivalDashCell(int column, int row, System.Windows.Media.Color color)
		{
			TextBlock cell = new TextBlock();
			cell.HorizontalAlignment = HorizontalAlignment.Center;
			cell.VerticalAlignment = VerticalAlignment.Center;
			cell.Inlines.Add(CreateFestivalRun("----", Fonts.NumberFont, CellFontSize, color, false));
			Grid.SetColumn(cell, column);
			Grid.SetRow(cell, row);
			return cell;
		}

		/// <summary>
		/// rounded applies BorderCornerRadius. Horizontal rules pass true and vertical rules pass
		/// false.
		/// </summary>
		private Border CreateFestivalRule(Thickness thickness, System.Windows.Media.Color color, HorizontalAlignment horizontal, VerticalAlignment vertical, bool rounded)
		{
			Border rule = new Border();
			rule.BorderThickness = thickness;
			if (rounded)
			{
				rule.CornerRadius = new CornerRadius(BorderCornerRadius);
			}
			rule.BorderBrush = new SolidColorBrush(color);
			rule.HorizontalAlignment = horizontal;
			rule.VerticalAlignment = vertical;
			return rule;
		}
    }
}

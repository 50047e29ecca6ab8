/*
 * Builds one printed page: a fifty-year table of the dates returned for the "Shri Satyanarayana
 * Vrat" event, as a WPF Grid inside a Border and a Viewbox, added to Page. PrintCalendarPage first
 * sizes its fonts from the page scale. It then writes a title, a subtitle giving the year span,
 * and a header row of thirteen sign-name columns. For each year from StartYear on, it queries
 * DallaRa.Panchang.PanchangMonthWise, classifies each returned date with GetMah, and places
 * day-and-month cells from left to right, filling unused columns with "----". Rules are drawn
 * last, over the filled grid, using the final row index that the fill loops leave behind.
 */
#pragma warning disable 1591

namespace Horoscope
{
	public sealed partial class LeoPrinting : global::System.Windows.Controls.UserControl, global::System.Windows.Markup.IComponentConnector
	{
		/// <summary>
		/// Builds one page and adds it to Page. left and top go through ScaleHorizontal and
		/// ScaleVertical before they become the page grid's margin, while right and bottom go into
		/// the margin unchanged. pageWidth and pageHeight set the size of both the table and the
		/// page grid through WidthScale and HeightScale.
		/// </summary>
		private void PrintCalendarPage(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
		{
			double leftMargin = left;
			double rightMargin = right;
			double bottomMargin = bottom;
			
			// ComputeScale is called with this page's size before ScaleHorizontal, ScaleVertical,
			// ScaleX or ScaleY is read below, so any new use of those values belongs after this
			// call.
			StartPage();
			BaseOffset = 0;
			ComputeScale(pageWidth, pageHeight);
			double offsetLeft = ScaleHorizontal(leftMargin);
			double offsetTop = ScaleVertical(top);
			
			// Fonts use the smaller of the two axis scales, so text keeps its proportions on a
			// page stretched more one way. For example, ScaleX 1.2 and ScaleY 0.9 give 0.9, and a
			// ValueBaseSize plus Padding of 10 then gives CellFontSize (int)9.0 = 9. The cast
			// truncates, so 9.9 would also give 9.
			double scale = ScaleX;
			if (ScaleX > ScaleY)
			{
				scale = ScaleY;
			}
			SmallFontSize2 = (int)((BaseSize + 2 + Padding) * scale);
			TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
			TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
			CellFontSize = (int)((ValueBaseSize + Padding) * scale);
			// One Panchang instance serves all fifty yearly PanchangMonthWise queries and every
			// GetMah lookup on this page.
			DallaRa.Panchang panchang = new DallaRa.Panchang();
			DallaRa.DtType startDate;
			startDate = new DallaRa.DtType();
			
			// Only the year of StartYear is used: the date is always 1 January, so startDate has
			// Day 1 and Month 1. Every yearly query below therefore also starts on 1 January.
			System.DateTime firstDay = new System.DateTime(StartYear, 1, 1);
			startDate.Day = firstDay.Day;
			startDate.Month = firstDay.Month;
			startDate.Year = firstDay.Year;
			// This literal is the event name passed to PanchangMonthWise for every year on the
			// page.
			string vratName = "Shri Satyanarayana Vrat";
			// These are the output tables filled by PanchangMonthWise. Only resultDates and
			// resultTimes are read, by the integer keys 0 to eventCount minus 1, so the code
			// expects the call to fill them under exactly those keys.
			System.Collections.Hashtable resultNames = null, resultDates = null, resultTimes = null, resultFlags = null, resultExtra = null;
			// The table's nominal Width and Height come from the page size. The Viewbox later
			// stretches the table to fill the page grid, so these values set its proportions.
			global::System.Windows.Controls.Grid table = new global::System.Windows.Controls.Grid();
			table.Width = pageWidth * WidthScale;
			table.Height = pageHeight * HeightScale;
			
			// The table has fourteen columns. Column 0 is 42 units wide and holds the year;
			// columns 1 to 13 are 46 units each and hold the event cells. In all this is 42 + 13 ×
			// 46 = 640 units times ScaleX. The rules and spans below assume exactly fourteen
			// columns.
			global::System.Windows.Controls.ColumnDefinition column = new global::System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(42 * ScaleX);
			table.ColumnDefinitions.Add(column);
			
			column = new global::System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(46 * ScaleX);
			table.ColumnDefinitions.Add(column);
			
			column = new global::System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(46 * ScaleX);
			table.ColumnDefinitions.Add(column);
			
			column = new global::System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(46 * ScaleX);
			table.ColumnDefinitions.Add(column);
			
			column = new global::System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(46 * ScaleX);
			table.ColumnDefinitions.Add(column);
			
			column = new global::System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(46 * ScaleX);
			table.ColumnDefinitions.Add(column);
			
			column = new global::System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(46 * ScaleX);
			table.ColumnDefinitions.Add(column);
			
			column = new global::System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(46 * ScaleX);
			table.ColumnDefinitions.Add(column);
			
			column = new global::System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(46 * ScaleX);
			table.ColumnDefinitions.Add(column);
			
			column = new global::System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(46 * ScaleX);
			table.ColumnDefinitions.Add(column);
			
			column = new global::System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(46 * ScaleX);
			table.ColumnDefinitions.Add(column);
			
			column = new global::System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(46 * ScaleX);
			table.ColumnDefinitions.Add(column);
			
			column = new global::System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(46 * ScaleX);
			table.ColumnDefinitions.Add(column);
			
			column = new global::System.Windows.Controls.ColumnDefinition();
			column.Width = new System.Windows.GridLength(46 * ScaleX);
			table.ColumnDefinitions.Add(column);
			
			global::System.Windows.Controls.TextBlock text;
			// row starts at -1 so that each pair of "add a RowDefinition, then row++" leaves it on
			// the row just added: 0 for the title, 1 for the subtitle and 2 for the header.
			int row = -1;
			// pageGrid is a single-cell grid that carries the page margins. The Viewbox in its one
			// cell uses Stretch.Fill, which scales the framed table non-uniformly to that cell's
			// size.
			global::System.Windows.Controls.Grid pageGrid = new global::System.Windows.Controls.Grid();
			pageGrid.RowDefinitions.Add(new global::System.Windows.Controls.RowDefinition());
			pageGrid.ColumnDefinitions.Add(new global::System.Windows.Controls.ColumnDefinition());
			global::System.Windows.Controls.Viewbox viewbox = new global::System.Windows.Controls.Viewbox();
			pageGrid.Margin = new System.Windows.Thickness(offsetLeft, offsetTop, rightMargin, bottomMargin);
			pageGrid.Width = pageWidth * WidthScale;
			pageGrid.Height = pageHeight * HeightScale;
			pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			
			global::System.Windows.Controls.Grid.SetRow(viewbox, 0);
			global::System.Windows.Controls.Grid.SetColumn(viewbox, 0);
			viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			viewbox.Stretch = System.Windows.Media.Stretch.Fill;
			
			string monthName = "";
			// eventDate is one reused DtType. StrToDtType overwrites it for each result, so its
			// fields stay valid only until the next parse.
			DallaRa.DtType eventDate;
			eventDate = new DallaRa.DtType();
			// Title row: one bold TextBlock spanning columns 0 to 12. It shows segment 2 of the
			// expanded PrnPanchSankrantiRpt resource string.
			table.RowDefinitions.Add(new global::System.Windows.Controls.RowDefinition());
			row++;
			text = new global::System.Windows.Controls.TextBlock();
			text.FontSize = TitleFontSize;
			text.FontWeight = System.Windows.FontWeights.Bold;
			text.FontFamily = Fonts.TextFamily05;
			text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			text.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
			text.Margin = new System.Windows.Thickness(BorderPadLeft, 0, BorderPadRight, 0);
			text.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			global::System.Windows.Controls.Grid.SetRow(text, row);
			global::System.Windows.Controls.Grid.SetColumn(text, 0);
			global::System.Windows.Controls.Grid.SetColumnSpan(text, 13);
			text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[2];
			table.Children.Add(text);
			table.RowDefinitions.Add(new global::System.Windows.Controls.RowDefinition());
			row++;
			
			text = new global::System.Windows.Controls.TextBlock();
			text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			text.Margin = new System.Windows.Thickness(BorderPadLeft, 0, BorderPadRight, 0);
			global::System.Windows.Controls.Grid.SetRow(text, row);
			global::System.Windows.Controls.Grid.SetColumn(text, 0);
			global::System.Windows.Controls.Grid.SetColumnSpan(text, 13);
			global::System.Windows.Documents.Run run;
			
			// When ChartType is 1, the subtitle is built from separate runs. Numerals and
			// parentheses use CellFontSize in TextFamily25, and the resource words use
			// SmallFontSize2 in TextFamily05. Any other ChartType writes the whole line as a
			// single TextFamily05 run.
			if (ChartType == 1)
			{
				run = new global::System.Windows.Documents.Run();
				run.FontSize = CellFontSize;
				run.FontWeight = System.Windows.FontWeights.Bold;
				run.FontFamily = Fonts.TextFamily25;
				run.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				run.Text = "(";
				text.Inlines.Add(run);
				
				run = new global::System.Windows.Documents.Run();
				run.FontSize = SmallFontSize2;
				run.FontWeight = System.Windows.FontWeights.Bold;
				run.FontFamily = Fonts.TextFamily05;
				run.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
				text.Inlines.Add(run);
				
				run = new global::System.Windows.Documents.Run();
				run.FontSize = CellFontSize;
				run.FontWeight = System.Windows.FontWeights.Bold;
				run.FontFamily = Fonts.TextFamily25;
				run.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				run.Text = startDate.Year.ToString() + " ";
				text.Inlines.Add(run);
				
				run = new global::System.Windows.Documents.Run();
				run.FontSize = SmallFontSize2;
				run.FontWeight = System.Windows.FontWeights.Bold;
				run.FontFamily = Fonts.TextFamily05;
				run.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
				text.Inlines.Add(run);
				
				run = new global::System.Windows.Documents.Run();
				run.FontSize = CellFontSize;
				run.FontWeight = System.Windows.FontWeights.Bold;
				run.FontFamily = Fonts.TextFamily25;
				run.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				// The span covers fifty years inclusive, so the last year is StartYear + 49. For
				// example, StartYear 2000 shows 2000 and 2049, matching the fifty labels written
				// below.
				run.Text = (startDate.Year + 49) + " ";
				text.Inlines.Add(run);
				
				run = new global::System.Windows.Documents.Run();
				run.FontSize = SmallFontSize2;
				run.FontWeight = System.Windows.FontWeights.Bold;
				run.FontFamily = Fonts.TextFamily05;
				run.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
				text.Inlines.Add(run);
				
				run = new global::System.Windows.Documents.Run();
				run.FontSize = CellFontSize;
				run.FontWeight = System.Windows.FontWeights.Bold;
				run.FontFamily = Fonts.TextFamily25;
				run.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				run.Text = ")";
				text.Inlines.Add(run);
				
				table.Children.Add(text);
			}
			else
			{
				run = new global::System.Windows.Documents.Run();
				run.FontSize = SmallFontSize2;
				run.FontFamily = Fonts.TextFamily05;
				run.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				// This shows the same year span as the ChartType 1 branch. Here the words are
				// segments 8 and 9 of tKPTable, placed around segment 3 of PrnPanchEkadashiRpt.
				run.Text = "(" + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + startDate.Year.ToString() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] + " " + (startDate.Year + 49) + ")";
				text.Inlines.Add(run);
				table.Children.Add(text);
			}
			// Header row, row 2. The column-0 label is given row 0 with a row span of three, not
			// the row variable, so it covers rows 0 to 2 of the narrow year column. It wraps to
			// fit that column.
			table.RowDefinitions.Add(new global::System.Windows.Controls.RowDefinition());
			row++;
			text = new global::System.Windows.Controls.TextBlock();
			text.FontSize = SmallFontSize2;
			text.FontWeight = System.Windows.FontWeights.Bold;
			text.FontFamily = Fonts.TextFamily08;
			text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			text.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
			text.TextWrapping = System.Windows.TextWrapping.Wrap;
			global::System.Windows.Controls.Grid.SetRow(text, 0);
			global::System.Windows.Controls.Grid.SetRowSpan(text, 3);
			global::System.Windows.Controls.Grid.SetColumn(text, 0);
			text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
			table.Children.Add(text);
			
			// The thirteen headers for columns 1 to 13 index SignNames3 at (9 + monthIndex) mod
			// 12. monthIndex 0 gives 9, 2 gives 11, 3 wraps to 0, and 12 gives 21 mod 12 = 9
			// again, so the first and last event columns show the same label.
			for (int monthIndex = 0; monthIndex < 13; monthIndex++)
			{
				text = new global::System.Windows.Controls.TextBlock();
				text.FontSize = SmallFontSize2;
				text.FontWeight = System.Windows.FontWeights.Bold;
				text.FontFamily = Fonts.TextFamily08;
				text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				text.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
				global::System.Windows.Controls.Grid.SetRow(text, row);
				global::System.Windows.Controls.Grid.SetColumn(text, monthIndex + 1);
				text.Text = SignNames3[(int)CalculationHelpers.FloorRemainderFloat(9 + monthIndex, 12f)];
				table.Children.Add(text);
			}
			// All fifty year rows are added in one go after the header, so they are rows 3 to 52.
			// Both passes below assume these rows already exist.
			int yearCount = 50;
			for (int rowIndex = 0; rowIndex < yearCount; rowIndex++)
			{
				table.RowDefinitions.Add(new global::System.Windows.Controls.RowDefinition());
			}
			
			int eventCount = 0;
			// yearDate starts one year before StartYear because each pass adds a year before using
			// it. With StartYear 2000, the labels run from 2000 in row 3 to 2049 in row 52.
			System.DateTime yearDate = new System.DateTime(startDate.Year - 1, startDate.Month, startDate.Day);
			DallaRa.DtType yearStart;
			yearStart = new DallaRa.DtType();
			// headerRow keeps the value 2. The event pass below restarts from it after this label
			// pass has moved row to 52.
			int headerRow = row;
			int columnIndex = -1;
			
			for (int yearIndex = 0; yearIndex < yearCount; yearIndex++)
			{
				yearDate = yearDate.AddYears(1);
				row++;
				text = new global::System.Windows.Controls.TextBlock();
				text.FontSize = CellFontSize;
				text.FontFamily = Fonts.TextFamily25;
				text.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
				global::System.Windows.Controls.Grid.SetRow(text, row);
				global::System.Windows.Controls.Grid.SetColumn(text, 0);
				text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				int yearNumber;
				yearNumber = yearDate.Year;
				text.Text = yearNumber.ToString();
				table.Children.Add(text);
			}
			// This is a second pass over the same fifty years, now filling the event columns.
			// yearDate and row are reset to their earlier starting values, so each year's events
			// land beside its own label.
			int eventTime = 0;
			yearDate = new System.DateTime(startDate.Year - 1, startDate.Month, startDate.Day);
			row = headerRow;
			global::System.Windows.Documents.Run cellRun = new global::System.Windows.Documents.Run();
			// adhikText is declared outside the loops because it must outlive a single event. A
			// kind-1 event fills it, and a later kind-2 event appends to it and places it in the
			// table.
			global::System.Windows.Controls.TextBlock adhikText = new global::System.Windows.Controls.TextBlock();
			int lunarMonth, adhikKind, mahDetail1, mahDetail2;
			for (int yearIndex = 0; yearIndex < yearCount; yearIndex++)
			{
				row++;
				columnIndex = 0;
				yearDate = yearDate.AddYears(1);
				// yearStart is reused and set to 1 January of the current year before each query.
				yearStart.Day = yearDate.Day;
				yearStart.Month = yearDate.Month;
				yearStart.Year = yearDate.Year;
				// PanchangMonthWise fills the tables and returns how many dates it found for the
				// year starting at yearStart. A count of 0 skips both the lead-in and the event
				// loop, so the whole row becomes "----" in columns 1 to 13.
				eventCount = panchang.PanchangMonthWise(yearStart, vratName, 2, out resultNames, out resultDates, out resultTimes, out resultFlags, out resultExtra, ChartType);
				if (eventCount > 0)
				{
					// Only the first date decides the lead-in. If GetMah puts it in lunar month
					// 11, columnIndex becomes 1 and one "----" cell is written in column 1, which
					// pushes that year's first event to column 2. Otherwise the first event lands
					// in column 1.
					eventTime = System.Convert.ToInt32(resultTimes[0]);
					eventDate.StrToDtType(resultDates[0].ToString());
					panchang.GetMah(eventDate, out lunarMonth, out adhikKind, out mahDetail1, out mahDetail2);
					if (lunarMonth == 11)
					{
						columnIndex = 1;
					}
					for (int blankIndex = 0; blankIndex < columnIndex; blankIndex++)
					{
						text = new global::System.Windows.Controls.TextBlock();
						text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
						text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
						cellRun = new global::System.Windows.Documents.Run();
						cellRun.FontFamily = Fonts.TextFamily25;
						cellRun.Text = "----";
						cellRun.FontSize = CellFontSize;
						cellRun.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
						text.Inlines.Add(cellRun);
						global::System.Windows.Controls.Grid.SetColumn(text, blankIndex + 1);
						global::System.Windows.Controls.Grid.SetRow(text, row);
						table.Children.Add(text);
					}
				}
				// An ordinary event moves one column right through columnIndex++. columnIndex
				// always holds the last column written, and the padding loop after this one
				// depends on that.
				for (int eventIndex = 0; eventIndex < eventCount; eventIndex++)
				{
					eventTime = System.Convert.ToInt32(resultTimes[eventIndex]);
					eventDate.StrToDtType(resultDates[eventIndex].ToString());
					// The month label comes from the Gregorian month of the parsed date, not from
					// GetMah. For example, eventDate.Month 1 reads AlternateMonthNames[0].
					monthName = AlternateMonthNames[eventDate.Month - 1];
					panchang.GetMah(eventDate, out lunarMonth, out adhikKind, out mahDetail1, out mahDetail2);
					// A positive adhikKind from GetMah merges two dates into one cell. Kind 1
					// advances the column and starts adhikText with its day and month, but does
					// not add it to the table. Kind 2 leaves columnIndex unchanged, appends "/"
					// plus its own day and month, and places the combined text in that column,
					// giving a cell that reads day1 month1/day2 month2.
					if (adhikKind > 0)
					{
						monthName = AlternateMonthNames[eventDate.Month - 1];
						// The Viewbox with Stretch.Fill squeezes the merged two-date text into a
						// single 46-unit column instead of letting it spill into its neighbours.
						global::System.Windows.Controls.Viewbox adhikBox = new global::System.Windows.Controls.Viewbox();
						adhikBox.Stretch = System.Windows.Media.Stretch.Fill;
						
						if (adhikKind == 1)
						{
							columnIndex++;
							adhikText = new global::System.Windows.Controls.TextBlock();
							adhikText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
							adhikText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							
							cellRun = new global::System.Windows.Documents.Run();
							cellRun.FontFamily = Fonts.TextFamily25;
							cellRun.Text = eventDate.Day.ToString();
							cellRun.FontSize = CellFontSize;
							cellRun.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							adhikText.Inlines.Add(cellRun);
							
							cellRun = new global::System.Windows.Documents.Run();
							cellRun.FontFamily = Fonts.TextFamily11;
							cellRun.Text = monthName;
							cellRun.FontSize = SmallFontSize2;
							cellRun.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							adhikText.Inlines.Add(cellRun);
						}
						else if (adhikKind == 2)
						{
							text = new global::System.Windows.Controls.TextBlock();
							text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
							text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
							text.Margin = new System.Windows.Thickness(1, 0, 1, 0);
							text.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							
							cellRun = new global::System.Windows.Documents.Run();
							cellRun.FontFamily = Fonts.TextFamily25;
							cellRun.Text = "/" + eventDate.Day.ToString();
							cellRun.FontSize = CellFontSize;
							cellRun.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							adhikText.Inlines.Add(cellRun);
							
							cellRun = new global::System.Windows.Documents.Run();
							cellRun.FontFamily = Fonts.TextFamily11;
							cellRun.Text = monthName;
							cellRun.FontSize = SmallFontSize2;
							cellRun.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
							adhikText.Inlines.Add(cellRun);
							
							// Adding a TextBlock to Inlines wraps it in an InlineUIContainer. The
							// kind-1 content carried in adhikText, followed by its kind-2 runs,
							// therefore sits inside this right-aligned TextBlock.
							text.Inlines.Add(adhikText);
							adhikBox.Child = text;
							
							global::System.Windows.Controls.Grid.SetColumn(adhikBox, columnIndex);
							global::System.Windows.Controls.Grid.SetRow(adhikBox, row);
							table.Children.Add(adhikBox);
						}
					}
					else
					{
						// Ordinary date: one right-aligned cell holding the day and a space in
						// CellFontSize, then the month name in the smaller TextFamily11 size.
						columnIndex++;
						text = new global::System.Windows.Controls.TextBlock();
						text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
						text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
						text.Margin = new System.Windows.Thickness(0, 0, 1, 0);
						
						cellRun = new global::System.Windows.Documents.Run();
						cellRun.FontFamily = Fonts.TextFamily25;
						cellRun.Text = eventDate.Day.ToString() + " ";
						cellRun.FontSize = CellFontSize;
						cellRun.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
						text.Inlines.Add(cellRun);
						
						cellRun = new global::System.Windows.Documents.Run();
						cellRun.FontFamily = Fonts.TextFamily11;
						cellRun.Text = monthName;
						cellRun.FontSize = SmallFontSize2;
						cellRun.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
						text.Inlines.Add(cellRun);
						global::System.Windows.Controls.Grid.SetColumn(text, columnIndex);
						global::System.Windows.Controls.Grid.SetRow(text, row);
						table.Children.Add(text);
					}
				}
				// This loop fills every column after the last one written, up to column 13, with
				// "----". For example, twelve ordinary events leave columnIndex at 12, so only
				// column 13 is filled. Thirteen events, or twelve after a lead-in blank, leave
				// nothing to fill.
				for (int emptyColumn = columnIndex + 1; emptyColumn < 14; emptyColumn++)
				{
					text = new global::System.Windows.Controls.TextBlock();
					text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
					text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					cellRun = new global::System.Windows.Documents.Run();
					cellRun.FontFamily = Fonts.TextFamily25;
					cellRun.Text = "----";
					cellRun.FontSize = CellFontSize;
					cellRun.Foreground = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
					text.Inlines.Add(cellRun);
					global::System.Windows.Controls.Grid.SetColumn(text, emptyColumn);
					global::System.Windows.Controls.Grid.SetRow(text, row);
					table.Children.Add(text);
				}
			}
			
			// Horizontal rules are empty Borders with only a bottom thickness. Aligned Top, one
			// collapses to a one-unit line at the top edge of its row; aligned Bottom, it sits on
			// the bottom edge. These three mark the top of the title, the line under the subtitle
			// from column 1, and the line under the header row.
			global::System.Windows.Controls.Border rule = new global::System.Windows.Controls.Border();
			rule.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
			rule.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
			rule.BorderBrush = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Top;
			global::System.Windows.Controls.Grid.SetRow(rule, 0);
			global::System.Windows.Controls.Grid.SetColumn(rule, 0);
			global::System.Windows.Controls.Grid.SetColumnSpan(rule, 14);
			table.Children.Add(rule);
			rule = new global::System.Windows.Controls.Border();
			rule.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
			rule.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
			rule.BorderBrush = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
			global::System.Windows.Controls.Grid.SetRow(rule, 1);
			global::System.Windows.Controls.Grid.SetColumn(rule, 1);
			global::System.Windows.Controls.Grid.SetColumnSpan(rule, 14);
			table.Children.Add(rule);
			rule = new global::System.Windows.Controls.Border();
			rule.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
			rule.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
			rule.BorderBrush = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
			rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
			global::System.Windows.Controls.Grid.SetRow(rule, 2);
			global::System.Windows.Controls.Grid.SetColumn(rule, 0);
			global::System.Windows.Controls.Grid.SetColumnSpan(rule, 14);
			table.Children.Add(rule);
			
			// Five-year separators. row is 52 after the event pass and 52 / 5 = 10, so ruleIndex
			// runs from 1 to 9. Rules go at the top of rows 8, 13, and so on to 48, that is, after
			// every fifth year row counted from row 3. They are drawn in ThemeColor34 rather than
			// ThemeColor31.
			for (int ruleIndex = 1; ruleIndex < row / 5; ruleIndex++)
			{
				rule = new global::System.Windows.Controls.Border();
				rule.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
				rule.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
				rule.BorderBrush = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34);
				rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				rule.VerticalAlignment = System.Windows.VerticalAlignment.Top;
				global::System.Windows.Controls.Grid.SetRow(rule, ruleIndex * 5 + 3);
				global::System.Windows.Controls.Grid.SetColumn(rule, 0);
				global::System.Windows.Controls.Grid.SetColumnSpan(rule, 14);
				table.Children.Add(rule);
			}

			// Vertical rules are empty Borders with only a left thickness, aligned Right, so each
			// one becomes a line on the right edge of its column. The one after column 0 runs the
			// full height, spanning row + 1 = 53 rows.
			int[] ruleColumns = new int[1] { 0 };
			for (int ruleIndex = 0; ruleIndex < ruleColumns.Length; ruleIndex++)
			{
				rule = new global::System.Windows.Controls.Border();
				rule.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0);
				rule.BorderBrush = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
				rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				global::System.Windows.Controls.Grid.SetRow(rule, 0);
				global::System.Windows.Controls.Grid.SetColumn(rule, ruleColumns[ruleIndex]);
				global::System.Windows.Controls.Grid.SetRowSpan(rule, row + 1);
				table.Children.Add(rule);
			}
			
			// Thinner 0.5-unit lines on the right of columns 1 to 12 start at the header row, so
			// the title and subtitle rows above stay unbroken. Column 13's right edge is drawn by
			// the outer frame or by the rule below.
			ruleColumns = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
			for (int ruleIndex = 0; ruleIndex < ruleColumns.Length; ruleIndex++)
			{
				rule = new global::System.Windows.Controls.Border();
				rule.BorderThickness = new System.Windows.Thickness(0.5, 0, 0, 0);
				rule.BorderBrush = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
				rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				global::System.Windows.Controls.Grid.SetRow(rule, 2);
				global::System.Windows.Controls.Grid.SetColumn(rule, ruleColumns[ruleIndex]);
				global::System.Windows.Controls.Grid.SetRowSpan(rule, row);
				table.Children.Add(rule);
			}
			// Without a frame, the outer edges are drawn as separate rules; with BordersEnabled set, the
			// Border below supplies the outline instead.
			if (!BordersEnabled)
			{
				// These are the right edge of column 13 and the left edge of column 0, each
				// spanning row + 1 rows, and a bottom rule under the last year row across all
				// fourteen columns.
				rule = new global::System.Windows.Controls.Border();
				rule.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0);
				rule.BorderBrush = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
				rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				global::System.Windows.Controls.Grid.SetRow(rule, 0);
				global::System.Windows.Controls.Grid.SetColumn(rule, 13);
				global::System.Windows.Controls.Grid.SetRowSpan(rule, row + 1);
				table.Children.Add(rule);
				rule = new global::System.Windows.Controls.Border();
				rule.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0);
				rule.BorderBrush = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				global::System.Windows.Controls.Grid.SetRow(rule, 0);
				global::System.Windows.Controls.Grid.SetColumn(rule, 0);
				global::System.Windows.Controls.Grid.SetRowSpan(rule, row + 1);
				table.Children.Add(rule);
				rule = new global::System.Windows.Controls.Border();
				rule.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
				rule.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
				rule.BorderBrush = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
				global::System.Windows.Controls.Grid.SetRow(rule, row);
				global::System.Windows.Controls.Grid.SetColumn(rule, 0);
				global::System.Windows.Controls.Grid.SetColumnSpan(rule, 14);
				table.Children.Add(rule);
			}
			// With BordersEnabled, the frame draws a rounded one-unit outline. Otherwise it keeps
			// the default zero thickness and only hosts the table.
			global::System.Windows.Controls.Border frame = new global::System.Windows.Controls.Border();
			if (BordersEnabled)
			{
				frame.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
				frame.BorderBrush = new global::System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
				frame.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
			}
			// row now holds the last filled row index, 52 for fifty years, and both helpers
			// receive it along with the table by reference. columnCount + 1 passes 15.
			int columnCount = 14;
			AddRangeRowRules(ref table, 2, columnCount + 1, row);
			AddVerticalRulesAt(ref table, 1, new int[3] { 0, 2, 4 }, row);
			// The nesting is table inside frame, frame inside viewbox, and viewbox inside
			// pageGrid. The page grid is added to Page only after the whole tree is built.
			frame.Child = table;
			viewbox.Child = frame;
			(pageGrid).Children.Add(viewbox);
			
			Page.Children.Add(pageGrid);
		}
	}
}

#pragma warning restore 1591

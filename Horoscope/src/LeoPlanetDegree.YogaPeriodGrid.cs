/*
 * Builds a four-column WPF table in ChartGrid and a tab-separated copy of the same table in
 * ExportText, both from keyed collections indexed 0 to RowCount - 1. BuildGrid first writes two
 * header rows, then walks each index that has an entry in Dates. Each index puts a start date and
 * degree in columns 0 and 1 and an end date and degree in columns 2 and 3. A caption row is
 * inserted whenever the year of the date changes. Grid rows, separator calls and export lines are
 * added in step, so the variable row always names the row currently being filled.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
	/// <summary>
	/// Interaction logic for LeoPlanetDegree.xaml
	/// </summary>
	public sealed partial class LeoPlanetDegree : UserControl
	{
		/// <summary>
		/// Rebuilds the whole table on every call, so children, rows and columns left from a
		/// previous call are cleared first, and ExportText is replaced rather than appended to.
		/// </summary>
		private void BuildGrid()
		{
			GridSplitter gridSplitter;
			TextBlock textBlock;
			Run run;
			string text = "";
			ExportText = new StringBuilder();
			ChartGrid.Children.Clear();
			ChartGrid.RowDefinitions.Clear();
			ChartGrid.ColumnDefinitions.Clear();
			// Four equal columns: start date, start degree, end date, end degree.
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			// Starts at -1 so that the first row++ lands on row 0; from then on row is the index
			// of the last grid row added.
			int row = -1;
			// The first header row has two labels, each spanning a pair of columns (start pair and
			// end pair).
			HeaderLabels = new string[2]
			{
				GlobalState.ExpandTemplateSegments(resources.GetString("PrnPanchRahuRpt"), ref resources)[0],
				GlobalState.ExpandTemplateSegments(resources.GetString("PrnPanchRahuRpt"), ref resources)[1]
			};
			ChartGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			gridSplitter = new GridSplitter();
			gridSplitter.Height = 1.0;
			gridSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
			gridSplitter.HorizontalAlignment = HorizontalAlignment.Stretch;
			gridSplitter.VerticalAlignment = VerticalAlignment.Top;
			Grid.SetRow(gridSplitter, row);
			Grid.SetColumn(gridSplitter, 0);
			Grid.SetColumnSpan(gridSplitter, 4);
			ChartGrid.Children.Add(gridSplitter);
			text = "";
			for (byte column = 0; column < HeaderLabels.Length; column++)
			{
				textBlock = new TextBlock();
				textBlock.FontSize = fontSettings.TextSize22;
				textBlock.FontFamily = fontSettings.TextFamily22;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				Grid.SetRow(textBlock, row);
				// column * 2 places label 0 over columns 0 to 1 and label 1 over columns 2 to 3.
				Grid.SetColumn(textBlock, column * 2);
				Grid.SetColumnSpan(textBlock, 2);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
				textBlock.Text = HeaderLabels[column];
				ChartGrid.Children.Add(textBlock);
			}
			// The export puts three tabs between the two labels because each half of an export
			// line has three fields (date, sign, degree), while the grid shows only two cells per
			// half.
			text = text + HeaderLabels[0] + "\t\t\t" + HeaderLabels[1];
			ExportText.Append(text + "\r\n");
			HeaderLabels = new string[2]
			{
				GlobalState.ExpandTemplateSegments(resources.GetString("TevaCommonStr"), ref resources)[12],
				GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources)[1] + " " + GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources)[2]
			};
			ChartGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			gridSplitter = new GridSplitter();
			gridSplitter.Height = 1.0;
			gridSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
			gridSplitter.HorizontalAlignment = HorizontalAlignment.Stretch;
			gridSplitter.VerticalAlignment = VerticalAlignment.Top;
			Grid.SetRow(gridSplitter, row);
			Grid.SetColumn(gridSplitter, 0);
			Grid.SetColumnSpan(gridSplitter, 4);
			ChartGrid.Children.Add(gridSplitter);
			text = "";
			// The second header row repeats the same two labels over both halves: column % 2 gives
			// 0, 1, 0, 1.
			for (byte column = 0; column < 4; column++)
			{
				textBlock = new TextBlock();
				textBlock.FontSize = fontSettings.TextSize22;
				textBlock.FontFamily = fontSettings.TextFamily22;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, column);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
				textBlock.Text = HeaderLabels[column % 2];
				ChartGrid.Children.Add(textBlock);
			}
			// The export header needs an extra sign label, because the export writes a sign name
			// that the grid does not show. column % 3 over six columns repeats the three labels
			// once for each half.
			HeaderLabels = new string[3]
			{
				GlobalState.ExpandTemplateSegments(resources.GetString("TevaCommonStr"), ref resources)[12],
				GlobalState.ExpandTemplateSegments(resources.GetString("lGhatak"), ref resources)[2],
				GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources)[1] + " " + GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources)[2]
			};
			for (byte column = 0; column < 6; column++)
			{
				text = text + HeaderLabels[column % 3] + "\t";
			}
			ExportText.Append(text + "\r\n");
			ChartGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			gridSplitter = new GridSplitter();
			gridSplitter.Height = 1.0;
			gridSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
			gridSplitter.HorizontalAlignment = HorizontalAlignment.Stretch;
			gridSplitter.VerticalAlignment = VerticalAlignment.Top;
			Grid.SetRow(gridSplitter, row);
			Grid.SetColumn(gridSplitter, 0);
			Grid.SetColumnSpan(gridSplitter, 4);
			ChartGrid.Children.Add(gridSplitter);
			// Holds the date of the last start or end that was written; default(Year) differs from
			// any real year, so the first dated entry always opens a year caption.
			DallaRa.DtType currentDate = default(DallaRa.DtType);
			// Digit runs use the full TextSize23 only for SignIndex 0 or 11; for every other sign
			// they are 3 points smaller. Word runs always use TextSize23.
			if (SignIndex == 0 || SignIndex == 11)
			{
				numberFontSize = (int)fontSettings.TextSize23;
			}
			else
			{
				numberFontSize = (int)(fontSettings.TextSize23 - 3.0);
			}
			// Set when period i ends exactly where period i + 1 starts, so that the next iteration
			// writes no start cell and its end lands on the same row.
			bool skipStart = false;
			int lastColumn = 3;
			// Separator calls for the header area, made before the data loop adds any rows.
			AddHorizontalSeparatorsFrom(ref ChartGrid, 2, lastColumn + 1, 3);
			AddVerticalSeparatorsAtColumns(ref ChartGrid, 1, new int[2]
			{
				0,
				2
			}, 1);
			// First grid row of the current year section; it is passed to AddVerticalSeparators
			// when the section closes.
			int sectionStart = 2;
			for (int i = 0; i < RowCount; i++)
			{
				// Indexes with no date are gaps; they add no row and leave skipStart as it was.
				if (!Dates.Contains(i))
				{
					continue;
				}
				text = "";
				// A start is written unless the previous index merged into this one.
				if (StartDegrees.Contains(i) && !skipStart)
				{
					// A year change writes a caption on the current row, then moves to a fresh row
					// for the dates below it.
					if (currentDate.Year != ((DallaRa.DtType)Dates[i]).Year)
					{
						// Only a section that already has rows is closed; right after the headers,
						// row equals sectionStart and nothing is drawn.
						if (row > sectionStart)
						{
							AddVerticalSeparators(ref ChartGrid, sectionStart, row, lastColumn);
						}
						text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0] + " " + ((DallaRa.DtType)Dates[i]).Year + " " + GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[1];
						textBlock = new TextBlock();
						Grid.SetRow(textBlock, row);
						Grid.SetColumn(textBlock, 0);
						Grid.SetColumnSpan(textBlock, 4);
						textBlock.VerticalAlignment = VerticalAlignment.Center;
						textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
						textBlock.HorizontalAlignment = HorizontalAlignment.Left;
						run = new Run();
						run.FontFamily = fontSettings.TextFamily25;
						run.Text = "(";
						run.FontSize = numberFontSize;
						run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
						textBlock.Inlines.Add(run);
						run = new Run();
						run.FontFamily = fontSettings.TextFamily23;
						run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0];
						run.FontSize = fontSettings.TextSize23;
						run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
						textBlock.Inlines.Add(run);
						run = new Run();
						run.FontFamily = fontSettings.TextFamily25;
						run.Text = " " + ((DallaRa.DtType)Dates[i]).Year + " ";
						run.FontSize = numberFontSize;
						run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
						textBlock.Inlines.Add(run);
						run = new Run();
						run.FontFamily = fontSettings.TextFamily23;
						run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[1];
						run.FontSize = fontSettings.TextSize23;
						run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
						textBlock.Inlines.Add(run);
						run = new Run();
						run.FontFamily = fontSettings.TextFamily25;
						run.Text = ")";
						run.FontSize = numberFontSize;
						run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
						textBlock.Inlines.Add(run);
						ChartGrid.Children.Add(textBlock);
						ChartGrid.RowDefinitions.Add(new RowDefinition());
						row++;
						AddHorizontalSeparatorsFrom(ref ChartGrid, row, lastColumn + 1, row + 1);
						sectionStart = row;
						ExportText.Append("\r\n" + text + "\r\n\r\n");
					}
					// currentDate is updated here, so the end branch below sees the same year and
					// adds no second caption for this index.
					currentDate = (DallaRa.DtType)Dates[i];
					text = string.Format("{0:D2}", currentDate.Day) + " " + MonthNames2[currentDate.Month - 1];
					textBlock = new TextBlock();
					Grid.SetRow(textBlock, row);
					Grid.SetColumn(textBlock, 0);
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
					textBlock.HorizontalAlignment = HorizontalAlignment.Center;
					run = new Run();
					run.FontFamily = fontSettings.TextFamily25;
					run.Text = string.Format("{0:D2}", currentDate.Day) + " ";
					run.FontSize = numberFontSize;
					run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					textBlock.Inlines.Add(run);
					run = new Run();
					run.FontFamily = fontSettings.TextFamily23;
					run.Text = MonthNames2[currentDate.Month - 1];
					run.FontSize = fontSettings.TextSize23;
					run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					textBlock.Inlines.Add(run);
					ChartGrid.Children.Add(textBlock);
					ExportText.Append(text + "\t");
					// The sign name goes only into the export; the grid shows just the date and
					// the degree.
					text = SignNames2[Convert.ToInt32(SignIndexes[i])];
					ExportText.Append(text + "\t");
					degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(StartDegrees[i]), out text);
					textBlock = new TextBlock();
					textBlock.FontSize = numberFontSize;
					textBlock.FontFamily = fontSettings.TextFamily25;
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					Grid.SetRow(textBlock, row);
					Grid.SetColumn(textBlock, 1);
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
					textBlock.HorizontalAlignment = HorizontalAlignment.Left;
					textBlock.Text = text;
					ChartGrid.Children.Add(textBlock);
					// Degree text keeps its ':' on screen, but in the export it is replaced with
					// TimeSeparator.
					ExportText.Append(text.Replace(":", TimeSeparator) + "\t");
				}
				// The merge flag is used up once a start has been skipped or written.
				skipStart = false;
				// An index with no end, or with an end degree of exactly 0, adds no end cells and
				// does not advance row.
				if (!EndDegrees.Contains(i) || !(Math.Abs(Convert.ToDouble(EndDegrees[i])) > 0.0))
				{
					continue;
				}
				// This is reached with a new year only when no start was written for this index,
				// for example after a merge, when currentDate still holds the previous index's
				// date. Here the row is advanced before the caption, so the caption does not
				// overwrite cells already placed on the current row.
				if (currentDate.Year != ((DallaRa.DtType)Dates[i]).Year)
				{
					if (row > sectionStart)
					{
						AddVerticalSeparators(ref ChartGrid, sectionStart, row, lastColumn);
					}
					ChartGrid.RowDefinitions.Add(new RowDefinition());
					row++;
					AddHorizontalSeparatorsFrom(ref ChartGrid, row, lastColumn + 1, row + 1);
					text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0] + " " + ((DallaRa.DtType)Dates[i]).Year + " " + GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[1];
					textBlock = new TextBlock();
					Grid.SetRow(textBlock, row);
					Grid.SetColumn(textBlock, 0);
					Grid.SetColumnSpan(textBlock, 4);
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
					textBlock.HorizontalAlignment = HorizontalAlignment.Left;
					run = new Run();
					run.FontFamily = fontSettings.TextFamily25;
					run.Text = "(";
					run.FontSize = numberFontSize;
					run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					textBlock.Inlines.Add(run);
					run = new Run();
					run.FontFamily = fontSettings.TextFamily23;
					run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0];
					run.FontSize = fontSettings.TextSize23;
					run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					textBlock.Inlines.Add(run);
					run = new Run();
					run.FontFamily = fontSettings.TextFamily25;
					run.Text = " " + ((DallaRa.DtType)Dates[i]).Year + " ";
					run.FontSize = numberFontSize;
					run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					textBlock.Inlines.Add(run);
					run = new Run();
					run.FontFamily = fontSettings.TextFamily23;
					run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[1];
					run.FontSize = fontSettings.TextSize23;
					run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					textBlock.Inlines.Add(run);
					run = new Run();
					run.FontFamily = fontSettings.TextFamily25;
					run.Text = ")";
					run.FontSize = numberFontSize;
					run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					textBlock.Inlines.Add(run);
					ChartGrid.Children.Add(textBlock);
					ChartGrid.RowDefinitions.Add(new RowDefinition());
					row++;
					AddHorizontalSeparatorsFrom(ref ChartGrid, row, lastColumn + 1, row + 1);
					sectionStart = row;
					// The three tabs move the end fields into the second half of the export line,
					// because this line has no start fields.
					ExportText.Append("\r\n" + text + "\r\n\r\n\t\t\t");
				}
				// Assumes Dates also has an entry at i + 1 whenever StartDegrees does.
				if (StartDegrees.Contains(i + 1))
				{
					degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(StartDegrees[i + 1]), out text);
					string[] nextParts = new string[5]
					{
						string.Format("{0:D2}", ((DallaRa.DtType)Dates[i + 1]).Day),
						" ",
						MonthNames2[((DallaRa.DtType)Dates[i + 1]).Month - 1],
						" ",
						text
					};
					string nextText = string.Concat(nextParts);
					// Both sides are compared as formatted "day month degree" strings, so two
					// values that differ below the formatter's precision still count as equal.
					degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(EndDegrees[i]), out text);
					currentDate = (DallaRa.DtType)Dates[i];
					string[] currentParts = new string[5]
					{
						string.Format("{0:D2}", currentDate.Day),
						" ",
						MonthNames2[currentDate.Month - 1],
						" ",
						text
					};
					text = string.Concat(currentParts);
					// Example: period i ends on 05 of a month at the same formatted degree at
					// which period i + 1 starts on that day. Its end and the next start are both
					// dropped, and the next iteration writes its end on this row, so one row spans
					// both periods.
					if (text == nextText)
					{
						skipStart = true;
						continue;
					}
					skipStart = false;
				}
				// End cells go in columns 2 and 3 of the current row. This may be the row of this
				// index's own start, or the row of an earlier start when periods were merged.
				currentDate = (DallaRa.DtType)Dates[i];
				text = string.Format("{0:D2}", currentDate.Day) + " " + MonthNames2[currentDate.Month - 1];
				textBlock = new TextBlock();
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 2);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				run = new Run();
				run.FontFamily = fontSettings.TextFamily25;
				run.Text = string.Format("{0:D2}", currentDate.Day) + " ";
				run.FontSize = numberFontSize;
				run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				textBlock.Inlines.Add(run);
				run = new Run();
				run.FontFamily = fontSettings.TextFamily23;
				run.Text = MonthNames2[currentDate.Month - 1];
				run.FontSize = fontSettings.TextSize23;
				run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				textBlock.Inlines.Add(run);
				ChartGrid.Children.Add(textBlock);
				ExportText.Append(text + "\t");
				// End rows use EndSignIndexes, which can name a different sign from SignIndexes
				// for the start.
				text = SignNames2[Convert.ToInt32(EndSignIndexes[i])];
				ExportText.Append(text + "\t");
				degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(EndDegrees[i]), out text);
				textBlock = new TextBlock();
				textBlock.FontSize = numberFontSize;
				textBlock.FontFamily = fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 3);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0.0, marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.Text = text;
				ChartGrid.Children.Add(textBlock);
				// The trailing tab before the line break keeps each complete export line at the
				// same field count as the header.
				ExportText.Append(text.Replace(":", TimeSeparator) + "\t\r\n");
				// A row is finished only after an end is written, so each completed period, or
				// chain of merged periods, takes exactly one grid row.
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				row++;
				AddHorizontalSeparatorsFrom(ref ChartGrid, row, lastColumn + 1, row + 1);
			}
			// Closes the last year section, which no year change has closed. The final call covers
			// column 1 from row 0 through row + 1.
			AddVerticalSeparators(ref ChartGrid, sectionStart, row + 1, lastColumn);
			AddVerticalSeparatorsAtColumns(ref ChartGrid, 0, new int[1]
			{
				1
			}, row + 1);
		}
	}
}

/*
 * Lays out a month-long panchang table as WPF TextBlocks in ChartGrid and writes the same content,
 * cell for cell, as tab-separated text into ExportText. BuildHoroscopeGrid rebuilds everything
 * from scratch: a 27-column grid, a location header in row 0, two group headings in row 1,
 * localized column titles in row 2, then one grid row per data row up to RowCount, and finally the
 * border and separator decorations. Cell values come from per-column lookup tables probed with the
 * data row index. Those tables, RowCount and the label arrays must therefore be filled before the
 * call. HeaderLabels, irowno and ExportText are left set after it returns.
 */
using DallaRa;
using System;
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;

namespace Horoscope
{
	public sealed partial class LeoPlanetDegree : UserControl, IComponentConnector
	{
		/// <summary>
		/// Rebuilds ChartGrid and ExportText together. Every visible cell is followed by an append
		/// of the same text to ExportText, so the export keeps the grid's column order. Grid rows
		/// are counted in row, which ends as the index of the last data row, 2 + RowCount.
		/// </summary>
		private void BuildHoroscopeGrid()
		{
			// A fresh builder discards the text of any previous build, so ExportText only
			// describes the grid being built now.
			this.ExportText = new StringBuilder();
			// Children, rows and columns are all cleared because every call adds its own
			// definitions. Without this, a second call would append 27 more columns and stack new
			// cells over the old ones.
			this.ChartGrid.Children.Clear();
			this.ChartGrid.RowDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Clear();
			// Twenty-seven equal columns with the default star width, indices 0 to 26. There is
			// one per column title in row 2, and every ColumnSpan of 27 below relies on this
			// count.
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			TextBlock textBlock;
			// row tracks the index of the last added RowDefinition. It starts at -1 and is
			// incremented right after each add, so the header row becomes 0.
			int row = -1;
			ChartGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			string headerText = "";
			// Builds headerText, the export form of the date part of the header; the screen
			// version is assembled from separate runs below. The initial capacity of 6 is only a
			// starting size, and the builder grows as needed.
			StringBuilder stringBuilder = new StringBuilder(6);
			stringBuilder.Append("01 ");
			// The month name is picked from the expanded DBMonthNm list by Month - 1, so a
			// BirthDate in March (Month 3) reads entry 2. The day is always written as 01.
			stringBuilder.Append(GlobalState.ExpandTemplateSegments(this.resources.GetString("DBMonthNm"), ref this.resources)[this.BirthDate.Month - 1]);
			stringBuilder.Append(this.DateSeparator);
			stringBuilder.Append("   ");
			stringBuilder.Append(this.BirthDate.Year);
			stringBuilder.Append(this.DateSeparator);
			stringBuilder.Append("  ");
			headerText = stringBuilder.ToString();
			// irowno is the font size for the number runs: TextSize21 itself when SignIndex is 0
			// or 11, otherwise 3 units smaller, e.g. 18 when TextSize21 is 21. The cast to int
			// drops any fraction.
			this.irowno = ((this.SignIndex == 0 || this.SignIndex == 11) ? ((int)this.fontSettings.TextSize21) : ((int)(this.fontSettings.TextSize21 - 3.0)));
			textBlock = new TextBlock();
			textBlock.FontWeight = FontWeights.Bold;
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, 0);
			Grid.SetColumnSpan(textBlock, 27);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			// The header is a single TextBlock made of runs that alternate between two styles, all
			// in ThemeColor05. Figures and punctuation use TextFamily25 at irowno; localized words
			// use TextFamily21 at TextSize21.
			Run run = new Run();
			run.FontFamily = this.fontSettings.TextFamily25;
			run.Text = "01 ";
			run.FontSize = (double)this.irowno;
			run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
			textBlock.Inlines.Add(run);
			run = new Run();
			run.FontFamily = this.fontSettings.TextFamily21;
			// The same DBMonthNm expansion is repeated for the screen run and reads the same Month
			// - 1 entry as headerText.
			run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DBMonthNm"), ref this.resources)[this.BirthDate.Month - 1];
			run.FontSize = this.fontSettings.TextSize21;
			run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
			textBlock.Inlines.Add(run);
			run = new Run();
			run.FontFamily = this.fontSettings.TextFamily25;
			// On screen the month and year are each followed by a literal comma, while headerText
			// puts DateSeparator in the same places for the export.
			run.Text = ",   " + this.BirthDate.Year + ",  ";
			run.FontSize = (double)this.irowno;
			run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
			textBlock.Inlines.Add(run);
			run = new Run();
			run.FontFamily = this.fontSettings.TextFamily21;
			// Entries 7, 8 and 9 of the expanded lBirthDetails list label the latitude, longitude
			// and zone values that follow them, both here and in the export line.
			run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[7];
			run.FontSize = this.fontSettings.TextSize21;
			run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
			textBlock.Inlines.Add(run);
			run = new Run();
			run.FontFamily = this.fontSettings.TextFamily25;
			// Each coordinate is shown as its label, then " : ", then the short form from
			// LatLongToStrShort, then a direction word.
			run.Text = " : " + GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " ";
			run.FontSize = (double)this.irowno;
			run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
			textBlock.Inlines.Add(run);
			run = new Run();
			run.FontFamily = this.fontSettings.TextFamily21;
			// The direction word is found by converting the coordinate's Direction through
			// DirectionLbl and using the result, cast to int, as an index into the DirectionLabels
			// list.
			run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + " ";
			run.FontSize = this.fontSettings.TextSize21;
			run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
			textBlock.Inlines.Add(run);
			run = new Run();
			run.FontFamily = this.fontSettings.TextFamily21;
			run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[8];
			run.FontSize = this.fontSettings.TextSize21;
			run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
			textBlock.Inlines.Add(run);
			run = new Run();
			run.FontFamily = this.fontSettings.TextFamily25;
			run.Text = " : " + GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " ";
			run.FontSize = (double)this.irowno;
			run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
			textBlock.Inlines.Add(run);
			run = new Run();
			run.FontFamily = this.fontSettings.TextFamily21;
			run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] + " ";
			run.FontSize = this.fontSettings.TextSize21;
			run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
			textBlock.Inlines.Add(run);
			run = new Run();
			run.FontFamily = this.fontSettings.TextFamily21;
			run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[9];
			run.FontSize = this.fontSettings.TextSize21;
			run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
			textBlock.Inlines.Add(run);
			run = new Run();
			run.FontFamily = this.fontSettings.TextFamily25;
			run.Text = " : " + GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " ";
			run.FontSize = (double)this.irowno;
			run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
			textBlock.Inlines.Add(run);
			run = new Run();
			run.FontFamily = this.fontSettings.TextFamily21;
			run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)];
			run.FontSize = this.fontSettings.TextSize21;
			run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
			textBlock.Inlines.Add(run);
			// The whole header sits in row 0, starting at column 0, spanning all 27 columns and
			// centered.
			this.ChartGrid.Children.Add(textBlock);
			// In the export header, the " : " seen on screen becomes a space, TimeSeparator and a
			// space. Every ":" inside the coordinate strings is also replaced with TimeSeparator,
			// so the export uses one separator throughout. The line ends with CRLF.
			this.ExportText.Append(string.Concat(new string[]
			{
				headerText,
				" ",
				GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[7],
				" ",
				this.TimeSeparator,
				" ",
				GlobalFunction.ActiveSet.Latitude.LatLongToStrShort().Replace(":", this.TimeSeparator),
				" ",
				GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)],
				" ",
				GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[8],
				" ",
				this.TimeSeparator,
				" ",
				GlobalFunction.ActiveSet.Longitude.LatLongToStrShort().Replace(":", this.TimeSeparator),
				" ",
				GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)],
				" ",
				GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[9],
				" ",
				this.TimeSeparator,
				" ",
				GlobalFunction.ActiveSet.Zone.LatLongToStrShort().Replace(":", this.TimeSeparator),
				" ",
				GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)],
				"\r\n"
			}));
			// Row 1 holds only the two group headings above columns 18 to 23.
			this.ChartGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			// Entries 0 to 26 are the titles of grid columns 0 to 26, and entries 27 and 28 are
			// the two group headings. Entries 18 to 20 and 21 to 23 are read from the same three
			// keys, so both groups carry identical titles and differ only by their heading. Keys
			// such as Ending are read several times because each column needs its own slot.
			string[] labels = new string[29];
			labels[0] = GlobalState.ExpandTemplateSegments(this.resources.GetString("PrnAstroGraph"), ref this.resources)[0];
			labels[1] = GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchangSunRise"), ref this.resources)[1];
			labels[2] = GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchangSunRise"), ref this.resources)[2];
			labels[3] = GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchangSunRise"), ref this.resources)[3];
			labels[4] = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchRpt3OptNm"), ref this.resources)[8];
			labels[5] = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchRpt3OptNm"), ref this.resources)[3];
			labels[6] = GlobalState.ExpandTemplateSegments(this.resources.GetString("lGhatak"), ref this.resources)[1];
			labels[7] = GlobalState.ExpandTemplateSegments(this.resources.GetString("Ending"), ref this.resources)[0];
			labels[8] = GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchangNakshatra"), ref this.resources)[3];
			labels[9] = GlobalState.ExpandTemplateSegments(this.resources.GetString("Ending"), ref this.resources)[0];
			labels[10] = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchRpt3OptNm"), ref this.resources)[5];
			labels[11] = GlobalState.ExpandTemplateSegments(this.resources.GetString("Ending"), ref this.resources)[0];
			labels[12] = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchRpt3OptNm"), ref this.resources)[6];
			labels[13] = GlobalState.ExpandTemplateSegments(this.resources.GetString("Ending"), ref this.resources)[0];
			labels[14] = GlobalState.ExpandTemplateSegments(this.resources.GetString("TevaCommonStr"), ref this.resources)[7];
			labels[15] = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchRpt3OptNm"), ref this.resources)[9];
			labels[16] = GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchangMoonRise"), ref this.resources)[2];
			labels[17] = GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchangMoonRise"), ref this.resources)[3];
			labels[18] = GlobalState.ExpandTemplateSegments(this.resources.GetString("Samvat"), ref this.resources)[0];
			labels[19] = GlobalState.ExpandTemplateSegments(this.resources.GetString("Saka"), ref this.resources)[0];
			labels[20] = GlobalState.ExpandTemplateSegments(this.resources.GetString("Mah"), ref this.resources)[0];
			labels[21] = GlobalState.ExpandTemplateSegments(this.resources.GetString("Samvat"), ref this.resources)[0];
			labels[22] = GlobalState.ExpandTemplateSegments(this.resources.GetString("Saka"), ref this.resources)[0];
			labels[23] = GlobalState.ExpandTemplateSegments(this.resources.GetString("Mah"), ref this.resources)[0];
			labels[24] = GlobalState.ExpandTemplateSegments(this.resources.GetString("PrnPanchRahuRpt"), ref this.resources)[2];
			labels[25] = GlobalState.ExpandTemplateSegments(this.resources.GetString("PrnPanchRahuRpt"), ref this.resources)[3];
			labels[26] = GlobalState.ExpandTemplateSegments(this.resources.GetString("PrnPanchRahuRpt"), ref this.resources)[4];
			labels[27] = GlobalState.ExpandTemplateSegments(this.resources.GetString("AstroCalendarTypeNm"), ref this.resources)[7];
			labels[28] = GlobalState.ExpandTemplateSegments(this.resources.GetString("AstroCalendarTypeNm"), ref this.resources)[6];
			// Stored on the instance, so the headings and the title loop below read from
			// HeaderLabels rather than the local array.
			this.HeaderLabels = labels;
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.FontWeight = FontWeights.Bold;
			// Headings and titles use TextSize22 and TextFamily22 in bold with ThemeColor03, which
			// sets them apart from the ThemeColor10 used for data cells.
			textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
			Grid.SetRow(textBlock, row);
			// The first heading spans columns 18, 19 and 20.
			Grid.SetColumn(textBlock, 18);
			Grid.SetColumnSpan(textBlock, 3);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = "----" + this.HeaderLabels[27] + "----";
			this.ChartGrid.Children.Add(textBlock);
			// Eighteen tabs leave fields 0 to 17 empty, so the first heading lands in field 18 of
			// the tab-separated export.
			this.ExportText.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t----" + this.HeaderLabels[27] + "----\t\t");
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.FontWeight = FontWeights.Bold;
			textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
			Grid.SetRow(textBlock, row);
			// The second heading spans columns 21, 22 and 23.
			Grid.SetColumn(textBlock, 21);
			Grid.SetColumnSpan(textBlock, 3);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = "----" + this.HeaderLabels[28] + "----";
			this.ChartGrid.Children.Add(textBlock);
			// This CRLF ends the headings line, so the title line starts on a line of its own.
			this.ExportText.Append("----" + this.HeaderLabels[28] + "----\r\n");
			this.ChartGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			// cellText is reused from here on, first to collect the title line and then for each
			// data cell.
			string cellText = "";
			int i = 0;
			// Runs for i = 0 to 26 (Length 29 minus the 2 group headings) and puts title i in
			// column i.
			while (i < this.HeaderLabels.Length - 2)
			{
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize22;
				textBlock.FontFamily = this.fontSettings.TextFamily22;
				textBlock.FontWeight = FontWeights.Bold;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, i);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.HeaderLabels[i];
				this.ChartGrid.Children.Add(textBlock);
				// Each title is followed by a tab, and the joined line is appended once after the
				// loop. No CRLF follows, because each data row writes its own CRLF first.
				cellText = cellText + this.HeaderLabels[i] + "\t";
				i++;
			}
			this.ExportText.Append(cellText);
			// A GridSplitter one unit high, aligned to the bottom of row 2 and spanning all
			// columns, draws the rule under the titles.
			GridSplitter gridSplitter = new GridSplitter();
			gridSplitter.Height = 1.0;
			gridSplitter.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor31);
			gridSplitter.HorizontalAlignment = HorizontalAlignment.Stretch;
			gridSplitter.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(gridSplitter, row);
			Grid.SetColumn(gridSplitter, 0);
			Grid.SetColumnSpan(gridSplitter, 27);
			this.ChartGrid.Children.Add(gridSplitter);
			// Same size rule as the header, now based on TextSize23: full size when SignIndex is 0
			// or 11, otherwise 3 less.
			this.irowno = ((this.SignIndex == 0 || this.SignIndex == 11) ? ((int)this.fontSettings.TextSize23) : ((int)(this.fontSettings.TextSize23 - 3.0)));
			cellText = "";
			// lastDate holds the last date accepted by the column-1 block and is used to blank the
			// date and the column-1 name on later rows with the same date. It starts at 0, so a
			// first row whose date converts to 0 shows no date.
			int lastDate = 0;
			// One grid row per data row: rowIndex 0 lands in grid row 3, and rowIndex n in row n +
			// 3. Each column block follows the same pattern. It probes a lookup table with
			// Contains(rowIndex), computes the text or leaves it empty, places a TextBlock, and
			// appends the text plus a tab to ExportText.
			for (int rowIndex = 0; rowIndex < this.RowCount; rowIndex++)
			{
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				row++;
				// The CRLF is written at the start of each data row, which also ends the title
				// line. As a result the last row has no trailing CRLF, and every row ends with a
				// tab.
				this.ExportText.Append("\r\n");
				// Column 0 shows the date only when it differs from lastDate. lastDate itself is
				// updated in the column-1 block, so this comparison uses the value left by an
				// earlier row.
				if (this.DateStrings.Contains(rowIndex))
				{
					if (lastDate != Convert.ToInt32(this.DateStrings[rowIndex]))
					{
						cellText = this.DateStrings[rowIndex].ToString();
					}
					else
					{
						cellText = "";
					}
				}
				else
				{
					cellText = "";
				}
				// Number cells share one style: irowno size, TextFamily25 and ThemeColor10,
				// centered, with marginLeft and marginRight as horizontal padding.
				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.irowno;
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 0);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				// The column-0 text goes to the export exactly as shown, with no separator swap.
				this.ExportText.Append(cellText + "\t");
				// Column 1 reads DateStrings[rowIndex] without probing DateStrings, so every row
				// present in SignIndexes is expected to have a date too. When the date is new, it
				// becomes lastDate and the name is taken from SignNames2 by the stored index.
				// Example: if rows 0 and 1 both have date 5, row 0 shows 5 and its name and sets
				// lastDate to 5, while row 1 shows neither. If SignIndexes has no entry for row 0,
				// lastDate stays 0 and row 1 repeats the date.
				if (this.SignIndexes.Contains(rowIndex))
				{
					if (lastDate != Convert.ToInt32(this.DateStrings[rowIndex]))
					{
						lastDate = Convert.ToInt32(this.DateStrings[rowIndex]);
						cellText = this.SignNames2[Convert.ToInt32(this.SignIndexes[rowIndex])];
					}
					else
					{
						cellText = "";
					}
				}
				else
				{
					cellText = "";
				}
				// Name cells use TextSize23 and TextFamily23 directly instead of irowno, so the
				// SignIndex size reduction applies only to number cells.
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 1);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				this.ExportText.Append(cellText + "\t");
				// A default TmType is enough here, since it is used only for its time-formatting
				// methods on values read from the tables.
				TmType tmType = default(TmType);
				if (this.firstTimeTable.Contains(rowIndex))
				{
					// Column 2 formats the firstTimeTable value with TimeStrFull when
					// OptCalculationMode is set, and with TimeStr otherwise. Column 3 does the
					// same for secondTimeTable.
					cellText = (GlobalFunction.OptCalculationMode ? tmType.TimeStrFull(Convert.ToDouble(this.firstTimeTable[rowIndex])) : tmType.TimeStr(Convert.ToDouble(this.firstTimeTable[rowIndex])));
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.irowno;
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 2);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				// Times keep ":" on screen but use TimeSeparator in the export. An empty cell
				// passes through unchanged.
				ExportText.Append(cellText.Replace(":", this.TimeSeparator) + "\t");
				if (this.secondTimeTable.Contains(rowIndex))
				{
					cellText = (GlobalFunction.OptCalculationMode ? tmType.TimeStrFull(Convert.ToDouble(this.secondTimeTable[rowIndex])) : tmType.TimeStr(Convert.ToDouble(this.secondTimeTable[rowIndex])));
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.irowno;
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 3);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				ExportText.Append(cellText.Replace(":", this.TimeSeparator) + "\t");
				// Column 4 passes the sunriseReportTable value through FormatDegreeMinuteSecond,
				// which returns its text in cellText through the out parameter. This column has no
				// zero test, so a zero value is still formatted.
				if (this.sunriseReportTable.Contains(rowIndex))
				{
					this.degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(this.sunriseReportTable[rowIndex]), out cellText);
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.irowno;
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 4);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				ExportText.Append(cellText.Replace(":", this.TimeSeparator) + "\t");
				// agnivaasaDurations controls columns 5, 6 and 7. A row missing from it leaves all
				// three blank, even when subLordIndices or DegreeValues hold a value. Column 5
				// takes its name from YogaNames2 by the index in subLordIndices.
				if (this.agnivaasaDurations.Contains(rowIndex))
				{
					if (this.subLordIndices.Contains(rowIndex))
					{
						cellText = this.YogaNames2[Convert.ToInt32(this.subLordIndices[rowIndex])];
					}
					else
					{
						cellText = "";
					}
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 5);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				this.ExportText.Append(cellText + "\t");
				if (this.agnivaasaDurations.Contains(rowIndex))
				{
					// Column 6 prints the DegreeValues entry as it is, through ToString, with no
					// degree formatting.
					cellText = (this.DegreeValues.Contains(rowIndex) ? this.DegreeValues[rowIndex].ToString() : "");
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.irowno;
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 6);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				this.ExportText.Append(cellText + "\t");
				if (this.agnivaasaDurations.Contains(rowIndex))
				{
					// Column 7 is the only place where a zero reading shows "---" instead of a
					// blank. Math.Abs makes negative values count as present, so they get
					// formatted.
					if (Math.Abs(Convert.ToDouble(this.agnivaasaDurations[rowIndex])) > 0.0)
					{
						this.degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(this.agnivaasaDurations[rowIndex]), out cellText);
					}
					else
					{
						cellText = "---";
					}
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.irowno;
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 7);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				ExportText.Append(cellText.Replace(":", this.TimeSeparator) + "\t");
				// Columns 8 and 9 both need Degrees2 to hold a nonzero value for the row; a zero
				// or missing value blanks both. Column 8 takes a name from NakshatraNames2 by the
				// index in SignIndexes2, and column 9 formats the Degrees2 value itself.
				if (this.Degrees2.Contains(rowIndex))
				{
					if (Math.Abs(Convert.ToDouble(this.Degrees2[rowIndex])) > 0.0)
					{
						if (this.SignIndexes2.Contains(rowIndex))
						{
							cellText = this.NakshatraNames2[Convert.ToInt32(this.SignIndexes2[rowIndex])];
						}
						else
						{
							cellText = "";
						}
					}
					else
					{
						cellText = "";
					}
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 8);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				this.ExportText.Append(cellText + "\t");
				if (this.Degrees2.Contains(rowIndex))
				{
					if (Math.Abs(Convert.ToDouble(this.Degrees2[rowIndex])) > 0.0)
					{
						this.degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(this.Degrees2[rowIndex]), out cellText);
					}
					else
					{
						cellText = "";
					}
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.irowno;
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 9);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				ExportText.Append(cellText.Replace(":", this.TimeSeparator) + "\t");
				// Columns 10 and 11 follow the same rule with EndDegrees. A nonzero value gives a
				// MoonHoraLabel name chosen by lldblMoonHoraIndex, plus the formatted EndDegrees
				// value.
				if (this.EndDegrees.Contains(rowIndex))
				{
					if (Math.Abs(Convert.ToDouble(this.EndDegrees[rowIndex])) > 0.0)
					{
						if (this.lldblMoonHoraIndex.Contains(rowIndex))
						{
							cellText = this.MoonHoraLabel[Convert.ToInt32(this.lldblMoonHoraIndex[rowIndex])];
						}
						else
						{
							cellText = "";
						}
					}
					else
					{
						cellText = "";
					}
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 10);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				this.ExportText.Append(cellText + "\t");
				if (this.EndDegrees.Contains(rowIndex))
				{
					if (Math.Abs(Convert.ToDouble(this.EndDegrees[rowIndex])) > 0.0)
					{
						this.degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(this.EndDegrees[rowIndex]), out cellText);
					}
					else
					{
						cellText = "";
					}
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.irowno;
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 11);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				ExportText.Append(cellText.Replace(":", this.TimeSeparator) + "\t");
				// Columns 12 and 13 need Longitudes2 to be present but, unlike the pairs around
				// them, not to be nonzero, so a zero longitude is still formatted. The name comes
				// from SunHoraLabel by the index in NakshatraIndexes.
				if (this.Longitudes2.Contains(rowIndex))
				{
					if (this.NakshatraIndexes.Contains(rowIndex))
					{
						cellText = this.SunHoraLabel[Convert.ToInt32(this.NakshatraIndexes[rowIndex])];
					}
					else
					{
						cellText = "";
					}
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 12);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				this.ExportText.Append(cellText + "\t");
				if (this.Longitudes2.Contains(rowIndex))
				{
					this.degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(this.Longitudes2[rowIndex]), out cellText);
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.irowno;
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 13);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				ExportText.Append(cellText.Replace(":", this.TimeSeparator) + "\t");
				// Columns 14 and 15 use ldblRohinParanaType the way columns 8 and 9 use Degrees2.
				// Only a nonzero value shows a RohinParanaLabel name, indexed by DegreeRows, along
				// with the formatted value.
				if (this.ldblRohinParanaType.Contains(rowIndex))
				{
					if (Math.Abs(Convert.ToDouble(this.ldblRohinParanaType[rowIndex])) > 0.0)
					{
						if (this.DegreeRows.Contains(rowIndex))
						{
							cellText = this.RohinParanaLabel[Convert.ToInt32(this.DegreeRows[rowIndex])];
						}
						else
						{
							cellText = "";
						}
					}
					else
					{
						cellText = "";
					}
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 14);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				this.ExportText.Append(cellText + "\t");
				if (this.ldblRohinParanaType.Contains(rowIndex))
				{
					if (Math.Abs(Convert.ToDouble(this.ldblRohinParanaType[rowIndex])) > 0.0)
					{
						this.degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(this.ldblRohinParanaType[rowIndex]), out cellText);
					}
					else
					{
						cellText = "";
					}
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.irowno;
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 15);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				ExportText.Append(cellText.Replace(":", this.TimeSeparator) + "\t");
				// Columns 16 and 17 print the firstLabelTable and moonDetailTable entries with
				// ToString. Like the time columns, they swap ":" for TimeSeparator in the export
				// only.
				if (this.firstLabelTable.Contains(rowIndex))
				{
					cellText = this.firstLabelTable[rowIndex].ToString();
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.irowno;
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 16);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				ExportText.Append(cellText.Replace(":", this.TimeSeparator) + "\t");
				if (this.moonDetailTable.Contains(rowIndex))
				{
					cellText = this.moonDetailTable[rowIndex].ToString();
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.irowno;
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 17);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				ExportText.Append(cellText.Replace(":", this.TimeSeparator) + "\t");
				// Columns 18 to 23 fill the two heading groups. Here the raw ToString text goes to
				// the export unchanged, with no separator swap.
				if (this.panchangExtraTable3.Contains(rowIndex))
				{
					cellText = this.panchangExtraTable3[rowIndex].ToString();
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.irowno;
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 18);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				ExportText.Append(cellText + "\t");
				if (this.panchangExtraTable4.Contains(rowIndex))
				{
					cellText = this.panchangExtraTable4[rowIndex].ToString();
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.irowno;
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 19);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				ExportText.Append(cellText + "\t");
				// Columns 20 and 23 both map their index, from panchangExtraTable5 and charanTable
				// respectively, through the same KaranaNames list.
				if (this.panchangExtraTable5.Contains(rowIndex))
				{
					cellText = this.KaranaNames[Convert.ToInt32(this.panchangExtraTable5[rowIndex])];
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 20);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				this.ExportText.Append(cellText + "\t");
				if (this.panchangExtraTable1.Contains(rowIndex))
				{
					cellText = this.panchangExtraTable1[rowIndex].ToString();
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.irowno;
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 21);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				this.ExportText.Append(cellText + "\t");
				if (this.panchangExtraTable2.Contains(rowIndex))
				{
					cellText = this.panchangExtraTable2[rowIndex].ToString();
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.irowno;
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 22);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				this.ExportText.Append(cellText + "\t");
				if (this.charanTable.Contains(rowIndex))
				{
					cellText = this.KaranaNames[Convert.ToInt32(this.charanTable[rowIndex])];
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 23);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				this.ExportText.Append(cellText + "\t");
				// Columns 24, 25 and 26 turn stored indices into names from GulikaLabel,
				// elementNames and GhatakyogLabel, so those tables must hold positions that exist
				// in each list.
				if (this.panchangExtraTable6.Contains(rowIndex))
				{
					cellText = this.GulikaLabel[Convert.ToInt32(this.panchangExtraTable6[rowIndex])];
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 24);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				this.ExportText.Append(cellText + "\t");
				if (this.EventNotes.Contains(rowIndex))
				{
					cellText = this.elementNames[Convert.ToInt32(this.EventNotes[rowIndex])];
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 25);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				this.ExportText.Append(cellText + "\t");
				if (this.panchangExtraTable7.Contains(rowIndex))
				{
					cellText = this.GhatakyogLabel[Convert.ToInt32(this.panchangExtraTable7[rowIndex])];
				}
				else
				{
					cellText = "";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 26);
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.Text = cellText;
				this.ChartGrid.Children.Add(textBlock);
				this.ExportText.Append(cellText + "\t");
				// When separators are on, every fifth data row (rowIndex 5, 10, ...) draws a
				// bottom border on the grid row above it, so a line closes each block of five. For
				// example, rowIndex 5 sits in grid row 8, and the border goes under grid row 7,
				// which holds rowIndex 4.
				if (!this.hideSeparators && rowIndex > 0 && rowIndex % 5 == 0)
				{
					Border border = new Border();
					border.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
					border.BorderBrush = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor33);
					border.HorizontalAlignment = HorizontalAlignment.Stretch;
					border.VerticalAlignment = VerticalAlignment.Bottom;
					Grid.SetRow(border, row - 1);
					Grid.SetColumn(border, 0);
					Grid.SetColumnSpan(border, 27);
					this.ChartGrid.Children.Add(border);
				}
			}
			// Vertical lines on the left edge of columns 1 to 26 run from the title row downward.
			// Column 0 gets none, so this loop does not draw the outer left edge.
			if (!this.hideSeparators)
			{
				int column = 1;
				while (column < 27)
				{
					Border border = new Border();
					border.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
					border.BorderBrush = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor33);
					border.HorizontalAlignment = HorizontalAlignment.Left;
					border.VerticalAlignment = VerticalAlignment.Stretch;
					Grid.SetRow(border, 2);
					Grid.SetColumn(border, column);
					// row + 1 asks for more rows than remain below row 2. WPF limits the span to
					// the rows that exist, so each line reaches the last data row.
					Grid.SetRowSpan(border, row + 1);
					this.ChartGrid.Children.Add(border);
					column++;
				}
			}
			// lastColumn is the index of the final column, 26. The calls below pass it, or
			// lastColumn + 1 as the column count 27.
			int lastColumn = 26;
			// The array has 26 entries: 1 everywhere except positions 18, 19, 21 and 22, which are
			// 2. It is passed together with the total row count, row + 1.
			this.AddVerticalSeparatorsByRow(ref this.ChartGrid, new int[]
			{
				1,
				1,
				1,
				1,
				1,
				1,
				1,
				1,
				1,
				1,
				1,
				1,
				1,
				1,
				1,
				1,
				1,
				1,
				2,
				2,
				1,
				2,
				2,
				1,
				1,
				1
			}, row + 1, lastColumn);
			// color is a one-element array holding 0, passed together with the column count 27.
			int[] color = new int[1];
			this.AddHorizontalSeparators(ref this.ChartGrid, color, lastColumn + 1, 1);
			int[] font = new int[]
			{
				1
			};
			// The arguments 18 and 6 match the first column and the combined width of the two
			// three-column groups headed in row 1, which cover columns 18 to 23.
			this.AddRoundedSeparators(ref this.ChartGrid, font, 18, 6, 1);
			// Starts at grid row 3, the first data row, and passes row, the index of the last data
			// row, together with the column count 27.
			this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 3, lastColumn + 1, row);
		}
	}
}

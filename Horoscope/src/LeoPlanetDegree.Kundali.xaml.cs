/*
 * Rebuilds ChartGrid from scratch as a six-column table and, in step, writes the same content to
 * ExportText as tab-separated text. Two bold centered rows show the birth month and year with
 * latitude, then longitude and zone; a bold header row follows at grid row 2, with one row per
 * entry from row 3 on. Each entry row takes its six cells from lookups keyed by the entry index
 * (DateStrings, SignIndexes, charanTable, subLordIndices, DegreeValues, agnivaasaDurations), and a
 * missing key leaves the cell blank. Column dividers and grouping lines come last, once rowIndex
 * holds the final row. ExportText and TextFontSize are overwritten on each call, so they reflect
 * only the latest render.
 */
using System;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
	public sealed partial class LeoPlanetDegree
	{
		/// <summary>
		/// Every grid child, row and column is added here in one pass. The text builder is filled
		/// in the same order, so the export always matches what the grid shows.
		/// </summary>
		private void RenderChart()
		{
			// A fresh builder is created on each render, so repeated calls do not append to an
			// earlier export.
			ExportText = new StringBuilder();
			// Children and definitions are all cleared so that re-rendering does not stack new
			// rows and cells on top of old ones or leave stale column definitions.
			ChartGrid.Children.Clear();
			ChartGrid.RowDefinitions.Clear();
			ChartGrid.ColumnDefinitions.Clear();

			// There is one column per header label. All later Grid.SetColumn and SetColumnSpan
			// calls assume exactly six columns.
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

			// rowIndex starts at -1 and is incremented after each RowDefinition is added, so it always
			// indexes the row just added. After the loop it equals RowCount + 2.
			Int32 rowIndex = -1;

			ChartGrid.RowDefinitions.Add(new RowDefinition());
			rowIndex++;

			// TextFontSize is the size for runs using TextFamily25. It stays at the full TextSize21 only
			// when SignIndex is 0 or 11 and is 3 points smaller otherwise. The localized runs keep
			// TextSize21 either way.
			if (SignIndex == 0 || SignIndex == 11)
			{
				// The cast to Int32 truncates: a TextSize21 of 14.5 gives 14, or 11 in the else
				// branch (11.5 truncated).
				TextFontSize = (Int32)fontSettings.TextSize21;
			}
			else
			{
				TextFontSize = (Int32)(fontSettings.TextSize21 - 3.0);
			}

			// Row 0 is built as one TextBlock of alternating runs. Literal and numeric parts use
			// TextFamily25 at TextFontSize, and resource labels use TextFamily21 at TextSize21.
			TextBlock txt = new TextBlock {
				FontWeight = FontWeights.Bold
			};
			Grid.SetRow(txt, rowIndex);
			Grid.SetColumn(txt, 0);
			Grid.SetColumnSpan(txt, 6);
			txt.HorizontalAlignment = HorizontalAlignment.Center;
			Run run = new Run { FontFamily = fontSettings.TextFamily25, Text = "01 ", FontSize = TextFontSize, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05) };
			txt.Inlines.Add(run);
			// Month 1 to 12 maps to index 0 to 11 of the expanded month-name list, so January
			// reads element 0.
			run = new Run { FontFamily = fontSettings.TextFamily21, Text = GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1], FontSize = fontSettings.TextSize21, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05) };
			txt.Inlines.Add(run);
			run = new Run { FontFamily = fontSettings.TextFamily25, Text = ",   " + BirthDate.Year + ",  ", FontSize = TextFontSize, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05) };
			txt.Inlines.Add(run);
			run = new Run { FontFamily = fontSettings.TextFamily21, Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7], FontSize = fontSettings.TextSize21, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05) };
			txt.Inlines.Add(run);
			run = new Run {FontFamily = fontSettings.TextFamily25, Text = " : " + GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " ", FontSize = TextFontSize, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05)};
			txt.Inlines.Add(run);
			// The enum returned by DirectionLbl for the latitude's direction is cast to pick the
			// label from the expanded direction list.
			run = new Run { FontFamily = fontSettings.TextFamily21, Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(Int32)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + " ", FontSize = fontSettings.TextSize21, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05) };
			txt.Inlines.Add(run);

			ChartGrid.Children.Add(txt);
			// The export line repeats row 0 but puts DateSeparator in place of the commas and
			// TimeSeparator around the label. It also replaces each ":" in the coordinate, so the
			// separator settings apply only to the text copy.
			ExportText.Append("01 " + GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1] + DateSeparator + "   " + BirthDate.Year + DateSeparator + "  " + " " + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7] + " " + TimeSeparator + " " + GlobalFunction.ActiveSet.Latitude.LatLongToStrShort().Replace(":", TimeSeparator) + " "  + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(Int32)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + "\r\n");
			ChartGrid.RowDefinitions.Add(new RowDefinition());
			rowIndex++;
			
			// Row 1 follows the same run pattern for longitude and zone. Each value is followed by
			// its own direction label from DirectionLbl.
			txt = new TextBlock {
				FontWeight = FontWeights.Bold
			};
			Grid.SetRow(txt, rowIndex);
			Grid.SetColumn(txt, 0);
			Grid.SetColumnSpan(txt, 6);
			txt.HorizontalAlignment = HorizontalAlignment.Center;
			txt.VerticalAlignment = VerticalAlignment.Center;
			run = new Run { FontFamily = fontSettings.TextFamily21, Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8], FontSize = fontSettings.TextSize21, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05) };
			txt.Inlines.Add(run);
			run = new Run { FontFamily = fontSettings.TextFamily25, Text = " : " + GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " ", FontSize = TextFontSize, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05) };
			txt.Inlines.Add(run);
			run = new Run { FontFamily = fontSettings.TextFamily21, Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(Int32)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] + " ", FontSize = fontSettings.TextSize21, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05) };
			txt.Inlines.Add(run);
			run = new Run { FontFamily = fontSettings.TextFamily21, Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9], FontSize = fontSettings.TextSize21, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05) };
			txt.Inlines.Add(run);
			run = new Run { FontFamily = fontSettings.TextFamily25, Text = " : " + GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " ", FontSize = TextFontSize, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05) };
			txt.Inlines.Add(run);
			run = new Run { FontFamily = fontSettings.TextFamily21, Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(Int32)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)], FontSize = fontSettings.TextSize21, Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05) };
			txt.Inlines.Add(run);

			ChartGrid.Children.Add(txt);
			ExportText.Append(GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8] + " " + TimeSeparator + " " + GlobalFunction.ActiveSet.Longitude.LatLongToStrShort().Replace(":", TimeSeparator) + " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(Int32)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] + " " + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9] + " " + TimeSeparator + " " + GlobalFunction.ActiveSet.Zone.LatLongToStrShort().Replace(":", TimeSeparator) + " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(Int32)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)] + "\r\n");
			ChartGrid.RowDefinitions.Add(new RowDefinition());
			rowIndex++;

			// The six labels, in this order, set the header for columns 0 to 5. The entry loop
			// fills the columns in the same order, so reordering one requires reordering the
			// other.
			HeaderLabels = new String[] { GlobalState.ExpandTemplateSegments(resources.GetString("PrnAstroGraph"), ref resources)[0], GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRise"), ref resources)[1], GlobalState.ExpandTemplateSegments(resources.GetString("Mah"), ref resources)[0], GlobalState.ExpandTemplateSegments(resources.GetString("PanchRpt3OptNm"), ref resources)[3], GlobalState.ExpandTemplateSegments(resources.GetString("lGhatak"), ref resources)[1], GlobalState.ExpandTemplateSegments(resources.GetString("Ending"), ref resources)[0] };
			String astr = "";
			// bcr doubles as the column index, which is why the count of labels must not exceed
			// the six defined columns.
			for (Byte bcr = 0; bcr < HeaderLabels.Length; bcr++)
			{
				txt = new TextBlock {
					FontSize = fontSettings.TextSize22,
					FontFamily = fontSettings.TextFamily22,
					FontWeight = FontWeights.Bold,
					Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03)
				};
				Grid.SetRow(txt, rowIndex);
				Grid.SetColumn(txt, bcr);

				txt.HorizontalAlignment = HorizontalAlignment.Center;
				txt.VerticalAlignment = VerticalAlignment.Center;
				txt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				txt.Text = HeaderLabels[bcr];

				ChartGrid.Children.Add(txt);
				
				// Each label is followed by a tab and no newline is added. The header line is
				// closed by the "\r\n" that starts the first entry row.
				astr += HeaderLabels[bcr] + "\t";
			}
			ExportText.Append(astr);
			// A 1-pixel-high splitter aligned to the bottom of row 2 acts as the rule under the
			// header.
			GridSplitter splitter = new GridSplitter {
				Height = 1,
				Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31),
				HorizontalAlignment = HorizontalAlignment.Stretch,
				VerticalAlignment = VerticalAlignment.Bottom
			};
			Grid.SetRow(splitter, rowIndex);
			Grid.SetColumn(splitter, 0);
			Grid.SetColumnSpan(splitter, 6);
			ChartGrid.Children.Add(splitter);

			// TextFontSize is recomputed from TextSize23 for the entry rows, using the same SignIndex rule
			// as the header.
			if (SignIndex == 0 || SignIndex == 11)
			{
				TextFontSize = (Int32)fontSettings.TextSize23;
			}
			else
			{
				TextFontSize = (Int32)(fontSettings.TextSize23 - 3.0);
			}

			astr = "";
			// Each pass adds one grid row and one export line. With RowCount 0 the loop does
			// nothing, and the export ends on the header line with a trailing tab.
			for (Int32 dataIndex = 0; dataIndex < RowCount; dataIndex++)
			{
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				rowIndex++;
				// The newline goes before the cells, so entry lines are separated without a
				// trailing newline after the last one.
				ExportText.Append("\r\n");

				if (DateStrings.Contains(dataIndex))
				{
					astr = DateStrings[dataIndex].ToString();
				}
				else
				{
					astr = "";
				}
				// Column 0 uses TextFamily25 at the adjusted TextFontSize. Columns 1 to 3 use
				// TextFamily23 at the unadjusted TextSize23.
				txt = new TextBlock {
					FontSize = TextFontSize,
					FontFamily = fontSettings.TextFamily25,
					Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)
				};
				Grid.SetRow(txt, rowIndex);
				Grid.SetColumn(txt, 0);
				txt.VerticalAlignment = VerticalAlignment.Center;
				txt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				txt.HorizontalAlignment = HorizontalAlignment.Center;
				txt.Text = astr;
				ChartGrid.Children.Add(txt);
				ExportText.Append(astr + "\t");
				
				if (SignIndexes.Contains(dataIndex))
				{
					// The stored value is converted to Int32 and used as an index into SignNames2.
					astr = SignNames2[Convert.ToInt32(SignIndexes[dataIndex])];
				}
				else
				{
					astr = "";
				}
				txt = new TextBlock {
					FontSize = fontSettings.TextSize23,
					FontFamily = fontSettings.TextFamily23,
					Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)
				};

				Grid.SetRow(txt, rowIndex);
				Grid.SetColumn(txt, 1);

				txt.VerticalAlignment = VerticalAlignment.Center;
				txt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				txt.HorizontalAlignment = HorizontalAlignment.Center;
				txt.Text = astr;
				ChartGrid.Children.Add(txt);
				ExportText.Append(astr + "\t");

				if (charanTable.Contains(dataIndex))
				{
					// The stored value is converted to Int32 and used as an index into
					// KaranaNames.
					astr = KaranaNames[Convert.ToInt32(charanTable[dataIndex])];
				}
				else
				{
					astr = "";
				}
				txt = new TextBlock {
					FontSize = fontSettings.TextSize23,
					FontFamily = fontSettings.TextFamily23,
					Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)
				};

				Grid.SetRow(txt, rowIndex);
				Grid.SetColumn(txt, 2);

				txt.VerticalAlignment = VerticalAlignment.Center;
				txt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				txt.HorizontalAlignment = HorizontalAlignment.Center;
				txt.Text = astr;
				ChartGrid.Children.Add(txt);
				ExportText.Append(astr + "\t");

				// Column 3 is filled only when the entry has keys in both agnivaasaDurations and
				// subLordIndices. Otherwise it stays blank.
				if (agnivaasaDurations.Contains(dataIndex))
				{
					if (subLordIndices.Contains(dataIndex))
					{
						astr = YogaNames2[Convert.ToInt32(subLordIndices[dataIndex])];
					}
					else
					{
						astr = "";
					}
				}
				else
				{
					astr = "";
				}

				txt = new TextBlock {
					FontSize = fontSettings.TextSize23,
					FontFamily = fontSettings.TextFamily23,
					Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)
				};

				Grid.SetRow(txt, rowIndex);
				Grid.SetColumn(txt, 3);

				txt.VerticalAlignment = VerticalAlignment.Center;
				txt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				txt.HorizontalAlignment = HorizontalAlignment.Center;
				txt.Text = astr;
				ChartGrid.Children.Add(txt);
				ExportText.Append(astr + "\t");

				// Column 4 follows the same rule: it needs a key in agnivaasaDurations as well as
				// one in DegreeValues.
				if (agnivaasaDurations.Contains(dataIndex))
				{
					if (DegreeValues.Contains(dataIndex))
					{
						astr = DegreeValues[dataIndex].ToString();
					}
					else
					{
						astr = "";
					}
				}
				else
				{
					astr = "";
				}
				txt = new TextBlock {
					FontSize = TextFontSize,
					FontFamily = fontSettings.TextFamily25,
					Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)
				};

				Grid.SetRow(txt, rowIndex);
				Grid.SetColumn(txt, 4);

				txt.VerticalAlignment = VerticalAlignment.Center;
				txt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				txt.HorizontalAlignment = HorizontalAlignment.Center;
				txt.Text = astr;

				ChartGrid.Children.Add(txt);
				ExportText.Append(astr + "\t");

				astr = "";
				// Column 5 has three outcomes. A nonzero value is formatted as degrees, minutes
				// and seconds, an exact zero shows "---", and a missing key shows nothing. For
				// example, 0 gives "---" while a missing key gives "".
				if (agnivaasaDurations.Contains(dataIndex))
				{
					if (Math.Abs(Convert.ToDouble(agnivaasaDurations[dataIndex])) > 0)
					{
						degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(agnivaasaDurations[dataIndex]), out astr);
					}
					else
					{
						astr = "---";
					}
				}
				else
				{
					astr = "";
				}
				txt = new TextBlock {
					FontSize = TextFontSize,
					FontFamily = fontSettings.TextFamily25,
					Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)
				};

				Grid.SetRow(txt, rowIndex);
				Grid.SetColumn(txt, 5);

				txt.VerticalAlignment = VerticalAlignment.Center;
				txt.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				txt.HorizontalAlignment = HorizontalAlignment.Center;
				txt.Text = astr;
				ChartGrid.Children.Add(txt);
				// Only the exported copy has ":" swapped for TimeSeparator. The grid cell keeps
				// the formatter's output.
				ExportText.Append(astr.Replace(":", TimeSeparator) + "\t");

				// On every fifth entry row after the first (dataIndex 5, 10, 15, ...), the rule is drawn
				// at the bottom of the previous grid row. For example, dataIndex 5 sits at grid row 8,
				// so the line goes under grid row 7, which holds dataIndex 4. This splits the entries
				// into groups of five.
				if (!hideSeparators && dataIndex > 0 && dataIndex % 5 == 0)
				{
					Border brdr = new Border {
						BorderThickness = new Thickness(0, 0, 0, 1),
						BorderBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33),
						HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
						VerticalAlignment = VerticalAlignment.Bottom
					};
					Grid.SetRow(brdr, rowIndex - 1);
					Grid.SetColumn(brdr, 0);
					Grid.SetColumnSpan(brdr, 6);
					ChartGrid.Children.Add(brdr);
				}
			}

			// The loop runs clx from 1 to 5, so each divider sits at the left edge of columns 1 to
			// 5 and none is drawn left of column 0.
			for (Int32 clx = 1; clx < 6; clx++)
			{
				splitter = new GridSplitter {
					Width = 1,
					Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33),
					HorizontalAlignment = HorizontalAlignment.Left,
					VerticalAlignment = VerticalAlignment.Stretch
				};
				// The dividers start at row 3, the first entry row, so they do not cross the
				// birth-detail rows or the header.
				Grid.SetRow(splitter, 3);
				Grid.SetColumn(splitter, clx);
				// A span of rowIndex + 1 reaches past the last row when starting at row 3. WPF clamps
				// row spans to the available rows, so the divider stops at the last row.
				Grid.SetRowSpan(splitter, rowIndex + 1);
				ChartGrid.Children.Add(splitter);
			}
			// The value rng + 1 = 6 is passed as the step to AddHorizontalSeparatorsFrom, together
			// with the final rowIndex as the upper bound.
			Int32 rng = 5;
			// Starting at row 3, separators are added with a step of rng + 1 = 6 up to row rowIndex.
			AddHorizontalSeparatorsFrom(ref ChartGrid, 3, rng + 1, rowIndex);
		}
	}
}

/*
 * Rebuilds the month report table in ChartGrid and, alongside it, a tab-separated plain-text copy
 * in ExportText. RebuildLayout works top down. It writes two centered heading rows (month, year,
 * latitude, then longitude and zone), then one header cell per resource label. Next come RowCount
 * data rows of five cells each, read by row index from DateStrings, SignIndexes, DegreeValues,
 * NakshatraIndexes and Longitudes2. It finishes with thin GridSplitter lines as row and column
 * rules. The running row counter i ties each new RowDefinition to the elements placed in it, so
 * rows must be added before their cells are positioned.
 */
using System;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Threading;
using DallaRa;
using CityDB;
using Microsoft.Win32;

namespace Horoscope
{
	public sealed partial class LeoPlanetDegree : UserControl
	{
		private void RebuildLayout()
		{
			string str;
			// ExportText is replaced rather than cleared, so each rebuild's text export holds only
			// the current table.
			ExportText = new StringBuilder();
			// Children, rows and columns are all cleared so a repeated call starts from an empty
			// grid instead of stacking a second table on the first.
			ChartGrid.Children.Clear();
			ChartGrid.RowDefinitions.Clear();
			ChartGrid.ColumnDefinitions.Clear();
			Viewbox oViewbox = new Viewbox();
			oViewbox.Stretch = Stretch.Uniform;
			// Five equal star-sized columns: date, sign, degree, nakshatra name and longitude;
			// every spanning element below uses a column span of 5 to match.
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			// i starts at -1 and is incremented after each RowDefinition is added, so it always
			// holds the index of the newest row (0 here).
			int i = -1;
			ChartGrid.RowDefinitions.Add(new RowDefinition());
			i++;
			string strTemp = "";
			// strTemp is only used for the export line; it uses DateSeparator where the on-screen
			// runs below use a literal comma.
			strTemp = "01 " + GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1] + DateSeparator + "   " + BirthDate.Year.ToString() + DateSeparator + "  ";
			TextBlock oTextBlock = new TextBlock();
			oTextBlock.FontWeight = FontWeights.Bold;
			Grid.SetRow(oTextBlock, i);
			Grid.SetColumn(oTextBlock, 0);
			Grid.SetColumnSpan(oTextBlock, 5);
			oTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
			oTextBlock.VerticalAlignment = VerticalAlignment.Center;
			// SignIndex 0 and 11 keep the full size; other values get 3 points less, truncated by
			// the int cast, e.g. TextSize21 18.5 gives 15.
			if (SignIndex == 0 || SignIndex == 11)
			{
				TextFontSize = (int)fontSettings.TextSize21;
			}
			else
			{
				TextFontSize = (int)(fontSettings.TextSize21 - 3.0);
			}
			// The heading is built from alternating runs: TextFamily25 for digits and punctuation
			// at TextFontSize, TextFamily21 for resource words at the unreduced TextSize21.
			Run tRun = new Run();
			tRun.FontFamily = fontSettings.TextFamily25;
			tRun.Text = "01 ";
			tRun.FontSize = TextFontSize;
			tRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			oTextBlock.Inlines.Add(tRun);
			tRun = new Run();
			tRun.FontFamily = fontSettings.TextFamily21;
			// ExpandTemplateSegments splits a resource string into an indexable list; month names
			// are indexed by Month - 1, so January uses element 0.
			tRun.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1];
			tRun.FontSize = fontSettings.TextSize21;
			tRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			oTextBlock.Inlines.Add(tRun);
			tRun = new Run();
			tRun.FontFamily = fontSettings.TextFamily25;
			tRun.Text = ",   " + BirthDate.Year.ToString() + ",  ";
			tRun.FontSize = TextFontSize;
			tRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			oTextBlock.Inlines.Add(tRun);
			tRun = new Run();
			tRun.FontFamily = fontSettings.TextFamily21;
			tRun.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7];
			tRun.FontSize = fontSettings.TextSize21;
			tRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			oTextBlock.Inlines.Add(tRun);
			tRun = new Run();
			tRun.FontFamily = fontSettings.TextFamily25;
			// Latitude comes from GlobalFunction.ActiveSet, shared state, so the heading reflects
			// whatever set is active when this runs, not anything stored on this control.
			tRun.Text = " : " + GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " ";
			tRun.FontSize = TextFontSize;
			tRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			oTextBlock.Inlines.Add(tRun);
			tRun = new Run();
			tRun.FontFamily = fontSettings.TextFamily21;
			// DirectionLbl maps the latitude's Direction to a value whose int cast indexes the
			// DirectionLabels segments.
			tRun.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[((int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction))] + " ";
			tRun.FontSize = fontSettings.TextSize21;
			tRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			oTextBlock.Inlines.Add(tRun);
			ChartGrid.Children.Add(oTextBlock);
			// Export form of the first heading row; any ':' in the short latitude string is
			// swapped for TimeSeparator so the text matches the configured separator.
			ExportText.Append(strTemp + " " + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7] + " " + DateSeparator + " " + GlobalFunction.ActiveSet.Latitude.LatLongToStrShort().Replace(":", TimeSeparator) + " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[((int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction))] + "\r\n");
			// Second heading row (index 1): longitude and zone, each followed by its direction
			// label, again as one centered bold TextBlock spanning all five columns.
			ChartGrid.RowDefinitions.Add(new RowDefinition());
			i++;
			oTextBlock = new TextBlock();
			oTextBlock.FontWeight = FontWeights.Bold;
			Grid.SetRow(oTextBlock, i);
			Grid.SetColumn(oTextBlock, 0);
			Grid.SetColumnSpan(oTextBlock, 5);
			oTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
			oTextBlock.VerticalAlignment = VerticalAlignment.Center;
			tRun = new Run();
			tRun.FontFamily = fontSettings.TextFamily21;
			tRun.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8];
			tRun.FontSize = fontSettings.TextSize21;
			tRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			oTextBlock.Inlines.Add(tRun);
			tRun = new Run();
			tRun.FontFamily = fontSettings.TextFamily25;
			tRun.Text = " : " + GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " ";
			tRun.FontSize = TextFontSize;
			tRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			oTextBlock.Inlines.Add(tRun);
			tRun = new Run();
			tRun.FontFamily = fontSettings.TextFamily21;
			tRun.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[((int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction))] + " ";
			tRun.FontSize = fontSettings.TextSize21;
			tRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			oTextBlock.Inlines.Add(tRun);
			tRun = new Run();
			tRun.FontFamily = fontSettings.TextFamily21;
			tRun.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9];
			tRun.FontSize = fontSettings.TextSize21;
			tRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			oTextBlock.Inlines.Add(tRun);
			tRun = new Run();
			tRun.FontFamily = fontSettings.TextFamily25;
			tRun.Text = " : " + GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " ";
			tRun.FontSize = TextFontSize;
			tRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			oTextBlock.Inlines.Add(tRun);
			tRun = new Run();
			tRun.FontFamily = fontSettings.TextFamily21;
			tRun.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[((int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction))];
			tRun.FontSize = fontSettings.TextSize21;
			tRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			oTextBlock.Inlines.Add(tRun);
			ChartGrid.Children.Add(oTextBlock);
			// Export form of the second heading row, with ':' in both longitude and zone replaced
			// by TimeSeparator.
			ExportText.Append(GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8] + " " + TimeSeparator + " " + GlobalFunction.ActiveSet.Longitude.LatLongToStrShort().Replace(":", TimeSeparator) + " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[((int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction))] + " " + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9] + " " + TimeSeparator + " " + GlobalFunction.ActiveSet.Zone.LatLongToStrShort().Replace(":", TimeSeparator) + " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[((int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction))] + "\r\n");
			ChartGrid.RowDefinitions.Add(new RowDefinition());
			i++;
			// Row 2 is the column header; the number of tPanchangKaran segments decides how many
			// header cells are placed, one per column index j.
			HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangKaran") , ref resources);
			str = "";
			for (byte j = 0; j < HeaderLabels.Length; j++)
			{
				oTextBlock = new TextBlock();
				oTextBlock.FontSize = fontSettings.TextSize22;
				oTextBlock.FontFamily = fontSettings.TextFamily22;
				oTextBlock.FontWeight = FontWeights.Bold;
				oTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				Grid.SetRow(oTextBlock, i);
				Grid.SetColumn(oTextBlock, j);
				oTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
				oTextBlock.VerticalAlignment = VerticalAlignment.Center;
				oTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				oTextBlock.Text = HeaderLabels[j];
				ChartGrid.Children.Add(oTextBlock);
				str += HeaderLabels[j] + "\t";
			}
			// The header line ends with a tab and no newline; the "\r\n" appended at the start of
			// each data row closes it.
			ExportText.Append(str);
			GridSplitter oGridSplitter;
			// A 1-pixel horizontal splitter anchored to the bottom of the header row draws the
			// rule under the column titles.
			oGridSplitter = new GridSplitter();
			oGridSplitter.Height = 1;
			oGridSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
			oGridSplitter.HorizontalAlignment = HorizontalAlignment.Stretch;
			oGridSplitter.VerticalAlignment = VerticalAlignment.Bottom;
			Grid.SetRow(oGridSplitter, i);
			Grid.SetColumn(oGridSplitter, 0);
			Grid.SetColumnSpan(oGridSplitter, 5);
			ChartGrid.Children.Add(oGridSplitter);
			// Data cells in the date, degree and longitude columns use the same SignIndex-based
			// reduction, now applied to TextSize23.
			if (SignIndex == 0 || SignIndex == 11)
			{
				TextFontSize = (int)fontSettings.TextSize23;
			}
			else
			{
				TextFontSize = (int)(fontSettings.TextSize23 - 3.0);
			}
			str = "";
			// Data rows start at grid row 3, so table row l sits in grid row l + 3; each one
			// appends a newline and then five tab-terminated fields to ExportText.
			for (int l = 0; l < RowCount; l++)
			{
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				i++;
				ExportText.Append("\r\n");
				// A date is shown only when DateStrings has an entry for this row; otherwise the
				// cell is blank.
				if (DateStrings.Contains(l))
				{
					str = DateStrings[l].ToString();
				}
				else
				{
					str = "";
				}
				oTextBlock = new TextBlock();
				oTextBlock.FontSize = TextFontSize;
				oTextBlock.FontFamily = fontSettings.TextFamily25;
				oTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(oTextBlock, i);
				Grid.SetColumn(oTextBlock, 0);
				oTextBlock.VerticalAlignment = VerticalAlignment.Center;
				oTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				oTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
				oTextBlock.Text = str;
				ChartGrid.Children.Add(oTextBlock);
				ExportText.Append(str + "\t");
				// SignIndexes gives a number for this row that is converted to int and used to
				// pick the display name from SignNames2.
				if (SignIndexes.Contains(l))
				{
					str = SignNames2[Convert.ToInt32(SignIndexes[l])];
				}
				else
				{
					str = "";
				}
				oTextBlock = new TextBlock();
				oTextBlock.FontSize = fontSettings.TextSize23;
				oTextBlock.FontFamily = fontSettings.TextFamily23;
				oTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(oTextBlock, i);
				Grid.SetColumn(oTextBlock, 1);
				oTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
				oTextBlock.VerticalAlignment = VerticalAlignment.Center;
				oTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				oTextBlock.Text = str;
				ChartGrid.Children.Add(oTextBlock);
				ExportText.Append(str + "\t");
				oTextBlock = new TextBlock();
				oTextBlock.FontSize = TextFontSize;
				oTextBlock.FontFamily = fontSettings.TextFamily25;
				oTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(oTextBlock, i);
				Grid.SetColumn(oTextBlock, 2);
				oTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
				oTextBlock.VerticalAlignment = VerticalAlignment.Center;
				oTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				oTextBlock.Margin = new Thickness(5, 0, 5, 0);
				// DegreeValues is read for every row with no presence check and padded to two
				// digits, e.g. 7 becomes "07".
				oTextBlock.Text = String.Format("{0:D2}", Convert.ToInt32(DegreeValues[l]));
				ChartGrid.Children.Add(oTextBlock);
				ExportText.Append(String.Format("{0:D2}", Convert.ToInt32(DegreeValues[l])) + "\t");
				// The nakshatra cell is filled only when the row has both a longitude and a
				// nakshatra index; the name comes from aizx.
				if (Longitudes2.Contains(l))
				{
					if (NakshatraIndexes.Contains(l))
					{
						str = aizx[Convert.ToInt32(NakshatraIndexes[l])];
					}
					else
					{
						str = "";
					}
				}
				else
				{
					str = "";
				}
				oTextBlock = new TextBlock();
				oTextBlock.FontSize = fontSettings.TextSize23;
				oTextBlock.FontFamily = fontSettings.TextFamily23;
				oTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(oTextBlock, i);
				Grid.SetColumn(oTextBlock, 3);
				oTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
				oTextBlock.VerticalAlignment = VerticalAlignment.Center;
				oTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				oTextBlock.Text = str;
				ChartGrid.Children.Add(oTextBlock);
				ExportText.Append(str + "\t");
				if (Longitudes2.Contains(l))
				{
					// FormatDegreeMinuteSecond writes the formatted longitude into str through its
					// out parameter; rows without a longitude show "---" instead.
					degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(Longitudes2[l]), out str);
				}
				else
				{
					str = "---";
				}
				oTextBlock = new TextBlock();
				oTextBlock.FontSize = TextFontSize;
				oTextBlock.FontFamily = fontSettings.TextFamily25;
				oTextBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(oTextBlock, i);
				Grid.SetColumn(oTextBlock, 4);
				oTextBlock.VerticalAlignment = VerticalAlignment.Center;
				oTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				oTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
				oTextBlock.Text = str;
				ChartGrid.Children.Add(oTextBlock);
				// The screen shows the formatted value unchanged, while the export replaces ':'
				// with TimeSeparator.
				ExportText.Append(str.Replace(":", TimeSeparator) + "\t");
				// Unless hideSeparators is set, a line is drawn at the top of rows where l is 5,
				// 10, 15 and so on, grouping the table into blocks of five; row 0 is excluded so
				// no line doubles the header rule.
				if (hideSeparators == false && l > 0 && l % 5 == 0)
				{
					oGridSplitter = new GridSplitter();
					oGridSplitter.Height = 1;
					oGridSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
					oGridSplitter.HorizontalAlignment = HorizontalAlignment.Stretch;
					oGridSplitter.VerticalAlignment = VerticalAlignment.Top;
					Grid.SetRow(oGridSplitter, i);
					Grid.SetColumn(oGridSplitter, 0);
					Grid.SetColumnSpan(oGridSplitter, 5);
					ChartGrid.Children.Add(oGridSplitter);
				}
			}
			// Vertical 1-pixel rules sit on the left edge of columns 1 through 4, giving four
			// dividers between five columns and none on the outer edges.
			for (int j = 1; j < 5; j++)
			{
				oGridSplitter = new GridSplitter();
				oGridSplitter.Width = 1;
				oGridSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
				oGridSplitter.HorizontalAlignment = HorizontalAlignment.Left;
				oGridSplitter.VerticalAlignment = VerticalAlignment.Stretch;
				// The rules start at row 3, the first data row, so they do not cut through the
				// headings or column titles; the span of i + 1 reaches at least to the last data
				// row.
				Grid.SetRow(oGridSplitter, 3);
				Grid.SetColumn(oGridSplitter, j);
				Grid.SetRowSpan(oGridSplitter, i + 1);
				ChartGrid.Children.Add(oGridSplitter);
			}
			int k;
			k = 4;
			// Horizontal separators are then added by AddHorizontalSeparatorsFrom, given start row
			// 3, a count of k + 1 = 5, and the final row index i.
			AddHorizontalSeparatorsFrom(ref ChartGrid, 3, k + 1, i);
		}
	}
}

/*
 * Fills ChartGrid with a four-column table covering the rest of BirthDate's month, and builds a
 * matching tab-separated text copy in ExportText. BuildLayout4 first clears the grid. It then adds
 * two centred heading rows holding the month, the year and the active location's latitude,
 * longitude and zone, followed by a row of column labels and then one row per remaining day, read
 * from DayTable and EventTimes. Line overlays for rows and columns are added at the end. Each call
 * discards the previous grid contents and the previous ExportText, so the result depends only on
 * the control's current state.
 */
using Horoscope;
using DallaRa;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope {
	public sealed partial class LeoPlanetDegree : UserControl, System.Windows.Markup.IComponentConnector {

		private void BuildLayout4() {
			string clr = "";
			// A new builder on every call, so the export text holds only this layout and never
			// text from an earlier build.
			ExportText = new StringBuilder();
			ChartGrid.Children.Clear();
			ChartGrid.RowDefinitions.Clear();
			ChartGrid.ColumnDefinitions.Clear();
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			// This is called with the year before MonthDays is read, so the month length read next
			// reflects whatever it sets for that year. MonthDays is indexed by the 1-based month,
			// so it needs at least 13 entries.
			CalculationHelpers.UpdateFebruaryDays(BirthDate.Year);
			string b;
			b = clr;
			int dm = CalculationHelpers.MonthDays[BirthDate.Month];
			// e counts the days from BirthDate.Day through the month's end, inclusive. In a 31-day
			// month with Day 10, e = 31 - 10 + 1 = 22 day rows; on the last day of the month e =
			// 1.
			int e = dm - BirthDate.Day + 1;
			TextBlock tb;
			// rc starts at -1 and is incremented right after each RowDefinitions.Add, so it always
			// holds the index of the row just added: 0 for the first heading, 2 for the label row,
			// 3 for the first day.
			int rc = -1;
			// These labels fill the column-label row built in the loop further down.
			HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRise"), ref resources);
			ChartGrid.RowDefinitions.Add(new RowDefinition());
			rc++;
			string fnt = "";
			// fnt is only the export form of the first heading: "01 ", the month name,
			// DateSeparator and the year. The runs shown on screen hard-code commas, so only the
			// export follows DateSeparator. With a separator of "/" and the year 2020, the tail
			// reads "/   2020/  ".
			object[] li = new object[] { "01 ", (GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources))[BirthDate.Month - 1], DateSeparator
					, "   ", BirthDate.Year, DateSeparator, "  " };
			fnt = string.Concat(li);
			// For SignIndex 0 or 11 the value runs use TextSize21 as it is; for any other sign
			// they are 3 points smaller, so a size of 16 becomes 13. Word runs in TextFamily21
			// keep TextSize21 in both cases.
			if (this.SignIndex == 0 || this.SignIndex == 11) {
				TextFontSize = (int)fontSettings.TextSize21;
			} else {
				TextFontSize = (int)(fontSettings.TextSize21 - 3);
			}
			// The first heading spans all four columns. It alternates runs: TextFamily25 at
			// TextFontSize for values, and TextFamily21 at TextSize21 for words.
			tb = new TextBlock();
			tb.FontWeight = System.Windows.FontWeights.Bold;
			Grid.SetRow(tb, rc);
			Grid.SetColumn(tb, 0);
			Grid.SetColumnSpan(tb, 4);
			tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			Run r = new Run();
			r.FontFamily = fontSettings.TextFamily25;
			// The day shown here is the fixed text "01 ", whatever BirthDate.Day is, which matches
			// fnt.
			r.Text = "01 ";
			r.FontSize = TextFontSize;
			r.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			tb.Inlines.Add(r);
			r = new Run();
			r.FontFamily = fontSettings.TextFamily21;
			// DBMonthNm is indexed from 0, hence Month - 1, so it must hold 12 names.
			r.Text = (GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources))[BirthDate.Month - 1];
			r.FontSize = fontSettings.TextSize21;
			r.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			tb.Inlines.Add(r);
			r = new Run();
			r.FontFamily = fontSettings.TextFamily25;
			r.Text = "," + "   " + BirthDate.Year + "," + "  ";
			r.FontSize = TextFontSize;
			r.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			tb.Inlines.Add(r);
			r = new Run();
			r.FontFamily = fontSettings.TextFamily21;
			// Entry 7 of lBirthDetails precedes the latitude value. Entries 8 and 9 precede
			// longitude and zone in the next row.
			r.Text = (GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources))[7];
			r.FontSize = fontSettings.TextSize21;
			r.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			tb.Inlines.Add(r);
			r = new Run();
			r.FontFamily = fontSettings.TextFamily25;
			r.Text = " : " + GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " ";
			r.FontSize = TextFontSize;
			r.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			tb.Inlines.Add(r);
			r = new Run();
			r.FontFamily = fontSettings.TextFamily21;
			// The direction word comes from DirectionLabels at the integer value that DirectionLbl
			// returns for the latitude's Direction.
			r.Text = (GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources))[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] +
					" ";
			r.FontSize = fontSettings.TextSize21;
			r.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			tb.Inlines.Add(r);
			ChartGrid.Children.Add(tb);
			// In the export line, TimeSeparator stands where the screen shows " : " before the
			// value, and it also replaces every ":" inside the coordinate text.
			this.ExportText.Append(fnt + " " + (GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources))[7] + " " + this.TimeSeparator + " " +
					GlobalFunction.ActiveSet.Latitude.LatLongToStrShort().Replace(":", this.TimeSeparator) + " " +
					(GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources))[(int)GlobalFunction.DirectionLbl(GlobalFunction.
					ActiveSet.Latitude.Direction)] + "\r\n");
			// The second heading row, for longitude and zone, uses the same alternating run
			// pattern as the first.
			ChartGrid.RowDefinitions.Add(new RowDefinition());
			rc++;
			tb = new TextBlock();
			tb.FontWeight = System.Windows.FontWeights.Bold;
			Grid.SetRow(tb, rc);
			Grid.SetColumn(tb, 0);
			Grid.SetColumnSpan(tb, 4);
			tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			r = new Run();
			r.FontFamily = fontSettings.TextFamily21;
			r.Text = (GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources))[8];
			r.FontSize = fontSettings.TextSize21;
			r.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			tb.Inlines.Add(r);
			r = new Run();
			r.FontFamily = fontSettings.TextFamily25;
			r.Text = " : " + GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " ";
			r.FontSize = TextFontSize;
			r.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			tb.Inlines.Add(r);
			r = new Run();
			r.FontFamily = fontSettings.TextFamily21;
			r.Text = (GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources))[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] +
					" ";
			r.FontSize = fontSettings.TextSize21;
			r.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			tb.Inlines.Add(r);
			r = new Run();
			r.FontFamily = fontSettings.TextFamily21;
			r.Text = (GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources))[9];
			r.FontSize = fontSettings.TextSize21;
			r.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			tb.Inlines.Add(r);
			r = new Run();
			r.FontFamily = fontSettings.TextFamily25;
			r.Text = " : " + GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " ";
			r.FontSize = TextFontSize;
			r.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			tb.Inlines.Add(r);
			r = new Run();
			r.FontFamily = fontSettings.TextFamily21;
			// This run has no trailing space because it is the last one in the row.
			r.Text = (GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources))[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)];
			r.FontSize = fontSettings.TextSize21;
			r.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			tb.Inlines.Add(r);
			ChartGrid.Children.Add(tb);
			// The export uses the same TimeSeparator substitution as the latitude line, with the
			// longitude and zone on one line.
			this.ExportText.Append((GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources))[8] + " " + this.TimeSeparator + " " + GlobalFunction.ActiveSet.Longitude.LatLongToStrShort().
					Replace(":", this.TimeSeparator) + " " + (GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources))[(int)GlobalFunction.DirectionLbl(
					GlobalFunction.ActiveSet.Longitude.Direction)] + " " + (GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources))[9] + " " + this.TimeSeparator + " " +
					GlobalFunction.ActiveSet.Zone.LatLongToStrShort().Replace(":", this.TimeSeparator) + " " + (GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources))[(int)
					GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)] + "\r\n");
			// Row 2 holds the column labels, and b is cleared so it can collect them for the
			// export.
			ChartGrid.RowDefinitions.Add(new RowDefinition());
			rc++;
			b = "";
			byte i;
			// Label i is placed in column i. The grid defines only the four columns 0 to 3.
			for (i = 0; i < HeaderLabels.Length; i++) {
				tb = new TextBlock();
				tb.FontSize = fontSettings.TextSize22;
				tb.FontFamily = fontSettings.TextFamily22;
				tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				Grid.SetRow(tb, rc);
				Grid.SetColumn(tb, i);
				tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				tb.Text = HeaderLabels[i];
				ChartGrid.Children.Add(tb);
				b = b + HeaderLabels[i] + "\t";
			}
			// The labels end with a tab and no line break. The "\r\n" appended at the start of
			// each day row closes this line, so the export does not end with a break.
			ExportText.Append(b);
			// Two 1-pixel splitters serve as horizontal rules along the bottom of row rc - 1 (the
			// second heading) and row rc (the label row), each spanning all four columns.
			GridSplitter s = new GridSplitter();
			s.Height = 1;
			s.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
			s.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			s.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
			Grid.SetRow(s, rc - 1);
			Grid.SetColumn(s, 0);
			Grid.SetColumnSpan(s, 4);
			ChartGrid.Children.Add(s);
			s = new GridSplitter();
			s.Height = 1;
			s.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
			s.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			s.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
			Grid.SetRow(s, rc);
			Grid.SetColumn(s, 0);
			Grid.SetColumnSpan(s, 4);
			ChartGrid.Children.Add(s);
			// The same sign-based sizing rule as the headings, applied to TextSize23 for the value
			// cells of the day rows.
			if (this.SignIndex == 0 || this.SignIndex == 11) {
				TextFontSize = (int)this.fontSettings.TextSize23;
			} else {
				TextFontSize = (int)(fontSettings.TextSize23 - 3);
			}
			// DayTable and EventTimes are indexed by day offset j from BirthDate.Day, so each must
			// hold at least e entries. The byte counter is enough because e is at most 31.
			for (byte j = 0; j < e; j++) {
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				rc++;
				ExportText.Append("\r\n");
				tb = new TextBlock();
				tb.FontSize = TextFontSize;
				tb.FontFamily = fontSettings.TextFamily25;
				tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(tb, rc);
				Grid.SetColumn(tb, 0);
				tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				// DayTable[j][0] is the day number and DayTable[j][1] is the index into SignNames2. The
				// day number is padded to two digits, so 5 shows as "05".
				tb.Text = string.Format("{0:D2}", DayTable[(int)j][0]);
				ChartGrid.Children.Add(tb);
				ExportText.Append(string.Format("{0:D2}", DayTable[(int)j][0]) + "\t");
				tb = new TextBlock();
				tb.FontSize = fontSettings.TextSize23;
				tb.FontFamily = fontSettings.TextFamily23;
				tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(tb, rc);
				Grid.SetColumn(tb, 1);
				tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				tb.Text = SignNames2[(int)DayTable[(int)j][1]];
				ChartGrid.Children.Add(tb);
				ExportText.Append(SignNames2[(int)DayTable[(int)j][1]] + "\t");
				// tm and tmt are separate instances for the two times. OptCalculationMode selects
				// TimeStr when false and TimeStrFull when true, and the same choice applies to
				// both columns.
				TmType tmt = new TmType(), tm = new TmType();
				if (!GlobalFunction.OptCalculationMode) {
					// EventTimes[j][0] fills column 2 and EventTimes[j][1] fills column 3.
					b = tm.TimeStr(EventTimes[(int)j][0]);
				} else {
					b = tm.TimeStrFull(EventTimes[(int)j][0]);
				}
				tb = new TextBlock();
				tb.FontSize = TextFontSize;
				tb.FontFamily = fontSettings.TextFamily25;
				tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(tb, rc);
				Grid.SetColumn(tb, 2);
				tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				tb.Text = b;
				ChartGrid.Children.Add(tb);
				// Only the export replaces ":" with TimeSeparator; the cell on screen keeps the
				// colon.
				ExportText.Append(b.Replace(":", this.TimeSeparator) + "\t");
				if (!GlobalFunction.OptCalculationMode) {
					b = tmt.TimeStr(EventTimes[(int)j][1]);
				} else {
					b = tmt.TimeStrFull(EventTimes[(int)j][1]);
				}
				tb = new TextBlock();
				tb.FontSize = TextFontSize;
				tb.FontFamily = fontSettings.TextFamily25;
				tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(tb, rc);
				Grid.SetColumn(tb, 3);
				tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				tb.Text = b;
				ChartGrid.Children.Add(tb);
				ExportText.Append(b.Replace(":", this.TimeSeparator) + "\t");
				// The rule goes on the bottom of the previous row, rc - 1, whenever j is a nonzero
				// multiple of 5. Rows 0 to 2 are headings and j = 0 sits in row 3, so j = 5 is row
				// 8 and the rule falls under row 7 (j = 4). That puts a line after the 5th, 10th
				// and 15th day rows. Setting hideSeparators skips all of these rules.
				if ((j > 0) && ((j % 5) == 0) && !hideSeparators) {
					Border bd = new Border();
					bd.BorderThickness = new Thickness(0, 0, 0, 1);
					bd.BorderBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
					bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
					bd.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
					Grid.SetRow(bd, rc - 1);
					Grid.SetColumn(bd, 0);
					Grid.SetColumnSpan(bd, 4);
					ChartGrid.Children.Add(bd);
				}
			}
			// Three 1-pixel splitters sit on the left edge of columns 1, 2 and 3 and draw the
			// lines between the four columns. Each starts at row 2, the label row, with a row span
			// of rc + 1.
			for (int x = 1; x < 4; x++) {
				s = new GridSplitter();
				s.Width = 1;
				s.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
				s.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				s.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				Grid.SetRow(s, 2);
				Grid.SetColumn(s, x);
				Grid.SetRowSpan(s, rc + 1);
				ChartGrid.Children.Add(s);
			}
			// maxcol is the last column index. The call receives 3 (the first day row), maxcol + 1
			// = 4 (the column count) and rc (the index of the last day row).
			int maxcol = 3;
			AddHorizontalSeparatorsFrom(ref ChartGrid, 3, maxcol + 1, rc);
		}
	}

}

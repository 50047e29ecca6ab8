/*
 * Builds a three-column table in ChartGrid that lists dated entries. It has a header row, a
 * heading row spanning all three columns whenever the year changes, and one row per entry holding
 * day and month, time, and an alternating label. Each cell is added to the grid and,
 * tab-separated, to ExportText, so the on-screen table and the exported text are built in the same
 * pass. Input comes from instance state: RowCount bounds the loop, DateStrings holds numeric
 * date-times that are read once for the date and once for the time, and RetroFlags marks entries
 * that get an extra label. Separator lines are added per row and per year block through the
 * AddHorizontalSeparators, AddHorizontalSeparatorsFrom and AddVerticalSeparators helpers.
 */
using System;
using System.Drawing;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using DallaRa;
using System.Resources;
using System.Text;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using MessageBox = System.Windows.MessageBox;
using ComboBox = System.Windows.Controls.ComboBox;
using ListBox = System.Windows.Controls.ListBox;
using Rectangle = System.Windows.Shapes.Rectangle;
using Brushes = System.Windows.Media.Brushes;
using WDir = System.Windows.Controls.Orientation;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPlanetDegree.xaml
    /// </summary>
	
    public sealed partial class LeoPlanetDegree : UserControl
    {
		/// <summary>
		/// Rebuilds the grid from scratch on each call, discarding earlier cells, rows and columns.
		/// calcType only matters in one place: with the values 4 or 6, flagged entries get a retro
		/// label in the third column.
		/// </summary>
		private void RebuildLayout(byte calcType)
		{
		    // A new builder is created so that text from an earlier rebuild does not carry into
		    // this export.
		    ExportText = new System.Text.StringBuilder();
		    ChartGrid.Children.Clear();
		    ChartGrid.RowDefinitions.Clear();
		    ChartGrid.ColumnDefinitions.Clear();
			ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
			string text ;
			System.Windows.Controls.TextBlock tb ;
			// Starts at -1 so that the first row++ lands on index 0; from then on row is always
			// the index of the last RowDefinition added.
			int row = -1;

			string[] headers = new string[3];

			// Only the first segment of each expanded resource becomes a column heading;
			// PanchangRiseSet also supplies its segments 1 and 2 further down.
			headers[0] = GlobalState.ExpandTemplateSegments(resources.GetString("Date"), ref resources)[0];
			headers[1] = GlobalState.ExpandTemplateSegments(resources.GetString("Time"), ref resources)[0];
			headers[2] = GlobalState.ExpandTemplateSegments(resources.GetString("PanchangRiseSet"), ref resources)[0];
			HeaderLabels = headers;
			
			string[] retroNames = GlobalState.ExpandTemplateSegments(resources.GetString("RetroDirNm"), ref resources);
			string[] riseSet ;
			
			// Two labels chosen by row parity through rc % 2: for example, rc 0 and rc 2 get
			// segment 1, while rc 1 and rc 3 get segment 2, whatever the entry holds.
			riseSet =( new string[] {
                GlobalState.ExpandTemplateSegments(resources.GetString("PanchangRiseSet"), ref resources)[1],
                GlobalState.ExpandTemplateSegments(resources.GetString("PanchangRiseSet"), ref resources)[2] });
			ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
			row++;
			byte col;
			for (col = 0; col < HeaderLabels.Length; col++)
			{
			    tb = new System.Windows.Controls.TextBlock();
			    tb.FontSize = fontSettings.TextSize22;
			    tb.FontFamily = fontSettings.TextFamily22;
			    tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			   System.Windows.Controls. Grid.SetRow(tb, row);
			   System.Windows.Controls. Grid.SetColumn(tb, col);
			    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			    tb.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
			    tb.Text = HeaderLabels[col];
				ChartGrid.Children.Add(tb);
			    // Header cells go to the export as tab-separated text, in the same order as the
			    // grid columns.
			    ExportText.Append(HeaderLabels[col] + "\t");
			}
			DtType date = new DtType();
			DtType prevDate = new DtType();
			TmType time = new TmType();
			// Signs 0 and 11 keep the full TextSize23 for the small runs; every other sign uses a
			// size 3 points smaller.
			if (SignIndex == 0 || SignIndex == 11)
                smallFontSize = (int)fontSettings.TextSize23;
			else
                smallFontSize = (int)(fontSettings.TextSize23 - 3);
			
			// Index of the last column, so lastCol + 1 is the column count, 3, that is passed to
			// the separator helpers.
			int lastCol = 2;

			AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, lastCol + 1, 1);
			AddVerticalSeparators(ref ChartGrid, 0, 1, lastCol);

			// First grid row of the current year block. It starts at 2 so that the first year
			// heading never closes a block. Trace: the first entry raises row to 1; if its year
			// differs, the test 1 > 2 fails, the heading takes row 1, the entry moves to row 2,
			// and blockStart becomes 2.
			int blockStart = 2 ;
			
			int rc;
			for (rc = 0; rc < RowCount; rc++)
			{
				ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
				row++;
				ExportText.Append("\r\n");
				// The same numeric value is converted again at the time step, so the date and the
				// time both come from one DateStrings entry.
				date.NumToDateType( Convert.ToDouble(DateStrings[rc]));
				AddHorizontalSeparatorsFrom(ref ChartGrid, row, lastCol + 1, row + 1);
				// On a year change, the open block's vertical separators are drawn from blockStart
				// down to the current row before the heading row is inserted.
				if (prevDate.Year != date.Year)
				{
					if (row > blockStart)
						AddVerticalSeparators(ref ChartGrid, blockStart, row, lastCol);
					// Plain form used for the export only; the grid version below wraps the year
					// in parentheses and mixes fonts.
					text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0] + " " + date.Year;
				    tb = new System.Windows.Controls.TextBlock();
					System.Windows.Controls.Grid.SetRow(tb, row);
					System.Windows.Controls.Grid.SetColumn(tb, 0);
					System.Windows.Controls.Grid.SetColumnSpan(tb, 3);
				    tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				    tb.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
				    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
					System.Windows.Documents.Run sd = new System.Windows.Documents.Run();
					sd.FontFamily = fontSettings.TextFamily25;
					sd.Text = "(";
					sd.FontSize = smallFontSize;
					sd.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					tb.Inlines.Add(sd);
					sd = new System.Windows.Documents.Run();
				    sd.FontFamily = fontSettings.TextFamily23;
				    sd.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0];
				    sd.FontSize = fontSettings.TextSize23;
					sd.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					tb.Inlines.Add(sd);
					sd = new System.Windows.Documents.Run();
					sd.FontFamily = fontSettings.TextFamily25;
					sd.Text = " " + date.Year + ")";
					sd.FontSize = smallFontSize;
					sd.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					tb.Inlines.Add(sd);
					ChartGrid.Children.Add(tb);
					// The heading keeps the current row, and this new row pushes the entry's own
					// cells below the heading.
					ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
					row++;
					AddHorizontalSeparatorsFrom(ref ChartGrid, row, lastCol + 1, row + 1);
					// The next block's vertical separators start under the heading, not above it.
					blockStart = row;
					ExportText.Append("\r\n" + text + "\r\n\r\n");
				}
				prevDate = date;
				// Month is used as a 1-based index into MonthNames2, so it must be between 1 and
				// the length of that array.
				text = date.Day.ToString("D2") + " " + MonthNames2[date.Month - 1];
			    tb = new System.Windows.Controls.TextBlock();
				System.Windows.Controls.Grid.SetRow(tb, row);
				System.Windows.Controls.Grid.SetColumn(tb, 0);
			    tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			    tb.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
			    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				System.Windows.Documents.Run ss = new System.Windows.Documents.Run();
				ss.FontFamily = fontSettings.TextFamily25;
				ss.Text = date.Day.ToString("D2") + " ";
				ss.FontSize = smallFontSize;
				ss.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				tb.Inlines.Add(ss);
				ss = new System.Windows.Documents.Run();
			    ss.FontFamily = fontSettings.TextFamily23;
			    ss.Text = MonthNames2[date.Month - 1];
			    ss.FontSize = fontSettings.TextSize23;
				ss.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				tb.Inlines.Add(ss);
				ChartGrid.Children.Add(tb);
			    ExportText.Append(text + "\t");
				
			    time.NumToTimeType(Convert.ToDouble( DateStrings[rc]));
			    // The calculation-mode option switches the cell between the short and the full
			    // time string.
			    if (!DallaRa.GlobalFunction.OptCalculationMode)
			        text = time.TimeToStr();
			    else
			        text = time.TimeToStrFull();
				tb = new System.Windows.Controls.TextBlock();
			    tb.FontSize = smallFontSize;
			    tb.FontFamily = fontSettings.TextFamily25;
			    tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				System.Windows.Controls.Grid.SetRow(tb, row);
				System.Windows.Controls.Grid.SetColumn(tb, 1);
			    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
			    tb.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
			    tb.Text = text;
				ChartGrid.Children.Add(tb);
			    // Only the export replaces ":" with TimeSeparator; the grid cell keeps the
			    // original text.
			    ExportText.Append(text.Replace(":", TimeSeparator) + "\t");
				// Cleared so that the final branch, which appends text, adds nothing after the
				// label.
				text = "";
				if (calcType == 4 || calcType == 6)
				{
					// In the grid, a flagged entry shows its label followed by the retro name in
					// parentheses. The export instead gets the label, two spaces and the retro
					// name, with no parentheses.
					if (Convert.ToBoolean(RetroFlags[rc]))
					{
						text = "  " + retroNames[0];
					    tb = new System.Windows.Controls.TextBlock();
						System.Windows.Controls.Grid.SetRow(tb, row);
						System.Windows.Controls.Grid.SetColumn(tb, 2);
					    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					    tb.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
						System.Windows.Documents.Run dc = new System.Windows.Documents.Run();
					    dc.FontFamily = fontSettings.TextFamily23;
					    dc.Text = riseSet[rc % 2];
					    dc.FontSize = fontSettings.TextSize23;
						dc.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
						tb.Inlines.Add(dc);
						dc = new System.Windows.Documents.Run();
						dc.FontFamily = fontSettings.TextFamily25;
						dc.Text = "(";
						dc.FontSize = smallFontSize;
						dc.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
						tb.Inlines.Add(dc);
						dc = new System.Windows.Documents.Run();
						dc.FontFamily = fontSettings.TextFamily23;
						dc.Text = retroNames[0];
						dc.FontSize = fontSettings.TextSize23;
						dc.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
						tb.Inlines.Add(dc);
						dc = new System.Windows.Documents.Run();
						dc.FontFamily = fontSettings.TextFamily25;
						dc.Text = ")";
						dc.FontSize = smallFontSize;
						dc.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
						tb.Inlines.Add(dc);
						ChartGrid.Children.Add(tb);
						ExportText.Append(riseSet[rc % 2] + text + "\t");
					}
					else
					{
					    tb = new System.Windows.Controls.TextBlock();
					    tb.FontSize = fontSettings.TextSize23;
					    tb.FontFamily = fontSettings.TextFamily23;
						tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
						System.Windows.Controls.Grid.SetRow(tb, row);
						System.Windows.Controls.Grid.SetColumn(tb, 2);
					    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
						tb.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
						tb.Text = riseSet[rc % 2];
						ChartGrid.Children.Add(tb);
						ExportText.Append(riseSet[rc % 2] + "\t");
					}
				}
				else
				{
				    tb = new System.Windows.Controls.TextBlock();
				    tb.FontSize = fontSettings.TextSize23;
				    tb.FontFamily = fontSettings.TextFamily23;
					tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					System.Windows.Controls.Grid.SetRow(tb, row);
					System.Windows.Controls.Grid.SetColumn(tb, 2);
				    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
				    tb.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
				    tb.Text = riseSet[rc % 2]+text;
					ChartGrid.Children.Add(tb);
				    ExportText.Append(riseSet[rc % 2] + text + "\t");
				}
			}
			// Closes the last year block, covering rows from blockStart through the final entry
			// row.
			AddVerticalSeparators(ref ChartGrid, blockStart, row + 1, lastCol);
		}		
    }
}

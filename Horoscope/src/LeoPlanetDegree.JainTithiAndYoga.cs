/*
 * Fills the shared ChartGrid with one of two tables built from the same per-position data.
 * BuildPanchangGrid2 lays out seven columns and BuildYogaGrid four, both drawing on DayTable
 * (integral slots per position), SignNames2 and string lists expanded from resources. Each method
 * first clears all children, rows and columns of ChartGrid, so whichever runs last decides what is
 * shown. Both overwrite the HeaderLabels and TextFontSize fields, write one header row and ten
 * data rows, and finish by passing the grid and final row count to the separator helpers.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace Horoscope
{
	/// <summary>
	/// Interaction logic for LeoPlanetDegree.xaml
	/// </summary>
	public sealed partial class LeoPlanetDegree : UserControl
	{
		/// <summary>
		/// Rebuilds ChartGrid as a seven-column table: one header row, then one row per position
		/// for ten positions. Each row reads DayTable[i] slots 0 to 5 and PlanetDegrees[i].
		/// </summary>
		private void BuildPanchangGrid2()
		{
			TextBlock tb;
			// sgn starts empty, but each data row assigns it before it is placed in a cell, so no
			// text carries over from one row to the next.
			string sgn = "";
			// Children, rows and columns are all cleared so the seven columns added next do not
			// pile onto those left by an earlier build of either table.
			ChartGrid.Children.Clear();
			ChartGrid.RowDefinitions.Clear();
			ChartGrid.ColumnDefinitions.Clear();
			// A ColumnDefinition with no width set is one star, so the seven columns share the
			// width equally.
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			// j is the current row index: -1 becomes 0 for the header, then rises once per data
			// row to end at 10.
			int j = -1;
			HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangTithi"), ref resources);
			ChartGrid.RowDefinitions.Add(new RowDefinition());
			j++;
			int movCol = 0;
			// Labels 0 to 3 go to columns 0 to 3, then movCol takes an extra step after label 3,
			// so label 4 lands in column 5 and label 5 in column 6. Column 4 stays free for the
			// separate header added below. The loop covers every entry, so the length of the
			// expanded resource list decides how many header cells are made.
			for (byte i = 0; i < HeaderLabels.Length; i++)
			{
				tb = new TextBlock();
				tb.FontSize = fontSettings.TextSize22;
				tb.FontFamily = fontSettings.TextFamily22;
				// Each cell gets its own brush holding the theme colour read at build time, so a
				// later change of colour only shows after the grid is rebuilt.
				tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				Grid.SetRow(tb, j);
				Grid.SetColumn(tb, movCol);
				tb.HorizontalAlignment = HorizontalAlignment.Left;
				tb.VerticalAlignment = VerticalAlignment.Center;
				tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				tb.Text = HeaderLabels[i];
				ChartGrid.Children.Add(tb);
				movCol++;
				if (i == 3)
				{
					movCol++;
				}
			}
			// This fills column 4, the one the header loop skipped, with entry 10 of the
			// PanchangSubOptNm list, which therefore needs at least eleven entries.
			tb = new TextBlock();
			tb.FontSize = fontSettings.TextSize22;
			tb.FontFamily = fontSettings.TextFamily22;
			tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(tb, j);
			Grid.SetColumn(tb, 4);
			tb.HorizontalAlignment = HorizontalAlignment.Left;
			tb.VerticalAlignment = VerticalAlignment.Center;
			tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			tb.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchangSubOptNm"), ref resources)[10];
			ChartGrid.Children.Add(tb);

			// Numeric cells use the full TextSize23 only when SignIndex is 0 or 11, and three
			// points less otherwise; the int cast drops any fraction. Sign and name cells keep
			// TextSize23 in every case.
			if (SignIndex == 0 || SignIndex == 11)
				TextFontSize = (int)fontSettings.TextSize23;
			else
				TextFontSize = (int)(fontSettings.TextSize23 - 3);

			// Always ten rows, so DayTable and PlanetDegrees need at least ten entries, and each
			// DayTable[i] needs at least six slots.
			for (byte i = 0; i < 10; i++)
			{
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				j++;
				tb = new TextBlock();
				tb.FontSize = TextFontSize;
				tb.FontFamily = fontSettings.TextFamily25;
				tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(tb, j);
				Grid.SetColumn(tb, 0);
				tb.HorizontalAlignment = HorizontalAlignment.Left;
				tb.VerticalAlignment = VerticalAlignment.Center;
				tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				// D2 pads to at least two digits, so 7 shows as "07"; this format requires an
				// integral value.
				tb.Text = string.Format("{0:D2}", DayTable[i][0]);
				ChartGrid.Children.Add(tb);

				tb = new TextBlock();
				tb.FontSize = fontSettings.TextSize23;
				tb.FontFamily = fontSettings.TextFamily23;
				tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(tb, j);
				Grid.SetColumn(tb, 1);
				tb.HorizontalAlignment = HorizontalAlignment.Left;
				tb.VerticalAlignment = VerticalAlignment.Center;
				tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				// DayTable[i][1], [2] and [3] are used as indexes into the name arrays and must fall
				// within those arrays' bounds.
				tb.Text = SignNames2[DayTable[i][1]];
				ChartGrid.Children.Add(tb);

				tb = new TextBlock();
				tb.FontSize = fontSettings.TextSize23;
				tb.FontFamily = fontSettings.TextFamily23;
				tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(tb, j);
				Grid.SetColumn(tb, 2);
				tb.HorizontalAlignment = HorizontalAlignment.Left;
				tb.VerticalAlignment = VerticalAlignment.Center;
				tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				tb.Text = KaranaNames[DayTable[i][2]];
				ChartGrid.Children.Add(tb);

				tb = new TextBlock();
				tb.FontSize = fontSettings.TextSize23;
				tb.FontFamily = fontSettings.TextFamily23;
				tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(tb, j);
				Grid.SetColumn(tb, 3);
				tb.HorizontalAlignment = HorizontalAlignment.Left;
				tb.VerticalAlignment = VerticalAlignment.Center;
				tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				tb.Text = YogaNames2[DayTable[i][3]];
				ChartGrid.Children.Add(tb);

				tb = new TextBlock();
				tb.FontSize = TextFontSize;
				tb.FontFamily = fontSettings.TextFamily25;
				tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(tb, j);
				Grid.SetColumn(tb, 4);
				tb.HorizontalAlignment = HorizontalAlignment.Center;
				tb.VerticalAlignment = VerticalAlignment.Center;
				tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				// Column 4 shows slot 5 and column 5 shows slot 4, so the on-screen order is not
				// the slot order; this cell is also centred, unlike the others.
				tb.Text = string.Format("{0:D2}", DayTable[i][5]);
				ChartGrid.Children.Add(tb);

				tb = new TextBlock();
				tb.FontSize = TextFontSize;
				tb.FontFamily = fontSettings.TextFamily25;
				tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(tb, j);
				Grid.SetColumn(tb, 5);
				tb.HorizontalAlignment = HorizontalAlignment.Left;
				tb.VerticalAlignment = VerticalAlignment.Center;
				tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				tb.Text = string.Format("{0:D2}", DayTable[i][4]);
				ChartGrid.Children.Add(tb);

				// A degree of exactly zero is shown as "--" and is not formatted; any other value
				// goes through FormatDegreeMinuteSecond, whose out parameter becomes the cell
				// text.
				if (PlanetDegrees[i] == 0)
				{
					sgn = "--";
				}
				else
				{
					degreeFormatter.FormatDegreeMinuteSecond(PlanetDegrees[i], out sgn);
				}
				tb = new TextBlock();
				tb.FontSize = TextFontSize;
				tb.FontFamily = fontSettings.TextFamily25;
				tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(tb, j);
				Grid.SetColumn(tb, 6);
				tb.HorizontalAlignment = HorizontalAlignment.Left;
				tb.VerticalAlignment = VerticalAlignment.Center;
				tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				tb.Text = sgn;
				ChartGrid.Children.Add(tb);
			}

			// After the loop j is 10, so j + 1 = 11 is the total row count, header included,
			// handed to the separator helpers together with cntr and a one-element array holding
			// 0.
			byte cntr = 5;
			int[] arrCols = new int[1];
			AddVerticalSeparators(ref ChartGrid, 0, j + 1, cntr);
			AddHorizontalSeparators(ref ChartGrid, arrCols, cntr + 1, 1);
			AddHorizontalSeparatorsFrom(ref ChartGrid, 1, cntr + 1, j);
		}
		/// <summary>
		/// Rebuilds ChartGrid as a four-column table of ten positions: number, sign, the numeric
		/// DayTable[i][3], and the name in yogaJain indexed by DayTable[i][2].
		/// </summary>
		private void BuildYogaGrid()
		{
			// Clearing the same ChartGrid replaces whatever BuildPanchangGrid2 put there, columns
			// included.
			ChartGrid.Children.Clear();
			ChartGrid.RowDefinitions.Clear();
			ChartGrid.ColumnDefinitions.Clear();
			// Four equal star columns, since no width is set.
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

			// The index in DayTable[i][2] has to be valid for this list, which is not the list
			// BuildPanchangGrid2 uses for slot 2.
			string[] yogaJain = GlobalState.ExpandTemplateSegments(resources.GetString("JainYogaNm"), ref resources);
			TextBlock tb;
			int j = -1;
			// HeaderLabels is reloaded from the same resource as in BuildPanchangGrid2, but only
			// its first two entries are used here, for columns 0 and 1.
			HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangTithi"), ref resources);
			ChartGrid.RowDefinitions.Add(new RowDefinition());
			j++;
			int movCol = 0;
			for (byte i = 0; i < 2; i++)
			{
				tb = new TextBlock();
				tb.FontSize = fontSettings.TextSize22;
				tb.FontFamily = fontSettings.TextFamily22;
				tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				Grid.SetRow(tb, j);
				Grid.SetColumn(tb, movCol);
				tb.HorizontalAlignment = HorizontalAlignment.Left;
				tb.VerticalAlignment = VerticalAlignment.Center;
				tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				tb.Text = HeaderLabels[i];
				ChartGrid.Children.Add(tb);
				movCol++;
			}
			// Column 2's header is entry 11 of TevaCommonStr and column 3's is entry 11 of
			// PanchangSubOptNm, so both expanded lists need at least twelve entries.
			tb = new TextBlock();
			tb.FontSize = fontSettings.TextSize22;
			tb.FontFamily = fontSettings.TextFamily22;
			tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(tb, j);
			Grid.SetColumn(tb, movCol);
			tb.HorizontalAlignment = HorizontalAlignment.Left;
			tb.VerticalAlignment = VerticalAlignment.Center;
			tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			tb.Text = GlobalState.ExpandTemplateSegments(resources.GetString("TevaCommonStr"), ref resources)[11];
			ChartGrid.Children.Add(tb);
			movCol++;

			tb = new TextBlock();
			tb.FontSize = fontSettings.TextSize22;
			tb.FontFamily = fontSettings.TextFamily22;
			tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(tb, j);
			Grid.SetColumn(tb, movCol);
			tb.HorizontalAlignment = HorizontalAlignment.Left;
			tb.VerticalAlignment = VerticalAlignment.Center;
			tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			tb.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchangSubOptNm"), ref resources)[11];
			ChartGrid.Children.Add(tb);

			// Same font rule as the seven-column table: full TextSize23 for SignIndex 0 or 11,
			// three points less otherwise.
			if (SignIndex == 0 || SignIndex == 11)
				TextFontSize = (int)fontSettings.TextSize23;
			else
				TextFontSize = (int)(fontSettings.TextSize23 - 3);

			// Ten rows are built whatever the data size, so DayTable needs ten entries with at
			// least four slots each; slots 4 and 5 are not read here.
			for (byte i = 0; i < 10; i++)
			{
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				j++;
				tb = new TextBlock();
				tb.FontSize = TextFontSize;
				tb.FontFamily = fontSettings.TextFamily25;
				tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(tb, j);
				Grid.SetColumn(tb, 0);
				tb.HorizontalAlignment = HorizontalAlignment.Left;
				tb.VerticalAlignment = VerticalAlignment.Center;
				tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				tb.Text = string.Format("{0:D2}", DayTable[i][0]);
				ChartGrid.Children.Add(tb);

				tb = new TextBlock();
				tb.FontSize = fontSettings.TextSize23;
				tb.FontFamily = fontSettings.TextFamily23;
				tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(tb, j);
				Grid.SetColumn(tb, 1);
				tb.HorizontalAlignment = HorizontalAlignment.Left;
				tb.VerticalAlignment = VerticalAlignment.Center;
				tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				tb.Text = SignNames2[DayTable[i][1]];
				ChartGrid.Children.Add(tb);

				tb = new TextBlock();
				tb.FontSize = fontSettings.TextSize23;
				tb.FontFamily = fontSettings.TextFamily23;
				tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(tb, j);
				Grid.SetColumn(tb, 2);
				tb.HorizontalAlignment = HorizontalAlignment.Left;
				tb.VerticalAlignment = VerticalAlignment.Center;
				tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				// Slot 3 is shown as a plain number with no padding, whereas BuildPanchangGrid2
				// uses it as an index into YogaNames2.
				tb.Text = DayTable[i][3].ToString();
				ChartGrid.Children.Add(tb);

				tb = new TextBlock();
				tb.FontSize = fontSettings.TextSize23;
				tb.FontFamily = fontSettings.TextFamily23;
				tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(tb, j);
				Grid.SetColumn(tb, 3);
				tb.HorizontalAlignment = HorizontalAlignment.Left;
				tb.VerticalAlignment = VerticalAlignment.Center;
				tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				tb.Text = yogaJain[DayTable[i][2]];
				ChartGrid.Children.Add(tb);
			}

			// cntr is 3 here against 5 in BuildPanchangGrid2; j again ends at 10, so the helpers
			// receive 11 rows.
			byte cntr = 3;
			int[] arrCols = new int[1];
			AddVerticalSeparators(ref ChartGrid, 0, j + 1, cntr);
			AddHorizontalSeparators(ref ChartGrid, arrCols, cntr + 1, 1);
			AddHorizontalSeparatorsFrom(ref ChartGrid, 1, cntr + 1, j);
		}
	}
}

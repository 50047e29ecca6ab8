/*
 * Fills the shared ChartGrid with one of four reference tables covering the 27 nakshatras: an
 * attribute table, a two-column classification table, a lord and pada table, and a notes listing
 * for six selected entries. Each builder first clears all children, rows and columns of ChartGrid,
 * so whichever builder runs last owns the grid. It then adds a header row and one row per entry,
 * with a counter that always holds the index of the newest row. Header text comes from the
 * resource string tPanchNakshatraTable, split by GlobalState.ExpandTemplateSegments into
 * HeaderLabels, and cell text comes from the class's name arrays. Separator helpers run last
 * because they need the finished row count.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Horoscope;
using System.Resources;
using System.Windows.Media.Effects;
using DallaRa;

namespace Horoscope
{
	public sealed partial class LeoPlanetDegree : UserControl
	{
		/// <summary>
		/// Builds a five-column table with one header row and 27 data rows: number, name, and three
		/// attribute cells looked up through the local index tables below, so 28 grid rows in
		/// total.
		/// </summary>
		private void BuildNakshatraTable()
		{
			// Holds values 1 to 3 and is read 1-based, so each value minus one indexes ajab; ajab
			// therefore needs at least three entries.
			ushort[] groupIndexes = new ushort[27] {1, 2, 3, 2, 1, 2, 1, 1, 3, 3, 2,
												 2, 1, 3, 1, 3, 1, 3, 3, 2, 2, 1,
												 3, 3, 2, 2, 1};
			// Holds values 0 to 13 and is used directly as an index into ajal, so ajal needs at
			// least 14 entries; most values appear twice across the 27 positions.
			ushort[] nameIndexes = new ushort[27] {0, 1, 2, 3, 3, 4, 5, 2, 5, 6, 6,
												 7, 8, 9, 8, 9, 10, 10, 4, 11, 12,
												 11, 13, 0, 13, 7, 1};
			// Holds values 1 to 3 in the repeating run 1,2,3,3,2,1 and is read 1-based into ajac,
			// so ajac needs at least three entries.
			ushort[] orderIndexes = new ushort[27] {1, 2, 3, 3, 2, 1, 1, 2, 3, 3, 2,
												 1, 1, 2, 3, 3, 2, 1, 1, 2, 3, 3,
												 2, 1, 1, 2, 3};
			// Removes everything a previous builder placed, including its separators, so row and
			// column indexes below start from zero.
			ChartGrid.Children.Clear();
			ChartGrid.RowDefinitions.Clear();
			ChartGrid.ColumnDefinitions.Clear();
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = Stretch.Uniform;
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			TextBlock textBlock;
			// Starts at -1 so that the increment after each RowDefinitions.Add leaves row equal to
			// the index of the row just added.
			int row = -1;

			// The same resource string feeds all four builders; this table reads labels 0 to 3,
			// the others read 0, 4 and 5 or 0, 6 and 7, so the expansion must yield at least eight
			// segments.
			HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchNakshatraTable"), ref resources);

			ChartGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			textBlock = new TextBlock();
			textBlock.FontSize = fontSettings.TextSize22;
			textBlock.FontFamily = fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, 0);
			// The first header spans columns 0 and 1, covering both the number column and the name
			// column under one label.
			Grid.SetColumnSpan(textBlock, 2);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			textBlock.Text = HeaderLabels[0];
			ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = fontSettings.TextSize22;
			textBlock.FontFamily = fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, 2);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			textBlock.Text = HeaderLabels[1];
			ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = fontSettings.TextSize22;
			textBlock.FontFamily = fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, 3);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			textBlock.Text = HeaderLabels[2];
			ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = fontSettings.TextSize22;
			textBlock.FontFamily = fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, 4);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			textBlock.Text = HeaderLabels[3];
			ChartGrid.Children.Add(textBlock);
			// With SignIndex 0 or 11 the number column uses TextSize21 as is; for any other sign
			// it is three points smaller, so a TextSize21 of 20 gives 20 or 17. The value is
			// truncated to int.
			if ((SignIndex == 0) || (SignIndex == 11))
				TextFontSize = (int)fontSettings.TextSize21;
			else
				TextFontSize = (int)(fontSettings.TextSize21 - 3d);
			ushort index = 0;
			// Each pass adds one grid row and five cells for nakshatra index 0 to 26.
			for (index = 0; index < 27; index++)
			{
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				row++;
				ushort nakshatra = index;
				textBlock = new TextBlock();
				textBlock.FontSize = TextFontSize;
				textBlock.FontFamily = fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				// Numbers are shown 1-based, so index 0 displays as 1 and index 26 as 27.
				textBlock.Text = Convert.ToString((nakshatra + 1));
				ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = fontSettings.TextSize21;
				textBlock.FontFamily = fontSettings.TextFamily21;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 1);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				// NakshatraNames2 is indexed by the 0-based position, so it needs at least 27
				// entries.
				textBlock.Text = NakshatraNames2[nakshatra];
				ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = fontSettings.TextSize23;
				textBlock.FontFamily = fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 2);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				// Example: for index 3, nameIndexes gives 3, so the cell shows ajal[3].
				textBlock.Text = ajal[nameIndexes[nakshatra]];
				ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = fontSettings.TextSize23;
				textBlock.FontFamily = fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 3);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				// Example: for index 2, groupIndexes gives 3, so the cell shows ajab[2].
				textBlock.Text = ajab[groupIndexes[nakshatra] - 1];
				ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = fontSettings.TextSize23;
				textBlock.FontFamily = fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 4);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				// Example: for index 4, orderIndexes gives 2, so the cell shows ajac[1].
				textBlock.Text = ajac[orderIndexes[nakshatra] - 1];
				ChartGrid.Children.Add(textBlock);
			} // for (index = 0;

			// lastColumn is the last zero-based column, here 4 for five columns; row + 1 is the
			// total row count of 28, and lastColumn + 1 is the column count passed to the
			// horizontal helpers.
			int lastColumn = 4;
			AddVerticalSeparatorsByRow(ref ChartGrid, new int[] { 1, 0, 0, 0 }, row + 1, lastColumn);
			AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, lastColumn + 1, 1);
			AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn + 1, row);
		} // BuildNakshatraTable()

		/// <summary>
		/// Builds a four-column table of number, name and two classification cells for the 27
		/// entries, with the same header row and row counting as the first table.
		/// </summary>
		private void BuildNakshatraGanaTable()
		{
			// Holds values 0 to 3 used directly into ajar, so ajar needs at least four entries;
			// the last position goes back to 0.
			ushort[] classIndexes = new ushort[27] {0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1,
												 1, 1, 1, 1, 2, 2, 2, 2, 2, 2, 2,
												 2, 2, 3, 3, 0};
			// Set anew in every pass, because each index matches exactly one of the range tests
			// below.
			ushort groupIndex = 0;
			ChartGrid.Children.Clear();
			ChartGrid.RowDefinitions.Clear();
			ChartGrid.ColumnDefinitions.Clear();
			ushort index;
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = Stretch.Uniform;
			// Four columns, one fewer than the first table, which is why lastColumn is 3 at the
			// end.
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			TextBlock textBlock;
			int row = -1;

			HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchNakshatraTable"), ref resources);
			ChartGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			textBlock = new TextBlock();
			textBlock.FontSize = fontSettings.TextSize22;
			textBlock.FontFamily = fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, 0);
			Grid.SetColumnSpan(textBlock, 2);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			textBlock.Text = HeaderLabels[0];
			ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = fontSettings.TextSize22;
			textBlock.FontFamily = fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, 2);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			// This table reuses labels 0, 4 and 5 of the shared expansion.
			textBlock.Text = HeaderLabels[4];
			ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = fontSettings.TextSize22;
			textBlock.FontFamily = fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, 3);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			textBlock.Text = HeaderLabels[5];
			ChartGrid.Children.Add(textBlock);

			if ((SignIndex == 0) || (SignIndex == 11))
				TextFontSize = (int)fontSettings.TextSize21;
			else
				TextFontSize = (int)(fontSettings.TextSize21 - 3d);
			for (index = 0; index < 27; index++)
			{
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				row++;

				ushort nakshatra = index;

				// The ranges give 0 for indexes 0 to 4, 1 for 5 to 16, 2 for 17 to 25, and 0 again
				// for 26. For example, index 16 gives 1, index 17 gives 2, and the final index 26
				// wraps back to 0.
				if (nakshatra < 5)
					groupIndex = 0;
				if ((nakshatra >= 5) && (nakshatra < 17))
					groupIndex = 1;
				if ((nakshatra >= 17) && (nakshatra < 26))
					groupIndex = 2;
				if (nakshatra == 26)
					groupIndex = 0;

				textBlock = new TextBlock();
				textBlock.FontSize = TextFontSize;
				textBlock.FontFamily = fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				// Uses index directly rather than nakshatra; both hold the same value here.
				textBlock.Text = Convert.ToString((index + 1));
				ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = fontSettings.TextSize21;
				textBlock.FontFamily = fontSettings.TextFamily21;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 1);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				textBlock.Text = NakshatraNames2[index];
				ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = fontSettings.TextSize23;
				textBlock.FontFamily = fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 2);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				// ajap is read only at positions 0 to 2, as chosen by the ranges above.
				textBlock.Text = ajap[groupIndex];
				ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = fontSettings.TextSize23;
				textBlock.FontFamily = fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 3);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				// Example: index 24 gives classIndexes value 3, so the cell shows ajar[3]; index
				// 26 gives 0.
				textBlock.Text = ajar[classIndexes[index]];
				ChartGrid.Children.Add(textBlock);
			}

			// The separator calls match the first table but with a three-element column array and
			// four columns.
			int lastColumn = 3;
			AddVerticalSeparatorsByRow(ref ChartGrid, new int[] { 1, 0, 0 }, row + 1, lastColumn);
			AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, lastColumn + 1, 1);
			AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn + 1, row);
		} // BuildNakshatraGanaTable()

		/// <summary>
		/// Builds a four-column table of number, name, lord name and a joined list of four pada
		/// entries for each of the 27 entries.
		/// </summary>
		private void BuildPadaTable()
		{
			// Reset to empty at the start of every row, so text never carries over from the
			// previous entry.
			string padaText = "";
			ChartGrid.Children.Clear();
			ChartGrid.RowDefinitions.Clear();
			ChartGrid.ColumnDefinitions.Clear();
			ushort nakshatra, lord, pada;
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = Stretch.Uniform;
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			TextBlock textBlock;
			int row = -1;

			HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchNakshatraTable"), ref resources);
			ChartGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			textBlock = new TextBlock();
			textBlock.FontSize = fontSettings.TextSize22;
			textBlock.FontFamily = fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, 0);
			Grid.SetColumnSpan(textBlock, 2);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			textBlock.Text = HeaderLabels[0];
			ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = fontSettings.TextSize22;
			textBlock.FontFamily = fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, 2);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			// This table reuses labels 0, 6 and 7 of the shared expansion.
			textBlock.Text = HeaderLabels[6];
			ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = fontSettings.TextSize22;
			textBlock.FontFamily = fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, 3);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
			textBlock.Text = HeaderLabels[7];
			ChartGrid.Children.Add(textBlock);

			if ((SignIndex == 0) || (SignIndex == 11))
				TextFontSize = (int)fontSettings.TextSize21;
			else
				TextFontSize = (int)(fontSettings.TextSize21 - 3d);
			ushort index;
			for (index = 0; index < 27; index++)
			{
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				row++;

				nakshatra = index;

				// DallaRa.Astronomy.nLord receives the 1-based number, 1 to 27, and its result is
				// used as an index into planetNames, so it must lie within that array.
				lord = DallaRa.Astronomy.nLord((ushort)(nakshatra + 1));

				textBlock = new TextBlock();
				textBlock.FontSize = TextFontSize;
				textBlock.FontFamily = fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				textBlock.Text = Convert.ToString((nakshatra + 1));
				ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = fontSettings.TextSize21;
				textBlock.FontFamily = fontSettings.TextFamily21;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 1);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				textBlock.Text = NakshatraNames2[nakshatra];
				ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = fontSettings.TextSize23;
				textBlock.FontFamily = fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 2);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				textBlock.Text = planetNames[lord];
				ChartGrid.Children.Add(textBlock);
				padaText = string.Empty;
				// Appends the four ajam entries that belong to this row, with DateSeparator only
				// between them, giving three separators and no trailing one.
				for (pada = 0; pada < 4; pada++)
				{
					// Four consecutive slots per entry: index 0 reads ajam[0] to ajam[3], and
					// index 2 reads ajam[8] to ajam[11], so ajam needs at least 108 entries for
					// index 26.
					padaText = padaText + ajam[(nakshatra * 4) + pada];
					// Skipping the separator after pada 3 leaves the text ending on the last pada
					// entry.
					if (pada < 3)
						padaText = padaText + DateSeparator;
				} // Loop

				textBlock = new TextBlock();
				textBlock.FontSize = fontSettings.TextSize23;
				textBlock.FontFamily = fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 3);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				textBlock.Text = padaText;
				ChartGrid.Children.Add(textBlock);
			} // for (index = 0;

			// Same separator layout as the classification table, since both have four columns and
			// 28 rows.
			int lastColumn = 3;
			AddVerticalSeparatorsByRow(ref ChartGrid, new int[] { 1, 0, 0 }, row + 1, lastColumn);
			AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, lastColumn + 1, 1);
			AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn + 1, row);
		} // BuildPadaTable()

		/// <summary>
		/// Builds a single-column listing of six blocks; each block is a header row holding a name
		/// and then one row per note line, each with its own separator.
		/// </summary>
		private void BuildGandmoolTable()
		{
			// Selects six positions in NakshatraNames3, one per block; the order must stay in step
			// with the switch below, which loads that block's notes.
			byte[] headerIndexes = new byte[] { 0, 8, 9, 17, 18, 26 };
			// Stays null until the switch assigns it; each of the six passes hits a case, so notes
			// is set before the inner loop reads its length.
			string[] notes = null;
			ChartGrid.Children.Clear();
			ChartGrid.RowDefinitions.Clear();
			ChartGrid.ColumnDefinitions.Clear();
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = Stretch.Uniform;
			// Only one column exists, so every header and note takes the full width, and the
			// separator helpers are given a column count of 1.
			ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			TextBlock textBlock;
			int row = -1;

			HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchNakshatraTable"), ref resources);
			// Same sign-based rule as the other tables but based on TextSize23; it applies only to
			// the line-number run, while the other runs keep TextSize23.
			if ((SignIndex == 0) || (SignIndex == 11))
				TextFontSize = (int)fontSettings.TextSize23;
			else
				TextFontSize = (int)(fontSettings.TextSize23 - 3d);
			Run run;
			byte gandmool = 0;
			// gandmool runs from 0 to 5 and drives both the note resource choice and the header
			// position, so adding a block means extending headerIndexes and the switch together.
			for (gandmool = 0; gandmool < 6; gandmool++)
			{
				byte selector = gandmool;
				// Each case expands a different resource string into a list of note lines; the
				// number of segments decides how many rows the block gets.
				switch (selector)
				{
					case 0:
						notes = GlobalState.ExpandTemplateSegments(resources.GetString("GandmoolLongAshwani"), ref resources);
						break;
					case 1:
						notes = GlobalState.ExpandTemplateSegments(resources.GetString("GandmoolLongAshlesha"), ref resources);
						break;
					case 2:
						notes = GlobalState.ExpandTemplateSegments(resources.GetString("GandmoolLongMgha"), ref resources);
						break;
					case 3:
						notes = GlobalState.ExpandTemplateSegments(resources.GetString("GandmoolLongJyeshtha"), ref resources);
						break;
					case 4:
						notes = GlobalState.ExpandTemplateSegments(resources.GetString("GandmoolLongMool"), ref resources);
						break;
					case 5:
						notes = GlobalState.ExpandTemplateSegments(resources.GetString("GandmoolLongRavti"), ref resources);
						break;
				}
				ChartGrid.RowDefinitions.Add(new RowDefinition());
				row++;

				textBlock = new TextBlock();
				textBlock.FontSize = fontSettings.TextSize22;
				textBlock.FontFamily = fontSettings.TextFamily22;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
				// Example: gandmool 1 reads NakshatraNames3[8], and gandmool 5 reads
				// NakshatraNames3[26].
				textBlock.Text = NakshatraNames3[headerIndexes[gandmool]];
				ChartGrid.Children.Add(textBlock);

				// Draws a separator for the block's header row, passing its row index and a column
				// count of 1.
				AddHorizontalSeparators(ref ChartGrid, new int[] { row }, 1, 1);

				int line;
				// Adds one grid row per note line, so the total row count depends on the expanded
				// resources rather than a fixed 27.
				for (line = 0; line < notes.Length; line++)
				{
					ChartGrid.RowDefinitions.Add(new RowDefinition());
					row++;

					textBlock = new TextBlock();
					Grid.SetRow(textBlock, row);
					Grid.SetColumn(textBlock, 0);
					textBlock.HorizontalAlignment = HorizontalAlignment.Left;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
					run = new Run();
					run.FontFamily = fontSettings.TextFamily23;
					// Takes segment 5 of the expanded GandmoolLongNote string as the leading label
					// of every note line, so that expansion must have at least six segments.
					run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("GandmoolLongNote"), ref resources)[5];
					run.FontSize = fontSettings.TextSize23;
					run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					textBlock.Inlines.Add(run);
					run = new Run();
					run.FontFamily = fontSettings.TextFamily25;
					// Numbers lines within each block from 1, producing "-1 ", "-2 " and so on;
					// numbering restarts for every block because line resets to 0.
					run.Text = ("-" + (line + 1).ToString() + " ");
					run.FontSize = TextFontSize;
					run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					textBlock.Inlines.Add(run);
					run = new Run();
					run.FontFamily = fontSettings.TextFamily23;
					run.Text = notes[line];
					run.FontSize = fontSettings.TextSize23;
					run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					textBlock.Inlines.Add(run);
					// All three runs share one TextBlock, so the label, the number and the note
					// text sit on one line with their separate fonts.
					ChartGrid.Children.Add(textBlock);
					// Called once per note line with the current row and row + 1, so each note row
					// gets its own separator instead of one call after the loop.
					AddHorizontalSeparatorsFrom(ref ChartGrid, row, 1, row + 1);
				} // Loop
			} // for (gandmool = 0;
		} // BuildGandmoolTable()
	} // class
} // namespace

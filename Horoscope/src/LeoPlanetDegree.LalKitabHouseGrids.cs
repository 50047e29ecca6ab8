/*
 * Builds three tables in the shared ChartGrid: a twelve-row list keyed by house number, a
 * twelve-row status list, and a nine-by-nine symbol matrix with a legend. The three methods follow
 * one pattern. Each clears the grid's children, rows and columns. It then adds fixed columns and
 * fills a header row from a resource string expanded into HeaderLabels. It sets TextFontSize from
 * SignIndex, appends one RowDefinition per data row, and finishes with the three separator
 * helpers. The methods overwrite the same ChartGrid, HeaderLabels and TextFontSize fields, so the
 * grid shows whichever method ran last.
 */
using Newtonsoft.Json;
using System;
using System.Windows.Controls;
using System.Windows;
using System.Data;
using System.Resources;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Documents;

namespace Horoscope
{
	public sealed partial class LeoPlanetDegree : UserControl, IComponentConnector
	{
		/// <summary>
		/// Fills ChartGrid with four columns, two header rows and twelve data rows, 14 rows in all.
		/// Each data row i shows the number i + 1, then names looked up in planetNames through four
		/// parallel twelve-entry tables (p, b with e, and s). Every value in these tables is used
		/// as an index into planetNames, so planetNames needs at least ten entries, because the
		/// largest value is 9.
		/// </summary>
		private void BuildHousePositionGrid()
		{
			// b and e are read together for column 2. A zero in e means that row shows only the b
			// entry, so e's zeros act as "no second name".
			byte[] b = new byte[]
			{
				1,
				5,
				3,
				2,
				5,
				4,
				6,
				3,
				5,
				7,
				7,
				5
			};
			byte[] e = new byte[]
			{
				0,
				0,
				0,
				0,
				0,
				9,
				4,
				7,
				0,
				0,
				0,
				8
			};
			// p supplies column 1 and s supplies column 3, one entry per row, with index i running
			// from 0 to 11.
			byte[] p = new byte[]
			{
				3,
				6,
				4,
				2,
				1,
				4,
				6,
				3,
				5,
				7,
				7,
				5
			};
			byte[] s = new byte[]
			{
				3,
				2,
				4,
				2,
				1,
				9,
				6,
				2,
				7,
				7,
				5,
				8
			};
			// Clearing children, rows and columns first is needed because ChartGrid is reused by
			// every builder; without it, rows and cells from the previous table would stay
			// alongside the new ones.
			this.ChartGrid.Children.Clear();
			this.ChartGrid.RowDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Clear();
			string text2;
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			// num is the index of the row being filled. It starts at -1 and is incremented right
			// after each RowDefinition is added, so it always equals the last row index. At the
			// end of this method it is 13.
			int num = -1;
			// The header texts come from one resource string expanded into a list. This method
			// reads entries 0 to 6, so the expansion must yield at least seven labels or the
			// indexing fails.
			this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tLKHousePosition"), ref this.resources);
			this.ChartGrid.RowDefinitions.Add(new RowDefinition());
			num++;
			// First header row: labels 0 to 3 go into columns 0 to 3 in the header font and
			// ThemeColor03.
			TextBlock textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, num);
			Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[0];
			this.ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, num);
			Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[1];
			this.ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, num);
			Grid.SetColumn(textBlock, 2);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[2];
			this.ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, num);
			Grid.SetColumn(textBlock, 3);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[3];
			this.ChartGrid.Children.Add(textBlock);
			// Second header row has only three cells: labels 4, 5 and 6 go to columns 0, 2 and 3,
			// and column 1 stays empty.
			this.ChartGrid.RowDefinitions.Add(new RowDefinition());
			num++;
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, num);
			Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[4];
			this.ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, num);
			Grid.SetColumn(textBlock, 2);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[5];
			this.ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, num);
			Grid.SetColumn(textBlock, 3);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[6];
			this.ChartGrid.Children.Add(textBlock);
			// SignIndex 0 or 11 keeps the full TextSize23, and any other value uses 3 points less,
			// truncated to int. For example, 20.5 gives 20 in the first case and 17 otherwise.
			// Here the result only sizes the house-number column.
			if ((this.SignIndex == 0 || this.SignIndex == 11) ? true : false)
			{
				this.TextFontSize = (int)this.fontSettings.TextSize23;
			}
			else
			{
				this.TextFontSize = (int)(this.fontSettings.TextSize23 - 3.0);
			}
			// One row per entry of the tables, with i from 0 to 11; the row index continues from
			// the two header rows, so entry i lands in row i + 2.
			for (int i = 0; i < 12; i++)
			{
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				num++;
				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.TextFontSize;
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				// The number shown is i + 1, so the rows read 1 to 12 while the tables stay
				// zero-based.
				textBlock.Text = Convert.ToString(i + 1);
				this.ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 1);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.planetNames[(int)p[i]];
				this.ChartGrid.Children.Add(textBlock);
				// When e[i] is non-zero the cell joins two names with DateSeparator. For i = 5,
				// b[5] is 4 and e[5] is 9, giving planetNames[4] + DateSeparator + planetNames[9].
				// For i = 0, e[0] is 0, so only planetNames[1] is shown.
				if (e[i] != 0)
				{
					text2 = this.planetNames[(int)b[i]] + this.DateSeparator + this.planetNames[(int)e[i]];
				}
				else
				{
					text2 = this.planetNames[(int)b[i]];
				}
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 2);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = text2;
				this.ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 3);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.planetNames[(int)s[i]];
				this.ChartGrid.Children.Add(textBlock);
			}
			// num2 is the last column index, 3. The separator calls use num + 1 (14, the row
			// count) and num2 + 1 (4, the column count).
			int num2 = 3;
			this.AddVerticalSeparators(ref this.ChartGrid, 0, num + 1, num2);
			// Passes the single row index 0 with count 1, then the call below covers rows 1 up to
			// num, the last data row.
			this.AddHorizontalSeparators(ref this.ChartGrid, new int[] { 0 }, num2 + 1, 1);
			this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, num2 + 1, num);
		}

		/// <summary>
		/// Fills ChartGrid with four columns, one header row and twelve rows numbered 1 to 12, 13
		/// rows in all. Column 1 depends on Flags, and columns 2 and 3 come from two pairs of
		/// 13-entry tables. Empty cells show "--" instead of a name.
		/// </summary>
		private void BuildHouseStatusGrid()
		{
			// The tables have 13 entries so the loop's house number i (1 to 12) indexes them
			// directly; entry 0 is never read.
			byte[] b = new byte[]
			{
				0,
				1,
				2,
				8,
				5,
				0,
				4,
				7,
				0,
				9,
				3,
				0,
				6
			};
			// e is all zeros except rows 6 and 12, so only those two rows can show a joined pair
			// in column 2.
			byte[] e = new byte[13];
			e[6] = 8;
			e[12] = 9;
			byte[] p = new byte[]
			{
				0,
				7,
				0,
				9,
				3,
				0,
				6,
				1,
				2,
				8,
				5,
				0,
				4
			};
			// s is likewise zero except rows 6 and 12, which decides where column 3 shows a joined
			// pair.
			byte[] s = new byte[13];
			s[6] = 9;
			s[12] = 8;
			string text;
			this.ChartGrid.Children.Clear();
			this.ChartGrid.RowDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Clear();
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			TextBlock textBlock;
			int num = -1;
			// Only the first four labels, indexes 0 to 3, are read here, so this resource needs at
			// least four segments.
			this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tLKHouseStatus"), ref this.resources);
			this.ChartGrid.RowDefinitions.Add(new RowDefinition());
			num++;
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, num);
			Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[0];
			this.ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, num);
			Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[1];
			this.ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, num);
			Grid.SetColumn(textBlock, 2);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[2];
			this.ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, num);
			Grid.SetColumn(textBlock, 3);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[3];
			this.ChartGrid.Children.Add(textBlock);
			// Same size rule as in the first grid: full TextSize23 for SignIndex 0 or 11, 3 points
			// smaller otherwise; it again applies only to the number column.
			if ((this.SignIndex == 0 || this.SignIndex == 11) ? true : false)
			{
				this.TextFontSize = (int)this.fontSettings.TextSize23;
			}
			else
			{
				this.TextFontSize = (int)(this.fontSettings.TextSize23 - 3.0);
			}
			// The loop runs from 1 to 12 inclusive, so the row index num ends at 12, with the
			// header at row 0.
			for (int i = 1; i <= 12; i++)
			{
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				num++;
				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.TextFontSize;
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = i.ToString();
				this.ChartGrid.Children.Add(textBlock);
				// Flags is indexed by house number, from 1 to 12, so it needs at least 13 entries.
				// Only a value of exactly 1 shows the first entry of ajch; any other value shows
				// "--".
				if (this.Flags[i] == 1)
				{
					text = this.ajch[0];
				}
				else
				{
					text = "--";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 1);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = text;
				this.ChartGrid.Children.Add(textBlock);
				// Column 2 checks three cases in order. First, a non-zero e joins two names. Next,
				// a non-zero b shows one name. Otherwise the cell shows "--". For i = 12, e[12] is
				// 9 and b[12] is 6, giving planetNames[6] + DateSeparator + planetNames[9]. For i
				// = 5, both are 0, giving "--".
				if (e[i] != 0)
				{
					text = this.planetNames[(int)b[i]] + this.DateSeparator + this.planetNames[(int)e[i]];
				}
				else if (b[i] != 0)
				{
					text = this.planetNames[(int)b[i]];
				}
				else
				{
					text = "--";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 2);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = text;
				this.ChartGrid.Children.Add(textBlock);
				// Column 3 uses the same three cases with p and s. For i = 12, s[12] is 8 and
				// p[12] is 4, giving planetNames[4] + DateSeparator + planetNames[8]. For i = 2,
				// p[2] is 0 and s[2] is 0, giving "--".
				if (s[i] != 0)
				{
					text = this.planetNames[(int)p[i]] + this.DateSeparator + this.planetNames[(int)s[i]];
				}
				else if (p[i] != 0)
				{
					text = this.planetNames[(int)p[i]];
				}
				else
				{
					text = "--";
				}
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 3);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = text;
				this.ChartGrid.Children.Add(textBlock);
			}
			// The separator layout matches the first grid: 3 is the last column index, and num + 1
			// = 13 is the row count.
			int num2 = 3;
			this.AddVerticalSeparators(ref this.ChartGrid, 0, num + 1, num2);
			this.AddHorizontalSeparators(ref this.ChartGrid, new int[] { 0 }, num2 + 1, 1);
			this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, num2 + 1, num);
		}

		/// <summary>
		/// Fills ChartGrid with ten columns: a label column and nine matrix columns. Below a header
		/// row come nine rows of one-character symbols taken from AspectMatrix, and a final legend
		/// row explains three of the symbols. Row and column labels both come from aizg entries 1
		/// to 9, so the matrix is read with the same order along both axes.
		/// </summary>
		private void BuildFriendshipGrid()
		{
			// The symbol table is indexed by the AspectMatrix value, so each matrix value must be
			// 0 to 3. The value 0 maps to a blank space, so cells with 0 look empty.
			string[] array = new string[4];
			array[0] = " ";
			array[1] = ":";
			array[2] = "-";
			array[3] = "+";
			string text;
			this.ChartGrid.Children.Clear();
			this.ChartGrid.RowDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Clear();
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
			// Ten columns: column 0 holds the row labels, and columns 1 to 9 hold matrix cells for
			// aizg entries 1 to 9.
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			TextBlock textBlock;
			int num = -1;
			// HeaderLabels is filled from this resource, but it is read only in the legend row
			// (entries 0 to 2). The header row itself uses ajag and aizg.
			this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tLKFriendship"), ref this.resources);
			this.ChartGrid.RowDefinitions.Add(new RowDefinition());
			num++;
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, num);
			Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			// The corner cell takes the first entry of ajag. The header cells in this grid are
			// left-aligned, unlike the centred cells of the other two grids.
			textBlock.Text = this.ajag[0];
			this.ChartGrid.Children.Add(textBlock);
			// Header columns 1 to 9 take aizg[1] to aizg[9], so aizg needs at least ten entries.
			// Entry 0 is not read here.
			for (int num2 = 1; num2 <= 9; num2++)
			{
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize22;
				textBlock.FontFamily = this.fontSettings.TextFamily22;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, num2);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.aizg[num2];
				this.ChartGrid.Children.Add(textBlock);
			}
			// Here TextFontSize sizes the matrix symbols and the legend symbols rather than a
			// number column. It is TextSize23 for SignIndex 0 or 11 and 3 less otherwise.
			if (this.SignIndex == 0 || this.SignIndex == 11)
			{
				this.TextFontSize = (int)this.fontSettings.TextSize23;
			}
			else
			{
				this.TextFontSize = (int)(this.fontSettings.TextSize23 - 3.0);
			}
			// num3 is the zero-based matrix row. Its label is aizg[num3 + 1], so it lines up with
			// the header label above column num3 + 1.
			for (int num3 = 0; num3 < 9; num3++)
			{
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				num++;
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize21;
				textBlock.FontFamily = this.fontSettings.TextFamily21;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.aizg[num3 + 1];
				this.ChartGrid.Children.Add(textBlock);
				// AspectMatrix[num3][num4] goes into column num4 + 1. For example, row 0, entry 2
				// lands in grid row 1, column 3. Each inner array must hold at least nine values.
				for (int num4 = 0; num4 < 9; num4++)
				{
					text = array[(int)this.AspectMatrix[num3][num4]];
					textBlock = new TextBlock();
					textBlock.FontSize = (double)this.TextFontSize;
					textBlock.FontFamily = this.fontSettings.TextFamily25;
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					Grid.SetRow(textBlock, num);
					Grid.SetColumn(textBlock, num4 + 1);
					textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = text;
					this.ChartGrid.Children.Add(textBlock);
				}
			}
			// Legend row after the nine matrix rows. At this point num becomes 10.
			this.ChartGrid.RowDefinitions.Add(new RowDefinition());
			num++;
			// Three legend cells start at columns 0, 3 and 6 and each spans three columns,
			// covering columns 0 to 8. For num5 = 1, the cell starts at column 3 and pairs symbol
			// array[2] with HeaderLabels[1].
			for (int num5 = 0; num5 < 3; num5++)
			{
				textBlock = new TextBlock();
				Grid.SetRow(textBlock, num);
				Grid.SetColumn(textBlock, num5 * 3);
				Grid.SetColumnSpan(textBlock, 3);
				textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				Run run = new Run();
				run.FontFamily = this.fontSettings.TextFamily25;
				// The legend skips array[0], the blank symbol, and shows symbols 1 to 3. Each
				// symbol is padded with three spaces before its label.
				run.Text = array[num5 + 1] + "   ";
				run.FontSize = (double)this.TextFontSize;
				run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				textBlock.Inlines.Add(run);
				run = new Run();
				run.FontFamily = this.fontSettings.TextFamily23;
				// The label run uses TextSize23 directly, while the symbol run uses TextFontSize,
				// so only the symbol shrinks for other SignIndex values.
				run.Text = this.HeaderLabels[num5];
				run.FontSize = this.fontSettings.TextSize23;
				run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				textBlock.Inlines.Add(run);
				this.ChartGrid.Children.Add(textBlock);
			}
			// 9 is the last column index. Unlike the other two grids, these calls pass num (10)
			// rather than num + 1, and num - 1 (9), the last matrix row, as the horizontal limits;
			// the legend row is index 10.
			int num6 = 9;
			this.AddVerticalSeparators(ref this.ChartGrid, 0, num, num6);
			// Row indexes 0 and 9 are passed with count 2, and the call below covers rows 1 to 9.
			this.AddHorizontalSeparators(ref this.ChartGrid, new int[] { 0, num - 1 }, num6 + 1, 2);
			this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, num6 + 1, num - 1);
		}
	}
}

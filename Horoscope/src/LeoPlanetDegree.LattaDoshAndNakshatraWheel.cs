/*
 * Builds localized astrology reference tables inside the shared ChartGrid, one table per builder
 * method, replacing whatever the grid showed before. Each builder clears the grid's children, rows
 * and columns, adds a fixed number of columns and puts a header row at row 0. It then appends one
 * RowDefinition per data row and advances a running row counter, filling cells from name arrays
 * held in fields through hard-coded index tables. Styling comes from fontSettings and
 * GlobalState.FontScheme. Each builder ends by drawing separators with helpers that take the grid
 * by ref and receive row + 1 as the row count. The builders share the grid and HeaderLabels, which
 * each overwrites, so the name arrays must be filled before any builder runs.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation;
using System.Windows.Media;
using CityDB;
using System.Data;
using Horoscope;
using System.Windows.Media.TextFormatting;


namespace Horoscope
{
	public sealed partial class LeoPlanetDegree : UserControl
	{
		/// <summary>
		/// Read at indexes 1 through 8 by the Lattadi table and at 1 and 2 for column headers, so
		/// it needs at least nine entries.
		/// </summary>
		private string[] planetNames;
		/// <summary>
		/// Zero-based sign names; the Kranti Samya table subtracts 1 from its 1-based sign numbers
		/// before indexing here.
		/// </summary>
		private string[] signNames;
		/// <summary>
		/// Indexed 0 through 26 by the wheel table, so it must hold 27 names in wheel order.
		/// </summary>
		private string[] NakshatraNames2;
		/// <summary>
		/// Indexed by the three lookup arrays in BuildMuhutatTripleTable, whose largest value is
		/// 27, so it needs at least 28 entries.
		/// </summary>
		private string[] ChakraNames;
		/// <summary>
		/// Filled by BuildLattadiDoshTable from a resource string; only its first eight entries are
		/// shown.
		/// </summary>
		private string[] kickedNakshatraNames;
		/// <summary>
		/// Placed between two sign names, with a space on each side, in the Kranti Samya rows.
		/// </summary>
		private string LabelSeparator;
		private ThemePalette fontSettings;
		/// <summary>
		/// Stored as an int, so a fractional TextSize23 is truncated, e.g. 14.5 becomes 14 and the
		/// reduced size 11.5 becomes 11.
		/// </summary>
		private int kickedFontSize;
		/// <summary>
		/// Three-column table with one header row and eight planet rows; each row shows a planet
		/// name, the matching kicked nakshatra name and an alternating direction label.
		/// </summary>
		private void BuildLattadiDoshTable()
		{
			this.ChartGrid.Children.Clear();
			this.ChartGrid.Children.Clear();
			// Row and column definitions are cleared along with the children; otherwise
			// definitions left by an earlier table would remain and shift every Grid.SetRow index
			// used below.
			this.ChartGrid.RowDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Clear();
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = Stretch.Uniform;
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			TextBlock textBlock;
			// Starts at -1 so the first increment yields row 0; afterwards row is always the index
			// of the last row added, and row + 1 is the row count.
			int row = -1;
			this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("TableLattadiDoshRuleNm"), ref this.resources);
			this.ChartGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			int i;
			// One header cell per label, placed by its position; the grid has three columns, so
			// the resource is expected to yield three labels.
			for (i = 0; i < this.HeaderLabels.Length; i++)
			{
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize22;
				textBlock.FontFamily = this.fontSettings.TextFamily22;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, i);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.HeaderLabels[i];
				this.ChartGrid.Children.Add(textBlock);
			}
			// Sign index 0 or 11 uses the full TextSize23; any other sign uses a size three points
			// smaller, e.g. 14 versus 11.
			if (this.SignIndex == 0 || this.SignIndex == 11)
			{
				this.kickedFontSize = (int)this.fontSettings.TextSize23;
			}
			else
			{
				this.kickedFontSize = (int)(this.fontSettings.TextSize23 - 3.0);
			}
			this.kickedNakshatraNames = GlobalState.ExpandTemplateSegments(this.resources.GetString("NakshatraKickedNm"), ref this.resources);
			string[] directionNames = GlobalState.ExpandTemplateSegments(this.resources.GetString("AstroTransitDirectionNm"), ref this.resources);
			int j;
			// Eight data rows; planetNames is offset by one, so row 0 shows planetNames[1] and row
			// 7 shows planetNames[8].
			for (j = 0; j < 8; j++)
			{
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				row++;
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize21;
				textBlock.FontFamily = this.fontSettings.TextFamily21;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.planetNames[j + 1];
				this.ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = (double)this.kickedFontSize;
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 1);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.kickedNakshatraNames[j];
				this.ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 2);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				// Direction labels alternate by row parity: even j shows directionNames[0] and odd
				// j shows directionNames[1], e.g. j = 3 gives index 1.
				textBlock.Text = directionNames[j % 2];
				this.ChartGrid.Children.Add(textBlock);
			}
			int lastColumn = 2;
			// Receives row + 1, which is 9 here (header plus eight planets), as the row count, and
			// lastColumn 2 as the last column index.
			this.AddVerticalSeparators(ref this.ChartGrid, 0, row + 1, lastColumn);
			ref Grid grid = ref this.ChartGrid;
			// A one-element int array holds 0, so the only row passed is the header row;
			// lastColumn + 1 gives the three-column width.
			int[] separatorRows = new int[1];
			this.AddHorizontalSeparators(ref grid, separatorRows, lastColumn + 1, 1);
			// Separators for the data rows start at row 1 and run up to the last row index.
			this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, lastColumn + 1, row);
		}

		/// <summary>
		/// Two-column table: the header pairs planetNames[2] and planetNames[1] with
		/// HeaderLabels[12], and eleven rows each list one nakshatra and six related nakshatra
		/// names.
		/// </summary>
		private void BuildMuhutatCombinationTable()
		{
			this.ChartGrid.Children.Clear();
			this.ChartGrid.Children.Clear();
			this.ChartGrid.RowDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Clear();
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = Stretch.Uniform;
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			TextBlock textBlock;
			int row = -1;
			this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchMuhutatTableHead"), ref this.resources);
			this.ChartGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = HorizontalAlignment.Left;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.planetNames[2] + " " + this.HeaderLabels[12];
			this.ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.planetNames[1] + " " + this.HeaderLabels[12];
			this.ChartGrid.Children.Add(textBlock);
			// Row labels: entry k names the nakshatra shown in row k + 1, and its six related
			// names come from switch case k below.
			int[] nakshatraIndexes = new int[]
			{
				3, 4, 9, 11, 12, 14, 16, 18, 20, 25,
				26
			};
			// Reused across rows and sized 11, but only the first six slots are read when the text
			// is joined.
			int[] combinationIndexes = new int[11];
			int index = 0;
			int part = 0;
			string[] parts = null;
			string combination = "";
			string indexList = "";
			index = 0;
			while (index <= 10)
			{
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				row++;
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize21;
				textBlock.FontFamily = this.fontSettings.TextFamily21;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.NakshatraNames2[nakshatraIndexes[index]];
				this.ChartGrid.Children.Add(textBlock);
				// Each case is a comma-separated list of zero-based NakshatraNames2 indexes; case
				// 0 selects names 5, 6, 23, 10, 13 and 18 for the row of nakshatra 3.
				switch (index)
				{
				case 0:
					indexList = "5,6,23,10,13,18";
					break;
				case 1:
					indexList = "4,5,17,22,9,12";
					break;
				case 2:
					indexList = "0,4,17,7,12,26";
					break;
				case 3:
					indexList = "2,5,15,10,11,24";
					break;
				case 4:
					indexList = "1,4,23,24,14,9";
					break;
				case 5:
					indexList = "2,21,22,7,12,26";
					break;
				case 6:
					indexList = "0,5,20,10,19,24";
					break;
				case 7:
					indexList = "3,17,22,8,18,25";
					break;
				case 8:
					indexList = "1,6,23,15,16,20";
					break;
				case 9:
					indexList = "1,23,15,11,18,10";
					break;
				case 10:
					indexList = "0,9,22,17,14,10";
					break;
				}
				parts = indexList.Split(new char[]
				{
					','
				});
				part = 0;
				// Convert.ToInt32 throws FormatException if an item is not a whole number, so the
				// lists must hold digits and commas only.
				while (part < parts.Length)
				{
					combinationIndexes[part] = Convert.ToInt32(parts[part]);
					part++;
				}
				combination = "";
				part = 0;
				// Joins exactly six names, so every list must supply at least six numbers; the
				// first name goes in alone and later ones are prefixed with DateSeparator, giving
				// "A" + sep + "B" and so on.
				while (part < 6)
				{
					if (combination == "")
					{
						combination = this.NakshatraNames2[combinationIndexes[part]];
					}
					else
					{
						combination = combination + this.DateSeparator + this.NakshatraNames2[combinationIndexes[part]];
					}
					part++;
				}
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 1);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = combination;
				this.ChartGrid.Children.Add(textBlock);
				index++;
			}
			int lastColumn = 1;
			this.AddVerticalSeparators(ref this.ChartGrid, 0, row + 1, lastColumn);
			ref Grid grid = ref this.ChartGrid;
			int[] separatorRows = new int[1];
			this.AddHorizontalSeparators(ref grid, separatorRows, lastColumn + 1, 1);
			this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, lastColumn + 1, row);
		}

		/// <summary>
		/// Eight-column wheel: for each of the 27 nakshatras it writes two grid rows, listing
		/// thirteen nakshatras found at fixed offsets from it around the wheel.
		/// </summary>
		private void BuildNakshatraWheelTable()
		{
			this.ChartGrid.Children.Clear();
			this.ChartGrid.Children.Clear();
			this.ChartGrid.RowDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Clear();
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = Stretch.Uniform;
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			TextBlock textBlock;
			int row = -1;
			this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchMuhutatTableHead"), ref this.resources);
			this.ChartGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = HorizontalAlignment.Left;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[0];
			this.ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, 1);
			// The planet header spans columns 1 through 7, the seven target columns of each row.
			Grid.SetColumnSpan(textBlock, 7);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.planetNames[2] + " " + this.HeaderLabels[12];
			this.ChartGrid.Children.Add(textBlock);
			// Thirteen forward offsets; each is added to the nakshatra's index and wrapped modulo
			// 27.
			int[] offsets = new int[]
			{
				4, 6, 7, 9, 13, 14, 17, 18, 20, 21,
				22, 23, 24
			};
			int nakshatra = 0;
			int target = 0;
			int column = 0;
			nakshatra = 0;
			while (nakshatra < 27)
			{
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				row++;
				column = 0;
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize21;
				textBlock.FontFamily = this.fontSettings.TextFamily21;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, column);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.NakshatraNames2[nakshatra];
				this.ChartGrid.Children.Add(textBlock);
				column++;
				for (int i = 0; i < 13; i++)
				{
					// A single subtraction is enough for the wrap because the largest sum is 26 +
					// 24 = 50, which becomes 23; for example, nakshatra 20 with offset 9 gives 29,
					// which becomes 2.
					if (nakshatra + offsets[i] > 26)
					{
						target = nakshatra + offsets[i] - 27;
					}
					else
					{
						target = nakshatra + offsets[i];
					}
					textBlock = new TextBlock();
					textBlock.FontSize = this.fontSettings.TextSize23;
					textBlock.FontFamily = this.fontSettings.TextFamily23;
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					Grid.SetRow(textBlock, row);
					Grid.SetColumn(textBlock, column);
					textBlock.HorizontalAlignment = HorizontalAlignment.Center;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = this.NakshatraNames2[target];
					this.ChartGrid.Children.Add(textBlock);
					column++;
					// After the seventh target (i = 6) column has reached 8, so a new grid row is
					// started at column 1. Targets 8 to 13 fill columns 1 to 6 of that row, and
					// column 0 stays empty under the name.
					if (i == 6)
					{
						this.ChartGrid.RowDefinitions.Add(new RowDefinition());
						row++;
						column = 1;
					}
				}
				nakshatra++;
			}
			// The grid ends with 1 + 27 × 2 = 55 rows, so row is 54 here.
			int lastColumn = 7;
			// One array entry per column: 0 for the name column and 1 for each of the seven target
			// columns, matching the header layout where columns 1–7 share one spanning cell.
			this.AddVerticalSeparatorsByRow(ref this.ChartGrid, new int[]
			{
				0, 1, 1, 1, 1, 1, 1, 1
			}, row + 1, lastColumn);
			ref Grid grid = ref this.ChartGrid;
			int[] separatorRows = new int[1];
			this.AddHorizontalSeparators(ref grid, separatorRows, lastColumn + 1, 1);
			this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, lastColumn + 1, row);
		}

		/// <summary>
		/// Three-column table with eleven rows, each reading three ChakraNames entries from
		/// parallel index arrays at the same position.
		/// </summary>
		private void BuildMuhutatTripleTable()
		{
			this.ChartGrid.Children.Clear();
			this.ChartGrid.RowDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Clear();
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = Stretch.Uniform;
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			TextBlock textBlock;
			int row = -1;
			this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchMuhutatTableHead"), ref this.resources);
			this.ChartGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.planetNames[2] + " " + this.HeaderLabels[12];
			this.ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			// HeaderLabels 13 and 14 are each combined with label 12, as the first header combines
			// planetNames[2] with it.
			textBlock.Text = this.HeaderLabels[13] + " " + this.HeaderLabels[12];
			this.ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, 2);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[14] + " " + this.HeaderLabels[12];
			this.ChartGrid.Children.Add(textBlock);
			// The three arrays are read in lockstep, so row i shows the entries at
			// firstIndexes[i], secondIndexes[i] and thirdIndexes[i]; i = 0 gives ChakraNames[3],
			// [21] and [16]. All three must keep eleven entries.
			int[] firstIndexes = new int[]
			{
				3, 4, 9, 11, 12, 14, 16, 18, 20, 26,
				27
			};
			int[] secondIndexes = new int[]
			{
				21, 20, 22, 27, 26, 24, 1, 6, 4, 12,
				20
			};
			int[] thirdIndexes = new int[]
			{
				16, 17, 23, 25, 26, 0, 2, 4, 6, 11,
				12
			};
			for (int i = 0; i <= 10; i++)
			{
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				row++;
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize21;
				textBlock.FontFamily = this.fontSettings.TextFamily21;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.ChakraNames[firstIndexes[i]];
				this.ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 1);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.ChakraNames[secondIndexes[i]];
				this.ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 2);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.ChakraNames[thirdIndexes[i]];
				this.ChartGrid.Children.Add(textBlock);
			}
			int lastColumn = 2;
			this.AddVerticalSeparators(ref this.ChartGrid, 0, row + 1, lastColumn);
			ref Grid grid = ref this.ChartGrid;
			int[] separatorRows = new int[1];
			this.AddHorizontalSeparators(ref grid, separatorRows, lastColumn + 1, 1);
			this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, lastColumn + 1, row);
		}

		/// <summary>
		/// Single-column table: a header from HeaderLabels[21], six sign-pair rows, then three rule
		/// lines, with horizontal separators only.
		/// </summary>
		private void BuildKrantiSamyaTable()
		{
			this.ChartGrid.Children.Clear();
			this.ChartGrid.RowDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Clear();
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = Stretch.Uniform;
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			TextBlock textBlock;
			int row = -1;
			this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchMuhutatTableHead"), ref this.resources);
			this.ChartGrid.RowDefinitions.Add(new RowDefinition());
			row++;
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, row);
			Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Text = this.HeaderLabels[21];
			this.ChartGrid.Children.Add(textBlock);
			// Sign numbers here are 1-based and paired by position with firstSigns, so row 0 pairs
			// sign 1 with sign 5.
			int[] secondSigns = new int[]
			{
				5, 10, 9, 8, 12, 11
			};
			int[] firstSigns = new int[]
			{
				1, 2, 3, 4, 6, 7
			};
			for (int i = 0; i <= 5; i++)
			{
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				row++;
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				string[] parts = new string[5];
				// The text is built as "first separator second" with single spaces; e.g. row 0
				// joins signNames[0], LabelSeparator and signNames[4].
				parts[0] = this.signNames[firstSigns[i] - 1];
				parts[1] = " ";
				parts[2] = this.LabelSeparator;
				parts[3] = " ";
				parts[4] = this.signNames[secondSigns[i] - 1];
				textBlock.Text = string.Concat(parts);
				this.ChartGrid.Children.Add(textBlock);
			}
			// The rule resource must expand to at least three segments, because the loop below
			// reads indexes 0 to 2 without checking the length.
			string[] ruleLines = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchKrantiSamyaRule"), ref this.resources);
			for (int j = 0; j <= 2; j++)
			{
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				row++;
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, row);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Text = ruleLines[j];
				this.ChartGrid.Children.Add(textBlock);
			}
			// With one column lastColumn is 0, so the separator width passed is 1 and the rows run
			// from 0 to row, which is 9 (header, six pairs, three rules).
			int lastColumn = 0;
			this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 0, lastColumn + 1, row);
		}
	}
}

/*
 * Fills the control's shared ChartGrid with one of six lookup tables of TextBlocks, chosen by
 * which Build method is called. Each method first empties the grid's children, rows and columns,
 * defines its columns, adds a header row (the oil-bath table has none), then adds one data row at
 * a time while a row counter tracks the last row index. The Karan, oil-bath and Kalash tables
 * place resource strings or name arrays side by side. The Nakshatra, Chakra and Hora tables list
 * names reached by cyclic offsets that wrap over 27 or 28 entries. Each method ends by drawing
 * separators from its final row index and column count, and it overwrites the HeaderLabels,
 * TableLabels and TextFontSize fields for whichever table was built last.
 */
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
	public sealed partial class LeoPlanetDegree : UserControl
	{
		/// <summary>
		/// Builds a two-column table with one header row and six data rows. Column 0 holds a name
		/// from the PanchKaranTithiNm segments. Column 1 holds two aizh entries joined by the
		/// Separator resource.
		/// </summary>
		private void BuildKaranTable2()
		{
			int intCounterRow;
			int[] array;
			int[] array2;
			int[] array3;
			string[] strKaran;
			string strSplit;
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = Stretch.Uniform;
			// All Build methods draw into the same ChartGrid, so its children, rows and columns
			// are cleared first; otherwise cells from the previous table would stay and overlap
			// the new ones.
			this.ChartGrid.Children.Clear();
			this.ChartGrid.RowDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			// The counter starts at -1 so the increment after each RowDefinition gives that row's
			// index. Its final value is the last row index handed to the separator helpers.
			intCounterRow = -1;
			// HeaderLabels is a field, so this call replaces whatever labels another Build method
			// stored there. This method reads only index 2 from it.
			this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchMuhutatTableHead"), ref  this.resources);
			this.ChartGrid.RowDefinitions.Add(new RowDefinition());
			intCounterRow++;
			TextBlock textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, intCounterRow);
			Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = HorizontalAlignment.Left;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			// Only the first segment of the expanded Tithi resource is used as the column 0
			// heading.
			textBlock.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("Tithi"), ref  this.resources)[0];
			this.ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, intCounterRow);
			Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = HorizontalAlignment.Left;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[2];
			this.ChartGrid.Children.Add(textBlock);
			// The three arrays are parallel, one entry per data row. For row i, array picks the
			// name and array2 and array3 pick the two aizh entries. For example, i = 0 shows
			// strKaran[5] beside aizh[0], the separator and aizh[3]. Both strKaran and aizh need
			// at least 12 entries, because index 11 is used.
			array = new int[]
			{
				5,
				3,
				7,
				9,
				11,
				1
			};
			array2 = new int[]
			{
				0,
				1,
				2,
				4,
				6,
				8
			};
			array3 = new int[]
			{
				3,
				10,
				5,
				7,
				9,
				11
			};
			strKaran = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchKaranTithiNm"), ref  this.resources);
			strSplit = GlobalState.ExpandTemplateSegments(this.resources.GetString("Separator"), ref  this.resources)[0];
			int i;
			// The loop bound of 5 matches the six entries in each index array. Changing either one
			// without the other reads past an array or leaves entries unused.
			for (i = 0; i <= 5; i++)
			{
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				intCounterRow++;
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize21;
				textBlock.FontFamily = this.fontSettings.TextFamily21;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(textBlock, intCounterRow);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = strKaran[array[i]];
				this.ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, intCounterRow);
				Grid.SetColumn(textBlock, 1);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				// The cell text is built as first entry, then the separator string, then second
				// entry, with no extra spacing added.
				textBlock.Text = string.Concat(new string[]
				{
					this.aizh[array2[i]],
					strSplit,
					this.aizh[array3[i]]
				});
				this.ChartGrid.Children.Add(textBlock);
			}
			// After six data rows the counter ends at 6, so 7 is passed as the row count. num + 1
			// equals the two columns defined above.
			int num = 1;
			this.AddVerticalSeparators(ref this.ChartGrid, 0, intCounterRow + 1, num);
			this.AddHorizontalSeparators(ref this.ChartGrid, new int[]
			{
				0
			}, num + 1, 1);
			this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, num + 1, intCounterRow);
		}

		/// <summary>
		/// Builds a two-column table with no header row: one row per segment of the PanchOilBathStr
		/// resource. Each row pairs a RasiNames entry with the segment at the same index.
		/// </summary>
		private void BuildOilBathTable()
		{
			int intCounterRow;
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = Stretch.Uniform;
			this.ChartGrid.Children.Clear();
			this.ChartGrid.RowDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			intCounterRow = -1;
			// The number of expanded segments alone sets the row count. RasiNames must be at least
			// as long as TableLabels, or indexing it fails. With no segments, no rows are added
			// and the counter stays at -1.
			this.TableLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchOilBathStr"), ref  this.resources);
			int i = 0;
			while (i < this.TableLabels.Length)
			{
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				intCounterRow++;
				TextBlock textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize21;
				textBlock.FontFamily = this.fontSettings.TextFamily21;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(textBlock, intCounterRow);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				// Because there is no header, data starts at row 0, and index i maps straight to
				// both RasiNames and TableLabels.
				textBlock.Text = this.RasiNames[i];
				this.ChartGrid.Children.Add(textBlock);
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, intCounterRow);
				Grid.SetColumn(textBlock, 1);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.TableLabels[i];
				this.ChartGrid.Children.Add(textBlock);
				i++;
			}
			// The separator helpers get the same argument pattern as the Karan table. Here the
			// counter is TableLabels.Length - 1, so the row count passed is TableLabels.Length.
			int num = 1;
			this.AddVerticalSeparators(ref this.ChartGrid, 0, intCounterRow + 1, num);
			this.AddHorizontalSeparators(ref this.ChartGrid, new int[]
			{
				0
			}, num + 1, 1);
			this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, num + 1, intCounterRow);
		}

		/// <summary>
		/// Builds a seven-column table with one row for each of 27 NakshatraNames2 entries. After
		/// the row's own name come six more names, each found at a fixed forward offset that wraps
		/// around the 27-name list.
		/// </summary>
		private void BuildNakshatraTable4()
		{
			int intCounterRow;
			int[] array;
			int num;
			int num2;
			int num3;
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = Stretch.Uniform;
			this.ChartGrid.Children.Clear();
			this.ChartGrid.RowDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Clear();
			// Seven columns: the row's own name in column 0, then one column per offset in the
			// array below.
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			intCounterRow = -1;
			this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchMuhutatTableHead"), ref  this.resources);
			this.ChartGrid.RowDefinitions.Add(new RowDefinition());
			intCounterRow++;
			TextBlock textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, intCounterRow);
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
			Grid.SetRow(textBlock, intCounterRow);
			Grid.SetColumn(textBlock, 1);
			// The second heading spans columns 1 through 6 and is centred across them, so it
			// stands over all six offset cells.
			Grid.SetColumnSpan(textBlock, 6);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[1];
			this.ChartGrid.Children.Add(textBlock);
			// These are the forward offsets, in column order. For num = 20 they give 24, 26, 28→1,
			// 31→4, 38→11 and 45→18.
			array = new int[]
			{
				4,
				6,
				8,
				11,
				18,
				25
			};
			int num4;
			num = 0;
			num2 = 0;
			num3 = 0;
			// One data row per name, so NakshatraNames2 needs 27 entries. Counting the header, 28
			// rows result and the counter ends at 27.
			for (num = 0; num < 27; num++)
			{
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				intCounterRow++;
				// num3 is the column cursor. It is reset for each row, starts at the name column,
				// and moves right by one per cell.
				num3 = 0;
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize21;
				textBlock.FontFamily = this.fontSettings.TextFamily21;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(textBlock, intCounterRow);
				Grid.SetColumn(textBlock, num3);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.NakshatraNames2[num];
				this.ChartGrid.Children.Add(textBlock);
				num3++;
				for (num4 = 0; num4 < array.Length; num4++)
				{
					// A single subtraction of 27 is enough to wrap, because num is at most 26 and
					// the offset at most 25. Their sum stays below 54.
					if (num + array[num4] > 26)
					{
						num2 = num + array[num4] - 27;
					}
					else
					{
						num2 = num + array[num4];
					}
					textBlock = new TextBlock();
					textBlock.FontSize = this.fontSettings.TextSize23;
					textBlock.FontFamily = this.fontSettings.TextFamily23;
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					Grid.SetRow(textBlock, intCounterRow);
					Grid.SetColumn(textBlock, num3);
					textBlock.HorizontalAlignment = HorizontalAlignment.Left;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = this.NakshatraNames2[num2];
					this.ChartGrid.Children.Add(textBlock);
					num3++;
				}
			}
			// anInt has one entry per column: 0 for the name column and 1 for each of the six
			// offset columns. num5 is the count of offset columns, and num5 + 1 is the total of
			// seven.
			int[] anInt = new int[]
			{
				0,
				1,
				1,
				1,
				1,
				1,
				1
			};
			int num5 = 6;
			this.AddVerticalSeparatorsByRow(ref this.ChartGrid, anInt, intCounterRow + 1, num5);
			this.AddHorizontalSeparators(ref this.ChartGrid, new int[]
			{
				0
			}, num5 + 1, 1);
			this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, num5 + 1, intCounterRow);
		}

		/// <summary>
		/// Builds a seven-column table with one row for each of 28 ChakraNames. For each row it
		/// steps through forward offsets 7 to 17, wrapping modulo 28, and adds a cell only when the
		/// wrapped index is in a fixed set. Rows can therefore hold different numbers of cells.
		/// </summary>
		private void BuildChakraTable()
		{
			int intCounterRow;
			int[] array;
			int num;
			int num2;
			int num3;
			int num4;
			bool flag = false;
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = Stretch.Uniform;
			this.ChartGrid.Children.Clear();
			this.ChartGrid.Children.Clear();
			this.ChartGrid.RowDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			intCounterRow = -1;
			this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchMuhutatTableHead"), ref  this.resources);
			this.ChartGrid.RowDefinitions.Add(new RowDefinition());
			intCounterRow++;
			TextBlock textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, intCounterRow);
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
			Grid.SetRow(textBlock, intCounterRow);
			Grid.SetColumn(textBlock, 1);
			Grid.SetColumnSpan(textBlock, 6);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[1];
			this.ChartGrid.Children.Add(textBlock);
			// The set of indices that may appear as cells. It is searched linearly for each
			// offset, so the order of its entries does not change the output.
			array = new int[]
			{
				3,
				4,
				7,
				11,
				12,
				13,
				14,
				16,
				20,
				23,
				24,
				26,
				27
			};
			int num5;
			num = 0;
			num2 = 0;
			num3 = 0;
			num4 = 0;
			int num6;
			// One data row per chakra name, so ChakraNames needs 28 entries. Counting the header,
			// 29 rows result and the counter ends at 28.
			for (num = 0; num < 28; num++)
			{
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				intCounterRow++;
				num3 = 0;
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize21;
				textBlock.FontFamily = this.fontSettings.TextFamily21;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(textBlock, intCounterRow);
				Grid.SetColumn(textBlock, num3);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.ChakraNames[num];
				this.ChartGrid.Children.Add(textBlock);
				num3++;
				// num2 is the running offset. It starts at 7 and grows by one on each of the 11
				// outer steps, ending at 17. Cells are added left to right in this offset order.
				num2 = 7;
				for (num5 = 0; num5 < 11; num5++)
				{
					// The search stops at the first match, leaving flag true for the step that
					// follows.
					for (num6 = 0; num6 < array.Length; num6++)
					{
						// Offsets wrap at 28 with one subtraction, since num + num2 is at most 27
						// + 17 = 44.
						if (num + num2 > 27)
						{
							if (num + num2 - 28 == array[num6])
							{
								flag = true;
								break;
							}
						}
						else if (num + num2 == array[num6])
						{
							flag = true;
							break;
						}
					}
					// Only matching offsets produce a cell, and num3 advances only then, so cells
					// pack leftward with no gaps. For num = 0 the matches are 7, 11, 12, 13, 14
					// and 16, giving six cells. For num = 20 the wrapped indices 27, 3, 4 and 7
					// match, giving four cells.
					if (flag)
					{
						if (num + num2 > 27)
						{
							num4 = num + num2 - 28;
						}
						else
						{
							num4 = num + num2;
						}
						textBlock = new TextBlock();
						textBlock.FontSize = this.fontSettings.TextSize23;
						textBlock.FontFamily = this.fontSettings.TextFamily23;
						textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
						Grid.SetRow(textBlock, intCounterRow);
						Grid.SetColumn(textBlock, num3);
						textBlock.HorizontalAlignment = HorizontalAlignment.Left;
						textBlock.VerticalAlignment = VerticalAlignment.Center;
						textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
						textBlock.Text = this.ChakraNames[num4];
						this.ChartGrid.Children.Add(textBlock);
						num3++;
						// flag is set only inside the search. Clearing it here stops the next
						// offset from being treated as a match when its search finds nothing.
						flag = false;
					}
					num2++;
				}
			}
			// The same column pattern as the Nakshatra table: 0 for the name column and 1 for the
			// six result columns. The row count passed here is 29.
			int[] anInt = new int[]
			{
				0,
				1,
				1,
				1,
				1,
				1,
				1
			};
			int num7 = 6;
			this.AddVerticalSeparatorsByRow(ref this.ChartGrid, anInt, intCounterRow + 1, num7);
			this.AddHorizontalSeparators(ref this.ChartGrid, new int[]
			{
				0
			}, num7 + 1, 1);
			this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, num7 + 1, intCounterRow);
		}

		/// <summary>
		/// Builds an eight-column table in which each of 27 NakshatraNames2 entries takes two grid
		/// rows. Fourteen names found at offsets 5 through 12 and 21 through 26 (wrapping modulo
		/// 27) are laid out over those two rows.
		/// </summary>
		private void BuildHoraTable()
		{
			int intCounterRow;
			int num;
			int num2;
			int num3;
			int num4;
			int num5;
			int column;
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = Stretch.Uniform;
			this.ChartGrid.Children.Clear();
			this.ChartGrid.RowDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Clear();
			// Eight columns: the name column plus seven result columns per row.
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			intCounterRow = -1;
			this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchMuhutatTableHead"), ref  this.resources);
			this.ChartGrid.RowDefinitions.Add(new RowDefinition());
			intCounterRow++;
			TextBlock textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, intCounterRow);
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
			Grid.SetRow(textBlock, intCounterRow);
			Grid.SetColumn(textBlock, 1);
			// The second heading spans all seven result columns.
			Grid.SetColumnSpan(textBlock, 7);
			textBlock.HorizontalAlignment = HorizontalAlignment.Center;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[1];
			this.ChartGrid.Children.Add(textBlock);
			column = 0;
			num2 = 0;
			num3 = 0;
			// Each pass adds two rows, so the grid ends with 1 + 27 × 2 = 55 rows and the counter
			// ends at 54.
			for (num = 0; num < 27; num++)
			{
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				intCounterRow++;
				column = 0;
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize21;
				textBlock.FontFamily = this.fontSettings.TextFamily21;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(textBlock, intCounterRow);
				Grid.SetColumn(textBlock, column);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.NakshatraNames2[num];
				this.ChartGrid.Children.Add(textBlock);
				column++;
				// The first run covers offsets 5 through 12, eight cells in all, with num2 moving
				// forward by one per cell.
				num2 = 5;
				for (num4 = 0; num4 < 8; num4++)
				{
					// A single subtraction is enough to wrap here, because num + num2 never
					// exceeds 26 + 26 = 52.
					if (num + num2 > 26)
					{
						num3 = num + num2 - 27;
					}
					else
					{
						num3 = num + num2;
					}
					textBlock = new TextBlock();
					textBlock.FontSize = this.fontSettings.TextSize23;
					textBlock.FontFamily = this.fontSettings.TextFamily23;
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					Grid.SetRow(textBlock, intCounterRow);
					Grid.SetColumn(textBlock, column);
					textBlock.HorizontalAlignment = HorizontalAlignment.Left;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = this.NakshatraNames2[num3];
					this.ChartGrid.Children.Add(textBlock);
					num2++;
					column++;
					// After the seventh cell (offset 11, column 7), a new row is added and the
					// column resets to 1. The eighth cell, offset 12, then lands in column 1 of
					// the second row. Column 0 of that row stays empty, because the name occupies
					// only the first row.
					if (num4 == 6)
					{
						this.ChartGrid.RowDefinitions.Add(new RowDefinition());
						intCounterRow++;
						column = 1;
					}
				}
				// The second run restarts at offset 21 and fills columns 2 through 7 of the second
				// row with offsets 21 through 26. For num = 24 these wrap to 18, 19, 20, 21, 22
				// and 23.
				num2 = 21;
				for (num5 = 0; num5 < 6; num5++)
				{
					if (num + num2 > 26)
					{
						num3 = num + num2 - 27;
					}
					else
					{
						num3 = num + num2;
					}
					textBlock = new TextBlock();
					textBlock.FontSize = this.fontSettings.TextSize23;
					textBlock.FontFamily = this.fontSettings.TextFamily23;
					textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					Grid.SetRow(textBlock, intCounterRow);
					Grid.SetColumn(textBlock, column);
					textBlock.HorizontalAlignment = HorizontalAlignment.Left;
					textBlock.VerticalAlignment = VerticalAlignment.Center;
					textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = this.NakshatraNames2[num3];
					this.ChartGrid.Children.Add(textBlock);
					num2++;
					column++;
				}
			}
			// The eight entries match the eight columns: 0 for the name column and 1 for the seven
			// result columns. num6 is 7, and 55 is passed as the row count.
			int[] anInt = new int[]
			{
				0,
				1,
				1,
				1,
				1,
				1,
				1,
				1
			};
			int num6 = 7;
			this.AddVerticalSeparatorsByRow(ref this.ChartGrid, anInt, intCounterRow + 1, num6);
			this.AddHorizontalSeparators(ref this.ChartGrid, new int[]
			{
				0
			}, num6 + 1, 1);
			this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, num6 + 1, intCounterRow);
		}

		/// <summary>
		/// Builds a two-column table with a header and eight rows. Each row pairs a fixed count
		/// string with a segment of the PanchKalashChakraPhal resource. The font size of the count
		/// column depends on SignIndex.
		/// </summary>
		private void BuildKalashTable()
		{
			int intCounterRow;
			string[] array2;
			Viewbox viewbox = new Viewbox();
			viewbox.Stretch = Stretch.Uniform;
			this.ChartGrid.Children.Clear();
			this.ChartGrid.Children.Clear();
			this.ChartGrid.RowDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Clear();
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
			intCounterRow = -1;
			this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchMuhutatTableHead"), ref  this.resources);
			this.ChartGrid.RowDefinitions.Add(new RowDefinition());
			intCounterRow++;
			TextBlock textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, intCounterRow);
			Grid.SetColumn(textBlock, 0);
			textBlock.HorizontalAlignment = HorizontalAlignment.Left;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			// This header uses indices 7 and 8, so the expanded PanchMuhutatTableHead resource
			// needs at least nine segments.
			textBlock.Text = this.HeaderLabels[7];
			this.ChartGrid.Children.Add(textBlock);
			textBlock = new TextBlock();
			textBlock.FontSize = this.fontSettings.TextSize22;
			textBlock.FontFamily = this.fontSettings.TextFamily22;
			textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			Grid.SetRow(textBlock, intCounterRow);
			Grid.SetColumn(textBlock, 1);
			textBlock.HorizontalAlignment = HorizontalAlignment.Left;
			textBlock.VerticalAlignment = VerticalAlignment.Center;
			textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
			textBlock.Text = this.HeaderLabels[8];
			this.ChartGrid.Children.Add(textBlock);
			// The column 0 labels are fixed literals that overwrite the TableLabels field. Their
			// eight entries set the eight rows the loop below expects.
			this.TableLabels = new string[]
			{
				"1",
				"4",
				"4",
				"4",
				"4",
				"4",
				"3",
				"3"
			};
			// The expanded resource must have at least eight segments, because the loop reads
			// indices 0 to 7.
			array2 = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchKalashChakraPhal"), ref  this.resources);
			// SignIndex 0 or 11 keeps the base size. Any other value uses the size minus 3. Both
			// are cast to int, which truncates: a base of 20.5 gives 20 or 17. The result stays in
			// the TextFontSize field after this method returns.
			if (this.SignIndex == 0 || this.SignIndex == 11)
			{
				this.TextFontSize = (int)this.fontSettings.TextSize21;
			}
			else
			{
				this.TextFontSize = (int)(this.fontSettings.TextSize21 - 3.0);
			}
			for (int i = 0; i <= 7; i++)
			{
				this.ChartGrid.RowDefinitions.Add(new RowDefinition());
				intCounterRow++;
				textBlock = new TextBlock();
				// Only the count column uses the SignIndex-dependent size and TextFamily25. The
				// text column keeps the standard size-23 settings.
				textBlock.FontSize = (double)this.TextFontSize;
				textBlock.FontFamily = this.fontSettings.TextFamily25;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				Grid.SetRow(textBlock, intCounterRow);
				Grid.SetColumn(textBlock, 0);
				textBlock.HorizontalAlignment = HorizontalAlignment.Center;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = this.TableLabels[i];
				this.ChartGrid.Children.Add(textBlock);
				string text = array2[i];
				textBlock = new TextBlock();
				textBlock.FontSize = this.fontSettings.TextSize23;
				textBlock.FontFamily = this.fontSettings.TextFamily23;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
				Grid.SetRow(textBlock, intCounterRow);
				Grid.SetColumn(textBlock, 1);
				textBlock.HorizontalAlignment = HorizontalAlignment.Left;
				textBlock.VerticalAlignment = VerticalAlignment.Center;
				textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
				textBlock.Text = text;
				this.ChartGrid.Children.Add(textBlock);
			}
			// The separator calls follow the two-column pattern. After eight data rows the counter
			// is 8, so 9 is passed as the row count.
			int num = 1;
			this.AddVerticalSeparators(ref this.ChartGrid, 0, intCounterRow + 1, num);
			this.AddHorizontalSeparators(ref this.ChartGrid, new int[]
			{
				0
			}, num + 1, 1);
			this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, num + 1, intCounterRow);
		}
	}
}

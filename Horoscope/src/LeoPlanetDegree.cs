/*
 * Rebuilds the single ChartGrid as one of three tables: a seven-column cusp table with twelve
 * numbered rows, a planet significators table with nine rows, or a house significators table with
 * twelve rows. Each builder first empties ChartGrid, so whichever runs last replaces the others.
 * Each one reads its header texts from a resource string through
 * GlobalState.ExpandTemplateSegments into the shared HeaderLabels, and overwrites the shared
 * TextFontSize. Both significator builders read planetTable but index it differently: the planet
 * table uses rows 1 to 9 with up to 12 codes, the house table rows 0 to 11 with up to 9 codes. Any
 * exception stops the build and is reported in a message box, leaving whatever was already added
 * on the grid.
 */
using System;
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// LeoPlanetDegree.xaml 的交互逻辑
    /// </summary>
    public sealed partial class LeoPlanetDegree : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
		/// <summary>
		/// Fills ChartGrid with a header row and twelve data rows of seven cells. Each row i shows
		/// its number, an aizh entry chosen through planetIndices[i], ajfe[i] formatted as text,
		/// and four aizg entries chosen through firstSignIndices, secondSignIndices,
		/// thirdSignIndices and fourthSignIndices at i. Separator lines are then added over the
		/// finished grid.
		/// </summary>
		private void BuildCuspTable()
		{
			try
			{
				// ChartGrid is shared by all three builders, so its children, rows and columns
				// must all be cleared. Otherwise cells and definitions from the previous table
				// would stay mixed into this one.
				this.ChartGrid.Children.Clear();
				this.ChartGrid.RowDefinitions.Clear();
				this.ChartGrid.ColumnDefinitions.Clear();
				// Seven equal columns, indices 0 to 6, match the seven header labels and the seven
				// cells added per row.
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				// Row starts at -1 and is incremented right after each RowDefinition is added. The
				// header therefore lands in row 0 and the data rows in rows 1 to 12.
				int row = -1;
				// HeaderLabels needs at least seven entries for the loop below. A shorter result
				// throws inside the try and ends the build with a message box.
				this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tPlanetCusp&Sub"), ref this.resources);
				this.ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
				row++;
				System.Windows.Controls.TextBlock textBlock;
				for (int headerIndex = 0; headerIndex < 7; headerIndex++)
				{
					textBlock = new System.Windows.Controls.TextBlock();
					textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					textBlock.FontSize = this.fontSettings.TextSize22;
					textBlock.FontFamily = this.fontSettings.TextFamily22;
					System.Windows.Controls.Grid.SetRow(textBlock, row);
					System.Windows.Controls.Grid.SetColumn(textBlock, headerIndex);
					textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
					textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					textBlock.Text = this.HeaderLabels[headerIndex];
					this.ChartGrid.Children.Add(textBlock);
				}
				// The body font shrinks by 3 unless SignIndex is 0 or 11. The cast to int
				// truncates, so with TextSize23 = 16.5 TextFontSize becomes 16, or 13 in the reduced case.
				if (this.SignIndex == 0 || this.SignIndex == 11)
				{
					this.TextFontSize = (int)this.fontSettings.TextSize23;
				}
				else
				{
					this.TextFontSize = (int)(this.fontSettings.TextSize23 - 3.0);
				}
				// Runs i from 1 to 12 inclusive. Every per-row array read here (planetIndices,
				// ajfe and the four sign index arrays) is indexed by i, so each needs at least 13
				// elements, and its element 0 is not shown.
				for (int i = 1; i <= 12; i++)
				{
					this.ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
					row++;
					textBlock = new System.Windows.Controls.TextBlock();
					textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
					// Only the row number and the formatted value use the possibly reduced
					// TextFontSize. The name columns keep the full TextSize23.
					textBlock.FontSize = this.TextFontSize;
					textBlock.FontFamily = this.fontSettings.TextFamily25;
					System.Windows.Controls.Grid.SetRow(textBlock, row);
					System.Windows.Controls.Grid.SetColumn(textBlock, 0);
					textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
					textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = i.ToString();
					this.ChartGrid.Children.Add(textBlock);
					textBlock = new System.Windows.Controls.TextBlock();
					textBlock.FontSize = this.fontSettings.TextSize23;
					textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					textBlock.FontFamily = this.fontSettings.TextFamily23;
					System.Windows.Controls.Grid.SetRow(textBlock, row);
					System.Windows.Controls.Grid.SetColumn(textBlock, 1);
					textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
					textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					// The lookup is two-step: planetIndices[i] gives the index, and aizh supplies
					// the text at that index.
					textBlock.Text = this.aizh[this.planetIndices[i]];
					this.ChartGrid.Children.Add(textBlock);
					string text;
					// The formatter returns the string through its out parameter, and that text
					// fills column 2.
					this.degreeFormatter.FormatHourMinuteSecondRound(this.ajfe[i], out text);
					textBlock = new System.Windows.Controls.TextBlock();
					textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					textBlock.FontSize = this.TextFontSize;
					textBlock.FontFamily = this.fontSettings.TextFamily25;
					System.Windows.Controls.Grid.SetRow(textBlock, row);
					System.Windows.Controls.Grid.SetColumn(textBlock, 2);
					textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
					textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = text;
					this.ChartGrid.Children.Add(textBlock);
					textBlock = new System.Windows.Controls.TextBlock();
					textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					textBlock.FontSize = this.fontSettings.TextSize23;
					textBlock.FontFamily = this.fontSettings.TextFamily23;
					System.Windows.Controls.Grid.SetRow(textBlock, row);
					System.Windows.Controls.Grid.SetColumn(textBlock, 3);
					textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
					textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					// Columns 3 to 6 all read from aizg, each through its own index array at the
					// same i.
					textBlock.Text = this.aizg[this.firstSignIndices[i]];
					this.ChartGrid.Children.Add(textBlock);
					textBlock = new System.Windows.Controls.TextBlock();
					textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					textBlock.FontSize = this.fontSettings.TextSize23;
					textBlock.FontFamily = this.fontSettings.TextFamily23;
					System.Windows.Controls.Grid.SetRow(textBlock, row);
					System.Windows.Controls.Grid.SetColumn(textBlock, 4);
					textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
					textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = this.aizg[this.secondSignIndices[i]];
					this.ChartGrid.Children.Add(textBlock);
					textBlock = new System.Windows.Controls.TextBlock();
					textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					textBlock.FontSize = this.fontSettings.TextSize23;
					textBlock.FontFamily = this.fontSettings.TextFamily23;
					System.Windows.Controls.Grid.SetRow(textBlock, row);
					System.Windows.Controls.Grid.SetColumn(textBlock, 5);
					textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
					textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = this.aizg[this.thirdSignIndices[i]];
					this.ChartGrid.Children.Add(textBlock);
					textBlock = new System.Windows.Controls.TextBlock();
					textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
					textBlock.FontSize = this.fontSettings.TextSize23;
					textBlock.FontFamily = this.fontSettings.TextFamily23;
					System.Windows.Controls.Grid.SetRow(textBlock, row);
					System.Windows.Controls.Grid.SetColumn(textBlock, 6);
					textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
					textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = this.aizg[this.fourthSignIndices[i]];
					this.ChartGrid.Children.Add(textBlock);
				}
				// Column holds the last column index, 6. Vertical separators cover row + 1 = 13
				// rows (header plus 12). The horizontal calls get column + 1 = 7 columns: one is
				// given a one-element array holding 0, and one runs from row 1 through the last
				// row.
				int column = 6;
				this.AddVerticalSeparators(ref this.ChartGrid, 0, row + 1, column);
				this.AddHorizontalSeparators(ref this.ChartGrid, new int[1], column + 1, 1);
				this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, column + 1, row);
			}
			catch (System.Exception ex)
			{
				// A StackFrame created here describes the current method, so the message ends with
				// this method's name after the exception text.
				System.Windows.MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}
		/// <summary>
		/// Fills ChartGrid with thirteen columns: a label column plus up to twelve coded entries
		/// per row, for nine rows. Each positive code in planetTable[i] becomes a SignNames3 name
		/// with a suffix that marks which band of twelve the code falls in.
		/// </summary>
		private void BuildPlanetSignificatorsTable()
		{
			try
			{
				this.ChartGrid.Children.Clear();
				this.ChartGrid.RowDefinitions.Clear();
				this.ChartGrid.ColumnDefinitions.Clear();
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				int row = -1;
				this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tPlanetSignificators"), ref this.resources);
				this.ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
				row++;
				// Grid splitters serve as drawn borders here. This one is stretched along the
				// bottom of row 0 across 12 columns and sets the header apart. The second, at the
				// right edge of column 0, separates the label column.
				System.Windows.Controls.GridSplitter gridSplitter = new System.Windows.Controls.GridSplitter();
				gridSplitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				gridSplitter.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
				gridSplitter.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				gridSplitter.BorderThickness = new System.Windows.Thickness(0.3);
				System.Windows.Controls.Grid.SetRow(gridSplitter, 0);
				System.Windows.Controls.Grid.SetColumn(gridSplitter, 0);
				System.Windows.Controls.Grid.SetColumnSpan(gridSplitter, 12);
				this.ChartGrid.Children.Add(gridSplitter);
				gridSplitter = new System.Windows.Controls.GridSplitter();
				gridSplitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
				gridSplitter.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				gridSplitter.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				gridSplitter.BorderThickness = new System.Windows.Thickness(0.3);
				System.Windows.Controls.Grid.SetRow(gridSplitter, 0);
				System.Windows.Controls.Grid.SetColumn(gridSplitter, 0);
				System.Windows.Controls.Grid.SetRowSpan(gridSplitter, 12);
				this.ChartGrid.Children.Add(gridSplitter);
				System.Windows.Controls.TextBlock textBlock;
				// Only two headers are placed. Label 0 goes in column 0, and label 1 is moved to
				// column 2 spanning five columns; the later SetColumn call replaces the earlier
				// one.
				for (int headerIndex = 0; headerIndex < 2; headerIndex++)
				{
					textBlock = new System.Windows.Controls.TextBlock();
					textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					textBlock.FontSize = this.fontSettings.TextSize22;
					textBlock.FontFamily = this.fontSettings.TextFamily22;
					System.Windows.Controls.Grid.SetRow(textBlock, row);
					System.Windows.Controls.Grid.SetColumn(textBlock, headerIndex);
					if (headerIndex == 1)
					{
						System.Windows.Controls.Grid.SetColumn(textBlock, 2);
						System.Windows.Controls.Grid.SetColumnSpan(textBlock, 5);
					}
					textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
					textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = this.HeaderLabels[headerIndex];
					this.ChartGrid.Children.Add(textBlock);
				}
				if (this.SignIndex == 0 || this.SignIndex == 11)
				{
					this.TextFontSize = (int)this.fontSettings.TextSize23;
				}
				else
				{
					this.TextFontSize = (int)(this.fontSettings.TextSize23 - 3.0);
				}
				// Rows use i from 1 to 9, so planetTable rows 1 to 9 and aizg entries 1 to 9 are
				// read, and index 0 of either is not shown.
				for (int i = 1; i <= 9; i++)
				{
					this.ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
					row++;
					textBlock = new System.Windows.Controls.TextBlock();
					textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
					textBlock.FontSize = this.fontSettings.TextSize21;
					textBlock.FontFamily = this.fontSettings.TextFamily21;
					System.Windows.Controls.Grid.SetRow(textBlock, row);
					System.Windows.Controls.Grid.SetColumn(textBlock, 0);
					textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
					textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = this.aizg[i];
					this.ChartGrid.Children.Add(textBlock);
					for (int j = 0; j < 12; j++)
					{
						// A code of zero or below ends this row's list, so codes placed after the
						// first non-positive one are never shown.
						if (this.planetTable[i][j] <= 0)
						{
							break;
						}
						string text;
						// Codes fall into three bands of twelve that map onto the same SignNames3
						// indices 0 to 11. For example, 5 gives SignNames3[4] + "+ ", 17 gives
						// SignNames3[4] followed by two spaces, and 29 gives SignNames3[4] + "- ".
						// A code above 36 yields an index of 12 or more.
						if (this.planetTable[i][j] <= 12)
						{
							text = this.SignNames3[this.planetTable[i][j] - 1] + "+ ";
						}
						else if (this.planetTable[i][j] <= 24)
						{
							text = this.SignNames3[this.planetTable[i][j] - 12 - 1] + "  ";
						}
						else
						{
							text = this.SignNames3[this.planetTable[i][j] - 24 - 1] + "- ";
						}
						textBlock = new System.Windows.Controls.TextBlock();
						textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
						textBlock.FontSize = this.TextFontSize;
						textBlock.FontFamily = this.fontSettings.TextFamily25;
						System.Windows.Controls.Grid.SetRow(textBlock, row);
						// Codes fill columns 1 to 12 in order, after the row label in column 0.
						System.Windows.Controls.Grid.SetColumn(textBlock, j + 1);
						textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
						textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
						textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
						textBlock.Text = text;
						this.ChartGrid.Children.Add(textBlock);
					}
				}
				// Column is the last column index, 12. Horizontal separators span 13 columns from
				// row 1 through the last data row, 9.
				int column = 12;
				this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, column + 1, row);
			}
			catch (System.Exception ex)
			{
				// Reports the exception text plus the current method's name. Cells already added
				// stay on the grid.
				System.Windows.MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}
		/// <summary>
		/// Fills ChartGrid with ten columns for twelve numbered rows, one per planetTable row 0 to
		/// 11, with up to nine coded entries each. Each code maps to an aizg entry with a suffix
		/// chosen by which band of nine it falls in.
		/// </summary>
		private void BuildHouseSignificatorsTable()
		{
			try
			{
				this.ChartGrid.Children.Clear();
				this.ChartGrid.RowDefinitions.Clear();
				this.ChartGrid.ColumnDefinitions.Clear();
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
				int row = -1;
				this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tHouseSignificators"), ref this.resources);
				this.ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
				row++;
				// The header underline spans all 10 columns. The vertical splitter after column 0
				// spans 13 rows, the header plus the twelve data rows.
				System.Windows.Controls.GridSplitter gridSplitter = new System.Windows.Controls.GridSplitter();
				gridSplitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
				gridSplitter.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
				gridSplitter.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				gridSplitter.BorderThickness = new System.Windows.Thickness(0.3);
				System.Windows.Controls.Grid.SetRow(gridSplitter, 0);
				System.Windows.Controls.Grid.SetColumn(gridSplitter, 0);
				System.Windows.Controls.Grid.SetColumnSpan(gridSplitter, 10);
				this.ChartGrid.Children.Add(gridSplitter);
				gridSplitter = new System.Windows.Controls.GridSplitter();
				gridSplitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
				gridSplitter.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
				gridSplitter.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				gridSplitter.BorderThickness = new System.Windows.Thickness(0.3);
				System.Windows.Controls.Grid.SetRow(gridSplitter, 0);
				System.Windows.Controls.Grid.SetColumn(gridSplitter, 0);
				System.Windows.Controls.Grid.SetRowSpan(gridSplitter, 13);
				this.ChartGrid.Children.Add(gridSplitter);
				System.Windows.Controls.TextBlock textBlock;
				for (int headerIndex = 0; headerIndex < 2; headerIndex++)
				{
					textBlock = new System.Windows.Controls.TextBlock();
					textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
					textBlock.FontSize = this.fontSettings.TextSize22;
					textBlock.FontFamily = this.fontSettings.TextFamily22;
					System.Windows.Controls.Grid.SetRow(textBlock, row);
					System.Windows.Controls.Grid.SetColumn(textBlock, headerIndex);
					if (headerIndex == 1)
					{
						System.Windows.Controls.Grid.SetColumn(textBlock, 2);
						System.Windows.Controls.Grid.SetColumnSpan(textBlock, 5);
					}
					textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
					textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = this.HeaderLabels[headerIndex];
					this.ChartGrid.Children.Add(textBlock);
				}
				// The size here derives from TextSize21, not TextSize23, and applies only to the
				// row number column. Entries below use the full TextSize23.
				if (this.SignIndex == 0 || this.SignIndex == 11)
				{
					this.TextFontSize = (int)this.fontSettings.TextSize21;
				}
				else
				{
					this.TextFontSize = (int)(this.fontSettings.TextSize21 - 3.0);
				}
				// Rows are read from planetTable index 0 while the displayed number is i + 1.
				// Index 0 therefore shows as 1 and index 11 as 12, unlike the planet table, which
				// starts reading at index 1.
				for (int i = 0; i <= 11; i++)
				{
					this.ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
					row++;
					textBlock = new System.Windows.Controls.TextBlock();
					textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
					textBlock.FontSize = this.TextFontSize;
					textBlock.FontFamily = this.fontSettings.TextFamily25;
					System.Windows.Controls.Grid.SetRow(textBlock, row);
					System.Windows.Controls.Grid.SetColumn(textBlock, 0);
					textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
					textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
					textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
					textBlock.Text = System.Convert.ToString(i + 1);
					this.ChartGrid.Children.Add(textBlock);
					for (int j = 0; j < 9; j++)
					{
						// Only a code of exactly zero ends the row here, whereas the planet table
						// also stops on negative codes.
						if (this.planetTable[i][j] == 0)
						{
							break;
						}
						string text;
						// Codes form three bands of nine that map to aizg indices 1 to 9. For
						// example, 4 gives aizg[4] plus degreeSymbol, 13 gives aizg[4] alone, and
						// 22 gives aizg[4] plus LabelSeparator.
						if (this.planetTable[i][j] <= 9)
						{
							text = this.aizg[this.planetTable[i][j]] + this.degreeSymbol;
						}
						else if (this.planetTable[i][j] <= 18)
						{
							text = this.aizg[this.planetTable[i][j] - 9];
						}
						else
						{
							text = this.aizg[this.planetTable[i][j] - 18] + this.LabelSeparator;
						}
						textBlock = new System.Windows.Controls.TextBlock();
						textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
						textBlock.FontSize = this.fontSettings.TextSize23;
						textBlock.FontFamily = this.fontSettings.TextFamily23;
						System.Windows.Controls.Grid.SetRow(textBlock, row);
						// Entries fill columns 1 to 9, matching the nine-code limit of the inner
						// loop.
						System.Windows.Controls.Grid.SetColumn(textBlock, j + 1);
						textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
						textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
						textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
						textBlock.Text = text;
						this.ChartGrid.Children.Add(textBlock);
					}
				}
				// Column is the last index, 9. The separators cover 10 columns from row 1 through
				// row 12.
				int column = 9;
				this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, column + 1, row);
			}
			catch (System.Exception ex)
			{
				// Any failure ends the build here and shows the message with this method's name.
				// The grid keeps whatever rows were already added.
				System.Windows.MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}
	}
}

/*
 * Builds the four-column WPF tables this control shows, as bordered cells placed in a freshly
 * created listGrid. BuildTimeGrid draws a header row and then one row per row of MuhurtaTable,
 * with the text colour taken from each row's last column. BuildRuleGrid draws one row per row of
 * hourTable, with the colour taken from barGraphData. Every data cell is a Border whose Tag holds
 * its table row index and whose mouse-down goes to OnCellMouseDown. That handler uses viewMode to
 * decide whether the tag sets dayIndex or selectedTimeIndex, then passes both to the enclosing
 * FrmMuhurat. Category 0 or 11 uses the full font sizes, and other categories use sizes 4 smaller.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Text;

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using System.Resources;
using Horoscope;
using DallaRa;

namespace Horoscope
{
	public sealed partial class MuhurtaControl : UserControl
	{
		/// <summary>
		/// Grid row 0 is the header, and table row k lands in grid row k + 1. Each table row yields
		/// four cells: group label, looked-up name, "from-to" time range and "Max" percentage. The
		/// cells of the row at dayIndex get the ThemeColor04 background.
		/// </summary>
		private void BuildTimeGrid()
		{
			byte[] timeData = null;
			int[] timeCodes = null;

			// A new Grid instance is assigned on every build, so anything still holding the
			// previous listGrid keeps the old instance.
			listGrid = new Grid();
			string cellText = "";
			listGrid.Children.Clear();
			listGrid.Children.Clear();

			listGrid.RowDefinitions.Clear();
			listGrid.ColumnDefinitions.Clear();

			listGrid.ColumnDefinitions.Add(new ColumnDefinition());
			listGrid.ColumnDefinitions.Add(new ColumnDefinition());
			listGrid.ColumnDefinitions.Add(new ColumnDefinition());
			listGrid.ColumnDefinitions.Add(new ColumnDefinition());
			TextBlock _Temp;
			var rowIndex = -1;
			// Only segments 0 to 3 are read here. BuildRuleGrid reads the same resource up to
			// index 7, so the expansion must give at least eight segments.
			string[] headers = GlobalState.ExpandTemplateSegments(resources.GetString("MuhuratTableHeader"), ref resources);

			listGrid.RowDefinitions.Add(new RowDefinition());
			rowIndex += 1;

			// The cast truncates toward zero: a TextSize22 of 14.5 gives 14, or 10 after
			// subtracting 4. In the header only column 3 uses this size.
			if (Category == 0 || Category == 11)
			{
				CellFontSize = (int) fontSettings.TextSize22;
			}
			else
			{
				CellFontSize = (int) (fontSettings.TextSize22 - 4);
			}

			for (int column = 0; column <= 3; column++)
			{
				var border = new Border();
				// Column 0 has a left edge but no right edge, so the first two header cells read
				// as one merged box. The other columns close on their right.
				if (column == 0)
					border.BorderThickness = new Thickness(1, 1, 0, 1);
				else if (column == 1)
					border.BorderThickness = new Thickness(0, 1, 1, 1);
				else if (column == 2)
					border.BorderThickness = new Thickness(0, 1, 1, 1);
				else
					border.BorderThickness = new Thickness(0, 1, 1, 1);

				border.BorderBrush = Brushes.Blue;
				_Temp = new TextBlock();

				if (column < 3)
				{
					_Temp.FontSize = fontSettings.TextSize22;
					_Temp.FontFamily = fontSettings.TextFamily22;
				}
				else
				{
					_Temp.FontSize = CellFontSize;
					_Temp.FontFamily = fontSettings.TextFamily25;
				}

				_Temp.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

				Grid.SetRow(border, rowIndex);
				Grid.SetColumn(border, column);
				_Temp.HorizontalAlignment = HorizontalAlignment.Left;
				_Temp.Text = headers[column];
				border.Child = _Temp;
				listGrid.Children.Add(border);
			}

			listGrid.RowDefinitions.Add(new RowDefinition());
			rowIndex += 1;
			string fromTime = ""; string toTime = "";
			int maxPercent = 0;

			if (Category == 0 || Category == 11)
			{
				CellFontSize = (int) fontSettings.TextSize23;
			}
			else
			{
				CellFontSize = (int) (fontSettings.TextSize23 - 4);
			}

			// Data cells have no top edge and each draws its bottom edge, so every horizontal line
			// is drawn once, below the header's own bottom edge.
			for (int row = 0; row < MuhurtaTable.Rows.Count; row++)
			{
				var border = new Border();
				border.Tag = row;
				border.PreviewMouseLeftButtonDown += OnCellMouseDown;
				border.Cursor = System.Windows.Input.Cursors.Hand;
				border.BorderThickness = new Thickness(1, 0, 0, 1);
				border.BorderBrush = Brushes.Blue;
				_Temp = new TextBlock();
				_Temp.FontSize = CellFontSize;
				_Temp.FontFamily = fontSettings.TextFamily25;

				if (row == dayIndex)
				{
					border.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04); 
				}

				// The last column of MuhurtaTable holds the colour code. Convert.ToByte throws for
				// values outside 0 to 255 or values it cannot convert.
				_Temp.Foreground = new SolidColorBrush(
					GetColorByCode(Convert.ToByte((MuhurtaTable.Rows[row])[(MuhurtaTable.Columns.Count - 1)])));

				Grid.SetRow(border, rowIndex);
				Grid.SetColumn(border, 0);
				_Temp.HorizontalAlignment = HorizontalAlignment.Left;

				// Column 0 text is shown only when it differs from the previous row's. Values A,
				// A, B therefore display as A, empty, B, grouping consecutive rows under one
				// label.
				if (row > 0)
				{
					if (MuhurtaTable.Rows[row - 1][0].ToString() !=
						MuhurtaTable.Rows[row][0].ToString())
					{
						_Temp.Text = MuhurtaTable.Rows[row][0].ToString();
					}
					else
						_Temp.Text = "";
				}
				else
					_Temp.Text = MuhurtaTable.Rows[row][0].ToString();

				border.Child = _Temp;
				listGrid.Children.Add(border);

				border = new Border();
				border.Tag = row;
				border.PreviewMouseLeftButtonDown += OnCellMouseDown;
				border.Cursor = Cursors.Hand;                
				border.BorderThickness = new Thickness(0, 0, 1, 1);
				border.BorderBrush = Brushes.Blue;
				_Temp = new TextBlock();
				// This column uses TextSize23 directly rather than CellFontSize, so Category does
				// not shrink it.
				_Temp.FontSize = fontSettings.TextSize23;
				_Temp.FontFamily = fontSettings.TextFamily23;

				if (row == dayIndex)
				{
					border.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
				}

				_Temp.Foreground = new SolidColorBrush(
					GetColorByCode(Convert.ToByte((MuhurtaTable.Rows[row])[(MuhurtaTable.Columns.Count - 1)])));
				Grid.SetRow(border, rowIndex);
				Grid.SetColumn(border, 1);
				_Temp.HorizontalAlignment = HorizontalAlignment.Left;

				// Uses the same grouping test as column 0, keyed on column 0 rather than on column
				// 1, so the name appears only on the first row of each group. Column 1 must hold
				// an index that is valid for LookupNames.
				if (row > 0)
				{
					if (MuhurtaTable.Rows[row - 1][0].ToString() !=
						MuhurtaTable.Rows[row][0].ToString())
						_Temp.Text = LookupNames[Convert.ToInt32(MuhurtaTable.Rows[row][1])];
					else
						_Temp.Text = "";
				}
				else
					_Temp.Text = LookupNames[Convert.ToInt32(MuhurtaTable.Rows[row][1])];

				border.Child = _Temp;
				listGrid.Children.Add(border);

				// These columns are read by name, so MuhurtaTable must contain "From Tm", "To Tm"
				// and "Max". Max must convert to an integer.
				fromTime = (string) (MuhurtaTable.Rows[row]["From Tm"].ToString());
				toTime = (string) (MuhurtaTable.Rows[row]["To Tm"].ToString());
				maxPercent = Convert.ToInt32(MuhurtaTable.Rows[row]["Max"]);

				cellText = fromTime + "-" + toTime;
				border = new Border();
				border.Tag = row;
				border.PreviewMouseLeftButtonDown += OnCellMouseDown;
				border.Cursor = Cursors.Hand;
				border.BorderThickness = new Thickness(0, 0, 1, 1);
				border.BorderBrush = Brushes.Blue;
				_Temp = new TextBlock();
				_Temp.FontSize = CellFontSize;
				_Temp.FontFamily = fontSettings.TextFamily25;

				if (row == dayIndex)
				{
					border.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
				}

				_Temp.Foreground = new SolidColorBrush(
					GetColorByCode(Convert.ToByte((MuhurtaTable.Rows[row])[(MuhurtaTable.Columns.Count - 1)])));

				Grid.SetRow(border, rowIndex);
				Grid.SetColumn(border, 2);
				_Temp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				_Temp.Text = cellText;
				border.Child = _Temp;
				listGrid.Children.Add(border);

				// A Max of 75 produces the text "75%".
				cellText = System.Convert.ToString(maxPercent) + "%";
				border = new Border();
				border.Tag = row;
				border.PreviewMouseLeftButtonDown += OnCellMouseDown;
				border.Cursor = Cursors.Hand;
				border.BorderThickness = new Thickness(0, 0, 1, 1);
				border.BorderBrush = Brushes.Blue;
				_Temp = new TextBlock();
				_Temp.FontSize = CellFontSize;
				_Temp.FontFamily = fontSettings.TextFamily25;

				if (row == dayIndex)
				{
					border.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);                    
				}

				_Temp.Foreground = new SolidColorBrush(
					GetColorByCode(Convert.ToByte((MuhurtaTable.Rows[row])[(MuhurtaTable.Columns.Count - 1)])));

				Grid.SetRow(border, rowIndex);
				Grid.SetColumn(border, 3);
				_Temp.HorizontalAlignment = HorizontalAlignment.Left;
				_Temp.Text = cellText;
				border.Child = _Temp;
				listGrid.Children.Add(border);

				// The row definition for the next data row is added before the loop repeats, so
				// after the last row one extra definition remains.
				listGrid.RowDefinitions.Add(new RowDefinition());
				rowIndex = rowIndex + 1;
			}

			// Called after the grid is complete, with the same dayIndex used for highlighting.
			muhurtaProcess.CallFillTime(dayIndex, out timeData, out timeCodes);
		}

		/// <summary>
		/// In viewMode 1 the clicked tag is a day row: it becomes dayIndex, the time selection
		/// resets to 0, and mode 1 is passed on. In viewMode 2 the tag becomes selectedTimeIndex
		/// and mode 3 is passed on. For any other viewMode neither index changes, but mode 1 and
		/// the current indices are still sent to FrmMuhurat.
		/// </summary>
		private void OnCellMouseDown(object sender, MouseButtonEventArgs e)
		{
			byte _x = 1;
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;

				if (viewMode == 1)
				{
					dayIndex = Convert.ToInt32(((Border) sender).Tag);
					selectedTimeIndex = 0;
					_x = 1;
				}
				else if (viewMode == 2)
				{
					selectedTimeIndex = Convert.ToInt32(((Border) sender).Tag);
					_x = 3;
				}

				// If no FrmMuhurat ancestor is found, _Temp is null. SetTimeIndex then throws, and
				// the catch below swallows the exception.
				FrmMuhurat _Temp = ArrayHelpers.FindAncestor<FrmMuhurat>(this);
				FrmMuhurat.SetMuhurtaMode(_x);
				_Temp.SetTimeIndex(dayIndex, selectedTimeIndex);

				// The wait cursor is cleared on both the success path and the exception path, so
				// it is never left on after a click.
				Mouse.OverrideCursor = null;
			}
			catch (Exception)
			{
				Mouse.OverrideCursor = null;
			}

		}

		/// <summary>
		/// The header maps resource segments 4, 5, 7 and 3 to grid columns 0 to 3. Each hourTable
		/// row i becomes grid row i + 1, and its cells are coloured by barGraphData[i].
		/// </summary>
		private void BuildRuleGrid()
		{
			listGrid = new Grid();
			String _Str = "";

			listGrid.Children.Clear();
			listGrid.Children.Clear();
			listGrid.RowDefinitions.Clear();
			listGrid.ColumnDefinitions.Clear();
			listGrid.ColumnDefinitions.Add(new ColumnDefinition());
			listGrid.ColumnDefinitions.Add(new ColumnDefinition());
			listGrid.ColumnDefinitions.Add(new ColumnDefinition());
			listGrid.ColumnDefinitions.Add(new ColumnDefinition());
			TextBlock _Temp;
			var rowIndex = -1;
			GlobalState.ExpandTemplateSegments(resources.GetString("MuGrade"), ref resources);
			string[] _Header = GlobalState.ExpandTemplateSegments(resources.GetString("MuhuratTableHeader"), ref resources);
			listGrid.RowDefinitions.Add(new RowDefinition());
			rowIndex += 1;

			if (Category == 0 || Category == 11)
			{
				CellFontSize = (int) fontSettings.TextSize22;
			}
			else
			{
				CellFontSize = (int) (fontSettings.TextSize22 - 4);
			}

			// Uses the same border layout as the time grid header, with the left two cells
			// visually merged.
			for (int i = 0; i <= 3; i++)
			{
				var _Border = new Border();
				if (i == 0)
					_Border.BorderThickness = new Thickness(1, 1, 0, 1);
				else if (i == 1)
					_Border.BorderThickness = new Thickness(0, 1, 1, 1);
				else if (i == 2)
					_Border.BorderThickness = new Thickness(0, 1, 1, 1);
				else
					_Border.BorderThickness = new Thickness(0, 1, 1, 1);

				_Border.BorderBrush = Brushes.Blue;
				_Temp = new TextBlock();

				if (i < 3)
				{
					_Temp.FontSize = fontSettings.TextSize22;
					_Temp.FontFamily = fontSettings.TextFamily22;
				}
				else
				{
					_Temp.FontSize = CellFontSize;
					_Temp.FontFamily = fontSettings.TextFamily25;
				}

				_Temp.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
				Grid.SetRow(_Border, rowIndex);
				Grid.SetColumn(_Border, i);
				_Temp.HorizontalAlignment = HorizontalAlignment.Left;

				if (i == 3)
					_Temp.Text = _Header[3];
				else if (i == 2)
					_Temp.Text = _Header[7];
				else
					_Temp.Text = _Header[i + 4];

				_Border.Child = _Temp;
				listGrid.Children.Add(_Border);
			}

			// Cells in columns 0 and 1 use this Category-dependent size. Columns 2 and 3 below use
			// TextSize23 directly.
			if (Category == 0 || Category == 11)
			{
				CellFontSize = (int) fontSettings.TextSize23;
			}
			else
			{
				CellFontSize = (int) (fontSettings.TextSize23 - 4);
			}

			// barGraphData[i] supplies every cell's colour, so data rows are built only when it
			// has an entry for each hourTable row. Otherwise the grid holds just the header.
			if (barGraphData.Length >= hourTable.Rows.Count)
			{
				for (int i = 0; i < hourTable.Rows.Count; i++)
				{
					// Unlike BuildTimeGrid, the row definition is added at the top of each
					// iteration, so no trailing empty row is left.
					listGrid.RowDefinitions.Add(new RowDefinition());
					rowIndex += 1;
					_Str = hourTable.Rows[i][0].ToString();

					var _Border = new Border();
					_Border.Tag = i;
					_Border.PreviewMouseLeftButtonDown += OnCellMouseDown;
					_Border.Cursor = Cursors.Hand;
					_Border.BorderThickness = new Thickness(1, 0, 0, 1);
					_Border.BorderBrush = Brushes.Blue;
					_Temp = new TextBlock();
					_Temp.FontSize = CellFontSize;
					_Temp.FontFamily = fontSettings.TextFamily25;

					// The highlight follows selectedTimeIndex here, not dayIndex, because this table selects
					// rules.
					if (i == selectedTimeIndex)
						_Border.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);

					_Temp.Foreground = new SolidColorBrush(GetColorByCode(barGraphData[i]));
					Grid.SetRow(_Border, rowIndex);
					Grid.SetColumn(_Border, 0);
					_Temp.HorizontalAlignment = HorizontalAlignment.Left;
					_Temp.Text = _Str;
					_Border.Child = _Temp;
					listGrid.Children.Add(_Border);

					_Str = hourTable.Rows[i][1].ToString();
					_Border = new Border();
					_Border.Tag = i;
					_Border.PreviewMouseLeftButtonDown += OnCellMouseDown;
					_Border.Cursor = Cursors.Hand;
					_Border.BorderThickness = new Thickness(0, 0, 1, 1);
					_Border.BorderBrush = Brushes.Blue;
					_Temp = new TextBlock();
					_Temp.FontSize = CellFontSize;
					_Temp.FontFamily = fontSettings.TextFamily25;

					if (i == selectedTimeIndex)
						_Border.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);

					_Temp.Foreground = new SolidColorBrush(GetColorByCode(barGraphData[i]));
					Grid.SetRow(_Border, rowIndex);
					Grid.SetColumn(_Border, 1);
					_Temp.HorizontalAlignment = HorizontalAlignment.Left;
					_Temp.Text = _Str;
					_Border.Child = _Temp;
					listGrid.Children.Add(_Border);

					// hourTable column 2 is placed in grid column 3. The cell for grid column 2 is
					// added afterward, and placement follows SetColumn, not the order in which
					// children are added.
					_Temp = new TextBlock();
					_Border = new Border();
					_Border.Tag = i;
					_Border.PreviewMouseLeftButtonDown += OnCellMouseDown;
					_Border.Cursor = Cursors.Hand;
					_Border.BorderThickness = new Thickness(0, 0, 1, 1);
					_Border.BorderBrush = Brushes.Blue;
					_Temp.FontSize = fontSettings.TextSize23;
					_Temp.FontFamily = fontSettings.TextFamily23;

					if (i == selectedTimeIndex)
						_Border.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);

					_Temp.Foreground = new SolidColorBrush(GetColorByCode(barGraphData[i]));
					Grid.SetRow(_Border, rowIndex);
					Grid.SetColumn(_Border, 3);
					_Temp.HorizontalAlignment = HorizontalAlignment.Left;
					_Temp.Text = hourTable.Rows[i][2].ToString();
					_Border.Child = _Temp;
					listGrid.Children.Add(_Border);

					_Temp = new TextBlock();
					_Border = new Border();
					_Border.Tag = i;
					_Border.PreviewMouseLeftButtonDown += OnCellMouseDown;
					_Border.Cursor = Cursors.Hand;
					_Border.BorderThickness = new Thickness(0, 0, 1, 1);
					_Border.BorderBrush = Brushes.Blue;
					_Temp.FontSize = fontSettings.TextSize23;
					_Temp.FontFamily = fontSettings.TextFamily23;

					if (i == selectedTimeIndex)
						_Border.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);

					_Temp.Foreground = new SolidColorBrush(GetColorByCode(barGraphData[i]));
					Grid.SetRow(_Border, rowIndex);
					Grid.SetColumn(_Border, 2);
					_Temp.HorizontalAlignment = HorizontalAlignment.Left;
					// hourTable column 3 must hold an index that is valid for SignNames. Its name
					// fills grid column 2.
					_Temp.Text = SignNames[Convert.ToInt32(hourTable.Rows[i][3])];
					_Border.Child = _Temp;
					listGrid.Children.Add(_Border);
				}
			}
		}
	} // class
} // ns

/*
 * Manages the window's views and its grid of chart cells. ShowCloseLayout and OnViewModeClick
 * switch which panels are visible. OnLayoutChanged applies a chosen language and keeps two other
 * language combo boxes on the same index. OnRowsClick, OnColumnsClick and ApplyValue share the
 * acuf and acug fields: the click handlers set them, and ApplyValue reads acuf to pick the rows or
 * columns label. Charts (FrmShow) and their row and column splitters in HostGrid are named
 * "prefix_row_col". InsertColumn parses and rewrites these names, while splitterThickness sizes
 * both existing and newly created splitters.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
namespace Horoscope
{
	public sealed partial class Fixedpagelayout : Window, global::System.Windows.Markup.IComponentConnector
	{
		/// <summary>
		/// Leaves only documentGrid, viewModeButton and printButtonPanel visible, and restyles
		/// viewModeButton as a close button. Its label is element 0 of what ExpandTemplateSegments
		/// returns for the "Close" resource; resourceManager is passed by ref.
		/// </summary>
		private void ShowCloseLayout()
		{
			contentGrid.Visibility = System.Windows.Visibility.Hidden;
			printGrid.Visibility = System.Windows.Visibility.Hidden;
			chartHostGrid.Visibility = System.Windows.Visibility.Hidden;
			ChartTabControl.Visibility = System.Windows.Visibility.Hidden;
			AccountPanel.Visibility = System.Windows.Visibility.Hidden;
			settingsGrid.Visibility = System.Windows.Visibility.Hidden;
			documentGrid.Visibility = System.Windows.Visibility.Visible;
			viewModeButton.Visibility = System.Windows.Visibility.Visible;
			printButtonPanel.Visibility = System.Windows.Visibility.Visible;
			viewModeButton.FontFamily = Fonts.TextFamily15;
			viewModeButton.FontSize = Fonts.TextSize15;
			viewModeButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
			viewModeButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
			viewModeButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Close"), ref resourceManager)[0];
		}
		private void OnViewModeClick(object sender, RoutedEventArgs e)
		{
			// The branch depends on state. Landscape switches to the chart tabs and raises PageHostGrid to
			// the top of the z-order. Otherwise OptionFlags 1 shows the account panel and 2 shows
			// printGrid. Any other OptionFlags value leaves the view unchanged.
			if (IsLandscape)
			{
				// IsLandscape is cleared before anything else, so the next click skips this branch
				// and goes to the OptionFlags tests instead.
				IsLandscape = false;
				contentGrid.Visibility = System.Windows.Visibility.Hidden;
				chartHostGrid.Visibility = System.Windows.Visibility.Hidden;
				ChartTabControl.Visibility = System.Windows.Visibility.Visible;
				documentGrid.Visibility = System.Windows.Visibility.Hidden;
				viewModeButton.Visibility = System.Windows.Visibility.Collapsed;
				printButtonPanel.Visibility = System.Windows.Visibility.Collapsed;
				// A z-index of 999 puts PageHostGrid above its sibling panels. Both OptionFlags
				// branches set it back to 0.
				global::System.Windows.Controls.Panel.SetZIndex(PageHostGrid, 999);
			}
			else if (GlobalState.OptionFlags == 1)
			{
				printGrid.Visibility = System.Windows.Visibility.Hidden;
				contentGrid.Visibility = System.Windows.Visibility.Hidden;
				global::System.Windows.Controls.Panel.SetZIndex(PageHostGrid, 0);
				chartHostGrid.Visibility = System.Windows.Visibility.Hidden;
				ChartTabControl.Visibility = System.Windows.Visibility.Hidden;
				settingsGrid.Visibility = System.Windows.Visibility.Hidden;
				documentGrid.Visibility = System.Windows.Visibility.Hidden;
				AccountPanel.Visibility = System.Windows.Visibility.Visible;
				viewModeButton.Visibility = System.Windows.Visibility.Collapsed;
				printButtonPanel.Visibility = System.Windows.Visibility.Collapsed;
			}
			else
			{
				if (GlobalState.OptionFlags != 2)
				{
					return;
				}
				printGrid.Visibility = System.Windows.Visibility.Visible;
				contentGrid.Visibility = System.Windows.Visibility.Hidden;
				global::System.Windows.Controls.Panel.SetZIndex(PageHostGrid, 0);
				chartHostGrid.Visibility = System.Windows.Visibility.Hidden;
				ChartTabControl.Visibility = System.Windows.Visibility.Hidden;
				settingsGrid.Visibility = System.Windows.Visibility.Hidden;
				documentGrid.Visibility = System.Windows.Visibility.Hidden;
				// Only the print branch sets ReportPageIndex. The account branch leaves it
				// unchanged.
				GlobalState.ReportPageIndex = 2;
				// Setting NaN resets Height to Auto, so the ribbon and RTUtilities size to their content.
				MainRibbon.Height = double.NaN;
				RTUtilities.Height = double.NaN;
				AccountPanel.Visibility = System.Windows.Visibility.Hidden;
				viewModeButton.Visibility = System.Windows.Visibility.Collapsed;
				printButtonPanel.Visibility = System.Windows.Visibility.Collapsed;
			}
		}
		/// <summary>
		/// isUpdating suppresses re-entry while the paired combo boxes TemplateLanguageComboBox and ChartLanguageComboBox are synced to
		/// the same index. Setting their SelectedIndex can raise selection events that reach this
		/// handler.
		/// </summary>
		private void OnLayoutChanged(object sender, SelectionChangedEventArgs e)
		{
			if (!isUpdating)
			{
				// layoutComboBox.SelectedIndex indexes InstalledLanguageCodes directly. Index -1,
				// meaning no selection, would throw.
				LanguageCode = GlobalState.InstalledLanguageCodes[layoutComboBox.SelectedIndex];
				// languageIndex keeps the chosen index so it can be copied to the two paired
				// combos after the language and layout are reloaded.
				languageIndex = layoutComboBox.SelectedIndex;
				ApplyLanguage(LanguageCode);
				ResetPageFlags();
				RefreshPrintForms(0);
				ShowPrintingOptions(1);
				// SelectionSource holds 1 while LoadLayoutState runs and the paired combos are
				// synced, and goes back to 0 when the handler ends.
				SelectionSource = 1;
				LoadLayoutState();
				isUpdating = true;
				TemplateLanguageComboBox.SelectedIndex = languageIndex;
				ChartLanguageComboBox.SelectedIndex = languageIndex;
				isUpdating = false;
				SelectionSource = 0;
			}
		}
		public void RefreshLayout()
		{
			// AddTab runs only when acoz is empty, and always before the grid rebuild and template
			// load below.
			if (acoz.Count == 0)
			{
				AddTab();
			}
			RebuildValueGrid();
			ResetPageFlags();
			LoadTemplateGrid();
			RefreshPrintForms(0);
			ShowPrintingOptions(1);
		}
		private void OnSizeTextMouseDown(object sender, MouseButtonEventArgs e)
		{
			// Copies the current name and style text into their combo boxes before the template
			// grid reloads, so the selections match the text fields.
			TemplateComboBox.SelectedItem = NameTextBox.Text;
			StyleCombo.SelectedItem = StyleText.Text;
			if (acoz.Count == 0)
			{
				AddTab();
			}
			LoadTemplateGrid();
		}
		/// <summary>
		/// Stores the thickness in splitterThickness, which is used later for newly created splitters. Splitters
		/// with vertical Stretch are column splitters and take it as Width; all others take it as
		/// Height. Charts get matching right and bottom margins.
		/// </summary>
		private void ApplySplitterThickness(int thickness)
		{
			splitterThickness = thickness;
			for (int i = 0; i < HostGrid.Children.Count; i++)
			{
				// GetType() == typeof(...) matches the exact type only, so subclasses of
				// GridSplitter or FrmShow are left untouched. For example, thickness 4 makes
				// column splitters 4 wide and row splitters 4 high, and gives each chart a margin
				// of (0,0,4,4).
				if (HostGrid.Children[i].GetType() == typeof(GridSplitter))
				{
					if (((GridSplitter)HostGrid.Children[i]).VerticalAlignment == System.Windows.VerticalAlignment.Stretch)
					{
						((GridSplitter)HostGrid.Children[i]).Width = splitterThickness;
					}
					else
					{
						((GridSplitter)HostGrid.Children[i]).Height = splitterThickness;
					}
				}
				if (HostGrid.Children[i].GetType() == typeof(FrmShow))
				{
					((FrmShow)HostGrid.Children[i]).Margin = new System.Windows.Thickness(0.0, 0.0, splitterThickness, splitterThickness);
				}
			}
		}
		/// <summary>
		/// acuf selects the target: 1 means rows (RowsButton) and any other value means columns (ColumnsButton).
		/// The old label value is read through Convert.ToByte, so a label outside 0..255 throws.
		/// ReplaceSetNumber runs only when the value actually changed.
		/// </summary>
		public void ApplyValue(int value)
		{
			// acug is stored before the comparison. For example, with acuf 1 and RowsButton
			// showing "3", ApplyValue(5) sets the label to "5" and calls ReplaceSetNumber(3, 5,
			// 1). ApplyValue(3) makes no call.
			acug = value;
			if (acuf == 1)
			{
				previousValue = global::System.Convert.ToByte(RowsButton.Content);
				RowsButton.Content = acug.ToString();
			}
			else
			{
				previousValue = global::System.Convert.ToByte(ColumnsButton.Content);
				ColumnsButton.Content = acug.ToString();
			}
			if (previousValue != acug)
			{
				// The byte cast keeps only the low 8 bits, so a value of 300 reaches
				// ReplaceSetNumber as 44.
				ReplaceSetNumber(previousValue, (byte)acug, acuf);
			}
		}
		private void OnRowsClick(object sender, RoutedEventArgs e)
		{
			// Both set collections are emptied before a new target is chosen. acuf 1 here and 2 in
			// OnColumnsClick then steer ApplyValue to the matching label.
			GlobalState.SetNames.Clear();
			GlobalState.SetGroups.Clear();
			acuf = 1;
			acug = global::System.Convert.ToInt32(RowsButton.Content);
			ReservedHook();
		}
		private void OnColumnsClick(object sender, RoutedEventArgs e)
		{
			GlobalState.SetNames.Clear();
			GlobalState.SetGroups.Clear();
			acuf = 2;
			acug = global::System.Convert.ToInt32(ColumnsButton.Content);
			ReservedHook();
		}
		private void OnSizeChanged(object sender, SizeChangedEventArgs e)
		{
		}
		/// <summary>
		/// Inserts a grid column at ColumnComboBox.SelectedIndex. It works in four steps: shift or
		/// widen existing charts and splitters, clear the temporary "N" name prefixes, add new
		/// charts and splitters for the new column, then add the ColumnDefinition.
		/// </summary>
		private void InsertColumn()
		{
			string prefix = "";
			int insertIndex = ColumnComboBox.SelectedIndex;
			string elementName = "";
			string rowSplitterName = "";
			string colSplitterName = "";
			// Each row describes one chart to create in the new column. Later reads use "row",
			// "col" and "colspan"; DataTable column lookup falls back to a case-insensitive match,
			// so these resolve to Row, Col and Colspan.
			DataTable dataTable = new DataTable();
			DataColumnCollection columns = dataTable.Columns;
			DataColumn[] newColumns = new DataColumn[5]
			{
				new DataColumn("Name", typeof(string)),
				new DataColumn("Row", typeof(int)),
				new DataColumn("Col", typeof(int)),
				new DataColumn("rowspan", typeof(int)),
				new DataColumn("Colspan", typeof(int))
			};
			columns.AddRange(newColumns);
			// This branch covers inserting strictly between existing columns. The else branch
			// handles index 0, appending, and negative indexes.
			if (insertIndex > 0 && insertIndex < gridColumnCount)
			{
				for (int i = 0; i < HostGrid.Children.Count; i++)
				{
					if (HostGrid.Children[i].GetType() != typeof(FrmShow))
					{
						continue;
					}
					elementName = ((FrmShow)HostGrid.Children[i]).Name;
					// Names must have the form prefix_int_int. A name with fewer than three parts,
					// or with non-numeric parts, throws here.
					string[] parts = elementName.Split('_');
					int nameRow = global::System.Convert.ToInt32(parts[1]);
					int nameColumn = global::System.Convert.ToInt32(parts[2]);
					prefix = parts[0].ToString();
					int row = global::System.Windows.Controls.Grid.GetRow(HostGrid.Children[i]);
					int column = global::System.Windows.Controls.Grid.GetColumn(HostGrid.Children[i]);
					int columnSpan = global::System.Windows.Controls.Grid.GetColumnSpan(HostGrid.Children[i]);
					// Charts entirely left of the insertion point are skipped. A chart qualifies
					// if either its grid column or its name column is at or past insertIndex.
					if (column >= insertIndex || nameColumn >= insertIndex)
					{
						// A chart that starts at or before insertIndex and spans more than one
						// column is widened by one instead of moved. Only its column splitter
						// shifts right, so it stays on the chart's right edge.
						if (column <= insertIndex && nameColumn >= insertIndex && columnSpan > 1)
						{
							global::System.Windows.Controls.Grid.SetColumnSpan((FrmShow)HostGrid.Children[i], columnSpan + 1);
							((FrmShow)HostGrid.Children[i]).Name = "NChart_" + nameRow.ToString() + "_" + (nameColumn + 1).ToString();
							// Renamed items get an "N" prefix so the name searches below never
							// match an item already moved in this pass. For example, after col_0_1
							// becomes Ncol_0_2, searching for col_0_2 still finds only the
							// original col_0_2.
							colSplitterName = "col_" + nameRow.ToString() + "_" + nameColumn.ToString();
							rowSplitterName = "row_" + nameRow.ToString() + "_" + nameColumn.ToString();
							for (int j = 0; j < HostGrid.Children.Count; j++)
							{
								if (HostGrid.Children[j].GetType() == typeof(GridSplitter))
								{
									if (((GridSplitter)HostGrid.Children[j]).Name == colSplitterName)
									{
										int splitterColumn = global::System.Windows.Controls.Grid.GetColumn(HostGrid.Children[j]);
										global::System.Windows.Controls.Grid.SetColumn((GridSplitter)HostGrid.Children[j], splitterColumn + 1);
										((GridSplitter)HostGrid.Children[j]).Name = "Ncol_" + nameRow.ToString() + "_" + (nameColumn + 1).ToString();
									}
									if (((GridSplitter)HostGrid.Children[j]).Name == rowSplitterName)
									{
										// The row splitter lies along the chart's bottom edge, so
										// it is widened to match the chart's new span rather than
										// moved.
										global::System.Windows.Controls.Grid.SetColumnSpan((GridSplitter)HostGrid.Children[j], columnSpan + 1);
										((GridSplitter)HostGrid.Children[j]).Name = "Nrow_" + nameRow.ToString() + "_" + (nameColumn + 1).ToString();
									}
								}
							}
							continue;
						}
						// A chart sitting exactly at insertIndex gets a new chart recorded in its
						// old place, with the same row span, before it moves right. For example,
						// inserting at 1 records (row 0, col 1) for Chart_0_1, which then becomes
						// NChart_0_2 at column 2.
						if (column == insertIndex)
						{
							DataRow dataRow = dataTable.NewRow();
							dataRow["Name"] = "Chart";
							dataRow["Row"] = row;
							dataRow["Col"] = insertIndex;
							dataRow["rowspan"] = global::System.Windows.Controls.Grid.GetRowSpan((FrmShow)HostGrid.Children[i]);
							dataRow["colspan"] = global::System.Windows.Controls.Grid.GetColumnSpan((FrmShow)HostGrid.Children[i]);
							dataTable.Rows.Add(dataRow);
						}
						// Charts right of the insertion point move one column right, and their
						// name column increases by one, along with their two splitters.
						global::System.Windows.Controls.Grid.SetColumn((FrmShow)HostGrid.Children[i], column + 1);
						((FrmShow)HostGrid.Children[i]).Name = "NChart_" + nameRow.ToString() + "_" + (nameColumn + 1).ToString();
						colSplitterName = "col_" + nameRow.ToString() + "_" + nameColumn.ToString();
						rowSplitterName = "row_" + nameRow.ToString() + "_" + nameColumn.ToString();
						for (int k = 0; k < HostGrid.Children.Count; k++)
						{
							if (HostGrid.Children[k].GetType() == typeof(GridSplitter))
							{
								if (((GridSplitter)HostGrid.Children[k]).Name == colSplitterName)
								{
									int splitterColumn = global::System.Windows.Controls.Grid.GetColumn(HostGrid.Children[k]);
									global::System.Windows.Controls.Grid.SetColumn((GridSplitter)HostGrid.Children[k], splitterColumn + 1);
									((GridSplitter)HostGrid.Children[k]).Name = "Ncol_" + nameRow.ToString() + "_" + (nameColumn + 1).ToString();
								}
								if (((GridSplitter)HostGrid.Children[k]).Name == rowSplitterName)
								{
									int splitterColumn = global::System.Windows.Controls.Grid.GetColumn(HostGrid.Children[k]);
									global::System.Windows.Controls.Grid.SetColumn((GridSplitter)HostGrid.Children[k], splitterColumn + 1);
									((GridSplitter)HostGrid.Children[k]).Name = "Nrow_" + nameRow.ToString() + "_" + (nameColumn + 1).ToString();
								}
							}
						}
					}
				}
			}
			else
			{
				// Inserting at 0 moves every chart and splitter one column right. The names are
				// rewritten directly, without the N prefix, because this loop never searches by
				// name.
				if (insertIndex == 0)
				{
					int nameRow = 0;
					int nameColumn = 0;
					for (int l = 0; l < HostGrid.Children.Count; l++)
					{
						int column = global::System.Windows.Controls.Grid.GetColumn(HostGrid.Children[l]);
						if (HostGrid.Children[l].GetType() == typeof(FrmShow))
						{
							elementName = ((FrmShow)HostGrid.Children[l]).Name;
							string[] parts = elementName.Split('_');
							nameRow = global::System.Convert.ToInt32(parts[1]);
							nameColumn = global::System.Convert.ToInt32(parts[2]);
							prefix = parts[0].ToString();
						}
						else if (HostGrid.Children[l].GetType() == typeof(GridSplitter))
						{
							elementName = ((GridSplitter)HostGrid.Children[l]).Name;
							string[] parts = elementName.Split('_');
							nameRow = global::System.Convert.ToInt32(parts[1]);
							nameColumn = global::System.Convert.ToInt32(parts[2]);
							prefix = parts[0].ToString();
						}
						if (prefix == "Chart")
						{
							global::System.Windows.Controls.Grid.SetColumn((FrmShow)HostGrid.Children[l], column + 1);
							((FrmShow)HostGrid.Children[l]).Name = "Chart_" + nameRow.ToString() + "_" + (nameColumn + 1).ToString();
						}
						else if (prefix == "row")
						{
							global::System.Windows.Controls.Grid.SetColumn((GridSplitter)HostGrid.Children[l], column + 1);
							((GridSplitter)HostGrid.Children[l]).Name = "row_" + nameRow.ToString() + "_" + (nameColumn + 1).ToString();
						}
						else if (prefix == "col")
						{
							global::System.Windows.Controls.Grid.SetColumn((GridSplitter)HostGrid.Children[l], column + 1);
							((GridSplitter)HostGrid.Children[l]).Name = "col_" + nameRow.ToString() + "_" + (nameColumn + 1).ToString();
						}
					}
				}
				// Appending (insertIndex at or past gridColumnCount) and inserting at 0 both fill the new
				// column with one 1x1 chart per row, gridRowCount rows in all. An index below 0 also lands
				// here.
				for (int m = 0; m < gridRowCount; m++)
				{
					DataRow newRow = dataTable.NewRow();
					newRow["Name"] = "Chart";
					newRow["Row"] = m;
					newRow["Col"] = insertIndex;
					newRow["rowspan"] = 1;
					newRow["colspan"] = 1;
					dataTable.Rows.Add(newRow);
				}
			}
			// Removes the temporary N markers. Charts are rebuilt as "Chart_r_c", and splitters
			// drop the first letter, so "Ncol" becomes "col".
			for (int n = 0; n < HostGrid.Children.Count; n++)
			{
				if (HostGrid.Children[n].GetType() == typeof(FrmShow))
				{
					elementName = ((FrmShow)HostGrid.Children[n]).Name;
					string[] parts = elementName.Split('_');
					int nameRow = global::System.Convert.ToInt32(parts[1]);
					int nameColumn = global::System.Convert.ToInt32(parts[2]);
					prefix = parts[0].ToString();
					if (prefix.StartsWith("N"))
					{
						((FrmShow)HostGrid.Children[n]).Name = "Chart_" + nameRow.ToString() + "_" + nameColumn.ToString();
					}
				}
				else if (HostGrid.Children[n].GetType() == typeof(GridSplitter))
				{
					elementName = ((GridSplitter)HostGrid.Children[n]).Name;
					string[] parts = elementName.Split('_');
					int nameRow = global::System.Convert.ToInt32(parts[1]);
					int nameColumn = global::System.Convert.ToInt32(parts[2]);
					prefix = parts[0].ToString();
					if (prefix.StartsWith("N"))
					{
						((GridSplitter)HostGrid.Children[n]).Name = prefix.Substring(1) + "_" + nameRow.ToString() + "_" + nameColumn.ToString();
					}
				}
			}
			// For each recorded chart this creates a row splitter, a column splitter and a
			// FrmShow, all at the recorded row and column. Each is added as a 1x1 cell.
			for (int rowIndex = 0; rowIndex < dataTable.Rows.Count; rowIndex++)
			{
				int chartRow = global::System.Convert.ToInt32(dataTable.Rows[rowIndex]["row"]);
				int chartColumn = global::System.Convert.ToInt32(dataTable.Rows[rowIndex]["col"]);
				int rowSpan = global::System.Convert.ToInt32(dataTable.Rows[rowIndex]["rowspan"]);
				// Every row added above has Name "Chart", so this test holds whenever the table
				// has rows.
				if (dataTable.Rows[0]["Name"].ToString() == "Chart")
				{
					GridSplitter rowSplitter = new GridSplitter();
					rowSplitter.Name = "row_" + chartRow.ToString() + "_" + chartColumn.ToString();
					rowSplitter.MouseDoubleClick += new MouseButtonEventHandler(MergeSpanClick);
					rowSplitter.ContextMenu = SplitterContextMenu;
					rowSplitter.Height = splitterThickness;
					rowSplitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
					// Bottom alignment with horizontal Stretch marks a row splitter.
					// ApplySplitterThickness therefore gives it Height, not Width, when the
					// thickness changes.
					rowSplitter.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
					rowSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
					global::System.Windows.Controls.Grid.SetRow(rowSplitter, chartRow);
					global::System.Windows.Controls.Grid.SetColumn(rowSplitter, chartColumn);
					HostGrid.Children.Add(rowSplitter);
					GridSplitter columnSplitter = new GridSplitter();
					columnSplitter.Name = "col_" + chartRow.ToString() + "_" + chartColumn.ToString();
					columnSplitter.MouseDoubleClick += new MouseButtonEventHandler(MergeSpanClick);
					columnSplitter.ContextMenu = SplitterContextMenu;
					columnSplitter.Width = splitterThickness;
					// Vertical Stretch is what ApplySplitterThickness uses to recognise a column
					// splitter and resize its Width.
					columnSplitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
					columnSplitter.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
					columnSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
					global::System.Windows.Controls.Grid.SetRow(columnSplitter, chartRow);
					global::System.Windows.Controls.Grid.SetColumn(columnSplitter, chartColumn);
					HostGrid.Children.Add(columnSplitter);
					FrmShow chart = new FrmShow();
					chart.Name = "Chart_" + chartRow.ToString() + "_" + chartColumn.ToString();
					chart.SetLanguageCode = DisplayLanguageCode;
					chart.Margin = new System.Windows.Thickness(0.0, 0.0, splitterThickness, splitterThickness);
					global::System.Windows.Controls.Grid.SetRow(chart, chartRow);
					global::System.Windows.Controls.Grid.SetColumn(chart, chartColumn);
					// New charts get the same mouse handlers as existing ones: a left press goes
					// to OnChartMouseDown, and a preview left release goes to
					// SwapChartWithSelected.
					chart.MouseLeftButtonDown += new MouseButtonEventHandler(OnChartMouseDown);
					chart.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(SwapChartWithSelected);
					HostGrid.Children.Add(chart);
				}
				if (rowSpan <= 1)
				{
					continue;
				}
				// A recorded row span is rebuilt as separate 1x1 cells. For example, a row span of
				// 3 at row 1 gives a chart at row 1 above and extra ones at rows 2 and 3.
				for (int spanOffset = 1; spanOffset < rowSpan; spanOffset++)
				{
					chartRow++;
					GridSplitter spanRowSplitter = new GridSplitter();
					spanRowSplitter.Name = "row_" + chartRow.ToString() + "_" + chartColumn.ToString();
					spanRowSplitter.MouseDoubleClick += new MouseButtonEventHandler(MergeSpanClick);
					spanRowSplitter.ContextMenu = SplitterContextMenu;
					spanRowSplitter.Height = splitterThickness;
					spanRowSplitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
					spanRowSplitter.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
					spanRowSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
					global::System.Windows.Controls.Grid.SetRow(spanRowSplitter, chartRow);
					global::System.Windows.Controls.Grid.SetColumn(spanRowSplitter, chartColumn);
					HostGrid.Children.Add(spanRowSplitter);
					GridSplitter spanColumnSplitter = new GridSplitter();
					spanColumnSplitter.Name = "col_" + chartRow.ToString() + "_" + chartColumn.ToString();
					spanColumnSplitter.MouseDoubleClick += new MouseButtonEventHandler(MergeSpanClick);
					spanColumnSplitter.ContextMenu = SplitterContextMenu;
					spanColumnSplitter.Width = splitterThickness;
					spanColumnSplitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
					spanColumnSplitter.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
					spanColumnSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
					global::System.Windows.Controls.Grid.SetRow(spanColumnSplitter, chartRow);
					global::System.Windows.Controls.Grid.SetColumn(spanColumnSplitter, chartColumn);
					HostGrid.Children.Add(spanColumnSplitter);
					FrmShow spanChart = new FrmShow();
					spanChart.Name = "Chart_" + chartRow.ToString() + "_" + chartColumn.ToString();
					spanChart.SetLanguageCode = DisplayLanguageCode;
					spanChart.Margin = new System.Windows.Thickness(0.0, 0.0, splitterThickness, splitterThickness);
					global::System.Windows.Controls.Grid.SetRow(spanChart, chartRow);
					global::System.Windows.Controls.Grid.SetColumn(spanChart, chartColumn);
					spanChart.MouseLeftButtonDown += new MouseButtonEventHandler(OnChartMouseDown);
					spanChart.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(SwapChartWithSelected);
					HostGrid.Children.Add(spanChart);
				}
			}
			// The ColumnDefinition is inserted only after the children are re-indexed. gridColumnCount is
			// then incremented to record the new column count.
			ColumnDefinition element = new ColumnDefinition();
			// Until this insert, children already placed at the new last column index are clamped
			// by Grid to the last existing column.
			HostGrid.ColumnDefinitions.Insert(insertIndex, element);
			// gridColumnCount must grow here because the next call to InsertColumn uses it to
			// choose between inserting and appending.
			gridColumnCount++;
			ResizeTrack("col", 10.0);
		}
	}
}

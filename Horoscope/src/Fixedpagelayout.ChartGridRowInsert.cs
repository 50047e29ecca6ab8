/*
 * Grows a WPF Grid of chart views by one row. InsertRow reads the insertion index from
 * RowComboBox, moves or stretches the FrmShow charts and GridSplitter rules at or below it, and
 * then builds fresh cells for the new row. Every chart and splitter carries a name of the form
 * kind_row_col that is parsed back into numbers, so each rename must change the row part in step
 * with the Grid row. After inserting the RowDefinition and incrementing RowCount, InsertRow calls
 * ResizeTracks, which reweights the rows and then rebuilds both selectors through
 * PopulateSelectors.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace Horoscope
{

	public sealed partial class Fixedpagelayout
	{

		/// <summary>
		/// Inserts a row of cells at the row chosen in RowComboBox, shifting everything at or below it
		/// down one track. Names follow "Kind_row_col", for example "Chart_2_0" or "row_2_0", and
		/// must stay in step with the Grid row and column.
		/// </summary>
		private void InsertRow()
		{
			string text = "";
			// The selected index is the zero-based track the new row will occupy.
			// PopulateSelectors offers RowCount+1 entries, so the last entry means append below
			// the final row.
			int num = RowComboBox.SelectedIndex;
			int num2 = 0;
			int num3 = 0;
			int num4 = 0;
			int num5 = 0;
			int num6 = 0;
			int num7;
			string text4;
			string text5;
			string text6;
			// Collects the cells the new row needs, one entry per chart position with its column
			// span. Entries become controls only after all existing children have been moved, so
			// the loops over Children never meet the new ones.
			DataTable dataTable = new DataTable();
			DataColumnCollection columns2 = dataTable.Columns;
			DataColumn[] columns = new DataColumn[5];
			columns[0] = new DataColumn("Name", typeof(string));
			columns[1] = new DataColumn("Row", typeof(int));
			columns[2] = new DataColumn("Col", typeof(int));
			columns[3] = new DataColumn("rowspan", typeof(int));
			columns[4] = new DataColumn("Colspan", typeof(int));
			columns2.AddRange(columns);
			// Middle insertion: only charts are scanned directly, and each moved chart carries its
			// own row and column splitters with it, found by the names they had before the move.
			if (num > 0 && num < RowCount)
			{
				for (int i = 0; i < ChartGrid.Children.Count; i++)
				{
					if (ChartGrid.Children[i].GetType() == typeof(FrmShow))
					{
						text4 = ((FrmShow)ChartGrid.Children[i]).Name;
						// Names need at least three underscore-separated parts with integers in
						// the second and third, or the conversion throws. Element 1 is the row
						// taken from the name and element 2 is the column.
						string[] array = text4.Split('_');
						num2 = Convert.ToInt32(array[1]);
						num3 = Convert.ToInt32(array[2]);
						text = array[0].ToString();
						num5 = Grid.GetRow(ChartGrid.Children[i]);
						num6 = Grid.GetColumn(ChartGrid.Children[i]);
						Grid.GetColumnSpan(ChartGrid.Children[i]);
						num4 = Grid.GetRowSpan(ChartGrid.Children[i]);
						// A chart is left untouched only when both its Grid row and its name row
						// lie above the insertion point.
						if (num5 >= num || num2 >= num)
						{
							// A chart that starts above the insertion point, has a name row at or
							// past it, and spans several rows is stretched instead of moved. For
							// example, Grid row 1, name Chart_2_0, span 2, inserting at 2 gives
							// span 3 and the name NChart_3_0.
							if (num5 < num && num2 >= num && num4 > 1)
							{
								Grid.SetRowSpan(ChartGrid.Children[i], num4 + 1);
								((FrmShow)ChartGrid.Children[i]).Name = "NChart_" + (num2 + 1) + "_" + num3;
								text5 = "col_" + num2 + "_" + num3;
								text6 = "row_" + num2 + "_" + num3;
								// Its row splitter moves down one track, and its column splitter,
								// which covers the chart's full height, grows by that same track.
								for (int j = 0; j < ChartGrid.Children.Count; j++)
								{
									if (ChartGrid.Children[j].GetType() == typeof(GridSplitter))
									{
										if (((GridSplitter)ChartGrid.Children[j]).Name == text6)
										{
											num7 = Grid.GetRow(ChartGrid.Children[j]);
											Grid.SetRow(ChartGrid.Children[j], num7 + 1);
											((GridSplitter)ChartGrid.Children[j]).Name = "Nrow_" + (num2 + 1) + "_" + num3;
										}
										if (((GridSplitter)ChartGrid.Children[j]).Name == text5)
										{
											Grid.SetRowSpan(ChartGrid.Children[j], num4 + 1);
											((GridSplitter)ChartGrid.Children[j]).Name = "Ncol_" + (num2 + 1) + "_" + num3;
										}
									}
								}
							}
							else
							{
								// A chart that begins exactly at the insertion row gets a matching
								// entry at the same row and column with its column span, so the
								// new row copies the cell layout of the row being pushed down.
								if (num5 == num)
								{
									DataRow dataRow = dataTable.NewRow();
									dataRow["Name"] = "Chart";
									dataRow["Row"] = num;
									dataRow["Col"] = num6;
									dataRow["rowspan"] = Grid.GetRowSpan(ChartGrid.Children[i]);
									dataRow["colspan"] = Grid.GetColumnSpan(ChartGrid.Children[i]);
									dataTable.Rows.Add(dataRow);
								}
								// The N prefix marks an element as already renumbered. Without it,
								// a splitter renamed to row_3_0 would match again when the chart
								// originally at row 3 looks up its splitters, and it would shift
								// twice.
								Grid.SetRow(ChartGrid.Children[i], num5 + 1);
								((FrmShow)ChartGrid.Children[i]).Name = "NChart_" + (num2 + 1) + "_" + num3;
								text5 = "col_" + num2 + "_" + num3;
								text6 = "row_" + num2 + "_" + num3;
								for (int k = 0; k < ChartGrid.Children.Count; k++)
								{
									if (ChartGrid.Children[k].GetType() == typeof(GridSplitter))
									{
										if (((GridSplitter)ChartGrid.Children[k]).Name == text6)
										{
											num7 = Grid.GetRow(ChartGrid.Children[k]);
											Grid.SetRow(ChartGrid.Children[k], num7 + 1);
											((GridSplitter)ChartGrid.Children[k]).Name = "Nrow_" + (num2 + 1) + "_" + num3;
										}
										if (((GridSplitter)ChartGrid.Children[k]).Name == text5)
										{
											num7 = Grid.GetRow(ChartGrid.Children[k]);
											Grid.SetRow(ChartGrid.Children[k], num7 + 1);
											((GridSplitter)ChartGrid.Children[k]).Name = "Ncol_" + (num2 + 1) + "_" + num3;
										}
									}
								}
							}
						}
					}
				}
			}
			else
			{
				// Top insertion: every child, splitter or chart, moves down one track and its name
				// row increases by one. Renaming straight to the final name works here because no
				// splitter is looked up by name in this loop.
				if (num == 0)
				{
					for (int l = 0; l < ChartGrid.Children.Count; l++)
					{
						num5 = Grid.GetRow(ChartGrid.Children[l]);
						num6 = Grid.GetColumn(ChartGrid.Children[l]);
						Grid.GetColumnSpan(ChartGrid.Children[l]);
						num4 = Grid.GetRowSpan(ChartGrid.Children[l]);
						if (ChartGrid.Children[l].GetType() == typeof(FrmShow))
						{
							text4 = ((FrmShow)ChartGrid.Children[l]).Name;
							string[] array = text4.Split('_');
							num2 = Convert.ToInt32(array[1]);
							num3 = Convert.ToInt32(array[2]);
							text = array[0].ToString();
						}
						else if (ChartGrid.Children[l].GetType() == typeof(GridSplitter))
						{
							text4 = ((GridSplitter)ChartGrid.Children[l]).Name;
							string[] array = text4.Split('_');
							num2 = Convert.ToInt32(array[1]);
							num3 = Convert.ToInt32(array[2]);
							text = array[0].ToString();
						}
						if (text == "Chart")
						{
							Grid.SetRow(ChartGrid.Children[l], num5 + 1);
							((FrmShow)ChartGrid.Children[l]).Name = "Chart_" + (num2 + 1) + "_" + num3;
						}
						else if (text == "row")
						{
							Grid.SetRow(ChartGrid.Children[l], num5 + 1);
							((GridSplitter)ChartGrid.Children[l]).Name = "row_" + (num2 + 1) + "_" + num3;
						}
						else if (text == "col")
						{
							Grid.SetRow(ChartGrid.Children[l], num5 + 1);
							((GridSplitter)ChartGrid.Children[l]).Name = "col_" + (num2 + 1) + "_" + num3;
						}
					}
				}
				// At the top or at the end, the new row gets one single-column cell per existing
				// column. For an append, num equals RowCount, so no existing child has to move.
				for (int col = 0; col < ColumnCount; col++)
				{
					DataRow dataRow2 = dataTable.NewRow();
					dataRow2["Name"] = "Chart";
					dataRow2["Row"] = num;
					dataRow2["Col"] = col;
					dataRow2["rowspan"] = 1;
					dataRow2["colspan"] = 1;
					dataTable.Rows.Add(dataRow2);
				}
			}
			// Drops the N marker now that every lookup by old name is finished. Charts are renamed
			// with the Chart kind, and splitters keep their kind minus its first letter, so
			// Nrow_3_0 becomes row_3_0.
			for (int m = 0; m < ChartGrid.Children.Count; m++)
			{
				if (ChartGrid.Children[m].GetType() == typeof(FrmShow))
				{
					text4 = ((FrmShow)ChartGrid.Children[m]).Name;
					string[] array = text4.Split('_');
					num2 = Convert.ToInt32(array[1]);
					num3 = Convert.ToInt32(array[2]);
					text = array[0].ToString();
					if (text.StartsWith("N"))
					{
						((FrmShow)ChartGrid.Children[m]).Name = "Chart_" + num2 + "_" + num3;
					}
				}
				else if (ChartGrid.Children[m].GetType() == typeof(GridSplitter))
				{
					text4 = ((GridSplitter)ChartGrid.Children[m]).Name;
					string[] array = text4.Split('_');
					num2 = Convert.ToInt32(array[1]);
					num3 = Convert.ToInt32(array[2]);
					text = array[0].ToString();
					if (text.StartsWith("N"))
					{
						((GridSplitter)ChartGrid.Children[m]).Name = text.Substring(1) + "_" + num2 + "_" + num3;
					}
				}
			}
			for (int n = 0; n < dataTable.Rows.Count; n++)
			{
				// The lookups by row, col and colspan resolve to the Row, Col and Colspan columns
				// because DataColumnCollection matches names case-insensitively when only one
				// column fits.
				int num11 = Convert.ToInt32(dataTable.Rows[n]["row"]);
				int num12 = Convert.ToInt32(dataTable.Rows[n]["col"]);
				int num13 = Convert.ToInt32(dataTable.Rows[n]["colspan"]);
				if (dataTable.Rows[0]["Name"].ToString() == "Chart")
				{
					// Each new cell is a row splitter at its bottom edge, a column splitter at its
					// right edge, and the chart itself. The chart's right and bottom margins equal
					// the splitter thickness splitterThickness, so the splitters stay clickable.
					GridSplitter gridSplitter = new GridSplitter();
					gridSplitter.Name = "row_" + num11 + "_" + num12;
					gridSplitter.MouseDoubleClick += MergeSplitterCells;
					gridSplitter.ContextMenu = SplitterContextMenu;
					gridSplitter.Height = splitterThickness;
					gridSplitter.HorizontalAlignment = HorizontalAlignment.Stretch;
					gridSplitter.VerticalAlignment = VerticalAlignment.Bottom;
					gridSplitter.Background = new System.Windows.Media.SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
					Grid.SetRow(gridSplitter, num11);
					Grid.SetColumn(gridSplitter, num12);
					ChartGrid.Children.Add(gridSplitter);
					GridSplitter gridSplitter2 = new GridSplitter();
					gridSplitter2.Name = "col_" + num11 + "_" + num12;
					gridSplitter2.MouseDoubleClick += MergeSplitterCells;
					gridSplitter2.ContextMenu = SplitterContextMenu;
					gridSplitter2.Width = splitterThickness;
					gridSplitter2.HorizontalAlignment = HorizontalAlignment.Right;
					gridSplitter2.VerticalAlignment = VerticalAlignment.Stretch;
					gridSplitter2.Background = new System.Windows.Media.SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
					Grid.SetRow(gridSplitter2, num11);
					Grid.SetColumn(gridSplitter2, num12);
					ChartGrid.Children.Add(gridSplitter2);
					FrmShow frmShow = new FrmShow();
					frmShow.Name = "Chart_" + num11 + "_" + num12;
					frmShow.SetLanguageCode = DisplayLanguageCode;
					frmShow.Margin = new Thickness(0.0, 0.0, splitterThickness, splitterThickness);
					Grid.SetRow(frmShow, num11);
					Grid.SetColumn(frmShow, num12);
					frmShow.MouseLeftButtonDown += BeginChartDrag;
					frmShow.PreviewMouseLeftButtonUp += SwapCharts;
					ChartGrid.Children.Add(frmShow);
				}
				// A recorded column span of n becomes n separate one-column cells rather than one
				// wide chart. For example, an entry at column 0 with span 3 also creates cells at
				// columns 1 and 2, each with its own pair of splitters.
				if (num13 > 1)
				{
					for (int num14 = 1; num14 < num13; num14++)
					{
						num12++;
						GridSplitter gridSplitter3 = new GridSplitter();
						gridSplitter3.Name = "row_" + num11 + "_" + num12;
						gridSplitter3.MouseDoubleClick += MergeSplitterCells;
						gridSplitter3.ContextMenu = SplitterContextMenu;
						gridSplitter3.Height = splitterThickness;
						gridSplitter3.HorizontalAlignment = HorizontalAlignment.Stretch;
						gridSplitter3.VerticalAlignment = VerticalAlignment.Bottom;
						gridSplitter3.Background = new System.Windows.Media.SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
						Grid.SetRow(gridSplitter3, num11);
						Grid.SetColumn(gridSplitter3, num12);
						ChartGrid.Children.Add(gridSplitter3);
						GridSplitter gridSplitter4 = new GridSplitter();
						gridSplitter4.Name = "col_" + num11 + "_" + num12;
						gridSplitter4.MouseDoubleClick += MergeSplitterCells;
						gridSplitter4.ContextMenu = SplitterContextMenu;
						gridSplitter4.Width = splitterThickness;
						gridSplitter4.HorizontalAlignment = HorizontalAlignment.Right;
						gridSplitter4.VerticalAlignment = VerticalAlignment.Stretch;
						gridSplitter4.Background = new System.Windows.Media.SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
						Grid.SetRow(gridSplitter4, num11);
						Grid.SetColumn(gridSplitter4, num12);
						ChartGrid.Children.Add(gridSplitter4);
						FrmShow frmShow2 = new FrmShow();
						frmShow2.Name = "Chart_" + num11 + "_" + num12;
						frmShow2.SetLanguageCode = DisplayLanguageCode;
						frmShow2.Margin = new Thickness(0.0, 0.0, splitterThickness, splitterThickness);
						Grid.SetRow(frmShow2, num11);
						Grid.SetColumn(frmShow2, num12);
						frmShow2.MouseLeftButtonDown += BeginChartDrag;
						frmShow2.PreviewMouseLeftButtonUp += SwapCharts;
						ChartGrid.Children.Add(frmShow2);
					}
				}
			}
			// The new children were already placed at row num. Inserting the definition at that
			// index lines them up with the new track and pushes the old tracks down to match the
			// shifted elements. An index equal to the count appends the definition.
			ChartGrid.RowDefinitions.Insert(num, new RowDefinition());
			RowCount++;
			// Reweights every row, now including the new one, and rebuilds the selectors.
			ResizeTracks("row", 10.0);
		}

		/// <summary>
		/// Fills both selectors with 1-based labels, one more than the current track count, so
		/// index i inserts before current track i and the last index appends. The selection resets
		/// to the first entry, which means insert at the top.
		/// </summary>
		private void PopulateSelectors()
		{
			RowComboBox.Items.Clear();
			ColumnComboBox.Items.Clear();
			for (int i = 1; i <= RowCount + 1; i++)
			{
				RowComboBox.Items.Add(i.ToString());
			}
			for (int j = 1; j <= ColumnCount + 1; j++)
			{
				ColumnComboBox.Items.Add(j.ToString());
			}
			RowComboBox.SelectedIndex = 0;
			ColumnComboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// Turns every track of the given kind into a star size weighted by its current pixel size
		/// plus delta, so tracks keep roughly their proportions. For example, rows of 200 and 300
		/// pixels become 210* and 310*. A kind other than row or col changes no tracks but still
		/// repopulates the selectors.
		/// </summary>
		private void ResizeTracks(string kind, double delta)
		{
			try
			{
				if (kind == "row")
				{
					for (int num = 0; num < RowCount; num++)
					{
						// A track not yet laid out, such as one just inserted, reports an
						// ActualHeight of 0 and so gets only delta as its weight.
						ChartGrid.RowDefinitions[num].Height = new GridLength(ChartGrid.RowDefinitions[num].ActualHeight + delta, GridUnitType.Star);
					}
				}
				if (kind == "col")
				{
					for (int num2 = 0; num2 < ColumnCount; num2++)
					{
						ChartGrid.ColumnDefinitions[num2].Width = new GridLength(ChartGrid.ColumnDefinitions[num2].ActualWidth + delta, GridUnitType.Star);
					}
				}
				PopulateSelectors();
			}
			catch (Exception ex)
			{
				// Any failure, including one from PopulateSelectors, is only shown to the user.
				// Tracks already resized before the failure stay changed.
				MessageBox.Show(ex.Message);
			}
		}
	}

}

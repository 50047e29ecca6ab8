/*
 * Keeps a grid of chart panels in HostGrid, where each cell holds a chart plus a bottom row
 * splitter and a right column splitter, all named "prefix_row_col". RebuildLayout inserts a grid
 * row at the index chosen in RowComboBox. It moves or stretches the existing elements, queues the
 * cells it needs, builds them, and only then adds the RowDefinition. Element names are rewritten
 * to match their new rows, because the swap handler finds charts by name and the splitter context
 * menu reads row and column back from the splitter's name. The context menu is shared by every
 * splitter and maps its four Tag values to insert and delete actions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class Fixedpagelayout : Window
    {
        /// <summary>
        /// Works in three passes. The first moves or stretches the existing charts and splitters
        /// and records needed cells in newCells. The second removes the temporary "N" name
        /// prefixes. The third creates the queued cells and then inserts the row definition and
        /// bumps gridRowCount.
        /// </summary>
        private void RebuildLayout()
        {
            int selectedRow = RowComboBox.SelectedIndex;
            string prefix = "";
            string[] parts;
            int nameRow = 0;
            int nameCol = 0;
            int gridRow;
            DataRow cell;

            // New cells are queued here rather than created at once, so the index loops over
            // HostGrid.Children below only visit elements that existed before the insert.
            DataTable newCells = new DataTable();
            newCells.Columns.AddRange(new DataColumn[]
            {
                new DataColumn("Name", typeof(string)),
                new DataColumn("Row", typeof(int)),
                new DataColumn("Col", typeof(int)),
                new DataColumn("rowspan", typeof(int)),
                new DataColumn("Colspan", typeof(int))
            });

            // Interior insert: only elements at or below selectedRow are touched. Row 0 and
            // indexes at or past the last row fall to the else branch.
            if (selectedRow > 0 && selectedRow < gridRowCount)
            {
                for (int i = 0; i < HostGrid.Children.Count; i++)
                {
                    if (HostGrid.Children[i].GetType() != typeof(FrmShow))
                    {
                        continue;
                    }
                    FrmShow chart = (FrmShow)HostGrid.Children[i];
                    // Every chart name must split into a prefix and two integers, otherwise
                    // Convert.ToInt32 or the array index throws.
                    parts = chart.Name.Split('_');
                    nameRow = Convert.ToInt32(parts[1]);
                    nameCol = Convert.ToInt32(parts[2]);
                    gridRow = Grid.GetRow(chart);
                    int gridCol = Grid.GetColumn(chart);
                    int rowSpan = Grid.GetRowSpan(chart);

                    // A chart whose grid row and name row both lie above the insert point is left
                    // as it is, along with its splitters.
                    if (gridRow < selectedRow && nameRow < selectedRow)
                    {
                        continue;
                    }

                    string suffix = "_" + (nameRow + 1) + "_" + nameCol;
                    string rowSplitterName = "row_" + nameRow + "_" + nameCol;
                    string colSplitterName = "col_" + nameRow + "_" + nameCol;
                    // A multi-row chart that starts at or above selectedRow and whose name row is
                    // at or below it straddles the insert point. It grows by one row instead of
                    // moving. Example: gridRow 1, name row 2, rowSpan 2, selectedRow 2 gives
                    // rowSpan 3.
                    bool spansSelected = gridRow <= selectedRow && nameRow >= selectedRow && rowSpan > 1;

                    if (spansSelected)
                    {
                        Grid.SetRowSpan(chart, rowSpan + 1);
                    }
                    else
                    {
                        // Example: selectedRow 2 and a chart Chart_2_1 at grid row 2 with span 1.
                        // A cell (2, 1) is queued with the chart's spans, the chart moves to row
                        // 3, and it is renamed NChart_3_1.
                        if (gridRow == selectedRow)
                        {
                            cell = newCells.NewRow();
                            cell["Name"] = "Chart";
                            cell["Row"] = selectedRow;
                            cell["Col"] = gridCol;
                            cell["rowspan"] = Grid.GetRowSpan(chart);
                            cell["colspan"] = Grid.GetColumnSpan(chart);
                            newCells.Rows.Add(cell);
                        }
                        Grid.SetRow(chart, gridRow + 1);
                    }
                    // The "N" prefix marks the element as already handled. Its new name cannot
                    // then match rowSplitterName or colSplitterName for a later chart in this
                    // loop, and it cannot clash with an unmoved element that still carries the
                    // same row number.
                    chart.Name = "NChart" + suffix;

                    // A chart's own splitters are found by the names built from the chart's old
                    // name row and column. Row splitters always shift down one row. Column
                    // splitters follow the chart, stretching when the chart stretches and shifting
                    // when it shifts.
                    for (int j = 0; j < HostGrid.Children.Count; j++)
                    {
                        if (HostGrid.Children[j].GetType() != typeof(GridSplitter))
                        {
                            continue;
                        }
                        GridSplitter splitter = (GridSplitter)HostGrid.Children[j];
                        if (splitter.Name == rowSplitterName)
                        {
                            Grid.SetRow(splitter, Grid.GetRow(splitter) + 1);
                            splitter.Name = "Nrow" + suffix;
                        }
                        if (splitter.Name == colSplitterName)
                        {
                            if (spansSelected)
                            {
                                Grid.SetRowSpan(splitter, rowSpan + 1);
                            }
                            else
                            {
                                Grid.SetRow(splitter, Grid.GetRow(splitter) + 1);
                            }
                            splitter.Name = "Ncol" + suffix;
                        }
                    }
                }
            }
            else
            {
                // At row 0 every chart and splitter moves down one row and is renamed to row + 1
                // directly. No "N" marker is used here, since this loop never looks anything up by
                // name.
                if (selectedRow == 0)
                {
                    for (int i = 0; i < HostGrid.Children.Count; i++)
                    {
                        UIElement child = HostGrid.Children[i];
                        gridRow = Grid.GetRow(child);
                        string childName = null;
                        if (child.GetType() == typeof(FrmShow))
                        {
                            childName = ((FrmShow)child).Name;
                        }
                        else if (child.GetType() == typeof(GridSplitter))
                        {
                            childName = ((GridSplitter)child).Name;
                        }
                        if (childName != null)
                        {
                            parts = childName.Split('_');
                            nameRow = Convert.ToInt32(parts[1]);
                            nameCol = Convert.ToInt32(parts[2]);
                            prefix = parts[0];
                        }

                        // prefix holds the value from the most recent child whose name was parsed.
                        if (prefix == "Chart")
                        {
                            Grid.SetRow(child, gridRow + 1);
                            ((FrmShow)child).Name = "Chart_" + (nameRow + 1) + "_" + nameCol;
                        }
                        else if (prefix == "row" || prefix == "col")
                        {
                            Grid.SetRow(child, gridRow + 1);
                            ((GridSplitter)child).Name = prefix + "_" + (nameRow + 1) + "_" + nameCol;
                        }
                    }
                }

                // At row 0, or at or beyond the last row, a full row of single-span cells is
                // queued across all gridColumnCount columns.
                for (int col = 0; col < gridColumnCount; col++)
                {
                    cell = newCells.NewRow();
                    cell["Name"] = "Chart";
                    cell["Row"] = selectedRow;
                    cell["Col"] = col;
                    cell["rowspan"] = 1;
                    cell["colspan"] = 1;
                    newCells.Rows.Add(cell);
                }
            }

            // Strip pass: NChart_3_1 becomes Chart_3_1, Nrow_3_1 becomes row_3_1 and Ncol_3_1
            // becomes col_3_1. Names without the prefix are left unchanged.
            for (int i = 0; i < HostGrid.Children.Count; i++)
            {
                bool isChart = HostGrid.Children[i].GetType() == typeof(FrmShow);
                if (!isChart && HostGrid.Children[i].GetType() != typeof(GridSplitter))
                {
                    continue;
                }
                FrameworkElement element = (FrameworkElement)HostGrid.Children[i];
                parts = element.Name.Split('_');
                nameRow = Convert.ToInt32(parts[1]);
                nameCol = Convert.ToInt32(parts[2]);
                prefix = parts[0];
                if (prefix.StartsWith("N"))
                {
                    element.Name = (isChart ? "Chart" : prefix.Substring(1)) + "_" + nameRow + "_" + nameCol;
                }
            }

            // Each cell is a bottom row splitter, a right column splitter and a chart. The chart's
            // right and bottom margins equal the splitter thickness splitterThickness, so the splitters are not
            // covered.
            Action<int, int> addCell = (row, col) =>
            {
                GridSplitter rowSplitter = new GridSplitter();
                rowSplitter.Name = "row_" + row + "_" + col;
                // Both splitters share one handler for double-click and the single
                // SplitterContextMenu, so BuildContextMenu must have run before cells are built,
                // or these splitters get whatever SplitterContextMenu held at that time.
                rowSplitter.MouseDoubleClick += new MouseButtonEventHandler(MergeSpanClick);
                rowSplitter.ContextMenu = SplitterContextMenu;
                rowSplitter.Height = splitterThickness;
                rowSplitter.HorizontalAlignment = HorizontalAlignment.Stretch;
                rowSplitter.VerticalAlignment = VerticalAlignment.Bottom;
                rowSplitter.Background = new SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
                Grid.SetRow(rowSplitter, row);
                Grid.SetColumn(rowSplitter, col);
                HostGrid.Children.Add(rowSplitter);

                GridSplitter colSplitter = new GridSplitter();
                colSplitter.Name = "col_" + row + "_" + col;
                colSplitter.MouseDoubleClick += new MouseButtonEventHandler(MergeSpanClick);
                colSplitter.ContextMenu = SplitterContextMenu;
                colSplitter.Width = splitterThickness;
                colSplitter.HorizontalAlignment = HorizontalAlignment.Right;
                colSplitter.VerticalAlignment = VerticalAlignment.Stretch;
                colSplitter.Background = new SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
                Grid.SetRow(colSplitter, row);
                Grid.SetColumn(colSplitter, col);
                HostGrid.Children.Add(colSplitter);

                FrmShow chart = new FrmShow();
                chart.Name = "Chart_" + row + "_" + col;
                chart.SetLanguageCode = DisplayLanguageCode;
                chart.Margin = new Thickness(0, 0, splitterThickness, splitterThickness);
                Grid.SetRow(chart, row);
                Grid.SetColumn(chart, col);
                chart.MouseLeftButtonDown += new MouseButtonEventHandler(OnChartMouseDown);
                // The swap is wired to the preview mouse-up, so it runs while the chart is being
                // released after a click.
                chart.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(SwapChartWithSelected);
                HostGrid.Children.Add(chart);
            };

            for (int i = 0; i < newCells.Rows.Count; i++)
            {
                // The columns were created as "Row", "Col" and "Colspan" but are read in lower
                // case here. DataTable column lookup by name falls back to a case-insensitive
                // match.
                int row = Convert.ToInt32(newCells.Rows[i]["row"]);
                int col = Convert.ToInt32(newCells.Rows[i]["col"]);
                int colSpan = Convert.ToInt32(newCells.Rows[i]["colspan"]);
                if (newCells.Rows[i]["Name"].ToString() == "Chart")
                {
                    addCell(row, col);
                }
                // A queued cell that spanned several columns becomes single-column cells in the
                // new row. Example: col 1 with colspan 3 adds cells at columns 1, 2 and 3.
                for (int span = 1; span < colSpan; span++)
                {
                    addCell(row, col + span);
                }
            }

            // The row definition is inserted only after every element has been repositioned, and
            // gridRowCount is kept equal to the row count.
            HostGrid.RowDefinitions.Insert(selectedRow, new RowDefinition());
            gridRowCount++;
            ResizeTrack("row", 10);
        }

        /// <summary>
        /// This runs on mouse-up. The first chart clicked is held in showWindow; this call swaps
        /// position, spans and name with the chart under the pointer. Clicking the same chart again
        /// clears the selection.
        /// </summary>
        private void SwapChartWithSelected(object sender, MouseButtonEventArgs e)
        {
            string chartName = null;
            FrmShow frm = default(FrmShow);
            try
            {
                // The clicked chart's name is kept here because frm.Name is overwritten before
                // showWindow takes it.
                chartName = ((FrmShow)sender).Name;
                // The chart is looked up by its name in HostGrid, so names must stay unique among
                // HostGrid's children.
                frm = (FrmShow)LogicalTreeHelper.FindLogicalNode(HostGrid, chartName);
                // Nothing is held yet, so this click does not swap anything.
                if (showWindow == null)
                {
                    return;
                }
                else if (frm.Name == showWindow.Name)
                {
                    showWindow = null;
                    return;
                }
                // The clicked chart's placement is captured before it is overwritten, so it can be
                // given to showWindow afterwards.
                int RSpan = Grid.GetRowSpan(frm);
                int CSpan = Grid.GetColumnSpan(frm);
                int Row = Grid.GetRow(frm);
                int Col = Grid.GetColumn(frm);

                // frm takes showWindow's cell, spans and name. Then showWindow takes frm's saved
                // values, so each name still matches the cell it now fills.
                Grid.SetColumn(frm, Grid.GetColumn(showWindow));
                Grid.SetRow(frm, Grid.GetRow(showWindow));
                Grid.SetRowSpan(frm, Grid.GetRowSpan(showWindow));
                Grid.SetColumnSpan(frm, Grid.GetColumnSpan(showWindow));
                frm.Name = showWindow.Name;

                Grid.SetColumn(showWindow, Col);
                Grid.SetRow(showWindow, Row);
                Grid.SetRowSpan(showWindow, RSpan);
                Grid.SetColumnSpan(showWindow, CSpan);
                // Example: Chart_0_0 held and Chart_2_1 clicked. After the swap each chart has the
                // other's position, spans and name, and the selection is cleared.
                showWindow.Name = chartName;
                showWindow = null;
            }
            catch (Exception ex)
            {

                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        void BuildContextMenu()
        {
            // Builds one menu that is shared by all splitters. The Tag strings "1" to "4" are the
            // codes that OnContextMenuClick switches on.
            SplitterContextMenu = new ContextMenu();
            MenuItem mnb = new MenuItem();
            mnb.Click += new RoutedEventHandler(OnContextMenuClick);
            mnb.Tag = "1";
            mnb.Header = "Insert Row";
            SplitterContextMenu.Items.Add(mnb);
            mnb = new MenuItem();
            mnb.Header = "Insert Column";
            mnb.Tag = "2";
            mnb.Click += new RoutedEventHandler(OnContextMenuClick);
            SplitterContextMenu.Items.Add(mnb);
            mnb = new MenuItem();
            mnb.Click += new RoutedEventHandler(OnContextMenuClick);
            mnb.Header = "Delete Row";
            mnb.Tag = "3";
            SplitterContextMenu.Items.Add(mnb);
            mnb = new MenuItem();
            mnb.Click += new RoutedEventHandler(OnContextMenuClick);
            mnb.Header = "Delete Column";
            mnb.Tag = "4";
            SplitterContextMenu.Items.Add(mnb);
            
        }

        private void OnContextMenuClick(object sender, RoutedEventArgs e)
        {
            string splitterName = null;
            string nameText = null;
            char[] separator = default(char[]);
            try
            {
                string func = ((MenuItem)sender).Tag.ToString();
                // The menu's PlacementTarget is the splitter it was opened on. Row and column come
                // from that splitter's name, whether it is row_r_c or col_r_c.
                splitterName = ((GridSplitter)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget).Name;
                nameText = splitterName;
                separator = new char[] { '_' };
                string[] parts = nameText.Split(separator);
                int row = Convert.ToInt32(parts[1]);
                int col = Convert.ToInt32(parts[2]);

                switch (func)
                {
                    case "1":
                        acuk = row;
                        ConfirmInsertRow(null, null);
                        break;
                    case "2":
                        // Pre-increment stores the column to the right. Example: col_2_3 gives
                        // acul 4.
                        acul = ++col;
                        ConfirmInsertColumn(null, null);
                        break;
                    case "3":
                        acuk = row;
                        ConfirmRemoveRow(null, null);
                        break;
                    case "4":
                        // Post-increment stores the value before the increment. Example: col_2_3
                        // gives acul 3, so the splitter's own column is used.
                        acul = col++;
                        ConfirmRemoveColumn(null, null);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Casting or name-parse failures, and any exception from the Confirm calls, are
                // shown in a message box instead of being thrown on.
                System.Windows.MessageBox.Show(ex.Message);
            }
        }
    }
}

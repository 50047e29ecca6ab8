/*
 * Manages a tabbed page designer in which each tab holds a WPF Grid of FrmShow chart cells
 * separated by GridSplitter controls. The Grid on the current tab is kept in HostGrid, and every
 * layout routine here reads and edits that Grid. Cells and splitters are looked up by names of the
 * form Chart_r_c, row_r_c and col_r_c, so each split or merge renames the controls it moves to
 * keep those names in step with their grid positions. Insert, remove and merge requests first ask
 * the user to confirm, then pick a routine by packageNumber: one for 14, one for 17 and one for
 * any other value. Page tabs are built from the TabData table and are always inserted just before
 * the "+" tab, so AddNewTabButton must run before any tab is added.
 */
using System;


using System.Windows;

using System.Windows.Controls;

using System.Windows.Input;

using System.Windows.Media;



using System.Data;



using System.Windows.Media.Animation;

using System.Data.SQLite;

using System.Linq;

using MessageBox = System.Windows.Forms.MessageBox;



namespace Horoscope

{
    public sealed partial class Fixedpagelayout : System.Windows.Window, System.Windows.Markup.IComponentConnector

    {

        /// <summary>
        /// Splits one column off the chart at the cell chosen in RowComboBox and ColumnComboBox,
        /// but only when that chart spans more than one column. The chart loses its last column,
        /// and each row the chart covers gets a new chart with its own pair of splitters in the
        /// freed column.
        /// </summary>
        private void BuildGridSplitters()
        {
            int selectedRow = RowComboBox.SelectedIndex;
            int selectedCol = ColumnComboBox.SelectedIndex;
            // These stay 0 when no chart matches, which makes rowspan 0 so the creation loop below
            // adds nothing.
            int gridRow = 0;
            int gridCol = 0;
            int rowspan = 0;
            int columnspan = 0;
            int toolRow = 0;
            int toolCol = 0;
            for (int i = 0; i < HostGrid.Children.Count; i++)
            {
                // A chart qualifies only if it starts exactly at the selected row and column and
                // spans at least two columns. A cell chosen inside a span, or a single-column
                // chart, leaves the layout unchanged.
                if (HostGrid.Children[i].GetType() == typeof(FrmShow) && (System.Windows.Controls.Grid.GetRow((FrmShow)HostGrid.Children[i]) == selectedRow) && (System.Windows.Controls.Grid.GetColumn((FrmShow)HostGrid.Children[i]) == selectedCol) && (System.Windows.Controls.Grid.GetColumnSpan((FrmShow)HostGrid.Children[i]) > 1))
                {
                    string itemName, colName, rowName;
                    itemName = ((FrmShow)HostGrid.Children[i]).Name;
                    // The name is read as Chart_row_col, and parts 1 and 2 are parsed as integers.
                    // A name without two numeric parts after underscores makes Convert.ToInt32
                    // throw or the index go out of range.
                    string[] spltDat = itemName.Split(new char[] { '_' });
                    toolRow = Convert.ToInt32(spltDat[1]);
                    toolCol = Convert.ToInt32(spltDat[2]);
                    gridRow = System.Windows.Controls.Grid.GetRow(HostGrid.Children[i]);
                    gridCol = System.Windows.Controls.Grid.GetColumn(HostGrid.Children[i]);
                    columnspan = System.Windows.Controls.Grid.GetColumnSpan(HostGrid.Children[i]);
                    rowspan = System.Windows.Controls.Grid.GetRowSpan(HostGrid.Children[i]);
                    // After the span shrinks by one, the chart is renamed with its column number
                    // lowered by one. Example: Chart_2_5 spanning columns 3 to 5 becomes Chart_2_4
                    // spanning columns 3 and 4, so the name follows the chart's last column.
                    System.Windows.Controls.Grid.SetColumnSpan(((FrmShow)HostGrid.Children[i]), (columnspan - 1));
                    ((FrmShow)HostGrid.Children[i]).Name = "Chart_" + toolRow + "_" + (toolCol - 1);
                    // These are the names of the splitters attached to the chart before the
                    // rename. Both are found by the old column number and then given the new one.
                    colName = ("col_" + toolRow + "_" + toolCol);
                    rowName = ("row_" + toolRow + "_" + toolCol);
                    for (int j = 0; j < HostGrid.Children.Count; j++)
                    {
                        if (HostGrid.Children[j].GetType() == typeof(GridSplitter))
                        {
                            // The vertical splitter sits on the chart's right edge, so it moves
                            // one column left to stay at the new right edge.
                            if (((GridSplitter)HostGrid.Children[j]).Name == colName)
                            {
                                int col = System.Windows.Controls.Grid.GetColumn((GridSplitter)HostGrid.Children[j]);
                                System.Windows.Controls.Grid.SetColumn(((GridSplitter)HostGrid.Children[j]), (col - 1));
                                ((GridSplitter)HostGrid.Children[j]).Name = "col_" + toolRow + "_" + (toolCol - 1);
                            }
                            // The horizontal splitter under the chart keeps its column but has its
                            // span cut to match the narrower chart.
                            if (((GridSplitter)HostGrid.Children[j]).Name == rowName)
                            {
                                System.Windows.Controls.Grid.SetColumnSpan(((GridSplitter)HostGrid.Children[j]), (columnspan - 1));
                                ((GridSplitter)HostGrid.Children[j]).Name = "row_" + toolRow + "_" + (toolCol - 1);
                            }
                        }
                    }
                    // Only the first matching chart is split. The children list gets no new
                    // entries until after this loop, so the indexes it uses stay valid.
                    break;
                }
            }
            GridSplitter gSplitColGridSplitter_7;
            GridSplitter gSplitRowGridSplitter_7;
            // num is the column the chart gave up, which is its old last column. Example: gridCol
            // 3 with columnspan 3 gives 3 + 3 - 1 = 5.
            int num = (gridCol + columnspan) - 1;
            // One new cell is made for each row the original chart covered, so a chart spanning
            // rows 1 and 2 yields two single-row charts in column num.
            for (int k = 0; k < rowspan; k++)
            {
                gSplitColGridSplitter_7 = new GridSplitter();
                // Bottom-aligned and stretched across the cell, this splitter sizes the row. It is
                // named row_ with the cell's row and column so MergeSpan can find it later.
                gSplitColGridSplitter_7.Name = ((("row_" + (gridRow + k)) + "_") + num);
                gSplitColGridSplitter_7.MouseDoubleClick += MergeSpanClick;
                gSplitColGridSplitter_7.ContextMenu = SplitterContextMenu;
                gSplitColGridSplitter_7.Height = splitterThickness;
                gSplitColGridSplitter_7.HorizontalAlignment = HorizontalAlignment.Stretch;
                gSplitColGridSplitter_7.VerticalAlignment = VerticalAlignment.Bottom;
                gSplitColGridSplitter_7.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
                System.Windows.Controls.Grid.SetRow(gSplitColGridSplitter_7, (gridRow + k));
                System.Windows.Controls.Grid.SetColumn(gSplitColGridSplitter_7, num);
                HostGrid.Children.Add(gSplitColGridSplitter_7);
                // Right-aligned and stretched down the cell, this splitter sizes the column and is
                // named col_ with the same row and column.
                gSplitRowGridSplitter_7 = new GridSplitter();
                gSplitRowGridSplitter_7.Name = ((("col_" + (gridRow + k)) + "_") + num);
                gSplitRowGridSplitter_7.MouseDoubleClick += MergeSpanClick;
                gSplitRowGridSplitter_7.ContextMenu = SplitterContextMenu;
                gSplitRowGridSplitter_7.Width = splitterThickness;
                gSplitRowGridSplitter_7.HorizontalAlignment = HorizontalAlignment.Right;
                gSplitRowGridSplitter_7.VerticalAlignment = VerticalAlignment.Stretch;
                gSplitRowGridSplitter_7.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
                System.Windows.Controls.Grid.SetRow(gSplitRowGridSplitter_7, (gridRow + k));
                System.Windows.Controls.Grid.SetColumn(gSplitRowGridSplitter_7, num);
                HostGrid.Children.Add(gSplitRowGridSplitter_7);
                // The new chart is named after the one cell it fills, which matches the last-row,
                // last-column naming used for the resized chart.
                FrmShow sumTools = new FrmShow();
                sumTools.Name = ("Chart_" + (gridRow + k) + "_" + num);
                sumTools.SetLanguageCode = DisplayLanguageCode;
                // The right and bottom margins equal the splitter thickness splitterThickness, so the chart
                // does not sit under its own splitters.
                sumTools.Margin = new System.Windows.Thickness(0, 0, splitterThickness, splitterThickness);
                System.Windows.Controls.Grid.SetRow(sumTools, (gridRow + k));
                System.Windows.Controls.Grid.SetColumn(sumTools, num);
                // The new chart gets the same mouse handlers as the other cells, so it can be
                // selected and swapped right away.
                sumTools.MouseLeftButtonDown += OnChartMouseDown;
                sumTools.PreviewMouseLeftButtonUp += SwapChartWithSelected;
                HostGrid.Children.Add(sumTools);
            }
        }

        /// <summary>
        /// Shows the template named in NameTextBox again: it clears both design tables, makes sure
        /// at least one tab exists, and then reloads the grid. LoadTemplateGrid therefore always
        /// starts from empty tables and has a HostGrid to fill.
        /// </summary>
        private void RefreshPageSelection(object sender, MouseButtonEventArgs e)
        {
            TemplateComboBox.SelectedItem = NameTextBox.Text;
            GlobalState.ChalitDesignTable.Rows.Clear();

            GlobalState.ChartDesignTable.Rows.Clear();
            // acoz gains one entry per tab added by AddTab, so a count of zero means no page tab
            // exists yet.
            if (acoz.Count == 0)
            {

                AddTab();
            }

            LoadTemplateGrid();
        }

        /// <summary>
        /// Works like RefreshPageSelection, but it leaves the design tables alone, checks
        /// ChartStateTable instead of acoz, and reloads through AddPageTab and LoadTemplate.
        /// </summary>
        public void RefreshColumnSelection()
        {
            TemplateComboBox.SelectedItem = NameTextBox.Text;
            if (ChartStateTable.Count == 0)
            {

                AddPageTab();
            }

            LoadTemplate();
        }

        /// <summary>
        /// Asks before merging the selected cell along the row direction. Both combo boxes must
        /// have a selected item, since SelectedItem.ToString() is called on each.
        /// </summary>
        private void ConfirmMergeRow(object sender, RoutedEventArgs e)
        {
            // Button2, which is Cancel, is the default, so pressing Enter abandons the merge.
            System.Windows.Forms.DialogResult b=System.Windows.Forms.MessageBox.Show("Do you want to merge Row-" + RowComboBox.SelectedItem.ToString() + " Col- " + ColumnComboBox.SelectedItem.ToString(), "Span", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
            if (b == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            // Package 14 removes a cell, package 17 merges by MergeCell, and any other package
            // merges by MergeSpan, each given "row".
            if (packageNumber == 14)
            {
                RemoveCell("row");
            }
            else if (packageNumber == 17)
            {
                MergeCell("row");
            }
            else
            {
                MergeSpan("row");
            }
        }

        /// <summary>
        /// Same confirmation and package dispatch as ConfirmMergeRow, but it passes "col" so the
        /// merge runs along the column direction.
        /// </summary>
        private void ConfirmMergeColumn(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.DialogResult b=System.Windows.Forms.MessageBox.Show("Do you want to merge Row-" + RowComboBox.SelectedItem.ToString() + " Col- " + ColumnComboBox.SelectedItem.ToString(), "Span", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
            if (b == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            if(packageNumber == 14)
            {
                RemoveCell("col");
            }
            else if (packageNumber == 17)
            {
                MergeCell("col");
            }
            else
            {
                MergeSpan("col");
            }
        }

        /// <summary>
        /// Merges the chart at the selected cell with its neighbour below ("row") or to its right
        /// ("col"). The neighbour's chart and its inner splitters are removed, and the chart grows
        /// by one row or column. The merged chart, and the splitters kept at its edges, are renamed
        /// after the neighbour's row or column.
        /// </summary>
        private void MergeSpan(string toolType)
        {
            int nextRow = 0;
            int nextCol = 0;
            int toolRow = 0;
            int toolCol = 0;
            for (int i = 0; i < HostGrid.Children.Count; i++)
            {
                // Unlike BuildGridSplitters, this accepts a chart of any span that starts at the
                // selected cell.
                if (HostGrid.Children[i].GetType() == typeof(FrmShow) && (System.Windows.Controls.Grid.GetRow((FrmShow)HostGrid.Children[i]) == RowComboBox.SelectedIndex) && (System.Windows.Controls.Grid.GetColumn((FrmShow)HostGrid.Children[i]) == ColumnComboBox.SelectedIndex))
                {
                    int rowspan = System.Windows.Controls.Grid.GetRowSpan((FrmShow)HostGrid.Children[i]);
                    int columnspan = System.Windows.Controls.Grid.GetColumnSpan((FrmShow)HostGrid.Children[i]);
                    int gridRow = System.Windows.Controls.Grid.GetRow((FrmShow)HostGrid.Children[i]);
                    int gridCol = System.Windows.Controls.Grid.GetColumn((FrmShow)HostGrid.Children[i]);
                    string chartName = ((FrmShow)HostGrid.Children[i]).Name;
                    // toolRow and toolCol come from the chart's name, while gridRow and gridCol
                    // come from its grid position. The names built below mix both, so they must
                    // agree.
                    string[] spltDat = chartName.Split(new char[] { '_' });
                    toolRow = Convert.ToInt32(spltDat[1]);
                    toolCol = Convert.ToInt32(spltDat[2]);
                    string rowName = "";
                    string colName = "";
                    string mergedKey = "";
                    string edgeName = "";
                    GridSplitter splitter;
                    FrmShow chart;
                    // Row merge: the neighbours are the charts in row toolRow + 1, under each
                    // column the chart spans.
                    if (toolType == "row")
                    {
                        nextRow = toolRow + 1;
                        rowName = "row_" + toolRow + "_" + toolCol;
                        // This is the horizontal splitter on the chart's own bottom edge. Once the
                        // row below is absorbed, that edge is no longer a boundary.
                        splitter = (GridSplitter)LogicalTreeHelper.FindLogicalNode(HostGrid, rowName);
                        if (splitter != null)
                        {
                            HostGrid.Children.Remove(splitter);
                        }
                        // Example: Chart_2_3 at row 2, column 3, spanning one column. nextRow is
                        // 3, so the loop removes col_3_3 and Chart_3_3, keeps row_3_3 as the new
                        // bottom edge, and sets mergedKey to "3_3".
                        for (int k = 0; k < columnspan; k++)
                        {
                            colName = "col_" + nextRow + "_" + (gridCol + k);
                            chartName = "Chart_" + nextRow + "_" + (gridCol + k);
                            splitter = (GridSplitter)LogicalTreeHelper.FindLogicalNode(HostGrid, colName);
                            chart = (FrmShow)LogicalTreeHelper.FindLogicalNode(HostGrid, chartName);
                            if (splitter != null)
                            {
                                HostGrid.Children.Remove(splitter);
                            }
                            if (chart != null)
                            {
                                HostGrid.Children.Remove(chart);
                            }
                            // For the second and later columns, the neighbour's bottom splitter is
                            // also removed. Only the first one is kept and later stretched across
                            // the whole width.
                            if (k > 0)
                            {
                                rowName = "row_" + nextRow + "_" + (gridCol + k);
                                splitter = (GridSplitter)LogicalTreeHelper.FindLogicalNode(HostGrid, rowName);
                                if (splitter != null)
                                {
                                    HostGrid.Children.Remove(splitter);
                                }
                            }
                            else
                            {
                                // edgeName marks the bottom splitter that is kept. mergedKey pairs
                                // the new last row with the chart's name column.
                                edgeName = "row_" + nextRow + "_" + (gridCol + k);
                                mergedKey = nextRow + "_" + toolCol;
                            }
                        }
                    }
                    // Column merge: the same steps mirrored. Neighbours are in column toolCol + 1,
                    // one for each row the chart spans. The first neighbour's vertical splitter
                    // becomes the new right edge, and the others are removed.
                    if (toolType == "col")
                    {
                        nextCol = toolCol + 1;
                        colName = "col_" + toolRow + "_" + toolCol;
                        splitter = (GridSplitter)LogicalTreeHelper.FindLogicalNode(HostGrid, colName);
                        if (splitter != null)
                        {
                            HostGrid.Children.Remove(splitter);
                        }
                        for (int k = 0; k < rowspan; k++)
                        {
                            rowName = "row_" + (gridRow + k) + "_" + nextCol;
                            chartName = "Chart_" + (gridRow + k) + "_" + nextCol;
                            splitter = (GridSplitter)LogicalTreeHelper.FindLogicalNode(HostGrid, rowName);
                            chart = (FrmShow)LogicalTreeHelper.FindLogicalNode(HostGrid, chartName);
                            if (splitter != null)
                            {
                                HostGrid.Children.Remove(splitter);
                            }
                            if (chart != null)
                            {
                                HostGrid.Children.Remove(chart);
                            }
                            if (k > 0)
                            {
                                colName = "col_" + (gridRow + k) + "_" + nextCol;
                                splitter = (GridSplitter)LogicalTreeHelper.FindLogicalNode(HostGrid, colName);
                                if (splitter != null)
                                {
                                    HostGrid.Children.Remove(splitter);
                                }
                            }
                            else
                            {
                                edgeName = "col_" + (gridRow + k) + "_" + nextCol;
                                // mergedKey pairs the chart's name row with the new last column,
                                // nextCol.
                                mergedKey = toolRow + "_" + nextCol;
                            }
                        }
                    }
                    // Renaming happens only after the neighbours are removed. FindLogicalNode
                    // returns the first control with a given name, so doing it earlier would leave
                    // two controls named Chart_3_3 in the example and later lookups could hit the
                    // wrong one.
                    if (toolType == "row")
                    {
                        colName = "col_" + toolRow + "_" + toolCol;
                        chartName = "Chart_" + toolRow + "_" + toolCol;
                        splitter = (GridSplitter)LogicalTreeHelper.FindLogicalNode(HostGrid, colName);
                        chart = (FrmShow)LogicalTreeHelper.FindLogicalNode(HostGrid, chartName);
                        if (splitter != null)
                        {
                            // The chart's right-edge splitter grows one row to reach the absorbed
                            // row and takes the merged name. In the example, col_2_3 becomes
                            // col_3_3 with a row span of 2.
                            splitter.Name = "col_" + mergedKey;
                            System.Windows.Controls.Grid.SetRowSpan(splitter, System.Windows.Controls.Grid.GetRowSpan(splitter) + 1);
                        }
                        if (chart != null)
                        {
                            chart.Name = "Chart_" + mergedKey;
                            // In the example, Chart_2_3 becomes Chart_3_3 with a row span of 2.
                            System.Windows.Controls.Grid.SetRowSpan(chart, System.Windows.Controls.Grid.GetRowSpan(chart) + 1);
                        }
                        if (edgeName != "")
                        {
                            splitter = (GridSplitter)LogicalTreeHelper.FindLogicalNode(HostGrid, edgeName);
                            if (splitter != null)
                            {
                                splitter.Name = "row_" + mergedKey;
                                // The kept bottom splitter is set to the chart's full column span,
                                // since the others in that row were removed above.
                                System.Windows.Controls.Grid.SetColumnSpan(splitter, columnspan);
                            }
                        }
                    }
                    // Column case: the bottom splitter and the chart each grow one column and take
                    // the mergedKey name. The kept right-edge splitter is stretched over all of
                    // the chart's rows.
                    if (toolType == "col")
                    {
                        rowName = "row_" + toolRow + "_" + toolCol;
                        chartName = "Chart_" + toolRow + "_" + toolCol;
                        splitter = (GridSplitter)LogicalTreeHelper.FindLogicalNode(HostGrid, rowName);
                        chart = (FrmShow)LogicalTreeHelper.FindLogicalNode(HostGrid, chartName);
                        if (splitter != null)
                        {
                            System.Windows.Controls.Grid.SetColumnSpan(splitter, System.Windows.Controls.Grid.GetColumnSpan(splitter) + 1);
                            splitter.Name = "row_" + mergedKey;
                        }
                        if (chart != null)
                        {
                            System.Windows.Controls.Grid.SetColumnSpan(chart, System.Windows.Controls.Grid.GetColumnSpan(chart) + 1);
                            chart.Name = "Chart_" + mergedKey;
                        }
                        if (edgeName != "")
                        {
                            splitter = (GridSplitter)LogicalTreeHelper.FindLogicalNode(HostGrid, edgeName);
                            if (splitter != null)
                            {
                                splitter.Name = "col_" + mergedKey;
                                System.Windows.Controls.Grid.SetRowSpan(splitter, rowspan);
                            }
                        }
                    }
                    // Only the first chart at the selected cell is handled. The loop stops here
                    // because children were removed during this pass, which would shift the
                    // indexes it uses.
                    break;
                }
            }
        }

        /// <summary>
        /// Asks before inserting a row at the selected row. It then runs InsertRow for package 14,
        /// InsertRow3 for package 17, or RebuildLayout otherwise.
        /// </summary>
        private void ConfirmInsertRow(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.DialogResult response = MessageBox.Show("Do you want to Insert Row-" + RowComboBox.SelectedItem.ToString(), "Insert", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);

            if (response == System.Windows.Forms.DialogResult.Cancel)
            {

                return;

            }

            if (packageNumber == 14)
            {

                InsertRow();

            }
            else if (packageNumber == 17)
            {

                InsertRow3();

            }
            else
            {

                RebuildLayout();

            }

        }

        /// <summary>
        /// Asks before inserting a column at the selected column. It then runs InsertColumn2 for
        /// package 14, InsertColumn4 for package 17, or InsertColumn otherwise.
        /// </summary>
        private void ConfirmInsertColumn(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.DialogResult response = MessageBox.Show("Do you want to Insert Column-" + ColumnComboBox.SelectedItem.ToString(), "Insert", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);

            if (response == System.Windows.Forms.DialogResult.Cancel)
            {

                return;

            }

            if (packageNumber == 14)
            {

                InsertColumn2();

            }
            else if (packageNumber == 17)
            {

                InsertColumn4();

            }
            else
            {

                InsertColumn();

            }

        }

        /// <summary>
        /// Asks before removing the selected row. It then runs RemoveRow2 for package 14,
        /// RemoveRow3 for package 17, or RemoveRow otherwise.
        /// </summary>
        private void ConfirmRemoveRow(object sender, System.Windows.RoutedEventArgs e)
        {

            System.Windows.Forms.DialogResult response = MessageBox.Show("Do you want to Remove  of Row-" + RowComboBox.SelectedItem.ToString(), "Remove", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);

            if (response == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }

            if (packageNumber == 14)
            {

                RemoveRow2();

            }
            else if (packageNumber == 17)
            {
                RemoveRow3();

            }
            else
            {

                RemoveRow();

            }

        }

        /// <summary>
        /// Asks before removing the selected column. It then runs RemoveColumn2 for package 14,
        /// RemoveColumn3 for package 17, or RemoveColumn otherwise.
        /// </summary>
        private void ConfirmRemoveColumn(object sender, System.Windows.RoutedEventArgs e)
        {

            System.Windows.Forms.DialogResult response = MessageBox.Show("Do you want to Remove  of Col-" + ColumnComboBox.SelectedItem.ToString(), "Remove", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);

            if (response == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }

            if (packageNumber == 14)
            {

                RemoveColumn2();

            }
            else if (packageNumber == 17)
            {
                RemoveColumn3();
            }
            else
            {

                RemoveColumn();

            }

        }

        /// <summary>
        /// Adds a blank page tab just before the "+" tab and makes its grid the current grid
        /// (HostGrid). Each call takes the next number from the acum counter for the tab and grid
        /// names.
        /// </summary>
        private void AddTab()
        {

            // acum only ever grows here, so the Tab_ and Grd_ names and the acoz key differ on
            // each call.
            acum = acum + 1;

            acun = new CloseableTabItem();

            acun.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);

            acun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

            acun.FontFamily = Fonts.TextFamily25;
            // Every page tab gets the same three handlers. Mouse-down records the tab being
            // dragged, and mouse-up over another tab moves it there.
            acun.MouseUp += OnPageTabClick;
            acun.PreviewMouseLeftButtonDown += RememberDraggedTab;

            acun.MouseLeftButtonUp += ReorderTab;
            acun.Header = "Blank";

            acun.Name = "Tab_" + acum;

            Grid grd = new Grid();

            grd.Name = "Grd_" + acum;

            acun.Content = grd;

            // The "+" tab must already be in ChartTabControl. If it is missing, IndexOf returns -1
            // and Insert throws.
            TabItem MyTab = ((TabItem)(LogicalTreeHelper.FindLogicalNode(ChartTabControl, "TabNew")));

            ChartTabControl.Items.Insert(ChartTabControl.Items.IndexOf(MyTab), acun);

            HostGrid = null;

            // The grid is looked up through the new tab's logical tree by the name just given,
            // which makes it the target for later layout edits.
            HostGrid = ((System.Windows.Controls.Grid)(LogicalTreeHelper.FindLogicalNode(acun, grd.Name)));

            acun.IsSelected = true;

            // The new tab's number is recorded in acoz with a value of 0, and RefreshPageSelection
            // checks acoz's count.
            acoz.Add(acum, 0);

        }

        /// <summary>
        /// Runs on mouse-up over a tab and moves the tab remembered at mouse-down (acuo) in front
        /// of the tab under the pointer. Example: with [A, B, C, +], dragging A onto C removes A to
        /// leave [B, C, +], finds C at index 1, and inserts A there, giving [B, A, C, +].
        /// </summary>
        private void ReorderTab(object sender, MouseButtonEventArgs e)
        {

            // No tab has been pressed yet, so there is nothing to move.
            if (acuo == null)

            {

                return;

            }

            TabItem SourceTab = ((TabItem)(sender));

            if (!(SourceTab == acuo))
            {

                int MvIdx;

                int srcIdx = ChartTabControl.Items.IndexOf(acuo);

                // The dragged tab is removed before the target's index is read, so that index
                // already reflects the shorter list.
                ChartTabControl.Items.RemoveAt(srcIdx);

                MvIdx = ChartTabControl.Items.IndexOf(SourceTab);

                ChartTabControl.Items.Insert(MvIdx, acuo);

            }

        }

        /// <summary>
        /// Stored on preview mouse-down so ReorderTab, on mouse-up, knows which tab to move.
        /// </summary>
        private void RememberDraggedTab(object sender, MouseButtonEventArgs e)

        {

            acuo = ((TabItem)(sender));

        }

        /// <summary>
        /// Sets the display language and the package number from the first stored TabData row,
        /// skipping packages 14 and 17. Values not in the installed lists fall back to the first
        /// installed entry. With no stored row, the first installed language and package are used
        /// directly, so both installed arrays must be non-empty.
        /// </summary>
        private void LoadDefaultPackage()
        {

            DataTable dt = null;

            string sql = null;

            sql = "select * from TabData where PackageType not in (14,17)";
            dt = new DataTable();

            dt = DallaRa.DBModule.GetDataTable(sql, "LeoMaster", true);

            if (dt.Rows.Count > 0)
            {

                // The same PageLanguage value feeds the display code, this window's LanguageCode
                // and the global LanguageIndex, so all three start out equal.
                DisplayLanguageCode = System.Convert.ToByte(dt.Rows[0]["PageLanguage"]);

                this.LanguageCode = System.Convert.ToByte(dt.Rows[0]["PageLanguage"]);

                GlobalState.LanguageIndex = System.Convert.ToByte(dt.Rows[0]["PageLanguage"]);

                // selectedPackageNumber keeps a copy of the package type as loaded.
                this.packageNumber = System.Convert.ToByte(dt.Rows[0]["PackageType"]);

                this.selectedPackageNumber = this.packageNumber;

                bool boo = false;

                // Sets boo if the stored language is one of the installed codes. Otherwise the
                // first installed code replaces it in all three places.
                for (int I = 0; I <= GlobalState.InstalledLanguageCodes.Length - 1; I++)
                {

                    if (GlobalState.InstalledLanguageCodes[I] == this.LanguageCode)
                    {

                        boo = true;

                    }

                }

                if (boo == false)
                {

                    DisplayLanguageCode = GlobalState.InstalledLanguageCodes[0];

                    this.LanguageCode = GlobalState.InstalledLanguageCodes[0];

                    GlobalState.LanguageIndex = GlobalState.InstalledLanguageCodes[0];

                }

                boo = false;

                // Performs the same membership check for the package type against the installed
                // package types.
                for (int J = 0; J <= GlobalState.InstalledPackageTypes.Length - 1; J++)
                {

                    if (GlobalState.InstalledPackageTypes[J] == this.packageNumber)
                    {

                        boo = true;

                    }

                }

                if (boo == false)
                {

                    this.packageNumber = GlobalState.InstalledPackageTypes[0];

                    this.selectedPackageNumber = this.packageNumber;

                    // When the stored package is not installed, every TabData row is deleted, not
                    // just the first one read, so no stored tab of an uninstalled package is
                    // loaded later.
                    sql = "delete from TabData";

                    DallaRa.DBModule.GetExecuteNonQuery(sql, "LeoMaster", true);

                }

            }

            else
            {

                DisplayLanguageCode = GlobalState.InstalledLanguageCodes[0];

                this.LanguageCode = GlobalState.InstalledLanguageCodes[0];

                GlobalState.LanguageIndex = GlobalState.InstalledLanguageCodes[0];

                this.packageNumber = GlobalState.InstalledPackageTypes[0];

                this.selectedPackageNumber = this.packageNumber;

            }

        }

        /// <summary>
        /// Builds one page tab per TabData row, skipping package types 14, 16 and 17, and opens on
        /// the first tab. The first row sets HostGrid and the package number. With no rows, a
        /// single blank tab is added and the package and style filters are reset to their first
        /// entries.
        /// </summary>
        private void LoadTabsFromDatabase()
        {

            DataTable dt = null;

            string sql = null;

            sql = "select * from TabData where PackageType not in (14,16,17)";
            dt = new DataTable();

            dt = DallaRa.DBModule.GetDataTable(sql, "LeoMaster", true);

            if (dt.Rows.Count > 0)
            {

                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {

                    acum = acum + 1;

                    acun = new CloseableTabItem();

                    acun.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);

                    acun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

                    acun.FontFamily = Fonts.TextFamily25;

                    acun.MouseUp += OnPageTabClick;

                    acun.PreviewMouseLeftButtonDown += RememberDraggedTab;

                    acun.MouseLeftButtonUp += ReorderTab;

                    // The header is the stored TemplateName, and the tab's Tag holds its package
                    // type as text for later conversion back to a byte.
                    acun.Header = dt.Rows[i]["TemplateName"].ToString();

                    acun.Name = "Tab_" + acum;

                    acun.Tag = dt.Rows[i]["PackageType"].ToString();

                    Grid grd = new Grid();

                    grd.Name = "Grd_" + acum;

                    acun.Content = grd;

                    TabItem MyTab = ((TabItem)(LogicalTreeHelper.FindLogicalNode(ChartTabControl, "TabNew")));

                    ChartTabControl.Items.Insert(ChartTabControl.Items.IndexOf(MyTab), acun);

                    // Only the first row's tab sets HostGrid and the package number, so later tabs
                    // do not replace them.
                    if (i == 0)
                    {

                        HostGrid = null;

                        HostGrid = ((System.Windows.Controls.Grid)(LogicalTreeHelper.FindLogicalNode(acun, grd.Name)));

                        this.packageNumber = System.Convert.ToByte(acun.Tag);

                        selectedPackageNumber = this.packageNumber;

                    }

                    acoz.Add(acum, 0);

                }

                // This looks up Tab_1, which is the first tab built here only when acum was 0 on
                // entry. Otherwise the lookup returns null and the next line throws.
                acun = ((CloseableTabItem)(LogicalTreeHelper.FindLogicalNode(ChartTabControl, "Tab_1")));

                acun.IsSelected = true;

                // acrc stays true only while the four controls below are filled from the header,
                // and it is cleared right after.
                acrc = true;

                // The template name is the part after the first '/' in the header. A TemplateName
                // without '/' makes the [1] index throw.
                TemplateComboBox.SelectedItem = acun.Header.ToString().Split(new char[] { '/' })[1];

                NameTextBox.Text = acun.Header.ToString().Split(new char[] { '/' })[1];

                StyleCombo.SelectedItem = acun.Header.ToString().Split(new char[] { '/' })[1];

                StyleText.Text = acun.Header.ToString().Split(new char[] { '/' })[1];

                acrc = false;

            }

            else
            {

                // With no stored tabs, one blank tab is added so HostGrid always has a grid.
                AddTab();

                PackageComboBox.SelectedIndex = 0;

                StyleFilterCombo.SelectedIndex = 0;

            }

        }

        /// <summary>
        /// Creates the "+" tab that AddTab and LoadTabsFromDatabase insert in front of, so this
        /// must run before either. Since new tabs go just before it, "+" stays last: [+] becomes
        /// [T1, +], then [T1, T2, +].
        /// </summary>
        private void AddNewTabButton()
        {

            TabItem Tab = new TabItem();

            // The handler checks the sender's name, so only a tab named TabNew adds a page. "+"
            // does not get the drag handlers, so it is never reordered.
            Tab.MouseUp += delegate (object sender, MouseButtonEventArgs e)
            {

                TabItem RemNewTab = (TabItem)sender;

                if (RemNewTab.Name == "TabNew")
                {

                    AddTab();

                }

            };

            Tab.Name = "TabNew";

            Tab.Header = "+";

            // Insert at index 0 puts "+" first in an empty control. If other items already exist,
            // it goes in front of them and later tabs are added to its left.
            ChartTabControl.Items.Insert(0, Tab);

        }
    }
}

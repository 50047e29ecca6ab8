/*
 * Edits the layout of the chart panes (FrmShow) and their GridSplitter dividers inside ChartGrid2.
 * It can remove a grid column, merge a pane with the cells below it or to its right, and split the
 * last row or column off a spanning pane into new single cells. Every pane and splitter is found
 * by a name of the form prefix_row_col, where the code treats row and col as the pane's
 * bottom-right cell: Chart marks a pane, row its bottom splitter and col its right splitter. Each
 * method therefore changes Grid row, column and span values and rewrites names together, so later
 * name lookups still find the right element. The target cell comes from the RowComboBox and
 * ColumnComboBox selections. RemoveColumn3 parses the name of every FrmShow and GridSplitter in
 * the grid, so each must have integer second and third parts.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Windows.Ink;
using System.Windows.Resources;
using System.Windows.Xps;
using System.Windows.Xps.Serialization;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Shell;
using System.Runtime.InteropServices;
using System.Diagnostics.PerformanceData;
using System.Media;
using System.Printing;
using Horoscope;

namespace Horoscope {
    public sealed partial class Fixedpagelayout : Window, IComponentConnector {

        /// <summary>
        /// Removes the grid column chosen in ColumnComboBox in three passes. The first pass walks
        /// every pane. Panes left of the column stay as they are, and a pane spanning across it
        /// loses one column of span. A single-column pane in it is queued for deletion with its
        /// splitters, and panes to its right move one column left. The second pass deletes the
        /// queued elements by name, and the third strips the temporary N prefix from renamed
        /// elements. Only then is the column definition removed.
        /// </summary>
        private void RemoveColumn3() {
            int columnIndex = 0;
            columnIndex = this.ColumnComboBox.SelectedIndex;
            // An index at or past acxe is pulled back to acxe - 1, so with acxe = 4 a selection of
            // 5 removes column 3.
            if (columnIndex >= this.acxe) {
                columnIndex = this.acxe - 1;
            }
            string itemName = "";
            string colSplitterName = "";
            string rowSplitterName = "";
            string prefix = "";
            int nameRow = 0;
            int nameCol = 0;
            int colSpan = 0;
            int gridCol = 0;
            int gridRow = 0;
            // Queue of elements to delete after the first pass, so the children collection is not
            // shrunk while the loops below index into it. Each row holds a kind (Chart, col or
            // row) plus a row and column, which the deletion pass joins into the element's name.
            DataTable removedItems = new DataTable();
            DataColumnCollection columns = removedItems.Columns;
            System.Data.DataColumn[] definitions = new System.Data.DataColumn[]
            {
                new System.Data.DataColumn("Name", typeof(string)),
                new System.Data.DataColumn("Row", typeof(int)),
                new System.Data.DataColumn("Col", typeof(int)),
                new System.Data.DataColumn("rowspan", typeof(int)),
                new System.Data.DataColumn("Colspan", typeof(int))
            };
            columns.AddRange(definitions);
            if (columnIndex < this.acxe) {
                // Only FrmShow panes drive this pass; splitters are reached through the pane whose
                // row and column they share in their names.
                for (int i = 0; i < this.ChartGrid2.Children.Count; i++) {
                    if (this.ChartGrid2.Children[i].GetType() == typeof(FrmShow)) {
                        itemName = ((FrmShow)this.ChartGrid2.Children[i]).Name;
                        // Names are split on underscores. Parts 1 and 2 must be integers or
                        // Convert.ToInt32 throws, and a name with fewer than three parts throws on
                        // indexing.
                        string[] nameParts = itemName.Split(new char[]
                        {
                            '_'
                        });
                        nameRow = Convert.ToInt32(nameParts[1]);
                        nameCol = Convert.ToInt32(nameParts[2]);
                        prefix = nameParts[0].ToString();
                        gridRow = Grid.GetRow(this.ChartGrid2.Children[i]);
                        gridCol = Grid.GetColumn(this.ChartGrid2.Children[i]);
                        colSpan = Grid.GetColumnSpan(this.ChartGrid2.Children[i]);
                        Grid.GetRowSpan(this.ChartGrid2.Children[i]);
                        // Selects panes that start at or after the removed column, or whose name
                        // column reaches it. A pane wholly to its left, such as Chart_0_0 at
                        // column 0 when column 1 is removed, is skipped.
                        if (gridCol >= columnIndex || nameCol >= columnIndex) {
                            // A pane that starts at or before the removed column, ends at or after
                            // it and spans more than one column straddles it. Example: removing
                            // column 1 from a pane at column 0 with span 3 named Chart_0_2 leaves
                            // span 2 and the name NChart_0_1.
                            if (gridCol <= columnIndex && nameCol >= columnIndex && colSpan > 1) {
                                // Renamed elements get an N prefix so that, until the final pass,
                                // their new name cannot match a name still being searched for,
                                // such as a neighbour's old name or an entry in the deletion
                                // queue.
                                Grid.SetColumnSpan((UIElement)this.ChartGrid2.Children[i], colSpan - 1);
                                ((FrmShow)this.ChartGrid2.Children[i]).Name = "NChart_" + nameRow.ToString() + "_" + (nameCol - 1).ToString();
                                // Both splitter names use the pane's old row and column, since the
                                // splitters have not been renamed yet.
                                colSplitterName = "col_" + nameRow.ToString() + "_" + nameCol.ToString();
                                rowSplitterName = "row_" + nameRow.ToString() + "_" + nameCol.ToString();
                                for (int j = 0; j < this.ChartGrid2.Children.Count; j++) {
                                    if (this.ChartGrid2.Children[j].GetType() == typeof(GridSplitter)) {
                                        if (((GridSplitter)this.ChartGrid2.Children[j]).Name == colSplitterName) {
                                            int column = Grid.GetColumn(this.ChartGrid2.Children[j]);
                                            // The right splitter sits in the pane's last column,
                                            // which moves one to the left. In the example it goes
                                            // from column 2 to column 1 and becomes Ncol_0_1.
                                            Grid.SetColumn((UIElement)this.ChartGrid2.Children[j], column - 1);
                                            ((GridSplitter)this.ChartGrid2.Children[j]).Name = "Ncol_" + nameRow.ToString() + "_" + (nameCol - 1).ToString();
                                        }
                                        if (((GridSplitter)this.ChartGrid2.Children[j]).Name == rowSplitterName) {
                                            // The bottom splitter spans the pane's width, so it
                                            // loses the same one column of span and becomes
                                            // Nrow_0_1 in the example.
                                            Grid.SetColumnSpan((UIElement)this.ChartGrid2.Children[j], colSpan - 1);
                                            ((GridSplitter)this.ChartGrid2.Children[j]).Name = "Nrow_" + nameRow.ToString() + "_" + (nameCol - 1).ToString();
                                        }
                                    }
                                }
                            } else {
                                // A pane starting exactly in the removed column is queued for
                                // deletion. Its queued name is "Chart_row_col", built from the
                                // row in its name and the removed column, so the deletion pass
                                // finds it by that name.
                                if (gridCol == columnIndex) {
                                    DataRow removedChart = removedItems.NewRow();
                                    removedChart["Name"] = "Chart";
                                    removedChart["Row"] = nameRow;
                                    removedChart["Col"] = columnIndex;
                                    removedChart["rowspan"] = Grid.GetRowSpan((UIElement)this.ChartGrid2.Children[i]);
                                    removedChart["colspan"] = Grid.GetColumnSpan((UIElement)this.ChartGrid2.Children[i]);
                                    removedItems.Rows.Add(removedChart);
                                } else {
                                    // A pane to the right of the removed column moves one column
                                    // left, and its name column drops by one. Removing column 1
                                    // turns Chart_0_2 at column 2 into NChart_0_1 at column 1.
                                    Grid.SetColumn((UIElement)this.ChartGrid2.Children[i], gridCol - 1);
                                    ((FrmShow)this.ChartGrid2.Children[i]).Name = "NChart_" + nameRow.ToString() + "_" + (nameCol - 1).ToString();
                                }
                                // The pane's own splitters are looked up by its old name, whether
                                // the pane was queued or moved.
                                colSplitterName = "col_" + nameRow.ToString() + "_" + nameCol.ToString();
                                rowSplitterName = "row_" + nameRow.ToString() + "_" + nameCol.ToString();
                                for (int k = 0; k < this.ChartGrid2.Children.Count; k++) {
                                    if (this.ChartGrid2.Children[k].GetType() == typeof(GridSplitter)) {
                                        if (((GridSplitter)this.ChartGrid2.Children[k]).Name == colSplitterName) {
                                            int column = Grid.GetColumn(this.ChartGrid2.Children[k]);
                                            // A splitter still in the removed column belongs to a
                                            // deleted pane and is queued under its old name. The
                                            // span values stored here are read from the pane, not
                                            // from the splitter.
                                            if (column == columnIndex) {
                                                DataRow removedColSplitter = removedItems.NewRow();
                                                removedColSplitter["Name"] = "col";
                                                removedColSplitter["Row"] = nameRow;
                                                removedColSplitter["Col"] = column;
                                                removedColSplitter["rowspan"] = Grid.GetRowSpan((UIElement)this.ChartGrid2.Children[i]);
                                                removedColSplitter["colspan"] = Grid.GetColumnSpan((UIElement)this.ChartGrid2.Children[i]);
                                                removedItems.Rows.Add(removedColSplitter);
                                            } else {
                                                // Otherwise the splitter follows its pane one column
                                                // left, col_0_2 in column 2 becoming Ncol_0_1 in
                                                // column 1.
                                                Grid.SetColumn((UIElement)this.ChartGrid2.Children[k], column - 1);
                                                ((GridSplitter)this.ChartGrid2.Children[k]).Name = "Ncol_" + nameRow.ToString() + "_" + (nameCol - 1).ToString();
                                            }
                                        }
                                        if (((GridSplitter)this.ChartGrid2.Children[k]).Name == rowSplitterName) {
                                            // The bottom splitter is tested by its own grid column
                                            // in the same way as the right splitter.
                                            int column = Grid.GetColumn(this.ChartGrid2.Children[k]);
                                            if (column == columnIndex) {
                                                DataRow removedRowSplitter = removedItems.NewRow();
                                                removedRowSplitter["Name"] = "row";
                                                removedRowSplitter["Row"] = nameRow;
                                                removedRowSplitter["Col"] = column;
                                                removedRowSplitter["rowspan"] = Grid.GetRowSpan((UIElement)this.ChartGrid2.Children[i]);
                                                removedRowSplitter["colspan"] = Grid.GetColumnSpan((UIElement)this.ChartGrid2.Children[i]);
                                                removedItems.Rows.Add(removedRowSplitter);
                                            } else {
                                                Grid.SetColumn((UIElement)this.ChartGrid2.Children[k], column - 1);
                                                ((GridSplitter)this.ChartGrid2.Children[k]).Name = "Nrow_" + nameRow.ToString() + "_" + (nameCol - 1).ToString();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Deletion pass: each queued row becomes a name such as Chart_0_1 or col_0_1. The
            // lookups "row" and "col" reach the columns defined as Row and Col, and "colspan"
            // above reached Colspan, because DataTable column names fall back to a
            // case-insensitive match.
            for (int i = 0; i < removedItems.Rows.Count; i++) {
                string targetName = removedItems.Rows[i]["Name"].ToString() + "_" + removedItems.Rows[i]["row"].ToString() + "_" + removedItems.Rows[i]["col"].ToString();
                // Only the first child with the target name is removed. The break also ends the
                // scan right after the collection shifts under index j.
                for (int j = 0; j < this.ChartGrid2.Children.Count; j++) {
                    if (this.ChartGrid2.Children[j].GetType() == typeof(FrmShow)) {
                        if (((FrmShow)this.ChartGrid2.Children[j]).Name == targetName) {
                            this.ChartGrid2.Children.Remove(this.ChartGrid2.Children[j]);
                            break;
                        }
                    } else if (this.ChartGrid2.Children[j].GetType() == typeof(GridSplitter) && ((GridSplitter)this.ChartGrid2.Children[j]).Name == targetName) {
                        this.ChartGrid2.Children.Remove(this.ChartGrid2.Children[j]);
                        break;
                    }
                }
            }
            // Final pass: with the queued elements gone, the N prefix is removed so names return
            // to the Chart_, col_ and row_ forms that other lookups use. Every pane and splitter
            // name is parsed here, so each must still have two integer parts.
            for (int i = 0; i < this.ChartGrid2.Children.Count; i++) {
                if (this.ChartGrid2.Children[i].GetType() == typeof(FrmShow)) {
                    itemName = ((FrmShow)this.ChartGrid2.Children[i]).Name;
                    string[] nameParts = itemName.Split(new char[]
                    {
                        '_'
                    });
                    nameRow = Convert.ToInt32(nameParts[1]);
                    nameCol = Convert.ToInt32(nameParts[2]);
                    prefix = nameParts[0].ToString();
                    // A renamed pane becomes Chart_ with its already shifted row and column, for
                    // example NChart_0_1 to Chart_0_1.
                    if (prefix.StartsWith("N")) {
                        ((FrmShow)this.ChartGrid2.Children[i]).Name = "Chart_" + nameRow.ToString() + "_" + nameCol.ToString();
                    }
                } else if (this.ChartGrid2.Children[i].GetType() == typeof(GridSplitter)) {
                    itemName = ((GridSplitter)this.ChartGrid2.Children[i]).Name;
                    string[] nameParts = itemName.Split(new char[]
                    {
                        '_'
                    });
                    nameRow = Convert.ToInt32(nameParts[1]);
                    nameCol = Convert.ToInt32(nameParts[2]);
                    prefix = nameParts[0].ToString();
                    if (prefix.StartsWith("N")) {
                        GridSplitter gridSplitter = (GridSplitter)this.ChartGrid2.Children[i];
                        // Dropping the first character turns Ncol into col and Nrow into row,
                        // keeping the splitter's kind.
                        gridSplitter.Name = prefix.Substring(1) + "_" + nameRow.ToString() + "_" + nameCol.ToString();
                    }
                }
            }
            // The column definition is removed only after every surviving child's Grid.Column has
            // been lowered. Indices past the removed column then already point at the definitions
            // that remain. acxe drops by one to match, and ResizeDefinitions is then called with
            // "col" and 10.0.
            this.ChartGrid2.ColumnDefinitions.RemoveAt(columnIndex);
            this.acxe--;
            this.ResizeDefinitions("col", 10.0);
            return;
        }

        /// <summary>
        /// Merges the pane at the selected cell with the cells directly below it (direction "row")
        /// or directly right of it (direction "col"). The panes and inner splitters of those cells
        /// are removed, and one of their outer splitters is kept as the merged pane's new edge. The
        /// pane's span grows by one, and its name moves to the new bottom-right cell. Another
        /// direction string leaves the grid unchanged, and nothing happens when no pane starts at
        /// the selected cell.
        /// </summary>
        private void MergeCell(string direction) {
            int rowSpan = 0;
            int colSpan = 0;
            int nameRow = 0;
            int nameCol = 0;
            int row, column;
            string searchName;
            string searchName2;
            int nextRow;
            int colOffset;
            int nextCol;
            int rowOffset;
            string mergedSuffix;
            string edgeSplitterName;
            GridSplitter gridSplitter;
            FrmShow frmShow;
            for (int i = 0; i < this.ChartGrid2.Children.Count; i++) {
                if (this.ChartGrid2.Children[i].GetType() == typeof(FrmShow)) {
                    row = Grid.GetRow(this.ChartGrid2.Children[i]);
                    column = Grid.GetColumn(this.ChartGrid2.Children[i]);
                    // The pane is matched by its grid start position, not by name, so a spanning
                    // pane is selected only through its top-left cell.
                    if (row == this.RowComboBox.SelectedIndex && column == this.ColumnComboBox.SelectedIndex) {
                        rowSpan = Grid.GetRowSpan(this.ChartGrid2.Children[i]);
                        colSpan = Grid.GetColumnSpan(this.ChartGrid2.Children[i]);
                        searchName = ((FrmShow)this.ChartGrid2.Children[i]).Name;
                        string[] nameParts = searchName.Split(new char[]
                        {
                            '_'
                        });
                        // The name parts give the bottom-right cell used to build neighbour names;
                        // the grid row and column give the top-left.
                        nameRow = Convert.ToInt32(nameParts[1]);
                        nameCol = Convert.ToInt32(nameParts[2]);
                        searchName2 = ((FrmShow)this.ChartGrid2.Children[i]).Name;
                        frmShow = (FrmShow)LogicalTreeHelper.FindLogicalNode(this.ChartGrid2, searchName2);
                        mergedSuffix = "";
                        edgeSplitterName = "";
                        // Downward merge: the row just below the pane's last row is absorbed.
                        if (direction == "row") {
                            nextRow = nameRow + 1;
                            // The pane's own bottom splitter is deleted, because the boundary it
                            // marked is now inside the merged pane.
                            searchName2 = "row_" + nameRow.ToString() + "_" + nameCol.ToString();
                            gridSplitter = (GridSplitter)LogicalTreeHelper.FindLogicalNode(this.ChartGrid2, searchName2);
                            if (gridSplitter != null) {
                                this.ChartGrid2.Children.Remove(gridSplitter);
                            }
                            // Walks each column the pane covers. For a pane at column 1 with span
                            // 2 named Chart_0_2, this removes Chart_1_1 and Chart_1_2 and their
                            // right splitters col_1_1 and col_1_2.
                            for (colOffset = 0; colOffset < colSpan; colOffset++) {
                                searchName = "col_" + nextRow.ToString() + "_" + (column + colOffset).ToString();
                                searchName2 = "Chart_" + nextRow.ToString() + "_" + (column + colOffset).ToString();
                                gridSplitter = (GridSplitter)LogicalTreeHelper.FindLogicalNode(this.ChartGrid2, searchName);
                                frmShow = (FrmShow)LogicalTreeHelper.FindLogicalNode(this.ChartGrid2, searchName2);
                                if (gridSplitter != null) {
                                    this.ChartGrid2.Children.Remove(gridSplitter);
                                }
                                if (frmShow != null) {
                                    this.ChartGrid2.Children.Remove(frmShow);
                                }
                                // Bottom splitters after the first column are deleted. The one in
                                // the first column is remembered, because it becomes the merged
                                // pane's single bottom edge. mergedSuffix records the new
                                // bottom-right cell, 1_2 in the example.
                                if (column < column + colOffset) {
                                    searchName2 = "row_" + nextRow.ToString() + "_" + (column + colOffset).ToString();
                                    gridSplitter = (GridSplitter)LogicalTreeHelper.FindLogicalNode(this.ChartGrid2, searchName2);
                                    if (gridSplitter != null) {
                                        this.ChartGrid2.Children.Remove(gridSplitter);
                                    }
                                } else {
                                    edgeSplitterName = "row_" + nextRow.ToString() + "_" + (column + colOffset).ToString();
                                    mergedSuffix = nextRow.ToString() + "_" + nameCol.ToString();
                                }
                            }
                        }
                        // Rightward merge mirrors the downward case with rows and columns swapped.
                        if (direction == "col") {
                            nextCol = nameCol + 1;
                            // The pane's right splitter is deleted, because the boundary it marked
                            // is now inside the merged pane.
                            searchName = "col_" + nameRow.ToString() + "_" + nameCol.ToString();
                            gridSplitter = (GridSplitter)LogicalTreeHelper.FindLogicalNode(this.ChartGrid2, searchName);
                            if (gridSplitter != null) {
                                this.ChartGrid2.Children.Remove(gridSplitter);
                            }
                            // Example: a pane at row 0 with row span 2 named Chart_1_0 merges into
                            // column 1. Chart_0_1, Chart_1_1, row_0_1, row_1_1 and col_1_1 are
                            // removed, col_0_1 is kept as the edge, and mergedSuffix becomes 1_1.
                            for (rowOffset = 0; rowOffset < rowSpan; rowOffset++) {
                                searchName2 = "row_" + (row + rowOffset).ToString() + "_" + nextCol.ToString();
                                searchName = "Chart_" + (row + rowOffset).ToString() + "_" + nextCol.ToString();
                                gridSplitter = (GridSplitter)LogicalTreeHelper.FindLogicalNode(this.ChartGrid2, searchName2);
                                frmShow = (FrmShow)LogicalTreeHelper.FindLogicalNode(this.ChartGrid2, searchName);
                                if (gridSplitter != null) {
                                    this.ChartGrid2.Children.Remove(gridSplitter);
                                }
                                if (frmShow != null) {
                                    this.ChartGrid2.Children.Remove(frmShow);
                                }
                                if (row < row + rowOffset) {
                                    searchName = "col_" + (row + rowOffset).ToString() + "_" + nextCol.ToString();
                                    gridSplitter = (GridSplitter)LogicalTreeHelper.FindLogicalNode(this.ChartGrid2, searchName);
                                    if (gridSplitter != null) {
                                        this.ChartGrid2.Children.Remove(gridSplitter);
                                    }
                                } else {
                                    edgeSplitterName = "col_" + (row + rowOffset).ToString() + "_" + nextCol.ToString();
                                    mergedSuffix = nameRow.ToString() + "_" + nextCol.ToString();
                                }
                            }
                        }
                        // Renames run only after all removals. Otherwise the pane, renamed to a
                        // neighbour's name, could be found and removed by the lookups above.
                        if (direction == "row") {
                            searchName = "col_" + nameRow.ToString() + "_" + nameCol.ToString();
                            searchName2 = "Chart_" + nameRow.ToString() + "_" + nameCol.ToString();
                            gridSplitter = (GridSplitter)LogicalTreeHelper.FindLogicalNode(this.ChartGrid2, searchName);
                            frmShow = (FrmShow)LogicalTreeHelper.FindLogicalNode(this.ChartGrid2, searchName2);
                            if (gridSplitter != null) {
                                // The pane's right splitter keeps its place, grows one row down
                                // and takes the new bottom-right name, so col_0_2 becomes col_1_2.
                                gridSplitter.Name = "col_" + mergedSuffix;
                                Grid.SetRowSpan((UIElement)gridSplitter, Grid.GetRowSpan((UIElement)gridSplitter) + 1);
                            }
                            if (frmShow != null) {
                                frmShow.Name = "Chart_" + mergedSuffix;
                                Grid.SetRowSpan((UIElement)frmShow, Grid.GetRowSpan((UIElement)frmShow) + 1);
                            }
                            // The kept bottom splitter from the first column is stretched across
                            // colSpan columns and renamed, so one splitter covers the merged
                            // pane's full width.
                            if (edgeSplitterName != "") {
                                gridSplitter = (GridSplitter)LogicalTreeHelper.FindLogicalNode(this.ChartGrid2, edgeSplitterName);
                                if (gridSplitter != null) {
                                    gridSplitter.Name = "row_" + mergedSuffix;
                                    Grid.SetColumnSpan((UIElement)gridSplitter, colSpan);
                                }
                            }
                        }
                        if (direction == "col") {
                            searchName = "row_" + nameRow.ToString() + "_" + nameCol.ToString();
                            searchName2 = "Chart_" + nameRow.ToString() + "_" + nameCol.ToString();
                            gridSplitter = (GridSplitter)LogicalTreeHelper.FindLogicalNode(this.ChartGrid2, searchName);
                            frmShow = (FrmShow)LogicalTreeHelper.FindLogicalNode(this.ChartGrid2, searchName2);
                            if (gridSplitter != null) {
                                // The pane's bottom splitter grows one column right and takes the
                                // new name, so row_1_0 becomes row_1_1 in the rightward example.
                                Grid.SetColumnSpan((UIElement)gridSplitter, Grid.GetColumnSpan((UIElement)gridSplitter) + 1);
                                gridSplitter.Name = "row_" + mergedSuffix;
                            }
                            if (frmShow != null) {
                                Grid.SetColumnSpan((UIElement)frmShow, Grid.GetColumnSpan((UIElement)frmShow) + 1);
                                frmShow.Name = "Chart_" + mergedSuffix;
                            }
                            // The kept right splitter from the pane's top row is stretched over
                            // rowSpan rows and renamed, so col_0_1 becomes col_1_1.
                            if (edgeSplitterName != "") {
                                gridSplitter = (GridSplitter)LogicalTreeHelper.FindLogicalNode(this.ChartGrid2, edgeSplitterName);
                                if (gridSplitter != null) {
                                    gridSplitter.Name = "col_" + mergedSuffix;
                                    Grid.SetRowSpan((UIElement)gridSplitter, rowSpan);
                                }
                            }
                        }
                        // Only the first matching pane is merged. Stopping here also avoids
                        // indexing a children collection that the removals above have shrunk.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Splits the last row off the selected pane when it spans more than one row. The pane
        /// shrinks by one row, and its name and its splitters' names move up one row to stay on its
        /// new last row. A fresh pane with its own bottom and right splitters is then created for
        /// each column it covered in the freed row.
        /// </summary>
        private void AddRowSplitter() {
            int selectedRow = this.RowComboBox.SelectedIndex;
            int selectedCol = this.ColumnComboBox.SelectedIndex;
            int nameRow = 0;
            int nameCol = 0;
            int colSpan = 0;
            int rowSpan = 0;
            int startCol = 0;
            int startRow = 0;
            string chartName = "";
            string rowSplitterName = "";
            string colSplitterName = "";
            int newRow = 0;
            int i = 0;
            while (i < this.ChartGrid2.Children.Count) {
                // Only a FrmShow starting at the selected row and column with a row span above one
                // qualifies. i advances only on a miss, and a hit leaves through the break.
                if (this.ChartGrid2.Children[i].GetType() == typeof(FrmShow) && Grid.GetRow((UIElement)this.ChartGrid2.Children[i]) == selectedRow && Grid.GetColumn((UIElement)this.ChartGrid2.Children[i]) == selectedCol && Grid.GetRowSpan((UIElement)this.ChartGrid2.Children[i]) > 1) {
                    chartName = ((FrmShow)this.ChartGrid2.Children[i]).Name;
                    string[] nameParts = chartName.Split(new char[]
                    {
                        '_'
                    });
                    nameRow = Convert.ToInt32(nameParts[1]);
                    nameCol = Convert.ToInt32(nameParts[2]);
                    nameParts[0].ToString();
                    startRow = Grid.GetRow(this.ChartGrid2.Children[i]);
                    startCol = Grid.GetColumn(this.ChartGrid2.Children[i]);
                    colSpan = Grid.GetColumnSpan(this.ChartGrid2.Children[i]);
                    rowSpan = Grid.GetRowSpan(this.ChartGrid2.Children[i]);
                    // Example: a pane at row 1, column 2 with row span 3 named Chart_3_2 becomes
                    // row span 2 named Chart_2_2.
                    Grid.SetRowSpan((UIElement)this.ChartGrid2.Children[i], rowSpan - 1);
                    ((FrmShow)this.ChartGrid2.Children[i]).Name = "Chart_" + (nameRow - 1).ToString() + "_" + nameCol.ToString();
                    colSplitterName = "col_" + nameRow.ToString() + "_" + nameCol.ToString();
                    rowSplitterName = "row_" + nameRow.ToString() + "_" + nameCol.ToString();
                    for (int j = 0; j < this.ChartGrid2.Children.Count; j++) {
                        if (this.ChartGrid2.Children[j].GetType() == typeof(GridSplitter)) {
                            // The bottom splitter lives in the pane's last row, so it moves up
                            // with that row: row_3_2 in row 3 becomes row_2_2 in row 2.
                            if (((GridSplitter)this.ChartGrid2.Children[j]).Name == rowSplitterName) {
                                int row = Grid.GetRow(this.ChartGrid2.Children[j]);
                                Grid.SetRow((UIElement)this.ChartGrid2.Children[j], row - 1);
                                ((GridSplitter)this.ChartGrid2.Children[j]).Name = "row_" + (nameRow - 1).ToString() + "_" + nameCol.ToString();
                            }
                            // The right splitter spans the pane's height, so its row span shrinks
                            // with the pane and col_3_2 becomes col_2_2.
                            if (((GridSplitter)this.ChartGrid2.Children[j]).Name == colSplitterName) {
                                Grid.SetRowSpan((UIElement)this.ChartGrid2.Children[j], rowSpan - 1);
                                ((GridSplitter)this.ChartGrid2.Children[j]).Name = "col_" + (nameRow - 1).ToString() + "_" + nameCol.ToString();
                            }
                        }
                    }
                    break;
                } else {
                    i++;
                }
            }
            // newRow is the freed last row, 1 + 3 - 1 = 3 in the example. With no matching pane,
            // colSpan stays 0 and the loop below adds nothing.
            newRow = startRow + rowSpan - 1;
            // Each new cell takes the names just given up, so the example adds row_3_2, col_3_2
            // and Chart_3_2 at row 3, column 2.
            for (int k = 0; k < colSpan; k++) {
                GridSplitter gridSplitter = new GridSplitter();
                gridSplitter.Name = "row_" + newRow.ToString() + "_" + (startCol + k).ToString();
                // New splitters are wired to MergeSplitterSpan and SplitterContextMenu, and new
                // panes to BeginChartDrag2 and SwapChartPosition, the same wiring used for every
                // element this file creates.
                gridSplitter.MouseDoubleClick += new MouseButtonEventHandler(this.MergeSplitterSpan);
                gridSplitter.ContextMenu = this.SplitterContextMenu;
                // Each new cell gets a bottom splitter of height splitterThickness and a right splitter of
                // width splitterThickness. The pane margin below leaves the same gap, so the splitters do not
                // cover the chart.
                gridSplitter.Height = (double)this.splitterThickness;
                gridSplitter.HorizontalAlignment = HorizontalAlignment.Stretch;
                gridSplitter.VerticalAlignment = VerticalAlignment.Bottom;
                gridSplitter.Background = new SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
                Grid.SetRow((UIElement)gridSplitter, newRow);
                Grid.SetColumn((UIElement)gridSplitter, startCol + k);
                this.ChartGrid2.Children.Add(gridSplitter);
                // The right splitter is aligned to the cell's right edge and stretched vertically,
                // the counterpart of the bottom splitter above.
                GridSplitter gridSplitter2 = new GridSplitter();
                gridSplitter2.Name = "col_" + newRow.ToString() + "_" + (startCol + k).ToString();
                gridSplitter2.MouseDoubleClick += new MouseButtonEventHandler(this.MergeSplitterSpan);
                gridSplitter2.ContextMenu = this.SplitterContextMenu;
                gridSplitter2.Width = (double)this.splitterThickness;
                gridSplitter2.HorizontalAlignment = HorizontalAlignment.Right;
                gridSplitter2.VerticalAlignment = VerticalAlignment.Stretch;
                gridSplitter2.Background = new SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
                Grid.SetRow((UIElement)gridSplitter2, newRow);
                Grid.SetColumn((UIElement)gridSplitter2, startCol + k);
                this.ChartGrid2.Children.Add(gridSplitter2);
                FrmShow frmShow = new FrmShow();
                frmShow.Name = "Chart_" + newRow.ToString() + "_" + (startCol + k).ToString();
                // The new pane takes the window's DisplayLanguageCode through SetLanguageCode.
                frmShow.SetLanguageCode = this.DisplayLanguageCode;
                frmShow.Margin = new Thickness(0.0, 0.0, (double)this.splitterThickness, (double)this.splitterThickness);
                Grid.SetRow((UIElement)frmShow, newRow);
                Grid.SetColumn((UIElement)frmShow, startCol + k);
                frmShow.MouseLeftButtonDown += new MouseButtonEventHandler(this.BeginChartDrag2);
                frmShow.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(this.SwapChartPosition);
                this.ChartGrid2.Children.Add(frmShow);
            }
        }

        /// <summary>
        /// Splits the last column off the selected pane when it spans more than one column,
        /// mirroring AddRowSplitter with rows and columns swapped. The pane's name and its
        /// splitters' names move one column left. A new pane with both splitters is added for each
        /// row it covered in the freed column.
        /// </summary>
        private void AddColumnSplitter() {
            int selectedRow = this.RowComboBox.SelectedIndex;
            int selectedCol = this.ColumnComboBox.SelectedIndex;
            int nameRow = 0;
            int nameCol = 0;
            int colSpan = 0;
            int rowSpan = 0;
            int startCol = 0;
            int startRow = 0;
            string chartName = "";
            string rowSplitterName = "";
            string colSplitterName = "";
            int newCol = 0;
            int i = 0;
            while (i < this.ChartGrid2.Children.Count) {
                // Matches the FrmShow that starts at the selected cell and spans more than one
                // column.
                if (this.ChartGrid2.Children[i].GetType() == typeof(FrmShow) && Grid.GetRow((UIElement)this.ChartGrid2.Children[i]) == selectedRow && Grid.GetColumn((UIElement)this.ChartGrid2.Children[i]) == selectedCol && Grid.GetColumnSpan((UIElement)this.ChartGrid2.Children[i]) > 1) {
                    chartName = ((FrmShow)this.ChartGrid2.Children[i]).Name;
                    string[] nameParts = chartName.Split(new char[]
                    {
                        '_'
                    });
                    nameRow = Convert.ToInt32(nameParts[1]);
                    nameCol = Convert.ToInt32(nameParts[2]);
                    nameParts[0].ToString();
                    startRow = Grid.GetRow(this.ChartGrid2.Children[i]);
                    startCol = Grid.GetColumn(this.ChartGrid2.Children[i]);
                    colSpan = Grid.GetColumnSpan(this.ChartGrid2.Children[i]);
                    rowSpan = Grid.GetRowSpan(this.ChartGrid2.Children[i]);
                    // Example: a pane at row 0, column 0 with column span 2 named Chart_0_1
                    // becomes span 1 named Chart_0_0.
                    Grid.SetColumnSpan((UIElement)this.ChartGrid2.Children[i], colSpan - 1);
                    ((FrmShow)this.ChartGrid2.Children[i]).Name = "Chart_" + nameRow.ToString() + "_" + (nameCol - 1).ToString();
                    colSplitterName = "col_" + nameRow.ToString() + "_" + nameCol.ToString();
                    rowSplitterName = "row_" + nameRow.ToString() + "_" + nameCol.ToString();
                    for (int j = 0; j < this.ChartGrid2.Children.Count; j++) {
                        if (this.ChartGrid2.Children[j].GetType() == typeof(GridSplitter)) {
                            // The right splitter sits in the pane's last column, so it moves one
                            // column left: col_0_1 in column 1 becomes col_0_0 in column 0.
                            if (((GridSplitter)this.ChartGrid2.Children[j]).Name == colSplitterName) {
                                int column = Grid.GetColumn(this.ChartGrid2.Children[j]);
                                Grid.SetColumn((UIElement)this.ChartGrid2.Children[j], column - 1);
                                ((GridSplitter)this.ChartGrid2.Children[j]).Name = "col_" + nameRow.ToString() + "_" + (nameCol - 1).ToString();
                            }
                            // The bottom splitter spans the pane's width and shrinks by one
                            // column, so row_0_1 becomes row_0_0.
                            if (((GridSplitter)this.ChartGrid2.Children[j]).Name == rowSplitterName) {
                                Grid.SetColumnSpan((UIElement)this.ChartGrid2.Children[j], colSpan - 1);
                                ((GridSplitter)this.ChartGrid2.Children[j]).Name = "row_" + nameRow.ToString() + "_" + (nameCol - 1).ToString();
                            }
                        }
                    }
                    break;
                } else {
                    i++;
                }
            }
            // newCol is the freed column, 0 + 2 - 1 = 1 in the example. Without a match, rowSpan
            // stays 0 and nothing is added.
            newCol = startCol + colSpan - 1;
            // One new pane with its bottom and right splitters is added per covered row, here
            // row_0_1, col_0_1 and Chart_0_1 at row 0, column 1.
            for (int k = 0; k < rowSpan; k++) {
                GridSplitter gridSplitter = new GridSplitter();
                gridSplitter.Name = "row_" + (startRow + k).ToString() + "_" + newCol.ToString();
                gridSplitter.MouseDoubleClick += new MouseButtonEventHandler(this.MergeSplitterSpan);
                gridSplitter.ContextMenu = this.SplitterContextMenu;
                gridSplitter.Height = (double)this.splitterThickness;
                gridSplitter.HorizontalAlignment = HorizontalAlignment.Stretch;
                gridSplitter.VerticalAlignment = VerticalAlignment.Bottom;
                gridSplitter.Background = new SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
                Grid.SetRow((UIElement)gridSplitter, startRow + k);
                Grid.SetColumn((UIElement)gridSplitter, newCol);
                this.ChartGrid2.Children.Add(gridSplitter);
                GridSplitter gridSplitter2 = new GridSplitter();
                gridSplitter2.Name = "col_" + (startRow + k).ToString() + "_" + newCol.ToString();
                gridSplitter2.MouseDoubleClick += new MouseButtonEventHandler(this.MergeSplitterSpan);
                gridSplitter2.ContextMenu = this.SplitterContextMenu;
                gridSplitter2.Width = (double)this.splitterThickness;
                gridSplitter2.HorizontalAlignment = HorizontalAlignment.Right;
                gridSplitter2.VerticalAlignment = VerticalAlignment.Stretch;
                gridSplitter2.Background = new SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
                Grid.SetRow((UIElement)gridSplitter2, startRow + k);
                Grid.SetColumn((UIElement)gridSplitter2, newCol);
                this.ChartGrid2.Children.Add(gridSplitter2);
                FrmShow frmShow = new FrmShow();
                frmShow.Name = "Chart_" + (startRow + k).ToString() + "_" + newCol.ToString();
                frmShow.SetLanguageCode = this.DisplayLanguageCode;
                frmShow.Margin = new Thickness(0.0, 0.0, (double)this.splitterThickness, (double)this.splitterThickness);
                Grid.SetRow((UIElement)frmShow, startRow + k);
                Grid.SetColumn((UIElement)frmShow, newCol);
                frmShow.MouseLeftButtonDown += new MouseButtonEventHandler(this.BeginChartDrag2);
                frmShow.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(this.SwapChartPosition);
                this.ChartGrid2.Children.Add(frmShow);
            }
        }
    }
}

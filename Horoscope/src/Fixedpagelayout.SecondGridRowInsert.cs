/*
 * Inserts rows into, and merges cells of, a grid of chart controls (FrmShow) separated by row and
 * column GridSplitters, all held as children of ChartGrid2. Each control is named type_row_col.
 * For a spanned chart, the row and column in the name are those of its bottom-right cell, while
 * the Grid attached properties hold its top-left cell. Related controls are found by rebuilding
 * these names. InsertRow3 shifts or stretches existing controls, creates splitters and charts for
 * the new row, inserts the RowDefinition, increments RowCount2 and then calls ResizeDefinitions,
 * which reweights rows and refills the selectors through PopulateSelectors2. MergeSplitterSpan
 * runs on double-click of the splitters created here; it removes the neighbouring cell's controls
 * and grows the owning chart and its splitters into their place.
 */
namespace Horoscope
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows;

    public sealed partial class Fixedpagelayout : Window
    {
      /// <summary>
      /// Inserts one empty grid row at the zero-based index selected in cmb_row, so the first item
      /// inserts at the top and the last item (index RowCount2) appends. It works in four passes:
      /// move or stretch existing controls, strip the temporary N prefixes, build controls for the
      /// new cells listed in dt, then add the RowDefinition.
      /// </summary>
      private void InsertRow3()
        {
            char[] a_split = {'_'};
            // The combo items are one-based text, so the selected index equals the zero-based grid
            // row the new row will occupy.
            int textBox_Copy_row_Fixed = cmb_row.SelectedIndex;
            int Row = 0, Col = 0, rowspan = 0, colspan = 0, newrow = 0, gridRow = 0, gridCol = 0; ;
            string[] breadSlices;
            string control_type = "", ChartName = "", ColSpname = "", rowSpname = "";
            // dt lists one entry per cell to create in the new row, with its row, column and
            // spans; only Row, Col and colspan are read back later.
            System.Data.DataTable dt = new DataTable();
            DataColumnCollection stalist = dt.Columns;
            // Later reads use "row", "col" and "colspan", which reach these columns because
            // DataTable column lookup by name falls back to a case-insensitive match.
            stalist.AddRange(new DataColumn[] {new DataColumn("Name", typeof(string)),
                                                  new DataColumn("Row", typeof(int)),
                                                  new DataColumn("Col", typeof(int)),
                                                  new DataColumn("rowspan", typeof(int)),
                                                  new DataColumn("Colspan", typeof(int)) });
            // Insertion strictly inside the grid, where existing controls at or below the index
            // must move or stretch; index 0 and index RowCount2 take the else branch.
            if (textBox_Copy_row_Fixed > 0 && textBox_Copy_row_Fixed < this.RowCount2)
            {
                // Only charts are scanned; each chart's row and column splitters are found by name
                // and adjusted together with it.
                for (int i = 0; i < ChartGrid2.Children.Count; i++)
                {
                    if (ChartGrid2.Children[i].GetType() == typeof(FrmShow))
                    {
                        ChartName = ((FrmShow)ChartGrid2.Children[i]).Name;
                        rowSpname = ChartName;
                        // Parts are [0] the type, [1] the bottom row and [2] the right column as
                        // recorded in the chart's name.
                        breadSlices = rowSpname.Split(a_split);
                        Row = Convert.ToInt32(breadSlices[1]);
                        Col = Convert.ToInt32(breadSlices[2]);
                        control_type = breadSlices[0].ToString();
                        gridRow = Grid.GetRow(ChartGrid2.Children[i]);
                        gridCol = Grid.GetColumn(ChartGrid2.Children[i]);
                        colspan = Grid.GetColumnSpan(ChartGrid2.Children[i]);
                        rowspan = Grid.GetRowSpan(ChartGrid2.Children[i]);
                        // A chart is affected when its top row (grid) or its bottom row (name) is
                        // at or below the insertion index; charts lying wholly above it are
                        // untouched.
                        if (gridRow >= textBox_Copy_row_Fixed || Row >= textBox_Copy_row_Fixed)
                        {
                            // A chart that starts above the insert point and spans across it is
                            // stretched by one row instead of moved. The new row then lies inside
                            // it.
                            if (gridRow < textBox_Copy_row_Fixed && Row >= textBox_Copy_row_Fixed && rowspan > 1)
                            {
                                // The N prefix marks a control as already renamed so a later
                                // lookup cannot match it and shift it twice. For example, row_3_c
                                // becoming Nrow_4_c means the search for row_4_c, made for the
                                // chart that started in row 4, does not also find it. The final
                                // pass removes the prefix.
                                Grid.SetRowSpan(ChartGrid2.Children[i], rowspan + 1);
                                ((FrmShow)ChartGrid2.Children[i]).Name = "NChart_" + (Row + 1).ToString() + "_" + Col;
                                // The row splitter sits in the chart's bottom row, so it moves
                                // down one; the column splitter spans the chart's full height, so
                                // its span grows by one instead.
                                ColSpname = "col_" + Row + "_" + Col;
                                rowSpname = "row_" + Row + "_" + Col;
                                for (int j = 0; j < ChartGrid2.Children.Count; j++)
                                   {
                                    if (ChartGrid2.Children[j].GetType() == typeof(GridSplitter))
                                    {
                                        if (((GridSplitter)ChartGrid2.Children[j]).Name == rowSpname)
                                        {
                                            newrow = Grid.GetRow(ChartGrid2.Children[j]);
                                            Grid.SetRow(ChartGrid2.Children[j],newrow + 1);
                                            ((GridSplitter)ChartGrid2.Children[j]).Name = "Nrow_" + (Row + 1).ToString() + "_" + Col;
                                        }
                                        if (((GridSplitter)ChartGrid2.Children[j]).Name == ColSpname)
                                        {
                                            Grid.SetRowSpan(ChartGrid2.Children[j], rowspan + 1);
                                            ((GridSplitter)ChartGrid2.Children[j]).Name = "Ncol_" + (Row + 1).ToString() + "_" + Col;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A chart whose top sits exactly on the insertion row gets a
                                // matching entry for the new row, with the same column and spans,
                                // recorded before the chart is pushed down. Example: index 2 and a
                                // chart at grid row 2, column 1, colspan 2 give the entry (2, 1,
                                // colspan 2), later expanded into cells at columns 1 and 2.
                                if (gridRow == textBox_Copy_row_Fixed)
                                {
                                    DataRow datarow;
                                    datarow = dt.NewRow();
                                    datarow["Name"] = "Chart";
                                    datarow["Row"] = textBox_Copy_row_Fixed;
                                    datarow["Col"] = gridCol;
                                    datarow["rowspan"] = Grid.GetRowSpan(((FrmShow)ChartGrid2.Children[i]));
                                    datarow["colspan"] = Grid.GetColumnSpan(((FrmShow)ChartGrid2.Children[i]));
                                    dt.Rows.Add(datarow);
                                }
                                // Moving the chart down one grid row and raising its name's row by
                                // one keeps name and position in step.
                                Grid.SetRow(ChartGrid2.Children[i], gridRow + 1);
                                ((FrmShow)ChartGrid2.Children[i]).Name = "NChart_" + (Row + 1).ToString() + "_" + Col;
                                ColSpname = "col_" + Row + "_" + Col;
                                rowSpname = "row_" + Row + "_" + Col;
                                for (int j = 0; j < ChartGrid2.Children.Count; j++)
                                   {
                                    if (ChartGrid2.Children[j].GetType() == typeof(GridSplitter))
                                    {
                                        if (((GridSplitter)ChartGrid2.Children[j]).Name == rowSpname)
                                        {
                                            newrow = Grid.GetRow(ChartGrid2.Children[j]);
                                            Grid.SetRow(ChartGrid2.Children[j], newrow + 1);
                                            ((GridSplitter)ChartGrid2.Children[j]).Name = "Nrow_" + (Row + 1).ToString() + "_" + Col;
                                        }
                                        // Unlike the stretch case, the column splitter only moves
                                        // down here, since the chart's height is unchanged.
                                        if (((GridSplitter)ChartGrid2.Children[j]).Name == ColSpname)
                                        {
                                            newrow = Grid.GetRow(ChartGrid2.Children[j]);
                                            Grid.SetRow(ChartGrid2.Children[j], newrow + 1);
                                            ((GridSplitter)ChartGrid2.Children[j]).Name = "Ncol_" + (Row + 1).ToString() + "_" + Col;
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
                // Insertion at the top: every child, chart or splitter, moves down one row and its
                // name's row rises by one. No N prefix is needed because each control is renamed
                // from its own name and never found through a name lookup.
                if (textBox_Copy_row_Fixed == 0)
                {
                    for (int j = 0; j < ChartGrid2.Children.Count; j++)
                    {
                        gridRow = Grid.GetRow(ChartGrid2.Children[j]);
                        gridCol = Grid.GetColumn(ChartGrid2.Children[j]);
                        colspan = Grid.GetColumnSpan(ChartGrid2.Children[j]);
                        rowspan = Grid.GetRowSpan(ChartGrid2.Children[j]);
                        if (ChartGrid2.Children[j].GetType() == typeof(FrmShow))
                        {
                            ChartName = ((FrmShow)ChartGrid2.Children[j]).Name;
                            rowSpname = ChartName;
                            breadSlices = rowSpname.Split(a_split);
                            Row = Convert.ToInt32(breadSlices[1]);
                            Col = Convert.ToInt32(breadSlices[2]);
                            control_type = breadSlices[0].ToString();
                        }
                        else
                            if (ChartGrid2.Children[j].GetType() == typeof(GridSplitter))
                            {
                                ChartName = ((GridSplitter)ChartGrid2.Children[j]).Name;
                                rowSpname = ChartName;
                                breadSlices = rowSpname.Split(a_split);
                                Row = Convert.ToInt32(breadSlices[1]);
                                Col = Convert.ToInt32(breadSlices[2]);
                                control_type = breadSlices[0].ToString();
                            }
                        if (control_type == "Chart")
                        {
                            Grid.SetRow(ChartGrid2.Children[j], gridRow + 1);
                            ((FrmShow)ChartGrid2.Children[j]).Name = "Chart_" + (Row + 1).ToString() + "_" + Col;
                        }
                        else
                            if (control_type == "row")
                            {
                                Grid.SetRow(ChartGrid2.Children[j], gridRow + 1);
                                ((GridSplitter)ChartGrid2.Children[j]).Name = "row_" + (Row + 1).ToString() + "_" + Col;
                            }
                            else
                                if (control_type == "col")
                                {
                                    Grid.SetRow(ChartGrid2.Children[j], gridRow + 1);
                                    ((GridSplitter)ChartGrid2.Children[j]).Name = "col_" + (Row + 1).ToString() + "_" + Col;

                                }
                    }
                }
                    // Reached for index 0 and for appending at RowCount2. Here the new row is
                    // filled with grid_col single cells, one per column; grid_col 3 gives entries
                    // at columns 0, 1 and 2.
                    for (int put = 0; put < grid_col; put++)
                    {
                        DataRow datarow;
                        datarow = dt.NewRow();
                        datarow["Name"] = "Chart";
                        datarow["Row"] = textBox_Copy_row_Fixed;
                        datarow["Col"] = put;
                        datarow["rowspan"] = 1;
                        datarow["colspan"] = 1;
                        dt.Rows.Add(datarow);
                    }


         
            }


            // Strips the temporary prefix: NChart becomes Chart, and Substring(1) turns Nrow and
            // Ncol back into row and col, keeping the already incremented row number. Names
            // without the prefix, including all those renamed for index 0, are left unchanged.
            for (int j=0;j<ChartGrid2.Children.Count;j++)
            {
                if (ChartGrid2.Children[j].GetType() == typeof(FrmShow))
                {
                    ChartName = ((FrmShow)ChartGrid2.Children[j]).Name;
                    rowSpname = ChartName;
                    breadSlices = rowSpname.Split(a_split);
                    Row = Convert.ToInt32(breadSlices[1]);
                    Col = Convert.ToInt32(breadSlices[2]);
                    control_type = breadSlices[0].ToString();
                    if (control_type.StartsWith("N"))
                    { 
                        ((FrmShow)ChartGrid2.Children[j]).Name = "Chart_" + Row + "_" + Col;
                    }
                }
                else
                    if (ChartGrid2.Children[j].GetType() == typeof(GridSplitter))
                    {
                        ChartName = ((GridSplitter)ChartGrid2.Children[j]).Name;
                        rowSpname = ChartName;
                        breadSlices = rowSpname.Split(a_split);
                        Row = Convert.ToInt32(breadSlices[1]);
                        Col = Convert.ToInt32(breadSlices[2]);
                        control_type = breadSlices[0].ToString();
                        if (control_type.StartsWith("N"))
                        {
                            ((GridSplitter)ChartGrid2.Children[j]).Name = control_type.Substring(1)+"_"+Row+"_"+Col;
                        }
                    }
            }

          

            // Builds the new row from dt. Each entry gets a row splitter along the bottom of the
            // cell, a column splitter along its right edge, and a chart placed in the same cell.
            for (int i=0;i<dt.Rows.Count;i++)
            {
                int row = Convert.ToInt32(dt.Rows[i]["row"]);
                int col = Convert.ToInt32(dt.Rows[i]["col"]);
                int colsp= Convert.ToInt32(dt.Rows[i]["colspan"]);
                // Every entry is added with Name "Chart", so this test passes on each pass of the
                // loop.
                if (dt.Rows[0]["Name"].ToString() == "Chart")
                {
                    GridSplitter gridrwspliter = new GridSplitter();
                    gridrwspliter.Name = "row_" + row + "_" + col;
                    // Double-clicking the new splitter runs MergeSplitterSpan, so the new cells
                    // can later be merged across it.
                    gridrwspliter.MouseDoubleClick += new MouseButtonEventHandler(MergeSplitterSpan);
                    gridrwspliter.ContextMenu = SplitterContextMenu;
                    // Height spq with bottom alignment draws the horizontal rule across the bottom
                    // of the cell.
                    gridrwspliter.Height = spq;
                    gridrwspliter.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    gridrwspliter.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                    gridrwspliter.Background = new SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
                    Grid.SetRow(gridrwspliter, row);
                    Grid.SetColumn(gridrwspliter, col);
                    ChartGrid2.Children.Add(gridrwspliter);

                    GridSplitter gridcolspliter = new GridSplitter();
                    gridcolspliter.Name = "col_" + row + "_" + col;
                    gridcolspliter.MouseDoubleClick += new MouseButtonEventHandler(MergeSplitterSpan);
                    gridcolspliter.ContextMenu = SplitterContextMenu;
                    // Width spq with right alignment draws the vertical rule along the cell's
                    // right edge.
                    gridcolspliter.Width = spq;
                    gridcolspliter.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    gridcolspliter.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    gridcolspliter.Background = new SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
                    Grid.SetRow(gridcolspliter, row);
                    Grid.SetColumn(gridcolspliter, col);
                    ChartGrid2.Children.Add(gridcolspliter);

                    FrmShow PntWrldCrd1 = new FrmShow();
                    PntWrldCrd1.Name = "Chart_" + row + "_" + col;
                    PntWrldCrd1.SetLanguageCode = lncd;
                    // Right and bottom margins equal to spq keep the chart clear of its two
                    // splitters.
                    PntWrldCrd1.Margin = new Thickness(0, 0, spq, spq);
                    Grid.SetRow(PntWrldCrd1, row);
                    Grid.SetColumn(PntWrldCrd1, col);
                    PntWrldCrd1.MouseLeftButtonDown += new MouseButtonEventHandler(BeginChartDrag2);
                    PntWrldCrd1.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(SwapChartPosition);
                    ChartGrid2.Children.Add(PntWrldCrd1);
                }
                // An entry under a chart spanning several columns is expanded into one
                // single-column cell per spanned column, so the new row starts unmerged. Example:
                // entry column 1 with colspan 3 gives cells at columns 1, 2 and 3, each with its
                // own pair of splitters.
                if (colsp > 1)
                {
                    for (int space = 1; space < colsp; space++)
                    {
                        col = col + 1;
                        GridSplitter gridrwspliter = new GridSplitter();
                        gridrwspliter.Name = "row_" + row + "_" + col;
                        gridrwspliter.MouseDoubleClick += new MouseButtonEventHandler(MergeSplitterSpan);
                        gridrwspliter.ContextMenu = SplitterContextMenu;
                        gridrwspliter.Height = spq;
                        gridrwspliter.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        gridrwspliter.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        gridrwspliter.Background = new SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
                        Grid.SetRow(gridrwspliter, row);
                        Grid.SetColumn(gridrwspliter, col);
                        ChartGrid2.Children.Add(gridrwspliter);

                        GridSplitter gridcolspliter = new GridSplitter();
                        gridcolspliter.Name = "col_" + row + "_" + col;
                        gridcolspliter.MouseDoubleClick += new MouseButtonEventHandler(MergeSplitterSpan);
                        gridcolspliter.ContextMenu = SplitterContextMenu;
                        gridcolspliter.Width = spq;
                        gridcolspliter.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        gridcolspliter.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                        gridcolspliter.Background = new SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
                        Grid.SetRow(gridcolspliter, row);
                        Grid.SetColumn(gridcolspliter, col);
                        ChartGrid2.Children.Add(gridcolspliter);

                        FrmShow PntWrldCrd1 = new FrmShow();
                        PntWrldCrd1.Name = "Chart_" + row + "_" + col;
                        PntWrldCrd1.SetLanguageCode = lncd;
                        PntWrldCrd1.Margin = new Thickness(0, 0, spq, spq);
                        Grid.SetRow(PntWrldCrd1, row);
                        Grid.SetColumn(PntWrldCrd1, col);
                        PntWrldCrd1.MouseLeftButtonDown += new MouseButtonEventHandler(BeginChartDrag2);
                        PntWrldCrd1.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(SwapChartPosition);
                        ChartGrid2.Children.Add(PntWrldCrd1);
                    }
                }
            }
            // The definition is inserted after all controls are placed, since their row numbers
            // already count it. RowCount2 is raised before ResizeDefinitions, whose loop bound is
            // RowCount2, so the new row is reweighted too.
            ChartGrid2.RowDefinitions.Insert(textBox_Copy_row_Fixed, new RowDefinition());
            RowCount2 = RowCount2+1;
            ResizeDefinitions("row", 10);
        }

      /// <summary>
      /// Merges the cell next to the double-clicked splitter into the chart that owns it: a row
      /// splitter merges the cell below, a column splitter the cell to the right. The splitter's
      /// name carries the same row and column as its owner chart's name, which is how the chart is
      /// found.
      /// </summary>
      private void MergeSplitterSpan(object sender, MouseButtonEventArgs e)
        {
            char[] a_split = { '_' };
            GridSplitter g = (GridSplitter)sender;
            string gname = g.Name;
            string[] slices;
            slices = gname.Split(a_split);
            string rowsplitter = slices[0].ToString();
            int row = Convert.ToInt32(slices[1].ToString());
            int col = Convert.ToInt32(slices[2].ToString());
            // The WinForms dialog defaults to its second button, Cancel; choosing Cancel returns
            // with nothing changed.
            System.Windows.Forms.DialogResult result1 = System.Windows.Forms.MessageBox.Show("Do you want to merge Row-" + row + " Col- " + col, "Span", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
            if (result1 == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            int nRow = 0, rowSpan, colSpan, rowN, colN;
            string tblLastCtrlName, tblNcrtrlName, preCtrlName;
            preCtrlName = "";
            tblLastCtrlName = "";
            tblNcrtrlName = "";
            string spanName = "";
            string chartname = "";
            string chartname2 = "";
            int i, ncol=0;
            // uc is the owning chart; its Grid position and spans give its top-left cell and size,
            // while row and col from the name are its bottom-right cell.
            chartname = "Chart_" + row + "_" + col;
            FrmShow uc = (FrmShow)System.Windows.LogicalTreeHelper.FindLogicalNode(ChartGrid2, chartname);
            GridSplitter gridextra;
            rowSpan = Grid.GetRowSpan(uc);
            colSpan = Grid.GetColumnSpan(uc);
            rowN = Grid.GetRow(uc);
            colN = Grid.GetColumn(uc);
            if (rowsplitter == "row")
            {
                // There is nothing below to merge when the chart already reaches the last row.
                if (rowN + rowSpan >= RowCount2)
                {
                    return;
                }
                // nRow is the grid row just below the chart's bottom row.
                nRow = row + 1;
                // The double-clicked bottom splitter goes, since the chart will now cover the row
                // below.
                tblLastCtrlName = "row_" + row + "_" + col;
                gridextra = (GridSplitter)System.Windows.LogicalTreeHelper.FindLogicalNode(ChartGrid2, tblLastCtrlName);
                if (gridextra != null)
                {
                    ChartGrid2.Children.Remove(gridextra);
                }

                // For each column under the chart, the lower cell's chart and column splitter are
                // removed. Its row splitters are removed too, except the leftmost one, which is
                // kept and later widened to run under the whole merged chart.
                for (i = 0; i < colSpan; i++)
                {
                    tblNcrtrlName = "col_" + nRow + "_" + (colN + i);
                    chartname2 = "Chart_" + nRow + "_" + (colN + i);
                    gridextra = (GridSplitter)System.Windows.LogicalTreeHelper.FindLogicalNode(ChartGrid2, tblNcrtrlName);
                    UserControl ctrl1 = (UserControl)System.Windows.LogicalTreeHelper.FindLogicalNode(ChartGrid2, chartname2);
                    if (gridextra != null)
                    {
                        ChartGrid2.Children.Remove(gridextra);
                    }
                    if (ctrl1 != null)
                    {
                        ChartGrid2.Children.Remove(ctrl1);
                    }
                    // This holds for every column but the first, where i is 0.
                    if (colN < colN + i)
                    {
                        tblNcrtrlName = "row_" + nRow + "_" + (colN + i);
                        gridextra = (GridSplitter)System.Windows.LogicalTreeHelper.FindLogicalNode(ChartGrid2, tblNcrtrlName);

                        if (gridextra != null)
                        {
                            ChartGrid2.Children.Remove(gridextra);
                        }
                    }
                    else
                    {
                        preCtrlName = "row_" + (nRow) + "_" + (colN + i);
                        // spanName is the merged chart's new bottom-right coordinate: one row
                        // lower, same right column.
                        spanName = (row + 1) + "_" + col;
                    }

                }

                // Worked case: a 1x1 chart Chart_2_3 at grid (2,3). Double-clicking row_2_3
                // removes row_2_3, col_3_3 and Chart_3_3. The chart and col_2_3 then take rowspan
                // 2 and the names Chart_3_3 and col_3_3, and the kept row_3_3 keeps its name with
                // column span 1.
                tblLastCtrlName = "col_" + row + "_" + col;
                gridextra = (GridSplitter)System.Windows.LogicalTreeHelper.FindLogicalNode(ChartGrid2, tblLastCtrlName);
                UserControl ctrl = (UserControl)System.Windows.LogicalTreeHelper.FindLogicalNode(ChartGrid2, chartname);


                // The right-hand column splitter grows by one row to match the chart.
                if (gridextra != null)
                {
                    gridextra.Name = "col_" + spanName;
                    Grid.SetRowSpan(gridextra, Grid.GetRowSpan(gridextra) + 1);
                }
                if (ctrl != null)
                {
                    ctrl.Name = "Chart_" + spanName;
                    Grid.SetRowSpan(ctrl, Grid.GetRowSpan(ctrl) + 1);
                }
                // The kept bottom splitter takes the new name and spans all the chart's columns.
                // preCtrlName is set on the i == 0 pass, which runs whenever colSpan is at least
                // 1.
                if (preCtrlName != "")
                {
                    gridextra = (GridSplitter)System.Windows.LogicalTreeHelper.FindLogicalNode(ChartGrid2, preCtrlName);
                    if (gridextra != null)
                    {
                        gridextra.Name = "row_" + spanName;
                        Grid.SetColumnSpan(gridextra, colSpan);
                    }
                }


            }
            //column splitter remove
            if (rowsplitter == "col")
            {

                // The column merge mirrors the row merge; there is nothing to the right when the
                // chart already reaches the last column.
                if (colN + colSpan >= grid_col)
                {
                    return;
                }
                ncol = col + 1;
                tblLastCtrlName = "col_" + row + "_" + col;
                gridextra = (GridSplitter)System.Windows.LogicalTreeHelper.FindLogicalNode(ChartGrid2, tblLastCtrlName);
                if (gridextra != null)
                {
                    ChartGrid2.Children.Remove(gridextra);
                }
                // For each row beside the chart, the right-hand cell's chart and row splitter are
                // removed. Its column splitters are removed too, except the top one, which is kept
                // and stretched down the merged chart's full height.
                for (i = 0; i < rowSpan; i++)
                {
                    tblNcrtrlName = "row_" + (rowN + i) + "_" + ncol;
                    chartname2 = "Chart_" + (rowN + i) + "_" + ncol;
                    gridextra = (GridSplitter)System.Windows.LogicalTreeHelper.FindLogicalNode(ChartGrid2, tblNcrtrlName);
                    UserControl ctrl1 = (UserControl)System.Windows.LogicalTreeHelper.FindLogicalNode(ChartGrid2, chartname2);
                    if (gridextra != null)
                    {
                        ChartGrid2.Children.Remove(gridextra);
                    }
                    if (ctrl1 != null)
                    {
                        ChartGrid2.Children.Remove(ctrl1);
                    }
                    if (rowN < rowN + i)
                    {
                        tblNcrtrlName = "col_" + (rowN + i) + "_" + ncol;
                        gridextra = (GridSplitter)System.Windows.LogicalTreeHelper.FindLogicalNode(ChartGrid2, tblNcrtrlName);

                        if (gridextra != null)
                        {
                            ChartGrid2.Children.Remove(gridextra);
                        }
                    }
                    else
                    {
                        preCtrlName = "col_" + (rowN + i) + "_" + (ncol);
                        // New bottom-right coordinate: same bottom row, one column further right.
                        spanName = row +"_"+ (col + 1);

                    }
                }
                tblLastCtrlName = "row_" + row + "_" + col;
                gridextra = (GridSplitter)System.Windows.LogicalTreeHelper.FindLogicalNode(ChartGrid2, tblLastCtrlName);
                UserControl ctrl = (UserControl)System.Windows.LogicalTreeHelper.FindLogicalNode(ChartGrid2, chartname);
                // The bottom row splitter widens by one column so it stays under the whole chart.
                if (gridextra != null)
                {
                    Grid.SetColumnSpan(gridextra, Grid.GetColumnSpan(gridextra)+1);
                    gridextra.Name = "row_" + spanName;

                }
                if (ctrl != null)
                {
                    Grid.SetColumnSpan(ctrl, Grid.GetColumnSpan(ctrl)+1);
                    ctrl.Name = "Chart_" + spanName;
                }
                if (preCtrlName != "")
                {
                    gridextra = (GridSplitter)System.Windows.LogicalTreeHelper.FindLogicalNode(ChartGrid2, preCtrlName);
                    if (gridextra != null)
                    {
                        gridextra.Name = "col_" + spanName;
                        Grid.SetRowSpan(gridextra, rowSpan);
                    }
                }

            }


        }
     
      /// <summary>
      /// Refills both selectors with one-based numbers, one more item than the current row or
      /// column count, and resets both selections to the first item. For rows, the extra last item
      /// maps to index RowCount2, which InsertRow3 treats as appending after the final row.
      /// </summary>
      private void PopulateSelectors2()
        {
            cmb_row.Items.Clear();
            ColumnComboBox.Items.Clear();
            for (int i = 1; i <= RowCount2+1; i++)
            {
                cmb_row.Items.Add(i.ToString());
            }
            for (int i = 1; i <= grid_col+1; i++)
            {
                ColumnComboBox.Items.Add(i.ToString());
            }
            cmb_row.SelectedIndex = 0;
            ColumnComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Turns each row or column size into a star weight equal to its current ActualHeight or
        /// ActualWidth plus Space, so rows keep roughly their present proportions. A row whose
        /// ActualHeight is 0 gets weight Space alone. Example: rows of 200 and 100 pixels with
        /// Space 10 get weights 210 and 110. Any other Split_type changes no sizes but still
        /// refreshes the selectors.
        /// </summary>
        private void ResizeDefinitions(string Split_type, double Space)
        {
            int i, j;

            try
            {
                if (Split_type == "row")
                {
                    // The loop is bounded by RowCount2, not RowDefinitions.Count; an index past
                    // the definitions throws inside the try and is reported in a message box.
                    for (i = 0; i < RowCount2; i++)
                    {
                        ChartGrid2.RowDefinitions[i].Height = new GridLength(ChartGrid2.RowDefinitions[i].ActualHeight + Space, GridUnitType.Star);
                    }
                }
                if (Split_type == "col")
                {
                    for (j = 0; j < grid_col; j++)
                    {
                        ChartGrid2.ColumnDefinitions[j].Width = new GridLength(ChartGrid2.ColumnDefinitions[j].ActualWidth + Space, GridUnitType.Star);
                    }
                }
                // The selectors are refreshed only when resizing succeeds; an exception skips the
                // refresh.
                PopulateSelectors2();
            }
            catch (Exception ex)
            {
                // Errors are shown to the user instead of being passed to the caller.
                System.Windows.MessageBox.Show(ex.Message);
            }


        }
      
    }
}

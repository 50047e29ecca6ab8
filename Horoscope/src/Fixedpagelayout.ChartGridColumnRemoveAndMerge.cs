/*
 * Edits the layout of chart cells in ChartGrid. Each cell is an FrmShow chart plus two
 * GridSplitter elements: a row splitter along its bottom edge and a column splitter along its
 * right edge. Every such element is found by a name of the form prefix_row_col, so each operation
 * parses or rebuilds these names and must keep them in step with the Grid row, column and span
 * attached properties. Removing a column shifts and renames everything to its right, deletes what
 * sat in that column, then drops its ColumnDefinition. Merging absorbs the cells below or to the
 * right into the selected chart. Splitting shrinks a spanning chart by one row or column and fills
 * the freed space with new cells.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Drawing.Printing;
using System.Data;
using System.Windows.Markup;
using System.Windows.Input;
using Microsoft.Win32;
using System.Resources;
using System.Collections.Generic;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Fixedpagelayout.xaml
    /// </summary>
    public sealed partial class Fixedpagelayout : System.Windows.Window
    {
        /// <summary>
        /// Removes the grid column chosen in ColumnComboBox in three passes over
        /// ChartGrid.Children. The first pass moves elements right of the column one column left
        /// and shortens charts that span across it, giving each touched element an N prefix. It
        /// also records in a DataTable what lies in the column. The second pass deletes the
        /// recorded elements by name, and the third strips the N prefix. The prefix stops a shifted
        /// element from matching names looked up later in the first pass, or being deleted by the
        /// second.
        /// </summary>
        private void RemoveColumn2()
        {
            // A selection past the last column is clamped to the last one, so index 5 with a
            // ColumnCount of 4 removes column 3.
            int RWsel = ColumnComboBox.SelectedIndex;
            if (RWsel >= ColumnCount)
            {
                RWsel = ColumnCount - 1;
            }
            // Chartrow and Chartcol hold the indices parsed from an element's name. SpCol holds
            // its Grid column, Chartrow1 its column span, and rowspan its Grid row.
            int Chartrow=0,Chartcol=0,SpCol=0,Chartrow1=0,rowspan;

            string nin = "", Spltname = "";

            // Rows of this table name the elements to delete: Name holds the name prefix, Row and
            // Col the name indices, and the span columns the spans of the chart being examined.
            DataTable dtbl = new DataTable();
            var dtcol = dtbl.Columns;

            dtcol.AddRange(new DataColumn[] { new DataColumn("Name", typeof(string)), new DataColumn("Row", typeof(int)), new DataColumn("Col", typeof(int)),new DataColumn("rowspan", typeof(int)),new DataColumn("Colspan", typeof(int))});
 

            if (RWsel < ColumnCount)
            {
                // This pass only moves, resizes and renames elements and never removes them, so
                // the child index c stays valid throughout.
                for (int c = 0; c < ChartGrid.Children.Count; c++)
                {
                    if (ChartGrid.Children[c].GetType() == typeof(FrmShow))
                    {
                        nin = ((FrmShow)ChartGrid.Children[c]).Name;
                        // Every FrmShow name must split into a prefix and two integer fields;
                        // otherwise the array index or Convert.ToInt32 throws.
                        string[] str = nin.Split('_');
                        Chartrow = Convert.ToInt32(str[1]);
                        Chartcol = Convert.ToInt32(str[2]);
                        Spltname = str[0].ToString();
                        rowspan = System.Windows.Controls.Grid.GetRow(ChartGrid.Children[c]);
                        SpCol = System.Windows.Controls.Grid.GetColumn(ChartGrid.Children[c]);
                        Chartrow1 = System.Windows.Controls.Grid.GetColumnSpan(ChartGrid.Children[c]);
                        
                        // Elements whose Grid column and name column both lie left of the removed
                        // column are left as they are.
                        if (SpCol >= RWsel || Chartcol >= RWsel)
                        {
                            // This is a chart that starts at or before the removed column, has a
                            // name column at or past it, and spans more than one column, so it
                            // covers the column. It loses one column of span instead of moving.
                            // For example, removing column 1 under a chart named Chart_0_1 at
                            // column 0 with span 2 leaves span 1 and the name NChart_0_0. Its
                            // col_0_1 splitter moves one column left as Ncol_0_0, and its row_0_1
                            // splitter drops to span 1 as Nrow_0_0.
                            if (SpCol <= RWsel && Chartcol >= RWsel && Chartrow1 > 1)
                            {
                                Grid.SetColumnSpan(this.ChartGrid.Children[c], Chartrow1 - 1);
                                ((FrmShow)ChartGrid.Children[c]).Name = "NChart_" + Chartrow.ToString() + "_" + (Chartcol - 1).ToString();
                                string Csplname = "col_" + Chartrow.ToString() + "_" + Chartcol.ToString();
                                string Rsplname = "row_" + Chartrow.ToString() + "_" + Chartcol.ToString();
                                // The chart's own splitters are found by names that carry the same
                                // indices as the chart's original name.
                                for (int j = 0; j < ChartGrid.Children.Count; j++)
                                {
                                    if (ChartGrid.Children[j].GetType() == typeof(GridSplitter))
                                    {
                                        if (((GridSplitter)ChartGrid.Children[j]).Name == Csplname)
                                        {
                                            int CsplData = Grid.GetColumn(this.ChartGrid.Children[j]);
                                            Grid.SetColumn(this.ChartGrid.Children[j], CsplData - 1);
                                            ((GridSplitter)ChartGrid.Children[j]).Name = "Ncol_" + Chartrow.ToString() + "_" + (Chartcol - 1).ToString();
                                        }

                                        if (((GridSplitter)ChartGrid.Children[j]).Name == Rsplname)
                                        {
                                            Grid.SetColumnSpan(this.ChartGrid.Children[j], Chartrow1 - 1);
                                            ((GridSplitter)ChartGrid.Children[j]).Name = "Nrow_" + Chartrow.ToString() + "_" + (Chartcol - 1).ToString();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A chart that starts in the removed column is only recorded here.
                                // Its name row and the removed column index become the name
                                // "Chart_row_col" that the delete pass looks up.
                                if (SpCol == RWsel)
                                {
                                    DataRow drow = dtbl.NewRow();
                                    drow["Name"] = "Chart";
                                    drow["Row"] = Chartrow;
                                    drow["Col"] = RWsel;
                                    drow["rowspan"] = System.Windows.Controls.Grid.GetRowSpan(this.ChartGrid.Children[c]);
                                    drow["colspan"] = System.Windows.Controls.Grid.GetColumnSpan(this.ChartGrid.Children[c]);
                                    dtbl.Rows.Add(drow);
                                }
                                else
                                {
                                    // A chart right of the removed column moves one column left
                                    // and takes the next lower name column.
                                    Grid.SetColumn(this.ChartGrid.Children[c], SpCol - 1);
                                    ((FrmShow)ChartGrid.Children[c]).Name = "NChart_" + Chartrow.ToString() + "_" + (Chartcol - 1).ToString();
                                }
                                string Csplname = "col_" + Chartrow.ToString() + "_" + Chartcol.ToString();
                                string Rsplname = "row_" + Chartrow.ToString() + "_" + Chartcol.ToString();
                                // Splitters are treated like their chart: one whose Grid column is
                                // the removed column is recorded for deletion, and any other moves
                                // one column left. Take three columns with column 1 removed.
                                // Chart_0_2 at column 2 becomes NChart_0_1 at column 1, and
                                // col_0_2 becomes Ncol_0_1. Chart_0_1 at column 1 and its
                                // splitters there are recorded.
                                for (int j = 0; j < ChartGrid.Children.Count; j++)
                                {
                                    if (ChartGrid.Children[j].GetType() == typeof(GridSplitter))
                                    {
                                        if (((GridSplitter)ChartGrid.Children[j]).Name == Csplname)
                                        {
                                            int CsplData = Grid.GetColumn(this.ChartGrid.Children[j]);
                                            if (CsplData == RWsel)
                                            {
                                                DataRow drow = dtbl.NewRow();
                                                drow["Name"] = "col";
                                                drow["Row"] = Chartrow;
                                                drow["Col"] = CsplData;
                                                // The span values stored for a splitter are read
                                                // from the chart at index c, not from the splitter
                                                // itself.
                                                drow["rowspan"] = Grid.GetRowSpan(this.ChartGrid.Children[c]);
                                                drow["Colspan"] = Grid.GetColumnSpan(this.ChartGrid.Children[c]);
                                                dtbl.Rows.Add(drow);

                                            }
                                            else
                                            {
                                                Grid.SetColumn(this.ChartGrid.Children[j], CsplData - 1);
                                                ((GridSplitter)ChartGrid.Children[j]).Name = "Ncol_" + Chartrow.ToString() + "_" + (Chartcol - 1).ToString();
                                            }
                                        }
                                        if (((GridSplitter)ChartGrid.Children[j]).Name == Rsplname)
                                        {
                                            int CsplData = Grid.GetColumn(this.ChartGrid.Children[j]);
                                            if (CsplData == RWsel)
                                            {
                                                DataRow drow = dtbl.NewRow();
                                                drow["Name"] = "row";
                                                drow["Row"] = Chartrow;
                                                drow["Col"] = CsplData;
                                                drow["rowspan"] = Grid.GetRowSpan(this.ChartGrid.Children[c]);
                                                drow["Colspan"] = Grid.GetColumnSpan(this.ChartGrid.Children[c]);
                                                dtbl.Rows.Add(drow);

                                            }
                                            else
                                            {
                                                Grid.SetColumn(this.ChartGrid.Children[j], CsplData - 1);
                                                ((GridSplitter)ChartGrid.Children[j]).Name = "Nrow_" + Chartrow.ToString() + "_" + (Chartcol - 1).ToString();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // This runs after the shift pass, while shifted elements still carry the N prefix,
                // so each recorded name can only match an element that sat in the removed column.
                // The DataRow lookups by "row" and "col" reach the "Row" and "Col" columns through
                // DataColumnCollection's case-insensitive fallback.
                for (int j = 0; j < dtbl.Rows.Count; j++)
                {
                    // The name is built from the recorded name row and the removed column, which
                    // match the element's name indices.
                    string Csplname = dtbl.Rows[j]["Name"].ToString() + "_" + dtbl.Rows[j]["row"].ToString() + "_" + dtbl.Rows[j]["col"].ToString();
                    // Only the first element with the recorded name is removed. The break also
                    // ends the loop right after Children has changed.
                    for (int k = 0; k < ChartGrid.Children.Count; k++)
                    {
                        if (ChartGrid.Children[k].GetType() == typeof(FrmShow))
                        {
                            if (((FrmShow)ChartGrid.Children[k]).Name == Csplname)
                            {
                                ChartGrid.Children.Remove(ChartGrid.Children[k]);
                                break;
                            }
                        }
                        else if (ChartGrid.Children[k].GetType() == typeof(GridSplitter))
                        {
                            if (((GridSplitter)ChartGrid.Children[k]).Name == Csplname)
                            {
                                ChartGrid.Children.Remove(ChartGrid.Children[k]);
                                break;
                            }
                        }
                    }
                }

                // Strips the N prefix and keeps the indices: NChart_r_c becomes Chart_r_c, and
                // Ncol or Nrow lose their first letter, so Ncol_0_1 becomes col_0_1. Names not
                // starting with N are unchanged.
                for (int b = 0; b < ChartGrid.Children.Count; b++)
                {
                    if (ChartGrid.Children[b].GetType() == typeof(FrmShow))
                    {
                        nin = ((FrmShow)ChartGrid.Children[b]).Name;
                        string[] str = nin.Split('_');
                        Chartrow = Convert.ToInt32(str[1]);
                        Chartcol = Convert.ToInt32(str[2]);
                        Spltname = str[0].ToString();

                        if (Spltname.StartsWith("N"))
                        {
                            ((FrmShow)ChartGrid.Children[b]).Name = "Chart_" + Chartrow.ToString() + "_" + Chartcol.ToString();
                        }
                    }
                    else if (ChartGrid.Children[b].GetType() == typeof(GridSplitter))
                    {
                        nin = ((GridSplitter)ChartGrid.Children[b]).Name;
                        string[] str = nin.Split('_');
                        Chartrow = Convert.ToInt32(str[1]);
                        Chartcol = Convert.ToInt32(str[2]);
                        Spltname = str[0].ToString();

                        if (Spltname.StartsWith("N"))
                        {
                            ((GridSplitter)ChartGrid.Children[b]).Name = Spltname.Substring(1) + "_" + Chartrow.ToString() + "_" + Chartcol.ToString();
                        }
                    }
                }

                // The ColumnDefinition is removed only after every element has been moved off or
                // out of the column. ColumnCount drops by one with it before ResizeTracks is
                // called for columns with 10.
                ChartGrid.ColumnDefinitions.RemoveAt(RWsel);
                ColumnCount--;
                ResizeTracks("col", 10);

            }
        }
        /// <summary>
        /// Merges the chart at the grid cell chosen in RowComboBox and ColumnComboBox with its
        /// neighbours. With nms "row" it absorbs the cells below; with "col" it absorbs the cells
        /// to its right; any other value changes nothing. First the neighbours' charts and most of
        /// their splitters are deleted. Then the selected chart and its splitters grow by one row
        /// or column and are renamed with the neighbour's row or column index.
        /// </summary>
        private void RemoveCell(string nms)
        {

            int chrt, SplCol = 0;
            int rowspn;
            int Chartrow, Chartcol, colspan;
            // The search stops at the first chart at the selected cell. The break is also needed
            // because Children has been changed by the time it runs.
            for (int i = 0; i < ChartGrid.Children.Count; i++)
            {
                if (ChartGrid.Children[i].GetType() == typeof(FrmShow))
                {

                    if ((Grid.GetRow(this.ChartGrid.Children[i])) == RowComboBox.SelectedIndex && (Grid.GetColumn(this.ChartGrid.Children[i])) == ColumnComboBox.SelectedIndex)
                    {
                        // rowspn starts as the chart's row span, but in the row case it is reused
                        // for the name row below. chrt and SplCol hold the chart's Grid row and
                        // column, and SplCol is reused in the column case.
                        rowspn = Grid.GetRowSpan(this.ChartGrid.Children[i]);
                        colspan = Grid.GetColumnSpan(this.ChartGrid.Children[i]);
                        chrt = Grid.GetRow(this.ChartGrid.Children[i]);
                        SplCol = Grid.GetColumn(this.ChartGrid.Children[i]);

                        string chrtname = ((FrmShow)ChartGrid.Children[i]).Name;
                        string[] str = chrtname.Split('_');
                        Chartrow = Convert.ToInt32(str[1]);
                        Chartcol = Convert.ToInt32(str[2]);
                        FrmShow chrtnm = (FrmShow)(LogicalTreeHelper.FindLogicalNode(this.ChartGrid, chrtname));
                        string Cspltname = "";
                        string Rspltname = "";
                        string Rchartname = "";

                        if (nms == "row")
                        {
                            // For a chart named Chart_2_1, the cells below have name row 3.
                            rowspn = Chartrow + 1;

                            // The chart's own bottom splitter is removed, since the chart will now
                            // extend over the row below.
                            Cspltname = "row_" + Chartrow.ToString() + "_" + Chartcol.ToString();
                            GridSplitter spltlftnm = (GridSplitter)(LogicalTreeHelper.FindLogicalNode(this.ChartGrid, Cspltname));
                            if (spltlftnm != null)
                            {
                                ChartGrid.Children.Remove(spltlftnm);
                            }
                            // For each column the chart spans, the chart and the right splitter of
                            // the cell below are removed. These cells are looked up by the chart's
                            // Grid column plus j.
                            for (int j = 0; j < colspan; j++)
                            {
                                Cspltname = "col_" + rowspn.ToString() + "_" + (SplCol + j).ToString();
                                string Dchartname = "Chart_" + rowspn.ToString() + "_" + (SplCol + j).ToString();
                                GridSplitter spltrtnm = (GridSplitter)(LogicalTreeHelper.FindLogicalNode(this.ChartGrid, Cspltname));
                                chrtnm = (FrmShow)(LogicalTreeHelper.FindLogicalNode(this.ChartGrid, Dchartname));
                                if (spltrtnm != null)
                                {
                                    ChartGrid.Children.Remove(spltrtnm);
                                }
                                if (chrtnm != null)
                                {
                                    ChartGrid.Children.Remove(chrtnm);
                                }

                                // The bottom splitter of the first cell below is kept to become
                                // the merged chart's bottom splitter, and those of the other cells
                                // are removed. For example, a chart at column 2 with span 2 named
                                // Chart_2_3 keeps row_3_2, removes row_3_3, and uses 3_3 as its
                                // new name indices.
                                if (SplCol < (SplCol + j))
                                {
                                    Cspltname = "row_" + rowspn.ToString() + "_" + (SplCol + j).ToString();
                                    spltrtnm = (GridSplitter)(LogicalTreeHelper.FindLogicalNode(this.ChartGrid, Cspltname));
                                    if (spltrtnm != null)
                                    {
                                        ChartGrid.Children.Remove(spltrtnm);
                                    }
                                }
                                else
                                {
                                    Rspltname = "row_" + rowspn.ToString() + "_" + (SplCol + j).ToString();
                                    Rchartname = rowspn.ToString() + "_" + Chartcol;

                                }

                            }
                        }
                        // SplCol now holds the name column to the right, e.g. 2 for a chart named
                        // Chart_0_1. The chart's own right splitter col_0_1 is removed first.
                        if (nms == "col")
                        {
                            SplCol = Chartcol + 1;
                            Cspltname = "col_" + Chartrow.ToString() + "_" + Chartcol.ToString();
                            GridSplitter spltlftnm = (GridSplitter)(LogicalTreeHelper.FindLogicalNode(this.ChartGrid, Cspltname));
                            if (spltlftnm != null)
                            {
                                ChartGrid.Children.Remove(spltlftnm);
                            }
                            // For each row the chart spans, counted from its Grid row, the chart
                            // and bottom splitter of the cell to the right are removed. The right
                            // splitter of the first such cell is kept to become the merged chart's
                            // right splitter, and the rest are removed.
                            for (int j = 0; j < rowspn; j++)
                            {
                                Cspltname = "row_" + (chrt + j).ToString() + "_" + SplCol.ToString();
                                string Dchartname = "Chart_" + (chrt + j).ToString() + "_" + SplCol.ToString();
                                GridSplitter spltrtnm = (GridSplitter)(LogicalTreeHelper.FindLogicalNode(this.ChartGrid, Cspltname));
                                chrtnm = (FrmShow)(LogicalTreeHelper.FindLogicalNode(this.ChartGrid, Dchartname));
                                if (spltrtnm != null)
                                {
                                    ChartGrid.Children.Remove(spltrtnm);
                                }
                                if (chrtnm != null)
                                {
                                    ChartGrid.Children.Remove(chrtnm);
                                }

                                if (chrt < (chrt + j))
                                {
                                    Cspltname = "col_" + (chrt + j).ToString() + "_" + SplCol.ToString();
                                    spltrtnm = (GridSplitter)(LogicalTreeHelper.FindLogicalNode(this.ChartGrid, Cspltname));
                                    if (spltrtnm != null)
                                    {
                                        ChartGrid.Children.Remove(spltrtnm);
                                    }
                                }
                                else
                                {
                                    Rspltname = "col_" + (chrt + j).ToString() + "_" + SplCol.ToString();
                                    Rchartname = Chartrow + "_" + SplCol;
                                }

                            }
                        }
                        // Renaming only happens after the deletions above, because the new names
                        // can equal those of the deleted neighbours; an earlier rename could make
                        // those lookups find and remove the selected chart. Here the right
                        // splitter and the chart grow by one row, and the kept bottom splitter is
                        // stretched across the chart's column span.
                        if (nms == "row")
                        {
                            Cspltname = "col_" + Chartrow.ToString() + "_" + Chartcol.ToString();
                            string Dchartname = "Chart_" + Chartrow.ToString() + "_" + Chartcol.ToString();
                            GridSplitter spltlftnm = (GridSplitter)(LogicalTreeHelper.FindLogicalNode(this.ChartGrid, Cspltname));
                            FrmShow chrtrgtnm = (FrmShow)(LogicalTreeHelper.FindLogicalNode(this.ChartGrid, Dchartname));
                            if (spltlftnm != null)
                            {
                                spltlftnm.Name = "col_" + Rchartname;
                                int rspnl = Grid.GetRowSpan(spltlftnm);
                                Grid.SetRowSpan(spltlftnm, rspnl + 1);
                            }
                            if (chrtrgtnm != null)
                            {
                                chrtrgtnm.Name = "Chart_" + Rchartname;
                                int rspn = Grid.GetRowSpan(chrtrgtnm);
                                Grid.SetRowSpan(chrtrgtnm, rspn + 1);
                            }
                            if (Rspltname != "")
                            {
                                GridSplitter spltrgtnm = (GridSplitter)(LogicalTreeHelper.FindLogicalNode(this.ChartGrid, Rspltname));
                                if (spltrgtnm != null)
                                {
                                    spltrgtnm.Name = "row_" + Rchartname;
                                    Grid.SetColumnSpan(spltrgtnm, colspan);
                                }
                            }
                        }
                        // In the column case the bottom splitter and the chart grow by one column,
                        // and the kept right splitter is stretched over the chart's row span,
                        // which rowspn still holds here.
                        if (nms == "col")
                        {
                            Cspltname = "row_" + Chartrow.ToString() + "_" + Chartcol.ToString();
                            string Dchartname = "Chart_" + Chartrow.ToString() + "_" + Chartcol.ToString();
                            GridSplitter spltrgtnm = (GridSplitter)(LogicalTreeHelper.FindLogicalNode(this.ChartGrid, Cspltname));
                            FrmShow chrtrgtnm = (FrmShow)(LogicalTreeHelper.FindLogicalNode(this.ChartGrid, Dchartname));
                            if (spltrgtnm != null)
                            {
                                int cspnl = Grid.GetColumnSpan(spltrgtnm);
                                Grid.SetColumnSpan(spltrgtnm, cspnl + 1);
                                spltrgtnm.Name = "row_" + Rchartname;
                            }

                            if (chrtrgtnm != null)
                            {
                                int cspn = Grid.GetColumnSpan(chrtrgtnm);
                                Grid.SetColumnSpan(chrtrgtnm, cspn + 1);
                                chrtrgtnm.Name = "Chart_" + Rchartname;
                            }

                            if (Rspltname != "")
                            {
                                GridSplitter spltrgtnm1 = (GridSplitter)(LogicalTreeHelper.FindLogicalNode(this.ChartGrid, Rspltname));
                                if (spltrgtnm1 != null)
                                {
                                    spltrgtnm1.Name = "col_" + Rchartname;
                                    Grid.SetRowSpan(spltrgtnm1, rowspn);
                                }
                            }

                        }
                        // Leaves the search loop once the selected chart has been handled, since
                        // its index no longer reliably points at it.
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Splits off the last row of the chart at the selected cell when that chart spans more
        /// than one row. The chart loses one row of span, its name row drops by one and its
        /// splitters follow, and a new chart with both splitters is created in each column of the
        /// freed row. If no such chart exists, the column span stays 0 and nothing is created.
        /// </summary>
        private void InsertRow2()
        {
            int l = RowComboBox.SelectedIndex;
            int rnk = ColumnComboBox.SelectedIndex;
            int btmrwest = 0;
            int btmrwspan = 0;
            int btmrwcol = 0;
            int btmrwcolspan = 0;
            int rwstLsl = 0;
            int CSL = 0;
            string btmsplterspan;
            int k = 0;
            while (k < ChartGrid.Children.Count)
            {
                if (ChartGrid.Children[k].GetType() == typeof(FrmShow))
                {
                    if (Grid.GetRow(this.ChartGrid.Children[k]) == l && Grid.GetColumn(this.ChartGrid.Children[k]) == rnk && Grid.GetRowSpan(this.ChartGrid.Children[k]) > 1)
                    {
                        // btmrwest and btmrwspan hold the name row and column, rwstLsl and CSL the
                        // Grid row and column, btmrwcol the column span and btmrwcolspan the row
                        // span.
                        string nin = ((FrmShow)ChartGrid.Children[k]).Name;
                        string[] str = nin.Split('_');
                        btmrwest = Convert.ToInt32(str[1]);
                        btmrwspan = Convert.ToInt32(str[2]);
                        rwstLsl = System.Windows.Controls.Grid.GetRow(ChartGrid.Children[k]);
                        CSL = System.Windows.Controls.Grid.GetColumn(ChartGrid.Children[k]);
                        btmrwcol = System.Windows.Controls.Grid.GetColumnSpan(ChartGrid.Children[k]);
                        btmrwcolspan = System.Windows.Controls.Grid.GetRowSpan(ChartGrid.Children[k]);
                        System.Windows.Controls.Grid.SetRowSpan(this.ChartGrid.Children[k], btmrwcolspan - 1);
                        ((FrmShow)ChartGrid.Children[k]).Name = "Chart_" + (btmrwest - 1).ToString() + "_" + btmrwspan.ToString();

                        string Csplname2 = "col_" + btmrwest.ToString() + "_" + btmrwspan.ToString();
                        string Rsplname1 = "row_" + btmrwest.ToString() + "_" + btmrwspan.ToString();

                        // The bottom splitter moves up one Grid row and the right splitter loses
                        // one row of span; both are renamed with the lowered name row. A splitter
                        // renamed by the first check cannot match the second, because the prefixes
                        // differ.
                        for (int j = 0; j < ChartGrid.Children.Count; j++)
                        {
                            if (ChartGrid.Children[j].GetType() == typeof(GridSplitter))
                            {
                                if (((GridSplitter)ChartGrid.Children[j]).Name == Rsplname1)
                                {
                                    int RsplData = Grid.GetRow(this.ChartGrid.Children[j]);
                                    Grid.SetRow(this.ChartGrid.Children[j], RsplData - 1);
                                    ((GridSplitter)ChartGrid.Children[j]).Name = "row_" + (btmrwest - 1).ToString() + "_" + btmrwspan.ToString();
                                }

                                if (((GridSplitter)ChartGrid.Children[j]).Name == Csplname2)
                                {
                                    Grid.SetRowSpan(this.ChartGrid.Children[j], btmrwcolspan - 1);
                                    ((GridSplitter)ChartGrid.Children[j]).Name = "col_" + (btmrwest - 1).ToString() + "_" + btmrwspan.ToString();
                                }
                            }
                        }

                        // Only the first matching chart is split; k is not advanced on this path.
                        break;
                    }
                }
                k++;
            }
            // The freed row is the chart's last Grid row. For example, a chart at row 1 and column
            // 2 with row span 3 and column span 2 frees row 3. If it was named Chart_3_3 it
            // becomes Chart_2_3, and cells named Chart_3_2 and Chart_3_3 are added with their
            // splitters.
            btmsplterspan = Convert.ToString(rwstLsl + btmrwcolspan - 1);

            for (int j = 0; j < btmrwcol; j++)
            {
                GridSplitter split1 = new GridSplitter();
                split1.Name = "row_" + btmsplterspan + "_" + (CSL + j);
                // New splitters get the same double-click handler and context menu as the other
                // splitters in the grid.
                split1.MouseDoubleClick += new MouseButtonEventHandler(MergeSplitterCells);
                split1.ContextMenu = SplitterContextMenu;
                split1.Height = splitterThickness;
                split1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                // Row splitters sit on the bottom edge and column splitters on the right edge of
                // their cell. The chart's right and bottom margin of splitterThickness leaves room for them.
                split1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                split1.Background = new System.Windows.Media.SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
                Grid.SetRow(split1, Convert.ToInt32(btmsplterspan));
                Grid.SetColumn(split1, CSL + j);
                this.ChartGrid.Children.Add(split1);

                GridSplitter split2 = new GridSplitter();
                split2.Name = "col_" + btmsplterspan + "_" + (CSL + j);
                split2.MouseDoubleClick += new MouseButtonEventHandler(MergeSplitterCells);
                split2.ContextMenu = SplitterContextMenu;
                split2.Width = splitterThickness;
                split2.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                split2.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                split2.Background = new System.Windows.Media.SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
                Grid.SetRow(split2, Convert.ToInt32(btmsplterspan));
                Grid.SetColumn(split2, CSL + j);
                this.ChartGrid.Children.Add(split2);

                // The new chart gets the same margin, language code and drag and swap handlers as
                // the other charts, and is placed in the same Grid cell as the two splitters just
                // added.
                FrmShow frm = new FrmShow();
                frm.Name = "Chart_" + btmsplterspan + "_" + (CSL + j);
                frm.SetLanguageCode = this.DisplayLanguageCode;
                frm.Margin = new Thickness(0.0, 0.0, Convert.ToDouble(splitterThickness), Convert.ToDouble(splitterThickness));
                Grid.SetRow(frm, Convert.ToInt32(btmsplterspan));
                Grid.SetColumn(frm, CSL + j);
                frm.MouseLeftButtonDown += new MouseButtonEventHandler(BeginChartDrag);
                frm.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(SwapCharts);
                this.ChartGrid.Children.Add(frm);
            }
        }

        /// <summary>
        /// Splits off the last column of the chart at the selected cell when that chart spans more
        /// than one column. The chart loses one column of span, its name column drops by one and
        /// its splitters follow, and a new chart with both splitters is created in each row of the
        /// freed column. If no such chart exists, the row span stays 0 and nothing is created.
        /// </summary>
        private void InsertColumn3()
        {
            int l = RowComboBox.SelectedIndex;
            int rnk = ColumnComboBox.SelectedIndex;
            int btmrwest = 0;
            int btmrwspan = 0;
            int btmrwcol = 0;
            int btmrwcolspan = 0;
            int rwstLsl = 0;
            int CSL = 0;
            string btmsplterspan;
            int k = 0;
            while (k < ChartGrid.Children.Count)
            {
                if (ChartGrid.Children[k].GetType() == typeof(FrmShow))
                {
                    if (Grid.GetRow(this.ChartGrid.Children[k]) == l && Grid.GetColumn(this.ChartGrid.Children[k]) == rnk && Grid.GetColumnSpan(this.ChartGrid.Children[k]) > 1)
                    {
                        // The variables mean the same as in InsertRow2: name row and column, Grid
                        // row and column, then column span in btmrwcol and row span in
                        // btmrwcolspan.
                        string nin = ((FrmShow)ChartGrid.Children[k]).Name;
                        string[] str = nin.Split('_');
                        btmrwest = Convert.ToInt32(str[1]);
                        btmrwspan = Convert.ToInt32(str[2]);
                        rwstLsl = Grid.GetRow(ChartGrid.Children[k]);
                        CSL = Grid.GetColumn(ChartGrid.Children[k]);
                        btmrwcol = Grid.GetColumnSpan(ChartGrid.Children[k]);
                        btmrwcolspan = Grid.GetRowSpan(ChartGrid.Children[k]);
                        Grid.SetColumnSpan(ChartGrid.Children[k], btmrwcol - 1);
                        ((FrmShow)ChartGrid.Children[k]).Name = "Chart_" + btmrwest.ToString() + "_" + (btmrwspan - 1).ToString();

                        string Csplname1 = "col_" + btmrwest.ToString() + "_" + btmrwspan.ToString();
                        string Rsplname = "row_" + btmrwest.ToString() + "_" + btmrwspan.ToString();
                        // The right splitter moves one Grid column left and the bottom splitter
                        // loses one column of span; both are renamed with the lowered name column.
                        for (int j = 0; j < ChartGrid.Children.Count; j++)
                        {
                            if (ChartGrid.Children[j].GetType() == typeof(GridSplitter))
                            {
                                if (((GridSplitter)ChartGrid.Children[j]).Name == Csplname1)
                                {
                                    int CsplData = Grid.GetColumn(this.ChartGrid.Children[j]);
                                    Grid.SetColumn(this.ChartGrid.Children[j], CsplData - 1);
                                    ((GridSplitter)ChartGrid.Children[j]).Name = "col_" + btmrwest.ToString() + "_" + (btmrwspan - 1).ToString();
                                }

                                if (((GridSplitter)ChartGrid.Children[j]).Name == Rsplname)
                                {
                                    Grid.SetColumnSpan(this.ChartGrid.Children[j], btmrwcol - 1);
                                    ((GridSplitter)ChartGrid.Children[j]).Name = "row_" + btmrwest.ToString() + "_" + (btmrwspan - 1).ToString();
                                }
                            }
                        }

                        break;
                    }
                }
                k++;
            }
            // The freed column is the chart's last Grid column. For example, a chart at row 0 and
            // column 1 with column span 3 and row span 2 frees column 3, and Chart_0_3 and
            // Chart_1_3 are added there with their splitters.
            btmsplterspan = Convert.ToString(CSL + btmrwcol - 1);

            for (int j = 0; j < btmrwcolspan; j++)
            {
                GridSplitter split1 = new GridSplitter();
                split1.Name = "row_" + (rwstLsl + j) + "_" + btmsplterspan;
                split1.MouseDoubleClick += new MouseButtonEventHandler(MergeSplitterCells);
                split1.ContextMenu = SplitterContextMenu;
                split1.Height = splitterThickness;
                split1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                split1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                split1.Background = new System.Windows.Media.SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
                Grid.SetRow(split1, rwstLsl + j);
                Grid.SetColumn(split1, Convert.ToInt32(btmsplterspan));
                this.ChartGrid.Children.Add(split1);

                GridSplitter split2 = new GridSplitter();
                split2.Name = "col_" + (rwstLsl + j) + "_" + btmsplterspan;
                split2.MouseDoubleClick += new MouseButtonEventHandler(MergeSplitterCells);
                split2.ContextMenu = SplitterContextMenu;
                split2.Width = splitterThickness;
                split2.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                split2.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                split2.Background = new System.Windows.Media.SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
                Grid.SetRow(split2, rwstLsl + j);
                Grid.SetColumn(split2, Convert.ToInt32(btmsplterspan));
                this.ChartGrid.Children.Add(split2);

                // Each new chart in the freed column is set up like the other charts, named by its
                // own Grid row and the freed column.
                FrmShow frm = new FrmShow();
                frm.Name = "Chart_" + (rwstLsl + j) + "_" + btmsplterspan;
                frm.SetLanguageCode = this.DisplayLanguageCode;
                frm.Margin = new Thickness(0.0, 0.0, Convert.ToDouble(splitterThickness), Convert.ToDouble(splitterThickness));
                Grid.SetRow(frm, rwstLsl + j);
                Grid.SetColumn(frm, Convert.ToInt32(btmsplterspan));
                frm.MouseLeftButtonDown += new MouseButtonEventHandler(BeginChartDrag);
                frm.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(SwapCharts);
                this.ChartGrid.Children.Add(frm);
            }
        }

    }
}

/*
 * Inserts a column into, or removes a row from, the ChartGrid2 layout. Each FrmShow panel is
 * placed there together with a bottom "row" GridSplitter and a right-edge "col" GridSplitter.
 * Every such child is named Kind_row_column, and each panel's splitters are found by rebuilding
 * those names, so a position change and a name change must always go together. Children that get
 * renamed during a shift carry a leading N until the shift is over, which stops later name
 * searches in the same pass from matching them again; the marks are stripped afterwards. Cells to
 * build or delete are queued in a DataTable, and the grid definitions and counters are updated
 * last.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Fixedpagelayout.xaml
    /// </summary>
    public sealed partial class Fixedpagelayout : Window
    {
        #region Functions
        /// <summary>
        /// Inserts an empty column at the index chosen in ColumnComboBox. Panels and splitters at
        /// or right of that index move right or widen and are renamed to their new column numbers.
        /// New panels are then built in the freed column, and finally the ColumnDefinition is
        /// inserted and acxe is raised.
        /// </summary>
        private void InsertColumn4()
        {
            // Scratch values for the parts of each parsed name: chd is the kind, crs the row
            // number and father the column number.
            string chd = null;
            int father = 0;
            int crs = 0;
            // This is where the new column goes; ComboBox.SelectedIndex is -1 when nothing is
            // selected.
            int star = ColumnComboBox.SelectedIndex;
            DataTable dt = new DataTable();
            DataColumnCollection dc = dt.Columns;
            // The queue of cells to create in the new column, with their row, column and spans.
            dc.AddRange(new DataColumn[] { new DataColumn("Name", typeof(string)), new DataColumn("Row", typeof(int)), new DataColumn("Col", typeof(int)), new DataColumn("rowspan", typeof(int)), new DataColumn("Colspan", typeof(int)) });
            // An index from 1 up to acxe-1 is an interior insertion, handled panel by panel. Index
            // 0 and an index at or past acxe (the count this method raises after each insert) fall
            // to the else branch.
            if (star > 0 && star < acxe)
            {
                for (int x = 0; x < ChartGrid2.Children.Count; x++) {
                    if (ChartGrid2.Children[x].GetType() == typeof(FrmShow)) {
                        string tag = ((FrmShow)ChartGrid2.Children[x]).Name;
                        // For a name such as "Chart_2_3" this gives kind "Chart", row 2 and column
                        // 3. A name with fewer than three parts makes exam[2] throw
                        // IndexOutOfRangeException, and a non-numeric part makes Convert.ToInt32
                        // throw FormatException.
                        string[] exam = tag.Split('_');
                        crs = Convert.ToInt32(exam[1]);
                        father = Convert.ToInt32(exam[2]);
                        chd = exam[0].ToString();
                        int row = Grid.GetRow(ChartGrid2.Children[x]);
                        int col = Grid.GetColumn(ChartGrid2.Children[x]);
                        int colspn = Grid.GetColumnSpan(ChartGrid2.Children[x]);
                        int rowspn = Grid.GetRowSpan(ChartGrid2.Children[x]);
                        // Only panels at or right of star, by grid column or by the column in
                        // their name, are touched; panels wholly to the left keep their place and
                        // name.
                        if (col >= star || father >= star) {
                            // A panel that starts at or before star, has a name column at or after
                            // star and spans several columns straddles the insertion point. It
                            // stays where it is and grows by one column. Example: a panel at
                            // column 1 spanning 3, named Chart_0_2, with star 2, becomes span 4
                            // named NChart_0_3.
                            if (col <= star && father >= star && colspn > 1) {
                                Grid.SetColumnSpan((FrmShow)ChartGrid2.Children[x], colspn + 1);
                                ((FrmShow)ChartGrid2.Children[x]).Name = "NChart_" + crs + "_" + (father + 1);
                                // The splitters are searched under the panel's old row and column
                                // numbers, which are the same numbers the splitters were created
                                // with.
                                string gridsplitname = "col_" + crs + "_" + father;
                                string gridspltname = "row_" + crs + "_" + father;
                                for (int l = 0; l < ChartGrid2.Children.Count; l++)
                                {
                                    if (ChartGrid2.Children[l].GetType() == typeof(GridSplitter))
                                    {
                                        // The right-edge splitter moves one column right so it
                                        // stays on the widened panel's right edge, and it is
                                        // N-marked so the search cannot find it twice.
                                        if (((GridSplitter)ChartGrid2.Children[l]).Name == gridsplitname)
                                        {
                                            int chcol = Grid.GetColumn(ChartGrid2.Children[l]);
                                            Grid.SetColumn((GridSplitter)ChartGrid2.Children[l], chcol + 1);
                                            ((GridSplitter)ChartGrid2.Children[l]).Name = "Ncol_" + crs + "_" + (father + 1);
                                        }
                                        // The bottom splitter keeps its column but takes the
                                        // panel's new span, so it still runs under the whole
                                        // widened panel.
                                        if (((GridSplitter)ChartGrid2.Children[l]).Name == gridspltname)
                                        {
                                            Grid.SetColumnSpan((GridSplitter)ChartGrid2.Children[l], colspn + 1);
                                            ((GridSplitter)ChartGrid2.Children[l]).Name = "Nrow_" + crs + "_" + (father + 1);
                                        }
                                    }
                                }
                            }
                            else
                            {                           
                                // A panel sitting exactly at star will be pushed right, so its row
                                // and spans are queued and a fresh panel is built in the vacated
                                // column star at that row. Its rowspan is kept so the build loop
                                // can fill every row the old panel covered.
                                if (col == star) {
                                    DataRow DR = dt.NewRow();
                                    DR["Name"] = "Chart";
                                    DR["Row"] = row;
                                    DR["Col"] = star;
                                    DR["rowspan"] = Grid.GetRowSpan((FrmShow)ChartGrid2.Children[x]);
                                    DR["colspan"] = Grid.GetColumnSpan((FrmShow)ChartGrid2.Children[x]);
                                    dt.Rows.Add(DR);
                                }
                                // Every other affected panel moves one column right, and its
                                // name's column part goes up by one with the N mark. Without the
                                // mark, the new name "Chart_r_c+1" could be taken for the
                                // not-yet-moved neighbour's name in later lookups.
                                Grid.SetColumn((FrmShow)ChartGrid2.Children[x], col+1);
                                ((FrmShow)ChartGrid2.Children[x]).Name = "NChart_" + crs + "_" + (father + 1);
                                string gridsplitname = "col_" + crs + "_" + father;
                                string gridspltname = "row_" + crs + "_" + father;
                                // Both splitters of a panel that moves move with it by one column,
                                // keeping their own spans.
                                for (int l = 0; l < ChartGrid2.Children.Count; l++)
                                {
                                    if (ChartGrid2.Children[l].GetType() == typeof(GridSplitter))
                                    {
                                        if (((GridSplitter)ChartGrid2.Children[l]).Name == gridsplitname)
                                        {
                                            int chcol = Grid.GetColumn(ChartGrid2.Children[l]);
                                            Grid.SetColumn((GridSplitter)ChartGrid2.Children[l], chcol + 1);
                                            ((GridSplitter)ChartGrid2.Children[l]).Name = "Ncol_" + crs + "_" + (father + 1);
                                        }
                                        if (((GridSplitter)ChartGrid2.Children[l]).Name == gridspltname)
                                        {
                                            // Unlike the straddling case, the bottom splitter
                                            // moves here too, because the whole panel has shifted.
                                            int chcol = Grid.GetColumn(ChartGrid2.Children[l]);
                                            Grid.SetColumn((GridSplitter)ChartGrid2.Children[l], chcol + 1);
                                            ((GridSplitter)ChartGrid2.Children[l]).Name = "Nrow_" + crs + "_" + (father + 1);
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
                // Inserting at index 0 shifts every child one column right. The children are
                // renamed directly without the N mark, because this loop walks the children by
                // index and does no name lookups that a clash could disturb.
                if (star == 0){
                    for (int alc = 0; alc < ChartGrid2.Children.Count; alc++)
                    {
                        // The position is read before the kind is known. The cast further down
                        // depends on chd, so it relies on every child being a FrmShow or a
                        // GridSplitter.
                        int row = Grid.GetRow(ChartGrid2.Children[alc]);
                        int col = Grid.GetColumn(ChartGrid2.Children[alc]);
                        int colspn = Grid.GetColumnSpan(ChartGrid2.Children[alc]);
                        int rowspn = Grid.GetRowSpan(ChartGrid2.Children[alc]);
                        if (ChartGrid2.Children[alc].GetType() == typeof(FrmShow))
                        {
                            string tag = ((FrmShow)ChartGrid2.Children[alc]).Name;
                            string[] exam = tag.Split('_');
                            crs = Convert.ToInt32(exam[1]);
                            father = Convert.ToInt32(exam[2]);
                            chd = exam[0].ToString();
                        }
                        else if (ChartGrid2.Children[alc].GetType() == typeof(GridSplitter))
                        {
                            string tag = ((GridSplitter)ChartGrid2.Children[alc]).Name;
                            string[] exam = tag.Split('_');
                            crs = Convert.ToInt32(exam[1]);
                            father = Convert.ToInt32(exam[2]);
                            chd = exam[0].ToString();
                        }
                        // The kind in the name picks the cast and the new name. For example
                        // "row_1_0" at column 0 becomes "row_1_1" at column 1.
                        if (chd == "Chart")
                        {
                            Grid.SetColumn((FrmShow)ChartGrid2.Children[alc], col + 1);
                            ((FrmShow)ChartGrid2.Children[alc]).Name = "Chart_" + crs + "_" + (father + 1);
                        }
                        else if (chd =="row")
                        {
                            Grid.SetColumn((GridSplitter)ChartGrid2.Children[alc], col + 1);
                            ((GridSplitter)ChartGrid2.Children[alc]).Name = "row_" + crs + "_" + (father + 1);
                        }
                        else if (chd == "col")
                        {
                            Grid.SetColumn((GridSplitter)ChartGrid2.Children[alc], col + 1);
                            ((GridSplitter)ChartGrid2.Children[alc]).Name = "col_" + crs + "_" + (father + 1);
                        }                 
                    }
                }
                // For index 0 or an append, the new column is filled with one 1×1 panel per
                // existing row. With RowCount2 of 3, entries for rows 0, 1 and 2 at column star
                // are queued.
                for (int a = 0; a < RowCount2; a++)
                {
                    {
                        DataRow DR = dt.NewRow();
                        DR["Name"] = "Chart";
                        DR["Row"] = a;
                        DR["Col"] = star;
                        DR["rowspan"] = 1;
                        DR["colspan"] = 1;
                        dt.Rows.Add(DR);
                    }
                }
            }
            // The N marks are stripped only after every name search is done: "NChart_0_3" becomes
            // "Chart_0_3", and "Ncol_0_3" becomes "col_0_3" through Substring(1). Panels and
            // splitters without the mark are left as they are.
            for (int a = 0; a < ChartGrid2.Children.Count; a++)
            {
               int row = Grid.GetRow(ChartGrid2.Children[a]);
               int col = Grid.GetColumn(ChartGrid2.Children[a]);
               int colspn = Grid.GetColumnSpan(ChartGrid2.Children[a]);
               int rowspn = Grid.GetRowSpan(ChartGrid2.Children[a]);
               if (ChartGrid2.Children[a].GetType() == typeof(FrmShow))
               {
                  string tag = ((FrmShow)ChartGrid2.Children[a]).Name;
                  string[] exam = tag.Split('_');
                  crs = Convert.ToInt32(exam[1]);
                  father = Convert.ToInt32(exam[2]);
                  chd = exam[0].ToString();
                  if (chd.StartsWith("N"))
                  {
                    ((FrmShow)ChartGrid2.Children[a]).Name= "Chart_" + crs + "_" + father;
                  }
               }
              else if (ChartGrid2.Children[a].GetType() == typeof(GridSplitter))
              {
                    string tag = ((GridSplitter)ChartGrid2.Children[a]).Name;
                    string[] exam = tag.Split('_');
                    crs = Convert.ToInt32(exam[1]);
                    father = Convert.ToInt32(exam[2]);
                    chd = exam[0].ToString();
                    if (chd.StartsWith("N"))
                    {
                       ((GridSplitter)ChartGrid2.Children[a]).Name = chd.Substring(1) + "_" + crs + "_" + father;
                    }
              }
            }
            for (int x = 0;x < dt.Rows.Count; x++)
            {
                // The reads use "row", "col" and "rowspan", while the columns are declared "Row",
                // "Col" and "rowspan". DataColumnCollection falls back to a case-insensitive name
                // match, so these lookups resolve.
                int rw = Convert.ToInt32(dt.Rows[x]["row"]);
                int cl = Convert.ToInt32(dt.Rows[x]["col"]);
                int rspn = Convert.ToInt32(dt.Rows[x]["rowspan"]);
                // The test reads the Name of the first queued entry. Every entry this method
                // queues is named "Chart", so the cell is built once for each entry, and an empty
                // queue builds nothing.
                if (dt.Rows[0]["Name"].ToString().Equals("Chart"))
                {
                    // A new cell is three children at the same row and column: the bottom
                    // splitter, the right-edge splitter and the panel, named so the name-based
                    // searches above can find them later.
                    GridSplitter vgs = new GridSplitter();
                    vgs.Name = "row_" + rw + "_" + cl;
                    // A double-click on either splitter runs MergeSplitterSpan, and all splitters
                    // share the one SplitterContextMenu.
                    vgs.MouseDoubleClick += MergeSplitterSpan;
                    vgs.ContextMenu = SplitterContextMenu;
                    // splitterThickness is the splitter thickness. The panel's right and bottom margins are
                    // also splitterThickness, so the splitters sit in that strip and do not cover the chart.
                    vgs.Height = splitterThickness;
                    vgs.HorizontalAlignment = HorizontalAlignment.Stretch;
                    vgs.VerticalAlignment = VerticalAlignment.Bottom;
                    vgs.Background = new SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
                    Grid.SetRow(vgs, rw);
                    Grid.SetColumn(vgs, cl);
                    ChartGrid2.Children.Add(vgs);
                    // The right-edge splitter is right-aligned and stretched vertically, matching
                    // the panel's right margin strip.
                    GridSplitter hgs = new GridSplitter();
                    hgs.Name = "col_" + rw + "_" + cl;
                    hgs.MouseDoubleClick += MergeSplitterSpan;
                    hgs.ContextMenu = SplitterContextMenu;
                    hgs.Width = splitterThickness;
                    hgs.HorizontalAlignment = HorizontalAlignment.Right;
                    hgs.VerticalAlignment = VerticalAlignment.Stretch;
                    hgs.Background = new SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
                    Grid.SetRow(hgs, rw);
                    Grid.SetColumn(hgs, cl);
                    ChartGrid2.Children.Add(hgs);
                    // The panel takes the current DisplayLanguageCode and the same drag handlers
                    // that the other cells carry.
                    FrmShow dvshow = new FrmShow();
                    dvshow.Name = "Chart_" + rw + "_" + cl;
                    dvshow.SetLanguageCode = DisplayLanguageCode;
                    dvshow.Margin = new System.Windows.Thickness(0, 0, splitterThickness, splitterThickness);
                    Grid.SetRow(dvshow, rw);
                    Grid.SetColumn(dvshow, cl);
                    dvshow.MouseLeftButtonDown += BeginChartDrag2;
                    dvshow.PreviewMouseLeftButtonUp += SwapChartPosition;
                    ChartGrid2.Children.Add(dvshow);
                }
                // When the pushed panel spanned several rows, each further covered row gets its
                // own 1×1 cell in column star. Example: rw 1 with rspn 3 builds the first cell at
                // row 1 and then, as rw steps up, cells at rows 2 and 3.
                if (rspn > 1)
                {
                    for (int a = 1; a < rspn; a++)
                    {
                        // rw is advanced before the names are built, so each extra cell's name
                        // carries its own row.
                        rw = rw + 1;
                        GridSplitter vgs = new GridSplitter();
                        vgs.Name = "row_" + rw + "_" + cl;
                        vgs.MouseDoubleClick += MergeSplitterSpan;
                        vgs.ContextMenu = SplitterContextMenu;
                        vgs.Height = splitterThickness;
                        vgs.HorizontalAlignment = HorizontalAlignment.Stretch;
                        vgs.VerticalAlignment = VerticalAlignment.Bottom;
                        vgs.Background = new SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
                        Grid.SetRow(vgs, rw);
                        Grid.SetColumn(vgs, cl);
                        ChartGrid2.Children.Add(vgs);
                        GridSplitter hgs = new GridSplitter();
                        hgs.Name = "col_" + rw + "_" + cl;
                        hgs.MouseDoubleClick += MergeSplitterSpan;
                        hgs.ContextMenu = SplitterContextMenu;
                        hgs.Width = splitterThickness;
                        hgs.HorizontalAlignment = HorizontalAlignment.Right;
                        hgs.VerticalAlignment = VerticalAlignment.Stretch;
                        hgs.Background = new SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
                        Grid.SetRow(hgs, rw);
                        Grid.SetColumn(hgs, cl);
                        ChartGrid2.Children.Add(hgs);
                        FrmShow dvshow = new FrmShow();
                        dvshow.Name = "Chart_" + rw + "_" + cl;
                        dvshow.SetLanguageCode = DisplayLanguageCode;
                        dvshow.Margin = new System.Windows.Thickness(0, 0, splitterThickness, splitterThickness);
                        Grid.SetRow(dvshow, rw);
                        Grid.SetColumn(dvshow, cl);
                        dvshow.MouseLeftButtonDown += BeginChartDrag2;
                        dvshow.PreviewMouseLeftButtonUp += SwapChartPosition;
                        ChartGrid2.Children.Add(dvshow);
                    }
                }
            }
            // The ColumnDefinition is inserted only after all children have been moved or created.
            // The children already moved to star+1 and beyond then line up with the shifted
            // definitions, and column star holds the new cells.
            ColumnDefinition col1 = new ColumnDefinition();
            ChartGrid2.ColumnDefinitions.Insert(star, col1);
            // acxe grows with the column count, which keeps the range test at the top of this
            // method right for the next insert.
            acxe = acxe + 1;
            // ResizeDefinitions runs last, after the definition and the count already reflect the
            // new column.
            ResizeDefinitions("col", 10);
        }

        /// <summary>
        /// Removes the grid row selected in RowComboBox. Panels and splitters in that row are deleted,
        /// spans that cross it shrink, and everything below moves up one row and is renamed to
        /// match.
        /// </summary>
        private void RemoveRow3()
        {
            // A selection past the last row is clamped to the last row. A selection of -1 (nothing
            // selected) stays -1, and the range guard below then skips all work.
            int star = RowComboBox.SelectedIndex;
            if (star >= RowCount2)
                star = RowCount2 - 1;
            DataTable dt = new DataTable();
            DataColumnCollection dc = dt.Columns;
            // Here the Name column holds the child's kind, so splitters as well as panels can be
            // queued for deletion.
            dc.AddRange(new DataColumn[] { new DataColumn("Name", typeof(string)), new DataColumn("Row", typeof(int)), new DataColumn("Col", typeof(int)), new DataColumn("rowspan", typeof(int)), new DataColumn("Colspan", typeof(int)) });
            if (star >= 0 && star < RowCount2)
            {
                int crs = 0;
                int father = 0;
                int rspn = 0;
                int col = 0;
                int row = 0;
                string chd = null;
                string gridspltname = null;
                string gridsplitname = null;
                // Only FrmShow children start work in this loop; their splitters are reached
                // through the name lookup inside it.
                for (int x = 0; x < ChartGrid2.Children.Count; x++)
                {
                    if (ChartGrid2.Children[x].GetType() == typeof(FrmShow))
                    {
                        string tag = ((FrmShow)ChartGrid2.Children[x]).Name;
                        string[] exam = tag.Split('_');
                        crs = Convert.ToInt32(exam[1]);
                        father = Convert.ToInt32(exam[2]);
                        chd = exam[0].ToString();
                        row = Grid.GetRow(ChartGrid2.Children[x]);
                        col = Grid.GetColumn(ChartGrid2.Children[x]);
                        int colspn = Grid.GetColumnSpan(ChartGrid2.Children[x]);
                        rspn = Grid.GetRowSpan(ChartGrid2.Children[x]);
                        // Panels whose grid row or name row is at or below star are affected;
                        // those wholly above keep their place and name.
                        if (row >= star || crs >= star)
                        {
                            // A panel that starts at or above star, has a name row at or below
                            // star and spans several rows straddles the removed row. It stays and
                            // shrinks by one row. Example: a panel at row 1 spanning 3, named
                            // Chart_2_0, with star 2, becomes span 2 named NChart_1_0.
                            if (row <= star && crs >= star && rspn > 1)
                            {
                                Grid.SetRowSpan((FrmShow)ChartGrid2.Children[x], rspn - 1);
                                ((FrmShow)ChartGrid2.Children[x]).Name = "NChart_" + (crs - 1) + "_" + father;
                                string gridsplitname1 = "col_" + crs + "_" + father;
                                string gridspltname1 = "row_" + crs + "_" + father;
                                for (int l = 0; l < ChartGrid2.Children.Count; l++)
                                {
                                    if (ChartGrid2.Children[l].GetType() == typeof(GridSplitter))
                                    {
                                        // The bottom splitter of a straddling panel moves up one
                                        // row with the panel's shrunken bottom edge.
                                        if (((GridSplitter)ChartGrid2.Children[l]).Name == gridspltname1)
                                        {
                                            int ch = Grid.GetRow(ChartGrid2.Children[l]);
                                            Grid.SetRow((GridSplitter)ChartGrid2.Children[l], ch - 1);
                                            ((GridSplitter)ChartGrid2.Children[l]).Name = "Nrow_" + (crs - 1) + "_" + father;
                                        }
                                        // The right-edge splitter keeps its row but takes the
                                        // panel's reduced rowspan.
                                        if (((GridSplitter)ChartGrid2.Children[l]).Name == gridsplitname1)
                                        {
                                            Grid.SetRowSpan((GridSplitter)ChartGrid2.Children[l], rspn - 1);
                                            ((GridSplitter)ChartGrid2.Children[l]).Name = "Ncol_" + (crs - 1) + "_" + father;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A panel in row star itself is only queued, and it keeps its
                                // unmarked name so the deletion pass can find it as
                                // "Chart_star_column". The queued column is the name's column,
                                // father, which is what the name holds.
                                if (row == star) {
                                    DataRow DR = dt.NewRow();
                                    DR["Name"] = "Chart";
                                    DR["Row"] = row;
                                    DR["Col"] = father;
                                    DR["rowspan"] = Grid.GetRowSpan((FrmShow)ChartGrid2.Children[x]);
                                    DR["colspan"] = Grid.GetColumnSpan((FrmShow)ChartGrid2.Children[x]);
                                    dt.Rows.Add(DR);
                                }
                                else
                                {
                                    // Panels below the removed row move up one row, and their
                                    // name's row part drops by one with the N mark.
                                    Grid.SetRow((FrmShow)ChartGrid2.Children[x], row - 1);
                                    ((FrmShow)ChartGrid2.Children[x]).Name = "NChart_" + (crs - 1) + "_" + father;
                                }
                                // Both splitters of the panel are looked up by its old name. Those
                                // lying in row star are queued for deletion; the others move up
                                // one row with N-marked names.
                                string gridsplitname1 = "col_" + crs + "_" + father;
                                string gridspltname1 = "row_" + crs + "_" + father;
                                for (int l = 0; l < ChartGrid2.Children.Count; l++)
                                {
                                    if (ChartGrid2.Children[l].GetType() == typeof(GridSplitter))
                                    {
                                        if (((GridSplitter)ChartGrid2.Children[l]).Name == gridspltname1)
                                        {
                                            int chcol = Grid.GetRow(ChartGrid2.Children[l]);
                                            if (chcol == star)
                                            {
                                                DataRow DR = dt.NewRow();
                                                // The queued kind "row" lets the deletion pass
                                                // rebuild the exact name "row_star_column".
                                                DR["Name"] = "row";
                                                DR["Row"] = chcol;
                                                DR["Col"] = father;
                                                DR["rowspan"] = Grid.GetRowSpan((GridSplitter)ChartGrid2.Children[l]);
                                                DR["colspan"] = Grid.GetColumnSpan((GridSplitter)ChartGrid2.Children[l]);
                                                dt.Rows.Add(DR);
                                            }
                                            else
                                            {
                                                Grid.SetRow((GridSplitter)ChartGrid2.Children[l], chcol - 1);
                                                ((GridSplitter)ChartGrid2.Children[l]).Name = "Nrow_" + (crs - 1) + "_" + father;
                                            }
                                        }
                                        if (((GridSplitter)ChartGrid2.Children[l]).Name == gridsplitname1)
                                        {
                                            int chcol = Grid.GetRow(ChartGrid2.Children[l]);
                                            if (chcol == star)
                                            {
                                                DataRow DR = dt.NewRow();
                                                DR["Name"] = "col";
                                                DR["Row"] = chcol;
                                                DR["Col"] = father;
                                                DR["rowspan"] = Grid.GetRowSpan((GridSplitter)ChartGrid2.Children[l]);
                                                DR["colspan"] = Grid.GetColumnSpan((GridSplitter)ChartGrid2.Children[l]);
                                                dt.Rows.Add(DR);
                                            }
                                            else
                                            {
                                                Grid.SetRow((GridSplitter)ChartGrid2.Children[l], chcol - 1);
                                                ((GridSplitter)ChartGrid2.Children[l]).Name = "Ncol_" + (crs - 1) + "_" + father;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Deletion runs before the N marks are stripped. A panel moved up from the next
                // row is still "NChart_2_0" at this point, so it cannot match the queued
                // "Chart_2_0" being deleted.
                for (int x = 0; x < dt.Rows.Count; x++)
                {
                    // Rebuilds the child's name as kind_row_column from the queued entry, for
                    // example "col_2_0".
                    string yname = dt.Rows[x]["Name"].ToString() + "_" + dt.Rows[x]["row"].ToString() + "_" + dt.Rows[x]["col"].ToString();
                    for (int y = 0; y < ChartGrid2.Children.Count; y++)
                    {
                        if (ChartGrid2.Children[y].GetType() == typeof(FrmShow))
                        {
                            if (((FrmShow)ChartGrid2.Children[y]).Name == yname)
                            {
                                // The inner search stops right after Remove because the children's
                                // indexes shift. Only the first child with the matching name is
                                // removed for each queued entry.
                                ChartGrid2.Children.Remove(((FrmShow)ChartGrid2.Children[y]));
                                break;
                            }
                        }
                        else if (ChartGrid2.Children[y].GetType() == typeof(GridSplitter))
                        {
                            if (((GridSplitter)ChartGrid2.Children[y]).Name == yname)
                            {
                                ChartGrid2.Children.Remove(((GridSplitter)ChartGrid2.Children[y]));
                                break;
                            }
                        }
                    }
                }
                // With the deletions done, the N marks are stripped in the same way as in
                // InsertColumn4, restoring plain Kind_row_column names.
                for (int alc = 0; alc < ChartGrid2.Children.Count; alc++)
                {
                    if (ChartGrid2.Children[alc].GetType() == typeof(FrmShow))
                    {
                        string tag = ((FrmShow)ChartGrid2.Children[alc]).Name;
                        string[] exam = tag.Split('_');
                        crs = Convert.ToInt32(exam[1]);
                        father = Convert.ToInt32(exam[2]);
                        chd = exam[0].ToString();
                        if (chd.StartsWith("N"))
                        {
                            ((FrmShow)ChartGrid2.Children[alc]).Name = "Chart_" + crs + "_" + father;
                        }
                    }
                    else if (ChartGrid2.Children[alc].GetType() == typeof(GridSplitter))
                    {
                        string tag = ((GridSplitter)ChartGrid2.Children[alc]).Name;
                        string[] exam = tag.Split('_');
                        crs = Convert.ToInt32(exam[1]);
                        father = Convert.ToInt32(exam[2]);
                        chd = exam[0].ToString();
                        if (chd.StartsWith("N"))
                        {
                            ((GridSplitter)ChartGrid2.Children[alc]).Name = chd.Substring(1) + "_" + crs + "_" + father;
                        }
                    }
                }
                // The RowDefinition is removed only after the children have been moved up. The row
                // count then drops by one, and ResizeDefinitions runs last on the reduced set.
                ChartGrid2.RowDefinitions.RemoveAt(star);
                RowCount2 = RowCount2 - 1;
                ResizeDefinitions("row", 10);
            }
        }
        #endregion
    }
}

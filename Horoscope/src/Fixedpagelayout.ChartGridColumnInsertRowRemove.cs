/*
 * Inserts a column into, or removes a row from, the chart grid while keeping every chart and its
 * two splitter bars matched in both Grid placement and name. Each chart, row splitter and column
 * splitter is named prefix_row_col, and the splitters are found through their chart's name, so
 * every change of position goes with a rename. Both methods work in passes. The first pass moves
 * or resizes controls, tags each renamed one with a leading N, and collects the cells to create or
 * delete in a DataTable. Later passes strip the N tags and create or remove the recorded cells.
 * The grid's column or row definitions and the ColumnCount or RowCount counter change last,
 * followed by ResizeTracks.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Data;

namespace Horoscope
{
    public sealed partial class Fixedpagelayout : Window
    {

        #region 自定义固定版面命令
        
        void InsertColumn2()
        {
            //  定义行列计量及全局变量
            string ctrlName = "";
            int RowCol = 0;
            // The selected index is the column the new one takes. Values from 1 to ColumnCount - 1
            // take the shifting branch below; 0 and values at or past ColumnCount take the branch
            // that fills a whole new column.
            RowCol = ColumnComboBox.SelectedIndex;


            string prefix = "";
            string colName = "";
            string rowName = "";
            int nameRow = 0;
            int nameCol = 0;
            int cellRow = 0;
            int cellCol = 0;
            int span = 0;
            int splitterCol = 0;
            //  定义表格存储应添加的图表或空白行空白列
            System.Data.DataTable dt = new System.Data.DataTable();
            // Each record describes one chart cell to create later: its top row and column plus
            // the spans it copies. Later reads use "row", "col" and "colspan", which DataTable
            // resolves to these columns through its case-insensitive name lookup.
            dt.Columns.AddRange(new DataColumn[5] {
                new DataColumn("Name", typeof(System.String)),
                new DataColumn("Row", typeof(System.Int32)),
                new DataColumn("Col", typeof(System.Int32)),
                new DataColumn("rowspan", typeof(System.Int32)),
                new DataColumn("Colspan", typeof(System.Int32))});
            //  当在RowCol列插入列时
            if ((RowCol > 0) && (RowCol < ColumnCount))
            {
                //  遍历容器找到列控件
                for (int i = 0; i < ChartGrid.Children.Count; i++)
                {
                    // Only charts drive this pass. Splitters are not examined on their own; they
                    // are found through the owning chart's name and moved with it.
                    if (ChartGrid.Children[i].GetType() == typeof(Horoscope.FrmShow))
                    {
                        //  获取容器里面列控件的行号和列号
                        ctrlName = ((FrmShow)ChartGrid.Children[i]).Name;
                        // A name splits into prefix, name row and name column, for example
                        // Chart_1_3 gives Chart, 1 and 3. A name without two numeric parts after
                        // the prefix makes the index or Convert.ToInt32 throw.
                        string[] parts = ctrlName.Split('_');
                        nameRow = Convert.ToInt32(parts[1]);
                        nameCol = Convert.ToInt32(parts[2]);
                        prefix = (parts[0]).ToString();
                        //  获取列号结果
                        cellRow = Grid.GetRow(ChartGrid.Children[i]);
                        // The Grid position can differ from the name column for a chart spanning
                        // several columns, because the name carries the chart's rightmost column
                        // (see the example below).
                        cellCol = Grid.GetColumn(ChartGrid.Children[i]);
                        span = Grid.GetColumnSpan(ChartGrid.Children[i]);
                        Grid.GetRowSpan(ChartGrid.Children[i]);
                        // Charts whose Grid column and name column both lie left of the insert
                        // column are left as they are. For example, with an insert at 2, Chart_0_0
                        // at column 0 is skipped.
                        if ((cellCol >= RowCol) || (nameCol >= RowCol))
                        {
                            // The cell starts before the insert column and its name column
                            // is at or after it, so a multi-column chart straddles the insert
                            // point. It widens instead of moving. Example: cell col 1, span 2,
                            // name Chart_0_2, insert at 2 gives span 3 and name Chart_0_3.
                            if ((cellCol < RowCol) && (nameCol >= RowCol) && (span > 1))
                            {
                                //  跨列图表，在RowCol列插入，跨列表格加1
                                Grid.SetColumnSpan(((FrmShow)ChartGrid.Children[i]), span + 1);
                                //  修改列控件的名称
                                ((FrmShow)ChartGrid.Children[i]).Name = "NChart_" + nameRow.ToString() + "_" + (nameCol + 1).ToString();
                                //  修改分割行列名称
                                colName = "col_" + nameRow.ToString() + "_" + nameCol.ToString();
                                rowName = "row_" + nameRow.ToString() + "_" + nameCol.ToString();

                                // Scans every child for the column and row splitters that carry
                                // this chart's old name, because those two bars must follow the
                                // chart's new shape.
                                for (int n = 0; n < ChartGrid.Children.Count; n++)
                                {
                                    if (ChartGrid.Children[n].GetType() == typeof(GridSplitter))
                                    {
                                        //  跨列插入：列分割右移一列，行分割跨列加1
                                        if (((GridSplitter)ChartGrid.Children[n]).Name == colName)
                                        {
                                            splitterCol = Grid.GetColumn(ChartGrid.Children[n]);
                                            // The column splitter is right-aligned in its cell, so
                                            // moving it one column right keeps it on the widened
                                            // chart's new right edge.
                                            Grid.SetColumn(((GridSplitter)ChartGrid.Children[n]), splitterCol + 1);
                                            ((GridSplitter)ChartGrid.Children[n]).Name = "Ncol_" + nameRow.ToString() + "_" + (nameCol + 1).ToString();
                                        }
                                        // This test runs against the splitter's current name, so a
                                        // bar just renamed to Ncol_ cannot also match here.
                                        if (((GridSplitter)ChartGrid.Children[n]).Name == rowName)
                                        {
                                            // The row splitter lies along the chart's bottom.
                                            // Widening its span to match keeps the bar under the
                                            // whole widened chart instead of only its old width.
                                            Grid.SetColumnSpan(((GridSplitter)ChartGrid.Children[n]), span + 1);
                                            ((GridSplitter)ChartGrid.Children[n]).Name = "Nrow_" + nameRow.ToString() + "_" + (nameCol + 1).ToString();
                                        }
                                    }
                                }
                            }
                            else   //   不存在跨列图表的情况
                            {
                                //  添加插入列
                                if (cellCol == RowCol)
                                {
                                    // This chart sits exactly in the insert column and is about to
                                    // move right, so a new cell is recorded for the freed spot
                                    // with the same spans. Example: a chart at row 2, column 3
                                    // with rowspan 2 and an insert at 3 records row 2, column 3,
                                    // rowspan 2, which later becomes single-row charts at rows 2
                                    // and 3 of column 3.
                                    System.Data.DataRow dr = dt.NewRow();
                                    dr["Name"] = "Chart";
                                    dr["Row"] = cellRow;
                                    dr["Col"] = RowCol;
                                    System.Int32 rowSpan = Grid.GetRowSpan(ChartGrid.Children[i]);
                                    // The span is stored as text in an Int32 column; DataRow
                                    // converts it on assignment, and it is read back with
                                    // Convert.ToInt32.
                                    dr["rowspan"] = rowSpan.ToString();
                                    System.Int32 colSpan = Grid.GetColumnSpan(ChartGrid.Children[i]);
                                    dr["colspan"] = colSpan.ToString();
                                    dt.Rows.Add(dr);
                                }
                                //  修改列控件的名称
                                Grid.SetColumn(((FrmShow)ChartGrid.Children[i]), cellCol + 1);
                                ((FrmShow)ChartGrid.Children[i]).Name = "NChart_" + nameRow.ToString() + "_" + (nameCol + 1).ToString();

                                //  修改分割行列名称
                                colName = "col_" + nameRow.ToString() + "_" + nameCol.ToString();
                                rowName = "row_" + nameRow.ToString() + "_" + nameCol.ToString();
                                // Both splitters follow their chart one column right. The N tag
                                // matters because charts are visited in child order. If col_1_3
                                // were renamed straight to col_1_4, the later lookup for chart
                                // Chart_1_4's own col_1_4 would also match this bar and move it a
                                // second time.
                                for (int n = 0; n < ChartGrid.Children.Count; n++)
                                {
                                    // Only GridSplitter children can carry col_ or row_ names, so
                                    // other children are passed over without a name test.
                                    if (ChartGrid.Children[n].GetType() == typeof(GridSplitter))
                                    {
                                        //  插入：行分割和列分割均右移一列
                                        if (((GridSplitter)ChartGrid.Children[n]).Name == colName)
                                        {
                                            splitterCol = Grid.GetColumn(ChartGrid.Children[n]);
                                            Grid.SetColumn(((GridSplitter)ChartGrid.Children[n]), splitterCol + 1);
                                            ((GridSplitter)ChartGrid.Children[n]).Name = "Ncol_" + nameRow.ToString() + "_" + (nameCol + 1).ToString();
                                        }
                                        // Unlike the straddling case, the row splitter keeps its
                                        // span and only shifts, because the chart itself keeps its
                                        // width here.
                                        if (((GridSplitter)ChartGrid.Children[n]).Name == rowName)
                                        {
                                            splitterCol = Grid.GetColumn(ChartGrid.Children[n]);
                                            Grid.SetColumn(((GridSplitter)ChartGrid.Children[n]), splitterCol + 1);
                                            ((GridSplitter)ChartGrid.Children[n]).Name = "Nrow_" + nameRow.ToString() + "_" + (nameCol + 1).ToString();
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
                //  在第零列添加列：所有控件右移一列
                if (RowCol == 0)
                {
                    //  遍历容器找到列控件
                    for (int i = 0; i < ChartGrid.Children.Count; i++)
                    {
                        //  获取行列号
                        cellRow = Grid.GetRow(ChartGrid.Children[i]);
                        // With an insert at column 0 every child moves one column right whatever
                        // its type, so no straddling checks are needed. Each child's Grid column
                        // is read before its type is tested.
                        cellCol = Grid.GetColumn(ChartGrid.Children[i]);
                        span = Grid.GetColumnSpan(ChartGrid.Children[i]);
                        Grid.GetRowSpan(ChartGrid.Children[i]);

                        //  获取容器里面列控件名称，用于存储新的控件名称
                        if (ChartGrid.Children[i].GetType() == typeof(Horoscope.FrmShow))
                        {
                            // The chart's name is parsed so it can be rewritten with its column
                            // raised by one.
                            ctrlName = ((FrmShow)ChartGrid.Children[i]).Name;
                            string[] parts = ctrlName.Split('_');
                            nameRow = Convert.ToInt32(parts[1]);
                            nameCol = Convert.ToInt32(parts[2]);
                            prefix = (parts[0]).ToString();
                        }
                        else if (ChartGrid.Children[i].GetType() == typeof(GridSplitter))
                        {
                            // Splitters are parsed the same way, since in this branch they are
                            // renamed directly rather than through their chart.
                            ctrlName = ((GridSplitter)ChartGrid.Children[i]).Name;
                            string[] parts = ctrlName.Split('_');
                            nameRow = Convert.ToInt32(parts[1]);
                            nameCol = Convert.ToInt32(parts[2]);
                            prefix = (parts[0]).ToString();
                        }
                        //  修改列控件的名称
                        if (prefix == "Chart")
                        {
                            // Renamed directly without an N tag, because this branch does no name
                            // lookups while renaming. Example: Chart_2_0 at column 0 becomes
                            // Chart_2_1 at column 1, leaving column 0 free for the new charts.
                            Grid.SetColumn(((FrmShow)ChartGrid.Children[i]), cellCol + 1);
                            ((FrmShow)ChartGrid.Children[i]).Name = "Chart_" + nameRow.ToString() + "_" + (nameCol + 1).ToString();
                        }
                        else if (prefix == "row")
                        {
                            Grid.SetColumn(((GridSplitter)ChartGrid.Children[i]), cellCol + 1);
                            ((GridSplitter)ChartGrid.Children[i]).Name = "row_" + nameRow.ToString() + "_" + (nameCol + 1).ToString();
                        }
                        else if (prefix == "col")
                        {
                            // Column splitters shift and rename exactly like row splitters, so
                            // each bar keeps the same row and column numbers as its chart.
                            Grid.SetColumn(((GridSplitter)ChartGrid.Children[i]), cellCol + 1);
                            ((GridSplitter)ChartGrid.Children[i]).Name = "col_" + nameRow.ToString() + "_" + (nameCol + 1).ToString();
                        }
                    }
                }
                //  在RowCol列添加整列图表
                for (int r = 0; r < RowCount; r++)
                {
                    //  每行添加一个图表
                    System.Data.DataRow dr = dt.NewRow();
                    // Reached after the column-0 shift, and also for an index at or past
                    // ColumnCount. The new column gets one 1×1 chart per row; with RowCount 3 that
                    // means charts at rows 0, 1 and 2 in column RowCol.
                    dr["Name"] = "Chart";
                    dr["Row"] = r;
                    dr["Col"] = RowCol;
                    dr["rowspan"] = 1;
                    dr["colspan"] = 1;
                    dt.Rows.Add(dr);
                }

            }
            //   修改临时控件的名称至初始状态
            for (int i = 0; i < ChartGrid.Children.Count; i++)
            {
                // All moves are done, so the temporary N tags can go. A tagged chart is always
                // rebuilt with the Chart_ prefix, and untagged names stay as they are.
                if (ChartGrid.Children[i].GetType() == typeof(FrmShow))
                {
                    //  获取容器里面列控件名称，用于存储新的控件名称
                    ctrlName = ((FrmShow)ChartGrid.Children[i]).Name;
                    string[] parts = ctrlName.Split('_');
                    nameRow = Convert.ToInt32(parts[1]);
                    nameCol = Convert.ToInt32(parts[2]);
                    prefix = (parts[0]).ToString();
                    if (prefix.StartsWith("N"))
                    {
                        ((FrmShow)ChartGrid.Children[i]).Name = "Chart_" + nameRow.ToString() + "_" + nameCol.ToString();
                    }
                }
                else if (ChartGrid.Children[i].GetType() == typeof(GridSplitter))
                {
                    //  获取容器里面列控件名称，用于存储新的控件名称
                    ctrlName = ((GridSplitter)ChartGrid.Children[i]).Name;
                    string[] parts = ctrlName.Split('_');
                    nameRow = Convert.ToInt32(parts[1]);
                    nameCol = Convert.ToInt32(parts[2]);
                    prefix = (parts[0]).ToString();
                    // Substring(1) drops only the leading N, so Ncol_1_4 becomes col_1_4 and
                    // Nrow_1_4 becomes row_1_4.
                    if (prefix.StartsWith("N"))
                    {
                        ((GridSplitter)ChartGrid.Children[i]).Name = prefix.Substring(1) + "_" + nameRow.ToString() + "_" + nameCol.ToString();
                    }
                }
            }


            //  将表格中的一行数据插入容器
            for (int rowIndex = 0; rowIndex < dt.Rows.Count; rowIndex++)
            {
                // Only the row, the column and the row span guide creation. The recorded column
                // span is not read when building cells.
                int j = Convert.ToInt32(dt.Rows[rowIndex]["row"]);
                int k = Convert.ToInt32(dt.Rows[rowIndex]["col"]);
                int l = Convert.ToInt32(dt.Rows[rowIndex]["rowspan"]);

                // This test reads the first record's Name, not the current one. Every record this
                // method adds is named Chart, so the block runs for each record.
                if (dt.Rows[0]["Name"].ToString() == "Chart")
                {
                    // Each new cell gets a triple in one grid cell: a bottom row splitter, a right
                    // column splitter and a chart. No span is set, so each control covers exactly
                    // one row and one column.
                    GridSplitter s = new GridSplitter();
                    // The horizontal splitter is aligned to the cell bottom and the vertical one
                    // to the right edge. The chart's right and bottom margin of splitterThickness leaves room
                    // for both.
                    s.Name = "row_" + j.ToString() + "_" + k.ToString();
                    // The new splitters get the same double-click merge handler and context menu
                    // as the grid's other splitters, so they behave like the bars around them.
                    s.MouseDoubleClick += MergeSplitterCells;
                    s.ContextMenu = SplitterContextMenu;
                    s.Height = splitterThickness;
                    s.HorizontalAlignment = HorizontalAlignment.Stretch;
                    s.VerticalAlignment = VerticalAlignment.Bottom;
                    s.Background = new System.Windows.Media.SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
                    Grid.SetRow(s, j);
                    Grid.SetColumn(s, k);
                    ChartGrid.Children.Add(s);

                    GridSplitter g = new GridSplitter();
                    g.Name = "col_" + j.ToString() + "_" + k.ToString();
                    g.MouseDoubleClick += MergeSplitterCells;
                    g.ContextMenu = SplitterContextMenu;
                    g.Width = splitterThickness;
                    g.HorizontalAlignment = HorizontalAlignment.Right;
                    g.VerticalAlignment = VerticalAlignment.Stretch;
                    g.Background = new System.Windows.Media.SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
                    Grid.SetRow(g, j);
                    Grid.SetColumn(g, k);
                    ChartGrid.Children.Add(g);

                    // The chart receives the current display language and the drag and swap
                    // handlers, so it takes part in rearranging charts like the existing ones.
                    FrmShow img1 = new FrmShow();
                    img1.Name = "Chart_" + j.ToString() + "_" + k.ToString();
                    img1.SetLanguageCode = DisplayLanguageCode;
                    img1.Margin = new Thickness(0, 0, splitterThickness, splitterThickness);
                    Grid.SetRow(img1, j);
                    Grid.SetColumn(img1, k);
                    img1.MouseLeftButtonDown += BeginChartDrag;
                    img1.PreviewMouseLeftButtonUp += SwapCharts;
                    ChartGrid.Children.Add(img1);
                }

                // A recorded row span above 1 is not copied as a span. The new column instead gets
                // one single-row cell for each further row. Example: j = 2 with l = 3 adds cells
                // at rows 3 and 4 after the one at row 2.
                if (l > 1)
                {
                    for (int extra = 1; extra < l; extra++)
                    {
                        // j is advanced before building, so the extra cells land on rows j + 1 to
                        // j + l - 1 and never repeat the first cell's row.
                        j++;
                        GridSplitter s = new GridSplitter();
                        s.Name = "row_" + j.ToString() + "_" + k.ToString();
                        s.MouseDoubleClick += MergeSplitterCells;
                        s.ContextMenu = SplitterContextMenu;
                        s.Height = splitterThickness;
                        s.HorizontalAlignment = HorizontalAlignment.Stretch;
                        s.VerticalAlignment = VerticalAlignment.Bottom;
                        s.Background = new System.Windows.Media.SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
                        Grid.SetRow(s, j);
                        Grid.SetColumn(s, k);
                        ChartGrid.Children.Add(s);

                        GridSplitter g = new GridSplitter();
                        g.Name = "col_" + j.ToString() + "_" + k.ToString();
                        g.MouseDoubleClick += MergeSplitterCells;
                        g.ContextMenu = SplitterContextMenu;
                        g.Width = splitterThickness;
                        g.HorizontalAlignment = HorizontalAlignment.Right;
                        g.VerticalAlignment = VerticalAlignment.Stretch;
                        g.Background = new System.Windows.Media.SolidColorBrush(ChartData.ChartPalette.RuleLineColor);
                        Grid.SetRow(g, j);
                        Grid.SetColumn(g, k);
                        ChartGrid.Children.Add(g);

                        FrmShow img1 = new FrmShow();
                        img1.Name = "Chart_" + j.ToString() + "_" + k.ToString();
                        img1.SetLanguageCode = DisplayLanguageCode;
                        img1.Margin = new Thickness(0, 0, splitterThickness, splitterThickness);
                        Grid.SetRow(img1, j);
                        Grid.SetColumn(img1, k);
                        img1.MouseLeftButtonDown += BeginChartDrag;
                        img1.PreviewMouseLeftButtonUp += SwapCharts;
                        ChartGrid.Children.Add(img1);
                    }
                }
            }
            // Grid does not renumber its children's Grid.Column values when a definition is
            // inserted, which is why every position was shifted by hand above. The definition is
            // added only now. Insert accepts an index equal to the count, which appends the
            // column.
            ColumnDefinition cD = new ColumnDefinition();
            ChartGrid.ColumnDefinitions.Insert(RowCol, cD);
            // The counter goes up right after the definition is inserted, so ColumnCount tracks
            // the inserted column before the tracks are resized.
            ColumnCount++;
            ResizeTracks("col", 10);
        }
        //  删除行  
        void RemoveRow2()
        {
            //  获取要删除的行
            int RowCol = 0;
            // The row to delete comes from RowComboBox and is clamped to the last row. For
            // example, with RowCount 4 a selected index of 5 becomes 3.
            RowCol = RowComboBox.SelectedIndex;
            if (RowCol >= RowCount)
            {
                RowCol = RowCount - 1;
            }

            string ctrlName = "";
            int nameRow = 0;
            int nameCol = 0;
            int cellRow = 0;
            int cellCol = 0;
            int span = 0;
            string prefix = "";
            string rowName = "";
            string colName = "";
            //  定义表格存储应删除的图表和分割条
            System.Data.DataTable dt = new System.Data.DataTable();
            // Each record names one control to delete later: its prefix (Chart, row or col), its
            // row and its name column. Together these rebuild the control's exact name.
            dt.Columns.AddRange(new DataColumn[5] {
                new DataColumn("Name", typeof(System.String)),
                new DataColumn("Row", typeof(System.Int32)),
                new DataColumn("Col", typeof(System.Int32)),
                new DataColumn("rowspan", typeof(System.Int32)),
                new DataColumn("Colspan", typeof(System.Int32))});
            //  当删除的行在表格范围内时
            if (RowCol < RowCount)
            {
                //  遍历容器找到图表控件
                for (int i = 0; i < ChartGrid.Children.Count; i++)
                {
                    // Only charts drive the pass. Their splitters are found through the chart's
                    // name and are moved, shrunk or recorded together with it.
                    if (ChartGrid.Children[i].GetType() == typeof(Horoscope.FrmShow))
                    {
                        //  获取容器里面图表控件的行号和列号
                        ctrlName = ((FrmShow)ChartGrid.Children[i]).Name;
                        string[] parts = ctrlName.Split('_');
                        nameRow = Convert.ToInt32(parts[1]);
                        nameCol = Convert.ToInt32(parts[2]);
                        prefix = (parts[0]).ToString();
                        //  获取行号结果
                        cellRow = Grid.GetRow(ChartGrid.Children[i]);
                        cellCol = Grid.GetColumn(ChartGrid.Children[i]);
                        Grid.GetColumnSpan(ChartGrid.Children[i]);
                        // For rows the relevant span is the row span. The column span read on the
                        // line above is not kept.
                        span = Grid.GetRowSpan(ChartGrid.Children[i]);
                        // Charts whose Grid row and name row both lie above the deleted row are
                        // left as they are.
                        if ((cellRow >= RowCol) || (nameRow >= RowCol))//  图表位于删除行或其下方
                        {
                            // A multi-row chart covering the deleted row, including one whose top
                            // row is the deleted row, loses one row instead of being deleted.
                            // Example: a chart at row 1 with rowspan 3 named Chart_3_0, with row 2
                            // deleted, gets rowspan 2 and, after tags are stripped, the name
                            // Chart_2_0.
                            if ((cellRow <= RowCol) && (nameRow >= RowCol) && (span > 1))
                            {
                                //  跨行图表，跨行数减1
                                Grid.SetRowSpan(((FrmShow)ChartGrid.Children[i]), span - 1);
                                //  修改图表控件的名称
                                ((FrmShow)ChartGrid.Children[i]).Name = "NChart_" + (nameRow - 1).ToString() + "_" + (nameCol).ToString();
                                //  修改分割行列名称
                                colName = "col_" + nameRow.ToString() + "_" + nameCol.ToString();
                                rowName = "row_" + nameRow.ToString() + "_" + nameCol.ToString();

                                for (int n = 0; n < ChartGrid.Children.Count; n++)
                                {
                                    if (ChartGrid.Children[n].GetType() == typeof(GridSplitter))
                                    {
                                        //  跨行删除：行分割上移一行，列分割跨行减1
                                        if (((GridSplitter)ChartGrid.Children[n]).Name == rowName)
                                        {
                                            // The row splitter is bottom-aligned, so moving it up
                                            // one row keeps it on the shortened chart's new bottom
                                            // edge.
                                            cellRow = Grid.GetRow(ChartGrid.Children[n]);
                                            Grid.SetRow(((GridSplitter)ChartGrid.Children[n]), (cellRow - 1));
                                            ((GridSplitter)ChartGrid.Children[n]).Name = "Nrow_" + (nameRow - 1).ToString() + "_" + (nameCol).ToString();
                                        }
                                        if (((GridSplitter)ChartGrid.Children[n]).Name == colName)
                                        {
                                            // The column splitter runs along the chart's full
                                            // height, so its row span shrinks by one in step with
                                            // the chart.
                                            Grid.SetRowSpan(((GridSplitter)ChartGrid.Children[n]), span - 1);
                                            ((GridSplitter)ChartGrid.Children[n]).Name = "Ncol_" + (nameRow - 1).ToString() + "_" + (nameCol).ToString();
                                        }
                                    }
                                }
                            }
                            else   //   不存在跨行图表的情况
                            {
                                // A chart whose top row is the deleted row (with a span of 1 at
                                // this point) is recorded for removal and keeps its current name,
                                // which the deletion pass matches. Charts further down move up one
                                // row and get an N tag.
                                if ((cellRow == RowCol))
                                {
                                    //  记录待删除的图表
                                    System.Data.DataRow dr = dt.NewRow();
                                    dr["Name"] = "Chart";
                                    dr["Row"] = cellRow;
                                    // Col holds the name column, so the record rebuilds the
                                    // chart's exact name even when its Grid column differs.
                                    dr["Col"] = nameCol;
                                    System.Int32 rowSpan = Grid.GetRowSpan(ChartGrid.Children[i]);
                                    dr["rowspan"] = rowSpan.ToString();
                                    System.Int32 colSpan = Grid.GetColumnSpan(ChartGrid.Children[i]);
                                    dr["colspan"] = colSpan.ToString();
                                    dt.Rows.Add(dr);
                                }
                                else
                                {
                                    //  修改图表控件的名称
                                    Grid.SetRow(((FrmShow)ChartGrid.Children[i]), cellRow - 1);
                                    ((FrmShow)ChartGrid.Children[i]).Name = "NChart_" + (nameRow - 1).ToString() + "_" + (nameCol).ToString();
                                }

                                //  修改分割行列名称
                                colName = "col_" + nameRow.ToString() + "_" + nameCol.ToString();
                                rowName = "row_" + nameRow.ToString() + "_" + nameCol.ToString();
                                // The same chart's splitters are handled the same way: those on
                                // the deleted row are recorded for removal, and those below move
                                // up one row with an N tag.
                                for (int n = 0; n < ChartGrid.Children.Count; n++)
                                {
                                    if (ChartGrid.Children[n].GetType() == typeof(GridSplitter))
                                    {
                                        //  删除：行分割和列分割均上移一行
                                        if (((GridSplitter)ChartGrid.Children[n]).Name == rowName)
                                        {
                                            cellRow = Grid.GetRow(ChartGrid.Children[n]);
                                            // cellRow now holds the splitter's own row. It was
                                            // reused from the chart, so later code in this loop
                                            // sees the splitter's row.
                                            if (cellRow == RowCol)
                                            {
                                                //  记录待删除的分割条
                                                System.Data.DataRow dr = dt.NewRow();
                                                dr["Name"] = "row";
                                                dr["Row"] = cellRow;
                                                // nameCol holds the chart's name column, so the
                                                // record names the splitter "row_r_c" to match that
                                                // chart.
                                                dr["Col"] = nameCol;
                                                System.Int32 rowSpan = Grid.GetRowSpan(ChartGrid.Children[n]);
                                                dr["rowspan"] = rowSpan.ToString();
                                                System.Int32 colSpan = Grid.GetColumnSpan(ChartGrid.Children[n]);
                                                dr["colspan"] = colSpan.ToString();
                                                dt.Rows.Add(dr);
                                            }
                                            else
                                            {
                                                Grid.SetRow(((GridSplitter)ChartGrid.Children[n]), (cellRow - 1));
                                                ((GridSplitter)ChartGrid.Children[n]).Name = "Nrow_" + (nameRow - 1).ToString() + "_" + (nameCol).ToString();
                                            }
                                        }
                                        if (((GridSplitter)ChartGrid.Children[n]).Name == colName)
                                        {
                                            cellRow = Grid.GetRow(ChartGrid.Children[n]);
                                            // As with the row splitter, only a bar on the deleted
                                            // row is recorded; any other bar moves up and is
                                            // tagged.
                                            if (cellRow == RowCol)
                                            {
                                                //  记录待删除的分割条
                                                System.Data.DataRow dr = dt.NewRow();
                                                dr["Name"] = "col";
                                                dr["Row"] = cellRow;
                                                dr["Col"] = nameCol;
                                                System.Int32 rowSpan = Grid.GetRowSpan(ChartGrid.Children[n]);
                                                dr["rowspan"] = rowSpan.ToString();
                                                System.Int32 colSpan = Grid.GetColumnSpan(ChartGrid.Children[n]);
                                                dr["colspan"] = colSpan.ToString();
                                                dt.Rows.Add(dr);
                                            }
                                            else
                                            {
                                                Grid.SetRow(((GridSplitter)ChartGrid.Children[n]), (cellRow - 1));
                                                ((GridSplitter)ChartGrid.Children[n]).Name = "Ncol_" + (nameRow - 1).ToString() + "_" + (nameCol).ToString();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //  从容器中删除表格记录的控件
            for (int rowIndex = 0; rowIndex < dt.Rows.Count; rowIndex++)
            {
                // The target is rebuilt as prefix_row_col, for example Chart_2_1. Moved controls
                // still carry an N tag at this point, so a chart that moved up into row 2 is
                // NChart_2_1 and cannot be removed in place of the one being deleted.
                string targetName = dt.Rows[rowIndex]["Name"].ToString() + "_" + dt.Rows[rowIndex]["row"].ToString() + "_" + dt.Rows[rowIndex]["col"].ToString();
                //  遍历容器删除控件
                for (int i = 0; i < ChartGrid.Children.Count; i++)
                {
                    if (ChartGrid.Children[i].GetType() == typeof(FrmShow))
                    {
                        if (((FrmShow)ChartGrid.Children[i]).Name == targetName)
                        {
                            ChartGrid.Children.Remove(((FrmShow)ChartGrid.Children[i]));
                            // Removing a child shifts the indices of the rest, so the search stops
                            // at the first match; each recorded name is taken out once.
                            break;
                        }
                    }
                    else if (ChartGrid.Children[i].GetType() == typeof(GridSplitter))
                    {
                        if (((GridSplitter)ChartGrid.Children[i]).Name == targetName)
                        {
                            ChartGrid.Children.Remove(((GridSplitter)ChartGrid.Children[i]));
                            break;
                        }
                    }
                }
            }
            // With the deletions done, this pass strips the N tags so the moved controls get their
            // plain names back, the same way the insert does.
            for (int i = 0; i < ChartGrid.Children.Count; i++)
            {
                if (ChartGrid.Children[i].GetType() == typeof(FrmShow))
                {
                    //  获取容器里面控件名称，用于存储新的控件名称
                    ctrlName = ((FrmShow)ChartGrid.Children[i]).Name;
                    string[] parts = ctrlName.Split('_');
                    nameRow = Convert.ToInt32(parts[1]);
                    nameCol = Convert.ToInt32(parts[2]);
                    prefix = (parts[0]).ToString();
                    if (prefix.StartsWith("N"))
                    {
                        ((FrmShow)ChartGrid.Children[i]).Name = "Chart_" + nameRow.ToString() + "_" + nameCol.ToString();
                    }
                }
                else if (ChartGrid.Children[i].GetType() == typeof(GridSplitter))
                {
                    //  获取容器里面控件名称，用于存储新的控件名称
                    ctrlName = ((GridSplitter)ChartGrid.Children[i]).Name;
                    string[] parts = ctrlName.Split('_');
                    nameRow = Convert.ToInt32(parts[1]);
                    nameCol = Convert.ToInt32(parts[2]);
                    prefix = (parts[0]).ToString();
                    if (prefix.StartsWith("N"))
                    {
                        ((GridSplitter)ChartGrid.Children[i]).Name = prefix.Substring(1) + "_" + nameRow.ToString() + "_" + nameCol.ToString();
                    }
                }
            }
            // Grid does not renumber children when a definition is removed, so row indices were
            // already lowered by hand. The definition is dropped last, and RowCount is reduced to
            // match before the tracks are resized.
            ChartGrid.RowDefinitions.RemoveAt(RowCol);
            RowCount--;
            ResizeTracks("row", 10);
        }
        #endregion 自定义列插入命令
    }
}

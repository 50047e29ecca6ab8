/*
 * Lays out ChartGrid2, the window's second chart grid, either as a default 3×5 grid of chart cells
 * or from a saved template read from the UserTemplate table. In both layouts each FrmShow chart
 * has a column splitter and a row splitter, and all three share a row_column name suffix.
 * BuildGridDefinitions creates the row and column definitions and then calls BuildChartCells.
 * LoadTemplate2 expects those definitions to exist, scales the stored sizes to the current window,
 * and then calls ShowCharts2. BeginChartDrag2 stores the pressed chart in showWindow, and
 * SwapChartPosition uses it on release to swap that chart's cell with another's. The static
 * FrmShow.OuterCall flag is set true around calls that set up or show charts and set false
 * afterwards.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Data;
using System.Windows.Media;
using System.Printing;
using System.Data.SqlClient;
using Microsoft.Win32;
using Microsoft.Windows.Controls.Ribbon;

namespace Horoscope
{
    /// <summary>
    /// Fixedpagelayout.xaml の相互作用ロジック
    /// </summary>
    public sealed partial class Fixedpagelayout : Window
    {
        /// <summary>
        /// Removes all chart cells, splitters and definitions, but only when the grid has children.
        /// An empty grid keeps any row and column definitions it already has.
        /// </summary>
        void ClearGrid()
        {
            if (ChartGrid2.Children.Count > 0)
            {
                ChartGrid2.Children.Clear();
                ChartGrid2.RowDefinitions.Clear();
                ChartGrid2.ColumnDefinitions.Clear();
            }
        }

        void LoadTemplate2()
        {
            string query = null;

            try
            {
                // Single quotes in the selected template name are doubled so the name stays inside
                // the SQL string literal. If nothing is selected, the ToString call throws, and
                // the catch below shows the error.
                query = "select * from UserTemplate where templatename = '" + yogaControl.DetailsSecondCombo.SelectedItem.ToString().Replace("'", "''") + "' and package=17";
                // The empty DataTable is replaced at once by the table that GetDataTable returns.
                templateTable = new DataTable();
                templateTable = DallaRa.DBModule.GetDataTable(query, "LeoMaster", true);

                int row, column;
                row = 0;
                column = 0;

                // The space left for the charts is the window height minus
                // GlobalState.MaxLineLength and the height of PageHostGrid.
                PageHeight = (this.ActualHeight - GlobalState.MaxLineLength - PageHostGrid.ActualHeight);
                PageWidth = this.ActualWidth;
                // If the query returns no rows, Rows[0] throws, so only the error message is shown
                // and no chart is added.
                acpl = Convert.ToDouble(templateTable.Rows[0]["screenheight"]);
                screenWidth = Convert.ToDouble(templateTable.Rows[0]["screenwidth"]);
                // The scales turn the screen size the template was saved at into the current size.
                // For example, a template saved 600 high shown in a 900-high page gives rowScale
                // 1.5, so a stored rowheight of 200 becomes 300.
                rowScale = PageHeight / acpl;
                columnScale = PageWidth / screenWidth;
                String[] pageDesign = new String[4];
                String[] extraOptions = new String[4];
                int headerHeight = 0; String scrollMode = ""; int index = 0;
                // headerHeight, splitterThickness, the font size and the scroll mode are overwritten on every
                // row, so after the loop they hold the values from the last template row.
                for (index = 0; index < templateTable.Rows.Count; index++)
                {
                    row = Convert.ToInt32(templateTable.Rows[index]["row"]);
                    column = Convert.ToInt32(templateTable.Rows[index]["column"]);
                    int rowSpan, columnSpan;
                    rowSpan = Convert.ToInt32(templateTable.Rows[index]["rowspan"]);
                    columnSpan = Convert.ToInt32(templateTable.Rows[index]["columnspan"]);
                    String pageDesignText = templateTable.Rows[index]["Pagedesign"].ToString();
                    // Pagedesign holds four comma-separated fields: header height, splitter
                    // thickness, font size and scroll mode. With fewer than four fields, the
                    // indexing below throws.
                    pageDesign = pageDesignText.Split(',');
                    headerHeight = Convert.ToInt32(pageDesign[0]);
                    splitterThickness = Convert.ToInt32(pageDesign[1]);
                    GlobalState.DefaultFontSize = Convert.ToInt32(pageDesign[2]);
                    scrollMode = pageDesign[3].ToString();
                    FrmShow chart = new FrmShow();
                    chart.Native1Button.ContextMenu = null;
                    chart.CloseButton.ContextMenu = null;
                    chart.ListViewbox.MinHeight = headerHeight;
                    chart.HeaderGrid.RowDefinitions[0].MinHeight = headerHeight;

                    // D maps to 0, F to 1, V and VD to 2, and H, HD, B and BD to 3. Any other code
                    // leaves SetScrollFlag at whatever value a new FrmShow already has.
                    if (scrollMode == "D")
                    {
                        chart.SetScrollFlag = 0;
                    }
                    else if (scrollMode == "F")
                    {
                        chart.SetScrollFlag = 1;
                    }
                    else if (scrollMode == "V")
                    {
                        chart.SetScrollFlag = 2;
                    }
                    else if (scrollMode == "VD")
                    {
                        chart.SetScrollFlag = 2;
                    }
                    else if (scrollMode == "H")
                    {
                        chart.SetScrollFlag = 3;
                    }
                    else if (scrollMode == "HD")
                    {
                        chart.SetScrollFlag = 3;
                    }
                    else if (scrollMode == "B")
                    {
                        chart.SetScrollFlag = 3;
                    }
                    else if (scrollMode == "BD")
                    {
                        chart.SetScrollFlag = 3;
                    }
                    // Names use the bottom-right cell of the span. For example, row 1 with rowspan
                    // 2 and column 0 with columnspan 3 gives Chart_2_2, and the splitters below
                    // get the same suffix.
                    chart.Name = "Chart_" + (row + rowSpan - 1).ToString() + "_" + (columnSpan + column - 1).ToString();
                    // This margin is replaced further down once splitterThickness is known for
                    // this row.
                    chart.Margin = new Thickness(1, 1, 1, 1);
                    FrmShow.OuterCall = false;
                    Grid.SetRow(chart, row);
                    Grid.SetColumn(chart, column);
                    Grid.SetRowSpan(chart, rowSpan);
                    Grid.SetColumnSpan(chart, columnSpan);
                    GridSplitter columnSplitter;
                    columnSplitter = new GridSplitter();
                    columnSplitter.Name = "col_" + (row + rowSpan - 1).ToString() + "_" + (columnSpan + column - 1).ToString();
                    columnSplitter.Width = splitterThickness;
                    columnSplitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    columnSplitter.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    columnSplitter.Background = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
                    Grid.SetRow(columnSplitter, row);
                    // The column splitter sits in the last column of the chart's span, aligned
                    // right, and covers all of its rows. The row splitter below sits in the last
                    // row, aligned bottom, and covers all of its columns.
                    Grid.SetColumn(columnSplitter, Convert.ToInt32(columnSpan + column - 1));
                    Grid.SetRowSpan(columnSplitter, rowSpan);
                    ChartGrid2.Children.Add(columnSplitter);
                    GridSplitter rowSplitter;
                    rowSplitter = new GridSplitter();
                    rowSplitter.Name = "row_" + (row + rowSpan - 1).ToString() + "_" + (columnSpan + column - 1).ToString();
                    rowSplitter.Height = splitterThickness;
                    rowSplitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    rowSplitter.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                    rowSplitter.Background = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
                    Grid.SetRow(rowSplitter, Convert.ToInt32(row + rowSpan - 1));
                    Grid.SetColumn(rowSplitter, column);
                    Grid.SetColumnSpan(rowSplitter, columnSpan);
                    ChartGrid2.Children.Add(rowSplitter);

                    // Only rows before the last one get a scaled height, so the last row
                    // definition keeps its existing height. The index must be below the number of
                    // row definitions, or the indexer throws.
                    if (Convert.ToInt32(templateTable.Rows[index]["row"]) < (RowCount2 - 1))
                    {
                        ChartGrid2.RowDefinitions[Convert.ToInt32(templateTable.Rows[index]["row"])].Height = new GridLength(Convert.ToDouble(templateTable.Rows[index]["rowheight"]) * rowScale);
                    }
                    // In the same way, only columns before the last one (acxe - 1) get a scaled
                    // width.
                    if (Convert.ToInt32(templateTable.Rows[index]["column"]) < (acxe - 1))
                    {
                        ChartGrid2.ColumnDefinitions[Convert.ToInt32(templateTable.Rows[index]["column"])].Width = new GridLength(Convert.ToDouble(templateTable.Rows[index]["columnwidth"]) * columnScale);
                    }
                    chart.optOnOff = optionOnOff;
                    // Only template rows with a packageno above zero are set up as charts, and
                    // only these are rendered later by ShowCharts2. OuterCall is true only while
                    // the chart is configured.
                    if (Convert.ToInt32(templateTable.Rows[index]["packageno"]) > 0)
                    {
                        FrmShow.OuterCall = true;
                        chart.gPackageType = Convert.ToByte(templateTable.Rows[index]["packageno"]);
                        chart.LanguageCode = DisplayLanguageCode;
                        String extraOptionsText = templateTable.Rows[index]["extraoptions"].ToString();
                        extraOptions = extraOptionsText.Split(',');
                        int optMain, optSub, optSubSub;
                        // The option values go through Convert.ToByte, so a value outside 0–255
                        // throws OverflowException and loading stops at the catch below.
                        optMain = Convert.ToByte(templateTable.Rows[index]["optmain"]);
                        optSub = Convert.ToByte(templateTable.Rows[index]["optsub"]);
                        optSubSub = Convert.ToByte(templateTable.Rows[index]["optsubsub"]);
                        // A non-empty first extraoptions field resets optsubsubsubPlanet to zero.
                        // An empty field leaves it as it is.
                        if (extraOptions[0] != "")
                        {
                            chart.optsubsubsubPlanet = 0;
                        }
                        chart.SetTableON = tableOn;
                        chart.SetFontSize = GlobalState.DefaultFontSize;
                        chart._groupName = yogaControl.ayey.SelectedItem.ToString();
                        chart._subGroupName = yogaControl.SignSecondCombo.SelectedItem.ToString();
                        chart.CallSetOptIndex((Byte)optMain, (Byte)optSub, (Byte)optSubSub);
                        FrmShow.OuterCall = false;
                    }
                    // The right and bottom margins equal the splitter thickness, so the chart does
                    // not cover the splitters placed at its right and bottom edges.
                    chart.Margin = new Thickness(0, 0, splitterThickness, splitterThickness);
                    // Template charts get both the drag-start and the swap handler. The default
                    // cells built in BuildChartCells get only the drag-start handler.
                    chart.MouseLeftButtonDown +=
                    new MouseButtonEventHandler(BeginChartDrag2);
                    chart.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(SwapChartPosition);
                    ChartGrid2.Children.Add(chart);
                }
                // The ribbon labels show the font size, header height and splitter thickness left
                // by the last template row. isUpdating is true only while these labels are set.
                isUpdating = true;
                ((RibbonMenuButton)FontSizeButton).Label = GlobalState.DefaultFontSize.ToString();
                ((RibbonMenuButton)DaySplitButton).Label = headerHeight.ToString();
                ((RibbonMenuButton)MonthSplitButton).Label = splitterThickness.ToString();
                isUpdating = false;
                ShowCharts2();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Handles release of the left button on a chart. If a drag was started on a different
        /// chart, the two charts swap their cells, spans and names.
        /// </summary>
        void SwapChartPosition(object b, MouseButtonEventArgs e)
        {
            string chartName = null;
            FrmShow target = default(FrmShow);

            try
            {
                chartName = ((FrmShow)b).Name;
                // The chart is looked up again by name in ChartGrid2. If no node has that name,
                // target is null and the next access throws into the catch.
                target = ((FrmShow)(LogicalTreeHelper.FindLogicalNode(ChartGrid2, (chartName))));

                // A null showWindow means no drag was started on a chart, so the release is ignored.
                if (showWindow == null)
                {
                    return;
                }

                // Releasing on the chart where the drag began cancels the drag without moving
                // anything.
                if (target.Name == showWindow.Name)
                {
                    showWindow = null;
                    return;
                }
                int rowSpan, columnSpan, row, column;

                rowSpan = Grid.GetRowSpan(target);
                columnSpan = Grid.GetColumnSpan(target);
                row = Grid.GetRow(target);
                column = Grid.GetColumn(target);
                // The target's cell and spans are saved first, then the target takes the dragged
                // chart's cell and spans, and then the dragged chart takes the saved ones. Names
                // are swapped too, so each name still gives the bottom-right cell of its span. For
                // example, dragging Chart_0_0 onto Chart_1_2 leaves the first chart at 1,2 named
                // Chart_1_2.
                Grid.SetColumn(target, Grid.GetColumn(showWindow));
                Grid.SetRow(target, Grid.GetRow(showWindow));
                Grid.SetRowSpan(target, Grid.GetRowSpan(showWindow));
                Grid.SetColumnSpan(target, Grid.GetColumnSpan(showWindow));
                target.Name = showWindow.Name;
                Grid.SetColumn(showWindow, column);
                Grid.SetRow(showWindow, row);
                Grid.SetRowSpan(showWindow, rowSpan);
                Grid.SetColumnSpan(showWindow, columnSpan);
                showWindow.Name = chartName;
                // Clearing showWindow ends the drag, so a later release without a new press is
                // ignored.
                showWindow = null;
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message);
            }

        }
        /// <summary>
        /// Starts a drag from the pressed chart. It sets showWindow, copies the chart's active set
        /// number to GlobalState, selects the chart's row and column in the combo boxes, and stores
        /// the drag start point, cell, spans and the grid's definition counts.
        /// </summary>
        void BeginChartDrag2(object b, MouseButtonEventArgs e)
        {
            string chartName = null;
            try
            {
                {
                    chartName = ((FrmShow)b).Name;
                    // The same position is stored in both DragOrigin and dragLastPoint.
                    DragOrigin = e.GetPosition(null);
                    FrmShow chart = default(FrmShow);
                    chart = ((FrmShow)(LogicalTreeHelper.FindLogicalNode(ChartGrid2, (chartName))));
                    showWindow = chart;
                    int rowSpan, columnSpan;
                    rowSpan = Grid.GetRowSpan(showWindow);
                    columnSpan = Grid.GetColumnSpan(showWindow);
                    int row, column;
                    row = Grid.GetRow(showWindow);
                    column = Grid.GetColumn(showWindow);
                    // The global active set follows the chart that was last pressed.
                    GlobalState.ActiveSetNo = showWindow.lActiveSetNo;
                    ColumnComboBox.SelectedIndex = column;
                    RowComboBox.SelectedIndex = row;
                    // DragGrid is pointed at ChartGrid2, and the definition counts below are read
                    // from it.
                    DragGrid = ChartGrid2;
                    dragLastPoint = e.GetPosition(null);
                    DragRow = Grid.GetRow((FrmShow)b);
                    DragColumn = Grid.GetColumn((FrmShow)b);
                    DragColumnSpan = Grid.GetColumnSpan((FrmShow)b);
                    acpy = Grid.GetRowSpan((FrmShow)b);
                    {
                        acps = DragGrid.RowDefinitions.Count;
                        acpt = DragGrid.ColumnDefinitions.Count;
                        return;
                    }
                }
            }
            catch (Exception e3)
            {
                MessageBox.Show(e3.Message);
            }
        }
        /// <summary>
        /// Renders each chart whose package type is above zero. The exact type check skips the
        /// GridSplitter children.
        /// </summary>
        void ShowCharts2()
        {
            FrmShow.OuterCall = true;
            for (int i = 0; i < ChartGrid2.Children.Count; i++)
            {
                if (ChartGrid2.Children[i].GetType() == typeof(FrmShow) && ((FrmShow)ChartGrid2.Children[i]).gPackageType > 0)
                {
                    ((FrmShow)ChartGrid2.Children[i]).CallShow();
                }
            }
            FrmShow.OuterCall = false;
        }

        /// <summary>
        /// Fixes the default grid at 3 rows (RowCount2) and 5 columns (acxe). LoadTemplate2
        /// compares against these counts. The definitions are added without clearing, so calling
        /// this on a grid that already has definitions adds more.
        /// </summary>
        void BuildGridDefinitions()
        {
            System.Windows.Controls.RowDefinition rowDefinition;

            try
            {
                acxe = 5;
                RowCount2 = 3;
                int i;
                for (i = 0; i < RowCount2; i++)
                {
                    rowDefinition = new System.Windows.Controls.RowDefinition();
                    ChartGrid2.RowDefinitions.Add(rowDefinition);
                }
                System.Windows.Controls.ColumnDefinition columnDefinition;
                for (int j = 0; j < acxe; j++)
                {
                    columnDefinition = new System.Windows.Controls.ColumnDefinition();
                    ChartGrid2.ColumnDefinitions.Add(columnDefinition);
                }
                BuildChartCells();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
        /// <summary>
        /// Fills each of the 15 cells with one chart and two splitters. All three share the cell's
        /// i_j suffix, so a cell's chart and splitters can be found by name.
        /// </summary>
        void BuildChartCells()
        {
            int i, j;

            try
            {
                for (i = 0; i < RowCount2; i++)
                {
                    for (j = 0; j < acxe; j++)
                    {
                        FrmShow chart = new FrmShow();
                        chart.SetLanguageCode = DisplayLanguageCode;
                        // Each default cell starts with active set number 1.
                        chart.SetCurrentActiveSetNo = 1;
                        chart.Name = "Chart_" + i.ToString() + "_" + j.ToString();
                        chart.Margin = new Thickness(1, 1, 1, 1);
                        Grid.SetRow(chart, i);
                        Grid.SetColumn(chart, j);
                        chart.MouseLeftButtonDown +=
                          new MouseButtonEventHandler(BeginChartDrag2);

                        ChartGrid2.Children.Add(chart);
                        GridSplitter col = new GridSplitter();
                        col.Name = "col_" + i.ToString() + "_" + j.ToString();
                        // A double-click on either splitter calls MergeSplitterSpan. Their size
                        // comes from splitterThickness as it is when this method runs.
                        col.MouseDoubleClick += new MouseButtonEventHandler(MergeSplitterSpan);
                        col.Width = splitterThickness;
                        col.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        col.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                        col.Background = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
                        Grid.SetRow(col, i);
                        Grid.SetColumn(col, j);
                        ChartGrid2.Children.Add(col);
                        GridSplitter row = new GridSplitter();
                        row.Name = "row_" + i.ToString() + "_" + j.ToString();
                        row.MouseDoubleClick += new MouseButtonEventHandler(MergeSplitterSpan);
                        row.Height = splitterThickness;
                        row.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        row.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        row.Background = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
                        Grid.SetRow(row, i);
                        Grid.SetColumn(row, j);
                        ChartGrid2.Children.Add(row);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

        }
    }
}

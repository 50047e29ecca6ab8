/*
 * Builds and refreshes the chart page of the Fixedpagelayout window. Template tabs are read from
 * the LeoMaster database. A chosen template's saved cells become FrmShow charts in ChartGrid, with
 * GridSplitters between them, and two charts swap places when the mouse is pressed on one and
 * released on the other. LoadTemplate sizes the grid from the template's last row and column plus
 * their spans, then LoadPageLayout scales the saved row heights and column widths to the current
 * window and configures each chart. ApplyChartSettings and RefreshCharts2 push global options to
 * the charts or redraw them, each holding the static FrmShow.OuterCall flag raised over the pass
 * after resetting the shared FrameActionIndex, and both end in UpdateActivePage.
 */
namespace Horoscope
{
    using System;
    using System.Data;
    using System.Resources;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using DallaRa;

    /// <summary>
    /// Interaction logic for Fixedpagelayout.xaml
    /// </summary>
    public sealed partial class Fixedpagelayout : Window, IComponentConnector
    {
        /// <summary>
        /// Pushes the current global chart options into every FrmShow in ChartGrid whose
        /// gPackageType is at least 1, then makes each one recalculate. Package type 2 charts whose
        /// optMain is above 3 recalculate through CallAfterMatchingSetChanged, using their male and
        /// female set numbers. All others recalculate through CallAfterSetChange, using their
        /// current active set number. Every set number is checked against GlobalState.SetCharts
        /// before it is written back.
        /// </summary>
        public void ApplyChartSettings()
        {
            // The shared frame action counter is reset before the charts recalculate;
            // UpdateActivePage later copies its value into LastFrameActionIndex.
            GlobalState.SqlCache.FrameActionIndex = 0;

            // OuterCall is static, so it is one flag for every FrmShow instance; it stays raised
            // for the whole loop and is lowered before UpdateActivePage.
            FrmShow.OuterCall = true;

            for (int i = 0; i < ChartGrid.Children.Count; i++)
            {
                // Only children whose runtime type is exactly FrmShow are handled; GridSplitters
                // and any subclass of FrmShow are skipped.
                if (ChartGrid.Children[i].GetType() == typeof(FrmShow))
                {
                    if (((FrmShow)ChartGrid.Children[i]).gPackageType >= 1)
                    {
                        ((FrmShow)ChartGrid.Children[i]).DoCalculationFlag = false;

                        byte iMaleMatchingSetNo = ((FrmShow)ChartGrid.Children[i]).SetMaleSetNo;
                        byte iFemaleMatchingSetNo = ((FrmShow)ChartGrid.Children[i]).SetFemaleSetNo;

                        // A set number beyond the number of loaded sets falls back to the default
                        // shown in RowsButton or ColumnsButton; a set number of 0 is not clamped here.
                        if (Convert.ToByte(iMaleMatchingSetNo) > GlobalState.SetCharts.Count)
                        {
                            // The button's Content is converted with Convert.ToByte, which throws
                            // when it is text that is not a whole number from 0 to 255.
                            iMaleMatchingSetNo = Convert.ToByte(RowsButton.Content);
                        }

                        if (Convert.ToByte(iFemaleMatchingSetNo) > GlobalState.SetCharts.Count)
                        {
                            iFemaleMatchingSetNo = Convert.ToByte(ColumnsButton.Content);
                        }

                        byte lOptMain = ((FrmShow)ChartGrid.Children[i]).optMain;

                        ((FrmShow)ChartGrid.Children[i]).SetMaleSetNo = iMaleMatchingSetNo;
                        ((FrmShow)ChartGrid.Children[i]).SetFemaleSetNo = iFemaleMatchingSetNo;

                        ((FrmShow)ChartGrid.Children[i]).Native1Button.ContextMenu = this.gridContextMenu;
                        ((FrmShow)ChartGrid.Children[i]).CloseButton.ContextMenu = this.gridContextMenu;

                        ((FrmShow)ChartGrid.Children[i]).ChartStyle = GlobalFunction.OptChartStyle;
                        ((FrmShow)ChartGrid.Children[i]).ChartType = Convert.ToByte((GlobalFunction.OptChartStyle + 1));

                        ((FrmShow)ChartGrid.Children[i]).LocalActiveSet.AshtakVargaCalcFlag = false; 
                        
                        ((FrmShow)ChartGrid.Children[i]).SetOptAshtakVarga = GlobalFunction.OptAshtakVarga;
                        ((FrmShow)ChartGrid.Children[i]).SetOptAstPaddhatiType = GlobalFunction.OptAstPaddhatiType;
                        ((FrmShow)ChartGrid.Children[i]).SetOptAstPlanetOrder = GlobalFunction.OptAstPlanetOrd;
                        ((FrmShow)ChartGrid.Children[i]).SetOptAstRasiOrder = GlobalFunction.OptAstRasiOrd;
                        ((FrmShow)ChartGrid.Children[i]).SetOptAstHouseAsPer = GlobalFunction.OptAstHouse;
                        ((FrmShow)ChartGrid.Children[i]).LocalActiveSet.OptMatchingStyle = GlobalFunction.OptMatchingStyle;
                        ((FrmShow)ChartGrid.Children[i]).LocalActiveSet.OptVarshphalMethod = GlobalFunction.OptVarshphalMethod;

                        // Example: a chart with gPackageType 2 and optMain 5 takes the matching
                        // path. One with gPackageType 2 and optMain 3, or with any other package
                        // type, takes the active set path.
                        if ((((FrmShow)ChartGrid.Children[i]).gPackageType == 2) && (lOptMain > 3))
                        {
                            ((FrmShow)ChartGrid.Children[i]).CallAfterMatchingSetChanged();
                        }
                        else
                        {
                            // The male set variable is reused to hold the chart's current active
                            // set number, which is clamped the same way, against RowsButton.
                            iMaleMatchingSetNo = ((FrmShow)ChartGrid.Children[i]).SetCurrentActiveSetNo;

                            if (Convert.ToByte(iMaleMatchingSetNo) > GlobalState.SetCharts.Count)
                            {
                                iMaleMatchingSetNo = Convert.ToByte(RowsButton.Content);
                            }

                            ((FrmShow)ChartGrid.Children[i]).SetCurrentActiveSetNo = iMaleMatchingSetNo;

                            ((FrmShow)ChartGrid.Children[i]).CallAfterSetChange();
                        }

                    }
                }
            }

            FrmShow.OuterCall = false;

            UpdateActivePage();
        }

        /// <summary>
        /// Reapplies language and theme colors. Each FrmShow gets the display language and a
        /// language change flag of 1 before SetShowColor runs, and splitters get ThemeColor31. The
        /// tab strip and every tab get ThemeColor01 as background and ThemeColor05 as foreground,
        /// with a new brush for each element.
        /// </summary>
        private void ApplyColorScheme()
        {
            for (int i = 0; i < ChartGrid.Children.Count; i++)
            {
                if (ChartGrid.Children[i].GetType() == typeof(FrmShow))
                {
                    ((FrmShow)ChartGrid.Children[i]).DoCalculationFlag = false;
                    ((FrmShow)ChartGrid.Children[i]).LanguageCode = DisplayLanguageCode;
                    ((FrmShow)ChartGrid.Children[i]).SetLanguageChangeFlag = 1;

                    ((FrmShow)ChartGrid.Children[i]).SetShowColor();
                }
                if (ChartGrid.Children[i].GetType() == typeof(GridSplitter))
                {
                    ((GridSplitter)ChartGrid.Children[i]).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
                }
            }

            // Every item in TableTabs is cast to TabItem, so the strip must hold only tab items;
            // the cast throws otherwise.
            for (int i = 0; i < TableTabs.Items.Count; i++)
            {
                ((TabItem)TableTabs.Items[i]).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                ((TabItem)TableTabs.Items[i]).Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            }

            TableTabs.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            TableTabs.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
        }

        /// <summary>
        /// Creates one closeable tab for each TabData row with PackageType 14, each holding its own
        /// empty Grid. Each tab is inserted just before the tab named TabNew, so that tab stays
        /// last. When there are no rows, a single page tab is added through AddPageTab instead.
        /// </summary>
        private void LoadTemplateTabs()
        {
            string s1 = "";
            string s2 = "select * from TabData where PackageType=14";

            s1 = s2;

            DataTable dtTabData = new DataTable();

            dtTabData = DBModule.GetDataTable(s1, "LeoMaster", true);

            if (dtTabData.Rows.Count > 0)
            {
                for (int i = 0; i < dtTabData.Rows.Count; i++)
                {
                    // TabCounter keeps counting across calls, so names keep rising. With the
                    // counter at 0 and two rows, the tabs are Tab_1 and Tab_2, with grids Grd_1
                    // and Grd_2.
                    TabCounter += 1;
                    currentTab = new CloseableTabItem();
                    currentTab.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                    currentTab.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    currentTab.FontFamily = this.Fonts.TextFamily25;
                    currentTab.MouseUp += new MouseButtonEventHandler(this.OpenPageTab);
                    currentTab.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(this.RememberPressedTab);
                    currentTab.MouseLeftButtonUp += new MouseButtonEventHandler(this.ReorderTabOnRelease);
                    currentTab.Header = dtTabData.Rows[i]["TemplateName"].ToString();
                    currentTab.Name = "Tab_" + TabCounter;
                    // Tag 14 gives the tab the same package number the query selects.
                    currentTab.Tag = 14;

                    Grid gridTemplate = new Grid();
                    gridTemplate.Name = "Grd_" + TabCounter;
                    currentTab.Content = gridTemplate;

                    // A tab named TabNew must exist in TableTabs; if it is missing, the insert
                    // index is -1 and Insert throws.
                    TabItem tab = (TabItem) LogicalTreeHelper.FindLogicalNode(TableTabs, "TabNew");

                    TableTabs.Items.Insert(TableTabs.Items.IndexOf(tab), currentTab);

                    // Only the first new tab's grid becomes ChartGrid, the grid that LoadTemplate
                    // and LoadPageLayout fill.
                    if (i == 0)
                    {
                        this.ChartGrid = null;

                        this.ChartGrid = (Grid)LogicalTreeHelper.FindLogicalNode((DependencyObject)currentTab, gridTemplate.Name);
                    }
                    // Each new tab starts with state 0 in ChartStateTable, keyed by its counter
                    // value.
                    ChartStateTable.Add(TabCounter, 0);
                }

                // Selecting Tab_1 assumes the counter started at 0, so that name belongs to the
                // first tab created; if no tab has that name, currentTab is null and the next line
                // throws.
                currentTab = (CloseableTabItem) LogicalTreeHelper.FindLogicalNode(TableTabs, "Tab_1");

                currentTab.IsSelected = true;

                // acrc is held true only while the page combo box and text box are set and is
                // reset right after; LoadTemplate raises it the same way around LoadPageLayout.
                this.acrc = true;

                // The page name is the text after the first slash of the tab header, the form
                // LoadTemplate writes: a header of A/B gives B. A header without a slash makes
                // index 1 throw.
                researchControl.PageComboBox.SelectedItem = currentTab.Header.ToString().Split('/')[1];

                researchControl.PageTextBox.Text = currentTab.Header.ToString().Split('/')[1];

                this.acrc = false;

            }
            else
            {
                this.AddPageTab();
            }
        }

        /// <summary>
        /// Removes all children and all row and column definitions from ChartGrid, but only when it
        /// has at least one child; a grid with definitions and no children is left as it is.
        /// </summary>
        private void ClearPageGrid()
        {
            if (this.ChartGrid.Children.Count > 0)
            {
                this.ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                this.ChartGrid.ColumnDefinitions.Clear();
            }            
        }

        /// <summary>
        /// Rebuilds the selected template's charts from its UserTemplate rows, one FrmShow and two
        /// GridSplitters per row. Row and column definitions are indexed directly, so it expects
        /// LoadTemplate to have added RowCount rows and ColumnCount columns first. Any failure,
        /// including a template with no rows, is caught and shown in a message box.
        /// </summary>
        private void LoadPageLayout()
        {
            string s1 = "";
            try
            {
                // The template name has single quotes doubled so that a name such as O'Neil stays
                // inside the SQL string literal; the name is matched exactly.
                string s2 = "select * from UserTemplate where templatename = '" + researchControl.PageComboBox.SelectedItem.ToString().Replace("'", "''") + "' and package=" + this.packageNumber;
                s1 = s2;
                LayoutTable = new DataTable();
                LayoutTable = DBModule.GetDataTable(s1, "LeoMaster", true);

                // The page height excludes the tab strip and the height of PageHostGrid, so rows are
                // scaled only to the space left for charts.
                PageHeight = this.ActualHeight - GlobalState.MaxLineLength - PageHostGrid.ActualHeight;
                PageWidth = this.ActualWidth;

                // Screen height and width come from the first row only, so every row of a template
                // is taken to share the screen size it was saved at.
                this.acpl = Convert.ToDouble(LayoutTable.Rows[0]["screenheight"]);

                this.screenWidth = Convert.ToDouble(LayoutTable.Rows[0]["screenwidth"]);

                // The scales map saved sizes to the current window. A layout saved 1000 pixels
                // wide and shown 1500 wide gives columnScale 1.5, so a saved column width of 200
                // becomes 300.
                columnScale = PageWidth / screenWidth;
                rowScale = PageHeight / acpl;

                int iRow, iColumn, iRowSpan, iColumnSpan;

                string[] cStr = new string[4];

                int counter = 0;
                string Scroller = "";

                for (int i = 0; i < LayoutTable.Rows.Count; i++)
                {
                    iRow = Convert.ToInt32(LayoutTable.Rows[i]["row"]);
                    iColumn = Convert.ToInt32(LayoutTable.Rows[i]["column"]);
                    iRowSpan = Convert.ToInt32(LayoutTable.Rows[i]["rowspan"]);
                    iColumnSpan = Convert.ToInt32(LayoutTable.Rows[i]["columnspan"]);

                    // Pagedesign holds four comma-separated fields: a minimum header height, the
                    // splitter thickness, the default font size and a scroll code. All four must
                    // be present or indexing throws. Each row overwrites the shared splitter
                    // thickness and font size, so the last row's values are the ones kept.
                    cStr = LayoutTable.Rows[i]["Pagedesign"].ToString().Split(new char[] { ',' });
                    counter = Convert.ToInt32(cStr[0]);
                    splitterThickness = Convert.ToInt32(cStr[1]);
                    GlobalState.DefaultFontSize = Convert.ToInt32(cStr[2]);
                    Scroller = cStr[3].ToString();

                    FrmShow Show = new FrmShow();

                    Show.Native1Button.ContextMenu = null;
                    Show.CloseButton.ContextMenu = null;
                    Show.ListViewbox.MinHeight = (double)counter;
                    Show.HeaderGrid.RowDefinitions[0].MinHeight = (double)counter;
                    // Scroll codes map to SetScrollFlag values: D to 0, F to 1, V and VD to 2, and
                    // H, HD, B and BD to 3. Any other code leaves the chart's own default flag.
                    switch (Scroller)
                    {
                        case "D":
                            Show.SetScrollFlag = 0;
                            break;
                        case "F":
                            Show.SetScrollFlag = 1;
                            break;
                        case "V":
                            Show.SetScrollFlag = 2;
                            break;
                        case "VD":
                            Show.SetScrollFlag = 2;
                            break;
                        case "H":
                            Show.SetScrollFlag = 3;
                            break;
                        case "HD":
                            Show.SetScrollFlag = 3;
                            break;
                        case "B":
                            Show.SetScrollFlag = 3;
                            break;
                        case "BD":
                            Show.SetScrollFlag = 3;
                            break; 
                        default:
                            break; 
                    }

                    // Charts are named by the bottom-right cell they cover: starting at row 1 with
                    // rowspan 2 and at column 0 with columnspan 3 gives Chart_2_2. SwapCharts and
                    // BeginChartDrag find charts by these names.
                    Show.Name = "Chart_" + Convert.ToInt32(iRow + iRowSpan - 1).ToString() +                 
                        "_" + Convert.ToInt32(iColumn + iColumnSpan - 1).ToString();
                    Show.Margin = new Thickness(1, 1, 1, 1);

                    FrmShow.OuterCall = false;

                    Grid.SetRow(Show, iRow);
                    Grid.SetColumn(Show, iColumn);
                    Grid.SetRowSpan(Show, iRowSpan);
                    Grid.SetColumnSpan(Show, iColumnSpan);

                    // This splitter is a vertical bar on the right edge of the chart's last
                    // column, spanning its rows, so dragging it resizes columns; its col_ name
                    // uses the same bottom-right cell numbers.
                    GridSplitter hSplitter = new GridSplitter();
                    hSplitter.Name = "col_" + Convert.ToInt32(iRow + iRowSpan - 1).ToString() + "_" + Convert.ToInt32(iColumn + iColumnSpan - 1).ToString();
                    hSplitter.Width = splitterThickness;
                    hSplitter.HorizontalAlignment = HorizontalAlignment.Right;
                    hSplitter.VerticalAlignment = VerticalAlignment.Stretch;
                    hSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);

                    Grid.SetRow(hSplitter, iRow);
                    Grid.SetColumn(hSplitter, Convert.ToInt32(iColumn + iColumnSpan - 1));
                    Grid.SetRowSpan(hSplitter, iRowSpan);
                    this.ChartGrid.Children.Add(hSplitter);

                    // The second splitter lies along the bottom edge of the chart's last row and
                    // spans its columns, so dragging it resizes rows.
                    GridSplitter horizontal = new GridSplitter();
                    horizontal.Name = "row_" + Convert.ToInt32(iRow + iRowSpan - 1).ToString() + "_" + Convert.ToInt32(iColumn + iColumnSpan - 1).ToString();
                    horizontal.Height = splitterThickness;
                    horizontal.HorizontalAlignment = HorizontalAlignment.Stretch;
                    horizontal.VerticalAlignment = VerticalAlignment.Bottom;
                    horizontal.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);

                    Grid.SetRow(horizontal, Convert.ToInt32(iRow + iRowSpan - 1));
                    Grid.SetColumn(horizontal, iColumn);
                    Grid.SetColumnSpan(horizontal, iColumnSpan);
                    this.ChartGrid.Children.Add(horizontal);

                    // Only the chart's starting row and column get a fixed size, and the last row
                    // and column never do, so they keep the star size LoadTemplate gave them and
                    // take the space left. With RowCount 3, rows 0 and 1 can be fixed while row 2
                    // stretches.
                    if (Convert.ToInt32(LayoutTable.Rows[i]["row"]) < RowCount - 1)
                    {
                        this.ChartGrid.RowDefinitions[Convert.ToInt32(LayoutTable.Rows[i]["row"])].Height = new GridLength(Convert.ToDouble(LayoutTable.Rows[i]["rowheight"]) * rowScale);
                    }
                    if (Convert.ToInt32(LayoutTable.Rows[i]["column"]) < ColumnCount - 1)
                    {
                        this.ChartGrid.ColumnDefinitions[Convert.ToInt32(LayoutTable.Rows[i]["column"])].Width = new GridLength(Convert.ToDouble(LayoutTable.Rows[i]["columnwidth"]) * columnScale);
                    }
                    Show.optOnOff = optionOnOff;

                    // A packageno of 0 leaves the chart unconfigured; it still gets its cell,
                    // splitters and mouse handlers.
                    if (Convert.ToInt32(LayoutTable.Rows[i]["packageno"]) > 0)
                    {
                        FrmShow.OuterCall = true;
                        Show.gPackageType = Convert.ToByte(LayoutTable.Rows[i]["packageno"]);

                        Show.LanguageCode = DisplayLanguageCode;

                        // Only the first number of setno is used as the active set: a value of 3,5
                        // gives set 3.
                        Show.SetCurrentActiveSetNo = Convert.ToByte(LayoutTable.Rows[i]["setno"].ToString().Split(new char[] { ',' })[0]);

                        string[] aa = LayoutTable.Rows[i]["extraoptions"].ToString().Split(new char[] { ',' });

                        // Convert.ToByte throws on values outside 0 to 255, and the exception ends
                        // the whole load.
                        int a = Convert.ToByte(LayoutTable.Rows[i]["optmain"]);
                        int b = Convert.ToByte(LayoutTable.Rows[i]["optsub"]);
                        int c = Convert.ToByte(LayoutTable.Rows[i]["optsubsub"]);
                        // For package 14, a nonempty first extra option sets the planet option.
                        // When optmain is 4 and optsub is 1 to 4, a second extra option must also
                        // be present for the _M value.
                        if ((aa[0] != "") && (Show.gPackageType == 14))
                        {
                            Show.optsubsubsubPlanet = Convert.ToInt32(aa[0]);
                            if ((a == 4) && (b >= 1) && (b < 5))
                            {
                                Show.optsubsubsubPlanet_M = Convert.ToInt32(aa[1]);
                            }
                            
                        }

                        Show.SetTableON = this.tableOn;

                        Show.SetFontSize = GlobalState.DefaultFontSize;

                        if (Convert.ToInt32(LayoutTable.Rows[i]["packageno"]) == 14 && a == 11)
                        {

                            // dateChangeFlag is raised only while the research control's birth
                            // date is copied into the chart's date list.
                            Show.dateChangeFlag = true;
                            Show.sDateList.SelectedDate = researchControl.BirthDatePicker.SelectedDate;

                            Show.dateChangeFlag = false;

                        }
                        if (Convert.ToInt32(LayoutTable.Rows[i]["packageno"]) == 14)
                        {
                            // TemplateHeight is the scaled height of the spanned rows, taken as
                            // the starting row's height times the span, less 50: rowheight 200,
                            // rowspan 2 and rowScale 0.9 give 310.
                            Show.TemplateHeight = (Convert.ToDouble(LayoutTable.Rows[i]["rowheight"]) * Convert.ToDouble(LayoutTable.Rows[i]["rowspan"]) * rowScale) - 50;
                        }
                        // CallSetOptIndex runs last, after the language, set, extra options, font
                        // size and height are in place.
                        Show.CallSetOptIndex((byte)a, (byte)b, (byte)c);

                        FrmShow.OuterCall = false;
                    }

                    // This margin replaces the earlier 1-pixel margin and leaves room on the right
                    // and bottom for the cell's two splitters.
                    Show.Margin = new Thickness(0, 0, this.splitterThickness, this.splitterThickness);
                    Show.MouseLeftButtonDown += new MouseButtonEventHandler(this.BeginChartDrag);
                    Show.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(this.SwapCharts);
                    // The chart is added after its splitters; the press handler starts a drag and
                    // the release handler completes a swap.
                    this.ChartGrid.Children.Add(Show);
                }

                // isUpdating is raised while the toolbar labels are set from the values left by
                // the last layout row.
                isUpdating = true;

                FontSizeButton.Label = GlobalState.DefaultFontSize.ToString();
                DaySplitButton.Label = counter.ToString();
                this.MonthSplitButton.Label = splitterThickness.ToString();

                isUpdating = false;
                RefreshCharts2();
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);

            }

        }


        /// <summary>
        /// Completes a drag started by BeginChartDrag. When the release is over another chart, the
        /// two charts exchange row, column, both spans and their names, so each name again matches
        /// the bottom-right cell it covers. Releasing on the same chart counts as a click and only
        /// clears showWindow.
        /// </summary>
        private void SwapCharts(object sender, MouseButtonEventArgs e)
        {
            string Namex = null;
            FrmShow targetItem;
            try
            {
                Namex = ((FrmShow)sender).Name;
                // The released chart is looked up again by name in ChartGrid, so chart names must
                // be unique there.
                targetItem = (FrmShow)LogicalTreeHelper.FindLogicalNode(ChartGrid, Namex);

                // A release without a recorded drag start does nothing; showWindow is cleared after
                // every completed or cancelled swap.
                if (showWindow == null)
                {
                    return;
                }

                //  if start and drop position  are  equal, it's click
                if (targetItem.Name == showWindow.Name)
                {
                    showWindow = null;
                    return;
                }
                // The target's spans and cell are saved before it is moved, because the dragged
                // chart takes them afterwards.
                int draggedrowSpan = Grid.GetRowSpan(targetItem);
                int draggedcolSpan = Grid.GetColumnSpan(targetItem);

                int dropedrow = Grid.GetRow(targetItem);
                int dropedcol = Grid.GetColumn(targetItem);

                Grid.SetColumn(targetItem, Grid.GetColumn(showWindow));
                Grid.SetRow(targetItem, Grid.GetRow(showWindow));
                Grid.SetRowSpan(targetItem, Grid.GetRowSpan(showWindow));
                Grid.SetColumnSpan(targetItem, Grid.GetColumnSpan(showWindow));

                targetItem.Name = showWindow.Name;

                Grid.SetColumn(showWindow, dropedcol);
                Grid.SetRow(showWindow, dropedrow);
                Grid.SetRowSpan(showWindow, draggedrowSpan);
                Grid.SetColumnSpan(showWindow, draggedcolSpan);

                // Namex still holds the target's original name, which the dragged chart now takes.
                showWindow.Name = Namex;
                showWindow = null;
            }
            catch (Exception m3)
            {
                MessageBox.Show(m3.Message);
            }
        }

        /// <summary>
        /// Starts a chart drag. It records the pressed chart in showWindow for SwapCharts, makes
        /// that chart's set the global active set, and selects its column and row in the combo
        /// boxes. It also stores the press point, the chart's cell and spans, and the grid's row
        /// and column counts.
        /// </summary>
        private void BeginChartDrag(object sender, MouseButtonEventArgs e)
        {

            string Name1 = null;

            try
            {
                Name1 = ((FrmShow)sender).Name;

                DragOrigin = e.GetPosition(null);

                // The chart is found by name, so the first element in ChartGrid with that name
                // becomes showWindow.
                showWindow = (FrmShow)LogicalTreeHelper.FindLogicalNode(this.ChartGrid, Name1);

                int dropedrow = Grid.GetRow(showWindow);
                int dropedcol = Grid.GetColumn(showWindow);

                GlobalState.ActiveSetNo = showWindow.lActiveSetNo;

                // The chart's column and row numbers are used directly as combo box indexes.
                ColumnComboBox.SelectedIndex = dropedcol;

                RowComboBox.SelectedIndex = dropedrow;


                DragGrid = this.ChartGrid;

                dragLastPoint = e.GetPosition(null);

                DragRow = Grid.GetRow((FrmShow)sender);
                DragColumn = Grid.GetColumn((FrmShow)sender);

                DragColumnSpan = Grid.GetColumnSpan((FrmShow)sender);
                acpy = Grid.GetRowSpan((FrmShow)sender);

                acps = DragGrid.RowDefinitions.Count;
                acpt = DragGrid.ColumnDefinitions.Count;
            }
            catch (Exception m2)
            {
                MessageBox.Show(m2.Message);
            }


        }

        /// <summary>
        /// Redraws every FrmShow that has a package by calling CallShow, using the same OuterCall
        /// bracket and frame action reset as ApplyChartSettings, then updates the active page.
        /// </summary>
        private void RefreshCharts2()
        {
            GlobalState.SqlCache.FrameActionIndex = 0;

            FrmShow.OuterCall = true;

            for (int i = 0; i < this.ChartGrid.Children.Count; i++)
            {
                if ((this.ChartGrid.Children[i].GetType() == typeof(FrmShow)) && (((FrmShow)this.ChartGrid.Children[i]).gPackageType > 0))
                {
                    ((FrmShow)this.ChartGrid.Children[i]).CallShow();
                }
            }

            FrmShow.OuterCall = false;
            UpdateActivePage();
        }

        /// <summary>
        /// Applies the frame action to the selected tab's grid when FrameActionMode is 1, after
        /// saving the current FrameActionIndex as LastFrameActionIndex, then updates the page
        /// states. A tab must be selected, and its content must be a Grid or null; a null content
        /// skips the work.
        /// </summary>
        private void UpdateActivePage()
        {
            Grid g1 = (Grid)((TabItem)(TableTabs.SelectedItem)).Content;

            if (g1 != null)
            {
                if (GlobalState.SqlCache.FrameActionMode == 1)
                {
                    GlobalState.SqlCache.LastFrameActionIndex = GlobalState.SqlCache.FrameActionIndex;
                    ApplyFrameAction(g1);
                    UpdatePageStates();
                }
            }
        }

        /// <summary>
        /// Loads the template chosen in the page combo box. It sizes ChartGrid from the template's
        /// cells and lays out the charts through LoadPageLayout. When packageNumber is one of
        /// packageCodes, it renames the current tab to the first combo box text, a slash and the
        /// template name. The wait cursor is cleared after the try block, so it is cleared after an
        /// error too.
        /// </summary>
        private void LoadTemplate()
        {
            string s1 = "";
            DataTable dtMax;
            int maxRow, maxColumn;
            try
            {
                this.acrd = false;

                Mouse.OverrideCursor = Cursors.Wait;

                // Single quotes are doubled so the name stays inside the SQL literal in all three
                // queries.
                string templateName = researchControl.PageComboBox.SelectedItem.ToString().Replace("'", "''");

                s1 = "select max([row]),max([column]) from UserTemplate where templatename = '" + templateName + "' and package=" + this.packageNumber;
                dtMax = new DataTable();
                dtMax = DBModule.GetDataTable(s1, "LeoMaster", true);

                // A template with no rows yields null maxima, which the conversion rejects, and
                // the load ends in the message box.
                maxRow = Convert.ToInt32(dtMax.Rows[0][0]);
                maxColumn = Convert.ToInt32(dtMax.Rows[0][1]);

                s1 = "select max(rowspan) from UserTemplate where templatename = '" + templateName + "' and package=" + this.packageNumber + " and row=" + maxRow;
                // The row count is the last starting row plus the largest rowspan among cells
                // starting there: a last row of 2 with rowspan 1 gives 3 rows, indexes 0 to 2.
                // Columns are counted the same way.
                RowCount = maxRow + Convert.ToInt32(DBModule.GetExecuteScalar(s1, "LeoMaster", true));

                s1 = "select max(columnspan) from UserTemplate where templatename = '" + templateName + "' and package=" + this.packageNumber + " and [column]=" + maxColumn;
                ColumnCount = maxColumn + Convert.ToInt32(DBModule.GetExecuteScalar(s1, "LeoMaster", true));

                ClearPageGrid();

                // The new definitions have the default star size; LoadPageLayout then fixes all
                // but the last row and column.
                for (int i = 0; i < RowCount; i++)
                {
                    RowDefinition row = new RowDefinition();

                    ChartGrid.RowDefinitions.Add(row);
                }

                for (int j = 0; j < ColumnCount; j++)
                {
                    ColumnDefinition col = new ColumnDefinition();

                    ChartGrid.ColumnDefinitions.Add(col);
                }

                this.acrc = true;
                this.LoadPageLayout();
                this.acrc = false;

                ResourceManager rm = GlobalState.GetLanguageResourceManager("English");
                GlobalState.ExpandTemplateSegments(rm.GetString("DBPackageTypeNm"), ref rm);

                for (int k = 0; k < packageCodes.Length; k++)
                {
                    if (packageNumber == packageCodes[k])
                    {
                        // The header uses the slash form that LoadTemplateTabs splits to recover
                        // the page name.
                        currentTab.Header = researchControl.FirstComboBox.SelectedItem.ToString().Trim() + "/" + researchControl.PageComboBox.SelectedItem.ToString();
                        currentTab.Tag = packageNumber;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Sets up a default page of 3 rows and 5 columns of star-sized definitions on ChartGrid,
        /// then calls CreateChartGrid to fill it; errors are shown in a message box.
        /// </summary>
        private void BuildDefaultGrid()
        {
            try
            {
                this.ColumnCount = 5;
                this.RowCount = 3;

                for (int i = 0; i < RowCount; i++)
                {
                    RowDefinition row = new RowDefinition();

                    ChartGrid.RowDefinitions.Add(row);
                }

                for (int j = 0; j < ColumnCount; j++)
                {
                    ColumnDefinition col = new ColumnDefinition();

                    ChartGrid.ColumnDefinitions.Add(col);
                }

                CreateChartGrid();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


    }

}

/*
 * Rebuilds a saved chart page inside this window. LoadPageCharts reads the UserTemplate rows for
 * the selected template and current module. For each row it adds one FrmShow panel and two
 * GridSplitters to NormalLayoutGrd, with the stored sizes scaled to the window's current size.
 * OnChartMouseDown records which chart was pressed and where, and fills the drag fields other
 * handlers read. Three ribbon galleries of numbered buttons apply header height, splitter
 * thickness and font size to the page. LoadLayoutState loads language resources and fonts before
 * rebinding the combo boxes. The master-screen handlers keep at most one settings control in
 * contentGrid and reuse it when its type is already shown.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DallaRa;
using System.Data.SQLite;
using Microsoft.Windows.Controls.Ribbon;
using Horoscope;
using Microsoft.Win32;
// Page_Master is the page-size master Page_Setup (its LoadPageMasterColors and MastersChangeLanguage).
using Page_Master = Horoscope.Page_Setup;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Fixedpagelayout.xaml
    /// </summary>
    public sealed partial class Fixedpagelayout : Window
    {
        /// <summary>
        /// Each UserTemplate row describes one chart cell: grid position, spans, stored sizes, a
        /// Pagedesign option string and package-specific options. Rows are processed in table
        /// order, and each one adds a vertical splitter, a horizontal splitter and then the chart.
        /// Any failure (no selected template, no rows, a bad number, a short option list) ends the
        /// whole load at the catch below, leaving the charts added so far in the grid.
        /// </summary>
        private void LoadPageCharts()
        {
            try
            {
                // Single quotes in the template name are doubled so the name stays one SQL string
                // literal. currentModule is appended unquoted, so it must render as a number.
                string query = "select * from UserTemplate where templatename = '" + cbotemplates.SelectedItem.ToString().Replace("'", "''") + "' and package=" + currentModule;
                DataTable dt1 = new DataTable();
                dt1 = DBModule.GetDataTable(query, "LeoMaster", true);
                int r, c, rs, cs;
                int gsize = 0;
                // The usable page is the window minus the ribbon height and the
                // GlobalState.MaxLineLength amount. The full window width is used.
                PageHeight = this.ActualHeight - GlobalState.MaxLineLength - ribbon1.ActualHeight; ;
                PageWidth = this.ActualWidth;
                // The saved screen size is read from the first row only, so every row of a
                // template is scaled against that one size. An empty result throws here and is
                // reported by the catch.
                screenHeight = Convert.ToDouble(dt1.Rows[0]["screenheight"]);
                screenWidth = Convert.ToDouble(dt1.Rows[0]["screenwidth"]);
                // The scale factors map saved pixels to the current page. For example, PageHeight
                // 600 and a saved screenheight of 800 give rowScale 0.75, so a stored rowheight of
                // 200 becomes 150.
                rowScale = PageHeight / screenHeight;
                columnScale = PageWidth / screenWidth;
                for (int i = 0; i <= dt1.Rows.Count - 1; i++)
                {
                    r = Convert.ToInt32(dt1.Rows[i]["row"]);
                    c = Convert.ToInt32(dt1.Rows[i]["column"]);
                    rs = Convert.ToInt32(dt1.Rows[i]["rowspan"]);
                    cs = Convert.ToInt32(dt1.Rows[i]["columnspan"]);
                    // Pagedesign is split on commas into four entries: [0] header height, [1]
                    // splitter thickness, [2] default font size, [3] a display code. Fewer than
                    // four entries throws.
                    string[] options = dt1.Rows[i]["Pagedesign"].ToString().Split(',');

                    // gsize, gSplitter and GlobalState.DefaultFontSize are overwritten by every
                    // row. The ribbon labels set after the loop therefore show the last row's
                    // values.
                    gsize = Convert.ToInt32(options[0]);
                    gSplitter = Convert.ToInt32(options[1]);
                    GlobalState.DefaultFontSize = Convert.ToInt32(options[2]);
                    string gDisplay = options[3].ToString();
                    FrmShow g = new FrmShow();

                    // The header row and ListViewbox get gsize as a minimum height only.
                    // OnSizeButtonClick later fixes both the minimum and the maximum.
                    g.ListViewbox.MinHeight = gsize;
                    g.HeaderGrid.RowDefinitions[0].MinHeight = gsize;
                    // Display codes map to scroll flags: D→0, F→1, V and VD→2, H, HD, B and BD→3.
                    // Any other code leaves SetScrollFlag at whatever FrmShow starts with.
                    if (gDisplay == "D")
                    {
                        g.SetScrollFlag = 0;
                    }
                    else if (gDisplay == "F")
                    {
                        g.SetScrollFlag = 1;
                    }
                    else if (gDisplay == "V")
                    {
                        g.SetScrollFlag = 2;
                    }
                    else if (gDisplay == "VD")
                    {
                        g.SetScrollFlag = 2;
                    }
                    else if (gDisplay == "H")
                    {
                        g.SetScrollFlag = 3;
                    }
                    else if (gDisplay == "HD")
                    {
                        g.SetScrollFlag = 3;
                    }
                    else if (gDisplay == "B")
                    {
                        g.SetScrollFlag = 3;
                    }
                    else if (gDisplay == "BD")
                    {
                        g.SetScrollFlag = 3;
                    }
                    // The chart is named after the last cell it covers. For example, r=1, rs=2,
                    // c=0, cs=3 gives "Chart_2_2". The two splitters below use the same suffix
                    // with "col_" and "row_", and OnChartMouseDown finds charts by this name.
                    g.Name = "Chart_" + (r + rs - 1).ToString() + "_" + (c + cs - 1).ToString();
                    // OuterCall is a static flag shared by every FrmShow. It is lowered here,
                    // raised only while a package chart is configured below, and lowered again
                    // before the next row.
                    FrmShow.OuterCall = false;
                    Grid.SetRow(g, r);
                    Grid.SetColumn(g, c);
                    Grid.SetRowSpan(g, rs);
                    Grid.SetColumnSpan(g, cs);




                    //Here we Configures the GridSplitters
                    GridSplitter gc = new GridSplitter();
                    //Name the gridsplitter to column_rs_cs
                    gc.Name = "col_" + (r + rs - 1).ToString() + "_" + (c + cs - 1).ToString();
                    //Configures the properties of the gridsplitter
                    gc.MouseDoubleClick += new MouseButtonEventHandler(MergeSpanClick);
                    gc.ContextMenu = SplitterContextMenu;
                    // The vertical splitter is as wide as the Pagedesign thickness and sits on the
                    // right edge of the chart's last column, spanning all of its rows.
                    gc.Width = gSplitter;
                    gc.HorizontalAlignment = HorizontalAlignment.Right;
                    gc.VerticalAlignment = VerticalAlignment.Stretch;
                    gc.Background = new SolidColorBrush(GlobalState.ThemeColors.ForeColor);
                    Grid.SetRow(gc, r);
                    Grid.SetColumn(gc, Convert.ToInt32(c + cs - 1));
                    Grid.SetRowSpan(gc, rs);
                    //add the gridsplitter to the layout grid (which contains the parent grids to handle each chart)


                    NormalLayoutGrd.Children.Add(gc);
                    // The horizontal splitter is as tall as the same thickness and sits on the
                    // bottom edge of the chart's last row, spanning all of its columns.
                    GridSplitter gr = new GridSplitter();
                    //Name the gridsplitter to row_rs_cs
                    gr.Name = "row_" + (r + rs - 1).ToString() + "_" + (c + cs - 1).ToString();
                    gr.MouseDoubleClick += new MouseButtonEventHandler(MergeSpanClick);
                    gr.ContextMenu = SplitterContextMenu;
                    gr.Height = gSplitter;
                    gr.HorizontalAlignment = HorizontalAlignment.Stretch;
                    gr.VerticalAlignment = VerticalAlignment.Bottom;
                    gr.Background = new SolidColorBrush(GlobalState.ThemeColors.ForeColor);

                    Grid.SetRow(gr, Convert.ToInt32(r + rs - 1));
                    Grid.SetColumn(gr, c);
                    Grid.SetColumnSpan(gr, cs);
                    NormalLayoutGrd.Children.Add(gr);
                    // Only rows below TotalRow - 1 get an absolute height taken from the stored
                    // rowheight. The last row keeps its existing definition. RowDefinitions must
                    // already hold an entry for every row index used.
                    if (Convert.ToInt32(dt1.Rows[i]["row"]) < TotalRow - 1)
                    {
                        NormalLayoutGrd.RowDefinitions[Convert.ToInt32(dt1.Rows[i]["row"])].Height = new GridLength(Convert.ToDouble(dt1.Rows[i]["rowheight"]) * rowScale);
                    }
                    // Columns follow the same rule: every column but the last (TotalColumn - 1)
                    // gets the stored columnwidth times columnScale.
                    if (Convert.ToInt32(dt1.Rows[i]["column"]) < TotalColumn - 1)
                    {
                        NormalLayoutGrd.ColumnDefinitions[Convert.ToInt32(dt1.Rows[i]["column"])].Width = new GridLength(Convert.ToDouble(dt1.Rows[i]["columnwidth"]) * columnScale);
                    }

                    g.optOnOff = showparam;
                    // The chart size is the row's own stored cell size times its span times the
                    // scale. For example, a rowheight of 200, a rowspan of 2 and a rowScale of
                    // 0.75 give 300. The real heights of the spanned rows are not summed.
                    g.SetChartHeight = Convert.ToDouble(dt1.Rows[i]["rowheight"]) * rs * rowScale;
                    g.SetChartWidth = Convert.ToDouble(dt1.Rows[i]["columnwidth"]) * cs * columnScale;
                    // A packageno of 0 leaves the panel unconfigured: it still gets size, margin,
                    // handlers and a place in the grid. Any positive packageno goes through the
                    // option setup below, which ends with CallSetOptIndex.
                    if (Convert.ToInt32(dt1.Rows[i]["packageno"]) > 0)
                    {
                        FrmShow.OuterCall = true;
                        g.gPackageType = Convert.ToByte(dt1.Rows[i]["packageno"]);
                        g.LanguageCode = langindex;
                        // extraoptions is a comma list whose meaning depends on the package and on
                        // optmain/optsub. Each package branch below checks a minimum length before
                        // indexing into it.
                        string[] s1 = dt1.Rows[i]["extraoptions"].ToString().Split(',');
                        byte om = Convert.ToByte(dt1.Rows[i]["optmain"]);
                        byte os = Convert.ToByte(dt1.Rows[i]["optsub"]);
                        byte oss = Convert.ToByte(dt1.Rows[i]["optsubsub"]);
                        // The active set is the first entry of the comma-separated setno. If it is
                        // larger than the number of loaded SetCharts, it falls back to the number
                        // shown on btnmale.
                        g.SetCurrentActiveSetNo = Convert.ToByte((dt1.Rows[i]["setno"].ToString().Split(','))[0]);
                        if (Convert.ToByte(g.SetCurrentActiveSetNo) > GlobalState.SetCharts.Count)
                            g.SetCurrentActiveSetNo = Convert.ToByte(btnmale.Content);
                        // For package 2 the setno list fills btnmale and, when a second entry
                        // exists, btnfemale. An entry above the SetCharts count becomes 2 if even
                        // and 1 if odd. For example, with 3 sets a stored 5 becomes 1 and a stored
                        // 4 becomes 2.
                        if (Convert.ToInt32(dt1.Rows[i]["packageno"]) == 2)
                        {
                            g.SetCurrentActiveSetNo = Convert.ToByte(g.SetCurrentActiveSetNo);
                            btnmale.Content = (dt1.Rows[i]["setno"].ToString().Split(','))[0].ToString();
                            if (Convert.ToInt32(btnmale.Content) > GlobalState.SetCharts.Count)
                            {
                                if (Convert.ToInt32(btnmale.Content) % 2 == 0)
                                    btnmale.Content = 2;
                                else if (Convert.ToInt32(btnmale.Content) % 2 != 0)
                                    btnmale.Content = 1;

                            }

                            if ((dt1.Rows[i]["setno"].ToString().Split(',')).Length > 1)
                            {
                                btnfemale.Content = (dt1.Rows[i]["setno"].ToString().Split(','))[1].ToString();
                                if (Convert.ToInt32(btnfemale.Content) > GlobalState.SetCharts.Count)
                                {
                                    if (Convert.ToInt32(btnfemale.Content) % 2 == 0)
                                        btnfemale.Content = 2;
                                    else if (Convert.ToInt32(btnfemale.Content) % 2 != 0)
                                        btnfemale.Content = 1;
                                }
                            }
                            // Both button values are pushed to the chart after clamping. An active
                            // set of 1 is then replaced by the male set number.
                            g.SetMaleSetNo = Convert.ToByte(btnmale.Content);
                            g.SetFemaleSetNo = Convert.ToByte(btnfemale.Content);
                            if (Convert.ToByte(g.SetCurrentActiveSetNo) == 1)
                                g.SetCurrentActiveSetNo = Convert.ToByte(btnmale.Content);
                        }
                        // ChartType is always one more than the global chart style, stored as a
                        // byte.
                        g.ChartType = (byte)(GlobalFunction.OptChartStyle + 1);
                        g.ChartStyle = GlobalFunction.OptChartStyle;
                        // For package 12, optmain 0, or optmain 8 with optsub 5 to 7, reads a
                        // chart number from extraoptions. Optmain 0 may also read a graph mode
                        // (only when optsub < 2) and a chart index (for optsub < 4 or 25, 26, 28,
                        // 29). Otherwise both are reset to 0. Optmain 1 reads four dasha-related
                        // values.
                        if (Convert.ToInt32(dt1.Rows[i]["packageno"]) == 12)
                        {
                            if (s1.Length > 1)
                            {
                                if (om == 0 || (om == 8 && (os > 4 && os < 8)))
                                {
                                    g.lChartNo = Convert.ToByte(s1[0]);
                                    // This branch reads s1[3] after checking only s1.Length > 2.
                                    if (om == 0 && s1.Length > 2)
                                    {

                                        if (os < 2)
                                        { g.SetGraphMode(Convert.ToInt32(s1[2])); }
                                        else { g.SetGraphMode(0); }

                                        if (os < 4 || os == 25 || os == 26 || os == 28 || os == 29)
                                        { g.SetChartIndex(Convert.ToInt32(s1[3])); }
                                        else { g.SetChartIndex(0); }
                                    }
                                }
                                else if (om == 1)
                                {
                                    g.DashaLevel = Convert.ToByte(s1[0]);
                                    g.optSub = Convert.ToByte(s1[1]);
                                    g.NextSet = Convert.ToSByte(s1[2]);
                                    g.settingType = Convert.ToInt16(s1[3]);
                                }
                            }
                        }
                        else if (Convert.ToInt32(dt1.Rows[i]["packageno"]) == 1)
                        {
                            if (s1.Length > 0)
                            {
                                // Package 1 uses optmain/optsub to choose a chart number (8 with
                                // sub 5–7, or 9 with sub > 4), a graph flag and index (6),
                                // ashtakavarga settings (7), or graph category settings (14).
                                if ((om == 8 && (os > 4 && os < 8)) || (om == 9 && os > 4))
                                {
                                    g.lChartNo = Convert.ToByte(s1[0]);
                                }
                                else if (om == 6)
                                {
                                    // An empty first option skips the graph settings, leaving the
                                    // chart's defaults.
                                    if (s1[0] != "")
                                    {
                                        g.SetGraphDisplayFlag = Convert.ToInt32(s1[0]);
                                        g.GraphIndex = Convert.ToInt32(s1[1]);
                                    }
                                }
                                else if (om == 7)
                                {
                                    // In option 7 the first entry turns the chart flag and table
                                    // counter on together (1) or off together (anything else). The
                                    // second entry sets OptAshtakVarga, the third the paddhati
                                    // type, and an optional fourth the graph display flag.
                                    if (Convert.ToInt32(s1[0]) == 1)
                                    { g.gAstakvargaChartFlag = true; g.TableChartGraphCounter = 1; }
                                    else
                                    { g.gAstakvargaChartFlag = false; g.TableChartGraphCounter = 0; }

                                    if (Convert.ToInt32(s1[1]) == 1)
                                        g.LocalActiveSet.OptAshtakVarga = true;
                                    else
                                        g.LocalActiveSet.OptAshtakVarga = false;

                                    g.LocalActiveSet.OptAstPaddhatiType = Convert.ToByte(s1[2]);
                                    if (s1.Length > 3)
                                    {
                                        g.SetGraphDisplayFlag = Convert.ToInt32(s1[3]);
                                    }

                                }
                                else if (om == 14)
                                {
                                    g.lGraphCategory = Convert.ToInt32(s1[0]);
                                    g.lAstroGraphType = Convert.ToInt32(s1[1]);
                                    g.LineBarGraphType = Convert.ToByte(s1[2]);
                                    // Graph option 14 always starts from today's date, set field
                                    // by field, whatever birth date the chart held.
                                    g.BirthDate.Day = DateTime.Now.Day;
                                    g.BirthDate.Month = DateTime.Now.Month;
                                    g.BirthDate.Year = DateTime.Now.Year;
                                }
                            }
                        }
                        else if (Convert.ToInt32(dt1.Rows[i]["packageno"]) == 2)
                        {
                            if (s1.Length > 0)
                            {
                                if (s1[0].Length > 0)
                                {
                                    // Package 2 reads a graph display flag only for optmain 4 with
                                    // optsub 0, and only when the first entry is non-empty.
                                    if (om == 4 && os == 0)
                                    {
                                        g.SetGraphDisplayFlag = Convert.ToInt32(s1[0]);
                                    }
                                }
                            }

                        }
                        else if (Convert.ToInt32(dt1.Rows[i]["packageno"]) == 3)
                        {
                            if (s1.Length > 1)
                            {
                                // Packages 3, 4, 6 and 5 share one pattern. One optmain/optsub
                                // case reads four dasha values (level, sub option, next-set as a
                                // signed byte, setting type) from entries 0–3. Another case reads
                                // only a chart number from entry 0.
                                if (om == 6)
                                {
                                    g.DashaLevel = Convert.ToByte(s1[0]);
                                    g.optSub = Convert.ToByte(s1[1]);
                                    g.NextSet = Convert.ToSByte(s1[2]);
                                    g.settingType = Convert.ToInt16(s1[3]);
                                }
                                else if (om == 0)
                                {
                                    g.lChartNo = Convert.ToByte(s1[0]);
                                }
                            }
                        }
                        else if (Convert.ToInt32(dt1.Rows[i]["packageno"]) == 4)
                        {
                            if (s1.Length > 1)
                            {
                                if (om == 4)
                                {
                                    g.DashaLevel = Convert.ToByte(s1[0]);
                                    g.optSub = Convert.ToByte(s1[1]);
                                    g.NextSet = Convert.ToSByte(s1[2]);
                                    g.settingType = Convert.ToInt16(s1[3]);

                                }
                                else if (om == 3)
                                {
                                    g.lChartNo = Convert.ToByte(s1[0]);
                                }
                            }
                        }
                        else if (Convert.ToInt32(dt1.Rows[i]["packageno"]) == 6)
                        {
                            if (s1.Length > 1)
                            {
                                if (om == 11)
                                {
                                    g.DashaLevel = Convert.ToByte(s1[0]);
                                    g.optSub = Convert.ToByte(s1[1]);
                                    g.NextSet = Convert.ToSByte(s1[2]);
                                    g.settingType = Convert.ToInt16(s1[3]);

                                }
                                else if (om > 4 && om < 9)
                                {
                                    g.lChartNo = Convert.ToByte(s1[0]);
                                }
                            }
                        }
                        else if (Convert.ToInt32(dt1.Rows[i]["packageno"]) == 5)
                        {
                            if (s1.Length > 1)
                            {
                                if ((om == 0 && os == 11) || (om == 3 && os == 5))
                                {
                                    g.DashaLevel = Convert.ToByte(s1[0]);
                                    g.optSub = Convert.ToByte(s1[1]);
                                    g.NextSet = Convert.ToSByte(s1[2]);
                                    g.settingType = Convert.ToInt16(s1[3]);

                                }
                                else if ((om == 0 && os < 4) || (om == 3 && (os == 3 || os == 4 || os == 7)))
                                {
                                    g.lChartNo = Convert.ToByte(s1[0]);
                                }
                            }
                        }
                        else if (Convert.ToInt32(dt1.Rows[i]["packageno"]) == 8)
                        {
                            if (s1.Length > 1)
                            {
                                // Package 8 with optmain 7 keeps the first entry as a raw string
                                // and the second as the sub-sub option.
                                if (om == 7)
                                {
                                    g.PanchangFestivalStr = s1[0];
                                    g.optSubSub = Convert.ToByte(s1[1]);
                                }
                            }
                        }
                        else if (Convert.ToInt32(dt1.Rows[i]["packageno"]) == 11)
                        {
                            // Package 11 always hides the cancel and print displays. It sets a
                            // detail index only when the first entry is non-empty.
                            g.SetDisplayCancelFlag = false;
                            g.SetDisplayPrintFlag = false;
                            if (s1.Length > 0)
                            {
                                if (s1[0] != "")
                                {
                                    g.SetDetailIndex = Convert.ToInt32(s1[0]);
                                }
                            }
                        }
                        else if (Convert.ToInt32(dt1.Rows[i]["packageno"]) == 13)
                        {
                            if (s1.Length > 1)
                            {
                                // Package 13 reads a chart number for optmain 0 with optsub 1 or
                                // 2, for any optmain 2, or for optmain 3 with optsub 1.
                                if ((om == 0 && os > 0 && os < 3) || (om == 2 || (om == 3 && os == 1)))
                                {
                                    g.lChartNo = Convert.ToByte(s1[0]);
                                }

                            }
                        }
                        else if (Convert.ToInt32(dt1.Rows[i]["packageno"]) == 14)
                        {
                            if (s1.Length > 0)
                            {
                                if (s1[0] != "")
                                {
                                    // Package 14 reads a planet number for optmain 18 or 19, or
                                    // for optmain 14 with optsub 0 or 16.
                                    if ((om == 18 || om == 19 || (om == 14 && (os == 0 || os == 16))))
                                    {
                                        g.optsubsubsubPlanet = Convert.ToInt32(s1[0]);
                                    }
                                }
                            }
                        }
                        g.SetTableON = tableOn;
                        g.SetFontSize = GlobalState.DefaultFontSize;
                        // CallSetOptIndex runs after every package property above has been set,
                        // and while OuterCall is still true. OuterCall is lowered right after.
                        g.CallSetOptIndex(om, os, oss);
                        FrmShow.OuterCall = false;
                    }
                    // The right and bottom margins equal the splitter thickness, so the chart
                    // leaves uncovered the strips where this cell's splitters sit.
                    g.Margin = new Thickness(0, 0, gSplitter, gSplitter);
                    g.MouseLeftButtonDown += new MouseButtonEventHandler(OnChartMouseDown);
                    g.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(SwapChartWithSelected);
                    // The chart is added after its two splitters, so it comes later in Children
                    // than they do.
                    NormalLayoutGrd.Children.Add(g);
                 }
                // isUpdating is held true while the ribbon labels are set from the last row's
                // values, marking these changes as programmatic for any handler that checks the
                // flag.
                isUpdating = true;
                FontSizeButton.Label = GlobalState.DefaultFontSize.ToString();
                DaySplitButton.Label = gsize.ToString();
                MonthSplitButton.Label = gSplitter.ToString();
                isUpdating = false;


                // The index lists are refreshed and the charts shown only after every row's chart
                // is in the grid.
                RefreshIndexItems();
                ShowCharts();
            }
            catch (Exception tt)
            {
                MessageBox.Show(tt.Message);
            }
        }
        /// <summary>
        /// Pressing a chart makes it CurrentChart, points the global active set at its set, and
        /// moves the column and row combo boxes to its grid position. It also stores the press
        /// point and the chart's row, column and spans, with the grid's row and column counts, for
        /// later drag and swap handling.
        /// </summary>
        private void OnChartMouseDown(object sender, MouseButtonEventArgs e)
        {
            string stname = "";
            try
            {
                string stName = ((FrmShow)sender).Name;
                stname = stName;

                //Clicked Point of the Current Chart
                DragOrigin = e.GetPosition(null);
                //Finding
                CurrentChart = (FrmShow)LogicalTreeHelper.FindLogicalNode(NormalLayoutGrd, stname);

                int rowIndex = Grid.GetRow(CurrentChart);
                int columnIndex = Grid.GetColumn(CurrentChart);
                GlobalState.ActiveSetNo = CurrentChart.lActiveSetNo;
                ColumnComboBox.SelectedIndex = columnIndex;
                cboRows.SelectedIndex = rowIndex;

                DragGrid = NormalLayoutGrd;
                CurrentChartGridClickPoint = e.GetPosition(null);
                DragRow = Grid.GetRow((FrmShow)sender);
                DragColumn = Grid.GetColumn((FrmShow)sender);
                DragColumnSpan = Grid.GetColumnSpan((FrmShow)sender);
                CurChartCurRowSpan = Grid.GetRowSpan((FrmShow)sender);

                totRowCount = DragGrid.RowDefinitions.Count;
                totColCount = DragGrid.ColumnDefinitions.Count;
            }
            catch (Exception tt)
            {
                MessageBox.Show(tt.Message);
            }
        }

        /// <summary>
        /// Each ItemsSource is set to null before RowsIndex so the controls rebind even when the
        /// same collection instance is assigned again. SyncPackageSelection runs after isUpdating
        /// is lowered.
        /// </summary>
        private void RefreshItemSources()
        {
            isUpdating = true;
            IndexComboBox.ItemsSource = null;
            IndexComboBox.ItemsSource = RowsIndex;
            StyleFilterCombo.ItemsSource = null;
            StyleFilterCombo.ItemsSource = RowsIndex;
            isUpdating = false;
            SyncPackageSelection();
        }
        /// <summary>
        /// All five option combo boxes are rebound to PackageIndex. The option and language boxes
        /// go to the first item, and the other three go to the position of LanguageCode. For
        /// example, installed codes {0, 11, 3} with LanguageCode 3 select index 2.
        /// </summary>
        private void RebindOptionLists()
        {
            
            isUpdating = true;
            OptionComboBox.ItemsSource = null;
            OptionComboBox.ItemsSource = PackageIndex;
            OptionComboBox.SelectedIndex = 0;
            LanguageComboBox.ItemsSource = null;
            LanguageComboBox.ItemsSource = PackageIndex;
            LanguageComboBox.SelectedIndex = 0;
            cboBGColor.ItemsSource = null;
            cboBGColor.ItemsSource = PackageIndex;
            layoutComboBox.ItemsSource = null;
            layoutComboBox.ItemsSource = PackageIndex;
            cbocolour.ItemsSource = null;
            cbocolour.ItemsSource = PackageIndex;
            int selectindex = 0;
            // The selected index is the position of LanguageCode in InstalledLanguageCodes. If the
            // code is not found, the index stays 0.
            for (int i = 0; i < GlobalState.InstalledLanguageCodes.Length; i++)
            {
                if (GlobalState.InstalledLanguageCodes[i] == LanguageCode)
                { selectindex = i; break; }

            }
            cboBGColor.SelectedIndex = selectindex;
            layoutComboBox.SelectedIndex = selectindex;
            cbocolour.SelectedIndex = selectindex;
            isUpdating = false;
        }
        /// <summary>
        /// Fills the header-size gallery with one button per size from 10 to 49 (40 buttons). It
        /// clears the gallery first, so refilling never duplicates items.
        /// </summary>
        private void FillSizeGallery()
        {
            sizeRed.Items.Clear();
            for (int i = 10; i < 50; i++)
            {
                RibbonGalleryItem newItem = new RibbonGalleryItem();
                RibbonButton snewitems = new RibbonButton();
                snewitems.Click += new RoutedEventHandler(OnSizeButtonClick);
                snewitems.Cursor = Cursors.Hand;
                snewitems.Label = System.Convert.ToString(i);
                newItem.Content = snewitems;
                sizeRed.Items.Add(newItem);
            }
        }
        /// <summary>
        /// The chosen size becomes both the minimum and maximum height of each chart's header row
        /// and ListViewbox, fixing them exactly. Only children whose type is exactly FrmShow are
        /// changed.
        /// </summary>
        private void OnSizeButtonClick(object sender, RoutedEventArgs e)
        {
            RibbonButton b = (RibbonButton)sender;
            DaySplitButton.Label = b.Label;
            string lb = b.Label;
            for (int i = 0; i < NormalLayoutGrd.Children.Count; i++)
            {
                if (NormalLayoutGrd.Children[i].GetType() == typeof(FrmShow))
                {
                    ((FrmShow)NormalLayoutGrd.Children[i]).HeaderGrid.RowDefinitions[0].MaxHeight = Convert.ToDouble(lb);
                    ((FrmShow)NormalLayoutGrd.Children[i]).HeaderGrid.RowDefinitions[0].MinHeight = Convert.ToDouble(lb);
                    ((FrmShow)NormalLayoutGrd.Children[i]).ListViewbox.MaxHeight = Convert.ToDouble(lb);
                    ((FrmShow)NormalLayoutGrd.Children[i]).ListViewbox.MinHeight = Convert.ToDouble(lb);
                }
            }
           
        }

        /// <summary>
        /// Offers splitter thicknesses 1 to 10, clearing the gallery first.
        /// </summary>
        private void FillCountGallery()
        {
            sizecgap.Items.Clear();
            for (int i = 1; i <= 10; i++)
            {
                RibbonGalleryItem newItem = new RibbonGalleryItem();
                RibbonButton snewitems = new RibbonButton();
                snewitems.Click += new RoutedEventHandler(OnCountButtonClick);
                snewitems.Cursor = Cursors.Hand;
                snewitems.Label = System.Convert.ToString(i);
                newItem.Content = snewitems;
                sizecgap.Items.Add(newItem);
            }
        }
        /// <summary>
        /// Fills the thickness gallery on first use only. Once it has items, later presses leave it
        /// alone.
        /// </summary>
        private void EnsureCountGallery(object sender, MouseButtonEventArgs e)
        {
            if (sizecgap.Items.Count == 0)
            {
                FillCountGallery();
            }
        }
        /// <summary>
        /// The label's number becomes the splitter thickness. ApplySplitterThickness does the
        /// actual resizing.
        /// </summary>
        private void OnCountButtonClick(object sender, RoutedEventArgs e)
        {
            RibbonButton b = (RibbonButton)sender;
            MonthSplitButton.Label = b.Label;
            string lb = b.Label;
            ApplySplitterThickness(Convert.ToInt32(lb));
        }


        /// <summary>
        /// Adds font-size buttons 8 to 30 (23 buttons) to sizecgap2. Each one is routed to
        /// OnPageButtonClick.
        /// </summary>
        private void FillPageGallery()
        {
            for (int i = 8; i <= 30; i++)
            {
                RibbonGalleryItem newItem = new RibbonGalleryItem();
                RibbonButton snewitems = new RibbonButton();

                snewitems.Click += new RoutedEventHandler(OnPageButtonClick);
                snewitems.Cursor = Cursors.Hand;
                snewitems.Label = System.Convert.ToString(i);
                newItem.Content = snewitems;
                sizecgap2.Items.Add(newItem);
            }
        }
        /// <summary>
        /// The label's number is shown on FontSizeButton and passed to ApplyFontSize.
        /// </summary>
        private void OnPageButtonClick(object sender, RoutedEventArgs e)
        {
            RibbonButton b = (RibbonButton)sender;
            FontSizeButton.Label = b.Label;
            string lb = b.Label;
             
            ApplyFontSize(Convert.ToInt32(lb));
        }

        /// <summary>
        /// The language resources and font scheme are loaded before any strings or bindings,
        /// because both of the calls at the end read them.
        /// </summary>
        public void LoadLayoutState()
        {
            resourceManager = GlobalState.SetLanguageByIndex(LanguageCode);
            Fonts = GlobalState.BuildControlFontScheme();
            cbopackage.Label = GlobalState.FontSchemeName;
            // For language codes 0 and 11 all three sizes equal TextSize15. Every other language
            // gets a heading 4 points smaller; for example, 15 gives a heading of 11.
            if (LanguageCode == 0 || LanguageCode == 11)
            {
                BodyFontSize = (int)Fonts.TextSize15;
                HeadingFontSize = (int)Fonts.TextSize15;
                DefaultFontSize = (int)Fonts.TextSize15;
            }
            else
            {
                BodyFontSize = (int)Fonts.TextSize15;
                HeadingFontSize = (int)Fonts.TextSize15 - 4;
                DefaultFontSize = (int)Fonts.TextSize15;
            }
            LoadLanguageStrings();
            RefreshAllBindings();
        }

        /// <summary>
        /// Runs in a fixed order: item sources, option lists, saved option state, then language
        /// fonts.
        /// </summary>
        private void RefreshAllBindings()
        {
            RefreshItemSources();
            RebindOptionLists();
            LoadOptionsState();
            ApplyLanguageFonts();
        }
        #region Call MasterScreen

        #region Ganesh Settings
        /// <summary>
        /// contentGrid holds one settings screen at a time. If the first child is already this
        /// type, the call returns and keeps its state. Otherwise the grid is cleared and a new
        /// screen is created with the current LanguageCode.
        /// </summary>
        private void ShowGaneshMaster(object sender, RoutedEventArgs e)
        {
            Ganesh_Master gm;
            if (contentGrid.Children.Count > 0)
            {
                if (contentGrid.Children[0].GetType() == typeof(Ganesh_Master))
                {
                    //No need to recreate the Ganesh_Master Control.
                    return;
                }
            }
            contentGrid.Children.Clear();
            gm = new Ganesh_Master() { LanguageCode = LanguageCode };
            contentGrid.Children.Add(gm);
        }
        #endregion Ganesh Settings

        #region Colour Master
        /// <summary>
        /// The colour screen follows the same rule: it is reused when already shown, and otherwise
        /// replaces whatever screen contentGrid held.
        /// </summary>
        private void ShowColourMaster(object sender, RoutedEventArgs e)
        {
            Colour_Master cmImage;
            if (contentGrid.Children.Count > 0)
            {
                if (contentGrid.Children[0].GetType() == typeof(Colour_Master))
                {
                    return;
                }
            }
            contentGrid.Children.Clear();
            cmImage = new Colour_Master() { LanguageCode = LanguageCode };
            contentGrid.Children.Add(cmImage);
        }
        #endregion

        #region Font Master
        /// <summary>
        /// The font screen is created fresh with the current LanguageCode only when another screen,
        /// or none, is showing.
        /// </summary>
        private void ShowFontMaster(object sender, RoutedEventArgs e)
        {
            Font_Master fontMap;
            if (contentGrid.Children.Count > 0)
            {
                if (contentGrid.Children[0].GetType() == typeof(Font_Master))
                {
                    return;
                }
            }
            contentGrid.Children.Clear();
            fontMap = new Font_Master() { LanguageCode = LanguageCode }; ;
            contentGrid.Children.Add(fontMap);
        }
        #endregion

        private void OnPlaceholderOneClick(object sender, RoutedEventArgs e)
        {

        }

        private void OnPlaceholderTwoClick(object sender, RoutedEventArgs e)
        {

        }

        #region Page Size Display
        /// <summary>
        /// The page-size screen is reused when it is already the first child, and otherwise
        /// replaces the previous screen.
        /// </summary>
        private void ShowPageMaster(object sender, RoutedEventArgs e)
        {
            Page_Master pgmap;
            if (contentGrid.Children.Count > 0)
            {
                if (contentGrid.Children[0].GetType() == typeof(Page_Master))
                {
                    return;
                }
            }
            contentGrid.Children.Clear();
            pgmap = new Page_Master() { LanguageCode = LanguageCode }; ;
            contentGrid.Children.Add(pgmap);
        }
        #endregion

        #endregion

        


    }
}

/*
 * Builds the layout page's grid of chart panels, lets the user merge neighbouring cells by
 * double-clicking a splitter, and saves the layout as a named template in two databases.
 * CreateChartGrid gives every cell a FrmShow panel plus a right-edge and a bottom-edge
 * GridSplitter whose names carry the cell's row and column, and MergeSplitterCells depends on that
 * naming to find, remove and rename the children it changes. A merge renames the surviving panel
 * and splitters to the suffix of the cell it absorbed, so a later double-click on the new edge
 * splitter carries on from there. SaveTemplate2 reads each panel's grid position, spans and
 * settings into templateSaveTable, deletes the old template rows in LeoMaster, then inserts one
 * row per panel into LeoMaster and a matching row into LeoUser, with EscapeSql guarding the quoted
 * text values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Fixedpagelayout.xaml
    /// </summary>
    public sealed partial class Fixedpagelayout : Window
    {
        /// <summary>
        /// Fills ChartGrid with RowCount by ColumnCount cells, adding three children per cell: a
        /// chart panel, a vertical splitter on its right edge and a horizontal splitter on its
        /// bottom edge. For a 2 by 3 grid that is 6 panels and 12 splitters, 18 children in all.
        /// Nothing is removed first, so calling it again on a filled grid adds a second set beside
        /// the first.
        /// </summary>
        private void CreateChartGrid()
        {
            try
            {
                // i is the grid row and j the grid column; both go into the names below, so name
                // "x_1_2" always means row 1, column 2 at creation.
                int i = 0, j = 0;
                for (i = 0; i <= RowCount - 1; i++)
                {
                    //create grid roe 
                    for (j = 0; j <= ColumnCount - 1; j++)
                    {
                        // Each panel starts with the page's display language and set number 1;
                        // SaveTemplate2 later reads the panel's own active set number back out.
                        FrmShow chartctrl = new FrmShow();
                        chartctrl.SetLanguageCode = DisplayLanguageCode;
                        chartctrl.SetCurrentActiveSetNo = 1;

                        // The "Chart_row_col" name is how MergeSplitterCells finds the panel that
                        // belongs to a splitter, so this format must stay in step with the "col_"
                        // and "row_" splitter names below.
                        chartctrl.Name = "Chart_" + i.ToString() + "_" + j.ToString();
                        // The 1-unit margin keeps the panel clear of the splitters that share its
                        // cell.
                        chartctrl.Margin = new Thickness(1, 1, 1, 1);
                        Grid.SetRow(chartctrl, i);
                        Grid.SetColumn(chartctrl, j);
                        // A left press on a panel starts a drag through BeginChartDrag, so panels
                        // can be moved between cells.
                        chartctrl.MouseLeftButtonDown += new MouseButtonEventHandler(BeginChartDrag);
                        ChartGrid.Children.Add(chartctrl);
                        //create splitter 
                        GridSplitter gsplt_c = new GridSplitter();
                        // Named "col_row_col" because it divides this column from the next;
                        // MergeSplitterCells reads the prefix to decide a column merge.
                        gsplt_c.Name = "col_" + i.ToString() + "_" + j.ToString();
                        // Double-clicking either splitter asks to merge this cell with its
                        // neighbour across that splitter.
                        gsplt_c.MouseDoubleClick += new MouseButtonEventHandler(MergeSplitterCells);
                        // Both splitters take their thickness from splitterThickness, which is also saved in
                        // the page design string, so a reloaded template keeps the same divider
                        // size.
                        gsplt_c.Width = (double)splitterThickness;
                        // Right alignment with vertical stretch places the splitter on the cell's
                        // right border so dragging it resizes the column widths.
                        gsplt_c.HorizontalAlignment = HorizontalAlignment.Right;
                        gsplt_c.VerticalAlignment = VerticalAlignment.Stretch;
                        // Both splitters share the theme background colour so the dividers match
                        // the rest of the page.
                        gsplt_c.Background = new SolidColorBrush(GlobalState.ThemeColors.BackColor_0_222_222);
                        Grid.SetRow(gsplt_c, i);
                        Grid.SetColumn(gsplt_c, j);
                        ChartGrid.Children.Add(gsplt_c);

                        // The bottom-edge splitter, named "row_row_col"; its prefix makes a
                        // double-click merge the cell with the one below.
                        GridSplitter gsplt_r = new GridSplitter();
                        gsplt_r.Name = "row_" + i.ToString() + "_" + j.ToString();
                        gsplt_r.MouseDoubleClick += new MouseButtonEventHandler(MergeSplitterCells);
                        gsplt_r.Height = (double)splitterThickness;
                        gsplt_r.HorizontalAlignment = HorizontalAlignment.Stretch;
                        // Bottom alignment with horizontal stretch puts it on the cell's lower
                        // border, where dragging resizes row heights.
                        gsplt_r.VerticalAlignment = VerticalAlignment.Bottom;
                        gsplt_r.Background = new SolidColorBrush(GlobalState.ThemeColors.BackColor_0_222_222);
                        Grid.SetRow(gsplt_r, i);
                        Grid.SetColumn(gsplt_r, j);
                        ChartGrid.Children.Add(gsplt_r);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is only shown as a message, so the grid can be left with part of its
                // cells built.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Merges the cell whose splitter was double-clicked with the neighbouring cell across that
        /// splitter: "row" merges downward, "col" merges to the right. Example on a 2 by 2 grid,
        /// double-clicking row_0_0: col_1_0 and Chart_1_0 are removed, col_0_0 and Chart_0_0 are
        /// renamed col_1_0 and Chart_1_0 with row span 2, and row_1_0 stays as the new bottom edge.
        /// The first pass removes the absorbed children, the second renames and stretches the
        /// survivors.
        /// </summary>
        private void MergeSplitterCells(object sender, MouseButtonEventArgs e)
        {
            char[] delimiterChars = { '_' };
            GridSplitter gsplt = (GridSplitter)sender;
            string x = gsplt.Name;
            // words[0] is the prefix "row" or "col", words[1] the row and words[2] the column
            // taken from the splitter's current name, which after earlier merges is the suffix of
            // the last cell absorbed rather than the panel's top-left cell.
            string[] words = x.Split(delimiterChars);

            string gsplt_type = words[0].ToString();
            int spt_rowspan = Convert.ToInt32(words[1].ToString());
            int spt_colspan = Convert.ToInt32(words[2].ToString());

            System.Windows.Forms.DialogResult devresult;
            // Button2 makes Cancel the default, so pressing Enter does not merge by accident.
            devresult = System.Windows.Forms.MessageBox.Show("Do you want to merge Row-" + spt_rowspan.ToString() + " Col- " + spt_colspan.ToString(), "Span", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
            // Only Cancel stops here; OK goes on to the merge.
            if (devresult == System.Windows.Forms.DialogResult.Cancel)
                return;
            //prepare splitter name row or column 
            int cur_row = 0;
            int curr_row_span, curr_col_span;
            int cur_row2 = 0;
            string curr_splt_nm = "";
            string curr_ctrl_nm = "";
            string crt_ctrl_nm_r;
            string crt_ctrl_nm_c;
            string crt_ctrl_nm = "";
            string deleteNm = "";
            FrmShow databinding_shw = null;
            curr_ctrl_nm = "Chart_" + spt_rowspan.ToString() + "_" + spt_colspan.ToString();
            int cur_col, i;
            // The panel with the same suffix as the splitter is the one this splitter edges,
            // because merges rename panel and splitters to the same suffix.
            databinding_shw = (FrmShow)LogicalTreeHelper.FindLogicalNode(ChartGrid, curr_ctrl_nm);
            // Span and top-left position come from the grid itself, not from the name, so they
            // stay right after renaming.
            curr_row_span = Grid.GetRowSpan(databinding_shw);
            curr_col_span = Grid.GetColumnSpan(databinding_shw);
            cur_row = Grid.GetRow(databinding_shw);
            cur_col = Grid.GetColumn(databinding_shw);

            GridSplitter gsplt_c;
            if (gsplt_type == "row")
            {
                // Stops when the panel already reaches the last row, as there is no cell below to
                // take in. Example: 3 rows, panel at row 1 with row span 2 gives 1 + 2 >= 3, so
                // nothing happens.
                if (cur_row + curr_row_span >= ChartGrid.RowDefinitions.Count)
                    return;
                // The row to absorb is the one directly below the row named on the splitter.
                cur_row = (spt_rowspan + 1);
                curr_splt_nm = "row_" + spt_rowspan.ToString() + "_" + spt_colspan.ToString();
                // The clicked splitter sits on the border being removed, so it goes first.
                gsplt_c = (GridSplitter)LogicalTreeHelper.FindLogicalNode(ChartGrid, curr_splt_nm);
                if (gsplt_c != null)
                    ChartGrid.Children.Remove(gsplt_c);
                // Walks every column the panel spans, so a panel two columns wide takes in both
                // cells beneath it.
                for (i = 0; i <= curr_col_span - 1; i++)
                {
                    crt_ctrl_nm_c = "col_" + cur_row.ToString() + "_" + (cur_col + i).ToString();
                    curr_ctrl_nm = "Chart_" + cur_row.ToString() + "_" + (cur_col + i).ToString();
                    // The absorbed cell's right-edge splitter and panel are looked up by name;
                    // missing ones are skipped, which covers cells already merged away.
                    gsplt_c = (GridSplitter)LogicalTreeHelper.FindLogicalNode(ChartGrid, crt_ctrl_nm_c);
                    databinding_shw = (FrmShow)LogicalTreeHelper.FindLogicalNode(ChartGrid, curr_ctrl_nm);
                    if (gsplt_c != null)
                        ChartGrid.Children.Remove(gsplt_c);
                    if (databinding_shw != null)
                        ChartGrid.Children.Remove(databinding_shw);
                    // For every column after the first, the lower cell's bottom splitter is
                    // removed because one splitter will be stretched across the whole width
                    // instead.
                    if (cur_col < cur_col + i)
                    {
                        curr_splt_nm = "row_" + cur_row.ToString() + "_" + (cur_col + i).ToString();
                        gsplt_c = (GridSplitter)LogicalTreeHelper.FindLogicalNode(ChartGrid, curr_splt_nm);
                        if (gsplt_c != null)
                        {
                            ChartGrid.Children.Remove(gsplt_c);
                        }
                    }
                    else
                    {
                        // In the first column the lower cell's bottom splitter is kept as the
                        // merged panel's new bottom edge; deleteNm records that cell's "row_col"
                        // suffix for the renames below. Grid spans are at least 1, so this branch
                        // always runs once.
                        crt_ctrl_nm = "row_" + cur_row.ToString() + "_" + (cur_col + i).ToString();
                        deleteNm = cur_row + "_" + spt_colspan;
                    }
                }
            }
            if (gsplt_type == "col")
            {
                // Stops when the panel already reaches the last column, as there is no cell to its
                // right.
                if (cur_col + curr_col_span >= ChartGrid.ColumnDefinitions.Count)
                    return;
                // The column to absorb is the one directly right of the column named on the
                // splitter.
                cur_row2 = (spt_colspan + 1);
                curr_splt_nm = "col_" + spt_rowspan.ToString() + "_" + spt_colspan.ToString();
                gsplt_c = (GridSplitter)LogicalTreeHelper.FindLogicalNode(ChartGrid, curr_splt_nm);
                if (gsplt_c != null)
                    ChartGrid.Children.Remove(gsplt_c);
                // Walks every row the panel spans, starting at its top row from the grid, so a
                // panel two rows tall takes in both cells to its right.
                for (i = 0; i <= curr_row_span - 1; i++)
                {
                    crt_ctrl_nm_r = "row_" + (cur_row + i).ToString() + "_" + cur_row2.ToString();
                    curr_ctrl_nm = "Chart_" + (cur_row + i).ToString() + "_" + cur_row2.ToString();
                    // The absorbed cell's bottom splitter and panel are removed when present.
                    gsplt_c = (GridSplitter)LogicalTreeHelper.FindLogicalNode(ChartGrid, crt_ctrl_nm_r);
                    databinding_shw = (FrmShow)LogicalTreeHelper.FindLogicalNode(ChartGrid, curr_ctrl_nm);
                    if (gsplt_c != null)
                        ChartGrid.Children.Remove(gsplt_c);
                    if (databinding_shw != null)
                        ChartGrid.Children.Remove(databinding_shw);
                    // For rows after the first, the absorbed cell's right-edge splitter is also
                    // removed, since one splitter will be stretched down the full height.
                    if (cur_row < cur_row + i)
                    {
                        curr_splt_nm = "col_" + (cur_row + i).ToString() + "_" + cur_row2.ToString();
                        gsplt_c = (GridSplitter)LogicalTreeHelper.FindLogicalNode(ChartGrid, curr_splt_nm);
                        if (gsplt_c != null)
                            ChartGrid.Children.Remove(gsplt_c);
                    }
                    else
                    {
                        // The first row keeps the absorbed cell's right-edge splitter as the new
                        // right edge; deleteNm takes the absorbed cell's "row_col" suffix.
                        crt_ctrl_nm = "col_" + (cur_row + i).ToString() + "_" + cur_row2.ToString();
                        deleteNm = spt_rowspan + "_" + cur_row2;
                    }
                }
            }
            // Second pass: the surviving panel and its right-edge splitter, still under the
            // clicked splitter's suffix, take the absorbed cell's suffix and grow by one row.
            if (gsplt_type == "row")
            {
                crt_ctrl_nm_c = "col_" + spt_rowspan.ToString() + "_" + spt_colspan.ToString();
                curr_ctrl_nm = "Chart_" + spt_rowspan.ToString() + "_" + spt_colspan.ToString();
                gsplt_c = (GridSplitter)LogicalTreeHelper.FindLogicalNode(ChartGrid, crt_ctrl_nm_c);
                databinding_shw = (FrmShow)LogicalTreeHelper.FindLogicalNode(ChartGrid, curr_ctrl_nm);
                if (gsplt_c != null)
                {
                    gsplt_c.Name = "col_" + deleteNm;
                    // The right-edge splitter spans one more row so it runs down beside the whole
                    // merged panel.
                    Grid.SetRowSpan(gsplt_c, Grid.GetRowSpan(gsplt_c) + 1);
                }
                if (databinding_shw != null)
                {
                    databinding_shw.Name = "Chart_" + deleteNm;
                    Grid.SetRowSpan(databinding_shw, Grid.GetRowSpan(databinding_shw) + 1);
                }
                // The kept bottom splitter of the absorbed cell gets the shared suffix and spans
                // the panel's full column count, e.g. 2 for a panel two columns wide.
                if (crt_ctrl_nm != "")
                {
                    gsplt_c = (GridSplitter)LogicalTreeHelper.FindLogicalNode(ChartGrid, crt_ctrl_nm);
                    if (gsplt_c != null)
                    {
                        gsplt_c.Name = "row_" + deleteNm;
                        Grid.SetColumnSpan(gsplt_c, curr_col_span);
                    }
                }
            }
            // Mirror of the row case: the surviving panel and its bottom splitter take the
            // absorbed cell's suffix and grow by one column.
            if (gsplt_type == "col")
            {
                crt_ctrl_nm_r = "row_" + spt_rowspan.ToString() + "_" + spt_colspan.ToString();
                curr_ctrl_nm = "Chart_" + spt_rowspan.ToString() + "_" + spt_colspan.ToString();
                gsplt_c = (GridSplitter)LogicalTreeHelper.FindLogicalNode(ChartGrid, crt_ctrl_nm_r);
                databinding_shw = (FrmShow)LogicalTreeHelper.FindLogicalNode(ChartGrid, curr_ctrl_nm);
                if (gsplt_c != null)
                {
                    Grid.SetColumnSpan(gsplt_c, Grid.GetColumnSpan(gsplt_c) + 1);
                    gsplt_c.Name = "row_" + deleteNm;
                }
                if (databinding_shw != null)
                {
                    Grid.SetColumnSpan(databinding_shw, Grid.GetColumnSpan(databinding_shw) + 1);
                    databinding_shw.Name = "Chart_" + deleteNm;
                }

                // The kept right-edge splitter of the absorbed cell takes the shared suffix and
                // spans the panel's full row count.
                if (crt_ctrl_nm != "")
                {
                    gsplt_c = (GridSplitter)LogicalTreeHelper.FindLogicalNode(ChartGrid, crt_ctrl_nm);
                    if (gsplt_c != null)
                    {
                        gsplt_c.Name = "col_" + deleteNm;

                        Grid.SetRowSpan(gsplt_c, curr_row_span);
                    }
                }
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal; for example
        /// O'Neil becomes O''Neil. Convert.ToString turns null and DBNull into an empty string, so
        /// unset columns are written as ''.
        /// </summary>
        private static string EscapeSql(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Saves every chart panel as one row of the template named in TemplateNameBox. The existing rows for
        /// this name and package are deleted from LeoMaster before inserting, so saving again
        /// replaces the template and does not add to it.
        /// </summary>
        private void SaveTemplate2()
        {
            int i;

            // Called before any row is added to templateSaveTable.
            CreateTemplateTable();
            string researchType = "";

            //prepare Setting info 
            for (i = 0; i <= ChartGrid.Children.Count - 1; i++)
            {
                // The exact type test skips the GridSplitter children and keeps only chart panels.
                if (ChartGrid.Children[i].GetType() == typeof(FrmShow))
                {
                    FrmShow chartctrl = default(FrmShow);
                    chartctrl = (FrmShow)ChartGrid.Children[i];

                    // The shared default font size is overwritten by every panel in turn, so the
                    // last panel's size is the one written into every PageDesign string.
                    GlobalState.DefaultFontSize = chartctrl.SetFontSize;
                    object[] x = { DaySplitButton.Label, ",", splitterThickness, ",", GlobalState.DefaultFontSize };
                    // The result is "label,splitterThickness,fontsize", and FlagScroll is then added as a
                    // fourth field. For example, with label "Day", splitterThickness 3, size 12 and FlagScroll
                    // True, the text is "Day,3,12,True".
                    string pageDesign = string.Concat(x);
                    pageDesign = pageDesign + "," + chartctrl.FlagScroll;

                    DataRow dr = templateSaveTable.NewRow();
                    dr["templatename"] = TemplateNameBox.Text;
                    dr["row"] = Grid.GetRow(chartctrl);
                    dr["column"] = Grid.GetColumn(chartctrl);
                    // Height and width are those of the panel's starting row and column only, not
                    // the total over its span; a panel spanning rows of 200 and 150 saves 200.
                    dr["rowheight"] = Convert.ToDouble(ChartGrid.RowDefinitions[Convert.ToInt32(dr["row"])].ActualHeight);
                    dr["columnwidth"] = Convert.ToDouble(ChartGrid.ColumnDefinitions[Convert.ToInt32(dr["column"])].ActualWidth);
                    dr["rowspan"] = Grid.GetRowSpan(chartctrl);
                    dr["columnspan"] = Grid.GetColumnSpan(chartctrl);
                    // Stored as text, so it is quoted in the inserts below.
                    dr["SetNo"] = chartctrl.lActiveSetNo.ToString();

                    dr["PackageNo"] = chartctrl.gPackageType;
                    dr["LanguageCode"] = chartctrl.LanguageCode;
                    // The package number decides which extra fields go into ExtraOptions as a
                    // comma-separated string; every case writes the same option and page design
                    // columns. extraOptions is reset to null in each case so a value from the
                    // previous panel never carries over.
                    switch (chartctrl.gPackageType)
                    {
                        case 12:
                            dr["optMain"] = chartctrl.optMain;
                            dr["optsub"] = chartctrl.optSub;
                            dr["optsubsub"] = chartctrl.optSubSub;
                            dr["PageDesign"] = pageDesign;
                            extraOptions = null;
                            // The | and & operators act as plain logical operators on bools here.
                            // Example: optMain 8 with optSub 6 matches and saves
                            // "chartNo,chartType"; optSub 8 does not, and the field stays null.
                            if (chartctrl.optMain == 0 | (chartctrl.optMain == 8 & (chartctrl.optSub > 4 & chartctrl.optSub < 8)))
                            {
                                extraOptions = chartctrl.lChartNo.ToString();
                                extraOptions = extraOptions + "," + chartctrl.ChartType.ToString();
                            }
                            else if (chartctrl.optMain == 1)
                            {
                                // Four fields: dasha level, sub option, next set and setting type.
                                extraOptions = chartctrl.DashaLevel.ToString();
                                extraOptions = extraOptions + "," + chartctrl.optSub.ToString();
                                extraOptions = extraOptions + "," + chartctrl.NextSet.ToString();
                                extraOptions = extraOptions + "," + chartctrl.settingType.ToString();
                            }
                            dr["ExtraOptions"] = extraOptions;
                            break;
                        case 1:
                            dr["optMain"] = chartctrl.optMain;
                            dr["optsub"] = chartctrl.optSub;
                            dr["optsubsub"] = chartctrl.optSubSub;
                            dr["PageDesign"] = pageDesign;
                            extraOptions = null;
                            // && binds tighter than ||, so this reads as (main 8 and sub 5 to 7)
                            // or (main 9 and sub above 4).
                            if (chartctrl.optMain == 8 && (chartctrl.optSub > 4 && chartctrl.optSub < 8) || (chartctrl.optMain == 9 && chartctrl.optSub > 4))
                            {
                                extraOptions = chartctrl.lChartNo.ToString();
                                extraOptions = extraOptions + "," + chartctrl.ChartType.ToString();
                            }
                            else if (chartctrl.optMain == 6)//Graph
                            {
                                // Two fields: the graph display flag and the graph index.
                                extraOptions = chartctrl.SetGraphDisplayFlag.ToString();
                                extraOptions = extraOptions + "," + chartctrl.GraphIndex.ToString();
                            }
                            else if (chartctrl.optMain == 7)//table
                            {
                                // Four fields: counter, 1 or 0 for the ashtakvarga option,
                                // paddhati type and the display flag, e.g. "2,1,0,True".
                                extraOptions = chartctrl.TableChartGraphCounter.ToString();
                                if (chartctrl.LocalActiveSet.OptAshtakVarga)
                                {
                                    extraOptions = extraOptions + ",1";
                                }
                                else
                                {
                                    extraOptions = extraOptions + ",0";
                                }
                                extraOptions = extraOptions + "," + chartctrl.LocalActiveSet.OptAstPaddhatiType.ToString();
                                //determine which chart display flag i.e. table or graph
                                extraOptions = extraOptions + "," + chartctrl.SetGraphDisplayFlag;

                            }
                            else if (chartctrl.optMain == 14)
                            {
                                // Four fields ending with the birth date as text from DateToStr.
                                extraOptions = chartctrl.lGraphCategory.ToString();
                                extraOptions = extraOptions + "," + chartctrl.lAstroGraphType;
                                extraOptions = extraOptions + "," + chartctrl.LineBarGraphType;
                                extraOptions = extraOptions + "," + chartctrl.BirthDate.DateToStr();
                            }
                            dr["ExtraOptions"] = extraOptions;
                            break;
                        case 2:
                            dr["optMain"] = chartctrl.optMain;
                            dr["optsub"] = chartctrl.optSub;
                            dr["optsubsub"] = chartctrl.optSubSub;
                            dr["PageDesign"] = pageDesign;
                            extraOptions = null;
                            // Only main option 4 with sub option 0 saves a value, the graph
                            // display flag alone.
                            if (chartctrl.optMain == 4 && chartctrl.optSub == 0)
                            {
                                extraOptions = chartctrl.SetGraphDisplayFlag.ToString();
                            }
                            dr["ExtraOptions"] = extraOptions;
                            break;
                        case 3:
                            dr["optMain"] = chartctrl.optMain;
                            dr["optsub"] = chartctrl.optSub;
                            dr["optsubsub"] = chartctrl.optSubSub;
                            dr["PageDesign"] = pageDesign;
                            extraOptions = null;
                            // Main 6 saves the four dasha fields, main 0 the chart number and
                            // type; any other option leaves ExtraOptions null.
                            if (chartctrl.optMain == 6)
                            {
                                extraOptions = chartctrl.DashaLevel.ToString();
                                extraOptions = extraOptions + "," + chartctrl.optSub.ToString();
                                extraOptions = extraOptions + "," + chartctrl.NextSet.ToString();
                                extraOptions = extraOptions + "," + chartctrl.settingType.ToString();
                            }
                            else if (chartctrl.optMain == 0)
                            {
                                extraOptions = chartctrl.lChartNo.ToString();
                                extraOptions = extraOptions + "," + chartctrl.ChartType.ToString();
                            }
                            dr["ExtraOptions"] = extraOptions;
                            break;
                        case 4:
                            dr["optMain"] = chartctrl.optMain;
                            dr["optsub"] = chartctrl.optSub;
                            dr["optsubsub"] = chartctrl.optSubSub;
                            dr["PageDesign"] = pageDesign;
                            extraOptions = null;
                            // Same two layouts as package 3, but main 4 selects the dasha fields
                            // and main 3 the chart fields.
                            if (chartctrl.optMain == 4)
                            {
                                extraOptions = chartctrl.DashaLevel.ToString();
                                extraOptions = extraOptions + "," + chartctrl.optSub.ToString();
                                extraOptions = extraOptions + "," + chartctrl.NextSet.ToString();
                                extraOptions = extraOptions + "," + chartctrl.settingType.ToString();
                            }
                            else if (chartctrl.optMain == 3)
                            {
                                extraOptions = chartctrl.lChartNo.ToString();
                                extraOptions = extraOptions + "," + chartctrl.ChartType.ToString();
                            }
                            dr["ExtraOptions"] = extraOptions;
                            break;
                        case 6:
                            dr["optMain"] = chartctrl.optMain;
                            dr["optsub"] = chartctrl.optSub;
                            dr["optsubsub"] = chartctrl.optSubSub;
                            dr["PageDesign"] = pageDesign;
                            extraOptions = null;
                            // Main 11 saves dasha fields; main 5 through 8 save chart number and
                            // type.
                            if (chartctrl.optMain == 11)
                            {
                                extraOptions = chartctrl.DashaLevel.ToString();
                                extraOptions = extraOptions + "," + chartctrl.optSub.ToString();
                                extraOptions = extraOptions + "," + chartctrl.NextSet.ToString();
                                extraOptions = extraOptions + "," + chartctrl.settingType.ToString();
                            }
                            else if ((chartctrl.optMain > 4 & chartctrl.optMain < 9))
                            {
                                extraOptions = chartctrl.lChartNo.ToString();
                                extraOptions = extraOptions + "," + chartctrl.ChartType.ToString();
                            }
                            dr["ExtraOptions"] = extraOptions;
                            break;
                        case 5:
                            dr["optMain"] = chartctrl.optMain;
                            dr["optsub"] = chartctrl.optSub;
                            dr["optsubsub"] = chartctrl.optSubSub;
                            dr["PageDesign"] = pageDesign;
                            extraOptions = null;
                            // The dasha layout is chosen first, so main 0 with sub 11 never
                            // reaches the chart branch below.
                            if ((chartctrl.optMain == 0 && chartctrl.optSub == 11) | (chartctrl.optMain == 3 && chartctrl.optSub == 5))
                            {
                                extraOptions = chartctrl.DashaLevel.ToString();
                                extraOptions = extraOptions + "," + chartctrl.optSub.ToString();
                                extraOptions = extraOptions + "," + chartctrl.NextSet.ToString();
                                extraOptions = extraOptions + "," + chartctrl.settingType.ToString();

                            }
                            else if (chartctrl.optMain == 0 && chartctrl.optSub < 4 || (chartctrl.optMain == 3 && (chartctrl.optSub == 3 || chartctrl.optSub == 4 || chartctrl.optSub == 7)))
                            {
                                extraOptions = chartctrl.lChartNo.ToString();
                                extraOptions = extraOptions + "," + chartctrl.ChartType.ToString();
                            }
                            dr["ExtraOptions"] = extraOptions;
                            break;
                        case 8:
                            dr["optMain"] = chartctrl.optMain;
                            dr["optsub"] = chartctrl.optSub;
                            dr["optsubsub"] = chartctrl.optSubSub;
                            dr["PageDesign"] = pageDesign;
                            extraOptions = null;
                            if (chartctrl.optMain == 7)
                            {
                                // Festival text first, then the sub option.
                                extraOptions = chartctrl.PanchangFestivalStr;
                                extraOptions = extraOptions + "," + chartctrl.optSub.ToString();
                            }
                            dr["ExtraOptions"] = extraOptions;
                            break;
                        case 13:
                            dr["optMain"] = chartctrl.optMain;
                            dr["optsub"] = chartctrl.optSub;
                            dr["optsubsub"] = chartctrl.optSubSub;
                            dr["PageDesign"] = pageDesign;
                            extraOptions = null;
                            // With && ahead of ||, this is (main 0 and sub 1 or 2) or main 2 or
                            // (main 3 and sub 1).
                            if (chartctrl.optMain == 0 && chartctrl.optSub > 0 && chartctrl.optSub< 3 || (chartctrl.optMain == 2 || (chartctrl.optMain == 3 && chartctrl.optSub== 1)))
                            {
                                extraOptions = chartctrl.lChartNo.ToString();
                                extraOptions = extraOptions + "," + chartctrl.ChartType.ToString();
                            }
                            dr["ExtraOptions"] = extraOptions;
                            break;
                        case 14:

                            dr["optMain"] = chartctrl.optMain;
                            dr["optsub"] = chartctrl.optSub;
                            dr["optsubsub"] = chartctrl.optSubSub;
                            dr["PageDesign"] = pageDesign;
                            extraOptions = null;
                            // Main 0 saves one planet value only for sub 7 through 20 or sub 26;
                            // other subs leave it null even though the branch is entered.
                            if (chartctrl.optMain == 0)
                            {
                                if (chartctrl.optSub > 6 & chartctrl.optSub < 21 || chartctrl.optSub == 26)
                                {
                                    extraOptions = chartctrl.optsubsubsubPlanet.ToString();
                                }
                            }
                            else if (chartctrl.optMain == 4 & (chartctrl.optSub >= 1 & chartctrl.optSub < 5))
                            {
                                // Main 4 with sub 1 to 4 saves two planet values.
                                extraOptions = chartctrl.optsubsubsubPlanet.ToString();
                                extraOptions = extraOptions + "," + chartctrl.optsubsubsubPlanet_M.ToString();
                            }
                            dr["ExtraOptions"] = extraOptions;
                            break;
                        default:
                            // Packages without their own case save only the common columns, with
                            // ExtraOptions null.
                            dr["optMain"] = chartctrl.optMain;
                            dr["optsub"] = chartctrl.optSub;
                            dr["optsubsub"] = chartctrl.optSubSub;
                            dr["PageDesign"] = pageDesign;
                            extraOptions = null;
                            dr["ExtraOptions"] = extraOptions;
                            break;
                    }

                    templateSaveTable.Rows.Add(dr);
                    // Research type comes from the selected item of FontComboBox; one value is
                    // used for all inserts, the last package-14 panel's read.
                    if (chartctrl.gPackageType == 14)
                    {
                        researchType = FontComboBox.SelectedItem.ToString();
                    }
                }
            }

            string x1 = null;
            // Only the rows of this exact template name are deleted for the package.
            DallaRa.DBModule.GetExecuteNonQuery("delete from UserTemplate where templatename = '" + EscapeSql(TemplateNameBox.Text) + "' and package=" + packageNumber, "LeoMaster", true);
            DallaRa.DBModule.CreateTable("UserTemplate");
            string y = "Add";
            string y1 = "";
            string y2 = "";
            int j;
            // RecordType is "Add" when acrd is set and "Upd" otherwise; it only goes into the
            // LeoUser insert.
            if (!acrd )
                y = "Upd";

            // The modify time is built from the current clock as year/month/day with no zero
            // padding for month or day, then a space and the full time text.
            DallaRa.DtType md_sysdate = new DallaRa.DtType();
            DallaRa.TmType md_systime = new DallaRa.TmType();
            md_sysdate.Day = DateTime.Now.Day;
            md_sysdate.Month = DateTime.Now.Month;
            md_sysdate.Year = DateTime.Now.Year;
            md_systime.Hour = DateTime.Now.Hour;
            md_systime.Minute = DateTime.Now.Minute;
            md_systime.Second = DateTime.Now.Second;
            y1 = md_sysdate.Year + "/" + md_sysdate.Month + "/" + md_sysdate.Day + " " + (md_systime.TimeToStrFull());

            // Each collected panel row gives one insert into LeoMaster and one into LeoUser.
            for (j = 0; j <= templateSaveTable.Rows.Count - 1; j++)
            {
                // The saved screen height leaves out MaxLineLength and the height of PageHostGrid, which
                // gives the space actually available to the grid.
                double screenheight = this.ActualHeight - GlobalState.MaxLineLength - (double)PageHostGrid.ActualHeight;
                x1 = "insert into UserTemplate(screenheight,screenwidth,package,templatename,row,rowheight,column,columnwidth,rowspan,columnspan,setno,packageno,languagecode,optmain,optsub,optsubsub,extraoptions,Pagedesign,DisplayFlag,ModifyDate,Research_Type) ";
                // Doubles use InvariantCulture so the decimal point is always '.', which keeps a
                // comma decimal separator from splitting one value into two in the values list.
                // Integers are appended as they are and text is quoted after EscapeSql.
                x1 = x1 + "values("+ Convert.ToString(screenheight, CultureInfo.InvariantCulture) + ","+Convert.ToString(this.ActualWidth, CultureInfo.InvariantCulture) +","+packageNumber + ",'" + EscapeSql(templateSaveTable.Rows[j]["templatename"]) 
                    +"',"+ templateSaveTable.Rows[j]["row"] +"," + Convert.ToString(templateSaveTable.Rows[j]["rowheight"], CultureInfo.InvariantCulture)+"," + templateSaveTable.Rows[j]["column"] +"," + Convert.ToString(templateSaveTable.Rows[j]["columnwidth"], CultureInfo.InvariantCulture) 
                    +"," + templateSaveTable.Rows[j]["rowspan"] + "," + templateSaveTable.Rows[j]["columnspan"] + ",'" + EscapeSql(templateSaveTable.Rows[j]["SetNo"]) 
                    +"'," + templateSaveTable.Rows[j]["packageno"] + "," + templateSaveTable.Rows[j]["languagecode"] +"," + templateSaveTable.Rows[j]["optMain"] + "," + templateSaveTable.Rows[j]["optsub"] + "," + templateSaveTable.Rows[j]["optsubsub"] 
                    +",'" + EscapeSql(templateSaveTable.Rows[j]["ExtraOptions"]) + "','" + EscapeSql(templateSaveTable.Rows[j]["PageDesign"]) 
                    +"',"+ GlobalState.MinPrintFlag + ",'" + y1 + "','" + EscapeSql(researchType) +"')";
                // Goes into the LeoMaster UserTemplate table cleared just above.
                DallaRa.DBModule.GetExecuteNonQuery(x1, "LeoMaster", true);

                //insert into LeoUser
                object[] leoUserInsert = { "insert into UserTemplate(screenheight,screenwidth,package,templatename,row,rowheight,column,columnwidth,rowspan,columnspan,setno,packageno,languagecode,optmain,optsub,optsubsub,extraoptions,Pagedesign,DisplayFlag,ModifyDate,Research_Type,RecordType,NewName) ", "values(", Convert.ToString(screenheight, CultureInfo.InvariantCulture), ",", Convert.ToString(this.ActualWidth, CultureInfo.InvariantCulture), ",", packageNumber, ",'", EscapeSql(templateSaveTable.Rows[j]["templatename"]), "',", templateSaveTable.Rows[j]["row"], ",", Convert.ToString(templateSaveTable.Rows[j]["rowheight"], CultureInfo.InvariantCulture), ",", templateSaveTable.Rows[j]["column"], ",", Convert.ToString(templateSaveTable.Rows[j]["columnwidth"], CultureInfo.InvariantCulture), ",", templateSaveTable.Rows[j]["rowspan"], ",", templateSaveTable.Rows[j]["columnspan"], ",'", EscapeSql(templateSaveTable.Rows[j]["SetNo"]), "',", templateSaveTable.Rows[j]["packageno"], ",", templateSaveTable.Rows[j]["languagecode"], ",", templateSaveTable.Rows[j]["optMain"], ",", templateSaveTable.Rows[j]["optsub"], ",", templateSaveTable.Rows[j]["optsubsub"], ",'", EscapeSql(templateSaveTable.Rows[j]["ExtraOptions"]), "','", EscapeSql(templateSaveTable.Rows[j]["PageDesign"]), "',", GlobalState.MinPrintFlag, ",'", y1, "','", EscapeSql(researchType), "','", y, "','", y2, "')" };
                x1 = string.Concat(leoUserInsert);
                DallaRa.DBModule.GetExecuteNonQuery(x1, "LeoUser", true, "LeoStar");
            }

        }
    }
}

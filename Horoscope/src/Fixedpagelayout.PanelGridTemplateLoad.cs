/*
 * Reads one saved page template from the UserTemplate table and rebuilds it in HostGrid. Each
 * template row becomes a FrmShow chart panel, placed with a vertical and a horizontal GridSplitter
 * along its right and bottom edges. LoadLayout scales the stored row heights and column widths
 * from the template's saved screen size to the space the window has now. It configures each panel
 * from its row's Pagedesign, setno, optmain, optsub, optsubsub and extraoptions columns, then
 * calls ShowCharts to draw the panels. The template table, the two scale factors and
 * splitterThickness stay in window fields after the load. The static FrmShow.OuterCall flag is
 * raised while a packaged panel is configured and during the draw pass.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Data;

using System.Printing;
using System.Windows.Controls.Primitives;



namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Fixedpagelayout.xaml
    /// </summary>
    public sealed partial class Fixedpagelayout : Window
    {
        /// <summary>
        /// Builds the panel grid from the template chosen in TemplateComboBox and then draws it. Any exception
        /// shows its message and stops the load. Panels and splitters added before the failure stay
        /// in HostGrid.
        /// </summary>
        private void LoadLayout()
        {
            try
            {
                string strSQL;
                // Single quotes in the template name are doubled so the name stays inside the
                // string literal. The name is matched exactly.
                strSQL = "select * from UserTemplate where templatename = '" + TemplateComboBox.SelectedItem.ToString().Replace("'", "''") + "' and package=" + packageNumber;
                // The result of the query replaces this empty table and stays in the detailTable
                // window field after the method ends.
                detailTable = new DataTable();
                detailTable = DallaRa.DBModule.GetDataTable(strSQL, "LeoMaster", true);

                int RowNo, ColumnNo, RowSpanNo, ColumnSpanNo;
                // The usable height excludes GlobalState.MaxLineLength and the height of PageHostGrid, so
                // scaling fits panels into the space left below them.
                PageHeight = this.ActualHeight - GlobalState.MaxLineLength - PageHostGrid.ActualHeight;
                // Width uses the whole ActualWidth, while height subtracts the areas above.
                PageWidth = this.ActualWidth;

                // The saved screen size is read from the first row only. An empty result makes
                // Rows[0] throw, so nothing is built and the catch shows the message.
                acpl = Convert.ToDouble(detailTable.Rows[0]["screenheight"]);
                screenWidth = Convert.ToDouble(detailTable.Rows[0]["screenwidth"]);

                // Worked example: a window 900 high with MaxLineLength 20 and PageHostGrid 80 high
                // gives PageHeight 800. A template saved at screenheight 1000 then gives rowScale
                // 0.8, so a stored rowheight of 250 becomes 200.
                rowScale = PageHeight / acpl;
                // Likewise a 1200-wide window and a template saved at screenwidth 1600 give
                // columnScale 0.75, so a columnwidth of 400 becomes 300.
                columnScale = PageWidth / screenWidth;
                int tempSpace, atempttempSpace;
                string[] strTemp = new string[4];
                string[] strHSAttemp = new string[4];
                // HeightTemp and splitterThickness are overwritten for every row, so after the
                // loop they hold the last row's values, which the buttons below display.
                int HeightTemp = 0;
                string strTempDisplayOption = "";


                // Each template row yields one panel and two splitters. Rows are processed in
                // table order, and later rows overwrite shared values such as grid definitions,
                // GlobalState.DefaultFontSize and splitterThickness.
                for (int k = 0; k < detailTable.Rows.Count; k++)
                {
                    RowNo = Convert.ToInt32(detailTable.Rows[k]["row"]);
                    ColumnNo = Convert.ToInt32(detailTable.Rows[k]["column"]);
                    RowSpanNo = Convert.ToInt32(detailTable.Rows[k]["rowspan"]);
                    ColumnSpanNo = Convert.ToInt32(detailTable.Rows[k]["columnspan"]);
                    // Pagedesign must hold at least four comma-separated fields: minimum height,
                    // splitter thickness, font size and display option. With fewer fields the
                    // indexing below throws and the load stops.
                    string strTemp1 = detailTable.Rows[k]["Pagedesign"].ToString();
                    FrmShow ctrlMainChart;
                    GridSplitter gridColSplitter, gridrowSplitter;
                    int rowIterator;
                    DataRow[] tempdataRow;
                    int colIterator;
                    DataRow[] spandataRow;

                    strTemp = strTemp1.Split(',');
                    HeightTemp = Convert.ToInt32(strTemp[0]);
                    splitterThickness = Convert.ToInt32(strTemp[1]);
                    // The font size is global. Each packaged panel copies it at the end of its
                    // configuration, so it gets its own row's value.
                    GlobalState.DefaultFontSize = Convert.ToInt32(strTemp[2]);
                    strTempDisplayOption = strTemp[3].ToString();

                    ctrlMainChart = new FrmShow();
                    // Both buttons of every panel share the same gridContextMenu instance.
                    ctrlMainChart.Native1Button.ContextMenu = gridContextMenu;
                    ctrlMainChart.CloseButton.ContextMenu = gridContextMenu;

                    ctrlMainChart.ListViewbox.MinHeight = HeightTemp;
                    ctrlMainChart.HeaderGrid.RowDefinitions[0].MinHeight = HeightTemp;

                    // Mapping: D gives 0, F gives 1, V and VD give 2, and H, HD, B and BD give 3.
                    // The match is exact and case-sensitive. Any other code leaves SetScrollFlag
                    // at the panel's own value.
                    if (strTempDisplayOption == "D")
                    {
                        ctrlMainChart.SetScrollFlag = 0;
                    }
                    else if (strTempDisplayOption == "F")
                    {
                        ctrlMainChart.SetScrollFlag = 1;
                    }
                    else if (strTempDisplayOption == "V")
                    {
                        ctrlMainChart.SetScrollFlag = 2;
                    }
                    else if (strTempDisplayOption == "VD")
                    {
                        ctrlMainChart.SetScrollFlag = 2;
                    }
                    else if (strTempDisplayOption == "H")
                    {
                        ctrlMainChart.SetScrollFlag = 3;
                    }
                    else if (strTempDisplayOption == "HD")
                    {
                        ctrlMainChart.SetScrollFlag = 3;
                    }
                    else if (strTempDisplayOption == "B")
                    {
                        ctrlMainChart.SetScrollFlag = 3;
                    }
                    else if (strTempDisplayOption == "BD")
                    {
                        ctrlMainChart.SetScrollFlag = 3;
                    }
                    // The name uses the last row and column the panel covers. Row 1 with rowspan 2
                    // and column 0 with columnspan 3 gives "Chart_2_2". Both splitters below use
                    // the same suffix.
                    ctrlMainChart.Name = "Chart_" + (RowNo + RowSpanNo - 1).ToString() + "_" + (ColumnNo + ColumnSpanNo - 1).ToString();
                    ctrlMainChart.Margin = new Thickness(1, 1, 1, 1);
                    // Panels with packageno 0 stay with the flag lowered, because it is only
                    // raised inside the packaged branch.
                    FrmShow.OuterCall = false;

                    Grid.SetRow(ctrlMainChart, RowNo);
                    Grid.SetColumn(ctrlMainChart, ColumnNo);
                    Grid.SetRowSpan(ctrlMainChart, RowSpanNo);
                    Grid.SetColumnSpan(ctrlMainChart, ColumnSpanNo);


                    // The column splitter sits in the panel's last column, aligned right and
                    // spanning the panel's rows. For example, column 1 with columnspan 2 puts it
                    // in column 2. In WPF, dragging it resizes that column against the next one.
                    gridColSplitter = new GridSplitter();
                    gridColSplitter.Name = "col_" + (RowNo + RowSpanNo - 1).ToString() + "_" + (ColumnNo + ColumnSpanNo - 1).ToString();
                    gridColSplitter.Width = splitterThickness;
                    gridColSplitter.HorizontalAlignment = HorizontalAlignment.Right;
                    gridColSplitter.VerticalAlignment = VerticalAlignment.Stretch;
                    gridColSplitter.Background = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
                    Grid.SetRow(gridColSplitter, RowNo);
                    Grid.SetColumn(gridColSplitter, Convert.ToInt32((ColumnNo + ColumnSpanNo) - 1));
                    Grid.SetRowSpan(gridColSplitter, RowSpanNo);
                    HostGrid.Children.Add(gridColSplitter);

                    // The row splitter sits in the panel's last row, aligned to the bottom and
                    // spanning the panel's columns. Dragging it resizes that row against the one
                    // below.
                    gridrowSplitter = new GridSplitter();
                    gridrowSplitter.Name = "row_" + (RowNo + RowSpanNo - 1).ToString() + "_" + (ColumnNo + ColumnSpanNo - 1).ToString();
                    gridrowSplitter.Height = splitterThickness;
                    gridrowSplitter.HorizontalAlignment = HorizontalAlignment.Stretch;
                    gridrowSplitter.VerticalAlignment = VerticalAlignment.Bottom;
                    gridrowSplitter.Background = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
                    Grid.SetRow(gridrowSplitter, Convert.ToInt32(RowNo + RowSpanNo - 1));
                    Grid.SetColumn(gridrowSplitter, ColumnNo);
                    Grid.SetColumnSpan(gridrowSplitter, ColumnSpanNo);
                    HostGrid.Children.Add(gridrowSplitter);


                    // Only row definitions with an index below gridRowCount - 1 get a scaled height from
                    // the template. Rows at or above that index keep their current definition.
                    // When several panels start in the same row, the last one processed wins.
                    if (Convert.ToInt32(detailTable.Rows[k]["row"]) < gridRowCount - 1)
                    {
                        // The height is an absolute pixel GridLength. With rowScale 0.8, a
                        // rowheight of 250 sets the starting row to 200. Rows that the panel only
                        // spans get their height from the template rows that start in them.
                        HostGrid.RowDefinitions[Convert.ToInt32(detailTable.Rows[k]["row"])].Height = new GridLength(Convert.ToDouble(detailTable.Rows[k]["rowheight"]) * rowScale);

                    }
                    // The same rule applies to columns, using gridColumnCount - 1 and the scaled columnwidth.
                    if (Convert.ToInt32(detailTable.Rows[k]["column"]) < gridColumnCount - 1)
                    {
                        HostGrid.ColumnDefinitions[Convert.ToInt32(detailTable.Rows[k]["column"])].Width = new GridLength(Convert.ToDouble(detailTable.Rows[k]["columnwidth"]) * columnScale);
                    }

                    ctrlMainChart.optOnOff = optionOnOff;
                    // The chart height starts with the panel's own scaled row height and grows
                    // below for spanned rows.
                    ctrlMainChart.SetChartHeight = Convert.ToDouble(detailTable.Rows[k]["rowheight"]) * rowScale;
                    ctrlMainChart.SetChartWidth = Convert.ToDouble(detailTable.Rows[k]["columnwidth"]) * columnScale;


                    if (ColumnSpanNo > 1)
                    {
                        // For each extra spanned column, the first template row found with that
                        // column index adds its scaled columnwidth. If no row exists for a spanned
                        // column, nothing is added.
                        for (colIterator = 1; colIterator < ColumnSpanNo; colIterator++)
                        {
                            // Worked example: a panel at column 1 with columnspan 3 looks up
                            // column=2 and column=3. With widths 200 and 100 at columnScale 0.75,
                            // a starting width of 300 grows by 150 and 75 to 525.
                            spandataRow = detailTable.Select("column=" + Convert.ToString(Convert.ToInt32(detailTable.Rows[k]["column"]) + colIterator));
                            if (spandataRow != null && spandataRow.Length > 0)
                            {
                                ctrlMainChart.SetChartWidth += Convert.ToDouble(spandataRow[0]["columnwidth"]) * columnScale;
                            }

                        }
                    }
                    if (RowSpanNo > 1)
                    {
                        // For each extra spanned row, the first template row found with that row
                        // index adds its scaled rowheight.
                        for (rowIterator = 1; rowIterator < RowSpanNo; rowIterator++)
                        {
                            // Worked example: a panel at row 0 with rowspan 2 looks up row=1. A
                            // rowheight of 250 at rowScale 0.8 adds 200 to the height.
                            tempdataRow = detailTable.Select("row=" + Convert.ToString(Convert.ToInt32(detailTable.Rows[k]["row"]) + rowIterator));
                            if (tempdataRow != null && tempdataRow.Length > 0)
                            {
                                ctrlMainChart.SetChartHeight += Convert.ToDouble(tempdataRow[0]["rowheight"]) * rowScale;
                            }
                        }
                    }

                    // Only this branch sets gPackageType, and ShowCharts draws only panels whose
                    // gPackageType is above zero. Rows with packageno 0 are laid out but never
                    // drawn. Convert.ToByte throws for values above 255, which ends the load.
                    if ((Convert.ToInt32(detailTable.Rows[k]["packageno"])) > 0)
                    {

                        // The flag stays raised for the whole configuration of this panel and is
                        // lowered after CallSetOptIndex.
                        FrmShow.OuterCall = true;
                        ctrlMainChart.gPackageType = Convert.ToByte(detailTable.Rows[k]["packageno"]);

                        ctrlMainChart.LanguageCode = DisplayLanguageCode;
                        // TemplateWidth multiplies the panel's own columnwidth by its columnspan.
                        // SetChartWidth instead sums the widths of the spanned columns. With width
                        // 400, span 2 and scale 0.75 this gives 600, while SetChartWidth is 525 if
                        // the next column is 300 wide.
                        ctrlMainChart.TemplateWidth = Convert.ToDouble(detailTable.Rows[k]["columnwidth"]) * Convert.ToDouble(detailTable.Rows[k]["columnspan"]) * columnScale;


                        // The meaning of each extraoptions field depends on packageno and optmain.
                        // An empty extraoptions still splits into one empty element, so Length is
                        // at least 1.
                        string strTemp3 = detailTable.Rows[k]["extraoptions"].ToString();
                        strHSAttemp = strTemp3.Split(',');

                        // The three option levels go through Convert.ToByte, so each must lie
                        // between 0 and 255. That is also why the byte casts passed to
                        // CallSetOptIndex cannot lose data.
                        tempSpace = Convert.ToByte(detailTable.Rows[k]["optmain"]);
                        atempttempSpace = Convert.ToByte(detailTable.Rows[k]["optsub"]);
                        int aprotmp = Convert.ToByte(detailTable.Rows[k]["optsubsub"]);
                        // setno may hold one or two comma-separated values, and only the first
                        // sets the active set here. A number above the count of
                        // GlobalState.SetCharts falls back to the number currently shown in RowsButton.
                        ctrlMainChart.SetCurrentActiveSetNo = Convert.ToByte(detailTable.Rows[k]["setno"].ToString().Split(',')[0]);
                        if (Convert.ToByte(ctrlMainChart.SetCurrentActiveSetNo) > GlobalState.SetCharts.Count)
                        {
                            ctrlMainChart.SetCurrentActiveSetNo = Convert.ToByte(RowsButton.Content);
                        }
                        // Package 2 uses two set numbers, shown in RowsButton and ColumnsButton.
                        if (Convert.ToInt32(detailTable.Rows[k]["packageno"]) == 2)
                        {

                            ctrlMainChart.SetCurrentActiveSetNo = Convert.ToByte(ctrlMainChart.SetCurrentActiveSetNo);
                            // RowsButton and ColumnsButton are window controls, so the set numbers
                            // they show carry over from one package-2 panel to the next.
                            RowsButton.Content = detailTable.Rows[k]["setno"].ToString().Split(',')[0].ToString();
                            if (Convert.ToInt32(RowsButton.Content) > GlobalState.SetCharts.Count)
                            {
                                // An out-of-range set number falls back by parity. With four sets,
                                // 7 becomes 1 and 6 becomes 2.
                                if (Convert.ToInt32(RowsButton.Content) % 2 == 0)
                                {
                                    RowsButton.Content = 2;
                                }
                                else if (Convert.ToInt32(RowsButton.Content) % 2 != 0)
                                {
                                    RowsButton.Content = 1;
                                }
                            }
                            // With a single setno value, ColumnsButton is not changed and keeps its
                            // previous content.
                            if (detailTable.Rows[k]["setno"].ToString().Split(',').Length > 1)
                            {
                                ColumnsButton.Content = detailTable.Rows[k]["setno"].ToString().Split(',')[1].ToString();
                                if (Convert.ToInt32(ColumnsButton.Content) > GlobalState.SetCharts.Count)
                                {
                                    if (Convert.ToInt32(ColumnsButton.Content) % 2 == 0)
                                    {
                                        ColumnsButton.Content = 2;
                                    }
                                    else if (Convert.ToInt32(ColumnsButton.Content) % 2 != 0)
                                    {
                                        ColumnsButton.Content = 1;
                                    }
                                }

                            }


                            // Content may be a string taken from setno or an int from the parity
                            // fallback, and Convert.ToByte accepts either.
                            ctrlMainChart.SetMaleSetNo = Convert.ToByte(RowsButton.Content);
                            ctrlMainChart.SetFemaleSetNo = Convert.ToByte(ColumnsButton.Content);
                            // Worked example: setno "1,3" with four sets gives active 1,
                            // RowsButton "1" and ColumnsButton "3". Because the active set is 1,
                            // it is replaced by the RowsButton value, which here is also 1.
                            if (Convert.ToByte(ctrlMainChart.SetCurrentActiveSetNo) == 1)
                            {
                                ctrlMainChart.SetCurrentActiveSetNo = Convert.ToByte(RowsButton.Content);
                            }

                        }

                        // ChartType is one more than the global chart style, and ChartStyle is
                        // that style itself.
                        ctrlMainChart.ChartType = (byte)(DallaRa.GlobalFunction.OptChartStyle + 1);
                        ctrlMainChart.ChartStyle = DallaRa.GlobalFunction.OptChartStyle;


                        // Exactly one package branch runs. Packages 7, 9, 10 and any above 14 take
                        // nothing from extraoptions. In each branch, optmain and optsub choose
                        // which fields are read.
                        if (Convert.ToInt32(detailTable.Rows[k]["packageno"]) == 12)
                        {
                            if (strHSAttemp.Length > 1)
                            {
                                // Worked example: extraoptions "3,0,1,5" with optmain 0 and optsub
                                // 1 sets lChartNo 3, calls SetGraphMode(1) and calls
                                // SetChartIndex(5). With optmain 8 and optsub 6, only lChartNo is
                                // set.
                                if (tempSpace == 0 || (tempSpace == 8 && atempttempSpace > 4 && atempttempSpace < 8))
                                {
                                    ctrlMainChart.lChartNo = Convert.ToByte(strHSAttemp[0]);
                                    if (tempSpace == 0 && strHSAttemp.Length > 2)
                                    {
                                        if (atempttempSpace < 2)
                                        {
                                            ctrlMainChart.SetGraphMode(Convert.ToInt32(strHSAttemp[2]));
                                        }
                                        else
                                        {
                                            ctrlMainChart.SetGraphMode(0);
                                        }
                                        if (((atempttempSpace < 4) || (atempttempSpace == 25) || (atempttempSpace == 26) || (atempttempSpace == 28) || (atempttempSpace == 29)) && strHSAttemp.Length > 3)
                                        {
                                            ctrlMainChart.SetChartIndex(Convert.ToInt32(strHSAttemp[3]));
                                        }
                                        else
                                        {
                                            ctrlMainChart.SetChartIndex(0);
                                        }
                                    }
                                }
                                else if (tempSpace == 1 && strHSAttemp.Length > 2)
                                {
                                    // This three-field form sets dasha level, sub option, a signed
                                    // NextSet between -128 and 127, and settingType 1. Packages 3,
                                    // 4, 6 and 5 repeat it under their own optmain triggers.
                                    ctrlMainChart.DashaLevel = Convert.ToByte(strHSAttemp[0]);
                                    ctrlMainChart.optSub = Convert.ToByte(strHSAttemp[1]);
                                    ctrlMainChart.NextSet = Convert.ToSByte(strHSAttemp[2]);
                                    ctrlMainChart.settingType = 1;
                                }
                            }
                        }
                        else if (Convert.ToInt32(detailTable.Rows[k]["packageno"]) == 1)
                        {
                            if (strHSAttemp.Length > 0)
                            {
                                if ((tempSpace == 8 && atempttempSpace > 4 && atempttempSpace < 8) || (tempSpace == 9 && atempttempSpace > 4))
                                {
                                    ctrlMainChart.lChartNo = Convert.ToByte(strHSAttemp[0]);
                                }
                                else if (tempSpace == 6)
                                {
                                    // Option 6 skips an empty first field. The graph index in the
                                    // second field is optional.
                                    if (strHSAttemp[0] != "")
                                    {
                                        ctrlMainChart.SetGraphDisplayFlag = Convert.ToInt32(strHSAttemp[0]);
                                        if (strHSAttemp.Length > 1)
                                        {
                                            ctrlMainChart.GraphIndex = Convert.ToInt32(strHSAttemp[1]);
                                        }
                                    }
                                }
                                else if (tempSpace == 7)
                                {
                                    // Option 7 reads fields 0 to 2 without a length check, so it
                                    // needs at least three fields. The fourth field, the graph
                                    // display flag, is optional.
                                    if (Convert.ToInt32(strHSAttemp[0]) == 1)
                                    {
                                        ctrlMainChart.gAstakvargaChartFlag = true;
                                        ctrlMainChart.TableChartGraphCounter = 1;
                                    }
                                    else
                                    {
                                        ctrlMainChart.gAstakvargaChartFlag = false;
                                        ctrlMainChart.TableChartGraphCounter = 0;
                                    }
                                    if (Convert.ToInt32(strHSAttemp[1]) == 1)
                                    {
                                        ctrlMainChart.LocalActiveSet.OptAshtakVarga = true;
                                    }
                                    else
                                    {
                                        ctrlMainChart.LocalActiveSet.OptAshtakVarga = false;
                                    }

                                    ctrlMainChart.LocalActiveSet.OptAstPaddhatiType = Convert.ToByte(strHSAttemp[2]);
                                    if (strHSAttemp.Length > 3)
                                    {
                                        ctrlMainChart.SetGraphDisplayFlag = Convert.ToInt32(strHSAttemp[3]);
                                    }

                                }
                                else if (tempSpace == 14)
                                {
                                    // Option 14 needs three numeric fields. The birth date is then
                                    // set to today's date from the local clock.
                                    ctrlMainChart.lGraphCategory = Convert.ToInt32(strHSAttemp[0]);
                                    ctrlMainChart.lAstroGraphType = Convert.ToInt32(strHSAttemp[1]);
                                    ctrlMainChart.LineBarGraphType = Convert.ToByte(strHSAttemp[2]);

                                    ctrlMainChart.BirthDate.Day = System.DateTime.Now.Day;
                                    ctrlMainChart.BirthDate.Month = System.DateTime.Now.Month;
                                    ctrlMainChart.BirthDate.Year = System.DateTime.Now.Year;
                                }
                                else if (tempSpace == 13)
                                {
                                    if (strHSAttemp[0] != "")
                                    {
                                        // An empty first field leaves the house option at 0
                                        // instead of being parsed.
                                        ctrlMainChart.TransitHseOption = Convert.ToInt32(strHSAttemp[0]);
                                    }
                                    else
                                    {
                                        ctrlMainChart.TransitHseOption = 0;
                                    }
                                }

                            }
                        }
                        else if (Convert.ToInt32(detailTable.Rows[k]["packageno"]) == 2)
                        {
                            if (strHSAttemp.Length > 0)
                            {
                                if (strHSAttemp[0].Length > 0)
                                {
                                    // Package 2 sets the graph flag only for optmain 4 with optsub
                                    // 0 and a non-empty first field.
                                    if ((tempSpace == 4 && atempttempSpace == 0))
                                    {
                                        ctrlMainChart.SetGraphDisplayFlag = Convert.ToInt32(strHSAttemp[0]);
                                    }
                                }
                            }
                        }
                        else if (Convert.ToInt32(detailTable.Rows[k]["packageno"]) == 3)
                        {
                            if (strHSAttemp.Length > 1)
                            {
                                if (tempSpace == 6 && strHSAttemp.Length > 2)
                                {
                                    ctrlMainChart.DashaLevel = Convert.ToByte(strHSAttemp[0]);
                                    ctrlMainChart.optSub = Convert.ToByte(strHSAttemp[1]);
                                    ctrlMainChart.NextSet = Convert.ToSByte(strHSAttemp[2]);
                                    ctrlMainChart.settingType = 1;
                                }
                                else if (tempSpace == 0)
                                {
                                    // Package 3 reads the chart number for optmain 0, and the
                                    // dasha form for optmain 6.
                                    ctrlMainChart.lChartNo = Convert.ToByte(strHSAttemp[0]);
                                }
                            }
                        }
                        else if (Convert.ToInt32(detailTable.Rows[k]["packageno"]) == 4)
                        {
                            if (strHSAttemp.Length > 1)
                            {
                                if (tempSpace == 4 && strHSAttemp.Length > 2)
                                {
                                    ctrlMainChart.DashaLevel = Convert.ToByte(strHSAttemp[0]);
                                    ctrlMainChart.optSub = Convert.ToByte(strHSAttemp[1]);
                                    ctrlMainChart.NextSet = Convert.ToSByte(strHSAttemp[2]);
                                    ctrlMainChart.settingType = 1;
                                }
                                else if (tempSpace == 3)
                                {
                                    // Package 4 uses the dasha form for optmain 4 and a chart
                                    // number for optmain 3.
                                    ctrlMainChart.lChartNo = Convert.ToByte(strHSAttemp[0]);
                                }

                            }
                        }
                        else if (Convert.ToInt32(detailTable.Rows[k]["packageno"]) == 6)
                        {
                            if (strHSAttemp.Length > 1)
                            {
                                if (tempSpace == 11 && strHSAttemp.Length > 2)
                                {
                                    ctrlMainChart.DashaLevel = Convert.ToByte(strHSAttemp[0]);
                                    ctrlMainChart.optSub = Convert.ToByte(strHSAttemp[1]);
                                    ctrlMainChart.NextSet = Convert.ToSByte(strHSAttemp[2]);
                                    ctrlMainChart.settingType = 1;
                                }
                                else if (tempSpace > 4 && tempSpace < 9)
                                {
                                    // Package 6 reads a chart number for optmain 5 through 8 and
                                    // the dasha form for optmain 11.
                                    ctrlMainChart.lChartNo = Convert.ToByte(strHSAttemp[0]);
                                }
                            }
                        }
                        else if (Convert.ToInt32(detailTable.Rows[k]["packageno"]) == 5)
                        {
                            if (strHSAttemp.Length > 1)
                            {
                                // Package 5 picks the dasha form or a chart number from specific
                                // optmain and optsub pairs. Other pairs set neither.
                                if (((tempSpace == 0 && atempttempSpace == 11) || (tempSpace == 3 && atempttempSpace == 5)) && strHSAttemp.Length > 2)
                                {
                                    ctrlMainChart.DashaLevel = Convert.ToByte(strHSAttemp[0]);
                                    ctrlMainChart.optSub = Convert.ToByte(strHSAttemp[1]);
                                    ctrlMainChart.NextSet = Convert.ToSByte(strHSAttemp[2]);
                                    ctrlMainChart.settingType = 1;
                                }
                                else if ((tempSpace == 0 && atempttempSpace < 4) || (tempSpace == 3 && (atempttempSpace == 3 || atempttempSpace == 4 || atempttempSpace == 7)))
                                {
                                    ctrlMainChart.lChartNo = Convert.ToByte(strHSAttemp[0]);
                                }
                            }
                        }
                        else if (Convert.ToInt32(detailTable.Rows[k]["packageno"]) == 8)
                        {
                            if (strHSAttemp.Length > 1)
                            {
                                if (tempSpace == 7)
                                {
                                    // The first field is kept as text, not parsed, and the second
                                    // must be a byte.
                                    ctrlMainChart.PanchangFestivalStr = strHSAttemp[0];
                                    ctrlMainChart.optSubSub = Convert.ToByte(strHSAttemp[1]);
                                }
                            }
                        }
                        else if (Convert.ToInt32(detailTable.Rows[k]["packageno"]) == 11)
                        {
                            // Package 11 hides the cancel and print options whatever extraoptions
                            // holds. A non-empty first field selects the detail index.
                            ctrlMainChart.SetDisplayCancelFlag = false;
                            ctrlMainChart.SetDisplayPrintFlag = false;
                            if (strHSAttemp.Length > 0)
                            {
                                if (strHSAttemp[0] != "")
                                {
                                    ctrlMainChart.SetDetailIndex = Convert.ToInt32(strHSAttemp[0]);
                                }
                            }

                        }
                        else if (Convert.ToInt32(detailTable.Rows[k]["packageno"]) == 13)
                        {
                            if (strHSAttemp.Length > 1)
                            {
                                // Package 13 takes a chart number for optmain 0 with optsub 1 or
                                // 2, for optmain 2, and for optmain 3 with optsub 1.
                                if ((tempSpace == 0 && atempttempSpace > 0 && atempttempSpace < 3) || ((tempSpace == 2) || (tempSpace == 3 && atempttempSpace == 1)))
                                {
                                    ctrlMainChart.lChartNo = Convert.ToByte(strHSAttemp[0]);
                                }
                            }
                        }
                        else if (Convert.ToInt32(detailTable.Rows[k]["packageno"]) == 14)
                        {
                            if (strHSAttemp.Length > 0)
                            {
                                if (strHSAttemp[0] != "")                                  
                                {
                                    if ((tempSpace == 18)||(tempSpace == 19)||(tempSpace == 14 && (atempttempSpace == 0 || atempttempSpace == 16)))
                                    {
                                        // Package 14 takes a planet value for optmain 18 or 19, or
                                        // for optmain 14 with optsub 0 or 16.
                                        ctrlMainChart.optsubsubsubPlanet = Convert.ToInt32(strHSAttemp[0]);
                                    }
                                }
                            }
                        }

                          // The KP number from YearGallerySplitButton is applied only when it is positive. Otherwise
                          // the panel keeps its own value.
                          if (Convert.ToInt32(YearGallerySplitButton.Label) > 0)
                          {
                              ctrlMainChart.SetKPNo = Convert.ToByte(YearGallerySplitButton.Label);
                          }

                      
                        // Table mode comes from the window and font size from the global value
                        // this row just set.
                        ctrlMainChart.SetTableON = tableOn;
                        ctrlMainChart.SetFontSize = GlobalState.DefaultFontSize;
                        // The option indices are applied last, after every property above is set
                        // and while OuterCall is still raised.
                        ctrlMainChart.CallSetOptIndex((byte)tempSpace, (byte)atempttempSpace, (byte)aprotmp);
                        FrmShow.OuterCall = false;



                    }
                    // This margin replaces the earlier one. It leaves a strip on the right and
                    // bottom as wide as this row's splitter thickness, so a thickness of 4 leaves
                    // 4 pixels for the splitters that share the panel's cells.
                    ctrlMainChart.Margin = new Thickness(0, 0, splitterThickness, splitterThickness);

                    // The panel is added after its two splitters, so HostGrid.Children holds a
                    // column splitter, a row splitter and a panel for each template row.
                    ctrlMainChart.MouseLeftButtonDown += new MouseButtonEventHandler(OnChartMouseDown);
                    ctrlMainChart.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(SwapChartWithSelected);
                    HostGrid.Children.Add(ctrlMainChart);
                }
                // isUpdating is raised only while the three labels take the values from the last
                // processed row, and is lowered before drawing.
                isUpdating = true;


                FontSizeButton.Label = GlobalState.DefaultFontSize.ToString();

                DaySplitButton.Label = HeightTemp.ToString();

                MonthSplitButton.Label = splitterThickness.ToString();
                isUpdating = false;

                // Drawing waits until every panel is added and every row and column definition is
                // sized.
                ShowCharts();
            }
            catch (Exception ex)
            {
                // The message text is the only report. isUpdating and FrmShow.OuterCall keep
                // whatever value they had when the exception was thrown.
                MessageBox.Show(ex.Message);
            }
        }

     




        /// <summary>
        /// Draws every chart panel in HostGrid. OuterCall is true for the whole pass and reset at the
        /// end.
        /// </summary>
        private void ShowCharts()
        {
            FrmShow.OuterCall = true;

            // Children also holds the GridSplitters, and the exact type test skips them and any
            // subclass of FrmShow.
            for (int g = 0; g < HostGrid.Children.Count; g++)
            {
                if (((HostGrid.Children[g].GetType()) == typeof(FrmShow)))
                {
                    // Panels laid out from rows with packageno 0 keep their default gPackageType
                    // and are not drawn.
                    if (((FrmShow)HostGrid.Children[g]).gPackageType > 0)
                    {
                        ((FrmShow)HostGrid.Children[g]).CallShow();
                    }
                }
               

            }
            FrmShow.OuterCall = false;
           
        }
    }
}

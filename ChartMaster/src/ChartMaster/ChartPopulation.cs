/*
 * Edits the label layout of a population chart and stores it in the ChartPopMaster table.
 * houseTable holds one row per house and label number, with position, alignment, angle, size, font
 * size and language, and it is the working copy behind every edit. SavePopulation writes that copy
 * to the database, and LoadPopulation rebuilds it from saved rows, drawing a canvas TextBlock
 * named Pop_{population}_{house}_{number} for each row. The align, width and height tools copy
 * anchor values captured by FindBlockAtPointer onto rows hit by a pointer test, then re-run the
 * house selection handler. RedrawBlock swaps two label numbers on both the canvas and houseTable,
 * using i * 100 as a temporary number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using DallaRa;
using System.Data;


namespace ChartMaster
{
    public sealed partial class ChartPopulation : UserControl
    {
        /// <summary>
        /// After a Yes answer, checks whether a population with the selected name, size and
        /// language already exists. If so, it deletes those rows only when the user agrees to
        /// overwrite, then inserts one database row per houseTable row.
        /// </summary>
        private void SavePopulation(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Do you want to save this population?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // The population size is the combo index plus one, so the first entry means one
                // label per house. Single quotes in the name are doubled so the name stays one SQL
                // string literal.
                string strSql = "Select count(*) from ChartPopMaster where PopulationName like '" + PopulationNameCombo.SelectedItem.ToString().Replace("'", "''") + "' and Population=" + (Convert.ToInt32(PopulationCombo.SelectedIndex) + 1) + " and LanguageCode=" + languageCode;
                int intcount = Convert.ToInt32(DBModule.GetExecuteScalar(strSql, "ChartMaster", false));

                // Declining the overwrite returns before any insert, so the stored rows stay as
                // they were.
                if (intcount > 0)
                {
                    result = MessageBox.Show("Population already exist. Overrite it?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.Yes)
                    {
                        // The existing rows are removed first, so the inserts below replace them
                        // rather than adding to them.
                        strSql = "Delete from ChartPopMaster where PopulationName='" + PopulationNameCombo.SelectedItem.ToString().Replace("'", "''") + "' and Population=" + (Convert.ToInt32(PopulationCombo.SelectedIndex) + 1) + " and LanguageCode=" + languageCode;
                        DBModule.GetExecuteNonQuery(strSql, "ChartMaster", false);
                    }
                    else
                        return;
                }
                // Only PopulationName comes from the combo. Every other value, including
                // Population and LanguageCode, is copied from the houseTable row rather than from
                // the combo or the languageCode field.
                strSql = "Insert into ChartPopMaster(PopulationName,HouseNo,Population,PopulationNo,X,Y,FontSize,LanguageCode,Align,Angle,Width,Height) values(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12)";

                for (int i = 0; i < houseTable.Rows.Count; i++)
                {
                    string[] stgParamNm = new string[12] { "@p1", "@p2", "@p3", "@p4", "@p5", "@p6", "@p7", "@p8", "@p9", "@p10", "@p11", "@p12" };
                    // The values are listed in the same order as @p1..@p12 in the insert, so the
                    // two arrays must be kept in step when columns change.
                    object[] objParamValue = new object[12] { PopulationNameCombo.SelectedItem.ToString(), houseTable.Rows[i]["HouseNo"], houseTable.Rows[i]["Population"], houseTable.Rows[i]["PopulationNo"], houseTable.Rows[i]["X"], houseTable.Rows[i]["Y"], houseTable.Rows[i]["FontSize"], houseTable.Rows[i]["LanguageCode"], houseTable.Rows[i]["Align"], houseTable.Rows[i]["Angle"], houseTable.Rows[i]["Width"], houseTable.Rows[i]["Height"] };
                    DBModule.GetExecuteNonQuery(strSql, stgParamNm, objParamValue, "ChartMaster", false);
                }
            }
        }

        private void HandleUnusedClick(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Reads the saved layout of the population chosen in availablePopulations and lays it out
        /// for the size chosen in PopulationCombo. It redraws every house's labels and refills
        /// houseTable, then refills designTable and the grid for the house selected in
        /// HouseComboBox.
        /// </summary>
        private void LoadPopulation(object sender, RoutedEventArgs e)
        {
            string strPop = "";
            // The saved size is parsed from the item text with "Population" removed, so an item
            // whose text is "Population3" gives 3.
            if(availablePopulations.SelectedItem !=null)
                strPop = availablePopulations.SelectedItem.ToString().Replace("Population", "");
            else
            {
                MessageBox.Show("Select Population from Available list");
                return;
            }

            // Filters on the saved size taken from availablePopulations and on the current
            // languageCode, not on PopulationCombo.
            string strSql = "Select distinct * from ChartPopMaster where PopulationName like '" + PopulationNameCombo.SelectedItem.ToString().Replace("'", "''") + "' and Population=" + Convert.ToInt32(strPop) + " and LanguageCode=" + languageCode;
            DataTable rtTable = DBModule.GetDataTable(strSql, "ChartMaster", false);
            
            // The canvas is cleared and re-rendered even when no saved rows are found. In that
            // case houseTable and designTable keep their previous contents.
            ChartCanvas.Children.Clear();
            RenderChart();
            if (rtTable.Rows.Count > 0)
            {
                // intCount is the number of labels each house should get now, and intLast is the
                // number of labels that were saved.
                int intCount = Convert.ToInt32(PopulationCombo.SelectedIndex + 1);
                int intLast = Convert.ToInt32(strPop);

                houseTable.Rows.Clear();
                int row_no = 0;
                // House numbers are scanned from 1 to 45, so saved rows for any other house number
                // are not loaded.
                for (int i = 1; i <= 45; i++)
                {
                    DataRow[] dRows = rtTable.Select("HouseNo=" + i, "PopulationNo ASC");

                    if (dRows.Length > 0)
                    {
                        // When more labels are wanted than were saved, the extra labels reuse the
                        // first saved row. With 3 saved and 5 wanted, labels 1 to 3 take saved
                        // rows 0 to 2 and labels 4 and 5 take row 0. Each house that has saved
                        // rows needs at least min(intCount, intLast) of them.
                        for (int j = 0; j < intCount; j++)
                        {
                            if (j < intLast)
                                row_no = j;
                            else
                                row_no = 0;

                            // The stored FontSize is divided by 10 for PositionLabel, while the
                            // TextBlock's FontSize below takes the stored value unscaled. A stored
                            // 120 gives 12.0 here.
                            double fntSize = (Convert.ToDouble(dRows[row_no]["FontSize"]) / 10);
                            int pop = Convert.ToInt32(PopulationCombo.SelectedIndex + 1);
                            int house_no = Convert.ToInt32(Convert.ToInt32(dRows[row_no]["HouseNo"].ToString()));
                            // The block is named from the current population, the house and the
                            // new label number j + 1. RedrawBlock later finds blocks by this name.
                            currentBlockName = "Pop_" + pop + "_" + house_no + "_" + Convert.ToInt32(j + 1);
                            // activeBlock is the shared field the label is built in, and it is the
                            // object added to the canvas after PositionLabel.
                            activeBlock = new TextBlock();
                            activeBlock.Name = currentBlockName;
                            activeBlock.HorizontalAlignment = HorizontalAlignment.Center;
                            activeBlock.VerticalAlignment = VerticalAlignment.Center;
                            activeBlock.Text = LabelTextBox.Text;
                            activeBlock.FontFamily = fontFamily;
                            activeBlock.FontSize = Convert.ToDouble(dRows[row_no]["FontSize"]);
                            activeBlock.LayoutTransform = new RotateTransform(Convert.ToInt32(dRows[row_no]["Angle"]));
                            PositionLabel(Convert.ToInt32(dRows[row_no]["X"]), Convert.ToInt32(dRows[row_no]["Y"]), dRows[row_no]["Align"].ToString(), fntSize, LabelTextBox.Text.Length, Convert.ToDouble(dRows[row_no]["Width"]), Convert.ToDouble(dRows[row_no]["Height"]));

                            ChartCanvas.Children.Add(activeBlock);

                            // The rebuilt row takes the current population size and the new
                            // sequential number, so saving again stores the layout under the
                            // current size.
                            DataRow dr1 = houseTable.NewRow();
                            dr1["HouseNo"] = dRows[row_no]["HouseNo"].ToString();
                            dr1["Population"] = PopulationCombo.SelectedIndex + 1;
                            dr1["PopulationNo"] = Convert.ToInt32(j + 1);
                            dr1["X"] = Convert.ToInt32(dRows[row_no]["X"]);
                            dr1["Y"] = Convert.ToInt32(dRows[row_no]["Y"]);
                            dr1["Align"] = dRows[row_no]["Align"].ToString();
                            dr1["Angle"] = Convert.ToInt32(dRows[row_no]["Angle"]);
                            dr1["Width"] = Convert.ToInt32(dRows[row_no]["Width"]);
                            dr1["Height"] = Convert.ToInt32(dRows[row_no]["Height"]);
                            dr1["FontSize"] = Convert.ToInt32(dRows[row_no]["FontSize"]);
                            dr1["LanguageCode"] = Convert.ToInt32(dRows[row_no]["LanguageCode"]);
                            houseTable.Rows.Add(dr1);
                        }
                    }
                }

                // designTable is refilled only when the selected house has rows. Otherwise the
                // grid keeps its previous rows.
                DataRow[] dRows1 = houseTable.Select("HouseNo=" + (HouseComboBox.SelectedIndex + 1), "PopulationNo ASC");

                if (dRows1.Length > 0)
                {
                    designTable.Rows.Clear();
                    for (int m = 0; m < dRows1.Length; m++)
                    {
                        DataRow dtRow1 = designTable.NewRow();
                        dtRow1["No"] = dRows1[m]["PopulationNo"];
                        dtRow1["X"] = dRows1[m]["X"];
                        dtRow1["Y"] = dRows1[m]["Y"];
                        dtRow1["Align"] = dRows1[m]["Align"];
                        dtRow1["Angle"] = dRows1[m]["Angle"];
                        dtRow1["Width"] = dRows1[m]["Width"];
                        dtRow1["Height"] = dRows1[m]["Height"];
                        designTable.Rows.Add(dtRow1);

                        // Each label of the selected house is also passed to AddPopulationLabel
                        // with its number, font size, position, alignment and size.
                        AddPopulationLabel(Convert.ToInt32(dRows1[m]["HouseNo"]), Convert.ToInt32(dRows1[m]["Population"]), Convert.ToInt32(dRows1[m]["PopulationNo"]), Convert.ToInt32(dRows1[m]["FontSize"]), Convert.ToInt32(dRows1[m]["X"]), Convert.ToInt32(dRows1[m]["Y"]), dRows1[m]["Align"].ToString(), Convert.ToDouble(dRows1[m]["Width"]), Convert.ToDouble(dRows1[m]["Height"]));
                    }

                    // Clearing ItemsSource first makes the grid rebind, even though the same
                    // DefaultView is assigned again.
                    LabelGrid.ItemsSource = null;
                    LabelGrid.ItemsSource = designTable.DefaultView;
                    // Selects the grid row for activePageNumber, which is counted from 1.
                    LabelGrid.SelectedIndex = activePageNumber - 1;
                }
            }
        }

        /// <summary>
        /// Resets the six tool buttons to the default colours. The toggle handlers call this first,
        /// so only the button they highlight afterwards keeps the tool colours.
        /// </summary>
        void ApplyButtonColors()
        {
            deleteButton.Background =new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            deleteButton.Foreground =new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);

            saveButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground); ;
            saveButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);

            cancelButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground); ;
            cancelButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);

            centerButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground); 
            centerButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);

            downButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground); ;
            downButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);

            copyButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground); ;
            copyButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
        }

        /// <summary>
        /// Uses anchorX and anchorY both as the pointer position to test and as the output. Each
        /// row that contains the point overwrites the anchor position, width, height and alignment
        /// with its own values, and pendingChanges counts the matches.
        /// </summary>
        void FindBlockAtPointer()
        {
            // A count of zero after the loop means no label was under the point.
            pendingChanges = 0;

            for (int i = 0; i < houseTable.Rows.Count; i++)
            {
                // The hit box is the row's X to X + Width across and a fixed 12 units down from Y.
                // Both edges are strict, so a point exactly on an edge does not match.
                if (Convert.ToInt32(houseTable.Rows[i]["X"]) < anchorX && anchorX < (Convert.ToInt32(houseTable.Rows[i]["X"]) + Convert.ToInt32(houseTable.Rows[i]["Width"])) && Convert.ToInt32(houseTable.Rows[i]["Y"]) < anchorY && anchorY < (Convert.ToInt32(houseTable.Rows[i]["Y"]) + 12))
                {
                    // Later rows are tested against the overwritten anchor. With a pointer at
                    // (105, 203) and a row at X 100, Width 50, Y 200, the anchor becomes (100,
                    // 200), and a later row now needs X < 100 < X + Width to match.
                    anchorX = Convert.ToInt32(houseTable.Rows[i]["X"]);
                    anchorY = Convert.ToInt32(houseTable.Rows[i]["Y"]);
                    anchorWidth = Convert.ToInt32(houseTable.Rows[i]["Width"]);
                    anchorHeight = Convert.ToInt32(houseTable.Rows[i]["Height"]);
                    anchorAlign = houseTable.Rows[i]["Align"].ToString();
                    pendingChanges++;
                }
            }
        }

        /// <summary>
        /// Moves every row hit at (pageSize, pointerY) so that it lines up with the anchor box on
        /// X, then adopts the anchor's alignment.
        /// </summary>
        void AlignBlocksX()
        {
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            for (int i = 0; i < houseTable.Rows.Count; i++)
            {
                // Same strict 12-unit hit box as FindBlockAtPointer, with pageSize as the X
                // coordinate and pointerY as the Y coordinate.
                if (Convert.ToInt32(houseTable.Rows[i]["X"]) < pageSize && pageSize < (Convert.ToInt32(houseTable.Rows[i]["X"]) + Convert.ToInt32(houseTable.Rows[i]["Width"])) && Convert.ToInt32(houseTable.Rows[i]["Y"]) < pointerY && pointerY < (Convert.ToInt32(houseTable.Rows[i]["Y"]) + 12))
                {

                    // The branch is chosen by the row's own alignment before it is overwritten
                    // with anchorAlign.
                    if (houseTable.Rows[i]["Align"].ToString() == "Center")
                    {
                        // Centres the row in the anchor box using integer division. With anchor X
                        // 100, anchor width 80 and row width 50, X becomes 100 + 15 = 115. The
                        // Right branch would give 100 + 30 = 130, and Left would give 100.
                        houseTable.Rows[i]["X"] = anchorX + ((anchorWidth - Convert.ToInt32(houseTable.Rows[i]["Width"])) / 2);
                        houseTable.Rows[i]["Align"] = anchorAlign;
                        // AcceptChanges commits each edit, so the rows end up in the Unchanged
                        // state rather than Modified.
                        houseTable.AcceptChanges();
                    }
                    else if (houseTable.Rows[i]["Align"].ToString() == "Right")
                    {
                        houseTable.Rows[i]["X"] = anchorX + (anchorWidth - Convert.ToInt32(houseTable.Rows[i]["Width"]));
                        houseTable.Rows[i]["Align"] = anchorAlign;
                        houseTable.AcceptChanges();
                    }
                    else
                    {
                        houseTable.Rows[i]["X"] = anchorX;
                        houseTable.Rows[i]["Align"] = anchorAlign;
                        houseTable.AcceptChanges();
                    }
                }
            }

            // The house selection handler is run with null arguments after all rows are updated.
            // The wait cursor is cleared only after it returns.
            OnHouseSelectionChanged(null, null);
            System.Windows.Input.Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Sets Y to anchorY for every row hit at (pageSize, pointerY), leaving X, Width and
        /// alignment unchanged.
        /// </summary>
        void AlignBlocksY()
        {
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            for (int i = 0; i < houseTable.Rows.Count; i++)
            {
                if (Convert.ToInt32(houseTable.Rows[i]["X"]) < pageSize && pageSize < (Convert.ToInt32(houseTable.Rows[i]["X"]) + Convert.ToInt32(houseTable.Rows[i]["Width"])) && Convert.ToInt32(houseTable.Rows[i]["Y"]) < pointerY && pointerY < (Convert.ToInt32(houseTable.Rows[i]["Y"]) + 12))
                {
                    houseTable.Rows[i]["Y"] = anchorY;
                    houseTable.AcceptChanges();
                }
            }

            OnHouseSelectionChanged(null, null);
            System.Windows.Input.Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Gives every row hit at (pageSize, pointerY) the anchor width, moving X through
        /// ComputeAlignedX so the label keeps its alignment.
        /// </summary>
        void ApplySameWidthAtPointer()
        {
            double width = 0;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            for (int i = 0; i < houseTable.Rows.Count; i++)
            {
                if (Convert.ToInt32(houseTable.Rows[i]["X"]) < pageSize && pageSize < (Convert.ToInt32(houseTable.Rows[i]["X"]) + Convert.ToInt32(houseTable.Rows[i]["Width"])) && Convert.ToInt32(houseTable.Rows[i]["Y"]) < pointerY && pointerY < (Convert.ToInt32(houseTable.Rows[i]["Y"]) + 12))
                {
                    // The old width is read before Width is overwritten below, because
                    // ComputeAlignedX needs both the old and the new width.
                    width = Convert.ToDouble(houseTable.Rows[i]["Width"]);

                    houseTable.Rows[i]["X"] = ComputeAlignedX(houseTable.Rows[i]["Align"].ToString(), Convert.ToInt32(houseTable.Rows[i]["X"]), anchorWidth, width);
                    houseTable.Rows[i]["Width"] = anchorWidth;
                    houseTable.AcceptChanges();
                }
            }

            OnHouseSelectionChanged(null, null);
            System.Windows.Input.Mouse.OverrideCursor = null;
        }

        void ApplyHeightAtPointer()
        {
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            for (int i = 0; i < houseTable.Rows.Count; i++)
            {
                if (Convert.ToInt32(houseTable.Rows[i]["X"]) < pageSize && pageSize < (Convert.ToInt32(houseTable.Rows[i]["X"]) + Convert.ToInt32(houseTable.Rows[i]["Width"])) && Convert.ToInt32(houseTable.Rows[i]["Y"]) < pointerY && pointerY < (Convert.ToInt32(houseTable.Rows[i]["Y"]) + 12))
                {
                    // Only Height changes. The hit test still uses the fixed 12-unit band, not the
                    // row's Height.
                    houseTable.Rows[i]["Height"] = anchorHeight;
                    houseTable.AcceptChanges();
                }
            }

            OnHouseSelectionChanged(null, null);
            System.Windows.Input.Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Applies the anchor width to every row in houseTable, with no hit test, so labels of all
        /// houses and populations change.
        /// </summary>
        void ApplySameWidthToAll()
        {
            double width = 0;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            for (int i = 0; i < houseTable.Rows.Count; i++)
            {
                width = Convert.ToDouble(houseTable.Rows[i]["Width"]);

                houseTable.Rows[i]["X"] = ComputeAlignedX(houseTable.Rows[i]["Align"].ToString(), Convert.ToInt32(houseTable.Rows[i]["X"]), anchorWidth, width);
                houseTable.Rows[i]["Width"] = anchorWidth;
                houseTable.AcceptChanges();
            }

            OnHouseSelectionChanged(null, null);
            System.Windows.Input.Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Sets every row's Height to anchorHeight, across all houses, with no hit test.
        /// </summary>
        void ApplyHeightToAll()
        {
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            for (int i = 0; i < houseTable.Rows.Count; i++)
            {
                houseTable.Rows[i]["Height"] = anchorHeight;
                houseTable.AcceptChanges();
            }

            OnHouseSelectionChanged(null, null);
            System.Windows.Input.Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Turns the X-align tool on or off. deleteButton is the button that shows this tool's
        /// state.
        /// </summary>
        private void ToggleXAlign(object sender, RoutedEventArgs e)
        {
            // isAlignToggled is shared with ToggleSameWidth. If X-align is on and the Same All W
            // button is pressed, the flag flips to false, so that button shows "Same All W ON" and
            // alignMode returns to 0.
            isAlignToggled = !isAlignToggled;

            ApplyButtonColors();

            if (isAlignToggled == true)
            {
                deleteButton.Content = "X-Align OFF";
                // alignMode 1 marks the X-align tool, and 0 means no tool is active.
                alignMode = 1;
                deleteButton.Background =new SolidColorBrush(ButtonColors.ChartColors.ToolButtonBackground);
                deleteButton.Foreground =new SolidColorBrush(ButtonColors.ChartColors.ToolButtonForeground);
            }
            else
            {
                deleteButton.Content = "X-Align ON";
                alignMode = 0;
                // Turning the tool off also clears the hit count left by FindBlockAtPointer.
                pendingChanges = 0;
            }
        }

        /// <summary>
        /// Turns the same-width tool on or off through downButton, setting alignMode to 5 when on.
        /// </summary>
        private void ToggleSameWidth(object sender, RoutedEventArgs e)
        {
            isAlignToggled = !isAlignToggled;

            ApplyButtonColors();

            if (isAlignToggled == true)
            {
                downButton.Content = "Same All W OFF";
                alignMode = 5;
                downButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ToolButtonBackground);
                downButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ToolButtonForeground);
            }
            else
            {
                downButton.Content = "Same All W ON";
                alignMode = 0;
                pendingChanges = 0;
            }
        }

        /// <summary>
        /// Swaps labels i and j of the current house on the canvas, then redraws the label now
        /// numbered j in red at the given position, size, alignment and angle. It also swaps their
        /// PopulationNo values in houseTable.
        /// </summary>
        private void RedrawBlock(int i, int j, int strSize, int mX, int mY, string xAlign, int Angle, double mW, double mH)
        {
            // The font size is divided by 10 for PositionLabel, while the TextBlock's FontSize
            // takes strSize as is.
            double fntSize = (Convert.ToDouble(strSize) / 10);
            // Block names here use the number parsed from the selected item text. They match the
            // names created by LoadPopulation only when that number equals the combo index plus
            // one.
            int pop = Convert.ToInt32(PopulationCombo.SelectedItem.ToString().Replace("Population", ""));
            int house_no = Convert.ToInt32(HouseComboBox.SelectedItem.ToString().Replace("House", ""));

            double left = 1, top = 1, wid = 0, ht = 0;
            TextAlignment txtAlign = TextAlignment.Center;
            Transform txtTransform = null;
            string strAlign = "";


            // Step one renames block i to i * 100. A direct rename to j would leave two blocks
            // named j, and the name lookup below could return the wrong one.
            this.currentBlockName = "Pop_" + pop + "_" + house_no + "_" + i;
            this.activeBlock = (TextBlock)(((LogicalTreeHelper.FindLogicalNode(ChartCanvas, currentBlockName))));
            if (this.activeBlock != null)
            {
                // The block's position, size, text alignment and transform are copied so that the
                // recreated block keeps its geometry.
                left = Canvas.GetLeft(this.activeBlock);
                top = Canvas.GetTop(this.activeBlock);
                wid = this.activeBlock.Width;
                ht = this.activeBlock.Height;
                txtAlign = this.activeBlock.TextAlignment;
                txtTransform = this.activeBlock.LayoutTransform;
                ChartCanvas.Children.Remove(this.activeBlock);

                this.currentBlockName = "Pop_" + pop + "_" + house_no + "_" + (i * 100);
                if (txtAlign == TextAlignment.Left)
                    strAlign = "Left";
                else if (txtAlign == TextAlignment.Right)
                    strAlign = "Right";
                else
                    strAlign = "Center";

                this.activeBlock = new TextBlock();
                this.activeBlock.Name = currentBlockName;
                this.activeBlock.HorizontalAlignment = HorizontalAlignment.Center;
                this.activeBlock.VerticalAlignment = VerticalAlignment.Center;
                this.activeBlock.Foreground =new SolidColorBrush(Colors.Blue);
                this.activeBlock.FontWeight = FontWeights.Bold;
                this.activeBlock.FontFamily = fontFamily;
                this.activeBlock.Text = LabelTextBox.Text;
                // Width defaults to NaN when it was never set, and NaN > 0 is false. So only
                // blocks with an explicit width keep it and get the yellow background.
                if (wid > 0)
                {
                    this.activeBlock.Width = wid;
                    this.activeBlock.Background = new SolidColorBrush(Colors.Yellow);
                }

                if (ht > 0)
                    this.activeBlock.Height = ht;

                this.activeBlock.LayoutTransform = txtTransform;

                this.activeBlock.FontSize = Convert.ToDouble(strSize);
                PositionLabel((int)left, (int)top, strAlign, fntSize, LabelTextBox.Text.Length, wid, ht);
                ChartCanvas.Children.Add(this.activeBlock);
            }

            // Step two renames block j to i, in the same way as step one.
            this.currentBlockName = "Pop_" + pop + "_" + house_no + "_" + j;
            this.activeBlock = (TextBlock)(((LogicalTreeHelper.FindLogicalNode(ChartCanvas, currentBlockName))));
            if (this.activeBlock != null)
            {
                left = Canvas.GetLeft(this.activeBlock);
                top = Canvas.GetTop(this.activeBlock);
                wid = this.activeBlock.Width;
                ht = this.activeBlock.Height;
                txtAlign = this.activeBlock.TextAlignment;
                txtTransform = this.activeBlock.LayoutTransform;
                ChartCanvas.Children.Remove(this.activeBlock);

                this.currentBlockName = "Pop_" + pop + "_" + house_no + "_" + i;
                if (txtAlign == TextAlignment.Left)
                    strAlign = "Left";
                else if (txtAlign == TextAlignment.Right)
                    strAlign = "Right";
                else
                    strAlign = "Center";

                this.activeBlock = new TextBlock();
                this.activeBlock.Name = currentBlockName;
                this.activeBlock.HorizontalAlignment = HorizontalAlignment.Center;
                this.activeBlock.VerticalAlignment = VerticalAlignment.Center;
                this.activeBlock.Foreground = new SolidColorBrush(Colors.Blue);
                this.activeBlock.FontWeight = FontWeights.Bold;
                this.activeBlock.FontFamily = fontFamily;
                this.activeBlock.Text = LabelTextBox.Text;
                if (wid > 0)
                {
                    this.activeBlock.Width = wid;
                    this.activeBlock.Background = new SolidColorBrush(Colors.Yellow);
                }

                if (ht > 0)
                    this.activeBlock.Height = ht;

                this.activeBlock.LayoutTransform = txtTransform;

                this.activeBlock.FontSize = Convert.ToDouble(strSize);
                PositionLabel((int)left, (int)top, strAlign, fntSize, LabelTextBox.Text.Length, wid, ht);
                ChartCanvas.Children.Add(this.activeBlock);
            }


            // Step three renames the temporary block i * 100 to j, completing the swap. With i = 3
            // and j = 4, the blocks are renamed 3 to 300, 4 to 3, then 300 to 4.
            this.currentBlockName = "Pop_" + pop + "_" + house_no + "_" + (i * 100);
            this.activeBlock = (TextBlock)(((LogicalTreeHelper.FindLogicalNode(ChartCanvas, currentBlockName))));
            if (this.activeBlock != null)
            {
                left = Canvas.GetLeft(this.activeBlock);
                top = Canvas.GetTop(this.activeBlock);
                wid = this.activeBlock.Width;
                ht = this.activeBlock.Height;
                txtAlign = this.activeBlock.TextAlignment;
                txtTransform = this.activeBlock.LayoutTransform;
                ChartCanvas.Children.Remove(this.activeBlock);

                this.currentBlockName = "Pop_" + pop + "_" + house_no + "_" + j;
                if (txtAlign == TextAlignment.Left)
                    strAlign = "Left";
                else if (txtAlign == TextAlignment.Right)
                    strAlign = "Right";
                else
                    strAlign = "Center";

                this.activeBlock = new TextBlock();
                this.activeBlock.Name = currentBlockName;
                this.activeBlock.HorizontalAlignment = HorizontalAlignment.Center;
                this.activeBlock.VerticalAlignment = VerticalAlignment.Center;
                this.activeBlock.Foreground = new SolidColorBrush(Colors.Blue);
                this.activeBlock.FontWeight = FontWeights.Bold;
                this.activeBlock.FontFamily = fontFamily;
                this.activeBlock.Text = LabelTextBox.Text;
                if (wid > 0)
                {
                    this.activeBlock.Width = wid;
                    this.activeBlock.Background = new SolidColorBrush(Colors.Yellow);
                }

                if (ht > 0)
                    this.activeBlock.Height = ht;

                this.activeBlock.LayoutTransform = txtTransform;

                this.activeBlock.FontSize = Convert.ToDouble(strSize);
                PositionLabel((int)left, (int)top, strAlign, fntSize, LabelTextBox.Text.Length, wid, ht);
                ChartCanvas.Children.Add(this.activeBlock);
            }


            //CALCULATE NEW TEXT                      
            this.currentBlockName = "Pop_" + pop + "_" + house_no + "_" + j;
            // Block j, which was label i before the swap, is removed and drawn again in red from
            // the parameters rather than from its old geometry.
            this.activeBlock = (TextBlock)(((LogicalTreeHelper.FindLogicalNode(ChartCanvas, currentBlockName))));
            if (this.activeBlock != null)
            {
                ChartCanvas.Children.Remove(this.activeBlock);
            }

            this.activeBlock = new TextBlock();
            this.activeBlock.Name = currentBlockName;
            this.activeBlock.HorizontalAlignment = HorizontalAlignment.Center;
            this.activeBlock.VerticalAlignment = VerticalAlignment.Center;
            this.activeBlock.Foreground =new SolidColorBrush(Colors.Red);
            this.activeBlock.FontWeight = FontWeights.Bold;
            this.activeBlock.FontFamily = fontFamily;
            this.activeBlock.Text = LabelTextBox.Text;
            // A new rotation is built from Angle, replacing the transform copied in the steps
            // above.
            this.activeBlock.LayoutTransform = new RotateTransform(Angle);
            this.activeBlock.FontSize = Convert.ToDouble(strSize);
            PositionLabel(mX, mY, xAlign, fntSize, LabelTextBox.Text.Length, mW, mH);
            ChartCanvas.Children.Add(this.activeBlock);


            //UPDATE GRIDVIEW VALUE
            DataRow[] dRows = houseTable.Select("HouseNo=" + (HouseComboBox.SelectedIndex + 1) + " and Population=" + Convert.ToInt32(PopulationCombo.SelectedIndex + 1) + " and PopulationNo=" + i, "PopulationNo ASC");
            // The table swap runs only when a row numbered i exists for the selected house and
            // population.
            if (dRows.Length > 0)
            {
                for (int m = 0; m < houseTable.Rows.Count; m++)
                {
                    if (Convert.ToInt32(houseTable.Rows[m]["HouseNo"]) == (HouseComboBox.SelectedIndex + 1) && Convert.ToInt32(houseTable.Rows[m]["Population"]) == (PopulationCombo.SelectedIndex + 1) && i == Convert.ToInt32(houseTable.Rows[m]["PopulationNo"]))
                    {
                        // The same three-step rename is applied to houseTable rows. With i = 3 and
                        // j = 4, row 3 becomes 300, row 4 becomes 3, and row 300 becomes 4. Each
                        // loop stops at its first match.
                        houseTable.Rows[m]["PopulationNo"] = i * 100;
                        houseTable.AcceptChanges();
                        break;
                    }
                }

                for (int m = 0; m < houseTable.Rows.Count; m++)
                {
                    if (Convert.ToInt32(houseTable.Rows[m]["HouseNo"]) == (HouseComboBox.SelectedIndex + 1) && Convert.ToInt32(houseTable.Rows[m]["Population"]) == (PopulationCombo.SelectedIndex + 1) && j == Convert.ToInt32(houseTable.Rows[m]["PopulationNo"]))
                    {
                        houseTable.Rows[m]["PopulationNo"] = i;
                        houseTable.AcceptChanges();
                        break;
                    }
                }

                for (int m = 0; m < houseTable.Rows.Count; m++)
                {
                    if (Convert.ToInt32(houseTable.Rows[m]["HouseNo"]) == (HouseComboBox.SelectedIndex + 1) && Convert.ToInt32(houseTable.Rows[m]["Population"]) == (PopulationCombo.SelectedIndex + 1) && (i * 100) == Convert.ToInt32(houseTable.Rows[m]["PopulationNo"]))
                    {
                        houseTable.Rows[m]["PopulationNo"] = j;
                        houseTable.AcceptChanges();
                        break;
                    }
                }
                // The grid is refreshed for the selected house and population only after all three
                // renumberings are done.
                RefreshGrid((HouseComboBox.SelectedIndex + 1), (PopulationCombo.SelectedIndex + 1));
            }
        }

        /// <summary>
        /// Moves the selected grid row's label one place down by swapping it with the next number.
        /// It then advances the grid selection. In this method selectedRowIndex is the index of the
        /// designTable row.
        /// </summary>
        private void PlaceNextPopulation(object sender, RoutedEventArgs e)
        {
            // A negative index means no grid row is selected, so nothing is moved.
            if (selectedRowIndex < 0)
                return;
            // isDragging is true only while the swap is being drawn.
            isDragging = true;
            // The label count per house is parsed from the selected item text, for example 5 from
            // "Population5".
            int Population = Convert.ToInt32(PopulationCombo.SelectedItem.ToString().Replace("Population", ""));
            int no = Convert.ToInt32(designTable.Rows[selectedRowIndex]["No"]);
            int no2 = no + 1; //Second line no.

            // The last label has no next number. With 5 labels and row No 5, no2 is 6, so no swap
            // happens, but the selection still advances below.
            if (no2 <= Population)
            {
                RedrawBlock(no, no2, Convert.ToInt32(FontSizeLabel.Content), Convert.ToInt32(designTable.Rows[selectedRowIndex]["X"]), Convert.ToInt32(designTable.Rows[selectedRowIndex]["Y"]), designTable.Rows[selectedRowIndex]["Align"].ToString(), Convert.ToInt32(designTable.Rows[selectedRowIndex]["Angle"]), Convert.ToDouble(designTable.Rows[selectedRowIndex]["Width"]), Convert.ToDouble(designTable.Rows[selectedRowIndex]["Height"]));
            }

            isDragging = false;

            // The selection advances one row and is clamped to index Population - 1. With 5 labels
            // it never goes past index 4.
            selectedRowIndex = selectedRowIndex + 1;
            if (selectedRowIndex > Population - 1)
                selectedRowIndex = Population - 1;

            LabelGrid.SelectedIndex = selectedRowIndex;
        }

        /// <summary>
        /// Resets only applyButton to the default button colours.
        /// </summary>
        void ApplyResetButtonColor()
        {
            applyButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ButtonBackground);
            applyButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ButtonForeground);
        }
    }
}

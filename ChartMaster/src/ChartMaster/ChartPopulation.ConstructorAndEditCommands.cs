/*
 * Handles the editing commands of a WPF control that places population labels as named TextBlocks
 * on ChartCanvas. Label rows come from the ChartPopMaster table and design data from ChartDesign,
 * both through DBModule with SQL built by string concatenation and text values passed through
 * EscapeSqlText. Rows are copied into houseTable for every house and, for the selected house, into
 * designTable, which LabelGrid shows and the move, size and rotate buttons edit before redrawing.
 * Each block is made by setting currentBlockName, calling CreatePopulationBlock, placing
 * activeBlock with PositionLabel and adding it to the canvas; its Pop_population_house_number name
 * lets later code find and remove it. The isInitialized flag silences selection handlers while
 * code changes combos, and isAlignToggled, alignMode and pendingChanges drive a two-click align
 * sequence on mouse-up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Drawing.Printing;
using DallaRa;

namespace ChartMaster
{
    public sealed partial class ChartPopulation : UserControl
    {
        public ChartPopulation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside the quoted SQL literals built
        /// below, e.g. a'b becomes a''b; null passes through as null. Percent and underscore are
        /// left alone, so inside the like clauses they keep their pattern meaning.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Redraws the label for one designTable row from that row's No, position, alignment, angle
        /// and size. The font size comes from FontSizeLabel rather than the row, so every redraw
        /// uses the size currently shown there.
        /// </summary>
        private void RedrawDesignRow(int index)
        {
            DataRow row = designTable.Rows[index];
            RedrawLabel(Convert.ToInt32(row["No"]), Convert.ToInt32(FontSizeLabel.Content), Convert.ToInt32(row["X"]), Convert.ToInt32(row["Y"]), row["Align"].ToString(), Convert.ToInt32(row["Angle"]), Convert.ToDouble(row["Width"]), Convert.ToDouble(row["Height"]));
        }

        /// <summary>
        /// Builds a fresh TextBlock in activeBlock, named after currentBlockName, which callers
        /// must set first because later lookups find blocks by that name. Every block shows the
        /// LabelTextBox text. The rotation is a layout transform, so the rotated bounds take part
        /// in layout. The block is neither placed nor added to ChartCanvas here; callers position
        /// it with PositionLabel and then add it.
        /// </summary>
        private void CreatePopulationBlock(double size, int angle)
        {
            activeBlock = new TextBlock();
            activeBlock.Name = currentBlockName;
            activeBlock.HorizontalAlignment = HorizontalAlignment.Center;
            activeBlock.VerticalAlignment = VerticalAlignment.Center;
            activeBlock.Text = LabelTextBox.Text;
            activeBlock.FontFamily = fontFamily;
            activeBlock.FontSize = size;
            activeBlock.LayoutTransform = new RotateTransform(angle);
        }

        private void RemoveHouseBlocks(int population, int houseNo)
        {
            // Only the house number filters the rows; population is used only to build the block
            // names.
            DataRow[] rows = houseTable.Select("HouseNo=" + houseNo, "PopulationNo ASC");
            for (int i = 0; i < rows.Length; i++)
            {
                // Names are rebuilt from the position in the sorted list, not from each row's
                // PopulationNo, so blocks are found only while numbers run 1, 2, 3 without gaps,
                // as CopyHouse and CopyFromAvailable number them.
                currentBlockName = "Pop_" + population + "_" + houseNo + "_" + (i + 1);
                activeBlock = (TextBlock)LogicalTreeHelper.FindLogicalNode(ChartCanvas, currentBlockName);
                // A missing block is skipped, but its row is still removed.
                if (activeBlock != null)
                {
                    ChartCanvas.Children.Remove(activeBlock);
                }
                // Removing rows from houseTable does not disturb the loop, because Select returned
                // a separate array.
                houseTable.Rows.Remove(rows[i]);
                houseTable.AcceptChanges();
            }
        }

        /// <summary>
        /// Makes designTable mirror the given house rows and draws a label for each. An empty array
        /// returns at once and leaves designTable, the grid and the canvas untouched.
        /// </summary>
        private void ShowHouseRows(DataRow[] rows)
        {
            if (rows.Length <= 0)
            {
                return;
            }
            designTable.Rows.Clear();
            foreach (DataRow source in rows)
            {
                DataRow row = designTable.NewRow();
                // The grid's No column carries PopulationNo, which RedrawDesignRow and MoveLabelUp
                // later read back as the label number.
                row["No"] = source["PopulationNo"];
                row["X"] = source["X"];
                row["Y"] = source["Y"];
                row["Align"] = source["Align"];
                row["Angle"] = source["Angle"];
                row["Width"] = source["Width"];
                row["Height"] = source["Height"];
                designTable.Rows.Add(row);
                AddPopulationLabel(Convert.ToInt32(source["HouseNo"]), Convert.ToInt32(source["Population"]), Convert.ToInt32(source["PopulationNo"]), Convert.ToInt32(source["FontSize"]), Convert.ToInt32(source["X"]), Convert.ToInt32(source["Y"]), source["Align"].ToString(), Convert.ToDouble(source["Width"]), Convert.ToDouble(source["Height"]));
            }
            // Setting ItemsSource to null first forces the grid to rebind, even though the same
            // view object is assigned again.
            LabelGrid.ItemsSource = null;
            LabelGrid.ItemsSource = designTable.DefaultView;
            // activePageNumber is 1-based, hence the minus one.
            LabelGrid.SelectedIndex = activePageNumber - 1;
        }

        /// <summary>
        /// Appends one label row to houseTable. The style fields Angle, Width, Height, FontSize and
        /// LanguageCode come from source, while number, position and alignment come from the
        /// arguments, so callers can store scaled, mirrored or renumbered values. The style fields
        /// pass through Convert.ToInt32, which rounds half to even, e.g. 12.5 becomes 12 and 13.5
        /// becomes 14.
        /// </summary>
        private void AddHouseRow(DataRow source, object population, int populationNo, int x, int y, string align)
        {
            DataRow row = houseTable.NewRow();
            row["HouseNo"] = source["HouseNo"].ToString();
            row["Population"] = population;
            row["PopulationNo"] = populationNo;
            row["X"] = x;
            row["Y"] = y;
            row["Align"] = align;
            row["Angle"] = Convert.ToInt32(source["Angle"]);
            row["Width"] = Convert.ToInt32(source["Width"]);
            row["Height"] = Convert.ToInt32(source["Height"]);
            row["FontSize"] = Convert.ToInt32(source["FontSize"]);
            row["LanguageCode"] = Convert.ToInt32(source["LanguageCode"]);
            houseTable.Rows.Add(row);
        }

        private void OnDesignChanged(object sender, SelectionChangedEventArgs e)
        {
            // isInitialized is raised while code changes the combos itself; the handler then does
            // nothing.
            if (isInitialized)
            {
                return;
            }
            designName = heightComboBox.SelectedItem.ToString();
            // Reads the rows of the design picked in heightComboBox for the current chartStyle.
            string sql = "Select * from ChartDesign where chartStyle like '" + EscapeSqlText(chartStyle) + "' and DesignName like '" + EscapeSqlText(designName) + "' order by ObjectSeq";
            DataTable table = DBModule.GetDataTable(sql, "ChartMaster", false);
            if (table.Rows.Count > 0)
            {
                // The flag is raised around the programmatic selection, so OnPopulationNameChanged
                // only records the name and skips LoadPopulations, which is then called once
                // below.
                isInitialized = true;
                PopulationNameCombo.SelectedItem = table.Rows[0]["PopulationName"].ToString();
                isInitialized = false;
            }
            LoadPopulations();
            RenderChart();
            // houseTable is emptied before RefreshGrid, which receives 1-based house and
            // population numbers made from the two combos' zero-based indexes.
            houseTable.Rows.Clear();
            RefreshGrid(HouseComboBox.SelectedIndex + 1, PopulationCombo.SelectedIndex + 1);
        }

        /// <summary>
        /// applyToAll switches MoveRight, MoveDown, DecreaseWidth, IncreaseHeight and
        /// DecreaseHeight from the selected row to the first PopulationCombo.SelectedIndex + 1 rows
        /// of designTable.
        /// </summary>
        private void ToggleApplyToAll(object sender, RoutedEventArgs e)
        {
            applyToAll = !applyToAll;
            // The tool colors are applied after this reset call and only while the mode is on.
            ApplyResetButtonColor();
            if (applyToAll)
            {
                applyButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ToolButtonBackground);
                applyButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ToolButtonForeground);
            }
        }

        /// <summary>
        /// Last non-null item picked in PopulationNameCombo. RenamePopulationName uses it as the
        /// old name, while the combo's Text holds the new one.
        /// </summary>
        private string selectedPopulationName;

        private void OnPopulationNameChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PopulationNameCombo.SelectedItem != null)
            {
                // Recorded before the guard so that programmatic selections from OnDesignChanged
                // also update it.
                selectedPopulationName = PopulationNameCombo.SelectedItem.ToString();
            }
            if (isInitialized)
            {
                return;
            }
            LoadPopulations();
        }

        private void OnFontChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isInitialized)
            {
                return;
            }
            // The combo index picks the font, so the selected index must be 0 or 1; -1 or 2 throws
            // IndexOutOfRangeException.
            string[] fonts = new string[] { "LeoPalmEng01", "LeoPalmHindi01K010" };
            fontFamily = new FontFamily(fonts[fontComboBox.SelectedIndex]);
            LabelTextBox.FontFamily = fontFamily;
            // The same index becomes languageCode, which the ChartPopMaster queries and deletes
            // filter on, so switching font also changes which stored labels later loads and
            // deletes reach.
            languageCode = (byte)fontComboBox.SelectedIndex;
            // Every in-memory row gets the new code, but blocks already on the canvas are not
            // updated here.
            for (int i = 0; i < houseTable.Rows.Count; i++)
            {
                houseTable.Rows[i]["LanguageCode"] = languageCode;
                houseTable.AcceptChanges();
            }
        }

        /// <summary>
        /// On left-button release, either drops the selected design row at the pointer or, in an
        /// align mode, collects the points the align actions use.
        /// </summary>
        private void OnCanvasMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Released)
            {
                return;
            }
            if (!isAlignToggled)
            {
                currentBlockName = "";
                dragPoint = e.GetPosition(ChartCanvas);
                minX = (int)dragPoint.X;
                // maxX holds the Y coordinate here, as in OnCanvasMouseDown.
                maxX = (int)dragPoint.Y;
                DataRow row = designTable.Rows[activePageNumber - 1];
                // The expression reduces to the pointer position minus the anchor; e.g. a release
                // at (150, 80) with anchorX 10 and anchorY 5 gives X 140 and Y 75. The row edited
                // belongs to activePageNumber, which is 1-based.
                row["X"] = Convert.ToInt32(row["X"]) + (minX - Convert.ToInt32(row["X"])) - anchorX;
                row["Y"] = Convert.ToInt32(row["Y"]) + (maxX - Convert.ToInt32(row["Y"])) - anchorY;
                RedrawDesignRow(activePageNumber - 1);
            }
            if (isAlignToggled)
            {
                dragPoint = e.GetPosition(ChartCanvas);
                // First click of an align action: the pointer becomes the anchor, the second point
                // is cleared, and FindBlockAtPointer looks for the block under it.
                if (pendingChanges == 0)
                {
                    anchorX = (int)dragPoint.X;
                    anchorY = (int)dragPoint.Y;
                    pageSize = 0;
                    pointerY = 0;
                    FindBlockAtPointer();
                }
                // This is a separate if, not an else. If pendingChanges rises during the
                // first-click step, the action runs in the same release with the second point
                // equal to the anchor.
                if (pendingChanges > 0)
                {
                    // pageSize and pointerY hold the second point's X and Y for the align methods.
                    pageSize = (int)dragPoint.X;
                    pointerY = (int)dragPoint.Y;
                    // alignMode 0, which a toggle sets when it turns off, and any value outside 1
                    // to 6 do nothing.
                    switch (alignMode)
                    {
                        case 1:
                            AlignBlocksX();
                            break;
                        case 2:
                            AlignBlocksY();
                            break;
                        case 3:
                            ApplySameWidthAtPointer();
                            break;
                        case 4:
                            ApplyHeightAtPointer();
                            break;
                        case 5:
                            ApplySameWidthToAll();
                            break;
                        case 6:
                            ApplyHeightToAll();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Presses are ignored in align mode, where mouse-up handles both points. Otherwise the
        /// press point is stored in minX and maxX as X and Y, and isGenerating decides whether a
        /// label or a house under the pointer is selected.
        /// </summary>
        private void OnCanvasMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (isAlignToggled)
            {
                return;
            }
            currentBlockName = "";
            dragPoint = e.GetPosition(ChartCanvas);
            minX = (int)dragPoint.X;
            maxX = (int)dragPoint.Y;
            if (isGenerating)
            {
                SelectLabelAtPointer();
                return;
            }
            SelectHouseAtPointer();
        }

        /// <summary>
        /// Rebuilds every house of the selected population with positions scaled from the design's
        /// chart size to the size typed in x2TextBox and y2TextBox, after adding the optional
        /// offsets. Only houseTable and the canvas change; no database rows are written.
        /// </summary>
        private void ApplyScaleAndOffset(object sender, RoutedEventArgs e)
        {
            string sql = "Select * from ChartDesign where chartStyle like '" + EscapeSqlText(chartStyle) + "' and DesignName like '" + EscapeSqlText(designName) + "' order by ObjectSeq";
            DataTable table = DBModule.GetDataTable(sql, "ChartMaster", false);
            double targetWidth = Convert.ToDouble(x2TextBox.Text);
            double targetHeight = Convert.ToDouble(y2TextBox.Text);
            double chartWidth = Convert.ToDouble(table.Rows[0]["ChartW"]);
            double chartHeight = Convert.ToDouble(table.Rows[0]["ChartH"]);
            // E.g. ChartW 500 and a target of 600 give scaleX 1.2. A ChartW of 0 gives an infinite
            // scale, and Convert.ToInt32 then throws OverflowException.
            double scaleX = targetWidth / chartWidth;
            double scaleY = targetHeight / chartHeight;
            // An offset box left empty means no offset.
            double offsetX = xTextBox.Text.Trim() == "" ? 0 : Convert.ToDouble(xTextBox.Text);
            double offsetY = yTextBox.Text.Trim() == "" ? 0 : Convert.ToDouble(yTextBox.Text);
            // Both the in-memory rows and every canvas child are dropped before RenderChart
            // redraws the base chart, so no old label survives.
            houseTable.Rows.Clear();
            ChartCanvas.Children.Clear();
            RenderChart();
            sql = "Select distinct * from ChartPopMaster where PopulationName like '" + EscapeSqlText(PopulationNameCombo.SelectedItem.ToString()) + "' and Population=" + (PopulationCombo.SelectedIndex + 1) + " and LanguageCode=" + languageCode;
            table = DBModule.GetDataTable(sql, "ChartMaster", false);
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow source = table.Rows[i];
                // The offset is added before scaling: X 100 with offset 10 and scaleX 1.2 gives
                // 132.
                double x = (Convert.ToInt32(source["X"]) + offsetX) * scaleX;
                double y = (Convert.ToInt32(source["Y"]) + offsetY) * scaleY;
                AddHouseRow(source, source["Population"].ToString(), Convert.ToInt32(source["PopulationNo"]), Convert.ToInt32(x), Convert.ToInt32(y), source["Align"].ToString());
                // FontSize / 10 is the scale handed to PositionLabel, e.g. 12 gives 1.2, while the
                // block itself is created at the full FontSize.
                double scale = Convert.ToDouble(source["FontSize"]) / 10d;
                int population = Convert.ToInt32(source["Population"].ToString());
                int houseNo = Convert.ToInt32(source["HouseNo"].ToString());
                currentBlockName = "Pop_" + population + "_" + houseNo + "_" + Convert.ToInt32(source["PopulationNo"]);
                CreatePopulationBlock(Convert.ToDouble(source["FontSize"]), Convert.ToInt32(source["Angle"]));
                PositionLabel(Convert.ToInt32(x), Convert.ToInt32(y), source["Align"].ToString(), scale, LabelTextBox.Text.Length, Convert.ToDouble(source["Width"]), Convert.ToDouble(source["Height"]));
                ChartCanvas.Children.Add(activeBlock);
            }
            // Only the selected house's scaled rows go into designTable and the grid.
            ShowHouseRows(houseTable.Select("HouseNo=" + (HouseComboBox.SelectedIndex + 1), "PopulationNo ASC"));
        }

        /// <summary>
        /// Shared by the align toggles. All of them use one isAlignToggled flag, so pressing a
        /// second toggle while another is on turns align mode off and captions that second button
        /// ON, rather than switching modes.
        /// </summary>
        private void ToggleAlignButton(Button button, string caption, int mode)
        {
            isAlignToggled = !isAlignToggled;
            ApplyButtonColors();
            if (isAlignToggled)
            {
                // While the mode is active the caption offers OFF, since the next click turns it
                // off.
                button.Content = caption + " OFF";
                alignMode = mode;
                button.Background = new SolidColorBrush(ButtonColors.ChartColors.ToolButtonBackground);
                button.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ToolButtonForeground);
                return;
            }
            button.Content = caption + " ON";
            alignMode = 0;
            // Clearing pendingChanges makes the next activation start again with a first click.
            pendingChanges = 0;
        }

        private void ToggleYAlign(object sender, RoutedEventArgs e)
        {
            ToggleAlignButton(saveButton, "Y-Align", 2);
        }

        private void ToggleSameWidthMode(object sender, RoutedEventArgs e)
        {
            ToggleAlignButton(cancelButton, "Same W", 3);
        }

        private void ToggleSameHeightMode(object sender, RoutedEventArgs e)
        {
            ToggleAlignButton(centerButton, "Same H", 4);
        }

        private void ToggleSameAllHeightMode(object sender, RoutedEventArgs e)
        {
            ToggleAlignButton(copyButton, "Same All H", 6);
        }

        /// <summary>
        /// Replaces the house chosen in polygonComboBox with a mirrored copy of the house selected
        /// in HouseComboBox, for the current population.
        /// </summary>
        private void CopyHouse(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Do you want to copy house?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                return;
            }
            int targetHouse = polygonComboBox.SelectedIndex + 1;
            int canvasHeight = (int)ChartCanvas.Height;
            int canvasWidth = (int)ChartCanvas.Width;
            int x = 0;
            int y = 0;
            string align = "";
            // The target's stored rows for this population name, population and language are
            // deleted right away, while the copy below is made only in houseTable and on the
            // canvas.
            string sql = "Delete from ChartPopMaster where HouseNo=" + targetHouse + " and PopulationName like '" + EscapeSqlText(PopulationNameCombo.SelectedItem.ToString()) + "' and Population=" + Convert.ToInt32(PopulationCombo.SelectedIndex + 1) + " and LanguageCode=" + languageCode;
            DBModule.GetExecuteNonQuery(sql, "ChartMaster", false);
            int population = Convert.ToInt32(PopulationCombo.SelectedIndex + 1);
            // When both combos point at the same house, this also removes the source rows, and the
            // loop below copies nothing.
            RemoveHouseBlocks(population, targetHouse);
            DataRow[] rows = houseTable.Select("HouseNo=" + (HouseComboBox.SelectedIndex + 1), "PopulationNo ASC");
            for (int i = 0; i < rows.Length; i++)
            {
                DataRow source = rows[i];
                double scale = Convert.ToDouble(source["FontSize"]) / 10d;
                // Copies are renumbered 1..n in PopulationNo order, matching the names
                // RemoveHouseBlocks rebuilds.
                currentBlockName = "Pop_" + population + "_" + targetHouse + "_" + (i + 1);
                CreatePopulationBlock(Convert.ToDouble(source["FontSize"]), Convert.ToInt32(source["Angle"]));
                string sourceAlign = source["Align"].ToString();
                // Index 0 mirrors across the vertical centre line: canvas width 800, X 100 and
                // Width 50 give x 650. Left and Right swap, and any other alignment stays.
                if (lineStyleComboBox.SelectedIndex == 0)
                {
                    x = canvasWidth - Convert.ToInt32(source["X"]) - Convert.ToInt32(source["Width"]);
                    y = Convert.ToInt32(source["Y"]);
                    align = sourceAlign == "Right" ? "Left" : (sourceAlign == "Left" ? "Right" : sourceAlign);
                }
                else if (lineStyleComboBox.SelectedIndex == 1)
                {
                    x = Convert.ToInt32(source["X"]);
                    // Index 1 mirrors vertically by subtracting FontSize plus 3: canvas height
                    // 600, Y 100 and FontSize 12 give y 485. Alignment is kept.
                    y = canvasHeight - Convert.ToInt32(source["Y"]) - Convert.ToInt32(source["FontSize"]) - 3;
                    align = sourceAlign;
                }
                else
                {
                    // Any other index mirrors both ways.
                    x = canvasWidth - Convert.ToInt32(source["X"]) - Convert.ToInt32(source["Width"]);
                    y = canvasHeight - Convert.ToInt32(source["Y"]) - Convert.ToInt32(source["FontSize"]) - 3;
                    align = sourceAlign == "Right" ? "Left" : (sourceAlign == "Left" ? "Right" : sourceAlign);
                }
                PositionLabel(x, y, align, scale, LabelTextBox.Text.Length, Convert.ToDouble(source["Width"]), Convert.ToDouble(source["Height"]));
                ChartCanvas.Children.Add(activeBlock);
                DataRow row = houseTable.NewRow();
                row["HouseNo"] = targetHouse;
                row["Population"] = PopulationCombo.SelectedIndex + 1;
                row["PopulationNo"] = i + 1;
                row["X"] = x;
                row["Y"] = y;
                row["Align"] = align;
                row["Angle"] = Convert.ToInt32(source["Angle"]);
                row["Width"] = Convert.ToInt32(source["Width"]);
                row["Height"] = Convert.ToInt32(source["Height"]);
                row["FontSize"] = Convert.ToInt32(source["FontSize"]);
                row["LanguageCode"] = Convert.ToInt32(source["LanguageCode"]);
                houseTable.Rows.Add(row);
            }
        }

        private void MoveRight(object sender, RoutedEventArgs e)
        {
            // With applyToAll, the first PopulationCombo.SelectedIndex + 1 rows of designTable
            // move, so the table must have at least that many rows.
            if (applyToAll)
            {
                for (int i = 0; i < PopulationCombo.SelectedIndex + 1; i++)
                {
                    designTable.Rows[i]["X"] = Convert.ToInt32(designTable.Rows[i]["X"]) + 1;
                    RedrawDesignRow(i);
                }
                return;
            }
            // selectedRowIndex holds the selected LabelGrid row index, not a font size.
            if (selectedRowIndex < 0)
            {
                return;
            }
            designTable.Rows[selectedRowIndex]["X"] = Convert.ToInt32(designTable.Rows[selectedRowIndex]["X"]) + 1;
            RedrawDesignRow(selectedRowIndex);
        }

        private void MoveDown(object sender, RoutedEventArgs e)
        {
            if (applyToAll)
            {
                for (int i = 0; i < PopulationCombo.SelectedIndex + 1; i++)
                {
                    designTable.Rows[i]["Y"] = Convert.ToInt32(designTable.Rows[i]["Y"]) + 1;
                    RedrawDesignRow(i);
                }
                return;
            }
            if (selectedRowIndex < 0)
            {
                return;
            }
            designTable.Rows[selectedRowIndex]["Y"] = Convert.ToInt32(designTable.Rows[selectedRowIndex]["Y"]) + 1;
            RedrawDesignRow(selectedRowIndex);
        }

        /// <summary>
        /// Only the selected row turns, one degree more negative per click. There is no applyToAll
        /// path and no wrap-around, so the angle keeps falling past -360.
        /// </summary>
        private void RotateLeft(object sender, RoutedEventArgs e)
        {
            if (selectedRowIndex < 0)
            {
                return;
            }
            designTable.Rows[selectedRowIndex]["Angle"] = Convert.ToInt32(designTable.Rows[selectedRowIndex]["Angle"]) - 1;
            RedrawDesignRow(selectedRowIndex);
        }

        /// <summary>
        /// Width stops at 0. A normal step stores back the X that RedrawLabelAndGetX returns for
        /// the old width, so narrowing can move the label; the clamped step keeps X and uses the
        /// plain redraw.
        /// </summary>
        private void ShrinkRowWidth(int index)
        {
            DataRow row = designTable.Rows[index];
            // previousWidth is rounded through Convert.ToInt32, so a width below 0.5 already
            // counts as 0 and takes the clamp branch.
            double previousWidth = Convert.ToInt32(row["Width"]);
            if (previousWidth - 1d < 0d)
            {
                row["Width"] = 0;
                RedrawDesignRow(index);
                return;
            }
            row["Width"] = Convert.ToInt32(row["Width"]) - 1;
            row["X"] = RedrawLabelAndGetX(Convert.ToInt32(row["No"]), Convert.ToInt32(FontSizeLabel.Content), Convert.ToInt32(row["X"]), Convert.ToInt32(row["Y"]), row["Align"].ToString(), Convert.ToInt32(row["Angle"]), Convert.ToDouble(row["Width"]), Convert.ToDouble(row["Height"]), previousWidth);
        }

        /// <summary>
        /// Follows the same selected-row or first-rows rule as MoveRight, with ShrinkRowWidth doing
        /// the work.
        /// </summary>
        private void DecreaseWidth(object sender, RoutedEventArgs e)
        {
            if (applyToAll)
            {
                for (int i = 0; i < PopulationCombo.SelectedIndex + 1; i++)
                {
                    ShrinkRowWidth(i);
                }
                return;
            }
            if (selectedRowIndex < 0)
            {
                return;
            }
            ShrinkRowWidth(selectedRowIndex);
        }

        /// <summary>
        /// Height has no upper bound, unlike the 0 floor in ShrinkRowHeight.
        /// </summary>
        private void IncreaseHeight(object sender, RoutedEventArgs e)
        {
            if (applyToAll)
            {
                for (int i = 0; i < PopulationCombo.SelectedIndex + 1; i++)
                {
                    designTable.Rows[i]["Height"] = Convert.ToInt32(designTable.Rows[i]["Height"]) + 1;
                    RedrawDesignRow(i);
                }
                return;
            }
            if (selectedRowIndex < 0)
            {
                return;
            }
            designTable.Rows[selectedRowIndex]["Height"] = Convert.ToInt32(designTable.Rows[selectedRowIndex]["Height"]) + 1;
            RedrawDesignRow(selectedRowIndex);
        }

        /// <summary>
        /// Height stops at 0, so decreasing from 0 keeps 0 and still redraws.
        /// </summary>
        private void ShrinkRowHeight(int index)
        {
            DataRow row = designTable.Rows[index];
            if (Convert.ToInt32(row["Height"]) - 1 < 0)
            {
                row["Height"] = 0;
            }
            else
            {
                row["Height"] = Convert.ToInt32(row["Height"]) - 1;
            }
            RedrawDesignRow(index);
        }

        private void DecreaseHeight(object sender, RoutedEventArgs e)
        {
            if (applyToAll)
            {
                for (int i = 0; i < PopulationCombo.SelectedIndex + 1; i++)
                {
                    ShrinkRowHeight(i);
                }
                return;
            }
            if (selectedRowIndex < 0)
            {
                return;
            }
            ShrinkRowHeight(selectedRowIndex);
        }

        private void IncreaseFontSize(object sender, RoutedEventArgs e)
        {
            // Content becomes a double, which RedrawDesignRow rounds with Convert.ToInt32. Other
            // rows keep their drawn size until something redraws them.
            FontSizeLabel.Content = Convert.ToDouble(FontSizeLabel.Content) + 1d;
            // selectedRowIndex is -1 when no grid row is selected, so only the label value changes.
            if (selectedRowIndex >= 0)
            {
                RedrawDesignRow(selectedRowIndex);
            }
        }

        /// <summary>
        /// Tracks the selected grid row in selectedRowIndex, sets the alignment radio buttons from
        /// its Align value and redraws it.
        /// </summary>
        private void OnLabelGridSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // isDragging is raised only around the RedrawBlock call in MoveLabelUp, so selection
            // changes during that call are ignored.
            if (isDragging)
            {
                return;
            }
            selectedRowIndex = LabelGrid.SelectedIndex;
            if (selectedRowIndex < 0)
            {
                return;
            }
            defaultAlign = designTable.Rows[selectedRowIndex]["Align"].ToString();
            // isLoadingDesign is true only while the radios are set from the row.
            isLoadingDesign = true;
            // Center checks lineRadio, Right checks circleRadio, and Left or any other text checks
            // rectRadio.
            if (defaultAlign == "Center")
            {
                lineRadio.IsChecked = true;
            }
            else if (defaultAlign == "Right")
            {
                circleRadio.IsChecked = true;
            }
            else
            {
                rectRadio.IsChecked = true;
            }
            isLoadingDesign = false;
            RedrawDesignRow(selectedRowIndex);
        }

        /// <summary>
        /// Moves the selection up one row. The selected label's number is passed to RedrawBlock
        /// with the number before it, e.g. No 3 gives RedrawBlock(3, 2, ...); No 1 has no
        /// predecessor, so nothing is redrawn.
        /// </summary>
        private void MoveLabelUp(object sender, RoutedEventArgs e)
        {
            if (selectedRowIndex < 0)
            {
                return;
            }
            isDragging = true;
            int first = 1;
            DataRow row = designTable.Rows[selectedRowIndex];
            int number = Convert.ToInt32(row["No"]);
            int previous = number - 1;
            if (previous >= first)
            {
                RedrawBlock(number, previous, Convert.ToInt32(FontSizeLabel.Content), Convert.ToInt32(row["X"]), Convert.ToInt32(row["Y"]), row["Align"].ToString(), Convert.ToInt32(row["Angle"]), Convert.ToDouble(row["Width"]), Convert.ToDouble(row["Height"]));
            }
            isDragging = false;
            // The index is clamped at 0. LabelGrid.SelectedIndex is set after isDragging is
            // cleared, so OnLabelGridSelectionChanged runs for the new row.
            selectedRowIndex--;
            if (selectedRowIndex < 0)
            {
                selectedRowIndex = 0;
            }
            LabelGrid.SelectedIndex = selectedRowIndex;
        }

        /// <summary>
        /// Loads every stored house of the selected population name, population and language onto a
        /// cleared canvas and into houseTable.
        /// </summary>
        private void ShowPopulation(object sender, RoutedEventArgs e)
        {
            string sql = "Select distinct * from ChartPopMaster where PopulationName like '" + EscapeSqlText(PopulationNameCombo.SelectedItem.ToString()) + "' and Population=" + (PopulationCombo.SelectedIndex + 1) + " and LanguageCode=" + languageCode;
            DataTable table = DBModule.GetDataTable(sql, "ChartMaster", false);
            ChartCanvas.Children.Clear();
            RenderChart();
            // With no stored rows the canvas has already been reset, but houseTable and
            // designTable keep their old contents.
            if (table.Rows.Count <= 0)
            {
                return;
            }
            houseTable.Rows.Clear();
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow source = table.Rows[i];
                double scale = Convert.ToDouble(source["FontSize"]) / 10d;
                int population = Convert.ToInt32(source["Population"].ToString());
                int houseNo = Convert.ToInt32(source["HouseNo"].ToString());
                currentBlockName = "Pop_" + population + "_" + houseNo + "_" + Convert.ToInt32(source["PopulationNo"]);
                CreatePopulationBlock(Convert.ToDouble(source["FontSize"]), Convert.ToInt32(source["Angle"]));
                PositionLabel(Convert.ToInt32(source["X"]), Convert.ToInt32(source["Y"]), source["Align"].ToString(), scale, LabelTextBox.Text.Length, Convert.ToDouble(source["Width"]), Convert.ToDouble(source["Height"]));
                ChartCanvas.Children.Add(activeBlock);
                AddHouseRow(source, source["Population"].ToString(), Convert.ToInt32(source["PopulationNo"]), Convert.ToInt32(source["X"]), Convert.ToInt32(source["Y"]), source["Align"].ToString());
            }
            // The grid is filled from the query results for the selected house, which hold the
            // same values just copied into houseTable.
            ShowHouseRows(table.Select("HouseNo=" + (HouseComboBox.SelectedIndex + 1), "PopulationNo ASC"));
        }

        /// <summary>
        /// Deletes the stored rows for the selected population in the current language only,
        /// matching the name with = rather than like. houseTable and the canvas are not touched.
        /// </summary>
        private void DeletePopulation(object sender, RoutedEventArgs e)
        {
            string question = "Do you want to delete this 'Population" + (PopulationCombo.SelectedIndex + 1) + "' from '" + PopulationNameCombo.SelectedItem.ToString() + "'?";
            if (MessageBox.Show(question, "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                return;
            }
            string sql = "Delete from ChartPopMaster where PopulationName='" + EscapeSqlText(PopulationNameCombo.SelectedItem.ToString()) + "' and Population=" + (PopulationCombo.SelectedIndex + 1) + " and LanguageCode=" + languageCode;
            DBModule.GetExecuteNonQuery(sql, "ChartMaster", false);
        }

        private void DeletePopulationForHouse(object sender, RoutedEventArgs e)
        {
            string question = "Do you want to delete this 'Population" + (PopulationCombo.SelectedIndex + 1) + "' for 'House" + (HouseComboBox.SelectedIndex + 1) + "' from '" + PopulationNameCombo.SelectedItem.ToString() + "'?";
            if (MessageBox.Show(question, "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                return;
            }
            // This delete has no LanguageCode filter, so the rows of every language for this house
            // are removed; the house's blocks and houseTable rows are removed next.
            string sql = "Delete from ChartPopMaster where PopulationName='" + EscapeSqlText(PopulationNameCombo.SelectedItem.ToString()) + "' and Population=" + (PopulationCombo.SelectedIndex + 1) + " and HouseNo=" + (HouseComboBox.SelectedIndex + 1);
            DBModule.GetExecuteNonQuery(sql, "ChartMaster", false);
            int houseNo = Convert.ToInt32(HouseComboBox.SelectedIndex + 1);
            int population = Convert.ToInt32(PopulationCombo.SelectedIndex + 1);
            RemoveHouseBlocks(population, houseNo);
        }

        /// <summary>
        /// Fills the selected house for the selected population from another stored population
        /// picked in availablePopulations, without writing to the database.
        /// </summary>
        private void CopyFromAvailable(object sender, RoutedEventArgs e)
        {
            string source;
            if (availablePopulations.SelectedItem != null)
            {
                // The item text with Population removed must be a number, e.g. Population3 gives
                // 3; anything else makes Convert.ToInt32 throw FormatException.
                source = availablePopulations.SelectedItem.ToString().Replace("Population", "");
            }
            else
            {
                MessageBox.Show("Select Population from Available list");
                return;
            }
            string sql = "Select distinct * from ChartPopMaster where PopulationName like '" + EscapeSqlText(PopulationNameCombo.SelectedItem.ToString()) + "' and Population=" + Convert.ToInt32(source) + " and LanguageCode=" + languageCode;
            DataTable table = DBModule.GetDataTable(sql, "ChartMaster", false);
            ChartCanvas.Children.Clear();
            RenderChart();
            if (table.Rows.Count <= 0)
            {
                return;
            }
            int targetCount = Convert.ToInt32(PopulationCombo.SelectedIndex + 1);
            int sourceCount = Convert.ToInt32(source);
            // houseTable is emptied for all houses, so only the selected house's copied rows
            // remain.
            houseTable.Rows.Clear();
            int index = 0;
            DataRow[] rows = table.Select("HouseNo=" + (HouseComboBox.SelectedIndex + 1), "PopulationNo ASC");
            if (rows.Length > 0)
            {
                // Labels beyond the source count repeat the first source row: source 2 and target
                // 4 use rows 0, 1, 0, 0. The source house must hold at least the smaller of the
                // two counts, or rows[index] throws.
                for (int i = 0; i < targetCount; i++)
                {
                    if (i < sourceCount)
                    {
                        index = i;
                    }
                    else
                    {
                        index = 0;
                    }
                    DataRow row = rows[index];
                    double scale = Convert.ToDouble(row["FontSize"]) / 10d;
                    int population = Convert.ToInt32(PopulationCombo.SelectedIndex + 1);
                    int houseNo = Convert.ToInt32(row["HouseNo"].ToString());
                    // Blocks take the target population number and a fresh 1-based index, matching
                    // the PopulationNo stored with them.
                    currentBlockName = "Pop_" + population + "_" + houseNo + "_" + (i + 1);
                    CreatePopulationBlock(Convert.ToDouble(row["FontSize"]), Convert.ToInt32(row["Angle"]));
                    PositionLabel(Convert.ToInt32(row["X"]), Convert.ToInt32(row["Y"]), row["Align"].ToString(), scale, LabelTextBox.Text.Length, Convert.ToDouble(row["Width"]), Convert.ToDouble(row["Height"]));
                    ChartCanvas.Children.Add(activeBlock);
                    AddHouseRow(row, PopulationCombo.SelectedIndex + 1, i + 1, Convert.ToInt32(row["X"]), Convert.ToInt32(row["Y"]), row["Align"].ToString());
                }
            }
            ShowHouseRows(houseTable.Select("HouseNo=" + (HouseComboBox.SelectedIndex + 1), "PopulationNo ASC"));
        }

        private void RenamePopulationName(object sender, RoutedEventArgs e)
        {
            string question = "Do you want to rename this population name '" + selectedPopulationName + "' to '" + PopulationNameCombo.Text + "'?";
            if (MessageBox.Show(question, "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                return;
            }
            // The new name comes from the editable text and the old one from the last selected item.
            // Both the population rows and the design rows are renamed so designs still find their
            // population set.
            string sql = "Update ChartPopMaster set PopulationName='" + EscapeSqlText(PopulationNameCombo.Text) + "' where PopulationName like '" + EscapeSqlText(selectedPopulationName) + "'";
            DBModule.GetExecuteNonQuery(sql, "ChartMaster", false);
            sql = "Update ChartDesign set PopulationName='" + EscapeSqlText(PopulationNameCombo.Text) + "' where PopulationName like '" + EscapeSqlText(selectedPopulationName) + "'";
            DBModule.GetExecuteNonQuery(sql, "ChartMaster", false);
            DefaultDesign = PopulationNameCombo.Text;
            FillPopulationNames();
        }

        /// <summary>
        /// Deletes the stored population rows for the selected name only. ChartDesign rows that
        /// refer to the name, houseTable and the canvas are left as they are.
        /// </summary>
        private void DeletePopulationName(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Do you want to delete this population name '" + PopulationNameCombo.SelectedItem.ToString() + "'?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                string sql = "Delete from ChartPopMaster where PopulationName='" + EscapeSqlText(PopulationNameCombo.SelectedItem.ToString()) + "'";
                DBModule.GetExecuteNonQuery(sql, "ChartMaster", false);
            }
        }

        private void CloseChart(object sender, RoutedEventArgs e)
        {
            // Closing is handed to the hosting MainWindow, found up the logical tree, and is
            // called with a null sender and null event args.
            MainWindow mainWindow = GeneralExtensions.FindLogicalAncestor<MainWindow>(this);
            mainWindow.OnCloseClick(null, null);
        }

        private void EnablePopulationFilter(object sender, RoutedEventArgs e)
        {
            ignorePopulation = false;
            populationComboBox.IsEnabled = true;
        }

        private void CloseResultGrid(object sender, RoutedEventArgs e)
        {
            overlayBorder.Visibility = Visibility.Visible;
            mainGrid.Visibility = Visibility.Collapsed;
        }
    }
}

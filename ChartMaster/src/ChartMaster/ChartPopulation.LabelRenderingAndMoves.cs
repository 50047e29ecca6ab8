/*
 * Builds, redraws and moves the TextBlock labels on ChartCanvas, and keeps two DataTables in step
 * with them. designTable holds rows keyed by No with X, Y, Align, Angle, Width and Height, and
 * houseTable holds the placed labels per house and population. Each block is named
 * Pop_{population}_{house}_{number} and is found again by that name through LogicalTreeHelper, so
 * every redraw removes the old block and adds a new one. Pointer and button handlers change a
 * designTable row and then call RedrawLabel, which repaints the current house's labels and writes
 * the selected one back into houseTable. The fields minX and maxX carry the pointer's X and Y, and
 * activePageNumber and selectedRowIndex pick the designTable row the handlers work on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Data;

namespace ChartMaster
{
    public sealed partial class ChartPopulation : UserControl
    {
        /// <summary>
        /// Stores the current pointer point (minX as X, maxX as Y) in the designTable row whose No
        /// equals PopNo. When no such row exists it adds one with default alignment, angle 0, width
        /// 30 and height 0. In both cases it then rebinds LabelGrid and selects row
        /// activePageNumber - 1.
        /// </summary>
        private void SaveLabelRow(int PopNo)
        {
            // The filter is built as text, but PopNo is an int, so the expression is always a
            // plain numeric comparison on No.
            DataRow[] datarow = designTable.Select("No=" + PopNo);
            if (datarow.Length == 0)
            {
                DataRow _dr = designTable.NewRow();
                _dr["No"] = PopNo;
                // minX holds a pointer X and maxX a pointer Y (see OnCanvasMouseMove), so together
                // they fill X and Y.
                _dr["X"] = minX;
                _dr["Y"] = maxX;
                _dr["Align"] = defaultAlign;
                _dr["Angle"] = 0;
                _dr["Width"] = 30;
                _dr["Height"] = 0;
                designTable.Rows.Add(_dr);

                // ItemsSource is cleared before it is set to the same DefaultView again. Assigning
                // the same view alone would not change the property, and the grid would not
                // re-read the rows.
                LabelGrid.ItemsSource = null;
                LabelGrid.ItemsSource = designTable.DefaultView;
                // The row to select comes from activePageNumber, not from PopNo, so the selection
                // lands on the new row only when the two agree.
                LabelGrid.SelectedIndex = activePageNumber - 1;
            }
            else
            {
                // Every row with a matching No is updated, so duplicates of one No all get the new
                // point.
                for (int i = 0; i < designTable.Rows.Count; i++)
                {
                    if (Convert.ToInt32(designTable.Rows[i]["No"]) == PopNo)
                    {
                        designTable.Rows[i]["X"] = minX;
                        designTable.Rows[i]["Y"] = maxX;
                        // AcceptChanges runs once per matching row and commits all pending edits
                        // in the table, not only this row's.
                        designTable.AcceptChanges();
                    }
                }
                LabelGrid.ItemsSource = null;
                LabelGrid.ItemsSource = designTable.DefaultView;
                LabelGrid.SelectedIndex = activePageNumber - 1;
            }
        }

        /// <summary>
        /// Creates a black, normal-weight label block for PopNo in the current population and
        /// house, taking its text from LabelTextBox and its size from FontSizeLabel. It replaces
        /// any block with the same name and is placed at the pointer point (minX, maxX) with width
        /// 30.
        /// </summary>
        private void RenderLabel(int PopNo)
        {
            // Population and house numbers come from the combo item text with the word removed.
            // Text that still does not parse as an int makes Convert.ToInt32 throw.
            int SelectedPopulation = Convert.ToInt32(PopulationCombo.SelectedItem.ToString().Replace("Population", ""));
            int SelectedHouse = Convert.ToInt32(HouseComboBox.SelectedItem.ToString().Replace("House", ""));

            // PositionLabel receives the font size divided by ten, so a FontSizeLabel of 12 gives
            // 1.2, while the block itself gets the full size.
            double FontSizeSelected = Convert.ToDouble(FontSizeLabel.Content) / 10;

            currentBlockName = "Pop_" + SelectedPopulation + "_" + SelectedHouse + "_" + PopNo;
            // Names are unique per population, house and label number, so a block found here is an
            // earlier drawing of this label; it is removed so the stale block does not stay beside
            // the new one.
            activeBlock = (TextBlock)LogicalTreeHelper.FindLogicalNode(ChartCanvas, currentBlockName);
            if (activeBlock != null)
            {
                ChartCanvas.Children.Remove(activeBlock);
            }

            activeBlock = new TextBlock();
            activeBlock.Name = currentBlockName;
            activeBlock.HorizontalAlignment = HorizontalAlignment.Center;
            activeBlock.VerticalAlignment = VerticalAlignment.Center;
            // Width 30 matches the width SaveLabelRow stores for a new row.
            activeBlock.Width = 30;
            activeBlock.Foreground = Brushes.Black;
            activeBlock.FontFamily = fontFamily;
            activeBlock.Text = LabelTextBox.Text;
            activeBlock.FontSize = Convert.ToDouble(FontSizeLabel.Content);

            // PositionLabel is called while activeBlock already refers to the new block, but
            // before that block is added to the canvas.
            PositionLabel(minX, maxX, defaultAlign, FontSizeSelected, LabelTextBox.Text.Length, 30, 0);
            ChartCanvas.Children.Add(activeBlock);
        }

        /// <summary>
        /// Repaints every label of the current population and house in blue. It then rebuilds label
        /// PopNo in red with the given point, alignment, angle and size, and writes those values
        /// into houseTable. The red block is built last, so activeBlock and currentBlockName refer
        /// to it when the method returns.
        /// </summary>
        private void RedrawLabel(int PopNo, int fontSize, int XItem, int YItem, string AlignItem, int AngleItem, double WidthItem, double HeightItem)
        {
            // With fontSize 14, FontSizeSelected is 1.4; the blocks themselves get 14.
            double FontSizeSelected = Convert.ToDouble(fontSize) / 10;

            int SelectedPopulation = Convert.ToInt32(PopulationCombo.SelectedItem.ToString().Replace("Population", ""));
            int SelectedHouse = Convert.ToInt32(HouseComboBox.SelectedItem.ToString().Replace("House", ""));

            currentBlockName = "Pop_" + SelectedPopulation + "_" + SelectedHouse + "_" + PopNo;

            // _Left and _Top start at 1 and the others at 0, but each block that is found
            // overwrites all of them before they are used.
            double _Left = 1;
            double _Top = 1;
            double _Width = 0;
            double _Height = 0;

            TextAlignment _textAlign = TextAlignment.Left;
            Transform _LayoutTransform = null;
            string _textAlignString = "";

            // Every existing label of the current population and house, from 1 to the selected
            // population count, is rebuilt in blue bold. Its canvas position, size, alignment and
            // transform are kept; colour, font size and the shared LabelTextBox text are renewed.
            // The selected label is rebuilt after this loop so that it ends up red.
            for (int i = 1; i <= SelectedPopulation; i++)
            {
                currentBlockName = "Pop_" + SelectedPopulation + "_" + SelectedHouse + "_" + i;
                activeBlock = (TextBlock)LogicalTreeHelper.FindLogicalNode(ChartCanvas, currentBlockName);

                if (activeBlock != null)
                {
                    // Canvas.GetLeft, Canvas.GetTop, Width and Height give NaN when they were
                    // never set. NaN fails the > 0 checks below, so an unsized block stays unsized
                    // and gets no yellow background.
                    _Left = Canvas.GetLeft(activeBlock);
                    _Top = Canvas.GetTop(activeBlock);
                    _Width = activeBlock.Width;
                    _Height = activeBlock.Height;
                    _textAlign = activeBlock.TextAlignment;
                    _LayoutTransform = activeBlock.LayoutTransform;
                    ChartCanvas.Children.Remove(activeBlock);

                    // TextAlignment is mapped to the strings PositionLabel takes. Justify, like
                    // Center, becomes "Center".
                    if (_textAlign == TextAlignment.Left)
                    {
                        _textAlignString = "Left";
                    }
                    else if (_textAlign == TextAlignment.Right)
                    {
                        _textAlignString = "Right";
                    }
                    else
                    {
                        _textAlignString = "Center";
                    }

                    activeBlock = new TextBlock();
                    activeBlock.Name = currentBlockName;
                    activeBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    activeBlock.VerticalAlignment = VerticalAlignment.Center;
                    activeBlock.Foreground = Brushes.Blue;
                    activeBlock.FontWeight = FontWeights.Bold;
                    activeBlock.FontFamily = fontFamily;
                    activeBlock.Text = LabelTextBox.Text;
                    // A width above zero marks a block that had an explicit width; it keeps that
                    // width and is shaded yellow.
                    if (_Width > 0)
                    {
                        activeBlock.Width = _Width;
                        activeBlock.Background = Brushes.Yellow;
                    }
                    if (_Height > 0)
                    {
                        activeBlock.Height = _Height;
                    }
                    // The old transform object is reused, so a rotation applied earlier survives
                    // the blue repaint.
                    activeBlock.LayoutTransform = _LayoutTransform;
                    activeBlock.FontSize = Convert.ToDouble(fontSize);

                    PositionLabel((int)_Left, (int)_Top, _textAlignString, FontSizeSelected, LabelTextBox.Text.Length, _Width, _Height);
                    ChartCanvas.Children.Add(activeBlock);
                }
            }

            // The name is looked up again because the loop above has just replaced a block of this
            // name when PopNo lies in 1..SelectedPopulation. That blue copy is removed so that
            // only the red one remains.
            currentBlockName = "Pop_" + SelectedPopulation + "_" + SelectedHouse + "_" + PopNo;
            activeBlock = (TextBlock)LogicalTreeHelper.FindLogicalNode(ChartCanvas, currentBlockName);
            if (activeBlock != null)
            {
                ChartCanvas.Children.Remove(activeBlock);
            }

            activeBlock = new TextBlock();
            activeBlock.Name = currentBlockName;
            activeBlock.HorizontalAlignment = HorizontalAlignment.Center;
            activeBlock.VerticalAlignment = VerticalAlignment.Center;
            activeBlock.Foreground = Brushes.Red;
            activeBlock.FontWeight = FontWeights.Bold;
            activeBlock.FontFamily = fontFamily;
            activeBlock.Text = LabelTextBox.Text;
            // The angle comes from AngleItem rather than from the old block, so the stored angle
            // always wins for the selected label. WidthItem and HeightItem are only passed to
            // PositionLabel; they are never set on the block.
            activeBlock.LayoutTransform = new RotateTransform(AngleItem);
            activeBlock.FontSize = Convert.ToDouble(fontSize);
            PositionLabel(XItem, YItem, AlignItem, FontSizeSelected, LabelTextBox.Text.Length, WidthItem, HeightItem);
            ChartCanvas.Children.Add(activeBlock);

            // The query only tests whether a houseTable row exists for this house, population and
            // PopNo; the rows are then changed by scanning the table by index. The filter uses the
            // combo indexes plus one, while the block names use the numbers parsed from the item
            // text.
            DataRow[] result = houseTable.Select("HouseNo=" + (HouseComboBox.SelectedIndex + 1) + " and Population=" + (PopulationCombo.SelectedIndex + 1) + " and PopulationNo=" + PopNo, "PopulationNo ASC");
            if (result.Length > 0)
            {
                for (int x = 0; x < houseTable.Rows.Count; x++)
                {
                    // Within the current house and population, the PopNo row takes all the new
                    // values and every other row takes only the font size. As a result, all labels
                    // of that house and population share one FontSize.
                    if (Convert.ToInt32(houseTable.Rows[x]["HouseNo"]) == HouseComboBox.SelectedIndex + 1 && Convert.ToInt32(houseTable.Rows[x]["Population"]) == PopulationCombo.SelectedIndex + 1)
                    {
                        if (PopNo == Convert.ToInt32(houseTable.Rows[x]["PopulationNo"]))
                        {
                            houseTable.Rows[x]["X"] = XItem;
                            houseTable.Rows[x]["Y"] = YItem;
                            houseTable.Rows[x]["FontSize"] = fontSize;
                            houseTable.Rows[x]["Align"] = AlignItem;
                            houseTable.Rows[x]["Angle"] = AngleItem;
                            houseTable.Rows[x]["Width"] = WidthItem;
                            houseTable.Rows[x]["Height"] = HeightItem;

                            // Each edit is committed at once, so the rows are left with no pending
                            // changes.
                            houseTable.AcceptChanges();
                        }
                        else
                        {
                            houseTable.Rows[x]["FontSize"] = fontSize;
                            houseTable.AcceptChanges();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works like RedrawLabel, but first shifts XItem through ComputeAlignedX. The red label is
        /// placed at that aligned X, stores it in houseTable, and the method returns it.
        /// </summary>
        private int RedrawLabelAndGetX(int PopNo, int fontSize, int XItem, int YItem, string AlignItem, int AngleItem, double WidthItem, double HeightItem, double HeightSpacing)
        {
            double FontSizeSelected = Convert.ToDouble(fontSize) / 10;

            int SelectedPopulation = Convert.ToInt32(PopulationCombo.SelectedItem.ToString().Replace("Population", ""));
            int SelectedHouse = Convert.ToInt32(HouseComboBox.SelectedItem.ToString().Replace("House", ""));

            currentBlockName = "Pop_" + SelectedPopulation + "_" + SelectedHouse + "_" + PopNo;

            double _Left = 1;
            double _Top = 1;
            double _Width = 0;
            double _Height = 0;

            TextAlignment _textAlign = TextAlignment.Left;
            Transform _LayoutTransform = null;
            string _textAlignString = "";

            // currPopNo ends up holding the aligned X, not a label number.
            int currPopNo = 0;

            for (int i = 1; i <= SelectedPopulation; i++)
            {
                currentBlockName = "Pop_" + SelectedPopulation + "_" + SelectedHouse + "_" + i;
                activeBlock = (TextBlock)LogicalTreeHelper.FindLogicalNode(ChartCanvas, currentBlockName);

                if (activeBlock != null)
                {
                    _Left = Canvas.GetLeft(activeBlock);
                    _Top = Canvas.GetTop(activeBlock);
                    _Width = activeBlock.Width;
                    _Height = activeBlock.Height;
                    _textAlign = activeBlock.TextAlignment;
                    _LayoutTransform = activeBlock.LayoutTransform;
                    ChartCanvas.Children.Remove(activeBlock);


                    if (_textAlign == TextAlignment.Left)
                    {
                        _textAlignString = "Left";
                    }
                    else if (_textAlign == TextAlignment.Right)
                    {
                        _textAlignString = "Right";
                    }
                    else
                    {
                        _textAlignString = "Center";
                    }

                    activeBlock = new TextBlock();
                    activeBlock.Name = currentBlockName;
                    activeBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    activeBlock.VerticalAlignment = VerticalAlignment.Center;
                    activeBlock.Foreground = Brushes.Blue;
                    activeBlock.FontWeight = FontWeights.Bold;
                    activeBlock.FontFamily = fontFamily;
                    activeBlock.Text = LabelTextBox.Text;
                    if (_Width > 0)
                    {
                        activeBlock.Width = _Width;
                        activeBlock.Background = Brushes.Yellow;
                    }
                    if (_Height > 0)
                    {
                        activeBlock.Height = _Height;
                    }
                    activeBlock.LayoutTransform = _LayoutTransform;
                    activeBlock.FontSize = Convert.ToDouble(fontSize);

                    PositionLabel((int)_Left, (int)_Top, _textAlignString, FontSizeSelected, LabelTextBox.Text.Length, _Width, _Height);
                    ChartCanvas.Children.Add(activeBlock);
                }
            }

            currentBlockName = "Pop_" + SelectedPopulation + "_" + SelectedHouse + "_" + PopNo;
            activeBlock = (TextBlock)LogicalTreeHelper.FindLogicalNode(ChartCanvas, currentBlockName);
            if (activeBlock != null)
            {
                ChartCanvas.Children.Remove(activeBlock);
            }

            activeBlock = new TextBlock();
            activeBlock.Name = currentBlockName;
            activeBlock.HorizontalAlignment = HorizontalAlignment.Center;
            activeBlock.VerticalAlignment = VerticalAlignment.Center;
            activeBlock.Foreground = Brushes.Red;
            activeBlock.FontWeight = FontWeights.Bold;
            activeBlock.FontFamily = fontFamily;
            activeBlock.Text = LabelTextBox.Text;
            activeBlock.LayoutTransform = new RotateTransform(AngleItem);
            activeBlock.FontSize = Convert.ToDouble(fontSize);

            // HeightSpacing goes into the parameter ComputeAlignedX calls FontSizeSelected, so it
            // is the amount taken off the width there. The shifted XItem replaces the caller's
            // value for positioning and for the houseTable write below.
            XItem = ComputeAlignedX(AlignItem, XItem, WidthItem, HeightSpacing);
            currPopNo = XItem;
            PositionLabel(XItem, YItem, AlignItem, FontSizeSelected, LabelTextBox.Text.Length, WidthItem, HeightItem);
            ChartCanvas.Children.Add(activeBlock);

            // Same write-back as RedrawLabel, except that the X column receives the aligned value.
            DataRow[] result = houseTable.Select("HouseNo=" + (HouseComboBox.SelectedIndex + 1) + " and Population=" + (PopulationCombo.SelectedIndex + 1) + " and PopulationNo=" + PopNo, "PopulationNo ASC");
            if (result.Length > 0)
            {
                for (int x = 0; x < houseTable.Rows.Count; x++)
                {
                    if (Convert.ToInt32(houseTable.Rows[x]["HouseNo"]) == HouseComboBox.SelectedIndex + 1 && Convert.ToInt32(houseTable.Rows[x]["Population"]) == PopulationCombo.SelectedIndex + 1)
                    {
                        if (PopNo == Convert.ToInt32(houseTable.Rows[x]["PopulationNo"]))
                        {
                            houseTable.Rows[x]["X"] = XItem;
                            houseTable.Rows[x]["Y"] = YItem;
                            houseTable.Rows[x]["FontSize"] = fontSize;
                            houseTable.Rows[x]["Align"] = AlignItem;
                            houseTable.Rows[x]["Angle"] = AngleItem;
                            houseTable.Rows[x]["Width"] = WidthItem;
                            houseTable.Rows[x]["Height"] = HeightItem;

                            houseTable.AcceptChanges();
                        }
                        else
                        {
                            houseTable.Rows[x]["FontSize"] = fontSize;
                            houseTable.AcceptChanges();
                        }
                    }
                }
            }

            return currPopNo;
        }

        /// <summary>
        /// Turns an anchor X into a left X for the given alignment. With XItem 100, WidthItem 40
        /// and FontSizeSelected 6, Right gives 100 - 34 = 66, Left gives 100 and Center gives 100 -
        /// (20 - 3) = 83. Any other AlignItem string returns 0.
        /// </summary>
        private int ComputeAlignedX(string AlignItem, int XItem, double WidthItem, double FontSizeSelected)
        {
            int _returnOffsetX = 0;
            // Convert.ToInt32 rounds half to even, so 20.5 becomes 20 and 21.5 becomes 22. The
            // Center branch rounds both halves separately.
            int _WidthItem = Convert.ToInt32(WidthItem - FontSizeSelected);
            if (AlignItem == "Right")
            {
                _returnOffsetX = XItem - _WidthItem;
            }
            else if (AlignItem == "Left")
            {
                _returnOffsetX = XItem;
            }
            else if (AlignItem == "Center")
            {
                _returnOffsetX = XItem - (Convert.ToInt32(WidthItem / 2) - Convert.ToInt32(FontSizeSelected / 2));
            }
            return _returnOffsetX;
        }

        /// <summary>
        /// Repaints the labels of houses 1 to 45 for the current population: the selected house in
        /// blue bold, the others in black. It then rebuilds label PopNo in red and writes it back.
        /// The house range is fixed at 45, so blocks named for higher house numbers are left alone.
        /// </summary>
        private void RedrawAllHouses(int PopNo, int fontSize, int XItem, int YItem, string AlignItem, int AngleItem, double WidthItem, double HeightItem)
        {
            double FontSizeSelected = Convert.ToDouble(fontSize) / 10;

            int SelectedPopulation = Convert.ToInt32(PopulationCombo.SelectedItem.ToString().Replace("Population", ""));
            int SelectedHouse = Convert.ToInt32(HouseComboBox.SelectedItem.ToString().Replace("House", ""));

            double _Left = 1;
            double _Top = 1;
            double _Width = 0;
            double _Height = 0;

            TextAlignment _textAlign = TextAlignment.Left;
            Transform _LayoutTransform = null;
            string _textAlignString = "";

            // For each house and label number, only names present on the canvas are rebuilt;
            // missing ones are skipped.
            for (int x = 1; x <= 45; x++)
            {
                for (int i = 1; i <= SelectedPopulation; i++)
                {
                    currentBlockName = "Pop_" + SelectedPopulation + "_" + x + "_" + i;
                    activeBlock = (TextBlock)LogicalTreeHelper.FindLogicalNode(ChartCanvas, currentBlockName);

                    if (activeBlock != null)
                    {
                        _Left = Canvas.GetLeft(activeBlock);
                        _Top = Canvas.GetTop(activeBlock);
                        _Width = activeBlock.Width;
                        _Height = activeBlock.Height;
                        _textAlign = activeBlock.TextAlignment;
                        _LayoutTransform = activeBlock.LayoutTransform;
                        ChartCanvas.Children.Remove(activeBlock);


                        if (_textAlign == TextAlignment.Left)
                        {
                            _textAlignString = "Left";
                        }
                        else if (_textAlign == TextAlignment.Right)
                        {
                            _textAlignString = "Right";
                        }
                        else
                        {
                            _textAlignString = "Center";
                        }

                        activeBlock = new TextBlock();
                        activeBlock.Name = currentBlockName;
                        activeBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        activeBlock.VerticalAlignment = VerticalAlignment.Center;

                        // Only the current house is bold; black blocks keep the default weight.
                        if (SelectedHouse == x)
                        {
                            activeBlock.Foreground = Brushes.Blue;
                            activeBlock.FontWeight = FontWeights.Bold;
                        }
                        else
                        {
                            activeBlock.Foreground = Brushes.Black;
                        }

                        activeBlock.FontFamily = fontFamily;
                        activeBlock.Text = LabelTextBox.Text;

                        if (_Width > 0)
                        {
                            activeBlock.Width = _Width;
                            activeBlock.Background = Brushes.Yellow;
                        }
                        if (_Height > 0)
                        {
                            activeBlock.Height = _Height;
                        }
                        activeBlock.LayoutTransform = _LayoutTransform;
                        activeBlock.FontSize = Convert.ToDouble(fontSize);

                        PositionLabel((int)_Left, (int)_Top, _textAlignString, FontSizeSelected, LabelTextBox.Text.Length, _Width, _Height);
                        ChartCanvas.Children.Add(activeBlock);
                    }
                }
            }


            currentBlockName = "Pop_" + SelectedPopulation + "_" + SelectedHouse + "_" + PopNo;
            activeBlock = (TextBlock)LogicalTreeHelper.FindLogicalNode(ChartCanvas, currentBlockName);
            if (activeBlock != null)
            {
                ChartCanvas.Children.Remove(activeBlock);
            }

            activeBlock = new TextBlock();
            activeBlock.Name = currentBlockName;
            activeBlock.HorizontalAlignment = HorizontalAlignment.Center;
            activeBlock.VerticalAlignment = VerticalAlignment.Center;
            activeBlock.Foreground = Brushes.Red;
            activeBlock.FontWeight = FontWeights.Bold;
            activeBlock.FontFamily = fontFamily;
            activeBlock.Text = LabelTextBox.Text;
            activeBlock.LayoutTransform = new RotateTransform(AngleItem);
            activeBlock.FontSize = Convert.ToDouble(fontSize);
            PositionLabel(XItem, YItem, AlignItem, FontSizeSelected, LabelTextBox.Text.Length, WidthItem, HeightItem);
            ChartCanvas.Children.Add(activeBlock);

            // Unlike RedrawLabel, the else branch below also sets FontSize on rows of other houses
            // and populations. So once a matching row exists, every houseTable row gets this font
            // size.
            DataRow[] result = houseTable.Select("HouseNo=" + (HouseComboBox.SelectedIndex + 1) + " and Population=" + (PopulationCombo.SelectedIndex + 1) + " and PopulationNo=" + PopNo, "PopulationNo ASC");
            if (result.Length > 0)
            {
                for (int x = 0; x < houseTable.Rows.Count; x++)
                {
                    if (Convert.ToInt32(houseTable.Rows[x]["HouseNo"]) == HouseComboBox.SelectedIndex + 1 && Convert.ToInt32(houseTable.Rows[x]["Population"]) == PopulationCombo.SelectedIndex + 1)
                    {
                        if (PopNo == Convert.ToInt32(houseTable.Rows[x]["PopulationNo"]))
                        {
                            houseTable.Rows[x]["X"] = XItem;
                            houseTable.Rows[x]["Y"] = YItem;
                            houseTable.Rows[x]["FontSize"] = fontSize;
                            houseTable.Rows[x]["Align"] = AlignItem;
                            houseTable.Rows[x]["Angle"] = AngleItem;
                            houseTable.Rows[x]["Width"] = WidthItem;
                            houseTable.Rows[x]["Height"] = HeightItem;
                            houseTable.AcceptChanges();
                        }
                        else
                        {
                            houseTable.Rows[x]["FontSize"] = fontSize;
                            houseTable.AcceptChanges();
                        }
                    }
                    else
                    {
                        houseTable.Rows[x]["FontSize"] = fontSize;
                        houseTable.AcceptChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Shows the pointer position in XLabel and YLabel. While the left button is held, it drags
        /// the label of designTable row activePageNumber - 1 and redraws it.
        /// </summary>
        private void OnCanvasMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Point curpos, bcCurpos;
            XLabel.Content = Convert.ToInt32((curpos = e.GetPosition(ChartCanvas)).X);
            YLabel.Content = Convert.ToInt32((bcCurpos = e.GetPosition(ChartCanvas)).Y);

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                dragPoint = e.GetPosition(ChartCanvas);
                // maxX holds the pointer Y, not a maximum X; SaveLabelRow, RenderLabel and the hit
                // tests all read it that way.
                minX = (int)dragPoint.X;
                maxX = (int)dragPoint.Y;

                // X + (minX - X) - anchorX reduces to minX - anchorX: with the pointer at 150 and
                // anchorX 10, the row's X becomes 140. This keeps the grab offset set by the hit
                // tests, and Y works the same with maxX and anchorY. Row activePageNumber - 1 must
                // exist, or the index throws.
                designTable.Rows[activePageNumber - 1]["X"] = Convert.ToInt32(designTable.Rows[activePageNumber - 1]["X"]) + (minX - Convert.ToInt32(designTable.Rows[activePageNumber - 1]["X"])) - anchorX; //mousemove
                designTable.Rows[activePageNumber - 1]["Y"] = Convert.ToInt32(designTable.Rows[activePageNumber - 1]["Y"]) + (maxX - Convert.ToInt32(designTable.Rows[activePageNumber - 1]["Y"])) - anchorY;

                // The redraw takes the current FontSizeLabel value, so dragging also spreads that
                // size over the house's houseTable rows.
                RedrawLabel(
                    Convert.ToInt32(designTable.Rows[activePageNumber - 1]["No"]), Convert.ToInt32(FontSizeLabel.Content),
                    Convert.ToInt32(designTable.Rows[activePageNumber - 1]["X"]), Convert.ToInt32(designTable.Rows[activePageNumber - 1]["Y"]),
                    designTable.Rows[activePageNumber - 1]["Align"].ToString(), Convert.ToInt32(designTable.Rows[activePageNumber - 1]["Angle"]),
                    Convert.ToDouble(designTable.Rows[activePageNumber - 1]["Width"]), Convert.ToDouble(designTable.Rows[activePageNumber - 1]["Height"])
                ); //mousemove
            }
        }

        /// <summary>
        /// Hit-tests the pointer point (minX, maxX) against every houseTable row, whatever its
        /// house or population, and makes each hit row's label the active one.
        /// </summary>
        private void SelectLabelAtPointer()
        {
            // The loop does not stop at the first hit, so with overlapping labels the last
            // matching row ends up active.
            for (int i = 0; i < houseTable.Rows.Count; i++)
            {
                // A hit needs X < minX < X + Width and Y < maxX < Y + 12, all strict, so a pointer
                // exactly on an edge misses. The height is a fixed 12, not the row's Height. With
                // X 100, Width 40 and Y 50, the pointer must lie in 101..139 by 51..61 in whole
                // units.
                if (Convert.ToInt32(houseTable.Rows[i]["X"]) < (minX) && (minX) < (Convert.ToInt32(houseTable.Rows[i]["X"]) + Convert.ToInt32(houseTable.Rows[i]["Width"])) &&
                    Convert.ToInt32(houseTable.Rows[i]["Y"]) < (maxX) && (maxX) < Convert.ToInt32(houseTable.Rows[i]["Y"]) + 12)
                {
                    // The row's PopulationNo becomes activePageNumber and is used as a 1-based
                    // designTable row index, so designTable rows must be ordered by label number.
                    activePageNumber = Convert.ToInt32(houseTable.Rows[i]["PopulationNo"]);
                    // The anchor is the pointer's offset inside the label. OnCanvasMouseMove
                    // subtracts it so the label does not jump to the pointer.
                    anchorX = (minX) - Convert.ToInt32(houseTable.Rows[i]["X"]);
                    anchorY = (maxX) - Convert.ToInt32(houseTable.Rows[i]["Y"]);

                    RedrawLabel(
                       Convert.ToInt32(designTable.Rows[activePageNumber - 1]["No"]), Convert.ToInt32(FontSizeLabel.Content),
                       Convert.ToInt32(designTable.Rows[activePageNumber - 1]["X"]), Convert.ToInt32(designTable.Rows[activePageNumber - 1]["Y"]),
                       designTable.Rows[activePageNumber - 1]["Align"].ToString(), Convert.ToInt32(designTable.Rows[activePageNumber - 1]["Angle"]),
                       Convert.ToDouble(designTable.Rows[activePageNumber - 1]["Width"]), Convert.ToDouble(designTable.Rows[activePageNumber - 1]["Height"])
                   );

                    // isDragging is true only across the grid selection change below, so any
                    // handler that runs during that change sees it as true.
                    isDragging = true;
                    LabelGrid.SelectedIndex = activePageNumber - 1;
                    // selectedRowIndex holds the selected grid row index, not a size. The nudge, rotate
                    // and font handlers use it as the designTable row index.
                    selectedRowIndex = LabelGrid.SelectedIndex;
                    isDragging = false;
                }
            }
        }

        /// <summary>
        /// Same hit test as SelectLabelAtPointer, but it also switches HouseComboBox to the hit
        /// row's house before redrawing. The redraw and the houseTable write-back therefore apply
        /// to that house.
        /// </summary>
        private void SelectHouseAtPointer()
        {
            for (int i = 0; i < houseTable.Rows.Count; i++)
            {
                if (Convert.ToInt32(houseTable.Rows[i]["X"]) < (minX) && (minX) < (Convert.ToInt32(houseTable.Rows[i]["X"]) + Convert.ToInt32(houseTable.Rows[i]["Width"])) &&
                    Convert.ToInt32(houseTable.Rows[i]["Y"]) < (maxX) && (maxX) < Convert.ToInt32(houseTable.Rows[i]["Y"]) + 12)
                {
                    activePageNumber = Convert.ToInt32(houseTable.Rows[i]["PopulationNo"]);
                    anchorX = (minX) - Convert.ToInt32(houseTable.Rows[i]["X"]);
                    anchorY = (maxX) - Convert.ToInt32(houseTable.Rows[i]["Y"]);

                    // HouseNo is 1-based and SelectedIndex 0-based; RedrawLabel adds one back when
                    // it queries houseTable.
                    HouseComboBox.SelectedIndex = Convert.ToInt32(houseTable.Rows[i]["HouseNo"]) - 1;

                    RedrawLabel(
                       Convert.ToInt32(designTable.Rows[activePageNumber - 1]["No"]), Convert.ToInt32(FontSizeLabel.Content),
                       Convert.ToInt32(designTable.Rows[activePageNumber - 1]["X"]), Convert.ToInt32(designTable.Rows[activePageNumber - 1]["Y"]),
                       designTable.Rows[activePageNumber - 1]["Align"].ToString(), Convert.ToInt32(designTable.Rows[activePageNumber - 1]["Angle"]),
                       Convert.ToDouble(designTable.Rows[activePageNumber - 1]["Width"]), Convert.ToDouble(designTable.Rows[activePageNumber - 1]["Height"])
                   );

                    isDragging = true;
                    LabelGrid.SelectedIndex = activePageNumber - 1;
                    selectedRowIndex = LabelGrid.SelectedIndex;
                    isDragging = false;
                }
            }
        }

        /// <summary>
        /// Moves labels one unit left. When applyToAll is set, this covers rows 0 to
        /// PopulationCombo.SelectedIndex; otherwise only row selectedRowIndex moves, and nothing
        /// moves when neither applies.
        /// </summary>
        private void OnMoveLeftClick(object sender, RoutedEventArgs e)
        {
            if (applyToAll == true)
            {
                // Each RedrawLabel call repaints the other labels blue and its own red, so after
                // the loop the last row's label is the red one. designTable needs at least
                // SelectedIndex + 1 rows.
                for (int i = 0; i < PopulationCombo.SelectedIndex + 1; i++)
                {
                    designTable.Rows[i]["X"] = Convert.ToInt32(designTable.Rows[i]["X"]) - 1;
                    RedrawLabel(
                        Convert.ToInt32(designTable.Rows[i]["No"]), Convert.ToInt32(FontSizeLabel.Content),
                        Convert.ToInt32(designTable.Rows[i]["X"]), Convert.ToInt32(designTable.Rows[i]["Y"]),
                        designTable.Rows[i]["Align"].ToString(), Convert.ToInt32(designTable.Rows[i]["Angle"]),
                        Convert.ToDouble(designTable.Rows[i]["Width"]), Convert.ToDouble(designTable.Rows[i]["Height"])
                    ); 
                }
            }
            else if (selectedRowIndex >= 0)
            {
                designTable.Rows[selectedRowIndex]["X"] = Convert.ToInt32(designTable.Rows[selectedRowIndex]["X"]) - 1;

                RedrawLabel(
                    Convert.ToInt32(designTable.Rows[selectedRowIndex]["No"]), Convert.ToInt32(FontSizeLabel.Content),
                    Convert.ToInt32(designTable.Rows[selectedRowIndex]["X"]), Convert.ToInt32(designTable.Rows[selectedRowIndex]["Y"]),
                    designTable.Rows[selectedRowIndex]["Align"].ToString(), Convert.ToInt32(designTable.Rows[selectedRowIndex]["Angle"]),
                    Convert.ToDouble(designTable.Rows[selectedRowIndex]["Width"]), Convert.ToDouble(designTable.Rows[selectedRowIndex]["Height"])
                );
            }
        }

        /// <summary>
        /// Moves labels one unit up, using the same row choice as OnMoveLeftClick. Canvas Y grows
        /// downward, so the stored Y is decreased.
        /// </summary>
        private void OnMoveUpClick(object sender, RoutedEventArgs e)
        {
            if (applyToAll == true)
            {
                for (int i = 0; i < PopulationCombo.SelectedIndex + 1; i++)
                {
                    designTable.Rows[i]["Y"] = Convert.ToInt32(designTable.Rows[i]["Y"]) - 1;
                    RedrawLabel(
                        Convert.ToInt32(designTable.Rows[i]["No"]), Convert.ToInt32(FontSizeLabel.Content),
                        Convert.ToInt32(designTable.Rows[i]["X"]), Convert.ToInt32(designTable.Rows[i]["Y"]),
                        designTable.Rows[i]["Align"].ToString(), Convert.ToInt32(designTable.Rows[i]["Angle"]),
                        Convert.ToDouble(designTable.Rows[i]["Width"]), Convert.ToDouble(designTable.Rows[i]["Height"])
                    );
                }
            }
            else if (selectedRowIndex >= 0)
            {
                designTable.Rows[selectedRowIndex]["Y"] = Convert.ToInt32(designTable.Rows[selectedRowIndex]["Y"]) - 1;

                RedrawLabel(
                    Convert.ToInt32(designTable.Rows[selectedRowIndex]["No"]), Convert.ToInt32(FontSizeLabel.Content),
                    Convert.ToInt32(designTable.Rows[selectedRowIndex]["X"]), Convert.ToInt32(designTable.Rows[selectedRowIndex]["Y"]),
                    designTable.Rows[selectedRowIndex]["Align"].ToString(), Convert.ToInt32(designTable.Rows[selectedRowIndex]["Angle"]),
                    Convert.ToDouble(designTable.Rows[selectedRowIndex]["Width"]), Convert.ToDouble(designTable.Rows[selectedRowIndex]["Height"])
                );
            }
        }

        /// <summary>
        /// Turns the selected label one degree further. The angle feeds a RotateTransform in
        /// RedrawLabel and is not wrapped, so 359 becomes 360, which draws the same as 0.
        /// </summary>
        private void OnRotateClick(object sender, RoutedEventArgs e)
        {
            if (selectedRowIndex < 0)
                return;
            designTable.Rows[selectedRowIndex]["Angle"] = Convert.ToInt32(designTable.Rows[selectedRowIndex]["Angle"]) + 1;

            RedrawLabel(
                Convert.ToInt32(designTable.Rows[selectedRowIndex]["No"]), Convert.ToInt32(FontSizeLabel.Content),
                Convert.ToInt32(designTable.Rows[selectedRowIndex]["X"]), Convert.ToInt32(designTable.Rows[selectedRowIndex]["Y"]),
                designTable.Rows[selectedRowIndex]["Align"].ToString(), Convert.ToInt32(designTable.Rows[selectedRowIndex]["Angle"]),
                Convert.ToDouble(designTable.Rows[selectedRowIndex]["Width"]), Convert.ToDouble(designTable.Rows[selectedRowIndex]["Height"])
            );
        }

        private void OnFontSizeDownClick(object sender, RoutedEventArgs e)
        {
            // Math.Max keeps the value at 1 or above: 1 stays 1 and 5 becomes 4. The label changes
            // even when no row is selected; only the redraw depends on a selection.
            FontSizeLabel.Content = Math.Max(1.0, Convert.ToDouble(FontSizeLabel.Content) - 1);
            if (selectedRowIndex >= 0)
            {
                // FontSizeLabel.Content now holds a double, which Convert.ToInt32 rounds for
                // RedrawLabel. RedrawLabel also writes that size to the other houseTable rows of
                // this house and population.
                RedrawLabel(
                    Convert.ToInt32(designTable.Rows[selectedRowIndex]["No"]), Convert.ToInt32(FontSizeLabel.Content),
                    Convert.ToInt32(designTable.Rows[selectedRowIndex]["X"]), Convert.ToInt32(designTable.Rows[selectedRowIndex]["Y"]),
                    designTable.Rows[selectedRowIndex]["Align"].ToString(), Convert.ToInt32(designTable.Rows[selectedRowIndex]["Angle"]),
                    Convert.ToDouble(designTable.Rows[selectedRowIndex]["Width"]), Convert.ToDouble(designTable.Rows[selectedRowIndex]["Height"])
                );
            }
        }
    }
}

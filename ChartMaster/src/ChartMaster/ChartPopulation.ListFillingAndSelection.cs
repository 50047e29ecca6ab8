/*
 * Sets up and drives the label-placement editor of the ChartPopulation control. It builds two
 * in-memory tables, colours the controls from ButtonColors.ChartColors, and fills the selection
 * lists from fixed values and from ChartDesign and ChartPopMaster queries. It also reacts to
 * selection and button events. BuildDataTables creates designTable and houseTable, and the
 * handlers that edit or redraw labels read those tables. The isInitialized flag is raised while
 * lists are filled, and the selection-changed handlers here return early while it is set, so
 * programmatic changes do not redraw or requery. Handlers find the working design row through
 * selectedRowIndex and redraw labels on ChartCanvas through RedrawAllHouses, RedrawLabel,
 * RedrawLabelAndGetX and PositionLabel.
 */
#region NameSpaces
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Ink;
using System.Data;
using DallaRa;
#endregion

namespace ChartMaster
{
    public sealed partial class ChartPopulation : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// Redraws every house with the currently selected design row. selectedRowIndex is used as a row
        /// index into designTable, not as a point size, and a negative value means no row is
        /// selected, so nothing is drawn.
        /// </summary>
        private void RedrawSelectedHouse(object sender, RoutedEventArgs e)
        {
            if (selectedRowIndex >= 0)
            {
                // Every argument comes from the selected design row except the font size, which is
                // converted from FontSizeLabel's content; Width and Height are Int32 columns
                // widened to double here.
                RedrawAllHouses(Convert.ToInt32(designTable.Rows[selectedRowIndex]["No"]), Convert.ToInt32(FontSizeLabel.Content), Convert.ToInt32(designTable.Rows[selectedRowIndex]["X"]), Convert.ToInt32(designTable.Rows[selectedRowIndex]["Y"]),
                    designTable.Rows[selectedRowIndex]["Align"].ToString(), Convert.ToInt32(designTable.Rows[selectedRowIndex]["Angle"]), Convert.ToDouble(designTable.Rows[selectedRowIndex]["Width"]), Convert.ToDouble(designTable.Rows[selectedRowIndex]["Height"]));
            }
        }

        /// <summary>
        /// Widens design rows by one unit and moves each label to the X position that
        /// RedrawLabelAndGetX returns for the new width. When applyToAll is set, rows 0 through
        /// PopulationCombo.SelectedIndex inclusive are changed, so designTable must hold at least
        /// that many rows; with SelectedIndex 2, rows 0, 1 and 2 change. Otherwise only the row at
        /// selectedRowIndex changes, and nothing happens when that index is negative.
        /// </summary>
        private void IncreaseHouseWidth(object sender, RoutedEventArgs e)
        {
            double oldWidth = 0;
            if (applyToAll == true)
            {
                for (int i = 0; i <= PopulationCombo.SelectedIndex; i++)
                {
                    // The width is read before the increment so the redraw call receives both the
                    // old and the new value; a row with Width 20 gives oldWidth 20 and a redraw at
                    // width 21.
                    oldWidth = Convert.ToInt32(designTable.Rows[i]["Width"]);
                    designTable.Rows[i]["Width"] = Convert.ToInt32(designTable.Rows[i]["Width"]) + 1;
                    // The returned X is written back into the row, so the next width step starts
                    // from the adjusted position rather than the earlier one.
                    designTable.Rows[i]["X"] = RedrawLabelAndGetX(Convert.ToInt32(designTable.Rows[i]["No"]), Convert.ToInt32(FontSizeLabel.Content), Convert.ToInt32(designTable.Rows[i]["X"]), Convert.ToInt32(designTable.Rows[i]["Y"]),
                        designTable.Rows[i]["Align"].ToString(), Convert.ToInt32(designTable.Rows[i]["Angle"]), Convert.ToDouble(designTable.Rows[i]["Width"]), Convert.ToDouble(designTable.Rows[i]["Height"]), (double)oldWidth);
                }
            }
            else if (selectedRowIndex >= 0)
            {
                // This is the single-row case: only the row indexed by selectedRowIndex changes. It
                // runs only when selectedRowIndex is a valid row index.
                oldWidth = Convert.ToInt32(designTable.Rows[selectedRowIndex]["Width"]);
                // Same order as the loop: capture the old width, increment, then redraw with both
                // widths.
                designTable.Rows[selectedRowIndex]["Width"] = Convert.ToInt32(designTable.Rows[selectedRowIndex]["Width"]) + 1;
                designTable.Rows[selectedRowIndex]["X"] = RedrawLabelAndGetX(Convert.ToInt32(designTable.Rows[selectedRowIndex]["No"]), Convert.ToInt32(FontSizeLabel.Content), Convert.ToInt32(designTable.Rows[selectedRowIndex]["X"]), Convert.ToInt32(designTable.Rows[selectedRowIndex]["Y"]),
                     designTable.Rows[selectedRowIndex]["Align"].ToString(), Convert.ToInt32(designTable.Rows[selectedRowIndex]["Angle"]), Convert.ToDouble(designTable.Rows[selectedRowIndex]["Width"]), Convert.ToDouble(designTable.Rows[selectedRowIndex]["Height"]), (double)oldWidth);
            }
        }

        /// <summary>
        /// Maps the checked shape radio to an alignment string and stores it as the default. When a
        /// row is selected, it also writes that alignment to the row and redraws just that label.
        /// </summary>
        private void ApplyAlignment(object sender, RoutedEventArgs e)
        {
            // Returns while a design is loading, so radio changes made during loading neither
            // alter defaultAlign nor rewrite rows.
            if (isLoadingDesign == true)
                return;

            // The cast from bool? requires IsChecked to be non-null. Line maps to Center, rect to
            // Left and circle to Right; if none is checked, defaultAlign keeps its previous value.
            if ((bool)lineRadio.IsChecked)
            {
                defaultAlign = "Center";
            }
            else
                if ((bool)rectRadio.IsChecked)
                {
                    defaultAlign = "Left";
                }
                else
                    if ((bool)circleRadio.IsChecked)
                    {
                        defaultAlign = "Right";
                    }
            // The default is updated even when no row is selected; a row is written only when
            // selectedRowIndex is valid.
            if (selectedRowIndex >= 0)
            {
                designTable.Rows[selectedRowIndex]["Align"] = defaultAlign;
                // AcceptChanges commits the edit, so the row's state returns to Unchanged with the
                // new alignment as its stored value.
                designTable.AcceptChanges();
                // Only this row's label is redrawn, unlike RedrawSelectedHouse, which redraws
                // every house.
                RedrawLabel(Convert.ToInt32(designTable.Rows[selectedRowIndex]["No"]), Convert.ToInt32(FontSizeLabel.Content), Convert.ToInt32(designTable.Rows[selectedRowIndex]["X"]), Convert.ToInt32(designTable.Rows[selectedRowIndex]["Y"]),
                    designTable.Rows[selectedRowIndex]["Align"].ToString(), Convert.ToInt32(designTable.Rows[selectedRowIndex]["Angle"]), Convert.ToDouble(designTable.Rows[selectedRowIndex]["Width"]), Convert.ToDouble(designTable.Rows[selectedRowIndex]["Height"]));
            }
        }

        /// <summary>
        /// Reloads the population list on every mouse press, so it reflects the name and language
        /// selected at the time of the press.
        /// </summary>
        private void OnPopulationsMouseDown(object sender, MouseButtonEventArgs e)
        {
            LoadPopulations();
        }

        /// <summary>
        /// Creates new designTable and houseTable instances, replacing any earlier ones and their
        /// rows. It then colours the control, fills every list and shows the grid for the current
        /// selections.
        /// </summary>
        public void BuildDataTables()
        {

            this.designTable = new DataTable();
            DataColumnCollection Drco = designTable.Columns;
            DataColumn[] Dc = new DataColumn[7];
            Dc[0] = new DataColumn("No", typeof(Int32));
            Dc[1] = new DataColumn("X", typeof(Int32));
            Dc[2] = new DataColumn("Y", typeof(Int32));
            Dc[3] = new DataColumn("Align", typeof(string));
            Dc[4] = new DataColumn("Width", typeof(Int32));
            Dc[5] = new DataColumn("Height", typeof(Int32));
            Dc[6] = new DataColumn("Angle", typeof(Int32));
            Drco.AddRange(Dc);

            // houseTable repeats the design geometry columns and adds HouseNo, Population,
            // PopulationNo, FontSize and LanguageCode; OnHouseSelectionChanged rebuilds canvas
            // labels from its rows.
            this.houseTable = new DataTable();
            DataColumnCollection Drcoll = houseTable.Columns;
            DataColumn[] Dcoll = new DataColumn[11];
            Dcoll[0] = new DataColumn("HouseNo", typeof(Int32));
            Dcoll[1] = new DataColumn("Population", typeof(Int32));
            Dcoll[2] = new DataColumn("PopulationNo", typeof(Int32));
            Dcoll[3] = new DataColumn("FontSize", typeof(Int32));
            Dcoll[4] = new DataColumn("LanguageCode", typeof(Int32));
            Dcoll[5] = new DataColumn("X", typeof(Int32));
            Dcoll[6] = new DataColumn("Y", typeof(Int32));
            Dcoll[7] = new DataColumn("Align", typeof(string));
            Dcoll[8] = new DataColumn("Width", typeof(Int32));
            Dcoll[9] = new DataColumn("Height", typeof(Int32));
            Dcoll[10] = new DataColumn("Angle", typeof(Int32));
            Drcoll.AddRange(Dcoll);

            // FillPopulationNames sets PopulationNameCombo's selection before LoadPopulations
            // reads it, and the house and population lists get a selection before RefreshGrid uses
            // their indexes.
            ApplyThemeBrushes();
            FillHouseLists();
            FillPopulationLists();
            FillChartStyles();
            FillDesignNames();
            FillPopulationNames();
            FillLanguages();
            LoadPopulations();

            // Combo indexes start at 0 while house and population numbers start at 1, so the first
            // entries (index 0) refresh the grid for house 1, population 1.
            RefreshGrid(Convert.ToInt32(HouseComboBox.SelectedIndex + 1), Convert.ToInt32(PopulationCombo.SelectedIndex + 1));
        }

        /// <summary>
        /// Colours the control in groups from the ButtonColors.ChartColors palette. Buttons take
        /// the list foreground and background pair, while labels, radios and check boxes take
        /// ColorFont, except FontSizeLabel, which takes ColorFontValue. Editable combos and text
        /// boxes take the highlight pair, and LabelGrid takes the list-view, line and control
        /// colours. Each assignment creates its own brush.
        /// </summary>
        private void ApplyThemeBrushes()
        {
            this.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorBackGround);
            closeButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            closeButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            zoomInButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            zoomInButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            zoomOutButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            zoomOutButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            panLeftButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            panLeftButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            panRightButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            panRightButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            scrollLeftButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            scrollLeftButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            scrollRightButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            scrollRightButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            scrollUpButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            scrollUpButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            scrollDownButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            scrollDownButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            panDownButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            panDownButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            panUpButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            panUpButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            firstButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            firstButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            previousButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            previousButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            moveUpButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            moveUpButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            moveDownButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            moveDownButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            nextButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            nextButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            undoButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            undoButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            redoButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            redoButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            editButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            editButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            importButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            importButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            exportButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            exportButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            addButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            addButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            okButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            okButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            closeDialogButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            closeDialogButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            zoomButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            zoomButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            generateButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            generateButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            resetButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            resetButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            newButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            newButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            printButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            printButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            refreshButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            refreshButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            browseButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            browseButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);

            colorLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            widthLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            heightLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            filterLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            sortLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            listLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            statusLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            yLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            x2Label.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            y2Label.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            fromLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            toLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            unitLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            noteLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            fontLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            sourceLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            FontSizeLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontValue);
            textLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            lineRadio.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            rectRadio.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            circleRadio.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            styleLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            XLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            seriesLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            YLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            polygonLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            lineStyleLabel.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            legendCheckBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);
            gridCheckBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFont);

            PopulationNameCombo.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlightBG);
            PopulationNameCombo.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlight);
            LabelTextBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlightBG);
            LabelTextBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlight);
            fontComboBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlightBG);
            fontComboBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlight);
            PopulationCombo.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlightBG);
            PopulationCombo.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlight);
            HouseComboBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlightBG);
            HouseComboBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlight);
            availablePopulations.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlightBG);
            availablePopulations.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlight);
            styleComboBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlightBG);
            styleComboBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlight);
            heightComboBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlightBG);
            heightComboBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlight);
            fromComboBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlightBG);
            fromComboBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlight);
            targetNameComboBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlightBG);
            targetNameComboBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlight);
            polygonComboBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlightBG);
            polygonComboBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlight);
            lineStyleComboBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlightBG);
            lineStyleComboBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlight);
            populationComboBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlightBG);
            populationComboBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlight);
            xTextBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlightBG);
            xTextBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlight);
            yTextBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlightBG);
            yTextBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlight);
            x2TextBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlightBG);
            x2TextBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlight);
            y2TextBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlightBG);
            y2TextBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlight);
            houseNoFromTextBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlightBG);
            houseNoFromTextBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlight);
            descriptionTextBox.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlightBG);
            descriptionTextBox.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListHighlight);

            // One style targeting Control serves both the column and row headers of LabelGrid,
            // giving them the button colour pair.
            System.Windows.Style mystyle = new System.Windows.Style(typeof(System.Windows.Controls.Control));
            mystyle.Setters.Add(new Setter(Control.ForegroundProperty, new SolidColorBrush(ButtonColors.ChartColors.ColorFontList)));
            mystyle.Setters.Add(new Setter(Control.BackgroundProperty, new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG)));


            LabelGrid.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorListViewBackGround);
            LabelGrid.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorControlFore);
            LabelGrid.HorizontalGridLinesBrush = new SolidColorBrush(ButtonColors.ChartColors.ColorLine);
            LabelGrid.VerticalGridLinesBrush = new SolidColorBrush(ButtonColors.ChartColors.ColorLine);
            LabelGrid.RowBackground = new SolidColorBrush(ButtonColors.ChartColors.ColorListViewBackGround);

            LabelGrid.ColumnHeaderStyle = mystyle;
            LabelGrid.RowHeaderStyle = mystyle;

            gridSplitter.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            gridSplitter.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
            overlayBorder.BorderBrush = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);

            // These run last, so anything they set on controls coloured above takes precedence
            // over the brushes assigned here.
            ApplyButtonColors();
            ApplyResetButtonColor();
        }

        /// <summary>
        /// Fills 45 house entries, House1 to House45, and the numbers 1 to 45 into polygonComboBox,
        /// then offers the X, Y and XY line styles with X selected.
        /// </summary>
        private void FillHouseLists()
        {
            // isInitialized stays true while these lists are filled and selected, so guarded
            // selection-changed handlers such as OnHouseSelectionChanged return at once instead of
            // redrawing.
            isInitialized = true;
            HouseComboBox.Items.Clear();
            for (int i = 1; i < 46; i++)
            {
                HouseComboBox.Items.Add("House" + i);
                polygonComboBox.Items.Add(i);
            }
            HouseComboBox.SelectedIndex = 0;
            polygonComboBox.SelectedIndex = 0;
            // The flag is cleared before lineStyleComboBox is filled, so its selection is not
            // covered by the guard.
            isInitialized = false;

            lineStyleComboBox.Items.Add("X");
            lineStyleComboBox.Items.Add("Y");
            lineStyleComboBox.Items.Add("XY");
            lineStyleComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Fills both population combos with the same 12 entries, Population1 to Population12, and
        /// selects the first, under the isInitialized guard so OnPopulationChanged does not clear
        /// the canvas and tables.
        /// </summary>
        private void FillPopulationLists()
        {
            isInitialized = true;
            PopulationCombo.Items.Clear();
            populationComboBox.Items.Clear();
            for (int pl = 1; pl < 13; pl++)
            {
                PopulationCombo.Items.Add("Population" + pl);
                populationComboBox.Items.Add("Population" + pl);
            }
            PopulationCombo.SelectedIndex = 0;
            populationComboBox.SelectedIndex = 0;
            isInitialized = false;
        }

        /// <summary>
        /// Offers the seven fixed chart styles and reselects chartStyle. Clearing ItemsSource first
        /// rebuilds the list, and if chartStyle matches none of the seven strings no item is
        /// selected. The guard stops OnChartStyleChanged from clearing designName and requerying
        /// meanwhile.
        /// </summary>
        private void FillChartStyles()
        {
            string[] vscheme = { "North Indian", "South Indian", "Bengali", "Oriya", "Western", "Sri Lankan", "Miscellaneous" };
            isInitialized = true;
            styleComboBox.ItemsSource = null;
            styleComboBox.ItemsSource = vscheme;
            styleComboBox.SelectedItem = chartStyle;
            isInitialized = false;
        }

        /// <summary>
        /// Lists in heightComboBox the distinct design names stored for the current chartStyle,
        /// sorted by name, and reselects designName.
        /// </summary>
        private void FillDesignNames()
        {
            // Single quotes in the style are doubled so the SQL literal stays intact, and a null
            // chartStyle becomes an empty pattern. Because the match uses LIKE, a % or _ in the
            // style name acts as a wildcard.
            string mySQL = "Select distinct DesignName from ChartDesign where ChartStyle like '" + (chartStyle ?? "").Replace("'", "''") + "' order by DesignName";
            DataTable dtable = DBModule.GetDataTable(mySQL, "ChartMaster", false);
            isInitialized = true;
            heightComboBox.Items.Clear();
            for (int i = 0; i < dtable.Rows.Count; i++)
            {
                heightComboBox.Items.Add(dtable.Rows[i][0].ToString());
            }
            // After OnChartStyleChanged empties designName, this selects nothing unless an empty
            // name is listed.
            heightComboBox.SelectedItem = designName;
            isInitialized = false;
        }

        /// <summary>
        /// Loads every distinct population name from ChartDesign, sorted, into three combos in the
        /// same order; only PopulationNameCombo gets a selection, DefaultDesign.
        /// </summary>
        private void FillPopulationNames()
        {
            string mySQL = "Select distinct PopulationName from ChartDesign order by PopulationName";
            DataTable dtable = DBModule.GetDataTable(mySQL, "ChartMaster", false);
            isInitialized = true;
            PopulationNameCombo.Items.Clear();
            fromComboBox.Items.Clear();
            targetNameComboBox.Items.Clear();
            for (int i = 0; i < dtable.Rows.Count; i++)
            {
                PopulationNameCombo.Items.Add(dtable.Rows[i][0].ToString());
                fromComboBox.Items.Add(dtable.Rows[i][0].ToString());
                targetNameComboBox.Items.Add(dtable.Rows[i][0].ToString());
            }
            PopulationNameCombo.SelectedItem = DefaultDesign;
            isInitialized = false;
        }

        /// <summary>
        /// Lists the population numbers stored for the chosen population name and current language.
        /// When PopulationNameCombo has no selection, the list is left empty. Items are shown as
        /// "Population" plus the stored number.
        /// </summary>
        private void LoadPopulations()
        {
            
            if (PopulationNameCombo.SelectedItem == null)
            {
                availablePopulations.Items.Clear();
                return;
            }
            // The name is matched with LIKE after its single quotes are doubled, and languageCode
            // is appended without quotes; distinct keeps each stored population number to one
            // entry.
            DataTable dtable = DBModule.GetDataTable("select distinct Population from ChartPopMaster where PopulationName like '"
                + PopulationNameCombo.SelectedItem.ToString().Replace("'", "''") + "' and LanguageCode=" + languageCode + "", "ChartMaster", false);
            // The list is cleared only after the query returns, so the previous entries remain if
            // the query throws.
            availablePopulations.Items.Clear();
            
            for (int i = 0; i < dtable.Rows.Count; i++)
            {
                availablePopulations.Items.Add("Population" + dtable.Rows[i][0].ToString());
            }
        }

        /// <summary>
        /// Offers English and Hindi in fontComboBox and selects English outside the guard.
        /// </summary>
        private void FillLanguages()
        {
            isInitialized = true;
            
            fontComboBox.Items.Add("English");
            fontComboBox.Items.Add("Hindi");
            
            // The index is set to -1 inside the guard and to 0 after it, so moving to the first
            // entry is a real selection change that guarded handlers do not skip, even when index
            // 0 was selected before.
            fontComboBox.SelectedIndex = -1;
            isInitialized = false;
            fontComboBox.SelectedIndex = 0;
        }      

        /// <summary>
        /// Ignored during list filling. A new style makes the current design name meaningless, so
        /// designName is emptied before the design names are reloaded for the chosen style.
        /// </summary>
        private void OnChartStyleChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (isInitialized == true)
                return;

            chartStyle = styleComboBox.SelectedItem.ToString();
            designName = "";
            FillDesignNames();
            
        }

        /// <summary>
        /// Rebuilds from houseTable the labels of every house except the newly selected one, then
        /// refreshes the grid for the selected house and population. Rows of the selected house are
        /// left as they are on the canvas.
        /// </summary>
        private void OnHouseSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (isInitialized == true)
                return;
            // Any generation in progress is marked finished and the generate button gets its
            // default colours back before redrawing.
            ResetRenderState();

            if (houseTable.Rows.Count > 0)
            {
                for (int i = 0; i <= houseTable.Rows.Count - 1; i++)
                {
                    // The selected house is skipped. HouseComboBox index 0 is house 1, so with
                    // index 2 selected, rows with HouseNo 3 are not rebuilt here.
                    if (Convert.ToInt32(houseTable.Rows[i]["HouseNo"]) != HouseComboBox.SelectedIndex + 1)
                    {
                        // tmpfs is the font size divided by 10 for PositionLabel, e.g. 14 gives
                        // 1.4, while the block itself uses the undivided size.
                        double tmpfs = Convert.ToDouble(houseTable.Rows[i]["FontSize"])/10;
                        int tmppop = Convert.ToInt32(houseTable.Rows[i]["Population"]);
                        int tmpno = Convert.ToInt32(houseTable.Rows[i]["HouseNo"]);
                        // The name joins Population, HouseNo and PopulationNo, e.g. Pop_2_5_1, and
                        // identifies one label on the canvas; the leading letters keep it a valid
                        // element name.
                        currentBlockName = string.Concat("Pop_", tmppop, "_", tmpno, "_", Convert.ToInt32(houseTable.Rows[i]["PopulationNo"]));
                        // Any existing block with this name is removed first, so the canvas never
                        // holds two labels for the same row; the cast assumes the named element is
                        // a TextBlock.
                        activeBlock = (System.Windows.Controls.TextBlock)LogicalTreeHelper.FindLogicalNode(ChartCanvas, currentBlockName);
                        if (activeBlock != null)
                            ChartCanvas.Children.Remove(activeBlock);
                        // The replacement is assigned to the shared activeBlock field before
                        // PositionLabel runs, and it is added to the canvas only after
                        // positioning.
                        activeBlock = new System.Windows.Controls.TextBlock();
                        activeBlock.Name = currentBlockName;
                        activeBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        activeBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        activeBlock.Foreground = System.Windows.Media.Brushes.Black;
                        activeBlock.FontFamily = fontFamily;
                        // Every rebuilt label shows the current LabelTextBox text rather than a
                        // per-row text, and that text's length is also passed to PositionLabel.
                        activeBlock.Text = LabelTextBox.Text;
                        activeBlock.FontSize = Convert.ToDouble(houseTable.Rows[i]["FontSize"]);
                        // LayoutTransform rotates the block before layout, so its measured size
                        // reflects the Angle column.
                        activeBlock.LayoutTransform = new RotateTransform(Convert.ToInt32(houseTable.Rows[i]["Angle"]));
                        PositionLabel(Convert.ToInt32(houseTable.Rows[i]["X"]), Convert.ToInt32(houseTable.Rows[i]["Y"]),
                            houseTable.Rows[i]["Align"].ToString(), tmpfs, LabelTextBox.Text.Length, Convert.ToDouble(houseTable.Rows[i]["Width"]), Convert.ToDouble(houseTable.Rows[i]["Height"]));
                        ChartCanvas.Children.Add(activeBlock);

                    }
                }
            }
           
            // The grid is refreshed whether or not houseTable had rows, using the one-based house
            // and population numbers.
            RefreshGrid(HouseComboBox.SelectedIndex + 1, PopulationCombo.SelectedIndex + 1);
        }

        /// <summary>
        /// Clears isGenerating and restores the generate button to the same default colour pair
        /// that ApplyThemeBrushes gives it.
        /// </summary>
        private void ResetRenderState()
        {
            isGenerating = false;
            generateButton.Background = new SolidColorBrush(ButtonColors.ChartColors.ColorFontListBG);
            generateButton.Foreground = new SolidColorBrush(ButtonColors.ChartColors.ColorFontList);
        }

        /// <summary>
        /// Starts over for a new population. The canvas and both tables are emptied before
        /// RenderChart, so it works from a blank state, and paging then restarts at page 1.
        /// </summary>
        private void OnPopulationChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (isInitialized == true)
                return;

            ResetRenderState();

            ChartCanvas.Children.Clear();
            houseTable.Rows.Clear();
            designTable.Rows.Clear();
            
            RenderChart();
            activePageNumber = 1;
            // pointX records the population number, the combo index plus one; the third entry
            // gives 3.
            pointX = Convert.ToInt32(PopulationCombo.SelectedIndex + 1);
            // The grid is refreshed last, after RenderChart has run against the emptied tables.
            RefreshGrid(Convert.ToInt32(HouseComboBox.SelectedIndex + 1), Convert.ToInt32(PopulationCombo.SelectedIndex+1));

           
        }
    }
}

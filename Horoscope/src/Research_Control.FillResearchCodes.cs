/*
 * Prepares the shared data in GlobalState.ChartData and fills the grids of this control. DashaSum
 * rescales the natal count tensors into percentages and resets the progressed and natal matrices
 * to even shares, while each FillResearch method runs a fixed sequence of ChartDataBuilder steps
 * over ResearchRecords or MatchRecords. FillDataTable builds a new DataTable from ResearchRecords,
 * with fixed identity columns followed by the selected research columns, and binds its view to the
 * asug grid. FillDataTableOnSNo reads that bound view back, so FillDataTable must have run first.
 * The remaining handlers theme six grids, set fonts by language, format date columns and label
 * rows.
 */
namespace Horoscope
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// Interaction logic for Research_Control.xaml
    /// </summary>
    public partial class Research_Control : UserControl
    {
        #region Test

        /// <summary>
        /// Rescales every count vector of the natal tensors so that its slots become percentages of
        /// that vector's total. It then overwrites the progressed matrices, NatalWeights,
        /// NatalMatrix and NatalOffsets with fixed even values. The tensors are indexed
        /// [subgroup][0..2][0..9][slot]: the first seven tensors are walked over 12 slots and the
        /// last five over 9. The subgroup count comes from SubGroupNameCount.
        /// </summary>
        public void DashaSum()
        {
            // With rzi set the method returns before any step, so the tensors keep their raw
            // counts and the progressed and natal values are not reset.
            if (GlobalState.ChartData.rzi)
            {
                return;
            }

            for (int iObject = 0; iObject < GlobalState.ChartData.SubGroupNameCount; iObject++)
            {
                for (int iDasa = 0; iDasa < 3; iDasa++)
                {
                    for (int iLevel = 0; iLevel < 10; iLevel++)
                    {
                        // The divisor is the sum of the whole vector, taken once before any slot
                        // changes. For counts 3, 1, 0, 4 and zeros elsewhere, the sum is 8 and
                        // those slots become 37.5, 12.5, 0 and 50.
                        double nSumOfCounter = GlobalState.ChartData.NatalTensorOne[iObject][iDasa][iLevel].Sum();
                        // A vector whose total is zero is left untouched, which avoids dividing by
                        // zero and keeps an empty vector at all zeros instead of NaN.
                        if (nSumOfCounter > 0)
                        {
                            for (int iRadix = 0; iRadix < 12; iRadix++)
                            {
                                GlobalState.ChartData.NatalTensorOne[iObject][iDasa][iLevel][iRadix] = GlobalState.ChartData.NatalTensorOne[iObject][iDasa][iLevel][iRadix] / nSumOfCounter * 100.0;
                            }
                        }

                        nSumOfCounter = GlobalState.ChartData.NatalTensorTwo[iObject][iDasa][iLevel].Sum();
                        if (nSumOfCounter > 0)
                        {
                            for (int iRadix = 0; iRadix < 12; iRadix++)
                            {
                                GlobalState.ChartData.NatalTensorTwo[iObject][iDasa][iLevel][iRadix] = GlobalState.ChartData.NatalTensorTwo[iObject][iDasa][iLevel][iRadix] / nSumOfCounter * 100.0;
                            }
                        }

                        nSumOfCounter = GlobalState.ChartData.NatalTensorThree[iObject][iDasa][iLevel].Sum();
                        if (nSumOfCounter > 0)
                        {
                            for (int iRadix = 0; iRadix < 12; iRadix++)
                            {
                                GlobalState.ChartData.NatalTensorThree[iObject][iDasa][iLevel][iRadix] = GlobalState.ChartData.NatalTensorThree[iObject][iDasa][iLevel][iRadix] / nSumOfCounter * 100.0;
                            }
                        }

                        nSumOfCounter = GlobalState.ChartData.NatalTensorFour[iObject][iDasa][iLevel].Sum();
                        if (nSumOfCounter > 0)
                        {
                            for (int iRadix = 0; iRadix < 12; iRadix++)
                            {
                                GlobalState.ChartData.NatalTensorFour[iObject][iDasa][iLevel][iRadix] = GlobalState.ChartData.NatalTensorFour[iObject][iDasa][iLevel][iRadix] / nSumOfCounter * 100.0;
                            }
                        }

                        nSumOfCounter = GlobalState.ChartData.NatalTensorFive[iObject][iDasa][iLevel].Sum();
                        if (nSumOfCounter > 0)
                        {
                            for (int iRadix = 0; iRadix < 12; iRadix++)
                            {
                                GlobalState.ChartData.NatalTensorFive[iObject][iDasa][iLevel][iRadix] = GlobalState.ChartData.NatalTensorFive[iObject][iDasa][iLevel][iRadix] / nSumOfCounter * 100.0;
                            }
                        }

                        nSumOfCounter = GlobalState.ChartData.NatalTensorSeven[iObject][iDasa][iLevel].Sum();
                        if (nSumOfCounter > 0)
                        {
                            for (int iRadix = 0; iRadix < 12; iRadix++)
                            {
                                GlobalState.ChartData.NatalTensorSeven[iObject][iDasa][iLevel][iRadix] = GlobalState.ChartData.NatalTensorSeven[iObject][iDasa][iLevel][iRadix] / nSumOfCounter * 100.0;
                            }
                        }

                        nSumOfCounter = GlobalState.ChartData.NatalTensorEight[iObject][iDasa][iLevel].Sum();
                        if (nSumOfCounter > 0)
                        {
                            for (int iRadix = 0; iRadix < 12; iRadix++)
                            {
                                GlobalState.ChartData.NatalTensorEight[iObject][iDasa][iLevel][iRadix] = GlobalState.ChartData.NatalTensorEight[iObject][iDasa][iLevel][iRadix] / nSumOfCounter * 100.0;
                            }
                        }

                        nSumOfCounter = GlobalState.ChartData.NatalTensorSix[iObject][iDasa][iLevel].Sum();
                        if (nSumOfCounter > 0)
                        {
                            for (int iRadix = 0; iRadix < 12; iRadix++)
                            {
                                GlobalState.ChartData.NatalTensorSix[iObject][iDasa][iLevel][iRadix] = GlobalState.ChartData.NatalTensorSix[iObject][iDasa][iLevel][iRadix] / nSumOfCounter * 100.0;
                            }
                        }
                    }
                }
            }

            // Same rescaling as above, but these five tensors are walked over 9 slots per vector
            // instead of 12.
            for (int iObject = 0; iObject < GlobalState.ChartData.SubGroupNameCount; iObject++)
            {
                for (int iDasa = 0; iDasa < 3; iDasa++)
                {
                    for (int iLevel = 0; iLevel < 10; iLevel++)
                    {
                        double nSumOfCounter = GlobalState.ChartData.NatalTensorNine[iObject][iDasa][iLevel].Sum();
                        if (nSumOfCounter > 0)
                        {
                            for (int iRadix = 0; iRadix < 9; iRadix++)
                            {
                                GlobalState.ChartData.NatalTensorNine[iObject][iDasa][iLevel][iRadix] = GlobalState.ChartData.NatalTensorNine[iObject][iDasa][iLevel][iRadix] / nSumOfCounter * 100.0;
                            }
                        }

                        nSumOfCounter = GlobalState.ChartData.NatalTensorTen[iObject][iDasa][iLevel].Sum();
                        if (nSumOfCounter > 0)
                        {
                            for (int iRadix = 0; iRadix < 9; iRadix++)
                            {
                                GlobalState.ChartData.NatalTensorTen[iObject][iDasa][iLevel][iRadix] = GlobalState.ChartData.NatalTensorTen[iObject][iDasa][iLevel][iRadix] / nSumOfCounter * 100.0;
                            }
                        }

                        nSumOfCounter = GlobalState.ChartData.NatalTensorEleven[iObject][iDasa][iLevel].Sum();
                        if (nSumOfCounter > 0)
                        {
                            for (int iRadix = 0; iRadix < 9; iRadix++)
                            {
                                GlobalState.ChartData.NatalTensorEleven[iObject][iDasa][iLevel][iRadix] = GlobalState.ChartData.NatalTensorEleven[iObject][iDasa][iLevel][iRadix] / nSumOfCounter * 100.0;
                            }
                        }

                        nSumOfCounter = GlobalState.ChartData.NatalTensorTwelve[iObject][iDasa][iLevel].Sum();
                        if (nSumOfCounter > 0)
                        {
                            for (int iRadix = 0; iRadix < 9; iRadix++)
                            {
                                GlobalState.ChartData.NatalTensorTwelve[iObject][iDasa][iLevel][iRadix] = GlobalState.ChartData.NatalTensorTwelve[iObject][iDasa][iLevel][iRadix] / nSumOfCounter * 100.0;
                            }
                        }

                        nSumOfCounter = GlobalState.ChartData.NatalTensorThirteen[iObject][iDasa][iLevel].Sum();
                        if (nSumOfCounter > 0)
                        {
                            for (int iRadix = 0; iRadix < 9; iRadix++)
                            {
                                GlobalState.ChartData.NatalTensorThirteen[iObject][iDasa][iLevel][iRadix] = GlobalState.ChartData.NatalTensorThirteen[iObject][iDasa][iLevel][iRadix] / nSumOfCounter * 100.0;
                            }
                        }
                    }
                }
            }

            // Every progressed cell is set to an even share of 100, whatever the counts above.
            // Matrices One to Eight get 100/12 ≈ 8.333 and Nine to Thirteen get 100/9 ≈ 11.111.
            // The loop variable named iRadix here indexes subgroups, not slots.
            for (int iRadix = 0; iRadix < GlobalState.ChartData.SubGroupNameCount; iRadix++)
            {
                for (int iDasa = 0; iDasa < 3; iDasa++)
                {
                    for (int iLevel = 0; iLevel < 10; iLevel++)
                    {
                        GlobalState.ChartData.ProgressedMatrixOne[iRadix][iDasa][iLevel] = 100.0 / 12;
                        GlobalState.ChartData.ProgressedMatrixTwo[iRadix][iDasa][iLevel] = 100.0 / 12;
                        GlobalState.ChartData.ProgressedMatrixThree[iRadix][iDasa][iLevel] = 100.0 / 12;
                        GlobalState.ChartData.ProgressedMatrixFour[iRadix][iDasa][iLevel] = 100.0 / 12;
                        GlobalState.ChartData.ProgressedMatrixFive[iRadix][iDasa][iLevel] = 100.0 / 12;
                        GlobalState.ChartData.ProgressedMatrixSeven[iRadix][iDasa][iLevel] = 100.0 / 12;
                        GlobalState.ChartData.ProgressedMatrixEight[iRadix][iDasa][iLevel] = 100.0 / 12;
                        GlobalState.ChartData.ProgressedMatrixSix[iRadix][iDasa][iLevel] = 100.0 / 12;
                        GlobalState.ChartData.ProgressedMatrixNine[iRadix][iDasa][iLevel] = 100.0 / 9;
                        GlobalState.ChartData.ProgressedMatrixTen[iRadix][iDasa][iLevel] = 100.0 / 9;
                        GlobalState.ChartData.ProgressedMatrixEleven[iRadix][iDasa][iLevel] = 100.0 / 9;
                        GlobalState.ChartData.ProgressedMatrixTwelve[iRadix][iDasa][iLevel] = 100.0 / 9;
                        GlobalState.ChartData.ProgressedMatrixThirteen[iRadix][iDasa][iLevel] = 100.0 / 9;
                    }
                }
            }

            // For each subgroup, NatalWeights becomes 100/9 ≈ 11.111, each of the ten NatalMatrix
            // cells becomes 100/729 ≈ 0.137, and NatalOffsets becomes 100/81 ≈ 1.235.
            for (int iRadix = 0; iRadix < GlobalState.ChartData.SubGroupNameCount; iRadix++)
            {
                GlobalState.ChartData.NatalWeights[iRadix] = 100.0 / 9;
                for (int iDasa = 0; iDasa < 10; iDasa++)
                {
                    GlobalState.ChartData.NatalMatrix[iRadix][iDasa] = 100.0 / 729;
                }
                GlobalState.ChartData.NatalOffsets[iRadix] = 100.0 / 81;
            }
        }

        /// <summary>
        /// Applies the current theme colours to the six research grids. Each grid gets the entry
        /// background and foreground, the rule-line colour for both grid-line directions, the entry
        /// background for rows, and one shared header style for column and row headers. An
        /// exception stops the remaining assignments and is shown in a message box together with
        /// this method's name.
        /// </summary>
        public void SetResearchControlColor()
        {
            try
            {

                // One style object from LanguageHelpers.ControlStyle is shared by all twelve
                // header-style assignments below.
                Style Dstyle = LanguageHelpers.ControlStyle();

                // Each assignment creates its own SolidColorBrush from the theme colour, so no
                // brush instance is shared between grids or properties.
                asug.Background = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
                asug.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
                asug.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
                asug.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
                asug.RowBackground = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
                asug.ColumnHeaderStyle = Dstyle;
                asug.RowHeaderStyle = Dstyle;

                asui.Background = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
                asui.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
                asui.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
                asui.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
                asui.RowBackground = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
                asui.ColumnHeaderStyle = Dstyle;
                asui.RowHeaderStyle = Dstyle;

                asud.Background = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
                asud.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
                asud.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
                asud.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
                asud.RowBackground = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
                asud.ColumnHeaderStyle = Dstyle;
                asud.RowHeaderStyle = Dstyle;

                asum.Background = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
                asum.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
                asum.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
                asum.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
                asum.RowBackground = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
                asum.ColumnHeaderStyle = Dstyle;
                asum.RowHeaderStyle = Dstyle;

                asun.Background = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
                asun.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
                asun.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
                asun.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
                asun.RowBackground = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
                asun.ColumnHeaderStyle = Dstyle;
                asun.RowHeaderStyle = Dstyle;

                asuk.Background = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
                asuk.Foreground = new SolidColorBrush(GlobalState.ThemeColors.EntryForeground);
                asuk.HorizontalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
                asuk.VerticalGridLinesBrush = new SolidColorBrush(GlobalState.ThemeColors.RuleLineColor);
                asuk.RowBackground = new SolidColorBrush(GlobalState.ThemeColors.EntryBackground);
                asuk.ColumnHeaderStyle = Dstyle;
                asuk.RowHeaderStyle = Dstyle;

            }
            catch (Exception E)
            {
                // A StackFrame built with no arguments describes the current frame, so
                // GetMethod().Name yields the name of the method that caught the exception.
                MessageBox.Show(E.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Loads the resource manager for LanguageCode and picks the main font size from the same
        /// code, before pushing fonts to the bar graph.
        /// </summary>
        private void ApplyLanguage()
        {
            resourceManager = GlobalState.SetLanguageByIndex(LanguageCode);

            // Codes 0 and 11 use size 12 and every other code uses 18. astg is 12 in both
            // branches, so only mainFontSize depends on the language.
            if (LanguageCode == 0 || LanguageCode == 11)
            {
                mainFontSize = 12;
                astg = 12;
            }
            else
            {
                mainFontSize = 18;
                astg = 12;
            }

            // Fonts are reapplied after mainFontSize changes so the bar graph takes the new size.
            ApplyFontSettings();
        }

        private void FormatDateColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            if (e.PropertyType == typeof(DateTime))
            {
                var column = e.Column as DataGridTextColumn;
                if (column != null)
                {
                    // The column whose header text equals astc shows day/month/year with hours,
                    // minutes and seconds, and every other DateTime column shows day/month/year
                    // only. The format is written onto the column's existing binding.
                    column.Binding.StringFormat = e.Column.Header.ToString() == astc ? "dd/MM/yyyy HH:mm:ss" : "dd/MM/yyyy";
                }
            }
        }

        /// <summary>
        /// Row-loading handler that labels each asud row with the text of asto at that row's index,
        /// so asto is expected to hold one entry per row, in the grid's row order.
        /// </summary>
        private void SetRowHeaderFromData(object sender, DataGridRowEventArgs e)
        {

            System.Windows.Controls.DataGridRow varRow;
            int iRow;

            // Any exception here, including one from the asto lookup when the row index is past
            // its end, is reported in a message box instead of reaching the grid.
            try
            {

                varRow = e.Row;
                iRow = e.Row.GetIndex();
                varRow.Header = asto[iRow].ToString();

                asud.UpdateLayout();
            }
            catch (Exception E)
            {
                MessageBox.Show(E.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Builds the rectangle of each cell of the sender grid from the actual row heights and
        /// column widths, starting at the origin and accumulating down the rows and across the
        /// columns. Each rectangle is tested against the mouse position taken relative to this
        /// control.
        /// </summary>
        private void HitTestGridCells(object sender, MouseEventArgs e)
        {
            Grid grid = (Grid)sender;
            var p = Mouse.GetPosition(this);                      // mouse position in local coordinates
            Rect mousePosition = new Rect { X = p.X, Y = p.Y };   // the mouse position relative to your root element

            double totalHeight = 0.0;
            double totalWidth = 0.0;
            foreach (RowDefinition rowDef in grid.RowDefinitions)
            {
                var cellRect = new Rect();
                cellRect.Height = rowDef.ActualHeight;
                cellRect.Y = totalHeight;
                totalHeight += cellRect.Height;

                foreach (ColumnDefinition colDef in grid.ColumnDefinitions)
                {
                    cellRect.Width = colDef.ActualWidth;
                    cellRect.X = totalWidth;
                    totalWidth += cellRect.Width;

                    var isInThisCell = cellRect.IntersectsWith(mousePosition);
                }
                // Resetting totalWidth makes each row's cells start again at X 0. With columns 50
                // and 70 wide, the cells sit at X 0 and X 50 in every row, while Y keeps growing
                // by each row's height.
                totalWidth = 0.0;
            }

        }

        /// <summary>
        /// Loaded handler that applies the theme colours once the control is loaded and reports any
        /// exception in a message box.
        /// </summary>
        private void OnLoadedApplyColors(object sender, RoutedEventArgs e)
        {
            try
            {
                SetResearchControlColor();
            }
            catch (Exception E)
            {
                MessageBox.Show(E.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Pushes LanguageCode, fontFamily and mainFontSize to leoBarGraph1 only; the fonts of the
        /// grids are not changed here.
        /// </summary>
        private void ApplyFontSettings()
        {
            leoBarGraph1.SetLocalLanguage = LanguageCode;
            leoBarGraph1.FontFamily = fontFamily;
            leoBarGraph1.FontSize = mainFontSize;
        }

        #endregion

        #region FillResearchControl
        /// <summary>
        /// Runs five ChartDataBuilder steps over ResearchRecords in this order: ApplyRToQSecondary
        /// before BuildChartStrengths, then TransferQToR, ApplyQToRSecondary and ReverseQToROrder
        /// after it. The builder is a fresh local on each call, so the builder instance is not
        /// reused between calls.
        /// </summary>
        public void FillResearch_NewCode(int DataLength, int MaxSubGroupLen)
        {
            ChartDataBuilder FR_CC = new ChartDataBuilder();
            FR_CC.ApplyRToQSecondary();
            FR_CC.BuildChartStrengths(DataLength, MaxSubGroupLen, GlobalState.ChartData.ResearchRecords);
            FR_CC.TransferQToR();
            FR_CC.ApplyQToRSecondary();
            FR_CC.ReverseQToROrder();
        }
        /// <summary>
        /// Transit variant that starts with the same ApplyRToQSecondary step, runs
        /// BuildPlanetPositions over ResearchRecords, then ApplyQToRSingle and ApplyQToRSecondary.
        /// Unlike FillResearch_NewCode, it has no ReverseQToROrder step.
        /// </summary>
        public void FillResearch_TransitCode(int DataLength, int MaxSubGroupLen)
        {
            ChartDataBuilder FR_CC = new ChartDataBuilder();
            FR_CC.ApplyRToQSecondary();
            FR_CC.BuildPlanetPositions(DataLength, MaxSubGroupLen, GlobalState.ChartData.ResearchRecords);
            FR_CC.ApplyQToRSingle();
            FR_CC.ApplyQToRSecondary();
        }

        //Methode to call to Fill Research_Dasha data
        public void FillResearch_DashaCode(int DataLength, int MaxSubGroupLen)
        {
            // Dasha variant that runs ApplyRToQSingle first, then BuildChartData2 over
            // ResearchRecords, and ends with TransferQToRPartial. It is the only FillResearch
            // method that starts with the Single step.
            ChartDataBuilder FR_CC = new ChartDataBuilder();
            FR_CC.ApplyRToQSingle();
            FR_CC.BuildChartData2(DataLength, MaxSubGroupLen, GlobalState.ChartData.ResearchRecords);
            FR_CC.TransferQToRPartial();
        }

        //Methode to call to Fill Matching data
        public void FillResearch_MatchingCode(int DataLength, int MaxSubGroupLen)
        {
            // The matching variant has no preparation step before the build; BuildMatchTables is
            // followed only by TransferQToRExtended.
            ChartDataBuilder FR_CC = new ChartDataBuilder();
            // Matching reads MatchRecords rather than ResearchRecords.
            FR_CC.BuildMatchTables(DataLength, MaxSubGroupLen, GlobalState.ChartData.MatchRecords);
            FR_CC.TransferQToRExtended();
        }
        #endregion

        #region FillDataTable

        /// <summary>
        /// FillDataTable: The DataTable which has the data is connected to the DataGrid.
        /// This Table is first created with the columns 'SNo', 'Name', 'Sex', 'Age', 'DOB', 'TOB', 'Place' and 'SubGroupNo',
        /// then the selected columns of the research data table are added, and one row is filled for each record of a subgroup.
        /// </summary>
        public void FillDataTable(bool detailedFlag)
        {
            // header_list holds the titles of the ResearchRecords columns that IsNonPdDataColumn
            // selects, and header_listDetailed holds the ids of those that IsDegreeColumn selects.
            // Each list is used twice: first to add grid columns, then to copy every row's values.
            List<string> header_list = new List<string>();
            List<string> header_listDetailed = new List<string>();

            // A new table is built on every call and replaces the grid's source at the end, so
            // columns from an earlier call never remain.
            DataTable tableResearchGrid = new DataTable();

            DataColumnCollection columns = tableResearchGrid.Columns;
            // The eight fixed columns always come first. SubGroupNo is the integer column the
            // finished view is sorted on.
            columns.AddRange(new DataColumn[] { new DataColumn("SNo", typeof(int)),
                                            new DataColumn("Name", typeof(string)),
                                            new DataColumn("Sex", typeof(string)),
                                            new DataColumn("Age", typeof(int)),
                                            new DataColumn("DOB", typeof(string)),
                                            new DataColumn("TOB", typeof(string)),
                                            new DataColumn("Place", typeof(string)),
                                            new DataColumn("SubGroupNo", typeof (int))});

            // Each title must itself be a ResearchRecords column name. The same string is used
            // below both to look up the source column and, after its underscore, to name the grid
            // column.
            header_list = (from DataColumn dc in GlobalState.ChartData.ResearchRecords.Columns
                           where IsNonPdDataColumn(dc)
                           select GetColumnTitle(dc)).ToList();

            //Sorting the Headers
            header_list.Sort();
            // The sort compares whole strings, so a title 10_x lands before 2_y, and the grid
            // columns follow that order.
            for (int j = 0; j < header_list.Count; j++)
            {
                // The grid column is named by the text between the first and second underscores,
                // so a title 3_Income_A gives Income. A title without an underscore makes index 1
                // fail. Two titles with the same middle part give a duplicate column name, which
                // DataColumnCollection rejects.
                tableResearchGrid.Columns.Add(new DataColumn(header_list[j].Split('_')[1], GlobalState.ChartData.ResearchRecords.Columns[header_list[j].ToString()].DataType));
            }

            //If the detailed flag is true then add columns from the DetailedTable
            if (detailedFlag)
            {
                // Detailed columns keep their full id as the grid column name. They are sorted the
                // same way and added after all the research columns.
                header_listDetailed = (from DataColumn dc in GlobalState.ChartData.ResearchRecords.Columns
                                       where IsDegreeColumn(dc)
                                       select GetColumnId(dc)).ToList();
                header_listDetailed.Sort();

                for (int j = 0; j < header_listDetailed.Count; j++)
                {
                    tableResearchGrid.Columns.Add(new DataColumn(header_listDetailed[j].ToString(), GlobalState.ChartData.ResearchRecords.Columns[header_listDetailed[j].ToString()].DataType));
                }
            }

            DataRow drNew;
            // Only records with SubGroupNo above zero become rows. SNo counts those rows from 1 in
            // record order, before the view's sort is applied.
            int RowNr = GlobalState.ChartData.ResearchRecords.Rows.Count;
            int Sno = 1;
            DateTime dateOfBirth, referenceDate;
            DallaRa.DtType dobData = default(DallaRa.DtType);
            DallaRa.DtType referenceData = default(DallaRa.DtType);
            int age = 0;
            for (int iRow = 0; iRow < RowNr; iRow++)
            {
                if (Convert.ToInt32(GlobalState.ChartData.ResearchRecords.Rows[iRow]["SubGroupNo"]) > 0)
                {
                    // SubDirDetail is split on commas and read by position: field 0 is sex, 1 the
                    // birth date, 2 the birth time and 3 to 9 the place parts, so at least ten
                    // fields are needed.
                    string[] subDirDetail = GlobalState.ChartData.ResearchRecords.Rows[iRow]["SubDirDetail"].ToString().Split(',');

                    drNew = tableResearchGrid.NewRow();
                    drNew["SNo"] = Sno++;
                    drNew["Name"] = GlobalState.ChartData.ResearchRecords.Rows[iRow]["SubDirName"].ToString();

                    // The parsed birth date must be a valid calendar date, because the DateTime
                    // constructor throws on zero or out-of-range parts.
                    dobData.StrToDtType(subDirDetail[1]);
                    dateOfBirth = new DateTime(dobData.Year, dobData.Month, dobData.Day);

                    // today is produced in dd/MM/yyyy, the form passed to StrToDtType when no
                    // event column is set.
                    string today = DateTime.Now.ToString("dd/MM/yyyy");
                    // When EventColumnName names a column, each row's own value there is the reference date
                    // for the age; otherwise today's date is used.
                    if (GlobalState.ChartData.EventColumnName != "")
                    {
                        referenceData.StrToDtType(GlobalState.ChartData.ResearchRecords.Rows[iRow][GlobalState.ChartData.EventColumnName].ToString());
                    }
                    else
                    {
                        referenceData.StrToDtType(today);
                    }

                    // If the reference date has a zero year, month or day, the birth date is used
                    // in its place, so the age for that record comes out as 0.
                    if (referenceData.Year == 0 || referenceData.Month == 0 || referenceData.Day == 0)
                    {
                        referenceDate = new DateTime(dobData.Year, dobData.Month, dobData.Day);
                        referenceData.Year = referenceDate.Year;
                        referenceData.Month = referenceDate.Month;
                        referenceData.Day = referenceDate.Day;
                    }
                    else
                    {
                        referenceDate = new DateTime(referenceData.Year, referenceData.Month, referenceData.Day);
                    }

                    TimeSpan lifeSpan = referenceDate.Subtract(dateOfBirth);
                    // Age is the whole days divided by 365 and floored: 3652 days gives 10.005, so
                    // 10. A reference date before the birth date gives a negative span; 10 days
                    // back gives -0.027, floored to -1.
                    age = (int)Math.Floor(lifeSpan.Days / 365.0);

                    // DOB is shown year first and zero-padded as yyyy/MM/dd, whereas today is
                    // built day first.
                    drNew["DOB"] = string.Format("{0:D4}/{1:D2}/{2:D2}", dobData.Year, dobData.Month, dobData.Day);
                    drNew["TOB"] = subDirDetail[2];
                    drNew["Age"] = age;
                    // A sex field of 0 shows Male and any other byte value shows Female. A value
                    // that is not a number from 0 to 255 makes Convert.ToByte throw.
                    drNew["Sex"] = Convert.ToByte(subDirDetail[0]) == 0 ? "Male" : "Female";
                    // Fields 3 to 9 are joined back with commas, so Place shows those seven parts
                    // as stored.
                    drNew["Place"] = subDirDetail[3] + "," + subDirDetail[4] + "," + subDirDetail[5] + "," + subDirDetail[6] + "," + subDirDetail[7] + "," + subDirDetail[8] + "," + subDirDetail[9];
                    drNew["SubGroupNo"] = Convert.ToInt32(GlobalState.ChartData.ResearchRecords.Rows[iRow]["SubGroupNo"]);

                    // Each research value is looked up by its full title and stored under the
                    // shortened name, matching how the columns were added above.
                    for (int m = 0; m < header_list.Count; m++)
                    {
                        drNew[header_list[m].Split('_')[1]] = GlobalState.ChartData.ResearchRecords.Rows[iRow][header_list[m].ToString()].ToString();
                    }

                    if (detailedFlag)
                    {
                        for (int m = 0; m < header_listDetailed.Count; m++)
                        {
                            drNew[header_listDetailed[m].ToString()] = GlobalState.ChartData.ResearchRecords.Rows[iRow][header_listDetailed[m].ToString()].ToString();
                        }
                    }

                    tableResearchGrid.Rows.Add(drNew);
                }
            }

            asug.Height = Gridheight;

            // The view, not the table, is sorted by SubGroupNo ascending. Rows therefore appear
            // grouped by subgroup while SNo keeps its record-order numbers, and FillDataTableOnSNo
            // renumbers them in display order.
            tableResearchGrid.DefaultView.Sort = "SubGroupNo ASC";
            // Clearing ItemsSource first drops the previous view before the new one is attached.
            asug.ItemsSource = null;
            asug.ItemsSource = tableResearchGrid.DefaultView;
        }

        /// <summary>
        /// Rebuilds the grid's source so that SNo runs from 1 in the order the current view shows.
        /// Every column of the bound table and every row, in the view's sort order, is copied into
        /// a new table, and only SNo is replaced. For example, under a SubGroupNo sort where SNo 1
        /// is in subgroup 2 and SNo 2 is in subgroup 1, the subgroup 1 row becomes SNo 1.
        /// </summary>
        public void FillDataTableOnSNo(bool detailedFlag)
        {
            DataTable tableSorted = new DataTable();
            // asug.ItemsSource must already be a DataView, as FillDataTable leaves it; otherwise
            // the cast throws.
            DataView dataViewOriginal = (DataView)asug.ItemsSource;
            for (int j = 0; j < dataViewOriginal.Table.Columns.Count; j++)
            {
                tableSorted.Columns.Add(new DataColumn(dataViewOriginal.Table.Columns[j].ColumnName, dataViewOriginal.Table.Columns[j].DataType));
            }
            int Sno = 1;
            DataRow drr;
            // Select with an empty filter returns every row of the table, ordered by the view's
            // Sort string.
            DataRow[] NewD = dataViewOriginal.Table.Select("", dataViewOriginal.Sort);
            for (int j = 0; j < NewD.Length; j++)
            {
                drr = tableSorted.NewRow();
                for (int k = 0; k < dataViewOriginal.Table.Columns.Count; k++)
                {
                    // The SNo column is matched case-insensitively and refilled with a running
                    // count; every other column is copied by name unchanged.
                    if (dataViewOriginal.Table.Columns[k].ColumnName.ToLower() == "sno")
                    {
                        drr["SNo"] = Sno++;
                    }
                    else
                    {
                        drr[dataViewOriginal.Table.Columns[k].ColumnName] = NewD[j][dataViewOriginal.Table.Columns[k].ColumnName];
                    }
                }
                tableSorted.Rows.Add(drr);
            }
            asug.Height = Gridheight;
            // The new table's view carries no sort, so rows show in the renumbered insertion
            // order.
            asug.ItemsSource = null;
            asug.ItemsSource = tableSorted.DefaultView;
        }
        #endregion


    }
}

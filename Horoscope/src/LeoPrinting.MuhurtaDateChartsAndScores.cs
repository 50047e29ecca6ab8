/*
 * Builds printed muhurta pages as WPF element trees added to Page: a grid of date charts with a
 * score summary, a single chart for the selected date, and a page holding one bar chart for that
 * date. Each page builder loads dates with CallFillDates and times with CallFillTime into the
 * shared fields dateTable, timeTable, timeBuffer and timeIndexes. For charts it then picks the
 * best-scoring time and fetches kundliBuffer. The helpers BuildChartCell, BuildBarChartBlock and
 * BuildBarChartWithLabel each put their result in the shared MainGrid field, so a caller must
 * place MainGrid before the next helper call replaces it. The bar-chart helpers read dateTable and
 * timeTable, so those must be loaded first.
 */
using System;
using System.Text;
using System.Data.SQLite;
using Horoscope;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Xps;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Annotations.Storage;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Data;
using System.Security;
using System.Printing;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays the dates out five to a row, each as a chart at that date's best-scoring time, plus
        /// one bar-chart summary three columns wide, then wraps the grid in a Viewbox with scaled
        /// margins and adds it to Page.
        /// </summary>
        private void BuildDateGrid(double left, double right, double top, double bottom, double width, double height)
        {
            double leftOffset = left;
            double bottomOffset = bottom;
            // Returns before touching BaseOffset, the scale values or any shared field, so a
            // disabled control leaves Page and the loaded tables as they were.
            if (IsDisabled)
                return;

            BaseOffset = 0;
            // Runs before the scaled margins, WidthScale, HeightScale and ScaleX are read below;
            // they are taken for this block's own width and height.
            ComputeScale(width, height);

            double marginLeft = ScaleHorizontal(leftOffset);
            double marginTop = ScaleVertical(top);

            double scaleX = ScaleX;
            double scaleY = ScaleY;

            Grid dateGrid = new Grid();
            dateGrid.Width = width * WidthScale;
            dateGrid.Height = height * HeightScale;

            // Five equal columns of 92 scaled units. Each date cell is built 92 wide and the
            // summary 276 wide, which is exactly three of these columns.
            ColumnDefinition column1 = new ColumnDefinition();
            column1.Width = new GridLength(92 * ScaleX);
            dateGrid.ColumnDefinitions.Add(column1);
            ColumnDefinition column2 = new ColumnDefinition();
            column2.Width = new GridLength(92 * ScaleX);
            dateGrid.ColumnDefinitions.Add(column2);
            ColumnDefinition column3 = new ColumnDefinition();
            column3.Width = new GridLength(92 * ScaleX);
            dateGrid.ColumnDefinitions.Add(column3);
            ColumnDefinition column4 = new ColumnDefinition();
            column4.Width = new GridLength(92 * ScaleX);
            dateGrid.ColumnDefinitions.Add(column4);
            ColumnDefinition column5 = new ColumnDefinition();
            column5.Width = new GridLength(92 * ScaleX);
            dateGrid.ColumnDefinitions.Add(column5);

            // Starts at -1 so that adding the first row brings it to 0, the index of the row just
            // added.
            int rowIndex = -1;
            RowDefinition firstRow = new RowDefinition();
            dateGrid.RowDefinitions.Add(firstRow);
            rowIndex++;

            StackPanel labelPanel = new StackPanel();
            labelPanel.Orientation = System.Windows.Controls.Orientation.Vertical;
            labelPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            Grid outerGrid = new Grid();
            RowDefinition outerRow = new RowDefinition();
            outerGrid.RowDefinitions.Add(outerRow);
            ColumnDefinition outerColumn = new ColumnDefinition();
            outerGrid.ColumnDefinitions.Add(outerColumn);

            Viewbox viewbox = new Viewbox();
            outerGrid.Margin = new Thickness(marginLeft, marginTop, right, bottomOffset);
            outerGrid.Width = width * WidthScale;
            outerGrid.Height = height * HeightScale;
            outerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            // ActiveSet is set to activeSet for the fill and build calls below and is cleared to
            // null again at the end of the method.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = activeSet;

            // Stored in the field because BuildBarChartBlock reads dateTable when it builds the
            // summary.
            dateTable = muhurtaProcess.CallFillDates(dateMode);
            
            bool summaryAdded = false;
            string dateText = "";
            int bestScore = 0;
            int column = 0;
            // Counted once and used both to decide the summary placement and to stop a row being
            // added after the last date.
            int dateCount = dateTable.Rows.Count;

            for (int i = 0; i < dateTable.Rows.Count; i++)
            {
                // The first column of each date row becomes the chart's title text.
                dateText = dateTable.Rows[i][0].ToString();
                ColIndex = i;
                bestTimeIndex = 0;
                // Refills timeTable, timeBuffer and timeIndexes for this date. After the loop they
                // still hold the values of the date processed last, which the summary then reads.
                timeTable = muhurtaProcess.CallFillTime(ColIndex, out timeBuffer, out timeIndexes);

                bestScore = 0;
                // Picks the row with the highest score in column 2. The strict comparison keeps
                // the first of equal maxima, so scores 3, 7, 7 give index 1. If no score is above
                // 0, bestTimeIndex stays 0.
                for (int j = 0; j < timeTable.Rows.Count; j++)
                {
                    if (bestScore < Convert.ToInt32(timeTable.Rows[j][2]))
                    {
                        bestScore = Convert.ToInt32(timeTable.Rows[j][2]);
                        bestTimeIndex = j;
                    }
                }

                // Gets kundliBuffer for the chosen best time. It becomes the planet data drawn in
                // this date's chart.
                muhurtaProcess.ShowTimesKundli(ColIndex, bestTimeIndex, out kundliBuffer, out CurrentIndex);

                // A fixed 92 by 100 cell with chart type 1 and variant 1. The result is left in
                // MainGrid and is placed below before anything rebuilds MainGrid.
                BuildChartCell(1, 1, dateText, kundliBuffer, 0, 0, 0, 0, 92, 100, Fonts.TextFamily25);

                // With more than ten dates, dates 0 to 4 fill row 0 and dates 5 to 9 fill row 1.
                // At i == 9 the column reaches 5, so a new row is added and rowIndex is 2 when i
                // == 10. This test then holds for every later date.
                if (dateCount > 10 && rowIndex > 1)
                {
                    // The eleventh date goes in column 0 and the summary in columns 1 to 3,
                    // leaving column 4. The twelfth date then fills column 4 and the row wraps.
                    if (i == 10)
                    {
                        Grid.SetRow(MainGrid, rowIndex);
                        Grid.SetColumn(MainGrid, column);
                        dateGrid.Children.Add(MainGrid);
                        column++;

                        // Overwrites MainGrid, which is why the date cell was added to dateGrid
                        // first. The summary reads timeTable as loaded for the eleventh date.
                        BuildBarChartBlock(0, 0, 0, 0, 276, 100);
                        Grid.SetRow(MainGrid, rowIndex);
                        Grid.SetColumn(MainGrid, column);
                        Grid.SetColumnSpan(MainGrid, 3);
                        dateGrid.Children.Add(MainGrid);
                        summaryAdded = true;
                        column = column + 3;
                    }
                    else
                    {
                        // For dates past ten other than the eleventh, each date takes the current
                        // column and column advances by 1.
                        Grid.SetRow(MainGrid, rowIndex);
                        Grid.SetColumn(MainGrid, column);
                        dateGrid.Children.Add(MainGrid);
                        column++;
                    }
                }
                else
                {
                    // With ten or fewer dates, or on rows 0 and 1, every date takes the next
                    // column.
                    Grid.SetRow(MainGrid, rowIndex);
                    Grid.SetColumn(MainGrid, column);
                    dateGrid.Children.Add(MainGrid);
                    column++;
                }
                // Wraps after five columns, but not after the last date, so no empty row is left.
                // For example, with exactly five dates, i == 4 sets column to 5 but equals
                // dateCount - 1, so no row is added.
                if (column > 4 && i < dateCount - 1)
                {
                    RowDefinition newRow = new RowDefinition();
                    dateGrid.RowDefinitions.Add(newRow);
                    rowIndex++;
                    column = 0;
                }
            }
            // With ten or fewer dates the summary gets a row of its own, centred in columns 1 to
            // 3, and uses timeTable of the last date. With no dates, row 0 stays empty and the
            // summary sits in row 1.
            if (!summaryAdded)
            {
                RowDefinition lastRow = new RowDefinition();
                dateGrid.RowDefinitions.Add(lastRow);
                rowIndex++;
                column = 1;
                BuildBarChartBlock(0, 0, 0, 0, 276, 100);
                Grid.SetRow(MainGrid, rowIndex);
                Grid.SetColumn(MainGrid, column);
                Grid.SetColumnSpan(MainGrid, 3);
                dateGrid.Children.Add(MainGrid);
                summaryAdded = true;
            }
            // The Viewbox scales the whole date grid uniformly into outerGrid, whose margin
            // carries the scaled left and top offsets.
            viewbox.Child = dateGrid;
            outerGrid.Children.Add(viewbox);
            Page.Children.Add(outerGrid);
            GlobalFunction.ActiveSet = null;
        }
        /// <summary>
        /// Draws one chart, for the date at index SelectedDateIndex, at that date's best-scoring time. The title
        /// is segment 5 of the PrnMuhurtaHeader template.
        /// </summary>
        private void BuildHeaderSection(byte chartType, byte variant, double left, double right, double top, double bottom, double width, double height)
        {
            // The right and bottom offsets go into the margin unscaled; only left and top pass
            // through ScaleHorizontal and ScaleVertical.
            double leftOffset = left;
            double rightOffset = right;
            double bottomOffset = bottom;
            if (IsDisabled)
                return;

            BaseOffset = 0;
            ComputeScale(width, height);

            double marginLeft = ScaleHorizontal(leftOffset);
            double marginTop = ScaleVertical(top);

            double scaleX = ScaleX;
            double scaleY = ScaleY;

            Grid cellGrid = new Grid();
            cellGrid.Width = width * WidthScale;
            cellGrid.Height = height * HeightScale;
            ColumnDefinition cellColumn = new ColumnDefinition();
            cellGrid.ColumnDefinitions.Add(cellColumn);
            RowDefinition cellRow = new RowDefinition();
            cellGrid.RowDefinitions.Add(cellRow);

            Grid outerGrid = new Grid();
            RowDefinition outerRow = new RowDefinition();
            outerGrid.RowDefinitions.Add(outerRow);
            ColumnDefinition outerColumn = new ColumnDefinition();
            outerGrid.ColumnDefinitions.Add(outerColumn);

            Viewbox viewbox = new Viewbox();
            outerGrid.Margin = new Thickness(marginLeft, marginTop, rightOffset, bottomOffset);
            outerGrid.Width = width * WidthScale;
            outerGrid.Height = height * HeightScale;
            outerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = activeSet;

            // Refreshes the dateTable field before the selected date's times are loaded.
            dateTable = muhurtaProcess.CallFillDates(dateMode);

            string headerText = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaHeader"), ref LanguageResources)[5];
            int bestScore = 0;

            // SelectedDateIndex is used directly as the date index. It is not checked against the
            // number of rows in dateTable.
            ColIndex = SelectedDateIndex;
            bestTimeIndex = 0;
            timeTable = muhurtaProcess.CallFillTime(ColIndex, out timeBuffer, out timeIndexes);

            bestScore = 0;
            // Same selection as in BuildDateGrid: the first row with the highest score in column 2
            // wins, and index 0 is used when no score is above 0.
            for (int i = 0; i < timeTable.Rows.Count; i++)
            {
                if (bestScore < Convert.ToInt32(timeTable.Rows[i][2]))
                {
                    bestScore = Convert.ToInt32(timeTable.Rows[i][2]);
                    bestTimeIndex = i;
                }
            }

            muhurtaProcess.ShowTimesKundli(ColIndex, bestTimeIndex, out kundliBuffer, out CurrentIndex);

            // Unlike the grid cells, the caller's chartType and variant and this block's full
            // width and height are passed. The title uses TextFamily11.
            BuildChartCell(chartType, variant, headerText, kundliBuffer, 0, 0, 0, 0, width, height, Fonts.TextFamily11);

            Grid.SetRow(MainGrid, 0);
            Grid.SetColumn(MainGrid, 0);
            // MainGrid, just built by BuildChartCell, is the only child of the single-cell grid.
            cellGrid.Children.Add(MainGrid);

            viewbox.Child = cellGrid;
            outerGrid.Children.Add(viewbox);
            Page.Children.Add(outerGrid);
            GlobalFunction.ActiveSet = null;
        }
        /// <summary>
        /// Builds a two-row grid, with a bold title above a LeoChart, and stores it in MainGrid,
        /// replacing whatever MainGrid held. It does not check IsDisabled, and it changes
        /// SmallFontSize2 and BaseOffset for later reads.
        /// </summary>
        private void BuildChartCell(byte chartType, byte variant, string title, byte[] planetSigns, double left, double right, double top, double bottom, double width, double height, FontFamily fontFamily)
        {
            double leftOffset = left;
            BaseOffset = 0;
            ComputeScale(width, height);
            double marginLeft = ScaleHorizontal(leftOffset);
            double marginTop = ScaleVertical(top);

            double scale = ScaleX;
            // Takes the larger of ScaleX and ScaleY and snaps it. Below 0.5 gives 0.8, between 0.5
            // and 1.3 gives 1.2, between 1.3 and 1.6 gives 1.6, and above 2.8 gives 2.8. Exactly
            // 0.5, exactly 1.3 and values from 1.6 to 2.8 are kept. For example, ScaleX 0.9 and
            // ScaleY 1.45 give 1.6.
            if (ScaleY > ScaleX)
                scale = ScaleY;
            if (scale < 0.5)
                scale = 0.8;
            else
                if (scale > 0.5 && scale < 1.3)
                scale = 1.2;
            else if (scale > 1.3 && scale < 1.6)
                scale = 1.6;
            else if (scale > 2.8)
                scale = 2.8;



            // Truncated to an integer, so with BaseSize 10 and a scale of 1.2 the font size is 12.
            SmallFontSize2 = (int)(BaseSize * scale);

            string titleText = title;

            Grid cellGrid = new Grid();
            RowDefinition titleRow = new RowDefinition();
            // The title row is two units taller than the font. The chart's design height below
            // subtracts the same amount, so the two rows share the cell height.
            titleRow.Height = new GridLength(SmallFontSize2 + 2);
            cellGrid.RowDefinitions.Add(titleRow);
            RowDefinition chartRow = new RowDefinition();
            cellGrid.RowDefinitions.Add(chartRow);
            ColumnDefinition cellColumn = new ColumnDefinition();
            cellGrid.ColumnDefinitions.Add(cellColumn);

            StackPanel panel;
            TextBlock titleBlock;

            // A new grid each call. A caller that still needs the previous MainGrid must have
            // placed it already.
            MainGrid = new Grid();

            RowDefinition mainRow = new RowDefinition();
            MainGrid.RowDefinitions.Add(mainRow);
            ColumnDefinition mainColumn = new ColumnDefinition();
            MainGrid.ColumnDefinitions.Add(mainColumn);

            Viewbox spareBox = new Viewbox();
            MainGrid.Width = width * WidthScale;
            MainGrid.Height = height * HeightScale;
            MainGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            Grid.SetRow(cellGrid, 0);
            Grid.SetColumn(cellGrid, 0);

            Viewbox viewbox = new Viewbox();
            panel = new StackPanel();
            titleBlock = new TextBlock();
            titleBlock.FontSize = SmallFontSize2;

            titleBlock.FontFamily = fontFamily;
            titleBlock.FontWeight = System.Windows.FontWeights.Bold;
            titleBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            titleBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            titleBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            titleBlock.Margin = new Thickness(0, 0, 0, 2);
            titleBlock.Text = titleText;
            panel.Children.Add(titleBlock);
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.Child = panel;
            cellGrid.Children.Add(viewbox);

            panel = new StackPanel();
            viewbox = new Viewbox();

            Grid.SetRow(viewbox, 1);
            Grid.SetColumn(viewbox, 0);
            // The chart's Viewbox uses Fill, so the chart is stretched to the row without keeping
            // its aspect ratio, while the title's Viewbox keeps it with Uniform.
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;

            LeoChart chart = new LeoChart();

            chart.SetDesignWidth(width * WidthScale);
            // Height minus the title row, then scaled. For example, height 100 with SmallFontSize2
            // 12 gives 86 * HeightScale.
            chart.SetDesignHeight((height - (SmallFontSize2 + 2)) * HeightScale);
            chart.SetLayoutHeight(height * HeightScale);
            chart.SetOriginX(0);
            chart.SetOriginY(0);
            chart.UseAltTheme = true;

            // Apart from planetSigns and chartType, every setting here comes from instance fields,
            // so all cells built in one pass share the same scheme, layout and transit flag.
            chart.SetColorScheme(ColorSchemeName);
            chart.SetChartTitle(FontSchemeName);
            chart.SetPackageType(9);
            chart.SetChartIndex(Padding);
            chart.SetLanguage(ChartType);
            chart.SetChartLayout(SelectedTheme);
            chart.SetTransitFlag(TransitFlag);
            chart.SetPlanetSigns(planetSigns);
            chart.SetChartType(chartType);

            panel.Children.Add(chart);
            viewbox.Child = panel;
            cellGrid.Children.Add(viewbox);

            MainGrid.Children.Add(cellGrid);
        }
        /// <summary>
        /// Builds a titled bar chart of the muhurta scores and leaves it in MainGrid for the caller
        /// to place. It reads the dateTable, timeTable and timeIndexes fields, so these must be
        /// loaded before the call.
        /// </summary>
        private void BuildBarChartBlock(double left, double right, double top, double bottom, double width, double height)
        {
            double leftOffset = left;

            if (IsDisabled)
                return;

            BaseOffset = 0;
            ComputeScale(width, height);

            double marginLeft = ScaleHorizontal(leftOffset);
            double marginTop = ScaleVertical(top);

            // The font is scaled by the larger of the width and height factors. For example, with
            // TitleBaseSize 8, Padding 2 and a scale of 1.5, the font size is 15.
            double scale = WidthScale;
            if (HeightScale > WidthScale)
                scale = HeightScale;

            SmallFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            // The title is segment 4 of the expanded PrnMuhurtaHeader template, while the
            // single-chart title in BuildHeaderSection uses segment 5.
            string headerText = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaHeader"), ref LanguageResources)[4];

            Grid blockGrid = new Grid();
            RowDefinition titleRow = new RowDefinition();
            // The title row is two units taller than the font; the graph takes the remaining row.
            titleRow.Height = new GridLength(SmallFontSize2 + 2);
            blockGrid.RowDefinitions.Add(titleRow);
            RowDefinition graphRow = new RowDefinition();
            blockGrid.RowDefinitions.Add(graphRow);
            ColumnDefinition blockColumn = new ColumnDefinition();
            blockGrid.ColumnDefinitions.Add(blockColumn);

            StackPanel panel;
            TextBlock titleBlock;

            MainGrid = new Grid();

            RowDefinition mainRow = new RowDefinition();
            MainGrid.RowDefinitions.Add(mainRow);
            ColumnDefinition mainColumn = new ColumnDefinition();
            MainGrid.ColumnDefinitions.Add(mainColumn);

            MainGrid.Width = width * WidthScale;
            MainGrid.Height = height * HeightScale;
            MainGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            Grid.SetRow(blockGrid, 0);
            Grid.SetColumn(blockGrid, 0);

            Viewbox viewbox = new Viewbox();
            panel = new StackPanel();
            titleBlock = new TextBlock();
            titleBlock.FontSize = SmallFontSize2;

            titleBlock.FontFamily = Fonts.TextFamily10;
            titleBlock.FontWeight = System.Windows.FontWeights.Bold;
            titleBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            titleBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            titleBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            titleBlock.Text = headerText;
            panel.Children.Add(titleBlock);
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.Child = panel;
            blockGrid.Children.Add(viewbox);

            panel = new StackPanel();
            viewbox = new Viewbox();

            Grid.SetRow(viewbox, 1);
            Grid.SetColumn(viewbox, 0);
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            // Set up as graph category 2, chart type 6 and display mode 1. Its bar data is built
            // from the tables passed next.
            LeoBarPrintGraph graph = new LeoBarPrintGraph();

            graph.SetPackageType(9);
            graph.SetSchemaName(FontSchemeName);
            graph.SetCultureId(ChartType);
            graph.SetChartCultureId(1);

            graph.SetGraphCategory(2);
            graph.SetChartType(6);

            graph.SetDisplayMode(1);

            // Whatever the fields hold at this moment is drawn. In BuildDateGrid that is the full
            // date list together with the times of the date processed last.
            graph.SetPrimaryTable(dateTable);
            graph.SetSecondaryTable(timeTable);
            graph.selectedIndices = timeIndexes;
            // The graph gets the scaled size of this block, the font size computed above and the
            // raw scale factors.
            graph.SetBarDataFromTable(width * WidthScale, height * HeightScale, SmallFontSize2, ScaleX, ScaleY);

            panel.Children.Add(graph);
            viewbox.Child = panel;
            blockGrid.Children.Add(viewbox);

            MainGrid.Children.Add(blockGrid);
        }
        /// <summary>
        /// Builds the same two-row block as BuildBarChartBlock, using the same title segment. The
        /// differences are the title font TextFamily11, graph chart type 7, the muhurtaProcess
        /// handed to the graph, and bar data built by SetBarDataFromSecondaryTable. It reads the
        /// same shared fields, so those must be loaded before the call.
        /// </summary>
        private void BuildBarChartWithLabel(double left, double right, double top, double bottom, double width, double height)
        {
            double leftOffset = left;

            if (IsDisabled)
                return;

            BaseOffset = 0;
            ComputeScale(width, height);

            double marginLeft = ScaleHorizontal(leftOffset);
            double marginTop = ScaleVertical(top);

            double scale = WidthScale;
            if (HeightScale > WidthScale)
                scale = HeightScale;

            // The same font sizing as in BuildBarChartBlock, so both bar-chart titles scale alike
            // for the same block size.
            SmallFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            string headerText = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaHeader"), ref LanguageResources)[4];

            Grid blockGrid = new Grid();
            RowDefinition titleRow = new RowDefinition();
            titleRow.Height = new GridLength(SmallFontSize2 + 2);
            blockGrid.RowDefinitions.Add(titleRow);
            RowDefinition graphRow = new RowDefinition();
            blockGrid.RowDefinitions.Add(graphRow);
            ColumnDefinition blockColumn = new ColumnDefinition();
            blockGrid.ColumnDefinitions.Add(blockColumn);

            StackPanel panel;
            TextBlock titleBlock;

            MainGrid = new Grid();

            RowDefinition mainRow = new RowDefinition();
            MainGrid.RowDefinitions.Add(mainRow);
            ColumnDefinition mainColumn = new ColumnDefinition();
            MainGrid.ColumnDefinitions.Add(mainColumn);

            Viewbox spareBox = new Viewbox();
            MainGrid.Width = width * WidthScale;
            MainGrid.Height = height * HeightScale;
            MainGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            Grid.SetRow(blockGrid, 0);
            Grid.SetColumn(blockGrid, 0);

            Viewbox viewbox = new Viewbox();
            panel = new StackPanel();
            titleBlock = new TextBlock();
            titleBlock.FontSize = SmallFontSize2;

            titleBlock.FontFamily = Fonts.TextFamily11;
            titleBlock.FontWeight = System.Windows.FontWeights.Bold;
            titleBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            titleBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            titleBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            titleBlock.Text = headerText;
            panel.Children.Add(titleBlock);
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.Child = panel;
            blockGrid.Children.Add(viewbox);

            panel = new StackPanel();
            viewbox = new Viewbox();

            Grid.SetRow(viewbox, 1);
            Grid.SetColumn(viewbox, 0);
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            LeoBarPrintGraph graph = new LeoBarPrintGraph();

            graph.SetPackageType(9);
            graph.SetSchemaName(FontSchemeName);
            graph.SetCultureId(ChartType);
            graph.SetChartCultureId(1);

            graph.SetGraphCategory(2);
            graph.SetChartType(7);

            graph.SetDisplayMode(1);

            // Only this builder hands muhurtaProcess to the graph.
            graph.SetMuhurtaProcess(muhurtaProcess);
            graph.SetPrimaryTable(dateTable);
            graph.SetSecondaryTable(timeTable);
            graph.selectedIndices = timeIndexes;
            // Bars are built through the secondary-table path, with the same scaled size, font
            // size and scale factors as BuildBarChartBlock uses.
            graph.SetBarDataFromSecondaryTable(width * WidthScale, height * HeightScale, SmallFontSize2, ScaleX, ScaleY);

            panel.Children.Add(graph);
            viewbox.Child = panel;
            blockGrid.Children.Add(viewbox);

            // The result is left in MainGrid, and BuildSummaryPage places it right after this
            // call.
            MainGrid.Children.Add(blockGrid);
        }

        /// <summary>
        /// Builds a page holding one labelled bar chart of the time scores for the date at index
        /// SelectedDateIndex.
        /// </summary>
        private void BuildSummaryPage(double left, double right, double top, double bottom, double width, double height)
        {
            double leftOffset = left;
            double rightOffset = right;
            double bottomOffset = bottom;
            // Returns before the scale values or any shared field change, just as the other page
            // builders do.
            if (IsDisabled)
                return;

            BaseOffset = 0;
            ComputeScale(width, height);

            double marginLeft = ScaleHorizontal(leftOffset);
            double marginTop = ScaleVertical(top);

            double scaleX = ScaleX;
            double scaleY = ScaleY;

            Grid pageGrid = new Grid();
            pageGrid.Width = width * WidthScale;
            pageGrid.Height = height * HeightScale;
            pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
            pageGrid.RowDefinitions.Add(new RowDefinition());

            Grid outerGrid = new Grid();
            RowDefinition outerRow = new RowDefinition();
            outerGrid.RowDefinitions.Add(outerRow);
            ColumnDefinition outerColumn = new ColumnDefinition();
            outerGrid.ColumnDefinitions.Add(outerColumn);

            Viewbox viewbox = new Viewbox();
            outerGrid.Margin = new Thickness(marginLeft, marginTop, rightOffset, bottomOffset);
            outerGrid.Width = width * WidthScale;
            outerGrid.Height = height * HeightScale;
            outerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = activeSet;

            // Reloaded into the field because BuildBarChartWithLabel passes dateTable to the graph
            // as its primary table.
            dateTable = muhurtaProcess.CallFillDates(dateMode);

            // Unlike BuildHeaderSection, no best time is searched and ShowTimesKundli is not
            // called. bestTimeIndex is only reset to 0.
            ColIndex = SelectedDateIndex;
            bestTimeIndex = 0;
            // timeTable must be loaded for SelectedDateIndex before BuildBarChartWithLabel runs, because that
            // method reads the shared field.
            timeTable = muhurtaProcess.CallFillTime(ColIndex, out timeBuffer, out timeIndexes);

            // Built at the page's full width and height, so MainGrid exactly fills the single-cell
            // pageGrid.
            BuildBarChartWithLabel(0, 0, 0, 0, width, height);

            Grid.SetRow(MainGrid, 0);
            Grid.SetColumn(MainGrid, 0);
            pageGrid.Children.Add(MainGrid);

            viewbox.Child = pageGrid;
            outerGrid.Children.Add(viewbox);
            Page.Children.Add(outerGrid);

            // Clears ActiveSet again, as BuildDateGrid and BuildHeaderSection do at their ends.
            GlobalFunction.ActiveSet = null;
        }
    }
}

/*
 * Builds two tables and two bar graphs in the shared ChartGrid, all fed from the jagged EventTimes
 * array that the caller must fill before any of them runs. Each method wipes ChartGrid's children,
 * rows and columns before building its own layout, so whichever ran last owns the grid. The
 * strength table reads rows 0 to 10 of EventTimes and the second table reads rows 0 and 1. Each
 * row needs at least seven entries, one per planet, taken from planetNames[1..7]. GraphIndex, set
 * through SetGraphIndex, picks which single row the strength graph plots and which Y range it
 * uses.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Lays out an 8-column by 12-row table: row labels in column 0, one planet per column 1 to
        /// 7, a header row 0, and eleven value rows taken from EventTimes[0..10]. Any exception,
        /// such as TableLabels or an EventTimes row being shorter than the loops expect, is caught
        /// and shown in a message box with the method tag appended, and the grid is left as far as
        /// it got.
        /// </summary>
        void DisplayShadbala()
        {
            try
            {
                // Clearing children, rows and columns first matters because the graph methods and
                // the other table reuse this same grid with different shapes. Leftover definitions
                // would shift every cell index used below.
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();

                Viewbox box1 = new Viewbox();
                box1.Stretch = Stretch.Uniform;

                // Column 0 holds the row labels and columns 1 to 7 hold one planet each. The
                // planet loops below address these columns as i = 1..7.
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());     // SHADBAL
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());     // 7 PLANET
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());     // 7 PLANET
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());     // 7 PLANET
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());     // 7 PLANET
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());     // 7 PLANET
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());     // 7 PLANET
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());     // 7 PLANET

                int k = 0;
                // There are 12 rows: header row 0 plus the eleven value rows 1 to 11 that match
                // the eleven labels.
                for (int i = 0; i < 12; i++)
                    ChartGrid.RowDefinitions.Add(new RowDefinition());
                
                // The label list must yield at least 11 entries, since the loop reads
                // TableLabels[0..10]. Fewer entries throw and end the method in the catch.
                TableLabels = GlobalState.ExpandTemplateSegments(resources.GetString("lShadbala"), ref resources);
                for (int i = 0; i < 11; i++)
                {
                    TextBlock tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03); tx.FontSize = fontSettings.TextSize22; tx.FontFamily = fontSettings.TextFamily22;
                    // The pre-increment places label i in row i + 1, so label 0 lands in row 1 and
                    // row 0 of column 0 stays empty above the labels.
                    Grid.SetRow(tx, ++k); Grid.SetColumn(tx, 0);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tx.Text = TableLabels[i];
                    ChartGrid.Children.Add(tx);
                }

                // k is reset to 0 so the planet names all go in header row 0.
                k = 0;
                for (int i = 1; i <= 7; i++)
                {
                    TextBlock tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); tx.FontSize = fontSettings.TextSize21; tx.FontFamily = fontSettings.TextFamily21;
                    Grid.SetRow(tx, k); Grid.SetColumn(tx, i);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // planetNames is read from index 1, so it must hold at least eight entries.
                    // Entry 0 is never shown here.
                    tx.Text = planetNames[i];
                    ChartGrid.Children.Add(tx);
                }

                // Values get the full TextSize23 only when SignIndex is 0 or 11. Every other
                // SignIndex shrinks them by 3 points and truncates to int, e.g. 20.5 becomes 17.
                // The same rule is repeated in DisplayIshtaphal.
                if (SignIndex == 0 || SignIndex == 11) TextFontSize = (int)(fontSettings.TextSize23);
                else TextFontSize = (int)(fontSettings.TextSize23 - 3.0);

                // For each planet column i, the eleven blocks write EventTimes[0..10][i - 1] into
                // rows 1 to 11. Column i reads array index i - 1, so the planet in column 1 uses
                // element 0 of every row.
                for (int i = 1; i <= 7; i++)
                {
                    // k restarts at 1 for every planet so each column fills rows 1 to 11. After
                    // the last pass k is left at 11, which the separator calls rely on.
                    k = 1;
                    TextBlock tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); tx.FontSize = TextFontSize; tx.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tx, k); Grid.SetColumn(tx, i);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // F0 rounds to a whole number, e.g. 123.6 shows as 124. Only rows 7 and 9
                    // below use F1 and keep one decimal.
                    tx.Text = string.Format("{0:F0}", EventTimes[0][i - 1]);
                    ChartGrid.Children.Add(tx);

                    k = k + 1;
                    tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); tx.FontSize = TextFontSize; tx.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tx, k); Grid.SetColumn(tx, i);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tx.Text = string.Format("{0:F0}", EventTimes[1][i - 1]);
                    ChartGrid.Children.Add(tx);

                    k = k + 1;
                    tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); tx.FontSize = TextFontSize; tx.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tx, k); Grid.SetColumn(tx, i);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tx.Text = string.Format("{0:F0}", EventTimes[2][i - 1]);
                    ChartGrid.Children.Add(tx);

                    k = k + 1;
                    tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); tx.FontSize = TextFontSize; tx.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tx, k); Grid.SetColumn(tx, i);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tx.Text = string.Format("{0:F0}", EventTimes[3][i - 1]);
                    ChartGrid.Children.Add(tx);

                    k = k + 1;
                    tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); tx.FontSize = TextFontSize; tx.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tx, k); Grid.SetColumn(tx, i);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tx.Text = string.Format("{0:F0}", EventTimes[4][i - 1]);
                    ChartGrid.Children.Add(tx);

                    k = k + 1;
                    tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); tx.FontSize = TextFontSize; tx.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tx, k); Grid.SetColumn(tx, i);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tx.Text = string.Format("{0:F0}", EventTimes[5][i - 1]);
                    ChartGrid.Children.Add(tx);

                    k = k + 1;
                    tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); tx.FontSize = TextFontSize; tx.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tx, k); Grid.SetColumn(tx, i);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tx.Text = string.Format("{0:F0}", EventTimes[6][i - 1]);
                    ChartGrid.Children.Add(tx);

                    k = k + 1;
                    tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); tx.FontSize = TextFontSize; tx.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tx, k); Grid.SetColumn(tx, i);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // Row 8 of the table (EventTimes[7]) keeps one decimal, e.g. 7.46 shows as
                    // 7.5.
                    tx.Text = string.Format("{0:F1}", EventTimes[7][i - 1]);
                    ChartGrid.Children.Add(tx);

                    k = k + 1;
                    tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); tx.FontSize = TextFontSize; tx.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tx, k); Grid.SetColumn(tx, i);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tx.Text = string.Format("{0:F0}", EventTimes[8][i - 1]);
                    ChartGrid.Children.Add(tx);

                    k = k + 1;
                    tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); tx.FontSize = TextFontSize; tx.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tx, k); Grid.SetColumn(tx, i);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // Row 10 (EventTimes[9]) also uses F1, e.g. 1.25 shows as 1.3 or 1.2 depending
                    // on the runtime's midpoint rounding.
                    tx.Text = string.Format("{0:F1}", EventTimes[9][i - 1]);
                    ChartGrid.Children.Add(tx);

                    k = k + 1;
                    tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); tx.FontSize = TextFontSize; tx.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tx, k); Grid.SetColumn(tx, i);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tx.Text = string.Format("{0:F0}", EventTimes[10][i - 1]);
                    ChartGrid.Children.Add(tx);
                }

                // c2 is the last planet column index. With k at 11 after the loop, the calls below
                // receive 12 and 8, which equal the row and column counts defined above.
                int c2 = 7;
                AddVerticalSeparators(ref ChartGrid, 0, k + 1, c2);
                // The horizontal separator calls get the header row 0 explicitly, then the start
                // row 1 and the last value row k = 11. Any change to the row count must keep these
                // arguments in step.
                AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, c2 + 1, 1);
                AddHorizontalSeparatorsFrom(ref ChartGrid, 1, c2 + 1, k);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + "DispShadBal()"); }
        }
        /// <summary>
        /// Returns the row index last stored by SetGraphIndex, which ShowShadbalaGraph uses both to
        /// pick the EventTimes row and to choose the Y axis range.
        /// </summary>
        public int GetGraphIndex()
        {
            return GraphIndex;
        }

        /// <summary>
        /// Stores the value as given, with no range check. An index outside EventTimes makes the
        /// next ShowShadbalaGraph call throw at the array access, since that method has no try
        /// block.
        /// </summary>
        public void SetGraphIndex(int AstroGraphType)
        {
            GraphIndex = AstroGraphType;
        }

        /// <summary>
        /// Plots one row of EventTimes, chosen by GraphIndex, as bars, then swaps the bar graph in
        /// as the grid's only child.
        /// </summary>
        void ShowShadbalaGraph()
        {
            // The graph control is created only once and reused on later calls, so every setting
            // below is assigned again each time rather than assumed fresh.
            if (barGraph == null) barGraph = new LeoBarGraph();
            barGraph.SetLocalPackage = 1;
            barGraph.SetLocalLanguage = SignIndex;
            barGraph.SetLanguageChange = languageChange;
            barGraph.SetGraphCategory = 2;
            barGraph.SetAstroGraphType = 6;
            barGraph.SetLineBarGraphType = 1;
            // Only the selected row is passed. Row GraphIndex must already hold the values, since
            // the graph is built from this array when ShadbalGraph runs below.
            barGraph.ShadBalArray = EventTimes[GraphIndex];

            // Each table row gets a fixed Y range and tick step. The tick divides the range
            // evenly, e.g. 0 to 300 by 60 gives 5 intervals, and 0 to 2 by 0.5 gives 4.
            switch (GraphIndex)
            {
                case 0:
                    barGraph.YminValue = 0.0; barGraph.YmaxValue = 300.0; barGraph.YtickValue = 60.0;
                    break;
                case 1:
                    barGraph.YminValue = 0.0; barGraph.YmaxValue = 60.0; barGraph.YtickValue = 10.0;
                    break;
                case 2:
                    barGraph.YminValue = 0.0; barGraph.YmaxValue = 300; barGraph.YtickValue = 60.0;
                    break;
                case 3:
                    barGraph.YminValue = 0.0; barGraph.YmaxValue = 60; barGraph.YtickValue = 10.0;
                    break;
                case 4:
                    barGraph.YminValue = 0.0; barGraph.YmaxValue = 60; barGraph.YtickValue = 10.0;
                    break;
                case 5:
                    // Row 5 is the only case with a negative minimum: -60 to 60 by 20 gives 6
                    // intervals, with the zero line at the fourth tick from the bottom.
                    barGraph.YminValue = -60.0; barGraph.YmaxValue = 60; barGraph.YtickValue = 20.0;
                    break;
                case 6:
                    barGraph.YminValue = 0.0; barGraph.YmaxValue = 600; barGraph.YtickValue = 120.0;
                    break;
                case 7:
                    barGraph.YminValue = 0.0; barGraph.YmaxValue = 10.0; barGraph.YtickValue = 2.0;
                    break;
                case 8:
                    barGraph.YminValue = 0.0; barGraph.YmaxValue = 8.0; barGraph.YtickValue = 2.0;
                    break;
                case 9:
                    barGraph.YminValue = 0.0; barGraph.YmaxValue = 2.0; barGraph.YtickValue = 0.5;
                    break;
                case 10:
                    barGraph.YminValue = 0.0; barGraph.YmaxValue = 15.0; barGraph.YtickValue = 1.0;
                    break;
                default:
                    // Reached for any index above 10 (or below 0) that EventTimes still holds: 0
                    // to 900 by 60 gives 15 intervals.
                    barGraph.YminValue = 0.0; barGraph.YmaxValue = 900; barGraph.YtickValue = 60.0;
                    break;
            }
            // Range and data must be set before this call, since it builds the graph from the
            // values assigned above.
            barGraph.ShadbalGraph();
            // Children, rows and columns are all cleared, so the graph, added with no row or
            // column set, fills the whole grid.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            // Because the same barGraph instance is reused, clearing first also detaches it if it
            // was already shown here. A WPF element can have only one parent, so re-adding it
            // without the clear would fail.
            ChartGrid.Children.Add(barGraph);
        }

        /// <summary>
        /// Builds a 3-column by 9-row table: two header rows, then one row per planet with its name
        /// in column 0 and EventTimes[0] and EventTimes[1] in columns 1 and 2. Errors are caught
        /// and shown in a message box with a method tag.
        /// </summary>
        void DisplayIshtaphal()
        {
            try
            {
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();

                Viewbox box1 = new Viewbox();
                box1.Stretch = Stretch.Uniform;

                // Column 0 holds the planet names and columns 1 and 2 hold the two value series.
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());     // SHADBAL
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());     // 7 PLANET
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());     // 7 PLANET

                int k = 0;
                // 9 rows: header rows 0 and 1, plus seven planet rows 2 to 8.
                for (int i = 0; i < 9; i++)
                    ChartGrid.RowDefinitions.Add(new RowDefinition());

                // The header text must expand to at least three entries, because indexes 0, 1 and
                // 2 are read below.
                HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tIshtaphal"), ref resources);

                // Column 0 of both header rows stays empty above the planet names. Row 0 places
                // the first two header entries over columns 1 and 2.
                TextBlock tx = new TextBlock();
                tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03); tx.FontSize = fontSettings.TextSize22; tx.FontFamily = fontSettings.TextFamily22;
                Grid.SetRow(tx, k); Grid.SetColumn(tx, 1);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tx.Text = HeaderLabels[0];
                ChartGrid.Children.Add(tx);
                tx = new TextBlock();
                tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03); tx.FontSize = fontSettings.TextSize22; tx.FontFamily = fontSettings.TextFamily22;
                Grid.SetRow(tx, k); Grid.SetColumn(tx, 2);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tx.Text = HeaderLabels[1];
                ChartGrid.Children.Add(tx);

                // The second header row puts entry 2 into both value columns.
                k = k + 1;
                tx = new TextBlock();
                tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03); tx.FontSize = fontSettings.TextSize22; tx.FontFamily = fontSettings.TextFamily22;
                Grid.SetRow(tx, k); Grid.SetColumn(tx, 1);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tx.Text = HeaderLabels[2];
                ChartGrid.Children.Add(tx);
                tx = new TextBlock();
                tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03); tx.FontSize = fontSettings.TextSize22; tx.FontFamily = fontSettings.TextFamily22;
                Grid.SetRow(tx, k); Grid.SetColumn(tx, 2);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tx.Text = HeaderLabels[2];
                ChartGrid.Children.Add(tx);

                // Same font-size rule as the strength table: full TextSize23 only for SignIndex 0
                // or 11, otherwise 3 points smaller and truncated.
                if (SignIndex == 0 || SignIndex == 11) TextFontSize = (int)(fontSettings.TextSize23);
                else TextFontSize = (int)(fontSettings.TextSize23 - 3.0);

                // k continues from 1, so planet i lands in row i + 1: planet 1 in row 2 through
                // planet 7 in row 8. It reads element i - 1 of both EventTimes rows.
                for (int i = 1; i <= 7; i++)
                {
                    k = k + 1;
                    tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); tx.FontSize = fontSettings.TextSize21; tx.FontFamily = fontSettings.TextFamily21;
                    Grid.SetRow(tx, k); Grid.SetColumn(tx, 0);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tx.Text = planetNames[i];
                    ChartGrid.Children.Add(tx);

                    tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); tx.FontSize = TextFontSize; tx.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tx, k); Grid.SetColumn(tx, 1);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // F2 keeps two decimals, e.g. 31.456 shows as 31.46.
                    tx.Text = string.Format("{0:F2}", EventTimes[0][i - 1]);
                    ChartGrid.Children.Add(tx);

                    tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); tx.FontSize = TextFontSize; tx.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tx, k); Grid.SetColumn(tx, 2);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tx.Text = string.Format("{0:F2}", EventTimes[1][i - 1]);
                    ChartGrid.Children.Add(tx);
                }

                // k ends at 8, so the separator calls receive 9 rows and 3 columns. Header row 1
                // and start row 2 mark where the planet rows begin.
                int c2 = 2;
                AddVerticalSeparators(ref ChartGrid, 0, k + 1, c2);
                AddHorizontalSeparators(ref ChartGrid, new int[] { 1 }, c2 + 1, 1);
                AddHorizontalSeparatorsFrom(ref ChartGrid, 2, c2 + 1, k);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message + "DispIshtaKashta()"); }
        }

        /// <summary>
        /// Draws both EventTimes series together as one bar graph and makes it the grid's only
        /// child, reusing the same barGraph as the strength graph.
        /// </summary>
        void ShowIshtaphalGraph()
        {
            if (barGraph == null) barGraph = new LeoBarGraph();
            barGraph.SetLocalPackage = 1;
            barGraph.SetLocalLanguage = SignIndex;
            barGraph.SetLanguageChange = languageChange;
            barGraph.SetGraphCategory = 2;
            barGraph.SetAstroGraphType = 6;
            barGraph.SetLineBarGraphType = 1;
            // The whole jagged array is passed rather than one row, so EventTimes must hold this
            // view's data, not the strength table's, when this runs.
            barGraph.IshatphalArray = EventTimes;
            
            // A single fixed range is used for every series: 0 to 60 by 10 gives 6 intervals.
            // Values above 60 fall outside the axis range.
            barGraph.YminValue = 0.0; barGraph.YmaxValue = 60.0; barGraph.YtickValue = 10.0;
            
            // Must follow the data and range assignments above, as it builds the graph from them.
            barGraph.IshtaphalGraph();
            // As with the strength graph, the children and the old row and column definitions are
            // all removed.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            // As in ShowShadbalaGraph, the clear above detaches the reused control before it is
            // added back as the sole child.
            ChartGrid.Children.Add(barGraph);
        }
    }
}

/*
 * Builds a four-column text table inside ChartGrid in two variants. The variants differ only in
 * the header resource they expand, the style of the planet-name column and the text appended to
 * their error message. Each variant clears the grid and expands a header template into the shared
 * HeaderLabels field. It then lays out one main header row and up to two optional header sub-rows,
 * writes nine planet rows from PlanetNames, FirstValues, SecondValues and ThirdValues, and draws
 * separator lines through helper methods. Any exception is caught and shown in a message box, and
 * cells added before the failure stay in the grid.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPlanetDegree.xaml
    /// </summary>
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Fills ChartGrid with the table whose header comes from the "tKPStar" resource. Planet
        /// names are drawn in ThemeColor10 with the TextSize23 and TextFamily23 settings, the same
        /// colour as the value cells. The method reads PlanetNames, FirstValues, SecondValues and
        /// ThirdValues at indexes 1 to 9, so each must already hold at least ten entries when it is
        /// called. It writes HeaderLabels and valueFontSize as a side effect.
        /// </summary>
        private void DisplayDepositedInstar()
        {
            Viewbox realViewBox = new Viewbox();
            TextBlock realTextBlock;

            int rowIndex;

            byte columnIndex;

            try
            {
                // Children and both definition collections are cleared first. Without this, each
                // call would stack new cells over the old ones and keep adding rows and columns to
                // those left by the previous layout.
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();


                realViewBox.Stretch = System.Windows.Media.Stretch.Uniform;
                // Column 0 holds the planet names and columns 1 to 3 hold the three value sets.
                // Every cell below is placed by index into one of these four columns.
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

                // Starts one below zero because every block below increments rowIndex before
                // placing its cells, so the first header row lands on row 0. At the end, rowIndex
                // is the last row actually used.
                rowIndex = -1;

                // Twelve rows are the most the layout can fill: one main header row, up to two
                // header sub-rows and nine planet rows (1 + 2 + 9 = 12). When a sub-row is
                // skipped, the planet rows move up and the last definitions stay empty. These rows
                // keep their share of the grid height as blank space.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                int headerCount;

                headerCount = 0;

                // The expanded template replaces whatever HeaderLabels held from an earlier call.
                // headerCount is taken from its length and controls whether the second sub-row and
                // its third cell are drawn.
                HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tKPStar"), ref resources);

                headerCount = HeaderLabels.Length;

                rowIndex = rowIndex + 1;

                // The first four labels, indexes 0 to 3, fill the main header row one per column,
                // so the expanded header needs at least four entries here.
                for (columnIndex = 0; columnIndex < 4; columnIndex++)
                {
                    realTextBlock = new TextBlock();

                    realTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    realTextBlock.FontSize = fontSettings.TextSize22;
                    realTextBlock.FontFamily = fontSettings.TextFamily22;

                    Grid.SetRow(realTextBlock, rowIndex);
                    Grid.SetColumn(realTextBlock, columnIndex);

                    realTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    realTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    realTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                    realTextBlock.Text = HeaderLabels[columnIndex];

                    ChartGrid.Children.Add(realTextBlock);
                }

                // The first sub-row is drawn when at least one of labels 4 to 6 is non-empty. All
                // three are read whether or not they are empty, so the expanded header must have
                // at least seven entries. A shorter array throws, and the catch below shows the
                // error.
                if (HeaderLabels[4].Length > 0 || HeaderLabels[5].Length > 0 || HeaderLabels[6].Length > 0)
                {
                    // This sub-row starts at column 1, leaving column 0 under the planet-name
                    // heading blank.
                    rowIndex = rowIndex + 1;

                    realTextBlock = new TextBlock();

                    realTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    realTextBlock.FontSize = fontSettings.TextSize22;
                    realTextBlock.FontFamily = fontSettings.TextFamily22;

                    Grid.SetRow(realTextBlock, rowIndex);
                    Grid.SetColumn(realTextBlock, 1);

                    realTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    realTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    realTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                    realTextBlock.Text = HeaderLabels[4];

                    ChartGrid.Children.Add(realTextBlock);

                    realTextBlock = new TextBlock();

                    realTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    realTextBlock.FontSize = fontSettings.TextSize22;
                    realTextBlock.FontFamily = fontSettings.TextFamily22;

                    Grid.SetRow(realTextBlock, rowIndex);
                    Grid.SetColumn(realTextBlock, 2);

                    realTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    realTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    realTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                    realTextBlock.Text = HeaderLabels[5];

                    ChartGrid.Children.Add(realTextBlock);

                    realTextBlock = new TextBlock();

                    realTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    realTextBlock.FontSize = fontSettings.TextSize22;
                    realTextBlock.FontFamily = fontSettings.TextFamily22;

                    Grid.SetRow(realTextBlock, rowIndex);
                    Grid.SetColumn(realTextBlock, 3);

                    realTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    realTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    realTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                    realTextBlock.Text = HeaderLabels[6];

                    ChartGrid.Children.Add(realTextBlock);
                }

                // The second sub-row depends on the label count, not on label content. Entering
                // this block reads labels 7 and 8, so it relies on at least nine entries. With
                // exactly eight, reading index 8 throws into the catch below.
                if (headerCount > 7)
                {
                    rowIndex = rowIndex + 1;

                    realTextBlock = new TextBlock();

                    realTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    realTextBlock.FontSize = fontSettings.TextSize22;
                    realTextBlock.FontFamily = fontSettings.TextFamily22;

                    Grid.SetRow(realTextBlock, rowIndex);
                    Grid.SetColumn(realTextBlock, 1);

                    realTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    realTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    realTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                    realTextBlock.Text = HeaderLabels[7];

                    ChartGrid.Children.Add(realTextBlock);

                    realTextBlock = new TextBlock();

                    realTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    realTextBlock.FontSize = fontSettings.TextSize22;
                    realTextBlock.FontFamily = fontSettings.TextFamily22;

                    Grid.SetRow(realTextBlock, rowIndex);
                    Grid.SetColumn(realTextBlock, 2);

                    realTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    realTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    realTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                    realTextBlock.Text = HeaderLabels[8];

                    ChartGrid.Children.Add(realTextBlock);

                    // Label 9 goes into column 3 only when a tenth entry exists. With exactly nine
                    // entries, column 3 of this sub-row stays empty.
                    if (headerCount > 8)
                    {
                        realTextBlock = new TextBlock();

                        realTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        realTextBlock.FontSize = fontSettings.TextSize22;
                        realTextBlock.FontFamily = fontSettings.TextFamily22;

                        Grid.SetRow(realTextBlock, rowIndex);
                        Grid.SetColumn(realTextBlock, 3);

                        realTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        realTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        realTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                        realTextBlock.Text = HeaderLabels[9];

                        ChartGrid.Children.Add(realTextBlock);
                    }
                }

                // Sets the font size for the three value columns. SignIndex 0 and 11 use
                // TextSize23 unchanged. Every other sign uses a size 3 smaller, truncated to an
                // int: a TextSize23 of 20 gives 17, and 18.5 gives 15. Planet names keep their own
                // size either way.
                if (SignIndex == 0 || SignIndex == 11)
                {
                    valueFontSize = (int)fontSettings.TextSize23;
                }
                else
                {
                    valueFontSize = (int)(fontSettings.TextSize23 - 3);
                }

                byte planetIndex;

                // Planets are read from index 1 to 9, so entry 0 of PlanetNames and the three
                // value arrays is never shown. Each pass adds exactly one row, advancing rowIndex
                // by one.
                for (planetIndex = 1; planetIndex <= 9; planetIndex++)
                {
                    rowIndex = rowIndex + 1;

                    realTextBlock = new TextBlock();

                    // Each cell gets its own new brush, so changing GlobalState.FontScheme later
                    // does not recolour cells that are already drawn. They change only when this
                    // method runs again.
                    realTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    realTextBlock.FontSize = fontSettings.TextSize23;
                    realTextBlock.FontFamily = fontSettings.TextFamily23;

                    Grid.SetRow(realTextBlock, rowIndex);
                    Grid.SetColumn(realTextBlock, 0);

                    realTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    realTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    realTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                    realTextBlock.Text = PlanetNames[planetIndex];

                    ChartGrid.Children.Add(realTextBlock);

                    realTextBlock = new TextBlock();

                    realTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    // The value cells use valueFontSize with TextFamily25, so only these three
                    // columns shrink for the non-zero and non-eleven signs.
                    realTextBlock.FontSize = valueFontSize;
                    realTextBlock.FontFamily = fontSettings.TextFamily25;

                    Grid.SetRow(realTextBlock, rowIndex);
                    Grid.SetColumn(realTextBlock, 1);

                    realTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    realTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    realTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                    // The three value arrays are matched to columns 1, 2 and 3 by position, so the
                    // nth entry of each belongs to the planet named by the nth entry of
                    // PlanetNames.
                    realTextBlock.Text = FirstValues[planetIndex];

                    ChartGrid.Children.Add(realTextBlock);

                    realTextBlock = new TextBlock();

                    realTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    realTextBlock.FontSize = valueFontSize;
                    realTextBlock.FontFamily = fontSettings.TextFamily25;

                    Grid.SetRow(realTextBlock, rowIndex);
                    Grid.SetColumn(realTextBlock, 2);

                    realTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    realTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    realTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                    realTextBlock.Text = SecondValues[planetIndex];

                    ChartGrid.Children.Add(realTextBlock);

                    realTextBlock = new TextBlock();

                    realTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    realTextBlock.FontSize = valueFontSize;
                    realTextBlock.FontFamily = fontSettings.TextFamily25;

                    Grid.SetRow(realTextBlock, rowIndex);
                    Grid.SetColumn(realTextBlock, 3);

                    realTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    realTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    realTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                    realTextBlock.Text = ThirdValues[planetIndex];

                    ChartGrid.Children.Add(realTextBlock);
                }

                int lineRow;

                // The separator positions are fixed numbers: lineRow is 3 and the single listed
                // row is 2. They stay the same when a header sub-row is skipped and the planet
                // rows move up.
                lineRow = 3;

                // rowIndex + 1 is the number of rows actually filled: 12 when both header sub-rows
                // are drawn, and 10 when neither is.
                AddVerticalSeparators(ref ChartGrid, 0, rowIndex + 1, lineRow);

                int[] separatorRows = { 2 };
                // The single-element array lists row 2 as the one row passed to this helper.
                // lineRow + 1, here 4, is passed alongside it.
                AddHorizontalSeparators(ref ChartGrid, separatorRows, lineRow + 1, 1);

                // Passes 3 as the start and the last filled row as the end. The lines cover only
                // as far as the planet rows reach, not the empty row definitions after them.
                AddHorizontalSeparatorsFrom(ref ChartGrid, 3, lineRow + 1, rowIndex);
            }

            catch (Exception ex)
            {
                // The method name is appended directly to the exception text with no separator.
                // The grid keeps whatever cells and definitions were added before the exception,
                // because nothing is rolled back.
                MessageBox.Show(ex.Message + "DispDepositedInstar()");
            }
        }

        /// <summary>
        /// Builds the same table as DisplayDepositedInstar, but its header comes from the "tKPSub"
        /// resource. Planet names use ThemeColor05 with the TextSize21 and TextFamily21 settings,
        /// so they stand apart from the value cells. It has the same preconditions on the planet
        /// and value arrays, and it writes HeaderLabels and valueFontSize in the same way.
        /// </summary>
        private void DisplayDepositedInSub()
        {
            Viewbox realViewBox = new Viewbox();
            TextBlock realTextBlock;

            int rowIndex;

            byte columnIndex;

            try
            {
                // Clearing must come before the new definitions are added. Otherwise the rows and
                // columns from a previous table, of either variant, would stay and shift this
                // layout.
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();


                realViewBox.Stretch = System.Windows.Media.Stretch.Uniform;
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

                rowIndex = -1;

                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                int headerCount;

                headerCount = 0;

                // Only the resource key differs from the star variant. All the header rules that
                // follow depend on how many entries this particular template expands to.
                HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tKPSub"), ref resources);

                headerCount = HeaderLabels.Length;

                rowIndex = rowIndex + 1;

                for (columnIndex = 0; columnIndex < 4; columnIndex++)
                {
                    realTextBlock = new TextBlock();

                    realTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    realTextBlock.FontSize = fontSettings.TextSize22;
                    realTextBlock.FontFamily = fontSettings.TextFamily22;

                    Grid.SetRow(realTextBlock, rowIndex);
                    Grid.SetColumn(realTextBlock, columnIndex);

                    realTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    realTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    realTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                    realTextBlock.Text = HeaderLabels[columnIndex];

                    ChartGrid.Children.Add(realTextBlock);
                }

                // The same seven-entry minimum holds here, because labels 4 to 6 are all read
                // before the test is decided.
                if (HeaderLabels[4].Length > 0 || HeaderLabels[5].Length > 0 || HeaderLabels[6].Length > 0)
                {
                    rowIndex = rowIndex + 1;

                    realTextBlock = new TextBlock();

                    realTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    realTextBlock.FontSize = fontSettings.TextSize22;
                    realTextBlock.FontFamily = fontSettings.TextFamily22;

                    Grid.SetRow(realTextBlock, rowIndex);
                    Grid.SetColumn(realTextBlock, 1);

                    realTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    realTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    realTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                    realTextBlock.Text = HeaderLabels[4];

                    ChartGrid.Children.Add(realTextBlock);

                    realTextBlock = new TextBlock();

                    realTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    realTextBlock.FontSize = fontSettings.TextSize22;
                    realTextBlock.FontFamily = fontSettings.TextFamily22;

                    Grid.SetRow(realTextBlock, rowIndex);
                    Grid.SetColumn(realTextBlock, 2);

                    realTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    realTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    realTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                    realTextBlock.Text = HeaderLabels[5];

                    ChartGrid.Children.Add(realTextBlock);

                    realTextBlock = new TextBlock();

                    realTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    realTextBlock.FontSize = fontSettings.TextSize22;
                    realTextBlock.FontFamily = fontSettings.TextFamily22;

                    Grid.SetRow(realTextBlock, rowIndex);
                    Grid.SetColumn(realTextBlock, 3);

                    realTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    realTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    realTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                    realTextBlock.Text = HeaderLabels[6];

                    ChartGrid.Children.Add(realTextBlock);
                }

                // As in the star variant, labels 7 and 8 are both read once the count passes
                // seven. A nine-entry header fills columns 1 and 2 of this row, and a ten-entry
                // header also fills column 3.
                if (headerCount > 7)
                {
                    rowIndex = rowIndex + 1;

                    realTextBlock = new TextBlock();

                    realTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    realTextBlock.FontSize = fontSettings.TextSize22;
                    realTextBlock.FontFamily = fontSettings.TextFamily22;

                    Grid.SetRow(realTextBlock, rowIndex);
                    Grid.SetColumn(realTextBlock, 1);

                    realTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    realTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    realTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                    realTextBlock.Text = HeaderLabels[7];

                    ChartGrid.Children.Add(realTextBlock);

                    realTextBlock = new TextBlock();

                    realTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    realTextBlock.FontSize = fontSettings.TextSize22;
                    realTextBlock.FontFamily = fontSettings.TextFamily22;

                    Grid.SetRow(realTextBlock, rowIndex);
                    Grid.SetColumn(realTextBlock, 2);

                    realTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    realTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    realTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                    realTextBlock.Text = HeaderLabels[8];

                    ChartGrid.Children.Add(realTextBlock);

                    if (headerCount > 8)
                    {
                        realTextBlock = new TextBlock();

                        realTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        realTextBlock.FontSize = fontSettings.TextSize22;
                        realTextBlock.FontFamily = fontSettings.TextFamily22;

                        Grid.SetRow(realTextBlock, rowIndex);
                        Grid.SetColumn(realTextBlock, 3);

                        realTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        realTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        realTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                        realTextBlock.Text = HeaderLabels[9];

                        ChartGrid.Children.Add(realTextBlock);
                    }
                }

                // The same sign-based rule applies: sign 0 or 11 keeps the full TextSize23, and
                // every other sign subtracts 3 before truncating to an int.
                if (SignIndex == 0 || SignIndex == 11)
                {
                    valueFontSize = (int)fontSettings.TextSize23;
                }
                else
                {
                    valueFontSize = (int)(fontSettings.TextSize23 - 3);
                }

                byte planetIndex;

                // Each pass adds one planet row from index 1 to 9. With both header sub-rows
                // present, the last planet lands on row 11, the final row definition.
                for (planetIndex = 1; planetIndex <= 9; planetIndex++)
                {
                    rowIndex = rowIndex + 1;

                    realTextBlock = new TextBlock();

                    // The planet-name column is the only place where this variant's styling
                    // departs from the star variant. The value cells below keep ThemeColor10 and
                    // valueFontSize.
                    realTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    realTextBlock.FontSize = fontSettings.TextSize21;
                    realTextBlock.FontFamily = fontSettings.TextFamily21;

                    Grid.SetRow(realTextBlock, rowIndex);
                    Grid.SetColumn(realTextBlock, 0);

                    realTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    realTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    realTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                    realTextBlock.Text = PlanetNames[planetIndex];

                    ChartGrid.Children.Add(realTextBlock);

                    realTextBlock = new TextBlock();

                    realTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    realTextBlock.FontSize = valueFontSize;
                    realTextBlock.FontFamily = fontSettings.TextFamily25;

                    Grid.SetRow(realTextBlock, rowIndex);
                    Grid.SetColumn(realTextBlock, 1);

                    realTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    realTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    realTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                    realTextBlock.Text = FirstValues[planetIndex];

                    ChartGrid.Children.Add(realTextBlock);

                    realTextBlock = new TextBlock();

                    realTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    realTextBlock.FontSize = valueFontSize;
                    realTextBlock.FontFamily = fontSettings.TextFamily25;

                    Grid.SetRow(realTextBlock, rowIndex);
                    Grid.SetColumn(realTextBlock, 2);

                    realTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    realTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    realTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                    realTextBlock.Text = SecondValues[planetIndex];

                    ChartGrid.Children.Add(realTextBlock);

                    realTextBlock = new TextBlock();

                    realTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    realTextBlock.FontSize = valueFontSize;
                    realTextBlock.FontFamily = fontSettings.TextFamily25;

                    Grid.SetRow(realTextBlock, rowIndex);
                    Grid.SetColumn(realTextBlock, 3);

                    realTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    realTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    realTextBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                    realTextBlock.Text = ThirdValues[planetIndex];

                    ChartGrid.Children.Add(realTextBlock);
                }

                int lineRow;

                lineRow = 3;

                // The separator arguments match the star variant exactly, so both tables get lines
                // in the same fixed positions.
                AddVerticalSeparators(ref ChartGrid, 0, rowIndex + 1, lineRow);

                int[] separatorRows = { 2 };
                AddHorizontalSeparators(ref ChartGrid, separatorRows, lineRow + 1, 1);

                AddHorizontalSeparatorsFrom(ref ChartGrid, 3, lineRow + 1, rowIndex);
            }

            catch (Exception ex)
            {
                // Exceptions are reported with this method's label. Any partial table built before
                // the failure stays on screen.
                MessageBox.Show(ex.Message + "DispDepositedInSub()");
            }
        }
    }
}

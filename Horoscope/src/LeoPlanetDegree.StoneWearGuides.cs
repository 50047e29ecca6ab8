/*
 * Four methods rebuild the shared ChartGrid as a ten-row table. Row 0 is a header row taken from a
 * localized resource string, and rows 1 to 9 hold one stone each. Each method first clears
 * ChartGrid's children, rows and columns, so whichever method runs last replaces the table left by
 * any earlier call. StoneNames and HeaderLabels are reassigned here through
 * GlobalState.ExpandTemplateSegments. CellIndexes, aize, secondaryNames, NakshatraNames2 and
 * fullPlanetNames are only read, and the methods index CellIndexes differently, so it must hold
 * data shaped for the method being called. Any exception ends the build and is reported in a
 * message box instead of reaching the caller.
 */
using System;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Builds a three-column table. Column 0 holds the stone name, column 1 holds aize[stone +
        /// 1], and column 2 holds three NakshatraNames2 entries chosen through CellIndexes[stone]
        /// and joined with DateSeparator. HeaderLabels must yield at least 3 entries and StoneNames
        /// at least 9, or the indexer throws into the catch below.
        /// </summary>
        private void RenderStoneWearGuideOne()
        {
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            try
            {
                // Clearing comes before any new cells are added. If a later step throws, the grid
                // is left holding only the rows and cells added before the failure.
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();

                viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

                // Three equal columns are added, matching the three header labels and the three
                // cells written per stone row.
                ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

                int Rows = -1;
                // Ten rows are added: one header row plus nine stone rows. The stone loop's
                // highest row index, 0 + 8 + 1 = 9, is the last of these.
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());

                // Both fields are overwritten on every call, and the other three guide methods
                // reassign them too. Their contents reflect only the most recent render.
                HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tRemStoneNakshatra"), ref resources);
                StoneNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroAstFavStoneNm"), ref resources);

                // Rows starts at -1, so Rows2 is 0: the header row. Every stone row is placed at
                // Rows2 + stone + 1.
                int Rows2 = Rows + 1;
                {
                    for (int Cols = 0; Cols < 3; Cols++)
                    {
                        {
                            TextBlock textBlock = new TextBlock();
                            // Header cells use ThemeColor03 with size and family 22. Body cells
                            // below use ThemeColor10 with size and family 23, which sets the
                            // header row apart.
                            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                            textBlock.FontSize = fontSettings.TextSize22;
                            textBlock.FontFamily = fontSettings.TextFamily22;
                            System.Windows.Controls.Grid.SetRow(textBlock, Rows2);
                            System.Windows.Controls.Grid.SetColumn(textBlock, Cols);
                            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                            textBlock.Text = HeaderLabels[Cols];
                            ChartGrid.Children.Add(textBlock);
                        }
                    }
                }

                String nakshatraText = @"";
                for (byte stone = 0; stone < 9; stone++)
                {
                    TextBlock textBlock0 = new TextBlock();
                    textBlock0.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    textBlock0.FontSize = fontSettings.TextSize23;
                    textBlock0.FontFamily = fontSettings.TextFamily23;
                    // Stone 0 lands in row 1 and stone 8 in row 9, directly under the header.
                    System.Windows.Controls.Grid.SetRow(textBlock0, Rows2 + (stone + 1));
                    System.Windows.Controls.Grid.SetColumn(textBlock0, 0);
                    textBlock0.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    textBlock0.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock0.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                    textBlock0.Text = StoneNames[stone];
                    ChartGrid.Children.Add(textBlock0);

                    TextBlock textBlock1 = new TextBlock();
                    textBlock1.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    textBlock1.FontSize = fontSettings.TextSize23;
                    textBlock1.FontFamily = fontSettings.TextFamily23;
                    System.Windows.Controls.Grid.SetRow(textBlock1, Rows2 + (stone + 1));
                    System.Windows.Controls.Grid.SetColumn(textBlock1, 1);
                    textBlock1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    textBlock1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock1.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                    // aize is read from index 1 upward, so it needs at least 10 entries. Its
                    // element 0 is not shown in this table.
                    textBlock1.Text = aize[stone + 1];
                    ChartGrid.Children.Add(textBlock1);

                    // Reset for each stone so a row shows only its own three names, not the text
                    // built for the previous stone.
                    nakshatraText = "";
                    // Exactly three entries are read per stone with no sentinel check, so each
                    // CellIndexes[stone] needs at least 3 entries, each a valid NakshatraNames2
                    // index.
                    for (byte part = 0; part < 3; part++)
                    {
                        nakshatraText = nakshatraText + NakshatraNames2[CellIndexes[stone][part]];
                        // A separator and a space follow only parts 0 and 1. For indexes 2, 5, 7
                        // the cell reads NakshatraNames2[2], separator, space, NakshatraNames2[5],
                        // separator, space, NakshatraNames2[7], with nothing trailing.
                        if (part < 2)
                        {
                            nakshatraText = nakshatraText + DateSeparator + " ";
                        }
                    }

                    {
                        TextBlock textBlock = new TextBlock();
                        textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        textBlock.FontSize = fontSettings.TextSize23;
                        textBlock.FontFamily = fontSettings.TextFamily23;
                        System.Windows.Controls.Grid.SetRow(textBlock, Rows2 + (stone + 1));
                        System.Windows.Controls.Grid.SetColumn(textBlock, 2);
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                        textBlock.Text = nakshatraText;
                        ChartGrid.Children.Add(textBlock);
                    }

                }

                // add separator lines
                AddVerticalSeparators(ref ChartGrid, 0, Rows2 + (9 + 1), 2);
                // The numeric arguments follow the table shape: 2 + 1 equals the three columns
                // here. The vertical call's 0 + (9 + 1) = 10 equals the row count, and its final 2
                // is the last column index.
                AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, 2 + 1, 1);

                // Rows2 + 9 = 9 is the last stone row, so the call is given the span from row 1
                // through the final body row.
                AddHorizontalSeparatorsFrom(ref ChartGrid, 1, 2 + 1, Rows2 + 9);
            }
            catch (Exception ex)
            {
                // The exception's message is shown with a fixed tag appended, and the method then
                // returns normally. Callers never learn that rendering failed.
                MessageBox.Show(ex.Message + " HowToWearStone1()");
            }

        }

        /// <summary>
        /// Builds a two-column table: stone name in column 0 and secondaryNames[stone] in column 1.
        /// It does not read CellIndexes. HeaderLabels from this resource must yield at least 2
        /// entries.
        /// </summary>
        private void RenderStoneWearGuideTwo()
        {
            #region "Remedy"
            byte stone;
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            try
            {
                // As in the other guides, the old table is removed before the new layout is
                // defined.
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();

                viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

                // Two columns, matching the two header labels and two cells per stone.
                ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

                int Rows = -1;
                // Same ten-row layout as the first guide: row 0 for headers, rows 1 to 9 for the
                // nine stones.
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());

                // The two loads are independent, so their order here differs from the first guide
                // without effect.
                StoneNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroAstFavStoneNm"), ref resources);
                HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tRemMantra"), ref resources);

                // Rows2 is 0, the header row. Stone s is drawn in row s + 1.
                int Rows2 = Rows + 1;
                {
                    for (int Cols = 0; Cols < 2; Cols++)
                    {
                        TextBlock textBlock = new TextBlock();
                        textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        textBlock.FontSize = fontSettings.TextSize22;
                        textBlock.FontFamily = fontSettings.TextFamily22;
                        System.Windows.Controls.Grid.SetRow(textBlock, Rows2);
                        System.Windows.Controls.Grid.SetColumn(textBlock, Cols);
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                        textBlock.Text = HeaderLabels[Cols];
                        ChartGrid.Children.Add(textBlock);
                    }
                }

                // The loop variable is a byte declared at method scope. Its 0..8 range fits the
                // nine stone rows.
                for (stone = 0; stone < 9; stone++)
                {
                    TextBlock textBlock = new TextBlock();
                    textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    textBlock.FontSize = fontSettings.TextSize23;
                    textBlock.FontFamily = fontSettings.TextFamily23;
                    System.Windows.Controls.Grid.SetRow(textBlock, Rows2 + (stone + 1));
                    System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                    textBlock.Text = StoneNames[stone];
                    ChartGrid.Children.Add(textBlock);

                    // Reassigning the variable does not affect the first cell, which is already in
                    // ChartGrid.Children.
                    textBlock = new TextBlock();
                    textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    textBlock.FontSize = fontSettings.TextSize23;
                    textBlock.FontFamily = fontSettings.TextFamily23;
                    System.Windows.Controls.Grid.SetRow(textBlock, Rows2 + (stone + 1));
                    System.Windows.Controls.Grid.SetColumn(textBlock, 1);
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                    // secondaryNames is read from index 0, unlike aize in the first guide, so nine
                    // entries suffice.
                    textBlock.Text = secondaryNames[stone];
                    ChartGrid.Children.Add(textBlock);
                }

                // add separator lines
                AddVerticalSeparators(ref ChartGrid, 0, Rows2 + (9 + 1), 1);
                // 1 + 1 is the two-column count. The vertical call's final 1 is the last column
                // index, and its row span is again 0 + (9 + 1) = 10.
                AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, 1 + 1, 1);

                // Rows2 + 9 = 9 is the last stone row.
                AddHorizontalSeparatorsFrom(ref ChartGrid, 1, 1 + 1, Rows2 + 9);
            }
            catch (Exception ex)
            {
                // Same reporting as the other guides: the message is shown and no exception
                // propagates.
                MessageBox.Show(ex.Message + " HowToWearStone2()");
            }

            #endregion "Remedy"
        }

        /// <summary>
        /// Builds a two-column table. Column 1 lists other stones, named through CellIndexes[stone]
        /// into StoneNames itself. Entries equal to 99 are skipped, and "---" is shown when all
        /// three are skipped.
        /// </summary>
        private void RenderStoneWearGuideThree()
        {

            #region Contradictory
            byte stone;
            // Declared once and reset at the top of each stone's pass, so no text carries over
            // between rows.
            string relatedStones = "";
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            try
            {
                // Clears the previous table so this layout starts empty.
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();

                viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

                // Two columns: stone name and the joined list of related stone names.
                ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

                int Rows = -1;
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());

                // StoneNames serves both as the row label and as the lookup for related stones.
                // Every CellIndexes value other than 99 must therefore be a valid StoneNames
                // index.
                StoneNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroAstFavStoneNm"), ref resources);
                HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tRemContradictory"), ref resources);

                // Header goes in row 0. Stone s is placed in row s + 1.
                int Rows2 = Rows + 1;
                {
                    for (int Cols = 0; Cols < 2; Cols++)
                    {
                        TextBlock textBlock = new TextBlock();
                        textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        textBlock.FontSize = fontSettings.TextSize22;
                        textBlock.FontFamily = fontSettings.TextFamily22;
                        System.Windows.Controls.Grid.SetRow(textBlock, Rows2);
                        System.Windows.Controls.Grid.SetColumn(textBlock, Cols);
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                        textBlock.Text = HeaderLabels[Cols];
                        ChartGrid.Children.Add(textBlock);
                    }
                }


                for (stone = 0; stone < 9; stone++)
                {

                    TextBlock textBlock = new TextBlock();
                    textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    textBlock.FontSize = fontSettings.TextSize23;
                    textBlock.FontFamily = fontSettings.TextFamily23;
                    System.Windows.Controls.Grid.SetRow(textBlock, Rows2 + (stone + 1));
                    System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                    textBlock.Text = StoneNames[stone];
                    ChartGrid.Children.Add(textBlock);

                    relatedStones = "";
                    // Three entries per stone are read, so each CellIndexes[stone] needs at least
                    // 3 entries.
                    for (byte part = 0; part < 3; part++)
                    {
                        // A 99 entry contributes nothing, neither a name nor a separator.
                        if (CellIndexes[stone][part] != 99)
                        {
                            relatedStones = relatedStones + "" + StoneNames[CellIndexes[stone][part]];
                            // A separator is added only when the next entry is also not 99, so
                            // none trails. For [4, 6, 99] the cell reads StoneNames[4], separator,
                            // space, StoneNames[6]. For [99, 4, 6] it reads StoneNames[4],
                            // separator, space, StoneNames[6].
                            if (part < 2 && CellIndexes[stone][part + 1] != 99)
                            {
                                relatedStones = relatedStones + DateSeparator + " ";
                            }
                        }
                    }
                    // Reached when all three entries are 99. The placeholder keeps the cell from
                    // being blank.
                    if (relatedStones == "")
                    {
                        relatedStones = relatedStones + "---";
                    }

                    // The cell is created after the text is fully built, so it receives the final
                    // joined string or the placeholder.
                    textBlock = new TextBlock();
                    textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    textBlock.FontSize = fontSettings.TextSize23;
                    textBlock.FontFamily = fontSettings.TextFamily23;
                    System.Windows.Controls.Grid.SetRow(textBlock, Rows2 + (stone + 1));
                    System.Windows.Controls.Grid.SetColumn(textBlock, 1);
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                    textBlock.Text = relatedStones;
                    ChartGrid.Children.Add(textBlock);
                }

                // add separator lines
                AddVerticalSeparators(ref ChartGrid, 0, Rows2 + (9 + 1), 1);
                // 1 + 1 matches the two columns, and the vertical call again spans the ten rows
                // with last column index 1.
                AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, 1 + 1, 1);

                // The span runs to row 9, the last stone row.
                AddHorizontalSeparatorsFrom(ref ChartGrid, 1, 1 + 1, Rows2 + 9);

            }
            catch (Exception ex)
            {
                // Shows the error message with a fixed tag. The method then returns, possibly
                // leaving a partly built grid.
                MessageBox.Show(ex.Message + " HowToWearStone3()");
            }
            #endregion Contradictory
        }

        /// <summary>
        /// Builds a two-column table. Column 1 joins fullPlanetNames entries chosen by up to four
        /// CellIndexes values per stone. This guide reads four entries per row, where the first and
        /// third guides read three.
        /// </summary>
        private void RenderStoneWearGuideFour()
        {

            #region "Items"
            byte stone;
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            try
            {
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();

                // Same ten-row, header-plus-nine layout as the other guides.
                viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

                ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

                int Rows = -1;
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());

                // HeaderLabels from this resource needs at least 2 entries, and StoneNames at
                // least 9.
                StoneNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroAstFavStoneNm"), ref resources);
                HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tRemItems"), ref resources);

                // Rows2 is 0, the header row. Stone s is placed in row s + 1.
                int Rows2 = Rows + 1;
                {
                    for (int Cols = 0; Cols < 2; Cols++)
                    {
                        TextBlock textBlock = new TextBlock();
                        textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        textBlock.FontSize = fontSettings.TextSize22;
                        textBlock.FontFamily = fontSettings.TextFamily22;
                        System.Windows.Controls.Grid.SetRow(textBlock, Rows2);
                        System.Windows.Controls.Grid.SetColumn(textBlock, Cols);
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                        textBlock.Text = HeaderLabels[Cols];
                        ChartGrid.Children.Add(textBlock);
                    }
                }

                // Nine stones, rows 1 through 9.
                for (stone = 0; stone < 9; stone++)
                {

                    TextBlock textBlock = new TextBlock();
                    textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    textBlock.FontSize = fontSettings.TextSize23;
                    textBlock.FontFamily = fontSettings.TextFamily23;
                    System.Windows.Controls.Grid.SetRow(textBlock, Rows2 + (stone + 1));
                    System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                    textBlock.Text = StoneNames[stone];
                    ChartGrid.Children.Add(textBlock);

                    // Declared inside the loop, so each stone starts with empty text.
                    String itemText = "";
                    // Reads indexes 0 to 3, so each CellIndexes[stone] needs at least 4 entries.
                    // Each non-99 value must index fullPlanetNames.
                    for (byte part = 0; part < 4; part++)
                    {
                        // 99 entries add no name.
                        if (CellIndexes[stone][part] != 99)
                        {
                            itemText = itemText + "" + fullPlanetNames[CellIndexes[stone][part]];
                        }
                        // Whether a separator is added depends on the entry after the current one.
                        // No space follows it, unlike the other guides. For [1, 2, 99, 99] the
                        // cell reads fullPlanetNames[1], separator, fullPlanetNames[2].
                        if (part < 3 && CellIndexes[stone][part + 1] != 99)
                        {
                            itemText = itemText + DateSeparator;
                        }
                    }

                    // Unlike the contradictory guide, no placeholder is substituted, so an all-99
                    // row leaves this cell empty.
                    textBlock = new TextBlock();
                    textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    textBlock.FontSize = fontSettings.TextSize23;
                    textBlock.FontFamily = fontSettings.TextFamily23;
                    System.Windows.Controls.Grid.SetRow(textBlock, Rows2 + (stone + 1));
                    System.Windows.Controls.Grid.SetColumn(textBlock, 1);
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                    textBlock.Text = itemText;
                    ChartGrid.Children.Add(textBlock);
                }

                // add separator lines
                AddVerticalSeparators(ref ChartGrid, 0, Rows2 + (9 + 1), 1);
                // 1 + 1 is the column count. The vertical call spans rows 0 to 10 exclusive and
                // ends at column index 1.
                AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, 1 + 1, 1);

                // The span ends at row Rows2 + 9 = 9, the final stone row.
                AddHorizontalSeparatorsFrom(ref ChartGrid, 1, 1 + 1, Rows2 + 9);

            }
            catch (Exception ex)
            {
                // Reports the failure by message box. No exception reaches the caller, and cells
                // added before the failure remain in the grid.
                MessageBox.Show(ex.Message + " HowToWearStone4()");
            }

            #endregion "Items"
        }
    }
}

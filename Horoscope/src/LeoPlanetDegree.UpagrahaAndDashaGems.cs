/*
 * Fills the shared ChartGrid with one of two tables. The first has six columns and thirteen rows:
 * a header, then twelve entries, each showing two labels, a sign name, a formatted longitude and
 * two planet names. The second is a single-column list of favourable gems, grouped in three-row
 * sections. Both methods first clear the grid's children, rows and columns, so whichever ran last
 * decides what the grid shows. Labels come from resource strings split by
 * GlobalState.ExpandTemplateSegments. Values are read from arrays and index tables that must be
 * filled before either method is called. Each method ends by drawing separator lines through
 * helper methods, and any exception is shown in a message box naming the method rather than
 * propagating.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPlanetDegree.xaml
    /// </summary>
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Rebuilds ChartGrid as a header row plus twelve data rows. Data row i reads index i from
        /// every per-row array, so SignIndices, Longitudes, PrimaryPlanets and SecondaryPlanets
        /// need at least twelve entries. RowOrdinals and RowValues need at least eleven. A shorter
        /// array throws inside the try, and the grid stays partly built because it was cleared
        /// first.
        /// </summary>
        private void DisplayUpagraha()
        {
            try
            {
                // Clearing children and both definition collections first keeps cells from the
                // gems table, or an earlier run, from overlapping the new layout.
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();
                var viewbox = new Viewbox();
                viewbox.Stretch = Stretch.Uniform;
                // Six equal columns: two label columns, then sign name, longitude and two planet
                // names, matching the column indexes 0 to 5 used below.
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                // row0 is the running row index. It starts at -1 so the first increment puts the
                // header on row 0, and after the data loop it ends at 12.
                var row0 = -1;
                // Thirteen rows are defined up front, one header row plus one for each of the
                // twelve loop iterations, so the loop never has to add a row.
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
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                // The expanded template must yield at least six segments, one per column header
                // read by the loop below.
                HeaderLabels = GlobalState
                    .ExpandTemplateSegments(
                        resources.GetString("tUpgraha")
                        , ref resources
                    );
                // Only segment 14 of the expanded header text is kept; it fills both label cells
                // of the twelfth data row.
                var s = GlobalState
                    .ExpandTemplateSegments(
                        resources.GetString("PrnAstroHeader")
                        , ref resources
                    )[14];
                row0 += 1;
                TextBlock textBlock;
                // Writes the header row, reading HeaderLabels[0] through HeaderLabels[5] into
                // columns 0 to 5.
                for (byte i = 0; i < 6; i += 1)
                {
                    textBlock = new TextBlock();
                    textBlock.Foreground = new
                        SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    textBlock.FontSize = fontSettings.TextSize22;
                    textBlock.FontFamily = fontSettings.TextFamily22;
                    Grid.SetRow(textBlock, row0);
                    Grid.SetColumn(textBlock, i);
                    textBlock.HorizontalAlignment =
                        HorizontalAlignment.Left;
                    textBlock.VerticalAlignment =
                        VerticalAlignment.Center;
                    // Every cell gets the same left and right margins, which keeps text in
                    // adjacent columns evenly spaced.
                    textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    textBlock.Text = HeaderLabels[i];
                    ChartGrid.Children.Add(textBlock);
                }
                // Picks the font size used only by the longitude column. SignIndex 0 or 11 keeps
                // the full TextSize23, and any other value uses three less. With TextSize23 at
                // 20.5, for example, the size is 20 for those two signs and 17 otherwise, since
                // the int cast drops the fraction.
                if (SignIndex == 0 || SignIndex == 11)
                {
                    TextFontSize = (int)fontSettings.TextSize23;
                }
                else
                {
                    TextFontSize = (int)(fontSettings.TextSize23 - 3);
                }
                // Receives the formatted longitude through the formatter's out parameter on each
                // iteration.
                string ato;
                // Fills data rows 1 to 12. Each iteration advances row0 first, so iteration i
                // writes row i + 1 and reads index i of the per-row arrays.
                for
                (
                    Byte i = 0
                    ; i < 12
                    ; i += 1
                )
                {
                    row0 += 1;
                    // Rows for i from 0 to 10 take their first two cells from RowOrdinals and
                    // RowValues. The last row (i == 11) shows the header segment s in both cells
                    // instead, so those two arrays are never read at index 11.
                    if (i < 11)
                    {
                        textBlock = new TextBlock();
                        textBlock.Foreground = new
                            SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                        textBlock.FontSize = fontSettings.TextSize21;
                        textBlock.FontFamily = fontSettings.TextFamily21;
                        Grid.SetRow(textBlock, row0);
                        Grid.SetColumn(textBlock, 0);
                        textBlock.HorizontalAlignment =
                            HorizontalAlignment.Left;
                        textBlock.VerticalAlignment =
                            VerticalAlignment.Center;
                        textBlock.Margin =
                            new Thickness(marginLeft, 0, marginRight, 0);
                        textBlock.Text = RowOrdinals[i];
                        ChartGrid.Children.Add(textBlock);
                        textBlock = new TextBlock();
                        textBlock.Foreground = new
                            SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        textBlock.FontSize = fontSettings.TextSize23;
                        textBlock.FontFamily = fontSettings.TextFamily23;
                        Grid.SetRow(textBlock, row0);
                        Grid.SetColumn(textBlock, 1);
                        textBlock.HorizontalAlignment =
                            HorizontalAlignment.Left;
                        textBlock.VerticalAlignment =
                            VerticalAlignment.Center;
                        textBlock.Margin =
                            new Thickness(marginLeft, 0, marginRight, 0);
                        textBlock.Text = RowValues[i];
                        ChartGrid.Children.Add(textBlock);
                    }
                    else
                    {
                        textBlock = new TextBlock();
                        textBlock.Foreground = new
                            SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                        textBlock.FontSize = fontSettings.TextSize21;
                        textBlock.FontFamily = fontSettings.TextFamily21;
                        Grid.SetRow(textBlock, row0);
                        Grid.SetColumn(textBlock, 0);
                        textBlock.HorizontalAlignment =
                            HorizontalAlignment.Left;
                        textBlock.VerticalAlignment =
                            VerticalAlignment.Center;
                        textBlock.Margin =
                            new Thickness(marginLeft, 0, marginRight, 0);
                        textBlock.Text = s;
                        ChartGrid.Children.Add(textBlock);
                        textBlock = new TextBlock();
                        textBlock.Foreground = new
                            SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        textBlock.FontSize = fontSettings.TextSize23;
                        textBlock.FontFamily = fontSettings.TextFamily23;
                        Grid.SetRow(textBlock, row0);
                        Grid.SetColumn(textBlock, 1);
                        textBlock.HorizontalAlignment =
                            HorizontalAlignment.Left;
                        textBlock.VerticalAlignment =
                            VerticalAlignment.Center;
                        textBlock.Margin =
                            new Thickness(marginLeft, 0, marginRight, 0);
                        textBlock.Text = s;
                        ChartGrid.Children.Add(textBlock);
                    }
                    textBlock = new TextBlock();
                    textBlock.Foreground = new
                        SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    textBlock.FontSize = fontSettings.TextSize23;
                    textBlock.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(textBlock, row0);
                    Grid.SetColumn(textBlock, 2);
                    textBlock.HorizontalAlignment =
                        HorizontalAlignment.Left;
                    textBlock.VerticalAlignment =
                        VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // SignIndices[i] selects the displayed name from aizh, so each of its twelve
                    // entries must be a valid index into aizh.
                    textBlock.Text = aizh[SignIndices[i]];
                    ChartGrid.Children.Add(textBlock);
                    // The longitude is formatted into ato before the cell that displays it is
                    // created.
                    degreeFormatter.FormatHourMinuteSecondRound(Longitudes[i], out ato);
                    textBlock = new TextBlock();
                    textBlock.Foreground = new
                        SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    // Uses the SignIndex-dependent size chosen above instead of TextSize23,
                    // together with its own font family.
                    textBlock.FontSize = TextFontSize;
                    textBlock.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(textBlock, row0);
                    Grid.SetColumn(textBlock, 3);
                    textBlock.HorizontalAlignment =
                        HorizontalAlignment.Left;
                    textBlock.VerticalAlignment =
                        VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    textBlock.Text = ato;
                    ChartGrid.Children.Add(textBlock);
                    textBlock = new TextBlock();
                    textBlock.Foreground = new
                        SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    textBlock.FontSize = fontSettings.TextSize23;
                    textBlock.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(textBlock, row0);
                    Grid.SetColumn(textBlock, 4);
                    textBlock.HorizontalAlignment =
                        HorizontalAlignment.Left;
                    textBlock.VerticalAlignment =
                        VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // PrimaryPlanets and SecondaryPlanets both index the same name table aizo,
                    // filling columns 4 and 5 of the row.
                    textBlock.Text = aizo[PrimaryPlanets[i]];
                    ChartGrid.Children.Add(textBlock);
                    textBlock = new TextBlock();
                    textBlock.Foreground = new
                        SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    textBlock.FontSize = fontSettings.TextSize23;
                    textBlock.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(textBlock, row0);
                    Grid.SetColumn(textBlock, 5);
                    textBlock.HorizontalAlignment =
                        HorizontalAlignment.Left;
                    textBlock.VerticalAlignment =
                        VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    textBlock.Text = aizo[SecondaryPlanets[i]];
                    ChartGrid.Children.Add(textBlock);
                }
                // After the loop, row0 + 1 is 13, the number of rows, and row + 1 is 6, the number
                // of columns. The separator helpers receive these counts, so changing the grid's
                // size means updating these values as well.
                var row = 5;
                AddVerticalSeparators(ref ChartGrid, 0, row0 + 1, row);
                // Index 0 in this array is the header row's index.
                AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, row + 1, 1);
                AddHorizontalSeparatorsFrom(ref ChartGrid, 1, row + 1, row0);
            }
            catch (Exception ex)
            {
                // Any failure, including an out-of-range index from the arrays above, is shown in
                // a message box tagged with the method name and is not rethrown.
                MessageBox.Show(ex.Message + " DispUpagraha()");
            }
        }

        /// <summary>
        /// Rebuilds ChartGrid as one column listing up to three favourable-gem sections, each a
        /// label row, a stone-name row and a row of gem symbols, followed by an optional extra list
        /// when RowCount exceeds 2. CellIndexes[n][0] picks the stone name, and CellIndexes[n][1]
        /// to [n][3] pick up to three symbols, where 0 means no symbol.
        /// </summary>
        private void DisplayDashaGems()
        {
            try
            {
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();
                var viewbox = new Viewbox();
                viewbox.Stretch = Stretch.Uniform;
                // A single column holds every cell. Ten rows are defined up front: nine for three
                // full sections plus one more.
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                // j is the running row index. It starts at -1 so the first increment lands on row
                // 0, and it reaches 8 when all three sections are written in full.
                var j = -1;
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
                // StoneNames is indexed by CellIndexes[n][0], and TableLabels by the section
                // number 0 to 2.
                StoneNames = GlobalState
                    .ExpandTemplateSegments(
                        resources.GetString("AstroAstFavStoneNm")
                        , ref resources
                    );
                TableLabels = GlobalState
                    .ExpandTemplateSegments(
                        resources.GetString("lFavourableGems")
                        , ref resources
                    );
                byte r;
                for
                (
                    r = 0
                    ; r < 3
                    ; r += 1
                )
                {
                    j += 1;
                    var textBlock = new TextBlock();
                    textBlock.Foreground = new
                        SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    textBlock.FontSize = fontSettings.TextSize21;
                    textBlock.FontFamily = fontSettings.TextFamily21;
                    Grid.SetRow(textBlock, j);
                    Grid.SetColumn(textBlock, 0);
                    textBlock.HorizontalAlignment =
                        HorizontalAlignment.Left;
                    textBlock.Text = TableLabels[r];
                    ChartGrid.Children.Add(textBlock);
                    // A stone index of 8 ends the whole loop right after that section's label is
                    // written. No stone or symbol row is added for that section, and later
                    // sections are skipped, but the RowCount block below still runs.
                    if (CellIndexes[r][0] == 8)
                    {
                        break;
                    }
                    j += 1;
                    textBlock = new TextBlock();
                    textBlock.Foreground = new
                        SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    textBlock.FontSize = fontSettings.TextSize23;
                    textBlock.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(textBlock, j);
                    Grid.SetColumn(textBlock, 0);
                    textBlock.HorizontalAlignment =
                        HorizontalAlignment.Left;
                    textBlock.Text = StoneNames[CellIndexes[r][0]];
                    ChartGrid.Children.Add(textBlock);
                    // Builds the symbol line from CellIndexes[r][1] to [r][3], skipping zeros and
                    // following each symbol with DateSeparator and a space.
                    var text = string.Empty;
                    for
                    (
                        byte t = 1
                        ; t <= 3
                        ; t += 1
                    )
                    {
                        if (CellIndexes[r][t] > 0)
                        {
                            text += GemSymbols[CellIndexes[r][t]];
                            text += string.Format
                                (
                                    "{0} "
                                    , DateSeparator
                                );
                        }
                    }
                    // Dropping the last two characters removes the trailing separator and space
                    // when DateSeparator is one character: symbols A and B with a comma give "A,
                    // B, " and then "A, B". If all three indexes are zero, the text is empty, the
                    // length passed is -2, and Substring throws into the catch below.
                    text = text.Substring
                    (
                        0
                        , text.Length - 2
                    );
                    j += 1;
                    textBlock = new TextBlock();
                    textBlock.Foreground = new
                        SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    textBlock.FontSize = fontSettings.TextSize23;
                    textBlock.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(textBlock, j);
                    Grid.SetColumn(textBlock, 0);
                    textBlock.HorizontalAlignment =
                        HorizontalAlignment.Left;
                    textBlock.Text = text;
                    ChartGrid.Children.Add(textBlock);
                }
                // Entries from index 3 up to RowCount inclusive are listed after a heading, so
                // CellIndexes needs at least RowCount + 1 entries. With RowCount of 2 or less this
                // block is skipped.
                if (RowCount > 2)
                {
                    // From here on each cell placed is matched by an added row, so the grid grows
                    // with the number of extra entries instead of relying on the ten initial rows.
                    ChartGrid.RowDefinitions.Add(new RowDefinition());
                    j += 1;
                    var textBlock = new TextBlock();
                    textBlock.Foreground = new
                        SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    textBlock.FontSize = fontSettings.TextSize21;
                    textBlock.FontFamily = fontSettings.TextFamily21;
                    Grid.SetRow(textBlock, j);
                    Grid.SetColumn(textBlock, 0);
                    textBlock.HorizontalAlignment =
                        HorizontalAlignment.Left;
                    // The heading is segment 1 of the expanded "lFavourabllepoints2" string,
                    // followed by TimeSeparator.
                    textBlock.Text = string
                        .Format
                        (
                            "{0}{1}"
                            , GlobalState
                                .ExpandTemplateSegments(
                                    resources.GetString
                                        (
                                            "lFavourabllepoints2"
                                        )
                                    , ref resources
                                )[1]
                            , TimeSeparator
                        );
                    ChartGrid.Children.Add(textBlock);
                    // y starts at 3 because CellIndexes entries 0 to 2 belong to the three
                    // sections above. Unlike the section loop, this loop does not stop on a stone
                    // index of 8.
                    var y = 3;
                    while
                    (
                        y <= RowCount
                    )
                    {
                        ChartGrid.RowDefinitions.Add
                            (
                                new RowDefinition()
                            );
                        j += 1;
                        textBlock = new TextBlock();
                        textBlock.Foreground = new
                            SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        textBlock.FontSize = fontSettings.TextSize23;
                        textBlock.FontFamily = fontSettings.TextFamily23;
                        Grid.SetRow(textBlock, j);
                        Grid.SetColumn(textBlock, 0);
                        textBlock.HorizontalAlignment =
                            HorizontalAlignment.Left;
                        textBlock.Text = StoneNames[
                            CellIndexes
                            [y][0]
                        ];
                        ChartGrid.Children.Add(textBlock);
                        // Same symbol-line construction and two-character trim as in the sections,
                        // with the same rule that at least one of CellIndexes[y][1] to [y][3] must
                        // be positive.
                        var text = string.Empty;
                        for
                        (
                            byte t = 1
                            ; t <= 3
                            ; t += 1
                        )
                        {
                            if (CellIndexes[y][t] > 0)
                            {
                                text +=
                                    GemSymbols[CellIndexes[y][t]];
                                text += string
                                    .Format
                                        (
                                            "{0} "
                                            , DateSeparator
                                        );
                            }
                        }
                        text = text.Substring
                            (
                                0
                                , text.Length - 2
                            );
                        ChartGrid.RowDefinitions.Add
                            (
                                new RowDefinition()
                            );
                        j += 1;
                        textBlock = new TextBlock();
                        textBlock.Foreground = new
                            SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        textBlock.FontSize = fontSettings.TextSize23;
                        textBlock.FontFamily = fontSettings.TextFamily23;
                        Grid.SetRow(textBlock, j);
                        Grid.SetColumn(textBlock, 0);
                        textBlock.HorizontalAlignment =
                            HorizontalAlignment.Left;
                        textBlock.Text = text;
                        ChartGrid.Children.Add(textBlock);
                        // Each pass writes two rows, so RowCount of 4, for example, adds entries 3
                        // and 4 as four rows after the heading.
                        y += 1;
                    }
                }
                // row + 1 is 1 in every call. The row positions are fixed, with 0, 3 and 6 being
                // where the section labels land when all three sections are written. Rows added
                // for RowCount above 2 get no separators from these calls.
                var row = 0;
                AddHorizontalSeparatorsFrom(ref ChartGrid, 1, row + 1, 3);
                AddHorizontalSeparatorsFrom(ref ChartGrid, 4, row + 1, 6);
                AddHorizontalSeparatorsFrom(ref ChartGrid, 6, row + 1, 8);
                AddHorizontalSeparators(
                    ref ChartGrid
                    , new int[] { 0, 3, 6 }
                    , row + 1, 3
                );
            }
            catch (Exception ex)
            {
                // Errors are shown in a message box tagged with the method name. The grid keeps
                // whatever cells were added before the failure.
                MessageBox.Show(ex.Message + " DashaGems()");
            }
        }
    }
}

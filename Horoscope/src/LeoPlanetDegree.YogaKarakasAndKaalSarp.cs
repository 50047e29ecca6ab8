/*
 * Builds three table views inside the shared ChartGrid of the LeoPlanetDegree control. The first
 * is a nine-row summary with a label, a percentage and joined symbols in each row. The second is
 * an 11-column detail matrix under a header row. The third is a short serpent-axis summary. Each
 * method first clears ChartGrid's children, rows and columns, so the method that ran last owns the
 * grid, and then rebuilds it from arrays and fields held elsewhere in the class. Text is placed
 * with the Grid.SetRow and Grid.SetColumn attached properties, and any exception, such as an index
 * outside one of those arrays, is caught and shown in a message box, which can leave the grid
 * partly built.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Resources;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPlanetDegree.xaml
    /// </summary>
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Fills a three-column, nine-row table with one row for each W from 1 to 9. Column 0 shows
        /// aizg[W], column 1 shows fingerIndexes[W - 1] with a percent sign, and column 2 shows two
        /// or three GemSymbols entries joined by DateSeparator. aizg is read 1-based while
        /// fingerIndexes and ajie are read 0-based, so aizg needs at least ten entries and the
        /// other two need nine.
        /// </summary>
        void PrintYogaKarakas2()
        {
            try
            {
                // Clearing children, rows and columns removes everything the previous view put in
                // the shared grid. Without it, old text blocks would stay in place and overlap the
                // new table.
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();

                Viewbox vb = new Viewbox();
                vb.Stretch = Stretch.Uniform;

                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

                // rowIndex starts at -1 and is raised before each row is filled, so the first row
                // lands at index 0 and the value is 8 after the ninth pass.
                int rowIndex = -1;
                // Nine row definitions match the nine loop passes. New RowDefinitions default to
                // star height, so the rows share the available height equally.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                // Signs 0 and 11 use TextSize23 for the percentage column, and every other sign
                // uses three less. For example, a TextSize23 of 20 gives 20 for sign 11 and 17 for
                // sign 5. The int cast drops any fraction.
                if ((SignIndex == 0) || (SignIndex == 11))
                    TextFontSize = (int)fontSettings.TextSize23;
                else
                    TextFontSize = (int)(fontSettings.TextSize23 - 3);

                for (byte W = 1; W <= 9; W++)
                {
                    rowIndex++;
                    TextBlock t1 = new TextBlock();
                    t1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    t1.FontSize = fontSettings.TextSize21;
                    t1.FontFamily = fontSettings.TextFamily21;
                    Grid.SetRow(t1, rowIndex);
                    Grid.SetColumn(t1, 0);
                    t1.HorizontalAlignment = HorizontalAlignment.Left;
                    t1.VerticalAlignment = VerticalAlignment.Center;
                    t1.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // aizg is indexed by W itself, from 1 to 9, so its entry 0 is never read here.
                    t1.Text = aizg[W];
                    ChartGrid.Children.Add(t1);

                    TextBlock t2 = new TextBlock();
                    t2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    t2.FontSize = TextFontSize;
                    t2.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(t2, rowIndex);
                    Grid.SetColumn(t2, 1);
                    t2.HorizontalAlignment = HorizontalAlignment.Left;
                    t2.VerticalAlignment = VerticalAlignment.Center;
                    t2.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // Concatenating with "%" turns the entry into text, so a value of 45 shows as
                    // "45%".
                    t2.Text = fingerIndexes[W - 1] + "%";
                    ChartGrid.Children.Add(t2);

                    // ajie[W - 1] holds three indexes into GemSymbols. The first two are always
                    // shown, and the third is appended only when it is above zero, so 0 in slot 2
                    // means there is no third symbol. For example, {3, 7, 0} gives GemSymbols[3],
                    // DateSeparator, GemSymbols[7], and {3, 7, 2} adds DateSeparator and
                    // GemSymbols[2]. A 0 in slots 0 or 1 still reads GemSymbols[0].
                    string s = GemSymbols[ajie[W - 1][0]];
                    s += DateSeparator;
                    s += GemSymbols[ajie[W - 1][1]];
                    if (ajie[W - 1][2] > 0)
                    {
                        s += DateSeparator;
                        s += GemSymbols[ajie[W - 1][2]];
                    }
                    TextBlock t3 = new TextBlock();
                    t3.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    t3.FontSize = fontSettings.TextSize23;
                    t3.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(t3, rowIndex);
                    Grid.SetColumn(t3, 2);
                    t3.HorizontalAlignment = HorizontalAlignment.Left;
                    t3.VerticalAlignment = VerticalAlignment.Center;
                    t3.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    t3.Text = s;
                    ChartGrid.Children.Add(t3);
                }

                int j0w = 2;

                // After the loop rowIndex is 8, so rowIndex + 1 covers all nine planet rows. j0w is the last
                // column index, which is 2 for three columns.
                AddVerticalSeparators(ref ChartGrid, 0, rowIndex + 1, j0w);
                // Horizontal separators run from row 0 through row rowIndex (8), spanning j0w + 1, or
                // three, columns.
                AddHorizontalSeparatorsFrom(ref ChartGrid, 0, j0w + 1, rowIndex);


            }
            catch (Exception e)
            {
                // Both table methods append the same " PrintYogaKarakas()" text, so the message
                // alone does not tell which one failed. Any rows added before the failure stay in
                // the grid.
                MessageBox.Show(e.Message + " PrintYogaKarakas()");
            }

        }

        /// <summary>
        /// Builds a ten-row, eleven-column matrix. Row 0 is a header, and rows 1 to 9 hold one
        /// planet each. Columns 0 and 1 hold the planet name and its ChartValues entry, and columns
        /// 2 to 10 hold a 9 by 9 block of CellIndexes headed by aizg[1] through aizg[9].
        /// </summary>
        void PrintYogaKarakasDetails()
        {
            try
            {
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();

                Viewbox viewbox1 = new Viewbox();
                viewbox1.Stretch = Stretch.Uniform;
                // Eleven columns give two label columns plus nine for the matrix. Matrix entry w
                // goes to column w + 1, so w = 9 lands in column 10, the last one.
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

                int rowIndex = -1;
                // Ten rows give the header plus the nine planet rows.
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

                // HeaderLabels is split from the tYogaKarka resource by ExpandTemplateSegments.
                // Only entries 4 and 5 are read here, so the list needs at least six entries or
                // the catch block fires.
                HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tYogaKarka"), ref resources);
                // rowIndex becomes 0 and stays there while both header cells and the nine column
                // headings are placed.
                rowIndex++;

                TextBlock t1 = new TextBlock();
                t1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                t1.FontSize = fontSettings.TextSize22;
                t1.FontFamily = fontSettings.TextFamily22;
                Grid.SetRow(t1, rowIndex);
                Grid.SetColumn(t1, 0);
                t1.HorizontalAlignment = HorizontalAlignment.Left;
                t1.VerticalAlignment = VerticalAlignment.Center;
                t1.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                t1.Text = HeaderLabels[4];
                ChartGrid.Children.Add(t1);

                TextBlock t2 = new TextBlock();
                t2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                t2.FontSize = fontSettings.TextSize22;
                t2.FontFamily = fontSettings.TextFamily22;
                Grid.SetRow(t2, rowIndex);
                Grid.SetColumn(t2, 1);
                t2.HorizontalAlignment = HorizontalAlignment.Left;
                t2.VerticalAlignment = VerticalAlignment.Center;
                t2.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                t2.Text = HeaderLabels[5];
                ChartGrid.Children.Add(t2);

                // Column headings reuse the aizg labels, with W = 1 going to column 2 and W = 9 to
                // column 10, the same columns the matrix cells use below.
                for (byte W = 1; W <= 9; W++)
                {
                    TextBlock t3 = new TextBlock();
                    t3.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    t3.FontSize = fontSettings.TextSize23;
                    t3.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(t3, rowIndex);
                    Grid.SetColumn(t3, W + 1);
                    t3.HorizontalAlignment = HorizontalAlignment.Left;
                    t3.VerticalAlignment = VerticalAlignment.Center;
                    t3.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    t3.Text = aizg[W];
                    ChartGrid.Children.Add(t3);
                }

                // Uses the same sign-dependent size choice as the summary table, applied to the
                // value and matrix cells.
                if ((SignIndex == 0) || (SignIndex == 11))
                    TextFontSize = (int)fontSettings.TextSize23;
                else
                    TextFontSize = (int)(fontSettings.TextSize23 - 3);

                for (byte W = 1; W <= 9; W++)
                {
                    // rowIndex runs from 1 to 9 over the planet rows, one step below the header.
                    rowIndex++;
                    TextBlock t1q = new TextBlock();
                    t1q.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    t1q.FontSize = fontSettings.TextSize21;
                    t1q.FontFamily = fontSettings.TextFamily21;
                    Grid.SetRow(t1q, rowIndex);
                    Grid.SetColumn(t1q, 0);
                    t1q.HorizontalAlignment = HorizontalAlignment.Left;
                    t1q.VerticalAlignment = VerticalAlignment.Center;
                    t1q.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // RasiIndexes gives, for each display row, the index into planetNames. Row order
                    // therefore follows RasiIndexes, not the planet numbering.
                    t1q.Text = planetNames[RasiIndexes[W - 1]];
                    ChartGrid.Children.Add(t1q);

                    TextBlock t2q = new TextBlock();
                    t2q.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    t2q.FontSize = TextFontSize;
                    t2q.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(t2q, rowIndex);
                    Grid.SetColumn(t2q, 1);
                    t2q.HorizontalAlignment = HorizontalAlignment.Left;
                    t2q.VerticalAlignment = VerticalAlignment.Center;
                    t2q.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // Only the name in column 0 goes through RasiIndexes. ChartValues and
                    // CellIndexes are read by W - 1 directly, so they must already be in the same
                    // display order as RasiIndexes.
                    t2q.Text = ChartValues[W - 1];
                    ChartGrid.Children.Add(t2q);

                    for (byte w = 1; w <= 9; w++)
                    {
                        TextBlock t8 = new TextBlock();
                        t8.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        t8.FontSize = TextFontSize;
                        t8.FontFamily = fontSettings.TextFamily25;
                        Grid.SetRow(t8, rowIndex);
                        Grid.SetColumn(t8, w + 1);
                        t8.HorizontalAlignment = HorizontalAlignment.Left;
                        t8.VerticalAlignment = VerticalAlignment.Center;
                        t8.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                        // CellIndexes is read row by row. For example, W = 3 and w = 5 read
                        // CellIndexes[2][4] into row 3, column 6. Adding "" turns the value into
                        // text.
                        t8.Text = CellIndexes[W - 1][w - 1] + "";
                        ChartGrid.Children.Add(t8);
                    }
                }

                // kha is the last column index, so kha + 1 is the column count of 11.
                int kha = 10;

                AddVerticalSeparators(ref ChartGrid, 0, rowIndex + 1, kha);
                // firstRows has one entry left at its default of 0, the index of the header row.
                int[] firstRows = new int[1];
                AddHorizontalSeparators(ref ChartGrid, firstRows, kha + 1, 1);

                // The separators for the planet rows start at row 1, after the header that was
                // handled just above, and run to rowIndex, which is 9.
                AddHorizontalSeparatorsFrom(ref ChartGrid, 1, kha + 1, rowIndex);


            }
            catch (Exception e)
            {
                // The message carries the same suffix as the summary table's handler.
                MessageBox.Show(e.Message + " PrintYogaKarakas()");
            }
        }

        /// <summary>
        /// Shows the serpent-axis summary: a heading, then either one fixed line or the lunar
        /// mansion followed by the lines chosen by padaStep. TableLabels is filled from the lKaalSarp
        /// resource. It must have at least seven entries for cases 5 and 6, and two entries when
        /// sarpCode is 74.
        /// </summary>
        void PrintKaalSarpYoga()
        {
            try
            {
                // The same full reset as the other views, so no header or matrix cells survive
                // into this summary.
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();

                Viewbox viewbox1 = new Viewbox();
                viewbox1.Stretch = Stretch.Uniform;
                // Column 0 holds the heading and the padaStep lines, and column 1 holds the
                // mansion name.
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

                int rowIndex = -1;
                // Only two rows are defined at first. That is enough for the heading plus either
                // the sarpCode 74 line or the mansion row. Rows for padaStep lines are added at
                // the end.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                // TableLabels is rebuilt from the lKaalSarp resource on every call, replacing
                // whatever list it held before.
                TableLabels = GlobalState.ExpandTemplateSegments(resources.GetString("lKaalSarp"), ref resources);

                rowIndex++;
                TextBlock t1 = new TextBlock();
                t1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                t1.FontSize = fontSettings.TextSize22;
                t1.FontFamily = fontSettings.TextFamily22;

                Grid.SetRow(t1, rowIndex);
                Grid.SetColumn(t1, 0);
                // Spanning both columns lets the heading use the full width instead of being
                // confined to column 0.
                Grid.SetColumnSpan(t1, 2);
                t1.HorizontalAlignment = HorizontalAlignment.Left;
                t1.Text = TableLabels[0];
                ChartGrid.Children.Add(t1);

                // When sarpCode is 74, only TableLabels[1] is shown under the heading, and the method
                // returns before the mansion and padaStep lines are added.
                if (sarpCode == 74)
                {
                    // This line also spans both columns. It lands on row 1, which already exists,
                    // so the early return needs no extra row definitions.
                    rowIndex++;
                    TextBlock t2 = new TextBlock();
                    t2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    t2.FontSize = fontSettings.TextSize21;
                    t2.FontFamily = fontSettings.TextFamily21;

                    Grid.SetRow(t2, rowIndex);
                    Grid.SetColumn(t2, 0);
                    Grid.SetColumnSpan(t2, 2);
                    t2.HorizontalAlignment = HorizontalAlignment.Left;
                    t2.Text = TableLabels[1];
                    ChartGrid.Children.Add(t2);
                    return;
                }

                // The mansion goes to row 1, column 1, and column 0 of that row stays empty.
                rowIndex++;
                TextBlock t3 = new TextBlock();
                t3.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                t3.FontSize = fontSettings.TextSize23;
                t3.FontFamily = fontSettings.TextFamily23;

                Grid.SetRow(t3, rowIndex);
                Grid.SetColumn(t3, 1);
                t3.HorizontalAlignment = HorizontalAlignment.Left;
                // RahuNakshatra is 1-based. A value of 0 or one above the length of nakshatraNames throws,
                // and the exception is shown in the message box.
                t3.Text = nakshatraNames[RahuNakshatra - 1];
                ChartGrid.Children.Add(t3);

                // Each padaStep from 1 to 6 adds one or two TableLabels lines in column 0. Some lines are
                // shared between cases: TableLabels[5] is used by cases 4, 5 and 6, and TableLabels[3] by cases
                // 2 and 6. Any other value adds nothing after the mansion row.
                switch (padaStep)
                {
                    // A single line in row 2.
                    case 1:
                        rowIndex++;
                        t1 = new TextBlock();
                        t1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                        t1.FontSize = fontSettings.TextSize21;
                        t1.FontFamily = fontSettings.TextFamily21;

                        Grid.SetRow(t1, rowIndex);
                        Grid.SetColumn(t1, 0);
                        t1.HorizontalAlignment = HorizontalAlignment.Left;
                        t1.Text = TableLabels[2];
                        ChartGrid.Children.Add(t1);
                        break;
                    // Two lines in rows 2 and 3, TableLabels[2] then TableLabels[3], making
                    // rowIndex 3.
                    case 2:
                        rowIndex++;
                        t1 = new TextBlock();
                        t1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                        t1.FontSize = fontSettings.TextSize21;
                        t1.FontFamily = fontSettings.TextFamily21;

                        Grid.SetRow(t1, rowIndex);
                        Grid.SetColumn(t1, 0);
                        t1.HorizontalAlignment = HorizontalAlignment.Left;
                        t1.Text = TableLabels[2];
                        ChartGrid.Children.Add(t1);

                        rowIndex++;
                        t1 = new TextBlock();
                        t1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                        t1.FontSize = fontSettings.TextSize21;
                        t1.FontFamily = fontSettings.TextFamily21;

                        Grid.SetRow(t1, rowIndex);
                        Grid.SetColumn(t1, 0);
                        t1.HorizontalAlignment = HorizontalAlignment.Left;
                        t1.Text = TableLabels[3];
                        ChartGrid.Children.Add(t1);
                        break;
                    // A single line in row 2 with TableLabels[4], which no other case uses.
                    case 3:
                        rowIndex++;
                        t1 = new TextBlock();
                        t1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                        t1.FontSize = fontSettings.TextSize21;
                        t1.FontFamily = fontSettings.TextFamily21;

                        Grid.SetRow(t1, rowIndex);
                        Grid.SetColumn(t1, 0);
                        t1.HorizontalAlignment = HorizontalAlignment.Left;
                        t1.Text = TableLabels[4];
                        ChartGrid.Children.Add(t1);
                        break;
                    // A single line in row 2 with TableLabels[5].
                    case 4:
                        rowIndex++;
                        t1 = new TextBlock();
                        t1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                        t1.FontSize = fontSettings.TextSize21;
                        t1.FontFamily = fontSettings.TextFamily21;

                        Grid.SetRow(t1, rowIndex);
                        Grid.SetColumn(t1, 0);
                        t1.HorizontalAlignment = HorizontalAlignment.Left;
                        t1.Text = TableLabels[5];
                        ChartGrid.Children.Add(t1);
                        break;
                    // Rows 2 and 3 get TableLabels[5] then TableLabels[6]. This is the only case
                    // that reads entry 6.
                    case 5:
                        rowIndex++;
                        t1 = new TextBlock();
                        t1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                        t1.FontSize = fontSettings.TextSize21;
                        t1.FontFamily = fontSettings.TextFamily21;

                        Grid.SetRow(t1, rowIndex);
                        Grid.SetColumn(t1, 0);
                        t1.HorizontalAlignment = HorizontalAlignment.Left;
                        t1.Text = TableLabels[5];
                        ChartGrid.Children.Add(t1);

                        rowIndex++;
                        t1 = new TextBlock();
                        t1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                        t1.FontSize = fontSettings.TextSize21;
                        t1.FontFamily = fontSettings.TextFamily21;

                        Grid.SetRow(t1, rowIndex);
                        Grid.SetColumn(t1, 0);
                        t1.HorizontalAlignment = HorizontalAlignment.Left;
                        t1.Text = TableLabels[6];
                        ChartGrid.Children.Add(t1);
                        break;
                    // Rows 2 and 3 get TableLabels[5] then TableLabels[3], so entry 3 comes after
                    // entry 5 here, unlike case 2.
                    case 6:
                        rowIndex++;
                        t1 = new TextBlock();
                        t1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                        t1.FontSize = fontSettings.TextSize21;
                        t1.FontFamily = fontSettings.TextFamily21;

                        Grid.SetRow(t1, rowIndex);
                        Grid.SetColumn(t1, 0);
                        t1.HorizontalAlignment = HorizontalAlignment.Left;
                        t1.Text = TableLabels[5];
                        ChartGrid.Children.Add(t1);

                        rowIndex++;
                        t1 = new TextBlock();
                        t1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                        t1.FontSize = fontSettings.TextSize21;
                        t1.FontFamily = fontSettings.TextFamily21;

                        Grid.SetRow(t1, rowIndex);
                        Grid.SetColumn(t1, 0);
                        t1.HorizontalAlignment = HorizontalAlignment.Left;
                        t1.Text = TableLabels[3];
                        ChartGrid.Children.Add(t1);
                        break;
                }
                // Adds rows until the count exceeds rowIndex, so every row used above has a
                // definition. For example, padaStep 2 leaves rowIndex at 3, so rows 2 and 3 are
                // added for a count of 4. padaStep 1, 3 or 4 adds one row, and any other value
                // adds none. Without this, Grid would put out-of-range children into its last row,
                // where they would overlap.
                while (ChartGrid.RowDefinitions.Count <= rowIndex)
                    ChartGrid.RowDefinitions.Add(new RowDefinition());
            }
            catch (Exception e)
            {
                // Errors such as a short TableLabels list or an out-of-range RahuNakshatra are
                // shown here, after the heading and any earlier lines have already been added.
                MessageBox.Show(e.Message + " GetKaalSarpYogaSummary()");
            }

        }
    }
}

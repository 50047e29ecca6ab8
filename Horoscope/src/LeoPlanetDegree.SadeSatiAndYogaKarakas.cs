/*
 * Fills ChartGrid with one of two tables built from data the control already holds: Sadesati rows
 * read from ajid, or planet names picked through ajie and cycleSignsB. Each method first clears
 * the grid's children, rows and columns and defines a fixed grid. It then loads its labels from
 * resources through GlobalState.ExpandTemplateSegments into the shared HeaderLabels field, and
 * places TextBlocks cell by cell with a Row counter that starts at -1 and is raised before each
 * new row. Fonts and colours come from fontSettings and GlobalState.FontScheme, and margins from
 * marginLeft and marginRight. After the cells are placed, each method passes the grid and its row
 * bounds to the separator helpers, and any exception is caught and shown in a message box.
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
        /// Draws the Sadesati table for ajid rows 1 through 5 in one of two layouts: three date
        /// spans per entry, or a type, result and area table. SecondTAbNo chooses the layout. Row 0
        /// of ajid is never read, so ajid needs at least six rows. The method reads SignIndex,
        /// SecondTAbNo, ajid, resultNames and areaNames as they stand at the call, and it
        /// overwrites HeaderLabels, TableLabels and TextFontSize.
        /// </summary>
        void PrintSadesati2()
        {
            byte i;
            Viewbox vb;
            TextBlock _tb;
            int Row;
            string Prefix;
            string d1, d2, d3;

            try
            {
                // All three collections are emptied first, so a repeat call starts from a bare
                // grid instead of stacking new cells and definitions on top of the previous table.
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();

                vb = new Viewbox();
                vb.Stretch = Stretch.Uniform;
                // The date view fills only column 0 (type label) and column 1 (spans). The result
                // view uses all three columns for type, result and area.
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

                Row = -1;
                // Twenty rows are exactly what the date view needs: five entries times four rows
                // each, so Row ends at 19. The result view fills only rows 0 to 5. The other rows
                // stay defined and, being star-sized by default, still share the height, so each
                // used row gets a twentieth of the grid in both views.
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
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                // TableLabels is indexed by the 1-based TypeOfSadesati value minus one. The result
                // view needs HeaderLabels to hold at least six entries, because it reads entries
                // 3, 4 and 5.
                HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tSadesati"), ref resources);
                TableLabels = GlobalState.ExpandTemplateSegments(resources.GetString("lSadesati"), ref resources);

                // TextFontSize is used only for the date-span cells; the result view uses
                // TextSize23 directly. For any sign other than 0 or 11, three points are taken off
                // before the int cast truncates. For example, a TextSize23 of 20.5 gives 17.
                if (SignIndex == 0 || SignIndex == 11)
                    TextFontSize = (int)fontSettings.TextSize23;
                else
                    TextFontSize = (int)(fontSettings.TextSize23 - 3);

                // Prefix starts empty, but every path that reads it first sets it inside the
                // branch below. The result view never uses it.
                Prefix = "";

                // SecondTAbNo picks the view. Values 0 to 2 show the date spans of the first, second or
                // third cycle, by prefixing the column names with "I", "II" or "III". A value of 3
                // shows results and areas. Any other value draws no cells but still draws the
                // separators.
                if (SecondTAbNo < 3)
                {
                    // The prefix becomes part of the column name, so SecondTAbNo 1 reads columns such as
                    // "IICycleFromDate".
                    if (SecondTAbNo == 0)
                        Prefix = "I";
                    else if (SecondTAbNo == 1)
                        Prefix = "II";
                    else
                        Prefix = "III";

                    // Each pass writes four rows: the type label in column 0, then three span
                    // lines in column 1 on the next three rows. After i reaches 5, Row is 19, the
                    // last defined row.
                    for (i = 1; i <= 5; i++)
                    {
                        // Row is raised before each cell is placed. Starting from -1, the first
                        // label of the first pass therefore lands on row 0.
                        Row++;
                        _tb = new TextBlock();
                        _tb.FontSize = fontSettings.TextSize21;
                        _tb.FontFamily = fontSettings.TextFamily21;
                        Grid.SetRow(_tb, Row);
                        Grid.SetColumn(_tb, 0);
                        _tb.HorizontalAlignment = HorizontalAlignment.Left;
                        _tb.VerticalAlignment = VerticalAlignment.Center;
                        _tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                        // TypeOfSadesati is stored 1-based while TableLabels is indexed from 0, so a
                        // value of 1 picks TableLabels[0]; a zero or missing value would index -1 and end
                        // in the catch below.
                        _tb.Text = TableLabels[System.Convert.ToInt32(ajid.Rows[i]["TypeOfSadesati"]) - 1];
                        ChartGrid.Children.Add(_tb);

                        // The ToDate1 and ToDate2 columns mark where a cycle is broken into parts.
                        // They are compared as text after ToString, so only a value that prints
                        // exactly as "0" counts as no break. With CycleToDate1 equal to "0", d1
                        // becomes CycleFromDate + "-" + CycleToDate, and both other lines show the
                        // dashed placeholder.
                        if (ajid.Rows[i][Prefix + "CycleToDate1"].ToString() == "0")
                        {
                            d1 = ajid.Rows[i][Prefix + "CycleFromDate"].ToString() + "-" +
                            ajid.Rows[i][Prefix + "CycleToDate"].ToString();
                            d2 = "--------------------------";
                            d3 = "--------------------------";
                        }
                        else
                        {
                            // CycleToDate2 is checked only once CycleToDate1 holds a break. With
                            // ToDate2 "0", the cycle has two parts: FromDate to ToDate1, then
                            // FromDate1 to the overall ToDate.
                            if (ajid.Rows[i][Prefix + "CycleToDate2"].ToString() == "0")
                            {
                                d1 = ajid.Rows[i][Prefix + "CycleFromDate"].ToString() + "-" +
                                ajid.Rows[i][Prefix + "CycleToDate1"].ToString();
                                d2 = ajid.Rows[i][Prefix + "CycleFromDate1"].ToString() + "-" +
                                ajid.Rows[i][Prefix + "CycleToDate"].ToString();
                                d3 = "--------------------------";
                            }
                            else
                            {
                                // Three parts chain CycleFromDate to ToDate1, FromDate1 to
                                // ToDate2, and FromDate2 to CycleToDate. In every case, the
                                // overall CycleFromDate opens the first part and CycleToDate
                                // closes the last part that holds dates.
                                d1 = ajid.Rows[i][Prefix + "CycleFromDate"].ToString() + "-" +
                                ajid.Rows[i][Prefix + "CycleToDate1"].ToString();
                                d2 = ajid.Rows[i][Prefix + "CycleFromDate1"].ToString() + "-" +
                                ajid.Rows[i][Prefix + "CycleToDate2"].ToString();
                                d3 = ajid.Rows[i][Prefix + "CycleFromDate2"].ToString() + "-" +
                                ajid.Rows[i][Prefix + "CycleToDate"].ToString();
                            }
                        }

                        // The three span lines follow the label, one row lower each. Unused parts
                        // still get a row holding the dashes, so every entry takes exactly four
                        // rows and the next label stays aligned.
                        Row++;
                        _tb = new TextBlock();
                        _tb.FontSize = TextFontSize;
                        _tb.FontFamily = fontSettings.TextFamily25;
                        Grid.SetRow(_tb, Row);
                        Grid.SetColumn(_tb, 1);
                        _tb.HorizontalAlignment = HorizontalAlignment.Center;
                        _tb.VerticalAlignment = VerticalAlignment.Center;
                        _tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        _tb.Text = d1;
                        ChartGrid.Children.Add(_tb);

                        Row++;
                        _tb = new TextBlock();
                        _tb.FontSize = TextFontSize;
                        _tb.FontFamily = fontSettings.TextFamily25;
                        Grid.SetRow(_tb, Row);
                        Grid.SetColumn(_tb, 1);
                        _tb.HorizontalAlignment = HorizontalAlignment.Center;
                        _tb.VerticalAlignment = VerticalAlignment.Center;
                        _tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        _tb.Text = d2;
                        ChartGrid.Children.Add(_tb);

                        Row++;
                        _tb = new TextBlock();
                        _tb.FontSize = TextFontSize;
                        _tb.FontFamily = fontSettings.TextFamily25;
                        Grid.SetRow(_tb, Row);
                        Grid.SetColumn(_tb, 1);
                        _tb.HorizontalAlignment = HorizontalAlignment.Center;
                        _tb.VerticalAlignment = VerticalAlignment.Center;
                        _tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        _tb.Text = d3;
                        ChartGrid.Children.Add(_tb);
                    }
                }
                else if (SecondTAbNo == 3)
                {
                    // Row becomes 0 here, so the three column headings share the top row. The five
                    // data rows then follow on rows 1 to 5.
                    Row++;
                    _tb = new TextBlock();
                    _tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    _tb.FontSize = fontSettings.TextSize22;
                    _tb.FontFamily = fontSettings.TextFamily22;
                    Grid.SetRow(_tb, Row);
                    Grid.SetColumn(_tb, 0);
                    _tb.HorizontalAlignment = HorizontalAlignment.Left;
                    _tb.VerticalAlignment = VerticalAlignment.Center;
                    _tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // HeaderLabels[3] heads the type column in this view because SecondTAbNo equals 3 in
                    // this branch. Entries 4 and 5 head the result and area columns.
                    _tb.Text = HeaderLabels[SecondTAbNo];
                    ChartGrid.Children.Add(_tb);

                    _tb = new TextBlock();
                    _tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    _tb.FontSize = fontSettings.TextSize22;
                    _tb.FontFamily = fontSettings.TextFamily22;
                    Grid.SetRow(_tb, Row);
                    Grid.SetColumn(_tb, 1);
                    _tb.HorizontalAlignment = HorizontalAlignment.Left;
                    _tb.VerticalAlignment = VerticalAlignment.Center;
                    _tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    _tb.Text = HeaderLabels[4];
                    ChartGrid.Children.Add(_tb);

                    _tb = new TextBlock();
                    _tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    _tb.FontSize = fontSettings.TextSize22;
                    _tb.FontFamily = fontSettings.TextFamily22;
                    Grid.SetRow(_tb, Row);
                    Grid.SetColumn(_tb, 2);
                    _tb.HorizontalAlignment = HorizontalAlignment.Left;
                    _tb.VerticalAlignment = VerticalAlignment.Center;
                    _tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    _tb.Text = HeaderLabels[5];
                    ChartGrid.Children.Add(_tb);

                    // Each ajid row fills one grid row across all three columns, because Row is
                    // raised only once per pass. After the loop, Row is 5.
                    for (i = 1; i <= 5; i++)
                    {
                        Row++;
                        _tb = new TextBlock();
                        _tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                        _tb.FontSize = fontSettings.TextSize21;
                        _tb.FontFamily = fontSettings.TextFamily21;
                        Grid.SetRow(_tb, Row);
                        Grid.SetColumn(_tb, 0);
                        _tb.HorizontalAlignment = HorizontalAlignment.Left;
                        _tb.VerticalAlignment = VerticalAlignment.Center;
                        _tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                        _tb.Text = TableLabels[System.Convert.ToInt32(ajid.Rows[i]["TypeOfSadesati"]) - 1];
                        ChartGrid.Children.Add(_tb);

                        _tb = new TextBlock();
                        _tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        _tb.FontSize = fontSettings.TextSize23;
                        _tb.FontFamily = fontSettings.TextFamily23;
                        Grid.SetRow(_tb, Row);
                        Grid.SetColumn(_tb, 1);
                        _tb.HorizontalAlignment = HorizontalAlignment.Left;
                        _tb.VerticalAlignment = VerticalAlignment.Center;
                        _tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                        // Result and Area are 1-based like TypeOfSadesati. A stored Result of 2
                        // shows resultNames[1], and a zero value indexes -1 and ends in the catch.
                        _tb.Text = resultNames[System.Convert.ToInt32(ajid.Rows[i]["Result"]) - 1];
                        ChartGrid.Children.Add(_tb);

                        _tb = new TextBlock();
                        _tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        _tb.FontSize = fontSettings.TextSize23;
                        _tb.FontFamily = fontSettings.TextFamily23;
                        Grid.SetRow(_tb, Row);
                        Grid.SetColumn(_tb, 2);
                        _tb.HorizontalAlignment = HorizontalAlignment.Left;
                        _tb.VerticalAlignment = VerticalAlignment.Center;
                        _tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                        _tb.Text = areaNames[System.Convert.ToInt32(ajid.Rows[i]["Area"]) - 1];
                        ChartGrid.Children.Add(_tb);
                    }
                }

                // arRow is a new single-element array, so it holds only row 0. That is the heading
                // row in the result view, or the first type label in the date view. The final
                // argument 1 to AddHorizontalSeparators matches the array's length.
                int[] arRow = new int[1];
                // Row + 1 is the number of rows filled: 20 in the date view and 6 in the result
                // view. When neither branch ran, it is 0, because Row is still -1. The value 3 + 1
                // passed to the horizontal helpers is one more than the three columns defined
                // above.
                AddVerticalSeparators(ref ChartGrid, 0, Row + 1, 3);
                AddHorizontalSeparators(ref ChartGrid, arRow, 3 + 1, 1);
                AddHorizontalSeparatorsFrom(ref ChartGrid, 1, 3 + 1, Row);
            }
            catch (Exception e)
            {
                // The exception text is shown with a method tag, and the method returns. Cells
                // added before the failure stay in the grid. For example, a bad type value in ajid
                // row 3 leaves the first two entries drawn, without separators.
                MessageBox.Show(e.Message + " PrintSadesati()");
            }
        }

        /// <summary>
        /// Draws a six-row, four-column table of planet names in two blocks. Each block has a
        /// heading row followed by two rows of three names. The first block reads ajie[0] and
        /// ajie[1], and the second reads cycleSignsB[0] and cycleSignsB[1]. Each of these needs at
        /// least three entries, and each entry must be a valid index into planetNames. The method
        /// overwrites HeaderLabels.
        /// </summary>
        void PrintYogaKarakas4()
        {
            byte j;
            Viewbox vb;
            TextBlock _tb;
            int Row;

            try
            {
                // As in the Sadesati table, clearing first keeps a repeat call from adding cells
                // on top of whatever table was shown before.
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();

                vb = new Viewbox();
                vb.Stretch = Stretch.Uniform;
                // Column 0 holds the row labels. Columns 1 to 3 hold the three names of each row,
                // placed at j + 1.
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

                Row = -1;
                // Six rows match the cells written below: two headings and four name rows. Row
                // ends at 5.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                // HeaderLabels needs at least four entries. Entries 0 and 1 head the two blocks,
                // and entries 2 and 3 label the two name rows in both blocks, so the order of use
                // is 0, 2, 3, 1, 2, 3.
                HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tYogaKarka"), ref resources);

                // The heading row holds text only in column 0. Columns 1 to 3 stay empty on rows 0
                // and 3.
                Row++;
                _tb = new TextBlock();
                _tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                _tb.FontSize = fontSettings.TextSize22;
                _tb.FontFamily = fontSettings.TextFamily22;
                Grid.SetRow(_tb, Row);
                Grid.SetColumn(_tb, 0);
                _tb.HorizontalAlignment = HorizontalAlignment.Left;
                _tb.VerticalAlignment = VerticalAlignment.Center;
                _tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                _tb.Text = HeaderLabels[0];
                ChartGrid.Children.Add(_tb);

                // Row 1 gets its label here. The loop below places its three names on the same
                // row, because Row is not raised inside the loop.
                Row++;
                _tb = new TextBlock();
                _tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                _tb.FontSize = fontSettings.TextSize22;
                _tb.FontFamily = fontSettings.TextFamily22;
                Grid.SetRow(_tb, Row);
                Grid.SetColumn(_tb, 0);
                _tb.HorizontalAlignment = HorizontalAlignment.Left;
                _tb.VerticalAlignment = VerticalAlignment.Center;
                _tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                _tb.Text = HeaderLabels[2];
                ChartGrid.Children.Add(_tb);

                // j is a byte, but j + 1 is an int, so it can be passed straight to
                // Grid.SetColumn. The values 1, 2 and 3 fill the name columns.
                for (j = 0; j < 3; j++)
                {
                    _tb = new TextBlock();
                    _tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    _tb.FontSize = fontSettings.TextSize23;
                    _tb.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(_tb, Row);
                    Grid.SetColumn(_tb, j + 1);
                    _tb.HorizontalAlignment = HorizontalAlignment.Left;
                    _tb.VerticalAlignment = VerticalAlignment.Center;
                    _tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // The stored value is used as an index into planetNames, not shown itself. For
                    // j = 0, column 1 shows planetNames[ajie[0][0]].
                    _tb.Text = planetNames[ajie[0][j]];
                    ChartGrid.Children.Add(_tb);
                }

                Row++;
                _tb = new TextBlock();
                _tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                _tb.FontSize = fontSettings.TextSize22;
                _tb.FontFamily = fontSettings.TextFamily22;
                Grid.SetRow(_tb, Row);
                Grid.SetColumn(_tb, 0);
                _tb.HorizontalAlignment = HorizontalAlignment.Left;
                _tb.VerticalAlignment = VerticalAlignment.Center;
                _tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                _tb.Text = HeaderLabels[3];
                ChartGrid.Children.Add(_tb);

                for (j = 0; j < 3; j++)
                {
                    _tb = new TextBlock();
                    _tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    _tb.FontSize = fontSettings.TextSize23;
                    _tb.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(_tb, Row);
                    Grid.SetColumn(_tb, j + 1);
                    _tb.HorizontalAlignment = HorizontalAlignment.Left;
                    _tb.VerticalAlignment = VerticalAlignment.Center;
                    _tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    _tb.Text = planetNames[ajie[1][j]];
                    ChartGrid.Children.Add(_tb);
                }

                // Row 3 opens the second block with HeaderLabels[1]. Its two name rows reuse
                // labels 2 and 3 from the first block.
                Row++;
                _tb = new TextBlock();
                _tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                _tb.FontSize = fontSettings.TextSize22;
                _tb.FontFamily = fontSettings.TextFamily22;
                Grid.SetRow(_tb, Row);
                Grid.SetColumn(_tb, 0);
                _tb.HorizontalAlignment = HorizontalAlignment.Left;
                _tb.VerticalAlignment = VerticalAlignment.Center;
                _tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                _tb.Text = HeaderLabels[1];
                ChartGrid.Children.Add(_tb);

                // The label for row 4 is placed here, and the loop below fills row 4 from
                // cycleSignsB[0].
                Row++;
                _tb = new TextBlock();
                _tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                _tb.FontSize = fontSettings.TextSize22;
                _tb.FontFamily = fontSettings.TextFamily22;
                Grid.SetRow(_tb, Row);
                Grid.SetColumn(_tb, 0);
                _tb.HorizontalAlignment = HorizontalAlignment.Left;
                _tb.VerticalAlignment = VerticalAlignment.Center;
                _tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                _tb.Text = HeaderLabels[2];
                ChartGrid.Children.Add(_tb);

                for (j = 0; j < 3; j++)
                {
                    _tb = new TextBlock();
                    _tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    _tb.FontSize = fontSettings.TextSize23;
                    _tb.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(_tb, Row);
                    Grid.SetColumn(_tb, j + 1);
                    _tb.HorizontalAlignment = HorizontalAlignment.Left;
                    _tb.VerticalAlignment = VerticalAlignment.Center;
                    _tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // This follows the same pattern as the first block, but takes its indexes from
                    // cycleSignsB instead of ajie. Column j + 1 shows
                    // planetNames[cycleSignsB[0][j]].
                    _tb.Text = planetNames[cycleSignsB[0][j]];
                    ChartGrid.Children.Add(_tb);
                }

                Row++;
                _tb = new TextBlock();
                _tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                _tb.FontSize = fontSettings.TextSize22;
                _tb.FontFamily = fontSettings.TextFamily22;
                Grid.SetRow(_tb, Row);
                Grid.SetColumn(_tb, 0);
                _tb.HorizontalAlignment = HorizontalAlignment.Left;
                _tb.VerticalAlignment = VerticalAlignment.Center;
                _tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                _tb.Text = HeaderLabels[3];
                ChartGrid.Children.Add(_tb);

                for (j = 0; j < 3; j++)
                {
                    _tb = new TextBlock();
                    _tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    _tb.FontSize = fontSettings.TextSize23;
                    _tb.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(_tb, Row);
                    Grid.SetColumn(_tb, j + 1);
                    _tb.HorizontalAlignment = HorizontalAlignment.Left;
                    _tb.VerticalAlignment = VerticalAlignment.Center;
                    _tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    _tb.Text = planetNames[cycleSignsB[1][j]];
                    ChartGrid.Children.Add(_tb);
                }

                // Row + 1 is 6 here, covering every row drawn. The column count 3 and the 3 + 1
                // below are the same values used by the Sadesati table.
                AddVerticalSeparators(ref ChartGrid, 0, Row + 1, 3);
                // These two calls pass the bounds 1 to 3 and 4 to 5, which match the first block
                // and the second block's name rows.
                AddHorizontalSeparatorsFrom(ref ChartGrid, 1, 3 + 1, 3);
                AddHorizontalSeparatorsFrom(ref ChartGrid, 4, 3 + 1, 5);
                // arRow holds rows 0 and 3, the two heading rows. Entry 0 keeps the array's
                // default of 0, and the count 2 passed below matches the array's length.
                int[] arRow = new int[2];
                arRow[1] = 3;
                AddHorizontalSeparators(ref ChartGrid, arRow, 3 + 1, 2);
            }
            catch (Exception e)
            {
                // As in the Sadesati table, the error is shown with a method tag, and any cells
                // placed before the failure remain without separators.
                MessageBox.Show(e.Message + " PrintYogaKarakas()");
            }
        }
    }
}

/*
 * Three table views are drawn into the control's single ChartGrid: a chart of seven numbered
 * columns, a table of names chosen by index, and a table of two-decimal strength values. Each of
 * the three methods clears the grid's children, rows and columns. It then rebuilds the layout,
 * fills it with TextBlocks taken from the class's arrays and resource strings, and ends by drawing
 * separator lines through helper methods that take the grid by ref. Because ChartGrid,
 * HeaderLabels and TextFontSize are fields shared by all three, the method called last decides
 * what is shown. Any exception is caught and reported in a message box tagged with a method label.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Resources;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl, IComponentConnector
    {
        /// <summary>
        /// Lays out an 11-row by 8-column table. Row 0 holds the headers, column 0 holds ten row
        /// labels, and columns 1 to 7 hold ten values each, looked up through sectionIndexTable.
        /// </summary>
        public void FillShodashvargaChart()
        {
            try
            {

                var vb = new Viewbox();
                TextBlock tb;
                byte V;
                // Clearing children, rows and columns together is needed because the other two
                // methods reuse this same grid with a different shape. Cells left over from them
                // would otherwise sit at stale row and column positions.
                this.ChartGrid.Children.Clear();
                this.ChartGrid.RowDefinitions.Clear();
                this.ChartGrid.ColumnDefinitions.Clear();

                vb.Stretch = Stretch.Uniform;
                // Eight columns in total: column 0 for the row labels and columns 1 to 7 for the
                // seven value columns that match header labels "01" to "30".
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                // rowIndex tracks the current grid row. It starts at -1 and is bumped to 0 so the header
                // lands in row 0.
                var rowIndex = -1;
                rowIndex = rowIndex + 1;

                // Eleven rows are made up of the header row plus ten data rows. This count must
                // match the ten-step loops below, or cells would be placed in rows that do not
                // exist.
                for (var row = 0; row < 11; row++)
                {
                    this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                }
                // Only segment 0 of the expanded resource template is used, as the corner label.
                // The seven fixed strings after it give HeaderLabels a length of 8, which drives
                // the header loop below.
                HeaderLabels = new[]
                {GlobalState.ExpandTemplateSegments (resources.GetString("tSaptavarga&ShodashvargaTable"),ref resources)[0],
                "01","02","03","07","09","12","30"
                };
                // The smaller header and value font is used except when SignIndex is 0 or 11,
                // where the full TextSize22 is kept. TextFontSize stays a field, so the size chosen here
                // persists after this method returns.
                if (SignIndex == 0 || SignIndex == 11)
                {
                    TextFontSize = (int)fontSettings.TextSize22;
                }
                else
                {
                    TextFontSize = (int)(fontSettings.TextSize22 - 3);
                }
                // The corner cell keeps the full TextSize22 no matter what SignIndex is. Only the
                // seven column headers get the size that may have been reduced.
                tb = new TextBlock();
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                tb.FontSize = fontSettings.TextSize22;
                tb.FontFamily = fontSettings.TextFamily22;
                Grid.SetRow(tb, rowIndex);
                Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = HeaderLabels[0];
                this.ChartGrid.Children.Add(tb);
                // V runs from 1 to 7, so header V goes into column V and HeaderLabels[0] is not
                // drawn twice.
                for (V = 1; V < HeaderLabels.Length; V++)
                {
                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    tb.FontSize = TextFontSize;
                    tb.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tb, rowIndex);
                    Grid.SetColumn(tb, V);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.Text = HeaderLabels[V];
                    this.ChartGrid.Children.Add(tb);
                }
                // x runs from 0 to 9, so all ten entries aizg[0] to aizg[9] are used and they fill
                // rows 1 to 10. The other two methods start at aizg[1].
                for (int x = 0; x <= 9; x++)
                {
                    rowIndex++;
                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    tb.FontSize = fontSettings.TextSize21;
                    tb.FontFamily = fontSettings.TextFamily21;
                    Grid.SetRow(tb, rowIndex);
                    Grid.SetColumn(tb, 0);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // aizg must hold at least ten entries. A shorter array throws inside the loop,
                    // and the catch block then shows the error after only part of the grid has
                    // been filled.
                    tb.Text = aizg[x];
                    this.ChartGrid.Children.Add(tb);
                }
                // Fills the table column by column. rowIndex is reset to 0 for each of the seven columns
                // so every column restarts at row 1. It ends at 10, which the separator calls
                // below depend on.
                for (byte i1 = 0; i1 < 7; i1++)
                {
                    rowIndex = 0;
                    for (byte digit = 0; digit <= 9; digit++)
                    {
                        rowIndex++;
                        tb = new TextBlock();
                        tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        tb.FontSize = fontSettings.TextSize23;
                        tb.FontFamily = fontSettings.TextFamily23;
                        Grid.SetRow(tb, rowIndex);
                        Grid.SetColumn(tb, i1 + 1);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                        // Each entry of sectionIndexTable is 1-based, hence the "- 1". For
                        // example, an entry of 3 shows aizi[2]. An entry of 0, or one larger than
                        // aizi.Length, throws and ends up in the catch. The table needs seven rows
                        // of at least ten entries each.
                        tb.Text = aizi[sectionIndexTable[i1][digit] - 1];
                        this.ChartGrid.Children.Add(tb);
                    }
                }
                var newColSpan = 7;
                // The vertical separators span rowIndex + 1 rows, which is all 11 rows, starting at row
                // 0 across the seven data columns.
                AddVerticalSeparators(ref ChartGrid, 0, rowIndex + 1, newColSpan);
                var newColSpans = newColSpan;
                // One horizontal line is drawn under header row 0 across all 8 columns
                // (newColSpans + 1), followed by lines from row 1 down to the last row rowIndex.
                AddHorizontalSeparators(ref ChartGrid, new[] { 0 }, newColSpans + 1, 1);
                AddHorizontalSeparatorsFrom(ref ChartGrid, 1, newColSpans + 1, rowIndex);
            }
            catch (Exception ss)
            {
                // The method tag is joined straight onto the exception message with no separator,
                // so the two texts run together in the box.
                MessageBox.Show(ss.Message + "Disp_FillShodashVarga()");
            }
        }
        /// <summary>
        /// Builds an 11-row by 5-column table of names. Rows 0 and 1 are headers, and rows 2 to 10
        /// hold nine entries, each with one label and four names taken from lookup arrays by index.
        /// </summary>
        void DisplayVargaBhedas()
        {
            try
            {
                var vb = new Viewbox();
                TextBlock tb;
                byte i, V;
                // Rows are added one at a time as each row is filled, not ahead of time in a
                // block. The total comes to 1 + 1 + 9 = 11.
                this.ChartGrid.Children.Clear();
                this.ChartGrid.RowDefinitions.Clear();
                this.ChartGrid.ColumnDefinitions.Clear();

                vb.Stretch = Stretch.Uniform;
                // Five columns: column 0 for labels and columns 1 to 4 for the four name lists.
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

                var rowIndex = -1;

                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                var poe = rowIndex + 1;
                rowIndex = poe;
                // The header array is assigned in the for-initializer, so it is refreshed each
                // call. The template must expand to at least six segments: segments 0 to 4 go
                // across row 0, and segment 5 is used in row 1.
                for (HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tVarga&Vimsopaka"), ref resources), i = 0; i < 5; i++)
                {
                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    tb.FontSize = fontSettings.TextSize22;
                    tb.FontFamily = fontSettings.TextFamily22;
                    Grid.SetRow(tb, rowIndex);
                    Grid.SetColumn(tb, i);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.Text = HeaderLabels[i];
                    this.ChartGrid.Children.Add(tb);
                }
                // Row 1 is a second header row. It repeats the same segment, HeaderLabels[5], over
                // each of the four data columns and leaves column 0 empty.
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex = poe + 1;
                for (V = 1; V < 5; V++)
                {
                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    tb.FontSize = fontSettings.TextSize22;
                    tb.FontFamily = fontSettings.TextFamily22;
                    Grid.SetRow(tb, rowIndex);
                    Grid.SetColumn(tb, V);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.Text = HeaderLabels[5];
                    this.ChartGrid.Children.Add(tb);
                }

                // x starts at 1, so aizg[0] is skipped here. Entry x lands in row x + 1: for
                // example, x = 1 goes to row 2 and x = 9 goes to row 10.
                for (int x = 1; x <= 9; x++)
                {
                    this.ChartGrid.RowDefinitions.Add(new RowDefinition());

                    rowIndex++;
                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    tb.FontSize = fontSettings.TextSize21;
                    tb.FontFamily = fontSettings.TextFamily21;
                    Grid.SetRow(tb, rowIndex);
                    Grid.SetColumn(tb, 0);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.Text = aizg[x];
                    this.ChartGrid.Children.Add(tb);

                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tb.FontSize = fontSettings.TextSize23;
                    tb.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(tb, rowIndex);
                    Grid.SetColumn(tb, 1);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // Two levels of lookup: column1Indexes[x] picks the entry in rulerNames. Each
                    // index array is read at positions 1 to 9, so it needs at least ten elements,
                    // and every value it holds must be a valid index into the name array it is
                    // used with.
                    tb.Text = rulerNames[column1Indexes[x]];
                    this.ChartGrid.Children.Add(tb);

                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tb.FontSize = fontSettings.TextSize23;
                    tb.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(tb, rowIndex);
                    Grid.SetColumn(tb, 2);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.Text = rulerNames[column2Indexes[x]];
                    this.ChartGrid.Children.Add(tb);

                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tb.FontSize = fontSettings.TextSize23;
                    tb.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(tb, rowIndex);
                    Grid.SetColumn(tb, 3);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // Column 3 reads from lordNames and column 4 from dignityNames. Each uses its
                    // own index array with the same 1-to-9 range rule.
                    tb.Text = lordNames[column3Indexes[x]];
                    this.ChartGrid.Children.Add(tb);

                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tb.FontSize = fontSettings.TextSize23;
                    tb.FontFamily = fontSettings.TextFamily23;
                    Grid.SetRow(tb, rowIndex);
                    Grid.SetColumn(tb, 4);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.Text = dignityNames[column4Indexes[x]];
                    this.ChartGrid.Children.Add(tb);
                }
                // Four data columns plus the label column give the 5-column span used below. With
                // rowIndex ending at 10, the vertical separators cover all 11 rows.
                var newColSpan = 4;
                AddVerticalSeparators(ref ChartGrid, 0, rowIndex + 1, newColSpan);
                var textLen = newColSpan;
                // The first horizontal line goes at row 1, under the second header row and not
                // under row 0, so the two header rows stay together as one block.
                AddHorizontalSeparators(ref ChartGrid, new[] { 1 }, textLen + 1, 1);
                // Lines then run from row 2, the first data row, down to rowIndex, which is 10
                // here.
                AddHorizontalSeparatorsFrom(ref ChartGrid, 2, textLen + 1, rowIndex);
            }
            catch (Exception d)
            {
                // The catch uses the same reporting pattern as the other two methods, with this
                // method's own tag added at the end.
                MessageBox.Show(d.Message + "DispVargaBhedas()");
            }
        }
        /// <summary>
        /// Shares the 11-row by 5-column layout and both header rows with the name table. The four
        /// data columns here show numeric strengths read from strengthColumn1 to strengthColumn4 at
        /// positions 1 to 9.
        /// </summary>
        void DisplayVimsopakaStrength()
        {
            try
            {
                var vb = new Viewbox();
                TextBlock tb;
                byte i, V;
                this.ChartGrid.Children.Clear();
                this.ChartGrid.RowDefinitions.Clear();
                this.ChartGrid.ColumnDefinitions.Clear();

                vb.Stretch = Stretch.Uniform;
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                var rowIndex = -1;

                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                var poe = rowIndex + 1;
                rowIndex = poe;
                // This uses the same resource template as the name table, so both views show
                // identical header text.
                for (HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tVarga&Vimsopaka"), ref resources), i = 0; i < 5; i++)
                {
                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    tb.FontSize = fontSettings.TextSize22;
                    tb.FontFamily = fontSettings.TextFamily22;
                    Grid.SetRow(tb, rowIndex);
                    Grid.SetColumn(tb, i);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.Text = HeaderLabels[i];
                    this.ChartGrid.Children.Add(tb);
                }
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex = poe + 1;
                for (V = 1; V < 5; V++)
                {
                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    tb.FontSize = fontSettings.TextSize22;
                    tb.FontFamily = fontSettings.TextFamily22;
                    Grid.SetRow(tb, rowIndex);
                    Grid.SetColumn(tb, V);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.Text = HeaderLabels[5];
                    this.ChartGrid.Children.Add(tb);
                }
                // Sets the shared font-size field, this time from TextSize23. The int cast drops
                // any fraction: a TextSize23 of 18.6 gives 18 when SignIndex is 0 or 11, and 15
                // otherwise. Because the field persists, this overwrites the size the seven-column
                // chart chose.
                if (SignIndex == 0 || SignIndex == 11)
                {
                    TextFontSize = (int)fontSettings.TextSize23;
                }
                else
                {
                    TextFontSize = (int)(fontSettings.TextSize23 - 3);
                }
                // The row logic matches the name table: nine rows are added one at a time, x = 1
                // to 9 maps to rows 2 to 10, and aizg[0] is not used.
                for (int x = 1; x <= 9; x++)
                {
                    this.ChartGrid.RowDefinitions.Add(new RowDefinition());

                    rowIndex++;
                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    tb.FontSize = fontSettings.TextSize21;
                    tb.FontFamily = fontSettings.TextFamily21;
                    Grid.SetRow(tb, rowIndex);
                    Grid.SetColumn(tb, 0);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.Text = aizg[x];
                    this.ChartGrid.Children.Add(tb);

                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    // Value cells use TextFontSize and TextFamily25, so their size follows the
                    // SignIndex rule above. The label cells in column 0 keep TextSize21.
                    tb.FontSize = TextFontSize;
                    tb.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tb, rowIndex);
                    Grid.SetColumn(tb, 1);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // The F2 format fixes two decimals using the current culture's separator, so a
                    // value of 7.5 shows as "7.50". Each strength array is read at positions 1 to
                    // 9 and needs at least ten elements.
                    tb.Text = $"{strengthColumn1[x]:F2}";
                    this.ChartGrid.Children.Add(tb);

                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tb.FontSize = TextFontSize;
                    tb.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tb, rowIndex);
                    Grid.SetColumn(tb, 2);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.Text = $"{strengthColumn2[x]:F2}";
                    this.ChartGrid.Children.Add(tb);

                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tb.FontSize = TextFontSize;
                    tb.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tb, rowIndex);
                    Grid.SetColumn(tb, 3);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.Text = $"{strengthColumn3[x]:F2}";
                    this.ChartGrid.Children.Add(tb);

                    tb = new TextBlock();
                    tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    tb.FontSize = TextFontSize;
                    tb.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tb, rowIndex);
                    Grid.SetColumn(tb, 4);
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tb.Text = $"{strengthColumn4[x]:F2}";
                    this.ChartGrid.Children.Add(tb);
                }
                var newColSpan = 4;
                AddVerticalSeparators(ref ChartGrid, 0, rowIndex + 1, newColSpan);
                var textLen = newColSpan;
                AddHorizontalSeparators(ref ChartGrid, new[] { 1 }, textLen + 1, 1);
                // The separator calls match the name table exactly: vertical lines over all 11
                // rows, one horizontal line under row 1, then lines from row 2 down to row 10.
                AddHorizontalSeparatorsFrom(ref ChartGrid, 2, textLen + 1, rowIndex);
            }
            catch (Exception d)
            {
                // Errors in this view are reported with this method's tag, so a message can be
                // traced to the view that raised it.
                MessageBox.Show(d.Message + "DispVimsopakaStrength()");
            }
        }
    }
}

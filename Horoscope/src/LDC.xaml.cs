/*
 * Builds five comparison tables in the shared ChartGrid, one table per method. Each table is a
 * square grid of TextBlocks: a header row of names across columns 1 to N, a name in column 0 of
 * each following row, and one value cell for every row and column pair. Every method first empties
 * the grid's children and its row and column definitions, so only the table from the most recent
 * call remains. Cell values come from different sources: arrays passed by reference to GetYoni or
 * FillBhakArr, a fixed 49-entry array, or rules computed inline from the row and column index.
 * Each method sets the shared cellFontSize field from SignIndex before it creates value cells.
 * Each method ends by calling the three separator helpers with values derived from its row and
 * column counts.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GA = DallaRa.Matrimony;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree
    {
        /// <summary>
        /// Draws a 14 by 14 table whose header and row labels both come from yoniNames and whose
        /// cells are the numbers in a 14 by 14 byte table; the finished grid has 15 rows and 15
        /// columns, with row 0 and column 0 holding the labels.
        /// </summary>
        private void RenderYoniChart()
        {
            // Children, row definitions and column definitions are all reset so that elements from
            // the chart drawn earlier cannot remain and shift the row and column indices this
            // method assigns.
            this.ChartGrid.Children.Clear();
            this.ChartGrid.Children.Clear();
            this.ChartGrid.RowDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Clear();
            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            // One label column plus fourteen data columns; a new ColumnDefinition defaults to star
            // width, so all fifteen columns share the available width equally.
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ColumnDefinition column;
            column = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(column);
            TextBlock textBlock;
            // num2 tracks the grid row being filled. It is 0 for the header row and is raised by
            // one for each data row, so after the loops it equals 14, the index of the last row.
            int num = -1;
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            int num2 = num + 1;
            byte index2 = 0;
            // The jagged table is allocated as 14 rows of 14 bytes before the call, because
            // GetYoni receives it by reference and the cell loop below reads every [row][column]
            // pair from 0 to 13.
            byte[][] GuaTable = new byte[14][];
            byte index3 = 0;
            do
            {
                GuaTable[index3] = new byte[14];
                ++index3;
            } while (index3 < (byte) 14);
            // A new GA instance is created on every render, and the second argument is passed as
            // 0.
            new GA().GetYoni(ref GuaTable, (byte) 0);
            int index4 = 0;
            // Header row: yoniNames entries 0 to 13 go to grid columns 1 to 14. The offset of one
            // keeps column 0 free for the row labels, and it means yoniNames needs at least 14
            // entries.
            while (index4 < 14)
            {
                // Header cells use TextSize22 and TextFamily22. The brush is built from
                // GlobalState.FontScheme at render time, so a scheme change shows only after the
                // chart is drawn again.
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize22;
                textBlock.FontFamily = this.fontSettings.TextFamily22;
                textBlock.Foreground = (Brush) new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow((UIElement) textBlock, num2);
                Grid.SetColumn((UIElement) textBlock, index4 + 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = this.yoniNames[index4];
                this.ChartGrid.Children.Add((UIElement) textBlock);
                    ++index4;
            }

            // cellFontSize is a field shared by all five renderers and is set here, before any
            // value cell is made. SignIndex 0 or 11 gets the full TextSize23 and any other value
            // gets 3 less, truncated by the int cast; a TextSize23 of 20.5 gives 20 or 17.
            if (this.SignIndex == (byte) 0 || this.SignIndex == (byte) 11)
                this.cellFontSize = (int) this.fontSettings.TextSize23;
            else
                this.cellFontSize = (int) (this.fontSettings.TextSize23 - 3.0);
            // Inside checked, an arithmetic overflow in the byte counters or narrowing casts
            // throws OverflowException instead of wrapping; with limits of 14 no counter comes
            // near the byte range.
            checked
            {
                // Each pass adds one row definition, advances num2, and then places the row label
                // in column 0 followed by 14 centred cells, so grid row r shows GuaTable[r - 1].
                for (byte index5 = (byte)0; (int)index5 < 14; ++index5)
                {
                    this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                    ++num2;
                    // Row labels use the TextSize21 and TextFamily21 style with ThemeColor05,
                    // which sets them apart from the header row and the value cells.
                    TextBlock textBlock1 = new TextBlock();
                    textBlock1.FontSize = this.fontSettings.TextSize21;
                    textBlock1.FontFamily = this.fontSettings.TextFamily21;
                    textBlock1.Foreground = (Brush)new
                        SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    Grid.SetRow((UIElement)textBlock1, num2);
                    Grid.SetColumn((UIElement)textBlock1, 0);
                    textBlock1.HorizontalAlignment = HorizontalAlignment.Left;
                    textBlock1.VerticalAlignment = VerticalAlignment.Center;
                    textBlock1.Margin = new Thickness((this.marginLeft), 0.0, (this.marginRight), 0.0);
                    textBlock1.Text = this.yoniNames[index5];
                    this.ChartGrid.Children.Add((UIElement)textBlock1);
                    // index2 is reset at the start of every row; without the reset only the first
                    // data row would receive value cells.
                    index2 = (byte)0;
                    while ((int)index2 < 14)
                    {
                        TextBlock textBlock2 = new TextBlock();
                        textBlock2.FontSize = (double)this.cellFontSize;
                        textBlock2.FontFamily = this.fontSettings.TextFamily25;
                        textBlock2.Foreground = (Brush)new
                            SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        Grid.SetRow((UIElement)textBlock2, num2);
                        Grid.SetColumn((UIElement)textBlock2, (int)index2 + 1);
                        textBlock2.HorizontalAlignment = HorizontalAlignment.Center;
                        textBlock2.VerticalAlignment = VerticalAlignment.Center;
                        textBlock2.Margin = new Thickness((this.marginLeft), 0.0, (this.marginRight), 0.0);
                        // Each cell shows the byte's decimal digits. For index5 = 2 and index2 =
                        // 5, the text comes from GuaTable[2][5] and is placed in grid row 3,
                        // column 6.
                        textBlock2.Text = GuaTable[(int)index5][(int)index2].ToString();
                        this.ChartGrid.Children.Add((UIElement)textBlock2);
                        ++index2;
                    }
                }
                // The separator helpers receive the grid by reference, with arguments derived from
                // totalcol (14) and num2 (14): the vertical call gets 0, 15 and 14; the first
                // horizontal call gets an array holding a single 0, then 15 and 1; the last call
                // gets 1, 15 and 14.
                int totalcol = 14;
                this.AddVerticalSeparators(ref this.ChartGrid, 0, num2 + 1, totalcol);
                this.AddHorizontalSeparators(ref this.ChartGrid, new int[1], totalcol + 1, 1);
                this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, totalcol + 1, num2);
            }
        }

        /// <summary>
        /// Draws a 7 by 7 table with planetNames on both axes. The cell values are taken in order
        /// from a fixed array of 49 entries, one entry per cell.
        /// </summary>
        private void RenderFriendshipChart()
        {
            // Entries are stored row by row, seven per row: the cell in data row r and column c,
            // both counted from 0, reads entry r * 7 + c, so r = 2, c = 3 reads entry 17.
            // Reordering the entries or the loops below changes which value lands in which cell.
            ushort[] matrixRasi = new ushort[49]
            {
                (ushort) 5,
                (ushort) 5,
                (ushort) 5,
                (ushort) 4,
                (ushort) 5,
                (ushort) 0,
                (ushort) 0,
                (ushort) 5,
                (ushort) 5,
                (ushort) 4,
                (ushort) 1,
                (ushort) 4,
                (ushort) 6,
                (ushort) 6,
                (ushort) 5,
                (ushort) 4,
                (ushort) 5,
                (ushort) 6,
                (ushort) 5,
                (ushort) 3,
                (ushort) 6,
                (ushort) 4,
                (ushort) 1,
                (ushort) 6,
                (ushort) 5,
                (ushort) 6,
                (ushort) 5,
                (ushort) 4,
                (ushort) 5,
                (ushort) 4,
                (ushort) 5,
                (ushort) 6,
                (ushort) 5,
                (ushort) 6,
                (ushort) 3,
                (ushort) 0,
                (ushort) 6,
                (ushort) 3,
                (ushort) 5,
                (ushort) 6,
                (ushort) 5,
                (ushort) 5,
                (ushort) 0,
                (ushort) 6,
                (ushort) 6,
                (ushort) 4,
                (ushort) 3,
                (ushort) 5,
                (ushort) 5
            };
            // str holds the text of the cell being built and is overwritten on every pass of the
            // inner loop.
            string str = "";
            this.ChartGrid.Children.Clear();
            this.ChartGrid.Children.Clear();
            this.ChartGrid.RowDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Clear();
            System.Windows.Controls.Viewbox viewbox1 = new Viewbox();
            viewbox1.Stretch = System.Windows.Media.Stretch.Uniform;
            // One label column plus seven data columns, all at the default equal star width.
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ColumnDefinition columnDefinition1 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition1);
            ColumnDefinition columnDefinition2 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition2);
            ColumnDefinition columnDefinition3 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition3);
            ColumnDefinition columnDefinition4 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition4);
            ColumnDefinition columnDefinition5 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition5);
            ColumnDefinition columnDefinition6 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition6);
            ColumnDefinition columnDefinition7 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition7);
            TextBlock textBlock;
            int index2 = -1;
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            int num1 = index2 + 1;
            // num2 counts header columns. num5 is the running position in matrixRasi and is never
            // reset between rows, which is what produces the row-by-row reading; as a byte it
            // reaches at most 49.
            byte num2 = 0;
            byte num5 = 0;
            while ((int)num2 < 7)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize22;
                textBlock.FontFamily = this.fontSettings.TextFamily22;
                textBlock.Foreground = (Brush)new
                    SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow((UIElement)textBlock, num1);
                Grid.SetColumn((UIElement)textBlock, (int)num2 + 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                // planetNames is read at indices 1 to 7, so its entry 0 is not shown here and the
                // array needs at least eight entries.
                textBlock.Text = this.planetNames[(int)num2 + 1];
                this.ChartGrid.Children.Add((UIElement)textBlock);
                checked
                {
                    ++num2;
                }
            }

            // This is the same SignIndex rule the other renderers use, and it sets the shared
            // cellFontSize before any value cell is created.
            if (this.SignIndex == (byte)0 || this.SignIndex == (byte)11)
                this.cellFontSize = (int)this.fontSettings.TextSize23;
            else
                this.cellFontSize = (int)(this.fontSettings.TextSize23 - 3.0);
            int num4 = 0;
            while (num4 < 7)
            {
                // Each outer pass adds one grid row. num1 runs from 1 to 7, and num4 + 1 selects
                // the same planet name used for the matching header column.
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                ++num1;
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize21;
                textBlock.FontFamily = this.fontSettings.TextFamily21;
                textBlock.Foreground = (Brush)new
                    SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow((UIElement)textBlock, num1);
                Grid.SetColumn((UIElement)textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = this.planetNames[num4 + 1];
                this.ChartGrid.Children.Add((UIElement)textBlock);
                byte num6 = 0;
                while ((int)num6 < 7)
                {
                    // A stored 6 is shown as 0.5 and any other value shows its own digits.
                    // Convert.ToString(double) formats with the current culture, so the decimal
                    // separator may appear as a comma.
                    if (matrixRasi[num5] == (ushort)6)
                        str = Convert.ToString(0.5);
                    else
                        str = matrixRasi[num5].ToString();
                    // num5 advances right after the read, so the next cell takes the following
                    // entry; this includes the first cell of the next row.
                    ++num5;
                    TextBlock textBlock1 = new TextBlock();
                    textBlock1.FontSize = (double)this.cellFontSize;
                    textBlock1.FontFamily = this.fontSettings.TextFamily25;
                    textBlock1.Foreground = (Brush)new
                        SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow((UIElement)textBlock1, num1);
                    Grid.SetColumn((UIElement)textBlock1, (int)num6 + 1);
                    // Unlike the value cells of the other four charts, these cells are
                    // left-aligned.
                    textBlock1.HorizontalAlignment = HorizontalAlignment.Left;
                    textBlock1.VerticalAlignment = VerticalAlignment.Center;
                    textBlock1.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                    textBlock1.Text = str;
                    this.ChartGrid.Children.Add((UIElement)textBlock1);
                    checked
                    {
                        ++num6;
                    }
                }
                checked
                {
                    ++num4;
                }
            }
            // Same three separator calls as the other charts. totalcol is 7 and num1 ends at 7, so
            // the vertical call receives 0, 8 and 7, and the horizontal calls receive 8 as their
            // second value.
            int totalcol = 7;
            this.AddVerticalSeparators(ref this.ChartGrid, 0, num1 + 1, totalcol);
            this.AddHorizontalSeparators(ref this.ChartGrid, new int[1], totalcol + 1, 1);
            this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, totalcol + 1, num1);
        }

        /// <summary>
        /// Draws a 3 by 3 table labelled by triadNames on both axes. Its cell values are computed
        /// from the row and column index instead of being read from data.
        /// </summary>
        private void RenderTriadChart()
        {
            this.ChartGrid.Children.Clear();
            this.ChartGrid.Children.Clear();
            this.ChartGrid.RowDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Clear();
            System.Windows.Controls.Viewbox viewbox1 = new Viewbox();
            viewbox1.Stretch = System.Windows.Media.Stretch.Uniform;
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ColumnDefinition columnDefinition1;
            columnDefinition1 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition1);
            columnDefinition1 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition1);
            columnDefinition1 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition1);
            TextBlock textBlock;
            int index1 = -1;
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            int num1 = index1 + 1;
            // The header loop fills columns 1 to 3 from triadNames entries 0 to 2, so the array
            // needs at least three entries.
            int index4 = 0;
            while (index4 < 3)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize22;
                textBlock.FontFamily = this.fontSettings.TextFamily22;
                textBlock.Foreground = (Brush) new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow((UIElement) textBlock, num1);
                Grid.SetColumn((UIElement) textBlock, index4 + 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = this.triadNames[index4];
                this.ChartGrid.Children.Add((UIElement) textBlock);
                checked
                {
                    ++index4;
                }
            }

            if (this.SignIndex == (byte) 0 || this.SignIndex == (byte) 11)
                this.cellFontSize = (int) this.fontSettings.TextSize23;
            else
                this.cellFontSize = (int) (this.fontSettings.TextSize23 - 3.0);
            int index5 = 0;
            while (index5 < 3)
            {
                // Each of the three passes adds one grid row, so num1 ends at 3 and the grid has
                // four rows in total.
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                ++num1;
                TextBlock textBlock1 = new TextBlock();
                textBlock1.FontSize = this.fontSettings.TextSize21;
                textBlock1.FontFamily = this.fontSettings.TextFamily21;
                textBlock1.Foreground = (Brush) new
                    SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow((UIElement) textBlock1, num1);
                Grid.SetColumn((UIElement) textBlock1, 0);
                textBlock1.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock1.VerticalAlignment = VerticalAlignment.Center;
                textBlock1.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock1.Text = this.triadNames[index5];
                this.ChartGrid.Children.Add((UIElement) textBlock1);
                int index6 = 0;
                while (index6 < 3)
                {
                    // Every cell starts at 6 and a few positions are overridden. By row, the
                    // result is 6 5 1, then 6 6 0, then 0 0 6.
                    int num7 = 6;
                    // Row 0 changes columns 1 and 2, row 1 changes only its last column, and row 2
                    // changes its first two columns. Each cell matches at most one branch, so the
                    // order of the tests does not alter the result.
                    if (index5 == 0)
                    {
                        if (index6 == 1)
                            num7 = 5;
                        else if (index6 == 2)
                            num7 = 1;
                    }
                    else if (index5 == 1 && index6 == 2)
                        num7 = 0;
                    else if (index5 == 2 && (int)index6 < 2)
                        num7 = 0;
                    TextBlock textBlock2 = new TextBlock();
                    textBlock2.FontSize = (double)this.cellFontSize;
                    textBlock2.FontFamily = this.fontSettings.TextFamily25;
                    textBlock2.Foreground = (Brush)new
                        SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow((UIElement)textBlock2, num1);
                    Grid.SetColumn((UIElement)textBlock2, (int)index6 + 1);
                    textBlock2.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock2.VerticalAlignment = VerticalAlignment.Center;
                    textBlock2.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                    textBlock2.Text = num7.ToString();
                    this.ChartGrid.Children.Add((UIElement) textBlock2);
                    checked
                    {
                        ++index6;
                    }
                }
                checked
                {
                    ++index5;
                }
            }
            // num5 is the data column count of 3 and num1 ends at 3, so the vertical call receives
            // 0, 4 and 3.
            int num5 = 3;
            this.AddVerticalSeparators(ref this.ChartGrid, 0, num1 + 1, num5);
            this.AddHorizontalSeparators(ref this.ChartGrid, new int[1], num5 + 1, 1);
            this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, num5 + 1, num1);
        }

        /// <summary>
        /// Draws a 12 by 12 table with signNames on both axes. The cell values come from an array
        /// obtained through the Calculator field.
        /// </summary>
        private void RenderBhakootChart()
        {
            this.ChartGrid.Children.Clear();
            this.ChartGrid.Children.Clear();
            this.ChartGrid.RowDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Clear();
            System.Windows.Controls.Viewbox viewbox1 = new Viewbox();
            viewbox1.Stretch = System.Windows.Media.Stretch.Uniform;
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ColumnDefinition columnDefinition1;
            columnDefinition1 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition1);
            columnDefinition1 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition1);
            columnDefinition1 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition1);
            columnDefinition1 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition1);
            columnDefinition1 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition1);
            columnDefinition1 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition1);
            columnDefinition1 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition1);
            columnDefinition1 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition1);
            columnDefinition1 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition1);
            columnDefinition1 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition1);
            columnDefinition1 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition1);
            columnDefinition1 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition1);
            TextBlock textBlock;
            int index1 = -1;
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            int num1 = index1 + 1;
            // nak is the column counter of the inner loop and is reset to 0 at the start of every
            // data row.
            byte nak = 0;
            // bhakArr starts as null and is passed to FillBhakArr by reference. The loops below
            // index it as [0..11][0..11], so after the call it must hold at least 12 rows of at
            // least 12 entries, or the indexing throws.
            byte[][] bhakArr = (byte[][])null;
            // Calculator is created only when the field is still null and is then kept, so later
            // renders reuse the same instance. The Yoni chart instead creates a new instance on
            // each call.
            if (this.Calculator == null)
                this.Calculator = new DallaRa.Matrimony();
            this.Calculator.FillBhakArr(ref bhakArr);
            int index3 = 0;
            // The header loop fills columns 1 to 12 from signNames entries 0 to 11, so the array
            // needs at least twelve entries.
            while (index3 < 12)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize22;
                textBlock.FontFamily = this.fontSettings.TextFamily22;
                textBlock.Foreground = (Brush) new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow((UIElement) textBlock, num1);
                Grid.SetColumn((UIElement) textBlock, index3 + 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = this.signNames[index3];
                this.ChartGrid.Children.Add((UIElement) textBlock);
                checked
                {
                    ++index3;
                }
            }

            if (this.SignIndex == (byte) 0 || this.SignIndex == (byte) 11)
                this.cellFontSize = (int) this.fontSettings.TextSize23;
            else
                this.cellFontSize = (int) (this.fontSettings.TextSize23 - 3.0);
            int index5 = 0;
            while (index5 < 12)
            {
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                ++num1;
                // Row labels reuse signNames, so the row for entry i sits in grid row i + 1,
                // directly across from header column i + 1.
                TextBlock textBlock1 = new TextBlock();
                textBlock1.FontSize = this.fontSettings.TextSize21;
                textBlock1.FontFamily = this.fontSettings.TextFamily21;
                textBlock1.Foreground = (Brush) new
                    SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow((UIElement) textBlock1, num1);
                Grid.SetColumn((UIElement) textBlock1, 0);
                textBlock1.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock1.VerticalAlignment = VerticalAlignment.Center;
                textBlock1.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock1.Text = this.signNames[index5];
                this.ChartGrid.Children.Add((UIElement) textBlock1);
                nak = (byte)0;
                while ((int) nak < 12)
                {
                    TextBlock textBlock2 = new TextBlock();
                    textBlock2.FontSize = (double) this.cellFontSize;
                    textBlock2.FontFamily = this.fontSettings.TextFamily25;
                    textBlock2.Foreground = (Brush)new
                        SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow((UIElement) textBlock2, num1);
                    Grid.SetColumn((UIElement) textBlock2, (int) nak + 1);
                    textBlock2.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock2.VerticalAlignment = VerticalAlignment.Center;
                    textBlock2.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                    // Row index5 and column nak read bhakArr[index5][nak]; for example, index5 = 4
                    // and nak = 7 appears in grid row 5, column 8.
                    textBlock2.Text = bhakArr[(int) index5][(int) nak].ToString();
                    this.ChartGrid.Children.Add((UIElement) textBlock2);
                    checked
                    {
                        ++nak;
                    }
                }
                checked
                {
                    ++index5;
                }
            }
            // num4 is the data column count of 12 and num1 ends at 12, so the vertical call
            // receives 0, 13 and 12.
            int num4 = 12;
            this.AddVerticalSeparators(ref this.ChartGrid, 0, num1 + 1, num4);
            this.AddHorizontalSeparators(ref this.ChartGrid, new int[1], num4 + 1, 1);
            this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, num4 + 1, num1);
        }

        /// <summary>
        /// Draws a 3 by 3 table labelled by elementNames on both axes. The cell values are computed
        /// from the row and column index.
        /// </summary>
        private void RenderElementChart()
        {
            this.ChartGrid.Children.Clear();
            this.ChartGrid.Children.Clear();
            this.ChartGrid.RowDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Clear();
            System.Windows.Controls.Viewbox viewbox1 = new Viewbox();
            viewbox1.Stretch = System.Windows.Media.Stretch.Uniform;
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ColumnDefinition columnDefinition1;
            columnDefinition1 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition1);
            columnDefinition1 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition1);
            columnDefinition1 = new ColumnDefinition();
            this.ChartGrid.ColumnDefinitions.Add(columnDefinition1);
            TextBlock textBlock;
            int index1 = -1;
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            int num1 = index1 + 1;
            int index4 = 0;
            while (index4 < 3)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize22;
                textBlock.FontFamily = this.fontSettings.TextFamily22;
                textBlock.Foreground = (Brush) new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow((UIElement) textBlock, num1);
                Grid.SetColumn((UIElement) textBlock, index4 + 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                // The header loop fills columns 1 to 3 from elementNames entries 0 to 2, so the
                // array needs at least three entries.
                textBlock.Text = this.elementNames[index4];
                this.ChartGrid.Children.Add((UIElement) textBlock);
                checked
                {
                    ++index4;
                }
            }

            if (this.SignIndex == (byte) 0 || this.SignIndex == (byte) 11)
                this.cellFontSize = (int) this.fontSettings.TextSize23;
            else
                this.cellFontSize = (int) (this.fontSettings.TextSize23 - 3.0);
            int index5 = 0;
            while (index5 < 3)
            {
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                ++num1;
                TextBlock textBlock1 = new TextBlock();
                textBlock1.FontSize = this.fontSettings.TextSize21;
                textBlock1.FontFamily = this.fontSettings.TextFamily21;
                textBlock1.Foreground = (Brush) new
                    SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow((UIElement) textBlock1, num1);
                Grid.SetColumn((UIElement) textBlock1, 0);
                textBlock1.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock1.VerticalAlignment = VerticalAlignment.Center;
                textBlock1.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock1.Text = this.elementNames[index5];
                this.ChartGrid.Children.Add((UIElement) textBlock1);
                int index6 = 0;
                while (index6 < 3)
                {
                    // Cells off the diagonal show 8 and cells with the same row and column index
                    // show 0, so the rows read 0 8 8, 8 0 8 and 8 8 0.
                    int num7 = 8;
                    if (index5 == index6)
                        num7 = 0;
                    TextBlock textBlock2 = new TextBlock();
                    textBlock2.FontSize = (double)this.cellFontSize;
                    textBlock2.FontFamily = this.fontSettings.TextFamily25;
                    textBlock2.Foreground = (Brush)new
                        SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow((UIElement)textBlock2, num1);
                    Grid.SetColumn((UIElement)textBlock2, (int)index6 + 1);
                    textBlock2.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock2.VerticalAlignment = VerticalAlignment.Center;
                    textBlock2.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                    textBlock2.Text = num7.ToString();
                    this.ChartGrid.Children.Add((UIElement) textBlock2);
                    checked
                    {
                        ++index6;
                    }
                }
                checked
                {
                    ++index5;
                }
            }
            // The separator calls follow the same pattern as the other charts with three data
            // columns: num1 ends at 3, so the vertical call receives 0, 4 and 3.
            int num5 = 3;
            this.AddVerticalSeparators(ref this.ChartGrid, 0, num1 + 1, num5);
            this.AddHorizontalSeparators(ref this.ChartGrid, new int[1], num5 + 1, 1);
            this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, num5 + 1, num1);
        }
    }
}

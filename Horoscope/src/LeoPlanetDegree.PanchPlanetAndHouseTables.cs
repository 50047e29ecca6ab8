/*
 * Rebuilds the shared ChartGrid as one of five reference tables, and each builder first empties
 * the grid's children, rows and columns so only one table shows at a time. Every builder follows
 * the same steps. It expands a resource string into HeaderLabels for a header row, adds one grid
 * row per planet or house filled with TextBlocks, then passes the final row cursor to
 * AddVerticalSeparators, AddHorizontalSeparators and AddHorizontalSeparatorsFrom. Cell text comes
 * from resource string arrays or from built-in index tables that pick aizg entries or plain
 * numbers for each row. Every builder overwrites HeaderLabels, and the planet-friend and house
 * builders also overwrite TextFontSize.
 */
namespace Horoscope
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Threading;
    using CityDB;
    using System.Resources;
    using System.Windows.Controls;
    using System.Data;

    public sealed partial class LeoPlanetDegree : UserControl, IComponentConnector
    {
        /// <summary>
        /// Builds a four-column table with nine planet rows: the planet name, then the
        /// PanchangKarakNm, FavColorNames and FavDirectionNames entries for that planet. Row i,
        /// from 0 to 8, reads planetNames[i + 1] but index i of the other three arrays, so
        /// planetNames needs at least 10 entries while the others need 9.
        /// </summary>
        private void BuildExaltedTable()
        {
            string str2 = "";
            // Children, rows and columns are all cleared because every table reuses this one grid.
            // Definitions left over from a previous table would otherwise stay in place alongside
            // the new ones.
            this.ChartGrid.Children.Clear();
            this.ChartGrid.RowDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Clear();
            Viewbox viewboxPlanetSambandh = new Viewbox();
            viewboxPlanetSambandh.Stretch = System.Windows.Media.Stretch.Uniform;
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            // index is the row cursor. It starts at -1, and every RowDefinition added is followed
            // by index++, so index always names the last row created. It ends at 9 here: the
            // header plus nine planet rows.
            int index = -1;
            // Only HeaderLabels[0] and [4] to [6] are read in this table, so the expanded
            // tPanchPlanetTableExalted array needs at least seven entries.
            this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchPlanetTableExalted"), ref this.resources);
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            index++;
            // FavColorNames, FavDirectionNames and strArray must each hold at least 9 entries, one per planet
            // row below.
            this.FavColorNames = GlobalState.ExpandTemplateSegments(this.resources.GetString("AstroAstFavColorNm"), ref this.resources);
            this.FavDirectionNames = GlobalState.ExpandTemplateSegments(this.resources.GetString("AstroAstFavDirectionNm"), ref this.resources);
            int num2 = 0;
            // strArray is read at indexes 0 to 8, one entry per planet row, in the same order as
            // the colour and direction arrays.
            string[] strArray = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchangKarakNm"), ref this.resources);
            // Header cell for column 0. Header cells use the 22 font settings and ThemeColor03,
            // and each cell gets its own new brush.
            TextBlock textBlock = new TextBlock();
            textBlock.FontSize = this.fontSettings.TextSize22;
            textBlock.FontFamily = this.fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            System.Windows.Controls.Grid.SetRow(textBlock, index);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
            textBlock.Text = this.HeaderLabels[0];
            this.ChartGrid.Children.Add(textBlock);
            // num2 runs 4, 5 and 6, and column num2 - 3 places those labels in columns 1, 2 and 3.
            // HeaderLabels[1] to [3] are never shown in this table.
            for (num2 = 4; num2 < 7; num2++)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize22;
                textBlock.FontFamily = this.fontSettings.TextFamily22;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                System.Windows.Controls.Grid.SetRow(textBlock, index);
                System.Windows.Controls.Grid.SetColumn(textBlock, num2 - 3);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = this.HeaderLabels[num2];
                this.ChartGrid.Children.Add(textBlock);
            }
            // Each pass appends one row and fills all four columns. The planet name uses the 21
            // font settings with ThemeColor05, and the three value cells use the 23 settings with
            // ThemeColor10.
            for (num2 = 0; num2 < 9; num2++)
            {
                this.ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                index++;
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize21;
                textBlock.FontFamily = this.fontSettings.TextFamily21;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                System.Windows.Controls.Grid.SetRow(textBlock, index);
                System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                // planetNames is read at num2 + 1 because the loop counts from 0 while the planet
                // entries start at 1. On the last pass, num2 = 8 reads planetNames[9].
                textBlock.Text = this.planetNames[num2 + 1];
                this.ChartGrid.Children.Add(textBlock);
                str2 = strArray[num2];
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize23;
                textBlock.FontFamily = this.fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(textBlock, index);
                System.Windows.Controls.Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = str2;
                this.ChartGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize23;
                textBlock.FontFamily = this.fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(textBlock, index);
                System.Windows.Controls.Grid.SetColumn(textBlock, 2);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = this.FavColorNames[num2];
                this.ChartGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize23;
                textBlock.FontFamily = this.fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(textBlock, index);
                System.Windows.Controls.Grid.SetColumn(textBlock, 3);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = this.FavDirectionNames[num2];
                this.ChartGrid.Children.Add(textBlock);
            }
            // columnSpan is the last column index, 3 for four columns. The separator calls are
            // given columnSpan + 1 = 4, matching the column count, and index + 1 = 10, the number
            // of rows created.
            int columnSpan = 3;
            this.AddVerticalSeparators(ref this.ChartGrid, 0, index + 1, columnSpan);
            // new int[1] holds a single 0, so the only row passed here is the header row.
            int[] rows = new int[1];
            this.AddHorizontalSeparators(ref this.ChartGrid, rows, columnSpan + 1, 1);
            // Starts at row 1, just below the header, and passes index, which is 9 at this point:
            // the last planet row.
            this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, columnSpan + 1, index);
        }

        /// <summary>
        /// Builds a one-column list: a header taken from HeaderLabels[5] of tPanchPlanetTableGems,
        /// followed by nine rows from ExtraLabels[0] to [8]. ExtraLabels must therefore hold at
        /// least nine entries before this runs, and the expanded header array at least six.
        /// </summary>
        private void BuildGemsTable()
        {
            this.ChartGrid.Children.Clear();
            this.ChartGrid.RowDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Clear();
            Viewbox viewboxPlanetRashiSwamiTable = new Viewbox();
            viewboxPlanetRashiSwamiTable.Stretch = System.Windows.Media.Stretch.Uniform;
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            int index = -1;
            this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchPlanetTableGems"), ref this.resources);
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            index++;
            int num2 = 0;
            TextBlock textBlock = new TextBlock();
            textBlock.FontSize = this.fontSettings.TextSize22;
            textBlock.FontFamily = this.fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            System.Windows.Controls.Grid.SetRow(textBlock, index);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            // Only this header is centred; the nine list cells below it stay left-aligned.
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
            textBlock.Text = this.HeaderLabels[5];
            this.ChartGrid.Children.Add(textBlock);
            // One row per entry, so index ends at 9. The cells use the 23 font settings with
            // ThemeColor10 and have no separate name column.
            for (num2 = 0; num2 < 9; num2++)
            {
                this.ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                index++;
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize23;
                textBlock.FontFamily = this.fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(textBlock, index);
                System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = this.ExtraLabels[num2];
                this.ChartGrid.Children.Add(textBlock);
            }
            // With a single column no vertical separators are added. columnSpan 0 makes the column
            // argument 1 for both horizontal calls, and index is 9 here.
            int columnSpan = 0;
            int[] rows = new int[1];
            this.AddHorizontalSeparators(ref this.ChartGrid, rows, columnSpan + 1, 1);
            this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, columnSpan + 1, index);
        }

        /// <summary>
        /// Builds a four-column table for planets 1 to 9. Columns 1 to 3 each join a varying number
        /// of aizg entries with DateSeparator. Each column is driven by a pair of arrays: an index
        /// array read front to back and a count array that says how many indexes each row takes.
        /// </summary>
        private void BuildFriendSignTable()
        {
            // numArray is consumed in order through the cursor num2, using the counts in
            // numArray2. numArray2[0] is never read because rows start at 1, and counts 1 to 9 sum
            // to 25, exactly the length of numArray. The largest value in all three index arrays
            // is 9, so aizg needs at least 10 entries.
            ushort[] numArray = new ushort[] { 2, 3, 5, 1, 4, 1, 2, 5, 9, 1, 6, 1, 2, 3, 4, 7, 8, 9, 4, 6, 8, 6, 7, 3, 6 };
            ushort[] numArray2 = new ushort[] { 3, 3, 2, 4, 2, 3, 4, 3, 2, 2 };
            // numArray3 pairs with the counts in numArray4. Entries 1 to 9 of numArray4 sum to 22,
            // the length of numArray3, and numArray4[0] is skipped like the other count arrays.
            ushort[] numArray3 = new ushort[] { 4, 3, 5, 6, 7, 6, 7, 3, 5, 7, 8, 9, 7, 8, 9, 3, 5, 5, 4, 5, 4, 5 };
            ushort[] numArray4 = new ushort[] { 0, 1, 4, 2, 5, 3, 2, 1, 2, 2 };
            // numArray5 pairs with the counts in numArray6. Entries 1 to 9 of numArray6 sum to 25,
            // matching numArray5. Changing any count without changing its index array shifts every
            // later row or runs past the end.
            ushort[] numArray5 = new ushort[] { 6, 7, 8, 9, 8, 9, 4, 8, 2, 4, 6, 1, 2, 1, 2, 3, 9, 1, 2, 3, 9, 1, 2, 7, 8 };
            ushort[] numArray6 = new ushort[] { 0, 4, 2, 2, 1, 2, 2, 4, 4, 4 };
            string str2 = "";
            this.ChartGrid.Children.Clear();
            this.ChartGrid.Children.Clear();
            this.ChartGrid.RowDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Clear();
            Viewbox viewboxPlanetMitraShatruTable = new Viewbox();
            viewboxPlanetMitraShatruTable.Stretch = System.Windows.Media.Stretch.Uniform;
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            int index = -1;
            this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchPlanetTableFriend"), ref this.resources);
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            index++;
            int num3 = 0;
            int num4 = 0;
            TextBlock textBlock;
            // Headers 0 to 3 go straight into columns 0 to 3, unlike the exalted table, which
            // skips labels.
            for (num3 = 0; num3 < 4; num3++)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize22;
                textBlock.FontFamily = this.fontSettings.TextFamily22;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                System.Windows.Controls.Grid.SetRow(textBlock, index);
                System.Windows.Controls.Grid.SetColumn(textBlock, num3);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = this.HeaderLabels[num3];
                this.ChartGrid.Children.Add(textBlock);
            }
            // num2, num5 and num6 are cursors into numArray, numArray3 and numArray5. They are
            // declared outside the row loop so each row resumes where the previous row stopped
            // instead of restarting at 0.
            ushort num2 = 0;
            ushort num5 = 0;
            ushort num6 = 0;
            for (num3 = 1; num3 < 10; num3++)
            {
                this.ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                index++;
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize21;
                textBlock.FontFamily = this.fontSettings.TextFamily21;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                System.Windows.Controls.Grid.SetRow(textBlock, index);
                System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = this.planetNames[num3];
                this.ChartGrid.Children.Add(textBlock);
                // str2 is reset before each column so one cell's text never carries into the next.
                str2 = "";
                // For planet 1, numArray2[1] is 3, so numArray entries 0 to 2 (2, 3 and 5) give
                // aizg[2], aizg[3] and aizg[5] joined by two separators. Planet 2 then starts at
                // entry 3.
                for (num4 = 0; num4 < numArray2[num3]; num4++)
                {
                    str2 = str2 + this.aizg[numArray[num2]];
                    num2++;
                    // The separator goes only between items, so a row with a count of 1 gets none
                    // and a count of 0 leaves the cell empty.
                    if (num4 < (numArray2[num3] - 1))
                    {
                        str2 = str2 + this.DateSeparator;
                    }
                }
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize23;
                textBlock.FontFamily = this.fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(textBlock, index);
                System.Windows.Controls.Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = str2;
                this.ChartGrid.Children.Add(textBlock);
                str2 = string.Empty;
                // Column 2 follows the same pattern. Planet 1 takes numArray4[1] = 1 entry,
                // numArray3[0] = 4, which gives aizg[4] alone. Planet 2 then takes four entries
                // starting at numArray3[1].
                for (num4 = 0; num4 < numArray4[num3]; num4++)
                {
                    str2 = str2 + this.aizg[numArray3[num5]];
                    num5++;
                    if (num4 < (numArray4[num3] - 1))
                    {
                        str2 = str2 + this.DateSeparator;
                    }
                }
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize23;
                textBlock.FontFamily = this.fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(textBlock, index);
                System.Windows.Controls.Grid.SetColumn(textBlock, 2);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = str2;
                this.ChartGrid.Children.Add(textBlock);
                str2 = string.Empty;
                // Column 3: planet 1 takes four entries of numArray5 (6, 7, 8 and 9). Planets 2
                // and 3 take two each, so planet 4 takes its single entry from numArray5[8], which
                // is 2.
                for (num4 = 0; num4 < numArray6[num3]; num4++)
                {
                    str2 = str2 + this.aizg[numArray5[num6]];
                    num6++;
                    if (num4 < (numArray6[num3] - 1))
                    {
                        str2 = str2 + this.DateSeparator;
                    }
                }
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize23;
                textBlock.FontFamily = this.fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(textBlock, index);
                System.Windows.Controls.Grid.SetColumn(textBlock, 3);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = str2;
                this.ChartGrid.Children.Add(textBlock);
            }
            // Same separator layout as the exalted table: four columns and index + 1 = 10 rows.
            int columnSpan = 3;
            this.AddVerticalSeparators(ref this.ChartGrid, 0, index + 1, columnSpan);
            int[] rows = new int[1];
            this.AddHorizontalSeparators(ref this.ChartGrid, rows, columnSpan + 1, 1);
            this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, columnSpan + 1, index);
        }

        /// <summary>
        /// Builds a three-column table for planets 1 to 8: the planet name, a hyphen-joined list of
        /// numbers and a single number, both shown as plain digits, with "--" where a row has no
        /// value. It reads HeaderLabels[0], [5] and [6] from tPanchPlanetTableFriend, the same
        /// resource key BuildFriendSignTable uses.
        /// </summary>
        private void BuildFriendPlanetTable()
        {
            // numArray is read in order through num4, using the counts in numArray2. Entries 1 to
            // 8 of numArray2 sum to 18, the length of numArray, and numArray2[0] is skipped
            // because rows start at 1.
            ushort[] numArray = new ushort[] { 1, 9, 10, 4, 3, 6, 4, 10, 2, 5, 9, 10, 11, 7, 6, 8, 10, 12 };
            ushort[] numArray2 = new ushort[] { 3, 3, 1, 2, 2, 5, 1, 4, 0 };
            // numArray3 holds one number per row, read at the row index. A 0 means no value and is
            // shown as "--", as for rows 7 and 8.
            ushort[] numArray3 = new ushort[] { 9, 3, 6, 1, 11, 5, 12, 0, 0 };
            string str2 = "";
            this.ChartGrid.Children.Clear();
            this.ChartGrid.RowDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Clear();
            Viewbox viewboxPlanetTableMMS_0 = new Viewbox();
            viewboxPlanetTableMMS_0.Stretch = System.Windows.Media.Stretch.Uniform;
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            int index = -1;
            this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchPlanetTableFriend"), ref this.resources);
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            index++;
            ushort num4 = 0;
            int num5 = 0;
            int num6 = 0;
            TextBlock textBlock = new TextBlock();
            textBlock.FontSize = this.fontSettings.TextSize22;
            textBlock.FontFamily = this.fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            System.Windows.Controls.Grid.SetRow(textBlock, index);
            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
            textBlock.Text = this.HeaderLabels[0];
            this.ChartGrid.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = this.fontSettings.TextSize22;
            textBlock.FontFamily = this.fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            System.Windows.Controls.Grid.SetRow(textBlock, index);
            System.Windows.Controls.Grid.SetColumn(textBlock, 1);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
            textBlock.Text = this.HeaderLabels[5];
            this.ChartGrid.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = this.fontSettings.TextSize22;
            textBlock.FontFamily = this.fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            System.Windows.Controls.Grid.SetRow(textBlock, index);
            System.Windows.Controls.Grid.SetColumn(textBlock, 2);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
            textBlock.Text = this.HeaderLabels[6];
            this.ChartGrid.Children.Add(textBlock);
            // Sign indexes 0 and 11 keep the full size, and every other sign gets a size 3 points
            // smaller. The cast to int truncates, so 18.7 becomes 18 or 15. The same TextFontSize field is
            // reused by BuildHouseTable with a different base size.
            if (this.SignIndex == 0 || this.SignIndex == 11)
            {
                this.TextFontSize = (int)this.fontSettings.TextSize23;
            }
            else
            {
                this.TextFontSize = (int)(this.fontSettings.TextSize23 - 3.0);
            }
            // num4 is shared across all rows and only moves forward, so it must start at the front
            // of numArray before the first row.
            num4 = 0;
            // The loop stops below 9, giving eight rows (planetNames[1] to [8]). index therefore
            // ends at 8, one less than in the nine-row tables.
            for (num6 = 1; num6 < 9; num6++)
            {
                this.ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                index++;
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize21;
                textBlock.FontFamily = this.fontSettings.TextFamily21;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                System.Windows.Controls.Grid.SetRow(textBlock, index);
                System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = this.planetNames[num6];
                this.ChartGrid.Children.Add(textBlock);
                // A count of 0 skips the joining loop, so "--" stays as the whole cell. Row 8 has
                // count 0, and num4 does not advance.
                if (numArray2[num6] == 0)
                {
                    str2 = "--";
                }
                else
                {
                    str2 = string.Empty;
                }
                // Row 1 takes numArray2[1] = 3 entries (1, 9 and 10) and produces "1-9-10". Row 2
                // takes one entry, 4, with no hyphen.
                for (num5 = 0; num5 < numArray2[num6]; num5++)
                {
                    str2 = str2 + numArray[num4].ToString();
                    num4++;
                    if (num5 < (numArray2[num6] - 1))
                    {
                        str2 = str2 + "-";
                    }
                }
                textBlock = new TextBlock();
                // These number cells use TextFontSize, chosen by SignIndex above, with
                // TextFamily25 rather than the 23 settings used for text cells elsewhere.
                textBlock.FontSize = (double)this.TextFontSize;
                textBlock.FontFamily = this.fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(textBlock, index);
                System.Windows.Controls.Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = str2;
                this.ChartGrid.Children.Add(textBlock);
                // Row 1 shows numArray3[1] = 3; rows whose entry is 0 keep "--".
                str2 = "--";
                if (numArray3[num6] > 0)
                {
                    str2 = numArray3[num6].ToString();
                }
                textBlock = new TextBlock();
                textBlock.FontSize = (double)this.TextFontSize;
                textBlock.FontFamily = this.fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(textBlock, index);
                System.Windows.Controls.Grid.SetColumn(textBlock, 2);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = str2;
                this.ChartGrid.Children.Add(textBlock);
            }
            // Three columns give columnSpan 2. index is 8 here, so the row count passed is 9, and
            // the last row handed to AddHorizontalSeparatorsFrom is 8.
            int columnSpan = 2;
            this.AddVerticalSeparators(ref this.ChartGrid, 0, index + 1, columnSpan);
            int[] rows = new int[1];
            this.AddHorizontalSeparators(ref this.ChartGrid, rows, columnSpan + 1, 1);
            this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, columnSpan + 1, index);
        }

        /// <summary>
        /// Builds a twelve-row house table. Column 0 holds the house number 1 to 12, column 1 holds
        /// HouseNames[i], and column 2 holds the PanchHouseTableNm entry for the same house. Column
        /// 0 has no header cell, and only HeaderLabels[0] and [1] are read.
        /// </summary>
        private void BuildHouseTable()
        {
            this.ChartGrid.Children.Clear();
            this.ChartGrid.RowDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Clear();
            Viewbox viewboxPlanetTableHouse = new Viewbox();
            viewboxPlanetTableHouse.Stretch = System.Windows.Media.Stretch.Uniform;
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            int index = -1;
            // The two header labels are placed in columns 1 and 2, leaving the number column's
            // header empty.
            this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchHouseTables"), ref this.resources);
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            index++;
            TextBlock textBlock = new TextBlock();
            textBlock.FontSize = this.fontSettings.TextSize22;
            textBlock.FontFamily = this.fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            System.Windows.Controls.Grid.SetRow(textBlock, index);
            System.Windows.Controls.Grid.SetColumn(textBlock, 1);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
            textBlock.Text = this.HeaderLabels[0];
            this.ChartGrid.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = this.fontSettings.TextSize22;
            textBlock.FontFamily = this.fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            System.Windows.Controls.Grid.SetRow(textBlock, index);
            System.Windows.Controls.Grid.SetColumn(textBlock, 2);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
            textBlock.Text = this.HeaderLabels[1];
            this.ChartGrid.Children.Add(textBlock);
            // Both strArray and HouseNames are indexed 0 to 11, so each needs at least twelve
            // entries.
            string[] strArray = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchHouseTableNm"), ref this.resources);
            // Same sign-based shrink as the planet-friend table, but from TextSize21. A base of
            // 20.5 gives 20 for signs 0 and 11 and 17 otherwise, and only the house-number column
            // uses the result.
            if (this.SignIndex == 0 || this.SignIndex == 11)
            {
                this.TextFontSize = (int)this.fontSettings.TextSize21;
            }
            else
            {
                this.TextFontSize = (int)(this.fontSettings.TextSize21 - 3.0);
            }
            byte index2 = 0;
            // index2 runs 0 to 11 and indexes HouseNames and strArray directly, while index
            // advances in step and ends at 12.
            for (index2 = 0; index2 < 12; index2++)
            {
                this.ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                index++;
                textBlock = new TextBlock();
                textBlock.FontSize = (double)this.TextFontSize;
                textBlock.FontFamily = this.fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                System.Windows.Controls.Grid.SetRow(textBlock, index);
                System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                // The shown number is one-based, so index2 0 appears as 1 and 11 as 12.
                textBlock.Text = System.Convert.ToString((int)(index2 + 1));
                this.ChartGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize21;
                textBlock.FontFamily = this.fontSettings.TextFamily21;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                System.Windows.Controls.Grid.SetRow(textBlock, index);
                System.Windows.Controls.Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = this.HouseNames[(int)index2];
                this.ChartGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize23;
                textBlock.FontFamily = this.fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                System.Windows.Controls.Grid.SetRow(textBlock, index);
                System.Windows.Controls.Grid.SetColumn(textBlock, 2);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = strArray[(int)index2];
                this.ChartGrid.Children.Add(textBlock);
            }
            // After the header and twelve house rows index is 12, so 13 is passed as the row
            // count, 3 as the column count, and rows 1 to 12 get horizontal separators.
            int columnSpan = 2;
            this.AddVerticalSeparators(ref this.ChartGrid, 0, index + 1, columnSpan);
            int[] rows = new int[1];
            this.AddHorizontalSeparators(ref this.ChartGrid, rows, columnSpan + 1, 1);
            this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, columnSpan + 1, index);
        }
    }
}

/*
 * Rebuilds the shared ChartGrid as one of four numerology tables: a header row followed by nine
 * rows for the numbers 1 to 9. Cell text comes from resource templates expanded through
 * GlobalState.ExpandTemplateSegments and from fixed lookup tables inside each method. Every build
 * first clears the grid's children, rows and columns, so the methods can be called in any order
 * and the grid shows only the table built last. HeaderLabels and TextFontSize are shared fields
 * that each build overwrites. Separator lines are added last, once all rows exist.
 */
namespace Horoscope
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    public sealed partial class LeoPlanetDegree : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Builds a three-column table. Column 0 holds the number, column 1 joins up to three
        /// SignNames2 entries, and column 2 joins three MonthNames2 entries, all picked through the
        /// fixed index tables below.
        /// </summary>
        private void BuildPlanetTable3()
        {
            // Children, rows and columns are all cleared before rebuilding. Otherwise the new rows
            // would be added after the rows of an earlier table, and cells from a table with a
            // different column count would stay in the grid.
            this.ChartGrid.Children.Clear();
            this.ChartGrid.Children.Clear();
            this.ChartGrid.RowDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock textBlock;
            // Starts at -1 and goes up by one each time a RowDefinition is added, so it always
            // indexes the newest row. The header lands in row 0 and numbers 1 to 9 land in rows 1
            // to 9.
            int rowIndex = -1;
            // HeaderLabels is shared by all four builds. This table reads entries 0 to 2, but the
            // other builds read entries up to 8, so the expanded template must yield at least nine
            // labels.
            this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchNumerologyTableSubSub3to6"), ref this.resources);
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex += 1;
            byte column = 0;
            byte number = 0;
            string text = string.Empty;
            // Flattened 9x3 table read at (number - 1) * 3 + column, where 9 marks an empty slot.
            // The largest filled value is 6, so SignNames2 needs at least seven entries. Empty
            // slots occur only in the last column, for numbers 1 and 7, which therefore show two
            // names.
            ushort[] signIndices = new ushort[] { 0, 1, 9, 1, 0, 5, 2, 5, 4, 0, 1, 6, 4, 3, 5, 5, 4, 2, 0, 1, 9, 6, 0, 1, 2, 3, 5 };
            // Same 9x3 layout as signIndices but with no empty slots, so every row shows three
            // names. Values reach 8, so MonthNames2 needs at least nine entries. For example,
            // number 3, column 2 reads index 8, which holds 8.
            ushort[] monthIndices = new ushort[] { 0, 3, 7, 1, 6, 8, 2, 0, 8, 0, 3, 7, 2, 4, 8, 2, 0, 8, 1, 5, 6, 0, 3, 7, 2, 5, 8 };
            // Header cells for columns 0 to 2 take HeaderLabels[0] to HeaderLabels[2] in order.
            for (column = 0; column < 3; column += 1)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize22;
                textBlock.FontFamily = this.fontSettings.TextFamily22;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, column);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = this.HeaderLabels[column];
                this.ChartGrid.Children.Add(textBlock);
            }

            // Only SignIndex 0 or 11 keeps the full TextSize21. Any other value shrinks it by 3
            // before the int cast, which truncates: 20.5 becomes 17. In this table the result
            // sizes only the number column.
            if ((this.SignIndex == 0) || (this.SignIndex == 11))
            {
                this.TextFontSize = (int)this.fontSettings.TextSize21;
            }
            else
            {
                this.TextFontSize = (int)(this.fontSettings.TextSize21 - 3.0);
            }

            // One new RowDefinition per number, so after the loop the grid has ten rows and
            // rowIndex is 9.
            for (number = 1; number <= 9; number += 1)
            {
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex++;
                textBlock = new TextBlock();
                textBlock.FontSize = this.TextFontSize;
                textBlock.FontFamily = this.fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                // The extra 10 added to the right margin of columns 0 and 1 widens the gap before
                // the next column. The last column keeps the plain marginRight.
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight + 10.0, 0.0);
                textBlock.Text = number.ToString();
                this.ChartGrid.Children.Add(textBlock);
                text = string.Empty;
                // Joins the three slots for this number. Number 1 reads {0, 1, 9}, which gives
                // SignNames2[0] + DateSeparator + SignNames2[1]; the third slot is skipped and
                // adds nothing.
                for (column = 0; column < 3; column += 1)
                {
                    if (signIndices[((number - 1) * 3) + column] != 9)
                    {
                        text += this.SignNames2[signIndices[((number - 1) * 3) + column]];
                    }

                    // A separator goes in only when the next slot is filled, whether or not the
                    // current one was. Because filled slots come first in every row of these
                    // tables, the text never starts with a separator or holds two in a row.
                    if ((column < 2) && (signIndices[((number - 1) * 3) + column + 1] != 9))
                    {
                        text += this.DateSeparator;
                    }
                }

                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize23;
                textBlock.FontFamily = this.fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight + 10.0, 0.0);
                textBlock.Text = text;
                this.ChartGrid.Children.Add(textBlock);
                // The text is reset here; without this the month names would be appended after the
                // sign names already shown in column 1.
                text = string.Empty;
                // Same joining rule applied to monthIndices. Number 3 reads {2, 0, 8} and gives
                // MonthNames2[2], MonthNames2[0] and MonthNames2[8], joined by two separators.
                for (column = 0; column < 3; column += 1)
                {
                    if (monthIndices[((number - 1) * 3) + column] != 9)
                    {
                        text += this.MonthNames2[monthIndices[((number - 1) * 3) + column]];
                    }

                    if ((column < 2) && (monthIndices[((number - 1) * 3) + column + 1] != 9))
                    {
                        text += this.DateSeparator;
                    }
                }

                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize23;
                textBlock.FontFamily = this.fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 2);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = text;
                this.ChartGrid.Children.Add(textBlock);
            }

            // Separators are added only after every cell exists. These calls receive the header
            // row 0, the row count rowIndex + 1 (10), the final row index rowIndex (9) and the
            // column count lastColumn + 1 (3).
            int lastColumn = 2;
            this.AddVerticalSeparators(ref this.ChartGrid, 0, rowIndex + 1, lastColumn);
            this.AddHorizontalSeparators(ref this.ChartGrid, new int[] { 0 }, lastColumn + 1, 1);
            this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, lastColumn + 1, rowIndex);
        }

        /// <summary>
        /// Builds a three-column table. Column 0 holds the number, column 1 a fixed list from
        /// birthDates, and column 2 the FavoriteStoneNames entry at position number - 1.
        /// </summary>
        private void BuildNumberStoneTable()
        {
            this.ChartGrid.Children.Clear();
            this.ChartGrid.Children.Clear();
            this.ChartGrid.RowDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock textBlock;
            int rowIndex = -1;
            this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchNumerologyTableSubSub3to6"), ref this.resources);
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex += 1;
            byte number = 0;
            // Entry n - 1 lists the values from 1 to 31 that differ from n by a multiple of 9.
            // Number 4 reaches 31 and gets four values, while number 5 stops at 23 because 32
            // would pass 31.
            string[] birthDates = new string[9];
            birthDates[0] = "1,10,19,28";
            birthDates[1] = "2,11,20,29";
            birthDates[2] = "3,12,21,30";
            birthDates[3] = "4,13,22,31";
            birthDates[4] = "5,14,23";
            birthDates[5] = "6,15,24";
            birthDates[6] = "7,16,25";
            birthDates[7] = "8,17,26";
            birthDates[8] = "9,18,27";
            // Re-expanded on every build and read at number - 1, so the expanded list needs at
            // least nine entries.
            this.FavoriteStoneNames = GlobalState.ExpandTemplateSegments(this.resources.GetString("AstroNumFavStoneNm"), ref this.resources);
            textBlock = new TextBlock();
            textBlock.FontSize = this.fontSettings.TextSize22;
            textBlock.FontFamily = this.fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, rowIndex);
            Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
            // This table uses HeaderLabels 0, 3 and 4; labels 1 and 2 belong to the three-column
            // planet table.
            textBlock.Text = this.HeaderLabels[0];
            this.ChartGrid.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = this.fontSettings.TextSize22;
            textBlock.FontFamily = this.fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, rowIndex);
            Grid.SetColumn(textBlock, 1);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
            textBlock.Text = this.HeaderLabels[3];
            this.ChartGrid.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = this.fontSettings.TextSize22;
            textBlock.FontFamily = this.fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, rowIndex);
            Grid.SetColumn(textBlock, 2);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
            textBlock.Text = this.HeaderLabels[4];
            this.ChartGrid.Children.Add(textBlock);
            // Unlike the other builds, this one derives the size from TextSize23. TextFontSize
            // sizes both the number column and the dates column here, while the stone column keeps
            // the full TextSize23.
            if ((this.SignIndex == 0) || (this.SignIndex == 11))
            {
                this.TextFontSize = (int)this.fontSettings.TextSize23;
            }
            else
            {
                this.TextFontSize = (int)(this.fontSettings.TextSize23 - 3.0);
            }

            for (number = 1; number <= 9; number += 1)
            {
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex++;
                textBlock = new TextBlock();
                textBlock.FontSize = this.TextFontSize;
                textBlock.FontFamily = this.fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = number.ToString();
                this.ChartGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = this.TextFontSize;
                textBlock.FontFamily = this.fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                // birthDates is zero-based, so number 1 reads entry 0 and number 9 reads entry 8.
                textBlock.Text = birthDates[number - 1];
                this.ChartGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize23;
                textBlock.FontFamily = this.fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 2);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = this.FavoriteStoneNames[number - 1];
                this.ChartGrid.Children.Add(textBlock);
            }

            // Same separator calls as the planet table, with three columns (lastColumn + 1) and
            // ten rows.
            int lastColumn = 2;
            this.AddVerticalSeparators(ref this.ChartGrid, 0, rowIndex + 1, lastColumn);
            this.AddHorizontalSeparators(ref this.ChartGrid, new int[] { 0 }, lastColumn + 1, 1);
            this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, lastColumn + 1, rowIndex);
        }

        /// <summary>
        /// Builds a two-column table. Column 0 holds the number, and column 1 joins up to three
        /// OtherFavStoneNames entries chosen through stoneIndices.
        /// </summary>
        private void BuildOtherStoneTable()
        {
            this.ChartGrid.Children.Clear();
            this.ChartGrid.Children.Clear();
            this.ChartGrid.RowDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // This template is expanded on every build, before the header, so OtherFavStoneNames always matches
            // the current resource set when stoneIndices reads it.
            this.OtherFavStoneNames = GlobalState.ExpandTemplateSegments(this.resources.GetString("AstroNumOtherFavStoneNm"), ref this.resources);
            TextBlock textBlock;
            int rowIndex = -1;
            // Only HeaderLabels 0 and 5 are read here, because this table has just two columns.
            this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchNumerologyTableSubSub3to6"), ref this.resources);
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex += 1;
            byte column = 0;
            byte number = 0;
            string text = string.Empty;
            // Flattened 9x3 table of indices into OtherFavStoneNames, where 99 marks an empty slot. The filled
            // values run 0 to 14 in order, so OtherFavStoneNames must hold at least 15 entries. Number 5 reads
            // {6, 7, 8} and shows three stones joined by DateSeparator.
            ushort[] stoneIndices = new ushort[] { 0, 1, 99, 2, 99, 99, 3, 4, 99, 5, 99, 99, 6, 7, 8, 9, 10, 99, 11, 99, 99, 12, 13, 99, 14, 99, 99 };
            textBlock = new TextBlock();
            textBlock.FontSize = this.fontSettings.TextSize22;
            textBlock.FontFamily = this.fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, rowIndex);
            Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
            textBlock.Text = this.HeaderLabels[0];
            this.ChartGrid.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = this.fontSettings.TextSize22;
            textBlock.FontFamily = this.fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, rowIndex);
            Grid.SetColumn(textBlock, 1);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
            textBlock.Text = this.HeaderLabels[5];
            this.ChartGrid.Children.Add(textBlock);
            // Here TextFontSize sizes only the number column; the joined stone text is always set
            // in TextSize23.
            if ((this.SignIndex == 0) || (this.SignIndex == 11))
            {
                this.TextFontSize = (int)this.fontSettings.TextSize21;
            }
            else
            {
                this.TextFontSize = (int)(this.fontSettings.TextSize21 - 3.0);
            }

            for (number = 1; number <= 9; number += 1)
            {
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex = rowIndex + 1;
                textBlock = new TextBlock();
                textBlock.FontSize = this.TextFontSize;
                textBlock.FontFamily = this.fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = number.ToString();
                this.ChartGrid.Children.Add(textBlock);
                text = string.Empty;
                // The three slots are walked as in the planet table, but with 99 as the empty
                // marker. Number 2 reads {2, 99, 99} and shows OtherFavStoneNames[2] alone with no
                // separator. Number 1 reads {0, 1, 99} and shows two names joined by
                // DateSeparator.
                for (column = 0; column < 3; column += 1)
                {
                    if (stoneIndices[((number - 1) * 3) + column] != 99)
                    {
                        text += this.OtherFavStoneNames[stoneIndices[((number - 1) * 3) + column]];
                    }

                    if ((column < 2) && (stoneIndices[((number - 1) * 3) + column + 1] != 99))
                    {
                        text += this.DateSeparator;
                    }
                }

                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize23;
                textBlock.FontFamily = this.fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = text;
                this.ChartGrid.Children.Add(textBlock);
            }

            // lastColumn is 1 because this grid has only two ColumnDefinitions, so the separator
            // calls get a column count of 2.
            int lastColumn = 1;
            this.AddVerticalSeparators(ref this.ChartGrid, 0, rowIndex + 1, lastColumn);
            this.AddHorizontalSeparators(ref this.ChartGrid, new int[] { 0 }, lastColumn + 1, 1);
            this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, lastColumn + 1, rowIndex);
        }

        /// <summary>
        /// Builds a four-column table. Column 0 holds the number, followed by the GodNames,
        /// FavoriteMetalNames and FavoriteColorNames entries at position number - 1.
        /// </summary>
        private void BuildGodMetalColorTable()
        {
            this.ChartGrid.Children.Clear();
            this.ChartGrid.Children.Clear();
            this.ChartGrid.RowDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock textBlock;
            int rowIndex = -1;
            this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchNumerologyTableSubSub3to6"), ref this.resources);
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex += 1;
            byte number = 0;
            // All three lists are re-expanded on every build and read at the same position, number
            // - 1, so each must yield at least nine entries for the rows to line up.
            this.GodNames = GlobalState.ExpandTemplateSegments(this.resources.GetString("AstroNumGodNm"), ref this.resources);
            this.FavoriteMetalNames = GlobalState.ExpandTemplateSegments(this.resources.GetString("AstroNumFavMetalNm"), ref this.resources);
            this.FavoriteColorNames = GlobalState.ExpandTemplateSegments(this.resources.GetString("AstroNumFavColorNm"), ref this.resources);
            textBlock = new TextBlock();
            textBlock.FontSize = this.fontSettings.TextSize22;
            textBlock.FontFamily = this.fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, rowIndex);
            Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
            textBlock.Text = this.HeaderLabels[0];
            this.ChartGrid.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = this.fontSettings.TextSize22;
            textBlock.FontFamily = this.fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, rowIndex);
            Grid.SetColumn(textBlock, 1);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
            // The three data columns take HeaderLabels 6, 7 and 8, the highest labels any of the
            // four builds reads.
            textBlock.Text = this.HeaderLabels[6];
            this.ChartGrid.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = this.fontSettings.TextSize22;
            textBlock.FontFamily = this.fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, rowIndex);
            Grid.SetColumn(textBlock, 2);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
            textBlock.Text = this.HeaderLabels[7];
            this.ChartGrid.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = this.fontSettings.TextSize22;
            textBlock.FontFamily = this.fontSettings.TextFamily22;
            textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, rowIndex);
            Grid.SetColumn(textBlock, 3);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
            textBlock.Text = this.HeaderLabels[8];
            this.ChartGrid.Children.Add(textBlock);
            // TextFontSize sizes only the number column here; the three name columns use
            // TextSize23.
            if ((this.SignIndex == 0) || (this.SignIndex == 11))
            {
                this.TextFontSize = (int)this.fontSettings.TextSize21;
            }
            else
            {
                this.TextFontSize = (int)(this.fontSettings.TextSize21 - 3.0);
            }

            for (number = 1; number <= 9; number += 1)
            {
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex++;
                textBlock = new TextBlock();
                textBlock.FontSize = this.TextFontSize;
                textBlock.FontFamily = this.fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = number.ToString();
                this.ChartGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize23;
                textBlock.FontFamily = this.fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = this.GodNames[number - 1];
                this.ChartGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize23;
                textBlock.FontFamily = this.fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 2);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = this.FavoriteMetalNames[number - 1];
                this.ChartGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize23;
                textBlock.FontFamily = this.fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 3);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = this.FavoriteColorNames[number - 1];
                this.ChartGrid.Children.Add(textBlock);
            }

            // With four columns, lastColumn is 3, so the separator calls get a column count of 4
            // and the same ten rows.
            int lastColumn = 3;
            this.AddVerticalSeparators(ref this.ChartGrid, 0, rowIndex + 1, lastColumn);
            this.AddHorizontalSeparators(ref this.ChartGrid, new int[] { 0 }, lastColumn + 1, 1);
            this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, lastColumn + 1, rowIndex);
        }
    }
}

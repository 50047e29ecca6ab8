/*
 * Fills the shared ChartGrid of the LeoPlanetDegree control with one of two layouts, chosen by
 * which method is called. Each method first clears ChartGrid's children, rows and columns, so the
 * two methods can take turns without leftovers. BuildYantraGrid shows a header above a 3 by 3
 * block of bordered number cells. RebuildFavoritesLayout shows an 11-row table with labels in one
 * column and values in the other. Both reload their label text through
 * GlobalState.ExpandTemplateSegments and overwrite TableLabels. Both use PlanetNumber, which must
 * be 1 to 9, to pick entries from fixed tables or resource lists. Both set TextFontSize from
 * SignIndex before building the text.
 */
namespace Horoscope
{
    using System;
    using System.Resources;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;


    #region Planet ==================================
    public sealed partial class LeoPlanetDegree : UserControl
    {
        #region Builds the Yantra pattern of Boxes with their corresponding numbers ==================================
        /// <summary>
        /// Rebuilds ChartGrid as row 0 (the header) over rows 1 to 3 holding nine cells. The cell
        /// values come from the block of numerologyYantra2 chosen by PlanetNumber. Because
        /// TableLabels is reloaded here, the header does not depend on what RebuildFavoritesLayout
        /// left in it.
        /// </summary>
        private void BuildYantraGrid()
        {
            // Clearing children, rows and columns first lets this method and
            // RebuildFavoritesLayout reuse the same grid. Without it, the rows and cells of the
            // previous layout would stay and the new ones would be added alongside them.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            // Holds nine blocks of nine values, one block per PlanetNumber, read row by row. Each
            // block is the first block with PlanetNumber - 1 added to every entry, so block 2
            // starts 7, 2, 9 where block 1 starts 6, 1, 8. A cell reads index (PlanetNumber - 1) *
            // 9 + telCode. For example, PlanetNumber 3 with telCode 4 reads index 22, which holds
            // 7.
            short[] numerologyYantra2 = new short[] { 6, 1, 8, 7, 5, 3, 2, 9, 4, 7, 2, 9, 8, 6, 4, 3, 10, 5, 8, 3, 10, 9, 7, 5, 4, 11, 6, 9, 4, 11, 10, 8, 6, 5, 12, 7, 10, 5, 12, 11, 9, 7, 6, 13, 8, 11, 6, 13, 12, 10, 8, 7, 14, 9, 12, 7, 14, 13, 11, 9, 8, 15, 10, 13, 8, 15, 14, 12, 10, 9, 16, 11, 14, 9, 16, 15, 13, 11, 10, 17, 12 };
            string lineOneRight = "";

            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            // The header spans columns 0 to 2. The cells take column telCode % 3, which is also 0
            // to 2.
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            System.Windows.Controls.TextBlock headerText;
            int rowcount = -1;
            // TableLabels[0] is the title text that follows the number in the header.
            TableLabels = GlobalState.ExpandTemplateSegments(resources.GetString("lNumerologyYantra"), ref resources);

            #region Print Details in Left Side
            // telCode serves twice: here as 0 to pick the first label, and then as the counter for
            // the nine cells in the loop below.
            byte telCode = 0;
            // Example: with PlanetNumber 3, this reads aize[3] followed by the first TableLabels entry.
            // aize is indexed by the number itself, not by number - 1.
            lineOneRight = aize[(int)(this.PlanetNumber)] + " " + TableLabels[(int)telCode];
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rowcount++;
            headerText = new System.Windows.Controls.TextBlock();
            headerText.FontSize = (double)fontSettings.TextSize21;
            headerText.FontFamily = fontSettings.TextFamily21;
            headerText.Foreground = ((Brush)(new SolidColorBrush(GlobalState.FontScheme.ThemeColor05)));
            System.Windows.Controls.Grid.SetRow(headerText, rowcount);
            System.Windows.Controls.Grid.SetColumn(headerText, 0);
            System.Windows.Controls.Grid.SetColumnSpan(headerText, 3);
            headerText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            headerText.Text = lineOneRight;
            ChartGrid.Children.Add(headerText);
            // These three rows become rows 1 to 3 for the cells. The loop computes each cell's row
            // from telCode directly, so rowcount is not read after this point.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rowcount++;
            #endregion

            // Sign indices 0 and 11 get the full TextSize23. Every other sign gets the same size
            // minus 3. The result is stored in TextFontSize for the cell text.
            if (this.SignIndex == 0 || this.SignIndex == 11)
                this.TextFontSize = (int)fontSettings.TextSize23;
            else
                this.TextFontSize = (int)(fontSettings.TextSize23 - 3);

            #region Printing Yantra - Row 1 to 3
            // Left and top stay 1 for every cell, while right and bottom are chosen per cell
            // below. Each cell therefore draws its own left and top edges, and only the right
            // column and bottom row add the closing edges. This gives single lines between
            // neighbouring cells rather than doubled ones.
            double leftThickness = 1;
            double topThickness = 1;
            double rightThickness = 0;
            double bottomThickness = 0;
            System.Windows.Controls.Border border = new System.Windows.Controls.Border();

            for (telCode = 0; telCode < 9; telCode++)
            {
                border = new System.Windows.Controls.Border();
                // telCode 2 and 5 are right-column cells above the bottom row, 6 and 7 are
                // bottom-row cells, and 8 is the bottom-right corner, which needs both edges. For
                // example, telCode 5 gets Thickness(1, 1, 1, 0), and telCode 4 gets Thickness(1,
                // 1, 0, 0).
                if (telCode == 2 || telCode == 5)
                {
                    rightThickness = 1;
                    bottomThickness = 0;
                }
                else if (telCode == 6 || telCode == 7)
                {
                    bottomThickness = 1;
                    rightThickness = 0;
                }
                else if (telCode == 8)
                {
                    rightThickness = 1;
                    bottomThickness = 1;
                }
                else
                {
                    rightThickness = 0;
                    bottomThickness = 0;
                }
                border.BorderThickness = new System.Windows.Thickness(leftThickness, topThickness, rightThickness, bottomThickness);
                border.BorderBrush = ((Brush)(new SolidColorBrush(GlobalState.FontScheme.ThemeColor31)));
                lineOneRight = numerologyYantra2[(((this.PlanetNumber - 1) * 9) + telCode)].ToString();
                headerText = new System.Windows.Controls.TextBlock();
                headerText.FontSize = (double)TextFontSize;
                headerText.FontFamily = fontSettings.TextFamily25;
                headerText.Foreground = ((Brush)(new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)));
                // The cell goes to column telCode % 3 and row telCode / 3 + 1, where the + 1 skips
                // the header row. telCode / 3 is already integer division, so Floor leaves it
                // unchanged. For example, telCode 7 lands in column 1, row 3.
                System.Windows.Controls.Grid.SetColumn(border, (telCode % 3));
                System.Windows.Controls.Grid.SetRow(border, (System.Convert.ToInt32(System.Math.Floor((double)(telCode / 3)))) + 1);

                headerText.Margin = new System.Windows.Thickness(10, 10, 10, 10);
                headerText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                headerText.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                headerText.Text = lineOneRight;
                // The grid position is set on the Border because the Border, not the TextBlock, is
                // the child added to ChartGrid.
                border.Child = headerText;
                ChartGrid.Children.Add(border);
            }
            #endregion
        }
        #endregion =============================================================================

        #region Shows the Various Numerology Favourites 
        /// <summary>
        /// Rebuilds ChartGrid as 11 rows in two columns. All labels are placed in column 0 first;
        /// then rowIndex restarts at 0 and the values fill column 1 in the same row order. Values
        /// come from resource lists and fixed tables indexed through PlanetNumber - 1. The method
        /// also reads AbsoluteValues, RawValues, SignNames2, MonthNames2, ExtraLabels and
        /// DateSeparator, which it does not set.
        /// </summary>
        private void RebuildFavoritesLayout()
        {
            // Holds three SignNames2 indices per number, starting at (PlanetNumber - 1) * 3. The
            // value 9 marks an empty slot and appears only in a third position, so a name list
            // never begins or ends with a separator.
            short[] DescXPos = new short[] { 0, 1, 9, 1, 0, 5, 2, 5, 4, 0, 1, 6, 4, 3, 5, 5, 4, 2, 0, 1, 9, 6, 0, 1, 2, 3, 5 };
            // Holds three MonthNames2 indices per number, laid out like DescXPos. No entry is 9,
            // so all three months are always shown, and the highest index, 8, means MonthNames2
            // needs at least nine entries.
            short[] DescYPos = new short[] { 0, 3, 7, 1, 6, 8, 2, 0, 8, 0, 3, 7, 2, 4, 8, 2, 0, 8, 1, 5, 6, 0, 3, 7, 2, 5, 8 };
            // Three indices into OtherFavStoneNames per number, with 99 marking an empty slot. The highest index
            // used is 14, so OtherFavStoneNames needs at least 15 entries.
            short[] SubDescXPos = new short[] { 0, 1, 99, 2, 99, 99, 3, 4, 99, 5, 99, 99, 6, 7, 8, 9, 10, 99, 11, 99, 99, 12, 13, 99, 14, 99, 99 };
            // Entry n - 1 lists every day from 1 to 31 that equals n plus a multiple of 9. For
            // example, PlanetNumber 4 gives "4, 13, 22, 31". Only the first four entries reach
            // four days, because the next step would pass 31.
            string[] NumbersToReplace = new string[] { "1, 10, 19, 28", "2, 11, 20, 29", "3, 12, 21, 30", "4, 13, 22, 31", "5, 14, 23", "6, 15, 24", "7, 16, 25", "8, 17, 26", "9, 18, 27" };
            string lineOneRight = "";

            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            System.Windows.Controls.Viewbox viewBox = new System.Windows.Controls.Viewbox();
            viewBox.Stretch = System.Windows.Media.Stretch.Uniform;
            // Column 0 holds the labels and column 1 the values.
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            // The colour, metal, stone and god lists are indexed by PlanetNumber - 1, so each
            // resource must yield at least nine segments. OtherFavStoneNames is indexed through
            // SubDescXPos instead. All five lists are reloaded on every call.
            FavoriteColorNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroNumFavColorNm"), ref resources);
            FavoriteMetalNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroNumFavMetalNm"), ref resources);
            FavoriteStoneNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroNumFavStoneNm"), ref resources);
            OtherFavStoneNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroNumOtherFavStoneNm"), ref resources);
            GodNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroNumGodNm"), ref resources);

            System.Windows.Controls.TextBlock headerText;
            int rowIndex = -1;
            TableLabels = GlobalState.ExpandTemplateSegments(resources.GetString("lNumerologyFavorites"), ref resources);
            // cnt is a byte reused first as the index of the first label and then as the counter
            // in each loop below.
            byte cnt = 0;

            #region Print Details in Left Side
            // TableLabels[0] labels row 0. The loop below fills TableLabels[1] to TableLabels[10] into rows 1 to 10, so
            // the resource must supply at least 11 segments.
            lineOneRight = TableLabels[(int)(cnt)];
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rowIndex++;
            headerText = new System.Windows.Controls.TextBlock();
            headerText.FontSize = (double)fontSettings.TextSize21;
            headerText.FontFamily = fontSettings.TextFamily21;
            headerText.Foreground = ((Brush)(new SolidColorBrush(GlobalState.FontScheme.ThemeColor05)));
            System.Windows.Controls.Grid.SetRow(headerText, rowIndex);
            System.Windows.Controls.Grid.SetColumn(headerText, 0);
            headerText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            headerText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            headerText.Margin = new System.Windows.Thickness((marginLeft), 0, marginRight, 0);
            headerText.Text = lineOneRight;
            ChartGrid.Children.Add(headerText);
            #endregion
            // This loop fills the labels for rows 1 to 10, so rowIndex ends at 10.
            for (cnt = 1; cnt < 11; cnt++)
            {
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                rowIndex++;
                headerText = new System.Windows.Controls.TextBlock();
                headerText.FontSize = (double)fontSettings.TextSize21;
                headerText.FontFamily = fontSettings.TextFamily21;
                headerText.Foreground = ((Brush)(new SolidColorBrush(GlobalState.FontScheme.ThemeColor05)));
                System.Windows.Controls.Grid.SetRow(headerText, rowIndex);
                System.Windows.Controls.Grid.SetColumn(headerText, 0);
                headerText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                headerText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                headerText.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                headerText.Text = TableLabels[(int)cnt];
                ChartGrid.Children.Add(headerText);
            }

            // Uses the same rule as BuildYantraGrid. Here TextFontSize applies only to value rows
            // 0, 1 and 4; the other value rows use the fixed TextSize23 and TextFamily23.
            if (this.SignIndex == 0 || this.SignIndex == 11)
                this.TextFontSize = (int)fontSettings.TextSize23;
            else
                this.TextFontSize = (int)(fontSettings.TextSize23 - 3);

            lineOneRight = "";
            // Row 0 shows the first eight AbsoluteValues joined by ", ". The comma is added only
            // after cnt 0 to 6, so no separator trails the list. Math.Abs drops the sign, so -3 is
            // shown as 3. AbsoluteValues must hold at least eight entries.
            for (cnt = 0; cnt < 8; cnt++)
            {
                lineOneRight += System.Convert.ToString(System.Math.Abs(AbsoluteValues[(int)cnt]));
                if (cnt < 7)
                    lineOneRight += ", ";
            }
            // rowIndex is reset to 0 because the labels ended at row 10. From here each value goes
            // one row lower, so the value in row r sits beside TableLabels[r].
            rowIndex = 0;
            headerText = new System.Windows.Controls.TextBlock();
            headerText.FontSize = (double)(this.TextFontSize);
            headerText.FontFamily = fontSettings.TextFamily25;
            headerText.Foreground = ((Brush)(new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)));
            System.Windows.Controls.Grid.SetRow(headerText, rowIndex);
            System.Windows.Controls.Grid.SetColumn(headerText, 1);
            headerText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            headerText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            headerText.Margin = new System.Windows.Thickness((marginLeft), 0, marginRight, 0);
            headerText.Text = lineOneRight;
            ChartGrid.Children.Add(headerText);

            lineOneRight = "";
            // Row 1 prints the first eight RawValues as they are, with signs kept, unlike row 0.
            // RawValues also needs at least eight entries.
            for (cnt = 0; cnt < 8; cnt++)
            {
                lineOneRight += RawValues[(int)cnt].ToString();
                if (cnt < 7)
                    lineOneRight += ", ";
            }
            rowIndex += 1;
            headerText = new System.Windows.Controls.TextBlock();
            headerText.FontSize = (double)this.TextFontSize;
            headerText.FontFamily = fontSettings.TextFamily25;
            headerText.Foreground = ((Brush)(new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)));
            System.Windows.Controls.Grid.SetRow(headerText, rowIndex);
            System.Windows.Controls.Grid.SetColumn(headerText, 1);
            headerText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            headerText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            headerText.Margin = new System.Windows.Thickness((marginLeft), 0, marginRight, 0);
            headerText.Text = lineOneRight;
            ChartGrid.Children.Add(headerText);

            lineOneRight = "";
            // Row 2 joins the sign names. A separator follows a slot whenever the next slot is not
            // 9, so it depends on the next entry rather than the current one. For example,
            // PlanetNumber 1 reads 0, 1, 9 and gives SignNames2[0], a separator, SignNames2[1],
            // and nothing for the empty third slot.
            for (cnt = 0; cnt < 3; cnt++)
            {
                if (DescXPos[(this.PlanetNumber - 1) * 3 + cnt] != 9)
                    lineOneRight += SignNames2[(int)DescXPos[(this.PlanetNumber - 1) * 3 + cnt]];
                if (cnt < 2 && DescXPos[(this.PlanetNumber - 1) * 3 + cnt + 1] != 9)
                    lineOneRight += DateSeparator + "  ";
            }
            rowIndex += 1;
            headerText = new System.Windows.Controls.TextBlock();
            headerText.FontSize = (double)fontSettings.TextSize23;
            headerText.FontFamily = fontSettings.TextFamily23;
            headerText.Foreground = ((Brush)(new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)));
            System.Windows.Controls.Grid.SetRow(headerText, rowIndex);
            System.Windows.Controls.Grid.SetColumn(headerText, 1);
            headerText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            headerText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            headerText.Margin = new System.Windows.Thickness((marginLeft), 0, marginRight, 0);
            headerText.Text = lineOneRight;
            ChartGrid.Children.Add(headerText);

            lineOneRight = string.Empty;
            // Row 3 joins the month names from DescYPos in the same way as row 2.
            for (cnt = 0; cnt < 3; cnt++)
            {
                if (DescYPos[(this.PlanetNumber - 1) * 3 + cnt] != 9)
                    lineOneRight += MonthNames2[(int)DescYPos[(this.PlanetNumber - 1) * 3 + cnt]];

                // This separator uses two spaces, as above. The OtherFavStoneNames list further down uses one.
                if (cnt < 2 && DescYPos[(this.PlanetNumber - 1) * 3 + cnt + 1] != 9)
                    lineOneRight += DateSeparator + "  ";
            }
            rowIndex += 1;
            headerText = new System.Windows.Controls.TextBlock();
            headerText.FontSize = (double)fontSettings.TextSize23;
            headerText.FontFamily = fontSettings.TextFamily23;
            headerText.Foreground = ((Brush)(new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)));
            System.Windows.Controls.Grid.SetRow(headerText, rowIndex);
            System.Windows.Controls.Grid.SetColumn(headerText, 1);
            headerText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            headerText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            headerText.Margin = new System.Windows.Thickness((marginLeft), 0, marginRight, 0);
            headerText.Text = lineOneRight;
            ChartGrid.Children.Add(headerText);

            // Row 4 shows the day list for the number as one fixed string, without lookup in
            // resources.
            lineOneRight = NumbersToReplace[this.PlanetNumber - 1];
            rowIndex += 1;
            headerText = new System.Windows.Controls.TextBlock();
            headerText.FontSize = (double)this.TextFontSize;
            headerText.FontFamily = fontSettings.TextFamily25;
            headerText.Foreground = ((Brush)(new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)));
            System.Windows.Controls.Grid.SetRow(headerText, rowIndex);
            System.Windows.Controls.Grid.SetColumn(headerText, 1);
            headerText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            headerText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            headerText.Margin = new System.Windows.Thickness((marginLeft), 0, marginRight, 0);
            headerText.Text = lineOneRight;
            ChartGrid.Children.Add(headerText);

            // Row 5 shows the main stone for the number. Row 6 below adds the further stones taken
            // through SubDescXPos.
            lineOneRight = FavoriteStoneNames[this.PlanetNumber - 1];
            rowIndex += 1;
            headerText = new System.Windows.Controls.TextBlock();
            headerText.FontSize = (double)fontSettings.TextSize23;
            headerText.FontFamily = fontSettings.TextFamily23;
            headerText.Foreground = ((Brush)(new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)));
            System.Windows.Controls.Grid.SetRow(headerText, rowIndex);
            System.Windows.Controls.Grid.SetColumn(headerText, 1);
            headerText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            headerText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            headerText.Margin = new System.Windows.Thickness((marginLeft), 0, marginRight, 0);
            headerText.Text = lineOneRight;
            ChartGrid.Children.Add(headerText);

            lineOneRight = string.Empty;
            for (cnt = 0; cnt < 3; cnt++)
            {
                // 99 is the empty marker here, because 9 is a valid OtherFavStoneNames index.
                if (SubDescXPos[(this.PlanetNumber - 1) * 3 + cnt] != 99)
                    lineOneRight += OtherFavStoneNames[(int)SubDescXPos[(this.PlanetNumber - 1) * 3 + cnt]];
                // Example: for PlanetNumber 5 the entries are 6, 7, 8, which gives all three OtherFavStoneNames
                // names joined by two separators.
                if (cnt < 2 && SubDescXPos[(this.PlanetNumber - 1) * 3 + cnt + 1] != 99)
                    lineOneRight += DateSeparator + " ";
            }
            rowIndex += 1;
            headerText = new System.Windows.Controls.TextBlock();
            headerText.FontSize = (double)fontSettings.TextSize23;
            headerText.FontFamily = fontSettings.TextFamily23;
            headerText.Foreground = ((Brush)(new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)));
            System.Windows.Controls.Grid.SetRow(headerText, rowIndex);
            System.Windows.Controls.Grid.SetColumn(headerText, 1);
            headerText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            headerText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            headerText.Margin = new System.Windows.Thickness((marginLeft), 0, marginRight, 0);
            headerText.Text = lineOneRight;
            ChartGrid.Children.Add(headerText);

            // Rows 7, 8 and 9 each take one entry at PlanetNumber - 1, from GodNames,
            // FavoriteMetalNames and FavoriteColorNames in that order.
            lineOneRight = GodNames[this.PlanetNumber - 1];
            rowIndex += 1;
            headerText = new System.Windows.Controls.TextBlock();
            headerText.FontSize = (double)fontSettings.TextSize23;
            headerText.FontFamily = fontSettings.TextFamily23;
            headerText.Foreground = ((Brush)(new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)));
            System.Windows.Controls.Grid.SetRow(headerText, rowIndex);
            System.Windows.Controls.Grid.SetColumn(headerText, 1);
            headerText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            headerText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            headerText.Margin = new System.Windows.Thickness((marginLeft), 0, marginRight, 0);
            headerText.Text = lineOneRight;
            ChartGrid.Children.Add(headerText);

            lineOneRight = FavoriteMetalNames[this.PlanetNumber - 1];
            rowIndex += 1;
            headerText = new System.Windows.Controls.TextBlock();
            headerText.FontSize = (double)fontSettings.TextSize23;
            headerText.FontFamily = fontSettings.TextFamily23;
            headerText.Foreground = ((Brush)(new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)));
            System.Windows.Controls.Grid.SetRow(headerText, rowIndex);
            System.Windows.Controls.Grid.SetColumn(headerText, 1);
            headerText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            headerText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            headerText.Margin = new System.Windows.Thickness((marginLeft), 0, marginRight, 0);
            headerText.Text = lineOneRight;
            ChartGrid.Children.Add(headerText);

            lineOneRight = FavoriteColorNames[this.PlanetNumber - 1];
            rowIndex += 1;
            headerText = new System.Windows.Controls.TextBlock();
            headerText.FontSize = (double)fontSettings.TextSize23;
            headerText.FontFamily = fontSettings.TextFamily23;
            headerText.Foreground = ((Brush)(new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)));
            System.Windows.Controls.Grid.SetRow(headerText, rowIndex);
            System.Windows.Controls.Grid.SetColumn(headerText, 1);
            headerText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            headerText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            headerText.Margin = new System.Windows.Thickness((marginLeft), 0, marginRight, 0);
            headerText.Text = lineOneRight;
            ChartGrid.Children.Add(headerText);

            // This is row 10, the last row. It pairs with label TableLabels[10].
            lineOneRight = ExtraLabels[this.PlanetNumber - 1];
            rowIndex += 1;
            headerText = new System.Windows.Controls.TextBlock();
            headerText.FontSize = (double)fontSettings.TextSize23;
            headerText.FontFamily = fontSettings.TextFamily23;
            headerText.Foreground = ((Brush)(new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)));
            System.Windows.Controls.Grid.SetRow(headerText, rowIndex);
            System.Windows.Controls.Grid.SetColumn(headerText, 1);
            headerText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            headerText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            headerText.Margin = new System.Windows.Thickness((marginLeft), 0, marginRight, 0);
            headerText.Text = lineOneRight;
            ChartGrid.Children.Add(headerText);

            // At this point rowIndex is 10. The first call receives 11, the number of rows built,
            // with counter1 as 1. The second call receives counter1 + 1, which is 2, and the last
            // row index, 10.
            int counter1 = 1;
            AddVerticalSeparators(ref ChartGrid, 0, rowIndex + 1, counter1);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 0, counter1 + 1, rowIndex);
        }

        #endregion =============================================================================
    }
    #endregion


}

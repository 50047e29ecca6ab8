/*
 * Rebuilds the contents of ChartGrid as one of three tables: a five-column longevity table, a
 * two-column form of it, or an eight-row matching table with scores and a totals row. Each builder
 * clears the grid's children, rows and columns, then adds a header row, the data rows and a totals
 * row, and adds separators last. The builders share the fields ChartGrid, HeaderLabels,
 * TextFontSize, fontSettings, marginLeft, marginRight and SignIndex. They do not call one another,
 * so whichever builder runs last decides what the grid shows. Labels come from resource strings
 * expanded by GlobalState.ExpandTemplateSegments, and the value arrays must be filled before a
 * builder runs.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Resources;
using System.Text;

namespace Horoscope
{
    /// <summary>
    /// Planet DMS Control
    /// </summary>
    public sealed partial class LeoPlanetDegree : System.Windows.Controls.UserControl
    {
        #region /* Show Longevity */
        /// <summary>
        /// Builds the five-column longevity table: planet name, yrs, ColumnTwoAltValues,
        /// ColumnTwoValues and ColumnThreeValues. It has nine rows: header in row 0, seven planet
        /// rows in rows 1 to 7, and the totals in row 8.
        /// </summary>
        private void BuildCenteredGrid()
        {
            // All three collections are cleared before anything is added. If RowDefinitions and
            // ColumnDefinitions were kept, a rebuild would append to the old layout and the row
            // and column numbers set below would land in leftover rows.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox vb1 = new Viewbox();
            vb1.Stretch = Stretch.Uniform;

            // A ColumnDefinition with no width is star-sized in WPF, so the five columns split the
            // width evenly. The rows added later are also star-sized, so they share the height
            // evenly.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock textblock;

            // i starts at -1 and goes up right after each RowDefinitions.Add, so it is the index
            // of the newest row. It is 0 for the header, 1 to 7 for the planets and 8 for the
            // totals.
            int i = -1;

            // HeaderLabels is overwritten on every build. This table reads indices 0, 1, 8, 6 and
            // 5, so the expanded list needs at least nine entries.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("LongevityStrNm"), ref resources);

            // TextFontSize is the font size used for the ashtakoota score cells. For SignIndex 0 or 11 it
            // takes the full size, otherwise 3 points less. The int cast truncates, so a
            // TextSize22 of 16.5 gives 16 or 13.
            if ((SignIndex == 0) || (SignIndex == 11))
            {
                TextFontSize = (int)fontSettings.TextSize22;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize22 - 3);
            }
            // Header row. Every header cell uses ThemeColor03 and the TextSize22 and TextFamily22
            // font, which sets it apart from the captions and values below.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            i += 1;
            textblock = new TextBlock();
            textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            textblock.FontSize = fontSettings.TextSize22;
            textblock.FontFamily = fontSettings.TextFamily22;
            Grid.SetRow(textblock, i);
            Grid.SetColumn(textblock, 0);
            textblock.HorizontalAlignment = HorizontalAlignment.Center;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            // Every cell takes the same left and right margin from marginLeft and marginRight, so all
            // five columns keep the same spacing.
            textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
            textblock.Text = HeaderLabels[0];
            ChartGrid.Children.Add(textblock);

            textblock = new TextBlock();
            textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            textblock.FontSize = fontSettings.TextSize22;
            textblock.FontFamily = fontSettings.TextFamily22;
            Grid.SetRow(textblock, i);
            Grid.SetColumn(textblock, 1);
            textblock.HorizontalAlignment = HorizontalAlignment.Center;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
            textblock.Text = HeaderLabels[1];
            ChartGrid.Children.Add(textblock);

            textblock = new TextBlock();
            textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            textblock.FontSize = fontSettings.TextSize22;
            textblock.FontFamily = fontSettings.TextFamily22;
            Grid.SetRow(textblock, i);
            Grid.SetColumn(textblock, 2);
            textblock.HorizontalAlignment = HorizontalAlignment.Center;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
            // The header labels are not taken in index order: columns 2, 3 and 4 show labels 8, 6
            // and 5. If a column moves, its label index here and its value array in the loop must
            // move together.
            textblock.Text = HeaderLabels[8];
            ChartGrid.Children.Add(textblock);

            textblock = new TextBlock();
            textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            textblock.FontSize = fontSettings.TextSize22;
            textblock.FontFamily = fontSettings.TextFamily22;
            Grid.SetRow(textblock, i);
            Grid.SetColumn(textblock, 3);
            textblock.HorizontalAlignment = HorizontalAlignment.Center;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
            textblock.Text = HeaderLabels[6];
            ChartGrid.Children.Add(textblock);

            textblock = new TextBlock();
            textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            textblock.FontSize = fontSettings.TextSize22;
            textblock.FontFamily = fontSettings.TextFamily22;
            Grid.SetRow(textblock, i);
            Grid.SetColumn(textblock, 4);
            textblock.HorizontalAlignment = HorizontalAlignment.Center;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
            textblock.Text = HeaderLabels[5];
            ChartGrid.Children.Add(textblock);

            if ((SignIndex == 0) || (SignIndex == 11))
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize23 - 3);
            }

            //Positions
            for (int _loop_1 = 0; _loop_1 < 7; _loop_1++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                i += 1;
                textblock = new TextBlock();
                textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                textblock.FontSize = fontSettings.TextSize21;
                textblock.FontFamily = fontSettings.TextFamily21;
                Grid.SetRow(textblock, i);
                Grid.SetColumn(textblock, 0);
                textblock.HorizontalAlignment = HorizontalAlignment.Center;
                textblock.VerticalAlignment = VerticalAlignment.Center;
                textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
                // The +1 skips planetNames[0], so planetNames needs at least eight entries for the
                // last pass, which reads planetNames[7].
                textblock.Text = planetNames[_loop_1 + 1];
                ChartGrid.Children.Add(textblock);

                textblock = new TextBlock();
                textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textblock.FontSize = fontSettings.TextSize23;
                textblock.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(textblock, i);
                Grid.SetColumn(textblock, 1);
                textblock.HorizontalAlignment = HorizontalAlignment.Center;
                textblock.VerticalAlignment = VerticalAlignment.Center;
                textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
                // Value cells get their text from AppendDegreeText, which takes the value and the
                // cell by ref, not from a Text assignment. Each cell is added to Children only
                // after that call.
                AppendDegreeText(yrs[_loop_1], ref textblock);
                ChartGrid.Children.Add(textblock);

                textblock = new TextBlock();
                textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textblock.FontSize = fontSettings.TextSize23;
                textblock.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(textblock, i);
                Grid.SetColumn(textblock, 2);
                textblock.HorizontalAlignment = HorizontalAlignment.Center;
                textblock.VerticalAlignment = VerticalAlignment.Center;
                textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
                // Each value array (yrs, ColumnTwoAltValues, ColumnTwoValues, ColumnThreeValues)
                // must have at least seven entries. Indices 0 to 6 line up with planetNames 1 to
                // 7.
                AppendDegreeText(ColumnTwoAltValues[_loop_1], ref textblock);
                ChartGrid.Children.Add(textblock);

                textblock = new TextBlock();
                textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textblock.FontSize = fontSettings.TextSize23;
                textblock.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(textblock, i);
                Grid.SetColumn(textblock, 3);
                textblock.HorizontalAlignment = HorizontalAlignment.Center;
                textblock.VerticalAlignment = VerticalAlignment.Center;
                textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
                AppendDegreeText(ColumnTwoValues[_loop_1], ref textblock);
                ChartGrid.Children.Add(textblock);

                textblock = new TextBlock();
                textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textblock.FontSize = fontSettings.TextSize23;
                textblock.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(textblock, i);
                Grid.SetColumn(textblock, 4);
                textblock.HorizontalAlignment = HorizontalAlignment.Center;
                textblock.VerticalAlignment = VerticalAlignment.Center;
                textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
                AppendDegreeText(ColumnThreeValues[_loop_1], ref textblock);
                ChartGrid.Children.Add(textblock);
            }

            //Totals
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            i += 1;
            if ((SignIndex == 0) || (SignIndex == 11))
            {
                TextFontSize = (int)fontSettings.TextSize22;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize22 - 3);
            }
            textblock = new TextBlock();
            textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textblock.FontSize = fontSettings.TextSize21;
            textblock.FontFamily = fontSettings.TextFamily21;
            Grid.SetRow(textblock, i);
            Grid.SetColumn(textblock, 0);
            textblock.HorizontalAlignment = HorizontalAlignment.Center;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
            // The totals caption reuses HeaderLabels[5], the same text as the header of column 4.
            textblock.Text = HeaderLabels[5];
            ChartGrid.Children.Add(textblock);

            textblock = new TextBlock();
            textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textblock.FontSize = fontSettings.TextSize23;
            textblock.FontFamily = fontSettings.TextFamily23;
            Grid.SetRow(textblock, i);
            Grid.SetColumn(textblock, 1);
            textblock.HorizontalAlignment = HorizontalAlignment.Center;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
            // The totals follow the column order of the values above them: BaseDegree sits under
            // yrs, and LastDegreeC, B and A sit under columns 2, 3 and 4.
            AppendDegreeText(BaseDegree, ref textblock);
            ChartGrid.Children.Add(textblock);

            textblock = new TextBlock();
            textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textblock.FontSize = fontSettings.TextSize23;
            textblock.FontFamily = fontSettings.TextFamily23;
            Grid.SetRow(textblock, i);
            Grid.SetColumn(textblock, 2);
            textblock.HorizontalAlignment = HorizontalAlignment.Center;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
            AppendDegreeText(LastDegreeC, ref textblock);
            ChartGrid.Children.Add(textblock);

            textblock = new TextBlock();
            textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textblock.FontSize = fontSettings.TextSize23;
            textblock.FontFamily = fontSettings.TextFamily23;
            Grid.SetRow(textblock, i);
            Grid.SetColumn(textblock, 3);
            textblock.HorizontalAlignment = HorizontalAlignment.Center;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
            AppendDegreeText(LastDegreeB, ref textblock);
            ChartGrid.Children.Add(textblock);

            textblock = new TextBlock();
            textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textblock.FontSize = fontSettings.TextSize23;
            textblock.FontFamily = fontSettings.TextFamily23;
            Grid.SetRow(textblock, i);
            Grid.SetColumn(textblock, 4);
            textblock.HorizontalAlignment = HorizontalAlignment.Center;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
            AppendDegreeText(LastDegreeA, ref textblock);
            ChartGrid.Children.Add(textblock);

            // The separators are added after every cell, so they see the final i (8 here). With
            // tempcolumnoffset at 0, each call gets 1 as its column argument.
            int tempcolumnoffset = 0;
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, tempcolumnoffset + 1, i);
            // The row list { 0, 2, 4 } and the count 3 are fixed and do not follow i. They stay
            // the same if rows are added to the table.
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0, 2, 4 }, tempcolumnoffset + 1, 3);

        }
        #endregion /* Show Longevity */

        #region /* Show Three Factor Ayurdaya */

        /// <summary>
        /// This is the two-column form of the longevity table: a planet name and its yrs value,
        /// then a totals row holding BaseDegree. The names are left-aligned, the values centred.
        /// </summary>
        private void BuildLeftGrid()
        {
            // Clears the grid for the same reason as the five-column builder, so this table does
            // not add to whatever layout was there before.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            Viewbox vb1 = new Viewbox();
            vb1.Stretch = Stretch.Uniform;

            // Two star-sized columns of equal width: the planet name and its yrs value.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock textblock;

            int i = -1;

            // Uses the same resource key as the five-column table, so both tables show the same
            // label text. Only indices 0, 1 and 5 are read here, so six entries are enough.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("LongevityStrNm"), ref resources);

            if ((SignIndex == 0) || (SignIndex == 11))
            {
                TextFontSize = (int)fontSettings.TextSize22;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize22 - 3);
            }
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            i += 1;
            textblock = new TextBlock();
            textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            textblock.FontSize = fontSettings.TextSize22;
            textblock.FontFamily = fontSettings.TextFamily22;
            Grid.SetRow(textblock, i);
            Grid.SetColumn(textblock, 0);
            // The name column is left-aligned in this table, while the five-column table centres
            // every column.
            textblock.HorizontalAlignment = HorizontalAlignment.Left;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
            textblock.Text = HeaderLabels[0];
            ChartGrid.Children.Add(textblock);

            textblock = new TextBlock();
            textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            textblock.FontSize = fontSettings.TextSize22;
            textblock.FontFamily = fontSettings.TextFamily22;
            Grid.SetRow(textblock, i);
            Grid.SetColumn(textblock, 1);
            textblock.HorizontalAlignment = HorizontalAlignment.Center;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
            textblock.Text = HeaderLabels[1];
            ChartGrid.Children.Add(textblock);

            if ((SignIndex == 0) || (SignIndex == 11))
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize23 - 3);
            }

            //Positions
            for (int _loop_1 = 0; _loop_1 < 7; _loop_1++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                i += 1;
                textblock = new TextBlock();
                textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                textblock.FontSize = fontSettings.TextSize21;
                textblock.FontFamily = fontSettings.TextFamily21;
                Grid.SetRow(textblock, i);
                Grid.SetColumn(textblock, 0);
                textblock.HorizontalAlignment = HorizontalAlignment.Left;
                textblock.VerticalAlignment = VerticalAlignment.Center;
                textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
                textblock.Text = planetNames[_loop_1 + 1];
                ChartGrid.Children.Add(textblock);

                textblock = new TextBlock();
                textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textblock.FontSize = fontSettings.TextSize23;
                textblock.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(textblock, i);
                Grid.SetColumn(textblock, 1);
                textblock.HorizontalAlignment = HorizontalAlignment.Center;
                textblock.VerticalAlignment = VerticalAlignment.Center;
                textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
                AppendDegreeText(yrs[_loop_1], ref textblock);
                ChartGrid.Children.Add(textblock);
            }

            //Totals
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            i += 1;
            if ((SignIndex == 0) || (SignIndex == 11))
            {
                TextFontSize = (int)fontSettings.TextSize22;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize22 - 3);
            }

            textblock = new TextBlock();
            textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textblock.FontSize = fontSettings.TextSize21;
            textblock.FontFamily = fontSettings.TextFamily21;
            Grid.SetRow(textblock, i);
            Grid.SetColumn(textblock, 0);
            textblock.HorizontalAlignment = HorizontalAlignment.Left;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
            // Totals caption, HeaderLabels[5], placed in row 8 under the planet names.
            textblock.Text = HeaderLabels[5];
            ChartGrid.Children.Add(textblock);

            textblock = new TextBlock();
            textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textblock.FontSize = fontSettings.TextSize23;
            textblock.FontFamily = fontSettings.TextFamily23;
            Grid.SetRow(textblock, i);
            Grid.SetColumn(textblock, 1);
            textblock.HorizontalAlignment = HorizontalAlignment.Center;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
            // The totals value is BaseDegree, in the same column as yrs.
            AppendDegreeText(BaseDegree, ref textblock);
            ChartGrid.Children.Add(textblock);

            int tempcolumnoffset = 0;
            // Same arguments as in the five-column builder. i also ends at 8 here because both
            // tables have one header row, seven planet rows and one totals row.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, tempcolumnoffset + 1, i);
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0, 2, 4 }, tempcolumnoffset + 1, 3);


        }
        #endregion /* Show Three Factor Ayurdaya*/

        #region /* Show Ashtakoota  */
        /// <summary>
        /// Builds the five-column matching table: header in row 0, eight factor rows in rows 1 to
        /// 8, and totals in row 9. It works in two passes: the first adds the rows and their
        /// captions in column 0, the second fills columns 1 to 4 of those same rows without adding
        /// rows.
        /// </summary>
        private void BuildMatchingTable()
        {
            // Both are initialised because the switch below has no default branch. Without a
            // starting value the compiler would reject reading them after the switch.
            string temptext1 = "", temptext2 = "";
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            Viewbox vb1 = new Viewbox();
            vb1.Stretch = Stretch.Uniform;

            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock textblock;

            int i = -1;

            // HeaderLabels needs at least six entries here: indices 0 to 4 for the header row and
            // 5 for the totals caption. TableLabels needs at least eight, one per factor row.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tMatching"), ref resources);
            // TableLabels gives the row captions in column 0, one per factor row, indexed by the
            // row position 0 to 7.
            TableLabels = GlobalState.ExpandTemplateSegments(resources.GetString("lAshtakootMatching"), ref resources);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            i += 1;
            // The loop variable is a short. It is cast to int for Grid.SetColumn, and the compiler
            // widens it to int when it indexes HeaderLabels.
            for (short _sloop = 0; _sloop < 5; _sloop += 1)
            {
                textblock = new TextBlock();
                textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                textblock.FontSize = fontSettings.TextSize22;
                textblock.FontFamily = fontSettings.TextFamily22;
                Grid.SetRow(textblock, i);
                Grid.SetColumn(textblock, (int)_sloop);
                textblock.HorizontalAlignment = HorizontalAlignment.Left;
                textblock.VerticalAlignment = VerticalAlignment.Center;
                textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
                textblock.Text = HeaderLabels[_sloop];
                ChartGrid.Children.Add(textblock);
            }

            // The loop bound is inclusive, so this runs eight times and adds rows 1 to 8. It is
            // the only place in this method that adds RowDefinitions before the totals row.
            for (int _sloop = 0; _sloop <= 7; _sloop++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                i += 1;
                textblock = new TextBlock();
                textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                textblock.FontSize = fontSettings.TextSize21;
                textblock.FontFamily = fontSettings.TextFamily21;
                Grid.SetRow(textblock, i);
                Grid.SetColumn(textblock, 0);
                textblock.HorizontalAlignment = HorizontalAlignment.Left;
                textblock.VerticalAlignment = VerticalAlignment.Center;
                textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
                textblock.Text = TableLabels[_sloop];
                ChartGrid.Children.Add(textblock);
            }

            // TextFontSize is set here only once, before the value loop, and it sets the font of the score
            // cells in columns 3 and 4 and on the totals row.
            if ((SignIndex == 0) || (SignIndex == 11))
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize23 - 3);
            }

            // After the caption loop i is 8. Setting it back to 0 and adding 1 at the top of each
            // pass makes the value loop write into rows 1 to 8 again. That loop adds no
            // RowDefinitions, so it has to run after the caption loop.
            i = 0; //reseting counter so we can make use of it in the 2nd row

            for (int _sloop = 0; _sloop <= 7; _sloop++)
            {
                // Each factor row turns its AshtakootValues and AshtakootWeights entries into text
                // through its own lookup array. Both entries of a row use the same array. For
                // example, if AshtakootValues[6] is 3, column 1 of row 7 shows RasiNames[3].
                switch (_sloop)
                {
                    case 0:
                        temptext1 = ajad[AshtakootValues[_sloop]];
                        temptext2 = ajad[AshtakootWeights[_sloop]];
                        break;
                    case 1:
                        temptext1 = YogaLordNames[AshtakootValues[_sloop]];
                        temptext2 = YogaLordNames[AshtakootWeights[_sloop]];
                        break;
                    case 2:
                        // Rows 2 and 4 add 1 before indexing, so a stored v reads aizs[v + 1] or
                        // aize[v + 1]. For example, a stored 0 reads index 1, and a stored -1
                        // would read index 0.
                        temptext1 = aizs[AshtakootValues[_sloop] + 1];
                        temptext2 = aizs[AshtakootWeights[_sloop] + 1];
                        break;
                    case 3:
                        temptext1 = ajal[AshtakootValues[_sloop]];
                        temptext2 = ajal[AshtakootWeights[_sloop]];
                        break;
                    case 4:
                        temptext1 = aize[AshtakootValues[_sloop] + 1];
                        temptext2 = aize[AshtakootWeights[_sloop] + 1];
                        break;
                    case 5:
                        temptext1 = ajab[AshtakootValues[_sloop]];
                        temptext2 = ajab[AshtakootWeights[_sloop]];
                        break;
                    case 6:
                        temptext1 = RasiNames[AshtakootValues[_sloop]];
                        temptext2 = RasiNames[AshtakootWeights[_sloop]];
                        break;
                    case 7:
                        temptext1 = ajac[AshtakootValues[_sloop]];
                        temptext2 = ajac[AshtakootWeights[_sloop]];
                        break;
                }
                // i goes up before the cells are placed, so pass _sloop writes row _sloop + 1, the
                // same row whose caption the first loop placed.
                i += 1;
                textblock = new TextBlock();
                textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textblock.FontSize = fontSettings.TextSize23;
                textblock.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(textblock, i);
                Grid.SetColumn(textblock, 1);
                textblock.HorizontalAlignment = HorizontalAlignment.Left;
                textblock.VerticalAlignment = VerticalAlignment.Center;
                textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
                textblock.Text = temptext1;
                ChartGrid.Children.Add(textblock);

                textblock = new TextBlock();
                textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textblock.FontSize = fontSettings.TextSize23;
                textblock.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(textblock, i);
                Grid.SetColumn(textblock, 2);
                textblock.HorizontalAlignment = HorizontalAlignment.Left;
                textblock.VerticalAlignment = VerticalAlignment.Center;
                textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
                textblock.Text = temptext2;
                ChartGrid.Children.Add(textblock);

                textblock = new TextBlock();
                textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                // The score columns take their size from TextFontSize, set above from SignIndex,
                // and their family from TextFamily25, not from the TextSize23 and TextFamily23
                // used in columns 1 and 2.
                textblock.FontSize = TextFontSize;
                textblock.FontFamily = fontSettings.TextFamily25;
                Grid.SetRow(textblock, i);
                Grid.SetColumn(textblock, 3);
                textblock.HorizontalAlignment = HorizontalAlignment.Left;
                textblock.VerticalAlignment = VerticalAlignment.Center;
                textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
                // Column 3 is indexed directly by the row position, not through AshtakootValues,
                // so SignNames3 needs at least eight entries.
                textblock.Text = SignNames3[_sloop];
                ChartGrid.Children.Add(textblock);

                textblock = new TextBlock();
                textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textblock.FontSize = TextFontSize;
                textblock.FontFamily = fontSettings.TextFamily25;
                Grid.SetRow(textblock, i);
                Grid.SetColumn(textblock, 4);
                textblock.HorizontalAlignment = HorizontalAlignment.Left;
                textblock.VerticalAlignment = VerticalAlignment.Center;
                textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
                // Column 4 joins the two strings with nothing between them, so any space has to
                // come from the strings themselves.
                textblock.Text = AshtakootNames[_sloop] + AshtakootLabels[_sloop];
                ChartGrid.Children.Add(textblock);
            }

            //Totals
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            i += 1;
            textblock = new TextBlock();
            textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            textblock.FontSize = fontSettings.TextSize22;
            textblock.FontFamily = fontSettings.TextFamily22;
            Grid.SetRow(textblock, i);
            Grid.SetColumn(textblock, 0);
            textblock.HorizontalAlignment = HorizontalAlignment.Left;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
            // HeaderLabels[5] is the entry just past the five header labels, so the matching
            // header list needs at least six entries.
            textblock.Text = HeaderLabels[5];
            ChartGrid.Children.Add(textblock);

            textblock = new TextBlock();
            textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textblock.FontSize = TextFontSize;
            textblock.FontFamily = fontSettings.TextFamily25;
            Grid.SetRow(textblock, i);
            Grid.SetColumn(textblock, 3);
            textblock.HorizontalAlignment = HorizontalAlignment.Left;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
            // This total is fixed text. It is not added up from the scores in the rows above.
            textblock.Text = "36";
            ChartGrid.Children.Add(textblock);

            textblock = new TextBlock();
            textblock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            textblock.FontSize = TextFontSize;
            textblock.FontFamily = fontSettings.TextFamily25;
            Grid.SetRow(textblock, i);
            Grid.SetColumn(textblock, 4);
            textblock.HorizontalAlignment = HorizontalAlignment.Left;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            textblock.Margin = new Thickness((double)marginLeft, 0, (double)marginRight, 0);
            // MatchingMarksText is read at build time, so the grid shows whatever value the field
            // holds when this method runs.
            textblock.Text = MatchingMarksText;
            ChartGrid.Children.Add(textblock);

            // Here i is 9, the totals row, so i - 1 is 8, the last factor row. tempcolumnoffset is
            // 4, so the horizontal separator calls get 5 as their column argument.
            int tempcolumnoffset = 4;
            AddVerticalSeparators(ref ChartGrid, 0, i, tempcolumnoffset);
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0, i - 1 }, tempcolumnoffset + 1, 2);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, tempcolumnoffset + 1, i - 1);
            // The row passed here is i, the totals row (9), and the columns listed are 0, 2 and 3.
            AddVerticalSeparatorsAtColumns(ref ChartGrid, i, new int[] { 0, 2, 3 }, 1);
        }
        #endregion /* Show Ashtakoota  */
    }
}

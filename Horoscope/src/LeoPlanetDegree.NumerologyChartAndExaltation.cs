/*
 * Rebuilds the shared ChartGrid as one of three tables. The first is a numerology chart built from
 * the active set's name and SignSequence. The second is a nine-row planet table of stones, metals,
 * exaltation names and cereals. The third is a nine-row table of sign-and-degree pairs taken from
 * fixed arrays. Each builder first clears the grid's children, rows and columns, so calling one
 * replaces whatever table another built. Rows are added one at a time, rowCountCounter tracks the
 * last row index, and once all cells exist that count and the last column index go to the
 * separator helpers.
 */
using System.Text;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Lays out a two-column grid of eight rows: row 0 holds the spaced-out name, row 1 the
        /// sign sequence, and rows 2 to 7 pair one caption from TableLabels with one value. The
        /// lNumerologyNamank resource must expand to at least six segments, one per value, or the
        /// caption lookup in the loop below fails.
        /// </summary>
        private void BuildNumerologyChart()
        {
            // lineText is reused for both of the spanning rows and reset between them.
            string lineText = "";
            //set artifacts
            ChartGrid.Children.Clear();
            // Rows and columns are cleared along with children so that definitions left by another
            // builder do not remain in the grid.
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            var viewBox = new Viewbox();
            viewBox.Stretch = System.Windows.Media.Stretch.Uniform;
            //bind data
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // Starts at -1 so that the increment after each RowDefinitions.Add leaves it equal to
            // the index of the row just added.
            int rowCountCounter = -1;
            TableLabels = GlobalState.ExpandTemplateSegments(resources.GetString("lNumerologyNamank"), ref resources);
            char[] nameChars = DallaRa.GlobalFunction.ActiveSet.Name.ToCharArray();
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowCountCounter++;
            // The value font is full size when SignIndex is 0 or 11 and three points smaller
            // otherwise. It must be set before any AddNumerologyCell call, because non-caption
            // cells read TextFontSize.
            TextFontSize = (SignIndex == 0 || SignIndex == 11) ? (int)fontSettings.TextSize23 : (int)(fontSettings.TextSize23 - 3);

            // Each character is followed by one space, the last one included: a name of "Ram"
            // gives "R a m ".
            foreach (char letter in nameChars)
                lineText = lineText + letter.ToString() + " ";
            // Spans both columns, so the name is not squeezed into the caption column.
            AddNumerologyCell(lineText, rowCountCounter, 0, 2, false);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowCountCounter++;
            lineText = "";
            char[] signChars = SignSequence.ToCharArray();
            // A space is passed through with a space after it, and every other character gets a
            // plus after it. For "AB C" the loop yields "A+B+  C+", and the trim below leaves
            // "A+B+  C".
            foreach (char sign in signChars)
                lineText += sign.ToString() + (sign != ' ' ? "+" : " ");
            // Only one trailing plus is removed. A sequence ending in a space keeps its trailing
            // spaces, because a space never gets a plus after it.
            if (lineText.EndsWith("+"))
                lineText = lineText.Substring(0, lineText.Length - 1);
            AddNumerologyCell(lineText, rowCountCounter, 0, 2, false);

            // Order matters: values[i] is shown beside TableLabels[i], so reordering this array
            // without reordering the resource segments mismatches the captions. The four degrees
            // use default ToString, while SpecialValue and LastLabel are inserted as given.
            string[] values = new string[]
            {
                PrimaryDegree.ToString(),
                SecondaryDegree.ToString(),
                TertiaryDegree.ToString(),
                QuaternaryDegree.ToString(),
                SpecialValue,
                LastLabel
            };
            // Each pass adds one row with a caption in column 0 and its value in column 1, ending
            // with rowCountCounter at 7.
            for (int i = 0; i < values.Length; i++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowCountCounter++;
                AddNumerologyCell(TableLabels[i], rowCountCounter, 0, 1, true);
                AddNumerologyCell(values[i], rowCountCounter, 1, 1, false);
            }
            // iCell is the last column index, so iCell + 1 equals the column count of 2.
            int iCell = 1;
            // rowCountCounter + 1 is the row count, 8 here, because the counter holds the last row
            // index 7.
            AddVerticalSeparators(ref ChartGrid, 2, rowCountCounter + 1, iCell);//vertical lines
            AddHorizontalSeparatorsFrom(ref ChartGrid, 0, iCell + 1, rowCountCounter);
        }

        /// <summary>
        /// Caption cells use the size 21 style with ThemeColor05. Value cells use TextFontSize as size with
        /// ThemeColor10, so TextFontSize must already be set.
        /// </summary>
        private void AddNumerologyCell(string text, int row, int column, int columnSpan, bool isCaption)
        {
            var leoLabelText = new TextBlock();
            if (isCaption)
            {
                leoLabelText.FontSize = fontSettings.TextSize21;
                leoLabelText.FontFamily = fontSettings.TextFamily21;
                leoLabelText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            }
            else
            {
                leoLabelText.FontSize = TextFontSize;
                leoLabelText.FontFamily = fontSettings.TextFamily25;
                leoLabelText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            }
            Grid.SetRow(leoLabelText, row);
            Grid.SetColumn(leoLabelText, column);
            // The span is set only above one, since one is the Grid default.
            if (columnSpan > 1)
                Grid.SetColumnSpan(leoLabelText, columnSpan);
            leoLabelText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            leoLabelText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // marginLeft and marginRight are the only horizontal spacing, and they are applied
            // identically to every cell these builders create.
            leoLabelText.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
            leoLabelText.Text = text;
            // The cell is added straight to ChartGrid, so it lands in whichever table the current
            // builder has just cleared and rebuilt.
            ChartGrid.Children.Add(leoLabelText);
        }

        private void BuildPlanetTable2()
        {
            // Per-planet lookup indices: row 0 selects an entry of metaList and row 1 an entry of
            // ExaltationNames, with column i belonging to table row i. Row 0 values run 0 to 5 and
            // fit metaList's six slots. Row 1 values run 0 to 3, so ExaltationNames needs at least
            // four entries. For i = 2 the row reads metaList[5] and ExaltationNames[2].
            ushort[,] rmClr = new ushort[2, 9] {
{ 0, 1, 5, 0, 0, 2, 3, 4, 1 },
{ 2, 3, 2, 3, 0, 3, 1, 1, 2 }
};

            string[] metaList = new string[6];
            // Slots 0 to 4 take the first five segments of AstroRemMetalNm, expanding the resource
            // again on each pass, so that resource must yield at least five segments.
            for (int i = 0; i < 5; i++) metaList[i] = GlobalState.ExpandTemplateSegments(resources.GetString("AstroRemMetalNm"), ref resources)[i];
            // Slot 5 takes only the first segment of a second resource and is the slot that rmClr
            // value 5 selects.
            metaList[5] = GlobalState.ExpandTemplateSegments(resources.GetString("AstroAstFavMetalNm"), ref resources)[0];
            //set artifacts
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            var viewBox = new Viewbox();
            viewBox.Stretch = System.Windows.Media.Stretch.Uniform;
            //bind data
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // Five columns: planet name, stone, metal, exaltation name and cereal, filled in that
            // order by the loop below.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock leoLabelText;
            // Starts at -1 and is bumped after each added row, so it always holds the index of the
            // newest row.
            int rowCountCounter = -1;
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchPlanetTableGems"), ref resources);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowCountCounter++;


            // Both lists are indexed by i from 0 to 8, so each resource must expand to at least
            // nine segments.
            StoneNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroAstFavStoneNm"), ref resources);
            CerealNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroAstCerealsNm"), ref resources);
            // The header row takes HeaderLabels[0] to [4] in the accent color ThemeColor03, one
            // per column.
            for (int i = 0; i < 5; i++)
            {
                leoLabelText = new TextBlock();
                leoLabelText.FontSize = fontSettings.TextSize22;
                leoLabelText.FontFamily = fontSettings.TextFamily22;
                leoLabelText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(leoLabelText, rowCountCounter);
                Grid.SetColumn(leoLabelText, i);
                leoLabelText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                leoLabelText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                leoLabelText.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                leoLabelText.Text = HeaderLabels[i];
                ChartGrid.Children.Add(leoLabelText);
            }
            // Nine planet rows follow the header, giving ten rows in all, with rowCountCounter
            // ending at 9.
            for (int i = 0; i < 9; i++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowCountCounter++;
                leoLabelText = new TextBlock();
                leoLabelText.FontSize = fontSettings.TextSize21;
                leoLabelText.FontFamily = fontSettings.TextFamily21;
                leoLabelText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(leoLabelText, rowCountCounter);
                Grid.SetColumn(leoLabelText, 0);
                leoLabelText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                leoLabelText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                leoLabelText.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                // planetNames is read from index 1, so its slot 0 never appears here and the array
                // needs at least ten entries.
                leoLabelText.Text = planetNames[i + 1];
                ChartGrid.Children.Add(leoLabelText);

                /*************stone*******************/
                leoLabelText = new TextBlock();
                // Value cells here use the fixed TextSize23 rather than TextFontSize, so this
                // table does not depend on the shared size set by the other builders.
                leoLabelText.FontSize = fontSettings.TextSize23;
                leoLabelText.FontFamily = fontSettings.TextFamily23;
                leoLabelText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(leoLabelText, rowCountCounter);
                Grid.SetColumn(leoLabelText, 1);
                leoLabelText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                leoLabelText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                leoLabelText.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                leoLabelText.Text = StoneNames[i];
                ChartGrid.Children.Add(leoLabelText);
                leoLabelText = new TextBlock();
                leoLabelText.FontSize = fontSettings.TextSize23;
                leoLabelText.FontFamily = fontSettings.TextFamily23;
                leoLabelText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(leoLabelText, rowCountCounter);
                Grid.SetColumn(leoLabelText, 2);
                leoLabelText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                leoLabelText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                leoLabelText.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                // The metal is found indirectly: rmClr[0, i] picks the metaList slot, so two
                // planets can share a metal name.
                leoLabelText.Text = metaList[rmClr[0, i]];
                ChartGrid.Children.Add(leoLabelText);
                leoLabelText = new TextBlock();
                leoLabelText.FontSize = fontSettings.TextSize23;
                leoLabelText.FontFamily = fontSettings.TextFamily23;
                leoLabelText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(leoLabelText, rowCountCounter);
                Grid.SetColumn(leoLabelText, 3);
                leoLabelText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                leoLabelText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                leoLabelText.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                // Same indirection through rmClr[1, i], which picks one of the first four
                // ExaltationNames.
                leoLabelText.Text = ExaltationNames[rmClr[1, i]];
                ChartGrid.Children.Add(leoLabelText);
                leoLabelText = new TextBlock();
                leoLabelText.FontSize = fontSettings.TextSize23;
                leoLabelText.FontFamily = fontSettings.TextFamily23;
                leoLabelText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(leoLabelText, rowCountCounter);
                Grid.SetColumn(leoLabelText, 4);
                leoLabelText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                leoLabelText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                leoLabelText.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                leoLabelText.Text = CerealNames[i];
                ChartGrid.Children.Add(leoLabelText);
            }
            // iCell is the last column index of the five, so iCell + 1 is the column count 5.
            int iCell = 4;
            AddVerticalSeparators(ref ChartGrid, 0, rowCountCounter + 1, iCell);//vertical lines
            // Header row 0 alone is handed to AddHorizontalSeparators, and the data rows are
            // handed to AddHorizontalSeparatorsFrom with start 1 and rowCountCounter.
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, iCell + 1, 1);//horizontal lines
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, iCell + 1, rowCountCounter);
        }

        private void BuildExaltationTable()
        {
            // Four parallel nine-entry tables, one entry per planet row. prDebil2 and prExalted2
            // hold 1-based indices into aizh, with values 1 to 12. The two degree arrays hold the
            // numbers printed after those entries.
            ushort[] prDebil2 = new ushort[9] { 1, 2, 10, 6, 4, 12, 7, 3, 9 };
            ushort[] prDebilDegree = new ushort[9] { 10, 3, 28, 15, 5, 27, 20, 15, 15 };
            ushort[] prExalted2 = new ushort[9] { 5, 2, 1, 6, 9, 7, 11, 6, 12 };
            ushort[] prExaltedDegree = new ushort[9] { 20, 20, 12, 20, 10, 15, 20, 15, 15 };
            //set artifacts
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            var viewBox = new Viewbox();
            viewBox.Stretch = System.Windows.Media.Stretch.Uniform;
            //bind data
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock leoLabelText;
            int rowCountCounter = -1;

            // Four header labels are read, one for each of the four columns.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchPlanetTableExalted"), ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowCountCounter++;
            for (int i = 0; i < 4; i++)
            {
                leoLabelText = new TextBlock();
                leoLabelText.FontSize = fontSettings.TextSize22;
                leoLabelText.FontFamily = fontSettings.TextFamily22;
                leoLabelText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(leoLabelText, rowCountCounter);
                Grid.SetColumn(leoLabelText, i);
                leoLabelText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                leoLabelText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                leoLabelText.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                leoLabelText.Text = HeaderLabels[i];
                ChartGrid.Children.Add(leoLabelText);
            }

            // TextFontSize is shared state, so it is set again here before the degree runs below use it,
            // whichever builder ran last.
            TextFontSize = (SignIndex == 0 || SignIndex == 11) ? (int)fontSettings.TextSize23 : (int)(fontSettings.TextSize23 - 3);

            // Each pass adds a row with the planet name and three composite cells. Each of those
            // cells combines an aizh entry, a degree number and a raised mark, so aizh must have
            // twelve entries.
            for (int i = 0; i < 9; i++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowCountCounter++;
                leoLabelText = new TextBlock();
                leoLabelText.FontSize = fontSettings.TextSize21;
                leoLabelText.FontFamily = fontSettings.TextFamily21;
                leoLabelText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(leoLabelText, rowCountCounter);
                Grid.SetColumn(leoLabelText, 0);
                leoLabelText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                leoLabelText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                leoLabelText.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                // Index 0 of planetNames is skipped, as in the planet table.
                leoLabelText.Text = planetNames[i + 1];
                ChartGrid.Children.Add(leoLabelText);

                leoLabelText = new TextBlock();
                leoLabelText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                leoLabelText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                leoLabelText.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

                var r1 = new System.Windows.Documents.Run();
                r1.FontFamily = fontSettings.TextFamily23;
                // Subtracting 1 turns the 1-based value into an aizh index: prDebil2[0] = 1 reads
                // aizh[0].
                r1.Text = aizh[prDebil2[i] - 1];
                r1.FontSize = fontSettings.TextSize23;
                r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                leoLabelText.Inlines.Add(r1);

                r1 = new System.Windows.Documents.Run();
                r1.FontFamily = fontSettings.TextFamily25;
                r1.Text = " " + (prDebilDegree[i]).ToString();
                // The number uses TextFontSize set above, while the sign text beside it keeps
                // TextSize23.
                r1.FontSize = TextFontSize;
                r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                leoLabelText.Inlines.Add(r1);

                // The degree mark is a raised lowercase o at half of TextSize25, built as its own
                // Run so that it can take superscript alignment.
                var r3 = new System.Windows.Documents.Run("o");
                r3.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                r3.FontSize = fontSettings.TextSize25 * 0.5;
                r3.FontFamily = fontSettings.TextFamily25;
                r3.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                leoLabelText.Inlines.Add(r3);

                Grid.SetRow(leoLabelText, rowCountCounter);
                Grid.SetColumn(leoLabelText, 1);
                leoLabelText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                leoLabelText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                leoLabelText.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                ChartGrid.Children.Add(leoLabelText);
                /*************Rashi*******************/
                ushort tRashi = (ushort)((prDebil2[i] + 6) % 12);
                // tRashi is computed on the line above as (prDebil2[i] + 6) % 12. A result of 0 is
                // read as 12 so the value stays 1-based for the aizh lookup. For i = 0, 1 + 6 = 7
                // and aizh[6] is shown. For i = 2, 10 + 6 = 16 and 16 % 12 = 4. For i = 3, 6 + 6 =
                // 12 and 12 % 12 = 0, which becomes 12.
                if (tRashi == 0) tRashi = 12;
                leoLabelText = new TextBlock();
                leoLabelText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                leoLabelText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                leoLabelText.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

                r1 = new System.Windows.Documents.Run();
                r1.FontFamily = fontSettings.TextFamily23;
                // The -1 maps 1 to 12 onto aizh indices 0 to 11, which is why zero had to be
                // remapped first.
                r1.Text = aizh[tRashi - 1];
                r1.FontSize = fontSettings.TextSize23;
                r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                leoLabelText.Inlines.Add(r1);

                r1 = new System.Windows.Documents.Run();
                r1.FontFamily = fontSettings.TextFamily25;
                // This column repeats prDebilDegree[i] beside the shifted entry rather than
                // reading a separate degree table.
                r1.Text = " " + (prDebilDegree[i]).ToString();
                r1.FontSize = TextFontSize;
                r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                leoLabelText.Inlines.Add(r1);

                r3 = new System.Windows.Documents.Run("o");
                r3.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                r3.FontSize = fontSettings.TextSize25 * 0.5;
                r3.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                r3.FontFamily = fontSettings.TextFamily25;
                leoLabelText.Inlines.Add(r3);

                Grid.SetRow(leoLabelText, rowCountCounter);
                Grid.SetColumn(leoLabelText, 2);
                leoLabelText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                leoLabelText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                leoLabelText.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                ChartGrid.Children.Add(leoLabelText);
                leoLabelText = new TextBlock();
                leoLabelText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                leoLabelText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                leoLabelText.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);

                r1 = new System.Windows.Documents.Run();
                r1.FontFamily = fontSettings.TextFamily23;
                // The third value column reads the other pair of arrays: for i = 0 it shows
                // aizh[4] followed by 20.
                r1.Text = aizh[prExalted2[i] - 1];
                r1.FontSize = fontSettings.TextSize23;
                r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                leoLabelText.Inlines.Add(r1);

                r1 = new System.Windows.Documents.Run();
                r1.FontFamily = fontSettings.TextFamily25;
                r1.Text = " " + (prExaltedDegree[i]).ToString();
                r1.FontSize = TextFontSize;
                r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                leoLabelText.Inlines.Add(r1);

                r3 = new System.Windows.Documents.Run("o");
                r3.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                r3.FontSize = fontSettings.TextSize25 * 0.5;
                r3.FontFamily = fontSettings.TextFamily25;
                r3.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                leoLabelText.Inlines.Add(r3);

                Grid.SetRow(leoLabelText, rowCountCounter);
                Grid.SetColumn(leoLabelText, 3);
                leoLabelText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                leoLabelText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                leoLabelText.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                ChartGrid.Children.Add(leoLabelText);
            }
            // iCell 3 is the last of four column indices, and rowCountCounter ends at 9 after the
            // header and nine planet rows.
            int iCell = 3;
            AddVerticalSeparators(ref ChartGrid, 0, rowCountCounter + 1, iCell);//vertical lines
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, iCell + 1, 1);//horizontal lines
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, iCell + 1, rowCountCounter);
        }
    }
}

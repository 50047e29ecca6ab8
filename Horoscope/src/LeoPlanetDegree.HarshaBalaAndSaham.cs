/*
 * Three builders each clear the shared ChartGrid and refill it with one table. The first is an
 * eight-column strength table with totals and rating symbols. The second is a five-row planet and
 * aspect table with a footer line. The third is a fifty-row table of named entries with degree,
 * name and date columns. Each builder resets the grid, loads TableLabels and HeaderLabels through
 * GlobalState.ExpandTemplateSegments, pairs every RowDefinitions.Add with rowIndex++, and places
 * TextBlocks with Grid.SetRow and Grid.SetColumn. All three overwrite the shared TextFontSize
 * field from SignIndex, then pass their final row index to the separator helpers, so separator
 * positions depend on how many rows were added.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Resources;

namespace Horoscope
{
    /// <summary>
    /// LeoPlanetDegree.xaml の相互作用ロジック
    /// </summary>
    public sealed partial class LeoPlanetDegree : UserControl
    {
#pragma warning disable 1591
        /// <summary>
        /// This builds the eight-column strength table: a header row, five labelled score rows
        /// (four source rows and a total), a rating-symbol row and a two-row legend. ajge must hold
        /// at least five rows of eight entries. TableLabels needs six entries, because TableLabels[0] is the
        /// corner header. HeaderLabels needs five entries.
        /// </summary>
        void BuildHarshaBalaGrid()
        {
            // Children, rows and columns are all cleared because the same grid is reused by every
            // builder, and leftover definitions would shift this table's layout.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            string text;
            TextBlock tc;
            // rowIndex starts at -1 so that each RowDefinitions.Add followed by rowIndex++ leaves
            // rowIndex equal to the row just added, 0 for the header.
            int rowIndex = -1, colIndex;
            // Eight columns, 0 to 7: column 0 carries labels and columns 1 to 7 carry one value
            // each.
            for (int i = 0; i <= 7; i++)
            {
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            }
            // TableLabels supplies the corner header and the five row labels. The column headers come
            // from aizg[1..7].
            TableLabels = GlobalState.ExpandTemplateSegments(resources.GetString("lHarshBala"), 
ref resources); 
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tHarshBala"), 
ref resources); 
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            colIndex = 0;
            tc = new TextBlock();
            tc.FontSize = fontSettings.TextSize22;
            tc.FontFamily = fontSettings.TextFamily22;
            tc.Foreground = new SolidColorBrush(
GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(tc, rowIndex);
            Grid.SetColumn(tc, 0);
            tc.HorizontalAlignment = HorizontalAlignment.Left;
            tc.VerticalAlignment = VerticalAlignment.Center;
            tc.Margin = new Thickness(marginLeft, 0,
marginRight, 0);
            tc.Text = TableLabels[0];
            // The header loop starts at column 1 because column 0 already holds TableLabels[0], so
            // aizg[0] is never shown.
            ChartGrid.Children.Add(tc); colIndex = 1; for (; colIndex <= 7; 
colIndex++)
            {
                tc = new TextBlock();
                tc.FontSize = fontSettings.TextSize22;
                tc.FontFamily = fontSettings.TextFamily22;
                tc.Foreground = new SolidColorBrush(
GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(tc, rowIndex);
                Grid.SetColumn(tc, colIndex);
                tc.HorizontalAlignment
= HorizontalAlignment.Left;
                tc.VerticalAlignment =
VerticalAlignment.Center;
                tc.Margin = new
Thickness(marginLeft, 0, marginRight, 0);
                tc.Text = aizg[colIndex];
                ChartGrid.Children.Add(tc);
            }
            string[] cartArray;
            Run run1;
            int secFontSz; 
            // cartArray serves twice: as the rating symbol for each total and as the symbol column
            // of the legend, where entry i is paired with HeaderLabels[i].
            cartArray = new string[] { "=", 
"-", ":", "+", "*" };
            // colIndex counts label rows here, not columns: iteration k adds grid row k+1 and
            // writes TableLabels[k+1] into column 0, giving label rows 1 to 5.
            for (colIndex = 0; colIndex <= 4; colIndex++)
            {
                ChartGrid.RowDefinitions.Add(new
RowDefinition()); rowIndex++;
                tc = new TextBlock();
                tc.FontSize = fontSettings.TextSize21;
                tc.FontFamily = fontSettings.TextFamily21;
                tc.Foreground = new SolidColorBrush(
GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(tc, rowIndex);
                Grid.SetColumn(tc, 0);
                tc.HorizontalAlignment
= HorizontalAlignment.Left;
                tc.VerticalAlignment =
VerticalAlignment.Center;
                tc.Margin = new
Thickness(marginLeft, 0, marginRight, 0);
                tc.Text = TableLabels[colIndex + 1];
                ChartGrid.Children.Add(tc);
            }
            // The int cast truncates, so a TextSize23 of 14.5 gives 14 when SignIndex is 0 or 11,
            // and 11 for any other SignIndex.
            if (SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize23 - 3);
            }
            // rowIndex is rewound to 0 so the value loop writes into the same rows 1 to 5 that the
            // label loop created, without adding rows.
            rowIndex = 0;
            // ajge[4] is both the accumulator and the displayed total row, so it is zeroed first;
            // without this, totals from an earlier call would be added onto.
            for (int i = 0; i <= 7; i++)
            {
                ajge[4][i] = 0;
            }
            // Rows 0 to 3 are shown and added into ajge[4] in the same pass, and row 4 comes last,
            // so its seven sums are complete when shown. For example, column values 5, 0, 5, 0
            // give a total of 10.
            for (colIndex = 0; colIndex <= 4; colIndex++)
            {
                rowIndex++;
                for (int i = 1; i <= 7; i++)
                {
                    text = ajge[colIndex][i].ToString();
                    tc = new TextBlock();
                    tc.FontSize = TextFontSize;
                    tc.FontFamily = fontSettings.TextFamily25;
                    tc.Foreground = new SolidColorBrush(
GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(tc, rowIndex);
                    Grid.SetColumn(tc, i);
                    tc.HorizontalAlignment =
HorizontalAlignment.Left;
                    tc.VerticalAlignment =
VerticalAlignment.Center;
                    tc.Margin = new Thickness(marginLeft,
0, marginRight, 0);
                    tc.Text = text;
                    ChartGrid.Children.Add(tc);
                    // Row 4 is shown before this check, so without the guard the displayed totals
                    // would still look right, but the rating row would read doubled values.
                    if (colIndex < 4)
                    {
                        ajge[4][i] +=
ajge[colIndex][i];
                    }
                }
            }
            // Rating row, grid row 6, one symbol per value column.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            for (colIndex = 1; colIndex <= 7; colIndex++)
            {
                // Only the exact totals 0, 5, 10 and 15 get their own symbol. Any other total,
                // such as 7 or 20, falls through to "*", and the example total of 10 shows ":".
                if (ajge[4][colIndex] == 0)
                {
                    text = cartArray[0];
                }
                else if (ajge[4][colIndex] == 5)
                {
                    text = cartArray[1];
                }
                else if (ajge[4][colIndex] == 10)
                {
                    text = cartArray[2];
                }
                else if (ajge[4][colIndex] == 15)
                {
                    text = cartArray[3];
                }
                else
                {
                    text = cartArray[4];
                }
                tc = new TextBlock();
                tc.FontSize = TextFontSize;
                tc.FontFamily = fontSettings.TextFamily25;
                tc.Foreground = new SolidColorBrush(
GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tc, rowIndex);
                Grid.SetColumn(tc, colIndex);
                tc.HorizontalAlignment =
HorizontalAlignment.Left;
                tc.VerticalAlignment =
VerticalAlignment.Center;
                tc.Margin = new Thickness(marginLeft,
0, marginRight, 0);
                tc.Text = text;
                ChartGrid.Children.Add(tc);
            }
            // The legend takes two more rows, 7 and 8.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            colIndex = 0;
            // TextFontSize now switches to the TextSize21 base for the legend symbols, with the
            // same SignIndex reduction. The label runs beside them keep TextSize21 unreduced.
            if (SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize21;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize21 - 3);
            }
            // Five legend entries, each spanning two columns and placed three columns apart.
            // Entries 0, 1 and 2 land in columns 0, 3 and 6 of row 7. At i == 3 a new row starts,
            // so entries 3 and 4 go to columns 0 and 3 of row 8. Column 6 with a span of 2 ends at
            // column 7, the last one.
            for (int i = 0; i < 5; i++)
            {
                if (i == 3)
                {
                    ChartGrid.RowDefinitions.Add(new
RowDefinition());
                    rowIndex++;
                    colIndex = 0; 
                }
                text = cartArray[i];
                tc = new TextBlock();
                Grid.SetRow(tc, rowIndex);
                Grid.SetColumn(tc, colIndex);
                Grid.SetColumnSpan(tc, 2);
                tc.HorizontalAlignment =
HorizontalAlignment.Left;
                tc.VerticalAlignment =
VerticalAlignment.Center;
                tc.Margin = new Thickness(marginLeft, 0,
marginRight, 0); run1 = new Run();
                // Each legend cell is one TextBlock with two Runs, the symbol plus a trailing
                // space in TextFamily25 and the label in TextFamily21, so both styles share one
                // cell.
                run1.FontFamily = fontSettings.TextFamily25;
                run1.Text = text + " ";
                run1.FontSize = TextFontSize;
                run1.Foreground = new
SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                tc.Inlines.Add(run1);
                run1 = new Run();
                run1.FontFamily = fontSettings.TextFamily21;
                run1.Text = HeaderLabels[i];
                run1.FontSize = fontSettings.TextSize21;
                run1.Foreground = new
SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                tc.Inlines.Add(run1);
                ChartGrid.Children.Add(tc);
                colIndex += 3;
            }
            // rowIndex is 8 here, so the vertical call gets 0 and 7, and the horizontal list is
            // rows 0, 5, 6 and 7: header, total, rating and first legend row. secFontSz equals the
            // last column index, 7, and secFontSz + 1 equals the column count, 8.
            secFontSz = 7; AddVerticalSeparators(ref ChartGrid, 0, rowIndex - 1,
secFontSz);
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0, rowIndex - 3, rowIndex - 2,
rowIndex - 1 }, secFontSz + 1, 4); AddHorizontalSeparatorsFrom(ref ChartGrid, 1, secFontSz + 1,
rowIndex - 3);
        }
#pragma warning restore 1591

#pragma warning disable 1591
        /// <summary>
        /// Builds a four-column table. Each of its five rows holds a TableLabels label, the planet
        /// picked by PlanetIndices[k], that planet's Degrees4 value, and the aspect name picked by
        /// AspectIndices[k]. A footer row naming planetNames[LagnaIndex] follows. PlanetIndices and
        /// AspectIndices need at least five entries, each valid for planetNames, Degrees4 and the
        /// aspect-name list.
        /// </summary>
        void BuildVpLagnaGrid()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            string text;
            TextBlock tc;
            int rowIndex = -1, colIndex;
            for (int i = 0; i <= 3; i++)
            {
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            }
            // TableLabels gives the five row labels, and HeaderLabels needs at least five entries: four
            // column titles plus the footer prefix at index 4.
            TableLabels = GlobalState.ExpandTemplateSegments(resources.GetString("lVarsheshwar1"), 
ref resources); 
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tVarsheshwar"), 
ref resources); 
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            // Header cell 0 is built in its own block with the same styling as columns 1 to 3 in
            // the loop after it.
            colIndex = 0;
            {
                tc = new TextBlock();
                tc.FontSize = fontSettings.TextSize22;
                tc.FontFamily = fontSettings.TextFamily22;
                tc.Foreground = new SolidColorBrush(
GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(tc, rowIndex);
                Grid.SetColumn(tc, colIndex);
                tc.HorizontalAlignment
= HorizontalAlignment.Left;
                tc.VerticalAlignment =
VerticalAlignment.Center;
                tc.Margin = new
Thickness(marginLeft, 0, marginRight, 0);
                tc.Text = HeaderLabels[colIndex];
                ChartGrid.Children.Add(tc);
            } colIndex++; for (; colIndex < 4; colIndex++)
            {
                tc = new TextBlock();
                tc.FontSize = fontSettings.TextSize22;
                tc.FontFamily = fontSettings.TextFamily22;
                tc.Foreground = new SolidColorBrush(
GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(tc, rowIndex);
                Grid.SetColumn(tc, colIndex);
                tc.HorizontalAlignment
= HorizontalAlignment.Left;
                tc.VerticalAlignment =
VerticalAlignment.Center;
                tc.Margin = new
Thickness(marginLeft, 0, marginRight, 0);
                tc.Text = HeaderLabels[colIndex];
                ChartGrid.Children.Add(tc);
            }
            // Five label rows, grid rows 1 to 5, from TableLabels[0..4]. Unlike the strength
            // table, index 0 here is a row label, not a corner header.
            for (colIndex = 0; colIndex <= 4; colIndex++)
            {
                ChartGrid.RowDefinitions.Add(new
RowDefinition()); rowIndex++;
                tc = new TextBlock();
                tc.FontSize = fontSettings.TextSize21;
                tc.FontFamily = fontSettings.TextFamily21;
                tc.Foreground = new SolidColorBrush(
GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(tc, rowIndex);
                Grid.SetColumn(tc, 0);
                tc.HorizontalAlignment
= HorizontalAlignment.Left;
                tc.VerticalAlignment =
VerticalAlignment.Center;
                tc.Margin = new
Thickness(marginLeft, 0, marginRight, 0);
                tc.Text = TableLabels[colIndex];
                ChartGrid.Children.Add(tc);
            }
            string[] ceArray;
            ceArray = GlobalState.ExpandTemplateSegments(resources.GetString
            ("AstroVPLagnaAspectNm"),
ref resources);
            // Rewinding to 0 lets the data loop fill the same five rows that carry the labels.
            rowIndex = 0;
            if (SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize23 - 3);
            } for (colIndex = 0; colIndex <= 4; colIndex++)
            {
                rowIndex++;

                tc = new TextBlock();
                // The planet and aspect names keep the unreduced TextSize23. Only the numeric
                // strength column uses the sign-dependent TextFontSize.
                tc.FontSize = fontSettings.TextSize23;
                tc.FontFamily = fontSettings.TextFamily23;
                tc.Foreground = new SolidColorBrush(
GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tc, rowIndex);
                Grid.SetColumn(tc, 1);
                tc.HorizontalAlignment
= HorizontalAlignment.Left;
                tc.VerticalAlignment =
VerticalAlignment.Center;
                tc.Margin = new
Thickness(marginLeft, 0, marginRight, 0);
                tc.Text = planetNames[PlanetIndices[colIndex]];
                ChartGrid.Children.Add(tc);
                // Degrees4 is indexed through the same PlanetIndices entry as the name beside it.
                // F2 keeps two decimals under the current culture, so 12.5 shows as 12.50, or
                // 12,50 where a comma is the decimal mark.
                text = string.Format("{0:F2}", Degrees4[PlanetIndices[colIndex]]);
                tc = new TextBlock();
                tc.FontSize = TextFontSize;
                tc.FontFamily = fontSettings.TextFamily25;
                tc.Foreground = new SolidColorBrush(
GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tc, rowIndex);
                Grid.SetColumn(tc, 2);
                tc.HorizontalAlignment
= HorizontalAlignment.Left;
                tc.VerticalAlignment =
VerticalAlignment.Center;
                tc.Margin = new
Thickness(marginLeft, 0, marginRight, 0);
                tc.Text = text;
                ChartGrid.Children.Add(tc);
                tc = new TextBlock();
                tc.FontSize = fontSettings.TextSize23;
                tc.FontFamily = fontSettings.TextFamily23;
                tc.Foreground = new SolidColorBrush(
GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tc, rowIndex);
                Grid.SetColumn(tc, 3);
                tc.HorizontalAlignment
= HorizontalAlignment.Left;
                tc.VerticalAlignment =
VerticalAlignment.Center;
                tc.Margin = new
Thickness(marginLeft, 0, marginRight, 0);
                // The aspect column uses its own index array, AspectIndices[k], not
                // PlanetIndices[k].
                tc.Text = ceArray[AspectIndices[colIndex]];
                ChartGrid.Children.Add(tc);
            } ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            // Footer is row 6, spanning all four columns and centred, unlike the left-aligned
            // cells above. Its text is HeaderLabels[4] joined directly to the planet name with no
            // separator added.
            tc = new TextBlock();
            tc.FontSize = fontSettings.TextSize21;
            tc.FontFamily = fontSettings.TextFamily21;
            tc.Foreground = new SolidColorBrush(
GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(tc, rowIndex);
            Grid.SetColumn(tc, 0);
            Grid.SetColumnSpan(tc, 4);
            tc.HorizontalAlignment =
HorizontalAlignment.Center;
            tc.VerticalAlignment =
VerticalAlignment.Center;
            tc.Margin = new Thickness(marginLeft,
0, marginRight, 0);
            tc.Text = HeaderLabels[4] + planetNames[LagnaIndex];
            ChartGrid.Children.Add(tc);
            // rowIndex is 6 here, so the vertical call gets 0 and 6, the horizontal list is rows 0
            // and 5, and the From call gets 1, 4 and 5. The vertical range here reaches the footer
            // row itself.
            int sizeSeq = 3; AddVerticalSeparators(ref ChartGrid, 0, rowIndex, sizeSeq);
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0, rowIndex - 1 }, sizeSeq + 1,
2); AddHorizontalSeparatorsFrom(ref ChartGrid, 1, sizeSeq + 1, rowIndex - 1);
        }
#pragma warning restore 1591

#pragma warning disable 1591
        /// <summary>
        /// Builds a five-column table with one header row and 50 data rows. Row k shows the
        /// AstroSahamNm name k, an aizh entry picked by PanchangIndices[k], a degree value in
        /// degrees, minutes and seconds, a planet name from DallaRa.Astronomy.RLord, and a date
        /// string. ceArray, PanchangIndices, PlanetDegrees and degrees must each hold at least 50
        /// entries.
        /// </summary>
        void BuildSahamGrid()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            string text;
            TextBlock tc;
            int rowIndex = -1, colIndex;
            for (int i = 0; i <= 4; i++)
            {
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            }
            // TableLabels is loaded here but not read in this view. Row labels come from AstroSahamNm
            // instead.
            TableLabels = GlobalState.ExpandTemplateSegments(resources.GetString("lVarsheshwar1"), 
ref resources); 
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tSaham"), 
ref resources); 
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            colIndex = 0;
            {
                tc = new TextBlock();
                tc.FontSize = fontSettings.TextSize22;
                tc.FontFamily = fontSettings.TextFamily22;
                tc.Foreground = new SolidColorBrush(
GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(tc, rowIndex);
                Grid.SetColumn(tc, colIndex);
                tc.HorizontalAlignment
= HorizontalAlignment.Left;
                tc.VerticalAlignment =
VerticalAlignment.Center;
                tc.Margin = new
Thickness(marginLeft, 0, marginRight, 0);
                tc.Text = HeaderLabels[colIndex];
                ChartGrid.Children.Add(tc);
            } colIndex++; for (; colIndex < HeaderLabels.Length; colIndex++)
            {
                // This loop runs to HeaderLabels.Length rather than to the five ColumnDefinitions
                // added above, so the number of header cells follows the resource string.
                tc = new TextBlock();
                tc.FontSize = fontSettings.TextSize22;
                tc.FontFamily = fontSettings.TextFamily22;
                tc.Foreground = new SolidColorBrush(
GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(tc, rowIndex);
                Grid.SetColumn(tc, colIndex);
                tc.HorizontalAlignment
= HorizontalAlignment.Left;
                tc.VerticalAlignment =
VerticalAlignment.Center;
                tc.Margin = new
Thickness(marginLeft, 0, marginRight, 0);
                tc.Text = HeaderLabels[colIndex];
                ChartGrid.Children.Add(tc);
            } DallaRa.DtType rt1 = new DallaRa.DtType();
            double dbl1; string[] ceArray;
            ceArray = GlobalState.ExpandTemplateSegments(resources.GetString
            ("AstroSahamNm"),
ref resources);
            // As in the other builders, SignIndex 0 or 11 keeps the full TextSize23, and any other
            // value takes 3 off before the int cast.
            if (SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize23 - 3);
            }
            // colIndex is the entry index k. Each iteration adds grid row k+1 and fills all five
            // columns, so unlike the other builders no rewind of rowIndex is needed.
            for (colIndex = 0; colIndex < 50; colIndex++)
            {
                ChartGrid.RowDefinitions.Add(new
RowDefinition()); rowIndex++; tc = new TextBlock();
                tc.FontSize = fontSettings.TextSize21;
                tc.FontFamily = fontSettings.TextFamily21;
                tc.Foreground = new SolidColorBrush(
GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(tc, rowIndex);
                Grid.SetColumn(tc, 0);
                tc.HorizontalAlignment
= HorizontalAlignment.Left;
                tc.VerticalAlignment =
VerticalAlignment.Center;
                tc.Margin = new
Thickness(marginLeft, 0, marginRight, 0);
                tc.Text = ceArray[colIndex];
                ChartGrid.Children.Add(tc);

                tc = new TextBlock();
                tc.FontSize = fontSettings.TextSize23;
                tc.FontFamily = fontSettings.TextFamily23;
                tc.Foreground = new SolidColorBrush(
GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tc, rowIndex);
                Grid.SetColumn(tc, 1);
                tc.HorizontalAlignment
= HorizontalAlignment.Left;
                tc.VerticalAlignment =
VerticalAlignment.Center;
                tc.Margin = new
Thickness(marginLeft, 0, marginRight, 0);
                // aizh is indexed through PanchangIndices[k], and the same value plus one goes to
                // RLord two cells later, so both columns follow one index.
                tc.Text = aizh[PanchangIndices[colIndex]];
                ChartGrid.Children.Add(tc);
                // PlanetDegrees[k] is reduced with a modulus of 30 before formatting, so for
                // example 75.5 becomes 15.5.
                dbl1 = CalculationHelpers.FloorRemainder(PlanetDegrees[colIndex], 30);
                // The formatted text comes back through the out parameter and replaces the
                // previous row's text.
                degreeFormatter.FormatDegreeMinuteSecond(dbl1, out text);
                tc = new TextBlock();
                // The degree column and the date column use the sign-dependent TextFontSize. The
                // name columns stay at TextSize21 or TextSize23.
                tc.FontSize = TextFontSize;
                tc.FontFamily = fontSettings.TextFamily25;
                tc.Foreground = new SolidColorBrush(
GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tc, rowIndex);
                Grid.SetColumn(tc, 2);
                tc.HorizontalAlignment
= HorizontalAlignment.Left;
                tc.VerticalAlignment =
VerticalAlignment.Center;
                tc.Margin = new
Thickness(marginLeft, 0, marginRight, 0);
                tc.Text = text;
                ChartGrid.Children.Add(tc);

                tc = new TextBlock();
                tc.FontSize = fontSettings.TextSize23;
                tc.FontFamily = fontSettings.TextFamily23;
                tc.Foreground = new SolidColorBrush(
GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tc, rowIndex);
                Grid.SetColumn(tc, 3);
                tc.HorizontalAlignment
= HorizontalAlignment.Left;
                tc.VerticalAlignment =
VerticalAlignment.Center;
                tc.Margin = new
Thickness(marginLeft, 0, marginRight, 0);
                // PanchangIndices[k] + 1 is cast to byte for RLord, so index 0 is passed as 1, and
                // RLord's result is used directly as an index into planetNames.
                tc.Text = planetNames[
DallaRa.Astronomy.RLord((byte)(PanchangIndices[colIndex] + 1))];
                ChartGrid.Children.Add(tc);
                // The date is formed from degrees[colIndex] offset by AyanamsaDegree, then converted to text
                // through DtType.
                rt1.NumToDateType(degrees[colIndex] +
AyanamsaDegree);
                text = rt1.DateToStr();
                tc = new TextBlock();
                tc.FontSize = TextFontSize;
                tc.FontFamily = fontSettings.TextFamily25;
                tc.Foreground = new SolidColorBrush(
GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tc, rowIndex);
                Grid.SetColumn(tc, 4);
                tc.HorizontalAlignment
= HorizontalAlignment.Left;
                tc.VerticalAlignment =
VerticalAlignment.Center;
                tc.Margin = new
Thickness(marginLeft, 0, marginRight, 0);
                tc.Text = text;
                ChartGrid.Children.Add(tc);
            }
            // rowIndex is 50 here, so the vertical call receives 0 and 51, the horizontal list is
            // row 0 only, and the From call gets 1, 5 and 50. sizeSeq + 1 equals the five columns.
            int sizeSeq = 4; AddVerticalSeparators(ref ChartGrid, 0, rowIndex + 1,
sizeSeq); AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, sizeSeq + 1,
1); AddHorizontalSeparatorsFrom(ref ChartGrid, 1, sizeSeq + 1, rowIndex);
        }
#pragma warning restore 1591
    }
}

/*
 * Rebuilds the shared ChartGrid from scratch as one of two tables: a 9×9 planet-pair matrix of
 * symbols with a legend underneath, or a 12×12 matrix of sign names. Both methods clear the grid's
 * children, rows and columns first, so whichever runs last owns the layout. Both also overwrite
 * the HeaderLabels and symbolFontSize fields. Each method finishes by passing the final row index
 * and the table size to the three separator helpers. Any exception is caught and shown in a
 * message box.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// LeoPlanetDegree.xaml 的交互逻辑
    /// </summary>
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Builds a 10-column, 12-row table: row 0 holds the headers, rows 1–9 the 9×9 matrix, and
        /// rows 10–11 a five-entry legend. aspcty picks the symbol table: 'P', 'T' or 'F'. Any
        /// other character leaves the matrix cells with empty text, while headers and legend are
        /// still drawn. Reads aspectCodes, planetLetters and cornerLabels.
        /// </summary>
        private void BuildFriendshipGrid(char aspcty)
        {
            try
            {
                // These symbol tables are indexed by the codes in aspectCodes. A code must be
                // below the table length (7 here and for arrfririd, 6 for arrfriptli), or the
                // lookup throws and the catch below reports it.
                char[] arrfriptla = { ' ', '-', ':', '+', ' ', ' ', ' ' };
                char[] arrfriptli = { ' ', '-', ' ', '+', ' ', ' ' };
                char[] arrfririd = { ' ', '=', '-', ':', '+', '*', ' ' };
                // Only the legend reads arrfririi, whatever aspcty is passed; its five symbols
                // pair with HeaderLabels[0] through HeaderLabels[4].
                char[] arrfririi= { '=', '-', ':', '+', '*' };



                // Clearing children and both definition collections lets this method run
                // repeatedly and alternate with BuildAspectGrid; without it, new rows and columns
                // would be appended to the old layout.
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();
                Viewbox headerContainer = new Viewbox();
                headerContainer.Stretch = Stretch.Uniform;

                // Ten columns: column 0 for row labels and columns 1–9 for the nine planets.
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

                // firstrow is the index of the last row added. It starts at -1 so that the first
                // increment makes it 0. Every RowDefinition added in this method is paired with an
                // increment, so firstrow stays equal to RowDefinitions.Count - 1.
                int firstrow = -1;
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                firstrow++;
                // HeaderLabels is a field shared with BuildAspectGrid. The legend here reads
                // entries 0 to 4, so the expanded "tFriendship" resource needs at least five
                // segments.
                HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tFriendship"),ref resources);
                TextBlock textBlock;
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                textBlock.FontSize = fontSettings.TextSize22;
                textBlock.FontFamily = fontSettings.TextFamily22;
                Grid.SetRow(textBlock, (int)firstrow);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(marginLeft, 0,marginRight, 0);
                textBlock.Text = cornerLabels[0];
                ChartGrid.Children.Add(textBlock);


                // Column headers: planetLetters[1..9] go to columns 1..9. planetLetters[0] is not
                // read; the corner cell takes cornerLabels[0] instead.
                byte rc = 1;
                while (rc <= 9)
                {
                    textBlock = new TextBlock();
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    textBlock.FontSize = fontSettings.TextSize22;
                    textBlock.FontFamily = fontSettings.TextFamily22;
                    Grid.SetRow(textBlock, (int)firstrow);
                    Grid.SetColumn(textBlock, (int)rc);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(marginLeft, 0,marginRight, 0);
                    textBlock.Text = planetLetters[rc];
                    ChartGrid.Children.Add(textBlock);
                    rc++;
                }

                // Symbol cells use full TextSize23 only when SignIndex is 0 or 11; for any other
                // sign, 3 is taken off, so a TextSize23 of 20 gives 17. The value stays in the
                // symbolFontSize field after the method returns.
                if (SignIndex == 0 || SignIndex == 11)
                {
                    symbolFontSize = (int)fontSettings.TextSize23;
                }
                else
                {
                    symbolFontSize = (int)(fontSettings.TextSize23 - 3);
                }

                // Each pass adds one row (firstrow 1 to 9) with its planet letter in column 0,
                // followed by nine symbol cells.
                byte rowBegin = 1;
                while (rowBegin <= 9)
                {
                    ChartGrid.RowDefinitions.Add(new RowDefinition());
                    firstrow++;


                    textBlock = new TextBlock();
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    textBlock.FontSize = fontSettings.TextSize21;
                    textBlock.FontFamily = fontSettings.TextFamily21;
                    Grid.SetRow(textBlock, (int)firstrow);
                    Grid.SetColumn(textBlock, 0);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(marginLeft, 0,marginRight, 0);
                    textBlock.Text = planetLetters[rowBegin];
                    ChartGrid.Children.Add(textBlock);

                    byte i = 1;
                    while (i <= 9)
                    {
                        textBlock = new TextBlock();
                        textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        textBlock.FontSize = symbolFontSize;
                        textBlock.FontFamily = fontSettings.TextFamily25;
                        Grid.SetRow(textBlock, (int)firstrow);
                        Grid.SetColumn(textBlock, (int)i);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                        textBlock.Margin = new Thickness(marginLeft, 0,marginRight, 0);
                        // The code is read as aspectCodes[column][row], with i as the column and
                        // rowBegin as the row. The cell at row 2, column 5 shows the symbol for
                        // aspectCodes[5][2].
                        switch (aspcty)
                        {
                            case 'P':
                                textBlock.Text = arrfriptla[aspectCodes[i][rowBegin]].ToString();
                                break;
                            case 'T':
                                textBlock.Text = arrfriptli[aspectCodes[i][rowBegin]].ToString();
                                break;
                            case 'F':
                                textBlock.Text = arrfririd[aspectCodes[i][rowBegin]].ToString();
                                break;
                        }
                        ChartGrid.Children.Add(textBlock);
                        i++;
                    }
                    rowBegin++;
                }

                // Row 10 holds the first three legend entries.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                firstrow++;

                byte nol;
                for (nol = 0; nol < 3; nol++)
                {
                    textBlock = new TextBlock();
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    textBlock.FontSize = fontSettings.TextSize21;
                    textBlock.FontFamily = fontSettings.TextFamily21;
                    Grid.SetRow(textBlock, (int)firstrow);

                    // nol * 4 places the first two entries at columns 0 and 4. The third goes to
                    // column 7, not 8, because a span of 3 starting at 7 ends on column 9, the
                    // last of the ten columns.
                    if (nol==2)
                    {
                        Grid.SetColumn(textBlock, 7);
                    }
                    else
                    {
                        Grid.SetColumn(textBlock, nol * 4);
                    }
                    
                    Grid.SetColumnSpan(textBlock, 3);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(marginLeft, 0,marginRight, 0);
                    // Each legend cell holds two runs: the symbol in the symbol font at
                    // symbolFontSize followed by a space, then the label in the normal text font.
                    Run r0 = new Run();
                    r0.FontFamily = fontSettings.TextFamily25;
                    r0.Text = arrfririi[nol].ToString() + " ";
                    r0.FontSize = symbolFontSize;
                    r0.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    textBlock.Inlines.Add(r0);
                    r0 = new Run();
                    r0.FontFamily = fontSettings.TextFamily21;
                    r0.Text = HeaderLabels[nol];
                    r0.FontSize = fontSettings.TextSize21;
                    r0.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    textBlock.Inlines.Add(r0);
                    ChartGrid.Children.Add(textBlock);

                }

                // Row 11 holds the remaining two legend entries.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                firstrow++;

                // symbolFontSize is recomputed from TextSize21 under the same SignIndex rule, so
                // these two legend symbols are sized independently of the three above.
                if (SignIndex == 0 || SignIndex == 11)
                {
                    symbolFontSize = (int)fontSettings.TextSize21;
                }
                else
                {
                    symbolFontSize = (int)(fontSettings.TextSize21 - 3);
                }
                for (nol = 0; nol < 2; nol++)
                {
                    // These TextBlocks get no foreground or font size of their own; the runs carry
                    // all visible styling.
                    textBlock = new TextBlock();
                    Grid.SetRow(textBlock, (int)firstrow);
                    Grid.SetColumn(textBlock, nol*4);
                    Grid.SetColumnSpan(textBlock, 3);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(marginLeft, 0,marginRight, 0);
                    Run r0 = new Run();
                    r0.FontFamily = fontSettings.TextFamily25;
                    // nol + 3 maps the two cells to arrfririi[3] and [4] and to HeaderLabels[3]
                    // and [4], completing the five legend entries.
                    r0.Text = arrfririi[nol + 3].ToString() + " ";
                    r0.FontSize = symbolFontSize;
                    r0.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    textBlock.Inlines.Add(r0);
                    r0 = new Run();
                    r0.FontFamily = fontSettings.TextFamily21;
                    r0.Text = HeaderLabels[nol + 3];
                    r0.FontSize = fontSettings.TextSize21;
                    r0.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    textBlock.Inlines.Add(r0);
                    ChartGrid.Children.Add(textBlock);
                }

                // tr is the matrix size. At this point firstrow is 11, so the separator calls
                // receive 10 (firstrow - 1), and tr + 1 is also 10.
                int tr = 9;


                AddVerticalSeparators(ref ChartGrid, 0, (int)firstrow - 1, (int)tr);
                AddHorizontalSeparators(ref ChartGrid, new int[1], tr+1, 1);
                AddHorizontalSeparatorsFrom(ref ChartGrid, 1, tr+1, (int)firstrow - 1);
            }
            catch (Exception err)
            {
                // Any exception ends up here, including an out-of-range code or a HeaderLabels
                // with fewer than five entries. The error text is shown with a fixed suffix, and
                // the grid keeps whatever was already added.
                MessageBox.Show(err.Message + "ShowFriendShip()");
            }
        }

        /// <summary>
        /// Builds a 13×13 table: planet names in column 0 of rows 1–12, headers in row 0 of columns
        /// 1–12, and in each inner cell a sign name looked up through aspectSigns. If sptmor is 1,
        /// the column headers are planetNames; any other value uses HeaderLabels[0..11] in the
        /// symbol font. Cell (0,0) is left empty.
        /// </summary>
        private void BuildAspectGrid(short sptmor)
        {
            int i;
            try
            {
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();
                Viewbox headerContainer = new Viewbox();
                headerContainer.Stretch = Stretch.Uniform;
                // i runs from 1 to 13 inclusive, giving 13 columns.
                for (i = 1; i <= 13; i++)
                {
                    ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                }
                // Unlike the friendship grid, all 13 rows are created up front. firstrow becomes 0
                // after the first add, and the next twelve adds do not move it; the row-label loop
                // then steps it to 12.
                int firstrow = -1;
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                firstrow++;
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

                // When sptmor is not 1, the headers read HeaderLabels[0..11], so the expanded
                // "tAspects" resource needs twelve segments.
                HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tAspects"),ref resources);
                TextBlock textBlock;
                int nol = 1;
                while (nol <= 12)
                {
                    firstrow++;
                    textBlock = new TextBlock();
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    textBlock.FontSize = fontSettings.TextSize21;
                    textBlock.FontFamily = fontSettings.TextFamily21;
                    Grid.SetRow(textBlock, (int)firstrow);
                    Grid.SetColumn(textBlock, 0);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(marginLeft, 0,marginRight, 0);
                    textBlock.Text = planetNames[nol];
                    ChartGrid.Children.Add(textBlock);
                    nol++;
                }



                byte rowBegin;
                // Uses the same SignIndex rule as the friendship grid, based here on TextSize22.
                // It applies only to the symbol headers.
                if (SignIndex == 0 || SignIndex == 11)
                {
                    symbolFontSize = (int)fontSettings.TextSize22;
                }
                else
                {
                    symbolFontSize = (int)(fontSettings.TextSize22 - 3);
                }



                // The grid is filled column by column. firstrow is reset to 0 on each pass and
                // then counts down the column, ending at 12.
                for (rowBegin = 1; rowBegin <= 12; rowBegin++)
                {
                    firstrow = 0;

                    if (sptmor == 1)
                    {

                        textBlock = new TextBlock();
                        textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        textBlock.FontSize = fontSettings.TextSize22;
                        textBlock.FontFamily = fontSettings.TextFamily22;
                        Grid.SetRow(textBlock, (int)firstrow);
                        Grid.SetColumn(textBlock, (int)rowBegin);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                        textBlock.Margin = new Thickness(marginLeft, 0,marginRight, 0);
                        textBlock.Text = planetNames[rowBegin];
                    }
                    else
                    {
                        textBlock = new TextBlock();
                        textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        textBlock.FontSize = symbolFontSize;
                        textBlock.FontFamily = fontSettings.TextFamily25;
                        Grid.SetRow(textBlock, (int)firstrow);
                        Grid.SetColumn(textBlock, (int)rowBegin);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                        textBlock.Margin = new Thickness(marginLeft, 0,marginRight, 0);
                        textBlock.Text = HeaderLabels[rowBegin - 1];
                    }

                    ChartGrid.Children.Add(textBlock);


                    for (i = 1; i <= 12; i++)
                    {
                        firstrow++;
                        textBlock = new TextBlock();
                        textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        textBlock.FontSize = fontSettings.TextSize23;
                        textBlock.FontFamily = fontSettings.TextFamily23;
                        Grid.SetRow(textBlock, (int)firstrow);
                        Grid.SetColumn(textBlock, (int)rowBegin);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                        textBlock.Margin = new Thickness(marginLeft, 0,marginRight, 0);
                        // Indexing here is aspectSigns[row][column], the reverse of the friendship
                        // grid's aspectCodes[column][row]. The cell at row 3, column 7 shows
                        // signNames[aspectSigns[3][7]], so each stored value must be a valid
                        // signNames index.
                        textBlock.Text = signNames[aspectSigns[i][rowBegin]];
                        ChartGrid.Children.Add(textBlock);
                    }

                }

                // After the loops firstrow is 12, so the separator calls receive 13 (firstrow +
                // 1), nol + 1 = 13, and 12.
                nol = 12;

                AddVerticalSeparators(ref ChartGrid, 0, (int)firstrow + 1, (int)nol);
                AddHorizontalSeparators(ref ChartGrid, new int[1], nol+1, 1);
                AddHorizontalSeparatorsFrom(ref ChartGrid, 1, nol+1, (int)firstrow);


            }
            catch (Exception err)
            {
                // Exceptions are reported as in BuildFriendshipGrid, leaving the grid partly
                // built.
                MessageBox.Show(err.Message + "DispAspects()");
            }

        }
    }
}

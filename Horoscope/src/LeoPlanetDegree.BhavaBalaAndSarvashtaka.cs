/*
 * Fills the shared ChartGrid with one of four views of GlobalFunction.ActiveSet: a table of the
 * six Bhava rows across twelve signs, a table of SarvAshtak values, or a LeoBarGraph drawn from
 * one of those arrays. Each method first clears the grid's children, rows and columns, so
 * whichever runs last owns the whole grid. The two table methods define rows and columns, place
 * one TextBlock per cell, pass the grid to the separator helpers, and report any exception in a
 * message box. The two graph methods configure one barGraph instance, created on first use and
 * reused after that, then place it in the emptied grid.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Resources;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPlanetDegree.xaml
    /// </summary>
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Lays out a 7 by 14 grid. Column 0 holds sign names and columns 1 to 6 hold the six Bhava
        /// rows. Rows 0 and 1 carry a two-line header and rows 2 to 13 carry the twelve signs.
        /// </summary>
        private void DisplayBhavaBala()
        {
            try
            {
                // Children, rows and columns are all cleared so that nothing left by a previous
                // table or graph remains. Stale row or column definitions would shift every cell.
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();
                Viewbox viewbox = new Viewbox();
                viewbox.Stretch = Stretch.Uniform;

                // One label column plus one column for each of the six Bhava rows.
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

                int val = -1;
                // Two header rows followed by twelve sign rows.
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

                // HeaderLabels must supply at least twelve segments. The loop below reads indexes
                // 0 to 5 for the first header line and 6 to 11 for the second.
                HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tBhavabala"), ref resources);
                for (int i = 0; i < 6; i++)
                {
                    // val is reset on each pass, so every column writes its two header cells into
                    // rows 0 and 1. It leaves the loop at 1, and the sign loop below continues
                    // from there.
                    val = 0;
                    TextBlock tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    tx.FontSize = fontSettings.TextSize22;
                    tx.FontFamily = fontSettings.TextFamily22;
                    Grid.SetRow(tx, val);
                    Grid.SetColumn(tx, i + 1);
                    tx.HorizontalAlignment = HorizontalAlignment.Right;
                    tx.VerticalAlignment = VerticalAlignment.Center;
                    tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tx.Text = HeaderLabels[i];
                    ChartGrid.Children.Add(tx);

                    val += 1;
                    TextBlock tx1 = new TextBlock();
                    tx1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    tx1.FontSize = fontSettings.TextSize22;
                    tx1.FontFamily = fontSettings.TextFamily22;
                    Grid.SetRow(tx1, val);
                    Grid.SetColumn(tx1, i + 1);
                    tx1.HorizontalAlignment = HorizontalAlignment.Right;
                    tx1.VerticalAlignment = VerticalAlignment.Center;
                    tx1.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tx1.Text = HeaderLabels[i + 6];
                    ChartGrid.Children.Add(tx1);
                }

                // Sign names keep the full TextSize21 only when SignIndex is 0 or 11; any other
                // value shrinks them by 3 points. The data cells below follow the same rule with
                // TextSize23.
                if ((SignIndex == 0) || (SignIndex == 11))
                {
                    TextFontSize = (Int32)fontSettings.TextSize21;
                }
                else
                {
                    TextFontSize = (Int32)(fontSettings.TextSize21 - 3);
                }

                // Starting from val 1, the twelve signs land in rows 2 to 13 of column 0, which
                // leaves val at 13 for the separator calls.
                for (Int32 i = 0; i < 12; i++)
                {
                    val += 1;
                    TextBlock tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    tx.FontSize = TextFontSize;
                    tx.FontFamily = fontSettings.TextFamily25;
                    Grid.SetRow(tx, val);
                    Grid.SetColumn(tx, 0);
                    tx.HorizontalAlignment = HorizontalAlignment.Left;
                    tx.VerticalAlignment = VerticalAlignment.Center;
                    tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    tx.Text = SignNames3[i];
                    ChartGrid.Children.Add(tx);
                }

                if ((SignIndex == 0) || (SignIndex == 11))
                {
                    TextFontSize = (Int32)fontSettings.TextSize23;
                }
                else
                {
                    TextFontSize = (Int32)(fontSettings.TextSize23 - 3);
                }

                // Each of the six Bhava rows becomes one grid column, read as Bhava[j][i]: j picks
                // the column and i the sign row. Bhava therefore needs at least six rows of at
                // least twelve entries each.
                for (byte j = 0; j < 6; j++)
                {
                    // val restarts at 1 for each column, so every column again begins at row 2 and
                    // lines up with the sign labels.
                    val = 1;
                    for (Int32 i = 0; i < 12; i++)
                    {
                        val += 1;
                        TextBlock tx = new TextBlock();
                        tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        tx.FontSize = TextFontSize;
                        tx.FontFamily = fontSettings.TextFamily25;
                        Grid.SetRow(tx, val);
                        Grid.SetColumn(tx, j + 1);
                        tx.HorizontalAlignment = HorizontalAlignment.Right;
                        tx.VerticalAlignment = VerticalAlignment.Center;
                        tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                        tx.Text = SignNames3[i];

                        // Bhava row 4 is shown to one decimal place and all other rows are rounded
                        // to whole numbers. For example, 5.46 shows as 5.5 in grid column 5 but as
                        // 5 in any other column.
                        if (j == 4)
                            tx.Text = GlobalFunction.ActiveSet.Bhava[j][i].ToString("F1");
                        else
                            tx.Text = GlobalFunction.ActiveSet.Bhava[j][i].ToString("F0");

                        ChartGrid.Children.Add(tx);
                    }
                }

                // val is 13 here, so the vertical helper receives 14 as the row span. lastRow
                // holds 6, which equals the index of the last grid column.
                Int32 lastRow = 6;
                AddVerticalSeparators(ref ChartGrid, 0, val + 1, lastRow);
                AddHorizontalSeparators(ref ChartGrid, new Int32[] { 1 }, lastRow + 1, 1);
                AddHorizontalSeparatorsFrom(ref ChartGrid, 2, lastRow + 1, val);

            }
            catch (Exception ex)
            {
                // The method tag is appended to the exception text so the message shows where the
                // failure happened. Cells added before the exception stay on the grid.
                MessageBox.Show(ex.Message + "DispBhavaBala()");
            }
        }
        /// <summary>
        /// Shows one Bhava row, chosen by GraphIndex, as a bar graph and replaces the grid contents
        /// with it.
        /// </summary>
        private void ShowBhavabalaGraph()
        {
            // The graph control is built once and kept in barGraph, so later calls here and in
            // ShowSarvashtakaGraph reconfigure the same instance.
            if (barGraph == null)
            {
                barGraph = new LeoBarGraph();
            }

            barGraph.SetLocalPackage = 1;
            barGraph.SetLocalLanguage = SignIndex;
            barGraph.SetLanguageChange = languageChange;
            barGraph.SetGraphCategory = 2;
            barGraph.SetAstroGraphType = 6;
            barGraph.SetLineBarGraphType = 1;
            // Bhava[GraphIndex] is read before the switch, so GraphIndex must be a valid index
            // into Bhava even when the switch falls to the default scale.
            barGraph.BhavabalaArray = GlobalFunction.ActiveSet.Bhava[GraphIndex];
            // Each Bhava row gets its own fixed Y scale. Only case 2 goes below zero, spanning
            // -120 to 120 in steps of 30. Any GraphIndex outside 0 to 5 uses the same 0 to 600
            // scale as case 0.
            switch (GraphIndex)
            {
                case 0:
                    barGraph.YminValue = 0;
                    barGraph.YmaxValue = 600;
                    barGraph.YtickValue = 60;
                    break;
                case 1:
                    barGraph.YminValue = 0;
                    barGraph.YmaxValue = 60;
                    barGraph.YtickValue = 10;
                    break;
                case 2:
                    barGraph.YminValue = -120;
                    barGraph.YmaxValue = 120;
                    barGraph.YtickValue = 30;
                    break;
                case 3:
                    barGraph.YminValue = 0;
                    barGraph.YmaxValue = 720;
                    barGraph.YtickValue = 60;
                    break;
                case 4:
                    barGraph.YminValue = 0;
                    barGraph.YmaxValue = 12;
                    barGraph.YtickValue = 2;
                    break;
                case 5:
                    barGraph.YminValue = 0;
                    barGraph.YmaxValue = 150;
                    barGraph.YtickValue = 10;
                    break;
                default:
                    barGraph.YminValue = 0;
                    barGraph.YmaxValue = 600;
                    barGraph.YtickValue = 60;
                    break;
            }
            // The graph is drawn with the values set above before the grid is cleared. This method
            // has no try/catch, so an exception here reaches the caller and leaves the previous
            // view in place.
            barGraph.BhavabalaGraph();
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            // The row and column definitions are removed as well, so the graph sits alone in a
            // grid with no defined rows or columns.
            ChartGrid.ColumnDefinitions.Clear();
            ChartGrid.Children.Add(barGraph);
        }
        /// <summary>
        /// Builds a table of SarvAshtak values. Row 0 holds column headings, then come one row per
        /// shown planet and two total rows. Columns 1 to 12 are headed from aizi and column 13 from
        /// HeaderLabels[3].
        /// </summary>
        private void DisplayBeforeReduction()
        {
            try
            {
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();
                Viewbox viewbox = new Viewbox();
                viewbox.Stretch = Stretch.Uniform;

                // Fourteen columns: one label column, twelve data columns and a final column
                // headed by HeaderLabels[3].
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
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

                // row ends at 0, the heading row, before the planet rows are added.
                int row = -1;
                row += 1;
                // Ten rows fit a heading, seven planet rows and two total rows. The eight-planet
                // case below adds an eleventh row.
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

                HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tAstakvarga"), ref resources);
                // str and end are an inclusive range of ajgr positions to show. A range of 0 to 7
                // gives eight planet rows, while 1 to 7 or 0 to 6 gives seven.
                byte str = 0;
                byte end = 7;

                // When OptAshtakVarga is false, the eight-row range is used, so 1 + 8 + 2 = 11
                // rows are needed and one more RowDefinition is added. Both other branches fit in
                // the ten rows already defined.
                if (GlobalFunction.ActiveSet.OptAshtakVarga == false)
                {
                    str = 0;
                    end = 7;
                    ChartGrid.RowDefinitions.Add(new RowDefinition());
                }
                else
                {
                    if (GlobalFunction.ActiveSet.OptAstPlanetOrd == 1)
                    {
                        str = 1;
                        end = 7;
                    }
                    else
                    {
                        str = 0;
                        end = 6;
                    }
                }

                for (byte i = str; i <= end; i++)
                {
                    row += 1;
                    TextBlock tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    
                    tx.FontSize = fontSettings.TextSize21;
                    tx.FontFamily = fontSettings.TextFamily21;
                    Grid.SetRow(tx, row);
                    Grid.SetColumn(tx, 0);
                    tx.HorizontalAlignment = HorizontalAlignment.Left;
                    tx.VerticalAlignment = VerticalAlignment.Center;
                    tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // ajgr maps each shown position to an index. Here it picks the label from
                    // aizg, and below it picks the SarvAshtak row, so labels and values stay
                    // aligned.
                    tx.Text = aizg[ajgr[i]];
                    ChartGrid.Children.Add(tx);
                                      
                }

                // The two total labels follow the last planet row. HeaderLabels must therefore
                // hold at least indexes 0, 1 and 3.
                row += 1;
                TextBlock tx1 = new TextBlock();
                tx1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                tx1.FontSize = fontSettings.TextSize22;
                tx1.FontFamily = fontSettings.TextFamily22;
                Grid.SetRow(tx1, row);
                Grid.SetColumn(tx1, 0);
                tx1.HorizontalAlignment = HorizontalAlignment.Right;
                tx1.VerticalAlignment = VerticalAlignment.Center;
                tx1.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tx1.Text = HeaderLabels[0];
                ChartGrid.Children.Add(tx1);

                row += 1;
                TextBlock tx2 = new TextBlock();
                tx2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                tx2.FontSize = fontSettings.TextSize22;
                tx2.FontFamily = fontSettings.TextFamily22;
                Grid.SetRow(tx2, row);
                Grid.SetColumn(tx2, 0);
                tx2.HorizontalAlignment = HorizontalAlignment.Right;
                tx2.VerticalAlignment = VerticalAlignment.Center;
                tx2.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tx2.Text = HeaderLabels[1];
                ChartGrid.Children.Add(tx2);

                if ((SignIndex == 0) || (SignIndex == 11))
                {
                    TextFontSize = (Int32)fontSettings.TextSize23;
                }
                else
                {
                    TextFontSize = (Int32)(fontSettings.TextSize23 - 3);
                }

                // j runs from 1 to 13 and serves both as the grid column and as the SarvAshtak
                // column index. Each SarvAshtak row therefore needs at least 14 entries, and index
                // 0 is never shown.
                for (byte j = 1; j <= 13; j++)
                {
                    row = 0;
                    TextBlock tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    tx.FontSize = fontSettings.TextSize21;
                    tx.FontFamily = fontSettings.TextFamily21;
                    Grid.SetRow(tx, row);
                    Grid.SetColumn(tx, j);
                    tx.HorizontalAlignment = HorizontalAlignment.Right;
                    tx.VerticalAlignment = VerticalAlignment.Center;
                    tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                    // Headings for columns 1 to 12 come from aizi shifted down by one, and column
                    // 13 takes HeaderLabels[3].
                    if (j < 13)
                        tx.Text = aizi[j-1];
                    else
                        tx.Text = HeaderLabels[3];

                    ChartGrid.Children.Add(tx);

                    // row restarts at 0 for each column, so the values in every column line up
                    // with the planet labels in column 0.
                    for (byte i = str; i <= end; i++)
                    {
                        row += 1;
                        tx = new TextBlock();
                        tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        tx.FontSize = TextFontSize;
                        tx.FontFamily = fontSettings.TextFamily25;
                        Grid.SetRow(tx, row);
                        Grid.SetColumn(tx, j);
                        tx.HorizontalAlignment = HorizontalAlignment.Right;
                        tx.VerticalAlignment = VerticalAlignment.Center;
                        tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                        tx.Text = GlobalFunction.ActiveSet.SarvAshtak[(int)ajgr[i]][j].ToString();
                        ChartGrid.Children.Add(tx);
                    }

                    // SarvAshtak rows 8 and 9 fill the two total rows whatever str and end are, so
                    // SarvAshtak must have at least ten rows.
                    for (byte i = 8; i <= 9; i++)
                    {
                        row += 1;
                        tx = new TextBlock();
                        tx.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        tx.FontSize = TextFontSize;
                        tx.FontFamily = fontSettings.TextFamily25;
                        Grid.SetRow(tx, row);
                        Grid.SetColumn(tx, j);
                        tx.HorizontalAlignment = HorizontalAlignment.Right;
                        tx.VerticalAlignment = VerticalAlignment.Center;
                        tx.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                        tx.Text = GlobalFunction.ActiveSet.SarvAshtak[(int)i][j].ToString();
                        ChartGrid.Children.Add(tx);
                    }
                }

                // After the loops, row is the index of the last total row. With eight planets it
                // is 10, giving colArray {0, 8, 9}; with seven it is 9, giving {0, 7, 8}. lastRow
                // holds 13, the index of the last grid column.
                Int32 lastRow = 13;
                Int32[] colArray = new Int32[] { 0, row - 2, row - 1};
                AddVerticalSeparators(ref ChartGrid, 0, row + 1, lastRow);
                AddHorizontalSeparators(ref ChartGrid, colArray, lastRow + 1, colArray.Length);
                AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastRow + 1, row - 2);
            }
            catch (Exception ex)
            {
                // The appended tag names the method in the message. Cells added before the
                // exception remain on the grid.
                MessageBox.Show(ex.Message + "DispBeforeRed()");
            }
        }
        /// <summary>
        /// Graphs SarvAshtak row 8, the row shown as the first total line in
        /// DisplayBeforeReduction, on a fixed scale of 0 to 50 in steps of 10.
        /// </summary>
        private void ShowSarvashtakaGraph()
        {
            if (barGraph == null)
            {
                barGraph = new LeoBarGraph();
            }

            // These are the same configuration values as in ShowBhavabalaGraph. Switching between
            // the two graphs therefore changes only the data array, the scale and the draw call.
            barGraph.SetLocalPackage = 1;
            barGraph.SetLocalLanguage = SignIndex;
            barGraph.SetLanguageChange = languageChange;
            barGraph.SetGraphCategory = 2;
            barGraph.SetAstroGraphType = 6;
            barGraph.SetLineBarGraphType = 1;

            barGraph.SarvashtakaArray = GlobalFunction.ActiveSet.SarvAshtak[8];

            barGraph.YminValue = 0;
            barGraph.YmaxValue = 50;
            barGraph.YtickValue = 10;
            // As in ShowBhavabalaGraph, drawing happens before the grid is cleared, and exceptions
            // are not caught here.
            barGraph.SarvashtakaGraph();
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            ChartGrid.Children.Add(barGraph);
        }
    }
}

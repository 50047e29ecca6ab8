/*
 * Builds an eleven-row, two-column table in ChartGrid. Column 0 holds labels expanded from the
 * "lGhatak" resource template, and column 1 holds values looked up in name tables through
 * RasiIndexes. Render first clears the grid's children and definitions, then adds the labels and
 * the value cells row by row. Separators are added over the finished cells last. Any exception is
 * caught and shown in a message box, so a failure part way through leaves the grid partly rebuilt
 * and without separators.
 */
using System;
using System.Data;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree
    {
        /// <summary>
        /// Reads RasiIndexes, SignIndex, fontSettings, marginLeft, marginRight, LabelSeparator and
        /// the name arrays, and writes TableLabels and TextFontSize as side effects. Every element
        /// it creates is a WPF object, so it must run on the thread that owns ChartGrid.
        /// </summary>
        private void Render()
        {
            // The whole rebuild sits in one try block. Nothing is rethrown, so callers cannot tell
            // whether the table was built fully.
            try
            {
                // Children, rows and columns are all cleared so that a second call rebuilds the
                // table rather than stacking new cells and definitions on top of the old ones.
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();
                var oe = new Viewbox { Stretch = Stretch.Uniform };
                // A default ColumnDefinition has star width 1, so labels in column 0 and values in
                // column 1 split the width equally.
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                const int va = -1;
                // Eleven rows of equal star height are added, one per label and value pair. The
                // loop bound of 11 and the separator span below both depend on this count.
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
                // TableLabels must hold at least 11 entries, or TableLabels[ror] throws and the error goes to
                // the message box after only some labels have been added.
                TableLabels = GlobalState.ExpandTemplateSegments(resources.GetString("lGhatak"), ref resources);
                // The byte counter runs 0 through 10 and widens to int for Grid.SetRow and for the
                // TableLabels index.
                for (byte ror = 0; ror < 11; ror = (byte)(ror + 1))
                {
                    // Labels use ThemeColor05 with TextSize21 and TextFamily21, while values use
                    // ThemeColor10, which sets the two columns apart. Each TextBlock gets its own
                    // new brush.
                    var nnm = new TextBlock
                                  {
                                      Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05),
                                      FontSize = fontSettings.TextSize21,
                                      FontFamily = fontSettings.TextFamily21
                                  };
                    Grid.SetRow(nnm, ror);
                    Grid.SetColumn(nnm, 0);
                    nnm.HorizontalAlignment = HorizontalAlignment.Left;
                    nnm.VerticalAlignment = VerticalAlignment.Center;
                    // Labels and values share the same left and right margins, and have no
                    // vertical margin, so the text is centred in its row.
                    nnm.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    nnm.Text = TableLabels[ror];
                    ChartGrid.Children.Add(nnm);
                }

                // Numeric text in rows 1 and 5 (the date range and the RasiIndexes[8] prefix) uses TextFontSize.
                // It is 3 points smaller than TextSize23 except when SignIndex is 0 or 11. For
                // example, with TextSize23 = 20, TextFontSize is 17 for SignIndex 5 and 20 for SignIndex
                // 11. The cast truncates toward zero.
                if (SignIndex == 0 || SignIndex == 11)
                    TextFontSize = (int)fontSettings.TextSize23;
                else
                    TextFontSize = (int)(fontSettings.TextSize23 - 3);

                // valueRow starts at va + 1 = 0 and is incremented after each value row, so the value
                // rows land on rows 0 through 10 in order. Reordering the blocks below moves a
                // value away from its label.
                var valueRow = va + 1;
                // Row 0 value. Most value rows follow this pattern: ThemeColor10 with TextSize23
                // and TextFamily23, left-aligned in column 1.
                var moT = new TextBlock
                              {
                                  Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10),
                                  FontSize = fontSettings.TextSize23,
                                  FontFamily = fontSettings.TextFamily23
                              };
                Grid.SetRow(moT, valueRow);
                Grid.SetColumn(moT, 1);
                moT.HorizontalAlignment = HorizontalAlignment.Left;
                moT.VerticalAlignment = VerticalAlignment.Center;
                moT.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // RasiIndexes is one flat index array. Entry 0 picks the month name, 1 to 3 form the date
                // range, 4 the weekday, 5 the lunar mansion, 6 and 7 the yoga pair, 8 and 9 the
                // number and star, 10 to 17 four name pairs, and 18 the sign. Each value must be
                // within range for the array it indexes.
                moT.Text = ajas[RasiIndexes[0]];
                ChartGrid.Children.Add(moT);
                // The moT variable is reused, but each block assigns a new TextBlock, so earlier
                // cells stay in the grid. The increment must follow each Children.Add to keep
                // values in step with labels.
                valueRow++;
                // Row 1 uses TextFamily25 at TextFontSize rather than the full-size text font used
                // by most value rows.
                moT = new TextBlock
                          {
                              Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10),
                              FontSize = TextFontSize,
                              FontFamily = fontSettings.TextFamily25
                          };
                Grid.SetRow(moT, valueRow);
                Grid.SetColumn(moT, 1);
                moT.HorizontalAlignment = HorizontalAlignment.Left;
                moT.VerticalAlignment = VerticalAlignment.Center;
                moT.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // RasiIndexes[1..3] are joined as "a-b-c" in TextFamily25 at size TextFontSize, not looked up in
                // a name table.
                moT.Text = RasiIndexes[1] + "-" + RasiIndexes[2] + "-" + RasiIndexes[3];
                // For example, RasiIndexes[1..3] equal to 7, 3 and 15 gives the text "7-3-15",
                // because each value is converted to text when it is concatenated with "-".
                ChartGrid.Children.Add(moT);
                valueRow++;
                moT = new TextBlock
                          {
                              Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10),
                              FontSize = fontSettings.TextSize23,
                              FontFamily = fontSettings.TextFamily23
                          };
                Grid.SetRow(moT, valueRow);
                Grid.SetColumn(moT, 1);
                moT.HorizontalAlignment = HorizontalAlignment.Left;
                moT.VerticalAlignment = VerticalAlignment.Center;
                moT.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Row 2. An index outside ajat throws IndexOutOfRangeException, which is caught
                // below; rows 3 to 10 and the separators are then never added.
                moT.Text = ajat[RasiIndexes[4]];
                ChartGrid.Children.Add(moT);
                valueRow++;
                moT = new TextBlock
                          {
                              Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10),
                              FontSize = fontSettings.TextSize23,
                              FontFamily = fontSettings.TextFamily23
                          };
                Grid.SetRow(moT, valueRow);
                Grid.SetColumn(moT, 1);
                moT.HorizontalAlignment = HorizontalAlignment.Left;
                moT.VerticalAlignment = VerticalAlignment.Center;
                moT.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Row 3 is a single lookup in NakshatraNames3.
                moT.Text = NakshatraNames3[RasiIndexes[5]];
                ChartGrid.Children.Add(moT);
                valueRow++;
                moT = new TextBlock
                          {
                              Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10),
                              FontSize = fontSettings.TextSize23,
                              FontFamily = fontSettings.TextFamily23
                          };
                Grid.SetRow(moT, valueRow);
                Grid.SetColumn(moT, 1);
                moT.HorizontalAlignment = HorizontalAlignment.Left;
                moT.VerticalAlignment = VerticalAlignment.Center;
                moT.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Row 4 joins two lookups from different arrays. For names X and Y the text is X,
                // a space, LabelSeparator, a space, then Y.
                moT.Text = YogaNames[RasiIndexes[6]] + " " + LabelSeparator + " " + aizx[RasiIndexes[7]];
                ChartGrid.Children.Add(moT);
                valueRow++;
                // Row 5 sets no font on the TextBlock itself. Its two Runs carry their own font,
                // size and colour, so the prefix and the star name can differ.
                moT = new TextBlock();
                Grid.SetRow(moT, valueRow);
                Grid.SetColumn(moT, 1);
                moT.HorizontalAlignment = HorizontalAlignment.Left;
                moT.VerticalAlignment = VerticalAlignment.Center;
                moT.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // The RasiIndexes[8] prefix uses the numeric font (TextFamily25, size TextFontSize), and the star
                // name that follows uses TextFamily23 at full size.
                var rok = new Run
                              {
                                  FontFamily = fontSettings.TextFamily25,
                                  Text = RasiIndexes[8] + " - ",
                                  FontSize = TextFontSize,
                                  Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)
                              };
                // Inlines render in the order they are added, so the prefix Run must be added
                // before the star name Run.
                moT.Inlines.Add(rok);
                rok = new Run
                          {
                              FontFamily = fontSettings.TextFamily23,
                              Text = StarNames[RasiIndexes[9]],
                              FontSize = fontSettings.TextSize23,
                              Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)
                          };
                moT.Inlines.Add(rok);
                ChartGrid.Children.Add(moT);
                valueRow++;
                // Row 6, the first of the four aizh rows. Each of these rows has the same layout
                // and differs only in its RasiIndexes pair.
                moT = new TextBlock
                          {
                              Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10),
                              FontSize = fontSettings.TextSize23,
                              FontFamily = fontSettings.TextFamily23
                          };
                Grid.SetRow(moT, valueRow);
                Grid.SetColumn(moT, 1);
                moT.HorizontalAlignment = HorizontalAlignment.Left;
                moT.VerticalAlignment = VerticalAlignment.Center;
                moT.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Rows 6 to 9 all index aizh with consecutive pairs of RasiIndexes: 10/11, 12/13, 14/15
                // and 16/17.
                moT.Text = aizh[RasiIndexes[10]] + " " + LabelSeparator + " " + aizh[RasiIndexes[11]];
                ChartGrid.Children.Add(moT);
                valueRow++;
                moT = new TextBlock
                          {
                              Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10),
                              FontSize = fontSettings.TextSize23,
                              FontFamily = fontSettings.TextFamily23
                          };
                Grid.SetRow(moT, valueRow);
                Grid.SetColumn(moT, 1);
                moT.HorizontalAlignment = HorizontalAlignment.Left;
                moT.VerticalAlignment = VerticalAlignment.Center;
                moT.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Row 7 uses pair 12/13 in the same form as row 6.
                moT.Text = aizh[RasiIndexes[12]] + " " + LabelSeparator + " " + aizh[RasiIndexes[13]];
                ChartGrid.Children.Add(moT);
                valueRow++;
                moT = new TextBlock
                          {
                              Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10),
                              FontSize = fontSettings.TextSize23,
                              FontFamily = fontSettings.TextFamily23
                          };
                Grid.SetRow(moT, valueRow);
                Grid.SetColumn(moT, 1);
                moT.HorizontalAlignment = HorizontalAlignment.Left;
                moT.VerticalAlignment = VerticalAlignment.Center;
                moT.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Row 8 uses pair 14/15.
                moT.Text = aizh[RasiIndexes[14]] + " " + LabelSeparator + " " + aizh[RasiIndexes[15]];
                ChartGrid.Children.Add(moT);
                valueRow++;
                moT = new TextBlock
                          {
                              Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10),
                              FontSize = fontSettings.TextSize23,
                              FontFamily = fontSettings.TextFamily23
                          };
                Grid.SetRow(moT, valueRow);
                Grid.SetColumn(moT, 1);
                moT.HorizontalAlignment = HorizontalAlignment.Left;
                moT.VerticalAlignment = VerticalAlignment.Center;
                moT.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Row 9 uses pair 16/17.
                moT.Text = aizh[RasiIndexes[16]] + " " + LabelSeparator + " " + aizh[RasiIndexes[17]];
                ChartGrid.Children.Add(moT);
                valueRow++;
                // Row 10, the final value row, uses RasiNames.
                moT = new TextBlock
                          {
                              Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10),
                              FontSize = fontSettings.TextSize23,
                              FontFamily = fontSettings.TextFamily23
                          };
                Grid.SetRow(moT, valueRow);
                Grid.SetColumn(moT, 1);
                moT.HorizontalAlignment = HorizontalAlignment.Left;
                moT.VerticalAlignment = VerticalAlignment.Center;
                moT.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Last value row. valueRow is 10 here and is not incremented, so valueRow + 1 = 11 below
                // equals the row count.
                moT.Text = RasiNames[RasiIndexes[18]];
                ChartGrid.Children.Add(moT);
                // bly = 1 is passed as the last argument to AddVerticalSeparators, and bly + 1 = 2
                // is passed as the third argument to AddHorizontalSeparatorsFrom.
                const byte bly = 1;
                // Separators are added last so they are drawn over the text cells. The span passed
                // is valueRow + 1 = 11, which covers every row.
                AddVerticalSeparators(ref ChartGrid, 0, valueRow + 1, bly);
                // Called with arguments 0, 2 and valueRow = 10. If rows are added or removed above,
                // these arguments no longer match the table.
                AddHorizontalSeparatorsFrom(ref ChartGrid, 0, bly + 1, valueRow);
            }
            catch (Exception ex)
            {
                // The exception text is followed directly by the "DispGhatak()" tag with no space,
                // for example "Index was outside the bounds of the array.DispGhatak()". The grid
                // keeps whatever was added before the failure.
                MessageBox.Show(ex.Message + "DispGhatak()");
            }
        }
    }
}

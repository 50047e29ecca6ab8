/*
 * Fills the control's ChartGrid with a two-column table: fixed labels from a resource template on
 * the left and, on the right, text looked up in name tables through the indexes held in
 * RasiIndexes. The one method in this part clears and rebuilds the grid on each call. It reads
 * shared fields (fontSettings, the margins, LabelSeparator, SignIndex and the name tables) and
 * writes TableLabels and TextFontSize. A counter gives each value its row, and two separator
 * helpers run once every row is placed. Any exception is caught and shown in a message box instead
 * of being passed to the caller.
 */
namespace Horoscope {
    using System;
    using System.Text;
    using System.Windows;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using Microsoft.Win32;
    using System.Windows.Threading;
    using System.Resources;
    using System.ComponentModel.Design;
    using DallaRa;

    public sealed partial class LeoPlanetDegree : UserControl {

        #region 画面データ展開
        /// <summary>
        /// Rebuilds the whole table from scratch on each call, so the previous rows, columns and
        /// children are dropped first. Every value is looked up by an index held in RasiIndexes, so RasiIndexes
        /// needs at least 21 entries and each index must lie inside its table; an out-of-range
        /// index throws and lands in the catch below.
        /// </summary>
        private void DispAvakhada2() {
            try {
                // Children have to be cleared along with the definitions, because old children
                // keep their Grid.Row and Grid.Column values and would otherwise sit on top of the
                // new rows.
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();
                Viewbox fibox = new Viewbox();
                fibox.Stretch = Stretch.Uniform;
                // Column 0 holds the labels and column 1 holds the values. Both columns keep the
                // default star width, so they split the width equally.
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                // intcount starts at -1 because it is raised before each value row is placed. The
                // first value therefore lands in row 0 and the last in row 11.
                int intcount = -1;
                // Fourteen rows, 0 to 13, are defined with the default star height, so they share
                // the height evenly. Labels and values fill only rows 0 to 11, so rows 12 and 13
                // get no text here but still take their share of the height.
                ChartGrid.RowDefinitions.Add(new RowDefinition());//0
                ChartGrid.RowDefinitions.Add(new RowDefinition());//1
                ChartGrid.RowDefinitions.Add(new RowDefinition());//2
                ChartGrid.RowDefinitions.Add(new RowDefinition());//3
                ChartGrid.RowDefinitions.Add(new RowDefinition());//4
                ChartGrid.RowDefinitions.Add(new RowDefinition());//5
                ChartGrid.RowDefinitions.Add(new RowDefinition());//6
                ChartGrid.RowDefinitions.Add(new RowDefinition());//7
                ChartGrid.RowDefinitions.Add(new RowDefinition());//8
                ChartGrid.RowDefinitions.Add(new RowDefinition());//9
                ChartGrid.RowDefinitions.Add(new RowDefinition());//10
                ChartGrid.RowDefinitions.Add(new RowDefinition());//11
                ChartGrid.RowDefinitions.Add(new RowDefinition());//12
                ChartGrid.RowDefinitions.Add(new RowDefinition());//13
                // TableLabels is replaced on every call by the expanded "lAvakhada" template. The
                // loop below reads entries 0 to 11, so the template must yield at least 12
                // entries, or the index throws into the catch.
                TableLabels = GlobalState.ExpandTemplateSegments(resources.GetString("lAvakhada"), ref resources);

                // Each label goes into column 0 with the size-21 font settings and ThemeColor05.
                // The values use the size-23 settings and ThemeColor10, which sets the two columns
                // apart.
                for (int i = 0; i < 12; i++) {
                    TextBlock tk = new TextBlock();
                    tk.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    tk.FontSize = fontSettings.TextSize21;
                    tk.FontFamily = fontSettings.TextFamily21;
                    Grid.SetRow(tk, i);
                    Grid.SetColumn(tk, 0);
                    tk.HorizontalAlignment = HorizontalAlignment.Left;
                    tk.VerticalAlignment = VerticalAlignment.Center;
                    tk.Margin=new Thickness(marginLeft, 0, marginRight, 0);
                    tk.Text = TableLabels[i];
                    ChartGrid.Children.Add(tk);
                }
                // TextFontSize is used only by the number run in row 2. For example, with
                // TextSize23 at 20, a SignIndex of 0 or 11 gives 20 and any other value gives 17.
                // The int cast truncates, so 20.5 becomes 20 or 17.
                if (SignIndex == 0 || SignIndex == 11) { this.TextFontSize = (int)fontSettings.TextSize23; } else { this.TextFontSize = (int)(fontSettings.TextSize23 - 3); }
                // Row 0 joins two entries from aizh and aize with LabelSeparator and one space on
                // each side. With a separator of "/", it reads like "X / Y".
                intcount++;
                TextBlock tText = new TextBlock();
                tText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tText.FontSize = fontSettings.TextSize23;
                tText.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(tText, intcount);
                Grid.SetColumn(tText, 1);
                tText.HorizontalAlignment = HorizontalAlignment.Left;
                tText.VerticalAlignment = VerticalAlignment.Center;
                tText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tText.Text = aizh[RasiIndexes[0]] + " " + LabelSeparator + " " + aize[RasiIndexes[1]];
                ChartGrid.Children.Add(tText);
                // Row 1 reads the same two tables as row 0, but with RasiIndexes[2] and [3].
                intcount++;
                tText = new TextBlock();
                tText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tText.FontSize = fontSettings.TextSize23;
                tText.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(tText, intcount);
                Grid.SetColumn(tText, 1);
                tText.HorizontalAlignment = HorizontalAlignment.Left;
                tText.VerticalAlignment = VerticalAlignment.Center;
                tText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tText.Text = aizh[RasiIndexes[2]] + " " + LabelSeparator + " " + aize[RasiIndexes[3]];
                ChartGrid.Children.Add(tText);
                intcount++;

                // This row is built from two runs so the number after the dash can use its own
                // font family and size (TextFontSize) while the name keeps the standard style. For that
                // reason the colour and font are set on each run instead of on the TextBlock.
                tText = new TextBlock();
                Grid.SetRow(tText, intcount);
                Grid.SetColumn(tText, 1);
                tText.HorizontalAlignment = HorizontalAlignment.Left;
                tText.VerticalAlignment = VerticalAlignment.Center;
                tText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // The first run shows the name from NakshatraNames3 at RasiIndexes[4] in the
                // standard size-23 style.
                Run inline = new Run();
                inline.FontFamily = fontSettings.TextFamily23;
                inline.Text = NakshatraNames3[RasiIndexes[4]];
                inline.FontSize = fontSettings.TextSize23;
                inline.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tText.Inlines.Add(inline);
                inline = new Run();
                inline.FontFamily = fontSettings.TextFamily25;
                // The raw number in RasiIndexes[5] is shown after the name as it is, without a table
                // lookup.
                inline.Text = " - " + RasiIndexes[5];
                inline.FontSize = this.TextFontSize;
                inline.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tText.Inlines.Add(inline);
                ChartGrid.Children.Add(tText);
                // Row 3 shows a single aize entry at RasiIndexes[6], with no separator.
                intcount++;
                tText = new TextBlock();
                tText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tText.FontSize = fontSettings.TextSize23;
                tText.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(tText, intcount);
                Grid.SetColumn(tText, 1);
                tText.HorizontalAlignment = HorizontalAlignment.Left;
                tText.VerticalAlignment = VerticalAlignment.Center;
                tText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tText.Text = aize[RasiIndexes[6]];
                ChartGrid.Children.Add(tText);
                // Rows 4 to 8 follow the paired pattern and take their indexes two at a time from
                // RasiIndexes[7] to [16]. Row 4 uses [7] and [8]; row 8 uses [15] and [16].
                intcount++;
                tText = new TextBlock();
                tText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tText.FontSize = fontSettings.TextSize23;
                tText.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(tText, intcount);
                Grid.SetColumn(tText, 1);
                tText.HorizontalAlignment = HorizontalAlignment.Left;
                tText.VerticalAlignment = VerticalAlignment.Center;
                tText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tText.Text = YogaNames[RasiIndexes[7]] + " " + LabelSeparator + " " + aizx[RasiIndexes[8]];
                ChartGrid.Children.Add(tText);
                // Row 5 pairs ajab with ajal, and each table has its own index, so each index must
                // be in range for its own table.
                intcount++;
                tText = new TextBlock();
                tText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tText.FontSize = fontSettings.TextSize23;
                tText.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(tText, intcount);
                Grid.SetColumn(tText, 1);
                tText.HorizontalAlignment = HorizontalAlignment.Left;
                tText.VerticalAlignment = VerticalAlignment.Center;
                tText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tText.Text = ajab[RasiIndexes[9]] + " " + LabelSeparator + " " + ajal[RasiIndexes[10]];
                ChartGrid.Children.Add(tText);
                intcount++;
                tText = new TextBlock();
                tText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tText.FontSize = fontSettings.TextSize23;
                tText.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(tText, intcount);
                Grid.SetColumn(tText, 1);
                tText.HorizontalAlignment = HorizontalAlignment.Left;
                tText.VerticalAlignment = VerticalAlignment.Center;
                tText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tText.Text = ajac[RasiIndexes[11]] + " " + LabelSeparator + " " + ajad[RasiIndexes[12]];
                ChartGrid.Children.Add(tText);
                // Row 7 pairs YogaLordNames at RasiIndexes[13] with StarNames at RasiIndexes[14].
                intcount++;
                tText = new TextBlock();
                tText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tText.FontSize = fontSettings.TextSize23;
                tText.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(tText, intcount);
                Grid.SetColumn(tText, 1);
                tText.HorizontalAlignment = HorizontalAlignment.Left;
                tText.VerticalAlignment = VerticalAlignment.Center;
                tText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tText.Text = YogaLordNames[RasiIndexes[13]] + " " + LabelSeparator + " " + StarNames[RasiIndexes[14]];
                ChartGrid.Children.Add(tText);
                // Row 8 is the last of the evenly paired rows. After it, intcount is 8.
                intcount++;
                tText = new TextBlock();
                tText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tText.FontSize = fontSettings.TextSize23;
                tText.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(tText, intcount);
                Grid.SetColumn(tText, 1);
                tText.HorizontalAlignment = HorizontalAlignment.Left;
                tText.VerticalAlignment = VerticalAlignment.Center;
                tText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tText.Text = ajap[RasiIndexes[15]] + " " + LabelSeparator + " " + MonthNames[RasiIndexes[16]];
                ChartGrid.Children.Add(tText);

                // The text for row 9 is built first; it is placed only after intcount is raised
                // again.
                string tst = "";
                // Sex 0 takes the wording from ajan, and any other value takes it from
                // femaleSuffixes. Both tables are read with the same index RasiIndexes[17], so they must
                // be the same length and in the same order as ajam. Unlike the other paired rows,
                // this one has no spaces around LabelSeparator.
                if (GlobalFunction.ActiveSet.Sex == 0) {
                    tst = ajam[RasiIndexes[17]] + LabelSeparator + ajan[RasiIndexes[17]];
                } else {
                    tst = ajam[RasiIndexes[17]] + LabelSeparator + femaleSuffixes[RasiIndexes[17]];
                }
                // intcount becomes 9 here, so the built text goes into row 9.
                intcount++;
                tText = new TextBlock();
                tText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tText.FontSize = fontSettings.TextSize23;
                tText.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(tText, intcount);
                Grid.SetColumn(tText, 1);
                tText.HorizontalAlignment = HorizontalAlignment.Left;
                tText.VerticalAlignment = VerticalAlignment.Center;
                tText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tText.Text = tst;
                ChartGrid.Children.Add(tText);
                // Row 10 reads ajar twice, with RasiIndexes[18] and [19], so both indexes must fit
                // that one table.
                intcount++;
                tText = new TextBlock();
                tText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tText.FontSize = fontSettings.TextSize23;
                tText.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(tText, intcount);
                Grid.SetColumn(tText, 1);
                tText.HorizontalAlignment = HorizontalAlignment.Left;
                tText.VerticalAlignment = VerticalAlignment.Center;
                tText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tText.Text = ajar[RasiIndexes[18]]+" "+LabelSeparator+" "+ajar[RasiIndexes[19]];
                ChartGrid.Children.Add(tText);
                // Row 11 is the last value row, and intcount ends at 11. RasiIndexes[20] is the
                // highest index read, which is why the table needs 21 entries.
                intcount++;
                tText = new TextBlock();
                tText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tText.FontSize = fontSettings.TextSize23;
                tText.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(tText, intcount);
                Grid.SetColumn(tText, 1);
                tText.HorizontalAlignment = HorizontalAlignment.Left;
                tText.VerticalAlignment = VerticalAlignment.Center;
                tText.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tText.Text = RasiNames[RasiIndexes[20]];
                ChartGrid.Children.Add(tText);
                // The helpers run after every row is placed, so intcount holds the final row
                // index. With intcount at 11 and intsttt at 1, the vertical call gets 0, 12 and 1,
                // and the horizontal call gets 0, 2 and 11.
                int intsttt = 1;
                AddVerticalSeparators(ref ChartGrid, 0, intcount + 1, intsttt);
                AddHorizontalSeparatorsFrom(ref ChartGrid, 0, intsttt + 1, intcount);
            } catch (Exception er) {
                // The method tag is appended so the box shows where the failure came from. Nothing
                // is rethrown, so the grid keeps any rows and children added before the exception.
                System.Windows.MessageBox.Show(er.Message + "DispAvakhada()");
            }
        }
        #endregion

    }
}

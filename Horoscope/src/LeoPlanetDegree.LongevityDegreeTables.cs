/*
 * Two views of the same longevity table are built here, and each one rebuilds ChartGrid from
 * nothing. ShowDegreePartsTable and ShowDegreeTextTable lay out identical grids of four columns
 * and nine rows: a caption row, seven data rows, and a closing row. They differ only in the
 * formatter that fills the value cells, which is AppendDegreeParts in one and AppendDegreeText in
 * the other. Both read state held by the class: resources, fontSettings, marginLeft, marginRight,
 * SignIndex, aizf, yrs, ColumnTwoValues, ColumnThreeValues, BaseDegree, LastDegreeB and
 * LastDegreeA. These must hold their values before either method is called. Because each method
 * clears the grid first, calling one replaces whatever the other drew.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope {
    public sealed partial class LeoPlanetDegree : UserControl {
        /// <summary>
        /// Builds the table with AppendDegreeParts formatting each value cell. Each cell is a fresh
        /// TextBlock placed with Grid.SetRow and Grid.SetColumn. The cell goes into
        /// ChartGrid.Children only after its text or content has been set.
        /// </summary>
        private void ShowDegreePartsTable() {
            // Children, RowDefinitions and ColumnDefinitions are kept separately by a WPF Grid, so
            // all three are cleared. Clearing only the children would let rows and columns pile up
            // on each call, and the row indices set below would then point into a grid with extra,
            // stale rows.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            // All four columns use the default ColumnDefinition width of one star, so they share
            // the grid width equally.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // One variable is reused, but a new TextBlock is created for every cell. A WPF element
            // can have only one parent, so adding the same instance to Children twice would throw.
            TextBlock nameTb;
            // t3 is the current row index. Starting at -1 makes the first increment land on row 0.
            // The caption row is row 0, the loop fills rows 1 through 7, and the closing row is
            // row 8. So t3 ends at 8 and RowDefinitions ends with nine entries.
            int t3 = -1;
            // LongevityLabels is re-read on every call. It needs at least seven entries because the header
            // reads index 6.
            LongevityLabels = GlobalState.ExpandTemplateSegments(resources.GetString("LongevityStrNm"), ref resources);
            // For example, with a TextSize22 of 16, an SignIndex of 0 or 11 gives 16 and any other SignIndex
            // gives 13. If the size is fractional, the int cast drops the fraction, so 15.5 gives
            // 15 or 12.
            if (SignIndex == 0 || SignIndex == 11) TextFontSize = (int)fontSettings.TextSize22;
            else TextFontSize = (int)(fontSettings.TextSize22 - 3);
            // A RowDefinition is always added just before t3 is incremented. This keeps
            // RowDefinitions.Count equal to t3 + 1, so every Grid.SetRow(nameTb, t3) refers to a
            // row that exists.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            t3++;
            nameTb = new TextBlock();
            // Caption cells use ThemeColor03 and the 22 font settings. Their size comes straight
            // from fontSettings.TextSize22, not from the TextFontSize value worked out just above.
            nameTb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            nameTb.FontSize = fontSettings.TextSize22;
            nameTb.FontFamily = fontSettings.TextFamily22;
            Grid.SetRow(nameTb, t3);
            Grid.SetColumn(nameTb, 0);
            nameTb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            nameTb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // Only the left and right margins are set; the top and bottom stay zero, so row height
            // comes from the text alone.
            nameTb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            nameTb.Text = LongevityLabels[0];
            ChartGrid.Children.Add(nameTb);
            nameTb = new TextBlock();
            nameTb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            nameTb.FontSize = fontSettings.TextSize22;
            nameTb.FontFamily = fontSettings.TextFamily22;
            Grid.SetRow(nameTb, t3);
            Grid.SetColumn(nameTb, 1);
            nameTb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            nameTb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            nameTb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            nameTb.Text = LongevityLabels[1];
            ChartGrid.Children.Add(nameTb);
            nameTb = new TextBlock();
            nameTb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            nameTb.FontSize = fontSettings.TextSize22;
            nameTb.FontFamily = fontSettings.TextFamily22;
            Grid.SetRow(nameTb, t3);
            Grid.SetColumn(nameTb, 2);
            nameTb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            nameTb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            nameTb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // The header columns are not in caption order: the third column shows LongevityLabels[6] and the
            // fourth shows LongevityLabels[5]. The same LongevityLabels[5] caption also labels the closing row.
            nameTb.Text = LongevityLabels[6];
            ChartGrid.Children.Add(nameTb);
            nameTb = new TextBlock();
            nameTb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            nameTb.FontSize = fontSettings.TextSize22;
            nameTb.FontFamily = fontSettings.TextFamily22;
            Grid.SetRow(nameTb, t3);
            Grid.SetColumn(nameTb, 3);
            nameTb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            nameTb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            nameTb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            nameTb.Text = LongevityLabels[5];
            ChartGrid.Children.Add(nameTb);
            // TextFontSize is recomputed from TextSize23 here and from TextSize22 again before the closing
            // row, so after the method it holds the TextSize22-based value.
            if (SignIndex == 0 || SignIndex == 11) TextFontSize = (int)fontSettings.TextSize23;
            else TextFontSize = (int)(fontSettings.TextSize23 - 3);
            // The row count is fixed at seven. aizf needs at least eight entries because index 0
            // is skipped through mi + 1, and yrs, ColumnTwoValues and ColumnThreeValues each need at least seven.
            for (int mi = 0; mi < 7; mi++) {
                // Each pass adds one data row and fills all four of its columns before moving on.
                // With mi running 0 to 6, the rows made are 1 through 7.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                t3++;
                nameTb = new TextBlock();
                // The first column of each data row uses ThemeColor05 with the 21 font settings,
                // the same look as the closing row's caption. The three value columns use
                // ThemeColor10 with the 23 settings.
                nameTb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                nameTb.FontSize = fontSettings.TextSize21;
                nameTb.FontFamily = fontSettings.TextFamily21;
                Grid.SetRow(nameTb, t3);
                Grid.SetColumn(nameTb, 0);
                nameTb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                nameTb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                nameTb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // The caption index is one ahead of the row counter: mi = 0 reads aizf[1] and mi =
                // 6 reads aizf[7], so aizf[0] is never shown here.
                nameTb.Text = aizf[mi + 1];
                ChartGrid.Children.Add(nameTb);
                nameTb = new TextBlock();
                nameTb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                nameTb.FontSize = fontSettings.TextSize23;
                nameTb.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(nameTb, t3);
                Grid.SetColumn(nameTb, 1);
                nameTb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                nameTb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                nameTb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // AppendDegreeParts receives the cell by ref and works on it in place. The cell is
                // added to the grid after that call, so whatever the call leaves in nameTb is what
                // gets added.
                AppendDegreeParts(yrs[mi], ref nameTb);
                ChartGrid.Children.Add(nameTb);
                nameTb = new TextBlock();
                nameTb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                nameTb.FontSize = fontSettings.TextSize23;
                nameTb.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(nameTb, t3);
                Grid.SetColumn(nameTb, 2);
                nameTb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                nameTb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                nameTb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Column 2 takes ColumnTwoValues[mi] and sits under the caption
                // LongevityLabels[6].
                AppendDegreeParts(ColumnTwoValues[mi], ref nameTb);
                ChartGrid.Children.Add(nameTb);
                nameTb = new TextBlock();
                nameTb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                nameTb.FontSize = fontSettings.TextSize23;
                nameTb.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(nameTb, t3);
                Grid.SetColumn(nameTb, 3);
                nameTb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                nameTb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                nameTb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Column 3 takes ColumnThreeValues[mi] and sits under the caption
                // LongevityLabels[5].
                AppendDegreeParts(ColumnThreeValues[mi], ref nameTb);
                ChartGrid.Children.Add(nameTb);
            }
            // The closing row is added after the loop, so here t3 goes from 7 to 8.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            t3++;
            if (SignIndex == 0 || SignIndex == 11) TextFontSize = (int)fontSettings.TextSize22;
            else TextFontSize = (int)(fontSettings.TextSize22 - 3);
            nameTb = new TextBlock();
            // This caption cell uses the data-row styling (ThemeColor05, 21 settings), not the
            // header styling, even though its text is a header caption.
            nameTb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            nameTb.FontSize = fontSettings.TextSize21;
            nameTb.FontFamily = fontSettings.TextFamily21;
            Grid.SetRow(nameTb, t3);
            Grid.SetColumn(nameTb, 0);
            nameTb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            nameTb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            nameTb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            nameTb.Text = LongevityLabels[5];
            ChartGrid.Children.Add(nameTb);
            nameTb = new TextBlock();
            nameTb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            nameTb.FontSize = fontSettings.TextSize23;
            nameTb.FontFamily = fontSettings.TextFamily23;
            Grid.SetRow(nameTb, t3);
            Grid.SetColumn(nameTb, 1);
            nameTb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            nameTb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            nameTb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // The closing row takes the single values BaseDegree, LastDegreeB and LastDegreeA, in that column order,
            // rather than indexed array entries.
            AppendDegreeParts(BaseDegree, ref nameTb);
            ChartGrid.Children.Add(nameTb);
            nameTb = new TextBlock();
            nameTb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            nameTb.FontSize = fontSettings.TextSize23;
            nameTb.FontFamily = fontSettings.TextFamily23;
            Grid.SetRow(nameTb, t3);
            Grid.SetColumn(nameTb, 2);
            nameTb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            nameTb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            nameTb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // In the closing row, LastDegreeB sits under the LongevityLabels[6] caption of column
            // 2, and LastDegreeA sits under the LongevityLabels[5] caption of column 3.
            AppendDegreeParts(LastDegreeB, ref nameTb);
            ChartGrid.Children.Add(nameTb);
            nameTb = new TextBlock();
            nameTb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            nameTb.FontSize = fontSettings.TextSize23;
            nameTb.FontFamily = fontSettings.TextFamily23;
            Grid.SetRow(nameTb, t3);
            Grid.SetColumn(nameTb, 3);
            nameTb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            nameTb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            nameTb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            AppendDegreeParts(LastDegreeA, ref nameTb);
            ChartGrid.Children.Add(nameTb);
            // iy is always 0 here, so each iy + 1 below passes 1.
            int iy = 0;
            // Called with 1, 1 and t3, where t3 is 8 at this point. The last argument follows the
            // real row count, so it stays correct if the loop count changes.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, iy + 1, t3);
            //橫線
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0, 2, 4 }, iy + 1, 3);
        }

        /// <summary>
        /// Builds the same grid as ShowDegreePartsTable: same columns, same rows, same colors and
        /// captions. The only difference is that AppendDegreeText formats each value cell. Any
        /// layout change made in one method needs the same change in the other to keep the two
        /// views matching.
        /// </summary>
        private void ShowDegreeTextTable() {
            // Clears children, rows and columns, for the same reason as in ShowDegreePartsTable.
            // This also removes anything that method drew before.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock nameTb;
            // t3 follows the same scheme as in ShowDegreePartsTable: caption row 0, data rows 1 to
            // 7, closing row 8.
            int t3 = -1;
            // LongevityLabels needs at least seven entries, since the header reads index 6.
            LongevityLabels = GlobalState.ExpandTemplateSegments(resources.GetString("LongevityStrNm"), ref resources);
            // For example, with TextSize22 at 20, a SignIndex of 0 or 11 gives 20 and any other
            // SignIndex gives 17. The caption cells still take fontSettings.TextSize22 directly.
            if (SignIndex == 0 || SignIndex == 11) TextFontSize = (int)fontSettings.TextSize22;
            else TextFontSize = (int)(fontSettings.TextSize22 - 3);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            t3++;
            nameTb = new TextBlock();
            // Header cells use ThemeColor03 with the 22 font settings. Their captions are read as
            // LongevityLabels[0], [1], [6] and [5], in that column order.
            nameTb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            nameTb.FontSize = fontSettings.TextSize22;
            nameTb.FontFamily = fontSettings.TextFamily22;
            Grid.SetRow(nameTb, t3);
            Grid.SetColumn(nameTb, 0);
            nameTb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            nameTb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            nameTb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            nameTb.Text = LongevityLabels[0];
            ChartGrid.Children.Add(nameTb);
            nameTb = new TextBlock();
            nameTb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            nameTb.FontSize = fontSettings.TextSize22;
            nameTb.FontFamily = fontSettings.TextFamily22;
            Grid.SetRow(nameTb, t3);
            Grid.SetColumn(nameTb, 1);
            nameTb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            nameTb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            nameTb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            nameTb.Text = LongevityLabels[1];
            ChartGrid.Children.Add(nameTb);
            nameTb = new TextBlock();
            nameTb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            nameTb.FontSize = fontSettings.TextSize22;
            nameTb.FontFamily = fontSettings.TextFamily22;
            Grid.SetRow(nameTb, t3);
            Grid.SetColumn(nameTb, 2);
            nameTb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            nameTb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            nameTb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            nameTb.Text = LongevityLabels[6];
            ChartGrid.Children.Add(nameTb);
            nameTb = new TextBlock();
            nameTb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            nameTb.FontSize = fontSettings.TextSize22;
            nameTb.FontFamily = fontSettings.TextFamily22;
            Grid.SetRow(nameTb, t3);
            Grid.SetColumn(nameTb, 3);
            nameTb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            nameTb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            nameTb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            nameTb.Text = LongevityLabels[5];
            ChartGrid.Children.Add(nameTb);
            // Switches TextFontSize to the TextSize23 basis for the data rows. It is set back to
            // the TextSize22 basis before the closing row.
            if (SignIndex == 0 || SignIndex == 11) TextFontSize = (int)fontSettings.TextSize23;
            else TextFontSize = (int)(fontSettings.TextSize23 - 3);
            // aizf needs at least eight entries because of the mi + 1 offset, and yrs, ColumnTwoValues and
            // ColumnThreeValues each need at least seven.
            for (int mi = 0; mi < 7; mi++) {
                // One RowDefinition per pass, added before t3 is incremented, so the seven data
                // rows occupy rows 1 through 7.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                t3++;
                nameTb = new TextBlock();
                // The first column uses ThemeColor05 with the 21 settings; the value columns below
                // use ThemeColor10 with the 23 settings.
                nameTb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                nameTb.FontSize = fontSettings.TextSize21;
                nameTb.FontFamily = fontSettings.TextFamily21;
                Grid.SetRow(nameTb, t3);
                Grid.SetColumn(nameTb, 0);
                nameTb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                nameTb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                nameTb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // mi = 0 reads aizf[1] and mi = 6 reads aizf[7].
                nameTb.Text = aizf[mi + 1];
                ChartGrid.Children.Add(nameTb);
                nameTb = new TextBlock();
                nameTb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                nameTb.FontSize = fontSettings.TextSize23;
                nameTb.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(nameTb, t3);
                Grid.SetColumn(nameTb, 1);
                nameTb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                nameTb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                nameTb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // AppendDegreeText gets the cell by ref, and the cell is added to Children only
                // after it returns.
                AppendDegreeText(yrs[mi], ref nameTb);
                ChartGrid.Children.Add(nameTb);
                nameTb = new TextBlock();
                nameTb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                nameTb.FontSize = fontSettings.TextSize23;
                nameTb.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(nameTb, t3);
                Grid.SetColumn(nameTb, 2);
                nameTb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                nameTb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                nameTb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Column 2 shows ColumnTwoValues[mi] under the LongevityLabels[6] caption.
                AppendDegreeText(ColumnTwoValues[mi], ref nameTb);
                ChartGrid.Children.Add(nameTb);
                nameTb = new TextBlock();
                nameTb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                nameTb.FontSize = fontSettings.TextSize23;
                nameTb.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(nameTb, t3);
                Grid.SetColumn(nameTb, 3);
                nameTb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                nameTb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                nameTb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Column 3 shows ColumnThreeValues[mi] under the LongevityLabels[5] caption.
                AppendDegreeText(ColumnThreeValues[mi], ref nameTb);
                ChartGrid.Children.Add(nameTb);
            }
            // The closing row becomes row 8.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            t3++;
            // The TextSize22 basis is restored here, so after the method TextFontSize holds the
            // TextSize22-based value.
            if (SignIndex == 0 || SignIndex == 11) TextFontSize = (int)fontSettings.TextSize22;
            else TextFontSize = (int)(fontSettings.TextSize22 - 3);
            nameTb = new TextBlock();
            nameTb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            nameTb.FontSize = fontSettings.TextSize21;
            nameTb.FontFamily = fontSettings.TextFamily21;
            Grid.SetRow(nameTb, t3);
            Grid.SetColumn(nameTb, 0);
            nameTb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            nameTb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            nameTb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // This is the same LongevityLabels[5] caption that heads the fourth column.
            nameTb.Text = LongevityLabels[5];
            ChartGrid.Children.Add(nameTb);
            nameTb = new TextBlock();
            nameTb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            nameTb.FontSize = fontSettings.TextSize23;
            nameTb.FontFamily = fontSettings.TextFamily23;
            Grid.SetRow(nameTb, t3);
            Grid.SetColumn(nameTb, 1);
            nameTb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            nameTb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            nameTb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // The closing row shows the three single values BaseDegree, LastDegreeB and
            // LastDegreeA, not entries from the arrays.
            AppendDegreeText(BaseDegree, ref nameTb);
            ChartGrid.Children.Add(nameTb);
            nameTb = new TextBlock();
            nameTb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            nameTb.FontSize = fontSettings.TextSize23;
            nameTb.FontFamily = fontSettings.TextFamily23;
            Grid.SetRow(nameTb, t3);
            Grid.SetColumn(nameTb, 2);
            nameTb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            nameTb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            nameTb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            AppendDegreeText(LastDegreeB, ref nameTb);
            ChartGrid.Children.Add(nameTb);
            nameTb = new TextBlock();
            nameTb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            nameTb.FontSize = fontSettings.TextSize23;
            nameTb.FontFamily = fontSettings.TextFamily23;
            Grid.SetRow(nameTb, t3);
            Grid.SetColumn(nameTb, 3);
            nameTb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            nameTb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            nameTb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            AppendDegreeText(LastDegreeA, ref nameTb);
            ChartGrid.Children.Add(nameTb);
            // iy is always 0, so each iy + 1 below is 1.
            int iy = 0;
            // Gets 1, 1 and the final t3 of 8, the index of the closing row.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, iy + 1, t3);
            //橫線
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0, 2, 4 }, iy + 1, 3);
        }
    }
}

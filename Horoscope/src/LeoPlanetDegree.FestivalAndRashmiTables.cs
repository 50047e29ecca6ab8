/*
 * Builds the tables drawn into ChartGrid. Three of them are two-column festival tables that pair
 * each festival name with a date string from resource lists. The fourth is a ten-column Rashmi
 * table whose values come from a fixed string table in code. Every builder first clears the grid's
 * children, rows and columns, then adds one RowDefinition at a time and places each TextBlock on
 * the newest row through a rowIndex counter that starts at -1. Separator lines are added last, and
 * several of their arguments come from the final rowIndex, so they must run after all rows exist.
 */
using System;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Fills ChartGrid with the JK festival table. Row 0 is a header, and each following row
        /// holds one festival name in column 0 and its date text in column 1. It writes the shared
        /// HeaderLabels and festNms fields, so whichever builder ran last determines their
        /// contents.
        /// </summary>
        void BuildJkFestivalTable()
        {
            // All three collections are cleared because rowIndex restarts at -1. Without this, new
            // RowDefinitions would be appended after old ones while cells were placed from row 0,
            // landing on top of the previous table.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = Stretch.Uniform;
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock cell;
            // rowIndex starts at -1 and is incremented right after each RowDefinition is added, so it
            // always holds the index of the newest row. After the loop it equals festNms.Length.
            int rowIndex = -1;
            // HeaderLabels must expand to at least two segments, because only index 1 is read
            // below.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("TablesRemark"), ref resources);
            // festNms drives the loop below, so the number of festival rows equals the number of
            // segments in this resource string.
            festNms = GlobalState.ExpandTemplateSegments(resources.GetString("TablesJKFestNm"), ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            // Header cells use size and family 22 with ThemeColor03. The body uses 21 for names
            // and 23 for dates, so the header stands apart from the rows.
            cell = new TextBlock();
            cell.FontSize = fontSettings.TextSize22;
            cell.FontFamily = fontSettings.TextFamily22;
            cell.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(cell, rowIndex); Grid.SetColumn(cell, 0);
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // Grid.SetRow above uses rowIndex, which is 0 here, so this header cell and the next
            // one share the first row.
            cell.Text = HeaderLabels[1];
            ChartGrid.Children.Add(cell);
            cell = new TextBlock();
            cell.FontSize = fontSettings.TextSize22;
            cell.FontFamily = fontSettings.TextFamily22;
            cell.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(cell, rowIndex); Grid.SetColumn(cell, 1);
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // Only the first segment of the expanded Date1 string is used, as the heading of the
            // date column.
            cell.Text = GlobalState.ExpandTemplateSegments(resources.GetString("Date1"), ref resources)[0];
            ChartGrid.Children.Add(cell);
            // tithins is read with the same index as festNms. It needs at least festNms.Length
            // entries or the loop throws IndexOutOfRangeException, and any extra entries are never
            // shown.
            var tithins = GlobalState.ExpandTemplateSegments(resources.GetString("TablesJkTithiNm"), ref resources);
            // For festival i the row index becomes i + 1, because row 0 is the header. For
            // example, the third festival (i = 2) lands on grid row 3.
            for (int i = 0; i < festNms.Length; i++)
            {
                // The RowDefinition is added before the increment, so rowIndex and the index of
                // the new row stay equal.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex++;
                cell = new TextBlock();
                cell.FontSize = fontSettings.TextSize21;
                cell.FontFamily = fontSettings.TextFamily21;
                cell.Foreground = new SolidColorBrush (GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(cell, rowIndex); Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Name and date in one row come from matching positions in the two resource lists,
                // so the lists must stay in the same order.
                cell.Text = festNms[i];
                ChartGrid.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = fontSettings.TextSize23;
                cell.FontFamily = fontSettings.TextFamily23;
                cell.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(cell, rowIndex); Grid.SetColumn(cell, 1);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Date cells use ThemeColor10 and the 23 font set, unlike the name column's
                // ThemeColor05 and 21 set.
                cell.Text = tithins[i];
                ChartGrid.Children.Add(cell);
            }
            // thdMnPln is 1, the index of the last column in this two-column grid, and thdMnPln +
            // 1 is the column count 2. This matches how lastColumn and lastColumn + 1 are passed
            // in BuildRashmiTable.
            byte thdMnPln = 1;
            // rowIndex + 1 is the row count here. With 5 festivals, rowIndex is 5 and six rows get vertical
            // lines.
            AddVerticalSeparators(ref ChartGrid, 0, rowIndex + 1, thdMnPln);
            // The row array holds only 0, so this horizontal line is drawn for the header row
            // alone.
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, thdMnPln + 1, 1);
            // This starts at row 1 so the header row keeps only the line drawn by the previous
            // call. It ends at rowIndex, the last festival row.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, thdMnPln+1, rowIndex);
        }
        /// <summary>
        /// Builds the Saur festival table with the same layout and separator calls as
        /// BuildJkFestivalTable. Only the resource keys for the names and dates differ.
        /// </summary>
        void BuildSaurFestivalTable()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = Stretch.Uniform;
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock cell;
            int rowIndex = -1;
            // Same HeaderLabels source as the other festival tables, so all three share one header
            // label at index 1.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("TablesRemark"), ref resources);
            // TablesSaurFestNm sets how many rows follow, so it must hold no more entries than
            // TablesSaurTiyhiNm.
            festNms = GlobalState.ExpandTemplateSegments(resources.GetString("TablesSaurFestNm"), ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            cell = new TextBlock();
            cell.FontSize = fontSettings.TextSize22;
            cell.FontFamily = fontSettings.TextFamily22;
            cell.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(cell, rowIndex); Grid.SetColumn(cell, 0);
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            cell.Text = HeaderLabels[1];
            ChartGrid.Children.Add(cell);
            cell = new TextBlock();
            cell.FontSize = fontSettings.TextSize22;
            cell.FontFamily = fontSettings.TextFamily22;
            cell.Foreground = new SolidColorBrush (GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(cell, rowIndex); Grid.SetColumn(cell, 1);
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            cell.Text = GlobalState.ExpandTemplateSegments(resources.GetString("Date1"), ref resources)[0];
            ChartGrid.Children.Add(cell);
            // The key is spelled TablesSaurTiyhiNm, and it must match the resource name exactly.
            // GetString returns null for an unknown key.
            var tithins = GlobalState.ExpandTemplateSegments(resources.GetString("TablesSaurTiyhiNm"), ref resources);
            // Rows are numbered 1 through festNms.Length, which gives the separator bounds below.
            for (int i = 0; i < festNms.Length; i++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex++;
                cell = new TextBlock();
                cell.FontSize = fontSettings.TextSize21;
                cell.FontFamily = fontSettings.TextFamily21;
                cell.Foreground = new SolidColorBrush (GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(cell, rowIndex); Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                cell.Text = festNms[i];
                ChartGrid.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = fontSettings.TextSize23;
                cell.FontFamily = fontSettings.TextFamily23;
                cell.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(cell, rowIndex); Grid.SetColumn(cell, 1);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                cell.Text = tithins[i];
                ChartGrid.Children.Add(cell);

            }
            // As in the JK table, 1 is the last column index and 2 is the column count passed to
            // the horizontal calls.
            byte thdMnPln = 1;
            // rowIndex + 1 is the total row count including the header, so the vertical lines run
            // over the full table height.
            AddVerticalSeparators(ref ChartGrid, 0, rowIndex + 1, thdMnPln);
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, thdMnPln + 1, 1);
            // The header keeps only the single line from the call above, and each festival row
            // from 1 to rowIndex gets its own horizontal line.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, thdMnPln+1, rowIndex);
        }
        /// <summary>
        /// Builds the miscellaneous festival table. Its layout is the same as the JK and Saur
        /// tables, and only its resource keys differ.
        /// </summary>
        void BuildMiscFestivalTable()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = Stretch.Uniform;
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock cell;
            int rowIndex = -1;
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("TablesRemark"), ref resources);
            // This replaces whatever festNms held from an earlier festival table, so code reading
            // festNms afterwards sees this list.
            festNms = GlobalState.ExpandTemplateSegments(resources.GetString("TablesMiscFestNm"), ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            cell = new TextBlock();
            cell.FontSize = fontSettings.TextSize22;
            cell.FontFamily = fontSettings.TextFamily22;
            cell.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(cell, rowIndex); Grid.SetColumn(cell, 0);
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            cell.Text = HeaderLabels[1];
            ChartGrid.Children.Add(cell);
            cell = new TextBlock();
            cell.FontSize = fontSettings.TextSize22;
            cell.FontFamily = fontSettings.TextFamily22;
            cell.Foreground = new SolidColorBrush (GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(cell, rowIndex); Grid.SetColumn(cell, 1);
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            cell.Text = GlobalState.ExpandTemplateSegments(resources.GetString("Date1"), ref resources)[0];
            ChartGrid.Children.Add(cell);
            // The date list is indexed by the festival position, so its entries must line up
            // one-to-one with TablesMiscFestNm.
            var tithins = GlobalState.ExpandTemplateSegments(resources.GetString("TablesMiscTithiNm"), ref resources);
            for (int i = 0; i < festNms.Length; i++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex++;
                cell = new TextBlock();
                cell.FontSize = fontSettings.TextSize21;
                cell.FontFamily = fontSettings.TextFamily21;
                cell.Foreground = new SolidColorBrush (GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(cell, rowIndex); Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                cell.Text = festNms[i];
                ChartGrid.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = fontSettings.TextSize23;
                cell.FontFamily = fontSettings.TextFamily23;
                cell.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(cell, rowIndex); Grid.SetColumn(cell, 1);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                cell.Text = tithins[i];
                ChartGrid.Children.Add(cell);

            }
            // The separator calls that follow match the other two festival tables, with last
            // column index 1 and column count 2.
            byte thdMnPln = 1;
            AddVerticalSeparators(ref ChartGrid, 0, rowIndex + 1, thdMnPln);
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0 }, thdMnPln + 1, 1);
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, thdMnPln+1, rowIndex);
        }
        /// <summary>
        /// Builds the Rashmi table: a heading row, eight planet rows and a total row. Each planet
        /// row has a name in column 0, up to eight values in columns 1–8 and a count in column 9.
        /// Most grid lines come from the separator helpers, while the lines under the heading and
        /// under the last planet row are one-pixel GridSplitter elements.
        /// </summary>
        void BuildRashmiTable()
        {
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = Stretch.Uniform;
            // Ten columns are created: column 0 holds the names and columns 1–9 hold the nine
            // comma-separated fields of each jmKhnts entry.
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
            TextBlock cell;
            int rowIndex = -1;
            // Each entry must have exactly nine comma-separated fields (eight commas), because the
            // inner loop reads indexes 0–8 after Split. Empty fields appear as blank cells, and
            // the last field is the count of non-empty fields before it. For example,
            // "3,6,10,11,,,,,4" has four values and ends in 4.
            string[] jmKhnts = { "1,2,4,7,8,9,10,11,8",
                "3,6,10,11,,,,,4",
                "1,2,4,7,8,9,10,11,8",
                "3,5,6,9,10,11,12,,7",
                "5,6,9,11,,,,,4",
                "6,7,12,,,,,,3",
                "1,2,4,7,8,9,10,11,8",
                "3,4,6,10,11,12,,,6" };
            // The expanded tRashmi string must have at least five segments. The same text labels
            // both the heading and the total row.
            string rshmTbl = GlobalState.ExpandTemplateSegments(resources.GetString("tRashmi"), ref resources)[4];///5th=Rashmi 
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            cell = new TextBlock();
            cell.FontSize = fontSettings.TextSize22;
            cell.FontFamily = fontSettings.TextFamily22;
            cell.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            // The heading goes only in column 9 and is right-aligned, so it sits above the count
            // column. Row 0 has no text in columns 0–8.
            Grid.SetRow(cell, rowIndex); Grid.SetColumn(cell, 9);
            cell.HorizontalAlignment = HorizontalAlignment.Right;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            cell.Text = rshmTbl;
            ChartGrid.Children.Add(cell);
            GridSplitter splitter;
            // A one-pixel-high splitter at the bottom of row 0, spanning all ten columns, serves
            // as the line under the heading.
            splitter = new GridSplitter();
            splitter.Height = 1;
            splitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor34);
            splitter.HorizontalAlignment = HorizontalAlignment.Stretch;
            splitter.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(splitter, rowIndex); Grid.SetColumn(splitter, 0);
            Grid.SetColumnSpan(splitter, 10);
            ChartGrid.Children.Add(splitter);
            // When SignIndex is 0 or 11, values use the full TextSize23. Otherwise they use 3
            // points less. gridValueFontSize is a shared field and is set again for the total row.
            if (SignIndex == 0 || SignIndex == 11) { gridValueFontSize = (int)fontSettings.TextSize23; }
            else { gridValueFontSize = (int)(fontSettings.TextSize23 - 3); }
            byte planetRow; byte valueColumn;
            // planetRow 0–7 fills grid rows 1–8. Each iteration first adds one RowDefinition and
            // then places ten cells in it.
            for (planetRow = 0; planetRow < 8; planetRow++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex++;
                cell = new TextBlock();
                cell.FontSize = fontSettings.TextSize21;
                cell.FontFamily = fontSettings.TextFamily21;
                cell.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(cell, rowIndex); Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // planetNames[1] through [7] come first and planetNames[0] comes last, so
                // planetNames needs at least eight entries. For example, planetRow 0 shows
                // planetNames[1] and planetRow 7 shows planetNames[0].
                if (planetRow < 7) { cell.Text = planetNames[planetRow+1]; } else { cell.Text = planetNames[0]; }
                ChartGrid.Children.Add(cell);
                // valueColumn 0–8 maps to grid columns 1–9, leaving column 0 for the planet name.
                for (valueColumn = 0; valueColumn < 9; valueColumn++)
                {
                    cell = new TextBlock();
                    cell.FontSize = gridValueFontSize;
                    cell.FontFamily = fontSettings.TextFamily25;
                    cell.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(cell, rowIndex); Grid.SetColumn(cell, valueColumn+1);
                    cell.HorizontalAlignment = HorizontalAlignment.Right;
                    cell.VerticalAlignment = VerticalAlignment.Center;
                    cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // The row string is split again for each cell. For the second entry, columns
                    // 1–4 show 3, 6, 10 and 11, columns 5–8 are empty and column 9 shows 4.
                    cell.Text = jmKhnts[planetRow].Split(',')[valueColumn];
                    ChartGrid.Children.Add(cell);
                }
            }
            // After the loop rowIndex is 8, so this line sits under the last planet row, above the
            // total row.
            splitter = new GridSplitter();
            splitter.Height = 1;
            splitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor34);
            splitter.HorizontalAlignment = HorizontalAlignment.Stretch;
            splitter.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(splitter, rowIndex); Grid.SetColumn(splitter, 0);
            Grid.SetColumnSpan(splitter, 10);
            ChartGrid.Children.Add(splitter);
            // This total row is added after the eight planet rows, so rowIndex becomes 9 here.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            // The total row reuses the heading text as its label in column 0.
            cell = new TextBlock();
            cell.FontSize = fontSettings.TextSize21;
            cell.FontFamily = fontSettings.TextFamily21;
            cell.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            Grid.SetRow(cell, rowIndex); Grid.SetColumn(cell, 0);
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            cell.Text = rshmTbl;
            ChartGrid.Children.Add(cell);
            // Same SignIndex rule as for the planet values, but based on TextSize21, so the total
            // is drawn in the row-label size.
            if (SignIndex == 0 || SignIndex == 11) { gridValueFontSize = (int)fontSettings.TextSize21; }
            else { gridValueFontSize = (int)(fontSettings.TextSize21 - 3); }
            cell = new TextBlock();
            cell.FontSize = gridValueFontSize;
            cell.FontFamily = fontSettings.TextFamily25;
            cell.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            // Column 9 is where valueColumn = 8 lands, so the total sits under the per-row count column.
            Grid.SetRow(cell, rowIndex); Grid.SetColumn(cell, 9);
            cell.HorizontalAlignment = HorizontalAlignment.Right;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            // 48 is the sum of the last fields of the eight entries: 8 + 4 + 8 + 7 + 4 + 3 + 8 +
            // 6. The number is not computed, so any change to jmKhnts needs this literal updated
            // by hand.
            cell.Text = "48";
            ChartGrid.Children.Add(cell);
            // The value 9 is both the last column index and the column used for the count.
            int lastColumn = 9;
            // The call starts at row 1 and gets rowIndex (the total row index) as its bound, so the
            // heading row has no vertical lines. lastColumn = 9 matches the last column index.
            AddVerticalSeparators(ref ChartGrid, 1, rowIndex, lastColumn);
            // This stops at rowIndex - 1, the last planet row, because the splitter already draws the
            // line below it.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn+1, rowIndex-1);
            // The heading row gets a vertical line only at the column listed in the array, 8,
            // because the general vertical pass above starts at row 1.
            AddVerticalSeparatorsAtColumns(ref ChartGrid, 0, new int[] { 8 }, 1);
            // The total row (rowIndex 9) gets lines only at columns 0 and 8, which sets off the
            // label and the total from the empty columns between them.
            AddVerticalSeparatorsAtColumns(ref ChartGrid, rowIndex, new int[] { 0, 8 }, 1);
        }
    }
}

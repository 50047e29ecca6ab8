/*
 * Builds the degree report inside ChartGrid and, in parallel, a tab-separated plain-text copy in
 * ExportText. BuildReport clears the grid and lays out four columns under two header rows. It then
 * walks the row indices up to RowCount, drawing a start half (date and degree) and an end half
 * (date and degree) for each dated entry, and inserts a year caption whenever the year changes.
 * Helper calls add horizontal and vertical separator lines per year block. BuildSimpleReport is a
 * two-column variant that lists each sign index beside the same detail text. Both methods discard
 * earlier grid content and export text, so each call rebuilds the whole view.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Data;
using DallaRa;
using System.Windows.Markup;
using System.Resources;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Fills ChartGrid and ExportText from the Dates, StartDegrees, EndDegrees, SignIndexes and
        /// EndSignIndexes collections, reading each by row index. Screen rows hold date and degree
        /// for the start and end halves. Export rows also carry the sign name for each half, so
        /// every export line has six tab-separated fields.
        /// </summary>
        private void BuildReport()
        {
            // Scratch string that is reused for each export fragment and for formatted degrees.
            string b = "";

            // Starting from an empty builder and an empty grid lets repeated calls replace the
            // report instead of appending to it.
            ExportText = new System.Text.StringBuilder();
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            // Four equal columns, filled left to right with start date, start degree, end date and
            // end degree.
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            // Starts at -1 so that each RowDefinition add followed by rowno++ leaves rowno equal
            // to the index of the row just added.
            int rowno = -1;

            // Two top-level captions, each later centred over a pair of columns.
            string[] nf = new string[2] { GlobalState.ExpandTemplateSegments(resources.GetString("PrnPanchRahuRpt"), ref resources)[0], GlobalState.ExpandTemplateSegments(resources.GetString("PrnPanchRahuRpt"), ref resources)[1] };
            HeaderLabels = nf;

            // Add Row & Header
            // ----------------
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rowno++;

            // A one-pixel splitter aligned to the top of the row and spanning all four columns
            // serves as the rule line above the row.
            GridSplitter gs = new GridSplitter();
            gs.Height = 1;
            gs.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            gs.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            gs.VerticalAlignment = System.Windows.VerticalAlignment.Top;

            System.Windows.Controls.Grid.SetRow(gs, rowno);
            System.Windows.Controls.Grid.SetColumn(gs, 0);
            System.Windows.Controls.Grid.SetColumnSpan(gs, 4);

            ChartGrid.Children.Add(gs);

            // x * 2 puts label 0 at column 0 and label 1 at column 2, and each spans two columns,
            // so the captions sit over the start pair and the end pair.
            for (byte x = 0; x < HeaderLabels.Length; x++)
            {
                System.Windows.Controls.TextBlock tb1 = new System.Windows.Controls.TextBlock();

                tb1.FontSize = fontSettings.TextSize22;
                tb1.FontFamily = fontSettings.TextFamily22;
                tb1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

                System.Windows.Controls.Grid.SetRow(tb1, rowno);
                System.Windows.Controls.Grid.SetColumn(tb1, x * 2);
                System.Windows.Controls.Grid.SetColumnSpan(tb1, 2);
                tb1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb1.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                tb1.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb1.Text = HeaderLabels[x];

                ChartGrid.Children.Add(tb1);
            }

            // The export gets the same two captions on one line, separated by three tabs so the
            // second caption lands over the end fields.
            b = b + HeaderLabels[0] + "\t\t\t" + HeaderLabels[1];
            ExportText.Append(b + "\r\n");

            // Second Header
            // -------------
            string[] rc = new string[2] { GlobalState.ExpandTemplateSegments(resources.GetString("TevaCommonStr"), ref resources)[12], GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources)[1] + " " + GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources)[2] };
            // Second header row: the same two labels repeat under both halves.
            HeaderLabels = rc;

            // Add Row & Header
            // ----------------
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rowno++;

            gs = new GridSplitter();
            gs.Height = 1;
            gs.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            gs.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            gs.VerticalAlignment = System.Windows.VerticalAlignment.Top;

            System.Windows.Controls.Grid.SetRow(gs, rowno);
            System.Windows.Controls.Grid.SetColumn(gs, 0);
            System.Windows.Controls.Grid.SetColumnSpan(gs, 4);

            ChartGrid.Children.Add(gs);

            b = "";
            // x % 2 gives columns 0 to 3 the labels rc[0], rc[1], rc[0], rc[1].
            foreach (var x in Enumerable.Range(0,4))
            {
                System.Windows.Controls.TextBlock tb1 = new System.Windows.Controls.TextBlock();

                tb1.FontSize = fontSettings.TextSize22;
                tb1.FontFamily = fontSettings.TextFamily22;
                tb1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

                System.Windows.Controls.Grid.SetRow(tb1, rowno);
                System.Windows.Controls.Grid.SetColumn(tb1, x);
                tb1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb1.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                tb1.Text = HeaderLabels[x % 2];

                ChartGrid.Children.Add(tb1);
            }

            // The export header uses three labels, not two, because export rows also carry a sign
            // name. Cycling c % 3 over six slots writes the three labels once for the start half
            // and once for the end half.
            string[] r = new string[3] { GlobalState.ExpandTemplateSegments(resources.GetString("TevaCommonStr"), ref resources)[12], GlobalState.ExpandTemplateSegments(resources.GetString("lGhatak"), ref resources)[2], GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources)[1] + " " + GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources)[2] };
            HeaderLabels = r;
            foreach (var c in Enumerable.Range(0,6))
            {
                b+=HeaderLabels[c% 3] + "\t";
            }
            ExportText.Append(b + "\r\n");

            // Row 2 is the first data row. It also receives the first year caption if one is
            // needed.
            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rowno++;

            gs = new GridSplitter();
            gs.Height = 1;
            gs.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            gs.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            gs.VerticalAlignment = System.Windows.VerticalAlignment.Top;

            System.Windows.Controls.Grid.SetRow(gs, rowno);
            System.Windows.Controls.Grid.SetColumn(gs, 0);
            System.Windows.Controls.Grid.SetColumnSpan(gs, 4);

            ChartGrid.Children.Add(gs);

            // Holds the date of the most recently written half. Each entry's year is compared
            // against it to decide when a year caption is inserted.
            DtType year = default(DtType);

            // Sign indexes 0 and 11 keep full-size data text. Every other sign uses text three
            // points smaller.
            if (SignIndex == 0 || SignIndex == 11)
            {
                dataFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                dataFontSize = (int)(fontSettings.TextSize23 - 3);
            }

            // Passed to every separator helper below. glngRahukalaEnd + 1 equals the four-column
            // count.
            int glngRahukalaEnd = 3;

            AddHorizontalSeparatorsFrom(ref ChartGrid, 2, glngRahukalaEnd+1, 3);

            // A ref local that aliases the ChartGrid field, so passing it by ref is the same as
            // passing ChartGrid. It is rebound at the end before the second column-separator call.
            ref System.Windows.Controls.Grid textBlock = ref ChartGrid;
            int startRow = 1;
            // fnt[0] keeps its default 0, so this array holds columns 0 and 2.
            int[] fnt = new int[2];
            fnt[1] = 2;
            AddVerticalSeparatorsAtColumns(ref textBlock, startRow, fnt, 1); 

            // First row of the current year block. Vertical separators are drawn from here to the
            // current row when the block closes.
            int MuhurthaStartRow = 2;

            System.Windows.Controls.TextBlock tb;
            System.Windows.Documents.Run r1;

            // Indices that have no entry in Dates are skipped entirely and produce no grid row and
            // no export text.
            for (int ri = 0; ri < RowCount; ri++)
            {
                if (Dates.Contains(ri))
                { // key exists

                    // Start half: fills columns 0 and 1 of the current row but does not advance
                    // the row. The matching end half, from this index or a later one, completes
                    // the row.
                    if (StartDegrees.Contains(ri))
                    {
                        // A change of year first closes the previous block, then writes a caption
                        // row.
                        if (year.Year != ((DtType)Dates[ri]).Year)
                        {
                            // Separators are only added when the block has at least one row beyond
                            // its start.
                            if (rowno > MuhurthaStartRow)
                            {
                                AddVerticalSeparators(ref ChartGrid, MuhurthaStartRow, rowno, glngRahukalaEnd);

                            }
                            // Plain caption for the export. It has no parentheses, unlike the
                            // on-screen version.
                            b = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0] + " " + ((DtType)Dates[ri]).Year + " " + GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[1];

                            // The on-screen caption spans all four columns and alternates fonts.
                            // The parentheses and year use family 25 at dataFontSize, and the
                            // resource words use family 23 at TextSize23.
                            tb = new System.Windows.Controls.TextBlock();
                            System.Windows.Controls.Grid.SetRow(tb, rowno);
                            System.Windows.Controls.Grid.SetColumn(tb, 0);
                            System.Windows.Controls.Grid.SetColumnSpan(tb, 4);
                            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            r1 = new System.Windows.Documents.Run();
                            r1.FontFamily = fontSettings.TextFamily25;
                            r1.Text = "(";
                            r1.FontSize = dataFontSize;
                            r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                            tb.Inlines.Add(r1);

                            r1 = new System.Windows.Documents.Run();
                            r1.FontFamily = fontSettings.TextFamily23;
                            r1.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0];
                            r1.FontSize = fontSettings.TextSize23;
                            r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                            tb.Inlines.Add(r1);

                            r1 = new System.Windows.Documents.Run();
                            r1.FontFamily = fontSettings.TextFamily25;
                            r1.Text = " " + ((DtType)Dates[ri]).Year + " ";
                            r1.FontSize = dataFontSize;
                            r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                            tb.Inlines.Add(r1);

                            r1 = new System.Windows.Documents.Run();
                            r1.FontFamily = fontSettings.TextFamily23;
                            r1.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[1];
                            r1.FontSize = fontSettings.TextSize23;
                            r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                            tb.Inlines.Add(r1);

                            r1 = new System.Windows.Documents.Run();
                            r1.FontFamily = fontSettings.TextFamily25;
                            r1.Text = ")";
                            r1.FontSize = dataFontSize;
                            r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                            tb.Inlines.Add(r1);

                            ChartGrid.Children.Add(tb);

                            // Blank lines before and after the caption set the year apart in the
                            // exported text.
                            ExportText.Append("\r\n" + b + "\r\n\r\n");

                            // Data continues on a fresh row, which becomes the first row of the
                            // new year block.
                            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                            rowno++;

                            AddHorizontalSeparatorsFrom(ref ChartGrid, rowno, glngRahukalaEnd+1, rowno + 1);

                            MuhurthaStartRow = rowno;
                        }
                        // Updated here, so the end-half check below sees the same year and does
                        // not repeat the caption for this index.
                        year = ((DtType)Dates[ri]);
                        

                        // Example: a date of 5 March gives "05 " followed by MonthNames2[2],
                        // because D2 pads the day and Month - 1 maps months 1 to 12 onto indexes 0
                        // to 11.
                        b = year.Day.ToString("D2")+" "+ MonthNames2[year.Month - 1];

                        tb = new System.Windows.Controls.TextBlock();

                        System.Windows.Controls.Grid.SetRow(tb, rowno);
                        System.Windows.Controls.Grid.SetColumn(tb, 0);

                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                        tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

                        // The day and the month name are separate runs so each can use its own
                        // font family and size.
                        r1 = new System.Windows.Documents.Run();
                        r1.FontFamily = fontSettings.TextFamily25;
                        r1.Text = year.Day.ToString("D2") + " ";
                        r1.FontSize = dataFontSize;
                        r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        tb.Inlines.Add(r1);

                        r1 = new System.Windows.Documents.Run();
                        r1.FontFamily = fontSettings.TextFamily23;
                        r1.Text = MonthNames2[year.Month - 1];
                        r1.FontSize = fontSettings.TextSize23;
                        r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        tb.Inlines.Add(r1);

                        ChartGrid.Children.Add(tb);

                        ExportText.Append(b + "\t");

                        // The sign name is written only to the export; the grid shows no sign
                        // column.
                        b = SignNames2[Convert.ToInt32((SignIndexes[ri]))];

                        ExportText.Append(b + "\t");

                        // The formatter returns the text through the out parameter, overwriting b.
                        degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(StartDegrees[ri]), out b);

                        tb = new System.Windows.Controls.TextBlock();
                        tb.FontSize = dataFontSize;
                        tb.FontFamily = fontSettings.TextFamily25;
                        tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                        System.Windows.Controls.Grid.SetRow(tb, rowno);
                        System.Windows.Controls.Grid.SetColumn(tb, 1);

                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                        tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

                        tb.Text = b;

                        ChartGrid.Children.Add(tb);

                        // The on-screen text keeps ':' separators. Only the export swaps them for
                        // TimeSeparator.
                        ExportText.Append(b.Replace(":",TimeSeparator) + "\t");
                    }
                    // Cleared so that text from the start half cannot carry into the end half.
                    b = "";
                    // End half. An entry whose end degree is exactly zero, or missing, is treated
                    // as having no end half, so no row is completed here.
                    if (EndDegrees.Contains(ri) && Math.Abs(Convert.ToDouble(EndDegrees[ri])) > 0.0)
                    {
                        // This is reachable only when this index had no start half, which happens
                        // when the end date falls in a different year from the start date written
                        // before it.
                        if (year.Year != ((DtType)Dates[ri]).Year)
                        {
                            if (rowno > MuhurthaStartRow)
                            {
                                AddVerticalSeparators(ref ChartGrid, MuhurthaStartRow, rowno, glngRahukalaEnd);

                            }

                            // Moves off the row that already holds the start half before writing
                            // the caption. The start half therefore stays alone in its row, and
                            // the end half goes below the caption.
                            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                            rowno++;

                            AddHorizontalSeparatorsFrom(ref ChartGrid, rowno, glngRahukalaEnd+1, rowno + 1);

                            b = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0] + " " + ((DtType)Dates[ri]).Year + " " + GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[1];

                            tb = new System.Windows.Controls.TextBlock();
                            System.Windows.Controls.Grid.SetRow(tb, rowno);
                            System.Windows.Controls.Grid.SetColumn(tb, 0);
                            System.Windows.Controls.Grid.SetColumnSpan(tb, 4);
                            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            r1 = new System.Windows.Documents.Run();
                            r1.FontFamily = fontSettings.TextFamily25;
                            r1.Text = "(";
                            r1.FontSize = dataFontSize;
                            r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                            tb.Inlines.Add(r1);

                            r1 = new System.Windows.Documents.Run();
                            r1.FontFamily = fontSettings.TextFamily23;
                            r1.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0];
                            r1.FontSize = fontSettings.TextSize23;
                            r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                            tb.Inlines.Add(r1);

                            r1 = new System.Windows.Documents.Run();
                            r1.FontFamily = fontSettings.TextFamily25;
                            r1.Text = " " + ((DtType)Dates[ri]).Year + " ";
                            r1.FontSize = dataFontSize;
                            r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                            tb.Inlines.Add(r1);

                            r1 = new System.Windows.Documents.Run();
                            r1.FontFamily = fontSettings.TextFamily23;
                            r1.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[1];
                            r1.FontSize = fontSettings.TextSize23;
                            r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                            tb.Inlines.Add(r1);

                            r1 = new System.Windows.Documents.Run();
                            r1.FontFamily = fontSettings.TextFamily25;
                            r1.Text = ")";
                            r1.FontSize = dataFontSize;
                            r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                            tb.Inlines.Add(r1);

                            ChartGrid.Children.Add(tb);

                            // The three trailing tabs skip the start date, sign and degree fields,
                            // so the end data lines up under the end header in the export.
                            ExportText.Append("\r\n" + b + "\r\n\r\n\t\t\t");

                            ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                            rowno++;

                            AddHorizontalSeparatorsFrom(ref ChartGrid, rowno, glngRahukalaEnd+1, rowno + 1);

                            MuhurthaStartRow = rowno;
                        }
                        year = ((DtType)Dates[ri]);
                        
                        b = year.Day.ToString("D2") + " " + MonthNames2[year.Month - 1];

                        tb = new System.Windows.Controls.TextBlock();

                        System.Windows.Controls.Grid.SetRow(tb, rowno);
                        // End date goes in column 2, beside the start degree in column 1.
                        System.Windows.Controls.Grid.SetColumn(tb, 2);

                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                        tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

                        r1 = new System.Windows.Documents.Run();
                        r1.FontFamily = fontSettings.TextFamily25;
                        r1.Text = year.Day.ToString("D2") + " ";
                        r1.FontSize = dataFontSize;
                        r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        tb.Inlines.Add(r1);

                        r1 = new System.Windows.Documents.Run();
                        r1.FontFamily = fontSettings.TextFamily23;
                        r1.Text = MonthNames2[year.Month - 1];
                        r1.FontSize = fontSettings.TextSize23;
                        r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        tb.Inlines.Add(r1);

                        ChartGrid.Children.Add(tb);

                        ExportText.Append(b+"\t");

                        // The end half has its own sign index collection, separate from
                        // SignIndexes.
                        b = SignNames2[Convert.ToInt32((EndSignIndexes[ri]))];

                        ExportText.Append(b + "\t");

                        degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(EndDegrees[ri]), out b);


                        tb = new System.Windows.Controls.TextBlock();
                        tb.FontSize = dataFontSize;
                        tb.FontFamily = fontSettings.TextFamily25;
                        tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                        System.Windows.Controls.Grid.SetRow(tb, rowno);
                        System.Windows.Controls.Grid.SetColumn(tb, 3);

                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                        tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

                        tb.Text = b;

                        ChartGrid.Children.Add(tb);

                        // This line terminator closes the export row that the start half began.
                        ExportText.Append(b.Replace(":", TimeSeparator) + "\t\r\n");

                        // A completed pair advances to a new row and draws the separator under it.
                        ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                        rowno++;


                        AddHorizontalSeparatorsFrom(ref ChartGrid, rowno, glngRahukalaEnd+1, rowno + 1);
                    }
                }
            }
            // Closes the last year block. The end bound is rowno + 1 so that the current row is
            // covered.
            AddVerticalSeparators(ref ChartGrid, MuhurthaStartRow, rowno + 1, glngRahukalaEnd);

            // Rebinding points the same alias at ChartGrid again for the full-height separator at
            // column 1.
            textBlock = ref ChartGrid;
            startRow = 0;
            fnt = new int[1];
            fnt[0] = 1;
            AddVerticalSeparatorsAtColumns(ref textBlock, startRow, fnt, rowno + 1); 
        }

        #region
        /// <summary>
        /// Alternate layout with two columns and one row per index from 0 to RowCount - 1. Unlike
        /// BuildReport, it does not consult Dates.
        /// </summary>
        private void BuildSimpleReport()
        {
            ExportText = new System.Text.StringBuilder();
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            int rowno = -1;

            // Each pass adds one row, so the grid ends with exactly RowCount rows.
            for (int i = 0; i < RowCount; i++)
            {
                ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                rowno++;

                // The export starts every entry with a line break, so the text begins with an
                // empty line.
                ExportText.Append("\r\n");

                var tb = new System.Windows.Controls.TextBlock();

                tb.FontSize = fontSettings.TextSize25;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                System.Windows.Controls.Grid.SetRow(tb, rowno);
                System.Windows.Controls.Grid.SetColumn(tb, 0);

                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                // Shows the raw sign index value, not a looked-up sign name.
                tb.Text = (SignIndexes[i]).ToString();

                ChartGrid.Children.Add(tb);

                ExportText.Append((SignIndexes[i]).ToString());

                tb = new System.Windows.Controls.TextBlock();

                tb.FontSize = fontSettings.TextSize25;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

                System.Windows.Controls.Grid.SetRow(tb, rowno);
                System.Windows.Controls.Grid.SetColumn(tb, 1);

                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                // Every row shows the same detailText. Only column 0 differs from row to row.
                tb.Text = detailText;

                ChartGrid.Children.Add(tb);

                // Two tabs separate the index from the detail text in the export.
                ExportText.Append("\t\t"+detailText);
            }
        }
        #endregion
    }
}

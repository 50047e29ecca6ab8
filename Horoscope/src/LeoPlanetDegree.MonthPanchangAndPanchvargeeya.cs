/*
 * Builds two views into the shared ChartGrid: a date-grouped list of timed entries, and a weighted
 * strength table. BuildPanchangView walks DateStrings, SignIndexes, EventDurations and EventNotes
 * in parallel. It groups consecutive entries with the same date string into one grid row and adds
 * a month heading whenever the month field changes. It mirrors the same text into ExportText.
 * BuildBalaTable lays out GridValues with row and column labels, then derives a total, an average
 * and a grade mark per column. Both methods clear the grid first and use one rule for rows: every
 * new RowDefinition is paired with a rowIndex increment, and that index is then used for
 * Grid.SetRow.
 */
using System;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        //Function to print the details of calculated values
        private void BuildPanchangView()
        {
            // Collects the entries of the date group currently being read. When the group is
            // flushed, its last two characters are cut off, which removes the trailing ", " that
            // the non-1 branch appends after each entry.
            string s = "";

            // A fresh builder for every call, so the export text always matches the grid that was
            // just rebuilt.
            ExportText = new StringBuilder();

            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Run run = new Run();
            // TxtC is created up front so it is never null when a flushed group uses it. It holds
            // the composite block built for the most recent entry whose duration exceeded 20.
            TextBlock TxtB, TxtC = new TextBlock();
            // Starts at -1 so the first rowIndex++ points at grid row 0.
            int rowIndex = -1;
            string PkdArrDate = string.Empty;
            int scDateStore = 0;
            // Records only whether the last entry processed was long. At flush time it decides
            // between showing TxtC and showing the plain text in s.
            bool ifLong = false;
            // Indexed by month number minus one, so a month field of "3" selects MonthName[2].
            string[] MonthName = GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources);

            // With SignIndex 1, the name arrays already held by the control are passed to
            // panchang. Otherwise every array, MonthName included, is reloaded from the resource
            // manager returned for index 0, so month headings match the other names.
            if (SignIndex == 1)
            {
                panchang.SetKaranNm = aizx;
                panchang.SetNakshatraNm = NakshatraNames2;
                panchang.SetRasiNm = RasiNames;
                panchang.SetRasiNm3 = aizh;
                panchang.SetYogaNm = YogaNames;
            }
            else
            {
                ResourceManager engRM = GlobalState.SetLanguageByIndex(0);
                string[] KaranaNames = GlobalState.ExpandTemplateSegments(engRM.GetString("AstroKaranNm"), ref engRM);
                string[] NaksNames = GlobalState.ExpandTemplateSegments(engRM.GetString("AstroNakshatraNm3"), ref engRM);
                string[] RashiNames2 = GlobalState.ExpandTemplateSegments(engRM.GetString("AstroRasiNm3"), ref engRM);
                string[] RashiNames = GlobalState.ExpandTemplateSegments(engRM.GetString("AstroRasiNm"), ref engRM);
                string[] YogaNm = GlobalState.ExpandTemplateSegments(engRM.GetString("AstroYogaNm"), ref engRM);
                MonthName = GlobalState.ExpandTemplateSegments(engRM.GetString("DBMonthNm"), ref engRM);
                panchang.SetKaranNm = KaranaNames;
                panchang.SetNakshatraNm = NaksNames;
                panchang.SetRasiNm = RashiNames;
                panchang.SetRasiNm3 = RashiNames2;
                panchang.SetYogaNm = YogaNm;
            }

            // With RowCount 0 this block and the loop are skipped, and s stays empty, so the final
            // flush is skipped too. The grid is left with two columns and no rows.
            if (RowCount > 0)
            {
                // PkdArrDate holds the date string of the group being collected. Its '/'-separated
                // fields are used as follows: [0] is the first-column text, [1] is the month
                // number, [2] is printed after the month name.
                PkdArrDate = DateStrings[0].ToString();
                string[] mdyPks = DateStrings[0].ToString().Split('/');
                // Tracks the month of the current group so that a change of month can trigger a
                // new heading.
                scDateStore = Convert.ToInt32(mdyPks[1]);

                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex++;
                TxtB = new TextBlock();
                if (SignIndex == 1)
                {
                    TxtB.FontFamily = fontSettings.TextFamily11;
                    TxtB.FontSize = fontSettings.TextSize11;
                }
                else
                {
                    TxtB.FontFamily = fontSettings.TextFamily25;
                    TxtB.FontSize = fontSettings.TextSize25;
                }
                TxtB.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(TxtB, rowIndex); Grid.SetColumn(TxtB, 0); TxtB.HorizontalAlignment = HorizontalAlignment.Left;
                TxtB.Margin = new Thickness(0, 0, 20, 0);
                // Only this first heading, and the later grid headings, switch between
                // DateSeparator and ", " by SignIndex.
                if (SignIndex == 1)
                    TxtB.Text = MonthName[scDateStore - 1] + DateSeparator + " " + Convert.ToInt32(mdyPks[2]);
                else
                    TxtB.Text = MonthName[scDateStore - 1] + ", " + Convert.ToInt32(mdyPks[2]);
                ChartGrid.Children.Add(TxtB);
                if (SignIndex == 1)
                {
                    ExportText.Append(MonthName[scDateStore - 1] + DateSeparator + " " + Convert.ToInt32(mdyPks[2]) + "\r\n");
                }
                else
                {
                    ExportText.Append(MonthName[scDateStore - 1] + ", " + Convert.ToInt32(mdyPks[2]) + "\r\n");

                }
                // Starts the first export line with the first group's field [0] and a tab. Each
                // group's entries follow it on the same line.
                ExportText.Append(Convert.ToInt32(mdyPks[0]) + "\t");
            }
            for (int jj = 0; jj < RowCount; jj++)
            {
                // On the first pass PkdArrDate equals DateStrings[0], so nothing is flushed until
                // the date string actually changes.
                if (PkdArrDate != DateStrings[jj].ToString())
                {
                    // Drops the two-character terminator after the last entry of the finished
                    // group, e.g. "A, B, " becomes "A, B".
                    s = s.Substring(0, s.Length - 2);
                    ChartGrid.RowDefinitions.Add(new RowDefinition());
                    rowIndex++;
                    ExportText.Append("\r\n");
                    // The export gets the new month's heading before the new group's field [0], so
                    // headings in the text sit above the group they belong to.
                    if (scDateStore != Convert.ToInt32(DateStrings[jj].ToString().Split('/')[1]))
                    {
                        ExportText.Append(MonthName[Convert.ToInt32(DateStrings[jj].ToString().Split('/')[1]) - 1] + DateSeparator + " " + Convert.ToInt32(DateStrings[jj].ToString().Split('/')[2]) + "\r\n");
                    }
                    TxtB = new TextBlock();
                    TxtB.FontSize = fontSettings.TextSize25;
                    TxtB.FontFamily = fontSettings.TextFamily25;
                    TxtB.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(TxtB, rowIndex); Grid.SetColumn(TxtB, 0); TxtB.HorizontalAlignment = HorizontalAlignment.Left;
                    TxtB.Margin = new Thickness(0, 0, 20, 0);
                    // Reads PkdArrDate before it is advanced on the line after adding, so the
                    // finished group's field [0] is shown, not the new one. Swapping these two
                    // steps would mislabel every row.
                    TxtB.Text = PkdArrDate.Split('/')[0];
                    ChartGrid.Children.Add(TxtB);
                    PkdArrDate = DateStrings[jj].ToString();
                    // Opens the new group's export line with its field [0] and a tab. The entries
                    // that follow are appended after it.
                    ExportText.Append(PkdArrDate.Split('/')[0] + "\t");
                    TxtB = new TextBlock();
                    TxtB.Width = 250;
                    TxtB.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    TxtB.TextWrapping = TextWrapping.Wrap;
                    Grid.SetRow(TxtB, rowIndex); Grid.SetColumn(TxtB, 1);
                    TxtB.HorizontalAlignment = HorizontalAlignment.Left;
                    TxtB.Margin = new Thickness(10, 0, 0, 0);

                    // Only the last entry of the finished group decides this. If it was long, the
                    // cell shows TxtC alone and the text collected in s is not displayed.
                    if (ifLong)
                    {
                        TxtB.Inlines.Add(TxtC);
                    }
                    else
                    {
                        if (SignIndex == 1)
                        {
                            TxtB.FontFamily = fontSettings.TextFamily11;
                            TxtB.FontSize = fontSettings.TextSize11;
                        }
                        else
                        {
                            TxtB.FontFamily = fontSettings.TextFamily25;
                            TxtB.FontSize = fontSettings.TextSize25;
                        }
                        TxtB.Text = s;
                    }
                    ChartGrid.Children.Add(TxtB);
                    // Adds the new month's heading after the finished group's row, so it appears
                    // above the group that starts here.
                    if (Convert.ToInt32(scDateStore) != Convert.ToInt32(DateStrings[jj].ToString().Split('/')[1]))
                    {
                        scDateStore = Convert.ToInt32(DateStrings[jj].ToString().Split('/')[1]);
                        ChartGrid.RowDefinitions.Add(new RowDefinition());
                        rowIndex++;
                        TxtB = new TextBlock();
                        if (SignIndex == 1)
                        {
                            TxtB.FontFamily = fontSettings.TextFamily11;
                            TxtB.FontSize = fontSettings.TextSize11;
                        }
                        else
                        {
                            TxtB.FontFamily = fontSettings.TextFamily25;
                            TxtB.FontSize = fontSettings.TextSize25;
                        }
                        TxtB.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        Grid.SetRow(TxtB, rowIndex); Grid.SetColumn(TxtB, 0);
                        TxtB.HorizontalAlignment = HorizontalAlignment.Left;
                        TxtB.Margin = new Thickness(0, 0, 20, 0);
                        if (SignIndex == 1)
                            TxtB.Text = MonthName[scDateStore - 1] + DateSeparator + " " + Convert.ToInt32(DateStrings[jj].ToString().Split('/')[2]);
                        else
                            TxtB.Text = MonthName[scDateStore - 1] + ", " + Convert.ToInt32(DateStrings[jj].ToString().Split('/')[2]);
                        ChartGrid.Children.Add(TxtB);
                        // After the heading row, rowIndex moves on again here, and the next flush
                        // increments it once more. The row just below each month heading is
                        // therefore left empty.
                        ChartGrid.RowDefinitions.Add(new RowDefinition());
                        rowIndex++;
                    }
                    scDateStore = Convert.ToInt32(DateStrings[jj].ToString().Split('/')[1]);
                    // Resets the collector. The current entry is added to s below, as the first
                    // entry of the new group.
                    s = "";
                }
                // The duration picks the layout. For example, 25 takes the long, multi-run form,
                // while 20 or less is appended as plain text.
                if (Convert.ToInt32(EventDurations[jj]) > 20)
                {
                    ifLong = true;
                    // Replaces s instead of appending to it, so entries collected earlier in the
                    // same group are dropped from s.
                    s = SignIndexes[jj].ToString().Replace(":", TimeSeparator) + DateSeparator;
                    TxtC = new TextBlock();
                    run = new Run();
                    // ':' becomes TimeSeparator and "*#*" becomes DateSeparator, followed by the
                    // first segment of two resource strings.
                    run.Text = SignIndexes[jj].ToString().Replace(":", TimeSeparator).Replace("*#*", DateSeparator) + DateSeparator + " " + GlobalState.ExpandTemplateSegments(resources.GetString("PrnMuslimSamvat"), ref resources)[0] + " " + GlobalState.ExpandTemplateSegments(resources.GetString("Year1"), ref resources)[0];
                    run.FontSize = fontSettings.TextSize11;
                    run.FontFamily = fontSettings.TextFamily11;

                    // TxtC alternates fonts: the entry and its note use family 11, while the
                    // surrounding brackets use family 25.
                    TxtC.Inlines.Add(run);
                    run = new Run();
                    run.Text = "(";
                    run.FontSize = fontSettings.TextSize25;
                    run.FontFamily = fontSettings.TextFamily25;
                    TxtC.Inlines.Add(run);
                    run = new Run();
                    run.Text = EventNotes[jj].ToString();
                    run.FontSize = fontSettings.TextSize11;
                    run.FontFamily = fontSettings.TextFamily11;
                    TxtC.Inlines.Add(run);
                    run = new Run();
                    run.Text = ")";
                    run.FontSize = fontSettings.TextSize25;
                    run.FontFamily = fontSettings.TextFamily25;
                    TxtC.Inlines.Add(run);
                    // Only the entry text is exported; the note in brackets appears in the grid
                    // only.
                    ExportText.Append(SignIndexes[jj].ToString().Replace(":", TimeSeparator).Replace("*#*", DateSeparator) + DateSeparator + " ");

                }
                else
                {
                    // In the SignIndex 1 branch each entry gets the same separator replacements as
                    // the long form. In the other branch each entry is raw and followed by ", ".
                    ifLong = false;
                    if (SignIndex == 1)
                    {
                        s = s + SignIndexes[jj].ToString().Replace(":", TimeSeparator).Replace("*#*", DateSeparator) + DateSeparator + " ";
                        ExportText.Append(SignIndexes[jj].ToString().Replace(":", TimeSeparator).Replace("*#*", DateSeparator) + DateSeparator + " ");
                    }
                    else
                    {
                        s = s + SignIndexes[jj].ToString() + ", ";
                        ExportText.Append(SignIndexes[jj].ToString() + ", ");
                    }
                }
            }

            // Flushes the last group, which the loop never reaches because no later date change
            // follows it. A collected text of two characters or fewer adds no row.
            if (s.Length > 2)
            {
                s = s.Substring(0, s.Length - 2);
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex++;
                ExportText.Append("\r\n");
                TxtB = new TextBlock();
                TxtB.FontSize = fontSettings.TextSize25;
                TxtB.FontFamily = fontSettings.TextFamily25;
                TxtB.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(TxtB, rowIndex); Grid.SetColumn(TxtB, 0);
                TxtB.HorizontalAlignment = HorizontalAlignment.Left;
                TxtB.Margin = new Thickness(0, 0, 20, 0);
                TxtB.Text = PkdArrDate.Split('/')[0];
                ChartGrid.Children.Add(TxtB);
                TxtB = new TextBlock();
                TxtB.Width = 250;
                TxtB.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                TxtB.TextWrapping = TextWrapping.Wrap;
                Grid.SetRow(TxtB, rowIndex); Grid.SetColumn(TxtB, 1);
                TxtB.HorizontalAlignment = HorizontalAlignment.Left;
                TxtB.Margin = new Thickness(10, 0, 0, 0);
                if (ifLong)
                {
                    TxtB.Inlines.Add(TxtC);
                }
                else
                {
                    if (SignIndex == 1)
                    {
                        TxtB.FontFamily = fontSettings.TextFamily11;
                        TxtB.FontSize = fontSettings.TextSize11;
                    }
                    else
                    {
                        TxtB.FontFamily = fontSettings.TextFamily25;
                        TxtB.FontSize = fontSettings.TextSize25;
                    }
                    TxtB.Text = s;
                }
                ChartGrid.Children.Add(TxtB);
            }
        }

        /// <summary>
        /// Lays out an eight-column table, with labels in column 0 and values in columns 1 to 7.
        /// </summary>
        private void BuildBalaTable()
        {
            string s;
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            for (int c = 0; c < 8; c++)
            {
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            }
            TextBlock TxtB;
            int rowIndex = -1;
            // TableLabels supplies the corner cell at index 0 and the row labels at indexes 1 to
            // 7. HeaderLabels supplies the five legend texts. Both arrays must be at least that
            // long.
            TableLabels = GlobalState.ExpandTemplateSegments(resources.GetString("lPanchvargeeyaBala"), ref resources);
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchvargeeyaBala"), ref resources);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            TxtB = new TextBlock();
            TxtB.FontSize = fontSettings.TextSize22;
            TxtB.FontFamily = fontSettings.TextFamily22;
            TxtB.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(TxtB, rowIndex); Grid.SetColumn(TxtB, 0);
            TxtB.HorizontalAlignment = HorizontalAlignment.Left;
            TxtB.VerticalAlignment = VerticalAlignment.Center;
            TxtB.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            TxtB.Text = TableLabels[0];
            ChartGrid.Children.Add(TxtB);

            byte col;
            byte row;
            for (col = 1; col <= 7; col++)
            {
                TxtB = new TextBlock();
                TxtB.FontSize = fontSettings.TextSize22;
                TxtB.FontFamily = fontSettings.TextFamily22;
                TxtB.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(TxtB, rowIndex); Grid.SetColumn(TxtB, col);
                TxtB.HorizontalAlignment = HorizontalAlignment.Left;
                TxtB.VerticalAlignment = VerticalAlignment.Center;
                TxtB.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Column headers come from aizg at indexes 1 to 7; index 0 is not used here.
                TxtB.Text = aizg[col];
                ChartGrid.Children.Add(TxtB);
            }

            string[] strengthMarks = new string[] { "-", ":", "+", "*", "**" };
            for (row = 1; row <= 7; row++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex++;
                TxtB = new TextBlock();
                TxtB.FontSize = fontSettings.TextSize21;
                TxtB.FontFamily = fontSettings.TextFamily21;
                TxtB.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(TxtB, rowIndex); Grid.SetColumn(TxtB, 0);
                TxtB.HorizontalAlignment = HorizontalAlignment.Left;
                TxtB.VerticalAlignment = VerticalAlignment.Center;
                TxtB.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                TxtB.Text = TableLabels[row];
                ChartGrid.Children.Add(TxtB);
            }

            // Rows 1 to 7 already exist from the label loop, so the count is reset in order to
            // fill values into those same rows: GridValues rows 0 to 5 go to grid rows 1 to 6.
            rowIndex = 0;
            // SignIndex 0 and 11 use the full value size; every other index uses it 3 points
            // smaller.
            if (SignIndex == 0 || SignIndex == 11)
                TextFontSize = (int)fontSettings.TextSize23;
            else
                TextFontSize = (int)(fontSettings.TextSize23 - 3);

            // Row 5 of GridValues is zeroed and then serves as the column total. Any value it held
            // before is overwritten.
            for (col = 0; col <= 7; col++)
            {
                GridValues[5][col] = 0f;
            }
            for (row = 0; row <= 5; row++)
            {
                rowIndex++;
                for (col = 1; col <= 7; col++)
                {
                    s = string.Format("{0:F2}", GridValues[row][col]);
                    TxtB = new TextBlock();
                    TxtB.FontSize = TextFontSize;
                    TxtB.FontFamily = fontSettings.TextFamily25;
                    TxtB.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(TxtB, rowIndex); Grid.SetColumn(TxtB, col);
                    TxtB.HorizontalAlignment = HorizontalAlignment.Left;
                    TxtB.VerticalAlignment = VerticalAlignment.Center;
                    TxtB.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    TxtB.Text = s;
                    ChartGrid.Children.Add(TxtB);
                    // Rows 0 to 4 are summed into row 5. Because the outer loop reaches row 5
                    // last, grid row 6 shows the finished total.
                    if (row < 5)
                        GridValues[5][col] += GridValues[row][col];
                }
            }

            // rowIndex becomes 7 here, so the averages share grid row 7 with the last row label.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            for (col = 1; col <= 7; col++)
            {
                // The five-row total is divided by 4. For example, a column totalling 50 shows
                // 12.50.
                s = string.Format("{0:F2}", GridValues[5][col] / 4f);
                TxtB = new TextBlock();
                TxtB.FontSize = TextFontSize;
                TxtB.FontFamily = fontSettings.TextFamily25;
                TxtB.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(TxtB, rowIndex); Grid.SetColumn(TxtB, col);
                TxtB.HorizontalAlignment = HorizontalAlignment.Left;
                TxtB.VerticalAlignment = VerticalAlignment.Center;
                TxtB.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                TxtB.Text = s;
                ChartGrid.Children.Add(TxtB);
            }

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            for (col = 1; col <= 7; col++)
            {
                float average = GridValues[5][col] / 4f;
                // Bands are [0,5) "-", [5,10) ":", [10,15) "+" and [15,20) "*". Anything else,
                // including 20 and above or a negative average, gets "**". The average 12.50 from
                // above gives "+".
                if (average >= 0f && average < 5f)
                    s = strengthMarks[0];
                else if (average >= 5f && average < 10f)
                    s = strengthMarks[1];
                else if (average >= 10f && average < 15f)
                    s = strengthMarks[2];
                else if (average >= 15f && average < 20f)
                    s = strengthMarks[3];
                else
                    s = strengthMarks[4];
                TxtB = new TextBlock();
                TxtB.FontSize = TextFontSize;
                TxtB.FontFamily = fontSettings.TextFamily25;
                TxtB.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(TxtB, rowIndex); Grid.SetColumn(TxtB, col);
                TxtB.HorizontalAlignment = HorizontalAlignment.Left;
                TxtB.VerticalAlignment = VerticalAlignment.Center;
                TxtB.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                TxtB.Text = s;
                ChartGrid.Children.Add(TxtB);
            }

            // Starts the legend, which sits two rows below the averages, after the grade-mark row.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            col = 1;
            if (SignIndex == 0 || SignIndex == 11)
                TextFontSize = (int)fontSettings.TextSize21;
            else
                TextFontSize = (int)(fontSettings.TextSize21 - 3);

            // Places the five marks with their texts. Marks 0 to 2 go on the first line at columns
            // 1, 3 and 5, each spanning 2 columns. Mark 3 starts a second line at column 1, and
            // mark 4 follows at column 3 spanning 3 columns.
            for (row = 0; row < 5; row++)
            {
                if (row == 3)
                {
                    ChartGrid.RowDefinitions.Add(new RowDefinition());
                    rowIndex++;
                    col = 1;
                }
                s = strengthMarks[row];
                TxtB = new TextBlock();
                Grid.SetRow(TxtB, rowIndex); Grid.SetColumn(TxtB, col);
                if (row == 4)
                {
                    Grid.SetColumnSpan(TxtB, 3);
                    col += 3;
                }
                else
                {
                    Grid.SetColumnSpan(TxtB, 2);
                    col += 2;
                }
                TxtB.HorizontalAlignment = HorizontalAlignment.Left;
                TxtB.VerticalAlignment = VerticalAlignment.Center;
                TxtB.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                Run run = new Run();
                run.FontFamily = fontSettings.TextFamily25;
                run.Text = s + " ";
                run.FontSize = TextFontSize;
                run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                TxtB.Inlines.Add(run);
                run = new Run();
                run.FontFamily = fontSettings.TextFamily21;
                run.Text = HeaderLabels[row];
                run.FontSize = fontSettings.TextSize21;
                run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                TxtB.Inlines.Add(run);
                ChartGrid.Children.Add(TxtB);
            }

            // At this point rowIndex is 10, the second legend line. The separator calls therefore
            // receive row 9 as the vertical end and rows 0, 7, 8 and 9 for the horizontal lines.
            int lastColumn = 7;
            AddVerticalSeparators(ref ChartGrid, 0, rowIndex - 1, lastColumn);
            AddHorizontalSeparators(ref ChartGrid, new int[] { 0, rowIndex - 3, rowIndex - 2, rowIndex - 1 }, lastColumn + 1, 4);
            // Gets start 1, width 8 and row 7, which is the averages row.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 1, lastColumn + 1, rowIndex - 3);
        }
    }
}

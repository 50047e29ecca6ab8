/*
 * Fills ChartGrid with a four-column table of paired start and end entries, each made of a date
 * and a degree value, and builds a tab-separated copy of the same table in ExportText.
 * BuildLayout9 walks indexes 0 to RowCount - 1 and reads Dates, ajky, SignIndexes, EndDegrees and
 * EndSignIndexes at each index. Starts go in columns 0 and 1 of the current row and ends in
 * columns 2 and 3. A year caption row is inserted whenever an entry's year differs from the last
 * date checked. The separator helpers draw the lines around each year block.
 */
using DallaRa;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Resources;

namespace Horoscope
    {
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Rebuilds the grid from scratch. p is the index of the row being filled, y is the first
        /// row of the current year block, x is the date last used for the year check, and w
        /// suppresses the next start entry when it merges with the previous end.
        /// </summary>
        private void BuildLayout9()
        {
            string b = "";
            // Recreated so text from an earlier build is dropped; every row below appends to it in
            // the same order it is added to the grid.
            ExportText = new StringBuilder();
            // Children, rows and columns are all cleared so the fixed column numbers 0 to 3 used
            // below point at the four fresh columns.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock e;
            int p = -1;
            // First header row: two captions from segments 0 and 1 of one expanded resource
            // string, one over the start half and one over the end half.
            HeaderLabels = new string[] { GlobalState.ExpandTemplateSegments(resources.GetString("PrnPanchRahuRpt"), ref resources)[0], GlobalState.ExpandTemplateSegments(resources.GetString("PrnPanchRahuRpt"), ref resources)[1] };
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            p++;
            // A one-pixel splitter aligned to the top of the row serves as a rule across all four
            // columns; the same block repeats for each header row.
            GridSplitter s = new GridSplitter();
            s.Height = 1;
            s.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            s.HorizontalAlignment = HorizontalAlignment.Stretch;
            s.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(s, p);
            Grid.SetColumn(s, 0);
            Grid.SetColumnSpan(s, 4);
            ChartGrid.Children.Add(s);

            b = "";
            byte t = 0;
            for (t = 0; t < HeaderLabels.Length; t++)
                {
                e = new TextBlock();
                e.FontSize = fontSettings.TextSize22;
                e.FontFamily = fontSettings.TextFamily22;
                e.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(e, p);
                // t * 2 puts caption 0 at column 0 and caption 1 at column 2, each spanning two
                // columns.
                Grid.SetColumn(e, t * 2);
                Grid.SetColumnSpan(e, 2);
                e.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                e.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                e.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                e.Text = HeaderLabels[t];
                ChartGrid.Children.Add(e);
                }
            // b is empty here; three tabs separate the captions because each exported half has
            // three fields.
            b = b + HeaderLabels[0] + "\t\t\t" + HeaderLabels[1];
            ExportText.Append(b + "\r\n");
            // Second header row: a two-caption pair shown under both halves of the grid.
            HeaderLabels = new string[] { GlobalState.ExpandTemplateSegments(resources.GetString("TevaCommonStr"), ref resources)[12], GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources)[1] + " "
                + GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources)[2] };
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            p++;
            s = new GridSplitter();
            s.Height = 1;
            s.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            s.HorizontalAlignment = HorizontalAlignment.Stretch;
            s.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(s, p);
            Grid.SetColumn(s, 0);
            Grid.SetColumnSpan(s, 4);
            ChartGrid.Children.Add(s);

            b = "";
            for (t = 0; t < 4; t++)
                {
                e = new TextBlock();
                e.FontSize = fontSettings.TextSize22;
                e.FontFamily = fontSettings.TextFamily22;
                e.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(e, p);
                Grid.SetColumn(e, t);
                e.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                e.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                e.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // t % 2 yields 0, 1, 0, 1, so the same pair sits over columns 0–1 and again over
                // 2–3.
                e.Text = HeaderLabels[t % 2];
                ChartGrid.Children.Add(e);
                }
            // The export header uses three captions per half, because each exported entry also
            // carries a sign name that the grid does not show.
            HeaderLabels = new string[] { GlobalState.ExpandTemplateSegments(resources.GetString("TevaCommonStr"), ref resources)[12], GlobalState.ExpandTemplateSegments(resources.GetString("lGhatak"), ref resources)[2], GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources)[1] + " "
                + GlobalState.ExpandTemplateSegments(resources.GetString("GhatiStrings"), ref resources)[2] };
            // b is still empty from above, and t % 3 yields 0, 1, 2, 0, 1, 2, giving six
            // tab-terminated captions on one line.
            for (t = 0; t < 6; t++)
                b = b + HeaderLabels[t % 3] + "\t";
            ExportText.Append(b + "\r\n");
            // Row 2 is the first data row; p becomes 2 here.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            p++;
            s = new GridSplitter();
            s.Height = 1;
            s.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            s.HorizontalAlignment = HorizontalAlignment.Stretch;
            s.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(s, p);
            Grid.SetColumn(s, 0);
            Grid.SetColumnSpan(s, 4);
            ChartGrid.Children.Add(s);

            Boolean w = false;
            DtType x = new DtType();
            int u, y = 0;
            // Indexes 0 and 11 keep the full TextSize23 for numeric runs; every other SignIndex
            // uses 3 points less.
            if (SignIndex == 0 || SignIndex == 11)
                TextFontSize = (int)fontSettings.TextSize23;
            else
                TextFontSize = (int)(fontSettings.TextSize23 - 3);
            u = 3;
            AddHorizontalSeparatorsFrom(ref ChartGrid, 2, u + 1, 3);
            AddVerticalSeparatorsAtColumns(ref ChartGrid, 1, new int[] { 0, 2 }, 1);
            // y starts at row 2 so the first year block's vertical separators begin at the first
            // data row.
            y = 2;
            for (int i = 0; i < RowCount; i++)
                {
                // Indexes absent from Dates produce no row and no export text.
                if (!Dates.Contains(i))
                    continue;
                // A start entry is written only when ajky holds a value for i and the previous end
                // was not merged into it.
                if (ajky.Contains(i) && !w)
                    {
                    // x begins as a new DtType, so the first shown entry gets a caption unless its
                    // year equals that object's initial Year.
                    if (x.Year != ((DtType)Dates[i]).Year)
                        {
                        // Closes the previous year block's vertical lines, but only if that block
                        // has at least one row.
                        if (p > y)
                            AddVerticalSeparators(ref ChartGrid, y, p, u);

                        // b holds the plain caption for the export; the grid version below is
                        // assembled from separate runs.
                        b = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0] + " " + ((DtType)Dates[i]).Year + " "
                            + GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[1];
                        e = new TextBlock();
                        Grid.SetRow(e, p);
                        Grid.SetColumn(e, 0);
                        Grid.SetColumnSpan(e, 4);
                        e.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        e.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                        e.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                        // Brackets and the year number use TextFamily25 at TextFontSize; the
                        // resource words use TextFamily23 at TextSize23.
                        Run f = new Run();
                        f.FontFamily = fontSettings.TextFamily25;
                        f.Text = "(";
                        f.FontSize = TextFontSize;
                        f.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        e.Inlines.Add(f);

                        f = new Run();
                        f.FontFamily = fontSettings.TextFamily23;
                        f.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0];
                        f.FontSize = fontSettings.TextSize23;
                        f.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        e.Inlines.Add(f);

                        f = new Run();
                        f.FontFamily = fontSettings.TextFamily25;
                        f.Text = " " + ((DtType)Dates[i]).Year + " ";
                        f.FontSize = TextFontSize;
                        f.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        e.Inlines.Add(f);

                        f = new Run();
                        f.FontFamily = fontSettings.TextFamily23;
                        f.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[1];
                        f.FontSize = fontSettings.TextSize23;
                        f.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        e.Inlines.Add(f);

                        f = new Run();
                        f.FontFamily = fontSettings.TextFamily25;
                        f.Text = ")";
                        f.FontSize = TextFontSize;
                        f.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        e.Inlines.Add(f);

                        ChartGrid.Children.Add(e);
                        // The caption is framed by blank lines in the export so each year's
                        // entries form their own paragraph.
                        ExportText.Append("\r\n" + b + "\r\n\r\n");

                        // The caption occupies row p, so the entry moves to a new row, which y
                        // marks as the start of the new block.
                        ChartGrid.RowDefinitions.Add(new RowDefinition());
                        p++;
                        AddHorizontalSeparatorsFrom(ref ChartGrid, p, u + 1, p + 1);

                        y = p;
                        }
                    // x now holds this start's date, so later year checks, including the end check
                    // below, compare against it.
                    x = (DtType)Dates[i];
                    // Day is zero-padded and the month indexes MonthNames2 from 0. For example,
                    // day 5 of month 3 gives "05 " + MonthNames2[2].
                    b = string.Format("{0:D2}", x.Day) + " " + MonthNames2[x.Month - 1];
                    e = new TextBlock();
                    Grid.SetRow(e, p);
                    Grid.SetColumn(e, 0);
                    e.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    e.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    e.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    Run c = new Run();
                    c.FontFamily = fontSettings.TextFamily25;
                    c.Text = string.Format("{0:D2}", x.Day) + " ";
                    c.FontSize = TextFontSize;
                    c.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    e.Inlines.Add(c);
                    c = new Run();
                    c.FontFamily = fontSettings.TextFamily23;
                    c.Text = MonthNames2[x.Month - 1];
                    c.FontSize = fontSettings.TextSize23;
                    c.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    e.Inlines.Add(c);
                    ChartGrid.Children.Add(e);
                    ExportText.Append(b + "\t");
                    // The sign name goes only to the export; the grid row shows just the date and
                    // the degree.
                    b = SignNames2[Convert.ToInt32(SignIndexes[i])];
                    ExportText.Append(b + "\t");
                    // The formatted degree comes back through b and is shown unchanged in column
                    // 1.
                    degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(ajky[i]), out b);
                    e = new TextBlock();
                    e.FontSize = TextFontSize;
                    e.FontFamily = fontSettings.TextFamily25;
                    e.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(e, p);
                    Grid.SetColumn(e, 1);
                    e.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    e.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    e.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

                    e.Text = b;
                    ChartGrid.Children.Add(e);
                    // Only the exported copy has ':' replaced by TimeSeparator.
                    ExportText.Append(b.Replace(":", TimeSeparator) + "\t");
                    }
                // w is reset on every pass that reaches this line, so a merge skips at most the
                // one start that follows it.
                w = false;
                b = "";
                // An end entry needs a nonzero EndDegrees value at i; a stored zero counts as no
                // end.
                if (EndDegrees.Contains(i) && Math.Abs(Convert.ToDouble(EndDegrees[i])) > 0)
                    {
                    // If a start was written on this pass, x already equals Dates[i] and this test
                    // fails. A caption here therefore appears only when the start was absent or
                    // merged away.
                    if (x.Year != ((DtType)Dates[i]).Year)
                        {
                        if (p > y)
                            AddVerticalSeparators(ref ChartGrid, y, p, u);
                        // Row p may already hold a start left open by a merge, so the caption goes
                        // on a new row below it and the end value on the row after.
                        ChartGrid.RowDefinitions.Add(new RowDefinition());
                        p++;
                        AddHorizontalSeparatorsFrom(ref ChartGrid, p, u + 1, p + 1);

                        b = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0] + " " + ((DtType)Dates[i]).Year + " "
                            + GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[1];
                        e = new TextBlock();
                        Grid.SetRow(e, p);
                        Grid.SetColumn(e, 0);
                        Grid.SetColumnSpan(e, 4);
                        e.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        e.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                        e.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                        Run f = new Run();
                        f.FontFamily = fontSettings.TextFamily25;
                        f.Text = "(";
                        f.FontSize = TextFontSize;
                        f.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        e.Inlines.Add(f);

                        f = new Run();
                        f.FontFamily = fontSettings.TextFamily23;
                        f.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[0];
                        f.FontSize = fontSettings.TextSize23;
                        f.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        e.Inlines.Add(f);

                        f = new Run();
                        f.FontFamily = fontSettings.TextFamily25;
                        f.Text = " " + ((DtType)Dates[i]).Year + " ";
                        f.FontSize = TextFontSize;
                        f.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        e.Inlines.Add(f);

                        f = new Run();
                        f.FontFamily = fontSettings.TextFamily23;
                        f.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PanchYearStr"), ref resources)[1];
                        f.FontSize = fontSettings.TextSize23;
                        f.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        e.Inlines.Add(f);

                        f = new Run();
                        f.FontFamily = fontSettings.TextFamily25;
                        f.Text = ")";
                        f.FontSize = TextFontSize;
                        f.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                        e.Inlines.Add(f);

                        ChartGrid.Children.Add(e);
                        // The trailing three tabs stand in for the empty start fields, so the end
                        // fields keep their export columns.
                        ExportText.Append("\r\n" + b + "\r\n\r\n\t\t\t");


                        ChartGrid.RowDefinitions.Add(new RowDefinition());
                        p++;
                        AddHorizontalSeparatorsFrom(ref ChartGrid, p, u + 1, p + 1);

                        y = p;
                        }
                    string d;
                    // Merge check: this end's date and degree are compared, as formatted text,
                    // with the next index's start. For example, if both read "12 " + the same
                    // month name + the same degree string, they describe one moment. The end is
                    // then not drawn, w is set so the next start is skipped, and the next end
                    // fills columns 2–3 of this same row.
                    if (ajky.Contains(i + 1))
                        {
                        degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(ajky[i + 1]), out b);
                        // Reads Dates[i + 1] whenever ajky holds i + 1, so both collections must
                        // hold that index together.
                        String rc = string.Format("{0:D2}", ((DtType)Dates[i + 1]).Day) + " " + MonthNames2[((DtType)Dates[i + 1]).Month - 1] + " " + b;
                        degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(EndDegrees[i]), out b);

                        // x is updated before the possible continue, so year tracking still
                        // follows a merged end.
                        x = (DtType)Dates[i];
                        d = string.Format("{0:D2}", x.Day) + " " + MonthNames2[x.Month - 1] + " " + b;
                        if (d == rc)
                            {
                            w = true;
                            // No row is added on a merge, so row p stays open for the next end.
                            continue;
                            }
                        else
                            w = false;
                        }
                    // The end date goes in column 2, built from the same two-run pattern as the
                    // start date.
                    x = (DtType)Dates[i];
                    b = string.Format("{0:D2}", x.Day) + " " + MonthNames2[x.Month - 1];
                    e = new TextBlock();
                    Grid.SetRow(e, p);
                    Grid.SetColumn(e, 2);
                    e.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    e.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    e.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

                    Run c = new Run();
                    c.FontFamily = fontSettings.TextFamily25;
                    c.Text = string.Format("{0:D2}", x.Day) + " ";
                    c.FontSize = TextFontSize;
                    c.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    e.Inlines.Add(c);

                    c = new Run();
                    c.FontFamily = fontSettings.TextFamily23;
                    c.Text = MonthNames2[x.Month - 1];
                    c.FontSize = fontSettings.TextSize23;
                    c.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    e.Inlines.Add(c);
                    ChartGrid.Children.Add(e);
                    ExportText.Append(b + "\t");
                    // The end's sign comes from EndSignIndexes, separate from the start's
                    // SignIndexes.
                    b = SignNames2[Convert.ToInt32(EndSignIndexes[i])];
                    ExportText.Append(b + "\t");
                    degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(EndDegrees[i]), out b);

                    e = new TextBlock();
                    e.FontSize = TextFontSize;
                    e.FontFamily = fontSettings.TextFamily25;
                    e.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(e, p);
                    Grid.SetColumn(e, 3);
                    e.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    e.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    e.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

                    e.Text = b;
                    ChartGrid.Children.Add(e);
                    // The carriage return closes the export line that the start fields began.
                    ExportText.Append(b.Replace(":", TimeSeparator) + "\t\r\n");


                    // Each completed end opens a fresh row with a horizontal separator, so the
                    // next start lands on its own line.
                    ChartGrid.RowDefinitions.Add(new RowDefinition());
                    p++;
                    AddHorizontalSeparatorsFrom(ref ChartGrid, p, u + 1, p + 1);
                    }
                }
            // Closes the last year block; p + 1 includes the final row, which may be left empty by
            // the last end.
            AddVerticalSeparators(ref ChartGrid, y, p + 1, u);
            // Final column divider call, given p + 1 so it reaches the last row of the table.
            AddVerticalSeparatorsAtColumns(ref ChartGrid, 0, new int[] { 1 }, p + 1);
            }
        }
    }

/*
 * Builds a month-wise panchang table in a WPF Grid and, alongside it, a mostly tab-separated
 * plain-text copy in ExportText. BuildPanchangGrid5 asks panchang.PanchangMonthWise for the
 * month's event texts and their date strings. It then reads Hashtable fields keyed by row index
 * 0..RowCount-1 to fill one grid row per index, and inserts a heading row whenever the
 * subLordIndices value changes. Small helpers create the TextBlocks, Runs and one-pixel
 * GridSplitter rules. Grid and export columns don't map one-to-one: columns 2–4 are exported after
 * column 14, and columns 18–19 are exported as one field.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{

    /// <summary>
    /// Interaction logic for LeoPlanetDegree.xaml
    /// To display Panchang Table Month Wise
    /// </summary>
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Rebuilds ChartGrid from scratch: a title row 0, header rows 1–4, then one row per index
        /// plus a heading row at each subLordIndices change. Children, rows and columns are cleared
        /// first, so repeated calls don't stack content.
        /// </summary>
        void BuildPanchangGrid5()
        {
            #region Variables
            string text = "";
            string leftHeader = "";
            string extraText = "";
            // Columns 0–21 hold values, and column 22 holds the event heading and each day's event
            // text.
            int columnCount = 23;
            // Starts at -1 so the first row++ makes the title row 0. Every RowDefinitions.Add is
            // paired with row++, so row always points at the newest row.
            int row = -1;
            int lastValue;
            int startRow;
            TextBlock textBlock;
            #endregion

            // Replaced on each call, so the export never carries text from an earlier build.
            ExportText = new StringBuilder();
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            for (int column = 0; column < columnCount; ++column)
            {
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            }

            Hashtable eventTexts = new Hashtable();
            Hashtable eventDates = new Hashtable();
            Hashtable eventTable3 = new Hashtable();
            Hashtable eventTable4 = new Hashtable();
            Hashtable eventTable5 = new Hashtable();
            panchang.SetKaranNm = KaranNames2;
            panchang.SetNakshatraNm = NakshatraNames2;
            panchang.SetRasiNm = RasiNames;
            panchang.SetRasiNm3 = RasiNames3;
            panchang.SetYogaNm = YogaNames;
            panchang.FillSubEventFlag = false;
            // eventTexts and eventDates are read below by consecutive int keys from 0. Entry k of
            // eventDates is the date string for entry k of eventTexts.
            panchang.PanchangMonthWise(BirthDate, "FP-Right Side Mater", (byte)1, out eventTexts, out eventDates, out eventTable3, out eventTable4, out eventTable5, SignIndex);

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            // HeaderLabels is replaced later with the labels of each following header row.
            HeaderLabels = GetGrid5Strings("PanchRpt3OptNm");
            string[] nakshatraNames = GetGrid5Strings("NakshatraNm2");
            string[] yogaNames = GetGrid5Strings("YogaNm2");
            string[] karanaNames = GetGrid5Strings("KaranNm2");
            string[] dayNames = GetGrid5Strings("DayNm2");
            string[] rasiNames = GetGrid5Strings("RasiNm2");
            string[] jainYogaNames = GetGrid5Strings("JainYogaNm");

            CalculationHelpers.UpdateFebruaryDays(BirthDate.Year);
            int daysInMonth = CalculationHelpers.MonthDays[BirthDate.Month];
            // Days from BirthDate to the end of the month, inclusive. For day 10 of a 31-day
            // month: 31 - 10 + 1 = 22, shown as "10-22". MonthDays is indexed by the 1-based month
            // and is read only after UpdateFebruaryDays runs for the same year.
            int daysLeft = daysInMonth - BirthDate.Day + 1;

            // Signs 0 and 11 use the full size and all others 3 points less. This size serves the
            // title's numeric runs; it is recomputed from TextSize23 before the day rows.
            if (SignIndex == 0 || SignIndex == 11)
            {
                numberFontSize = (int)fontSettings.TextSize21;
            }
            else
            {
                numberFontSize = (int)(fontSettings.TextSize21 - 3d);
            }

            // Title line: days, month, year, samvat and saka
            textBlock = new TextBlock();
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            // Spans all 23 columns. It is built from several Runs so numbers and words can use
            // different fonts.
            Grid.SetColumnSpan(textBlock, columnCount);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0d, marginRight, 0d);

            AddGrid5Run(textBlock, string.Concat(BirthDate.Day, "-", daysLeft.ToString(), " "), fontSettings.TextFamily25, numberFontSize);
            // The export uses LabelSeparator where the screen shows "-", and DateSeparator after
            // the year.
            ExportText.Append(string.Concat(BirthDate.Day, LabelSeparator, daysLeft.ToString(), " "));

            string monthName = GetGrid5Strings("DBMonthNm")[BirthDate.Month - 1];
            AddGrid5Run(textBlock, monthName, fontSettings.TextFamily21, fontSettings.TextSize21);
            ExportText.Append(monthName);

            AddGrid5Run(textBlock, string.Concat(" ", BirthDate.Year, ", "), fontSettings.TextFamily25, numberFontSize);
            ExportText.Append(string.Concat(" ", BirthDate.Year, DateSeparator, " "));

            text = "";
            // Lists each run of equal charanTable values across the rows. For example, values
            // 3,3,4,4 give KaranaNames[3], LabelSeparator, KaranaNames[4], LabelSeparator. Only
            // the previous value is compared, so a value that returns after a different one is
            // listed again.
            lastValue = -1;
            for (int i = 0; i < RowCount; ++i)
            {
                if (charanTable.Contains(i) && lastValue != Convert.ToInt32(charanTable[i]))
                {
                    text = string.Concat(text, KaranaNames[Convert.ToInt32(charanTable[i])], LabelSeparator);
                    lastValue = Convert.ToInt32(charanTable[i]);
                }
            }
            // Drops the trailing separator by removing one character. This requires LabelSeparator
            // to be a single character and at least one row to have contributed a value.
            text = text.Substring(0, text.Length - 1);
            text = string.Concat(text, " ", GetGrid5Strings("Samvat")[0], " ");
            AddGrid5Run(textBlock, text, fontSettings.TextFamily21, fontSettings.TextSize21);
            ExportText.Append(text);

            text = "";
            lastValue = -1;
            // Same run collection for panchangExtraTable1, listing the raw numbers instead of
            // names.
            for (int i = 0; i < RowCount; ++i)
            {
                if (panchangExtraTable1.Contains(i) && lastValue != Convert.ToInt32(panchangExtraTable1[i]))
                {
                    text = string.Concat(text, Convert.ToInt32(panchangExtraTable1[i]), LabelSeparator);
                    lastValue = Convert.ToInt32(panchangExtraTable1[i]);
                }
            }
            text = text.Substring(0, text.Length - 1);
            AddGrid5Run(textBlock, text, fontSettings.TextFamily21, fontSettings.TextSize21);
            ExportText.Append(text);

            text = string.Concat(" ", GetGrid5Strings("Saka")[0], " ", GetGrid5Strings("Samvat")[0], " ");
            AddGrid5Run(textBlock, text, fontSettings.TextFamily21, fontSettings.TextSize21);
            ExportText.Append(text);

            // Same run collection for panchangExtraTable2; its export ends the title with a blank
            // line.
            lastValue = -1;
            text = "";
            for (int i = 0; i < RowCount; ++i)
            {
                if (panchangExtraTable2.Contains(i) && lastValue != Convert.ToInt32(panchangExtraTable2[i]))
                {
                    text = string.Concat(text, Convert.ToInt32(panchangExtraTable2[i]), LabelSeparator);
                    lastValue = Convert.ToInt32(panchangExtraTable2[i]);
                }
            }
            text = text.Substring(0, text.Length - 1);
            AddGrid5Run(textBlock, text, fontSettings.TextFamily21, fontSettings.TextSize21);
            ExportText.Append(string.Concat(text, "\r\n\r\n"));
            ChartGrid.Children.Add(textBlock);

            // First header row
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            AddGrid5HorizontalLine(row, 0, columnCount, VerticalAlignment.Top);

            // Rows 1–4 form the header. Group labels here span two rows and usually two columns,
            // and the 15 leading tabs move the export text into column 15's slot.
            AddGrid5Header(HeaderLabels[10], row, 15, 2, 2, true);
            ExportText.Append(string.Concat("\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t", HeaderLabels[10], "\t"));
            // HeaderLabels[11] is shown only on screen; the export skips it.
            AddGrid5Header(HeaderLabels[11], row, 17, 1, 1, true);
            AddGrid5Header(HeaderLabels[12], row, 18, 1, 2, true);
            ExportText.Append(string.Concat(HeaderLabels[12], "\t"));
            AddGrid5Header(HeaderLabels[13], row, 20, 2, 2, true);
            ExportText.Append(HeaderLabels[13]);
            ExportText.Append("\r\n");

            // Second header row
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            leftHeader = "";
            // Columns 0–2 get their labels on row 2. Only columns 0 and 1 go into leftHeader,
            // because column 2's label travels in extraText with columns 3 and 4, which the export
            // writes after column 14.
            for (int column = 0; column < 3; ++column)
            {
                AddGrid5Header(HeaderLabels[column], row, column, 1, 1, true);
                if (column < 2)
                {
                    leftHeader = string.Concat(leftHeader, HeaderLabels[column], "\t");
                }
            }
            extraText = string.Concat(HeaderLabels[2], "\t");

            string[] subOptionNames = GetGrid5Strings("PanchangSubOptNm");
            // Placed at row - 1 (row 1) with a row span of 4, so columns 3 and 4 each carry one
            // tall wrapped label through the whole header. The export writes HeaderLabels[5] in
            // this slot.
            textBlock = AddGrid5Header(subOptionNames[11], row - 1, 3, 4, 1, true);
            textBlock.TextWrapping = TextWrapping.Wrap;
            textBlock.TextAlignment = TextAlignment.Center;
            extraText = string.Concat(extraText, HeaderLabels[5], "\t");

            textBlock = AddGrid5Header(subOptionNames[10], row - 1, 4, 4, 1, true);
            textBlock.TextWrapping = TextWrapping.Wrap;
            textBlock.TextAlignment = TextAlignment.Center;
            extraText = string.Concat(extraText, subOptionNames[10], "\t");
            ExportText.Append(leftHeader);

            string ghatakLabel = GetGrid5Strings("lGhatak")[1];
            // Each name/time pair gets one label over two columns and rows 1–2; its unit labels
            // follow on row 4.
            AddGrid5Header(ghatakLabel, row - 1, 5, 2, 2, true);
            ExportText.Append(string.Concat(ghatakLabel, "\t\t"));
            AddGrid5Header(HeaderLabels[4], row - 1, 7, 2, 2, true);
            ExportText.Append(string.Concat(HeaderLabels[4], "\t\t"));
            AddGrid5Header(HeaderLabels[5], row - 1, 9, 2, 2, true);
            ExportText.Append(string.Concat(HeaderLabels[5], "\t\t"));
            AddGrid5Header(HeaderLabels[6], row - 1, 11, 2, 2, true);
            ExportText.Append(string.Concat(HeaderLabels[6], "\t\t"));
            // The second karana group reuses the sixth label with LabelSeparator and "2" appended.
            AddGrid5Header(string.Concat(HeaderLabels[6], LabelSeparator, "2"), row - 1, 13, 2, 2, true);
            ExportText.Append(string.Concat(HeaderLabels[6], LabelSeparator, "2\t"));
            ExportText.Append(string.Concat("\t", extraText, "\t"));

            // Bottom-aligned so these labels sit just above the rise/set row. Column 17's label is
            // not exported.
            textBlock = AddGrid5Header(HeaderLabels[8], row - 1, 17, 2, 1, true);
            textBlock.VerticalAlignment = VerticalAlignment.Bottom;
            textBlock = AddGrid5Header(HeaderLabels[9], row - 1, 18, 2, 2, true);
            textBlock.VerticalAlignment = VerticalAlignment.Bottom;
            ExportText.Append(string.Concat(HeaderLabels[9], "\t"));
            // Rule under row 2 across columns 5–22 that separates the group labels from the
            // rise/set sublabels. Columns 0–4 keep their tall labels uncut.
            AddGrid5HorizontalLine(row, 5, columnCount - 5, VerticalAlignment.Bottom);

            string[] riseSetNames = GetGrid5Strings("PanchangRiseSet");
            // Now holds only the two rise/set labels: index 0 from riseSetNames[2] and index 1
            // from riseSetNames[1].
            HeaderLabels = new string[] { riseSetNames[2], riseSetNames[1] };
            ExportText.Append("\r\n");

            // Third header row: rise and set
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            // The rise/set pair is repeated under both groups, at columns 15–16 and 20–21.
            AddGrid5Header(HeaderLabels[0], row, 15, 1, 1, true);
            ExportText.Append(string.Concat("\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t", HeaderLabels[0], "\t"));
            AddGrid5Header(HeaderLabels[1], row, 16, 1, 1, true);
            ExportText.Append(string.Concat(HeaderLabels[1], "\t\t"));
            AddGrid5Header(HeaderLabels[0], row, 20, 1, 1, true);
            ExportText.Append(string.Concat(HeaderLabels[0], "\t"));
            AddGrid5Header(HeaderLabels[1], row, 21, 1, 1, true);
            ExportText.Append(HeaderLabels[1]);

            string[] commonNames = GetGrid5Strings("TevaCommonStr");
            // Unit labels for row 4: name columns take one of these six labels, and time columns
            // take ghatiText.
            HeaderLabels = new string[]
            {
                ghatakLabel,
                GetGrid5Strings("tPanchangNakshatra")[3],
                commonNames[0],
                commonNames[10],
                string.Concat(commonNames[10], LabelSeparator, "2"),
                commonNames[7]
            };
            string[] ghatiNames = GetGrid5Strings("GhatiStrings");
            // GhatiLabels is a field, so it still holds these two labels after the build returns.
            GhatiLabels = new string[] { ghatiNames[1], ghatiNames[2] };
            string ghatiText = string.Concat(GhatiLabels[0], " ", GhatiLabels[1]);
            ExportText.Append("\r\n");

            // Fourth header row: units
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            // The row-4 export skips columns 17 and 19, matching the day rows, where column 17 is
            // screen-only and columns 18–19 share one field.
            AddGrid5Header(HeaderLabels[0], row, 5, 1, 1, false);
            ExportText.Append(string.Concat("\t\t", HeaderLabels[0], "\t"));
            AddGrid5Header(ghatiText, row, 6, 1, 1, false);
            ExportText.Append(string.Concat(ghatiText, "\t"));
            AddGrid5Header(HeaderLabels[1], row, 7, 1, 1, false);
            ExportText.Append(string.Concat(HeaderLabels[1], "\t"));
            AddGrid5Header(ghatiText, row, 8, 1, 1, false);
            ExportText.Append(string.Concat(ghatiText, "\t"));
            AddGrid5Header(HeaderLabels[2], row, 9, 1, 1, false);
            ExportText.Append(string.Concat(HeaderLabels[2], "\t"));
            AddGrid5Header(ghatiText, row, 10, 1, 1, false);
            ExportText.Append(string.Concat(ghatiText, "\t"));
            AddGrid5Header(HeaderLabels[3], row, 11, 1, 1, false);
            ExportText.Append(string.Concat(HeaderLabels[3], "\t"));
            AddGrid5Header(ghatiText, row, 12, 1, 1, false);
            ExportText.Append(string.Concat(ghatiText, "\t"));
            AddGrid5Header(HeaderLabels[4], row, 13, 1, 1, false);
            ExportText.Append(string.Concat(HeaderLabels[4], "\t"));
            AddGrid5Header(ghatiText, row, 14, 1, 1, false);
            // The three extra tabs leave empty slots for columns 2–4, which the export places
            // after column 14.
            ExportText.Append(string.Concat(ghatiText, "\t\t\t\t"));
            AddGrid5Header(ghatiText, row, 15, 1, 1, false);
            ExportText.Append(string.Concat(ghatiText, "\t"));
            AddGrid5Header(ghatiText, row, 16, 1, 1, false);
            ExportText.Append(string.Concat(ghatiText, "\t"));
            AddGrid5Header(ghatiText, row, 17, 1, 1, false);
            AddGrid5Header(HeaderLabels[5], row, 18, 1, 1, false);
            ExportText.Append(string.Concat(HeaderLabels[5], "\t"));
            AddGrid5Header(ghatiText, row, 19, 1, 1, false);
            AddGrid5Header(ghatiText, row, 20, 1, 1, false);
            ExportText.Append(string.Concat(ghatiText, "\t"));
            AddGrid5Header(ghatiText, row, 21, 1, 1, false);
            ExportText.Append(string.Concat(ghatiText, "\t"));

            text = GetGrid5Strings("PrnPanchRpt4")[4];
            // With row at 4, row - 4 is 0 and the span of 4 covers rows 0–3 of column 22.
            AddGrid5Header(text, row - 4, 22, 4, 1, true);
            ExportText.Append(string.Concat("\t\t\t", text, "\t\t"));
            AddGrid5HorizontalLine(row, 0, columnCount, VerticalAlignment.Bottom);

            // Column lines of the header
            startRow = 1;
            // Draws header column rules on the left edge of columns 1–22, skipping 19 so that
            // columns 18–19 read as one cell. Group-starting or single columns get a rule from row
            // 1. The second column of a pair (6, 8, 10, 12, 14, 16, 21) gets one only from row 3,
            // below its shared label. row + 1 - startRow gives a span of 4 or 2 rows.
            for (int column = 1; column < columnCount; ++column)
            {
                if (column != 19)
                {
                    Color lineColor;
                    if (column < 6 || column == 7 || column == 9 || column == 11 || column == 13 || column == 15 || column == 17 || column == 18 || column == 20 || column == 22)
                    {
                        startRow = 1;
                        lineColor = GlobalState.ThemeColors.ThemeColor33;
                    }
                    else
                    {
                        startRow = 3;
                        lineColor = GlobalState.ThemeColors.ThemeColor33;
                    }
                    AddGrid5VerticalLine(startRow, column, row + 1 - startRow, lineColor);
                }
            }

            // Day rows
            startRow = row + 1;
            text = "";
            lastValue = -1;
            // Day values use TextSize23, with the same sign rule as the title.
            if (SignIndex == 0 || SignIndex == 11)
            {
                numberFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                numberFontSize = (int)(fontSettings.TextSize23 - 3d);
            }

            string currentDate = string.Empty;
            int eventIndex = 0;
            // lastDay holds the last date number written, so later rows of the same date leave
            // date and weekday blank. lastRasi holds the last moon sign used in the export.
            int lastDay = 0;
            int lastRasi = -1;
            DallaRa.DtType eventDate = default(DallaRa.DtType);
            // eventDate holds the date of the next event not yet written; it stays default when
            // the list is empty.
            if (eventDates.Count > 0)
            {
                currentDate = eventDates[eventIndex].ToString();
                eventDate.StrToDtType(currentDate);
            }

            for (int i = 0; i < RowCount; ++i)
            {
                // Opens a heading row whenever the subLordIndices value changes. At i = 0 any
                // present value differs from the initial -1.
                if (subLordIndices.Contains(i) && lastValue != Convert.ToInt32(subLordIndices[i]))
                {
                    lastValue = Convert.ToInt32(subLordIndices[i]);
                    // There are no day rows before the first heading, so column rules are drawn
                    // only to close an earlier block, from startRow to the current row.
                    if (i > 0)
                    {
                        AddGrid5ColumnLines(startRow, row + 1 - startRow, columnCount);
                    }
                    AddGrid5HorizontalLine(row, 0, columnCount, VerticalAlignment.Bottom);
                    ChartGrid.RowDefinitions.Add(new RowDefinition());
                    row++;
                    ExportText.Append("\r\n\r\n");

                    // Heading text: the period name chosen by charanTable, the YogaNames2 entry
                    // chosen by the sub lord, and a fixed suffix.
                    text = string.Concat(PeriodNames[Convert.ToInt32(charanTable[i])], " ", YogaNames2[Convert.ToInt32(subLordIndices[i])], " ", GetGrid5Strings("PanchRpt3OptNm")[3]);
                    // && binds tighter than ||, so the suffix is added for jainReportTable 1 with
                    // sub lord 0, or jainReportTable 2 with sub lord 1.
                    if (Convert.ToInt32(jainReportTable[i]) == 1 && Convert.ToInt32(subLordIndices[i]) == 0 || Convert.ToInt32(jainReportTable[i]) == 2 && Convert.ToInt32(subLordIndices[i]) == 1)
                    {
                        text = string.Concat(text, " (", GetGrid5Strings("AstroAdhikNm")[1], ")");
                    }
                    AddGrid5Text(text, row, 0, 1, columnCount, fontSettings.TextSize22, fontSettings.TextFamily22, GlobalState.ThemeColors.ThemeColor03, false);
                    ExportText.Append(string.Concat("\t\t\t", text, "\r\n"));
                    AddGrid5HorizontalLine(row, 0, columnCount, VerticalAlignment.Bottom);
                    // The block's column rules start below the heading, so the heading stays one
                    // uncut cell.
                    startRow = row + 1;
                }

                ChartGrid.RowDefinitions.Add(new RowDefinition());
                row++;
                AddHorizontalSeparatorsFrom(ref ChartGrid, row, columnCount + 1, row + 1);
                // Each day row starts a new export line.
                ExportText.Append("\r\n");

                // Date
                if (DateStrings.Contains(i) && lastDay != Convert.ToInt32(DateStrings[i]))
                {
                    // Shown only when the date differs from lastDay. lastDay is updated only in
                    // the weekday step below, so this check has to come first.
                    text = DateStrings[i].ToString();
                }
                else
                {
                    text = "";
                }
                AddGrid5Number(text, row, 0);
                ExportText.Append(string.Concat(text, "\t"));

                // Week day
                if (SignIndexes.Contains(i) && lastDay != Convert.ToInt32(DateStrings[i]))
                {
                    // lastDay advances only when SignIndexes has this row; otherwise the next row
                    // with the same date shows the date again.
                    lastDay = Convert.ToInt32(DateStrings[i]);
                    text = dayNames[Convert.ToInt32(SignIndexes[i])];
                }
                else
                {
                    text = "";
                }
                AddGrid5Name(text, row, 1);
                ExportText.Append(string.Concat(text, "\t"));

                if (jainYogaExtraTable.Contains(i))
                {
                    text = Convert.ToInt32(jainYogaExtraTable[i]).ToString();
                }
                else
                {
                    text = "";
                }
                // Columns 2–4 are gathered in extraText instead of being exported now, because the
                // export writes them after column 14.
                extraText = string.Concat(text, "\t");
                AddGrid5Number(text, row, 2);

                if (jainExtraTable.Contains(i))
                {
                    text = jainYogaNames[Convert.ToInt32(jainExtraTable[i])];
                }
                else
                {
                    text = "";
                }
                extraText = string.Concat(extraText, text, "\t");
                AddGrid5Name(text, row, 3);

                if (EventNotes.Contains(i))
                {
                    text = Convert.ToInt32(EventNotes[i]).ToString();
                }
                else
                {
                    text = "";
                }
                extraText = string.Concat(extraText, text, "\t");
                AddGrid5Number(text, row, 4);

                // Column 5 shows a value only when agnivaasaDurations also has this row. In every
                // time or degree export, ":" becomes TimeSeparator.
                if (agnivaasaDurations.Contains(i) && DegreeValues.Contains(i))
                {
                    text = DegreeValues[i].ToString();
                }
                else
                {
                    text = "";
                }
                AddGrid5Number(text, row, 5);
                ExportText.Append(string.Concat(text.Replace(":", TimeSeparator), "\t"));

                text = "";
                // Column 6 shows the formatted value when it is nonzero, "---" when it is exactly
                // zero, and a blank when the row is absent.
                if (agnivaasaDurations.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(agnivaasaDurations[i])) > 0d)
                    {
                        degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(agnivaasaDurations[i]), out text);
                    }
                    else
                    {
                        text = "---";
                    }
                }
                AddGrid5Number(text, row, 6);
                ExportText.Append(string.Concat(text.Replace(":", TimeSeparator), "\t"));

                // Nakshatra
                if (Degrees2.Contains(i) && Math.Abs(Convert.ToDouble(Degrees2[i])) > 0d && SignIndexes2.Contains(i))
                {
                    // A zero or missing Degrees2 value blanks both the name and its time, so a
                    // nakshatra name shows only beside a nonzero time.
                    text = nakshatraNames[Convert.ToInt32(SignIndexes2[i])];
                }
                else
                {
                    text = "";
                }
                AddGrid5Name(text, row, 7);
                ExportText.Append(string.Concat(text, "\t"));

                text = "";
                if (Degrees2.Contains(i) && Math.Abs(Convert.ToDouble(Degrees2[i])) > 0d)
                {
                    degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(Degrees2[i]), out text);
                }
                AddGrid5Number(text, row, 8);
                ExportText.Append(string.Concat(text.Replace(":", TimeSeparator), "\t"));

                // Yoga
                if (EndDegrees.Contains(i) && Math.Abs(Convert.ToDouble(EndDegrees[i])) > 0d && YogaIndexes.Contains(i))
                {
                    // Same rule as the nakshatra: the yoga name appears only with a nonzero
                    // EndDegrees value.
                    text = yogaNames[Convert.ToInt32(YogaIndexes[i])];
                }
                else
                {
                    text = "";
                }
                AddGrid5Name(text, row, 9);
                ExportText.Append(string.Concat(text, "\t"));

                text = "";
                if (EndDegrees.Contains(i) && Math.Abs(Convert.ToDouble(EndDegrees[i])) > 0d)
                {
                    degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(EndDegrees[i]), out text);
                }
                AddGrid5Number(text, row, 10);
                ExportText.Append(string.Concat(text.Replace(":", TimeSeparator), "\t"));

                // Karana
                if (Longitudes2.Contains(i) && NakshatraIndexes.Contains(i))
                {
                    text = karanaNames[Convert.ToInt32(NakshatraIndexes[i])];
                }
                else
                {
                    text = "";
                }
                AddGrid5Name(text, row, 11);
                ExportText.Append(string.Concat(text, "\t"));

                if (Longitudes2.Contains(i))
                {
                    // Unlike columns 8 and 10, the karana time is formatted whenever Longitudes2
                    // has the row, even when it is zero.
                    degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(Longitudes2[i]), out text);
                }
                else
                {
                    text = "";
                }
                AddGrid5Number(text, row, 12);
                ExportText.Append(string.Concat(text.Replace(":", TimeSeparator), "\t"));

                // Second karana
                if (jainYogaTable.Contains(i) && jainTithiTable.Contains(i))
                {
                    text = karanaNames[Convert.ToInt32(jainTithiTable[i])];
                }
                else
                {
                    text = "";
                }
                AddGrid5Name(text, row, 13);
                ExportText.Append(string.Concat(text, "\t"));

                if (jainYogaTable.Contains(i))
                {
                    // A positive value is formatted. Zero or a negative value shows "--", which
                    // the export turns into two LabelSeparators.
                    if (Convert.ToDouble(jainYogaTable[i]) > 0d)
                    {
                        degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(jainYogaTable[i]), out text);
                    }
                    else
                    {
                        text = "--";
                    }
                }
                else
                {
                    text = "";
                }
                AddGrid5Number(text, row, 14);
                ExportText.Append(string.Concat(text.Replace(":", TimeSeparator).Replace("--", string.Concat(LabelSeparator, LabelSeparator)), "\t"));
                // Columns 2–4 are written here, matching the slot left for them in the header
                // export.
                ExportText.Append(extraText);

                // Sunrise and sunset
                DallaRa.TmType timeFormatter = default(DallaRa.TmType);
                if (firstTimeTable.Contains(i))
                {
                    // OptCalculationMode selects TimeStrFull instead of TimeStr, for both the
                    // sunrise and sunset columns.
                    if (!DallaRa.GlobalFunction.OptCalculationMode)
                    {
                        text = timeFormatter.TimeStr(Convert.ToDouble(firstTimeTable[i]));
                    }
                    else
                    {
                        text = timeFormatter.TimeStrFull(Convert.ToDouble(firstTimeTable[i]));
                    }
                }
                else
                {
                    text = "";
                }
                AddGrid5Number(text, row, 15);
                if (text.Length > 0)
                {
                    // The export drops the first character of the column 15 time; column 16 is
                    // exported whole.
                    text = text.Substring(1);
                }
                ExportText.Append(string.Concat(text.Replace(":", TimeSeparator), "\t"));

                if (secondTimeTable.Contains(i))
                {
                    if (!DallaRa.GlobalFunction.OptCalculationMode)
                    {
                        text = timeFormatter.TimeStr(Convert.ToDouble(secondTimeTable[i]));
                    }
                    else
                    {
                        text = timeFormatter.TimeStrFull(Convert.ToDouble(secondTimeTable[i]));
                    }
                }
                else
                {
                    text = "";
                }
                AddGrid5Number(text, row, 16);
                ExportText.Append(string.Concat(text.Replace(":", TimeSeparator), "\t"));

                if (sunriseReportTable.Contains(i))
                {
                    degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(sunriseReportTable[i]), out text);
                }
                else
                {
                    text = "";
                }
                // Column 17 is shown on screen only.
                AddGrid5Number(text, row, 17);

                // Moon sign
                if (MoonDegrees.Contains(i))
                {
                    // Column 18 shows the sign name for a nonzero value with a DegreeRows entry,
                    // "--" for zero, and a blank when the row is absent.
                    if (Math.Abs(Convert.ToDouble(MoonDegrees[i])) > 0d && DegreeRows.Contains(i))
                    {
                        text = rasiNames[Convert.ToInt32(DegreeRows[i])];
                    }
                    else
                    {
                        text = "--";
                    }
                }
                else
                {
                    text = "";
                }
                AddGrid5Name(text, row, 18);

                text = "";
                if (MoonDegrees.Contains(i) && Math.Abs(Convert.ToDouble(MoonDegrees[i])) > 0d)
                {
                    degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(MoonDegrees[i]), out text);
                }
                AddGrid5Number(text, row, 19);

                // The export merges columns 18–19 into one field: a formatted degree when nonzero
                // (which also updates lastRasi), otherwise the last known sign. For MoonDegrees 0,
                // 12.5, 0 with DegreeRows 4, 5, 5, it exports rasiNames[4], then the formatted
                // 12.5, then rasiNames[5].
                if (MoonDegrees.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(MoonDegrees[i])) > 0d)
                    {
                        degreeFormatter.FormatDegreeMinuteSecond(Convert.ToDouble(MoonDegrees[i]), out text);
                        lastRasi = Convert.ToInt32(DegreeRows[i]);
                    }
                    else
                    {
                        text = "";
                        if (i == 0 && Math.Abs(Convert.ToDouble(MoonDegrees[i])) == 0d)
                        {
                            lastRasi = Convert.ToInt32(DegreeRows[i]);
                        }
                        if (lastRasi >= 0)
                        {
                            text = rasiNames[lastRasi];
                        }
                    }
                }
                else
                {
                    text = "";
                }
                ExportText.Append(string.Concat(text.Replace(":", TimeSeparator), "\t"));

                if (firstLabelTable.Contains(i))
                {
                    text = firstLabelTable[i].ToString();
                }
                else
                {
                    text = "";
                }
                // Columns 20 and 21 show their stored values as strings.
                AddGrid5Number(text, row, 20);
                ExportText.Append(string.Concat(text.Replace(":", TimeSeparator), "\t"));

                if (moonDetailTable.Contains(i))
                {
                    text = moonDetailTable[i].ToString();
                }
                else
                {
                    text = "";
                }
                AddGrid5Number(text, row, 21);
                ExportText.Append(string.Concat(text.Replace(":", TimeSeparator), "\t"));

                // Festivals and events of the day
                if (eventDate.Day == Convert.ToInt32(DateStrings[i]))
                {
                    // Reached when the day of the pending event equals this row's date number;
                    // only the day is compared.
                    text = "";
                    // Gathers consecutive events whose date string equals currentDate. Each text
                    // has "*#*" turned into DateSeparator and is followed by DateSeparator and a
                    // space. The loop stops at the first different date or on reaching the last
                    // index, without adding that entry.
                    while (currentDate == eventDates[eventIndex].ToString() && eventIndex < eventDates.Count - 1)
                    {
                        text = string.Concat(text, eventTexts[eventIndex].ToString().Replace(":", TimeSeparator).Replace("*#*", DateSeparator), DateSeparator, " ");
                        if (eventIndex < eventDates.Count - 1)
                        {
                            eventIndex++;
                        }
                        else
                        {
                            currentDate = "";
                        }
                    }
                    // Once the index sits on the last entry, that entry is appended to this row
                    // too, whatever its date. For dates D1, D2, D3, row D1 gets event 0, and row
                    // D2 gets events 1 and 2. Then currentDate is cleared and eventDate is set
                    // back to the first event's date.
                    if (eventIndex == eventDates.Count - 1)
                    {
                        text = string.Concat(text, eventTexts[eventIndex].ToString().Replace(":", TimeSeparator).Replace("*#*", DateSeparator), DateSeparator, " ");
                        // Removes the trailing DateSeparator and space, which takes two
                        // characters.
                        text = text.Substring(0, text.Length - 2);
                        ExportText.Append(text);
                        AddGrid5EventText(text, row);
                        currentDate = "";
                        text = "";
                        eventDate.StrToDtType(eventDates[0].ToString());
                    }
                    else
                    {
                        text = text.Substring(0, text.Length - 2);
                        ExportText.Append(text);
                        AddGrid5EventText(text, row);
                        // Moves the pending date on to the first event not yet written.
                        currentDate = eventDates[eventIndex].ToString();
                        text = "";
                        eventDate.StrToDtType(currentDate);
                    }
                }
            }
            // Closes the last block, whose column rules are otherwise never drawn.
            AddGrid5ColumnLines(startRow, row + 1 - startRow, columnCount);
        }

        private string[] GetGrid5Strings(string key)
        {
            // Returns the array that ExpandTemplateSegments builds from the resource string under
            // key; callers pick entries by fixed index.
            return GlobalState.ExpandTemplateSegments(resources.GetString(key), ref resources);
        }

        private void AddGrid5Run(TextBlock textBlock, string text, FontFamily fontFamily, double fontSize)
        {
            // Appends one Run with its own font and size, so the single title TextBlock can mix
            // fonts.
            Run run = new Run();
            run.FontFamily = fontFamily;
            run.Text = text;
            run.FontSize = fontSize;
            run.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            textBlock.Inlines.Add(run);
        }

        private TextBlock AddGrid5Text(string text, int row, int column, int rowSpan, int columnSpan, double fontSize, FontFamily fontFamily, Color color, bool bold)
        {
            // The core placer behind every cell helper. Spans are set only above 1, which is the
            // Grid default. The block is already in ChartGrid when it is returned, so callers can
            // still change its wrapping or alignment.
            TextBlock textBlock = new TextBlock();
            textBlock.FontSize = fontSize;
            textBlock.FontFamily = fontFamily;
            if (bold)
            {
                textBlock.FontWeight = FontWeights.Bold;
            }
            textBlock.Foreground = new SolidColorBrush(color);
            Grid.SetRow(textBlock, row);
            if (rowSpan > 1)
            {
                Grid.SetRowSpan(textBlock, rowSpan);
            }
            Grid.SetColumn(textBlock, column);
            if (columnSpan > 1)
            {
                Grid.SetColumnSpan(textBlock, columnSpan);
            }
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(marginLeft, 0d, marginRight, 0d);
            textBlock.Text = text;
            ChartGrid.Children.Add(textBlock);
            return textBlock;
        }

        private TextBlock AddGrid5Header(string text, int row, int column, int rowSpan, int columnSpan, bool bold)
        {
            // Header style: TextSize21, TextFamily21 and ThemeColor05.
            return AddGrid5Text(text, row, column, rowSpan, columnSpan, fontSettings.TextSize21, fontSettings.TextFamily21, GlobalState.ThemeColors.ThemeColor05, bold);
        }

        private void AddGrid5Number(string text, int row, int column)
        {
            // Reads the numberFontSize field at call time, so the size depends on what
            // BuildPanchangGrid5 last assigned.
            AddGrid5Text(text, row, column, 1, 1, numberFontSize, fontSettings.TextFamily25, GlobalState.ThemeColors.ThemeColor10, false);
        }

        private void AddGrid5Name(string text, int row, int column)
        {
            // Names always use TextSize23, without the sign-based reduction applied to numbers.
            AddGrid5Text(text, row, column, 1, 1, fontSettings.TextSize23, fontSettings.TextFamily23, GlobalState.ThemeColors.ThemeColor10, false);
        }

        private void AddGrid5EventText(string text, int row)
        {
            // Unlike other cells, event text is left-aligned in column 22 with a 3-unit left
            // margin.
            TextBlock textBlock = new TextBlock();
            textBlock.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 22);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(3d, 0d, 0d, 0d);
            textBlock.FontSize = fontSettings.TextSize23;
            textBlock.FontFamily = fontSettings.TextFamily23;
            textBlock.Text = text;
            ChartGrid.Children.Add(textBlock);
        }

        private void AddGrid5HorizontalLine(int row, int column, int columnSpan, VerticalAlignment verticalAlignment)
        {
            // A one-pixel-high GridSplitter serves as a rule; verticalAlignment puts it on the top
            // or bottom edge of the row.
            GridSplitter splitter = new GridSplitter();
            splitter.Height = 1d;
            splitter.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor31);
            splitter.HorizontalAlignment = HorizontalAlignment.Stretch;
            splitter.VerticalAlignment = verticalAlignment;
            Grid.SetRow(splitter, row);
            Grid.SetColumn(splitter, column);
            Grid.SetColumnSpan(splitter, columnSpan);
            ChartGrid.Children.Add(splitter);
        }

        private void AddGrid5VerticalLine(int row, int column, int rowSpan, Color color)
        {
            // A one-pixel-wide rule on the column's left edge, so a rule in column c divides
            // column c-1 from column c.
            GridSplitter splitter = new GridSplitter();
            splitter.Width = 1d;
            splitter.Background = new SolidColorBrush(color);
            splitter.HorizontalAlignment = HorizontalAlignment.Left;
            splitter.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetRow(splitter, row);
            Grid.SetColumn(splitter, column);
            Grid.SetRowSpan(splitter, rowSpan);
            ChartGrid.Children.Add(splitter);
        }

        private void AddGrid5ColumnLines(int startRow, int rowSpan, int columnCount)
        {
            // Uses the same pattern as the header rules, but starts every column at startRow:
            // columns 1..columnCount-1 except 19, so columns 18–19 stay one visual cell.
            for (int column = 1; column < columnCount; ++column)
            {
                if (column != 19)
                {
                    AddGrid5VerticalLine(startRow, column, rowSpan, GlobalState.ThemeColors.ThemeColor33);
                }
            }
        }
    }
}

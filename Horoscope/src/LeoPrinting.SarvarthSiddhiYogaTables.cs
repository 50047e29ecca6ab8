/*
 * Turns eight Panchang yoga reports for the StartDate to EndDate range into framed WPF pages on
 * the shared Page panel. Each report call returns parallel Hashtables keyed by entry index. Their
 * periods become DataTable rows tagged with a Type from 1 to 8 and a running SNo, plus extra rows
 * that mark month changes. The layout stage reads the rows back one Type at a time and places type
 * headings, month headings and period cells into column grids; a page is finished whenever its
 * fifth grid fills. Along the way it writes shared LeoPrinting state (PageNumber, PageNumber2,
 * PageLabels, the font size fields and Latitudes), opens each page with StartPage and SetPageScale
 * before its margins and fonts are worked out, and in preview mode stops once PageNumber2 reaches
 * MaxPages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays out the eight yoga reports for StartDate to EndDate as printed pages. It runs in
        /// two stages. First every period, plus a header row for each new month, goes into one
        /// DataTable in report order. Then those rows go slot by slot into five column grids per
        /// page. A page is finished and the next one begun only when its fifth column fills. The
        /// slot sizes are set so that the three pages' totals (one page's under 15 slots) add up
        /// to exactly totalSlots.
        /// </summary>
        private void BuildYogaTable(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
        {
            // Each count is the value its report call returns and serves only as the loop bound
            // for that report. Indexes from 0 up to count - 1 that have no entry in the dates
            // table are skipped, so a count bounds the entry indexes rather than giving the number
            // of printed periods. A count of 0 or less runs no iterations and adds nothing for
            // that Type.
            int sarvarthCount = 0;
            int siddhiCount = 0;
            int amritCount = 0;
            int amritSiddhiCount = 0;
            int dwipushkarCount = 0;
            int tripushkarCount = 0;
            int guruPushyaCount = 0;
            int raviPushyaCount = 0;
            Hashtable sarvarthDates = default(Hashtable);
            Hashtable sarvarthStarts = default(Hashtable);
            Hashtable sarvarthEnds = default(Hashtable);
            Hashtable sarvarthOther = default(Hashtable);
            Hashtable sarvarthWeekdays = default(Hashtable);
            Hashtable siddhiDates = default(Hashtable);
            Hashtable siddhiStarts = default(Hashtable);
            Hashtable siddhiEnds = default(Hashtable);
            Hashtable siddhiOther = default(Hashtable);
            Hashtable siddhiWeekdays = default(Hashtable);
            Hashtable amritDates = default(Hashtable);
            Hashtable amritStarts = default(Hashtable);
            Hashtable amritEnds = default(Hashtable);
            Hashtable amritOther = default(Hashtable);
            Hashtable amritWeekdays = default(Hashtable);
            Hashtable amritSiddhiDates = default(Hashtable);
            Hashtable amritSiddhiStarts = default(Hashtable);
            Hashtable amritSiddhiEnds = default(Hashtable);
            Hashtable amritSiddhiOther = default(Hashtable);
            Hashtable amritSiddhiWeekdays = default(Hashtable);
            Hashtable dwipushkarDates = default(Hashtable);
            Hashtable dwipushkarStarts = default(Hashtable);
            Hashtable dwipushkarEnds = default(Hashtable);
            Hashtable dwipushkarOther = default(Hashtable);
            Hashtable dwipushkarWeekdays = default(Hashtable);
            Hashtable tripushkarDates = default(Hashtable);
            Hashtable tripushkarStarts = default(Hashtable);
            Hashtable tripushkarEnds = default(Hashtable);
            Hashtable tripushkarOther = default(Hashtable);
            Hashtable tripushkarWeekdays = default(Hashtable);
            Hashtable guruPushyaDates = default(Hashtable);
            Hashtable guruPushyaStarts = default(Hashtable);
            Hashtable guruPushyaEnds = default(Hashtable);
            Hashtable guruPushyaOther = default(Hashtable);
            Hashtable guruPushyaWeekdays = default(Hashtable);
            Hashtable raviPushyaDates = default(Hashtable);
            Hashtable raviPushyaStarts = default(Hashtable);
            Hashtable raviPushyaEnds = default(Hashtable);
            Hashtable raviPushyaOther = default(Hashtable);
            Hashtable raviPushyaWeekdays = default(Hashtable);
            // current is the DtType of the entry being handled and is shared by all eight loops.
            // It starts as default(DtType), and DtType is a value type here (fields are assigned
            // straight onto default values below), so its Month starts at the default and matches
            // no month from 1 to 12; the first start read therefore always writes a month header
            // row. Only Month is compared, so entries in the same month number of different years
            // share one header.
            DtType current = default(DtType);
            // LoadDtTypes runs before any DtType is filled in or any report is asked for.
            LoadDtTypes();
            // Only the day, month and year of StartDate and EndDate are copied, so any time of day
            // they carry has no effect on the range given to every report call.
            DtType fromDate = default(DtType), toDate = default(DtType);
            fromDate.Day = StartDate.Day;
            fromDate.Month = StartDate.Month;
            fromDate.Year = StartDate.Year;
            toDate.Day = EndDate.Day;
            toDate.Month = EndDate.Month;
            toDate.Year = EndDate.Year;
            // A single Panchang instance serves all eight calls. The loops after them read the
            // outputs in the same fixed order and assign Type 1 to 8 in that order, which is also
            // the order stage two prints them in.
            Panchang panchang = new Panchang();
            // As out parameters, the five Type 1 tables are always assigned by the call, whatever
            // they held before; the return value becomes the Type 1 loop bound.
            sarvarthCount = panchang.CallSarvarthSiddhiYogaReport_FP(fromDate, toDate,
               out sarvarthDates, out sarvarthStarts, out sarvarthEnds, out sarvarthOther, out sarvarthWeekdays);
            siddhiCount = panchang.CallSiddhiYogaReport_FP(fromDate, toDate,
               out siddhiDates, out siddhiStarts, out siddhiEnds, out siddhiOther, out siddhiWeekdays);
            amritCount = panchang.CallAmritYogaReport_FP(fromDate, toDate,
               out amritDates, out amritStarts, out amritEnds, out amritOther, out amritWeekdays);
            amritSiddhiCount = panchang.CallAmritSiddhiYogaReport_FP(fromDate, toDate,
               out amritSiddhiDates, out amritSiddhiStarts, out amritSiddhiEnds, out amritSiddhiOther, out amritSiddhiWeekdays);
            dwipushkarCount = panchang.CallDwipushkarYogaReport_FP(fromDate, toDate,
               out dwipushkarDates, out dwipushkarStarts, out dwipushkarEnds, out dwipushkarOther, out dwipushkarWeekdays);
            tripushkarCount = panchang.CallTripushkarYogaReport_FP(fromDate, toDate,
               out tripushkarDates, out tripushkarStarts, out tripushkarEnds, out tripushkarOther, out tripushkarWeekdays);
            guruPushyaCount = panchang.CallGuruPushyaYogaReport_FP(fromDate, toDate,
               out guruPushyaDates, out guruPushyaStarts, out guruPushyaEnds, out guruPushyaOther, out guruPushyaWeekdays);
            raviPushyaCount = panchang.CallRaviPushyaYogaReport_FP(fromDate, toDate,
               out raviPushyaDates, out raviPushyaStarts, out raviPushyaEnds, out raviPushyaOther, out raviPushyaWeekdays);
            // The DataTable is the hand-off between the two stages. Type is 1 to 8 by report. Date
            // is the day of month, or 0 on a month header row. MonthNo and Year come from the
            // entry's DtType. Day holds a weekday name and Time the start - end text, both empty
            // on header rows. Stage two tells header rows from period rows by a change in MonthNo,
            // not by the zero in Date.
            DataTable table = new DataTable();
            DataColumnCollection columns = table.Columns;
            columns.AddRange(new DataColumn[] { new DataColumn("SNo", typeof(int))
               , new DataColumn("Type", typeof(int)), new DataColumn("Date", typeof(int))
               , new DataColumn("MonthNo", typeof(int)),
               new DataColumn("Year", typeof(int)), new DataColumn("Day", typeof(string)),
               new DataColumn("Time", typeof(string)) });
            // One DegreeFormatter formats every start and end value. text is scratch output for
            // each FormatDegreeMinuteSecond call. startText and endText carry a period's formatted
            // bounds from the entry that starts it to the entry that ends it, which is a later
            // index when two entries are merged.
            DegreeFormatter formatter = new DegreeFormatter();
            var text = "";
            var startText = "";
            var endText = "";
            // serial numbers every row added, month headers included, across all eight types, so
            // sorting one type's rows by SNo gives back the order they were added in. After stage
            // one it is reused to hold the slot count.
            var serial = 0;
            // monthNo is not touched in stage one; stage two resets it to 0 and uses it to spot
            // month changes.
            int monthNo = 0;
            DataRow row = null;
            // skipStart is set when a period continues into the next entry. It is cleared once the
            // merged row is written.
            bool skipStart = false;
            // Sarvarth entries become Type 1. For each index, a start that is present and not
            // being skipped is formatted into startText, and an end closes the period into one
            // table row. An index with an end but no start of its own reuses startText from the
            // last start read, so a period may open at one index and close at a later one.
            for (int i = 0; i < sarvarthCount; i++)
            {
                // An index missing from the dates table is skipped whole, even if the starts or
                // ends table has a value for it, because every later step reads that entry's date.
                if (sarvarthDates.Contains(i))
                {
                    // skipStart set means the previous index ended at exactly this index's start.
                    // The start is then ignored, startText still holds the earlier start, and the
                    // two entries print as a single row.
                    if (skipStart == false && sarvarthStarts.Contains(i))
                    {
                        // A header row is written when this entry's month differs from the last
                        // entry handled by any loop. It takes its own SNo, carries this loop's
                        // Type so stage two selects it with these periods, and has Date 0 with
                        // empty Day and Time. Headers are only ever triggered from a start, never
                        // from an end.
                        if (current.Month != ((DtType)sarvarthDates[i]).Month)
                        {
                            current = (DtType)sarvarthDates[i];
                            serial = serial + 1;
                            row = table.NewRow();
                            row["MonthNo"] = current.Month;
                            row["Year"] = current.Year;
                            row["Type"] = 1;
                            row["SNo"] = serial;
                            row["Date"] = 0;
                            row["Time"] = "";
                            row["Day"] = "";
                            table.Rows.Add(row);
                        }
                        // current is set again so it points at this entry whether or not a header
                        // row was written just before.
                        current = (DtType)sarvarthDates[i];
                        formatter.FormatDegreeMinuteSecond(Convert.ToDouble(sarvarthStarts[i]), out text);
                        startText = text;
                    }
                    // An end closes the period. Before the row is written, the code checks whether
                    // the next index starts at the very same point; if so, writing is deferred and
                    // the two entries merge into one row.
                    if (sarvarthEnds.Contains(i))
                    {
                        // When index i + 1 has a start it must also have a date, since that date
                        // is unboxed to DtType and a missing one makes the cast throw. Both sides
                        // are rendered as a two-digit day, MonthShortNames[month - 1] and the
                        // formatted value, so a merge needs day, month and formatted time to match
                        // as whole strings.
                        if (sarvarthStarts.Contains(i + 1))
                        {
                            formatter.FormatDegreeMinuteSecond(Convert.ToDouble(sarvarthStarts[i + 1]), out text);
                            endText = string.Format("{0:D2}", ((DtType)sarvarthDates[i + 1]).Day) + " " +
                              MonthShortNames[((DtType)sarvarthDates[i + 1]).Month - 1]
                               + " " + text;
                            formatter.FormatDegreeMinuteSecond(Convert.ToDouble(sarvarthEnds[i]), out text);
                            // current is set to this entry before its end is rendered, because the
                            // end side of the comparison must use this entry's day and month, not
                            // those of index i + 1 read just above.
                            current = (DtType)sarvarthDates[i];
                            text = string.Format("{0:D2}", current.Day) + " " + MonthShortNames[current.Month - 1]
                               + " " + text;
                            // On a match, continue skips the row write and keeps startText.
                            // Example: index 4 ends and index 5 starts on the same string, so
                            // index 4 writes nothing, index 5's start is ignored, and index 5's
                            // end closes one row that runs from index 4's start. The endText built
                            // above is never printed, since the row write rebuilds it.
                            if (text == endText)
                            {
                                skipStart = true;
                                continue;
                            }
                            else
                            {
                                // A mismatch clears skipStart, so the next index's start is read
                                // normally and opens a period of its own.
                                skipStart = false;
                            }
                        }
                        // The row's Date, MonthNo and Year come from this ending entry, so a
                        // merged period is dated where it ends while its start text comes from
                        // where it began. endText here is the bare formatted end, without the day
                        // and month used in the comparison above.
                        current = (DtType)sarvarthDates[i];
                        formatter.FormatDegreeMinuteSecond(Convert.ToDouble(sarvarthEnds[i]), out text);
                        endText = text;
                        row = table.NewRow();
                        serial = serial + 1;
                        row["MonthNo"] = current.Month;
                        row["Year"] = current.Year;
                        row["SNo"] = serial;
                        row["Type"] = 1;
                        // Date holds the ending entry's day of month, which stage two prints as
                        // two digits; the value 0 is kept for header rows.
                        row["Date"] = current.Day;
                        row["Time"] = startText + " - " + endText;
                        // Convert.ToInt32 turns the stored weekday object into the WeekdayNames
                        // index, which must lie within that array's bounds.
                        row["Day"] = WeekdayNames[Convert.ToInt32(sarvarthWeekdays[i])];
                        // skipStart is cleared after every written row, which ends any chain of
                        // merged entries.
                        skipStart = false;
                        table.Rows.Add(row);
                    }
                }
            }
            // Siddhi entries become Type 2 under the same start, merge and header rules as the
            // Type 1 loop. skipStart, startText and current are not reset between the loops, so
            // each loop begins with whatever the previous one left in them.
            for (int i = 0; i < siddhiCount; i++)
            {
                if (siddhiDates.Contains(i))
                {
                    if (skipStart == false && siddhiStarts.Contains(i))
                    {
                        // The header check compares with current as the previous loop left it. If
                        // Type 1's last handled entry was in the same month number as Type 2's
                        // first start, no header row is written here; stage two then shows a month
                        // heading at that point only if its own monthNo, also kept across types,
                        // differs from this row's MonthNo.
                        if (current.Month != ((DtType)siddhiDates[i]).Month)
                        {
                            current = (DtType)siddhiDates[i];
                            serial = serial + 1;
                            row = table.NewRow();
                            row["MonthNo"] = current.Month;
                            row["Year"] = current.Year;
                            row["Type"] = 2;
                            row["SNo"] = serial;
                            row["Date"] = 0;
                            row["Time"] = "";
                            row["Day"] = "";
                            table.Rows.Add(row);
                        }
                        // The formatted start replaces startText only when this branch runs; a
                        // skipped start leaves the earlier one in place for the merged row.
                        current = (DtType)siddhiDates[i];
                        formatter.FormatDegreeMinuteSecond(Convert.ToDouble(siddhiStarts[i]), out text);
                        startText = text;
                    }
                    if (siddhiEnds.Contains(i))
                    {
                        // Same merge test as in Type 1: the end of this index and the start of the
                        // next must give equal day, month and time strings.
                        if (siddhiStarts.Contains(i + 1))
                        {
                            formatter.FormatDegreeMinuteSecond(Convert.ToDouble(siddhiStarts[i + 1]), out text);
                            endText = string.Format("{0:D2}", ((DtType)siddhiDates[i + 1]).Day) + " " +
                              MonthShortNames[((DtType)siddhiDates[i + 1]).Month - 1]
                               + " " + text;
                            formatter.FormatDegreeMinuteSecond(Convert.ToDouble(siddhiEnds[i]), out text);
                            current = (DtType)siddhiDates[i];
                            text = string.Format("{0:D2}", current.Day) + " " + MonthShortNames[current.Month - 1]
                               + " " + text;
                            if (text == endText)
                            {
                                skipStart = true;
                                continue;
                            }
                            else
                            {
                                skipStart = false;
                            }
                        }
                        current = (DtType)siddhiDates[i];
                        formatter.FormatDegreeMinuteSecond(Convert.ToDouble(siddhiEnds[i]), out text);
                        endText = text;
                        row = table.NewRow();
                        serial = serial + 1;
                        row["MonthNo"] = current.Month;
                        row["Year"] = current.Year;
                        row["SNo"] = serial;
                        row["Type"] = 2;
                        row["Date"] = current.Day;
                        row["Time"] = startText + " - " + endText;
                        // The weekday comes from the ending index, so a merged period shows the
                        // weekday of the entry where it ends.
                        row["Day"] = WeekdayNames[Convert.ToInt32(siddhiWeekdays[i])];
                        skipStart = false;
                        table.Rows.Add(row);
                    }
                }
            }
            // Amrit entries become Type 3. Every header row written here carries Type 3, which is
            // what lets stage two's Select for Type 3 return the header together with the periods
            // added after it.
            for (int i = 0; i < amritCount; i++)
            {
                if (amritDates.Contains(i))
                {
                    if (skipStart == false && amritStarts.Contains(i))
                    {
                        // current.Month may still hold the month of the last Type 2 entry handled,
                        // so a Type 3 run starting in that same month gets no header row of its
                        // own.
                        if (current.Month != ((DtType)amritDates[i]).Month)
                        {
                            current = (DtType)amritDates[i];
                            serial = serial + 1;
                            row = table.NewRow();
                            row["MonthNo"] = current.Month;
                            row["Year"] = current.Year;
                            row["Type"] = 3;
                            row["SNo"] = serial;
                            row["Date"] = 0;
                            row["Time"] = "";
                            row["Day"] = "";
                            table.Rows.Add(row);
                        }
                        current = (DtType)amritDates[i];
                        formatter.FormatDegreeMinuteSecond(Convert.ToDouble(amritStarts[i]), out text);
                        startText = text;
                    }
                    if (amritEnds.Contains(i))
                    {
                        // Non-merge example: if index 7's end string and index 8's start string
                        // differ in day, month or time, skipStart is cleared below and index 7
                        // writes its own row straight away.
                        if (amritStarts.Contains(i + 1))
                        {
                            formatter.FormatDegreeMinuteSecond(Convert.ToDouble(amritStarts[i + 1]), out text);
                            endText = string.Format("{0:D2}", ((DtType)amritDates[i + 1]).Day) + " " +
                              MonthShortNames[((DtType)amritDates[i + 1]).Month - 1]
                               + " " + text;
                            formatter.FormatDegreeMinuteSecond(Convert.ToDouble(amritEnds[i]), out text);
                            current = (DtType)amritDates[i];
                            text = string.Format("{0:D2}", current.Day) + " " + MonthShortNames[current.Month - 1]
                               + " " + text;
                            if (text == endText)
                            {
                                skipStart = true;
                                continue;
                            }
                            else
                            {
                                skipStart = false;
                            }
                        }
                        current = (DtType)amritDates[i];
                        formatter.FormatDegreeMinuteSecond(Convert.ToDouble(amritEnds[i]), out text);
                        // endText is reformatted from this index's end alone, so the printed span
                        // never contains the day and month used in the comparison above.
                        endText = text;
                        row = table.NewRow();
                        serial = serial + 1;
                        row["MonthNo"] = current.Month;
                        row["Year"] = current.Year;
                        row["SNo"] = serial;
                        row["Type"] = 3;
                        row["Date"] = current.Day;
                        // Time is the only text stage two shows in the third sub-column of a
                        // period row.
                        row["Time"] = startText + " - " + endText;
                        row["Day"] = WeekdayNames[Convert.ToInt32(amritWeekdays[i])];
                        skipStart = false;
                        table.Rows.Add(row);
                    }
                }
            }
            // Amrit siddhi entries become Type 4. Stage two labels Type 4 with typeNames[3], which
            // comes from part 5 of the TablesGoodYoga resource rather than part 3, so the Type
            // numbers set in these loops must stay matched to that table's order.
            for (int i = 0; i < amritSiddhiCount; i++)
            {
                if (amritSiddhiDates.Contains(i))
                {
                    if (skipStart == false && amritSiddhiStarts.Contains(i))
                    {
                        if (current.Month != ((DtType)amritSiddhiDates[i]).Month)
                        {
                            current = (DtType)amritSiddhiDates[i];
                            serial = serial + 1;
                            row = table.NewRow();
                            row["MonthNo"] = current.Month;
                            row["Year"] = current.Year;
                            row["Type"] = 4;
                            row["SNo"] = serial;
                            row["Date"] = 0;
                            row["Time"] = "";
                            row["Day"] = "";
                            table.Rows.Add(row);
                        }
                        current = (DtType)amritSiddhiDates[i];
                        formatter.FormatDegreeMinuteSecond(Convert.ToDouble(amritSiddhiStarts[i]), out text);
                        startText = text;
                    }
                    if (amritSiddhiEnds.Contains(i))
                    {
                        // Only a start stored at i + 1 is compared, so an end whose next index has
                        // no start is written at once, however close the next period is.
                        if (amritSiddhiStarts.Contains(i + 1))
                        {
                            formatter.FormatDegreeMinuteSecond(Convert.ToDouble(amritSiddhiStarts[i + 1]), out text);
                            endText = string.Format("{0:D2}", ((DtType)amritSiddhiDates[i + 1]).Day) + " " +
                              MonthShortNames[((DtType)amritSiddhiDates[i + 1]).Month - 1]
                               + " " + text;
                            formatter.FormatDegreeMinuteSecond(Convert.ToDouble(amritSiddhiEnds[i]), out text);
                            current = (DtType)amritSiddhiDates[i];
                            text = string.Format("{0:D2}", current.Day) + " " + MonthShortNames[current.Month - 1]
                               + " " + text;
                            if (text == endText)
                            {
                                skipStart = true;
                                continue;
                            }
                            else
                            {
                                skipStart = false;
                            }
                        }
                        // As in every loop, the row is written at the index that holds the end; an
                        // end at an index with no date is never reached, since that whole index is
                        // skipped.
                        current = (DtType)amritSiddhiDates[i];
                        formatter.FormatDegreeMinuteSecond(Convert.ToDouble(amritSiddhiEnds[i]), out text);
                        endText = text;
                        row = table.NewRow();
                        serial = serial + 1;
                        row["MonthNo"] = current.Month;
                        row["Year"] = current.Year;
                        row["SNo"] = serial;
                        row["Type"] = 4;
                        row["Date"] = current.Day;
                        row["Time"] = startText + " - " + endText;
                        row["Day"] = WeekdayNames[Convert.ToInt32(amritSiddhiWeekdays[i])];
                        skipStart = false;
                        table.Rows.Add(row);
                    }
                }
            }
            // Dwipushkar entries become Type 5, headed in stage two by typeNames[4], part 4 of
            // TablesGoodYoga.
            for (int i = 0; i < dwipushkarCount; i++)
            {
                if (dwipushkarDates.Contains(i))
                {
                    if (skipStart == false && dwipushkarStarts.Contains(i))
                    {
                        if (current.Month != ((DtType)dwipushkarDates[i]).Month)
                        {
                            current = (DtType)dwipushkarDates[i];
                            serial = serial + 1;
                            row = table.NewRow();
                            row["MonthNo"] = current.Month;
                            row["Year"] = current.Year;
                            row["Type"] = 5;
                            row["SNo"] = serial;
                            row["Date"] = 0;
                            row["Time"] = "";
                            row["Day"] = "";
                            table.Rows.Add(row);
                        }
                        current = (DtType)dwipushkarDates[i];
                        formatter.FormatDegreeMinuteSecond(Convert.ToDouble(dwipushkarStarts[i]), out text);
                        startText = text;
                    }
                    // The start test and the end test are independent, so an index holding both a
                    // start and an end opens and closes a one-entry period in a single pass.
                    if (dwipushkarEnds.Contains(i))
                    {
                        if (dwipushkarStarts.Contains(i + 1))
                        {
                            formatter.FormatDegreeMinuteSecond(Convert.ToDouble(dwipushkarStarts[i + 1]), out text);
                            endText = string.Format("{0:D2}", ((DtType)dwipushkarDates[i + 1]).Day) + " " +
                              MonthShortNames[((DtType)dwipushkarDates[i + 1]).Month - 1]
                               + " " + text;
                            formatter.FormatDegreeMinuteSecond(Convert.ToDouble(dwipushkarEnds[i]), out text);
                            current = (DtType)dwipushkarDates[i];
                            text = string.Format("{0:D2}", current.Day) + " " + MonthShortNames[current.Month - 1]
                               + " " + text;
                            if (text == endText)
                            {
                                skipStart = true;
                                // continue leaves skipStart set for the next index of this loop.
                                // When this is the loop's last index, no further index is visited
                                // here and the flag is still set when the Type 6 loop begins.
                                continue;
                            }
                            else
                            {
                                skipStart = false;
                            }
                        }
                        current = (DtType)dwipushkarDates[i];
                        formatter.FormatDegreeMinuteSecond(Convert.ToDouble(dwipushkarEnds[i]), out text);
                        endText = text;
                        row = table.NewRow();
                        serial = serial + 1;
                        row["MonthNo"] = current.Month;
                        row["Year"] = current.Year;
                        row["SNo"] = serial;
                        row["Type"] = 5;
                        row["Date"] = current.Day;
                        row["Time"] = startText + " - " + endText;
                        row["Day"] = WeekdayNames[Convert.ToInt32(dwipushkarWeekdays[i])];
                        skipStart = false;
                        table.Rows.Add(row);
                    }
                }
            }
            // Tripushkar entries become Type 6, headed in stage two by typeNames[5], part 3 of
            // TablesGoodYoga.
            for (int i = 0; i < tripushkarCount; i++)
            {
                if (tripushkarDates.Contains(i))
                {
                    if (skipStart == false && tripushkarStarts.Contains(i))
                    {
                        if (current.Month != ((DtType)tripushkarDates[i]).Month)
                        {
                            current = (DtType)tripushkarDates[i];
                            serial = serial + 1;
                            row = table.NewRow();
                            row["MonthNo"] = current.Month;
                            row["Year"] = current.Year;
                            row["Type"] = 6;
                            row["SNo"] = serial;
                            row["Date"] = 0;
                            row["Time"] = "";
                            row["Day"] = "";
                            table.Rows.Add(row);
                        }
                        current = (DtType)tripushkarDates[i];
                        formatter.FormatDegreeMinuteSecond(Convert.ToDouble(tripushkarStarts[i]), out text);
                        startText = text;
                    }
                    // Ends are checked even when the start was skipped, which is how the second
                    // half of a merged pair gets its row written.
                    if (tripushkarEnds.Contains(i))
                    {
                        if (tripushkarStarts.Contains(i + 1))
                        {
                            formatter.FormatDegreeMinuteSecond(Convert.ToDouble(tripushkarStarts[i + 1]), out text);
                            endText = string.Format("{0:D2}", ((DtType)tripushkarDates[i + 1]).Day) + " " +
                              MonthShortNames[((DtType)tripushkarDates[i + 1]).Month - 1]
                               + " " + text;
                            formatter.FormatDegreeMinuteSecond(Convert.ToDouble(tripushkarEnds[i]), out text);
                            current = (DtType)tripushkarDates[i];
                            text = string.Format("{0:D2}", current.Day) + " " + MonthShortNames[current.Month - 1]
                               + " " + text;
                            // A match here also means the next index's header check is skipped
                            // together with its start, so a merged period that reaches into a new
                            // month adds no header row, while the merged row carries the later
                            // month in MonthNo.
                            if (text == endText)
                            {
                                skipStart = true;
                                continue;
                            }
                            else
                            {
                                skipStart = false;
                            }
                        }
                        // current is taken from this index before the row is filled, so Date,
                        // MonthNo and Year always describe the entry whose end is printed.
                        current = (DtType)tripushkarDates[i];
                        formatter.FormatDegreeMinuteSecond(Convert.ToDouble(tripushkarEnds[i]), out text);
                        endText = text;
                        row = table.NewRow();
                        serial = serial + 1;
                        row["MonthNo"] = current.Month;
                        row["Year"] = current.Year;
                        row["SNo"] = serial;
                        row["Type"] = 6;
                        row["Date"] = current.Day;
                        row["Time"] = startText + " - " + endText;
                        row["Day"] = WeekdayNames[Convert.ToInt32(tripushkarWeekdays[i])];
                        skipStart = false;
                        table.Rows.Add(row);
                    }
                }
            }
            // Guru pushya entries become Type 7, headed in stage two by typeNames[6], part 1 of
            // PanchOthersYogaNm.
            for (int i = 0; i < guruPushyaCount; i++)
            {
                if (guruPushyaDates.Contains(i))
                {
                    if (skipStart == false && guruPushyaStarts.Contains(i))
                    {
                        if (current.Month != ((DtType)guruPushyaDates[i]).Month)
                        {
                            current = (DtType)guruPushyaDates[i];
                            serial = serial + 1;
                            row = table.NewRow();
                            row["MonthNo"] = current.Month;
                            row["Year"] = current.Year;
                            row["Type"] = 7;
                            row["SNo"] = serial;
                            row["Date"] = 0;
                            row["Time"] = "";
                            row["Day"] = "";
                            table.Rows.Add(row);
                        }
                        current = (DtType)guruPushyaDates[i];
                        formatter.FormatDegreeMinuteSecond(Convert.ToDouble(guruPushyaStarts[i]), out text);
                        startText = text;
                    }
                    // End handling is the same as in the loops above; only the Type value 7 and
                    // the source tables differ.
                    if (guruPushyaEnds.Contains(i))
                    {
                        if (guruPushyaStarts.Contains(i + 1))
                        {
                            formatter.FormatDegreeMinuteSecond(Convert.ToDouble(guruPushyaStarts[i + 1]), out text);
                            endText = string.Format("{0:D2}", ((DtType)guruPushyaDates[i + 1]).Day) + " " +
                              MonthShortNames[((DtType)guruPushyaDates[i + 1]).Month - 1]
                               + " " + text;
                            formatter.FormatDegreeMinuteSecond(Convert.ToDouble(guruPushyaEnds[i]), out text);
                            current = (DtType)guruPushyaDates[i];
                            text = string.Format("{0:D2}", current.Day) + " " + MonthShortNames[current.Month - 1]
                               + " " + text;
                            // The two strings compared here are built from the two entries' own
                            // dates, so equal times on different days never merge.
                            if (text == endText)
                            {
                                skipStart = true;
                                continue;
                            }
                            else
                            {
                                skipStart = false;
                            }
                        }
                        // From here the row write matches every other loop: one new SNo, Type 7,
                        // the ending entry's date and weekday, and the start - end text.
                        current = (DtType)guruPushyaDates[i];
                        formatter.FormatDegreeMinuteSecond(Convert.ToDouble(guruPushyaEnds[i]), out text);
                        endText = text;
                        row = table.NewRow();
                        serial = serial + 1;
                        row["MonthNo"] = current.Month;
                        row["Year"] = current.Year;
                        row["SNo"] = serial;
                        row["Type"] = 7;
                        row["Date"] = current.Day;
                        row["Time"] = startText + " - " + endText;
                        row["Day"] = WeekdayNames[Convert.ToInt32(guruPushyaWeekdays[i])];
                        skipStart = false;
                        table.Rows.Add(row);
                    }
                }
            }
            // Ravi pushya results become Type 8, the last type. Its heading is typeNames[7], and
            // filling a page with its last row starts no new page.
            for (int i = 0; i < raviPushyaCount; i++)
            {
                if (raviPushyaDates.Contains(i))
                {
                    if (skipStart == false && raviPushyaStarts.Contains(i))
                    {
                        // As in the other loops, a Type 8 header row is written only when this
                        // start's month differs from the last entry handled by any loop, including
                        // the Type 7 loop.
                        if (current.Month != ((DtType)raviPushyaDates[i]).Month)
                        {
                            current = (DtType)raviPushyaDates[i];
                            serial = serial + 1;
                            row = table.NewRow();
                            row["MonthNo"] = current.Month;
                            row["Year"] = current.Year;
                            row["Type"] = 8;
                            row["SNo"] = serial;
                            row["Date"] = 0;
                            row["Time"] = "";
                            row["Day"] = "";
                            table.Rows.Add(row);
                        }
                        current = (DtType)raviPushyaDates[i];
                        formatter.FormatDegreeMinuteSecond(Convert.ToDouble(raviPushyaStarts[i]), out text);
                        startText = text;
                    }
                    if (raviPushyaEnds.Contains(i))
                    {
                        if (raviPushyaStarts.Contains(i + 1))
                        {
                            formatter.FormatDegreeMinuteSecond(Convert.ToDouble(raviPushyaStarts[i + 1]), out text);
                            endText = string.Format("{0:D2}", ((DtType)raviPushyaDates[i + 1]).Day) + " " +
                              MonthShortNames[((DtType)raviPushyaDates[i + 1]).Month - 1]
                               + " " + text;
                            formatter.FormatDegreeMinuteSecond(Convert.ToDouble(raviPushyaEnds[i]), out text);
                            current = (DtType)raviPushyaDates[i];
                            text = string.Format("{0:D2}", current.Day) + " " + MonthShortNames[current.Month - 1]
                               + " " + text;
                            if (text == endText)
                            {
                                skipStart = true;
                                continue;
                            }
                            else
                            {
                                skipStart = false;
                            }
                        }
                        // current is reloaded from this index so the row's date fields follow the
                        // ending entry even when the comparison above was skipped because index i
                        // + 1 had no start.
                        current = (DtType)raviPushyaDates[i];
                        formatter.FormatDegreeMinuteSecond(Convert.ToDouble(raviPushyaEnds[i]), out text);
                        endText = text;
                        row = table.NewRow();
                        serial = serial + 1;
                        row["MonthNo"] = current.Month;
                        row["Year"] = current.Year;
                        row["SNo"] = serial;
                        row["Type"] = 8;
                        row["Date"] = current.Day;
                        row["Time"] = startText + " - " + endText;
                        row["Day"] = WeekdayNames[Convert.ToInt32(raviPushyaWeekdays[i])];
                        skipStart = false;
                        // Every row added bumps serial once, so after this loop SNo values are
                        // unique and the last row added has SNo equal to table.Rows.Count.
                        table.Rows.Add(row);
                    }
                }
            }
            // Each table row takes one slot and each type heading takes one more. So the slot
            // count is the row count plus one heading for each type that has rows. Example: 92
            // table rows spread over all eight types give 100 slots.
            int typeCount = 8;
            serial = table.Rows.Count + table.DefaultView.ToTable(true, "Type").Rows.Count;
            int totalSlots = serial;
            // The report is planned as three pages. The first two get floor(totalSlots / 3) slots
            // each, and the third gets what is left (see the pageIndex == 3 step). Example: 100
            // slots give 33, 33 and 34. Under 15 slots a page would hold fewer than five, leaving
            // a column grid with no rows, so the whole report is planned as one page.
            int pageSlots = totalSlots < 15 ? totalSlots : Convert.ToInt32(Math.Floor((totalSlots / 3D)));
            // Every page has five column grids; columnCount also sets how many page columns the
            // title, the rules and the header labels span or repeat over.
            int columnCount = 5;
            // columnSlots is the smallest slot count any column gets on this page. The remainder,
            // pageSlots - 5 × columnSlots, is always from 0 to 4 and is shared out one slot each
            // to the leftmost columns. Example: 33 slots give columnSlots 6 and a remainder of 3.
            int columnSlots = Convert.ToInt32(Math.Floor((pageSlots / 5D)));
            int rows1 = 0;
            int rows2 = 0;
            int rows3 = 0;
            int rows4 = 0;
            int rows5 = 0;
            // When the remainder is 0 all five columns get columnSlots. Otherwise column k (1 to
            // 5) gets one extra slot when the remainder exceeds k - 1, so 33 slots become 7, 7, 7,
            // 6, 6, which add back to 33. With 0 slots every column gets 0 rows.
            if (pageSlots == columnSlots * columnCount)
            {
                rows5 = columnSlots;
                rows4 = columnSlots;
                rows3 = columnSlots;
                rows2 = columnSlots;
                rows1 = columnSlots;
            }
            else
            {
                // Example with 12 slots: columnSlots is 2 and the remainder 2, so only the first
                // two tests add one, giving 3, 3, 2, 2, 2.
                if ((pageSlots - ((columnSlots * columnCount))) > 0)
                {
                    rows1 = columnSlots + 1;
                }
                else
                {
                    rows1 = columnSlots;
                }
                if ((pageSlots - ((columnSlots * columnCount) + 1)) > 0)
                {
                    rows2 = columnSlots + 1;
                }
                else
                {
                    rows2 = columnSlots;
                }
                if ((pageSlots - ((columnSlots * columnCount) + 2)) > 0)
                {
                    rows3 = columnSlots + 1;
                }
                else
                {
                    rows3 = columnSlots;
                }
                if ((pageSlots - ((columnSlots * columnCount) + 3)) > 0)
                {
                    rows4 = columnSlots + 1;
                }
                else
                {
                    rows4 = columnSlots;
                }
                // The remainder is at most 4, so this test never passes and rows5 always equals
                // columnSlots; the fifth column is never longer than any other.
                if ((pageSlots - ((columnSlots * columnCount) + 4)) > 0)
                {
                    rows5 = columnSlots + 1;
                }
                else
                {
                    rows5 = columnSlots;
                }
            }

            // A page opens with StartPage, a BaseOffset reset and SetPageScale, and only then are
            // the margins and scales read. The same sequence is repeated for every later page in
            // three places further down, so a change to it must be made in all four.
            double leftMargin = 0;
            double rightMargin = 0;
            double bottomMargin = 0;
            double scaledLeft = 0;
            double scaledTop = 0;
            leftMargin = left; rightMargin = right; bottomMargin = bottom; StartPage();
            // Only the left and top margins go through ScaleHorizontal and ScaleVertical; the
            // right and bottom margins are used as passed in.
            BaseOffset = 0; SetPageScale(pageWidth, pageHeight); scaledLeft = ScaleHorizontal(leftMargin);
            scaledTop = ScaleVertical(top); double fontScale = 0;
            // fontScale is the smaller of the two scales, so text grows no faster than the tighter
            // direction allows. Example: HorizontalScale 1.2 and VerticalScale 0.9 give 0.9.
            fontScale = HorizontalScale; if (HorizontalScale > VerticalScale) fontScale = VerticalScale; if ((ChartType != 0) && (ChartType != 11))
            {
                // Each size is cast to int, which drops the fraction. Example: BaseSize 12,
                // Padding 0 and fontScale 0.9 give SmallFontSize2 = 11 × 0.9 = 9.9, stored as 9.
                SmallFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale); TitleFontSize = (int)(
                   (TitleFontBase + 2 + Padding) * fontScale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * fontScale); CellFontSize = (int)(
                   (BaseSize - 5 + Padding) * fontScale);
            }
            else
            {
                // ChartType 0 and 11 take a smaller title size and base CellFontSize on
                // ValueBaseSize instead of BaseSize.
                SmallFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale); TitleFontSize = (int)(
                   (TitleFontBase - 1 + Padding) * fontScale);
                TitleFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale); CellFontSize = (int)(
                   (ValueBaseSize - 1 + Padding) * fontScale);
            }

            // These locals are reused for every element built; each element gets a fresh object
            // through new before it is filled and added, so no element is shared between two
            // parents.
            TextBlock textBlock = null;
            Run run = null;
            StackPanel headerPanel = null;
            Border cell = null;
            Border line = null;
            Border frame = null;
            int[] ruleColumns = null;

            // pageGrid is one page's layout: five equal columns of 128 × HorizontalScale. Its rows
            // are added one at a time: rows 0 and 1 take the title, row 2 the column headings, row
            // 3 the five column grids.
            Grid pageGrid = new Grid();
            pageGrid.Width = pageWidth * WidthScale;
            pageGrid.Height = pageHeight * HeightScale;
            ColumnDefinition column = new ColumnDefinition();
            column.Width = new GridLength(128 * HorizontalScale);
            pageGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(128 * HorizontalScale);
            pageGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(128 * HorizontalScale);
            pageGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(128 * HorizontalScale);
            pageGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(128 * HorizontalScale);
            pageGrid.ColumnDefinitions.Add(column);
            // rowIndex starts at -1 so each Add followed by ++ leaves it on the new row's index.
            // The title uses rowIndex - 1 and the rules use rowIndex - 1 and rowIndex + 1 relative
            // to that, so the order of these adds matters.
            int rowIndex = -1;
            pageGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            pageGrid.RowDefinitions[0].Height = new GridLength(18 * VerticalScale);
            // pageFrame holds the viewbox inside the page margins; the viewbox scales the framed
            // pageGrid uniformly to fit, keeping its width to height ratio, and aligns it to the
            // left.
            Grid pageFrame = new Grid();
            pageFrame.RowDefinitions.Add(new RowDefinition());
            pageFrame.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            // pageFrame is as large as pageGrid, with the scaled left and top margins around it.
            pageFrame.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            pageFrame.Width = pageWidth * WidthScale;
            pageFrame.Height = pageHeight * HeightScale;
            pageFrame.HorizontalAlignment = HorizontalAlignment.Stretch;

            // The viewbox sits in the single cell of pageFrame; it gets its child only when the
            // page is finished.
            Grid.SetRow(viewbox, 0); Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Uniform;

            pageGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;

            pageGrid.RowDefinitions[1].Height = new GridLength(18 * VerticalScale);

            // The title text depends on ChartType: 0 and 11 keep the English title, and any other
            // value switches to the alternate title string.
            text = "SarvarthSiddhi and Other Yogas";
            if ((ChartType != 0) && (ChartType != 11))
            {
                text = "lokZFkZflf¯ ,oa vU; ;¨x";
            }
            // For the alternate title the text goes into a Run in Fonts.LabelFont; for ChartType 0
            // and 11 it is set on the TextBlock in Fonts.NumberFont. Either way it starts in row
            // 0, spans two rows and all five columns, and is centred.
            if ((ChartType != 0) && (ChartType != 11))
            {
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(textBlock, rowIndex - 1);
                Grid.SetRowSpan(textBlock, 2);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, columnCount);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                run = new Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.LabelFont;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run.FontWeight = FontWeights.Bold;
                run.Text = text;
                textBlock.Inlines.Add(run);
                pageGrid.Children.Add(textBlock);
            }
            else
            {
                textBlock = new TextBlock();
                textBlock.FontSize = TitleFontSize;
                textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                textBlock.FontFamily = Fonts.NumberFont;
                textBlock.FontWeight = FontWeights.Bold;
                Grid.SetRow(textBlock, rowIndex - 1);
                Grid.SetRowSpan(textBlock, 2);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, columnCount);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = text;
                pageGrid.Children.Add(textBlock);
            }

            pageGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;

            // Row 2 holds the column headings at a fixed 16 × VerticalScale.
            pageGrid.RowDefinitions[2].Height = new GridLength(16 * VerticalScale);

            // Latitudes, a class member, is overwritten with the three column labels: part 0 of
            // PrnPanchRpt4, part 2 of lGhatak and part 0 of Time, in the same left-to-right order
            // as the date, weekday and time cells below them.
            Latitudes = new string[] {
               ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0],
               ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[2],
               ChartData.SplitResourceText(LanguageResources.GetString("Time"), ref LanguageResources)[0] };
            // Each of the five page columns gets its own copy of the labels, since each holds a
            // full column grid of its own.
            for (int col = 0; col < columnCount; col++)
            {
                headerPanel = new StackPanel();
                headerPanel.Orientation = Orientation.Horizontal;
                headerPanel.VerticalAlignment = VerticalAlignment.Stretch;

                Grid.SetRow(headerPanel, rowIndex);
                Grid.SetColumn(headerPanel, col);

                for (int k = 0; k < Latitudes.Length; k++)
                {
                    textBlock = new TextBlock();
                    textBlock.FontSize = TitleFontSize2;
                    textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                    textBlock.FontFamily = Fonts.LabelFont;
                    textBlock.FontWeight = FontWeights.Bold;
                    textBlock.Margin = new Thickness(5, 0, 0, 0);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Text = Latitudes[k] + " ";
                    // The second label gets three trailing spaces instead of one, which pushes the
                    // third label further to the right in the horizontal StackPanel.
                    if (k == 1)
                    {
                        textBlock.Text = Latitudes[k] + "   ";
                    }
                    headerPanel.Children.Add(textBlock);
                }

                pageGrid.Children.Add(headerPanel);
            }
            // Row 3 keeps the default RowDefinition height of one star, so the column grids take
            // whatever height is left under the fixed title and heading rows.
            pageGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;

            // Each column grid has sub-columns of 20, 38 and 70 × HorizontalScale for date,
            // weekday and time; 20 + 38 + 70 = 128, the width of one page column. Its rows1 rows
            // are created up front and each slot fills the next one.
            Grid columnGrid1 = new Grid();
            column = new ColumnDefinition();
            column.Width = new GridLength(20 * HorizontalScale);
            columnGrid1.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * HorizontalScale);
            columnGrid1.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(70 * HorizontalScale);
            columnGrid1.ColumnDefinitions.Add(column);
            // Rows added here default to star height, so period rows share the grid's height
            // equally, while type and month headings later fix their own row at 16 ×
            // VerticalScale.
            for (int k = 0; k < rows1; k++)
            {
                columnGrid1.RowDefinitions.Add(new RowDefinition());
            }

            // columnGrid2 to columnGrid5 repeat the same layout with rows2 to rows5 rows.
            Grid columnGrid2 = new Grid();
            column = new ColumnDefinition();
            column.Width = new GridLength(20 * HorizontalScale);
            columnGrid2.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * HorizontalScale);
            columnGrid2.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(70 * HorizontalScale);
            columnGrid2.ColumnDefinitions.Add(column);
            for (int k = 0; k < rows2; k++)
            {
                columnGrid2.RowDefinitions.Add(new RowDefinition());
            }

            Grid columnGrid3 = new Grid();
            column = new ColumnDefinition();
            column.Width = new GridLength(20 * HorizontalScale);
            columnGrid3.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * HorizontalScale);
            columnGrid3.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(70 * HorizontalScale);
            columnGrid3.ColumnDefinitions.Add(column);
            for (int k = 0; k < rows3; k++)
            {
                columnGrid3.RowDefinitions.Add(new RowDefinition());
            }

            Grid columnGrid4 = new Grid();
            column = new ColumnDefinition();
            column.Width = new GridLength(20 * HorizontalScale);
            columnGrid4.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * HorizontalScale);
            columnGrid4.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(70 * HorizontalScale);
            columnGrid4.ColumnDefinitions.Add(column);
            for (int k = 0; k < rows4; k++)
            {
                columnGrid4.RowDefinitions.Add(new RowDefinition());
            }

            Grid columnGrid5 = new Grid();
            column = new ColumnDefinition();
            column.Width = new GridLength(20 * HorizontalScale);
            columnGrid5.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * HorizontalScale);
            columnGrid5.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(70 * HorizontalScale);
            columnGrid5.ColumnDefinitions.Add(column);
            for (int k = 0; k < rows5; k++)
            {
                columnGrid5.RowDefinitions.Add(new RowDefinition());
            }

            // All five grids are given row rowIndex (3) and page columns 0 to 4 now, but each is
            // added to pageGrid only once it fills.
            Grid.SetRow(columnGrid1, rowIndex); Grid.SetColumn(columnGrid1, 0);
            Grid.SetRow(columnGrid2, rowIndex); Grid.SetColumn(columnGrid2, 1);
            Grid.SetRow(columnGrid3, rowIndex); Grid.SetColumn(columnGrid3, 2);
            Grid.SetRow(columnGrid4, rowIndex); Grid.SetColumn(columnGrid4, 3);
            Grid.SetRow(columnGrid5, rowIndex); Grid.SetColumn(columnGrid5, 4);

            // Stage two state: currentType is the Type whose heading was drawn last, columnIndex
            // (0 to 4) picks columnGrid1 to columnGrid5, slotRow is the next free row in that
            // grid, and pageIndex counts pages from 1.
            int currentType = 0;
            int columnIndex = 0;
            // monthNo restarts at 0, so the first row drawn always counts as a month change.
            monthNo = 0;
            int slotRow = 0;
            int pageIndex = 1;

            // typeNames[n - 1] is the heading for Type n. The resource parts are read out of
            // order: TablesGoodYoga parts 0, 1, 2, 5, 4, 3, then PanchOthersYogaNm parts 1 and 0.
            string[] typeNames = new string[] {
               ChartData.SplitResourceText(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[0],
               ChartData.SplitResourceText(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[1],
               ChartData.SplitResourceText(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[2],
               ChartData.SplitResourceText(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[5],
               ChartData.SplitResourceText(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[4],
               ChartData.SplitResourceText(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[3],
               ChartData.SplitResourceText(LanguageResources.GetString("PanchOthersYogaNm"), ref LanguageResources)[1],
               ChartData.SplitResourceText(LanguageResources.GetString("PanchOthersYogaNm"), ref LanguageResources)[0] };

            // Types are taken in order 1 to 8. A type with no rows adds no heading, which matches
            // the distinct Type count used for totalSlots.
            for (int type = 1; type <= typeCount; type++)
            {
                // Select filters on Type and sorts by SNo, so one type's rows come back in the
                // order stage one added them.
                DataRow[] typeRows = table.Select("Type=" + type, "SNo ASC");

                for (int r = 0; r < typeRows.Length; r++)
                {
                    // A type heading is drawn before the first row of each type. It takes one slot
                    // on a path of its own, so it can itself fill a column or a page before that
                    // row is placed.
                    if (currentType != Convert.ToInt32(typeRows[r]["Type"]))
                    {
                        currentType = Convert.ToInt32(typeRows[r]["Type"]);
                        // The heading is a Border with half-unit top and bottom rules on the
                        // SectionColor background, spanning all three sub-columns of the column
                        // grid.
                        cell = new Border();
                        cell.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                        cell.BorderBrush = Brushes.Black;
                        cell.Background = new SolidColorBrush(ChartData.ChartColors.SectionColor);
                        cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                        textBlock = new TextBlock();
                        textBlock.FontSize = SmallFontSize2;
                        textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        textBlock.FontFamily = Fonts.LabelFont;
                        textBlock.FontWeight = FontWeights.Bold;
                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                        // currentType - 1 maps Types 1 to 8 onto typeNames 0 to 7.
                        textBlock.Text = typeNames[currentType - 1];
                        cell.Child = textBlock;
                        Grid.SetColumn(cell, 0);
                        Grid.SetRow(cell, slotRow);
                        Grid.SetColumnSpan(cell, 3);
                        // The heading row is fixed at 16 × VerticalScale. When slotRow reaches the
                        // column's row count, the grid is attached to pageGrid and filling moves
                        // to the next column from slot 0.
                        if (columnIndex == 0)
                        {
                            columnGrid1.RowDefinitions[slotRow].Height = new GridLength(16 * VerticalScale);
                            columnGrid1.Children.Add(cell);
                            slotRow++;
                            if (slotRow >= rows1)
                            {
                                slotRow = 0;
                                columnIndex++;
                                pageGrid.Children.Add(columnGrid1);
                            }
                        }
                        else if (columnIndex == 1)
                        {
                            columnGrid2.RowDefinitions[slotRow].Height = new GridLength(16 * VerticalScale);
                            columnGrid2.Children.Add(cell);
                            slotRow++;
                            if (slotRow >= rows2)
                            {
                                slotRow = 0;
                                columnIndex++;
                                pageGrid.Children.Add(columnGrid2);
                            }
                        }
                        else if (columnIndex == 2)
                        {
                            columnGrid3.RowDefinitions[slotRow].Height = new GridLength(16 * VerticalScale);
                            columnGrid3.Children.Add(cell);
                            slotRow++;
                            if (slotRow >= rows3)
                            {
                                slotRow = 0;
                                columnIndex++;
                                pageGrid.Children.Add(columnGrid3);
                            }
                        }
                        else if (columnIndex == 3)
                        {
                            columnGrid4.RowDefinitions[slotRow].Height = new GridLength(16 * VerticalScale);
                            columnGrid4.Children.Add(cell);
                            slotRow++;
                            if (slotRow >= rows4)
                            {
                                slotRow = 0;
                                columnIndex++;
                                pageGrid.Children.Add(columnGrid4);
                            }
                        }
                        else if (columnIndex == 4)
                        {
                            columnGrid5.RowDefinitions[slotRow].Height = new GridLength(16 * VerticalScale);
                            columnGrid5.Children.Add(cell);
                            slotRow++;
                            // The fifth column is full, so the page is done. Its rules and frame
                            // are drawn, the page is added to Page, and a fresh page is started
                            // while rows remain.
                            if (slotRow >= rows5)
                            {
                                slotRow = 0;
                                columnIndex = 0;
                                // The fifth grid is attached last, after grids 1 to 4, so all five
                                // are on pageGrid before any rule is drawn over them.
                                pageGrid.Children.Add(columnGrid5);

                                // The finished page gets rules at the top and bottom of the
                                // heading row 2, a bottom rule on row rowIndex - 1 (also row 2),
                                // and right-hand dividers on page columns 0 to 3.
                                line = new Border();
                                line.BorderThickness = new Thickness(0, 0, 0, 1);
                                line.CornerRadius = new CornerRadius(BorderRadius);
                                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                line.HorizontalAlignment = HorizontalAlignment.Stretch;
                                line.VerticalAlignment = VerticalAlignment.Top;
                                Grid.SetRow(line, 2); Grid.SetColumn(line, 0);
                                Grid.SetColumnSpan(line, columnCount);
                                pageGrid.Children.Add(line);

                                line = new Border();
                                line.BorderThickness = new Thickness(0, 0, 0, 1);
                                line.CornerRadius = new CornerRadius(BorderRadius);
                                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                line.HorizontalAlignment = HorizontalAlignment.Stretch;
                                line.VerticalAlignment = VerticalAlignment.Bottom;
                                Grid.SetRow(line, 2); Grid.SetColumn(line, 0);
                                Grid.SetColumnSpan(line, columnCount);
                                pageGrid.Children.Add(line);

                                line = new Border();
                                line.BorderThickness = new Thickness(0, 0, 0, 1);
                                line.CornerRadius = new CornerRadius(BorderRadius);
                                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                line.HorizontalAlignment = HorizontalAlignment.Stretch;
                                line.VerticalAlignment = VerticalAlignment.Bottom;
                                Grid.SetRow(line, rowIndex - 1);
                                Grid.SetColumn(line, 0);
                                Grid.SetColumnSpan(line, columnCount);
                                pageGrid.Children.Add(line);

                                // Dividers on columns 0 to 3 give four lines between the five page
                                // columns; each starts at row 2 and spans rowIndex - 1 = 2 rows,
                                // the heading row and the grid row.
                                ruleColumns = new int[] { 0, 1, 2, 3 };
                                for (int k = 0; k < ruleColumns.Length; k++)
                                {
                                    line = new Border();
                                    line.BorderThickness = new Thickness(1, 0, 0, 0);
                                    line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    line.HorizontalAlignment = HorizontalAlignment.Right;
                                    line.VerticalAlignment = VerticalAlignment.Stretch;
                                    Grid.SetRow(line, 2);
                                    Grid.SetColumn(line, ruleColumns[k]);
                                    Grid.SetRowSpan(line, rowIndex - 1);
                                    pageGrid.Children.Add(line);
                                }

                                // Without a rounded frame, straight outer lines are drawn: right
                                // and left edges from row 2 down, and a bottom rule under row
                                // rowIndex. Column 5 lies past the five defined columns, and WPF
                                // Grid places such a child in its last column, so the
                                // right-aligned line falls on the outer right edge.
                                if (RoundedFrame == false)
                                {
                                    line = new Border();
                                    line.BorderThickness = new Thickness(1, 0, 0, 0);
                                    line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    line.HorizontalAlignment = HorizontalAlignment.Right;
                                    line.VerticalAlignment = VerticalAlignment.Stretch;
                                    Grid.SetRow(line, 2); Grid.SetColumn(line, 5);
                                    Grid.SetRowSpan(line, rowIndex + 1);
                                    pageGrid.Children.Add(line);

                                    line = new Border();
                                    line.BorderThickness = new Thickness(1, 0, 0, 0);
                                    line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    line.HorizontalAlignment = HorizontalAlignment.Left;
                                    line.VerticalAlignment = VerticalAlignment.Stretch;
                                    Grid.SetRow(line, 2); Grid.SetColumn(line, 0);
                                    Grid.SetRowSpan(line, rowIndex + 1);
                                    pageGrid.Children.Add(line);

                                    line = new Border();
                                    line.BorderThickness = new Thickness(0, 0, 0, 1);
                                    line.CornerRadius = new CornerRadius(BorderRadius);
                                    line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    line.HorizontalAlignment = HorizontalAlignment.Stretch;
                                    line.VerticalAlignment = VerticalAlignment.Bottom;
                                    Grid.SetRow(line, rowIndex); Grid.SetColumn(line, 0);
                                    Grid.SetColumnSpan(line, columnCount);
                                    pageGrid.Children.Add(line);
                                }

                                // The frame gets a full outline with rounded corners only when
                                // RoundedFrame is set; otherwise it is a Border with no thickness
                                // set and only holds pageGrid.
                                frame = new Border();
                                if (RoundedFrame == true)
                                {
                                    frame.BorderThickness = new Thickness(1, 1, 1, 1);
                                    frame.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    frame.CornerRadius = new CornerRadius(BorderRadius);
                                }

                                // These helpers run last, after the column grids and lines are on
                                // pageGrid and before pageGrid is wrapped in the frame.
                                AddRangeRowRules(ref pageGrid, 2, 2, rowIndex);
                                AddVerticalRulesAt(ref pageGrid, 1, new int[] { 0, 2, 4 }, rowIndex);

                                // Wrapping order is pageGrid into frame, frame into viewbox,
                                // viewbox into pageFrame, and pageFrame onto Page, all before any
                                // page numbering or AddCurrentPage call.
                                frame.Child = pageGrid;
                                viewbox.Child = frame;
                                pageFrame.Children.Add(viewbox);
                                Page.Children.Add(pageFrame);

                                // A heading is always followed by its type's first row, so a new
                                // page is started even in the last type.
                                if (type < typeCount || r < typeRows.Length)
                                {
                                    // In preview mode, reaching MaxPages ends the whole method
                                    // here: the remaining rows are not laid out and the ActiveSet
                                    // reset at the end of the method does not run. Below the limit
                                    // only PageNumber2 advances.
                                    if (PreviewMode == true)
                                    {
                                        if (MaxPages == PageNumber2)
                                        {
                                            return;
                                        }
                                        else
                                        {
                                            PageNumber2 = PageNumber2 + 1;
                                        }
                                    }
                                    else
                                    {
                                        // Outside preview, PageNumber and PageNumber2 advance
                                        // around AddCurrentPage, and the new page is labelled
                                        // PageLabelPrefix + "-[" + PageNumber2 + "]"; with prefix
                                        // P and PageNumber2 now 2, that gives P-[2].
                                        PageNumber = PageNumber + 1; AddCurrentPage(); PageNumber2 = PageNumber2 + 1;
                                        PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
                                    }

                                    // pageIndex counts the page about to be built, so it is 2 on
                                    // the second page and 3 on the third.
                                    pageIndex = pageIndex + 1;

                                    // Only the step to the third page resizes: pageSlots becomes
                                    // totalSlots - 2 × pageSlots, the slots the first two pages
                                    // left. Example: 47 slots give pages of 15 and 15, then 17
                                    // split 4, 4, 3, 3, 3. Page 2 and any page after the third
                                    // keep the sizes already in force.
                                    if (pageIndex == 3)
                                    {
                                        pageSlots = totalSlots - ((pageSlots * 3)) + pageSlots;
                                        columnSlots = Convert.ToInt32(Math.Floor((pageSlots / 5D)));
                                    }

                                    // Column sizes are recomputed from pageSlots by the same
                                    // remainder rule as for the first page.
                                    if (pageSlots == columnSlots * columnCount)
                                    {
                                        rows5 = columnSlots;
                                        rows4 = columnSlots;
                                        rows3 = columnSlots;
                                        rows2 = columnSlots;
                                        rows1 = columnSlots;
                                    }
                                    else
                                    {
                                        if ((pageSlots - ((columnSlots * columnCount))) > 0)
                                        {
                                            rows1 = columnSlots + 1;
                                        }
                                        else
                                        {
                                            rows1 = columnSlots;
                                        }
                                        if ((pageSlots - ((columnSlots * columnCount) + 1)) > 0)
                                        {
                                            rows2 = columnSlots + 1;
                                        }
                                        else
                                        {
                                            rows2 = columnSlots;
                                        }
                                        if ((pageSlots - ((columnSlots * columnCount) + 2)) > 0)
                                        {
                                            rows3 = columnSlots + 1;
                                        }
                                        else
                                        {
                                            rows3 = columnSlots;
                                        }
                                        if ((pageSlots - ((columnSlots * columnCount) + 3)) > 0)
                                        {
                                            rows4 = columnSlots + 1;
                                        }
                                        else
                                        {
                                            rows4 = columnSlots;
                                        }
                                        if ((pageSlots - ((columnSlots * columnCount) + 4)) > 0)
                                        {
                                            rows5 = columnSlots + 1;
                                        }
                                        else
                                        {
                                            rows5 = columnSlots;
                                        }
                                    }

                                    // The new page is built exactly like the first: title, heading
                                    // labels, then five empty column grids sized with the new row
                                    // counts.
                                    text = "SarvarthSiddhi and Other Yogas";
                                    if ((ChartType != 0) && (ChartType != 11))
                                    {
                                        text = "lokZFkZflf¯ ,oa vU; ;¨x";
                                    }

                                    // Same page start sequence as for the first page: StartPage,
                                    // BaseOffset reset and SetPageScale before margins and font
                                    // sizes are read.
                                    leftMargin = left; rightMargin = right; bottomMargin = bottom; StartPage();
                                    BaseOffset = 0; SetPageScale(pageWidth, pageHeight); scaledLeft = ScaleHorizontal(leftMargin);
                                    scaledTop = ScaleVertical(top);
                                    fontScale = HorizontalScale; if (HorizontalScale > VerticalScale) fontScale = VerticalScale; if ((ChartType != 0)
                                       && (ChartType != 11))
                                    {
                                        SmallFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale);
                                        TitleFontSize = (int)(
                                           (TitleFontBase + 2 + Padding) * fontScale);
                                        TitleFontSize2 = (int)((BaseSize + 1 + Padding) * fontScale);
                                        CellFontSize = (int)(
                                           (BaseSize - 5 + Padding) * fontScale);
                                    }
                                    else
                                    {
                                        SmallFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale);
                                        TitleFontSize = (int)(
                                           (TitleFontBase - 1 + Padding) * fontScale);
                                        TitleFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale);
                                        CellFontSize = (int)(
                                           (ValueBaseSize - 1 + Padding) * fontScale);
                                    }

                                    // Reassigning pageGrid, pageFrame, viewbox and the column
                                    // grids leaves the finished page reachable only through Page.
                                    pageGrid = new Grid();
                                    pageGrid.Width = pageWidth * WidthScale;
                                    pageGrid.Height = pageHeight * HeightScale;
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(128 * HorizontalScale);
                                    pageGrid.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(128 * HorizontalScale);
                                    pageGrid.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(128 * HorizontalScale);
                                    pageGrid.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(128 * HorizontalScale);
                                    pageGrid.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(128 * HorizontalScale);
                                    pageGrid.ColumnDefinitions.Add(column);
                                    // rowIndex restarts at -1 so the new page's rows get indexes 0
                                    // to 3 again, which the rule placement at the next page end
                                    // relies on.
                                    rowIndex = -1;
                                    pageGrid.RowDefinitions.Add(new RowDefinition());
                                    rowIndex++;
                                    pageGrid.RowDefinitions[0].Height = new GridLength(18 * VerticalScale);
                                    pageFrame = new Grid();
                                    pageFrame.RowDefinitions.Add(new RowDefinition());
                                    pageFrame.ColumnDefinitions.Add(new ColumnDefinition());
                                    viewbox = new Viewbox();
                                    pageFrame.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
                                    pageFrame.Width = pageWidth * WidthScale;
                                    pageFrame.Height = pageHeight * HeightScale;
                                    pageFrame.HorizontalAlignment = HorizontalAlignment.Stretch;

                                    Grid.SetRow(viewbox, 0); Grid.SetColumn(viewbox, 0);
                                    viewbox.HorizontalAlignment = HorizontalAlignment.Left;
                                    viewbox.Stretch = Stretch.Uniform;

                                    pageGrid.RowDefinitions.Add(new RowDefinition());
                                    rowIndex++;

                                    pageGrid.RowDefinitions[1].Height = new GridLength(18 * VerticalScale);

                                    // Title placement matches the first page: ChartType 0 and 11
                                    // use a NumberFont TextBlock, other values a LabelFont Run.
                                    if ((ChartType != 0) && (ChartType != 11))
                                    {
                                        textBlock = new TextBlock();
                                        textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                        Grid.SetRow(textBlock, rowIndex - 1);
                                        Grid.SetRowSpan(textBlock, 2);
                                        Grid.SetColumn(textBlock, 0);
                                        Grid.SetColumnSpan(textBlock, columnCount);
                                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                                        run = new Run();
                                        run.FontSize = TitleFontSize;
                                        run.FontFamily = Fonts.LabelFont;
                                        run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                        run.FontWeight = FontWeights.Bold;
                                        run.Text = text;
                                        textBlock.Inlines.Add(run);
                                        pageGrid.Children.Add(textBlock);
                                    }
                                    else
                                    {
                                        textBlock = new TextBlock();
                                        textBlock.FontSize = TitleFontSize;
                                        textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                        textBlock.FontFamily = Fonts.NumberFont;
                                        textBlock.FontWeight = FontWeights.Bold;
                                        Grid.SetRow(textBlock, rowIndex - 1);
                                        Grid.SetRowSpan(textBlock, 2);
                                        Grid.SetColumn(textBlock, 0);
                                        Grid.SetColumnSpan(textBlock, columnCount);
                                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                                        textBlock.Text = text;
                                        pageGrid.Children.Add(textBlock);
                                    }

                                    pageGrid.RowDefinitions.Add(new RowDefinition());
                                    rowIndex++;

                                    pageGrid.RowDefinitions[2].Height = new GridLength(16 * VerticalScale);

                                    // The heading labels are read from the resources again for
                                    // each new page, in the same order as on the first page.
                                    Latitudes = new string[] {
                                       ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0],
                                       ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[2],
                                       ChartData.SplitResourceText(LanguageResources.GetString("Time"), ref LanguageResources)[0] };
                                    for (int col = 0; col < columnCount; col++)
                                    {
                                        headerPanel = new StackPanel();
                                        headerPanel.Orientation = Orientation.Horizontal;
                                        headerPanel.VerticalAlignment = VerticalAlignment.Stretch;
                                        Grid.SetRow(headerPanel, rowIndex);
                                        Grid.SetColumn(headerPanel, col);
                                        for (int k = 0; k < Latitudes.Length; k++)
                                        {
                                            textBlock = new TextBlock();
                                            textBlock.FontSize = TitleFontSize2;
                                            textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                            textBlock.FontFamily = Fonts.LabelFont;
                                            textBlock.FontWeight = FontWeights.Bold;
                                            textBlock.Margin = new Thickness(5, 0, 0, 0);
                                            // Heading labels on pages after the first are centred,
                                            // while the first page's labels are left-aligned.
                                            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                                            textBlock.VerticalAlignment = VerticalAlignment.Center;
                                            textBlock.Text = Latitudes[k] + " ";
                                            if (k == 1)
                                            {
                                                textBlock.Text = Latitudes[k] + "   ";
                                            }
                                            headerPanel.Children.Add(textBlock);
                                        }

                                        pageGrid.Children.Add(headerPanel);
                                    }
                                    pageGrid.RowDefinitions.Add(new RowDefinition());
                                    rowIndex++;

                                    // slotRow goes back to 0; columnIndex was already set to 0
                                    // when the fifth column filled.
                                    slotRow = 0;
                                    columnGrid1 = new Grid();
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(20 * HorizontalScale);
                                    columnGrid1.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(38 * HorizontalScale);
                                    columnGrid1.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(70 * HorizontalScale);
                                    columnGrid1.ColumnDefinitions.Add(column);
                                    for (int k = 0; k < rows1; k++)
                                    {
                                        columnGrid1.RowDefinitions.Add(new RowDefinition());
                                    }

                                    columnGrid2 = new Grid();
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(20 * HorizontalScale);
                                    columnGrid2.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(38 * HorizontalScale);
                                    columnGrid2.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(70 * HorizontalScale);
                                    columnGrid2.ColumnDefinitions.Add(column);
                                    for (int k = 0; k < rows2; k++)
                                    {
                                        columnGrid2.RowDefinitions.Add(new RowDefinition());
                                    }

                                    columnGrid3 = new Grid();
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(20 * HorizontalScale);
                                    columnGrid3.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(38 * HorizontalScale);
                                    columnGrid3.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(70 * HorizontalScale);
                                    columnGrid3.ColumnDefinitions.Add(column);
                                    for (int k = 0; k < rows3; k++)
                                    {
                                        columnGrid3.RowDefinitions.Add(new RowDefinition());
                                    }

                                    columnGrid4 = new Grid();
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(20 * HorizontalScale);
                                    columnGrid4.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(38 * HorizontalScale);
                                    columnGrid4.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(70 * HorizontalScale);
                                    columnGrid4.ColumnDefinitions.Add(column);
                                    for (int k = 0; k < rows4; k++)
                                    {
                                        columnGrid4.RowDefinitions.Add(new RowDefinition());
                                    }

                                    columnGrid5 = new Grid();
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(20 * HorizontalScale);
                                    columnGrid5.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(38 * HorizontalScale);
                                    columnGrid5.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(70 * HorizontalScale);
                                    columnGrid5.ColumnDefinitions.Add(column);
                                    for (int k = 0; k < rows5; k++)
                                    {
                                        columnGrid5.RowDefinitions.Add(new RowDefinition());
                                    }

                                    // The new grids sit in row 3 again. The heading that filled
                                    // the last page stays on it, so the type's first row goes into
                                    // slot 0 of the new columnGrid1.
                                    Grid.SetRow(columnGrid1, rowIndex); Grid.SetColumn(columnGrid1, 0);
                                    Grid.SetRow(columnGrid2, rowIndex); Grid.SetColumn(columnGrid2, 1);
                                    Grid.SetRow(columnGrid3, rowIndex); Grid.SetColumn(columnGrid3, 2);
                                    Grid.SetRow(columnGrid4, rowIndex); Grid.SetColumn(columnGrid4, 3);
                                    Grid.SetRow(columnGrid5, rowIndex); Grid.SetColumn(columnGrid5, 4);
                                }
                            }
                        }
                    }

                    // A row whose MonthNo differs from the last month drawn is shown as a month
                    // heading; other rows are shown as period rows. Only the month number is
                    // compared. Either way the row uses exactly one slot, which keeps the
                    // placement in step with totalSlots.
                    if (monthNo != Convert.ToInt32(typeRows[r]["MonthNo"]))
                    {
                        monthNo = Convert.ToInt32(typeRows[r]["MonthNo"]);
                        cell = new Border();
                        cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                        textBlock = new TextBlock();
                        textBlock.FontSize = SmallFontSize2;
                        textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        textBlock.FontFamily = Fonts.LabelFont;
                        textBlock.FontWeight = FontWeights.Bold;
                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                        // MonthNames is indexed by monthNo - 1, so month 1 uses entry 0;
                        // separatorText and the row's Year follow the name.
                        textBlock.Text = MonthNames[monthNo - 1] + separatorText + " " + typeRows[r]["Year"];
                        cell.BorderThickness = new Thickness(0, 0.25, 0, 0.25);
                        cell.BorderBrush = Brushes.Black;
                        cell.Child = textBlock;
                        Grid.SetColumn(cell, 0);
                        Grid.SetRow(cell, slotRow);
                        Grid.SetColumnSpan(cell, 3);
                        // Only the row height is set here; the cell itself is placed by the shared
                        // block after this if-else, which month headings reach and period rows
                        // skip.
                        if (columnIndex == 0)
                        {
                            columnGrid1.RowDefinitions[slotRow].Height = new GridLength(16 * VerticalScale);
                        }
                        else if (columnIndex == 1)
                        {
                            columnGrid2.RowDefinitions[slotRow].Height = new GridLength(16 * VerticalScale);
                        }
                        else if (columnIndex == 2)
                        {
                            columnGrid3.RowDefinitions[slotRow].Height = new GridLength(16 * VerticalScale);
                        }
                        else if (columnIndex == 3)
                        {
                            columnGrid4.RowDefinitions[slotRow].Height = new GridLength(16 * VerticalScale);
                        }
                        else if (columnIndex == 4)
                        {
                            columnGrid5.RowDefinitions[slotRow].Height = new GridLength(16 * VerticalScale);
                        }
                    }
                    else
                    {
                        // A period row fills three cells in the current grid's slotRow: the day of
                        // month in NumberFont at CellFontSize, the weekday name in LabelFont at
                        // SmallFontSize2, and the time span in NumberFont at CellFontSize.
                        cell = new Border();
                        cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                        textBlock = new TextBlock();
                        textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        textBlock.Margin = new Thickness(5, 0, 0, 0);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                        run = new Run();
                        // {0:D2} pads the day to two digits, so Date 7 prints as 07 and 23 as 23.
                        run.Text = string.Format("{0:D2}", Convert.ToInt32(typeRows[r]["Date"]));
                        run.FontFamily = Fonts.NumberFont;
                        run.FontSize = CellFontSize;
                        textBlock.Inlines.Add(run);
                        cell.Child = textBlock;
                        Grid.SetColumn(cell, 0);
                        Grid.SetRow(cell, slotRow);
                        // Each cell goes to the grid chosen by columnIndex, with the chain testing
                        // 0 to 4 in turn.
                        if (columnIndex == 0)
                        {
                            columnGrid1.Children.Add(cell);
                        }
                        else if (columnIndex == 1)
                        {
                            columnGrid2.Children.Add(cell);
                        }
                        else if (columnIndex == 2)
                        {
                            columnGrid3.Children.Add(cell);
                        }
                        else if (columnIndex == 3)
                        {
                            columnGrid4.Children.Add(cell);
                        }
                        else if (columnIndex == 4)
                        {
                            columnGrid5.Children.Add(cell);
                        }
                        // The weekday cell goes into sub-column 1 of the same slot.
                        cell = new Border();
                        cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                        textBlock = new TextBlock();
                        textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        textBlock.HorizontalAlignment =
                           HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                        run = new Run();
                        run.Text = typeRows[r]["Day"].ToString();
                        run.FontFamily = Fonts.LabelFont;
                        run.FontSize = SmallFontSize2;
                        textBlock.Inlines.Add(run);
                        cell.Child = textBlock;
                        Grid.SetColumn(cell, 1);
                        Grid.SetRow(cell, slotRow);
                        if (columnIndex == 0)
                        {
                            columnGrid1.Children.Add(cell);
                        }
                        else if (columnIndex == 1)
                        {
                            columnGrid2.Children.Add(cell);
                        }
                        else if (columnIndex == 2)
                        {
                            columnGrid3.Children.Add(cell);
                        }
                        else if (columnIndex == 3)
                        {
                            columnGrid4.Children.Add(cell);
                        }
                        else if (columnIndex == 4)
                        {
                            columnGrid5.Children.Add(cell);
                        }
                        // The time cell goes into sub-column 2, the widest of the three at 70 ×
                        // HorizontalScale.
                        cell = new Border();
                        cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                        textBlock = new TextBlock();
                        textBlock.FontSize = CellFontSize;
                        textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        textBlock.FontFamily = Fonts.NumberFont;
                        textBlock.HorizontalAlignment =
                           HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                        textBlock.Text = typeRows[r]["Time"].ToString();
                        cell.Child = textBlock;
                        Grid.SetColumn(cell, 2);
                        Grid.SetRow(cell, slotRow);
                        if (columnIndex == 0)
                        {
                            columnGrid1.Children.Add(cell);
                        }
                        else if (columnIndex == 1)
                        {
                            columnGrid2.Children.Add(cell);
                        }
                        else if (columnIndex == 2)
                        {
                            columnGrid3.Children.Add(cell);
                        }
                        else if (columnIndex == 3)
                        {
                            columnGrid4.Children.Add(cell);
                        }
                        else if (columnIndex == 4)
                        {
                            columnGrid5.Children.Add(cell);
                        }
                        // The slot advances only after all three cells are placed; filling the
                        // current column hands its grid to pageGrid and moves on to the next
                        // column.
                        if (columnIndex == 0)
                        {
                            slotRow++;
                            if (slotRow >= rows1)
                            {
                                slotRow = 0;
                                columnIndex++;
                                pageGrid.Children.Add(columnGrid1);
                            }
                        }
                        else if (columnIndex == 1)
                        {
                            slotRow++;
                            if (slotRow >= rows2)
                            {
                                slotRow = 0;
                                columnIndex++;
                                pageGrid.Children.Add(columnGrid2);
                            }
                        }
                        else if (columnIndex == 2)
                        {
                            slotRow++;
                            if (slotRow >= rows3)
                            {
                                slotRow = 0;
                                columnIndex++;
                                pageGrid.Children.Add(columnGrid3);
                            }
                        }
                        else if (columnIndex == 3)
                        {
                            slotRow++;
                            if (slotRow >= rows4)
                            {
                                slotRow = 0;
                                columnIndex++;
                                pageGrid.Children.Add(columnGrid4);
                            }
                        }
                        else if (columnIndex == 4)
                        {
                            // Fifth column full on the period path: the page is finished with the
                            // same rules, frame and wrapping as on the heading path.
                            slotRow++;
                            if (slotRow >= rows5)
                            {
                                slotRow = 0;
                                columnIndex = 0;
                                pageGrid.Children.Add(columnGrid5);

                                // Rules here match those on the heading path: top and bottom of
                                // row 2, a bottom rule on row rowIndex - 1, then the four
                                // dividers.
                                line = new Border();
                                line.BorderThickness = new Thickness(0, 0, 0, 1);
                                line.CornerRadius = new CornerRadius(BorderRadius);
                                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                line.HorizontalAlignment = HorizontalAlignment.Stretch;
                                line.VerticalAlignment = VerticalAlignment.Top;
                                Grid.SetRow(line, 2);
                                Grid.SetColumn(line, 0);
                                Grid.SetColumnSpan(line, columnCount);
                                pageGrid.Children.Add(line);

                                line = new Border();
                                line.BorderThickness = new Thickness(0, 0, 0, 1);
                                line.CornerRadius = new CornerRadius(BorderRadius);
                                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                line.HorizontalAlignment = HorizontalAlignment.Stretch;
                                line.VerticalAlignment = VerticalAlignment.Bottom;
                                Grid.SetRow(line, 2);
                                Grid.SetColumn(line, 0);
                                Grid.SetColumnSpan(line, columnCount);
                                pageGrid.Children.Add(line);

                                line = new Border();
                                line.BorderThickness = new Thickness(0, 0, 0, 1);
                                line.CornerRadius = new CornerRadius(BorderRadius);
                                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                line.HorizontalAlignment = HorizontalAlignment.Stretch;
                                line.VerticalAlignment = VerticalAlignment.Bottom;
                                Grid.SetRow(line, rowIndex - 1);
                                Grid.SetColumn(line, 0);
                                Grid.SetColumnSpan(line, columnCount);
                                pageGrid.Children.Add(line);

                                ruleColumns = new int[] { 0, 1, 2, 3 };
                                for (int k = 0; k < ruleColumns.Length; k++)
                                {
                                    line = new Border();
                                    line.BorderThickness = new Thickness(1, 0, 0, 0);
                                    line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    line.HorizontalAlignment = HorizontalAlignment.Right;
                                    line.VerticalAlignment = VerticalAlignment.Stretch;
                                    Grid.SetRow(line, 2);
                                    Grid.SetColumn(line, ruleColumns[k]);
                                    Grid.SetRowSpan(line, rowIndex - 1);
                                    pageGrid.Children.Add(line);
                                }

                                // The straight outer edges are drawn only without RoundedFrame, as
                                // on the heading path.
                                if (RoundedFrame == false)
                                {
                                    line = new Border();
                                    line.BorderThickness = new Thickness(1, 0, 0, 0);
                                    line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    line.HorizontalAlignment = HorizontalAlignment.Right;
                                    line.VerticalAlignment = VerticalAlignment.Stretch;
                                    Grid.SetRow(line, 2);
                                    Grid.SetColumn(line, 5);
                                    Grid.SetRowSpan(line, rowIndex + 1);
                                    pageGrid.Children.Add(line);

                                    line = new Border();
                                    line.BorderThickness = new Thickness(1, 0, 0, 0);
                                    line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    line.HorizontalAlignment = HorizontalAlignment.Left;
                                    line.VerticalAlignment = VerticalAlignment.Stretch;
                                    Grid.SetRow(line, 2);
                                    Grid.SetColumn(line, 0);
                                    Grid.SetRowSpan(line, rowIndex + 1);
                                    pageGrid.Children.Add(line);

                                    line = new Border();
                                    line.BorderThickness = new Thickness(0, 0, 0, 1);
                                    line.CornerRadius = new CornerRadius(BorderRadius);
                                    line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    line.HorizontalAlignment = HorizontalAlignment.Stretch;
                                    line.VerticalAlignment = VerticalAlignment.Bottom;
                                    Grid.SetRow(line, rowIndex);
                                    Grid.SetColumn(line, 0);
                                    Grid.SetColumnSpan(line, columnCount);
                                    pageGrid.Children.Add(line);
                                }

                                // The frame border with rounded corners is used only when
                                // RoundedFrame is set.
                                frame = new Border();
                                if (RoundedFrame == true)
                                {
                                    frame.BorderThickness = new Thickness(1, 1, 1, 1);
                                    frame.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    frame.CornerRadius = new CornerRadius(BorderRadius);
                                }

                                AddRangeRowRules(ref pageGrid, 2, 2, rowIndex);
                                AddVerticalRulesAt(ref pageGrid, 1, new int[] { 0, 2, 4 }, rowIndex);

                                // The page goes onto Page before the preview check below, so a
                                // preview cut-off here still shows the page just finished.
                                frame.Child = pageGrid;
                                viewbox.Child = frame;
                                pageFrame.Children.Add(viewbox);
                                Page.Children.Add(pageFrame);

                                // No new page follows the last row of the last type.
                                if (type < typeCount || r < typeRows.Length - 1)
                                {
                                    // Preview cut-off and numbering match the heading path: at
                                    // MaxPages the method returns, otherwise the counters advance.
                                    if (PreviewMode == true)
                                    {
                                        if (MaxPages == PageNumber2)
                                        {
                                            return;
                                        }
                                        else
                                        {
                                            PageNumber2 = PageNumber2 + 1;
                                        }
                                    }
                                    else
                                    {
                                        // The label key is the new PageNumber and its text the
                                        // prefix plus the bracketed PageNumber2.
                                        PageNumber = PageNumber + 1; AddCurrentPage(); PageNumber2 = PageNumber2 + 1;
                                        PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
                                    }

                                    pageIndex = pageIndex + 1;

                                    // Third-page resize by the same rule as on the heading path:
                                    // the slots left after the first two pages.
                                    if (pageIndex == 3)
                                    {
                                        pageSlots = totalSlots - ((pageSlots * 3)) + pageSlots;
                                        columnSlots = Convert.ToInt32(Math.Floor((pageSlots / 5D)));
                                    }

                                    if (pageSlots == columnSlots * columnCount)
                                    {
                                        rows5 = columnSlots;
                                        rows4 = columnSlots;
                                        rows3 = columnSlots;
                                        rows2 = columnSlots;
                                        rows1 = columnSlots;
                                    }
                                    else
                                    {
                                        if ((pageSlots - ((columnSlots * columnCount))) > 0)
                                        {
                                            rows1 = columnSlots + 1;
                                        }
                                        else
                                        {
                                            rows1 = columnSlots;
                                        }
                                        if ((pageSlots - ((columnSlots * columnCount) + 1)) > 0)
                                        {
                                            rows2 = columnSlots + 1;
                                        }
                                        else
                                        {
                                            rows2 = columnSlots;
                                        }
                                        if ((pageSlots - ((columnSlots * columnCount) + 2)) > 0)
                                        {
                                            rows3 = columnSlots + 1;
                                        }
                                        else
                                        {
                                            rows3 = columnSlots;
                                        }
                                        if ((pageSlots - ((columnSlots * columnCount) + 3)) > 0)
                                        {
                                            rows4 = columnSlots + 1;
                                        }
                                        else
                                        {
                                            rows4 = columnSlots;
                                        }
                                        if ((pageSlots - ((columnSlots * columnCount) + 4)) > 0)
                                        {
                                            rows5 = columnSlots + 1;
                                        }
                                        else
                                        {
                                            rows5 = columnSlots;
                                        }
                                    }

                                    // The title text is chosen again by ChartType for the new
                                    // page.
                                    text = "SarvarthSiddhi and Other Yogas";
                                    if ((ChartType != 0) && (ChartType != 11))
                                    {
                                        text = "lokZFkZflf¯ ,oa vU; ;¨x";
                                    }

                                    // Same page start sequence as for the first page, so the
                                    // scales and font sizes are refreshed before the new page's
                                    // elements are built.
                                    leftMargin = left; rightMargin = right; bottomMargin = bottom; StartPage();
                                    BaseOffset = 0; SetPageScale(pageWidth, pageHeight); scaledLeft = ScaleHorizontal(leftMargin);
                                    scaledTop = ScaleVertical(top);
                                    fontScale = HorizontalScale; if (HorizontalScale > VerticalScale) fontScale = VerticalScale; if ((ChartType != 0)
                                       && (ChartType != 11))
                                    {
                                        SmallFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale);
                                        TitleFontSize = (int)(
                                           (TitleFontBase + 2 + Padding) * fontScale);
                                        TitleFontSize2 = (int)((BaseSize + 1 + Padding) * fontScale);
                                        CellFontSize = (int)(
                                           (BaseSize - 5 + Padding) * fontScale);
                                    }
                                    else
                                    {
                                        SmallFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale);
                                        TitleFontSize = (int)(
                                           (TitleFontBase - 1 + Padding) * fontScale);
                                        TitleFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale);
                                        CellFontSize = (int)(
                                           (ValueBaseSize - 1 + Padding) * fontScale);
                                    }

                                    // A fresh pageGrid with five columns of 128 × HorizontalScale
                                    // starts the next page.
                                    pageGrid = new Grid();
                                    pageGrid.Width = pageWidth * WidthScale;
                                    pageGrid.Height = pageHeight * HeightScale;
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(128 * HorizontalScale);
                                    pageGrid.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(128 * HorizontalScale);
                                    pageGrid.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(128 * HorizontalScale);
                                    pageGrid.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(128 * HorizontalScale);
                                    pageGrid.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(128 * HorizontalScale);
                                    pageGrid.ColumnDefinitions.Add(column);
                                    rowIndex = -1;
                                    pageGrid.RowDefinitions.Add(new RowDefinition());
                                    rowIndex++;
                                    pageGrid.RowDefinitions[0].Height = new GridLength(18 * VerticalScale);
                                    pageFrame = new Grid();
                                    pageFrame.RowDefinitions.Add(new RowDefinition());
                                    pageFrame.ColumnDefinitions.Add(new ColumnDefinition());
                                    viewbox = new Viewbox();
                                    pageFrame.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
                                    pageFrame.Width = pageWidth * WidthScale;
                                    pageFrame.Height = pageHeight * HeightScale;
                                    pageFrame.HorizontalAlignment = HorizontalAlignment.Stretch;

                                    Grid.SetRow(viewbox, 0); Grid.SetColumn(viewbox, 0);
                                    viewbox.HorizontalAlignment = HorizontalAlignment.Left;
                                    viewbox.Stretch = Stretch.Uniform;

                                    pageGrid.RowDefinitions.Add(new RowDefinition());
                                    rowIndex++;

                                    pageGrid.RowDefinitions[1].Height = new GridLength(18 * VerticalScale);

                                    if ((ChartType != 0) && (ChartType != 11))
                                    {
                                        textBlock = new TextBlock();
                                        textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                        Grid.SetRow(textBlock, rowIndex - 1);
                                        Grid.SetRowSpan(textBlock, 2);
                                        Grid.SetColumn(textBlock, 0);
                                        Grid.SetColumnSpan(textBlock, columnCount);
                                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                                        run = new Run();
                                        run.FontSize = TitleFontSize;
                                        run.FontFamily = Fonts.LabelFont;
                                        run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                        run.FontWeight = FontWeights.Bold;
                                        run.Text = text;
                                        textBlock.Inlines.Add(run);
                                        pageGrid.Children.Add(textBlock);
                                    }
                                    else
                                    {
                                        textBlock = new TextBlock();
                                        textBlock.FontSize = TitleFontSize;
                                        textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                        textBlock.FontFamily = Fonts.NumberFont;
                                        textBlock.FontWeight = FontWeights.Bold;
                                        Grid.SetRow(textBlock, rowIndex - 1);
                                        Grid.SetRowSpan(textBlock, 2);
                                        Grid.SetColumn(textBlock, 0);
                                        Grid.SetColumnSpan(textBlock, columnCount);
                                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                                        textBlock.Text = text;
                                        pageGrid.Children.Add(textBlock);
                                    }

                                    pageGrid.RowDefinitions.Add(new RowDefinition());
                                    rowIndex++;

                                    pageGrid.RowDefinitions[2].Height = new GridLength(16 * VerticalScale);

                                    // The heading labels are reloaded from the resources for this
                                    // page as well.
                                    Latitudes = new string[] {
                                       ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0],
                                       ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[2],
                                       ChartData.SplitResourceText(LanguageResources.GetString("Time"), ref LanguageResources)[0] };
                                    for (int col = 0; col < columnCount; col++)
                                    {
                                        headerPanel = new StackPanel();
                                        headerPanel.Orientation = Orientation.Horizontal;
                                        headerPanel.VerticalAlignment = VerticalAlignment.Stretch;
                                        Grid.SetRow(headerPanel, rowIndex);
                                        Grid.SetColumn(headerPanel, col);
                                        for (int k = 0; k < Latitudes.Length; k++)
                                        {
                                            textBlock = new TextBlock();
                                            textBlock.FontSize = TitleFontSize2;
                                            textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                            textBlock.FontFamily = Fonts.LabelFont;
                                            textBlock.FontWeight = FontWeights.Bold;
                                            textBlock.Margin = new Thickness(5, 0, 0, 0);
                                            // As on other later pages, the labels are centred
                                            // rather than left-aligned.
                                            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                                            textBlock.VerticalAlignment = VerticalAlignment.Center;
                                            textBlock.Text = Latitudes[k] + " ";
                                            if (k == 1)
                                            {
                                                textBlock.Text = Latitudes[k] + "   ";
                                            }
                                            headerPanel.Children.Add(textBlock);
                                        }

                                        pageGrid.Children.Add(headerPanel);
                                    }
                                    pageGrid.RowDefinitions.Add(new RowDefinition());
                                    rowIndex++;

                                    // The new page's grids start empty at slot 0.
                                    slotRow = 0;
                                    columnGrid1 = new Grid();
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(20 * HorizontalScale);
                                    columnGrid1.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(38 * HorizontalScale);
                                    columnGrid1.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(70 * HorizontalScale);
                                    columnGrid1.ColumnDefinitions.Add(column);
                                    for (int k = 0; k < rows1; k++)
                                    {
                                        columnGrid1.RowDefinitions.Add(new RowDefinition());
                                    }

                                    columnGrid2 = new Grid();
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(20 * HorizontalScale);
                                    columnGrid2.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(38 * HorizontalScale);
                                    columnGrid2.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(70 * HorizontalScale);
                                    columnGrid2.ColumnDefinitions.Add(column);
                                    for (int k = 0; k < rows2; k++)
                                    {
                                        columnGrid2.RowDefinitions.Add(new RowDefinition());
                                    }

                                    columnGrid3 = new Grid();
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(20 * HorizontalScale);
                                    columnGrid3.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(38 * HorizontalScale);
                                    columnGrid3.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(70 * HorizontalScale);
                                    columnGrid3.ColumnDefinitions.Add(column);
                                    for (int k = 0; k < rows3; k++)
                                    {
                                        columnGrid3.RowDefinitions.Add(new RowDefinition());
                                    }

                                    columnGrid4 = new Grid();
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(20 * HorizontalScale);
                                    columnGrid4.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(38 * HorizontalScale);
                                    columnGrid4.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(70 * HorizontalScale);
                                    columnGrid4.ColumnDefinitions.Add(column);
                                    for (int k = 0; k < rows4; k++)
                                    {
                                        columnGrid4.RowDefinitions.Add(new RowDefinition());
                                    }

                                    columnGrid5 = new Grid();
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(20 * HorizontalScale);
                                    columnGrid5.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(38 * HorizontalScale);
                                    columnGrid5.ColumnDefinitions.Add(column);
                                    column = new ColumnDefinition();
                                    column.Width = new GridLength(70 * HorizontalScale);
                                    columnGrid5.ColumnDefinitions.Add(column);
                                    for (int k = 0; k < rows5; k++)
                                    {
                                        columnGrid5.RowDefinitions.Add(new RowDefinition());
                                    }

                                    // All five new grids sit in row 3 of the new pageGrid, waiting
                                    // to be attached as each fills.
                                    Grid.SetRow(columnGrid1, rowIndex); Grid.SetColumn(columnGrid1, 0);
                                    Grid.SetRow(columnGrid2, rowIndex); Grid.SetColumn(columnGrid2, 1);
                                    Grid.SetRow(columnGrid3, rowIndex); Grid.SetColumn(columnGrid3, 2);
                                    Grid.SetRow(columnGrid4, rowIndex); Grid.SetColumn(columnGrid4, 3);
                                    Grid.SetRow(columnGrid5, rowIndex); Grid.SetColumn(columnGrid5, 4);
                                }
                            }
                        }
                        // continue skips the shared placement block below, which only month
                        // headings use; that block would otherwise add the time cell to the grid a
                        // second time and advance slotRow again.
                        continue;
                    }

                    // Places the month heading cell built above and advances the slot, using the
                    // same column-filling rule as the other two paths.
                    if (columnIndex == 0)
                    {
                        columnGrid1.Children.Add(cell);
                        slotRow++;
                        if (slotRow >= rows1)
                        {
                            slotRow = 0;
                            columnIndex++;
                            pageGrid.Children.Add(columnGrid1);
                        }
                    }
                    else if (columnIndex == 1)
                    {
                        columnGrid2.Children.Add(cell);
                        slotRow++;
                        if (slotRow >= rows2)
                        {
                            slotRow = 0;
                            columnIndex++;
                            pageGrid.Children.Add(columnGrid2);
                        }
                    }
                    else if (columnIndex == 2)
                    {
                        columnGrid3.Children.Add(cell);
                        slotRow++;
                        if (slotRow >= rows3)
                        {
                            slotRow = 0;
                            columnIndex++;
                            pageGrid.Children.Add(columnGrid3);
                        }
                    }
                    else if (columnIndex == 3)
                    {
                        columnGrid4.Children.Add(cell);
                        slotRow++;
                        if (slotRow >= rows4)
                        {
                            slotRow = 0;
                            columnIndex++;
                            pageGrid.Children.Add(columnGrid4);
                        }
                    }
                    else if (columnIndex == 4)
                    {
                        // A month heading can also be what fills the fifth column, so this path
                        // needs its own page finish.
                        columnGrid5.Children.Add(cell);
                        slotRow++;
                        if (slotRow >= rows5)
                        {
                            slotRow = 0;
                            columnIndex = 0;
                            pageGrid.Children.Add(columnGrid5);

                            // Rules here match the other two paths: top and bottom of row 2, a
                            // bottom rule on row rowIndex - 1, then the dividers.
                            line = new Border();
                            line.BorderThickness = new Thickness(0, 0, 0, 1);
                            line.CornerRadius = new CornerRadius(BorderRadius);
                            line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                            line.HorizontalAlignment = HorizontalAlignment.Stretch;
                            line.VerticalAlignment = VerticalAlignment.Top;
                            Grid.SetRow(line, 2);
                            Grid.SetColumn(line, 0);
                            Grid.SetColumnSpan(line, columnCount);
                            pageGrid.Children.Add(line);

                            line = new Border();
                            line.BorderThickness = new Thickness(0, 0, 0, 1);
                            line.CornerRadius = new CornerRadius(BorderRadius);
                            line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                            line.HorizontalAlignment = HorizontalAlignment.Stretch;
                            line.VerticalAlignment = VerticalAlignment.Bottom;
                            Grid.SetRow(line, 2);
                            Grid.SetColumn(line, 0);
                            Grid.SetColumnSpan(line, columnCount);
                            pageGrid.Children.Add(line);

                            line = new Border();
                            line.BorderThickness = new Thickness(0, 0, 0, 1);
                            line.CornerRadius = new CornerRadius(BorderRadius);
                            line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                            line.HorizontalAlignment = HorizontalAlignment.Stretch;
                            line.VerticalAlignment = VerticalAlignment.Bottom;
                            Grid.SetRow(line, rowIndex - 1);
                            Grid.SetColumn(line, 0);
                            Grid.SetColumnSpan(line, columnCount);
                            pageGrid.Children.Add(line);

                            ruleColumns = new int[] { 0, 1, 2, 3 };
                            for (int k = 0; k < ruleColumns.Length; k++)
                            {
                                line = new Border();
                                line.BorderThickness = new Thickness(1, 0, 0, 0);
                                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                line.HorizontalAlignment = HorizontalAlignment.Right;
                                line.VerticalAlignment = VerticalAlignment.Stretch;
                                Grid.SetRow(line, 2);
                                Grid.SetColumn(line, ruleColumns[k]);
                                Grid.SetRowSpan(line, rowIndex - 1);
                                pageGrid.Children.Add(line);
                            }

                            // The straight outer edges are drawn only without RoundedFrame.
                            if (RoundedFrame == false)
                            {
                                line = new Border();
                                line.BorderThickness = new Thickness(1, 0, 0, 0);
                                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                line.HorizontalAlignment = HorizontalAlignment.Right;
                                line.VerticalAlignment = VerticalAlignment.Stretch;
                                Grid.SetRow(line, 2);
                                Grid.SetColumn(line, 5);
                                Grid.SetRowSpan(line, rowIndex + 1);
                                pageGrid.Children.Add(line);

                                line = new Border();
                                line.BorderThickness = new Thickness(1, 0, 0, 0);
                                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                line.HorizontalAlignment = HorizontalAlignment.Left;
                                line.VerticalAlignment = VerticalAlignment.Stretch;
                                Grid.SetRow(line, 2);
                                Grid.SetColumn(line, 0);
                                Grid.SetRowSpan(line, rowIndex + 1);
                                pageGrid.Children.Add(line);

                                line = new Border();
                                line.BorderThickness = new Thickness(0, 0, 0, 1);
                                line.CornerRadius = new CornerRadius(BorderRadius);
                                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                line.HorizontalAlignment = HorizontalAlignment.Stretch;
                                line.VerticalAlignment = VerticalAlignment.Bottom;
                                Grid.SetRow(line, rowIndex);
                                Grid.SetColumn(line, 0);
                                Grid.SetColumnSpan(line, columnCount);
                                pageGrid.Children.Add(line);
                            }

                            frame = new Border();
                            if (RoundedFrame == true)
                            {
                                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                                frame.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                frame.CornerRadius = new CornerRadius(BorderRadius);
                            }

                            // The helpers run after every line is on pageGrid and before it is
                            // wrapped, as on the other paths.
                            AddRangeRowRules(ref pageGrid, 2, 2, rowIndex);
                            AddVerticalRulesAt(ref pageGrid, 1, new int[] { 0, 2, 4 }, rowIndex);

                            // pageGrid goes into frame, frame into viewbox, viewbox into
                            // pageFrame, and pageFrame onto Page.
                            frame.Child = pageGrid;
                            viewbox.Child = frame;
                            pageFrame.Children.Add(viewbox);
                            Page.Children.Add(pageFrame);

                            // As on the period path, the last row of the last type starts no
                            // new page.
                            if (type < typeCount || r < typeRows.Length - 1)
                            {
                                // Preview cut-off and numbering match the other two paths.
                                if (PreviewMode == true)
                                {
                                    if (MaxPages == PageNumber2)
                                    {
                                        return;
                                    }
                                    else
                                    {
                                        PageNumber2 = PageNumber2 + 1;
                                    }
                                }
                                else
                                {
                                    // Outside preview, AddCurrentPage runs between the two counter
                                    // updates, and the new page gets its label.
                                    PageNumber = PageNumber + 1; AddCurrentPage(); PageNumber2 = PageNumber2 + 1;
                                    PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
                                }

                                pageIndex = pageIndex + 1;

                                // Third-page resize: pageSlots becomes the slots left after the
                                // first two pages, and columnSlots follows from it.
                                if (pageIndex == 3)
                                {
                                    pageSlots = totalSlots - ((pageSlots * 3)) + pageSlots;
                                    columnSlots = Convert.ToInt32(Math.Floor((pageSlots / 5D)));
                                }

                                if (pageSlots == columnSlots * columnCount)
                                {
                                    rows5 = columnSlots;
                                    rows4 = columnSlots;
                                    rows3 = columnSlots;
                                    rows2 = columnSlots;
                                    rows1 = columnSlots;
                                }
                                else
                                {
                                    if ((pageSlots - ((columnSlots * columnCount))) > 0)
                                    {
                                        rows1 = columnSlots + 1;
                                    }
                                    else
                                    {
                                        rows1 = columnSlots;
                                    }
                                    if ((pageSlots - ((columnSlots * columnCount) + 1)) > 0)
                                    {
                                        rows2 = columnSlots + 1;
                                    }
                                    else
                                    {
                                        rows2 = columnSlots;
                                    }
                                    if ((pageSlots - ((columnSlots * columnCount) + 2)) > 0)
                                    {
                                        rows3 = columnSlots + 1;
                                    }
                                    else
                                    {
                                        rows3 = columnSlots;
                                    }
                                    if ((pageSlots - ((columnSlots * columnCount) + 3)) > 0)
                                    {
                                        rows4 = columnSlots + 1;
                                    }
                                    else
                                    {
                                        rows4 = columnSlots;
                                    }
                                    if ((pageSlots - ((columnSlots * columnCount) + 4)) > 0)
                                    {
                                        rows5 = columnSlots + 1;
                                    }
                                    else
                                    {
                                        rows5 = columnSlots;
                                    }
                                }

                                // The title text is chosen again by ChartType for the new page.
                                text = "SarvarthSiddhi and Other Yogas";
                                if ((ChartType != 0) && (ChartType != 11))
                                {
                                    text = "lokZFkZflf¯ ,oa vU; ;¨x";
                                }

                                leftMargin = left; rightMargin = right; bottomMargin = bottom; StartPage();
                                BaseOffset = 0; SetPageScale(pageWidth, pageHeight); scaledLeft = ScaleHorizontal(leftMargin);
                                scaledTop = ScaleVertical(top);
                                fontScale = HorizontalScale; if (HorizontalScale > VerticalScale) fontScale = VerticalScale; if ((ChartType != 0)
                                   && (ChartType != 11))
                                {
                                    SmallFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale);
                                    TitleFontSize = (int)(
                                       (TitleFontBase + 2 + Padding) * fontScale);
                                    TitleFontSize2 = (int)((BaseSize + 1 + Padding) * fontScale);
                                    CellFontSize = (int)(
                                       (BaseSize - 5 + Padding) * fontScale);
                                }
                                else
                                {
                                    SmallFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale);
                                    TitleFontSize = (int)(
                                       (TitleFontBase - 1 + Padding) * fontScale);
                                    TitleFontSize2 = (int)((BaseSize - 1 + Padding) * fontScale);
                                    CellFontSize = (int)(
                                       (ValueBaseSize - 1 + Padding) * fontScale);
                                }

                                // A fresh pageGrid starts the next page, built the same way as on
                                // the other two paths.
                                pageGrid = new Grid();
                                pageGrid.Width = pageWidth * WidthScale;
                                pageGrid.Height = pageHeight * HeightScale;
                                column = new ColumnDefinition();
                                column.Width = new GridLength(128 * HorizontalScale);
                                pageGrid.ColumnDefinitions.Add(column);
                                column = new ColumnDefinition();
                                column.Width = new GridLength(128 * HorizontalScale);
                                pageGrid.ColumnDefinitions.Add(column);
                                column = new ColumnDefinition();
                                column.Width = new GridLength(128 * HorizontalScale);
                                pageGrid.ColumnDefinitions.Add(column);
                                column = new ColumnDefinition();
                                column.Width = new GridLength(128 * HorizontalScale);
                                pageGrid.ColumnDefinitions.Add(column);
                                column = new ColumnDefinition();
                                column.Width = new GridLength(128 * HorizontalScale);
                                pageGrid.ColumnDefinitions.Add(column);
                                rowIndex = -1;
                                pageGrid.RowDefinitions.Add(new RowDefinition());
                                rowIndex++;
                                pageGrid.RowDefinitions[0].Height = new GridLength(18 * VerticalScale);
                                pageFrame = new Grid();
                                pageFrame.RowDefinitions.Add(new RowDefinition());
                                pageFrame.ColumnDefinitions.Add(new ColumnDefinition());
                                viewbox = new Viewbox();
                                pageFrame.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
                                pageFrame.Width = pageWidth * WidthScale;
                                pageFrame.Height = pageHeight * HeightScale;
                                pageFrame.HorizontalAlignment = HorizontalAlignment.Stretch;

                                Grid.SetRow(viewbox, 0); Grid.SetColumn(viewbox, 0);
                                viewbox.HorizontalAlignment = HorizontalAlignment.Left;
                                viewbox.Stretch = Stretch.Uniform;

                                pageGrid.RowDefinitions.Add(new RowDefinition());
                                rowIndex++;

                                pageGrid.RowDefinitions[1].Height = new GridLength(18 * VerticalScale);

                                if ((ChartType != 0) && (ChartType != 11))
                                {
                                    textBlock = new TextBlock();
                                    textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                    Grid.SetRow(textBlock, rowIndex - 1);
                                    Grid.SetRowSpan(textBlock, 2);
                                    Grid.SetColumn(textBlock, 0);
                                    Grid.SetColumnSpan(textBlock, columnCount);
                                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                                    run = new Run();
                                    run.FontSize = TitleFontSize;
                                    run.FontFamily = Fonts.LabelFont;
                                    run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                    run.FontWeight = FontWeights.Bold;
                                    run.Text = text;
                                    textBlock.Inlines.Add(run);
                                    pageGrid.Children.Add(textBlock);
                                }
                                else
                                {
                                    textBlock = new TextBlock();
                                    textBlock.FontSize = TitleFontSize;
                                    textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                    textBlock.FontFamily = Fonts.NumberFont;
                                    textBlock.FontWeight = FontWeights.Bold;
                                    Grid.SetRow(textBlock, rowIndex - 1);
                                    Grid.SetRowSpan(textBlock, 2);
                                    Grid.SetColumn(textBlock, 0);
                                    Grid.SetColumnSpan(textBlock, columnCount);
                                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                                    textBlock.Text = text;
                                    pageGrid.Children.Add(textBlock);
                                }

                                pageGrid.RowDefinitions.Add(new RowDefinition());
                                rowIndex++;

                                pageGrid.RowDefinitions[2].Height = new GridLength(16 * VerticalScale);

                                // The heading labels are reloaded from the resources for this page
                                // too.
                                Latitudes = new string[] {
                                   ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0],
                                   ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[2],
                                   ChartData.SplitResourceText(LanguageResources.GetString("Time"), ref LanguageResources)[0] };
                                for (int col = 0; col < columnCount; col++)
                                {
                                    headerPanel = new StackPanel();
                                    headerPanel.Orientation = Orientation.Horizontal;
                                    headerPanel.VerticalAlignment = VerticalAlignment.Stretch;
                                    Grid.SetRow(headerPanel, rowIndex);
                                    Grid.SetColumn(headerPanel, col);
                                    for (int k = 0; k < Latitudes.Length; k++)
                                    {
                                        textBlock = new TextBlock();
                                        textBlock.FontSize = TitleFontSize2;
                                        textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                        textBlock.FontFamily = Fonts.LabelFont;
                                        textBlock.FontWeight = FontWeights.Bold;
                                        textBlock.Margin = new Thickness(5, 0, 0, 0);
                                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                                        textBlock.Text = Latitudes[k] + " ";
                                        if (k == 1)
                                        {
                                            textBlock.Text = Latitudes[k] + "   ";
                                        }
                                        headerPanel.Children.Add(textBlock);
                                    }

                                    pageGrid.Children.Add(headerPanel);
                                }
                                pageGrid.RowDefinitions.Add(new RowDefinition());
                                rowIndex++;

                                // slotRow goes back to 0 for the new page; columnIndex is already
                                // 0.
                                slotRow = 0;
                                columnGrid1 = new Grid();
                                column = new ColumnDefinition();
                                column.Width = new GridLength(20 * HorizontalScale);
                                columnGrid1.ColumnDefinitions.Add(column);
                                column = new ColumnDefinition();
                                column.Width = new GridLength(38 * HorizontalScale);
                                columnGrid1.ColumnDefinitions.Add(column);
                                column = new ColumnDefinition();
                                column.Width = new GridLength(70 * HorizontalScale);
                                columnGrid1.ColumnDefinitions.Add(column);
                                for (int k = 0; k < rows1; k++)
                                {
                                    columnGrid1.RowDefinitions.Add(new RowDefinition());
                                }

                                columnGrid2 = new Grid();
                                column = new ColumnDefinition();
                                column.Width = new GridLength(20 * HorizontalScale);
                                columnGrid2.ColumnDefinitions.Add(column);
                                column = new ColumnDefinition();
                                column.Width = new GridLength(38 * HorizontalScale);
                                columnGrid2.ColumnDefinitions.Add(column);
                                column = new ColumnDefinition();
                                column.Width = new GridLength(70 * HorizontalScale);
                                columnGrid2.ColumnDefinitions.Add(column);
                                for (int k = 0; k < rows2; k++)
                                {
                                    columnGrid2.RowDefinitions.Add(new RowDefinition());
                                }

                                columnGrid3 = new Grid();
                                column = new ColumnDefinition();
                                column.Width = new GridLength(20 * HorizontalScale);
                                columnGrid3.ColumnDefinitions.Add(column);
                                column = new ColumnDefinition();
                                column.Width = new GridLength(38 * HorizontalScale);
                                columnGrid3.ColumnDefinitions.Add(column);
                                column = new ColumnDefinition();
                                column.Width = new GridLength(70 * HorizontalScale);
                                columnGrid3.ColumnDefinitions.Add(column);
                                for (int k = 0; k < rows3; k++)
                                {
                                    columnGrid3.RowDefinitions.Add(new RowDefinition());
                                }

                                columnGrid4 = new Grid();
                                column = new ColumnDefinition();
                                column.Width = new GridLength(20 * HorizontalScale);
                                columnGrid4.ColumnDefinitions.Add(column);
                                column = new ColumnDefinition();
                                column.Width = new GridLength(38 * HorizontalScale);
                                columnGrid4.ColumnDefinitions.Add(column);
                                column = new ColumnDefinition();
                                column.Width = new GridLength(70 * HorizontalScale);
                                columnGrid4.ColumnDefinitions.Add(column);
                                for (int k = 0; k < rows4; k++)
                                {
                                    columnGrid4.RowDefinitions.Add(new RowDefinition());
                                }

                                columnGrid5 = new Grid();
                                column = new ColumnDefinition();
                                column.Width = new GridLength(20 * HorizontalScale);
                                columnGrid5.ColumnDefinitions.Add(column);
                                column = new ColumnDefinition();
                                column.Width = new GridLength(38 * HorizontalScale);
                                columnGrid5.ColumnDefinitions.Add(column);
                                column = new ColumnDefinition();
                                column.Width = new GridLength(70 * HorizontalScale);
                                columnGrid5.ColumnDefinitions.Add(column);
                                for (int k = 0; k < rows5; k++)
                                {
                                    columnGrid5.RowDefinitions.Add(new RowDefinition());
                                }

                                // The new grids are placed in row 3, ready for the next row of the
                                // current type.
                                Grid.SetRow(columnGrid1, rowIndex); Grid.SetColumn(columnGrid1, 0);
                                Grid.SetRow(columnGrid2, rowIndex); Grid.SetColumn(columnGrid2, 1);
                                Grid.SetRow(columnGrid3, rowIndex); Grid.SetColumn(columnGrid3, 2);
                                Grid.SetRow(columnGrid4, rowIndex); Grid.SetColumn(columnGrid4, 3);
                                Grid.SetRow(columnGrid5, rowIndex); Grid.SetColumn(columnGrid5, 4);
                            }
                        }
                    }
                }
            }

            // Reached only when the whole table has been laid out without a preview cut-off, since
            // the early returns above leave before it; clearing DallaRa.GlobalFunction.ActiveSet
            // is the method's last step.
            DallaRa.GlobalFunction.ActiveSet = null;
        }
    }
}

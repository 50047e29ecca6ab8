/*
 * Builds a table of auspicious yoga periods for the active birth record and lays it out over up to
 * four pages. Nine Panchang report calls, each seeded with the birth date, fill hashtables keyed
 * by period index. Nine matching loops turn those tables into rows of one shared DataTable:
 * periods whose end and next start print alike are merged, and a month heading row is added
 * whenever the month changes. The row count, plus one name heading per kind, is then split into
 * four pages of four columns. A second pass walks the rows kind by kind and places headings and
 * period cells into column grids. Filling the last column closes a page: rules and a frame are
 * added, the page goes onto Page, and the page state, fonts and grids are rebuilt for the next
 * page.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;
namespace Horoscope
{

    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Reads the birth date from GlobalFunction.ActiveSet, collects nine kinds of yoga periods
        /// and renders them as page grids appended to Page. left and top are scaled into the page
        /// margin, while right and bottom are used as given. width and height size the page grid
        /// and table through WidthScale and HeightScale, and they are passed to ComputeScale before
        /// each page. The method makes two passes over one DataTable: the first adds every row, the
        /// second places them. It ends by setting ActiveSet to null, unless the MaxPages check
        /// returns early.
        /// </summary>
        private void BuildYogaTables(double left, double right, double top, double bottom, double width, double height)
        {
            // Each count takes the return value of the matching report call below and is the
            // exclusive upper bound of that kind's index loop. Every index from 0 up to the count
            // is visited. An index missing from the kind's Dates table is passed over without
            // reading anything, so gaps in the numbering do not stop the loop.
            int sarvarthCount = 0;
            int siddhiCount = 0;
            int amritCount = 0;
            int amritSiddhiCount = 0;
            int dwipushkarCount = 0;
            int tripushkarCount = 0;
            int guruPushyaCount = 0;
            int raviPushyaCount = 0;
            int raviYogaCount = 0;
            // Each kind gets five hashtables, all filled by its report call and all keyed by the
            // same integer period index. Dates values are cast to DallaRa.DtType and give the day,
            // month and year of the period at that index. Starts and Ends values are converted to
            // double and formatted as time text, and Days values are converted to int and used as
            // an index into WeekdayNames. A key can be present in one table and absent from
            // another, so the loops test each table with Contains before reading it.
            Hashtable sarvarthDates = null, sarvarthStarts = null, sarvarthEnds = null, sarvarthInfo = null, sarvarthDays = null;
            Hashtable siddhiDates = null, siddhiStarts = null, siddhiEnds = null, siddhiInfo = null, siddhiDays = null;
            Hashtable amritDates = null, amritStarts = null, amritEnds = null, amritInfo = null, amritDays = null;
            Hashtable amritSiddhiDates = null, amritSiddhiStarts = null, amritSiddhiEnds = null, amritSiddhiInfo = null, amritSiddhiDays = null;
            Hashtable dwipushkarDates = null, dwipushkarStarts = null, dwipushkarEnds = null, dwipushkarInfo = null, dwipushkarDays = null;
            Hashtable tripushkarDates = null, tripushkarStarts = null, tripushkarEnds = null, tripushkarInfo = null, tripushkarDays = null;
            Hashtable guruPushyaDates = null, guruPushyaStarts = null, guruPushyaEnds = null, guruPushyaInfo = null, guruPushyaDays = null;
            Hashtable raviPushyaDates = null, raviPushyaStarts = null, raviPushyaEnds = null, raviPushyaInfo = null, raviPushyaDays = null;
            Hashtable raviYogaDates = null, raviYogaStarts = null, raviYogaEnds = null, raviYogaInfo = null, raviYogaDays = null;
            // startDate is the DtType passed to every report call. currentDate records the date of
            // the last period handled in a row-building loop and drives the month-change test. It
            // is reset to its default, whose Month is 0, before each loop, so the first start of
            // every kind counts as a change of month.
            DallaRa.DtType startDate = default(DallaRa.DtType);
            DallaRa.DtType currentDate = default(DallaRa.DtType);
            // Only the year, month and day of DOB are copied into a new DateTime, so any time of
            // day is dropped and the reports are seeded with the calendar date alone. These three
            // fields are then copied one by one into startDate.
            DateTime birthDate = new DateTime(DallaRa.GlobalFunction.ActiveSet.DOB.Year, DallaRa.GlobalFunction.ActiveSet.DOB.Month, DallaRa.GlobalFunction.ActiveSet.DOB.Day);
            startDate.Day = birthDate.Day;
            startDate.Month = birthDate.Month;
            startDate.Year = birthDate.Year;
            // One Panchang instance serves all nine report calls. Each call receives startDate and
            // 14, returns the count that bounds its loop, and fills five out hashtables. The loops
            // below give the first call's periods Type 1 and the last call's Type 9. The same Type
            // numbers, less one, index yogaNames in the layout pass, so the call order, the Type
            // values and the yogaNames order must stay matched.
            var panchang = new DallaRa.Panchang();
            sarvarthCount = panchang.CallSarvarthSiddhiYogaReport(startDate, 14, out sarvarthDates, out sarvarthStarts, out sarvarthEnds, out sarvarthInfo, out sarvarthDays);
            siddhiCount = panchang.CallSiddhiYogaReport(startDate, 14, out siddhiDates, out siddhiStarts, out siddhiEnds, out siddhiInfo, out siddhiDays);
            amritCount = panchang.CallAmritYogaReport(startDate, 14, out amritDates, out amritStarts, out amritEnds, out amritInfo, out amritDays);
            amritSiddhiCount = panchang.CallAmritSiddhiYogaReport(startDate, 14, out amritSiddhiDates, out amritSiddhiStarts, out amritSiddhiEnds, out amritSiddhiInfo, out amritSiddhiDays);
            dwipushkarCount = panchang.CallDwipushkarYogaReport(startDate, 14, out dwipushkarDates, out dwipushkarStarts, out dwipushkarEnds, out dwipushkarInfo, out dwipushkarDays);
            tripushkarCount = panchang.CallTripushkarYogaReport(startDate, 14, out tripushkarDates, out tripushkarStarts, out tripushkarEnds, out tripushkarInfo, out tripushkarDays);
            guruPushyaCount = panchang.CallGuruPushyaYogaReport(startDate, 14, out guruPushyaDates, out guruPushyaStarts, out guruPushyaEnds, out guruPushyaInfo, out guruPushyaDays);
            raviPushyaCount = panchang.CallRaviPushyaYogaReport(startDate, 14, out raviPushyaDates, out raviPushyaStarts, out raviPushyaEnds, out raviPushyaInfo, out raviPushyaDays);
            raviYogaCount = panchang.CallRaviYogaReport(startDate, 14, out raviYogaDates, out raviYogaStarts, out raviYogaEnds, out raviYogaInfo, out raviYogaDays);
            // yogaTable holds every row of all nine kinds. SNo is a running number shared across
            // kinds. Type is the kind, from 1 to 9. Date is the day of the month, or 0 for a month
            // heading. MonthNo and Year place the row in a month. Day is the weekday text, and
            // Time is the start text and end text joined by " - ". Heading rows leave Day and Time
            // empty.
            var yogaTable = new DataTable();
            DataColumnCollection columns = yogaTable.Columns;
            columns.AddRange(new DataColumn[] { new DataColumn("SNo", typeof(int)), new DataColumn("Type", typeof(int)), new DataColumn("Date", typeof(int)), new DataColumn("MonthNo", typeof(int)), new DataColumn("Year", typeof(int)), new DataColumn("Day", typeof(string)), new DataColumn("Time", typeof(string)) });
            // formatter returns its text through an out parameter, so timeText is a scratch string
            // that receives every formatted value. startText holds the start time of the period,
            // or merged run, that is still open. endText holds the next period's start label while
            // the merge test runs, and the bare end time once a row is written.
            var formatter = new CalculationHelpers();
            string timeText = "";
            string startText = "";
            string endText = "";
            // rowCounter is not reset between kinds, so SNo keeps rising through all nine loops.
            // Sorting one Type's rows by SNo therefore returns them in the order they were added.
            // With 5 Type 1 rows and 7 Type 2 rows, for example, the first Type 3 row gets SNo 13.
            // row is reused for every new DataRow, and monthNo is only used in the layout pass.
            int rowCounter = 0;
            int monthNo = 0;
            DataRow row = null;
            // skipNext carries the merge decision from the end of one index to the start of the
            // next. It starts false here and is set to false again before each later loop, so a
            // merge can never carry over from the last period of one kind into the first period of
            // another.
            bool skipNext = false;
            currentDate = default(DallaRa.DtType);
            // For each index, a start opens a period and records its start time, and an end closes
            // it and writes one row with Type 1. Start and end can share an index, so a period
            // fully described by index i produces its row in a single pass. A start with no end at
            // the same index stays open, and startText waits for a later index's end.
            for (int i = 0; i < sarvarthCount; i++)
            {
                if (sarvarthDates.Contains(i))
                {
                    // While skipNext is set, the start at this index is ignored. startText
                    // therefore keeps the start time of the first period of a merged run, and no
                    // month heading is considered for the hidden start.
                    if (!skipNext && sarvarthStarts.Contains(i))
                    {
                        // Only Month is compared, not Year. On the first start of the loop
                        // currentDate.Month is 0, which never equals a month from 1 to 12, so the
                        // first period of every kind always gets a heading row. The heading's Year
                        // comes from the same period's date.
                        if (currentDate.Month != ((DallaRa.DtType)sarvarthDates[i]).Month)
                        {
                            currentDate = (DallaRa.DtType)sarvarthDates[i];
                            rowCounter += 1;
                            // A month heading row has Date 0 and empty Time and Day, and it takes
                            // its own SNo. Because it is added at the start of a period and that
                            // period's row is added only at its end, the heading always precedes,
                            // in SNo order, the period row it introduces.
                            row = yogaTable.NewRow();
                            row["MonthNo"] = currentDate.Month;
                            row["Year"] = currentDate.Year;
                            row["Type"] = 1;
                            row["SNo"] = rowCounter;
                            row["Date"] = 0;
                            row["Time"] = "";
                            row["Day"] = "";
                            yogaTable.Rows.Add(row);
                        }
                        // currentDate moves to this period's date even when no heading was added,
                        // so the next month comparison starts from the latest period rather than
                        // from the last heading.
                        currentDate = (DallaRa.DtType)sarvarthDates[i];
                        // The start value is formatted at once and held in startText. The matching
                        // end may come at this index or at a later one, and in a merged run it
                        // comes at the last index of the run.
                        formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(sarvarthStarts[i]), out timeText);
                        startText = timeText;
                    }

                    if (sarvarthEnds.Contains(i))
                    {
                        // This is where two touching periods are merged. The end of period i and
                        // the start of period i+1 are both written as "DD text time": the
                        // two-digit day, the MonthNamesShort entry for the month, and the formatted time. If
                        // the two texts match, the period runs straight on into the next one. No
                        // row is written for i, skipNext hides the start of i+1, and the row
                        // written at i+1 shows the start of i with the end of i+1. Example: if i
                        // ends on day 05 at the same formatted time that i+1 starts on day 05, one
                        // row is printed instead of two. Because skipNext stays set while each end
                        // matches the next start, a longer run of touching periods also collapses
                        // into one row.
                        if (sarvarthStarts.Contains(i + 1))
                        {
                            // The next period's start is formatted first and turned into a label
                            // in endText, because timeText is then overwritten by this period's
                            // end for the comparison.
                            formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(sarvarthStarts[i + 1]), out timeText);
                            // Month − 1 is used because Month runs from 1 to 12 and MonthNamesShort is
                            // indexed from zero.
                            endText = string.Format("{0:D2}", ((DallaRa.DtType)sarvarthDates[i + 1]).Day) + " " + MonthNamesShort[((DallaRa.DtType)sarvarthDates[i + 1]).Month - 1] + " " + timeText;
                            // Both labels are built the same way, so a match needs the same
                            // two-digit day, the same short month name and the same formatted
                            // time. A period ending on day 05 and a next period starting at the
                            // same time on day 06 do not match, and two rows are written.
                            formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(sarvarthEnds[i]), out timeText);
                            currentDate = (DallaRa.DtType)sarvarthDates[i];
                            timeText = string.Format("{0:D2}", currentDate.Day) + " " + MonthNamesShort[currentDate.Month - 1] + " " + timeText;
                            if (timeText == endText)
                            {
                                skipNext = true;
                                continue;
                            }

                            // This line is reached only when the labels differ. The run ends at
                            // this index, so the next index's start is read normally and can open
                            // a new period or month heading.
                            skipNext = false;
                        }

                        // currentDate is read again from index i because the merge test may have
                        // been skipped. The row's Date and Day come from index i, which for a
                        // merged run is its last period, while Time begins with the start of the
                        // run's first period.
                        currentDate = (DallaRa.DtType)sarvarthDates[i];
                        // endText is overwritten here with the bare end time, without the day or
                        // month used in the merge label. The Time cell therefore shows two plain
                        // times, startText and this end, joined by " - ".
                        formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(sarvarthEnds[i]), out timeText);
                        endText = timeText;
                        row = yogaTable.NewRow();
                        rowCounter += 1;
                        row["MonthNo"] = currentDate.Month;
                        row["Year"] = currentDate.Year;
                        row["SNo"] = rowCounter;
                        row["Type"] = 1;
                        row["Date"] = currentDate.Day;
                        row["Time"] = startText + " - " + endText;
                        // The Days value for index i is converted to int and used directly as an
                        // index into WeekdayNames, so its range has to fit that array. The value
                        // is stored as text in the row, and the layout pass shows it without
                        // further lookup.
                        row["Day"] = WeekdayNames[System.Convert.ToInt32(sarvarthDays[i])];
                        yogaTable.Rows.Add(row);
                    }
                }
            }

            // Type 2 rows are built from the second report's tables with the same start, merge and
            // end steps as the Type 1 loop. currentDate and skipNext are reset first. The first
            // Type 2 period therefore gets its own month heading even if the last Type 1 row fell
            // in the same month, because each kind is laid out under its own name heading.
            currentDate = default(DallaRa.DtType);
            skipNext = false;
            for (int i = 0; i < siddhiCount; i++)
            {
                if (siddhiDates.Contains(i))
                {
                    if (!skipNext && siddhiStarts.Contains(i))
                    {
                        // As in every loop, a heading is added only from the start branch. A month
                        // in which this kind shows only an end, with no start, produces no heading
                        // row of its own.
                        if (currentDate.Month != ((DallaRa.DtType)siddhiDates[i]).Month)
                        {
                            currentDate = (DallaRa.DtType)siddhiDates[i];
                            rowCounter += 1;
                            row = yogaTable.NewRow();
                            row["MonthNo"] = currentDate.Month;
                            row["Year"] = currentDate.Year;
                            row["Type"] = 2;
                            row["SNo"] = rowCounter;
                            row["Date"] = 0;
                            row["Time"] = "";
                            row["Day"] = "";
                            yogaTable.Rows.Add(row);
                        }
                        currentDate = (DallaRa.DtType)siddhiDates[i];
                        formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(siddhiStarts[i]), out timeText);
                        startText = timeText;
                    }

                    if (siddhiEnds.Contains(i))
                    {
                        if (siddhiStarts.Contains(i + 1))
                        {
                            formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(siddhiStarts[i + 1]), out timeText);
                            endText = string.Format("{0:D2}", ((DallaRa.DtType)siddhiDates[i + 1]).Day) + " " + MonthNamesShort[((DallaRa.DtType)siddhiDates[i + 1]).Month - 1] + " " + timeText;
                            formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(siddhiEnds[i]), out timeText);
                            currentDate = (DallaRa.DtType)siddhiDates[i];
                            timeText = string.Format("{0:D2}", currentDate.Day) + " " + MonthNamesShort[currentDate.Month - 1] + " " + timeText;
                            if (timeText == endText)
                            {
                                skipNext = true;
                                continue;
                            }

                            skipNext = false;
                        }

                        currentDate = (DallaRa.DtType)siddhiDates[i];
                        formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(siddhiEnds[i]), out timeText);
                        endText = timeText;
                        row = yogaTable.NewRow();
                        rowCounter += 1;
                        row["MonthNo"] = currentDate.Month;
                        row["Year"] = currentDate.Year;
                        row["SNo"] = rowCounter;
                        row["Type"] = 2;
                        row["Date"] = currentDate.Day;
                        row["Time"] = startText + " - " + endText;
                        row["Day"] = WeekdayNames[System.Convert.ToInt32(siddhiDays[i])];
                        yogaTable.Rows.Add(row);
                    }
                }
            }

            // Type 3 rows come from the third report and repeat the same steps. rowCounter keeps
            // counting from the Type 2 rows, so every Type 3 SNo is larger than every Type 1 and
            // Type 2 SNo, although the layout pass selects each Type on its own.
            currentDate = default(DallaRa.DtType);
            skipNext = false;
            for (int i = 0; i < amritCount; i++)
            {
                if (amritDates.Contains(i))
                {
                    if (!skipNext && amritStarts.Contains(i))
                    {
                        if (currentDate.Month != ((DallaRa.DtType)amritDates[i]).Month)
                        {
                            currentDate = (DallaRa.DtType)amritDates[i];
                            rowCounter += 1;
                            row = yogaTable.NewRow();
                            row["MonthNo"] = currentDate.Month;
                            row["Year"] = currentDate.Year;
                            row["Type"] = 3;
                            row["SNo"] = rowCounter;
                            row["Date"] = 0;
                            row["Time"] = "";
                            row["Day"] = "";
                            yogaTable.Rows.Add(row);
                        }
                        currentDate = (DallaRa.DtType)amritDates[i];
                        formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(amritStarts[i]), out timeText);
                        startText = timeText;
                    }

                    if (amritEnds.Contains(i))
                    {
                        if (amritStarts.Contains(i + 1))
                        {
                            formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(amritStarts[i + 1]), out timeText);
                            endText = string.Format("{0:D2}", ((DallaRa.DtType)amritDates[i + 1]).Day) + " " + MonthNamesShort[((DallaRa.DtType)amritDates[i + 1]).Month - 1] + " " + timeText;
                            formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(amritEnds[i]), out timeText);
                            currentDate = (DallaRa.DtType)amritDates[i];
                            timeText = string.Format("{0:D2}", currentDate.Day) + " " + MonthNamesShort[currentDate.Month - 1] + " " + timeText;
                            if (timeText == endText)
                            {
                                skipNext = true;
                                continue;
                            }

                            skipNext = false;
                        }

                        currentDate = (DallaRa.DtType)amritDates[i];
                        formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(amritEnds[i]), out timeText);
                        endText = timeText;
                        row = yogaTable.NewRow();
                        rowCounter += 1;
                        row["MonthNo"] = currentDate.Month;
                        row["Year"] = currentDate.Year;
                        row["SNo"] = rowCounter;
                        row["Type"] = 3;
                        row["Date"] = currentDate.Day;
                        row["Time"] = startText + " - " + endText;
                        row["Day"] = WeekdayNames[System.Convert.ToInt32(amritDays[i])];
                        yogaTable.Rows.Add(row);
                    }
                }
            }

            // Type 4 rows come from the fourth report with the same steps. Within this loop, Time
            // and Day text depend only on this kind's tables and on the shared WeekdayNames and
            // MonthNamesShort arrays. The formatter instance is shared by all loops.
            currentDate = default(DallaRa.DtType);
            skipNext = false;
            for (int i = 0; i < amritSiddhiCount; i++)
            {
                if (amritSiddhiDates.Contains(i))
                {
                    if (!skipNext && amritSiddhiStarts.Contains(i))
                    {
                        if (currentDate.Month != ((DallaRa.DtType)amritSiddhiDates[i]).Month)
                        {
                            currentDate = (DallaRa.DtType)amritSiddhiDates[i];
                            rowCounter += 1;
                            row = yogaTable.NewRow();
                            row["MonthNo"] = currentDate.Month;
                            row["Year"] = currentDate.Year;
                            row["Type"] = 4;
                            row["SNo"] = rowCounter;
                            row["Date"] = 0;
                            row["Time"] = "";
                            row["Day"] = "";
                            yogaTable.Rows.Add(row);
                        }
                        currentDate = (DallaRa.DtType)amritSiddhiDates[i];
                        formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(amritSiddhiStarts[i]), out timeText);
                        startText = timeText;
                    }

                    if (amritSiddhiEnds.Contains(i))
                    {
                        if (amritSiddhiStarts.Contains(i + 1))
                        {
                            formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(amritSiddhiStarts[i + 1]), out timeText);
                            endText = string.Format("{0:D2}", ((DallaRa.DtType)amritSiddhiDates[i + 1]).Day) + " " + MonthNamesShort[((DallaRa.DtType)amritSiddhiDates[i + 1]).Month - 1] + " " + timeText;
                            formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(amritSiddhiEnds[i]), out timeText);
                            currentDate = (DallaRa.DtType)amritSiddhiDates[i];
                            timeText = string.Format("{0:D2}", currentDate.Day) + " " + MonthNamesShort[currentDate.Month - 1] + " " + timeText;
                            // A match here leaves no row for index i. The run's row is written at
                            // the first later index whose end label differs from the following
                            // start label, or at an index that has an end but no following start.
                            if (timeText == endText)
                            {
                                skipNext = true;
                                continue;
                            }

                            skipNext = false;
                        }

                        currentDate = (DallaRa.DtType)amritSiddhiDates[i];
                        formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(amritSiddhiEnds[i]), out timeText);
                        endText = timeText;
                        row = yogaTable.NewRow();
                        rowCounter += 1;
                        row["MonthNo"] = currentDate.Month;
                        row["Year"] = currentDate.Year;
                        row["SNo"] = rowCounter;
                        row["Type"] = 4;
                        row["Date"] = currentDate.Day;
                        row["Time"] = startText + " - " + endText;
                        row["Day"] = WeekdayNames[System.Convert.ToInt32(amritSiddhiDays[i])];
                        yogaTable.Rows.Add(row);
                    }
                }
            }

            // Type 5 rows come from the fifth report with the same steps. The order of these loops
            // only decides SNo values. Where a kind appears on the pages is set by the layout
            // pass, which walks Type from 1 to 9.
            currentDate = default(DallaRa.DtType);
            skipNext = false;
            for (int i = 0; i < dwipushkarCount; i++)
            {
                if (dwipushkarDates.Contains(i))
                {
                    if (!skipNext && dwipushkarStarts.Contains(i))
                    {
                        if (currentDate.Month != ((DallaRa.DtType)dwipushkarDates[i]).Month)
                        {
                            currentDate = (DallaRa.DtType)dwipushkarDates[i];
                            rowCounter += 1;
                            row = yogaTable.NewRow();
                            row["MonthNo"] = currentDate.Month;
                            row["Year"] = currentDate.Year;
                            row["Type"] = 5;
                            row["SNo"] = rowCounter;
                            row["Date"] = 0;
                            row["Time"] = "";
                            row["Day"] = "";
                            yogaTable.Rows.Add(row);
                        }
                        currentDate = (DallaRa.DtType)dwipushkarDates[i];
                        formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(dwipushkarStarts[i]), out timeText);
                        startText = timeText;
                    }

                    if (dwipushkarEnds.Contains(i))
                    {
                        if (dwipushkarStarts.Contains(i + 1))
                        {
                            formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(dwipushkarStarts[i + 1]), out timeText);
                            endText = string.Format("{0:D2}", ((DallaRa.DtType)dwipushkarDates[i + 1]).Day) + " " + MonthNamesShort[((DallaRa.DtType)dwipushkarDates[i + 1]).Month - 1] + " " + timeText;
                            formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(dwipushkarEnds[i]), out timeText);
                            currentDate = (DallaRa.DtType)dwipushkarDates[i];
                            timeText = string.Format("{0:D2}", currentDate.Day) + " " + MonthNamesShort[currentDate.Month - 1] + " " + timeText;
                            if (timeText == endText)
                            {
                                skipNext = true;
                                continue;
                            }

                            skipNext = false;
                        }

                        currentDate = (DallaRa.DtType)dwipushkarDates[i];
                        formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(dwipushkarEnds[i]), out timeText);
                        endText = timeText;
                        row = yogaTable.NewRow();
                        rowCounter += 1;
                        row["MonthNo"] = currentDate.Month;
                        row["Year"] = currentDate.Year;
                        row["SNo"] = rowCounter;
                        row["Type"] = 5;
                        row["Date"] = currentDate.Day;
                        row["Time"] = startText + " - " + endText;
                        row["Day"] = WeekdayNames[System.Convert.ToInt32(dwipushkarDays[i])];
                        yogaTable.Rows.Add(row);
                    }
                }
            }

            currentDate = default(DallaRa.DtType);
            skipNext = false;
            // Type 6 rows come from the sixth report. Each loop bound is that report's own count,
            // so a kind with a count of 0 adds no rows at all. It then gets no name heading
            // either, since only Types with rows are counted in totalRows.
            for (int i = 0; i < tripushkarCount; i++)
            {
                if (tripushkarDates.Contains(i))
                {
                    // A start hidden by skipNext also skips the month-change test. A merged run
                    // whose later pieces fall in a new month therefore adds no heading for that
                    // month.
                    if (!skipNext && tripushkarStarts.Contains(i))
                    {
                        if (currentDate.Month != ((DallaRa.DtType)tripushkarDates[i]).Month)
                        {
                            currentDate = (DallaRa.DtType)tripushkarDates[i];
                            rowCounter += 1;
                            row = yogaTable.NewRow();
                            row["MonthNo"] = currentDate.Month;
                            row["Year"] = currentDate.Year;
                            row["Type"] = 6;
                            row["SNo"] = rowCounter;
                            row["Date"] = 0;
                            row["Time"] = "";
                            row["Day"] = "";
                            yogaTable.Rows.Add(row);
                        }
                        currentDate = (DallaRa.DtType)tripushkarDates[i];
                        formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(tripushkarStarts[i]), out timeText);
                        startText = timeText;
                    }

                    if (tripushkarEnds.Contains(i))
                    {
                        if (tripushkarStarts.Contains(i + 1))
                        {
                            formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(tripushkarStarts[i + 1]), out timeText);
                            endText = string.Format("{0:D2}", ((DallaRa.DtType)tripushkarDates[i + 1]).Day) + " " + MonthNamesShort[((DallaRa.DtType)tripushkarDates[i + 1]).Month - 1] + " " + timeText;
                            formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(tripushkarEnds[i]), out timeText);
                            currentDate = (DallaRa.DtType)tripushkarDates[i];
                            timeText = string.Format("{0:D2}", currentDate.Day) + " " + MonthNamesShort[currentDate.Month - 1] + " " + timeText;
                            if (timeText == endText)
                            {
                                skipNext = true;
                                continue;
                            }

                            skipNext = false;
                        }

                        currentDate = (DallaRa.DtType)tripushkarDates[i];
                        formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(tripushkarEnds[i]), out timeText);
                        endText = timeText;
                        row = yogaTable.NewRow();
                        rowCounter += 1;
                        row["MonthNo"] = currentDate.Month;
                        row["Year"] = currentDate.Year;
                        row["SNo"] = rowCounter;
                        row["Type"] = 6;
                        row["Date"] = currentDate.Day;
                        row["Time"] = startText + " - " + endText;
                        row["Day"] = WeekdayNames[System.Convert.ToInt32(tripushkarDays[i])];
                        yogaTable.Rows.Add(row);
                    }
                }
            }

            currentDate = default(DallaRa.DtType);
            skipNext = false;
            // Type 7 rows come from the seventh report with the same steps. If an index is absent
            // from Dates, nothing at that index is read, even when Starts or Ends contain it.
            for (int i = 0; i < guruPushyaCount; i++)
            {
                if (guruPushyaDates.Contains(i))
                {
                    if (!skipNext && guruPushyaStarts.Contains(i))
                    {
                        if (currentDate.Month != ((DallaRa.DtType)guruPushyaDates[i]).Month)
                        {
                            currentDate = (DallaRa.DtType)guruPushyaDates[i];
                            rowCounter += 1;
                            row = yogaTable.NewRow();
                            row["MonthNo"] = currentDate.Month;
                            row["Year"] = currentDate.Year;
                            row["Type"] = 7;
                            row["SNo"] = rowCounter;
                            row["Date"] = 0;
                            row["Time"] = "";
                            row["Day"] = "";
                            yogaTable.Rows.Add(row);
                        }
                        currentDate = (DallaRa.DtType)guruPushyaDates[i];
                        formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(guruPushyaStarts[i]), out timeText);
                        startText = timeText;
                    }

                    if (guruPushyaEnds.Contains(i))
                    {
                        if (guruPushyaStarts.Contains(i + 1))
                        {
                            formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(guruPushyaStarts[i + 1]), out timeText);
                            endText = string.Format("{0:D2}", ((DallaRa.DtType)guruPushyaDates[i + 1]).Day) + " " + MonthNamesShort[((DallaRa.DtType)guruPushyaDates[i + 1]).Month - 1] + " " + timeText;
                            formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(guruPushyaEnds[i]), out timeText);
                            currentDate = (DallaRa.DtType)guruPushyaDates[i];
                            timeText = string.Format("{0:D2}", currentDate.Day) + " " + MonthNamesShort[currentDate.Month - 1] + " " + timeText;
                            if (timeText == endText)
                            {
                                skipNext = true;
                                continue;
                            }

                            skipNext = false;
                        }

                        currentDate = (DallaRa.DtType)guruPushyaDates[i];
                        formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(guruPushyaEnds[i]), out timeText);
                        endText = timeText;
                        row = yogaTable.NewRow();
                        rowCounter += 1;
                        row["MonthNo"] = currentDate.Month;
                        row["Year"] = currentDate.Year;
                        row["SNo"] = rowCounter;
                        row["Type"] = 7;
                        row["Date"] = currentDate.Day;
                        row["Time"] = startText + " - " + endText;
                        row["Day"] = WeekdayNames[System.Convert.ToInt32(guruPushyaDays[i])];
                        yogaTable.Rows.Add(row);
                    }
                }
            }

            currentDate = default(DallaRa.DtType);
            skipNext = false;
            // Type 8 rows come from the eighth report. A three-piece run traces like this: at i =
            // 0 the start is read, and the end matches the start of 1, so skipNext is set and the
            // loop continues. At i = 1 the start is hidden, and the end matches the start of 2. At
            // i = 2 the start is hidden, and the end has no start at 3, so one row is written with
            // the start of 0 and the end of 2.
            for (int i = 0; i < raviPushyaCount; i++)
            {
                if (raviPushyaDates.Contains(i))
                {
                    if (!skipNext && raviPushyaStarts.Contains(i))
                    {
                        if (currentDate.Month != ((DallaRa.DtType)raviPushyaDates[i]).Month)
                        {
                            currentDate = (DallaRa.DtType)raviPushyaDates[i];
                            rowCounter += 1;
                            row = yogaTable.NewRow();
                            row["MonthNo"] = currentDate.Month;
                            row["Year"] = currentDate.Year;
                            row["Type"] = 8;
                            row["SNo"] = rowCounter;
                            row["Date"] = 0;
                            row["Time"] = "";
                            row["Day"] = "";
                            yogaTable.Rows.Add(row);
                        }
                        currentDate = (DallaRa.DtType)raviPushyaDates[i];
                        formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(raviPushyaStarts[i]), out timeText);
                        startText = timeText;
                    }

                    if (raviPushyaEnds.Contains(i))
                    {
                        if (raviPushyaStarts.Contains(i + 1))
                        {
                            formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(raviPushyaStarts[i + 1]), out timeText);
                            endText = string.Format("{0:D2}", ((DallaRa.DtType)raviPushyaDates[i + 1]).Day) + " " + MonthNamesShort[((DallaRa.DtType)raviPushyaDates[i + 1]).Month - 1] + " " + timeText;
                            formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(raviPushyaEnds[i]), out timeText);
                            currentDate = (DallaRa.DtType)raviPushyaDates[i];
                            timeText = string.Format("{0:D2}", currentDate.Day) + " " + MonthNamesShort[currentDate.Month - 1] + " " + timeText;
                            if (timeText == endText)
                            {
                                skipNext = true;
                                continue;
                            }

                            skipNext = false;
                        }

                        currentDate = (DallaRa.DtType)raviPushyaDates[i];
                        formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(raviPushyaEnds[i]), out timeText);
                        endText = timeText;
                        row = yogaTable.NewRow();
                        rowCounter += 1;
                        row["MonthNo"] = currentDate.Month;
                        row["Year"] = currentDate.Year;
                        row["SNo"] = rowCounter;
                        row["Type"] = 8;
                        row["Date"] = currentDate.Day;
                        row["Time"] = startText + " - " + endText;
                        row["Day"] = WeekdayNames[System.Convert.ToInt32(raviPushyaDays[i])];
                        yogaTable.Rows.Add(row);
                    }
                }
            }

            currentDate = default(DallaRa.DtType);
            skipNext = false;
            // Type 9 is the last kind. After this loop yogaTable is complete and is only read from
            // then on, so its row count, together with the distinct Type count, fixes totalRows
            // for the whole layout.
            for (int i = 0; i < raviYogaCount; i++)
            {
                if (raviYogaDates.Contains(i))
                {
                    if (!skipNext && raviYogaStarts.Contains(i))
                    {
                        if (currentDate.Month != ((DallaRa.DtType)raviYogaDates[i]).Month)
                        {
                            currentDate = (DallaRa.DtType)raviYogaDates[i];
                            rowCounter += 1;
                            row = yogaTable.NewRow();
                            row["MonthNo"] = currentDate.Month;
                            row["Year"] = currentDate.Year;
                            row["Type"] = 9;
                            row["SNo"] = rowCounter;
                            row["Date"] = 0;
                            row["Time"] = "";
                            row["Day"] = "";
                            yogaTable.Rows.Add(row);
                        }
                        currentDate = (DallaRa.DtType)raviYogaDates[i];
                        formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(raviYogaStarts[i]), out timeText);
                        startText = timeText;
                    }

                    if (raviYogaEnds.Contains(i))
                    {
                        if (raviYogaStarts.Contains(i + 1))
                        {
                            formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(raviYogaStarts[i + 1]), out timeText);
                            endText = string.Format("{0:D2}", ((DallaRa.DtType)raviYogaDates[i + 1]).Day) + " " + MonthNamesShort[((DallaRa.DtType)raviYogaDates[i + 1]).Month - 1] + " " + timeText;
                            formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(raviYogaEnds[i]), out timeText);
                            currentDate = (DallaRa.DtType)raviYogaDates[i];
                            timeText = string.Format("{0:D2}", currentDate.Day) + " " + MonthNamesShort[currentDate.Month - 1] + " " + timeText;
                            if (timeText == endText)
                            {
                                skipNext = true;
                                continue;
                            }

                            skipNext = false;
                        }

                        currentDate = (DallaRa.DtType)raviYogaDates[i];
                        formatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(raviYogaEnds[i]), out timeText);
                        endText = timeText;
                        row = yogaTable.NewRow();
                        rowCounter += 1;
                        row["MonthNo"] = currentDate.Month;
                        row["Year"] = currentDate.Year;
                        row["SNo"] = rowCounter;
                        row["Type"] = 9;
                        row["Date"] = currentDate.Day;
                        row["Time"] = startText + " - " + endText;
                        row["Day"] = WeekdayNames[System.Convert.ToInt32(raviYogaDays[i])];
                        yogaTable.Rows.Add(row);
                    }
                }
            }

            // yogaTypeCount is the number of Type values set above.
            int yogaTypeCount = 9;
            // Each kind gets one extra rendered row for its yoga-name heading, and that row is not
            // in yogaTable. So totalRows is the number of slots the layout will fill: every table
            // row takes one slot, whether it is a month heading or a period, and each kind with
            // rows adds one more. The four page sizes worked out below add up to exactly
            // totalRows. The last slot filled is therefore the last row of column 4 on the fourth
            // page, and a page's content reaches Page only when its column 4 fills.
            rowCounter = yogaTable.Rows.Count + yogaTable.DefaultView.ToTable(true, "Type").Rows.Count;
            // totalRows is kept apart from rowCounter because it is needed again when the fourth
            // page is sized. pageRows, the slot count of each of the first three pages, is
            // totalRows divided by 4 and rounded down. rowsPerColumn is pageRows divided by 4 and
            // rounded down. With totalRows 50, pageRows is 12 and rowsPerColumn is 3.
            int totalRows = rowCounter;
            int pageRows = System.Convert.ToInt32(Math.Floor(totalRows / 4d));
            int rowsPerColumn = System.Convert.ToInt32(Math.Floor(pageRows / 4d));
            // column1Rows to column4Rows are the slot counts of the current page's four column
            // grids. Each grid is given exactly that many RowDefinitions, and placement moves to
            // the next grid once its count is reached, so these numbers, the grids and the
            // placement counters must agree.
            int column1Rows = 0;
            int column2Rows = 0;
            int column3Rows = 0;
            int column4Rows = 0;
            // columnCount is the number of table columns. It is used in the split arithmetic, as
            // the span of the title and horizontal rules, and as the bound of the caption loop.
            int columnCount = 4;
            // When pageRows divides evenly by four, every column gets rowsPerColumn slots. With
            // pageRows 12 the columns get 3, 3, 3 and 3.
            if (pageRows == rowsPerColumn * columnCount)
            {
                int share = rowsPerColumn;
                column4Rows = share;
                column3Rows = share;
                column2Rows = share;
                column1Rows = share;
            }
            else
            {
                int share = rowsPerColumn;
                column4Rows = share;
                column3Rows = share;
                column2Rows = share;
                column1Rows = share;
                // Otherwise the remainder k, which is pageRows minus four times rowsPerColumn,
                // adds one slot to each of the first k columns in turn. With pageRows 14,
                // rowsPerColumn is 3 and k is 2, so columns 1 and 2 get 4 and columns 3 and 4 get
                // 3, giving 14 slots in all.
                if (pageRows - rowsPerColumn * columnCount > 0)
                    column1Rows += 1;
                if (pageRows - (rowsPerColumn * columnCount + 1) > 0)
                    column2Rows += 1;
                if (pageRows - (rowsPerColumn * columnCount + 2) > 0)
                    column3Rows += 1;
                if (pageRows - (rowsPerColumn * columnCount + 3) > 0)
                    column4Rows += 1;
            }

            // Only left and top are converted by ScaleHorizontal and ScaleVertical before being used as margins. right
            // and bottom go into the margin as given.
            double pageLeft, pageRight, pageBottom;
            pageLeft = left;
            pageRight = right;
            pageBottom = bottom;
            // This begins the first page. The same StartPage, BaseOffset, ComputeScale, ScaleHorizontal and ScaleVertical
            // sequence is repeated each time a later page is begun.
            StartPage();
            // BaseOffset is set to 0 before ComputeScale, in the same order for every page begun
            // by this method.
            BaseOffset = 0;
            // ComputeScale is called with the same width and height for every page. ScaleX and
            // ScaleY are read only after this call, both here and when a later page begins.
            ComputeScale(width, height);
            double marginLeft;
            marginLeft = ScaleHorizontal(pageLeft);
            double marginTop;
            marginTop = ScaleVertical(top);
            double scale;
            // scale is the smaller of ScaleX and ScaleY, so fonts shrink with whichever factor is
            // tighter. Column widths use ScaleX directly and row heights use ScaleY directly.
            scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }

            // ChartType values other than 0 and 11 select one set of font sizes, the second title
            // string and a title built from a Run. 0 and 11 select the other set, the English
            // title and a plain TextBlock title. The cast to int truncates every size. With
            // BaseSize 12, Padding 0 and scale 0.8, SmallFontSize2 is 9, because 9.6 truncates to
            // 9.
            if (ChartType != 0 && ChartType != 11)
            {
                // Continuing that example, TitleFontSize2 comes from 13 × 0.8 = 10.4 and is 10,
                // and CellFontSize comes from 8 × 0.8 = 6.4 and is 6. The cell font is therefore
                // several points below the caption fonts, and it shrinks fastest as scale falls.
                SmallFontSize2 = (int)((BaseSize + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + 2d + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize + 1d + Padding) * scale);
                CellFontSize = (int)((BaseSize - 4d + Padding) * scale);
            }
            else
            {
                // This branch takes 1 off each base and uses ValueBaseSize instead of BaseSize for
                // CellFontSize. With BaseSize 12, Padding 0 and scale 1, SmallFontSize2 and
                // TitleFontSize2 are both 11.
                SmallFontSize2 = (int)((BaseSize - 1d + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase - 1d + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize - 1d + Padding) * scale);
                CellFontSize = (int)((ValueBaseSize - 1d + Padding) * scale);
            }

            // table is the page's outer grid. Rows 0 and 1 hold the title, row 2 the column
            // captions and row 3 the four column grids, and the four equal columns each hold one
            // column grid. rowIndex tracks the last row added and ends at 3 once setup is done,
            // and the rule positions are computed from it.
            var table = new Grid();
            ColumnDefinition columnDef = null;
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;
            columnDef = new ColumnDefinition();
            // Each table column is 160·ScaleX wide. This matches the 20 + 40 + 100 = 160 of a column
            // grid's date, weekday and time cells, so a column grid exactly fills its column.
            columnDef.Width = new GridLength(160d * ScaleX);
            table.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(160d * ScaleX);
            table.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(160d * ScaleX);
            table.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(160d * ScaleX);
            table.ColumnDefinitions.Add(columnDef);
            // rowIndex starts at -1 so that each Add followed by rowIndex += 1 leaves it equal to
            // the index of the row just added: 0, then 1, 2 and 3.
            int rowIndex = -1;
            table.RowDefinitions.Add(new RowDefinition());
            rowIndex += 1;
            table.RowDefinitions[0].Height = new GridLength(18d * ScaleY);
            // pageGrid has a single cell that will hold the viewbox. Its width and height match
            // the table's, and its margin combines the scaled left and top with the unscaled right
            // and bottom.
            var pageGrid = new Grid();
            pageGrid.RowDefinitions.Add(new RowDefinition());
            pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
            var viewbox = new Viewbox();
            pageGrid.Margin = new Thickness(marginLeft, marginTop, pageRight, pageBottom);
            pageGrid.Width = width * WidthScale;
            pageGrid.Height = height * HeightScale;
            pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // With Stretch.Uniform the viewbox scales its content, the framed table, by one factor
            // in both directions, so the aspect ratio is kept while the content fits the page
            // grid. It is aligned to the left.
            viewbox.Stretch = Stretch.Uniform;
            table.RowDefinitions.Add(new RowDefinition());
            rowIndex += 1;
            table.RowDefinitions[1].Height = new GridLength(18d * ScaleY);
            // timeText is reused for the page title. The English text stays for ChartType 0 and
            // 11, and any other ChartType replaces it with the second string.
            timeText = "SarvarthSiddhi and Other Yogas";
            if (ChartType != 0 && ChartType != 11)
            {
                timeText = "lokZFkZflf¯ ,oa vU; ;¨x";
            }

            TextBlock textBlock = null;
            Run run = null;
            // Both title forms span rows 0 and 1 and all four columns, centred. The first form
            // sets the font size, family, weight and colour on a Run inside the TextBlock, using
            // Fonts.zch. The second sets them on the TextBlock itself, using Fonts.zdx.
            if (ChartType != 0 && ChartType != 11)
            {
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.CaptionForeground);
                // rowIndex is 1 at this point, so rowIndex − 1 places the title in row 0, and the
                // span of 2 covers both 18·ScaleY title rows.
                Grid.SetRow(textBlock, rowIndex - 1);
                Grid.SetRowSpan(textBlock, 2);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, columnCount);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                run = new Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.zch;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.CaptionForeground);
                run.FontWeight = FontWeights.Bold;
                run.Text = timeText;
                textBlock.Inlines.Add(run);
                table.Children.Add(textBlock);
            }
            else
            {
                textBlock = new TextBlock();
                textBlock.FontSize = TitleFontSize;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.CaptionForeground);
                textBlock.FontFamily = Fonts.zdx;
                textBlock.FontWeight = FontWeights.Bold;
                Grid.SetRow(textBlock, rowIndex - 1);
                Grid.SetRowSpan(textBlock, 2);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, columnCount);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = timeText;
                table.Children.Add(textBlock);
            }

            table.RowDefinitions.Add(new RowDefinition());
            rowIndex += 1;
            table.RowDefinitions[2].Height = new GridLength(16d * ScaleY);
            // Latitudes is reassigned to hold the three column captions. Each caption is one
            // segment of a resource string after ExpandTemplateSegments, taken at index 0, 2 and 0
            // of the three strings in turn. It is rebuilt the same way for every new page.
            Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[2], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Time"), ref LanguageResources)[0] };
            StackPanel headerPanel = null;
            // Each of the four table columns gets its own caption panel in row 2. The panel is a
            // horizontal StackPanel holding the three captions in order, so the captions repeat
            // above every column grid.
            for (int column = 0; column < columnCount; column++)
            {
                headerPanel = new StackPanel();
                headerPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                headerPanel.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(headerPanel, rowIndex);
                Grid.SetColumn(headerPanel, column);
                for (int item = 0; item < Latitudes.Length; item++)
                {
                    textBlock = new TextBlock();
                    textBlock.FontSize = TitleFontSize2;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.CaptionForeground);
                    textBlock.FontFamily = Fonts.zch;
                    textBlock.FontWeight = FontWeights.Bold;
                    textBlock.Margin = new Thickness(5d, 0d, 0d, 0d);
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.Text = Latitudes[item] + " ";
                    // The second caption gets three trailing spaces instead of one, which widens
                    // the gap before the third caption in each panel.
                    if (item == 1)
                    {
                        textBlock.Text = Latitudes[item] + "   ";
                    }

                    headerPanel.Children.Add(textBlock);
                }

                table.Children.Add(headerPanel);
            }

            table.RowDefinitions.Add(new RowDefinition());
            rowIndex += 1;
            // columnRow briefly holds rowIndex and is reset to 0 below, before placement starts.
            // From then on it is the slot index inside the current column grid.
            int columnRow;
            columnRow = rowIndex;
            Grid column1, column2, column3, column4;
            // Each column grid matches the cells of a period row: three columns of 20, 40 and 100
            // times ScaleX, and exactly column1Rows to column4Rows star-sized rows. The heading
            // code sets RowDefinitions[columnRow].Height directly, so placement must never move
            // past a grid's slot count.
            column1 = new Grid();
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(20d * ScaleX);
            column1.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40d * ScaleX);
            column1.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(100d * ScaleX);
            column1.ColumnDefinitions.Add(columnDef);
            for (int n = 0; n < column1Rows; n++)
            {
                column1.RowDefinitions.Add(new RowDefinition());
            }

            column2 = new Grid();
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(20d * ScaleX);
            column2.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40d * ScaleX);
            column2.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(100d * ScaleX);
            column2.ColumnDefinitions.Add(columnDef);
            for (int n = 0; n < column2Rows; n++)
            {
                column2.RowDefinitions.Add(new RowDefinition());
            }

            column3 = new Grid();
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(20d * ScaleX);
            column3.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40d * ScaleX);
            column3.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(100d * ScaleX);
            column3.ColumnDefinitions.Add(columnDef);
            for (int n = 0; n < column3Rows; n++)
            {
                column3.RowDefinitions.Add(new RowDefinition());
            }

            column4 = new Grid();
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(20d * ScaleX);
            column4.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(40d * ScaleX);
            column4.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(100d * ScaleX);
            column4.ColumnDefinitions.Add(columnDef);
            for (int n = 0; n < column4Rows; n++)
            {
                column4.RowDefinitions.Add(new RowDefinition());
            }

            // All four column grids sit in table row rowIndex, which is 3 here, one per table
            // column. They are created now, but each is added to table.Children only when it
            // fills.
            Grid.SetRow(column1, rowIndex);
            Grid.SetColumn(column1, 0);
            Grid.SetRow(column2, rowIndex);
            Grid.SetColumn(column2, 1);
            Grid.SetRow(column3, rowIndex);
            Grid.SetColumn(column3, 2);
            Grid.SetRow(column4, rowIndex);
            Grid.SetColumn(column4, 3);
            // currentType remembers the kind whose name heading was placed last. columnIndex, from
            // 0 to 3, picks the column grid being filled, and columnRow is the next free slot in
            // that grid.
            int currentType = 0;
            int columnIndex = 0;
            monthNo = 0;
            columnRow = 0;
            // yogaNames is indexed by Type − 1. The segment indexes taken from TablesGoodYoga run
            // 0, 1, 2, 5, 4, 3, then two come from PanchOthersYogaNm, then 7 from TablesGoodYoga,
            // so entry k must name the kind given Type k + 1 in the row-building loops.
            string[] yogaNames = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[1], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[2], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[5], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[4], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[3], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchOthersYogaNm"), ref LanguageResources)[1], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchOthersYogaNm"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[7] };
            int[] ruleColumns = null;
            // pageCount is the number of the page being filled, starting at 1. It decides whether
            // a closed page is followed by a new one and when the fourth page's size is worked
            // out.
            int pageCount = 1;
            Border cell = null;
            Border rule = null;
            Border frame = null;
            // The placement pass walks kinds in Type order 1 to 9, so kinds appear on the pages in
            // that order. Select returns only one kind's rows, in SNo order, which is the order
            // they were added. A kind with no rows yields an empty array and gets no name heading,
            // which matches the distinct-Type count used in totalRows.
            for (int type = 1; type <= yogaTypeCount; type++)
            {
                DataRow[] rows = yogaTable.Select("Type=" + type, "SNo ASC");
                // Resetting monthNo makes the first row of each kind count as a month heading.
                // This matches the row-building loops, which always begin a kind with a heading
                // row.
                monthNo = 0;
                for (int position = 0; position < rows.Length; position++)
                {
                    // The yoga-name heading is placed once per kind, just before that kind's first
                    // row. It uses a slot of its own and has no row in yogaTable.
                    if (currentType != System.Convert.ToInt32(rows[position]["Type"]))
                    {
                        currentType = System.Convert.ToInt32(rows[position]["Type"]);
                        cell = new Border();
                        // The name heading is a Border with 0.5 top and bottom thickness and a
                        // background from DefaultScheme.zaa. Its text is bold and centred, and it
                        // spans all three cells of the column grid.
                        cell.BorderThickness = new Thickness(0d, 0.5d, 0d, 0.5d);
                        cell.Background = new SolidColorBrush(GlobalState.DefaultScheme.zaa);
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        textBlock = new TextBlock();
                        textBlock.FontSize = SmallFontSize2;
                        textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.CaptionForeground);
                        textBlock.FontFamily = Fonts.zch;
                        textBlock.FontWeight = FontWeights.Bold;
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // currentType runs from 1 to 9, so yogaNames[currentType − 1] reads
                        // entries 0 to 8, the nine entries built above.
                        textBlock.Text = yogaNames[currentType - 1];
                        cell.Child = textBlock;
                        Grid.SetColumn(cell, 0);
                        Grid.SetRow(cell, columnRow);
                        Grid.SetColumnSpan(cell, 3);
                        // Heading rows get a fixed height of 16·ScaleY. Period rows keep the default
                        // star height and share whatever is left of the column.
                        if (columnIndex == 0)
                        {
                            column1.RowDefinitions[columnRow].Height = new GridLength(16d * ScaleY);
                            column1.Children.Add(cell);
                            columnRow += 1;
                            // When column 1 is full, it is added to table and placement moves to
                            // column 2 at slot 0. A column grid joins table only when it fills, so
                            // its children are all in place before it is attached.
                            if (columnRow >= column1Rows)
                            {
                                columnRow = 0;
                                columnIndex += 1;
                                table.Children.Add(column1);
                            }
                        }
                        else if (columnIndex == 1)
                        {
                            column2.RowDefinitions[columnRow].Height = new GridLength(16d * ScaleY);
                            column2.Children.Add(cell);
                            columnRow += 1;
                            if (columnRow >= column2Rows)
                            {
                                columnRow = 0;
                                columnIndex += 1;
                                table.Children.Add(column2);
                            }
                        }
                        else if (columnIndex == 2)
                        {
                            column3.RowDefinitions[columnRow].Height = new GridLength(16d * ScaleY);
                            column3.Children.Add(cell);
                            columnRow += 1;
                            if (columnRow >= column3Rows)
                            {
                                columnRow = 0;
                                columnIndex += 1;
                                table.Children.Add(column3);
                            }
                        }
                        else if (columnIndex == 3)
                        {
                            column4.RowDefinitions[columnRow].Height = new GridLength(16d * ScaleY);
                            column4.Children.Add(cell);
                            columnRow += 1;
                            // Filling column 4 closes the page. The rules, frame and scaling are
                            // added, the page goes onto Page and, unless this is the fourth page, a
                            // new page is begun. The same block follows a period row and a month
                            // heading further down, and all three copies must be kept alike.
                            // Closing can happen right after a yoga-name heading, so a page may
                            // end with a heading whose periods start on the next page.
                            if (columnRow >= column4Rows)
                            {
                                columnRow = 0;
                                columnIndex = 0;
                                table.Children.Add(column4);
                                // Rules are Borders with a single one-unit side. Those spanning
                                // columnCount draw horizontal lines across all four columns, and
                                // the first two, aligned to the top and the bottom of row 2, edge
                                // the caption row.
                                rule = new Border();
                                rule.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
                                rule.CornerRadius = new CornerRadius(BorderRadius);
                                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                                rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                rule.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                                Grid.SetRow(rule, 2);
                                Grid.SetColumn(rule, 0);
                                Grid.SetColumnSpan(rule, columnCount);
                                table.Children.Add(rule);
                                rule = new Border();
                                rule.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
                                rule.CornerRadius = new CornerRadius(BorderRadius);
                                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                                rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                                Grid.SetRow(rule, 2);
                                Grid.SetColumn(rule, 0);
                                Grid.SetColumnSpan(rule, columnCount);
                                table.Children.Add(rule);
                                rule = new Border();
                                rule.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
                                rule.CornerRadius = new CornerRadius(BorderRadius);
                                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                                rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                                Grid.SetRow(rule, rowIndex - 1);
                                Grid.SetColumn(rule, 0);
                                Grid.SetColumnSpan(rule, columnCount);
                                table.Children.Add(rule);
                                // One vertical rule is drawn at the right edge of each of the four
                                // columns. Each starts at row 2 and spans rowIndex − 1 rows, which
                                // with rowIndex 3 covers the caption row and the row holding the
                                // column grids.
                                ruleColumns = new[] { 0, 1, 2, 3 };
                                for (int ruleIndex = 0; ruleIndex < ruleColumns.Length; ruleIndex++)
                                {
                                    rule = new Border();
                                    rule.BorderThickness = new Thickness(1d, 0d, 0d, 0d);
                                    rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                                    rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                                    rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                    Grid.SetRow(rule, 2);
                                    Grid.SetColumn(rule, ruleColumns[ruleIndex]);
                                    Grid.SetRowSpan(rule, rowIndex - 1);
                                    table.Children.Add(rule);
                                }

                                // Without BordersEnabled, the outer sides and bottom are drawn as separate
                                // lines. With BordersEnabled, the frame border below draws the whole
                                // outline, with corners rounded by BorderRadius.
                                if (!BordersEnabled)
                                {
                                    rule = new Border();
                                    rule.BorderThickness = new Thickness(1d, 0d, 0d, 0d);
                                    rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                                    rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                                    rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                    Grid.SetRow(rule, 2);
                                    Grid.SetColumn(rule, 5);
                                    Grid.SetRowSpan(rule, rowIndex + 1);
                                    table.Children.Add(rule);
                                    rule = new Border();
                                    rule.BorderThickness = new Thickness(1d, 0d, 0d, 0d);
                                    rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                                    rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                    rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                    Grid.SetRow(rule, 2);
                                    Grid.SetColumn(rule, 0);
                                    Grid.SetRowSpan(rule, rowIndex + 1);
                                    table.Children.Add(rule);
                                    rule = new Border();
                                    rule.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
                                    rule.CornerRadius = new CornerRadius(BorderRadius);
                                    rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                                    rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                    rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                                    Grid.SetRow(rule, rowIndex);
                                    Grid.SetColumn(rule, 0);
                                    Grid.SetColumnSpan(rule, columnCount);
                                    table.Children.Add(rule);
                                }

                                // A frame Border is created whether or not BordersEnabled is set,
                                // because the viewbox always takes it as its child. Only its
                                // thickness, brush and corner radius depend on BordersEnabled.
                                frame = new Border();
                                if (BordersEnabled)
                                {
                                    frame.BorderThickness = new Thickness(1d, 1d, 1d, 1d);
                                    frame.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                                    frame.CornerRadius = new CornerRadius(BorderRadius);
                                }

                                int firstRule = 1;
                                // The two helpers receive the table by ref, together with
                                // rowIndex, after the column grids and rules are already in table.
                                // Anything they add goes into the same table before it is wrapped
                                // in the frame.
                                AddRangeRowRules(ref table, 2, firstRule + 1, rowIndex);
                                int verticalRule = 1;
                                AddVerticalRulesAt(ref table, verticalRule, new[] { 0, 2, 4 }, rowIndex);
                                // The nesting runs table inside frame, frame inside viewbox,
                                // viewbox inside pageGrid, and pageGrid inside Page. Each closed
                                // page adds one more pageGrid to Page, and Page.Background is set
                                // again each time.
                                frame.Child = table;
                                viewbox.Child = frame;
                                pageGrid.Children.Add(viewbox);
                                Page.Children.Add(pageGrid);
                                Page.Background = new SolidColorBrush(GlobalState.DefaultScheme.ScreenBackground);
                                // After the fourth page no new page is begun, and AddCurrentPage is
                                // not called from here for that final page.
                                if (pageCount < 4)
                                {
                                    // When alcy is set, page numbering goes through PageNumber2
                                    // only, and AddCurrentPage is not called. Once PageNumber2
                                    // equals MaxPages, the method returns at once, so the
                                    // remaining rows are not placed and ActiveSet is left as it
                                    // was.
                                    if (alcy)
                                    {
                                        if (MaxPages == PageNumber2)
                                        {
                                            return;
                                        }

                                        PageNumber2 += 1;
                                    }
                                    else
                                    {
                                        // Without alcy, PageNumber advances, AddCurrentPage is
                                        // called, PageNumber2 advances, and PageLabels maps the
                                        // new PageNumber to PageLabelPrefix followed by "-[",
                                        // PageNumber2 and "]". If PageNumber2 reaches 3, for
                                        // example, the label ends in "-[3]".
                                        PageNumber += 1;
                                        AddCurrentPage();
                                        PageNumber2 += 1;
                                        PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
                                    }

                                    // pageCount moves on to the page about to begin. pageRows and
                                    // rowsPerColumn are worked out again only when it reaches 4,
                                    // so pages 2 and 3 reuse the sizes of page 1.
                                    pageCount += 1;
                                    if (pageCount == 4)
                                    {
                                        // The fourth page takes what the first three leave,
                                        // totalRows − 3·pageRows, written here as totalRows −
                                        // 4·pageRows + pageRows. With totalRows 50 and pageRows 12
                                        // this gives 14, and rowsPerColumn becomes 3.
                                        pageRows = totalRows - pageRows * 4 + pageRows;
                                        rowsPerColumn = System.Convert.ToInt32(Math.Floor(pageRows / 4d));
                                    }

                                    // The next page's columns are split by the same rule as the
                                    // first page, now using the pageRows that applies to the new
                                    // page.
                                    if (pageRows == rowsPerColumn * columnCount)
                                    {
                                        int share = rowsPerColumn;
                                        column4Rows = share;
                                        column3Rows = share;
                                        column2Rows = share;
                                        column1Rows = share;
                                    }
                                    else
                                    {
                                        int share = rowsPerColumn;
                                        column4Rows = share;
                                        column3Rows = share;
                                        column2Rows = share;
                                        column1Rows = share;
                                        if (pageRows - rowsPerColumn * columnCount > 0)
                                            column1Rows += 1;
                                        if (pageRows - (rowsPerColumn * columnCount + 1) > 0)
                                            column2Rows += 1;
                                        if (pageRows - (rowsPerColumn * columnCount + 2) > 0)
                                            column3Rows += 1;
                                        if (pageRows - (rowsPerColumn * columnCount + 3) > 0)
                                            column4Rows += 1;
                                    }

                                    // The title is chosen again by ChartType for each new page.
                                    // timeText is free to reuse here because no period text is
                                    // pending during layout.
                                    timeText = "SarvarthSiddhi and Other Yogas";
                                    if (ChartType != 0 && ChartType != 11)
                                    {
                                        timeText = "lokZFkZflf¯ ,oa vU; ;¨x";
                                    }

                                    pageLeft = left;
                                    pageRight = right;
                                    pageBottom = bottom;
                                    // The next page begins exactly like the first: StartPage,
                                    // BaseOffset, ComputeScale and the scaled margins, then the
                                    // scale and font sizes. Each page's fonts therefore follow the
                                    // ScaleX and ScaleY that ComputeScale leaves for that page.
                                    StartPage();
                                    BaseOffset = 0;
                                    ComputeScale(width, height);
                                    marginLeft = ScaleHorizontal(pageLeft);
                                    marginTop = ScaleVertical(top);
                                    scale = ScaleX;
                                    if (ScaleX > ScaleY)
                                    {
                                        scale = ScaleY;
                                    }

                                    if (ChartType != 0 && ChartType != 11)
                                    {
                                        SmallFontSize2 = (int)((BaseSize + Padding) * scale);
                                        TitleFontSize = (int)((TitleFontBase + 2d + Padding) * scale);
                                        TitleFontSize2 = (int)((BaseSize + 1d + Padding) * scale);
                                        CellFontSize = (int)((BaseSize - 4d + Padding) * scale);
                                    }
                                    else
                                    {
                                        SmallFontSize2 = (int)((BaseSize - 1d + Padding) * scale);
                                        TitleFontSize = (int)((TitleFontBase - 1d + Padding) * scale);
                                        TitleFontSize2 = (int)((BaseSize - 1d + Padding) * scale);
                                        CellFontSize = (int)((ValueBaseSize - 1d + Padding) * scale);
                                    }

                                    // A fresh table, pageGrid and viewbox replace the ones just
                                    // placed on Page, since a WPF element can have only one parent
                                    // and the old ones now belong to the closed page.
                                    table = new Grid();
                                    table.Width = width * WidthScale;
                                    table.Height = height * HeightScale;
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(160d * ScaleX);
                                    table.ColumnDefinitions.Add(columnDef);
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(160d * ScaleX);
                                    table.ColumnDefinitions.Add(columnDef);
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(160d * ScaleX);
                                    table.ColumnDefinitions.Add(columnDef);
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(160d * ScaleX);
                                    table.ColumnDefinitions.Add(columnDef);
                                    // rowIndex restarts at -1, so the new table's rows are again
                                    // numbered 0 to 3 and every rule position computed from
                                    // rowIndex is the same on every page.
                                    rowIndex = -1;
                                    table.RowDefinitions.Add(new RowDefinition());
                                    rowIndex += 1;
                                    table.RowDefinitions[0].Height = new GridLength(18d * ScaleY);
                                    pageGrid = new Grid();
                                    pageGrid.RowDefinitions.Add(new RowDefinition());
                                    pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
                                    viewbox = new Viewbox();
                                    pageGrid.Margin = new Thickness(marginLeft, marginTop, pageRight, pageBottom);
                                    pageGrid.Width = width * WidthScale;
                                    pageGrid.Height = height * HeightScale;
                                    pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                    Grid.SetRow(viewbox, 0);
                                    Grid.SetColumn(viewbox, 0);
                                    viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                    viewbox.Stretch = Stretch.Uniform;
                                    table.RowDefinitions.Add(new RowDefinition());
                                    rowIndex += 1;
                                    table.RowDefinitions[1].Height = new GridLength(18d * ScaleY);
                                    if (ChartType != 0 && ChartType != 11)
                                    {
                                        textBlock = new TextBlock();
                                        textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.CaptionForeground);
                                        Grid.SetRow(textBlock, rowIndex - 1);
                                        Grid.SetRowSpan(textBlock, 2);
                                        Grid.SetColumn(textBlock, 0);
                                        Grid.SetColumnSpan(textBlock, columnCount);
                                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        run = new Run();
                                        run.FontSize = TitleFontSize;
                                        run.FontFamily = Fonts.zch;
                                        run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.CaptionForeground);
                                        run.FontWeight = FontWeights.Bold;
                                        run.Text = timeText;
                                        textBlock.Inlines.Add(run);
                                        table.Children.Add(textBlock);
                                    }
                                    else
                                    {
                                        textBlock = new TextBlock();
                                        textBlock.FontSize = TitleFontSize;
                                        textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.CaptionForeground);
                                        textBlock.FontFamily = Fonts.zdx;
                                        textBlock.FontWeight = FontWeights.Bold;
                                        Grid.SetRow(textBlock, rowIndex - 1);
                                        Grid.SetRowSpan(textBlock, 2);
                                        Grid.SetColumn(textBlock, 0);
                                        Grid.SetColumnSpan(textBlock, columnCount);
                                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        textBlock.Text = timeText;
                                        table.Children.Add(textBlock);
                                    }

                                    table.RowDefinitions.Add(new RowDefinition());
                                    rowIndex += 1;
                                    table.RowDefinitions[2].Height = new GridLength(16d * ScaleY);
                                    // The captions are built again from the same resource
                                    // segments, so every page shows the same three captions above
                                    // each column.
                                    Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[2], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Time"), ref LanguageResources)[0] };
                                    for (int column = 0; column < columnCount; column++)
                                    {
                                        headerPanel = new StackPanel();
                                        headerPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                                        headerPanel.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                        Grid.SetRow(headerPanel, rowIndex);
                                        Grid.SetColumn(headerPanel, column);
                                        for (int item = 0; item < Latitudes.Length; item++)
                                        {
                                            textBlock = new TextBlock();
                                            textBlock.FontSize = TitleFontSize2;
                                            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.CaptionForeground);
                                            textBlock.FontFamily = Fonts.zch;
                                            textBlock.FontWeight = FontWeights.Bold;
                                            textBlock.Margin = new Thickness(5d, 0d, 0d, 0d);
                                            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                            textBlock.Text = Latitudes[item] + " ";
                                            if (item == 1)
                                            {
                                                textBlock.Text = Latitudes[item] + "   ";
                                            }

                                            headerPanel.Children.Add(textBlock);
                                        }

                                        table.Children.Add(headerPanel);
                                    }

                                    table.RowDefinitions.Add(new RowDefinition());
                                    rowIndex += 1;
                                    // columnRow returns to slot 0, and the new column grids are
                                    // built with the slot counts just worked out. columnIndex was
                                    // already set to 0 when column 4 filled.
                                    columnRow = 0;
                                    column1 = new Grid();
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(20d * ScaleX);
                                    column1.ColumnDefinitions.Add(columnDef);
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(40d * ScaleX);
                                    column1.ColumnDefinitions.Add(columnDef);
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(100d * ScaleX);
                                    column1.ColumnDefinitions.Add(columnDef);
                                    for (int n = 0; n < column1Rows; n++)
                                    {
                                        column1.RowDefinitions.Add(new RowDefinition());
                                    }

                                    column2 = new Grid();
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(20d * ScaleX);
                                    column2.ColumnDefinitions.Add(columnDef);
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(40d * ScaleX);
                                    column2.ColumnDefinitions.Add(columnDef);
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(100d * ScaleX);
                                    column2.ColumnDefinitions.Add(columnDef);
                                    for (int n = 0; n < column2Rows; n++)
                                    {
                                        column2.RowDefinitions.Add(new RowDefinition());
                                    }

                                    column3 = new Grid();
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(20d * ScaleX);
                                    column3.ColumnDefinitions.Add(columnDef);
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(40d * ScaleX);
                                    column3.ColumnDefinitions.Add(columnDef);
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(100d * ScaleX);
                                    column3.ColumnDefinitions.Add(columnDef);
                                    for (int n = 0; n < column3Rows; n++)
                                    {
                                        column3.RowDefinitions.Add(new RowDefinition());
                                    }

                                    column4 = new Grid();
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(20d * ScaleX);
                                    column4.ColumnDefinitions.Add(columnDef);
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(40d * ScaleX);
                                    column4.ColumnDefinitions.Add(columnDef);
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(100d * ScaleX);
                                    column4.ColumnDefinitions.Add(columnDef);
                                    for (int n = 0; n < column4Rows; n++)
                                    {
                                        column4.RowDefinitions.Add(new RowDefinition());
                                    }

                                    // The new column grids go into row 3 of the new table, one per
                                    // column, as on the first page. Like those, each is added to
                                    // the table only when it fills.
                                    Grid.SetRow(column1, rowIndex);
                                    Grid.SetColumn(column1, 0);
                                    Grid.SetRow(column2, rowIndex);
                                    Grid.SetColumn(column2, 1);
                                    Grid.SetRow(column3, rowIndex);
                                    Grid.SetColumn(column3, 2);
                                    Grid.SetRow(column4, rowIndex);
                                    Grid.SetColumn(column4, 3);
                                }
                            }
                        }
                    }

                    // A change of MonthNo makes this row a month heading. The text is the MonthNames
                    // entry for the month, then separatorText, then the year of this heading row.
                    // Heading rows are placed by the shared block at the end of the loop.
                    // Period rows are placed inside the else branch and leave by continue.
                    if (monthNo != System.Convert.ToInt32(rows[position]["MonthNo"]))
                    {
                        // monthNo takes the heading row's month, so the period rows of that month
                        // that follow fall into the else branch. Only MonthNo is compared, not
                        // Year.
                        monthNo = System.Convert.ToInt32(rows[position]["MonthNo"]);
                        cell = new Border();
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        textBlock = new TextBlock();
                        textBlock.FontSize = SmallFontSize2;
                        textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.CaptionForeground);
                        textBlock.FontFamily = Fonts.zch;
                        textBlock.FontWeight = FontWeights.Bold;
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // MonthNames is indexed by monthNo − 1, so monthNo must be from 1 to 12.
                        // The year printed is the heading row's own Year. With monthNo 3, for
                        // example, the text begins with MonthNames[2], followed by separatorText,
                        // a space and the year.
                        textBlock.Text = MonthNames[monthNo - 1] + separatorText + " " + rows[position]["Year"].ToString();
                        cell.Child = textBlock;
                        Grid.SetColumn(cell, 0);
                        Grid.SetRow(cell, columnRow);
                        Grid.SetColumnSpan(cell, 3);
                        // Only the height of the slot the month heading will take is set here. The
                        // heading cell is added to the same column grid after this if-else, before
                        // columnRow moves on.
                        if (columnIndex == 0)
                        {
                            column1.RowDefinitions[columnRow].Height = new GridLength(16d * ScaleY);
                        }
                        else if (columnIndex == 1)
                        {
                            column2.RowDefinitions[columnRow].Height = new GridLength(16d * ScaleY);
                        }
                        else if (columnIndex == 2)
                        {
                            column3.RowDefinitions[columnRow].Height = new GridLength(16d * ScaleY);
                        }
                        else if (columnIndex == 3)
                        {
                            column4.RowDefinitions[columnRow].Height = new GridLength(16d * ScaleY);
                        }
                    }
                    else
                    {
                        // A period row fills one slot with three cells: the two-digit day in cell
                        // column 0, the weekday text in column 1 and the Time text in column 2.
                        // All three use columnRow, so they share one slot of the current column
                        // grid.
                        cell = new Border();
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        textBlock = new TextBlock();
                        textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                        textBlock.Margin = new Thickness(3d, 0d, 0d, 0d);
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        run = new Run();
                        // D2 pads the day to two digits, so Date 7 prints as 07. The day uses
                        // Fonts.zdx at CellFontSize, while the weekday below uses Fonts.zch at
                        // SmallFontSize2.
                        run.Text = string.Format("{0:D2}", System.Convert.ToInt32(rows[position]["Date"]));
                        run.FontFamily = Fonts.zdx;
                        run.FontSize = CellFontSize;
                        textBlock.Inlines.Add(run);
                        cell.Child = textBlock;
                        Grid.SetColumn(cell, 0);
                        Grid.SetRow(cell, columnRow);
                        if (columnIndex == 0)
                        {
                            column1.Children.Add(cell);
                        }
                        else if (columnIndex == 1)
                        {
                            column2.Children.Add(cell);
                        }
                        else if (columnIndex == 2)
                        {
                            column3.Children.Add(cell);
                        }
                        else if (columnIndex == 3)
                        {
                            column4.Children.Add(cell);
                        }

                        cell = new Border();
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        textBlock = new TextBlock();
                        textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        run = new Run();
                        // Day holds the WeekdayNames text stored when the row was built, so no
                        // lookup is needed here.
                        run.Text = rows[position]["Day"].ToString();
                        run.FontFamily = Fonts.zch;
                        run.FontSize = SmallFontSize2;
                        textBlock.Inlines.Add(run);
                        cell.Child = textBlock;
                        Grid.SetColumn(cell, 1);
                        Grid.SetRow(cell, columnRow);
                        if (columnIndex == 0)
                        {
                            column1.Children.Add(cell);
                        }
                        else if (columnIndex == 1)
                        {
                            column2.Children.Add(cell);
                        }
                        else if (columnIndex == 2)
                        {
                            column3.Children.Add(cell);
                        }
                        else if (columnIndex == 3)
                        {
                            column4.Children.Add(cell);
                        }

                        cell = new Border();
                        cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        textBlock = new TextBlock();
                        textBlock.FontSize = CellFontSize;
                        textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                        textBlock.FontFamily = Fonts.zdx;
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // Time holds the start text and end text joined by " - " during the
                        // building pass. The cell sits in the 100·ScaleX column, the widest of the
                        // three.
                        textBlock.Text = rows[position]["Time"].ToString();
                        cell.Child = textBlock;
                        Grid.SetColumn(cell, 2);
                        Grid.SetRow(cell, columnRow);
                        if (columnIndex == 0)
                        {
                            column1.Children.Add(cell);
                        }
                        else if (columnIndex == 1)
                        {
                            column2.Children.Add(cell);
                        }
                        else if (columnIndex == 2)
                        {
                            column3.Children.Add(cell);
                        }
                        else if (columnIndex == 3)
                        {
                            column4.Children.Add(cell);
                        }

                        // The slot moves on once per period row, only after all three cells are
                        // added. The fill checks are the same as those used after the name
                        // heading.
                        if (columnIndex == 0)
                        {
                            columnRow += 1;
                            if (columnRow >= column1Rows)
                            {
                                columnRow = 0;
                                columnIndex += 1;
                                table.Children.Add(column1);
                            }
                        }
                        else if (columnIndex == 1)
                        {
                            columnRow += 1;
                            if (columnRow >= column2Rows)
                            {
                                columnRow = 0;
                                columnIndex += 1;
                                table.Children.Add(column2);
                            }
                        }
                        else if (columnIndex == 2)
                        {
                            columnRow += 1;
                            if (columnRow >= column3Rows)
                            {
                                columnRow = 0;
                                columnIndex += 1;
                                table.Children.Add(column3);
                            }
                        }
                        else if (columnIndex == 3)
                        {
                            columnRow += 1;
                            if (columnRow >= column4Rows)
                            {
                                columnRow = 0;
                                columnIndex = 0;
                                table.Children.Add(column4);
                                // Column 4 is added to table before the rules. WPF draws a panel's
                                // children in the order they were added unless a ZIndex is set, so
                                // the rules added next draw over the column grids.
                                rule = new Border();
                                rule.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
                                rule.CornerRadius = new CornerRadius(BorderRadius);
                                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                                rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                rule.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                                Grid.SetRow(rule, 2);
                                Grid.SetColumn(rule, 0);
                                Grid.SetColumnSpan(rule, columnCount);
                                table.Children.Add(rule);
                                rule = new Border();
                                rule.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
                                rule.CornerRadius = new CornerRadius(BorderRadius);
                                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                                rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                                Grid.SetRow(rule, 2);
                                Grid.SetColumn(rule, 0);
                                Grid.SetColumnSpan(rule, columnCount);
                                table.Children.Add(rule);
                                rule = new Border();
                                rule.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
                                rule.CornerRadius = new CornerRadius(BorderRadius);
                                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                                rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                                Grid.SetRow(rule, rowIndex - 1);
                                Grid.SetColumn(rule, 0);
                                Grid.SetColumnSpan(rule, columnCount);
                                table.Children.Add(rule);
                                ruleColumns = new[] { 0, 1, 2, 3 };
                                for (int ruleIndex = 0; ruleIndex < ruleColumns.Length; ruleIndex++)
                                {
                                    rule = new Border();
                                    rule.BorderThickness = new Thickness(1d, 0d, 0d, 0d);
                                    rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                                    rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                                    rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                    Grid.SetRow(rule, 2);
                                    Grid.SetColumn(rule, ruleColumns[ruleIndex]);
                                    Grid.SetRowSpan(rule, rowIndex - 1);
                                    table.Children.Add(rule);
                                }

                                if (!BordersEnabled)
                                {
                                    rule = new Border();
                                    rule.BorderThickness = new Thickness(1d, 0d, 0d, 0d);
                                    rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                                    rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                                    rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                    Grid.SetRow(rule, 2);
                                    Grid.SetColumn(rule, 5);
                                    Grid.SetRowSpan(rule, rowIndex + 1);
                                    table.Children.Add(rule);
                                    rule = new Border();
                                    rule.BorderThickness = new Thickness(1d, 0d, 0d, 0d);
                                    rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                                    rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                    rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                    Grid.SetRow(rule, 2);
                                    Grid.SetColumn(rule, 0);
                                    Grid.SetRowSpan(rule, rowIndex + 1);
                                    table.Children.Add(rule);
                                    rule = new Border();
                                    rule.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
                                    rule.CornerRadius = new CornerRadius(BorderRadius);
                                    rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                                    rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                    rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                                    Grid.SetRow(rule, rowIndex);
                                    Grid.SetColumn(rule, 0);
                                    Grid.SetColumnSpan(rule, columnCount);
                                    table.Children.Add(rule);
                                }

                                frame = new Border();
                                if (BordersEnabled)
                                {
                                    frame.BorderThickness = new Thickness(1d, 1d, 1d, 1d);
                                    frame.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                                    frame.CornerRadius = new CornerRadius(BorderRadius);
                                }

                                int firstRule = 1;
                                AddRangeRowRules(ref table, 2, firstRule + 1, rowIndex);
                                int verticalRule = 1;
                                AddVerticalRulesAt(ref table, verticalRule, new[] { 0, 2, 4 }, rowIndex);
                                frame.Child = table;
                                viewbox.Child = frame;
                                pageGrid.Children.Add(viewbox);
                                Page.Children.Add(pageGrid);
                                Page.Background = new SolidColorBrush(GlobalState.DefaultScheme.ScreenBackground);
                                if (pageCount < 4)
                                {
                                    if (alcy)
                                    {
                                        if (MaxPages == PageNumber2)
                                        {
                                            return;
                                        }

                                        PageNumber2 += 1;
                                    }
                                    else
                                    {
                                        PageNumber += 1;
                                        AddCurrentPage();
                                        PageNumber2 += 1;
                                        PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
                                    }

                                    pageCount += 1;
                                    if (pageCount == 4)
                                    {
                                        // Only pageRows and rowsPerColumn change for the fourth
                                        // page. totalRows and the split rule stay as they were set
                                        // before the first page.
                                        pageRows = totalRows - pageRows * 4 + pageRows;
                                        rowsPerColumn = System.Convert.ToInt32(Math.Floor(pageRows / 4d));
                                    }

                                    if (pageRows == rowsPerColumn * columnCount)
                                    {
                                        int share = rowsPerColumn;
                                        column4Rows = share;
                                        column3Rows = share;
                                        column2Rows = share;
                                        column1Rows = share;
                                    }
                                    else
                                    {
                                        int share = rowsPerColumn;
                                        column4Rows = share;
                                        column3Rows = share;
                                        column2Rows = share;
                                        column1Rows = share;
                                        if (pageRows - rowsPerColumn * columnCount > 0)
                                            column1Rows += 1;
                                        if (pageRows - (rowsPerColumn * columnCount + 1) > 0)
                                            column2Rows += 1;
                                        if (pageRows - (rowsPerColumn * columnCount + 2) > 0)
                                            column3Rows += 1;
                                        if (pageRows - (rowsPerColumn * columnCount + 3) > 0)
                                            column4Rows += 1;
                                    }

                                    timeText = "SarvarthSiddhi and Other Yogas";
                                    if (ChartType != 0 && ChartType != 11)
                                    {
                                        timeText = "lokZFkZflf¯ ,oa vU; ;¨x";
                                    }

                                    pageLeft = left;
                                    pageRight = right;
                                    pageBottom = bottom;
                                    StartPage();
                                    BaseOffset = 0;
                                    ComputeScale(width, height);
                                    marginLeft = ScaleHorizontal(pageLeft);
                                    marginTop = ScaleVertical(top);
                                    scale = ScaleX;
                                    if (ScaleX > ScaleY)
                                    {
                                        scale = ScaleY;
                                    }

                                    if (ChartType != 0 && ChartType != 11)
                                    {
                                        SmallFontSize2 = (int)((BaseSize + Padding) * scale);
                                        TitleFontSize = (int)((TitleFontBase + 2d + Padding) * scale);
                                        TitleFontSize2 = (int)((BaseSize + 1d + Padding) * scale);
                                        CellFontSize = (int)((BaseSize - 4d + Padding) * scale);
                                    }
                                    else
                                    {
                                        SmallFontSize2 = (int)((BaseSize - 1d + Padding) * scale);
                                        TitleFontSize = (int)((TitleFontBase - 1d + Padding) * scale);
                                        TitleFontSize2 = (int)((BaseSize - 1d + Padding) * scale);
                                        CellFontSize = (int)((ValueBaseSize - 1d + Padding) * scale);
                                    }

                                    table = new Grid();
                                    table.Width = width * WidthScale;
                                    table.Height = height * HeightScale;
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(160d * ScaleX);
                                    table.ColumnDefinitions.Add(columnDef);
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(160d * ScaleX);
                                    table.ColumnDefinitions.Add(columnDef);
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(160d * ScaleX);
                                    table.ColumnDefinitions.Add(columnDef);
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(160d * ScaleX);
                                    table.ColumnDefinitions.Add(columnDef);
                                    rowIndex = -1;
                                    table.RowDefinitions.Add(new RowDefinition());
                                    rowIndex += 1;
                                    table.RowDefinitions[0].Height = new GridLength(18d * ScaleY);
                                    pageGrid = new Grid();
                                    pageGrid.RowDefinitions.Add(new RowDefinition());
                                    pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
                                    viewbox = new Viewbox();
                                    pageGrid.Margin = new Thickness(marginLeft, marginTop, pageRight, pageBottom);
                                    pageGrid.Width = width * WidthScale;
                                    pageGrid.Height = height * HeightScale;
                                    pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                    Grid.SetRow(viewbox, 0);
                                    Grid.SetColumn(viewbox, 0);
                                    viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                    viewbox.Stretch = Stretch.Uniform;
                                    table.RowDefinitions.Add(new RowDefinition());
                                    rowIndex += 1;
                                    table.RowDefinitions[1].Height = new GridLength(18d * ScaleY);
                                    if (ChartType != 0 && ChartType != 11)
                                    {
                                        textBlock = new TextBlock();
                                        textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.CaptionForeground);
                                        Grid.SetRow(textBlock, rowIndex - 1);
                                        Grid.SetRowSpan(textBlock, 2);
                                        Grid.SetColumn(textBlock, 0);
                                        Grid.SetColumnSpan(textBlock, columnCount);
                                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        run = new Run();
                                        run.FontSize = TitleFontSize;
                                        run.FontFamily = Fonts.zch;
                                        run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.CaptionForeground);
                                        run.FontWeight = FontWeights.Bold;
                                        run.Text = timeText;
                                        textBlock.Inlines.Add(run);
                                        table.Children.Add(textBlock);
                                    }
                                    else
                                    {
                                        textBlock = new TextBlock();
                                        textBlock.FontSize = TitleFontSize;
                                        textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.CaptionForeground);
                                        textBlock.FontFamily = Fonts.zdx;
                                        textBlock.FontWeight = FontWeights.Bold;
                                        Grid.SetRow(textBlock, rowIndex - 1);
                                        Grid.SetRowSpan(textBlock, 2);
                                        Grid.SetColumn(textBlock, 0);
                                        Grid.SetColumnSpan(textBlock, columnCount);
                                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        textBlock.Text = timeText;
                                        table.Children.Add(textBlock);
                                    }

                                    table.RowDefinitions.Add(new RowDefinition());
                                    rowIndex += 1;
                                    table.RowDefinitions[2].Height = new GridLength(16d * ScaleY);
                                    Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[2], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Time"), ref LanguageResources)[0] };
                                    for (int column = 0; column < columnCount; column++)
                                    {
                                        headerPanel = new StackPanel();
                                        headerPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                                        headerPanel.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                        Grid.SetRow(headerPanel, rowIndex);
                                        Grid.SetColumn(headerPanel, column);
                                        for (int item = 0; item < Latitudes.Length; item++)
                                        {
                                            textBlock = new TextBlock();
                                            textBlock.FontSize = TitleFontSize2;
                                            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.CaptionForeground);
                                            textBlock.FontFamily = Fonts.zch;
                                            textBlock.FontWeight = FontWeights.Bold;
                                            textBlock.Margin = new Thickness(5d, 0d, 0d, 0d);
                                            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                            textBlock.Text = Latitudes[item] + " ";
                                            if (item == 1)
                                            {
                                                textBlock.Text = Latitudes[item] + "   ";
                                            }

                                            headerPanel.Children.Add(textBlock);
                                        }

                                        table.Children.Add(headerPanel);
                                    }

                                    table.RowDefinitions.Add(new RowDefinition());
                                    rowIndex += 1;
                                    columnRow = 0;
                                    column1 = new Grid();
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(20d * ScaleX);
                                    column1.ColumnDefinitions.Add(columnDef);
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(40d * ScaleX);
                                    column1.ColumnDefinitions.Add(columnDef);
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(100d * ScaleX);
                                    column1.ColumnDefinitions.Add(columnDef);
                                    for (int n = 0; n < column1Rows; n++)
                                    {
                                        column1.RowDefinitions.Add(new RowDefinition());
                                    }

                                    column2 = new Grid();
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(20d * ScaleX);
                                    column2.ColumnDefinitions.Add(columnDef);
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(40d * ScaleX);
                                    column2.ColumnDefinitions.Add(columnDef);
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(100d * ScaleX);
                                    column2.ColumnDefinitions.Add(columnDef);
                                    for (int n = 0; n < column2Rows; n++)
                                    {
                                        column2.RowDefinitions.Add(new RowDefinition());
                                    }

                                    column3 = new Grid();
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(20d * ScaleX);
                                    column3.ColumnDefinitions.Add(columnDef);
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(40d * ScaleX);
                                    column3.ColumnDefinitions.Add(columnDef);
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(100d * ScaleX);
                                    column3.ColumnDefinitions.Add(columnDef);
                                    for (int n = 0; n < column3Rows; n++)
                                    {
                                        column3.RowDefinitions.Add(new RowDefinition());
                                    }

                                    column4 = new Grid();
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(20d * ScaleX);
                                    column4.ColumnDefinitions.Add(columnDef);
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(40d * ScaleX);
                                    column4.ColumnDefinitions.Add(columnDef);
                                    columnDef = new ColumnDefinition();
                                    columnDef.Width = new GridLength(100d * ScaleX);
                                    column4.ColumnDefinitions.Add(columnDef);
                                    for (int n = 0; n < column4Rows; n++)
                                    {
                                        column4.RowDefinitions.Add(new RowDefinition());
                                    }

                                    Grid.SetRow(column1, rowIndex);
                                    Grid.SetColumn(column1, 0);
                                    Grid.SetRow(column2, rowIndex);
                                    Grid.SetColumn(column2, 1);
                                    Grid.SetRow(column3, rowIndex);
                                    Grid.SetColumn(column3, 2);
                                    Grid.SetRow(column4, rowIndex);
                                    Grid.SetColumn(column4, 3);
                                }
                            }
                        }

                        // continue skips the placement block below, which handles month headings
                        // only. The period row's slot has already moved on above.
                        continue;
                    }

                    // The month heading cell joins the current column grid at the slot whose
                    // height was just set, and the slot then moves on like any other. A heading
                    // can take the last slot of a column, so a column or page may end with a month
                    // heading whose periods start in the next one.
                    if (columnIndex == 0)
                    {
                        column1.Children.Add(cell);
                        columnRow += 1;
                        if (columnRow >= column1Rows)
                        {
                            columnRow = 0;
                            columnIndex += 1;
                            table.Children.Add(column1);
                        }
                    }
                    else if (columnIndex == 1)
                    {
                        column2.Children.Add(cell);
                        columnRow += 1;
                        if (columnRow >= column2Rows)
                        {
                            columnRow = 0;
                            columnIndex += 1;
                            table.Children.Add(column2);
                        }
                    }
                    else if (columnIndex == 2)
                    {
                        column3.Children.Add(cell);
                        columnRow += 1;
                        if (columnRow >= column3Rows)
                        {
                            columnRow = 0;
                            columnIndex += 1;
                            table.Children.Add(column3);
                        }
                    }
                    else if (columnIndex == 3)
                    {
                        column4.Children.Add(cell);
                        columnRow += 1;
                        if (columnRow >= column4Rows)
                        {
                            columnRow = 0;
                            columnIndex = 0;
                            table.Children.Add(column4);
                            rule = new Border();
                            rule.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
                            rule.CornerRadius = new CornerRadius(BorderRadius);
                            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                            rule.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                            Grid.SetRow(rule, 2);
                            Grid.SetColumn(rule, 0);
                            Grid.SetColumnSpan(rule, columnCount);
                            table.Children.Add(rule);
                            rule = new Border();
                            rule.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
                            rule.CornerRadius = new CornerRadius(BorderRadius);
                            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                            rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                            Grid.SetRow(rule, 2);
                            Grid.SetColumn(rule, 0);
                            Grid.SetColumnSpan(rule, columnCount);
                            table.Children.Add(rule);
                            rule = new Border();
                            rule.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
                            rule.CornerRadius = new CornerRadius(BorderRadius);
                            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                            rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                            Grid.SetRow(rule, rowIndex - 1);
                            Grid.SetColumn(rule, 0);
                            Grid.SetColumnSpan(rule, columnCount);
                            table.Children.Add(rule);
                            ruleColumns = new[] { 0, 1, 2, 3 };
                            for (int ruleIndex = 0; ruleIndex < ruleColumns.Length; ruleIndex++)
                            {
                                rule = new Border();
                                rule.BorderThickness = new Thickness(1d, 0d, 0d, 0d);
                                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                                rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                                rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                Grid.SetRow(rule, 2);
                                Grid.SetColumn(rule, ruleColumns[ruleIndex]);
                                Grid.SetRowSpan(rule, rowIndex - 1);
                                table.Children.Add(rule);
                            }

                            // Without BordersEnabled, the outer lines are added here as three
                            // Borders: a right-aligned edge, a left-aligned edge on column 0, each
                            // spanning rowIndex + 1 rows from row 2, and a bottom line under row
                            // rowIndex.
                            if (!BordersEnabled)
                            {
                                rule = new Border();
                                rule.BorderThickness = new Thickness(1d, 0d, 0d, 0d);
                                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                                rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                                rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                Grid.SetRow(rule, 2);
                                Grid.SetColumn(rule, 5);
                                Grid.SetRowSpan(rule, rowIndex + 1);
                                table.Children.Add(rule);
                                rule = new Border();
                                rule.BorderThickness = new Thickness(1d, 0d, 0d, 0d);
                                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                                rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                Grid.SetRow(rule, 2);
                                Grid.SetColumn(rule, 0);
                                Grid.SetRowSpan(rule, rowIndex + 1);
                                table.Children.Add(rule);
                                rule = new Border();
                                rule.BorderThickness = new Thickness(0d, 0d, 0d, 1d);
                                rule.CornerRadius = new CornerRadius(BorderRadius);
                                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                                rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                                Grid.SetRow(rule, rowIndex);
                                Grid.SetColumn(rule, 0);
                                Grid.SetColumnSpan(rule, columnCount);
                                table.Children.Add(rule);
                            }

                            frame = new Border();
                            if (BordersEnabled)
                            {
                                frame.BorderThickness = new Thickness(1d, 1d, 1d, 1d);
                                frame.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                                frame.CornerRadius = new CornerRadius(BorderRadius);
                            }

                            int firstRule = 1;
                            AddRangeRowRules(ref table, 2, firstRule + 1, rowIndex);
                            int verticalRule = 1;
                            AddVerticalRulesAt(ref table, verticalRule, new[] { 0, 2, 4 }, rowIndex);
                            frame.Child = table;
                            viewbox.Child = frame;
                            pageGrid.Children.Add(viewbox);
                            Page.Children.Add(pageGrid);
                            Page.Background = new SolidColorBrush(GlobalState.DefaultScheme.ScreenBackground);
                            if (pageCount < 4)
                            {
                                if (alcy)
                                {
                                    if (MaxPages == PageNumber2)
                                    {
                                        return;
                                    }

                                    PageNumber2 += 1;
                                }
                                else
                                {
                                    PageNumber += 1;
                                    AddCurrentPage();
                                    PageNumber2 += 1;
                                    PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
                                }

                                pageCount += 1;
                                if (pageCount == 4)
                                {
                                    pageRows = totalRows - pageRows * 4 + pageRows;
                                    rowsPerColumn = System.Convert.ToInt32(Math.Floor(pageRows / 4d));
                                }

                                if (pageRows == rowsPerColumn * columnCount)
                                {
                                    int share = rowsPerColumn;
                                    column4Rows = share;
                                    column3Rows = share;
                                    column2Rows = share;
                                    column1Rows = share;
                                }
                                else
                                {
                                    int share = rowsPerColumn;
                                    column4Rows = share;
                                    column3Rows = share;
                                    column2Rows = share;
                                    column1Rows = share;
                                    if (pageRows - rowsPerColumn * columnCount > 0)
                                        column1Rows += 1;
                                    if (pageRows - (rowsPerColumn * columnCount + 1) > 0)
                                        column2Rows += 1;
                                    if (pageRows - (rowsPerColumn * columnCount + 2) > 0)
                                        column3Rows += 1;
                                    if (pageRows - (rowsPerColumn * columnCount + 3) > 0)
                                        column4Rows += 1;
                                }

                                timeText = "SarvarthSiddhi and Other Yogas";
                                if (ChartType != 0 && ChartType != 11)
                                {
                                    timeText = "lokZFkZflf¯ ,oa vU; ;¨x";
                                }

                                pageLeft = left;
                                pageRight = right;
                                pageBottom = bottom;
                                StartPage();
                                BaseOffset = 0;
                                ComputeScale(width, height);
                                marginLeft = ScaleHorizontal(pageLeft);
                                marginTop = ScaleVertical(top);
                                scale = ScaleX;
                                if (ScaleX > ScaleY)
                                {
                                    scale = ScaleY;
                                }

                                if (ChartType != 0 && ChartType != 11)
                                {
                                    SmallFontSize2 = (int)((BaseSize + Padding) * scale);
                                    TitleFontSize = (int)((TitleFontBase + 2d + Padding) * scale);
                                    TitleFontSize2 = (int)((BaseSize + 1d + Padding) * scale);
                                    CellFontSize = (int)((BaseSize - 4d + Padding) * scale);
                                }
                                else
                                {
                                    SmallFontSize2 = (int)((BaseSize - 1d + Padding) * scale);
                                    TitleFontSize = (int)((TitleFontBase - 1d + Padding) * scale);
                                    TitleFontSize2 = (int)((BaseSize - 1d + Padding) * scale);
                                    CellFontSize = (int)((ValueBaseSize - 1d + Padding) * scale);
                                }

                                table = new Grid();
                                table.Width = width * WidthScale;
                                table.Height = height * HeightScale;
                                columnDef = new ColumnDefinition();
                                columnDef.Width = new GridLength(160d * ScaleX);
                                table.ColumnDefinitions.Add(columnDef);
                                columnDef = new ColumnDefinition();
                                columnDef.Width = new GridLength(160d * ScaleX);
                                table.ColumnDefinitions.Add(columnDef);
                                columnDef = new ColumnDefinition();
                                columnDef.Width = new GridLength(160d * ScaleX);
                                table.ColumnDefinitions.Add(columnDef);
                                columnDef = new ColumnDefinition();
                                columnDef.Width = new GridLength(160d * ScaleX);
                                table.ColumnDefinitions.Add(columnDef);
                                rowIndex = -1;
                                table.RowDefinitions.Add(new RowDefinition());
                                rowIndex += 1;
                                table.RowDefinitions[0].Height = new GridLength(18d * ScaleY);
                                pageGrid = new Grid();
                                pageGrid.RowDefinitions.Add(new RowDefinition());
                                pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
                                viewbox = new Viewbox();
                                pageGrid.Margin = new Thickness(marginLeft, marginTop, pageRight, pageBottom);
                                pageGrid.Width = width * WidthScale;
                                pageGrid.Height = height * HeightScale;
                                pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                Grid.SetRow(viewbox, 0);
                                Grid.SetColumn(viewbox, 0);
                                viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                viewbox.Stretch = Stretch.Uniform;
                                table.RowDefinitions.Add(new RowDefinition());
                                rowIndex += 1;
                                table.RowDefinitions[1].Height = new GridLength(18d * ScaleY);
                                if (ChartType != 0 && ChartType != 11)
                                {
                                    textBlock = new TextBlock();
                                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.CaptionForeground);
                                    Grid.SetRow(textBlock, rowIndex - 1);
                                    Grid.SetRowSpan(textBlock, 2);
                                    Grid.SetColumn(textBlock, 0);
                                    Grid.SetColumnSpan(textBlock, columnCount);
                                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                    run = new Run();
                                    run.FontSize = TitleFontSize;
                                    run.FontFamily = Fonts.zch;
                                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.CaptionForeground);
                                    run.FontWeight = FontWeights.Bold;
                                    run.Text = timeText;
                                    textBlock.Inlines.Add(run);
                                    table.Children.Add(textBlock);
                                }
                                else
                                {
                                    textBlock = new TextBlock();
                                    textBlock.FontSize = TitleFontSize;
                                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.CaptionForeground);
                                    textBlock.FontFamily = Fonts.zdx;
                                    textBlock.FontWeight = FontWeights.Bold;
                                    Grid.SetRow(textBlock, rowIndex - 1);
                                    Grid.SetRowSpan(textBlock, 2);
                                    Grid.SetColumn(textBlock, 0);
                                    Grid.SetColumnSpan(textBlock, columnCount);
                                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                    textBlock.Text = timeText;
                                    table.Children.Add(textBlock);
                                }

                                table.RowDefinitions.Add(new RowDefinition());
                                rowIndex += 1;
                                table.RowDefinitions[2].Height = new GridLength(16d * ScaleY);
                                Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[2], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Time"), ref LanguageResources)[0] };
                                for (int column = 0; column < columnCount; column++)
                                {
                                    headerPanel = new StackPanel();
                                    headerPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
                                    headerPanel.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                    Grid.SetRow(headerPanel, rowIndex);
                                    Grid.SetColumn(headerPanel, column);
                                    for (int item = 0; item < Latitudes.Length; item++)
                                    {
                                        textBlock = new TextBlock();
                                        textBlock.FontSize = TitleFontSize2;
                                        textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.CaptionForeground);
                                        textBlock.FontFamily = Fonts.zch;
                                        textBlock.FontWeight = FontWeights.Bold;
                                        textBlock.Margin = new Thickness(5d, 0d, 0d, 0d);
                                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        textBlock.Text = Latitudes[item] + " ";
                                        if (item == 1)
                                        {
                                            textBlock.Text = Latitudes[item] + "   ";
                                        }

                                        headerPanel.Children.Add(textBlock);
                                    }

                                    table.Children.Add(headerPanel);
                                }

                                table.RowDefinitions.Add(new RowDefinition());
                                rowIndex += 1;
                                columnRow = 0;
                                column1 = new Grid();
                                columnDef = new ColumnDefinition();
                                columnDef.Width = new GridLength(20d * ScaleX);
                                column1.ColumnDefinitions.Add(columnDef);
                                columnDef = new ColumnDefinition();
                                columnDef.Width = new GridLength(40d * ScaleX);
                                column1.ColumnDefinitions.Add(columnDef);
                                columnDef = new ColumnDefinition();
                                columnDef.Width = new GridLength(100d * ScaleX);
                                column1.ColumnDefinitions.Add(columnDef);
                                for (int n = 0; n < column1Rows; n++)
                                {
                                    column1.RowDefinitions.Add(new RowDefinition());
                                }

                                column2 = new Grid();
                                columnDef = new ColumnDefinition();
                                columnDef.Width = new GridLength(20d * ScaleX);
                                column2.ColumnDefinitions.Add(columnDef);
                                columnDef = new ColumnDefinition();
                                columnDef.Width = new GridLength(40d * ScaleX);
                                column2.ColumnDefinitions.Add(columnDef);
                                columnDef = new ColumnDefinition();
                                columnDef.Width = new GridLength(100d * ScaleX);
                                column2.ColumnDefinitions.Add(columnDef);
                                for (int n = 0; n < column2Rows; n++)
                                {
                                    column2.RowDefinitions.Add(new RowDefinition());
                                }

                                column3 = new Grid();
                                columnDef = new ColumnDefinition();
                                columnDef.Width = new GridLength(20d * ScaleX);
                                column3.ColumnDefinitions.Add(columnDef);
                                columnDef = new ColumnDefinition();
                                columnDef.Width = new GridLength(40d * ScaleX);
                                column3.ColumnDefinitions.Add(columnDef);
                                columnDef = new ColumnDefinition();
                                columnDef.Width = new GridLength(100d * ScaleX);
                                column3.ColumnDefinitions.Add(columnDef);
                                for (int n = 0; n < column3Rows; n++)
                                {
                                    column3.RowDefinitions.Add(new RowDefinition());
                                }

                                column4 = new Grid();
                                columnDef = new ColumnDefinition();
                                columnDef.Width = new GridLength(20d * ScaleX);
                                column4.ColumnDefinitions.Add(columnDef);
                                columnDef = new ColumnDefinition();
                                columnDef.Width = new GridLength(40d * ScaleX);
                                column4.ColumnDefinitions.Add(columnDef);
                                columnDef = new ColumnDefinition();
                                columnDef.Width = new GridLength(100d * ScaleX);
                                column4.ColumnDefinitions.Add(columnDef);
                                for (int n = 0; n < column4Rows; n++)
                                {
                                    column4.RowDefinitions.Add(new RowDefinition());
                                }

                                Grid.SetRow(column1, rowIndex);
                                Grid.SetColumn(column1, 0);
                                Grid.SetRow(column2, rowIndex);
                                Grid.SetColumn(column2, 1);
                                Grid.SetRow(column3, rowIndex);
                                Grid.SetColumn(column3, 2);
                                Grid.SetRow(column4, rowIndex);
                                Grid.SetColumn(column4, 3);
                            }
                        }
                    }
                }
            }

            // After placement runs to the end, GlobalFunction.ActiveSet, whose DOB seeded every
            // report, is set to null, so any later read of it finds null. The early return in the
            // alcy branch does not reach this line.
            DallaRa.GlobalFunction.ActiveSet = null;
        }
    }
}

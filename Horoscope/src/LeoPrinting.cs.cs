/*
 * Turns the active chart's date into a one-page monthly print of timed periods, festivals and
 * fasts. Ten report calls on a single Panchang object each return keyed hashtables of dates, times
 * and weekdays. These are paired into start/end rows of one DataTable tagged with type numbers 1
 * to 10, and two more calls add date-only festival and fast rows as types 11 and 12. The table's
 * row count then sets how many grid rows each of two half-tables gets. Rendering fills the left
 * half first, hands over to the right half when it is full, and attaches each half to the outer
 * grid at that moment. Class state is shared throughout: the font-size, scale, Latitudes and Page
 * members are read or overwritten here, and MACRO.ActiveSet must be set before the call and is
 * null after it.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;
using MACRO = DallaRa.GlobalFunction;


namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds one printed month page from the active chart's date. It collects ten kinds of
        /// timed periods, then festivals and monthly fasts, into one DataTable. It then lays them
        /// out as two side-by-side six-column grids inside a Viewbox on Page. ActiveSet is cleared
        /// at the end, so it must be set again before the next call.
        /// </summary>
        private void BuildPanchangPrintLayout(double marginLeft, double marginRight, double marginTop, double marginBottom, double pageWidth, double pageHeight)
        {
            // These five tables only need to exist so the locals are definitely assigned. Every
            // Call* invocation passes them as out arguments, and the language requires an out
            // parameter to be assigned before the method returns. So after each call the locals
            // hold whatever that call assigned, and nothing is read from these empty instances.
            Hashtable dates = new Hashtable();
            Hashtable startTimes = new Hashtable();
            Hashtable endTimes = new Hashtable();
            Hashtable startDays = new Hashtable();
            Hashtable endDays = new Hashtable();
            // Single running serial number shared by all twelve categories. It is never reset
            // between types, so SNo keeps rising across the whole table. For example, three Bhadra
            // rows get 1 to 3 and the first Panchak row gets 4. Near the page layout the same
            // variable is reused to hold the total row budget.
            int count = 0;
            DateTime dob;
            // dtTemp carries only the day, month and year. Every report call below receives this
            // same value, and the page title later prints its Month and Year, so the whole page
            // describes the month that contains the active set's date.
            DtType dtTemp = new DtType();
            // Scratch holder for the date attached to the current key. It is overwritten by every
            // cast from dates and is never passed to a report call.
            DtType dtTemp2 = new DtType();

            // Rebuilding the DateTime from Year, Month and Day drops any time-of-day part before
            // the fields are copied into dtTemp. ActiveSet is dereferenced here, so a null
            // ActiveSet stops the method with an exception before any table or page element is
            // created.
            dob = new DateTime(MACRO.ActiveSet.DOB.Year, MACRO.ActiveSet.DOB.Month, MACRO.ActiveSet.DOB.Day);
            dtTemp.Day = dob.Day; dtTemp.Month = dob.Month; dtTemp.Year = dob.Year;
            // One Panchang instance serves all twelve report calls, and its FillSubEventFlag
            // property is set on this same object before each of the two date-only calls.
            Panchang panToPrnTemp = new Panchang();
			// Design of a table to contain data
            DataTable dataTable = new DataTable();
            DataColumnCollection bhadTableColumns = dataTable.Columns;
            // Ten columns hold every category in one shape. For timed types 1 to 10, StartDate and
            // EndDate are day numbers where 0 marks an absent side, and the Time and Day columns
            // hold formatted text or an empty string. For types 11 and 12, StartTime, EndDate and
            // EndTime stay empty or 0 and EndDay holds the event name. Month and Year are stored
            // per row, but the renderer never prints them.
            bhadTableColumns.AddRange(new DataColumn[]{ new DataColumn("SNo"         , typeof(int))
														, new DataColumn("Type"        , typeof(int))
														, new DataColumn("StartDate"   , typeof(int))
														, new DataColumn("StartTime"   , typeof(string))
														, new DataColumn("StartDay"   , typeof(string))
														, new DataColumn("Month"     , typeof(int))
														, new DataColumn("Year"      , typeof(int))
														, new DataColumn("EndDate"     , typeof(int))
														, new DataColumn("EndTime"     , typeof(string))
														, new DataColumn("EndDay"      , typeof(string)) });

            // Used only through FormatDegreeMinuteSecond, which turns each numeric start or end
            // value into the text stored in StartTime or EndTime. Nothing else is read from this
            // object.
            CalculationHelpers dbg = new CalculationHelpers();

            // Shared buffer for every formatted time. It is assigned through the out parameter of
            // each format call and cleared between the start half and the end half of each key.
            string timeText = "";
            int type = 0;
            // For the ten timed reports this is the upper bound of the key scan, not a row count:
            // keys 0..maxCount-1 are probed and absent keys are skipped. For the festival and fast
            // reports it is the number of entries read, keyed 0..maxCount-1.
            int maxCount = 0;
            // Number of categories that reported anything. It only enlarges the row budget that
            // sizes the two half-tables. Whether a heading is actually drawn is decided separately
            // when printing.
            int dataRowsCount = 0;
            // Declared outside every loop because a row opened by a start may stay open across
            // several keys until an end arrives, and the closing code must still reach it.
            DataRow dataRow = null;

            // Timed categories are tagged 1 to 10 in the order of the ten report calls. The
            // printed page lists them in that numeric order, not in the order their rows were
            // added to the table.
            type = 1;
            // Each Call* method gets the hashtables by ref and may refill them. Only keys
            // 0..maxCount-1 are read back. A key can hold a start, an end or both, and the date
            // for that key is in dates.
            maxCount = panToPrnTemp.CallBhadra(dtTemp, 1, out dates, out startTimes, out endTimes, out startDays, out endDays);
            // Each category that returns data adds one to dataRowsCount, which reserves a heading
            // row in the row budget worked out further down.
            if (startDays.Count > 0)
            {
                // The test uses startDays rather than maxCount or endDays. So a category whose
                // report holds only ends still adds table rows but reserves no heading slot in the
                // budget.
                dataRowsCount++;
            }
            // True while a row opened by a start is waiting for its end. It is reset before each
            // later category's scan, so a row left open in one category is never completed by
            // another category's end.
            bool isDataAvailable = false;
            // Declared once and reused as the key index by all ten scan loops.
            int n;
            // Trace: maxCount 6, a start at key 1, an end at key 3 and an end at key 4. Key 1
            // opens a row, and key 3 closes and adds it. Key 4 finds nothing open and adds an
            // end-only row with blank start fields. Pairing therefore relies on each start sitting
            // at a key no later than its end.
            for (n = 0; n < maxCount; n++)
            {
                // Keys absent from dates are skipped entirely, even if startTimes or endTimes hold
                // an entry for them.
                if (dates.Contains(n))
                {
                    // A start opens a row with the end fields blanked (EndDate 0, empty EndTime
                    // and EndDay). The row is only added to the table when a matching end arrives,
                    // or after the loop.
                    if (startTimes.Contains(n))
                    {
                        dataRow = dataTable.NewRow();
                        // count is bumped when a row is opened, so SNo orders rows by when they
                        // were started. An end-only row is numbered when its end is read.
                        count = count + 1;
                        // The cast requires every dates value to be a DtType; any other boxed type
                        // throws InvalidCastException here.
                        dtTemp2 = (DtType)dates[n];
                        dbg.FormatDegreeMinuteSecond(Convert.ToDouble(startTimes[n]), out timeText);
                        // The start's month and year are written now, but an end that later closes
                        // this row overwrites them with its own values. Only a row left open keeps
                        // the start's month and year.
                        dataRow["Month"] = dtTemp2.Month;
                        dataRow["Year"] = dtTemp2.Year;
                        dataRow["SNo"] = count;
                        dataRow["Type"] = type;
                        dataRow["StartDate"] = dtTemp2.Day;
                        dataRow["StartTime"] = timeText;
                        // The weekday value is converted to int and used directly as an index into
                        // DayNames, so it must fall inside that array's bounds or the indexer
                        // throws.
                        dataRow["StartDay"] = DayNames[Convert.ToInt32(startDays[n])];
                        dataRow["EndDate"] = 0;
                        dataRow["EndTime"] = "";
                        dataRow["EndDay"] = "";
                        // Marks the row as open, so the next end, on this key or a later one,
                        // completes it instead of creating a new row.
                        isDataAvailable = true;
                    }
                    // Cleared so the end text below never reuses the start time just formatted.
                    timeText = "";
                    if (endTimes.Contains(n))
                    {
                        // The end uses the date stored under its own key. When start and end share
                        // a key, both sides get the same day number.
                        dtTemp2 = (DtType)dates[n];
                        dbg.FormatDegreeMinuteSecond(Convert.ToDouble(endTimes[n]), out timeText);
                        // An end with no open start gets its own row whose start fields are blank.
                        // Later the printer shows "---" for it because StartTime is empty.
                        if (isDataAvailable == false)
                        {
                            // An end-only row still takes a serial number, so SNo stays unique
                            // across all rows of the table.
                            dataRow = dataTable.NewRow();
                            count = count + 1;
                            // Zero and empty strings mark the start side as absent. The printer
                            // checks only the empty StartTime when it decides to print "---".
                            dataRow["StartDate"] = 0;
                            dataRow["StartTime"] = "";
                            dataRow["StartDay"] = "";
                        }
                        // These overwrite the Month and Year written by the start, so a paired row
                        // that spans two months carries the end's month and year.
                        dataRow["Month"] = dtTemp2.Month;
                        dataRow["Year"] = dtTemp2.Year;
                        dataRow["SNo"] = count;
                        dataRow["Type"] = type;
                        dataRow["EndDate"] = dtTemp2.Day;
                        dataRow["EndTime"] = timeText;
                        dataRow["EndDay"] = DayNames[Convert.ToInt32(endDays[n])];
                        // The row is added here only, so a start followed by its end on a later
                        // key becomes one table row. SNo keeps the count from when the row was
                        // opened or created.
                        dataTable.Rows.Add(dataRow);
                        // Clearing the flag means the next start opens a fresh row. dataRow still
                        // points at the row just added until it is replaced.
                        isDataAvailable = false;
                    }
                }
            }
            // A period that starts but never ends within maxCount is still kept, with its end
            // fields left blank. These show as "---" in print.
            if (isDataAvailable)
            {
                dataTable.Rows.Add(dataRow);
            }
            // Same start/end pairing as type 1. Each type number is later mapped to headings[type
            // - 1], so the order of these blocks must match headings6.
            type = 2;
            // Type 2 uses the same out-parameter contract as type 1. The five locals now refer to
            // whatever this call assigned, and count continues from the last type 1 row.
            maxCount = panToPrnTemp.CallPanchak(dtTemp, 1, out dates, out startTimes, out endTimes, out startDays, out endDays);
            if (startDays.Count > 0)
            {
                dataRowsCount++;
            }
            // This reset is needed because, after the open-row flush above, the flag can still be
            // true while dataRow already belongs to the table. Without it, an end-only key in this
            // category would rewrite that type 1 row and add it a second time, and
            // DataRowCollection.Add rejects that with an exception.
            isDataAvailable = false;

            // Same key scan as type 1. Rows added here get Type 2 and are later shown under
            // headings6[1], which is segment 12 of ReportsOptNm.
            for (n = 0; n < maxCount; n++)
            {
                if (dates.Contains(n))
                {
                    if (startTimes.Contains(n))
                    {
                        dataRow = dataTable.NewRow();
                        count = count + 1;
                        dtTemp2 = (DtType)dates[n];
                        dbg.FormatDegreeMinuteSecond(Convert.ToDouble(startTimes[n]), out timeText);
                        dataRow["Month"] = dtTemp2.Month;
                        dataRow["Year"] = dtTemp2.Year;
                        dataRow["SNo"] = count;
                        dataRow["Type"] = type;
                        dataRow["StartDate"] = dtTemp2.Day;
                        dataRow["StartTime"] = timeText;
                        dataRow["StartDay"] = DayNames[Convert.ToInt32(startDays[n])];
                        dataRow["EndDate"] = 0;
                        dataRow["EndTime"] = "";
                        dataRow["EndDay"] = "";
                        isDataAvailable = true;
                    }
                    timeText = "";
                    if (endTimes.Contains(n))
                    {
                        dtTemp2 = (DtType)dates[n];
                        dbg.FormatDegreeMinuteSecond(Convert.ToDouble(endTimes[n]), out timeText);
                        if (isDataAvailable == false)
                        {
                            dataRow = dataTable.NewRow();
                            count = count + 1;
                            dataRow["StartDate"] = 0;
                            dataRow["StartTime"] = "";
                            dataRow["StartDay"] = "";
                        }
                        dataRow["Month"] = dtTemp2.Month;
                        dataRow["Year"] = dtTemp2.Year;
                        dataRow["SNo"] = count;
                        dataRow["Type"] = type;
                        dataRow["EndDate"] = dtTemp2.Day;
                        dataRow["EndTime"] = timeText;
                        dataRow["EndDay"] = DayNames[Convert.ToInt32(endDays[n])];
                        dataTable.Rows.Add(dataRow);
                        isDataAvailable = false;
                    }
                }
            }
            if (isDataAvailable)
            {
                // A Panchak period still open after the last key is kept with blank end fields,
                // exactly as for type 1.
                dataTable.Rows.Add(dataRow);
            }
            type = 3;
            // Type 3 is printed under headings6[2], which is segment 10 of ReportsOptNm. On the
            // page it therefore follows the first two timed categories, even though its caption
            // comes earlier in that resource.
            maxCount = panToPrnTemp.CallGandMoolNakshatra(dtTemp, 1, out dates, out startTimes, out endTimes, out startDays, out endDays);
            if (startDays.Count > 0)
            {
                dataRowsCount++;
            }
            // Reset before scanning, for the same double-add reason as before the type 2 scan.
            isDataAvailable = false;
            // Trace: maxCount 4, a start at key 0, an end at key 1, and a start at key 3 with no
            // end. Key 1 adds one full row. After the loop, the check below adds the key 3 row
            // with EndDate 0 and an empty EndTime, so type 3 yields two rows and two serial
            // numbers.
            for (n = 0; n < maxCount; n++)
            {
                if (dates.Contains(n))
                {
                    if (startTimes.Contains(n))
                    {
                        dataRow = dataTable.NewRow();
                        count = count + 1;
                        dtTemp2 = (DtType)dates[n];
                        dbg.FormatDegreeMinuteSecond(Convert.ToDouble(startTimes[n]), out timeText);
                        dataRow["Month"] = dtTemp2.Month;
                        dataRow["Year"] = dtTemp2.Year;
                        dataRow["SNo"] = count;
                        dataRow["Type"] = type;
                        dataRow["StartDate"] = dtTemp2.Day;
                        dataRow["StartTime"] = timeText;
                        dataRow["StartDay"] = DayNames[Convert.ToInt32(startDays[n])];
                        dataRow["EndDate"] = 0;
                        dataRow["EndTime"] = "";
                        dataRow["EndDay"] = "";
                        isDataAvailable = true;
                    }
                    timeText = "";
                    if (endTimes.Contains(n))
                    {
                        dtTemp2 = (DtType)dates[n];
                        dbg.FormatDegreeMinuteSecond(Convert.ToDouble(endTimes[n]), out timeText);
                        // If keys 0 and 1 both hold only ends, each creates its own end-only row
                        // and count rises twice. That gives two rows with "---" in the start
                        // cells.
                        if (isDataAvailable == false)
                        {
                            dataRow = dataTable.NewRow();
                            count = count + 1;
                            dataRow["StartDate"] = 0;
                            dataRow["StartTime"] = "";
                            dataRow["StartDay"] = "";
                        }
                        dataRow["Month"] = dtTemp2.Month;
                        dataRow["Year"] = dtTemp2.Year;
                        dataRow["SNo"] = count;
                        dataRow["Type"] = type;
                        dataRow["EndDate"] = dtTemp2.Day;
                        dataRow["EndTime"] = timeText;
                        dataRow["EndDay"] = DayNames[Convert.ToInt32(endDays[n])];
                        dataTable.Rows.Add(dataRow);
                        isDataAvailable = false;
                    }
                }
            }
            if (isDataAvailable)
            {
                dataTable.Rows.Add(dataRow);
            }
            type = 4;
            // Type 4 is printed under segment 0 of TablesGoodYoga. Types 5 to 8 take that
            // resource's segments 2, 4, 3 and 5, so the resource order and the order of these
            // calls must change together.
            maxCount = panToPrnTemp.CallSarvarthSiddhiYogaReport(dtTemp, 1, out dates, out startTimes, out endTimes, out startDays, out endDays);
            if (startDays.Count > 0)
            {
                // Each increment adds one to the budget total. For example, a budget of 28 rows
                // splits into 14 and 14; one more category makes 29 and gives the left half 15.
                dataRowsCount++;
            }
            // Reset before the scan so this category starts with no row open.
            isDataAvailable = false;
            for (n = 0; n < maxCount; n++)
            {
                if (dates.Contains(n))
                {
                    if (startTimes.Contains(n))
                    {
                        dataRow = dataTable.NewRow();
                        count = count + 1;
                        dtTemp2 = (DtType)dates[n];
                        dbg.FormatDegreeMinuteSecond(Convert.ToDouble(startTimes[n]), out timeText);
                        dataRow["Month"] = dtTemp2.Month;
                        dataRow["Year"] = dtTemp2.Year;
                        dataRow["SNo"] = count;
                        dataRow["Type"] = type;
                        dataRow["StartDate"] = dtTemp2.Day;
                        dataRow["StartTime"] = timeText;
                        dataRow["StartDay"] = DayNames[Convert.ToInt32(startDays[n])];
                        dataRow["EndDate"] = 0;
                        dataRow["EndTime"] = "";
                        dataRow["EndDay"] = "";
                        isDataAvailable = true;
                    }
                    timeText = "";
                    if (endTimes.Contains(n))
                    {
                        dtTemp2 = (DtType)dates[n];
                        dbg.FormatDegreeMinuteSecond(Convert.ToDouble(endTimes[n]), out timeText);
                        if (isDataAvailable == false)
                        {
                            dataRow = dataTable.NewRow();
                            count = count + 1;
                            dataRow["StartDate"] = 0;
                            dataRow["StartTime"] = "";
                            dataRow["StartDay"] = "";
                        }
                        dataRow["Month"] = dtTemp2.Month;
                        dataRow["Year"] = dtTemp2.Year;
                        dataRow["SNo"] = count;
                        dataRow["Type"] = type;
                        dataRow["EndDate"] = dtTemp2.Day;
                        dataRow["EndTime"] = timeText;
                        dataRow["EndDay"] = DayNames[Convert.ToInt32(endDays[n])];
                        dataTable.Rows.Add(dataRow);
                        isDataAvailable = false;
                    }
                }
            }
            if (isDataAvailable)
            {
                dataTable.Rows.Add(dataRow);
            }
            type = 5;
            // Type 5 is printed under segment 2 of TablesGoodYoga.
            maxCount = panToPrnTemp.CallAmritYogaReport(dtTemp, 1, out dates, out startTimes, out endTimes, out startDays, out endDays);
            if (startDays.Count > 0)
            {
                dataRowsCount++;
            }
            isDataAvailable = false;
            for (n = 0; n < maxCount; n++)
            {
                if (dates.Contains(n))
                {
                    if (startTimes.Contains(n))
                    {
                        dataRow = dataTable.NewRow();
                        count = count + 1;
                        dtTemp2 = (DtType)dates[n];
                        dbg.FormatDegreeMinuteSecond(Convert.ToDouble(startTimes[n]), out timeText);
                        dataRow["Month"] = dtTemp2.Month;
                        dataRow["Year"] = dtTemp2.Year;
                        dataRow["SNo"] = count;
                        dataRow["Type"] = type;
                        dataRow["StartDate"] = dtTemp2.Day;
                        dataRow["StartTime"] = timeText;
                        dataRow["StartDay"] = DayNames[Convert.ToInt32(startDays[n])];
                        dataRow["EndDate"] = 0;
                        dataRow["EndTime"] = "";
                        dataRow["EndDay"] = "";
                        isDataAvailable = true;
                    }
                    timeText = "";
                    if (endTimes.Contains(n))
                    {
                        dtTemp2 = (DtType)dates[n];
                        dbg.FormatDegreeMinuteSecond(Convert.ToDouble(endTimes[n]), out timeText);
                        if (isDataAvailable == false)
                        {
                            dataRow = dataTable.NewRow();
                            count = count + 1;
                            dataRow["StartDate"] = 0;
                            dataRow["StartTime"] = "";
                            dataRow["StartDay"] = "";
                        }
                        dataRow["Month"] = dtTemp2.Month;
                        dataRow["Year"] = dtTemp2.Year;
                        dataRow["SNo"] = count;
                        dataRow["Type"] = type;
                        dataRow["EndDate"] = dtTemp2.Day;
                        dataRow["EndTime"] = timeText;
                        dataRow["EndDay"] = DayNames[Convert.ToInt32(endDays[n])];
                        dataTable.Rows.Add(dataRow);
                        isDataAvailable = false;
                    }
                }
            }
            if (isDataAvailable)
            {
                dataTable.Rows.Add(dataRow);
            }
            type = 6;
            // Type 6 is printed under segment 4 of TablesGoodYoga. Keys and pairing follow the
            // type 1 scan unchanged.
            maxCount = panToPrnTemp.CallDwipushkarYogaReport(dtTemp, 1, out dates, out startTimes, out endTimes, out startDays, out endDays);
            if (startDays.Count > 0)
            {
                dataRowsCount++;
            }
            isDataAvailable = false;
            for (n = 0; n < maxCount; n++)
            {
                if (dates.Contains(n))
                {
                    if (startTimes.Contains(n))
                    {
                        dataRow = dataTable.NewRow();
                        count = count + 1;
                        dtTemp2 = (DtType)dates[n];
                        dbg.FormatDegreeMinuteSecond(Convert.ToDouble(startTimes[n]), out timeText);
                        dataRow["Month"] = dtTemp2.Month;
                        dataRow["Year"] = dtTemp2.Year;
                        dataRow["SNo"] = count;
                        dataRow["Type"] = type;
                        dataRow["StartDate"] = dtTemp2.Day;
                        dataRow["StartTime"] = timeText;
                        dataRow["StartDay"] = DayNames[Convert.ToInt32(startDays[n])];
                        dataRow["EndDate"] = 0;
                        dataRow["EndTime"] = "";
                        dataRow["EndDay"] = "";
                        isDataAvailable = true;
                    }
                    timeText = "";
                    if (endTimes.Contains(n))
                    {
                        dtTemp2 = (DtType)dates[n];
                        dbg.FormatDegreeMinuteSecond(Convert.ToDouble(endTimes[n]), out timeText);
                        if (isDataAvailable == false)
                        {
                            dataRow = dataTable.NewRow();
                            count = count + 1;
                            dataRow["StartDate"] = 0;
                            dataRow["StartTime"] = "";
                            dataRow["StartDay"] = "";
                        }
                        dataRow["Month"] = dtTemp2.Month;
                        dataRow["Year"] = dtTemp2.Year;
                        dataRow["SNo"] = count;
                        dataRow["Type"] = type;
                        dataRow["EndDate"] = dtTemp2.Day;
                        dataRow["EndTime"] = timeText;
                        dataRow["EndDay"] = DayNames[Convert.ToInt32(endDays[n])];
                        dataTable.Rows.Add(dataRow);
                        isDataAvailable = false;
                    }
                }
            }
            if (isDataAvailable)
            {
                dataTable.Rows.Add(dataRow);
            }
            type = 7;
            // Type 7 takes segment 3 of TablesGoodYoga, so types 6 and 7 use that resource's
            // segments in the order 4 then 3.
            maxCount = panToPrnTemp.CallTripushkarYogaReport(dtTemp, 1, out dates, out startTimes, out endTimes, out startDays, out endDays);
            if (startDays.Count > 0)
            {
                dataRowsCount++;
            }
            isDataAvailable = false;
            for (n = 0; n < maxCount; n++)
            {
                if (dates.Contains(n))
                {
                    if (startTimes.Contains(n))
                    {
                        dataRow = dataTable.NewRow();
                        count = count + 1;
                        dtTemp2 = (DtType)dates[n];
                        dbg.FormatDegreeMinuteSecond(Convert.ToDouble(startTimes[n]), out timeText);
                        dataRow["Month"] = dtTemp2.Month;
                        dataRow["Year"] = dtTemp2.Year;
                        dataRow["SNo"] = count;
                        dataRow["Type"] = type;
                        dataRow["StartDate"] = dtTemp2.Day;
                        dataRow["StartTime"] = timeText;
                        dataRow["StartDay"] = DayNames[Convert.ToInt32(startDays[n])];
                        dataRow["EndDate"] = 0;
                        dataRow["EndTime"] = "";
                        dataRow["EndDay"] = "";
                        isDataAvailable = true;
                    }
                    timeText = "";
                    if (endTimes.Contains(n))
                    {
                        dtTemp2 = (DtType)dates[n];
                        dbg.FormatDegreeMinuteSecond(Convert.ToDouble(endTimes[n]), out timeText);
                        if (isDataAvailable == false)
                        {
                            dataRow = dataTable.NewRow();
                            count = count + 1;
                            dataRow["StartDate"] = 0;
                            dataRow["StartTime"] = "";
                            dataRow["StartDay"] = "";
                        }
                        dataRow["Month"] = dtTemp2.Month;
                        dataRow["Year"] = dtTemp2.Year;
                        dataRow["SNo"] = count;
                        dataRow["Type"] = type;
                        dataRow["EndDate"] = dtTemp2.Day;
                        dataRow["EndTime"] = timeText;
                        dataRow["EndDay"] = DayNames[Convert.ToInt32(endDays[n])];
                        dataTable.Rows.Add(dataRow);
                        isDataAvailable = false;
                    }
                }
            }
            if (isDataAvailable)
            {
                dataTable.Rows.Add(dataRow);
            }
            type = 8;
            // Type 8 takes segment 5 of TablesGoodYoga, the last of the six segments that
            // headings6 needs from that resource.
            maxCount = panToPrnTemp.CallAmritSiddhiYogaReport(dtTemp, 1, out dates, out startTimes, out endTimes, out startDays, out endDays);
            if (startDays.Count > 0)
            {
                dataRowsCount++;
            }
            isDataAvailable = false;
            for (n = 0; n < maxCount; n++)
            {
                if (dates.Contains(n))
                {
                    if (startTimes.Contains(n))
                    {
                        dataRow = dataTable.NewRow();
                        count = count + 1;
                        dtTemp2 = (DtType)dates[n];
                        dbg.FormatDegreeMinuteSecond(Convert.ToDouble(startTimes[n]), out timeText);
                        dataRow["Month"] = dtTemp2.Month;
                        dataRow["Year"] = dtTemp2.Year;
                        dataRow["SNo"] = count;
                        dataRow["Type"] = type;
                        dataRow["StartDate"] = dtTemp2.Day;
                        dataRow["StartTime"] = timeText;
                        dataRow["StartDay"] = DayNames[Convert.ToInt32(startDays[n])];
                        dataRow["EndDate"] = 0;
                        dataRow["EndTime"] = "";
                        dataRow["EndDay"] = "";
                        isDataAvailable = true;
                    }
                    timeText = "";
                    if (endTimes.Contains(n))
                    {
                        dtTemp2 = (DtType)dates[n];
                        dbg.FormatDegreeMinuteSecond(Convert.ToDouble(endTimes[n]), out timeText);
                        if (isDataAvailable == false)
                        {
                            dataRow = dataTable.NewRow();
                            count = count + 1;
                            dataRow["StartDate"] = 0;
                            dataRow["StartTime"] = "";
                            dataRow["StartDay"] = "";
                        }
                        dataRow["Month"] = dtTemp2.Month;
                        dataRow["Year"] = dtTemp2.Year;
                        dataRow["SNo"] = count;
                        dataRow["Type"] = type;
                        dataRow["EndDate"] = dtTemp2.Day;
                        dataRow["EndTime"] = timeText;
                        dataRow["EndDay"] = DayNames[Convert.ToInt32(endDays[n])];
                        dataTable.Rows.Add(dataRow);
                        isDataAvailable = false;
                    }
                }
            }
            if (isDataAvailable)
            {
                dataTable.Rows.Add(dataRow);
            }
            type = 9;
            // Type 9 is printed under segment 0 of PanchOthersYogaNm.
            maxCount = panToPrnTemp.CallRaviPushyaYogaReport(dtTemp, 1, out dates, out startTimes, out endTimes, out startDays, out endDays);
            if (startDays.Count > 0)
            {
                dataRowsCount++;
            }
            isDataAvailable = false;
            for (n = 0; n < maxCount; n++)
            {
                if (dates.Contains(n))
                {
                    if (startTimes.Contains(n))
                    {
                        dataRow = dataTable.NewRow();
                        count = count + 1;
                        dtTemp2 = (DtType)dates[n];
                        dbg.FormatDegreeMinuteSecond(Convert.ToDouble(startTimes[n]), out timeText);
                        dataRow["Month"] = dtTemp2.Month;
                        dataRow["Year"] = dtTemp2.Year;
                        dataRow["SNo"] = count;
                        dataRow["Type"] = type;
                        dataRow["StartDate"] = dtTemp2.Day;
                        dataRow["StartTime"] = timeText;
                        dataRow["StartDay"] = DayNames[Convert.ToInt32(startDays[n])];
                        dataRow["EndDate"] = 0;
                        dataRow["EndTime"] = "";
                        dataRow["EndDay"] = "";
                        isDataAvailable = true;
                    }
                    timeText = "";
                    if (endTimes.Contains(n))
                    {
                        dtTemp2 = (DtType)dates[n];
                        dbg.FormatDegreeMinuteSecond(Convert.ToDouble(endTimes[n]), out timeText);
                        if (isDataAvailable == false)
                        {
                            dataRow = dataTable.NewRow();
                            count = count + 1;
                            dataRow["StartDate"] = 0;
                            dataRow["StartTime"] = "";
                            dataRow["StartDay"] = "";
                        }
                        dataRow["Month"] = dtTemp2.Month;
                        dataRow["Year"] = dtTemp2.Year;
                        dataRow["SNo"] = count;
                        dataRow["Type"] = type;
                        dataRow["EndDate"] = dtTemp2.Day;
                        dataRow["EndTime"] = timeText;
                        dataRow["EndDay"] = DayNames[Convert.ToInt32(endDays[n])];
                        dataTable.Rows.Add(dataRow);
                        isDataAvailable = false;
                    }
                }
            }
            if (isDataAvailable)
            {
                dataTable.Rows.Add(dataRow);
            }
            type = 10;
            // Type 10 is the last timed category and takes segment 1 of PanchOthersYogaNm. Another
            // timed category would need the festival and fast type numbers and the print loop
            // bound moved together with it.
            maxCount = panToPrnTemp.CallGuruPushyaYogaReport(dtTemp, 1, out dates, out startTimes, out endTimes, out startDays, out endDays);
            if (startDays.Count > 0)
            {
                dataRowsCount++;
            }
            isDataAvailable = false;
            for (n = 0; n < maxCount; n++)
            {
                if (dates.Contains(n))
                {
                    if (startTimes.Contains(n))
                    {
                        dataRow = dataTable.NewRow();
                        count = count + 1;
                        dtTemp2 = (DtType)dates[n];
                        dbg.FormatDegreeMinuteSecond(Convert.ToDouble(startTimes[n]), out timeText);
                        dataRow["Month"] = dtTemp2.Month;
                        dataRow["Year"] = dtTemp2.Year;
                        dataRow["SNo"] = count;
                        dataRow["Type"] = type;
                        dataRow["StartDate"] = dtTemp2.Day;
                        dataRow["StartTime"] = timeText;
                        dataRow["StartDay"] = DayNames[Convert.ToInt32(startDays[n])];
                        dataRow["EndDate"] = 0;
                        dataRow["EndTime"] = "";
                        dataRow["EndDay"] = "";
                        isDataAvailable = true;
                    }
                    timeText = "";
                    if (endTimes.Contains(n))
                    {
                        dtTemp2 = (DtType)dates[n];
                        dbg.FormatDegreeMinuteSecond(Convert.ToDouble(endTimes[n]), out timeText);
                        if (isDataAvailable == false)
                        {
                            dataRow = dataTable.NewRow();
                            count = count + 1;
                            dataRow["StartDate"] = 0;
                            dataRow["StartTime"] = "";
                            dataRow["StartDay"] = "";
                        }
                        dataRow["Month"] = dtTemp2.Month;
                        dataRow["Year"] = dtTemp2.Year;
                        dataRow["SNo"] = count;
                        dataRow["Type"] = type;
                        dataRow["EndDate"] = dtTemp2.Day;
                        dataRow["EndTime"] = timeText;
                        dataRow["EndDay"] = DayNames[Convert.ToInt32(endDays[n])];
                        dataTable.Rows.Add(dataRow);
                        isDataAvailable = false;
                    }
                }
            }
            // After this flush the timed part of the table is complete. The next rows are
            // date-only and never go through the start/end pairing.
            if (isDataAvailable)
            {
                dataTable.Rows.Add(dataRow);
            }

			// Types 11 and 12 hold date-only events. EndDay carries the event name instead of a
			// weekday, and no times are set.
			type = 11; // Festival
            // Set to false on the shared Panchang object before each of the two date-only calls,
            // so both calls see the same flag value.
            panToPrnTemp.FillSubEventFlag = false;
            // rpNm is reused for several texts in turn: the report name passed to Panchang, then
            // the section titles, then each cell's text during rendering.
            string rpNm = "";
            // hFestivalData gives event names, panDate gives day/month/year text and
            // hSubFestivalData gives weekday indexes, all keyed 0..maxCount-1.
            Hashtable hFestivalData;
            Hashtable hSubFestivalData;
            Hashtable panDate;
            Hashtable panMonth;
            Hashtable panWeekday;

            rpNm = "Festival-FP";
            // panDate entries are read as "day/month/year" strings: part 0 is the day, 1 the
            // month, 2 the year. For example, "14/1/2025" gives StartDate 14, Month 1, Year 2025.
            // hSubFestivalData holds the weekday index into DayNames for the same key.
            maxCount = panToPrnTemp.PanchangYearlyFestivalReport(dtTemp, rpNm, 1, out hFestivalData, out panDate, out panMonth, out panWeekday, out hSubFestivalData, ChartType);
            // Here maxCount is the number of entries, so any festival reserves one heading slot.
            // The festival title itself is drawn whether or not any festival exists.
            if (maxCount > 0)
            {
                dataRowsCount++;
            }
            // k walks the entries here and is reused later as the row-definition loop index. l
            // holds the month parsed from each entry.
            int k;
            int l = 0;
            for (k = 0; k < maxCount; k++)
            {
                // Each entry is split on '/' three times. An entry with fewer than three parts
                // throws IndexOutOfRangeException and a non-numeric part throws FormatException,
                // so panDate must follow the day/month/year shape for every key below maxCount.
                l = Convert.ToInt32(panDate[k].ToString().Split('/')[1]);
                // Festival rows continue the shared count after the last timed row, so their SNo
                // values are larger than any timed row's.
                count = count + 1;
                dataRow = dataTable.NewRow();
                dataRow["Month"] = l;
                dataRow["Year"] = Convert.ToInt32(panDate[k].ToString().Split('/')[2]);
                dataRow["SNo"] = count;
                dataRow["Type"] = type;
                dataRow["StartDate"] = Convert.ToInt32(panDate[k].ToString().Split('/')[0]);
                dataRow["StartTime"] = "";
                // A missing key in hSubFestivalData gives null, which Convert.ToInt32 turns into
                // 0, so such an entry prints the first DayNames entry instead of failing.
                dataRow["StartDay"] = DayNames[Convert.ToInt32(hSubFestivalData[k])];
                // EndDate 0 and the empty EndTime are never printed for types 11 and 12. The
                // festival renderer reads only StartDate, StartDay and EndDay.
                dataRow["EndDate"] = 0;
                dataRow["EndTime"] = "";
                // A null name throws on ToString. An empty name stays in the table but is skipped
                // when festivals are printed, and it takes no grid row.
                dataRow["EndDay"] = hFestivalData[k].ToString();
                dataTable.Rows.Add(dataRow);
            }

            // Set again on the same object before the fast call.
            panToPrnTemp.FillSubEventFlag = false;
            rpNm = "Masik Vrat_FP";
            // Reuses the hashtables filled by the festival call, passed by ref this time. type is
            // set to 12 after the call, and the row loop below relies on that.
            maxCount = panToPrnTemp.PanchangMonthWise(dtTemp, rpNm, 1, out hFestivalData, out panDate, out panMonth, out panWeekday, out hSubFestivalData, ChartType);
            l = 0;
            type = 12;
            if (maxCount > 0)
            {
                // Fasts reserve their own budget slot only when some were returned. Their title
                // row is drawn in every case.
                dataRowsCount++;
            }
            // Same day/month/year parsing and the same three-part requirement as the festival
            // loop. Rows are tagged 12, and their SNo continues after the festivals.
            for (k = 0; k < maxCount; k++)
            {
                l = Convert.ToInt32(panDate[k].ToString().Split('/')[1]);
                count = count + 1;
                dataRow = dataTable.NewRow();
                dataRow["Month"] = l;
                dataRow["Year"] = Convert.ToInt32(panDate[k].ToString().Split('/')[2]);
                dataRow["SNo"] = count;
                dataRow["Type"] = type;
                dataRow["StartDate"] = Convert.ToInt32(panDate[k].ToString().Split('/')[0]);
                dataRow["StartTime"] = "";
                dataRow["StartDay"] = DayNames[Convert.ToInt32(hSubFestivalData[k])];
                dataRow["EndDate"] = 0;
                dataRow["EndTime"] = "";
                dataRow["EndDay"] = hFestivalData[k].ToString();
                dataTable.Rows.Add(dataRow);
            }

            // Number of page halves. It is the column span of the month title and of the outer
            // rules, and the multiplier in the row-budget arithmetic.
            int m = 2;
            // Only the left and top margins go through the scale helpers. Right and bottom are
            // used unscaled when gridContainer's margin is built.
            double left = marginLeft;
            double right = marginRight;
            double bottom = marginBottom;
            // StartPage, the BaseOffset reset and ApplyPageSize run in this order, before
            // ScaleHorizontal, ScaleVertical, ColumnScale and RowScale are read below.
            StartPage();
            BaseOffset = 0;
            ApplyPageSize(pageWidth, pageHeight);
            double margLeft = ScaleHorizontal(left);
            double margTop = ScaleVertical(marginTop);
            // The smaller of the two scales is used so text fits the page in both directions. For
            // example, ColumnScale 1.2 and RowScale 0.9 give fonts scaled by 0.9.
            double facBk = ColumnScale;
            if (ColumnScale > RowScale)
            {
                facBk = RowScale;
            }
            // ChartType 0 and 11 use a smaller set of font offsets than every other chart type.
            // The same test picks the section titles at lines 838 and 1018.
            if (ChartType != 0 && ChartType != 11)
            {
                // Each size is truncated to int after scaling. For example, BaseSize 10, Padding 2
                // and facBk 0.9 give SmallFontSize2 = (int)10.8 = 10 and CellFontSize = (int)7.2 =
                // 7.
                SmallFontSize2 = (int)((BaseSize + Padding) * facBk);
                TitleFontSize = (int)((TitleBaseSize + 2 + Padding) * facBk);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * facBk);
                CellFontSize = (int)((BaseSize - 4 + Padding) * facBk);
            }
            else
            {
                // This branch takes CellFontSize from ValueBaseSize instead of BaseSize and lowers
                // each title offset by one before scaling.
                SmallFontSize2 = (int)((BaseSize - 1 + Padding) * facBk);
                TitleFontSize = (int)((TitleBaseSize - 1 + Padding) * facBk);
                TitleFontSize2 = (int)((BaseSize - 1 + Padding) * facBk);
                CellFontSize = (int)((ValueBaseSize - 1 + Padding) * facBk);
            }
            // The outer grid is sized to the page times WidthScale and HeightScale and gets two
            // equal columns, one for each half-table.
            Grid grid = new Grid();
            grid.Width = pageWidth * WidthScale;
            grid.Height = pageHeight * HeightScale;
            ColumnDefinition colDef = new ColumnDefinition();
            // Each outer column is 320 * ColumnScale wide. That matches the six inner column
            // widths, which add up to 320 before scaling.
            colDef.Width = new GridLength(320 * ColumnScale);
            grid.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(320 * ColumnScale);
            grid.ColumnDefinitions.Add(colDef);
            // Counts the outer row definitions added so far. After the two title rows and the body
            // row it ends at 2, and that value is later passed to the rule helpers.
            int index = -1;
            StackPanel stackPanel = new StackPanel();
            stackPanel.Orientation = Orientation.Vertical;
            stackPanel.HorizontalAlignment = HorizontalAlignment.Center;
            Grid gridContainer = new Grid();
            gridContainer.RowDefinitions.Add(new RowDefinition());
            gridContainer.ColumnDefinitions.Add(new ColumnDefinition());
            // Stretch.Uniform scales the finished tree to fit the container while keeping its
            // aspect ratio, so an oversized table is shrunk to fit.
            Viewbox viewbox = new Viewbox();
            // The container carries the margins, with left and top scaled and right and bottom
            // unscaled, and the same page-times-scale size as the outer grid.
            gridContainer.Margin = new Thickness(margLeft, margTop, right, bottom);
            gridContainer.Width = pageWidth * WidthScale;
            gridContainer.Height = pageHeight * HeightScale;
            gridContainer.HorizontalAlignment = HorizontalAlignment.Stretch;
            // The viewbox is placed in the single cell of gridContainer and aligned left within
            // it.
            Grid.SetRow(viewbox, 0); Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Uniform;
            // Grid rows 0 and 1, each 18 * RowScale high, hold the month title spanning both
            // columns. Row 2 (index after line 796) holds the two half-tables.
            grid.RowDefinitions.Add(new RowDefinition());
            index = index + 1;
            grid.RowDefinitions[index].Height = new GridLength(18 * RowScale);
            grid.RowDefinitions.Add(new RowDefinition());
            index = index + 1;
            grid.RowDefinitions[index].Height = new GridLength(18 * RowScale);

            TextBlock textblock = new TextBlock();
            Grid.SetColumn(textblock, 0);
            Grid.SetColumnSpan(textblock, m);
            // Row index - 1 is row 0, and with a row span of 2 the month title covers both 18 *
            // RowScale title rows.
            Grid.SetRow(textblock, index - 1);
            Grid.SetRowSpan(textblock, 2);
            textblock.FontSize = TitleFontSize;
            textblock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            textblock.FontFamily = Fonts.TextFont;
            textblock.FontWeight = FontWeights.Bold;
            textblock.HorizontalAlignment = HorizontalAlignment.Center;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            // MonthNames is read from index 0, so Month 1 uses entry 0 and Month 12 uses entry 11.
            textblock.Text = MonthNames[dtTemp.Month - 1] + " " + Separator + " " + dtTemp.Year;
            grid.Children.Add(textblock);

            // Row budget: table rows, plus one heading per non-empty category, plus 5 fixed header
            // rows. For example, 20 rows in 4 categories give 29 rows. hRows is then 14, so rows1
            // = 15 and rows2 = 14. The left half takes the odd extra row.
            count = dataTable.Rows.Count + dataRowsCount + 5;
            int rows1 = 0;
            int rows2 = 0;
            int rows = count;
            int hRows = Convert.ToInt32(Math.Floor(rows / 2.0));
            // Even totals split exactly: 30 rows give hRows 15 and 15 rows in each half.
            if (rows == (hRows * m))
            {
                rows1 = rows2 = hRows;
            }
            else
            {
                rows1 = rows2 = hRows;
                // For an odd total the remainder is 1, so this branch always runs and the left
                // half gets the extra row.
                if (rows - (hRows * m) > 0)
                {
                    rows1 = rows1 + 1;
                }
                // The remainder is 0 or 1, so rows2 takes an extra row only if this test finds
                // more than hRows*2+1 rows.
                if (rows - ((hRows * m) + 1) > 0)
                {
                    rows2 = rows2 + 1;
                }
            }
            grid.RowDefinitions.Add(new RowDefinition());
            index = index + 1;
            // Both halves use the same six columns: start date, start weekday, start time, end
            // date, end weekday and end time. In the festival and fast sections, columns 2 to 5
            // are merged into one name cell.
            Grid col1 = new Grid();
            // Widths 30, 60 and 70 repeat for the start side and the end side: date, weekday and
            // time. Together they total 320 * ColumnScale, the width of one outer column.
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(30 * ColumnScale); col1.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(60 * ColumnScale); col1.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(70 * ColumnScale); col1.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(30 * ColumnScale); col1.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(60 * ColumnScale); col1.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(70 * ColumnScale); col1.ColumnDefinitions.Add(colDef);
            // col1 gets rows1 default star-height rows, so each printed row takes an equal share
            // of the half's height whatever its content.
            for (k = 0; k < rows1; k++)
            {
                col1.RowDefinitions.Add(new RowDefinition());
            }
            Grid col2 = new Grid();
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(30 * ColumnScale); col2.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(60 * ColumnScale); col2.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(70 * ColumnScale); col2.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(30 * ColumnScale); col2.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(60 * ColumnScale); col2.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(70 * ColumnScale); col2.ColumnDefinitions.Add(colDef);
            // col2 gets rows2 rows of the same kind. With a 29-row budget that is 14 rows against
            // col1's 15.
            for (k = 0; k < rows2; k++)
            {
                col2.RowDefinitions.Add(new RowDefinition());
            }
            // Row and column placement is set now, but neither half is added to grid here. Each
            // half is added when it fills, or in the final check after all sections.
            Grid.SetRow(col1, index); Grid.SetColumn(col1, 0);
            Grid.SetRow(col2, index); Grid.SetColumn(col2, 1);
            // prevId holds the last printed day. While consecutive events share a day, the date
            // and weekday cells are left blank. 0 never matches a real day, so the first row
            // always prints its date.
            int prevId = 0;
            // column is 0 while filling col1 and 1 while filling col2. prowCount is the next free
            // row index in that half and is reset to 0 at each handover.
            int column = 0;
            int prowCount = 0;

            // The section title text depends on chart type, using the same test as the font sizes.
            // The alternative literal is used as it stands.
            rpNm = "Parv";
            if (ChartType != 0 && ChartType != 11)
            {
                rpNm = "ioZ";
            }
            // The festival section title and its column header row are always placed in col1,
            // starting at row 0.
            Border borderSelected = new Border();
            borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetColumn(borderSelected, 0); Grid.SetRow(borderSelected, prowCount);
            Grid.SetColumnSpan(borderSelected, 6);
            // The section title gets only a bottom rule and the header background. The caption row
            // below supplies the cell rules.
            borderSelected.BorderThickness = new Thickness(0, 0, 0, 0.5);
            borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            borderSelected.Background = new SolidColorBrush(GlobalState.Palette.HeaderBackColor);
            textblock = new TextBlock();
            textblock.FontSize = TitleFontSize2;
            textblock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            textblock.FontFamily = Fonts.TextFont;
            textblock.FontWeight = FontWeights.Bold;
            textblock.HorizontalAlignment = HorizontalAlignment.Center;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            textblock.Text = rpNm;
            borderSelected.Child = textblock;
            col1.Children.Add(borderSelected);
            // Row 0 now holds the section title, and the festival caption row goes into row 1.
            prowCount = prowCount + 1;
            // Latitudes is reused as a list of header texts. Here it holds the date and name
            // captions for the festival columns.
            Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[2] };
            borderSelected = new Border();
            borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetColumn(borderSelected, 0); Grid.SetRow(borderSelected, prowCount);
            // Right and bottom rules of 0.5 on each caption cell draw the cell grid of the header
            // row.
            borderSelected.BorderThickness = new Thickness(0, 0, 0.5, 0.5);
            borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            textblock = new TextBlock();
            textblock.FontSize = TitleFontSize2;
            textblock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            textblock.FontFamily = Fonts.TextFont;
            textblock.FontWeight = FontWeights.Bold;
            textblock.HorizontalAlignment = HorizontalAlignment.Center;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            textblock.Text = Latitudes[0];
            borderSelected.Child = textblock;
            col1.Children.Add(borderSelected);
            borderSelected = new Border();
            borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetColumn(borderSelected, 1); Grid.SetRow(borderSelected, prowCount);
            borderSelected.BorderThickness = new Thickness(0, 0, 0.5, 0.5);
            borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            textblock = new TextBlock();
            textblock.FontSize = TitleFontSize2;
            textblock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            textblock.FontFamily = Fonts.TextFont;
            textblock.FontWeight = FontWeights.Bold;
            textblock.Margin = new Thickness(5, 0, 0, 0);
            textblock.HorizontalAlignment = HorizontalAlignment.Left;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            textblock.Text = Latitudes[1];
            borderSelected.Child = textblock;
            col1.Children.Add(borderSelected);
            borderSelected = new Border();
            borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
            // The third caption spans columns 2 to 5 and repeats the section title as the caption
            // of the name column.
            Grid.SetColumn(borderSelected, 2); Grid.SetColumnSpan(borderSelected, 4);
            Grid.SetRow(borderSelected, prowCount);
            borderSelected.BorderThickness = new Thickness(0, 0, 0.5, 0.5);
            borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            textblock = new TextBlock();
            textblock.FontSize = TitleFontSize2;
            textblock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            textblock.FontFamily = Fonts.TextFont;
            textblock.FontWeight = FontWeights.Bold;
            textblock.HorizontalAlignment = HorizontalAlignment.Center;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            textblock.Text = rpNm;
            borderSelected.Child = textblock;
            col1.Children.Add(borderSelected);
            // After the caption row prowCount is 2, the first festival data row in col1.
            prowCount += 1;
            // Select with "SNo ASC" returns rows in the order they were added.
            DataRow[] dataRows = dataTable.Select("Type=" + 11, "SNo ASC");
            // Festivals are visited in SNo order, which is the order the festival report returned
            // them.
            for (int rowCountCount = 0; rowCountCount < dataRows.Length; rowCountCount++)
            {
                // Rows with an empty name are skipped and take no grid row.
                if (dataRows[rowCountCount]["EndDay"].ToString() != "")
                {
                    borderSelected = new Border();
                    borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
                    textblock = new TextBlock();
                    textblock.FontSize = CellFontSize;
                    textblock.Foreground = new SolidColorBrush(GlobalState.Palette.ValueColor);
                    textblock.FontFamily = Fonts.NumberFont;
                    textblock.HorizontalAlignment = HorizontalAlignment.Center;
                    textblock.VerticalAlignment = VerticalAlignment.Center;
                    // Example: festivals on days 5, 5 and 8 print 05, blank and 08 in the date
                    // column, and the weekday column blanks in step.
                    if (prevId != Convert.ToInt32(dataRows[rowCountCount]["StartDate"]))
                    {
                        // {0:D2} pads the day to two digits, so 7 prints as 07.
                        rpNm = String.Format("{0:D2}", Convert.ToInt32(dataRows[rowCountCount]["StartDate"]));
                    }
                    else
                    {
                        rpNm = "";
                    }
                    textblock.Text = rpNm;
                    borderSelected.BorderThickness = new Thickness(0, 0, 0.5, 0);
                    borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    borderSelected.Child = textblock;
                    Grid.SetColumn(borderSelected, 0); Grid.SetRow(borderSelected, prowCount);
                    // Which half receives the cell depends on column at this moment. All three
                    // cells of one festival go to the same half, because column only changes after
                    // the name cell.
                    if (column == 0)
                    {
                        col1.Children.Add(borderSelected);
                    }
                    else if (column == 1)
                    {
                        col2.Children.Add(borderSelected);
                    }

                    borderSelected = new Border();
                    borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
                    textblock = new TextBlock();
                    textblock.FontSize = SmallFontSize2;
                    textblock.Foreground = new SolidColorBrush(GlobalState.Palette.ValueColor);
                    textblock.FontFamily = Fonts.TextFont;
                    textblock.Margin = new Thickness(5, 0, 0, 0);
                    textblock.HorizontalAlignment = HorizontalAlignment.Left;
                    textblock.VerticalAlignment = VerticalAlignment.Center;
                    if (prevId != Convert.ToInt32(dataRows[rowCountCount]["StartDate"]))
                    {
                        rpNm = dataRows[rowCountCount]["StartDay"].ToString();
                    }
                    else
                    {
                        rpNm = "";
                    }
                    textblock.Text = rpNm;
                    borderSelected.BorderThickness = new Thickness(0, 0, 0.5, 0);
                    borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    borderSelected.Child = textblock;
                    Grid.SetColumn(borderSelected, 1); Grid.SetRow(borderSelected, prowCount);
                    if (column == 0)
                    {
                        col1.Children.Add(borderSelected);
                    }
                    else if (column == 1)
                    {
                        col2.Children.Add(borderSelected);
                    }
                    // prevId is updated only after both the date cell and the weekday cell have
                    // compared against it, so the two cells always blank together.
                    prevId = Convert.ToInt32(dataRows[rowCountCount]["StartDate"]);

                    borderSelected = new Border();
                    borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
                    // The event name fills the merged cell that spans the four right-hand columns.
                    rpNm = dataRows[rowCountCount]["EndDay"].ToString();
                    textblock = new TextBlock();
                    textblock.FontSize = SmallFontSize2;
                    textblock.Foreground = new SolidColorBrush(GlobalState.Palette.ValueColor);
                    textblock.FontFamily = Fonts.TextFont;
                    textblock.Margin = new Thickness(6, 0, 0, 0);
                    textblock.HorizontalAlignment = HorizontalAlignment.Left;
                    textblock.VerticalAlignment = VerticalAlignment.Center;
                    textblock.Text = rpNm;
                    borderSelected.BorderThickness = new Thickness(0, 0, 0.5, 0);
                    borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    borderSelected.Child = textblock;
                    Grid.SetColumn(borderSelected, 2); Grid.SetColumnSpan(borderSelected, 4);
                    Grid.SetRow(borderSelected, prowCount);
                    if (column == 0)
                    {
                        col1.Children.Add(borderSelected);
                        // prowCount advances only after the name cell, so all three cells of one
                        // festival share one row.
                        prowCount = prowCount + 1;
                        // When the left half reaches rows1, it is attached to the outer grid and
                        // filling moves to col2 from row 0. When col2 reaches rows2, it is
                        // attached and column goes back to 0. Each half is added to the grid only
                        // once, at the moment it fills.
                        if (prowCount >= rows1)
                        {
                            prowCount = 0;
                            column = column + 1;
                            grid.Children.Add(col1);
                        }
                    }
                    else if (column == 1)
                    {
                        col2.Children.Add(borderSelected);
                        prowCount = prowCount + 1;
                        if (prowCount >= rows2)
                        {
                            prowCount = 0;
                            column = 0;
                            grid.Children.Add(col2);
                        }
                    }
                }
            }

            // The fast section title is picked with the same chart-type test as the festival
            // title.
            rpNm = "Vrat";
            if (ChartType != 0 && ChartType != 11)
            {
                rpNm = "ozr";
            }
            // The fast section title is always added to col1 at the current prowCount, even when
            // filling has moved to col2.
            borderSelected = new Border();
            borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetColumn(borderSelected, 0); Grid.SetRow(borderSelected, prowCount);
            Grid.SetColumnSpan(borderSelected, 6);
            // Unlike the festival title, this band has a 0.5 rule on all four sides, which
            // separates it from the last festival row.
            borderSelected.BorderThickness = new Thickness(0.5, 0.5, 0.5, 0.5);
            borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            borderSelected.Background = new SolidColorBrush(GlobalState.Palette.HeaderBackColor);
            textblock = new TextBlock();
            textblock.FontSize = TitleFontSize2;
            textblock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            textblock.FontFamily = Fonts.TextFont;
            textblock.FontWeight = FontWeights.Bold;
            textblock.HorizontalAlignment = HorizontalAlignment.Center;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            textblock.Text = rpNm;
            borderSelected.Child = textblock;
            col1.Children.Add(borderSelected);
            prowCount = prowCount + 1;
            // Fast rows come back in SNo order, the order PanchangMonthWise returned them.
            dataRows = dataTable.Select("Type=" + 12, "SNo ASC");
            // Reset so the first fast always prints its date, even if it falls on the same day as
            // the last festival.
            prevId = 0;
            // Same three-cell layout, date blanking and half handover as the festival loop. Rows
            // with an empty name are skipped.
            for (int noOfRows = 0; noOfRows < dataRows.Length; noOfRows++)
            {
                if (dataRows[noOfRows]["EndDay"].ToString() != "")
                {
                    borderSelected = new Border();
                    borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
                    textblock = new TextBlock();
                    textblock.FontSize = CellFontSize;
                    textblock.Foreground = new SolidColorBrush(GlobalState.Palette.ValueColor);
                    textblock.FontFamily = Fonts.NumberFont;
                    textblock.HorizontalAlignment = HorizontalAlignment.Center;
                    textblock.VerticalAlignment = VerticalAlignment.Center;
                    // Example: fasts on days 3, 3 and 18 print 03, blank and 18 in the date
                    // column.
                    if (prevId != Convert.ToInt32(dataRows[noOfRows]["StartDate"]))
                    {
                        rpNm = String.Format("{0:D2}", Convert.ToInt32(dataRows[noOfRows]["StartDate"]));
                    }
                    else
                    {
                        rpNm = "";
                    }
                    textblock.Text = rpNm;
                    borderSelected.BorderThickness = new Thickness(0, 0, 0.5, 0);
                    borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    borderSelected.Child = textblock;
                    Grid.SetColumn(borderSelected, 0); Grid.SetRow(borderSelected, prowCount);
                    if (column == 0)
                    {
                        col1.Children.Add(borderSelected);
                    }
                    else if (column == 1)
                    {
                        col2.Children.Add(borderSelected);
                    }

                    borderSelected = new Border();
                    borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
                    textblock = new TextBlock();
                    textblock.FontSize = SmallFontSize2;
                    textblock.Foreground = new SolidColorBrush(GlobalState.Palette.ValueColor);
                    textblock.FontFamily = Fonts.TextFont;
                    textblock.Margin = new Thickness(5, 0, 0, 0);
                    textblock.HorizontalAlignment = HorizontalAlignment.Left;
                    textblock.VerticalAlignment = VerticalAlignment.Center;
                    if (prevId != Convert.ToInt32(dataRows[noOfRows]["StartDate"]))
                    {
                        rpNm = dataRows[noOfRows]["StartDay"].ToString();
                    }
                    else
                    {
                        rpNm = "";
                    }
                    textblock.Text = rpNm;
                    borderSelected.BorderThickness = new Thickness(0, 0, 0.5, 0);
                    borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    borderSelected.Child = textblock;
                    Grid.SetColumn(borderSelected, 1); Grid.SetRow(borderSelected, prowCount);
                    if (column == 0)
                    {
                        col1.Children.Add(borderSelected);
                    }
                    else if (column == 1)
                    {
                        col2.Children.Add(borderSelected);
                    }
                    // Updated after both comparisons, as in the festival loop.
                    prevId = Convert.ToInt32(dataRows[noOfRows]["StartDate"]);

                    borderSelected = new Border();
                    borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
                    rpNm = dataRows[noOfRows]["EndDay"].ToString();
                    textblock = new TextBlock();
                    textblock.FontSize = SmallFontSize2;
                    textblock.Foreground = new SolidColorBrush(GlobalState.Palette.ValueColor);
                    textblock.FontFamily = Fonts.TextFont;
                    textblock.Margin = new Thickness(6, 0, 0, 0);
                    textblock.HorizontalAlignment = HorizontalAlignment.Left;
                    textblock.VerticalAlignment = VerticalAlignment.Center;
                    textblock.Text = rpNm;
                    borderSelected.BorderThickness = new Thickness(0, 0, 0.5, 0);
                    borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    borderSelected.Child = textblock;
                    Grid.SetColumn(borderSelected, 2); Grid.SetColumnSpan(borderSelected, 4);
                    Grid.SetRow(borderSelected, prowCount);
                    if (column == 0)
                    {
                        col1.Children.Add(borderSelected);
                        prowCount = prowCount + 1;
                        // A full col1 is attached here, and filling continues at row 0 of col2.
                        if (prowCount >= rows1)
                        {
                            prowCount = 0;
                            column = column + 1;
                            grid.Children.Add(col1);
                        }
                    }
                    else if (column == 1)
                    {
                        col2.Children.Add(borderSelected);
                        prowCount = prowCount + 1;
                        // A full col2 is attached, and column returns to 0 with prowCount 0.
                        if (prowCount >= rows2)
                        {
                            prowCount = 0;
                            column = 0;
                            grid.Children.Add(col2);
                        }
                    }
                }
            }
            string[] headings;
            // ReportsOptNm is split into segments and only indexes 10, 11 and 12 are read, so it
            // must yield at least 13 segments or building headings6 throws.
            headings = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("ReportsOptNm"), ref LanguageResources);
            // headings[0..9] label types 1..10 in order. Entries 11, 12 and 10 of ReportsOptNm
            // come first, then the segments of TablesGoodYoga and PanchOthersYogaNm. Reordering
            // either list changes which title goes above which category.
            string[] headings6 = { headings[11], headings[12], headings[10], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[2], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[4], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[3], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesGoodYoga"), ref LanguageResources)[5], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchOthersYogaNm"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchOthersYogaNm"), ref LanguageResources)[1] };
            // From here headings has ten entries. TablesGoodYoga must yield at least six segments
            // and PanchOthersYogaNm at least two. For example, type 7 reads headings[6], which is
            // segment 3 of TablesGoodYoga.
            headings = headings6;
            borderSelected = new Border();
            borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
            textblock = new TextBlock();
            // Category headings are bold on the header background and use SmallFontSize2, not the
            // TitleFontSize2 of the captions.
            textblock.FontSize = SmallFontSize2;
            textblock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            textblock.FontFamily = Fonts.TextFont;
            textblock.FontWeight = FontWeights.Bold;
            textblock.HorizontalAlignment = HorizontalAlignment.Center;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            // The type 1 heading is printed even when type 1 has no rows. Other categories print
            // their heading only when they have rows (line 1287).
            textblock.Text = headings[0];
            // Top and bottom rules only, so the heading reads as a band across all six columns.
            borderSelected.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            borderSelected.Background = new SolidColorBrush(GlobalState.Palette.HeaderBackColor);
            borderSelected.Child = textblock;
            Grid.SetColumn(borderSelected, 0); Grid.SetRow(borderSelected, prowCount);
            Grid.SetColumnSpan(borderSelected, 6);
            // The heading takes one row in whichever half is being filled and may itself complete
            // that half. In that case the captions below start at row 0 of col2.
            if (column == 0)
            {
                col1.Children.Add(borderSelected);
                prowCount = prowCount + 1;
                // When this heading uses col1's last row, col1 is attached and both caption rows
                // go to the top of col2.
                if (prowCount >= rows1)
                {
                    prowCount = 0;
                    column = column + 1;
                    grid.Children.Add(col1);
                }
            }
            else if (column == 1)
            {
                col2.Children.Add(borderSelected);
                prowCount = prowCount + 1;
                if (prowCount >= rows2)
                {
                    prowCount = 0;
                    column = 0;
                    grid.Children.Add(col2);
                }
            }
            // Segments 3 and 4 of PrnPanchEclipseRpt caption the start side and the end side, so
            // that resource must yield at least five segments.
            Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEclipseRpt"), ref LanguageResources)[3], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEclipseRpt"), ref LanguageResources)[4] };
            // Two captions, each spanning three columns, at columns 0 and 3: one over the start
            // fields, one over the end fields.
            for (byte c = 0; c < Latitudes.Length; c = (byte)(c + 1))
            {
                // c * 3 places the two captions at columns 0 and 3, each spanning three columns.
                borderSelected = new Border();
                borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetColumn(borderSelected, c * 3); Grid.SetColumnSpan(borderSelected, 3);
                Grid.SetRow(borderSelected, prowCount);
                borderSelected.BorderThickness = new Thickness(0, 0, 0.5, 0.5);
                borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                textblock = new TextBlock();
                textblock.FontSize = TitleFontSize2;
                textblock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                textblock.FontFamily = Fonts.TextFont;
                textblock.FontWeight = FontWeights.Bold;
                textblock.HorizontalAlignment = HorizontalAlignment.Center;
                textblock.VerticalAlignment = VerticalAlignment.Center;
                textblock.Text = Latitudes[c];
                borderSelected.Child = textblock;
                if (column == 0)
                {
                    col1.Children.Add(borderSelected);
                }
                else if (column == 1)
                {
                    col2.Children.Add(borderSelected);
                }
            }
            // The caption row is counted once, after both cells are placed, and then checked
            // against the current half's limit.
            prowCount = prowCount + 1;
            if (column == 0)
            {
                // If the range captions used col1's last row, the six column captions that follow
                // land at row 0 of col2.
                if (prowCount >= rows1)
                {
                    prowCount = 0;
                    column = column + 1;
                    grid.Children.Add(col1);
                }
            }
            else if (column == 1)
            {
                if (prowCount >= rows2)
                {
                    prowCount = 0;
                    column = 0;
                    grid.Children.Add(col2);
                }
            }
            // The third caption joins GhatiStrings segments 1 and 2 with a space. The first two
            // are the same date and day captions used over the festival columns.
            Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[2], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("GhatiStrings"), ref LanguageResources)[1] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("GhatiStrings"), ref LanguageResources)[2] };
            // Six column captions. c % 3 repeats the same three texts (date, day, time) for the
            // start half and the end half.
            for (byte c = 0; c < 6; c = (byte)(c + 1))
            {
                borderSelected = new Border();
                borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
                // Column c gets caption c % 3, so columns 3, 4 and 5 reuse captions 0, 1 and 2.
                Grid.SetColumn(borderSelected, c);
                Grid.SetRow(borderSelected, prowCount);
                borderSelected.BorderThickness = new Thickness(0, 0, 0.5, 0.5);
                borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                textblock = new TextBlock();
                textblock.FontSize = TitleFontSize2;
                textblock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                textblock.FontFamily = Fonts.TextFont;
                textblock.FontWeight = FontWeights.Bold;
                textblock.HorizontalAlignment = HorizontalAlignment.Center;
                textblock.VerticalAlignment = VerticalAlignment.Center;
                textblock.Text = Latitudes[c % 3];
                borderSelected.Child = textblock;
                if (column == 0)
                {
                    col1.Children.Add(borderSelected);
                }
                else if (column == 1)
                {
                    col2.Children.Add(borderSelected);
                }
            }
            // Like the range row, the caption row is counted once and may complete the current
            // half.
            prowCount = prowCount + 1;
            if (column == 0)
            {
                if (prowCount >= rows1)
                {
                    prowCount = 0;
                    column = column + 1;
                    grid.Children.Add(col1);
                }
            }
            else if (column == 1)
            {
                if (prowCount >= rows2)
                {
                    prowCount = 0;
                    column = 0;
                    grid.Children.Add(col2);
                }
            }
            // type is 12 here, so i runs from 1 to 10 and covers only the timed categories.
            // Festivals and fasts are printed above. Changing the type numbers changes this range.
            for (byte i = 1; i < (type - 1); i++)
            {
                // Rows of one category in SNo order, so within a category rows print in the order
                // they were opened.
                dataRows = dataTable.Select("Type=" + i, "SNo ASC");
                // A category with no rows prints neither a heading nor rows, so only non-empty
                // categories appear, always in type order.
                if (dataRows.Length > 0)
                {
                    // The type 1 heading was already printed above, so only later categories add
                    // their own heading row here.
                    if (i > 1)
                    {
                        borderSelected = new Border();
                        borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
                        textblock = new TextBlock();
                        textblock.FontSize = SmallFontSize2;
                        textblock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                        textblock.FontFamily = Fonts.TextFont;
                        textblock.FontWeight = FontWeights.Bold;
                        textblock.HorizontalAlignment = HorizontalAlignment.Center;
                        textblock.VerticalAlignment = VerticalAlignment.Center;
                        // Type i reads headings[i - 1]. For example, type 2 reads headings6[1],
                        // which is segment 12 of ReportsOptNm.
                        textblock.Text = headings[i - 1];
                        borderSelected.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                        borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                        borderSelected.Background = new SolidColorBrush(GlobalState.Palette.HeaderBackColor);
                        borderSelected.Child = textblock;
                        Grid.SetColumn(borderSelected, 0); Grid.SetRow(borderSelected, prowCount);
                        Grid.SetColumnSpan(borderSelected, 6);
                        if (column == 0)
                        {
                            col1.Children.Add(borderSelected);
                            prowCount = prowCount + 1;
                            // When a category heading fills the left half, the two caption rows
                            // are repeated at the top of col2. This keeps the continued table
                            // readable.
                            if (prowCount >= rows1)
                            {
                                prowCount = 0;
                                column = column + 1;
                                grid.Children.Add(col1);
                                // Latitudes still holds the column captions here, so the start and
                                // end range captions are rebuilt before they are repeated.
                                Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEclipseRpt"), ref LanguageResources)[3], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEclipseRpt"), ref LanguageResources)[4] };
                                for (byte c = 0; c < Latitudes.Length; c = (byte)(c + 1))
                                {
                                    borderSelected = new Border();
                                    borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
                                    Grid.SetColumn(borderSelected, c * 3); Grid.SetColumnSpan(borderSelected, 3);
                                    Grid.SetRow(borderSelected, prowCount);
                                    borderSelected.BorderThickness = new Thickness(0, 0, 0.5, 0.5);
                                    borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                    textblock = new TextBlock();
                                    textblock.FontSize = TitleFontSize2;
                                    textblock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                                    textblock.FontFamily = Fonts.TextFont;
                                    textblock.FontWeight = FontWeights.Bold;
                                    textblock.HorizontalAlignment = HorizontalAlignment.Center;
                                    textblock.VerticalAlignment = VerticalAlignment.Center;
                                    textblock.Text = Latitudes[c];
                                    borderSelected.Child = textblock;
                                    if (column == 0)
                                    {
                                        col1.Children.Add(borderSelected);
                                    }
                                    else if (column == 1)
                                    {
                                        col2.Children.Add(borderSelected);
                                    }
                                }
                                // The repeated range row can itself fill col2. If it does, col2 is
                                // attached and column returns to 0.
                                prowCount = prowCount + 1;
                                if (column == 0)
                                {
                                    if (prowCount >= rows1)
                                    {
                                        prowCount = 0;
                                        column = column + 1;
                                        grid.Children.Add(col1);
                                    }
                                }
                                else if (column == 1)
                                {
                                    if (prowCount >= rows2)
                                    {
                                        prowCount = 0;
                                        column = 0;
                                        grid.Children.Add(col2);
                                    }
                                }
                                // The six column captions are then repeated under the range row,
                                // using the same c % 3 mapping.
                                Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[2], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("GhatiStrings"), ref LanguageResources)[1] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("GhatiStrings"), ref LanguageResources)[2] };
                                for (byte c = 0; c < 6; c = (byte)(c + 1))
                                {
                                    borderSelected = new Border();
                                    borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
                                    Grid.SetColumn(borderSelected, c);
                                    Grid.SetRow(borderSelected, prowCount);
                                    borderSelected.BorderThickness = new Thickness(0, 0, 0.5, 0.5);
                                    borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                    textblock = new TextBlock();
                                    textblock.FontSize = TitleFontSize2;
                                    textblock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                                    textblock.FontFamily = Fonts.TextFont;
                                    textblock.FontWeight = FontWeights.Bold;
                                    textblock.HorizontalAlignment = HorizontalAlignment.Center;
                                    textblock.VerticalAlignment = VerticalAlignment.Center;
                                    textblock.Text = Latitudes[c % 3];
                                    borderSelected.Child = textblock;
                                    if (column == 0)
                                    {
                                        col1.Children.Add(borderSelected);
                                    }
                                    else if (column == 1)
                                    {
                                        col2.Children.Add(borderSelected);
                                    }
                                }
                                prowCount = prowCount + 1;
                                if (column == 0)
                                {
                                    if (prowCount >= rows1)
                                    {
                                        prowCount = 0;
                                        column = column + 1;
                                        grid.Children.Add(col1);
                                    }
                                }
                                else if (column == 1)
                                {
                                    if (prowCount >= rows2)
                                    {
                                        prowCount = 0;
                                        column = 0;
                                        grid.Children.Add(col2);
                                    }
                                }
                            }
                        }
                        else if (column == 1)
                        {
                            // A heading that lands in col2 repeats no captions. When col2 fills,
                            // filling returns to column 0 at row 0.
                            col2.Children.Add(borderSelected);
                            prowCount = prowCount + 1;
                            if (prowCount >= rows2)
                            {
                                prowCount = 0;
                                column = 0;
                                grid.Children.Add(col2);
                            }
                        }
                    }
                    // Each data row becomes six cells, and prowCount advances only after the
                    // sixth, so all six share one row.
                    for (int noOfRows = 0; noOfRows < dataRows.Length; noOfRows++)
                    {
                        borderSelected = new Border();
                        borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
                        textblock = new TextBlock();
                        textblock.FontSize = CellFontSize;
                        textblock.Foreground = new SolidColorBrush(GlobalState.Palette.ValueColor);
                        textblock.FontFamily = Fonts.NumberFont;
                        textblock.HorizontalAlignment = HorizontalAlignment.Center;
                        textblock.VerticalAlignment = VerticalAlignment.Center;
                        // The date is formatted first and replaced by "---" when StartTime is
                        // empty. The same empty StartTime also turns the weekday cell and the time
                        // cell into "---".
                        rpNm = String.Format("{0:D2}", Convert.ToInt32(dataRows[noOfRows]["StartDate"]));
                        // A row made from an end with no start has an empty StartTime. Its three
                        // start cells show "---", and a zero date is not printed as "00".
                        if (dataRows[noOfRows]["StartTime"].ToString() == "")
                        {
                            rpNm = "---";
                        }
                        textblock.Text = rpNm;
                        borderSelected.BorderThickness = new Thickness(0, 0, 0.5, 0);
                        borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                        borderSelected.Child = textblock;
                        Grid.SetColumn(borderSelected, 0); Grid.SetRow(borderSelected, prowCount);
                        if (column == 0)
                        {
                            col1.Children.Add(borderSelected);
                        }
                        else if (column == 1)
                        {
                            col2.Children.Add(borderSelected);
                        }

                        borderSelected = new Border();
                        borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
                        textblock = new TextBlock();
                        textblock.FontSize = SmallFontSize2;
                        textblock.Foreground = new SolidColorBrush(GlobalState.Palette.ValueColor);
                        textblock.FontFamily = Fonts.TextFont;
                        textblock.Margin = new Thickness(5, 0, 0, 0);
                        textblock.HorizontalAlignment = HorizontalAlignment.Left;
                        textblock.VerticalAlignment = VerticalAlignment.Center;
                        // For an end-only row StartDay is the empty string, and the check below
                        // replaces it with "---" anyway.
                        rpNm = dataRows[noOfRows]["StartDay"].ToString();
                        if (dataRows[noOfRows]["StartTime"].ToString() == "")
                        {
                            rpNm = "---";
                        }
                        textblock.Text = rpNm;
                        borderSelected.BorderThickness = new Thickness(0, 0, 0.5, 0);
                        borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                        borderSelected.Child = textblock;
                        Grid.SetColumn(borderSelected, 1); Grid.SetRow(borderSelected, prowCount);
                        if (column == 0)
                        {
                            col1.Children.Add(borderSelected);
                        }
                        else if (column == 1)
                        {
                            col2.Children.Add(borderSelected);
                        }

                        borderSelected = new Border();
                        borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
                        textblock = new TextBlock();
                        textblock.FontSize = CellFontSize;
                        textblock.Foreground = new SolidColorBrush(GlobalState.Palette.ValueColor);
                        textblock.FontFamily = Fonts.NumberFont;
                        textblock.HorizontalAlignment = HorizontalAlignment.Center;
                        textblock.VerticalAlignment = VerticalAlignment.Center;
                        // The formatted start time is printed as stored. An empty value means the
                        // row has no start.
                        rpNm = dataRows[noOfRows]["StartTime"].ToString();
                        if (dataRows[noOfRows]["StartTime"].ToString() == "")
                        {
                            rpNm = "---";
                        }
                        textblock.Text = rpNm;
                        borderSelected.BorderThickness = new Thickness(0, 0, 0.5, 0);
                        borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                        borderSelected.Child = textblock;
                        Grid.SetColumn(borderSelected, 2); Grid.SetRow(borderSelected, prowCount);
                        if (column == 0)
                        {
                            col1.Children.Add(borderSelected);
                        }
                        else if (column == 1)
                        {
                            col2.Children.Add(borderSelected);
                        }

                        borderSelected = new Border();
                        borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
                        // For a row left open EndDate is 0, which D2 would print as 00 without the
                        // check below.
                        rpNm = String.Format("{0:D2}", Convert.ToInt32(dataRows[noOfRows]["EndDate"]));
                        // A row that was opened but never closed has an empty EndTime. Its three
                        // end cells show "---" in place of EndDate 0.
                        if (dataRows[noOfRows]["EndTime"].ToString() == "")
                        {
                            rpNm = "---";
                        }
                        textblock = new TextBlock();
                        textblock.FontSize = CellFontSize;
                        textblock.Foreground = new SolidColorBrush(GlobalState.Palette.ValueColor);
                        textblock.FontFamily = Fonts.NumberFont;
                        textblock.HorizontalAlignment = HorizontalAlignment.Center;
                        textblock.VerticalAlignment = VerticalAlignment.Center;
                        textblock.Text = rpNm;
                        borderSelected.BorderThickness = new Thickness(0, 0, 0.5, 0);
                        borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                        borderSelected.Child = textblock;
                        Grid.SetColumn(borderSelected, 3); Grid.SetRow(borderSelected, prowCount);
                        if (column == 0)
                        {
                            col1.Children.Add(borderSelected);
                        }
                        else if (column == 1)
                        {
                            col2.Children.Add(borderSelected);
                        }

                        borderSelected = new Border();
                        borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
                        // For timed rows EndDay is the weekday name. It is centred here, unlike
                        // the left-aligned start weekday.
                        rpNm = dataRows[noOfRows]["EndDay"].ToString();
                        if (dataRows[noOfRows]["EndTime"].ToString() == "")
                        {
                            rpNm = "---";
                        }
                        textblock = new TextBlock();
                        textblock.FontSize = SmallFontSize2;
                        textblock.Foreground = new SolidColorBrush(GlobalState.Palette.ValueColor);
                        textblock.FontFamily = Fonts.TextFont;
                        textblock.HorizontalAlignment = HorizontalAlignment.Center;
                        textblock.VerticalAlignment = VerticalAlignment.Center;
                        textblock.Text = rpNm;
                        borderSelected.BorderThickness = new Thickness(0, 0, 0.5, 0);
                        borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                        borderSelected.Child = textblock;
                        Grid.SetColumn(borderSelected, 4); Grid.SetRow(borderSelected, prowCount);
                        if (column == 0)
                        {
                            col1.Children.Add(borderSelected);
                        }
                        else if (column == 1)
                        {
                            col2.Children.Add(borderSelected);
                        }

                        borderSelected = new Border();
                        borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
                        // EndTime holds the formatted end. An empty value prints "---".
                        rpNm = dataRows[noOfRows]["EndTime"].ToString();
                        if (dataRows[noOfRows]["EndTime"].ToString() == "")
                        {
                            rpNm = "---";
                        }
                        textblock = new TextBlock();
                        textblock.FontSize = CellFontSize;
                        textblock.Foreground = new SolidColorBrush(GlobalState.Palette.ValueColor);
                        textblock.FontFamily = Fonts.NumberFont;
                        textblock.HorizontalAlignment = HorizontalAlignment.Center;
                        textblock.VerticalAlignment = VerticalAlignment.Center;
                        textblock.Text = rpNm;
                        borderSelected.BorderThickness = new Thickness(0, 0, 0.5, 0);
                        borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                        borderSelected.Child = textblock;
                        Grid.SetColumn(borderSelected, 5); Grid.SetRow(borderSelected, prowCount);
                        if (column == 0)
                        {
                            // The sixth cell completes the row, so the half's row counter advances
                            // here.
                            col1.Children.Add(borderSelected);
                            prowCount = prowCount + 1;
                            // Same handover as for headings: when a data row fills the left half,
                            // the caption rows are repeated at the top of col2 before the next
                            // data row.
                            if (prowCount >= rows1)
                            {
                                prowCount = 0;
                                column = column + 1;
                                grid.Children.Add(col1);
                                // Same two-step caption repeat as after a heading: first the range
                                // captions, then the six column captions, both at the top of col2.
                                Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEclipseRpt"), ref LanguageResources)[3], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEclipseRpt"), ref LanguageResources)[4] };
                                for (byte c = 0; c < Latitudes.Length; c = (byte)(c + 1))
                                {
                                    borderSelected = new Border();
                                    borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
                                    Grid.SetColumn(borderSelected, c * 3); Grid.SetColumnSpan(borderSelected, 3);
                                    Grid.SetRow(borderSelected, prowCount);
                                    borderSelected.BorderThickness = new Thickness(0, 0, 0.5, 0.5);
                                    borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                    textblock = new TextBlock();
                                    textblock.FontSize = TitleFontSize2;
                                    textblock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                                    textblock.FontFamily = Fonts.TextFont;
                                    textblock.FontWeight = FontWeights.Bold;
                                    textblock.HorizontalAlignment = HorizontalAlignment.Center;
                                    textblock.VerticalAlignment = VerticalAlignment.Center;
                                    textblock.Text = Latitudes[c];
                                    borderSelected.Child = textblock;
                                    if (column == 0)
                                    {
                                        col1.Children.Add(borderSelected);
                                    }
                                    else if (column == 1)
                                    {
                                        col2.Children.Add(borderSelected);
                                    }
                                }
                                prowCount = prowCount + 1;
                                if (column == 0)
                                {
                                    if (prowCount >= rows1)
                                    {
                                        prowCount = 0;
                                        column = column + 1;
                                        grid.Children.Add(col1);
                                    }
                                }
                                else if (column == 1)
                                {
                                    if (prowCount >= rows2)
                                    {
                                        prowCount = 0;
                                        column = 0;
                                        grid.Children.Add(col2);
                                    }
                                }
                                Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[2], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("GhatiStrings"), ref LanguageResources)[1] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("GhatiStrings"), ref LanguageResources)[2] };
                                for (byte c = 0; c < 6; c = (byte)(c + 1))
                                {
                                    borderSelected = new Border();
                                    borderSelected.HorizontalAlignment = HorizontalAlignment.Stretch;
                                    Grid.SetColumn(borderSelected, c);
                                    Grid.SetRow(borderSelected, prowCount);
                                    borderSelected.BorderThickness = new Thickness(0, 0, 0.5, 0.5);
                                    borderSelected.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                                    textblock = new TextBlock();
                                    textblock.FontSize = TitleFontSize2;
                                    textblock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                                    textblock.FontFamily = Fonts.TextFont;
                                    textblock.FontWeight = FontWeights.Bold;
                                    textblock.HorizontalAlignment = HorizontalAlignment.Center;
                                    textblock.VerticalAlignment = VerticalAlignment.Center;
                                    textblock.Text = Latitudes[c % 3];
                                    borderSelected.Child = textblock;
                                    if (column == 0)
                                    {
                                        col1.Children.Add(borderSelected);
                                    }
                                    else if (column == 1)
                                    {
                                        col2.Children.Add(borderSelected);
                                    }
                                }
                                prowCount = prowCount + 1;
                                if (column == 0)
                                {
                                    if (prowCount >= rows1)
                                    {
                                        prowCount = 0;
                                        column = column + 1;
                                        grid.Children.Add(col1);
                                    }
                                }
                                else if (column == 1)
                                {
                                    if (prowCount >= rows2)
                                    {
                                        prowCount = 0;
                                        column = 0;
                                        grid.Children.Add(col2);
                                    }
                                }
                            }
                        }
                        else if (column == 1)
                        {
                            // Data rows in col2 repeat no captions when it fills; filling returns
                            // to column 0 at row 0.
                            col2.Children.Add(borderSelected);
                            prowCount = prowCount + 1;
                            if (prowCount >= rows2)
                            {
                                prowCount = 0;
                                column = 0;
                                grid.Children.Add(col2);
                            }
                        }
                    }
                }
            }
            // The half being filled is added here only when the last rows left it partly filled
            // and it is not yet in the grid. A half that filled completely was already added
            // inside the loops.
            if (column == 0 && prowCount > 0 && !grid.Children.Contains(col1))
            {
                // Contains guards against a second Add: a WPF element can have only one parent,
                // and adding col1 again would throw.
                grid.Children.Add(col1);
            }
            else if (column == 1 && prowCount > 0 && prowCount < rows2 && !grid.Children.Contains(col2))
            {
                // The extra prowCount < rows2 test follows the loop rule that attaches a col2
                // reaching rows2 at once.
                grid.Children.Add(col2);
            }
            // Bottom rules on row 2, one at the top and one at the bottom edge, and one on the row
            // at index, spanning both halves.
            Border bordergr1 = new Border();
            bordergr1 = new Border();
            // Top or Bottom alignment decides whether this 1-unit bottom rule sits at the top or
            // the bottom edge of row 2.
            bordergr1.BorderThickness = new Thickness(0, 0, 0, 1);
            bordergr1.CornerRadius = new CornerRadius(BorderCornerRadius);
            bordergr1.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            bordergr1.HorizontalAlignment = HorizontalAlignment.Stretch;
            bordergr1.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(bordergr1, 2); Grid.SetColumn(bordergr1, 0); Grid.SetColumnSpan(bordergr1, m);
            grid.Children.Add(bordergr1);
            bordergr1 = new Border();
            bordergr1.BorderThickness = new Thickness(0, 0, 0, 1);
            bordergr1.CornerRadius = new CornerRadius(BorderCornerRadius);
            bordergr1.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            bordergr1.HorizontalAlignment = HorizontalAlignment.Stretch;
            bordergr1.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(bordergr1, 2); Grid.SetColumn(bordergr1, 0); Grid.SetColumnSpan(bordergr1, m);
            grid.Children.Add(bordergr1);
            bordergr1 = new Border();
            bordergr1.BorderThickness = new Thickness(0, 0, 0, 1);
            bordergr1.CornerRadius = new CornerRadius(BorderCornerRadius);
            bordergr1.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            bordergr1.HorizontalAlignment = HorizontalAlignment.Stretch;
            bordergr1.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(bordergr1, index); Grid.SetColumn(bordergr1, 0); Grid.SetColumnSpan(bordergr1, m);
            grid.Children.Add(bordergr1);
            // Without rounded borders, straight vertical rules are drawn on both sides of each
            // half and a bottom rule is added. With rounded borders, the outer Border below draws
            // the frame instead.
            if (!UseRoundedBorder)
            {
                // Three vertical rules follow: the right edge of column 1, the right edge of
                // column 0 and the left edge of column 0, each starting at row 2.
                bordergr1 = new Border();
                bordergr1.BorderThickness = new Thickness(1, 0, 0, 0);
                bordergr1.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                bordergr1.HorizontalAlignment = HorizontalAlignment.Right;
                bordergr1.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(bordergr1, 2); Grid.SetColumn(bordergr1, 1);
                Grid.SetRowSpan(bordergr1, index + 1);
                grid.Children.Add(bordergr1);
                bordergr1 = new Border();
                bordergr1.BorderThickness = new Thickness(1, 0, 0, 0);
                bordergr1.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                bordergr1.HorizontalAlignment = HorizontalAlignment.Right;
                bordergr1.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(bordergr1, 2); Grid.SetColumn(bordergr1, 0);
                Grid.SetRowSpan(bordergr1, index + 1);
                grid.Children.Add(bordergr1);
                bordergr1 = new Border();
                bordergr1.BorderThickness = new Thickness(1, 0, 0, 0);
                bordergr1.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                bordergr1.HorizontalAlignment = HorizontalAlignment.Left;
                bordergr1.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(bordergr1, 2); Grid.SetColumn(bordergr1, 0);
                Grid.SetRowSpan(bordergr1, index + 1);
                grid.Children.Add(bordergr1);
                bordergr1 = new Border();
                bordergr1.BorderThickness = new Thickness(0, 0, 0, 1);
                bordergr1.CornerRadius = new CornerRadius(BorderCornerRadius);
                bordergr1.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                bordergr1.HorizontalAlignment = HorizontalAlignment.Stretch;
                bordergr1.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(bordergr1, index); Grid.SetColumn(bordergr1, 0); Grid.SetColumnSpan(bordergr1, m);
                grid.Children.Add(bordergr1);
            }
            // The outer Border always wraps grid. Without UseRoundedBorder its thickness stays at
            // the default 0 and it draws nothing.
            Border borderSelBord = new Border();
            if (UseRoundedBorder)
            {
                borderSelBord.BorderThickness = new Thickness(1, 1, 1, 1);
                borderSelBord.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                borderSelBord.CornerRadius = new CornerRadius(BorderCornerRadius);
            }

            int num2 = 1;
            // Horizontal and vertical rule helpers are given the last grid row (index). The
            // vertical rules sit at the half-table column positions 0, 2 and 4.
            AddRangeRowRules(ref grid, 2, (num2 + 1), index);
            int num1 = 1;
            int[] iColpos6 = { 0, 2, 4 };
            AddVerticalRulesAt(ref grid, num1, iColpos6, index);
            // The nesting is grid inside borderSelBord, inside viewbox, inside gridContainer. Only
            // gridContainer is added to Page, and only after the whole tree is built.
            borderSelBord.Child = grid;
            viewbox.Child = borderSelBord;
            gridContainer.Children.Add(viewbox);
            Page.Children.Add(gridContainer);

            // ActiveSet is cleared after the page is built. Any later use needs a new active set.
            MACRO.ActiveSet = null;
        }
	}
}

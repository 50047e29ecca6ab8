/*
 * Finds the days inside the inclusive range pidayFrom to pidayTo on which one configured event
 * falls, writes each day's DateToStr text into strDate under keys 0, 1, 2 and so on, and returns
 * how many were written. eventCat picks the method: a fixed month and day (1); a search of
 * DTBinaryFile for runs of consecutive records matching eventVal's month and day (2, 3, 4, 8); a
 * weekday step after such a search (5); an instant from GetSignEntryDay (6); or CalculateTransit
 * searches (7, 9). Most cases read a comma-separated rule for the event from the database, build a
 * time window on a candidate day from sunrise, sunset, muhurta fractions or moonrise and moonset,
 * and compare that window with the run's start and end instants to settle on a day. A per-event
 * place switches the time zone through ChanageTimeZone until RestoreTimeZone, and case 6 swaps
 * GlobalFunction's ayanamsa until its finally block. Any exception ends the work silently, and the
 * count reached so far is returned.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;

namespace DallaRa
{
    public partial class Panchang
    {
        /// <summary>
        /// eventVal packs a month and day as month × 100 + day, so 814 means month 8, day 14.
        /// eventCat selects one of cases 1 to 9 in the switch below, and eventID selects the
        /// event's row in the database queries; eventText is never read. Each in-range day is
        /// stored under a key equal to the count before it was added, so the keys run 0, 1, 2 and
        /// so on with no gaps. The value returned always equals the number of entries in strDate,
        /// on the early returns too.
        /// </summary>
        public int PanchangFestivalWise_JainSamvatWise(DtType pidayFrom, DtType pidayTo, double eventVal, int eventCat, int eventID, string eventText, out Hashtable strDate)
        {
            // Created before the try, so the caller receives an empty table, not null, from the
            // early returns and after an exception has been swallowed.
            strDate = new Hashtable();
            string dateText = string.Empty;
            TmType timeZone = default(TmType);
            TmType moonTime = default(TmType);
            // The zone is parsed once from a fixed string and passed to every Days(date, timeZone)
            // call below, so all sunrise and sunset lookups for a calendar date use this one
            // value.
            timeZone.StrToTmType(q.ahw(340662104));
            // count is both the running total and the next key for strDate. It only grows right
            // after an Add, which keeps keys and total in step.
            int count = 0;
            try
            {
                Astronomy astronomy = new Astronomy();
                // Only the start of the range is checked against the stored bounds below; pidayTo
                // is never compared with them.
                double startSunRise = astronomy.SunRise(astronomy.Days(pidayFrom, timeZone));
                string cmdText = q.ahw(340662089);
                double firstDay = Convert.ToDouble(DBModule.GetExecuteScalar(cmdText, q.ahw(340677789), true));
                firstDay = astronomy.SunRise(firstDay);
                // Both sides are now sunrise instants, since the bound was passed through SunRise.
                // A pidayFrom whose sunrise lies before the first stored day returns 0 with
                // strDate empty, before any shared state is touched.
                if (startSunRise < firstDay)
                {
                    return count;
                }
                cmdText = q.ahw(340660391);
                double lastDay = Convert.ToDouble(DBModule.GetExecuteScalar(cmdText, q.ahw(340677789), true));
                lastDay = astronomy.SunRise(lastDay);
                // Same test against the upper bound: a start whose sunrise is after the last
                // stored day's sunrise returns 0 with nothing written.
                if (startSunRise > lastDay)
                {
                    return count;
                }
                DtType date = default(DtType);
                DateTime fromDate = default(DateTime);
                DateTime toDate = default(DateTime);
                DateTime rangeStart = default(DateTime);
                DateTime rangeEnd = default(DateTime);
                // Lmt becomes 12964 and Lmt1 becomes 12964 - 2000 = 10964. Both are static members
                // of GlobalFunction, so the values stay set after this method returns; nothing
                // here restores them.
                GlobalFunction.Lmt = 12964.0;
                GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000.0;
                FestivalTypeList.Split(',');
                int month = 0;
                int day = 0;
                double dayMuhurta = 0.0;
                double nextDayMuhurta = 0.0;
                double sunSet = 0.0;
                double nightMuhurta = 0.0;
                double nextNightMuhurta = 0.0;
                double startGap = 0.0;
                double endGap = 0.0;
                double sunRise = 0.0;
                double nextSunRise = 0.0;
                double daySunSet = 0.0;
                double nextSunSet = 0.0;
                double nextStart = 0.0;
                double nextEnd = 0.0;
                double windowStart = 0.0;
                double windowEnd = 0.0;
                double angaEnd = 0.0;
                double angaStart = 0.0;
                double moonDegree = 0.0;
                double moonDegreeEnd = 0.0;
                byte nakshatra = 0;
                byte nakshatraEnd = 0;
                string[] rule = null;
                string[] parts = null;
                string[] placeParts = null;
                string placeSeparator = q.ahw(340660479);
                int recordIndex = 0;
                int dayShift = 0;
                int overlapChoice = 0;
                int containedChoice = 0;
                int adjust = 0;
                int weekdayTarget = 0;
                int lastIndex = 0;
                int savedAyanamsa = 0;
                double dayNumber = 0.0;
                double moonSet = 0.0;
                char ayanamsaName = 'L';
                // BinaryFileRow and CurrentSunRise are members, not locals. CurrentSunRise is overwritten with a sunrise instant
                // on every pass below, so it does not keep a value between calls.
                BinaryFileRow = 0;
                dateText = string.Empty;
                double tithiValue = 0.0;
                int lunationCount = 0;
                int currentMonth = 0;
                int repeatFlag = 0;
                string query = string.Empty;
                DataTable eventTable = new DataTable();
                DataRow[] rows = null;
                DataRow[] nextRows = null;
                DataRow[] timeRows = null;
                int step = 0;
                DtType startDate = default(DtType);
                startDate.StrToDtType(pidayFrom.DateToStr());
                // month and day come from eventVal by division and remainder: 1225 gives month
                // floor(12.25) = 12 and day 25. Convert.ToInt32 rounds a fractional remainder to
                // the nearest integer, so eventVal is taken to be a whole number.
                month = Convert.ToInt32(Math.Floor(eventVal / 100.0));
                day = Convert.ToInt32(eventVal % 100.0);
                double transit = 0.0;
                date.Day = pidayFrom.Day;
                date.Month = pidayFrom.Month;
                date.Year = pidayFrom.Year;
                // rangeStart and rangeEnd are midnight DateTimes. Every later test compares them
                // with a DateTime built from year, month and day only, so both ends of the range
                // are inclusive. Invalid date fields in pidayFrom or pidayTo make the constructor
                // throw, and the call ends through the catch.
                DateTime current = new DateTime(date.Year, date.Month, date.Day);
                fromDate = current.AddDays(0.0);
                current = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);
                toDate = current.AddDays(0.0);
                rangeStart = new DateTime(date.Year, date.Month, date.Day);
                current = new DateTime(pidayTo.Year, pidayTo.Month, pidayTo.Day);
                rangeEnd = current;
                date.Day = fromDate.Day;
                date.Month = fromDate.Month;
                date.Year = fromDate.Year;
                DtType endDate = default(DtType);
                endDate.Day = toDate.Day;
                endDate.Month = toDate.Month;
                endDate.Year = toDate.Year;
                // When FillSubEventFlag is set the fill is skipped, and every DTBinaryFile.Select
                // below works on whatever that table already holds.
                if (!FillSubEventFlag)
                {
                    FillBinaryData(date, endDate);
                }
                // An eventCat outside 1 to 9 matches no case, so the method returns 0 with an
                // empty table, although Lmt, Lmt1 and any fill above have already happened.
                switch (eventCat)
                {
                    // Case 1 is a fixed Gregorian month and day. It tries pidayFrom's year first
                    // and, only when that day lies outside the range, the next year, so it adds at
                    // most one date. A month and day that do not exist in the chosen year, such as
                    // 229 in a non-leap year, make the DateTime constructor throw, and the call
                    // ends with the count it has.
                    case 1:
                        date.Month = Convert.ToInt32(Math.Floor(eventVal / 100.0));
                        date.Day = Convert.ToInt32(eventVal % 100.0);
                        date.Year = pidayFrom.Year;
                        current = new DateTime(date.Year, date.Month, date.Day);
                        if (rangeStart.CompareTo(current) <= 0 && rangeEnd.CompareTo(current) >= 0)
                        {
                            dateText = date.DateToStr();
                            strDate.Add(count, dateText);
                            count++;
                            break;
                        }
                        // The second try covers ranges that cross a year end. With a range from
                        // 2023-12-01 to 2024-01-31 and eventVal 105, 2023-01-05 lies before the
                        // start, and 2024-01-05 is found here.
                        date.Year = pidayFrom.Year + 1;
                        current = new DateTime(date.Year, date.Month, date.Day);
                        if (rangeStart.CompareTo(current) <= 0 && rangeEnd.CompareTo(current) >= 0)
                        {
                            dateText = date.DateToStr();
                            strDate.Add(count, dateText);
                            count++;
                        }
                        break;
                    // Case 2 selects the DTBinaryFile records that match the event's month and day
                    // and groups consecutive records into runs. Each run yields a start instant
                    // (angaStart) and an end instant (angaEnd). A daily window built from rule
                    // field 0 is compared with the run: if the run starts before the window and
                    // ends before it closes (the ends-before case), or covers the whole window
                    // (the covering case, settled by overlapChoice), a day is chosen at once; a
                    // run inside the window (the contained case) is settled by containedChoice.
                    // Many rule codes then apply their own day corrections.
                    case 2:
                        rule = new string[1]
                        {
                            string.Empty
                        };
                        placeParts = new string[1]
                        {
                            string.Empty
                        };
                        dayShift = 0;
                        overlapChoice = 0;
                        containedChoice = 0;
                        // The event row is fetched by splicing eventID between two fixed strings.
                        // Rows[0] is read with no row-count check, so an eventID with no row
                        // throws IndexOutOfRangeException and the catch returns the count so far.
                        query = q.ahw(340661181) + eventID + q.ahw(340661134);
                        eventTable.Rows.Clear();
                        eventTable = DBModule.GetDataTable(query, q.ahw(340677789), true);
                        // A non-empty place column must split into at least five parts. Parts 2–4
                        // go to ChanageTimeZone, and a shorter value throws into the catch.
                        if (eventTable.Rows[0][q.ahw(340660266)].ToString() != string.Empty)
                        {
                            placeParts = eventTable.Rows[0][q.ahw(340660266)].ToString().Split(new string[1]
                            {
                                placeSeparator
                            }, StringSplitOptions.None);
                            // The ChanageTimeZone call is paired with the RestoreTimeZone()
                            // after the loop. The second call runs only when this column was
                            // non-empty, so the two stay matched unless an exception skips the
                            // second.
                            ChanageTimeZone(placeParts[2], placeParts[3], placeParts[4]);
                        }
                        // The rule column is comma separated: field 0 is the window code, field 1
                        // overlapChoice, field 2 containedChoice and field 3 a day shift, for
                        // example "code,2,1,0". When the column is empty, rule stays a one-element
                        // array holding an empty string.
                        if (eventTable.Rows[0][q.ahw(340660262)].ToString() != string.Empty)
                        {
                            rule = eventTable.Rows[0][q.ahw(340660262)].ToString().Split(',');
                        }
                        // A value of 1 in this column selects a filter built from two month terms
                        // and the day; any other value uses the simpler filter with one month
                        // term. The second argument of each Select is a sort expression. The run
                        // scan below only joins rows whose index rises by one from row to row, so
                        // it depends on the order this sort produces.
                        if (Convert.ToInt32(eventTable.Rows[0][q.ahw(340660244)]) == 1)
                        {
                            // The second month term depends on the day. For month 8, days 1 to 15
                            // use 8 + 12 - 1 = 19, and days 16 and up use 8 + 12 = 20; the first
                            // term is 7 either way.
                            if (day < 16)
                            {
                                rows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12 - 1) + q.ahw(340660345) + day, q.ahw(340683121));
                            }
                            else
                            {
                                rows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12) + q.ahw(340660345) + day, q.ahw(340683121));
                            }
                        }
                        else
                        {
                            rows = DTBinaryFile.Select(q.ahw(340660334) + (month - 1) + q.ahw(340660315) + day, q.ahw(340683121));
                        }
                        // A value of 1 here makes the loop below handle every run. Otherwise it
                        // stops after the first run whose start record exists.
                        if (Convert.ToInt32(eventTable.Rows[0][q.ahw(340660766)]) == 1)
                        {
                            repeatFlag = 1;
                        }
                        if (rows.Length > 0)
                        {
                            for (int i = 0; i < rows.Length; i++)
                            {
                                // The three choices are reset for each run. The rule parse only
                                // overwrites them when a field is present, and several rule
                                // branches add to dayShift, so values from the previous run must
                                // not leak in.
                                overlapChoice = 0;
                                containedChoice = 0;
                                dayShift = 0;
                                // A run's start time is read from the record just before its first
                                // row, one index lower. If that record is missing, the whole body
                                // is skipped and the loop goes on to the next row alone, without
                                // first collapsing the run.
                                recordIndex = Convert.ToInt32(rows[i][q.ahw(340683185)]) - 1;
                                timeRows = DTBinaryFile.Select(q.ahw(340683085) + recordIndex);
                                if (timeRows.Length > 0)
                                {
                                    // angaStart is that earlier record's time column, and date
                                    // becomes its calendar day, which is where the day loop below
                                    // begins.
                                    angaStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
                                    date.NumToDateType(angaStart);
                                    lastIndex = 0;
                                    step = 0;
                                    // Scans forward for consecutive index values. Take rows whose
                                    // index values are 41, 42 and 45, with i = 0. recordIndex is
                                    // 40. Step 1 matches 41 and step 2 matches 42. Step 3 expects
                                    // 43, sees 45 and stops, so lastIndex is 1. The first step
                                    // always matches, because recordIndex was derived from rows[i]
                                    // itself.
                                    for (int j = i; j < rows.Length; j++)
                                    {
                                        step++;
                                        if (Convert.ToInt32(rows[j][q.ahw(340683185)]) != recordIndex + step)
                                        {
                                            break;
                                        }
                                        lastIndex = j;
                                    }
                                    // recordIndex now holds the run's last index and i jumps to
                                    // the run's last row, so the for loop's i++ carries on with
                                    // the row after the run (45 in the example).
                                    recordIndex = Convert.ToInt32(rows[lastIndex][q.ahw(340683185)]);
                                    i = lastIndex;
                                    timeRows = DTBinaryFile.Select(q.ahw(340683085) + recordIndex);
                                    if (timeRows.Length > 0)
                                    {
                                        // angaEnd is the time column of the run's last record. If
                                        // that record is missing, the whole run is dropped without
                                        // a date.
                                        angaEnd = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
                                        // handled records whether the ends-before or covering case
                                        // settled this run. If the loop stops without either, the
                                        // contained test after the loop gets its turn.
                                        bool handled = false;
                                        // Tries one calendar day per pass. The ends-before and
                                        // covering cases settle a date and leave. Otherwise the
                                        // loop moves to the next day only when the run both starts
                                        // and ends after the window; any other pattern leaves
                                        // without a date.
                                        while (true)
                                        {
                                            // Sun times for the current date. The following
                                            // sunrise is asked for 1.5 days after today's sunrise,
                                            // and the following sunset 1.0 day after today's
                                            // sunset; the code then treats the results as the next
                                            // day's events.
                                            CurrentSunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                                            sunRise = CurrentSunRise;
                                            nextSunRise = astronomy.SunRise(CurrentSunRise + 1.5);
                                            sunSet = astronomy.SunSet(astronomy.Days(date, timeZone));
                                            daySunSet = sunSet;
                                            nextSunSet = astronomy.SunSet(sunSet + 1.0);
                                            // A muhurta is one fifteenth of the daylight or of the
                                            // night, turned from hours into days. With sunrise at
                                            // 6.0 h and sunset at 18.5 h, the day muhurta is 12.5
                                            // / 15 = 0.833 h, or 0.0347 day, and the night muhurta
                                            // is (6.0 - 18.5 + 24) / 15 = 0.767 h, or 0.0319 day.
                                            // The +24 lets the night span midnight, so TimeNum
                                            // values are used as hours of the day.
                                            dayMuhurta = (astronomy.TimeNum(daySunSet) - astronomy.TimeNum(sunRise)) / 15.0 / 24.0;
                                            nightMuhurta = (astronomy.TimeNum(sunRise) - astronomy.TimeNum(daySunSet) + 24.0) / 15.0 / 24.0;
                                            nextDayMuhurta = (astronomy.TimeNum(nextSunSet) - astronomy.TimeNum(nextSunRise)) / 15.0 / 24.0;
                                            nextNightMuhurta = (astronomy.TimeNum(nextSunRise) - astronomy.TimeNum(nextSunSet) + 24.0) / 15.0 / 24.0;
                                            // Each window starts at sunrise unless one of the rule
                                            // branches below moves it.
                                            windowStart = CurrentSunRise;
                                            // The general table of window codes applies only to a
                                            // non-empty rule[0] that is none of the fifteen codes
                                            // listed here. Those fifteen go to the chain of
                                            // else-ifs after this block. Five have their own
                                            // window there, and the other ten fall through to the
                                            // final else, which gives the default
                                            // sunrise-to-sunrise window.
                                            if (rule.Length > 0 && rule[0] != string.Empty && !(rule[0] == q.ahw(340660297)) && !(rule[0] == q.ahw(340660295)) && !(rule[0] == q.ahw(340660669)) && !(rule[0] == q.ahw(340660650)) && !(rule[0] == q.ahw(340660645)) && !(rule[0] == q.ahw(340660627)) && !(rule[0] == q.ahw(340660616)) && !(rule[0] == q.ahw(340660612)) && !(rule[0] == q.ahw(340660716)) && !(rule[0] == q.ahw(340660720)) && !(rule[0] == q.ahw(340660697)) && !(rule[0] == q.ahw(340660692)) && !(rule[0] == q.ahw(340660672)) && !(rule[0] == q.ahw(340660541)) && !(rule[0] == q.ahw(340660521)))
                                            {
                                                if (rule[0] == q.ahw(340681697))
                                                {
                                                    // Sunrise to the following sunrise, the same span
                                                    // that the default window uses.
                                                    windowEnd = astronomy.SunRise(windowStart + 1.5);
                                                }
                                                else if (rule[0] == q.ahw(340681242))
                                                {
                                                    // Sunset to the following sunset: windowStart moves
                                                    // to sunset, and the end is looked up from one day
                                                    // later.
                                                    windowStart = daySunSet;
                                                    windowEnd = astronomy.SunSet(windowStart + 1.0);
                                                }
                                                else if (rule[0] == q.ahw(340682113))
                                                {
                                                    // windowStart is moved back from sunrise by the zone
                                                    // hour offset. NumToHours(CurrentSunRise)/24 turns that hour
                                                    // value into days, and the window then lasts exactly
                                                    // one day.
                                                    windowStart = CurrentSunRise + 0.5 - timeZone.NumToHours(CurrentSunRise) / 24.0;
                                                    windowEnd = windowStart + 1.0;
                                                }
                                                else if (rule[0] == q.ahw(340660516))
                                                {
                                                    // Same construction as the previous code, but a
                                                    // whole day after sunrise instead of half a day. If
                                                    // NumToHours(CurrentSunRise) returned 6, windowStart
                                                    // would be sunrise + 1 - 0.25 = sunrise + 0.75 day,
                                                    // and the window would end one day later.
                                                    windowStart = CurrentSunRise + 1.0 - timeZone.NumToHours(CurrentSunRise) / 24.0;
                                                    windowEnd = windowStart + 1.0;
                                                }
                                                else if (rule[0] == q.ahw(340660498))
                                                {
                                                    // Moonrise to moonrise. endDate is reused to hold
                                                    // the day after the moonrise instant, and the window
                                                    // ends at that day's moonrise. From here on endDate
                                                    // no longer holds the range end, but the range tests
                                                    // use rangeEnd, which is untouched.
                                                    moonTime = astronomy.MoonRise(date);
                                                    windowStart = astronomy.Days(date, moonTime);
                                                    endDate.NumToDateType(windowStart + 1.0);
                                                    moonTime = astronomy.MoonRise(endDate);
                                                    windowEnd = astronomy.Days(endDate, moonTime);
                                                }
                                                else if (rule[0] == q.ahw(340660489))
                                                {
                                                    // Same as the moonrise window, built from this day's
                                                    // moonset to the next day's moonset.
                                                    moonTime = astronomy.MoonSet(date);
                                                    windowStart = astronomy.Days(date, moonTime);
                                                    endDate.NumToDateType(windowStart + 1.0);
                                                    moonTime = astronomy.MoonSet(endDate);
                                                    windowEnd = astronomy.Days(endDate, moonTime);
                                                }
                                                else if (rule[0] == q.ahw(340660480))
                                                {
                                                    // The day-muhurta group starts k day muhurtas after
                                                    // sunrise and ends k - 3 next-day muhurtas after the
                                                    // next sunrise, for k = 3, 6, 9, 12 and 15 in turn,
                                                    // so each window lasts about a day and slides later.
                                                    // With sunrise at 6:00 and a 50-minute muhurta, k =
                                                    // 3 runs from 8:30 to the next sunrise.
                                                    windowStart = sunRise + 3.0 * dayMuhurta;
                                                    windowEnd = nextSunRise;
                                                }
                                                else if (rule[0] == q.ahw(340660607))
                                                {
                                                    windowStart = sunRise + 6.0 * dayMuhurta;
                                                    // Example for k = 6: with sunrise at 6:00 and
                                                    // 50-minute muhurtas, the window opens at 11:00 and
                                                    // closes 150 minutes after the next sunrise.
                                                    windowEnd = nextSunRise + 3.0 * nextDayMuhurta;
                                                }
                                                else if (rule[0] == q.ahw(340660598))
                                                {
                                                    windowStart = sunRise + 9.0 * dayMuhurta;
                                                    windowEnd = nextSunRise + 6.0 * nextDayMuhurta;
                                                }
                                                else if (rule[0] == q.ahw(340660589))
                                                {
                                                    windowStart = sunRise + 12.0 * dayMuhurta;
                                                    windowEnd = nextSunRise + 9.0 * nextDayMuhurta;
                                                }
                                                else if (rule[0] == q.ahw(340660580))
                                                {
                                                    windowStart = sunRise + 15.0 * dayMuhurta;
                                                    windowEnd = nextSunRise + 12.0 * nextDayMuhurta;
                                                }
                                                else if (rule[0] == q.ahw(340660563))
                                                {
                                                    // The night group mirrors the day group from sunset,
                                                    // using night muhurtas: it starts k night muhurtas
                                                    // after sunset and ends k - 3 after the next sunset,
                                                    // for k = 3 to 15. With sunset at 18:30 and a
                                                    // 46-minute night muhurta, k = 3 starts at 20:48.
                                                    windowStart = daySunSet + 3.0 * nightMuhurta;
                                                    windowEnd = nextSunSet;
                                                }
                                                else if (rule[0] == q.ahw(340660554))
                                                {
                                                    windowStart = daySunSet + 6.0 * nightMuhurta;
                                                    windowEnd = nextSunSet + 3.0 * nextNightMuhurta;
                                                }
                                                else if (rule[0] == q.ahw(340660545))
                                                {
                                                    windowStart = daySunSet + 9.0 * nightMuhurta;
                                                    windowEnd = nextSunSet + 6.0 * nextNightMuhurta;
                                                }
                                                else if (rule[0] == q.ahw(340660920))
                                                {
                                                    windowStart = daySunSet + 12.0 * nightMuhurta;
                                                    windowEnd = nextSunSet + 9.0 * nextNightMuhurta;
                                                }
                                                else if (rule[0] == q.ahw(340660919))
                                                {
                                                    windowStart = daySunSet + 15.0 * nightMuhurta;
                                                    windowEnd = nextSunSet + 12.0 * nextNightMuhurta;
                                                }
                                                else if (rule[0] == q.ahw(340660910))
                                                {
                                                    // Starts eight day muhurtas after sunrise and ends
                                                    // seven next-day muhurtas after the next sunrise, so
                                                    // this window is about one muhurta shorter than a
                                                    // full day.
                                                    windowStart = sunRise + 8.0 * dayMuhurta;
                                                    windowEnd = nextSunRise + 7.0 * nextDayMuhurta;
                                                }
                                                else if (rule[0] == q.ahw(340660891))
                                                {
                                                    // Night counterpart: eight night muhurtas after
                                                    // sunset to seven after the next sunset.
                                                    windowStart = daySunSet + 8.0 * nightMuhurta;
                                                    windowEnd = nextSunSet + 7.0 * nextNightMuhurta;
                                                }
                                                else if (rule[0].Contains('+'))
                                                {
                                                    // A code containing '+' carries its own number after
                                                    // the '+'. Without the q.ahw(340660886) ending, that
                                                    // number counts units of 0.4 hour (24 minutes) after
                                                    // sunrise: 15 gives 15 × 0.4 = 6 hours, so the
                                                    // window starts 0.25 day after sunrise and lasts one
                                                    // day. A part that is not a number throws
                                                    // FormatException and ends the call.
                                                    if (!rule[0].EndsWith(q.ahw(340660886)))
                                                    {
                                                        parts = rule[0].Split('+');
                                                        windowStart = CurrentSunRise + Convert.ToDouble(Convert.ToDouble(parts[1]) * 0.4) / 24.0;
                                                        windowEnd = windowStart + 1.0;
                                                    }
                                                    else if (rule[0].StartsWith(q.ahw(340660877)))
                                                    {
                                                        // With that ending and the q.ahw(340660877) prefix,
                                                        // the text between '+' and the first space counts
                                                        // day muhurtas. A count of 5 starts the window five
                                                        // day muhurtas after sunrise and ends it five
                                                        // next-day muhurtas after the next sunrise.
                                                        parts = rule[0].Split('+');
                                                        parts = parts[1].Split(' ');
                                                        windowStart = sunRise + Convert.ToDouble(parts[0]) * dayMuhurta;
                                                        windowEnd = nextSunRise + Convert.ToDouble(parts[0]) * nextDayMuhurta;
                                                    }
                                                    else if (rule[0].StartsWith(q.ahw(340660987)))
                                                    {
                                                        // Same with the q.ahw(340660987) prefix, counted in
                                                        // night muhurtas from sunset and from the next
                                                        // sunset.
                                                        parts = rule[0].Split('+');
                                                        parts = parts[1].Split(' ');
                                                        windowStart = daySunSet + Convert.ToDouble(parts[0]) * nightMuhurta;
                                                        windowEnd = nextSunSet + Convert.ToDouble(parts[0]) * nextNightMuhurta;
                                                    }
                                                }
                                            }
                                            else if (rule[0] == q.ahw(340660616))
                                            {
                                                // Of the fifteen codes excluded from the general
                                                // table, this one and the next get the same window
                                                // as the q.ahw(340660516) code there: one day long,
                                                // starting a day after sunrise less
                                                // NumToHours(CurrentSunRise) / 24.
                                                windowStart = CurrentSunRise + 1.0 - timeZone.NumToHours(CurrentSunRise) / 24.0;
                                                windowEnd = windowStart + 1.0;
                                            }
                                            else if (rule[0] == q.ahw(340660612))
                                            {
                                                windowStart = CurrentSunRise + 1.0 - timeZone.NumToHours(CurrentSunRise) / 24.0;
                                                windowEnd = windowStart + 1.0;
                                            }
                                            else if (rule[0] == q.ahw(340660650))
                                            {
                                                // Same window as the q.ahw(340660563) code: three
                                                // night muhurtas after sunset to the next sunset.
                                                windowStart = daySunSet + 3.0 * nightMuhurta;
                                                windowEnd = nextSunSet;
                                            }
                                            else if (rule[0] == q.ahw(340660627))
                                            {
                                                // Same window as the q.ahw(340660589) code: twelve
                                                // day muhurtas after sunrise to nine after the next
                                                // sunrise.
                                                windowStart = sunRise + 12.0 * dayMuhurta;
                                                windowEnd = nextSunRise + 9.0 * nextDayMuhurta;
                                            }
                                            else if (rule[0] == q.ahw(340660720))
                                            {
                                                // Same window as the q.ahw(340660598) code: nine day
                                                // muhurtas after sunrise to six after the next
                                                // sunrise.
                                                windowStart = sunRise + 9.0 * dayMuhurta;
                                                windowEnd = nextSunRise + 6.0 * nextDayMuhurta;
                                            }
                                            else
                                            {
                                                // All remaining paths land here, including the ten
                                                // excluded codes that have no window of their own:
                                                // sunrise to the following sunrise.
                                                windowStart = CurrentSunRise;
                                                windowEnd = astronomy.SunRise(windowStart + 1.5);
                                            }
                                            // The optional fields are read on every pass of the
                                            // day loop, so dayShift is reset to the rule's value
                                            // before any rule branch below adjusts it. A non-empty
                                            // field that is not an integer throws FormatException,
                                            // which ends the whole call through the catch.
                                            if (rule.Length >= 2 && rule[1] != string.Empty)
                                            {
                                                overlapChoice = Convert.ToInt32(rule[1]);
                                            }
                                            if (rule.Length >= 3 && rule[2] != string.Empty)
                                            {
                                                containedChoice = Convert.ToInt32(rule[2]);
                                            }
                                            if (rule.Length >= 4 && rule[3] != string.Empty)
                                            {
                                                dayShift = Convert.ToInt32(rule[3]);
                                            }
                                            // The ends-before case: the run started before the
                                            // window opened and ends before it closes. Example: a
                                            // run from Monday 10:00 to Tuesday 12:00 with a
                                            // sunrise window. On Monday (window 6:00 to 6:00) the
                                            // run starts and ends after the window, so the loop
                                            // moved on to Tuesday. There this test holds, and
                                            // Tuesday plus dayShift is chosen.
                                            if (angaStart < windowStart && angaEnd < windowEnd)
                                            {
                                                // For this rule the next day's run is looked up. If
                                                // that run lasts longer than the current one and the
                                                // current run ends more than 10.5 hours (0.4375 day)
                                                // after the next sunrise, the festival moves one day
                                                // later.
                                                if (rule[0] == q.ahw(340660650))
                                                {
                                                    if (Convert.ToInt32(eventTable.Rows[0][q.ahw(340660244)]) == 1)
                                                    {
                                                        // day + 1 picks the month term the same way as the
                                                        // main lookup, so day 15 crosses into the 16-and-up
                                                        // term: for month 8 the filter switches from 19 to
                                                        // 20.
                                                        if (day + 1 < 16)
                                                        {
                                                            nextRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12 - 1) + q.ahw(340660345) + (day + 1), q.ahw(340683121));
                                                        }
                                                        else
                                                        {
                                                            nextRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12) + q.ahw(340660345) + (day + 1), q.ahw(340683121));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        nextRows = DTBinaryFile.Select(q.ahw(340660334) + (month - 1) + q.ahw(340660315) + (day + 1), q.ahw(340683121));
                                                    }
                                                    if (nextRows.Length > 0)
                                                    {
                                                        // nextStart comes from the record just before the
                                                        // next day's first row, the same way angaStart was
                                                        // read.
                                                        recordIndex = Convert.ToInt32(nextRows[0][q.ahw(340683185)]) - 1;
                                                        timeRows = DTBinaryFile.Select(q.ahw(340683085) + recordIndex);
                                                        if (timeRows.Length > 0)
                                                        {
                                                            nextStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
                                                        }
                                                        // Same run scan as above, indexed from 0 within
                                                        // nextRows: it stops at the first row whose index is
                                                        // not recordIndex + 1 + k, and lastIndex marks the
                                                        // last row of the first run. nextRows[0] always
                                                        // matches, so lastIndex is at least 0.
                                                        lastIndex = 0;
                                                        for (int k = 0; k < nextRows.Length && Convert.ToInt32(nextRows[k][q.ahw(340683185)]) == recordIndex + 1 + k; k++)
                                                        {
                                                            lastIndex = k;
                                                        }
                                                        recordIndex = Convert.ToInt32(nextRows[lastIndex][q.ahw(340683185)]);
                                                        timeRows = DTBinaryFile.Select(q.ahw(340683085) + recordIndex);
                                                        if (timeRows.Length > 0)
                                                        {
                                                            nextEnd = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
                                                        }
                                                        // SunRise(SunRise(Days(date)) + 1.5) is the sunrise
                                                        // after today's. Example: with the next sunrise at
                                                        // day 100.25, an angaEnd of 100.70 is past 100.25 +
                                                        // 0.4375 = 100.6875. If the next run lasts 1.02 days
                                                        // against this run's 0.95, dayShift rises by one.
                                                        if (angaEnd > astronomy.SunRise(astronomy.SunRise(astronomy.Days(date, timeZone)) + 1.5) + 0.4375 && nextEnd - nextStart > angaEnd - angaStart)
                                                        {
                                                            dayShift++;
                                                        }
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660720))
                                                {
                                                    if (Convert.ToInt32(eventTable.Rows[0][q.ahw(340660244)]) == 1)
                                                    {
                                                        // With day 16, day - 1 is 15, so this lookup drops
                                                        // back to the lower month term: 19 instead of 20 for
                                                        // month 8.
                                                        if (day - 1 < 16)
                                                        {
                                                            nextRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12 - 1) + q.ahw(340660345) + (day - 1), q.ahw(340683121));
                                                        }
                                                        else
                                                        {
                                                            nextRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12) + q.ahw(340660345) + (day - 1), q.ahw(340683121));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        nextRows = DTBinaryFile.Select(q.ahw(340660334) + (month - 1) + q.ahw(340660315) + (day - 1), q.ahw(340683121));
                                                    }
                                                    if (nextRows.Length > 0)
                                                    {
                                                        recordIndex = Convert.ToInt32(nextRows[0][q.ahw(340683185)]) - 1;
                                                        timeRows = DTBinaryFile.Select(q.ahw(340683085) + recordIndex);
                                                        if (timeRows.Length > 0)
                                                        {
                                                            nextStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
                                                        }
                                                        // The transit search starts from sunrise three days
                                                        // before date, using a copy so that date itself is
                                                        // untouched. The target is 22 × 40 / 3 = 293.33
                                                        // degrees, in the same 40/3-degree steps that the
                                                        // nakshatra formula in this method divides by. The
                                                        // result is compared with instants, so it is used as
                                                        // one.
                                                        current = new DateTime(date.Year, date.Month, date.Day);
                                                        current = current.AddDays(-3.0);
                                                        DtType shiftedDate = default(DtType);
                                                        shiftedDate.Day = current.Day;
                                                        shiftedDate.Month = current.Month;
                                                        shiftedDate.Year = current.Year;
                                                        sunRise = astronomy.SunRise(astronomy.Days(shiftedDate, timeZone));
                                                        nakshatra = 22;
                                                        transit = Astronomy.Modulo(nakshatra, 27.0);
                                                        transit = CalculateTransit(sunRise, transit * 40.0 / 3.0, 2, 1);
                                                        adjust = 0;
                                                        // When the transit comes after the previous day's
                                                        // run started but before this run started, the date
                                                        // moves one day earlier. If the transit is also
                                                        // before the sunrise that SunRise gives for
                                                        // angaStart, and angaStart is after that sunrise,
                                                        // date is first reset to that sunrise's day, and the
                                                        // -1 applies from there.
                                                        if (transit < angaStart && transit > nextStart)
                                                        {
                                                            adjust = -1;
                                                            if (transit < astronomy.SunRise(angaStart) && angaStart > astronomy.SunRise(angaStart))
                                                            {
                                                                sunRise = astronomy.SunRise(angaStart);
                                                                date.NumToDateType(sunRise);
                                                                adjust = -1;
                                                            }
                                                            dayShift += adjust;
                                                        }
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660645))
                                                {
                                                    // If the run ends within the first day muhurta after
                                                    // sunrise, the festival moves one day earlier. With
                                                    // sunrise at 6:00 and a 50-minute muhurta, a run
                                                    // ending at 6:40 triggers it.
                                                    if (angaEnd < astronomy.SunRise(astronomy.Days(date, timeZone)) + dayMuhurta)
                                                    {
                                                        dayShift += -1;
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660297))
                                                {
                                                    // This rule moves one day earlier when the next
                                                    // day's run lies wholly inside today's
                                                    // sunrise-to-sunrise span.
                                                    if (Convert.ToInt32(eventTable.Rows[0][q.ahw(340660244)]) == 1)
                                                    {
                                                        if (day + 1 < 16)
                                                        {
                                                            nextRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12 - 1) + q.ahw(340660345) + (day + 1), q.ahw(340683121));
                                                        }
                                                        else
                                                        {
                                                            nextRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12) + q.ahw(340660345) + (day + 1), q.ahw(340683121));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        nextRows = DTBinaryFile.Select(q.ahw(340660334) + (month - 1) + q.ahw(340660315) + (day + 1), q.ahw(340683121));
                                                    }
                                                    if (nextRows.Length > 0)
                                                    {
                                                        recordIndex = Convert.ToInt32(nextRows[0][q.ahw(340683185)]) - 1;
                                                        timeRows = DTBinaryFile.Select(q.ahw(340683085) + recordIndex);
                                                        if (timeRows.Length > 0)
                                                        {
                                                            nextStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
                                                        }
                                                        lastIndex = 0;
                                                        for (int k = 0; k < nextRows.Length && Convert.ToInt32(nextRows[k][q.ahw(340683185)]) == recordIndex + 1 + k; k++)
                                                        {
                                                            lastIndex = k;
                                                        }
                                                        recordIndex = Convert.ToInt32(nextRows[lastIndex][q.ahw(340683185)]);
                                                        timeRows = DTBinaryFile.Select(q.ahw(340683085) + recordIndex);
                                                        if (timeRows.Length > 0)
                                                        {
                                                            nextEnd = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
                                                        }
                                                        // Example: today's sunrise at 100.25 and the next at
                                                        // 101.25. A next run from 100.40 to 101.10 lies
                                                        // inside, so dayShift falls by one; a next run
                                                        // ending at 101.30 does not.
                                                        if (nextStart > astronomy.SunRise(astronomy.Days(date, timeZone)) && nextEnd < astronomy.SunRise(astronomy.SunRise(astronomy.Days(date, timeZone)) + 1.5))
                                                        {
                                                            dayShift += -1;
                                                        }
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660627))
                                                {
                                                    // nakshatra numbers come from floor((degree mod 360)
                                                    // × 3 / 40) + 1, which gives 1 to 27 in steps of
                                                    // 13.33 degrees: 100 degrees gives floor(7.5) + 1 =
                                                    // 8. Here they are taken at the window's start and
                                                    // at its end.
                                                    moonDegree = astronomy.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                    moonDegreeEnd = astronomy.CalcDegreePanchang(2, windowEnd);
                                                    nakshatraEnd = (byte)(Math.Floor(Astronomy.Modulo(moonDegreeEnd, 360.0) * 3.0 / 40.0) + 1.0);
                                                    // The day moves one later when the run lasts past
                                                    // three muhurtas after the next sunrise, and the
                                                    // number at the window's end is 22 and differs from
                                                    // the one at its start. This case already has
                                                    // angaEnd < windowEnd, so the run must end between
                                                    // next sunrise + 3 next-day muhurtas and the
                                                    // window's end.
                                                    if (angaStart < windowStart && angaEnd > astronomy.SunRise(astronomy.SunRise(astronomy.Days(date, timeZone)) + 1.5) + 3.0 * nextDayMuhurta && nakshatraEnd == 22 && nakshatra != nakshatraEnd)
                                                    {
                                                        dayShift++;
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660295))
                                                {
                                                    // One day earlier when the run ends within three day
                                                    // muhurtas of windowStart, which for this rule is
                                                    // sunrise, since it takes the default window.
                                                    if (angaEnd < windowStart + 3.0 * dayMuhurta)
                                                    {
                                                        dayShift += -1;
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660669))
                                                {
                                                    // Same test with twelve day muhurtas: with a 6:00
                                                    // sunrise and 50-minute muhurtas, a run ending
                                                    // before 16:00 moves the date one day earlier.
                                                    if (angaEnd < windowStart + 12.0 * dayMuhurta)
                                                    {
                                                        dayShift += -1;
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660716))
                                                {
                                                    moonDegree = astronomy.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                    moonDegreeEnd = astronomy.CalcDegreePanchang(2, windowEnd);
                                                    nakshatraEnd = (byte)(Math.Floor(Astronomy.Modulo(moonDegreeEnd, 360.0) * 3.0 / 40.0) + 1.0);
                                                    // The two tests together amount to nakshatraEnd ==
                                                    // 8: the number either changes to 8 by the window's
                                                    // end or is 8 at both ends. In either case the date
                                                    // moves one day later.
                                                    if (nakshatraEnd == 8 && nakshatra != nakshatraEnd || (nakshatra == 8 && nakshatraEnd == 8))
                                                    {
                                                        dayShift++;
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660612))
                                                {
                                                    // Here the numbers are taken at the run's own start
                                                    // and end. If either is 4, the date is recomputed
                                                    // from a transit search begun three days earlier,
                                                    // with target 3 × 40 / 3 = 40 degrees, the lower
                                                    // edge of number 4 in the formula above.
                                                    moonDegree = astronomy.CalcDegreePanchang(2, angaStart);
                                                    nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                    moonDegreeEnd = astronomy.CalcDegreePanchang(2, angaEnd);
                                                    nakshatraEnd = (byte)(Math.Floor(Astronomy.Modulo(moonDegreeEnd, 360.0) * 3.0 / 40.0) + 1.0);
                                                    if (nakshatra == 4 || nakshatraEnd == 4)
                                                    {
                                                        // Unlike the previous-day rule, date itself is moved
                                                        // back three days here, not a copy, so it stays
                                                        // three days back unless one of the two branches
                                                        // below resets it.
                                                        current = new DateTime(date.Year, date.Month, date.Day);
                                                        current = current.AddDays(-3.0);
                                                        date.Day = current.Day;
                                                        date.Month = current.Month;
                                                        date.Year = current.Year;
                                                        sunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                                                        nakshatra = 3;
                                                        transit = Astronomy.Modulo(nakshatra, 27.0);
                                                        transit = CalculateTransit(sunRise, transit * 40.0 / 3.0, 2, 1);
                                                        // The new date is the sunrise day of the transit
                                                        // when the transit falls inside the run, or else the
                                                        // sunrise day of angaStart when the run began after
                                                        // the transit. Otherwise sunRise keeps the sunrise
                                                        // of the day three days back, and date stays there.
                                                        if (transit > angaStart && transit < angaEnd)
                                                        {
                                                            sunRise = astronomy.SunRise(transit);
                                                        }
                                                        else if (angaStart > transit)
                                                        {
                                                            sunRise = astronomy.SunRise(angaStart);
                                                        }
                                                        date.NumToDateType(sunRise);
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660697))
                                                {
                                                    if (Convert.ToInt32(eventTable.Rows[0][q.ahw(340660244)]) == 1)
                                                    {
                                                        if (day + 1 < 16)
                                                        {
                                                            // This lookup adds one more clause, built from
                                                            // recordIndex - 1, where recordIndex still holds the
                                                            // current run's last index, so the next day's rows
                                                            // are tied to this run.
                                                            nextRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12 - 1) + q.ahw(340660345) + (day + 1) + q.ahw(340660977) + (recordIndex - 1), q.ahw(340683121));
                                                        }
                                                        else
                                                        {
                                                            nextRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12) + q.ahw(340660345) + (day + 1) + q.ahw(340660977) + (recordIndex - 1), q.ahw(340683121));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        nextRows = DTBinaryFile.Select(q.ahw(340660334) + (month - 1) + q.ahw(340660315) + (day + 1) + q.ahw(340660977) + (recordIndex - 1), q.ahw(340683121));
                                                    }
                                                    if (nextRows.Length > 0)
                                                    {
                                                        recordIndex = Convert.ToInt32(nextRows[0][q.ahw(340683185)]) - 1;
                                                        timeRows = DTBinaryFile.Select(q.ahw(340683085) + recordIndex);
                                                        if (timeRows.Length > 0)
                                                        {
                                                            nextStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
                                                        }
                                                        lastIndex = 0;
                                                        for (int k = 0; k < nextRows.Length && Convert.ToInt32(nextRows[k][q.ahw(340683185)]) == recordIndex + 1 + k; k++)
                                                        {
                                                            lastIndex = k;
                                                        }
                                                        recordIndex = Convert.ToInt32(nextRows[lastIndex][q.ahw(340683185)]);
                                                        timeRows = DTBinaryFile.Select(q.ahw(340683085) + recordIndex);
                                                        if (timeRows.Length > 0)
                                                        {
                                                            nextEnd = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
                                                        }
                                                        // nextStartNextSunRise is the sunrise that follows
                                                        // the sunrise SunRise returns for nextStart.
                                                        double nextStartSunRise = astronomy.SunRise(nextStart);
                                                        double nextStartNextSunRise = astronomy.SunRise(nextStartSunRise + 1.5);
                                                        // 0.016666 day is one sixtieth of a day, 24 minutes.
                                                        // The date moves one day earlier when the run ends
                                                        // within 24 minutes after the window start, or when
                                                        // the next day's run ends before the sunrise after
                                                        // its own start.
                                                        if (angaEnd < windowStart + 0.016666666666666666 || nextEnd < nextStartNextSunRise)
                                                        {
                                                            dayShift += -1;
                                                        }
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660672))
                                                {
                                                    moonDegree = astronomy.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                    // date is moved back three days and that day's sun
                                                    // times and day muhurta are recomputed, because the
                                                    // cut-off test below reads dayMuhurta. The transit
                                                    // to 18 × 40 / 3 = 240 degrees is searched from that
                                                    // sunrise, and date becomes the sunrise day of the
                                                    // transit.
                                                    current = new DateTime(date.Year, date.Month, date.Day);
                                                    current = current.AddDays(-3.0);
                                                    date.Day = current.Day;
                                                    date.Month = current.Month;
                                                    date.Year = current.Year;
                                                    sunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                                                    daySunSet = astronomy.SunSet(astronomy.Days(date, timeZone));
                                                    dayMuhurta = (astronomy.TimeNum(daySunSet) - astronomy.TimeNum(sunRise)) / 15.0 / 24.0;
                                                    nakshatra = 18;
                                                    transit = Astronomy.Modulo(nakshatra, 27.0);
                                                    transit = CalculateTransit(sunRise, transit * 40.0 / 3.0, 2, 1);
                                                    sunRise = astronomy.SunRise(transit);
                                                    daySunSet = astronomy.SunSet(sunRise);
                                                    date.NumToDateType(sunRise);
                                                    // If the transit comes at or after the point three
                                                    // day muhurtas before sunset, the festival moves one
                                                    // day later. dayMuhurta here belongs to the day
                                                    // three days back, while daySunSet belongs to the
                                                    // transit's own day.
                                                    if (!(transit < daySunSet - 3.0 * dayMuhurta))
                                                    {
                                                        dayShift++;
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660692))
                                                {
                                                    moonDegree = astronomy.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                    current = new DateTime(date.Year, date.Month, date.Day);
                                                    current = current.AddDays(-3.0);
                                                    date.Day = current.Day;
                                                    date.Month = current.Month;
                                                    date.Year = current.Year;
                                                    sunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                                                    daySunSet = astronomy.SunSet(astronomy.Days(date, timeZone));
                                                    dayMuhurta = (astronomy.TimeNum(daySunSet) - astronomy.TimeNum(sunRise)) / 15.0 / 24.0;
                                                    // Same procedure as the previous rule, with target
                                                    // 19 × 40 / 3 = 253.33 degrees.
                                                    nakshatra = 19;
                                                    transit = Astronomy.Modulo(nakshatra, 27.0);
                                                    transit = CalculateTransit(sunRise, transit * 40.0 / 3.0, 2, 1);
                                                    sunRise = astronomy.SunRise(transit);
                                                    daySunSet = astronomy.SunSet(sunRise);
                                                    date.NumToDateType(sunRise);
                                                    if (!(transit < daySunSet - 3.0 * dayMuhurta))
                                                    {
                                                        dayShift++;
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660541))
                                                {
                                                    moonDegree = astronomy.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                    current = new DateTime(date.Year, date.Month, date.Day);
                                                    current = current.AddDays(-3.0);
                                                    date.Day = current.Day;
                                                    date.Month = current.Month;
                                                    date.Year = current.Year;
                                                    sunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                                                    daySunSet = astronomy.SunSet(astronomy.Days(date, timeZone));
                                                    dayMuhurta = (astronomy.TimeNum(daySunSet) - astronomy.TimeNum(sunRise)) / 15.0 / 24.0;
                                                    // Target 20 × 40 / 3 = 266.67 degrees; the rest
                                                    // matches the previous two rules.
                                                    nakshatra = 20;
                                                    transit = Astronomy.Modulo(nakshatra, 27.0);
                                                    transit = CalculateTransit(sunRise, transit * 40.0 / 3.0, 2, 1);
                                                    sunRise = astronomy.SunRise(transit);
                                                    daySunSet = astronomy.SunSet(sunRise);
                                                    date.NumToDateType(sunRise);
                                                    if (!(transit < daySunSet - 3.0 * dayMuhurta))
                                                    {
                                                        dayShift++;
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660521))
                                                {
                                                    moonDegree = astronomy.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                    current = new DateTime(date.Year, date.Month, date.Day);
                                                    current = current.AddDays(-3.0);
                                                    date.Day = current.Day;
                                                    date.Month = current.Month;
                                                    date.Year = current.Year;
                                                    sunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                                                    daySunSet = astronomy.SunSet(astronomy.Days(date, timeZone));
                                                    dayMuhurta = (astronomy.TimeNum(daySunSet) - astronomy.TimeNum(sunRise)) / 15.0 / 24.0;
                                                    // Target 21 × 40 / 3 = 280 degrees.
                                                    nakshatra = 21;
                                                    transit = Astronomy.Modulo(nakshatra, 27.0);
                                                    transit = CalculateTransit(sunRise, transit * 40.0 / 3.0, 2, 1);
                                                    sunRise = astronomy.SunRise(transit);
                                                    daySunSet = astronomy.SunSet(sunRise);
                                                    date.NumToDateType(sunRise);
                                                    // Unlike the previous three, the cut-off lies 0.375
                                                    // day (9 hours) after sunset rather than three
                                                    // muhurtas before it: a transit at or past sunset +
                                                    // 9 hours moves the date one day later.
                                                    if (!(transit < daySunSet + 0.375))
                                                    {
                                                        dayShift++;
                                                    }
                                                }
                                                // dayShift, which is rule field 3 plus any
                                                // correction above, is applied to date; a negative
                                                // value moves it earlier. Example: date Tuesday,
                                                // field 3 = 0, correction -1, giving Monday. The
                                                // result is stored only when inside the range, but
                                                // the run counts as handled either way.
                                                current = new DateTime(date.Year, date.Month, date.Day);
                                                current = current.AddDays(dayShift);
                                                date.Day = current.Day;
                                                date.Month = current.Month;
                                                date.Year = current.Year;
                                                if (rangeStart.CompareTo(current) <= 0 && rangeEnd.CompareTo(current) >= 0)
                                                {
                                                    dateText = date.DateToStr();
                                                    strDate.Add(count, dateText);
                                                    count++;
                                                }
                                                handled = true;
                                                break;
                                            }
                                            // The covering case: the run began before the window
                                            // and lasts past its end. overlapChoice 1 keeps this
                                            // day, 2 takes the next, and 0 becomes 1. Example: a
                                            // run from Monday 5:00 to Tuesday 7:00 against a
                                            // window from Monday 6:00 to Tuesday 6:00.
                                            if (angaStart < windowStart && angaEnd > windowEnd)
                                            {
                                                // startGap is how long the run was in force before
                                                // the window opened, and endGap how long it lasts
                                                // after the window closes; choices 3 and 4 compare
                                                // them.
                                                startGap = windowStart - angaStart;
                                                endGap = angaEnd - windowEnd;
                                                if (overlapChoice == 0)
                                                {
                                                    overlapChoice = 1;
                                                }
                                                if (overlapChoice > 2)
                                                {
                                                    // Choice 3: when the run reaches more than three
                                                    // muhurtas beyond both ends of the window, day 2 is
                                                    // taken. Otherwise a larger startGap gives day 1,
                                                    // and a larger or equal endGap gives day 2. Example:
                                                    // startGap 0.20 day and endGap 0.05 day, without the
                                                    // wide margin, gives day 1.
                                                    if (overlapChoice == 3)
                                                    {
                                                        if (windowStart - 3.0 * dayMuhurta > angaStart && windowEnd + 3.0 * nextDayMuhurta < angaEnd)
                                                        {
                                                            overlapChoice = 2;
                                                        }
                                                        else if (startGap > endGap)
                                                        {
                                                            overlapChoice = 1;
                                                        }
                                                        else
                                                        {
                                                            overlapChoice = 2;
                                                        }
                                                    }
                                                    else if (overlapChoice == 4)
                                                    {
                                                        // Choice 4 mirrors choice 3: the wide-margin case
                                                        // gives day 1, then a larger endGap gives day 2, and
                                                        // a larger or equal startGap gives day 1.
                                                        if (windowStart - 3.0 * dayMuhurta > angaStart && windowEnd + 3.0 * nextDayMuhurta < angaEnd)
                                                        {
                                                            overlapChoice = 1;
                                                        }
                                                        else if (startGap < endGap)
                                                        {
                                                            overlapChoice = 2;
                                                        }
                                                        else
                                                        {
                                                            overlapChoice = 1;
                                                        }
                                                    }
                                                    else if (overlapChoice == 5)
                                                    {
                                                        // Choice 5 depends on the window family: day-muhurta
                                                        // codes allow a margin of three day muhurtas, night
                                                        // codes three night muhurtas, and the eight-muhurta
                                                        // and counted codes one muhurta. A margin on both
                                                        // sides gives day 1, else day 2. For a rule in none
                                                        // of these families the value stays 5, and the
                                                        // offset below becomes four days.
                                                        if (rule[0] == q.ahw(340660480) || rule[0] == q.ahw(340660607) || rule[0] == q.ahw(340660598) || rule[0] == q.ahw(340660589) || rule[0] == q.ahw(340660580))
                                                        {
                                                            if (windowStart - 3.0 * dayMuhurta > angaStart && windowEnd + 3.0 * nextDayMuhurta < angaEnd)
                                                            {
                                                                overlapChoice = 1;
                                                            }
                                                            else
                                                            {
                                                                overlapChoice = 2;
                                                            }
                                                        }
                                                        else if (rule[0] == q.ahw(340660563) || rule[0] == q.ahw(340660554) || rule[0] == q.ahw(340660545) || rule[0] == q.ahw(340660920) || rule[0] == q.ahw(340660919))
                                                        {
                                                            if (windowStart - 3.0 * nightMuhurta > angaStart && windowEnd + 3.0 * nextNightMuhurta < angaEnd)
                                                            {
                                                                overlapChoice = 1;
                                                            }
                                                            else
                                                            {
                                                                overlapChoice = 2;
                                                            }
                                                        }
                                                        else if (rule[0] == q.ahw(340660910) || rule[0].StartsWith(q.ahw(340660877)))
                                                        {
                                                            if (windowStart - dayMuhurta > angaStart && windowEnd + nextDayMuhurta < angaEnd)
                                                            {
                                                                overlapChoice = 1;
                                                            }
                                                            else
                                                            {
                                                                overlapChoice = 2;
                                                            }
                                                        }
                                                        else if (rule[0] == q.ahw(340660891) || rule[0].StartsWith(q.ahw(340660987)))
                                                        {
                                                            if (windowStart - nightMuhurta > angaStart && windowEnd + nextNightMuhurta < angaEnd)
                                                            {
                                                                overlapChoice = 1;
                                                            }
                                                            else
                                                            {
                                                                overlapChoice = 2;
                                                            }
                                                        }
                                                    }
                                                    else if (overlapChoice == 6)
                                                    {
                                                        // Choice 6 gives day 2 when the run began within the
                                                        // margin before the window start and also lasts
                                                        // beyond the margin after its end, and day 1
                                                        // otherwise, with the same families and margins as
                                                        // choice 5. A rule in none of the families leaves 6,
                                                        // an offset of five days.
                                                        if (rule[0] == q.ahw(340660480) || rule[0] == q.ahw(340660607) || rule[0] == q.ahw(340660598) || rule[0] == q.ahw(340660589) || rule[0] == q.ahw(340660580))
                                                        {
                                                            if (windowStart - 3.0 * dayMuhurta < angaStart && windowEnd + 3.0 * nextDayMuhurta < angaEnd)
                                                            {
                                                                overlapChoice = 2;
                                                            }
                                                            else
                                                            {
                                                                overlapChoice = 1;
                                                            }
                                                        }
                                                        else if (rule[0] == q.ahw(340660563) || rule[0] == q.ahw(340660554) || rule[0] == q.ahw(340660545) || rule[0] == q.ahw(340660920) || rule[0] == q.ahw(340660919))
                                                        {
                                                            if (windowStart - 3.0 * nightMuhurta < angaStart && windowEnd + 3.0 * nextNightMuhurta < angaEnd)
                                                            {
                                                                overlapChoice = 2;
                                                            }
                                                            else
                                                            {
                                                                overlapChoice = 1;
                                                            }
                                                        }
                                                        else if (rule[0] == q.ahw(340660910) || rule[0].StartsWith(q.ahw(340660877)))
                                                        {
                                                            if (windowStart - dayMuhurta < angaStart && windowEnd + nextDayMuhurta < angaEnd)
                                                            {
                                                                overlapChoice = 2;
                                                            }
                                                            else
                                                            {
                                                                overlapChoice = 1;
                                                            }
                                                        }
                                                        else if (rule[0] == q.ahw(340660891) || rule[0].StartsWith(q.ahw(340660987)))
                                                        {
                                                            if (windowStart - nightMuhurta < angaStart && windowEnd + nextNightMuhurta < angaEnd)
                                                            {
                                                                overlapChoice = 2;
                                                            }
                                                            else
                                                            {
                                                                overlapChoice = 1;
                                                            }
                                                        }
                                                    }
                                                }
                                                // After the choice mapping some rules override it.
                                                // For this one the next day's run is found, and if
                                                // it lies on the same side of both today's sunrise
                                                // and the next sunrise (starting and ending before
                                                // them, or starting and ending after them), day 2 is
                                                // taken.
                                                if (rule[0] == q.ahw(340660297))
                                                {
                                                    if (Convert.ToInt32(eventTable.Rows[0][q.ahw(340660244)]) == 1)
                                                    {
                                                        if (day + 1 < 16)
                                                        {
                                                            nextRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12 - 1) + q.ahw(340660345) + (day + 1), q.ahw(340683121));
                                                        }
                                                        else
                                                        {
                                                            nextRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12) + q.ahw(340660345) + (day + 1), q.ahw(340683121));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        nextRows = DTBinaryFile.Select(q.ahw(340660334) + (month - 1) + q.ahw(340660315) + (day + 1), q.ahw(340683121));
                                                    }
                                                    if (nextRows.Length > 0)
                                                    {
                                                        recordIndex = Convert.ToInt32(nextRows[0][q.ahw(340683185)]) - 1;
                                                        timeRows = DTBinaryFile.Select(q.ahw(340683085) + recordIndex);
                                                        if (timeRows.Length > 0)
                                                        {
                                                            nextStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
                                                        }
                                                        lastIndex = 0;
                                                        for (int k = 0; k < nextRows.Length && Convert.ToInt32(nextRows[k][q.ahw(340683185)]) == recordIndex + 1 + k; k++)
                                                        {
                                                            lastIndex = k;
                                                        }
                                                        recordIndex = Convert.ToInt32(nextRows[lastIndex][q.ahw(340683185)]);
                                                        timeRows = DTBinaryFile.Select(q.ahw(340683085) + recordIndex);
                                                        if (timeRows.Length > 0)
                                                        {
                                                            nextEnd = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
                                                        }
                                                        // Example with today's sunrise at 100.25 and the
                                                        // next at 101.25: a next run from 100.10 to 101.20
                                                        // is before both, and one from 100.40 to 101.40 is
                                                        // after both, so either gives day 2; a run from
                                                        // 100.10 to 101.40 keeps the mapped choice.
                                                        if (nextStart < astronomy.SunRise(astronomy.Days(date, timeZone)) && nextEnd < astronomy.SunRise(astronomy.SunRise(astronomy.Days(date, timeZone)) + 1.5) || (nextStart > astronomy.SunRise(astronomy.Days(date, timeZone)) && nextEnd > astronomy.SunRise(astronomy.SunRise(astronomy.Days(date, timeZone)) + 1.5)))
                                                        {
                                                            overlapChoice = 2;
                                                        }
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660720))
                                                {
                                                    // This rule applies the same previous-day correction
                                                    // to dayShift as in the ends-before case, then may
                                                    // move date again through a second transit search.
                                                    if (Convert.ToInt32(eventTable.Rows[0][q.ahw(340660244)]) == 1)
                                                    {
                                                        if (day - 1 < 16)
                                                        {
                                                            nextRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12 - 1) + q.ahw(340660345) + (day - 1), q.ahw(340683121));
                                                        }
                                                        else
                                                        {
                                                            nextRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12) + q.ahw(340660345) + (day - 1), q.ahw(340683121));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        nextRows = DTBinaryFile.Select(q.ahw(340660334) + (month - 1) + q.ahw(340660315) + (day - 1), q.ahw(340683121));
                                                    }
                                                    DtType shiftedDate = default(DtType);
                                                    transit = 0.0;
                                                    if (nextRows.Length > 0)
                                                    {
                                                        recordIndex = Convert.ToInt32(nextRows[0][q.ahw(340683185)]) - 1;
                                                        timeRows = DTBinaryFile.Select(q.ahw(340683085) + recordIndex);
                                                        if (timeRows.Length > 0)
                                                        {
                                                            nextStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
                                                        }
                                                        current = new DateTime(date.Year, date.Month, date.Day);
                                                        current = current.AddDays(-3.0);
                                                        shiftedDate.Day = current.Day;
                                                        shiftedDate.Month = current.Month;
                                                        shiftedDate.Year = current.Year;
                                                        sunRise = astronomy.SunRise(astronomy.Days(shiftedDate, timeZone));
                                                        nakshatra = 22;
                                                        transit = Astronomy.Modulo(nakshatra, 27.0);
                                                        transit = CalculateTransit(sunRise, transit * 40.0 / 3.0, 2, 1);
                                                        adjust = 0;
                                                        if (transit < angaStart && transit > nextStart)
                                                        {
                                                            adjust = -1;
                                                            if (transit < astronomy.SunRise(angaStart) && angaStart > astronomy.SunRise(angaStart))
                                                            {
                                                                sunRise = astronomy.SunRise(angaStart);
                                                                date.NumToDateType(sunRise);
                                                                adjust = -1;
                                                            }
                                                            dayShift += adjust;
                                                        }
                                                    }
                                                    // The second search starts from sunrise three days
                                                    // before the possibly changed date, with target 21 ×
                                                    // 40 / 3 = 280 degrees. If the transit falls after
                                                    // the sunrise following angaStart's sunrise and
                                                    // before the run ends, date becomes that later
                                                    // sunrise's day. shiftedDate is filled here even
                                                    // when no previous-day rows were found.
                                                    current = new DateTime(date.Year, date.Month, date.Day);
                                                    current = current.AddDays(-3.0);
                                                    shiftedDate.Day = current.Day;
                                                    shiftedDate.Month = current.Month;
                                                    shiftedDate.Year = current.Year;
                                                    sunRise = astronomy.SunRise(astronomy.Days(shiftedDate, timeZone));
                                                    nakshatra = 21;
                                                    transit = Astronomy.Modulo(nakshatra, 27.0);
                                                    transit = CalculateTransit(sunRise, transit * 40.0 / 3.0, 2, 1);
                                                    sunRise = astronomy.SunRise(angaStart);
                                                    sunRise = astronomy.SunRise(sunRise + 1.5);
                                                    if (transit > sunRise && transit < angaEnd)
                                                    {
                                                        date.NumToDateType(sunRise);
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660616))
                                                {
                                                    // If the number is 4 at the window's start and
                                                    // changes before its end, day 1 is taken; otherwise
                                                    // the mapped choice stands.
                                                    moonDegree = astronomy.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                    moonDegreeEnd = astronomy.CalcDegreePanchang(2, windowEnd);
                                                    nakshatraEnd = (byte)(Math.Floor(Astronomy.Modulo(moonDegreeEnd, 360.0) * 3.0 / 40.0) + 1.0);
                                                    if (nakshatra == 4 && nakshatra != nakshatraEnd)
                                                    {
                                                        overlapChoice = 1;
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660612))
                                                {
                                                    // If neither end of the run lies in number 4, the
                                                    // choice follows the window: 4 at its start and
                                                    // changing by its end gives day 1, anything else day
                                                    // 2. If either end of the run is 4, date is
                                                    // recomputed from the 40-degree transit as in the
                                                    // ends-before case, and the mapped choice stays.
                                                    moonDegree = astronomy.CalcDegreePanchang(2, angaStart);
                                                    nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                    moonDegreeEnd = astronomy.CalcDegreePanchang(2, angaEnd);
                                                    nakshatraEnd = (byte)(Math.Floor(Astronomy.Modulo(moonDegreeEnd, 360.0) * 3.0 / 40.0) + 1.0);
                                                    if (nakshatra != 4 && nakshatraEnd != 4)
                                                    {
                                                        moonDegree = astronomy.CalcDegreePanchang(2, windowStart);
                                                        nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                        moonDegreeEnd = astronomy.CalcDegreePanchang(2, windowEnd);
                                                        nakshatraEnd = (byte)(Math.Floor(Astronomy.Modulo(moonDegreeEnd, 360.0) * 3.0 / 40.0) + 1.0);
                                                        if (nakshatra == 4 && nakshatra != nakshatraEnd)
                                                        {
                                                            overlapChoice = 1;
                                                        }
                                                        else
                                                        {
                                                            overlapChoice = 2;
                                                        }
                                                    }
                                                    else if (nakshatra == 4 || nakshatraEnd == 4)
                                                    {
                                                        current = new DateTime(date.Year, date.Month, date.Day);
                                                        current = current.AddDays(-3.0);
                                                        date.Day = current.Day;
                                                        date.Month = current.Month;
                                                        date.Year = current.Year;
                                                        sunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                                                        nakshatra = 3;
                                                        transit = Astronomy.Modulo(nakshatra, 27.0);
                                                        transit = CalculateTransit(sunRise, transit * 40.0 / 3.0, 2, 1);
                                                        if (transit > angaStart && transit < angaEnd)
                                                        {
                                                            sunRise = astronomy.SunRise(transit);
                                                        }
                                                        else if (angaStart > transit)
                                                        {
                                                            sunRise = astronomy.SunRise(angaStart);
                                                        }
                                                        date.NumToDateType(sunRise);
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660627))
                                                {
                                                    // Number 22 reached by the window's end from a
                                                    // different number gives day 2, and any other
                                                    // pattern day 1. This replaces whatever the mapping
                                                    // chose.
                                                    moonDegree = astronomy.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                    moonDegreeEnd = astronomy.CalcDegreePanchang(2, windowEnd);
                                                    nakshatraEnd = (byte)(Math.Floor(Astronomy.Modulo(moonDegreeEnd, 360.0) * 3.0 / 40.0) + 1.0);
                                                    if (nakshatraEnd == 22 && nakshatra != nakshatraEnd)
                                                    {
                                                        overlapChoice = 2;
                                                    }
                                                    else
                                                    {
                                                        overlapChoice = 1;
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660672))
                                                {
                                                    // These four rules force day 1, discarding the
                                                    // mapped choice, then move date to the sunrise day
                                                    // of a transit searched from three days back. They
                                                    // use the same targets (240, 253.33, 266.67 and 280
                                                    // degrees) and the same cut-off tests as in the
                                                    // ends-before case.
                                                    overlapChoice = 1;
                                                    moonDegree = astronomy.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                    current = new DateTime(date.Year, date.Month, date.Day);
                                                    current = current.AddDays(-3.0);
                                                    date.Day = current.Day;
                                                    date.Month = current.Month;
                                                    date.Year = current.Year;
                                                    sunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                                                    daySunSet = astronomy.SunSet(astronomy.Days(date, timeZone));
                                                    dayMuhurta = (astronomy.TimeNum(daySunSet) - astronomy.TimeNum(sunRise)) / 15.0 / 24.0;
                                                    nakshatra = 18;
                                                    transit = Astronomy.Modulo(nakshatra, 27.0);
                                                    transit = CalculateTransit(sunRise, transit * 40.0 / 3.0, 2, 1);
                                                    sunRise = astronomy.SunRise(transit);
                                                    daySunSet = astronomy.SunSet(sunRise);
                                                    date.NumToDateType(sunRise);
                                                    if (!(transit < daySunSet - 3.0 * dayMuhurta))
                                                    {
                                                        dayShift++;
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660692))
                                                {
                                                    // Target 253.33 degrees; otherwise the same as the
                                                    // previous rule.
                                                    overlapChoice = 1;
                                                    moonDegree = astronomy.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                    current = new DateTime(date.Year, date.Month, date.Day);
                                                    current = current.AddDays(-3.0);
                                                    date.Day = current.Day;
                                                    date.Month = current.Month;
                                                    date.Year = current.Year;
                                                    sunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                                                    daySunSet = astronomy.SunSet(astronomy.Days(date, timeZone));
                                                    dayMuhurta = (astronomy.TimeNum(daySunSet) - astronomy.TimeNum(sunRise)) / 15.0 / 24.0;
                                                    nakshatra = 19;
                                                    transit = Astronomy.Modulo(nakshatra, 27.0);
                                                    transit = CalculateTransit(sunRise, transit * 40.0 / 3.0, 2, 1);
                                                    sunRise = astronomy.SunRise(transit);
                                                    daySunSet = astronomy.SunSet(sunRise);
                                                    date.NumToDateType(sunRise);
                                                    if (!(transit < daySunSet - 3.0 * dayMuhurta))
                                                    {
                                                        dayShift++;
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660541))
                                                {
                                                    // Target 266.67 degrees; otherwise the same as the
                                                    // previous rule.
                                                    overlapChoice = 1;
                                                    moonDegree = astronomy.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                    current = new DateTime(date.Year, date.Month, date.Day);
                                                    current = current.AddDays(-3.0);
                                                    date.Day = current.Day;
                                                    date.Month = current.Month;
                                                    date.Year = current.Year;
                                                    sunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                                                    daySunSet = astronomy.SunSet(astronomy.Days(date, timeZone));
                                                    dayMuhurta = (astronomy.TimeNum(daySunSet) - astronomy.TimeNum(sunRise)) / 15.0 / 24.0;
                                                    nakshatra = 20;
                                                    transit = Astronomy.Modulo(nakshatra, 27.0);
                                                    transit = CalculateTransit(sunRise, transit * 40.0 / 3.0, 2, 1);
                                                    sunRise = astronomy.SunRise(transit);
                                                    daySunSet = astronomy.SunSet(sunRise);
                                                    date.NumToDateType(sunRise);
                                                    if (!(transit < daySunSet - 3.0 * dayMuhurta))
                                                    {
                                                        dayShift++;
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660521))
                                                {
                                                    // Target 280 degrees, with the sunset + 9 hours
                                                    // cut-off in place of the three-muhurta test.
                                                    overlapChoice = 1;
                                                    moonDegree = astronomy.CalcDegreePanchang(2, windowStart);
                                                    nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                    current = new DateTime(date.Year, date.Month, date.Day);
                                                    current = current.AddDays(-3.0);
                                                    date.Day = current.Day;
                                                    date.Month = current.Month;
                                                    date.Year = current.Year;
                                                    sunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                                                    daySunSet = astronomy.SunSet(astronomy.Days(date, timeZone));
                                                    dayMuhurta = (astronomy.TimeNum(daySunSet) - astronomy.TimeNum(sunRise)) / 15.0 / 24.0;
                                                    nakshatra = 21;
                                                    transit = Astronomy.Modulo(nakshatra, 27.0);
                                                    transit = CalculateTransit(sunRise, transit * 40.0 / 3.0, 2, 1);
                                                    sunRise = astronomy.SunRise(transit);
                                                    daySunSet = astronomy.SunSet(sunRise);
                                                    date.NumToDateType(sunRise);
                                                    if (!(transit < daySunSet + 0.375))
                                                    {
                                                        dayShift++;
                                                    }
                                                }
                                                // The chosen day is date + (overlapChoice - 1) +
                                                // dayShift. Example: overlapChoice 2 and field 3 =
                                                // -1 give date's own calendar day. A mapped value
                                                // above 2 that no branch resolved goes straight into
                                                // this sum.
                                                current = new DateTime(date.Year, date.Month, date.Day);
                                                current = current.AddDays(overlapChoice - 1);
                                                current = current.AddDays(dayShift);
                                                date.Day = current.Day;
                                                date.Month = current.Month;
                                                date.Year = current.Year;
                                                if (rangeStart.CompareTo(current) <= 0 && rangeEnd.CompareTo(current) >= 0)
                                                {
                                                    dateText = date.DateToStr();
                                                    strDate.Add(count, dateText);
                                                    count++;
                                                }
                                                handled = true;
                                                break;
                                            }
                                            // Reached only when neither case above held. The loop
                                            // moves to the next day only when the run both starts
                                            // and ends after the window; a contained run, or a tie
                                            // at either end, stops the loop without a date.
                                            if (!(angaStart > windowStart) || !(angaEnd > windowEnd))
                                            {
                                                break;
                                            }
                                            // Advances the calendar date through DateTime, so
                                            // months and years roll over correctly; the next pass
                                            // recomputes the sun times for the new day.
                                            current = new DateTime(date.Year, date.Month, date.Day);
                                            current = current.AddDays(1.0);
                                            date.Day = current.Day;
                                            date.Month = current.Month;
                                            date.Year = current.Year;
                                        }
                                        // The contained case, tested against the window of the
                                        // last day tried: the run starts after the window opens
                                        // and ends before it closes. containedChoice 1 keeps that
                                        // day, 2 takes the next, and 0 becomes 1. Example: a run
                                        // from 8:00 to 16:00 inside a 6:00-to-6:00 window.
                                        if (!handled && angaStart > windowStart && angaEnd < windowEnd)
                                        {
                                            if (containedChoice == 0)
                                            {
                                                containedChoice = 1;
                                            }
                                            // For this rule day 2 is taken when the next day's run
                                            // covers the whole span from today's sunrise to the
                                            // next sunrise, for example from 100.10 to 101.40
                                            // around sunrises at 100.25 and 101.25.
                                            if (rule[0] == q.ahw(340660297))
                                            {
                                                if (Convert.ToInt32(eventTable.Rows[0][q.ahw(340660244)]) == 1)
                                                {
                                                    if (day + 1 < 16)
                                                    {
                                                        nextRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12 - 1) + q.ahw(340660345) + (day + 1), q.ahw(340683121));
                                                    }
                                                    else
                                                    {
                                                        nextRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12) + q.ahw(340660345) + (day + 1), q.ahw(340683121));
                                                    }
                                                }
                                                else
                                                {
                                                    nextRows = DTBinaryFile.Select(q.ahw(340660334) + (month - 1) + q.ahw(340660315) + (day + 1), q.ahw(340683121));
                                                }
                                                if (nextRows.Length > 0)
                                                {
                                                    recordIndex = Convert.ToInt32(nextRows[0][q.ahw(340683185)]) - 1;
                                                    timeRows = DTBinaryFile.Select(q.ahw(340683085) + recordIndex);
                                                    if (timeRows.Length > 0)
                                                    {
                                                        nextStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
                                                    }
                                                    lastIndex = 0;
                                                    for (int k = 0; k < nextRows.Length && Convert.ToInt32(nextRows[k][q.ahw(340683185)]) == recordIndex + 1 + k; k++)
                                                    {
                                                        lastIndex = k;
                                                    }
                                                    recordIndex = Convert.ToInt32(nextRows[lastIndex][q.ahw(340683185)]);
                                                    timeRows = DTBinaryFile.Select(q.ahw(340683085) + recordIndex);
                                                    if (timeRows.Length > 0)
                                                    {
                                                        nextEnd = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
                                                    }
                                                    if (nextStart < astronomy.SunRise(astronomy.Days(date, timeZone)) && nextEnd > astronomy.SunRise(astronomy.SunRise(astronomy.Days(date, timeZone)) + 1.5))
                                                    {
                                                        containedChoice = 2;
                                                    }
                                                }
                                            }
                                            else if (rule[0] == q.ahw(340660720))
                                            {
                                                // Same previous-day correction to dayShift as for
                                                // this rule in the ends-before and covering cases.
                                                if (Convert.ToInt32(eventTable.Rows[0][q.ahw(340660244)]) == 1)
                                                {
                                                    if (day - 1 < 16)
                                                    {
                                                        nextRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12 - 1) + q.ahw(340660345) + (day - 1), q.ahw(340683121));
                                                    }
                                                    else
                                                    {
                                                        nextRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12) + q.ahw(340660345) + (day - 1), q.ahw(340683121));
                                                    }
                                                }
                                                else
                                                {
                                                    nextRows = DTBinaryFile.Select(q.ahw(340660334) + (month - 1) + q.ahw(340660315) + (day - 1), q.ahw(340683121));
                                                }
                                                DtType shiftedDate = default(DtType);
                                                transit = 0.0;
                                                if (nextRows.Length > 0)
                                                {
                                                    recordIndex = Convert.ToInt32(nextRows[0][q.ahw(340683185)]) - 1;
                                                    timeRows = DTBinaryFile.Select(q.ahw(340683085) + recordIndex);
                                                    if (timeRows.Length > 0)
                                                    {
                                                        nextStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
                                                    }
                                                    current = new DateTime(date.Year, date.Month, date.Day);
                                                    current = current.AddDays(-3.0);
                                                    shiftedDate.Day = current.Day;
                                                    shiftedDate.Month = current.Month;
                                                    shiftedDate.Year = current.Year;
                                                    sunRise = astronomy.SunRise(astronomy.Days(shiftedDate, timeZone));
                                                    nakshatra = 22;
                                                    transit = Astronomy.Modulo(nakshatra, 27.0);
                                                    transit = CalculateTransit(sunRise, transit * 40.0 / 3.0, 2, 1);
                                                    adjust = 0;
                                                    if (transit < angaStart && transit > nextStart)
                                                    {
                                                        adjust = -1;
                                                        if (transit < astronomy.SunRise(angaStart) && angaStart > astronomy.SunRise(angaStart))
                                                        {
                                                            sunRise = astronomy.SunRise(angaStart);
                                                            date.NumToDateType(sunRise);
                                                            adjust = -1;
                                                        }
                                                        dayShift += adjust;
                                                    }
                                                }
                                            }
                                            else if (rule[0] == q.ahw(340660612))
                                            {
                                                // If either end of the run is number 4, date is
                                                // recomputed from the 40-degree transit searched
                                                // from three days back, as in the other two cases.
                                                moonDegree = astronomy.CalcDegreePanchang(2, angaStart);
                                                nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                moonDegreeEnd = astronomy.CalcDegreePanchang(2, angaEnd);
                                                nakshatraEnd = (byte)(Math.Floor(Astronomy.Modulo(moonDegreeEnd, 360.0) * 3.0 / 40.0) + 1.0);
                                                if (nakshatra == 4 || nakshatraEnd == 4)
                                                {
                                                    current = new DateTime(date.Year, date.Month, date.Day);
                                                    current = current.AddDays(-3.0);
                                                    date.Day = current.Day;
                                                    date.Month = current.Month;
                                                    date.Year = current.Year;
                                                    sunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                                                    nakshatra = 3;
                                                    transit = Astronomy.Modulo(nakshatra, 27.0);
                                                    transit = CalculateTransit(sunRise, transit * 40.0 / 3.0, 2, 1);
                                                    if (transit > angaStart && transit < angaEnd)
                                                    {
                                                        sunRise = astronomy.SunRise(transit);
                                                    }
                                                    else if (angaStart > transit)
                                                    {
                                                        sunRise = astronomy.SunRise(angaStart);
                                                    }
                                                    date.NumToDateType(sunRise);
                                                }
                                            }
                                            else if (rule[0] == q.ahw(340660672))
                                            {
                                                // These four rules force containedChoice 1 and move
                                                // date to the transit's sunrise day, with the same
                                                // targets and cut-offs as in the other cases.
                                                containedChoice = 1;
                                                moonDegree = astronomy.CalcDegreePanchang(2, windowStart);
                                                nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                current = new DateTime(date.Year, date.Month, date.Day);
                                                current = current.AddDays(-3.0);
                                                date.Day = current.Day;
                                                date.Month = current.Month;
                                                date.Year = current.Year;
                                                sunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                                                daySunSet = astronomy.SunSet(astronomy.Days(date, timeZone));
                                                dayMuhurta = (astronomy.TimeNum(daySunSet) - astronomy.TimeNum(sunRise)) / 15.0 / 24.0;
                                                nakshatra = 18;
                                                transit = Astronomy.Modulo(nakshatra, 27.0);
                                                transit = CalculateTransit(sunRise, transit * 40.0 / 3.0, 2, 1);
                                                sunRise = astronomy.SunRise(transit);
                                                daySunSet = astronomy.SunSet(sunRise);
                                                date.NumToDateType(sunRise);
                                                if (!(transit < daySunSet - 3.0 * dayMuhurta))
                                                {
                                                    dayShift++;
                                                }
                                            }
                                            else if (rule[0] == q.ahw(340660692))
                                            {
                                                containedChoice = 1;
                                                moonDegree = astronomy.CalcDegreePanchang(2, windowStart);
                                                nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                current = new DateTime(date.Year, date.Month, date.Day);
                                                current = current.AddDays(-3.0);
                                                date.Day = current.Day;
                                                date.Month = current.Month;
                                                date.Year = current.Year;
                                                sunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                                                daySunSet = astronomy.SunSet(astronomy.Days(date, timeZone));
                                                dayMuhurta = (astronomy.TimeNum(daySunSet) - astronomy.TimeNum(sunRise)) / 15.0 / 24.0;
                                                nakshatra = 19;
                                                transit = Astronomy.Modulo(nakshatra, 27.0);
                                                transit = CalculateTransit(sunRise, transit * 40.0 / 3.0, 2, 1);
                                                sunRise = astronomy.SunRise(transit);
                                                daySunSet = astronomy.SunSet(sunRise);
                                                date.NumToDateType(sunRise);
                                                if (!(transit < daySunSet - 3.0 * dayMuhurta))
                                                {
                                                    dayShift++;
                                                }
                                            }
                                            else if (rule[0] == q.ahw(340660541))
                                            {
                                                containedChoice = 1;
                                                moonDegree = astronomy.CalcDegreePanchang(2, windowStart);
                                                nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                current = new DateTime(date.Year, date.Month, date.Day);
                                                current = current.AddDays(-3.0);
                                                date.Day = current.Day;
                                                date.Month = current.Month;
                                                date.Year = current.Year;
                                                sunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                                                daySunSet = astronomy.SunSet(astronomy.Days(date, timeZone));
                                                dayMuhurta = (astronomy.TimeNum(daySunSet) - astronomy.TimeNum(sunRise)) / 15.0 / 24.0;
                                                nakshatra = 20;
                                                transit = Astronomy.Modulo(nakshatra, 27.0);
                                                transit = CalculateTransit(sunRise, transit * 40.0 / 3.0, 2, 1);
                                                sunRise = astronomy.SunRise(transit);
                                                daySunSet = astronomy.SunSet(sunRise);
                                                date.NumToDateType(sunRise);
                                                if (!(transit < daySunSet - 3.0 * dayMuhurta))
                                                {
                                                    dayShift++;
                                                }
                                            }
                                            else if (rule[0] == q.ahw(340660521))
                                            {
                                                containedChoice = 1;
                                                moonDegree = astronomy.CalcDegreePanchang(2, windowStart);
                                                nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                                current = new DateTime(date.Year, date.Month, date.Day);
                                                current = current.AddDays(-3.0);
                                                date.Day = current.Day;
                                                date.Month = current.Month;
                                                date.Year = current.Year;
                                                sunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                                                daySunSet = astronomy.SunSet(astronomy.Days(date, timeZone));
                                                dayMuhurta = (astronomy.TimeNum(daySunSet) - astronomy.TimeNum(sunRise)) / 15.0 / 24.0;
                                                nakshatra = 21;
                                                transit = Astronomy.Modulo(nakshatra, 27.0);
                                                transit = CalculateTransit(sunRise, transit * 40.0 / 3.0, 2, 1);
                                                sunRise = astronomy.SunRise(transit);
                                                daySunSet = astronomy.SunSet(sunRise);
                                                date.NumToDateType(sunRise);
                                                if (!(transit < daySunSet + 0.375))
                                                {
                                                    dayShift++;
                                                }
                                            }
                                            // The chosen day is date + (containedChoice - 1) +
                                            // dayShift, stored only when it falls inside the
                                            // range.
                                            current = new DateTime(date.Year, date.Month, date.Day);
                                            current = current.AddDays(containedChoice - 1);
                                            current = current.AddDays(dayShift);
                                            date.Day = current.Day;
                                            date.Month = current.Month;
                                            date.Year = current.Year;
                                            if (rangeStart.CompareTo(current) <= 0 && rangeEnd.CompareTo(current) >= 0)
                                            {
                                                dateText = date.DateToStr();
                                                strDate.Add(count, dateText);
                                                count++;
                                            }
                                        }
                                        // Without the repeat flag, only the first run whose start
                                        // record exists is used, and the rows after it are
                                        // ignored.
                                        if (repeatFlag == 0)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // Matches the ChanageTimeZone call above. It is skipped if an exception
                        // left the loop early.
                        if (eventTable.Rows[0][q.ahw(340660266)].ToString() != string.Empty)
                        {
                            RestoreTimeZone();
                        }
                        break;
                    // Case 3 uses only the day part of eventVal in its lookup and handles just the
                    // first run found. Its window table matches case 2's general table apart from
                    // one code noted below, and it has none of case 2's per-rule corrections;
                    // choices 3 and 4 compare the gaps only.
                    case 3:
                        {
                            rule = new string[1]
                            {
                                string.Empty
                            };
                            dayShift = 0;
                            overlapChoice = 0;
                            containedChoice = 0;
                            // The event row is read again for this case; as in case 2, a missing
                            // row throws and ends the call.
                            query = q.ahw(340661181) + eventID + q.ahw(340661134);
                            eventTable.Rows.Clear();
                            eventTable = DBModule.GetDataTable(query, q.ahw(340677789), true);
                            if (eventTable.Rows[0][q.ahw(340660266)].ToString() != string.Empty)
                            {
                                placeParts = eventTable.Rows[0][q.ahw(340660266)].ToString().Split(new string[1]
                                {
                                    placeSeparator
                                }, StringSplitOptions.None);
                                ChanageTimeZone(placeParts[2], placeParts[3], placeParts[4]);
                            }
                            if (eventTable.Rows[0][q.ahw(340660262)].ToString() != string.Empty)
                            {
                                rule = eventTable.Rows[0][q.ahw(340660262)].ToString().Split(',');
                            }
                            // The filter is built from the day alone, so month does not narrow
                            // this lookup.
                            rows = DTBinaryFile.Select(q.ahw(340660967) + day, q.ahw(340683121));
                            if (rows.Length > 0)
                            {
                                // Only rows[0] starts a run here, so any later runs for the same
                                // day are not considered.
                                recordIndex = Convert.ToInt32(rows[0][q.ahw(340683185)]) - 1;
                                timeRows = DTBinaryFile.Select(q.ahw(340683085) + recordIndex);
                                if (timeRows.Length > 0)
                                {
                                    angaStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
                                }
                                else
                                {
                                    // With no timing row before the first record, the method
                                    // returns at once with what it has. RestoreTimeZone() is not called on
                                    // this path.
                                    return count;
                                }
                                date.NumToDateType(angaStart);
                                lastIndex = 0;
                                // Run scan as in the other cases: it follows consecutive index
                                // values from rows[0] and stops at the first gap. With index
                                // values 12, 13 and 20, recordIndex ends at 13.
                                for (int k = 0; k < rows.Length && Convert.ToInt32(rows[k][q.ahw(340683185)]) == recordIndex + 1 + k; k++)
                                {
                                    lastIndex = k;
                                }
                                recordIndex = Convert.ToInt32(rows[lastIndex][q.ahw(340683185)]);
                                timeRows = DTBinaryFile.Select(q.ahw(340683085) + recordIndex);
                                if (timeRows.Length > 0)
                                {
                                    angaEnd = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
                                }
                                else
                                {
                                    // A missing end record also returns at once, again without
                                    // RestoreTimeZone.
                                    return count;
                                }
                                bool handled = false;
                                while (true)
                                {
                                    // Sun times and muhurtas are computed only when rule[0] is
                                    // non-empty. With no rule, the else branch gives the window
                                    // from sunrise to the following sunrise.
                                    if (rule.Length > 0 && rule[0] != string.Empty)
                                    {
                                        CurrentSunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                                        sunRise = CurrentSunRise;
                                        nextSunRise = astronomy.SunRise(CurrentSunRise + 1.5);
                                        sunSet = astronomy.SunSet(astronomy.Days(date, timeZone));
                                        daySunSet = sunSet;
                                        nextSunSet = astronomy.SunSet(sunSet + 1.0);
                                        // Same muhurta arithmetic as case 2. On a short day,
                                        // sunrise at 7.0 h and sunset at 17.0 h give a day muhurta
                                        // of 10 / 15 = 0.667 h (40 minutes) and a night muhurta of
                                        // 14 / 15 = 0.933 h (56 minutes).
                                        dayMuhurta = (astronomy.TimeNum(daySunSet) - astronomy.TimeNum(sunRise)) / 15.0 / 24.0;
                                        nightMuhurta = (astronomy.TimeNum(sunRise) - astronomy.TimeNum(daySunSet) + 24.0) / 15.0 / 24.0;
                                        nextDayMuhurta = (astronomy.TimeNum(nextSunSet) - astronomy.TimeNum(nextSunRise)) / 15.0 / 24.0;
                                        nextNightMuhurta = (astronomy.TimeNum(nextSunRise) - astronomy.TimeNum(nextSunSet) + 24.0) / 15.0 / 24.0;
                                        windowStart = CurrentSunRise;
                                        if (rule[0] == q.ahw(340681697))
                                        {
                                            windowEnd = astronomy.SunRise(windowStart + 1.5);
                                        }
                                        else if (rule[0] == q.ahw(340681242))
                                        {
                                            // Unlike case 2, this code keeps windowStart at
                                            // sunrise; only the end comes from the sunset looked
                                            // up one day later.
                                            windowEnd = astronomy.SunSet(windowStart + 1.0);
                                        }
                                        else if (rule[0] == q.ahw(340682113))
                                        {
                                            // Half a day after sunrise less
                                            // NumToHours(CurrentSunRise) / 24, lasting one day, as
                                            // in case 2.
                                            windowStart = CurrentSunRise + 0.5 - timeZone.NumToHours(CurrentSunRise) / 24.0;
                                            windowEnd = windowStart + 1.0;
                                        }
                                        else if (rule[0] == q.ahw(340660516))
                                        {
                                            windowStart = CurrentSunRise + 1.0 - timeZone.NumToHours(CurrentSunRise) / 24.0;
                                            windowEnd = windowStart + 1.0;
                                        }
                                        else if (rule[0] == q.ahw(340660498))
                                        {
                                            // Moonrise-to-moonrise window, with endDate reused to
                                            // hold the following day.
                                            moonTime = astronomy.MoonRise(date);
                                            windowStart = astronomy.Days(date, moonTime);
                                            endDate.NumToDateType(windowStart + 1.0);
                                            moonTime = astronomy.MoonRise(endDate);
                                            windowEnd = astronomy.Days(endDate, moonTime);
                                        }
                                        else if (rule[0] == q.ahw(340660489))
                                        {
                                            moonTime = astronomy.MoonSet(date);
                                            windowStart = astronomy.Days(date, moonTime);
                                            endDate.NumToDateType(windowStart + 1.0);
                                            moonTime = astronomy.MoonSet(endDate);
                                            windowEnd = astronomy.Days(endDate, moonTime);
                                        }
                                        else if (rule[0] == q.ahw(340660480))
                                        {
                                            // Day-muhurta group, k = 3 to 15, each window about
                                            // one day long, as in case 2.
                                            windowStart = sunRise + 3.0 * dayMuhurta;
                                            windowEnd = nextSunRise;
                                        }
                                        else if (rule[0] == q.ahw(340660607))
                                        {
                                            windowStart = sunRise + 6.0 * dayMuhurta;
                                            windowEnd = nextSunRise + 3.0 * nextDayMuhurta;
                                        }
                                        else if (rule[0] == q.ahw(340660598))
                                        {
                                            windowStart = sunRise + 9.0 * dayMuhurta;
                                            windowEnd = nextSunRise + 6.0 * nextDayMuhurta;
                                        }
                                        else if (rule[0] == q.ahw(340660589))
                                        {
                                            windowStart = sunRise + 12.0 * dayMuhurta;
                                            windowEnd = nextSunRise + 9.0 * nextDayMuhurta;
                                        }
                                        else if (rule[0] == q.ahw(340660580))
                                        {
                                            windowStart = sunRise + 15.0 * dayMuhurta;
                                            windowEnd = nextSunRise + 12.0 * nextDayMuhurta;
                                        }
                                        else if (rule[0] == q.ahw(340660563))
                                        {
                                            // Night-muhurta group from sunset, k = 3 to 15.
                                            windowStart = daySunSet + 3.0 * nightMuhurta;
                                            windowEnd = nextSunSet;
                                        }
                                        else if (rule[0] == q.ahw(340660554))
                                        {
                                            windowStart = daySunSet + 6.0 * nightMuhurta;
                                            windowEnd = nextSunSet + 3.0 * nextNightMuhurta;
                                        }
                                        else if (rule[0] == q.ahw(340660545))
                                        {
                                            windowStart = daySunSet + 9.0 * nightMuhurta;
                                            windowEnd = nextSunSet + 6.0 * nextNightMuhurta;
                                        }
                                        else if (rule[0] == q.ahw(340660920))
                                        {
                                            windowStart = daySunSet + 12.0 * nightMuhurta;
                                            windowEnd = nextSunSet + 9.0 * nextNightMuhurta;
                                        }
                                        else if (rule[0] == q.ahw(340660919))
                                        {
                                            windowStart = daySunSet + 15.0 * nightMuhurta;
                                            windowEnd = nextSunSet + 12.0 * nextNightMuhurta;
                                        }
                                        else if (rule[0] == q.ahw(340660910))
                                        {
                                            windowStart = sunRise + 8.0 * dayMuhurta;
                                            windowEnd = nextSunRise + 7.0 * nextDayMuhurta;
                                        }
                                        else if (rule[0] == q.ahw(340660891))
                                        {
                                            windowStart = daySunSet + 8.0 * nightMuhurta;
                                            windowEnd = nextSunSet + 7.0 * nextNightMuhurta;
                                        }
                                        else if (rule[0].Contains('+'))
                                        {
                                            if (!rule[0].EndsWith(q.ahw(340660886)))
                                            {
                                                // '+' code counting 0.4-hour units after sunrise: 10
                                                // units start the window 4 hours, 0.1667 day, after
                                                // sunrise.
                                                parts = rule[0].Split('+');
                                                windowStart = CurrentSunRise + Convert.ToDouble(Convert.ToDouble(parts[1]) * 0.4) / 24.0;
                                                windowEnd = windowStart + 1.0;
                                            }
                                            else if (rule[0].StartsWith(q.ahw(340660877)))
                                            {
                                                parts = rule[0].Split('+');
                                                parts = parts[1].Split(' ');
                                                windowStart = sunRise + Convert.ToDouble(parts[0]) * dayMuhurta;
                                                windowEnd = nextSunRise + Convert.ToDouble(parts[0]) * nextDayMuhurta;
                                            }
                                            else if (rule[0].StartsWith(q.ahw(340660987)))
                                            {
                                                parts = rule[0].Split('+');
                                                parts = parts[1].Split(' ');
                                                windowStart = daySunSet + Convert.ToDouble(parts[0]) * nightMuhurta;
                                                windowEnd = nextSunSet + Convert.ToDouble(parts[0]) * nextNightMuhurta;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        windowStart = astronomy.SunRise(astronomy.Days(date, timeZone));
                                        windowEnd = astronomy.SunRise(windowStart + 1.5);
                                    }
                                    // These fields are parsed without an empty check, so a rule
                                    // such as "code,,1" makes Convert.ToInt32 throw
                                    // FormatException, and the catch returns the count with the
                                    // zone still switched.
                                    if (rule.Length >= 2)
                                    {
                                        overlapChoice = Convert.ToInt32(rule[1]);
                                    }
                                    if (rule.Length >= 3)
                                    {
                                        containedChoice = Convert.ToInt32(rule[2]);
                                    }
                                    if (rule.Length >= 4)
                                    {
                                        dayShift = Convert.ToInt32(rule[3]);
                                    }
                                    // Ends-before case with no per-rule corrections: date +
                                    // dayShift, stored when in range.
                                    if (angaStart < windowStart && angaEnd < windowEnd)
                                    {
                                        current = new DateTime(date.Year, date.Month, date.Day);
                                        current = current.AddDays(dayShift);
                                        date.Day = current.Day;
                                        date.Month = current.Month;
                                        date.Year = current.Year;
                                        if (rangeStart.CompareTo(current) <= 0 && rangeEnd.CompareTo(current) >= 0)
                                        {
                                            dateText = date.DateToStr();
                                            strDate.Add(count, dateText);
                                            count++;
                                        }
                                        handled = true;
                                        break;
                                    }
                                    // Covering case. Here choices 3 and 4 compare only startGap
                                    // and endGap, with no margin test first.
                                    if (angaStart < windowStart && angaEnd > windowEnd)
                                    {
                                        startGap = windowStart - angaStart;
                                        endGap = angaEnd - windowEnd;
                                        if (overlapChoice == 0)
                                        {
                                            overlapChoice = 1;
                                        }
                                        if (overlapChoice > 2)
                                        {
                                            if (overlapChoice == 3)
                                            {
                                                // Example: startGap 0.10 and endGap 0.30 give day 2
                                                // under both choices. With the gaps swapped, both
                                                // give day 1. They differ only on a tie, where
                                                // choice 3 gives 2 and choice 4 gives 1.
                                                if (startGap > endGap)
                                                {
                                                    overlapChoice = 1;
                                                }
                                                else
                                                {
                                                    overlapChoice = 2;
                                                }
                                            }
                                            else if (overlapChoice == 4)
                                            {
                                                if (startGap < endGap)
                                                {
                                                    overlapChoice = 2;
                                                }
                                                else
                                                {
                                                    overlapChoice = 1;
                                                }
                                            }
                                            else if (overlapChoice == 5)
                                            {
                                                // Choice 5 in this case tests windowEnd + margin >
                                                // angaEnd, so day 1 needs the run to have begun more
                                                // than the margin before the window and to end
                                                // within the margin after it; anything else gives
                                                // day 2.
                                                if (rule[0] == q.ahw(340660480) || rule[0] == q.ahw(340660607) || rule[0] == q.ahw(340660598) || rule[0] == q.ahw(340660589) || rule[0] == q.ahw(340660580))
                                                {
                                                    if (windowStart - 3.0 * dayMuhurta > angaStart && windowEnd + 3.0 * nextDayMuhurta > angaEnd)
                                                    {
                                                        overlapChoice = 1;
                                                    }
                                                    else
                                                    {
                                                        overlapChoice = 2;
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660563) || rule[0] == q.ahw(340660554) || rule[0] == q.ahw(340660545) || rule[0] == q.ahw(340660920) || rule[0] == q.ahw(340660919))
                                                {
                                                    if (windowStart - 3.0 * nightMuhurta > angaStart && windowEnd + 3.0 * nextNightMuhurta > angaEnd)
                                                    {
                                                        overlapChoice = 1;
                                                    }
                                                    else
                                                    {
                                                        overlapChoice = 2;
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660910) || rule[0].StartsWith(q.ahw(340660877)))
                                                {
                                                    if (windowStart - dayMuhurta > angaStart && windowEnd + nextDayMuhurta > angaEnd)
                                                    {
                                                        overlapChoice = 1;
                                                    }
                                                    else
                                                    {
                                                        overlapChoice = 2;
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660891) || rule[0].StartsWith(q.ahw(340660987)))
                                                {
                                                    if (windowStart - nightMuhurta > angaStart && windowEnd + nextNightMuhurta > angaEnd)
                                                    {
                                                        overlapChoice = 1;
                                                    }
                                                    else
                                                    {
                                                        overlapChoice = 2;
                                                    }
                                                }
                                            }
                                            else if (overlapChoice == 6)
                                            {
                                                // Choice 6 uses the same tests as in case 2: day 2
                                                // when the run began within the margin before the
                                                // window and lasts beyond the margin after it.
                                                if (rule[0] == q.ahw(340660480) || rule[0] == q.ahw(340660607) || rule[0] == q.ahw(340660598) || rule[0] == q.ahw(340660589) || rule[0] == q.ahw(340660580))
                                                {
                                                    if (windowStart - 3.0 * dayMuhurta < angaStart && windowEnd + 3.0 * nextDayMuhurta < angaEnd)
                                                    {
                                                        overlapChoice = 2;
                                                    }
                                                    else
                                                    {
                                                        overlapChoice = 1;
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660563) || rule[0] == q.ahw(340660554) || rule[0] == q.ahw(340660545) || rule[0] == q.ahw(340660920) || rule[0] == q.ahw(340660919))
                                                {
                                                    if (windowStart - 3.0 * nightMuhurta < angaStart && windowEnd + 3.0 * nextNightMuhurta < angaEnd)
                                                    {
                                                        overlapChoice = 2;
                                                    }
                                                    else
                                                    {
                                                        overlapChoice = 1;
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660910) || rule[0].StartsWith(q.ahw(340660877)))
                                                {
                                                    if (windowStart - dayMuhurta < angaStart && windowEnd + nextDayMuhurta < angaEnd)
                                                    {
                                                        overlapChoice = 2;
                                                    }
                                                    else
                                                    {
                                                        overlapChoice = 1;
                                                    }
                                                }
                                                else if (rule[0] == q.ahw(340660891) || rule[0].StartsWith(q.ahw(340660987)))
                                                {
                                                    if (windowStart - nightMuhurta < angaStart && windowEnd + nextNightMuhurta < angaEnd)
                                                    {
                                                        overlapChoice = 2;
                                                    }
                                                    else
                                                    {
                                                        overlapChoice = 1;
                                                    }
                                                }
                                            }
                                        }
                                        // The day is date + (overlapChoice - 1) + dayShift, stored
                                        // when in range.
                                        current = new DateTime(date.Year, date.Month, date.Day);
                                        current = current.AddDays(overlapChoice - 1);
                                        current = current.AddDays(dayShift);
                                        date.Day = current.Day;
                                        date.Month = current.Month;
                                        date.Year = current.Year;
                                        if (rangeStart.CompareTo(current) <= 0 && rangeEnd.CompareTo(current) >= 0)
                                        {
                                            dateText = date.DateToStr();
                                            strDate.Add(count, dateText);
                                            count++;
                                        }
                                        handled = true;
                                        break;
                                    }
                                    // Same loop rule: move on a day only while the run starts and
                                    // ends after the window.
                                    if (!(angaStart > windowStart) || !(angaEnd > windowEnd))
                                    {
                                        break;
                                    }
                                    // Next calendar day; the next pass recomputes sun times and
                                    // the window for it.
                                    current = new DateTime(date.Year, date.Month, date.Day);
                                    current = current.AddDays(1.0);
                                    date.Day = current.Day;
                                    date.Month = current.Month;
                                    date.Year = current.Year;
                                }
                                // Contained case, tested against the window of the last day tried:
                                // date + (containedChoice - 1) + dayShift.
                                if (!handled && angaStart > windowStart && angaEnd < windowEnd)
                                {
                                    if (containedChoice == 0)
                                    {
                                        containedChoice = 1;
                                    }
                                    current = new DateTime(date.Year, date.Month, date.Day);
                                    current = current.AddDays(containedChoice - 1);
                                    current = current.AddDays(dayShift);
                                    date.Day = current.Day;
                                    date.Month = current.Month;
                                    date.Year = current.Year;
                                    if (rangeStart.CompareTo(current) <= 0 && rangeEnd.CompareTo(current) >= 0)
                                    {
                                        dateText = date.DateToStr();
                                        strDate.Add(count, dateText);
                                        count++;
                                    }
                                }
                            }
                            if (eventTable.Rows[0][q.ahw(340660266)].ToString() != string.Empty)
                            {
                                RestoreTimeZone();
                            }
                            break;
                        }
                    // Case 4 looks up by day alone, like case 3, but walks every run, like case 2.
                    // It keeps a result only when the chosen day falls on a weekday picked from
                    // eventVal's month part, so a run whose day is another weekday adds nothing.
                    case 4:
                        {
                            DayOfWeek dayOfWeek = DayOfWeek.Monday;
                            // Month 1 picks Monday, 2 Tuesday and 6 Saturday; any other month
                            // keeps the Monday default. Example: eventVal 214 gives month 2, so
                            // only Tuesdays are kept.
                            switch (month)
                            {
                                case 1:
                                    dayOfWeek = DayOfWeek.Monday;
                                    break;
                                case 2:
                                    dayOfWeek = DayOfWeek.Tuesday;
                                    break;
                                case 6:
                                    dayOfWeek = DayOfWeek.Saturday;
                                    break;
                            }
                            repeatFlag = 0;
                            step = 0;
                            rule = new string[1]
                            {
                                string.Empty
                            };
                            placeParts = new string[1]
                            {
                                string.Empty
                            };
                            dayShift = 0;
                            overlapChoice = 0;
                            containedChoice = 0;
                            query = q.ahw(340661181) + eventID + q.ahw(340661134);
                            eventTable.Rows.Clear();
                            eventTable = DBModule.GetDataTable(query, q.ahw(340677789), true);
                            if (eventTable.Rows[0][q.ahw(340660266)].ToString() != string.Empty)
                            {
                                placeParts = eventTable.Rows[0][q.ahw(340660266)].ToString().Split(new string[1]
                                {
                                    placeSeparator
                                }, StringSplitOptions.None);
                                ChanageTimeZone(placeParts[2], placeParts[3], placeParts[4]);
                            }
                            if (eventTable.Rows[0][q.ahw(340660262)].ToString() != string.Empty)
                            {
                                rule = eventTable.Rows[0][q.ahw(340660262)].ToString().Split(',');
                            }
                            // All runs for the day are walked, each collapsed by the scan below,
                            // with no stop after the first.
                            rows = DTBinaryFile.Select(q.ahw(340660967) + day, q.ahw(340683121));
                            if (rows.Length > 0)
                            {
                                for (int i = 0; i < rows.Length; i++)
                                {
                                    overlapChoice = 0;
                                    containedChoice = 0;
                                    dayShift = 0;
                                    recordIndex = Convert.ToInt32(rows[i][q.ahw(340683185)]) - 1;
                                    timeRows = DTBinaryFile.Select(q.ahw(340683085) + recordIndex);
                                    // A run whose start record is missing is skipped. i has not
                                    // moved yet, so the next row is tried on its own.
                                    if (timeRows.Length <= 0)
                                    {
                                        continue;
                                    }
                                    // angaStart and the starting date come from the record before
                                    // the run, as in case 2.
                                    angaStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
                                    date.NumToDateType(angaStart);
                                    lastIndex = 0;
                                    step = 0;
                                    for (int j = i; j < rows.Length; j++)
                                    {
                                        step++;
                                        if (Convert.ToInt32(rows[j][q.ahw(340683185)]) != recordIndex + step)
                                        {
                                            break;
                                        }
                                        lastIndex = j;
                                    }
                                    recordIndex = Convert.ToInt32(rows[lastIndex][q.ahw(340683185)]);
                                    i = lastIndex;
                                    timeRows = DTBinaryFile.Select(q.ahw(340683085) + recordIndex);
                                    // Here i already points at the run's last row, so a missing
                                    // end record drops the whole run.
                                    if (timeRows.Length <= 0)
                                    {
                                        continue;
                                    }
                                    angaEnd = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
                                    bool handled = false;
                                    while (true)
                                    {
                                        // Sun times and muhurtas for the current date, recomputed
                                        // on each pass of the day loop.
                                        CurrentSunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                                        sunRise = CurrentSunRise;
                                        nextSunRise = astronomy.SunRise(CurrentSunRise + 1.5);
                                        sunSet = astronomy.SunSet(astronomy.Days(date, timeZone));
                                        daySunSet = sunSet;
                                        nextSunSet = astronomy.SunSet(sunSet + 1.0);
                                        dayMuhurta = (astronomy.TimeNum(daySunSet) - astronomy.TimeNum(sunRise)) / 15.0 / 24.0;
                                        nightMuhurta = (astronomy.TimeNum(sunRise) - astronomy.TimeNum(daySunSet) + 24.0) / 15.0 / 24.0;
                                        nextDayMuhurta = (astronomy.TimeNum(nextSunSet) - astronomy.TimeNum(nextSunRise)) / 15.0 / 24.0;
                                        nextNightMuhurta = (astronomy.TimeNum(nextSunRise) - astronomy.TimeNum(nextSunSet) + 24.0) / 15.0 / 24.0;
                                        windowStart = CurrentSunRise;
                                        if (rule.Length > 0 && rule[0] != string.Empty)
                                        {
                                            if (rule[0] == q.ahw(340681697))
                                            {
                                                windowEnd = astronomy.SunRise(windowStart + 1.5);
                                            }
                                            else if (rule[0] == q.ahw(340681242))
                                            {
                                                // As in case 2, this window starts at sunset.
                                                windowStart = daySunSet;
                                                windowEnd = astronomy.SunSet(windowStart + 1.0);
                                            }
                                            else if (rule[0] == q.ahw(340682113))
                                            {
                                                windowStart = CurrentSunRise + 0.5 - timeZone.NumToHours(CurrentSunRise) / 24.0;
                                                windowEnd = windowStart + 1.0;
                                            }
                                            else if (rule[0] == q.ahw(340660516))
                                            {
                                                windowStart = CurrentSunRise + 1.0 - timeZone.NumToHours(CurrentSunRise) / 24.0;
                                                windowEnd = windowStart + 1.0;
                                            }
                                            else if (rule[0] == q.ahw(340660498))
                                            {
                                                // Moonrise-to-moonrise window; endDate is
                                                // overwritten, and the range tests still use
                                                // rangeEnd.
                                                moonTime = astronomy.MoonRise(date);
                                                windowStart = astronomy.Days(date, moonTime);
                                                endDate.NumToDateType(windowStart + 1.0);
                                                moonTime = astronomy.MoonRise(endDate);
                                                windowEnd = astronomy.Days(endDate, moonTime);
                                            }
                                            else if (rule[0] == q.ahw(340660489))
                                            {
                                                moonTime = astronomy.MoonSet(date);
                                                windowStart = astronomy.Days(date, moonTime);
                                                endDate.NumToDateType(windowStart + 1.0);
                                                moonTime = astronomy.MoonSet(endDate);
                                                windowEnd = astronomy.Days(endDate, moonTime);
                                            }
                                            else if (rule[0] == q.ahw(340660480))
                                            {
                                                windowStart = sunRise + 3.0 * dayMuhurta;
                                                windowEnd = nextSunRise;
                                            }
                                            else if (rule[0] == q.ahw(340660607))
                                            {
                                                windowStart = sunRise + 6.0 * dayMuhurta;
                                                windowEnd = nextSunRise + 3.0 * nextDayMuhurta;
                                            }
                                            else if (rule[0] == q.ahw(340660598))
                                            {
                                                windowStart = sunRise + 9.0 * dayMuhurta;
                                                windowEnd = nextSunRise + 6.0 * nextDayMuhurta;
                                            }
                                            else if (rule[0] == q.ahw(340660589))
                                            {
                                                windowStart = sunRise + 12.0 * dayMuhurta;
                                                windowEnd = nextSunRise + 9.0 * nextDayMuhurta;
                                            }
                                            else if (rule[0] == q.ahw(340660580))
                                            {
                                                windowStart = sunRise + 15.0 * dayMuhurta;
                                                windowEnd = nextSunRise + 12.0 * nextDayMuhurta;
                                            }
                                            else if (rule[0] == q.ahw(340660563))
                                            {
                                                windowStart = daySunSet + 3.0 * nightMuhurta;
                                                windowEnd = nextSunSet;
                                            }
                                            else if (rule[0] == q.ahw(340660554))
                                            {
                                                windowStart = daySunSet + 6.0 * nightMuhurta;
                                                windowEnd = nextSunSet + 3.0 * nextNightMuhurta;
                                            }
                                            else if (rule[0] == q.ahw(340660545))
                                            {
                                                windowStart = daySunSet + 9.0 * nightMuhurta;
                                                windowEnd = nextSunSet + 6.0 * nextNightMuhurta;
                                            }
                                            else if (rule[0] == q.ahw(340660920))
                                            {
                                                windowStart = daySunSet + 12.0 * nightMuhurta;
                                                windowEnd = nextSunSet + 9.0 * nextNightMuhurta;
                                            }
                                            else if (rule[0] == q.ahw(340660919))
                                            {
                                                windowStart = daySunSet + 15.0 * nightMuhurta;
                                                windowEnd = nextSunSet + 12.0 * nextNightMuhurta;
                                            }
                                            else if (rule[0] == q.ahw(340660910))
                                            {
                                                windowStart = sunRise + 8.0 * dayMuhurta;
                                                windowEnd = nextSunRise + 7.0 * nextDayMuhurta;
                                            }
                                            else if (rule[0] == q.ahw(340660891))
                                            {
                                                windowStart = daySunSet + 8.0 * nightMuhurta;
                                                windowEnd = nextSunSet + 7.0 * nextNightMuhurta;
                                            }
                                            else if (rule[0].Contains('+'))
                                            {
                                                if (!rule[0].EndsWith(q.ahw(340660886)))
                                                {
                                                    parts = rule[0].Split('+');
                                                    windowStart = CurrentSunRise + Convert.ToDouble(Convert.ToDouble(parts[1]) * 0.4) / 24.0;
                                                    windowEnd = windowStart + 1.0;
                                                }
                                                else if (rule[0].StartsWith(q.ahw(340660877)))
                                                {
                                                    parts = rule[0].Split('+');
                                                    parts = parts[1].Split(' ');
                                                    windowStart = sunRise + Convert.ToDouble(parts[0]) * dayMuhurta;
                                                    windowEnd = nextSunRise + Convert.ToDouble(parts[0]) * nextDayMuhurta;
                                                }
                                                else if (rule[0].StartsWith(q.ahw(340660987)))
                                                {
                                                    parts = rule[0].Split('+');
                                                    parts = parts[1].Split(' ');
                                                    windowStart = daySunSet + Convert.ToDouble(parts[0]) * nightMuhurta;
                                                    windowEnd = nextSunSet + Convert.ToDouble(parts[0]) * nextNightMuhurta;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // No rule: sunrise to the following sunrise.
                                            windowStart = CurrentSunRise;
                                            windowEnd = astronomy.SunRise(windowStart + 1.5);
                                        }
                                        // The fields are checked for empty here, unlike case 3, so
                                        // a rule like "code,,1" leaves overlapChoice at 0.
                                        if (rule.Length >= 2 && rule[1] != string.Empty)
                                        {
                                            overlapChoice = Convert.ToInt32(rule[1]);
                                        }
                                        if (rule.Length >= 3 && rule[2] != string.Empty)
                                        {
                                            containedChoice = Convert.ToInt32(rule[2]);
                                        }
                                        if (rule.Length >= 4 && rule[3] != string.Empty)
                                        {
                                            dayShift = Convert.ToInt32(rule[3]);
                                        }
                                        if (angaStart < windowStart && angaEnd < windowEnd)
                                        {
                                            current = new DateTime(date.Year, date.Month, date.Day);
                                            current = current.AddDays(dayShift);
                                            // The day is kept only when it lands on the target
                                            // weekday. The run still counts as handled, so a
                                            // mismatch ends this run with no date.
                                            if (current.DayOfWeek == dayOfWeek)
                                            {
                                                date.Day = current.Day;
                                                date.Month = current.Month;
                                                date.Year = current.Year;
                                                if (rangeStart.CompareTo(current) <= 0 && rangeEnd.CompareTo(current) >= 0)
                                                {
                                                    dateText = date.DateToStr();
                                                    strDate.Add(count, dateText);
                                                    count++;
                                                }
                                            }
                                            handled = true;
                                            break;
                                        }
                                        if (angaStart < windowStart && angaEnd > windowEnd)
                                        {
                                            // Gaps before and after the window, used by choices 3
                                            // and 4.
                                            startGap = windowStart - angaStart;
                                            endGap = angaEnd - windowEnd;
                                            if (overlapChoice == 0)
                                            {
                                                overlapChoice = 1;
                                            }
                                            if (overlapChoice > 2)
                                            {
                                                // Choice 3 here first asks whether the run began
                                                // more than three day muhurtas before the window and
                                                // ends within three next-day muhurtas after it (the
                                                // end comparison is >). If so, day 2 is taken;
                                                // otherwise the gap comparison decides.
                                                if (overlapChoice == 3)
                                                {
                                                    if (windowStart - 3.0 * dayMuhurta > angaStart && windowEnd + 3.0 * nextDayMuhurta > angaEnd)
                                                    {
                                                        overlapChoice = 2;
                                                    }
                                                    else if (startGap > endGap)
                                                    {
                                                        overlapChoice = 1;
                                                    }
                                                    else
                                                    {
                                                        overlapChoice = 2;
                                                    }
                                                }
                                                else if (overlapChoice == 4)
                                                {
                                                    // Choice 4 gives day 1 on the same first test;
                                                    // otherwise a larger endGap gives day 2 and anything
                                                    // else day 1.
                                                    if (windowStart - 3.0 * dayMuhurta > angaStart && windowEnd + 3.0 * nextDayMuhurta > angaEnd)
                                                    {
                                                        overlapChoice = 1;
                                                    }
                                                    else if (startGap < endGap)
                                                    {
                                                        overlapChoice = 2;
                                                    }
                                                    else
                                                    {
                                                        overlapChoice = 1;
                                                    }
                                                }
                                                else if (overlapChoice == 5)
                                                {
                                                    // Choice 5 as in case 3, with the end comparison
                                                    // windowEnd + margin > angaEnd.
                                                    if (rule[0] == q.ahw(340660480) || rule[0] == q.ahw(340660607) || rule[0] == q.ahw(340660598) || rule[0] == q.ahw(340660589) || rule[0] == q.ahw(340660580))
                                                    {
                                                        if (windowStart - 3.0 * dayMuhurta > angaStart && windowEnd + 3.0 * nextDayMuhurta > angaEnd)
                                                        {
                                                            overlapChoice = 1;
                                                        }
                                                        else
                                                        {
                                                            overlapChoice = 2;
                                                        }
                                                    }
                                                    else if (rule[0] == q.ahw(340660563) || rule[0] == q.ahw(340660554) || rule[0] == q.ahw(340660545) || rule[0] == q.ahw(340660920) || rule[0] == q.ahw(340660919))
                                                    {
                                                        if (windowStart - 3.0 * nightMuhurta > angaStart && windowEnd + 3.0 * nextNightMuhurta > angaEnd)
                                                        {
                                                            overlapChoice = 1;
                                                        }
                                                        else
                                                        {
                                                            overlapChoice = 2;
                                                        }
                                                    }
                                                    else if (rule[0] == q.ahw(340660910) || rule[0].StartsWith(q.ahw(340660877)))
                                                    {
                                                        if (windowStart - dayMuhurta > angaStart && windowEnd + nextDayMuhurta > angaEnd)
                                                        {
                                                            overlapChoice = 1;
                                                        }
                                                        else
                                                        {
                                                            overlapChoice = 2;
                                                        }
                                                    }
                                                    else if (rule[0] == q.ahw(340660891) || rule[0].StartsWith(q.ahw(340660987)))
                                                    {
                                                        if (windowStart - nightMuhurta > angaStart && windowEnd + nextNightMuhurta > angaEnd)
                                                        {
                                                            overlapChoice = 1;
                                                        }
                                                        else
                                                        {
                                                            overlapChoice = 2;
                                                        }
                                                    }
                                                }
                                                else if (overlapChoice == 6)
                                                {
                                                    // Choice 6 as in cases 2 and 3.
                                                    if (rule[0] == q.ahw(340660480) || rule[0] == q.ahw(340660607) || rule[0] == q.ahw(340660598) || rule[0] == q.ahw(340660589) || rule[0] == q.ahw(340660580))
                                                    {
                                                        if (windowStart - 3.0 * dayMuhurta < angaStart && windowEnd + 3.0 * nextDayMuhurta < angaEnd)
                                                        {
                                                            overlapChoice = 2;
                                                        }
                                                        else
                                                        {
                                                            overlapChoice = 1;
                                                        }
                                                    }
                                                    else if (rule[0] == q.ahw(340660563) || rule[0] == q.ahw(340660554) || rule[0] == q.ahw(340660545) || rule[0] == q.ahw(340660920) || rule[0] == q.ahw(340660919))
                                                    {
                                                        if (windowStart - 3.0 * nightMuhurta < angaStart && windowEnd + 3.0 * nextNightMuhurta < angaEnd)
                                                        {
                                                            overlapChoice = 2;
                                                        }
                                                        else
                                                        {
                                                            overlapChoice = 1;
                                                        }
                                                    }
                                                    else if (rule[0] == q.ahw(340660910) || rule[0].StartsWith(q.ahw(340660877)))
                                                    {
                                                        if (windowStart - dayMuhurta < angaStart && windowEnd + nextDayMuhurta < angaEnd)
                                                        {
                                                            overlapChoice = 2;
                                                        }
                                                        else
                                                        {
                                                            overlapChoice = 1;
                                                        }
                                                    }
                                                    else if (rule[0] == q.ahw(340660891) || rule[0].StartsWith(q.ahw(340660987)))
                                                    {
                                                        if (windowStart - nightMuhurta < angaStart && windowEnd + nextNightMuhurta < angaEnd)
                                                        {
                                                            overlapChoice = 2;
                                                        }
                                                        else
                                                        {
                                                            overlapChoice = 1;
                                                        }
                                                    }
                                                }
                                            }
                                            current = new DateTime(date.Year, date.Month, date.Day);
                                            current = current.AddDays(overlapChoice - 1);
                                            current = current.AddDays(dayShift);
                                            // Weekday filter again. With target Tuesday, a Monday
                                            // date, overlapChoice 2 and dayShift 0 give Tuesday,
                                            // which is kept; overlapChoice 1 would give Monday,
                                            // and nothing is added.
                                            if (current.DayOfWeek == dayOfWeek)
                                            {
                                                date.Day = current.Day;
                                                date.Month = current.Month;
                                                date.Year = current.Year;
                                                if (rangeStart.CompareTo(current) <= 0 && rangeEnd.CompareTo(current) >= 0)
                                                {
                                                    dateText = date.DateToStr();
                                                    strDate.Add(count, dateText);
                                                    count++;
                                                }
                                            }
                                            handled = true;
                                            break;
                                        }
                                        if (!(angaStart > windowStart) || !(angaEnd > windowEnd))
                                        {
                                            break;
                                        }
                                        // Next calendar day.
                                        current = new DateTime(date.Year, date.Month, date.Day);
                                        current = current.AddDays(1.0);
                                        date.Day = current.Day;
                                        date.Month = current.Month;
                                        date.Year = current.Year;
                                    }
                                    // Contained case, with the same weekday filter applied to date
                                    // + (containedChoice - 1) + dayShift.
                                    if (!handled && angaStart > windowStart && angaEnd < windowEnd)
                                    {
                                        if (containedChoice == 0)
                                        {
                                            containedChoice = 1;
                                        }
                                        current = new DateTime(date.Year, date.Month, date.Day);
                                        current = current.AddDays(containedChoice - 1);
                                        current = current.AddDays(dayShift);
                                        if (current.DayOfWeek == dayOfWeek)
                                        {
                                            date.Day = current.Day;
                                            date.Month = current.Month;
                                            date.Year = current.Year;
                                            if (rangeStart.CompareTo(current) <= 0 && rangeEnd.CompareTo(current) >= 0)
                                            {
                                                dateText = date.DateToStr();
                                                strDate.Add(count, dateText);
                                                count++;
                                            }
                                        }
                                    }
                                }
                            }
                            if (eventTable.Rows[0][q.ahw(340660266)].ToString() != string.Empty)
                            {
                                RestoreTimeZone();
                            }
                            break;
                        }
                    // Case 5 finds one run from an anchor date built from eventVal, takes the day
                    // that run settles on, moves to a target weekday within the same
                    // Sunday-to-Saturday week, and adds dayShift. The lunar day searched defaults
                    // to 14 and can be replaced by rule field 1.
                    case 5:
                        {
                            DtType foundDate = default(DtType);
                            day = 14;
                            rule = new string[1]
                            {
                                string.Empty
                            };
                            dayShift = 0;
                            overlapChoice = 0;
                            containedChoice = 0;
                            query = q.ahw(340661181) + eventID + q.ahw(340661134);
                            eventTable.Rows.Clear();
                            eventTable = DBModule.GetDataTable(query, q.ahw(340677789), true);
                            adjust = 0;
                            if (eventTable.Rows[0][q.ahw(340660266)].ToString() != string.Empty)
                            {
                                placeParts = eventTable.Rows[0][q.ahw(340660266)].ToString().Split(new string[1]
                                {
                                    placeSeparator
                                }, StringSplitOptions.None);
                                ChanageTimeZone(placeParts[2], placeParts[3], placeParts[4]);
                            }
                            if (eventTable.Rows[0][q.ahw(340660262)].ToString() != string.Empty)
                            {
                                rule = eventTable.Rows[0][q.ahw(340660262)].ToString().Split(',');
                            }
                            // Rule field 1 replaces the default day, field 2 is the target weekday
                            // (0 for Sunday to 6 for Saturday) and field 3 the day shift. None is
                            // checked for empty, so a blank field throws FormatException and ends
                            // the call.
                            if (rule.Length > 1)
                            {
                                day = Convert.ToInt32(rule[1]);
                            }
                            if (rule.Length > 2)
                            {
                                weekdayTarget = Convert.ToInt32(rule[2]);
                            }
                            if (rule.Length > 3)
                            {
                                dayShift = Convert.ToInt32(rule[3]);
                            }
                            // The anchor uses eventVal's month and day in pidayFrom's year, moved
                            // to the next year when it falls before the range start. Example: with
                            // a range from 2024-10-01 and eventVal 815, 2024-08-15 is earlier, so
                            // 2025-08-15 is used.
                            date.Month = Convert.ToInt32(Math.Floor(eventVal / 100.0));
                            date.Day = Convert.ToInt32(eventVal % 100.0);
                            date.Year = pidayFrom.Year;
                            current = new DateTime(date.Year, date.Month, date.Day);
                            if (rangeStart.CompareTo(current) > 0)
                            {
                                date.Year = pidayFrom.Year + 1;
                            }
                            // The numeric value of CurrentSunRise is spliced into both filters
                            // below, which ties the lookups to the anchor's sunrise.
                            CurrentSunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                            // This first lookup only tests whether any row matches; its rows are
                            // then replaced by the day-specific lookup.
                            rows = DTBinaryFile.Select(q.ahw(340660946) + CurrentSunRise, q.ahw(340683121));
                            if (rows.Length > 0)
                            {
                                rows = DTBinaryFile.Select(q.ahw(340660967) + day + q.ahw(340660931) + CurrentSunRise, q.ahw(340683121));
                                if (rows.Length > 0)
                                {
                                    // Only the run starting at rows[0] is timed, as in case 3, and
                                    // a missing record returns at once without RestoreTimeZone.
                                    recordIndex = Convert.ToInt32(rows[0][q.ahw(340683185)]) - 1;
                                    timeRows = DTBinaryFile.Select(q.ahw(340683085) + recordIndex);
                                    if (timeRows.Length > 0)
                                    {
                                        angaStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
                                    }
                                    else
                                    {
                                        return count;
                                    }
                                    date.NumToDateType(angaStart);
                                    lastIndex = 0;
                                    for (int k = 0; k < rows.Length && Convert.ToInt32(rows[k][q.ahw(340683185)]) == recordIndex + 1 + k; k++)
                                    {
                                        lastIndex = k;
                                    }
                                    recordIndex = Convert.ToInt32(rows[lastIndex][q.ahw(340683185)]);
                                    timeRows = DTBinaryFile.Select(q.ahw(340683085) + recordIndex);
                                    if (timeRows.Length > 0)
                                    {
                                        angaEnd = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
                                    }
                                    else
                                    {
                                        return count;
                                    }
                                    bool handled = false;
                                    while (true)
                                    {
                                        if (rule.Length > 0 && rule[0] != string.Empty)
                                        {
                                            // Sun times for the current date, taken only when a
                                            // rule is present.
                                            CurrentSunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                                            sunRise = CurrentSunRise;
                                            nextSunRise = astronomy.SunRise(CurrentSunRise + 1.5);
                                            sunSet = astronomy.SunSet(astronomy.Days(date, timeZone));
                                            daySunSet = sunSet;
                                            nextSunSet = astronomy.SunSet(sunSet + 1.0);
                                            dayMuhurta = (astronomy.TimeNum(daySunSet) - astronomy.TimeNum(sunRise)) / 15.0 / 24.0;
                                            nightMuhurta = (astronomy.TimeNum(sunRise) - astronomy.TimeNum(daySunSet) + 24.0) / 15.0 / 24.0;
                                            nextDayMuhurta = (astronomy.TimeNum(nextSunSet) - astronomy.TimeNum(nextSunRise)) / 15.0 / 24.0;
                                            nextNightMuhurta = (astronomy.TimeNum(nextSunRise) - astronomy.TimeNum(nextSunSet) + 24.0) / 15.0 / 24.0;
                                            windowStart = CurrentSunRise;
                                            if (rule[0] == q.ahw(340681697))
                                            {
                                                windowEnd = astronomy.SunRise(windowStart + 1.5);
                                            }
                                            else if (rule[0] == q.ahw(340681242))
                                            {
                                                // As in case 3, this window keeps windowStart at
                                                // sunrise.
                                                windowEnd = astronomy.SunSet(windowStart + 1.0);
                                            }
                                            else if (rule[0] == q.ahw(340682113))
                                            {
                                                windowStart = CurrentSunRise + 0.5 - timeZone.NumToHours(CurrentSunRise) / 24.0;
                                                windowEnd = windowStart + 1.0;
                                            }
                                            else if (rule[0] == q.ahw(340660516))
                                            {
                                                windowStart = CurrentSunRise + 1.0 - timeZone.NumToHours(CurrentSunRise) / 24.0;
                                                windowEnd = windowStart + 1.0;
                                            }
                                            else if (rule[0] == q.ahw(340660498))
                                            {
                                                moonTime = astronomy.MoonRise(date);
                                                windowStart = astronomy.Days(date, moonTime);
                                                endDate.NumToDateType(windowStart + 1.0);
                                                moonTime = astronomy.MoonRise(endDate);
                                                windowEnd = astronomy.Days(endDate, moonTime);
                                            }
                                            else if (rule[0] == q.ahw(340660489))
                                            {
                                                moonTime = astronomy.MoonSet(date);
                                                windowStart = astronomy.Days(date, moonTime);
                                                endDate.NumToDateType(windowStart + 1.0);
                                                moonTime = astronomy.MoonSet(endDate);
                                                windowEnd = astronomy.Days(endDate, moonTime);
                                            }
                                            else if (rule[0] == q.ahw(340660480))
                                            {
                                                windowStart = sunRise + 3.0 * dayMuhurta;
                                                windowEnd = nextSunRise;
                                            }
                                            else if (rule[0] == q.ahw(340660607))
                                            {
                                                windowStart = sunRise + 6.0 * dayMuhurta;
                                                windowEnd = nextSunRise + 3.0 * nextDayMuhurta;
                                            }
                                            else if (rule[0] == q.ahw(340660598))
                                            {
                                                windowStart = sunRise + 9.0 * dayMuhurta;
                                                windowEnd = nextSunRise + 6.0 * nextDayMuhurta;
                                            }
                                            else if (rule[0] == q.ahw(340660589))
                                            {
                                                windowStart = sunRise + 12.0 * dayMuhurta;
                                                windowEnd = nextSunRise + 9.0 * nextDayMuhurta;
                                            }
                                            else if (rule[0] == q.ahw(340660580))
                                            {
                                                windowStart = sunRise + 15.0 * dayMuhurta;
                                                windowEnd = nextSunRise + 12.0 * nextDayMuhurta;
                                            }
                                            else if (rule[0] == q.ahw(340660563))
                                            {
                                                windowStart = daySunSet + 3.0 * nightMuhurta;
                                                windowEnd = nextSunSet;
                                            }
                                            else if (rule[0] == q.ahw(340660554))
                                            {
                                                windowStart = daySunSet + 6.0 * nightMuhurta;
                                                windowEnd = nextSunSet + 3.0 * nextNightMuhurta;
                                            }
                                            else if (rule[0] == q.ahw(340660545))
                                            {
                                                windowStart = daySunSet + 9.0 * nightMuhurta;
                                                windowEnd = nextSunSet + 6.0 * nextNightMuhurta;
                                            }
                                            else if (rule[0] == q.ahw(340660920))
                                            {
                                                windowStart = daySunSet + 12.0 * nightMuhurta;
                                                windowEnd = nextSunSet + 9.0 * nextNightMuhurta;
                                            }
                                            else if (rule[0] == q.ahw(340660919))
                                            {
                                                windowStart = daySunSet + 15.0 * nightMuhurta;
                                                windowEnd = nextSunSet + 12.0 * nextNightMuhurta;
                                            }
                                            else if (rule[0] == q.ahw(340660910))
                                            {
                                                windowStart = sunRise + 8.0 * dayMuhurta;
                                                windowEnd = nextSunRise + 7.0 * nextDayMuhurta;
                                            }
                                            else if (rule[0] == q.ahw(340660891))
                                            {
                                                windowStart = daySunSet + 8.0 * nightMuhurta;
                                                windowEnd = nextSunSet + 7.0 * nextNightMuhurta;
                                            }
                                            else if (rule[0].Contains('+'))
                                            {
                                                if (!rule[0].EndsWith(q.ahw(340660886)))
                                                {
                                                    parts = rule[0].Split('+');
                                                    windowStart = CurrentSunRise + Convert.ToDouble(Convert.ToDouble(parts[1]) * 0.4) / 24.0;
                                                    windowEnd = windowStart + 1.0;
                                                }
                                                else if (rule[0].StartsWith(q.ahw(340660877)))
                                                {
                                                    parts = rule[0].Split('+');
                                                    parts = parts[1].Split(' ');
                                                    windowStart = sunRise + Convert.ToDouble(parts[0]) * dayMuhurta;
                                                    windowEnd = nextSunRise + Convert.ToDouble(parts[0]) * nextDayMuhurta;
                                                }
                                                else if (rule[0].StartsWith(q.ahw(340660987)))
                                                {
                                                    parts = rule[0].Split('+');
                                                    parts = parts[1].Split(' ');
                                                    windowStart = daySunSet + Convert.ToDouble(parts[0]) * nightMuhurta;
                                                    windowEnd = nextSunSet + Convert.ToDouble(parts[0]) * nextNightMuhurta;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // No rule: sunrise to the following sunrise.
                                            windowStart = astronomy.SunRise(astronomy.Days(date, timeZone));
                                            windowEnd = astronomy.SunRise(windowStart + 1.5);
                                        }
                                        // The ends-before and covering cases both record the
                                        // current date itself, with no overlapChoice or dayShift;
                                        // the weekday step below takes their place.
                                        if (angaStart < windowStart && angaEnd < windowEnd)
                                        {
                                            current = new DateTime(date.Year, date.Month, date.Day);
                                            if (rangeStart.CompareTo(current) <= 0 && rangeEnd.CompareTo(current) >= 0)
                                            {
                                                foundDate = date;
                                            }
                                            handled = true;
                                            break;
                                        }
                                        if (angaStart < windowStart && angaEnd > windowEnd)
                                        {
                                            current = new DateTime(date.Year, date.Month, date.Day);
                                            if (rangeStart.CompareTo(current) <= 0 && rangeEnd.CompareTo(current) >= 0)
                                            {
                                                foundDate = date;
                                            }
                                            handled = true;
                                            break;
                                        }
                                        // Same day-loop rule as in the other cases.
                                        if (!(angaStart > windowStart) || !(angaEnd > windowEnd))
                                        {
                                            break;
                                        }
                                        current = new DateTime(date.Year, date.Month, date.Day);
                                        current = current.AddDays(1.0);
                                        date.Day = current.Day;
                                        date.Month = current.Month;
                                        date.Year = current.Year;
                                    }
                                    // The contained case also records the current date as it
                                    // stands.
                                    if (!handled && angaStart > windowStart && angaEnd < windowEnd)
                                    {
                                        current = new DateTime(date.Year, date.Month, date.Day);
                                        if (rangeStart.CompareTo(current) <= 0 && rangeEnd.CompareTo(current) >= 0)
                                        {
                                            foundDate = date;
                                        }
                                    }
                                    // foundDate is still default(DtType), with all three fields 0,
                                    // when no case recorded an in-range date, and then nothing is
                                    // added.
                                    if (foundDate.Day != 0 || foundDate.Month != 0 || foundDate.Year != 0)
                                    {
                                        // adjust moves to weekdayTarget within a
                                        // Sunday-to-Saturday week, Sunday counting as 0 and
                                        // Saturday as 6. Examples: a Wednesday (3) with target 5
                                        // gives +2, Friday; a Sunday with target 1 gives +1,
                                        // Monday; a Monday with target 0 gives -1, the Sunday
                                        // before.
                                        current = new DateTime(foundDate.Year, foundDate.Month, foundDate.Day);
                                        adjust = 0;
                                        if (current.DayOfWeek == DayOfWeek.Monday)
                                        {
                                            adjust = weekdayTarget - 1;
                                        }
                                        if (current.DayOfWeek == DayOfWeek.Tuesday)
                                        {
                                            adjust = weekdayTarget - 2;
                                        }
                                        if (current.DayOfWeek == DayOfWeek.Wednesday)
                                        {
                                            adjust = weekdayTarget - 3;
                                        }
                                        if (current.DayOfWeek == DayOfWeek.Thursday)
                                        {
                                            adjust = weekdayTarget - 4;
                                        }
                                        if (current.DayOfWeek == DayOfWeek.Friday)
                                        {
                                            adjust = weekdayTarget - 5;
                                        }
                                        if (current.DayOfWeek == DayOfWeek.Saturday)
                                        {
                                            adjust = weekdayTarget - 6;
                                        }
                                        if (current.DayOfWeek == DayOfWeek.Sunday)
                                        {
                                            adjust = weekdayTarget;
                                        }
                                        // dayShift is added after the weekday step, and the result
                                        // must still fall inside the range to be kept.
                                        current = current.AddDays(adjust);
                                        current = current.AddDays(dayShift);
                                        date.Day = current.Day;
                                        date.Month = current.Month;
                                        date.Year = current.Year;
                                        if (rangeStart.CompareTo(current) <= 0 && rangeEnd.CompareTo(current) >= 0)
                                        {
                                            dateText = date.DateToStr();
                                            strDate.Add(count, dateText);
                                            count++;
                                        }
                                    }
                                }
                            }
                            if (eventTable.Rows[0][q.ahw(340660266)].ToString() != string.Empty)
                            {
                                RestoreTimeZone();
                            }
                            break;
                        }
                    // The event instant comes from GetSignEntryDay over the whole range, using the ayanamsa
                    // given in rule[4] (default 'L'). The date is the sunrise day of that instant,
                    // or the next day when the window has not begun.
                    case 6:
                        {
                            // date starts at the range start, but is replaced below by the day
                            // derived from the event instant.
                            date.Day = rangeStart.Day;
                            date.Month = rangeStart.Month;
                            date.Year = rangeStart.Year;
                            rule = new string[1]
                            {
                                string.Empty
                            };
                            dayShift = 0;
                            // 'L' is used when field 4 is absent or empty.
                            ayanamsaName = 'L';
                            // The global ayanamsa is saved here and restored at the end of this
                            // case, also when an exception leaves it.
                            savedAyanamsa = GlobalFunction.OptAyanamsaIndex;
                            query = q.ahw(340661181) + eventID + q.ahw(340661134);
                            eventTable.Rows.Clear();
                            eventTable = DBModule.GetDataTable(query, q.ahw(340677789), true);
                            if (eventTable.Rows[0][q.ahw(340660266)].ToString() != string.Empty)
                            {
                                placeParts = eventTable.Rows[0][q.ahw(340660266)].ToString().Split(new string[1]
                                {
                                    placeSeparator
                                }, StringSplitOptions.None);
                                ChanageTimeZone(placeParts[2], placeParts[3], placeParts[4]);
                            }
                            if (eventTable.Rows[0][q.ahw(340660262)].ToString() != string.Empty)
                            {
                                rule = eventTable.Rows[0][q.ahw(340660262)].ToString().Split(',');
                            }
                            // Fields 3 and 4 are read only when rule[0] is non-empty.
                            // Convert.ToChar needs a one-character string, so a longer field 4
                            // throws FormatException; the finally block does not cover that throw,
                            // since it comes before the try.
                            if (rule.Length > 0 && rule[0] != string.Empty)
                            {
                                if (rule.Length > 3 && rule[3] != string.Empty)
                                {
                                    dayShift = Convert.ToInt32(rule[3]);
                                }
                                if (rule.Length > 4 && rule[4] != string.Empty)
                                {
                                    ayanamsaName = Convert.ToChar(rule[4]);
                                }
                            }
                            // Set before the GetSignEntryDay call below, so the event time is computed with
                            // the rule's ayanamsa.
                            GlobalFunction.OptAyanamsaIndex = Convert.ToByte(astronomy.GetAyanamsaIndex(ayanamsaName));
                            // The name is set together with the index, so both globals match while
                            // GetSignEntryDay runs.
                            GlobalFunction.OptAyanamsaName = ayanamsaName;
                            try
                            {
                            // The column value is passed as an integer to GetSignEntryDay,
                            // together with the whole range; the result is converted to a day
                            // number.
                            double eventTime = Convert.ToDouble(GetSignEntryDay(rangeStart, rangeEnd, Convert.ToInt32(eventTable.Rows[0][q.ahw(340660791)])));
                            // date becomes the calendar day of the sunrise that SunRise returns
                            // for the event instant.
                            CurrentSunRise = astronomy.SunRise(eventTime);
                            date.NumToDateType(CurrentSunRise);
                            if (rule.Length > 0 && rule[0] != string.Empty)
                            {
                                // The window table below matches the other cases, with one extra
                                // code; only windowStart is compared afterwards.
                                CurrentSunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                                sunRise = CurrentSunRise;
                                nextSunRise = astronomy.SunRise(CurrentSunRise + 1.5);
                                sunSet = astronomy.SunSet(astronomy.Days(date, timeZone));
                                daySunSet = sunSet;
                                nextSunSet = astronomy.SunSet(sunSet + 1.0);
                                dayMuhurta = (astronomy.TimeNum(daySunSet) - astronomy.TimeNum(sunRise)) / 15.0 / 24.0;
                                nightMuhurta = (astronomy.TimeNum(sunRise) - astronomy.TimeNum(daySunSet) + 24.0) / 15.0 / 24.0;
                                nextDayMuhurta = (astronomy.TimeNum(nextSunSet) - astronomy.TimeNum(nextSunRise)) / 15.0 / 24.0;
                                nextNightMuhurta = (astronomy.TimeNum(nextSunRise) - astronomy.TimeNum(nextSunSet) + 24.0) / 15.0 / 24.0;
                                windowStart = CurrentSunRise;
                                if (rule[0] == q.ahw(340681697))
                                {
                                    windowEnd = astronomy.SunRise(windowStart + 1.5);
                                }
                                else if (rule[0] == q.ahw(340681242))
                                {
                                    windowEnd = astronomy.SunSet(windowStart + 1.0);
                                }
                                else if (rule[0] == q.ahw(340682113))
                                {
                                    windowStart = CurrentSunRise + 0.5 - timeZone.NumToHours(CurrentSunRise) / 24.0;
                                    windowEnd = windowStart + 1.0;
                                }
                                else if (rule[0] == q.ahw(340660516))
                                {
                                    windowStart = CurrentSunRise + 1.0 - timeZone.NumToHours(CurrentSunRise) / 24.0;
                                    windowEnd = windowStart + 1.0;
                                }
                                else if (rule[0] == q.ahw(340660498))
                                {
                                    moonTime = astronomy.MoonRise(date);
                                    windowStart = astronomy.Days(date, moonTime);
                                    endDate.NumToDateType(windowStart + 1.0);
                                    moonTime = astronomy.MoonRise(endDate);
                                    windowEnd = astronomy.Days(endDate, moonTime);
                                }
                                else if (rule[0] == q.ahw(340660489))
                                {
                                    moonTime = astronomy.MoonSet(date);
                                    windowStart = astronomy.Days(date, moonTime);
                                    endDate.NumToDateType(windowStart + 1.0);
                                    moonTime = astronomy.MoonSet(endDate);
                                    windowEnd = astronomy.Days(endDate, moonTime);
                                }
                                else if (rule[0] == q.ahw(340660768))
                                {
                                    // This code appears only in case 6: the window starts at the
                                    // sunrise after today's, so an event before that next sunrise
                                    // keeps today's date.
                                    windowStart = astronomy.SunRise(CurrentSunRise + 1.5);
                                }
                                else if (rule[0] == q.ahw(340660480))
                                {
                                    windowStart = sunRise + 3.0 * dayMuhurta;
                                    windowEnd = nextSunRise;
                                }
                                else if (rule[0] == q.ahw(340660607))
                                {
                                    windowStart = sunRise + 6.0 * dayMuhurta;
                                    windowEnd = nextSunRise + 3.0 * nextDayMuhurta;
                                }
                                else if (rule[0] == q.ahw(340660598))
                                {
                                    windowStart = sunRise + 9.0 * dayMuhurta;
                                    windowEnd = nextSunRise + 6.0 * nextDayMuhurta;
                                }
                                else if (rule[0] == q.ahw(340660589))
                                {
                                    windowStart = sunRise + 12.0 * dayMuhurta;
                                    windowEnd = nextSunRise + 9.0 * nextDayMuhurta;
                                }
                                else if (rule[0] == q.ahw(340660580))
                                {
                                    windowStart = sunRise + 15.0 * dayMuhurta;
                                    windowEnd = nextSunRise + 12.0 * nextDayMuhurta;
                                }
                                else if (rule[0] == q.ahw(340660563))
                                {
                                    windowStart = daySunSet + 3.0 * nightMuhurta;
                                    windowEnd = nextSunSet;
                                }
                                else if (rule[0] == q.ahw(340660554))
                                {
                                    windowStart = daySunSet + 6.0 * nightMuhurta;
                                    windowEnd = nextSunSet + 3.0 * nextNightMuhurta;
                                }
                                else if (rule[0] == q.ahw(340660545))
                                {
                                    windowStart = daySunSet + 9.0 * nightMuhurta;
                                    windowEnd = nextSunSet + 6.0 * nextNightMuhurta;
                                }
                                else if (rule[0] == q.ahw(340660920))
                                {
                                    windowStart = daySunSet + 12.0 * nightMuhurta;
                                    windowEnd = nextSunSet + 9.0 * nextNightMuhurta;
                                }
                                else if (rule[0] == q.ahw(340660919))
                                {
                                    windowStart = daySunSet + 15.0 * nightMuhurta;
                                    windowEnd = nextSunSet + 12.0 * nextNightMuhurta;
                                }
                                else if (rule[0] == q.ahw(340660910))
                                {
                                    windowStart = sunRise + 8.0 * dayMuhurta;
                                    windowEnd = nextSunRise + 7.0 * nextDayMuhurta;
                                }
                                else if (rule[0] == q.ahw(340660891))
                                {
                                    windowStart = daySunSet + 8.0 * nightMuhurta;
                                    windowEnd = nextSunSet + 7.0 * nextNightMuhurta;
                                }
                                else if (rule[0].Contains('+'))
                                {
                                    if (!rule[0].EndsWith(q.ahw(340660886)))
                                    {
                                        parts = rule[0].Split('+');
                                        windowStart = CurrentSunRise + Convert.ToDouble(Convert.ToDouble(parts[1]) * 0.4) / 24.0;
                                        windowEnd = windowStart + 1.0;
                                    }
                                    else if (rule[0].StartsWith(q.ahw(340660877)))
                                    {
                                        parts = rule[0].Split('+');
                                        parts = parts[1].Split(' ');
                                        windowStart = sunRise + Convert.ToDouble(parts[0]) * dayMuhurta;
                                        windowEnd = nextSunRise + Convert.ToDouble(parts[0]) * nextDayMuhurta;
                                    }
                                    else if (rule[0].StartsWith(q.ahw(340660987)))
                                    {
                                        parts = rule[0].Split('+');
                                        parts = parts[1].Split(' ');
                                        windowStart = daySunSet + Convert.ToDouble(parts[0]) * nightMuhurta;
                                        windowEnd = nextSunSet + Convert.ToDouble(parts[0]) * nextNightMuhurta;
                                    }
                                }
                            }
                            else
                            {
                                // No rule: the window starts at the sunrise of date.
                                windowStart = astronomy.SunRise(astronomy.Days(date, timeZone));
                                windowEnd = astronomy.SunRise(windowStart + 1.5);
                            }
                            // If the window starts after the event, the day from the event's
                            // sunrise stands; otherwise the next day is taken. Example: a sunrise
                            // window at 6:00 and an event at 14:00 the same day: windowStart is
                            // before the event, so the next day plus dayShift is used.
                            if (windowStart > eventTime)
                            {
                                current = new DateTime(date.Year, date.Month, date.Day);
                                current = current.AddDays(dayShift);
                                date.Day = current.Day;
                                date.Month = current.Month;
                                date.Year = current.Year;
                                if (rangeStart.CompareTo(current) <= 0 && rangeEnd.CompareTo(current) >= 0)
                                {
                                    dateText = date.DateToStr();
                                    strDate.Add(count, dateText);
                                    count++;
                                }
                            }
                            else
                            {
                                // The event came at or after windowStart, so the date moves one
                                // day on before dayShift is applied.
                                current = new DateTime(date.Year, date.Month, date.Day);
                                current = current.AddDays(1.0);
                                current = current.AddDays(dayShift);
                                date.Day = current.Day;
                                date.Month = current.Month;
                                date.Year = current.Year;
                                if (rangeStart.CompareTo(current) <= 0 && rangeEnd.CompareTo(current) >= 0)
                                {
                                    dateText = date.DateToStr();
                                    strDate.Add(count, dateText);
                                    count++;
                                }
                            }
                            // RestoreTimeZone sits inside the try, so an exception leaves the zone
                            // switched, while the finally still restores the ayanamsa.
                            if (eventTable.Rows[0][q.ahw(340660266)].ToString() != string.Empty)
                            {
                                RestoreTimeZone();
                            }
                            }
                            finally
                            {
                            // The saved index is restored, and the name is derived from it, so the
                            // name is whatever character matches that index rather than a
                            // separately saved value.
                            GlobalFunction.OptAyanamsaIndex = Convert.ToByte(savedAyanamsa);
                            GlobalFunction.OptAyanamsaName = Astronomy.GetAyanamsaChar(GlobalFunction.OptAyanamsaIndex);
                            }
                            break;
                        }
                    // Case 7 computes a single date from CalculateTransit with target 8 and
                    // selector 3, steered to eventVal's month through a lunation estimate. The
                    // date is added with no range test, so one entry is written whenever the case
                    // runs to its end.
                    case 7:
                        {
                            repeatFlag = 0;
                            rule = new string[1]
                            {
                                string.Empty
                            };
                            placeParts = new string[1]
                            {
                                string.Empty
                            };
                            dayShift = 0;
                            overlapChoice = 0;
                            containedChoice = 0;
                            tithiValue = 0.0;
                            lunationCount = 0;
                            // The event row supplies the place and the rule; a missing row throws
                            // and ends the call.
                            query = q.ahw(340661181) + eventID + q.ahw(340661134);
                            eventTable.Rows.Clear();
                            eventTable = DBModule.GetDataTable(query, q.ahw(340677789), true);
                            if (eventTable.Rows[0][q.ahw(340660266)].ToString() != string.Empty)
                            {
                                placeParts = eventTable.Rows[0][q.ahw(340660266)].ToString().Split(new string[1]
                                {
                                    placeSeparator
                                }, StringSplitOptions.None);
                                ChanageTimeZone(placeParts[2], placeParts[3], placeParts[4]);
                            }
                            if (eventTable.Rows[0][q.ahw(340660262)].ToString() != string.Empty)
                            {
                                rule = eventTable.Rows[0][q.ahw(340660262)].ToString().Split(',');
                            }
                            if (Convert.ToInt32(eventTable.Rows[0][q.ahw(340660766)]) == 1)
                            {
                                repeatFlag = 1;
                            }
                            rows = DTBinaryFile.Select(q.ahw(340660334) + (month - 1) + q.ahw(340660315) + day, q.ahw(340683121));
                            if (Convert.ToInt32(eventTable.Rows[0][q.ahw(340660766)]) == 1)
                            {
                                repeatFlag = 1;
                            }
                            // The target passed to both CalculateTransit calls below.
                            tithiValue = 8.0;
                            overlapChoice = 0;
                            containedChoice = 0;
                            dayShift = 0;
                            // A first search from pidayFrom gives an instant, and its calendar day
                            // is the base for the lunation estimate below.
                            dayNumber = astronomy.Days(pidayFrom, timeZone);
                            angaStart = CalculateTransit(dayNumber, tithiValue, 3, 1);
                            dayNumber = angaStart;
                            date.NumToDateType(angaStart);
                            CurrentSunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                            sunRise = CurrentSunRise;
                            nextSunRise = astronomy.SunRise(CurrentSunRise + 1.5);
                            sunSet = astronomy.SunSet(astronomy.Days(date, timeZone));
                            daySunSet = sunSet;
                            nextSunSet = astronomy.SunSet(sunSet + 1.0);
                            dayMuhurta = (astronomy.TimeNum(daySunSet) - astronomy.TimeNum(sunRise)) / 15.0 / 24.0;
                            nightMuhurta = (astronomy.TimeNum(sunRise) - astronomy.TimeNum(daySunSet) + 24.0) / 15.0 / 24.0;
                            nextDayMuhurta = (astronomy.TimeNum(nextSunSet) - astronomy.TimeNum(nextSunRise)) / 15.0 / 24.0;
                            nextNightMuhurta = (astronomy.TimeNum(nextSunRise) - astronomy.TimeNum(nextSunSet) + 24.0) / 15.0 / 24.0;
                            windowStart = CurrentSunRise;
                            if (rule.Length > 0 && rule[0] != string.Empty)
                            {
                                if (rule[0] == q.ahw(340681697))
                                {
                                    windowEnd = astronomy.SunRise(windowStart + 1.5);
                                }
                                else if (rule[0] == q.ahw(340681242))
                                {
                                    windowStart = daySunSet;
                                    windowEnd = astronomy.SunSet(windowStart + 1.0);
                                }
                                else if (rule[0] == q.ahw(340682113))
                                {
                                    windowStart = CurrentSunRise + 0.5 - timeZone.NumToHours(CurrentSunRise) / 24.0;
                                    windowEnd = windowStart + 1.0;
                                }
                                else if (rule[0] == q.ahw(340660516))
                                {
                                    windowStart = CurrentSunRise + 1.0 - timeZone.NumToHours(CurrentSunRise) / 24.0;
                                    windowEnd = windowStart + 1.0;
                                }
                                else if (rule[0] == q.ahw(340660498))
                                {
                                    moonTime = astronomy.MoonRise(date);
                                    windowStart = astronomy.Days(date, moonTime);
                                    endDate.NumToDateType(windowStart + 1.0);
                                    moonTime = astronomy.MoonRise(endDate);
                                    windowEnd = astronomy.Days(endDate, moonTime);
                                }
                                else if (rule[0] == q.ahw(340660489))
                                {
                                    moonTime = astronomy.MoonSet(date);
                                    windowStart = astronomy.Days(date, moonTime);
                                    endDate.NumToDateType(windowStart + 1.0);
                                    moonTime = astronomy.MoonSet(endDate);
                                    windowEnd = astronomy.Days(endDate, moonTime);
                                }
                                else if (rule[0] == q.ahw(340660480))
                                {
                                    windowStart = sunRise + 3.0 * dayMuhurta;
                                    windowEnd = nextSunRise;
                                }
                                else if (rule[0] == q.ahw(340660607))
                                {
                                    windowStart = sunRise + 6.0 * dayMuhurta;
                                    windowEnd = nextSunRise + 3.0 * nextDayMuhurta;
                                }
                                else if (rule[0] == q.ahw(340660598))
                                {
                                    windowStart = sunRise + 9.0 * dayMuhurta;
                                    windowEnd = nextSunRise + 6.0 * nextDayMuhurta;
                                }
                                else if (rule[0] == q.ahw(340660589))
                                {
                                    windowStart = sunRise + 12.0 * dayMuhurta;
                                    windowEnd = nextSunRise + 9.0 * nextDayMuhurta;
                                }
                                else if (rule[0] == q.ahw(340660580))
                                {
                                    windowStart = sunRise + 15.0 * dayMuhurta;
                                    windowEnd = nextSunRise + 12.0 * nextDayMuhurta;
                                }
                                else if (rule[0] == q.ahw(340660563))
                                {
                                    windowStart = daySunSet + 3.0 * nightMuhurta;
                                    windowEnd = nextSunSet;
                                }
                                else if (rule[0] == q.ahw(340660554))
                                {
                                    windowStart = daySunSet + 6.0 * nightMuhurta;
                                    windowEnd = nextSunSet + 3.0 * nextNightMuhurta;
                                }
                                else if (rule[0] == q.ahw(340660545))
                                {
                                    windowStart = daySunSet + 9.0 * nightMuhurta;
                                    windowEnd = nextSunSet + 6.0 * nextNightMuhurta;
                                }
                                else if (rule[0] == q.ahw(340660920))
                                {
                                    windowStart = daySunSet + 12.0 * nightMuhurta;
                                    windowEnd = nextSunSet + 9.0 * nextNightMuhurta;
                                }
                                else if (rule[0] == q.ahw(340660919))
                                {
                                    windowStart = daySunSet + 15.0 * nightMuhurta;
                                    windowEnd = nextSunSet + 12.0 * nextNightMuhurta;
                                }
                                else if (rule[0] == q.ahw(340660910))
                                {
                                    windowStart = sunRise + 8.0 * dayMuhurta;
                                    windowEnd = nextSunRise + 7.0 * nextDayMuhurta;
                                }
                                else if (rule[0] == q.ahw(340660891))
                                {
                                    windowStart = daySunSet + 8.0 * nightMuhurta;
                                    windowEnd = nextSunSet + 7.0 * nextNightMuhurta;
                                }
                                else if (rule[0].Contains('+'))
                                {
                                    if (!rule[0].EndsWith(q.ahw(340660886)))
                                    {
                                        parts = rule[0].Split('+');
                                        windowStart = CurrentSunRise + Convert.ToDouble(Convert.ToDouble(parts[1]) * 0.4) / 24.0;
                                        windowEnd = windowStart + 1.0;
                                    }
                                    else if (rule[0].StartsWith(q.ahw(340660877)))
                                    {
                                        parts = rule[0].Split('+');
                                        parts = parts[1].Split(' ');
                                        windowStart = sunRise + Convert.ToDouble(parts[0]) * dayMuhurta;
                                        windowEnd = nextSunRise + Convert.ToDouble(parts[0]) * nextDayMuhurta;
                                    }
                                    else if (rule[0].StartsWith(q.ahw(340660987)))
                                    {
                                        parts = rule[0].Split('+');
                                        parts = parts[1].Split(' ');
                                        windowStart = daySunSet + Convert.ToDouble(parts[0]) * nightMuhurta;
                                        windowEnd = nextSunSet + Convert.ToDouble(parts[0]) * nextNightMuhurta;
                                    }
                                }
                            }
                            else
                            {
                                windowStart = CurrentSunRise;
                                windowEnd = astronomy.SunRise(windowStart + 1.5);
                            }
                            if (rule.Length >= 2 && rule[1] != string.Empty)
                            {
                                overlapChoice = Convert.ToInt32(rule[1]);
                            }
                            if (rule.Length >= 3 && rule[2] != string.Empty)
                            {
                                containedChoice = Convert.ToInt32(rule[2]);
                            }
                            // Of the rule's optional fields, only dayShift affects this case's
                            // result.
                            if (rule.Length >= 4 && rule[3] != string.Empty)
                            {
                                dayShift = Convert.ToInt32(rule[3]);
                            }
                            dayNumber = astronomy.Days(date, timeZone);
                            // Turns the day number into an approximate lunation count, using a
                            // mean length of 29.531 days plus an offset of 9 + 17040, and from
                            // that a month number 1 to 12. Example: dayNumber 9000 gives 9000 /
                            // 29.531 = 304.77, rounded by Convert.ToInt32 to 305; 305 + 9 + 17040
                            // = 17354, and 17354 mod 12 = 2, so currentMonth is 3.
                            lunationCount = Convert.ToInt32(dayNumber / 29.531) + 9 + 17040;
                            currentMonth = Convert.ToInt32(Astronomy.Modulo(lunationCount, 12.0)) + 1;
                            // Jumps ahead by whole mean lunations to the target month, less one,
                            // plus 10 days. Continuing the example with month 8: (8 - 3) mod 12 =
                            // 5, so dayNumber grows by 4 × 29.531 + 10 = 128.12 to 9128.12.
                            dayNumber = dayNumber + (Astronomy.Modulo(month - currentMonth, 12.0) - 1.0) * 29.531 + 10.0;
                            // The second search starts from that estimate, and date becomes the
                            // calendar day of the instant found.
                            angaStart = CalculateTransit(dayNumber, tithiValue, 3, 1);
                            date.NumToDateType(angaStart);
                            daySunSet = astronomy.SunSet(astronomy.Days(date, timeZone));
                            // An instant after that day's sunset is counted on the next day, and
                            // the sunset is looked up again for it.
                            if (angaStart > daySunSet)
                            {
                                current = new DateTime(date.Year, date.Month, date.Day);
                                current = current.AddDays(1.0);
                                date.Day = current.Day;
                                date.Month = current.Month;
                                date.Year = current.Year;
                                daySunSet = astronomy.SunSet(astronomy.Days(date, timeZone));
                            }
                            // BdltoDou receives daySunSet by reference, and its return value is
                            // stored back into it before the comparison below.
                            moonSet = astronomy.MoonSetInDouble(date);
                            daySunSet = BdltoDou(ref daySunSet);
                            // If the moon sets within 0.75 (in the units that BdltoDou returns) after
                            // sunset, the day moves forward by one.
                            if (moonSet - daySunSet < 0.75)
                            {
                                current = new DateTime(date.Year, date.Month, date.Day);
                                current = current.AddDays(1.0);
                                date.Day = current.Day;
                                date.Month = current.Month;
                                date.Year = current.Year;
                            }
                            // dayShift is applied last, and the date is stored without a range
                            // test.
                            current = new DateTime(date.Year, date.Month, date.Day);
                            current = current.AddDays(dayShift);
                            date.Day = current.Day;
                            date.Month = current.Month;
                            date.Year = current.Year;
                            dateText = date.DateToStr();
                            strDate.Add(count, dateText);
                            count++;
                            if (eventTable.Rows[0][q.ahw(340660266)].ToString() != string.Empty)
                            {
                                RestoreTimeZone();
                            }
                            break;
                        }
                    // Case 8 runs a case-2-style search, without its per-rule corrections, once or
                    // twice. When the rule's day shift is positive, the lookup day is pushed
                    // forward by shift - 1 and searched again, and the two results are reconciled.
                    // Only the final date is added, and only when in range.
                    case 8:
                        {
                            repeatFlag = 0;
                            rule = new string[1]
                            {
                                string.Empty
                            };
                            placeParts = new string[1]
                            {
                                string.Empty
                            };
                            dayShift = 0;
                            overlapChoice = 0;
                            containedChoice = 0;
                            // pass counts the searches done, extraDays is shift - 1, firstDate
                            // keeps the first search's result and lastDate the second's.
                            int pass = 0;
                            int extraDays = 0;
                            DateTime firstDate = default(DateTime);
                            DateTime lastDate = default(DateTime);
                            query = q.ahw(340661181) + eventID + q.ahw(340661134);
                            eventTable.Rows.Clear();
                            eventTable = DBModule.GetDataTable(query, q.ahw(340677789), true);
                            if (eventTable.Rows[0][q.ahw(340660266)].ToString() != string.Empty)
                            {
                                placeParts = eventTable.Rows[0][q.ahw(340660266)].ToString().Split(new string[1]
                                {
                                    placeSeparator
                                }, StringSplitOptions.None);
                                ChanageTimeZone(placeParts[2], placeParts[3], placeParts[4]);
                            }
                            if (eventTable.Rows[0][q.ahw(340660262)].ToString() != string.Empty)
                            {
                                rule = eventTable.Rows[0][q.ahw(340660262)].ToString().Split(',');
                            }
                            bool adjusted = false;
                            // Each pass selects rows for the current month and day, walks the
                            // runs, and leaves the last chosen day in date; nothing is added
                            // inside the loop.
                            while (true)
                            {
                                if (Convert.ToInt32(eventTable.Rows[0][q.ahw(340660244)]) == 1)
                                {
                                    if (day < 16)
                                    {
                                        // Same month-term choice as case 2: for month 8, a day
                                        // below 16 uses 19, otherwise 20.
                                        rows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12 - 1) + q.ahw(340660345) + day, q.ahw(340683121));
                                    }
                                    else
                                    {
                                        rows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12) + q.ahw(340660345) + day, q.ahw(340683121));
                                    }
                                }
                                else
                                {
                                    rows = DTBinaryFile.Select(q.ahw(340660334) + (month - 1) + q.ahw(340660315) + day, q.ahw(340683121));
                                }
                                if (Convert.ToInt32(eventTable.Rows[0][q.ahw(340660766)]) == 1)
                                {
                                    repeatFlag = 1;
                                }
                                if (rows.Length > 0)
                                {
                                    // With the repeat flag, every run is walked and each
                                    // overwrites date, so date ends as the last run's day.
                                    for (int i = 0; i < rows.Length; i++)
                                    {
                                        overlapChoice = 0;
                                        containedChoice = 0;
                                        dayShift = 0;
                                        recordIndex = Convert.ToInt32(rows[i][q.ahw(340683185)]) - 1;
                                        timeRows = DTBinaryFile.Select(q.ahw(340683085) + recordIndex);
                                        // Missing start record: the row is skipped on its own, and
                                        // date keeps its previous value.
                                        if (timeRows.Length <= 0)
                                        {
                                            continue;
                                        }
                                        angaStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
                                        date.NumToDateType(angaStart);
                                        lastIndex = 0;
                                        step = 0;
                                        for (int j = i; j < rows.Length; j++)
                                        {
                                            step++;
                                            if (Convert.ToInt32(rows[j][q.ahw(340683185)]) != recordIndex + step)
                                            {
                                                break;
                                            }
                                            lastIndex = j;
                                        }
                                        recordIndex = Convert.ToInt32(rows[lastIndex][q.ahw(340683185)]);
                                        i = lastIndex;
                                        timeRows = DTBinaryFile.Select(q.ahw(340683085) + recordIndex);
                                        if (timeRows.Length <= 0)
                                        {
                                            continue;
                                        }
                                        angaEnd = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
                                        bool handled = false;
                                        // Same day loop as case 2, including its window table and
                                        // sun times.
                                        while (true)
                                        {
                                            CurrentSunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                                            sunRise = CurrentSunRise;
                                            nextSunRise = astronomy.SunRise(CurrentSunRise + 1.5);
                                            sunSet = astronomy.SunSet(astronomy.Days(date, timeZone));
                                            daySunSet = sunSet;
                                            nextSunSet = astronomy.SunSet(sunSet + 1.0);
                                            dayMuhurta = (astronomy.TimeNum(daySunSet) - astronomy.TimeNum(sunRise)) / 15.0 / 24.0;
                                            nightMuhurta = (astronomy.TimeNum(sunRise) - astronomy.TimeNum(daySunSet) + 24.0) / 15.0 / 24.0;
                                            nextDayMuhurta = (astronomy.TimeNum(nextSunSet) - astronomy.TimeNum(nextSunRise)) / 15.0 / 24.0;
                                            nextNightMuhurta = (astronomy.TimeNum(nextSunRise) - astronomy.TimeNum(nextSunSet) + 24.0) / 15.0 / 24.0;
                                            windowStart = CurrentSunRise;
                                            if (rule.Length > 0 && rule[0] != string.Empty)
                                            {
                                                if (rule[0] == q.ahw(340681697))
                                                {
                                                    windowEnd = astronomy.SunRise(windowStart + 1.5);
                                                }
                                                else if (rule[0] == q.ahw(340681242))
                                                {
                                                    windowStart = daySunSet;
                                                    windowEnd = astronomy.SunSet(windowStart + 1.0);
                                                }
                                                else if (rule[0] == q.ahw(340682113))
                                                {
                                                    windowStart = CurrentSunRise + 0.5 - timeZone.NumToHours(CurrentSunRise) / 24.0;
                                                    windowEnd = windowStart + 1.0;
                                                }
                                                else if (rule[0] == q.ahw(340660516))
                                                {
                                                    windowStart = CurrentSunRise + 1.0 - timeZone.NumToHours(CurrentSunRise) / 24.0;
                                                    windowEnd = windowStart + 1.0;
                                                }
                                                else if (rule[0] == q.ahw(340660498))
                                                {
                                                    moonTime = astronomy.MoonRise(date);
                                                    windowStart = astronomy.Days(date, moonTime);
                                                    endDate.NumToDateType(windowStart + 1.0);
                                                    moonTime = astronomy.MoonRise(endDate);
                                                    windowEnd = astronomy.Days(endDate, moonTime);
                                                }
                                                else if (rule[0] == q.ahw(340660489))
                                                {
                                                    moonTime = astronomy.MoonSet(date);
                                                    windowStart = astronomy.Days(date, moonTime);
                                                    endDate.NumToDateType(windowStart + 1.0);
                                                    moonTime = astronomy.MoonSet(endDate);
                                                    windowEnd = astronomy.Days(endDate, moonTime);
                                                }
                                                else if (rule[0] == q.ahw(340660480))
                                                {
                                                    windowStart = sunRise + 3.0 * dayMuhurta;
                                                    windowEnd = nextSunRise;
                                                }
                                                else if (rule[0] == q.ahw(340660607))
                                                {
                                                    windowStart = sunRise + 6.0 * dayMuhurta;
                                                    windowEnd = nextSunRise + 3.0 * nextDayMuhurta;
                                                }
                                                else if (rule[0] == q.ahw(340660598))
                                                {
                                                    windowStart = sunRise + 9.0 * dayMuhurta;
                                                    windowEnd = nextSunRise + 6.0 * nextDayMuhurta;
                                                }
                                                else if (rule[0] == q.ahw(340660589))
                                                {
                                                    windowStart = sunRise + 12.0 * dayMuhurta;
                                                    windowEnd = nextSunRise + 9.0 * nextDayMuhurta;
                                                }
                                                else if (rule[0] == q.ahw(340660580))
                                                {
                                                    windowStart = sunRise + 15.0 * dayMuhurta;
                                                    windowEnd = nextSunRise + 12.0 * nextDayMuhurta;
                                                }
                                                else if (rule[0] == q.ahw(340660563))
                                                {
                                                    windowStart = daySunSet + 3.0 * nightMuhurta;
                                                    windowEnd = nextSunSet;
                                                }
                                                else if (rule[0] == q.ahw(340660554))
                                                {
                                                    windowStart = daySunSet + 6.0 * nightMuhurta;
                                                    windowEnd = nextSunSet + 3.0 * nextNightMuhurta;
                                                }
                                                else if (rule[0] == q.ahw(340660545))
                                                {
                                                    windowStart = daySunSet + 9.0 * nightMuhurta;
                                                    windowEnd = nextSunSet + 6.0 * nextNightMuhurta;
                                                }
                                                else if (rule[0] == q.ahw(340660920))
                                                {
                                                    windowStart = daySunSet + 12.0 * nightMuhurta;
                                                    windowEnd = nextSunSet + 9.0 * nextNightMuhurta;
                                                }
                                                else if (rule[0] == q.ahw(340660919))
                                                {
                                                    windowStart = daySunSet + 15.0 * nightMuhurta;
                                                    windowEnd = nextSunSet + 12.0 * nextNightMuhurta;
                                                }
                                                else if (rule[0] == q.ahw(340660910))
                                                {
                                                    windowStart = sunRise + 8.0 * dayMuhurta;
                                                    windowEnd = nextSunRise + 7.0 * nextDayMuhurta;
                                                }
                                                else if (rule[0] == q.ahw(340660891))
                                                {
                                                    windowStart = daySunSet + 8.0 * nightMuhurta;
                                                    windowEnd = nextSunSet + 7.0 * nextNightMuhurta;
                                                }
                                                else if (rule[0].Contains('+'))
                                                {
                                                    if (!rule[0].EndsWith(q.ahw(340660886)))
                                                    {
                                                        parts = rule[0].Split('+');
                                                        windowStart = CurrentSunRise + Convert.ToDouble(Convert.ToDouble(parts[1]) * 0.4) / 24.0;
                                                        windowEnd = windowStart + 1.0;
                                                    }
                                                    else if (rule[0].StartsWith(q.ahw(340660877)))
                                                    {
                                                        parts = rule[0].Split('+');
                                                        parts = parts[1].Split(' ');
                                                        windowStart = sunRise + Convert.ToDouble(parts[0]) * dayMuhurta;
                                                        windowEnd = nextSunRise + Convert.ToDouble(parts[0]) * nextDayMuhurta;
                                                    }
                                                    else if (rule[0].StartsWith(q.ahw(340660987)))
                                                    {
                                                        parts = rule[0].Split('+');
                                                        parts = parts[1].Split(' ');
                                                        windowStart = daySunSet + Convert.ToDouble(parts[0]) * nightMuhurta;
                                                        windowEnd = nextSunSet + Convert.ToDouble(parts[0]) * nextNightMuhurta;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                windowStart = CurrentSunRise;
                                                windowEnd = astronomy.SunRise(windowStart + 1.5);
                                            }
                                            if (rule.Length >= 2 && rule[1] != string.Empty)
                                            {
                                                overlapChoice = Convert.ToInt32(rule[1]);
                                            }
                                            if (rule.Length >= 3 && rule[2] != string.Empty)
                                            {
                                                containedChoice = Convert.ToInt32(rule[2]);
                                            }
                                            if (rule.Length >= 4 && rule[3] != string.Empty)
                                            {
                                                dayShift = Convert.ToInt32(rule[3]);
                                            }
                                            // Ends-before case: date + dayShift, kept in date for
                                            // the reconciliation below.
                                            if (angaStart < windowStart && angaEnd < windowEnd)
                                            {
                                                current = new DateTime(date.Year, date.Month, date.Day);
                                                current = current.AddDays(dayShift);
                                                date.Day = current.Day;
                                                date.Month = current.Month;
                                                date.Year = current.Year;
                                                handled = true;
                                                break;
                                            }
                                            if (angaStart < windowStart && angaEnd > windowEnd)
                                            {
                                                startGap = windowStart - angaStart;
                                                endGap = angaEnd - windowEnd;
                                                if (overlapChoice == 0)
                                                {
                                                    overlapChoice = 1;
                                                }
                                                if (overlapChoice > 2)
                                                {
                                                    if (overlapChoice == 3)
                                                    {
                                                        // Choices 3 and 4 here use the same margin-then-gap
                                                        // tests as case 4, with the end comparison >
                                                        // angaEnd.
                                                        if (windowStart - 3.0 * dayMuhurta > angaStart && windowEnd + 3.0 * nextDayMuhurta > angaEnd)
                                                        {
                                                            overlapChoice = 2;
                                                        }
                                                        else if (startGap > endGap)
                                                        {
                                                            overlapChoice = 1;
                                                        }
                                                        else
                                                        {
                                                            overlapChoice = 2;
                                                        }
                                                    }
                                                    else if (overlapChoice == 4)
                                                    {
                                                        if (windowStart - 3.0 * dayMuhurta > angaStart && windowEnd + 3.0 * nextDayMuhurta > angaEnd)
                                                        {
                                                            overlapChoice = 1;
                                                        }
                                                        else if (startGap < endGap)
                                                        {
                                                            overlapChoice = 2;
                                                        }
                                                        else
                                                        {
                                                            overlapChoice = 1;
                                                        }
                                                    }
                                                    else if (overlapChoice == 5)
                                                    {
                                                        if (rule[0] == q.ahw(340660480) || rule[0] == q.ahw(340660607) || rule[0] == q.ahw(340660598) || rule[0] == q.ahw(340660589) || rule[0] == q.ahw(340660580))
                                                        {
                                                            if (windowStart - 3.0 * dayMuhurta > angaStart && windowEnd + 3.0 * nextDayMuhurta > angaEnd)
                                                            {
                                                                overlapChoice = 1;
                                                            }
                                                            else
                                                            {
                                                                overlapChoice = 2;
                                                            }
                                                        }
                                                        else if (rule[0] == q.ahw(340660563) || rule[0] == q.ahw(340660554) || rule[0] == q.ahw(340660545) || rule[0] == q.ahw(340660920) || rule[0] == q.ahw(340660919))
                                                        {
                                                            if (windowStart - 3.0 * nightMuhurta > angaStart && windowEnd + 3.0 * nextNightMuhurta > angaEnd)
                                                            {
                                                                overlapChoice = 1;
                                                            }
                                                            else
                                                            {
                                                                overlapChoice = 2;
                                                            }
                                                        }
                                                        else if (rule[0] == q.ahw(340660910) || rule[0].StartsWith(q.ahw(340660877)))
                                                        {
                                                            if (windowStart - dayMuhurta > angaStart && windowEnd + nextDayMuhurta > angaEnd)
                                                            {
                                                                overlapChoice = 1;
                                                            }
                                                            else
                                                            {
                                                                overlapChoice = 2;
                                                            }
                                                        }
                                                        else if (rule[0] == q.ahw(340660891) || rule[0].StartsWith(q.ahw(340660987)))
                                                        {
                                                            if (windowStart - nightMuhurta > angaStart && windowEnd + nextNightMuhurta > angaEnd)
                                                            {
                                                                overlapChoice = 1;
                                                            }
                                                            else
                                                            {
                                                                overlapChoice = 2;
                                                            }
                                                        }
                                                    }
                                                    else if (overlapChoice == 6)
                                                    {
                                                        if (rule[0] == q.ahw(340660480) || rule[0] == q.ahw(340660607) || rule[0] == q.ahw(340660598) || rule[0] == q.ahw(340660589) || rule[0] == q.ahw(340660580))
                                                        {
                                                            if (windowStart - 3.0 * dayMuhurta < angaStart && windowEnd + 3.0 * nextDayMuhurta < angaEnd)
                                                            {
                                                                overlapChoice = 2;
                                                            }
                                                            else
                                                            {
                                                                overlapChoice = 1;
                                                            }
                                                        }
                                                        else if (rule[0] == q.ahw(340660563) || rule[0] == q.ahw(340660554) || rule[0] == q.ahw(340660545) || rule[0] == q.ahw(340660920) || rule[0] == q.ahw(340660919))
                                                        {
                                                            if (windowStart - 3.0 * nightMuhurta < angaStart && windowEnd + 3.0 * nextNightMuhurta < angaEnd)
                                                            {
                                                                overlapChoice = 2;
                                                            }
                                                            else
                                                            {
                                                                overlapChoice = 1;
                                                            }
                                                        }
                                                        else if (rule[0] == q.ahw(340660910) || rule[0].StartsWith(q.ahw(340660877)))
                                                        {
                                                            if (windowStart - dayMuhurta < angaStart && windowEnd + nextDayMuhurta < angaEnd)
                                                            {
                                                                overlapChoice = 2;
                                                            }
                                                            else
                                                            {
                                                                overlapChoice = 1;
                                                            }
                                                        }
                                                        else if (rule[0] == q.ahw(340660891) || rule[0].StartsWith(q.ahw(340660987)))
                                                        {
                                                            if (windowStart - nightMuhurta < angaStart && windowEnd + nextNightMuhurta < angaEnd)
                                                            {
                                                                overlapChoice = 2;
                                                            }
                                                            else
                                                            {
                                                                overlapChoice = 1;
                                                            }
                                                        }
                                                    }
                                                }
                                                // The covering result goes into date only.
                                                current = new DateTime(date.Year, date.Month, date.Day);
                                                current = current.AddDays(overlapChoice - 1);
                                                current = current.AddDays(dayShift);
                                                date.Day = current.Day;
                                                date.Month = current.Month;
                                                date.Year = current.Year;
                                                handled = true;
                                                break;
                                            }
                                            if (!(angaStart > windowStart) || !(angaEnd > windowEnd))
                                            {
                                                break;
                                            }
                                            current = new DateTime(date.Year, date.Month, date.Day);
                                            current = current.AddDays(1.0);
                                            date.Day = current.Day;
                                            date.Month = current.Month;
                                            date.Year = current.Year;
                                        }
                                        // The contained case likewise only updates date.
                                        if (!handled && angaStart > windowStart && angaEnd < windowEnd)
                                        {
                                            if (containedChoice == 0)
                                            {
                                                containedChoice = 1;
                                            }
                                            current = new DateTime(date.Year, date.Month, date.Day);
                                            current = current.AddDays(containedChoice - 1);
                                            current = current.AddDays(dayShift);
                                            date.Day = current.Day;
                                            date.Month = current.Month;
                                            date.Year = current.Year;
                                        }
                                        // Without the repeat flag, the first run with a start
                                        // record settles date.
                                        if (repeatFlag == 0)
                                        {
                                            break;
                                        }
                                    }
                                }
                                // dayShift here is the value from the last run walked, since each
                                // run resets it from field 3. A shift of 0 or less ends the search
                                // after one pass, with date as found.
                                if (dayShift <= 0)
                                {
                                    break;
                                }
                                // Example: a shift of 3 gives extraDays 2, so a day-14 event is
                                // searched again at day 16.
                                extraDays = dayShift - 1;
                                // On the second pass the loop ends here, and the reconciliation
                                // below runs.
                                if (pass != 0)
                                {
                                    adjusted = true;
                                    break;
                                }
                                // The lookup day moves forward and wraps past 30 into the next
                                // month: day 29 with extraDays 3 becomes 32, so month 12 becomes
                                // 12 mod 12 + 1 = 1 and day becomes 32 mod 30 = 2.
                                day += extraDays;
                                if (day > 30)
                                {
                                    month = Convert.ToInt32(Astronomy.Modulo(month, 12.0)) + 1;
                                    day = Convert.ToInt32(Astronomy.Modulo(day, 30.0));
                                }
                                // firstDate holds the first pass's date, already shifted by
                                // dayShift.
                                firstDate = new DateTime(date.Year, date.Month, date.Day);
                                pass++;
                            }
                            // If the second result moved back by extraDays falls before the first
                            // result, the first result moves one day earlier, and date takes
                            // firstDate. Example: firstDate the 10th, second result the 11th,
                            // extraDays 2: the 9th is before the 10th, so the date becomes the
                            // 9th.
                            if (adjusted)
                            {
                                lastDate = new DateTime(date.Year, date.Month, date.Day);
                                if (lastDate.AddDays(-extraDays).CompareTo(firstDate) < 0)
                                {
                                    firstDate = firstDate.AddDays(-1.0);
                                }
                                date.Day = firstDate.Day;
                                date.Month = firstDate.Month;
                                date.Year = firstDate.Year;
                            }
                            // Only the single reconciled date is added, and only inside the range.
                            current = new DateTime(date.Year, date.Month, date.Day);
                            if (rangeStart.CompareTo(current) <= 0 && rangeEnd.CompareTo(current) >= 0)
                            {
                                dateText = date.DateToStr();
                                strDate.Add(count, dateText);
                                count++;
                            }
                            if (eventTable.Rows[0][q.ahw(340660266)].ToString() != string.Empty)
                            {
                                RestoreTimeZone();
                            }
                            break;
                        }
                    // Case 9 walks the range looking for the transits to 40 and 53.33 degrees from
                    // CalcDegreePanchang's selector 2, the bounds of number 4 in the nakshatra
                    // formula, and picks a day for each span from the window, overlapChoice or
                    // containedChoice. After each span it jumps 20 days on, until a span starts at
                    // or after the range end.
                    case 9:
                        {
                            date.Day = rangeStart.Day;
                            date.Month = rangeStart.Month;
                            date.Year = rangeStart.Year;
                            endDate.Day = rangeEnd.Day;
                            endDate.Month = rangeEnd.Month;
                            endDate.Year = rangeEnd.Year;
                            // endDayNumber is the range end as a day number, compared with each
                            // transit to stop the outer loop.
                            double endDayNumber = astronomy.Days(endDate, timeZone);
                            double transitEnd = 0.0;
                            repeatFlag = 0;
                            rule = new string[1]
                            {
                                string.Empty
                            };
                            placeParts = new string[1]
                            {
                                string.Empty
                            };
                            dayShift = 0;
                            overlapChoice = 0;
                            containedChoice = 0;
                            tithiValue = 0.0;
                            query = q.ahw(340661181) + eventID + q.ahw(340661134);
                            eventTable.Rows.Clear();
                            eventTable = DBModule.GetDataTable(query, q.ahw(340677789), true);
                            if (eventTable.Rows[0][q.ahw(340660266)].ToString() != string.Empty)
                            {
                                placeParts = eventTable.Rows[0][q.ahw(340660266)].ToString().Split(new string[1]
                                {
                                    placeSeparator
                                }, StringSplitOptions.None);
                                ChanageTimeZone(placeParts[2], placeParts[3], placeParts[4]);
                            }
                            if (eventTable.Rows[0][q.ahw(340660262)].ToString() != string.Empty)
                            {
                                rule = eventTable.Rows[0][q.ahw(340660262)].ToString().Split(',');
                            }
                            if (Convert.ToInt32(eventTable.Rows[0][q.ahw(340660766)]) == 1)
                            {
                                repeatFlag = 1;
                            }
                            while (true)
                            {
                                // If the number at today's sunrise is already 4, the search start
                                // moves three days back, so that the 40-degree transit is searched
                                // from before the span began.
                                sunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                                moonDegree = astronomy.CalcDegreePanchang(2, sunRise);
                                nakshatra = (byte)(Math.Floor(Astronomy.Modulo(moonDegree, 360.0) * 3.0 / 40.0) + 1.0);
                                if (nakshatra == 4)
                                {
                                    current = new DateTime(date.Year, date.Month, date.Day);
                                    current = current.AddDays(-3.0);
                                    date.Day = current.Day;
                                    date.Month = current.Month;
                                    date.Year = current.Year;
                                }
                                sunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                                nakshatra = 3;
                                transit = Astronomy.Modulo(nakshatra, 27.0);
                                // transit is the instant for 3 × 40 / 3 = 40 degrees, and
                                // transitEnd the instant for 4 × 40 / 3 = 53.33 degrees, both
                                // searched from the same sunrise.
                                transit = CalculateTransit(sunRise, transit * 40.0 / 3.0, 2, 1);
                                transitEnd = Astronomy.Modulo(nakshatra + 1, 27.0);
                                transitEnd = CalculateTransit(sunRise, transitEnd * 40.0 / 3.0, 2, 1);
                                // The first window is built around the sunrise of the transit
                                // instant; later passes use the sunrise of date instead.
                                CurrentSunRise = astronomy.SunRise(transit);
                                bool handled = false;
                                while (true)
                                {
                                    sunRise = CurrentSunRise;
                                    nextSunRise = astronomy.SunRise(CurrentSunRise + 1.5);
                                    // Sunset here is looked up from CurrentSunRise, not from date.
                                    sunSet = astronomy.SunSet(CurrentSunRise);
                                    daySunSet = sunSet;
                                    nextSunSet = astronomy.SunSet(sunSet + 1.0);
                                    dayMuhurta = (astronomy.TimeNum(daySunSet) - astronomy.TimeNum(sunRise)) / 15.0 / 24.0;
                                    nightMuhurta = (astronomy.TimeNum(sunRise) - astronomy.TimeNum(daySunSet) + 24.0) / 15.0 / 24.0;
                                    nextDayMuhurta = (astronomy.TimeNum(nextSunSet) - astronomy.TimeNum(nextSunRise)) / 15.0 / 24.0;
                                    nextNightMuhurta = (astronomy.TimeNum(nextSunRise) - astronomy.TimeNum(nextSunSet) + 24.0) / 15.0 / 24.0;
                                    windowStart = CurrentSunRise;
                                    if (rule.Length > 0 && rule[0] != string.Empty)
                                    {
                                        if (rule[0] == q.ahw(340681697))
                                        {
                                            // In this case this code's window starts at the
                                            // sunrise after CurrentSunRise and runs to the sunrise
                                            // after that.
                                            windowStart = astronomy.SunRise(CurrentSunRise + 1.5);
                                            windowEnd = astronomy.SunRise(windowStart + 1.5);
                                        }
                                        else if (rule[0] == q.ahw(340681242))
                                        {
                                            windowStart = daySunSet;
                                            windowEnd = astronomy.SunSet(windowStart + 1.0);
                                        }
                                        else if (rule[0] == q.ahw(340682113))
                                        {
                                            windowStart = CurrentSunRise + 0.5 - timeZone.NumToHours(CurrentSunRise) / 24.0;
                                            windowEnd = windowStart + 1.0;
                                        }
                                        else if (rule[0] == q.ahw(340660516))
                                        {
                                            windowStart = CurrentSunRise + 1.0 - timeZone.NumToHours(CurrentSunRise) / 24.0;
                                            windowEnd = windowStart + 1.0;
                                        }
                                        else if (rule[0] == q.ahw(340660498))
                                        {
                                            moonTime = astronomy.MoonRise(date);
                                            windowStart = astronomy.Days(date, moonTime);
                                            endDate.NumToDateType(windowStart + 1.0);
                                            moonTime = astronomy.MoonRise(endDate);
                                            windowEnd = astronomy.Days(endDate, moonTime);
                                        }
                                        else if (rule[0] == q.ahw(340660489))
                                        {
                                            moonTime = astronomy.MoonSet(date);
                                            windowStart = astronomy.Days(date, moonTime);
                                            endDate.NumToDateType(windowStart + 1.0);
                                            moonTime = astronomy.MoonSet(endDate);
                                            windowEnd = astronomy.Days(endDate, moonTime);
                                        }
                                        else if (rule[0] == q.ahw(340660480))
                                        {
                                            windowStart = sunRise + 3.0 * dayMuhurta;
                                            windowEnd = nextSunRise;
                                        }
                                        else if (rule[0] == q.ahw(340660607))
                                        {
                                            windowStart = sunRise + 6.0 * dayMuhurta;
                                            windowEnd = nextSunRise + 3.0 * nextDayMuhurta;
                                        }
                                        else if (rule[0] == q.ahw(340660598))
                                        {
                                            windowStart = sunRise + 9.0 * dayMuhurta;
                                            windowEnd = nextSunRise + 6.0 * nextDayMuhurta;
                                        }
                                        else if (rule[0] == q.ahw(340660589))
                                        {
                                            windowStart = sunRise + 12.0 * dayMuhurta;
                                            windowEnd = nextSunRise + 9.0 * nextDayMuhurta;
                                        }
                                        else if (rule[0] == q.ahw(340660580))
                                        {
                                            windowStart = sunRise + 15.0 * dayMuhurta;
                                            windowEnd = nextSunRise + 12.0 * nextDayMuhurta;
                                        }
                                        else if (rule[0] == q.ahw(340660563))
                                        {
                                            windowStart = daySunSet + 3.0 * nightMuhurta;
                                            windowEnd = nextSunSet;
                                        }
                                        else if (rule[0] == q.ahw(340660554))
                                        {
                                            windowStart = daySunSet + 6.0 * nightMuhurta;
                                            windowEnd = nextSunSet + 3.0 * nextNightMuhurta;
                                        }
                                        else if (rule[0] == q.ahw(340660545))
                                        {
                                            windowStart = daySunSet + 9.0 * nightMuhurta;
                                            windowEnd = nextSunSet + 6.0 * nextNightMuhurta;
                                        }
                                        else if (rule[0] == q.ahw(340660920))
                                        {
                                            windowStart = daySunSet + 12.0 * nightMuhurta;
                                            windowEnd = nextSunSet + 9.0 * nextNightMuhurta;
                                        }
                                        else if (rule[0] == q.ahw(340660919))
                                        {
                                            windowStart = daySunSet + 15.0 * nightMuhurta;
                                            windowEnd = nextSunSet + 12.0 * nextNightMuhurta;
                                        }
                                        else if (rule[0] == q.ahw(340660910))
                                        {
                                            windowStart = sunRise + 8.0 * dayMuhurta;
                                            windowEnd = nextSunRise + 7.0 * nextDayMuhurta;
                                        }
                                        else if (rule[0] == q.ahw(340660891))
                                        {
                                            windowStart = daySunSet + 8.0 * nightMuhurta;
                                            windowEnd = nextSunSet + 7.0 * nextNightMuhurta;
                                        }
                                        else if (rule[0].Contains('+'))
                                        {
                                            if (!rule[0].EndsWith(q.ahw(340660886)))
                                            {
                                                parts = rule[0].Split('+');
                                                windowStart = CurrentSunRise + Convert.ToDouble(Convert.ToDouble(parts[1]) * 0.4) / 24.0;
                                                windowEnd = windowStart + 1.0;
                                            }
                                            else if (rule[0].StartsWith(q.ahw(340660877)))
                                            {
                                                parts = rule[0].Split('+');
                                                parts = parts[1].Split(' ');
                                                windowStart = sunRise + Convert.ToDouble(parts[0]) * dayMuhurta;
                                                windowEnd = nextSunRise + Convert.ToDouble(parts[0]) * nextDayMuhurta;
                                            }
                                            else if (rule[0].StartsWith(q.ahw(340660987)))
                                            {
                                                parts = rule[0].Split('+');
                                                parts = parts[1].Split(' ');
                                                windowStart = daySunSet + Convert.ToDouble(parts[0]) * nightMuhurta;
                                                windowEnd = nextSunSet + Convert.ToDouble(parts[0]) * nextNightMuhurta;
                                            }
                                        }
                                    }
                                    // Optional fields, checked for empty, as in case 2.
                                    if (rule.Length >= 2 && rule[1] != string.Empty)
                                    {
                                        overlapChoice = Convert.ToInt32(rule[1]);
                                    }
                                    if (rule.Length >= 3 && rule[2] != string.Empty)
                                    {
                                        containedChoice = Convert.ToInt32(rule[2]);
                                    }
                                    if (rule.Length >= 4 && rule[3] != string.Empty)
                                    {
                                        dayShift = Convert.ToInt32(rule[3]);
                                    }
                                    // Ends-before case for the span: the day is taken from
                                    // windowStart, not from date, plus dayShift.
                                    if (transit < windowStart && transitEnd < windowEnd)
                                    {
                                        date.NumToDateType(windowStart);
                                        current = new DateTime(date.Year, date.Month, date.Day);
                                        current = current.AddDays(dayShift);
                                        date.Day = current.Day;
                                        date.Month = current.Month;
                                        date.Year = current.Year;
                                        if (rangeStart.CompareTo(current) <= 0 && rangeEnd.CompareTo(current) >= 0)
                                        {
                                            dateText = date.DateToStr();
                                            strDate.Add(count, dateText);
                                            count++;
                                        }
                                        handled = true;
                                        break;
                                    }
                                    // The inner loop moves on while the span starts and ends after
                                    // the window, and the next window is built from date's
                                    // sunrise.
                                    if (!(transit > windowStart) || !(transitEnd > windowEnd))
                                    {
                                        break;
                                    }
                                    current = new DateTime(date.Year, date.Month, date.Day);
                                    current = current.AddDays(1.0);
                                    date.Day = current.Day;
                                    date.Month = current.Month;
                                    date.Year = current.Year;
                                    CurrentSunRise = astronomy.SunRise(astronomy.Days(date, timeZone));
                                }
                                if (!handled)
                                {
                                    // Span inside the window: the day of the transit's sunrise
                                    // plus containedChoice - 1 and dayShift.
                                    if (transit > windowStart && transitEnd < windowEnd)
                                    {
                                        if (containedChoice == 0)
                                        {
                                            containedChoice = 1;
                                        }
                                        sunRise = astronomy.SunRise(transit);
                                        date.NumToDateType(sunRise);
                                        current = new DateTime(date.Year, date.Month, date.Day);
                                        current = current.AddDays(containedChoice - 1);
                                        current = current.AddDays(dayShift);
                                        date.Day = current.Day;
                                        date.Month = current.Month;
                                        date.Year = current.Year;
                                        if (rangeStart.CompareTo(current) <= 0 && rangeEnd.CompareTo(current) >= 0)
                                        {
                                            dateText = date.DateToStr();
                                            strDate.Add(count, dateText);
                                            count++;
                                        }
                                    }
                                    else if (transit < windowStart && transitEnd > windowEnd)
                                    {
                                        // Span covering the window: the transit's sunrise day plus
                                        // overlapChoice - 1 and dayShift. Choices above 2 are not
                                        // mapped in this case and are used as they stand.
                                        if (overlapChoice == 0)
                                        {
                                            overlapChoice = 1;
                                        }
                                        sunRise = astronomy.SunRise(transit);
                                        date.NumToDateType(sunRise);
                                        current = new DateTime(date.Year, date.Month, date.Day);
                                        current = current.AddDays(overlapChoice - 1);
                                        current = current.AddDays(dayShift);
                                        date.Day = current.Day;
                                        date.Month = current.Month;
                                        date.Year = current.Year;
                                        if (rangeStart.CompareTo(current) <= 0 && rangeEnd.CompareTo(current) >= 0)
                                        {
                                            dateText = date.DateToStr();
                                            strDate.Add(count, dateText);
                                            count++;
                                        }
                                    }
                                }
                                // The outer loop ends once a transit is at or after the range end;
                                // otherwise it jumps 20 days past the current date and searches
                                // again.
                                if (!(transit < endDayNumber))
                                {
                                    break;
                                }
                                current = new DateTime(date.Year, date.Month, date.Day);
                                current = current.AddDays(20.0);
                                date.Day = current.Day;
                                date.Month = current.Month;
                                date.Year = current.Year;
                            }
                            if (eventTable.Rows[0][q.ahw(340660266)].ToString() != string.Empty)
                            {
                                RestoreTimeZone();
                            }
                            break;
                        }
                }
            }
            catch (Exception)
            {
            }
            // Reached after any case and after the catch has swallowed an exception. strDate then
            // holds the dates added before the failure, and count matches them.
            return count;
        }
    }
}

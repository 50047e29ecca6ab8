/*
 * Works out the days on which one festival event falls in twenty consecutive year-long windows.
 * Each day is stored as a date string in a Hashtable under keys 0, 1, 2…, and the count is
 * returned. PanchangFestivalWise calls FillBinaryData for each window, then switches on the event
 * category. Depending on the case it places a fixed date, compares tithi spans read from
 * DTBinaryFile with a daily window built by ApplyIterationRule or by inline rule branches, or
 * searches nakshatra and sun transits. CurrentSunrise, the StringPathak setting and the global
 * ayanamsa are shared state that the steps set, read and restore in order.
 */
using System;
using System.Linq;
using System.Data;
using System.Collections;

namespace DallaRa
{
    public partial class Panchang
    {
        #region Festival Wise

        /// <summary>
        /// Sun times of one day and of the day after, held as day numbers, plus the fifteenth-part
        /// spans of day and night derived from them; GetDayTimes fills every field and the rule
        /// windows are built from these values.
        /// </summary>
        private class DayTimes
        {
            public double Sunrise;
            public double NextSunrise;
            public double Sunset;
            public double NextSunset;
            /// <summary>
            /// One fifteenth of the span from Sunrise to Sunset, as a fraction of a day; windows
            /// such as Sunrise + 3 × DayPart step through the day in these units.
            /// </summary>
            public double DayPart;
            /// <summary>
            /// One fifteenth of the span from Sunset to the next clock sunrise, also as a fraction
            /// of a day; NextDayPart and NextNightPart are the same spans for the following day.
            /// </summary>
            public double NightPart;
            public double NextDayPart;
            public double NextNightPart;
        }

        /// <summary>
        /// Fills strDate with keys 0, 1, 2… in the order dates are found and returns how many were
        /// added. eventVal carries a month times 100 plus a day. eventCat picks one of the cases 1
        /// to 9, and any other value adds nothing. eventID selects the tblEvent row whose settings
        /// and comma-separated rule list drive the tithi cases. An exception anywhere ends the
        /// whole run; entries stored before it stay in strDate and their count is returned.
        /// </summary>
        public int PanchangFestivalWise(DtType piday, double eventVal, int eventCat, int eventID, String eventText, out Hashtable strDate)
        {
            strDate = new Hashtable();
            int piRetVal = 0;
            TmType TzUTC = new TmType();
            // TzUTC is parsed once from kFestivalTimeZone and passed to every Days call in this
            // method, so dates and sunrises below are reckoned in that zone.
            TzUTC.StrToTmType(kFestivalTimeZone);

            try
            {
                //sunrise at user location on desired day
                Astronomy pilastro = new Astronomy();
                double pidSr = pilastro.SunRise(pilastro.Days(piday, TzUTC));

                //sunrise at the festival place
                string pilSqlCmd = "Select L1,L2 from Places Where PlaceId = " + gDefaultPlace;
                // The scalar read from the place row is converted to a double and used as the day
                // number handed to SunRise; a failed lookup or conversion throws into the catch at
                // the end and the method returns 0.
                double pidFsr = Convert.ToDouble(DBModule.GetExecuteScalar(pilSqlCmd, SqlitePath, true));
                pidFsr = pilastro.SunRise(pidFsr);
                // Work goes on only when the first sunrise is not earlier than the place sunrise
                // and, in the next check, not later than the event-location sunrise; otherwise 0
                // is returned with strDate empty.
                if (pidSr < pidFsr)
                {
                    return piRetVal;
                }

                //sunrise in festival time zone
                pilSqlCmd = "Select Latitude, Longitude from tblevent where EventID = " + eventID;
                double pidtzsr = Convert.ToDouble(DBModule.GetExecuteScalar(pilSqlCmd, SqlitePath, true));
                pidtzsr = pilastro.SunRise(pidtzsr);
                if (pidSr > pidtzsr)
                {
                    return piRetVal;
                }

                DtType evtDate = new DtType();
                DtType endDay;
                DateTime bufferStart, bufferEnd, yearStart, yearEnd, tempDate;

                // Global limits are set before any year is processed; Lmt1 is held 2000 below Lmt.
                GlobalFunction.Lmt = 12964;
                GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;

                DayTimes day = new DayTimes();
                double windowStart = 0, windowEnd = 0, tithiStart = 0, tithiEnd = 0, adjStart = 0, adjEnd = 0;
                string[] rules = null;
                // These counters are reset per case and per tithi run. The exception is repeatAll,
                // declared once for all years, which case 2 sets to 1 when CustomAyanamsaVal is 1
                // and case 8 clears first.
                Int32 tithiSNo = 0, addDays = 0, overlapDay = 0, missingDay = 0, repeatAll = 0;
                DataTable eventTable;
                DataRow[] tithiRows, piRows;

                FestivalCounter = 0;

                // startDay is a separate copy built from the date string, so the loop bound
                // startDay.Year stays fixed while the loop body overwrites piday.Year on every
                // pass.
                DtType startDay = new DtType();
                startDay.StrToDtType(piday.DateToStr());
                // eventVal holds month × 100 + day: 1015 gives evtMonthNum 10 and evtDateNum 15.
                Int32 evtMonthNum = Convert.ToInt32(Math.Floor(eventVal / 100));
                Int32 evtDateNum = Convert.ToInt32(eventVal % 100);

                // Twenty year windows are processed, each opening on day 1 of piday's month;
                // results of every window go into the same strDate with continuing keys.
                for (int year = startDay.Year; year < startDay.Year + 20; year++)
                {
                    piday.Year = year;
                    evtDate.Day = 1;
                    evtDate.Month = piday.Month;
                    evtDate.Year = piday.Year;
                    // Window for this year: piday in March 2024 gives yearStart 1 March 2024 and
                    // yearEnd 28 February 2025. It also gives a buffer from 28 February 2024 to 3
                    // March 2025, two days wider at each end.
                    tempDate = new DateTime(evtDate.Year, evtDate.Month, evtDate.Day);
                    bufferStart = tempDate.AddDays(-2);
                    bufferEnd = tempDate.AddYears(1).AddDays(2);
                    yearStart = tempDate;
                    yearEnd = tempDate.AddYears(1).AddDays(-1);
                    // evtDate and endDay briefly carry the buffer ends for FillBinaryData; each
                    // case then sets evtDate to its own starting point.
                    SetDate(ref evtDate, bufferStart);
                    endDay = new DtType();
                    SetDate(ref endDay, bufferEnd);
                    // The buffered range goes to FillBinaryData before the switch, whose tithi
                    // lookups query DTBinaryFile for this year.
                    FillBinaryData(evtDate, endDay);

                    switch (eventCat)
                    {
                        case 1:
                            {
                                //fixed date in the calendar
                                evtDate.Month = Convert.ToInt32(Math.Floor(eventVal / 100));
                                evtDate.Day = Convert.ToInt32(eventVal % 100);
                                evtDate.Year = piday.Year;
                                // The month and day are tried in the window's first year and, when
                                // that date is out of range, in the next year. With a
                                // March-to-February window, eventVal 115 gives 15 January 2024,
                                // which is outside, and then 15 January 2025, which is inside.
                                if (!AddIfInRange(evtDate, yearStart, yearEnd, strDate, ref piRetVal))
                                {
                                    evtDate.Year = piday.Year + 1;
                                    AddIfInRange(evtDate, yearStart, yearEnd, strDate, ref piRetVal);
                                }
                                break;
                            }
                        case 2:
                            {
                                //tithi in a lunar month
                                rules = new string[] { string.Empty };
                                addDays = 0;
                                overlapDay = 0;
                                missingDay = 0;
                                // LoadEventRow also applies the event's Samvatsara setting through
                                // StringPathak, which RestoreSamvatsara undoes after all runs of
                                // this year.
                                eventTable = LoadEventRow(eventID, ref rules);
                                string rule = rules[0];
                                // Rows for this lunar month and tithi day, ordered by
                                // TithiSortOrder; with DDScenario 1 the Paksha column is filtered
                                // too, as worked out in SelectTithiRows.
                                tithiRows = SelectTithiRows(eventTable, evtMonthNum, evtDateNum, string.Empty);
                                // With CustomAyanamsaVal 1 every run of matching rows produces a
                                // date; otherwise the loop stops after the first run whose start
                                // and end lookups both succeed.
                                if (Convert.ToInt32(eventTable.Rows[0]["CustomAyanamsaVal"]) == 1)
                                {
                                    repeatAll = 1;
                                }

                                // Each pass handles one run of rows with consecutive Tithi SNo
                                // values; rowIdx is advanced to the run's last row inside the
                                // body.
                                for (int rowIdx = 0; rowIdx < tithiRows.Length; rowIdx++)
                                {
                                    // The rule values are reset per run so one run's adjustments
                                    // do not carry into the next; ParseRuleDays refills them from
                                    // the list on each window pass.
                                    overlapDay = 0;
                                    missingDay = 0;
                                    addDays = 0;
                                    // The start time comes from the row whose RTSNo is one below
                                    // the run's first serial, and the end time from the row whose
                                    // RTSNo equals the run's last serial. A run with serials 41
                                    // and 42 reads the TithiStart of RTSNo 40 and of RTSNo 42.
                                    tithiSNo = SerialOf(tithiRows[rowIdx]) - 1;
                                    // When either lookup finds no row the run is skipped without a
                                    // date.
                                    if (!TryGetTithiStart(tithiSNo, ref tithiStart))
                                    {
                                        continue;
                                    }
                                    evtDate.NumToDateType(tithiStart);
                                    // LastConsecutive receives the serial of rows[rowIdx] itself,
                                    // so the first row always matches and the result is at least
                                    // rowIdx.
                                    int lastIndex = LastConsecutive(tithiRows, rowIdx, tithiSNo + 1);
                                    tithiSNo = SerialOf(tithiRows[lastIndex]);
                                    // Moving rowIdx to the run's last row makes the for-increment
                                    // resume at the first row after the run.
                                    rowIdx = lastIndex;
                                    if (!TryGetTithiStart(tithiSNo, ref tithiEnd))
                                    {
                                        continue;
                                    }

                                    // Each pass builds the rule window for evtDate and compares it
                                    // with the tithi span. The pass ends on a decision, or moves
                                    // evtDate a day forward when the tithi both starts and ends
                                    // after the window.
                                    while (true)
                                    {
                                        // ComputeDay sets CurrentSunrise as a side effect, which
                                        // windowStart reads on the next line and the default
                                        // branches below reuse.
                                        day = ComputeDay(pilastro, evtDate, TzUTC);
                                        windowStart = CurrentSunrise;
                                        // Rules missing from IsAdjustedRule get their window from
                                        // ApplyIterationRule, and DBUTC, FAHOEV, DD2, FD3 and
                                        // DD3PNEPCALL get theirs inline. The other adjusted rules
                                        // and an empty rule fall to the sunrise-to-next-sunrise
                                        // default.
                                        if (rules.Length > 0 && rule != string.Empty && !IsAdjustedRule(rule))
                                        {
                                            // sunsetMovesStart is true here, so a Sunset rule
                                            // opens the window at this day's sunset rather than at
                                            // sunrise.
                                            ApplyIterationRule(pilastro, TzUTC, evtDate, day, rule, true, false, false, ref windowStart, ref windowEnd);
                                        }
                                        else if (rule == "DBUTC" || rule == "FAHOEV")
                                        {
                                            // A one-day window that opens one day after sunrise,
                                            // less the zone offset in hours converted to days.
                                            windowStart = CurrentSunrise + 1d - TzUTC.NumToHours(CurrentSunrise) / 24d;
                                            windowEnd = windowStart + 1d;
                                        }
                                        else if (rule == "DD2")
                                        {
                                            // DD2 runs from three NightParts after sunset to the
                                            // next sunset.
                                            windowStart = day.Sunset + 3d * day.NightPart;
                                            windowEnd = day.NextSunset;
                                        }
                                        else if (rule == "FD3")
                                        {
                                            // FD3 runs from twelve DayParts after sunrise to nine
                                            // NextDayParts after the next sunrise; DD3PNEPCALL
                                            // below uses nine and six.
                                            windowStart = day.Sunrise + 12d * day.DayPart;
                                            windowEnd = day.NextSunrise + 9d * day.NextDayPart;
                                        }
                                        else if (rule == "DD3PNEPCALL")
                                        {
                                            windowStart = day.Sunrise + 9d * day.DayPart;
                                            windowEnd = day.NextSunrise + 6d * day.NextDayPart;
                                        }
                                        else
                                        {
                                            // Default window: this sunrise up to the next one,
                                            // which SunRise of a time 1.5 days later yields;
                                            // GetDayTimes uses the same idiom for NextSunrise.
                                            windowStart = CurrentSunrise;
                                            windowEnd = pilastro.SunRise(windowStart + 1.5);
                                        }
                                        // Parsed on every pass; list entries that are missing or
                                        // empty leave the values reset at the top of the run.
                                        ParseRuleDays(rules, ref overlapDay, ref missingDay, ref addDays);

                                        //tithi started before the window and ends inside it
                                        if (tithiStart < windowStart && tithiEnd < windowEnd)
                                        {
                                            // Case A, where the tithi began before the window and
                                            // ends before it closes. Each rule branch here only
                                            // raises or lowers addDays or moves evtDate; the
                                            // shared step after the chain applies addDays and
                                            // stores the date.
                                            if (rule == "DD2")
                                            {
                                                // DD2 looks at the next tithi day of the same month.
                                                // GetTithiSpan overwrites tithiSNo with that run's
                                                // last serial and fills adjStart and adjEnd with its
                                                // span.
                                                piRows = SelectTithiRows(eventTable, evtMonthNum, evtDateNum + 1, string.Empty);
                                                if (piRows.Length > 0)
                                                {
                                                    GetTithiSpan(piRows, ref tithiSNo, ref adjStart, ref adjEnd);
                                                    // A day is added when this tithi ends later than
                                                    // 0.4375 after the sunrise following evtDate's
                                                    // sunrise, and the next tithi's span is longer than
                                                    // this one's.
                                                    if (tithiEnd > pilastro.SunRise(pilastro.SunRise(pilastro.Days(evtDate, TzUTC)) + 1.5) + 0.4375 && adjEnd - adjStart > tithiEnd - tithiStart)
                                                    {
                                                        addDays++;
                                                    }
                                                }
                                            }
                                            else if (rule == "DD3PNEPCALL")
                                            {
                                                piRows = SelectTithiRows(eventTable, evtMonthNum, evtDateNum - 1, string.Empty);
                                                // DD3PNEPCALL lowers addDays through
                                                // ShiftForPrecedingNakshatra when the 22 × 40/3
                                                // degree transit falls between the previous tithi
                                                // day's start and this tithi's start.
                                                ShiftForPrecedingNakshatra(pilastro, TzUTC, piRows, ref evtDate, ref tithiSNo, ref adjStart, tithiStart, ref addDays);
                                            }
                                            else if (rule == "DD3PNEP")
                                            {
                                                // DD3PNEP moves back a day when the tithi ends
                                                // before one DayPart has passed after evtDate's
                                                // sunrise.
                                                if (tithiEnd < pilastro.SunRise(pilastro.Days(evtDate, TzUTC)) + day.DayPart)
                                                {
                                                    addDays += -1;
                                                }
                                            }
                                            else if (rule == "DD3CSRPE")
                                            {
                                                piRows = SelectTithiRows(eventTable, evtMonthNum, evtDateNum + 1, string.Empty);
                                                if (piRows.Length > 0)
                                                {
                                                    GetTithiSpan(piRows, ref tithiSNo, ref adjStart, ref adjEnd);
                                                    double sunrise = pilastro.SunRise(pilastro.Days(evtDate, TzUTC));
                                                    // DD3CSRPE moves back a day when the next tithi
                                                    // day's span starts after evtDate's sunrise and ends
                                                    // before the following sunrise.
                                                    if (adjStart > sunrise && adjEnd < pilastro.SunRise(sunrise + 1.5))
                                                    {
                                                        addDays += -1;
                                                    }
                                                }
                                            }
                                            else if (rule == "FD3")
                                            {
                                                byte nakStart = NakshatraAt(pilastro, windowStart);
                                                byte nakEnd = NakshatraAt(pilastro, windowEnd);
                                                // FD3 adds a day when the tithi runs past three
                                                // NextDayParts after the next sunrise and the window
                                                // closes in segment 22 after opening in another.
                                                if (tithiStart < windowStart && tithiEnd > pilastro.SunRise(pilastro.SunRise(pilastro.Days(evtDate, TzUTC)) + 1.5) + 3d * day.NextDayPart && nakEnd == 22 && nakStart != nakEnd)
                                                {
                                                    addDays++;
                                                }
                                            }
                                            else if (rule == Ka)
                                            {
                                                // The rule equal to Ka moves back a day when the
                                                // tithi ends within three DayParts of the window
                                                // start; D12 below does the same with twelve.
                                                if (tithiEnd < windowStart + 3d * day.DayPart)
                                                {
                                                    addDays += -1;
                                                }
                                            }
                                            else if (rule == "D12")
                                            {
                                                if (tithiEnd < windowStart + 12d * day.DayPart)
                                                {
                                                    addDays += -1;
                                                }
                                            }
                                            else if (rule == "FEVEN")
                                            {
                                                // FEVEN adds a day when NakshatraAt gives 8 at the
                                                // window's end.
                                                if (NakshatraAt(pilastro, windowEnd) == 8)
                                                {
                                                    addDays++;
                                                }
                                            }
                                            else if (rule == "FAHOEV")
                                            {
                                                byte nakStart = NakshatraAt(pilastro, tithiStart);
                                                byte nakEnd = NakshatraAt(pilastro, tithiEnd);
                                                // FAHOEV moves evtDate through MoveToNakshatraThree
                                                // when either end of the tithi lies in segment 4;
                                                // addDays keeps its listed value.
                                                if (nakStart == 4 || nakEnd == 4)
                                                {
                                                    MoveToNakshatraThree(pilastro, TzUTC, ref evtDate, tithiStart, tithiEnd);
                                                }
                                            }
                                            else if (rule == "DTRIAG")
                                            {
                                                // DTRIAG selects next-day rows narrowed by
                                                // kPreviousTithiFilter, followed by one less than
                                                // the current run's last serial, appended after the
                                                // Day clause in SelectTithiRows.
                                                piRows = SelectTithiRows(eventTable, evtMonthNum, evtDateNum + 1, kPreviousTithiFilter + (tithiSNo - 1));
                                                if (piRows.Length > 0)
                                                {
                                                    GetTithiSpan(piRows, ref tithiSNo, ref adjStart, ref adjEnd);
                                                    double nextSunrise = pilastro.SunRise(pilastro.SunRise(adjStart) + 1.5);
                                                    // A day is subtracted when the tithi ends less than
                                                    // 0.016666666666666666 after the window start. It is
                                                    // also subtracted when the next tithi ends before
                                                    // the sunrise after the day on which that tithi
                                                    // starts.
                                                    if (tithiEnd < windowStart + 0.016666666666666666 || adjEnd < nextSunrise)
                                                    {
                                                        addDays += -1;
                                                    }
                                                }
                                            }
                                            else if (LateRuleNakshatra(rule) > 0)
                                            {
                                                // DRI to DRIV give 18 to 21 as the n in the n × 40/3
                                                // degree target. IsLateNakshatraTransit moves
                                                // evtDate to that transit's sunrise day and reports
                                                // whether the transit came late, which adds a day.
                                                if (IsLateNakshatraTransit(pilastro, TzUTC, ref evtDate, LateRuleNakshatra(rule)))
                                                {
                                                    addDays++;
                                                }
                                            }

                                            // addDays, net of the branch adjustments, is applied
                                            // on top of any move a branch made. The break leaves
                                            // the window loop, and the inside-window test after it
                                            // cannot match because tithiStart is before
                                            // windowStart.
                                            ShiftDate(ref evtDate, addDays);
                                            AddIfInRange(evtDate, yearStart, yearEnd, strDate, ref piRetVal);
                                            break;
                                        }

                                        //tithi covers the whole window
                                        if (tithiStart < windowStart && tithiEnd > windowEnd)
                                        {
                                            // Case B, where the tithi covers the whole window:
                                            // overlapDay 1 keeps evtDate and 2 moves a day on.
                                            // List values 3 to 6 are modes that ResolveOverlapDay
                                            // can turn into 1 or 2, and the rule branches below
                                            // may then override the result.
                                            if (overlapDay == 0)
                                            {
                                                overlapDay = 1;
                                            }
                                            if (overlapDay > 2)
                                            {
                                                // endBefore is true here, so the muhurta tests in
                                                // ResolveOverlapDay require the widened window end
                                                // to fall before tithiEnd.
                                                overlapDay = ResolveOverlapDay(overlapDay, rule, windowStart, windowEnd, tithiStart, tithiEnd, day, true, true);
                                            }

                                            if (rule == "DD3CSRPE")
                                            {
                                                piRows = SelectTithiRows(eventTable, evtMonthNum, evtDateNum + 1, string.Empty);
                                                if (piRows.Length > 0)
                                                {
                                                    GetTithiSpan(piRows, ref tithiSNo, ref adjStart, ref adjEnd);
                                                    double sunrise = pilastro.SunRise(pilastro.Days(evtDate, TzUTC));
                                                    double nextSunrise = pilastro.SunRise(sunrise + 1.5);
                                                    // DD3CSRPE takes the second day when the next tithi
                                                    // day's span starts before evtDate's sunrise and
                                                    // ends before the following sunrise, or starts after
                                                    // it and ends after that sunrise.
                                                    if ((adjStart < sunrise && adjEnd < nextSunrise) || (adjStart > sunrise && adjEnd > nextSunrise))
                                                    {
                                                        overlapDay = 2;
                                                    }
                                                }
                                            }
                                            else if (rule == "DD3PNEPCALL")
                                            {
                                                piRows = SelectTithiRows(eventTable, evtMonthNum, evtDateNum - 1, string.Empty);
                                                // DD3PNEPCALL first applies
                                                // ShiftForPrecedingNakshatra, which may move evtDate
                                                // and lower addDays. It then searches the 21 × 40/3
                                                // degree transit from three days before the possibly
                                                // moved evtDate.
                                                ShiftForPrecedingNakshatra(pilastro, TzUTC, piRows, ref evtDate, ref tithiSNo, ref adjStart, tithiStart, ref addDays);

                                                DtType earlier = new DtType();
                                                SetDate(ref earlier, DateAfter(evtDate, -3));
                                                double transit = CalculateTransit(pilastro.SunRise(pilastro.Days(earlier, TzUTC)), Astronomy.Modulo(21d, 27d) * 40d / 3d, 2, 1);
                                                double nextSunrise = pilastro.SunRise(pilastro.SunRise(tithiStart) + 1.5);
                                                // When that transit falls after the sunrise
                                                // following the tithi start and before the tithi
                                                // ends, evtDate becomes that sunrise's day.
                                                if (transit > nextSunrise && transit < tithiEnd)
                                                {
                                                    evtDate.NumToDateType(nextSunrise);
                                                }
                                            }
                                            else if (rule == "DBUTC")
                                            {
                                                byte nakStart = NakshatraAt(pilastro, windowStart);
                                                byte nakEnd = NakshatraAt(pilastro, windowEnd);
                                                // DBUTC keeps the first day when the window opens in
                                                // segment 4 and leaves it before closing; otherwise
                                                // the listed or resolved overlapDay stands.
                                                if (nakStart == 4 && nakStart != nakEnd)
                                                {
                                                    overlapDay = 1;
                                                }
                                            }
                                            else if (rule == "FAHOEV")
                                            {
                                                byte nakStart = NakshatraAt(pilastro, tithiStart);
                                                byte nakEnd = NakshatraAt(pilastro, tithiEnd);
                                                // When neither tithi end lies in segment 4, the
                                                // window decides: the first day if it opens in
                                                // segment 4 and leaves it, else the second.
                                                // Otherwise MoveToNakshatraThree moves evtDate and
                                                // overlapDay is kept.
                                                if (nakStart != 4 && nakEnd != 4)
                                                {
                                                    nakStart = NakshatraAt(pilastro, windowStart);
                                                    nakEnd = NakshatraAt(pilastro, windowEnd);
                                                    overlapDay = (nakStart == 4 && nakStart != nakEnd) ? 1 : 2;
                                                }
                                                else
                                                {
                                                    MoveToNakshatraThree(pilastro, TzUTC, ref evtDate, tithiStart, tithiEnd);
                                                }
                                            }
                                            else if (rule == "FD3")
                                            {
                                                byte nakStart = NakshatraAt(pilastro, windowStart);
                                                byte nakEnd = NakshatraAt(pilastro, windowEnd);
                                                // FD3 takes the second day only when the window
                                                // closes in segment 22 after opening in another.
                                                overlapDay = (nakEnd == 22 && nakStart != nakEnd) ? 2 : 1;
                                            }
                                            else if (LateRuleNakshatra(rule) > 0)
                                            {
                                                // Late rules force overlapDay 1, so only a late
                                                // transit found by IsLateNakshatraTransit moves the
                                                // date past the transit's sunrise day.
                                                overlapDay = 1;
                                                if (IsLateNakshatraTransit(pilastro, TzUTC, ref evtDate, LateRuleNakshatra(rule)))
                                                {
                                                    addDays++;
                                                }
                                            }

                                            // overlapDay 2 with addDays 0 moves evtDate one day
                                            // forward; overlapDay 1 with addDays -1 moves it one
                                            // day back.
                                            ShiftDate(ref evtDate, overlapDay - 1 + addDays);
                                            AddIfInRange(evtDate, yearStart, yearEnd, strDate, ref piRetVal);
                                            break;
                                        }

                                        // Reached when neither case A nor case B matched. The loop
                                        // stops unless the tithi both starts and ends after the
                                        // window. A tithi starting exactly at windowStart also
                                        // stops here and gets no date from the test below.
                                        if (!(tithiStart > windowStart) || !(tithiEnd > windowEnd))
                                        {
                                            break;
                                        }
                                        // The only path that repeats the loop; the next pass
                                        // rebuilds the window from the new day's sunrise.
                                        ShiftDate(ref evtDate, 1);
                                    }

                                    //tithi lies inside the window
                                    if (tithiStart > windowStart && tithiEnd < windowEnd)
                                    {
                                        // Inside-window case, where the tithi starts after the
                                        // window opens and ends before it closes. missingDay 1
                                        // keeps evtDate and 2 moves to the next day; the rule
                                        // branches can change missingDay, addDays or evtDate.
                                        if (missingDay == 0)
                                        {
                                            missingDay = 1;
                                        }
                                        if (rule == "DD3CSRPE")
                                        {
                                            piRows = SelectTithiRows(eventTable, evtMonthNum, evtDateNum + 1, string.Empty);
                                            if (piRows.Length > 0)
                                            {
                                                GetTithiSpan(piRows, ref tithiSNo, ref adjStart, ref adjEnd);
                                                double sunrise = pilastro.SunRise(pilastro.Days(evtDate, TzUTC));
                                                // DD3CSRPE moves to the second day when the next
                                                // tithi day's span covers evtDate's whole
                                                // sunrise-to-sunrise day.
                                                if (adjStart < sunrise && adjEnd > pilastro.SunRise(sunrise + 1.5))
                                                {
                                                    missingDay = 2;
                                                }
                                            }
                                        }
                                        else if (rule == "DD3PNEPCALL")
                                        {
                                            piRows = SelectTithiRows(eventTable, evtMonthNum, evtDateNum - 1, string.Empty);
                                            ShiftForPrecedingNakshatra(pilastro, TzUTC, piRows, ref evtDate, ref tithiSNo, ref adjStart, tithiStart, ref addDays);
                                        }
                                        else if (rule == "FAHOEV")
                                        {
                                            byte nakStart = NakshatraAt(pilastro, tithiStart);
                                            byte nakEnd = NakshatraAt(pilastro, tithiEnd);
                                            if (nakStart == 4 || nakEnd == 4)
                                            {
                                                MoveToNakshatraThree(pilastro, TzUTC, ref evtDate, tithiStart, tithiEnd);
                                            }
                                        }
                                        else if (LateRuleNakshatra(rule) > 0)
                                        {
                                            // Late rules reset missingDay to 1 whatever the list
                                            // says, then add a day for a late transit.
                                            missingDay = 1;
                                            if (IsLateNakshatraTransit(pilastro, TzUTC, ref evtDate, LateRuleNakshatra(rule)))
                                            {
                                                addDays++;
                                            }
                                        }
                                        // missingDay 1 with addDays 0 stores evtDate unchanged.
                                        ShiftDate(ref evtDate, missingDay - 1 + addDays);
                                        AddIfInRange(evtDate, yearStart, yearEnd, strDate, ref piRetVal);
                                    }

                                    // Without repeatAll only the first run that reached this point
                                    // gives a date.
                                    if (repeatAll == 0)
                                    {
                                        break;
                                    }
                                }
                                // Undoes the Samvatsara setting applied by LoadEventRow, once per
                                // year after all runs.
                                RestoreSamvatsara(eventTable);
                                break;
                            }
                        case 3:
                            {
                                //tithi in any month
                                rules = new string[] { string.Empty };
                                addDays = 0;
                                overlapDay = 0;
                                missingDay = 0;
                                eventTable = LoadEventRow(eventID, ref rules);
                                // Rows for this tithi day in any month through kDayFilter. Only
                                // the first run of consecutive serials is used, so this case
                                // stores at most one date per year.
                                piRows = DTBinaryFile.Select(kDayFilter + evtDateNum, TithiSortOrder);
                                if (piRows.Length > 0)
                                {
                                    tithiSNo = SerialOf(piRows[0]) - 1;
                                    if (!TryGetTithiStart(tithiSNo, ref tithiStart))
                                    {
                                        // The break here leaves the switch case and would skip the
                                        // restore at its end, so RestoreSamvatsara runs first; the
                                        // same holds below.
                                        RestoreSamvatsara(eventTable);
                                        break;
                                    }
                                    evtDate.NumToDateType(tithiStart);
                                    tithiSNo = SerialOf(piRows[LastConsecutive(piRows, 0, tithiSNo + 1)]);
                                    if (!TryGetTithiStart(tithiSNo, ref tithiEnd))
                                    {
                                        RestoreSamvatsara(eventTable);
                                        break;
                                    }

                                    while (true)
                                    {
                                        // With a rule, ComputeDay refreshes CurrentSunrise and the
                                        // day times first. sunsetMovesStart is false, so a Sunset
                                        // rule keeps the sunrise start and ends at SunSet of one
                                        // day later.
                                        if (rules.Length > 0 && rules[0] != string.Empty)
                                        {
                                            day = ComputeDay(pilastro, evtDate, TzUTC);
                                            windowStart = CurrentSunrise;
                                            ApplyIterationRule(pilastro, TzUTC, evtDate, day, rules[0], false, false, false, ref windowStart, ref windowEnd);
                                        }
                                        else
                                        {
                                            // Without a rule the window runs from evtDate's
                                            // sunrise to the next sunrise.
                                            windowStart = pilastro.SunRise(pilastro.Days(evtDate, TzUTC));
                                            windowEnd = pilastro.SunRise(windowStart + 1.5);
                                        }
                                        // List entries 2 to 4 are converted without an empty
                                        // check; an empty entry throws FormatException, which the
                                        // outer catch turns into the end of the whole computation.
                                        if (rules.Length >= 2)
                                        {
                                            overlapDay = Convert.ToInt32(rules[1]);
                                        }
                                        if (rules.Length >= 3)
                                        {
                                            missingDay = Convert.ToInt32(rules[2]);
                                        }
                                        if (rules.Length >= 4)
                                        {
                                            addDays = Convert.ToInt32(rules[3]);
                                        }

                                        // This is the same three-way test as case 2, without
                                        // rule-specific branches. A tithi ending inside the window
                                        // uses addDays, one covering it uses overlapDay - 1 +
                                        // addDays, and one inside it uses missingDay - 1 +
                                        // addDays.
                                        if (tithiStart < windowStart && tithiEnd < windowEnd)
                                        {
                                            ShiftDate(ref evtDate, addDays);
                                            AddIfInRange(evtDate, yearStart, yearEnd, strDate, ref piRetVal);
                                            break;
                                        }
                                        if (tithiStart < windowStart && tithiEnd > windowEnd)
                                        {
                                            if (overlapDay == 0)
                                            {
                                                overlapDay = 1;
                                            }
                                            if (overlapDay > 2)
                                            {
                                                // Both flags are false here, so ResolveOverlapDay
                                                // skips the muhurta test for modes 3 and 4 and uses
                                                // the after-limit form of CompareEnd for mode 5.
                                                overlapDay = ResolveOverlapDay(overlapDay, rules[0], windowStart, windowEnd, tithiStart, tithiEnd, day, false, false);
                                            }
                                            ShiftDate(ref evtDate, overlapDay - 1 + addDays);
                                            AddIfInRange(evtDate, yearStart, yearEnd, strDate, ref piRetVal);
                                            break;
                                        }
                                        if (!(tithiStart > windowStart) || !(tithiEnd > windowEnd))
                                        {
                                            break;
                                        }
                                        ShiftDate(ref evtDate, 1);
                                    }

                                    if (tithiStart > windowStart && tithiEnd < windowEnd)
                                    {
                                        if (missingDay == 0)
                                        {
                                            missingDay = 1;
                                        }
                                        ShiftDate(ref evtDate, missingDay - 1 + addDays);
                                        AddIfInRange(evtDate, yearStart, yearEnd, strDate, ref piRetVal);
                                    }
                                }
                                RestoreSamvatsara(eventTable);
                                break;
                            }
                        case 4:
                            {
                                //tithi falling on a given weekday
                                DayOfWeek weekday = DayOfWeek.Monday;
                                // evtMonthNum selects a weekday instead of a month: 2 gives
                                // Tuesday, 6 gives Saturday and any other value Monday.
                                if (evtMonthNum == 2)
                                {
                                    weekday = DayOfWeek.Tuesday;
                                }
                                else if (evtMonthNum == 6)
                                {
                                    weekday = DayOfWeek.Saturday;
                                }
                                rules = new string[] { string.Empty };
                                addDays = 0;
                                overlapDay = 0;
                                missingDay = 0;
                                eventTable = LoadEventRow(eventID, ref rules);
                                // Tithi rows for this day number in any month; every run is
                                // examined, and each adds a date only when it lands on the chosen
                                // weekday.
                                tithiRows = DTBinaryFile.Select(kDayFilter + evtDateNum, TithiSortOrder);

                                for (int rowIdx = 0; rowIdx < tithiRows.Length; rowIdx++)
                                {
                                    overlapDay = 0;
                                    missingDay = 0;
                                    addDays = 0;
                                    tithiSNo = SerialOf(tithiRows[rowIdx]) - 1;
                                    if (!TryGetTithiStart(tithiSNo, ref tithiStart))
                                    {
                                        continue;
                                    }
                                    evtDate.NumToDateType(tithiStart);
                                    int lastIndex = LastConsecutive(tithiRows, rowIdx, tithiSNo + 1);
                                    tithiSNo = SerialOf(tithiRows[lastIndex]);
                                    rowIdx = lastIndex;
                                    if (!TryGetTithiStart(tithiSNo, ref tithiEnd))
                                    {
                                        continue;
                                    }

                                    // decided marks that case A or B settled this run, so the
                                    // inside-window test below is skipped even when the weekday
                                    // did not match.
                                    bool decided = false;
                                    while (true)
                                    {
                                        day = ComputeDay(pilastro, evtDate, TzUTC);
                                        windowStart = CurrentSunrise;
                                        if (rules.Length > 0 && rules[0] != string.Empty)
                                        {
                                            ApplyIterationRule(pilastro, TzUTC, evtDate, day, rules[0], true, false, false, ref windowStart, ref windowEnd);
                                        }
                                        else
                                        {
                                            windowStart = CurrentSunrise;
                                            windowEnd = pilastro.SunRise(windowStart + 1.5);
                                        }
                                        ParseRuleDays(rules, ref overlapDay, ref missingDay, ref addDays);

                                        if (tithiStart < windowStart && tithiEnd < windowEnd)
                                        {
                                            // The candidate is built as a DateTime first and
                                            // copied into evtDate only when its DayOfWeek matches;
                                            // otherwise this run gives no date.
                                            tempDate = DateAfter(evtDate, addDays);
                                            if (tempDate.DayOfWeek == weekday)
                                            {
                                                SetDate(ref evtDate, tempDate);
                                                AddIfInRange(evtDate, yearStart, yearEnd, strDate, ref piRetVal);
                                            }
                                            decided = true;
                                            break;
                                        }
                                        if (tithiStart < windowStart && tithiEnd > windowEnd)
                                        {
                                            if (overlapDay == 0)
                                            {
                                                overlapDay = 1;
                                            }
                                            if (overlapDay > 2)
                                            {
                                                // checkMuhurta true with endBefore false: the
                                                // muhurta shortcut in ResolveOverlapDay needs the
                                                // widened window end to lie after tithiEnd.
                                                overlapDay = ResolveOverlapDay(overlapDay, rules[0], windowStart, windowEnd, tithiStart, tithiEnd, day, true, false);
                                            }
                                            tempDate = DateAfter(evtDate, overlapDay - 1 + addDays);
                                            if (tempDate.DayOfWeek == weekday)
                                            {
                                                SetDate(ref evtDate, tempDate);
                                                AddIfInRange(evtDate, yearStart, yearEnd, strDate, ref piRetVal);
                                            }
                                            decided = true;
                                            break;
                                        }
                                        if (!(tithiStart > windowStart) || !(tithiEnd > windowEnd))
                                        {
                                            break;
                                        }
                                        ShiftDate(ref evtDate, 1);
                                    }

                                    if (!decided && tithiStart > windowStart && tithiEnd < windowEnd)
                                    {
                                        if (missingDay == 0)
                                        {
                                            missingDay = 1;
                                        }
                                        // The inside-window case is handled as in case 3, again
                                        // stored only when the shifted day falls on the chosen
                                        // weekday.
                                        tempDate = DateAfter(evtDate, missingDay - 1 + addDays);
                                        if (tempDate.DayOfWeek == weekday)
                                        {
                                            SetDate(ref evtDate, tempDate);
                                            AddIfInRange(evtDate, yearStart, yearEnd, strDate, ref piRetVal);
                                        }
                                    }
                                }
                                RestoreSamvatsara(eventTable);
                                break;
                            }
                        case 5:
                            {
                                //weekday relative to the tithi nearest a fixed date
                                DtType found = new DtType();
                                // Defaults when the rule list is short are tithi day 14,
                                // weekdayTarget 0 (Sunday in DayOfWeek numbering) and addDays 0.
                                // List entries 2, 3 and 4 override them in that order.
                                int weekdayTarget = 0;
                                evtDateNum = 14;
                                rules = new string[] { string.Empty };
                                addDays = 0;
                                overlapDay = 0;
                                missingDay = 0;
                                eventTable = LoadEventRow(eventID, ref rules);
                                if (rules.Length > 1)
                                {
                                    evtDateNum = Convert.ToInt32(rules[1]);
                                }
                                if (rules.Length > 2)
                                {
                                    weekdayTarget = Convert.ToInt32(rules[2]);
                                }
                                if (rules.Length > 3)
                                {
                                    addDays = Convert.ToInt32(rules[3]);
                                }
                                evtDate.Month = Convert.ToInt32(Math.Floor(eventVal / 100));
                                evtDate.Day = Convert.ToInt32(eventVal % 100);
                                evtDate.Year = piday.Year;
                                // The fixed date is used in the window's first year unless it
                                // falls before yearStart, in which case the next year is used.
                                if (yearStart.CompareTo(new DateTime(evtDate.Year, evtDate.Month, evtDate.Day)) > 0)
                                {
                                    evtDate.Year = piday.Year + 1;
                                }
                                // CurrentSunrise is set from the fixed date's sunrise and appended
                                // to kSunriseFilter and kSunriseAndFilter. The first query only
                                // tests whether any row matches before the narrower query is run.
                                CurrentSunrise = pilastro.SunRise(pilastro.Days(evtDate, TzUTC));
                                piRows = DTBinaryFile.Select(kSunriseFilter + CurrentSunrise, TithiSortOrder);
                                if (piRows.Length > 0)
                                {
                                    piRows = DTBinaryFile.Select(kDayFilter + evtDateNum + kSunriseAndFilter + CurrentSunrise, TithiSortOrder);
                                    if (piRows.Length > 0)
                                    {
                                        tithiSNo = SerialOf(piRows[0]) - 1;
                                        if (!TryGetTithiStart(tithiSNo, ref tithiStart))
                                        {
                                            return piRetVal;
                                        }
                                        evtDate.NumToDateType(tithiStart);
                                        tithiSNo = SerialOf(piRows[LastConsecutive(piRows, 0, tithiSNo + 1)]);
                                        if (!TryGetTithiStart(tithiSNo, ref tithiEnd))
                                        {
                                            return piRetVal;
                                        }

                                        while (true)
                                        {
                                            if (rules.Length > 0 && rules[0] != string.Empty)
                                            {
                                                day = ComputeDay(pilastro, evtDate, TzUTC);
                                                windowStart = CurrentSunrise;
                                                ApplyIterationRule(pilastro, TzUTC, evtDate, day, rules[0], false, false, false, ref windowStart, ref windowEnd);
                                            }
                                            else
                                            {
                                                windowStart = pilastro.SunRise(pilastro.Days(evtDate, TzUTC));
                                                windowEnd = pilastro.SunRise(windowStart + 1.5);
                                            }
                                            // Cases A and B both record evtDate as found without
                                            // any shift, and only when it lies inside the year
                                            // window.
                                            if ((tithiStart < windowStart && tithiEnd < windowEnd) || (tithiStart < windowStart && tithiEnd > windowEnd))
                                            {
                                                if (InRange(evtDate, yearStart, yearEnd))
                                                {
                                                    found = evtDate;
                                                }
                                                break;
                                            }
                                            if (!(tithiStart > windowStart) || !(tithiEnd > windowEnd))
                                            {
                                                break;
                                            }
                                            ShiftDate(ref evtDate, 1);
                                        }

                                        // The inside-window case also records evtDate, again only
                                        // inside the year window.
                                        if (tithiStart > windowStart && tithiEnd < windowEnd && InRange(evtDate, yearStart, yearEnd))
                                        {
                                            found = evtDate;
                                        }

                                        // A DtType with all three fields zero counts as nothing
                                        // found.
                                        if (found.Day != 0 || found.Month != 0 || found.Year != 0)
                                        {
                                            tempDate = new DateTime(found.Year, found.Month, found.Day);
                                            // The date moves within the Sunday-to-Saturday week of
                                            // the found date. Found on a Wednesday (3),
                                            // weekdayTarget 0 goes back three days to Sunday and 6
                                            // goes forward three days to Saturday; addDays is
                                            // applied after.
                                            tempDate = tempDate.AddDays(weekdayTarget - (int)tempDate.DayOfWeek);
                                            tempDate = tempDate.AddDays(addDays);
                                            SetDate(ref evtDate, tempDate);
                                            AddIfInRange(evtDate, yearStart, yearEnd, strDate, ref piRetVal);
                                        }
                                    }
                                }
                                RestoreSamvatsara(eventTable);
                                break;
                            }
                        case 6:
                            {
                                //sun transit with its own ayanamsa
                                SetDate(ref evtDate, yearStart);
                                rules = new string[] { string.Empty };
                                addDays = 0;
                                // This ayanamsa code is used unless list entry 5 gives one;
                                // entries 4 and 5 are read only when the first entry is non-empty.
                                char ayanamsaChar = 'L';
                                // The global ayanamsa is saved here and restored after the date is
                                // stored, so the swap covers Panch and the window built below.
                                int savedAyanamsaIndex = GlobalFunction.OptAyanamsaIndex;
                                eventTable = LoadEventRow(eventID, ref rules);
                                if (rules.Length > 0 && rules[0] != string.Empty)
                                {
                                    if (rules.Length > 3 && rules[3] != string.Empty)
                                    {
                                        addDays = Convert.ToInt32(rules[3]);
                                    }
                                    if (rules.Length > 4 && rules[4] != string.Empty)
                                    {
                                        // Convert.ToChar needs the entry to be exactly one
                                        // character; any other length throws and ends the
                                        // computation through the outer catch.
                                        ayanamsaChar = Convert.ToChar(rules[4]);
                                    }
                                }
                                GlobalFunction.OptAyanamsaIndex = Convert.ToByte(pilastro.GetAyanamsaIndex(ayanamsaChar));
                                GlobalFunction.OptAyanamsaName = ayanamsaChar;
                                // Panch runs under the chosen ayanamsa over the year window with
                                // the event's DDScenario and gives the event time; its sunrise day
                                // becomes evtDate.
                                double eventTime = Convert.ToDouble(Panch(yearStart, yearEnd, Convert.ToInt32(eventTable.Rows[0]["ddscenario"])));
                                CurrentSunrise = pilastro.SunRise(eventTime);
                                evtDate.NumToDateType(CurrentSunrise);

                                if (rules.Length > 0 && rules[0] != string.Empty)
                                {
                                    day = ComputeDay(pilastro, evtDate, TzUTC);
                                    windowStart = CurrentSunrise;
                                    // allowNextSunrise is true only in this case, so
                                    // kNextSunriseRule moves the window start to the following
                                    // sunrise and leaves windowEnd as it was.
                                    ApplyIterationRule(pilastro, TzUTC, evtDate, day, rules[0], false, false, true, ref windowStart, ref windowEnd);
                                }
                                else
                                {
                                    windowStart = pilastro.SunRise(pilastro.Days(evtDate, TzUTC));
                                    windowEnd = pilastro.SunRise(windowStart + 1.5);
                                }

                                // If the window opens after the event time, the day itself gets
                                // the event; otherwise the next day does. Either result is then
                                // moved by addDays.
                                if (windowStart > eventTime)
                                {
                                    ShiftDate(ref evtDate, addDays);
                                }
                                else
                                {
                                    ShiftDate(ref evtDate, 1 + addDays);
                                }
                                AddIfInRange(evtDate, yearStart, yearEnd, strDate, ref piRetVal);

                                RestoreSamvatsara(eventTable);
                                // Restored after RestoreSamvatsara, so later years and callers see
                                // the saved ayanamsa index and the name derived from it.
                                GlobalFunction.OptAyanamsaIndex = Convert.ToByte(savedAyanamsaIndex);
                                GlobalFunction.OptAyanamsaName = Astronomy.GetAyanamsaChar(GlobalFunction.OptAyanamsaIndex);
                                break;
                            }
                        case 7:
                            {
                                //new moon of the lunar month with moonset check
                                rules = new string[] { string.Empty };
                                addDays = 0;
                                eventTable = LoadEventRow(eventID, ref rules);
                                double targetDegree = 8d;
                                double dayNum = pilastro.Days(piday, TzUTC);
                                // CalculateTransit runs with target 8 and mode 3 from piday's day
                                // number; this first result only fixes the date from which the
                                // month is counted below.
                                tithiStart = CalculateTransit(dayNum, targetDegree, 3, 1);
                                evtDate.NumToDateType(tithiStart);
                                if (rules.Length >= 4 && rules[3] != string.Empty)
                                {
                                    addDays = Convert.ToInt32(rules[3]);
                                }

                                dayNum = pilastro.Days(evtDate, TzUTC);
                                // lunation counts 29.531-day steps in the day number plus a fixed
                                // offset, rounded to the nearest integer by Convert.ToInt32;
                                // monthIndex reduces it to 1 to 12.
                                int lunation = Convert.ToInt32(dayNum / 29.531) + 9 + 17040;
                                int monthIndex = Convert.ToInt32(Astronomy.Modulo(lunation, 12d)) + 1;
                                // The search start moves by ((evtMonthNum - monthIndex) mod 12 -
                                // 1) steps plus 10 days. evtMonthNum 5 with monthIndex 3 gives
                                // 29.531 + 10 = 39.531 days, and equal month numbers give -29.531
                                // + 10 = -19.531 days.
                                dayNum = dayNum + (Astronomy.Modulo(evtMonthNum - monthIndex, 12d) - 1d) * 29.531 + 10d;
                                tithiStart = CalculateTransit(dayNum, targetDegree, 3, 1);
                                evtDate.NumToDateType(tithiStart);
                                double sunsetTime = pilastro.SunSet(pilastro.Days(evtDate, TzUTC));
                                // A transit after that day's sunset moves the date to the next
                                // day, and the sunset is recomputed for it.
                                if (tithiStart > sunsetTime)
                                {
                                    ShiftDate(ref evtDate, 1);
                                    sunsetTime = pilastro.SunSet(pilastro.Days(evtDate, TzUTC));
                                }
                                double moonSet = pilastro.MoonSetInDouble(evtDate);
                                // NormalizeTime takes sunsetTime by ref; its result replaces
                                // sunsetTime before the comparison with the moonset value.
                                sunsetTime = NormalizeTime(ref sunsetTime);
                                // If the moonset comes less than 0.75 after the normalized sunset,
                                // one more day is added.
                                if (moonSet - sunsetTime < 0.75)
                                {
                                    ShiftDate(ref evtDate, 1);
                                }
                                ShiftDate(ref evtDate, addDays);
                                // Stored without the year-window check the other cases apply, so
                                // this case adds one entry per year window unless an exception
                                // intervenes.
                                strDate.Add(piRetVal, evtDate.DateToStr());
                                piRetVal++;
                                RestoreSamvatsara(eventTable);
                                break;
                            }
                        case 8:
                            {
                                //tithi spread over several days
                                repeatAll = 0;
                                evtMonthNum = Convert.ToInt32(Math.Floor(eventVal / 100));
                                evtDateNum = Convert.ToInt32(eventVal % 100);
                                rules = new string[] { string.Empty };
                                addDays = 0;
                                overlapDay = 0;
                                missingDay = 0;
                                // passCount counts completed first passes; firstPassDate keeps the
                                // first pass's date for the comparison made on the second.
                                int passCount = 0;
                                int extraDays = 0;
                                DateTime firstPassDate = new DateTime();
                                eventTable = LoadEventRow(eventID, ref rules);

                                // Usually at most two passes. The first finds the date for
                                // evtDateNum, and when the list's addDays is positive the second
                                // finds it for evtDateNum + addDays - 1.
                                while (true)
                                {
                                    tithiRows = SelectTithiRows(eventTable, evtMonthNum, evtDateNum, string.Empty);
                                    if (Convert.ToInt32(eventTable.Rows[0]["CustomAyanamsaVal"]) == 1)
                                    {
                                        repeatAll = 1;
                                    }
                                    for (int rowIdx = 0; rowIdx < tithiRows.Length; rowIdx++)
                                    {
                                        overlapDay = 0;
                                        missingDay = 0;
                                        addDays = 0;
                                        tithiSNo = SerialOf(tithiRows[rowIdx]) - 1;
                                        if (!TryGetTithiStart(tithiSNo, ref tithiStart))
                                        {
                                            continue;
                                        }
                                        evtDate.NumToDateType(tithiStart);
                                        int lastIndex = LastConsecutive(tithiRows, rowIdx, tithiSNo + 1);
                                        tithiSNo = SerialOf(tithiRows[lastIndex]);
                                        rowIdx = lastIndex;
                                        if (!TryGetTithiStart(tithiSNo, ref tithiEnd))
                                        {
                                            continue;
                                        }

                                        bool decided = false;
                                        while (true)
                                        {
                                            day = ComputeDay(pilastro, evtDate, TzUTC);
                                            windowStart = CurrentSunrise;
                                            if (rules.Length > 0 && rules[0] != string.Empty)
                                            {
                                                ApplyIterationRule(pilastro, TzUTC, evtDate, day, rules[0], true, false, false, ref windowStart, ref windowEnd);
                                            }
                                            else
                                            {
                                                windowStart = CurrentSunrise;
                                                windowEnd = pilastro.SunRise(windowStart + 1.5);
                                            }
                                            ParseRuleDays(rules, ref overlapDay, ref missingDay, ref addDays);

                                            // In this case the window loop only moves evtDate;
                                            // storing waits until after the passes.
                                            if (tithiStart < windowStart && tithiEnd < windowEnd)
                                            {
                                                ShiftDate(ref evtDate, addDays);
                                                decided = true;
                                                break;
                                            }
                                            if (tithiStart < windowStart && tithiEnd > windowEnd)
                                            {
                                                if (overlapDay == 0)
                                                {
                                                    overlapDay = 1;
                                                }
                                                if (overlapDay > 2)
                                                {
                                                    overlapDay = ResolveOverlapDay(overlapDay, rules[0], windowStart, windowEnd, tithiStart, tithiEnd, day, true, false);
                                                }
                                                ShiftDate(ref evtDate, overlapDay - 1 + addDays);
                                                decided = true;
                                                break;
                                            }
                                            if (!(tithiStart > windowStart) || !(tithiEnd > windowEnd))
                                            {
                                                break;
                                            }
                                            ShiftDate(ref evtDate, 1);
                                        }

                                        // The inside-window rule matches case 2 and applies only
                                        // when the loop made no decision; again nothing is stored
                                        // here.
                                        if (!decided && tithiStart > windowStart && tithiEnd < windowEnd)
                                        {
                                            if (missingDay == 0)
                                            {
                                                missingDay = 1;
                                            }
                                            ShiftDate(ref evtDate, missingDay - 1 + addDays);
                                        }

                                        if (repeatAll == 0)
                                        {
                                            break;
                                        }
                                    }

                                    if (addDays <= 0)
                                    {
                                        break;
                                    }
                                    // addDays 3 gives extraDays 2, so a first pass on tithi day 10
                                    // is followed by a pass on day 12.
                                    extraDays = addDays - 1;
                                    if (passCount != 0)
                                    {
                                        DateTime secondDate = new DateTime(evtDate.Year, evtDate.Month, evtDate.Day);
                                        // If the second date less extraDays falls before the first
                                        // date, the first date moves one day earlier; the first
                                        // pass's date is what evtDate gets back.
                                        if (secondDate.AddDays(-extraDays).CompareTo(firstPassDate) < 0)
                                        {
                                            firstPassDate = firstPassDate.AddDays(-1);
                                        }
                                        SetDate(ref evtDate, firstPassDate);
                                        break;
                                    }
                                    evtDateNum += extraDays;
                                    // Day numbers past 30 wrap into the next month: month 12 day
                                    // 29 plus 3 gives month 1 day 2.
                                    if (evtDateNum > 30)
                                    {
                                        evtMonthNum = Convert.ToInt32(Astronomy.Modulo(evtMonthNum, 12d)) + 1;
                                        evtDateNum = Convert.ToInt32(Astronomy.Modulo(evtDateNum, 30d));
                                    }
                                    firstPassDate = new DateTime(evtDate.Year, evtDate.Month, evtDate.Day);
                                    passCount++;
                                }

                                // Stored once per year window, after any second pass.
                                AddIfInRange(evtDate, yearStart, yearEnd, strDate, ref piRetVal);
                                RestoreSamvatsara(eventTable);
                                break;
                            }
                        case 9:
                            {
                                //every occurrence of the third nakshatra in the year
                                SetDate(ref evtDate, yearStart);
                                // This case searches the year window for each span between the 40
                                // and 53.33 degree transits, where NakshatraAt reports 4. It
                                // records a day for each according to the rule window.
                                SetDate(ref endDay, yearEnd);
                                // Day number of the window's last day; the outer loop stops once a
                                // transit reaches it.
                                double lastDayNum = pilastro.Days(endDay, TzUTC);
                                rules = new string[] { string.Empty };
                                addDays = 0;
                                overlapDay = 0;
                                missingDay = 0;
                                eventTable = LoadEventRow(eventID, ref rules);

                                while (true)
                                {
                                    // When this sunrise already lies in segment 4, evtDate steps
                                    // back three days before the transit search.
                                    if (NakshatraAt(pilastro, pilastro.SunRise(pilastro.Days(evtDate, TzUTC))) == 4)
                                    {
                                        ShiftDate(ref evtDate, -3);
                                    }
                                    double sunrise = pilastro.SunRise(pilastro.Days(evtDate, TzUTC));
                                    // transit and transitEnd are the times CalculateTransit gives
                                    // for 40 and 53.33 degrees, the lower edges of the segments
                                    // NakshatraAt reports as 4 and 5.
                                    double transit = CalculateTransit(sunrise, Astronomy.Modulo(3d, 27d) * 40d / 3d, 2, 1);
                                    double transitEnd = CalculateTransit(sunrise, Astronomy.Modulo(4d, 27d) * 40d / 3d, 2, 1);
                                    CurrentSunrise = pilastro.SunRise(transit);

                                    while (true)
                                    {
                                        // Both arguments are CurrentSunrise, so Sunset here comes
                                        // from SunSet of the sunrise value rather than of
                                        // evtDate's day number.
                                        day = GetDayTimes(pilastro, CurrentSunrise, CurrentSunrise);
                                        windowStart = CurrentSunrise;
                                        if (rules.Length > 0 && rules[0] != string.Empty)
                                        {
                                            // Both flags are true: a Sunset rule opens at sunset
                                            // and a Sunrise rule opens at the following sunrise.
                                            ApplyIterationRule(pilastro, TzUTC, evtDate, day, rules[0], true, true, false, ref windowStart, ref windowEnd);
                                        }
                                        else
                                        {
                                            windowEnd = pilastro.SunRise(windowStart + 1.5);
                                        }
                                        ParseRuleDays(rules, ref overlapDay, ref missingDay, ref addDays);

                                        // Only the span-ends-inside case is decided in the loop,
                                        // recording the day of windowStart. Covering and inside
                                        // spans break out and are stored after the loop from the
                                        // transit's sunrise day.
                                        if (transit < windowStart && transitEnd < windowEnd)
                                        {
                                            evtDate.NumToDateType(windowStart);
                                            ShiftDate(ref evtDate, addDays);
                                            AddIfInRange(evtDate, yearStart, yearEnd, strDate, ref piRetVal);
                                            break;
                                        }
                                        if (!(transit > windowStart) || !(transitEnd > windowEnd))
                                        {
                                            break;
                                        }
                                        ShiftDate(ref evtDate, 1);
                                        CurrentSunrise = pilastro.SunRise(pilastro.Days(evtDate, TzUTC));
                                    }

                                    // These two tests exclude each other, and neither holds after
                                    // the in-loop decision, so each outer pass stores at most one
                                    // date.
                                    if (transit > windowStart && transitEnd < windowEnd)
                                    {
                                        if (missingDay == 0)
                                        {
                                            missingDay = 1;
                                        }
                                        evtDate.NumToDateType(pilastro.SunRise(transit));
                                        ShiftDate(ref evtDate, missingDay - 1 + addDays);
                                        AddIfInRange(evtDate, yearStart, yearEnd, strDate, ref piRetVal);
                                    }
                                    else if (transit < windowStart && transitEnd > windowEnd)
                                    {
                                        if (overlapDay == 0)
                                        {
                                            overlapDay = 1;
                                        }
                                        evtDate.NumToDateType(pilastro.SunRise(transit));
                                        ShiftDate(ref evtDate, overlapDay - 1 + addDays);
                                        AddIfInRange(evtDate, yearStart, yearEnd, strDate, ref piRetVal);
                                    }

                                    // The search ends once the transit reaches the year's last day
                                    // number; otherwise evtDate jumps 20 days ahead before the
                                    // next search.
                                    if (!(transit < lastDayNum))
                                    {
                                        break;
                                    }
                                    ShiftDate(ref evtDate, 20);
                                }
                                RestoreSamvatsara(eventTable);
                                break;
                            }
                        default:
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
            return piRetVal;
        }

        /// <summary>
        /// Reads one tblEvent row for eventID and returns its table; Rows[0] must exist. A
        /// non-empty Samvatsara is split on pksStrSplitter and parts 2 to 4 go to StringPathak, so
        /// at least five parts are needed. A non-empty Iteration replaces rules with its untrimmed
        /// comma-separated entries; otherwise rules stays as the caller set it.
        /// </summary>
        private DataTable LoadEventRow(int eventID, ref string[] rules)
        {
            string sqlCmd = "SELECT Samvatsara,Iteration,TithiAdyaRuleDays,DDScenario,CustomAyanamsaVal,Ayanamsa FROM tblEvent where EventId = " + eventID;
            DataTable eventTable = DBModule.GetDataTable(sqlCmd, SqlitePath, true);
            string samvatsara = eventTable.Rows[0]["Samvatsara"].ToString();
            if (samvatsara != string.Empty)
            {
                String[] samvatsaraSplit = samvatsara.Split(new string[] { pksStrSplitter }, System.StringSplitOptions.None);
                StringPathak(samvatsaraSplit[2], samvatsaraSplit[3], samvatsaraSplit[4]);
            }
            string iteration = eventTable.Rows[0]["Iteration"].ToString();
            if (iteration != string.Empty)
            {
                rules = iteration.Split(',');
            }
            return eventTable;
        }

        /// <summary>
        /// Calls RestorePathak under the same non-empty Samvatsara test that made LoadEventRow call
        /// StringPathak, keeping the two paired for one table.
        /// </summary>
        private void RestoreSamvatsara(DataTable eventTable)
        {
            if (eventTable.Rows[0]["Samvatsara"].ToString() != string.Empty)
            {
                RestorePathak();
            }
        }

        /// <summary>
        /// Filters DTBinaryFile on Tithi equal to month - 1 and on Day, ordered by TithiSortOrder.
        /// With DDScenario 1 Paksha is added, month + 11 for days below 16 and month + 12
        /// otherwise, so month 5 day 3 gives "Tithi = 4 AND Paksha = 16 AND Day = 3". extraFilter
        /// is appended as is and must begin with its own connector.
        /// </summary>
        private DataRow[] SelectTithiRows(DataTable eventTable, int month, int day, string extraFilter)
        {
            if (Convert.ToInt32(eventTable.Rows[0]["DDScenario"]) == 1)
            {
                int paksha = day < 16 ? (month + 12) - 1 : month + 12;
                return DTBinaryFile.Select("Tithi = " + (month - 1) + " AND Paksha = " + paksha + " AND Day = " + day + extraFilter, TithiSortOrder);
            }
            return DTBinaryFile.Select("Tithi = " + (month - 1) + " AND Day = " + day + extraFilter, TithiSortOrder);
        }

        /// <summary>
        /// Reads the Tithi SNo column; runs of rows are formed by comparing this serial.
        /// </summary>
        private static int SerialOf(DataRow row)
        {
            return Convert.ToInt32(row["Tithi SNo"]);
        }

        /// <summary>
        /// Returns the index of the last row from startIndex whose serials climb by one from
        /// firstSerial. Serials 41, 42, 57 with startIndex 0 and firstSerial 41 give 1. If the row
        /// at startIndex does not match, 0 is returned whatever startIndex is.
        /// </summary>
        private static int LastConsecutive(DataRow[] rows, int startIndex, int firstSerial)
        {
            int lastIndex = 0;
            for (int i = startIndex; i < rows.Length; i++)
            {
                if (SerialOf(rows[i]) != firstSerial + (i - startIndex))
                {
                    break;
                }
                lastIndex = i;
            }
            return lastIndex;
        }

        /// <summary>
        /// Looks up the first row whose RTSNo equals tithiSNo and reads its TithiStart; with no row
        /// it returns false and value keeps what it held.
        /// </summary>
        private bool TryGetTithiStart(int tithiSNo, ref double value)
        {
            DataRow[] rows = DTBinaryFile.Select("RTSNo = " + tithiSNo);
            if (rows.Length == 0)
            {
                return false;
            }
            value = Convert.ToDouble(rows[0]["TithiStart"]);
            return true;
        }

        /// <summary>
        /// Performs the same start and end lookup as the main loops, for the first run in rows,
        /// which must be non-empty. tithiSNo ends as the run's last serial. A failed lookup leaves
        /// that ref value unchanged, since the results of TryGetTithiStart are not checked.
        /// </summary>
        private void GetTithiSpan(DataRow[] rows, ref int tithiSNo, ref double spanStart, ref double spanEnd)
        {
            tithiSNo = SerialOf(rows[0]) - 1;
            TryGetTithiStart(tithiSNo, ref spanStart);
            tithiSNo = SerialOf(rows[LastConsecutive(rows, 0, tithiSNo + 1)]);
            TryGetTithiStart(tithiSNo, ref spanEnd);
        }

        /// <summary>
        /// Converts the DtType to midnight of its day and adds the days; an invalid Day, Month or
        /// Year throws from the DateTime constructor.
        /// </summary>
        private static DateTime DateAfter(DtType date, double days)
        {
            return new DateTime(date.Year, date.Month, date.Day).AddDays(days);
        }

        /// <summary>
        /// Copies Day, Month and Year from value; any time of day in value is dropped.
        /// </summary>
        private static void SetDate(ref DtType date, DateTime value)
        {
            date.Day = value.Day;
            date.Month = value.Month;
            date.Year = value.Year;
        }

        /// <summary>
        /// Moves by calendar days through DateTime, so month and year ends roll over: 30 January
        /// plus 2 gives 1 February.
        /// </summary>
        private static void ShiftDate(ref DtType date, double days)
        {
            SetDate(ref date, DateAfter(date, days));
        }

        /// <summary>
        /// Inclusive at both ends: dates equal to first or last count as in range.
        /// </summary>
        private static bool InRange(DtType date, DateTime first, DateTime last)
        {
            DateTime value = new DateTime(date.Year, date.Month, date.Day);
            return first.CompareTo(value) <= 0 && last.CompareTo(value) >= 0;
        }

        /// <summary>
        /// Stores the date string under the current count, then increments it. The running count
        /// keeps keys distinct for Hashtable.Add, while the same date can still be stored twice
        /// under different keys.
        /// </summary>
        private static bool AddIfInRange(DtType date, DateTime first, DateTime last, Hashtable table, ref int count)
        {
            if (!InRange(date, first, last))
            {
                return false;
            }
            table.Add(count, date.DateToStr());
            count++;
            return true;
        }

        /// <summary>
        /// Sets overlapDay, missingDay and addDays from list entries 2, 3 and 4 when present and
        /// non-empty: "Sunset,2,,1" sets overlapDay 2 and addDays 1 and leaves missingDay as it
        /// was.
        /// </summary>
        private static void ParseRuleDays(string[] rules, ref int overlapDay, ref int missingDay, ref int addDays)
        {
            if (rules.Length >= 2 && rules[1] != string.Empty)
            {
                overlapDay = Convert.ToInt32(rules[1]);
            }
            if (rules.Length >= 3 && rules[2] != string.Empty)
            {
                missingDay = Convert.ToInt32(rules[2]);
            }
            if (rules.Length >= 4 && rules[3] != string.Empty)
            {
                addDays = Convert.ToInt32(rules[3]);
            }
        }

        /// <summary>
        /// Sets CurrentSunrise to the date's sunrise as a side effect and returns the day times,
        /// with Sunset taken from the day number rather than from the sunrise.
        /// </summary>
        private DayTimes ComputeDay(Astronomy astro, DtType date, TmType tz)
        {
            CurrentSunrise = astro.SunRise(astro.Days(date, tz));
            return GetDayTimes(astro, CurrentSunrise, astro.Days(date, tz));
        }

        /// <summary>
        /// With TimeNum values 6 at sunrise and 18 at sunset, DayPart is 12 / 15 / 24 ≈ 0.0333.
        /// NightPart is (6 - 18 + 24) / 15 / 24, the same value; the + 24 lets the night span cross
        /// midnight.
        /// </summary>
        private static DayTimes GetDayTimes(Astronomy astro, double sunrise, double sunsetDay)
        {
            DayTimes times = new DayTimes();
            times.Sunrise = sunrise;
            times.NextSunrise = astro.SunRise(sunrise + 1.5);
            times.Sunset = astro.SunSet(sunsetDay);
            times.NextSunset = astro.SunSet(times.Sunset + 1d);
            times.DayPart = (astro.TimeNum(times.Sunset) - astro.TimeNum(times.Sunrise)) / 15d / 24d;
            times.NightPart = (astro.TimeNum(times.Sunrise) - astro.TimeNum(times.Sunset) + 24d) / 15d / 24d;
            times.NextDayPart = (astro.TimeNum(times.NextSunset) - astro.TimeNum(times.NextSunrise)) / 15d / 24d;
            times.NextNightPart = (astro.TimeNum(times.NextSunrise) - astro.TimeNum(times.NextSunset) + 24d) / 15d / 24d;
            return times;
        }

        /// <summary>
        /// Maps the degree from CalcDegreePanchang(2, time) to segments of 40/3 degrees numbered
        /// from 1. 100 degrees gives floor(7.5) + 1 = 8, and degrees in [0, 360) give 1 to 27.
        /// </summary>
        private static byte NakshatraAt(Astronomy astro, double time)
        {
            double degree = astro.CalcDegreePanchang(2, time);
            return (byte)(Math.Floor(Astronomy.Modulo(degree, 360d) * 3d / 40d) + 1d);
        }

        /// <summary>
        /// Lists the rules that the tithi-in-month case windows or adjusts on its own; in that case
        /// these are kept away from ApplyIterationRule.
        /// </summary>
        private bool IsAdjustedRule(string rule)
        {
            return rule == "DD3CSRPE" || rule == Ka || rule == "D12" || rule == "DD2" || rule == "DD3PNEP"
                || rule == "FD3" || rule == "DBUTC" || rule == "FAHOEV" || rule == "FEVEN" || rule == "DD3PNEPCALL"
                || rule == "DTRIAG" || rule == "DRII" || rule == "DRI" || rule == "DRIII" || rule == "DRIV";
        }

        /// <summary>
        /// Returns the n for the DRI to DRIV rules, 18 to 21, and 0 for every other rule; callers
        /// test it with &gt; 0.
        /// </summary>
        private static double LateRuleNakshatra(string rule)
        {
            if (rule == "DRI")
            {
                return 18;
            }
            if (rule == "DRII")
            {
                return 19;
            }
            if (rule == "DRIII")
            {
                return 20;
            }
            if (rule == "DRIV")
            {
                return 21;
            }
            return 0;
        }

        //window of the day in which the tithi has to prevail
        private void ApplyIterationRule(Astronomy astro, TmType tz, DtType date, DayTimes day, string rule, bool sunsetMovesStart, bool sunriseFromNextDay, bool allowNextSunrise, ref double start, ref double end)
        {
            // start comes in as the caller's sunrise and is kept by rules that do not set it. end
            // keeps its previous value when no branch matches or when only start is set, as for
            // kNextSunriseRule. The three flags enable the caller-dependent Sunset, Sunrise and
            // next-sunrise variants.
            TmType moonTime;
            DtType nextDay = new DtType();

            if (rule == "Sunrise")
            {
                if (sunriseFromNextDay)
                {
                    start = astro.SunRise(day.Sunrise + 1.5);
                }
                // Runs from start, or the following sunrise when sunriseFromNextDay is set, to the
                // sunrise after it.
                end = astro.SunRise(start + 1.5);
            }
            else if (rule == "Sunset")
            {
                if (sunsetMovesStart)
                {
                    start = day.Sunset;
                }
                end = astro.SunSet(start + 1d);
            }
            else if (rule == UsuallyOccurs)
            {
                // Opens a one-day window at sunrise plus half a day, less the zone hours in days;
                // DawnPertainsDay below uses a whole day instead of a half.
                start = day.Sunrise + 0.5 - tz.NumToHours(day.Sunrise) / 24d;
                end = start + 1d;
            }
            else if (rule == "DawnPertainsDay")
            {
                start = day.Sunrise + 1d - tz.NumToHours(day.Sunrise) / 24d;
                end = start + 1d;
            }
            else if (rule == "MoonriseFirst")
            {
                // Runs from moonrise on date to moonrise on the day after start, each turned into
                // a day number through Days; MoonsetFirst does the same with moonset.
                moonTime = astro.MoonRise(date);
                start = astro.Days(date, moonTime);
                nextDay.NumToDateType(start + 1d);
                moonTime = astro.MoonRise(nextDay);
                end = astro.Days(nextDay, moonTime);
            }
            else if (rule == "MoonsetFirst")
            {
                moonTime = astro.MoonSet(date);
                start = astro.Days(date, moonTime);
                nextDay.NumToDateType(start + 1d);
                moonTime = astro.MoonSet(nextDay);
                end = astro.Days(nextDay, moonTime);
            }
            else if (allowNextSunrise && rule == kNextSunriseRule)
            {
                start = astro.SunRise(day.Sunrise + 1.5);
            }
            else if (rule == "Muhurta 2")
            {
                // In the Muhurta rules, start is sunrise or sunset plus a multiple of DayPart or
                // NightPart, and end is the next sunrise or sunset plus another multiple. Muhurta
                // 4 opens at sunrise + 9 DayParts and closes at the next sunrise + 6 NextDayParts.
                start = day.Sunrise + 3d * day.DayPart;
                end = day.NextSunrise;
            }
            else if (rule == "Muhurta 3")
            {
                start = day.Sunrise + 6d * day.DayPart;
                end = day.NextSunrise + 3d * day.NextDayPart;
            }
            else if (rule == "Muhurta 4")
            {
                start = day.Sunrise + 9d * day.DayPart;
                end = day.NextSunrise + 6d * day.NextDayPart;
            }
            else if (rule == "Muhurta 5")
            {
                start = day.Sunrise + 12d * day.DayPart;
                end = day.NextSunrise + 9d * day.NextDayPart;
            }
            else if (rule == "Muhurta 6")
            {
                start = day.Sunrise + 15d * day.DayPart;
                end = day.NextSunrise + 12d * day.NextDayPart;
            }
            else if (rule == "Muhurta 22")
            {
                start = day.Sunset + 3d * day.NightPart;
                end = day.NextSunset;
            }
            else if (rule == "Muhurta 23")
            {
                start = day.Sunset + 6d * day.NightPart;
                end = day.NextSunset + 3d * day.NextNightPart;
            }
            else if (rule == "Muhurta 24")
            {
                start = day.Sunset + 9d * day.NightPart;
                end = day.NextSunset + 6d * day.NextNightPart;
            }
            else if (rule == "Muhurta 25")
            {
                start = day.Sunset + 12d * day.NightPart;
                end = day.NextSunset + 9d * day.NextNightPart;
            }
            else if (rule == "Muhurta 26")
            {
                start = day.Sunset + 15d * day.NightPart;
                end = day.NextSunset + 12d * day.NextNightPart;
            }
            else if (rule == "Muhurta 8")
            {
                start = day.Sunrise + 8d * day.DayPart;
                end = day.NextSunrise + 7d * day.NextDayPart;
            }
            else if (rule == "Muhurta 28")
            {
                start = day.Sunset + 8d * day.NightPart;
                end = day.NextSunset + 7d * day.NextNightPart;
            }
            else if (rule.IndexOf('+') >= 0)
            {
                // Without kMuhurtaRuleSuffix, the number after '+' times 0.4/24 is added to
                // sunrise: "X+5" opens 2/24 of a day after sunrise for one day. With the suffix,
                // Muhurta 18 and Muhurta 38 take the first word after '+' as the count of day or
                // night parts.
                string[] parts = rule.Split('+');
                if (!rule.EndsWith(kMuhurtaRuleSuffix))
                {
                    start = day.Sunrise + Convert.ToDouble(parts[1]) * 0.4 / 24d;
                    end = start + 1d;
                }
                else if (rule.StartsWith("Muhurta 18"))
                {
                    double count = Convert.ToDouble(parts[1].Split(' ')[0]);
                    start = day.Sunrise + count * day.DayPart;
                    end = day.NextSunrise + count * day.NextDayPart;
                }
                else if (rule.StartsWith("Muhurta 38"))
                {
                    double count = Convert.ToDouble(parts[1].Split(' ')[0]);
                    start = day.Sunset + count * day.NightPart;
                    end = day.NextSunset + count * day.NextNightPart;
                }
            }
        }

        /// <summary>
        /// Returns how far ResolveOverlapDay widens the window at each edge. That is three DayParts
        /// for Muhurta 2 to 6, three NightParts for 22 to 26, one DayPart for Muhurta 8 and Muhurta
        /// 18 rules, and one NightPart for 28 and 38. Any other rule gives false with zero offsets.
        /// </summary>
        private static bool GetMuhurtaOffsets(string rule, DayTimes day, out double startOffset, out double endOffset)
        {
            if (rule == "Muhurta 2" || rule == "Muhurta 3" || rule == "Muhurta 4" || rule == "Muhurta 5" || rule == "Muhurta 6")
            {
                startOffset = 3d * day.DayPart;
                endOffset = 3d * day.NextDayPart;
                return true;
            }
            if (rule == "Muhurta 22" || rule == "Muhurta 23" || rule == "Muhurta 24" || rule == "Muhurta 25" || rule == "Muhurta 26")
            {
                startOffset = 3d * day.NightPart;
                endOffset = 3d * day.NextNightPart;
                return true;
            }
            if (rule == "Muhurta 8" || rule.StartsWith("Muhurta 18"))
            {
                startOffset = day.DayPart;
                endOffset = day.NextDayPart;
                return true;
            }
            if (rule == "Muhurta 28" || rule.StartsWith("Muhurta 38"))
            {
                startOffset = day.NightPart;
                endOffset = day.NextNightPart;
                return true;
            }
            startOffset = 0;
            endOffset = 0;
            return false;
        }

        /// <summary>
        /// endBefore true asks whether value lies before limit; false asks whether it lies after.
        /// </summary>
        private static bool CompareEnd(double value, double limit, bool endBefore)
        {
            return endBefore ? value < limit : value > limit;
        }

        //which of the two days gets the festival when the tithi covers a whole window
        private static int ResolveOverlapDay(int mode, string rule, double windowStart, double windowEnd, double tithiStart, double tithiEnd, DayTimes day, bool checkMuhurta, bool endBefore)
        {
            // With checkMuhurta set, modes 3 and 4 first try the window widened by three DayParts
            // at the start and three NextDayParts at the end. If the widened start is after
            // tithiStart and CompareEnd holds, mode 3 gives 2 and mode 4 gives 1.
            if (mode == 3 || mode == 4)
            {
                if (checkMuhurta && windowStart - 3d * day.DayPart > tithiStart && CompareEnd(windowEnd + 3d * day.NextDayPart, tithiEnd, endBefore))
                {
                    return mode == 3 ? 2 : 1;
                }
                // Otherwise the longer overhang decides: startGap 0.3 with endGap 0.1 gives 1 in
                // both modes, and 0.1 with 0.3 gives 2. On a tie mode 3 gives 2 and mode 4 gives
                // 1.
                double startGap = windowStart - tithiStart;
                double endGap = tithiEnd - windowEnd;
                if (mode == 3)
                {
                    return startGap > endGap ? 1 : 2;
                }
                return startGap < endGap ? 2 : 1;
            }

            double startOffset, endOffset;
            // Modes 1 and 2, modes above 6, and modes 5 and 6 with a rule lacking muhurta offsets
            // come back unchanged; callers then shift by mode - 1 days.
            if ((mode != 5 && mode != 6) || !GetMuhurtaOffsets(rule, day, out startOffset, out endOffset))
            {
                return mode;
            }
            if (mode == 5)
            {
                // Mode 5 gives 1 when the widened window still starts after tithiStart and
                // CompareEnd holds at the widened end, else 2. Mode 6 gives 2 when the tithi
                // starts after the widened start and runs past the widened end, else 1, ignoring
                // endBefore.
                return (windowStart - startOffset > tithiStart && CompareEnd(windowEnd + endOffset, tithiEnd, endBefore)) ? 1 : 2;
            }
            return (windowStart - startOffset < tithiStart && windowEnd + endOffset < tithiEnd) ? 2 : 1;
        }

        /// <summary>
        /// Steps date back three days and searches from that sunrise for the 40-degree transit, the
        /// lower edge of segment 4. A transit inside the tithi span moves date to the transit's
        /// sunrise day, and a transit before tithiStart moves it to tithiStart's sunrise day.
        /// Otherwise date stays three days back.
        /// </summary>
        private void MoveToNakshatraThree(Astronomy astro, TmType tz, ref DtType date, double tithiStart, double tithiEnd)
        {
            ShiftDate(ref date, -3);
            double sunrise = astro.SunRise(astro.Days(date, tz));
            double transit = CalculateTransit(sunrise, Astronomy.Modulo(3d, 27d) * 40d / 3d, 2, 1);
            if (transit > tithiStart && transit < tithiEnd)
            {
                sunrise = astro.SunRise(transit);
            }
            else if (tithiStart > transit)
            {
                sunrise = astro.SunRise(tithiStart);
            }
            date.NumToDateType(sunrise);
        }

        /// <summary>
        /// Steps date back three days, takes that day's DayPart, finds the nakshatra × 40/3 degree
        /// transit and moves date to the transit's sunrise day whatever the result. It reports late
        /// when the transit is not before that day's sunset plus 0.375 for 21, or not before sunset
        /// minus three DayParts otherwise.
        /// </summary>
        private bool IsLateNakshatraTransit(Astronomy astro, TmType tz, ref DtType date, double nakshatra)
        {
            ShiftDate(ref date, -3);
            double sunrise = astro.SunRise(astro.Days(date, tz));
            double sunset = astro.SunSet(astro.Days(date, tz));
            double dayPart = (astro.TimeNum(sunset) - astro.TimeNum(sunrise)) / 15d / 24d;
            double transit = CalculateTransit(sunrise, Astronomy.Modulo(nakshatra, 27d) * 40d / 3d, 2, 1);
            sunrise = astro.SunRise(transit);
            sunset = astro.SunSet(sunrise);
            date.NumToDateType(sunrise);
            if (nakshatra == 21d)
            {
                return !(transit < sunset + 0.375);
            }
            return !(transit < sunset - 3d * dayPart);
        }

        //move back one day when nakshatra 22 begins between the previous tithi and this one
        private void ShiftForPrecedingNakshatra(Astronomy astro, TmType tz, DataRow[] rows, ref DtType date, ref int tithiSNo, ref double adjStart, double tithiStart, ref int addDays)
        {
            // Does nothing when rows is empty. Otherwise tithiSNo and adjStart are overwritten
            // from the first run of rows. When the 22 × 40/3 degree transit, searched from three
            // days before date, falls after adjStart and before tithiStart, addDays drops by one.
            // If that transit also precedes the sunrise of tithiStart's day while tithiStart is
            // after it, date moves to that day.
            if (rows.Length == 0)
            {
                return;
            }
            tithiSNo = SerialOf(rows[0]) - 1;
            TryGetTithiStart(tithiSNo, ref adjStart);
            DtType earlier = new DtType();
            SetDate(ref earlier, DateAfter(date, -3));
            double sunrise = astro.SunRise(astro.Days(earlier, tz));
            double transit = CalculateTransit(sunrise, Astronomy.Modulo(22d, 27d) * 40d / 3d, 2, 1);
            if (transit < tithiStart && transit > adjStart)
            {
                if (transit < astro.SunRise(tithiStart) && tithiStart > astro.SunRise(tithiStart))
                {
                    date.NumToDateType(astro.SunRise(tithiStart));
                }
                addDays += -1;
            }
        }

        #endregion
    }
}

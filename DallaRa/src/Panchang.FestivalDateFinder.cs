/*
 * Turns festival rule rows into calendar dates and records them as rows of FestivalMatches,
 * choosing a method by the kind code each rule carries in ItemArray[6]. Most kinds find a run of
 * consecutive DTBinaryFile rows whose time column gives an event's start and end. They then build
 * a day window from sunrise, sunset, moonrise, moonset or fractions of day and night, and pick a
 * date by how the event overlaps that window. Other kinds use a fixed calendar date,
 * GetSignEntryDay, or CalculateTransit with month arithmetic. Rules with a setting string run
 * between ChanageTimeZone and RestoreTimeZone, and one kind switches the global ayanamsa and
 * restores it in a finally block.
 */
using System;
using System.Data;
using System.Collections;

namespace DallaRa
{
	public partial class Panchang
	{
		/// <summary>
		/// Computes festival dates for every type code in FestivalTypeList between rangeStart and rangeEnd (both
		/// inclusive) and adds one row per match to FestivalMatches. The rows are then de-duplicated into the
		/// five out tables, all keyed by the same index 0..count-1. Any exception ends the work and
		/// returns the count reached so far; that is 0 if it happens before the final collection
		/// loop.
		/// </summary>
		private int FindFestivals(ref DallaRa.DtType startDate, out Hashtable names, out Hashtable dates, out Hashtable months, out Hashtable orders, out Hashtable weekdays, byte language, ref DallaRa.DtType workDate, DateTime referenceDate, DateTime baseDate, DateTime rangeStart, DateTime rangeEnd)
		{
			// count grows only in the final collection loop, where it is both the next Hashtable
			// key and the number of entries kept.
			Int32 count = 0;
			// The five tables are created before the try, so every out parameter is assigned even
			// when an exception cuts the work short; the caller then gets empty or partly filled
			// tables rather than nulls.
			names = new Hashtable();
			dates = new Hashtable();
			months = new Hashtable();
			orders = new Hashtable();
			weekdays = new Hashtable();

			// dayStart is the time of day paired with every date in the astro.Days calls below, so
			// all day numbers derived from dates use this one time. It also supplies NumToHours
			// for the half-day and whole-day window codes.
			DallaRa.TmType dayStart = new DallaRa.TmType();
			// moonTime receives MoonRise or MoonSet results, which astro.Days turns back into day
			// numbers for the moon-based windows.
			DallaRa.TmType moonTime = new DallaRa.TmType();

			// dayStart must be filled before any date is turned into a day number, because every
			// later astro.Days call reads it.
			dayStart.StrToTmType(q.ahw(340662104));

			// One Astronomy instance serves every sunrise, sunset, moon and degree calculation in
			// the method.
			DallaRa.Astronomy astro = new DallaRa.Astronomy();

			DataRow row;
			String festivalName = String.Empty;
			// festivals is reused: first for the rule rows of one type code, and after the loops
			// for the sorted FestivalMatches rows that feed the out tables.
			DataRow[] festivals = null, matchRows = null, timeRows = null, startRows = null, sunRows = null;
			String[] festivalTypes = null;

			string typeList = FestivalTypeList;

			Int32 month = 0, day = 0;
			DateTime date = new DateTime();
			DallaRa.DtType tempDate = new DallaRa.DtType();
			DallaRa.DtType yearCursor = new DallaRa.DtType();
			DallaRa.DtType shiftedDay = new DallaRa.DtType();
			DallaRa.DtType foundDate = new DallaRa.DtType();
			// Event and window times are day numbers in which one day is 1.0, so adding 1 moves a
			// time by a day. dayPart and nightPart are fractions of a day and serve as the step
			// for the window codes.
			double dayPart = 0, nextDayPart = 0, sunSet = 0, nightPart = 0, nextNightPart = 0, startGap = 0, endGap = 0, sunRise = 0, nextSunRise = 0, sunSetTime = 0, nextSunSet = 0, moonSet = 0, prevStart = 0, prevEnd = 0, dayNumber = 0, windowStart = 0, windowEnd = 0, eventEnd = 0, eventStart = 0, degree = 0, nextDegree = 0;
			double transit = 0, checkRise = 0, checkNextRise = 0, transitDay = 0, rangeEndDay = 0, starStart = 0, starEnd = 0;
			Byte star = 0, nextStar = 0;
			string[] rule = null;
			string[] ruleParts = null;
			string[] extraParts = null;
			// The separator is matched as a whole string rather than as single characters, because
			// Split receives it inside a string array.
			string separator = q.ahw(340660479);
			// rowNumber tracks positions in DTBinaryFile through the value of its sequence column.
			// One less than a matched row's value gives the row before it, and after a scan it
			// holds the last value of a run of consecutive values.
			Int32 rowNumber = 0;
			Int32 dayOffset = 0;
			// splitChoice picks the date when the event covers a whole window, and fullChoice
			// picks it when the event lies inside one. Each starts from rule[1] or rule[2], with 0
			// treated as 1. A value of 1 keeps the window's own day and 2 moves to the next day.
			Int32 splitChoice = 0;
			Int32 fullChoice = 0;
			Int32 shift = 0;
			Int32 weekday = 0;
			// lastIndex and runLength drive the scans that find how far a run of sequence values
			// rising by one reaches.
			Int32 lastIndex = 0, runLength = 0;
			Int32 startIndex = 0, scanIndex = 0, passCount = 0, extraDays = 0, targetWeekday = 0;
			double monthDay = 0;
			// ayanamsaChar and ayanamsaIndex hold the selection used while kind 6 rules run and
			// the global index to put back afterwards.
			char ayanamsaChar = 'L';
			Byte ayanamsaIndex = 0;
			// firstDate, secondDate and restart let kind 8 rules run their lookup twice and
			// compare the two dates found.
			DateTime firstDate = new DateTime(), secondDate = new DateTime();
			bool restart = false;

			BinaryFileRow = 0;

			festivalName = String.Empty;
			// tithiTarget, lunationCount and lunarMonth feed the CalculateTransit-based month
			// arithmetic of kinds 7 and 10; correction widens the moonset test in kind 7 only.
			double tithiTarget = 0, sunDegree = 0, moonDegree = 0, correction = 0;
			Int32 lunarMonth = 0, lunationCount = 0, repeatFlag = 0, monthIndex = 0;

			// Type codes are handled in list order, so FestivalMatches receives rows grouped by
			// code; the final Select sorts them again before collection.
			festivalTypes = typeList.Split(',');

			try
			{
				// yearCursor carries startDate's day and month and is stepped one year at a time
				// by the kinds that repeat yearly. Each such kind resets it to startDate first, so
				// one festival's stepping never leaks into the next.
				yearCursor = new DallaRa.DtType();
				yearCursor.Day = startDate.Day;
				yearCursor.Month = startDate.Month;
				yearCursor.Year = startDate.Year;

				for (Int32 typeIndex = 0; typeIndex < festivalTypes.Length; typeIndex++)
				{
					// The type code is appended straight to the filter prefix. The sort argument
					// fixes the order in which festivals of one code are processed, and so the
					// order in which their rows are added.
					festivals = SubEventsTable.Select(q.ahw(340660469) + festivalTypes[typeIndex], q.ahw(340660454));

					for (Int32 index = 0; index < festivals.Length; index++)
					{
						// ItemArray[4] holds month and day as month * 100 + day. For 1015, the
						// floor of 1015 / 100 gives month 10 and the remainder gives day 15. Kinds
						// 2, 3 and 8 use these values in their DTBinaryFile filters.
						monthDay = Convert.ToDouble(festivals[index].ItemArray[4]);
						month = Convert.ToInt32(Math.Floor(monthDay / 100));
						day = Convert.ToInt32(monthDay % 100);
						Convert.ToDouble(monthDay % 100);

						// fixed festivals
						if (Convert.ToInt32(festivals[index].ItemArray[6]) == 1)
						{
							// Kind 1 repeats the stored month and day in every year from
							// startDate's year through rangeEnd's year and keeps those inside the
							// range. For 315 it tries month 3, day 15 of each of those years.
							yearCursor.Day = startDate.Day;
							yearCursor.Month = startDate.Month;
							yearCursor.Year = startDate.Year;

							while (yearCursor.Year <= rangeEnd.Year)
							{
								workDate.Month = Convert.ToInt32(Math.Floor(monthDay / 100));
								workDate.Day = Convert.ToInt32(monthDay % 100);
								workDate.Year = yearCursor.Year;

								// A stored value the year cannot hold, such as 229 in a common
								// year, makes this constructor throw, and the outer catch then
								// ends the whole search.
								date = new DateTime(workDate.Year, workDate.Month, workDate.Day);

								// CompareTo on both ends makes the range inclusive, so a date
								// equal to rangeStart or rangeEnd is kept. The same test guards
								// every row added below.
								if (rangeStart.CompareTo(date) <= 0 && rangeEnd.CompareTo(date) >= 0)
								{
									row = FestivalMatches.NewRow();
									// Each added row copies ItemArray[0] of the rule and fills the
									// columns that the final loop copies into weekdays, dates,
									// names, months and orders. Only the month and order values
									// differ between kinds.
									row[q.ahw(340662050)] = festivals[index].ItemArray[0];
									// The sunrise day number, shifted by the zone in degrees over
									// 360 and minus one, is reduced by Modulo with base 7 to give the
									// stored weekday code. The same expression is used for every
									// kind.
									row[q.ahw(340683947)] = (int)DallaRa.Astronomy.Modulo(astro.SunRise(astro.Days(workDate, dayStart)) + DallaRa.GlobalFunction.ActiveSet.dZone / 360d - 1, 7);
									row[q.ahw(340684151)] = workDate.Day;
									row[q.ahw(340662044)] = workDate.Month;
									row[q.ahw(340662024)] = workDate.Year;
									// language 1 takes the name from one rule column and any other
									// value takes it from a second, so callers choose between two
									// stored name columns.
									if (language == 1)
									{
										row[q.ahw(340662021)] = festivals[index][q.ahw(340660427)];
									}
									else
									{
										row[q.ahw(340662021)] = festivals[index][q.ahw(340660282)];
									}
									// Kind 1 stores the raw month * 100 + day value as its month
									// value and its kind code as its order value.
									row[q.ahw(340662134)] = monthDay;
									row[q.ahw(340662115)] = Convert.ToInt32(festivals[index].ItemArray[6]);
									FestivalMatches.Rows.Add(row);
								}
								// The year advances even when the date falls outside the range, so
								// years before rangeStart are tried and dropped rather than
								// skipped in advance.
								yearCursor.Year = yearCursor.Year + 1;
							}
						}

						// multiple day events
						if (Convert.ToInt32(festivals[index].ItemArray[6]) == 2)
						{
							// Kind 2 locates each event as a run of DTBinaryFile rows matching the
							// stored month and day. It then walks day by day from the event's
							// start date until the event's relation to the day window settles the
							// date.
							repeatFlag = 0;

							// rule and extraParts start as one empty string, so the rule[0] tests
							// below see an empty code when the rule column is blank.
							rule = new string[] { string.Empty };
							extraParts = new string[] { string.Empty };

							// The three choices are reset here and again for every run, and
							// re-read from the rule on each pass of the day walk, so an adjustment
							// from an earlier festival or run never carries over.
							dayOffset = 0;
							splitChoice = 0;
							fullChoice = 0;

							// When a setting string is present, the ChanageTimeZone call here
							// is paired with the RestoreTimeZone call after the kind finishes.
							// Both checks use the same condition, so they must stay matched. The
							// split must yield at least five parts.
							if (festivals[index][q.ahw(340660266)].ToString() != string.Empty)
							{
								extraParts = festivals[index][q.ahw(340660266)].ToString().Split(new string[] { separator }, StringSplitOptions.None);
								ChanageTimeZone(extraParts[2], extraParts[3], extraParts[4]);
							}

							// The rule column is comma separated. rule[0] names the window,
							// rule[1] gives splitChoice, rule[2] fullChoice and rule[3] dayOffset.
							// Missing or empty parts leave the defaults.
							if (festivals[index][q.ahw(340660262)].ToString() != string.Empty)
							{
								rule = festivals[index][q.ahw(340660262)].ToString().Split(',');
							}

							// When the rule's flag column is 1, the filter admits two month
							// values: month - 1 with month + 11 for days below 16, and month - 1
							// with month + 12 from day 16 on. For month 3 that is 2 or 14 at day
							// 10, and 2 or 15 at day 20.
							if (Convert.ToInt32(festivals[index][q.ahw(340660244)]) == 1)
							{
								if (day < 16)
								{
									startRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12 - 1) + q.ahw(340660345) + day, q.ahw(340683121));
								}
								else
								{
									startRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12) + q.ahw(340660345) + day, q.ahw(340683121));
								}
							}
							else
							{
								// Without the flag only month - 1 is matched, so stored month 1
								// looks for the table value 0.
								startRows = DTBinaryFile.Select(q.ahw(340660334) + (month - 1) + q.ahw(340660315) + day, q.ahw(340683121));
							}

							// repeatFlag is set to 1 before the runs are walked, so the check at
							// the end of each run never stops the loop, and every run yields its
							// own date.
							repeatFlag = 1;
							if (startRows.Length > 0)
							{
								// startIndex is also moved inside the body to the last row of the
								// run just handled, so the for step lands on the first row of the
								// next run.
								for (startIndex = 0; startIndex < startRows.Length; startIndex++)
								{
									splitChoice = 0;
									fullChoice = 0;
									dayOffset = 0;
									// The event's start is the time stored on the row just before
									// the first match. For a first match with sequence value 41,
									// rowNumber becomes 40, and that row's time is eventStart.
									rowNumber = Convert.ToInt32(startRows[startIndex][q.ahw(340683185)]) - 1;
									timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);

									if (timeRows.Length > 0)
									{
										eventStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
										// workDate is the caller's object and is rewritten here.
										// From this point it is the day under test, and when the
										// method returns it keeps the last day set.
										workDate.NumToDateType(eventStart);
										lastIndex = 0;
										runLength = 0;
										// The scan counts how far the sequence values rise by one
										// from the first match. With matches 41, 42, 43, 47 and
										// rowNumber 40, runLength reaches 4 at 47, which is not
										// 44, so the scan stops with lastIndex on the row holding
										// 43.
										for (scanIndex = startIndex; scanIndex < startRows.Length; scanIndex++)
										{
											runLength++;
											if (Convert.ToInt32(startRows[scanIndex][q.ahw(340683185)]) != rowNumber + runLength)
											{
												break;
											}
											lastIndex = scanIndex;
										}
										// eventEnd is read from the last row of the run. A run of
										// a single row 41 still gives distinct times: the start
										// comes from row 40 and the end from row 41.
										rowNumber = Convert.ToInt32(startRows[lastIndex][q.ahw(340683185)]);
										startIndex = lastIndex;
										timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);

										if (timeRows.Length > 0)
										{
											eventEnd = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);

											// Each pass tests one day. A row is added and the walk
											// ends when the event began before the window and
											// either ends inside it or runs past it. The walk
											// moves to the next day only while the event starts
											// and ends after the window's bounds; any other case
											// leaves for the inside-the-window test below.
											while (true)
											{
												// CurrentSunRise is a shared member, so the last
												// sunrise computed here stays visible to other code
												// after the method returns.
												CurrentSunRise = astro.SunRise(astro.Days(workDate, dayStart));
												sunRise = CurrentSunRise;
												// The argument is moved 1.5 days past today's
												// sunrise, so the call is made for the following day
												// and gives the next sunrise without a calendar
												// step.
												nextSunRise = astro.SunRise(CurrentSunRise + 1.5);
												sunSet = astro.SunSet(astro.Days(workDate, dayStart));
												sunSetTime = sunSet;
												nextSunSet = astro.SunSet(sunSet + 1);
												// dayPart is one fifteenth of the TimeNum gap from
												// sunrise to sunset, divided by 24; nightPart wraps
												// its gap with +24. With TimeNum values 6.0 and
												// 19.5, dayPart = 13.5 / 360 = 0.0375 and nightPart
												// = 10.5 / 360 = 0.0292. The next-day pair uses the
												// next sunrise and sunset the same way.
												dayPart = (astro.TimeNum(sunSetTime) - astro.TimeNum(sunRise)) / 15d / 24d;
												nightPart = (astro.TimeNum(sunRise) - astro.TimeNum(sunSetTime) + 24) / 15d / 24d;
												nextDayPart = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15d / 24d;
												nextNightPart = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24) / 15d / 24d;

												// windowStart defaults to today's sunrise. The first
												// code below keeps this default and sets only the
												// end; the codes that follow move the start as well.
												windowStart = CurrentSunRise;

												// This branch handles the general window codes. Of
												// the fifteen codes excluded here, five get special
												// windows in the else-if chain below, and the other
												// ten fall to the plain sunrise-to-sunrise window in
												// the final else.
												if (rule.Length > 0 && rule[0] != string.Empty
												&& rule[0] != q.ahw(340660297)
												&& rule[0] != q.ahw(340660295)
												&& rule[0] != q.ahw(340660669)
												&& rule[0] != q.ahw(340660650)
												&& rule[0] != q.ahw(340660645)
												&& rule[0] != q.ahw(340660627)
												&& rule[0] != q.ahw(340660616)
												&& rule[0] != q.ahw(340660612)
												&& rule[0] != q.ahw(340660720)
												&& rule[0] != q.ahw(340660716)
												&& rule[0] != q.ahw(340660697)
												&& rule[0] != q.ahw(340660692)
												&& rule[0] != q.ahw(340660672)
												&& rule[0] != q.ahw(340660541)
												&& rule[0] != q.ahw(340660521))
												{
													if (rule[0] == q.ahw(340681697))
													{
														windowEnd = astro.SunRise(windowStart + 1.5);
													}
													else if (rule[0] == q.ahw(340681242))
													{
														windowStart = sunSetTime;
														windowEnd = astro.SunSet(windowStart + 1);
													}
													else if (rule[0] == q.ahw(340682113))
													{
														// For a sunrise at day number 100.25 where
														// NumToHours gives 6, the start is 100.25 + 0.5 -
														// 0.25 = 100.5, and the window ends at 101.5.
														windowStart = CurrentSunRise + 0.5 - dayStart.NumToHours(CurrentSunRise) / 24d;
														windowEnd = windowStart + 1;
													}
													else if (rule[0] == q.ahw(340660516))
													{
														// This is the same form with a whole day in place of
														// half: 100.25 + 1 - 0.25 = 101.0, ending at 102.0.
														windowStart = CurrentSunRise + 1 - dayStart.NumToHours(CurrentSunRise) / 24d;
														windowEnd = windowStart + 1;
													}
													else if (rule[0] == q.ahw(340660498))
													{
														// The moon windows run from the moonrise on workDate
														// to the moonrise on the date one day later, so
														// their length follows the moon and is not fixed at
														// one day.
														moonTime = astro.MoonRise(workDate);
														windowStart = astro.Days(workDate, moonTime);
														tempDate.NumToDateType(windowStart + 1);
														moonTime = astro.MoonRise(tempDate);
														windowEnd = astro.Days(tempDate, moonTime);
													}
													else if (rule[0] == q.ahw(340660489))
													{
														moonTime = astro.MoonSet(workDate);
														windowStart = astro.Days(workDate, moonTime);
														tempDate.NumToDateType(windowStart + 1);
														moonTime = astro.MoonSet(tempDate);
														windowEnd = astro.Days(tempDate, moonTime);
													}
													else if (rule[0] == q.ahw(340660480))
													{
														// These five codes start the window 3, 6, 9, 12 or
														// 15 day parts after sunrise and end it three parts
														// fewer after the next sunrise, so for the 3 code
														// the end is the next sunrise itself. With dayPart
														// 0.0375, the 6 code starts 0.225 after sunrise.
														windowStart = sunRise + 3 * dayPart;
														windowEnd = nextSunRise;
													}
													else if (rule[0] == q.ahw(340660607))
													{
														windowStart = sunRise + 6 * dayPart;
														windowEnd = nextSunRise + 3 * nextDayPart;
													}
													else if (rule[0] == q.ahw(340660598))
													{
														windowStart = sunRise + 9 * dayPart;
														windowEnd = nextSunRise + 6 * nextDayPart;
													}
													else if (rule[0] == q.ahw(340660589))
													{
														windowStart = sunRise + 12 * dayPart;
														windowEnd = nextSunRise + 9 * nextDayPart;
													}
													else if (rule[0] == q.ahw(340660580))
													{
														windowStart = sunRise + 15 * dayPart;
														windowEnd = nextSunRise + 12 * nextDayPart;
													}
													else if (rule[0] == q.ahw(340660563))
													{
														// The night codes mirror the day ones from sunset
														// using nightPart: they start 3, 6, 9, 12 or 15
														// parts after sunset and end three parts fewer after
														// the next sunset.
														windowStart = sunSetTime + 3 * nightPart;
														windowEnd = nextSunSet;
													}
													else if (rule[0] == q.ahw(340660554))
													{
														windowStart = sunSetTime + 6 * nightPart;
														windowEnd = nextSunSet + 3 * nextNightPart;
													}
													else if (rule[0] == q.ahw(340660545))
													{
														windowStart = sunSetTime + 9 * nightPart;
														windowEnd = nextSunSet + 6 * nextNightPart;
													}
													else if (rule[0] == q.ahw(340660920))
													{
														windowStart = sunSetTime + 12 * nightPart;
														windowEnd = nextSunSet + 9 * nextNightPart;
													}
													else if (rule[0] == q.ahw(340660919))
													{
														windowStart = sunSetTime + 15 * nightPart;
														windowEnd = nextSunSet + 12 * nextNightPart;
													}
													else if (rule[0] == q.ahw(340660910))
													{
														// Both 8 codes end one part earlier on the next day,
														// at 7 parts after the next sunrise or sunset.
														windowStart = sunRise + 8 * dayPart;
														windowEnd = nextSunRise + 7 * nextDayPart;
													}
													else if (rule[0] == q.ahw(340660891))
													{
														windowStart = sunSetTime + 8 * nightPart;
														windowEnd = nextSunSet + 7 * nextNightPart;
													}
													else if (rule[0].Contains("+"))
													{
														// A code containing '+' carries a number after it.
														// Without the tested suffix, the number is scaled by
														// 0.4 and taken as hours past sunrise: 5 gives 5 *
														// 0.4 / 24 = 0.0833 of a day, and the window is one
														// day long.
														if (!rule[0].EndsWith(q.ahw(340660886)))
														{
															ruleParts = rule[0].Split('+');
															windowStart = CurrentSunRise + Convert.ToDouble(Convert.ToDouble(ruleParts[1]) * 0.4) / 24;
															windowEnd = windowStart + 1;
														}
														else if (rule[0].StartsWith(q.ahw(340660877)))
														{
															// With the suffix, the text after '+' up to its
															// first space is a count of parts. A count of 2.5
															// starts the window 2.5 * dayPart after sunrise and
															// ends it 2.5 * nextDayPart after the next sunrise;
															// the other prefix does the same from sunset with
															// night parts.
															ruleParts = rule[0].Split('+');
															ruleParts = ruleParts[1].Split(' ');
															windowStart = sunRise + Convert.ToDouble(ruleParts[0]) * dayPart;
															windowEnd = nextSunRise + Convert.ToDouble(ruleParts[0]) * nextDayPart;
														}
														else if (rule[0].StartsWith(q.ahw(340660987)))
														{
															ruleParts = rule[0].Split('+');
															ruleParts = ruleParts[1].Split(' ');
															windowStart = sunSetTime + Convert.ToDouble(ruleParts[0]) * nightPart;
															windowEnd = nextSunSet + Convert.ToDouble(ruleParts[0]) * nextNightPart;
														}
													}
												}
												else if (rule[0] == q.ahw(340660616))
												{
													// These five special codes reuse the formulas of
													// four general codes: whole day from NumToHours,
													// night 3, day 12 and day 9. Each is also handled by
													// name in the overlap tests below.
													windowStart = CurrentSunRise + 1 - dayStart.NumToHours(CurrentSunRise) / 24d;
													windowEnd = windowStart + 1;
												}
												else if (rule[0] == q.ahw(340660612))
												{
													windowStart = CurrentSunRise + 1 - dayStart.NumToHours(CurrentSunRise) / 24d;
													windowEnd = windowStart + 1;
												}
												else if (rule[0] == q.ahw(340660650))
												{
													windowStart = sunSetTime + 3 * nightPart;
													windowEnd = nextSunSet;
												}
												else if (rule[0] == q.ahw(340660627))
												{
													windowStart = sunRise + 12 * dayPart;
													windowEnd = nextSunRise + 9 * nextDayPart;
												}
												else if (rule[0] == q.ahw(340660720))
												{
													windowStart = sunRise + 9 * dayPart;
													windowEnd = nextSunRise + 6 * nextDayPart;
												}
												else
												{
													// Empty codes and the other ten special codes are
													// tested against a window from sunrise to the next
													// sunrise.
													windowStart = CurrentSunRise;
													windowEnd = astro.SunRise(windowStart + 1.5);
												}

												// These values are re-read on every pass, so any
												// change made in the tests below counts only for the
												// pass that ends the walk.
												if (rule.Length >= 2 && rule[1] != string.Empty)
												{
													splitChoice = Convert.ToInt32(rule[1]);
												}

												if (rule.Length >= 3 && rule[2] != string.Empty)
												{
													fullChoice = Convert.ToInt32(rule[2]);
												}

												if (rule.Length >= 4 && rule[3] != string.Empty)
												{
													dayOffset = Convert.ToInt32(rule[3]);
												}

												// event lies within one day
												if (eventStart < windowStart && eventEnd < windowEnd)
												{
													// Here the event began before the window and ends
													// inside it. The special codes may nudge dayOffset
													// or move workDate before the date is fixed; with no
													// special code the date is the day under test plus
													// dayOffset.
													if (rule[0] == q.ahw(340660650))
													{
														// The next day value, day + 1, is looked up with the
														// same month rule as the first lookup plus a further
														// filter term on rowNumber - 1. The day + 1 < 16
														// test picks the month pair just as the day < 16
														// test did.
														if (Convert.ToInt32(festivals[index][q.ahw(340660244)]) == 1)
														{
															if (day + 1 < 16)
															{
																matchRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12 - 1) + q.ahw(340660345) + (day + 1) + q.ahw(340660977) + (rowNumber - 1), q.ahw(340683121));
															}
															else
															{
																matchRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12) + q.ahw(340660345) + (day + 1) + q.ahw(340660977) + (rowNumber - 1), q.ahw(340683121));
															}
														}
														else
														{
															matchRows = DTBinaryFile.Select(q.ahw(340660334) + (month - 1) + q.ahw(340660315) + (day + 1) + q.ahw(340660977) + (rowNumber - 1), q.ahw(340683121));
														}

														if (matchRows.Length > 0)
														{
															// The run for day + 1 is measured like the first
															// run: prevStart comes from the row before its first
															// match, and prevEnd from the last of its
															// consecutive values. This scan starts at the first
															// match and compares against rowNumber + 1 +
															// scanIndex.
															rowNumber = Convert.ToInt32(matchRows[0][q.ahw(340683185)]) - 1;
															timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);
															if (timeRows.Length > 0)
															{
																prevStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
															}
															lastIndex = 0;
															for (scanIndex = 0; scanIndex < matchRows.Length; scanIndex++)
															{
																if (Convert.ToInt32(matchRows[scanIndex][q.ahw(340683185)]) != rowNumber + 1 + scanIndex)
																{
																	break;
																}
																lastIndex = scanIndex;
															}
															rowNumber = Convert.ToInt32(matchRows[lastIndex][q.ahw(340683185)]);
															timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);
															if (timeRows.Length > 0)
															{
																prevEnd = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
															}

															// dayOffset moves one day later only when two things
															// hold: the event ends more than 0.4375 of a day
															// after the next sunrise, and the run for day + 1
															// lasts longer than this event, comparing prevEnd -
															// prevStart with eventEnd - eventStart.
															if (eventEnd > astro.SunRise(astro.SunRise(astro.Days(workDate, dayStart)) + 1.5) + 0.4375 && (prevEnd - prevStart) > (eventEnd - eventStart))
															{
																dayOffset++;
															}
														}
													}
													else if (rule[0] == q.ahw(340660720))
													{
														// The previous day value, day - 1, is looked up
														// without the rowNumber term, and only the start of
														// its run is used.
														if (Convert.ToInt32(festivals[index][q.ahw(340660244)]) == 1)
														{
															if (day - 1 < 16)
															{
																matchRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12 - 1) + q.ahw(340660345) + (day - 1), q.ahw(340683121));
															}
															else
															{
																matchRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12) + q.ahw(340660345) + (day - 1), q.ahw(340683121));
															}
														}
														else
														{
															matchRows = DTBinaryFile.Select(q.ahw(340660334) + (month - 1) + q.ahw(340660315) + (day - 1), q.ahw(340683121));
														}

														if (matchRows.Length > 0)
														{
															// prevStart is the time on the row before the first
															// match for day - 1.
															rowNumber = Convert.ToInt32(matchRows[0][q.ahw(340683185)]) - 1;
															timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);
															if (timeRows.Length > 0)
															{
																prevStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
															}

															// The crossing search starts from the sunrise three
															// days before the day under test. Its target is 22 *
															// 40 / 3 = 293.33. By the star formula used here,
															// floor(293.33 * 3 / 40) + 1 = 23, so this target is
															// where star 22 ends. The 2 passed matches the first
															// argument of the CalcDegreePanchang calls that read
															// the star.
															date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
															date = date.AddDays(-3);

															shiftedDay = new DallaRa.DtType();
															shiftedDay.Day = date.Day;
															shiftedDay.Month = date.Month;
															shiftedDay.Year = date.Year;

															sunRise = astro.SunRise(astro.Days(shiftedDay, dayStart));

															star = 22;
															transit = DallaRa.Astronomy.Modulo((double)star, 27);
															transit = CalculateTransit(sunRise, transit * 40 / 3, 2, 1);

															shift = 0;
															// When that point falls between the start of the
															// previous day's run and the start of this event,
															// the date moves one day earlier. If the point also
															// comes before the sunrise at eventStart, while the
															// event starts after that sunrise, workDate is first
															// set to that sunrise's day.
															if (transit < eventStart && transit > prevStart)
															{
																shift = -1;
																if (transit < astro.SunRise(eventStart) && eventStart > astro.SunRise(eventStart))
																{
																	sunRise = astro.SunRise(eventStart);
																	workDate.NumToDateType(sunRise);
																	shift = -1;
																}
																dayOffset += shift;
															}
														}
													}
													else if (rule[0] == q.ahw(340660645))
													{
														// The date moves back a day when the event ends
														// before one day part after sunrise has passed.
														if (eventEnd < astro.SunRise(astro.Days(workDate, dayStart)) + dayPart)
														{
															dayOffset += -1;
														}
													}
													else if (rule[0] == q.ahw(340660297))
													{
														if (Convert.ToInt32(festivals[index][q.ahw(340660244)]) == 1)
														{
															if (day + 1 < 16)
															{
																matchRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12 - 1) + q.ahw(340660345) + (day + 1) + q.ahw(340660977) + (rowNumber - 1), q.ahw(340683121));
															}
															else
															{
																matchRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12) + q.ahw(340660345) + (day + 1) + q.ahw(340660977) + (rowNumber - 1), q.ahw(340683121));
															}
														}
														else
														{
															matchRows = DTBinaryFile.Select(q.ahw(340660334) + (month - 1) + q.ahw(340660315) + (day + 1) + q.ahw(340660977) + (rowNumber - 1), q.ahw(340683121));
														}

														if (matchRows.Length > 0)
														{
															rowNumber = Convert.ToInt32(matchRows[0][q.ahw(340683185)]) - 1;
															timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);
															if (timeRows.Length > 0)
															{
																prevStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
															}
															lastIndex = 0;
															for (scanIndex = 0; scanIndex < matchRows.Length; scanIndex++)
															{
																if (Convert.ToInt32(matchRows[scanIndex][q.ahw(340683185)]) != rowNumber + 1 + scanIndex)
																{
																	break;
																}
																lastIndex = scanIndex;
															}
															rowNumber = Convert.ToInt32(matchRows[lastIndex][q.ahw(340683185)]);
															timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);
															if (timeRows.Length > 0)
															{
																prevEnd = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
															}

															// The date moves back a day when the run for day + 1
															// lies wholly within one sunrise-to-sunrise day: it
															// starts after the sunrise found for prevStart and
															// ends before the sunrise after that.
															checkRise = astro.SunRise(prevStart);
															checkNextRise = astro.SunRise(checkRise + 1.5);

															if (prevStart > checkRise && prevEnd < checkNextRise)
															{
																dayOffset += -1;
															}
														}
													}
													else if (rule[0] == q.ahw(340660627))
													{
														// The star is floor(Modulo(degree, 360) * 3 / 40) +
														// 1, so each star spans 13.33 degrees and values run
														// from 1 to 27; 100 degrees gives floor(7.5) + 1 =
														// 8.
														degree = astro.CalcDegreePanchang(2, windowStart);
														star = (byte)(Math.Floor(DallaRa.Astronomy.Modulo(degree, 360) * 3 / 40) + 1);

														nextDegree = astro.CalcDegreePanchang(2, windowEnd);
														nextStar = (byte)(Math.Floor(DallaRa.Astronomy.Modulo(nextDegree, 360) * 3 / 40) + 1);

														// The date moves one day later only when the event
														// lasts beyond three next-day parts after the next
														// sunrise and the window ends in star 22 without
														// having started in it.
														if (eventStart < windowStart && eventEnd > astro.SunRise(astro.SunRise(astro.Days(workDate, dayStart)) + 1.5) + (3 * nextDayPart) && nextStar == 22 && star != nextStar)
														{
															dayOffset++;
														}
													}
													else if (rule[0] == q.ahw(340660295))
													{
														// For this code windowStart is sunrise, so the date
														// moves back when the event ends within the first
														// three day parts.
														if (eventEnd < windowStart + 3 * dayPart)
														{
															dayOffset += -1;
														}
													}
													else if (rule[0] == q.ahw(340660669))
													{
														// Same test with twelve day parts instead of three.
														if (eventEnd < windowStart + 12 * dayPart)
														{
															dayOffset += -1;
														}
													}
													else if (rule[0] == q.ahw(340660716))
													{
														// The date moves one day later when the window ends
														// in star 8, whether star 8 begins inside the window
														// or covers both of its ends.
														degree = astro.CalcDegreePanchang(2, windowStart);
														star = (byte)(Math.Floor(DallaRa.Astronomy.Modulo(degree, 360) * 3 / 40) + 1);

														nextDegree = astro.CalcDegreePanchang(2, windowEnd);
														nextStar = (byte)(Math.Floor(DallaRa.Astronomy.Modulo(nextDegree, 360) * 3 / 40) + 1);

														if ((nextStar == 8 && star != nextStar) || (star == 8 && nextStar == 8))
														{
															dayOffset++;
														}
													}
													else if (rule[0] == q.ahw(340660612))
													{
														// Here the stars are read at the event's own start
														// and end, not at the window.
														degree = astro.CalcDegreePanchang(2, eventStart);
														star = (byte)(Math.Floor(DallaRa.Astronomy.Modulo(degree, 360) * 3 / 40) + 1);

														nextDegree = astro.CalcDegreePanchang(2, eventEnd);
														nextStar = (byte)(Math.Floor(DallaRa.Astronomy.Modulo(nextDegree, 360) * 3 / 40) + 1);

														// When either star is 4, workDate moves back three
														// days, and the crossing at 3 * 40 / 3 = 40 degrees,
														// where star 4 begins, is sought from that sunrise.
														// A crossing inside the event gives its own sunrise;
														// an event starting after the crossing gives the
														// sunrise at eventStart. Otherwise the sunrise three
														// days back stays, and workDate becomes that
														// sunrise's day.
														if (star == 4 || nextStar == 4)
														{
															date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
															date = date.AddDays(-3);

															workDate.Day = date.Day;
															workDate.Month = date.Month;
															workDate.Year = date.Year;

															sunRise = astro.SunRise(astro.Days(workDate, dayStart));

															star = 3;
															transit = DallaRa.Astronomy.Modulo((double)star, 27);
															transit = CalculateTransit(sunRise, transit * 40 / 3, 2, 1);

															if (transit > eventStart && transit < eventEnd)
															{
																sunRise = astro.SunRise(transit);
															}
															else if (eventStart > transit)
															{
																sunRise = astro.SunRise(eventStart);
															}

															workDate.NumToDateType(sunRise);
														}
													}
													else if (rule[0] == q.ahw(340660697))
													{
														if (Convert.ToInt32(festivals[index][q.ahw(340660244)]) == 1)
														{
															if (day + 1 < 16)
															{
																matchRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12 - 1) + q.ahw(340660345) + (day + 1) + q.ahw(340660977) + (rowNumber - 1), q.ahw(340683121));
															}
															else
															{
																matchRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12) + q.ahw(340660345) + (day + 1) + q.ahw(340660977) + (rowNumber - 1), q.ahw(340683121));
															}
														}
														else
														{
															matchRows = DTBinaryFile.Select(q.ahw(340660334) + (month - 1) + q.ahw(340660315) + (day + 1) + q.ahw(340660977) + (rowNumber - 1), q.ahw(340683121));
														}

														if (matchRows.Length > 0)
														{
															rowNumber = Convert.ToInt32(matchRows[0][q.ahw(340683185)]) - 1;
															timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);
															if (timeRows.Length > 0)
															{
																prevStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
															}
															lastIndex = 0;
															for (scanIndex = 0; scanIndex < matchRows.Length; scanIndex++)
															{
																if (Convert.ToInt32(matchRows[scanIndex][q.ahw(340683185)]) != rowNumber + 1 + scanIndex)
																{
																	break;
																}
																lastIndex = scanIndex;
															}
															rowNumber = Convert.ToInt32(matchRows[lastIndex][q.ahw(340683185)]);
															timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);
															if (timeRows.Length > 0)
															{
																prevEnd = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
															}

															checkRise = astro.SunRise(prevStart);
															checkNextRise = astro.SunRise(checkRise + 1.5);

															// The date moves one day earlier when the event ends
															// within 1/60 of a day after windowStart, or when
															// the run for day + 1 ends before the second sunrise
															// counted from its start.
															if (eventEnd < windowStart + 1d / 60 || prevEnd < checkNextRise)
															{
																dayOffset += -1;
															}
														}
													}
													else if (rule[0] == q.ahw(340660672) || rule[0] == q.ahw(340660692) || rule[0] == q.ahw(340660541) || rule[0] == q.ahw(340660521))
													{
														degree = astro.CalcDegreePanchang(2, windowStart);
														star = (byte)(Math.Floor(DallaRa.Astronomy.Modulo(degree, 360) * 3 / 40) + 1);

														// workDate moves back three days so the crossing
														// search begins before the day under test. dayPart
														// is recomputed for that earlier day and used in the
														// sunset test below.
														date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
														date = date.AddDays(-3);

														workDate.Day = date.Day;
														workDate.Month = date.Month;
														workDate.Year = date.Year;

														sunRise = astro.SunRise(astro.Days(workDate, dayStart));
														sunSetTime = astro.SunSet(astro.Days(workDate, dayStart));

														dayPart = (astro.TimeNum(sunSetTime) - astro.TimeNum(sunRise)) / 15d / 24d;

														if (rule[0] == q.ahw(340660672))
														{
															star = 18;
														}
														else if (rule[0] == q.ahw(340660692))
														{
															star = 19;
														}
														else if (rule[0] == q.ahw(340660541))
														{
															star = 20;
														}
														else
														{
															star = 21;
														}
														// The target star * 40 / 3 is where the next star
														// begins: 18 gives 240 degrees and 21 gives 280.
														// workDate becomes the day of the sunrise found for
														// that crossing, and sunSetTime is the sunset from
														// that sunrise.
														transit = DallaRa.Astronomy.Modulo((double)star, 27);
														transit = CalculateTransit(sunRise, transit * 40 / 3, 2, 1);

														sunRise = astro.SunRise(transit);
														sunSetTime = astro.SunSet(sunRise);

														workDate.NumToDateType(sunRise);

														// For star 21, the date moves one day later when the
														// crossing comes 0.375 of a day or more after that
														// sunset. For the other three stars, it moves when
														// the crossing comes no earlier than three day parts
														// before sunset.
														if (star == 21)
														{
															if (!(transit < sunSetTime + 0.375))
															{
																dayOffset++;
															}
														}
														else if (!(transit < sunSetTime - 3 * dayPart))
														{
															dayOffset++;
														}
													}

													// The date is the day under test, possibly moved by
													// the special codes, plus dayOffset. The stored
													// month value is month - 1, so stored month 10 gives
													// 9.
													date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
													date = date.AddDays(dayOffset);

													workDate.Day = date.Day;
													workDate.Month = date.Month;
													workDate.Year = date.Year;

													if (rangeStart.CompareTo(date) <= 0 && rangeEnd.CompareTo(date) >= 0)
													{
														row = FestivalMatches.NewRow();
														row[q.ahw(340662050)] = festivals[index].ItemArray[0];
														row[q.ahw(340683947)] = (int)DallaRa.Astronomy.Modulo(astro.SunRise(astro.Days(workDate, dayStart)) + DallaRa.GlobalFunction.ActiveSet.dZone / 360d - 1, 7);
														row[q.ahw(340684151)] = workDate.Day;
														row[q.ahw(340662044)] = workDate.Month;
														row[q.ahw(340662024)] = workDate.Year;
														if (language == 1)
														{
															row[q.ahw(340662021)] = festivals[index][q.ahw(340660427)];
														}
														else
														{
															row[q.ahw(340662021)] = festivals[index][q.ahw(340660282)];
														}
														row[q.ahw(340662134)] = (month - 1);
														row[q.ahw(340662115)] = Convert.ToInt32(festivals[index].ItemArray[6]);
														FestivalMatches.Rows.Add(row);
													}
													// Leaving the walk here also skips the
													// inside-the-window test below, which needs
													// eventStart > windowStart and so cannot hold.
													break;
												}

												// event spans two days
												if (eventStart < windowStart && eventEnd > windowEnd)
												{
													// startGap is how much of the event lies before the
													// window and endGap how much lies after it; split
													// codes 3 and 4 compare them.
													startGap = windowStart - eventStart;
													endGap = eventEnd - windowEnd;
													// An unset splitChoice means 1, the window's own
													// day. Values 3 to 6 are resolved below to 1 or 2.
													if (splitChoice == 0)
													{
														splitChoice = 1;
													}

													if (splitChoice > 2)
													{
														// Code 3 picks the next day when the event overhangs
														// the window by more than three parts on both sides;
														// otherwise a larger startGap keeps the day and ties
														// go to the next. Code 4 keeps the day on a double
														// overhang, a larger endGap picks the next day, and
														// ties stay on this day.
														if (splitChoice == 3)
														{
															if ((windowStart - (3 * dayPart)) > eventStart && (windowEnd + (3 * nextDayPart)) < eventEnd)
															{
																splitChoice = 2;
															}
															else if (startGap > endGap)
															{
																splitChoice = 1;
															}
															else
															{
																splitChoice = 2;
															}
														}
														else if (splitChoice == 4)
														{
															if ((windowStart - (3 * dayPart)) > eventStart && (windowEnd + (3 * nextDayPart)) < eventEnd)
															{
																splitChoice = 1;
															}
															else if (startGap < endGap)
															{
																splitChoice = 2;
															}
															else
															{
																splitChoice = 1;
															}
														}
														else if (splitChoice == 5)
														{
															// Code 5 looks at the start side only: the day is
															// kept when the event began more than a margin
															// before the window. The margin is three parts for
															// the day or night codes and one part for the 8 and
															// '+' codes. Code 6 looks at the end side and picks
															// the next day when the event runs past the window
															// end by more than the margin.
															if (rule[0] == q.ahw(340660480)
															|| rule[0] == q.ahw(340660607)
															|| rule[0] == q.ahw(340660598)
															|| rule[0] == q.ahw(340660589)
															|| rule[0] == q.ahw(340660580))
															{
																if ((windowStart - (3 * dayPart)) > eventStart)
																{
																	splitChoice = 1;
																}
																else
																{
																	splitChoice = 2;
																}
															}
															else if (rule[0] == q.ahw(340660563)
															|| rule[0] == q.ahw(340660554)
															|| rule[0] == q.ahw(340660545)
															|| rule[0] == q.ahw(340660920)
															|| rule[0] == q.ahw(340660919))
															{
																if ((windowStart - (3 * nightPart)) > eventStart)
																{
																	splitChoice = 1;
																}
																else
																{
																	splitChoice = 2;
																}
															}
															else if (rule[0] == q.ahw(340660910)
															|| rule[0].StartsWith(q.ahw(340660877)))
															{
																if ((windowStart - dayPart) > eventStart)
																{
																	splitChoice = 1;
																}
																else
																{
																	splitChoice = 2;
																}
															}
															else if (rule[0] == q.ahw(340660891)
															|| rule[0].StartsWith(q.ahw(340660987)))
															{
																if ((windowStart - nightPart) > eventStart)
																{
																	splitChoice = 1;
																}
																else
																{
																	splitChoice = 2;
																}
															}
														}
														else if (splitChoice == 6)
														{
															if (rule[0] == q.ahw(340660480)
															|| rule[0] == q.ahw(340660607)
															|| rule[0] == q.ahw(340660598)
															|| rule[0] == q.ahw(340660589)
															|| rule[0] == q.ahw(340660580))
															{
																if ((windowEnd + (3 * nextDayPart)) < eventEnd)
																{
																	splitChoice = 2;
																}
																else
																{
																	splitChoice = 1;
																}
															}
															else if (rule[0] == q.ahw(340660563)
															|| rule[0] == q.ahw(340660554)
															|| rule[0] == q.ahw(340660545)
															|| rule[0] == q.ahw(340660920)
															|| rule[0] == q.ahw(340660919))
															{
																if ((windowEnd + (3 * nextNightPart)) < eventEnd)
																{
																	splitChoice = 2;
																}
																else
																{
																	splitChoice = 1;
																}
															}
															else if (rule[0] == q.ahw(340660910)
															|| rule[0].StartsWith(q.ahw(340660877)))
															{
																if ((windowEnd + nextDayPart) < eventEnd)
																{
																	splitChoice = 2;
																}
																else
																{
																	splitChoice = 1;
																}
															}
															else if (rule[0] == q.ahw(340660891)
															|| rule[0].StartsWith(q.ahw(340660987)))
															{
																if ((windowEnd + nextNightPart) < eventEnd)
																{
																	splitChoice = 2;
																}
																else
																{
																	splitChoice = 1;
																}
															}
														}
													}

													if (rule[0] == q.ahw(340660297))
													{
														if (Convert.ToInt32(festivals[index][q.ahw(340660244)]) == 1)
														{
															if (day + 1 < 16)
															{
																matchRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12 - 1) + q.ahw(340660345) + (day + 1) + q.ahw(340660977) + (rowNumber - 1), q.ahw(340683121));
															}
															else
															{
																matchRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12) + q.ahw(340660345) + (day + 1) + q.ahw(340660977) + (rowNumber - 1), q.ahw(340683121));
															}
														}
														else
														{
															matchRows = DTBinaryFile.Select(q.ahw(340660334) + (month - 1) + q.ahw(340660315) + (day + 1) + q.ahw(340660977) + (rowNumber - 1), q.ahw(340683121));
														}

														if (matchRows.Length > 0)
														{
															rowNumber = Convert.ToInt32(matchRows[0][q.ahw(340683185)]) - 1;
															timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);
															if (timeRows.Length > 0)
															{
																prevStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
															}
															lastIndex = 0;
															for (scanIndex = 0; scanIndex < matchRows.Length; scanIndex++)
															{
																if (Convert.ToInt32(matchRows[scanIndex][q.ahw(340683185)]) != rowNumber + 1 + scanIndex)
																{
																	break;
																}
																lastIndex = scanIndex;
															}
															rowNumber = Convert.ToInt32(matchRows[lastIndex][q.ahw(340683185)]);
															timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);
															if (timeRows.Length > 0)
															{
																prevEnd = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
															}

															checkRise = astro.SunRise(prevStart);
															checkNextRise = astro.SunRise(checkRise + 1.5);

															// The next day is chosen when the run for day + 1
															// keeps to one side of its sunrise pair, starting
															// and ending before each or after each. When it
															// straddles, the window's own day is kept.
															if ((prevStart < checkRise && prevEnd < checkNextRise) || (prevStart > checkRise && prevEnd > checkNextRise))
															{
																splitChoice = 2;
															}
															else
															{
																splitChoice = 1;
															}
														}
													}
													else if (rule[0] == q.ahw(340660720))
													{
														if (Convert.ToInt32(festivals[index][q.ahw(340660244)]) == 1)
														{
															if (day - 1 < 16)
															{
																matchRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12 - 1) + q.ahw(340660345) + (day - 1), q.ahw(340683121));
															}
															else
															{
																matchRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12) + q.ahw(340660345) + (day - 1), q.ahw(340683121));
															}
														}
														else
														{
															matchRows = DTBinaryFile.Select(q.ahw(340660334) + (month - 1) + q.ahw(340660315) + (day - 1), q.ahw(340683121));
														}

														// shiftedDay and transit are reset, so the second
														// crossing search below works from fresh values even
														// when no run for day - 1 is found.
														shiftedDay = new DallaRa.DtType();
														transit = 0;

														if (matchRows.Length > 0)
														{
															rowNumber = Convert.ToInt32(matchRows[0][q.ahw(340683185)]) - 1;
															timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);
															if (timeRows.Length > 0)
															{
																prevStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
															}

															date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
															date = date.AddDays(-3);

															shiftedDay.Day = date.Day;
															shiftedDay.Month = date.Month;
															shiftedDay.Year = date.Year;

															sunRise = astro.SunRise(astro.Days(shiftedDay, dayStart));

															star = 22;
															transit = DallaRa.Astronomy.Modulo((double)star, 27);
															transit = CalculateTransit(sunRise, transit * 40 / 3, 2, 1);

															shift = 0;
															if (transit < eventStart && transit > prevStart)
															{
																shift = -1;
																if (transit < astro.SunRise(eventStart) && eventStart > astro.SunRise(eventStart))
																{
																	sunRise = astro.SunRise(eventStart);
																	workDate.NumToDateType(sunRise);
																	shift = -1;
																}
																dayOffset += shift;
															}
														}

														// Whether or not the previous day's run was found, a
														// second search looks for 280 degrees, where star 21
														// ends. It starts three days before the possibly
														// moved workDate. If that point falls after the
														// sunrise following eventStart's sunrise and before
														// the event ends, workDate becomes that later
														// sunrise's day.
														date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
														date = date.AddDays(-3);

														shiftedDay.Day = date.Day;
														shiftedDay.Month = date.Month;
														shiftedDay.Year = date.Year;

														sunRise = astro.SunRise(astro.Days(shiftedDay, dayStart));

														star = 21;
														transit = DallaRa.Astronomy.Modulo((double)star, 27);
														transit = CalculateTransit(sunRise, transit * 40 / 3, 2, 1);

														sunRise = astro.SunRise(eventStart);
														sunRise = astro.SunRise(sunRise + 1.5);

														if ((transit > sunRise) && (transit < eventEnd))
														{
															workDate.NumToDateType(sunRise);
														}
													}
													else if (rule[0] == q.ahw(340660616))
													{
														// The window's own day is kept only when the window
														// starts in star 4 and ends in another star;
														// otherwise the next day is chosen.
														degree = astro.CalcDegreePanchang(2, windowStart);
														star = (byte)(Math.Floor(DallaRa.Astronomy.Modulo(degree, 360) * 3 / 40) + 1);

														nextDegree = astro.CalcDegreePanchang(2, windowEnd);
														nextStar = (byte)(Math.Floor(DallaRa.Astronomy.Modulo(nextDegree, 360) * 3 / 40) + 1);

														if (star == 4 && star != nextStar)
														{
															splitChoice = 1;
														}
														else
														{
															splitChoice = 2;
														}
													}
													else if (rule[0] == q.ahw(340660612))
													{
														degree = astro.CalcDegreePanchang(2, eventStart);
														star = (byte)(Math.Floor(DallaRa.Astronomy.Modulo(degree, 360) * 3 / 40) + 1);

														nextDegree = astro.CalcDegreePanchang(2, eventEnd);
														nextStar = (byte)(Math.Floor(DallaRa.Astronomy.Modulo(nextDegree, 360) * 3 / 40) + 1);

														// When neither end of the event is in star 4, the
														// choice falls back to the window test of the
														// previous code. Otherwise the three-days-back
														// search for 40 degrees sets workDate, and
														// splitChoice keeps its value from the rule.
														if (star != 4 && nextStar != 4)
														{
															degree = astro.CalcDegreePanchang(2, windowStart);
															star = (byte)(Math.Floor(DallaRa.Astronomy.Modulo(degree, 360) * 3 / 40) + 1);

															nextDegree = astro.CalcDegreePanchang(2, windowEnd);
															nextStar = (byte)(Math.Floor(DallaRa.Astronomy.Modulo(nextDegree, 360) * 3 / 40) + 1);

															if (star == 4 && star != nextStar)
															{
																splitChoice = 1;
															}
															else
															{
																splitChoice = 2;
															}
														}
														else if (star == 4 || nextStar == 4)
														{
															date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
															date = date.AddDays(-3);

															workDate.Day = date.Day;
															workDate.Month = date.Month;
															workDate.Year = date.Year;

															sunRise = astro.SunRise(astro.Days(workDate, dayStart));

															star = 3;
															transit = DallaRa.Astronomy.Modulo((double)star, 27);
															transit = CalculateTransit(sunRise, transit * 40 / 3, 2, 1);

															if (transit > eventStart && transit < eventEnd)
															{
																sunRise = astro.SunRise(transit);
															}
															else if (eventStart > transit)
															{
																sunRise = astro.SunRise(eventStart);
															}

															workDate.NumToDateType(sunRise);
														}
													}
													else if (rule[0] == q.ahw(340660627))
													{
														degree = astro.CalcDegreePanchang(2, windowStart);
														star = (byte)(Math.Floor(DallaRa.Astronomy.Modulo(degree, 360) * 3 / 40) + 1);

														nextDegree = astro.CalcDegreePanchang(2, windowEnd);
														nextStar = (byte)(Math.Floor(DallaRa.Astronomy.Modulo(nextDegree, 360) * 3 / 40) + 1);

														// The next day is chosen when the window ends in
														// star 22 without having started in it; otherwise
														// the window's day is kept.
														if (nextStar == 22 && star != nextStar)
														{
															splitChoice = 2;
														}
														else
														{
															splitChoice = 1;
														}
													}
													else if (rule[0] == q.ahw(340660672) || rule[0] == q.ahw(340660692) || rule[0] == q.ahw(340660541) || rule[0] == q.ahw(340660521))
													{
														// splitChoice is forced to 1, so only the crossing
														// test and dayOffset move the date for these four
														// codes.
														splitChoice = 1;

														degree = astro.CalcDegreePanchang(2, windowStart);
														star = (byte)(Math.Floor(DallaRa.Astronomy.Modulo(degree, 360) * 3 / 40) + 1);

														date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
														date = date.AddDays(-3);

														workDate.Day = date.Day;
														workDate.Month = date.Month;
														workDate.Year = date.Year;

														sunRise = astro.SunRise(astro.Days(workDate, dayStart));
														sunSetTime = astro.SunSet(astro.Days(workDate, dayStart));

														dayPart = (astro.TimeNum(sunSetTime) - astro.TimeNum(sunRise)) / 15d / 24d;

														if (rule[0] == q.ahw(340660672))
														{
															star = 18;
														}
														else if (rule[0] == q.ahw(340660692))
														{
															star = 19;
														}
														else if (rule[0] == q.ahw(340660541))
														{
															star = 20;
														}
														else
														{
															star = 21;
														}
														transit = DallaRa.Astronomy.Modulo((double)star, 27);
														transit = CalculateTransit(sunRise, transit * 40 / 3, 2, 1);

														sunRise = astro.SunRise(transit);
														sunSetTime = astro.SunSet(sunRise);

														workDate.NumToDateType(sunRise);

														if (star == 21)
														{
															if (!(transit < sunSetTime + 0.375))
															{
																dayOffset++;
															}
														}
														else if (!(transit < sunSetTime - 3 * dayPart))
														{
															dayOffset++;
														}
													}

													// splitChoice and dayOffset add up: with splitChoice
													// 2 and dayOffset -1 the two steps cancel, and the
													// day under test is kept.
													date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
													date = date.AddDays(splitChoice - 1);
													date = date.AddDays(dayOffset);

													workDate.Day = date.Day;
													workDate.Month = date.Month;
													workDate.Year = date.Year;

													if (rangeStart.CompareTo(date) <= 0 && rangeEnd.CompareTo(date) >= 0)
													{
														row = FestivalMatches.NewRow();
														row[q.ahw(340662050)] = festivals[index].ItemArray[0];
														row[q.ahw(340683947)] = (int)DallaRa.Astronomy.Modulo(astro.SunRise(astro.Days(workDate, dayStart)) + DallaRa.GlobalFunction.ActiveSet.dZone / 360d - 1, 7);
														row[q.ahw(340684151)] = workDate.Day;
														row[q.ahw(340662044)] = workDate.Month;
														row[q.ahw(340662024)] = workDate.Year;
														if (language == 1)
														{
															row[q.ahw(340662021)] = festivals[index][q.ahw(340660427)];
														}
														else
														{
															row[q.ahw(340662021)] = festivals[index][q.ahw(340660282)];
														}
														row[q.ahw(340662134)] = (month - 1);
														row[q.ahw(340662115)] = Convert.ToInt32(festivals[index].ItemArray[6]);
														FestivalMatches.Rows.Add(row);
													}
													break;
												}

												// The walk continues while the event both starts and
												// ends after the window's bounds, which includes an
												// event that starts inside the window and runs past
												// its end. It stops when the event starts after the
												// window start but ends by the window end, or when a
												// bound is exactly equal; in the equal case no test
												// below holds and no row is added.
												if (!(eventStart > windowStart && eventEnd > windowEnd))
												{
													break;
												}

												// DateTime carries month and year ends, so the last
												// day of a year rolls into the first day of the
												// next.
												date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
												date = date.AddDays(1);

												workDate.Day = date.Day;
												workDate.Month = date.Month;
												workDate.Year = date.Year;
											}

											// event lies inside one day
											if (eventStart > windowStart && eventEnd < windowEnd)
											{
												// Here the event starts and ends inside the window.
												// An unset fullChoice means 1, the window's own day;
												// 2 means the next day.
												if (fullChoice == 0)
												{
													fullChoice = 1;
												}

												if (rule[0] == q.ahw(340660297))
												{
													if (Convert.ToInt32(festivals[index][q.ahw(340660244)]) == 1)
													{
														if (day + 1 < 16)
														{
															matchRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12 - 1) + q.ahw(340660345) + (day + 1) + q.ahw(340660977) + (rowNumber - 1), q.ahw(340683121));
														}
														else
														{
															matchRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12) + q.ahw(340660345) + (day + 1) + q.ahw(340660977) + (rowNumber - 1), q.ahw(340683121));
														}
													}
													else
													{
														matchRows = DTBinaryFile.Select(q.ahw(340660334) + (month - 1) + q.ahw(340660315) + (day + 1) + q.ahw(340660977) + (rowNumber - 1), q.ahw(340683121));
													}

													if (matchRows.Length > 0)
													{
														rowNumber = Convert.ToInt32(matchRows[0][q.ahw(340683185)]) - 1;
														timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);
														if (timeRows.Length > 0)
														{
															prevStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
														}
														lastIndex = 0;
														for (scanIndex = 0; scanIndex < matchRows.Length; scanIndex++)
														{
															if (Convert.ToInt32(matchRows[scanIndex][q.ahw(340683185)]) != rowNumber + 1 + scanIndex)
															{
																break;
															}
															lastIndex = scanIndex;
														}
														rowNumber = Convert.ToInt32(matchRows[lastIndex][q.ahw(340683185)]);
														timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);
														if (timeRows.Length > 0)
														{
															prevEnd = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
														}

														checkRise = astro.SunRise(prevStart);
														checkNextRise = astro.SunRise(checkRise + 1.5);

														// For this code the next day is chosen when the run
														// for day + 1 covers a whole sunrise-to-sunrise day,
														// starting before its sunrise and ending after the
														// next one.
														if (prevStart < checkRise && prevEnd > checkNextRise)
														{
															fullChoice = 2;
														}
													}
												}
												else if (rule[0] == q.ahw(340660720))
												{
													// This is the same day - 1 lookup and star-22 test
													// used when the event ends inside the window.
													if (Convert.ToInt32(festivals[index][q.ahw(340660244)]) == 1)
													{
														if (day - 1 < 16)
														{
															matchRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12 - 1) + q.ahw(340660345) + (day - 1), q.ahw(340683121));
														}
														else
														{
															matchRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12) + q.ahw(340660345) + (day - 1), q.ahw(340683121));
														}
													}
													else
													{
														matchRows = DTBinaryFile.Select(q.ahw(340660334) + (month - 1) + q.ahw(340660315) + (day - 1), q.ahw(340683121));
													}

													if (matchRows.Length > 0)
													{
														rowNumber = Convert.ToInt32(matchRows[0][q.ahw(340683185)]) - 1;
														timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);
														if (timeRows.Length > 0)
														{
															prevStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
														}

														date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
														date = date.AddDays(-3);

														shiftedDay = new DallaRa.DtType();
														shiftedDay.Day = date.Day;
														shiftedDay.Month = date.Month;
														shiftedDay.Year = date.Year;

														sunRise = astro.SunRise(astro.Days(shiftedDay, dayStart));

														star = 22;
														transit = DallaRa.Astronomy.Modulo((double)star, 27);
														transit = CalculateTransit(sunRise, transit * 40 / 3, 2, 1);

														shift = 0;
														if (transit < eventStart && transit > prevStart)
														{
															shift = -1;
															if (transit < astro.SunRise(eventStart) && eventStart > astro.SunRise(eventStart))
															{
																sunRise = astro.SunRise(eventStart);
																workDate.NumToDateType(sunRise);
																shift = -1;
															}
															dayOffset += shift;
														}
													}
												}
												else if (rule[0] == q.ahw(340660612))
												{
													// This is the same star-4 test on the event's ends,
													// with the same three-days-back search for 40
													// degrees.
													degree = astro.CalcDegreePanchang(2, eventStart);
													star = (byte)(Math.Floor(DallaRa.Astronomy.Modulo(degree, 360) * 3 / 40) + 1);

													nextDegree = astro.CalcDegreePanchang(2, eventEnd);
													nextStar = (byte)(Math.Floor(DallaRa.Astronomy.Modulo(nextDegree, 360) * 3 / 40) + 1);

													if (star == 4 || nextStar == 4)
													{
														date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
														date = date.AddDays(-3);

														workDate.Day = date.Day;
														workDate.Month = date.Month;
														workDate.Year = date.Year;

														sunRise = astro.SunRise(astro.Days(workDate, dayStart));

														star = 3;
														transit = DallaRa.Astronomy.Modulo((double)star, 27);
														transit = CalculateTransit(sunRise, transit * 40 / 3, 2, 1);

														if (transit > eventStart && transit < eventEnd)
														{
															sunRise = astro.SunRise(transit);
														}
														else if (eventStart > transit)
														{
															sunRise = astro.SunRise(eventStart);
														}

														workDate.NumToDateType(sunRise);
													}
												}
												else if (rule[0] == q.ahw(340660672) || rule[0] == q.ahw(340660692) || rule[0] == q.ahw(340660541) || rule[0] == q.ahw(340660521))
												{
													// fullChoice is forced to 1, as splitChoice is in
													// the spanning case, so only the crossing test and
													// dayOffset move the date.
													fullChoice = 1;

													degree = astro.CalcDegreePanchang(2, windowStart);
													star = (byte)(Math.Floor(DallaRa.Astronomy.Modulo(degree, 360) * 3 / 40) + 1);

													date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
													date = date.AddDays(-3);

													workDate.Day = date.Day;
													workDate.Month = date.Month;
													workDate.Year = date.Year;

													sunRise = astro.SunRise(astro.Days(workDate, dayStart));
													sunSetTime = astro.SunSet(astro.Days(workDate, dayStart));

													dayPart = (astro.TimeNum(sunSetTime) - astro.TimeNum(sunRise)) / 15d / 24d;

													if (rule[0] == q.ahw(340660672))
													{
														star = 18;
													}
													else if (rule[0] == q.ahw(340660692))
													{
														star = 19;
													}
													else if (rule[0] == q.ahw(340660541))
													{
														star = 20;
													}
													else
													{
														star = 21;
													}
													transit = DallaRa.Astronomy.Modulo((double)star, 27);
													transit = CalculateTransit(sunRise, transit * 40 / 3, 2, 1);

													sunRise = astro.SunRise(transit);
													sunSetTime = astro.SunSet(sunRise);

													workDate.NumToDateType(sunRise);

													if (star == 21)
													{
														if (!(transit < sunSetTime + 0.375))
														{
															dayOffset++;
														}
													}
													else if (!(transit < sunSetTime - 3 * dayPart))
													{
														dayOffset++;
													}
												}

												date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
												date = date.AddDays(fullChoice - 1);
												date = date.AddDays(dayOffset);

												workDate.Day = date.Day;
												workDate.Month = date.Month;
												workDate.Year = date.Year;

												if (rangeStart.CompareTo(date) <= 0 && rangeEnd.CompareTo(date) >= 0)
												{
													row = FestivalMatches.NewRow();
													row[q.ahw(340662050)] = festivals[index].ItemArray[0];
													row[q.ahw(340683947)] = (int)DallaRa.Astronomy.Modulo(astro.SunRise(astro.Days(workDate, dayStart)) + DallaRa.GlobalFunction.ActiveSet.dZone / 360d - 1, 7);
													row[q.ahw(340684151)] = workDate.Day;
													row[q.ahw(340662044)] = workDate.Month;
													row[q.ahw(340662024)] = workDate.Year;
													if (language == 1)
													{
														row[q.ahw(340662021)] = festivals[index][q.ahw(340660427)];
													}
													else
													{
														row[q.ahw(340662021)] = festivals[index][q.ahw(340660282)];
													}
													row[q.ahw(340662134)] = (month - 1);
													row[q.ahw(340662115)] = Convert.ToInt32(festivals[index].ItemArray[6]);
													FestivalMatches.Rows.Add(row);
												}
											}

											if (repeatFlag == 0)
											{
												break;
											}
										}
									}
								}
							}

							if (festivals[index][q.ahw(340660266)].ToString() != string.Empty)
							{
								RestoreTimeZone();
							}
						}

						// Kind 3 matches DTBinaryFile rows by the stored day alone, so every month
						// that holds that day value gives a run and may add a row. It has no
						// special codes and takes its month value from the table rather than from
						// the rule.
						if (Convert.ToInt32(festivals[index].ItemArray[6]) == 3)
						{
							rule = new string[] { string.Empty };

							dayOffset = 0;
							splitChoice = 0;
							fullChoice = 0;

							if (festivals[index][q.ahw(340660266)].ToString() != string.Empty)
							{
								extraParts = festivals[index][q.ahw(340660266)].ToString().Split(new string[] { separator }, StringSplitOptions.None);
								ChanageTimeZone(extraParts[2], extraParts[3], extraParts[4]);
							}

							if (festivals[index][q.ahw(340660262)].ToString() != string.Empty)
							{
								rule = festivals[index][q.ahw(340660262)].ToString().Split(',');
							}

							matchRows = DTBinaryFile.Select(q.ahw(340660967) + day, q.ahw(340683121));

							if (matchRows.Length > 0)
							{
								// As in kind 2, startIndex jumps to each run's last row inside the
								// body, so each run is handled once.
								for (startIndex = 0; startIndex < matchRows.Length; startIndex++)
								{
									splitChoice = 0;
									fullChoice = 0;
									dayOffset = 0;
									// rowNumber is one less than the first match's sequence value,
									// so eventStart is the time on the row before that match.
									rowNumber = Convert.ToInt32(matchRows[startIndex][q.ahw(340683185)]) - 1;
									timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);

									if (timeRows.Length > 0)
									{
										eventStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
										workDate.NumToDateType(eventStart);
										lastIndex = 0;
										runLength = 0;
										// This is the same consecutive-value scan as kind 2: it
										// stops at the first row whose value is not rowNumber plus
										// the count so far.
										for (scanIndex = startIndex; scanIndex < matchRows.Length; scanIndex++)
										{
											runLength++;
											if (Convert.ToInt32(matchRows[scanIndex][q.ahw(340683185)]) != rowNumber + runLength)
											{
												break;
											}
											lastIndex = scanIndex;
										}
										rowNumber = Convert.ToInt32(matchRows[lastIndex][q.ahw(340683185)]);
										startIndex = lastIndex;
										timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);

										if (timeRows.Length > 0)
										{
											eventEnd = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);

											while (true)
											{
												// With a window code, the general codes work as in
												// kind 2; none of the special codes is recognised in
												// this kind.
												if (rule.Length > 0 && rule[0] != string.Empty)
												{
													CurrentSunRise = astro.SunRise(astro.Days(workDate, dayStart));
													sunRise = CurrentSunRise;
													nextSunRise = astro.SunRise(CurrentSunRise + 1.5);
													sunSet = astro.SunSet(astro.Days(workDate, dayStart));
													sunSetTime = sunSet;
													nextSunSet = astro.SunSet(sunSet + 1);
													dayPart = (astro.TimeNum(sunSetTime) - astro.TimeNum(sunRise)) / 15d / 24d;
													nightPart = (astro.TimeNum(sunRise) - astro.TimeNum(sunSetTime) + 24) / 15d / 24d;
													nextDayPart = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15d / 24d;
													nextNightPart = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24) / 15d / 24d;

													windowStart = CurrentSunRise;
													if (rule[0] == q.ahw(340681697))
													{
														windowEnd = astro.SunRise(windowStart + 1.5);
													}
													else if (rule[0] == q.ahw(340681242))
													{
														windowStart = sunSetTime;
														windowEnd = astro.SunSet(windowStart + 1);
													}
													else if (rule[0] == q.ahw(340682113))
													{
														windowStart = CurrentSunRise + 0.5 - dayStart.NumToHours(CurrentSunRise) / 24d;
														windowEnd = windowStart + 1;
													}
													else if (rule[0] == q.ahw(340660516))
													{
														windowStart = CurrentSunRise + 1 - dayStart.NumToHours(CurrentSunRise) / 24d;
														windowEnd = windowStart + 1;
													}
													else if (rule[0] == q.ahw(340660498))
													{
														moonTime = astro.MoonRise(workDate);
														windowStart = astro.Days(workDate, moonTime);
														tempDate.NumToDateType(windowStart + 1);
														moonTime = astro.MoonRise(tempDate);
														windowEnd = astro.Days(tempDate, moonTime);
													}
													else if (rule[0] == q.ahw(340660489))
													{
														moonTime = astro.MoonSet(workDate);
														windowStart = astro.Days(workDate, moonTime);
														tempDate.NumToDateType(windowStart + 1);
														moonTime = astro.MoonSet(tempDate);
														windowEnd = astro.Days(tempDate, moonTime);
													}
													else if (rule[0] == q.ahw(340660480))
													{
														windowStart = sunRise + 3 * dayPart;
														windowEnd = nextSunRise;
													}
													else if (rule[0] == q.ahw(340660607))
													{
														windowStart = sunRise + 6 * dayPart;
														windowEnd = nextSunRise + 3 * nextDayPart;
													}
													else if (rule[0] == q.ahw(340660598))
													{
														windowStart = sunRise + 9 * dayPart;
														windowEnd = nextSunRise + 6 * nextDayPart;
													}
													else if (rule[0] == q.ahw(340660589))
													{
														windowStart = sunRise + 12 * dayPart;
														windowEnd = nextSunRise + 9 * nextDayPart;
													}
													else if (rule[0] == q.ahw(340660580))
													{
														windowStart = sunRise + 15 * dayPart;
														windowEnd = nextSunRise + 12 * nextDayPart;
													}
													else if (rule[0] == q.ahw(340660563))
													{
														windowStart = sunSetTime + 3 * nightPart;
														windowEnd = nextSunSet;
													}
													else if (rule[0] == q.ahw(340660554))
													{
														windowStart = sunSetTime + 6 * nightPart;
														windowEnd = nextSunSet + 3 * nextNightPart;
													}
													else if (rule[0] == q.ahw(340660545))
													{
														windowStart = sunSetTime + 9 * nightPart;
														windowEnd = nextSunSet + 6 * nextNightPart;
													}
													else if (rule[0] == q.ahw(340660920))
													{
														windowStart = sunSetTime + 12 * nightPart;
														windowEnd = nextSunSet + 9 * nextNightPart;
													}
													else if (rule[0] == q.ahw(340660919))
													{
														windowStart = sunSetTime + 15 * nightPart;
														windowEnd = nextSunSet + 12 * nextNightPart;
													}
													else if (rule[0] == q.ahw(340660910))
													{
														windowStart = sunRise + 8 * dayPart;
														windowEnd = nextSunRise + 7 * nextDayPart;
													}
													else if (rule[0] == q.ahw(340660891))
													{
														windowStart = sunSetTime + 8 * nightPart;
														windowEnd = nextSunSet + 7 * nextNightPart;
													}
													else if (rule[0].Contains("+"))
													{
														if (!rule[0].EndsWith(q.ahw(340660886)))
														{
															ruleParts = rule[0].Split('+');
															windowStart = CurrentSunRise + Convert.ToDouble(Convert.ToDouble(ruleParts[1]) * 0.4) / 24;
															windowEnd = windowStart + 1;
														}
														else if (rule[0].StartsWith(q.ahw(340660877)))
														{
															ruleParts = rule[0].Split('+');
															ruleParts = ruleParts[1].Split(' ');
															windowStart = sunRise + Convert.ToDouble(ruleParts[0]) * dayPart;
															windowEnd = nextSunRise + Convert.ToDouble(ruleParts[0]) * nextDayPart;
														}
														else if (rule[0].StartsWith(q.ahw(340660987)))
														{
															ruleParts = rule[0].Split('+');
															ruleParts = ruleParts[1].Split(' ');
															windowStart = sunSetTime + Convert.ToDouble(ruleParts[0]) * nightPart;
															windowEnd = nextSunSet + Convert.ToDouble(ruleParts[0]) * nextNightPart;
														}
													}
												}
												else
												{
													// With no code, the window runs from the day's
													// sunrise to the next sunrise.
													windowStart = astro.SunRise(astro.Days(workDate, dayStart));
													windowEnd = astro.SunRise(windowStart + 1.5);
												}

												// rule[1], rule[2] and rule[3] have the same meaning
												// as in kind 2 and are re-read on each pass.
												if (rule.Length >= 2 && rule[1] != string.Empty)
												{
													splitChoice = Convert.ToInt32(rule[1]);
												}

												if (rule.Length >= 3 && rule[2] != string.Empty)
												{
													fullChoice = Convert.ToInt32(rule[2]);
												}

												if (rule.Length >= 4 && rule[3] != string.Empty)
												{
													dayOffset = Convert.ToInt32(rule[3]);
												}

												// An event that ends inside the window gives the day
												// under test plus dayOffset, with no adjustment.
												if (eventStart < windowStart && eventEnd < windowEnd)
												{
													date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
													date = date.AddDays(dayOffset);

													workDate.Day = date.Day;
													workDate.Month = date.Month;
													workDate.Year = date.Year;

													if (rangeStart.CompareTo(date) <= 0 && rangeEnd.CompareTo(date) >= 0)
													{
														row = FestivalMatches.NewRow();
														row[q.ahw(340662050)] = festivals[index].ItemArray[0];
														row[q.ahw(340683947)] = (int)DallaRa.Astronomy.Modulo(astro.SunRise(astro.Days(workDate, dayStart)) + DallaRa.GlobalFunction.ActiveSet.dZone / 360d - 1, 7);
														row[q.ahw(340684151)] = workDate.Day;
														row[q.ahw(340662044)] = workDate.Month;
														row[q.ahw(340662024)] = workDate.Year;
														if (language == 1)
														{
															row[q.ahw(340662021)] = festivals[index][q.ahw(340660427)];
														}
														else
														{
															row[q.ahw(340662021)] = festivals[index][q.ahw(340660282)];
														}
														// The month value comes from the last row of the
														// run, because startIndex now points there. A value
														// of 12 or more loses 12, and when the next column
														// read exceeds 15 the month moves on by one,
														// wrapping 11 to 0: 14 with 20 gives 3, and 11 with
														// 16 gives 0.
														if (Convert.ToInt32(matchRows[startIndex][q.ahw(340682852)]) < 12)
														{
															monthIndex = Convert.ToInt32(matchRows[startIndex][q.ahw(340682852)]);
														}
														else
														{
															monthIndex = Convert.ToInt32(matchRows[startIndex][q.ahw(340682852)]) - 12;
														}
														if (Convert.ToInt32(matchRows[startIndex][q.ahw(340683967)]) > 15)
														{
															row[q.ahw(340662134)] = Convert.ToInt32(DallaRa.Astronomy.Modulo((monthIndex + 1), 12));
														}
														else
														{
															row[q.ahw(340662134)] = monthIndex;
														}
														row[q.ahw(340662115)] = Convert.ToInt32(festivals[index].ItemArray[6]);
														FestivalMatches.Rows.Add(row);
													}
													break;
												}

												if (eventStart < windowStart && eventEnd > windowEnd)
												{
													startGap = windowStart - eventStart;
													endGap = eventEnd - windowEnd;

													if (splitChoice == 0)
													{
														splitChoice = 1;
													}

													if (splitChoice > 2)
													{
														if (splitChoice == 3)
														{
															// In this kind, codes 3 and 4 only compare the gaps;
															// there is no three-part overhang test first.
															if (startGap > endGap)
															{
																splitChoice = 1;
															}
															else
															{
																splitChoice = 2;
															}
														}
														else if (splitChoice == 4)
														{
															if (startGap < endGap)
															{
																splitChoice = 2;
															}
															else
															{
																splitChoice = 1;
															}
														}
														else if (splitChoice == 5)
														{
															if (rule[0] == q.ahw(340660480)
															|| rule[0] == q.ahw(340660607)
															|| rule[0] == q.ahw(340660598)
															|| rule[0] == q.ahw(340660589)
															|| rule[0] == q.ahw(340660580))
															{
																// Codes 5 and 6 here test both sides at once. Code 5
																// keeps the day only when the event began more than
																// the margin before the window and ends within the
																// margin after it. Code 6 takes the next day only
																// when the event began within the margin and ends
																// beyond it.
																if ((windowStart - (3 * dayPart)) > eventStart && (windowEnd + (3 * nextDayPart)) > eventEnd)
																{
																	splitChoice = 1;
																}
																else
																{
																	splitChoice = 2;
																}
															}
															else if (rule[0] == q.ahw(340660563)
															|| rule[0] == q.ahw(340660554)
															|| rule[0] == q.ahw(340660545)
															|| rule[0] == q.ahw(340660920)
															|| rule[0] == q.ahw(340660919))
															{
																if ((windowStart - (3 * nightPart)) > eventStart && (windowEnd + (3 * nextNightPart)) > eventEnd)
																{
																	splitChoice = 1;
																}
																else
																{
																	splitChoice = 2;
																}
															}
															else if (rule[0] == q.ahw(340660910)
															|| rule[0].StartsWith(q.ahw(340660877)))
															{
																if ((windowStart - dayPart) > eventStart && (windowEnd + nextDayPart) > eventEnd)
																{
																	splitChoice = 1;
																}
																else
																{
																	splitChoice = 2;
																}
															}
															else if (rule[0] == q.ahw(340660891)
															|| rule[0].StartsWith(q.ahw(340660987)))
															{
																if ((windowStart - nightPart) > eventStart && (windowEnd + nextNightPart) > eventEnd)
																{
																	splitChoice = 1;
																}
																else
																{
																	splitChoice = 2;
																}
															}
														}
														else if (splitChoice == 6)
														{
															if (rule[0] == q.ahw(340660480)
															|| rule[0] == q.ahw(340660607)
															|| rule[0] == q.ahw(340660598)
															|| rule[0] == q.ahw(340660589)
															|| rule[0] == q.ahw(340660580))
															{
																if ((windowStart - (3 * dayPart)) < eventStart && (windowEnd + (3 * nextDayPart)) < eventEnd)
																{
																	splitChoice = 2;
																}
																else
																{
																	splitChoice = 1;
																}
															}
															else if (rule[0] == q.ahw(340660563)
															|| rule[0] == q.ahw(340660554)
															|| rule[0] == q.ahw(340660545)
															|| rule[0] == q.ahw(340660920)
															|| rule[0] == q.ahw(340660919))
															{
																if ((windowStart - (3 * nightPart)) < eventStart && (windowEnd + (3 * nextNightPart)) < eventEnd)
																{
																	splitChoice = 2;
																}
																else
																{
																	splitChoice = 1;
																}
															}
															else if (rule[0] == q.ahw(340660910) || rule[0].StartsWith(q.ahw(340660877)))
															{
																if ((windowStart - dayPart) < eventStart && (windowEnd + nextDayPart) < eventEnd)
																{
																	splitChoice = 2;
																}
																else
																{
																	splitChoice = 1;
																}
															}
															else if (rule[0] == q.ahw(340660891) || rule[0].StartsWith(q.ahw(340660987)))
															{
																if ((windowStart - nightPart) < eventStart && (windowEnd + nextNightPart) < eventEnd)
																{
																	splitChoice = 2;
																}
																else
																{
																	splitChoice = 1;
																}
															}
														}
													}

													// splitChoice 1 keeps the day under test and 2 takes
													// the next, before dayOffset is added.
													date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
													date = date.AddDays(splitChoice - 1);
													date = date.AddDays(dayOffset);

													workDate.Day = date.Day;
													workDate.Month = date.Month;
													workDate.Year = date.Year;

													if (rangeStart.CompareTo(date) <= 0 && rangeEnd.CompareTo(date) >= 0)
													{
														row = FestivalMatches.NewRow();
														row[q.ahw(340662050)] = festivals[index].ItemArray[0];
														row[q.ahw(340683947)] = (int)DallaRa.Astronomy.Modulo(astro.SunRise(astro.Days(workDate, dayStart)) + DallaRa.GlobalFunction.ActiveSet.dZone / 360d - 1, 7);
														row[q.ahw(340684151)] = workDate.Day;
														row[q.ahw(340662044)] = workDate.Month;
														row[q.ahw(340662024)] = workDate.Year;
														if (language == 1)
														{
															row[q.ahw(340662021)] = festivals[index][q.ahw(340660427)];
														}
														else
														{
															row[q.ahw(340662021)] = festivals[index][q.ahw(340660282)];
														}
														if (Convert.ToInt32(matchRows[startIndex][q.ahw(340682852)]) < 12)
														{
															monthIndex = Convert.ToInt32(matchRows[startIndex][q.ahw(340682852)]);
														}
														else
														{
															monthIndex = Convert.ToInt32(matchRows[startIndex][q.ahw(340682852)]) - 12;
														}
														if (Convert.ToInt32(matchRows[startIndex][q.ahw(340683967)]) > 15)
														{
															row[q.ahw(340662134)] = Convert.ToInt32(DallaRa.Astronomy.Modulo((monthIndex + 1), 12));
														}
														else
														{
															row[q.ahw(340662134)] = monthIndex;
														}
														row[q.ahw(340662115)] = Convert.ToInt32(festivals[index].ItemArray[6]);
														FestivalMatches.Rows.Add(row);
													}
													break;
												}

												// Same continuation rule as kind 2: the walk moves
												// to the next day only while the event starts and
												// ends after the window's bounds.
												if (!(eventStart > windowStart && eventEnd > windowEnd))
												{
													break;
												}

												date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
												date = date.AddDays(1);

												workDate.Day = date.Day;
												workDate.Month = date.Month;
												workDate.Year = date.Year;
											}

											// Unlike kind 2, the inside-the-window case needs no
											// lookup: the date is the day under test plus
											// fullChoice - 1 plus dayOffset.
											if (eventStart > windowStart && eventEnd < windowEnd)
											{
												if (fullChoice == 0)
												{
													fullChoice = 1;
												}

												date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
												date = date.AddDays(fullChoice - 1);
												date = date.AddDays(dayOffset);

												workDate.Day = date.Day;
												workDate.Month = date.Month;
												workDate.Year = date.Year;

												if (rangeStart.CompareTo(date) <= 0 && rangeEnd.CompareTo(date) >= 0)
												{
													row = FestivalMatches.NewRow();
													row[q.ahw(340662050)] = festivals[index].ItemArray[0];
													row[q.ahw(340683947)] = (int)DallaRa.Astronomy.Modulo(astro.SunRise(astro.Days(workDate, dayStart)) + DallaRa.GlobalFunction.ActiveSet.dZone / 360d - 1, 7);
													row[q.ahw(340684151)] = workDate.Day;
													row[q.ahw(340662044)] = workDate.Month;
													row[q.ahw(340662024)] = workDate.Year;
													if (language == 1)
													{
														row[q.ahw(340662021)] = festivals[index][q.ahw(340660427)];
													}
													else
													{
														row[q.ahw(340662021)] = festivals[index][q.ahw(340660282)];
													}
													if (Convert.ToInt32(matchRows[startIndex][q.ahw(340682852)]) < 12)
													{
														monthIndex = Convert.ToInt32(matchRows[startIndex][q.ahw(340682852)]);
													}
													else
													{
														monthIndex = Convert.ToInt32(matchRows[startIndex][q.ahw(340682852)]) - 12;
													}
													if (Convert.ToInt32(matchRows[startIndex][q.ahw(340683967)]) > 15)
													{
														row[q.ahw(340662134)] = Convert.ToInt32(DallaRa.Astronomy.Modulo((monthIndex + 1), 12));
													}
													else
													{
														row[q.ahw(340662134)] = monthIndex;
													}
													row[q.ahw(340662115)] = Convert.ToInt32(festivals[index].ItemArray[6]);
													FestivalMatches.Rows.Add(row);
												}
											}
										}
									}
								}
							}

							if (festivals[index][q.ahw(340660266)].ToString() != string.Empty)
							{
								RestoreTimeZone();
							}
						}

						// Kind 5 takes the stored calendar date in each year and looks up the
						// first DTBinaryFile run for a day value, 14 unless rule[1] sets another,
						// together with that date's sunrise. It settles the run's date against the
						// window and then moves to a weekday within the same week.
						if (Convert.ToInt32(festivals[index].ItemArray[6]) == 5)
						{
							foundDate = new DallaRa.DtType();

							// day is reassigned only for this kind; the next rule row reads its
							// own day again from ItemArray[4].
							day = 14;

							rule = new string[] { string.Empty };

							dayOffset = 0;
							splitChoice = 0;
							fullChoice = 0;

							if (festivals[index][q.ahw(340660266)].ToString() != string.Empty)
							{
								extraParts = festivals[index][q.ahw(340660266)].ToString().Split(new string[] { separator }, StringSplitOptions.None);
								ChanageTimeZone(extraParts[2], extraParts[3], extraParts[4]);
							}

							if (festivals[index][q.ahw(340660262)].ToString() != string.Empty)
							{
								rule = festivals[index][q.ahw(340660262)].ToString().Split(',');
							}

							// Here the rule parts mean something else. rule[1] is the day value to
							// look up, rule[2] the weekday with 0 for Sunday through 6 for
							// Saturday, and rule[3] the day offset.
							if (rule.Length > 1)
							{
								day = Convert.ToInt32(rule[1]);
							}

							if (rule.Length > 2)
							{
								weekday = Convert.ToInt32(rule[2]);
							}

							if (rule.Length > 3)
							{
								dayOffset = Convert.ToInt32(rule[3]);
							}

							yearCursor.Day = startDate.Day;
							yearCursor.Month = startDate.Month;
							yearCursor.Year = startDate.Year;

							while (yearCursor.Year <= rangeEnd.Year)
							{
								workDate.Month = Convert.ToInt32(Math.Floor(monthDay / 100));
								workDate.Day = Convert.ToInt32(monthDay % 100);
								workDate.Year = yearCursor.Year;

								date = new DateTime(workDate.Year, workDate.Month, workDate.Day);

								// If the stored date in this year falls before rangeStart, the
								// search uses the same month and day in the next year instead.
								if (rangeStart.CompareTo(date) > 0)
								{
									workDate.Year = yearCursor.Year + 1;
								}

								CurrentSunRise = astro.SunRise(astro.Days(workDate, dayStart));

								// A first lookup on the sunrise alone must return rows before the
								// day-value lookup, which adds the same sunrise term, is tried.
								matchRows = DTBinaryFile.Select(q.ahw(340660946) + CurrentSunRise, q.ahw(340683121));

								if (matchRows.Length > 0)
								{
									matchRows = DTBinaryFile.Select(q.ahw(340660967) + day + q.ahw(340660931) + CurrentSunRise, q.ahw(340683121));

									if (matchRows.Length > 0)
									{
										// Only the first run from this lookup is used, so each
										// year gives at most one date.
										rowNumber = Convert.ToInt32(matchRows[0][q.ahw(340683185)]) - 1;

										timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);

										if (timeRows.Length > 0)
										{
											eventStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
											workDate.NumToDateType(eventStart);
											lastIndex = 0;
											// This scan starts at the first match and compares
											// against rowNumber + 1 + scanIndex, the same
											// consecutive-value rule used elsewhere.
											for (scanIndex = 0; scanIndex < matchRows.Length; scanIndex++)
											{
												if (Convert.ToInt32(matchRows[scanIndex][q.ahw(340683185)]) != rowNumber + 1 + scanIndex)
												{
													break;
												}
												lastIndex = scanIndex;
											}
											rowNumber = Convert.ToInt32(matchRows[lastIndex][q.ahw(340683185)]);
											timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);

											if (timeRows.Length > 0)
											{
												eventEnd = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);

												while (true)
												{
													// Only the general window codes are recognised here;
													// with no code, the window runs from sunrise to the
													// next sunrise.
													if (rule.Length > 0 && rule[0] != string.Empty)
													{
														CurrentSunRise = astro.SunRise(astro.Days(workDate, dayStart));
														sunRise = CurrentSunRise;
														nextSunRise = astro.SunRise(CurrentSunRise + 1.5);
														sunSet = astro.SunSet(astro.Days(workDate, dayStart));
														sunSetTime = sunSet;
														nextSunSet = astro.SunSet(sunSet + 1);
														dayPart = (astro.TimeNum(sunSetTime) - astro.TimeNum(sunRise)) / 15d / 24d;
														nightPart = (astro.TimeNum(sunRise) - astro.TimeNum(sunSetTime) + 24) / 15d / 24d;
														nextDayPart = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15d / 24d;
														nextNightPart = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24) / 15d / 24d;

														windowStart = CurrentSunRise;
														if (rule[0] == q.ahw(340681697))
														{
															windowEnd = astro.SunRise(windowStart + 1.5);
														}
														else if (rule[0] == q.ahw(340681242))
														{
															windowStart = sunSetTime;
															windowEnd = astro.SunSet(windowStart + 1);
														}
														else if (rule[0] == q.ahw(340682113))
														{
															windowStart = CurrentSunRise + 0.5 - dayStart.NumToHours(CurrentSunRise) / 24d;
															windowEnd = windowStart + 1;
														}
														else if (rule[0] == q.ahw(340660516))
														{
															windowStart = CurrentSunRise + 1 - dayStart.NumToHours(CurrentSunRise) / 24d;
															windowEnd = windowStart + 1;
														}
														else if (rule[0] == q.ahw(340660498))
														{
															moonTime = astro.MoonRise(workDate);
															windowStart = astro.Days(workDate, moonTime);
															tempDate.NumToDateType(windowStart + 1);
															moonTime = astro.MoonRise(tempDate);
															windowEnd = astro.Days(tempDate, moonTime);
														}
														else if (rule[0] == q.ahw(340660489))
														{
															moonTime = astro.MoonSet(workDate);
															windowStart = astro.Days(workDate, moonTime);
															tempDate.NumToDateType(windowStart + 1);
															moonTime = astro.MoonSet(tempDate);
															windowEnd = astro.Days(tempDate, moonTime);
														}
														else if (rule[0] == q.ahw(340660480))
														{
															windowStart = sunRise + 3 * dayPart;
															windowEnd = nextSunRise;
														}
														else if (rule[0] == q.ahw(340660607))
														{
															windowStart = sunRise + 6 * dayPart;
															windowEnd = nextSunRise + 3 * nextDayPart;
														}
														else if (rule[0] == q.ahw(340660598))
														{
															windowStart = sunRise + 9 * dayPart;
															windowEnd = nextSunRise + 6 * nextDayPart;
														}
														else if (rule[0] == q.ahw(340660589))
														{
															windowStart = sunRise + 12 * dayPart;
															windowEnd = nextSunRise + 9 * nextDayPart;
														}
														else if (rule[0] == q.ahw(340660580))
														{
															windowStart = sunRise + 15 * dayPart;
															windowEnd = nextSunRise + 12 * nextDayPart;
														}
														else if (rule[0] == q.ahw(340660563))
														{
															windowStart = sunSetTime + 3 * nightPart;
															windowEnd = nextSunSet;
														}
														else if (rule[0] == q.ahw(340660554))
														{
															windowStart = sunSetTime + 6 * nightPart;
															windowEnd = nextSunSet + 3 * nextNightPart;
														}
														else if (rule[0] == q.ahw(340660545))
														{
															windowStart = sunSetTime + 9 * nightPart;
															windowEnd = nextSunSet + 6 * nextNightPart;
														}
														else if (rule[0] == q.ahw(340660920))
														{
															windowStart = sunSetTime + 12 * nightPart;
															windowEnd = nextSunSet + 9 * nextNightPart;
														}
														else if (rule[0] == q.ahw(340660919))
														{
															windowStart = sunSetTime + 15 * nightPart;
															windowEnd = nextSunSet + 12 * nextNightPart;
														}
														else if (rule[0] == q.ahw(340660910))
														{
															windowStart = sunRise + 8 * dayPart;
															windowEnd = nextSunRise + 7 * nextDayPart;
														}
														else if (rule[0] == q.ahw(340660891))
														{
															windowStart = sunSetTime + 8 * nightPart;
															windowEnd = nextSunSet + 7 * nextNightPart;
														}
														else if (rule[0].Contains("+"))
														{
															if (!rule[0].EndsWith(q.ahw(340660886)))
															{
																ruleParts = rule[0].Split('+');
																windowStart = CurrentSunRise + Convert.ToDouble(Convert.ToDouble(ruleParts[1]) * 0.4) / 24;
																windowEnd = windowStart + 1;
															}
															else if (rule[0].StartsWith(q.ahw(340660877)))
															{
																ruleParts = rule[0].Split('+');
																ruleParts = ruleParts[1].Split(' ');
																windowStart = sunRise + Convert.ToDouble(ruleParts[0]) * dayPart;
																windowEnd = nextSunRise + Convert.ToDouble(ruleParts[0]) * nextDayPart;
															}
															else if (rule[0].StartsWith(q.ahw(340660987)))
															{
																ruleParts = rule[0].Split('+');
																ruleParts = ruleParts[1].Split(' ');
																windowStart = sunSetTime + Convert.ToDouble(ruleParts[0]) * nightPart;
																windowEnd = nextSunSet + Convert.ToDouble(ruleParts[0]) * nextNightPart;
															}
														}
													}
													else
													{
														windowStart = astro.SunRise(astro.Days(workDate, dayStart));
														windowEnd = astro.SunRise(windowStart + 1.5);
													}

													// An event that ends inside the window and one that
													// covers it both settle on the day under test, with
													// no split choice and no offset yet; the day is kept
													// only when it falls in the range.
													if ((eventStart < windowStart && eventEnd < windowEnd) || (eventStart < windowStart && eventEnd > windowEnd))
													{
														date = new DateTime(workDate.Year, workDate.Month, workDate.Day);

														workDate.Day = date.Day;
														workDate.Month = date.Month;
														workDate.Year = date.Year;

														if (rangeStart.CompareTo(date) <= 0 && rangeEnd.CompareTo(date) >= 0)
														{
															foundDate = workDate;
														}
														break;
													}

													if (!(eventStart > windowStart && eventEnd > windowEnd))
													{
														break;
													}

													date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
													date = date.AddDays(1);

													workDate.Day = date.Day;
													workDate.Month = date.Month;
													workDate.Year = date.Year;
												}

												// An event inside the window also settles on the day
												// under test.
												if (eventStart > windowStart && eventEnd < windowEnd)
												{
													date = new DateTime(workDate.Year, workDate.Month, workDate.Day);

													workDate.Day = date.Day;
													workDate.Month = date.Month;
													workDate.Year = date.Year;

													if (rangeStart.CompareTo(date) <= 0 && rangeEnd.CompareTo(date) >= 0)
													{
														foundDate = workDate;
													}
												}

												// A foundDate whose day, month and year are all zero
												// counts as nothing found, and the weekday step is
												// skipped. foundDate is created once per rule, not
												// once per year.
												if (foundDate.Day != 0 || foundDate.Month != 0 || foundDate.Year != 0)
												{
													date = new DateTime(foundDate.Year, foundDate.Month, foundDate.Day);
													shift = 0;

													// shift moves to the requested weekday in the
													// Sunday-first week that holds the found date. A
													// Thursday with weekday 1 gives shift -3, the Monday
													// before; with weekday 6 it gives +2, the Saturday
													// after.
													if (date.DayOfWeek == DayOfWeek.Monday)
													{
														shift = weekday - 1;
													}
													if (date.DayOfWeek == DayOfWeek.Tuesday)
													{
														shift = weekday - 2;
													}
													if (date.DayOfWeek == DayOfWeek.Wednesday)
													{
														shift = weekday - 3;
													}
													if (date.DayOfWeek == DayOfWeek.Thursday)
													{
														shift = weekday - 4;
													}
													if (date.DayOfWeek == DayOfWeek.Friday)
													{
														shift = weekday - 5;
													}
													if (date.DayOfWeek == DayOfWeek.Saturday)
													{
														shift = weekday - 6;
													}
													if (date.DayOfWeek == DayOfWeek.Sunday)
													{
														shift = weekday;
													}

													// dayOffset is applied after the weekday move, and
													// the stored month value is the raw month * 100 +
													// day value.
													date = date.AddDays(shift);
													date = date.AddDays(dayOffset);

													workDate.Day = date.Day;
													workDate.Month = date.Month;
													workDate.Year = date.Year;

													if (rangeStart.CompareTo(date) <= 0 && rangeEnd.CompareTo(date) >= 0)
													{
														row = FestivalMatches.NewRow();
														row[q.ahw(340662050)] = festivals[index].ItemArray[0];
														row[q.ahw(340683947)] = (int)DallaRa.Astronomy.Modulo(astro.SunRise(astro.Days(workDate, dayStart)) + DallaRa.GlobalFunction.ActiveSet.dZone / 360d - 1, 7);
														row[q.ahw(340684151)] = workDate.Day;
														row[q.ahw(340662044)] = workDate.Month;
														row[q.ahw(340662024)] = workDate.Year;
														if (language == 1)
														{
															row[q.ahw(340662021)] = festivals[index][q.ahw(340660427)];
														}
														else
														{
															row[q.ahw(340662021)] = festivals[index][q.ahw(340660282)];
														}
														row[q.ahw(340662134)] = monthDay;
														row[q.ahw(340662115)] = Convert.ToInt32(festivals[index].ItemArray[6]);
														FestivalMatches.Rows.Add(row);
													}
												}
											}
										}
									}
								}
								yearCursor.Year = yearCursor.Year + 1;
							}

							if (festivals[index][q.ahw(340660266)].ToString() != string.Empty)
							{
								RestoreTimeZone();
							}
						}

						// Kind 6 dates a festival from GetSignEntryDay. Starting from startDate's
						// day and month in each year, the day number it returns decides whether
						// the festival falls on the day holding it or the day after.
						if (Convert.ToInt32(festivals[index].ItemArray[6]) == 6)
						{
							yearCursor.Day = startDate.Day;
							yearCursor.Month = startDate.Month;
							yearCursor.Year = startDate.Year;

							if (festivals[index][q.ahw(340660266)].ToString() != string.Empty)
							{
								extraParts = festivals[index][q.ahw(340660266)].ToString().Split(new string[] { separator }, StringSplitOptions.None);
								ChanageTimeZone(extraParts[2], extraParts[3], extraParts[4]);
							}

							// switch ayanamsa for the calculation
							ayanamsaIndex = DallaRa.GlobalFunction.OptAyanamsaIndex;
							// The global index is saved before it is changed, and the finally
							// block below puts it back, so later code sees the original setting
							// even when a calculation throws.
							ayanamsaChar = 'L';

							// The name is not saved; the finally block rebuilds it from the
							// restored index with GetAyanamsaChar.
							DallaRa.GlobalFunction.OptAyanamsaIndex = Convert.ToByte(astro.GetAyanamsaIndex(ayanamsaChar));
							DallaRa.GlobalFunction.OptAyanamsaName = ayanamsaChar;

							try
							{

							while (yearCursor.Year <= rangeEnd.Year)
							{
								// workDate starts at startDate's day and month in the current year
								// of yearCursor.
								date = new DateTime(yearCursor.Year, yearCursor.Month, yearCursor.Day);
								workDate.Day = date.Day;
								workDate.Month = date.Month;
								workDate.Year = date.Year;

								rule = new string[] { string.Empty };
								dayOffset = 0;

								if (festivals[index][q.ahw(340660262)].ToString() != string.Empty)
								{
									rule = festivals[index][q.ahw(340660262)].ToString().Split(',');
								}

								// Only rule[3] and rule[4] are read here; rule[1] and rule[2] play
								// no part in this kind.
								if (rule.Length > 0 && rule[0] != string.Empty)
								{
									if (rule.Length > 3 && rule[3] != string.Empty)
									{
										dayOffset = Convert.ToInt32(rule[3]);
									}

									if (rule.Length > 4 && rule[4] != string.Empty)
									{
										ayanamsaChar = Convert.ToChar(rule[4]);
									}
								}

								// GetSignEntryDay receives the year's date, rangeEnd and a value
								// from the rule row, and its result is used as a day number.
								transitDay = Convert.ToDouble(GetSignEntryDay(date, rangeEnd, Convert.ToInt32(festivals[index][q.ahw(340660791)])));

								// workDate takes the calendar day of the sunrise found for that
								// day number, and the window is built from that day.
								CurrentSunRise = astro.SunRise(transitDay);

								workDate.NumToDateType(CurrentSunRise);
								if (rule.Length > 0 && rule[0] != string.Empty)
								{
									CurrentSunRise = astro.SunRise(astro.Days(workDate, dayStart));
									sunRise = CurrentSunRise;
									nextSunRise = astro.SunRise(CurrentSunRise + 1.5);
									sunSet = astro.SunSet(astro.Days(workDate, dayStart));
									sunSetTime = sunSet;
									nextSunSet = astro.SunSet(sunSet + 1);
									dayPart = (astro.TimeNum(sunSetTime) - astro.TimeNum(sunRise)) / 15d / 24d;
									nightPart = (astro.TimeNum(sunRise) - astro.TimeNum(sunSetTime) + 24) / 15d / 24d;
									nextDayPart = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15d / 24d;
									nextNightPart = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24) / 15d / 24d;

									windowStart = CurrentSunRise;
									if (rule[0] == q.ahw(340681697))
									{
										windowEnd = astro.SunRise(windowStart + 1.5);
									}
									else if (rule[0] == q.ahw(340681242))
									{
										windowStart = sunSetTime;
										windowEnd = astro.SunSet(windowStart + 1);
									}
									else if (rule[0] == q.ahw(340682113))
									{
										windowStart = CurrentSunRise + 0.5 - dayStart.NumToHours(CurrentSunRise) / 24d;
										windowEnd = windowStart + 1;
									}
									else if (rule[0] == q.ahw(340660516))
									{
										windowStart = CurrentSunRise + 1 - dayStart.NumToHours(CurrentSunRise) / 24d;
										windowEnd = windowStart + 1;
									}
									else if (rule[0] == q.ahw(340660498))
									{
										moonTime = astro.MoonRise(workDate);
										windowStart = astro.Days(workDate, moonTime);
										tempDate.NumToDateType(windowStart + 1);
										moonTime = astro.MoonRise(tempDate);
										windowEnd = astro.Days(tempDate, moonTime);
									}
									else if (rule[0] == q.ahw(340660489))
									{
										moonTime = astro.MoonSet(workDate);
										windowStart = astro.Days(workDate, moonTime);
										tempDate.NumToDateType(windowStart + 1);
										moonTime = astro.MoonSet(tempDate);
										windowEnd = astro.Days(tempDate, moonTime);
									}
									else if (rule[0] == q.ahw(340660768))
									{
										// This code sets only the start, to the next sunrise; the
										// decision below reads windowStart alone.
										windowStart = astro.SunRise(CurrentSunRise + 1.5);
									}
									else if (rule[0] == q.ahw(340660480))
									{
										windowStart = sunRise + 3 * dayPart;
										windowEnd = nextSunRise;
									}
									else if (rule[0] == q.ahw(340660607))
									{
										windowStart = sunRise + 6 * dayPart;
										windowEnd = nextSunRise + 3 * nextDayPart;
									}
									else if (rule[0] == q.ahw(340660598))
									{
										windowStart = sunRise + 9 * dayPart;
										windowEnd = nextSunRise + 6 * nextDayPart;
									}
									else if (rule[0] == q.ahw(340660589))
									{
										windowStart = sunRise + 12 * dayPart;
										windowEnd = nextSunRise + 9 * nextDayPart;
									}
									else if (rule[0] == q.ahw(340660580))
									{
										windowStart = sunRise + 15 * dayPart;
										windowEnd = nextSunRise + 12 * nextDayPart;
									}
									else if (rule[0] == q.ahw(340660563))
									{
										windowStart = sunSetTime + 3 * nightPart;
										windowEnd = nextSunSet;
									}
									else if (rule[0] == q.ahw(340660554))
									{
										windowStart = sunSetTime + 6 * nightPart;
										windowEnd = nextSunSet + 3 * nextNightPart;
									}
									else if (rule[0] == q.ahw(340660545))
									{
										windowStart = sunSetTime + 9 * nightPart;
										windowEnd = nextSunSet + 6 * nextNightPart;
									}
									else if (rule[0] == q.ahw(340660920))
									{
										windowStart = sunSetTime + 12 * nightPart;
										windowEnd = nextSunSet + 9 * nextNightPart;
									}
									else if (rule[0] == q.ahw(340660919))
									{
										windowStart = sunSetTime + 15 * nightPart;
										windowEnd = nextSunSet + 12 * nextNightPart;
									}
									else if (rule[0] == q.ahw(340660910))
									{
										windowStart = sunRise + 8 * dayPart;
										windowEnd = nextSunRise + 7 * nextDayPart;
									}
									else if (rule[0] == q.ahw(340660891))
									{
										windowStart = sunSetTime + 8 * nightPart;
										windowEnd = nextSunSet + 7 * nextNightPart;
									}
									else if (rule[0].Contains("+"))
									{
										if (!rule[0].EndsWith(q.ahw(340660886)))
										{
											ruleParts = rule[0].Split('+');
											windowStart = CurrentSunRise + Convert.ToDouble(Convert.ToDouble(ruleParts[1]) * 0.4) / 24;
											windowEnd = windowStart + 1;
										}
										else if (rule[0].StartsWith(q.ahw(340660877)))
										{
											ruleParts = rule[0].Split('+');
											ruleParts = ruleParts[1].Split(' ');
											windowStart = sunRise + Convert.ToDouble(ruleParts[0]) * dayPart;
											windowEnd = nextSunRise + Convert.ToDouble(ruleParts[0]) * nextDayPart;
										}
										else if (rule[0].StartsWith(q.ahw(340660987)))
										{
											ruleParts = rule[0].Split('+');
											ruleParts = ruleParts[1].Split(' ');
											windowStart = sunSetTime + Convert.ToDouble(ruleParts[0]) * nightPart;
											windowEnd = nextSunSet + Convert.ToDouble(ruleParts[0]) * nextNightPart;
										}
									}
								}
								else
								{
									windowStart = astro.SunRise(astro.Days(workDate, dayStart));
									windowEnd = astro.SunRise(windowStart + 1.5);
								}

								// A window starting after the day number keeps that day; otherwise
								// the festival goes to the next day. With a window start of
								// 500.25, a value of 500.10 keeps the day, while 500.40 moves to
								// the next.
								if (windowStart > transitDay)
								{
									date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
									date = date.AddDays(dayOffset);
									workDate.Day = date.Day;
									workDate.Month = date.Month;
									workDate.Year = date.Year;

									if (rangeStart.CompareTo(date) <= 0 && rangeEnd.CompareTo(date) >= 0)
									{
										row = FestivalMatches.NewRow();
										row[q.ahw(340662050)] = festivals[index].ItemArray[0];
										row[q.ahw(340683947)] = (int)DallaRa.Astronomy.Modulo(astro.SunRise(astro.Days(workDate, dayStart)) + DallaRa.GlobalFunction.ActiveSet.dZone / 360d - 1, 7);
										row[q.ahw(340684151)] = workDate.Day;
										row[q.ahw(340662044)] = workDate.Month;
										row[q.ahw(340662024)] = workDate.Year;
										if (language == 1)
										{
											row[q.ahw(340662021)] = festivals[index][q.ahw(340660427)];
										}
										else
										{
											row[q.ahw(340662021)] = festivals[index][q.ahw(340660282)];
										}
										row[q.ahw(340662134)] = monthDay;
										row[q.ahw(340662115)] = Convert.ToInt32(festivals[index].ItemArray[6]);
										FestivalMatches.Rows.Add(row);
									}
								}
								else
								{
									// The next-day case adds one day before dayOffset; both cases
									// store the raw month * 100 + day value.
									date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
									date = date.AddDays(1);
									date = date.AddDays(dayOffset);
									workDate.Day = date.Day;
									workDate.Month = date.Month;
									workDate.Year = date.Year;

									if (rangeStart.CompareTo(date) <= 0 && rangeEnd.CompareTo(date) >= 0)
									{
										row = FestivalMatches.NewRow();
										row[q.ahw(340662050)] = festivals[index].ItemArray[0];
										row[q.ahw(340683947)] = (int)DallaRa.Astronomy.Modulo(astro.SunRise(astro.Days(workDate, dayStart)) + DallaRa.GlobalFunction.ActiveSet.dZone / 360d - 1, 7);
										row[q.ahw(340684151)] = workDate.Day;
										row[q.ahw(340662044)] = workDate.Month;
										row[q.ahw(340662024)] = workDate.Year;
										if (language == 1)
										{
											row[q.ahw(340662021)] = festivals[index][q.ahw(340660427)];
										}
										else
										{
											row[q.ahw(340662021)] = festivals[index][q.ahw(340660282)];
										}
										row[q.ahw(340662134)] = monthDay;
										row[q.ahw(340662115)] = Convert.ToInt32(festivals[index].ItemArray[6]);
										FestivalMatches.Rows.Add(row);
									}
								}

								yearCursor.Year = yearCursor.Year + 1;
							}
							// The time zone is restored inside the try, before the finally block
							// puts the ayanamsa back.
							if (festivals[index][q.ahw(340660266)].ToString() != string.Empty)
							{
								RestoreTimeZone();
							}

							}
							finally
							{
							// restore the original ayanamsa
							DallaRa.GlobalFunction.OptAyanamsaIndex = Convert.ToByte(ayanamsaIndex);
							DallaRa.GlobalFunction.OptAyanamsaName = DallaRa.Astronomy.GetAyanamsaChar(DallaRa.GlobalFunction.OptAyanamsaIndex);
							}
						}

						// Kind 7 calls CalculateTransit with a target of 8 and arguments 3 and 1,
						// steps by multiples of 29.531 toward the stored month, and calls it
						// again. It then checks the gap between sunset and moonset and counts the
						// stored day onward from the day found.
						if (Convert.ToInt32(festivals[index].ItemArray[6]) == 7)
						{
							repeatFlag = 0;
							monthDay = Convert.ToDouble(festivals[index].ItemArray[4]);
							month = Convert.ToInt32(Math.Floor(monthDay / 100));
							day = Convert.ToInt32(monthDay % 100);

							// day is lowered by one because the day found counts as the first;
							// stored day 5 adds 4 days.
							if (day > 0)
							{
								day--;
							}

							rule = new string[] { string.Empty };
							dayOffset = 0;
							splitChoice = 0;
							fullChoice = 0;
							tithiTarget = 0;
							lunationCount = 0;

							if (festivals[index][q.ahw(340660266)].ToString() != string.Empty)
							{
								extraParts = festivals[index][q.ahw(340660266)].ToString().Split(new string[] { separator }, StringSplitOptions.None);
								ChanageTimeZone(extraParts[2], extraParts[3], extraParts[4]);
							}

							if (festivals[index][q.ahw(340660262)].ToString() != string.Empty)
							{
								rule = festivals[index][q.ahw(340660262)].ToString().Split(',');
							}

							if (Convert.ToInt32(festivals[index][q.ahw(340660766)]) == 1)
							{
								repeatFlag = 1;
							}

							tithiTarget = 8;

							splitChoice = 0;
							fullChoice = 0;
							dayOffset = 0;

							yearCursor.Day = startDate.Day;
							yearCursor.Month = startDate.Month;
							yearCursor.Year = startDate.Year;

							while (yearCursor.Year <= rangeEnd.Year)
							{
								// The first CalculateTransit call, from startDate's day and month
								// in the year, gives the day from which the month arithmetic below
								// counts.
								dayNumber = astro.Days(yearCursor, dayStart);
								eventStart = CalculateTransit(dayNumber, tithiTarget, 3, 1);
								dayNumber = eventStart;
								workDate.NumToDateType(eventStart);

								if (rule.Length > 0 && rule[0] != string.Empty)
								{
									CurrentSunRise = astro.SunRise(astro.Days(workDate, dayStart));
									sunRise = CurrentSunRise;
									nextSunRise = astro.SunRise(CurrentSunRise + 1.5);
									sunSet = astro.SunSet(astro.Days(workDate, dayStart));
									sunSetTime = sunSet;
									nextSunSet = astro.SunSet(sunSet + 1);
									dayPart = (astro.TimeNum(sunSetTime) - astro.TimeNum(sunRise)) / 15d / 24d;
									nightPart = (astro.TimeNum(sunRise) - astro.TimeNum(sunSetTime) + 24) / 15d / 24d;
									nextDayPart = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15d / 24d;
									nextNightPart = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24) / 15d / 24d;

									windowStart = CurrentSunRise;
									if (rule[0] == q.ahw(340681697))
									{
										windowEnd = astro.SunRise(windowStart + 1.5);
									}
									else if (rule[0] == q.ahw(340681242))
									{
										windowStart = sunSetTime;
										windowEnd = astro.SunSet(windowStart + 1);
									}
									else if (rule[0] == q.ahw(340682113))
									{
										windowStart = CurrentSunRise + 0.5 - dayStart.NumToHours(CurrentSunRise) / 24d;
										windowEnd = windowStart + 1;
									}
									else if (rule[0] == q.ahw(340660516))
									{
										windowStart = CurrentSunRise + 1 - dayStart.NumToHours(CurrentSunRise) / 24d;
										windowEnd = windowStart + 1;
									}
									else if (rule[0] == q.ahw(340660498))
									{
										moonTime = astro.MoonRise(workDate);
										windowStart = astro.Days(workDate, moonTime);
										tempDate.NumToDateType(windowStart + 1);
										moonTime = astro.MoonRise(tempDate);
										windowEnd = astro.Days(tempDate, moonTime);
									}
									else if (rule[0] == q.ahw(340660489))
									{
										moonTime = astro.MoonSet(workDate);
										windowStart = astro.Days(workDate, moonTime);
										tempDate.NumToDateType(windowStart + 1);
										moonTime = astro.MoonSet(tempDate);
										windowEnd = astro.Days(tempDate, moonTime);
									}
									else if (rule[0] == q.ahw(340660480))
									{
										windowStart = sunRise + 3 * dayPart;
										windowEnd = nextSunRise;
									}
									else if (rule[0] == q.ahw(340660607))
									{
										windowStart = sunRise + 6 * dayPart;
										windowEnd = nextSunRise + 3 * nextDayPart;
									}
									else if (rule[0] == q.ahw(340660598))
									{
										windowStart = sunRise + 9 * dayPart;
										windowEnd = nextSunRise + 6 * nextDayPart;
									}
									else if (rule[0] == q.ahw(340660589))
									{
										windowStart = sunRise + 12 * dayPart;
										windowEnd = nextSunRise + 9 * nextDayPart;
									}
									else if (rule[0] == q.ahw(340660580))
									{
										windowStart = sunRise + 15 * dayPart;
										windowEnd = nextSunRise + 12 * nextDayPart;
									}
									else if (rule[0] == q.ahw(340660563))
									{
										windowStart = sunSetTime + 3 * nightPart;
										windowEnd = nextSunSet;
									}
									else if (rule[0] == q.ahw(340660554))
									{
										windowStart = sunSetTime + 6 * nightPart;
										windowEnd = nextSunSet + 3 * nextNightPart;
									}
									else if (rule[0] == q.ahw(340660545))
									{
										windowStart = sunSetTime + 9 * nightPart;
										windowEnd = nextSunSet + 6 * nextNightPart;
									}
									else if (rule[0] == q.ahw(340660920))
									{
										windowStart = sunSetTime + 12 * nightPart;
										windowEnd = nextSunSet + 9 * nextNightPart;
									}
									else if (rule[0] == q.ahw(340660919))
									{
										windowStart = sunSetTime + 15 * nightPart;
										windowEnd = nextSunSet + 12 * nextNightPart;
									}
									else if (rule[0] == q.ahw(340660910))
									{
										windowStart = sunRise + 8 * dayPart;
										windowEnd = nextSunRise + 7 * nextDayPart;
									}
									else if (rule[0] == q.ahw(340660891))
									{
										windowStart = sunSetTime + 8 * nightPart;
										windowEnd = nextSunSet + 7 * nextNightPart;
									}
									else if (rule[0].Contains("+"))
									{
										if (!rule[0].EndsWith(q.ahw(340660886)))
										{
											ruleParts = rule[0].Split('+');
											windowStart = CurrentSunRise + Convert.ToDouble(Convert.ToDouble(ruleParts[1]) * 0.4) / 24;
											windowEnd = windowStart + 1;
										}
										else if (rule[0].StartsWith(q.ahw(340660877)))
										{
											ruleParts = rule[0].Split('+');
											ruleParts = ruleParts[1].Split(' ');
											windowStart = sunRise + Convert.ToDouble(ruleParts[0]) * dayPart;
											windowEnd = nextSunRise + Convert.ToDouble(ruleParts[0]) * nextDayPart;
										}
										else if (rule[0].StartsWith(q.ahw(340660987)))
										{
											ruleParts = rule[0].Split('+');
											ruleParts = ruleParts[1].Split(' ');
											windowStart = sunSetTime + Convert.ToDouble(ruleParts[0]) * nightPart;
											windowEnd = nextSunSet + Convert.ToDouble(ruleParts[0]) * nextNightPart;
										}
									}
								}
								else
								{
									windowStart = astro.SunRise(astro.Days(workDate, dayStart));
									windowEnd = astro.SunRise(windowStart + 1.5);
								}

								if (rule.Length >= 2 && rule[1] != string.Empty)
								{
									splitChoice = Convert.ToInt32(rule[1]);
								}

								if (rule.Length >= 3 && rule[2] != string.Empty)
								{
									fullChoice = Convert.ToInt32(rule[2]);
								}

								if (rule.Length >= 4 && rule[3] != string.Empty)
								{
									dayOffset = Convert.ToInt32(rule[3]);
								}

								dayNumber = astro.Days(workDate, dayStart);
								// lunationCount is the day number over 29.531, rounded to the
								// nearest integer, plus 9 + 17040; lunarMonth is that count modulo
								// 12, plus 1. For day number 1000: 1000 / 29.531 = 33.86 rounds to
								// 34, 34 + 17049 = 17083, 17083 mod 12 = 7, so lunarMonth is 8.
								lunationCount = Convert.ToInt32(dayNumber / 29.531) + 9 + 17040;
								lunarMonth = Convert.ToInt32(DallaRa.Astronomy.Modulo((double)lunationCount, 12)) + 1;
								// The day number moves on by one 29.531 step fewer than the months
								// from lunarMonth to the stored month, plus 10. For lunarMonth 8
								// and month 10, (2 - 1) * 29.531 + 10 = 39.531, so 1000 becomes
								// 1039.531. When the two months are equal, Modulo gives 0 and the
								// move is back by 19.531.
								dayNumber = dayNumber + ((DallaRa.Astronomy.Modulo((month - lunarMonth), 12) - 1) * (29.531)) + 10;

								// The second call, with the same arguments from the moved day
								// number, gives the eventStart used for the rest of this year's
								// work.
								eventStart = CalculateTransit(dayNumber, tithiTarget, 3, 1);
								workDate.NumToDateType(eventStart);
								sunSetTime = astro.SunSet(astro.Days(workDate, dayStart));

								// An eventStart after the sunset of its day moves the day under
								// test forward one day, and the sunset is taken again for that
								// day.
								if (eventStart > sunSetTime)
								{
									date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
									date = date.AddDays(1);

									workDate.Day = date.Day;
									workDate.Month = date.Month;
									workDate.Year = date.Year;
									sunSetTime = astro.SunSet(astro.Days(workDate, dayStart));
								}

								sunDegree = astro.CalcDegreePanchang(1, sunSetTime);
								moonDegree = astro.CalcDegreePanchang(2, sunSetTime);

								correction = 0;
								// When the Modulo of the two degrees is below 12, correction adds
								// 15 for each whole degree short of 12, with the subtraction using
								// the rounded difference. A difference of 7.6 passes the (int)
								// test as 7 but gives (12 - 8) * 15 = 60.
								if ((int)DallaRa.Astronomy.Modulo(moonDegree - sunDegree, 360) < 12)
								{
									correction = (12 - Convert.ToInt32(DallaRa.Astronomy.Modulo(moonDegree - sunDegree, 360))) * 15;
								}

								moonSet = astro.MoonSetInDouble(workDate);
								sunSetTime = BdltoDou(ref sunSetTime);

								// The day moves one later when moonset follows sunset by less than
								// 0.75 plus correction / 60; with correction 60 the threshold is
								// 1.75.
								if (moonSet - sunSetTime < 0.75 + (correction / 60d))
								{
									date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
									date = date.AddDays(1);

									workDate.Day = date.Day;
									workDate.Month = date.Month;
									workDate.Year = date.Year;
								}

								date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
								date = date.AddDays(day);
								date = date.AddDays(dayOffset);
								workDate.Day = date.Day;
								workDate.Month = date.Month;
								workDate.Year = date.Year;

								if (rangeStart.CompareTo(date) <= 0 && rangeEnd.CompareTo(date) >= 0)
								{
									row = FestivalMatches.NewRow();
									row[q.ahw(340662050)] = festivals[index].ItemArray[0];
									row[q.ahw(340683947)] = (int)DallaRa.Astronomy.Modulo(astro.SunRise(astro.Days(workDate, dayStart)) + DallaRa.GlobalFunction.ActiveSet.dZone / 360d - 1, 7);
									row[q.ahw(340684151)] = workDate.Day;
									row[q.ahw(340662044)] = workDate.Month;
									row[q.ahw(340662024)] = workDate.Year;
									if (language == 1)
									{
										row[q.ahw(340662021)] = festivals[index][q.ahw(340660427)];
									}
									else
									{
										row[q.ahw(340662021)] = festivals[index][q.ahw(340660282)];
									}

									// workDate steps back by day to the day found before the month
									// value is derived, so the stored day does not change it. The
									// value is lunationCount / 12 rounded down, so 17083 gives
									// 1423, and workDate is left at that earlier day.
									date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
									date = date.AddDays(-day);

									workDate.Day = date.Day;
									workDate.Month = date.Month;
									workDate.Year = date.Year;

									dayNumber = astro.Days(workDate, dayStart);
									lunationCount = Convert.ToInt32(dayNumber / 29.531) + 9 + 17040;

									row[q.ahw(340662134)] = Convert.ToInt32(Math.Floor(lunationCount / 12d));
									// This kind stores the raw month * 100 + day value as its
									// order value instead of its kind code.
									row[q.ahw(340662115)] = monthDay;
									FestivalMatches.Rows.Add(row);
								}

								yearCursor.Year = yearCursor.Year + 1;
							}

							if (festivals[index][q.ahw(340660266)].ToString() != string.Empty)
							{
								RestoreTimeZone();
							}
						}

						// Kind 8 follows kind 2's run search and day walk, but the walk only
						// settles workDate and adds no row. A positive dayOffset makes the search
						// run a second time on a later day value, and the two results are compared
						// before a row is added.
						if (Convert.ToInt32(festivals[index].ItemArray[6]) == 8)
						{
							repeatFlag = 0;

							rule = new string[] { string.Empty };
							extraParts = new string[] { string.Empty };

							dayOffset = 0;
							splitChoice = 0;
							fullChoice = 0;

							// passCount counts completed first passes and is reset only here, so
							// the second pass never restarts.
							passCount = 0;
							firstDate = new DateTime();
							secondDate = new DateTime();

							if (festivals[index][q.ahw(340660266)].ToString() != string.Empty)
							{
								extraParts = festivals[index][q.ahw(340660266)].ToString().Split(new string[] { separator }, StringSplitOptions.None);
								ChanageTimeZone(extraParts[2], extraParts[3], extraParts[4]);
							}

							if (festivals[index][q.ahw(340660262)].ToString() != string.Empty)
							{
								rule = festivals[index][q.ahw(340660262)].ToString().Split(',');
							}

							// Each pass of this loop is one full lookup; restart is set only on
							// the first pass and only when dayOffset is positive.
							while (true)
							{
								restart = false;

								if (Convert.ToInt32(festivals[index][q.ahw(340660244)]) == 1)
								{
									if (day < 16)
									{
										startRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12 - 1) + q.ahw(340660345) + day, q.ahw(340683121));
									}
									else
									{
										startRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12) + q.ahw(340660345) + day, q.ahw(340683121));
									}
								}
								else
								{
									startRows = DTBinaryFile.Select(q.ahw(340660334) + (month - 1) + q.ahw(340660315) + day, q.ahw(340683121));
								}

								repeatFlag = 1;
								if (startRows.Length > 0)
								{
									for (startIndex = 0; startIndex < startRows.Length; startIndex++)
									{
										splitChoice = 0;
										fullChoice = 0;
										dayOffset = 0;
										// As in kind 2, eventStart is the time on the row before
										// the first match, and startIndex jumps to the run's last
										// row.
										rowNumber = Convert.ToInt32(startRows[startIndex][q.ahw(340683185)]) - 1;
										timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);

										if (timeRows.Length > 0)
										{
											eventStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
											workDate.NumToDateType(eventStart);
											lastIndex = 0;
											runLength = 0;
											for (scanIndex = startIndex; scanIndex < startRows.Length; scanIndex++)
											{
												runLength++;
												if (Convert.ToInt32(startRows[scanIndex][q.ahw(340683185)]) != rowNumber + runLength)
												{
													break;
												}
												lastIndex = scanIndex;
											}
											rowNumber = Convert.ToInt32(startRows[lastIndex][q.ahw(340683185)]);
											startIndex = lastIndex;
											timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);

											if (timeRows.Length > 0)
											{
												eventEnd = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);

												while (true)
												{
													// Only the 297 and 295 codes are special in this
													// kind. They and empty codes use a
													// sunrise-to-sunrise window, with day and night
													// parts still computed for the 295 test.
													if (rule.Length > 0 && rule[0] != string.Empty
													&& rule[0] != q.ahw(340660297)
													&& rule[0] != q.ahw(340660295))
													{
														CurrentSunRise = astro.SunRise(astro.Days(workDate, dayStart));
														sunRise = CurrentSunRise;
														nextSunRise = astro.SunRise(CurrentSunRise + 1.5);
														sunSet = astro.SunSet(astro.Days(workDate, dayStart));
														sunSetTime = sunSet;
														nextSunSet = astro.SunSet(sunSet + 1);
														dayPart = (astro.TimeNum(sunSetTime) - astro.TimeNum(sunRise)) / 15d / 24d;
														nightPart = (astro.TimeNum(sunRise) - astro.TimeNum(sunSetTime) + 24) / 15d / 24d;
														nextDayPart = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15d / 24d;
														nextNightPart = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24) / 15d / 24d;

														windowStart = CurrentSunRise;
														if (rule[0] == q.ahw(340681697))
														{
															windowEnd = astro.SunRise(windowStart + 1.5);
														}
														else if (rule[0] == q.ahw(340681242))
														{
															windowStart = sunSetTime;
															windowEnd = astro.SunSet(windowStart + 1);
														}
														else if (rule[0] == q.ahw(340682113))
														{
															windowStart = CurrentSunRise + 0.5 - dayStart.NumToHours(CurrentSunRise) / 24d;
															windowEnd = windowStart + 1;
														}
														else if (rule[0] == q.ahw(340660516))
														{
															windowStart = CurrentSunRise + 1 - dayStart.NumToHours(CurrentSunRise) / 24d;
															windowEnd = windowStart + 1;
														}
														else if (rule[0] == q.ahw(340660498))
														{
															moonTime = astro.MoonRise(workDate);
															windowStart = astro.Days(workDate, moonTime);
															tempDate.NumToDateType(windowStart + 1);
															moonTime = astro.MoonRise(tempDate);
															windowEnd = astro.Days(tempDate, moonTime);
														}
														else if (rule[0] == q.ahw(340660489))
														{
															moonTime = astro.MoonSet(workDate);
															windowStart = astro.Days(workDate, moonTime);
															tempDate.NumToDateType(windowStart + 1);
															moonTime = astro.MoonSet(tempDate);
															windowEnd = astro.Days(tempDate, moonTime);
														}
														else if (rule[0] == q.ahw(340660480))
														{
															windowStart = sunRise + 3 * dayPart;
															windowEnd = nextSunRise;
														}
														else if (rule[0] == q.ahw(340660607))
														{
															windowStart = sunRise + 6 * dayPart;
															windowEnd = nextSunRise + 3 * nextDayPart;
														}
														else if (rule[0] == q.ahw(340660598))
														{
															windowStart = sunRise + 9 * dayPart;
															windowEnd = nextSunRise + 6 * nextDayPart;
														}
														else if (rule[0] == q.ahw(340660589))
														{
															windowStart = sunRise + 12 * dayPart;
															windowEnd = nextSunRise + 9 * nextDayPart;
														}
														else if (rule[0] == q.ahw(340660580))
														{
															windowStart = sunRise + 15 * dayPart;
															windowEnd = nextSunRise + 12 * nextDayPart;
														}
														else if (rule[0] == q.ahw(340660563))
														{
															windowStart = sunSetTime + 3 * nightPart;
															windowEnd = nextSunSet;
														}
														else if (rule[0] == q.ahw(340660554))
														{
															windowStart = sunSetTime + 6 * nightPart;
															windowEnd = nextSunSet + 3 * nextNightPart;
														}
														else if (rule[0] == q.ahw(340660545))
														{
															windowStart = sunSetTime + 9 * nightPart;
															windowEnd = nextSunSet + 6 * nextNightPart;
														}
														else if (rule[0] == q.ahw(340660920))
														{
															windowStart = sunSetTime + 12 * nightPart;
															windowEnd = nextSunSet + 9 * nextNightPart;
														}
														else if (rule[0] == q.ahw(340660919))
														{
															windowStart = sunSetTime + 15 * nightPart;
															windowEnd = nextSunSet + 12 * nextNightPart;
														}
														else if (rule[0] == q.ahw(340660910))
														{
															windowStart = sunRise + 8 * dayPart;
															windowEnd = nextSunRise + 7 * nextDayPart;
														}
														else if (rule[0] == q.ahw(340660891))
														{
															windowStart = sunSetTime + 8 * nightPart;
															windowEnd = nextSunSet + 7 * nextNightPart;
														}
														else if (rule[0].Contains("+"))
														{
															if (!rule[0].EndsWith(q.ahw(340660886)))
															{
																ruleParts = rule[0].Split('+');
																windowStart = CurrentSunRise + Convert.ToDouble(Convert.ToDouble(ruleParts[1]) * 0.4) / 24;
																windowEnd = windowStart + 1;
															}
															else if (rule[0].StartsWith(q.ahw(340660877)))
															{
																ruleParts = rule[0].Split('+');
																ruleParts = ruleParts[1].Split(' ');
																windowStart = sunRise + Convert.ToDouble(ruleParts[0]) * dayPart;
																windowEnd = nextSunRise + Convert.ToDouble(ruleParts[0]) * nextDayPart;
															}
															else if (rule[0].StartsWith(q.ahw(340660987)))
															{
																ruleParts = rule[0].Split('+');
																ruleParts = ruleParts[1].Split(' ');
																windowStart = sunSetTime + Convert.ToDouble(ruleParts[0]) * nightPart;
																windowEnd = nextSunSet + Convert.ToDouble(ruleParts[0]) * nextNightPart;
															}
														}
													}
													else
													{
														CurrentSunRise = astro.SunRise(astro.Days(workDate, dayStart));
														sunRise = CurrentSunRise;
														nextSunRise = astro.SunRise(CurrentSunRise + 1.5);
														sunSet = astro.SunSet(astro.Days(workDate, dayStart));
														sunSetTime = sunSet;
														nextSunSet = astro.SunSet(sunSet + 1);
														dayPart = (astro.TimeNum(sunSetTime) - astro.TimeNum(sunRise)) / 15d / 24d;
														nightPart = (astro.TimeNum(sunRise) - astro.TimeNum(sunSetTime) + 24) / 15d / 24d;
														nextDayPart = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15d / 24d;
														nextNightPart = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24) / 15d / 24d;

														windowStart = CurrentSunRise;
														windowEnd = astro.SunRise(windowStart + 1.5);
													}

													if (rule.Length >= 2 && rule[1] != string.Empty)
													{
														splitChoice = Convert.ToInt32(rule[1]);
													}

													if (rule.Length >= 3 && rule[2] != string.Empty)
													{
														fullChoice = Convert.ToInt32(rule[2]);
													}

													if (rule.Length >= 4 && rule[3] != string.Empty)
													{
														dayOffset = Convert.ToInt32(rule[3]);
													}

													// An event ending inside the window settles on the
													// day under test. dayOffset is never added to the
													// date in this kind, so the 297 and 295 adjustments
													// matter only through the dayOffset > 0 test after
													// the walk.
													if (eventStart < windowStart && eventEnd < windowEnd)
													{
														if (rule[0] == q.ahw(340660297))
														{
															if (Convert.ToInt32(festivals[index][q.ahw(340660244)]) == 1)
															{
																if (day + 1 < 16)
																{
																	matchRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12 - 1) + q.ahw(340660345) + (day + 1) + q.ahw(340660977) + (rowNumber - 1), q.ahw(340683121));
																}
																else
																{
																	matchRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12) + q.ahw(340660345) + (day + 1) + q.ahw(340660977) + (rowNumber - 1), q.ahw(340683121));
																}
															}
															else
															{
																matchRows = DTBinaryFile.Select(q.ahw(340660334) + (month - 1) + q.ahw(340660315) + (day + 1) + q.ahw(340660977) + (rowNumber - 1), q.ahw(340683121));
															}

															if (matchRows.Length > 0)
															{
																rowNumber = Convert.ToInt32(matchRows[0][q.ahw(340683185)]) - 1;
																timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);
																if (timeRows.Length > 0)
																{
																	prevStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
																}
																lastIndex = 0;
																for (scanIndex = 0; scanIndex < matchRows.Length; scanIndex++)
																{
																	if (Convert.ToInt32(matchRows[scanIndex][q.ahw(340683185)]) != rowNumber + 1 + scanIndex)
																	{
																		break;
																	}
																	lastIndex = scanIndex;
																}
																rowNumber = Convert.ToInt32(matchRows[lastIndex][q.ahw(340683185)]);
																timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);
																if (timeRows.Length > 0)
																{
																	prevEnd = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
																}

																checkRise = astro.SunRise(prevStart);
																checkNextRise = astro.SunRise(checkRise + 1.5);

																if (prevStart > checkRise && prevEnd < checkNextRise)
																{
																	dayOffset += -1;
																}
															}
														}
														else if (rule[0] == q.ahw(340660295))
														{
															if (eventEnd < windowStart + 3 * dayPart)
															{
																dayOffset += -1;
															}
														}

														date = new DateTime(workDate.Year, workDate.Month, workDate.Day);

														workDate.Day = date.Day;
														workDate.Month = date.Month;
														workDate.Year = date.Year;
														break;
													}

													if (eventStart < windowStart && eventEnd > windowEnd)
													{
														startGap = windowStart - eventStart;
														endGap = eventEnd - windowEnd;

														if (splitChoice == 0)
														{
															splitChoice = 1;
														}

														// Split codes 3 to 6 resolve here as in kind 3.
														if (splitChoice > 2)
														{
															if (splitChoice == 3)
															{
																if (startGap > endGap)
																{
																	splitChoice = 1;
																}
																else
																{
																	splitChoice = 2;
																}
															}
															else if (splitChoice == 4)
															{
																if (startGap < endGap)
																{
																	splitChoice = 2;
																}
																else
																{
																	splitChoice = 1;
																}
															}
															else if (splitChoice == 5)
															{
																if (rule[0] == q.ahw(340660480)
																|| rule[0] == q.ahw(340660607)
																|| rule[0] == q.ahw(340660598)
																|| rule[0] == q.ahw(340660589)
																|| rule[0] == q.ahw(340660580))
																{
																	if ((windowStart - (3 * dayPart)) > eventStart && (windowEnd + (3 * nextDayPart)) > eventEnd)
																	{
																		splitChoice = 1;
																	}
																	else
																	{
																		splitChoice = 2;
																	}
																}
																else if (rule[0] == q.ahw(340660563)
																|| rule[0] == q.ahw(340660554)
																|| rule[0] == q.ahw(340660545)
																|| rule[0] == q.ahw(340660920)
																|| rule[0] == q.ahw(340660919))
																{
																	if ((windowStart - (3 * nightPart)) > eventStart && (windowEnd + (3 * nextNightPart)) > eventEnd)
																	{
																		splitChoice = 1;
																	}
																	else
																	{
																		splitChoice = 2;
																	}
																}
																else if (rule[0] == q.ahw(340660910)
																|| rule[0].StartsWith(q.ahw(340660877)))
																{
																	if ((windowStart - dayPart) > eventStart && (windowEnd + nextDayPart) > eventEnd)
																	{
																		splitChoice = 1;
																	}
																	else
																	{
																		splitChoice = 2;
																	}
																}
																else if (rule[0] == q.ahw(340660891)
																|| rule[0].StartsWith(q.ahw(340660987)))
																{
																	if ((windowStart - nightPart) > eventStart && (windowEnd + nextNightPart) > eventEnd)
																	{
																		splitChoice = 1;
																	}
																	else
																	{
																		splitChoice = 2;
																	}
																}
															}
															else if (splitChoice == 6)
															{
																if (rule[0] == q.ahw(340660480)
																|| rule[0] == q.ahw(340660607)
																|| rule[0] == q.ahw(340660598)
																|| rule[0] == q.ahw(340660589)
																|| rule[0] == q.ahw(340660580))
																{
																	if ((windowStart - (3 * dayPart)) < eventStart && (windowEnd + (3 * nextDayPart)) < eventEnd)
																	{
																		splitChoice = 2;
																	}
																	else
																	{
																		splitChoice = 1;
																	}
																}
																else if (rule[0] == q.ahw(340660563)
																|| rule[0] == q.ahw(340660554)
																|| rule[0] == q.ahw(340660545)
																|| rule[0] == q.ahw(340660920)
																|| rule[0] == q.ahw(340660919))
																{
																	if ((windowStart - (3 * nightPart)) < eventStart && (windowEnd + (3 * nextNightPart)) < eventEnd)
																	{
																		splitChoice = 2;
																	}
																	else
																	{
																		splitChoice = 1;
																	}
																}
																else if (rule[0] == q.ahw(340660910) || rule[0].StartsWith(q.ahw(340660877)))
																{
																	if ((windowStart - dayPart) < eventStart && (windowEnd + nextDayPart) < eventEnd)
																	{
																		splitChoice = 2;
																	}
																	else
																	{
																		splitChoice = 1;
																	}
																}
																else if (rule[0] == q.ahw(340660891) || rule[0].StartsWith(q.ahw(340660987)))
																{
																	if ((windowStart - nightPart) < eventStart && (windowEnd + nextNightPart) < eventEnd)
																	{
																		splitChoice = 2;
																	}
																	else
																	{
																		splitChoice = 1;
																	}
																}
															}
														}

														if (rule[0] == q.ahw(340660297))
														{
															if (Convert.ToInt32(festivals[index][q.ahw(340660244)]) == 1)
															{
																if (day + 1 < 16)
																{
																	matchRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12 - 1) + q.ahw(340660345) + (day + 1) + q.ahw(340660977) + (rowNumber - 1), q.ahw(340683121));
																}
																else
																{
																	matchRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12) + q.ahw(340660345) + (day + 1) + q.ahw(340660977) + (rowNumber - 1), q.ahw(340683121));
																}
															}
															else
															{
																matchRows = DTBinaryFile.Select(q.ahw(340660334) + (month - 1) + q.ahw(340660315) + (day + 1) + q.ahw(340660977) + (rowNumber - 1), q.ahw(340683121));
															}

															if (matchRows.Length > 0)
															{
																rowNumber = Convert.ToInt32(matchRows[0][q.ahw(340683185)]) - 1;
																timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);
																if (timeRows.Length > 0)
																{
																	prevStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
																}
																lastIndex = 0;
																for (scanIndex = 0; scanIndex < matchRows.Length; scanIndex++)
																{
																	if (Convert.ToInt32(matchRows[scanIndex][q.ahw(340683185)]) != rowNumber + 1 + scanIndex)
																	{
																		break;
																	}
																	lastIndex = scanIndex;
																}
																rowNumber = Convert.ToInt32(matchRows[lastIndex][q.ahw(340683185)]);
																timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);
																if (timeRows.Length > 0)
																{
																	prevEnd = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
																}

																checkRise = astro.SunRise(prevStart);
																checkNextRise = astro.SunRise(checkRise + 1.5);

																// For this code splitChoice grows by 2 when the run
																// for day + 1 keeps to one side of its sunrise pair,
																// so 1 becomes 3 and the date moves two days.
																if ((prevStart < checkRise && prevEnd < checkNextRise) || (prevStart > checkRise && prevEnd > checkNextRise))
																{
																	splitChoice += 2;
																}
															}
														}

														date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
														date = date.AddDays(splitChoice - 1);

														workDate.Day = date.Day;
														workDate.Month = date.Month;
														workDate.Year = date.Year;
														break;
													}

													if (!(eventStart > windowStart && eventEnd > windowEnd))
													{
														break;
													}

													date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
													date = date.AddDays(1);

													workDate.Day = date.Day;
													workDate.Month = date.Month;
													workDate.Year = date.Year;
												}

												if (eventStart > windowStart && eventEnd < windowEnd)
												{
													if (fullChoice == 0)
													{
														fullChoice = 1;
													}

													if (rule[0] == q.ahw(340660297))
													{
														if (Convert.ToInt32(festivals[index][q.ahw(340660244)]) == 1)
														{
															if (day + 1 < 16)
															{
																matchRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12 - 1) + q.ahw(340660345) + (day + 1) + q.ahw(340660977) + (rowNumber - 1), q.ahw(340683121));
															}
															else
															{
																matchRows = DTBinaryFile.Select(q.ahw(340683449) + (month - 1) + q.ahw(340683445) + (month + 12) + q.ahw(340660345) + (day + 1) + q.ahw(340660977) + (rowNumber - 1), q.ahw(340683121));
															}
														}
														else
														{
															matchRows = DTBinaryFile.Select(q.ahw(340660334) + (month - 1) + q.ahw(340660315) + (day + 1) + q.ahw(340660977) + (rowNumber - 1), q.ahw(340683121));
														}

														if (matchRows.Length > 0)
														{
															rowNumber = Convert.ToInt32(matchRows[0][q.ahw(340683185)]) - 1;
															timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);
															if (timeRows.Length > 0)
															{
																prevStart = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
															}
															lastIndex = 0;
															for (scanIndex = 0; scanIndex < matchRows.Length; scanIndex++)
															{
																if (Convert.ToInt32(matchRows[scanIndex][q.ahw(340683185)]) != rowNumber + 1 + scanIndex)
																{
																	break;
																}
																lastIndex = scanIndex;
															}
															rowNumber = Convert.ToInt32(matchRows[lastIndex][q.ahw(340683185)]);
															timeRows = DTBinaryFile.Select(q.ahw(340683085) + rowNumber);
															if (timeRows.Length > 0)
															{
																prevEnd = Convert.ToDouble(timeRows[0][q.ahw(340684711)]);
															}

															checkRise = astro.SunRise(prevStart);
															checkNextRise = astro.SunRise(checkRise + 1.5);

															// fullChoice likewise grows by 2 when the run for
															// day + 1 covers a whole sunrise-to-sunrise day.
															if (prevStart < checkRise && prevEnd > checkNextRise)
															{
																fullChoice += 2;
															}
														}
													}

													// The date is the day under test plus fullChoice -
													// 1, with no dayOffset.
													date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
													date = date.AddDays(fullChoice - 1);

													workDate.Day = date.Day;
													workDate.Month = date.Month;
													workDate.Year = date.Year;
												}

												// A positive dayOffset turns on the two-pass rule.
												// On the first pass, extraDays = dayOffset - 1 is
												// added to day, the date just found becomes
												// firstDate, and the search restarts. A day past 30
												// wraps into the next month: day 29 with extraDays 3
												// gives 32, so month 12 becomes 1 and day becomes 2.
												if (dayOffset > 0)
												{
													extraDays = dayOffset - 1;
													if (passCount == 0)
													{
														day += extraDays;

														if (day > 30)
														{
															month = Convert.ToInt32(DallaRa.Astronomy.Modulo(month, 12)) + 1;
															day = Convert.ToInt32(DallaRa.Astronomy.Modulo(day, 30));
														}

														firstDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);
														passCount++;

														restart = true;
														// This break leaves the loop over the runs, and the
														// outer loop repeats the lookup with the new day and
														// month.
														break;
													}

													// On the second pass, firstDate moves back a day
													// when the new date less extraDays falls before it.
													// With firstDate on day 20, secondDate on day 21 and
													// extraDays 2, 19 is before 20, so firstDate becomes
													// day 19. The row then uses firstDate.
													secondDate = new DateTime(workDate.Year, workDate.Month, workDate.Day);

													if (secondDate.AddDays(-extraDays).CompareTo(firstDate) < 0)
													{
														firstDate = firstDate.AddDays(-1);
													}

													workDate.Day = firstDate.Day;
													workDate.Month = firstDate.Month;
													workDate.Year = firstDate.Year;
												}

												date = new DateTime(workDate.Year, workDate.Month, workDate.Day);

												if (rangeStart.CompareTo(date) <= 0 && rangeEnd.CompareTo(date) >= 0)
												{
													row = FestivalMatches.NewRow();
													row[q.ahw(340662050)] = festivals[index].ItemArray[0];
													row[q.ahw(340683947)] = (int)DallaRa.Astronomy.Modulo(astro.SunRise(astro.Days(workDate, dayStart)) + DallaRa.GlobalFunction.ActiveSet.dZone / 360d - 1, 7);
													row[q.ahw(340684151)] = workDate.Day;
													row[q.ahw(340662044)] = workDate.Month;
													row[q.ahw(340662024)] = workDate.Year;
													if (language == 1)
													{
														row[q.ahw(340662021)] = festivals[index][q.ahw(340660427)];
													}
													else
													{
														row[q.ahw(340662021)] = festivals[index][q.ahw(340660282)];
													}
													// The month value is month - 1 as it stands, which
													// on the second pass may already be the wrapped
													// month.
													row[q.ahw(340662134)] = month - 1;
													row[q.ahw(340662115)] = Convert.ToInt32(festivals[index].ItemArray[6]);
													FestivalMatches.Rows.Add(row);
												}

												if (repeatFlag == 0)
												{
													break;
												}
											}
										}
									}
								}

								// Without a restart the outer loop runs once.
								if (!restart)
								{
									break;
								}
							}

							if (festivals[index][q.ahw(340660266)].ToString() != string.Empty)
							{
								RestoreTimeZone();
							}
						}

						// Kind 9 scans from rangeStart to rangeEnd for spans that run from the
						// 40-degree crossing to the 53.33-degree crossing found by
						// CalculateTransit; by the star formula these bound star 4. Each span is
						// dated against the window much as in kind 3, and 3 is stored as the order
						// value.
						if (Convert.ToInt32(festivals[index].ItemArray[6]) == 9)
						{
							workDate.Day = rangeStart.Day;
							workDate.Month = rangeStart.Month;
							workDate.Year = rangeStart.Year;

							tempDate.Day = rangeEnd.Day;
							tempDate.Month = rangeEnd.Month;
							tempDate.Year = rangeEnd.Year;

							// rangeEndDay is the day number of rangeEnd and stops the scan once a
							// span starts at or after it.
							rangeEndDay = astro.Days(tempDate, dayStart);

							repeatFlag = 0;

							rule = new string[] { string.Empty };
							extraParts = new string[] { string.Empty };

							dayOffset = 0;
							splitChoice = 0;
							fullChoice = 0;

							if (festivals[index][q.ahw(340660266)].ToString() != string.Empty)
							{
								extraParts = festivals[index][q.ahw(340660266)].ToString().Split(new string[] { separator }, StringSplitOptions.None);
								ChanageTimeZone(extraParts[2], extraParts[3], extraParts[4]);
							}

							if (festivals[index][q.ahw(340660262)].ToString() != string.Empty)
							{
								rule = festivals[index][q.ahw(340660262)].ToString().Split(',');
							}

							repeatFlag = 1;

							while (true)
							{
								sunRise = astro.SunRise(astro.Days(workDate, dayStart));

								degree = astro.CalcDegreePanchang(2, sunRise);
								star = (byte)(Math.Floor(DallaRa.Astronomy.Modulo(degree, 360) * 3 / 40) + 1);

								// If the day under test already starts in star 4, the search point
								// moves back three days, before the current span.
								if (star == 4)
								{
									date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
									date = date.AddDays(-3);

									workDate.Day = date.Day;
									workDate.Month = date.Month;
									workDate.Year = date.Year;
								}

								sunRise = astro.SunRise(astro.Days(workDate, dayStart));

								star = 3;
								// starStart targets 3 * 40 / 3 = 40 degrees and starEnd 4 * 40 / 3
								// = 53.33, both searched from the same sunrise.
								starStart = DallaRa.Astronomy.Modulo((double)star, 27);
								starStart = CalculateTransit(sunRise, starStart * 40 / 3, 2, 1);

								starEnd = DallaRa.Astronomy.Modulo((double)(star + 1), 27);
								starEnd = CalculateTransit(sunRise, starEnd * 40 / 3, 2, 1);

								// The walk starts at the sunrise found for starStart and reads the
								// DTBinaryFile rows for each sunrise it tests; the last of those
								// supplies the month value.
								CurrentSunRise = astro.SunRise(starStart);
								sunRows = null;

								while (true)
								{
									sunRows = DTBinaryFile.Select(q.ahw(340660946) + CurrentSunRise, q.ahw(340683121));

									sunRise = CurrentSunRise;
									nextSunRise = astro.SunRise(CurrentSunRise + 1.5);
									sunSet = astro.SunSet(CurrentSunRise);
									sunSetTime = sunSet;
									nextSunSet = astro.SunSet(sunSet + 1);
									dayPart = (astro.TimeNum(sunSetTime) - astro.TimeNum(sunRise)) / 15d / 24d;
									nightPart = (astro.TimeNum(sunRise) - astro.TimeNum(sunSetTime) + 24) / 15d / 24d;
									nextDayPart = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15d / 24d;
									nextNightPart = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24) / 15d / 24d;

									windowStart = CurrentSunRise;
									if (rule.Length > 0 && rule[0] != string.Empty)
									{
										// For this code the window here starts at the next
										// sunrise, one day later than the same code in the other
										// kinds.
										if (rule[0] == q.ahw(340681697))
										{
											windowStart = astro.SunRise(CurrentSunRise + 1.5);
											windowEnd = astro.SunRise(windowStart + 1.5);
										}
										else if (rule[0] == q.ahw(340681242))
										{
											windowStart = sunSetTime;
											windowEnd = astro.SunSet(windowStart + 1);
										}
										else if (rule[0] == q.ahw(340682113))
										{
											windowStart = CurrentSunRise + 0.5 - dayStart.NumToHours(CurrentSunRise) / 24d;
											windowEnd = windowStart + 1;
										}
										else if (rule[0] == q.ahw(340660516))
										{
											windowStart = CurrentSunRise + 1 - dayStart.NumToHours(CurrentSunRise) / 24d;
											windowEnd = windowStart + 1;
										}
										else if (rule[0] == q.ahw(340660498))
										{
											moonTime = astro.MoonRise(workDate);
											windowStart = astro.Days(workDate, moonTime);
											tempDate.NumToDateType(windowStart + 1);
											moonTime = astro.MoonRise(tempDate);
											windowEnd = astro.Days(tempDate, moonTime);
										}
										else if (rule[0] == q.ahw(340660489))
										{
											moonTime = astro.MoonSet(workDate);
											windowStart = astro.Days(workDate, moonTime);
											tempDate.NumToDateType(windowStart + 1);
											moonTime = astro.MoonSet(tempDate);
											windowEnd = astro.Days(tempDate, moonTime);
										}
										else if (rule[0] == q.ahw(340660480))
										{
											windowStart = sunRise + 3 * dayPart;
											windowEnd = nextSunRise;
										}
										else if (rule[0] == q.ahw(340660607))
										{
											windowStart = sunRise + 6 * dayPart;
											windowEnd = nextSunRise + 3 * nextDayPart;
										}
										else if (rule[0] == q.ahw(340660598))
										{
											windowStart = sunRise + 9 * dayPart;
											windowEnd = nextSunRise + 6 * nextDayPart;
										}
										else if (rule[0] == q.ahw(340660589))
										{
											windowStart = sunRise + 12 * dayPart;
											windowEnd = nextSunRise + 9 * nextDayPart;
										}
										else if (rule[0] == q.ahw(340660580))
										{
											windowStart = sunRise + 15 * dayPart;
											windowEnd = nextSunRise + 12 * nextDayPart;
										}
										else if (rule[0] == q.ahw(340660563))
										{
											windowStart = sunSetTime + 3 * nightPart;
											windowEnd = nextSunSet;
										}
										else if (rule[0] == q.ahw(340660554))
										{
											windowStart = sunSetTime + 6 * nightPart;
											windowEnd = nextSunSet + 3 * nextNightPart;
										}
										else if (rule[0] == q.ahw(340660545))
										{
											windowStart = sunSetTime + 9 * nightPart;
											windowEnd = nextSunSet + 6 * nextNightPart;
										}
										else if (rule[0] == q.ahw(340660920))
										{
											windowStart = sunSetTime + 12 * nightPart;
											windowEnd = nextSunSet + 9 * nextNightPart;
										}
										else if (rule[0] == q.ahw(340660919))
										{
											windowStart = sunSetTime + 15 * nightPart;
											windowEnd = nextSunSet + 12 * nextNightPart;
										}
										else if (rule[0] == q.ahw(340660910))
										{
											windowStart = sunRise + 8 * dayPart;
											windowEnd = nextSunRise + 7 * nextDayPart;
										}
										else if (rule[0] == q.ahw(340660891))
										{
											windowStart = sunSetTime + 8 * nightPart;
											windowEnd = nextSunSet + 7 * nextNightPart;
										}
										else if (rule[0].Contains("+"))
										{
											if (!rule[0].EndsWith(q.ahw(340660886)))
											{
												ruleParts = rule[0].Split('+');
												windowStart = CurrentSunRise + Convert.ToDouble(Convert.ToDouble(ruleParts[1]) * 0.4) / 24;
												windowEnd = windowStart + 1;
											}
											else if (rule[0].StartsWith(q.ahw(340660877)))
											{
												ruleParts = rule[0].Split('+');
												ruleParts = ruleParts[1].Split(' ');
												windowStart = sunRise + Convert.ToDouble(ruleParts[0]) * dayPart;
												windowEnd = nextSunRise + Convert.ToDouble(ruleParts[0]) * nextDayPart;
											}
											else if (rule[0].StartsWith(q.ahw(340660987)))
											{
												ruleParts = rule[0].Split('+');
												ruleParts = ruleParts[1].Split(' ');
												windowStart = sunSetTime + Convert.ToDouble(ruleParts[0]) * nightPart;
												windowEnd = nextSunSet + Convert.ToDouble(ruleParts[0]) * nextNightPart;
											}
										}
									}

									if (rule.Length >= 2 && rule[1] != string.Empty)
									{
										splitChoice = Convert.ToInt32(rule[1]);
									}

									if (rule.Length >= 3 && rule[2] != string.Empty)
									{
										fullChoice = Convert.ToInt32(rule[2]);
									}

									if (rule.Length >= 4 && rule[3] != string.Empty)
									{
										dayOffset = Convert.ToInt32(rule[3]);
									}

									// A span that ends inside the window is dated from the
									// calendar day of the window start plus dayOffset, with no
									// split choice.
									if (starStart < windowStart && starEnd < windowEnd)
									{
										workDate.NumToDateType(windowStart);
										date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
										date = date.AddDays(dayOffset);

										workDate.Day = date.Day;
										workDate.Month = date.Month;
										workDate.Year = date.Year;

										if (rangeStart.CompareTo(date) <= 0 && rangeEnd.CompareTo(date) >= 0)
										{
											row = FestivalMatches.NewRow();
											row[q.ahw(340662050)] = festivals[index].ItemArray[0];
											row[q.ahw(340683947)] = (int)DallaRa.Astronomy.Modulo(astro.SunRise(astro.Days(workDate, dayStart)) + DallaRa.GlobalFunction.ActiveSet.dZone / 360d - 1, 7);
											row[q.ahw(340684151)] = workDate.Day;
											row[q.ahw(340662044)] = workDate.Month;
											row[q.ahw(340662024)] = workDate.Year;
											if (language == 1)
											{
												row[q.ahw(340662021)] = festivals[index][q.ahw(340660427)];
											}
											else
											{
												row[q.ahw(340662021)] = festivals[index][q.ahw(340660282)];
											}
											// sunRows[0] must exist. The month value comes from
											// the first DTBinaryFile row for the last sunrise
											// tested, reduced by 12 and moved on by one under the
											// same rule as kind 3.
											if (Convert.ToInt32(sunRows[0][q.ahw(340682852)]) < 12)
											{
												monthIndex = Convert.ToInt32(sunRows[0][q.ahw(340682852)]);
											}
											else
											{
												monthIndex = Convert.ToInt32(sunRows[0][q.ahw(340682852)]) - 12;
											}
											if (Convert.ToInt32(sunRows[0][q.ahw(340683967)]) > 15)
											{
												row[q.ahw(340662134)] = Convert.ToInt32(DallaRa.Astronomy.Modulo((monthIndex + 1), 12));
											}
											else
											{
												row[q.ahw(340662134)] = monthIndex;
											}
											row[q.ahw(340662115)] = 3;
											FestivalMatches.Rows.Add(row);
										}
										break;
									}

									if (!(starStart > windowStart && starEnd > windowEnd))
									{
										break;
									}

									// Each step advances workDate by one day and takes that day's
									// sunrise as the next CurrentSunRise.
									date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
									date = date.AddDays(1);

									workDate.Day = date.Day;
									workDate.Month = date.Month;
									workDate.Year = date.Year;

									CurrentSunRise = astro.SunRise(astro.Days(workDate, dayStart));
								}

								// After the walk, a span wholly inside the window is dated from
								// the day of the sunrise at starStart, plus fullChoice - 1, plus
								// dayOffset.
								if (starStart > windowStart && starEnd < windowEnd)
								{
									if (fullChoice == 0)
									{
										fullChoice = 1;
									}

									sunRise = astro.SunRise(starStart);
									workDate.NumToDateType(sunRise);

									date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
									date = date.AddDays(fullChoice - 1);
									date = date.AddDays(dayOffset);

									workDate.Day = date.Day;
									workDate.Month = date.Month;
									workDate.Year = date.Year;

									if (rangeStart.CompareTo(date) <= 0 && rangeEnd.CompareTo(date) >= 0)
									{
										row = FestivalMatches.NewRow();
										row[q.ahw(340662050)] = festivals[index].ItemArray[0];
										row[q.ahw(340683947)] = (int)DallaRa.Astronomy.Modulo(astro.SunRise(astro.Days(workDate, dayStart)) + DallaRa.GlobalFunction.ActiveSet.dZone / 360d - 1, 7);
										row[q.ahw(340684151)] = workDate.Day;
										row[q.ahw(340662044)] = workDate.Month;
										row[q.ahw(340662024)] = workDate.Year;
										if (language == 1)
										{
											row[q.ahw(340662021)] = festivals[index][q.ahw(340660427)];
										}
										else
										{
											row[q.ahw(340662021)] = festivals[index][q.ahw(340660282)];
										}
										if (Convert.ToInt32(sunRows[0][q.ahw(340682852)]) < 12)
										{
											monthIndex = Convert.ToInt32(sunRows[0][q.ahw(340682852)]);
										}
										else
										{
											monthIndex = Convert.ToInt32(sunRows[0][q.ahw(340682852)]) - 12;
										}
										if (Convert.ToInt32(sunRows[0][q.ahw(340683967)]) > 15)
										{
											row[q.ahw(340662134)] = Convert.ToInt32(DallaRa.Astronomy.Modulo((monthIndex + 1), 12));
										}
										else
										{
											row[q.ahw(340662134)] = monthIndex;
										}
										row[q.ahw(340662115)] = 3;
										FestivalMatches.Rows.Add(row);
									}
								}
								else if (starStart < windowStart && starEnd > windowEnd)
								{
									// A span covering the window uses the same base day with
									// splitChoice - 1 in place of fullChoice - 1.
									if (splitChoice == 0)
									{
										splitChoice = 1;
									}

									sunRise = astro.SunRise(starStart);
									workDate.NumToDateType(sunRise);

									date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
									date = date.AddDays(splitChoice - 1);
									date = date.AddDays(dayOffset);

									workDate.Day = date.Day;
									workDate.Month = date.Month;
									workDate.Year = date.Year;

									if (rangeStart.CompareTo(date) <= 0 && rangeEnd.CompareTo(date) >= 0)
									{
										row = FestivalMatches.NewRow();
										row[q.ahw(340662050)] = festivals[index].ItemArray[0];
										row[q.ahw(340683947)] = (int)DallaRa.Astronomy.Modulo(astro.SunRise(astro.Days(workDate, dayStart)) + DallaRa.GlobalFunction.ActiveSet.dZone / 360d - 1, 7);
										row[q.ahw(340684151)] = workDate.Day;
										row[q.ahw(340662044)] = workDate.Month;
										row[q.ahw(340662024)] = workDate.Year;
										if (language == 1)
										{
											row[q.ahw(340662021)] = festivals[index][q.ahw(340660427)];
										}
										else
										{
											row[q.ahw(340662021)] = festivals[index][q.ahw(340660282)];
										}
										if (Convert.ToInt32(sunRows[0][q.ahw(340682852)]) < 12)
										{
											monthIndex = Convert.ToInt32(sunRows[0][q.ahw(340682852)]);
										}
										else
										{
											monthIndex = Convert.ToInt32(sunRows[0][q.ahw(340682852)]) - 12;
										}
										if (Convert.ToInt32(sunRows[0][q.ahw(340683967)]) > 15)
										{
											row[q.ahw(340662134)] = Convert.ToInt32(DallaRa.Astronomy.Modulo((monthIndex + 1), 12));
										}
										else
										{
											row[q.ahw(340662134)] = monthIndex;
										}
										row[q.ahw(340662115)] = 3;
										FestivalMatches.Rows.Add(row);
									}
								}

								// The scan ends once the span found starts at or after rangeEnd's
								// day number. Otherwise it jumps 20 days past the date just
								// handled and searches again.
								if (!(starStart < rangeEndDay))
								{
									break;
								}

								date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
								date = date.AddDays(20);

								workDate.Day = date.Day;
								workDate.Month = date.Month;
								workDate.Year = date.Year;
							}

							if (festivals[index][q.ahw(340660266)].ToString() != string.Empty)
							{
								RestoreTimeZone();
							}
						}

						// fasting day
						if (Convert.ToInt32(festivals[index].ItemArray[6]) == 10)
						{
							// Kind 10 uses the same two CalculateTransit steps and moonset test as
							// kind 7, in the month after the stored one, and then goes back to a
							// requested weekday.
							repeatFlag = 0;
							monthDay = Convert.ToDouble(festivals[index].ItemArray[4]);
							month = Convert.ToInt32(Math.Floor(monthDay / 100));
							day = Convert.ToInt32(monthDay % 100);

							rule = new string[] { string.Empty };

							dayOffset = 0;
							splitChoice = 0;
							fullChoice = 0;
							tithiTarget = 0;
							lunationCount = 0;

							targetWeekday = 0;

							if (festivals[index][q.ahw(340660266)].ToString() != string.Empty)
							{
								extraParts = festivals[index][q.ahw(340660266)].ToString().Split(new string[] { separator }, StringSplitOptions.None);
								ChanageTimeZone(extraParts[2], extraParts[3], extraParts[4]);
							}

							if (festivals[index][q.ahw(340660262)].ToString() != string.Empty)
							{
								rule = festivals[index][q.ahw(340660262)].ToString().Split(',');
							}

							repeatFlag = 1;
							tithiTarget = 8;

							splitChoice = 0;
							fullChoice = 0;
							// dayOffset is fixed at 1 and not read from the rule; it only sets the
							// day whose weekday is measured.
							dayOffset = 1;

							yearCursor.Day = startDate.Day;
							yearCursor.Month = startDate.Month;
							yearCursor.Year = startDate.Year;

							while (yearCursor.Year <= rangeEnd.Year)
							{
								dayNumber = astro.Days(yearCursor, dayStart);
								eventStart = CalculateTransit(dayNumber, tithiTarget, 3, 1);
								dayNumber = eventStart;
								workDate.NumToDateType(eventStart);

								if (rule.Length > 0 && rule[0] != string.Empty)
								{
									CurrentSunRise = astro.SunRise(astro.Days(workDate, dayStart));
									sunRise = CurrentSunRise;
									nextSunRise = astro.SunRise(CurrentSunRise + 1.5);
									sunSet = astro.SunSet(astro.Days(workDate, dayStart));
									sunSetTime = sunSet;
									nextSunSet = astro.SunSet(sunSet + 1);
									dayPart = (astro.TimeNum(sunSetTime) - astro.TimeNum(sunRise)) / 15d / 24d;
									nightPart = (astro.TimeNum(sunRise) - astro.TimeNum(sunSetTime) + 24) / 15d / 24d;
									nextDayPart = (astro.TimeNum(nextSunSet) - astro.TimeNum(nextSunRise)) / 15d / 24d;
									nextNightPart = (astro.TimeNum(nextSunRise) - astro.TimeNum(nextSunSet) + 24) / 15d / 24d;

									windowStart = CurrentSunRise;
									if (rule[0] == q.ahw(340681697))
									{
										windowEnd = astro.SunRise(windowStart + 1.5);
									}
									else if (rule[0] == q.ahw(340681242))
									{
										windowStart = sunSetTime;
										windowEnd = astro.SunSet(windowStart + 1);
									}
									else if (rule[0] == q.ahw(340682113))
									{
										windowStart = CurrentSunRise + 0.5 - dayStart.NumToHours(CurrentSunRise) / 24d;
										windowEnd = windowStart + 1;
									}
									else if (rule[0] == q.ahw(340660516))
									{
										windowStart = CurrentSunRise + 1 - dayStart.NumToHours(CurrentSunRise) / 24d;
										windowEnd = windowStart + 1;
									}
									else if (rule[0] == q.ahw(340660498))
									{
										moonTime = astro.MoonRise(workDate);
										windowStart = astro.Days(workDate, moonTime);
										tempDate.NumToDateType(windowStart + 1);
										moonTime = astro.MoonRise(tempDate);
										windowEnd = astro.Days(tempDate, moonTime);
									}
									else if (rule[0] == q.ahw(340660489))
									{
										moonTime = astro.MoonSet(workDate);
										windowStart = astro.Days(workDate, moonTime);
										tempDate.NumToDateType(windowStart + 1);
										moonTime = astro.MoonSet(tempDate);
										windowEnd = astro.Days(tempDate, moonTime);
									}
									else if (rule[0] == q.ahw(340660480))
									{
										windowStart = sunRise + 3 * dayPart;
										windowEnd = nextSunRise;
									}
									else if (rule[0] == q.ahw(340660607))
									{
										windowStart = sunRise + 6 * dayPart;
										windowEnd = nextSunRise + 3 * nextDayPart;
									}
									else if (rule[0] == q.ahw(340660598))
									{
										windowStart = sunRise + 9 * dayPart;
										windowEnd = nextSunRise + 6 * nextDayPart;
									}
									else if (rule[0] == q.ahw(340660589))
									{
										windowStart = sunRise + 12 * dayPart;
										windowEnd = nextSunRise + 9 * nextDayPart;
									}
									else if (rule[0] == q.ahw(340660580))
									{
										windowStart = sunRise + 15 * dayPart;
										windowEnd = nextSunRise + 12 * nextDayPart;
									}
									else if (rule[0] == q.ahw(340660563))
									{
										windowStart = sunSetTime + 3 * nightPart;
										windowEnd = nextSunSet;
									}
									else if (rule[0] == q.ahw(340660554))
									{
										windowStart = sunSetTime + 6 * nightPart;
										windowEnd = nextSunSet + 3 * nextNightPart;
									}
									else if (rule[0] == q.ahw(340660545))
									{
										windowStart = sunSetTime + 9 * nightPart;
										windowEnd = nextSunSet + 6 * nextNightPart;
									}
									else if (rule[0] == q.ahw(340660920))
									{
										windowStart = sunSetTime + 12 * nightPart;
										windowEnd = nextSunSet + 9 * nextNightPart;
									}
									else if (rule[0] == q.ahw(340660919))
									{
										windowStart = sunSetTime + 15 * nightPart;
										windowEnd = nextSunSet + 12 * nextNightPart;
									}
									else if (rule[0] == q.ahw(340660910))
									{
										windowStart = sunRise + 8 * dayPart;
										windowEnd = nextSunRise + 7 * nextDayPart;
									}
									else if (rule[0] == q.ahw(340660891))
									{
										windowStart = sunSetTime + 8 * nightPart;
										windowEnd = nextSunSet + 7 * nextNightPart;
									}
									else if (rule[0].Contains("+"))
									{
										if (!rule[0].EndsWith(q.ahw(340660886)))
										{
											ruleParts = rule[0].Split('+');
											windowStart = CurrentSunRise + Convert.ToDouble(Convert.ToDouble(ruleParts[1]) * 0.4) / 24;
											windowEnd = windowStart + 1;
										}
										else if (rule[0].StartsWith(q.ahw(340660877)))
										{
											ruleParts = rule[0].Split('+');
											ruleParts = ruleParts[1].Split(' ');
											windowStart = sunRise + Convert.ToDouble(ruleParts[0]) * dayPart;
											windowEnd = nextSunRise + Convert.ToDouble(ruleParts[0]) * nextDayPart;
										}
										else if (rule[0].StartsWith(q.ahw(340660987)))
										{
											ruleParts = rule[0].Split('+');
											ruleParts = ruleParts[1].Split(' ');
											windowStart = sunSetTime + Convert.ToDouble(ruleParts[0]) * nightPart;
											windowEnd = nextSunSet + Convert.ToDouble(ruleParts[0]) * nextNightPart;
										}
									}
								}
								else
								{
									windowStart = astro.SunRise(astro.Days(workDate, dayStart));
									windowEnd = astro.SunRise(windowStart + 1.5);
								}

								if (rule.Length >= 2 && rule[1] != string.Empty)
								{
									// rule[1] is the target weekday, numbered 1 for Monday through
									// 7 for Sunday like the mapping below.
									targetWeekday = Convert.ToInt32(rule[1]);
								}

								if (rule.Length >= 3 && rule[2] != string.Empty)
								{
									Convert.ToInt32(rule[2]);
								}

								dayNumber = astro.Days(workDate, dayStart);
								lunationCount = Convert.ToInt32(dayNumber / 29.531) + 9 + 17040;
								lunarMonth = Convert.ToInt32(DallaRa.Astronomy.Modulo((double)lunationCount, 12)) + 1;
								// The target month is the one after the encoded month, worked out
								// afresh from the encoded value in every year.
								month = Convert.ToInt32(DallaRa.Astronomy.Modulo(Math.Floor(monthDay / 100), 12)) + 1;
								// Stored month 12 gives Modulo(12, 12) + 1 = 1 as the target
								// month.
								dayNumber = dayNumber + ((DallaRa.Astronomy.Modulo((month - lunarMonth), 12) - 1) * (29.531)) + 10;

								eventStart = CalculateTransit(dayNumber, tithiTarget, 3, 1);
								workDate.NumToDateType(eventStart);
								sunSetTime = astro.SunSet(astro.Days(workDate, dayStart));

								// As in kind 7, an eventStart after the day's sunset moves the day
								// under test one day later.
								if (eventStart > sunSetTime)
								{
									date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
									date = date.AddDays(1);

									workDate.Day = date.Day;
									workDate.Month = date.Month;
									workDate.Year = date.Year;
									sunSetTime = astro.SunSet(astro.Days(workDate, dayStart));
								}

								// Unlike kind 7, no degree correction widens the threshold here.
								moonSet = astro.MoonSetInDouble(workDate);
								sunSetTime = BdltoDou(ref sunSetTime);

								// 0.75 is compared in the units returned by MoonSetInDouble and
								// BdltoDou; a smaller gap moves the day one later.
								if (moonSet - sunSetTime < 0.75)
								{
									date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
									date = date.AddDays(1);

									workDate.Day = date.Day;
									workDate.Month = date.Month;
									workDate.Year = date.Year;
								}

								date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
								date = date.AddDays(dayOffset);

								shift = 0;

								if (date.DayOfWeek == DayOfWeek.Monday)
								{
									weekday = 1;
								}
								if (date.DayOfWeek == DayOfWeek.Tuesday)
								{
									weekday = 2;
								}
								if (date.DayOfWeek == DayOfWeek.Wednesday)
								{
									weekday = 3;
								}
								if (date.DayOfWeek == DayOfWeek.Thursday)
								{
									weekday = 4;
								}
								if (date.DayOfWeek == DayOfWeek.Friday)
								{
									weekday = 5;
								}
								if (date.DayOfWeek == DayOfWeek.Saturday)
								{
									weekday = 6;
								}
								if (date.DayOfWeek == DayOfWeek.Sunday)
								{
									weekday = 7;
								}

								// days between the found day and the requested weekday
								shift = Convert.ToInt32(DallaRa.Astronomy.Modulo((weekday - targetWeekday), 7));
								// A shift of 0 becomes 7, so shift runs from 1 to 7 and the result
								// never falls on the measured day itself.
								if (shift == 0)
								{
									shift = 7;
								}

								// The shift is taken from workDate, not from the measured day one
								// later, so the result is the day before the last target weekday
								// on or before workDate. With workDate a Tuesday, the measured
								// Wednesday is 3, target 1 gives shift 2, and the result is the
								// Sunday before.
								date = new DateTime(workDate.Year, workDate.Month, workDate.Day);
								date = date.AddDays(-shift);

								workDate.Day = date.Day;
								workDate.Month = date.Month;
								workDate.Year = date.Year;

								if (rangeStart.CompareTo(date) <= 0 && rangeEnd.CompareTo(date) >= 0)
								{
									row = FestivalMatches.NewRow();
									row[q.ahw(340662050)] = festivals[index].ItemArray[0];
									row[q.ahw(340683947)] = (int)DallaRa.Astronomy.Modulo(astro.SunRise(astro.Days(workDate, dayStart)) + DallaRa.GlobalFunction.ActiveSet.dZone / 360d - 1, 7);
									row[q.ahw(340684151)] = workDate.Day;
									row[q.ahw(340662044)] = workDate.Month;
									row[q.ahw(340662024)] = workDate.Year;
									if (language == 1)
									{
										row[q.ahw(340662021)] = festivals[index][q.ahw(340660427)];
									}
									else
									{
										row[q.ahw(340662021)] = festivals[index][q.ahw(340660282)];
									}

									// The month value is lunationCount / 12 rounded down for the
									// final date, and the order value is the constant 100.
									dayNumber = astro.Days(workDate, dayStart);
									lunationCount = Convert.ToInt32(dayNumber / 29.531) + 9 + 17040;

									row[q.ahw(340662134)] = Convert.ToInt32(Math.Floor(lunationCount / 12d));
									row[q.ahw(340662115)] = 100;
									FestivalMatches.Rows.Add(row);
								}

								yearCursor.Year = yearCursor.Year + 1;
							}

							if (festivals[index][q.ahw(340660266)].ToString() != string.Empty)
							{
								RestoreTimeZone();
							}
						}
					}
				}

				// Collection reads FestivalMatches back through a filter that ends in startDate's
				// year minus one, so the kept rows depend on that filter, not on the order they
				// were added.
				count = 0;
				festivalName = String.Empty;

				string filter = q.ahw(340660742) + (startDate.Year - 1);

				// The sort argument fixes the order of the rows and so decides which of two
				// duplicate rows keeps the lower key.
				festivals = FestivalMatches.Select(filter, q.ahw(340660849));

				string dateText = String.Empty;
				for (Int32 resultIndex = 0; resultIndex < festivals.Length; resultIndex++)
				{
					festivalName = festivals[resultIndex][q.ahw(340662021)].ToString();
					// dateText is built from the row's day, month and year with a format string,
					// and this text is what the duplicate test compares.
					dateText = string.Format(q.ahw(340660816), Convert.ToInt32(festivals[resultIndex][q.ahw(340684151)]), Convert.ToInt32(festivals[resultIndex][q.ahw(340662044)]), Convert.ToInt32(festivals[resultIndex][q.ahw(340662024)]));
					bool duplicate = false;
					// ContainsValue screens first. Only when the name is already present does the
					// loop compare name and date under every key 0 to count - 1, which covers all
					// stored keys because keys are added in that order. The same name on another
					// date is kept.
					if (names.ContainsValue(festivalName))
					{
						for (Int32 existingIndex = 0; existingIndex < names.Count; existingIndex++)
						{
							if (names[existingIndex].ToString() == festivalName && dates[existingIndex].ToString() == dateText)
							{
								duplicate = true;
							}
						}
					}
					if (!duplicate)
					{
						// count is the key for all five Adds and rises only after all of them, so
						// no key is skipped.
						names.Add(count, festivalName);
						dates.Add(count, dateText);
						months.Add(count, festivals[resultIndex][q.ahw(340662134)].ToString());
						orders.Add(count, festivals[resultIndex][q.ahw(340662115)].ToString());
						weekdays.Add(count, festivals[resultIndex][q.ahw(340683947)].ToString());
						count = count + 1;
					}
				}
			}
			catch (Exception)
			{
			}

			return count;
		}
	}
}

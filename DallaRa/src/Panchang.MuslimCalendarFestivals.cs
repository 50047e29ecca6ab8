/*
 * Searches the rows of DTBinaryFile for intervals that run from transit value 24 to 36. For each
 * event rule in SubEventsTable it decides which calendar day each interval falls on, and keeps
 * only days inside the requested range. Matches collect in FestivalMatches and are then flattened
 * into five hashtables that share the integer keys 0, 1, 2 and so on. FillSubEvents runs before
 * the rules are read, and FillBinaryData runs before DTBinaryFile is queried. The first match
 * whose Amod(intLunation, 12) is 0 restarts the search from that day. Any exception stops all work
 * and returns the count reached so far.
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
		/// Returns the number of entries written to the hashtables. A pMonthYearFlag of 0 searches
		/// only piday. A flag of 1 searches the month and 2 the year, both starting on the 1st. A
		/// flag of 3 or more searches only the 1st of piday's month. langcode is only passed on to
		/// FillSubEvents.
		/// </summary>
		public int PanchangMuslimCalendar_1(DtType piday, string PanchangFestivals, byte pMonthYearFlag, out Hashtable strFestival, out Hashtable strDate, out Hashtable strFestivalEventVal, out Hashtable strFestivalType, out Hashtable strFestivalVaar, byte langcode)
		{
			// The outputs are created before any early return or exception, so callers get empty
			// tables instead of null when nothing is found or the search fails.
			strFestival = new System.Collections.Hashtable();
			strDate = new System.Collections.Hashtable();
			strFestivalEventVal = new System.Collections.Hashtable();
			strFestivalType = new System.Collections.Hashtable();
			strFestivalVaar = new Hashtable();

			string strSearchQuery;
			string strFestivalName;
			string strRecurPReff;
			string[] arrySearchDays;
			string[] arryPReff;

			DateTime datNow;
			DateTime datPrev;
			DateTime datNext;
			DateTime datPrevFrom, datPrevTo;

			DataRow drInsert;

			TmType dt_time = new TmType();
			TmType tmTimeObj1 = new TmType();
			Astronomy astObj = new Astronomy();

			DtType dtFrom = new DtType();
			DtType dtPrev = new DtType();

			// Prepare the output datatable
			FestivalMatches = new DataTable();
			DataColumnCollection cols = FestivalMatches.Columns;
			// FestivalMatches is rebuilt on every call, so rows from an earlier call never mix
			// into this one. colMasa, colEventVal and colFestivalType are string columns, although
			// integers are stored in them later.
			cols.AddRange(new DataColumn[] {new DataColumn(DatabaseTable.colCode, typeof(System.Int32)), new DataColumn(DatabaseTable.colFestivalName, typeof(System.String)), new DataColumn(DatabaseTable.colDay,typeof(System.Int32)),new DataColumn(DatabaseTable.colMonth, typeof(System.Int32)), new DataColumn(DatabaseTable.colYear, typeof(System.Int32)),
			new DataColumn(DatabaseTable.colVaarCode,typeof(System.Int32)),new DataColumn(DatabaseTable.colMasa, typeof(System.String)), new DataColumn(DatabaseTable.colEventVal, typeof(System.String)), new DataColumn(DatabaseTable.colFestivalType, typeof(System.String))});

			// This is both the return value and the next key in every output hashtable, so the
			// keys stay contiguous from 0.
			int intFestivalCount = 0;

			try
			{
				// The clock time 5:30 is also the time used for every later Days call in this
				// method.
				dt_time.StrToTmType("5:30");
				double sunrise;
				double lastsunrise;
				double nextsunrise;

				sunrise = astObj.SunRise(astObj.Days(piday, dt_time));

				// The two dt_diwas lookups limit the days this search can serve. If piday's
				// sunrise falls before the sunrise at the largest month-12 day_diff up to 31, or
				// after the sunrise at the smallest positive month-1 day_diff, the method returns
				// 0 with empty outputs.
				strSearchQuery = "SELECT MAX(day_diff) FROM dt_diwas WHERE ((month=12)AND(day_diff<=31))";
				double dblPrevDiwas;
				dblPrevDiwas = Convert.ToDouble(DBModule.GetExecuteScalar(strSearchQuery, MainForm.MainDatabaseFile, true));

				lastsunrise = astObj.SunRise(dblPrevDiwas);
				if (sunrise < lastsunrise)
					return intFestivalCount;

				strSearchQuery = "SELECT MIN(day_diff) FROM dt_diwas where (month=1)AND(day_diff>0)";
				double dblNextDiwas;
				dblNextDiwas = Convert.ToDouble(DBModule.GetExecuteScalar(strSearchQuery, MainForm.MainDatabaseFile, true));

				nextsunrise = astObj.SunRise(dblNextDiwas);

				if (sunrise > nextsunrise)
					return intFestivalCount;

				// Festival
				FillSubEvents(PanchangFestivals, langcode);

				// These are shared global values and stay set after this method returns; Lmt1 ends
				// up as 10964.
				GlobalFunction.Lmt = 12964;
				GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
				dtFrom.Day = piday.Day;
				// Any flag of 1 or more moves the start to the 1st of the month.
				if (pMonthYearFlag >= 1)
				{
					dtFrom.Day = 1;
				}
				dtFrom.Month = piday.Month;
				dtFrom.Year = piday.Year;

				datNow = new DateTime(dtFrom.Year, dtFrom.Month, dtFrom.Day);
				// datPrev and datNext pad the search window by two days on each side; they feed
				// only the load window given to FillBinaryData. For example, piday 15 March 2024
				// with flag 1 loads 28 February to 3 April 2024.
				datPrev = datNow.AddDays(-2);

				datNow = new DateTime(dtFrom.Year, dtFrom.Month, dtFrom.Day);
				if (pMonthYearFlag == 1)
					datNow = datNow.AddMonths(1);
				else if (pMonthYearFlag == 2)
					datNow = datNow.AddYears(1);

				datNext = datNow.AddDays(2);
				// Range of the requested month or year
				datPrevFrom = new DateTime(dtFrom.Year, dtFrom.Month, dtFrom.Day);
				// datPrevFrom and datPrevTo form the inclusive range that every match must fall in
				// before it is recorded. For flag 1 on 1 March 2024 the end is 31 March, and for
				// flag 2 it is 28 February 2025. For any other flag both equal the start day.
				datPrevTo = new DateTime(dtFrom.Year, dtFrom.Month, dtFrom.Day);

				if (pMonthYearFlag == 1)
				{
					datPrevTo = datPrevTo.AddMonths(1);
					datPrevTo = datPrevTo.AddDays(-1);
				}
				else if (pMonthYearFlag == 2)
				{
					datPrevTo = datPrevTo.AddYears(1);
					datPrevTo = datPrevTo.AddDays(-1);
				}

				// Here dtFrom holds the padded start and dtPrev the padded end. dtFrom is
				// overwritten later by each interval found.
				dtFrom.Day = datPrev.Day;
				dtFrom.Month = datPrev.Month;
				dtFrom.Year = datPrev.Year;

				dtPrev.Day = datNext.Day;
				dtPrev.Month = datNext.Month;
				dtPrev.Year = datNext.Year;

				// This must run before any DTBinaryFile select inside the loops.
				FillBinaryData(dtFrom, dtPrev);

				// Four outputs are replaced with fresh instances here, while strFestivalVaar keeps
				// the instance made at the top.
				strFestival = new Hashtable();
				strDate = new Hashtable();
				strFestivalEventVal = new Hashtable();
				strFestivalType = new Hashtable();

				dt_time.StrToTmType("5:30");

				strFestivalName = String.Empty;

				// Each comma-separated key in FestivalTypeList selects a group of event rows, processed in the
				// order of colDiff.
				arrySearchDays = FestivalTypeList.Split(',');

				double adblevent = 0;
				double dblTransitBase = 0;
				double dblSuntransit = 0; // Transit start
				double dblsuntransitFrom = 0; // Transit end
				double dblSr1 = 0; // Start data time
				double dblSr2 = 0; // End data time
				double dblDays = 0;

				double dblSunrise = 0;
				double dblNextSunrise = 0;
				double dblSunset = 0;
				double dblNextSunset = 0;
				double dblDayPart = 0;
				double dblNightPart = 0;
				double dblNextDayPart = 0;
				double dblNextNightPart = 0;

				double adblSuntransit1 = 0;
				double adblSuntransit2 = 0;
				double dblPartCount;

				string[] strRecurParam;
				int intProc = 0;
				int intDayAdjFlag = 0;
				int adblsub = 0;
				int adblSr2 = 0;
				int intLunation = 0;
				int intLastIdx;
				int intStep;
				bool diwaliFlag = false;
				bool searchDayAgain;

				// This is the separator for colPReference. Parts 2, 3 and 4 are read, so a
				// reference with fewer than five parts throws, and the outer catch then ends every
				// search.
				strRecurPReff = "...";
				// This shared member is reset once per call, before any DTBinaryFile lookup.
				BinaryFileRow = 0;

				for (int i = 0; i < arrySearchDays.Length; i++)
				{
					// The filter is the key text appended directly to colLKey, and the rows of
					// each group come back sorted by colDiff.
					DataRow[] drSelectStrDiwas = SubEventsTable.Select(DatabaseTable.colLKey + arrySearchDays[i], DatabaseTable.colDiff);

					for (int j = 0; j < drSelectStrDiwas.Length; j++)
					{
						// adblevent stays 2 for every rule, so each search uses rows with
						// colDaysKM 2 and an interval bounded by 24 and 36.
						adblevent = 2;

						// Per-rule state is reset so that values from the previous rule cannot
						// carry over. An empty colKeySplits leaves a single empty element, which
						// selects the default sunrise-to-sunrise window.
						strRecurParam = new string[] { String.Empty };
						intDayAdjFlag = 0;
						adblsub = 0;
						adblSr2 = 0;
						dblTransitBase = 0;
						intLunation = 0;

						if (drSelectStrDiwas[j][DatabaseTable.colPReference].ToString() != String.Empty)
						{
							arryPReff = drSelectStrDiwas[j][DatabaseTable.colPReference].ToString().Split(new string[] { strRecurPReff }, StringSplitOptions.None);
							// This runs only for rows that have a reference, and it is paired with
							// the call without arguments made after this rule's search.
							PreffTextParser(arryPReff[2], arryPReff[3], arryPReff[4]);
						}

						if (drSelectStrDiwas[j][DatabaseTable.colKeySplits].ToString() != String.Empty)
						{
							// colKeySplits holds up to four values. They are the window key, the
							// spill-over day choice (adblsub), the in-window day choice (adblSr2),
							// and a day adjustment (intDayAdjFlag) added to every result.
							strRecurParam = drSelectStrDiwas[j][DatabaseTable.colKeySplits].ToString().Split(',');
						}
						// The flag is reset for each rule, so every rule gets its own restart at
						// its first day whose Amod value is 0.
						diwaliFlag = false;

						do
						{
							searchDayAgain = false;
							dblTransitBase = adblevent * 12;

							DataRow[] drSOfBinary;
							// These are the rows for the floored event, highest colPCode first.
							// The p loop also stops as soon as a restart sets searchDayAgain.
							drSOfBinary = DTBinaryFile.Select(DatabaseTable.colDaysKM + Convert.ToInt32(Math.Floor(adblevent)), DatabaseTable.colPCode + " desc");

							for (int p = 0; p < drSOfBinary.Length && !searchDayAgain; p++)
							{
								adblsub = 0;
								adblSr2 = 0;
								intDayAdjFlag = 0;
								// The code proceeds only when a colKM row exists for the code one
								// below this row's code; that row's value gives dtFrom a first
								// date.
								intProc = Convert.ToInt32(drSOfBinary[p][DatabaseTable.colPCode]) - 1;

								DataRow[] drKMOfBinary;
								drKMOfBinary = DTBinaryFile.Select(DatabaseTable.colKM + intProc);

								if (drKMOfBinary.Length > 0)
								{
									dblSuntransit = Convert.ToDouble(drKMOfBinary[0][DatabaseTable.colKM]);
									dtFrom.NumToDateType(dblSuntransit);

									// Skip to the last of the consecutive codes
									intLastIdx = 0;
									intStep = 0;
									// This walks a run of consecutive descending codes. Example:
									// for codes 57, 56, 55 and 40 with p at 0, intProc is 56. Rows
									// k 0, 1 and 2 match 57, 56 and 55. Row k 3 expects 54, so the
									// loop breaks and intLastIdx is 2.
									for (int k = p; k < drSOfBinary.Length; k++)
									{
										intStep++;
										if (Convert.ToInt32(drSOfBinary[k][DatabaseTable.colPCode]) != intProc + 2 - intStep)
											break;
										intLastIdx = k;
									}
									// In descending order the run's lowest code is its last row: the search starts from the row
									// before it, and the run ends at its highest code, the first row.
									drKMOfBinary = DTBinaryFile.Select(DatabaseTable.colKM + (Convert.ToInt32(drSOfBinary[intLastIdx][DatabaseTable.colPCode]) - 1));
									// In the example, dtFrom is taken from the colKM row of code
									// 54, or keeps the date from code 56 if that row is missing.
									// intProc becomes 57, and p jumps to 2 so the loop resumes
									// after the run.
									if (drKMOfBinary.Length > 0) dtFrom.NumToDateType(Convert.ToDouble(drKMOfBinary[0][DatabaseTable.colKM]));
									intProc = Convert.ToInt32(drSOfBinary[p][DatabaseTable.colPCode]);
									p = intLastIdx;

									drKMOfBinary = DTBinaryFile.Select(DatabaseTable.colKM + intProc);

									if (drKMOfBinary.Length > 0)
									{
										// CalculateTransit runs twice. First it starts from the
										// run's day number with dblTransitBase, giving the
										// interval start. Then it starts from that result with
										// base plus 12, giving the interval end.
										dblDays = astObj.Days(dtFrom, dt_time);
										dblSuntransit = CalculateTransit(dblDays, dblTransitBase, 3, 1);
										dtFrom.NumToDateType(dblSuntransit);
										dblsuntransitFrom = CalculateTransit(dblSuntransit, dblTransitBase + 12, 3, 1);

										// Each pass builds a window [dblSr1, dblSr2] for dtFrom
										// and compares the interval with it. The loop repeats only
										// when both interval ends fall after the matching window
										// ends.
										while (true)
										{
											if (strRecurParam.Length > 0 && strRecurParam[0] != String.Empty)
											{
												// Sunrise and sunset of the day and of the next day
												CurrentSunRise = astObj.SunRise(astObj.Days(dtFrom, dt_time));
												dblSunrise = CurrentSunRise;
												// CurrentSunRise is a shared member and is also read
												// by several branches below. The next sunrise is
												// looked up 1.5 days after this sunrise, and the
												// next sunset one day after this sunset.
												dblNextSunrise = astObj.SunRise(CurrentSunRise + 1.5);
												dblSunset = astObj.SunSet(astObj.Days(dtFrom, dt_time));
												dblNextSunset = astObj.SunSet(dblSunset + 1);

												// One fifteenth of the day and of the night
												dblDayPart = (astObj.TimeNum(dblSunset) - astObj.TimeNum(dblSunrise)) / 15d / 24d;
												dblNightPart = (astObj.TimeNum(dblSunrise) - astObj.TimeNum(dblSunset) + 24) / 15d / 24d;
												dblNextDayPart = (astObj.TimeNum(dblNextSunset) - astObj.TimeNum(dblNextSunrise)) / 15d / 24d;
												dblNextNightPart = (astObj.TimeNum(dblNextSunrise) - astObj.TimeNum(dblNextSunset) + 24) / 15d / 24d;

												dblSr1 = CurrentSunRise;

												// themeBase[1] gives the same window as the default,
												// sunrise to next sunrise; themeBase[0] runs from
												// sunset to next sunset.
												if (strRecurParam[0] == MetaDataKeyParser.themeBase[1])
												{
													dblSr2 = astObj.SunRise(dblSr1 + 1.5);
												}
												else if (strRecurParam[0] == MetaDataKeyParser.themeBase[0])
												{
													dblSr1 = dblSunset;
													dblSr2 = astObj.SunSet(dblSr1 + 1);
												}
												else if (strRecurParam[0] == MetaDataKeyParser.themeBase[2])
												{
													// This removes NumToHours of the sunrise, taken in
													// days, from the sunrise and adds half a day;
													// themeBase[3] adds a whole day instead. Both
													// windows are exactly one day long.
													dblSr1 = CurrentSunRise + 0.5 - dt_time.NumToHours(CurrentSunRise) / 24;
													dblSr2 = dblSr1 + 1;
												}
												else if (strRecurParam[0] == MetaDataKeyParser.themeBase[3])
												{
													dblSr1 = CurrentSunRise + 1 - dt_time.NumToHours(CurrentSunRise) / 24;
													dblSr2 = dblSr1 + 1;
												}
												else if (strRecurParam[0] == MetaDataKeyParser.themeBase[4])
												{
													// Moon rise of the day and of the next day
													tmTimeObj1 = astObj.MoonRise(dtFrom);
													// dtPrev is reused here as scratch for the next day.
													// Its padded end was already used by FillBinaryData,
													// and a restart builds a new one.
													dblSr1 = astObj.Days(dtFrom, tmTimeObj1);
													dtPrev.NumToDateType(dblSr1 + 1);
													tmTimeObj1 = astObj.MoonRise(dtPrev);
													dblSr2 = astObj.Days(dtPrev, tmTimeObj1);
												}
												else if (strRecurParam[0] == MetaDataKeyParser.themeBase[5])
												{
													// Moon set of the day and of the next day
													tmTimeObj1 = astObj.MoonSet(dtFrom);
													dblSr1 = astObj.Days(dtFrom, tmTimeObj1);
													dtPrev.NumToDateType(dblSr1 + 1);
													tmTimeObj1 = astObj.MoonSet(dtPrev);
													dblSr2 = astObj.Days(dtPrev, tmTimeObj1);
												}
												else if (strRecurParam[0] == MetaDataKeyParser.dayBase[1])
												{
													// For dayBase[k] with k from 1 to 5, the window
													// starts 3k day parts after sunrise and ends 3(k−1)
													// next-day parts after the next sunrise. For
													// example, dayBase[2] runs from sunrise plus 6 parts
													// to next sunrise plus 3 parts.
													dblSr1 = dblSunrise + 3 * dblDayPart;

													dblSr2 = dblNextSunrise;
												}
												else if (strRecurParam[0] == MetaDataKeyParser.dayBase[2])
												{
													dblSr1 = dblSunrise + 6 * dblDayPart;

													dblSr2 = dblNextSunrise + 3 * dblNextDayPart;
												}
												else if (strRecurParam[0] == MetaDataKeyParser.dayBase[3])
												{
													dblSr1 = dblSunrise + 9 * dblDayPart;

													dblSr2 = dblNextSunrise + 6 * dblNextDayPart;
												}
												else if (strRecurParam[0] == MetaDataKeyParser.dayBase[4])
												{
													dblSr1 = dblSunrise + 12 * dblDayPart;

													dblSr2 = dblNextSunrise + 9 * dblNextDayPart;
												}
												else if (strRecurParam[0] == MetaDataKeyParser.dayBase[5])
												{
													dblSr1 = dblSunrise + 15 * dblDayPart;

													dblSr2 = dblNextSunrise + 12 * dblNextDayPart;
												}
												else if (strRecurParam[0] == MetaDataKeyParser.nightBase[1])
												{
													// nightBase[1] to nightBase[5] follow the same
													// pattern from sunset, using night parts.
													dblSr1 = dblSunset + 3 * dblNightPart;

													dblSr2 = dblNextSunset;
												}
												else if (strRecurParam[0] == MetaDataKeyParser.nightBase[2])
												{
													dblSr1 = dblSunset + 6 * dblNightPart;

													dblSr2 = dblNextSunset + 3 * dblNextNightPart;
												}
												else if (strRecurParam[0] == MetaDataKeyParser.nightBase[3])
												{
													dblSr1 = dblSunset + 9 * dblNightPart;

													dblSr2 = dblNextSunset + 6 * dblNextNightPart;
												}
												else if (strRecurParam[0] == MetaDataKeyParser.nightBase[4])
												{
													dblSr1 = dblSunset + 12 * dblNightPart;

													dblSr2 = dblNextSunset + 9 * dblNextNightPart;
												}
												else if (strRecurParam[0] == MetaDataKeyParser.nightBase[5])
												{
													dblSr1 = dblSunset + 15 * dblNightPart;

													dblSr2 = dblNextSunset + 12 * dblNextNightPart;
												}
												else if (strRecurParam[0] == MetaDataKeyParser.sldeBase[1])
												{
													// sldeBase[1] starts 8 day parts after sunrise and
													// ends 7 next-day parts after the next sunrise;
													// slnBase[1] does the same from sunset with night
													// parts.
													dblSr1 = dblSunrise + 8 * dblDayPart;

													dblSr2 = dblNextSunrise + 7 * dblNextDayPart;
												}
												else if (strRecurParam[0] == MetaDataKeyParser.slnBase[1])
												{
													dblSr1 = dblSunset + 8 * dblNightPart;

													dblSr2 = dblNextSunset + 7 * dblNextNightPart;
												}
												else if (strRecurParam[0].Contains('+'))
												{
													// Day or Night Based
													if ((!strRecurParam[0].EndsWith(MetaDataKeyParser.todayCalcButEachLastDay)))
													{
														// Keys with '+' that do not end in
														// todayCalcButEachLastDay count 0.4-hour steps after
														// sunrise. For example, a key ending in +5 starts 2
														// hours later, 2/24 ≈ 0.083 day, and the window
														// lasts one day.
														dblSr1 = CurrentSunRise + Convert.ToDouble(Convert.ToDouble(strRecurParam[0].Split('+')[1]) * (0.4)) / 24;

														dblSr2 = dblSr1 + 1;
													}
													else if (strRecurParam[0].StartsWith(MetaDataKeyParser.dayBase[6]))
													{
														// When a key ends in the suffix, the number between
														// '+' and the first space is a count of parts. It is
														// applied to both the window start and the window
														// end.
														dblPartCount = Convert.ToDouble(strRecurParam[0].Split('+')[1].Split(' ')[0]);

														dblSr1 = dblSunrise + dblPartCount * dblDayPart;

														dblSr2 = dblNextSunrise + dblPartCount * dblNextDayPart;
													}
													else if (strRecurParam[0].StartsWith(MetaDataKeyParser.nightBase[6]))
													{
														dblPartCount = Convert.ToDouble(strRecurParam[0].Split('+')[1].Split(' ')[0]);

														dblSr1 = dblSunset + dblPartCount * dblNightPart;

														dblSr2 = dblNextSunset + dblPartCount * dblNextNightPart;
													}
												}
											}
											else
											{
												// Sunrise of the day and of the next day
												dblSr1 = astObj.SunRise(astObj.Days(dtFrom, dt_time));

												// This is the default window when no key is given:
												// this day's sunrise to the sunrise 1.5 days after
												// it.
												dblSr2 = astObj.SunRise(dblSr1 + 1.5);
											}

											if (strRecurParam.Length >= 2 && strRecurParam[1] != String.Empty)
											{
												// These values are parsed again on every pass. A
												// non-numeric entry throws, and the outer catch then
												// ends all searches.
												adblsub = Convert.ToInt32(strRecurParam[1]);
											}
											if (strRecurParam.Length >= 3 && strRecurParam[2] != String.Empty)
											{
												adblSr2 = Convert.ToInt32(strRecurParam[2]);
											}
											if (strRecurParam.Length >= 4 && strRecurParam[3] != String.Empty)
											{
												intDayAdjFlag = Convert.ToInt32(strRecurParam[3]);
											}

											// Case 1: the interval starts before the window and
											// ends before the window's end. The day recorded is
											// dtFrom moved by intDayAdjFlag days.
											if (dblSuntransit < dblSr1 && dblsuntransitFrom < dblSr2)
											{
												datNow = new DateTime(dtFrom.Year, dtFrom.Month, dtFrom.Day);
												datNow = datNow.AddDays(intDayAdjFlag);
												dtFrom.StrToDtType(datNow.ToString(MetaDataKeyParser.formatddMMyyyy));
												// Only days inside the inclusive requested range can
												// produce a row; days outside it are dropped.
												if (datPrevFrom.CompareTo(datNow) <= 0 && datPrevTo.CompareTo(datNow) >= 0)
												{
													dblDays = astObj.Days(dtFrom, dt_time);
													// Convert.ToInt32 rounds to the nearest integer,
													// with ties going to even, and then 17049 is added.
													// Example: dblDays 295.31 gives 10, so intLunation
													// is 17059.
													intLunation = Convert.ToInt32(dblDays / 29.531) + 9 + 17040;
													// The first in-range day whose Amod value is 0
													// resets the range to start on that day, reloads
													// DTBinaryFile, records the day and sets
													// searchDayAgain. Later days with Amod 0 are
													// skipped, so the rerun cannot record that day
													// twice. Days before it are never recorded.
													if (Convert.ToInt32(Astronomy.Amod(intLunation, 12)) == 0 && diwaliFlag == false)
													{
														// First month start found: restart the search from it
														diwaliFlag = true;
														datNow = new DateTime(dtFrom.Year, dtFrom.Month, dtFrom.Day);
														datPrev = datNow.AddDays(-2);

														datNow = new DateTime(dtFrom.Year, dtFrom.Month, dtFrom.Day);
														// The range is rebuilt as at the start but counted
														// from the day found. With flag 1 and a match on 10
														// March, it runs from 10 March to 9 April.
														if (pMonthYearFlag == 1)
															datNow = datNow.AddMonths(1);
														else if (pMonthYearFlag == 2)
															datNow = datNow.AddYears(1);

														datNext = datNow.AddDays(2);

														datPrevFrom = new DateTime(dtFrom.Year, dtFrom.Month, dtFrom.Day);
														datPrevTo = new DateTime(dtFrom.Year, dtFrom.Month, dtFrom.Day);

														if (pMonthYearFlag == 1)
														{
															datPrevTo = datPrevTo.AddMonths(1);
															datPrevTo = datPrevTo.AddDays(-1);
														}
														else if (pMonthYearFlag == 2)
														{
															datPrevTo = datPrevTo.AddYears(1);
															datPrevTo = datPrevTo.AddDays(-1);
														}
														dtPrev = new DtType();
														dtPrev.Day = datNext.Day;
														dtPrev.Month = datNext.Month;
														dtPrev.Year = datNext.Year;

														// FillBinaryData is called again with the new window
														// before the do-while repeats.
														FillBinaryData(dtFrom, dtPrev);

														drInsert = FestivalMatches.NewRow();
														drInsert[DatabaseTable.colCode] = drSelectStrDiwas[j].ItemArray[0];
														drInsert[DatabaseTable.colFestivalName] = drSelectStrDiwas[j].ItemArray[2].ToString();
														drInsert[DatabaseTable.colVaarCode] = (int)(Astronomy.Amod(astObj.SunRise(astObj.Days(dtFrom, dt_time)) + GlobalFunction.ActiveSet.dZone / 360d - 1, 7));
														drInsert[DatabaseTable.colDay] = dtFrom.Day;
														drInsert[DatabaseTable.colMonth] = dtFrom.Month;
														drInsert[DatabaseTable.colYear] = dtFrom.Year;
														// colEventVal gets intLunation / 12, already
														// truncated by integer division. Example: 17059
														// gives 1421. colFestivalType is always 100 here.
														drInsert[DatabaseTable.colMasa] = Astronomy.Amod(intLunation, 12);
														drInsert[DatabaseTable.colEventVal] = Convert.ToInt32(intLunation / 12);
														drInsert[DatabaseTable.colFestivalType] = 100;
														FestivalMatches.Rows.Add(drInsert);
														// Setting searchDayAgain stops the p loop through
														// its condition, and the do-while repeats after the
														// break below.
														searchDayAgain = true;
													}
													else if (diwaliFlag == true && Convert.ToInt32(Astronomy.Amod(intLunation, 12)) > 0)
													{
														// After the restart, every in-range day with a
														// non-zero Amod value is recorded without further
														// restarts.
														drInsert = FestivalMatches.NewRow();
														drInsert[DatabaseTable.colCode] = drSelectStrDiwas[j].ItemArray[0];
														drInsert[DatabaseTable.colFestivalName] = drSelectStrDiwas[j].ItemArray[2].ToString();
														drInsert[DatabaseTable.colVaarCode] = (int)(Astronomy.Amod(astObj.SunRise(astObj.Days(dtFrom, dt_time)) + GlobalFunction.ActiveSet.dZone / 360d - 1, 7));
														drInsert[DatabaseTable.colDay] = dtFrom.Day;
														drInsert[DatabaseTable.colMonth] = dtFrom.Month;
														drInsert[DatabaseTable.colYear] = dtFrom.Year;
														drInsert[DatabaseTable.colMasa] = Astronomy.Amod(intLunation, 12);
														drInsert[DatabaseTable.colEventVal] = Convert.ToInt32(intLunation / 12);
														drInsert[DatabaseTable.colFestivalType] = 100;
														FestivalMatches.Rows.Add(drInsert);
													}
												}
												// Breaking here also skips the inside-window case
												// after the loop, because that case needs
												// dblSuntransit > dblSr1.
												break;
											}

											// Case 2, spill-over: the interval starts before the
											// window and ends after it. adblsub then picks day 1,
											// which is dtFrom, or day 2, the next day.
											if (dblSuntransit < dblSr1 && dblsuntransitFrom > dblSr2)
											{
												// Spill over
												adblSuntransit1 = dblSr1 - dblSuntransit;
												adblSuntransit2 = dblsuntransitFrom - dblSr2;

												// A value of 0 defaults to day 1; values 1 and 2 are
												// used as given.
												if (adblsub == 0)
													adblsub = 1;
												if (adblsub > 2)
												{
													// 3 picks the side that sticks out further, with
													// ties going to day 2; 4 does the same, but ties go
													// to day 1. Example: 0.1 day before and 0.1 day
													// after gives day 2 under 3 and day 1 under 4.
													if (adblsub == 3)
													{
														if (adblSuntransit1 > adblSuntransit2)
															adblsub = 1;
														else
															adblsub = 2;
													}
													else if (adblsub == 4)
													{
														if (adblSuntransit1 < adblSuntransit2)
															adblsub = 2;
														else
															adblsub = 1;
													}
													else if (adblsub == 5)
													{
														// 5 widens the window outward by 3 parts for dayBase
														// and nightBase keys 1 to 5, or by one part for the
														// other keys listed. It picks day 1 only if the
														// interval still starts before the widened start and
														// ends before the widened end.
														if (strRecurParam[0] == MetaDataKeyParser.dayBase[1] || strRecurParam[0] == MetaDataKeyParser.dayBase[2]
															|| strRecurParam[0] == MetaDataKeyParser.dayBase[3] || strRecurParam[0] == MetaDataKeyParser.dayBase[4] 
															|| strRecurParam[0] == MetaDataKeyParser.dayBase[5])
														{
															if (((dblSr1 - (3 * dblDayPart)) > dblSuntransit) &&
																((dblSr2 + 3 * dblNextDayPart) > dblsuntransitFrom))
															{
																adblsub = 1;
															}
															else
															{
																adblsub = 2;
															}
														}
														else if (strRecurParam[0] == MetaDataKeyParser.nightBase[1] || strRecurParam[0] == MetaDataKeyParser.nightBase[2] ||
																 strRecurParam[0] == MetaDataKeyParser.nightBase[3] || strRecurParam[0] == MetaDataKeyParser.nightBase[4] ||
																 strRecurParam[0] == MetaDataKeyParser.nightBase[5])
														{
															if (((dblSr1 - 3 * dblNightPart) > dblSuntransit) &&
																((dblSr2 + 3 * dblNextNightPart) > dblsuntransitFrom))
															{
																adblsub = 1;
															}
															else
															{
																adblsub = 2;
															}
														}
														else if (strRecurParam[0] == MetaDataKeyParser.sldeBase[1] || strRecurParam[0].StartsWith(MetaDataKeyParser.dayBase[6]))
														{
															if (((dblSr1 - dblDayPart) > dblSuntransit) &&
																((dblSr2 + dblNextDayPart) > dblsuntransitFrom))
															{
																adblsub = 1;
															}
															else
															{
																adblsub = 2;
															}
														}
														else if (strRecurParam[0] == MetaDataKeyParser.slnBase[1] || strRecurParam[0].StartsWith(MetaDataKeyParser.nightBase[6]))
														{
															if (((dblSr1 - dblNightPart) > dblSuntransit) &&
																((dblSr2 + dblNextNightPart) > dblsuntransitFrom))
															{
																adblsub = 1;
															}
															else
															{
																adblsub = 2;
															}
														}
													}
													else if (adblsub == 6)
													{
														// 6 uses the opposite inequalities and picks day 2
														// only when the interval starts after the widened
														// start and ends after the widened end.
														if (strRecurParam[0] == MetaDataKeyParser.dayBase[1] || strRecurParam[0] == MetaDataKeyParser.dayBase[2]
															|| strRecurParam[0] == MetaDataKeyParser.dayBase[3] || strRecurParam[0] == MetaDataKeyParser.dayBase[4] 
															|| strRecurParam[0] == MetaDataKeyParser.dayBase[5])
														{
															if (((dblSr1 - (3 * dblDayPart)) < dblSuntransit) &&
																((dblSr2 + 3 * dblNextDayPart) < dblsuntransitFrom))
															{
																adblsub = 2;
															}
															else
															{
																adblsub = 1;
															}
														}
														else if (strRecurParam[0] == MetaDataKeyParser.nightBase[1] || strRecurParam[0] == MetaDataKeyParser.nightBase[2] ||
																 strRecurParam[0] == MetaDataKeyParser.nightBase[3] || strRecurParam[0] == MetaDataKeyParser.nightBase[4] ||
																 strRecurParam[0] == MetaDataKeyParser.nightBase[5])
														{
															if (((dblSr1 - 3 * dblNightPart) < dblSuntransit) &&
																((dblSr2 + 3 * dblNextNightPart) < dblsuntransitFrom))
															{
																adblsub = 2;
															}
															else
															{
																adblsub = 1;
															}
														}
														else if (strRecurParam[0] == MetaDataKeyParser.sldeBase[1] || strRecurParam[0].StartsWith(MetaDataKeyParser.dayBase[6]))
														{
															if (((dblSr1 - dblDayPart) < dblSuntransit) &&
																((dblSr2 + dblNextDayPart) < dblsuntransitFrom))
															{
																adblsub = 2;
															}
															else
															{
																adblsub = 1;
															}
														}
														else if (strRecurParam[0] == MetaDataKeyParser.slnBase[1] || strRecurParam[0].StartsWith(MetaDataKeyParser.nightBase[6]))
														{
															if (((dblSr1 - dblNightPart) < dblSuntransit) &&
																((dblSr2 + dblNextNightPart) < dblsuntransitFrom))
															{
																adblsub = 2;
															}
															else
															{
																adblsub = 1;
															}
														}
													}
												}

												// The day chosen is dtFrom plus adblsub − 1 plus
												// intDayAdjFlag. For example, adblsub 2 with an
												// adjustment of −1 keeps dtFrom.
												datNow = new DateTime(dtFrom.Year, dtFrom.Month, dtFrom.Day);
												datNow = datNow.AddDays(adblsub - 1);
												datNow = datNow.AddDays(intDayAdjFlag);
												dtFrom.StrToDtType(datNow.ToString(MetaDataKeyParser.formatddMMyyyy));

												// The same range check, lunation index and restart
												// rule apply as in case 1.
												if (datPrevFrom.CompareTo(datNow) <= 0 && datPrevTo.CompareTo(datNow) >= 0)
												{
													dblDays = astObj.Days(dtFrom, dt_time);
													intLunation = Convert.ToInt32(dblDays / 29.531) + 9 + 17040;
													if (Convert.ToInt32(Astronomy.Amod(intLunation, 12)) == 0 && diwaliFlag == false)
													{
														// First month start found: restart the search from it
														diwaliFlag = true;
														datNow = new DateTime(dtFrom.Year, dtFrom.Month, dtFrom.Day);
														datPrev = datNow.AddDays(-2);

														datNow = new DateTime(dtFrom.Year, dtFrom.Month, dtFrom.Day);
														if (pMonthYearFlag == 1)
															datNow = datNow.AddMonths(1);
														else if (pMonthYearFlag == 2)
															datNow = datNow.AddYears(1);

														datNext = datNow.AddDays(2);

														datPrevFrom = new DateTime(dtFrom.Year, dtFrom.Month, dtFrom.Day);
														datPrevTo = new DateTime(dtFrom.Year, dtFrom.Month, dtFrom.Day);

														if (pMonthYearFlag == 1)
														{
															datPrevTo = datPrevTo.AddMonths(1);
															datPrevTo = datPrevTo.AddDays(-1);
														}
														else if (pMonthYearFlag == 2)
														{
															datPrevTo = datPrevTo.AddYears(1);
															datPrevTo = datPrevTo.AddDays(-1);
														}
														dtPrev = new DtType();
														dtPrev.Day = datNext.Day;
														dtPrev.Month = datNext.Month;
														dtPrev.Year = datNext.Year;

														FillBinaryData(dtFrom, dtPrev);

														drInsert = FestivalMatches.NewRow();
														drInsert[DatabaseTable.colCode] = drSelectStrDiwas[j].ItemArray[0];
														drInsert[DatabaseTable.colFestivalName] = drSelectStrDiwas[j].ItemArray[2].ToString();
														drInsert[DatabaseTable.colVaarCode] = (int)(Astronomy.Amod(astObj.SunRise(astObj.Days(dtFrom, dt_time)) + GlobalFunction.ActiveSet.dZone / 360d - 1, 7));
														drInsert[DatabaseTable.colDay] = dtFrom.Day;
														drInsert[DatabaseTable.colMonth] = dtFrom.Month;
														drInsert[DatabaseTable.colYear] = dtFrom.Year;
														drInsert[DatabaseTable.colMasa] = Astronomy.Amod(intLunation, 12);
														drInsert[DatabaseTable.colEventVal] = Convert.ToInt32(intLunation / 12);
														drInsert[DatabaseTable.colFestivalType] = 100;
														FestivalMatches.Rows.Add(drInsert);
														searchDayAgain = true;
													}
													else if (diwaliFlag == true && Convert.ToInt32(Astronomy.Amod(intLunation, 12)) > 0)
													{
														drInsert = FestivalMatches.NewRow();
														drInsert[DatabaseTable.colCode] = drSelectStrDiwas[j].ItemArray[0];
														drInsert[DatabaseTable.colFestivalName] = drSelectStrDiwas[j].ItemArray[2].ToString();
														drInsert[DatabaseTable.colVaarCode] = (int)(Astronomy.Amod(astObj.SunRise(astObj.Days(dtFrom, dt_time)) + GlobalFunction.ActiveSet.dZone / 360d - 1, 7));
														drInsert[DatabaseTable.colDay] = dtFrom.Day;
														drInsert[DatabaseTable.colMonth] = dtFrom.Month;
														drInsert[DatabaseTable.colYear] = dtFrom.Year;
														drInsert[DatabaseTable.colMasa] = Astronomy.Amod(intLunation, 12);
														drInsert[DatabaseTable.colEventVal] = Convert.ToInt32(intLunation / 12);
														drInsert[DatabaseTable.colFestivalType] = 100;
														FestivalMatches.Rows.Add(drInsert);
													}
												}
												break;
											}

											// Case 3: the window moves to the next day and is
											// rebuilt, while the interval values stay the same.
											// Any other outcome, including exact equalities,
											// leaves the loop.
											if (dblSuntransit > dblSr1 && dblsuntransitFrom > dblSr2)
											{
												// Next day
												datNow = new DateTime(dtFrom.Year, dtFrom.Month, dtFrom.Day);
												datNow = datNow.AddDays(1);
												dtFrom.StrToDtType(datNow.ToString(MetaDataKeyParser.formatddMMyyyy));
											}
											else
												break;
										}

										// Case 4: the interval lies after the window start and
										// before its end, and adblSr2 (default 1) picks the day.
										// Boundary values that are exactly equal match none of the
										// four cases and record nothing.
										if (dblSuntransit > dblSr1 && dblsuntransitFrom < dblSr2)
										{
											if (adblSr2 == 0)
												adblSr2 = 1;
											datNow = new DateTime(dtFrom.Year, dtFrom.Month, dtFrom.Day);
											datNow = datNow.AddDays(adblSr2 - 1);
											datNow = datNow.AddDays(intDayAdjFlag);
											dtFrom.StrToDtType(datNow.ToString(MetaDataKeyParser.formatddMMyyyy));
											// The same range check and restart rule apply as in
											// the other cases.
											if (datPrevFrom.CompareTo(datNow) <= 0 && datPrevTo.CompareTo(datNow) >= 0)
											{
												dblDays = astObj.Days(dtFrom, dt_time);
												intLunation = Convert.ToInt32(dblDays / 29.531) + 9 + 17040;
												if (Convert.ToInt32(Astronomy.Amod(intLunation, 12)) == 0 && diwaliFlag == false)
												{
													// First month start found: restart the search from it
													diwaliFlag = true;
													datNow = new DateTime(dtFrom.Year, dtFrom.Month, dtFrom.Day);
													datPrev = datNow.AddDays(-2);

													datNow = new DateTime(dtFrom.Year, dtFrom.Month, dtFrom.Day);
													if (pMonthYearFlag == 1)
														datNow = datNow.AddMonths(1);
													else if (pMonthYearFlag == 2)
														datNow = datNow.AddYears(1);

													datNext = datNow.AddDays(2);

													datPrevFrom = new DateTime(dtFrom.Year, dtFrom.Month, dtFrom.Day);
													datPrevTo = new DateTime(dtFrom.Year, dtFrom.Month, dtFrom.Day);

													if (pMonthYearFlag == 1)
													{
														datPrevTo = datPrevTo.AddMonths(1);
														datPrevTo = datPrevTo.AddDays(-1);
													}
													else if (pMonthYearFlag == 2)
													{
														datPrevTo = datPrevTo.AddYears(1);
														datPrevTo = datPrevTo.AddDays(-1);
													}
													dtPrev = new DtType();
													dtPrev.Day = datNext.Day;
													dtPrev.Month = datNext.Month;
													dtPrev.Year = datNext.Year;

													FillBinaryData(dtFrom, dtPrev);

													drInsert = FestivalMatches.NewRow();
													drInsert[DatabaseTable.colCode] = drSelectStrDiwas[j].ItemArray[0];
													drInsert[DatabaseTable.colFestivalName] = drSelectStrDiwas[j].ItemArray[2].ToString();
													drInsert[DatabaseTable.colVaarCode] = (int)(Astronomy.Amod(astObj.SunRise(astObj.Days(dtFrom, dt_time)) + GlobalFunction.ActiveSet.dZone / 360d - 1, 7));
													drInsert[DatabaseTable.colDay] = dtFrom.Day;
													drInsert[DatabaseTable.colMonth] = dtFrom.Month;
													drInsert[DatabaseTable.colYear] = dtFrom.Year;
													drInsert[DatabaseTable.colMasa] = Astronomy.Amod(intLunation, 12);
													drInsert[DatabaseTable.colEventVal] = Convert.ToInt32(intLunation / 12);
													drInsert[DatabaseTable.colFestivalType] = 100;
													FestivalMatches.Rows.Add(drInsert);
													searchDayAgain = true;
												}
												else if (diwaliFlag == true && Convert.ToInt32(Astronomy.Amod(intLunation, 12)) > 0)
												{
													drInsert = FestivalMatches.NewRow();
													drInsert[DatabaseTable.colCode] = drSelectStrDiwas[j].ItemArray[0];
													drInsert[DatabaseTable.colFestivalName] = drSelectStrDiwas[j].ItemArray[2].ToString();
													drInsert[DatabaseTable.colVaarCode] = (int)(Astronomy.Amod(astObj.SunRise(astObj.Days(dtFrom, dt_time)) + GlobalFunction.ActiveSet.dZone / 360d - 1, 7));
													drInsert[DatabaseTable.colDay] = dtFrom.Day;
													drInsert[DatabaseTable.colMonth] = dtFrom.Month;
													drInsert[DatabaseTable.colYear] = dtFrom.Year;
													drInsert[DatabaseTable.colMasa] = Astronomy.Amod(intLunation, 12);
													drInsert[DatabaseTable.colEventVal] = Convert.ToInt32(intLunation / 12);
													drInsert[DatabaseTable.colFestivalType] = 100;
													FestivalMatches.Rows.Add(drInsert);
												}
											}
										}
									}
								}
							}
						} while (searchDayAgain);

						// This is paired with the call that received this row's reference before
						// the search.
						if (drSelectStrDiwas[j][DatabaseTable.colPReference].ToString() != String.Empty)
						{
							PreffTextParser();
						}
					}
				}
				// This runs for the requested year once all searches have finished.
				GlobalFunction.CalcMonthDays(piday.Year);

				// Rows from the year before the requested one onward are read in date order, so
				// the output keys follow calendar order.
				DataRow[] drFestivalRows = FestivalMatches.Select(DatabaseTable.colYear + ">=" + (piday.Year - 1), DatabaseTable.colYear + " ASC, " + DatabaseTable.colMonth + " ASC, " +  DatabaseTable.colDay + " ASC");
				string strDayMonth;
				strDayMonth = String.Empty;
				for (int i = 0; i < drFestivalRows.Length; i++)
				{
					strFestivalName = drFestivalRows[i][DatabaseTable.colMasa].ToString();
					// The date key is the day and month, each padded to two digits, and the year,
					// joined by catSplitChar. For example, 5 March 2024 gives 05, 03 and 2024.
					strDayMonth = string.Format("{0:00}" + MetaDataKeyParser.catSplitChar + "{1:00}" + MetaDataKeyParser.catSplitChar + "{2}", Convert.ToInt32(drFestivalRows[i][DatabaseTable.colDay]), Convert.ToInt32(drFestivalRows[i][DatabaseTable.colMonth]), Convert.ToInt32(drFestivalRows[i][DatabaseTable.colYear]));

					// An entry is skipped only when its colMasa value already appears anywhere in
					// strFestival and its date anywhere in strDate, not necessarily under the same
					// key. For example, masa 3 and masa 4 both on 05/03 are both kept.
					if (!strFestival.ContainsValue(strFestivalName) || !strDate.ContainsValue(strDayMonth))
					{
						// All five tables get the same key, and strFestival stores the colMasa
						// value.
						strFestival.Add(intFestivalCount, strFestivalName);
						strDate.Add(intFestivalCount, strDayMonth);
						strFestivalEventVal.Add(intFestivalCount, drFestivalRows[i][DatabaseTable.colEventVal].ToString());
						strFestivalType.Add(intFestivalCount, drFestivalRows[i][DatabaseTable.colFestivalType].ToString());
						strFestivalVaar.Add(intFestivalCount, drFestivalRows[i][DatabaseTable.colVaarCode].ToString());

						intFestivalCount += 1;
					}
				}
			}
			catch (Exception)
			{
			}
			// Returns the count of entries written. After an exception this is whatever count was
			// reached, which is 0 if the failure came before the final loop.
			return intFestivalCount;
		}
	}
}

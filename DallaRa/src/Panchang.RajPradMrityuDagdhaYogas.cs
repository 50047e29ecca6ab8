/*
 * Scans a range of days and, for five weekday-and-tithi rules, finds when each rule holds between
 * one sunrise and the next, returning start and end clock hours in parallel hashtables. For each
 * day a method gets the sunrise day number and the WeekDay from it. It then gets the tithi from
 * the Moon-minus-Sun elongation at that sunrise and at the next. It picks one of three cases: the
 * wanted tithi is in force at sunrise, it begins before the next sunrise, or it both begins and
 * ends between the two sunrises. Transit times come from CalculateTransit, and the instance
 * members SunriseTime, NextSunrise, WeekDay, SunDeg and MonDeg are overwritten on every pass.
 */
using System;
using System.Collections;

namespace DallaRa
{
	public partial class Panchang
	{
		/// <summary>
		/// Reports windows only on days whose WeekDay is 6 or 2 and whose tithi within its half is
		/// 3, 8 or 13. Each start and each end takes its own key, starting at 2 and shared with
		/// pDayArr. A day with both gets key k in pYStart and k+1 in pYEnding. The return value is
		/// one past the last key used, so 2 means nothing was found. Any exception is swallowed,
		/// and the tables keep whatever was added before it.
		/// </summary>
		public int CallRajPradYogaReport(DtType piday, int AddMonths, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pYStart, out System.Collections.Hashtable pYEnding, out System.Collections.Hashtable pYStartDay, out System.Collections.Hashtable pYEndingDay)
		{
			Astronomy astro = new Astronomy();
			int n;
			TmType tm = new TmType();
			double sunrise, transit = 0.0;
			pDayArr = new System.Collections.Hashtable();
			pYStart = new System.Collections.Hashtable();
			pYEnding = new System.Collections.Hashtable();
			pYStartDay = new System.Collections.Hashtable();
			pYEndingDay = new System.Collections.Hashtable();
			double dayNumber;
			short tithi, nextTithi, paksha, nextPaksha;
			// Keys begin at 2, so the number of entries in pDayArr is the returned count minus 2.
			int count = 2;
			double yogaStart = 0.0;
			double yogaEnd = 0.0;
			double sunriseHours;
			try
			{
				// The DateTime is built only to count days; an invalid date makes the constructor
				// throw, and the empty catch then returns 2 with empty tables.
				System.DateTime startDate = new System.DateTime(piday.Year, piday.Month, piday.Day);
				System.DateTime endDate = startDate.AddMonths(AddMonths);
				TimeSpan timeSpan = endDate.Subtract(startDate);
				// The +1 makes both ends inclusive: from 1 January with AddMonths 1 the span is 31
				// days, so 32 days are scanned. A negative AddMonths gives a count of zero or less
				// and the loop does not run.
				int totalDays = timeSpan.Days + 1;
				// These global settings are changed and are not restored when the method returns.
				GlobalFunction.ActiveSet.OptSunRise = false;
				GlobalFunction.Lmt1 = 10964;
				// Every day of the scan is turned into a day number with the same 12:00:00 time.
				tm.Hour = 12;
				tm.Minute = 0;
				tm.Second = 0;
				for(n = 0;n < totalDays;n++)
				{
					dayNumber = astro.Days(piday, tm);
					SunriseTime = astro.SunRise(dayNumber);
					sunrise = SunriseTime;
					// Shifts the sunrise day number by dZone/360 and by minus one, then reduces it
					// modulo 7 to a WeekDay of 0 to 6; the rule tables below are keyed by this
					// value.
					WeekDay =(short) Astronomy.Modulo(SunriseTime + GlobalFunction.ActiveSet.dZone/360.0 - 1, 7.0);
					
					// On any other WeekDay nothing is computed or recorded for the day.
					if(WeekDay == 6 || WeekDay == 2)
					{
						// NextSunrise bounds the window; the search starts from one and a half
						// days past today's sunrise day number.
						NextSunrise = astro.SunRise(SunriseTime + 1.5);
						SunDeg = astro.CalcDegreePanchang(1,SunriseTime);
						MonDeg = astro.CalcDegreePanchang(2,SunriseTime);
						yogaEnd = 0.0;
						yogaStart = 0.0;
						double sum;
                        // Elongation over 12 gives a tithi index 0 to 29. For example, Moon 250
                        // and Sun 10 give 240 degrees, which is 20.0, so paksha is 1 and the tithi
                        // within the half is 5.
                        sum = Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 12.0;
						tithi = (short) System.Math.Floor(sum);
						paksha = (short) (tithi / 15);
						tithi = (short) (tithi % 15);
						// Case 1: the wanted tithi is in force at sunrise, so the window opens at
						// sunrise.
						if(((tithi == 3) || (tithi == 8)) || (tithi == 13))
						{
							yogaStart = sunrise;
							// The target (tithi + 1 + paksha*15)*12 is the elongation at which the
							// current tithi ends; tithi 8 in paksha 1 gives 24*12 = 288 degrees.
							// The end is capped at NextSunrise.
							transit = CalculateTransit(yogaStart,((int) (tithi+ 1 + paksha * 15)) * 12, 3, 1);
							if(transit > NextSunrise)
							{
								yogaEnd = NextSunrise;
							}
							else
							{
								yogaEnd = transit;
							}
						}
						else
						{
							// Cases 2 and 3 need the tithi at the next sunrise, so SunDeg and
							// MonDeg are overwritten with the positions at that time.
							SunDeg = astro.CalcDegreePanchang(1,NextSunrise);
							MonDeg = astro.CalcDegreePanchang(2,NextSunrise);
							nextTithi = (short) System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0)/12.0);
							nextPaksha = (short) (nextTithi / 15);
							nextTithi = (short) (nextTithi % 15);
							if(((nextTithi == 3) || (nextTithi == 8)) || (nextTithi == 13))
							{
								// Case 2: the wanted tithi starts before the next sunrise. Its
								// starting angle (nextTithi + nextPaksha*15)*12 gives the opening
								// time, and the window runs to NextSunrise. yogaStart is still 0
								// here, so any positive transit replaces it.
								transit = CalculateTransit(sunrise, (int)((nextTithi + nextPaksha * 15)) * 12, 3, 1);
								if(yogaStart < transit )yogaStart = transit;
								yogaEnd = NextSunrise;
							}
							else
							{
								// Case 3: a difference of 2 means one whole tithi began and ended
								// between the two sunrises. Tithis 2, 7 and 12 are the ones just
								// before 3, 8 and 13, and nextTithi is then at most 14, so the
								// plain difference needs no wrap.
								if(((nextTithi - tithi) == 2))
								{
									if(((tithi == 2) || (tithi == 7)) || (tithi == 12))
									{
										// Opens when the sunrise tithi ends and closes when
										// nextTithi begins, searching on from the opening time.
										// For tithi 7 in paksha 0 the bounds are 96 and 108
										// degrees, the span of tithi 8.
										yogaStart = CalculateTransit(sunrise, (int) (tithi+ 1 + paksha * 15) * 12, 3, 1);
										yogaEnd = CalculateTransit(yogaStart, (int) (nextTithi + nextPaksha * 15) * 12, 3, 1);
									}
								}
								else
								{
									yogaEnd = 0.0;
									yogaStart = 0.0;
								}
							}
						}
						// sunrise is passed by ref, and the value it holds afterwards is the base
						// subtracted in the conversions below.
						sunriseHours =  SunriseHours(ref sunrise);
						if(yogaStart > 0)
						{
							pDayArr.Add(count, piday);
							// Turns the day-number offset from sunrise into hours and adds the
							// sunrise clock hour. A sunrise at 6.0 hours with a start 0.25 day
							// later gives 6 + 6 = 12.0. Times past midnight exceed 24, up to the
							// next sunrise.
							yogaStart = (yogaStart - sunrise) * 24 + sunriseHours;
							pYStart.Add(count, yogaStart);
							pYStartDay.Add(count, WeekDay);
							count = count + 1;
						}
						if(yogaEnd > 0)
						{
							// The end gets its own key, one past a start recorded on the same day.
							// As a result pYStart and pYEnding never share a key, and pDayArr may
							// hold the same date twice.
							pDayArr.Add(count, piday);
							yogaEnd = (yogaEnd - sunrise) * 24 + sunriseHours;
							pYEnding.Add(count, yogaEnd);
							pYEndingDay.Add(count, WeekDay);
							count = count + 1;
						}
					}
					piday = astro.AddDays(piday,1);
					SunriseTime = NextSunrise;
					WeekDay = (short)((WeekDay + 1)% 7);
				}
			}
			catch(Exception)
			{
			}
			// Returns one past the last key used, including after a swallowed exception.
			return count;
		}
		/// <summary>
		/// Same scan and output layout as CallRajPradYogaReport, but every day is examined against
		/// a three-tithi set per WeekDay. WeekDay 0 and 2 want 0, 5, 10; 1 and 5 want 1, 6, 11; 3
		/// wants 2, 7, 12; 4 wants 3, 8, 13; 6 wants 4, 9, 14.
		/// </summary>
		public int CallMrityuYogaReport(DtType piday, int AddMonths, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pYStart, out System.Collections.Hashtable pYEnding, out System.Collections.Hashtable pYStartDay, out System.Collections.Hashtable pYEndingDay)
		{
			Astronomy astro = new Astronomy();
			int n;
			TmType tm = new TmType();
			double sunrise, transit = 0.0;
			pDayArr = new System.Collections.Hashtable();
			pYStart = new System.Collections.Hashtable();
			pYEnding = new System.Collections.Hashtable();
			pYStartDay = new System.Collections.Hashtable();
			pYEndingDay = new System.Collections.Hashtable();
			double dayNumber;
			short tithi, nextTithi, paksha, nextPaksha;
			int count = 2;
			double yogaStart = 0.0;
			double yogaEnd = 0.0;
			double sunriseHours;
			try
			{
				System.DateTime startDate = new System.DateTime(piday.Year, piday.Month, piday.Day);
				System.DateTime endDate = startDate.AddMonths(AddMonths);
				TimeSpan timeSpan = endDate.Subtract(startDate);
				int totalDays = timeSpan.Days + 1;
				GlobalFunction.ActiveSet.OptSunRise = false;
				GlobalFunction.Lmt1 = 10964;
				tm.Hour = 12;
				tm.Minute = 0;
				tm.Second = 0;
				for(n = 0;n < totalDays;n++)
				{
					dayNumber = astro.Days(piday, tm);
					SunriseTime = astro.SunRise(dayNumber);
					sunrise = SunriseTime;
					WeekDay =(short) Astronomy.Modulo(SunriseTime + GlobalFunction.ActiveSet.dZone/360.0 - 1, 7.0);
					// Because every day is examined, NextSunrise and the sunrise positions are
					// computed on each pass.
					NextSunrise = astro.SunRise(SunriseTime + 1.5);
					SunDeg = astro.CalcDegreePanchang(1,SunriseTime);
					MonDeg = astro.CalcDegreePanchang(2,SunriseTime);
					yogaEnd = 0.0;
					yogaStart = 0.0;
					double sum;
                    sum = Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 12.0;
					tithi = (short) System.Math.Floor(sum);
					paksha = (short) (tithi / 15);
					tithi = (short) (tithi % 15);
					// True when the wanted tithi for this WeekDay is already in force at this
					// sunrise; the window then opens at sunrise and ends at the tithi's end or at
					// NextSunrise, whichever comes first.
					bool startMatch =
						(WeekDay == 0 && ((tithi == 0) || (tithi == 5) || (tithi == 10))) ||
						(WeekDay == 1 && ((tithi == 1) || (tithi == 6) || (tithi == 11))) ||
						(WeekDay == 2 && ((tithi == 0) || (tithi == 5) || (tithi == 10))) ||
						(WeekDay == 3 && ((tithi == 2) || (tithi == 7) || (tithi == 12))) ||
						(WeekDay == 4 && ((tithi == 3) || (tithi == 8) || (tithi == 13))) ||
						(WeekDay == 5 && ((tithi == 1) || (tithi == 6) || (tithi == 11))) ||
						(WeekDay == 6 && ((tithi == 4) || (tithi == 9) || (tithi == 14)));
					if(startMatch)
					{
						yogaStart = sunrise;
						transit = CalculateTransit(yogaStart,((int) (tithi+ 1 + paksha * 15)) * 12, 3, 1);
						if(transit > NextSunrise)
						{
							yogaEnd = NextSunrise;
						}
						else
						{
							yogaEnd = transit;
						}
					}
					else
					{
						SunDeg = astro.CalcDegreePanchang(1,NextSunrise);
						MonDeg = astro.CalcDegreePanchang(2,NextSunrise);
						nextTithi = (short) System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0)/12.0);
						nextPaksha = (short) (nextTithi / 15);
						nextTithi = (short) (nextTithi % 15);
						// Tests the same table against the tithi at the next sunrise, for case 2.
						bool nextMatch =
							(WeekDay == 0 && ((nextTithi == 0) || (nextTithi == 5) || (nextTithi == 10))) ||
							(WeekDay == 1 && ((nextTithi == 1) || (nextTithi == 6) || (nextTithi == 11))) ||
							(WeekDay == 2 && ((nextTithi == 0) || (nextTithi == 5) || (nextTithi == 10))) ||
							(WeekDay == 3 && ((nextTithi == 2) || (nextTithi == 7) || (nextTithi == 12))) ||
							(WeekDay == 4 && ((nextTithi == 3) || (nextTithi == 8) || (nextTithi == 13))) ||
							(WeekDay == 5 && ((nextTithi == 1) || (nextTithi == 6) || (nextTithi == 11))) ||
							(WeekDay == 6 && ((nextTithi == 4) || (nextTithi == 9) || (nextTithi == 14)));
						if(nextMatch)
						{
							// The window opens at the start angle of nextTithi; for nextTithi 0 in
							// paksha 1 that is 180 degrees.
							transit = CalculateTransit(sunrise, (int)((nextTithi + nextPaksha * 15)) * 12, 3, 1);
							if(yogaStart < transit )yogaStart = transit;
							yogaEnd = NextSunrise;
						}
						else if((((nextTithi - tithi + 15) % 15) == 2))
						{
							// This branch means a tithi was skipped between the sunrises. The +15
							// before %15 wraps across the half boundary, so tithi 14 followed by
							// tithi 1 gives (1 - 14 + 15) % 15 = 2. crossMatch lists, for each
							// WeekDay, the tithi just before the wanted ones, with 14 before 0.
							bool crossMatch =
								(WeekDay == 0 && ((tithi == 14) || (tithi == 4) || (tithi == 9))) ||
								(WeekDay == 1 && ((tithi == 0) || (tithi == 5) || (tithi == 10))) ||
								(WeekDay == 2 && ((tithi == 14) || (tithi == 4) || (tithi == 9))) ||
								(WeekDay == 3 && ((tithi == 1) || (tithi == 6) || (tithi == 11))) ||
								(WeekDay == 4 && ((tithi == 2) || (tithi == 7) || (tithi == 12))) ||
								(WeekDay == 5 && ((tithi == 0) || (tithi == 5) || (tithi == 10))) ||
								(WeekDay == 6 && ((tithi == 3) || (tithi == 8) || (tithi == 13)));
							if(crossMatch)
							{
								// Opens at the end of the sunrise tithi and closes at the start of
								// nextTithi, which bounds the skipped tithi.
								yogaStart = CalculateTransit(sunrise, (int) (tithi+ 1 + paksha * 15) * 12, 3, 1);
								yogaEnd = CalculateTransit(yogaStart, (int) (nextTithi + nextPaksha * 15) * 12, 3, 1);
							}
						}
						else
						{
							yogaEnd = 0.0;
							yogaStart = 0.0;
						}
					}
					// The rest of each pass, from the clock-hour conversion to the day advance,
					// matches CallRajPradYogaReport.
					sunriseHours =  SunriseHours(ref sunrise);
					if(yogaStart > 0)
					{
						pDayArr.Add(count, piday);
						yogaStart = (yogaStart - sunrise) * 24 + sunriseHours;
						pYStart.Add(count, yogaStart);
						pYStartDay.Add(count, WeekDay);
						count = count + 1;
					}
					if(yogaEnd > 0)
					{
						pDayArr.Add(count, piday);
						yogaEnd = (yogaEnd - sunrise) * 24 + sunriseHours;
						pYEnding.Add(count, yogaEnd);
						pYEndingDay.Add(count, WeekDay);
						count = count + 1;
					}
					piday = astro.AddDays(piday,1);
					SunriseTime = NextSunrise;
					WeekDay = (short)((WeekDay + 1)% 7);
				}
			}
			catch(Exception )
			{
			}
			// One past the last key used; 2 means no window was found or the date failed to
			// convert.
			return count;
		}
		/// <summary>
		/// One wanted tithi per WeekDay, counted within its half: 0 wants 11, 1 wants 10, 2 wants
		/// 4, 3 wants 2, 4 wants 5, 5 wants 7, 6 wants 8. Scan, keys, return value and exception
		/// handling follow CallRajPradYogaReport, but every day is examined.
		/// </summary>
		public int CallDagdhaYogaReport(DtType piday, int AddMonths, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pYStart, out System.Collections.Hashtable pYEnding, out System.Collections.Hashtable pYStartDay, out System.Collections.Hashtable pYEndingDay)
		{

			Astronomy astro = new Astronomy();
			int n;
			TmType tm = new TmType();
			double sunrise, transit = 0.0;
			pDayArr = new System.Collections.Hashtable();
			pYStart = new System.Collections.Hashtable();
			pYEnding = new System.Collections.Hashtable();
			pYStartDay = new System.Collections.Hashtable();
			pYEndingDay = new System.Collections.Hashtable();
			double dayNumber;
			short tithi, nextTithi, paksha, nextPaksha;
			int count = 2;
			double yogaStart = 0.0;
			double yogaEnd = 0.0;
			double sunriseHours;
			try
			{
				System.DateTime startDate = new System.DateTime(piday.Year, piday.Month, piday.Day);
				System.DateTime endDate = startDate.AddMonths(AddMonths);
				TimeSpan timeSpan = endDate.Subtract(startDate);
				int totalDays = timeSpan.Days + 1;
				GlobalFunction.ActiveSet.OptSunRise = false;
				GlobalFunction.Lmt1 = 10964;
				tm.Hour = 12;
				tm.Minute = 0;
				tm.Second = 0;
				for(n = 0;n < totalDays;n++)
				{
					dayNumber = astro.Days(piday, tm);
					SunriseTime = astro.SunRise(dayNumber);
					sunrise = SunriseTime;
					WeekDay =(short) Astronomy.Modulo(SunriseTime + GlobalFunction.ActiveSet.dZone/360.0 - 1, 7.0);
					NextSunrise = astro.SunRise(SunriseTime + 1.5);
					SunDeg = astro.CalcDegreePanchang(1,SunriseTime);
					MonDeg = astro.CalcDegreePanchang(2,SunriseTime);
					yogaEnd = 0.0;
					yogaStart = 0.0;
					double sum;
                    sum = Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 12.0;
					tithi = (short) System.Math.Floor(sum);
					paksha = (short) (tithi / 15);
					tithi = (short) (tithi % 15);
					// Case 1 for the single-tithi table; for example, WeekDay 3 with tithi 2 at
					// sunrise opens the window at sunrise.
					if((WeekDay == 0 && tithi == 11) || (WeekDay == 1 && tithi == 10) || (WeekDay == 2 && tithi == 4) || (WeekDay == 3 && tithi == 2) || (WeekDay == 4 && tithi == 5) || (WeekDay == 5 && tithi == 7) || (WeekDay == 6 && tithi == 8))
					{
						yogaStart = sunrise;
						transit = CalculateTransit(yogaStart,((int) (tithi+ 1 + paksha * 15)) * 12, 3, 1);
						if(transit > NextSunrise)
						{
							yogaEnd = NextSunrise;
						}
						else
						{
							yogaEnd = transit;
						}
					}
					else
					{
						SunDeg = astro.CalcDegreePanchang(1,NextSunrise);
						MonDeg = astro.CalcDegreePanchang(2,NextSunrise);
						nextTithi = (short) System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0)/12.0);
						nextPaksha = (short) (nextTithi / 15);
						nextTithi = (short) (nextTithi % 15);
						if((WeekDay == 0 && nextTithi == 11) || (WeekDay == 1 && nextTithi == 10) || (WeekDay == 2 && nextTithi == 4) || (WeekDay == 3 && nextTithi == 2) || (WeekDay == 4 && nextTithi == 5) || (WeekDay == 5 && nextTithi == 7) || (WeekDay == 6 && nextTithi == 8))
						{
							// Case 2: the wanted tithi begins between the sunrises, and the window
							// runs from its start angle to NextSunrise.
							transit = CalculateTransit(sunrise, (int)((nextTithi + nextPaksha * 15)) * 12, 3, 1);
							if(yogaStart < transit )yogaStart = transit;
							yogaEnd = NextSunrise;
						}
						else
						{
							// The plain difference suffices because the preceding tithis listed
							// next are at most 10, so nextTithi never passes 14.
							if(((nextTithi - tithi) == 2))
							{
								// Each tithi here is one less than the wanted tithi for the same
								// WeekDay, so the skipped tithi is the wanted one.
								if((WeekDay == 0 && tithi == 10) || (WeekDay == 1 && tithi == 9) || (WeekDay == 2 && tithi == 3) || (WeekDay == 3 && tithi == 1) || (WeekDay == 4 && tithi == 4) || (WeekDay == 5 && tithi == 6) || (WeekDay == 6 && tithi == 7))
								{
									yogaStart = CalculateTransit(sunrise, (int) (tithi+ 1 + paksha * 15) * 12, 3, 1);
									yogaEnd = CalculateTransit(yogaStart, (int) (nextTithi + nextPaksha * 15) * 12, 3, 1);
								}
							}
							else
							{
								yogaEnd = 0.0;
								yogaStart = 0.0;
							}
						}
					}
					// Same clock-hour conversion and key rules as in CallRajPradYogaReport.
					sunriseHours =  SunriseHours(ref sunrise);
					if(yogaStart > 0)
					{
						pDayArr.Add(count, piday);
						yogaStart = (yogaStart - sunrise) * 24 + sunriseHours;
						pYStart.Add(count, yogaStart);
						pYStartDay.Add(count, WeekDay);
						count = count + 1;
					}
					if(yogaEnd > 0)
					{
						pDayArr.Add(count, piday);
						yogaEnd = (yogaEnd - sunrise) * 24 + sunriseHours;
						pYEnding.Add(count, yogaEnd);
						pYEndingDay.Add(count, WeekDay);
						count = count + 1;
					}
					piday = astro.AddDays(piday,1);
					SunriseTime = NextSunrise;
					WeekDay = (short)((WeekDay + 1)% 7);
				}
			}
			catch(Exception )
			{
			}
			// One past the last key used.
			return count;
		}
		/// <summary>
		/// The wanted tithi is WeekDay + 4, from 0 wanting 4 up to 6 wanting 10. Every day is
		/// examined, with the same three cases and output rules as the other reports.
		/// </summary>
		public int CallVishYogaReport(DtType piday, int AddMonths, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pYStart, out System.Collections.Hashtable pYEnding, out System.Collections.Hashtable pYStartDay, out System.Collections.Hashtable pYEndingDay)
		{

			Astronomy astro = new Astronomy();
			int n;
			TmType tm = new TmType();
			double sunrise, transit = 0.0;
			pDayArr = new System.Collections.Hashtable();
			pYStart = new System.Collections.Hashtable();
			pYEnding = new System.Collections.Hashtable();
			pYStartDay = new System.Collections.Hashtable();
			pYEndingDay = new System.Collections.Hashtable();
			double dayNumber;
			short tithi, nextTithi, paksha, nextPaksha;
			int count = 2;
			double yogaStart = 0.0;
			double yogaEnd = 0.0;
			double sunriseHours;
			try
			{
				System.DateTime startDate = new System.DateTime(piday.Year, piday.Month, piday.Day);
				System.DateTime endDate = startDate.AddMonths(AddMonths);
				TimeSpan timeSpan = endDate.Subtract(startDate);
				int totalDays = timeSpan.Days + 1;
				GlobalFunction.ActiveSet.OptSunRise = false;
				GlobalFunction.Lmt1 = 10964;
				tm.Hour = 12;
				tm.Minute = 0;
				tm.Second = 0;
				for(n = 0;n < totalDays;n++)
				{
					dayNumber = astro.Days(piday, tm);
					SunriseTime = astro.SunRise(dayNumber);
					sunrise = SunriseTime;
					WeekDay =(short) Astronomy.Modulo(SunriseTime + GlobalFunction.ActiveSet.dZone/360.0 - 1, 7.0);
					NextSunrise = astro.SunRise(SunriseTime + 1.5);
					SunDeg = astro.CalcDegreePanchang(1,SunriseTime);
					MonDeg = astro.CalcDegreePanchang(2,SunriseTime);
					yogaEnd = 0.0;
					yogaStart = 0.0;
					double sum;
                    sum = Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 12.0;
					tithi = (short) System.Math.Floor(sum);
					paksha = (short) (tithi / 15);
					tithi = (short) (tithi % 15);
					// Case 1: for WeekDay 2, tithi 6 at sunrise opens the window at sunrise.
					if((WeekDay == 0 && tithi == 4) || (WeekDay == 1 && tithi == 5) || (WeekDay == 2 && tithi == 6) || (WeekDay == 3 && tithi == 7) || (WeekDay == 4 && tithi == 8) || (WeekDay == 5 && tithi == 9) || (WeekDay == 6 && tithi == 10))
					{
						yogaStart = sunrise;
						transit = CalculateTransit(yogaStart,((int) (tithi+ 1 + paksha * 15)) * 12, 3, 1);
						if(transit > NextSunrise)
						{
							yogaEnd = NextSunrise;
						}
						else
						{
							yogaEnd = transit;
						}
					}
					else
					{
						SunDeg = astro.CalcDegreePanchang(1,NextSunrise);
						MonDeg = astro.CalcDegreePanchang(2,NextSunrise);
						nextTithi = (short) System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0)/12.0);
						nextPaksha = (short) (nextTithi / 15);
						nextTithi = (short) (nextTithi % 15);
						// Case 2 against the tithi at the next sunrise, using the same WeekDay + 4
						// table.
						if((WeekDay == 0 && nextTithi == 4) || (WeekDay == 1 && nextTithi == 5) || (WeekDay == 2 && nextTithi == 6) || (WeekDay == 3 && nextTithi == 7) || (WeekDay == 4 && nextTithi == 8) || (WeekDay == 5 && nextTithi == 9) || (WeekDay == 6 && nextTithi == 10))
						{
							transit = CalculateTransit(sunrise, (int)((nextTithi + nextPaksha * 15)) * 12, 3, 1);
							if(yogaStart < transit )yogaStart = transit;
							yogaEnd = NextSunrise;
						}
						else
						{
							if(((nextTithi - tithi) == 2))
							{
								// The preceding tithi is WeekDay + 3, at most 9, so the unwrapped
								// difference of 2 is enough.
								if((WeekDay == 0 && tithi == 3) || (WeekDay == 1 && tithi == 4) || (WeekDay == 2 && tithi == 5) || (WeekDay == 3 && tithi == 6) || (WeekDay == 4 && tithi == 7) || (WeekDay == 5 && tithi == 8) || (WeekDay == 6 && tithi == 9))
								{
									yogaStart = CalculateTransit(sunrise, (int) (tithi+ 1 + paksha * 15) * 12, 3, 1);
									yogaEnd = CalculateTransit(yogaStart, (int) (nextTithi + nextPaksha * 15) * 12, 3, 1);
								}
							}
							else
							{
								yogaEnd = 0.0;
								yogaStart = 0.0;
							}
						}
					}
					// Clock-hour conversion and keying as in the other reports.
					sunriseHours =  SunriseHours(ref sunrise);
					if(yogaStart > 0)
					{
						pDayArr.Add(count, piday);
						yogaStart = (yogaStart - sunrise) * 24 + sunriseHours;
						pYStart.Add(count, yogaStart);
						pYStartDay.Add(count, WeekDay);
						count = count + 1;
					}
					if(yogaEnd > 0)
					{
						pDayArr.Add(count, piday);
						yogaEnd = (yogaEnd - sunrise) * 24 + sunriseHours;
						pYEnding.Add(count, yogaEnd);
						pYEndingDay.Add(count, WeekDay);
						count = count + 1;
					}
					piday = astro.AddDays(piday,1);
					SunriseTime = NextSunrise;
					WeekDay = (short)((WeekDay + 1)% 7);
				}
			}
			catch(Exception)
			{
			}
			// One past the last key used.
			return count;
		}
		/// <summary>
		/// Same as CallVishYogaReport except that WeekDay 0 wants tithi 11; WeekDay 1 to 6 still
		/// want WeekDay + 4.
		/// </summary>
		public int CallHutashanYogaReport(DtType piday, int AddMonths, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pYStart, out System.Collections.Hashtable pYEnding, out System.Collections.Hashtable pYStartDay, out System.Collections.Hashtable pYEndingDay)
		{
			Astronomy astro = new Astronomy();
			int n;
			TmType tm = new TmType();
			double sunrise, transit = 0.0;
			pDayArr = new System.Collections.Hashtable();
			pYStart = new System.Collections.Hashtable();
			pYEnding = new System.Collections.Hashtable();
			pYStartDay = new System.Collections.Hashtable();
			pYEndingDay = new System.Collections.Hashtable();
			double dayNumber;
			// Here the global settings and the noon time are applied before the try block rather
			// than inside it. They are still changed for the rest of the program.
			GlobalFunction.ActiveSet.OptSunRise = false;
			GlobalFunction.Lmt1 = 10964;
			tm.Hour = 12;
			tm.Minute = 0;
			tm.Second = 0;
			short tithi, nextTithi, paksha, nextPaksha;
			int count = 2;
			double yogaStart = 0.0;
			double yogaEnd = 0.0;
			double sunriseHours;
			try
			{
				System.DateTime startDate = new System.DateTime(piday.Year, piday.Month, piday.Day);
				System.DateTime endDate = startDate.AddMonths(AddMonths);
				TimeSpan timeSpan = endDate.Subtract(startDate);
				int totalDays = timeSpan.Days + 1;
				for(n = 0;n < totalDays;n++)
				{
					dayNumber = astro.Days(piday, tm);
					SunriseTime = astro.SunRise(dayNumber);
					sunrise = SunriseTime;
					WeekDay =(short) Astronomy.Modulo(SunriseTime + GlobalFunction.ActiveSet.dZone/360.0 - 1, 7.0);
					NextSunrise = astro.SunRise(SunriseTime + 1.5);
					SunDeg = astro.CalcDegreePanchang(1,SunriseTime);
					MonDeg = astro.CalcDegreePanchang(2,SunriseTime);
					yogaEnd = 0.0;
					yogaStart = 0.0;
					double sum;
                    sum = Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 12.0;
					tithi = (short) System.Math.Floor(sum);
					paksha = (short) (tithi / 15);
					tithi = (short) (tithi % 15);
					// Case 1 with the table whose only difference from CallVishYogaReport is
					// WeekDay 0 with tithi 11.
					if((WeekDay == 0 && tithi == 11) || (WeekDay == 1 && tithi == 5) || (WeekDay == 2 && tithi == 6) || (WeekDay == 3 && tithi == 7) || (WeekDay == 4 && tithi == 8) || (WeekDay == 5 && tithi == 9) || (WeekDay == 6 && tithi == 10))
					{
						yogaStart = sunrise;
						transit = CalculateTransit(yogaStart,((int) (tithi+ 1 + paksha * 15)) * 12, 3, 1);
						if(transit > NextSunrise)
						{
							yogaEnd = NextSunrise;
						}
						else
						{
							yogaEnd = transit;
						}
					}
					else
					{
						SunDeg = astro.CalcDegreePanchang(1,NextSunrise);
						MonDeg = astro.CalcDegreePanchang(2,NextSunrise);
						nextTithi = (short) System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0)/12.0);
						nextPaksha = (short) (nextTithi / 15);
						nextTithi = (short) (nextTithi % 15);
						// Case 2 against the tithi at the next sunrise with the same table.
						if((WeekDay == 0 && nextTithi == 11) || (WeekDay == 1 && nextTithi == 5) || (WeekDay == 2 && nextTithi == 6) || (WeekDay == 3 && nextTithi == 7) || (WeekDay == 4 && nextTithi == 8) || (WeekDay == 5 && nextTithi == 9) || (WeekDay == 6 && nextTithi == 10))
						{
							transit = CalculateTransit(sunrise, (int)((nextTithi + nextPaksha * 15)) * 12, 3, 1);
							if(yogaStart < transit )yogaStart = transit;
							yogaEnd = NextSunrise;
						}
						else
						{
							if(((nextTithi - tithi) == 2))
							{
								// Each entry is one less than the wanted tithi, so WeekDay 0 uses
								// 10 and the rest use WeekDay + 3. The largest is 10, so no wrap
								// is needed.
								if((WeekDay == 0 && tithi == 10) || (WeekDay == 1 && tithi == 4) || (WeekDay == 2 && tithi == 5) || (WeekDay == 3 && tithi == 6) || (WeekDay == 4 && tithi == 7) || (WeekDay == 5 && tithi == 8) || (WeekDay == 6 && tithi == 9))
								{
									yogaStart = CalculateTransit(sunrise, (int) (tithi+ 1 + paksha * 15) * 12, 3, 1);
									yogaEnd = CalculateTransit(yogaStart, (int) (nextTithi + nextPaksha * 15) * 12, 3, 1);
								}
							}
							else
							{
								yogaEnd = 0.0;
								yogaStart = 0.0;
							}
						}
					}
					// Clock-hour conversion and keying as in the other reports.
					sunriseHours =  SunriseHours(ref sunrise);
					if(yogaStart > 0)
					{
						pDayArr.Add(count, piday);
						yogaStart = (yogaStart - sunrise) * 24 + sunriseHours;
						pYStart.Add(count, yogaStart);
						pYStartDay.Add(count, WeekDay);
						count = count + 1;
					}
					if(yogaEnd > 0)
					{
						pDayArr.Add(count, piday);
						yogaEnd = (yogaEnd - sunrise) * 24 + sunriseHours;
						pYEnding.Add(count, yogaEnd);
						pYEndingDay.Add(count, WeekDay);
						count = count + 1;
					}
					piday = astro.AddDays(piday,1);
					SunriseTime = NextSunrise;
					WeekDay = (short)((WeekDay + 1)% 7);
				}
			}
			catch(Exception)
			{
			}
			// One past the last key used; entries equal this minus 2.
			return count;
		}
	}
}

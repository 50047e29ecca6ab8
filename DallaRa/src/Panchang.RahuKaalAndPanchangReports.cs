/*
 * Builds day-by-day report tables for the partial class Panchang, running from a given date to the
 * last day of its month: Rahu, Gulika and Yama periods, ascendant sign end times, and tithi-based
 * panchang rows with samvat, month, season and ending times. Each report method creates its own
 * Astronomy instance and sets shared GlobalFunction settings before computing. It then fills a set
 * of Hashtables keyed by an integer row, so the same key across tables describes one row. The two
 * panchang reports also use Panchang instance fields such as SunriseTime, NextSunrise, SunDeg and
 * MonDeg as working state, so calls on one instance share that state. When a tithi, nakshatra or
 * yoga changes more than once before the next sunrise, extra rows are inserted, and the method
 * returns the total row count rather than the day count.
 */
#region "Using"

using System;
using System.Collections;

#endregion

namespace DallaRa
{
	public partial class Panchang
	{
		/// <summary>
		/// Fills one row per day from piday to the end of its month, and every table is keyed by
		/// the zero-based day offset, so row 0 is piday itself. Each day's daylight from sunrise to
		/// sunset is cut into eight equal parts, and the three periods are each one part long,
		/// placed by weekday. Any exception is caught and discarded, leaving the tables with the
		/// rows added before it.
		/// </summary>
		public void CallRahuKaalReport(DtType piday, out Hashtable pDayArr, out Hashtable pDay, out Hashtable pSunRise, out Hashtable pSunSet, out Hashtable pDayDuration, out Hashtable pRahuKalStart, out Hashtable pRahuKalEnd, out Hashtable pGulikKalStart, out Hashtable pGulikKalEnd, out Hashtable pYamKalStart, out Hashtable pYamKalEnd)
		{
            var astro = new Astronomy();
			int dayIndex;
			double sunRise;
			// Gives the eighth of daylight where Rahu Kaal starts, indexed by the 1-based WeekDay
			// computed in the loop. Example: WeekDay 1 reads 7, which puts the period in the last
			// eighth of daylight.
			short[] rahuKaalPart = {2, 7, 1, 6, 4, 5, 3, 2};
			pDayArr = new Hashtable();
			pDay = new Hashtable();
			pSunRise = new Hashtable();
			pSunSet = new Hashtable();
			pDayDuration = new Hashtable();
			pRahuKalStart = new Hashtable();
			pRahuKalEnd = new Hashtable();
			pGulikKalStart = new Hashtable();
			pGulikKalEnd = new Hashtable();
			pYamKalStart = new Hashtable();
			pYamKalEnd = new Hashtable();
			double dayNumber = 0;
			try
			{
				astro.SetYearMonthLengths(piday.Year);
				int daysInMonth = astro.MonthLengths[piday.Month];
				// Counts piday and every later day of the month; for example, day 28 of a 31-day
				// month gives 4 iterations.
				int daysRemaining = daysInMonth - piday.Day + 1;
				// These shared settings are written before any Astronomy call in the loop.
				GlobalFunction.ActiveSet.OptSunRise = false;
				GlobalFunction.Lmt1 = 10964d;
				NoonTime.Hour = 12;
				NoonTime.Minute = 0;
				NoonTime.Second = 0;
				// OptCalculationMode is saved and forced to true for the whole loop, then put back
				// once all days are done.
				bool previousMode = GlobalFunction.OptCalculationMode;
				GlobalFunction.OptCalculationMode = true;
				double rahuEnd = 0;
				double rahuStart = 0;
				double yamEnd = 0;
				double yamStart = 0;
				double gulikEnd = 0;
				double gulikStart = 0;
				double dayDuration;
				for (dayIndex = 0; dayIndex <= daysRemaining - 1; dayIndex++)
				{
					// Day number for the current piday at the active set's TOB time. piday
					// advances one day at the end of each pass, so every pass works on the next
					// date.
					dayNumber = astro.Days(piday, GlobalFunction.ActiveSet.TOB);
					sunRise = astro.SunRise(dayNumber);
                    double sunSet = astro.SunSet(dayNumber);
					// Daylight length as the difference of two TimeNum values; every period below
					// is one eighth of it.
					dayDuration = astro.TimeNum(sunSet) - astro.TimeNum(sunRise);
					// Weekday 1..7: the day number is shifted by dZone/360 and reduced modulo 7,
					// and 1 is added before truncation to short.
					WeekDay = (short)(Astronomy.Modulo((dayNumber + GlobalFunction.ActiveSet.dZone/360d) - 1d, 7d) + 1d);
					// Worked example with dayDuration 12, so one part is 1.5. WeekDay 1 reads part
					// 7, so Rahu runs from sunrise + 10.5 to sunrise + 12. WeekDay 7 reads part 2,
					// giving sunrise + 3 to sunrise + 4.5.
					rahuStart = (((dayDuration/8d)*rahuKaalPart[WeekDay])) + astro.TimeNum(astro.SunRise(dayNumber));
					rahuEnd = rahuStart + (dayDuration/8d);
					// Gulika uses part 7 - WeekDay. With a part of 1.5, WeekDay 1 gives part 6
					// (sunrise + 9), and WeekDay 7 gives part 0, starting at sunrise.
					gulikStart = (dayDuration/8d)*(7 - WeekDay) + astro.TimeNum(astro.SunRise(dayNumber));
					gulikEnd = gulikStart + (dayDuration/8d);
					// Yama uses part (12 - WeekDay) mod 7. With a part of 1.5, WeekDay 1 gives
					// part 4 (sunrise + 6), and WeekDay 7 gives part 5 (sunrise + 7.5).
					yamStart = (dayDuration/8d)*((12 - WeekDay)%7) + astro.TimeNum(astro.SunRise(dayNumber));
					yamEnd = yamStart + (dayDuration/8d);
					// pDayArr keeps the day of month, and pDay keeps the weekday shifted down to
					// 0..6.
					pDayArr.Add(dayIndex, piday.Day);
					pDay.Add(dayIndex, WeekDay - 1);
					pSunRise.Add(dayIndex, sunRise);
					pSunSet.Add(dayIndex, sunSet);
					pDayDuration.Add(dayIndex, dayDuration);
					pRahuKalStart.Add(dayIndex, rahuStart);
					pRahuKalEnd.Add(dayIndex, rahuEnd);
					pGulikKalStart.Add(dayIndex, gulikStart);
					pGulikKalEnd.Add(dayIndex, gulikEnd);
					pYamKalStart.Add(dayIndex, yamStart);
					pYamKalEnd.Add(dayIndex, yamEnd);
					piday = astro.AddDays(piday, 1);
				}
				GlobalFunction.OptCalculationMode = previousMode;
			}
			catch (Exception)
			{
                
            }
		}

		/// <summary>
		/// Builds, for each day from piday to the month's end, the date string, a 0..6 weekday and
		/// twelve end times from AscendantSignEndHours, one per sign 1..12, all keyed by the
		/// zero-based day offset. The ayanamsa outputs are computed once, for the first day only.
		/// This method has no try block, so an exception reaches the caller.
		/// </summary>
		public void CallAscEndingReport(DtType piday, out Hashtable pDayArr, out Hashtable pDay, out Hashtable pRashiArr, out double pAyanDeg, out ushort pAyanIndex)
		{
            var astro = new Astronomy();
            pDay = new Hashtable();
			pDayArr = new Hashtable();
			pRashiArr = new Hashtable();
			var rashiDegrees = new double[12];
            var dayIndex = 0;
			double dayNumber = 0;
			astro.SetYearMonthLengths(piday.Year);
			int daysInMonth = astro.MonthLengths[piday.Month];
			int daysRemaining = (daysInMonth - piday.Day) + 1;
			GlobalFunction.ActiveSet.OptSunRise = false;
			GlobalFunction.Lmt1 = 10964d;
			NoonTime.Hour = 12;
			NoonTime.Minute = 0;
			NoonTime.Second = 0;
			bool previousMode = GlobalFunction.OptCalculationMode;
			GlobalFunction.OptCalculationMode = true;
			dayNumber = astro.Days(piday, GlobalFunction.ActiveSet.TOB);
			// pAyanIndex comes from the ayanamsa name, but the branch below tests
			// GlobalFunction.OptAyanamsaIndex. A value above 0 selects CalcCustomAyanamsa;
			// otherwise the standard ayanamsa plus nutation is used.
			pAyanIndex = astro.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);
			if (GlobalFunction.OptAyanamsaIndex > 0)
			{
				pAyanDeg = astro.CalcCustomAyanamsa(dayNumber, GlobalFunction.OptAyanamsaIndex);
			}
			else
			{
				pAyanDeg = astro.CalcAyanamsa(dayNumber) + astro.CalcNutation(dayNumber);
			}
			dayIndex = 0;
			while (dayIndex <= daysRemaining - 1)
			{
				dayNumber = astro.Days(piday, GlobalFunction.ActiveSet.TOB);
				// Here the weekday stays at 0..6, with no 1 added as in the Rahu Kaal report.
				WeekDay = (short)Astronomy.Modulo((dayNumber + ((double)GlobalFunction.ActiveSet.dZone/360d)) - 1d, 7d);
				pDayArr.Add(dayIndex, piday.DateToStr());
				pDay.Add(dayIndex, WeekDay);
				// A fresh array is made for each day because pRashiArr stores the array reference;
				// reusing one array would make every row show the last day's values.
				rashiDegrees = new double[12];
				for (int rashi = 0; rashi <= 11; rashi++)
				{
					// Sign numbers passed in are 1-based (rashi + 1), while the array slot is
					// 0-based.
					rashiDegrees[rashi] = astro.AscendantSignEndHours(piday, (ushort) (rashi + 1));
				}
				pRashiArr.Add(dayIndex, rashiDegrees);
				piday = astro.AddDays(piday, 1);
				dayIndex += 1;
			}
			GlobalFunction.OptCalculationMode = previousMode;
		}

		/// <summary>
		/// Builds tithi rows from piday to the end of its month and returns the number of rows
		/// written. Each day starts one row holding samvat, saka and month values for two schemes,
		/// plus the sunrise tithi and paksha, weekday, sun times, and the ayan, gola and season of
		/// the sun. Each extra tithi that starts before the next sunrise gets its own following
		/// row, which carries only day, weekday, tithi, paksha and ending. An exception ends the
		/// loop, and the count reached so far is returned.
		/// </summary>
		public int CallPanchang1Report(DtType piday, out Hashtable pDayArr, out Hashtable pDay, out Hashtable pSunRise, out Hashtable pSunSet, out Hashtable pPaksh, out Hashtable pTithi, out Hashtable pTithiEnding, out Hashtable pChSamvat, out Hashtable pChSaka, out Hashtable pChMah, out Hashtable pKSamvat, out Hashtable pKSaka, out Hashtable pKMah, out Hashtable pSeason, out Hashtable pGola, out Hashtable pAyan)
		{
            var astro = new Astronomy();
			double sunRise;
			double sunSet;
			short tithiIndex;
			short month;
			double value;
			double target;
			double newMoonTime;
			double sunInSign;
			double sunLongitude;
			double previousTithi;
		    double tithi;
			TmType noon = default(TmType);
			double dayNumber = 0;

			pDayArr = new Hashtable();
			pDay = new Hashtable();
			pSunRise = new Hashtable();
			pSunSet = new Hashtable();
			pPaksh = new Hashtable();
			pTithi = new Hashtable();
			pTithiEnding = new Hashtable();
			pChSamvat = new Hashtable();
			pChSaka = new Hashtable();
			pChMah = new Hashtable();
			pKSamvat = new Hashtable();
			pKSaka = new Hashtable();
			pKMah = new Hashtable();
			pSeason = new Hashtable();
			pGola = new Hashtable();
			pAyan = new Hashtable();
			int iteration;
			GlobalFunction.ActiveSet.OptSunRise = false;
			GlobalFunction.Lmt1 = 10964d;
			noon.Hour = 12;
			noon.Minute = 0;
			noon.Second = 0;
            int dayIndex;

			GlobalFunction.ActiveSet.OptSunRise = false;
			// row is the next free key across all days. savedRow is the first row of the current
			// day. nextRow is the last extra row created for a tithi boundary.
			var row = 0;
			var nextRow = 0;
			var savedRow = 0;
			int ayan;
			int gola;
			int season;
			try
			{
                astro.SetYearMonthLengths(piday.Year);
				int daysInMonth = astro.MonthLengths[piday.Month];
				int daysRemaining = daysInMonth - piday.Day + 1;
				for (dayIndex = 0; dayIndex < daysRemaining; dayIndex++)
				{
					// Each day is anchored at noon; sunrise is found from that day number, and
					// SunriseTime serves as the day's starting time.
					dayNumber = astro.Days(piday, noon);
                    SunriseTime = astro.SunRise(dayNumber);
					sunRise = SunriseTime;
					// End of the day's window: the sunrise computed from a point 1.5 after this
					// sunrise. Only transitions earlier than NextSunrise are reported for this
					// day.
					NextSunrise = astro.SunRise(SunriseTime + 1.5);
                    sunSet = astro.SunSet(SunriseTime);
					astro.TimeNum(sunSet);
					astro.TimeNum(sunRise);
					SunDeg = astro.CalcDegreePanchang(1, SunriseTime);
					MonDeg = astro.CalcDegreePanchang(2, SunriseTime);
					// The Moon-minus-Sun elongation in 12-degree steps gives a tithi index 0..29.
					// Example: elongation 100 gives index 8, TithiNumber 9 and paksha 0;
					// elongation 200 gives index 16, TithiNumber 2 and paksha 1.
					tithiIndex = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 12.0);
					TithiNumber = (short)(tithiIndex % 15 + 1);
					// Wrapped into (-180, 180] so the search below heads for the nearest
					// conjunction: a positive value moves back in time, a negative one moves
					// forward.
					value = Astronomy.Modulo(MonDeg - SunDeg, 360.0);
					if (value > 180.0)
					{
						value = value - 360.0;
					}
					newMoonTime = SunriseTime;
					for (iteration = 1; iteration <= 10; iteration++)
					{
						// Correction step assuming the elongation grows 360 degrees in 29.5 days;
						// for example, a value of 24 moves the estimate back by 24 * 29.5 / 360 =
						// 1.97. The loop stops after 10 passes or when the elongation is within
						// 0.0001 degree of zero.
						newMoonTime = newMoonTime - value * 29.5 / 360.0;
						SunDeg = astro.CalcDegreePanchang(1, newMoonTime);
						MonDeg = astro.CalcDegreePanchang(2, newMoonTime);
						value = MonDeg - SunDeg;
						if (value > 180.0)
						{
							value = value - 360.0;
						}
						else if (value < -180.0)
						{
							value = value + 360.0;
						}
						if (Math.Abs(value) < 0.0001)
						{
							break;
						}
					}
					// value becomes the Sun's sign index 0..11 at the conjunction found, and
					// sunInSign is the Sun's offset inside that sign.
					value = Math.Floor(SunDeg / 30.0);
					TithiRepeatFlag = 0;
					sunInSign = SunDeg - value * 30.0;
					// A second conjunction is sought only when the Sun is in the last 3 degrees of
					// its sign. Because target starts at 360, the first step moves back a full
					// 29.5, so the loop refines the preceding conjunction. If the Sun's sign there
					// equals value, TithiRepeatFlag is set to 1. value itself is not changed, so
					// the month index still uses the first conjunction.
					if (sunInSign > 27.0)
					{
						target = 360;
						for (iteration = 1; iteration <= 10; iteration++)
						{
							newMoonTime = newMoonTime - target * 29.5 / 360;
							SunDeg = astro.CalcDegreePanchang(1, newMoonTime);
							MonDeg = astro.CalcDegreePanchang(2, newMoonTime);
							target = MonDeg - SunDeg;
							if (target > 180.0)
							{
								target = target - 360.0;
							}
							else if (target < -180.0)
							{
								target = target + 360.0;
							}
							if (Math.Abs(target) < 0.0001)
							{
								break;
							}
						}
						target = Math.Floor(SunDeg / 30.0);
						if (value == target)
						{
							TithiRepeatFlag = 1;
						}
					}
					PakshaIndex = (short)Math.Floor(tithiIndex / 15.0);
					// Month index from the Sun's sign at the conjunction: (value + 1) mod 12, then
					// 1 is added below, and the table stores the result minus 1. Example: sign 11
					// gives 0 before the increment, so pChMah stores 0.
					ChandraMonthIndex = (short)((value + 1.0) % 12.0);
					month = (short)piday.Month;
					// CallForSamvat writes the SamvatYear field, and the saka year is then taken
					// as SamvatYear - 135.
					CallForSamvat(piday, out SamvatYear);
					ChandraMonthIndex += 1;
					PakshaIndex += 1;
					SakaYear = SamvatYear - 135;
					SunDeg = astro.CalcDegreePanchang(1, SunriseTime);
					MonDeg = astro.CalcDegreePanchang(2, SunriseTime);
					// The search is repeated, but the starting elongation is taken in 0..360
					// without wrapping, so the first step always moves backward; for example, 300
					// degrees moves back 24.58. Later passes wrap to (-180, 180] and converge from
					// there.
					value = Astronomy.Modulo(MonDeg - SunDeg, 360.0);
					newMoonTime = SunriseTime;
					for (iteration = 1; iteration <= 10; iteration++)
					{
						newMoonTime = newMoonTime - value * 29.5 / 360.0;
						SunDeg = astro.CalcDegreePanchang(1, newMoonTime);
						MonDeg = astro.CalcDegreePanchang(2, newMoonTime);
						value = MonDeg - SunDeg;
						if (value > 180.0)
						{
							value = value - 360.0;
						}
						else if (value < -180.0)
						{
							value = value + 360.0;
						}
						if (Math.Abs(value) < 0.0001)
						{
							break;
						}
					}
					value = Math.Floor(SunDeg / 30.0);
					TithiRepeatFlag = 0;
					sunInSign = SunDeg - value * 30.0;
					if (sunInSign > 27.0)
					{
						target = 360;
						for (iteration = 1; iteration <= 10; iteration++)
						{
							newMoonTime = newMoonTime - target * 29.5 / 360;
							SunDeg = astro.CalcDegreePanchang(1, newMoonTime);
							MonDeg = astro.CalcDegreePanchang(2, newMoonTime);
							target = MonDeg - SunDeg;
							if (target > 180.0)
							{
								target = target - 360.0;
							}
							else if (target < -180.0)
							{
								target = target + 360.0;
							}
							if (Math.Abs(target) < 0.0001)
							{
								break;
							}
						}
						target = Math.Floor(SunDeg / 30.0);
						if (value == target)
						{
							TithiRepeatFlag = 1;
						}
					}
					KaliPakshaIndex = (short)Math.Floor(tithiIndex / 15.0);
					spareShort2 = (short)((value + 1.0) % 12.0);
					month = (short)piday.Month;
					// Example: year 2020 gives KaliYear 2076, or 2077 in the case below, and
					// KaliSakaYear is 135 less.
					KaliYear = piday.Year + 56;
					// spareShort2 is still 0..11 here. The year steps up only for months 7..12 combined
					// with spareShort2 7..11.
					if (month > 6 && spareShort2 > 6)
					{
						KaliYear += 1;
					}
					spareShort2 += 1;
					KaliPakshaIndex += 1;
					KaliSakaYear = KaliYear - 135;
					// Weekday 0..6 from the sunrise time shifted by dZone/360; unlike the Rahu
					// Kaal report, no 1 is added.
					WeekDay = (short)Astronomy.Modulo((SunriseTime + ((double)GlobalFunction.ActiveSet.dZone/360d)) - 1.0, 7.0);
					pChSamvat.Add(row, SamvatYear);
					pChSaka.Add(row, SakaYear);
					pChMah.Add(row, ChandraMonthIndex - 1);
					pKSamvat.Add(row, KaliYear);
					pKSaka.Add(row, KaliSakaYear);
					pKMah.Add(row, spareShort2 - 1);
					pTithi.Add(row, TithiNumber);
					pDayArr.Add(row, piday.Day);
					pSunRise.Add(row, sunRise);
					pSunSet.Add(row, sunSet);
					pDay.Add(row, WeekDay);
					TithiStartTime = SunriseTime;
					// Sun longitude at the noon day number, with the active set's Dayan added and
					// reduced to 0..360. The + 1.0 - 1.0 in the next lines cancel out. Example:
					// 100 degrees gives ayan floor(190/180) = 1, gola 0 and season floor(190/60) =
					// 3; 300 degrees gives ayan 0, gola 1 and season 0.
					sunLongitude = Astronomy.Modulo(astro.CalcDegreePanchang(1, dayNumber) + GlobalFunction.ActiveSet.Dayan, 360.0);
					ayan = Convert.ToInt32(Math.Floor(Astronomy.Modulo(sunLongitude + 90.0, 360.0) / 180.0 + 1.0 - 1.0));
					gola = Convert.ToInt32(Math.Floor(sunLongitude / 180.0 + 1.0 - 1.0));
					season = Convert.ToInt32(Math.Floor(Astronomy.Modulo(sunLongitude + 90.0, 360.0) / 60.0 + 1.0 - 1.0));
					pAyan.Add(row, ayan);
					pGola.Add(row, gola);
					pSeason.Add(row, season);
					// Next tithi boundary: index (tithiIndex + 1) mod 30, at target * 12 degrees
					// of elongation; index 29 wraps to 0, the 0-degree boundary. The search result
					// is compared with NextSunrise to decide whether the tithi ends within this
					// day.
					target = Astronomy.Modulo(tithiIndex + 1.0, 30.0);
					value = CalculateTransit(TithiStartTime, target * 12.0, 3, 1);
					TithiStartTime = BdltoDou(ref value);
					pPaksh.Add(row, PakshaIndex - 1);
					// savedRow keeps the day's first row so the row cursor can be put back after
					// extra rows are written.
					savedRow = row;
					if (value < NextSunrise)
					{
						// Each pass records the ending at the current row, moves SunriseTime to
						// that transition so the next search starts there, and looks for the
						// following boundary. Another boundary before NextSunrise opens the next
						// row, holding the tithi that began at the previous ending. For example,
						// with tithiIndex 8 the first ending starts index 9, so the new row holds
						// tithi 9 % 15 + 1 = 10.
						while (true)
						{
							AscdeltoDou(ref TithiStartTime);
							pTithiEnding.Add(row, TithiStartTime);
							SunriseTime = value;
							previousTithi = target;
							target = Astronomy.Modulo(target + 1.0, 30.0);
							value = CalculateTransit(SunriseTime, target * 12.0, 3, 1);
							TithiStartTime = BdltoDou(ref value);
							if (!(value < NextSunrise))
							{
								break;
							}
							nextRow = row + 1;
							row += 1;
							// Extra rows get the day and weekday only once; the other day-level
							// tables have no entry for these keys.
							if (!pDayArr.Contains(row))
							{
								pDayArr.Add(row, piday.Day);
								pDay.Add(row, WeekDay);
							}
							tithi = (short)(previousTithi % 15.0 + 1.0);
							PakshaIndex = (short)Math.Floor(previousTithi / 15.0);
							PakshaIndex += 1;
							pTithi.Add(row, tithi);
							pPaksh.Add(row, PakshaIndex - 1);
						}
					}
					else
					{
						// An ending of 0 marks a tithi that runs past the next sunrise.
						pTithiEnding.Add(row, 0);
					}
					// The cursor goes back to the day's first row. If extra rows were made, it
					// then jumps to nextRow, and one more step gives the next day's first row.
					row = savedRow;
					piday = astro.AddDays(piday, 1);
					if (nextRow > row)
					{
						row = nextRow;
					}
					row += 1;
				}
			}
			catch (Exception)
			{
            }
			// After a complete run, this is one more than the highest key used.
			return row;
		}

		/// <summary>
		/// Extends the single-tithi report with daylight length, moon rise and set strings, and
		/// nakshatra, yoga, karan and Moon sign with their ending times, all keyed by the same row
		/// numbering. Tithi, nakshatra and yoga may each add extra rows after the day's first row.
		/// Each of these searches starts again from savedRow, so they share keys, and the cursor
		/// then moves past nextRow, the row last created by any of them. Karan and sign get a
		/// single ending per day, on the first row.
		/// </summary>
		public int CallPanchang2Report(DtType piday, out Hashtable pDayArr, out Hashtable pDay, out Hashtable pSunRise, out Hashtable pSunSet, out Hashtable pDayDuration, out Hashtable pPaksh, out Hashtable pTithi, out Hashtable pTithiEnding, out Hashtable pNakshatra, out Hashtable pNEnding, out Hashtable pYoga, out Hashtable pYEnding, out Hashtable pKaran, out Hashtable pKEnding, out Hashtable pRashi, out Hashtable pREnding, out Hashtable pChSamvat, out Hashtable pChSaka, out Hashtable pChMah, out Hashtable pKSamvat, out Hashtable pKSaka, out Hashtable pKMah, out Hashtable pSeason, out Hashtable pGola, out Hashtable pAyan, out Hashtable pMoonRise, out Hashtable pMoonSet)
		{
            var astro = new Astronomy();
            int iteration;
			int dayIndex;
			string moonRise = String.Empty;
			string moonSet = String.Empty;
			TmType noon = default(TmType);
			noon.Hour = 12;
			noon.Minute = 0;
			noon.Second = 0;
			pDayArr = new Hashtable();
			pDay = new Hashtable();
			pSunRise = new Hashtable();
			pSunSet = new Hashtable();
			pDayDuration = new Hashtable();
			pPaksh = new Hashtable();
			pTithi = new Hashtable();
			pTithiEnding = new Hashtable();
			pNakshatra = new Hashtable();
			pNEnding = new Hashtable();
			pYoga = new Hashtable();
			pYEnding = new Hashtable();
			pKaran = new Hashtable();
			pKEnding = new Hashtable();
			pRashi = new Hashtable();
			pREnding = new Hashtable();
			pChSamvat = new Hashtable();
			pChSaka = new Hashtable();
			pChMah = new Hashtable();
			pKSamvat = new Hashtable();
			pKSaka = new Hashtable();
			pKMah = new Hashtable();
			pSeason = new Hashtable();
			pGola = new Hashtable();
			pAyan = new Hashtable();
			pMoonRise = new Hashtable();
			pMoonSet = new Hashtable();
			short karanIndex;
			double sunRise;
			double sunSet;
			double dayDuration;
			short tithiIndex;
			short nakshatraIndex;
			short yogaIndex;
			short month;
			double value;
			double target;
			double newMoonTime;
			double sunInSign;
		    double dayNumber = 0;
			GlobalFunction.ActiveSet.OptSunRise = false;
			GlobalFunction.Lmt1 = 10964d;
			GlobalFunction.ActiveSet.OptSunRise = false;
			var row = 0;
			var nextRow = 0;
			var savedRow = 0;
			double sunLongitude;
			double previousTithi;
			double tithi;
			int ayan;
			int gola;
			int season;
            try
			{
                astro.SetYearMonthLengths(piday.Year);
				int daysInMonth = astro.MonthLengths[piday.Month];
				int daysRemaining = daysInMonth - piday.Day + 1;
				for (dayIndex = 0; dayIndex < daysRemaining; dayIndex++)
				{
					dayNumber = astro.Days(piday, noon);
                    SunriseTime = astro.SunRise(dayNumber);
					sunRise = SunriseTime;
					NextSunrise = astro.SunRise(SunriseTime + 1.5);
                    sunSet = astro.SunSet(SunriseTime);
					dayDuration = astro.TimeNum(sunSet) - astro.TimeNum(sunRise);
					SunDeg = astro.CalcDegreePanchang(1, SunriseTime);
					MonDeg = astro.CalcDegreePanchang(2, SunriseTime);
					tithiIndex = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 12.0);
					// Moon longitude in 40/3-degree steps gives nakshatra index 0..26, and Moon
					// plus Sun gives the yoga index the same way. Example: Moon at 100 degrees
					// gives 300/40 = 7.5, so index 7 and NakshatraIndex 8.
					nakshatraIndex = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360.0) * 3.0 / 40.0);
					yogaIndex = (short)Math.Floor(Astronomy.Modulo(MonDeg + SunDeg, 360.0) * 3.0 / 40.0);
					karanIndex = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 6.0);
					TithiNumber = (short)(tithiIndex % 15 + 1);
					// Wraps so that an index of 26 becomes 27 instead of 0.
					NakshatraIndex = (short)Astronomy.Modulo(nakshatraIndex + 1.0, 27.0);
					if (NakshatraIndex == 0)
					{
						NakshatraIndex = 27;
					}
					YogaIndex = (short)(yogaIndex + 1);
					// 1-based Moon sign from 30-degree steps of Moon longitude.
					RashiNumber = (short)Math.Floor(MonDeg / 30.0) + 1;
					// Maps the 0..59 half-tithi index k to a 0..10 karan slot: 0 becomes 10,
					// 57..59 become 7..9, and 1..56 cycle through 0..6 via (k - 1) mod 7.
					// KaranIndex then adds 1. Example: k 0 gives 11, k 57 gives 8, and k 8 and k
					// 15 both give 1.
					if (karanIndex == 0)
					{
						karanIndex = 10;
					}
					else if (karanIndex > 56)
					{
						karanIndex = (short)(karanIndex - 50);
					}
					else
					{
						karanIndex = (short)((karanIndex - 1) % 7);
					}
					KaranIndex = (short)(karanIndex + 1);
					// Same mapping for the following half-tithi, with 59 wrapping to 0.
					karanIndex = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 6.0);
					karanIndex = (short)((karanIndex + 1) % 60);
					if (karanIndex == 0)
					{
						karanIndex = 10;
					}
					else if (karanIndex > 56)
					{
						karanIndex = (short)(karanIndex - 50);
					}
					else
					{
						karanIndex = (short)((karanIndex - 1) % 7);
					}
					KaranNextIndex = (short)(karanIndex + 1);
					// The raw 0..59 index is restored because the karan ending search below needs
					// it, not the mapped slot.
					karanIndex = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 6.0);
					value = Astronomy.Modulo(MonDeg - SunDeg, 360.0);
					if (value > 180.0)
					{
						value = value - 360.0;
					}
					newMoonTime = SunriseTime;
					for (iteration = 1; iteration <= 10; iteration++)
					{
						newMoonTime = newMoonTime - value * 29.5 / 360.0;
						SunDeg = astro.CalcDegreePanchang(1, newMoonTime);
						MonDeg = astro.CalcDegreePanchang(2, newMoonTime);
						value = MonDeg - SunDeg;
						if (value > 180.0)
						{
							value = value - 360.0;
						}
						else if (value < -180.0)
						{
							value = value + 360.0;
						}
						if (Math.Abs(value) < 0.0001)
						{
							break;
						}
					}
					value = Math.Floor(SunDeg / 30.0);
					TithiRepeatFlag = 0;
					sunInSign = SunDeg - value * 30.0;
					if (sunInSign > 27.0)
					{
						target = 360;
						for (iteration = 1; iteration <= 10; iteration++)
						{
							newMoonTime = newMoonTime - target * 29.5 / 360;
							SunDeg = astro.CalcDegreePanchang(1, newMoonTime);
							MonDeg = astro.CalcDegreePanchang(2, newMoonTime);
							target = MonDeg - SunDeg;
							if (target > 180.0)
							{
								target = target - 360.0;
							}
							else if (target < -180.0)
							{
								target = target + 360.0;
							}
							if (Math.Abs(target) < 0.0001)
							{
								break;
							}
						}
						target = Math.Floor(SunDeg / 30.0);
						if (value == target)
						{
							TithiRepeatFlag = 1;
						}
					}
					PakshaIndex = (short)Math.Floor(tithiIndex / 15.0);
					ChandraMonthIndex = (short)((value + 1.0) % 12.0);
					month = (short)piday.Month;
					CallForSamvat(piday, out SamvatYear);
					ChandraMonthIndex += 1;
					PakshaIndex += 1;
					SakaYear = SamvatYear - 135;
					SunDeg = astro.CalcDegreePanchang(1, SunriseTime);
					MonDeg = astro.CalcDegreePanchang(2, SunriseTime);
					value = Astronomy.Modulo(MonDeg - SunDeg, 360.0);
					newMoonTime = SunriseTime;
					for (iteration = 1; iteration <= 10; iteration++)
					{
						newMoonTime = newMoonTime - value * 29.5 / 360.0;
						SunDeg = astro.CalcDegreePanchang(1, newMoonTime);
						MonDeg = astro.CalcDegreePanchang(2, newMoonTime);
						value = MonDeg - SunDeg;
						if (value > 180.0)
						{
							value = value - 360.0;
						}
						else if (value < -180.0)
						{
							value = value + 360.0;
						}
						if (Math.Abs(value) < 0.0001)
						{
							break;
						}
					}
					value = Math.Floor(SunDeg / 30.0);
					TithiRepeatFlag = 0;
					sunInSign = SunDeg - value * 30.0;
					if (sunInSign > 27.0)
					{
						target = 360;
						for (iteration = 1; iteration <= 10; iteration++)
						{
							newMoonTime = newMoonTime - target * 29.5 / 360;
							SunDeg = astro.CalcDegreePanchang(1, newMoonTime);
							MonDeg = astro.CalcDegreePanchang(2, newMoonTime);
							target = MonDeg - SunDeg;
							if (target > 180.0)
							{
								target = target - 360.0;
							}
							else if (target < -180.0)
							{
								target = target + 360.0;
							}
							if (Math.Abs(target) < 0.0001)
							{
								break;
							}
						}
						target = Math.Floor(SunDeg / 30.0);
						if (value == target)
						{
							TithiRepeatFlag = 1;
						}
					}
					KaliPakshaIndex = (short)Math.Floor(tithiIndex / 15.0);
					spareShort2 = (short)((value + 1.0) % 12.0);
					month = (short)piday.Month;
					KaliYear = piday.Year + 56;
					if (month > 6 && spareShort2 > 6)
					{
						KaliYear += 1;
					}
					spareShort2 += 1;
					KaliPakshaIndex += 1;
					KaliSakaYear = KaliYear - 135;
					WeekDay = (short)Astronomy.Modulo((SunriseTime + ((double)GlobalFunction.ActiveSet.dZone/360d)) - 1.0, 7.0);
					pChSamvat.Add(row, SamvatYear);
					pChSaka.Add(row, SakaYear);
					pChMah.Add(row, ChandraMonthIndex - 1);
					pKSamvat.Add(row, KaliYear);
					pKSaka.Add(row, KaliSakaYear);
					pKMah.Add(row, spareShort2 - 1);
					pTithi.Add(row, TithiNumber);
					pDayArr.Add(row, piday.Day);
					pSunRise.Add(row, sunRise);
					pSunSet.Add(row, sunSet);
					pDay.Add(row, WeekDay);
					pDayDuration.Add(row, dayDuration);
					// Fills the moonRise and moonSet strings for piday at the active set's
					// latitude and longitude; these two tables get only the day's first row.
					astro.CalculateSunTimes(GlobalFunction.ActiveSet.Latitude, GlobalFunction.ActiveSet.Longitude, piday, ref moonRise, ref moonSet);
					pMoonRise.Add(row, moonRise);
					pMoonSet.Add(row, moonSet);
					TithiStartTime = SunriseTime;
					// Every element searches from this day's sunrise, except the sign search,
					// which starts 0.00001 earlier.
					NakshatraStartTime = SunriseTime;
					YogaStartTime = SunriseTime;
					KaranStartTime = SunriseTime;
					RashiStartTime = SunriseTime - 1E-05;
					sunLongitude = Astronomy.Modulo(astro.CalcDegreePanchang(1, dayNumber) + GlobalFunction.ActiveSet.Dayan, 360.0);
					ayan = Convert.ToInt32(Math.Floor(Astronomy.Modulo(sunLongitude + 90.0, 360.0) / 180.0 + 1.0 - 1.0));
					gola = Convert.ToInt32(Math.Floor(sunLongitude / 180.0 + 1.0 - 1.0));
					season = Convert.ToInt32(Math.Floor(Astronomy.Modulo(sunLongitude + 90.0, 360.0) / 60.0 + 1.0 - 1.0));
					pAyan.Add(row, ayan);
					pGola.Add(row, gola);
					pSeason.Add(row, season);
					// Same tithi ending search and extra-row handling as in CallPanchang1Report.
					target = Astronomy.Modulo(tithiIndex + 1.0, 30.0);
					value = CalculateTransit(TithiStartTime, target * 12.0, 3, 1);
					TithiStartTime = BdltoDou(ref value);
					pPaksh.Add(row, PakshaIndex - 1);
					savedRow = row;
					if (value < NextSunrise)
					{
						while (true)
						{
							AscdeltoDou(ref TithiStartTime);
							pTithiEnding.Add(row, TithiStartTime);
							SunriseTime = value;
							previousTithi = target;
							target = Astronomy.Modulo(target + 1.0, 30.0);
							value = CalculateTransit(SunriseTime, target * 12.0, 3, 1);
							TithiStartTime = BdltoDou(ref value);
							if (!(value < NextSunrise))
							{
								break;
							}
							nextRow = row + 1;
							row += 1;
							if (!pDayArr.Contains(row))
							{
								pDayArr.Add(row, piday.Day);
								pDay.Add(row, WeekDay);
							}
							tithi = (short) (previousTithi%15.0 + 1.0);
							PakshaIndex = (short)Math.Floor(previousTithi / 15.0);
							PakshaIndex += 1;
							pTithi.Add(row, tithi);
							pPaksh.Add(row, PakshaIndex - 1);
						}
					}
					else
					{
						pTithiEnding.Add(row, 0);
					}
					// Nakshatra rows restart at the day's first row, so an extra nakshatra can
					// share a key with an extra tithi.
					row = savedRow;
					pNakshatra.Add(row, NakshatraIndex - 1);
					// Next nakshatra boundary at target * 40/3 degrees of Moon longitude. In the
					// loop, the table gets NakshatraIndex - 1, so it stays 0-based: a new row
					// holds the nakshatra that began at the previous ending. A target of 0 becomes
					// 27, so 26 is stored.
					target = Astronomy.Modulo(nakshatraIndex + 1.0, 27.0);
					value = CalculateTransit(NakshatraStartTime, target * 40.0 / 3.0, 2, 1);
					NakshatraStartTime = BdltoDou(ref value);
					savedRow = row;
					if (value < NextSunrise)
					{
						while (true)
						{
							AscdeltoDou(ref NakshatraStartTime);
							pNEnding.Add(row, NakshatraStartTime);
							SunriseTime = value;
							target = Astronomy.Modulo(target + 1.0, 27.0);
							NakshatraIndex = (short)target;
							if (NakshatraIndex == 0)
							{
								NakshatraIndex = 27;
							}
							value = CalculateTransit(SunriseTime, target * 40.0 / 3.0, 2, 1);
							NakshatraStartTime = BdltoDou(ref value);
							if (!(value < NextSunrise))
							{
								break;
							}
							nextRow = row + 1;
							row += 1;
							if (!pDayArr.Contains(row))
							{
								pDayArr.Add(row, piday.Day);
								pDay.Add(row, WeekDay);
							}
							pNakshatra.Add(row, NakshatraIndex - 1);
						}
					}
					else
					{
						pNEnding.Add(row, 0);
					}
					row = savedRow;
					// Yoga is searched on Moon plus Sun with selector 4. The first row stores
					// (yogaIndex + 1) mod 27 - 1, with 0 mapped to 27, so yogaIndex 26 is stored
					// as 26.
					target = Astronomy.Modulo(yogaIndex + 1.0, 27.0);
					value = CalculateTransit(YogaStartTime, target * 40.0 / 3.0, 4, 1);
					YogaStartTime = BdltoDou(ref value);
					YogaIndex = (short)target;
					if (YogaIndex == 0)
					{
						YogaIndex = 27;
					}
					pYoga.Add(row, YogaIndex - 1);
					savedRow = row;
					if (value < NextSunrise)
					{
						while (true)
						{
							AscdeltoDou(ref YogaStartTime);
							pYEnding.Add(row, YogaStartTime);
							SunriseTime = value;
							target = Astronomy.Modulo(target + 1.0, 27.0);
							value = CalculateTransit(SunriseTime, target * 40.0 / 3.0, 4, 1);
							YogaStartTime = BdltoDou(ref value);
							if (!(value < NextSunrise))
							{
								break;
							}
							nextRow = row + 1;
							row += 1;
							if (!pDayArr.Contains(row))
							{
								pDayArr.Add(row, piday.Day);
								pDay.Add(row, WeekDay);
							}
							YogaIndex = (short)target;
							if (YogaIndex == 0)
							{
								YogaIndex = 27;
							}
							pYoga.Add(row, YogaIndex - 1);
						}
					}
					else
					{
						pYEnding.Add(row, 0);
					}
					row = savedRow;
					// Checks only the next karan boundary, at 6-degree elongation steps, so
					// pKEnding holds a single ending per day. pKaran stores the mapped slot as
					// 0..10.
					target = Astronomy.Modulo(karanIndex + 1.0, 60.0);
					value = CalculateTransit(KaranStartTime, target * 6.0, 3, 1);
					KaranStartTime = BdltoDou(ref value);
					pKaran.Add(row, KaranIndex - 1);
					if (value < NextSunrise)
					{
						AscdeltoDou(ref KaranStartTime);
						// The Contains check lets an existing key be overwritten instead of making
						// Add throw.
						if (!pKEnding.Contains(row))
						{
							pKEnding.Add(row, KaranStartTime);
						}
						else
						{
							pKEnding[row] = KaranStartTime;
						}
					}
					else
					{
						pKEnding.Add(row, 0);
					}
					// Next Moon sign boundary at (RashiNumber mod 12) * 30 degrees, so sign 12
					// targets 0. If it is crossed before the next sunrise, pRashi stores the
					// 0-based next sign; otherwise it stores the 0-based current one. For example,
					// RashiNumber 4 stores 4 or 3.
					target = Astronomy.Modulo(RashiNumber, 12.0);
					value = CalculateTransit(RashiStartTime, target * 30.0, 2, 1);
					RashiStartTime = BdltoDou(ref value);
					int rashi = 0;
					if (value < NextSunrise)
					{
						rashi = RashiNumber%12;
					}
					else
					{
						rashi = RashiNumber - 1;
					}
					pRashi.Add(row, rashi);
					if (value < NextSunrise)
					{
						AscdeltoDou(ref RashiStartTime);
						pREnding.Add(row, RashiStartTime);
					}
					else
					{
						pREnding.Add(row, 0);
					}
					// Moves to the next date; the row cursor skips past nextRow when it lies
					// beyond this day's first row.
					piday = astro.AddDays(piday, 1);
					if (nextRow > row)
					{
						row = nextRow;
					}
					row += 1;
				}
			}
			catch (Exception)
			{
			}
			return row;
		}
	}
}

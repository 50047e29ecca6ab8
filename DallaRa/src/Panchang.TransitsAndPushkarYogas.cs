/*
 * Finds the days on which a chosen body's longitude crosses the boundaries of a given division of
 * the zodiac between two day numbers, along with its station days. It also builds day-by-day
 * reports: rise and set from combustion, Dwipushkar and Tripushkar yoga intervals, and Gand Mool
 * nakshatra changes. GetPlanetTransits and GetPlanetTransitsAlt send bodies below 3 to
 * GetDirectTransits, and bodies 8 and 9 to GetRetrogradeTransits when GlobalFunction.OptRahu is
 * false. Every other body is searched station by station, refining each crossing between
 * consecutive stations. Results come back as Hashtables keyed by consecutive int indexes, with
 * parallel tables for days, degrees, flags or times. The report methods write shared state as they
 * go: Panchang fields such as sunRiseTime, nextSunRiseTime, MonDeg and SunDeg, the static
 * nakshatraEndTime, and GlobalFunction.Lmt1 and ActiveSet.OptSunRise.
 */
using System;
using System.Collections;

namespace DallaRa
{

public partial class Panchang
{
	/// <summary>
	/// Returns the number of events found; key i of transitDays, transitDegrees and transitFlags
	/// describes one event. Flags are 1 for each GetDirectTransits crossing and 0 for each
	/// GetRetrogradeTransits crossing. In the station search, a crossing is flagged with its
	/// direction byte and a station with 2 or 3. When nothing is found, transitDegrees still gets
	/// key 0 holding the last longitude reached, while transitDays and transitFlags stay empty, so
	/// callers must go by the returned count.
	/// </summary>
	private int GetPlanetTransits(byte planet, double endDayNum, double dayNum, out System.Collections.Hashtable transitDays, out System.Collections.Hashtable transitDegrees, out System.Collections.Hashtable transitFlags, bool addStations, byte division)
	{
		Astronomy astro = new Astronomy();
		byte planetNo = planet;
		double speed = 0d;
		double transitDay = dayNum;
		double stationDay = 0d;
		double stationDeg = 0d;
		double prevDeg = 0d;
		transitDegrees = new System.Collections.Hashtable();
		transitFlags = new System.Collections.Hashtable();
		transitDays = new System.Collections.Hashtable();
		int retroMode = 1;
		int count = 0;
		int i;
		// Bodies 0 to 2 get no station search at all: every crossing from GetDirectTransits is
		// flagged 1.
		if (planetNo < 3)
		{
			count = this.GetDirectTransits(planetNo, endDayNum, dayNum, ref transitDays, ref transitDegrees, division);
			for (i = 0; i < count; i++)
			{
				transitFlags.Add(i, 1);
			}
			return count;
		}
		int j;
		// For 8 and 9 the station search below is used only when OptRahu is set; otherwise every
		// crossing comes from GetRetrogradeTransits and is flagged 0.
		if (planetNo == 8 || planetNo == 9)
		{
			if (!GlobalFunction.OptRahu)
			{
				count = this.GetRetrogradeTransits(planetNo, endDayNum, dayNum, ref transitDays, ref transitDegrees, division);
				for (j = 0; j < count; j++)
				{
					transitFlags.Add(j, 0);
				}
				return count;
			}
		}
		// The sign of speed returned here decides which way the search degree is nudged below; the
		// ayanamsa correction is applied only when OptAyanamsaIndex is above 0.
		double degree = GlobalFunction.SwissEph.CalcPlanetDegreeRetro(transitDay + GlobalFunction.DayOffset, planetNo, ref speed, retroMode, GlobalFunction.OptRahu);
		if (GlobalFunction.OptAyanamsaIndex > 0)
		{
			degree = degree + astro.CalcAyanamsa(transitDay) + astro.CalcNutation(transitDay) - astro.CalcCustomAyanamsa(transitDay, GlobalFunction.OptAyanamsaIndex);
		}
		byte direction = 0;
		// The loop asks for a station at dayNum + 1, so stepping back one day here makes the first
		// station search start on the requested day itself.
		dayNum--;
		prevDeg = degree;
		// Shifts the search degree one degree against the sign of speed before DivisionEnd or
		// DivisionStart picks the first boundary. For example, 100.5 becomes 99.5 with positive
		// speed and 101.5 with negative speed; prevDeg keeps the unshifted value.
		if (speed < 0d)
		{
			degree = Astronomy.Modulo(degree + 1d, 360d);
		}
		else
		{
			degree = Astronomy.Modulo(degree - 1d, 360d);
		}
		// Each pass finds the next station after dayNum, records what lies between the current
		// start point and that station, then moves to the station. A station day at or past
		// endDayNum therefore ends the loop.
		while (dayNum < endDayNum)
		{
			astro.FindStationLongStep(planetNo, dayNum + 1d, ref direction, ref stationDay, ref stationDeg);
			// With addStations and division above 2, only stations are listed and no boundary
			// crossings. direction is toggled after the station is stored so the flag follows the
			// rule used below: a search direction of 1 gives 2 and a direction of 0 gives 3. The
			// toggled value is what the next FindStationLongStep call receives by ref.
			if (addStations && division > 2)
			{
				if (!transitDegrees.Contains(count))
				{
					transitDegrees.Add(count, stationDeg);
				}
				else
				{
					transitDegrees[count] = stationDeg;
				}
				if (!transitDays.Contains(count))
				{
					transitDays.Add(count, stationDay);
				}
				else
				{
					transitDays[count] = stationDay;
				}
				if (direction == 0)
				{
					direction = 1;
				}
				else
				{
					direction = 0;
				}
				if (!transitFlags.Contains(count))
				{
					transitFlags.Add(count, (int)(direction + 2));
				}
				else
				{
					transitFlags[count] = (int)(direction + 2);
				}
				prevDeg = stationDeg;
				dayNum = stationDay;
				count++;
			}
			else
			{
				// In the direction 1 branch, boundaries come from DivisionEnd and must lie above
				// prevDeg and below stationDeg, and crossings are flagged 1. The other branch uses
				// DivisionStart and the reverse test, and flags crossings 0.
				if (direction == 1)
				{
					degree = astro.DivisionEnd(degree, division);
					// Continues while the boundary lies ahead of prevDeg and short of stationDeg
					// in increasing longitude, with the ±180 tests handling the wrap at 360. For
					// example, prevDeg 358, boundary 0 and stationDeg 5 give differences 358 and
					// 5, both accepted. For bodies 3 and 6 the loop also continues while the
					// station is more than 90 days after the last transit day, whatever the
					// boundary's position.
					while (dayNum < endDayNum && ((((stationDeg - degree > 0d && stationDeg - degree < 180d) || stationDeg - degree < -180d) && ((prevDeg - degree < 0d && prevDeg - degree > -180d) || prevDeg - degree > 180d)) || ((planetNo == 3 || planetNo == 6) && stationDay - transitDay > 90d)))
					{
						// Writes into transitDay the day the target degree is crossed, searching
						// between the pair dayNum/prevDeg and stationDay/stationDeg.
						astro.RefineTransitTime(dayNum, prevDeg, stationDay, stationDeg, ref transitDay, degree, planetNo);
						if (!transitDegrees.Contains(count))
						{
							transitDegrees.Add(count, degree);
						}
						else
						{
							transitDegrees[count] = degree;
						}
						if (!transitDays.Contains(count))
						{
							transitDays.Add(count, transitDay);
						}
						else
						{
							transitDays[count] = transitDay;
						}
						if (!transitFlags.Contains(count))
						{
							transitFlags.Add(count, direction);
						}
						else
						{
							transitFlags[count] = direction;
						}
						// Only for bodies 3 and 6 does the start point advance to each crossing;
						// for the others every refinement in this stretch starts from the same
						// prevDeg and dayNum.
						if (planetNo == 3 || planetNo == 6)
						{
							prevDeg = degree;
							dayNum = transitDay;
						}
						count++;
						// Steps to the next boundary beyond the one just stored; the loop test
						// then decides whether it still falls before the station.
						degree = astro.DivisionEnd(degree, division);
						// Only bodies 3 and 6 move dayNum inside this loop, so only they can leave
						// it through this test.
						if (dayNum >= endDayNum)
						{
							break;
						}
					}
					// The station that closes an increasing stretch is stored with flag 2 when
					// addStations is set.
					if (dayNum < endDayNum && addStations)
					{
						if (!transitDegrees.Contains(count))
						{
							transitDegrees.Add(count, stationDeg);
						}
						else
						{
							transitDegrees[count] = stationDeg;
						}
						if (!transitDays.Contains(count))
						{
							transitDays.Add(count, stationDay);
						}
						else
						{
							transitDays[count] = stationDay;
						}
						if (!transitFlags.Contains(count))
						{
							transitFlags.Add(count, 2);
						}
						else
						{
							transitFlags[count] = 2;
						}
						count++;
					}
				}
				else
				{
					degree = astro.DivisionStart(degree, division);
					// Mirror of the increasing case: the boundary must lie below prevDeg and above
					// stationDeg. For example, prevDeg 2, boundary 0 and stationDeg 355 give
					// differences 2 and 355, both accepted.
					while (dayNum < endDayNum && (((stationDeg - degree < 0d && stationDeg - degree > -180d) || stationDeg - degree > 180d) && ((prevDeg - degree > 0d && prevDeg - degree < 180d) || prevDeg - degree < -180d)))
					{
						astro.RefineTransitTime(dayNum, prevDeg, stationDay, stationDeg, ref transitDay, degree, planetNo);
						if (!transitDegrees.Contains(count))
						{
							transitDegrees.Add(count, degree);
						}
						else
						{
							transitDegrees[count] = degree;
						}
						if (!transitDays.Contains(count))
						{
							transitDays.Add(count, transitDay);
						}
						else
						{
							transitDays[count] = transitDay;
						}
						if (!transitFlags.Contains(count))
						{
							transitFlags.Add(count, direction);
						}
						else
						{
							transitFlags[count] = direction;
						}
						count++;
						degree = astro.DivisionStart(degree, division);
						if (dayNum >= endDayNum)
						{
							break;
						}
					}
					// The station that closes a decreasing stretch is stored with flag 3.
					if (dayNum < endDayNum && addStations)
					{
						if (!transitDegrees.Contains(count))
						{
							transitDegrees.Add(count, stationDeg);
						}
						else
						{
							transitDegrees[count] = stationDeg;
						}
						if (!transitDays.Contains(count))
						{
							transitDays.Add(count, stationDay);
						}
						else
						{
							transitDays[count] = stationDay;
						}
						if (!transitFlags.Contains(count))
						{
							transitFlags.Add(count, 3);
						}
						else
						{
							transitFlags[count] = 3;
						}
						count++;
					}
				}
				// The station becomes the start point of the next stretch, and the next station
				// search begins the day after it.
				prevDeg = stationDeg;
				dayNum = stationDay;
			}
		}
		if (count == 0)
		{
			transitDegrees.Add(count, prevDeg);
		}
		return count;
	}

	/// <summary>
	/// This is the same search as GetPlanetTransits, except that the station is found through
	/// astro.FindStation instead of astro.FindStationLongStep.
	/// </summary>
	private int GetPlanetTransitsAlt(byte planet, double endDayNum, double dayNum, out System.Collections.Hashtable transitDays, out System.Collections.Hashtable transitDegrees, out System.Collections.Hashtable transitFlags, bool addStations, byte division)
	{
		Astronomy astro = new Astronomy();
		byte planetNo = planet;
		double speed = 0d;
		double transitDay = dayNum;
		double stationDay = 0d;
		double stationDeg = 0d;
		double prevDeg = 0d;
		transitDegrees = new System.Collections.Hashtable();
		transitFlags = new System.Collections.Hashtable();
		transitDays = new System.Collections.Hashtable();
		int retroMode = 1;
		int count = 0;
		int i;
		if (planetNo < 3)
		{
			count = this.GetDirectTransits(planetNo, endDayNum, dayNum, ref transitDays, ref transitDegrees, division);
			for (i = 0; i < count; i++)
			{
				transitFlags.Add(i, 1);
			}
			return count;
		}
		int j;
		if (planetNo == 8 || planetNo == 9)
		{
			if (!GlobalFunction.OptRahu)
			{
				count = this.GetRetrogradeTransits(planetNo, endDayNum, dayNum, ref transitDays, ref transitDegrees, division);
				for (j = 0; j < count; j++)
				{
					transitFlags.Add(j, 0);
				}
				return count;
			}
		}
		double degree = GlobalFunction.SwissEph.CalcPlanetDegreeRetro(transitDay + GlobalFunction.DayOffset, planetNo, ref speed, retroMode, GlobalFunction.OptRahu);
		if (GlobalFunction.OptAyanamsaIndex > 0)
		{
			degree = degree + astro.CalcAyanamsa(transitDay) + astro.CalcNutation(transitDay) - astro.CalcCustomAyanamsa(transitDay, GlobalFunction.OptAyanamsaIndex);
		}
		byte direction = 0;
		dayNum--;
		prevDeg = degree;
		if (speed < 0d)
		{
			degree = Astronomy.Modulo(degree + 1d, 360d);
		}
		else
		{
			degree = Astronomy.Modulo(degree - 1d, 360d);
		}
		while (dayNum < endDayNum)
		{
			// This is the only step that differs from GetPlanetTransits: the station lookup goes
			// through FindStation.
			astro.FindStation(planetNo, dayNum + 1d, ref direction, ref stationDay, ref stationDeg);
			if (addStations && division > 2)
			{
				if (!transitDegrees.Contains(count))
				{
					transitDegrees.Add(count, stationDeg);
				}
				else
				{
					transitDegrees[count] = stationDeg;
				}
				if (!transitDays.Contains(count))
				{
					transitDays.Add(count, stationDay);
				}
				else
				{
					transitDays[count] = stationDay;
				}
				if (direction == 0)
				{
					direction = 1;
				}
				else
				{
					direction = 0;
				}
				if (!transitFlags.Contains(count))
				{
					transitFlags.Add(count, (int)(direction + 2));
				}
				else
				{
					transitFlags[count] = (int)(direction + 2);
				}
				prevDeg = stationDeg;
				dayNum = stationDay;
				count++;
			}
			else
			{
				if (direction == 1)
				{
					degree = astro.DivisionEnd(degree, division);
					while (dayNum < endDayNum && ((((stationDeg - degree > 0d && stationDeg - degree < 180d) || stationDeg - degree < -180d) && ((prevDeg - degree < 0d && prevDeg - degree > -180d) || prevDeg - degree > 180d)) || ((planetNo == 3 || planetNo == 6) && stationDay - transitDay > 90d)))
					{
						astro.RefineTransitTime(dayNum, prevDeg, stationDay, stationDeg, ref transitDay, degree, planetNo);
						if (!transitDegrees.Contains(count))
						{
							transitDegrees.Add(count, degree);
						}
						else
						{
							transitDegrees[count] = degree;
						}
						if (!transitDays.Contains(count))
						{
							transitDays.Add(count, transitDay);
						}
						else
						{
							transitDays[count] = transitDay;
						}
						if (!transitFlags.Contains(count))
						{
							transitFlags.Add(count, direction);
						}
						else
						{
							transitFlags[count] = direction;
						}
						if (planetNo == 3 || planetNo == 6)
						{
							prevDeg = degree;
							dayNum = transitDay;
						}
						count++;
						degree = astro.DivisionEnd(degree, division);
						if (dayNum >= endDayNum)
						{
							break;
						}
					}
					if (dayNum < endDayNum && addStations)
					{
						if (!transitDegrees.Contains(count))
						{
							transitDegrees.Add(count, stationDeg);
						}
						else
						{
							transitDegrees[count] = stationDeg;
						}
						if (!transitDays.Contains(count))
						{
							transitDays.Add(count, stationDay);
						}
						else
						{
							transitDays[count] = stationDay;
						}
						if (!transitFlags.Contains(count))
						{
							transitFlags.Add(count, 2);
						}
						else
						{
							transitFlags[count] = 2;
						}
						count++;
					}
				}
				else
				{
					degree = astro.DivisionStart(degree, division);
					while (dayNum < endDayNum && (((stationDeg - degree < 0d && stationDeg - degree > -180d) || stationDeg - degree > 180d) && ((prevDeg - degree > 0d && prevDeg - degree < 180d) || prevDeg - degree < -180d)))
					{
						astro.RefineTransitTime(dayNum, prevDeg, stationDay, stationDeg, ref transitDay, degree, planetNo);
						if (!transitDegrees.Contains(count))
						{
							transitDegrees.Add(count, degree);
						}
						else
						{
							transitDegrees[count] = degree;
						}
						if (!transitDays.Contains(count))
						{
							transitDays.Add(count, transitDay);
						}
						else
						{
							transitDays[count] = transitDay;
						}
						if (!transitFlags.Contains(count))
						{
							transitFlags.Add(count, direction);
						}
						else
						{
							transitFlags[count] = direction;
						}
						count++;
						degree = astro.DivisionStart(degree, division);
						if (dayNum >= endDayNum)
						{
							break;
						}
					}
					if (dayNum < endDayNum && addStations)
					{
						if (!transitDegrees.Contains(count))
						{
							transitDegrees.Add(count, stationDeg);
						}
						else
						{
							transitDegrees[count] = stationDeg;
						}
						if (!transitDays.Contains(count))
						{
							transitDays.Add(count, stationDay);
						}
						else
						{
							transitDays[count] = stationDay;
						}
						if (!transitFlags.Contains(count))
						{
							transitFlags.Add(count, 3);
						}
						else
						{
							transitFlags[count] = 3;
						}
						count++;
					}
				}
				prevDeg = stationDeg;
				dayNum = stationDay;
			}
		}
		// As in GetPlanetTransits, an empty result still sets key 0 of transitDegrees while the
		// day and flag tables stay empty.
		if (count == 0)
		{
			transitDegrees.Add(count, prevDeg);
		}
		return count;
	}

	/// <summary>
	/// Lists forward-only boundary crossings. Planet 0 takes its longitude from astro.CalcAscendant; the
	/// others take theirs from CalcPlanetDegreeRetro.
	/// </summary>
	private int GetDirectTransits(byte planet, double endDayNum, double dayNum, ref System.Collections.Hashtable transitDays, ref System.Collections.Hashtable transitDegrees, byte division)
	{
		Astronomy astro = new Astronomy();
		byte planetNo = planet;
		double speed = 0d;
		// transitDay serves first as the search start and then, after each refinement, as the
		// crossing day just found.
		double transitDay = dayNum;
		double stationDay = 0d;
		double stationDeg = 0d;
		double nextDeg = 0d;
		int retroMode = 1;
		double prevDeg;
		if (planet == 0)
		{
			prevDeg = astro.CalcAscendant(transitDay);
		}
		else
		{
			prevDeg = GlobalFunction.SwissEph.CalcPlanetDegreeRetro(transitDay + GlobalFunction.DayOffset, planetNo, ref speed, retroMode, GlobalFunction.OptRahu);
		}
		if (GlobalFunction.OptAyanamsaIndex > 0)
		{
			prevDeg = prevDeg + astro.CalcAyanamsa(transitDay) + astro.CalcNutation(transitDay) - astro.CalcCustomAyanamsa(transitDay, GlobalFunction.OptAyanamsaIndex);
		}
		int count = 0;
		// Starts 0.1 degree behind the current longitude, e.g. 30.05 becomes 29.95, before the
		// first NextBoundary call.
		nextDeg = Astronomy.Modulo(prevDeg - 0.1, 360d);
		// Each boundary is stored before its day is refined, and the loop stops only after a
		// crossing day reaches endDayNum. The last entry can therefore lie on or after endDayNum;
		// days and degrees always get the same number of keys.
		while (dayNum < endDayNum)
		{
			nextDeg = this.NextBoundary(nextDeg, division);
			transitDegrees.Add(count, nextDeg);
			// stationDay and stationDeg stay 0 in every call here; only the start pair and the
			// target boundary change.
			astro.RefineTransitTime(dayNum, prevDeg, stationDay, stationDeg, ref transitDay, nextDeg, planetNo);
			transitDays.Add(count, transitDay);
			dayNum = transitDay;
			prevDeg = nextDeg;
			count++;
		}
		return count;
	}

	/// <summary>
	/// Lists crossings for decreasing longitude, starting 0.1 degree ahead of the current longitude
	/// (e.g. 30.05 becomes 30.15) and stepping down with PrevBoundary. Unlike GetDirectTransits, it
	/// stops before storing a day past endDayNum. In that case the last degree is already stored,
	/// so transitDegrees holds one key more than transitDays and the returned count.
	/// </summary>
	private int GetRetrogradeTransits(byte planet, double endDayNum, double dayNum, ref System.Collections.Hashtable transitDays, ref System.Collections.Hashtable transitDegrees, byte division)
	{
		Astronomy astro = new Astronomy();
		byte planetNo = planet;
		double speed = 0d;
		double transitDay = dayNum;
		double stationDay = 0d;
		double stationDeg = 0d;
		double nextDeg = 0d;
		int retroMode = 1;
		double prevDeg = GlobalFunction.SwissEph.CalcPlanetDegreeRetro(transitDay + GlobalFunction.DayOffset, planetNo, ref speed, retroMode, GlobalFunction.OptRahu);
		if (GlobalFunction.OptAyanamsaIndex > 0)
		{
			prevDeg = prevDeg + astro.CalcAyanamsa(transitDay) + astro.CalcNutation(transitDay) - astro.CalcCustomAyanamsa(transitDay, GlobalFunction.OptAyanamsaIndex);
		}
		int count = 0;
		nextDeg = Astronomy.Modulo(prevDeg + 0.1, 360d);
		while (dayNum < endDayNum)
		{
			nextDeg = this.PrevBoundary(nextDeg, division);
			transitDegrees.Add(count, nextDeg);
			astro.RefineTransitTime(dayNum, prevDeg, stationDay, stationDeg, ref transitDay, nextDeg, planetNo);
			if (transitDay > endDayNum)
			{
				break;
			}
			transitDays.Add(count, transitDay);
			dayNum = transitDay;
			prevDeg = nextDeg;
			count++;
		}
		return count;
	}

	/// <summary>
	/// Lists successive rise and set days of a planet from combustion. Each day is paired with the
	/// planet's retrograde state from astro.RetrogradeStates at that time.
	/// </summary>
	public int CallPlanetCombustReport(DtType piday, byte PlnNo, out System.Collections.Hashtable pdayNum, out System.Collections.Hashtable pRetroFlag)
	{
		pdayNum = new System.Collections.Hashtable();
		pRetroFlag = new System.Collections.Hashtable();
		Astronomy astro = new Astronomy();
		// InitCombust runs on this fresh Astronomy instance before any combustion query is made on
		// it.
		astro.InitCombust();
		GlobalFunction.Lmt1 = 10964.0;
		double dayNum = astro.Days(piday, GlobalFunction.ActiveSet.TOB);
		double speed = 0d;
		double offset = 0d;
		// A combustState of 1 moves the search start 25 days earlier before FirstAproxDayNum picks
		// the first approximate day.
		byte combustState = astro.CombustAndRetroStatus(dayNum, PlnNo, ref speed);
		if (combustState == 1)
		{
			offset = 25d;
		}
		dayNum = astro.FirstAproxDayNum(dayNum - offset, PlnNo);
		// The report window runs from the requested date to 16 months later less one day, e.g. 10
		// March to 9 July of the following year. Both ends become day numbers at ActiveSet.TOB. An
		// impossible date in piday makes the DateTime constructor throw.
		DateTime dateTime = new DateTime(piday.Year, piday.Month, piday.Day);
		DateTime dateTime2 = dateTime.AddMonths(16);
		dateTime2 = dateTime2.AddDays(-1.0);
		DtType pday = new DtType();
		pday.Day = (int)dateTime2.Day;
		pday.Month = (int)dateTime2.Month;
		pday.Year = (int)dateTime2.Year;
		double endDayNum = astro.Days(pday, GlobalFunction.ActiveSet.TOB);
		pday.Day = (int)dateTime.Day;
		pday.Month = (int)dateTime.Month;
		pday.Year = (int)dateTime.Year;
		double startDayNum = astro.Days(pday, GlobalFunction.ActiveSet.TOB);
		int count = 0;
		// The test runs before each search, so the event that first reaches endDayNum is still
		// stored.
		while (dayNum < endDayNum)
		{
			dayNum = astro.NextRiseSet(dayNum, PlnNo);
			pdayNum.Add(count, dayNum);
			// The retrograde state is read after NextRiseSet returns, so it is whatever astro
			// holds once that event is found.
			pRetroFlag.Add(count, astro.RetrogradeStates[(int)PlnNo]);
			count++;
			// Stops as soon as a returned day lies more than 100 days before the requested date.
			if (dayNum < startDayNum && startDayNum - dayNum > 100.0)
			{
				break;
			}
		}
		return count;
	}

	/// <summary>
	/// Scans totalDays days, e.g. 1 January with AddMonths 1 gives 31, and examines only days whose
	/// computed weekDay is 0, 2 or 6. Start times go to pYStart and end times to pYEnding under
	/// separate keys, each also written to pDayArr and the matching weekday table. Keys begin at 2,
	/// so the returned value is 2 plus the number of entries; any exception ends the scan and the
	/// count so far is returned.
	/// </summary>
	public int CallDwipushkarYogaReport(DtType piday, int AddMonths, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pYStart, out System.Collections.Hashtable pYEnding, out System.Collections.Hashtable pYStartDay, out System.Collections.Hashtable pYEndingDay)
	{
		Astronomy astro = new Astronomy();
		int dayIndex;
		TmType varTime = default(TmType);
		double sunrise;
		short startNakshatra, endNakshatra;
		double tithiTransit = 0d;
		double transit = 0d;
		pDayArr = new System.Collections.Hashtable();
		pYStart = new System.Collections.Hashtable();
		pYEnding = new System.Collections.Hashtable();
		pYStartDay = new System.Collections.Hashtable();
		pYEndingDay = new System.Collections.Hashtable();
		double dayNum = 0d;
		// These global settings stay in force for the rest of the program after this method
		// returns.
		GlobalFunction.ActiveSet.OptSunRise = false;
		GlobalFunction.Lmt1 = 10964.0;
		// Each day's day number is taken at 12:00 on piday, and the day's sunrise is then found
		// from that value.
		varTime.Hour = 12;
		varTime.Minute = 0;
		varTime.Second = 0;
		short startTithi, endTithi, startPaksha, endPaksha;
		int count = 2;
		double yogaStart = 0d;
		double yogaEnd = 0d;
		double sunriseHour = 0d;
		try
		{
			DateTime dateTime = new DateTime(piday.Year, piday.Month, piday.Day);
			DateTime dateTime2 = dateTime.AddMonths(AddMonths);
			dateTime2 = dateTime2.AddDays(-1.0);
			int totalDays = dateTime2.Subtract(dateTime).Days + 1;
			for (dayIndex = 0; dayIndex < totalDays; dayIndex++)
			{
				dayNum = astro.Days(piday, varTime);
				this.sunRiseTime = astro.SunRise(dayNum);
				sunrise = this.sunRiseTime;
				// The weekday comes from the sunrise day number shifted by dZone / 360 days, less
				// one, wrapped to 0..6.
				this.weekDay = (short)Astronomy.Modulo(this.sunRiseTime + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);
				if (this.weekDay == 0 || this.weekDay == 2 || this.weekDay == 6)
				{
					this.nextSunRiseTime = astro.SunRise(this.sunRiseTime + 1.5);
					this.MonDeg = astro.CalcDegreePanchang(2, this.sunRiseTime);
					// Nakshatra index 0..26 from MonDeg in parts of 40/3 degrees, e.g. 60 degrees
					// gives 4.5, floored to 4.
					startNakshatra = (short)Math.Floor(Astronomy.Modulo(this.MonDeg, 360d) * 3d / 40d);
					yogaEnd = 0d;
					yogaStart = 0d;
					// An index of 4, 13 or 22 at sunrise starts the interval at sunrise. It ends
					// when MonDeg reaches the end of that part, e.g. (4 + 1) * 40 / 3 = 66.67
					// degrees, or at next sunrise if that comes first.
					if (startNakshatra == 4 || startNakshatra == 13 || startNakshatra == 22)
					{
						yogaStart = sunrise;
						transit = this.CalculateTransit(sunrise, (startNakshatra + 1) * 40f / 3f, 2, 1);
						if (transit > this.nextSunRiseTime)
						{
							yogaEnd = this.nextSunRiseTime;
						}
						else
						{
							yogaEnd = transit;
						}
					}
					else
					{
						this.MonDeg = astro.CalcDegreePanchang(2, this.nextSunRiseTime);
						endNakshatra = (short)Math.Floor(Astronomy.Modulo(this.MonDeg, 360d) * 3d / 40d);
						// An index in the set at next sunrise means the interval runs from entry
						// into that part, endNakshatra * 40 / 3 degrees, to next sunrise.
						if (endNakshatra == 4 || endNakshatra == 13 || endNakshatra == 22)
						{
							yogaEnd = this.nextSunRiseTime;
							transit = this.CalculateTransit(sunrise, endNakshatra * 40f / 3f, 2, 1);
							yogaStart = transit;
						}
						else if ((endNakshatra - startNakshatra + 27) % 27 == 2 && (endNakshatra == 5 || endNakshatra == 14 || endNakshatra == 23))
						{
							// Two parts apart with the later in 5, 14 or 23 means the whole middle
							// part, which is 4, 13 or 22, lies between the sunrises. For example,
							// 3 then 5 gives the span from 53.33 to 66.67 degrees.
							transit = this.CalculateTransit(sunrise, (startNakshatra + 1) * 40f / 3f, 2, 1);
							yogaStart = transit;
							transit = this.CalculateTransit(sunrise, endNakshatra % 27 * 40f / 3f, 2, 1);
							yogaEnd = transit;
						}
						else
						{
							yogaEnd = 0d;
							yogaStart = 0d;
						}
					}
					if (yogaStart != 0d)
					{
						// Tithi index 0..29 from MonDeg minus SunDeg in 12-degree steps; paksha is
						// 0 or 1 and the tithi is then reduced modulo 15. For example, 200 degrees
						// gives 16, so paksha 1 and tithi 1.
						this.SunDeg = astro.CalcDegreePanchang(1, yogaStart);
						this.MonDeg = astro.CalcDegreePanchang(2, yogaStart);
						startTithi = (short)Math.Floor(Astronomy.Modulo(this.MonDeg - this.SunDeg, 360d) / 12d);
						startPaksha = (short)(startTithi / 15);
						startTithi %= 15;
						// Tithi 1, 6 or 11 at the start cuts the end back to the moment the
						// difference leaves that tithi, e.g. (1 + 1 + 15) * 12 = 204 degrees, if
						// that comes first.
						if (startTithi == 1 || startTithi == 6 || startTithi == 11)
						{
							tithiTransit = this.CalculateTransit(yogaStart, (startTithi + 1 + startPaksha * 15) * 12, 3, 1);
							if (yogaEnd > tithiTransit)
							{
								yogaEnd = tithiTransit;
							}
						}
						else
						{
							this.SunDeg = astro.CalcDegreePanchang(1, yogaEnd);
							this.MonDeg = astro.CalcDegreePanchang(2, yogaEnd);
							endTithi = (short)Math.Floor(Astronomy.Modulo(this.MonDeg - this.SunDeg, 360d) / 12d);
							endPaksha = (short)(endTithi / 15);
							endTithi %= 15;
							// Tithi 1, 6 or 11 only at the end moves the start forward to the
							// beginning of that tithi, (endTithi + endPaksha * 15) * 12 degrees.
							if (endTithi == 1 || endTithi == 6 || endTithi == 11)
							{
								tithiTransit = this.CalculateTransit(yogaStart, (endTithi + endPaksha * 15) * 12, 3, 1);
								if (yogaStart < tithiTransit)
								{
									yogaStart = tithiTransit;
								}
							}
							else if (endTithi - startTithi == 2)
							{
								// Two tithis apart with the first in 0, 5 or 10 leaves the middle
								// tithi, 1, 6 or 11, as the interval; the end search starts from
								// the new start. The gap is measured between tithis already
								// reduced modulo 15.
								if (startTithi == 0 || startTithi == 5 || startTithi == 10)
								{
									yogaStart = this.CalculateTransit(yogaStart, (startTithi + 1 + startPaksha * 15) * 12, 3, 1);
									yogaEnd = this.CalculateTransit(yogaStart, (endTithi + endPaksha * 15) * 12, 3, 1);
								}
								else
								{
									yogaEnd = 0d;
									yogaStart = 0d;
								}
							}
							else
							{
								yogaEnd = 0d;
								yogaStart = 0d;
							}
						}
					}
					// Each time is stored as hours after sunrise added to the value BdltoDou gives
					// for sunrise. For example, 6.25 with a moment 0.5 day after sunrise gives
					// 18.25, so values can exceed 24.
					sunriseHour = this.BdltoDou(ref sunrise);
					if (yogaStart > 0d)
					{
						pDayArr.Add(count, piday);
						yogaStart = (yogaStart - sunrise) * 24.0 + sunriseHour;
						pYStart.Add(count, yogaStart);
						pYStartDay.Add(count, this.weekDay);
						count++;
					}
					if (yogaEnd > 0d)
					{
						pDayArr.Add(count, piday);
						yogaEnd = (yogaEnd - sunrise) * 24.0 + sunriseHour;
						pYEnding.Add(count, yogaEnd);
						pYEndingDay.Add(count, this.weekDay);
						count++;
					}
				}
				// piday moves one calendar day; sunRiseTime and weekDay are computed afresh at the
				// top of the next pass.
				piday = astro.AddDays(piday, 1);
				this.sunRiseTime = this.nextSunRiseTime;
				this.weekDay = (short)((this.weekDay + 1) % 7);
			}
		}
		catch (Exception)
		{
		}
		return count;
	}

	/// <summary>
	/// Same scan as CallDwipushkarYogaReport, with the same weekday filter, tithi rules, hour
	/// conversion and keys starting at 2; only the nakshatra sets differ. The global settings are
	/// made inside the try block here, so an invalid start date throws before they change.
	/// </summary>
	public int CallTripushkarYogaReport(DtType piday, int AddMonths, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pYStart, out System.Collections.Hashtable pYEnding, out System.Collections.Hashtable pYStartDay, out System.Collections.Hashtable pYEndingDay)
	{
		Astronomy astro = new Astronomy();
		int dayIndex;
		TmType varTime = default(TmType);
		double sunrise;
		short startNakshatra, endNakshatra;
		double tithiTransit = 0d;
		double transit = 0d;
		pDayArr = new System.Collections.Hashtable();
		pYStart = new System.Collections.Hashtable();
		pYEnding = new System.Collections.Hashtable();
		pYStartDay = new System.Collections.Hashtable();
		pYEndingDay = new System.Collections.Hashtable();
		double dayNum = 0d;
		short startTithi, endTithi, startPaksha, endPaksha;
		int count = 2;
		double yogaStart = 0d;
		double yogaEnd = 0d;
		double sunriseHour = 0d;
		try
		{
			DateTime dateTime = new DateTime(piday.Year, piday.Month, piday.Day);
			DateTime dateTime2 = dateTime.AddMonths(AddMonths);
			dateTime2 = dateTime2.AddDays(-1.0);
			int totalDays = dateTime2.Subtract(dateTime).Days + 1;
			GlobalFunction.ActiveSet.OptSunRise = false;
			GlobalFunction.Lmt1 = 10964.0;
			varTime.Hour = 12;
			varTime.Minute = 0;
			varTime.Second = 0;
			for (dayIndex = 0; dayIndex < totalDays; dayIndex++)
			{
				dayNum = astro.Days(piday, varTime);
				this.sunRiseTime = astro.SunRise(dayNum);
				sunrise = this.sunRiseTime;
				this.weekDay = (short)Astronomy.Modulo(this.sunRiseTime + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);
				if (this.weekDay == 0 || this.weekDay == 2 || this.weekDay == 6)
				{
					this.nextSunRiseTime = astro.SunRise(this.sunRiseTime + 1.5);
					this.MonDeg = astro.CalcDegreePanchang(2, this.sunRiseTime);
					startNakshatra = (short)Math.Floor(Astronomy.Modulo(this.MonDeg, 360d) * 3d / 40d);
					yogaEnd = 0d;
					yogaStart = 0d;
					// Indexes 2, 6, 11, 15, 20 and 24 take the place of 4, 13 and 22. For example,
					// MonDeg 30 gives index 2, and the interval ends at 40 degrees or at next
					// sunrise.
					if (startNakshatra == 2 || startNakshatra == 6 || startNakshatra == 11 || startNakshatra == 15 || startNakshatra == 20 || startNakshatra == 24)
					{
						yogaStart = sunrise;
						transit = this.CalculateTransit(sunrise, (startNakshatra + 1) * 40f / 3f, 2, 1);
						if (transit > this.nextSunRiseTime)
						{
							yogaEnd = this.nextSunRiseTime;
						}
						else
						{
							yogaEnd = transit;
						}
					}
					else
					{
						this.MonDeg = astro.CalcDegreePanchang(2, this.nextSunRiseTime);
						endNakshatra = (short)Math.Floor(Astronomy.Modulo(this.MonDeg, 360d) * 3d / 40d);
						if (endNakshatra == 2 || endNakshatra == 6 || endNakshatra == 11 || endNakshatra == 15 || endNakshatra == 20 || endNakshatra == 24)
						{
							yogaEnd = this.nextSunRiseTime;
							transit = this.CalculateTransit(sunrise, endNakshatra * 40f / 3f, 2, 1);
							yogaStart = transit;
						}
						else if ((endNakshatra - startNakshatra + 27) % 27 == 2 && (endNakshatra == 3 || endNakshatra == 7 || endNakshatra == 12 || endNakshatra == 16 || endNakshatra == 21 || endNakshatra == 25))
						{
							// Each allowed end index is one above a set member, so a two-part gap
							// puts a set member in the middle. For example, 5 then 7 puts 6
							// between, spanning 80 to 93.33 degrees.
							transit = this.CalculateTransit(sunrise, (startNakshatra + 1) * 40f / 3f, 2, 1);
							yogaStart = transit;
							transit = this.CalculateTransit(sunrise, endNakshatra % 27 * 40f / 3f, 2, 1);
							yogaEnd = transit;
						}
						else
						{
							yogaEnd = 0d;
							yogaStart = 0d;
						}
					}
					if (yogaStart != 0d)
					{
						this.SunDeg = astro.CalcDegreePanchang(1, yogaStart);
						this.MonDeg = astro.CalcDegreePanchang(2, yogaStart);
						startTithi = (short)Math.Floor(Astronomy.Modulo(this.MonDeg - this.SunDeg, 360d) / 12d);
						startPaksha = (short)(startTithi / 15);
						startTithi %= 15;
						// From here the tithi trimming and time conversion are identical to the
						// Dwipushkar report.
						if (startTithi == 1 || startTithi == 6 || startTithi == 11)
						{
							tithiTransit = this.CalculateTransit(yogaStart, (startTithi + 1 + startPaksha * 15) * 12, 3, 1);
							if (yogaEnd > tithiTransit)
							{
								yogaEnd = tithiTransit;
							}
						}
						else
						{
							this.SunDeg = astro.CalcDegreePanchang(1, yogaEnd);
							this.MonDeg = astro.CalcDegreePanchang(2, yogaEnd);
							endTithi = (short)Math.Floor(Astronomy.Modulo(this.MonDeg - this.SunDeg, 360d) / 12d);
							endPaksha = (short)(endTithi / 15);
							endTithi %= 15;
							if (endTithi == 1 || endTithi == 6 || endTithi == 11)
							{
								tithiTransit = this.CalculateTransit(yogaStart, (endTithi + endPaksha * 15) * 12, 3, 1);
								if (yogaStart < tithiTransit)
								{
									yogaStart = tithiTransit;
								}
							}
							else if (endTithi - startTithi == 2)
							{
								if (startTithi == 0 || startTithi == 5 || startTithi == 10)
								{
									yogaStart = this.CalculateTransit(yogaStart, (startTithi + 1 + startPaksha * 15) * 12, 3, 1);
									yogaEnd = this.CalculateTransit(yogaStart, (endTithi + endPaksha * 15) * 12, 3, 1);
								}
								else
								{
									yogaEnd = 0d;
									yogaStart = 0d;
								}
							}
							else
							{
								yogaEnd = 0d;
								yogaStart = 0d;
							}
						}
					}
					sunriseHour = this.BdltoDou(ref sunrise);
					if (yogaStart > 0d)
					{
						pDayArr.Add(count, piday);
						yogaStart = (yogaStart - sunrise) * 24.0 + sunriseHour;
						pYStart.Add(count, yogaStart);
						pYStartDay.Add(count, this.weekDay);
						count++;
					}
					if (yogaEnd > 0d)
					{
						pDayArr.Add(count, piday);
						yogaEnd = (yogaEnd - sunrise) * 24.0 + sunriseHour;
						pYEnding.Add(count, yogaEnd);
						pYEndingDay.Add(count, this.weekDay);
						count++;
					}
				}
				piday = astro.AddDays(piday, 1);
				this.sunRiseTime = this.nextSunRiseTime;
				this.weekDay = (short)((this.weekDay + 1) % 7);
			}
		}
		catch (Exception)
		{
		}
		return count;
	}

	/// <summary>
	/// For each day in the window, records every moment before the next sunrise when MonDeg enters
	/// nakshatra index 26, 8 or 17 as a start, or index 1, 10 or 19 as an end. Keys start at 0, but
	/// count also rises once per day, so the returned value is the entries plus the days completed.
	/// Any exception ends the scan and the count so far is returned.
	/// </summary>
	public int CallGandMoolNakshatra(DtType piday, int AddMonths, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pYStart, out System.Collections.Hashtable pYEnding, out System.Collections.Hashtable pYStartDay, out System.Collections.Hashtable pYEndingDay)
	{
		Astronomy astro = new Astronomy();
		int dayIndex;
		TmType varTime = default(TmType);
		short nakshatra, weekDay;
		double nextTransit, nextNakshatra;
		pDayArr = new System.Collections.Hashtable();
		pYStart = new System.Collections.Hashtable();
		pYEnding = new System.Collections.Hashtable();
		pYStartDay = new System.Collections.Hashtable();
		pYEndingDay = new System.Collections.Hashtable();
		double dayNum = 0d;
		int count = 0;
		try
		{
			DateTime dateTime = new DateTime(piday.Year, piday.Month, piday.Day);
			DateTime dateTime2 = dateTime.AddMonths(AddMonths);
			dateTime2 = dateTime2.AddDays(-1.0);
			int totalDays = dateTime2.Subtract(dateTime).Days + 1;
			GlobalFunction.ActiveSet.OptSunRise = false;
			GlobalFunction.Lmt1 = 10964.0;
			varTime.Hour = 12;
			varTime.Minute = 0;
			varTime.Second = 0;
			GlobalFunction.ActiveSet.OptSunRise = false;
			for (dayIndex = 0; dayIndex < totalDays; dayIndex++)
			{
				dayNum = astro.Days(piday, varTime);
				this.sunRiseTime = astro.SunRise(dayNum);
				this.nextSunRiseTime = astro.SunRise(this.sunRiseTime + 1.5);
				// weekDay here is a local and is not written to the weekDay field.
				weekDay = (short)Astronomy.Modulo(this.sunRiseTime + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);
				this.SunDeg = astro.CalcDegreePanchang(1, this.sunRiseTime);
				this.MonDeg = astro.CalcDegreePanchang(2, this.sunRiseTime);
				nakshatra = (short)Math.Floor(Astronomy.Modulo(this.MonDeg, 360d) * 3d / 40d);
				// sunriseNakshatra keeps nakshatra numbers 1..27, with 0 mapped to 27. The tests below use
				// 0-based nextNakshatra instead.
				this.sunriseNakshatra = (short)Astronomy.Modulo((double)(nakshatra + 1), 27d);
				if (this.sunriseNakshatra == 0)
				{
					this.sunriseNakshatra = 27;
				}
				DallaRa.Panchang.nakshatraEndTime = this.sunRiseTime;
				// nextNakshatra is the index about to be entered, with 26 wrapping to 0; its start
				// degree is nextNakshatra * 40 / 3, e.g. index 9 starts at 120 degrees.
				nextNakshatra = Astronomy.Modulo((double)(nakshatra + 1), 27d);
				nextTransit = this.CalculateTransit(DallaRa.Panchang.nakshatraEndTime, nextNakshatra * 40d / 3d, 2, 1);
				// nakshatraEndTime is converted to a clock time here and again at each step, and it is replaced
				// by the raw transit day before each next search.
				DallaRa.Panchang.nakshatraEndTime = this.BdltoDou(ref nextTransit);
				// Each pass handles one entry into a new part that happens before next sunrise;
				// the stored time is nakshatraEndTime after AscdeltoDou has adjusted it by ref.
				while (nextTransit < this.nextSunRiseTime)
				{
					this.AscdeltoDou(ref DallaRa.Panchang.nakshatraEndTime);
					if (nextNakshatra == 26d || nextNakshatra == 8d || nextNakshatra == 17d)
					{
						pDayArr.Add(count, piday);
						pYStart.Add(count, DallaRa.Panchang.nakshatraEndTime);
						pYStartDay.Add(count, weekDay);
						count++;
					}
					if (nextNakshatra == 1d || nextNakshatra == 10d || nextNakshatra == 19d)
					{
						pDayArr.Add(count, piday);
						pYEnding.Add(count, DallaRa.Panchang.nakshatraEndTime);
						pYEndingDay.Add(count, weekDay);
						count++;
					}
					// The search for the following part starts from the transit just handled.
					DallaRa.Panchang.nakshatraEndTime = nextTransit;
					nextNakshatra = Astronomy.Modulo(nextNakshatra + 1d, 27d);
					this.sunriseNakshatra = (short)nextNakshatra;
					if (this.sunriseNakshatra == 0)
					{
						this.sunriseNakshatra = 27;
					}
					nextTransit = this.CalculateTransit(DallaRa.Panchang.nakshatraEndTime, nextNakshatra * 40d / 3d, 2, 1);
					DallaRa.Panchang.nakshatraEndTime = this.BdltoDou(ref nextTransit);
				}
				piday = astro.AddDays(piday, 1);
				this.sunRiseTime = this.nextSunRiseTime;
				// This increment runs every day whether or not anything was stored that day.
				count++;
			}
		}
		catch (Exception)
		{
		}
		return count;
	}
}
}

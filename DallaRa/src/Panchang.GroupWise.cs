/*
 * Computes festival listings for a day, a month, a year or a sixteen-month span, and finds the day
 * on which a planet's transit lands in a given sign. PanchangGroupWise rejects dates whose sunrise
 * value lies outside two bounds read by scalar queries. It then fills sub-events, pads the
 * requested period by two days on each side and fills binary data for that padded range. Both the
 * padded and unpadded ranges go to FindFestivals. Both methods set the shared GlobalFunction.Lmt
 * and Lmt1 to the same values before converting dates to day values.
 */
namespace DallaRa {
	using System;
	using System.Collections;
	using System.Data;
	using System.Data.SQLite;

	public partial class Panchang {

		/// <summary>
		/// Returns 0 when the date is out of bounds or any exception is raised before FindFestivals
		/// assigns result; otherwise returns FindFestivals' result.
		/// </summary>
		public int PanchangGroupWise(DtType piday, string PanchangFestivals, byte pMonthYearFlag, int groupID, out System.Collections.Hashtable strFestival, out System.Collections.Hashtable strDate, out System.Collections.Hashtable strFestivalEventVal, out System.Collections.Hashtable strFestivalType, out System.Collections.Hashtable strFestivalVaar, byte langcode) {
			strFestival = new System.Collections.Hashtable();
			strDate = new System.Collections.Hashtable();
			strFestivalEventVal = new System.Collections.Hashtable();
			strFestivalType = new System.Collections.Hashtable();
			strFestivalVaar = new System.Collections.Hashtable();
			// FestivalMatches is rebuilt empty with nine columns on every call, so rows from an
			// earlier call are dropped.
			FestivalMatches = new DataTable();
			DataColumnCollection columns;
			columns = FestivalMatches.Columns;
			columns.Add(q.ahw(340662050), typeof(int));
			columns.Add(q.ahw(340664250), typeof(string));
			columns.Add(q.ahw(340684151), typeof(int));
			columns.Add(q.ahw(340662044), typeof(int));
			columns.Add(q.ahw(340662024), typeof(int));
			columns.Add(q.ahw(340683947), typeof(int));
			columns.Add(q.ahw(340662021), typeof(string));
			columns.Add(q.ahw(340662134), typeof(string));
			columns.Add(q.ahw(340662115), typeof(string));
			int result;
			result = 0;
			try {
				TmType timeOfDay;
				timeOfDay = new TmType();
				timeOfDay.StrToTmType(q.ahw(340662104));
				Astronomy astronomy;
				astronomy = new Astronomy();
				double dayValue;
				// This sunrise day value for piday is what the stored minimum and maximum bounds
				// are compared against.
				dayValue = astronomy.SunRise(astronomy.Days(piday, timeOfDay));
				string query;
				query = q.ahw(340662089);
				double minDays;
				minDays = Convert.ToDouble(DBModule.GetExecuteScalar(query, q.ahw(340677789), true));
				minDays = astronomy.SunRise(minDays);
				// On either early return the five out tables are still the empty ones created
				// above.
				if ((dayValue < minDays)) {
					return result;
				}
				query = q.ahw(340660391);
				double maxDays;
				maxDays = Convert.ToDouble(DBModule.GetExecuteScalar(query, q.ahw(340677789), true));
				maxDays = astronomy.SunRise(maxDays);
				if ((dayValue > maxDays)) {
					return result;
				}
				FillSubEvents(PanchangFestivals, langcode);
				DtType startDate;
				startDate = new DtType();
				System.DateTime rangeStart;
				System.DateTime rangeEnd;
				System.DateTime periodStart;
				System.DateTime periodEnd;
				GlobalFunction.Lmt = 12964;
				GlobalFunction.Lmt1 = (GlobalFunction.Lmt - 2000);
				startDate.Day = piday.Day;
				// A flag of 0 keeps piday's day, so the period is that single day. Any flag of 1
				// or more starts at the first of the month, and a flag above 3 adds no length,
				// leaving just that first day.
				if ((pMonthYearFlag >= 1)) {
					startDate.Day = 1;
				}
				startDate.Month = piday.Month;
				startDate.Year = piday.Year;
				DateTime working;
				working = new DateTime(startDate.Year, startDate.Month, startDate.Day);
				rangeStart = working.AddDays(-2);
				working = new DateTime(startDate.Year, startDate.Month, startDate.Day);
				// Example with flag 1 and piday 15 Mar 2024: the start becomes 1 Mar, rangeStart
				// is 28 Feb and rangeEnd is 1 Apr plus two days, 3 Apr.
				if ((pMonthYearFlag == 1)) {
					working = working.AddMonths(1);
				}
				 else if ((pMonthYearFlag == 2)) {
					working = working.AddYears(1);
				}
				 else if ((pMonthYearFlag == 3)) {
					working = working.AddMonths(16);
				}
				rangeEnd = working.AddDays(2);
				periodStart = new DateTime(startDate.Year, startDate.Month, startDate.Day);
				working = new DateTime(startDate.Year, startDate.Month, startDate.Day);
				// Same example: the period end is 1 Apr minus one day, 31 Mar, so the period is
				// 1–31 Mar.
				if ((pMonthYearFlag == 1)) {
					working = working.AddMonths(1);
					working = working.AddDays(-1);
				}
				 else if ((pMonthYearFlag == 2)) {
					working = working.AddYears(1);
					working = working.AddDays(-1);
				}
				 else if ((pMonthYearFlag == 3)) {
					working = working.AddMonths(16);
					working = working.AddDays(-1);
				}
				periodEnd = working;
				// startDate is reused to hold the padded start before the data fill and the FindFestivals
				// call, so it no longer holds the period start.
				startDate.Day = rangeStart.Day;
				startDate.Month = rangeStart.Month;
				startDate.Year = rangeStart.Year;
				DtType endDate;
				endDate = new DtType();
				endDate.Day = rangeEnd.Day;
				endDate.Month = rangeEnd.Month;
				endDate.Year = rangeEnd.Year;
				// The binary data must cover the padded range and be filled before FindFestivals
				// reads it.
				FillBinaryData(startDate, endDate);
				// piday and startDate are passed by ref, so FindFestivals may change them.
				result = FindFestivals(ref piday, out strFestival, out strDate, out strFestivalEventVal, out strFestivalType, out strFestivalVaar, langcode, ref startDate, rangeStart, rangeEnd, periodStart, periodEnd);
			}

			catch (Exception) {
			}

			return result;
		}

		/// <summary>
		/// Returns 0 when no transit in the list falls in the requested sign.
		/// </summary>
		private double GetSignEntryDay(DateTime fromDate, DateTime toDate, int sign) {
			byte planet;
			planet = 1;
			Astronomy astronomy;
			astronomy = new Astronomy();
			TmType birthTime;
			birthTime = GlobalFunction.ActiveSet.TOB;
			GlobalFunction.Lmt = 12964;
			GlobalFunction.Lmt1 = (GlobalFunction.Lmt - 2000);
			DtType fromDt;
			fromDt = new DtType();
			fromDt.Day = fromDate.Day;
			fromDt.Month = fromDate.Month;
			fromDt.Year = fromDate.Year;
			double fromDays;
			fromDays = astronomy.Days(fromDt, birthTime);
			DtType toDt;
			toDt = new DtType();
			toDt.Day = toDate.Day;
			toDt.Month = toDate.Month;
			toDt.Year = toDate.Year;
			double toDays;
			toDays = astronomy.Days(toDt, birthTime);
			int count;
			count = 12;
			Hashtable entryDays;
			entryDays = new Hashtable();
			Hashtable retroFlags;
			retroFlags = new Hashtable();
			Hashtable signs;
			signs = new Hashtable();
			Hashtable longitudes;
			longitudes = new Hashtable();
			double found;
			found = 0;
			// The count returned by GetPlanetTransits replaces the starting value of 12.
			count = GetPlanetTransits(planet, toDays, fromDays, out entryDays, out longitudes, out retroFlags, false, 0);
			for (int i = 0; (i < count); i++) {
				if (((planet < 8) 
							|| (planet > 9))) {
					if ((Convert.ToInt32(retroFlags[i]) == 0)) {
						// For non-retrograde entries, subtracting 0.0001 moves a longitude on a
						// boundary into the previous sign. For example, 30.0 becomes 29.9999,
						// which is sign index 0, and 0.0 wraps to 359.9999, which is index 11.
						longitudes[i] = Astronomy.Modulo(((Convert.ToDouble(longitudes[i]) - 0.0001)), 360.0);
					}
				}
				// The sign index runs 0 to 11 and is compared with sign - 1, so sign is 1-based. A
				// longitude of 45 gives index 1, which matches sign 2.
				signs[i] = Convert.ToByte(Astronomy.Modulo(Math.Floor(((Convert.ToDouble(longitudes[i]) / 30.0))), 12));
				if ((Convert.ToInt32(signs[i]) == (sign - 1))) {
					found = Convert.ToDouble(entryDays[i]);
					break;
				}
			}

			return found;
		}

	}

}

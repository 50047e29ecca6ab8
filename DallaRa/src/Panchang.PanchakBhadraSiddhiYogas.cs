/*
 * Scans the days from a start date and, for each day from sunrise to the next sunrise, finds when
 * sign numbers, 6-degree steps or weekday-and-nakshatra pairs taken from CalcDegreePanchang values
 * begin or end. Each method then writes those times into five hashtables. Every public method
 * takes the same path: count the days in the range, set sunrise options on GlobalFunction, then
 * for each day get sunrise through Astronomy, read SunDeg and MonDeg, and find boundary times with
 * CalculateTransit, converting them with BdltoDou and AscdeltoDou. Each entry gets its own integer
 * key, which appears in pDayArr with the day and in either the start or the end table with its
 * weekday. The methods use instance fields such as sunRiseTime, MonDeg and weekDay as scratch
 * state, so each call overwrites them and leaves the last day's values behind.
 */
using System;

namespace DallaRa
{
	
	
	// <remarks>
	// Bu sinif surya Bhadra, amrit ve siddhi yoga hesablamalarini icerir.</remarks>
	public partial class Panchang
	{
		/// <summary>
		/// Records a start when the sign number from MonDeg is 10 at sunrise and 11 at next
		/// sunrise, and an end when it goes from 12 to 1. The stored time is the transit to the
		/// degree where the sunrise sign ends. Keys begin at 0 and rise once per entry and once per
		/// day, so with no exception the return equals gCnt plus the number of entries.
		/// </summary>
		public int CallPanchak(DtType piday, int AddMonths, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pYStart, out System.Collections.Hashtable pYEnding, out System.Collections.Hashtable pYStartDay, out System.Collections.Hashtable pYEndingDay)
		{
			Astronomy objAstron = new Astronomy();
            int i;
            TmType oTime;
            DateTime dt;
			oTime = new TmType();

            // these are declarations to store daywise data
            pDayArr = new System.Collections.Hashtable();
            // The out tables are created before the try block, so a caller gets non-null, possibly
            // empty tables even when the scan fails on its first step.
            pYStart = new System.Collections.Hashtable();
            pYEnding = new System.Collections.Hashtable();
            pYStartDay = new System.Collections.Hashtable();
            pYEndingDay = new System.Collections.Hashtable();
            
            double JDateTime;
            double ffff;
            double jday = 0;
            short day;
            // cntDays is both the next free key for all five tables and the method's return value.
            int cntDays = 0;
			try{

                // Only the year, month and day of piday are used here, and only to count days; the
                // loop steps piday itself through objAstron.AddDays.
                dt = new DateTime(piday.Year, piday.Month, piday.Day);
                DateTime eday = dt.AddMonths(AddMonths);
                eday = eday.AddDays(-1);
                // The range ends the day before dt.AddMonths(AddMonths): for 1 January and
                // AddMonths 1, eday is 31 January and gCnt is 31. AddMonths 0 gives gCnt 0, and a
                // negative value gives a negative gCnt; either way the loop body never runs.
                int gCnt = eday.Subtract(dt).Days + 1;
				// These settings are written to GlobalFunction rather than to this instance, so
				// they stay set after the method returns; nothing here restores earlier values.
				GlobalFunction.ActiveSet.OptSunRise=false;
				GlobalFunction.Lmt1=10964;
				// Every day is sampled at 12:00:00, and Days turns that moment into the day number
				// from which SunRise derives sunRiseTime.
				oTime.Hour = 12; oTime.Minute = 0; oTime.Second = 0;

                GlobalFunction.ActiveSet.OptSunRise = false;



                // One pass per calendar day; piday is advanced at the end of each pass.
                for (i = 0; i < gCnt; i++)
                {
                    // Sunrise is recomputed from piday on every pass, so the value carried into
                    // sunRiseTime at the end of the loop is overwritten here.
                    jday = objAstron.Days(piday, oTime);
                    sunRiseTime = objAstron.SunRise(jday);  // Calculating Sunrise

                    // nextSunRiseTime comes from SunRise asked 1.5 days past this sunrise and
                    // marks the end of the scanned day; the sign tests below compare the state at
                    // the two sunrises.
                    nextSunRiseTime = objAstron.SunRise(sunRiseTime + 1.5);

					//Calculate Day
					day = (short)(Astronomy.Modulo(sunRiseTime + (GlobalFunction.ActiveSet.dZone) / 360.0 - 1, 7));
					SunDeg = objAstron.CalcDegreePanchang(1, sunRiseTime);
					MonDeg = objAstron.CalcDegreePanchang(2, sunRiseTime);
					// Sign number 1..12 from 30-degree slices, e.g. MonDeg 275 gives floor(9.17) +
					// 1 = 10.
					moonRasi = System.Convert.ToInt16(System.Math.Floor(MonDeg / 30.0) + 1);
					// The transit search starts 0.00001 day, under one second, before sunrise.
					rasiEndTime = sunRiseTime - 0.00001;
					// ffff * 30 is the degree where the current sign ends: sign 10 gives 300
					// degrees, and sign 12 wraps through Modulo to 0, so the target is 0 degrees
					// rather than 360.
					ffff = Astronomy.Modulo(moonRasi, 12);
                    JDateTime = CalculateTransit(rasiEndTime, ffff * 30, 2, 1);
					// rasiEndTime takes BdltoDou's form of the transit time; JDateTime is passed
					// by ref and not read again in this method.
					rasiEndTime = BdltoDou(ref JDateTime);
					// MonDeg is reused for the reading at next sunrise, so after this line it no
					// longer holds the sunrise value; majDays is the sign number at that moment.
					MonDeg = objAstron.CalcDegreePanchang(2, nextSunRiseTime);
					short majDays = System.Convert.ToInt16(System.Math.Floor(MonDeg / 30.0) + 1);
					// Sign 10 at sunrise and 11 at next sunrise means the 300-degree boundary
					// found above fell within the day, so its time is stored as a start.
					if (moonRasi == 10 && majDays == 11)
					{
						// AscdeltoDou rewrites rasiEndTime in place, and only runs when an entry
						// is about to be kept.
						AscdeltoDou(ref rasiEndTime);
                        // Hashtable.Add throws on a repeated key, which the catch would turn into
                        // an early return; keys stay unique because cntDays rises after every Add
                        // and again at the end of each pass.
                        pDayArr.Add(cntDays,piday);
                        pYStart.Add(cntDays,rasiEndTime);
                        pYStartDay.Add(cntDays,day);
						cntDays++;
					}
					// Sign 12 to sign 1 marks the 0-degree crossing and is stored as an end. At
					// most one of the two branches runs per day, since moonRasi can't be both 10
					// and 12.
					if (moonRasi == 12 && majDays == 1)
					{
						AscdeltoDou(ref rasiEndTime);
                        pDayArr.Add(cntDays, piday);
                        pYEnding.Add(cntDays, rasiEndTime);
                        pYEndingDay.Add(cntDays, day);
                        cntDays++;
					}
                    // Assigning nextSunRiseTime to sunRiseTime only keeps the field current
                    // between passes, because the next pass recomputes it from piday.
                    piday = objAstron.AddDays(piday, 1);
                    sunRiseTime = nextSunRiseTime;
					// A day with no entry still uses up one key: with days 0 and 1 quiet and a
					// start on day 2, that start gets key 2 and cntDays is 4 after the pass.
					cntDays++;

				}
			}
			catch(Exception ex)
			{
			}
            // An exception anywhere in the loop is caught without action, so the return then holds
            // the count reached at that point and the tables keep the entries added so far.
            return (cntDays);
		}

		/// <summary>
		/// Walks, for each day, every 6-degree step of Modulo(MonDeg - SunDeg, 360) entered between
		/// sunrise and next sunrise. It stores a start when the step entered is a multiple of 7
		/// from 7 to 56, and an end when it is one past such a multiple, 8 to 57. Keys and the
		/// return value follow the same scheme as CallPanchak: one key per entry plus one per day,
		/// from 0.
		/// </summary>
		public int CallBhadra(DtType piday, int AddMonths, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pYStart, out System.Collections.Hashtable pYEnding, out System.Collections.Hashtable pYStartDay, out System.Collections.Hashtable pYEndingDay)
		{
			Astronomy objAstron = new Astronomy();
            int i;
            TmType oTime;
            DateTime dt;

			oTime = new TmType();


            // these are declarations to store daywise data
            pDayArr = new System.Collections.Hashtable();
            pYStart = new System.Collections.Hashtable();
            pYEnding = new System.Collections.Hashtable();
            pYStartDay = new System.Collections.Hashtable();
            pYEndingDay = new System.Collections.Hashtable();

			double JDateTime;
			double jday, d3;
            short day;
            int cntDays = 0;
			short intDayOfWeek;
			try{
                dt = new DateTime(piday.Year, piday.Month, piday.Day);
                DateTime eday = dt.AddMonths(AddMonths);
                eday = eday.AddDays(-1);
                // Same count as CallPanchak: the range stops the day before
                // dt.AddMonths(AddMonths), so AddMonths 0 scans nothing.
                int gCnt = eday.Subtract(dt).Days + 1;
				GlobalFunction.ActiveSet.OptSunRise=false;
				GlobalFunction.Lmt1=10964;
				oTime.Hour = 12; oTime.Minute = 0; oTime.Second = 0;

                GlobalFunction.ActiveSet.OptSunRise = false;
                for (i = 0; i < gCnt; i++)
                {
                    // sunRiseTime must be reset from piday on every pass, because the inner loop
                    // below reuses it as a search start and leaves it at the last boundary time.
                    jday = objAstron.Days(piday, oTime);
                    sunRiseTime = objAstron.SunRise(jday);	// Calculating Sunrise

                    nextSunRiseTime = objAstron.SunRise(sunRiseTime + 1.5);

					//Calculate Day
					day = (short)(Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360.0 - 1, 7));
					SunDeg = objAstron.CalcDegreePanchang(1, sunRiseTime);
					MonDeg = objAstron.CalcDegreePanchang(2, sunRiseTime);
					// Splits the 0..360 difference into sixty 6-degree steps numbered 0..59; a
					// difference of 100 degrees gives step 16.
					intDayOfWeek = System.Convert.ToInt16(System.Math.Floor((Astronomy.Modulo(MonDeg - SunDeg, 360.0) ) / 6.0));
					// Maps the step onto a cycle: steps 1..56 become (step - 1) % 7, repeating
					// 0..6; steps 57, 58 and 59 become 7, 8 and 9; step 0 is first set to 60, then
					// caught by the next test and set to 10.
					if (intDayOfWeek == 0)
					{
						intDayOfWeek = 60;
					}
					if (intDayOfWeek == 60)
					{
						intDayOfWeek = 10;
					}
					else if (intDayOfWeek > 56)
					{
						intDayOfWeek = (short) (intDayOfWeek - 50);
					}
					else
					{
						intDayOfWeek = (short) ((intDayOfWeek - 1) % 7);
					}
					// sunriseKarana holds the cycle position in the range 1..10 for the current step.
					sunriseKarana = (short) (intDayOfWeek + 1);

					// After the mapping, sunriseKarana is 2 for step 16, 10 for step 59 and 11 for
					// step 0. intDayOfWeek is recomputed as the raw step because the mapping
					// overwrote it.
					intDayOfWeek = System.Convert.ToInt16(System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360.0) / 6.0));
					// d3 is the step after the current one, with 59 wrapping to 0; d3 * 6 is where
					// the current step ends, 102 degrees for step 16.
					d3 = Astronomy.Modulo((intDayOfWeek+1), 60);
					// The search runs from sunrise, so the first time found is the end of the step
					// in force at sunrise.
					JDateTime = CalculateTransit(sunRiseTime, d3 * 6, 3, 1);
					karanaEndTime = BdltoDou(ref JDateTime);
					// One pass per step boundary that falls before next sunrise; each pass handles
					// the boundary just found and then looks for the following one, so a day can
					// add several entries or none.
					while (JDateTime < nextSunRiseTime)
					{
						AscdeltoDou(ref karanaEndTime);
						// Entering step d3 with d3 % 7 == 0 (7, 14 … 56) starts the tracked span,
						// and entering d3 % 7 == 1 (8, 15 … 57) ends it, since the step in between
						// maps to 6 in the cycle. The d3 > 5 test drops boundaries 0 and 1, which
						// also meet the remainders; e.g. d3 28 gives a start at 168 degrees and d3
						// 29 an end at 174.
						if ((d3 % 7) == 0 && d3 > 5)
						{
                            // The start table is written through the indexer while the others use
                            // Add; the key is new either way, since cntDays only grows.
                            pYStart[cntDays] = karanaEndTime;
                            pDayArr.Add(cntDays, piday);
                            pYStartDay.Add(cntDays, day);
                            cntDays++;
						}
						else if ((d3 % 7) == 1 && d3 > 5)
						{
                            // An end found on a day whose start fell on an earlier day is still
                            // stored, under its own key.
                            pYEnding.Add(cntDays, karanaEndTime);
                            pDayArr.Add(cntDays, piday);
                            pYEndingDay.Add(cntDays, day);
                            cntDays++;
						}

						// sunRiseTime is overwritten with the boundary just passed so the next
						// search begins there.
						sunRiseTime = JDateTime;
						// intDayOfWeek takes the step just entered, and d3 moves on one; after
						// boundary 59 the next target is 0 degrees.
						intDayOfWeek = System.Convert.ToInt16(d3);
						d3 = Astronomy.Modulo(d3 + 1, 60);
						JDateTime = CalculateTransit(sunRiseTime, d3 * 6, 3, 1);
						karanaEndTime = BdltoDou(ref JDateTime);
						// sunriseKarana is updated to the step just entered only when a further
						// boundary also lies before next sunrise; otherwise the loop ends and it
						// keeps its earlier value.
						if (JDateTime < nextSunRiseTime)
						{
							if (intDayOfWeek == 0)
							{
								intDayOfWeek = 60;
							}
							if (intDayOfWeek == 60)
							{
								intDayOfWeek = 10;
							}
							else if (intDayOfWeek > 56)
							{
								intDayOfWeek = (short) (intDayOfWeek - 50);
							}
							else
							{
								intDayOfWeek = (short) ((intDayOfWeek - 1) % 7);
							}
							sunriseKarana = (short) (intDayOfWeek + 1);
						}
						else
						{
							break;
						}
					}
                    // piday steps one day and cntDays gains one key per day, as in CallPanchak.
                    piday = objAstron.AddDays(piday, 1);
					cntDays++;
				}
			}
			catch(Exception ex)
			{
			}
			// Returns the next unused key, which with no exception is gCnt plus the number of
			// entries.
			return (cntDays);
		}

		/// <summary>
		/// Finds, for each day, a span whose weekday and nakshatra number are in a fixed table, and
		/// records its start and end as hours through BdltoDou. The nakshatra number comes from
		/// splitting MonDeg into 27 parts of 40/3 degrees. The start is sunrise when the sunrise
		/// nakshatra qualifies, the start transit of the next-sunrise nakshatra when only that one
		/// qualifies, or the edges of a nakshatra that both begins and ends within the day. Keys
		/// start at 2 and rise only when an entry is added, so the return is 2 plus the number of
		/// entries.
		/// </summary>
		public int CallSarvarthSiddhiYogaReport(DtType piday, int AddMonths, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pYStart, out System.Collections.Hashtable pYEnding, out System.Collections.Hashtable pYStartDay, out System.Collections.Hashtable pYEndingDay)
		{
			Astronomy objAstron = new Astronomy();
            int i;
            TmType oTime;
            DateTime dt;
            oTime = new TmType();
			
            // these are declarations to store daywise data
            pDayArr = new System.Collections.Hashtable();
            pYStart = new System.Collections.Hashtable();
            pYEnding = new System.Collections.Hashtable();
            pYStartDay = new System.Collections.Hashtable();
            pYEndingDay = new System.Collections.Hashtable();

            // these are the real local variables
			double  jday = 0, d1 = 0, d2 = 0,d3=0,JulianDT2;
            // Keys begin at 2, so a call that finds nothing returns 2.
            int cntDays=2;
            short intNakshatra, intNakshatra2;
            bool twoNakshatras;
            try{
                dt = new DateTime(piday.Year, piday.Month, piday.Day);
                DateTime eday = dt.AddMonths(AddMonths);
                eday = eday.AddDays(-1);
                // Day count as in CallPanchak: the range ends the day before
                // dt.AddMonths(AddMonths).
                int gCnt = eday.Subtract(dt).Days + 1;

                GlobalFunction.ActiveSet.OptSunRise=false;
				GlobalFunction.Lmt1=10964;
				oTime.Hour = 12; oTime.Minute = 0; oTime.Second = 0;


                for (i = 0; i < gCnt; i++)
                {
                    jday = objAstron.Days(piday, oTime);
                    sunRiseTime = objAstron.SunRise(jday);	// Calculating Sunrise
                    // weekDay is computed here only for the first day. After that it is advanced by
                    // one, mod 7, at the end of each pass rather than recomputed.
                    weekDay = (short)(Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360.0 - 1, 7));
                    // Next sunrise bounds the day; any end found later is clamped to it.
                    nextSunRiseTime = objAstron.SunRise(sunRiseTime + 1.5);

                    MonDeg = objAstron.CalcDegreePanchang(2, sunRiseTime);
                    // Nakshatra number 0..26 from parts of 40/3 degrees: MonDeg 100 gives
                    // floor(7.5) = 7, and MonDeg 359 gives 26.
                    intNakshatra = System.Convert.ToInt16(System.Math.Floor(Astronomy.Modulo(MonDeg, 360.0) * 3 / 40));

                    // d2 is the span start and d1 its end, both as day numbers; 0 means nothing of
                    // that kind for the day.
                    d1 = 0;
                    d2 = 0;
                    // A match at sunrise means the span is in force at sunrise, so its start is
                    // taken as sunrise. Several weekdays appear twice in this condition with
                    // further numbers, and any match qualifies.
                    if ((weekDay == 0 && (intNakshatra == 12 || intNakshatra == 18)) ||
                        (weekDay == 1 && (intNakshatra == 21 || intNakshatra == 3 || intNakshatra == 4 || intNakshatra == 7 || intNakshatra == 16)) ||
                        (weekDay == 2 && (intNakshatra == 0 || intNakshatra == 25 || intNakshatra == 2 || intNakshatra == 8)) ||
                        (weekDay == 3 && (intNakshatra == 3 || intNakshatra == 16 || intNakshatra == 12 || intNakshatra == 2 || intNakshatra == 4)) ||
                        (weekDay == 4 && (intNakshatra == 26 || intNakshatra == 16 || intNakshatra == 0 || intNakshatra == 6 || intNakshatra == 7)) || 
                        (weekDay == 5 && (intNakshatra == 26 || intNakshatra == 16 || intNakshatra == 0 || intNakshatra == 6 || intNakshatra == 21)) || 
                        (weekDay == 6 && (intNakshatra == 21 || intNakshatra == 3 || intNakshatra == 14)) || 
                        (weekDay == 0 && (intNakshatra == 11 || intNakshatra == 20 || intNakshatra == 25 || intNakshatra == 7 || intNakshatra == 0)) || 
                         (weekDay == 1 && (intNakshatra == 4 || intNakshatra == 7)) || 
                         (weekDay == 2 && (intNakshatra == 2)) || 
                         (weekDay == 4 && (intNakshatra == 7)) || 
                         (weekDay == 5 && (intNakshatra == 21)))
                    {
                        d2 = sunRiseTime;
                        // twoNakshatras marks pairs whose following nakshatra also qualifies for
                        // the same weekday, e.g. weekday 0 with 11, whose successor 12 is in the
                        // weekday-0 list; the span then covers both.
                        twoNakshatras = (weekDay == 0 && intNakshatra == 11) ||
                             (weekDay == 1 && intNakshatra == 3) ||
                             (weekDay == 3 && (intNakshatra == 2 || intNakshatra == 3)) ||
                             (weekDay == 4 && (intNakshatra == 6 || intNakshatra == 26)) ||
                             (weekDay == 5 && intNakshatra == 26);
                        if (twoNakshatras)
                        {
                            // With two nakshatras the end target is the far edge of the next one,
                            // (n + 2) * 40/3 degrees, which is 173.33 for n = 11. Otherwise it is
                            // the edge of the current one, 160 degrees for n = 11.
                            d3 = CalculateTransit(sunRiseTime, (intNakshatra + 2) * 40.0f / 3, 2, 1);
                        }
                        else
                        {
                            d3 = CalculateTransit(sunRiseTime, (intNakshatra + 1) * 40.0f / 3, 2, 1);
                        }
                        // The end is clamped to nextSunRiseTime, so a span running past the next
                        // sunrise is cut at the day's end.
                        if (d3 > nextSunRiseTime)
                        {
                            d1 = nextSunRiseTime;
                        }
                        else
                        {
                            d1 = d3;
                        }
                        // For a one-nakshatra span, the nakshatra at next sunrise is also tested;
                        // if it qualifies, a second span lies later in the same day. The first
                        // span is written at once, and d1 and d2 are reloaded for the second,
                        // which the shared code below records.
                        if (!twoNakshatras)
                        {
                            MonDeg = objAstron.CalcDegreePanchang(2, nextSunRiseTime);
                            intNakshatra2 = System.Convert.ToInt16(System.Math.Floor(Astronomy.Modulo(MonDeg, 360.0) * 3 / 40));
                            if ((weekDay == 0 && (intNakshatra2 == 12 || intNakshatra2 == 18 || intNakshatra2 == 11 || intNakshatra2 == 20 || intNakshatra2 == 25 || intNakshatra2 == 7 || intNakshatra2 == 0)) ||
                                (weekDay == 1 && (intNakshatra2 == 21 || intNakshatra2 == 3 || intNakshatra2 == 4 || intNakshatra2 == 7 || intNakshatra2 == 16)) ||
                                (weekDay == 2 && (intNakshatra2 == 0 || intNakshatra2 == 25 || intNakshatra2 == 2 || intNakshatra2 == 8)) ||
                                (weekDay == 3 && (intNakshatra2 == 3 || intNakshatra2 == 16 || intNakshatra2 == 12 || intNakshatra2 == 2 || intNakshatra2 == 4)) ||
                                (weekDay == 4 && (intNakshatra2 == 26 || intNakshatra2 == 16 || intNakshatra2 == 0 || intNakshatra2 == 6 || intNakshatra2 == 7)) ||
                                (weekDay == 5 && (intNakshatra2 == 26 || intNakshatra2 == 16 || intNakshatra2 == 0 || intNakshatra2 == 6 || intNakshatra2 == 21)) ||
                                (weekDay == 6 && (intNakshatra2 == 21 || intNakshatra2 == 3 || intNakshatra2 == 14)))
                            {
                                // JulianDT2 is BdltoDou's form of sunrise, the base to which hour
                                // offsets are added; sunRiseTime is passed by ref before it is
                                // used in the offsets.
                                JulianDT2 = BdltoDou(ref sunRiseTime);
                                if (d2 > 0)
                                {
                                    pDayArr.Add(cntDays, piday);
                                    // Converts the Julian-day offset from sunrise into hours and
                                    // adds it to the sunrise value returned by BdltoDou. Example: 0.25
                                    // days after sunrise gives 6 hours plus the converted sunrise.
                                    d2 = (d2 - sunRiseTime) *24+ JulianDT2;
                                    pYStart.Add(cntDays, d2);
                                    pYStartDay.Add(cntDays, weekDay);
                                    cntDays++;
                                }
                                if (d1 > 0)
                                {
                                    pDayArr.Add(cntDays, piday);
                                    // The end is converted the same way; an end half a day after
                                    // sunrise adds 12 hours to JulianDT2.
                                    d1 = (d1 - sunRiseTime) *24 + JulianDT2;
                                    pYEnding.Add(cntDays, d1);
                                    pYEndingDay.Add(cntDays, weekDay);
                                    cntDays++;
                                }
                                // The second span runs from the transit to intNakshatra2's
                                // starting degree, 93.33 degrees for 7, until next sunrise; d2 and
                                // d1 hold raw day numbers again here.
                                d1 = nextSunRiseTime;
                                d3 = CalculateTransit(sunRiseTime, intNakshatra2 * 40.0f / 3, 2, 1);
                                d2 = d3;
                            }
                        }
                    }
                    else
                    {
                        // The sunrise nakshatra does not qualify, so the nakshatra at next sunrise
                        // is tested instead.
                        MonDeg = objAstron.CalcDegreePanchang(2, nextSunRiseTime);
                        short intNakshatra1 = System.Convert.ToInt16(System.Math.Floor(Astronomy.Modulo(MonDeg, 360.0) * 3 / 40));
                        if ((weekDay == 0 && intNakshatra1 == 12) ||
                            (weekDay == 1 && intNakshatra1 == 4) ||
                            (weekDay == 2 && intNakshatra1 == 0) ||
                            (weekDay == 3 && intNakshatra1 == 16) ||
                            (weekDay == 4 && intNakshatra1 == 7) ||
                            (weekDay == 5 && intNakshatra1 == 26) ||
                            (weekDay == 6 && intNakshatra1 == 3) || 
                             (weekDay == 0 && (intNakshatra1 == 12 || intNakshatra1 == 18 || intNakshatra1 == 11 || intNakshatra1 == 20 || intNakshatra1 == 25 || intNakshatra1 == 7 || intNakshatra1 == 0)) || 
                            (weekDay == 1 && (intNakshatra1 == 21 || intNakshatra1 == 3 || intNakshatra1 == 4 || intNakshatra1 == 7 || intNakshatra1 == 16)) || 
                            (weekDay == 2 && (intNakshatra1 == 0 || intNakshatra1 == 25 || intNakshatra1 == 2 || intNakshatra1 == 8)) || 
                            (weekDay == 3 && (intNakshatra1 == 3 || intNakshatra1 == 16 || intNakshatra1 == 12 || intNakshatra1 == 2 || intNakshatra1 == 4)) || 
                            (weekDay == 4 && (intNakshatra1 == 26 || intNakshatra1 == 16 || intNakshatra1 == 0 || intNakshatra1 == 6 || intNakshatra1 == 7)) || 
                            (weekDay == 5 && (intNakshatra1 == 26 || intNakshatra1 == 16 || intNakshatra1 == 0 || intNakshatra1 == 6 || intNakshatra1 == 21)) || 
                            (weekDay == 6 && (intNakshatra1 == 21 || intNakshatra1 == 3 || intNakshatra1 == 14)) )
                        {
                            // A qualifying next-sunrise nakshatra gives a span from its start
                            // transit to the end of the day.
                            d1 = nextSunRiseTime;
                            d2 = CalculateTransit(sunRiseTime, intNakshatra1 * 40.0f / 3, 2, 1);
                        }
                        else
                        {
                            // A difference of 2 means the nakshatra moved on two numbers between
                            // sunrises, so nakshatra n + 1 both began and ended within the day.
                            // Adding 27 keeps the wrap right: n = 26 and n1 = 1 give 2.
                            if ((intNakshatra1-intNakshatra+27)%27 == 2)
                            {
                                // This table is keyed by n1, one past the middle nakshatra under
                                // test; a match selects the middle nakshatra's whole span.
                                if ((weekDay == 0 && (intNakshatra1 == 13 || intNakshatra1 == 19)) ||
                                    (weekDay == 1 && (intNakshatra1 == 5 || intNakshatra1 == 4 || intNakshatra1 == 22 || intNakshatra1 == 8 || intNakshatra1 == 17)) ||
                                    (weekDay == 2 && (intNakshatra1 == 1 || intNakshatra1 == 26 || intNakshatra1 == 9 || intNakshatra1 == 3)) ||
                                    (weekDay == 3 && (intNakshatra1 == 3 || intNakshatra1 == 4 || intNakshatra1 == 17 || intNakshatra1 == 5 || intNakshatra1 == 13)) ||
                                    (weekDay == 4 && (intNakshatra1 == 8 || intNakshatra1 == 17 || intNakshatra1 == 7 || intNakshatra1 == 0 || intNakshatra1 == 1)) ||
                                    (weekDay == 5 && (intNakshatra1 == 0 || intNakshatra1 == 17 || intNakshatra1 == 7 || intNakshatra1 == 1 || intNakshatra1 == 22)) ||
                                    (weekDay == 6 && (intNakshatra1 == 15 || intNakshatra1 == 22 || intNakshatra1 == 4)) ||
                                     (weekDay == 0 && (intNakshatra1 == 12 || intNakshatra1 == 21 || intNakshatra1 == 26 || intNakshatra1 == 8 || intNakshatra1 == 1)) ||
                                    (weekDay == 4 && (intNakshatra1 == 0 || intNakshatra1 == 17 || intNakshatra1 == 1 || intNakshatra1 == 7 || intNakshatra1 == 8))
                                    )
                                {
                                    // d2 becomes the transit into the middle nakshatra at (n + 1)
                                    // * 40/3 degrees, and d1 the transit into n1 at n1 * 40/3
                                    // degrees, which ends it.
                                    d1 = CalculateTransit(sunRiseTime, ((intNakshatra + 1) * 40.0f / 3), 2, 1);
                                    d2 = d1;
                                    d1 = CalculateTransit(sunRiseTime, (intNakshatra1 % 27) * 40.0f / 3, 2, 1);
                                }
                                else
                                {
                                    d2 = 0;
                                    d1 = 0;
                                }
                            }
                            else
                            {
                                d2 = 0;
                                d1 = 0;
                            }
                        }
                    }
                    // A start later than its end is dropped by zeroing both; when both are already
                    // 0 the test is false and nothing changes.
                    if (d2 > d1)
                    {
                        d2 = 0;
                        d1 = 0;
                    }
                    // The shared recording step; for this day the branch above may already have
                    // written a first span under earlier keys.
                    JulianDT2 = BdltoDou(ref sunRiseTime);
                    // Each recorded value gets its own key, so a span found whole takes two
                    // consecutive keys, start first.
                    if (d2 > 0)
                    {
                        pDayArr.Add(cntDays, piday);
                        d2 = (d2 - sunRiseTime) *24+ JulianDT2;
                        pYStart.Add(cntDays, d2);
                        pYStartDay.Add(cntDays, weekDay);
                        cntDays++;
                    }
                    if (d1 > 0)
                    {
                        pDayArr.Add(cntDays, piday);
                        d1 = (d1 - sunRiseTime) *24 + JulianDT2;
                        pYEnding.Add(cntDays, d1);
                        pYEndingDay.Add(cntDays, weekDay);
                        cntDays++;
                    }

                    // sunRiseTime is handed on as the next day's start, but it is recomputed from piday at
                    // the top of the loop.
                    piday = objAstron.AddDays(piday, 1);
                    sunRiseTime = nextSunRiseTime;
                    // weekDay is advanced modulo 7 here, but the top of the next pass overwrites
                    // it with the value computed from sunrise.
                    weekDay = System.Convert.ToInt16((weekDay + 1) % 7);

				}
			}
			catch(Exception ex)
			{
			}
            // With no exception the result is 2 plus the number of entries written, not a number
            // of days.
            return (cntDays);
		} 


        /// <summary>
        /// Uses the same span search as CallSarvarthSiddhiYogaReport, but with one qualifying
        /// nakshatra per weekday and no two-nakshatra or second-span handling. The span is the
        /// sunrise nakshatra clamped to next sunrise, the next-sunrise nakshatra from its start
        /// transit, or a middle nakshatra that began and ended during the day.
        /// </summary>
        public int CallAmritSiddhiYogaReport(DtType piday, int AddMonths, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pYStart, out System.Collections.Hashtable pYEnding, out System.Collections.Hashtable pYStartDay, out System.Collections.Hashtable pYEndingDay)
        {
			Astronomy objAstron = new Astronomy();
            int i;
            TmType oTime;
            DateTime dt;
			
			oTime = new TmType();


            // these are declarations to store daywise data
            pDayArr = new System.Collections.Hashtable();
            pYStart = new System.Collections.Hashtable();
            pYEnding = new System.Collections.Hashtable();
            pYStartDay = new System.Collections.Hashtable();
            pYEndingDay = new System.Collections.Hashtable();


			double d1 = 0, d2 = 0,d3=0, JulianDT2;
			double jday;
            // Keys begin at 2, and the return is 2 plus the entries written.
            int cntDays=2;
			short intNakshatra;
			try{

                dt = new DateTime(piday.Year, piday.Month, piday.Day);
                DateTime eday = dt.AddMonths(AddMonths);
                eday = eday.AddDays(-1);
                // The range ends the day before dt.AddMonths(AddMonths), as in CallPanchak.
                int gCnt = eday.Subtract(dt).Days + 1;

                GlobalFunction.ActiveSet.OptSunRise=false;
				GlobalFunction.Lmt1=10964;
				oTime.Hour = 12; oTime.Minute = 0; oTime.Second = 0;


                for (i = 0; i < gCnt; i++)
                {
                        jday = objAstron.Days(piday, oTime);
                        sunRiseTime = objAstron.SunRise(jday);	// Calculating Sunrise
                        // weekDay is recomputed from sunrise each pass, so the increment at the
                        // end of the pass does not carry over.
                        weekDay = (short)(Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360.0 - 1, 7));
                        nextSunRiseTime = objAstron.SunRise(sunRiseTime + 1.5);

                        MonDeg = objAstron.CalcDegreePanchang(2, sunRiseTime);
                        // Nakshatra number 0..26 in parts of 40/3 degrees.
                        intNakshatra = System.Convert.ToInt16(System.Math.Floor(Astronomy.Modulo(MonDeg, 360.0) * 3 / 40));

                        d1 = 0;
                        d2 = 0;
                        // One nakshatra per weekday 0..6. A match at sunrise starts the span at
                        // sunrise and ends it at the transit past (n + 1) * 40/3 degrees or at
                        // next sunrise, whichever is earlier.
                        if ((weekDay == 0 && intNakshatra == 12)
                            || (weekDay == 1 && intNakshatra == 4)
                            || (weekDay == 2 && intNakshatra == 0)
                            || (weekDay == 3 && intNakshatra == 16)
                            || (weekDay == 4 && intNakshatra == 7)
                            || (weekDay == 5 && intNakshatra == 26)
                            || (weekDay == 6 && intNakshatra == 3)
                            )
                        {
                            d2 = sunRiseTime;
                            d3 = CalculateTransit(sunRiseTime, (intNakshatra + 1) * 40.0f / 3, 2, 1);
                            if (d3 > nextSunRiseTime)
                            {
                                d1 = nextSunRiseTime;
                            }
                            else
                            {
                                d1 = d3;
                            }
                        }
                        else
                        {
                            // MonDeg is overwritten with the next-sunrise reading, so after this
                            // line it no longer holds the sunrise value.
                            MonDeg = objAstron.CalcDegreePanchang(2, nextSunRiseTime);
                            short intNakshatra1 = System.Convert.ToInt16(System.Math.Floor(Astronomy.Modulo(MonDeg, 360.0) * 3 / 40));
                            // A match only at next sunrise means the span begins during the day at
                            // the transit into intNakshatra1 and runs to the day's end.
                            if ((weekDay == 0 && intNakshatra1 == 12)
                                || (weekDay == 1 && intNakshatra1 == 4)
                                || (weekDay == 2 && intNakshatra1 == 0)
                                || (weekDay == 3 && intNakshatra1 == 16)
                                || (weekDay == 4 && intNakshatra1 == 7)
                                || (weekDay == 5 && intNakshatra1 == 26)
                                || (weekDay == 6 && intNakshatra1 == 3)
                                )
                            {
                                d1 = nextSunRiseTime;
                                d2 = CalculateTransit(sunRiseTime, (intNakshatra1) * 40.0f / 3, 2, 1);
                            }
                            else
                            {
                                // When the nakshatra advanced by two, the table below is each
                                // weekday's sunrise value plus one, wrapping 26 to 0 for weekday
                                // 5. A match means the qualifying nakshatra fell wholly inside the
                                // day.
                                if ((intNakshatra1 - intNakshatra + 27) % 27 == 2)
                                {
                                    if ((weekDay == 0 && intNakshatra1 == 13)
                                        || (weekDay == 1 && intNakshatra1 == 5)
                                        || (weekDay == 2 && intNakshatra1 == 1)
                                        || (weekDay == 3 && intNakshatra1 == 17)
                                        || (weekDay == 4 && intNakshatra1 == 8)
                                        || (weekDay == 5 && intNakshatra1 == 0)
                                        || (weekDay == 6 && intNakshatra1 == 4)
                                        )
                                    {
                                        // d2 is the transit into that middle nakshatra and d1 the
                                        // transit into n1, which ends it.
                                        d1 = CalculateTransit(sunRiseTime,  (intNakshatra + 1) * 40.0f / 3, 2, 1);
                                        d2 = d1;
                                        d1 = CalculateTransit(sunRiseTime, (intNakshatra1 % 27) * 40.0f / 3, 2, 1);
                                    }
                                    else
                                    {
                                        d2 = 0;
                                        d1 = 0;
                                    }
                                }
                                else
                                {
                                    d2 = 0;
                                    d1 = 0;
                                }
                            }
                        }

                        // Times become hour offsets from sunrise added to JulianDT2, BdltoDou's
                        // form of sunrise.
                        JulianDT2 = BdltoDou(ref sunRiseTime);


                        // A start and an end are written under separate keys, start first, and
                        // each key also maps to piday in pDayArr.
                        if (d2 > 0)
                        {
                            pDayArr.Add(cntDays, piday);
                            d2 = (d2 - sunRiseTime) *24+ JulianDT2;
                            pYStart.Add(cntDays, d2);
                            pYStartDay.Add(cntDays, weekDay);
                            cntDays++;
                        }
                        if (d1 > 0)
                        {
                            pDayArr.Add(cntDays, piday);
                            d1 = (d1 - sunRiseTime) *24+ JulianDT2;
                            pYEnding.Add(cntDays, d1);
                            pYEndingDay.Add(cntDays, weekDay);
                            cntDays++;
                        }

                        piday = objAstron.AddDays(piday, 1);
                        sunRiseTime = nextSunRiseTime;
                        // The advanced weekDay is replaced at the top of the next pass.
                        weekDay = System.Convert.ToInt16((weekDay + 1) % 7);

				}
			}
			catch(Exception ex)
			{
			}
            // The return is 2 plus the number of entries written.
            return (cntDays);
		} 
		//END Funtion CallAmritSiddhiYogaReport


        public int CallSiddhiNakshatraYogaReport(DtType piday, int AddMonths, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pYStart, out System.Collections.Hashtable pYEnding, out System.Collections.Hashtable pYStartDay, out System.Collections.Hashtable pYEndingDay)
        {
			// Same span search as CallAmritSiddhiYogaReport with a different weekday table,
			// storing hours from sunrise through BdltoDou under keys from 2.
			Astronomy objAstron = new Astronomy();
            int i;
            TmType oTime;
            DateTime dt;
			oTime = new TmType();
			
            // these are declarations to store daywise data
            pDayArr = new System.Collections.Hashtable();
            pYStart = new System.Collections.Hashtable();
            pYEnding = new System.Collections.Hashtable();
            pYStartDay = new System.Collections.Hashtable();
            pYEndingDay = new System.Collections.Hashtable();


			double d1 = 0, d2 = 0,d3=0, JulianDT2;
			double jday;
            // Keys begin at 2.
            int cntDays=2;
			short intNakshatra;
			try{

                dt = new DateTime(piday.Year, piday.Month, piday.Day);
                DateTime eday = dt.AddMonths(AddMonths);
                // Here eday is dt.AddMonths itself, so that day is included: 1 January with
                // AddMonths 1 gives 32 passes, and AddMonths 0 gives one.
                int gCnt = eday.Subtract(dt).Days + 1;

                GlobalFunction.ActiveSet.OptSunRise=false;
				GlobalFunction.Lmt1=10964;
				oTime.Hour = 12; oTime.Minute = 0; oTime.Second = 0;


                for (i = 0; i < gCnt; i++)
                {
                        jday = objAstron.Days(piday, oTime);
                        sunRiseTime = objAstron.SunRise(jday);	// Calculating Sunrise
                        // weekDay is recomputed from sunrise on every pass.
                        weekDay = (short)(Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360.0 - 1, 7));
                        nextSunRiseTime = objAstron.SunRise(sunRiseTime + 1.5);

                        MonDeg = objAstron.CalcDegreePanchang(2, sunRiseTime);
                        intNakshatra = System.Convert.ToInt16(System.Math.Floor(Astronomy.Modulo(MonDeg, 360.0) * 3 / 40));

                        d1 = 0;
                        d2 = 0;
                        // A match at sunrise: the span starts at sunrise and ends at the transit
                        // past (n + 1) * 40/3 degrees or at next sunrise, whichever comes first;
                        // for n = 18 that target is 253.33 degrees.
                        if ((weekDay == 0 && intNakshatra == 18)
                            || (weekDay == 1 && intNakshatra == 21)
                            || (weekDay == 2 && intNakshatra == 25)
                            || (weekDay == 3 && intNakshatra == 2)
                            || (weekDay == 4 && intNakshatra == 6)
                            || (weekDay == 5 && intNakshatra == 10)
                            || (weekDay == 6 && intNakshatra == 14)
                            )
                        {
                            d2 = sunRiseTime;
                            d3 = CalculateTransit(sunRiseTime, (intNakshatra + 1) * 40.0f / 3, 2, 1);
                            if (d3 > nextSunRiseTime)
                            {
                                d1 = nextSunRiseTime;
                            }
                            else
                            {
                                d1 = d3;
                            }
                        }
                        else
                        {
                            // The sunrise nakshatra does not qualify, so the one at next sunrise
                            // is tested against the same table.
                            MonDeg = objAstron.CalcDegreePanchang(2, nextSunRiseTime);
                            short intNakshatra1 = System.Convert.ToInt16(System.Math.Floor(Astronomy.Modulo(MonDeg, 360.0) * 3 / 40));
                            if ((weekDay == 0 && intNakshatra1 == 18)
                                || (weekDay == 1 && intNakshatra1 == 21)
                                || (weekDay == 2 && intNakshatra1 == 25)
                                || (weekDay == 3 && intNakshatra1 == 2)
                                || (weekDay == 4 && intNakshatra1 == 6)
                                || (weekDay == 5 && intNakshatra1 == 10)
                                || (weekDay == 6 && intNakshatra1 == 14)
                                )
                            {
                                // The span starts at the transit into intNakshatra1, e.g. 333.33
                                // degrees for 25, and runs to next sunrise.
                                d1 = nextSunRiseTime;
                                d2 = CalculateTransit(sunRiseTime, (intNakshatra1) * 40.0f / 3, 2, 1);
                            }
                            else
                            {
                                // A difference of 2 means one whole nakshatra lay within the day.
                                if ((intNakshatra1 - intNakshatra + 27) % 27 == 2)
                                {
                                    // Each weekday's value here is its sunrise-table value plus
                                    // one, e.g. 18 becomes 19 for weekday 0, so a match picks that
                                    // weekday's nakshatra when it sits in the middle.
                                    if ((weekDay == 0 && intNakshatra1 == 19)
                                        || (weekDay == 1 && intNakshatra1 == 22)
                                        || (weekDay == 2 && intNakshatra1 == 26)
                                        || (weekDay == 3 && intNakshatra1 == 3)
                                        || (weekDay == 4 && intNakshatra1 == 7)
                                        || (weekDay == 5 && intNakshatra1 == 11)
                                        || (weekDay == 6 && intNakshatra1 == 15)
                                        )
                                    {
                                        // The middle nakshatra runs from the transit at (n + 1) *
                                        // 40/3 degrees to the transit at n1 * 40/3 degrees.
                                        d1 = CalculateTransit(sunRiseTime,  (intNakshatra + 1) * 40.0f / 3, 2, 1);
                                        d2 = d1;
                                        d1 = CalculateTransit(sunRiseTime, (intNakshatra1 % 27) * 40.0f / 3, 2, 1);
                                    }
                                    else
                                    {
                                        d2 = 0;
                                        d1 = 0;
                                    }
                                }
                                else
                                {
                                    d2 = 0;
                                    d1 = 0;
                                }
                            }
                        }

                        // Times become hour offsets from sunrise added to JulianDT2.
                        JulianDT2 = BdltoDou(ref sunRiseTime);


                        // Start and end each get their own key, and pDayArr holds piday under
                        // both.
                        if (d2 > 0)
                        {
                            pDayArr.Add(cntDays, piday);
                            d2 = (d2 - sunRiseTime)*24 + JulianDT2;
                            pYStart.Add(cntDays, d2);
                            pYStartDay.Add(cntDays, weekDay);
                            cntDays++;
                        }
                        if (d1 > 0)
                        {
                            pDayArr.Add(cntDays, piday);
                            d1 = (d1 - sunRiseTime)*24 + JulianDT2;
                            pYEnding.Add(cntDays, d1);
                            pYEndingDay.Add(cntDays, weekDay);
                            cntDays++;
                        }

                        piday = objAstron.AddDays(piday, 1);
                        sunRiseTime = nextSunRiseTime;
                        // Overwritten at the top of the next pass.
                        weekDay = System.Convert.ToInt16((weekDay + 1) % 7);

				}
			}
			catch(Exception ex)
			{
			}
            // The return is 2 plus the number of entries written.
            return (cntDays);
		} 
		//END Funtion CallSiddhiNakshatraYogaReport

        public int CallPrashastYogaReport(DtType piday, int AddMonths, out System.Collections.Hashtable pDayArr, out System.Collections.Hashtable pYStart, out System.Collections.Hashtable pYEnding, out System.Collections.Hashtable pYStartDay, out System.Collections.Hashtable pYEndingDay)
        {
			// Same span search as CallAmritSiddhiYogaReport with another weekday table, storing
			// hours from sunrise through BdltoDou under keys from 2.
			Astronomy objAstron = new Astronomy();
            int i;
            TmType oTime;
            DateTime dt;
			
			oTime = new TmType();


            // these are declarations to store daywise data
            pDayArr = new System.Collections.Hashtable();
            pYStart = new System.Collections.Hashtable();
            pYEnding = new System.Collections.Hashtable();
            pYStartDay = new System.Collections.Hashtable();
            pYEndingDay = new System.Collections.Hashtable();


			double d1 = 0, d2 = 0,d3=0, JulianDT2;
			double jday;
            // Keys begin at 2.
            int cntDays=2;
			short intNakshatra;
			try{

                dt = new DateTime(piday.Year, piday.Month, piday.Day);
                DateTime eday = dt.AddMonths(AddMonths);
                // eday is dt.AddMonths itself, so that day is scanned too: 1 January with
                // AddMonths 1 gives 32 passes.
                int gCnt = eday.Subtract(dt).Days + 1;

                GlobalFunction.ActiveSet.OptSunRise=false;
				GlobalFunction.Lmt1=10964;
				oTime.Hour = 12; oTime.Minute = 0; oTime.Second = 0;


                for (i = 0; i < gCnt; i++)
                {
                        jday = objAstron.Days(piday, oTime);
                        sunRiseTime = objAstron.SunRise(jday);	// Calculating Sunrise
                        // weekDay comes from sunrise on each pass, as in the methods above.
                        weekDay = (short)(Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360.0 - 1, 7));
                        nextSunRiseTime = objAstron.SunRise(sunRiseTime + 1.5);

                        MonDeg = objAstron.CalcDegreePanchang(2, sunRiseTime);
                        intNakshatra = System.Convert.ToInt16(System.Math.Floor(Astronomy.Modulo(MonDeg, 360.0) * 3 / 40));

                        d1 = 0;
                        d2 = 0;
                        // A sunrise match starts the span at sunrise; the end is the transit past
                        // (n + 1) * 40/3 degrees or next sunrise, whichever is earlier, and for
                        // weekday 0 with n = 26 the target is 360 degrees.
                        if ((weekDay == 0 && intNakshatra == 26)
                            || (weekDay == 1 && intNakshatra == 12)
                            || (weekDay == 2 && intNakshatra == 7)
                            || (weekDay == 3 && intNakshatra == 3)
                            || (weekDay == 4 && intNakshatra == 14)
                            || (weekDay == 5 && intNakshatra == 11)
                            || (weekDay == 6 && intNakshatra == 18)
                            )
                        {
                            d2 = sunRiseTime;

                            d3 = CalculateTransit(sunRiseTime, (intNakshatra + 1) * 40.0f / 3, 2, 1);
                            if (d3 > nextSunRiseTime)
                            {
                                d1 = nextSunRiseTime;
                            }
                            else
                            {
                                d1 = d3;
                            }
                        }
                        else
                        {
                            // The next-sunrise nakshatra decides the case when the sunrise one
                            // does not qualify.
                            MonDeg = objAstron.CalcDegreePanchang(2, nextSunRiseTime);
                            short intNakshatra1 = System.Convert.ToInt16(System.Math.Floor(Astronomy.Modulo(MonDeg, 360.0) * 3 / 40));
                            // A match here gives a span from the transit into intNakshatra1 to the
                            // day's end.
                            if ((weekDay == 0 && intNakshatra1 == 26)
                                || (weekDay == 1 && intNakshatra1 == 12)
                                || (weekDay == 2 && intNakshatra1 == 7)
                                || (weekDay == 3 && intNakshatra1 == 3)
                                || (weekDay == 4 && intNakshatra1 == 14)
                                || (weekDay == 5 && intNakshatra1 == 11)
                                || (weekDay == 6 && intNakshatra1 == 18)
                                )
                            {
                                d1 = nextSunRiseTime;
                                d2 = CalculateTransit(sunRiseTime, (intNakshatra1) * 40.0f / 3, 2, 1);
                            }
                            else
                            {
                                // A two-number advance means the middle nakshatra began and ended
                                // within the day.
                                if ((intNakshatra1 - intNakshatra + 27) % 27 == 2)
                                {
                                    // Each weekday's entry is its sunrise value plus one, with
                                    // weekday 0 wrapping 26 to 0, so a match selects that
                                    // weekday's nakshatra in the middle.
                                    if ((weekDay == 0 && intNakshatra1 == 0)
                                        || (weekDay == 1 && intNakshatra1 == 13)
                                        || (weekDay == 2 && intNakshatra1 == 8)
                                        || (weekDay == 3 && intNakshatra1 == 4)
                                        || (weekDay == 4 && intNakshatra1 == 15)
                                        || (weekDay == 5 && intNakshatra1 == 12)
                                        || (weekDay == 6 && intNakshatra1 == 19)
                                        )
                                    {
                                        // The middle nakshatra spans the transits at (n + 1) *
                                        // 40/3 and n1 * 40/3 degrees.
                                        d1 = CalculateTransit(sunRiseTime, (intNakshatra + 1) * 40.0f / 3, 2, 1);
                                        d2 = d1;
                                        d1 = CalculateTransit(sunRiseTime, (intNakshatra1 % 27) * 40.0f / 3, 2, 1);
                                    }
                                    else
                                    {
                                        d2 = 0;
                                        d1 = 0;
                                    }
                                }
                                else
                                {
                                    d2 = 0;
                                    d1 = 0;
                                }
                            }
                        }
                        // JulianDT2 is the base for converting both times to hours after sunrise.
                        JulianDT2 = BdltoDou(ref sunRiseTime);
                        // The start is written first under its own key, the end under the next
                        // one.
                        if (d2 > 0)
                        {
                            pDayArr.Add(cntDays, piday);
                            d2 = (d2 - sunRiseTime)*24+ JulianDT2;
                            pYStart.Add(cntDays, d2);
                            pYStartDay.Add(cntDays, weekDay);
                            cntDays++;
                        }
                        if (d1 > 0)
                        {
                            pDayArr.Add(cntDays, piday);
                            d1 = (d1 - sunRiseTime)*24+ JulianDT2;
                            pYEnding.Add(cntDays, d1);
                            pYEndingDay.Add(cntDays, weekDay);
                            cntDays++;
                        }

                        piday = objAstron.AddDays(piday, 1);
                        sunRiseTime = nextSunRiseTime;
                        // The advanced weekDay is replaced at the top of the next pass.
                        weekDay = System.Convert.ToInt16((weekDay + 1) % 7);




				}
			}
			catch(Exception ex)
			{
			}
            // The return is 2 plus the number of entries, or the count reached when an exception
            // stopped the loop.
            return (cntDays);
		} 
		//END Funtion CallPrashastYogaReport


    }
}

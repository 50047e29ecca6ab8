/*
 * Builds month-long panchang tables from a start date. For each day from piday to the last day of
 * its month, the methods find sunrise and the next sunrise, read the Sun and Moon longitudes at
 * sunrise, and record the element in force at sunrise; CallPanchang3Report also records tithi,
 * paksha, lunar month, era years and sun and moon times. Each element is then followed through
 * CalculateTransit from one boundary to the next, adding a table row for every later element that
 * also ends before the next sunrise. Results go into Hashtables keyed by a shared row number, and
 * the return value is the next unused row, which is the count of rows filled. Intermediate values
 * pass through instance fields such as sunRiseTime, nextSunRiseTime, SunDeg, MonDeg and the
 * end-time fields, so two calls running at once on one instance would overwrite each other's
 * values.
 */
using System;
using System.Collections;
namespace DallaRa
{
	public partial class Panchang
	{
		#region Panchang5

        /// <summary>
        /// Fills four tables keyed by row: pDayArr with the day of month, pDay with the weekday
        /// number, pNakshatra with the 0-based nakshatra, and pNEnding with its end time, or 0 when
        /// it lasts past the next sunrise. An exception inside the loop is swallowed, and the row
        /// reached at that point is returned.
        /// </summary>
        public int CallNakshatraReport(DtType piday, out Hashtable pDayArr,out Hashtable pDay,out Hashtable pNakshatra, out Hashtable pNEnding)
        {
            Astronomy astro = new Astronomy();
            int dayCount;
            TmType noon;
            noon = new TmType();
            pDayArr = new Hashtable();
            pDay = new Hashtable();
            pNakshatra = new Hashtable();
            pNEnding = new Hashtable();
            double sunRise, sunSet;
            short nakshatraIndex;
            double transit, nextNakshatra;
            double julianDay = 0;
            // These global settings are written before any astronomy call and are left set when
            // the method returns.
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964d;

            noon.Hour = 12; noon.Minute = 0; noon.Second = 0;
            // The caller's OptCalculationMode is saved so it can be put back once every day is
            // done; the report itself runs with the mode set to true.
            bool savedMode = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;   // here the algorithm changes
            GlobalFunction.ActiveSet.OptSunRise = false;
            int row = 0;
            int dayStartRow = 0;
            int nextRow = 0;
            try
            {
                // Month lengths depend on the year, so they are loaded before MonthLengths is
                // read.
                astro.SetYearMonthLengths(piday.Year);
                int daysInMonth = astro.MonthLengths[piday.Month];
                // The count covers the start date through month end, inclusive: starting on day 20
                // of a 31-day month gives 31 - 20 + 1 = 12 days.
                int remainingDays = daysInMonth - piday.Day + 1;
                for (dayCount = 0; dayCount < remainingDays; dayCount++)
                {
                    // Sunrise is searched from local noon of the day. Searching from SunRise(sunRiseTime +
                    // 1.5) gives the next sunrise, so every event is kept inside the window from
                    // this sunrise to the next one.
                    julianDay = astro.Days(piday, noon);
                    sunRiseTime = astro.SunRise(julianDay);
                    sunRise = sunRiseTime;
                    nextSunRiseTime = astro.SunRise(sunRiseTime + 1.5);
                    sunSet = astro.SunSet(sunRiseTime);
                    astro.TimeNum(sunSet);
                    astro.TimeNum(sunRise);

                    SunDeg = astro.CalcDegreePanchang(1, sunRiseTime);
                    MonDeg = astro.CalcDegreePanchang(2, sunRiseTime);
                    // Each nakshatra spans 40/3 degrees, so multiplying by 3/40 gives the 0-based
                    // index 0..26: a Moon at 100 degrees gives floor(7.5) = 7.
                    nakshatraIndex = (short)Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3 / 40);
                    // sunriseNakshatra is index + 1 with 0 turned into 27, so the stored
                    // sunriseNakshatra - 1 equals the 0-based index in every case: index 26 gives
                    // 0, then 27, then 26.
                    sunriseNakshatra = (short)Astronomy.Modulo(nakshatraIndex + 1, 27);
                    if (sunriseNakshatra == 0) sunriseNakshatra = 27;
                    // The weekday number comes from the sunrise time shifted by the zone setting
                    // and truncated to a short; every report here uses the same formula.
                    weekDay = (short)Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360 - 1, 7);

                    // The day's first row always exists and holds the element at sunrise.
                    // Hashtable.Add throws on a repeated key, and the catch below would then end
                    // the report.
                    pDayArr.Add(row, piday.Day);
                    pDay.Add(row, weekDay);
                    nakshatraEndTime = sunRiseTime;
                    pNakshatra.Add(row, sunriseNakshatra - 1);
                    // The sunrise nakshatra ends where the next one starts, at nextNakshatra *
                    // 40/3 degrees of the Moon; 2 is the mode value this file passes for every
                    // Moon-only target.
                    nextNakshatra = Astronomy.Modulo(nakshatraIndex + 1, 27);
                    transit = CalculateTransit(nakshatraEndTime, nextNakshatra * 40 / 3, 2, 1);
                    nakshatraEndTime = BdltoDou(ref transit);
                    dayStartRow = row;
                    // Each pass stores the ending of the current row's element, then searches for
                    // the end of the element that just began. That element gets a row of its own
                    // only if it too ends before the next sunrise, so the one running at the next
                    // sunrise is left for the following day's first row.
                    while (transit < nextSunRiseTime)
                    {
                        AscdeltoDou(ref nakshatraEndTime);
                        pNEnding.Add(row, nakshatraEndTime);
                        // sunRiseTime is reused as the search cursor, so after the loop it no
                        // longer holds this day's sunrise.
                        sunRiseTime = transit;
                        nextNakshatra = Astronomy.Modulo(nextNakshatra + 1, 27);
                        sunriseNakshatra = (short)nextNakshatra;
                        if (sunriseNakshatra == 0) sunriseNakshatra = 27;
                        transit = CalculateTransit(sunRiseTime, nextNakshatra * 40 / 3, 2, 1);
                        nakshatraEndTime = BdltoDou(ref transit);
                        if (transit >= nextSunRiseTime) break;
                        // nextRow keeps the last row used, so the day-end step can move past any
                        // extra rows.
                        nextRow = row + 1;
                        row++;

                        // Extra rows get the same day and weekday as the day's first row; the
                        // check keeps Add from hitting an existing key.
                        if (!pDayArr.Contains(row))
                        {
                            pDayArr.Add(row, piday.Day);
                            pDay.Add(row, weekDay);
                        }
                        
                        // The stored value is the nakshatra that began at the transit just passed:
                        // with nextNakshatra 9, sunriseNakshatra - 1 stores 8.
                        pNakshatra.Add(row, sunriseNakshatra - 1);
                        
                        
                    } if (!pNEnding.Contains(row)) pNEnding.Add(row, 0);
                    
                    // A row left without an ending gets 0 just above; this happens when the
                    // sunrise nakshatra lasts past the next sunrise. The row is then moved past
                    // the day. With no extra rows, nextRow is below dayStartRow, so the next day
                    // starts at dayStartRow + 1; if the day used rows 4 and 5, nextRow is 5 and
                    // the next day starts at 6.
                    row = dayStartRow;   
                    
                    // The loop count, not a month check, stops the walk at month end.
                    piday = astro.AddDays(piday, 1);
                    if (nextRow > row) row = nextRow;
                    row++;
                }
                GlobalFunction.OptCalculationMode = savedMode;
            }
            catch (Exception)
            {
            }
            // The value returned is the next free row, which equals the number of rows filled.
            return row;
        }

        /// <summary>
        /// Same daily walk as CallNakshatraReport, but for the yoga, which is taken from the sum of
        /// Sun and Moon longitudes. pYoga holds the 0-based yoga and pYEnding its end time, or 0.
        /// </summary>
        public int CallYogaReport(DtType piday, out Hashtable pDayArr,out Hashtable pDay,out Hashtable pYoga, out Hashtable pYEnding)
        {
            int dayCount;
            Astronomy astro = new Astronomy();
            TmType noon;
            noon = new TmType();
            pDayArr = new Hashtable(); pDay = new Hashtable(); pYoga = new Hashtable(); pYEnding = new Hashtable();
            double sunRise,sunSet;
            short yogaIndex;
            double transit,nextYoga;
            double julianDay =0;
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964d;

            noon.Hour = 12;noon.Minute = 0;noon.Second = 0;
            bool savedMode = GlobalFunction.OptCalculationMode;

            GlobalFunction.OptCalculationMode = true;   // here the algorithm changes
            GlobalFunction.ActiveSet.OptSunRise = false;
            int row = 0;int dayStartRow = 0;int nextRow = 0;
            try
            {
                astro.SetYearMonthLengths(piday.Year);
                
                int daysInMonth = astro.MonthLengths[piday.Month];int remainingDays = daysInMonth - piday.Day + 1;
                for(dayCount =0;dayCount < remainingDays;dayCount ++)
                {
                    julianDay = astro.Days(piday,noon);
                    sunRiseTime = astro.SunRise(julianDay);
                    sunRise = sunRiseTime;nextSunRiseTime = astro.SunRise(sunRiseTime+ 1.5);
                    sunSet = astro.SunSet(sunRiseTime);
                    astro.TimeNum(sunSet);astro.TimeNum(sunRise);

                    SunDeg = astro.CalcDegreePanchang(1,sunRiseTime);
                    MonDeg = astro.CalcDegreePanchang(2,sunRiseTime);
                    // The sum modulo 360 is split into 27 parts of 40/3 degrees: Sun 200 and Moon
                    // 250 give 450 mod 360 = 90, and 90 * 3/40 = 6.75 gives index 6.
                    yogaIndex = (short)Math.Floor(Astronomy.Modulo((MonDeg + SunDeg),360 )*3/40);
                    // This value is replaced below before anything is stored.
                    sunriseYoga = (short)(yogaIndex + 1);
                    weekDay = (short)Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone/360 - 1,7);

                    pDayArr.Add(row,piday.Day);pDay.Add(row,weekDay);
                    
                    yogaEndTime = sunRiseTime;
                    // The sunrise yoga ends when the sum reaches nextYoga * 40/3 degrees; 4 is the
                    // mode value this file passes for every sum-based target.
                    nextYoga = Astronomy.Modulo(yogaIndex + 1,27);
                    transit = CalculateTransit(yogaEndTime,nextYoga * 40 / 3,4,1);yogaEndTime = BdltoDou(ref transit);

                    // Rebuilt from nextYoga with 0 mapped to 27, the stored sunriseYoga - 1 equals
                    // yogaIndex: index 6 gives nextYoga 7 and stores 6, and index 26 gives 0, then
                    // 27, and stores 26.
                    sunriseYoga = (short)nextYoga;
                    if(sunriseYoga ==0)sunriseYoga = 27;
                    pYoga.Add(row,sunriseYoga - 1);
                    

                    dayStartRow = row;
                    // Same walk as the nakshatra loop: the ending is stored first, and the
                    // following yoga gets a row only if it also ends before the next sunrise.
                    while(transit < nextSunRiseTime)
                    {
                        AscdeltoDou(ref yogaEndTime);
                        pYEnding.Add(row,yogaEndTime);
                        sunRiseTime = transit;
                        nextYoga = Astronomy.Modulo(nextYoga + 1,27);
                        transit = CalculateTransit(sunRiseTime,nextYoga * 40 / 3,4,1);yogaEndTime = BdltoDou(ref transit);
                        if(transit >= nextSunRiseTime)break;
                        
                        
                        nextRow = row + 1;row  ++;

                        if(!pDayArr.Contains(row))
                        {
                            pDayArr.Add(row,piday.Day);pDay.Add(row,weekDay);
                            
                        }
                        // nextYoga has already advanced past the yoga that began at the transit,
                        // so nextYoga - 1 (with 0 treated as 27) is that yoga: nextYoga 9 stores
                        // 8.
                        sunriseYoga = (short)nextYoga;
                        if(sunriseYoga ==0)sunriseYoga = 27;
                        pYoga.Add(row,sunriseYoga - 1);
                    }if(!pYEnding.Contains(row))pYEnding.Add(row,0);
                    // Same day-end row step as in CallNakshatraReport.
                    row = dayStartRow;  
                    piday = astro.AddDays(piday,1);
                    if(nextRow > row) row = nextRow;
                    row ++;
                }
                GlobalFunction.OptCalculationMode = savedMode;
            }
            catch(Exception)
            {
            }
            return row;
            
        }
        /// <summary>
        /// Karan version of the daily walk. Karans are 6-degree steps of Moon minus Sun, 60 to a
        /// circle. pKaranNo keeps the raw step 1..60, with 0 written as 60; pKaran holds the name
        /// index 0..10 from the mapping below, and pKEnding its end time or 0.
        /// </summary>
        public int CallKaranReport(DtType piday, out Hashtable pDayArr,out Hashtable pDay,out Hashtable pKaran, out Hashtable pKEnding, out Hashtable pKaranNo)
        {
            int dayCount;
            Astronomy astro = new Astronomy();
            TmType noon;
            noon = new TmType();
            pDayArr = new Hashtable();pDay = new Hashtable();pKaran = new Hashtable();pKEnding = new Hashtable();
            pKaranNo = new Hashtable();
            short karanIndex;
            double sunRise;
            double sunSet, transit, nextKaran;
            double julianDay =0;

            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964d;

            noon.Hour = 12;noon.Minute = 0;noon.Second = 0;
            bool savedMode = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;   // here the algorithm changes
            GlobalFunction.ActiveSet.OptSunRise = false;
            int row = 0; int dayStartRow = 0; int nextRow = 0;
            try
            {
                astro.SetYearMonthLengths(piday.Year);
                int daysInMonth = astro.MonthLengths[piday.Month];int remainingDays = daysInMonth - piday.Day + 1;
                for(dayCount =0;dayCount < remainingDays;dayCount ++)
                {
                    julianDay = astro.Days(piday,noon);
                    sunRiseTime = astro.SunRise(julianDay);
                    sunRise = sunRiseTime;nextSunRiseTime = astro.SunRise(sunRiseTime+ 1.5);
                    sunSet = astro.SunSet(sunRiseTime);
                    astro.TimeNum(sunSet);astro.TimeNum(sunRise);

                    SunDeg = astro.CalcDegreePanchang(1,sunRiseTime);
                    MonDeg = astro.CalcDegreePanchang(2,sunRiseTime);

                    // An elongation of 125 degrees gives floor(125 / 6) = 20.
                    karanIndex = (short)Math.Floor(Astronomy.Modulo((MonDeg - SunDeg),360 )/6);
                    // Step 0 is recorded as 60, so pKaranNo runs 1..60 and the mapping sends it to
                    // name index 10.
                    if(karanIndex == 0)karanIndex = 60;
                    pKaranNo.Add(row,karanIndex);

                    // Karan names repeat: index 60 maps to 10, 57..59 map to 7..9, and every other
                    // index cycles through 0..6. At index 23 it is (23-1) % 7 = 1, so sunriseKarana becomes
                    // 2.
                    if(karanIndex == 60)
                        karanIndex = 10;
                    else if(karanIndex > 56)
                        karanIndex -= 50;
                    else
                        karanIndex = (short) ((karanIndex - 1) % 7);
                    sunriseKarana = (short)(karanIndex + 1);

                    // The mapping overwrote karanIndex, so the raw step is computed again before
                    // it seeds the transit search.
                    karanIndex = (short)Math.Floor(Astronomy.Modulo((MonDeg - SunDeg),360 )/6);
                    weekDay = (short)Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone/360 - 1,7);

                    pDayArr.Add(row,piday.Day);pDay.Add(row,weekDay);

                    // The sunrise karan ends when Moon minus Sun reaches nextKaran * 6 degrees,
                    // and raw 59 wraps to 0 degrees; 3 is the mode value this file passes for
                    // every Moon-minus-Sun target.
                    nextKaran = Astronomy.Modulo(karanIndex + 1,60);
                    transit = CalculateTransit(sunRiseTime,nextKaran * 6, 3,1);
                    karanaEndTime = BdltoDou(ref transit);
                    
                    pKaran.Add(row,sunriseKarana - 1);
                    
                    dayStartRow = row;
                    while(transit < nextSunRiseTime)
                    {
                        AscdeltoDou(ref karanaEndTime);
                        // An ending is written with Add the first time and replaced if the row
                        // already has one.
                        if(!(pKEnding.Contains(row)))
                            pKEnding.Add(row,karanaEndTime);
                        else
                            pKEnding[row] = karanaEndTime;
                        // karanIndex takes the raw step of the karan that began at this transit
                        // before nextKaran advances; the new row below is built from it.
                        sunRiseTime = transit;karanIndex = (short)nextKaran;
                        nextKaran = Astronomy.Modulo(nextKaran + 1,60);
                        transit = CalculateTransit(sunRiseTime,nextKaran * 6,3,1);karanaEndTime = BdltoDou(ref transit);
                        if(transit >= nextSunRiseTime)break;
                        nextRow = row + 1;
                        row ++;
                        if(!pDayArr.Contains(row))
                        {
                            pDayArr.Add(row,piday.Day);pDay.Add(row,weekDay);
                        }
                        // The same 0-to-60 rule and name mapping as at sunrise, applied to the
                        // karan that began at the transit.
                        if(karanIndex == 0)karanIndex = 60;
                        pKaranNo.Add(row,karanIndex);
                        if(karanIndex == 60)
                            karanIndex = 10;
                        else if(karanIndex >56)
                            karanIndex -= 50;
                        else
                            karanIndex = (short) ((karanIndex - 1)% 7);
                        
                        sunriseKarana = (short) (karanIndex + 1);
                        pKaran.Add(row,sunriseKarana -1);
                       
                    }if(!pKEnding.Contains(row))pKEnding.Add(row,0);
                    row = dayStartRow;  
                    piday = astro.AddDays(piday,1);
                    if(nextRow > row) row = nextRow;
                    row ++;
                }
                GlobalFunction.OptCalculationMode = savedMode;
            }
            catch(Exception)
            {
            }
            return row;
        }
        /// <summary>
        /// Rasi version of the walk, over the Moon's 30-degree signs. pRashi holds the 0-based sign
        /// and pREnding the time the Moon leaves it, or 0.
        /// </summary>
        public int CallRasiReport(DtType piday, out Hashtable pDayArr,out Hashtable pDay,out Hashtable pRashi,out Hashtable pREnding)
        {
            int dayCount;
            Astronomy astro = new Astronomy();
            TmType noon;
            noon = new TmType();
            pDayArr = new Hashtable();pDay = new Hashtable();pRashi = new Hashtable();pREnding = new Hashtable();
            pRashi = new Hashtable();

            double sunRise, sunSet, transit, nextRashi ;
            double julianDay =0;
            
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964d;

            noon.Hour = 12;noon.Minute = 0;noon.Second = 0;
            bool savedMode = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;   // here the algorithm changes
            GlobalFunction.ActiveSet.OptSunRise = false;
            int row = 0; int nextRow = 0;int dayStartRow = 0;
            try
            {
                astro.SetYearMonthLengths(piday.Year);
                int daysInMonth = astro.MonthLengths[piday.Month];int remainingDays = daysInMonth - piday.Day + 1;
                for(dayCount = 0;dayCount < remainingDays;dayCount ++)
                {
                    julianDay = astro.Days(piday,noon);
                    sunRiseTime = astro.SunRise(julianDay);
                    sunRise = sunRiseTime;nextSunRiseTime = astro.SunRise(sunRiseTime+ 1.5);
                    sunSet = astro.SunSet(sunRiseTime);
                    astro.TimeNum(sunSet);astro.TimeNum(sunRise);

                    SunDeg = astro.CalcDegreePanchang(1,sunRiseTime);
                    MonDeg = astro.CalcDegreePanchang(2,sunRiseTime);
                    
                    // For MonDeg in 0..360, moonRasi is the 1-based sign: 95 degrees gives
                    // floor(3.17) + 1 = 4.
                    moonRasi = (short)(Math.Floor(MonDeg / 30) + 1);
                    weekDay = (short)Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360 - 1, 7);

                    pDayArr.Add(row,piday.Day);
                    pDay.Add(row,weekDay);

                    // Because the cursor starts 0.00001 before sunrise, a sign boundary at the
                    // sunrise instant still lies after the search start.
                    rasiEndTime = sunRiseTime - .00001;
                    // moonRasi is 1-based, so moonRasi mod 12 is the 0-based index of the
                    // following sign, and times 30 its first degree: moonRasi 4 gives 120 degrees,
                    // and moonRasi 12 wraps to 0 degrees.
                    nextRashi = Astronomy.Modulo(moonRasi,12);
                    transit = CalculateTransit(rasiEndTime,nextRashi * 30,2,1);rasiEndTime = BdltoDou(ref transit);

                    // The row shows moonRasi-1, the sign the moon is in at sunrise, counting from 0.
                    // If the moon changes sign before the next sunrise, the ending time stored
                    // beside it is when it leaves that sign.
                    int rashi = moonRasi - 1;
                    pRashi.Add(row, rashi);

                    dayStartRow = row;
                    while(transit < nextSunRiseTime)
                    {
                        AscdeltoDou(ref rasiEndTime);
                        pREnding.Add(row,rasiEndTime);
                        // From here moonRasi holds the 0-based index of the sign just entered, not
                        // the 1-based value it had at sunrise.
                        sunRiseTime = transit;moonRasi = (short)nextRashi;
                        nextRashi = Astronomy.Modulo(nextRashi + 1,12);
                        transit = CalculateTransit(sunRiseTime,nextRashi * 30,2,1);rasiEndTime = BdltoDou(ref transit);
                        if(transit >= nextSunRiseTime)break;
                        
                        nextRow = row + 1;
                        row ++;
                        
                        if(!pDayArr.Contains(row))
                        {
                            pDayArr.Add(row,piday.Day);pDay.Add(row,weekDay);
                        }

                        // The first branch stores moonRasi % 12, the 0-based sign just entered:
                        // entering at 120 degrees stores 4.
                        if (transit < nextSunRiseTime)
                            rashi = moonRasi % 12;
                        else
                            rashi = moonRasi - 1;
                        pRashi.Add(row,rashi);
                        
                    }if(!pREnding.Contains(row))pREnding.Add(row,0);
                    row = dayStartRow; 
                    piday = astro.AddDays(piday,1);
                    if(nextRow > row) row = nextRow;
                    row ++;
                    
                }
                GlobalFunction.OptCalculationMode = savedMode;
            }
            catch(Exception)
            {
            }
            return row;
        }
        
        /// <summary>
        /// Full daily panchang for the rest of the month. Each day fills every table's first row,
        /// then runs separate walks for tithi, nakshatra, yoga and the second karan; each walk
        /// restarts at the day's first row and adds rows while its elements end before the next
        /// sunrise. A row created by one walk gets day, weekday, paksha, month and adhik entries,
        /// but has no key in tables that walk does not fill. Unlike the single-element reports, it
        /// leaves OptCalculationMode as the caller set it.
        /// </summary>
        public int CallPanchang3Report(DtType piday, 
            out Hashtable pDayArr, 
            out Hashtable pDay,
            out Hashtable pSunRise, 
            out Hashtable pSunSet, 
            out Hashtable pDayDuration, 
            out Hashtable pPaksh, 
            out Hashtable pTithi, 
            out Hashtable pTithiEnding, 
            out Hashtable pNakshatra, 
            out Hashtable pNEnding, 
            out Hashtable pYoga, 
            out Hashtable pYEnding, 
            out Hashtable pKaran, 
            out Hashtable pKEnding, 
            out Hashtable pRashi, 
            out Hashtable pREnding, 
            out Hashtable pChSamvat, 
            out Hashtable pChSaka, 
            out Hashtable pChMah, 
            out Hashtable pMoonRise, 
            out Hashtable pMoonSet, 
            out Hashtable pPunjabiDate,
            out Hashtable pAdhik,
            bool JainTithiFlag, 
            out Hashtable pKaran2, 
            out Hashtable pKEnding2)
		{
			Astronomy astro = new Astronomy();int dayCount;
			string moonRise = string.Empty, moonSet = string.Empty;TmType noon;noon = new TmType();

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
            pKaran2 = new Hashtable(); 
            pKEnding2 = new Hashtable();
            pRashi = new Hashtable();
            pREnding = new Hashtable(); 
            pChSamvat = new Hashtable(); 
            pChSaka = new Hashtable(); 
            pChMah = new Hashtable();
            pPunjabiDate = new Hashtable(); 
            pAdhik = new Hashtable(); 
            pMoonRise = new Hashtable(); 
            pMoonSet = new Hashtable();
			
            double sunRise,sunSet,dayDuration;short tithiIndex,nakshatraIndex,yogaIndex,karanIndex,jainTithiIndex;
			double masa = 0;short jainTithi;
			double julianDay = 0;
			
            double previousTithi,tithiNumber;
			double jainTime = 0;
			double transitSunDeg = 0,transitMonDeg = 0,transitMasa = 0;
			double transit = 0,next;
			int punjabiDate = 0;
			GlobalFunction.ActiveSet.OptSunRise = false;
			GlobalFunction.Lmt1 = 10964;
			noon.Hour = 12; noon.Minute = 0; noon.Second = 0;
		
		    int row = 0;int nextRow = 0;int dayStartRow = 0;
		    try
		    {
				astro.SetYearMonthLengths(piday.Year);
				
				int daysInMonth = astro.MonthLengths[piday.Month];
				int remainingDays = daysInMonth - piday.Day + 1;
			    short currentPaksh = 0,currentMonth = 0;
				for(dayCount = 0;dayCount < remainingDays;dayCount++)
				{
					julianDay = astro.Days(piday,noon);
					sunRiseTime = astro.SunRise(julianDay);
					sunRise = sunRiseTime;
					nextSunRiseTime = astro.SunRise(sunRiseTime + 1.5);
					sunSet = astro.SunSet(sunRiseTime);
					dayDuration = astro.TimeNum(sunSet) - astro.TimeNum(sunRise);
					SunDeg = astro.CalcDegreePanchang(1,sunRiseTime);
					MonDeg = astro.CalcDegreePanchang(2 ,sunRiseTime);
					// Tithis are 12-degree steps of Moon minus Sun (index 0..29) and karans are
					// 6-degree steps (0..59); nakshatra and yoga use 40/3 degrees as in the other
					// reports.
					tithiIndex = (short)Math.Floor(Astronomy.Modulo((MonDeg - SunDeg),360 )/12);
					nakshatraIndex = (short)Math.Floor(Astronomy.Modulo(MonDeg,360)*3/40);
					yogaIndex = (short)Math.Floor(Astronomy.Modulo((MonDeg + SunDeg),360)*3/40);
					karanIndex = (short)Math.Floor(Astronomy.Modulo((MonDeg - SunDeg),360)/6);
					// sunriseTithi is the number within the half-month: index 17 gives 17 % 15 + 1
					// = 3.
					sunriseTithi = (short)(tithiIndex % 15 + 1);
					sunriseNakshatra = (short)Astronomy.Modulo(nakshatraIndex + 1,27);
					if(sunriseNakshatra ==0)
                        sunriseNakshatra = 27;

                    sunriseYoga = (short)(yogaIndex + 1);

                    moonRasi = (short)(Math.Floor(MonDeg / 30) + 1);
					// Here raw 0 maps straight to name index 10, the same result CallKaranReport
					// reaches through 60.
					if(karanIndex == 0)
                        karanIndex = 10;
                    else if(karanIndex > 56)
                        karanIndex -= 50;
                    else
                        karanIndex = (short) ((karanIndex - 1) % 7);
					sunriseKarana = (short)(karanIndex + 1);
                    karanIndex = (short)Math.Floor(Astronomy.Modulo((MonDeg - SunDeg),360 )/6);
                    // nextKarana is the karan that follows the sunrise karan, taken from the next raw
                    // index. Raw 59 wraps to 0, which maps to 10.
                    karanIndex = (short) ((karanIndex + 1) % 60);
                    if(karanIndex == 0)
                        karanIndex = 10;
                    else if(karanIndex > 56)
                        karanIndex -= 50;
                    else
                        karanIndex = (short) ((karanIndex - 1) % 7);
                    nextKarana = (short)(karanIndex + 1);
                    // The raw sunrise step is restored once more, because the karan walk below
                    // starts from it.
                    karanIndex = (short)Math.Floor(Astronomy.Modulo((MonDeg - SunDeg),360 )/6);
                    // CalculateRashi fills masa (the lunar month) and returns the leap-month flag. masa is
                    // masa+1 wrapped to 0..11 and then raised to 1..12; the tables store masa-1.
                    adhikMasaFlag = CalculateRashi(ref masa,MonDeg,SunDeg,sunRiseTime);
                    // paksha is 0 for tithi indexes 0..14 and 1 for 15..29; it is raised to 1..2
                    // below, and the tables store paksha - 1.
                    paksha = (short)Math.Floor(tithiIndex / 15.0);
                    masa = (short)((masa+1.0) % 12);

                    int samvat = 0;
                    // shakaYear is derived from the samvat year for the date: samvat 2080 gives
                    // 1945.
                    CallForSamvat(piday,out samvat);
                    masa++;paksha ++;
                    shakaYear = samvat - 135;
                    weekDay = (short)Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone/360 - 1,7);
                    
					// pPunjabiDate carries one of two values: the day index from
					// CalculateDayIndex, or, with JainTithiFlag set, the tithi number 1..15 found
					// at sunRiseTime + 2.4/24, that is 0.1 later.
					if(!JainTithiFlag)
                    {
                        punjabiDate = CalculateDayIndex(julianDay);
                        pPunjabiDate.Add(row, punjabiDate);
					}
                    else
                    {
                        jainTime = sunRiseTime + Convert.ToDouble(2.4000000000000004) / 24;
                        // SunDeg and MonDeg are overwritten with the later positions; every index
                        // that needs the sunrise values has already been taken.
                        SunDeg = astro.CalcDegreePanchang(1, jainTime);
                        MonDeg = astro.CalcDegreePanchang(2, jainTime);
                        jainTithiIndex = (short)Math.Floor(Astronomy.Modulo((MonDeg - SunDeg), 360) / 12);
                        jainTithi = (short)(jainTithiIndex % 15 + 1);
                        pPunjabiDate.Add(row, jainTithi);
                    }

                    pChSamvat.Add(row, samvat);
                    pChSaka.Add(row, shakaYear);
                    pChMah.Add(row, masa - 1);
                    pAdhik.Add(row, adhikMasaFlag);
                    // The first row stores a short here, while extra rows below store tithiNumber
                    // as a double, so readers of pTithi should convert rather than cast.
                    pTithi.Add(row, sunriseTithi);
                    pDayArr.Add(row, piday.Day);
                    pSunRise.Add(row, sunRise);
                    pSunSet.Add(row, sunSet);
                    pDay.Add(row, weekDay);
                    pDayDuration.Add(row, dayDuration);

                    // moonRise and moonSet are strings filled by CalculateSunTimes for the active
                    // latitude, longitude and calendar date.
                    astro.CalculateSunTimes(GlobalFunction.ActiveSet.Latitude, GlobalFunction.ActiveSet.Longitude, piday, ref moonRise, ref moonSet);
                    pMoonRise.Add(row, moonRise);
                    pMoonSet.Add(row, moonSet);
					
					tithiEndTime = sunRiseTime;
					// Each element keeps its own cursor that starts at sunrise, because sunRiseTime is
					// moved forward by every transit loop.
					nakshatraEndTime = sunRiseTime;yogaEndTime = sunRiseTime;karanaEndTime = sunRiseTime;
					rasiEndTime = sunRiseTime - .00001;
					// Tithi walk: the sunrise tithi ends when the elongation reaches next * 12
					// degrees, and index 29 wraps to 0 degrees.
					next = Astronomy.Modulo(tithiIndex + 1,30);
					transit = CalculateTransit(tithiEndTime,next * 12,3,1);tithiEndTime = BdltoDou(ref transit);
                    pPaksh.Add(row, (paksha - 1));
					currentPaksh = paksha;
                    currentMonth = (short)(masa - 1);
                    dayStartRow = row;
					while(transit < nextSunRiseTime)
					{
						AscdeltoDou(ref tithiEndTime);
						pTithiEnding.Add(row,tithiEndTime);
						sunRiseTime = transit;
						// previousTithi is the 0..29 index of the tithi that began at this
						// transit; its number and paksha fill the new row below.
						previousTithi = next;
						next = Astronomy.Modulo(next + 1,30);
						transit = CalculateTransit(sunRiseTime,next * 12,3,1);tithiEndTime = BdltoDou(ref transit);
						if(transit >= nextSunRiseTime)
                            break;
						// Math.Max keeps nextRow at the largest row any walk used, since later
						// walks restart at dayStartRow and may use fewer rows.
						nextRow = Math.Max(nextRow, row + 1);
						row ++;
                        
                        if(!pDayArr.Contains(row))
						{
							pDayArr.Add(row,piday.Day);pDay.Add(row,weekDay);
						}
						
						tithiNumber = (short)(previousTithi % 15 + 1);
                        paksha = (short)Math.Floor(previousTithi / 15);

                        paksha ++;

                        pTithi.Add(row, tithiNumber);
                        pPaksh.Add(row, (paksha - 1));
					    // A paksha change inside the day can start a new lunar month, so the month
					    // is recomputed from Sun and Moon at the transit; without a change, the
					    // day's month is kept. currentMonth uses the same (masa + 1) % 12 encoding
					    // as the first row's masa - 1.
					    if(currentPaksh == paksha)
                            currentMonth = (short)(masa - 1);
					    else
					    {
                            transitSunDeg = astro.CalcDegreePanchang(1, transit);
					        transitMonDeg = astro.CalcDegreePanchang(2,transit);
					        // adhikMasaFlag is overwritten here, and later walks copy this value
					        // into rows they add for the same day.
					        adhikMasaFlag = CalculateRashi(ref transitMasa,transitMonDeg,transitSunDeg,nextSunRiseTime);
					        currentMonth = (short)((transitMasa+1) % 12);
					    }
                        pChMah.Add(row, currentMonth);
                        pAdhik.Add(row, adhikMasaFlag);
						
						currentPaksh = paksha;
					}if(!pTithiEnding.Contains(row))pTithiEnding.Add(row,0);

					// Nakshatra walk from the day's first row; rows the tithi walk already made
					// only get a nakshatra and its ending added.
					row = dayStartRow;
					pNakshatra.Add(row,sunriseNakshatra - 1);

					next = Astronomy.Modulo(nakshatraIndex + 1,27);
					
					transit = CalculateTransit(nakshatraEndTime,next * 40 / 3,2,1);nakshatraEndTime = BdltoDou(ref transit);
					dayStartRow = row;
					while(transit < nextSunRiseTime)
					{
						AscdeltoDou(ref nakshatraEndTime);
						pNEnding.Add(row,nakshatraEndTime);
						sunRiseTime = transit;
						next = Astronomy.Modulo(next + 1,27);
						sunriseNakshatra = (short)next;
						if(sunriseNakshatra ==0)sunriseNakshatra = 27;
						transit = CalculateTransit(sunRiseTime,next * 40 / 3,2,1);nakshatraEndTime = BdltoDou(ref transit);
						if(transit >= nextSunRiseTime)break;
						nextRow = Math.Max(nextRow, row + 1);
						row ++;
						if(!pDayArr.Contains(row))
						{
							pDayArr.Add(row,piday.Day);pDay.Add(row,weekDay);
							// Rows new to this walk copy paksha, month and adhik from the last
							// tithi state, so those tables have the row too.
							pPaksh.Add(row,(paksha-1));pChMah.Add(row,currentMonth);pAdhik.Add(row,adhikMasaFlag);
						}
						pNakshatra.Add(row,sunriseNakshatra - 1);
						
					}if(!pNEnding.Contains(row))pNEnding.Add(row,0);

					row = dayStartRow;
					// Yoga walk, built the same way; sunriseYoga is rebuilt from next as in
					// CallYogaReport, so the first row stores yogaIndex.
					next = Astronomy.Modulo(yogaIndex + 1,27);
					
					transit = CalculateTransit(yogaEndTime,next * 40 / 3,4,1);yogaEndTime = BdltoDou(ref transit);
					
						
					sunriseYoga = (short)next;
					if(sunriseYoga ==0)sunriseYoga = 27;
					pYoga.Add(row,sunriseYoga - 1);
					
					dayStartRow = row;
					while(transit < nextSunRiseTime)
					{
						AscdeltoDou(ref yogaEndTime);
						pYEnding.Add(row,yogaEndTime);
						sunRiseTime = transit;
						next = Astronomy.Modulo(next + 1,27);
						transit = CalculateTransit(sunRiseTime,next * 40 / 3,4,1);yogaEndTime = BdltoDou(ref transit);
						if(transit >= nextSunRiseTime)break;
						nextRow = Math.Max(nextRow, row + 1);
						row ++;
						if(!pDayArr.Contains(row))
						{
							pDayArr.Add(row,piday.Day);pDay.Add(row,weekDay);
							pPaksh.Add(row,(paksha-1));pChMah.Add(row,currentMonth);pAdhik.Add(row,adhikMasaFlag);
						}
						sunriseYoga = (short)next;
						if(sunriseYoga ==0)sunriseYoga = 27;
						pYoga.Add(row,sunriseYoga - 1);
						
					}if(!pYEnding.Contains(row))pYEnding.Add(row,0);
					row = dayStartRow;
					// First karan pair: only the sunrise karan and its ending, or 0 when it runs
					// past the next sunrise, go into pKaran and pKEnding; the day's later karans
					// go to the second pair.
					next = Astronomy.Modulo(karanIndex + 1,60);
					transit = CalculateTransit(karanaEndTime,next * 6,3,1);karanaEndTime = BdltoDou(ref transit);
					pKaran.Add(row,sunriseKarana - 1);
					if(transit < nextSunRiseTime)
					{
						AscdeltoDou(ref karanaEndTime);
						pKEnding.Add(row,karanaEndTime);
					}
					else
					{
						pKEnding.Add(row,0);
					}
                    dayStartRow = row;
                    // pKaran2 starts with nextKarana, the karan after the sunrise karan, and the
                    // search continues from the first karan's end.
                    pKaran2.Add(row, nextKarana - 1);
                    sunRiseTime = transit;
					nextKarana = (short)next;
                    if(nextKarana ==0)nextKarana = 10;
                    else if (nextKarana > 56) nextKarana  -=50 ;
                    else nextKarana = (short)((nextKarana - 1) % 7);
                    
                    sunriseKarana = (short)(nextKarana + 1);
					next = Astronomy.Modulo(next + 1,60);
					transit = CalculateTransit(sunRiseTime,next * 6,3,1);karanaEndTime = BdltoDou(ref transit);
					dayStartRow = row;
					while(transit < nextSunRiseTime)
					{
						AscdeltoDou(ref karanaEndTime);
						// Rows added in this loop already hold an ending from the Add below; this
						// pass replaces it with the value after AscdeltoDou, which is why the key
						// is checked first.
						if (pKEnding2.Contains(row))
						pKEnding2[row] = karanaEndTime;
                        else
                            pKEnding2.Add(row, karanaEndTime);
						sunRiseTime = transit;
						nextKarana = (short)next;
						if(nextKarana ==0)nextKarana = 10;
						else if (nextKarana > 56) nextKarana  -=50 ;
						else nextKarana = (short)((nextKarana - 1) % 7);
						
						sunriseKarana = (short)(nextKarana + 1);
						next = Astronomy.Modulo(next + 1,60);
						transit = CalculateTransit(sunRiseTime,next * 6,3,1);karanaEndTime = BdltoDou(ref transit);
						if(transit >= nextSunRiseTime)break;
						nextRow = Math.Max(nextRow, row + 1);
						row ++;
						if(!pDayArr.Contains(row))
						{
							pDayArr.Add(row,piday.Day);pDay.Add(row,weekDay);
							pPaksh.Add(row,(paksha-1));pChMah.Add(row,currentMonth);pAdhik.Add(row,adhikMasaFlag);
						}
						pKaran2.Add(row,sunriseKarana - 1);
						// This entry is always overwritten at the start of the next pass, which
						// runs because transit was just found to be before the next sunrise.
						pKEnding2.Add(row,karanaEndTime);
					}if(!pKEnding2.Contains(row))pKEnding2.Add(row,0);
                    
					// Rasi: only the sign at sunrise is stored, with the time the Moon leaves it
					// or 0.
					row = dayStartRow;
					next = Astronomy.Modulo(moonRasi,12);
					transit = CalculateTransit(rasiEndTime,next * 30,2,1);rasiEndTime = BdltoDou(ref transit);

                    // The row shows the sign the moon is in at sunrise, whose ending time is stored
                    // beside it.
                    int rashi = moonRasi - 1;
                    pRashi.Add(row, rashi);

                    if (transit < nextSunRiseTime)
                    {
                        AscdeltoDou(ref rasiEndTime);
                        pREnding.Add(row,rasiEndTime);
                    }
                    else
                        pREnding.Add(row,0);

                    // row is still dayStartRow here, and nextRow, the largest row any walk used,
                    // moves it past the day: if tithi used rows 0..1 and nakshatra used 0..2,
                    // nextRow is 2 and the next day starts at row 3.
                    piday = astro.AddDays(piday,1);
					if(nextRow > row) row = nextRow;
					row ++;
				}
			}
			catch(Exception)
			{
				
			}
			// The next free row is returned; after a swallowed exception it is the row reached at
			// that point.
			return row;
		}
		#endregion
	}
}

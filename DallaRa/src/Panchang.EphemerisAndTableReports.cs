/*
 * Builds the Panchang class's tabular reports. The day-based reports start at the given date and
 * emit one row per remaining day of its month, while the midheaven and ascendant tables step
 * sidereal time across 24 hours. Each day-based loop turns the date into a day number with
 * Astronomy.Days, derives the weekday from it and the zone, fills Hashtables or arrays keyed by
 * row index, and moves on with AddDays. Settings are read from and written to GlobalFunction (Lmt,
 * Lmt1, OptSunRise, OptCalculationMode), and some changes remain after return. The ascendant
 * tables leave their last sidereal time in SidTmBack, and the non-print midheaven and ascendant
 * tables start from it, so call order decides where those tables begin.
 */
using System;

using System.Collections;

namespace DallaRa
{
    // Calculate the more standard Siddhanta Panchang.

    public partial class Panchang
    {
        #region CallFunctions for Various Tables

        //******************* Ephemeries Table ***********************
        public void CallEphemeriesReport( DtType piday, out Hashtable pDayArr,
                                          out Hashtable pDay,out Hashtable pPlanetDegArr, 
                                          out Hashtable pRashiArr,out double pAyanDeg)
        {			
            // A fresh Astronomy instance per call, so its month-length table and other instance
            // state are rebuilt for this report only.
            Astronomy csAstrology=new Astronomy();
            int dmax;

            // All four tables share the same key, the row index d, so row d of every table
            // describes the same date.
            pDay=new Hashtable();
            pDayArr=new Hashtable();
            pPlanetDegArr=new Hashtable();
            pRashiArr=new Hashtable();

            // Scratch buffer passed by ref to every PlanetPosition call; its contents are not read
            // here.
            double[] pAyan = new double[4];
            // Must run before MonthLengths is read, since the month-length table is filled for this year.
            csAstrology.SetYearMonthLengths(piday.Year);

            dmax=csAstrology.MonthLengths[piday.Month];
            // Rows run from the start day through the month's last day inclusive: starting on the
            // 20th of a 31-day month gives 31 - 20 + 1 = 12 rows.
            int dayCount=dmax-piday.Day+1;

            // These two globals are set here and not put back, so later calculations elsewhere see
            // OptSunRise false and Lmt1 10964.
            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1=10964;

            // The current calculation mode is kept in tsw so it can be written back after the
            // loop.
            bool tsw = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;

            // pAyanDeg is taken once for the first date only; it is not recomputed for later rows.
            double dayNum = csAstrology.Days(piday, GlobalFunction.ActiveSet.TOB);
            // A positive OptAyanamsaIndex selects a custom ayanamsa; zero or less uses the
            // standard value plus nutation.
            if (GlobalFunction.OptAyanamsaIndex > 0)                        
            {
                pAyanDeg = csAstrology.CalcCustomAyanamsa(dayNum,GlobalFunction.OptAyanamsaIndex);
            }
            else
            {
                pAyanDeg = csAstrology.CalcAyanamsa(dayNum) + csAstrology.CalcNutation(dayNum);
            }
            for (int d=0;d<dayCount;d++)
            {
                dayNum=csAstrology.Days(piday,GlobalFunction.ActiveSet.TOB);
                // dZone/360 turns a zone given in degrees into a fraction of a day (15 degrees is
                // one hour), and the extra -1 shifts the count before the weekday is taken.
                double dayNum1=dayNum+(GlobalFunction.ActiveSet.dZone/360d) - 1;

                // Casting the 0..7 modulo result to short truncates it to a whole weekday index
                // 0..6.
                weekDay = (short)Astronomy.Modulo(dayNum1, 7d);

                // pDayArr holds the day of month and pDay the weekday index for the same row.
                pDayArr.Add(d, piday.Day);
                pDay.Add(d, weekDay);

                // Only slots 1..12 are filled by the loop below; slot 0 stays 0 in every array.
                double[] degs = new double[13];
                int[] rashis = new int[13];

                double[] Planets = new double[13];
                degs = null;
                degs = new double[13];
                rashis = null;
                rashis = new int[13];
                Planets = null;
                Planets = new double[13];
                for (int i = 1; i < 13; i++)
                {
                    // Slots 8 and 9 are a pair: slot 8 gets one body's position and slot 9 the
                    // point 180 degrees opposite, so a slot 8 value of 100 gives 280 in slot 9.
                    if (i == 8 || i == 9)
                    {
                        // OptRahu chooses which body number (8 or 9) is asked of PlanetPosition
                        // for the pair; the opposite point is still derived by subtracting 180
                        // degrees.
                        if (GlobalFunction.OptRahu)
                        {
                            if (i == 8)
                                degs[i] = csAstrology.PlanetPosition((byte)8, dayNum, ref pAyan);
                            else
                                degs[i] = Astronomy.Modulo(csAstrology.PlanetPosition((byte)8, dayNum, ref pAyan) - 180d, 360d);
                        }
                        else
                        {
                            if (i == 8)
                                degs[i] = csAstrology.PlanetPosition((byte)9, dayNum, ref pAyan);
                            else
                                degs[i] = Astronomy.Modulo(csAstrology.PlanetPosition((byte)9, dayNum, ref pAyan) - 180d, 360d);
                        }
                    }
                    else
                        degs[i] = csAstrology.PlanetPosition((byte)i, dayNum, ref pAyan);

                    // With a custom ayanamsa the standard ayanamsa plus nutation is added back and
                    // the custom value subtracted, so the position ends up offset by the custom
                    // ayanamsa instead of the standard one.
                    if (GlobalFunction.OptAyanamsaIndex > 0)                                               
                        degs[i] = degs[i] +
                                  csAstrology.CalcAyanamsa(dayNum) +
                                  csAstrology.CalcNutation(dayNum) -
                                  csAstrology.CalcCustomAyanamsa(dayNum, GlobalFunction.OptAyanamsaIndex);

                    // Floor of degrees/30 plus one, minus one, is the zero-based sign index: 95
                    // degrees gives floor(4.17) - 1 = 3.
                    rashis[i] = Convert.ToInt32(Math.Floor((degs[i] / 30) + 1d) - 1);
                    // Degrees within the sign: 95 degrees gives 5.
                    Planets[i] = Astronomy.Modulo(degs[i], 30d);
                }
                // Each Hashtable is keyed by row index 0..dayCount-1, and the degree value stored is
                // the position within its sign, 0..30.
                pPlanetDegArr.Add(d, Planets);
                pRashiArr.Add(d, rashis);
                // Advances the local date; the next row's day number, weekday and positions come
                // from this new date.
                piday=csAstrology.AddDays(piday,1);
            }
            // Writes back the mode saved in tsw so the forced setting does not outlive the report.
            GlobalFunction.OptCalculationMode = tsw;
        }
        #endregion

        #region CallNakSubLordReport
        //******************* Ephemeries Table ***********************
        public void CallNakSubLordReport(DtType piday, out Hashtable pDayArr,
                out Hashtable pDay, out Hashtable pPlanetDegArr,
                out Hashtable pRashiArr, out Hashtable pNakLordArr,
                out Hashtable pSubLordArr, out double pAyanDeg)
        {
            // Same day loop as the ephemeris report, plus per-body segment numbers, lords from
            // nLord and sub lords from Calc_Sublord, with the calculation mode forced to false
            // instead of true.
            Astronomy csAstrology = new Astronomy();
            int dmax;
            pDay = new Hashtable();
            pDayArr = new Hashtable();
            pPlanetDegArr = new Hashtable();
            pRashiArr = new Hashtable();
            pNakLordArr = new Hashtable();
            pSubLordArr = new Hashtable();

            // The mode is saved in tsw and restored after the loop.
            bool tsw = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = false;

            double[] pAyan = new double[4];
            csAstrology.SetYearMonthLengths(piday.Year);
            dmax = csAstrology.MonthLengths[piday.Month];
            int dayCount = dmax - piday.Day + 1;

            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964;

            // Sets the shared bakTOB field to 12:00:00; the day numbers below are taken from
            // ActiveSet.TOB.
            bakTOB.Hour = 12;
            bakTOB.Minute  = 0;
            bakTOB.Second = 0;

            GlobalFunction.OptCalculationMode = false;

            // The ayanamsa reported in pAyanDeg is computed once, for the first date.
            double dayNum = csAstrology.Days(piday, GlobalFunction.ActiveSet.TOB);

            if (GlobalFunction.OptAyanamsaIndex > 0)
            {
                pAyanDeg = csAstrology.CalcCustomAyanamsa(dayNum, GlobalFunction.OptAyanamsaIndex);
            }
            else
            {
                pAyanDeg = csAstrology.CalcAyanamsa(dayNum) + csAstrology.CalcNutation(dayNum);
            }
            // Each iteration fills one row for one date, keyed by d in every output table.
            for (int d = 0; d < dayCount; d++)
            {
                dayNum = csAstrology.Days(piday, GlobalFunction.ActiveSet.TOB);
                double dayNum1 = dayNum + (GlobalFunction.ActiveSet.dZone / 360d) - 1;

                weekDay = (short)Astronomy.Modulo(dayNum1, 7d);

                pDayArr.Add(d, piday.Day);
                pDay.Add(d, weekDay);

                // Index 0 of each per-row array stays at its default; bodies are stored at 1..12.
                double[] degs = new double[13];
                byte[] rashis = new byte[13];
                byte[] Planets = new byte[13];
                byte[] NkLords = new byte[13];
                byte[] SubLords = new byte[13];
                byte[] SubSubLords = new byte[13];

                double[] degPlanets = new double[13];
                degs = null;
                degs = new double[13];
                rashis = null;
                rashis = new byte[13];
                Planets = null;
                Planets = new byte[13];
                NkLords = null;
                NkLords = new byte[13];
                SubLords = null;
                SubLords = new byte[13];
                SubSubLords = null;
                SubSubLords = new byte[13];
                degPlanets = null;
                degPlanets = new double[13];
                for (int i = 1; i < 13; i++)
                {
                    // Slot 8 gets the body chosen by OptRahu and slot 9 the point 180 degrees from
                    // it.
                    if (i == 8 || i == 9)
                    {
                        if (GlobalFunction.OptRahu)
                        {
                            if (i == 8)
                                degs[i] = csAstrology.PlanetPosition((byte)8, dayNum, ref pAyan);
                            else
                                degs[i] = Astronomy.Modulo(csAstrology.PlanetPosition((byte)8, dayNum, ref pAyan) - 180d, 360d);
                        }
                        else
                        {
                            if (i == 8)
                                degs[i] = csAstrology.PlanetPosition((byte)9, dayNum, ref pAyan);
                            else
                                degs[i] = Astronomy.Modulo(csAstrology.PlanetPosition((byte)9, dayNum, ref pAyan) - 180d, 360d);
                        }
                    }
                    else
                        degs[i] = csAstrology.PlanetPosition((byte)i, dayNum, ref pAyan);
                    // Here the custom-ayanamsa shift is wrapped with Modulo 360, which keeps degs
                    // in 0..360 for the sign and segment numbers below.
                    if (GlobalFunction.OptAyanamsaIndex > 0)
                            degs[i] = Astronomy.Modulo(degs[i] +
                                      csAstrology.CalcAyanamsa(dayNum) +
                                       csAstrology.CalcNutation(dayNum) -
                                        csAstrology.CalcCustomAyanamsa(dayNum, GlobalFunction.OptAyanamsaIndex), 360d);

                    // Zero-based sign index 0..11 stored as a byte.
                    rashis[i] = (byte)(Math.Floor((degs[i] / 30) + 1d) - 1);
                    // Splits the circle into 27 segments of 40/3 degrees numbered from 1: 95
                    // degrees gives floor(7.125 + 1) = 8.
                    Planets[i] = (byte)(Math.Floor((degs[i] * 3 / 40) + 1));

                    // Segment numbers are folded into a 1..9 cycle before calling nLord: segment 8
                    // maps to 8, segment 10 to 1, segment 27 to 9.
                    NkLords[i] = Astronomy.nLord(Convert.ToInt32(Astronomy.Modulo((double)(Planets[i] - 1), 9d) + 1));

                    // Degrees within the sign are kept as a separate double array, while degs
                    // keeps the full longitude for Calc_Sublord.
                    degPlanets[i] = Astronomy.Modulo(degs[i], 30d);
                }
                   // Calc_Sublord takes the full longitudes and segment numbers for all bodies and
                   // fills SubLords and SubSubLords by ref; only SubLords is stored in the tables.
                   Calc_Sublord(degs, Planets,ref SubLords,ref SubSubLords);
               
                // The degree table holds degrees within the sign; the sign, lord and sub-lord
                // tables hold byte arrays indexed by body number.
                pPlanetDegArr.Add(d, degPlanets);
                pRashiArr.Add(d, rashis);
                pNakLordArr.Add(d, NkLords);
                pSubLordArr.Add(d, SubLords);
                piday = csAstrology.AddDays(piday, 1);
            }
            GlobalFunction.OptCalculationMode = tsw;
        }

        //******************* Ephemeries Table ***********************
        public void CallNakSubLordReport(DtType piday, 
                out Hashtable pDayArr,
                out Hashtable pDay, 
                out Hashtable pPlanetDegArr,
                out Hashtable pRashiArr, 
                out Hashtable pNakLordArr,
                out Hashtable pSubLordArr, out double pAyanDeg,char pOptAyanamsaName)
        {
            // Same as the overload above, except the ayanamsa index comes from pOptAyanamsaName
            // via GetAyanamsaIndex instead of GlobalFunction.OptAyanamsaIndex.
            Astronomy csAstrology = new Astronomy();
            int dmax;
            pDay = new Hashtable();
            pDayArr = new Hashtable();
            pPlanetDegArr = new Hashtable();
            pRashiArr = new Hashtable();
            pNakLordArr = new Hashtable();
            pSubLordArr = new Hashtable();

            bool tsw = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = false;

            double[] pAyan = new double[4];
            csAstrology.SetYearMonthLengths(piday.Year);
            dmax = csAstrology.MonthLengths[piday.Month];
            int dayCount = dmax - piday.Day + 1;

            GlobalFunction.ActiveSet.OptSunRise = false;
            GlobalFunction.Lmt1 = 10964;

            bakTOB.Hour = 12;
            bakTOB.Minute  = 0;
            bakTOB.Second = 0;

            GlobalFunction.OptCalculationMode = false;

            double dayNum = csAstrology.Days(piday, GlobalFunction.ActiveSet.TOB);
            // The looked-up index is cast to byte and used for both pAyanDeg and the per-body
            // shift below; GlobalFunction.OptAyanamsaIndex is not read in this overload.
            byte OptAyanamsaIndex= (byte)(csAstrology.GetAyanamsaIndex(pOptAyanamsaName));
            // A positive index selects the custom ayanamsa; zero uses the standard value plus
            // nutation.
            if (OptAyanamsaIndex > 0)
            {
                pAyanDeg = csAstrology.CalcCustomAyanamsa(dayNum, OptAyanamsaIndex);
            }
            else
            {
                pAyanDeg = csAstrology.CalcAyanamsa(dayNum) + csAstrology.CalcNutation(dayNum);
            }
            // One row per remaining day of the month, keyed by d in all six tables.
            for (int d = 0; d < dayCount; d++)
            {
                dayNum = csAstrology.Days(piday, GlobalFunction.ActiveSet.TOB);
                double dayNum1 = dayNum + (GlobalFunction.ActiveSet.dZone / 360d) - 1;

                weekDay = (short)Astronomy.Modulo(dayNum1, 7d);

                pDayArr.Add(d, piday.Day);
                pDay.Add(d, weekDay);

                double[] degs = new double[13];
                byte[] rashis = new byte[13];
                byte[] Planets = new byte[13];
                byte[] NkLords = new byte[13];
                byte[] SubLords = new byte[13];
                byte[] SubSubLords = new byte[13];

                double[] degPlanets = new double[13];
                degs = null;
                degs = new double[13];
                rashis = null;
                rashis = new byte[13];
                Planets = null;
                Planets = new byte[13];
                NkLords = null;
                NkLords = new byte[13];
                SubLords = null;
                SubLords = new byte[13];
                SubSubLords = null;
                SubSubLords = new byte[13];
                degPlanets = null;
                degPlanets = new double[13];
                // Bodies 1..12 fill slots 1..12; slot 0 is left at its default.
                for (int i = 1; i < 13; i++)
                {
                    if (i == 8 || i == 9)
                    {
                        if (GlobalFunction.OptRahu)
                        {
                            if (i == 8)
                                degs[i] = csAstrology.PlanetPosition((byte)8, dayNum, ref pAyan);
                            else
                                degs[i] = Astronomy.Modulo(csAstrology.PlanetPosition((byte)8, dayNum, ref pAyan) - 180d, 360d);
                        }
                        else
                        {
                            if (i == 8)
                                degs[i] = csAstrology.PlanetPosition((byte)9, dayNum, ref pAyan);
                            else
                                degs[i] = Astronomy.Modulo(csAstrology.PlanetPosition((byte)9, dayNum, ref pAyan) - 180d, 360d);
                        }
                    }
                    else
                        degs[i] = csAstrology.PlanetPosition((byte)i, dayNum, ref pAyan);
                    // In this overload the shifted value is not passed through Modulo 360 before
                    // the sign and segment numbers are taken.
                    if (OptAyanamsaIndex > 0)
                        degs[i] = degs[i] +
                                  csAstrology.CalcAyanamsa(dayNum) +
                                   csAstrology.CalcNutation(dayNum) -
                                    csAstrology.CalcCustomAyanamsa(dayNum, OptAyanamsaIndex);

                    rashis[i] = (byte)(Math.Floor((degs[i] / 30) + 1d) - 1);
                    Planets[i] = (byte)(Math.Floor((degs[i] * 3 / 40) + 1));

                    NkLords[i] = Astronomy.nLord(Convert.ToInt32(Astronomy.Modulo((double)(Planets[i] - 1), 9d) + 1));

                    degPlanets[i] = Astronomy.Modulo(degs[i], 30d);
                }
                // Sub lords are derived from the full longitudes and the segment numbers of this
                // row.
                Calc_Sublord(degs, Planets, ref SubLords, ref SubSubLords);

                pPlanetDegArr.Add(d, degPlanets);
                pRashiArr.Add(d, rashis);
                pNakLordArr.Add(d, NkLords);
                pSubLordArr.Add(d, SubLords);
                piday = csAstrology.AddDays(piday, 1);
            }
            GlobalFunction.OptCalculationMode = tsw;
        }
        #endregion
        #region SidTableReports

        /// <summary>
        /// Fills three sidereal-time columns per remaining day of the month: at the start of the
        /// day, at noon and at the time of birth, each adjusted for longitude, zone and TCor.
        /// </summary>
        public void CallSiderialTimeReport(DtType piday, out string[] pDates,
                                           out double[] pVal1, out double[] pVal2, out double[] pVal3)
        {			
            Astronomy csAstrology=new Astronomy();


            TmType TOB;
            double dd=0;	
            double dayNum = 0, dayNum1 = 0, da1tr = 0;

            byte dayCount=0;
            csAstrology.SetYearMonthLengths(piday.Year);

            // The time of birth comes from the active settings and is used for the reference day
            // number and the third column.
            TOB=GlobalFunction.ActiveSet.TOB;

            int n=csAstrology.MonthLengths[piday.Month];
            int dmax=n-piday.Day+1;

            // Arrays are sized to the number of remaining days, and each is filled once per day by
            // the loop.
            pDates=new string[dmax];
            pVal1=new double[dmax]; 
            pVal2=new double[dmax];
            pVal3=new double[dmax];

            // Lmt1 is kept 2000 below Lmt, giving 10964; both stay set after return.
            GlobalFunction.Lmt=12964;
            GlobalFunction.Lmt1=GlobalFunction.Lmt-2000;

            dayNum = csAstrology.Days(piday, TOB);   // This is the reference point, same each day.
            // Subtracting the birth time as a fraction of a day moves the reference back to the
            // start of the date.
            dayNum1 = dayNum - (TOB.StrToDec()/24d) ;
            da1tr = dayNum1 + 0.5;                   // Noon in London (dZone = 0)

            // dmax becomes the last valid index, so the inclusive loop below runs exactly once per
            // array slot.
            dmax-=1;
            // The loop counter is a byte; a month's remaining days fit well within its range.
            for (dayCount=0;dayCount<=dmax;dayCount++)
            {
                pDates[dayCount] = piday.Day.ToString();
                // Longitude minus zone in degrees, divided by 15 degrees per hour, gives a time
                // offset in hours, plus the TCor correction.
                dd = (GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15 + GlobalFunction.ActiveSet.TCor;
                // Days since the reference, plus the row offset and one, divided by 365.2422 and
                // scaled by 24, give the yearly drift of sidereal against clock time; the result
                // is wrapped to 0..24 hours.
                pVal1[dayCount] = Astronomy.Modulo(
                    (dayNum1 + dayCount+1) / 365.2422 * 24- 17.401211 + dd,24d);

                // The 12 added here places this column at noon, matching the da1tr reference that
                // is half a day later.
                dd = 12 + (GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15 + GlobalFunction.ActiveSet.TCor;
                pVal2[dayCount] = Astronomy.Modulo(
                    (da1tr + dayCount+1) / 365.2422 * 24- 17.401211+dd,24d);

                // For the third column the birth time in decimal hours is added to the same
                // longitude and zone offset.
                dd = TOB.Hour + TOB.Minute / 60.0 + TOB.Second / 3600.0 
                     + (GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15+GlobalFunction.ActiveSet.TCor ;
                pVal3[dayCount] = Astronomy.Modulo(
                    (dayNum + dayCount+1) / 365.2422 * 24- 17.401211+dd,24d);

                // Only the date labels depend on piday; the numeric columns advance through
                // dayCount.
                piday = csAstrology.AddDays(piday,1);
            }
        }

        /// <summary>
        /// Tabulates midheaven degrees over 24 hours of sidereal time, starting at SidTmBack and
        /// stepping MinNextSet minutes per row.
        /// </summary>
        public void CallMidHevenTimeReport(DtType piday, out double[] pSidTime, out double[] pDeg)
        {
            // Rows cover one day of minutes: a MinNextSet of 10 gives 1440 / 10 = 144 rows, and a
            // zero MinNextSet would throw on the division.
            int n = 1440 / this.MinNextSet;
            pSidTime = new double[n];
            pDeg = new double[n];
            Astronomy csAst = new Astronomy();
            double dayno2 = 0;
            double sidtm = 0;
            double dd = 0;
            double rad = 0;
            double tmp1;
            double latr;
            TmType TOB;
            TOB = new TmType();

            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
            // The day number is taken with a freshly constructed TmType, and stays fixed for every
            // row.
            dayno2 = csAst.Days(piday, TOB);
            // Starts from the sidereal time the ascendant tables last stored; this method reads
            // SidTmBack but never writes it.
            sidtm = SidTmBack;
            for (int i = 0; i < n; i++)
            {
                sidtm = Astronomy.Modulo(sidtm, 24d);
                pSidTime[i] = sidtm;
                // Sidereal hours times 15 give degrees of right ascension.
                dd = sidtm * 15;
                rad = dd * 0.0174532925199433;
                // Day number divided by 36525 gives centuries, plus one, which feeds the linear
                // obliquity formula below.
                tmp1 = (dayno2 / 36525) + 1;

                double Obl;

                // Obliquity in degrees, falling 0.0130125 degrees per unit of tmp1.
                Obl = 23.4522944 - 0.0130125 * tmp1;

                latr = GlobalFunction.ActiveSet.dLatitude;

                double tmp2;
                // The midheaven longitude is atan(tan(RA) / cos(obliquity)), converted from
                // radians with 180/pi.
                tmp2 = System.Math.Atan(
                                           System.Math.Tan(rad) / System.Math.Cos(Obl * 0.0174532925199433)
                                          ) * 57.2957795130824;

                // Atan only returns -90..90, so right ascensions between 90 and 270 get 180 added
                // to keep the result in the same half of the circle: RA 120 gives atan(-1.888) =
                // -62.1, then 117.9.
                if (dd > 90 && dd < 270)
                    tmp2 += 180;
                double ayan = 0;
                // The ayanamsa depends only on dayno2, so every row subtracts the same value.
                if (GlobalFunction.OptAyanamsaIndex > 0)
                    ayan = csAst.CalcCustomAyanamsa(dayno2, GlobalFunction.OptAyanamsaIndex);
                else
                    ayan = csAst.CalcAyanamsa(dayno2) + csAst.CalcNutation(dayno2);
                // Sidereal midheaven in 0..360: tropical longitude minus the ayanamsa.
                pDeg[i] = Astronomy.Modulo(tmp2 - ayan, 360d);
                // Advances by MinNextSet minutes expressed in hours; the Modulo at the top of the
                // loop wraps past 24.
                sidtm += (1d / 60) * this.MinNextSet;
            }
        }

        /// <summary>
        /// Tabulates ascendant degrees over 24 hours of sidereal time from SidTmBack, stepping
        /// MinNextSet minutes, and writes each row's sidereal time back to SidTmBack.
        /// </summary>
        public void CallAscTableReport(DtType piday, out double[] pSidTime, out double[] pDeg)
        {
            // 1440 minutes divided by the step gives the row count; MinNextSet must be nonzero.
            int n =  1440/this.MinNextSet;
            pSidTime =new double[n];
            pDeg=new double[n];
            Astronomy csAst = new Astronomy();
            double dayno2 = 0;

            double sidtm=0;
            double dd=0;
            double tmp1, obl;
            double latr;
            TmType TOB;
            TOB = new TmType();

            double aaz=0,e2=0,bzz=0; 
            double tmp3,tmp4,tmp5; 
            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt-2000;
            // The day number, and with it obliquity and ayanamsa, is fixed for the whole table.
            dayno2 = csAst.Days(piday, TOB);
            // Continues from the sidereal time stored by an earlier ascendant table.
            sidtm = SidTmBack;

            for (short i = 0; i < n; i++)		
            {
                sidtm = Astronomy.Modulo( sidtm, 24d);
                pSidTime[i] = sidtm;

                dd = sidtm * 15;
                tmp1 = (dayno2 / 36525) + 1;

                obl = 23.4522944 - 0.0130125 * tmp1;

                // Latitude is converted to radians for the tangent sum below.
                latr = GlobalFunction.ActiveSet.dLatitude * 0.0174532925199433;

                // Right ascension plus 90 degrees, in radians, is the angle the ascendant terms
                // are built on.
                double lgr=(dd + 90) * 0.0174532925199433;
                // aaz is atan(tan(lgr) * cos(obliquity)), an angle in radians limited to
                // -pi/2..pi/2 before the quadrant fix.
                aaz = System.Math.Atan(
                                        System.Math.Tan(lgr) * System.Math.Cos(obl * 0.0174532925199433)
                                       );
                // Adds pi when RA + 90 lies in 90..270, that is for RA from 0 up to 180, since
                // atan alone cannot tell opposite quadrants apart.
                if (dd + 90 >= 90 && dd + 90 < 270) 
                    aaz += System.Math.PI;

                // tmp3 is sin(lgr) * sin(obliquity), a sine value in -1..1.
                tmp3 =  System.Math.Sin(lgr) * System.Math.Sin(obl * 0.0174532925199433);
                // atan(x / sqrt(1 - x^2)) equals asin(x), so bzz is the angle whose sine is tmp3.
                bzz = System.Math.Atan(tmp3 / System.Math.Sqrt(1 - tmp3 * tmp3));

                tmp4 = System.Math.Sin(obl * 0.0174532925199433) * System.Math.Cos(aaz);
                // Another asin written through atan, this time of sin(obliquity) * cos(aaz).
                tmp5 = System.Math.Atan(tmp4 /  System.Math.Sqrt(1- tmp4*tmp4));
                // e2 is the correction added to aaz; latitude enters only here, through tan(tmp5 +
                // latitude).
                e2 = System.Math.Atan(System.Math.Sin(bzz) * System.Math.Tan(tmp5 + latr));
                double ayan = 0;
                if (GlobalFunction.OptAyanamsaIndex > 0)
                    ayan = csAst.CalcCustomAyanamsa(dayno2,GlobalFunction.OptAyanamsaIndex);
                else
                    ayan = csAst.CalcAyanamsa(dayno2) + csAst.CalcNutation(dayno2);
                // The sum aaz + e2 in degrees, less the ayanamsa, wrapped to 0..360, is the row's
                // value.
                pDeg[i] = Astronomy.Modulo(
                                      (aaz + e2) * 57.2957795130824 - ayan
                                      ,360d);
                // Stores the row's sidereal time before the step, so after the loop SidTmBack
                // holds the last value shown and the next non-print ascendant or midheaven table
                // starts there.
                SidTmBack = sidtm;					
                // Steps by MinNextSet minutes, in hours.
                sidtm += (1.0 / 60) * this.MinNextSet;
            }

        }

        /// <summary>
        /// Fixed print form of the ascendant table: 144 rows from sidereal time 0 in 10-minute
        /// steps, covering 0:00 to 23:50, with the same math as the table above.
        /// </summary>
        public void CallAscTableReportForPrint(DtType piday, out double[] pSidTime, out double[] pDeg)
        {
            // 144 rows at 10 minutes each span exactly 24 hours.
            int n = 144;
            pSidTime = new double[n];
            pDeg = new double[n];
            Astronomy csAst = new Astronomy();
            double dayno2 = 0;
            double sidtm = 0;
            double dd, tmp1, obl, latr, aaz = 0, e2 = 0, bzz = 0, tmp3, tmp4;
            double tmp5 = 0;
            TmType TOB;

            TOB = new TmType();

            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
            // Day number from a freshly constructed TmType, fixed for the table.
            dayno2 = csAst.Days(piday, TOB);
            for (short i = 0; i < pSidTime.Length; i++)		
            {
                // Starts from 0 rather than SidTmBack, so the print table is the same regardless
                // of earlier calls.
                sidtm = Astronomy.Modulo( sidtm, 24d);
                pSidTime[i] = sidtm;

                dd = sidtm * 15;
                tmp1 = (dayno2 / 36525) + 1;

                obl = 23.4522944 - 0.0130125 * tmp1;

                latr = GlobalFunction.ActiveSet.dLatitude * 0.0174532925199433;

                double lgr=(dd + 90) * 0.0174532925199433;
                aaz = System.Math.Atan(
                    System.Math.Tan(lgr) * System.Math.Cos(obl * 0.0174532925199433)
                    );
                if (dd + 90 >= 90 && dd + 90 < 270) 
                    aaz += System.Math.PI;

                tmp3 =  System.Math.Sin(lgr) * System.Math.Sin(obl * 0.0174532925199433);
                bzz = System.Math.Atan(tmp3 / System.Math.Sqrt(1 - tmp3 * tmp3));

                tmp4 = System.Math.Sin(obl * 0.0174532925199433) * System.Math.Cos(aaz);
                tmp5 = System.Math.Atan(tmp4 /  System.Math.Sqrt(1- tmp4*tmp4));
                e2 = System.Math.Atan(System.Math.Sin(bzz) * System.Math.Tan(tmp5 + latr));
                double ayan = 0;
                if (GlobalFunction.OptAyanamsaIndex > 0)
                    ayan = csAst.CalcCustomAyanamsa(dayno2,GlobalFunction.OptAyanamsaIndex);
                else
                    ayan = csAst.CalcAyanamsa(dayno2) + csAst.CalcNutation(dayno2);
                pDeg[i] = Astronomy.Modulo(
                    (aaz + e2) * 57.2957795130824 - ayan
                    ,360d);

                // SidTmBack is still updated here, so after this call it holds 23:50 (about 23.83
                // hours).
                SidTmBack = sidtm;					
                // Fixed 10-minute step in hours, matching the 144-row size.
                sidtm += (1.0 / 60) * 10;
            }
        }

        /// <summary>
        /// Fixed print form of the midheaven table: 144 rows from sidereal time 0 in 10-minute
        /// steps, with the same formula as the non-print version and no write to SidTmBack.
        /// </summary>
        public void CallMidHevenTimeReportForPrint(DtType piday, out double[] pSidTime, out double[] pDeg)
        {
            int n = 144;
            pSidTime = new double[n];
            pDeg = new double[n];
            Astronomy csAst = new Astronomy();
            double dayno2 = 0;
            double sidtm = 0;
            double dd = 0;
            double rad = 0;
            double tmp1;
            double latr;
            TmType TOB;
            TOB = new TmType();

            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
            // Day number, obliquity input and ayanamsa stay the same for every row.
            dayno2 = csAst.Days(piday, TOB);
            for (int i = 0; i < n; i++)
            {
                // Starts from 0 and wraps at 24 hours; 144 steps of 1/6 hour end at 23:50.
                sidtm = Astronomy.Modulo(sidtm, 24d);
                pSidTime[i] = sidtm;
                dd = sidtm * 15;
                rad = dd * 0.0174532925199433;
                tmp1 = (dayno2 / 36525) + 1;

                double Obl;

                Obl = 23.4522944 - 0.0130125 * tmp1;

                latr = GlobalFunction.ActiveSet.dLatitude;

                double tmp2;
                tmp2 = System.Math.Atan(
                                           System.Math.Tan(rad) / System.Math.Cos(Obl * 0.0174532925199433)
                                          ) * 57.2957795130824;

                // Quadrant fix for atan: right ascensions between 90 and 270 get 180 degrees
                // added.
                if (dd > 90 && dd < 270)
                    tmp2 += 180;
                double ayan = 0;
                if (GlobalFunction.OptAyanamsaIndex > 0)
                    ayan = csAst.CalcCustomAyanamsa(dayno2, GlobalFunction.OptAyanamsaIndex);
                else
                    ayan = csAst.CalcAyanamsa(dayno2) + csAst.CalcNutation(dayno2);
                pDeg[i] = Astronomy.Modulo(tmp2 - ayan, 360d);
                // Fixed 10-minute step expressed in hours.
                sidtm += (1.0 / 60) * 10;
            }
        }
        #endregion

        #region SunriseReports

        //  This calculates many sunrise/sunsets, with the TOB, dZone, Long and Lat fixed.

        public void CallSunRiseReport( DtType piday, byte PlnNo,out short[][] pDayArr,
            out double[][] pRiseSet)
        {
            // Produces one row per remaining day of the month, each with day of month and weekday
            // plus sunrise and sunset values from Astronomy.SunRise and SunSet at local noon.
            Astronomy csAst=new Astronomy();

            int dmax;
            TmType TOB;

            short i;
            TOB = new TmType();

            csAst.SetYearMonthLengths(piday.Year);
            dmax=csAst.MonthLengths[piday.Month];
            int dayCount=dmax-piday.Day+1;

            // Jagged arrays with two cells per row are allocated before the try block, so if a
            // calculation throws, rows not yet reached keep zeros and the exception is swallowed.
            pDayArr=new short[dayCount][];
            pRiseSet=new double[dayCount][];

            for (i=0;i<dayCount;i++)
            {
                pDayArr[i]=new short[2];
                pRiseSet[i]=new double[2];
            }
            try
            {
                // These globals are changed and left as set.
                GlobalFunction.ActiveSet.OptSunRise=false;
                GlobalFunction.Lmt1=10964;

                // Noon is used so the day number falls in the middle of the civil date.
                TOB.Hour = 12;
                TOB.Minute = 0;
                TOB.Second = 0;

                for(i=0;i<dayCount;i++)
                {
                    double dayno = csAst.Days(piday, TOB);

                    pDayArr[i][0]=(short) piday.Day;
                    // Weekday index from the noon day number shifted by the zone as a day
                    // fraction, with the same -1 offset used by the other reports.
                    pDayArr[i][1]=(short) Astronomy.Modulo(dayno
                        +GlobalFunction.ActiveSet.dZone/360d-1d,7d);

                    // Cell 0 holds the rise value and cell 1 the set value, both as returned
                    // doubles.
                    pRiseSet[i][0]  = csAst.SunRise(dayno);
                    pRiseSet[i][1] = csAst.SunSet(dayno);
                    piday = csAst.AddDays(piday,1);
                }

            }
            catch(System.Exception)
            {      }
        }

        #region Equivalent to sunrise for Planets
        /// <summary>
        /// Same row layout as the sunrise report, but rise and set come as strings from
        /// CalculateSunTimes using the active latitude, longitude and date.
        /// </summary>
        public void CallMoonRiseReport(DtType piday, byte PlnNo, out short[][] pDayArr, out string[][] pRiseSet)
        {
            Astronomy csAst = new Astronomy();
            // These strings are filled by ref on each call and copied into the row; they start
            // empty.
            string SunRise = string.Empty, SunSet = string.Empty;
            int dmax;
            TmType TOB;
            short i;
            TOB = new TmType();

            csAst.SetYearMonthLengths(piday.Year);
            dmax = csAst.MonthLengths[piday.Month];
            int dayCount = dmax - piday.Day + 1;

            pDayArr = new short[dayCount][];
            // Rows are allocated before the try, so on an exception the remaining rows keep null
            // strings and no error reaches the caller.
            pRiseSet = new string[dayCount][];
            for (i = 0; i < dayCount; i++)
            {
                pDayArr[i] = new short[2];
                pRiseSet[i] = new string[2];
            }

            try
            {
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;

                TOB.Hour = 12;
                TOB.Minute = 0;
                TOB.Second = 0;

                for (i = 0; i < dayCount; i++)
                {
                    double dayno = csAst.Days(piday, TOB);

                    pDayArr[i][0] = (short) piday.Day;
                    pDayArr[i][1] = (short) Astronomy.Modulo(dayno + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);

                    // Takes the date itself rather than the day number, along with the active
                    // settings' Latitude and Longitude.
                    csAst.CalculateSunTimes(GlobalFunction.ActiveSet.Latitude,
                        GlobalFunction.ActiveSet.Longitude,
                        piday, ref SunRise, ref SunSet);

                    pRiseSet[i][0] = SunRise;
                    pRiseSet[i][1] = SunSet;
                    piday = csAst.AddDays(piday, 1);
                }

            }
            catch (System.Exception)
            {
            }
        }
        #endregion
        #endregion
        #region Paksha, Tithi, m Reports

        // Calculate a month's worth (tables) of Lunar Days, Lunar Months, Samvat year.

        public int CallTithiReport(DtType piday, out Hashtable pDayArr,
                               out Hashtable pDay, out Hashtable pPaksh,
                               out Hashtable pTithi, out Hashtable pTithiEnding,
                               out Hashtable pChMah)
        {
            // Returns the row count. Each day adds one row for the tithi at sunrise and an extra
            // row for any tithi that both starts and ends before the next sunrise. All tables are
            // keyed by the row counter knt, not by the day.
            Astronomy csAstrology = new Astronomy();			
            double SunRise, SunSet;
            int dmax, dayCount, m = 0;
            TmType TOB;
            pDayArr = new Hashtable();   // The day of month a particular Tithi starts
            pDay = new Hashtable();     // Day of the week
            pPaksh = new Hashtable();  // Brightside or dark side month
            pTithi = new Hashtable();
            pTithiEnding = new Hashtable(); // Ending time, if considered for the next day.
            pChMah = new Hashtable();

            TOB = new TmType();
            double dayNum;

            GlobalFunction.ActiveSet.OptSunRise = false;
            // OptSunRise and Lmt1 are changed and left as set.
            GlobalFunction.Lmt1 = 10964;

            TOB.Hour = 12;
            TOB.Minute = 00;
            TOB.Second = 00;

            // The calculation mode is forced to true and written back only when the loop
            // completes; if an exception is swallowed it stays true.
            bool tsw = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;

            GlobalFunction.ActiveSet.OptSunRise = false;
            
            // knt is the next free row index; mBak remembers the row the current day started on,
            // and m the last extra row added.
            int knt = 0;
            int mBak = 0;
            try
            {
                csAstrology.SetYearMonthLengths(piday.Year);
                dmax = csAstrology.MonthLengths[piday.Month];
                dayCount = dmax - piday.Day + 1;

                for (int d = 0; d < dayCount; d++)
                {
                    dayNum = csAstrology.Days(piday, TOB);

                    SunRise = csAstrology.SunRise(dayNum);
                    // The sunrise time is kept in the shared sunRiseTime field and serves as the
                    // start for the transit search below.
                    sunRiseTime = SunRise;
                    // Asking for sunrise 1.5 days later gives the next day's sunrise, which bounds
                    // the tithi search for this day.
                    double dayNumEnd = csAstrology.SunRise(sunRiseTime + 1.5);

                    SunSet = csAstrology.SunSet(sunRiseTime);
                    nextSunRiseTime = dayNumEnd;
                    csAstrology.TimeNum(SunSet);
                    csAstrology.TimeNum(SunRise);

                    SunDeg = csAstrology.CalcDegreePanchang(1, sunRiseTime);
                    MonDeg = csAstrology.CalcDegreePanchang(2, sunRiseTime);

                    // Moon minus Sun, wrapped to 0..360 and divided into 12-degree parts, gives a
                    // tithi index 0..29: an elongation of 200 gives index 16.
                    short tithiIdx = (short)Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360d) / 12d);
                    // Tithi number within the fortnight, 1..15: index 16 gives 2.
                    sunriseTithi = (short)(tithiIdx % 15 + 1);

                    #region All In One Tithi Allocating
                    double t0, dif, tmp, t3=0, t4;
                    // The elongation is moved into -180..180 so the step below can go either way
                    // toward a conjunction.
                    dif = Astronomy.Modulo(MonDeg - SunDeg,360d);
                    if (dif > 180) dif -= 360;
                    t0 = SunRise;
                    for (int j = 1; j <= 10; j = j + 1)
                    {
                        // Moves t0 by the elongation divided by 360/29.5 degrees per day: an
                        // elongation of 60 steps back about 4.9 days; up to 10 passes refine it
                        // until Moon and Sun are within 0.0001 degree.
                        t0 = t0 - dif * 29.5 / 360;
                        SunDeg = csAstrology.CalcDegreePanchang(1, t0);
                        MonDeg = csAstrology.CalcDegreePanchang(2, t0);
                        dif = MonDeg - SunDeg;
                        if (dif > 180) dif = dif - 360;
                        if (dif < -180) dif = dif + 360;
                        if (Math.Abs(dif) < 0.0001) break;
                    }
                    
                    // Sign index 0..11 of the Sun at the conjunction found above, which sets the
                    // lunar month.
                    tmp = (Math.Floor(SunDeg / 30d));   // Sign this Sun is in.
                    adhikMasaFlag = 0;
                    t3 = Astronomy.Modulo(SunDeg,30d);

                    // If the Sun is in the last 3 degrees of a sign, the next new moon is
                    // searched; the same sign at both new moons sets adhikMasaFlag to 1.
                    if (t3 > 27)
                    {
                        // With dif at 360, the first pass moves t0 back 29.5 days, so this loop
                        // settles on the conjunction one lunation before the first one.
                        dif = 360;

                        for (int i = 1; i <= 10; i = i + 1)
                        {
                            t0 = t0 - dif * 29.5 / 360;
                            SunDeg = csAstrology.CalcDegreePanchang(1, t0);
                            MonDeg = csAstrology.CalcDegreePanchang(2, t0);
                            dif = MonDeg - SunDeg;
                            if (dif > 180) dif = dif - 360;
                            if (dif < -180) dif = dif + 360;
                            if (Math.Abs(dif) < 0.0001) break;
                        }

                        // Sign of the Sun at that earlier conjunction; the same sign at both sets
                        // adhikMasaFlag to 1, otherwise it stays 0.
                        t4 = (Math.Floor(SunDeg / 30d));
                         if(tmp==t4)adhikMasaFlag = 1;
                    }

                    #endregion

                    // Zero-based fortnight 0 or 1 from the tithi index: index 16 gives 1.
                    paksha = (short)Math.Floor(tithiIdx / 15d);
                    // Month number from the Sun's sign at the conjunction, shifted by one: sign 11
                    // gives 0 here, later 1 after the +1, and 0 in pChMah.
                    masa = (short)((tmp + 1) % 12);
                    CallForSamvat(piday, out samvatYear);

                    masa = (short)(masa + 1);
                    paksha = (short)(paksha + 1);
                    // The Shaka year is the Samvat year from CallForSamvat minus 135.
                    shakaYear = Convert.ToInt32(samvatYear - 135);

                    weekDay = (short)Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360d - 1d, 7d);

                    // This day's first row gets month, sunrise tithi, date and weekday at index
                    // knt.
                    pChMah.Add(knt, masa - 1);
                    pTithi.Add(knt, sunriseTithi);
                    pDayArr.Add(knt, piday.Day);
                    pDay.Add(knt, weekDay);				 
					 
                    tithiEndTime = sunRiseTime;
                    // The next tithi boundary index, wrapped at 30: index 16 gives 17, whose
                    // boundary is 204 degrees; index 29 gives 0.
                    double Num1 = Astronomy.Modulo((double)(tithiIdx + 1), 30d);
                    // Searches forward from sunrise for the time the elongation reaches Num1 times
                    // 12 degrees.
                    double timenext = CalculateTransit(tithiEndTime, Num1 * 12, 3, 1);

                    tithiEndTime = BdltoDou(ref timenext);

                    pPaksh.Add(knt, paksha - 1);
                    // Remembers the first row of this day so the counter can be rebuilt after
                    // extra rows.
                    mBak = knt;

                    bool endingSet = false;
                    // Each boundary reached before the next sunrise ends the tithi of the current
                    // row; the loop then looks for the following boundary.
                    while (timenext < nextSunRiseTime)
                    {
                        AscdeltoDou(ref tithiEndTime);
                        // The ending time is recorded for the current row; Hashtable.Add would
                        // throw on a repeated key, which the row counter avoids.
                        pTithiEnding.Add(knt, tithiEndTime);
                        endingSet = true;

                        sunRiseTime = timenext;
                        // tmp now holds the boundary just passed, which is the index of the tithi
                        // that begins there.
                        tmp = Num1;
                        Num1 = Astronomy.Modulo((Num1 + 1), 30d);
                        timenext = CalculateTransit(sunRiseTime, Num1 * 12, 3, 1);
                        tithiEndTime = BdltoDou(ref timenext);
                        // If the next boundary also comes before the next sunrise, the tithi that
                        // began at tmp ends within the same span and gets its own row.
                        if (timenext < nextSunRiseTime)
                        {
                            m = knt + 1;
                            knt++;
                            // The date and weekday are added only if this row has none yet,
                            // repeating the day's date for the extra row.
                            if (!pDayArr.Contains(knt))
                            {
                                pDayArr.Add(knt, piday.Day);
                                pDay.Add(knt, weekDay);
                            }
                            // Tithi and fortnight for the extra row come from tmp: index 17 gives
                            // tithi 3 in the second fortnight (stored as 1).
                            double tithiNo = (short)(tmp % 15d + 1d);
                            paksha = (short)Math.Floor(tmp / 15);
                            paksha = (short)(paksha + 1);
                            pTithi.Add(knt, tithiNo);
                            pPaksh.Add(knt, paksha - 1);
                        }						
                    }

                    // A row whose tithi runs past the next sunrise gets an ending of 0.
                    if (!endingSet)
                        pTithiEnding.Add(knt, 0);

                    // Resets to the day's first row, then jumps past any extra row: a day starting
                    // at row 5 with one extra row sets m to 6, so knt ends at 7; with no extra row
                    // it ends at 6.
                    knt = mBak;
                    piday = csAstrology.AddDays(piday,1);

                    if (m > knt)
                        knt = m;
                    knt += 1;
                }
                GlobalFunction.OptCalculationMode = tsw;
            }
            catch(System.Exception)
            {
            }
            // After a full run knt equals the number of rows filled, indices 0..knt-1; if an
            // exception was swallowed it counts only the rows completed so far.
            return knt;
        }
        #endregion
    }
}

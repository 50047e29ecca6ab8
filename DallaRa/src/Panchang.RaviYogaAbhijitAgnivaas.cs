/*
 * Computes day-by-day almanac tables from sun and moon positions: spans where the moon-minus-sun
 * nakshatra difference takes certain values, moon sign and nakshatra entries, midpoint windows of
 * day and night, lunar-day ends with a 0..3 value, a ten-day 28-slot table, and a planet's sign
 * entries, flagged transits and rise/set events inside a date window. Most results go back through
 * out Hashtables keyed by consecutive integers, or through a jagged array. The methods share the
 * partial class's fields sunRiseTime, nextSunRiseTime, SunDeg, MonDeg, weekDay and bakTOB, so one
 * call overwrites what another left there. Several of them set the globals GlobalFunction.Lmt,
 * Lmt1 and ActiveSet.OptSunRise before calculating and never restore them. Most of them catch
 * every exception and return whatever was gathered up to that point.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DallaRa
{
    public partial class Panchang
    {
        /// <summary>
        /// Walks day by day from piday for AddMonths months plus one day. For each day it finds the
        /// part of sunrise-to-next-sunrise where the nakshatra difference is 3, 5, 8, 9, 12 or 19.
        /// pDayArr gets the date for every stored row, but pYStart/pYStartDay hold only start rows
        /// and pYEnding/pYEndingDay hold only end rows. The return value is the next unused key,
        /// not a count.
        /// </summary>
        public Int32 CallRaviYogaReport(DtType piday, Int32 AddMonths, out Hashtable pDayArr, out Hashtable pYStart, out Hashtable pYEnding, out Hashtable pYStartDay, out Hashtable pYEndingDay)
        {
            Astronomy cal = new Astronomy();
            Int32 i;
            TmType TmTOB = new TmType();
            short SunNak = -1, MonNak = -1, NxtFinalNak = -1, FinalNak1 = -1, FinalNak = -1, NxtNak1 = -1;
            double FinalTr = 0, FinalTane = 0;
            pDayArr = new Hashtable();
            pYStart = new Hashtable();
            pYEnding = new Hashtable();
            pYStartDay = new Hashtable();
            pYEndingDay = new Hashtable();
            double DayNum;
            // Row keys start at 2 and rise by one for each stored start or end, so keys never
            // repeat and Hashtable.Add cannot throw on a duplicate.
            Int32 SRow = 2;
            double StartCalcTime = 0, EndingCalcTime = 0, LastTane = 0;
            try
            {
                DateTime curday = new DateTime(piday.Year, piday.Month, piday.Day);
                DateTime newDay = curday.AddMonths(AddMonths);
                // The day count includes both ends: from 15 January with AddMonths 1, newDay is 15
                // February, 31 days later, so 32 days are processed.
                int CalcDays = newDay.Subtract(curday).Days + 1;
                // These globals stay changed for every later caller; OptSunRise is cleared before
                // any sunrise is computed.
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;
                TmTOB.Hour = 12;
                TmTOB.Minute = 0;
                TmTOB.Second = 0;
                for (i = 0; i < CalcDays; i++)
                {
                    // The day number is taken at noon; piday moves forward at the end of the loop,
                    // so each pass works on the next date.
                    DayNum = cal.Days(piday, TmTOB);
                    sunRiseTime = cal.SunRise(DayNum);
                    StartCalcTime = sunRiseTime;
                    nextSunRiseTime = cal.SunRise(sunRiseTime + 1.5);
                    SunDeg = cal.CalcDegreePanchang(1, sunRiseTime);
                    MonDeg = cal.CalcDegreePanchang(2, sunRiseTime);
                    // Nakshatra index = floor(longitude × 3/40), i.e. 13⅓° each, giving 0 to 26;
                    // for example, 100° gives 7.5, so 7.
                    SunNak = (short)Math.Floor((Astronomy.Modulo(SunDeg, 360)) * 3 / 40);
                    MonNak = (short)Math.Floor((Astronomy.Modulo(MonDeg, 360)) * 3 / 40);
                    // The weekday comes from the sunrise day number shifted by dZone/360 of a day,
                    // then reduced modulo 7.
                    weekDay = (short)Astronomy.Modulo(sunRiseTime + (GlobalFunction.ActiveSet.dZone / 360) - 1, 7);
                    // The difference wraps into 0..26: a moon index of 2 against a sun index of 25
                    // gives (2 − 25) mod 27 = 4.
                    FinalNak = (short)Astronomy.Modulo(MonNak - SunNak, 27);
                    LastTane = 0;
                    FinalTr = 0;
                    switch (FinalNak)
                    {
                        // First find out the yoga at the sunrise. If that is applicable... we are set, and
                        // we don't have to recalculate
                        case 3:
                        case 5:
                        case 8:
                        case 9:
                        case 12:
                        case 19:
                            FinalTr = StartCalcTime;
                            // With a difference of 8, the moon's next nakshatra gives 9, which is
                            // also in the set, so the span runs to the boundary two nakshatras
                            // ahead instead of one.
                            if (FinalNak == 8)
                            {
                                FinalTane = CalculateTransit(StartCalcTime, (MonNak + 2) * 40f / 3f, 2, 1);
                            }
                            else
                            {
                                // (MonNak + 1) × 40/3 is the longitude where the moon's next
                                // nakshatra begins; MonNak 7 gives 106.67°.
                                FinalTane = CalculateTransit(StartCalcTime, (MonNak + 1) * 40f / 3f, 2, 1);
                            }
                            // next, see if the lunar transit happens before next sunrise
                            if (FinalTane > nextSunRiseTime)
                                LastTane = nextSunRiseTime;
                            else
                                LastTane = FinalTane;
                            // next, see if the solar transit happens before that
                            SunDeg = cal.CalcDegreePanchang(1, StartCalcTime);
                            SunNak = (short)Math.Floor((Astronomy.Modulo(SunDeg, 360)) * 3 / 40);
                            // When the sun enters its next nakshatra the difference drops by one,
                            // which can end the span sooner, so the earlier of the two crossings
                            // is kept.
                            FinalTane = CalculateTransit(StartCalcTime, (SunNak + 1) * 40f / 3f, 1, 1);

                            if (LastTane > FinalTane)
                                LastTane = FinalTane;

                            // Now that we found out TANE for yoga at Sunrise, see if the sunrise next day
                            // has the same yoga... if yes, we are set
                            // if not, start from there.
                            if (LastTane > 0 && LastTane < nextSunRiseTime)
                            {
                                SunDeg = cal.CalcDegreePanchang(1, nextSunRiseTime);
                                MonDeg = cal.CalcDegreePanchang(2, nextSunRiseTime);
                                FinalNak1 = (short)Math.Floor((Astronomy.Modulo(SunDeg, 360)) * 3 / 40);
                                NxtNak1 = (short)Math.Floor((Astronomy.Modulo(MonDeg, 360)) * 3 / 40);
                                // Recomputes the difference at the next sunrise, from the sun
                                // index FinalNak1 and the moon index NxtNak1 there.
                                NxtFinalNak = (short)Astronomy.Modulo(NxtNak1 - FinalNak1, 27);
                                switch (NxtFinalNak)
                                {
                                    case 3:
                                    case 5:
                                    case 8:
                                    case 9:
                                    case 12:
                                    case 19:
                                        // The first span is stored here directly because the day
                                        // can hold a second span before next sunrise, and the
                                        // block after the switch can store only one start and one
                                        // end.
                                        if (FinalTr > LastTane)
                                        {
                                            FinalTr = 0;
                                            LastTane = 0;
                                        }
                                        // BdltoDou converts the sunrise day number. A time is then
                                        // written as (time − sunrise) × 24 added to that result,
                                        // so a point a quarter day after sunrise sits 6 above it.
                                        EndingCalcTime = BdltoDou(ref StartCalcTime);
                                        if (FinalTr > 0)
                                        {
                                            pDayArr.Add((Object)SRow, (Object)piday);
                                            FinalTr = (FinalTr - StartCalcTime) * 24 + EndingCalcTime;
                                            pYStart.Add((Object)SRow, (Object)FinalTr);
                                            pYStartDay.Add((object)SRow, (object)weekDay);
                                            SRow++;
                                        }
                                        if (LastTane > 0)
                                        {
                                            pDayArr.Add((Object)SRow, (Object)piday);
                                            LastTane = (LastTane - StartCalcTime) * 24 + EndingCalcTime;
                                            pYEnding.Add((Object)SRow, (Object)LastTane);
                                            pYEndingDay.Add((object)SRow, (object)weekDay);
                                            SRow++;
                                        }
                                        // Recheck for sunrise on the day after
                                        LastTane = nextSunRiseTime;	// This is now sunrise next day
                                        // The second span starts when the moon enters NxtNak1, but
                                        // only if that falls strictly between this sunrise and the
                                        // next; otherwise FinalTr keeps its earlier value.
                                        FinalTane = CalculateTransit(StartCalcTime, NxtNak1 * 40f / 3f, 2, 1);
                                        if (FinalTane < LastTane && FinalTane > StartCalcTime)
                                            FinalTr = FinalTane;
                                        SunDeg = cal.CalcDegreePanchang(1, StartCalcTime);
                                        SunNak = (short)Math.Floor((Astronomy.Modulo(SunDeg, 360)) * 3 / 40);
                                        FinalTane = CalculateTransit(StartCalcTime, (SunNak + 1) * 40f / 3f, 1, 1);
                                        // If the sun crosses its next boundary after that start
                                        // and before next sunrise, the start moves to that
                                        // crossing.
                                        if (FinalTr < FinalTane && nextSunRiseTime > FinalTane)
                                            FinalTr = FinalTane;
                                        break;
                                }
                            }
                            break;

                        default:    // Here the day did not start in a yoga...
                            // The day starts outside the yoga. The sun index FinalNak1 and moon
                            // index NxtNak1 at next sunrise decide which of four cases can place a
                            // span inside the day.
                            SunDeg = cal.CalcDegreePanchang(1, nextSunRiseTime);
                            MonDeg = cal.CalcDegreePanchang(2, nextSunRiseTime);
                            FinalNak1 = (short)Math.Floor((Astronomy.Modulo(SunDeg, 360)) * 3 / 40);
                            NxtNak1 = (short)Math.Floor((Astronomy.Modulo(MonDeg, 360)) * 3 / 40);
                            NxtFinalNak = (short)Astronomy.Modulo(NxtNak1 - FinalNak1, 27);
                            // The yoga holds at next sunrise, so the span ends there. It starts at
                            // the later of the moon entering NxtNak1 and the sun's next crossing,
                            // each counted only when it falls inside the day; otherwise it starts
                            // at this sunrise.
                            if (IsRaviYogaNak(NxtFinalNak))
                            {
                                LastTane = nextSunRiseTime;
                                FinalTane = CalculateTransit(StartCalcTime, NxtNak1 * 40f / 3f, 2, 1);
                                if (FinalTane < LastTane && FinalTane > StartCalcTime)
                                    FinalTr = FinalTane;
                                else
                                    FinalTr = StartCalcTime;
                                FinalTane = SolarTransit(cal, StartCalcTime);
                                if (FinalTr < FinalTane && nextSunRiseTime > FinalTane)
                                    FinalTr = FinalTane;
                            }
                            else if ((FinalNak1 - SunNak + 27) % 27 == 1 && IsNextRaviYogaNak(NxtFinalNak))
                            {
                                FinalTr = StartCalcTime;
                                FinalTane = CalculateTransit(StartCalcTime, NxtNak1 % 27 * 40f / 3f, 2, 1);
                                if (FinalTane > nextSunRiseTime)
                                    LastTane = nextSunRiseTime;
                                else
                                    LastTane = FinalTane;
                                // These mixed differences go to FitSolarTransit: the moon at this
                                // sunrise against the sun after its crossing, and the moon at next
                                // sunrise against the sun before it.
                                FinalNak = (short)Astronomy.Modulo(MonNak - FinalNak1, 27);
                                NxtFinalNak = (short)Astronomy.Modulo(NxtNak1 - SunNak, 27);
                                FitSolarTransit(cal, StartCalcTime, FinalNak, NxtFinalNak, true, ref FinalTr, ref LastTane);
                            }
                            else if ((FinalNak1 - SunNak + 27) % 27 == 1 && IsRaviYogaSpanNak(NxtFinalNak))
                            {
                                FinalTr = StartCalcTime;
                                FinalTane = CalculateTransit(StartCalcTime, NxtNak1 % 27 * 40f / 3f, 2, 1);
                                if (FinalTane < nextSunRiseTime && StartCalcTime < FinalTane)
                                    FinalTr = FinalTane;
                                LastTane = nextSunRiseTime;
                                FinalNak = (short)Astronomy.Modulo(MonNak - FinalNak1, 27);
                                NxtFinalNak = (short)Astronomy.Modulo(NxtNak1 - SunNak, 27);
                                FitSolarTransit(cal, StartCalcTime, FinalNak, NxtFinalNak, true, ref FinalTr, ref LastTane);
                            }
                            else if ((NxtNak1 - MonNak + 27) % 27 == 2 && IsNextRaviYogaNak(NxtFinalNak))
                            {
                                FinalTane = CalculateTransit(StartCalcTime, (MonNak + 1) % 27 * 40f / 3f, 2, 1);
                                if (FinalTane < nextSunRiseTime)
                                    FinalTr = FinalTane;
                                FinalTane = CalculateTransit(StartCalcTime, NxtNak1 % 27 * 40f / 3f, 2, 1);
                                if (FinalTane > nextSunRiseTime)
                                    LastTane = nextSunRiseTime;
                                else
                                    LastTane = FinalTane;
                                FinalNak = (short)Astronomy.Modulo(MonNak - FinalNak1, 27);
                                NxtFinalNak = (short)Astronomy.Modulo(NxtNak1 - SunNak, 27);
                                FitSolarTransit(cal, StartCalcTime, FinalNak, NxtFinalNak, false, ref FinalTr, ref LastTane);
                            }
                            else	// Neither day covers the tane, move on...
                            {
                                LastTane = 0;
                                FinalTr = 0;
                            }
                            break;
                    }
                    // Every day... go calculate!!
                    if (FinalTr > LastTane)
                    {
                        FinalTr = 0;
                        LastTane = 0;
                    }
                    if (FinalTr == 0)
                    {
                        LastTane = 0;
                        FinalTr = 0;
                    }
                    // Stored times are converted relative to sunrise as in the first-span block,
                    // and each stored start and end takes its own row.
                    EndingCalcTime = BdltoDou(ref StartCalcTime);
                    if (FinalTr > 0)
                    {
                        pDayArr.Add((Object)SRow, (Object)piday);
                        FinalTr = (FinalTr - StartCalcTime) * 24 + EndingCalcTime;
                        pYStart.Add((Object)SRow, (Object)FinalTr);
                        pYStartDay.Add((object)SRow, (object)weekDay);
                        SRow++;
                    }
                    if (LastTane > 0)
                    {
                        pDayArr.Add((Object)SRow, (Object)piday);
                        LastTane = (LastTane - StartCalcTime) * 24 + EndingCalcTime;
                        pYEnding.Add((Object)SRow, (Object)LastTane);
                        pYEndingDay.Add((object)SRow, (object)weekDay);
                        SRow++;
                    }
                    // sunRiseTime is passed on, but the next pass recomputes it and weekDay from
                    // the new date.
                    piday = cal.AddDays(piday, 1);
                    sunRiseTime = nextSunRiseTime;
                    weekDay = (short)((weekDay + 1) % 7);
                }
            }
            catch (Exception)
            {
            }
            // Any exception ends the walk silently; rows already stored remain, and SRow still
            // gives the next free key.
            return (SRow);
        }

        /// <summary>
        /// True for the six differences that this class treats as the yoga.
        /// </summary>
        private static bool IsRaviYogaNak(short Nak)
        {
            return Nak == 3 || Nak == 5 || Nak == 8 || Nak == 9 || Nak == 12 || Nak == 19;
        }

        /// <summary>
        /// Each value is a yoga value plus one. This test is used when the sun's step during the
        /// day will lower the difference by one.
        /// </summary>
        private static bool IsNextRaviYogaNak(short Nak)
        {
            return Nak == 4 || Nak == 6 || Nak == 9 || Nak == 10 || Nak == 13 || Nak == 20;
        }

        /// <summary>
        /// The set of differences tested for the span case in which the sun moves one nakshatra
        /// during the day.
        /// </summary>
        private static bool IsRaviYogaSpanNak(short Nak)
        {
            return Nak == 2 || Nak == 4 || Nak == 5 || Nak == 7 || Nak == 8 || Nak == 10
                || Nak == 11 || Nak == 14 || Nak == 18 || Nak == 21;
        }

        /// <summary>
        /// Finds the sun's nakshatra at RiseTime, then calls the solar transit aimed at the
        /// longitude where the next nakshatra begins. It overwrites the shared SunDeg field as a
        /// side effect.
        /// </summary>
        private double SolarTransit(Astronomy cal, double RiseTime)
        {
            SunDeg = cal.CalcDegreePanchang(1, RiseTime);
            short SunNak = (short)Math.Floor((Astronomy.Modulo(SunDeg, 360)) * 3 / 40);
            return CalculateTransit(RiseTime, (SunNak + 1) * 40f / 3f, 1, 1);
        }

        /// <summary>
        /// Adjusts a span by the sun's next crossing. If RiseYoga is a yoga value, a crossing later
        /// than FinalTr and before next sunrise becomes the start. Otherwise, if NextYoga is one,
        /// such a crossing earlier than LastTane becomes the end. With neither, ClearOnMiss empties
        /// the span. It reads nextSunRiseTime, so that field must already be set for the day.
        /// </summary>
        private void FitSolarTransit(Astronomy cal, double RiseTime, short RiseYoga, short NextYoga, bool ClearOnMiss, ref double FinalTr, ref double LastTane)
        {
            double FinalTane;
            if (IsRaviYogaNak(RiseYoga))
            {
                FinalTane = SolarTransit(cal, RiseTime);
                if (FinalTr < FinalTane && nextSunRiseTime > FinalTane)
                    FinalTr = FinalTane;
            }
            else if (IsRaviYogaNak(NextYoga))
            {
                FinalTane = SolarTransit(cal, RiseTime);
                if (LastTane > FinalTane && nextSunRiseTime > FinalTane)
                    LastTane = FinalTane;
            }
            else if (ClearOnMiss)
            {
                FinalTr = 0;
                LastTane = 0;
            }
        }

        /// <summary>
        /// Searches sign and nakshatra entries for planet number 2, starting from piday at the
        /// active set's TOB and running up to sixteen months ahead. It reports entries only when
        /// the first one falls within twelve months, and returns how many entries pSign and pNak
        /// hold.
        /// </summary>
        public Int32 CallMoonRasiEntryForPrint(DtType piday, bool RetroFlag, byte RasiNakFlag, out Hashtable MyDaysArr, out Hashtable pSign, out Hashtable RetroArr, out Hashtable pNak)
        {
            byte PlnNo = 2;

            Astronomy cal = new Astronomy();
            TmType TmTOB = GlobalFunction.ActiveSet.TOB;
            // Lmt1 ends up as 10964, the same value the other methods in this class set directly.
            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
            double MyDays = cal.Days(piday, TmTOB);

            DateTime firstDay = new DateTime(piday.Year, piday.Month, piday.Day);
            // Twelve months less one day: from 15 March the bound is 14 March of the next year,
            // and a first entry past its day number counts as outside the printed year.
            DateTime lastDay = firstDay.AddMonths(12);
            lastDay = lastDay.AddDays(-1);
            DtType LastDay = new DtType { Day = lastDay.Day, Month = lastDay.Month, Year = lastDay.Year };

            // Check whether we are after 12 months
            double TwelveMonths = cal.Days(LastDay, TmTOB);


            // Check whether we are after LastDay
            firstDay = new DateTime(piday.Year, piday.Month, piday.Day);
            // The search itself runs to sixteen months less a day; from 15 March that is 14 July
            // of the following year.
            lastDay = firstDay.AddMonths(16);
            lastDay = lastDay.AddDays(-1);
            LastDay = new DtType { Day = lastDay.Day, Month = lastDay.Month, Year = lastDay.Year };

            double LastDayOfSearch = cal.Days(LastDay, TmTOB);

            int retFinal = 12;

            MyDaysArr = new Hashtable();
            RetroArr = new Hashtable();
            pSign = new Hashtable();
            pNak = new Hashtable();
            Hashtable pTitBegin2 = new Hashtable();
            // The code below reads MyDaysArr entries as day numbers and pTitBegin2 entries as
            // longitudes, keyed from 0 upward; the return value is their count.
            retFinal = GetDirectTransits(PlnNo, LastDayOfSearch, MyDays, ref MyDaysArr, ref pTitBegin2, RasiNakFlag);

            // With no entry found, the sign (30° each) and the nakshatra come straight from the
            // first longitude.
            if (retFinal == 0)
            {
                pSign[0] = (Object)Convert.ToByte(Math.Floor(Convert.ToDouble(pTitBegin2[0]) / 30));
                pNak[0] = (Object)Convert.ToByte(Math.Floor(Convert.ToDouble(pTitBegin2[0]) * 3 / 40));
            }

            // If the first entry comes after the twelve-month bound, the sign and nakshatra one
            // step before it are reported instead, wrapped so that 0 becomes 11 and 26, and the
            // count is set to 0.
            if (retFinal > 0 && Convert.ToDouble(MyDaysArr[0]) > TwelveMonths)
            {
                pSign[0] = (Object)Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(pTitBegin2[0]) / 30) - 1, 12));
                pNak[0] = (Object)Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(pTitBegin2[0]) * 3 / 40) - 1, 27));
                retFinal = 0;
            }
            else
            {
                for (int i = 0; i < retFinal; i++)
                {
                    if (PlnNo != 8 && PlnNo != 9)
                    {
                        if (Convert.ToInt32(RetroArr[i]) == 0)
                        {
                            // When the RetroArr value reads as 0, a longitude exactly on a
                            // boundary is pulled back by 0.0001°, so 30.0 becomes 29.9999 and
                            // gives sign 0 instead of 1.
                            pTitBegin2[i] = Astronomy.Modulo(Convert.ToDouble(pTitBegin2[i]) - 0.0001, 360);
                        }
                    }

                    pSign[i] = (Object)Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(pTitBegin2[i]) / 30), 12));
                    pNak[i] = (Object)Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(pTitBegin2[i]) * 3 / 40), 27));
                    pTitBegin2[i] = Astronomy.Modulo(Convert.ToDouble(pTitBegin2[i]), 30);
                }
            }
            return retFinal;
        }

        /// <summary>
        /// Builds two windows, each the midpoint ±0.4 in the units BdltoDou returns: one between
        /// sunrise and sunset, and one between sunset and the next sunrise.
        /// </summary>
        public void CallAbhijitMuhurat(DtType piday, out double startTM, out double endTM, out double startNightTM, out double endNightTM)
        {
            startTM = 0;
            endTM = 0;
            startNightTM = 0;
            endNightTM = 0;

            Astronomy cal = new Astronomy();
            // bakTOB is a shared field; it is set to noon here and left that way.
            bakTOB.Hour = 12;
            bakTOB.Minute = 0;
            bakTOB.Second = 0;
            double DayNum = cal.Days(piday, bakTOB);
            double sunrise = cal.SunRise(DayNum);
            double sunset = cal.SunSet(DayNum);
            // Stepping 1.5 days past sunrise lands on the following day, so SunRise returns the
            // next sunrise.
            double nextday = cal.SunRise(sunrise + 1.5);

            sunrise = BdltoDou(ref sunrise);
            sunset = BdltoDou(ref sunset);

            // Example: a converted sunrise of 6.0 and sunset of 18.0 give a midpoint of 12.0 and a
            // window from 11.6 to 12.4.
            double middaymuhurat = (sunrise + sunset) / 2;
            startTM = middaymuhurat - 0.4;
            endTM = middaymuhurat + 0.4;

            nextday = BdltoDou(ref nextday);
            // Adding 24 puts the next sunrise after sunset on the same scale. Sunset 18 and next
            // sunrise 6 become 18 and 30, so the midpoint is 24 and the window is 23.6 to 24.4;
            // values past 24 are not wrapped.
            nextday += 24;

            double midnightmuhurat = (nextday + sunset) / 2;
            startNightTM = midnightmuhurat - 0.4;
            endNightTM = midnightmuhurat + 0.4;
        }

        /// <summary>
        /// For piday, lists each lunar-day end before next sunrise, keyed from 0. Each entry
        /// carries a 0..3 value, (index + weekday + 3) mod 4, for the lunar day ending there.
        /// AgnivaasAtBirth applies the same formula to the stored chart degrees.
        /// </summary>
        public void CallAgnivaas(DtType piday, out Hashtable pTithiEnding, out Hashtable pAgnivaas, out Int16 AgnivaasAtBirth)
        {
            pTithiEnding = new Hashtable();
            pAgnivaas = new Hashtable();
            AgnivaasAtBirth = 0;
            Int16 agni = -1;
            Int16 nagni = -1;

            // Any exception is swallowed, and the tables keep whatever was added before it.
            try
            {
                int trFound = 0;
                double LastPratipada = 0;
                Astronomy cal = new Astronomy();
                bakTOB.Hour = 12;
                bakTOB.Minute = 0;
                bakTOB.Second = 0;
                double DayNum = cal.Days(piday, bakTOB);

                double FirstAz = cal.SunRise(DayNum);	// Sunrise day of calc .. Indian time
                double e = cal.SunRise(DayNum);	// Keeps a copy of the  original sunrise
                nextSunRiseTime = cal.SunRise(FirstAz + 1.5);	// Sunrise next day  .. Indian time

                SunDeg = cal.CalcDegreePanchang(1, FirstAz);
                MonDeg = cal.CalcDegreePanchang(2, FirstAz);
                // q = floor(elongation / 12°), giving 0 to 29; an elongation of 50° gives 4.
                Int16 q = (Int16)Math.Floor((Astronomy.Modulo(MonDeg - SunDeg, 360)) / 12);
                Int16 day = (Int16)Astronomy.Modulo((FirstAz + (GlobalFunction.ActiveSet.dZone / 360) - 1), 7);
                double TithiFinalAz = FirstAz;

                // Example: q = 4 on weekday 2 gives (4 + 2 + 3) mod 4 = 1.
                agni = (Int16)Astronomy.Modulo((q + day + 3), 4);

                TithiFinalAz = FirstAz;
                // The next boundary index: q = 4 gives 5, so the target elongation is 60°; index
                // 29 wraps to 0, which is 0°.
                double YogaDeg = Astronomy.Modulo(q + 1, 30);
                double TithiP = CalculateTransit(TithiFinalAz, YogaDeg * 12, 3, 1);
                TithiFinalAz = BdltoDou(ref TithiP);
                // Each pass stores the current end with the value of the lunar day that ends
                // there. It then computes the following boundary and nagni, the value for the
                // lunar day just begun.
                while (true)
                {
                    if (TithiP < nextSunRiseTime)
                    {
                        AscdeltoDou(ref TithiFinalAz);
                        pTithiEnding.Add((Object)trFound, (Object)TithiFinalAz);
                        pAgnivaas.Add((Object)trFound, (Object)agni);
                        FirstAz = TithiP;
                        LastPratipada = YogaDeg;
                        nagni = (Int16)Astronomy.Modulo(LastPratipada + day + 3, 4);
                        YogaDeg = Astronomy.Modulo(YogaDeg + 1, 30);
                        TithiP = CalculateTransit(FirstAz, YogaDeg * 12, 3, 1);
                        TithiFinalAz = BdltoDou(ref TithiP);

                        // Once the following boundary reaches next sunrise, the last stored entry
                        // is kept, agni takes the running lunar day's value, and the loop stops.
                        if (TithiP >= nextSunRiseTime)
                        {
                            agni = nagni;
                            trFound++;
                            break;
                        }

                        // A step from 3 to 0 drops the entry just stored and leaves trFound
                        // unchanged, so the next entry reuses its key.
                        if (agni == 3 && nagni == 0)
                        {
                            pTithiEnding.Remove((Object)trFound);
                            pAgnivaas.Remove((Object)trFound);
                        }
                        else
                        {
                            trFound++;
                        }
                        agni = nagni;
                        continue;
                    }
                    break;
                }

                // With fewer than two entries, one more entry ending at next sunrise is added with
                // the running value; a last entry is dropped first when that value is 0.
                if (trFound < 2)
                {
                    if (agni == 0 && trFound > 0)
                    {
                        pTithiEnding.Remove((Object)(trFound - 1));
                        pAgnivaas.Remove((Object)(trFound - 1));
                        trFound--;
                    }
                    double CalcSec = BdltoDou(ref e);
                    // e still holds the first sunrise because FirstAz moves forward in the loop,
                    // so this gives next sunrise as hours after sunrise on the BdltoDou scale.
                    TithiFinalAz = (nextSunRiseTime - e) * 24 + CalcSec;
                    pTithiEnding.Add((Object)trFound, (Object)TithiFinalAz);
                    pAgnivaas.Add((Object)trFound, (Object)agni);
                }
                // Uses entries 1 and 2 of the active set's PlanetDegree, also saves them to
                // lastSunDegree and lastMoonDegree, and pairs them with the weekday of piday's
                // sunrise.
                SunDeg = GlobalFunction.ActiveSet.PlanetDegree[1];
                MonDeg = GlobalFunction.ActiveSet.PlanetDegree[2];
                lastSunDegree = SunDeg;
                lastMoonDegree = MonDeg;
                q = (Int16)Math.Floor((Astronomy.Modulo(MonDeg - SunDeg, 360)) / 12);
                AgnivaasAtBirth = (Int16)Astronomy.Modulo((q + day + 3), 4);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills a 10 × 4 table covering ten days from piday. Each row holds the day of the month,
        /// the weekday, and two consecutive slot numbers built from the moon's nakshatra and the
        /// weekday on a 28-slot cycle.
        /// </summary>
        public void CallPanchJainYoga(DtType piday, out Int16[][] pDayArr)
        {
            //
            // Calculate Jain Yoga Table!!!
            //
            Astronomy cal = new Astronomy();
            Int16 i, j;
            Int16 FNak = 0;
            Int16 FinalNak;

            // The rows are allocated before the try, so after an exception all ten rows still
            // exist, and any not yet filled stay zero.
            pDayArr = new Int16[10][];
            for (i = 0; i < 10; i++)
            {
                pDayArr[i] = new Int16[4];
            }

            try
            {
                // TrDaysToAdd counts processed days and is reset here.
                TrDaysToAdd = 0;
                GlobalFunction.ActiveSet.OptSunRise = false;

                TmType TmTOB = new TmType();
                TmTOB.Hour = 12;
                TmTOB.Minute = 0;
                TmTOB.Second = 0;
                GlobalFunction.Lmt1 = 10964;
                double DayNum = cal.Days(piday, TmTOB);
                // This weekday comes from the noon day number, not from sunrise as in the other
                // methods.
                weekDay = (Int16)Astronomy.Modulo(DayNum + (GlobalFunction.ActiveSet.dZone / 360) - 1, 7);
                sunRiseTime = cal.SunRise(DayNum);

                double lastNakStart = 276.6666666666667;
                double lastNakEnd = 280.88888888888886;

                for (i = 0; i < 10; i++)
                {
                    nextSunRiseTime = cal.SunRise(sunRiseTime + 1.5);
                    MonDeg = cal.CalcDegreePanchang(2, sunRiseTime);
                    FNak = (Int16)Math.Floor((Astronomy.Modulo(MonDeg, 360)) * 3 / 40);
                    FinalNak = FNak;
                    // Indices 21 to 26 move up to 22 to 27, which frees slot 21 in the 28-slot
                    // scheme.
                    if (FinalNak > 20)
                        FinalNak++;
                    // A moon longitude strictly between these two constants takes the freed slot
                    // 21.
                    if (MonDeg > lastNakStart && MonDeg < lastNakEnd)
                        FinalNak = 21;

                    pDayArr[i][0] = (Int16)piday.Day;
                    pDayArr[i][1] = weekDay;
                    // Shifts back four slots per weekday, mod 28: slot 25 on weekday 2 gives 25 −
                    // 8 = 17, and column 3 gets 18; when j is 27, column 3 holds 28.
                    j = (Int16)Astronomy.Modulo((FinalNak - weekDay * 4), 28);
                    pDayArr[i][2] = j;
                    pDayArr[i][3] = (Int16)(j + 1);

                    piday = cal.AddDays(piday, 1);
                    TrDaysToAdd++;
                    weekDay = (Int16)((weekDay + 1) % 7);
                    sunRiseTime = nextSunRiseTime;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Finds planet PlnNo's sign entries from sunrise of pidayExStart to the sunrise after
        /// pidayExEnd. It keeps only those between hour 0 of pidayStart and hour 0 of pidayEnd and
        /// returns how many it kept.
        /// </summary>
        public Int32 CallPlanetRasiEntry_FS(DtType pidayStart, DtType pidayEnd, DtType pidayExStart, DtType pidayExEnd, byte PlnNo, 
                                                        bool RetroFlag, byte RasiNakFlag, out Hashtable MyDaysArr, out Hashtable pSign, out Hashtable RetroArr)
        {
            Astronomy cal = new Astronomy();
            TmType TmTOB = new TmType();
            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
            TmTOB.Hour = 0;
            TmTOB.Minute = 0;
            TmTOB.Second = 0;

            double SearchDayStart = cal.Days(pidayStart, TmTOB);
            double SearchDayEnd = cal.Days(pidayEnd, TmTOB);

            double dStart = cal.Days(pidayExStart, TmTOB);
            double MyDayStart = cal.SunRise(dStart);	// Start from sunrise

            double dEnd = cal.Days(pidayExEnd, TmTOB);
            double MyDayEnd = cal.SunRise(dEnd + 1.5);	// End it at sunrise next day

            int retFinal = 12;

            MyDaysArr = new Hashtable();
            RetroArr = new Hashtable();
            pSign = new Hashtable();
            Hashtable pPlnChrt = new Hashtable();
            Hashtable pTitBegin2 = new Hashtable();
            Hashtable pTitEnd2 = new Hashtable();

            // The code reads pTitBegin2 as day numbers, pPlnChrt as longitudes, and pTitEnd2 as a
            // flag that is copied into RetroArr.
            retFinal = GetPlanetTransits(PlnNo, MyDayEnd, MyDayStart, out pTitBegin2, out pPlnChrt, out pTitEnd2, RetroFlag, RasiNakFlag);
            int nCnt = 0;
            // With no entries, pSign[0] holds the sign of the first pPlnChrt longitude, and 0 is
            // returned.
            if (retFinal == 0)
            {
                pSign[0] = (Object)Convert.ToByte(Math.Floor(Convert.ToDouble(pPlnChrt[0]) / 30));
            }

            // If the first entry falls after the window, its time goes to MyDaysArr[0] and
            // pSign[0] gets the sign before it (unchanged for PlnNo 8 and 9), but the return value
            // is nCnt, which is still 0.
            if (retFinal > 0 && Convert.ToDouble(pTitBegin2[0]) > SearchDayEnd)
            {
                MyDaysArr[0] = pTitBegin2[0];
                if (PlnNo == 8 || PlnNo == 9)
                    pSign[0] = (Object)Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(pPlnChrt[0]) / 30), 12));
                else
                    pSign[0] = (Object)Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(pPlnChrt[0]) / 30) - 1, 12));
                retFinal = 0;
            }
            else
            {
                for (int i = 0; i < retFinal; i++)
                {
                    // Entries before the window write into pSign[nCnt] without advancing nCnt, so
                    // the last of them stays only until the first in-window entry overwrites it.
                    // Entries after the window are ignored.
                    if (Convert.ToDouble(pTitBegin2[i]) < SearchDayStart)
                    {
                        pSign[nCnt] = (Object)Convert.ToByte(Math.Floor(Convert.ToDouble(pPlnChrt[i]) / 30));
                    }
                    else
                    {
                        if (Convert.ToDouble(pTitBegin2[i]) >= SearchDayStart && Convert.ToDouble(pTitBegin2[i]) <= SearchDayEnd)
                        {
                            // The same 0.0001° pull-back as above applies: 60.0 becomes 59.9999,
                            // giving sign 1 instead of 2.
                            if (PlnNo != 8 && PlnNo != 9 && Convert.ToInt32(pTitEnd2[i]) == 0) // Do not do it for Rahu / Ketu
                            {
                                pPlnChrt[i] = Convert.ToDouble(pPlnChrt[i]) - 0.0001;
                            }

                            RetroArr[nCnt] = (Object)pTitEnd2[i];
                            MyDaysArr[nCnt] = (Object)pTitBegin2[i];
                            pSign[nCnt] = (Object)Convert.ToByte(Astronomy.Modulo(Math.Floor(Convert.ToDouble(pPlnChrt[i]) / 30), 12));
                            pPlnChrt[i] = Astronomy.Modulo(Convert.ToDouble(pPlnChrt[i]), 30);
                            nCnt++;
                        }
                    }
                }
            }
            return nCnt;
        }

        /// <summary>
        /// Collects the times and flags of the transit events that fall between sunrise of
        /// pidayStart and the sunrise after pidayEnd, keyed from 0. pSign stays empty, and the
        /// returned count equals nCnt.
        /// </summary>
        public Int32 CallPlanetRetro_FS(DtType pidayStart, DtType pidayEnd, DtType pidayExStart, DtType pidayExEnd, byte PlnNo, 
                                                        bool RetroFlag, byte RasiNakFlag, out Hashtable MyDaysArr, out Hashtable pSign, out Hashtable RetroArr)
        {
            Astronomy cal = new Astronomy();
            TmType TmTOB = GlobalFunction.ActiveSet.TOB;
            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;

            double SearchDayStart = cal.Days(pidayStart, TmTOB);
            // Day numbers use the active set's TOB and are then moved to that day's sunrise; the
            // end bound steps 1.5 days ahead to reach the next sunrise.
            SearchDayStart = cal.SunRise(SearchDayStart);
            double SearchDayEnd = cal.Days(pidayEnd, TmTOB);
            SearchDayEnd = cal.SunRise(SearchDayEnd + 1.5);

            double dStart = cal.Days(pidayExStart, TmTOB);
            double MyDayStart = cal.SunRise(dStart);	// Start from sunrise

            double dEnd = cal.Days(pidayExEnd, TmTOB);
            double MyDayEnd = cal.SunRise(dEnd + 1.5);	// End it at sunrise next day

            int retFinal = 12;

            MyDaysArr = new Hashtable();
            RetroArr = new Hashtable();
            pSign = new Hashtable();
            Hashtable pPlnChrt = new Hashtable();
            Hashtable pTitBegin2 = new Hashtable();
            Hashtable pTitEnd2 = new Hashtable();

            retFinal = GetPlanetTransits(PlnNo, MyDayEnd, MyDayStart, out pTitBegin2, out pPlnChrt, out pTitEnd2, RetroFlag, RasiNakFlag);
            int nCnt = 0;
            for (int i = 0; i < retFinal; i++)
            {
                if (Convert.ToDouble(pTitBegin2[i]) >= SearchDayStart && Convert.ToDouble(pTitBegin2[i]) <= SearchDayEnd)
                {
                    MyDaysArr.Add(nCnt, Convert.ToDouble(pTitBegin2[i]));
                    RetroArr.Add(nCnt, Convert.ToInt32(pTitEnd2[i]));
                    nCnt++;
                }
            }
            return MyDaysArr.Count;
        }

        /// <summary>
        /// Steps through planet PlnNo's rise/set events from before pidayExStart up to pidayExEnd,
        /// keeping those whose day number lies between pidayStart and pidayEnd. Each kept event
        /// stores its day number and the negations of RetrogradeStates[PlnNo] and RiseSet[PlnNo] as
        /// they stand after that step.
        /// </summary>
        public Int32 CallPlanetCombust_FS(DtType pidayStart, DtType pidayEnd, DtType pidayExStart, DtType pidayExEnd, byte PlnNo, 
                                                out Hashtable pdayNum, out Hashtable pRetroFlag, out Hashtable pRiseSet)
        {
            pdayNum = new Hashtable();
            pRetroFlag = new Hashtable();
            pRiseSet = new Hashtable();

            Astronomy cal = new Astronomy();
            // InitCombust is called before any combust query on this Astronomy instance.
            cal.InitCombust();
            GlobalFunction.Lmt1 = 10964;
            DateTime firstDay = new DateTime(pidayExStart.Year, pidayExStart.Month, pidayExStart.Day);
            // The search starts one calendar month before pidayExStart.
            DateTime lastDay = firstDay.AddMonths(-1);
            DtType LastDay = new DtType { Day = lastDay.Day, Month = lastDay.Month, Year = lastDay.Year };
            double RelativeStartDays = cal.Days(LastDay, GlobalFunction.ActiveSet.TOB);

            double spd = 0;
            double TestCombustStart = 0;
            // If the status call returns 1 at that point, the start moves back another 25 days
            // before FirstAproxDayNum picks the first approximate day.
            byte ret = cal.CombustAndRetroStatus(RelativeStartDays, PlnNo, ref spd);
            if(ret == 1)
                TestCombustStart = 25;
            RelativeStartDays = cal.FirstAproxDayNum(RelativeStartDays - TestCombustStart, PlnNo);
            double RelativeEndDays = cal.Days(pidayExStart, GlobalFunction.ActiveSet.TOB);
            double RelativeEnd = cal.Days(pidayExEnd, GlobalFunction.ActiveSet.TOB);

            // SearchStartDays holds pidayEnd's day number and is the upper bound; SearchStart is
            // the lower bound.
            double SearchStartDays = cal.Days(pidayEnd, GlobalFunction.ActiveSet.TOB);
            double SearchStart = cal.Days(pidayStart, GlobalFunction.ActiveSet.TOB);

            int TrCnt = 0;
            // The loop stops only after NextRiseSet returns a day number past pidayExEnd's. That
            // last event can lie beyond it, but it is still filtered by the search window.
            while (RelativeStartDays <= RelativeEnd)
            {
                RelativeStartDays = cal.NextRiseSet(RelativeStartDays, PlnNo);
                if (RelativeStartDays >= SearchStart && RelativeStartDays <= SearchStartDays)
                {
                    pdayNum.Add(TrCnt, RelativeStartDays);
                    pRetroFlag.Add(TrCnt, !cal.RetrogradeStates[PlnNo]);
                    pRiseSet.Add(TrCnt, !cal.RiseSet[PlnNo]);
                    TrCnt++;

                    if (RelativeStartDays < SearchStart && SearchStart - RelativeStartDays > 100)
                    {
                        break;
                    }
                }
            }
            return TrCnt;
        }
    }
}

/*
 * Finds the lord in force at each level on an event day: the Moon's degree gives a starting index
 * and the unelapsed part of the first period, a table of nine period end days is built from birth
 * and rolled forward by whole cycles to cover the event, then it is narrowed level by level to the
 * period containing the event.
 */
using System;

namespace DallaRa
{
    public class DashasResearch
    {
        /// <summary>
        /// Shared and handed out by reference, so each call overwrites what earlier callers hold;
        /// index 0 gets the lord at birth and each later index one deeper level at the event day.
        /// </summary>
        internal byte[] dashaPlanets = new byte[5];

        public DashasResearch()
        {
        }

        public void GetDasaDetailsForResearch(byte DashaLevel, double MoonDeg, double DobDays, double EventDays, out byte[] DashaPlnName)
        {
            int cnt = 9;
            // Index 0 repeats index 9 in both tables, so a DasaNo reduced to 0 picks the same
            // entry as 9.
            double[] PeriodUsed = new double[] { 17, 7, 20, 6, 10, 7, 18, 16, 19, 17 };
            long[] PlanetIntArray1 = new long[] { 4, 9, 6, 1, 2, 3, 8, 5, 7, 4 };
            long[] PlanetIntArray2 = new long[] { 4, 9, 6, 1, 2, 3, 8, 5, 7, 4 };
            double[] NextDasaDays = new double[14];

            long DasaNo = 1;
            long YoniCode = 120;
            long YoniCodeIndex = 0;
            long loop;

            double DaysInYear;
            double DasaSpanYears;
            double FractionYearsForLord;
            double AbsMoonPosRemainder;
            double NewMoonDeg;
            double LordPeriod;

            // Assigned first so the out parameter is set even when the catch path returns.
            DashaPlnName = dashaPlanets;

            try
            {
                DaysInYear = 365.25;

                YoniCodeIndex = 0;
                DasaSpanYears = YoniCode * DaysInYear;
                AbsMoonPosRemainder = Astronomy.Modulo(MoonDeg, YoniCode);
                // For a remainder of 50, 50*3/40 = 3.75 truncates to 3, and 1 % 9 is 1, giving
                // DasaNo 4.
                DasaNo = (long)(AbsMoonPosRemainder * 3 / 40) + 1 % cnt;

                NewMoonDeg = DasaNo * 40.0 / 3.0 - AbsMoonPosRemainder;
                // Continuing, 53.33 - 50 = 3.33 degrees, and 3.33*3/40 = 0.25 of the 10-year
                // PeriodUsed[4] leaves 913.125 days after birth.
                LordPeriod = NewMoonDeg * 3 / 40.0 * PeriodUsed[DasaNo] * DaysInYear;

                dashaPlanets[0] = (byte)(PlanetIntArray1[DasaNo]);
                if (EventDays < EventDays) { EventDays = EventDays; }
                if (EventDays > EventDays + DasaSpanYears) { EventDays = EventDays + DasaSpanYears; }

                NextDasaDays[0] = DobDays - PeriodUsed[DasaNo] * DaysInYear + LordPeriod;
                NextDasaDays[1] = DobDays + LordPeriod;
                PlanetIntArray2[0] = PlanetIntArray1[(DasaNo - 1 + cnt) % cnt];
                PlanetIntArray2[1] = PlanetIntArray1[DasaNo];

                loop = 2;
                while (loop <= cnt + 1)
                {
                    DasaNo = ((DasaNo % cnt) + 1);
                    NextDasaDays[loop] = NextDasaDays[loop - 1] + PeriodUsed[DasaNo] * DaysInYear;
                    if (loop < 10) { PlanetIntArray2[loop] = PlanetIntArray1[DasaNo]; }
                    loop = loop + 1;
                }

                DasaNo = (DasaNo % cnt);
                // Appends whole nine-period cycles until slot 9 reaches at least the event day.
                while (EventDays > NextDasaDays[cnt])
                {
                    NextDasaDays[0] = NextDasaDays[cnt];
                    loop = 1;
                    while (loop <= cnt)
                    {
                        NextDasaDays[loop] = NextDasaDays[loop - 1] + PeriodUsed[DasaNo] * DaysInYear;
                        DasaNo = ((DasaNo % cnt) + 1);
                        loop = loop + 1;
                    }
                    DasaNo = (DasaNo % cnt);

                }

                YoniCodeIndex = 1;
                FractionYearsForLord = 1;

                // Each pass takes the first slot ending at or after the event, scales by that
                // lord's period over 120, and rebuilds nine sub-period ends from the start of that
                // slot; a 10-year lord gives 1/12, so a 7-year sub-lord spans 7*365.25/12 days.
                while (YoniCodeIndex < DashaLevel)
                {
                    loop = 1;
                    while ((EventDays > NextDasaDays[loop]) && (loop < cnt + 1))
                    {
                        loop = loop + 1;
                    }

                    DasaNo = ((DasaNo + loop - 1) % cnt);
                    dashaPlanets[YoniCodeIndex] = (byte)(PlanetIntArray1[DasaNo]);
                    FractionYearsForLord = (PeriodUsed[DasaNo] / YoniCode) * FractionYearsForLord;

                    NextDasaDays[0] = NextDasaDays[loop - 1];
                    PlanetIntArray2[0] = PlanetIntArray2[loop - 1];

                    loop = 1;
                    while (loop <= cnt)
                    {
                        NextDasaDays[loop] = NextDasaDays[loop - 1] + PeriodUsed[DasaNo] * DaysInYear * FractionYearsForLord;
                        PlanetIntArray2[loop] = PlanetIntArray1[DasaNo];
                        DasaNo = ((DasaNo % cnt) + 1);
                        loop = loop + 1;
                    }
                    YoniCodeIndex = YoniCodeIndex + 1;
                }

                DashaPlnName = dashaPlanets;
            }
            catch (Exception ex)
            {
            }
        }
    }
}

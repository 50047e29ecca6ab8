/*
 * Computes a chain of ruled time periods from a Moon longitude, a birth day number and a query day
 * number. CalculateDasha chooses one of the systems numbered 0 to 12 by DashaName and finds the
 * period running at birth and how much of it remains. It then lays the cycle of boundaries around
 * birth, rolls forward to the cycle that holds the target, and narrows into sub-periods down to
 * dashaLevel. The CallDashaCalc and CallDashaPredictionCalc overloads store nextSet, dashaLevel
 * and DashaName and fix BirthDateTime and queryDate, through SetDashaDates, Days or the boundaries
 * the previous run left in PlanetDates, before they call CalculateDasha. Results live in shared
 * instance fields, so overloads that read PlanetDates, and stepping by nextSet, must follow a run
 * that filled them. FillDashaDates and FormatDashaDate turn the packed slots into text, and the
 * two balance helpers at the end work out a birth balance on their own.
 */
using System;
using System.Data.OleDb;


namespace DallaRa
{
   //CallDashaPredictionCalc
   //CallDashaCalc
   public class DashasApp
    {               
        /// <summary>
        /// Chooses the system in CalculateDasha's switch, 0 to 12. A value outside that range
        /// matches no case, so none of the per-system tables or counts are set for that run.
        /// </summary>
        public int DashaName;  
        /// <summary>
        /// Signed count of whole periods to step away from the target. CalculateDasha moves one
        /// period later for each unit above zero and one earlier for each unit below. It leaves the
        /// count at zero when it is used up or when the target hits either end of the life span.
        /// </summary>
        public int OffSet;
        /// <summary>
        /// Number of periods in the current system's cycle. CalculateDasha sets it per system and
        /// uses it as the width of PlanetDates, and callers receive it as pTotN. A nextSet step
        /// reads the previous run's value before the switch replaces it.
        /// </summary>
        public int TotN; 
        /// <summary>
        /// Day number of the moment to look up, on the same scale as BirthDateTime. CalculateDasha
        /// uses it as the target when nextSet is zero and writes the chosen target back here before
        /// clamping.
        /// </summary>
        internal double queryDate;
        /// <summary>
        /// Day number of birth. CalculateDasha clamps the target to no less than this and no more
        /// than this plus the system's totalDays, and writes a marker for any boundary that falls
        /// before it.
        /// </summary>
        public double BirthDateTime;
        /// <summary>
        /// Moon longitude in degrees. CalculateDasha overwrites it from planetDeg[2] at the start
        /// of every run, so a value set earlier matters only to code that reads it before that,
        /// such as the settingType overload of CalcPredictionDates.
        /// </summary>
        public double MoonDeg;
        /// <summary>
        /// Static, so every instance shares it. When set, CalculateDasha ignores the query and
        /// lists from the start of the period running at birth.
        /// </summary>
        public static bool FlagPrint;
        /// <summary>
        /// Signed request to move by one whole listing. Above zero continues just after the last
        /// boundary of the previous run and below zero just before its first. CalculateDasha uses
        /// it and then clears it.
        /// </summary>
        internal sbyte nextSet;
        /// <summary>
        /// Depth that CalculateDasha narrows to. Its level loop runs from 1 up to dashaLevel − 1,
        /// so 1 lists main periods only and 2 lists the sub-periods of the main period that holds
        /// the target.
        /// </summary>
        internal byte dashaLevel = 2;
        /// <summary>
        /// Chooses which marker text FormatDashaDate shows and whether the settingType overload of
        /// CalcPredictionDates queries from birth rather than from the current clock.
        /// </summary>
        private bool useBirthDate;
        /// <summary>
        /// Clock hour corrected by (longitude − zone) / 15 plus TCor, as last computed by Days.
        /// </summary>
        internal double localTime;
        /// <summary>
        /// Packed results of CalculateDasha in fixed slots: 0..4 the chosen period's length, 5..9
        /// the birth balance, 10 cycle years, 11 star, 12 quarter, 13 direction flag, 14 lord at
        /// birth, 15..18 lords by level, 19..44 lords and boundary day numbers, and 48 and 49 the
        /// first and last sign. Callers receive this same array, not a copy.
        /// </summary>
        public double[] DashaFillValue = new double[50];
        /// <summary>
        /// Boundary day numbers of the last listing. A run fills slots up to TotN + 1, at most 13,
        /// and clears the rest. The next run's nextSet step and the row-based CallDashaCalc
        /// overloads read it back.
        /// </summary>
        public double[] PlanetDates = new double[14];
        /// <summary>
        /// Time-of-day strings that FillDashaDates writes alongside the date strings, one per
        /// boundary it reads.
        /// </summary>
        private string[] dashaTimes = new string[13];
        /// <summary>
        /// Date that settingType 2 in SetDashaDates looks up. The CallDashaCalc overload that takes
        /// DDate stores it here.
        /// </summary>
        private DtType selectedDate = new DtType();        



       
        public DashasApp()
        {
        }

        /// <summary>
        /// Turns the listing that CalculateDasha left in DashaFillValue into text and lord numbers,
        /// so it is only meaningful after a run. An exception is caught and ignored, which leaves
        /// the out arrays as far as they were filled.
        /// </summary>
        private void FillDashaDates(out string[] dates, out short[] planets)
        {
            // Ten boundary dates are read from indices 20..38 and nine lords from 21..37.
            // planets[s] rules from dates[s] to dates[s+1].
            dates = new string[10];
            planets = new short[9];
            try
            {
                short index;
                short slot = 0;
                // The even indices 20, 22 … 38 are the boundary day numbers written by
                // CalculateDasha. Only ten are read, so in a cycle of more than nine periods the
                // later boundaries are not returned here.
                for (index = 20; index <= 38; index += 2)
                {
                    // Each boundary also yields a time string, which is kept in dashaTimes rather
                    // than returned.
                    FormatDashaDate(DashaFillValue[index], out dates[slot], out dashaTimes[slot]);
                    slot++;
                }
                slot = 0;
                // The odd indices 21..37 hold sequence[1..9], the lords written by CalculateDasha.
                // The stored double is cast to short.
                for (index = 21; index <= 37; index += 2)
                {
                    planets[slot] = (short)DashaFillValue[index];
                    slot++;
                }
            }
            catch (Exception )
            {
                
            }
        }

        /// <summary>
        /// Formats one stored boundary day number as date and time text. FillDashaDates calls it
        /// for each boundary it reads.
        /// </summary>
        internal void FormatDashaDate(double dayNumber, out string date, out string time)
        {
            // This is the marker set in CalculateDasha for dates outside the life span. It is
            // replaced by fixed text and an empty time.
            if (dayNumber == -9.999999999E+09)
            {
                if (useBirthDate)
                {
                    date = "श्रिक्त मै उसके प्राम्भा.";
                }
                else
                {
                    date = "बिफ़ोरे बिर्थ.";
                }
                time = "";
            }
            else
            {
                ToDateTimeStrings(dayNumber, out date, out time);
            }
        }

        /// <summary>
        /// Converts the one day number twice, through DtType for the calendar date and TmType for
        /// the clock time, and formats each part.
        /// </summary>
        private void ToDateTimeStrings(double dayNumber, out string date, out string time)
        {
            DtType dtType = default(DtType);
            dtType.NumToDateType(dayNumber);
            TmType tmType = default(TmType);
            tmType.NumToTimeType(dayNumber);
            date = dtType.DateToStr();
            time = tmType.TimeToStr();
        }

        /// <summary>
        /// Sets the Moon and the birth day number that CalculateDasha measures every date against.
        /// </summary>
        internal void SetBirth(ref Astronomy astronomy, double moonDeg, DtType birthDate, TmType birthTime)
        {
            try
            {
                MoonDeg = moonDeg;
                // The birth day number comes from Astronomy.Days on date and time alone, with no
                // place or zone, unlike the Days method of this class.
                BirthDateTime = astronomy.Days(birthDate, birthTime);
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Works out the running periods for the given date and returns them as text. DashaName and
        /// OffSet are reset, so the first system is always used here.
        /// </summary>
        internal void CalcPredictionDates(out string[] dates, out short[] planets, DtType birthDate, TmType birthTime, DtType dashaDate, double[] planetDeg, byte[] rasi, byte ashtottariMode)
        {
            // Both outputs stay null if any later step throws, because the catch assigns nothing.
            dates = null;
            planets = null;
            try
            {
                string[] dateList = new string[10];
                short[] planetList = new short[9];
                Astronomy astronomy = new Astronomy();
                DashaName = 0;
                OffSet = 0;
                DtType queryDay;
                bool useBirth = false;
                // planetDeg[2] is passed as the Moon, the same index CalculateDasha reads.
                SetBirth(ref astronomy, planetDeg[2], birthDate, birthTime);
                if (useBirth)
                {
                    queryDay.Year = birthDate.Year;
                    queryDay.Month = birthDate.Month;
                    queryDay.Day = birthDate.Day;
                }
                else
                {
                    queryDay.Year = dashaDate.Year;
                    queryDay.Month = dashaDate.Month;
                    queryDay.Day = dashaDate.Day;
                }
                // Only the calendar day is given, so the target is Astronomy's midnight day number
                // rather than a moment with a clock time.
                queryDate = astronomy.MidnightDayNum(queryDay);
                // CalculateDasha takes queryDate as the target only while nextSet is zero.
                // CallDashaPredictionCalc clears it before calling here.
                CalculateDasha(planetDeg, rasi, ashtottariMode);
                // FillDashaDates reads the slots that CalculateDasha has just written, so this
                // order must be kept.
                FillDashaDates(out dateList, out planetList);
                dates = dateList;
                planets = planetList;
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// Like the overload above, but the query moment is either birth or the current clock time,
        /// chosen by useBirthDate, and it carries hours, minutes and seconds.
        /// </summary>
        internal void CalcPredictionDates(out string[] dates, out short[] planets, short settingType, DtType birthDate, TmType birthTime, DtType dashaDate, double[] planetDeg, byte[] rasi, byte ashtottariMode)
        {
            dates = null;
            planets = null;
            try
            {
                string[] dateList = new string[10];
                short[] planetList = new short[9];
                Astronomy astronomy = new Astronomy();
                DashaName = 0;
                OffSet = 0;
                // Uses the stored MoonDeg instead of the planet array, so it depends on an earlier
                // call having set it.
                SetBirth(ref astronomy, MoonDeg, birthDate, birthTime);
                DtType queryDay;
                TmType queryTime;
                // DateTime.Now is the machine's local clock. It is read once, so the day and time
                // parts come from the same instant.
                DateTime now = DateTime.Now;
                if (useBirthDate)
                {
                    queryDay.Year = birthDate.Year;
                    queryDay.Month = birthDate.Month;
                    queryDay.Day = birthDate.Day;
                    queryTime.Hour = birthTime.Hour;
                    queryTime.Minute = birthTime.Minute;
                    queryTime.Second = birthTime.Second;
                }
                else
                {
                    queryDay.Day = now.Day;
                    queryDay.Month = now.Month;
                    queryDay.Year = now.Year;
                    queryTime.Hour = now.Hour;
                    queryTime.Minute = now.Minute;
                    queryTime.Second = now.Second;
                }
                // Here queryDate includes the clock time, unlike the midnight value in the other
                // overload.
                queryDate = astronomy.Days(queryDay, queryTime);
                CalculateDasha(planetDeg, rasi, ashtottariMode);
                FillDashaDates(out dateList, out planetList);
                dates = dateList;
                planets = planetList;
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Reads DashaName, queryDate or nextSet, BirthDateTime, OffSet, dashaLevel and FlagPrint
        /// from the fields, and writes DashaFillValue, PlanetDates, TotN and MoonDeg. It works in
        /// three stages: per-system tables and the birth balance, then laying out the cycle and
        /// searching for the target by level, then packing the output slots. Every step sits in one
        /// try block with an empty catch, so a failure leaves the arrays as far as they were
        /// filled.
        /// </summary>
        internal void CalculateDasha(double[] planetDeg, byte[] rasi, byte ashtottariMode)
        {
            try
            {
                // Lord of each period position. lords[1..TotN] are in cycle order and lords[0]
                // copies lords[TotN], so position 0 stands for the last lord when an index wraps
                // to zero.
                int[] lords = new int[13];
                // Read only by system 11, in triples keyed by the parent lord, to give sub-period
                // lords.
                int[] subLords = new int[27]
                { 1, 2, 3, 5, 1, 2, 3, 7, 6, 2,
		           3, 5, 9, 5, 1, 3, 6, 4, 8, 4,
		           7, 3, 9, 8, 7, 8, 9 };
                // Years for each sign number 1..12. System 9 reads them as signYears[lord − 1].
                int[] signYears = new int[12] { 7, 16, 9, 21, 5, 9, 16, 7, 10, 4, 4, 10 };
                // System 8 looks up rasi[signLordIndex[sign + 1]] to find the sign that holds each
                // sign's ruling body, so the entries are rasi indices.
                int[] signLordIndex = new int[13]
                { 5, 3, 6, 4, 2, 1, 4, 6, 3, 5,
		          7, 7, 5 };
                // Scratch list that system 8 uses to rebuild its year table in a new order before
                // copying it into periods.
                int[] tempYears = new int[13]
                { 12, 1, 2, 3, 4, 5, 6, 7, 8, 9,
		         10, 11, 12 };
                // Degree widths walked by system 3. Three of 53.33 and five of 40 add up to 360,
                // so a Moon position below 360 stops inside the table.
                double[] segments = new double[8]
                { 53.333333333333336, 40.0, 53.333333333333336, 40.0, 40.0, 40.0, 53.333333333333336, 40.0 };
                // The same widths in another order, used when the system 3 start point is not
                // 66.67 degrees.
                double[] altSegments = new double[8]
                { 40.0, 53.333333333333336, 40.0, 53.333333333333336, 40.0, 40.0, 40.0, 53.333333333333336 };
                // Years for each period position, with periods[0] kept equal to periods[TotN] in
                // the same way as lords.
                double[] periods = new double[13];
                // Lords in listing order for the output slots. A run does not write entries past
                // TotN + 1.
                long[] sequence = new long[13]
                { 4L, 9L, 472176292L, 0L, 43760L, 472176308L, 3588736L, 1185628L, 1L, 3560904L,
                    472176068L, 1L, 298720L };
                long index = 1L;
                long startIndex;
                // Length of one full cycle in years. Systems 8 and 9 recompute it from their
                // period tables, and system 8 corrects it after its two-lord passes.
                long totalYears = 120L;
                long periodYears = 0L;
                long savedTotN;
                long i;
                long j;
                long k;
                long forward = 0L;
                long firstSign = 0L;
                long lastSign = 0L;
                long offsetPass;
                long savedOffset;
                long level = 0L;
                long direction = 56952L;
                long baseSign;
                long prevDirection;
                long offsetLimit = 0L;
                long offsetShift = 0L;
                long lord;
                // Year length used for every conversion between years and days in this method.
                double daysPerYear = 365.25;
                double remainder;
                double totalDays = 43830.0;
                double balanceDays = 1432.9508292798278;
                // Share of a main period that one year unit stands for at the current level. It
                // starts at 1 for main periods and is scaled down at each level.
                double fraction = 1.0;
                // Length in days of the main period chosen at level 1. System 8 sizes all of its
                // sub-periods from it.
                double firstPeriodDays = 1.0;
                double targetDate = 0.0;
                bool endReached;
                // planetDeg[2] is taken as the Moon longitude in degrees, as in every caller.
                MoonDeg = planetDeg[2];
                // Clears all 50 output slots so that values from a previous system do not carry
                // into this run.
                for (i = 0L; i < 50L; i++)
                {
                    DashaFillValue[i] = 0.0;
                }
                // nextSet above zero moves to just past the last boundary of the previous run, and
                // below zero to just before its first boundary. This relies on PlanetDates still
                // holding that run.
                if (nextSet != 0)
                {
                    if (nextSet > 0)
                    {
                        // TotN still holds the previous run's value here, because the switch below
                        // has not yet set it, so this is the last boundary of that listing.
                        targetDate = PlanetDates[TotN] + 0.001;
                    }
                    else if (nextSet < 0)
                    {
                        targetDate = PlanetDates[0] - 0.001;
                    }
                }
                else
                {
                    targetDate = queryDate;
                }
                queryDate = targetDate;
                // Cleared so the next call measures from queryDate unless told otherwise.
                nextSet = 0;
                // Each case fills lords and periods for positions 0..TotN and sets TotN,
                // totalYears and totalDays. It then finds index, the position running at birth,
                // and balanceDays, the days of that period left after birth.
                switch (DashaName)
                {
                    case 0:
                        {
                            totalYears = 120L;
                            TotN = 9;
                            lords[0] = 4;
                            lords[1] = 9;
                            lords[2] = 6;
                            lords[3] = 1;
                            lords[4] = 2;
                            lords[5] = 3;
                            lords[6] = 8;
                            lords[7] = 5;
                            lords[8] = 7;
                            lords[9] = 4;
                            // Positions 1..9 hold 7, 20, 6, 10, 7, 18, 16, 19 and 17 years, which
                            // sum to 120, and position 0 repeats position 9.
                            periods[0] = 17.0;
                            periods[1] = 7.0;
                            periods[2] = 20.0;
                            periods[3] = 6.0;
                            periods[4] = 10.0;
                            periods[5] = 7.0;
                            periods[6] = 18.0;
                            periods[7] = 16.0;
                            periods[8] = 19.0;
                            periods[9] = 17.0;
                            // Balance for the 120-year system. The Moon position is taken within
                            // 120 degrees, which is 9 stars of 40/3 degrees each.
                            totalDays = totalYears * daysPerYear;
                            double moonPart = Astronomy.Modulo(MoonDeg, 120.0);
                            // For example, moonPart 20 gives index floor(1.5) + 1 = 2. The star
                            // has 40/3 × 2 − 20 = 6.67 degrees left, which is half a star. Half of
                            // periods[2] = 20 years gives 10 years, or 3652.5 days.
                            index = (long)(moonPart * 3.0 / 40.0) + 1 % TotN;
                            double remainingDeg = index * 40.0 / 3.0 - moonPart;
                            balanceDays = remainingDeg * 3.0 / 40.0 * periods[index] * daysPerYear;
                            break;
                        }
                    case 1:
                        {
                            totalYears = 116L;
                            TotN = 8;
                            lords[0] = 6;
                            lords[1] = 1;
                            lords[2] = 3;
                            lords[3] = 5;
                            lords[4] = 7;
                            lords[5] = 9;
                            lords[6] = 2;
                            lords[7] = 4;
                            lords[8] = 6;
                            // Positions 1..8 hold 11 to 18 years, which sum to 116, the value of
                            // totalYears.
                            periods[0] = 18.0;
                            periods[1] = 11.0;
                            periods[2] = 12.0;
                            periods[3] = 13.0;
                            periods[4] = 14.0;
                            periods[5] = 15.0;
                            periods[6] = 16.0;
                            periods[7] = 17.0;
                            periods[8] = 18.0;
                            totalDays = totalYears * daysPerYear;
                            // Same star rule, but the Moon is counted from 93.33 degrees within a
                            // 106.67-degree span, which is 8 stars for 8 lords.
                            double moonPart = Astronomy.Modulo(MoonDeg - 93.333333, 106.666667);
                            // Because % binds before +, the added term is 1 % TotN, which is 1, so
                            // index is the star within the span counted from 1.
                            index = (long)(moonPart * 3.0 / 40.0) + 1 % TotN;
                            // For example, a Moon at 100 degrees gives moonPart 6.67 and index 1.
                            // That leaves 6.67 degrees, half a star, so the balance is half of 11
                            // years, or 5.5 years.
                            double remainingDeg = index * 40.0 / 3.0 - moonPart;
                            balanceDays = remainingDeg * 3.0 / 40.0 * periods[index] * daysPerYear;
                            break;
                        }
                    case 2:
                        {
                            totalYears = 112L;
                            TotN = 8;
                            lords[0] = 2;
                            lords[1] = 1;
                            lords[2] = 5;
                            lords[3] = 9;
                            lords[4] = 4;
                            lords[5] = 8;
                            lords[6] = 3;
                            lords[7] = 7;
                            lords[8] = 2;
                            // Positions 1..8 hold 7, 9, 11 … 21 years, which sum to 112.
                            periods[0] = 21.0;
                            periods[1] = 7.0;
                            periods[2] = 9.0;
                            periods[3] = 11.0;
                            periods[4] = 13.0;
                            periods[5] = 15.0;
                            periods[6] = 17.0;
                            periods[7] = 19.0;
                            periods[8] = 21.0;
                            totalDays = totalYears * daysPerYear;
                            // This system counts the Moon backwards from 360 degrees.
                            double moonPart = Astronomy.Modulo(360.0 - MoonDeg, 106.66666666666667);
                            // For example, a Moon at 350 degrees gives 360 − 350 = 10 and index 1.
                            // The 3.33 degrees left are a quarter of a star, so the balance is a
                            // quarter of 7 years, or 1.75 years.
                            index = (long)(moonPart * 3.0 / 40.0) + 1 % TotN;
                            double remainingDeg = index * 40.0 / 3.0 - moonPart;
                            balanceDays = remainingDeg * 3.0 / 40.0 * periods[index] * daysPerYear;
                            break;
                        }
                    case 3:
                        {
                            totalYears = 108L;
                            TotN = 8;
                            lords[0] = 6;
                            lords[1] = 1;
                            lords[2] = 2;
                            lords[3] = 3;
                            lords[4] = 4;
                            lords[5] = 7;
                            lords[6] = 5;
                            lords[7] = 8;
                            lords[8] = 6;
                            // Positions 1..8 hold 6, 15, 8, 17, 10, 19, 12 and 21 years, which sum
                            // to 108.
                            periods[0] = 21.0;
                            periods[1] = 6.0;
                            periods[2] = 15.0;
                            periods[3] = 8.0;
                            periods[4] = 17.0;
                            periods[5] = 10.0;
                            periods[6] = 19.0;
                            periods[7] = 12.0;
                            periods[8] = 21.0;
                            // Mode 2 uses the first start point when any of bodies 1..9 shares the
                            // sign of planetDeg[0], and the second start point otherwise.
                            double lagnaSign = Math.Floor(planetDeg[0] / 30.0);
                            bool sameSign = false;
                            // Reads planetDeg[1..9], so planetDeg must hold at least ten entries
                            // for this system.
                            for (i = 1L; i <= 9; i++)
                            {
                                if (lagnaSign == Math.Floor(planetDeg[i] / 30.0))
                                {
                                    sameSign = true;
                                }
                            }
                            totalDays = totalYears * daysPerYear;
                            double startDeg = 0.0;
                            // A mode other than 0, 1 or 2 leaves startDeg at 0, which selects
                            // altSegments below.
                            if (ashtottariMode == 0)
                            {
                                startDeg = 66.66666666666667;
                            }
                            if (ashtottariMode == 1)
                            {
                                startDeg = 26.666666666666668;
                            }
                            if (ashtottariMode == 2)
                            {
                                if (sameSign)
                                {
                                    startDeg = 66.66666666666667;
                                }
                                else
                                {
                                    startDeg = 26.666666666666668;
                                }
                            }
                            double moonPart = Astronomy.Modulo(MoonDeg - startDeg, 360.0);
                            if (startDeg != 66.66666666666667)
                            {
                                segments = altSegments;
                            }
                            // Walks whole segments until the Moon lies inside one. The remaining
                            // share of that segment scales its lord's years.
                            i = 0L;
                            while (moonPart > segments[i])
                            {
                                moonPart -= segments[i];
                                i++;
                            }
                            // For example, with the first table and moonPart 100, first 53.33 and
                            // then 40 are taken off, leaving 6.67 inside segment 2. index becomes
                            // 3, and (53.33 − 6.67) / 53.33 = 0.875 of periods[3], which is 8
                            // years, leaves 7 years.
                            index = i + 1L;
                            balanceDays = (segments[i] - moonPart) / segments[i] * periods[index] * daysPerYear;
                            break;
                        }
                    case 4:
                        {
                            totalYears = 105L;
                            TotN = 7;
                            lords[0] = 5;
                            lords[1] = 1;
                            lords[2] = 4;
                            lords[3] = 7;
                            lords[4] = 3;
                            lords[5] = 6;
                            lords[6] = 2;
                            lords[7] = 5;
                            // Positions 1..7 hold 12 to 18 years, which sum to 105.
                            periods[0] = 18.0;
                            periods[1] = 12.0;
                            periods[2] = 13.0;
                            periods[3] = 14.0;
                            periods[4] = 15.0;
                            periods[5] = 16.0;
                            periods[6] = 17.0;
                            periods[7] = 18.0;
                            totalDays = totalYears * daysPerYear;
                            // The Moon is counted from 213.33 degrees within a 93.33-degree span,
                            // which is 7 stars for 7 lords.
                            double moonPart = Astronomy.Modulo(MoonDeg - 213.33333333333334, 93.33333333333333);
                            // For example, a Moon at 220 degrees gives moonPart 6.67 and index 1.
                            // Half a star is left, so the balance is half of 12 years, or 6 years.
                            index = (long)(moonPart * 3.0 / 40.0) + 1 % TotN;
                            double remainingDeg = index * 40.0 / 3.0 - moonPart;
                            balanceDays = remainingDeg * 3.0 / 40.0 * periods[index] * daysPerYear;
                            break;
                        }
                    case 5:
                        {
                            totalYears = 100L;
                            TotN = 7;
                            lords[0] = 7;
                            lords[1] = 1;
                            lords[2] = 2;
                            lords[3] = 6;
                            lords[4] = 4;
                            lords[5] = 5;
                            lords[6] = 3;
                            lords[7] = 7;
                            // Positions 1..7 hold 5, 5, 10, 10, 20, 20 and 30 years, which sum to
                            // 100.
                            periods[0] = 30.0;
                            periods[1] = 5.0;
                            periods[2] = 5.0;
                            periods[3] = 10.0;
                            periods[4] = 10.0;
                            periods[5] = 20.0;
                            periods[6] = 20.0;
                            periods[7] = 30.0;
                            totalDays = totalYears * daysPerYear;
                            // The Moon is counted from 30 degrees past its position within a
                            // 93.33-degree span.
                            double moonPart = Astronomy.Modulo(MoonDeg + 30.0, 93.33333333333333);
                            // For example, a Moon at 0 degrees gives moonPart 30 and index
                            // floor(2.25) + 1 = 3. The 40 − 30 = 10 degrees left are three
                            // quarters of a star, so the balance is 0.75 × 10 years, or 7.5 years.
                            index = (long)(moonPart * 3.0 / 40.0) + 1 % TotN;
                            double remainingDeg = index * 40.0 / 3.0 - moonPart;
                            balanceDays = remainingDeg * 3.0 / 40.0 * periods[index] * daysPerYear;
                            break;
                        }
                    case 6:
                        {
                            totalYears = 80L;
                            TotN = 9;
                            lords[0] = 4;
                            lords[1] = 9;
                            lords[2] = 6;
                            lords[3] = 1;
                            lords[4] = 2;
                            lords[5] = 3;
                            lords[6] = 8;
                            lords[7] = 5;
                            lords[8] = 7;
                            lords[9] = 4;
                            // These are the 120-year periods scaled by 80/120. For example, 17 ×
                            // 2/3 = 11.33.
                            periods[0] = 11.333333333333334;
                            periods[1] = 4.666666666666667;
                            periods[2] = 13.333333333333334;
                            periods[3] = 4.0;
                            periods[4] = 6.666666666666667;
                            periods[5] = 4.666666666666667;
                            periods[6] = 12.0;
                            periods[7] = 10.666666666666666;
                            periods[8] = 12.666666666666666;
                            periods[9] = 11.333333333333334;
                            totalDays = totalYears * daysPerYear;
                            // Uses the same star rule as the 120-year system, with only the years
                            // scaled.
                            double moonPart = Astronomy.Modulo(MoonDeg, 120.0);
                            index = (long)(moonPart * 3.0 / 40.0) + 1 % TotN;
                            double remainingDeg = index * 40.0 / 3.0 - moonPart;
                            balanceDays = remainingDeg * 3.0 / 40.0 * periods[index] * daysPerYear;
                            break;
                        }
                    case 7:
                        {
                            totalYears = 36L;
                            TotN = 8;
                            lords[0] = 8;
                            lords[1] = 1;
                            lords[2] = 2;
                            lords[3] = 3;
                            lords[4] = 4;
                            lords[5] = 5;
                            lords[6] = 6;
                            lords[7] = 7;
                            lords[8] = 8;
                            // Positions 1..8 hold 1 to 8 years, which sum to 36.
                            periods[0] = 8.0;
                            periods[1] = 1.0;
                            periods[2] = 2.0;
                            periods[3] = 3.0;
                            periods[4] = 4.0;
                            periods[5] = 5.0;
                            periods[6] = 6.0;
                            periods[7] = 7.0;
                            periods[8] = 8.0;
                            // Three rounds of the 36-year cycle are allowed, so the end clamp
                            // falls at 108 years.
                            totalDays = totalYears * daysPerYear * 3.0;
                            double moonPart = Astronomy.Modulo(MoonDeg, 360.0);
                            // Here the +1 is added outright, and the star is taken over the full
                            // 360 degrees.
                            index = (long)(moonPart * 3.0 / 40.0) + 1L;
                            double remainingDeg = index * 40.0 / 3.0 - moonPart;
                            // The lord is counted from the Moon's star plus 3, modulo 8.
                            index = (3L + index) % TotN;
                            // For example, a Moon at 20 degrees gives star index 2 with 6.67
                            // degrees left. (3 + 2) % 8 = 5, so the balance is half of 5 years, or
                            // 2.5 years. When 3 + index is a multiple of 8, index is 0, which the
                            // copies in lords[0] and periods[0] cover.
                            balanceDays = remainingDeg * 3.0 / 40.0 * periods[index] * daysPerYear;
                            break;
                        }
                    case 8:
                        {
                            lords[0] = 12;
                            lords[1] = 1;
                            lords[2] = 2;
                            lords[3] = 3;
                            lords[4] = 4;
                            lords[5] = 5;
                            lords[6] = 6;
                            lords[7] = 7;
                            lords[8] = 8;
                            lords[9] = 9;
                            lords[10] = 10;
                            lords[11] = 11;
                            lords[12] = 12;
                            periods[0] = 12.0;
                            periods[1] = 1.0;
                            periods[2] = 2.0;
                            periods[3] = 3.0;
                            periods[4] = 4.0;
                            periods[5] = 5.0;
                            periods[6] = 6.0;
                            periods[7] = 7.0;
                            periods[8] = 8.0;
                            periods[9] = 9.0;
                            periods[10] = 10.0;
                            periods[11] = 11.0;
                            periods[12] = 12.0;
                            TotN = 12;
                            // rasi holds 1-based sign numbers, with rasi[0] the ascendant. Each
                            // sign's years equal the count, 1..12, from that sign to its lord's
                            // sign, taken forward or backward according to the sign.
                            int sign = rasi[0] - 1;
                            long step;
                            double signCount;
                            totalYears = 0L;
                            // A direction of +1 or −1 is taken from the ascendant sign, and it
                            // sets the order in which the twelve signs run.
                            direction = (long)Math.Floor((sign + 5) % 6 / 3.0) * 2L - 1L;
                            // The ascendant's direction follows (sign + 5) % 6. Sign 0 gives 5,
                            // then floor(5 / 3) = 1, so +1. Sign 1 gives 0, so −1. Signs 0, 4, 5,
                            // 6, 10 and 11 run forward and the others backward.
                            for (i = 1L; i <= 12L; i++)
                            {
                                // step is +1 for signs whose sign % 6 is 0..2 and −1 for 3..5, so
                                // the count toward the ruling body runs forward or backward by
                                // sign.
                                step = 1L - (long)Math.Floor(sign % 6 / 3.0) * 2L;
                                // Adding 11 keeps the operand at zero or above, because the signed
                                // difference is at least −11, so % never goes negative. For
                                // example, a ruling body in the same sign gives (0 + 11) % 12 + 1
                                // = 12, and one four signs ahead with step +1 gives 15 % 12 + 1 =
                                // 4.
                                signCount = ((rasi[signLordIndex[sign + 1]] - 1 - sign) * step + 11L) % 12L + 1L;
                                totalYears = (long)Math.Floor(totalYears + signCount);
                                periods[i] = signCount;
                                // Moves to the next sign in the run. Adding 12 keeps the value
                                // non-negative before %, and after twelve steps sign is back at
                                // the ascendant.
                                sign = (int)(sign + direction + 12L) % 12;
                            }
                            // k is the 1-based position of sign 7 in the run that starts at the
                            // ascendant. For a forward run from sign 0, k is 8.
                            k = (7 - sign + 12) % 12 + 1;
                            if (direction == -1L)
                            {
                                // In a backward run the position counts the other way. For
                                // example, from sign 3 the run goes 3, 2, 1, 0, 11, 10, 9, 8, 7,
                                // so k is 9.
                                k = (sign - 7 + 12) % 12 + 1;
                            }
                            step = 1L;
                            sign = 7;
                            long planetA = 3L;
                            long planetB = 9L;
                            bool firstPass = true;
                            // Two passes re-count the years for the signs with two lords: sign 7
                            // with bodies 3 and 9 first, then sign 10 with bodies 7 and 8, counted
                            // backward. A change applies when the second body is away from the
                            // sign and either the first body sits in it or the second body has
                            // more bodies in its sign (ties go by the higher degree in sign).
                            // totalYears is corrected by the difference.
                            while (true)
                            {
                                long signA = rasi[planetA] - 1L;
                                long signB = rasi[planetB] - 1L;
                                if (signB != sign)
                                {
                                    bool apply = true;
                                    signCount = 0.0;
                                    if (signA == sign)
                                    {
                                        signCount = Convert.ToDouble(((rasi[planetB] - 1 - sign) * step + 11L) % 12L + 1L);
                                    }
                                    else
                                    {
                                        long countA = 0L;
                                        long countB = 0L;
                                        for (i = 1L; i <= 9L; i++)
                                        {
                                            if (rasi[i] - 1 == (int)signA)
                                            {
                                                countA++;
                                            }
                                            if (rasi[i] - 1 == (int)signB)
                                            {
                                                countB++;
                                            }
                                        }
                                        if (countA > countB || countA == countB && Astronomy.Modulo(planetDeg[planetA], 30.0) > Astronomy.Modulo(planetDeg[planetB], 30.0))
                                        {
                                            apply = false;
                                        }
                                        else
                                        {
                                            signCount = Convert.ToDouble(((rasi[planetB] - 1 - sign) * step + 11L) % 12L + 1L);
                                        }
                                    }
                                    if (apply)
                                    {
                                        // periods[k] still holds the count from the first loop for
                                        // this sign, so adding the rounded difference moves
                                        // totalYears to the new count.
                                        totalYears += Convert.ToInt64(signCount - periods[k]);
                                        periods[k] = signCount;
                                    }
                                }
                                if (!firstPass)
                                {
                                    break;
                                }
                                firstPass = false;
                                // k moves three positions along the run, from sign 7 to sign 10:
                                // forward (k + 2) % 12 + 1 is k + 3, and backward (k + 8) % 12 + 1
                                // is k − 3, each modulo 12.
                                if (direction == -1L)
                                {
                                    k = (k + 8L) % 12L + 1L;
                                }
                                else
                                {
                                    k = (k + 2L) % 12L + 1L;
                                }
                                step = -1L;
                                sign = 10;
                                planetA = 7L;
                                planetB = 8L;
                            }
                            // Position 0 takes the twelfth sign's years, so an index that wraps to
                            // 0 reads the last period.
                            periods[0] = periods[12];
                            totalDays = totalYears * daysPerYear;
                            // sign was reused as 7 and 10 above, so it is reset to the ascendant
                            // before the lords are laid out.
                            sign = rasi[0] - 1;
                            long startOffset;
                            if (direction == 1L)
                            {
                                startOffset = 0L;
                            }
                            else
                            {
                                startOffset = 2L;
                            }
                            for (i = 0L; i <= 12L; i++)
                            {
                                // Lords run from the ascendant sign in the chosen direction. A
                                // backward run starts two places on so that it begins at the
                                // ascendant.
                                lords[i] = (int)(startOffset + i * direction + sign + 11L) % 12 + 1;
                            }
                            index = 1L;
                            // Sign periods give no partial balance: the first period counts as
                            // running in full from birth.
                            balanceDays = periods[index] * daysPerYear;
                            break;
                        }
                    case 9:
                        {
                            TotN = 9;
                            periods[0] = 10.0;
                            periods[1] = 7.0;
                            periods[2] = 16.0;
                            periods[3] = 9.0;
                            periods[4] = 21.0;
                            periods[5] = 5.0;
                            periods[6] = 9.0;
                            periods[7] = 16.0;
                            periods[8] = 7.0;
                            periods[9] = 10.0;
                            // portion is the star (0..26) within an 80-degree span, and quarter is
                            // the quarter of the star. Together they pick one of 16 lord tables
                            // and one of the two sign lists below.
                            double moonPart = Astronomy.Modulo(MoonDeg, 80.0);
                            forward = (long)(moonPart / 40.0);
                            long portion = (long)(moonPart * 3.0 / 40.0);
                            // quarter runs 1..4. For example, moonPart 50 gives 15 % 4 = 3, so
                            // quarter 4.
                            int quarter = (int)(Astronomy.Modulo(moonPart * 3.0 / 10.0, 4.0) + 1.0);
                            int group;
                            // portion picks a row of four tables: 0 and 2 share row 0, 1 is row 1,
                            // 3 is row 2, and 4 or 5 fall to row 3.
                            if (portion == 0L || portion == 2L)
                            {
                                group = 0;
                            }
                            else if (portion == 1L)
                            {
                                group = 1;
                            }
                            else if (portion == 3L)
                            {
                                group = 2;
                            }
                            else
                            {
                                group = 3;
                            }
                            // Adds the quarter within the star to the row. For example, a Moon at
                            // 50 degrees gives portion 3, so row 2, and 50 modulo 13.33 = 10 gives
                            // floor(3), so group is 2 × 4 + 3 + 1 = 12.
                            group = group * 4 + (int)Math.Floor(Astronomy.Modulo(MoonDeg, 13.333333333333334) * 3.0 / 10.0) + 1;
                            switch (group)
                            {
                                case 1:
                                    lords[0] = 9;
                                    lords[1] = 1;
                                    lords[2] = 2;
                                    lords[3] = 3;
                                    lords[4] = 4;
                                    lords[5] = 5;
                                    lords[6] = 6;
                                    lords[7] = 7;
                                    lords[8] = 8;
                                    lords[9] = 9;
                                    break;
                                case 2:
                                    lords[0] = 3;
                                    lords[1] = 10;
                                    lords[2] = 11;
                                    lords[3] = 12;
                                    lords[4] = 8;
                                    lords[5] = 7;
                                    lords[6] = 6;
                                    lords[7] = 4;
                                    lords[8] = 5;
                                    lords[9] = 3;
                                    break;
                                case 3:
                                    lords[0] = 3;
                                    lords[1] = 2;
                                    lords[2] = 1;
                                    lords[3] = 12;
                                    lords[4] = 11;
                                    lords[5] = 10;
                                    lords[6] = 9;
                                    lords[7] = 1;
                                    lords[8] = 2;
                                    lords[9] = 3;
                                    break;
                                case 4:
                                    lords[0] = 12;
                                    lords[1] = 4;
                                    lords[2] = 5;
                                    lords[3] = 6;
                                    lords[4] = 7;
                                    lords[5] = 8;
                                    lords[6] = 9;
                                    lords[7] = 10;
                                    lords[8] = 11;
                                    lords[9] = 12;
                                    break;
                                case 5:
                                    lords[0] = 12;
                                    lords[1] = 8;
                                    lords[2] = 7;
                                    lords[3] = 6;
                                    lords[4] = 4;
                                    lords[5] = 5;
                                    lords[6] = 3;
                                    lords[7] = 2;
                                    lords[8] = 1;
                                    lords[9] = 12;
                                    break;
                                case 6:
                                    lords[0] = 6;
                                    lords[1] = 11;
                                    lords[2] = 10;
                                    lords[3] = 9;
                                    lords[4] = 1;
                                    lords[5] = 2;
                                    lords[6] = 3;
                                    lords[7] = 4;
                                    lords[8] = 5;
                                    lords[9] = 6;
                                    break;
                                case 7:
                                    lords[0] = 6;
                                    lords[1] = 7;
                                    lords[2] = 8;
                                    lords[3] = 9;
                                    lords[4] = 10;
                                    lords[5] = 11;
                                    lords[6] = 12;
                                    lords[7] = 8;
                                    lords[8] = 7;
                                    lords[9] = 6;
                                    break;
                                case 8:
                                    lords[0] = 9;
                                    lords[1] = 4;
                                    lords[2] = 5;
                                    lords[3] = 3;
                                    lords[4] = 2;
                                    lords[5] = 1;
                                    lords[6] = 12;
                                    lords[7] = 11;
                                    lords[8] = 10;
                                    lords[9] = 9;
                                    break;
                                case 9:
                                    lords[0] = 4;
                                    lords[1] = 9;
                                    lords[2] = 10;
                                    lords[3] = 11;
                                    lords[4] = 12;
                                    lords[5] = 1;
                                    lords[6] = 2;
                                    lords[7] = 3;
                                    lords[8] = 5;
                                    lords[9] = 4;
                                    break;
                                case 10:
                                    lords[0] = 7;
                                    lords[1] = 6;
                                    lords[2] = 7;
                                    lords[3] = 8;
                                    lords[4] = 12;
                                    lords[5] = 11;
                                    lords[6] = 10;
                                    lords[7] = 9;
                                    lords[8] = 8;
                                    lords[9] = 7;
                                    break;
                                case 11:
                                    lords[0] = 11;
                                    lords[1] = 6;
                                    lords[2] = 5;
                                    lords[3] = 4;
                                    lords[4] = 3;
                                    lords[5] = 2;
                                    lords[6] = 1;
                                    lords[7] = 9;
                                    lords[8] = 10;
                                    lords[9] = 11;
                                    break;
                                case 12:
                                    lords[0] = 8;
                                    lords[1] = 12;
                                    lords[2] = 1;
                                    lords[3] = 2;
                                    lords[4] = 3;
                                    lords[5] = 5;
                                    lords[6] = 4;
                                    lords[7] = 6;
                                    lords[8] = 7;
                                    lords[9] = 8;
                                    break;
                                case 13:
                                    lords[0] = 4;
                                    lords[1] = 12;
                                    lords[2] = 11;
                                    lords[3] = 10;
                                    lords[4] = 9;
                                    lords[5] = 8;
                                    lords[6] = 7;
                                    lords[7] = 6;
                                    lords[8] = 5;
                                    lords[9] = 4;
                                    break;
                                case 14:
                                    lords[0] = 2;
                                    lords[1] = 3;
                                    lords[2] = 2;
                                    lords[3] = 1;
                                    lords[4] = 9;
                                    lords[5] = 10;
                                    lords[6] = 11;
                                    lords[7] = 12;
                                    lords[8] = 1;
                                    lords[9] = 2;
                                    break;
                                case 15:
                                    lords[0] = 10;
                                    lords[1] = 3;
                                    lords[2] = 5;
                                    lords[3] = 4;
                                    lords[4] = 6;
                                    lords[5] = 7;
                                    lords[6] = 8;
                                    lords[7] = 12;
                                    lords[8] = 11;
                                    lords[9] = 10;
                                    break;
                                case 16:
                                    lords[0] = 1;
                                    lords[1] = 9;
                                    lords[2] = 8;
                                    lords[3] = 7;
                                    lords[4] = 6;
                                    lords[5] = 5;
                                    lords[6] = 4;
                                    lords[7] = 3;
                                    lords[8] = 2;
                                    lords[9] = 1;
                                    break;
                            }
                            // Years come from signYears by each lord's sign number, so totalYears
                            // changes with the table chosen.
                            totalYears = 0L;
                            // In table 1 the lords are signs 1 to 9, which give 7 + 16 + 9 + 21 +
                            // 5 + 9 + 16 + 7 + 10 = 100 years.
                            for (i = 1L; i <= 9L; i++)
                            {
                                // The lords here are sign numbers 1..12, so lords[i] − 1 indexes
                                // signYears directly.
                                periods[i] = signYears[lords[i] - 1];
                                totalYears += (long)periods[i];
                            }
                            periods[0] = periods[9];
                            totalDays = totalYears * daysPerYear;
                            // The Moon's place inside its quarter, scaled to years, is walked
                            // through the periods to find the running one and how much of it
                            // remains.
                            double remainingDeg = Astronomy.Modulo(MoonDeg, 3.3333333333333335);
                            // balanceDays holds years until the conversion further down.
                            // remainingDeg × 3 / 10 is the share of the quarter already passed,
                            // and multiplying by totalYears gives the years elapsed in the cycle.
                            balanceDays = remainingDeg * totalYears * 3.0 / 10.0;
                            index = 1L;
                            // For example, halfway through the quarter with table 1 gives 50 years
                            // elapsed. Taking off 7, 16 and 9 leaves 18, which is under 21, so
                            // index is 4 with 21 − 18 = 3 years, or 1095.75 days, remaining.
                            while (periods[index] < balanceDays)
                            {
                                balanceDays -= periods[index];
                                index++;
                            }
                            balanceDays = (periods[index] - balanceDays) * daysPerYear;
                            byte[] forwardSigns = new byte[]
                            {
                                0, 1, 2, 3, 4, 5, 6, 7, 8, 9,
                                10, 11, 7, 6, 5, 3, 4, 2, 1, 0,
                                11, 10, 9, 8, 0, 1, 2, 3, 4, 5,
                                6, 7, 8, 9, 10, 11
                            };
                            byte[] backwardSigns = new byte[]
                            {
                                7, 6, 5, 3, 4, 2, 1, 0, 11, 10,
                                9, 8, 0, 1, 2, 3, 4, 5, 6, 7,
                                8, 9, 10, 11, 7, 6, 5, 3, 4, 2,
                                1, 0, 11, 10, 9, 8
                            };
                            byte[] navamsaSigns = new byte[9];
                            // Each start sequence in the lists is 9 entries long, and the quarter
                            // picks the block. Backward runs start at the end of a block and step
                            // down.
                            int pos = 9 * (quarter - 1);
                            int stepSign = 0;
                            forward = 0L;
                            // The rows in this list and the next read one block of nine forward
                            // from the start of block quarter.
                            if (portion == 0L || portion == 2L || portion == 6L || portion == 8L || portion == 12L || portion == 14L || portion == 18L || portion == 20L || portion == 24L || portion == 26L)
                            {
                                forward = 1L;
                                stepSign = 1;
                                for (i = 0L; i <= 8L; i++)
                                {
                                    if (stepSign < 0)
                                    {
                                        navamsaSigns[i] = backwardSigns[pos];
                                    }
                                    else
                                    {
                                        navamsaSigns[i] = forwardSigns[pos];
                                    }
                                    pos += stepSign;
                                }
                            }
                            if (portion == 1L || portion == 7L || portion == 13L || portion == 19L || portion == 25L)
                            {
                                forward = 1L;
                                stepSign = 1;
                                for (i = 0L; i <= 8L; i++)
                                {
                                    if (stepSign < 0)
                                    {
                                        navamsaSigns[i] = backwardSigns[pos];
                                    }
                                    else
                                    {
                                        navamsaSigns[i] = forwardSigns[pos];
                                    }
                                    pos += stepSign;
                                }
                            }
                            // Backward runs read block 5 − quarter from its last entry, so quarter
                            // 1 starts at entry 35 and quarter 4 at entry 8.
                            if (quarter == 1)
                            {
                                pos = 35;
                            }
                            else if (quarter == 2)
                            {
                                pos = 26;
                            }
                            else if (quarter == 3)
                            {
                                pos = 17;
                            }
                            else
                            {
                                pos = 8;
                            }
                            // The rows in this list and the next fill the nine signs by stepping
                            // down through the chosen block.
                            if (portion == 4L || portion == 5L || portion == 10L || portion == 11L || portion == 16L || portion == 17L || portion == 22L || portion == 23L)
                            {
                                stepSign = -1;
                                for (i = 0L; i <= 8L; i++)
                                {
                                    if (stepSign < 0)
                                    {
                                        navamsaSigns[i] = backwardSigns[pos];
                                    }
                                    else
                                    {
                                        navamsaSigns[i] = forwardSigns[pos];
                                    }
                                    pos += stepSign;
                                }
                            }
                            if (portion == 3L || portion == 9L || portion == 15L || portion == 21L)
                            {
                                stepSign = -1;
                                for (i = 0L; i <= 8L; i++)
                                {
                                    if (stepSign < 0)
                                    {
                                        navamsaSigns[i] = backwardSigns[pos];
                                    }
                                    else
                                    {
                                        navamsaSigns[i] = forwardSigns[pos];
                                    }
                                    pos += stepSign;
                                }
                            }
                            // The first and last of the nine signs are stored in 1-based form and
                            // reported in slots 48 and 49. They are swapped when the run is not
                            // forward.
                            firstSign = navamsaSigns[0] + 1;
                            lastSign = navamsaSigns[8] + 1;
                            if (forward != 1L)
                            {
                                long swapSign = firstSign;
                                firstSign = lastSign;
                                lastSign = swapSign;
                            }
                            break;
                        }
                    case 10:
                        {
                            totalYears = 1L;
                            TotN = 9;
                            lords[0] = 4;
                            lords[1] = 9;
                            lords[2] = 6;
                            lords[3] = 1;
                            lords[4] = 2;
                            lords[5] = 3;
                            lords[6] = 8;
                            lords[7] = 5;
                            lords[8] = 7;
                            lords[9] = 4;
                            // These are the 120-year periods divided by 120 so that the cycle
                            // spans one year. For example, 17 / 120 = 0.1417.
                            periods[0] = 0.14166666666666666;
                            // The periods sum to 1, the value of totalYears, so one cycle spans a
                            // single year.
                            periods[1] = 0.058333333333333334;
                            periods[2] = 0.16666666666666666;
                            periods[3] = 0.05;
                            periods[4] = 0.08333333333333333;
                            periods[5] = 0.058333333333333334;
                            periods[6] = 0.15;
                            periods[7] = 0.13333333333333333;
                            periods[8] = 0.15833333333333333;
                            periods[9] = 0.14166666666666666;
                            totalDays = totalYears * daysPerYear;
                            // The starting lord moves on one place for each year between the two
                            // charts' birth years. This reads the shared chart settings, not the
                            // arguments.
                            index = (long)(Math.Floor(GlobalFunction.MaleSet.PlanetDegree[2] * 3.0 / 40.0) +
                                         (GlobalFunction.VarshPhalSet.DOB.Year - GlobalFunction.MaleSet.DOB.Year) + 1.0) %
                                 TotN;
                            // The first period counts in full from birth, with no partial balance.
                            balanceDays = periods[index] * daysPerYear;
                            break;
                        }
                    case 11:
                        {
                            totalYears = 35L;
                            TotN = 9;
                            lords[0] = 4;
                            lords[1] = 7;
                            lords[2] = 8;
                            lords[3] = 9;
                            lords[4] = 5;
                            lords[5] = 1;
                            lords[6] = 2;
                            lords[7] = 6;
                            lords[8] = 3;
                            lords[9] = 4;
                            // Positions 1..9 hold 6, 6, 3, 6, 2, 1, 3, 6 and 2 years, which sum to
                            // 35.
                            periods[0] = 2.0;
                            periods[1] = 6.0;
                            periods[2] = 6.0;
                            periods[3] = 3.0;
                            periods[4] = 6.0;
                            periods[5] = 2.0;
                            periods[6] = 1.0;
                            periods[7] = 3.0;
                            periods[8] = 6.0;
                            periods[9] = 2.0;
                            // Three 35-year rounds are allowed, so the end clamp falls at 105
                            // years.
                            totalDays = totalYears * daysPerYear * 3.0;
                            index = 1L;
                            // As in system 10, the first period runs in full from birth.
                            balanceDays = periods[index] * daysPerYear;
                            break;
                        }
                    case 12:
                        {
                            totalYears = 1L;
                            TotN = 8;
                            lords[0] = 7;
                            // Before sorting, lords[i + 1] is i, so each lord number is the
                            // planetDeg index of the body whose degree sits beside it.
                            lords[1] = 0;
                            lords[2] = 1;
                            lords[3] = 2;
                            lords[4] = 3;
                            lords[5] = 4;
                            lords[6] = 5;
                            lords[7] = 6;
                            lords[8] = 7;
                            periods[0] = 7.0;
                            periods[1] = 0.0;
                            periods[2] = 1.0;
                            periods[3] = 2.0;
                            periods[4] = 3.0;
                            periods[5] = 4.0;
                            periods[6] = 5.0;
                            periods[7] = 6.0;
                            periods[8] = 7.0;
                            double[] sortedDegrees = new double[9];
                            // Sorts the first eight bodies by degree within their sign, carrying
                            // their lords along. Each period is the gap to the previous degree
                            // divided by the largest degree, so the eight periods add up to one
                            // year. A largest degree of zero gives no usable division.
                            for (i = 0L; i <= 7L; i++)
                            {
                                sortedDegrees[i + 1L] = Astronomy.Modulo(planetDeg[i], 30.0);
                            }
                            for (i = 1L; i <= 7L; i++)
                            {
                                for (k = i + 1L; k <= 8L; k++)
                                {
                                    if (sortedDegrees[i] > sortedDegrees[k])
                                    {
                                        double swap = sortedDegrees[k];
                                        sortedDegrees[k] = sortedDegrees[i];
                                        sortedDegrees[i] = swap;
                                        swap = lords[k];
                                        lords[k] = lords[i];
                                        lords[i] = (int)swap;
                                    }
                                }
                            }
                            sortedDegrees[0] = 0.0;
                            for (i = 1L; i <= 8L; i++)
                            {
                                // For example, a smallest degree of 3 and a largest of 24 give a
                                // first period of 3 / 24 = 0.125 year.
                                periods[i] = (sortedDegrees[i] - sortedDegrees[i - 1L]) / sortedDegrees[8];
                            }
                            periods[0] = periods[8];
                            lords[0] = lords[8];
                            totalDays = totalYears * daysPerYear;
                            index = 1L;
                            balanceDays = periods[index] * daysPerYear;
                            break;
                        }
                }
                // Splits the birth balance into years, months, days and hours using 365.25-day
                // years and 30.4375-day months. For example, 1000 days gives 2 years and 269.5
                // days left, then 8 months (8 × 30.4375 = 243.5) with 26 days left, then 26 days
                // and 0 hours.
                DashaFillValue[5] = balanceDays;
                DashaFillValue[6] = (long)(balanceDays / 365.25);
                remainder = (long)(balanceDays / 365.25);
                remainder = balanceDays - remainder * 365.25;
                DashaFillValue[7] = (long)(remainder * 12.0 / 365.25);
                remainder -= (long)(remainder * 12.0 / 365.25) * 365.25 / 12.0;
                DashaFillValue[8] = (long)remainder;
                DashaFillValue[9] = (remainder - (long)remainder) * 24.0;
                DashaFillValue[10] = totalYears;
                // Star number 1..27 of the full Moon longitude, each star being 40/3 degrees
                // (13°20'). For example, 100° gives 100 × 3 / 40 = 7.5, so star 8.
                DashaFillValue[11] = (long)(MoonDeg * 3.0 / 40.0) + 1L;
                // Quarter 1..4 inside the star, each quarter being 10/3 degrees. For example, 100°
                // gives 30 % 4 = 2, so quarter 3.
                DashaFillValue[12] = (long)(MoonDeg * 3.0 / 10.0) % 4L + 1L;
                // Only system 9 sets forward to 1. The other systems leave it at 0.
                DashaFillValue[13] = forward;
                // Lord of the position running at birth, before any search moves index.
                DashaFillValue[14] = lords[index];
                DashaFillValue[15] = 0.0;
                DashaFillValue[16] = 0.0;
                DashaFillValue[17] = 0.0;
                DashaFillValue[18] = 0.0;
                // Only system 9 sets these signs. The other systems report 0.
                DashaFillValue[48] = firstSign;
                DashaFillValue[49] = lastSign;
                offsetPass = 0L;
                savedOffset = OffSet;
                if (offsetShift > offsetLimit)
                {
                    offsetShift = offsetLimit;
                }
                if (offsetLimit != 0L)
                {
                    OffSet = Convert.ToInt32(offsetLimit - offsetShift - 2L);
                    offsetPass = 1L;
                }
                // startIndex keeps the birth position, so each pass of the search rebuilds the
                // layout from birth with the moved target.
                startIndex = index;
                while (true)
                {
                    // Adds one step in OffSet's own direction, because the do-loop consumes one
                    // step before the first move.
                    if (OffSet > 0)
                    {
                        OffSet++;
                    }
                    if (OffSet < 0)
                    {
                        OffSet--;
                    }
                    do
                    {
                        // Each pass starts again from the birth position. Only targetDate carries
                        // over from the previous step.
                        index = startIndex;
                        // Keeps the target between birth and birth plus totalDays. OffSet is
                        // zeroed here so stepping stops at either end instead of looping.
                        if (targetDate < BirthDateTime)
                        {
                            targetDate = BirthDateTime;
                            OffSet = 0;
                        }
                        if (targetDate > BirthDateTime + totalDays)
                        {
                            targetDate = BirthDateTime + totalDays;
                            OffSet = 0;
                        }
                        // In print mode the target is the start of the period running at birth, so
                        // the listing always begins there.
                        if (FlagPrint)
                        {
                            targetDate = BirthDateTime - periods[index] * daysPerYear + balanceDays;
                        }
                        // Slot 0 is back-dated by the part of the first period already elapsed at
                        // birth, so slot 0 is that period's true start and slot 1 (birth plus
                        // balance) is its end.
                        PlanetDates[0] = BirthDateTime - periods[index] * daysPerYear + balanceDays;
                        // For example, in the 120-year system with index 2 (20 years) and a
                        // 3652.5-day balance, slot 0 is birth − 3652.5 and slot 1 is birth +
                        // 3652.5.
                        PlanetDates[1] = BirthDateTime + balanceDays;
                        // Period i runs from PlanetDates[i-1] to PlanetDates[i] under sequence[i].
                        // Slot 0 holds the lord just before the running one, which is why every
                        // table keeps lords[0] and periods[0] equal to the entry at TotN.
                        sequence[0] = lords[(index - 1L + TotN) % TotN];
                        sequence[1] = lords[index];
                        // Fills TotN+1 boundaries. sequence has only 13 entries, so lords are
                        // stored for i below 13 only.
                        for (i = 2L; i <= TotN + 1; i++)
                        {
                            // index steps through 1..TotN in turn. After TotN steps it is back at
                            // the birth position, for example 2 → 3 … 9 → 1 → 2 with nine lords.
                            index = index % TotN + 1L;
                            // Each later boundary adds the next lord's full years. Only the first
                            // period is partial.
                            PlanetDates[i] = PlanetDates[i - 1L] + periods[index] * daysPerYear;
                            if (i < 13L)
                            {
                                sequence[i] = lords[index];
                            }
                        }
                        // Brings index back to the 0..TotN-1 range that the wrap-around entries at
                        // slot 0 make valid.
                        index %= TotN;
                        // This is the length reported when the level loop does not run, at
                        // dashaLevel 1 or lower: the whole cycle.
                        periodYears = totalYears;
                        // Rolls whole cycles forward until the target falls inside the listed
                        // boundaries. The target is already clamped to birth plus totalDays, so
                        // the loop ends.
                        while (targetDate > PlanetDates[TotN])
                        {
                            // The old last boundary becomes the new slot 0, and the next TotN
                            // periods are added after it, continuing from where index stopped.
                            PlanetDates[0] = PlanetDates[TotN];
                            // The sign-based system rebuilds its lord and year tables at each new
                            // cycle. The direction is set by the cycle's base sign, and the years
                            // are re-read in the new order.
                            if (DashaName == 8)
                            {
                                // The new base sign is the sign whose period comes next, and lords
                                // are laid out from it in the direction its own parity gives. For
                                // example, base sign 0 runs forward as 1, 2, 3 and so on.
                                baseSign = lords[index] - 1;
                                prevDirection = direction;
                                direction = (long)Math.Floor((baseSign + 5L) % 6L / 3.0) * 2L - 1L;
                                for (k = 0L; k <= 11L; k++)
                                {
                                    lords[k] = (int)(k * direction + baseSign + 12L) % 12 + 1;
                                    // Years are re-read from the old table starting one place from
                                    // index. The reading moves forward through it when the old and
                                    // new directions agree and backward when they differ, and
                                    // modulo 12 maps position 12 to its copy at 0.
                                    tempYears[k + 1L] = (int)periods[(12L + index + k * prevDirection * direction + direction * prevDirection) % 12L];
                                }
                                lords[12] = lords[0];
                                tempYears[0] = tempYears[12];
                                index = 1L;
                                for (k = 0L; k <= 12L; k++)
                                {
                                    periods[k] = tempYears[k];
                                }
                                for (i = 1L; i <= TotN; i++)
                                {
                                    PlanetDates[i] = PlanetDates[i - 1L] + periods[index] * daysPerYear;
                                    index = index % TotN + 1L;
                                }
                                index %= TotN;
                            }
                            for (i = 1L; i <= TotN; i++)
                            {
                                PlanetDates[i] = PlanetDates[i - 1L] + periods[index] * daysPerYear;
                                index = index % TotN + 1L;
                            }
                            index %= TotN;
                        }
                        level = 1L;
                        fraction = 1.0;
                        // This lord is provisional. Level 1 below replaces slot 15 with the lord
                        // of the period that actually holds the target.
                        DashaFillValue[15] = lords[index];
                        // Each level narrows to the sub-period holding the target. With the
                        // default dashaLevel of 2, only one sub-level is worked out.
                        for (; level < dashaLevel; level++)
                        {
                            // Finds the first boundary at or past the target, giving the slot i of
                            // the period that contains it.
                            for (i = 1L; targetDate > PlanetDates[i] && i < TotN + 1; i++)
                            {
                            }
                            // Slot i's period belongs to position index + i − 1. For example, with
                            // index 2 and the target in slot 3, (2 + 3 − 1) % 9 = 4, two positions
                            // after the first listed one.
                            index = (index + i - 1L) % TotN;
                            // Written to slot 15 for level 1, slot 16 for level 2, and so on up to
                            // slot 18.
                            DashaFillValue[14L + level] = lords[index];
                            // Length of the chosen period in whole years at the current depth.
                            // This is the value later split into DashaFillValue[0..4].
                            periodYears = Convert.ToInt64(periods[index] * fraction);
                            if (DashaName == 8)
                            {
                                if (level == 1L)
                                {
                                    firstPeriodDays = periods[index] * daysPerYear;
                                }
                                // The sign-based system splits each period into twelve equal parts
                                // measured from the first main period's length, not by each lord's
                                // own years.
                                fraction /= 12.0;
                                // The table is rebuilt from the chosen period's sign, as in the
                                // cycle roll above, so the sub-period lords start from that sign.
                                baseSign = lords[index] - 1;
                                prevDirection = direction;
                                direction = (long)Math.Floor((baseSign + 5L) % 6L / 3.0) * 2L - 1L;
                                for (k = 0L; k <= 11L; k++)
                                {
                                    lords[k] = (int)(k * direction + baseSign + 12L) % 12 + 1;
                                    tempYears[k + 1L] = (int)periods[(12L + index + k * prevDirection * direction + direction * prevDirection) % 12L];
                                }
                                lords[12] = lords[0];
                                tempYears[0] = tempYears[12];
                                index = 1L;
                                for (k = 0L; k <= 12L; k++)
                                {
                                    periods[k] = tempYears[k];
                                }
                            }
                            else if (DashaName == 11)
                            {
                                // This system splits each period into three parts, and the
                                // sub-lords come from subLords in triples keyed by the parent
                                // lord.
                                fraction /= 3.0;
                                if (level > 1L)
                                {
                                    // sequence[i] is the lord picked at the level above. Its
                                    // position j in lords becomes the parent for the subLords
                                    // lookup.
                                    lord = sequence[i];
                                    for (j = 1L; lord != lords[j]; j++)
                                    {
                                    }
                                    index = j;
                                    DashaFillValue[14L + level] = lord;
                                    // Each deeper level shortens the reported length to a third.
                                    periodYears /= 3L;
                                }
                            }
                            else
                            {
                                // A sub-period lasts its lord's share of the full cycle times its
                                // parent's share. For example, in the 120-year system, 20 years
                                // inside a 17-year main period gives 17 × 20 / 120 = 2.83 years.
                                fraction = periods[index] / totalYears * fraction;
                            }
                            // The sub-level span starts at the boundary just before the target,
                            // and its lord carries over as slot 0.
                            PlanetDates[0] = PlanetDates[i - 1L];
                            // Slot 0 now marks the start of the chosen parent period, so the
                            // sub-listing begins where the parent began.
                            sequence[0] = sequence[i - 1L];
                            // Sub-periods begin with the parent's own lord, because index still
                            // points at it, and follow the cycle in the same order.
                            for (i = 1L; i <= TotN; i++)
                            {
                                if (DashaName == 8)
                                {
                                    // Every sub-period has the same length, firstPeriodDays ×
                                    // fraction. For example, a 6-year first period gives 6 ×
                                    // 365.25 / 12 = 182.6 days each.
                                    PlanetDates[i] = PlanetDates[i - 1L] + firstPeriodDays * fraction;
                                }
                                else
                                {
                                    // In each system, periods 1..TotN add up to totalYears, for
                                    // example 7 + 20 + … + 17 = 120. So outside systems 8 and 11,
                                    // the TotN sub-periods together fill exactly the parent's
                                    // span.
                                    PlanetDates[i] = PlanetDates[i - 1L] + periods[index] * daysPerYear * fraction;
                                }
                                if (DashaName == 11)
                                {
                                    // Keeps the subLords lookup inside its 27 entries.
                                    if (lords[index] * 3 - 4 + i < 27L)
                                    {
                                        // For example, lord 2 reads entries 3, 4 and 5 for
                                        // sub-periods 1 to 3.
                                        sequence[i] = subLords[lords[index] * 3 - 4 + i];
                                    }
                                    // Only three sub-periods exist here, so the end of the third
                                    // becomes the end of the span.
                                    if (i == 3L)
                                    {
                                        PlanetDates[TotN] = PlanetDates[i];
                                    }
                                }
                                else
                                {
                                    sequence[i] = lords[index];
                                    index = index % TotN + 1L;
                                }
                            }
                        }
                        // A non-zero OffSet steps to the previous or next period. It moves the
                        // target 0.001 day past an edge and repeats the search until the count
                        // runs out.
                        if (OffSet < 0)
                        {
                            targetDate = PlanetDates[0] - 0.001;
                            OffSet++;
                        }
                        if (OffSet > 0)
                        {
                            targetDate = PlanetDates[TotN] + 0.001;
                            OffSet--;
                        }
                    }
                    while (OffSet != 0);
                    if (offsetPass == 0L)
                    {
                        break;
                    }
                    if (offsetPass == 1L)
                    {
                        OffSet = Convert.ToInt32(-offsetLimit + 2L);
                        offsetPass = 2L;
                    }
                    if (targetDate > BirthDateTime + totalDays)
                    {
                        targetDate = BirthDateTime + totalDays;
                    }
                    else
                    {
                        offsetPass = 0L;
                        OffSet = Convert.ToInt32(savedOffset + offsetShift);
                    }
                }
                // periodYears is a whole number of years, so the split below returns it as whole
                // years. For example, 17 gives 6209.25 days, which splits back into 17 years with
                // no months, days or hours.
                remainder = periodYears * daysPerYear;
                DashaFillValue[0] = remainder;
                DashaFillValue[1] = (long)(remainder / daysPerYear);
                remainder -= (long)(remainder / daysPerYear) * daysPerYear;
                DashaFillValue[2] = (long)(remainder * 12.0 / daysPerYear);
                remainder -= (long)(remainder * 12.0 / daysPerYear) * daysPerYear / 12.0;
                DashaFillValue[3] = (long)remainder;
                DashaFillValue[4] = (remainder - (long)remainder) * 24.0;
                endReached = false;
                // Output layout: index 19+2i holds the lord and 20+2i holds the start date for i
                // 0..12, so indices 19..44 are used.
                for (i = 0L; i <= 12L; i++)
                {
                    DashaFillValue[19L + 2L * i] = sequence[i];
                    DashaFillValue[20L + 2L * i] = PlanetDates[i];
                    // The marker -9.999999999E+09 stands for a date before birth. FormatDashaDate
                    // shows text for it instead of a date.
                    if (PlanetDates[i] < BirthDateTime)
                    {
                        DashaFillValue[20L + 2L * i] = -9.999999999E+09;
                    }
                    // The first date past the end of the cycle is clipped to the end. Any later
                    // dates get the marker, so only one end date is shown.
                    if (PlanetDates[i] > BirthDateTime + totalDays)
                    {
                        if (endReached)
                        {
                            DashaFillValue[20L + 2L * i] = -9.999999999E+09;
                        }
                        else
                        {
                            DashaFillValue[20L + 2L * i] = BirthDateTime + totalDays;
                            endReached = true;
                        }
                    }
                }
                // If the span starts before birth, the slot just before the first real date is set
                // to birth. Slot 20 is set to birth as well, so the running period shows as
                // starting at birth.
                if (DashaFillValue[20] == -9.999999999E+09)
                {
                    // Scans from slot 22 for the first real date. For example, if slots 20 and 22
                    // are marked and 24 is real, both 22 and 20 are set to birth.
                    i = 20L;
                    do
                    {
                        i += 2L;
                    }
                    while (DashaFillValue[i] == -9.999999999E+09);
                    DashaFillValue[i - 2L] = BirthDateTime;
                    DashaFillValue[20] = BirthDateTime;
                }
                savedTotN = TotN;
                if (DashaName == 11 && dashaLevel > 1)
                {
                    // For system 11 with sub-levels, slot 9, which is TotN here, takes the end of
                    // the third sub-period.
                    PlanetDates[9] = PlanetDates[3];
                }
                // Indices 43 and 44 fall on slot 12 and are replaced by the lord and the end of
                // the last listed period. When that end is marked as out of range, the end of the
                // cycle is used.
                DashaFillValue[43] = DashaFillValue[19 + 2 * TotN];
                // For TotN 9 this reads indices 37 and 38. For TotN 12 it reads indices 43 and 44
                // themselves.
                if (DashaFillValue[20 + 2 * TotN] != -9.999999999E+09)
                {
                    DashaFillValue[44] = DashaFillValue[20 + 2 * TotN];
                }
                else
                {
                    DashaFillValue[44] = BirthDateTime + totalDays;
                }
                // Clears the boundaries past TotN so a later call with a shorter cycle does not
                // read stale dates.
                for (i = TotN + 1; i < 14L; i++)
                {
                    PlanetDates[i] = 0.0;
                }
                TotN = (int)savedTotN;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// settingType 0 uses the given date at the birth time, 1 uses the given date at the
        /// current clock time, and 2 uses the stored selectedDate at the current clock time. Any
        /// other value leaves queryDate unchanged.
        /// </summary>
        internal void SetDashaDates(short settingType, double moonDeg, DtType birthDate, TmType birthTime, DtType dashaDate, double longitude, double zone, double latitude, double timeCorrection, LatLongType zoneValue, LatLongType longitudeValue, LatLongType latitudeValue)
        {
            try
            {
                DtType queryDay;
                TmType queryTime;
                DateTime now = DateTime.Now;
                MoonDeg = moonDeg;
                // This Days call takes the place and zone, unlike the Astronomy.Days used by the
                // other SetDashaDates overload.
                BirthDateTime = Days(birthDate, birthTime, longitude, zone, latitude, timeCorrection, zoneValue, longitudeValue, latitudeValue);
                // settingType 0 keeps nextSet and OffSet as the caller left them, while 1 and 2
                // clear both. So a pNextSet given to CallDashaCalc takes effect only with
                // settingType 0.
                if (settingType == 0)
                {
                    queryDay = dashaDate;
                    // The given date is paired with the birth clock time.
                    queryDate = Days(queryDay, birthTime, longitude, zone, latitude, timeCorrection, zoneValue, longitudeValue, latitudeValue);
                }
                else if (settingType == 1)
                {
                    queryDay.Day = dashaDate.Day;
                    queryDay.Month = dashaDate.Month;
                    queryDay.Year = dashaDate.Year;
                    queryTime.Hour = now.Hour;
                    queryTime.Minute = now.Minute;
                    queryTime.Second = now.Second;
                    nextSet = 0;
                    OffSet = 0;
                    queryDate = Days(queryDay, queryTime, longitude, zone, latitude, timeCorrection, zoneValue, longitudeValue, latitudeValue);
                }
                else if (settingType == 2)
                {
                    queryTime.Hour = now.Hour;
                    queryTime.Minute = now.Minute;
                    queryTime.Second = now.Second;
                    nextSet = 0;
                    OffSet = 0;
                    queryDate = Days(selectedDate, queryTime, longitude, zone, latitude, timeCorrection, zoneValue, longitudeValue, latitudeValue);
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Returns a day count measured from Julian day 2451545.0, with the local clock time
        /// corrected by (longitude − zone) / 15 hours plus TCor. It returns early with fixed values
        /// unless the global settings match.
        /// </summary>
        public double Days(DtType MyDate, TmType MyTime, double dLongitude, double dZone, double dLatitude, double TCor, LatLongType Zone, LatLongType Longitude, LatLongType Latitude)
		{
			int year;
			int month;
			int day;
			double dayNumber = 0d;
			if (GlobalFunction.aot != 500)
			{
				return 250d;
			}
			try
			{
				if (GlobalFunction.Lmt1 != 10964d)
				{
					return 0d;
				}
				// When both numbers are zero, the zone and place are read from their text forms.
				if (dLongitude == 0d && dZone == 0d)
				{
					dZone = Zone.StrDeg();
					dLongitude = Longitude.StrDeg();
					dLatitude = Latitude.StrDeg();
				}
				double hour = MyTime.Hour;
				double minute = MyTime.Minute;
				double second = MyTime.Second;
				localTime = hour + minute / 60d + second / 3600d + (dLongitude - dZone) / 15d + TCor;
				double decimalHour = hour + minute / 60d + second / 3600d;
				// An hour of exactly 24 is held just under midnight so the time stays on the same
				// date.
				if (decimalHour == 24d)
				{
					// The stored value falls 0.01 second short of 24 hours.
					decimalHour = 23.999997222222223d;
				}
				year = MyDate.Year;
				month = MyDate.Month;
				day = MyDate.Day;
				// monthAdjust is 1 for January and February, so those months count as the end of
				// the previous year in the day-number formula.
				double monthAdjust = Math.Floor((14.0 - month) / 12d);
				// For month 1, monthAdjust is 1, so the month term is floor(367 × 11 / 12) = 336
				// and the year term uses year + 4799.
				dayNumber = (day + Math.Floor(367.0 * (month + monthAdjust * 12.0 - 2.0) / 12.0) + Math.Floor(1461.0 * (year + 4800.0 - monthAdjust) / 4.0) - 32113.0);
				// Day numbers after this point are on the Gregorian calendar and drop the century
				// leap days.
				if (dayNumber > 2299170.0)
				{
					dayNumber -= Math.Floor(3.0 * Math.Floor((year + 100.0 - monthAdjust) / 100.0) / 4.0) - 2.0;
				}
				localTime = decimalHour + (dLongitude - dZone) / 15d + TCor;
				// The longitude terms cancel. (longitude − zone) / 15 hours in localTime, less
				// longitude / 360 days, leaves only −zone / 360 days. The result is therefore the
				// clock time shifted back by zone / 15 hours, plus TCor, so a zone of 82.5 takes
				// off 5.5 hours.
				dayNumber += localTime / 24d - dLongitude / 360d - 2451545.0;
			}
			catch (Exception )
			{
			}
			// If a step throws, whatever was computed so far is returned, which is 0 when the
			// failure comes before the date sum.
			return dayNumber;
		}

        /// <summary>
        /// Fixes the birth and query day numbers through Astronomy.Days without place or zone, then
        /// clears nextSet and OffSet so that CalculateDasha measures from the given moment.
        /// </summary>
        internal void SetDashaDates(DtType queryDay, TmType queryTime, DtType birthDate, TmType birthTime, double moonDeg)
        {
            try
            {
                DtType date;
                TmType time;
                Astronomy astronomy = new Astronomy();
                MoonDeg = moonDeg;
                BirthDateTime = astronomy.Days(birthDate, birthTime);
                date.Day = queryDay.Day;
                date.Month = queryDay.Month;
                date.Year = queryDay.Year;
                time.Hour = queryTime.Hour;
                time.Minute = queryTime.Minute;
                time.Second = queryTime.Second;
                nextSet = 0;
                OffSet = 0;
                queryDate = astronomy.Days(date, time);
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Main entry point. It stores the level, the system and nextSet, lets SetDashaDates fix
        /// the birth and query day numbers for the place and zone, and then runs CalculateDasha.
        /// pDashaFillValue is the field array itself, so a later call on this instance changes what
        /// the caller holds.
        /// </summary>
        public void CallDashaCalc(short pSettingType, sbyte pNextSet, byte pDashaLevel, int pDashaName, double[] PlanetDeg,
            byte[] Rasi, DtType DOB, TmType TOB, DtType OptDasadate, byte OptAshtottariMode, double dLongitude,
            double dZone, double dLatitude, double TCor, LatLongType Zone, LatLongType Longitude, LatLongType Latitude,
            out double[] pDashaFillValue, out int pTotN)
        {            
            pDashaFillValue = null;
            pTotN = 0;
            nextSet = pNextSet;
            dashaLevel = pDashaLevel;
            this.DashaName = pDashaName;
            SetDashaDates(pSettingType, PlanetDeg[2], DOB, TOB, OptDasadate, dLongitude, dZone, dLatitude,
                TCor, Zone, Longitude, Latitude);
            CalculateDasha(PlanetDeg, Rasi, OptAshtottariMode);
            pDashaFillValue = DashaFillValue;
            pTotN = this.TotN;
        }

        /// <summary>
        /// Same as the overload above, but it first stores DDate in selectedDate, which settingType
        /// 2 looks up.
        /// </summary>
        public void CallDashaCalc(DtType DDate, short pSettingType, sbyte pNextSet, byte pDashaLevel, int pDashaName, double[] PlanetDeg,
           byte[] Rasi, DtType DOB, TmType TOB, DtType OptDasadate, byte OptAshtottariMode, double dLongitude,
           double dZone, double dLatitude, double TCor, LatLongType Zone, LatLongType Longitude, LatLongType Latitude,
           out double[] pDashaFillValue, out int pTotN)
        {
            pDashaFillValue = null;
            pTotN = 0;
            nextSet = pNextSet;
            dashaLevel = pDashaLevel;
            this.selectedDate = DDate;
            this.DashaName = pDashaName;            
            SetDashaDates(pSettingType, PlanetDeg[2], DOB, TOB, OptDasadate, dLongitude, dZone, dLatitude, TCor, Zone, Longitude, Latitude);
            CalculateDasha(PlanetDeg, Rasi, OptAshtottariMode);
            pDashaFillValue = DashaFillValue;
            pTotN = this.TotN;
        }

        /// <summary>
        /// Sets only BirthDateTime, and queryDate stays from the previous call. With pNextSet 0 the
        /// previous query is looked up again, and otherwise the listing moves by one.
        /// </summary>
        public void CallDashaCalc(sbyte pNextSet, byte pDashaLevel, int pDashaName, double[] PlanetDeg, byte[] Rasi,
            DtType DOB, TmType TOB, DtType OptDasadate, byte OptAshtottariMode, double dLongitude, double dZone,
            double dLatitude, double TCor, LatLongType Zone, LatLongType Longitude, LatLongType Latitude,
            out double[] pDashaFillValue, out int pTotN)
        {
            pDashaFillValue = null;
            pTotN = 0;
            nextSet = pNextSet;
            dashaLevel = pDashaLevel;
            DashaName = pDashaName;
            BirthDateTime = Days(DOB, TOB, dLongitude, dZone, dLatitude, TCor, Zone, Longitude, Latitude);
            CalculateDasha(PlanetDeg, Rasi, OptAshtottariMode);            
            pDashaFillValue = DashaFillValue;
            pTotN = this.TotN;
        }

        /// <summary>
        /// BirthDateTime stays from the previous call, and only queryDate is set here, from the
        /// previous run's boundaries.
        /// </summary>
        public void CallDashaCalc(byte pDashaLevel, int pDashaName, double[] PlanetDeg, byte[] Rasi, DtType DOB,
            TmType TOB, DtType OptDasadate, byte OptAshtottariMode, out double[] pDashaFillValue, out int pTotN)
        {
            pDashaFillValue = null;
            pTotN = 0;
            nextSet = 0;
            dashaLevel = pDashaLevel;
            DashaName = pDashaName;
            // queryDate is taken from PlanetDates of the previous run, so this call must follow
            // one that filled those dates. A date 0.001 day before boundary 1 falls in period 1.
            queryDate = PlanetDates[1] - 0.001;
            CalculateDasha(PlanetDeg, Rasi, OptAshtottariMode);            
            pDashaFillValue = DashaFillValue;
            pTotN = this.TotN;
        }

        /// <summary>
        /// Like the overload above, but the caller picks the row and BirthDateTime is recomputed
        /// for the given place.
        /// </summary>
        public void CallDashaCalc(byte pDashaLevel, int pDashaName, double[] PlanetDeg, byte[] Rasi, DtType DOB,
            TmType TOB, DtType OptDasadate, byte OptAshtottariMode, out double[] pDashaFillValue, out int pTotN,
            int pRowClicked, double dLongitude, double dZone, double dLatitude, double TCor,
            LatLongType Zone, LatLongType Longitude, LatLongType Latitude)
        {
            pDashaFillValue = null;
            pTotN = 0;
            nextSet = 0;
            dashaLevel = pDashaLevel;
            DashaName = pDashaName;
            // pRowClicked must be 0..13. The target falls just before that row's boundary, which
            // is inside the period ending there.
            queryDate = PlanetDates[pRowClicked] - 0.001;
            BirthDateTime = Days(DOB, TOB, dLongitude, dZone, dLatitude, TCor, Zone, Longitude, Latitude);
            CalculateDasha(PlanetDeg, Rasi, OptAshtottariMode);            
            pDashaFillValue = DashaFillValue;
            pTotN = this.TotN;
        }

        /// <summary>
        /// Besides the packed array, this returns the ten date strings and nine lords that
        /// FillDashaDates produced inside CalcPredictionDates.
        /// </summary>
        public void CallDashaPredictionCalc(byte pDashaLevel, int pDashaName, double[] PlanetDeg, byte[] Rasi,
            DtType DOB, TmType TOB, DtType OptDasadate, byte OptAshtottariMode, out double[] pDashaFillValue, out int pTotN,
            out string[] pMyDashaDate, out short[] pMyDashaPlanet)
        {
            pDashaFillValue = null;
            pTotN = 0;
            pMyDashaDate = null;
            pMyDashaPlanet = null;
            string[] myDashaDate = new string[10];
            short[] myDashaPlanet = new short[9];
            nextSet = 0;
            dashaLevel = pDashaLevel;
            DashaName = pDashaName;
            CalcPredictionDates(out myDashaDate, out myDashaPlanet, DOB, TOB, OptDasadate, PlanetDeg, Rasi, OptAshtottariMode);
            pDashaFillValue = DashaFillValue;
            pTotN = this.TotN;
            pMyDashaDate = myDashaDate;
            pMyDashaPlanet = myDashaPlanet;
        }

        /// <summary>
        /// Same as the overload above, through the CalcPredictionDates overload that queries from
        /// birth or from the current clock.
        /// </summary>
        public void CallDashaPredictionCalc(byte pDashaLevel, int pDashaName, double[] PlanetDeg, byte[] Rasi,
            DtType DOB, TmType TOB, DtType OptDasadate, byte OptAshtottariMode, out double[] pDashaFillValue, out int pTotN,
            out string[] pMyDashaDate, out short[] pMyDashaPlanet, short SettingType)
        {
            pDashaFillValue = null;
            pTotN = 0;
            pMyDashaDate = null;
            pMyDashaPlanet = null;
            string[] myDashaDate = new string[10];
            short[] myDashaPlanet = new short[9];
            nextSet = 0;
            dashaLevel = pDashaLevel;
            DashaName = pDashaName;
            CalcPredictionDates(out myDashaDate, out myDashaPlanet, SettingType, DOB, TOB, OptDasadate, PlanetDeg, Rasi, OptAshtottariMode);
            pDashaFillValue = DashaFillValue;
            pTotN = this.TotN;
            pMyDashaDate = myDashaDate;
            pMyDashaPlanet = myDashaPlanet;
        }

        /// <summary>
        /// Looks up a row boundary from the previous run, like the pRowClicked overload, and also
        /// returns that listing's date strings and lords.
        /// </summary>
        public void CallDashaCalc(byte pDashaLevel, int pDashaName, double[] PlanetDeg, byte[] Rasi, DtType DOB,
            TmType TOB, DtType OptDasadate, byte OptAshtottariMode, byte RowNo, out double[] pDashaFillValue, out int pTotN,
            out string[] DateArr, out short[] DashaPlanet)
        {
            pDashaFillValue = null;
            pTotN = 0;
            DateArr = null;
            DashaPlanet = null;
            string[] dt = new string[10];
            short[] tn = new short[9];         
            nextSet = 0;
            dashaLevel = pDashaLevel;
            DashaName = pDashaName;
            queryDate = PlanetDates[RowNo] - 0.001;
            CalculateDasha(PlanetDeg, Rasi, OptAshtottariMode);
            FillDashaDates(out dt, out tn);
            DateArr = dt;
            DashaPlanet = tn;
            pDashaFillValue = DashaFillValue;
            pTotN = TotN;
        }      

        public void CallDashaCalc(byte pDashaLevel, int pDashaName, double[] PlanetDeg, byte[] Rasi, DtType DOB,
            TmType TOB, DtType OptDasadate, byte OptAshtottariMode, sbyte pNextSet, DtType myDate, TmType myTime,
            out double[] pDashaFillValue, out int pTotN)
        {
            pDashaFillValue = null;
            pTotN = 0;
            nextSet = pNextSet;
            dashaLevel = pDashaLevel;
            DashaName = pDashaName;
            // SetDashaDates resets nextSet and OffSet to zero, so this run measures from myDate
            // and myTime.
            SetDashaDates(myDate, myTime, DOB, TOB, PlanetDeg[2]);
            CalculateDasha(PlanetDeg, Rasi, OptAshtottariMode);
            pDashaFillValue = DashaFillValue;
            pTotN = TotN;
        }

        /// <summary>
        /// Returns the remaining main-period balance as years, months and days. It uses the actual
        /// times the Moon entered and leaves its star, found by transit search from two days before
        /// DayNum.
        /// </summary>
        public double[] GetBhayatBhabhogBalanceDasha(DtType piday, double year,
                                                    double moondeg, double DayNum)
        {
            Panchang pan = new Panchang();
            double[] rtn_value = new double[3];
            // The year counts here start one place later than in the 120-year table, so the entry
            // taken by star % 9 belongs to the lord after that star's position in that table.
            int[] PlBalDay = new int[9];
            PlBalDay[0] = 7;
            PlBalDay[1] = 20;
            PlBalDay[2] = 6;
            PlBalDay[3] = 10;
            PlBalDay[4] = 7;
            PlBalDay[5] = 18;
            PlBalDay[6] = 16;
            PlBalDay[7] = 19;
            PlBalDay[8] = 17;


            double moona = moondeg;            

            // nak is the 0-based star, 0..26, each 40/3 degrees wide. For example, 100 degrees
            // gives 7.5, so star 7.
            short nak = (short)(Math.Floor(Astronomy.Modulo(moona, 360) * 3 / 40d));
            double d13 = (nak) * 40 / (double)3;
            // d13 is where the star begins and d16 where the next one begins. Star 26 wraps to 0
            // degrees through modulo 27.
            double d16 = Astronomy.Modulo((double)(nak + 1), 27) * (double)40 / (double)3;

            double dayvalue = DayNum - 2;

            dayvalue = pan.CalculateTransit(dayvalue, d13, (short)2, 1);

            double day1 = dayvalue;                        

            // The second search starts from the entry time, so day2 is looked for after day1.
            dayvalue = pan.CalculateTransit(dayvalue, d16, (short)2, 1);

            double day2 = dayvalue;

            // Both spans are scaled by 60, and the factor cancels in the ratio below.
            double birthtime = (DayNum - day1) * 60;
            double totday = (day2 - day1) * 60;
            // The share of the star still to run, times the lord's years. For example, a 60-unit
            // star with 15 units gone and 20 years gives 45 × 20 / 60 = 15 years.
            double bhabhuk = (totday - birthtime) * PlBalDay[(int)Astronomy.Modulo((double)nak, 9)] / totday;

            // For example, 15.6 years gives 15 years. 0.6 × 12 = 7.2 gives 7 months, and 0.2 × 30
            // + 0.5 = 6.5 gives 6 days.
            rtn_value[0] = (int)bhabhuk;
            double rem = (bhabhuk - rtn_value[0]) * 12;
            rtn_value[1] = (int)rem;
            // Months are counted as 12 per year and days as 30 per month, rounded to the nearest
            // day.
            rtn_value[2] = (int)(((rem - rtn_value[1]) * 30) + 0.5);

            return rtn_value;
        }

        /// <summary>
        /// This repeats the first system's birth balance. It returns years, months, days and the
        /// lord, using the same 365.25-day year and 30.4375-day month split.
        /// </summary>
        public double[] GetKPBalanceDasha(double moondeg)
        {
            int[] RulingDasa = new int[13];
            double[] PlanetDayCount = new double[13];
            #region DayCount
            // This local TotN hides the field, and the method reads and writes no instance state.
            int TotN = 9;
            RulingDasa[0] = 4;
            RulingDasa[1] = 9;
            RulingDasa[2] = 6;
            RulingDasa[3] = 1;
            RulingDasa[4] = 2;
            RulingDasa[5] = 3;
            RulingDasa[6] = 8;
            RulingDasa[7] = 5;
            RulingDasa[8] = 7;
            RulingDasa[9] = 4;

            PlanetDayCount[0] = 17;
            PlanetDayCount[1] = 7;
            PlanetDayCount[2] = 20;
            PlanetDayCount[3] = 6;
            PlanetDayCount[4] = 10;
            PlanetDayCount[5] = 7;
            PlanetDayCount[6] = 18;
            PlanetDayCount[7] = 16;
            PlanetDayCount[8] = 19;
            PlanetDayCount[9] = 17;
            #endregion

            double moona = Astronomy.Modulo(moondeg, 120);
            // Because % binds before +, 1 % TotN adds 1, so nak is the star within 120 degrees
            // counted from 1.
            long nak = (long)(moona * 3 / 40d) + 1 % TotN;
            double d14 = (nak * 40d / 3d) - moona;
            // For example, a Moon at 5 degrees gives nak 1 with 8.33 degrees left, which is 0.625
            // of 7 years = 4.375 years, or 1597.97 days. That splits into 4 years, then 4 months
            // from 136.97 days, then 15 days.
            double DayPending = d14 * 3 / 40d * PlanetDayCount[nak] * 365.25;
            double[] retPlValue = new double[4];
            retPlValue[0] = (long)(DayPending / 365.25);
            double d24 = (long)(DayPending / 365.25);
            d24 = DayPending - (d24 * 365.25);
            retPlValue[1] = (long)(d24 * 12 / 365.25);
            d24 = d24 - ((long)(d24 * 12 / 365.25) * 365.25 / 12);
            retPlValue[2] = (long)d24;
            // Lord of the star at birth, taken from the same position as its years. In the example
            // above it is RulingDasa[1], which is 9.
            retPlValue[3] = RulingDasa[nak];
            return retPlValue;
        }
    }
}

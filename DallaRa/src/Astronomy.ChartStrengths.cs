/*
 * Computes per-planet strength scores and per-house strength scores for the chart held in
 * GlobalFunction.ActiveSet, and writes them back into its SHAD and Bhava tables. It first derives
 * sunrise, sunset, local time and a fractional day count from the birth data. It then builds the
 * shodash charts and friendship tables if they are missing, and lays out house middles from cusps
 * 1 and 10. SHAD rows are filled in a fixed order because later rows read earlier ones: rows 0 to
 * 13 feed a running total for row 14, rows 0 to 17 are summed into row 18, and row 21 is ranked
 * into row 22. House rows 0 to 2 are summed into row 3, scaled into row 4 and ranked into row 5.
 */
#region

using Math = System.Math;

#endregion

namespace DallaRa
{
    public partial class Astronomy
    {
        /// <summary>
        /// Fills SHAD rows 0 to 24, columns 1 to 7, and Bhava rows 0 to 5, entries 0 to 11, of
        /// GlobalFunction.ActiveSet. Every per-planet array here has eight slots with slot 0
        /// unused, so planet columns run 1 to 7. If any step throws, StrengthsCalculated keeps its old value and
        /// rows already written stay as they are.
        /// </summary>
        internal void CalculateChartStrengths()
        {
            // ChartMatrix row chosen for each of the seven steps of the row 1 loop.
            int vargaRow;
            // Per-planet longitude in degrees; row 0 scores how far each planet sits from its
            // entry.
            var debilitationPoint = new short[8] {0, 190, 213, 118, 345, 275, 177, 20};

            // Maps step j from 1 to 7 onto a ChartMatrix row, so step 1 reads row 0 and step 7
            // reads row 12.
            var vargaRows = new byte[8] {0, 0, 1, 2, 4, 5, 7, 12};

            // Indexed by a FriendTemporary value plus 3, so a value from -3 to 4 picks slot 0 to
            // 7. For example, a value of 0 picks slot 3 and scores 7.5.
            var relationPoints = new double[8] {0, 1.875, 3.75, 7.5, 15, 22.5, 30, 45};
            // Zero-based house for each planet; row 5 measures the distance to BhavaMiddle at this
            // value plus 1.
            var digBalaHouse = new byte[8] {0, 3, 9, 3, 6, 6, 9, 0};
            // Per-planet flags that negate aspect scores in rows 17 and Bhava 2. Slots 2 and 4 are
            // overwritten from the chart before they are read.
            var malefic = new byte[8] {0, 1, 0, 1, 1, 0, 0, 1};
            // Maps the part-of-day index from 1 to 7 computed for row 8 onto the planet column
            // that gets 60.
            var periodLord = new byte[8] {0, 4, 1, 7, 2, 6, 3, 5};
            // Divisor terms for row 14; only columns 3 to 7 are read there.
            var diskDiameter = new double[8] {0, 0, 0, 9.399999, 6.6, 190.4, 16.6, 158};
            // Together with epochLongitude, gives a linear longitude per slot for row 15, as
            // epochLongitude plus meanMotion times the shifted day count over 100, reduced mod
            // 360.
            var meanMotion = new double[8] {0, 98.56021, 0, 52.4, 409.23, 8.310001, 160.21, 3.3439};
            var epochLongitude = new double[8] {0, 257.4568, 0, 270.22, 170.67, 216.4, 323.46, 241.8};
            // Indexed by the zero-based sign of a house middle; gives the target used to count
            // houses in Bhava row 1.
            var bhavaDigSign = new byte[12] {4, 4, 7, 10, 4, 7, 7, 1, 7, 10, 7, 10};
            // Compared with the planet's zero-based rasi at step 1 of the row 1 loop.
            var mulaTrikona = new byte[8] {0, 4, 1, 0, 5, 8, 6, 10};
            // Reused twice: first as the per-planet total of SHAD rows 0 to 13 for row 14, then as
            // linear longitudes for row 15.
            var accumulated = new double[8];
            var reference = new double[8];
            double sunMotion;
            double moonMotion;
            double temp;
            byte i;
            byte j;
            double value;
            // Holds zero-based copies of Rasi and Nakshatra entries 0 to 12, so entry 0 is the
            // reference that row 3 measures from.
            var rasiIndex = new byte[13];
            var nakshatraIndex = new byte[13];
            double amount;
            double dayPower;
            double nightPower;
            double hourAngle;
            double delta;
            double score;
            double spread;
            double share;
            var flag = false;
            // Zero-based sign of each house middle, filled by the Bhava row 0 loop and read again
            // by Bhava row 1.
            var bhavaSign = new byte[12];
            // Scratch buffer that is sorted in descending order to turn scores into ranks, first
            // for seven planets and then for twelve houses.
            var ranking = new double[12];
            double longitude;
            double sunrise;
            double sunset;
            double equationOfTime;
            double localTime;
            double dayCount;
            double hour;
            double minute;
            double second;
            House_KP houses;

            try
            {
                // Kept for row 15, where it shifts the day count by (longitude + 76) / 360.
                longitude = GlobalFunction.ActiveSet.dLongitude;
                double dLatitude = GlobalFunction.ActiveSet.dLatitude;
                GlobalFunction.ActiveSet.OptSunRise = false;
                // The results are used as hours: they are compared with localTime and divided by
                // 24 further down.
                sunrise = TimeNum(SunRise(GlobalFunction.ActiveSet.DayNum)) + GlobalFunction.ActiveSet.TotCor;
                sunset = TimeNum(SunSet(GlobalFunction.ActiveSet.DayNum)) + GlobalFunction.ActiveSet.TotCor;
                equationOfTime = EquTime(GlobalFunction.ActiveSet.DayNum);
                hour = GlobalFunction.ActiveSet.TOB.Hour;
                minute = GlobalFunction.ActiveSet.TOB.Minute;
                second = GlobalFunction.ActiveSet.TOB.Second;
                // Hours of the clock time plus (longitude − zone) / 15 plus TCor. For example,
                // 10:30:00 with longitude equal to zone gives 10.5 + TCor.
                localTime = hour + (minute / 60) + (second / 3600) + ((GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15) +
                      GlobalFunction.ActiveSet.TCor;
                // Day number of the birth date plus a fixed offset, then plus the same local-time
                // expression divided by 24. For example, noon with longitude equal to zone and a
                // TCor of 0 adds 0.5.
                dayCount = MidnightDayNum((GlobalFunction.ActiveSet.DOB)) + 7306;
                dayCount = dayCount + ((hour + ((minute + (second / 60)) / 60) + ((GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone)/15) +
                              GlobalFunction.ActiveSet.TCor)/24);
                // Both builds are needed before ChartMatrix and FriendTemporary are read in the
                // per-planet loop. The flags let repeated calls skip the rebuild.
                if (!GlobalFunction.ActiveSet.ShodashChartsBuilt)
                {
                    BuildShodashCharts();
                }
                if (!GlobalFunction.ActiveSet.FriendshipTablesBuilt)
                {
                    BuildFriendshipTables();
                }
                // Only BhavaMiddle entries 1 to 12 are read below.
                houses = new House_KP();
                houses.FillBhava(GlobalFunction.ActiveSet.Cusp[1], GlobalFunction.ActiveSet.Cusp[10]);
                // Clears rows 0 to 25 and columns 0 to 7 first, because many rows below are built
                // up with += or set for one column only.
                i = 0;
                while (i <= 25)
                {
                    j = 0;
                    while (j <= 7)
                    {
                        GlobalFunction.ActiveSet.SHAD[i][j] = 0;
                        j = (byte) (j + 1);
                    }
                    i = (byte) (i + 1);
                }
                j = 0;
                while (j <= 12)
                {
                    rasiIndex[j] = (byte) (GlobalFunction.ActiveSet.Rasi[j] - 1);
                    nakshatraIndex[j] = (byte) (GlobalFunction.ActiveSet.Nakshatra[j] - 1);
                    j = (byte) (j + 1);
                }
                // Fixed per-planet divisors for row 21. Row 20 is outside the 0 to 17 sum, so
                // these values never enter row 18.
                GlobalFunction.ActiveSet.SHAD[20][1] = 5;
                GlobalFunction.ActiveSet.SHAD[20][2] = 6;
                GlobalFunction.ActiveSet.SHAD[20][3] = 5;
                GlobalFunction.ActiveSet.SHAD[20][4] = 7;
                GlobalFunction.ActiveSet.SHAD[20][5] = 6.5;
                GlobalFunction.ActiveSet.SHAD[20][6] = 5.5;
                GlobalFunction.ActiveSet.SHAD[20][7] = 5;
                // Fills rows 0 to 5 for each planet column from 1 to 7.
                i = 1;
                while (i <= 7)
                {
                    // Distance from debilitationPoint, folded to the range 0 to 180 and divided by
                    // 3, so it falls between 0 and 60. For example, degree 10 against 190 gives
                    // 180, which scores 60; degree 200 gives 10, which scores about 3.33.
                    amount = Math.Abs(GlobalFunction.ActiveSet.PlanetDegree[i] - debilitationPoint[i]);
                    if (amount > 180)
                    {
                        amount = 360 - amount;
                    }
                    amount = amount/3;
                    GlobalFunction.ActiveSet.SHAD[0][i] = amount;
                    j = 1;
                    while (j <= 7)
                    {
                        // Row 1 sums seven steps. Each step takes RLord of the planet's entry in
                        // one chart row and looks up points through that result's FriendTemporary
                        // relation to planet i. At step 1, a mulaTrikona match overrides the
                        // looked-up points with 45.
                        vargaRow = vargaRows[j];
                        value = RLord(GlobalFunction.ActiveSet.ChartMatrix[vargaRow][i]);
                        amount = relationPoints[GlobalFunction.ActiveSet.FriendTemporary[(int) value][i] + 3];
                        if ((j == 1) && (mulaTrikona[i] == rasiIndex[i]))
                        {
                            amount = 45;
                        }
                        GlobalFunction.ActiveSet.SHAD[1][i] = GlobalFunction.ActiveSet.SHAD[1][i] + amount;
                        j = (byte) (j + 1);
                    }
                    // Columns 2 and 6 earn 15 for each of chart rows 0 and 5 when Modulo(value - 1,
                    // 2) is nonzero. The switches below give the other columns 15 when it is zero.
                    // So row 2 is always 0, 15 or 30.
                    if ((i == 2) || (i == 6))
                    {
                        if (Modulo((double) (GlobalFunction.ActiveSet.ChartMatrix[0][i] - 1), 2d) != 0)
                        {
                            GlobalFunction.ActiveSet.SHAD[2][i] = GlobalFunction.ActiveSet.SHAD[2][i] + 15;
                        }
                    }
                    if ((i == 2) || (i == 6))
                    {
                        if (Modulo((double) (GlobalFunction.ActiveSet.ChartMatrix[5][i] - 1), 2d) != 0)
                        {
                            GlobalFunction.ActiveSet.SHAD[2][i] = GlobalFunction.ActiveSet.SHAD[2][i] + 15;
                        }
                    }
                    switch (i)
                    {
                        case 2:
                        case 6:
                            break;
                        default:
                            if (Modulo((double) (GlobalFunction.ActiveSet.ChartMatrix[0][i] - 1), 2d) == 0)
                            {
                                GlobalFunction.ActiveSet.SHAD[2][i] = GlobalFunction.ActiveSet.SHAD[2][i] + 15;
                            }
                            break;
                    }
                    switch (i)
                    {
                        case 2:
                        case 6:
                            break;
                        default:
                            if (Modulo((double) (GlobalFunction.ActiveSet.ChartMatrix[5][i] - 1), 2d) == 0)
                            {
                                GlobalFunction.ActiveSet.SHAD[2][i] = GlobalFunction.ActiveSet.SHAD[2][i] + 15;
                            }
                            break;
                    }
                    // Sign distance from entry 0, taken mod 3. A result of 0 adds 60, 1 adds 30
                    // and 2 adds 15. For example, rasiIndex 7 against 0 gives 1, which adds 30.
                    value = (byte) Modulo(rasiIndex[i] - rasiIndex[0], 3d);
                    if (value == 0)
                    {
                        GlobalFunction.ActiveSet.SHAD[3][i] = GlobalFunction.ActiveSet.SHAD[3][i] + 60;
                    }
                    else if (value == 1)
                    {
                        GlobalFunction.ActiveSet.SHAD[3][i] = GlobalFunction.ActiveSet.SHAD[3][i] + 30;
                    }
                    else if (value == 2)
                    {
                        GlobalFunction.ActiveSet.SHAD[3][i] = GlobalFunction.ActiveSet.SHAD[3][i] + 15;
                    }
                    // Which ten-degree third of its sign the planet is in, from 0 to 2, after the
                    // byte cast truncates. For example, 47.5 gives 17.5 / 10 = 1, so only columns
                    // 4 and 7 can get 15 here.
                    value = (byte) (Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30d)/10);
                    if (value == 0)
                    {
                        switch (i)
                        {
                            case 1:
                            case 3:
                            case 5:
                                GlobalFunction.ActiveSet.SHAD[4][i] = 15;
                                break;
                        }
                    }
                    if (value == 1)
                    {
                        if ((i == 4) || (i == 7))
                        {
                            GlobalFunction.ActiveSet.SHAD[4][i] = 15;
                        }
                    }
                    if (value == 2)
                    {
                        if ((i == 2) || (i == 6))
                        {
                            GlobalFunction.ActiveSet.SHAD[4][i] = 15;
                        }
                    }
                    // Angle to the middle of house digBalaHouse + 1, folded to the range 0 to 180
                    // and divided by 3, so row 5 falls between 0 and 60.
                    amount = Modulo(GlobalFunction.ActiveSet.PlanetDegree[i] - houses.BhavaMiddle[(byte) (digBalaHouse[i] + 1)], 360d);
                    if (amount > 180)
                    {
                        amount = 360 - amount;
                    }
                    GlobalFunction.ActiveSet.SHAD[5][i] = amount/3;
                    i = (byte) (i + 1);
                }
                // Time is turned into degrees at 15 per hour and folded to 0..180. For example, an
                // Modulo result of 15 gives 225, which folds to 135, so day scores 45 and night
                // scores 15.
                hourAngle = Modulo(localTime + equationOfTime, 24d)*15;
                if (hourAngle > 180)
                {
                    hourAngle = 360 - hourAngle;
                }
                // dayPower and nightPower always add up to 60. Column 4 gets the full 60 whatever
                // the time.
                dayPower = hourAngle/3;
                nightPower = 60 - dayPower;
                GlobalFunction.ActiveSet.SHAD[6][4] = 60;
                GlobalFunction.ActiveSet.SHAD[6][1] = dayPower;
                GlobalFunction.ActiveSet.SHAD[6][5] = dayPower;
                GlobalFunction.ActiveSet.SHAD[6][6] = dayPower;
                GlobalFunction.ActiveSet.SHAD[6][2] = nightPower;
                GlobalFunction.ActiveSet.SHAD[6][3] = nightPower;
                GlobalFunction.ActiveSet.SHAD[6][7] = nightPower;
                // The Sun-minus-Moon elongation decides malefic[2]. The flag is cleared when the
                // elongation is at least 90 and below 270. For example, 100 clears it.
                delta = Modulo(GlobalFunction.ActiveSet.PlanetDegree[1] - GlobalFunction.ActiveSet.PlanetDegree[2], 360d);
                malefic[2] = 1;
                if ((delta >= 90) && (delta < 270))
                {
                    malefic[2] = 0;
                }
                // malefic[4] becomes 1 when any flagged planet shares column 4's rasi. This check
                // must follow the malefic[2] update, because it reads the new value.
                malefic[4] = 0;
                delta = rasiIndex[4];
                i = 1;
                while (i <= 7)
                {
                    if (malefic[i] != 0)
                    {
                        if (delta == rasiIndex[i])
                        {
                            malefic[4] = 1;
                        }
                    }
                    i = (byte) (i + 1);
                }
                // The Moon-minus-Sun elongation over 3 falls between 0 and 120, and is folded to
                // the range 0 to 60. For example, 240 gives 80, which folds to 40, with value 20.
                // Column 2 is doubled, and the malefic flags choose whether columns 2 and 4 take
                // amount or value.
                amount = Modulo(GlobalFunction.ActiveSet.PlanetDegree[2] - GlobalFunction.ActiveSet.PlanetDegree[1], 360d)/3;
                if (amount > 60)
                {
                    amount = 120 - amount;
                }
                value = 60 - amount;
                GlobalFunction.ActiveSet.SHAD[7][1] = value;
                GlobalFunction.ActiveSet.SHAD[7][3] = value;
                GlobalFunction.ActiveSet.SHAD[7][7] = value;
                GlobalFunction.ActiveSet.SHAD[7][5] = amount;
                GlobalFunction.ActiveSet.SHAD[7][6] = amount;
                if (malefic[2] == 0)
                {
                    GlobalFunction.ActiveSet.SHAD[7][2] = 2*amount;
                }
                else
                {
                    GlobalFunction.ActiveSet.SHAD[7][2] = 2*value;
                }
                if (malefic[4] == 0)
                {
                    GlobalFunction.ActiveSet.SHAD[7][4] = amount;
                }
                else
                {
                    GlobalFunction.ActiveSet.SHAD[7][4] = value;
                }
                // delta is one third of the daytime length. A time before sunrise is moved a day
                // later. Daytime picks parts 1 to 3, otherwise parts start at 4. For example, with
                // sunrise 6 and sunset 18, time 10 gives floor(4 / 4 + 1) = 2, so column
                // periodLord[2] = 1 gets 60; time 20 gives floor(2 / 4 + 4) = 4, so column 2 gets
                // 60.
                GlobalFunction.ActiveSet.SHAD[8][5] = 60;
                delta = (sunset - sunrise)/3;
                score = localTime;
                flag = localTime < sunrise;
                if (flag)
                {
                    score = score + 24;
                }
                flag = score < sunset;
                if (flag)
                {
                    i = (byte) Math.Floor((score - sunrise)/delta + 1);
                }
                if (score >= sunset)
                {
                    i = (byte) Math.Floor((score - sunset)/(8 - delta) + 4);
                }
                GlobalFunction.ActiveSet.SHAD[8][periodLord[i]] = 60;
                // Rows 9, 10 and 11 count blocks of 360, 30 and 1 days from dayCount minus the
                // sunrise fraction. Each count is scaled, offset and reduced mod 7, then plus 1
                // picks one column.
                score = Math.Floor((dayCount - sunrise/24 + 321)/360);
                score = Modulo(score*3 + 3, 7d);
                GlobalFunction.ActiveSet.SHAD[9][(byte) (score + 1)] = 15;
                score = Math.Floor((dayCount - sunrise/24 + 21)/30);
                score = Modulo(score*2 + 2, 7d);
                GlobalFunction.ActiveSet.SHAD[10][(byte) (score + 1)] = 30;
                score = Modulo(Math.Floor(dayCount - sunrise/24) + 1, 7d);
                GlobalFunction.ActiveSet.SHAD[11][(byte) (score + 1)] = 45;
                // Row 12 adds five times the whole hours since sunrise to the day count, then maps
                // the result mod 7 onto a column from 1 to 7.
                delta = Math.Floor(Modulo(localTime - sunrise, 24d));
                delta = Math.Floor(dayCount - sunrise/24 + delta*5);
                delta = Modulo(delta + 1, 7d) + 1;
                GlobalFunction.ActiveSet.SHAD[12][(byte) delta] = 60;
                i = 1;
                while (i <= 7)
                {
                    // Sine of the longitude plus Dayan, in radians. Most columns score (1 + sin) ×
                    // 30. Columns 2 and 7 use (1 − sin), column 4 uses |sin|, and column 1 is
                    // doubled. For example, a sum of 90 gives 60 for column 3, 0 for column 2 and
                    // 120 for column 1.
                    amount = (GlobalFunction.ActiveSet.PlanetDegree[i] + GlobalFunction.ActiveSet.Dayan)*3.1415927/180;
                    amount = Math.Sin(amount);
                    GlobalFunction.ActiveSet.SHAD[13][i] = (1 + amount)*30;
                    if ((i == 2) || (i == 7))
                    {
                        GlobalFunction.ActiveSet.SHAD[13][i] = (1 - amount)*30;
                    }
                    if (i == 4)
                    {
                        GlobalFunction.ActiveSet.SHAD[13][i] = (1 + Math.Abs(amount))*30;
                    }
                    if (i == 1)
                    {
                        GlobalFunction.ActiveSet.SHAD[13][i] = 2*GlobalFunction.ActiveSet.SHAD[13][i];
                    }
                    i = (byte) (i + 1);
                }
                // Totals rows 0 to 13 per planet. Row 14 reads these totals, so this must run
                // after row 13 and before row 14.
                i = 1;
                while (i <= 7)
                {
                    accumulated[i] = 0;
                    j = 0;
                    while (j <= 13)
                    {
                        accumulated[i] = GlobalFunction.ActiveSet.SHAD[j][i] + accumulated[i];
                        j = (byte) (j + 1);
                    }
                    i = (byte) (i + 1);
                }
                // For each pair among columns 3 to 7 within one degree of each other, including
                // pairs across 0/360, the totals gap divided by the diskDiameter gap is moved
                // between them. The planet with the smaller longitude gains it, and the other
                // loses the same amount.
                i = 3;
                while (i <= 6)
                {
                    j = (byte) (i + 1);
                    while (j <= 7)
                    {
                        score = Math.Abs(GlobalFunction.ActiveSet.PlanetDegree[i] - GlobalFunction.ActiveSet.PlanetDegree[j]);
                        if ((score < 1) || (score > 359))
                        {
                            score = Math.Abs(accumulated[i] - accumulated[j]);
                            spread = Math.Abs(diskDiameter[i] - diskDiameter[j]);
                            share = score/spread;
                            if (GlobalFunction.ActiveSet.PlanetDegree[j] < GlobalFunction.ActiveSet.PlanetDegree[i])
                            {
                                GlobalFunction.ActiveSet.SHAD[14][i] = GlobalFunction.ActiveSet.SHAD[14][i] - share;
                                GlobalFunction.ActiveSet.SHAD[14][j] = GlobalFunction.ActiveSet.SHAD[14][j] + share;
                            }
                            else
                            {
                                GlobalFunction.ActiveSet.SHAD[14][i] = GlobalFunction.ActiveSet.SHAD[14][i] + share;
                                GlobalFunction.ActiveSet.SHAD[14][j] = GlobalFunction.ActiveSet.SHAD[14][j] - share;
                            }
                        }
                        j = (byte) (j + 1);
                    }
                    i = (byte) (i + 1);
                }
                // Shifts the day count by a fixed amount plus a longitude fraction. The i += 2
                // loop then fills linear longitudes for slots 1, 3, 5 and 7 only.
                score = dayCount + 29218;
                spread = (longitude + 76)/360;
                score = score + spread;
                i = 1;
                while (i <= 7)
                {
                    accumulated[i] = Modulo(epochLongitude[i] + meanMotion[i]*score/100, 360d);
                    i = (byte) (i + 2);
                }
                // Slots 4 and 6 take slot 1's value in accumulated, while slots 3, 5 and 7 take it
                // in reference. The remaining reference slots get their own linear longitudes, so
                // each of columns 3 to 7 has both terms.
                accumulated[4] = accumulated[1];
                accumulated[6] = accumulated[1];
                reference[3] = accumulated[1];
                reference[5] = accumulated[1];
                reference[7] = accumulated[1];
                reference[4] = Modulo(epochLongitude[4] + meanMotion[4]*score/100, 360d);
                reference[6] = Modulo(epochLongitude[6] + meanMotion[6]*score/100, 360d);
                i = 3;
                while (i <= 7)
                {
                    // Row 15 takes reference minus the mean of accumulated and the true degree,
                    // divides by 3, reduces mod 120 and folds to the range 0 to 60. For example, a
                    // mod result of 90 folds to 30.
                    GlobalFunction.ActiveSet.SHAD[15][i] = Modulo((reference[i] - (accumulated[i] + GlobalFunction.ActiveSet.PlanetDegree[i])/2)/3, 120d);
                    if (GlobalFunction.ActiveSet.SHAD[15][i] > 60)
                    {
                        GlobalFunction.ActiveSet.SHAD[15][i] = 120 - GlobalFunction.ActiveSet.SHAD[15][i];
                    }
                    i = (byte) (i + 1);
                }
                // Fixed per-planet values for row 16.
                GlobalFunction.ActiveSet.SHAD[16][1] = 60;
                GlobalFunction.ActiveSet.SHAD[16][2] = 51.43;
                GlobalFunction.ActiveSet.SHAD[16][3] = 17.14;
                GlobalFunction.ActiveSet.SHAD[16][4] = 25.7;
                GlobalFunction.ActiveSet.SHAD[16][5] = 34.28;
                GlobalFunction.ActiveSet.SHAD[16][6] = 42.85;
                GlobalFunction.ActiveSet.SHAD[16][7] = 8.57;
                // Row 17 scores every ordered pair, including a planet with itself, where delta 0
                // scores 0. The score rises from 0 to 15 between 30 and 60 degrees, reaches 45 at
                // 90 and drops to 30 at 120. It falls to 0 at 150, rises to 60 at 180 and falls to
                // 0 at 300. Columns 7, 5 and 3 get extra points in their own ranges. Scores from
                // malefic planets are negated. For example, delta 90 with j = 7 gives 45 + 45,
                // which adds 22.5.
                i = 1;
                while (i <= 7)
                {
                    j = 1;
                    while (j <= 7)
                    {
                        delta = Modulo(GlobalFunction.ActiveSet.PlanetDegree[i] - GlobalFunction.ActiveSet.PlanetDegree[j], 360d);
                        flag = true;
                        score = 0;
                        if ((delta > 30) && (delta <= 60))
                        {
                            score = (delta - 30)/2;
                        }
                        if ((delta > 60) && (delta <= 90))
                        {
                            score = delta - 60 + 15;
                        }
                        if ((delta > 90) && (delta <= 120))
                        {
                            score = (120 - delta)/2 + 30;
                        }
                        if ((delta > 120) && (delta <= 150))
                        {
                            score = 150 - delta;
                        }
                        if ((delta > 150) && (delta <= 180))
                        {
                            score = (delta - 150)*2;
                        }
                        if ((delta > 180) && (delta <= 300))
                        {
                            score = (300 - delta)/2;
                        }
                        if (j == 7)
                        {
                            if ((delta > 60) && (delta <= 90) || ((delta > 270) && (delta <= 300)))
                            {
                                score = score + 45;
                            }
                        }
                        if (j == 5)
                        {
                            if ((delta > 120) && (delta <= 150) || ((delta > 240) && (delta <= 270)))
                            {
                                score = score + 30;
                            }
                        }
                        if (j == 3)
                        {
                            if ((delta > 90) && (delta <= 120) || ((delta > 210) && (delta <= 240)))
                            {
                                score = score + 15;
                            }
                        }
                        if (malefic[j] == 1)
                        {
                            score = -score;
                        }
                        if (flag)
                        {
                            GlobalFunction.ActiveSet.SHAD[17][i] = GlobalFunction.ActiveSet.SHAD[17][i] + (score/4);
                        }
                        j = (byte) (j + 1);
                    }
                    i = (byte) (i + 1);
                }
                // Row 18 sums rows 0 to 17 for each column and leaves out the fixed row 20.
                j = 1;
                while (j <= 7)
                {
                    i = 0;
                    while (i <= 17)
                    {
                        GlobalFunction.ActiveSet.SHAD[18][j] = GlobalFunction.ActiveSet.SHAD[i][j] + GlobalFunction.ActiveSet.SHAD[18][j];
                        i = (byte) (i + 1);
                    }
                    j = (byte) (j + 1);
                }
                i = 1;
                while (i <= 7)
                {
                    // Row 21 divides row 19 by the fixed row 20 values. For example, a row 18
                    // total of 390 gives 6.5, and against 6.5 gives 1.
                    GlobalFunction.ActiveSet.SHAD[19][i] = GlobalFunction.ActiveSet.SHAD[18][i]/60;
                    GlobalFunction.ActiveSet.SHAD[21][i] = GlobalFunction.ActiveSet.SHAD[19][i]/GlobalFunction.ActiveSet.SHAD[20][i];
                    i = (byte) (i + 1);
                }
                // The byte cast truncates the house middle over 30 to a sign from 0 to 11. RLord
                // of that sign plus 1 picks which row 18 total the house inherits. For example, a
                // middle of 95 gives sign 3, which reads RLord(4).
                i = 0;
                while (i <= 11)
                {
                    bhavaSign[i] = (byte) (houses.BhavaMiddle[i + 1]/30);
                    GlobalFunction.ActiveSet.Bhava[0][i] = GlobalFunction.ActiveSet.SHAD[18][RLord((byte) (bhavaSign[i] + 1))];
                    i = (byte) (i + 1);
                }
                // Counts from the sign's bhavaDigSign entry to the house, mod 12, and folds the
                // count to the range 0 to 6. Times 10, it falls between 0 and 60. A middle from
                // 255 up to 285 uses 4 instead. For example, house 0 with target 7 gives 6, which
                // scores 60.
                i = 0;
                while (i <= 11)
                {
                    delta = bhavaDigSign[bhavaSign[i]];
                    if ((houses.BhavaMiddle[i + 1] >= 255) && (houses.BhavaMiddle[i + 1] < 285))
                    {
                        delta = 4;
                    }
                    score = Math.Floor(Modulo(delta - i - 1, 12d));
                    if (score > 6)
                    {
                        score = 12 - score;
                    }
                    GlobalFunction.ActiveSet.Bhava[1][i] = score*10;
                    i = (byte) (i + 1);
                }
                // With flag false, every planet's aspect score on a house middle goes to Bhava row
                // 2. Column 4's score is made positive, and columns 4 and 5 keep their full score
                // while the others are quartered. Row 3 is cleared here so that it can later be
                // summed with +=.
                flag = false;
                i = 0;
                while (i <= 11)
                {
                    GlobalFunction.ActiveSet.Bhava[2][i] = 0;
                    GlobalFunction.ActiveSet.Bhava[3][i] = 0;
                    j = 1;
                    while (j <= 7)
                    {
                        delta = Modulo(houses.BhavaMiddle[i + 1] - GlobalFunction.ActiveSet.PlanetDegree[j], 360d);
                        score = 0;
                        if ((delta > 30) && (delta <= 60))
                        {
                            score = (delta - 30)/2;
                        }
                        if ((delta > 60) && (delta <= 90))
                        {
                            score = delta - 60 + 15;
                        }
                        if ((delta > 90) && (delta <= 120))
                        {
                            score = (120 - delta)/2 + 30;
                        }
                        if ((delta > 120) && (delta <= 150))
                        {
                            score = 150 - delta;
                        }
                        if ((delta > 150) && (delta <= 180))
                        {
                            score = (delta - 150)*2;
                        }
                        if ((delta > 180) && (delta <= 300))
                        {
                            score = (300 - delta)/2;
                        }
                        if (j == 7)
                        {
                            if ((delta > 60) && (delta <= 90) || ((delta > 270) && (delta <= 300)))
                            {
                                score = score + 45;
                            }
                        }
                        if (j == 5)
                        {
                            if ((delta > 120) && (delta <= 150) || ((delta > 240) && (delta <= 270)))
                            {
                                score = score + 30;
                            }
                        }
                        if (j == 3)
                        {
                            if ((delta > 90) && (delta <= 120) || ((delta > 210) && (delta <= 240)))
                            {
                                score = score + 15;
                            }
                        }
                        if (malefic[j] == 1)
                        {
                            score = -score;
                        }
                        if (flag)
                        {
                            GlobalFunction.ActiveSet.SHAD[17][i] = GlobalFunction.ActiveSet.SHAD[17][i] + (score/4);
                        }
                        else
                        {
                            if (j == 4)
                            {
                                score = Math.Abs(score);
                            }
                            if ((j != 4) && (j != 5))
                            {
                                score = score/4;
                            }
                            GlobalFunction.ActiveSet.Bhava[2][i] = GlobalFunction.ActiveSet.Bhava[2][i] + score;
                        }
                        j = (byte) (j + 1);
                    }
                    i = (byte) (i + 1);
                }
                i = 1;
                while (i <= 7)
                {
                    GlobalFunction.ActiveSet.SHAD[19][i] = GlobalFunction.ActiveSet.SHAD[18][i]/60;
                    i = (byte) (i + 1);
                }
                // Ranks row 21 into row 22. A descending exchange sort is applied to a copy, and
                // each column takes 1 plus the position of its value. For example, values 2, 5 and
                // 3 sort to 5, 3, 2 and give ranks 3, 1 and 2. When values tie, every tied column
                // takes the last matching position.
                i = 0;
                while (i < 7)
                {
                    ranking[i] = GlobalFunction.ActiveSet.SHAD[21][i + 1];
                    i = (byte) (i + 1);
                }
                i = 0;
                while (i < 7)
                {
                    j = (byte) (i + 1);
                    while (j < 7)
                    {
                        if (ranking[i] < ranking[j])
                        {
                            temp = ranking[i];
                            ranking[i] = ranking[j];
                            ranking[j] = temp;
                        }
                        j = (byte) (j + 1);
                    }
                    i = (byte) (i + 1);
                }
                i = 0;
                while (i < 7)
                {
                    j = 0;
                    while (j < 7)
                    {
                        if ((GlobalFunction.ActiveSet.SHAD[21][i + 1] == ranking[j]))
                        {
                            GlobalFunction.ActiveSet.SHAD[22][i + 1] = j + 1;
                        }
                        j = (byte) (j + 1);
                    }
                    i = (byte) (i + 1);
                }
                // Sun and Moon replace row 15 in the row 23 and row 24 products. Each uses an
                // angle folded to the range 0 to 180 and divided by 3, so it falls between 0 and
                // 60.
                amount = Modulo((90 + GlobalFunction.ActiveSet.PlanetDegree[1] + GlobalFunction.ActiveSet.Dayan), 360d);
                if (amount > 180)
                {
                    amount = 360 - amount;
                }
                sunMotion = amount/3;
                amount = Modulo(GlobalFunction.ActiveSet.PlanetDegree[2] - GlobalFunction.ActiveSet.PlanetDegree[1], 360d);
                if (amount > 180)
                {
                    amount = 360 - amount;
                }
                moonMotion = amount/3;
                i = 1;
                while (i <= 7)
                {
                    temp = GlobalFunction.ActiveSet.SHAD[15][i];
                    switch (i)
                    {
                        case 1:
                            temp = sunMotion;
                            break;
                        case 2:
                            temp = moonMotion;
                            break;
                    }
                    // Row 23 is the geometric mean of row 0 and temp. Row 24 is the geometric mean
                    // of their distances from 60, made positive before the square root. For
                    // example, 40 and 10 give 20, then 20 × 50 = 1000 gives about 31.6.
                    amount = Math.Sqrt(GlobalFunction.ActiveSet.SHAD[0][i]*temp);
                    GlobalFunction.ActiveSet.SHAD[23][i] = amount;
                    amount = ((60 - (GlobalFunction.ActiveSet.SHAD[0][i]))*(60 - temp));
                    if (amount < 0)
                    {
                        amount = -amount;
                    }
                    GlobalFunction.ActiveSet.SHAD[24][i] = Math.Sqrt(amount);
                    i = (byte) (i + 1);
                }
                // Bhava row 3 adds rows 0 to 2, which must all be complete before this runs.
                j = 0;
                while (j <= 11)
                {
                    i = 0;
                    while (i <= 2)
                    {
                        GlobalFunction.ActiveSet.Bhava[3][j] = GlobalFunction.ActiveSet.Bhava[i][j] + GlobalFunction.ActiveSet.Bhava[3][j];
                        i = (byte) (i + 1);
                    }
                    j = (byte) (j + 1);
                }
                i = 0;
                while (i <= 11)
                {
                    GlobalFunction.ActiveSet.Bhava[4][i] = GlobalFunction.ActiveSet.Bhava[3][i]/60;
                    i = (byte) (i + 1);
                }
                // Ranks Bhava row 3 into row 5 in the same way as the planet ranking, over twelve
                // houses. When scores tie, every tied house gets the last matching position.
                i = 0;
                while (i < 12)
                {
                    ranking[i] = GlobalFunction.ActiveSet.Bhava[3][i];
                    i = (byte) (i + 1);
                }
                i = 0;
                while (i < 12)
                {
                    j = (byte) (i + 1);
                    while (j < 12)
                    {
                        if (ranking[i] < ranking[j])
                        {
                            temp = ranking[i];
                            ranking[i] = ranking[j];
                            ranking[j] = temp;
                        }
                        j = (byte) (j + 1);
                    }
                    i = (byte) (i + 1);
                }
                i = 0;
                while (i < 12)
                {
                    j = 0;
                    while (j < 12)
                    {
                        if ((GlobalFunction.ActiveSet.Bhava[3][i] == ranking[j]))
                        {
                            GlobalFunction.ActiveSet.Bhava[5][i] = j + 1;
                        }
                        j = (byte) (j + 1);
                    }
                    i = (byte) (i + 1);
                }
                // Set only when every step above finishes without throwing.
                GlobalFunction.ActiveSet.StrengthsCalculated = true;
            }
            catch (System.Exception)
            {
            }
        }
    }
}

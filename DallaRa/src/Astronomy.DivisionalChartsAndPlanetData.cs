/*
 * Derives chart data for GlobalFunction.ActiveSet: degrees per body from the Swiss Ephemeris
 * wrapper, sign and lunar-mansion numbers, retrograde and combustion flags, sixteen rows of
 * divisional sign numbers, and four 9-by-9 friendship tables. The ephemeris methods loop over
 * indices 0 to 12 and take index 0 from the house calculation's ascmc[0]. When geoFlag is 1 they
 * also subtract an ayanamsa plus nutation from every entry. BuildShodashCharts and
 * BuildFriendshipTables read ActiveSet.Rasi and PlanetDegree, so those must be filled first; each
 * sets a Built flag when it finishes. The Call methods run SetAstroData before reading ActiveSet
 * degrees, latitudes, speeds and Dayan, and treat index 1 as the reference body the code calls the
 * sun. All methods but CalcForecastDeg and ComputeCombustion catch their own exceptions and hand
 * back whatever they had written by then.
 */
using System;

namespace DallaRa
{
    public partial class Astronomy
    {
        /// <summary>
        /// Fills ChartMatrix with sixteen rows of sign numbers, one row per division, for planet
        /// indices 0 to 9, then sets ShodashChartsBuilt. It reads ActiveSet.Rasi and PlanetDegree at indices 0 to
        /// 12.
        /// </summary>
        internal bool BuildShodashCharts()
        {
            try
            {
                // A fresh 16 by 10 matrix of zeros replaces any earlier one before anything is
                // computed. Rows are divisions in the order set by the copy loop below, and
                // columns are body indices 0 to 9.
                GlobalFunction.ActiveSet.ChartMatrix = new byte[16][];
                {
                    int cte;
                    cte = 0;
                    while ((cte < GlobalFunction.ActiveSet.ChartMatrix.Length))
                    {
                        GlobalFunction.ActiveSet.ChartMatrix[cte] = new byte[10];
                        cte += 1;
                    }
                }
                short loop;
                short part;
                double Diff;
                int ci;
                int bi;
                // Each dN array receives a sign number for every index 0 to 12, although the copy
                // into ChartMatrix reads only indices 0 to 9.
                byte[] d1 = new byte[(13 + 0)];
                byte[] d2 = new byte[(13 + 0)];
                byte[] d3 = new byte[(13 + 0)];
                byte[] d4 = new byte[(13 + 0)];
                byte[] d5 = new byte[(13 + 0)];
                byte[] d6 = new byte[(13 + 0)];
                byte[] d7 = new byte[(13 + 0)];
                byte[] d8 = new byte[(13 + 0)];
                byte[] d9 = new byte[(13 + 0)];
                byte[] d10 = new byte[(13 + 0)];
                byte[] d11 = new byte[(13 + 0)];
                byte[] d12 = new byte[(13 + 0)];
                byte[] d16 = new byte[(13 + 0)];
                byte[] d20 = new byte[(13 + 0)];
                byte[] d24 = new byte[(13 + 0)];
                byte[] d27 = new byte[(13 + 0)];
                byte[] d30 = new byte[(13 + 0)];
                byte[] d40 = new byte[(13 + 0)];
                byte[] d45 = new byte[(13 + 0)];
                byte[] d60 = new byte[(13 + 0)];
                loop = 0;
                for (; loop <= 12; loop++)
                {
                    // Diff is the degree within the sign and ci the zero-based sign taken from
                    // Rasi, not from the degree. So Rasi must already hold 1 to 12 and agree with
                    // PlanetDegree, or the ci-based divisions disagree with the degree-based ones.
                    Diff = Modulo(GlobalFunction.ActiveSet.PlanetDegree[loop], 30.0);
                    ci = (GlobalFunction.ActiveSet.Rasi[loop] - 1);
                    d1[loop] = (byte)((ci + 1));
                    // The subtraction takes away a whole multiple of 60° chosen so that the value
                    // before the final division lies in 0 up to 60, and the byte cast then
                    // truncates, so the result is always 4 or 5. For 100°: floor(145 / 60) = 2, so
                    // 100 − 120 + 45 = 25, 25 / 30 + 4 = 4.83, which gives 4. For 10°: 55 / 30 + 4
                    // = 5.83, which gives 5.
                    d2[loop] = (byte)((((GlobalFunction.ActiveSet.PlanetDegree[loop] - ((int)((GlobalFunction.ActiveSet.PlanetDegree[loop] + 45.0) / 60.0) * 60)) + 45.0) / 30.0) + 4.0);
                    // Each 10° step moves 4 signs. Diff 15 with ci 0 gives 0 + 4 × 1 = 4 before
                    // Modulo and the +1.
                    d3[loop] = (byte)((Modulo(((double)((ci + (4 * ((int)((Diff / 10.0))))))), 12.0) + 1.0));
                    // Quarters of a sign are 7.5° wide, and each quarter moves three signs from
                    // ci. Diff 20 with ci 1 gives floor(80 / 30) = 2, so 1 + 3 × 2 = 7 before
                    // Modulo and the +1.
                    d4[loop] = (byte)((Modulo(((double)((ci + (3 * ((int)(((Diff * 4.0) / 30.0))))))), 12.0) + 1.0));
                    d5[loop] = (byte)((Modulo(((double)(((((int)(((Diff * 5.0) / 30.0)))) + (((ci % 2) == 0) ? 6 : 1)))), 12.0) + 1.0));
                    d6[loop] = (byte)((Modulo(((double)(((int)((GlobalFunction.ActiveSet.PlanetDegree[loop] * 6.0) / 30.0)))), 12.0) + 1.0));
                    d7[loop] = (byte)((Modulo(((double)(((int)((GlobalFunction.ActiveSet.PlanetDegree[loop] * 7.0) / 30.0)))), 12.0) + 1.0));
                    d8[loop] = (byte)((Modulo(((double)(((int)((GlobalFunction.ActiveSet.PlanetDegree[loop] * 8.0) / 30.0)))), 12.0) + 1.0));
                    // This counts ninths of a sign, 3°20' each, from 0° of the zodiac: 100° gives
                    // floor(900 / 30) = 30 before Modulo and the +1. d7, d16, d20 and d27 follow the
                    // same pattern with their own factor.
                    d9[loop] = (byte)((Modulo(((double)(((int)((GlobalFunction.ActiveSet.PlanetDegree[loop] * 9.0) / 30.0)))), 12.0) + 1.0));
                    // The part is a 3° slice of the sign. Odd ci adds 8 on top of ci, and even ci
                    // adds only ci. Diff 7 with ci 1 gives floor(70 / 30) = 2, so 2 + 8 + 1 = 11
                    // before Modulo and the +1.
                    d10[loop] = (byte)((Modulo(((double)(((((int)(((Diff * 10.0) / 30.0)))) + ((ci % 2) * 8)) + ci)), 12.0) + 1.0));
                    d11[loop] = (byte)((Modulo(((double)(((int)((GlobalFunction.ActiveSet.PlanetDegree[loop] * 11.0) / 30.0)))), 12.0) + 1.0));
                    // Twelfths of a sign are 2.5° wide and count on from ci itself. Diff 10 with
                    // ci 3 gives floor(120 / 30) = 4, so 3 + 4 = 7 before Modulo and the +1.
                    d12[loop] = (byte)((Modulo(((double)((ci + (int)(((Diff * 12.0) / 30.0))))), 12.0) + 1.0));
                    d16[loop] = (byte)((Modulo(((double)(((int)((GlobalFunction.ActiveSet.PlanetDegree[loop] * 16.0) / 30.0)))), 12.0) + 1.0));
                    d20[loop] = (byte)((Modulo(((double)(((int)((GlobalFunction.ActiveSet.PlanetDegree[loop] * 20.0) / 30.0)))), 12.0) + 1.0));
                    // The 24 parts are 1.25° wide. They start from a fixed 4 for even ci and 3 for
                    // odd ci rather than from ci, so the result ignores which even or odd sign the
                    // body is in. Diff 10 with ci 0 gives 8 + 4 = 12 before Modulo and the +1.
                    d24[loop] = (byte)((Modulo(((double)(((((int)(((Diff * 24.0) / 30.0)))) + (((ci % 2) == 0) ? 4 : 3)))), 12.0) + 1.0));
                    d27[loop] = (byte)((Modulo(((double)(((int)((GlobalFunction.ActiveSet.PlanetDegree[loop] * 27.0) / 30.0)))), 12.0) + 1.0));
                    // The d30 bands do not go through Modulo; each names a sign number directly. Even
                    // ci uses band widths 5, 5, 8, 7, 5 and odd ci the reverse, 5, 7, 8, 5, 5. A
                    // Diff exactly on a band edge falls into the later band, so these bands treat
                    // Diff as a degree within the sign, from 0 up to 30.
                    if (((ci % 2) == 0))
                    {
                        if ((Diff < 5.0))
                        {
                            bi = 1;
                        }
                        else if ((Diff < 10.0))
                        {
                            bi = 11;
                        }
                        else if ((Diff < 18.0))
                        {
                            bi = 9;
                        }
                        else if ((Diff < 25.0))
                        {
                            bi = 3;
                        }
                        else
                        {
                            bi = 7;
                        }
                    }
                    else if ((Diff < 5.0))
                    {
                        bi = 2;
                    }
                    else if ((Diff < 12.0))
                    {
                        bi = 6;
                    }
                    else if ((Diff < 20.0))
                    {
                        bi = 12;
                    }
                    else if ((Diff < 25.0))
                    {
                        bi = 10;
                    }
                    else
                    {
                        bi = 8;
                    }

                    d30[loop] = (byte)(bi);
                    // d40 parts are 0.75° wide and start at 0 for even ci or 6 for odd ci. d45
                    // parts are 2/3° wide and start at 0, 4 or 8 depending on ci % 3. Diff 10 with
                    // ci 4 gives floor(400 / 30) + 0 = 13 for d40 and floor(450 / 30) + (4 % 3) ×
                    // 4 = 15 + 4 = 19 for d45, both before Modulo and the +1.
                    d40[loop] = (byte)((Modulo(((double)(((((int)(((Diff * 40.0) / 30.0)))) + (((ci % 2) == 0) ? 0 : 6)))), 12.0) + 1.0));
                    d45[loop] = (byte)((Modulo(((double)(((((int)(((Diff * 45.0) / 30.0)))) + ((ci % 3) * 4)))), 12.0) + 1.0));
                    // The 60 parts are half a degree each, counted on from ci. Diff 12.25 with ci
                    // 2 gives floor(24.5) = 24, so 2 + 24 = 26 before Modulo and the +1.
                    d60[loop] = (byte)((Modulo(((double)((ci + (int)((Diff * 2.0))))), 12.0) + 1.0));
                }

                part = 0;
                // Rows 0 to 15 receive, in order, d1, d2, d3, d4, d7, d9, d10, d12, d16, d20, d24,
                // d27, d30, d40, d45 and d60; exactly one test matches each pass of part.
                // CallSaptaVargaCalc reads rows by these positions, so reordering the tests
                // changes what it returns.
                for (; part <= 15; part++)
                {
                    // Only indices 0 to 9 are copied, so the values computed for indices 10 to 12
                    // go no further than the local arrays.
                    for (loop = 0; loop <= 9; loop++)
                    {
                        if ((part == 0))
                        {
                            GlobalFunction.ActiveSet.ChartMatrix[part][loop] = d1[loop];
                        }

                        if ((part == 1))
                        {
                            GlobalFunction.ActiveSet.ChartMatrix[part][loop] = d2[loop];
                        }

                        if ((part == 2))
                        {
                            GlobalFunction.ActiveSet.ChartMatrix[part][loop] = d3[loop];
                        }

                        if ((part == 3))
                        {
                            GlobalFunction.ActiveSet.ChartMatrix[part][loop] = d4[loop];
                        }

                        if ((part == 4))
                        {
                            GlobalFunction.ActiveSet.ChartMatrix[part][loop] = d7[loop];
                        }

                        if ((part == 5))
                        {
                            GlobalFunction.ActiveSet.ChartMatrix[part][loop] = d9[loop];
                        }

                        if ((part == 6))
                        {
                            GlobalFunction.ActiveSet.ChartMatrix[part][loop] = d10[loop];
                        }

                        if ((part == 7))
                        {
                            GlobalFunction.ActiveSet.ChartMatrix[part][loop] = d12[loop];
                        }

                        if ((part == 8))
                        {
                            GlobalFunction.ActiveSet.ChartMatrix[part][loop] = d16[loop];
                        }

                        if ((part == 9))
                        {
                            GlobalFunction.ActiveSet.ChartMatrix[part][loop] = d20[loop];
                        }

                        if ((part == 10))
                        {
                            GlobalFunction.ActiveSet.ChartMatrix[part][loop] = d24[loop];
                        }

                        if ((part == 11))
                        {
                            GlobalFunction.ActiveSet.ChartMatrix[part][loop] = d27[loop];
                        }

                        if ((part == 12))
                        {
                            GlobalFunction.ActiveSet.ChartMatrix[part][loop] = d30[loop];
                        }

                        if ((part == 13))
                        {
                            GlobalFunction.ActiveSet.ChartMatrix[part][loop] = d40[loop];
                        }

                        if ((part == 14))
                        {
                            GlobalFunction.ActiveSet.ChartMatrix[part][loop] = d45[loop];
                        }

                        if ((part == 15))
                        {
                            GlobalFunction.ActiveSet.ChartMatrix[part][loop] = d60[loop];
                        }
                    }
                }

                // This is reached only when every row was written. A throw above leaves ShodashChartsBuilt
                // unchanged and ChartMatrix partly or wholly zero.
                GlobalFunction.ActiveSet.ShodashChartsBuilt = true;
            }
            catch (Exception ex)
            {
            }

            // The result is true on every path, including after a caught exception, so callers
            // learn whether the charts exist only from ShodashChartsBuilt.
            return true;
        }

        /// <summary>
        /// Builds the permanent, temporary, five-fold and ttklk tables for indices 1 to 9 from a
        /// fixed matrix and the current ActiveSet.Rasi, then sets FriendshipTablesBuilt.
        /// </summary>
        internal void BuildFriendshipTables()
        {
            try
            {
                // Each table is 10 by 10, but every loop below runs from 1 to 9, so row 0 and
                // column 0 of all four tables stay zero.
                GlobalFunction.ActiveSet.FriendFiveFold = new int[10][];
                {
                    int cte;
                    cte = 0;
                    while ((cte < GlobalFunction.ActiveSet.FriendFiveFold.Length))
                    {
                        GlobalFunction.ActiveSet.FriendFiveFold[cte] = new int[10];
                        cte += 1;
                    }
                }

                GlobalFunction.ActiveSet.FriendPermanent = new int[10][];
                {
                    int cte;
                    cte = 0;
                    while ((cte < GlobalFunction.ActiveSet.FriendPermanent.Length))
                    {
                        GlobalFunction.ActiveSet.FriendPermanent[cte] = new int[10];
                        cte += 1;
                    }
                }

                GlobalFunction.ActiveSet.FriendTemporary = new int[10][];
                {
                    int cte;
                    cte = 0;
                    while ((cte < GlobalFunction.ActiveSet.FriendTemporary.Length))
                    {
                        GlobalFunction.ActiveSet.FriendTemporary[cte] = new int[10];
                        cte += 1;
                    }
                }

                GlobalFunction.ActiveSet.ttklk = new int[10][];
                {
                    int cte;
                    cte = 0;
                    while ((cte < GlobalFunction.ActiveSet.ttklk.Length))
                    {
                        GlobalFunction.ActiveSet.ttklk[cte] = new int[10];
                        cte += 1;
                    }
                }

                int first;
                int second;
                int offset;
                int distance;
                int index;
                int signGap;
                // The 81 values form nine rows of nine, one row for each value of first, with 4 on
                // the diagonal and −1, 0 or 1 elsewhere. The nested loops read them strictly in
                // order through index, so the layout must stay row by row.
                int[] permanentData = new int[]
                {
                    4, 1, 1, 0, 1, -1, -1, -1, -1,
                    1, 4, 0, 1, 0, 0, 0, -1, -1,
                    1, 1, 4, -1, 1, 0, 0, -1, 1,
                    1, -1, 0, 4, 0, 1, 0, 0, 0,
                    1, 1, 1, -1, 4, -1, 0, 0, 0,
                    -1, -1, 0, 1, 0, 4, 1, 1, 1,
                    -1, -1, -1, 1, 0, 1, 4, 1, -1,
                    -1, -1, -1, 0, 0, 1, 1, 4, -1,
                    -1, -1, 1, 0, 0, 1, -1, -1, 4
                };
                index = 0;
                first = 1;
                for (; first <= 9; first++)
                {
                    second = 1;
                    for (; second <= 9; second++)
                    {
                        // The store is [second][first], so each nine-value row of permanentData
                        // becomes a column of FriendPermanent. The value at index 9 (first 2,
                        // second 1) lands in FriendPermanent[1][2] and is 1.
                        GlobalFunction.ActiveSet.FriendPermanent[second][first] = permanentData[index];
                        index += 1;
                    }
                }

                first = 1;
                for (; first <= 9; first++)
                {
                    second = 1;
                    for (; second <= 9; second++)
                    {
                        offset = -1;
                        // distance is the plain difference of sign numbers without wrapping, 0 to
                        // 11. Signs 2 and 12 give 10, which counts as near (≥ 9), while signs 2
                        // and 7 give 5 and keep the offset of −1.
                        distance = Math.Abs((GlobalFunction.ActiveSet.Rasi[first] - GlobalFunction.ActiveSet.Rasi[second]));
                        if ((distance <= 3) | (distance >= 9))
                        {
                            offset = 1;
                        }

                        // This test runs after the near test, so bodies in the same sign lose the
                        // +1 they would have from distance 0 ≤ 3 and get −1.
                        if ((distance == 0))
                        {
                            offset = -1;
                        }

                        // The permanent values run from −1 to 4, and the offset adds ±1, so
                        // temporary values run from −2 to 5. Each diagonal entry is 4 − 1 = 3,
                        // because a body is always in its own sign.
                        GlobalFunction.ActiveSet.FriendTemporary[second][first] = GlobalFunction.ActiveSet.FriendPermanent[second][first] + offset;
                    }
                }

                first = 1;
                for (; first <= 9; first++)
                {
                    second = 1;
                    for (; second <= 9; second++)
                    {
                        // signGap counts signs from first to second. Rasi[first] 2 and
                        // Rasi[second] 5 go in as 3, which lands in the 3 branch; Rasi[first] 2
                        // and Rasi[second] 9 go in as 7, which gets 1.
                        signGap = (int)Modulo((GlobalFunction.ActiveSet.Rasi[second] - GlobalFunction.ActiveSet.Rasi[first]), 12.0);
                        if ((first == second))
                        {
                            // The diagonal is tested first, so each body gets 5 for itself
                            // whatever the gap. Unlike the temporary table, this uses the directed
                            // gap from first to second, so ttklk need not be symmetric when signs
                            // differ.
                            GlobalFunction.ActiveSet.ttklk[first][second] = 5;
                        }
                        else if (((signGap == 1) | (signGap == 2) | (signGap == 3) | (signGap == 9) | (signGap == 10) | (signGap == 11)))
                        {
                            GlobalFunction.ActiveSet.ttklk[first][second] = 3;
                        }
                        else
                        {
                            GlobalFunction.ActiveSet.ttklk[first][second] = 1;
                        }
                    }
                }

                second = 1;
                for (; second <= 9; second++)
                {
                    first = 1;
                    for (; first <= 9; first++)
                    {
                        // Adding 2 moves the temporary range −2 to 5 up to 0 to 7. A permanent 1
                        // in signs two apart gets 1 + 1 = 2 temporary and 4 five-fold. The
                        // diagonal always becomes 3 + 2 = 5.
                        GlobalFunction.ActiveSet.FriendFiveFold[first][second] = GlobalFunction.ActiveSet.FriendTemporary[first][second] + 2;
                    }
                }

                // The flag is set only after all four tables are complete. A caught exception
                // leaves it at its prior value while the tables hold partial data.
                GlobalFunction.ActiveSet.FriendshipTablesBuilt = true;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// rasi, nakshatra and nakshatraLord are filled in place and need at least 13 entries.
        /// retro and combust are replaced with new arrays, so the caller's old arrays are not
        /// changed. The returned degrees come before sign division.
        /// </summary>
        internal double[] ComputePlanetAndHouseData(double dayNum, int geoFlag, ref byte[] rasi, ref byte[] nakshatra, ref byte[] nakshatraLord, ref byte[] retro, ref byte[] combust)
        {
            double[] degrees;
            degrees = new double[(13 + 0)];
            double[] cusps;
            cusps = new double[(13 + 0)];
            double[] ascmc;
            ascmc = new double[(13 + 0)];
            double ayanamsa;
            double[][] details;
            // Row 0 is set only for index 0. Rows 1 to 3 copy result[1] to result[3] per body, and
            // later rows 1 and 3 go to ComputeCombustion as latitudes and speeds.
            details = new double[4][];
            {
                int cte;
                cte = 0;
                while ((cte < 4))
                {
                    details[cte] = new double[(13 + 0)];
                    cte += 1;
                }
            }

            double[] result;
            // result starts as a four-value array. After a node call returns null it stays null
            // into the details step just below.
            result = new double[(4 + 0)];
            double[] zenithSun;
            zenithSun = new double[(13 + 0)];
            try
            {
                byte planet;
                planet = 0;
                for (; planet < 13; planet++)
                {
                    if ((planet == 0))
                    {
                        // Index 0 comes from the house calculation, not a body call: ascmc[0]
                        // after swe_houses_ex with the house code that HouseSystemCodes.ahw
                        // returns for the fixed argument. details[0] is not filled by this step.
                        GlobalFunction.SwissEph.swe_houses_ex(ref GlobalFunction.EphemerisInput, (dayNum + GlobalFunction.DayOffset), HouseSystemCodes.ahw(340676760), ref cusps, ref ascmc, geoFlag);
                        degrees[planet] = ascmc[0];
                        details[0][planet] = 0.0;
                    }
                    else
                    {
                        // Indices 8 and 9 use ephemeris body 8 when OptRahu is set, else body 9,
                        // both calling the same body. Index 8 keeps result[0]. Index 9 is the
                        // point opposite, Modulo(result[0] − 180, 360), so 200° gives 20°, except
                        // when geoFlag is 2, where it keeps result[0] unchanged.
                        if (((planet == 8) | (planet == 9)))
                        {
                            if (GlobalFunction.OptRahu)
                            {
                                if ((planet == 8))
                                {
                                    result = GlobalFunction.SwissEph.swissephOther((dayNum + GlobalFunction.DayOffset), 8, geoFlag, ref GlobalFunction.EphemerisInput);
                                    if (result == null)
                                    {
                                        // −1 marks a failed node lookup in this method and in the
                                        // three-argument overload, whereas the two-argument
                                        // CalcPlnDegreeSayan writes 0 in the same case.
                                        degrees[planet] = -1;
                                    }
                                    else
                                    {
                                        degrees[planet] = result[0];
                                    }
                                }
                                else
                                {
                                    result = GlobalFunction.SwissEph.swissephOther((dayNum + GlobalFunction.DayOffset), 8, geoFlag, ref GlobalFunction.EphemerisInput);
                                    if ((geoFlag == 2))
                                    {
                                        if (result == null)
                                        {
                                            degrees[planet] = -1;
                                        }
                                        else
                                        {
                                            degrees[planet] = result[0];
                                        }
                                    }
                                    else if (result == null)
                                    {
                                        degrees[planet] = -1;
                                    }
                                    else
                                    {
                                        degrees[planet] = Modulo((result[0] - 180.0), 360.0);
                                    }
                                }
                            }
                            else if ((planet == 8))
                            {
                                result = GlobalFunction.SwissEph.swissephOther((dayNum + GlobalFunction.DayOffset), 9, geoFlag, ref GlobalFunction.EphemerisInput);
                                if (result == null)
                                {
                                    degrees[planet] = -1;
                                }
                                else
                                {
                                    degrees[planet] = result[0];
                                }
                            }
                            else
                            {
                                result = GlobalFunction.SwissEph.swissephOther((dayNum + GlobalFunction.DayOffset), 9, geoFlag, ref GlobalFunction.EphemerisInput);
                                if ((geoFlag == 2))
                                {
                                    if (result == null)
                                    {
                                        degrees[planet] = -1;
                                    }
                                    else
                                    {
                                        degrees[planet] = result[0];
                                    }
                                }
                                else if (result == null)
                                {
                                    degrees[planet] = -1;
                                }
                                else
                                {
                                    degrees[planet] = Modulo((result[0] - 180.0), 360.0);
                                }
                            }
                        }
                        else
                        {
                            // Every index other than 0, 8 and 9 is passed to the ephemeris as its
                            // own body number, and result is read with no null test, so a null
                            // result here throws and ends the loop through the catch.
                            result = GlobalFunction.SwissEph.swissephOther((dayNum + GlobalFunction.DayOffset), planet, geoFlag, ref GlobalFunction.EphemerisInput);
                            degrees[planet] = result[0];
                        }

                        // Only the node branches can reach this with a null result; for them all
                        // three detail rows get −1.
                        if ((result != null))
                        {
                            details[1][planet] = result[1];
                            details[2][planet] = result[2];
                            details[3][planet] = result[3];
                        }
                        else
                        {
                            details[1][planet] = -1;
                            details[2][planet] = -1;
                            details[3][planet] = -1;
                        }
                    }
                }

                // The shift applies to every index, including the ascendant at 0. The amount is
                // taken for GlobalFunction.ActiveSet.DayNum, not for the dayNum argument, so the
                // two must match for the shift to suit this date.
                if ((geoFlag == 1))
                {
                    ayanamsa = (CalcAyanamsa(GlobalFunction.ActiveSet.DayNum) + CalcNutation(GlobalFunction.ActiveSet.DayNum));
                    int i;
                    for (i = 0; (i < degrees.Length); i++)
                    {
                        degrees[i] = Modulo((degrees[i] - ayanamsa), 360.0);
                    }
                }

                byte index;
                index = 0;
                for (; index < 13; index++)
                {
                    // Signs are 30° wide and lunar mansions 40/3° (13°20') wide, both numbered
                    // from 1. For 100°: floor(100 / 30) + 1 = 4, and floor(300 / 40) + 1 =
                    // floor(7.5) + 1 = 8.
                    rasi[index] = (byte)((Math.Floor((degrees[index] / 30.0)) + 1.0));
                    nakshatra[index] = (byte)((Math.Floor(((degrees[index] * 3) / 40.0)) + 1.0));
                    // Mansion numbers are reduced into a nine-step cycle before nLord is called.
                    // Mansion 8 goes in as Modulo(7, 9) + 1, and mansion 20 as Modulo(19, 9) + 1.
                    nakshatraLord[index] = nLord(((int)Modulo(nakshatra[index] - 1, 9.0) + 1));
                }

                // Retrograde flags come from a separate speed call to the ephemeris, not from
                // details. Combustion takes the degrees after any ayanamsa shift, with details
                // rows 1 and 3.
                retro = ComputeRetrogradeFlags(dayNum, geoFlag);
                combust = ComputeCombustion(degrees, details[1], details[3], ref zenithSun);
            }
            catch (Exception ex)
            {
            }

            // After a caught exception the degrees written so far come back, with zeros for
            // indices the loop had not reached.
            return degrees;
        }

        /// <summary>
        /// Computes the same per-index degrees as ComputePlanetAndHouseData, with the same node
        /// handling and geoFlag 1 shift, but keeps no details and fills no sign or flag arrays.
        /// </summary>
        public double[] CalcPlnDegreeSayan(double DayNum, int geoFlag)
        {
            double[] degrees;
            degrees = new double[(13 + 0)];
            double[] cusps;
            cusps = new double[(13 + 0)];
            double[] ascmc;
            ascmc = new double[(13 + 0)];
            double ayanamsa;
            double[] result;
            result = new double[(4 + 0)];
            try
            {
                byte planet;
                planet = 0;
                for (; planet < 13; planet++)
                {
                    if ((planet == 0))
                    {
                        GlobalFunction.SwissEph.swe_houses_ex(ref GlobalFunction.EphemerisInput, (DayNum + GlobalFunction.DayOffset), HouseSystemCodes.ahw(340676760), ref cusps, ref ascmc, geoFlag);
                        degrees[planet] = ascmc[0];
                    }
                    else if (((planet == 8) | (planet == 9)))
                    {
                        if (GlobalFunction.OptRahu)
                        {
                            if ((planet == 8))
                            {
                                result = GlobalFunction.SwissEph.swissephOther((DayNum + GlobalFunction.DayOffset), 8, geoFlag, ref GlobalFunction.EphemerisInput);
                                if (result == null)
                                {
                                    // This overload writes 0 for a failed node lookup, so a caller
                                    // cannot tell a failure from a real 0°.
                                    degrees[planet] = 0;
                                }
                                else
                                {
                                    degrees[planet] = result[0];
                                }
                            }
                            else
                            {
                                result = GlobalFunction.SwissEph.swissephOther((DayNum + GlobalFunction.DayOffset), 8, geoFlag, ref GlobalFunction.EphemerisInput);
                                if ((geoFlag == 2))
                                {
                                    if (result == null)
                                    {
                                        degrees[planet] = 0;
                                    }
                                    else
                                    {
                                        degrees[planet] = result[0];
                                    }
                                }
                                else if (result == null)
                                {
                                    degrees[planet] = 0;
                                }
                                else
                                {
                                    degrees[planet] = Modulo((result[0] - 180.0), 360.0);
                                }
                            }
                        }
                        else if ((planet == 8))
                        {
                            result = GlobalFunction.SwissEph.swissephOther((DayNum + GlobalFunction.DayOffset), 9, geoFlag, ref GlobalFunction.EphemerisInput);
                            if (result == null)
                            {
                                degrees[planet] = 0;
                            }
                            else
                            {
                                degrees[planet] = result[0];
                            }
                        }
                        else
                        {
                            result = GlobalFunction.SwissEph.swissephOther((DayNum + GlobalFunction.DayOffset), 9, geoFlag, ref GlobalFunction.EphemerisInput);
                            if ((geoFlag == 2))
                            {
                                if (result == null)
                                {
                                    degrees[planet] = 0;
                                }
                                else
                                {
                                    degrees[planet] = result[0];
                                }
                            }
                            else if (result == null)
                            {
                                degrees[planet] = 0;
                            }
                            else
                            {
                                degrees[planet] = Modulo((result[0] - 180.0), 360.0);
                            }
                        }
                    }
                    else
                    {
                        result = GlobalFunction.SwissEph.swissephOther((DayNum + GlobalFunction.DayOffset), planet, geoFlag, ref GlobalFunction.EphemerisInput);
                        degrees[planet] = result[0];
                    }
                }

                // The shift is computed from ActiveSet.DayNum, as in the other degree methods,
                // even though this method takes its own DayNum.
                if ((geoFlag == 1))
                {
                    ayanamsa = (CalcAyanamsa(GlobalFunction.ActiveSet.DayNum) + CalcNutation(GlobalFunction.ActiveSet.DayNum));
                    int i;
                    for (i = 0; (i < degrees.Length); i++)
                    {
                        degrees[i] = Modulo((degrees[i] - ayanamsa), 360.0);
                    }
                }
            }
            catch (Exception ex)
            {
            }

            return degrees;
        }

        /// <summary>
        /// Computes degrees exactly as ComputePlanetAndHouseData does, including −1 for failed node
        /// lookups, and fills only PRasi with sign numbers.
        /// </summary>
        public double[] CalcPlnDegreeSayan(double DayNum, int geoFlag, ref byte[] PRasi)
        {
            double[] degrees;
            degrees = new double[(13 + 0)];
            double[] cusps;
            cusps = new double[(13 + 0)];
            double[] ascmc;
            ascmc = new double[(13 + 0)];
            double ayanamsa;
            double[][] details;
            details = new double[4][];
            {
                int cte;
                cte = 0;
                while ((cte < 4))
                {
                    details[cte] = new double[(13 + 0)];
                    cte += 1;
                }
            }

            double[] result;
            result = new double[(4 + 0)];
            try
            {
                byte planet;
                planet = 0;
                for (; planet < 13; planet++)
                {
                    if ((planet == 0))
                    {
                        GlobalFunction.SwissEph.swe_houses_ex(ref GlobalFunction.EphemerisInput, (DayNum + GlobalFunction.DayOffset), HouseSystemCodes.ahw(340676760), ref cusps, ref ascmc, geoFlag);
                        degrees[planet] = ascmc[0];
                        details[0][planet] = 0.0;
                    }
                    else
                    {
                        if (((planet == 8) | (planet == 9)))
                        {
                            if (GlobalFunction.OptRahu)
                            {
                                if ((planet == 8))
                                {
                                    result = GlobalFunction.SwissEph.swissephOther((DayNum + GlobalFunction.DayOffset), 8, geoFlag, ref GlobalFunction.EphemerisInput);
                                    if (result == null)
                                    {
                                        degrees[planet] = -1;
                                    }
                                    else
                                    {
                                        degrees[planet] = result[0];
                                    }
                                }
                                else
                                {
                                    result = GlobalFunction.SwissEph.swissephOther((DayNum + GlobalFunction.DayOffset), 8, geoFlag, ref GlobalFunction.EphemerisInput);
                                    if ((geoFlag == 2))
                                    {
                                        if (result == null)
                                        {
                                            degrees[planet] = -1;
                                        }
                                        else
                                        {
                                            degrees[planet] = result[0];
                                        }
                                    }
                                    else if (result == null)
                                    {
                                        degrees[planet] = -1;
                                    }
                                    else
                                    {
                                        degrees[planet] = Modulo((result[0] - 180.0), 360.0);
                                    }
                                }
                            }
                            else if ((planet == 8))
                            {
                                result = GlobalFunction.SwissEph.swissephOther((DayNum + GlobalFunction.DayOffset), 9, geoFlag, ref GlobalFunction.EphemerisInput);
                                if (result == null)
                                {
                                    degrees[planet] = -1;
                                }
                                else
                                {
                                    degrees[planet] = result[0];
                                }
                            }
                            else
                            {
                                result = GlobalFunction.SwissEph.swissephOther((DayNum + GlobalFunction.DayOffset), 9, geoFlag, ref GlobalFunction.EphemerisInput);
                                if ((geoFlag == 2))
                                {
                                    if (result == null)
                                    {
                                        degrees[planet] = -1;
                                    }
                                    else
                                    {
                                        degrees[planet] = result[0];
                                    }
                                }
                                else if (result == null)
                                {
                                    degrees[planet] = -1;
                                }
                                else
                                {
                                    degrees[planet] = Modulo((result[0] - 180.0), 360.0);
                                }
                            }
                        }
                        else
                        {
                            result = GlobalFunction.SwissEph.swissephOther((DayNum + GlobalFunction.DayOffset), planet, geoFlag, ref GlobalFunction.EphemerisInput);
                            degrees[planet] = result[0];
                        }

                        if ((result != null))
                        {
                            details[1][planet] = result[1];
                            details[2][planet] = result[2];
                            details[3][planet] = result[3];
                        }
                        else
                        {
                            details[1][planet] = -1;
                            details[2][planet] = -1;
                            details[3][planet] = -1;
                        }
                    }
                }

                if ((geoFlag == 1))
                {
                    ayanamsa = (CalcAyanamsa(GlobalFunction.ActiveSet.DayNum) + CalcNutation(GlobalFunction.ActiveSet.DayNum));
                    int i;
                    for (i = 0; (i < degrees.Length); i++)
                    {
                        degrees[i] = Modulo((degrees[i] - ayanamsa), 360.0);
                    }
                }

                byte index;
                index = 0;
                for (; index < 13; index++)
                {
                    // PRasi must hold at least 13 entries. An entry of −1 from a failed node
                    // lookup with geoFlag other than 1 gives floor(−1 / 30) + 1 = 0 before the
                    // byte cast.
                    PRasi[index] = (byte)((Math.Floor((degrees[index] / 30.0)) + 1.0));
                }
            }
            catch (Exception ex)
            {
            }

            return degrees;
        }

        /// <summary>
        /// Uses the two-argument overload, so a failed node lookup shows up as 0°. PlnNo must be 0
        /// to 12, or the index throws out of this method, which has no catch.
        /// </summary>
        public float CalcForecastDeg(double DayNum, int geoFlag, byte PlnNo)
        {
            double[] d = CalcPlnDegreeSayan(DayNum, geoFlag);

            // The double is narrowed to float, so precision is lost beyond about seven significant
            // digits.
            float n = Convert.ToSingle(d[PlnNo]);

            return n;
        }

        /// <summary>
        /// Returns 13 flags, 1 where the ephemeris speed value at position 2 is negative and 0
        /// otherwise. Index 0 and the node indices 8 and 9 are always 0.
        /// </summary>
        internal byte[] ComputeRetrogradeFlags(double dayNum, int geoFlag)
        {
            byte[] flags;
            flags = new byte[(13 + 0)];
            try
            {
                byte planet;
                double[][] speeds;
                speeds = new double[13][];
                {
                    planet = 0;
                    while ((planet < 13))
                    {
                        speeds[planet] = new double[(3 + 0)];
                        planet += 1;
                    }
                }

                // speeds is 13 rows of three values, filled for all bodies by one
                // swisseph_CalcSpeed call for the shifted date. Only position 2 of each row is
                // read below.
                GlobalFunction.SwissEph.swisseph_CalcSpeed((dayNum + GlobalFunction.DayOffset), ref speeds, geoFlag, ref GlobalFunction.EphemerisInput);
                {
                    planet = 1;
                    while ((planet < 13))
                    {
                        // Indices 8 and 9 are forced to 0 whatever their speed. If the speed call
                        // throws, every flag stays 0 through the catch.
                        if (((speeds[planet][2] < 0) & (planet != 8) & (planet != 9)))
                        {
                            flags[planet] = 1;
                        }
                        else
                        {
                            flags[planet] = 0;
                        }

                        planet += 1;
                    }
                }
            }
            catch (Exception ex)
            {
            }

            return flags;
        }

        /// <summary>
        /// longitudes, latitudes and speeds must each have at least 13 entries, and zenithSun too,
        /// since it is written for indices 1 to 12. Index 1 is the reference body; its coordinates
        /// are converted once before the loop.
        /// </summary>
        internal byte[] ComputeCombustion(double[] longitudes, double[] latitudes, double[] speeds, ref double[] zenithSun)
        {
            byte[] combust;
            combust = new byte[(13 + 0)];
            double longitude;
            longitude = 0.0;
            double latitude;
            latitude = 0.0;
            double meanObliquity;
            // This is a fixed value, so declination and ascension use no date-dependent obliquity.
            // The azimuth and distance calls use the combustLatitude member instead.
            meanObliquity = 23.439281;
            double declination;
            declination = 0.0;
            double ascension;
            ascension = 0.0;
            double azimuth;
            azimuth = 0.0;
            double zenithDistance;
            zenithDistance = 0.0;
            double distance;
            distance = 0.0;
            double sunAzimuth;
            sunAzimuth = 0.0;
            double sunDeclination;
            sunDeclination = 0.0;
            double sunAscension;
            sunAscension = 0.0;
            // The reference body's azimuth is computed once and passed to every IsCombust call in
            // the loop.
            latitude = latitudes[1];
            longitude = longitudes[1];
            sunDeclination = Declination(meanObliquity, longitude, latitude);
            sunAscension = RightAscension(meanObliquity, longitude, latitude);
            sunAzimuth = Azimuth(combustLatitude, sunDeclination, sunAscension);
            {
                int planet;
                planet = 1;
                while ((planet < 13))
                {
                    // The loop starts at 1, so it also compares the reference body with itself,
                    // and combust[0] keeps its zero.
                    combust[planet] = 0;
                    latitude = latitudes[planet];
                    longitude = longitudes[planet];
                    declination = Declination(meanObliquity, longitude, latitude);
                    ascension = RightAscension(meanObliquity, longitude, latitude);
                    ZenithDistance(combustLatitude, declination, ascension);
                    azimuth = Azimuth(combustLatitude, declination, ascension);
                    // HorizonArc returns a signed value. Its absolute value is what IsCombust
                    // tests, while zenithSun keeps the sign for the caller.
                    zenithDistance = HorizonArc(combustLatitude, declination, sunDeclination, ascension, sunAscension);
                    distance = Math.Abs(zenithDistance);
                    // IsCombust gets the body index, the unsigned separation, that body's speed
                    // and both azimuths. How these decide the flag lies inside IsCombust.
                    combust[planet] = IsCombust(planet, distance, speeds[planet], azimuth, sunAzimuth);
                    zenithSun[planet] = zenithDistance;
                    planet += 1;
                }
            }

            return combust;
        }

        /// <summary>
        /// Fills declination and right ascension for indices 1 to 12 from ActiveSet after
        /// SetAstroData. Index 0 of both outputs stays 0, and after a caught exception the
        /// remaining entries stay 0 as well.
        /// </summary>
        public void CallAscensionCalc(out double[] pDeclination, out double[] pAscension)
        {
            pDeclination = new double[(13 + 0)];
            pAscension = new double[(13 + 0)];
            try
            {
                double longitude;
                longitude = 0.0;
                double latitude;
                latitude = 0.0;
                double meanObliquity;
                meanObliquity = 23.439281;
                double[] degrees;
                degrees = new double[(13 + 0)];
                SetAstroData();
                {
                    int planet;
                    planet = 1;
                    while ((planet < 13))
                    {
                        // Dayan is added without wrapping to 0 up to 360, so the longitude passed
                        // on can exceed 360. CallAngularDistanceCalc wraps the same sum.
                        degrees[planet] = (GlobalFunction.ActiveSet.PlanetDegree[planet] + GlobalFunction.ActiveSet.Dayan);
                        latitude = GlobalFunction.ActiveSet.PlanetLat[planet];
                        longitude = degrees[planet];
                        pDeclination[planet] = Declination(meanObliquity, longitude, latitude);
                        pAscension[planet] = RightAscension(meanObliquity, longitude, latitude);
                        planet += 1;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Repeats the combustion pass of ComputeCombustion from ActiveSet data loaded by
        /// SetAstroData rather than from fresh ephemeris calls, and also returns zenith distance,
        /// azimuth, signed separation and retrograde flags for indices 1 to 12.
        /// </summary>
        public void CallZenithCalc(out byte[] pCombust, out byte[] pRetro, out double[] pZenSun, out double[] pZenith, out double[] pAzimuth)
        {
            double longitude;
            longitude = 0.0;
            double latitude;
            latitude = 0.0;
            double meanObliquity;
            meanObliquity = 23.439281;
            double declination;
            declination = 0.0;
            double ascension;
            ascension = 0.0;
            double zenith;
            zenith = 0.0;
            double azimuth;
            azimuth = 0.0;
            double sunDistance;
            sunDistance = 0.0;
            double distance;
            distance = 0.0;
            double sunAzimuth;
            sunAzimuth = 0.0;
            double sunDeclination;
            sunDeclination = 0.0;
            double sunAscension;
            sunAscension = 0.0;
            pCombust = new byte[(13 + 0)];
            pRetro = new byte[(13 + 0)];
            pZenith = new double[(13 + 0)];
            pZenSun = new double[(13 + 0)];
            pAzimuth = new double[(13 + 0)];
            try
            {
                SetAstroData();
                double[] degrees;
                degrees = new double[(13 + 0)];
                // The reference body at index 1 is converted first, because every body in the loop
                // is compared against its declination, ascension and azimuth.
                degrees[1] = (GlobalFunction.ActiveSet.PlanetDegree[1] + GlobalFunction.ActiveSet.Dayan);
                latitude = GlobalFunction.ActiveSet.PlanetLat[1];
                longitude = degrees[1];
                sunDeclination = Declination(meanObliquity, longitude, latitude);
                sunAscension = RightAscension(meanObliquity, longitude, latitude);
                sunAzimuth = Azimuth(combustLatitude, sunDeclination, sunAscension);
                {
                    int planet;
                    planet = 1;
                    while ((planet < 13))
                    {
                        degrees[planet] = (GlobalFunction.ActiveSet.PlanetDegree[planet] + GlobalFunction.ActiveSet.Dayan);
                        latitude = GlobalFunction.ActiveSet.PlanetLat[planet];
                        longitude = degrees[planet];
                        declination = Declination(meanObliquity, longitude, latitude);
                        ascension = RightAscension(meanObliquity, longitude, latitude);
                        zenith = ZenithDistance(combustLatitude, declination, ascension);
                        azimuth = Azimuth(combustLatitude, declination, ascension);
                        sunDistance = HorizonArc(combustLatitude, declination, sunDeclination, ascension, sunAscension);
                        distance = Math.Abs(sunDistance);
                        pCombust[planet] = IsCombust(planet, distance, GlobalFunction.ActiveSet.PlanetSpeed[planet], azimuth, sunAzimuth);
                        // Unlike ComputeRetrogradeFlags, this reads ActiveSet.PlanetSpeed and does
                        // not exclude indices 8 and 9. A zero or positive speed leaves the flag at
                        // its initial 0.
                        if ((GlobalFunction.ActiveSet.PlanetSpeed[planet] < 0))
                        {
                            pRetro[planet] = 1;
                        }

                        pZenSun[planet] = sunDistance;
                        pZenith[planet] = zenith;
                        pAzimuth[planet] = azimuth;
                        planet += 1;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns, for indices 1 to 12 other than 8 and 9, ActiveSet latitudes, wrapped longitudes
        /// and the angle in degrees between each body and index 1. The node indices and index 0
        /// stay 0 in all three outputs.
        /// </summary>
        public void CallAngularDistanceCalc(int geoFlag, out double[] pLatitude, out double[] pLongitude, out double[] pAngle)
        {
            pAngle = new double[(13 + 0)];
            pLatitude = new double[(13 + 0)];
            pLongitude = new double[(13 + 0)];
            try
            {
                double[] longitudes;
                longitudes = new double[(13 + 0)];
                double angle;
                angle = 0.0;
                SetAstroData();
                byte planet;
                planet = 1;
                for (; planet < 13; planet++)
                {
                    // The loop must start at 1, because longitudes[1] has to be filled before any
                    // later body's angle can read it.
                    if (((planet != 8) & (planet != 9)))
                    {
                        longitudes[planet] = Modulo((GlobalFunction.ActiveSet.PlanetDegree[planet] + GlobalFunction.ActiveSet.Dayan), 360.0);
                        pLatitude[planet] = GlobalFunction.ActiveSet.PlanetLat[planet];
                        pLongitude[planet] = longitudes[planet];
                        // Spherical law of cosines with degree-to-radian and radian-to-degree
                        // factors. Two bodies at latitude 0 with longitudes 90° apart give
                        // acos(cos 90°) = 90°; index 1 against itself gives acos(1) = 0°.
                        angle = (Math.Acos((Math.Sin((GlobalFunction.ActiveSet.PlanetLat[1] * 0.0174532925199433)) * Math.Sin((GlobalFunction.ActiveSet.PlanetLat[planet] * 0.0174532925199433))) + (Math.Cos((GlobalFunction.ActiveSet.PlanetLat[1] * 0.0174532925199433)) * Math.Cos((GlobalFunction.ActiveSet.PlanetLat[planet] * 0.0174532925199433)) * Math.Cos(((longitudes[1] - longitudes[planet]) * 0.0174532925199433)))) * 57.2957795130824);
                        pAngle[planet] = angle;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        public void CallShodashVargaCalc()
        {
            try
            {
                // Charts are built only while ShodashChartsBuilt is false. Anything that changes the ActiveSet
                // planet data needs ShodashChartsBuilt cleared, or the old ChartMatrix is reused.
                if ((!GlobalFunction.ActiveSet.ShodashChartsBuilt))
                {
                    BuildShodashCharts();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns seven of the sixteen ChartMatrix rows, for indices 0 to 9, building the charts
        /// first if ShodashChartsBuilt is false. If the build or the copy fails, the rows keep
        /// zeros for entries not yet copied.
        /// </summary>
        public void CallSaptaVargaCalc(out byte[][] pShodashArray)
        {
            pShodashArray = new byte[7][];
            {
                int cte;
                cte = 0;
                while ((cte < pShodashArray.Length))
                {
                    pShodashArray[cte] = new byte[10];
                    cte += 1;
                }
            }

            try
            {
                if ((!GlobalFunction.ActiveSet.ShodashChartsBuilt))
                {
                    BuildShodashCharts();
                }

                int i;
                i = 0;
                // Output rows 0 to 6 take ChartMatrix rows 0, 1, 2, 4, 5, 7 and 12, which the
                // build fills from d1, d2, d3, d7, d9, d12 and d30.
                for (; i < 7; i++)
                {
                    for (int part = 0; part <= 9; part++)
                    {
                        if ((i == 0))
                        {
                            pShodashArray[i][part] = GlobalFunction.ActiveSet.ChartMatrix[0][part];
                        }

                        if ((i == 1))
                        {
                            pShodashArray[i][part] = GlobalFunction.ActiveSet.ChartMatrix[1][part];
                        }

                        if ((i == 2))
                        {
                            pShodashArray[i][part] = GlobalFunction.ActiveSet.ChartMatrix[2][part];
                        }

                        if ((i == 3))
                        {
                            pShodashArray[i][part] = GlobalFunction.ActiveSet.ChartMatrix[4][part];
                        }

                        if ((i == 4))
                        {
                            pShodashArray[i][part] = GlobalFunction.ActiveSet.ChartMatrix[5][part];
                        }

                        if ((i == 5))
                        {
                            pShodashArray[i][part] = GlobalFunction.ActiveSet.ChartMatrix[7][part];
                        }

                        if ((i == 6))
                        {
                            pShodashArray[i][part] = GlobalFunction.ActiveSet.ChartMatrix[12][part];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}

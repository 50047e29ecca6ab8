/*
 * Turns the shared chart state in GlobalFunction.ActiveSet (Rasi, PlanetDegree, Cusp,
 * PlanetIncusp, PPOS, SarvAshtak) into a 13-slot byte array for a requested chart number, and also
 * hands back the cusp arrays held by a House_KP instance. Both ShowChart overloads first run any
 * preparatory calculation the chart number needs, then choose a route by
 * GlobalFunction.gPackageType: the value 3 (first overload only) goes through VarshCharChart, the
 * Mundane package goes through MundaneChart, and anything else goes through a switch on
 * ChartTypeN. In the switch, many cases map each entry's rasi or degree to a value in 1..12, with
 * slot 0 filled from arrRashi, a cusp or a constant. Exceptions, including the one thrown for an
 * unknown chart number, are absorbed, and the outputs then stay null.
 */
using System;
using DallaRa.Properties;





namespace DallaRa
{
    /// <summary>
    /// Class LeoChart.
    /// </summary>
    public class LeoChart
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="LeoChart"/> class.
        /// </summary>
        public LeoChart()
        {

        }

        /// <summary>
        /// Shows the chart.
        /// </summary>
        /// <param name="ChartNo">The chart no.</param>
        /// <param name="pChartArray">The p chart array.</param>
        /// <param name="pPlanetBhavaRasi">The p planet bhava rasi.</param>
        /// <param name="pCUSPRASI">The p cusp rasi.</param>
        public void ShowChart(byte ChartNo, out byte[] pChartArray, out byte[] pPlanetBhavaRasi, out byte[] pCUSPRASI, ref VarshPhal varsh)
        {
            // All three outputs are set to null first because the catch at the end is empty: any
            // exception before the final assignments leaves the caller holding nulls rather than
            // partial results.
            pChartArray = null;
            pPlanetBhavaRasi = null;
            pCUSPRASI = null;

            try
            {
                // objLK is only used by the D31, D33 and D34 cases, while objHKP's arrCuspRasi and
                // arrPlanetInCusp are returned to the caller at the end whatever chart is built.
                LalKitab objLK = new LalKitab();
                House_KP objHKP = new House_KP();

                int i;
                int rasi, z2;
                // sid is passed with LKVarshYear to CalculatePlanetBhavaRashiAry by the D33 and
                // D34 cases, which then read only indexes 0..9, matching its length of 10.
                var sid = new byte[10];

                // The cases read arrRashi at indexes 0..12, so ActiveSet.Rasi must hold at least
                // 13 entries before ShowChart is called.
                var arrRashi = GlobalFunction.ActiveSet.Rasi;
                // arrD starts as 13 zeros; cases that write only some slots rely on that zero
                // start, while the Varsh, Mundane and D82 routes replace the array entirely
                // through their out parameter.
                var arrD = new byte[13];

                // CalculatePlanetInCusp runs before the switch only for these four chart numbers;
                // D61 copies objHKP.arrPlanetInCusp, and this is the only call made on objHKP
                // before that copy, so removing a number from this list changes what the D61 case
                // and the returned cusp arrays contain.
                if (ChartNo == (byte)ChartTypeN.D56
                    || ChartNo == (byte)ChartTypeN.D61
                    || ChartNo == (byte)ChartTypeN.D62
                    || ChartNo == (byte)ChartTypeN.D31
                    )
                {
                    objHKP.CalculatePlanetInCusp();
                }


                // The range test compares the byte values of ChartTypeN, so every member whose
                // value lies between D70 and D78 triggers the ashtak-varga calculation; it is
                // skipped whenever AshtakVargaCalcFlag is already true.
                if (ChartNo >= (byte)ChartTypeN.D70 && ChartNo <= (byte)ChartTypeN.D78)
                {
                    Astronomy objAst = new Astronomy();
                    if (!GlobalFunction.ActiveSet.AshtakVargaCalcFlag) objAst.CalculateAshtakVarga();
                }

                // The package check comes before the switch, so for gPackageType 3 or Mundane the
                // chart number is read by VarshCharChart or MundaneChart with their own numbering
                // (such as 1 or 13) rather than as a ChartTypeN, and the default throw below is
                // never reached.
                if (GlobalFunction.gPackageType == 3)
                {
                    VarshCharChart(ChartNo, out arrD, ref varsh);
                }
                else if (GlobalFunction.gPackageType == (byte)PackageType.Mundane)
                {
                    MundaneChart(ChartNo, out arrD);
                }
                else
                {

                    switch (ChartNo)
                    {
                        // BHAVALIT copies all 13 rasi values; under the KP package with a nonzero
                        // KPNo, slot 0 is replaced by the 30-degree segment of Cusp[1] made
                        // 1-based, e.g. Cusp[1] = 100 gives floor(3.33) + 1 = 4.
                        case (byte)ChartTypeN.BHAVALIT:
                            for (i = 0; i < 13; i++)
                            {
                                arrD[i] = arrRashi[i];
                            }

                            if (GlobalFunction.gPackageType == (byte)PackageType.KP &&
                                GlobalFunction.ActiveSet.KPNo != 0)
                            {
                                arrD[0] = (byte)(Math.Floor(GlobalFunction.ActiveSet.Cusp[1] / 30) + 1);
                            }

                            break;
                        // D61 copies the first 13 entries of objHKP.arrPlanetInCusp, which must
                        // therefore hold at least 13 values after the CalculatePlanetInCusp call
                        // above.
                        case (byte)ChartTypeN.D61:
                            for (i = 0; i < 13; i++)
                            {
                                arrD[i] = objHKP.arrPlanetInCusp[i];
                            }

                            break;
                        case (byte)ChartTypeN.D62:
                            // CalculatePlanetHouse is called before the loop because the loop
                            // reads ActiveSet.PlanetIncusp.
                            objHKP.CalculatePlanetHouse();
                            for (i = 0; i < 13; i++)
                            {
                                // Each value is offset by the 30-degree segment of Cusp[1] and
                                // wrapped by 12: with Cusp[1] = 100 (offset 3), PlanetIncusp 5
                                // gives 8, while 9 gives 12 mod 12 = 0, which the check below
                                // turns into 12 so results stay in 1..12.
                                arrD[i] = (byte)Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetIncusp[i] + Math.Floor(GlobalFunction.ActiveSet.Cusp[1] / 30), 12);

                                if (arrD[i] == 0)
                                { arrD[i] = 12; }
                            }

                            break;
                        // D63 copies the rasi values unchanged except slot 0, which takes entry
                        // 1's rasi; D64 below is the same but takes entry 2's rasi.
                        case (byte)ChartTypeN.D63:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = arrRashi[i];
                            }

                            arrD[0] = arrRashi[1];

                            break;
                        case (byte)ChartTypeN.D64:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = arrRashi[i];
                            }
                            arrD[0] = arrRashi[2];
                            break;
                        // D56 builds the same array as BHAVALIT; it differs only in that the
                        // pre-switch step also runs CalculatePlanetInCusp, which affects the
                        // returned cusp arrays.
                        case (byte)ChartTypeN.D56:
                            for (i = 0; i < 13; i++)
                            {
                                arrD[i] = arrRashi[i];
                            }
                            if (GlobalFunction.gPackageType == (byte)PackageType.KP &&
                                GlobalFunction.ActiveSet.KPNo != 0)
                            {
                                arrD[0] = (byte)(Math.Floor(GlobalFunction.ActiveSet.Cusp[1] / 30) + 1);
                            }

                            break;
                        // D2: deg − floor((deg + 45)/60)·60 + 45 is (deg + 45) mod 60, which lies
                        // in [0, 60) for a nonnegative degree, so dividing by 30 and adding 4
                        // gives only 4 or 5. Example: deg 100 → 100 − 120 + 45 = 25 → 25/30 + 4 →
                        // 4; deg 10 → 55 → 1.83 + 4 → 5.
                        case (byte)ChartTypeN.D2:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)((GlobalFunction.ActiveSet.PlanetDegree[i]
                                                  - ((int)((GlobalFunction.ActiveSet.PlanetDegree[i] + 45) / 60) * 60)
                                                  + 45) / 30
                                             + 4);
                            }
                            break;
                        // D3: the degree within its 30-degree rasi picks a third (0, 1 or 2), and
                        // each third moves the rasi forward by 4. Example: rasi 5 at 15 degrees
                        // within → third 1 → 4 + 4 = 8 → 8 + 1 = 9.
                        case (byte)ChartTypeN.D3:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo(arrRashi[i] - 1
                                                             + 4 * (int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30) / 10), 12)
                                             + 1);
                            }
                            break;
                        // D4: the degree within the rasi is split into four 7.5-degree quarters
                        // (0..3), each moving 3 rasis ahead. Example: rasi 1 at 20 degrees → 80/30
                        // = 2.67 → quarter 2 → 0 + 6 = 6 → result 7.
                        case (byte)ChartTypeN.D4:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo(arrRashi[i] - 1
                                                             + 3 * (int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30) * 4 / 30), 12)
                                             + 1);
                            }
                            break;
                        // D5: five 6-degree parts within the rasi; the start offset is 6 when the
                        // 0-based rasi is even and 1 when odd, and the rasi itself is not added.
                        // Example: rasi 1 (0-based 0, even) at 13 degrees → 65/30 → 2, 2 + 6 = 8 →
                        // 9.
                        case (byte)ChartTypeN.D5:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30) * 5 / 30)
                                                             + (((arrRashi[i] - 1) % 2 == 0) ? 6 : 1), 12)
                                             + 1);
                            }
                            break;
                        // D6, D7, D8, D9, D11, D16, D20 and D27 use the full longitude rather than
                        // the degree within the rasi: floor(deg·N/30) wrapped by 12 and made
                        // 1-based. Example D6 at deg 100: 600/30 = 20 → 20 mod 12 = 8 → 9.
                        case (byte)ChartTypeN.D6:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)((GlobalFunction.ActiveSet.PlanetDegree[i] * 6) / 30), 12) + 1);
                            }
                            break;
                        case (byte)ChartTypeN.D7:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)((GlobalFunction.ActiveSet.PlanetDegree[i] * 7) / 30), 12) + 1);
                            }
                            break;
                        case (byte)ChartTypeN.D8:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)((GlobalFunction.ActiveSet.PlanetDegree[i] * 8) / 30), 12) + 1);
                            }
                            break;
                        // D9 example: deg 100 → 900/30 = 30 → 30 mod 12 = 6 → 7. Under KP with a
                        // nonzero KPNo, slot 0 is then recomputed with the same formula applied to
                        // Cusp[1].
                        case (byte)ChartTypeN.D9:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)((GlobalFunction.ActiveSet.PlanetDegree[i] * 9) / 30), 12) + 1);
                            }
                            if (GlobalFunction.gPackageType == (byte)PackageType.KP &&
                                GlobalFunction.ActiveSet.KPNo != 0)
                            {
                                arrD[0] = (byte)(Astronomy.Modulo((int)((GlobalFunction.ActiveSet.Cusp[1] * 9) / 30), 12) + 1);
                            }

                            break;
                        // D10: ten 3-degree parts within the rasi, offset by the 0-based rasi plus
                        // 8 more when that rasi is odd. Example: rasi 2 (0-based 1, odd) at 5
                        // degrees → floor(50/30) = 1, offset 8 + 1 = 9 → 10 → result 11.
                        case (byte)ChartTypeN.D10:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30) * 10 / 30)
                                                             + (((arrRashi[i] - 1) % 2) * 8 + (arrRashi[i] - 1)), 12)
                                             + 1);
                            }
                            break;
                        case (byte)ChartTypeN.D11:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)((GlobalFunction.ActiveSet.PlanetDegree[i] * 11) / 30), 12) + 1);
                            }
                            break;
                        // D12: twelve 2.5-degree parts counted on from the entry's own rasi.
                        // Example: rasi 3 at 26 degrees → floor(312/30) = 10 → 2 + 10 = 12 → 0 →
                        // result 1.
                        case (byte)ChartTypeN.D12:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo(arrRashi[i] - 1 + (int)((Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30) * 12) / 30), 12)
                                             + 1);
                            }
                            break;
                        case (byte)ChartTypeN.D16:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)((GlobalFunction.ActiveSet.PlanetDegree[i] * 16) / 30), 12) + 1);
                            }
                            break;
                        case (byte)ChartTypeN.D20:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)((GlobalFunction.ActiveSet.PlanetDegree[i] * 20) / 30), 12) + 1);
                            }
                            break;
                        // D24: 24 parts of 1.25 degrees within the rasi, start offset 4 for an
                        // even and 3 for an odd 0-based rasi. Example: rasi 2 (odd) at 10 degrees
                        // → 240/30 = 8 → 8 + 3 = 11 → 12.
                        case (byte)ChartTypeN.D24:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30) * 24 / 30)
                                                             + (((arrRashi[i] - 1) % 2) == 0 ? 4 : 3), 12)
                                             + 1);
                            }
                            break;
                        case (byte)ChartTypeN.D27:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)((GlobalFunction.ActiveSet.PlanetDegree[i] * 27) / 30), 12) + 1);
                            }
                            break;
                        // D30 uses no formula: the value comes from fixed degree bands whose edges
                        // depend on the parity of the 0-based rasi (5, 10, 18, 25 when even; 5,
                        // 12, 20, 25 when odd). Example at 12 degrees: even rasi → band 10..18 →
                        // 9; odd rasi → band 12..20 → 12.
                        case (byte)ChartTypeN.D30:
                            double deg;
                            for (i = 0; i <= 12; i++)
                            {
                                deg = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30);
                                rasi = arrRashi[i] - 1;

                                if ((rasi % 2) == 0)
                                {
                                    if (deg < 5)
                                    { z2 = 1; }
                                    else if (deg < 10)
                                    { z2 = 11; }
                                    else if (deg < 18)
                                    { z2 = 9; }
                                    else if (deg < 25)
                                    { z2 = 3; }
                                    else
                                    { z2 = 7; }
                                }
                                else if (deg < 5)
                                { z2 = 2; }
                                else if (deg < 12)
                                { z2 = 6; }
                                else if (deg < 20)
                                { z2 = 12; }
                                else if (deg < 25)
                                { z2 = 10; }
                                else
                                { z2 = 8; }
                                arrD[i] = (byte)z2;
                            }
                            break;
                        // D40: 40 parts of 0.75 degrees within the rasi, offset 0 for an even and
                        // 6 for an odd 0-based rasi. Example: rasi 1 at 3 degrees → 120/30 = 4 → 4
                        // + 0 → 5.
                        case (byte)ChartTypeN.D40:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30) * 40 / 30)
                                                             + (((arrRashi[i] - 1) % 2) == 0 ? 0 : 6), 12)
                                             + 1);
                            }
                            break;
                        // D45: 45 parts of 2/3 degree; the offset cycles 0, 4, 8 with the 0-based
                        // rasi mod 3. Example: rasi 3 (0-based 2 → offset 8) at 2 degrees → 90/30
                        // = 3 → 11 → 12.
                        case (byte)ChartTypeN.D45:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30) * 45 / 30)
                                                             + ((arrRashi[i] - 1) % 3) * 4, 12)
                                             + 1);
                            }
                            break;
                        // D60: half-degree parts (degree within the rasi times 2) counted on from
                        // the entry's own rasi. Example: rasi 4 at 7.6 degrees → 15.2 → 15 → 3 +
                        // 15 = 18 → 6 → 7.
                        case (byte)ChartTypeN.D60:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo(arrRashi[i] - 1 + (int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30) * 2), 12) +
                                                 1);
                            }
                            break;

                        // D31 here passes arrD itself by ref to the LalKitab calculation, then
                        // zeroes slots 10..12 so only entries 0..9 carry values.
                        case (byte)ChartTypeN.D31:
                            objLK.CalculatePlanetBhavaRashiAry(ref arrD);
                            for (i = 10; i <= 12; i++)
                            {
                                arrD[i] = 0;
                            }

                            break;
                        // D32: rasi holds the shift that moves entry 2 onto entry 0's rasi;
                        // entries 1..9 all get that shift, a 0 result becomes 12, and slot 0 is
                        // fixed at 1. Example: arrRashi[0] = 9, arrRashi[2] = 5 → shift 4; entry 2
                        // → 9, an entry at 10 → 14 → 2, an entry at 8 → 12 → 0 → 12.
                        case (byte)ChartTypeN.D32:
                            rasi = (int)Astronomy.Modulo(arrRashi[0] - arrRashi[2], 12);

                            arrD[0] = 1;

                            for (i = 1; i <= 9; i++)
                            {
                                z2 = (int)Astronomy.Modulo(arrRashi[i] + rasi, 12);
                                if (z2 == 0)
                                { z2 = 12; }
                                arrD[i] = (byte)z2;
                            }

                            for (i = 10; i <= 12; i++)
                            {
                                arrD[i] = 0;
                            }

                            break;
                        case (byte)ChartTypeN.D33:
                            // D33: after the LalKitab call with LKVarshYear, sid entries 1..9 are
                            // copied unchanged, slot 0 is 1 and slots 10..12 are zeroed.
                            objLK.CalculatePlanetBhavaRashiAry(sid, GlobalFunction.LKVarshYear);

                            arrD[0] = 1;
                            for (i = 1; i <= 9; i++)
                            {
                                arrD[i] = sid[i];
                            }

                            for (i = 10; i <= 12; i++)
                            {
                                arrD[i] = 0;
                            }

                            break;
                        // D34 applies the D32 shift to the sid values instead of arrRashi, so sid
                        // entry 2 is moved onto sid entry 0's rasi; slots 10..12 are not written
                        // here and stay 0 from arrD's allocation.
                        case (byte)ChartTypeN.D34:
                            objLK.CalculatePlanetBhavaRashiAry(sid, GlobalFunction.LKVarshYear);
                            rasi = (int)Astronomy.Modulo(sid[0] - sid[2], 12);

                            arrD[0] = 1;

                            for (i = 1; i <= 9; i++)
                            {
                                z2 = (int)Astronomy.Modulo(sid[i] + rasi, 12);
                                if (z2 == 0)
                                { z2 = 12; }
                                arrD[i] = (byte)z2;
                            }

                            break;
                        // D81: for each house i (1..12) counted from slot 0's rasi, RLord maps
                        // that house's 1-based rasi to an index into arrRashi; z2 is the distance
                        // from the house to that entry's rasi. Example: arrRashi[0] = 1, i = 1 →
                        // house rasi 0 → RLord(1); if the returned index holds 4, z2 = 4 − 1 = 3
                        // and the value is (3 + 3) mod 12 + 1 = 7.
                        case (byte)ChartTypeN.D81:
                            arrD[0] = arrRashi[0];
                            for (i = 1; i <= 12; i++)
                            {
                                rasi = (int)Astronomy.Modulo(arrRashi[0] - 1 + i - 1, 12);
                                rasi = Astronomy.RLord((byte)(rasi + 1));
                                z2 = (int)Astronomy.Modulo(arrRashi[rasi] - (arrRashi[0] + i - 1), 12);
                                arrD[i] = (byte)(Astronomy.Modulo(arrRashi[rasi] - 1 + z2, 12) + 1);

                            }

                            break;
                        // D82 takes a whole new array from the Jamini object through its out
                        // parameter, replacing the 13 zeros allocated above.
                        case (byte)ChartTypeN.D82:
                            Jamini objImini = new Jamini();
                            objImini.GetDesiraHouseArray(out arrD);
                            break;
                        // SAV and the PPOS cases copy row 8 of the chosen table into slots 1..12
                        // and put entry 0's rasi in slot 0; the PPOS first index picks the table
                        // (1 for AS through 7 for PAP, 0 for PO), and each value must fit a byte.
                        case (byte)ChartTypeN.SAV:
                            for (i = 1; i <= 12; i++)
                            {
                                arrD[i] = (byte)GlobalFunction.ActiveSet.SarvAshtak[8][i];
                            }
                            arrD[0] = arrRashi[0];
                            break;
                        case (byte)ChartTypeN.AS:
                            for (i = 1; i <= 12; i++)
                            {
                                arrD[i] = (byte)GlobalFunction.ActiveSet.PPOS[1][8][i];
                            }
                            arrD[0] = arrRashi[0];
                            break;
                        case (byte)ChartTypeN.CL:
                            for (i = 1; i <= 12; i++)
                            {
                                arrD[i] = (byte)GlobalFunction.ActiveSet.PPOS[2][8][i];
                            }
                            arrD[0] = arrRashi[0];
                            break;
                        case (byte)ChartTypeN.KJ:
                            for (i = 1; i <= 12; i++)
                            {
                                arrD[i] = (byte)GlobalFunction.ActiveSet.PPOS[3][8][i];
                            }
                            arrD[0] = arrRashi[0];
                            break;
                        case (byte)ChartTypeN.MR:
                            for (i = 1; i <= 12; i++)
                            {
                                arrD[i] = (byte)GlobalFunction.ActiveSet.PPOS[4][8][i];
                            }
                            arrD[0] = arrRashi[0];
                            break;
                        case (byte)ChartTypeN.PTR:
                            for (i = 1; i <= 12; i++)
                            {
                                arrD[i] = (byte)GlobalFunction.ActiveSet.PPOS[5][8][i];
                            }
                            arrD[0] = arrRashi[0];
                            break;
                        case (byte)ChartTypeN.PUTR:
                            for (i = 1; i <= 12; i++)
                            {
                                arrD[i] = (byte)GlobalFunction.ActiveSet.PPOS[6][8][i];
                            }
                            arrD[0] = arrRashi[0];
                            break;
                        case (byte)ChartTypeN.PAP:
                            for (i = 1; i <= 12; i++)
                            {
                                arrD[i] = (byte)GlobalFunction.ActiveSet.PPOS[7][8][i];
                            }
                            arrD[0] = arrRashi[0];
                            break;
                        case (byte)ChartTypeN.PO:
                            for (i = 1; i <= 12; i++)
                            {
                                arrD[i] = (byte)GlobalFunction.ActiveSet.PPOS[0][8][i];
                            }
                            arrD[0] = arrRashi[0];
                            break;

                        // An unmatched chart number throws here, but the empty catch absorbs it,
                        // so the caller sees only the three nulls set at the start.
                        default:
                            throw new Exception(Properties.Resources.strInvalidoperation);


                    }
                }
                // pChartArray receives whichever array the chosen route produced; the two cusp
                // outputs come from objHKP for every chart number, so outside the
                // CalculatePlanetInCusp list they reflect objHKP without that call.
                pChartArray = arrD;
                pCUSPRASI = objHKP.arrCuspRasi;
                pPlanetBhavaRasi = objHKP.arrPlanetInCusp;
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Shows the chart.
        /// </summary>
        /// <param name="ChartNo">The chart no.</param>
        /// <param name="pChartArray">The p chart array.</param>
        /// <param name="pPlanetBhavaRasi">The p planet bhava rasi.</param>
        /// <param name="pCUSPRASI">The p cusp rasi.</param>
        public void ShowChart(byte ChartNo, out byte[] pChartArray, out byte[] pPlanetBhavaRasi, out byte[] pCUSPRASI)
        {
            // Same contract as the overload above without the VarshPhal route: outputs start null
            // and remain null if anything throws before the end.
            pChartArray = null;
            pPlanetBhavaRasi = null;
            pCUSPRASI = null;

            try
            {
                LalKitab objLK = new LalKitab();
                House_KP objHKP = new House_KP();

                int i;
                int rasi, z2;
                var sid = new byte[10];

                var arrRashi = GlobalFunction.ActiveSet.Rasi;
                var arrD = new byte[13];

                // D31 is absent from this list; its case below is computed from arrRashi alone.
                if (ChartNo == (byte)ChartTypeN.D56
                    || ChartNo == (byte)ChartTypeN.D61
                    || ChartNo == (byte)ChartTypeN.D62
                    )
                {
                    objHKP.CalculatePlanetInCusp();
                }


                // Same range test as the first overload: any chart number from D70 through D78
                // computes the ashtak-varga tables unless AshtakVargaCalcFlag is already true.
                if (ChartNo >= (byte)ChartTypeN.D70 && ChartNo <= (byte)ChartTypeN.D78)
                {
                    Astronomy objAst = new Astronomy();
                    if (!GlobalFunction.ActiveSet.AshtakVargaCalcFlag) objAst.CalculateAshtakVarga();
                }

                // Only the Mundane package is routed aside here; a gPackageType of 3 falls through
                // to the ChartTypeN switch.
                if (GlobalFunction.gPackageType == (byte)PackageType.Mundane)
                {
                    MundaneChart(ChartNo, out arrD);
                }
                else
                {

                    switch (ChartNo)
                    {
                        // BHAVALIT example: Cusp[1] = 359 gives floor(11.97) + 1 = 12 for slot 0
                        // under KP with a nonzero KPNo.
                        case (byte)ChartTypeN.BHAVALIT:
                            for (i = 0; i < 13; i++)
                            {
                                arrD[i] = arrRashi[i];
                            }

                            if (GlobalFunction.gPackageType == (byte)PackageType.KP &&
                                GlobalFunction.ActiveSet.KPNo != 0)
                            {
                                arrD[0] = (byte)(Math.Floor(GlobalFunction.ActiveSet.Cusp[1] / 30) + 1);
                            }

                            break;
                        // The copy reads arrPlanetInCusp after the CalculatePlanetInCusp call made
                        // above for D61.
                        case (byte)ChartTypeN.D61:
                            for (i = 0; i < 13; i++)
                            {
                                arrD[i] = objHKP.arrPlanetInCusp[i];
                            }

                            break;
                        case (byte)ChartTypeN.D62:
                            objHKP.CalculatePlanetHouse();
                            for (i = 0; i < 13; i++)
                            {
                                // Example: Cusp[1] = 45 (offset 1) and PlanetIncusp 12 give 13 →
                                // 1; PlanetIncusp 11 gives 12 → 0, which the check below turns
                                // into 12.
                                arrD[i] = (byte)Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetIncusp[i] + Math.Floor(GlobalFunction.ActiveSet.Cusp[1] / 30), 12);

                                if (arrD[i] == 0)
                                { arrD[i] = 12; }
                            }

                            break;
                        // Slot 0 is taken from entry 1 here and from entry 2 in D64 below; other
                        // slots are the plain rasi values.
                        case (byte)ChartTypeN.D63:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = arrRashi[i];
                            }

                            arrD[0] = arrRashi[1];

                            break;
                        case (byte)ChartTypeN.D64:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = arrRashi[i];
                            }
                            arrD[0] = arrRashi[2];
                            break;
                        // Same array as BHAVALIT; only the pre-switch CalculatePlanetInCusp call
                        // differs.
                        case (byte)ChartTypeN.D56:
                            for (i = 0; i < 13; i++)
                            {
                                arrD[i] = arrRashi[i];
                            }
                            if (GlobalFunction.gPackageType == (byte)PackageType.KP &&
                                GlobalFunction.ActiveSet.KPNo != 0)
                            {
                                arrD[0] = (byte)(Math.Floor(GlobalFunction.ActiveSet.Cusp[1] / 30) + 1);
                            }

                            break;
                        // D2 example: deg 200 → 200 − 240 + 45 = 5 → 0 + 4 = 4; deg 225 → 270/60
                        // truncates to 4 → 225 − 240 + 45 = 30 → 1 + 4 = 5.
                        case (byte)ChartTypeN.D2:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)((GlobalFunction.ActiveSet.PlanetDegree[i]
                                                  - ((int)((GlobalFunction.ActiveSet.PlanetDegree[i] + 45) / 60) * 60)
                                                  + 45) / 30
                                             + 4);
                            }
                            break;
                        // D3 example: rasi 12 at 25 degrees within → third 2 → 11 + 8 = 19 → 7 →
                        // 8.
                        case (byte)ChartTypeN.D3:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo(arrRashi[i] - 1
                                                             + 4 * (int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30) / 10), 12)
                                             + 1);
                            }
                            break;
                        // D4 example: rasi 10 at 29 degrees → 116/30 = 3.87 → quarter 3 → 9 + 9 =
                        // 18 → 6 → 7.
                        case (byte)ChartTypeN.D4:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo(arrRashi[i] - 1
                                                             + 3 * (int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30) * 4 / 30), 12)
                                             + 1);
                            }
                            break;
                        // D5 example: rasi 2 (0-based 1, odd) at 29 degrees → 145/30 = 4.83 → 4 +
                        // 1 = 5 → 6.
                        case (byte)ChartTypeN.D5:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30) * 5 / 30)
                                                             + (((arrRashi[i] - 1) % 2 == 0) ? 6 : 1), 12)
                                             + 1);
                            }
                            break;
                        // Full longitude is used here too; example D6 at deg 359 → 2154/30 = 71.8
                        // → 71 → 71 mod 12 = 11 → 12.
                        case (byte)ChartTypeN.D6:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)((GlobalFunction.ActiveSet.PlanetDegree[i] * 6) / 30), 12) + 1);
                            }
                            break;
                        case (byte)ChartTypeN.D7:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)((GlobalFunction.ActiveSet.PlanetDegree[i] * 7) / 30), 12) + 1);
                            }
                            break;
                        case (byte)ChartTypeN.D8:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)((GlobalFunction.ActiveSet.PlanetDegree[i] * 8) / 30), 12) + 1);
                            }
                            break;
                        // KP slot 0 example for D9: Cusp[1] = 45 → 405/30 = 13.5 → 13 → 1 → 2.
                        case (byte)ChartTypeN.D9:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)((GlobalFunction.ActiveSet.PlanetDegree[i] * 9) / 30), 12) + 1);
                            }
                            if (GlobalFunction.gPackageType == (byte)PackageType.KP &&
                                GlobalFunction.ActiveSet.KPNo != 0)
                            {
                                arrD[0] = (byte)(Astronomy.Modulo((int)((GlobalFunction.ActiveSet.Cusp[1] * 9) / 30), 12) + 1);
                            }

                            break;
                        // D10 example: rasi 1 (even, offset 0) at 29 degrees → 290/30 = 9.67 → 9 →
                        // 10.
                        case (byte)ChartTypeN.D10:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30) * 10 / 30)
                                                             + (((arrRashi[i] - 1) % 2) * 8 + (arrRashi[i] - 1)), 12)
                                             + 1);
                            }
                            break;
                        case (byte)ChartTypeN.D11:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)((GlobalFunction.ActiveSet.PlanetDegree[i] * 11) / 30), 12) + 1);
                            }
                            break;
                        // D12 example: rasi 12 at 0 degrees → 11 + 0 = 11 → 12.
                        case (byte)ChartTypeN.D12:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo(arrRashi[i] - 1 + (int)((Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30) * 12) / 30), 12)
                                             + 1);
                            }
                            break;
                        case (byte)ChartTypeN.D16:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)((GlobalFunction.ActiveSet.PlanetDegree[i] * 16) / 30), 12) + 1);
                            }
                            break;
                        case (byte)ChartTypeN.D20:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)((GlobalFunction.ActiveSet.PlanetDegree[i] * 20) / 30), 12) + 1);
                            }
                            break;
                        // D24 example: rasi 1 (even, offset 4) at 29 degrees → 696/30 = 23.2 → 23
                        // → 27 → 3 → 4.
                        case (byte)ChartTypeN.D24:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30) * 24 / 30)
                                                             + (((arrRashi[i] - 1) % 2) == 0 ? 4 : 3), 12)
                                             + 1);
                            }
                            break;
                        case (byte)ChartTypeN.D27:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)((GlobalFunction.ActiveSet.PlanetDegree[i] * 27) / 30), 12) + 1);
                            }
                            break;
                        // Band edges are exclusive on the upper side: exactly 25 degrees falls in
                        // the last band (7 for an even, 8 for an odd 0-based rasi), and 4.99
                        // degrees gives 1 or 2.
                        case (byte)ChartTypeN.D30:
                            double deg;
                            for (i = 0; i <= 12; i++)
                            {
                                deg = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30);
                                rasi = arrRashi[i] - 1;

                                if ((rasi % 2) == 0)
                                {
                                    if (deg < 5)
                                    { z2 = 1; }
                                    else if (deg < 10)
                                    { z2 = 11; }
                                    else if (deg < 18)
                                    { z2 = 9; }
                                    else if (deg < 25)
                                    { z2 = 3; }
                                    else
                                    { z2 = 7; }
                                }
                                else if (deg < 5)
                                { z2 = 2; }
                                else if (deg < 12)
                                { z2 = 6; }
                                else if (deg < 20)
                                { z2 = 12; }
                                else if (deg < 25)
                                { z2 = 10; }
                                else
                                { z2 = 8; }
                                arrD[i] = (byte)z2;
                            }
                            break;
                        // D40 example: rasi 2 (odd, offset 6) at 29.9 degrees → 1196/30 = 39.87 →
                        // 39 → 45 → 9 → 10.
                        case (byte)ChartTypeN.D40:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30) * 40 / 30)
                                                             + (((arrRashi[i] - 1) % 2) == 0 ? 0 : 6), 12)
                                             + 1);
                            }
                            break;
                        // D45 example: rasi 4 (0-based 3 → offset 0) at 29 degrees → 1305/30 =
                        // 43.5 → 43 → 7 → 8.
                        case (byte)ChartTypeN.D45:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo((int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30) * 45 / 30)
                                                             + ((arrRashi[i] - 1) % 3) * 4, 12)
                                             + 1);
                            }
                            break;
                        // D60 example: rasi 12 at 29.5 degrees → 59 → 11 + 59 = 70 → 10 → 11.
                        case (byte)ChartTypeN.D60:
                            for (i = 0; i <= 12; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo(arrRashi[i] - 1 + (int)(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30) * 2), 12) +
                                                 1);
                            }
                            break;

                        // D31 here counts each of entries 0..9 from entry 0's rasi, so entry 0
                        // gives 0 + 1 = 1. Example: arrRashi[0] = 5 and an entry at 8 → 3 → 4.
                        // Slots 10..12 are then zeroed.
                        case (byte)ChartTypeN.D31:
                            for (i = 0; i <= 9; i++)
                            {
                                arrD[i] = (byte)(Astronomy.Modulo(arrRashi[i] - arrRashi[0], 12) + 1);
                            }
                            for (i = 10; i <= 12; i++)
                            {
                                arrD[i] = 0;
                            }

                            break;
                        // Same shift as the first overload's D32: entry 2 is moved onto entry 0's
                        // rasi and the other entries 1..9 move by the same amount, with 0 mapped
                        // to 12.
                        case (byte)ChartTypeN.D32:
                            rasi = (int)Astronomy.Modulo(arrRashi[0] - arrRashi[2], 12);

                            arrD[0] = 1;

                            for (i = 1; i <= 9; i++)
                            {
                                z2 = (int)Astronomy.Modulo(arrRashi[i] + rasi, 12);
                                if (z2 == 0)
                                { z2 = 12; }
                                arrD[i] = (byte)z2;
                            }

                            for (i = 10; i <= 12; i++)
                            {
                                arrD[i] = 0;
                            }

                            break;
                        // sid values 1..9 from the LalKitab call are copied unchanged; slot 0 is
                        // 1.
                        case (byte)ChartTypeN.D33:
                            objLK.CalculatePlanetBhavaRashiAry(sid, GlobalFunction.LKVarshYear);

                            arrD[0] = 1;
                            for (i = 1; i <= 9; i++)
                            {
                                arrD[i] = sid[i];
                            }

                            for (i = 10; i <= 12; i++)
                            {
                                arrD[i] = 0;
                            }

                            break;
                        // The D32-style shift applied to sid; slots 10..12 keep their zero from
                        // allocation.
                        case (byte)ChartTypeN.D34:
                            objLK.CalculatePlanetBhavaRashiAry(sid, GlobalFunction.LKVarshYear);
                            rasi = (int)Astronomy.Modulo(sid[0] - sid[2], 12);

                            arrD[0] = 1;

                            for (i = 1; i <= 9; i++)
                            {
                                z2 = (int)Astronomy.Modulo(sid[i] + rasi, 12);
                                if (z2 == 0)
                                { z2 = 12; }
                                arrD[i] = (byte)z2;
                            }

                            break;
                        // Example: arrRashi[0] = 3, i = 2 → house rasi (2 + 1) mod 12 = 3 →
                        // RLord(4); if the returned index holds 6, z2 = 6 − 4 = 2 and the value is
                        // (5 + 2) mod 12 + 1 = 8.
                        case (byte)ChartTypeN.D81:
                            arrD[0] = arrRashi[0];
                            for (i = 1; i <= 12; i++)
                            {
                                rasi = (int)Astronomy.Modulo(arrRashi[0] - 1 + i - 1, 12);
                                rasi = Astronomy.RLord((byte)(rasi + 1));
                                z2 = (int)Astronomy.Modulo(arrRashi[rasi] - (arrRashi[0] + i - 1), 12);
                                arrD[i] = (byte)(Astronomy.Modulo(arrRashi[rasi] - 1 + z2, 12) + 1);

                            }

                            break;
                        // The out parameter replaces arrD with the array the Jamini object
                        // produces.
                        case (byte)ChartTypeN.D82:
                            Jamini objImini = new Jamini();
                            objImini.GetDesiraHouseArray(out arrD);
                            break;
                        // Row 8 of SarvAshtak or of the selected PPOS table fills slots 1..12, and
                        // slot 0 holds entry 0's rasi, as in the first overload.
                        case (byte)ChartTypeN.SAV:
                            for (i = 1; i <= 12; i++)
                            {
                                arrD[i] = (byte)GlobalFunction.ActiveSet.SarvAshtak[8][i];
                            }
                            arrD[0] = arrRashi[0];
                            break;
                        case (byte)ChartTypeN.AS:
                            for (i = 1; i <= 12; i++)
                            {
                                arrD[i] = (byte)GlobalFunction.ActiveSet.PPOS[1][8][i];
                            }
                            arrD[0] = arrRashi[0];
                            break;
                        case (byte)ChartTypeN.CL:
                            for (i = 1; i <= 12; i++)
                            {
                                arrD[i] = (byte)GlobalFunction.ActiveSet.PPOS[2][8][i];
                            }
                            arrD[0] = arrRashi[0];
                            break;
                        case (byte)ChartTypeN.KJ:
                            for (i = 1; i <= 12; i++)
                            {
                                arrD[i] = (byte)GlobalFunction.ActiveSet.PPOS[3][8][i];
                            }
                            arrD[0] = arrRashi[0];
                            break;
                        case (byte)ChartTypeN.MR:
                            for (i = 1; i <= 12; i++)
                            {
                                arrD[i] = (byte)GlobalFunction.ActiveSet.PPOS[4][8][i];
                            }
                            arrD[0] = arrRashi[0];
                            break;
                        case (byte)ChartTypeN.PTR:
                            for (i = 1; i <= 12; i++)
                            {
                                arrD[i] = (byte)GlobalFunction.ActiveSet.PPOS[5][8][i];
                            }
                            arrD[0] = arrRashi[0];
                            break;
                        case (byte)ChartTypeN.PUTR:
                            for (i = 1; i <= 12; i++)
                            {
                                arrD[i] = (byte)GlobalFunction.ActiveSet.PPOS[6][8][i];
                            }
                            arrD[0] = arrRashi[0];
                            break;
                        case (byte)ChartTypeN.PAP:
                            for (i = 1; i <= 12; i++)
                            {
                                arrD[i] = (byte)GlobalFunction.ActiveSet.PPOS[7][8][i];
                            }
                            arrD[0] = arrRashi[0];
                            break;
                        case (byte)ChartTypeN.PO:
                            for (i = 1; i <= 12; i++)
                            {
                                arrD[i] = (byte)GlobalFunction.ActiveSet.PPOS[0][8][i];
                            }
                            arrD[0] = arrRashi[0];
                            break;

                        // Thrown for an unknown chart number and absorbed by the catch below,
                        // leaving all three outputs null.
                        default:
                            throw new Exception(Properties.Resources.strInvalidoperation);
                    }
                }
                // Assigned only after a case completes; the cusp outputs come from objHKP
                // whichever case ran.
                pChartArray = arrD;
                pCUSPRASI = objHKP.arrCuspRasi;
                pPlanetBhavaRasi = objHKP.arrPlanetInCusp;
            }
            catch (Exception)
            {
            }
        }
        #region Private Members

        /// <summary>
        /// Selects a row from the tables passed in rather than from ActiveSet, matching ShowChart's
        /// SAV and PPOS cases, and reaches the final return true on every path, including an
        /// unmatched ChartType whose throw the catch absorbs.
        /// </summary>
        internal bool MakeAshtakVargaChart(byte ChartType, short[][][] intPPOS, int[][] intSarvAshtak)
        {
            try
            {
                byte i;

                var arrRashi = GlobalFunction.ActiveSet.Rasi;

                var arrA = new byte[13];

                switch (ChartType)
                {
                    // intSarvAshtak[8] and each intPPOS[k][8] must hold at least 13 entries
                    // because indexes 1..12 are read; slot 0 takes entry 0's rasi.
                    case (byte)ChartTypeN.SAV:
                        for (i = 1; i <= 12; i++)
                        {
                            arrA[i] = (byte)intSarvAshtak[8][i];
                        }
                        arrA[0] = arrRashi[0];
                        break;
                    case (byte)ChartTypeN.AS:
                        for (i = 1; i <= 12; i++)
                        {
                            arrA[i] = (byte)intPPOS[1][8][i];
                        }
                        arrA[0] = arrRashi[0];
                        break;
                    case (byte)ChartTypeN.CL:
                        for (i = 1; i <= 12; i++)
                        {
                            arrA[i] = (byte)intPPOS[2][8][i];
                        }
                        arrA[0] = arrRashi[0];
                        break;
                    case (byte)ChartTypeN.KJ:
                        for (i = 1; i <= 12; i++)
                        {
                            arrA[i] = (byte)intPPOS[3][8][i];
                        }
                        arrA[0] = arrRashi[0];
                        break;
                    case (byte)ChartTypeN.MR:
                        for (i = 1; i <= 12; i++)
                        {
                            arrA[i] = (byte)intPPOS[4][8][i];
                        }
                        arrA[0] = arrRashi[0];
                        break;
                    case (byte)ChartTypeN.PTR:
                        for (i = 1; i <= 12; i++)
                        {
                            arrA[i] = (byte)intPPOS[5][8][i];
                        }
                        arrA[0] = arrRashi[0];
                        break;
                    case (byte)ChartTypeN.PUTR:
                        for (i = 1; i <= 12; i++)
                        {
                            arrA[i] = (byte)intPPOS[6][8][i];
                        }
                        arrA[0] = arrRashi[0];
                        break;
                    case (byte)ChartTypeN.PAP:
                        for (i = 1; i <= 12; i++)
                        {
                            arrA[i] = (byte)intPPOS[7][8][i];
                        }
                        arrA[0] = arrRashi[0];
                        break;
                    case (byte)ChartTypeN.PO:
                        for (i = 1; i <= 12; i++)
                        {
                            arrA[i] = (byte)intPPOS[0][8][i];
                        }
                        arrA[0] = arrRashi[0];
                        break;

                    default:
                        throw new Exception(Properties.Resources.strInvalidoperation);


                }
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>
        /// Chart number 1 copies the rasi values with entry 2's rasi in slot 0, 13 uses
        /// GetVarshPhalArray, and every other number reads a row of the table from
        /// CallVarshPhalDwadasvarga; any exception leaves arrChart null.
        /// </summary>
        internal void VarshCharChart(byte ChartType, out byte[] arrChart, ref VarshPhal varsh)
        {
            arrChart = null;
            try
            {
                var arrT = new byte[13];
                arrChart = new byte[13];

                // ChartType 1 copies all 13 rasi values, then overwrites slot 0 with entry 2's
                // rasi.
                if (ChartType == 1)
                {
                    for (byte i = 0; i <= 12; i++)
                    {
                        arrChart[i] = GlobalFunction.ActiveSet.Rasi[i];
                    }
                    arrChart[0] = GlobalFunction.ActiveSet.Rasi[2];
                }
                else if (ChartType == 13)
                {
                    // Entries 0..10 of the returned array are copied, so it must hold at least 11
                    // values; slots 11 and 12 are set to 0.
                    var varshPhal = varsh.GetVarshPhalArray();
                    for (byte i = 0; i <= 10; i++)
                    {
                        arrT[i] = (byte)(varshPhal[i]);
                    }
                    arrT[11] = 0;
                    arrT[12] = 0;
                    arrChart = arrT;
                }
                else
                {
                    byte[][] varsha; 

                    // The row index is ChartType − 1 for values above 1, so ChartType 2 reads row
                    // 1 and 12 reads row 11, while 0 reads row 0; varsha must have a row at that
                    // index with at least 11 entries.
                    varsh.CallVarshPhalDwadasvarga(out varsha);
                    byte tp = ChartType;
                    if (tp > 1) tp--;
                    for (byte i = 0; i <= 10; i++)
                    {
                        // Each value is shifted up by one, so a stored 0 becomes 1 and 11 becomes
                        // 12.
                        arrT[i] = (byte)((varsha[tp][i]) + 1);
                    }
                    arrT[11] = 0;
                    arrT[12] = 0;
                    arrChart = arrT;
                }
            }
            catch (Exception)
            {
                // Any failure, such as a row index beyond varsha's bounds, yields null, which
                // ShowChart passes on as pChartArray.
                arrChart = null;
            }
        }

        /// <summary>
        /// Has no try/catch, so an exception from a Mundane calculation propagates to ShowChart's
        /// catch, which then leaves all three outputs null.
        /// </summary>
        internal void MundaneChart(byte ChartType, out byte[] arrChart)
        {
            arrChart = null;
            var arrFNO = new byte[13];

            Mundane objFN = new Mundane();

            // ChartType 1 through 4 each run one Mundane calculation; any other value skips
            // straight to copying the current rasi values.
            if (ChartType == 1)
            {
                objFN.CalculateSwissIngress();
            }
            else if (ChartType == 2)
            {
                objFN.CalculateSwissEclipse();
            }
            else if (ChartType == 3)
            {
                objFN.CalculateSwissLunation();
            }
            else if (ChartType == 4)
            {
                objFN.CalculateSwissLunarReturn();
            }

            // Rasi is read after the calculation call, so the chart reflects whatever that call
            // leaves in ActiveSet.Rasi.
            for (var i = 0; i <= 12; i++)
            {
                arrFNO[i] = GlobalFunction.ActiveSet.Rasi[i];
            }

            arrChart = arrFNO;

        }
        #endregion Private Members


    }
}

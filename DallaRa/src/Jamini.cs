/*
 * Derives several per-chart tables from the shared GlobalFunction.ActiveSet: a ranking of planets
 * by degree within their sign, three state classifications, ray and ishta values, special points
 * computed from birth time in ghati, and upagraha positions with their sign flags. Each public
 * method allocates its out arrays first and fills them inside a try with an empty catch, so any
 * exception leaves the unfilled entries at zero. CallRashmiCalc prepares the astro data, the
 * strengths and the bhava tables before reading them. The CallUpagrahaCalc overloads also write
 * shared state: ActiveSet.OptSunRise, GlobalFunction.Lmt and the EphemerisInput time.
 * GetUpagrahaRasi wraps the four-output overload and returns its signs counted from 1.
 */
using System;

namespace DallaRa
{
    public partial class Jamini
    {
        /// <summary>
        /// The constructor does nothing; the methods below work only from GlobalFunction state and
        /// their own locals.
        /// </summary>
        public Jamini()
        {
        }

        /// <summary>
        /// Ranks planets 1..7 by degree within their sign, largest first, so pKaraka[planet] holds
        /// its rank 1..7; e.g. if planet 3 sits at 29.5° in its sign and no other is higher,
        /// pKaraka[3] = 1. Slot 0 is left at 0.
        /// </summary>
        public void CallKarakCalc(out short[] pKaraka)
        {
            //Function to calc Karaka
            pKaraka = new short[10];
            try
            {
                // Sized 8 so that planets can be used as indices 1..7 directly; slot 0 is never
                // read.
                double[] lpTempValue = new double[8];
                double lLargestValue;
                sbyte i;
                for (i = 1; i <= 7; i++)
                    lpTempValue[i] = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30.0D);
                for (i = 1; i <= 7; i++)
                {
                    // The search always starts from entry 1, even if that entry is already taken,
                    // because any untaken value of at least 0 beats -1 through the strict
                    // comparison below.
                    lLargestValue = lpTempValue[1];
                    sbyte j;
                    sbyte lIndex = 1;
                    for (j = 2; j <= 7; j++)
                    {
                        // The strict > means that on equal degrees the lower planet index wins and
                        // gets the better rank.
                        if (lpTempValue[j] > lLargestValue)
                        {
                            lIndex = j;
                            lLargestValue = lpTempValue[j];
                        }
                    }
                    // The pass number i is the rank, so the first pass stores 1 at the planet with
                    // the largest degree.
                    pKaraka[lIndex] = i;
                    // Marking the taken entry with -1 keeps it from winning again, since every
                    // Modulo(x, 30) value is at least 0; each pass therefore picks the next largest.
                    lpTempValue[lIndex] = -1D;
                }
                // Planets 8 and 9 are not ranked; they are given the fixed values 8 and 9.
                pKaraka[8] = 8;
                pKaraka[9] = 9;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills three classifications for planets 1..9: pBaladi from the degree within the sign
        /// and sign parity, pDeeptadi from combustion and the GetPlacement code, and pSayanadi from
        /// nakshatra, degree, birth ghati and Rasi[0]. Slot 0 of each array stays 0.
        /// </summary>
        public void CallAvasthaCalc(out sbyte[] pBaladi, out sbyte[] pDeeptadi, out sbyte[] pSayanadi)
        {
            //Function to Calc Avastha (0=Bala,1=Kumara,2=Yuva,3=Vruddha,4=Mrutha)
            pBaladi = new sbyte[10]; //For Jamini
            pDeeptadi = new sbyte[10];
            pSayanadi = new sbyte[10];
            try
            {
                byte[] lpPlntpos = new byte[10];
                double[] lpTempValue = new double[10];
                Teva lTeva = new Teva();
                double ll;
                sbyte i, lTemp, kuj, r, zx, dib;
                for (i = 1; i <= 9; i++)
                    lpTempValue[i] = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30.0D);

                // Baladi for Jamini system
                for (i = 1; i <= 9; i++)
                {
                    // Splits the 30° sign into five 6° bands, 0..4; e.g. 14.2° gives Floor(2.37) =
                    // 2.
                    lTemp = (sbyte)System.Math.Floor(lpTempValue[i] / 6.0D);
                    // In an even-numbered sign the order is reversed with 4 - band, so 3.0° (band
                    // 0) becomes 4, while band 2 stays 2.
                    kuj = (sbyte)(GlobalFunction.ActiveSet.Rasi[i] % 2);
                    if (kuj == 0)
                        lTemp = (sbyte)(4 - lTemp);

                    pBaladi[i] = lTemp;
                }

                // Deeptadi 
                lTeva.GetPlacement(ref lpPlntpos, GlobalFunction.ActiveSet.Rasi, GlobalFunction.ActiveSet.PlanetDegree);
                // lpPlntpos holds the placement code that GetPlacement wrote for each planet, and
                // the branches below map it to a state value.
                for (i = 1; i <= 9; i++)
                {
                    lTemp = 0;
                    // Combustion overrides every placement code and gives 8.
                    if (GlobalFunction.ActiveSet.Combust[i] > 0)
                        lTemp = 8;
                    else
                    {
                        // Code 1 maps to 0, codes 2 and 3 to 1, code 4 to 2, code 6 to 7 and code
                        // 7 to 6; any other code falls through to the house test.
                        if (lpPlntpos[i] == 1)
                            lTemp = 0;
                        else
                        {
                            if ((lpPlntpos[i] == 3) || (lpPlntpos[i] == 2))
                                lTemp = 1;
                            else
                            {
                                if (lpPlntpos[i] == 4)
                                    lTemp = 2;
                                else
                                {
                                    if (lpPlntpos[i] == 6)
                                        lTemp = 7;
                                    else
                                    {
                                        if (lpPlntpos[i] == 7)
                                            lTemp = 6;
                                        else
                                        {
                                            // zx is the sign's house counted from the sign in
                                            // Rasi[0], 1..12, e.g. Rasi 5 with Rasi[0] 3 gives
                                            // Modulo(2, 12) + 1 = 3.
                                            zx = (sbyte)(Astronomy.Modulo(GlobalFunction.ActiveSet.Rasi[i] - GlobalFunction.ActiveSet.Rasi[0], 12D) + 1D);
                                            // Houses 1, 8, 10 and 11 give 5, houses 2, 7, 9 and 12
                                            // give 3, and the rest (3 to 6) give 4.
                                            switch (zx)
                                            {
                                                case 1:
                                                case 8:
                                                case 10:
                                                case 11:
                                                    lTemp = 5;
                                                    break;
                                                case 2:
                                                case 7:
                                                case 9:
                                                case 12:
                                                    lTemp = 3;
                                                    break;
                                                default:
                                                    lTemp = 4;
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    pDeeptadi[i] = lTemp;
                }

                // Sayanadi 
                Astronomy lAstro = new Astronomy();
                // kuj is reused here to hold Nakshatra[2], which is added for every planet below.
                kuj = (sbyte)GlobalFunction.ActiveSet.Nakshatra[2];
                // Birth time in ghati, as returned by TimeToGhati; its fraction survives into the
                // sum but is dropped by the sbyte cast.
                ll = lAstro.TimeToGhati(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
                r = (sbyte)GlobalFunction.ActiveSet.Rasi[0];
                for (i = 1; i <= 9; i++)
                {
                    lTemp = (sbyte)GlobalFunction.ActiveSet.Nakshatra[i];
                    dib = i;
                    // Counts 3.333333° parts of the degree within the sign, starting at 1; e.g.
                    // 10.0° gives Floor(3.0000003 + 1) = 4.
                    zx = (sbyte)System.Math.Floor(lpTempValue[i] / 3.333333 + 1D);
                    // Worked case: nakshatra 4, planet 2 and part 3 give 24; with kuj 10, ghati
                    // 20.5 and Rasi[0] 5 the sum is 58.5, Modulo 12 gives 10.5, and the cast
                    // stores 10.
                    lTemp = (sbyte)Astronomy.Modulo(((lTemp * dib * zx) + kuj + ll + r - 1), 12D);
                    pSayanadi[i] = lTemp;
                }// End for i=1 to 9
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Computes pKIRAN for planets 1..7 from their angular distance to a fixed reference
        /// degree, scaled by a placement multiplier. pISTR for planets 1..7 averages a scaled
        /// SHAD[19] value with the planet's position inside its bhava half; planets 8 and 9 take
        /// only that position value.
        /// </summary>
        public void CallRashmiCalc(out float[] pKIRAN, out float[] pISTR)
        {
            //Function to Calc Rasmi Sadhana (0 KIRAN , 1 ISTR)
            pKIRAN = new float[10]; /*Kirana*/
            pISTR = new float[10]; /*Ishta*/
            try
            {
                Teva Teva1 = new Teva();
                Astronomy Astronomy1 = new Astronomy();
                House_KP House_KP1 = new House_KP();
                // Multiplier indexed by the status value from lpStatus below, so status 0
                // multiplies by 0 and status 1 by 3.
                float[] lpDifValue = new float[] { 0, 3, 2, 1.5f, 1.333333f, 1.2f, 1, 0.5f, 0.40f };
                // Reference degree for each planet 1..9; only entries 1..7 are used, in the KIRAN
                // loop.
                int[] lpDist = new int[]{0, 10, 33, 298, 165, 95,
            357, 200, 75, 255};
                // Largest possible kirana for planets 1..7, reached when the planet stands exactly
                // at its reference degree.
                byte[] lpMaxValue = new byte[] { 0, 10, 9, 5, 5, 7, 8, 5 };
                byte i, j, k;

                byte[] lpOwner = new byte[13];
                byte[] lpStatus = new byte[8];
                double[] lpShadtaValue = new double[7];
                double[] lpObjDist = new double[10];
                double lTemp, r;
                byte[] lpPrapta = new byte[10];

                // SetAstroData and the optional CalculateChartStrengths call run before FillBhava and before SHAD[19]
                // is read, so those values come from the current chart.
                Astronomy1.SetAstroData();
                // lpPrapta receives the same placement codes that CallAvasthaCalc uses; here they
                // set the status of planets 1..7.
                Teva1.GetPlacement(ref lpPrapta, GlobalFunction.ActiveSet.Rasi, GlobalFunction.ActiveSet.PlanetDegree);
                if ((GlobalFunction.ActiveSet.StrengthsCalculated == false))
                    Astronomy1.CalculateChartStrengths();
                House_KP1.FillBhava(GlobalFunction.ActiveSet.Cusp[1], GlobalFunction.ActiveSet.Cusp[10]);
                // SHAD[19] entries 1..7 are shifted down to 0..6, so planet k is read back as
                // lpShadtaValue[k - 1].
                for (k = 0; k < 7; k++)
                    lpShadtaValue[k] = GlobalFunction.ActiveSet.SHAD[19][k + 1];
                // Signs are stored counted from 0; the +1 in the status step turns them back into
                // 1..12 for RLord.
                for (k = 0; k <= 12; k++)
                    lpOwner[k] = (byte)(GlobalFunction.ActiveSet.Rasi[k] - 1);

                //stat
                for (k = 1; k <= 7; k++)
                {
                    // Placement codes 0..3 serve directly as status. Larger codes are replaced by
                    // 6 minus FriendTemporary[lord of the planet's sign][planet].
                    if (lpPrapta[k] <= 3)
                        lpStatus[k] = (lpPrapta[k]);
                    else
                        lpStatus[k] = (byte)(6 - GlobalFunction.ActiveSet.FriendTemporary[Astronomy.RLord((byte)(lpOwner[k] + 1))][k]);
                }

                //KIRAN
                for (k = 1; k <= 7; k++)
                {
                    // Distance from the reference degree, folded so that r is in 0..180; e.g. 350°
                    // away becomes 10.
                    r = Astronomy.Modulo((GlobalFunction.ActiveSet.PlanetDegree[k] - lpDist[k]), 360.0D);
                    if ((r > 180))
                        r = (360 - r);

                    // The kirana falls linearly from the maximum at r = 0 to 0 at r = 180; e.g.
                    // planet 1 at 100° gives r = 90 and 10 × 90 / 180 = 5.
                    pKIRAN[k] = (float)(lpMaxValue[k] * (180 - r) / 180);
                    // Planets 1..5 lose their kirana entirely when combust; planets 6 and 7 are
                    // always scaled by their multiplier.
                    if (((k != 7) && (k != 6)))
                    {
                        if (GlobalFunction.ActiveSet.Combust[k] <= 0)
                            pKIRAN[k] = (lpDifValue[lpStatus[k]] * pKIRAN[k]);
                        else
                        {
                            pKIRAN[k] = 0;
                        }
                    }
                    else
                        pKIRAN[k] = (lpDifValue[lpStatus[k]] * pKIRAN[k]);
                }
                // Planets 8 and 9 get no kirana.
                pKIRAN[8] = 0;
                pKIRAN[9] = 0;

                // For each planet, searches the 12 bhavas for the half it falls in. The first half
                // runs from bhavaStart to BhavaMiddle, the second from BhavaMiddle to the next
                // bhavaStart, and each side must be within 30°. lpObjDist stores the remaining
                // distance to the far edge as a floored percentage of that half; e.g. start 40,
                // middle 55 and planet 50 give Floor(5 × 100 / 15) = 33. If no half matches, the
                // value stays 0.
                for (k = 1; k <= 9; k++)
                {
                    for (j = 0; j <= 11; j++)
                    {
                        lTemp = Astronomy.Modulo((GlobalFunction.ActiveSet.PlanetDegree[k] - House_KP1.bhavaStart[j + 1]), 360.0D);
                        r = Astronomy.Modulo((House_KP1.BhavaMiddle[j + 1] - GlobalFunction.ActiveSet.PlanetDegree[k]), 360.0D);
                        if (((lTemp <= 30)
                                    && (r <= 30)))
                        {
                            // The break stops the search at the first matching bhava, so a later
                            // match cannot overwrite the value.
                            lpObjDist[k] = System.Math.Floor((r * 100.0D) / Astronomy.Modulo((House_KP1.BhavaMiddle[j + 1] - House_KP1.bhavaStart[j + 1]), 360.0D));
                            break;
                        }
                        else
                        {
                            // This is the second-half test; lTemp is recomputed here from the
                            // middle rather than the start of the bhava.
                            lTemp = Astronomy.Modulo((GlobalFunction.ActiveSet.PlanetDegree[k] - House_KP1.BhavaMiddle[j + 1]), 360.0D);
                            // i is the next house, 1..12; after the twelfth house it wraps
                            // round to the first.
                            i = (byte)(Astronomy.Modulo(j + 1, 12.0D) + 1);
                            if (i <= 12)
                            {
                                r = Astronomy.Modulo((House_KP1.bhavaStart[i] - GlobalFunction.ActiveSet.PlanetDegree[k]), 360.0D);
                                if (((lTemp <= 30)
                                            && (r <= 30)))
                                {
                                    // The second-half span runs from this bhava's middle to the
                                    // next bhava's start.
                                    lpObjDist[k] = System.Math.Floor((r * 100.0D) / Astronomy.Modulo((House_KP1.bhavaStart[i] - House_KP1.BhavaMiddle[j + 1]), 360.0D));
                                    break;
                                }
                            }
                        }
                    }
                }

                //ISTR
                for (k = 1; k <= 9; k++)
                {
                    if (k <= 7)
                    {
                        // Maps the SHAD[19] value onto a percentage with (value - 4) × 100 / 6,
                        // floored; e.g. 7 gives 50. The next line averages it with lpObjDist, so
                        // 50 and 33 give Floor(41.5) = 41.
                        pISTR[k] = ((float)System.Math.Floor((double)((lpShadtaValue[(k - 1)] - 4) * 100.0f / 6.0f)));
                        pISTR[k] = ((float)System.Math.Floor((double)((pISTR[k] + lpObjDist[k]) / 2)));
                    }
                    else
                        pISTR[k] = Convert.ToSingle(lpObjDist[k]);
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds six points, each as a sign index from Floor(r / 30) and a degree within the sign,
        /// from the birth ghati times a factor plus a reference longitude. Slot 4 uses factor 12,
        /// slot 1 factor 6, slot 2 factor 30 and slot 0 factor 120; slot 5 is derived from slot 4
        /// and the degree in PlanetDegree[0], and slot 3 from the planet with the largest degree
        /// within its sign.
        /// </summary>
        public void CallPranpadaCalc(out byte[] pHLRasi, out double[] pHLDeg)
        {
            //pHL 
            pHLRasi = new byte[6];
            pHLDeg = new double[6];
            try
            {
                Astronomy Astronomy1 = new Astronomy();
                byte i;
                byte[] LSign = new byte[13];
                double lTemp = Astronomy1.TimeToGhati(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
                // Signs are stored counted from 0, so the parity tests below treat sign index 1
                // (the second sign) as odd.
                for (i = 0; i <= 12; i++)
                    LSign[i] = (byte)(GlobalFunction.ActiveSet.Rasi[i] - 1);

                double r = lTemp;
                r = r * 12.0D;
                // The reference longitude is PlanetDegree[1] when LSign[0] is even and
                // PlanetDegree[0] when it is odd; e.g. LSign[0] = 4 gives Modulo(5, 2) = 1.
                r = Astronomy.Modulo(r + GlobalFunction.ActiveSet.PlanetDegree[((short)Astronomy.Modulo((LSign[0] + 1), 2.0D))], 360.0D);

                // Floor(r / 30) turns the longitude into a sign index 0..11, and the next line
                // keeps the degree within it.
                pHLRasi[4] = System.Convert.ToByte(System.Math.Floor(r / 30.0D));
                pHLDeg[4] = Astronomy.Modulo(r, 30.0D); //bhava

                // When that sign index is odd, the longitude is mirrored as 360 - r before the
                // next step.
                if ((Astronomy.Modulo(pHLRasi[4], 2.0D) == 1))
                {
                    r = (360 - r);
                }
                double loc;
                // loc is PlanetDegree[0], mirrored when the sign in LSign[0] has an odd index.
                if ((Astronomy.Modulo(LSign[0], 2.0D) == 1))
                {
                    loc = (360 - GlobalFunction.ActiveSet.PlanetDegree[0]);
                }
                else
                {
                    loc = GlobalFunction.ActiveSet.PlanetDegree[0];
                }

                // When exactly one of the two sign indices is odd, loc is subtracted; when both
                // are odd or both even, it is added.
                if (((Astronomy.Modulo(pHLRasi[4], 2.0D) + Astronomy.Modulo(LSign[0], 2.0D)) == 1))
                {
                    r = Astronomy.Modulo((r - loc), 360.0D);
                }
                else
                {
                    r = Astronomy.Modulo((r + loc), 360.0D);
                }

                // The result is mirrored again if it lands in an odd sign index; slot 5 is then
                // taken from it.
                if ((Astronomy.Modulo(System.Math.Floor((r / 30)), 2.0D) == 1))
                {
                    r = (360 - r);
                }
                pHLRasi[5] = System.Convert.ToByte(System.Math.Floor(r / 30.0D));
                pHLDeg[5] = Astronomy.Modulo(r, 30.0D);//bhava


                r = lTemp;
                r = r * 6;
                // Slot 1 uses the same parity-chosen reference longitude as slot 4, with ghati ×
                // 6.
                r = Astronomy.Modulo((r + GlobalFunction.ActiveSet.PlanetDegree[((short)Astronomy.Modulo((LSign[0] + 1), 2.0D))]), 360.0D);

                pHLRasi[1] = System.Convert.ToByte(System.Math.Floor(r / 30.0D));
                pHLDeg[1] = Astronomy.Modulo(r, 30.0D); //bhava

                r = lTemp;
                r = r * 30;
                // Slot 2 uses ghati × 30 from PlanetDegree[1] regardless of parity.
                r = Astronomy.Modulo((r + GlobalFunction.ActiveSet.PlanetDegree[1]), 360.0D);

                pHLRasi[2] = System.Convert.ToByte(System.Math.Floor(r / 30.0D));
                pHLDeg[2] = Astronomy.Modulo(r, 30.0D); //bhava
                // The added offset is 120 × (3 - LSign[1] mod 3); e.g. LSign[1] = 4 gives 1 and
                // adds 240°.
                r = Astronomy.Modulo(((lTemp * 120) + GlobalFunction.ActiveSet.PlanetDegree[1] + (120 * (3 - Astronomy.Modulo(LSign[1], 3.0D)))), 360.0D);

                pHLRasi[0] = System.Convert.ToByte(System.Math.Floor(r / 30.0D));
                pHLDeg[0] = Astronomy.Modulo(r, 30.0D); // bhava


                // Finds, among planets 1..8, the one with the largest degree within its sign (the
                // first wins ties) and keeps its full longitude in ld. If no planet has more than
                // 0° in its sign, ld keeps loc.
                r = 0;
                double ld = loc;
                for (i = 1; i <= 8; i++)
                {
                    if (Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30.0D) > r)
                    {
                        r = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30.0D);
                        ld = GlobalFunction.ActiveSet.PlanetDegree[i];
                    }
                }

                // Nine times the longitude, wrapped; e.g. ld = 100 gives 900 mod 360 = 180, so
                // slot 3 is sign index 6 at 0°.
                r = Astronomy.Modulo((ld * 9), 360.0D);

                pHLRasi[3] = System.Convert.ToByte(System.Math.Floor((r / 30)));
                pHLDeg[3] = Astronomy.Modulo(r, 30.0D); //bhava

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills 13 positions: 0 is PlanetDegree[0], 1..5 are ascendants at the ends of set parts
        /// of the birth day or night, 6..10 are derived in a chain from PlanetDegree[1], 11 is an
        /// ascendant at a thirtieth part, and 12 is 0. Exal is 1 for an exalted sign, 7 for a
        /// debilitated one and 0 otherwise; Plac is 2 for a friendly sign. Both are set only for
        /// positions 0..10.
        /// </summary>
        public void CallUpagrahaCalc(out double[] UPDEGREE, out byte[] UPPlnrashi, out byte[] Exal, out byte[] Plac)
        {
            //Function to Calc Upagraha degree-UPDEGREE, Rasi No-UPPlnrashi, Exal-Exal, Plac-Plac
            UPDEGREE = new double[13];
            UPPlnrashi = new byte[13];
            Exal = new byte[13];
            Plac = new byte[13];
            try
            {
                double[] lpPositions = new double[13];
                Astronomy lAstro = new Astronomy();
                byte[] lpExalt = new byte[11];
                byte[] lpDeblit = new byte[11];
                byte[] lpFriend = new byte[11];
                byte[] lpWeek = new byte[8];
                byte[] lpRasi = new byte[13];
                double lSunRise, lTemp, lDob, lStart, lDayIncreament, lIncreament, lPart2, resIns;
                short lsh, lj;
                TmType lTime = new TmType();
                // The flag is cleared on the shared chart before the sunrise and sunset calls and
                // is not restored afterwards.
                GlobalFunction.ActiveSet.OptSunRise = false;

                // Sunrise and sunset as numbers on the same hour scale as Lmt, which is compared
                // against them below.
                lSunRise = lAstro.TimeNum(lAstro.SunRise(GlobalFunction.ActiveSet.DayNum));
                lDob = lAstro.TimeNum(lAstro.SunSet(GlobalFunction.ActiveSet.DayNum));
                lTemp = (lAstro.MidnightDayNum(GlobalFunction.ActiveSet.DOB) + 7306);
                lTemp = lTemp + ((GlobalFunction.ActiveSet.TOB.Hour +
                                ((GlobalFunction.ActiveSet.TOB.Minute + GlobalFunction.ActiveSet.TOB.Second / 60.0D) / 60.0D)
                                 + (GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15.0D
                                 + GlobalFunction.ActiveSet.dTCor) / 24.0D);

                for (lsh = 0; lsh <= 12; lsh++)
                    lpRasi[lsh] = (byte)(GlobalFunction.ActiveSet.Rasi[lsh] - 1);

                lpPositions[0] = GlobalFunction.ActiveSet.PlanetDegree[0];
                // Chain example with PlanetDegree[1] = 10: slot 6 is 143.33, slot 7 is 216.67,
                // slot 8 is 36.67, slot 9 is 323.33 and slot 10 is 340.
                lpPositions[6] = Astronomy.Modulo((GlobalFunction.ActiveSet.PlanetDegree[1] + 133.33333333), 360.0D);
                lpPositions[7] = Astronomy.Modulo((360 - lpPositions[6]), 360.0D);
                lpPositions[8] = Astronomy.Modulo((180 + lpPositions[7]), 360.0D);
                lpPositions[9] = Astronomy.Modulo((360 - lpPositions[8]), 360.0D);
                lpPositions[10] = Astronomy.Modulo((16.66666666 + lpPositions[9]), 360.0D);
                // The value 99 matches no sign index 0..11, so positions 0..5 always get Exal 0.
                for (lsh = 0; lsh <= 5; lsh++)
                {
                    lpExalt[lsh] = 99;
                    lpDeblit[lsh] = 99;
                }
                // These tables hold sign indices counted from 0, the same scale as UPPlnrashi.
                lpExalt[6] = 4;
                lpExalt[7] = 7;
                lpExalt[8] = 2;
                lpExalt[9] = 8;
                lpExalt[10] = 10;
                lpDeblit[6] = 10;
                lpDeblit[7] = 1;
                lpDeblit[8] = 8;
                lpDeblit[9] = 2;
                lpDeblit[10] = 4;
                // With 99 in slot 0, the ascendant position never gets Plac 2.
                lpFriend[0] = 99;
                lpFriend[1] = 10;
                lpFriend[2] = 9;
                lpFriend[3] = 7;
                lpFriend[4] = 8;
                lpFriend[5] = 2;
                lpFriend[6] = 9;
                lpFriend[7] = 2;
                lpFriend[8] = 8;
                lpFriend[9] = 3;
                lpFriend[10] = 3;
                // Local mean time in hours: clock time plus (longitude - zone) / 15 plus the time
                // correction. For example, 10:30:00 with longitude 80 and zone 82.5 gives 10.5 -
                // 0.1667 = 10.333. It is stored in the global GlobalFunction.Lmt.
                GlobalFunction.Lmt = GlobalFunction.ActiveSet.TOB.Hour +
                                GlobalFunction.ActiveSet.TOB.Minute / 60.0D +
                                GlobalFunction.ActiveSet.TOB.Second / 3600.0D +
                                (GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15.0D + GlobalFunction.ActiveSet.TCor;
                // lsh becomes 0 for a birth between sunrise and sunset and 1 otherwise; it is
                // reused as the loop counter afterwards.
                if ((GlobalFunction.Lmt >= lSunRise) && (GlobalFunction.Lmt < lDob))
                {
                    lsh = 0;
                }
                else
                {
                    lsh = 1;
                }
                // Day length, replaced by the night length 24 - day for a night birth; one eighth
                // of it is the length of each part.
                lTemp = (lDob - lSunRise);

                if ((lsh == 1))
                    lTemp = (24 - lTemp);
                lPart2 = (lTemp / 8);
                // lj is a weekday number 0..6 from DayNum shifted by dZone / 360. A night birth
                // starts the count four days later.
                lj = (short)Astronomy.Modulo((GlobalFunction.ActiveSet.DayNum + (GlobalFunction.ActiveSet.dZone / 360.0D) - 1), 7.0D);
                lStart = lj;
                if ((lsh == 1))
                    lStart = (short)Astronomy.Modulo((lj + 4), 7.0D);
                lDayIncreament = lSunRise;
                if ((lsh == 1))
                    lDayIncreament = lDob;
                // Part offsets for positions 1..5; lpWeek[0], [6] and [7] are never assigned and
                // stay 0.
                lpWeek[1] = 6; lpWeek[2] = 0; lpWeek[3] = 2; lpWeek[4] = 4; lpWeek[5] = 3;
                for (lsh = 1; lsh <= 5; lsh++)
                {
                    // Part number (lpWeek - lStart) mod 7 + 1, multiplied by the part length and
                    // added to sunrise or sunset; e.g. lStart 2 and lpWeek[1] = 6 give 5 parts
                    // past the start.
                    resIns = ((Astronomy.Modulo((lpWeek[lsh] - lStart), 7.0D) + 1) * lPart2 + lDayIncreament);
                    lTime.NumToTmType(resIns);
                    lIncreament = lAstro.Days(GlobalFunction.ActiveSet.DOB, lTime);
                    // The global EphemerisInput time is set to this moment before the ascendant
                    // functions are called.
                    GlobalFunction.EphemerisInput.hour = lTime.Hour; GlobalFunction.EphemerisInput.min = lTime.Minute; GlobalFunction.EphemerisInput.sec = lTime.Second;
                    // With an ayanamsa chosen, the longitude is the sum of the three CalcAscendant, CalcAyanamsa and
                    // CalcNutation terms minus the ayanamsa term; otherwise CalcAscendant alone is used.
                    if ((GlobalFunction.OptAyanamsaIndex > 0))
                    {
                        lpPositions[lsh] = (lAstro.CalcAscendant(lIncreament) + lAstro.CalcAyanamsa(lIncreament) + lAstro.CalcNutation(lIncreament) - lAstro.CalcCustomAyanamsa(lIncreament, GlobalFunction.OptAyanamsaIndex));
                    }
                    else
                        lpPositions[lsh] = lAstro.CalcAscendant(lIncreament);
                }
                // Once the loop ends, lsh is 6, so lpWeek[6] (still 0) is read here. The part
                // length is one thirtieth, and with lStart 2 the time is (5 × 4 + 2) = 22 parts
                // past the start.
                lPart2 = (lTemp / 30);
                resIns = ((((Astronomy.Modulo((lpWeek[lsh] - lStart), 7.0D) * 4.0D) + 2.0D) * lPart2 + lDayIncreament));
                lTime.NumToTmType(resIns);
                lIncreament = lAstro.Days(GlobalFunction.ActiveSet.DOB, lTime);
                GlobalFunction.EphemerisInput.hour = lTime.Hour; GlobalFunction.EphemerisInput.min = lTime.Minute; GlobalFunction.EphemerisInput.sec = lTime.Second;
                if ((GlobalFunction.OptAyanamsaIndex > 0))
                {
                    lpPositions[11] = (lAstro.CalcAscendant(lIncreament) + lAstro.CalcAyanamsa(lIncreament) + lAstro.CalcNutation(lIncreament) - lAstro.CalcCustomAyanamsa(lIncreament, GlobalFunction.OptAyanamsaIndex));
                }
                else
                    lpPositions[11] = lAstro.CalcAscendant(lIncreament);

                // Position 12 is fixed at 0, so it reports sign index 0 at 0°.
                lpPositions[12] = 0;
                for (lsh = 0; lsh <= 12; lsh++)
                {
                    // Degree within the sign and sign index counted from 0, for every position
                    // 0..12.
                    UPDEGREE[lsh] = Astronomy.Modulo(lpPositions[lsh], 30.0D);
                    UPPlnrashi[lsh] = (byte)(System.Math.Floor((lpPositions[lsh] / 30.0D)));
                }

                // Positions 11 and 12 are outside this loop and keep Exal and Plac at 0.
                for (lsh = 0; lsh <= 10; lsh++)
                {
                    if (UPPlnrashi[lsh] == lpExalt[lsh])
                    {
                        Exal[lsh] = 1;
                    }
                    else if (UPPlnrashi[lsh] == lpDeblit[lsh])
                    {
                        Exal[lsh] = 7;
                    }
                    else
                    {
                        Exal[lsh] = 0;
                    }

                    if (UPPlnrashi[lsh] == lpFriend[lsh])
                    {
                        Plac[lsh] = 2;
                    }
                    else
                    {
                        Plac[lsh] = 0;
                    }
                }

                // Puts the birth time back into EphemerisInput, which the loop had left at the
                // last computed moment.
                GlobalFunction.EphemerisInput.hour = GlobalFunction.ActiveSet.TOB.Hour; GlobalFunction.EphemerisInput.min = GlobalFunction.ActiveSet.TOB.Minute; GlobalFunction.EphemerisInput.sec = GlobalFunction.ActiveSet.TOB.Second;
                resIns = lAstro.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
                lTemp = lAstro.CalcAscendant(resIns);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs the four-output upagraha calculation and returns its sign indices as 1..12. The
        /// arrays first allocated here are replaced by the ones the call allocates.
        /// </summary>
        internal void GetUpagrahaRasi(out byte[] pRasi)
        {
            double[] lpPositions = new double[13];
            byte[] lpExal = new byte[13];
            byte[] lpPlac = new byte[13];
            byte[] lpRashi = new byte[13];
            this.CallUpagrahaCalc(out  lpPositions, out  lpRashi, out  lpExal, out  lpPlac);
            pRasi = new byte[13];
            for (int ld = 0; ld <= 12; ld++)
            {
                pRasi[ld] = (byte)(lpRashi[ld] + 1);
            }
            // Position 12 holds 0°, which would otherwise become sign 1; it is forced back to 0.
            pRasi[12] = 0;
        }
        /// <summary>
        /// Follows the same steps and shared-state writes as the four-output overload, and also
        /// returns a nakshatra number and a quarter for each of the 13 positions.
        /// </summary>
        public void CallUpagrahaCalc(out double[] UPDEGREE, out byte[] UPPlnrashi, out byte[] Exal, out byte[] Plac, out byte[] UPNak, out int[] UPCharan)
        {
            //Function to Calc Upgraha With Nak and Charan
            UPDEGREE = new double[13];
            UPPlnrashi = new byte[13];
            Exal = new byte[13];
            Plac = new byte[13];
            UPNak = new byte[13];
            UPCharan = new int[13];
            try
            {
                double[] lpPositions = new double[13];
                Astronomy lAstro = new Astronomy();
                byte[] lpExalt = new byte[11];
                byte[] lpDeblit = new byte[11];
                byte[] lpFriend = new byte[11];
                byte[] lpWeek = new byte[8];
                byte[] lpRasi = new byte[13];
                double lSunRise, lTemp, lDob, lStart, lDayIncreament, lIncreament, lPart2, resIns;
                short lsh, lj;
                TmType lTime = new TmType();
                // As in the other overload, the shared OptSunRise flag is cleared here and not
                // restored.
                GlobalFunction.ActiveSet.OptSunRise = false;

                lSunRise = lAstro.TimeNum(lAstro.SunRise(GlobalFunction.ActiveSet.DayNum));
                lDob = lAstro.TimeNum(lAstro.SunSet(GlobalFunction.ActiveSet.DayNum));
                lTemp = (lAstro.MidnightDayNum(GlobalFunction.ActiveSet.DOB) + 7306);
                lTemp = lTemp + ((GlobalFunction.ActiveSet.TOB.Hour +
                                ((GlobalFunction.ActiveSet.TOB.Minute + GlobalFunction.ActiveSet.TOB.Second / 60.0D) / 60.0D)
                                 + (GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15.0D
                                 + GlobalFunction.ActiveSet.dTCor) / 24.0D);

                for (lsh = 0; lsh <= 12; lsh++)
                    lpRasi[lsh] = (byte)(GlobalFunction.ActiveSet.Rasi[lsh] - 1);

                lpPositions[0] = GlobalFunction.ActiveSet.PlanetDegree[0];
                lpPositions[6] = Astronomy.Modulo((GlobalFunction.ActiveSet.PlanetDegree[1] + 133.33333333), 360.0D);
                lpPositions[7] = Astronomy.Modulo((360 - lpPositions[6]), 360.0D);
                lpPositions[8] = Astronomy.Modulo((180 + lpPositions[7]), 360.0D);
                lpPositions[9] = Astronomy.Modulo((360 - lpPositions[8]), 360.0D);
                lpPositions[10] = Astronomy.Modulo((16.66666666 + lpPositions[9]), 360.0D);
                for (lsh = 0; lsh <= 5; lsh++)
                {
                    lpExalt[lsh] = 99;
                    lpDeblit[lsh] = 99;
                }
                lpExalt[6] = 4;
                lpExalt[7] = 7;
                lpExalt[8] = 2;
                lpExalt[9] = 8;
                lpExalt[10] = 10;
                lpDeblit[6] = 10;
                lpDeblit[7] = 1;
                lpDeblit[8] = 8;
                lpDeblit[9] = 2;
                lpDeblit[10] = 4;
                lpFriend[0] = 99;
                lpFriend[1] = 10;
                lpFriend[2] = 9;
                lpFriend[3] = 7;
                lpFriend[4] = 8;
                lpFriend[5] = 2;
                lpFriend[6] = 9;
                lpFriend[7] = 2;
                lpFriend[8] = 8;
                lpFriend[9] = 3;
                lpFriend[10] = 3;
                // Writes the same global local mean time as the four-output overload, so whichever
                // overload runs last sets GlobalFunction.Lmt.
                GlobalFunction.Lmt = GlobalFunction.ActiveSet.TOB.Hour +
                                GlobalFunction.ActiveSet.TOB.Minute / 60.0D +
                                GlobalFunction.ActiveSet.TOB.Second / 3600.0D +
                                (GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15.0D + GlobalFunction.ActiveSet.TCor;
                if ((GlobalFunction.Lmt >= lSunRise) && (GlobalFunction.Lmt < lDob))
                {
                    lsh = 0;
                }
                else
                {
                    lsh = 1;
                }
                lTemp = (lDob - lSunRise);

                if ((lsh == 1))
                    lTemp = (24 - lTemp);
                lPart2 = (lTemp / 8);
                lj = (short)Astronomy.Modulo((GlobalFunction.ActiveSet.DayNum + (GlobalFunction.ActiveSet.dZone / 360.0D) - 1), 7.0D);
                lStart = lj;
                if ((lsh == 1))
                    lStart = (short)Astronomy.Modulo((lj + 4), 7.0D);
                lDayIncreament = lSunRise;
                if ((lsh == 1))
                    lDayIncreament = lDob;
                lpWeek[1] = 6; lpWeek[2] = 0; lpWeek[3] = 2; lpWeek[4] = 4; lpWeek[5] = 3;
                for (lsh = 1; lsh <= 5; lsh++)
                {
                    resIns = ((Astronomy.Modulo((lpWeek[lsh] - lStart), 7.0D) + 1) * lPart2 + lDayIncreament);
                    lTime.NumToTmType(resIns);
                    lIncreament = lAstro.Days(GlobalFunction.ActiveSet.DOB, lTime);
                    GlobalFunction.EphemerisInput.hour = lTime.Hour; GlobalFunction.EphemerisInput.min = lTime.Minute; GlobalFunction.EphemerisInput.sec = lTime.Second;
                    if ((GlobalFunction.OptAyanamsaIndex > 0))
                    {
                        lpPositions[lsh] = (lAstro.CalcAscendant(lIncreament) + lAstro.CalcAyanamsa(lIncreament) + lAstro.CalcNutation(lIncreament) - lAstro.CalcCustomAyanamsa(lIncreament, GlobalFunction.OptAyanamsaIndex));
                    }
                    else
                        lpPositions[lsh] = lAstro.CalcAscendant(lIncreament);
                }
                // Here too the loop leaves lsh at 6, so the unassigned lpWeek[6] = 0 sets the
                // thirtieth-part time.
                lPart2 = (lTemp / 30);
                resIns = ((((Astronomy.Modulo((lpWeek[lsh] - lStart), 7.0D) * 4.0D) + 2.0D) * lPart2 + lDayIncreament));
                lTime.NumToTmType(resIns);
                lIncreament = lAstro.Days(GlobalFunction.ActiveSet.DOB, lTime);
                GlobalFunction.EphemerisInput.hour = lTime.Hour; GlobalFunction.EphemerisInput.min = lTime.Minute; GlobalFunction.EphemerisInput.sec = lTime.Second;
                if ((GlobalFunction.OptAyanamsaIndex > 0))
                {
                    lpPositions[11] = (lAstro.CalcAscendant(lIncreament) + lAstro.CalcAyanamsa(lIncreament) + lAstro.CalcNutation(lIncreament) - lAstro.CalcCustomAyanamsa(lIncreament, GlobalFunction.OptAyanamsaIndex));
                }
                else
                    lpPositions[11] = lAstro.CalcAscendant(lIncreament);

                lpPositions[12] = 0;
                for (lsh = 0; lsh <= 12; lsh++)
                {
                    UPDEGREE[lsh] = Astronomy.Modulo(lpPositions[lsh], 30.0D);
                    UPPlnrashi[lsh] = (byte)(System.Math.Floor((lpPositions[lsh] / 30.0D)));
                    // A nakshatra spans 13.333°, counted from 1; e.g. 100° gives Floor(7.5) + 1 =
                    // 8.
                    UPNak[lsh] = (byte)(System.Math.Floor(lpPositions[lsh] * 3 / 40) + 1);
                    // A quarter spans 3.333 degrees, taken modulo 4 and counted from 1, e.g. 100
                    // degrees gives Floor(30) = 30, Modulo(30, 4) = 2, then 3.
                    UPCharan[lsh] = (int)Astronomy.Modulo((System.Math.Floor(lpPositions[lsh] * 3 / 10)), 4) + 1;
                }

                // Same exaltation, debilitation and friendly-sign tests as the four-output
                // overload, for positions 0..10 only.
                for (lsh = 0; lsh <= 10; lsh++)
                {
                    if (UPPlnrashi[lsh] == lpExalt[lsh])
                    {
                        Exal[lsh] = 1;
                    }
                    else if (UPPlnrashi[lsh] == lpDeblit[lsh])
                    {
                        Exal[lsh] = 7;
                    }
                    else
                    {
                        Exal[lsh] = 0;
                    }

                    if (UPPlnrashi[lsh] == lpFriend[lsh])
                    {
                        Plac[lsh] = 2;
                    }
                    else
                    {
                        Plac[lsh] = 0;
                    }
                }

                // Restores the birth time in EphemerisInput after the ascendant calls above.
                GlobalFunction.EphemerisInput.hour = GlobalFunction.ActiveSet.TOB.Hour; GlobalFunction.EphemerisInput.min = GlobalFunction.ActiveSet.TOB.Minute; GlobalFunction.EphemerisInput.sec = GlobalFunction.ActiveSet.TOB.Second;
                resIns = lAstro.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
                lTemp = lAstro.CalcAscendant(resIns);
            }
            catch (Exception)
            {
            }
        }
    }
}

/*
 * Derives chart tables from the shared GlobalFunction.ActiveSet and returns them through out and
 * ref parameters. That state includes the sign, nakshatra and degree arrays, the cusps, the day
 * number and the time of birth. The public Call* methods are the entry points, and several
 * delegate to internal helpers in this class: GetPlacement, CalcAvakhadaDetails,
 * CalcAvakhadaDetailsResearch, CalcGhatakDetails, CalcHora and CalcChaugharia. Those helpers read
 * ActiveSet directly and return 1-based results, which the callers often repack into 0-based
 * bytes. Each method does its work inside a try with an empty catch, so a failure shows up as
 * zeros, nulls or partly filled output rather than an exception. Most lookups index fixed
 * in-method tables by a 0-based sign or nakshatra, so ActiveSet values outside their expected
 * ranges end in a swallowed index exception.
 */
using System;

namespace DallaRa
{
    /// <summary>
    /// Holds no fields. Every method reads GlobalFunction.ActiveSet and the Astronomy helpers, so
    /// ActiveSet must already be filled for the current chart before any call.
    /// </summary>
    public class Teva
    {
        /// <summary>
        /// Fills Placement[1..9] in place from a 9×12 table: the point index picks row i-1 and the
        /// sign picks column Rasi[i]-1. Placement therefore needs at least 10 slots, and Rasi[1..7]
        /// must be 1..12. A sign of 0 is accepted only at indices 8 and 9. Any exception stops the
        /// fill midway and is swallowed, which leaves earlier slots set and Placement[0] untouched.
        /// </summary>
        public void GetPlacement(ref byte[] Placement, byte[] Rasi, double[] plnDegree)
        {
            // The 108 bytes are read in order, twelve per point. The entry used is (i-1)*12 +
            // (Rasi[i]-1); for example, i=2 with Rasi[2]=3 reads index 14.
            byte[] tmpPlacement = new byte[]{1, 6, 5, 4, 3, 5, 7, 4, 4, 6, 6, 4, 5, 1, 4, 3, 4, 4, 5, 7, 5, 5, 5, 5, 3, 5, 6, 
                7, 4, 6, 5, 3, 4, 1, 5, 4, 5, 4, 3, 6, 4, 1, 4, 5, 5, 5, 5, 7, 4, 6, 6, 1, 4, 6, 6, 4, 3, 7, 5, 3, 5, 
                3, 4, 6, 6, 7, 3, 5, 5, 4, 4, 1, 7, 4, 4, 6, 6, 4, 1, 6, 5, 3, 3, 5, 6, 4, 1, 6, 6, 2, 4, 6, 7, 4, 4, 
                5, 4, 5, 7, 4, 6, 6, 5, 4, 1, 6, 6, 2};
            byte i;
            // n is never reset, so each inner pass advances it by 12 to the start of the next row,
            // ending at 108 after point 9.
            byte n = 0;
            byte j;
            byte[] temvalue = new byte[12];

            try
            {
                for (i = 1; i <= 9; ++i)
                {
                    for (j = 0; j <= 11; ++j)
                    {
                        temvalue[j] = tmpPlacement[n];
                        n += 1;
                    }
                    // Indices 8 and 9 may carry sign 0 and then get placement 0. Without this
                    // check Rasi[i]-1 would be -1 and the lookup would throw.
                    if (i == 8 || i == 9)
                    {
                        if (Rasi[i] == 0) Placement[i] = 0;
                        else Placement[i] = temvalue[Rasi[i] - 1];
                    }
                    else Placement[i] = temvalue[Rasi[i] - 1];
                }

                // These degree-based overrides must run after the table loop, or the loop would
                // overwrite them. They test the position within the sign, taken with Modulo against
                // 30.
                if (Rasi[1] == 5 && Astronomy.Modulo(plnDegree[1], 30) < 20) Placement[1] = 2;
                if (Rasi[2] == 2 && Astronomy.Modulo(plnDegree[2], 30) >= 3) Placement[2] = 2;
                if (Rasi[3] == 1 && Astronomy.Modulo(plnDegree[3], 30) < 12) Placement[3] = 2;
                if (Rasi[4] == 6 && Astronomy.Modulo(plnDegree[4], 30) >= 15) Placement[4] = 2;
                // This line must stay after the previous one. For Rasi[4]==6, a within-sign degree
                // of 20 or more is first set to 2 and then raised to 3. For example, 22° ends as
                // 3, while 17° stays 2.
                if (Rasi[4] == 6 && Astronomy.Modulo(plnDegree[4], 30) >= 20) Placement[4] = 3;
                if (Rasi[5] == 9 && Astronomy.Modulo(plnDegree[5], 30) < 5) Placement[5] = 2;
                if (Rasi[6] == 7 && Astronomy.Modulo(plnDegree[6], 30) < 20) Placement[6] = 2;
                if (Rasi[7] == 11 && Astronomy.Modulo(plnDegree[7], 30) < 20) Placement[7] = 2;
                // Slot 0 is cleared last, so it is reached only when every earlier step succeeded.
                Placement[0] = 0;
            }
            catch (Exception) { }
        }

        #region * Public _Functions

        /// <summary>
        /// The outputs are given nulls and zeros before the try because out parameters must be
        /// assigned on every path. A failure can therefore hand back null arrays, or a mix of
        /// filled and null ones. On success the per-point arrays have 13 slots mirroring ActiveSet
        /// indices 0..12, and pPlacement is the 10-slot array from GetPlacement.
        /// </summary>
        public void CallPlanetDegreeCalc(out double[] pPlanetDeg, out byte[] pRasi, out byte[] pNakshatra, out byte[] pPlacement, out int[] pCharan, out int pAyanIndex, out double pAyanDeg)
        {
            pPlanetDeg = null;
            pRasi = null;
            pNakshatra = null;
            pPlacement = null;
            pCharan = null;
            pAyanIndex = 0;           
            pAyanDeg = 0;
            try
            {
                Astronomy aobj = new Astronomy();
                int i, k;
                double value;
                byte[] Placement = new byte[10];
                // GetPlacement catches its own exceptions, so a bad sign there does not stop the
                // per-point loop below.
                GetPlacement(ref Placement, GlobalFunction.ActiveSet.Rasi, GlobalFunction.ActiveSet.PlanetDegree);
                k = 12;                
                pPlanetDeg = new double[13];
                pCharan = new int[13];
                pRasi = new byte[13];
                pNakshatra = new byte[13];
                pPlacement = Placement;
                pAyanIndex = 0;
                pAyanDeg = 0;
                for (i = 0; i <= k; ++i)
                {
                    // Sign and nakshatra are shifted to 0-based here, and pPlanetDeg keeps only
                    // the degree within the sign (45° becomes 15°). For 45° the charan formula
                    // then takes 13 mod 4 = 1 and adds 1, giving 2, so charan always falls in
                    // 1..4.
                    pRasi[i] = (byte)(GlobalFunction.ActiveSet.Rasi[i] - 1);
                    pPlanetDeg[i] = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30.0);
                    // PlanetDegree*3/10 counts whole 3°20' segments of the zodiac. For example,
                    // 45° gives floor(13.5) = 13 before Modulo and the +1.
                    pCharan[i] = (int)(Astronomy.Modulo(Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[i] * 3.0 / 10.0), 4.0) + 1.0);
                    pNakshatra[i] = (byte)(GlobalFunction.ActiveSet.Nakshatra[i] - 1);
                }


                // The ayanamsa outputs are filled only for package types 12 and 2. For any other
                // type, pAyanIndex and pAyanDeg stay 0.
                if (GlobalFunction.gPackageType == 12 || GlobalFunction.gPackageType == 2)
                {
                    ushort ayanIndex = aobj.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);

                    // The branch is chosen by the index looked up from OptAyanamsaName, but the
                    // custom calculation receives OptAyanamsaIndex. When the looked-up index is 0,
                    // the value is the default ayanamsa plus nutation.
                    if (ayanIndex > 0) value = aobj.CalcCustomAyanamsa(GlobalFunction.ActiveSet.DayNum, GlobalFunction.OptAyanamsaIndex);
                    else value = aobj.CalcAyanamsa(GlobalFunction.ActiveSet.DayNum) + aobj.CalcNutation(GlobalFunction.ActiveSet.DayNum);
                    pAyanIndex = ayanIndex;
                    pAyanDeg = value;
                }
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Does the same per-point conversion as the other overload but skips the ayanamsa part. It
        /// adds pRasiLord, which Astronomy.RLord computes from the sign while it is still 1-based.
        /// </summary>
        public void CallPlanetDegreeCalc(out double[] pPlanetDeg, out byte[] pRasi, out byte[] pNakshatra, out byte[] pPlacement, out int[] pCharan, out byte[] pRasiLord)
        {
            pPlanetDeg = null;
            pRasi = null;
            pNakshatra = null;
            pPlacement = null;
            pCharan = null;
            pRasiLord = null;
            try
            {
                Astronomy aobj = new Astronomy();
                int i, k;
                byte[] Placement = new byte[10];
                GetPlacement(ref Placement, GlobalFunction.ActiveSet.Rasi, GlobalFunction.ActiveSet.PlanetDegree);
                k = 12;
                pPlanetDeg = new double[13];
                pCharan = new int[13];
                pRasi = new byte[13];
                pRasiLord = new byte[13];
                pNakshatra = new byte[13];
                pPlacement = Placement;
                for (i = 0; i <= k; ++i)
                {
                    pRasi[i] = (byte)(GlobalFunction.ActiveSet.Rasi[i] - 1);
                    pPlanetDeg[i] = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[i], 30.0);
                    pCharan[i] = (int)(Astronomy.Modulo(Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[i] * 3.0 / 10.0), 4.0) + 1.0);
                    pNakshatra[i] = (byte)(GlobalFunction.ActiveSet.Nakshatra[i] - 1);
                    pRasiLord[i] = Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[i]);                    
                }                
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Works from points 0 and 2 of ActiveSet: o is the 0-based sign of point 0, and j and i
        /// are the 0-based sign and nakshatra of point 2. Scalar results come back through the ref
        /// shorts, and six table lookups come back through values[0..5]; all are 1-based. values
        /// needs at least 6 slots. A sign or nakshatra of 0 wraps the byte to 255, and the
        /// resulting index exception is swallowed, leaving the ref arguments as passed or partly
        /// updated.
        /// </summary>
        internal void CalcAvakhadaDetails(ref short[] values, ref short yoga, ref short karana, ref short yunja, ref short tatva,
            ref short pada, ref short moonHouse, ref short paya, ref short sayanaSunSign)
        {
            try
            {
                Astronomy dobj = new Astronomy();
                dobj.SetAstroData();

                byte b, i, j, m, o, r, s, a, v, w, c, f, n1;

                // This table has 108 entries, indexed by the segment number floor(degree*3/10) of
                // point 2, wrapped at 108.
                byte[] mm = new byte[]{3,3,3,7,7,7,7,7,1,1,1,1,1,7,7,7,7,7,2,2,2,2,2,3,2,2,8,8,8,8,8,4,4,4,4,4,6,6,
                6,6,6,4,4,4,4,4,6,6,6,8,4,4,6,6,7,7,7,7,7,5,5,5,5,5,5,5,5,5,5,7,7,7,7,7,6,6,6,5,6,4,6,6,3,3,2,2,2,
                2,2,2,2,2,2,8,8,8,8,8,5,5,5,5,3,3,5,5,3,3};
                // Pa, pW, pX and pZ have 27 entries indexed by the 0-based nakshatra i. pY has 12
                // entries indexed by the 0-based sign j.
                byte[] Pa = new byte[]{1,2,3,2,1,2,1,1,3,3,2,2,1,3,1,3,1,3,3,2,2,1,3,3,2,2,1};
                byte[] pW = new byte[]{0,1,2,3,3,4,5,2,5,6,6,7,8,9,8,9,10,10,4,11,12,11,13,0,13,7,1};
                byte[] pX = new byte[]{1,2,3,3,2,1,1,2,3,3,2,1,1,2,3,3,2,1,1,2,3,3,2,1,1,2,3};
                byte[] pY = new byte[]{1,1,2,3,4,2,2,5,2,3,2,3};
                byte[] pZ = new byte[]{0,0,0,0,0,1,1,1,1,1,1,1,1,1,1,2,2,2,2,2,2,2,2,2,3,3,0};

                i = (byte)(GlobalFunction.ActiveSet.Nakshatra[2] - 1);
                o = (byte)(GlobalFunction.ActiveSet.Rasi[0] - 1);
                j = (byte)(GlobalFunction.ActiveSet.Rasi[2] - 1);
                a = (byte)(o + 1);
                Astronomy.RLord(a);
                v = (byte)(j + 1);
                Astronomy.RLord(v);
                w = (byte)(i + 1);
                Astronomy.nLord(w);

                // Adds the degrees of points 1 and 2, wraps the sum into 0..360 and divides it
                // into 27 parts of 40/3° each. For example, a sum of 100° gives floor(7.5)+1 = 8,
                // so yoga always falls in 1..27.
                yoga = (byte)(Math.Floor(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[1] +
                    GlobalFunction.ActiveSet.PlanetDegree[2], 360) * 3.0 / 40.0) + 1);
                // r counts whole 6° steps in the forward angle from point 1 to point 2, giving
                // 0..59. For r from 1 to 56 the karana cycles through 1..7 as (r-1)%7+1; for
                // example, r=8 gives 1. r=0 gives 11, and r from 57 to 59 gives 8..10.
                r = (byte)(Math.Floor(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[2] -
                    GlobalFunction.ActiveSet.PlanetDegree[1], 360) / 6.0));
                b = (byte)((r - 1) % 7);
                // For r=0, (r-1)%7 is -1, which becomes 255 as a byte, so the r==0 override must
                // come after that expression.
                if (r == 0) b = 10; if (r > 56) b = (byte)(r - 50);
                karana = (short)(b + 1);
                f = Pa[i];
                c = (byte)(pW[i] + 1);
                m = pX[i];
                // v and tatva both come from the 0-based sign j, offset by one: for j=3, v = 4%4+1
                // = 1 while tatva = 3%4+1 = 4.
                v = (byte)((j + 1) % 4 + 1);
                n1 = pY[j];
                // b is reused here. It first holds point 2's segment index, which the wrap at 108
                // keeps inside mm's range. It then holds mm's entry folded into 1..8 by (x-1)%8+1.
                b = (byte)(Math.Floor(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[2] * 3.0 / 10.0, 108.0)));
                b = (byte)((mm[b] - 1) % 8 + 1);
                s = b;

                // The three ranges cover every i from 0 to 26: 0..4 and 26 give 1, 5..16 give 2,
                // and 17..25 give 3. They must come after s is copied, because b is overwritten
                // here.
                if (i < 5 || i == 26) b = 0;
                if ((i < 17) && (i >= 5)) b = 1;
                if ((i < 26) && (i >= 17)) b = 2;
                yunja = (short)(b + 1);

                tatva = (short)(j % 4 + 1);
                // Unlike the segment lookup above, this is not wrapped: 45° gives 14, and degrees
                // below 360 give 1..108.
                pada = (short)(Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[2] * 3.0 / 10.0) + 1.0);
                // Counts signs from point 0 to point 2 inclusive. For example, j=2 and o=10 give
                // (2-10+12)%12+1 = 5. The +12 keeps the difference non-negative before the
                // remainder is taken.
                moonHouse = (short)((j - o + 12) % 12 + 1);
                paya = (short)(pZ[i] + 1);

                // Adds ActiveSet.Dayan to point 1's degree, wraps the result into 0..360 and
                // divides it into 30° signs numbered 1..12. For example, 355+10 wraps to 5 and
                // gives 1.
                b = (byte)(Math.Floor(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[1] + GlobalFunction.ActiveSet.Dayan, 360) /
                    30.0) + 1.0);
                sayanaSunSign = b;
                values[0] = v;
                values[1] = n1;
                values[2] = c;
                values[3] = f;
                values[4] = m;
                values[5] = s;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Produces the same outputs as CalcAvakhadaDetails, but the six values entries come from
        /// the point chosen by GlobalFunction.ResearchMatch_SignCalculationFlag. yoga, karana,
        /// yunja, tatva, pada, moonHouse and paya still come from point 2, and sayanaSunSign from
        /// point 1.
        /// </summary>
        internal void CalcAvakhadaDetailsResearch(ref short[] values, ref short yoga, ref short karana, ref short yunja, ref short tatva,
            ref short pada, ref short moonHouse, ref short paya, ref short sayanaSunSign)
        {
            try
            {
                Astronomy dobj = new Astronomy();
                dobj.SetAstroData();

                byte b, i, j, m, o, r, s, a, v, w, c, f, n1;

                byte[] mm = new byte[]{3,3,3,7,7,7,7,7,1,1,1,1,1,7,7,7,7,7,2,2,2,2,2,3,2,2,8,8,8,8,8,4,4,4,4,4,6,6,
                6,6,6,4,4,4,4,4,6,6,6,8,4,4,6,6,7,7,7,7,7,5,5,5,5,5,5,5,5,5,5,7,7,7,7,7,6,6,6,5,6,4,6,6,3,3,2,2,2,
                2,2,2,2,2,2,8,8,8,8,8,5,5,5,5,3,3,5,5,3,3};
                byte[] Pa = new byte[]{1,2,3,2,1,2,1,1,3,3,2,2,1,3,1,3,1,3,3,2,2,1,3,3,2,2,1};
                byte[] pW = new byte[]{0,1,2,3,3,4,5,2,5,6,6,7,8,9,8,9,10,10,4,11,12,11,13,0,13,7,1};
                byte[] pX = new byte[]{1,2,3,3,2,1,1,2,3,3,2,1,1,2,3,3,2,1,1,2,3,3,2,1,1,2,3};
                byte[] pY = new byte[]{1,1,2,3,4,2,2,5,2,3,2,3};
                byte[] pZ = new byte[]{0,0,0,0,0,1,1,1,1,1,1,1,1,1,1,2,2,2,2,2,2,2,2,2,3,3,0};

                // index1 is used directly as an ActiveSet index, so it must lie within the arrays'
                // range of points.
                int index1 = GlobalFunction.ResearchMatch_SignCalculationFlag;
                i = (byte)(GlobalFunction.ActiveSet.Nakshatra[index1] - 1);
                o = (byte)(GlobalFunction.ActiveSet.Rasi[0] - 1);
                j = (byte)(GlobalFunction.ActiveSet.Rasi[index1] - 1);

                f = Pa[i];
                c = (byte)(pW[i] + 1);
                m = pX[i];
                v = (byte)((j + 1) % 4 + 1);
                n1 = pY[j];
                b = (byte)(Math.Floor(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[index1] * 3.0 / 10.0, 108.0)));
                b = (byte)((mm[b] - 1) % 8 + 1);
                s = b;

                // i and j are reset to point 2 at this point. Every lookup that uses index1 must
                // stay above this reset, or values would be taken from point 2 as in the
                // non-research method.
                i = (byte)(GlobalFunction.ActiveSet.Nakshatra[2] - 1);
                j = (byte)(GlobalFunction.ActiveSet.Rasi[2] - 1);
                a = (byte)(o + 1);
                Astronomy.RLord(a);
                r = (byte)(j + 1);
                Astronomy.RLord(r);
                w = (byte)(i + 1);
                Astronomy.nLord(w);

                yoga = (byte)(Math.Floor(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[1] +
                    GlobalFunction.ActiveSet.PlanetDegree[2], 360) * 3.0 / 40.0) + 1);
                r = (byte)(Math.Floor(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[2] -
                    GlobalFunction.ActiveSet.PlanetDegree[1], 360) / 6.0));
                b = (byte)((r - 1) % 7);
                if (r == 0) b = 10; if (r > 56) b = (byte)(r - 50);
                karana = (short)(b + 1);

                if (i < 5 || i == 26) b = 0;
                if ((i < 17) && (i >= 5)) b = 1;
                if ((i < 26) && (i >= 17)) b = 2;
                yunja = (short)(b + 1);

                tatva = (short)(j % 4 + 1);
                pada = (short)(Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[2] * 3.0 / 10.0) + 1.0);
                moonHouse = (short)((j - o + 12) % 12 + 1);
                paya = (short)(pZ[i] + 1);

                b = (byte)(Math.Floor(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[1] + GlobalFunction.ActiveSet.Dayan, 360) /
                    30.0) + 1.0);
                sayanaSunSign = b;

                values[0] = v;
                values[1] = n1;
                values[2] = c;
                values[3] = f;
                values[4] = m;
                values[5] = s;
            }
            catch (Exception) { }
        }        

        /// <summary>
        /// Apart from padaGroup and sign3, every result is a lookup in a 12-entry table by j, the
        /// 0-based sign of point 2. padaGroup uses the 108-entry table by point 2's degree segment.
        /// sign3 uses _z5 when ActiveSet.Sex is 0 and _z6 otherwise. Results are written to the ref
        /// bytes without any offset.
        /// </summary>
        internal void CalcGhatakDetails(ref byte month, ref byte tithi, ref byte weekDay, ref byte nakshatra, ref byte yoga,
            ref byte karana, ref byte prahar, ref byte padaGroup, ref byte sign1, ref byte sign2, ref byte sign3,
            ref byte sign4, ref byte sign5, ref byte sign6, ref byte sign7, ref byte sign8, ref byte sign9)
        {
            try
            {
                byte b, j;

                byte[] Pa = new byte[]{3,3,3,7,7,7,7,7,1,1,1,1,1,7,7,7,7,7,2,2,2,2,2,3,2,2,8,8,8,8,8,4,4,4,4,4,6,6,
                6,6,6,4,4,4,4,4,6,6,6,8,4,4,6,6,7,7,7,7,7,5,5,5,5,5,5,5,5,5,5,7,7,7,7,7,6,6,6,5,6,4,6,6,3,3,2,2,2,
                2,2,2,2,2,2,8,8,8,8,8,5,5,5,5,3,3,5,5,3,3};
                byte[] mv = new byte[]{7,8,3,9,2,5,10,6,4,1,0,11};
                byte[] mw = new byte[]{1,5,2,2,3,5,4,1,3,4,3,5};
                byte[] mx = new byte[]{0,6,1,3,6,6,4,5,5,2,4,5};
                byte[] my = new byte[] { 9, 12, 14, 16, 18, 21, 23, 26, 1, 3, 5, 8 };
                byte[] _z = new byte[] { 0, 23, 18, 12, 7, 23, 23, 16, 14, 26, 9, 14 };
                byte[] _z1 = new byte[] { 0, 7, 2, 9, 0, 2, 3, 4, 3, 7, 10, 8 };
                byte[] _z2 = new byte[] { 1, 4, 3, 1, 1, 1, 4, 1, 1, 4, 3, 4 };

                byte[] _z3 = new byte[] { 0, 1, 3, 6, 11, 11, 5, 7, 8, 10, 2, 4 };
                byte[] _z4 = new byte[] { 3, 7, 11, 4, 8, 0, 5, 9, 6, 10, 1, 2 };
                byte[] _z5 = new byte[] { 0, 5, 10, 4, 9, 2, 8, 1, 11, 4, 8, 10 };
                byte[] _z6 = new byte[] { 0, 8, 8, 11, 7, 7, 11, 8, 5, 7, 2, 10 };
                byte[] _z7 = new byte[] { 4, 8, 0, 5, 9, 1, 6, 10, 7, 11, 2, 3 };
                byte[] _z8 = new byte[] { 1, 5, 9, 2, 6, 11, 3, 7, 4, 8, 1, 10 };
                byte[] _z9 = new byte[] { 5, 9, 1, 6, 10, 2, 7, 11, 8, 0, 3, 4 };
                byte[] _z10 = new byte[] { 6, 9, 2, 7, 11, 3, 8, 0, 10, 1, 4, 5 };
                byte[] _z11 = new byte[] { 2, 6, 10, 3, 7, 11, 4, 3, 5, 9, 0, 1 };
                byte[] _z12 = new byte[] { 7, 9, 3, 8, 0, 4, 9, 1, 10, 2, 5, 6 };

                j = (byte)(GlobalFunction.ActiveSet.Rasi[2] - 1);
                month = mv[j];
                tithi = mw[j];
                weekDay = mx[j];
                nakshatra = my[j];
                yoga = _z[j];
                karana = _z1[j];
                prahar = _z2[j];
                b = (byte)Math.Floor(Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[2] * 3.0 / 10.0, 108.0));
                // (x+3)%8 gives a value in 0..7, whereas the similar fold in CalcAvakhadaDetails
                // gives 1..8.
                b = (byte)((Pa[b] + 3) % 8);
                padaGroup = b;
                sign1 = _z3[j];
                sign2 = _z4[j];
                if (GlobalFunction.ActiveSet.Sex == 0)
                {
                    sign3 = _z5[j];
                }
                else
                {
                    sign3 = _z6[j];
                }
                sign4 = _z7[j];
                sign5 = _z8[j];
                sign6 = _z9[j];
                sign7 = _z10[j];
                sign8 = _z11[j];
                sign9 = _z12[j];
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Returns 1..7 for the hour slot that contains the time of birth, or 0 if the method fails
        /// before assigning. Slots are counted from sunrise. The weekday w (1..7) comes from DayNum
        /// adjusted by dZone and TCor, and each later slot advances the result by 5 modulo 7.
        /// </summary>
        internal byte CalcHora()
        {
            byte n = 0;
            byte n1;
            double d, d1, d2, d3;
            int w;
            Astronomy dobj = new Astronomy();

            try
            {
                // This clears the shared OptSunRise flag on ActiveSet before sunrise is computed,
                // and the flag stays cleared for later callers.
                GlobalFunction.ActiveSet.OptSunRise = false;

                // Converts the time of birth to decimal hours; for example, 14:30:00 becomes 14.5.
                d2 = GlobalFunction.ActiveSet.TOB.Hour + (GlobalFunction.ActiveSet.TOB.Minute / 60.0) + (GlobalFunction.ActiveSet.TOB.Second / 3600.0);
                d1 = dobj.TimeNum(dobj.SunRise(GlobalFunction.ActiveSet.DayNum));
                d = d1; w = (int)Astronomy.Modulo((GlobalFunction.ActiveSet.DayNum + (GlobalFunction.ActiveSet.dZone / 360.0 - GlobalFunction.ActiveSet.TCor / 24.0) - 1.0), 7.0) + 1;
                // A birth before sunrise belongs to the span that began at the previous sunrise,
                // so 24 is added. For example, sunrise 6.2 and birth 3.0 give 27.0.
                if (d2 < d) d2 = d2 + 24.0;
                // Since d equals d1 here, d3 is 24/24 = 1, so each of the 24 slots is one hour
                // long.
                d3 = (d + 24.0 - d1) / 24.0;

                for (n1 = 1; n1 <= 24; ++n1)
                {
                    // Setting n1 to 24 ends the loop at the first match. Because the ranges are
                    // closed, a time exactly on a boundary goes to the earlier slot.
                    if (d2 >= d1 && d2 <= d1 + d3) { n = n1; n1 = 24; }
                    else d1 = d1 + d3;
                }
                // For example, w=3 in slot 4 gives (3+15) mod 7 = 4, and a result of 0 is reported
                // as 7.
                n = (byte)Astronomy.Modulo(w + 5 * (n - 1), 7);
                if (n == 0) n = 7;
            }
            catch (Exception) { }
            return n;
        }

        /// <summary>
        /// Returns 1..7 for the eighth of the day or night that contains the birth time. Daytime
        /// runs from sunrise to sunset with a step of 5 per part. Otherwise the night from sunset
        /// to the next sunrise is used, with a step of 4 and the start value moved back by 3 modulo
        /// 7.
        /// </summary>
        internal byte CalcChaugharia()
        {
            short a;
            double d0, d1, d2, d, d3;
            int w;
            byte n = 0;
            byte n1;
            Astronomy dobj = new Astronomy();

            try
            {
                GlobalFunction.ActiveSet.OptSunRise = false;

                d2 = GlobalFunction.ActiveSet.TOB.Hour + (GlobalFunction.ActiveSet.TOB.Minute / 60.0) + (GlobalFunction.ActiveSet.TOB.Second / 3600.0);
                d1 = dobj.TimeNum(dobj.SunRise(GlobalFunction.ActiveSet.DayNum));
                d0 = dobj.TimeNum(dobj.SunSet(GlobalFunction.ActiveSet.DayNum));

                d = d1; w = (int)Astronomy.Modulo((GlobalFunction.ActiveSet.DayNum + (GlobalFunction.ActiveSet.dZone / 360.0 - GlobalFunction.ActiveSet.TCor / 24.0) - 1.0), 7.0) + 1;
                if (d2 < d) d2 = d2 + 24.0;

                // After the +24 shift, a time before sunrise is always past sunset, so it falls
                // into the night branch.
                if (d2 <= d0)
                {
                    d3 = (d0 - d1) / 8.0; a = 5;
                }
                else
                {
                    d3 = (d + 24.0 - d0) / 8.0;
                    d1 = d0;
                    a = 4;
                    // For example, w=5 gives 2 and w=3 gives 0, which is then reported as 7.
                    w = (int)Astronomy.Modulo((w - 3), 7);
                    if (w == 0) w = 7;
                }

                for (n1 = 1; n1 <= 8; ++n1)
                {
                    if (d2 >= d1 && d2 <= d1 + d3) { n = n1; n1 = 8; }
                    else d1 = d1 + d3;
                }
                // Daytime example: w=1 in part 3 gives (1+5*2) mod 7 = 4.
                n = (byte)Astronomy.Modulo((w + a * (n - 1)), 7);
                if (n == 0) n = 7;
            }
            catch (Exception) { }
            return n;
        }

        /// <summary>
        /// Packs 21 results into a 23-byte array, leaving slots 21 and 22 at 0. Slots 0..6 come
        /// straight from points 0 and 2 and the lord lookups; the rest come from
        /// CalcAvakhadaDetails with 1 subtracted. The array is created before the try, so the
        /// caller always receives it, with zeros wherever nothing was written.
        /// </summary>
        public void CallAvakhadaCalc(out byte[] pAvakhadaArray)
        {
            pAvakhadaArray = new byte[23];

            try
            {
                short yoga = 0;
                short karana = 0;
                short yunja = 0;
                short tatva = 0;
                short pada = 0;
                short moonHouse = 0;
                short paya = 0;
                short sayanaSunSign = 0;
                short[] values = new short[6];

                CalcAvakhadaDetails(ref values, ref yoga, ref karana, ref yunja, ref tatva, ref pada, ref moonHouse, ref paya, ref sayanaSunSign);

                pAvakhadaArray[0] = (byte)(GlobalFunction.ActiveSet.Rasi[0] - 1);
                pAvakhadaArray[1] = Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0]);
                pAvakhadaArray[2] = (byte)(GlobalFunction.ActiveSet.Rasi[2] - 1);
                pAvakhadaArray[3] = Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[2]);
                pAvakhadaArray[4] = (byte)(GlobalFunction.ActiveSet.Nakshatra[2] - 1);
                // Uses the same charan formula as CallPlanetDegreeCalc and is left 1-based (1..4),
                // unlike the slots around it.
                pAvakhadaArray[5] = (byte)(Astronomy.Modulo(Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[2] * 3.0 / 10.0), 4.0) + 1);
                pAvakhadaArray[6] = Astronomy.nLord(GlobalFunction.ActiveSet.Nakshatra[2]);
                pAvakhadaArray[7] = (byte)(yoga - 1);
                pAvakhadaArray[8] = (byte)(karana - 1);
                // values is not copied in order: values[3] goes to slot 9, [2] to 10, [4] to 11,
                // [0] to 12, [1] to 13 and [5] to 14.
                pAvakhadaArray[9] = (byte)(values[3] - 1);
                pAvakhadaArray[10] = (byte)(values[2] - 1);
                pAvakhadaArray[11] = (byte)(values[4] - 1);
                pAvakhadaArray[12] = (byte)(values[0] - 1);
                pAvakhadaArray[13] = (byte)(values[1] - 1);
                pAvakhadaArray[14] = (byte)(values[5] - 1);
                pAvakhadaArray[15] = (byte)(yunja - 1);
                pAvakhadaArray[16] = (byte)(tatva - 1);
                pAvakhadaArray[17] = (byte)(pada - 1);
                pAvakhadaArray[18] = (byte)(moonHouse - 1);
                pAvakhadaArray[19] = (byte)(paya - 1);
                pAvakhadaArray[20] = (byte)(sayanaSunSign - 1);
            }
            catch (Exception) { }
        }




        /// <summary>
        /// Same layout as CallAvakhadaCalc, but the entries from values come from the research point.
        /// </summary>
        public void CallAvakhadaCalc_Research(out byte[] pAvakhadaArray)
        {
            pAvakhadaArray = new byte[23];

            try
            {
                short yoga = 0;
                short karana = 0;
                short yunja = 0;
                short tatva = 0;
                short pada = 0;
                short moonHouse = 0;
                short paya = 0;
                short sayanaSunSign = 0;
                short[] values = new short[6];

                // Slots 0..8 and 15..20 match CallAvakhadaCalc, because the helper still reads
                // points 0 and 2 for them. Only slots 9..14 follow the research point.
                CalcAvakhadaDetailsResearch(ref values, ref yoga, ref karana, ref yunja, ref tatva, ref pada, ref moonHouse, ref paya, ref sayanaSunSign);

                pAvakhadaArray[0] = (byte)(GlobalFunction.ActiveSet.Rasi[0] - 1);
                pAvakhadaArray[1] = Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0]);
                pAvakhadaArray[2] = (byte)(GlobalFunction.ActiveSet.Rasi[2] - 1);
                pAvakhadaArray[3] = Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[2]);
                pAvakhadaArray[4] = (byte)(GlobalFunction.ActiveSet.Nakshatra[2] - 1);
                pAvakhadaArray[5] = (byte)(Astronomy.Modulo(Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[2] * 3.0 / 10.0), 4.0) + 1);
                pAvakhadaArray[6] = Astronomy.nLord(GlobalFunction.ActiveSet.Nakshatra[2]);
                pAvakhadaArray[7] = (byte)(yoga - 1);
                pAvakhadaArray[8] = (byte)(karana - 1);
                pAvakhadaArray[9] = (byte)(values[3] - 1);
                pAvakhadaArray[10] = (byte)(values[2] - 1);
                pAvakhadaArray[11] = (byte)(values[4] - 1);
                pAvakhadaArray[12] = (byte)(values[0] - 1);
                pAvakhadaArray[13] = (byte)(values[1] - 1);
                pAvakhadaArray[14] = (byte)(values[5] - 1);
                pAvakhadaArray[15] = (byte)(yunja - 1);
                pAvakhadaArray[16] = (byte)(tatva - 1);
                pAvakhadaArray[17] = (byte)(pada - 1);
                pAvakhadaArray[18] = (byte)(moonHouse - 1);
                pAvakhadaArray[19] = (byte)(paya - 1);
                pAvakhadaArray[20] = (byte)(sayanaSunSign - 1);
            }
            catch (Exception) { }
        }



        /// <summary>
        /// Copies the 17 results of CalcGhatakDetails into a 19-byte array. Two derived tithi
        /// values are inserted after the first tithi, so every later result sits two slots further
        /// along.
        /// </summary>
        public void CallGhatakCalc(out byte[] pGhatakArray)
        {
            pGhatakArray = new byte[19];

            try
            {
                short x;

                byte ad = 0;
                byte an = 0;
                byte ax = 0;
                byte ay = 0;
                byte az = 0;
                byte aba = 0;
                byte adb = 0;
                byte adc = 0;
                byte f = 0;
                byte g = 0;
                byte h = 0;
                byte i = 0;
                byte j = 0;
                byte k = 0;
                byte l = 0;
                byte m = 0;
                byte o = 0;

                CalcGhatakDetails(ref ad, ref an, ref ax, ref ay, ref az, ref aba, ref adb, ref adc, ref f, ref g,
                    ref h, ref i, ref j, ref k, ref l, ref m, ref o);

                pGhatakArray[0] = ad;

                // Slots 1..3 hold the tithi, then the tithi plus 5 and plus 10, each wrapped back
                // into 1..30. For example, 28 gives 28, 3 and 8.
                x = an;
                pGhatakArray[1] = (byte)x;
                x = (short)(x+5);
                if (x > 30) x = (short)(x-30);
                pGhatakArray[2] = (byte)x;
                x = (short)(x + 5);
                if (x > 30) x = (short)(x - 30);
                pGhatakArray[3] = (byte)x;

                pGhatakArray[4] = ax;
                pGhatakArray[5] = ay;
                pGhatakArray[6] = az;
                pGhatakArray[7] = aba;
                pGhatakArray[8] = adb;
                pGhatakArray[9] = adc;
                pGhatakArray[10] = f;
                pGhatakArray[11] = g;
                pGhatakArray[12] = h;
                pGhatakArray[13] = i;
                pGhatakArray[14] = j;
                pGhatakArray[15] = k;
                pGhatakArray[16] = l;
                pGhatakArray[17] = m;
                pGhatakArray[18] = o;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Slot 0 is the weekday 0..6, using the same DayNum, zone and TCor expression as CalcHora
        /// but without its +1. Slot 1 is TimeToGhati of DOB and TOB. pSRDays is the raw SunRise
        /// value, not passed through TimeNum as in the other methods.
        /// </summary>
        public void CallBirthDetailsCalc(out double[] pBirthDetailArray, out double pSRDays)
        {
            pBirthDetailArray = new double[2];
            pSRDays = 0;
            try
            {
                Astronomy aobj = new Astronomy();
                // The short cast drops the fraction of the Modulo result, so 3.7 becomes 3.
                pBirthDetailArray[0] = (short)(Astronomy.Modulo((GlobalFunction.ActiveSet.DayNum + (GlobalFunction.ActiveSet.dZone / 360.0 - GlobalFunction.ActiveSet.TCor / 24.0) - 1.0), 7.0));
                pBirthDetailArray[1] = aobj.TimeToGhati(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);

                pSRDays = aobj.SunRise(GlobalFunction.ActiveSet.DayNum);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Fills 12 slots: equation of time, ActiveSet.Rlst, sunrise and sunset (stored at 2..3 and
        /// again at 4..5), and day length as a TimeNum difference. The remaining slots hold three
        /// sector numbers of the sayana longitude, the ayanamsa value and the index looked up from
        /// OptAyanamsaName.
        /// </summary>
        public void CallSunPositionCalc(out double[] pSunPosArray)
        {
            pSunPosArray = new double[12];

            try
            {
                double sd, sr, ss, sdur;
                Astronomy aobj = new Astronomy();
                aobj.SetAstroData();

                pSunPosArray[0] = aobj.EquTime(GlobalFunction.ActiveSet.DayNum);
                pSunPosArray[1] = GlobalFunction.ActiveSet.Rlst;
                sr = aobj.SunRise(GlobalFunction.ActiveSet.DayNum);
                ss = aobj.SunSet(GlobalFunction.ActiveSet.DayNum);
                pSunPosArray[2] = sr;
                pSunPosArray[3] = ss;
                sdur = aobj.TimeNum(ss) - aobj.TimeNum(sr);
                pSunPosArray[4] = aobj.SunRise(GlobalFunction.ActiveSet.DayNum);
                pSunPosArray[5] = aobj.SunSet(GlobalFunction.ActiveSet.DayNum);
                pSunPosArray[6] = sdur;
                // The +1.0-1.0 pairs below cancel out, and the short casts truncate, which equals
                // floor for these non-negative values. For example, sd=100 gives slot 7 =
                // floor(190/180) = 1, slot 8 = 0 and slot 9 = floor(190/60) = 3.
                sd = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[1] + GlobalFunction.ActiveSet.Dayan, 360.0);
                pSunPosArray[7] = (short)(Astronomy.Modulo(sd + 90.0, 360.0) / 180.0 + 1.0 - 1.0);
                pSunPosArray[8] = (short)(sd / 180.0 + 1.0 - 1.0);
                pSunPosArray[9] = (short)(Astronomy.Modulo(sd + 90.0, 360.0) / 60.0 + 1.0 - 1.0);

                double ayanMBAdjustedValue;

                // Here the custom branch is chosen by OptAyanamsaIndex itself, whereas
                // CallPlanetDegreeCalc chooses by the index looked up from the name.
                if (GlobalFunction.OptAyanamsaIndex > 0) ayanMBAdjustedValue = aobj.CalcCustomAyanamsa(GlobalFunction.ActiveSet.DayNum, GlobalFunction.OptAyanamsaIndex);
                else ayanMBAdjustedValue = aobj.CalcAyanamsa(GlobalFunction.ActiveSet.DayNum) + aobj.CalcNutation(GlobalFunction.ActiveSet.DayNum);
                pSunPosArray[10] = ayanMBAdjustedValue;

                pSunPosArray[11] = aobj.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Lists all 27 nakshatras in three columns of nine, starting at point 2's 0-based
        /// nakshatra and wrapping at 27. With Nakshatra[2]=20, column 1 runs 19..26 and then 0,
        /// column 2 starts at 1, and column 3 starts at 10.
        /// </summary>
        public void CallTaraChakraCalc(out byte[] pCol1, out byte[] pCol2, out byte[] pCol3)
        {
            pCol1 = new byte[9];
            pCol2 = new byte[9];
            pCol3 = new byte[9];

            try
            {
                for (int i = 0; i < 9; ++i)
                {
                    pCol1[i] = (byte)((GlobalFunction.ActiveSet.Nakshatra[2] - 1 + i) % 27);
                    pCol2[i] = (byte)((GlobalFunction.ActiveSet.Nakshatra[2] - 1 + i + 9) % 27);
                    pCol3[i] = (byte)((GlobalFunction.ActiveSet.Nakshatra[2] - 1 + i + 18) % 27);
                }
            }
            catch (Exception) { }
        }


        public void CallGrahTaraCalc(out byte[] pTara)
        {
            // Ten slots are allocated so that indices 1..9 line up with ActiveSet's point numbers.
            pTara = new byte[10];

            try
            {
                // Index 0 is left as 0. Slots 1..9 hold each point's nakshatra distance from the
                // Moon, taken with Modulo against 9.
                for (int i = 1; i <= 9; ++i)
                {
                    pTara[i] = (byte)(Astronomy.Modulo((GlobalFunction.ActiveSet.Nakshatra[i] - GlobalFunction.ActiveSet.Nakshatra[2]), 9.0));
                }
            }
            catch (Exception) { }

        }


        /// <summary>
        /// All twelve outputs are zeroed first, so they read 0 if anything throws. The span from
        /// sunrise to sunset is cut into eight parts of DayDur/8. Each period starts a
        /// weekday-dependent number of parts after sunrise and lasts one part.
        /// </summary>
        public void CallRahuKaalCalc(out double RahuKalStart, out double RahuKalEnd, out double YamKalStart, out double YamKalEnd,
            out double GulikKalStart, out double GulikKalEnd, out double SR, out double SS, out double DayDur, out byte Hora, out byte Chaugharia, out byte DayNumber)
        {
            byte h;
            byte[] md;
            Astronomy dobj;
            RahuKalEnd = RahuKalStart = YamKalEnd = YamKalStart = GulikKalEnd = GulikKalStart = SR = SS = DayDur = Hora = Chaugharia = DayNumber = 0;
            try
            {
                md = new byte[]{2, 7, 1, 6, 4, 5, 3, 2};
                dobj = new Astronomy();

                // Chaugharia is shifted to 0-based here, while Hora is returned as 1..7.
                Hora = CalcHora();
                Chaugharia = CalcChaugharia();
                Chaugharia = (byte)(Chaugharia - 1);

                GlobalFunction.ActiveSet.OptSunRise = false;
                SR = dobj.SunRise(GlobalFunction.ActiveSet.DayNum);
                SS = dobj.SunSet(GlobalFunction.ActiveSet.DayNum);
                DayDur = dobj.TimeNum(SS) - dobj.TimeNum(SR);
                // DayNumber falls in 1..7. It is computed like CalcHora's weekday but without the
                // TCor term, and it indexes md, so md's slot 0 is never read.
                DayNumber = (byte)(Astronomy.Modulo((GlobalFunction.ActiveSet.DayNum + ((GlobalFunction.ActiveSet.dZone / 360.0) - 1.0)), 7.0) + 1);
                h = (byte)dobj.SunRise(SR + 1.5);

                // Example for DayNumber 1: Rahu starts md[1] = 7 parts after sunrise, Yama
                // (12-1)%7 = 4 parts after, and Gulika 7-1 = 6 parts after.
                RahuKalStart = (DayDur / 8.0 * md[DayNumber] + dobj.TimeNum(dobj.SunRise(GlobalFunction.ActiveSet.DayNum)));
                RahuKalEnd = RahuKalStart + (DayDur / 8.0);
                YamKalStart = (DayDur / 8.0 * ((12 - DayNumber) % 7) + dobj.TimeNum(dobj.SunRise(GlobalFunction.ActiveSet.DayNum)));
                YamKalEnd = YamKalStart + (DayDur / 8.0);
                GulikKalStart = (DayDur / 8.0 * (7 - DayNumber) + dobj.TimeNum(dobj.SunRise(GlobalFunction.ActiveSet.DayNum)));
                GulikKalEnd = GulikKalStart + (DayDur / 8.0);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Returns a 10×10 jagged array whose row 0 stays null. Rows and columns 1..9 are copied
        /// from the ActiveSet table chosen by FriendShipType: 'P' adds 2 to FriendPermanent, 'F'
        /// adds 1 to FriendFiveFold, and 'T' copies ttklk as is. Any other character leaves every
        /// entry at 0. Both sides use the same [j][i] order, so the table is not transposed.
        /// </summary>
        public void CallFriendShipCalc(char FriendShipType, out byte[][] pFriendshipArray)
        {
            pFriendshipArray = new byte[10][];

            for (int i = 1; i <= 9; ++i)
            {
                pFriendshipArray[i] = new byte[10];
            }

            try
            {
                Astronomy aobj = new Astronomy();

                // The friendship tables read below are prepared by BuildFriendshipTables when FriendshipTablesBuilt is false.
                if (!GlobalFunction.ActiveSet.FriendshipTablesBuilt) aobj.BuildFriendshipTables();
                for (int i = 1; i <= 9; i++)
                {
                    for (int j = 1; j <= 9; j++)
                    {
                        switch (FriendShipType)
                        {
                            case 'P': pFriendshipArray[j][i] = (byte)(GlobalFunction.ActiveSet.FriendPermanent[j][i] + 2); break;
                            case 'F': pFriendshipArray[j][i] = (byte)(GlobalFunction.ActiveSet.FriendFiveFold[j][i] + 1); break;
                            case 'T': pFriendshipArray[j][i] = (byte)(GlobalFunction.ActiveSet.ttklk[j][i]); break;
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Builds three 13×13 tables of aspect codes from each point n (1..12, taken from
        /// ActiveSet.PlanetDegree) to each target k, leaving index 0 unused. j=0 targets the points
        /// themselves, j=1 the bhava middles from House_KP.FillBhava, and j=2 the cusps. All three
        /// tables are computed on every call, and AType 1, 2 or 3 picks the one returned. Any other
        /// AType, or an exception, returns d, the zero-filled table created up front.
        /// </summary>
        public void CallAspectsCalc(short AType, out short[][] pAspectArray)
        {
            // mr holds the centre angle and gs the half-width of each general window u=1..10; slot
            // 0 is unused. A pair matches window u when ds lies within mr[u]±gs[u]; for example,
            // u=4 covers 84..96.
            short[] mr = new short[]{0, 0, 180, 60, 90, 120, 45, 150, 40, 72, 135 };
            short[] gs = new short[]{0, 15, 15, 6, 6, 6, 1, 1, 1, 1, 1 };
            double ds;
            double[] dm = new double[13];
            short j, k, n, u, v;
            double mobj, knumVal;
            short[][] pm = new short[13][];
            short[][] jn = new short[13][];
            short[][] jo = new short[13][];
            short[][] d = new short[13][];

            byte z ;
            for (z = 0; z < 13; ++z)
            {
                pm[z] = new short[13];

                jn[z] = new short[13];
                jo[z] = new short[13];
                d[z] = new short[13];

            }

            House_KP m = new House_KP();

            try
            {
                m.FillBhava(GlobalFunction.ActiveSet.Cusp[1], GlobalFunction.ActiveSet.Cusp[10]);

                for (j = 0; j <= 2; j++)
                {
                    for (k = 1; k <= 12; ++k)
                    {
                        if (j == 0) dm[k] = GlobalFunction.ActiveSet.PlanetDegree[k];
                        else if (j == 1) dm[k] = m.BhavaMiddle[k];
                        else if (j == 2) dm[k] = GlobalFunction.ActiveSet.Cusp[k];
                    }
                    v = 0;
                    for (n = 1; n <= 12; ++n)
                    {
                        for (k = 1; k <= 12; ++k)
                        {
                            v = 0;
                            // The self pair is zeroed only for j==0. For bhava and cusp targets,
                            // n==k is still computed, because k is then a house rather than the
                            // same point.
                            if (j == 0 && n == k)
                            {
                                if (j == 0) pm[n][k] = v;
                                else if (j == 1) jn[n][k] = v;
                                else if (j == 2) jo[n][k] = v;

                            }
                            else
                            {
                                // ds is the forward angle from point n to target k, in 0..360. For
                                // example, a point at 350 and a target at 20 give 30.
                                ds = Astronomy.Modulo(dm[k] - GlobalFunction.ActiveSet.PlanetDegree[n], 360);
                                // Points 3, 5 and 7 first test their own pair of windows, which
                                // give codes 11..16. If neither matches, v stays 0 and the general
                                // scan after the switch runs. For example, point 3 at ds=60 ends
                                // with code 3 (window 54..66).
                                switch (n)
                                {
                                    case 3: if (ds >= 75 && ds <= 105) { v = 11; }
                                        else if (ds >= 195 && ds <= 225) { v = 12; }
                                        else { v = 0; }
                                        break;
                                    case 5: if (ds >= 105 && ds <= 135) { v = 13; }
                                        else if (ds >= 225 && ds <= 255) { v = 14; }
                                        else { v = 0; }
                                        break;
                                    case 7: if (ds >= 45 && ds <= 75) { v = 15; }
                                        else if (ds >= 255 && ds <= 285) { v = 16; }
                                        else { v = 0; }
                                        break;
                                    default: v = 0;
                                        for (u = 1; u <= 10; ++u)
                                        {
                                            mobj = mr[u] + gs[u];
                                            knumVal = mr[u] - gs[u];
                                            // Window u=1 is centred on 0 and wraps: its lower
                                            // bound -15 becomes 345, so it matches ds ≥ 345 or ds
                                            // ≤ 15.
                                            if (u == 1)
                                            { if (knumVal < 0) knumVal = knumVal + 360; if (ds >= knumVal || ds <= mobj) v = u; }
                                            else if (ds >= knumVal && ds <= mobj) v = u;
                                        }

                                        if (j == 0) pm[n][k] = v;
                                        else if (j == 1) jn[n][k] = v;
                                        else if (j == 2) jo[n][k] = v;
                                        // continue skips the shared store after the switch,
                                        // because this branch has already stored v.
                                        continue;
                                }
                                if (v == 0)
                                {
                                    for (u = 1; u <= 10; ++u)
                                    {
                                        mobj = mr[u] + gs[u];
                                        knumVal = mr[u] - gs[u];
                                        if (u == 1)
                                        { if (knumVal < 0) knumVal = knumVal + 360; if (ds >= knumVal || ds <= mobj) v = u; }
                                        else if (ds >= knumVal && ds <= mobj) v = u;
                                    }
                                }

                                if (j == 0) pm[n][k] = v;
                                else if (j == 1) jn[n][k] = v;
                                else if (j == 2) jo[n][k] = v;
                            }
                        }
                    }
                }
                switch (AType)
                {
                    case 1: d = pm; break;
                    case 2: d = jn; break;
                    case 3: d = jo; break;
                }
            }
            catch (Exception) { }
            pAspectArray = d;
        }


        /// <summary>
        /// Computes only the table for AType, and also returns pDegVal (the target degrees used)
        /// and pStrnth (a strength for each matched pair). Unlike the other overload, the diagonal
        /// n==k is zero for every AType. For an AType outside 1..3, dm stays all zero, so every
        /// target is taken at 0°, and the zero-filled jo is returned.
        /// </summary>
        public void CallAspectsCalc(short AType, out short[][] pAspectArray,out double[] pDegVal,out double[][] pStrnth)
        {
            short[] mr = new short[]{0, 0, 180, 60, 90, 120, 45, 150, 40, 72, 135 };
            short[] gs = new short[]{0, 15, 15, 6, 6, 6, 1, 1, 1, 1, 1 };
            // plt gives the peak strength of each general window u, reached when ds equals mr[u].
            // The special windows of points 3, 5 and 7 use a fixed peak of 10 and a half-width of
            // 15.
            short[] plt = new short[] { 0, 10, 10, 3, 3, 3, 1, 1, 1, 1, 1 };

            double ds, i;
            double[] dm = new double[13];
            short k, n, u, v;
            double c, mobj, knumVal;
            short[][] pm = new short[13][];
            short[][] jn = new short[13][];
            short[][] jo = new short[13][];

            short[][] q = new short[13][];
            pStrnth = new double[13][];

            byte z;
            for (z = 0; z < 13; ++z)
            {
                pm[z] = new short[13];

                jn[z] = new short[13];
                jo[z] = new short[13];
                q[z] = new short[13];
                pStrnth[z] = new double[13];

            }
            pDegVal = new double[13];

            House_KP m = new House_KP();

            try
            {
                m.FillBhava(GlobalFunction.ActiveSet.Cusp[1], GlobalFunction.ActiveSet.Cusp[10]);

                for (k = 1; k <= 12; ++k)
                {
                    if (AType == 1) pDegVal[k] = GlobalFunction.ActiveSet.PlanetDegree[k];
                    else if (AType == 2) pDegVal[k] = m.BhavaMiddle[k];
                    else if (AType == 3) pDegVal[k] = GlobalFunction.ActiveSet.Cusp[k];
                }
                for (k = 1; k <= 12; ++k)
                {
                    if (AType == 1) dm[k] = GlobalFunction.ActiveSet.PlanetDegree[k];
                    else if (AType == 2) dm[k] = m.BhavaMiddle[k];
                    else if (AType == 3) dm[k] = GlobalFunction.ActiveSet.Cusp[k];
                }
                v = 0;
                for (n = 1; n <= 12; ++n)
                {
                    for (k = 1; k <= 12; ++k)
                    {
                        v = 0;
                        if (n == k)
                        {
                            if (AType == 1) pm[n][k] = v;
                            else if (AType == 2) jn[n][k] = v;
                            else if (AType == 3) q[n][k] = v;
                        }
                        else
                        {
                            ds = Astronomy.Modulo(dm[k] - GlobalFunction.ActiveSet.PlanetDegree[n], 360);
                            switch (n)
                            {
                                // Strength is peak × cos(offset × 90/half-width degrees). For
                                // example, ds=95 gives offset 5 and angle 30°, so 10·cos 30° ≈
                                // 8.66, while the window edge at ds=105 gives 0. Offsets below the
                                // centre wrap to values such as 355, but 90/half-width is a whole
                                // number for every half-width used, so the cosine equals the one
                                // for the negative offset.
                                case 3: if (ds >= 75 && ds <= 105) { v = 11; c = Astronomy.Modulo((ds - 90), 360); i = c * 90 / 15 * Math.PI / 180; pStrnth[n][k] = Math.Cos(i) * 10; }
                                    else if (ds >= 195 && ds <= 225) { v = 12; c = Astronomy.Modulo((ds - 210), 360); i = c * 90 / 15 * Math.PI / 180; pStrnth[n][k] = Math.Cos(i) * 10; }
                                    else { v = 0; pStrnth[n][k] = 0; }
                                    break;
                                case 5: if (ds >= 105 && ds <= 135) { v = 13; c = Astronomy.Modulo((ds - 120), 360); i = c * 90 / 15 * Math.PI / 180; pStrnth[n][k] = Math.Cos(i) * 10; }
                                    else if (ds >= 225 && ds <= 255) { v = 14; c = Astronomy.Modulo((ds - 240), 360); i = c * 90 / 15 * Math.PI / 180; pStrnth[n][k] = Math.Cos(i) * 10; }
                                    else { v = 0; pStrnth[n][k] = 0; }
                                    break;
                                case 7: if (ds >= 45 && ds <= 75) { v = 15; c = Astronomy.Modulo((ds - 60), 360); i = c * 90 / 15 * Math.PI / 180; pStrnth[n][k] = Math.Cos(i) * 10; }
                                    else if (ds >= 255 && ds <= 285) { v = 16; c = Astronomy.Modulo((ds - 270), 360); i = c * 90 / 15 * Math.PI / 180; pStrnth[n][k] = Math.Cos(i) * 10; }
                                    else { v = 0; pStrnth[n][k] = 0; }
                                    break;
                                default: v = 0; pStrnth[n][k] = 0;
                                    for (u = 1; u <= 10; ++u)
                                    {
                                        mobj = mr[u] + gs[u];
                                        knumVal = mr[u] - gs[u];
                                        if (u == 1)
                                        { if (knumVal < 0) knumVal = knumVal + 360; if (ds >= knumVal || ds <= mobj) v = u; }
                                        else
                                        {
                                            if (ds >= knumVal && ds <= mobj) v = u;
                                        }
                                    }
                                    // Strength is computed only when a window matched, using the
                                    // same mr, gs and plt slot as the code v.
                                    if (v != 0)
                                    {
                                        c = Astronomy.Modulo((ds - mr[v]), 360);
                                        i = c * 90 / gs[v] * Math.PI / 180; pStrnth[n][k] = Math.Cos(i) * plt[v];
                                    }
                                    if (AType == 1) pm[n][k] = v;
                                    else if (AType == 2) jn[n][k] = v;
                                    else if (AType == 3) q[n][k] = v;
                                    continue;
                            }
                            if (v == 0)
                            {
                                v = 0; pStrnth[n][k] = 0;
                                for (u = 1; u <= 10; ++u)
                                {
                                    mobj = mr[u] + gs[u];
                                    knumVal = mr[u] - gs[u];
                                    if (u == 1)
                                    { if (knumVal < 0) knumVal = knumVal + 360; if (ds >= knumVal || ds <= mobj) v = u; }
                                    else
                                    {
                                        if (ds >= knumVal && ds <= mobj) v = u;
                                    }
                                }
                                // If the general scan finds nothing either, both strength and code
                                // are stored as 0 and the rest of the iteration is skipped.
                                if (v == 0) { pStrnth[n][k] = 0; if (AType == 1) pm[n][k] = v; else if (AType == 2) jn[n][k] = v; else if (AType == 3) q[n][k] = v; continue; }
                                c = Astronomy.Modulo((ds - mr[v]), 360);
                                i = c * 90 / gs[v] * Math.PI / 180;
                                pStrnth[n][k] = Math.Cos(i) * plt[v];
                            }
                            if (AType == 1) pm[n][k] = v;
                            else if (AType == 2) jn[n][k] = v;
                            else if (AType == 3) q[n][k] = v;
                        }
                    }
                }

                // jo is returned, so for AType 3 the q table takes its place here.
                switch (AType)
                {
                    case 1: jo = pm; break;
                    case 2: jo = jn; break;
                    case 3: jo = q; break;
                }
            }
            catch (Exception) { }
            pAspectArray = jo;
        }

        #endregion
    }


}

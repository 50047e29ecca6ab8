/*
 * Computes chart figures for the birth data held in GlobalFunction.ActiveSet. These include
 * per-body degrees with Rasi and Nakshatra indices, latitude, distance and speed, the Mandi and
 * Gulika points, a mass-over-distance-squared vector sum, and a family of longevity amounts. Most
 * public methods read ActiveSet and related globals, call Astronomy or the SwissEph wrapper, and
 * return their results through out parameters. CalcLongivitySummary drives the longevity methods
 * and packs each result into one 25-slot array. The private helpers ApplyAgeReductions,
 * ApplyMandalaReductions and ApplyAgeAdditions change the array they are given in place and return
 * that same array. CallMandi, CallGulika and CallForceCalc write shared globals such as Lmt,
 * SweTime and the ActiveSet force arrays, so code that reads those globals sees whichever of these
 * methods ran last.
 */
using System;
using System.Data;
using System.Resources;

namespace DallaRa
{
    /// <summary>
    /// Holds no instance fields. The public methods take their inputs from GlobalFunction.ActiveSet
    /// and related globals, and build a new Astronomy object wherever they need one.
    /// </summary>
    public class Astrology
    {
        /// <summary>
        /// Fills 13-slot arrays indexed by body 0 to 12. Each body gets its degree within its Rasi,
        /// its charan (1 to 4), and zero-based Rasi and Nakshatra values. The method also returns
        /// the ayanamsa index and degree value chosen from the configured options.
        /// </summary>
        public void CallPlanetDegreeSayanCalc(int geoFlag, out double[] pPlanetDeg, out byte[] pPlacement,
            out int[] pCharan, out int pAyanIndex, out double pAyanDeg, out byte[] pRasi, out byte[] pNakshatra,
            out byte[] pNakshatraLord, out byte[] pRetro, out byte[] pCombust)
        {
            // In C#, every out parameter must be assigned before the method can return. Giving
            // them defaults up front means an exception caught below leaves nulls and zeros rather
            // than an unassigned state.
            pAyanIndex = 0;
            pAyanDeg = 0D;
            pPlanetDeg = null;
            pPlacement = null;
            pCharan = null;
            pRasi = null;
            pNakshatra = null;
            pNakshatraLord = null;
            pRetro = null;
            pCombust = null;
            try
            {
                var _Astro = new Astronomy();

                // Sized 13 so that indices 0 to 12, the same range the loop below walks, can be
                // written. CalcPlnDegreeSayan fills these arrays through ref.
                pRasi = new byte[13];
                pNakshatra = new byte[13];
                pNakshatraLord = new byte[13];
                pRetro = new byte[13];
                pCombust = new byte[13];

                int _MaxPln;
                _MaxPln = 12;

                int _I;
                double _SayanVal;

                var _T = new Teva();

                var _Placement = new byte[10];
                ushort _AyanIndex;
                var _Npos = new double[4];

                pPlanetDeg = new double[_MaxPln + 1];
                pCharan = new int[_MaxPln + 1];
                pPlacement = _Placement;
                pAyanIndex = 0;
                pAyanDeg = 0D;


                // Returns a longitude in degrees for each body. It also fills the Rasi, Nakshatra,
                // lord, retro and combust arrays through ref. The loop below reshapes these values
                // for the caller.
                _Npos = _Astro.CalcPlnDegreeSayan(GlobalFunction.ActiveSet.DayNum, geoFlag, ref pRasi, ref pNakshatra,
                    ref pNakshatraLord, ref pRetro, ref pCombust);
                _T.GetPlacement(ref _Placement, GlobalFunction.ActiveSet.Rasi, GlobalFunction.ActiveSet.PlanetDegree);

                for (_I = 0; _I <= _MaxPln; _I++)
                {
                    // Bodies with a negative longitude are skipped. Their degree and charan stay
                    // 0, and their Rasi and Nakshatra keep the values CalcPlnDegreeSayan wrote,
                    // without the shift to zero-based.
                    if (_Npos[_I] >= 0)
                    {
                        // Rasi and Nakshatra come back 1-based from CalcPlnDegreeSayan; the caller
                        // receives them zero-based.
                        pRasi[_I] = (byte) (pRasi[_I] - 1);
                        // Remainder after dividing the longitude by 30. For example, 47.5 gives
                        // 17.5.
                        pPlanetDeg[_I] = Astronomy.ModDiv(_Npos[_I], 30);
                        pNakshatra[_I] = (byte) (pNakshatra[_I] - 1);
                        // Charan counts 10/3-degree steps along the longitude and wraps every
                        // four. For 47.5: floor(47.5 × 3 / 10) = 14, 14 mod 4 = 2, plus 1 gives
                        // charan 3.
                        pCharan[_I] = (byte) (Astronomy.ModDiv(Math.Floor(_Npos[_I]*3/10), 4) + 1);
                    }
                }

                // The index looked up from OptAyanamsaName chooses the branch, but the Ayanamsa
                // call itself is passed OptAyanamsaIndex. An index of 0 falls back to Trues plus
                // Nutation for the same day number.
                _AyanIndex = _Astro.GetAyanamsaIndex(GlobalFunction.OptAyanamsaName);
                if (_AyanIndex > 0)
                {
                    _SayanVal = _Astro.Ayanamsa(GlobalFunction.ActiveSet.DayNum, GlobalFunction.OptAyanamsaIndex);
                }
                else
                {
                    _SayanVal = _Astro.Trues(GlobalFunction.ActiveSet.DayNum) +
                                _Astro.Nutation(GlobalFunction.ActiveSet.DayNum);
                }

                // These two outputs are assigned only after every step above has succeeded. An
                // earlier exception leaves them at 0.
                pAyanIndex = _AyanIndex;
                pAyanDeg = _SayanVal;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns latitude, distance and speed arrays indexed by body number 1 to 12, with slot 0
        /// left at 0. The values are computed for the active DOB and TOB.
        /// </summary>
        public void CallLatDistSpeedCalc(int geoFlag, out double[] pLatitude, out double[] pDistance, out double[] pSpeed)
        {
            pLatitude = null;
            pDistance = null;
            pSpeed = null;
            try
            {
                var _Astro = new Astronomy();
                int _Pln;
                double _DOBNum;
                double[][] _Lat;

                // Sized 13 so body numbers can be used directly as indices.
                pLatitude = new double[13];
                pDistance = new double[13];
                pSpeed = new double[13];

                // Converts DOB and TOB to a day number. CalcLatDistSpeed adds
                // GlobalFunction.DayOffset to it before calling the wrapper.
                _DOBNum = _Astro.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
                _Lat = CalcLatDistSpeed(_DOBNum, geoFlag);

                for (_Pln = 1; _Pln <= 12; _Pln++)
                {
                    // With geoFlag 2, bodies 8 and 9 are skipped, so all three outputs keep 0 in
                    // those slots.
                    if ((geoFlag == 2) && ((_Pln == 8) || (_Pln == 9)))
                    {
                        continue;
                    }
                    // Each row of _Lat holds latitude, distance and speed at positions 0, 1 and 2.
                    pLatitude[_Pln] = _Lat[_Pln][0];
                    pDistance[_Pln] = _Lat[_Pln][1];
                    pSpeed[_Pln] = _Lat[_Pln][2];
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Allocates a 13 × 3 jagged array and has the SwissEph wrapper fill it for day pDays plus
        /// DayOffset. The rows are allocated before the wrapper call, so a failure still returns
        /// zero-filled rows rather than nulls.
        /// </summary>
        private double[][] CalcLatDistSpeed(double pDays, int pGeoCentricFlag)
        {
            var _Lat = new double[13][];
            try
            {
                byte _I = 0;
                for (_I = 0; _I < 13; _I++)
                {
                    _Lat[_I] = new double[3];
                }

                // SweTime is passed by ref, so the wrapper works with the shared time that
                // CallMandi and CallGulika also set.
                GlobalFunction.SwissEph.swisseph_CalcSpeed(pDays + GlobalFunction.DayOffset, ref _Lat, pGeoCentricFlag, ref GlobalFunction.SweTime);
            }
            catch (Exception exp)
            {
            }

            return _Lat;
        }

        /// <summary>
        /// Builds a 208-slot table from fixed lookup arrays and body 2's Nakshatra. Slots 0 to 99
        /// stay 0. Slots 100 to 207 form nine rows of 12, cycling through three sequences. Rows
        /// starting at 100, 136 and 172 come from _Nakshatra, rows at 112, 148 and 184 from
        /// _Planet, and rows at 124, 160 and 196 from _Sign.
        /// </summary>
        public void CallTripapa(out int[] pVal)
        {
            pVal = new int[208];
            byte i = 0;
            byte j = 0;

            // _Nakshatra, _Sign and _Planet are indexed from 1. Index 0 is never read, because
            // each counter below is incremented before use and wraps back to 1.
            int[] _Nakshatra = {0, 1, 2, 3, 4, 7, 5, 8, 9, 6};

            int[] _Planet =
            {
                0, 1, 9, 4, 3, 9, 5, 2, 9, 6, 8, 9, 7
            };

            int[] _Sign = {0, 1, 3, 9, 2, 4, 5, 6, 7, 8};

            // Read three at a time into _Quan rows 1 to 12. Each row's entries are compared with
            // body 2's 1-based Nakshatra value. A 0 entry cannot match any value of 1 or more.
            int[] _Rasi = new int[36]
            {
                26, 27, 1, 0, 2, 0, 3, 4, 5, 6, 7, 8,
                0, 9, 0, 10, 11, 12, 13, 14, 15, 0, 16, 0,
                17, 18, 19, 20, 21, 22, 0, 22, 0, 23, 24, 25
            };

            int[] _Val = new int[208];

            int[,] _Quan = new int[13, 3];
            int _Tem = 0;

            int[] _NakshatraOutput = new int[13];

            for (i = 0; i < 13; i++)
            {
                // Zero-based copy of ActiveSet.Nakshatra for indices 0 to 12. Only index 2 is used
                // below, always with 1 added back.
                _NakshatraOutput[i] = GlobalFunction.ActiveSet.Nakshatra[i] - 1;
            }

            // Row i of _Quan takes _Rasi[3(i − 1)] through _Rasi[3(i − 1) + 2]. Row 0 is left
            // unused, matching the 1-based row search below.
            for (i = 1; i < 13; i++)
            {
                for (j = 0; j < 3; j++)
                {
                    _Quan[i, j] = _Rasi[_Tem];
                    _Tem++;
                }
            }

            // Start point for the _Nakshatra walk. With body 2's Nakshatra value n, _Tem = (n mod
            // 9 − 3) mod 9. For n = 5 that is 2, so the first slot gets _Nakshatra[3] and the walk
            // continues 4, 5, … 9, 1, …
            _Tem = (int) (Astronomy.ModDiv(_NakshatraOutput[2] + 1, 9) - 3);
            _Tem = (int) Astronomy.ModDiv(_Tem, 9);
            for (i = 0; i < 3; i++)
            {
                for (j = 0; j < 12; j++)
                {
                    _Tem++;
                    if (_Tem > 9)
                    {
                        _Tem = 1;
                    }
                    // Each i step adds 36 so the three sequences interleave in 12-slot rows. The j
                    // loop runs 12 times per row, and the counter carries over from row to row.
                    _Val[100 + i*36 + j] = _Nakshatra[_Tem];
                }
            }

            // Same walk for _Sign, offset by 8 instead of 3. For n = 5: (5 − 8) mod 9 = 6, so the
            // first slot gets _Sign[7].
            _Tem = (int) (Astronomy.ModDiv(_NakshatraOutput[2] + 1, 9) - 8);
            _Tem = (int) Astronomy.ModDiv(_Tem, 9);
            for (i = 0; i < 3; i++)
            {
                for (j = 0; j < 12; j++)
                {
                    _Tem++;
                    if (_Tem > 9)
                    {
                        _Tem = 1;
                    }
                    _Val[124 + i*36 + j] = _Sign[_Tem];
                }
            }

            for (i = 1; i < 13; i++)
            {
                // Finds the _Quan row that contains body 2's Nakshatra value. That row number i
                // starts the _Planet walk. If no row matches, the _Planet rows at 112, 148 and 184
                // stay 0.
                if ((_NakshatraOutput[2] + 1 == _Quan[i, 0]) || (_NakshatraOutput[2] + 1 == _Quan[i, 1]) ||
                    (_NakshatraOutput[2] + 1 == _Quan[i, 2]))
                {
                    // Setting _Tem = i − 1 makes the first increment land on _Planet[i]. For
                    // example, a match in row 4 fills slot 112 with _Planet[4], then continues 5,
                    // 6, … 12, 1, …
                    _Tem = i - 1;
                    for (int _P = 0; _P < 3; _P++)
                    {
                        for (j = 0; j < 12; j++)
                        {
                            _Tem++;
                            if (_Tem > 12)
                            {
                                _Tem = 1;
                            }
                            _Val[112 + 36*_P + j] = _Planet[_Tem];
                        }
                    }
                }
            }

            // pVal was allocated at entry so it is assigned on every path; here it is replaced by
            // the filled table.
            pVal = _Val;
        }

        /// <summary>
        /// Returns six zero-based Nakshatra values. They are derived from body 2's Nakshatra by
        /// fixed offsets taken modulo 27.
        /// </summary>
        public void CallShannadiChakra(out int[] pShannadi)
        {
            pShannadi = new int[6];
            var _NakshatraOutput = new int[12];
            int[] _NakshatraShannadi = new int[6];

            // Copies indices 0 to 11 to zero-based form; only index 2 is read below.
            for (byte i = 0; i < 12; i++)
            {
                _NakshatraOutput[i] = GlobalFunction.ActiveSet.Nakshatra[i] - 1;
            }

            _NakshatraShannadi[0] = _NakshatraOutput[2];
            // Offsets +9, +15, +24, +22 and +17 wrap modulo 27. For example, a zero-based 20 gives
            // 2, 8, 17, 15 and 10 for slots 1 to 5.
            _NakshatraShannadi[1] = (int) Astronomy.ModDiv((_NakshatraOutput[2] + 9), 27);
            _NakshatraShannadi[2] = (int) Astronomy.ModDiv((_NakshatraOutput[2] + 15), 27);
            _NakshatraShannadi[3] = (int) Astronomy.ModDiv((_NakshatraOutput[2] + 24), 27);
            _NakshatraShannadi[4] = (int) Astronomy.ModDiv((_NakshatraOutput[2] + 22), 27);
            _NakshatraShannadi[5] = (int) Astronomy.ModDiv((_NakshatraOutput[2] + 17), 27);

            pShannadi = _NakshatraShannadi;
        }

        /// <summary>
        /// Splits the birth day or night into 30 parts. It picks a part from the weekday, turns the
        /// part's start into a clock time, and takes Lagna at that time, returning the degree
        /// within the Rasi and a zero-based Rasi. Along the way it overwrites ActiveSet.OptSunRise,
        /// GlobalFunction.Lmt and SweTime's time fields. It then sets SweTime back to TOB and
        /// re-runs Lagna for the birth time.
        /// </summary>
        public void CallMandi(out double MandiDeg, out byte MandiRasi)
        {
            MandiDeg = 0D;
            MandiRasi = 0;
            try
            {
                double _Degree;
                var _Astro = new Astronomy();
                double _SRise, _SSet;
                double _Duration, _MandiGhati;
                double _DOB;
                short _LordIndex;
                short _VarIndex;
                short _RiseSet;
                var _TmMandi = new TmType();

                // Cleared before SunRise and SunSet are called, and left false afterwards.
                GlobalFunction.ActiveSet.OptSunRise = false;
                _SRise = _Astro.TimeNum(_Astro.SunRise(GlobalFunction.ActiveSet.DayNum));
                _SSet = _Astro.TimeNum(_Astro.SunSet(GlobalFunction.ActiveSet.DayNum));
                // Local time in hours, stored in the shared Lmt global: clock time plus (longitude
                // − zone) / 15, plus TCor. For example, 06:30:00 with longitude 77.2 and zone 82.5
                // gives 6.5 − 0.353 = 6.147 before TCor.
                GlobalFunction.Lmt = GlobalFunction.ActiveSet.TOB.Hour + GlobalFunction.ActiveSet.TOB.Minute / 60.0 +
                                     GlobalFunction.ActiveSet.TOB.Second / 3600.0 +
                                     (GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15.0 +
                                     GlobalFunction.ActiveSet.TCor;

                // Counts as day (0) from sunrise up to but not including sunset. Any other time,
                // including exactly at sunset, counts as night (1).
                if ((GlobalFunction.Lmt >= _SRise) && (GlobalFunction.Lmt < _SSet))
                    _RiseSet = 0;
                else
                    _RiseSet = 1;

                _Duration = _SSet - _SRise;

                // The night span is the 24-hour complement. Sunrise 6.0 and sunset 18.5 give a
                // 12.5-hour day and an 11.5-hour night.
                if (_RiseSet == 1) _Duration = 24 - _Duration;

                // One thirtieth of the chosen span. A 12.5-hour day gives parts of about 0.4167
                // hours.
                _MandiGhati = _Duration/30;

                // Day Of Week
                _VarIndex =
                    (short)
                        Astronomy.ModDiv(GlobalFunction.ActiveSet.DayNum + GlobalFunction.ActiveSet.dZone/360.0 - 1, 7);

                // At night the weekday index moves on by 4, modulo 7. For example, 3 becomes 0.
                _LordIndex = _VarIndex;

                if (_RiseSet == 1) _LordIndex = (short) Astronomy.ModDiv((_VarIndex + 4), 7);

                // Counting starts from sunrise for a day birth and from sunset for a night birth.
                double _StartTime = _SRise;
                if (_RiseSet == 1) _StartTime = _SSet;

                // Selects part ((−lord) mod 7) × 4 + 2 from the start. Lord 2 gives 5 × 4 + 2 = 22
                // parts. With 0.4167-hour parts and sunrise at 6.0, that is about 15.17 hours.
                double _MdTime = (Astronomy.ModDiv(-_LordIndex, 7)*4 + 2)*_MandiGhati + _StartTime;

                // Splits the hour value into hour, minute and second so it can be combined with
                // DOB into a day number.
                _TmMandi.NumToTmType(_MdTime);

                _DOB = _Astro.Days(GlobalFunction.ActiveSet.DOB, _TmMandi);

                // SweTime carries the computed time while the Lagna calls below run; it is set
                // back to TOB afterwards.
                GlobalFunction.SweTime.hour = _TmMandi.Hour;
                GlobalFunction.SweTime.min = _TmMandi.Minute;
                GlobalFunction.SweTime.sec = _TmMandi.Second;

                // With a positive configured ayanamsa index, Trues + Nutation − Ayanamsa is added
                // to Lagna. Otherwise Lagna's value is used as returned.
                if (GlobalFunction.OptAyanamsaIndex > 0)
                {
                    _Degree = _Astro.Lagna(_DOB) + _Astro.Trues(_DOB) + _Astro.Nutation(_DOB) - _Astro.Ayanamsa(_DOB, GlobalFunction.OptAyanamsaIndex);
                }
                else
                {
                    _Degree = _Astro.Lagna(_DOB);
                }
                // Splits into the remainder within 30 degrees and a zero-based Rasi. For example,
                // 215.4 gives 5.4 and Rasi 7.
                MandiDeg = Astronomy.ModDiv(_Degree, 30);
                MandiRasi = (byte) (Math.Floor(_Degree/30.0));

                // Puts SweTime back to the birth time and runs Lagna again for it. The result of
                // that call is not kept.
                GlobalFunction.SweTime.hour = GlobalFunction.ActiveSet.TOB.Hour;
                GlobalFunction.SweTime.min = GlobalFunction.ActiveSet.TOB.Minute;
                GlobalFunction.SweTime.sec = GlobalFunction.ActiveSet.TOB.Second;
                _Astro.Lagna(_Astro.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB));
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Same procedure and shared-state writes as CallMandi. The difference is that the span is
        /// split into 8 parts and a different part is chosen from the weekday.
        /// </summary>
        public void CallGulika(out double UPDEGREE, out byte UPPlnrashi)
        {
            UPDEGREE = 0D;
            UPPlnrashi = 0;
            try
            {
                double _Degree;
                var _Astro = new Astronomy();
                double _SRise, _SSet;
                double _Duration, _UPGhati;
                double _DOB;
                short _LordIndex;
                short _VarIndex;
                short _RiseSet;
                var _TmUp = new TmType();

                GlobalFunction.ActiveSet.OptSunRise = false;
                _SRise = _Astro.TimeNum(_Astro.SunRise(GlobalFunction.ActiveSet.DayNum));
                _SSet = _Astro.TimeNum(_Astro.SunSet(GlobalFunction.ActiveSet.DayNum));
                GlobalFunction.Lmt = GlobalFunction.ActiveSet.TOB.Hour + GlobalFunction.ActiveSet.TOB.Minute / 60.0 +
                                     GlobalFunction.ActiveSet.TOB.Second / 3600.0 +
                                     (GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15.0 +
                                     GlobalFunction.ActiveSet.TCor;

                if ((GlobalFunction.Lmt >= _SRise) && (GlobalFunction.Lmt < _SSet))
                    _RiseSet = 0;
                else
                    _RiseSet = 1;

                _Duration = _SSet - _SRise;

                if (_RiseSet == 1) _Duration = 24 - _Duration;

                // One eighth of the chosen span. A 12.5-hour day gives parts of 1.5625 hours.
                _UPGhati = _Duration/8;

                // Day Of Week
                _VarIndex =
                    (short)
                        Astronomy.ModDiv(GlobalFunction.ActiveSet.DayNum + GlobalFunction.ActiveSet.dZone/360.0 - 1, 7);

                _LordIndex = _VarIndex;

                // Night births shift the weekday index by 4 modulo 7, as in CallMandi.
                if (_RiseSet == 1) _LordIndex = (short) Astronomy.ModDiv((_VarIndex + 4), 7);

                double _StartTime = _SRise;
                if (_RiseSet == 1) _StartTime = _SSet;

                // Time is ((6 − lord) mod 7 + 1) parts after the start. Lord 2 gives 5 parts: 5 ×
                // 1.5625 = 7.81 hours after a 6.0 sunrise, about 13.81 hours.
                double _UpTime = (Astronomy.ModDiv((6 - _LordIndex), 7) + 1)*_UPGhati + _StartTime;

                _TmUp.NumToTmType(_UpTime);

                _DOB = _Astro.Days(GlobalFunction.ActiveSet.DOB, _TmUp);

                GlobalFunction.SweTime.hour = _TmUp.Hour;
                GlobalFunction.SweTime.min = _TmUp.Minute;
                GlobalFunction.SweTime.sec = _TmUp.Second;

                if (GlobalFunction.OptAyanamsaIndex > 0)
                {
                    _Degree = _Astro.Lagna(_DOB) + _Astro.Trues(_DOB) + _Astro.Nutation(_DOB) - _Astro.Ayanamsa(_DOB, GlobalFunction.OptAyanamsaIndex);
                }
                else
                {
                    _Degree = _Astro.Lagna(_DOB);
                }
                // Remainder within 30 degrees and zero-based Rasi, as in CallMandi.
                UPDEGREE = Astronomy.ModDiv(_Degree, 30);
                UPPlnrashi = (byte) (Math.Floor(_Degree/30.0));

                // Restores SweTime to TOB and recomputes Lagna for the birth time, discarding the
                // result.
                GlobalFunction.SweTime.hour = GlobalFunction.ActiveSet.TOB.Hour;
                GlobalFunction.SweTime.min = GlobalFunction.ActiveSet.TOB.Minute;
                GlobalFunction.SweTime.sec = GlobalFunction.ActiveSet.TOB.Second;
                _Astro.Lagna(_Astro.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB));
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// For bodies 1 to 7, builds a vector of magnitude mass / distance² pointing along each
        /// body's longitude and latitude. Slot 9 gets the sum of the seven vectors and slot 8 the
        /// sum without body 2. Components, x-y magnitude and angle are stored in ActiveSet's Force
        /// arrays. The work is skipped when already done, unless the stored masses have changed
        /// since.
        /// </summary>
        public void CallForceCalc()
        {
            int _GeoCentricFlag = 0;
            try
            {
                // Cached result: returns early when ForceCalcFlag is set and DBMassOfPlanetChanged
                // is clear. Both flags are updated only at the end of a run that did not throw.
                if ((GlobalFunction.ActiveSet.ForceCalcFlag) && (!GlobalFunction.DBMassOfPlanetChanged))
                {
                    return;
                }

                // Default masses indexed by body 1 to 7. Slots 8 and 9 are filled with sums
                // further down, overwriting the zeros.
                GlobalFunction.ActiveSet.PlanetMass = new double[] {0D, 332950, 0.0123, 0.11, 0.06, 317.8, 0.82, 95.2, 0D, 0D};

                // Reads one settings row. When its flag column equals 1, masses 1 to 7 come from
                // that row instead of the defaults. An empty result makes Rows[0] throw, and the
                // catch ends the method with both flags unchanged.
                string strWhere = Pri.LongList.GlobalFunction.GetStr(340677902);
                DataTable dtDatabase = DBModule.GetDataTable(strWhere, Pri.LongList.GlobalFunction.GetStr(340677789), true);
                if (Convert.ToInt32(dtDatabase.Rows[0][Pri.LongList.GlobalFunction.GetStr(340677996)]) == 1)
                {
                    GlobalFunction.ActiveSet.PlanetMass[1] = Convert.ToDouble(dtDatabase.Rows[0][Pri.LongList.GlobalFunction.GetStr(340677971)]);
                    GlobalFunction.ActiveSet.PlanetMass[2] = Convert.ToDouble(dtDatabase.Rows[0][Pri.LongList.GlobalFunction.GetStr(340677961)]);
                    GlobalFunction.ActiveSet.PlanetMass[3] = Convert.ToDouble(dtDatabase.Rows[0][Pri.LongList.GlobalFunction.GetStr(340677959)]);
                    GlobalFunction.ActiveSet.PlanetMass[4] = Convert.ToDouble(dtDatabase.Rows[0][Pri.LongList.GlobalFunction.GetStr(340678333)]);
                    GlobalFunction.ActiveSet.PlanetMass[5] = Convert.ToDouble(dtDatabase.Rows[0][Pri.LongList.GlobalFunction.GetStr(340678315)]);
                    GlobalFunction.ActiveSet.PlanetMass[6] = Convert.ToDouble(dtDatabase.Rows[0][Pri.LongList.GlobalFunction.GetStr(340678305)]);
                    GlobalFunction.ActiveSet.PlanetMass[7] = Convert.ToDouble(dtDatabase.Rows[0][Pri.LongList.GlobalFunction.GetStr(340678303)]);
                }

                // Slot 9 is the sum of masses 1 to 7; slot 8 is that sum minus body 2's mass. With
                // the defaults, the sum is about 333364.0023 and slot 8 is about 333363.99.
                double _Sum = 0D;

                for (int _I = 1; _I <= 7; _I++)
                {
                    _Sum = _Sum + GlobalFunction.ActiveSet.PlanetMass[_I];
                }

                GlobalFunction.ActiveSet.PlanetMass[9] = _Sum;
                GlobalFunction.ActiveSet.PlanetMass[8] = _Sum - GlobalFunction.ActiveSet.PlanetMass[2];


                var objCalcPlanetDegree = new Astronomy();
                double[] _Radians = new double[10];
                double[] _Radiansn = new double[10];
                // Flag 0 is used for both the longitude call and the latitude/distance call in
                // this method.
                double _Days = objCalcPlanetDegree.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
                double[] _Deg;
                _Deg = objCalcPlanetDegree.CalcPlnDegreeSayan(_Days, _GeoCentricFlag);

                for (int _I = 0; _I <= 9; _I++)
                {
                    // Negative longitudes are skipped. Their radian value stays 0 and
                    // ForcePlanetLongitude keeps its previous value.
                    if (_Deg[_I] >= 0)
                    {
                        // 0.0174532925199433 is π/180, converting degrees to radians.
                        _Radiansn[_I] = _Deg[_I]*0.0174532925199433;
                        GlobalFunction.ActiveSet.ForcePlanetLongitude[_I] = _Deg[_I];
                    }
                }

                double[][] _LatDist;

                _LatDist = CalcLatDistSpeed(_Days, _GeoCentricFlag);

                // Latitude and distance are stored for bodies 1 to 9, but only 1 to 7 enter the
                // force sums.
                for (int _I = 1; _I <= 9; _I++)
                {
                    _Radians[_I] = _LatDist[_I][0]*0.0174532925199433;
                    GlobalFunction.ActiveSet.ForcePlanetLatitude[_I] = _LatDist[_I][0];
                    GlobalFunction.ActiveSet.ForceDistance[_I] = _LatDist[_I][1];
                }

                double _Val = 0;
                for (int _I = 1; _I <= 7; _I++)
                {
                    // With latitude b, longitude l, mass m and distance d: x = m·cos b·cos l / d²,
                    // y = m·cos b·sin l / d², z = m·sin b / d². ForceR is the length in the x-y
                    // plane only, leaving z out.
                    GlobalFunction.ActiveSet.ForceX[_I] = GlobalFunction.ActiveSet.PlanetMass[_I]*Math.Cos(_Radians[_I])*
                                                          Math.Cos(_Radiansn[_I])/
                                                          Math.Pow(GlobalFunction.ActiveSet.ForceDistance[_I],
                                                              2);
                    GlobalFunction.ActiveSet.ForceY[_I] = GlobalFunction.ActiveSet.PlanetMass[_I]*Math.Cos(_Radians[_I])*
                                                          Math.Sin(_Radiansn[_I])/
                                                          Math.Pow(GlobalFunction.ActiveSet.ForceDistance[_I],
                                                              2);
                    GlobalFunction.ActiveSet.ForceZ[_I] = GlobalFunction.ActiveSet.PlanetMass[_I]*Math.Sin(_Radians[_I])/Math.Pow(GlobalFunction.ActiveSet.ForceDistance[_I], 2);
                    GlobalFunction.ActiveSet.ForceR[_I] = Math.Sqrt(Math.Pow(GlobalFunction.ActiveSet.ForceX[_I], 2) + Math.Pow(GlobalFunction.ActiveSet.ForceY[_I], 2));
                    // 57.2957795130824 is 180/π. Atan alone gives −90 to 90 degrees, so the
                    // branches below move the angle into its quadrant. Negative x adds 180;
                    // non-negative x with negative y adds 360. For example, x = −1 and y = 1 give
                    // −45 + 180 = 135.
                    _Val = Math.Atan(GlobalFunction.ActiveSet.ForceY[_I]/GlobalFunction.ActiveSet.ForceX[_I])*57.2957795130824;
                    
                    if (GlobalFunction.ActiveSet.ForceX[_I] < 0 && GlobalFunction.ActiveSet.ForceY[_I] < 0)
                    {
                        _Val = 180 + _Val;
                    }
                    else
                        if (GlobalFunction.ActiveSet.ForceX[_I] < 0)
                        {
                            _Val = 180 + _Val;
                        }
                    else
                            if (GlobalFunction.ActiveSet.ForceY[_I] < 0)
                            {
                                _Val = 360 + _Val;
                            }
                    GlobalFunction.ActiveSet.ForceTheeta[_I] = _Val;
                }

                // Component sums mirror the mass sums: slot 9 sums bodies 1 to 7, and slot 8 is
                // the same sum less body 2.
                _Sum = 0D;
                for (int _I = 1; _I <= 7; _I++)
                {
                    _Sum = _Sum + GlobalFunction.ActiveSet.ForceX[_I];
                }

                GlobalFunction.ActiveSet.ForceX[9] = _Sum;
                GlobalFunction.ActiveSet.ForceX[8] = _Sum - GlobalFunction.ActiveSet.ForceX[2];

                _Sum = 0D;
                for (int _I = 1; _I <= 7; _I++)
                {
                    _Sum = _Sum + GlobalFunction.ActiveSet.ForceY[_I];
                }

                GlobalFunction.ActiveSet.ForceY[9] = _Sum;
                GlobalFunction.ActiveSet.ForceY[8] = _Sum - GlobalFunction.ActiveSet.ForceY[2];

                _Sum = 0D;
                for (int _I = 1; _I <= 7; _I++)
                {
                    _Sum = _Sum + GlobalFunction.ActiveSet.ForceZ[_I];
                }

                GlobalFunction.ActiveSet.ForceZ[9] = _Sum;
                GlobalFunction.ActiveSet.ForceZ[8] = _Sum - GlobalFunction.ActiveSet.ForceZ[2];

                // Magnitude and angle for the two summed vectors use the same quadrant rule as the
                // per-body loop.
                for (int _I = 8; _I < 10; _I++)
                {
                    GlobalFunction.ActiveSet.ForceR[_I] = Math.Sqrt(Math.Pow(GlobalFunction.ActiveSet.ForceX[_I], 2) + Math.Pow(GlobalFunction.ActiveSet.ForceY[_I], 2));
                    _Val = Math.Atan(GlobalFunction.ActiveSet.ForceY[_I]/GlobalFunction.ActiveSet.ForceX[_I])*57.2957795130824;
                    if (GlobalFunction.ActiveSet.ForceX[_I] < 0 && GlobalFunction.ActiveSet.ForceY[_I] < 0)
                    {
                        _Val = 180 + _Val;
                    }
                    else
                        if (GlobalFunction.ActiveSet.ForceX[_I] < 0)
                        {
                            _Val = 180 + _Val;
                        }
                    else
                            if (GlobalFunction.ActiveSet.ForceY[_I] < 0)
                            {
                                _Val = 360 + _Val;
                            }
                    GlobalFunction.ActiveSet.ForceTheeta[_I] = _Val;
                }
                // Marks the cached result valid and clears the mass-changed flag; reached only
                // when nothing above threw.
                GlobalFunction.ActiveSet.ForceCalcFlag = true;
                GlobalFunction.DBMassOfPlanetChanged = false;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns latitude, distance and longitude for bodies 1 to 9, with longitude reduced
        /// modulo 360. Slots 0 and 10 to 12 stay 0.
        /// </summary>
        public void CallLatLongDistCalc(int geoFlag, out double[] pLatitude, out double[] pDistance, out double[] pLong)
        {
            pLatitude = null;
            pDistance = null;
            pLong = null;
            try
            {
                var _Astro = new Astronomy();
                int _Pln;
                double _DOBNum;
                double[][] _Lat;
                double[] _Longs;

                pLatitude = new double[13];
                pDistance = new double[13];
                pLong = new double[13];

                // SetAstroData runs here before the day number and positions are computed;
                // CallLatDistSpeedCalc does not make this call.
                _Astro.SetAstroData();
                _DOBNum = _Astro.Days(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
                _Lat = CalcLatDistSpeed(_DOBNum, geoFlag);
                _Longs = _Astro.CalcPlnDegreeSayan(_DOBNum, geoFlag);

                for (_Pln = 1; _Pln <= 9; _Pln++)
                {
                    // Longitude is stored before the skip test, so bodies 8 and 9 under geoFlag 2
                    // get a longitude but keep 0 latitude and distance.
                    pLong[_Pln] = Astronomy.ModDiv(_Longs[_Pln], 360);
                    if ((geoFlag == 2) && ((_Pln == 8) || (_Pln == 9)))
                    {
                        continue;
                    }
                    pLatitude[_Pln] = _Lat[_Pln][0];
                    pDistance[_Pln] = _Lat[_Pln][1];
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Classifies three pairs of Rasi values with GetSignNature (0, 1 or 2 by place in a
        /// repeating group of three) and merges each pair with CombineSignNature. The three merged
        /// results are then voted into Longevity 0, 1 or 2, or 5 when no rule fits. RasiNature
        /// returns the six single classifications, and LrSign the zero-based Rasi each one came
        /// from.
        /// </summary>
        public void CalcJaimini(out int[] RasiNature, out int[] LrSign, out int Longevity)
        {
            LrSign = new int[6];
            RasiNature = new int[6];
            int rn1, rn2, rn;
            int rn3, rn4, abc, lse3;
            byte Lord2 = 0;
            double i = 0;
            // First pair, first half: the Rasi of the body RLord returns for Rasi[0]. Its nature
            // is taken from that body's degree rather than from its stored Rasi.
            LrSign[0] = GlobalFunction.ActiveSet.Rasi[Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0])] - 1;
            // (int)(degree / 30) + 1 recomputes a 1-based Rasi from the degree. For example, 215
            // gives 7 + 1 = 8, and GetSignNature(8) = 1.
            RasiNature[0] = GetSignNature((int) (GlobalFunction.ActiveSet.PlanetDegree[Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0])]/30) + 1);
            rn = RasiNature[0];

            // Example: lagna sign 1 gives (1 + 6) mod 12 + 1 = 8.
            int rn1Rasi = (int)(Astronomy.ModDiv((GlobalFunction.ActiveSet.Rasi[0] + 6), 12) + 1);
            LrSign[1] = GlobalFunction.ActiveSet.Rasi[Astronomy.RLord((byte)rn1Rasi)] - 1;
            RasiNature[1] = GetSignNature((int)(GlobalFunction.ActiveSet.PlanetDegree[Astronomy.RLord((byte)rn1Rasi)] / 30) + 1);
            rn1 = RasiNature[1];
            // rn2 merges the natures of the two RLord bodies: the one for Rasi[0] and the one for
            // the Rasi six places on.
            rn2 = CombineSignNature(rn, rn1);

            // Second pair: the Rasi of index 0 and the Rasi of index 2.
            RasiNature[2] = GetSignNature(GlobalFunction.ActiveSet.Rasi[0]);
            LrSign[2] = GlobalFunction.ActiveSet.Rasi[0] - 1;
            rn3 = RasiNature[2];

            RasiNature[3] = GetSignNature(GlobalFunction.ActiveSet.Rasi[2]);
            LrSign[3] = GlobalFunction.ActiveSet.Rasi[2] - 1;
            rn4 = RasiNature[3];
            abc = CombineSignNature(rn3, rn4);

            // Third pair: Rasi[0] again, with the Rasi from CalcHoraLagna. That Rasi is
            // zero-based, hence the + 1 before GetSignNature.
            RasiNature[4] = GetSignNature(GlobalFunction.ActiveSet.Rasi[0]);
            LrSign[4] = GlobalFunction.ActiveSet.Rasi[0] - 1;
            int lse2 = RasiNature[4];

            CalcHoraLagna(ref Lord2, ref i);
            RasiNature[5] = GetSignNature(Lord2 + 1);
            LrSign[5] = Lord2;
            int lse4 = RasiNature[5];
            lse3 = CombineSignNature(lse2, lse4);

            // When index 2 is seven places from index 0, the second pair alone decides. For
            // example, Rasi[0] = 3 and Rasi[2] = 9 give (6 mod 12) + 1 = 7.
            if (((int)(Astronomy.ModDiv((GlobalFunction.ActiveSet.Rasi[2] - GlobalFunction.ActiveSet.Rasi[0]), 12) + 1) == 7))
            {
                Longevity = abc;
                return;
            }

            // The three values form a permutation of 0, 1 and 2, so lse3, the third pair's value,
            // is returned.
            if ((rn2 == 1) && (abc == 2) && (lse3 == 0) ||
                ((rn2 == 2) && (abc == 0) && (lse3 == 1) ||
                 ((rn2 == 0) && (abc == 1) && (lse3 == 2) ||
                  ((rn2 == 1) && (abc == 0) && (lse3 == 2) ||
                   ((rn2 == 2) && (abc == 1) && (lse3 == 0) || ((rn2 == 0) && (abc == 2) && (lse3 == 1)))))))
            {
                Longevity = lse3;
                return;
            }

            // This and the next two tests return the value held by at least two of the three
            // results. For example, rn2 = 1, abc = 0 and lse3 = 0 give 0.
            if ((rn2 == 0) && (abc == 0) && (lse3 == 0) ||
                ((rn2 == 0) && (abc == 0) && (lse3 == 1) || ((rn2 == 0) && (abc == 0) && (lse3 == 2) ||
                                                             ((rn2 == 1) && (abc == 0) && (lse3 == 0)) ||
                                                             ((rn2 == 0) && (abc == 1) && (lse3 == 0)) ||
                                                             ((rn2 == 2) && (abc == 0) && (lse3 == 0)) ||
                                                             ((rn2 == 0) && (abc == 2) && (lse3 == 0)))))
            {
                Longevity = 0;
                return;
            }

            if ((rn2 == 1) && (abc == 1) && (lse3 == 1) ||
                ((rn2 == 1) && (abc == 1) && (lse3 == 0) || ((rn2 == 1) && (abc == 1) && (lse3 == 2) ||
                                                             ((rn2 == 0) & (abc == 1) && (lse3 == 1)) ||
                                                             ((rn2 == 1) && (abc == 0) && (lse3 == 1)) ||
                                                             ((rn2 == 2) && (abc == 1) && (lse3 == 1)) ||
                                                             ((rn2 == 1) && (abc == 2) && (lse3 == 1)))))
            {
                Longevity = 1;
                return;
            }

            if ((rn2 == 2) && (abc == 2) && (lse3 == 2) ||
                ((rn2 == 2) && (abc == 2) && (lse3 == 0) || ((rn2 == 2) && (abc == 2) && (lse3 == 1) ||
                                                             ((rn2 == 0) && (abc == 2) && (lse3 == 2)) ||
                                                             ((rn2 == 2) && (abc == 0) && (lse3 == 2)) ||
                                                             ((rn2 == 1) && (abc == 2) && (lse3 == 2)) ||
                                                             ((rn2 == 2) && (abc == 1) && (lse3 == 2)))))
            {
                Longevity = 2;
                return;
            }

            // Reached only when some result is outside 0 to 2. That happens when GetSignNature got
            // an argument outside 1 to 12 and returned 5, which CombineSignNature passes on.
            Longevity = 5;
        }

        /// <summary>
        /// Looks up three Rasi pairs in a 12 × 12 table of values 0 to 2 and turns the pattern of
        /// matches into a band _AyurYears from 1 to 9. The band is moved by at most one step, then
        /// scaled by how far the mean in-Rasi degree of selected bodies falls short of 30. A band
        /// above 9 falls to the fixed value 365.25 × 121.
        /// </summary>
        public void CalcJaimini_New(out double Aayu)
        {
            Aayu = 0;

            double _Extra = 0;
            double _DeclSign;
            byte LagnaRasi = 0;
            byte _7thLord = 0;
            byte _8thRasi = 0;
            byte LagnaLord = 0;
            byte _8thLord = 0;
            byte _64thRasi = 0;

            // _Extra keeps index 0's degree for the averaging step used when _Alternate is set.
            _Extra = GlobalFunction.ActiveSet.PlanetDegree[0];
            LagnaRasi = GlobalFunction.ActiveSet.Rasi[0];

            _DeclSign = GlobalFunction.ActiveSet.PlanetDegree[Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0])];
            // LagnaLord holds the Rasi where the RLord body sits, not the body number; it is used
            // as a table row below.
            LagnaLord = GlobalFunction.ActiveSet.Rasi[Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0])];

            _DeclSign = GlobalFunction.ActiveSet.PlanetDegree[7];
            _8thRasi = GlobalFunction.ActiveSet.Rasi[7];

            _DeclSign = GlobalFunction.ActiveSet.PlanetDegree[2];
            _8thLord = GlobalFunction.ActiveSet.Rasi[2];

            // Rasi of the body RLord returns for the Rasi six places after Rasi[0]. For example,
            // Rasi[0] = 3 gives (9 mod 12) + 1 = 10.
            _DeclSign = GlobalFunction.ActiveSet.PlanetDegree[Astronomy.RLord((byte)(Astronomy.ModDiv((GlobalFunction.ActiveSet.Rasi[0] + 6), 12) + 1))];
            _64thRasi = GlobalFunction.ActiveSet.Rasi[Astronomy.RLord((byte)(Astronomy.ModDiv((GlobalFunction.ActiveSet.Rasi[0] + 6), 12) + 1))];

            // Sets _7thLord to a 1-based Rasi and _DeclSign to a 0-to-360 degree. This _DeclSign
            // is the one added in the averaging step.
            CalcHoraLagnaDegree(ref _7thLord, ref _DeclSign);

            // Row i starts from abc = (2 + i) mod 3, and each column adds 1 modulo 3, so entry
            // [i][j] = (i + j) mod 3. Row 0 reads 0, 1, 2, 0, …; row 1 starts at 1; row 2 starts
            // at 2.
            byte abc = 2;
            byte n1 = 0;
            byte[][] _Longevity = new byte[12][];
            for (int i = 0; i < 12; i++)
            {
                _Longevity[i] = new byte[12];
                n1 = abc;
                for (int j = 0; j < 12; j++)
                {
                    n1 = (byte)Astronomy.ModDiv(n1 + 1, 3);
                    _Longevity[i][j] = n1;
                }
                abc = (byte)Astronomy.ModDiv(abc + 1, 3);
            }

            byte[] _NewlyDeclared = new byte[3];
            // Each lookup uses 1-based Rasi values minus 1, so all six inputs must be 1 to 12. For
            // example, Rasi 4 and 9 give (3 + 8) mod 3 = 2.
            _NewlyDeclared[0] = _Longevity[LagnaRasi - 1][_7thLord - 1];
            _NewlyDeclared[1] = _Longevity[LagnaLord - 1][_64thRasi - 1];
            _NewlyDeclared[2] = _Longevity[_8thRasi - 1][_8thLord - 1];

            byte _AyurYears = 0;
            byte[] pH = new byte[4];
            bool _Alternate = false;

            
            // All three equal: band 9, 6 or 3 for values 0, 1 or 2. pH lists four bodies: the two
            // RLord results, 2 and 7. _Alternate adds the hora-lagna degree and index 0's degree
            // to the average.
            if ((_NewlyDeclared[0] == _NewlyDeclared[1]) && (_NewlyDeclared[0] == _NewlyDeclared[2]))
            {
                if (_NewlyDeclared[0] == 0)
                {
                    _AyurYears = 9;
                }
                else if (_NewlyDeclared[0] == 1)
                {
                    _AyurYears = 6;
                }
                else if (_NewlyDeclared[0] == 2)
                {
                    _AyurYears = 3;
                }

                pH = new byte[4];
                pH[0] = Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0]);
                pH[1] = Astronomy.RLord((byte)(Astronomy.ModDiv((GlobalFunction.ActiveSet.Rasi[0] + 6), 12) + 1));
                pH[2] = 2;
                pH[3] = 7;
                _Alternate = true;
            }
            else if ((_NewlyDeclared[0] == _NewlyDeclared[1]) || (_NewlyDeclared[0] == _NewlyDeclared[2]) || (_NewlyDeclared[1] == _NewlyDeclared[2]))
            {
                if ((_NewlyDeclared[0] == _NewlyDeclared[1]) || (_NewlyDeclared[0] == _NewlyDeclared[2]))
                {
                    if (_NewlyDeclared[0] == 0)
                    {
                        _AyurYears = 8;
                    }
                    else if (_NewlyDeclared[0] == 1)
                    {
                        _AyurYears = 5;
                    }
                    else if (_NewlyDeclared[0] == 2)
                    {
                        _AyurYears = 2;
                    }

                    _Alternate = true;
                    pH = new byte[2];

                    // pH takes the RLord pair when [0] equals [1], or bodies 2 and 7 when [0]
                    // equals [2]. Both cannot hold here, since that would mean all three are
                    // equal.
                    if (_NewlyDeclared[0] == _NewlyDeclared[1])
                    {
                        pH[0] = Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0]);
                        pH[1] = Astronomy.RLord((byte)(Astronomy.ModDiv((GlobalFunction.ActiveSet.Rasi[0] + 6), 12) + 1));

                    }
                    if (_NewlyDeclared[0] == _NewlyDeclared[2])
                    {
                        pH[0] = 2;
                        pH[1] = 7;
                    }
                }
                else if (_NewlyDeclared[1] == _NewlyDeclared[2])
                {
                    if (_NewlyDeclared[1] == 0)
                    {
                        _AyurYears = 8;
                    }
                    else if (_NewlyDeclared[1] == 1)
                    {
                        _AyurYears = 5;
                    }
                    else if (_NewlyDeclared[1] == 2)
                    {
                        _AyurYears = 2;
                    }

                    pH = new byte[4];
                    pH[0] = Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0]);
                    pH[1] = Astronomy.RLord((byte)(Astronomy.ModDiv((GlobalFunction.ActiveSet.Rasi[0] + 6), 12) + 1));
                    pH[2] = 2;
                    pH[3] = 7;
                }
            }
            else
            {
                // All three differ. If index 2 shares index 0's Rasi or is seven places away
                // (test1 is 1 or 7), the band is 7, 4 or 1 from [2], averaged over bodies 2 and 7.
                // Otherwise the same bands come from [0], averaging body 0's degree twice plus the
                // two extras.
                byte test1 = (byte)(Astronomy.ModDiv((GlobalFunction.ActiveSet.Rasi[0] - GlobalFunction.ActiveSet.Rasi[2]), 12) + 1);
                if ((test1 == 1) || (test1 == 7))
                {
                    if (_NewlyDeclared[2] == 0)
                    {
                        _AyurYears = 7;
                    }
                    else if (_NewlyDeclared[2] == 1)
                    {
                        _AyurYears = 4;
                    }
                    else if (_NewlyDeclared[2] == 2)
                    {
                        _AyurYears = 1;
                    }

                    pH = new byte[2];
                    pH[0] = 2;
                    pH[1] = 7;
                }
                else
                {
                    if (_NewlyDeclared[0] == 0)
                    {
                        _AyurYears = 7;
                    }
                    else if (_NewlyDeclared[0] == 1)
                    {
                        _AyurYears = 4;
                    }
                    else if (_NewlyDeclared[0] == 2)
                    {
                        _AyurYears = 1;
                    }

                    _Alternate = true;
                    pH = new byte[2];
                    pH[0] = 0;
                    pH[1] = 0;
                }
            }

            // Adjusts the band through tempC1. The first 7 in pH costs one step if index 7's Rasi
            // is 1, 4, 5 or 8. The first 5 can add one step. pH holds only 0, 2, 7 or RLord
            // results, so the 5 branch runs only when RLord returns 5.
            int i1, j1, tempC1 = 0, num4 = 0, counter = 0;
            byte term, term1;
            bool newOp;
            for (i1 = 0; i1 < pH.Length; i1++)
            {
                term = 0;
                term1 = 0;
                newOp = false;
                if (pH[i1] == 7)
                {
                    num4++;

                    if (num4 <= 1)
                    {
                        if ((GlobalFunction.ActiveSet.Rasi[7] == 1) || (GlobalFunction.ActiveSet.Rasi[7] == 4) || (GlobalFunction.ActiveSet.Rasi[7] == 5) || (GlobalFunction.ActiveSet.Rasi[7] == 8))
                        {
                            tempC1 += -1;
                        }
                    }
                }
                else if (pH[i1] == 5)
                {
                    counter++;
                    if (counter <= 1)
                    {
                        // term is (Rasi[0] − Rasi[5]) mod 12 + 1. Values 1 or 7 take the first
                        // check below; other values take the second.
                        term = (byte)(Astronomy.ModDiv((GlobalFunction.ActiveSet.Rasi[0] - GlobalFunction.ActiveSet.Rasi[5]), 12) + 1);
                        if ((term == 1) || (term == 7))
                        {
                            term1 = GlobalFunction.ActiveSet.Rasi[5];
                            // If any other body 1 to 9 shares index 5's Rasi, break leaves the
                            // whole pH loop. Later pH entries are then not examined and no step is
                            // added.
                            for (j1 = 1; j1 <= 9; j1++)
                            {
                                if ((term1 == GlobalFunction.ActiveSet.Rasi[j1]) && (j1 != 5))
                                {
                                    newOp = true;
                                    break;
                                }
                            }

                            if (newOp)
                            {
                                break;
                            }


                            // Otherwise a step is added only when HasRasiAspect finds nothing for
                            // index 5's Rasi. A found match also ends the pH loop.
                            newOp = HasRasiAspect(GlobalFunction.ActiveSet.Rasi[5], GlobalFunction.ActiveSet.Rasi, false);
                            if (!newOp)
                            {
                                tempC1++;
                                continue;
                            }

                            break;
                        }
                        else
                        {
                            // Second check: only a shared Rasi with body 1, 3, 7, 8 or 9 blocks
                            // the step; sharing with 2, 4 or 6 does not.
                            term1 = GlobalFunction.ActiveSet.Rasi[5];
                            for (j1 = 1; j1 <= 9; j1++)
                            {
                                if ((term1 == GlobalFunction.ActiveSet.Rasi[j1]) && (j1 != 5))
                                {
                                    // The break inside the switch leaves only the switch. The if
                                    // that follows carries the exit out of the j1 loop, and the
                                    // one after carries it out of the pH loop.
                                    switch (j1)
                                    {
                                        case 1:
                                        case 3:
                                        case 7:
                                        case 8:
                                        case 9:
                                            {
                                                newOp = true;
                                                break;
                                            }
                                    }
                                    if (newOp)
                                    {
                                        break;
                                    }
                                }
                            }

                            if (newOp)
                            {
                                break;
                            }

                            newOp = HasRasiAspect(GlobalFunction.ActiveSet.Rasi[5], GlobalFunction.ActiveSet.Rasi, true);
                            if (!newOp)
                            {
                                tempC1++;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
            }

            // tempC1 is −1, 0 or +1, because each counter caps its adjustment at one. The band
            // therefore moves by at most one step, and 9 + 1 reaches the fixed fallback value.
            _AyurYears = (byte)(_AyurYears + tempC1);
            double _RasiHamsa = 0;
            // Sums each pH body's degree within its Rasi. With _Alternate, two more degrees are
            // added and the divisor grows by 2.
            for (i1 = 0; i1 < pH.Length; i1++)
            {
                _RasiHamsa += Astronomy.ModDiv(GlobalFunction.ActiveSet.PlanetDegree[pH[i1]], 30);
            }

            if (_Alternate)
            {
                _RasiHamsa = _RasiHamsa + Astronomy.ModDiv(_DeclSign, 30);
                _RasiHamsa = _RasiHamsa + Astronomy.ModDiv(_Extra, 30);
            }

            int _RasiHamsadivisor = pH.Length;

            if (_Alternate)
            {
                _RasiHamsadivisor += 2;
            }

            // Turns the mean into what is left of 30 degrees. Degrees 10, 20, 15 and 15 average
            // 15, leaving 15.
            _RasiHamsa = 30 - (_RasiHamsa/_RasiHamsadivisor);

            double _Result = 0;
            // Bands 0–3, 4–6 and 7–9 multiply the remainder by 389.6, 438.3 and 487 respectively,
            // then add a fixed offset per band; bands 0 and 1 get no offset. For example, band 5
            // with remainder 15 gives 438.3 × 15 + 13149 = 19723.5.
            if (_AyurYears < 4)
            {
                _Result = 389.6;
                Aayu = (_Result*_RasiHamsa);
                if (_AyurYears == 2)
                {
                    Aayu = Aayu + 1461;
                }
                else if (_AyurYears == 3)
                {
                    Aayu = Aayu + 2922;
                }
            }
            else if (_AyurYears > 3 && _AyurYears < 7)
            {
                _Result = 438.3;
                Aayu = (_Result*_RasiHamsa);
                if (_AyurYears == 4)
                {
                    Aayu = Aayu + 10227;
                }
                else if (_AyurYears == 5)
                {
                    Aayu = Aayu + 13149;
                }
                else if (_AyurYears == 6)
                {
                    Aayu = Aayu + 16071;
                }
            }
            else if (_AyurYears > 6 && _AyurYears < 10)
            {
                _Result = 487;
                Aayu = (_Result*_RasiHamsa);
                if (_AyurYears == 7)
                {
                    Aayu = Aayu + 20454;
                }
                else if (_AyurYears == 8)
                {
                    Aayu = Aayu + 24837;
                }
                else if (_AyurYears == 9)
                {
                    Aayu = Aayu + 29220;
                }
            }
            else
            {
                Aayu = 365.25 * 121;
            }
        }

        /// <summary>
        /// Returns true when a value in test2 lies in a Rasi related to rtest through the groups
        /// {1,4,7,10}, {2,5,8,11} and {3,6,9,12}. With isExact false, each scan reads test2[1] to
        /// test2[9]. With isExact true, the loop runs over Exact's five positions, reading test2[0]
        /// to test2[4].
        /// </summary>
        private bool HasRasiAspect(byte rtest, byte[] test2, bool isExact)
        {
            bool Flag = false;

            byte[] Signs1 = {1, 4, 7, 10};
            byte[] Signs2 = {2, 5, 8, 11};
            byte[] Signs3 = {3, 6, 9, 12};
            byte[] Exact = {1, 3, 7, 8, 9};

            bool _FlagForExact = false;

            // rtest in the first group: any second-group Rasi matches except the one directly
            // after rtest. For example, rtest 4 rejects 5 but accepts 2, 8 or 11.
            for (int val = 0; val < Signs1.Length; val++)
            {
                if (rtest == Signs1[val])
                {
                    for (int rval1 = 0; rval1 < Signs2.Length; rval1++)
                    {
                        if (Signs2[rval1] - 1 != Signs1[val])
                        {
                            if (isExact)
                            {
                                for (int rval = 0; rval < Exact.Length; rval++)
                                {
                                    if (test2[rval] == Signs2[rval1])
                                    {
                                        _FlagForExact = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                for (int rval = 1; rval <= 9; rval++)
                                {
                                    if (test2[rval] == Signs2[rval1])
                                    {
                                        _FlagForExact = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The result is copied into Flag after each group, so the next group is tried only
            // when nothing has matched yet.
            if (_FlagForExact)
            {
                Flag = true;
            }
            else
            {
                Flag = false;
            }
            // rtest in the second group: the same exclusion test now drops the first-group Rasi
            // just before rtest. For example, rtest 5 skips 4 but accepts 1, 7 or 10.
            if (!Flag)
            {
                for (int rval1 = 0; rval1 < Signs2.Length; rval1++)
                {
                    if (rtest == Signs2[rval1])
                    {
                        for (int val = 0; val < Signs1.Length; val++)
                        {
                            if (Signs2[rval1] - 1 != Signs1[val])
                            {
                                if (isExact)
                                {
                                    for (int rval = 0; rval < Exact.Length; rval++)
                                    {
                                        if (test2[rval] == Signs1[val])
                                        {
                                            _FlagForExact = true;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    for (int rval = 1; rval <= 9; rval++)
                                    {
                                        if (test2[rval] == Signs1[val])
                                        {
                                            _FlagForExact = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (_FlagForExact)
                {
                    Flag = true;
                }
                else
                {
                    Flag = false;
                }
            }
            // Runs for any rtest still unmatched, not only third-group ones. It accepts a value in
            // any third-group Rasi other than rtest itself.
            if (!Flag)
            {
                for (int rval1 = 0; rval1 < Signs3.Length; rval1++)
                {
                    if (rtest != Signs3[rval1])
                    {
                        if (isExact)
                        {
                            for (int rval = 0; rval < Exact.Length; rval++)
                            {
                                if (test2[rval] == Signs3[rval1])
                                {
                                    _FlagForExact = true;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            for (int rval = 1; rval <= 9; rval++)
                            {
                                if (test2[rval] == Signs3[rval1])
                                {
                                    _FlagForExact = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (_FlagForExact)
                {
                    Flag = true;
                }
                else
                {
                    Flag = false;
                }
            }
            return Flag;
        }

        /// <summary>
        /// Gives 0 for 1, 4, 7 and 10; 1 for 2, 5, 8 and 11; 2 for 3, 6, 9 and 12; which is (nsign
        /// − 1) mod 3. Any other argument returns 5.
        /// </summary>
        private int GetSignNature(int nsign)
        {
            int y = 5;
            int vr3 = nsign;
            
                switch (vr3)
                {
                    case 1:
                        y = 0;
                        break;
                    case 2:
                        y = 1;
                        break;
                    case 3:
                        y = 2;
                        break;
                    case 4:
                        y = 0;
                        break;
                    case 5:
                        y = 1;
                        break;
                    case 6:
                        y = 2;
                        break;
                    case 7:
                        y = 0;
                        break;
                    case 8:
                        y = 1;
                        break;
                    case 9:
                        y = 2;
                        break;
                    case 10:
                        y = 0;
                        break;
                    case 11:
                        y = 1;
                        break;
                    case 12:
                        y = 2;
                        break;
                }
            return y;
        }

        /// <summary>
        /// Equal inputs return themselves. Two different values from 0 to 2 return the third: 0 and
        /// 1 give 2, 0 and 2 give 1, 1 and 2 give 0. Any input outside 0 to 2 returns 5.
        /// </summary>
        private int CombineSignNature(int vc5, int vc4)
        {
            int newSign = 5;

            if ((vc5 == 0) && (vc4 == 0))
            {
                newSign = 0;
            }
            else if ((vc5 == 1) && (vc4 == 1))
            {
                newSign = 1;
            }
            else if ((vc5 == 2) && (vc4 == 2))
            {
                newSign = 2;
            }
            else if ((vc5 == 0) && (vc4 == 1) || (vc5 == 1) && (vc4 == 0))
            {
                newSign = 2;
            }
            else if ((vc5 == 0) && (vc4 == 2) || (vc5 == 2) && (vc4 == 0))
            {
                newSign = 1;
            }
            else if ((vc5 == 1) && (vc4 == 2) || (vc5 == 2) && (vc4 == 1))
            {
                newSign = 0;
            }
            return newSign;
        }

        /// <summary>
        /// Adds 12 degrees per ghati of birth time to the degree of body 1 when Rasi[0] is odd, or
        /// body 0 when it is even, modulo 360. It returns a zero-based Rasi and the degree within
        /// it.
        /// </summary>
        private void CalcHoraLagna(ref byte _Sgn, ref double _Jam)
        {
            byte vc1;
            byte[] _psn = new byte[13];
            double _Ghati;
            double _FinalDeg;

            var _ObjCalculate = new Astronomy();
            _Ghati = _ObjCalculate.TimeToGhati(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);

            for (vc1 = 0; vc1 <= 12; vc1++)
            {
                _psn[vc1] = (byte) (GlobalFunction.ActiveSet.Rasi[vc1] - 1);
            }

            // For example, 15.5 ghati × 12 = 186, plus a starting degree of 100 gives 286. That is
            // zero-based Rasi 9 and 16 degrees within it.
            _FinalDeg = _Ghati*12;
            _FinalDeg = Astronomy.ModDiv(_FinalDeg + GlobalFunction.ActiveSet.PlanetDegree[(short) Astronomy.ModDiv((_psn[0] + 1), 2)], 360);
            _Sgn = (byte) (Math.Floor(_FinalDeg/30));
            _Jam = Astronomy.ModDiv(_FinalDeg, 30);
        }

        /// <summary>
        /// Same point as CalcHoraLagna, but returns a 1-based Rasi and the full 0-to-360 degree
        /// instead of the remainder.
        /// </summary>
        private void CalcHoraLagnaDegree(ref byte _Sgn, ref double _Jam)
        {
            byte _vcount;
            byte[] _psn = new byte[13];
            double _Ghati;
            double _FinalDeg;

            var _ObjCalculate = new Astronomy();
            _Ghati = _ObjCalculate.TimeToGhati(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);

            for (_vcount = 0; _vcount <= 12; _vcount++)
            {
                _psn[_vcount] = (byte)(GlobalFunction.ActiveSet.Rasi[_vcount] - 1);
            }

            _FinalDeg = _Ghati * 12;
            _FinalDeg = Astronomy.ModDiv(_FinalDeg + GlobalFunction.ActiveSet.PlanetDegree[(short)Astronomy.ModDiv((_psn[0] + 1), 2)], 360);
            _Sgn = (byte)(Math.Floor(_FinalDeg / 30) + 1);
            _Jam = _FinalDeg;
        }


        /// <summary>
        /// For bodies 1 to 7, takes degree minus a stored base modulo 360, raises values under 180
        /// to 360 minus themselves, and scales a stored factor by that value over 360.
        /// ApplyAgeReductions with vae 3 then cuts the results. Lagnau is index 0's minutes of arc
        /// within its Rasi divided by 200.
        /// </summary>
        public void CalcPindayu(out double TotalAge, out double TotAgeAftLoss, out double Lagnau,
            int NextSet, out double[] PlAgBforCalc, out double[] PlnAgeLoss, out double[] NetPlnAge)
        {
            string data1 = string.Empty;
            string[] data2;
            int counter = 0;
            int[] data5;
            int[] count1 = new int[7];
            double varC = 0;
            double[] R = new double[7];
            PlAgBforCalc = new double[8];
            PlnAgeLoss = new double[8];
            NetPlnAge = new double[8];
            TotalAge = 0;
            TotAgeAftLoss = 0;

            // NextSet 3 or 5 chooses which stored comma list fills count1. Any other value leaves
            // count1 at 0, so every body yields 0.
            if (NextSet == 3)
            {
                data1 = Pri.LongList.GlobalFunction.GetStr(340678293);
                data2 = data1.Split(',');
                counter = 0;
                for (; counter < data2.Length; counter++)
                {
                    count1[counter] = Convert.ToInt32(data2[counter]);
                }
            }
            else if (NextSet == 5)
            {
                data1 = Pri.LongList.GlobalFunction.GetStr(340678388);
                data2 = data1.Split(',');
                counter = 0;
                for (; counter < data2.Length; counter++)
                {
                    count1[counter] = Convert.ToInt32(data2[counter]);
                }
            }

            data1 = Pri.LongList.GlobalFunction.GetStr(340678358);
            data2 = data1.Split(',');

            data5 = new int[7];
            counter = 0;
            for (; counter < data2.Length; counter++)
            {
                data5[counter] = Convert.ToInt32(data2[counter]);
            }
            counter = 0;
            for (; counter < 7; counter++)
            {
                // varC is (degree − base) mod 360, raised to at least 180. For example, 100
                // becomes 260 while 250 stays; a factor of 20 then gives 20 × 260 / 360 ≈ 14.44.
                varC = Astronomy.ModDiv((GlobalFunction.ActiveSet.PlanetDegree[(counter + 1)] - data5[counter]), 360);

                if (varC < 180)
                {
                    varC = 360 - varC;
                }
                // R and PlAgBforCalc start with the same values. R is then changed in place by
                // ApplyAgeReductions, while PlAgBforCalc keeps the originals for the loss figures.
                R[counter] = (count1[counter]*varC)/360;
                PlAgBforCalc[counter] = (count1[counter]*varC)/360;
            }

            counter = 0;
            for (; counter < R.Length; counter++)
            {
                TotalAge = TotalAge + R[counter];
            }
            // R has 7 entries, so ApplyAgeReductions uses num2 = 1 and maps body n to entry n − 1.
            // TotalAge is summed before this call because R changes in place.
            double[] _ds3 = ApplyAgeReductions(R, 3);

            counter = 0;
            for (; counter < R.Length; counter++)
            {
                // The outputs are 8 long, but only entries 0 to 6 are filled, and entry k belongs
                // to body k + 1. TotAgeAftLoss sums the reduced values.
                PlnAgeLoss[counter] = PlAgBforCalc[counter] - _ds3[counter];
                NetPlnAge[counter] = _ds3[counter];
                TotAgeAftLoss = TotAgeAftLoss + _ds3[counter];
            }
            // Minutes of arc within index 0's Rasi, divided by 200. For example, 17.5 degrees
            // gives 1050 minutes and 5.25.
            Lagnau = GlobalFunction.ActiveSet.PlanetDegree[0] % 30 * 60 / 200.0;
        }

        /// <summary>
        /// For indices 0 to 7, takes degree × 60 / 200 modulo 12. ApplyAgeAdditions then multiplies
        /// some entries by 2 or 3, and ApplyAgeReductions with vae 4 cuts them. The outputs record
        /// the originals, the added amounts, the losses and the nets. The 8-entry arrays make
        /// ApplyAgeReductions index bodies directly.
        /// </summary>
        public void CalcAnshayu(out double TotalAge, out double TotAgeAftLoss, out double TotAgeAftAddition,
            out double NetTotalAge, out double[] PlAgBforCal, out double[] PlnAgeLoss, out double[] PlnAgeAdd, out double[] NetPlnAge)
        {
            double[] _Oc1 = new double[8];
            double[] _Olms1 = new double[8];
            double[] _Dc1 = new double[8];
            double[] _Dlms1 = new double[8];
            PlAgBforCal = new double[8];
            PlnAgeLoss = new double[8];
            PlnAgeAdd = new double[8];
            NetPlnAge = new double[8];
            TotalAge = 0;
            TotAgeAftAddition = 0;
            TotAgeAftLoss = 0;
            NetTotalAge = 0;

            int counter = 0;

            counter = 0;
            for (; counter <= 7; counter++)
            {
                // Counts 200-minute steps and reduces them modulo 12. For example, 215 degrees
                // gives 12900 / 200 = 64.5, then 4.5.
                _Olms1[counter] = GlobalFunction.ActiveSet.PlanetDegree[counter]*60/200.0 % 12;
                PlAgBforCal[counter] = GlobalFunction.ActiveSet.PlanetDegree[counter]*60/200.0 % 12;
            }

            counter = 0;
            for (; counter < _Olms1.Length; counter++)
            {
                // _Dlms1 is a separate array. The two helpers below change their argument in
                // place, so the pre-reduction values must be kept here.
                _Dlms1[counter] = _Olms1[counter];
                TotalAge = TotalAge + _Olms1[counter];
            }

            // ApplyAgeAdditions returns the same array it was given, so _Dc1 and _Olms1 now refer
            // to one array holding the multiplied values.
            _Dc1 = ApplyAgeAdditions(_Olms1);
            counter = 0;
            for (; counter < _Dc1.Length; counter++)
            {
                PlnAgeAdd[counter] = _Dc1[counter] - PlAgBforCal[counter];
                _Dlms1[counter] = _Dc1[counter];
                // TotAgeAftAddition sums only the added amounts, and TotAgeAftLoss below sums only
                // the losses; NetTotalAge is the sum of final values.
                TotAgeAftAddition = TotAgeAftAddition + PlnAgeAdd[counter];
            }

            // vae 4 skips ApplyAgeReductions' last stage, the deduction tied to index 0's degree.
            // _Oc8 is the same array as _Dc1.
            double[] _Oc8 = ApplyAgeReductions(_Dc1, 4);

            counter = 0;
            for (; counter < _Oc8.Length; counter++)
            {
                PlnAgeLoss[counter] = _Dlms1[counter] - _Oc8[counter];
                NetPlnAge[counter] = _Oc8[counter];
                NetTotalAge = NetTotalAge + NetPlnAge[counter];
                TotAgeAftLoss = TotAgeAftLoss + PlnAgeLoss[counter];
            }
        }

        /// <summary>
        /// Same steps and outputs as CalcPindayu, but every body's factor is fixed at 17.14 instead
        /// of coming from a stored list.
        /// </summary>
        public void CalcJivayu(out double TotalAge, out double TotAgeAftLoss, out double Lagnau,
            int NextSet, out double[] PlAgBforCalc, out double[] PlnAgeLoss, out double[] NetPlnAge)
        {
            string data1 = string.Empty;
            string[] data2;
            int counter = 0;
            int[] data5;
            double[] count1 = new double[7];
            double varC = 0;
            double[] R = new double[7];
            PlAgBforCalc = new double[8];
            PlnAgeLoss = new double[8];
            NetPlnAge = new double[8];
            TotalAge = 0;
            TotAgeAftLoss = 0;

            counter = 0;
            for (; counter < 7; counter++)
            {
                count1[counter] = 17.14;
            }

            data1 = Pri.LongList.GlobalFunction.GetStr(340678358);
            data2 = data1.Split(',');

            data5 = new int[7];
            counter = 0;
            for (; counter < data2.Length; counter++)
            {
                data5[counter] = Convert.ToInt32(data2[counter]);
            }
            counter = 0;
            for (; counter < 7; counter++)
            {
                varC = Astronomy.ModDiv((GlobalFunction.ActiveSet.PlanetDegree[(counter + 1)] - data5[counter]), 360);

                if (varC < 180)
                {
                    varC = 360 - varC;
                }
                R[counter] = (count1[counter]*varC)/360;
                PlAgBforCalc[counter] = (count1[counter]*varC)/360;
            }

            counter = 0;
            for (; counter < R.Length; counter++)
            {
                TotalAge = TotalAge + R[counter];
            }
            double[] _ds3 = ApplyAgeReductions(R, 3);

            counter = 0;
            for (; counter < R.Length; counter++)
            {
                PlnAgeLoss[counter] = PlAgBforCalc[counter] - _ds3[counter];
                NetPlnAge[counter] = _ds3[counter];
                TotAgeAftLoss = TotAgeAftLoss + _ds3[counter];
            }
            Lagnau = GlobalFunction.ActiveSet.PlanetDegree[0] % 30 * 60 / 200.0;
        }

        /// <summary>
        /// Charan of body 2 from its degree: 10/3-degree steps modulo 4, plus 1, as in
        /// CallPlanetDegreeSayanCalc. Also returns body 2's zero-based Nakshatra.
        /// </summary>
        public void CalcGandmool(out byte pCharan, out byte pNakshatra)
        {
            pCharan = (byte)(Astronomy.ModDiv(Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[2] * 3 / 10), 4) + 1);
            pNakshatra = (byte)(GlobalFunction.ActiveSet.Nakshatra[2] - 1);
        }

        /// <summary>
        /// Fills 25 slots. Slot 0 is the weekday, slot 1 body 2's zero-based Rasi, and slots 2 to 4
        /// are table-based sums. Slots 5 to 21 hold results of the other longevity methods in this
        /// class, and slots 22 to 24 are PPOS-based sums. Each slot is set independently, and
        /// several methods are called more than once.
        /// </summary>
        public void CalcLongivitySummary(out double[] pSummaryArray)
        {
            int _TempNumber = 0;
            int _I = 0;
            int _K = 0;
            var _DayRise = new TmType();
            short _WeekDay;
            double _Days;
            double _PlnBonus=0;
            var _Astro = new Astronomy();
            double _SRiseNum;

            _Days = _Astro.Days(GlobalFunction.ActiveSet.DOB,GlobalFunction.ActiveSet.TOB);
            // Weekday is (day number − 1) mod 7. A birth before that day's sunrise replaces it
            // with (_WeekDay − 2) mod 7; for example, 1 becomes 6.
            _WeekDay = (short)(Astronomy.ModDiv((_Days - 1), 7));
            _SRiseNum = _Astro.SunRise(_Days);
            _DayRise.TimeStrFull(_SRiseNum);

            // Compares TOB with sunrise field by field: hour, then minute on a tie, then second on
            // a tie.
            if ((GlobalFunction.ActiveSet.TOB.Hour < _DayRise.Hour) || ((GlobalFunction.ActiveSet.TOB.Hour == _DayRise.Hour) && (GlobalFunction.ActiveSet.TOB.Minute < _DayRise.Minute)) ||
              ((GlobalFunction.ActiveSet.TOB.Hour == _DayRise.Hour) && (GlobalFunction.ActiveSet.TOB.Minute == _DayRise.Minute) && (GlobalFunction.ActiveSet.TOB.Second < _DayRise.Second)))
            {
                _WeekDay = (short)(Astronomy.ModDiv((_WeekDay - 1 - 1), 7));
            }

            pSummaryArray = new double[25];
            pSummaryArray[0] = _WeekDay;
            pSummaryArray[1] = GlobalFunction.ActiveSet.Rasi[2]-1;

            var _PlanetNature=new int[9];
            var _TempArray = new int[12];
            // Slot 2: a 12-entry table parsed from a stored list is indexed by the Rasi of each
            // body 1 to 9, and the nine values are summed.
            string readVal = Pri.LongList.GlobalFunction.GetStr(340678199);
            string[] _Val = readVal.Split(',');
            for (_TempNumber = 0; _TempNumber < _Val.Length; _TempNumber++)
            {
                _TempArray[_TempNumber] = Convert.ToInt32(_Val[_TempNumber]);
            }
            for (_I = 1; _I <= 9; _I++)
            {
                _PlanetNature[_I - 1] = _TempArray[GlobalFunction.ActiveSet.Rasi[_I] - 1];
            }

            _TempNumber = 0;
            for (_I = 0; _I < 9; _I++)
            {
                _TempNumber = _TempNumber + _PlanetNature[_I];
            }
            pSummaryArray[2] = _TempNumber;

            var _BehasLord = new int[4];
            var _BehasVal = new int[4];
            int _Num = 0;

            // Slot 3: four stored offsets give Rasi values counted from Rasi[0] as (Rasi[0] +
            // offset − 1) mod 12, with 0 read as 12. Their sum is tripled, then each one occupied
            // by body 3, 7 or 8 is subtracted once.
            readVal = Pri.LongList.GlobalFunction.GetStr(340678266);
            _Val = readVal.Split(',');
            for (_TempNumber = 0; _TempNumber < _Val.Length; _TempNumber++)
            {
                _BehasVal[_TempNumber] = Convert.ToInt32(_Val[_TempNumber]);
            }

            for (_I = 0; _I < 4; _I++)
            {
                _BehasLord[_I] = (int)(Astronomy.ModDiv(GlobalFunction.ActiveSet.Rasi[0] + _BehasVal[_I] - 1, 12));
                if (_BehasLord[_I] == 0)
                    _BehasLord[_I] = 12;
                _Num = _Num + _BehasLord[_I];
            }
            _Num = _Num * 3;

            for (_I = 0; _I < 4; _I++)
            {
                if ((GlobalFunction.ActiveSet.Rasi[3] == _BehasLord[_I]) || (GlobalFunction.ActiveSet.Rasi[7] == _BehasLord[_I]) ||
                    (GlobalFunction.ActiveSet.Rasi[8] == _BehasLord[_I]))
                {
                    _Num = _Num - _BehasLord[_I];
                }
            }
            pSummaryArray[3] = _Num;

            readVal = Pri.LongList.GlobalFunction.GetStr(340678248);
            var _Temp = new int[10];
            _Val = readVal.Split(',');
            for (_TempNumber = 0; _TempNumber < _Val.Length; _TempNumber++)
            {
                _Temp[_TempNumber] = Convert.ToInt32(_Val[_TempNumber]);
            }

            // Slot 4: counts from body 1's Nakshatra to body 2's inclusive, wrapping after 27; the
            // same Nakshatra gives 1. The slot then gets the index of the first of ten stored
            // thresholds the count does not exceed, or 10 if it exceeds them all.
            int _Nak1 = GlobalFunction.ActiveSet.Nakshatra[1];
            int _Nak2 = GlobalFunction.ActiveSet.Nakshatra[2];
            _I = 1;
            while (_Nak1 != _Nak2)
            {
                _Nak1++;
                _I++;
                if (_Nak1 > 27)
                {
                    _Nak1 = _Nak1 - 27;
                }
            }

            for (_TempNumber = 0; _TempNumber < _Temp.Length; _TempNumber++)
            {
                if (_I <= _Temp[_TempNumber])
                {
                    break;
                }
            }

            pSummaryArray[4] = _TempNumber;

            double vc = 0;
            string[] loopArr1 = new string[4];

            // Slot 5 starts from four body indices parsed from stored strings. Their degrees are
            // summed and reduced modulo 360.
            loopArr1[0] = Pri.LongList.GlobalFunction.GetStr(340678223);
            loopArr1[1] = Pri.LongList.GlobalFunction.GetStr(340678215);
            loopArr1[2] = Pri.LongList.GlobalFunction.GetStr(340678591);
            loopArr1[3] = Pri.LongList.GlobalFunction.GetStr(340678583);

            string[] loopArr2 = loopArr1;
            _I = 0;
            for (; _I < loopArr2.Length; _I++)
            {
                vc = vc + GlobalFunction.ActiveSet.PlanetDegree[Convert.ToInt32(loopArr2[_I])];
            }
            vc = vc%360;


            // The arc from body 7's degree to that sum, as a fraction of 360, scales 29.46. For
            // example, 90 degrees gives 7.365. CalcJaimini's Longevity 1, 2 or 0 then selects that
            // value plus 0, 29.46 or 58.92. Any other Longevity leaves slot 5 at 0.
            double vc1 = Astronomy.ModDiv(vc - GlobalFunction.ActiveSet.PlanetDegree[7], 360)*29.46/360.0;
            double vc2 = vc1 + 29.46;
            double vc3 = vc1 + 58.92;

            int[] rtest;
            int[] ltest;
            int ld;
            CalcJaimini(out rtest, out ltest, out ld);
            if (ld == 0)
            {
                pSummaryArray[5] = vc3;
            }
            else if (ld == 1)
            {
                pSummaryArray[5] = vc1;
            }
            else if (ld == 2)
            {
                pSummaryArray[5] = vc2;
            }

            // Slot 6 is CalcJaimini_New's Aayu; vc1 is reused as its out variable.
            CalcJaimini_New(out vc1);
            pSummaryArray[6] = vc1;


            double[] R = new double[8];
            double[] _Oc;
            double[] _Olms;
            double[] _Dc;
            double[] _AyuDays;
            double varC = 0;
            double varD = 0;
            double varE = 0;

            // Slot 7: CalcPindayu with set 3. varD receives the sum of reduced values and varE
            // receives Lagnau; the slot is their sum.
            CalcPindayu(out varC, out varD, out varE, 3, out R, out _Oc, out _Dc);
            pSummaryArray[7] = (varD + varE);


            R = new double[8];
            varC = 0;
            double varDD = 0;
            // Slot 8 is CalcAnshayu's NetTotalAge, the sum of its final per-index values.
            CalcAnshayu(out varC, out varD, out varE, out varDD, out R, out _Oc, out _Olms, out _Dc);
            pSummaryArray[8] = varDD;


            varC = 0;
            varD = 0;
            varE = 0;
            // Slot 9: CalcPindayu with set 5, reduced total plus Lagnau.
            CalcPindayu(out varC, out varD, out varE, 5, out R, out _Oc, out _Dc);
            pSummaryArray[9] = (varD + varE);


            _BehasLord = new int[6];
            _BehasVal = new int[6];
            float _JC = 0;

           // Slot 10: six stored offsets build Rasi values from Rasi[0] as in slot 3. Their sum
           // gets that Rasi's value again for each body 1 to 9 occupying it, and the total is
           // multiplied by 1.2.
           readVal = Pri.LongList.GlobalFunction.GetStr(340678575);
            _Val = readVal.Split(',');
            for (_TempNumber = 0; _TempNumber < _Val.Length; _TempNumber++)
            {
                _BehasVal[_TempNumber] = Convert.ToInt32(_Val[_TempNumber]);
            }

            for (_I = 0; _I < 6; _I++)
            {
                _BehasLord[_I] = (int)(Astronomy.ModDiv(GlobalFunction.ActiveSet.Rasi[0] + _BehasVal[_I] - 1, 12));
                if (_BehasLord[_I] == 0)
                    _BehasLord[_I] = 12;
                _JC = _JC + _BehasLord[_I];
            }

            for (_K = 1; _K <= 9; _K++)
            {
                for (_I = 0; _I < 6; _I++)
                {
                    if (GlobalFunction.ActiveSet.Rasi[_K] == _BehasLord[_I])
                    {
                        _JC = _JC + _BehasLord[_I];
                    }
                }
            }
            _JC = _JC * 1.2f;
            pSummaryArray[10] = _JC;

            // Slots 11 and 12 use how far body 2's degree × 3/40 falls short of the next whole
            // number. Degree 100 gives 7.5 and a shortfall of 0.5. Slot 11 is then 0.5 × 800 ×
            // 3/40 × 4/3 + 40 = 80, and slot 12 is 0.5 × 800 × 3/40 × 2 = 60.
            var _NarayanaRasi = GlobalFunction.ActiveSet.PlanetDegree[2] * 3 / 40.0;
            var _PraguNarayana = (Math.Ceiling(_NarayanaRasi) - _NarayanaRasi) * 800 * 3 / 40.0 * 4 / 3.0;
            _PraguNarayana = _PraguNarayana + 40;
            pSummaryArray[11] = _PraguNarayana;
            _NarayanaRasi = GlobalFunction.ActiveSet.PlanetDegree[2] * 3 / 40.0;
            _PraguNarayana = (Math.Ceiling(_NarayanaRasi) - _NarayanaRasi) * 800 * 3 / 40.0 * 2;
            pSummaryArray[12] = _PraguNarayana;

            double X1;
            double X2;
            double X3;
            // X3 lands in the NetTotalAge position, so slots 13 and 14 hold the reduced totals of
            // CalcNavamsayu and PrakramanugatAyu.
            CalcNavamsayu(out _AyuDays, out _Olms, out _Dc, out X3, out X1, out X2);
            pSummaryArray[13] = X3;

            X1 = 0;
            PrakramanugatAyu(out _AyuDays, out _Olms, out _Dc, out X3, out X1, out X2);
            pSummaryArray[14] = X3;

            // Slot 15: for bodies 1 to 7, (int)(degree × 9 / 30) mod 12 + 1, summed. For example,
            // 215 degrees gives 64 mod 12 = 4, plus 1 = 5.
            var _Virhastalord = new byte[7];
            int _X6 = 0;
            _I = 0;
            for (; _I < 7; _I++)
            {
                _Virhastalord[_I] =
                    (byte)(Astronomy.ModDiv((int)((GlobalFunction.ActiveSet.PlanetDegree[(_I + 1)]) * 9 / 30), 12) + 1);

                _X6 = _X6 + _Virhastalord[_I];
            }
            pSummaryArray[15] = _X6;

            // Slot 16 is Mandalayu's reduced total, again received through X3.
            Mandalayu(out _AyuDays, out _Olms, out _Dc, out X3, out X1, out X2);
            pSummaryArray[16] = X3;

            varC = 0;
            varD = 0;
            varE = 0;

            // Slot 17: CalcJivayu's reduced total plus Lagnau.
            CalcJivayu(out varC, out varD, out varE, 5, out R, out _Oc, out _Dc);
            varDD = (varD + varE);
            pSummaryArray[17] = varDD;

            R = new double[8];
            varC = 0;
            varD = 0;
            varE = 0;
            // Slot 18: the mean of the slot 7, 8 and 9 quantities, recomputed here by calling the
            // same three methods again.
            CalcPindayu(out varC, out varD, out varE, 3, out R, out _Oc, out _Dc);
            varDD = varD + varE;

            R = new double[8];
            varC = 0;
            double varDDD = 0;
            CalcAnshayu(out varC, out varD, out varE, out varDDD, out R, out _Oc, out _Olms, out _Dc);
            varDD = varDD + varDDD;

            varC = 0;
            varD = 0;
            varE = 0;
            CalcPindayu(out varC, out varD, out varE, 5, out R, out _Oc, out _Dc);
            varDD = varDD + varD + varE;
            varDD = varDD / 3.00;
            pSummaryArray[18] = varDD;

            varC = 0;
            varD = 0;
            varE = 0;
            // Slots 19 and 20 are the reduced totals of RashmiAyu and Nakshatrayu, received
            // through X3 in the NetTotalAge position.
            RashmiAyu(out _AyuDays, out _Oc, out _Olms, out _Dc, out X3, out varC, out varD, out varE);
            pSummaryArray[19] = X3;

            varC = 0;
            varD = 0;
            varE = 0;
            Nakshatrayu(out _AyuDays, out _Oc, out _Olms, out _Dc, out X3, out varC, out varD, out varE);
            pSummaryArray[20] = X3;

            // Slot 21 is Bhinnayu's total.
            Bhinnayu(out _AyuDays, out varDD);
            pSummaryArray[21] = varDD;

            var _AntaraVal = new byte[8];
            _X6 = 0;
            _AyuDays = new double[8];
            varDD = 0;
            // Slot 22: for indices 0 to 7, reads the PPOS[i][8] entry at Rasi (Rasi + 7) mod 12,
            // with 0 read as 12. Each value is scaled by 2.153, reduced by 1/61 of itself, and
            // summed. For example, 4 gives 8.612 − 0.141 ≈ 8.471.
            for (_I = 0; _I < 8; _I++)
            {
                _X6 = ((int)(Astronomy.ModDiv(GlobalFunction.ActiveSet.Rasi[_I] + 7, 12)));
                if (_X6 == 0)
                    _X6 = 12;
                _AntaraVal[_I] = (byte) (GlobalFunction.ActiveSet.PPOS[_I][8][_X6]);
                _AyuDays[_I] = _AntaraVal[_I]*2.153;
                _AyuDays[_I] = _AyuDays[_I] - (_AyuDays[_I]/61.00);
                varDD = varDD + _AyuDays[_I];
            }
            pSummaryArray[22] = varDD;

            // Lookup tables for PPOS values 0 to 8: _AntDasa is indexed by the value, _PraDasa by
            // 8 minus the value.
            double[] _AntDasa = new double[] {0, 1.5, 0.5, 0.5, 7.5, 720, 1440, 2160, 2880};
            double[] _PraDasa = new double[] {0, 0.25, 0.5, 0.75, 7.5, 1.25, 1.5, 1.75, 2};

            _AntaraVal = new byte[8];
            _X6 = 0;
            _AyuDays = new double[8];
            varDD = 0;

            var _PraVal = new byte[8][];
            var _PraVal1 = new byte[8][];
            var _PraResult = new double[8][];
            var _AntResult = new double[8][];
            var _TotalResult = new double[8][];
            // Slot 23: for each index 0 to 7 and each Rasi 1 to 12, adds _AntDasa[v] + _PraDasa[8
            // − v], where v is PPOS[i][8][Rasi]; the grand total is halved. For example, v = 2
            // adds 0.5 + 1.5 = 2.
            for (_I = 0; _I < 8; _I++)
            {
                _PraVal[_I] = new byte[12];
                _PraVal1[_I] = new byte[12];
                _AntResult[_I] = new double[12];
                _PraResult[_I] = new double[12]; 
                _TotalResult[_I] = new double[12];
                _PlnBonus = 0;
                
                    for (_K = 1; _K <= 12; _K++)
                    {
                    _PraVal[_I][_K-1] = (byte)(GlobalFunction.ActiveSet.PPOS[_I][8][_K]);
                    _PraVal1[_I][_K - 1] = (byte)(8 - GlobalFunction.ActiveSet.PPOS[_I][8][_K]);
                    _AntResult[_I][_K - 1] = _AntDasa[_PraVal[_I][_K - 1]];
                    _PraResult[_I][_K - 1] = _PraDasa[_PraVal1[_I][_K - 1]];
                        _TotalResult[_I][_K - 1] = _AntResult[_I][_K - 1] + _PraResult[_I][_K - 1];
                    _PlnBonus = _PlnBonus + _TotalResult[_I][_K - 1];
                    }
                

                    varDD = varDD + _PlnBonus;
                }
            varDD = varDD / 2.00;
            pSummaryArray[23] = varDD;
           
            _AntaraVal = new byte[7];
            _X6 = 0;
            varDD = 0;
            double varFF = 0;
            // Slot 24: the same PPOS lookup as slot 22 but for indices 1 to 7, summing raw values
            // and scaling by 15/7. A total of 28 gives 60.
            _I = 1;
            for (; _I < 8; _I++)
            {
                _X6 = ((int)(Astronomy.ModDiv(GlobalFunction.ActiveSet.Rasi[_I] + 7, 12)));
                if (_X6 == 0)
                    _X6 = 12;
                _AntaraVal[_I - 1] = (byte)(GlobalFunction.ActiveSet.PPOS[_I][8][_X6]);
                varFF = varFF + _AntaraVal[_I - 1];
            }
            
            varDD = varFF * 15 / 7.0;
            pSummaryArray[24] = varDD;
        }

        /// <summary>
        /// For bodies 1 to 7, takes SHODYAPINDA / 30 less 12 if it is over 12. The value is doubled
        /// when the body's Rasi equals its stored Rasi in data1, otherwise halved for its stored
        /// Rasi in data2 or when Combust is 1. Body 3 is doubled once more when Retro is 1.
        /// CalcAshtakVarga runs first if ActiveSet's flag shows it has not run.
        /// </summary>
        public void Bhinnayu(out double[] AyuDays, out double TotalAge)
        {
            int _I=0;
            Astronomy _Astro = new Astronomy();

            if (!GlobalFunction.ActiveSet.AshtakVargaCalcFlag)
            {
                _Astro.CalcAshtakVarga();
            }
            AyuDays = new double[7];
            string[] data1, data2;
            string[] PlnHotRS1 = new string[7];
            PlnHotRS1[0] = Pri.LongList.GlobalFunction.GetStr(340678223);
            PlnHotRS1[1] = Pri.LongList.GlobalFunction.GetStr(340678215);
            PlnHotRS1[2] = Pri.LongList.GlobalFunction.GetStr(340678551);
            PlnHotRS1[3] = Pri.LongList.GlobalFunction.GetStr(340678542);
            PlnHotRS1[4] = Pri.LongList.GlobalFunction.GetStr(340678534);
            PlnHotRS1[5] = Pri.LongList.GlobalFunction.GetStr(340678654);
            PlnHotRS1[6] = Pri.LongList.GlobalFunction.GetStr(340678583);
            data1 = PlnHotRS1;
            string[] PlnAtmHotRS1 = new string[7];
            PlnAtmHotRS1[0] = Pri.LongList.GlobalFunction.GetStr(340678583);
            PlnAtmHotRS1[1] = Pri.LongList.GlobalFunction.GetStr(340678645);
            PlnAtmHotRS1[2] = Pri.LongList.GlobalFunction.GetStr(340678534);
            PlnAtmHotRS1[3] = Pri.LongList.GlobalFunction.GetStr(340678654);
            PlnAtmHotRS1[4] = Pri.LongList.GlobalFunction.GetStr(340678551);
            PlnAtmHotRS1[5] = Pri.LongList.GlobalFunction.GetStr(340678542);
            PlnAtmHotRS1[6] = Pri.LongList.GlobalFunction.GetStr(340678223);
            data2 = PlnAtmHotRS1;

            TotalAge = 0;

            _I = 0;
            for (; _I < 7; _I++)
            {
                // For example, SHODYAPINDA 450 gives 15; over 12, so 3; a data1 match then makes
                // it 6.
                AyuDays[_I] = GlobalFunction.ActiveSet.SHODYAPINDA[(_I + 1)] / 30.0;
                if (AyuDays[_I] > 12)
                {
                    AyuDays[_I] = AyuDays[_I] - 12;
                }
                // data1 and data2 each hold one Rasi number per body in order 1 to 7. The data1
                // test is checked first, so a body matching both is only doubled.
                if (GlobalFunction.ActiveSet.Rasi[(_I + 1)] == Convert.ToInt32(data1[_I]))
                {
                    AyuDays[_I] = AyuDays[_I] * 2;
                }
                else if ((GlobalFunction.ActiveSet.Rasi[(_I + 1)] == Convert.ToInt32(data2[_I])) ||
                         (GlobalFunction.ActiveSet.Combust[(_I + 1)] == 1))
                {
                    AyuDays[_I] = AyuDays[_I]/2;
                }

                if (_I + 1 == 3)
                {
                    if (GlobalFunction.ActiveSet.Retro[_I + 1] == 1)
                    {
                        AyuDays[_I] = AyuDays[_I]*2;
                    }
                }

                TotalAge = TotalAge + AyuDays[_I];
            }
        }

        /// <summary>
        /// Same fold-and-scale as CalcPindayu, with factors from another stored list, then
        /// ApplyAgeReductions with vae 3. PlnAgeAdd and TotAgeAftAddition stay 0. Here
        /// TotAgeAftLoss sums the losses and NetTotalAge the reduced values.
        /// </summary>
        public void CalcNakshatrayu(out double TotalAge, out double TotAgeAftLoss, out double TotAgeAftAddition,
            out double NetTotalAge, out double[] PlAgBforCalc, out double[] PlnAgeLoss, out double[] PlnAgeAdd, out double[] NetPlnAge)
        {
            string data1 = string.Empty;
            string[] data2;
            int counter = 0;
            int[] data5;
            int[] count1 = new int[7];
            double varC = 0;
            double[] R = new double[7];
            double[] dt = new double[7];
            PlAgBforCalc = new double[8];
            PlnAgeLoss = new double[8];
            PlnAgeAdd = new double[8];
            NetPlnAge = new double[8];
            TotalAge = 0;
            TotAgeAftLoss = 0;
            TotAgeAftAddition = 0;
            NetTotalAge = 0;

            data1 = Pri.LongList.GlobalFunction.GetStr(340678637);
            data2 = data1.Split(',');
            counter = 0;
            for (; counter < data2.Length; counter++)
            {
                count1[counter] = Convert.ToInt32(data2[counter]);
            }
            data1 = Pri.LongList.GlobalFunction.GetStr(340678358);
            data2 = data1.Split(',');
            data5 = new int[7];
            counter = 0;
            for (; counter < data2.Length; counter++)
            {
                data5[counter] = Convert.ToInt32(data2[counter]);
            }
            counter = 0;
            for (; counter < 7; counter++)
            {
                varC = Astronomy.ModDiv((GlobalFunction.ActiveSet.PlanetDegree[(counter + 1)] - data5[counter]), 360);
                if (varC < 180)
                {
                    varC = 360 - varC;
                }
                R[counter] = (count1[counter]*varC)/360;
                PlAgBforCalc[counter] = (count1[counter]*varC)/360;
                // dt keeps the pre-reduction values, because R is changed in place by
                // ApplyAgeReductions.
                dt[counter] = R[counter];
            }

            counter = 0;
            for (; counter < R.Length; counter++)
            {
                TotalAge = TotalAge + R[counter];
            }
            double[] _ds3 = ApplyAgeReductions(R, 3);

            counter = 0;
            for (; counter < R.Length; counter++)
            {
                PlnAgeLoss[counter] = dt[counter] - _ds3[counter];
                NetPlnAge[counter] = _ds3[counter];
                NetTotalAge = NetTotalAge + NetPlnAge[counter];
                TotAgeAftLoss = TotAgeAftLoss + PlnAgeLoss[counter];
            }
        }

        /// <summary>
        /// Calls CalcNakshatrayu and passes its outputs back in a different parameter order;
        /// AyuDays1 receives the pre-reduction per-body values.
        /// </summary>
        public void Nakshatrayu(out double[] AyuDays1, out double[] PlnAgeLoss, out double[] PlnAgeAdd, out double[] NetPlnAge, out double NetTotalAge, out double TotalAge, out double TotAgeAftLoss, out double TotAgeAftAddition)
        {
            double[] _AyuDays1;
            double[] _PlnAgeLoss;
            double[] _PlnAgeAdd;
            double[] _NetPlnAge;
            
            double ftotal, ftotalloss, ftotaladd;
            CalcNakshatrayu(out ftotal, out ftotalloss, out ftotaladd,out NetTotalAge, out _AyuDays1, out _PlnAgeLoss, out _PlnAgeAdd, out _NetPlnAge);
           
            AyuDays1 = _AyuDays1;
            PlnAgeAdd = _PlnAgeAdd;
            PlnAgeLoss = _PlnAgeLoss;
            NetPlnAge = _NetPlnAge;
            TotalAge = ftotal;
            TotAgeAftLoss = ftotalloss;
            TotAgeAftAddition = ftotaladd;
        }

        /// <summary>
        /// Like CalcNakshatrayu, but the factors (array4) and bases (array5) are fixed in code
        /// instead of parsed from stored lists. TotAgeAftLoss sums the losses and NetTotalAge the
        /// reduced values.
        /// </summary>
        public void RashmiAyu(out double[] AyuDays1, out double[] PlnAgeLoss, out double[] PlnAgeAdd, out double[] NetPlnAge, out double NetTotalAge, out double TotalAge, out double TotAgeAftLoss, out double TotAgeAftAddition)
        {
            int counter = 0;
            double varC = 0;
            double[] Ddd = new double[7];
            double[] Ddc = new double[7];
            AyuDays1 = new double[8];
            PlnAgeLoss = new double[8];
            PlnAgeAdd = new double[8];
            NetPlnAge = new double[8];
            TotalAge = 0;
            TotAgeAftLoss = 0;
            TotAgeAftAddition = 0;
            NetTotalAge = 0;

            int[] array4 = {16, 20, 1, 9, 8, 9, 25};
            int[] array5 = {10, 33, 298, 165, 95, 357, 200};

            counter = 0;
            for (; counter < 7; counter++)
            {
                // For body 1 at degree 100: (100 − 10) mod 360 = 90, raised to 270, then × 16 /
                // 360 = 12.
                varC = Astronomy.ModDiv((GlobalFunction.ActiveSet.PlanetDegree[(counter + 1)] - array5[counter]), 360);
                if (varC < 180)
                {
                    varC = 360 - varC;
                }
                Ddc[counter] = (array4[counter]*varC)/360;
                AyuDays1[counter] = Ddc[counter];
            }
            counter = 0;
            for (; counter < Ddc.Length; counter++)
            {
                TotalAge = TotalAge + Ddc[counter];
            }
            // Ddc is changed in place and returned as Ddd; AyuDays1 keeps the unreduced values for
            // the loss figures.
            Ddd = ApplyAgeReductions(Ddc, 3);

            counter = 0;
            for (; counter < Ddc.Length; counter++)
            {
                PlnAgeLoss[counter] = AyuDays1[counter] - Ddd[counter];
                NetPlnAge[counter] = Ddd[counter];
                NetTotalAge = NetTotalAge + NetPlnAge[counter];
                TotAgeAftLoss = TotAgeAftLoss + PlnAgeLoss[counter];
            }
        }

        /// <summary>
        /// For bodies 1 to 7, takes SHODYAPINDA × 7 / 27 modulo 27, then ApplyMandalaReductions
        /// subtracts one deduction per body. The outputs are 7 long, with entry k belonging to body
        /// k + 1. CalcAshtakVarga runs first if ActiveSet's flag shows it has not run.
        /// </summary>
        public void Mandalayu(out double[] AyuDays1, out double[] PlnAgeLoss, out double[] NetPlnAge, out double NetTotalAge, out double TotalAge, out double TotAgeAftLoss)
        {
            var _Astro = new Astronomy();

            if (!GlobalFunction.ActiveSet.AshtakVargaCalcFlag)
            {
                _Astro.CalcAshtakVarga();
            }

            int counter = 0;
            AyuDays1 = new double[7];
            PlnAgeLoss = new double[7];
            NetPlnAge = new double[7];
            NetTotalAge = 0;
            TotalAge = 0;
            TotAgeAftLoss = 0;

            double[] Ddd = new double[7];
            counter = 0;
            for (; counter < 7; counter++)
            {
                // For example, SHODYAPINDA 150 gives 150 × 7 / 27 ≈ 38.89, then modulo 27 ≈ 11.89.
                Ddd[counter] = Astronomy.ModDiv(GlobalFunction.ActiveSet.SHODYAPINDA[counter + 1]*7/27.00,27);
                AyuDays1[counter] = Ddd[counter];
                TotalAge = TotalAge + AyuDays1[counter];
            }
            double[] _ds3 = new double[7];
            // ApplyMandalaReductions returns the array it was given, so _ds3 is Ddd after the
            // call. AyuDays1 is a separate array holding the originals, and NetPlnAge works out to
            // the reduced values.
            _ds3 = ApplyMandalaReductions(Ddd);

            counter = 0;
            for (; counter < _ds3.Length; counter++)
            {
                PlnAgeLoss[counter] = AyuDays1[counter] - _ds3[counter];
                TotAgeAftLoss = TotAgeAftLoss + PlnAgeLoss[counter];
                NetPlnAge[counter] = AyuDays1[counter] - PlnAgeLoss[counter];
                NetTotalAge = NetTotalAge + NetPlnAge[counter];
            }
        }

        /// <summary>
        /// For bodies 1 to 7, folds (degree − base) mod 360 into a 0-to-90 distance from the
        /// nearest of 0, 180 or 360, and takes 90 minus it. That value is scaled by 4 × the stored
        /// factor. For angles above 90 up to 270, factor × 180 is added. Otherwise the scaled value
        /// is subtracted from factor × 720. ApplyAgeReductions with vae 4 then cuts the results.
        /// </summary>
        public void PrakramanugatAyu(out double[] AyuDays1, out double[] PlnAgeLoss, out double[] NetPlnAge, out double NetTotalAge, out double TotalAge, out double TotAgeAftLoss)
        {
            AyuDays1 = new double[7];
            PlnAgeLoss = new double[7];
            NetPlnAge = new double[7];

            int counter = 0;
            string data1 = Pri.LongList.GlobalFunction.GetStr(340678606);
            string[] data2 = data1.Split(',');
            int[] data3;

            data3 = new int[7];
            counter = 0;
            for (; counter < data2.Length; counter++)
            {
                data3[counter] = Convert.ToInt32(data2[counter]);
            }

            data1 = Pri.LongList.GlobalFunction.GetStr(340678358);
            data2 = data1.Split(',');
            int[] data5;

            data5 = new int[7];
            counter = 0;
            for (; counter < data2.Length; counter++)
            {
                data5[counter] = Convert.ToInt32(data2[counter]);
            }

            double varC = 0;
            double varD = 0;
            double varE = 0;
            double[] Ddc = new double[7];
            TotalAge = 0;

            counter = 0;
            for (; counter < 7; counter++)
            {
                varC = Astronomy.ModDiv((GlobalFunction.ActiveSet.PlanetDegree[(counter + 1)] - data5[counter]), 360);
                // Folding: 60 stays 60, 120 gives 60, 200 gives 20, 300 gives 60.
                if (varC <= 90)
                {
                    varD = varC;
                }
                else if ((varC > 90) && (varC <= 180))
                {
                    varD = Astronomy.ModDiv(180 - varC, 360);
                }
                else if ((varC > 180) && (varC <= 270))
                {
                    varD = Astronomy.ModDiv(varC - 180, 360);
                }
                else if (varC > 270)
                {
                    varD = Astronomy.ModDiv(360 - varC, 360);
                }

                varE = Astronomy.ModDiv(90 - varD, 360);

                // For a factor of 10: an angle of 60 gives a fold of 60, 30 × 40 = 1200, then 7200
                // − 1200 = 6000. An angle of 120 gives 1200 + 1800 = 3000.
                Ddc[counter] = varE*data3[counter]*4;

                if ((varC > 90) && (varC <= 270))
                {
                    Ddc[counter] = Ddc[counter] + (data3[counter]*360/2);
                }
                else
                {
                    Ddc[counter] = ((data3[counter]*2*360) - Ddc[counter]);
                }
                AyuDays1[counter] = Ddc[counter];

                TotalAge = TotalAge + AyuDays1[counter];
            }

            double[] _ds3 = new double[7];

            // vae 4 omits the index-0 deduction. Ddc is changed in place, and AyuDays1 keeps the
            // originals.
            _ds3 = ApplyAgeReductions(Ddc, 4);
            TotAgeAftLoss = 0;
            NetTotalAge = 0;

            counter = 0;
            for (; counter < _ds3.Length; counter++)
            {
                PlnAgeLoss[counter] = AyuDays1[counter] - _ds3[counter];
                TotAgeAftLoss = TotAgeAftLoss + PlnAgeLoss[counter];
                NetPlnAge[counter] = AyuDays1[counter] - PlnAgeLoss[counter];
                NetTotalAge = NetTotalAge + NetPlnAge[counter];
            }
        }

        /// <summary>
        /// Identical to PrakramanugatAyu, except that outer-quadrant angles subtract from factor ×
        /// 3 × 360 instead of factor × 2 × 360.
        /// </summary>
        public void CalcNavamsayu(out double[] AyuDays1, out double[] PlnAgeLoss, out double[] NetPlnAge, out double NetTotalAge, out double TotalAge, out double TotAgeAftLoss)
        {
            AyuDays1 = new double[7];
            PlnAgeLoss = new double[7];
            NetPlnAge = new double[7];

            int counter = 0;
            string data1 = Pri.LongList.GlobalFunction.GetStr(340678606);
            string[] data2 = data1.Split(',');
            int[] data3;

            data3 = new int[7];
            counter = 0;
            for (; counter < data2.Length; counter++)
            {
                data3[counter] = Convert.ToInt32(data2[counter]);
            }

            data1 = Pri.LongList.GlobalFunction.GetStr(340678358);
            data2 = data1.Split(',');
            int[] data5;

            data5 = new int[7];
            counter = 0;
            for (; counter < data2.Length; counter++)
            {
                data5[counter] = Convert.ToInt32(data2[counter]);
            }

            double varC = 0;
            double varD = 0;
            double varE = 0;
            double[] Ddc = new double[7];
            TotalAge = 0;

            counter = 0;
            for (; counter < 7; counter++)
            {
                varC = Astronomy.ModDiv((GlobalFunction.ActiveSet.PlanetDegree[(counter + 1)] - data5[counter]), 360);
                if (varC <= 90)
                {
                    varD = varC;
                }
                else if ((varC > 90) && (varC <= 180))
                {
                    varD = Astronomy.ModDiv(180 - varC, 360);
                }
                else if ((varC > 180) && (varC <= 270))
                {
                    varD = Astronomy.ModDiv(varC - 180, 360);
                }
                else if (varC > 270)
                {
                    varD = Astronomy.ModDiv(360 - varC, 360);
                }

                varE = Astronomy.ModDiv(90 - varD, 360);

                Ddc[counter] = varE*data3[counter]*4;

                if ((varC > 90) && (varC <= 270))
                {
                    Ddc[counter] = Ddc[counter] + (data3[counter]*360/2);
                }
                else
                {
                    // For a factor of 10 and an angle of 60: 10800 − 1200 = 9600.
                    Ddc[counter] = ((data3[counter]*3*360) - Ddc[counter]);
                }
                AyuDays1[counter] = Ddc[counter];

                TotalAge = TotalAge + AyuDays1[counter];
            }

            double[] _ds3 = new double[7];

            _ds3 = ApplyAgeReductions(Ddc, 4);
            TotAgeAftLoss = 0;
            NetTotalAge = 0;

            counter = 0;
            for (; counter < _ds3.Length; counter++)
            {
                PlnAgeLoss[counter] = AyuDays1[counter] - _ds3[counter];
                TotAgeAftLoss = TotAgeAftLoss + PlnAgeLoss[counter];
                NetPlnAge[counter] = AyuDays1[counter] - PlnAgeLoss[counter];
                NetTotalAge = NetTotalAge + NetPlnAge[counter];
            }
        }

        /// <summary>
        /// Cuts per-body amounts in place and returns the same array. A 7-entry Age holds bodies 1
        /// to 7 at entries 0 to 6 (num2 = 1); an 8-entry Age holds indices 0 to 7 directly (num2 =
        /// 0). The stages run in order and compound: occupancy of places 7 to 12 from Rasi[0],
        /// halving for Combust, and a one-third cut for listed body and RLord pairs. A final
        /// deduction tied to index 0's degree applies unless vae is 4.
        /// </summary>
        private double[] ApplyAgeReductions(double[] Age, int vae)
        {
            int counter = 0;
            int counter1;
            int counter2 = 0;
            int[] arr;
            int num2 = 0;
            bool PlanetSet = false;
            double lessthirtythree = 0;
            string counterSign;
            double val;
            string[] conjHrfFact;
            bool ptemp;
            int rStop;
            // Any other length also leaves num2 at 0, with bodies used as direct indices.
            switch (Age.Length)
            {
                case 7:
                    num2 = 1;
                    break;
                case 8:
                    num2 = 0;
                    break;
            }

            counterSign = string.Empty;

            // counter 7 to 12 walks the places counted from Rasi[0]: counter1 = (counter + Rasi[0]
            // − 1) mod 12, with 0 read as 12. For example, Rasi[0] = 5 and counter 7 give 11.
            counter = 7;
            for (; counter <= 12; counter++)
            {
                counter1 =(int)(Astronomy.ModDiv((counter + GlobalFunction.ActiveSet.Rasi[0] - 1), 12));
                if (counter1 == 0)
                {
                    counter1 = 12;
                }

                // Collects each body from num2 to 7 in that Rasi as a comma-separated string, then
                // parses the string back into ints.
                counter2 = num2;
                for (; counter2 <= 7; counter2++)
                {
                    if (GlobalFunction.ActiveSet.Rasi[counter2] == counter1)
                    {
                        if (counterSign == string.Empty)
                        {
                            counterSign = Convert.ToString(counter2);
                        }
                        else
                        {
                            counterSign = counterSign + ',' + Convert.ToString(counter2);
                        }
                    }
                }



                if (counterSign != string.Empty)
                {
                    conjHrfFact = counterSign.Split(',');
                    arr = new int[conjHrfFact.Length];
                    counter2 = 0;
                    for (; counter2 < conjHrfFact.Length; counter2++)
                    {
                        arr[counter2] = Convert.ToInt32(conjHrfFact[counter2]);
                    }


                    // With several occupants, only the one with the highest SHAD[19] value is cut;
                    // a tie keeps the earlier body.
                    if (arr.Length > 1)
                    {
                        val = GlobalFunction.ActiveSet.SHAD[19][arr[0]];
                        counter2 = 1;
                        for (; counter2 < arr.Length; counter2++)
                        {
                            if (GlobalFunction.ActiveSet.SHAD[19][arr[counter2]] > val)
                            {
                                arr[0] = arr[counter2];
                                val = GlobalFunction.ActiveSet.SHAD[19][arr[counter2]];
                            }
                        }
                    }


                    // Bodies 2, 4, 5 and 6 lose 1/12, 1/10, 1/8, 1/6, 1/4 or 1/2 for places 7 to
                    // 12. Bodies 1, 3 and 7 lose 1/6, 1/5, 1/4, 1/3 or 1/2, or everything at place
                    // 12. For example, body 3 at place 10 with 12 drops to 8. Body 0 is never cut
                    // here.
                    if ((arr[0] == 2) || (arr[0] == 4) || (arr[0] == 5) || (arr[0] == 6))
                    {
                        switch (counter)
                        {
                            case 7:
                                Age[arr[0] - num2] = Age[arr[0] - num2] - (Age[arr[0] - num2]/12);
                                break;
                            case 8:
                                Age[arr[0] - num2] = Age[arr[0] - num2] - (Age[arr[0] - num2]/10);
                                break;
                            case 9:
                                Age[arr[0] - num2] = Age[arr[0] - num2] - (Age[arr[0] - num2]/8);
                                break;
                            case 10:
                                Age[arr[0] - num2] = Age[arr[0] - num2] - (Age[arr[0] - num2]/6);
                                break;
                            case 11:
                                Age[arr[0] - num2] = Age[arr[0] - num2] - (Age[arr[0] - num2]/4);
                                break;
                            case 12:
                                Age[arr[0] - num2] = Age[arr[0] - num2] - (Age[arr[0] - num2]/2);
                                break;
                        }
                    }
                    if ((arr[0] == 1) || (arr[0] == 3) || (arr[0] == 7))
                    {
                        switch (counter)
                        {
                            case 7:
                                Age[arr[0] - num2] = Age[arr[0] - num2] - (Age[arr[0] - num2]/6);
                                break;
                            case 8:
                                Age[arr[0] - num2] = Age[arr[0] - num2] - (Age[arr[0] - num2]/5);
                                break;
                            case 9:
                                Age[arr[0] - num2] = Age[arr[0] - num2] - (Age[arr[0] - num2]/4);
                                break;
                            case 10:
                                Age[arr[0] - num2] = Age[arr[0] - num2] - (Age[arr[0] - num2]/3);
                                break;
                            case 11:
                                Age[arr[0] - num2] = Age[arr[0] - num2] - (Age[arr[0] - num2]/2);
                                break;
                            case 12:
                                Age[arr[0] - num2] = 0;
                                break;
                        }
                    }
                }
                counterSign = string.Empty;
            }
            // Halves each body with Combust 1, except bodies 6 and 7. This follows the occupancy
            // cut, so the two compound; for example, 8 becomes 4.
            counter2 = num2;
            for (; counter2 <= 7; counter2++)
            {
                if ((GlobalFunction.ActiveSet.Combust[counter2] == 1) && ((counter2 != 6) && (counter2 != 7)))
                {
                    Age[counter2 - num2] = Age[counter2 - num2]/2;
                }
            }

            // For bodies whose Retro is not 1, cuts a third when the RLord of the body's Rasi is
            // listed for it: body 1 with 6 or 7, body 4 with 2, body 5 with 4 or 6, body 6 with 1
            // or 2, body 7 with 1, 2 or 3. For example, 6 becomes 4.
            ptemp = false;
            counter2 = num2;
            for (; counter2 <= 7; counter2++)
            {
                if (GlobalFunction.ActiveSet.Retro[counter2] != 1)
                {
                    rStop = (int) Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[counter2]);
                    switch (counter2)
                    {
                        case 1:
                            if ((rStop == 6) || (rStop == 7))
                            {
                                ptemp = true;
                            }
                            break;
                        case 4:
                            if (rStop == 2)
                            {
                                ptemp = true;
                            }
                            break;
                        case 5:
                            if ((rStop == 4) || (rStop == 6))
                            {
                                ptemp = true;
                            }
                            break;
                        case 6:
                            if ((rStop == 1) || (rStop == 2))
                            {
                                ptemp = true;
                            }
                            break;
                        case 7:
                            if ((rStop == 1) || (rStop == 2) || (rStop == 3))
                            {
                                ptemp = true;
                            }
                            break;
                    }

                    if (ptemp)
                    {
                        Age[counter2 - num2] = Age[counter2 - num2] - (Age[counter2 - num2]/3);
                        ptemp = false;
                    }
                }
            }

            // Final stage: the total of all entries after the cuts above is taken. Among bodies 1
            // to 7 sharing Rasi[0], the one closest to index 0 by shortest arc is chosen.
            if (vae != 4)
            {
                counterSign = string.Empty;

                counter2 = 0;
                for (; counter2 < Age.Length; counter2++)
                {
                    lessthirtythree = lessthirtythree + Age[counter2];
                }
                PlanetSet = false;

                double valLoop = 360;
                int absAlt = 0;
                int absloop = 0;
                ptemp = false;

                double newAbs = 0;

                counter2 = 1;
                for (; counter2 <= 7; counter2++)
                {
                    if (GlobalFunction.ActiveSet.Rasi[0] == GlobalFunction.ActiveSet.Rasi[counter2])
                    {
                        // A co-located body 2, 4, 5 or 6 sets PlanetSet; any other sets ptemp. If
                        // that other body is the RLord of Rasi[0], the loop stops with ptemp
                        // cleared, so the deduction is 0.
                        if ((counter2 == 2) || (counter2 == 4) || (counter2 == 5) || (counter2 == 6))
                        {
                            PlanetSet = true;
                        }
                        else
                        {
                            ptemp = true;

                            if (counter2 == Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[0]))
                            {
                                ptemp = false;
                                break;
                            }
                        }

                        // Arc folded to 0–180: degrees 350 and 10 give 20.
                        val = Math.Abs(GlobalFunction.ActiveSet.PlanetDegree[counter2] - GlobalFunction.ActiveSet.PlanetDegree[0]);
                        if (val > 180)
                        {
                            val = 360 - val;
                        }
                        if (val < valLoop)
                        {
                            valLoop = val;
                            absAlt = counter2;
                        }
                    }
                }

                // A deduction applies only when ptemp is set and the closest body is not 2, 4, 5
                // or 6. It equals total × (index 0's minutes within its Rasi) / 21600. For
                // example, a total of 60 at 15 degrees gives 60 × 900 / 21600 = 2.5.
                if (ptemp)
                {
                    switch (absAlt)
                    {
                        case 2:
                        case 4:
                        case 5:
                        case 6:
                        {
                            newAbs = 0;
                            break;
                        }
                        default:
                        {
                            newAbs = (lessthirtythree*(GlobalFunction.ActiveSet.PlanetDegree[0]%30)*60)/21600;
                            if (PlanetSet)
                            {
                                newAbs = newAbs/2;
                            }
                            else
                            {
                                // Halved when any of bodies 2, 4, 5 or 6 shares Rasi[0]. Otherwise
                                // it is halved if body 2, 4, 5 or 6 sits six places after Rasi[0]
                                // ((Rasi[0] + 5) mod 12 + 1; 1 gives 7), or if body 5 sits four or
                                // eight places after.
                                absloop = (int) (Astronomy.ModDiv((GlobalFunction.ActiveSet.Rasi[0] + 5), 12) + 1);
                                if ((absloop == GlobalFunction.ActiveSet.Rasi[2]) || (absloop == GlobalFunction.ActiveSet.Rasi[4]) ||
                                    (absloop == GlobalFunction.ActiveSet.Rasi[5]) || (absloop == GlobalFunction.ActiveSet.Rasi[6]) ||
                                    (GlobalFunction.ActiveSet.Rasi[5] == (int)(Astronomy.ModDiv((GlobalFunction.ActiveSet.Rasi[0] + 3), 12) + 1)) ||
                                    (GlobalFunction.ActiveSet.Rasi[5] == (int)(Astronomy.ModDiv((GlobalFunction.ActiveSet.Rasi[0] + 7), 12) + 1)))
                                {
                                    newAbs = newAbs/2;
                                }
                            }
                            break;
                        }
                    }
                }

                // absAlt stays 0 when no body 1 to 7 shares Rasi[0], and then nothing is
                // subtracted.
                if (absAlt > 0)
                {
                    Age[absAlt - num2] = Age[absAlt - num2] - newAbs;
                }
            }

            return Age;
        }

        /// <summary>
        /// For each body 1 to 7 (entry k − 1), keeps the largest single applicable deduction and
        /// subtracts it once; the candidates are not compounded as in ApplyAgeReductions. The first
        /// group of candidates is half the value, for Combust (bodies 1 to 5), another body sharing
        /// the Rasi, or one listed Rasi. Failing those, a third for the RLord pairs. The last
        /// candidate is an occupancy fraction for places 7 to 12 from Rasi[0].
        /// </summary>
        private double[] ApplyMandalaReductions(double[] a)
        {
            int counter;
            int num1 = 0;
            int num2 = 1;
            int[] arr;
            bool isNature = false;
            double val = 0;
            string counterSign = string.Empty;
            counterSign = string.Empty;
            double mytemp = 0;
            byte currsign = 0;
            byte currsign1 = 0;
            bool ptemp = false;
            for (counter = num2; counter <= 7; counter++)
            {
                mytemp = 0;
                counterSign = string.Empty;
                // currsign is the body's own Rasi; currsign1, explained below, is its place
                // counted from Rasi[0].
                currsign = GlobalFunction.ActiveSet.Rasi[counter];
                // This is (Rasi[counter] − Rasi[0]) mod 12 + 1, giving 1 to 12. Example: lagna
                // sign 1 with the planet in sign 10 gives (9 mod 12) + 1 = 10.
                currsign1 = (byte)(Astronomy.ModDiv((GlobalFunction.ActiveSet.Rasi[counter] - GlobalFunction.ActiveSet.Rasi[0]), 12) + 1);
                if (GlobalFunction.ActiveSet.Combust[counter] == 1 && counter != 6 && counter != 7)
                {
                    ptemp = true;
                }
                int loop2;
                // Lists every body 1 to 7 in currsign, including the current one. ptemp is set
                // once a second body is found there.
                for (loop2 = 1; loop2 <= 7; loop2++)
                {
                    if (GlobalFunction.ActiveSet.Rasi[loop2] == currsign)
                    {
                        if (counterSign == string.Empty)
                        {
                            counterSign = Convert.ToString(loop2);
                        }
                        else
                        {
                            counterSign = counterSign + ',' + Convert.ToString(loop2);
                            ptemp = true;
                        }
                    }
                }
                string[] conjHrfFact;
                int loop = counter;
                // One Rasi per body also triggers the half deduction: body 1 in 7, 2 in 8, 3 in 4,
                // 4 in 12, 5 in 10, 6 in 6, 7 in 1.
                switch (loop)
                {
                    case 1 :
                        if (currsign == 7)
                         ptemp = true;
                        break;
                    case 2 :
                        if (currsign == 8)
                            ptemp = true;
                        break;
                    case 3 :
                        if (currsign == 4)
                            ptemp = true;
                        break;
                    case 4 :
                        if (currsign == 12)
                            ptemp = true;
                        break;
                    case 5 :
                        if (currsign == 10)
                            ptemp = true;
                        break;
                    case 6 :
                        if (currsign == 6)
                            ptemp = true;
                        break;
                    case 7 :
                        if (currsign == 1)
                            ptemp = true;
                        break;
                }

                if (ptemp)
                {
                    // mytemp holds the largest deduction found so far, and a candidate replaces it
                    // only if larger. For example, with a value of 12, half gives 6, and a later
                    // quarter (3) does not replace it.
                    if (mytemp < (a[counter - num2]/2.0)) mytemp = a[counter - num2]/2.0;
                    ptemp = false;
                }
                else
                {
                    // The one-third check runs only when no half deduction applied and the body's
                    // Retro is not 1.
                    isNature = false;
                    if (GlobalFunction.ActiveSet.Retro[counter] != 1)
                    {
                        int lord = (int)Astronomy.RLord(currsign);
                        loop = counter;
                        switch (loop)
                        {
                            case 1 :
                                if (lord == 6 || lord == 7) isNature = true;
                                break;
                            case 4 :
                                if (lord == 2) isNature = true;
                                break;
                            case 5 :
                                if (lord == 4 || lord == 6) isNature = true;
                                break;
                            case 6 :
                                if (lord == 1 || lord == 2) isNature = true;
                                break;
                            case 7 :
                                if (lord == 1 || lord == 2 || lord == 3) isNature = true;
                                break;
                        }

                        if (isNature)
                        {
                            if (mytemp < a[counter - num2]/3.0) mytemp = a[counter - num2]/3.0;
                            isNature = false;
                        }
                    }
                }


                // Places 7 to 12 add an occupancy candidate. It is computed from the value of the
                // occupant with the highest SHAD[19] (a tie keeps the first), but subtracted from
                // the current body's entry.
                if ((currsign1 >= 7) && (currsign1 <= 12))
                {
                    if (counterSign != string.Empty)
                    {
                        conjHrfFact = counterSign.Split(',');
                        arr = new int[conjHrfFact.Length];
                        num1 = 0;
                        while (num1 < conjHrfFact.Length)
                        {
                            arr[num1] = Convert.ToInt32(conjHrfFact[num1]);
                            num1++;
                        }

                        if (arr.Length > 1)
                        {
                            val = GlobalFunction.ActiveSet.SHAD[19][arr[0]];
                            num1 = 1;
                            while (num1 < arr.Length)
                            {
                                if (GlobalFunction.ActiveSet.SHAD[19][arr[num1]] > val)
                                {
                                    arr[0] = arr[num1];
                                    val = GlobalFunction.ActiveSet.SHAD[19][arr[num1]];
                                }
                                num1++;
                            }
                        }
                        if ((arr[0] == 2) || (arr[0] == 4) || (arr[0] == 5) || (arr[0] == 6))
                        {
                            byte loop1 = currsign1;
                            switch (loop1)
                            {
                                case 7:
                                    if (!(mytemp < a[arr[0] - num2]/12.0)) break;
                                    mytemp = a[arr[0] - num2]/12.0;
                                    break;
                                case 8:
                                    if (!(mytemp < a[arr[0] - num2]/10.0)) break;
                                    mytemp = a[arr[0] - num2]/10.0;
                                    break;
                                case 9:
                                    if (!(mytemp < a[arr[0] - num2]/8.0)) break;
                                    mytemp = a[arr[0] - num2]/8.0;
                                    break;
                                case 10:
                                    if (!(mytemp < a[arr[0] - num2]/6.0)) break;
                                    mytemp = a[arr[0] - num2]/6.0;
                                    break;
                                case 11:
                                    if (!(mytemp < a[arr[0] - num2]/4.0)) break;
                                    mytemp = a[arr[0] - num2]/4.0;
                                    break;
                                case 12:
                                    if (!(mytemp < a[arr[0] - num2]/2.0)) break;
                                    mytemp = a[arr[0] - num2]/2.0;
                                    break;
                                default:
                                    break;
                            }
                        }
                        if ((arr[0] == 1) || (arr[0] == 3) || (arr[0] == 7))
                        {
                            byte loop1 = currsign1;
                            switch (loop1)
                            {
                                case 7:
                                    if (!(mytemp < a[arr[0] - num2]/6)) break;
                                    mytemp = a[arr[0] - num2]/6;
                                    break;
                                case 8:
                                    if (!(mytemp < a[arr[0] - num2]/5)) break;
                                    mytemp = a[arr[0] - num2]/5;
                                    break;
                                case 9:
                                    if (!(mytemp < a[arr[0] - num2]/4)) break;
                                    mytemp = a[arr[0] - num2]/4;
                                    break;
                                case 10:
                                    if (!(mytemp < a[arr[0] - num2]/3)) break;
                                    mytemp = a[arr[0] - num2]/3;
                                    break;
                                case 11:
                                    if (!(mytemp < a[arr[0] - num2]/2)) break;
                                    mytemp = a[arr[0] - num2]/2;
                                    break;
                                case 12:
                                    if (mytemp < a[arr[0] - num2])
                                    {
                                        mytemp = a[arr[0] - num2];
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    counterSign = string.Empty;
                }
                // One subtraction per body, possibly of 0. Entries change in place as the loop
                // runs, so a later body's occupancy candidate can read an earlier entry that is
                // already reduced.
                a[counter - num2] = a[counter - num2] - mytemp;
            }
            return a;
        }

        /// <summary>
        /// Doubles entry k (body k + 1, k from 0 to 6) at most once. A body qualifies when it is
        /// the RLord of its own Rasi, when that RLord appears in the body's stored comma list, when
        /// its Rasi equals a stored Rasi number, or when its Retro is 1.
        /// </summary>
        private double[] ApplyAgeDoubling(double[] Ac)
        {
            int loop;
            int loop1 = 0;
            int currlord;
            int[] arr;
            bool isnature = false;
            string[] readVal;

            string[] PlanetPos = new string[7];
            PlanetPos[0] = Pri.LongList.GlobalFunction.GetStr(340678441);
            PlanetPos[1] = Pri.LongList.GlobalFunction.GetStr(340678437);
            PlanetPos[2] = Pri.LongList.GlobalFunction.GetStr(340678419);
            PlanetPos[3] = Pri.LongList.GlobalFunction.GetStr(340678415);
            PlanetPos[4] = Pri.LongList.GlobalFunction.GetStr(340678523);
            PlanetPos[5] = Pri.LongList.GlobalFunction.GetStr(340678519);
            PlanetPos[6] = Pri.LongList.GlobalFunction.GetStr(340678499);
            readVal = PlanetPos;
            string[] Exalt = new string[7];
            Exalt[0] = Pri.LongList.GlobalFunction.GetStr(340678223);
            Exalt[1] = Pri.LongList.GlobalFunction.GetStr(340678215);
            Exalt[2] = Pri.LongList.GlobalFunction.GetStr(340678551);
            Exalt[3] = Pri.LongList.GlobalFunction.GetStr(340678542);
            Exalt[4] = Pri.LongList.GlobalFunction.GetStr(340678534);
            Exalt[5] = Pri.LongList.GlobalFunction.GetStr(340678654);
            Exalt[6] = Pri.LongList.GlobalFunction.GetStr(340678583);
            string[] conjHrfFact = Exalt;


            for (loop = 0; loop < 7; loop++)
            {
                currlord = (int) Astronomy.RLord(GlobalFunction.ActiveSet.Rasi[loop + 1]);
                isnature = false;
                // isnature collects all four conditions; any one of them leads to a single
                // doubling.
                if ((loop + 1) == currlord)
                {
                    isnature = true;
                }
                string readValues = readVal[loop];
                string[] aa = readValues.Split(',');
                arr = new int[aa.Length];
                loop1 = 0;
                while (loop1 < aa.Length)
                {
                    arr[loop1] = Convert.ToInt32(aa[loop1]);
                    if (currlord == arr[loop1])
                        isnature = true;
                    loop1++;
                }
                if (GlobalFunction.ActiveSet.Rasi[loop + 1] == Convert.ToInt32(conjHrfFact[loop]))
                    isnature = true;
                if (GlobalFunction.ActiveSet.Retro[loop + 1] == 1)
                    isnature = true;
                if (isnature) Ac[loop] = Ac[loop]*2;
            }
            return Ac;
        }

        /// <summary>
        /// Multiplies PlanetShodya entries 1 to 7 in place by 3 or 2 using per-body rules; entry 0
        /// is left unchanged. The array needs at least 8 entries. Two derived Rasi arrays are built
        /// first for indices 0 to 12.
        /// </summary>
        private double[] ApplyAgeAdditions(double[] PlanetShodya)
        {
            int loop;
            int loop1 = 0;
            byte[] NRasiLords = new byte[13];
            byte[] NPlanetaryRasiLords = new byte[13];
            loop = 0;
            while (loop <= 12)
            {
                // Moves the Rasi on by 4 for each full 10 degrees within it. For example, Rasi 3
                // at 25 degrees gives (2 + 8) mod 12 + 1 = 11.
                NPlanetaryRasiLords[loop] = (byte)(Astronomy.ModDiv((GlobalFunction.ActiveSet.Rasi[loop] - 1 + 4 * (int)(Astronomy.ModDiv(GlobalFunction.ActiveSet.PlanetDegree[loop], 30) / 10.00)), 12) + 1);
                loop++;
            }
            loop = 0;
            while (loop <= 12)
            {
                // Cycles 1 to 12 through steps of 30/9 degrees along the full degree. For example,
                // 215 gives 5, as in summary slot 15.
                NRasiLords[loop] = (byte)(Astronomy.ModDiv((int)(GlobalFunction.ActiveSet.PlanetDegree[loop] * 9 / 30), 12) + 1);
                loop++;
            }

            loop = 1;
            while (loop <= 7)
            {
                loop1 = loop;

                int loop2 = loop1;
                // For each body, the ×3 test (one Rasi, or Retro 1) is checked first. The ×2 test
                // (other Rasis, equality with NRasiLords, or listed values in either derived
                // array) runs only when it fails, so each entry is multiplied by 1, 2 or 3, never
                // twice.
                switch (loop2)
                {
                    case 1 :
                        if (GlobalFunction.ActiveSet.Rasi[loop1] == 1 || GlobalFunction.ActiveSet.Retro[loop1] == 1)
                        {
                            PlanetShodya[loop1] = PlanetShodya[loop1] * 3;
                        }
                        else if (GlobalFunction.ActiveSet.Rasi[loop1] == 5 || GlobalFunction.ActiveSet.Rasi[loop1] == NRasiLords[loop1] || NRasiLords[loop1] == 5 || NPlanetaryRasiLords[loop1] == 5)
                        {
                            PlanetShodya[loop1] = PlanetShodya[loop1] * 2;
                        }
                        break;
                    case 2 :
                        if (GlobalFunction.ActiveSet.Rasi[loop1] == 2 || GlobalFunction.ActiveSet.Retro[loop1] == 1)
                        {
                            PlanetShodya[loop1] = PlanetShodya[loop1] * 3;
                        }
                        else if (GlobalFunction.ActiveSet.Rasi[loop1] == 4 || GlobalFunction.ActiveSet.Rasi[loop1] == NRasiLords[loop1] || NRasiLords[loop1] == 4 || NPlanetaryRasiLords[loop1] == 4)
                        {
                            PlanetShodya[loop1] = PlanetShodya[loop1] * 2;
                        }
                        break;
                    case 3 :
                        if (GlobalFunction.ActiveSet.Rasi[loop1] == 10 || GlobalFunction.ActiveSet.Retro[loop1] == 1)
                        {
                            PlanetShodya[loop1] = PlanetShodya[loop1] * 3;
                        }
                        else if (GlobalFunction.ActiveSet.Rasi[loop1] == 1 || GlobalFunction.ActiveSet.Rasi[loop1] == 8 || GlobalFunction.ActiveSet.Rasi[loop1] == NRasiLords[loop1] || NRasiLords[loop1] == 1 || NRasiLords[loop1] == 8 || NPlanetaryRasiLords[loop1] == 1 || NPlanetaryRasiLords[loop1] == 8)
                        {
                            PlanetShodya[loop1] = PlanetShodya[loop1] * 2;
                        }
                        break;
                    case 4 :
                        if (GlobalFunction.ActiveSet.Rasi[loop1] == 6 || GlobalFunction.ActiveSet.Retro[loop1] == 1)
                        {
                            PlanetShodya[loop1] = PlanetShodya[loop1] * 3;
                        }
                        else if (GlobalFunction.ActiveSet.Rasi[loop1] == 3 || GlobalFunction.ActiveSet.Rasi[loop1] == 6 || GlobalFunction.ActiveSet.Rasi[loop1] == NRasiLords[loop] || NRasiLords[loop1] == 3 || NRasiLords[loop1] == 6 || NPlanetaryRasiLords[loop1] == 3 || NPlanetaryRasiLords[loop1] == 6)
                        {
                            PlanetShodya[loop1] = PlanetShodya[loop1] * 2;
                        }
                        break;
                    case 5 :
                        if (GlobalFunction.ActiveSet.Rasi[loop1] == 4 || GlobalFunction.ActiveSet.Retro[loop1] == 1)
                        {
                            PlanetShodya[loop1] = PlanetShodya[loop1] * 3;
                        }
                        else if (GlobalFunction.ActiveSet.Rasi[loop1] == 9 || GlobalFunction.ActiveSet.Rasi[loop1] == 12 || GlobalFunction.ActiveSet.Rasi[loop1] == NRasiLords[loop1] ||NRasiLords[loop1] == 9 || NRasiLords[loop1] == 12 || NPlanetaryRasiLords[loop1] == 9 || NPlanetaryRasiLords[loop1] == 12)
                        {
                            PlanetShodya[loop1] = PlanetShodya[loop1] * 2;
                        }
                        break;
                    case 6 :
                        if (GlobalFunction.ActiveSet.Rasi[loop1] == 12 || GlobalFunction.ActiveSet.Retro[loop1] == 1)
                        {
                            PlanetShodya[loop1] = PlanetShodya[loop1] * 3;
                        }
                        else if (GlobalFunction.ActiveSet.Rasi[loop1] == 2 || GlobalFunction.ActiveSet.Rasi[loop1] == 7 || GlobalFunction.ActiveSet.Rasi[loop1] == NRasiLords[loop1] || NRasiLords[loop1] == 2 || NRasiLords[loop1] == 7 || NPlanetaryRasiLords[loop1] == 2 || NPlanetaryRasiLords[loop1] == 7)
                        {
                            PlanetShodya[loop1] = PlanetShodya[loop1] * 2;
                        }
                        break;
                    case 7 :
                        if (GlobalFunction.ActiveSet.Rasi[loop1] == 7 || GlobalFunction.ActiveSet.Retro[loop1] == 1)
                        {
                            PlanetShodya[loop1] = PlanetShodya[loop1] * 3;
                        }
                        else if (GlobalFunction.ActiveSet.Rasi[loop1] == 10 || GlobalFunction.ActiveSet.Rasi[loop1] == 11 || GlobalFunction.ActiveSet.Rasi[loop1] == NRasiLords[loop1] || NRasiLords[loop1] == 10 || NRasiLords[loop1] == 11 || NPlanetaryRasiLords[loop1] == 10 || NPlanetaryRasiLords[loop1] == 11)
                        {
                            PlanetShodya[loop1] = PlanetShodya[loop1] * 2;
                        }
                        break;

                }
                loop++;
            }
            return PlanetShodya;
        }
    }
}

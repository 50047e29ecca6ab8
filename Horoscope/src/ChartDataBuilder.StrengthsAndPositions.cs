/*
 * Turns the rows of GlobalState.ReportCache.ResearchRecords into per-chart lookup tables kept in
 * GlobalState.ReportCache, which is the only state the three methods share. BuildChartStrengths
 * parses each row's stored degrees into sign, nakshatra and lord arrays, then scores planets and
 * houses and counts planet and house links. BuildGroupCounters rebuilds each row's chart through
 * GlobalFunction.ActiveSet and tallies the sign distances between planet pairs per subgroup.
 * BuildPlanetPositions computes or reads transit degrees per row and derives transit signs,
 * nakshatras and house lords. ActiveSet holds a row's SetClass only around the calls that read it,
 * and BuildChartStrengths and BuildPlanetPositions finish by setting ReportCache flags.
 */
using DallaRa;
using System;
using System.Data;
using System.Linq;
using Horoscope;

public sealed partial class ChartDataBuilder {
    /// <summary>
    /// Builds the per-chart strength tables for the first b rows of ResearchRecords. Each chart s gets planet
    /// scores in sdq (slots 1..9), house scores in sdr and sds (slots 1..12), and link counts in
    /// sdt and sdu. Arrays are sized by b, so b must not exceed the row count of ResearchRecords or the row
    /// lookup fails.
    /// </summary>
    public void BuildChartStrengths(int b, int e, DataTable p) {
        // BuildChartData runs first with the same arguments. The loop below writes
        // RecordDegrees[s] but this method never allocates RecordDegrees, so that array must
        // already hold at least b entries when the loop starts.
        this.BuildChartData(b, e, p);
        // Each outer array gets one slot per chart. Its inner arrays are created inside the loop,
        // so a slot at index b or above is never filled.
        GlobalState.ReportCache.RecordNakshatraLords = new byte[b][];
        GlobalState.ReportCache.sav = new byte[b][];
        GlobalState.ReportCache.saw = new byte[b][];
        GlobalState.ReportCache.say = new byte[b][];
        GlobalState.ReportCache.sdq = new double[b][];
        GlobalState.ReportCache.sdr = new double[b][];
        GlobalState.ReportCache.sds = new double[b][];
        GlobalState.ReportCache.sdt = new int[b][][];
        GlobalState.ReportCache.sdu = new int[b][][];
        for (int s = 0; s < b; ++s) {
            string str = GlobalState.ReportCache.ResearchRecords.Rows[s]["SubDirDetail"].ToString();
            char[] chArray = new char[1] { ',' };
            str.Split(chArray);
            // RecordDegrees[s] holds 13 degrees per chart; index 0 is the reference point that every sign
            // offset below is measured from.
            GlobalState.ReportCache.RecordDegrees[s] = this.ParseDegreeValues(GlobalState.ReportCache.DegreeMode, GlobalState.ReportCache.ResearchRecords.Rows[s]["PlanetDegree"].ToString(), GlobalState.ReportCache.ResearchRecords.Rows[s]["HelioDegree"].ToString());
            // RecordNakshatraLords[s] holds a lord for each of the 13 degree slots.
            GlobalState.ReportCache.RecordNakshatraLords[s] = new byte[13];
            GlobalState.ReportCache.saw[s] = new byte[13];
            GlobalState.ReportCache.saw[s] = new byte[13];
            for (int index = 0; index < 13; ++index) {
                // This gives the 1-based nakshatra of a degree, in 13°20' (40/3 degree) steps. For
                // 100° it is 100 * 3 / 40 = 7.5, floored to 7, plus 1 = 8.
                byte num = (byte)(Math.Floor(GlobalState.ReportCache.RecordDegrees[s][index] * 3.0 / 40.0) + 1.0);
                // The nakshatra number is folded into 1..9 before it goes to nLord. Nakshatra 8
                // gives (8 - 1) remainder 9 + 1 = 8, and nakshatra 19 gives 18 remainder 9 + 1 =
                // 1.
                GlobalState.ReportCache.RecordNakshatraLords[s][index] = Astronomy.nLord((int)CalculationHelpers.FloorRemainderFloat((int)num - 1, 9f) + 1);
                // These four slots are cleared again on every pass. Whatever the loop wrote there,
                // slots 0, 10, 11 and 12 end as 0.
                GlobalState.ReportCache.RecordNakshatraLords[s][0] = (byte)0;
                GlobalState.ReportCache.RecordNakshatraLords[s][10] = (byte)0;
                GlobalState.ReportCache.RecordNakshatraLords[s][11] = (byte)0;
                GlobalState.ReportCache.RecordNakshatraLords[s][12] = (byte)0;
            }
            // The delegate is created on the first call and kept in a field, so later charts reuse
            // it.
            if (degreeToNakshatraFunc == null)
                degreeToNakshatraFunc = new Func<double, byte>(DegreeToNakshatra);
            // saw[s] and sav[s] become new 13-element arrays that map each degree slot through
            // DegreeToNakshatra and DegreeToRasi.
            GlobalState.ReportCache.saw[s] = GlobalState.ReportCache.RecordDegrees[s].Select<double, byte>(degreeToNakshatraFunc).ToArray();
            if (degreeToRasiFunc == null)
                degreeToRasiFunc = new Func<double, byte>(DegreeToRasi);
            GlobalState.ReportCache.sav[s] = GlobalState.ReportCache.RecordDegrees[s].Select<double, byte>(degreeToRasiFunc).ToArray();
            GlobalState.ReportCache.say[s] = new byte[13];
            // num1 is the 0-based sign of slot 0. For example, 95° gives 95 / 30 = 3.17, truncated
            // to 3.
            sbyte num1 = Convert.ToSByte(Math.Truncate(GlobalState.ReportCache.RecordDegrees[s][0] / 30.0));
            // say[s][1..12] is each slot's sign counted from the slot-0 sign, reduced modulo 12 by
            // FloorRemainder. For a slot at 20° with num1 = 3, the difference is 0 - 3 = -3 before
            // reduction. Slot 0 stays 0.
            for (int index = 1; index <= 12; ++index)
                GlobalState.ReportCache.say[s][index] = Convert.ToByte(CalculationHelpers.FloorRemainder(Math.Truncate(GlobalState.ReportCache.RecordDegrees[s][index] / 30.0) - (double)num1, 12.0));
            // sdq has slots 1..9, one per planet. sdr and sds have slots 1..12, one per house.
            // Slot 0 of each array is left at 0.
            GlobalState.ReportCache.sdq[s] = new double[10];
            GlobalState.ReportCache.sdr[s] = new double[13];
            GlobalState.ReportCache.sds[s] = new double[13];
            // numArray holds the 1-based sign of every slot; 95° gives floor(3.17) + 1 = 4. Every
            // score below compares or indexes signs through this array.
            byte[] numArray = new byte[13];
            for (int index = 0; index < 13; ++index)
                numArray[index] = (byte)(Math.Floor(GlobalState.ReportCache.RecordDegrees[s][index] / 30.0) + 1.0);
            // GetPlacement fills numArray1[1..9] with a placement class per planet. That class
            // indexes numArray5, which has eight entries, so each class must be 0..7.
            byte[] numArray1 = new byte[10];
            byte[][] numArray2 = null;
            Teva teva = new Teva();
            teva.GetPlacement(ref numArray1, numArray, GlobalState.ReportCache.RecordDegrees[s]);
            // This is a 9 x 9 relation table stored row by row, with 4 on the diagonal and -1, 0
            // or 1 elsewhere.
            int[] numArray4 = new int[81] { 4, 1, 1, 0, 1, -1, -1, -1, -1, 1, 4, 0, 1, 0, 0, 0, -1, -1, 1, 1, 4, -1, 1, 0, 0, -1, 1, 1, -1, 0, 4, 0, 1, 0, 0, 0, 1, 1, 1, -1, 4, -1, 0, 0, 0, -1, -1, 0, 1, 0, 4, 1, 1, 1, -1, -1, -1, 1, 0, 1, 4, 1, -1, -1, -1, -1, 0, 0, 1, 1, 4, -1, -1, -1, 1, 0, 0, 1, -1, -1, 4 };
            numArray2 = new byte[10][];
            for (int index = 1; index <= 9; ++index)
                numArray2[index] = new byte[10];
            int num2 = 0;
            // Entry k of numArray4 lands in numArray2[(k % 9) + 1][(k / 9) + 1]. So
            // numArray2[a][b] reads row b, column a of the table. Adding 2 turns -1, 0, 1 and 4
            // into indexes 1, 2, 3 and 6 of numArray6.
            for (int index2 = 1; index2 <= 9; ++index2) {
                for (int index3 = 1; index3 <= 9; ++index3) {
                    numArray2[index3][index2] = (byte)(numArray4[num2] + 2);
                    ++num2;
                }
            }
            float[] numArray5 = new float[8] { 0.0f, 2f, 1.5f, 1.5f, 1f, 0.0f, -1f, -2f };
            // Indexed by a shifted relation. Relation -1 (index 1) scores -1, relation 1 (index 3)
            // scores +1, and relation 0 or the diagonal 4 (index 2 or 6) scores 0.
            int[] numArray6 = new int[7] {
                0,
                -1,
                0,
                1,
                0,
                0,
                0
            };
            byte num3 = 0;
            // This is a score per house position 1..12. The value used as an index must fall in
            // 0..12, and slot 0 is reached only when ModuloOneBased returns 0.
            int[] numArray7 = new int[13] { 0, 2, 0, -1, 1, 2, -1, 0, -2, 2, 1, 0, -1 };
            byte num4 = 0;
            // A planet's score is its placement value, plus a relation term for each planet in its
            // own sign, plus terms for each planet that BuildMatchList lists, plus two
            // house-position terms. For planet 1 with planet 2 in the same sign, numArray2[2][1]
            // is numArray4[1] + 2 = 3, which adds +1.
            for (int Pd_index = 1; Pd_index < 10; ++Pd_index) {
                GlobalState.ReportCache.sdq[s][Pd_index] = (double)numArray5[(int)numArray1[Pd_index]];
                for (int index = 1; index < 10; ++index) {
                    // The planet itself always matches its own sign, but the diagonal maps to
                    // numArray6[6] = 0, so that match adds nothing.
                    if ((int)numArray[Pd_index] == (int)numArray[index])
                        GlobalState.ReportCache.sdq[s][Pd_index] += (double)numArray6[(int)numArray2[index][Pd_index]];
                }
                // Every entry of the comma list must be integer text, because Convert.ToInt32
                // throws on anything else, including an empty entry. Only positive entries add a
                // relation term.
                string[] strArray = CalculationHelpers.BuildMatchList(numArray, Pd_index, "P").Split(new char[1] { ',' });
                for (int index = 0; index < strArray.Length; ++index) {
                    if (Convert.ToInt32(strArray[index]) > 0)
                        GlobalState.ReportCache.sdq[s][Pd_index] += (double)numArray6[(int)numArray2[Convert.ToInt32(strArray[index])][Pd_index]];
                }
                // This adds the score for the planet's house position counted from the slot-0
                // sign.
                num3 = (byte)CalculationHelpers.ModuloOneBased((int)numArray[Pd_index] - (int)numArray[0], 12);
                GlobalState.ReportCache.sdq[s][Pd_index] += (double)numArray7[(int)num3];
                // This second house term uses the value RLord returns for the planet's sign
                // directly, in place of a sign from numArray.
                num3 = (byte)CalculationHelpers.ModuloOneBased((int)Astronomy.RLord(numArray[Pd_index]) - (int)numArray[0], 12);
                GlobalState.ReportCache.sdq[s][Pd_index] += (double)numArray7[(int)num3];
            }
            byte num5 = 0;
            for (int Pd_index1 = 1; Pd_index1 <= 12; ++Pd_index1) {
                // num5 is the 1-based sign of house Pd_index1 counted from the slot-0 sign. With
                // numArray[0] = 4, house 1 gives (4 + 1 - 2) % 12 + 1 = 4, and house 10 gives 12 %
                // 12 + 1 = 1.
                num5 = (byte)(CalculationHelpers.FloorRemainderFloat((int)numArray[0] + Pd_index1 - 2, 12f) + 1f);
                for (int Pd_index2 = 1; Pd_index2 <= 9; ++Pd_index2) {
                    // Each planet that occupies the house's sign adds its own placement value and
                    // the placement value of the sign's lord. An empty sign gets neither, and a
                    // sign with three occupants adds the lord term three times.
                    if ((int)num5 == (int)numArray[Pd_index2]) {
                        GlobalState.ReportCache.sdr[s][Pd_index1] += (double)numArray5[(int)numArray1[Pd_index2]];
                        GlobalState.ReportCache.sdr[s][Pd_index1] += (double)numArray5[(int)numArray1[Astronomy.RLord(num5)]];
                    }
                }
                // The planets listed for this house add their relation toward the house sign's
                // lord. num4 is the same on every pass, so assigning it inside the loop changes
                // nothing.
                string[] strArray = CalculationHelpers.BuildMatchList(numArray, Pd_index1, "H").Split(new char[1] { ',' });
                for (int index = 0; index < strArray.Length; ++index) {
                    num4 = Astronomy.RLord(num5);
                    if (Convert.ToInt32(strArray[index]) > 0)
                        GlobalState.ReportCache.sdr[s][Pd_index1] += (double)numArray6[(int)numArray2[Convert.ToInt32(strArray[index])][(int)num4]];
                }
            }
            // sds scores each house through its lord. It adds the lord's placement value, its
            // relations with planets in the lord's sign and with planets that BuildMatchList lists
            // for the lord, and the house-position score of the lord's sign. num4 indexes
            // numArray, so RLord must return 0..12.
            for (int Pd_index1 = 1; Pd_index1 < 13; ++Pd_index1) {
                num5 = CalculationHelpers.ComputeSignIndex(numArray[0], (byte)Pd_index1);
                num4 = Astronomy.RLord(num5);
                GlobalState.ReportCache.sds[s][Pd_index1] += (double)numArray5[(int)numArray1[(int)num4]];
                for (int index = 1; index < 10; ++index) {
                    if ((int)numArray[(int)num4] == (int)numArray[index])
                        GlobalState.ReportCache.sds[s][Pd_index1] += (double)numArray6[(int)numArray2[index][(int)num4]];
                }
                string[] strArray = CalculationHelpers.BuildMatchList(numArray, num4, "P").Split(new char[1] { ',' });
                for (int index = 0; index < strArray.Length; ++index) {
                    if (Convert.ToInt32(strArray[index]) > 0)
                        GlobalState.ReportCache.sds[s][Pd_index1] += (double)numArray6[(int)numArray2[Convert.ToInt32(strArray[index])][(int)num4]];
                }
                num3 = (byte)CalculationHelpers.ModuloOneBased((int)numArray[(int)num4] - (int)numArray[0], 12);
                GlobalState.ReportCache.sds[s][Pd_index1] += (double)numArray7[(int)num3];
            }
            // sdt gets 10 planet rows and sdu gets 13 house rows. Their inner sizes come from
            // PlanetRange and HouseRange, which must allow indexes up to 9 because the counting
            // loops below use [1..9][1..9] and [1..12][1..9].
            if (planetRangeFunc == null)
                planetRangeFunc = new Func<int, int[]>(PlanetRange);
            GlobalState.ReportCache.sdt[s] = Enumerable.Range(0, 10).Select<int, int[]>(planetRangeFunc).ToArray();
            if (houseRangeFunc == null)
                houseRangeFunc = new Func<int, int[]>(HouseRange);
            GlobalState.ReportCache.sdu[s] = Enumerable.Range(0, 13).Select<int, int[]>(houseRangeFunc).ToArray();
            bool flag1 = false;
            string str1 = "";
            byte[] numArray8 = new byte[2];
            // This covers each ordered pair of distinct planets. The pair counts once per chart if
            // there is an aspect match, a shared sign, or a FillPairs sign for index2 equal to
            // index1's sign. A planet paired with itself is never counted.
            for (int index1 = 1; index1 < 10; ++index1) {
                for (int index2 = 1; index2 < 10; ++index2) {
                    flag1 = false;
                    if (index1 != index2) {
                        if (CalculationHelpers.IsAspectMatch(numArray, index1, index2))
                            flag1 = true;
                        if ((int)numArray[index1] == (int)numArray[index2])
                            flag1 = true;
                        // FillPairs writes into the two-slot numArray8. The count it returns must
                        // not exceed 2, or the read below goes out of range.
                        byte count = CalculationHelpers.FillPairs((byte)index2, ref numArray8);
                        for (byte index3 = 0; index3 < count; ++index3) {
                            if ((int)numArray8[(int)index3] == (int)numArray[index1])
                                flag1 = true;
                        }
                    }
                    if (flag1)
                        ++GlobalState.ReportCache.sdt[s][index1][index2];
                }
            }
            string[] strArray1 = null;
            // A planet links to a house if any one of three lists names it: FindMatchingPositions,
            // the "h" match list, or GetRulingLord for the house counted from the slot-0 sign.
            // Each list entry must be integer text. A link counts once per chart, however many
            // lists name the planet.
            for (byte index1 = 1; index1 < 13; ++index1) {
                for (int index2 = 1; index2 < 10; ++index2) {
                    flag1 = false;
                    str1 = CalculationHelpers.FindMatchingPositions(numArray, index1);
                    string[] strArray2 = str1.Split(new char[1] { ',' });
                    strArray1 = strArray2;
                    for (int index3 = 0; index3 < strArray2.Length; ++index3) {
                        if (index2 == Convert.ToInt32(strArray2[index3]))
                            flag1 = true;
                    }
                    str1 = CalculationHelpers.BuildMatchList(numArray, index1, "h");
                    string[] strArray3 = str1.Split(new char[1] { ',' });
                    strArray1 = strArray3;
                    for (int index3 = 0; index3 < strArray3.Length; ++index3) {
                        if (index2 == Convert.ToInt32(strArray3[index3]))
                            flag1 = true;
                    }
                    str1 = CalculationHelpers.GetRulingLord(numArray[0], index1);
                    string[] strArray4 = str1.Split(new char[1] { ',' });
                    strArray1 = strArray4;
                    for (int index3 = 0; index3 < strArray4.Length; ++index3) {
                        if (index2 == Convert.ToInt32(strArray4[index3]))
                            flag1 = true;
                    }
                    if (flag1)
                        ++GlobalState.ReportCache.sdu[s][(int)index1][index2];
                }
            }
            // ActiveSet is cleared after each chart, so no later caller sees a row's SetClass left
            // behind.
            GlobalFunction.ActiveSet = null;
        }
        // rys and ryr are raised, and every other flag here is lowered, including ryu.
        // BuildPlanetPositions is what raises ryu, so ryu reads false after this call until that
        // method runs again.
        GlobalState.ReportCache.rys = true;
        GlobalState.ReportCache.ryt = false;
        GlobalState.ReportCache.ryu = false;
        GlobalState.ReportCache.ryr = true;
        GlobalState.ReportCache.ryv = false;
        GlobalState.ReportCache.ryw = false;
        GlobalState.ReportCache.ryx = false;
        GlobalState.ReportCache.ryy = false;
        GlobalState.ReportCache.ryz = false;
        GlobalState.ReportCache.rza = false;
        GlobalState.ReportCache.rzb = false;
        GlobalState.ReportCache.rzc = false;
        GlobalState.ReportCache.rzd = false;
        GlobalState.ReportCache.rze = false;
        GlobalState.ReportCache.rzf = false;
        GlobalState.ReportCache.rzh = false;
        GlobalState.ReportCache.rzg = false;
        GlobalState.ReportCache.rzi = false;
        GlobalState.ReportCache.IsTransitOverHouseLordFilled = false;
        GlobalState.ReportCache.IsTransitOverPlanetFilled = false;
        GlobalState.ReportCache.IsTransitOverSignFilled = false;
        GlobalState.ReportCache.IsTransitOverHouseFilled = false;
    }

    /// <summary>
    /// Tallies, for each subgroup, how far one planet's sign sits from another's. PrimaryCounters is keyed by
    /// chart-relative house and SecondaryCounters by raw sign. Index [..][..][0] of either table is an all-signs
    /// total for the same pair.
    /// </summary>
    public void BuildGroupCounters() {
        // Each subgroup gets a table indexed as [planet 0..7][house or sign 1..12, with 0 as the
        // total][other planet 0..8][distance 0..11]. Any earlier counts are discarded.
        for (int index = 0; index < GlobalState.ReportCache.SubGroupNameCount; ++index) {
            // Index 0..SubGroupNameCount-1 must cover every SubGroupNo - 1 in SubGroupNumbers, or the counts go out of
            // range.
            GlobalState.ReportCache.PrimaryCounters[index] = new int[8][][][];
            GlobalState.ReportCache.SecondaryCounters[index] = new int[8][][][];
            for (int planet = 0; planet < 8; ++planet) {
                GlobalState.ReportCache.PrimaryCounters[index][planet] = new int[13][][];
                GlobalState.ReportCache.SecondaryCounters[index][planet] = new int[13][][];
                for (int sign = 0; sign < 13; ++sign) {
                    GlobalState.ReportCache.PrimaryCounters[index][planet][sign] = new int[9][];
                    GlobalState.ReportCache.SecondaryCounters[index][planet][sign] = new int[9][];
                    for (int other = 0; other < 9; ++other) {
                        GlobalState.ReportCache.PrimaryCounters[index][planet][sign][other] = new int[12];
                        GlobalState.ReportCache.SecondaryCounters[index][planet][sign][other] = new int[12];
                    }
                }
            }
        }
        // Every row is processed here, unlike the first b rows used by the other two builders.
        for (int index = 0; index < GlobalState.ReportCache.ResearchRecords.Rows.Count; ++index) {
            // The fields used are 0 (sex), 1 (date), 2 (time), 6 (latitude), 7 (longitude), 8
            // (zone) and 9 (a one-character TCor code). A row with fewer than 10 fields throws.
            string[] strArray = GlobalState.ReportCache.ResearchRecords.Rows[index]["SubDirDetail"].ToString().Split(new char[1] { ',' });
            byte[] numArray1 = new byte[13];
            byte[] numArray2 = new byte[13];
            byte[] numArray3 = new byte[13];
            VarshPhal varshPhal = new VarshPhal();
            DallaRa.LeoChart leoChart = new DallaRa.LeoChart();
            SetClass setClass = new SetClass();
            DallaRa.DtType dob = new DallaRa.DtType();
            dob.StrToDtType(strArray[1]);
            setClass.DOB = dob;
            DallaRa.TmType tob = new DallaRa.TmType();
            // An empty birth time is replaced with noon before it is parsed.
            if (strArray[2] == "")
                strArray[2] = "12:00:00";
            tob.StrToTmType(strArray[2]);
            setClass.TOB = tob;
            LatLongType latitude = new LatLongType();
            latitude.StrToLatLongType(strArray[6]);
            setClass.Latitude = latitude;
            LatLongType longitude = new LatLongType();
            longitude.StrToLatLongType(strArray[7]);
            setClass.Longitude = longitude;
            LatLongType zone = new LatLongType();
            zone.StrToLatLongType(strArray[8]);
            setClass.Zone = zone;
            setClass.TCorString = strArray[9];
            // Convert.ToChar needs a string of exactly one character, so a longer or empty field 9
            // throws here.
            setClass.TCor = GlobalFunction.GetTCorValFromIndex(GlobalFunction.GetTCorListIndex(Convert.ToChar(setClass.TCorString)));
            GlobalFunction.ActiveSet = null;
            // ShowChart and the cache delegates read the chart from ActiveSet. It has to hold this
            // row's SetClass, with degrees, Rasi and Nakshatra filled, before ShowChart is called.
            GlobalFunction.ActiveSet = setClass;
            GlobalFunction.ActiveSet.Sex = Convert.ToByte(strArray[0]);
            GlobalFunction.ActiveSet.PlanetDegree = this.ParseDegreeValues(GlobalState.ReportCache.DegreeMode, GlobalState.ReportCache.ResearchRecords.Rows[index]["PlanetDegree"].ToString(), GlobalState.ReportCache.ResearchRecords.Rows[index]["HelioDegree"].ToString());
            if (degreeToRasiCacheFunc == null)
                degreeToRasiCacheFunc = new Func<double, byte>(DegreeToRasiCache);
            GlobalFunction.ActiveSet.Rasi = GlobalFunction.ActiveSet.PlanetDegree.Select<double, byte>(degreeToRasiCacheFunc).ToArray();
            if (degreeToNakshatraCacheFunc == null)
                degreeToNakshatraCacheFunc = new Func<double, byte>(DegreeToNakshatraCache);
            GlobalFunction.ActiveSet.Nakshatra = GlobalFunction.ActiveSet.PlanetDegree.Select<double, byte>(degreeToNakshatraCacheFunc).ToArray();
            numArray1 = GlobalFunction.ActiveSet.Rasi;
            // numArray1 is replaced by the signs ShowChart returns, and those are the values
            // mapped into RecordSigns.
            leoChart.ShowChart(GlobalState.ReportCache.ChartTypeToken, out numArray1, out numArray2, out numArray3, ref varshPhal);
            GlobalFunction.ActiveSet = null;
            if (signToSignFunc == null)
                signToSignFunc = new Func<byte, byte>(SignToSign);
            GlobalState.ReportCache.RecordSigns[index] = numArray1.Select<byte, byte>(signToSignFunc).ToArray();
            int num1 = 0;
            byte[] numArray5 = new byte[13];
            numArray5[0] = (byte)1;
            GlobalState.ReportCache.RecordHouseLords[index] = new byte[13];
            // numArray5[house] is each slot's house counted from the slot-0 sign, with slot 0
            // fixed at house 1. RecordHouseLords[house] is the lord of the sign that number of
            // houses on; for RecordSigns[index][0] = 4 and house 1, that sign is (4 + 1 - 2) % 12
            // + 1 = 4.
            for (int house = 1; house <= 12; ++house) {
                numArray5[house] = (byte)CalculationHelpers.ModuloOneBased((int)GlobalState.ReportCache.RecordSigns[index][house] - (int)GlobalState.ReportCache.RecordSigns[index][0], 12);
                GlobalState.ReportCache.RecordHouseLords[index][house] = Astronomy.RLord(Convert.ToByte(CalculationHelpers.FloorRemainderFloat((int)GlobalState.ReportCache.RecordSigns[index][0] + house - 2, 12f) + 1f));
            }
            // This covers unordered pairs of slots 1..8 only, so slot 0 never appears in
            // PrimaryCounters.
            for (int planet1 = 1; planet1 < 8; ++planet1) {
                for (int planet2 = planet1 + 1; planet2 < 9; ++planet2) {
                    // num1 is the distance in houses from planet1 to planet2, and it indexes the
                    // 12-slot innermost array. ModuloOneBased must therefore return 1..12, giving
                    // 0..11 here.
                    num1 = CalculationHelpers.ModuloOneBased((int)numArray5[planet2] - (int)numArray5[planet1], 12) - 1;
                    for (int group = 0; group < GlobalState.ReportCache.SubGroupNumbers.Count; ++group) {
                        // The subgroup number minus 1 selects the table. A count goes under
                        // planet1's house and again under slot 0, so slot 0 totals the pair over
                        // all houses.
                        if (Convert.ToInt32(GlobalState.ReportCache.ResearchRecords.Rows[index]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[group])) {
                            ++GlobalState.ReportCache.PrimaryCounters[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[group]) - 1][planet1][(int)numArray5[planet1]][planet2][num1];
                            ++GlobalState.ReportCache.PrimaryCounters[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[group]) - 1][planet1][0][planet2][num1];
                        }
                        // A chart whose group is listed in SubGroupNumbers is counted again under every group
                        // named "All". Such a row is counted once more if its own group number
                        // also matches.
                        if (GlobalState.ReportCache.SubGroupNames[group].ToString() == "All" && GlobalState.ReportCache.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.ReportCache.ResearchRecords.Rows[index]["SubGroupNo"]))) {
                            ++GlobalState.ReportCache.PrimaryCounters[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[group]) - 1][planet1][(int)numArray5[planet1]][planet2][num1];
                            ++GlobalState.ReportCache.PrimaryCounters[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[group]) - 1][planet1][0][planet2][num1];
                        }
                    }
                }
            }
            int num2 = 0;
            int num3 = 0;
            // Unlike the house table, this one starts at slot 0, so pairs that include slot 0 are
            // counted by raw sign.
            for (int planet1 = 0; planet1 < 8; ++planet1) {
                for (int planet2 = planet1 + 1; planet2 < 9; ++planet2) {
                    // num3 is planet1's raw sign, and it is stored at num3 + 1. RecordSigns values
                    // must therefore be 0..11 to land in slots 1..12 and leave slot 0 as the
                    // total.
                    num3 = (int)GlobalState.ReportCache.RecordSigns[index][planet1];
                    num2 = CalculationHelpers.ModuloOneBased((int)GlobalState.ReportCache.RecordSigns[index][planet2] - (int)GlobalState.ReportCache.RecordSigns[index][planet1], 12) - 1;
                    for (int group = 0; group < GlobalState.ReportCache.SubGroupNumbers.Count; ++group) {
                        if (Convert.ToInt32(GlobalState.ReportCache.ResearchRecords.Rows[index]["SubGroupNo"]) == Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[group])) {
                            ++GlobalState.ReportCache.SecondaryCounters[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[group]) - 1][planet1][num3 + 1][planet2][num2];
                            ++GlobalState.ReportCache.SecondaryCounters[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[group]) - 1][planet1][0][planet2][num2];
                        }
                        if (GlobalState.ReportCache.SubGroupNames[group].ToString() == "All" && GlobalState.ReportCache.SubGroupNumbers.Contains(Convert.ToInt32(GlobalState.ReportCache.ResearchRecords.Rows[index]["SubGroupNo"]))) {
                            ++GlobalState.ReportCache.SecondaryCounters[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[group]) - 1][planet1][num3 + 1][planet2][num2];
                            ++GlobalState.ReportCache.SecondaryCounters[Convert.ToInt32(GlobalState.ReportCache.SubGroupNumbers[group]) - 1][planet1][0][planet2][num2];
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds transit positions for each chart: the event date named by the EventColumnName column, or today
    /// when EventColumnName is empty.
    /// </summary>
    public void BuildPlanetPositions(int b, int e, DataTable p) {
        // CacheFirstTable runs first. The loop then covers the first b rows, so b must not exceed
        // the row count.
        this.CacheFirstTable(p);
        GlobalState.ReportCache.TransitPlanetDegrees = new double[b][];
        GlobalState.ReportCache.TransitSigns = new byte[b][];
        GlobalState.ReportCache.TransitNakshatras = new byte[b][];
        GlobalState.ReportCache.TransitNakshatraLords = new byte[b][];
        GlobalState.ReportCache.sea = new byte[b][];
        GlobalState.ReportCache.TransitHouseLords = new byte[b][];
        GlobalState.ReportCache.sec = new double[b][];
        GlobalState.ReportCache.sed = new int[10];
        GlobalState.ReportCache.see = new double[b];
        GlobalState.ReportCache.sef = new int[b][];
        GlobalState.ReportCache.seg = new int[10][];
        GlobalState.ReportCache.seh = new double[b];
        GlobalState.ReportCache.sei = new int[b][];
        GlobalState.ReportCache.sej = new int[10][][];
        GlobalState.ReportCache.sek = new double[b];
        GlobalState.ReportCache.sel = new int[b][];
        for (int Nadi = 0; Nadi < b; ++Nadi) {
            string[] strArray = GlobalState.ReportCache.ResearchRecords.Rows[Nadi]["SubDirDetail"].ToString().Split(new char[1] { ',' });
            SetClass setClass = new SetClass();
            LatLongType latitude = new LatLongType();
            latitude.StrToLatLongType(strArray[6]);
            LatLongType longitude = new LatLongType();
            longitude.StrToLatLongType(strArray[7]);
            LatLongType zone = new LatLongType();
            zone.StrToLatLongType(strArray[8]);
            DallaRa.DtType StrToDtType = new DallaRa.DtType();
            // Today's date is used as the transit date only when no event column is set.
            string s = DateTime.Now.ToString("dd/MM/yyyy");
            if (GlobalState.ReportCache.EventColumnName != "") {
                StrToDtType.StrToDtType(GlobalState.ReportCache.ResearchRecords.Rows[Nadi][GlobalState.ReportCache.EventColumnName].ToString());
            }
            else {
                StrToDtType.StrToDtType(s);
            }
            setClass.DOB = StrToDtType;
            DallaRa.TmType StrToTmType = new DallaRa.TmType();
            // Every transit is taken at a fixed time of 23:00:00 on the chosen date.
            StrToTmType.StrToTmType("23:00:00");
            setClass.TOB = StrToTmType;
            setClass.Latitude = latitude;
            setClass.Longitude = longitude;
            setClass.Zone = zone;
            setClass.TCorString = strArray[9];
            setClass.TCor = GlobalFunction.GetTCorValFromIndex(GlobalFunction.GetTCorListIndex(Convert.ToChar(setClass.TCorString)));
            Astronomy astronomy = new Astronomy();
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = setClass;
            // The flag is cleared before SetAstroData runs against this SetClass. The Days and
            // CalcPlnDegreeSayan calls below use the same astronomy instance.
            GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            astronomy.SetAstroData();
            string PlanetDegree = "";
            string HelioDegree = "";
            // With no event column, positions are computed live. Otherwise they come from the
            // matching PD_ and PDHelio_ columns, whose names are formed by replacing "Ev_" in EventColumnName.
            if (GlobalState.ReportCache.EventColumnName == "") {
                double[] V = new double[4];
                double days = astronomy.Days(setClass.DOB, setClass.TOB);
                V = astronomy.CalcPlnDegreeSayan(days, 3);
                // The computed degrees are joined with commas, so ParseDegreeValues receives the
                // same text form that the stored PD_ and PDHelio_ columns hold.
                PlanetDegree = string.Join<double>(",", V);
                V = astronomy.CalcPlnDegreeSayan(days, 2);
                HelioDegree = string.Join<double>(",", V);
                GlobalState.ReportCache.TransitPlanetDegrees[Nadi] = this.ParseDegreeValues(GlobalState.ReportCache.DegreeMode, PlanetDegree, HelioDegree);
            }
            else {
                // Replace changes every "Ev_" in the name; for example, "Ev_2" reads from columns
                // "PD_2" and "PDHelio_2". Both columns must exist in ResearchRecords, or the row
                // lookup throws.
                PlanetDegree = GlobalState.ReportCache.ResearchRecords.Rows[Nadi][GlobalState.ReportCache.EventColumnName.Replace("Ev_", "PD_")].ToString();
                HelioDegree = GlobalState.ReportCache.ResearchRecords.Rows[Nadi][GlobalState.ReportCache.EventColumnName.Replace("Ev_", "PDHelio_")].ToString();
                GlobalState.ReportCache.TransitPlanetDegrees[Nadi] = this.ParseDegreeValues(GlobalState.ReportCache.DegreeMode, PlanetDegree, HelioDegree);
            }
            GlobalFunction.ActiveSet = null;
            GlobalState.ReportCache.TransitSigns[Nadi] = new byte[13];
            GlobalState.ReportCache.TransitNakshatras[Nadi] = new byte[13];
            GlobalState.ReportCache.TransitNakshatraLords[Nadi] = new byte[13];
            for (int index = 0; index < 13; ++index) {
                // TransitSigns uses 0-based signs (0..11) and TransitNakshatras uses 0-based nakshatras (0..26), unlike
                // the 1-based numbers in BuildChartStrengths.
                GlobalState.ReportCache.TransitSigns[Nadi][index] = (byte)Math.Floor(GlobalState.ReportCache.TransitPlanetDegrees[Nadi][index] / 30.0);
                GlobalState.ReportCache.TransitNakshatras[Nadi][index] = (byte)Math.Floor(GlobalState.ReportCache.TransitPlanetDegrees[Nadi][index] * 3.0 / 40.0);
                // This is the same nakshatra-to-lord folding as in BuildChartStrengths. For 250°,
                // 250 * 3 / 40 = 18.75, so TransitNakshatras gets 18, num1 is 19, and the lord
                // index is 18 % 9 + 1 = 1. Slots 0, 10, 11 and 12 end as 0.
                byte num1 = (byte)(Math.Floor(GlobalState.ReportCache.TransitPlanetDegrees[Nadi][index] * 3.0 / 40.0) + 1.0);
                GlobalState.ReportCache.TransitNakshatraLords[Nadi][index] = Astronomy.nLord((int)CalculationHelpers.FloorRemainderFloat((int)num1 - 1, 9f) + 1);
                GlobalState.ReportCache.TransitNakshatraLords[Nadi][0] = (byte)0;
                GlobalState.ReportCache.TransitNakshatraLords[Nadi][10] = (byte)0;
                GlobalState.ReportCache.TransitNakshatraLords[Nadi][11] = (byte)0;
                GlobalState.ReportCache.TransitNakshatraLords[Nadi][12] = (byte)0;
            }
            GlobalState.ReportCache.TransitHouseLords[Nadi] = new byte[13];
            sbyte num2 = Convert.ToSByte(Math.Truncate(GlobalState.ReportCache.TransitPlanetDegrees[Nadi][0] / 30.0));
            // Lord of each house counted from the transit slot-0 sign. For example, num2 = 4 (sign
            // 5) and house 1 give sign 5.
            for (int index = 1; index <= 12; ++index)
                GlobalState.ReportCache.TransitHouseLords[Nadi][index] = Astronomy.RLord(Convert.ToByte(CalculationHelpers.FloorRemainderFloat((int)num2 + index - 1, 12f) + 1f));
        }
        // Only ryu is raised here. BuildChartStrengths lowers it again when it runs.
        GlobalState.ReportCache.ryu = true;
    }
}

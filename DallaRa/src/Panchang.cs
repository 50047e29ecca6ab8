/*
 * Computes a Hindu lunar-calendar day (tithi, nakshatra, yoga, karana, Moon sign, month, paksha,
 * era years, weekday) from Sun and Moon longitudes. It also builds sidereal-time, midheaven and
 * ascendant tables, and lists sunrise/sunset and moonrise/moonset for runs of days.
 * CalcPanchangAtSunrise and CallPanchang1 classify the degrees into 1-based indices kept in
 * instance fields, then ask CalculateTransit when each element ends. The end times go into static
 * fields, so every instance shares them. CallPanchangCalc reads those fields, recomputing only
 * when the active chart's Sun or Moon degree has changed. Most methods catch and discard every
 * exception, so outputs can come back partly filled or at their defaults.
 */
using System;
using System.Data;

namespace DallaRa
{
    public partial class Panchang
    {
        /// <summary>
        /// Sun longitude in degrees. Every calculation here overwrites it, CalculateTransit
        /// included, so it holds the last instant evaluated rather than sunrise.
        /// </summary>
        public double SunDeg;
        /// <summary>
        /// Moon longitude in degrees, overwritten in the same way as SunDeg.
        /// </summary>
        public double MonDeg;
        public double AscDeg;

        /// <summary>
        /// Sunrise and next sunrise are day numbers in the units Astronomy.SunRise takes and
        /// returns. lastSunDegree and lastMoonDegree record the chart degrees last used, so
        /// CallPanchangCalc can skip a recomputation.
        /// </summary>
        internal double sunRiseTime; internal double nextSunRiseTime; internal double lastSunDegree; internal double lastMoonDegree;
        public double MyDaysBkp;
        /// <summary>
        /// Indices taken from the chart's own degrees (ActiveSet.PlanetDegree). chartTithi runs
        /// 1..15 within its paksha, nakshatra and yoga run 1..27, and karana runs 1..11.
        /// </summary>
        internal Int16 chartTithi; internal Int16 chartNakshatra; internal Int16 chartYoga; internal Int16 chartKarana;
        /// <summary>
        /// Same indices as the chart fields, computed from the degrees at sunrise.
        /// </summary>
        internal Int16 sunriseTithi; internal Int16 sunriseNakshatra; internal Int16 sunriseYoga; internal Int16 sunriseKarana;
        /// <summary>
        /// First holds the karana that follows the sunrise karana. CallPanchang1 later overwrites
        /// it with the karana in force at the next sunrise.
        /// </summary>
        internal Int16 nextKarana;

        /// <summary>
        /// Static, so every Panchang instance reads and overwrites the same end times.
        /// </summary>
        internal static double rasiEndTime; internal static double yogaEndTime; internal static double nakshatraEndTime;
        internal static double karanaEndTime; internal static double nextKaranaEndTime; internal static double tithiEndTime;
        /// <summary>
        /// Ghati values are (end − sunrise) in days × 60, so an end 0.25 day after sunrise gives
        /// 15.
        /// </summary>
        internal static double tithiEndGhati; internal static double nakshatraEndGhati; internal static double yogaEndGhati;
        internal static double karanaEndGhati;

        public UInt16 TrDaysToAdd;
        /// <summary>
        /// When 1, the next CalculateTransit starts its counter at 1, so it skips the forward-only
        /// first step. CalculateTransit resets it to 0 as soon as it reads it.
        /// </summary>
        internal UInt16 transitRestartFlag;

        /// <summary>
        /// shakaYear is always samvatYear − 135. moonRasi is the Moon's sign, 1..12.
        /// </summary>
        internal int samvatYear; internal int shakaYear; internal int moonRasi; internal int spareInt1; internal int spareInt2;
        /// <summary>
        /// adhikMasaFlag is 1 when the previous new moon has the Sun in the same sign. paksha is 1
        /// or 2, masa is 1..12 and weekDay is 0..6.
        /// </summary>
        internal Int16 adhikMasaFlag; internal Int16 paksha; internal Int16 masa; internal Int16 weekDay;
        internal Int16 spareShort1; internal Int16 spareShort2;
        /// <summary>
        /// With gPackageType 8 and calcMode 3, CalculateTransit refreshes both Sun and Moon on
        /// every step, whatever the Pno.
        /// </summary>
        internal byte calcMode;

        public SByte HrNextSet = 0;
        /// <summary>
        /// Step in minutes between rows of the midheaven and ascendant tables. The default 10 adds
        /// 1/6 hour of sidereal time per row.
        /// </summary>
        public SByte MinNextSet = 10;
        public bool HrMinNextSetFlag = false;
        /// <summary>
        /// Sidereal time, in hours, of the first table row. CallAscTable writes its last row's time
        /// back here.
        /// </summary>
        public double SidTmBack = 0;

        public DtType bakDOB = new DtType();
        public TmType bakTOB = new TmType();
        public TmType PanchtxtTime = new TmType();
        public TmType TOBForRetro = new TmType();
        int spareInt3;
        int spareInt4;
        int spareInt5;
        int spareInt6;
        int spareInt7;
        int spareInt8;
        int spareInt9;
        double spareDouble1;
        int spareInt10;
        byte spareByte1;
        byte spareByte2;
        byte spareByte3;
        byte spareByte4;
        byte spareByte5;
        byte spareByte6;
        byte spareByte7;
        byte spareByte8;
        double spareDouble2;
        byte spareByte9;
        byte spareByte10;
        byte spareByte11;
        byte spareByte12;
        byte spareByte13;
        byte spareByte14;
        double[] spareArray1 = new double[2];
        double[] spareArray2 = new double[3];
        double[] spareArray3 = new double[3];
        double[] spareArray4 = new double[2];
        double[] spareArray5 = new double[4];
        double[] spareArray6 = new double[3];
        double[] spareArray7 = new double[2];

        public bool FillSubEventFlag = false;
        int spareInt11;
        double spareDouble3;
        DataTable spareTable1;
        public DataTable DTBinaryFile = null;
        DataTable spareTable2;
        string[] spareStrings1;
        string[] spareStrings2;
        string[] spareStrings3;
        string[] spareStrings4;
        string[] spareStrings5;
        AccessingBinaryFile binaryFile;
        DataTable spareTable3;
        string spareText1 = String.Empty;

        byte spareByte15;
        double spareDouble4;
        string spareText2 = String.Empty;
        string spareText3 = String.Empty;
        string spareText4 = String.Empty;

        public Panchang()
        {
            // The table gets four typed columns here: Degree as double, and SignIndex, Retro and
            // DSign as int.
            DTBinaryFile = new DataTable();
            DTBinaryFile.Columns.AddRange(new DataColumn[] { new DataColumn("Degree", typeof(double)), new DataColumn("SignIndex", typeof(int)), new DataColumn("Retro", typeof(int)), new DataColumn("DSign", typeof(int)) });
        }
        internal static DtType spareDate1 = new DtType();
        internal static DtType spareDate2 = new DtType();

        /// <summary>
        /// Fills the chart and sunrise indices, the month, paksha, era years, weekday and the five
        /// static end times. The chart indices come from the active set's Sun and Moon degrees.
        /// Everything else is recomputed at the sunrise of ActiveSet.DayNum.
        /// </summary>
        internal void CalcPanchangAtSunrise(DtType d)
        {
            try
            {
                Astronomy np = new Astronomy();
                double cal1, cal2, cal3;
                double dur, dhr; short tith, naks, paks, ysns;
                TmType TmTemp = new TmType();
                TmTemp.Hour = 12;
                TmTemp.Minute = 0;
                TmTemp.Second = 0;

                SunDeg = GlobalFunction.ActiveSet.PlanetDegree[1]; MonDeg = GlobalFunction.ActiveSet.PlanetDegree[2];
                // Recording these first means CallPanchangCalc treats this chart as done even if a
                // later step throws.
                lastSunDegree = SunDeg; lastMoonDegree = MonDeg;

                // The tithi index is 0..29, from Moon−Sun elongation in 12° steps. For example,
                // Moon 100° and Sun 40° give 60/12 = 5, so chartTithi = 5 % 15 + 1 = 6.
                tith = (short)System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 12);
                // Moon longitude × 3/40 splits the circle into 27 parts of 13°20′. For example,
                // Moon 100° gives 7.5, floored to 7.
                naks = (short)System.Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3.0 / 40.0);
                // paks holds the yoga index, 0..26, taken from the Sun+Moon sum split the same
                // way.
                paks = (short)System.Math.Floor(Astronomy.Modulo(MonDeg + SunDeg, 360) * 3.0 / 40.0);
                // Half-tithi index 0..59, in 6° steps of elongation.
                ysns = (short)System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 6.0);
                // Takes no modulo, so the sign is 1..12 only when MonDeg lies in [0, 360).
                moonRasi = (short)System.Math.Floor(MonDeg / 30) + 1;

                chartTithi = (short)((tith % 15) + 1); chartNakshatra = (short)(naks + 1); chartYoga = (short)(paks + 1);
                // Maps the 60 half-tithi slots to karana numbers. Slot 0 becomes 10, slots 57..59
                // become 7..9, and slots 1..56 cycle 0..6. After the +1: slot 8 gives 1, slot 59
                // gives 10 and slot 0 gives 11.
                if (ysns == 0) ysns = 10; else if (ysns > 56) ysns = (short)(ysns - 50); else ysns = (short)((ysns - 1) % 7);

                chartKarana = (short)(ysns + 1);

                // The same Lmt1 value and OptSunRise = false are set before each sunrise search in
                // this class.
                GlobalFunction.Lmt1 = 10964; GlobalFunction.ActiveSet.OptSunRise = false;
                sunRiseTime = np.SunRise(GlobalFunction.ActiveSet.DayNum);

                TmTemp.NumToTimeType(sunRiseTime);
                // The next sunrise is asked for 1.5 days past this one. CallPanchang1 uses it as
                // the end of the reporting day.
                nextSunRiseTime = np.SunRise(sunRiseTime + 1.5);

                SunDeg = np.CalcDegreePanchang(1, sunRiseTime);
                MonDeg = np.CalcDegreePanchang(2, sunRiseTime);
                tith = (short)System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 12);
                naks = (short)System.Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3.0 / 40.0);
                paks = (short)System.Math.Floor(Astronomy.Modulo(MonDeg + SunDeg, 360) * 3.0 / 40.0);
                ysns = (short)System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 6.0);
                sunriseTithi = (short)((tith % 15) + 1); sunriseNakshatra = (short)(naks + 1); sunriseYoga = (short)(paks + 1);

                if (ysns == 0) ysns = 10; else if (ysns > 56) ysns = (short)(ysns - 50); else ysns = (short)((ysns - 1) % 7);

                sunriseKarana = (short)(ysns + 1);

                // ysns was overwritten by the karana mapping, so the raw 0..59 slot is taken
                // again. It sets the karana end target further down.
                ysns = (short)System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 6);
                // dur is the elongation folded to (−180, 180]. Past full moon it becomes negative,
                // so the first step moves forward to the coming new moon instead of back to the
                // last one.
                dur = Astronomy.Modulo(MonDeg - SunDeg, 360);
                if (dur > 180) dur = dur - 360;
                cal1 = sunRiseTime;
                // Secant-style search for the nearest new moon. Each step moves by elongation ×
                // 29.5/360 days, e.g. 90° gives 7.375 days, and at most 10 steps run, stopping
                // once |elongation| < 0.0001°.
                for (short q11 = 1; q11 <= 10; q11++)
                {
                    cal1 = cal1 - ((dur * 29.5) / 360);
                    SunDeg = np.CalcDegreePanchang(1, cal1); MonDeg = np.CalcDegreePanchang(2, cal1);
                    dur = MonDeg - SunDeg;
                    if (dur > 180) dur = dur - 360;
                    else if (dur < -180) dur = dur + 360;
                    if (System.Math.Abs(dur) < 0.0001)
                    {
                        break;
                    }
                }
                // dur is reused as the Sun's sign, 0..11, at that new moon, and dhr as its degrees
                // into that sign.
                dur = System.Math.Floor(SunDeg / 30);
                adhikMasaFlag = 0; dhr = SunDeg - (dur * 30);
                // The previous new moon is checked only when the Sun is more than 27° into its
                // sign; otherwise adhikMasaFlag stays 0.
                if (dhr > 27)
                {
                    // Starting with 360 makes the first step a full 29.5 days back from the new
                    // moon just found, landing near the previous one before refining.
                    cal2 = 360;
                    for (short q11 = 1; q11 <= 10; q11++)
                    {
                        cal1 = cal1 - ((cal2 * 29.5) / 360);
                        SunDeg = np.CalcDegreePanchang(1, cal1); MonDeg = np.CalcDegreePanchang(2, cal1);
                        cal2 = MonDeg - SunDeg;
                        if (cal2 > 180) cal2 = cal2 - 360;
                        else if (cal2 < -180) cal2 = cal2 + 360;
                        if (System.Math.Abs(cal2) < 0.0001)
                        {
                            break;
                        }
                    }
                    cal2 = System.Math.Floor(SunDeg / 30);
                    // If both new moons have the Sun in the same sign, the month is flagged.
                    if (dur == cal2) adhikMasaFlag = 1;
                }
                // tith 0..14 gives 0 and 15..29 gives 1. Both paksha and masa get their +1 after
                // CallForSamvat.
                paksha = (short)(System.Math.Floor(((double)tith) / 15));
                // The month is the sign after the Sun's sign at the new moon. For example, sign 11
                // gives 0, which becomes masa 1 after the later +1.
                masa = (short)((dur + 1) % 12);
                CallForSamvat(d, out samvatYear);

                masa = (short)(masa + 1);
                paksha = (short)(paksha + 1);
                // For example, samvatYear 2080 gives 1945.
                shakaYear = samvatYear - 135;

                // dZone/360 turns the zone, in degrees, into days (15° = 1 hour = 1/24 day). The
                // result is 0..6.
                weekDay = (short)(Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360 - 1, 7));

                // Every end search starts at sunrise; the rasi search starts 0.00001 day earlier.
                tithiEndTime = sunRiseTime; nakshatraEndTime = sunRiseTime; yogaEndTime = sunRiseTime; karanaEndTime = sunRiseTime; rasiEndTime = sunRiseTime - 1E-05;

                // Target is the start of the next tithi on the elongation (Pno 3). tith 29 wraps
                // to 0, i.e. 0° elongation.
                cal3 = Astronomy.Modulo(tith + 1, 30);
                cal1 = CalculateTransit(tithiEndTime, cal3 * 12, 3, 1);
                tithiEndTime = BdltoDou(ref cal1);
                AscdeltoDou(ref tithiEndTime);
                // Uses cal1 as BdltoDou left it through the ref, not tithiEndTime after
                // AscdeltoDou.
                tithiEndGhati = (cal1 - sunRiseTime) * 60;


                // Next nakshatra boundary on Moon longitude (Pno 2). naks 26 wraps to 0°.
                cal3 = Astronomy.Modulo(naks + 1, 27);
                cal1 = CalculateTransit(nakshatraEndTime, cal3 * 40 / 3, 2, 1);
                nakshatraEndTime = BdltoDou(ref cal1);
                AscdeltoDou(ref nakshatraEndTime);
                nakshatraEndGhati = (cal1 - sunRiseTime) * 60;


                // Next yoga boundary on the Sun+Moon sum (Pno 4).
                cal3 = Astronomy.Modulo(paks + 1, 27);
                cal1 = CalculateTransit(yogaEndTime, cal3 * 40 / 3, 4, 1);
                yogaEndTime = BdltoDou(ref cal1);
                AscdeltoDou(ref yogaEndTime);
                yogaEndGhati = (cal1 - sunRiseTime) * 60;


                // Next 6° half-tithi boundary on the elongation. No ghati is kept for the rasi end
                // below.
                cal3 = Astronomy.Modulo(ysns + 1, 60);
                cal1 = CalculateTransit(karanaEndTime, cal3 * 6, 3, 1);
                karanaEndTime = BdltoDou(ref cal1);
                AscdeltoDou(ref karanaEndTime);
                karanaEndGhati = (cal1 - sunRiseTime) * 60;

                // moonRasi is 1-based, so moonRasi mod 12 × 30 is the start of the next sign.
                // moonRasi 12 gives 0°.
                cal3 = Astronomy.Modulo(moonRasi, 12);
                cal1 = CalculateTransit(rasiEndTime, cal3 * 30, 2, 1);
                rasiEndTime = BdltoDou(ref cal1);
                AscdeltoDou(ref rasiEndTime);

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Searches for the time a quantity reaches EndDegree. Pno 1 is Sun longitude, 2 Moon
        /// longitude, 3 Moon−Sun elongation and 4 the Sun+Moon sum; Dir 1 searches forward, −1
        /// backward. It returns the time reached, also after an exception, and leaves SunDeg and
        /// MonDeg at that time.
        /// </summary>
        public double CalculateTransit(double MyDateTime, double EndDegree, Int16 Pno, Int16 Dir)
        {
            try
            {
                Astronomy np = new Astronomy();
                double cal3 = 0;
                double myincrement = 0;
                double rate = 0;

                short cd = 0;
                // cd counts passes. Starting it at 1 makes the first pass use the signed short-way
                // correction instead of the forward-only distance.
                if (transitRestartFlag == 1) { cd = 1; transitRestartFlag = 0; }

                SunDeg = np.CalcDegreePanchang(1, MyDateTime);
                if (Pno != 1) MonDeg = np.CalcDegreePanchang(2, MyDateTime);

                // Rates are days per degree: Sun about 0.986°/day, Moon about 13.18°/day,
                // elongation 12.19°/day, sum 14.17°/day. For any other Pno the rate stays 0 and no
                // branch runs. The step is then 0, so the start time comes straight back.
                if (Pno == 1) rate = 1.0145616666666668;
                else if (Pno == 2) rate = 0.075893504166666665;
                else if (Pno == 3) rate = 0.08203055555555555;
                else if (Pno == 4) rate = 0.070555555555555552;

                // At most nine passes.
                for (Int16 i = 1; i < 10; i++)
                {
                    cd = (Int16)(cd + 1);

                    if (Pno == 3)
                    {
                        if (cd >= 2)
                        {
                            // From the second pass on, the remaining distance is folded to ±180°,
                            // so an overshoot is corrected backwards.
                            cal3 = EndDegree - Astronomy.Modulo(MonDeg - SunDeg, 360);
                            if (cal3 > 180)
                                cal3 = cal3 - 360;
                            else if (cal3 < -180)
                                cal3 = 360 + cal3;
                            myincrement = cal3 * rate;
                        }
                        else
                            myincrement = Astronomy.Modulo(EndDegree - Astronomy.Modulo(MonDeg - SunDeg, 360), 360);
                    }
                    else if (Pno == 4)
                    {
                        if (cd >= 2)
                        {
                            cal3 = EndDegree - Astronomy.Modulo(MonDeg + SunDeg, 360);
                            if (cal3 > 180)
                                cal3 = cal3 - 360;
                            else if (cal3 < -180)
                                cal3 = 360 + cal3;
                            myincrement = cal3 * rate;
                        }
                        else
                            myincrement = Astronomy.Modulo(EndDegree - Astronomy.Modulo(MonDeg + SunDeg, 360), 360);
                    }
                    else if (Pno == 2)
                    {
                        if (cd >= 2)
                        {

                            cal3 = EndDegree - MonDeg;
                            if (cal3 > 180)
                                cal3 = cal3 - 360;
                            else if (cal3 < -180)
                                cal3 = 360 + cal3;
                            myincrement = cal3 * rate;
                        }
                        else
                            myincrement = Astronomy.Modulo(EndDegree - MonDeg, 360);
                    }
                    else if (Pno == 1)
                    {
                        if (cd >= 2)
                        {
                            cal3 = EndDegree - SunDeg;
                            if (cal3 > 180)
                                cal3 = cal3 - 360;
                            else if (cal3 < -180)
                                cal3 = 360 + cal3;
                            myincrement = cal3 * rate;
                        }
                        else
                            myincrement = Astronomy.Modulo(EndDegree - SunDeg, 360);
                    }

                    // First-pass step. Forward it is distance × rate; for example, Moon at 100°
                    // aiming at 106.667° steps 6.667 × 0.0759 ≈ 0.506 day. Backward it is (360 −
                    // distance) × rate, negated.
                    if (cd == 1)
                    {
                        if (Dir == -1)
                        {
                            myincrement = ((360 - myincrement) * rate) * -1;
                        }
                        else
                            myincrement = myincrement * rate;
                        // A nonzero Tr360 replaces the first step with a fixed Tr360 degrees in
                        // direction Dir.
                        if (GlobalFunction.ActiveSet.Tr360 != 0)
                        {
                            myincrement = GlobalFunction.ActiveSet.Tr360 * rate * Dir;
                        }
                    }
                    // Converged once a step is at most 0.00001 day.
                    if (System.Math.Abs(myincrement) <= 0.00001) break;
                    else
                    {
                        MyDateTime = MyDateTime + myincrement;
                        // A Moon-only search skips the Sun and a Sun-only search skips the Moon,
                        // unless package type 8 with calcMode 3 is in use.
                        if ((Pno != 2) || (GlobalFunction.gPackageType == 8 && calcMode == 3))
                            SunDeg = np.CalcDegreePanchang(1, MyDateTime);
                        if ((Pno != 1) || (GlobalFunction.gPackageType == 8 && calcMode == 3)) MonDeg = np.CalcDegreePanchang(2, MyDateTime);
                    }
                }
            }
            catch (Exception)
            {
            }
            return MyDateTime;
        }


        /// <summary>
        /// Returns an 18-slot summary. It reuses the fields from CalcPanchangAtSunrise unless the
        /// active set's Sun or Moon degree differs from the last run.
        /// </summary>
        public void CallPanchangCalc(DtType piday, out double[] pPanchangArray)
        {
            // Allocated before the try, so the caller always gets 18 slots, left at zero where a
            // failure cut the filling short.
            pPanchangArray = new double[18];

            try
            {
                if (lastSunDegree != GlobalFunction.ActiveSet.PlanetDegree[1] || lastMoonDegree != GlobalFunction.ActiveSet.PlanetDegree[2])
                    CalcPanchangAtSunrise(piday);

                pPanchangArray[0] = (double)(Math.Abs(samvatYear));
                pPanchangArray[1] = (double)(Math.Abs(shakaYear));
                pPanchangArray[2] = masa - 1;
                pPanchangArray[3] = paksha - 1;
                // The tithi slots 4 and 6 stay 1-based, 1..15; the month, paksha, nakshatra, yoga
                // and karana slots are shifted to 0-based.
                pPanchangArray[4] = sunriseTithi;
                pPanchangArray[5] = tithiEndTime;

                pPanchangArray[6] = chartTithi;
                pPanchangArray[7] = weekDay;
                // Weekday of the chart moment itself rather than of sunrise. TCor, in hours, is
                // divided by 24 to become days.
                pPanchangArray[8] = (short)(Astronomy.Modulo(GlobalFunction.ActiveSet.DayNum + (GlobalFunction.ActiveSet.dZone / 360 - GlobalFunction.ActiveSet.TCor / 24) - 1, 7));

                pPanchangArray[9] = sunriseNakshatra - 1;
                pPanchangArray[10] = nakshatraEndTime;
                pPanchangArray[11] = chartNakshatra - 1;

                pPanchangArray[12] = sunriseYoga - 1;
                pPanchangArray[13] = yogaEndTime;
                pPanchangArray[14] = chartYoga - 1;

                pPanchangArray[15] = sunriseKarana - 1;
                pPanchangArray[16] = karanaEndTime;
                pPanchangArray[17] = chartKarana - 1;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same as the two-output overload, adding the four ghati counts from sunrise for the
        /// tithi, nakshatra, yoga and karana ends.
        /// </summary>
        public void CallPanchangCalc(DtType piday, out double[] pPanchangArray, out double[] pEndingGhati)
        {

            pPanchangArray = new double[18];
            pEndingGhati = new double[4];
            try
            {
                if (lastSunDegree != GlobalFunction.ActiveSet.PlanetDegree[1] || lastMoonDegree != GlobalFunction.ActiveSet.PlanetDegree[2])
                    CalcPanchangAtSunrise(piday);

                pPanchangArray[0] = (double)(Math.Abs(samvatYear));
                pPanchangArray[1] = (double)(Math.Abs(shakaYear));
                pPanchangArray[2] = masa - 1;
                pPanchangArray[3] = paksha - 1;
                pPanchangArray[4] = sunriseTithi;
                pPanchangArray[5] = tithiEndTime;

                pPanchangArray[6] = chartTithi;
                pPanchangArray[7] = weekDay;
                pPanchangArray[8] = (short)(Astronomy.Modulo(GlobalFunction.ActiveSet.DayNum + (GlobalFunction.ActiveSet.dZone / 360 - GlobalFunction.ActiveSet.TCor / 24) - 1, 7));

                pPanchangArray[9] = sunriseNakshatra - 1;
                pPanchangArray[10] = nakshatraEndTime;
                pPanchangArray[11] = chartNakshatra - 1;

                pPanchangArray[12] = sunriseYoga - 1;
                pPanchangArray[13] = yogaEndTime;
                pPanchangArray[14] = chartYoga - 1;

                pPanchangArray[15] = sunriseKarana - 1;
                pPanchangArray[16] = karanaEndTime;
                pPanchangArray[17] = chartKarana - 1;
                pEndingGhati[0] = tithiEndGhati;
                pEndingGhati[1] = nakshatraEndGhati;
                pEndingGhati[2] = yogaEndGhati;
                pEndingGhati[3] = karanaEndGhati;
            }
            catch (Exception)
            {
            }
        }



        /// <summary>
        /// Builds 12 consecutive days of sidereal times, in hours 0..24. Each day gets three
        /// values: at the time-of-birth-stripped day number, 12 hours later, and at the time of
        /// birth. The date strings hold only the day of month.
        /// </summary>
        public void CallSiderialTime(DtType piday, out string[] pDates, out double[] pVal1, out double[] pVal2, out double[] pVal3)
        {
            Astronomy np = new Astronomy();
            double jd, jtr, jtrs;
            TmType t = GlobalFunction.ActiveSet.TOB;
            byte i;

            pDates = new string[12];
            pVal1 = new double[12];
            pVal2 = new double[12];
            pVal3 = new double[12];

            // Lmt1 ends up as 12964 − 2000 = 10964, the same value the sunrise methods set.
            GlobalFunction.Lmt = 12964; GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
            jd = np.Days(piday, t);
            // Removes the time-of-birth value / 24 from the day number, so jtr is the day with
            // that time taken out.
            jtr = jd - (t.StrToDec() / 24);

            jtrs = jtr + 0.5;

            double hourOffset;
            for (i = 0; i < 12; i++)
            {
                pDates[i] = piday.Day.ToString();

                // Local offset in hours: longitude minus zone, in degrees, over 15, plus TCor.
                hourOffset = ((GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15 + GlobalFunction.ActiveSet.TCor);

                // Each extra day adds 24/365.2422 ≈ 0.0657 hour, about 3.94 minutes. The day index
                // is offset by one (i + 1).
                pVal1[i] = Astronomy.Modulo(((jtr + i + 1) / 365.2422) * 24 - 17.401211 + hourOffset, 24);
                hourOffset = 12 + (GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15 + GlobalFunction.ActiveSet.TCor;
                pVal2[i] = Astronomy.Modulo(((jtrs + i + 1) / 365.2422) * 24 - 17.401211 + hourOffset, 24);

                // The third column adds the time of birth back as hours, minutes/60 and
                // seconds/3600.
                hourOffset = t.Hour + t.Minute / 60.0 + t.Second / 3600.0 + (GlobalFunction.ActiveSet.dLongitude - GlobalFunction.ActiveSet.dZone) / 15 + GlobalFunction.ActiveSet.TCor;
                pVal3[i] = Astronomy.Modulo(((jd + i + 1) / 365.2422) * 24 - 17.401211 + hourOffset, 24);

                piday = np.AddDays(piday, 1);
            }
        }

        /// <summary>
        /// Builds 24 rows of sidereal time and the midheaven's sidereal longitude, starting at
        /// SidTmBack and stepping MinNextSet minutes. It never writes SidTmBack back, so repeated
        /// calls start from the same time.
        /// </summary>
        public void CallMidHevenTime(DtType piday, out double[] pSidTime, out double[] pDeg)
        {
            pSidTime = new double[24];
            pDeg = new double[24];


            Astronomy np = new Astronomy();
            double jd, st, radians;
            double siderealtime;

            TmType t = new TmType();

            GlobalFunction.Lmt = 12964; GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;
            jd = np.Days(piday, t);

            st = SidTmBack;

            double gl, gl1, st6;

            for (byte i = 0; i < 2; i++)
            {
                for (int j = 0; j < 12; j++)
                {
                    st = Astronomy.Modulo(st, 24);
                    pSidTime[i * 12 + j] = st;
                    st6 = (double)st * 15.0;
                    // Sidereal hours × 15 gives the right ascension of the meridian in degrees,
                    // then radians.
                    radians = st6 * 0.01745329251994329576923690768489;

                    // gl counts centuries from the day number plus one. gl1 is the obliquity of
                    // the ecliptic from a linear formula in gl.
                    gl = jd / 36525 + 1;
                    gl1 = 23.4522944 - 0.0130125 * gl;
                    // Projects the meridian onto the ecliptic with tan(λ) = tan(RAMC)/cos(ε). For
                    // example, at 8h (120°) this gives atan(−1.888) = −62.1°, which becomes 117.9°
                    // after the correction below.
                    siderealtime = System.Math.Atan(System.Math.Tan(radians) / System.Math.Cos(gl1 * 0.01745329251994329576923690768489)) * 57.2957795130824;

                    // atan only returns −90..90°, so the middle half of the circle is shifted by
                    // 180°.
                    if ((st6 > 90) && (st6 < 270))
                        siderealtime = siderealtime + 180;

                    double cd = 0;
                    // A chosen custom ayanamsa replaces the standard one plus nutation.
                    if (GlobalFunction.OptAyanamsaIndex > 0)
                        cd = np.CalcCustomAyanamsa(jd, GlobalFunction.OptAyanamsaIndex);
                    else
                        cd = np.CalcAyanamsa(jd) + np.CalcNutation(jd);
                    pDeg[i * 12 + j] = Astronomy.Modulo(siderealtime - cd, 360);

                    st += MinNextSet * (1.0 / 60.0);
                }
            }
        }
        /// <summary>
        /// Builds 24 rows of sidereal time and ascendant degree for the active set's latitude,
        /// starting at SidTmBack and stepping MinNextSet minutes. It saves the last row's time in
        /// SidTmBack, so the next call's first row repeats this call's last row.
        /// </summary>
        public void CallAscTable(DtType piday, out double[] pSidTime, out double[] pDeg)
        {
            pSidTime = new double[24];
            pDeg = new double[24];

            Astronomy np = new Astronomy();
            double jd, st;

            TmType t = new TmType();

            GlobalFunction.Lmt = 12964;
            GlobalFunction.Lmt1 = GlobalFunction.Lmt - 2000;

            jd = np.Days(piday, t);

            double glt1, glt2, glt3, glt4, glt5, glt6, glt7;
            st = SidTmBack;

            double gl, gl1, s1, st6;
            for (byte i = 0; i < 2; i++)
            {
                for (int j = 0; j < 12; j++)
                {
                    st = Astronomy.Modulo(st, 24);
                    pSidTime[i * 12 + j] = st;
                    st6 = st * 15;
                    gl = jd / 36525 + 1;
                    gl1 = 23.4522944 - 0.0130125 * gl;
                    s1 = GlobalFunction.ActiveSet.dLatitude * 0.01745329251994329576923690768489;

                    // Works from the meridian's right ascension plus 90°, which runs 90..450° as
                    // the sidereal time runs 0..24 hours.
                    glt1 = st6 + 90;
                    glt2 = System.Math.Atan(System.Math.Tan(glt1 * 0.01745329251994329576923690768489) * System.Math.Cos(gl1 * 0.01745329251994329576923690768489));
                    // The π correction covers only 90° ≤ glt1 < 270°, the half where the atan
                    // result needs it.
                    if ((glt1 >= 90 && glt1 < 270))
                    {
                        glt2 = glt2 + System.Math.PI;
                    }

                    glt3 = System.Math.Sin(glt1 * 0.01745329251994329576923690768489) * System.Math.Sin(gl1 * 0.01745329251994329576923690768489);
                    // atan(x / √(1 − x²)) equals asin(x), so glt4 and glt6 are arcsines.
                    glt4 = System.Math.Atan(glt3 / System.Math.Sqrt(1 - glt3 * glt3));
                    glt5 = System.Math.Sin(gl1 * 0.01745329251994329576923690768489) * System.Math.Cos(glt2);
                    glt6 = System.Math.Atan(glt5 / System.Math.Sqrt(1 - glt5 * glt5));
                    // Latitude s1 enters only here, added to glt6 inside the tangent.
                    glt7 = System.Math.Atan(System.Math.Sin(glt4) * System.Math.Tan(glt6 + s1));
                    double buf = 0;
                    if (GlobalFunction.OptAyanamsaIndex > 0)
                        buf = np.CalcCustomAyanamsa(jd, GlobalFunction.OptAyanamsaIndex);
                    else
                        buf = np.CalcAyanamsa(jd) + np.CalcNutation(jd);
                    // Sums the two angles, converts them to degrees, removes the ayanamsa and
                    // wraps to 0..360.
                    pDeg[i * 12 + j] = Astronomy.Modulo((glt2 + glt7) * 57.2957795130824 - buf, 360);

                    SidTmBack = st;
                    st += MinNextSet * (1.0 / 60.0);

                }
            }
        }

        /// <summary>
        /// Computes a day summary from scratch at the sunrise of piday's noon, independent of the
        /// chart. pVal1 holds 11 indices and pTithi 12 times, 0 meaning the element does not end
        /// before the next sunrise, plus the moonrise and moonset strings. If anything throws
        /// before allocation, the arrays stay null.
        /// </summary>
        public void CallPanchang1(DtType piday, out Int16[] pVal1, out double[] pTithi, out String pMoonRise, out String pMoonSet)
        {
            pVal1 = null;
            pTithi = null;
            pMoonRise = String.Empty;
            pMoonSet = String.Empty;
            try
            {
                Astronomy np = new Astronomy();
                double ss;
                TmType t = GlobalFunction.ActiveSet.TOB;
                short tith;
                short naks, paks, ysns, rasiAtNextSunrise;
                double jd;
                GlobalFunction.ActiveSet.OptSunRise = false;
                // The TOB value is forced to noon, so Days gives piday's noon and the sunrise
                // search is anchored to that date.
                t.Hour = 12; t.Minute = 0; t.Second = 0;
                GlobalFunction.Lmt1 = 10964;

                jd = np.Days(piday, t);

                sunRiseTime = np.SunRise(jd);
                // dd, a sunrise searched from sunRiseTime, is what is reported in pTithi[1] and
                // used for the day length.
                double dd = np.SunRise(sunRiseTime);
                nextSunRiseTime = np.SunRise(sunRiseTime + 1.5);
                ss = np.SunSet(sunRiseTime);
                SunDeg = np.CalcDegreePanchang(1, sunRiseTime);
                MonDeg = np.CalcDegreePanchang(2, sunRiseTime);

                tith = (short)System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 12);
                naks = (short)System.Math.Floor(Astronomy.Modulo(MonDeg, 360) * 3.0 / 40.0);
                paks = (short)System.Math.Floor(Astronomy.Modulo(MonDeg + SunDeg, 360) * 3.0 / 40.0);
                ysns = (short)System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 6.0);
                sunriseTithi = (short)((tith % 15) + 1); sunriseNakshatra = (short)(naks + 1); sunriseYoga = (short)(paks + 1);
                moonRasi = (short)System.Math.Floor(MonDeg / 30) + 1;

                if (ysns == 0) ysns = 10; else if (ysns > 56) ysns = (short)(ysns - 50); else ysns = (short)((ysns - 1) % 7);

                sunriseKarana = (short)(ysns + 1);

                // Raw slot plus one, wrapped at 60, gives the next karana. For example, slot 59
                // becomes 0, which maps to 10 and then karana 11.
                ysns = (short)System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 6.0);
                ysns = (short)((ysns + 1) % 60);
                if (ysns == 0) ysns = 10; else if (ysns > 56) ysns = (short)(ysns - 50); else ysns = (short)((ysns - 1) % 7);
                nextKarana = (short)(ysns + 1);
                // ysns is restored to the raw 0..59 slot for the karana end targets.
                ysns = (short)System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 6.0);

                // Same nearest-new-moon search and repeated-month check as in
                // CalcPanchangAtSunrise.
                double dur = Astronomy.Modulo(MonDeg - SunDeg, 360);
                if (dur > 180) dur = dur - 360;
                double cal1 = sunRiseTime;
                for (short q11 = 1; q11 <= 10; q11++)
                {
                    cal1 = cal1 - ((dur * 29.5) / 360);
                    SunDeg = np.CalcDegreePanchang(1, cal1); MonDeg = np.CalcDegreePanchang(2, cal1);
                    dur = MonDeg - SunDeg;
                    if (dur > 180) dur = dur - 360;
                    else if (dur < -180) dur = dur + 360;
                    if (System.Math.Abs(dur) < 0.0001)
                    {
                        break;
                    }
                }
                dur = System.Math.Floor(SunDeg / 30);
                adhikMasaFlag = 0;
                double dhr = SunDeg - (dur * 30);
                double cal3;
                if (dhr > 27)
                {
                    cal3 = 360;
                    for (short q11 = 1; q11 <= 10; q11++)
                    {
                        cal1 = cal1 - ((cal3 * 29.5) / 360);
                        SunDeg = np.CalcDegreePanchang(1, cal1); MonDeg = np.CalcDegreePanchang(2, cal1);
                        cal3 = MonDeg - SunDeg;
                        if (cal3 > 180) cal3 = cal3 - 360;
                        else if (cal3 < -180) cal3 = cal3 + 360;
                        if (System.Math.Abs(cal3) < 0.0001)
                        {
                            break;
                        }
                    }
                    cal3 = System.Math.Floor(SunDeg / 30);
                    if (dur == cal3) adhikMasaFlag = 1;
                }
                paksha = (short)(System.Math.Floor(((double)tith) / 15));
                masa = (short)((dur + 1) % 12);

                CallForSamvat(piday, out samvatYear);
                masa = (short)(masa + 1);
                paksha = (short)(paksha + 1);
                shakaYear = samvatYear - 135;
                GlobalFunction.ActiveSet.OptSunRise = false;
                // Day length as the difference of TimeNum applied to sunset and sunrise, stored in
                // pTithi[3].
                double ts = np.TimeNum(ss) - np.TimeNum(dd);

                pVal1 = new Int16[11];
                pTithi = new double[12];
                pMoonRise = String.Empty;
                pMoonSet = String.Empty;

                pVal1[0] = (short)Math.Abs(samvatYear);
                pVal1[1] = (short)Math.Abs(shakaYear);
                pVal1[2] = (short)(masa - 1);
                pVal1[3] = (short)(paksha - 1);
                pVal1[4] = sunriseTithi;
                // Its result is discarded; only weekDay from sunRiseTime below is used.
                np.Days(piday, t);
                weekDay = (short)(Astronomy.Modulo(sunRiseTime + GlobalFunction.ActiveSet.dZone / 360 - 1, 7));

                tithiEndTime = sunRiseTime; nakshatraEndTime = sunRiseTime; yogaEndTime = sunRiseTime; karanaEndTime = sunRiseTime; rasiEndTime = sunRiseTime - 0.00001;

                cal3 = Astronomy.Modulo(tith + 1, 30);
                cal1 = CalculateTransit(tithiEndTime, cal3 * 12, 3, 1);
                tithiEndTime = BdltoDou(ref cal1);

                // Compares cal1, as BdltoDou left it, against the next sunrise. An end beyond it
                // is reported as 0.
                if (cal1 < nextSunRiseTime)
                {
                    AscdeltoDou(ref tithiEndTime);
                    pTithi[0] = tithiEndTime;
                }
                else
                {
                    pTithi[0] = 0;
                }
                pTithi[1] = dd;

                pTithi[2] = ss;

                pVal1[5] = weekDay;
                pTithi[3] = ts;


                cal3 = Astronomy.Modulo(naks + 1, 27);
                cal1 = CalculateTransit(nakshatraEndTime, cal3 * 40 / 3, 2, 1);
                nakshatraEndTime = BdltoDou(ref cal1);
                // Fills pMoonRise and pMoonSet for the day from the active set's latitude and
                // longitude.
                np.CalculateSunTimes(GlobalFunction.ActiveSet.Latitude, GlobalFunction.ActiveSet.Longitude, piday, ref pMoonRise, ref pMoonSet);

                pVal1[6] = (short)(sunriseNakshatra - 1);
                if (cal1 < nextSunRiseTime)
                {
                    AscdeltoDou(ref nakshatraEndTime);
                    pTithi[4] = nakshatraEndTime;
                }
                else
                {
                    pTithi[4] = 0;
                }

                cal3 = Astronomy.Modulo(paks + 1, 27);
                cal1 = CalculateTransit(yogaEndTime, cal3 * 40 / 3, 4, 1);
                yogaEndTime = BdltoDou(ref cal1);
                pVal1[7] = (short)(sunriseYoga - 1);
                if (cal1 < nextSunRiseTime)
                {
                    AscdeltoDou(ref yogaEndTime);
                    pTithi[5] = yogaEndTime;
                }
                else
                {
                    pTithi[5] = 0;
                }
                cal3 = Astronomy.Modulo(ysns + 1, 60);
                cal1 = CalculateTransit(karanaEndTime, cal3 * 6, 3, 1);
                karanaEndTime = BdltoDou(ref cal1);

                pVal1[8] = (short)(sunriseKarana - 1);
                if (cal1 < nextSunRiseTime)
                {
                    AscdeltoDou(ref karanaEndTime);
                    pTithi[6] = karanaEndTime;
                }
                else
                {
                    pTithi[6] = 0;
                }

                // The second karana's end is searched from the first karana's end toward the
                // following 6° boundary.
                cal3 = Astronomy.Modulo(ysns + 2, 60);
                cal1 = CalculateTransit(cal1, cal3 * 6, 3, 1);
                nextKaranaEndTime = BdltoDou(ref cal1);
                pVal1[9] = (short)(nextKarana - 1);
                if (cal1 < nextSunRiseTime)
                {
                    AscdeltoDou(ref nextKaranaEndTime);
                    pTithi[7] = nextKaranaEndTime;
                }
                else
                {
                    pTithi[7] = 0;
                }

                cal3 = Astronomy.Modulo(moonRasi, 12);
                cal1 = CalculateTransit(rasiEndTime, cal3 * 30, 2, 1);
                rasiEndTime = BdltoDou(ref cal1);
                // The reported rasi index is the sign the Moon is in at sunrise (0-based); if it changes
                // sign before the next sunrise, pTithi[8] holds when it leaves that sign.
                pVal1[10] = (short)(moonRasi - 1);
                if (cal1 < nextSunRiseTime)
                {
                    AscdeltoDou(ref rasiEndTime);
                    pTithi[8] = rasiEndTime;
                }
                else
                {
                    pTithi[8] = 0;
                }

                // Degrees at the next sunrise decide nextKarana. pVal1[9] has already taken the
                // earlier next-karana value.
                SunDeg = np.CalcDegreePanchang(1, nextSunRiseTime);
                MonDeg = np.CalcDegreePanchang(2, nextSunRiseTime);

                ysns = (short)System.Math.Floor(Astronomy.Modulo(MonDeg - SunDeg, 360) / 6.0);
                if (ysns == 0) ysns = 10; else if (ysns > 56) ysns = (short)(ysns - 50); else ysns = (short)((ysns - 1) % 7);
                nextKarana = (short)(ysns + 1);

                // Reports karana-7 end times. Slot 9 is the sunrise karana's end if it is 7; slot
                // 10 is the second karana's end if the next-sunrise karana is 7. Both are reported
                // when the karana count passes 7 during the day, i.e. sunrise karana below 7 and
                // next above 7 or wrapped below it. Otherwise both are 0.
                if (sunriseKarana == 7)
                {
                    pTithi[9] = karanaEndTime;
                    pTithi[10] = 0;
                }
                else if (nextKarana == 7)
                {
                    pTithi[9] = 0;
                    pTithi[10] = nextKaranaEndTime;
                }
                else if (sunriseKarana < 7 && (nextKarana > 7 || nextKarana < sunriseKarana))
                {
                    pTithi[9] = karanaEndTime;
                    pTithi[10] = nextKaranaEndTime;
                }
                else
                {
                    pTithi[9] = 0;
                    pTithi[10] = 0;
                }

                // Moon sign at the next sunrise, 1..12, from MonDeg set there.
                rasiAtNextSunrise = (short)(System.Math.Floor(MonDeg / 30) + 1);
                // pTithi[11] carries the Moon's sign-change time only for the changes from 10 to
                // 11 and from 12 to 1.
                if ((moonRasi == 10 && rasiAtNextSunrise == 11) || (moonRasi == 12 && rasiAtNextSunrise == 1))
                    pTithi[11] = rasiEndTime;
                else
                    pTithi[11] = 0;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Lists 10 consecutive days from piday. Each day gets its day of month, its weekday from
        /// the noon day number and the zone, and sunrise and sunset found from that noon. If a
        /// failure occurs, remaining entries stay zero.
        /// </summary>
        public void CallSunRise(DtType piday, byte PlnNo, out short[][] pDayArr, out Double[][] pRiseSet)
        {
            Astronomy np = new Astronomy();
            short i;
            TmType t1 = new TmType();

            pDayArr = new short[10][];
            pRiseSet = new double[10][];
            for (i = 0; i < 10; i++)
            {
                pDayArr[i] = new short[2];
                pRiseSet[i] = new double[2];
            }
            try
            {
                double jd = 0;
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;

                t1.Hour = 12; t1.Minute = 0; t1.Second = 0;

                for (i = 0; i < 10; i++)
                {
                    jd = np.Days(piday, t1);
                    pDayArr[i][0] = (short)piday.Day;
                    pDayArr[i][1] = (short)(Astronomy.Modulo(jd + GlobalFunction.ActiveSet.dZone / 360 - 1, 7));

                    pRiseSet[i][0] = np.SunRise(jd);
                    pRiseSet[i][1] = np.SunSet(jd);

                    piday = np.AddDays(piday, 1);
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Moonrise and moonset strings for 10 consecutive days from local noon; a day that has no
        /// event keeps whatever string np.CalculateSunTimes returns. PlnNo is not used.
        /// </summary>
        public void CallMoonRise(DtType piday, byte PlnNo, out short[][] pDayArr, out String[][] pRiseSet)
        {
            Astronomy np = new Astronomy();
            short i;
            string str1 = String.Empty, str2 = String.Empty;

            TmType t1 = new TmType();

            pDayArr = new short[10][];
            pRiseSet = new string[10][];
            for (i = 0; i < 10; i++)
            {
                pDayArr[i] = new short[2];
                pRiseSet[i] = new string[2];
            }

            try
            {
                double jd = 0;
                GlobalFunction.ActiveSet.OptSunRise = false;
                GlobalFunction.Lmt1 = 10964;

                t1.Hour = 12; t1.Minute = 0; t1.Second = 0;

                for (i = 0; i < 10; i++)
                {
                    jd = np.Days(piday, t1);
                    pDayArr[i][0] = (short)piday.Day;
                    // Same 0..6 weekday rule as in CalcPanchangAtSunrise, applied to the day's
                    // noon.
                    pDayArr[i][1] = (short)(Astronomy.Modulo(jd + GlobalFunction.ActiveSet.dZone / 360 - 1, 7));

                    // str1 and str2 are shared across days and passed by ref, so each day's pair
                    // is whatever they hold after this call.
                    np.CalculateSunTimes(GlobalFunction.ActiveSet.Latitude, GlobalFunction.ActiveSet.Longitude, piday, ref str1, ref str2);

                    pRiseSet[i][0] = str1;
                    pRiseSet[i][1] = str2;

                    // AddDays moves to the next calendar day; the Days call at the loop top then
                    // gives that day's noon.
                    piday = np.AddDays(piday, 1);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}

/*
 * Builds an annual solar-return chart from the global natal set and derives yearly readings from
 * it. SetVarshphalDateTime adds whole years of one of four lengths to the birth day number and,
 * for method 3, refines the result by Sun longitude. It stores the moment on
 * GlobalFunction.VarshPhalSet, recomputes the set through Astronomy.SetAstroData and calls
 * VarshphalInit, which places the muntha in slot 10 and fills the 0-based natal and return sign
 * arrays. The public Call methods read those arrays to produce friendship, strength, division,
 * Harsha, year-lord, saham, yoga, reading and monthly results, and most of them call VarshphalInit
 * first. The yoga and saham code passes data between helpers through shared fields such as
 * firstPlanet, secondPlanet, savedFirst, savedSecond, workDegree and the flag bytes, so each
 * helper's effect depends on what the previous one left there. Most methods catch and discard
 * every exception, which leaves their outputs partly filled when something fails.
 */
using System;

namespace DallaRa
{
    public partial class VarshPhal
    {
        /// <summary>
        /// Each of the 30 yoga slots holds four planet entries. FillYogaTables writes the pair into
        /// entries 0 and 1, and a code or a third planet into entries 2 and 3, depending on the
        /// slot.
        /// </summary>
        private short[][] yogaPlanet;
        /// <summary>
        /// Two display codes per yoga slot, chosen in FillYogaTables from retrograde, placement or
        /// conjunction states. CallVPYoga clears them to 0 before each fill.
        /// </summary>
        private short[][] yogaPosition;
        /// <summary>
        /// 1-based signs of the pair in each yoga slot, taken as planetSign + 1.
        /// </summary>
        private short[][] yogaRasi;
        /// <summary>
        /// Prediction text number per yoga slot. It comes from CalcYogaPredictionNo, from the row-4
        /// formula starting at 72, or from a fixed value between 147 and 157.
        /// </summary>
        private short[] yogaPredictionNo;
        /// <summary>
        /// Degree within sign of each planet of the pair, written for the slots that FillYogaTables
        /// fills from rows 3 and 4.
        /// </summary>
        private double[][] yogaDegree;
        /// <summary>
        /// 0-based natal signs for slots 0..12, computed as floor(degree / 30) of
        /// MaleSet.PlanetDegree and refreshed by every VarshphalInit call.
        /// </summary>
        private byte[] natalRasi;
        /// <summary>
        /// 0-based return-chart signs for slots 0..12. VarshphalInit rebuilds them, and each method
        /// that reruns SetAstroData rebuilds them again after restoring slot 10.
        /// </summary>
        private byte[] varshRasi;
        /// <summary>
        /// sahamFirst, sahamSecond and workDegree are the three inputs of CalcSaham. At night
        /// CalcSaham swaps the first two in place, so callers assign both before every call.
        /// </summary>
        private double sahamFirst;
        private double sahamSecond;
        /// <summary>
        /// workDegree is shared. CalcSaham reads it as its third input, while CheckAspect and
        /// CheckOrb overwrite it with the separation they measure, which SetIthasalaKind and
        /// IsSquareOrOpposition then read.
        /// </summary>
        private double workDegree;
        /// <summary>
        /// Output of CalcSaham. VarshphalInit also uses it as scratch space for the
        /// muntha-to-slot-1 separation.
        /// </summary>
        private double resultDegree;
        /// <summary>
        /// riseDay is both input and output of CalcSignRiseTime. The caller sets the base day, and
        /// the method adds the rise time to it as a fraction of a day.
        /// </summary>
        private double riseDay;
        /// <summary>
        /// Hour of the rise found by the last CalcSignRiseTime call, reduced to 0..24.
        /// </summary>
        private double riseTime;
        /// <summary>
        /// Day of the return date within the prediction year. CallVarshSahams sets it before its
        /// sign-rise loop, and CalcSignRiseTime reads it.
        /// </summary>
        private double dayOfYear;
        /// <summary>
        /// 1 when the return time lies between sunrise and sunset, 0 otherwise. CalcSaham reads it
        /// to decide the order of its first two inputs.
        /// </summary>
        private byte dayBirth;
        private byte houseIndex;
        /// <summary>
        /// Start degree of the sign whose rise CalcSignRiseTime computes: a multiple of 30 from 0
        /// to 330.
        /// </summary>
        private short signDegree;
        /// <summary>
        /// Date passed to CalcSignRiseTime. Only its Year is read there.
        /// </summary>
        private DtType sahamDate;
        /// <summary>
        /// planetSign, planetRetro, planetPlacement and planetDegreeInSign are per-slot snapshots
        /// that FillVarshYoga takes from VarshPhalSet, with planetSign 0-based. All the Check
        /// helpers read these snapshots instead of the global set.
        /// </summary>
        private short[] planetSign;
        private short[] planetRetro;
        /// <summary>
        /// Placement codes from Teva.GetPlacement. Only slots 0..9 are copied, and the yoga rules
        /// test them against 1..4, 6 and 7.
        /// </summary>
        private short[] planetPlacement;
        private double[] planetDegreeInSign;
        /// <summary>
        /// Rows are yoga kinds 1..16, with row 0 unused. Columns are planets, and an entry is 0
        /// when absent, otherwise a code or a planet number. FillVarshYoga builds the table and
        /// FillYogaTables turns it into the 30 display slots.
        /// </summary>
        internal short[][] VarshYogaTable;
        /// <summary>
        /// Lord of the return lagna sign. It is set in FillVarshYoga, serves as the first planet of
        /// every pair and enters the prediction number formula.
        /// </summary>
        private byte lagnaLord;
        /// <summary>
        /// aspectFlag and conjunctionFlag come from CheckAspect, orbFlag from CheckOrb and
        /// applyingFlag from CheckSpeed. Each of those methods resets its own flags first, so the
        /// flags describe only the last pair tested.
        /// </summary>
        private byte aspectFlag;
        private byte orbFlag;
        private byte applyingFlag;
        private byte conjunctionFlag;
        private byte searchFlag;
        private byte predictionNo;
        private short speedIndex;
        /// <summary>
        /// firstPlanet and secondPlanet are the pair that CheckAspect, CheckOrb and CheckSpeed
        /// compare. Helpers change them freely, so callers restore them from savedFirst and
        /// savedSecond.
        /// </summary>
        private short firstPlanet;
        private short secondPlanet;
        /// <summary>
        /// savedFirst and savedSecond are overwritten at the start of most helpers. They therefore
        /// keep only the pair that the most recently entered helper saw.
        /// </summary>
        private short savedSecond;
        private short savedFirst;
        /// <summary>
        /// Loop variable shared by the search helpers. FillYogaTables and the row-15 and row-16
        /// code also use it as their planet loop counter.
        /// </summary>
        private short otherPlanet;
        /// <summary>
        /// firstIsFaster and secondIsFaster are set by CheckSpeed. At most one of them is 1 after
        /// it returns.
        /// </summary>
        private short firstIsFaster;
        private short secondIsFaster;
        /// <summary>
        /// foundPlanet is the planet whose applying partner FindApplyingPlanet searches for, or the
        /// planet CheckMoonYoga records in row 8.
        /// </summary>
        private short foundPlanet;
        /// <summary>
        /// 1 when FindApplyingPlanet or the late search for planet 2 found a partner. Both reset it
        /// to 0 after use.
        /// </summary>
        private short foundFlag;
        public bool IsMunthaCalculated;
        public bool IsYearChanged;
        public bool FillVarshYogaFlag;
        /// <summary>
        /// Months into the return year. VarshphalInit adds 2.5 degrees per month to the muntha. It
        /// starts at 0 and only CallMonthlyPrediction changes it.
        /// </summary>
        private int monthOffset;
        /// <summary>
        /// 1 for each of the 30 yoga slots that FillYogaTables finds formed.
        /// </summary>
        private short[] yogaFormed = new short[30];
        /// <summary>
        /// Lord (planet 1..7) of each 0-based sign. The ownSign and otherOwnSign tables in the
        /// methods below are its inverse: for each planet they list the one or two signs that map
        /// back to it here, and together they cover all 12 signs.
        /// </summary>
        private byte[] signLord = new byte[12] { 3, 6, 4, 2, 1, 4, 6, 3, 5, 7, 7, 5 };
        /// <summary>
        /// Allocates the per-slot and per-yoga arrays with fixed sizes: 13 chart slots (0..12) and
        /// 30 yoga slots. No chart data is read here, so VarshphalInit or FillVarshYoga must run
        /// before these arrays hold meaningful values.
        /// </summary>
        public VarshPhal()
        {
            // yogaFormed is allocated again here, which replaces the array from the field
            // initializer.
            yogaFormed = new short[30];
            yogaPlanet = new short[30][];
            yogaRasi = new short[30][];
            yogaPosition = new short[30][];
            yogaPredictionNo = new short[30];
            yogaDegree = new double[30][];
            natalRasi = new byte[13];
            varshRasi = new byte[13];
            planetSign = new short[13];
            planetDegreeInSign = new double[13];
            planetRetro = new short[13];
            planetPlacement = new short[13];
            for (byte i = 0; i < 30; i++)
            {
                yogaPlanet[i] = new short[4];
                yogaPosition[i] = new short[2];
                yogaRasi[i] = new short[2];
                yogaDegree[i] = new double[2];
            }
            // VarshYogaTable has 17 rows by 8 columns, so planets 1..7 index it directly with column 0
            // unused.
            VarshYogaTable = new short[17][];
            for (byte i = 0; i < 17; i++)
            {
                VarshYogaTable[i] = new short[8];
            }
        }
        /// <summary>
        /// Finds the return moment for the prediction year and stores it on VarshPhalSet. The steps
        /// run in this order: natal positions, linear year count, optional Sun refinement,
        /// conversion to date and time, SetAstroData, then VarshphalInit. When
        /// VarshPhalLocalDateFlag is set, the stored VarshDOB and VarshTOB replace the computed
        /// moment.
        /// </summary>
        public void SetVarshphalDateTime()
        {
            try
            {
                double yearLength, varshDays, yearDays, natalSun, sunDiff, estimate;
                short iteration;
                Astronomy astro = new Astronomy();
                // The previous mode is kept so this method can leave the global setting as it
                // found it.
                bool savedMode = GlobalFunction.OptCalculationMode;
                // OptCalculationMode stays true for every SetAstroData call below.
                GlobalFunction.OptCalculationMode = true;
                // The whole recalculation runs only when the year has changed. Otherwise only the
                // derived signs are refreshed.
                if (GlobalFunction.CurrentVarshYear != GlobalFunction.PrevVarshYear)
                {
                    // Natal positions must exist before the return chart is built, because
                    // VarshphalInit reads MaleSet.PlanetDegree.
                    if (!GlobalFunction.MaleSet.PlanetDegreeCalcFlag)
                    {
                        // ActiveSet is switched to MaleSet so that SetAstroData computes the natal
                        // positions, then switched back to VarshPhalSet for the return chart.
                        GlobalFunction.ActiveSet = null; GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
                        astro.SetAstroData();
                        GlobalFunction.ActiveSet = null; GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
                    }
                    // PlanetDegreeCalcFlag is cleared before every SetAstroData call in this
                    // class. It is the same flag tested above to decide whether the natal set
                    // still needs computing.
                    GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                    astro.SetAstroData();
                    // These are the four supported year lengths in days. Any other method value
                    // throws, and the catch below swallows the exception, so nothing is
                    // recalculated.
                    switch (GlobalFunction.VarshPhalSet.OptVarshphalMethod)
                    {
                        // Year lengths in days per method. Only the linear estimate uses them; the
                        // method-3 refinement below uses its own 365.25.
                        case 0:
                            yearLength = 365.25875;
                            break;
                        case 1:
                            yearLength = 365.242193;
                            break;
                        case 2:
                            yearLength = 365.256363;
                            break;
                        case 3:
                            yearLength = 365.25;
                            break;
                        default:
                            throw new Exception(q.ahw(340668258));
                    }
                    GlobalFunction.Lmt1 = 10964;
                    GlobalFunction.ActiveSet = null; GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
                    double birthDays;
                    // birthDays is the day number of the natal date and time, the origin from
                    // which whole return years are counted.
                    birthDays = astro.Days(
                    GlobalFunction.MaleSet.DOB,
                    GlobalFunction.MaleSet.TOB);
                    // Whole years since birth times the chosen year length, counted from the birth
                    // day number. For method 0 and 10 years this adds 3652.5875 days.
                    varshDays = (
                    GlobalFunction.VarshPhalSet.OptPredictionYear - GlobalFunction.MaleSet.DOB.Year) *
                    yearLength + birthDays;
                    // Only method 3 refines the return to the exact solar return. The other
                    // methods keep the linear estimate.
                    if (GlobalFunction.VarshPhalSet.OptVarshphalMethod == 3)
                    {
                        // The refinement always converts at 365.25 days per 360 degrees, whatever
                        // yearLength was chosen.
                        yearDays = 365.25;
                        // The natal Sun longitude is the target that the return estimate must
                        // match.
                        natalSun =
                        astro.CalcDegree(1, astro.Days(
                        GlobalFunction.MaleSet.DOB,
                        GlobalFunction.MaleSet.TOB));
                        GlobalFunction.ActiveSet = null;
                        GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
                        // The ayanamsa for the return estimate is stored on VarshPhalSet.Dayan
                        // before any return-chart Sun degree is read. A positive OptAyanamsaIndex
                        // selects the custom routine; otherwise the standard value plus nutation
                        // is used.
                        if (GlobalFunction.OptAyanamsaIndex > 0)
                        { GlobalFunction.VarshPhalSet.Dayan = astro.CalcCustomAyanamsa(varshDays,
                        GlobalFunction.OptAyanamsaIndex); }
                        else
                        { GlobalFunction.VarshPhalSet.Dayan = astro.CalcAyanamsa(varshDays) +
                        astro.CalcNutation(varshDays); }
                        // sunDiff starts as the gap between the natal Sun and the Sun at the
                        // linear estimate. Example: a gap of 2 degrees puts the first guess 2 *
                        // 365.25 / 360 ≈ 2.03 days later.
                        sunDiff = natalSun - astro.CalcDegree(1, varshDays);
                        // The first guess converts the remaining Sun gap to days at 360 degrees
                        // per yearDays.
                        estimate = varshDays + sunDiff * yearDays / 360;
                        iteration = 0;
                        // At most 50 refinements, stopping once the Sun is within 0.0001 degree of
                        // its natal longitude. Each step applies half the linear correction
                        // (yearDays / 720 instead of / 360) to damp overshoot.
                        while (Math.Abs(sunDiff) > 0.0001 && iteration < 50)
                        {
                            iteration++;
                            // Each pass measures the gap again at the current estimate. Example: a
                            // remaining gap of 1 degree moves the estimate by 365.25 / 720 ≈ 0.51
                            // days.
                            sunDiff = natalSun - astro.CalcDegree(1, estimate);
                            // The gap is folded into -180..180 so that a target across 0 degrees
                            // Aries moves the estimate the short way.
                            if (sunDiff > 180)
                            { sunDiff = sunDiff - 360; }
                            if (sunDiff < -180)
                            { sunDiff = sunDiff + 360; }
                            estimate = estimate + sunDiff * yearDays / 720;
                        }
                        // The refined value replaces the linear estimate for every later step.
                        varshDays = estimate;
                    }
                    else
                    {
                        // Both branches end with VarshPhalSet active before the date conversion
                        // and SetAstroData below.
                        GlobalFunction.ActiveSet = null;
                        GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
                    }
                    // The day number is split into date and time on VarshPhalSet, and SetAstroData
                    // then computes the return chart from them.
                    GlobalFunction.VarshPhalSet.DOB.NumToDateType(varshDays);
                    GlobalFunction.VarshPhalSet.TOB.NumToTimeType(varshDays);
                    GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                    astro.SetAstroData();
                    // VarshphalInit needs the fresh return positions for the slot-1 separation and
                    // for varshRasi, so it runs after SetAstroData.
                    VarshphalInit();
                    // Without a local date, the computed moment becomes the stored return date and
                    // time. With one, the stored values take precedence and the chart is
                    // recomputed from them.
                    if (!GlobalFunction.VarshPhalLocalDateFlag)
                    {
                        // The set name is a fixed prefix from q.ahw followed by the prediction
                        // year.
                        GlobalFunction.VarshPhalSet.Name =
                        q.ahw(340668226) +
                        GlobalFunction.VarshPhalSet.OptPredictionYear.ToString();
                        GlobalFunction.VarshPhalSet.VarshDOB.StrToDtType(
                        GlobalFunction.VarshPhalSet.DOB.DateToStr());
                        GlobalFunction.VarshPhalSet.VarshTOB.StrToTmType(
                        GlobalFunction.VarshPhalSet.TOB.TimeToStr());
                    }
                    else
                    {
                        // A VarshTOB equal to the string from q.ahw(340666558), together with a
                        // VarshDOB year of 0, is treated as not yet set, and the computed moment
                        // is copied in first.
                        if (GlobalFunction.VarshPhalSet.VarshTOB.TimeToStr() ==
                        q.ahw(340666558) &&
                        GlobalFunction.VarshPhalSet.VarshDOB.Year == 0)
                        {
                            GlobalFunction.VarshPhalSet.VarshDOB.StrToDtType(
                            GlobalFunction.VarshPhalSet.DOB.DateToStr());
                            GlobalFunction.VarshPhalSet.VarshTOB.StrToTmType(
                            GlobalFunction.VarshPhalSet.TOB.TimeToStr());
                        }
                        // The stored return moment replaces the computed one on DOB and TOB before
                        // the recomputation.
                        GlobalFunction.VarshPhalSet.DOB.StrToDtType(
                        GlobalFunction.VarshPhalSet.VarshDOB.DateToStr());
                        GlobalFunction.VarshPhalSet.TOB.StrToTmType(
                        GlobalFunction.VarshPhalSet.VarshTOB.TimeToStr());
                        // SetAstroData recomputes slot 10. The muntha values set by VarshphalInit
                        // are saved here and written back after it.
                        double munthaDegree;
                        munthaDegree = GlobalFunction.VarshPhalSet.PlanetDegree[10];
                        byte[] munthaData = new byte[4];
                        munthaData[0] = GlobalFunction.VarshPhalSet.Rasi[10];
                        munthaData[1] = GlobalFunction.VarshPhalSet.Nakshatra[10];
                        munthaData[2] = GlobalFunction.VarshPhalSet.Retro[10];
                        munthaData[3] = GlobalFunction.VarshPhalSet.Combust[10];
                        GlobalFunction.ActiveSet = null;
                        GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
                        GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                        astro.SetAstroData();
                        GlobalFunction.VarshPhalSet.PlanetDegree[10] = munthaDegree;
                        GlobalFunction.VarshPhalSet.Rasi[10] = munthaData[0];
                        GlobalFunction.VarshPhalSet.Nakshatra[10] = munthaData[1];
                        GlobalFunction.VarshPhalSet.Retro[10] = munthaData[2];
                        GlobalFunction.VarshPhalSet.Combust[10] = munthaData[3];
                        // varshRasi is rebuilt from the recomputed positions, including the
                        // restored slot 10.
                        for (int planet = 0; planet <= 12; planet++)
                        {
                            varshRasi[planet] = (byte)Math.Floor(
                            GlobalFunction.VarshPhalSet.PlanetDegree[planet] / 30);
                        }
                    }
                    // Recording the year lets a repeat call skip the costly recalculation.
                    GlobalFunction.PrevVarshYear = GlobalFunction.CurrentVarshYear;
                }
                else
                {
                    // With the year unchanged, VarshPhalSet keeps its positions. VarshphalInit
                    // still reads monthOffset, so a month chosen earlier through
                    // CallMonthlyPrediction still shifts the muntha here.
                    GlobalFunction.ActiveSet = null; GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
                    VarshphalInit();
                }
                // The global calculation mode is forced on for this work and restored here. The
                // restore sits inside the try block.
                GlobalFunction.OptCalculationMode = savedMode;
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Reloads the stored return date and time into VarshPhalSet DOB and TOB and recomputes the
        /// chart. Slot 10 keeps the values present before the call, because VarshphalInit is not
        /// run here.
        /// </summary>
        private void RestoreVarshDateTime()
        {
            Astronomy astro = new Astronomy();
            // This uses the same save and restore of slot 10 as SetVarshphalDateTime. Both must
            // stay in step if the set of fields kept for slot 10 changes.
            bool savedMode = GlobalFunction.OptCalculationMode;
            GlobalFunction.OptCalculationMode = true;
            // VarshDOB and VarshTOB reach DOB and TOB through their string forms.
            GlobalFunction.VarshPhalSet.DOB.StrToDtType(GlobalFunction.VarshPhalSet.VarshDOB.DateToStr());
            GlobalFunction.VarshPhalSet.TOB.StrToTmType(GlobalFunction.VarshPhalSet.VarshTOB.TimeToStr());
            double munthaDegree;
            munthaDegree = GlobalFunction.VarshPhalSet.PlanetDegree[10];
            byte[] munthaData = new byte[4];
            munthaData[0] = GlobalFunction.VarshPhalSet.Rasi[10];
            munthaData[1] = GlobalFunction.VarshPhalSet.Nakshatra[10];
            munthaData[2] = GlobalFunction.VarshPhalSet.Retro[10];
            munthaData[3] = GlobalFunction.VarshPhalSet.Combust[10];
            GlobalFunction.ActiveSet = null; GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
            GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            astro.SetAstroData();
            GlobalFunction.VarshPhalSet.PlanetDegree[10] = munthaDegree;
            GlobalFunction.VarshPhalSet.Rasi[10] = munthaData[0];
            GlobalFunction.VarshPhalSet.Nakshatra[10] = munthaData[1];
            GlobalFunction.VarshPhalSet.Retro[10] = munthaData[2];
            GlobalFunction.VarshPhalSet.Combust[10] = munthaData[3];
            for (int planet = 0; planet <= 12; planet++)
            {
                varshRasi[planet] = (byte)Math.Floor(GlobalFunction.VarshPhalSet.PlanetDegree[planet] / 30);
            }
            GlobalFunction.OptCalculationMode = savedMode;
        }
        /// <summary>
        /// Returns, for slots 0..12 of the active set, the degree within sign, the 0-based sign and
        /// nakshatra, and the charan 1..4, plus the placement codes. It then switches to
        /// VarshPhalSet, runs VarshphalInit and builds the division charts. The out values are
        /// preset so that an early exception leaves them null or 0.
        /// </summary>
        public void CallVarshPlanetDegreeCalc(out double[] pPlanetDeg, out byte[] pRasi, out byte[] pNakshatra, out byte[] pPlacement, out int[] pCharan, out int pAyanIndex, out double pAyanDeg)
        {
            pPlanetDeg = null; pRasi = null; pNakshatra = null; pPlacement = null; pCharan = null;
            pAyanIndex = 0; pAyanDeg = 0;
            try
            {
                Astronomy astro = new Astronomy();
                // AyanamsaEpochs is read as consecutive triples of year, month and day, giving one
                // DtType per triple.
                DtType[] dates = new DtType[GlobalFunction.AyanamsaEpochs.Length / 3];
                byte i;
                for (i = 0; i < GlobalFunction.AyanamsaEpochs.Length / 3; i++)
                {
                    dates[i].Year = GlobalFunction.AyanamsaEpochs[i * 3];
                    dates[i].Month = GlobalFunction.AyanamsaEpochs[i * 3 + 1];
                    dates[i].Day = GlobalFunction.AyanamsaEpochs[i * 3 + 2];
                }
                int planet, lastPlanet;
                Teva teva = new Teva();
                byte[] placement = new byte[10];
                // Placement is computed from whichever set is active when this method is called,
                // before the switch to VarshPhalSet below. Only 10 placement slots exist.
                teva.GetPlacement(ref placement, GlobalFunction.ActiveSet.Rasi,
                GlobalFunction.ActiveSet.PlanetDegree);
                lastPlanet = 12;
                pPlanetDeg = new double[13];
                pCharan = new int[13];
                pRasi = new byte[13];
                pNakshatra = new byte[13];
                pPlacement = placement; pAyanIndex = 0; pAyanDeg = 0;
                // All thirteen slots are copied, from the active set as it stands before the
                // switch.
                for (planet = 0; planet <= lastPlanet; planet++)
                {
                    // Outputs are 0-based, while ActiveSet Rasi and Nakshatra are stored 1-based.
                    pRasi[planet] = (byte)(GlobalFunction.ActiveSet.Rasi[planet] - 1);
                    // Example: a slot at 100 degrees has degree in sign 10. With a stored Rasi of
                    // 4, its output sign is 3.
                    pPlanetDeg[planet] = Astronomy.Modulo(GlobalFunction.ActiveSet.PlanetDegree[planet], 30);
                    // charan counts 10/3-degree parts across the zodiac and keeps the position
                    // within each group of four, 1..4. Example: 100 degrees gives floor(30) = 30,
                    // and 30 mod 4 = 2, so charan 3.
                    pCharan[planet] =
                    (int)Astronomy.Modulo(
                    Math.Floor(GlobalFunction.ActiveSet.PlanetDegree[planet] *
                    3 / 10), 4) + 1;
                    pNakshatra[planet] = (byte)(GlobalFunction.ActiveSet.Nakshatra[planet] - 1);
                }
                // The constructed object is discarded. Any effect comes from the constructor.
                new SetClass();
                // The return chart is prepared last, so ActiveSet is left on VarshPhalSet when the
                // method returns.
                GlobalFunction.ActiveSet = null; GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
                VarshphalInit();
                astro.BuildShodashCharts();
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Builds a 10 x 10 relation table for slots 0..9 from return-chart signs alone, so
        /// varshRasi must be current. Codes are 0 on the diagonal and 1, 2 or 3 elsewhere; the
        /// strength methods score 1 highest and 3 lowest.
        /// </summary>
        private void GetFriendship(out byte[][] friendship)
        {
            // Indexed by sign distance 0..11. The pattern repeats every three signs, and entries d
            // and 12 - d are equal, so the table comes out symmetric.
            byte[] relationByDistance = new byte[12] { 3, 2, 1, 3, 1, 2, 3, 2, 1, 3, 1, 2 };
            // Only slots 0..9 are included; the muntha in slot 10 never enters a friendship
            // lookup.
            friendship = new byte[10][];
            for (byte from = 0; from <= 9; from++)
            {
                friendship[from] = new byte[10];
                for (byte to = 0; to <= 9; to++)
                {
                    if (from == to)
                    { friendship[from][to] = 0; }
                    else
                    {
                        // The friend code depends only on sign distance, taken from to minus from
                        // and reduced with Modulo by 12. Distances 0, 3, 6 and 9 map to 3. The
                        // diagonal is 0.
                        byte distance = (byte)Astronomy.Modulo(varshRasi[to] - varshRasi[from], 12);
                        // Example: from sign 2 to sign 7 the distance is 5, which maps to 2. The
                        // reverse, from 7 to 2, is distance 7 and also maps to 2.
                        friendship[from][to] = relationByDistance[distance];
                    }
                }
            }
        }
        /// <summary>
        /// Returns the friendship codes among planets 1..7 as a 7 x 7 array with 0-based indices,
        /// after refreshing varshRasi through VarshphalInit.
        /// </summary>
        public void CallVarshPhalFriendship(out byte[][] pFriendship)
        {
            byte from = 0;
            byte to = 0;
            VarshphalInit();
            byte[][] friendship;
            GetFriendship(out friendship);
            // Slot 0 of the full table is dropped, so output index i stands for planet i + 1.
            pFriendship = new byte[7][];
            from = 0;
            for (; from <= 6; from++)
            {
                pFriendship[from] = new byte[7];
                to = 0;
                for (; to <= 6; to++)
                {
                    // The public 7x7 view is shifted to planets 1..7 and marks the diagonal with 4
                    // instead of 0.
                    if (from == to)
                    { pFriendship[from][to] = 4; }
                    else
                    { pFriendship[from][to] = friendship[from + 1][to + 1]; }
                }
            }
        }
        /// <summary>
        /// Computes five strength rows for planets 1..7 of the return chart: sign owner, exaltation
        /// distance, hadda, drekana and the 10/3-degree division. Rows 0 and 2..4 score the
        /// friendship code between the planet and the lord of the relevant sign or band, and row 1
        /// scores nearness to exaltation. Columns are planet numbers with column 0 unused, and row
        /// 5 is allocated but left at 0.
        /// </summary>
        public void CallVarshPhalPanchvargeeyaBala(out float[][] pPanchb)
        {
            pPanchb = null;
            try
            {
                byte[][] haddaLimits, haddaLords;
                byte[] ownSign, otherOwnSign;
                short[] exaltation;
                byte[] drekanaSign;
                int other, planet, k, relation, lord;
                byte[][] friendship;
                double degreeInSign;
                #region "Initialize"

                // Each hadda row gives six band limits in degrees, from 0 to 30, for one 0-based
                // sign.
                haddaLimits = new byte[12][];
                haddaLimits[0] = new byte[6] { 0, 6, 12, 20, 25, 30 };
                haddaLimits[1] = new byte[6] { 0, 8, 14, 22, 27, 30 };
                haddaLimits[2] = new byte[6] { 0, 6, 12, 17, 24, 30 };
                haddaLimits[3] = new byte[6] { 0, 7, 13, 19, 26, 30 };
                haddaLimits[4] = new byte[6] { 0, 6, 11, 18, 24, 30 };
                haddaLimits[5] = new byte[6] { 0, 7, 17, 21, 28, 30 };
                haddaLimits[6] = new byte[6] { 0, 6, 14, 21, 28, 30 };
                haddaLimits[7] = new byte[6] { 0, 7, 11, 19, 24, 30 };
                haddaLimits[8] = new byte[6] { 0, 12, 17, 21, 26, 30 };
                haddaLimits[9] = new byte[6] { 0, 7, 14, 22, 26, 30 };
                haddaLimits[10] = new byte[6] { 0, 7, 13, 20, 25, 30 };
                haddaLimits[11] = new byte[6] { 0, 12, 16, 19, 28, 30 };
                // haddaLords gives the lord planet of each of the five bands, one row per sign.
                haddaLords = new byte[12][];
                haddaLords[0] = new byte[5] { 5, 6, 4, 3, 7 };
                haddaLords[1] = new byte[5] { 6, 4, 5, 7, 3 };
                haddaLords[2] = new byte[5] { 4, 6, 5, 3, 7 };
                haddaLords[3] = new byte[5] { 3, 6, 4, 5, 7 };
                haddaLords[4] = new byte[5] { 5, 6, 7, 4, 3 };
                haddaLords[5] = new byte[5] { 4, 6, 5, 3, 7 };
                haddaLords[6] = new byte[5] { 7, 4, 5, 6, 3 };
                haddaLords[7] = new byte[5] { 3, 6, 4, 5, 7 };
                haddaLords[8] = new byte[5] { 5, 6, 4, 3, 7 };
                haddaLords[9] = new byte[5] { 4, 5, 6, 7, 3 };
                haddaLords[10] = new byte[5] { 6, 4, 5, 3, 7 };
                haddaLords[11] = new byte[5] { 6, 5, 4, 3, 7 };
                // ownSign and otherOwnSign are indexed by planet - 1 and hold 0-based signs.
                ownSign = new byte[7] { 4, 3, 0, 2, 8, 1, 9 };
                otherOwnSign = new byte[7] { 4, 3, 7, 5, 11, 6, 10 };
                // Exaltation degrees across the whole zodiac for planets 1..7. Index 0 is unused.
                exaltation = new short[8] { 0, 10, 33, 298, 165, 95, 357, 200 };
                // Drekana signs, three per 0-based sign and 36 in all. The values are 0-based
                // signs.
                drekanaSign = new byte[] {
0,4,6,5,3,9,8,
0,4,1,5,3,10,8,
0,4,1,5,3,10,8,
7,4,1,2,3,10,11,
7,4,6,2,3,9,11,
7,
            };
                #endregion
                VarshphalInit();
                // Six rows of eight are allocated so the rows can be indexed by planet number
                // directly.
                pPanchb = new float[6][];
                planet = 0;
                for (; planet < 6; planet++)
                {
                    pPanchb[planet] = new float[8];
                }
                // GetFriendship reads varshRasi as VarshphalInit just set it.
                GetFriendship(out friendship);
                planet = 1;
                for (; planet <= 7; planet++)
                {
                    other = 1;
                    for (; other <= 7; other++)
                    {
                        // The search finds the planet that owns this planet's sign. A planet in
                        // its own sign reads the diagonal code 0 and scores (4 - 0) * 7.5 = 30.
                        if (varshRasi[planet] == ownSign[other - 1] ||
                        varshRasi[planet] == otherOwnSign[other - 1])
                        {
                            relation = friendship[planet][other];
                            // Setting the index to 7 ends the search after the first sign owner
                            // found.
                            other = 7;
                            // Relation 1, 2 or 3 scores 22.5, 15 or 7.5. The hadda, drekana and
                            // navamsa rows below use the same pattern with factors 3.75, 2.5 and
                            // 1.25.
                            pPanchb[0][planet] = (4 - relation) * 7.5f;
                        }
                    }
                }
                other = 1;
                for (; other <= 7; other++)
                {
                    // The distance from the point 180 degrees past exaltation is folded to 0..180
                    // and divided by 9, giving 0..20. Example: a planet exactly at its exaltation
                    // degree gives Modulo(-180, 360) = 180, so 20; one 180 degrees away gives 0.
                    pPanchb[1][other] =
                    (float)Astronomy.Modulo(
                    GlobalFunction.VarshPhalSet.PlanetDegree[other] -
                    exaltation[other] - 180, 360);
                    if (pPanchb[1][other] > 180f)
                    {
                        pPanchb[1][other] = 360f - pPanchb[1][other];
                    }
                    pPanchb[1][other] = pPanchb[1][other] / 9f;
                }
                planet = 1;
                for (; planet <= 7; planet++)
                {
                    // relation holds the 0-based sign here, used to pick the hadda row.
                    relation = varshRasi[planet];
                    degreeInSign =
                    Astronomy.Modulo(
                    GlobalFunction.VarshPhalSet.PlanetDegree[planet], 30);
                    other = 0;
                    for (; other <= 4; other++)
                    {
                        // Each sign row has five hadda bands. For example, 13 degrees in sign 0
                        // falls in 12..20, band 2, whose lord is 4.
                        if (degreeInSign >= haddaLimits[relation][other] && degreeInSign < haddaLimits[relation][other + 1])
                        {
                            lord = haddaLords[relation][other];
                            // relation is reused: it first holds the sign index, then the
                            // friendship code.
                            relation = friendship[planet][lord];
                            // Relation 1 scores 11.25 and relation 3 scores 3.75. A planet that is
                            // its own band lord reads the diagonal 0 and scores 15.
                            pPanchb[2][planet] = (4 - relation) * 3.75f;
                            break;
                        }
                    }
                }
                planet = 1;
                // Example of the drekana lookup: sign 4 at 25 degrees reads entry 4 * 3 + 2 = 14.
                for (; planet <= 7; planet++)
                {
                    // The table holds three entries per sign, 36 in all, indexed by sign * 3 + the
                    // 10-degree third.
                    relation = drekanaSign[varshRasi[planet] * 3 +
                    (short)Math.Floor(
                    Astronomy.Modulo(GlobalFunction.VarshPhalSet.PlanetDegree[planet], 30) / 10)];
                    k = 0;
                    for (; k <= 6; k++)
                    {
                        // Signs map back to their owning planet 1..7 through the two owner tables.
                        // If none matches, the sign index stays in relation.
                        if (relation == ownSign[k] || relation == otherOwnSign[k])
                        {
                            relation = k + 1;
                            k = 6;
                        }
                    }
                    // The owner's friendship code gives (4 - code) * 2.5: 7.5, 5 or 2.5, or 10
                    // when the planet owns the drekana sign itself.
                    relation = friendship[planet][relation];
                    pPanchb[3][planet] = (4 - relation) * 2.5f;
                }
                planet = 1;
                for (; planet <= 7; planet++)
                {
                    // floor(degree * 0.3) counts 10/3-degree parts across the zodiac and is taken
                    // modulo 12. Example: 100 degrees gives 30, and 30 mod 12 = 6.
                    relation = (int)Astronomy.Modulo(
                    Math.Floor(
                    GlobalFunction.VarshPhalSet.PlanetDegree[planet] * 0.3), 12);
                    k = 0;
                    for (; k <= 6; k++)
                    {
                        if (relation == ownSign[k] || relation == otherOwnSign[k])
                        {
                            relation = k + 1;
                            k = 6;
                        }
                    }
                    // The last row scores 3.75, 2.5 or 1.25 for codes 1, 2 or 3, and 5 for the
                    // diagonal.
                    relation = friendship[planet][relation];
                    pPanchb[4][planet] = (4 - relation) * 1.25f;
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Returns twelve division signs (rows 0..11) for slots 0..10 of the return chart, all
        /// 0-based. They are computed from the degree within sign, and in some rows from the
        /// whole-zodiac degree. CallDwadasvargeeya and CallShowVPAmsa read all twelve rows for
        /// planets 1..7.
        /// </summary>
        public void CallVarshPhalDwadasvarga(out byte[][] pDwad)
        {
            byte planet, k, part, sub, oddSign, half;
            double degreeInSign;
            byte[] drekanaSign = new byte[] {
0,4,6,5,3,9,8,
0,4,1,5,3,10,8,
0,4,1,5,3,10,8,
7,4,1,2,3,10,11,
7,4,6,2,3,9,11,
7,
            };
            // navamsaSign holds the five signs for even-index signs (0, 2, ...) in entries 0..4,
            // and the five for odd-index signs in entries 5..9.
            byte[] navamsaSign = new byte[10] { 0, 10, 8, 2, 6, 1, 5, 11, 9, 7 };
            // Sign groups by 0-based index modulo 3: remainder 0 is movable, 1 is fixed, 2 is
            // dual.
            byte[] movableSigns = new byte[4] { 0, 3, 6, 9 };
            byte[] fixedSigns = new byte[4] { 1, 4, 7, 10 };
            byte[] dualSigns = new byte[4] { 2, 5, 8, 11 };
            // Twelve rows of 11 are allocated although only slots 0..10 are filled, one column per
            // slot.
            pDwad = new byte[12][];
            planet = 0;
            for (; planet < 12; planet++)
            {
                pDwad[planet] = new byte[11];
            }
            VarshphalInit();
            planet = 0;
            // Slot 10, the muntha, gets divisions as well, computed from the degree VarshphalInit
            // just set.
            for (; planet <= 10; planet++)
            {
                pDwad[0][planet] = varshRasi[planet];
                // oddSign is 1 for 0-based even sign indices, that is the first, third and so on,
                // and 0 for the rest.
                oddSign = (byte)Astronomy.Modulo(varshRasi[planet] + 1, 2);
                degreeInSign = Astronomy.Modulo(GlobalFunction.VarshPhalSet.PlanetDegree[planet], 30);
                // half becomes 1 only for the second half of an even sign or the first half of an
                // odd one. Those cases get 4 and the rest get 3.
                half = (byte)Math.Floor(degreeInSign / 15 + oddSign);
                // Example: sign 0 at 10 degrees gives floor(0.67 + 1) = 1, so 4; at 20 degrees it
                // gives floor(1.33 + 1) = 2, so 3. Both values are sign indices.
                pDwad[1][planet] = 4;
                if (half != 1)
                {
                    pDwad[1][planet] = 3;
                }
                half = (byte)Math.Floor(degreeInSign / 10);
                // half is reused here as the 10-degree third, 0..2.
                pDwad[2][planet] = drekanaSign[varshRasi[planet] * 3 + half];
                // Row 3 steps 3 signs for each 7.5-degree quarter.
                sub = (byte)Math.Floor(degreeInSign / 7.5);
                // Example: sign 5 at 20 degrees gives sub 2, so 5 + 6 = 11.
                pDwad[3][planet] =
                (byte)Astronomy.Modulo(varshRasi[planet] + sub * 3, 12);
                // Six-degree parts give 0..4. The half of the table used depends on sign parity,
                // with sub 1 for even-index signs.
                part = (byte)Math.Floor(degreeInSign / 6);
                sub = (byte)Astronomy.Modulo(varshRasi[planet] + 1, 2);
                if (sub == 1)
                { pDwad[4][planet] = navamsaSign[part]; } else { pDwad[4][planet] = navamsaSign[part + 5]; }
                // Five-degree parts give 0..5. Even-index signs count from 0 and odd-index signs
                // from 6.
                part = (byte)Math.Floor(degreeInSign / 5);
                if (sub == 1)
                { pDwad[5][planet] = part; } else { pDwad[5][planet] = (byte)(part + 6); }
                // Row 6 counts 30/7-degree parts across the whole zodiac.
                pDwad[6][planet] = (byte)Astronomy.Modulo((byte)Math.Floor(GlobalFunction.VarshPhalSet.
                PlanetDegree[planet] * 7 / 30), 12);
                // Row 7 splits into 3.75-degree parts, which are offset by 0, 4 or 1 for movable,
                // fixed or dual signs.
                sub = (byte)Math.Floor(degreeInSign / 3.75);
                // Example: 8 degrees gives sub 2, so fixed sign 4 gets 6 and dual sign 5 gets 3.
                // Since sub is at most 7, the dual case stays within 1..8 without Modulo.
                for (k = 0; k <= 3; k++)
                {
                    if (varshRasi[planet] == movableSigns[k])
                    {
                        pDwad[7][planet] = sub;
                        k = 3;
                    }
                    if (varshRasi[planet] == fixedSigns[k])
                    {
                        pDwad[7][planet] =
                        (byte)Astronomy.Modulo(sub + 4, 12);
                        k = 3;
                    }
                    if (varshRasi[planet] == dualSigns[k])
                    {
                        pDwad[7][planet] = (byte)(sub + 1);
                        k = 3;
                    }
                }
                // Row 8 uses the same 10/3-degree count as the last row of
                // CallVarshPhalPanchvargeeyaBala.
                pDwad[8][planet] =
                (byte)Astronomy.Modulo(Math.Floor(
                GlobalFunction.VarshPhalSet.PlanetDegree[planet] * 0.3), 12);
                // Row 9 adds 3-degree parts 0..9 to the sign, plus 8 for odd-index signs. Example:
                // sign 1 at 7 degrees gives 2 + 1 + 8 = 11.
                pDwad[9][planet] =
                (byte)Astronomy.Modulo(Math.Floor(degreeInSign / 3 + varshRasi[planet] + 8 *
                Astronomy.Modulo(varshRasi[planet], 2)), 12);
                // 2.7272... is 30/11, so the sign is split into eleven parts.
                part = (byte)Math.Floor(degreeInSign / 2.727272727272727);
                // Example: sign 3 at 6 degrees gives part 2 and sign 3 + 2 - 1 = 4. The first part
                // lands one sign before the planet's own.
                pDwad[10][planet] =
                (byte)Astronomy.Modulo(varshRasi[planet] + part - 1, 12);
                // 0.4 * degree counts 2.5-degree parts, 0..11, which are added to the sign.
                // Example: sign 2 at 13 degrees gives 5, so sign 7.
                pDwad[11][planet] =
                (byte)Astronomy.Modulo(varshRasi[planet] + (byte)Math.Floor(0.4 * degreeInSign), 12);
            }
        }
        /// <summary>
        /// Returns the friendship code between each planet 1..7 and the owner of its sign in each
        /// of the twelve division rows, with output columns at planet - 1. Codes read as in
        /// GetFriendship, with 0 when the planet owns that division sign.
        /// </summary>
        public void CallDwadasvargeeya(out byte[][] pDwadasvargeeya)
        {
            byte[][] dwad, friendship;
            short varga, planet, k, sign;
            byte[] ownSign = new byte[] { 4, 3, 0, 2, 8, 1, 9 };
            byte[] otherOwnSign = new byte[] { 4, 3, 7, 5, 11, 6, 10 };
            // Twelve rows of 8 are allocated; only columns 0..6 are written.
            pDwadasvargeeya = new byte[12][];
            varga = 0;
            for (; varga < 12; varga++)
            {
                pDwadasvargeeya[varga] = new byte[8];
            }
            VarshphalInit();
            GetFriendship(out friendship);
            // CallVarshPhalDwadasvarga runs VarshphalInit again, so both tables are built from the
            // same varshRasi.
            CallVarshPhalDwadasvarga(out dwad);
            varga = 0;
            // Every division sign has an owner among the two tables, so the inner search always
            // replaces it with a planet number.
            for (; varga <= 11; varga++)
            {
                for (planet = 1; planet <= 7; planet++)
                {
                    sign = dwad[varga][planet];
                    for (k = 0; k <= 6; k++)
                    {
                        if (sign == ownSign[k] || sign == otherOwnSign[k])
                        {
                            // As in the strength tables, the sign is replaced by its owner so
                            // friendship can be indexed by planet.
                            sign = (short)(k + 1);
                            k = 6;
                        }
                    }
                    pDwadasvargeeya[varga][planet - 1] = friendship[planet][sign];
                }
            }
        }
        /// <summary>
        /// Counts, for planets 1..7, in how many of the twelve division signs the owner relation is
        /// good, neutral or evil, and returns the totals plus a net verdict. Each division adds at
        /// most one to one counter, so the three totals sum to 12 per planet. Outputs are indexed
        /// by planet with index 0 unused.
        /// </summary>
        public void CallShowVPAmsa(out byte[] pGOODT, out byte[] pNEUT, out byte[] pEVILT, out byte[] pNET)
        {
            byte[] ownSign = new byte[] { 4, 3, 0, 2, 8, 1, 9 };
            byte[] otherOwnSign = new byte[] { 4, 3, 7, 5, 11, 6, 10 };
            byte[][] dwad, friendship;
            byte[][] good = new byte[12][];
            byte[][] neutral = new byte[12][];
            byte[][] evil = new byte[12][];
            // The four outputs are allocated before the try block, so they exist with zeros even
            // if the work fails.
            pGOODT = new byte[8];
            pNEUT = new byte[8];
            pEVILT = new byte[8];
            pNET = new byte[8];
            short varga = 0;
            for (; varga < 12; varga++)
            {
                good[varga] = new byte[8];
                neutral[varga] = new byte[8];
                evil[varga] = new byte[8];
            }
            #region "Try Block"
            try
            {
                VarshphalInit();
                GetFriendship(out friendship);
                CallVarshPhalDwadasvarga(out dwad);
                varga = 0;
                short planet;
                for (; varga <= 11; varga++)
                {
                    planet = 1;
                    for (; planet <= 7; planet++)
                    {
                        short k;
                        short sign = dwad[varga][planet];
                        for (k = 0; k <= 6; k++)
                        {
                            if (sign == ownSign[k] || sign == otherOwnSign[k])
                            {
                                sign = (short)(k + 1);
                                k = 6;
                            }
                        }
                        short relation = friendship[planet][sign];
                        // Codes 0 and 1 count as good, 2 as neutral and 3 as evil.
                        if (relation == 1 || relation == 0)
                        {
                            // Each division row is visited once per planet, so these per-row
                            // counters only ever reach 1.
                            good[varga][planet] = (byte)(good[varga][planet] + 1);
                        }
                        else if (relation == 2)
                        {
                            neutral[varga][planet] = (byte)(neutral[varga][planet] + 1);
                        }
                        else if (relation == 3)
                        {
                            evil[varga][planet] = (byte)(evil[varga][planet] + 1);
                        }
                    }
                }
                // The totals are built only after all twelve rows are classified.
                planet = 1;
                for (; planet <= 7; planet++)
                {
                    varga = 0;
                    for (; varga <= 11; varga++)
                    {
                        // Totals are summed over the twelve rows, so each lies in 0..12.
                        pGOODT[planet] += good[varga][planet];
                        pNEUT[planet] += neutral[varga][planet];
                        pEVILT[planet] += evil[varga][planet];
                    }
                    // pNET is 0 when good exceeds evil, 1 when evil exceeds good, and 2 on a tie.
                    if (pGOODT[planet] > pEVILT[planet])
                    { pNET[planet] = 0; }
                    else if (pGOODT[planet] < pEVILT[planet])
                    { pNET[planet] = 1; }
                    else { pNET[planet] = 2; }
                }
            }
            #endregion
            catch (Exception) { }
        }
        /// <summary>
        /// Awards 5 points per condition to planets 1..7 in four rows: 0 for standing in its joy
        /// house, 1 for own or exaltation sign, 2 for a gender house, and 3 for the day or night
        /// group. Houses are counted 0-based from the return lagna sign, and row 4 is allocated but
        /// not written.
        /// </summary>
        public void CallVarshPhalHarshaBala(out short[][] pHarsh)
        {
            Astronomy astro = new Astronomy();
            // House indices are 0-based counts from the lagna: femaleHouses are the 1st, 2nd, 3rd,
            // 7th, 8th and 9th, and maleHouses are the rest.
            byte[] femaleHouses = new byte[6] { 0, 1, 2, 6, 7, 8 };
            byte[] maleHouses = new byte[6] { 3, 4, 5, 9, 10, 11 };
            // joyHouse and exaltationSign are indexed by planet - 1. joyHouse holds a 0-based
            // house and exaltationSign a 0-based sign.
            byte[] joyHouse = new byte[7] { 8, 2, 5, 0, 10, 4, 11 };
            byte[] ownSign = new byte[7] { 4, 3, 0, 2, 8, 1, 9 };
            byte[] otherOwnSign = new byte[7] { 4, 3, 7, 5, 11, 6, 10 };
            byte[] exaltationSign = new byte[7] { 0, 1, 9, 5, 3, 11, 6 };
            // Five rows of eight are allocated so planets can index columns directly.
            pHarsh = new short[5][];
            short planet;
            short k = 0;
            for (; k < 5; k++)
            {
                pHarsh[k] = new short[8];
            }
            #region "Try Block"
            try
            {
                VarshphalInit();
                // varshRasi[0] is the return lagna sign, the origin of every house count below.
                planet = 1;
                short house;
                for (; planet <= 7; planet++)
                {
                    // Example: planet 2 in sign 6 with the lagna in sign 4 is in house 2, its joy
                    // house, and scores 5.
                    house = (byte)Astronomy.Modulo(varshRasi[planet] - varshRasi[0], 12);
                    if (house == joyHouse[planet - 1])
                    {
                        pHarsh[0][planet] = 5;
                    }
                    if (varshRasi[planet] == ownSign[planet - 1] ||
                    varshRasi[planet] == otherOwnSign[planet - 1] ||
                    varshRasi[planet] == exaltationSign[planet - 1])
                    {
                        pHarsh[1][planet] = 5;
                    }
                }
                // dayFound records whether the return time fell in daytime, which decides the
                // group that scores in row 3.
                short dayFound = 0;
                // Sunrise and sunset for the return day number are converted with TimeNum and
                // shifted by TotCor before being compared with the hour of TOB.
                double sunRise = astro.TimeNum(
                astro.SunRise(
                GlobalFunction.VarshPhalSet.DayNum)) +
                GlobalFunction.VarshPhalSet.TotCor;
                double sunSet = astro.TimeNum(
                astro.SunSet(
                GlobalFunction.VarshPhalSet.DayNum)) +
                GlobalFunction.VarshPhalSet.TotCor;
                planet = 1;
                // Planets 1, 3 and 5 form the group tested against daytime and the male houses.
                // The other loop covers 2, 4, 6 and 7.
                for (; planet <= 5; planet += 2)
                {
                    house = (byte)Astronomy.Modulo(varshRasi[planet] - varshRasi[0], 12);
                    // The day test is inclusive at both ends. CallVarshSahams uses a strict upper
                    // bound instead.
                    if (GlobalFunction.VarshPhalSet.TOB.Hour +
                    GlobalFunction.VarshPhalSet.TOB.Minute / 60.0 +
                    GlobalFunction.VarshPhalSet.TOB.Second / 3600.0 >= sunRise &&
                    GlobalFunction.VarshPhalSet.TOB.Hour +
                    GlobalFunction.VarshPhalSet.TOB.Minute / 60.0 +
                    GlobalFunction.VarshPhalSet.TOB.Second / 3600.0 <= sunSet)
                    {
                        // The day test does not depend on the planet, so in daytime each of
                        // planets 1, 3 and 5 scores in row 3.
                        pHarsh[3][planet] = 5;
                        dayFound = 1;
                    }
                    k = 0;
                    for (; k <= 5; k++)
                    {
                        // Example: lagna sign 0 and planet 3 in sign 4 give house 4, a male house.
                        if (house == maleHouses[k])
                        {
                            pHarsh[2][planet] = 5;
                        }
                    }
                }
                // If the return time did not fall between sunrise and sunset, the points go to
                // planets 2, 4, 6 and 7 instead.
                if (dayFound == 0)
                {
                    pHarsh[3][2] = 5;
                    pHarsh[3][4] = 5;
                    pHarsh[3][6] = 5;
                    pHarsh[3][7] = 5;
                }
                // The second group is checked against the female houses.
                planet = 2;
                for (; planet <= 7; planet += 2)
                {
                    house = (short)Astronomy.Modulo(varshRasi[planet] - varshRasi[0], 12);
                    k = 0;
                    for (; k <= 5; k++)
                    {
                        if (house == femaleHouses[k])
                        {
                            pHarsh[2][planet] = 5;
                        }
                    }
                    if (planet == 6)
                    {
                        // The step of 2 would skip 7. Resetting 6 to 5 makes the next step land on
                        // 7, so this loop visits 2, 4, 6 and then 7.
                        planet = 5;
                    }
                }
            }
            #endregion
            catch (Exception) { }
        }
        /// <summary>
        /// Chooses the year lord among five candidates: the natal lagna lord, the return lagna
        /// lord, the muntha sign lord, and a day or night pair taken from the sign of slot 1 or 2
        /// and the lagna triplicity. Each candidate scores 100 if its sign makes a listed aspect to
        /// the lagna, plus its summed five-part strength, and the highest score wins. pVIMSOPAKT
        /// returns that strength divided by 4 for planets 1..7.
        /// </summary>
        public void CallVarshphalVarsheshwar(out byte[] pLORD, out float[] pVIMSOPAKT, out byte[] pAspect, out byte pYearLord)
        {
            Astronomy astro = new Astronomy();
            short swap;
            // Index 4, meaning no listed aspect, contributes 0. The other four aspect codes each
            // add 100.
            short[] aspectStrength = new short[5] { 100, 100, 100, 100, 0 };
            // Triplicity lords indexed by the 0-based lagna sign, one table for day and one for
            // night.
            byte[] dayTriplicityLord = new byte[12] { 1, 6, 7, 6, 5, 2, 4, 3, 7, 3, 5, 2 };
            byte[] nightTriplicityLord = new byte[12] { 5, 2, 4, 3, 1, 6, 7, 6, 7, 3, 5, 2 };
            float[] strength = new float[8];
            byte[] order = new byte[5];
            short[] score = new short[5];
            byte i, planet;
            short flag = 0;
            pYearLord = 0;
            // The outputs are allocated before the try block, so pYearLord stays 0 if anything
            // below throws.
            pVIMSOPAKT = new float[8];
            pLORD = new byte[5];
            pAspect = new byte[5];
            #region "Try Block"
            try
            {
                VarshphalInit();
                double sunRise, sunSet;
                short house;
                float[][] panchb;
                // This call also runs VarshphalInit and fills varshRasi, which the candidate
                // lookups below read.
                CallVarshPhalPanchvargeeyaBala(out panchb);
                // order tracks the original candidate slot through the sort below.
                i = 0;
                for (; i <= 4; i++)
                {
                    order[i] = i;
                    score[i] = 0;
                }
                planet = 1;
                for (; planet <= 7; planet++)
                {
                    // strength keeps the undivided sum of rows 0..4, and it is this sum, not the
                    // divided value, that enters the score.
                    strength[planet] = 0f;
                    i = 0;
                    for (; i <= 4; i++)
                    {
                        strength[planet] += panchb[i][planet];
                    }
                }
                planet = 1;
                for (; planet <= 7; planet++)
                {
                    // The sum of the five parts is divided by 4, so a full 20 + 22.5 + 3.75 + 2.5
                    // + 1.25 = 50 reaches 12.5.
                    pVIMSOPAKT[planet] = strength[planet] / 4f;
                }
                // natalRasi[0] and varshRasi[0] are the natal and return lagna signs; slot 10 is
                // the muntha set by VarshphalInit.
                pLORD[0] = signLord[natalRasi[0]];
                pLORD[1] = signLord[varshRasi[0]];
                // pLORD holds planet numbers 1..7, which later index varshRasi and strength
                // directly.
                pLORD[2] = signLord[varshRasi[10]];
                sunRise = astro.TimeNum(astro.SunRise(GlobalFunction.VarshPhalSet.DayNum)) +
                GlobalFunction.VarshPhalSet.TotCor;
                sunSet = astro.TimeNum(astro.SunSet(GlobalFunction.VarshPhalSet.DayNum)) +
                GlobalFunction.VarshPhalSet.TotCor;
                // Day and night choose different candidates for slots 3 and 4.
                if (GlobalFunction.VarshPhalSet.TOB.Hour +
                GlobalFunction.VarshPhalSet.TOB.Minute / 60.0 +
                GlobalFunction.VarshPhalSet.TOB.Second / 3600.0 >= sunRise &&
                GlobalFunction.VarshPhalSet.TOB.Hour +
                GlobalFunction.VarshPhalSet.TOB.Minute / 60.0 +
                GlobalFunction.VarshPhalSet.TOB.Second / 3600.0 <= sunSet)
                {
                    pLORD[3] = signLord[varshRasi[1]];
                    // Daytime takes the lord of slot 1's sign and the day triplicity lord; night
                    // takes slot 2's sign lord and the night triplicity lord.
                    pLORD[4] = dayTriplicityLord[varshRasi[0]];
                }
                else
                {
                    pLORD[3] = signLord[varshRasi[2]];
                    pLORD[4] = nightTriplicityLord[varshRasi[0]];
                }
                i = 0;
                for (; i <= 4; i++)
                {
                    // house is the 1-based sign count from the lagna to the candidate planet's
                    // sign. Example: lagna sign 2 and candidate in sign 8 give 7, aspect code 3.
                    house = (short)(Astronomy.Modulo(varshRasi[pLORD[i]] - varshRasi[0], 12) + 1);
                    pAspect[i] = 4;
                    // House 5 or 9 gives 0, 3 or 11 gives 1, 4 or 10 gives 2, and 7 gives 3.
                    // Anything else stays 4.
                    if (house == 5 || house == 9)
                    {
                        pAspect[i] = 0;
                    }
                    else if (house == 3 || house == 11)
                    {
                        pAspect[i] = 1;
                    }
                    else if (house == 4 || house == 10)
                    {
                        pAspect[i] = 2;
                    }
                    else if (house == 7)
                    {
                        pAspect[i] = 3;
                    }
                }
                i = 0;
                for (; i <= 4; i++)
                {
                    // flag records whether any candidate has an aspect. It is then reused as the
                    // swap flag of the sort.
                    if (pAspect[i] != 4)
                    {
                        flag = 1;
                        break;
                    }
                }
                if (flag == 1)
                {
                    planet = 0;
                    for (; planet <= 4; planet++)
                    {
                        // strength is truncated when added into a short.
                        score[planet] = (short)(aspectStrength[pAspect[planet]] + strength[pLORD[planet]]);
                    }
                    // This bubble sort runs ascending, carrying order along, so order[4] names the
                    // highest score. Ties keep their earlier position.
                    do
                    {
                        // Example: scores 100, 150, 150, 90, 120 sort to 90, 100, 120, 150, 150
                        // with order 3, 0, 4, 1, 2, so slot 2 wins the tie with slot 1.
                        flag = 0;
                        for (i = 0; i <= 3; i++)
                        {
                            if (score[i] > score[i + 1])
                            {
                                swap = score[i + 1];
                                score[i + 1] = score[i];
                                score[i] = swap;
                                swap = order[i + 1];
                                order[i + 1] = order[i];
                                order[i] = (byte)swap;
                                flag = 1;
                            }
                        }
                    } while (flag == 1);
                }
                else
                {
                    i = 0;
                    for (; i <= 4; i++)
                    {
                        score[i] = (short)strength[pLORD[i]];
                    }
                    // When none of the candidates has an aspect, slot 2 is chosen directly. The
                    // scores computed just above are not used.
                    order[4] = 2;
                }
                // The winning slot is translated to its planet number.
                pYearLord =
                pLORD[order[4]];
            }
            #endregion
            catch (Exception) { }
        }
        /// <summary>
        /// Computes 50 saham degrees from the return chart, then a timing value for each from sign
        /// rise spans. Each saham sets sahamFirst, sahamSecond and often workDegree, calls
        /// CalcSaham and copies resultDegree. Some sahams reuse earlier ones, so the order of the
        /// assignments matters. pRasi1 returns the 0-based sign of each saham, and pAddDays the day
        /// number of the return date at midnight.
        /// </summary>
        public void CallVarshSahams(out short[] pRasi1, out double[] pSAHAM, out double[] pDOF, out double pAddDays)
        {
            Astronomy astro = new Astronomy();
            double[] riseMinutes = new double[13];
            pAddDays = 0;
            // All 50 entries are allocated up front; a failure part way leaves the later ones at
            // 0.
            pSAHAM = new double[50];
            pDOF = new double[50];
            pRasi1 = new short[50];
            #region "Try Block"
            try
            {
                VarshphalInit();
                double sunRise, sunSet;
                short i;
                double baseDay, startDay, offset;
                int savedDayBirth;
                double hour, minute, second;
                House_KP houses = new House_KP();
                // Bhava middles come from cusps 1 and 10 of the return chart and feed several
                // sahams below.
                houses.FillBhava(
                GlobalFunction.VarshPhalSet.Cusp[1],
                GlobalFunction.VarshPhalSet.Cusp[10]);
                // startDay stays 0, so baseDay below depends only on the chart time.
                startDay = 0;
                GlobalFunction.VarshPhalSet.OptSunRise =
                false;
                sunRise = astro.TimeNum(astro.SunRise(
                GlobalFunction.VarshPhalSet.DayNum)) +
                GlobalFunction.VarshPhalSet.TotCor;
                sunSet = astro.TimeNum(
                astro.SunSet(GlobalFunction.VarshPhalSet.DayNum))
                + GlobalFunction.VarshPhalSet.TotCor;
                // The return time components are kept for the day test here and again for baseDay
                // below.
                hour = GlobalFunction.VarshPhalSet.TOB.Hour;
                minute = GlobalFunction.VarshPhalSet.TOB.Minute;
                second = GlobalFunction.VarshPhalSet.TOB.Second;
                // Unlike the Harsha and year-lord tests, the sunset bound here is exclusive.
                if (hour + minute / 60.0 + second / 3600.0 >= sunRise &&
                hour + minute / 60.0 + second / 3600.0 < sunSet)
                {
                    dayBirth = 1;
                }
                else
                {
                    dayBirth = 0;
                }
                // dayBirth is a field that many single sahams override to 1. This copy is what
                // restores the real day or night state after each of those.
                savedDayBirth = dayBirth;
                // workDegree is set to slot 0 before the first call and stays there until
                // reassigned. Any saham that does not set it uses the last value assigned.
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[2];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[1];
                workDegree = GlobalFunction.VarshPhalSet.PlanetDegree[0];
                CalcSaham();
                pSAHAM[0] = resultDegree;
                // No workDegree is set here, so this saham reuses slot 0 from above.
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[1];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[2];
                CalcSaham();
                pSAHAM[1] = resultDegree;
                pSAHAM[2] = pSAHAM[1];
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[5];
                // This saham and several later ones take pSAHAM[0] as an input, so pSAHAM[0] must
                // be computed first.
                sahamSecond = pSAHAM[0];
                CalcSaham();
                pSAHAM[3] = resultDegree;
                sahamFirst = pSAHAM[1];
                sahamSecond = pSAHAM[0];
                // workDegree becomes slot 6 for this call only, because the next saham resets it
                // to slot 0.
                workDegree = GlobalFunction.VarshPhalSet.PlanetDegree[6];
                CalcSaham();
                pSAHAM[4] = resultDegree;
                sahamFirst = pSAHAM[0];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[3];
                workDegree = GlobalFunction.VarshPhalSet.PlanetDegree[0];
                CalcSaham();
                pSAHAM[5] = resultDegree;
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[7];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[6];
                CalcSaham();
                pSAHAM[6] = resultDegree;
                // For this saham a lagna whose Astronomy.RLord is 3 forces day order. The real
                // state is restored after the call.
                if (Astronomy.RLord(varshRasi[0]) == 3)
                {
                    sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[5];
                    sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[3];
                    dayBirth = 1;
                }
                else
                {
                    sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[3];
                    // Otherwise the second input is the lord of the return lagna sign, looked up
                    // through signLord.
                    sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[signLord[varshRasi[0]]];
                }
                CalcSaham();
                dayBirth = (byte)savedDayBirth;
                pSAHAM[7] = resultDegree;
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[5];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[7];
                // Setting dayBirth = 1 around the call makes CalcSaham keep the written order
                // whatever the real time.
                dayBirth = 1;
                CalcSaham();
                dayBirth = (byte)savedDayBirth;
                pSAHAM[8] = resultDegree;
                // This test, and the later ones on dayBirth, read the restored real day or night
                // state, not a forced one.
                if (dayBirth == 0)
                {
                    // The night branch chooses different inputs and work degree, and the real
                    // dayBirth of 0 still swaps the first two inside CalcSaham, giving first slot
                    // 1 and second slot 5.
                    sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[5];
                    sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[1];
                    workDegree = GlobalFunction.VarshPhalSet.PlanetDegree[2];
                }
                else
                {
                    sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[5];
                    sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[2];
                    workDegree = GlobalFunction.VarshPhalSet.PlanetDegree[1];
                }
                CalcSaham();
                pSAHAM[9] = resultDegree;
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[7];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[1];
                workDegree = GlobalFunction.VarshPhalSet.PlanetDegree[0];
                CalcSaham();
                pSAHAM[10] = resultDegree;
                // pSAHAM[11] copies pSAHAM[10], just as entries 2, 15, 20, 36 and 37 copy earlier
                // entries.
                pSAHAM[11] = pSAHAM[10];
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[2];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[6];
                CalcSaham();
                pSAHAM[12] = resultDegree;
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[5];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[2];
                dayBirth = 1;
                CalcSaham();
                dayBirth = (byte)savedDayBirth;
                pSAHAM[13] = resultDegree;
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[7];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[5];
                dayBirth = 1;
                CalcSaham();
                dayBirth = (byte)savedDayBirth;
                pSAHAM[14] = resultDegree;
                pSAHAM[15] = pSAHAM[12];
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[3];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[4];
                CalcSaham();
                pSAHAM[16] = resultDegree;
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[0];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[2];
                CalcSaham();
                pSAHAM[17] = resultDegree;
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[2];
                sahamSecond =
                GlobalFunction.VarshPhalSet.PlanetDegree[
                (int)Astronomy.RLord(
                GlobalFunction.VarshPhalSet.Rasi[0])];
                CalcSaham();
                pSAHAM[18] = resultDegree;
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[5];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[3];
                CalcSaham();
                pSAHAM[19] = resultDegree;
                pSAHAM[20] = pSAHAM[19];
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[5];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[7];
                // workDegree is slot 4 for this call; the next saham resets it to slot 0.
                workDegree = GlobalFunction.VarshPhalSet.PlanetDegree[4];
                CalcSaham();
                pSAHAM[21] = resultDegree;
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[4];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[2];
                workDegree = GlobalFunction.VarshPhalSet.PlanetDegree[0];
                dayBirth = 1;
                CalcSaham();
                dayBirth = (byte)savedDayBirth;
                pSAHAM[22] = resultDegree;
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[2];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[4];
                workDegree = GlobalFunction.VarshPhalSet.PlanetDegree[0];
                CalcSaham();
                pSAHAM[23] = resultDegree;
                // Bhava middles are whole-zodiac degrees, so degree / 30 gives the 0-based sign
                // that the next sahams look up in signLord.
                sahamFirst = houses.BhavaMiddle[8];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[2];
                workDegree = GlobalFunction.VarshPhalSet.PlanetDegree[7];
                dayBirth = 1;
                CalcSaham();
                dayBirth = (byte)savedDayBirth;
                pSAHAM[24] = resultDegree;
                sahamFirst = houses.BhavaMiddle[9];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[signLord[
                (short)Math.Floor(houses.BhavaMiddle[9] / 30)]];
                workDegree = GlobalFunction.VarshPhalSet.PlanetDegree[0];
                dayBirth = 1;
                CalcSaham();
                dayBirth = (byte)savedDayBirth;
                pSAHAM[25] = resultDegree;
                sahamFirst = houses.BhavaMiddle[2];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[signLord[
                (short)Math.Floor(houses.BhavaMiddle[2] / 30)]];
                dayBirth = 1;
                CalcSaham();
                dayBirth = (byte)savedDayBirth;
                pSAHAM[26] = resultDegree;
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[6];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[1];
                dayBirth = 1;
                CalcSaham();
                dayBirth = (byte)savedDayBirth;
                pSAHAM[27] = resultDegree;
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[2];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[7];
                CalcSaham();
                pSAHAM[28] = resultDegree;
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[2];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[4];
                dayBirth = 1;
                CalcSaham();
                dayBirth = (byte)savedDayBirth;
                pSAHAM[29] = resultDegree;
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[7];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[1];
                // workDegree uses the planet that Astronomy.RLord returns for slot 1's stored
                // Rasi.
                workDegree =
                GlobalFunction.VarshPhalSet.PlanetDegree[
                (int)Astronomy.RLord(
                GlobalFunction.VarshPhalSet.Rasi[1])];
                // Day and night compute saham 30 differently. The night branch replaces all three
                // inputs and forces day order.
                if (dayBirth == 1)
                {
                    CalcSaham();
                    pSAHAM[30] = resultDegree;
                }
                else
                {
                    sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[7];
                    sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[2];
                    workDegree =
                    GlobalFunction.VarshPhalSet.PlanetDegree[
                    (int)Astronomy.RLord(GlobalFunction.VarshPhalSet.Rasi[2])];
                    dayBirth = 1;
                    CalcSaham();
                    dayBirth = (byte)savedDayBirth;
                    pSAHAM[30] = resultDegree;
                }
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[6];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[7];
                workDegree = GlobalFunction.VarshPhalSet.PlanetDegree[0];
                dayBirth = 1;
                CalcSaham();
                dayBirth = (byte)savedDayBirth;
                pSAHAM[31] = resultDegree;
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[5];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[4];
                CalcSaham();
                pSAHAM[32] = resultDegree;
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[7];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[2];
                // workDegree is bhava middle 6 for this call only.
                workDegree = houses.BhavaMiddle[6];
                dayBirth = 1;
                CalcSaham();
                dayBirth = (byte)savedDayBirth;
                pSAHAM[33] = resultDegree;
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[6];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[3];
                workDegree = GlobalFunction.VarshPhalSet.PlanetDegree[0];
                dayBirth = 1;
                CalcSaham();
                dayBirth = (byte)savedDayBirth;
                pSAHAM[34] = resultDegree;
                // pSAHAM[2] equals pSAHAM[1], so this uses the second saham as its first input.
                sahamFirst = pSAHAM[2];
                sahamSecond = pSAHAM[0];
                dayBirth = 1;
                CalcSaham();
                dayBirth = (byte)savedDayBirth;
                pSAHAM[35] = resultDegree;
                pSAHAM[36] = pSAHAM[3];
                pSAHAM[37] = pSAHAM[3];
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[3];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[7];
                workDegree = GlobalFunction.VarshPhalSet.PlanetDegree[4];
                CalcSaham();
                pSAHAM[38] = resultDegree;
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[3];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[4];
                workDegree = GlobalFunction.VarshPhalSet.PlanetDegree[0];
                dayBirth = 1;
                CalcSaham();
                dayBirth = (byte)savedDayBirth;
                pSAHAM[39] = resultDegree;
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[3];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[7];
                workDegree = GlobalFunction.VarshPhalSet.PlanetDegree[4];
                // dayBirth is back to its real value here, because every forced change above has
                // been restored.
                if (dayBirth == 1)
                {
                    CalcSaham();
                    pSAHAM[40] = resultDegree;
                }
                else
                {
                    sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[2];
                    sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[7];
                    workDegree = GlobalFunction.VarshPhalSet.PlanetDegree[0];
                    dayBirth = 1;
                    CalcSaham();
                    dayBirth = (byte)savedDayBirth;
                    pSAHAM[40] = resultDegree;
                }
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[3];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[7];
                workDegree = GlobalFunction.VarshPhalSet.PlanetDegree[0];
                CalcSaham();
                pSAHAM[41] = resultDegree;
                sahamFirst = pSAHAM[0];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[3];
                CalcSaham();
                pSAHAM[42] = resultDegree;
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[7];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[5];
                CalcSaham();
                pSAHAM[43] = resultDegree;
                sahamFirst = pSAHAM[0];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[4];
                // For this saham the work degree is the same value as the second input.
                workDegree = sahamSecond;
                CalcSaham();
                pSAHAM[44] = resultDegree;
                // These literal degree values feed the first input directly in place of a planet
                // position.
                sahamFirst = 10;
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[1];
                workDegree = GlobalFunction.VarshPhalSet.PlanetDegree[0];
                // In daytime the literal 10 and slot 1 are used. At night the literal 33 and slot
                // 2 are used with day order forced.
                if (dayBirth == 1)
                {
                    CalcSaham();
                    pSAHAM[45] = resultDegree;
                }
                else
                {
                    sahamFirst = 33;
                    sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[2];
                    dayBirth = 1;
                    CalcSaham();
                    dayBirth = (byte)savedDayBirth;
                    pSAHAM[45] = resultDegree;
                }
                sahamFirst = 105;
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[7];
                CalcSaham();
                pSAHAM[46] = resultDegree;
                sahamFirst = pSAHAM[0];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[7];
                CalcSaham();
                pSAHAM[47] = resultDegree;
                sahamFirst = GlobalFunction.VarshPhalSet.PlanetDegree[6];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[2];
                dayBirth = 1;
                CalcSaham();
                dayBirth = (byte)savedDayBirth;
                pSAHAM[48] = resultDegree;
                sahamFirst = pSAHAM[0];
                sahamSecond = GlobalFunction.VarshPhalSet.PlanetDegree[1];
                // The last saham uses bhava middle 11 as its work degree.
                workDegree = houses.BhavaMiddle[11];
                CalcSaham();
                pSAHAM[49] = resultDegree;
                // sahamDate carries the return date into CalcSignRiseTime.
                sahamDate.Day = GlobalFunction.VarshPhalSet.DOB.Day;
                sahamDate.Month = GlobalFunction.VarshPhalSet.DOB.Month;
                // The year stored here has GlobalFunction.apn subtracted. CalcSignRiseTime adds it
                // back.
                sahamDate.Year = GlobalFunction.VarshPhalSet.DOB.Year -
                GlobalFunction.apn;
                DateTime yearStart, birthDate;
                TimeSpan span;
                span = new TimeSpan();
                // yearStart is 1 January of the prediction year and birthDate is the return date
                // on VarshPhalSet. Their difference gives the day count.
                yearStart = new DateTime(
                (int)GlobalFunction.VarshPhalSet.OptPredictionYear, 1, 1);
                birthDate = new DateTime(GlobalFunction.VarshPhalSet.DOB.Year,
                GlobalFunction.VarshPhalSet.DOB.Month, GlobalFunction.VarshPhalSet.DOB.Day);
                // Example: a return on 15 March in a common year is 73 days after 1 January, so
                // dayOfYear is 74. A return date before 1 January of the prediction year gives a
                // negative count.
                span = birthDate.Subtract(yearStart);
                // The day number within the prediction year, counted from 1 January as day 1.
                dayOfYear = span.Days + 1;
                // baseDay is negative: it steps back from the chart time by the hour of birth plus
                // TotCor, expressed in days.
                baseDay = startDay - (hour + minute / 60.0 + second / 3600.0 +
                GlobalFunction.VarshPhalSet.TotCor) / 24;
                // The twelve signs are taken in order starting from the return lagna sign.
                i = 0;
                for (; i <= 11; i++)
                {
                    // Every sign starts from the same baseDay, and CalcSignRiseTime adds that
                    // sign's rise time. signDegree steps round the zodiac from the lagna sign.
                    riseDay = baseDay;
                    signDegree = (short)(Astronomy.Modulo(i + varshRasi[0], 12) * 30);
                    CalcSignRiseTime();
                    // The fractional day of each rise is scaled by 24 * 2.5 * 60 = 3600 per day,
                    // so half a day becomes 1800. Results are stored by 0-based sign.
                    riseMinutes[(int)Astronomy.Modulo(i + varshRasi[0], 12)] =
                    (riseDay - Math.Floor(riseDay)) * 24 * 2.5 * 60;
                }
                // The first sign's rise value is kept before the array is overwritten with
                // differences. This lets sign 11 wrap back to sign 0.
                riseDay = riseMinutes[0];
                i = 0;
                for (; i <= 10; i++)
                {
                    // Each slot becomes the span until the next sign rises, reduced by Modulo with
                    // 3600. The spans are indexed by sign, not by house.
                    riseMinutes[i] =
                    Astronomy.Modulo(riseMinutes[(int)Astronomy.Modulo(i + 1, 12)] - riseMinutes[i], 3600);
                }
                // Example: rise values of 3500 for sign 11 and 100 for sign 0 give a span of
                // Modulo(100 - 3500, 3600) = 200.
                riseMinutes[11] =
                Astronomy.Modulo(riseDay - riseMinutes[11], 3600);
                // pRasi1, pDOF and the saham loop all use the 0-based sign of each saham.
                i = 0;
                for (; i <= 49; i++)
                {
                    // pRasi1 is the 0-based sign of each saham.
                    pRasi1[i] = (short)Math.Floor(pSAHAM[i] / 30);
                    houseIndex = (byte)Astronomy.Modulo(pRasi1[i] - varshRasi[0], 12);
                    // offset is the forward distance from the degree of the saham sign's lord to
                    // the saham, times that sign's rise span, divided by 300. Example: a saham 30
                    // degrees past its lord in a sign whose span is 300 gives 30.
                    offset = Astronomy.Modulo(
                    pSAHAM[i] -
                    GlobalFunction.VarshPhalSet.PlanetDegree[
                    signLord[pRasi1[i]]], 360) * riseMinutes[pRasi1[i]] / 300;
                    pDOF[i] = baseDay + offset;
                }
                // date and time are built at 00:00 on the return date.
                DtType date = new DtType();
                date.Year = GlobalFunction.VarshPhalSet.DOB.Year;
                date.Month = GlobalFunction.VarshPhalSet.DOB.Month;
                date.Day = GlobalFunction.VarshPhalSet.DOB.Day;
                TmType time = new TmType();
                time.Hour = 0;
                time.Minute = 0;
                time.Second = 0;
                // pAddDays is the day number of the return date at 00:00.
                pAddDays = astro.Days(date, time);
            }
            #endregion
            catch (Exception) { }
        }
        /// <summary>
        /// Computes one saham from the fields sahamFirst, sahamSecond, workDegree and dayBirth into
        /// resultDegree. The night swap changes the input fields themselves, so after a night call
        /// they hold swapped values. Example at night: first 40, second 100 and work 10 are swapped
        /// to 100 and 40, which is the daytime case traced below.
        /// </summary>
        private void CalcSaham()
        {
            #region "Try Block"
            try
            {
                double swap;
                // At night the two input degrees are swapped, so every caller gives them in
                // daytime order. Callers that set dayBirth = 1 force the daytime order and restore
                // savedDayBirth straight after.
                if (dayBirth == 0)
                { swap = sahamFirst; sahamFirst = sahamSecond; sahamSecond = swap; }
                // count records how many of three ordering tests hold. Two or more mean no
                // correction is added; otherwise 30 is added. Example: first 100, second 40, work
                // 10 gives only the first test true, so the result is 100 - 40 + 10 + 30 = 100.
                short count = 0;
                if (workDegree <= sahamFirst)
                { count++; }
                if (workDegree >= sahamSecond)
                { count++; }
                if (sahamFirst < sahamSecond)
                { count++; }
                // Example in daytime: first 40, second 100 and work 10 satisfy the first and third
                // tests, so no correction is added and the result is Modulo(-50, 360) = 310.
                if (count > 1)
                { count = 0; }
                else
                { count = 30; }
                // The result is reduced by Modulo with 360 and left in resultDegree, which each
                // caller copies out before the next call overwrites it.
                resultDegree = Astronomy.Modulo(sahamFirst - sahamSecond + workDegree + count, 360);
            }
            #endregion
            catch (Exception) { }
        }
        /// <summary>
        /// Computes when the sign starting at signDegree rises at the return location. It converts
        /// the sign start to right ascension and declination, applies the ascensional difference
        /// for the latitude, and turns the result into local hours using a sidereal time for the
        /// date. It reads riseDay, signDegree, sahamDate.Year and dayOfYear, and writes riseDay and
        /// riseTime.
        /// </summary>
        private void CalcSignRiseTime()
        {
            #region "Try Block"
            try
            {
                // The time is counted in Julian centuries from 29218.5 days before the riseDay
                // origin. obliquity is derived from it.
                double century = (29218.5 + riseDay) / 36525.0;
                // toRadian and toDegree approximate pi / 180 and 180 / pi.
                double toRadian = 0.01745329277777778;
                double toDegree = 57.29577866666166;
                // The sign start is shifted by VarshPhalSet.Dayan before the conversion.
                double longitude = Astronomy.Modulo(signDegree + GlobalFunction.VarshPhalSet.Dayan, 360);
                // Obliquity falls linearly with centuries; at century 0 it is 23.4522944 degrees.
                double obliquity = 23.4522944 -
                0.0130125 * century;
                double latitude =
                GlobalFunction.VarshPhalSet.dLatitude * toRadian;
                double rightAscension =
                Math.Atan(Math.Tan(longitude * toRadian) * Math.Cos(obliquity * toRadian));
                // Atan only returns -90..90 degrees. Adding pi for longitudes between 90 and 270
                // puts the right ascension in the correct half.
                if (longitude > 90 && longitude < 270)
                { rightAscension += 3.1415927; }
                double sinDeclination = Math.Sin(longitude * toRadian) *
                Math.Sin(obliquity * toRadian);
                // tan is rebuilt from sin as sin / sqrt(1 - sin²). This fails when the declination
                // reaches ±90, which the obliquity keeps out of reach.
                double tanDeclination = sinDeclination /
                Math.Sqrt(1 - sinDeclination * sinDeclination);
                // sinAscDiff is tan(declination) * tan(latitude).
                double sinAscDiff = tanDeclination * Math.Tan(latitude);
                // This is asin written as atan(x / sqrt(1 - x²)). It yields NaN when |x| >= 1, as
                // happens at high latitudes.
                double ascDiff = Math.Atan(sinAscDiff /
                Math.Sqrt(1 - sinAscDiff * sinAscDiff));
                // riseHour takes right ascension minus the ascensional difference, subtracts a
                // quarter turn, and converts from degrees to hours at 15 degrees per hour.
                double riseHour = ((rightAscension - ascDiff) * toDegree - 90) / 15;
                // Longitude in hours, at 15 degrees per hour.
                double longitudeHours =
                GlobalFunction.VarshPhalSet.dLongitude / 15;
                double daysSince, siderealAtStart, localTime;
                // yearsSince counts from 1980, with apn added back to the stored year. Example:
                // 1985 gives 5, leapDays floor(8 / 4) = 2 and daysSince 1827; 1979 gives -1,
                // leapDays -1 and daysSince -366.
                int yearsSince = sahamDate.Year + GlobalFunction.apn - 1980;
                int leapDays =
                (int)Math.Floor((yearsSince + 3) / 4.0);
                if (yearsSince < 0)
                { leapDays = (int)Math.Floor(yearsSince / 4.0); }
                // Years up to 1900 get one more day, because 1900 is not a leap year.
                if (sahamDate.Year + GlobalFunction.apn < 1900 || sahamDate.Year + GlobalFunction.apn == 1900)
                { leapDays++; }
                daysSince = 365 * yearsSince + leapDays;
                // siderealAtStart is reduced to 0..24 hours by Modulo.
                siderealAtStart = Astronomy.Modulo(17.411472 - daysSince / 365.2422 * 24, 24);
                // 1.002738 is the sidereal to solar rate, and 0.0657098 hours is the daily
                // sidereal gain.
                localTime = (riseHour + longitudeHours * 0.002738 + siderealAtStart - dayOfYear * 0.0657098) /
                1.002738;
                // The 0.0001 hour nudge keeps a value that would land exactly on 24 from wrapping
                // to 0 too early.
                riseTime = Astronomy.Modulo(Math.Floor(localTime / 24) * 0.0657098 / 1.002738 + localTime -
                GlobalFunction.VarshPhalSet.TCor + 0.0001, 24);
                // riseDay advances by the rise hour as a fraction of a day.
                riseDay += riseTime / 24;
                localTime = GlobalFunction.VarshPhalSet.TOB.Hour +
                GlobalFunction.VarshPhalSet.TOB.Minute / 60.0 +
                GlobalFunction.VarshPhalSet.TOB.Second / 3600.0;
                // A rise earlier than the chart time moves to the next rise: one sidereal day
                // (0.9972696 days, 23.93447 hours) later.
                if (riseTime < localTime)
                {
                    riseDay += 0.9972696;
                    riseTime = Astronomy.Modulo(riseTime + 23.93447, 24);
                }
            }
            #endregion
            catch (Exception) { }
        }
        /// <summary>
        /// Gives the 1-based house of the muntha and of its sign lord, both counted from the return
        /// lagna. result is 1 or 0 depending on the muntha house.
        /// </summary>
        internal void GetMunthaHouses(short option, ref short house, ref short lordHouse,
        ref short result)
        {
            #region "Try Block"
            try
            {
                VarshphalInit();
                // Rasi is 1-based, but the offset cancels in the difference. Example: muntha in
                // Rasi 3 and lagna in Rasi 11 give Modulo(-8, 12) = 4, so house 5.
                house = (short)(Astronomy.Modulo(
                GlobalFunction.VarshPhalSet.Rasi[10] -
                GlobalFunction.VarshPhalSet.Rasi[0], 12) + 1);
                // lordHouse places the planet that Astronomy.RLord returns for the muntha sign,
                // using that planet's stored Rasi.
                lordHouse = (short)(Astronomy.Modulo(
                GlobalFunction.VarshPhalSet.Rasi[
                (int)Astronomy.RLord(GlobalFunction.VarshPhalSet.Rasi[10])] -
                GlobalFunction.VarshPhalSet.Rasi[0], 12) + 1);
                // Houses 4, 6, 7, 8 and 12 give result 1.
                if (house == 7 || house == 8 || house == 12 || house == 4 || house == 6)
                { result = 1; }
                else
                { result = 0; }
            }
            #endregion
            catch (Exception) { }
        }
        /// <summary>
        /// Works like GetMunthaHouses, except that lordHouse places the lord of the lagna sign.
        /// Option 3 grades the muntha house in three levels and returns the year lord in house.
        /// </summary>
        internal void GetMunthaAndLagnaLordHouses(short option, ref short house, ref short lordHouse, ref short result)
        {
            #region "Try Block"
            try
            {
                float[] vimsopak = new float[8];
                byte[] lords = new byte[5];
                byte[] aspects = new byte[5];
                byte yearLord = 0;
                // CallVarshphalVarsheshwar runs VarshphalInit, which refreshes slot 10 before the
                // muntha house below is read.
                CallVarshphalVarsheshwar(out lords, out vimsopak, out aspects, out yearLord);
                house = (short)(Astronomy.Modulo(
                GlobalFunction.VarshPhalSet.Rasi[10] -
                GlobalFunction.VarshPhalSet.Rasi[0], 12) + 1);
                lordHouse = (short)(Astronomy.Modulo(
                GlobalFunction.VarshPhalSet.Rasi[
                (int)Astronomy.RLord(GlobalFunction.VarshPhalSet.Rasi[0])] -
                GlobalFunction.VarshPhalSet.Rasi[0], 12) + 1);
                // Option 3 grades the house in three levels. Other options use the same two-level
                // rule as GetMunthaHouses.
                if (option == 3)
                {
                    // Example with option 3: house 2 gives 1, house 8 gives 2 and house 10 gives
                    // 0.
                    if (house == 7 || house == 8 || house == 12)
                    { result = 2; }
                    else if (house == 2 || house == 4 || house == 6)
                    { result = 1; }
                    else
                    { result = 0; }
                }
                else
                {
                    if (house == 7 || house == 8 || house == 12 || house == 4 || house == 6)
                    { result = 1; }
                    else { result = 0; }
                }
                // For option 3, house carries the year lord returned by CallVarshphalVarsheshwar,
                // not a house number.
                if (option == 3)
                { house = yearLord; }
                else { house = lordHouse; }
            }
            #endregion
            catch (Exception) { }
        }
        /// <summary>
        /// Loads the base text of one of four reading tables into GlobalFunction.gPredictionText,
        /// with house, result and the second key all 0. An OptSub outside 0..3 leaves the text
        /// unchanged but still sets PredictionFromDBFlag.
        /// </summary>
        public void CallVPReadingNotes(int OptSub, byte currentLangCode)
        {
            #region "Try Block"
            try
            {
                string tableName = string.Empty;
                short house = 0;
                short result = 0;
                GlobalFunction.SetLanguageChanges(currentLangCode);
                int option = OptSub;
                switch (option)
                {
                    case 0:
                        tableName = q.ahw(340674062);
                        GlobalFunction.gPredictionText =
                        GlobalFunction.PredictionDB.GetDBFieldValue(tableName, 0, (ushort)house, 0, 0, 0, 0, 0, 0, (ushort)result);
                        break;
                    case 1:
                        tableName = q.ahw(340674478);
                        GlobalFunction.gPredictionText =
                        GlobalFunction.PredictionDB.GetDBFieldValue(tableName, 0, (ushort)house, 0, 0, 0, 0, 0, 0, (ushort)result);
                        break;
                    case 2:
                        tableName = q.ahw(340674463);
                        GlobalFunction.gPredictionText =
                        GlobalFunction.PredictionDB.GetDBFieldValue(tableName, 0, (ushort)house, 0, 0, 0, 0, 0, 0, (ushort)result);
                        break;
                    case 3:
                        tableName = q.ahw(340674505);
                        GlobalFunction.gPredictionText =
                        GlobalFunction.PredictionDB.GetDBFieldValue(tableName, 0, (ushort)house, 0, 0, 0, 0, 0, 0, (ushort)result);
                        break;
                }
                GlobalFunction.PredictionFromDBFlag = true;
            }
            #endregion
            catch (Exception) { }
        }
        /// <summary>
        /// Loads a reading for the muntha or a lord placement into gPredictionText, keyed by
        /// VarshPhalSet.Sex, a house or year-lord value, and the result grade. It uses the same
        /// four tables as CallVPReadingNotes.
        /// </summary>
        public void CallVPReading(int OptSub, byte currentLangCode)
        {
            #region "Try Block"
            try
            {
                string tableName = string.Empty;
                short house = 0;
                short result = 0;
                short lordHouse = 0;
                GlobalFunction.SetLanguageChanges(currentLangCode);
                int option = OptSub;
                switch (option)
                {
                    case 0:
                        // Case 0 keys the table by the muntha house and its 0/1 result.
                        GetMunthaHouses(1, ref house, ref lordHouse, ref result);
                        tableName = q.ahw(340674062);
                        GlobalFunction.gPredictionText =
                        GlobalFunction.PredictionDB.GetDBFieldValue(tableName,
                        (ushort)GlobalFunction.VarshPhalSet.Sex,
                        (ushort)house, 0, 0, 0, 0, 0, 0, (ushort)result);
                        break;
                    case 1:
                        GetMunthaHouses(2, ref house, ref lordHouse, ref result);
                        tableName = q.ahw(340674478);
                        // The reading uses the lord's house in place of the muntha house.
                        house = lordHouse;
                        GlobalFunction.gPredictionText =
                        GlobalFunction.PredictionDB.GetDBFieldValue(tableName,
                        (ushort)GlobalFunction.VarshPhalSet.Sex,
                        (ushort)house, 0, 0, 0, 0, 0, 0, (ushort)result);
                        break;
                    case 2:
                        // Case 2 passes option 3, so house holds the year lord and result the
                        // three-level grade.
                        GetMunthaAndLagnaLordHouses(3, ref house, ref lordHouse, ref result);
                        tableName = q.ahw(340674463);
                        GlobalFunction.gPredictionText =
                        GlobalFunction.PredictionDB.GetDBFieldValue(tableName,
                        (ushort)GlobalFunction.VarshPhalSet.Sex,
                        (ushort)house, 0, 0, 0, 0, 0, 0, (ushort)result);
                        break;
                    case 3:
                        // Case 3 uses the two-level grade, and lordHouse is the house of the lagna
                        // lord.
                        GetMunthaAndLagnaLordHouses(4, ref house, ref lordHouse, ref result);
                        tableName = q.ahw(340674505);
                        house = lordHouse;
                        GlobalFunction.gPredictionText =
                        GlobalFunction.PredictionDB.GetDBFieldValue(tableName,
                        (ushort)GlobalFunction.VarshPhalSet.Sex,
                        (ushort)house, 0, 0, 0, 0, 0, 0, (ushort)result);
                        break;
                }
                GlobalFunction.PredictionFromDBFlag = true;
            }
            #endregion
            catch (Exception) { }
        }
        /// <summary>
        /// Rebuilds VarshYogaTable, clears the 30 yoga slots, fills them through FillYogaTables,
        /// and hands the internal arrays to the caller. The out arrays are the class's own array
        /// objects, so the next call overwrites what the caller holds.
        /// </summary>
        public void CallVPYoga(out short[] tVPYogaFormed, out short[][] tVPYogaPlanet, out short[][] tVPYogaPosition, out short[][] tVPYogaRasi, out short[] tVPYogaPredNo, out double[][] tVPYogaDeg)
        {
            tVPYogaFormed = null;
            tVPYogaPlanet = null;
            tVPYogaPosition = null;
            tVPYogaRasi = null;
            tVPYogaPredNo = null;
            tVPYogaDeg = null;
            #region "Try Block"
            try
            {
                int yoga, k;
                short[][] yogaTable;
                FillVarshYoga(out yogaTable);
                // The clearing is needed because FillYogaTables writes only the slots it finds
                // formed, and only some entries of those.
                for (yoga = 0; yoga < 30; yoga++)
                {
                    yogaFormed[yoga] = 0;
                    yogaPredictionNo[yoga] = 0;
                    k = 0;
                    for (; k < 2; k++)
                    {
                        yogaPosition[yoga][k] = 0;
                        yogaRasi[yoga][k] = 0;
                    }
                    k = 0;
                    for (; k < 4; k++)
                    {
                        yogaPlanet[yoga][k] = 0;
                    }
                }
                // FillYogaTables reads the firstPlanet and lagnaLord that FillVarshYoga left in
                // the fields.
                FillYogaTables();
                tVPYogaFormed = yogaFormed;
                tVPYogaPlanet = yogaPlanet;
                tVPYogaPosition = yogaPosition;
                tVPYogaRasi = yogaRasi;
                tVPYogaPredNo = yogaPredictionNo;
                tVPYogaDeg = yogaDegree;
            }
            #endregion
            catch (Exception) { }
        }
        /// <summary>
        /// Fills VarshYogaTable for the return chart. Rows 1 and 2 test where planets 1..7 stand
        /// relative to the lagna. Rows 3..14 come from pairing the lagna lord with each other
        /// planet through aspect, orb and speed tests and the helper checks. Rows 15 and 16 test
        /// the lagna lord's placement and weakness, and the same table object is returned in
        /// pVPYoga.
        /// </summary>
        public void FillVarshYoga(out short[][] pVPYoga)
        {
            pVPYoga = null;
            // VarshYogaTable is rebuilt on every call. Rows are yoga kinds, columns are planets 1..7, and
            // values are codes or planet numbers.
            VarshYogaTable = new short[17][];
            for (byte i = 0; i < 17; i++)
            { VarshYogaTable[i] = new short[8]; }
            #region "Try Block"
            try
            {
                int planet, k;
                byte[] placement = new byte[10];
                VarshphalInit();
                Teva teva;
                predictionNo = 0;
                // All register fields are reset so that this call does not start from flags left
                // by an earlier call.
                lagnaLord = aspectFlag = orbFlag = applyingFlag = conjunctionFlag =
                searchFlag = 0;
                foundFlag = 0;
                firstPlanet = secondPlanet = savedSecond = savedFirst = otherPlanet = firstIsFaster = secondIsFaster = foundPlanet = 0;
                teva = new Teva();
                teva.GetPlacement(ref placement,
                GlobalFunction.VarshPhalSet.Rasi,
                GlobalFunction.VarshPhalSet.PlanetDegree);
                // The snapshot converts Rasi to 0-based planetSign and keeps only the degree
                // within sign.
                for (k = 0; k <= 12; k++)
                {
                    planetSign[k] = (short)(
                    GlobalFunction.VarshPhalSet.Rasi[k] - 1);
                    planetDegreeInSign[k] = Astronomy.Modulo(
                    GlobalFunction.VarshPhalSet.PlanetDegree[k], 30);
                    planetRetro[k] = GlobalFunction.VarshPhalSet.Retro[k];
                    // placement has only 10 entries, so slots 10..12 keep their earlier values.
                    if (k < 10)
                    { planetPlacement[k] = placement[k]; }
                }
                // Example: lagna sign 10 makes the tested signs 0, 3, 6 and 9.
                VarshYogaTable[1][1] = 1;
                planet = 1;
                for (; planet <= 7; planet++)
                {
                    // This is 1 only if no planet 1..7 is in the 3rd, 6th, 9th or 12th sign from
                    // the lagna.
                    if (planetSign[planet] == (short)Astronomy.Modulo(planetSign[0] + 2, 12) ||
                    planetSign[planet] == (short)Astronomy.Modulo(planetSign[0] + 5, 12) ||
                    planetSign[planet] == (short)Astronomy.Modulo(planetSign[0] + 8, 12) ||
                    planetSign[planet] == (short)Astronomy.Modulo(planetSign[0] + 11, 12))
                    {
                        VarshYogaTable[1][1] = 0;
                    }
                }
                VarshYogaTable[2][1] = 1;
                planet = 1;
                for (; planet <= 7; planet++)
                {
                    // This is 1 only if every planet 1..7 is in one of those four signs.
                    if (planetSign[planet] != (short)Astronomy.Modulo(planetSign[0] + 2, 12) &&
                    planetSign[planet] != (short)Astronomy.Modulo(planetSign[0] + 5, 12) &&
                    planetSign[planet] != (short)Astronomy.Modulo(planetSign[0] + 8, 12) &&
                    planetSign[planet] != (short)Astronomy.Modulo(planetSign[0] + 11, 12))
                    {
                        VarshYogaTable[2][1] = 0;
                    }
                }
                // lagnaLord becomes the first planet of every pair below.
                lagnaLord = signLord[planetSign[0]];
                planet = 1;
                for (; planet <= 7; planet++)
                {
                    if (lagnaLord != planet)
                    {
                        firstPlanet = lagnaLord;
                        secondPlanet = (short)planet;
                        // CheckAspect reports whether the pair is in aspect or conjunction by
                        // whole-zodiac separation.
                        CheckAspect();
                        if (aspectFlag == 0)
                        {
                            // With no aspect, the pair can still be linked through a third planet,
                            // recorded in rows 5 and 6.
                            CheckTransferByFaster();
                            CheckTransferBySlower();
                        }
                        else
                        {
                            CheckSpeed();
                            // After CheckOrb, workDegree holds the difference of the in-sign
                            // degrees, which SetIthasalaKind reads. Example: lord at 12 degrees
                            // and planet at 20 degrees give 8, kind 2.
                            CheckOrb();
                            // An aspect by sign separation that is not within orb by in-sign
                            // degrees falls back to the same transfer searches.
                            if (orbFlag == 0)
                            {
                                CheckTransferByFaster();
                                CheckTransferBySlower();
                            }
                            else if (applyingFlag == 0)
                            {
                                // In orb but not applying according to CheckSpeed: row 4 marks the
                                // planet.
                                VarshYogaTable[4][secondPlanet] = 1;
                            }
                            else
                            {
                                // Applying and in orb: row 3 gets kind 1, 2 or 3, and the other
                                // helpers fill rows 7 to 13.
                                SetIthasalaKind();
                                // A conjunction with kind 3 is moved from row 3 to row 14.
                                if (conjunctionFlag == 1 && VarshYogaTable[3][secondPlanet] == 3)
                                {
                                    VarshYogaTable[14][secondPlanet] = 1;
                                    VarshYogaTable[3][secondPlanet] = 0;
                                }
                                CheckMaleficAspect(); CheckMoonYoga(); CheckSunYoga();
                                // The helpers overwrite firstPlanet and secondPlanet. Restoring
                                // the pair before each call keeps them working on the lagna lord
                                // and the current planet.
                                firstPlanet = savedFirst; secondPlanet = savedSecond; CheckWeakPlanetYoga();
                                firstPlanet = savedFirst; secondPlanet = savedSecond; CheckCombinedWeakYoga();
                                firstPlanet = savedFirst; secondPlanet = savedSecond;
                            }
                        }
                    }
                }
                // After the loop, firstPlanet is normally the lagna lord, and secondPlanet is
                // whichever pair was last restored.
                savedFirst = firstPlanet; savedSecond = secondPlanet;
                // Row 15 needs the lagna lord with placement 1..4 and the first other planet that
                // also has placement 1..4.
                if (planetPlacement[firstPlanet] > 0 && planetPlacement[firstPlanet] < 5)
                {
                    // After the loop, otherPlanet is either the first qualifying planet or 8,
                    // which is then clamped to 7.
                    otherPlanet = 1;
                    while (otherPlanet <= 7)
                    {
                        // Only the first qualifying planet is flagged, because the loop breaks on
                        // it.
                        if (otherPlanet != firstPlanet && planetPlacement[otherPlanet] > 0 && planetPlacement[otherPlanet] < 5)
                        {
                            VarshYogaTable[15][otherPlanet] = 1;
                            break;
                        }
                        otherPlanet++;
                    }
                    if (otherPlanet > 7)
                    { otherPlanet = 7; }
                }
                otherPlanet = 1;
                // This runs only when no planet is flagged in row 15.
                if (Array.IndexOf(VarshYogaTable[15], (short)1) < 0)
                {
                    // Row 16 starts from the lagna lord's own weakness: conjunction with planet 1,
                    // retrograde motion, or placement 6 or 7.
                    savedFirst = firstPlanet; savedSecond = secondPlanet;
                    secondPlanet = 1;
                    if (firstPlanet == 1)
                    { conjunctionFlag = 0; }
                    else { CheckAspect(); }
                    // If the lagna lord is not weak, row 16 stays empty and no other planet is
                    // examined.
                    if (conjunctionFlag == 1 || planetRetro[firstPlanet] > 0 ||
                    planetPlacement[firstPlanet] == 6 || planetPlacement[firstPlanet] == 7)
                    {
                        otherPlanet = 1;
                        while (otherPlanet <= 7)
                        {
                            if (otherPlanet != firstPlanet)
                            {
                                secondPlanet = 1;
                                // firstPlanet walks over the other planets and is restored after
                                // this block.
                                firstPlanet = otherPlanet;
                                if (firstPlanet == 1)
                                { conjunctionFlag = 0; }
                                else { CheckAspect(); }
                                if (conjunctionFlag == 1 || planetRetro[otherPlanet] > 0 ||
                                planetPlacement[otherPlanet] == 6 || planetPlacement[otherPlanet] == 7)
                                {
                                    VarshYogaTable[16][otherPlanet] = 1;
                                    break;
                                }
                            }
                            otherPlanet++;
                        }
                        if (otherPlanet > 7)
                        { otherPlanet = 7; }
                    }
                }
                // The pair is put back so FillYogaTables starts from the lagna lord.
                firstPlanet = savedFirst; secondPlanet = savedSecond;
                pVPYoga = VarshYogaTable;
            }
            #endregion
            catch (Exception) { }
        }
        /// <summary>
        /// Turns VarshYogaTable into the 30 display slots: 0 and 1 for rows 1 and 2, 2 onward for
        /// each planet in row 3, 10 onward for row 4, and one slot each from 18 to 29 for rows 5 to
        /// 16. firstPlanet enters as the lagna lord left by FillVarshYoga, and secondPlanet is set
        /// to the planet found in each row.
        /// </summary>
        private void FillYogaTables()
        {
            #region "Try Block"
            try
            {
                // Rows 1 and 2 hold their flag in column 1 only.
                if (VarshYogaTable[1][1] == 1)
                {
                    yogaFormed[0] = 1;
                }
                if (VarshYogaTable[2][1] == 1)
                {
                    yogaFormed[1] = 1;
                }
                // Slots are taken in planet order. With seven planets, row 3 can reach slot 8 and
                // row 4 slot 16.
                short swap; short index = 2;
                otherPlanet = 1;
                while (otherPlanet <= 7)
                {
                    if (VarshYogaTable[3][otherPlanet] != 0)
                    {
                        yogaFormed[index] = 1;
                        secondPlanet = otherPlanet;
                        // Entry 2 holds the row-3 kind 1, 2 or 3.
                        yogaPlanet[index][2] = VarshYogaTable[3][secondPlanet];
                        CheckSpeed();
                        // The faster planet is written first for display. The pair is swapped back
                        // before the prediction number is computed.
                        if (secondIsFaster == 1)
                        {
                            swap = firstPlanet;
                            firstPlanet = secondPlanet;
                            secondPlanet = swap;
                        }
                        yogaPlanet[index][0] = firstPlanet;
                        yogaRasi[index][0] = (short)(planetSign[firstPlanet] + 1);
                        yogaDegree[index][0] = planetDegreeInSign[firstPlanet];
                        yogaPlanet[index][1] = secondPlanet;
                        yogaRasi[index][1] = (short)(planetSign[secondPlanet] + 1);
                        yogaDegree[index][1] = planetDegreeInSign[secondPlanet];
                        if (secondIsFaster == 1)
                        {
                            swap = firstPlanet;
                            firstPlanet = secondPlanet;
                            secondPlanet = swap;
                        }
                        // CalcYogaPredictionNo needs secondPlanet to be the non-lord planet, which
                        // the swap back restores.
                        CalcYogaPredictionNo();
                        yogaPredictionNo[index] = predictionNo;
                        index++;
                    }
                    otherPlanet++;
                }
                // Row 4 slots start at 10 whatever number of row-3 slots were used.
                index = 10;
                otherPlanet = 1;
                while (otherPlanet <= 7)
                {
                    if (VarshYogaTable[4][otherPlanet] != 0)
                    {
                        yogaFormed[index] = 1;
                        secondPlanet = otherPlanet;
                        CheckSpeed();
                        if (firstIsFaster == 1)
                        {
                            swap = firstPlanet;
                            firstPlanet = secondPlanet;
                            secondPlanet = swap;
                        }
                        yogaPlanet[index][0] = firstPlanet;
                        yogaRasi[index][0] = (short)(planetSign[firstPlanet] + 1);
                        yogaDegree[index][0] = planetDegreeInSign[firstPlanet];
                        yogaPlanet[index][1] = secondPlanet;
                        yogaRasi[index][1] = (short)(planetSign[secondPlanet] + 1);
                        yogaDegree[index][1] = planetDegreeInSign[secondPlanet];
                        if (firstIsFaster == 1)
                        {
                            swap = firstPlanet; firstPlanet = secondPlanet; secondPlanet = swap;
                        }
                        // Row 4 texts start at 72 and use the same six-per-sign layout.
                        predictionNo = (byte)(72 + planetSign[0] * 6);
                        // Example: lagna sign 1 (lord 6) and planet 7 give 72 + 6 + 6 = 84, while
                        // planet 5 gives 72 + 6 + 5 = 83.
                        if (secondPlanet > lagnaLord)
                        {
                            predictionNo += (byte)(secondPlanet - 1);
                        }
                        else { predictionNo += (byte)secondPlanet; }
                        yogaPredictionNo[index] = predictionNo;
                        index++;
                    }
                    otherPlanet++;
                }
                index = 18;
                otherPlanet = 1;
                // Rows 5 to 16 loop over all planets without stopping, so the last planet with a
                // nonzero entry is the one recorded.
                while (otherPlanet <= 7)
                {
                    if (VarshYogaTable[5][otherPlanet] != 0)
                    {
                        yogaFormed[index] = 1;
                        secondPlanet = otherPlanet;
                    }
                    otherPlanet++;
                }
                if (yogaFormed[index] == 1)
                {
                    yogaPlanet[index][0] = firstPlanet;
                    yogaPlanet[index][1] = secondPlanet;
                    // Entry 2 is the third planet that makes the transfer between the pair.
                    yogaPlanet[index][2] = VarshYogaTable[5][secondPlanet];
                    CalcYogaPredictionNo();
                    yogaPredictionNo[index] = predictionNo;
                }
                index = 19;
                otherPlanet = 1;
                while (otherPlanet <= 7)
                {
                    if (VarshYogaTable[6][otherPlanet] != 0)
                    {
                        yogaFormed[index] = 1;
                        secondPlanet = otherPlanet;
                    }
                    otherPlanet++;
                }
                if (yogaFormed[index] == 1)
                {
                    yogaPlanet[index][0] = firstPlanet;
                    yogaPlanet[index][1] = secondPlanet;
                    yogaPlanet[index][2] = VarshYogaTable[6][secondPlanet];
                    // When the same planet also has a row-5 transfer, slot 19 uses text 154
                    // instead of the per-planet number.
                    if (VarshYogaTable[5][secondPlanet] == 0)
                    { CalcYogaPredictionNo(); }
                    else
                    { predictionNo = 154; }
                    yogaPredictionNo[index] = predictionNo;
                }
                // Slot 20 reports the malefic aspect codes written by CheckMaleficAspect.
                index = 20;
                otherPlanet = 1;
                while (otherPlanet <= 7)
                {
                    if (VarshYogaTable[7][otherPlanet] != 0)
                    {
                        yogaFormed[index] = 1;
                        secondPlanet = otherPlanet;
                    }
                    otherPlanet++;
                }
                if (yogaFormed[index] == 1)
                {
                    yogaPlanet[index][0] = firstPlanet;
                    yogaPlanet[index][1] = secondPlanet;
                    // CheckMaleficAspect writes 3 or 7 when the malefic aspects the first planet,
                    // and 4 or 8 when it aspects the second. Subtracting 1 from 4 or 8 turns them
                    // into planet numbers 3 and 7, so entry 2 names the malefic and entry 3 the
                    // afflicted planet.
                    if (VarshYogaTable[7][secondPlanet] == 3 || VarshYogaTable[7][secondPlanet] == 7)
                    {
                        yogaPlanet[index][3] = firstPlanet;
                        yogaPlanet[index][2] = VarshYogaTable[7][secondPlanet];
                    }
                    else
                    {
                        yogaPlanet[index][3] = secondPlanet;
                        yogaPlanet[index][2] = (short)(VarshYogaTable[7][secondPlanet] - 1);
                    }
                    // Slots 20 to 23 each use one fixed text number.
                    predictionNo = 147;
                    yogaPredictionNo[index] = predictionNo;
                }
                index = 21;
                otherPlanet = 1;
                while (otherPlanet <= 7)
                {
                    if (VarshYogaTable[8][otherPlanet] != 0)
                    {
                        yogaFormed[index] = 1;
                        secondPlanet = otherPlanet;
                    }
                    otherPlanet++;
                }
                if (yogaFormed[index] == 1)
                {
                    yogaPlanet[index][0] = firstPlanet;
                    yogaPlanet[index][1] = secondPlanet;
                    yogaPlanet[index][2] = VarshYogaTable[8][secondPlanet];
                    predictionNo = 148;
                    yogaPredictionNo[index] = predictionNo;
                }
                index = 22;
                otherPlanet = 1;
                while (otherPlanet <= 7)
                {
                    if (VarshYogaTable[9][otherPlanet] != 0)
                    {
                        yogaFormed[index] = 1;
                        secondPlanet = otherPlanet;
                    }
                    otherPlanet++;
                }
                if (yogaFormed[index] == 1)
                {
                    yogaPlanet[index][0] = firstPlanet;
                    yogaPlanet[index][1] = secondPlanet;
                    yogaPlanet[index][2] = VarshYogaTable[9][secondPlanet];
                    predictionNo = 149;
                    yogaPredictionNo[index] = predictionNo;
                }
                index = 23;
                otherPlanet = 1;
                while (otherPlanet <= 7)
                {
                    if (VarshYogaTable[10][otherPlanet] != 0)
                    {
                        yogaFormed[index] = 1;
                        secondPlanet = otherPlanet;
                    }
                    otherPlanet++;
                }
                if (yogaFormed[index] == 1)
                {
                    yogaPlanet[index][0] = firstPlanet;
                    yogaPlanet[index][1] = secondPlanet;
                    predictionNo = 150;
                    yogaPredictionNo[index] = predictionNo;
                }
                index = 24;
                otherPlanet = 1;
                while (otherPlanet <= 7)
                {
                    if (VarshYogaTable[11][otherPlanet] != 0)
                    {
                        yogaFormed[index] = 1;
                        secondPlanet = otherPlanet;
                    }
                    otherPlanet++;
                }
                if (yogaFormed[index] == 1)
                {
                    yogaPlanet[index][0] = firstPlanet;
                    yogaPlanet[index][1] = secondPlanet;
                    // Values below 8 are the planet conjunct with planet 1, as written by
                    // CheckSunYoga. Values 8..13 code retrograde motion, placement 7 or placement
                    // 6 for the first (even code) or second (odd code) planet, and are shown as
                    // positions 5, 6 and 7.
                    if (VarshYogaTable[11][secondPlanet] < 8)
                    {
                        yogaPlanet[index][2] = VarshYogaTable[11][secondPlanet];
                        yogaPosition[index][0] = 4;
                    }
                    else
                    {
                        if (VarshYogaTable[11][secondPlanet] == 8)
                        {
                            yogaPlanet[index][2] = firstPlanet;
                            yogaPosition[index][0] = 5;
                        }
                        if (VarshYogaTable[11][secondPlanet] == 9)
                        {
                            yogaPlanet[index][2] = secondPlanet;
                            yogaPosition[index][0] = 5;
                        }
                        if (VarshYogaTable[11][secondPlanet] == 10)
                        {
                            yogaPlanet[index][2] = firstPlanet;
                            yogaPosition[index][0] = 6;
                        }
                        if (VarshYogaTable[11][secondPlanet] == 11)
                        {
                            yogaPlanet[index][2] = secondPlanet;
                            yogaPosition[index][0] = 6;
                        }
                        if (VarshYogaTable[11][secondPlanet] == 12)
                        {
                            yogaPlanet[index][2] = firstPlanet;
                            yogaPosition[index][0] = 7;
                        }
                        if (VarshYogaTable[11][secondPlanet] == 13)
                        {
                            yogaPlanet[index][2] = secondPlanet;
                            yogaPosition[index][0] = 7;
                        }
                    }
                    predictionNo = 151;
                    yogaPredictionNo[index] = predictionNo;
                }
                // Slot 25 reports the weak-planet codes from CheckWeakPlanetYoga.
                index = 25;
                otherPlanet = 1;
                while (otherPlanet <= 7)
                {
                    if (VarshYogaTable[12][otherPlanet] != 0)
                    {
                        yogaFormed[index] = 1;
                        secondPlanet = otherPlanet;
                    }
                    otherPlanet++;
                }
                if (yogaFormed[index] == 1)
                {
                    yogaPlanet[index][0] = firstPlanet;
                    yogaPlanet[index][1] = secondPlanet;
                    CheckSpeed();
                    if (secondIsFaster == 1)
                    {
                        swap = firstPlanet;
                        firstPlanet = secondPlanet;
                        secondPlanet = swap;
                    }
                    yogaPlanet[index][2] = firstPlanet;
                    // Code 1 (weak by conjunction) shows position 3. Code 2 shows 5, 6 or 7 for
                    // retrograde motion, placement 6 or placement 7 of the planet left first by
                    // the swap.
                    if (VarshYogaTable[12][secondPlanet] == 1)
                    {
                        yogaPosition[index][0] = 3;
                    }
                    if (VarshYogaTable[12][secondPlanet] == 2)
                    {
                        if (planetRetro[firstPlanet] > 0)
                        { yogaPosition[index][0] = 5; }
                        else if (planetPlacement[firstPlanet] == 6)
                        { yogaPosition[index][0] = 6; }
                        else if (planetPlacement[firstPlanet] == 7)
                        { yogaPosition[index][0] = 7; }
                    }
                    yogaPlanet[index][3] = secondPlanet;
                    // Placements 1..4 of the other planet become positions 8..11.
                    if (planetPlacement[secondPlanet] == 1)
                    { yogaPosition[index][1] = 8; }
                    else if (planetPlacement[secondPlanet] == 2)
                    { yogaPosition[index][1] = 9; }
                    else if (planetPlacement[secondPlanet] == 3)
                    { yogaPosition[index][1] = 10; }
                    else if (planetPlacement[secondPlanet] == 4)
                    { yogaPosition[index][1] = 11; }
                    predictionNo = 152;
                    yogaPredictionNo[index] = predictionNo;
                }
                // Slot 26 reports the combined-weakness entries from CheckCombinedWeakYoga.
                index = 26;
                otherPlanet = 1;
                while (otherPlanet <= 7)
                {
                    if (VarshYogaTable[13][otherPlanet] != 0)
                    {
                        // Row 13 holds 8 when both planets are weak, or the helping planet;
                        // either forms slot 26.
                        yogaFormed[index] = 1;
                        secondPlanet = otherPlanet;
                    }
                    otherPlanet++;
                }
                if (yogaFormed[index] == 1)
                {
                    yogaPlanet[index][0] = firstPlanet;
                    yogaPlanet[index][1] = secondPlanet;
                    // Code 8 means both planets are weak. Any other value is the helping planet,
                    // stored in entry 2.
                    if (VarshYogaTable[13][secondPlanet] == 8)
                    {
                        yogaPosition[index][0] = 1;
                    }
                    else
                    {
                        yogaPosition[index][1] = 1;
                        yogaPlanet[index][2] = VarshYogaTable[13][secondPlanet];
                        yogaPlanet[index][3] = secondPlanet;
                    }
                    predictionNo = 153;
                    yogaPredictionNo[index] = predictionNo;
                }
                index = 27;
                otherPlanet = 1;
                while (otherPlanet <= 7)
                {
                    if (VarshYogaTable[14][otherPlanet] != 0)
                    {
                        yogaFormed[index] = 1;
                        secondPlanet = otherPlanet;
                    }
                    otherPlanet++;
                }
                if (yogaFormed[index] == 1)
                {
                    yogaPlanet[index][0] = firstPlanet;
                    yogaPlanet[index][1] = secondPlanet;
                    // Entry 3 is the row-14 value. The entry written in FillVarshYoga is 1, so it
                    // names planet 1, and the position comes from planet 1's placement.
                    yogaPlanet[index][2] = secondPlanet;
                    yogaPlanet[index][3] = VarshYogaTable[14][secondPlanet];
                    if (planetPlacement[VarshYogaTable[14][secondPlanet]] == 1)
                    { yogaPosition[index][0] = 8; }
                    else if (planetPlacement[VarshYogaTable[14][secondPlanet]] == 2)
                    { yogaPosition[index][0] = 9; }
                    else if (planetPlacement[VarshYogaTable[14][secondPlanet]] == 3)
                    { yogaPosition[index][0] = 10; }
                    else if (planetPlacement[VarshYogaTable[14][secondPlanet]] == 4)
                    { yogaPosition[index][0] = 11; }
                    // A transfer in row 5 or row 6 overrides the text with 154 or 155.
                    if (VarshYogaTable[5][secondPlanet] == 0 && VarshYogaTable[6][secondPlanet] == 0)
                    { CalcYogaPredictionNo(); }
                    if (VarshYogaTable[5][secondPlanet] != 0)
                    {
                        predictionNo = 154;
                    }
                    else if (VarshYogaTable[6][secondPlanet] != 0)
                    {
                        predictionNo = 155;
                    }
                    yogaPredictionNo[index] = predictionNo;
                }
                // Slots 28 and 29 store only their fixed text numbers, not planet entries.
                index = 28;
                otherPlanet = 1;
                while (otherPlanet <= 7)
                {
                    if (VarshYogaTable[15][otherPlanet] != 0)
                    {
                        yogaFormed[index] = 1;
                        secondPlanet = otherPlanet;
                    }
                    otherPlanet++;
                }
                // predictionNo is set even when the yoga is absent, but it is stored only when the
                // slot is formed.
                predictionNo = 156;
                if (yogaFormed[index] == 1)
                {
                    yogaPredictionNo[index] = predictionNo;
                }
                index = 29;
                otherPlanet = 1;
                while (otherPlanet <= 7)
                {
                    if (VarshYogaTable[16][otherPlanet] != 0)
                    {
                        yogaFormed[index] = 1;
                        secondPlanet = otherPlanet;
                    }
                    otherPlanet++;
                }
                if (otherPlanet > 7)
                { otherPlanet = 7; }
                predictionNo = 157;
                if (yogaFormed[index] == 1)
                {
                    yogaPredictionNo[index] = predictionNo;
                }
            }
            #endregion
            catch (Exception) { }
        }
        /// <summary>
        /// Returns the text from TableName keyed by optsub, or an empty string if the lookup
        /// throws.
        /// </summary>
        public string CallVPYogaDetails(string TableName, byte optsub,
        bool YogaFormed, byte currentLangCode)
        {
            string text = string.Empty;
            #region "Try Block"
            try
            {
                GlobalFunction.SetLanguageChanges(currentLangCode);
                text = GlobalFunction.PredictionDB.GetDBFieldValue(TableName, (ushort)optsub, 0, 0, 0, 0, 0, 0, 0, 0);
            }
            #endregion
            catch (Exception) { }
            return text;
        }
        /// <summary>
        /// Returns 1-based progressed signs. Slot 0 is the return lagna, slots 1..9 shift the natal
        /// sign by age-based cycles, and slot 10 is the return muntha. Example for age 10: a step
        /// of 1 for most planets, 0 for planet 2 (10 mod 9 = 1), +3 for planet 3, and -3 for
        /// planets 8 and 9 (10 mod 6 = 4).
        /// </summary>
        internal short[] cdo()
        {
            short step, planet;
            ushort age;
            short[] signs = new short[13];
            VarshphalInit();
            // age is 1 in the birth year and grows by one per prediction year.
            age = (ushort)(
            GlobalFunction.VarshPhalSet.OptPredictionYear -
            GlobalFunction.MaleSet.DOB.Year + 1);
            // Slot 0 copies the return lagna sign rather than shifting a natal one.
            signs[0] = varshRasi[0];
            planet = 1;
            for (; planet <= 9; planet++)
            {
                // age counts from 1 in the birth year. A remainder of 0 maps to 3 and others to
                // remainder - 1, giving sign shifts 0, 1, 2, 3 over each four-year cycle.
                step = (short)Astronomy.Modulo(age, 4);
                if (step == 0)
                {
                    step = 3;
                    signs[planet] = (short)Astronomy.Modulo(natalRasi[planet] + step, 12);
                }
                else
                {
                    step--;
                    signs[planet] = (short)Astronomy.Modulo(natalRasi[planet] + step, 12);
                }
                // Planet 2 replaces the four-year shift with a nine-year cycle of 0..8.
                if (planet == 2)
                {
                    step = (short)Astronomy.Modulo(age, 9);
                    if (step == 0)
                    {
                        step = 8;
                        signs[planet] = (short)Astronomy.Modulo(natalRasi[planet] + step, 12);
                    }
                    else
                    {
                        step--;
                        signs[planet] = (short)Astronomy.Modulo(natalRasi[planet] + step, 12);
                    }
                }
                // Only planets 3, 8 and 9 continue to the six-year cycle. The others keep the
                // shift already set.
                switch (planet)
                {
                    case 3:
                    case 8:
                    case 9:
                        break;
                    default:
                        continue;
                }
                step = (short)Astronomy.Modulo(age, 6);
                if (step == 0)
                {
                    step = 5;
                    if (planet == 3)
                    { signs[planet] = (short)Astronomy.Modulo(natalRasi[planet] + step, 12); }
                    else
                    { signs[planet] = (short)Astronomy.Modulo(natalRasi[planet] - step, 12); }
                }
                else
                {
                    step--;
                    if (planet == 3)
                    { signs[planet] = (short)Astronomy.Modulo(natalRasi[planet] + step, 12); }
                    else
                    { signs[planet] = (short)Astronomy.Modulo(natalRasi[planet] - step, 12); }
                }
            }
            // Slot 10 copies the return muntha sign that VarshphalInit set.
            signs[10] = varshRasi[10];
            planet = 0;
            for (; planet < 11; planet++)
            {
                // The returned signs are 1-based for indices 0..10. Indices 11 and 12 stay 0.
                signs[planet]++;
            }
            return signs;
        }
        /// <summary>
        /// Refreshes natalRasi from MaleSet and sets the muntha in VarshPhalSet slot 10, with its
        /// sign, nakshatra and a 0/1/2 flag from its distance to slot 1. It then rebuilds
        /// varshRasi. Because it reads monthOffset, the result depends on the last
        /// CallMonthlyPrediction.
        /// </summary>
        public void VarshphalInit()
        {
            try
            {
                // MaleSet.PlanetDegree must already hold natal positions, which
                // SetVarshphalDateTime ensures.
                short planet = 0;
                for (; planet <= 12; planet++)
                {
                    // natalRasi and varshRasi are 0-based signs, 0..11. Every table lookup in this
                    // class indexed by them relies on that.
                    natalRasi[planet] = (byte)Math.Floor(
                    GlobalFunction.MaleSet.PlanetDegree[planet] / 30);
                }
                // The muntha advances 30 degrees per year from the natal slot-0 degree, plus 2.5
                // degrees per monthOffset. Example: 5 years and month 2 give +150 + 5 = +155
                // degrees.
                GlobalFunction.VarshPhalSet.PlanetDegree[10] =
                Astronomy.Modulo(
                GlobalFunction.MaleSet.PlanetDegree[0] +
                30 * (GlobalFunction.VarshPhalSet.OptPredictionYear -
                GlobalFunction.MaleSet.DOB.Year)
                + 2.5 * monthOffset, 360);
                // Rasi and Nakshatra here are 1-based (+1), unlike varshRasi and natalRasi, which
                // are 0-based.
                GlobalFunction.VarshPhalSet.Rasi[10] =
                (byte)(Math.Floor(
                GlobalFunction.VarshPhalSet.PlanetDegree[10] / 30) + 1);
                // The muntha is given no retrograde state.
                GlobalFunction.VarshPhalSet.Retro[10] = 0;
                // Nakshatra spans are 40/3 degrees, so degree * 3 / 40 counts them. For example,
                // 100 degrees gives floor(7.5) + 1 = 8.
                GlobalFunction.VarshPhalSet.Nakshatra[10] = (byte)(Math.Floor(
                GlobalFunction.VarshPhalSet.PlanetDegree[10] * 3 / 40) + 1);
                GlobalFunction.VarshPhalSet.Combust[10] = 0;
                // Example: muntha at 100 degrees and slot 1 at 110 give Modulo(-10, 360) = 350,
                // folded to 10, so Combust[10] becomes 1.
                resultDegree = Astronomy.Modulo(GlobalFunction.VarshPhalSet.PlanetDegree[10] -
                GlobalFunction.VarshPhalSet.PlanetDegree[1], 360);
                if (resultDegree > 180)
                { resultDegree = 360 - resultDegree; }
                // Within 15 degrees of slot 1 the flag is 1; within 3 degrees it becomes 2. The
                // separation is first folded to 0..180.
                if (resultDegree <= 15)
                {
                    GlobalFunction.VarshPhalSet.Combust[10] = 1;
                }
                if (resultDegree <= 3)
                {
                    GlobalFunction.VarshPhalSet.Combust[10] = 2;
                }
                planet = 0;
                for (; planet <= 12; planet++)
                {
                    varshRasi[planet] = (byte)Math.Floor(
                    GlobalFunction.VarshPhalSet.PlanetDegree[planet] / 30);
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Tests the pair firstPlanet, secondPlanet for conjunction or aspect by whole-zodiac
        /// separation and leaves that separation in workDegree.
        /// </summary>
        private void CheckAspect()
        {
            // orb is indexed by planet 1..7, with index 0 unused.
            double[] orb = new double[] { 0, 15, 12, 8, 7, 9, 7, 9 };
            aspectFlag = 0;
            conjunctionFlag = 0;
            workDegree = Astronomy.Modulo(
            planetSign[secondPlanet] * 30 +
            planetDegreeInSign[secondPlanet] - planetSign[firstPlanet] * 30 -
            planetDegreeInSign[firstPlanet], 360);
            // The separation is folded to 0..180. Only the 0, 60, 90, 120 and 180 aspects are
            // tested.
            if (workDegree > 180)
            {
                workDegree = 360 - workDegree;
            }
            // The allowed orb is the average of the two planets' orbs. For example, planets 1 and
            // 2 give (15 + 12) / 2 = 13.5.
            double halfOrb = (orb[secondPlanet] + orb[firstPlanet]) / 2;
            // Example: planets 3 and 4 average (8 + 7) / 2 = 7.5, so a separation of 95 lies
            // within 82.5..97.5 and counts as the 90-degree aspect.
            if (workDegree <= halfOrb)
            {
                conjunctionFlag = 1;
                aspectFlag = 1;
            }
            if (workDegree >= 180 - halfOrb)
            {
                aspectFlag = 1;
            }
            if (workDegree >= 60 - halfOrb && workDegree <= 60 + halfOrb)
            {
                aspectFlag = 1;
            }
            if (workDegree >= 90 - halfOrb && workDegree <= 90 + halfOrb)
            {
                aspectFlag = 1;
            }
            if (workDegree >= 120 - halfOrb && workDegree <= 120 + halfOrb)
            {
                aspectFlag = 1;
            }
        }
        /// <summary>
        /// Sets orbFlag when the in-sign degrees of the pair differ by at most the average orb, and
        /// leaves that difference in workDegree. Example: 3 and 27 degrees differ by 24, beyond
        /// every pair's average orb.
        /// </summary>
        private void CheckOrb()
        {
            double[] orb = new double[] { 0, 15, 12, 8, 7, 9, 7, 9 };
            orbFlag = 0;
            // Only the degrees within each sign are compared. The signs themselves do not enter
            // this test.
            workDegree = Math.Abs(planetDegreeInSign[secondPlanet] - planetDegreeInSign[firstPlanet]);
            if (workDegree <= (orb[secondPlanet] + orb[firstPlanet]) / 2)
            { orbFlag = 1; }
        }
        /// <summary>
        /// Example: for the pair 3 and 2, entry 1 matches planet 2, so secondIsFaster becomes 1,
        /// and applyingFlag is 1 if planet 2's in-sign degree is below planet 3's.
        /// </summary>
        private void CheckSpeed()
        {
            // Slot 0 is unused. Planets are ranked by their position in this list, so 2 is found
            // first and 7 last. Whichever of the pair appears earlier in the list is treated as
            // the faster one.
            double[] speedOrder = new double[] { 0, 2, 4, 6, 1, 3, 5, 7 };
            // All three outputs are cleared first, so a planet outside the list leaves them at 0.
            applyingFlag = 0;
            firstIsFaster = 0;
            secondIsFaster = 0;
            speedIndex = 1;
            while (speedIndex <= 7)
            {
                if (firstPlanet == speedOrder[speedIndex])
                {
                    firstIsFaster = 1;
                    if (planetDegreeInSign[firstPlanet] <
                    planetDegreeInSign[secondPlanet]) { applyingFlag = 1; }
                }
                if (secondPlanet == speedOrder[speedIndex])
                {
                    secondIsFaster = 1;
                    if (planetDegreeInSign[secondPlanet] <
                    planetDegreeInSign[firstPlanet]) { applyingFlag = 1; }
                }
                // The search stops at the first list entry that matches either planet. So at most
                // one of firstIsFaster and secondIsFaster ends up set, and applyingFlag reflects
                // only that planet's check. When the first planet matches, both checks at this
                // index run before the break.
                if (firstIsFaster == 1) { break; }
                // Returning here leaves speedIndex at the matched index, which has the same effect
                // as the break above.
                if (secondIsFaster == 1) { return; }
                speedIndex++;
            }
        }
        /// <summary>
        /// Writes the kind for the current second planet into row 3, reading workDegree as CheckOrb
        /// left it. Example: 8 gives kind 2 and 0 gives kind 1.
        /// </summary>
        private void SetIthasalaKind()
        {
            secondIsFaster = 0;
            // secondIsFaster is zeroed here and then used as the threshold, so kind 1 applies only
            // when workDegree is at most 0. Kind 2 covers separations under 15 and kind 3
            // everything else. The value lands in VarshYogaTable[3] for the current second planet.
            if (workDegree <= secondIsFaster)
            {
                VarshYogaTable[3][secondPlanet] = 1;
            }
            else if (workDegree < 15)
            {
                VarshYogaTable[3][secondPlanet] = 2;
            }
            else
            {
                VarshYogaTable[3][secondPlanet] = 3;
            }
        }
        /// <summary>
        /// Looks for a third planet faster than both members of the pair that is in aspect and in
        /// orb with each, and records it in row 5 under the second planet. The loop does not stop,
        /// so the last such planet wins, and otherPlanet ends at 8.
        /// </summary>
        private void CheckTransferByFaster()
        {
            // The pair is saved first because firstPlanet and secondPlanet are reassigned to each
            // candidate below.
            savedFirst = firstPlanet;
            savedSecond = secondPlanet;
            searchFlag = 1;
            otherPlanet = 1;
            while (otherPlanet <= 7)
            {
                // firstPlanet becomes the candidate and is compared with each pair member in turn
                // through CheckSpeed, CheckAspect and CheckOrb.
                if (otherPlanet != savedFirst && otherPlanet != savedSecond)
                {
                    firstPlanet = otherPlanet;
                    secondPlanet = savedFirst;
                    CheckSpeed();
                    if (firstIsFaster == 1)
                    {
                        secondPlanet = savedSecond;
                        CheckSpeed();
                        if (firstIsFaster == 1)
                        {
                            secondPlanet = savedFirst;
                            CheckAspect();
                            if (aspectFlag != 0)
                            {
                                CheckOrb();
                                if (orbFlag != 0)
                                {
                                    secondPlanet = savedSecond;
                                    CheckAspect();
                                    if (aspectFlag != 0)
                                    {
                                        CheckOrb();
                                        if (orbFlag != 0)
                                        {
                                            // Row 5 records a third planet faster than both that
                                            // aspects each within orb. Row 6, in the slower
                                            // version, records one slower than both.
                                            VarshYogaTable[5][savedSecond] = otherPlanet;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                otherPlanet++;
            }
            firstPlanet = savedFirst;
            secondPlanet = savedSecond;
            searchFlag = 0;
        }
        /// <summary>
        /// Runs the same search as CheckTransferByFaster, but requires the other member to be
        /// faster than the candidate each time, and records the result in row 6.
        /// </summary>
        private void CheckTransferBySlower()
        {
            savedFirst = firstPlanet;
            savedSecond = secondPlanet;
            searchFlag = 1;
            otherPlanet = 1;
            while (otherPlanet <= 7)
            {
                if (otherPlanet != savedFirst && otherPlanet != savedSecond)
                {
                    firstPlanet = otherPlanet;
                    secondPlanet = savedFirst;
                    CheckSpeed();
                    if (secondIsFaster == 1)
                    {
                        secondPlanet = savedSecond;
                        CheckSpeed();
                        if (secondIsFaster == 1)
                        {
                            secondPlanet = savedFirst;
                            CheckAspect();
                            if (aspectFlag != 0)
                            {
                                CheckOrb();
                                if (orbFlag != 0)
                                {
                                    secondPlanet = savedSecond;
                                    CheckAspect();
                                    if (aspectFlag != 0)
                                    {
                                        CheckOrb();
                                        if (orbFlag != 0)
                                        {
                                            VarshYogaTable[6][savedSecond] = otherPlanet;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                otherPlanet++;
            }
            firstPlanet = savedFirst;
            secondPlanet = savedSecond;
            searchFlag = 0;
        }
        /// <summary>
        /// Records in row 7 the first square or opposition within orb between planet 3 or 7 and a
        /// member of the pair: code 3 or 7 when it involves the first planet, 4 or 8 when it
        /// involves the second. Pairs containing 3 or 7 are skipped, and every exit leaves the pair
        /// restored.
        /// </summary>
        private void CheckMaleficAspect()
        {
            savedFirst = firstPlanet;
            savedSecond = secondPlanet;
            // The tests run in order: first member against 3, then against 7, then the second
            // member against 3 and against 7.
            if (firstPlanet == 3 || firstPlanet == 7 || secondPlanet == 3 || secondPlanet == 7)
                return;
            firstPlanet = savedFirst;
            secondPlanet = 3;
            CheckAspect();
            if (aspectFlag == 1)
            {
                // After CheckAspect, workDegree is folded to at most 180, and the nearest aspect
                // decides whether it is a square or an opposition.
                if (IsSquareOrOpposition())
                {
                    CheckOrb();
                    if (orbFlag == 1)
                    {
                        VarshYogaTable[7][savedSecond] = 3;
                        secondPlanet = savedSecond;
                        return;
                    }
                }
            }
            firstPlanet = savedFirst;
            secondPlanet = 7;
            CheckAspect();
            if (aspectFlag == 1)
            {
                if (IsSquareOrOpposition())
                {
                    CheckOrb();
                    if (orbFlag == 1)
                    {
                        VarshYogaTable[7][savedSecond] = 7;
                        secondPlanet = savedSecond;
                        return;
                    }
                }
            }
            // From here the saved second member takes the first position in the comparisons.
            firstPlanet = savedSecond;
            secondPlanet = 3;
            CheckAspect();
            if (aspectFlag == 1)
            {
                if (IsSquareOrOpposition())
                {
                    CheckOrb();
                    if (orbFlag == 1)
                    {
                        VarshYogaTable[7][savedSecond] = 4;
                        firstPlanet = savedFirst;
                        secondPlanet = savedSecond;
                        return;
                    }
                }
            }
            firstPlanet = savedSecond;
            secondPlanet = 7;
            CheckAspect();
            if (aspectFlag == 1)
            {
                if (IsSquareOrOpposition())
                {
                    CheckOrb();
                    if (orbFlag == 1)
                    {
                        VarshYogaTable[7][savedSecond] = 8;
                        firstPlanet = savedFirst;
                        secondPlanet = savedSecond;
                        return;
                    }
                }
            }
            firstPlanet = savedFirst;
            secondPlanet = savedSecond;
        }
        /// <summary>
        /// Example: workDegree 93 gives 3.1, rounded to 3, a square; 176 gives 5.87, rounded to 6,
        /// an opposition.
        /// </summary>
        private bool IsSquareOrOpposition()
        {
            // Tested aspects lie at least 30 degrees apart and orbs stay below 15, so rounding
            // to the nearest 30 degrees picks the aspect.
            double nearest = Math.Round(workDegree / 30);
            return nearest == 3 || nearest == 6;
        }
        /// <summary>
        /// Fills row 8, 9 or 10 for the current pair. Row 8 is set when the first planet aspects
        /// planet 2 applying within orb, or when the pair itself does. Row 9 is set when planet 2
        /// is past 28 degrees and applies to another planet with placement 1..3. Row 10 is set when
        /// that late search finds nothing, or when the pair includes planet 2.
        /// </summary>
        private void CheckMoonYoga()
        {
            savedFirst = firstPlanet;
            savedSecond = secondPlanet;
            foundFlag = 0;
            // When either member is planet 2, all tests are skipped and row 10 is set at the end.
            if (firstPlanet != 2 && secondPlanet != 2)
            {
                secondPlanet = 2;
                CheckAspect();
                if (aspectFlag == 1)
                {
                    CheckSpeed();
                    if (applyingFlag == 1)
                    {
                        CheckOrb();
                        if (orbFlag == 1)
                        {
                            foundPlanet = savedFirst;
                            VarshYogaTable[8][savedSecond] = foundPlanet;
                            firstPlanet = savedFirst;
                            secondPlanet = savedSecond;
                            return;
                        }
                    }
                }
                firstPlanet = savedFirst;
                secondPlanet = savedSecond;
                CheckAspect();
                if (aspectFlag == 1)
                {
                    CheckSpeed();
                    if (applyingFlag == 1)
                    {
                        CheckOrb();
                        if (orbFlag == 1)
                        {
                            foundPlanet = savedSecond;
                            VarshYogaTable[8][savedSecond] = foundPlanet;
                            firstPlanet = savedFirst;
                            secondPlanet = savedSecond;
                            return;
                        }
                    }
                }
                // The search for an applying planet runs only when planet 2 is past 28 degrees in
                // its sign.
                if (planetDegreeInSign[2] <= 28)
                {
                    firstPlanet = savedFirst;
                    secondPlanet = savedSecond;
                    return;
                }
                // The search runs from planet 1 up and stops at the first match.
                otherPlanet = 1;
                while (otherPlanet <= 7)
                {
                    // Candidates exclude both members and planet 2, and need placement 1..3.
                    if (otherPlanet != savedFirst && otherPlanet != savedSecond && otherPlanet != 2 &&
                    planetPlacement[otherPlanet] != 0 && planetPlacement[otherPlanet] < 4)
                    {
                        firstPlanet = 2;
                        secondPlanet = otherPlanet;
                        CheckAspect();
                        if (aspectFlag != 0)
                        {
                            CheckSpeed();
                            if (applyingFlag != 0)
                            {
                                CheckOrb();
                                if (orbFlag != 0)
                                {
                                    VarshYogaTable[9][savedSecond] = otherPlanet;
                                    foundFlag = 1;
                                    break;
                                }
                            }
                        }
                    }
                    otherPlanet++;
                }
                if (foundFlag == 0)
                {
                    VarshYogaTable[10][savedSecond] = 1;
                }
                firstPlanet = savedFirst;
                secondPlanet = savedSecond;
                foundFlag = 0;
                return;
            }
            VarshYogaTable[10][savedSecond] = 1;
        }
        /// <summary>
        /// Fills row 11 for the current pair: with the planet conjunct planet 1 in the first
        /// branch, or with codes 8..13 for retrograde motion or placement 7 or 6 in the second. It
        /// does not restore firstPlanet and secondPlanet; FillVarshYoga does that after it.
        /// </summary>
        private void CheckSunYoga()
        {
            savedFirst = firstPlanet;
            savedSecond = secondPlanet;
            // The pair can hold planet 1 twice only if the lagna lord is 1. The else branch codes
            // retrograde, 7 or 6 placements as values 8..13.
            if (savedFirst != 1 || savedSecond != 1)
            {
                // The first member is tested against planet 1 first, so it is recorded when both
                // members are conjunct.
                houseIndex = 0;
                if (firstPlanet != 1)
                {
                    secondPlanet = 1;
                    CheckAspect();
                    if (conjunctionFlag == 1)
                    {
                        // The Sun row stores the planet conjunct the Sun, which is the first
                        // planet in this case and the second in the next.
                        VarshYogaTable[11][savedSecond] = savedFirst;
                        return;
                    }
                }
                if (savedSecond != 1)
                {
                    firstPlanet = 1;
                    secondPlanet = savedSecond;
                    CheckAspect();
                    if (conjunctionFlag == 1)
                    {
                        VarshYogaTable[11][savedSecond] = savedSecond;
                        return;
                    }
                }
            }
            else
            {
                // In this branch a retrograde or placed second member overrides the code set for
                // the first.
                houseIndex = 1;
                if (planetRetro[savedFirst] > 0)
                {
                    VarshYogaTable[11][savedSecond] = 8;
                }
                else if (planetPlacement[savedFirst] == 7)
                {
                    VarshYogaTable[11][savedSecond] = 10;
                }
                else if (planetPlacement[savedFirst] == 6)
                {
                    VarshYogaTable[11][savedSecond] = 12;
                }
                if (planetRetro[savedSecond] > 0)
                {
                    VarshYogaTable[11][savedSecond] = 9;
                    return;
                }
                if (planetPlacement[savedSecond] == 7)
                {
                    VarshYogaTable[11][savedSecond] = 11;
                    return;
                }
                if (planetPlacement[savedSecond] == 6)
                {
                    VarshYogaTable[11][savedSecond] = 13;
                }
            }
        }
        /// <summary>
        /// Fills row 12 for the current pair when the faster member is weak (conjunct planet 1,
        /// retrograde, or placement 6 or 7) and the other member has placement 1..4. Code 1 marks
        /// weakness by conjunction and code 2 any other cause.
        /// </summary>
        private void CheckWeakPlanetYoga()
        {
            savedFirst = firstPlanet;
            savedSecond = secondPlanet;
            // CheckSpeed decides which member is tested for weakness; at most one of the two
            // blocks below can apply.
            CheckSpeed();
            if (firstIsFaster == 1)
            {
                secondPlanet = 1;
            }
            if (savedFirst == 1)
            {
                conjunctionFlag = 0;
            }
            else
            {
                CheckAspect();
            }
            if (firstIsFaster == 1)
            {
                if (conjunctionFlag == 1
                        || planetRetro[firstPlanet] > 0
                        || planetPlacement[firstPlanet] == 6
                        || planetPlacement[firstPlanet] == 7)
                {
                    if (planetPlacement[savedSecond] > 0
                            && planetPlacement[savedSecond] < 5)
                    {
                        if (conjunctionFlag == 1)
                        {
                            VarshYogaTable[12][savedSecond] = 1;
                        }
                        else
                        {
                            VarshYogaTable[12][savedSecond] = 2;
                        }
                    }
                }
            }
            // With the second member faster, it is compared with planet 1 for conjunction.
            if (secondIsFaster == 1)
            {
                firstPlanet = 1;
            }
            secondPlanet = savedSecond;
            if (savedSecond == 1)
            {
                conjunctionFlag = 0;
            }
            else
            {
                CheckAspect();
            }
            if (secondIsFaster == 1)
            {
                if (conjunctionFlag == 1
                        || planetRetro[secondPlanet] > 0
                        || planetPlacement[secondPlanet] == 6
                        || planetPlacement[secondPlanet] == 7)
                {
                    if (planetPlacement[savedFirst] > 0
                            && planetPlacement[savedFirst] < 5)
                    {
                        if (conjunctionFlag == 1)
                        {
                            VarshYogaTable[12][savedSecond] = 1;
                            return;
                        }
                        VarshYogaTable[12][savedSecond] = 2;
                    }
                }
            }
        }
        /// <summary>
        /// Fills row 13 for the current pair. It stores 8 when both members are weak. When the
        /// first member is not weak, it instead stores the first third planet that is not weak and
        /// applies within orb to either member, under savedFirst for the first member and
        /// savedSecond for the second.
        /// </summary>
        private void CheckCombinedWeakYoga()
        {
            savedFirst = firstPlanet;
            savedSecond = secondPlanet;
            // Weakness is tested against planet 1 through CheckAspect's conjunction flag.
            secondPlanet = 1;
            if (firstPlanet == 1)
            {
                conjunctionFlag = 0;
            }
            else
            {
                CheckAspect();
            }
            if (conjunctionFlag == 1
                    || planetRetro[firstPlanet] > 0
                    || planetPlacement[firstPlanet] == 6
                    || planetPlacement[firstPlanet] == 7)
            {
                firstPlanet = 1;
                secondPlanet = savedSecond;
                if (secondPlanet == 1)
                {
                    conjunctionFlag = 0;
                }
                else
                {
                    CheckAspect();
                }
                if (conjunctionFlag == 1
                        || planetRetro[secondPlanet] > 0
                        || planetPlacement[secondPlanet] == 6
                        || planetPlacement[secondPlanet] == 7)
                {
                    // Code 8 marks both planets as weak through Sun conjunction, retrogression, or
                    // placement 6 or 7.
                    VarshYogaTable[13][savedSecond] = 8;
                    return;
                }
            }
            else
            {
                // Candidates are taken in planet order, and the first match ends the search.
                otherPlanet = 1;
                while (otherPlanet <= 7)
                {
                    if (otherPlanet != savedFirst && otherPlanet != savedSecond)
                    {
                        if (otherPlanet == 1)
                        {
                            conjunctionFlag = 0;
                        }
                        else
                        {
                            secondPlanet = otherPlanet;
                            firstPlanet = 1;
                            CheckAspect();
                        }
                        if (conjunctionFlag != 1
                                && planetRetro[firstPlanet] <= 0
                                && planetPlacement[firstPlanet] != 6
                                && planetPlacement[firstPlanet] != 7)
                        {
                            firstPlanet = savedFirst;
                            CheckAspect();
                            if (aspectFlag != 0)
                            {
                                CheckSpeed();
                                if (applyingFlag != 0)
                                {
                                    CheckOrb();
                                    if (orbFlag != 0)
                                    {
                                        VarshYogaTable[13][savedFirst] = otherPlanet;
                                        break;
                                    }
                                }
                            }
                            firstPlanet = savedSecond;
                            CheckAspect();
                            if (aspectFlag != 0)
                            {
                                CheckSpeed();
                                if (applyingFlag != 0)
                                {
                                    CheckOrb();
                                    if (orbFlag != 0)
                                    {
                                        VarshYogaTable[13][savedSecond] = otherPlanet;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    otherPlanet++;
                }
            }
            // The loop leaves otherPlanet at 8 when nothing is found. It is clamped to 7 so later
            // array uses stay in range.
            if (otherPlanet > 7)
            {
                otherPlanet = 7;
            }
        }
        /// <summary>
        /// When the first member is past 29 degrees in its sign, searches for a planet it applies
        /// to and records it in row 14 under that member. If none is found and the second member is
        /// also past 29 degrees, the search repeats for the second.
        /// </summary>
        private void CheckLateDegreeYoga()
        {
            savedFirst = firstPlanet;
            savedSecond = secondPlanet;
            // A first member at 29 degrees or less ends the method at once, whatever the second
            // member's degree.
            if (planetDegreeInSign[savedFirst] > 29)
            {
                foundPlanet = savedFirst;
                FindApplyingPlanet();
                if (foundFlag == 1)
                {
                    VarshYogaTable[14][foundPlanet] = otherPlanet;
                    foundFlag = 0;
                    return;
                }
                if (planetDegreeInSign[savedSecond] > 29)
                {
                    foundPlanet = savedSecond;
                    FindApplyingPlanet();
                    if (foundFlag == 1)
                    {
                        VarshYogaTable[14][foundPlanet] = otherPlanet;
                        foundFlag = 0;
                    }
                }
            }
        }
        /// <summary>
        /// Searches planets 1..7 for one in a different sign, with placement 1..4, that foundPlanet
        /// aspects applying within orb. A match leaves the planet in otherPlanet and sets foundFlag
        /// to 1; otherwise otherPlanet is clamped to 7.
        /// </summary>
        private void FindApplyingPlanet()
        {
            foundFlag = 0;
            otherPlanet = 1;
            while (otherPlanet <= 7)
            {
                // After the first tested candidate, firstPlanet is foundPlanet and secondPlanet is
                // the previous candidate, so from then on this test only excludes foundPlanet.
                if (otherPlanet != firstPlanet && otherPlanet != secondPlanet)
                {
                    firstPlanet = foundPlanet;
                    secondPlanet = otherPlanet;
                    // Planets in the same sign as foundPlanet are skipped.
                    if (planetSign[firstPlanet] != planetSign[secondPlanet] && planetPlacement[otherPlanet] != 0 && planetPlacement[otherPlanet] <= 4)
                    {
                        CheckAspect();
                        if (aspectFlag != 0)
                        {
                            CheckSpeed();
                            if (applyingFlag != 0)
                            {
                                CheckOrb();
                                if (orbFlag != 0)
                                {
                                    foundFlag = 1;
                                    return;
                                }
                            }
                        }
                    }
                }
                otherPlanet++;
            }
            if (otherPlanet > 7)
            {
                otherPlanet = 7;
            }
        }
        /// <summary>
        /// Example: lagna sign 2 has lord 4, so planet 6 gives 12 + 5 = 17 and planet 3 gives 12 +
        /// 3 = 15.
        /// </summary>
        private void CalcYogaPredictionNo()
        {
            // Six texts per lagna sign. Planets above the lagna lord shift down by one, so the
            // lord's own slot is skipped.
            predictionNo = (byte)(planetSign[0] * 6);
            if (secondPlanet > lagnaLord)
            {
                predictionNo += (byte)(secondPlanet - 1);
            }
            else
            {
                predictionNo += (byte)secondPlanet;
            }
        }
        /// <summary>
        /// Finds the start and end of month pMonthNo of the return year, recomputes VarshPhalSet at
        /// the month start, and keeps the muntha for that month. VarshPhalSet DOB and TOB are left
        /// at the month start, and monthOffset stays at pMonthNo for later VarshphalInit calls.
        /// </summary>
        public void CallMonthlyPrediction(byte pMonthNo,
        out DtType endDate, out TmType endTime,
            out DtType startDate, out TmType startTime)
        {
            endDate = new DtType();
            endTime = new TmType();
            startDate = new DtType();
            startTime = new TmType();
            #region "Try Block"
            try
            {
                double yearLength, days, sunTarget;
                Astronomy astro = new Astronomy();
                Panchang panchang = new Panchang();
                bool savedMode = GlobalFunction.OptCalculationMode;
                GlobalFunction.OptCalculationMode = true;
                // The same four year lengths as in SetVarshphalDateTime, with the same exception
                // for other methods.
                switch (GlobalFunction.VarshPhalSet.OptVarshphalMethod)
                {
                    case 0:
                        yearLength = 365.25875;
                        break;
                    case 1:
                        yearLength = 365.242193;
                        break;
                    case 2:
                        yearLength = 365.256363;
                        break;
                    case 3:
                        yearLength = 365.25;
                        break;
                    default:
                        throw new Exception(q.ahw(340668258));
                }
                GlobalFunction.Lmt1 = 10964;
                // varshDays is the stored return moment, the base for both month boundaries.
                double varshDays = astro.Days(GlobalFunction.VarshPhalSet.VarshDOB,
                GlobalFunction.VarshPhalSet.VarshTOB);
                // monthOffset persists in the field, so later VarshphalInit calls shift the muntha
                // by 2.5 degrees per month until the offset is changed.
                monthOffset = pMonthNo;
                double birthDays = astro.Days(GlobalFunction.MaleSet.DOB,
                GlobalFunction.MaleSet.TOB);
                // yearSpan divides the days from birth to the return by OptPredictionYear. Only
                // method 3 keeps a value based on it, because the else branch overwrites days.
                double yearSpan = (varshDays - birthDays) /
                GlobalFunction.VarshPhalSet.OptPredictionYear;
                // monthSpan is one twelfth of yearSpan.
                double monthSpan = yearSpan / 12;
                days = varshDays + pMonthNo * monthSpan;
                // For method 3, month boundaries are Sun transits at the return longitude plus 30
                // degrees per month, searched from a shifted guess.
                if (GlobalFunction.VarshPhalSet.OptVarshphalMethod == 3)
                {
                    // The guess moves a further 25 days per month before CalculateTransit searches
                    // for the Sun at sunTarget.
                    days += 25 * pMonthNo;
                    sunTarget = Astronomy.Modulo(
                    astro.CalcDegree(1, varshDays) + 30 * pMonthNo, 360);
                    days = panchang.CalculateTransit(days, sunTarget, 1, 1);
                }
                else
                {
                    // For other methods, each month is yearLength / 12. For method 3's 365.25 that
                    // would be 30.4375 days.
                    days = (GlobalFunction.VarshPhalSet.OptPredictionYear -
                    GlobalFunction.VarshPhalSet.VarshDOB.Year) * yearLength + varshDays;
                    // Example: yearLength 365.242193 and month 3 add about 91.31 days.
                    days += yearLength / 12 * pMonthNo;
                }
                // The start moment goes both to the out values and to VarshPhalSet, which
                // SetAstroData then recomputes.
                startDate.NumToDateType(days);
                startTime.NumToTimeType(days);
                GlobalFunction.VarshPhalSet.DOB.NumToDateType(days);
                GlobalFunction.VarshPhalSet.TOB.NumToTimeType(days);
                // SetAstroData overwrites slot 10, so the muntha set for this month is saved and
                // restored around it.
                double munthaDegree =
                GlobalFunction.VarshPhalSet.PlanetDegree[10];
                byte[] munthaData = new byte[4];
                munthaData[0] = GlobalFunction.VarshPhalSet.Rasi[10];
                munthaData[1] = GlobalFunction.VarshPhalSet.Nakshatra[10];
                munthaData[2] = GlobalFunction.VarshPhalSet.Retro[10];
                munthaData[3] = GlobalFunction.VarshPhalSet.Combust[10];
                // ActiveSet is set to VarshPhalSet for the recomputation and left there.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
                GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                astro.SetAstroData();
                GlobalFunction.VarshPhalSet.PlanetDegree[10] = munthaDegree;
                GlobalFunction.VarshPhalSet.Rasi[10] = munthaData[0];
                GlobalFunction.VarshPhalSet.Nakshatra[10] = munthaData[1];
                GlobalFunction.VarshPhalSet.Retro[10] = munthaData[2];
                GlobalFunction.VarshPhalSet.Combust[10] = munthaData[3];
                // varshRasi is rebuilt for the month chart with the restored muntha in slot 10.
                for (int planet = 0; planet <= 12; planet++)
                {
                    varshRasi[planet] = (byte)Math.Floor(
                    GlobalFunction.VarshPhalSet.PlanetDegree[planet] / 30);
                }
                // The end of the month is the start of the next one, computed the same way.
                pMonthNo++;
                // monthOffset keeps the original month, because pMonthNo is a by-value byte and
                // the field was set before the increment.
                days = varshDays + pMonthNo * monthSpan;
                if (GlobalFunction.VarshPhalSet.OptVarshphalMethod == 3)
                {
                    days += 25 * pMonthNo;
                    sunTarget = Astronomy.Modulo(
                    astro.CalcDegree(1, varshDays) + 30 * pMonthNo, 360);
                    days = panchang.CalculateTransit(days, sunTarget, 1, 1);
                }
                else
                {
                    days = (GlobalFunction.VarshPhalSet.OptPredictionYear -
                    GlobalFunction.VarshPhalSet.VarshDOB.Year) * yearLength + varshDays;
                    days += yearLength / 12 * pMonthNo;
                }
                // The end moment is returned only; VarshPhalSet stays at the month start.
                endDate.NumToDateType(days);
                endTime.NumToTimeType(days);
                GlobalFunction.OptCalculationMode = savedMode;
            }
            #endregion
            catch (Exception) { }
        }
        /// <summary>
        /// Loads the monthly text keyed by the 1-based month and HouseNo into gPredictionText and
        /// sets PredictionFromDBFlag.
        /// </summary>
        public void CallMonthlyPredictionText(int MonthNo, int HouseNo,
            byte currentLangCode)
        {
            #region "Try Block"
            try
            {
                string tableName = string.Empty;
                int month = 0;
                GlobalFunction.SetLanguageChanges(currentLangCode);
                tableName = q.ahw(340674311);
                // Month numbers are 1-based in the text table, while MonthNo is 0-based.
                month = MonthNo + 1;
                GlobalFunction.gPredictionText =
                GlobalFunction.PredictionDB.GetDBFieldValue(tableName, (ushort)month, (ushort)HouseNo, 0, 0, 0, 0, 0, 0, 0);
                GlobalFunction.PredictionFromDBFlag =
                true;
            }
            #endregion
            catch (Exception) { }
        }
    }
}

/*
 * Scores marriage compatibility between the charts in GlobalFunction.MaleSet and
 * GlobalFunction.FemaleSet, and feeds the scores into prediction-text lookups. PrepareData, or
 * PrepareResearchData in research mode, points GlobalFunction.ActiveSet at each partner in turn,
 * copies signs, nakshatra, degree and Avakhada koot values into fields, puts the caller's set back
 * and runs a matching routine. That routine writes marks, dosha labels, koot values and a Value
 * summary onto MaleSet, and FemaleSet is given the same arrays. The Call methods run a preparation
 * step and then read those arrays. The byte field loopIndex is a loop counter shared by many
 * methods, and many methods catch and ignore exceptions.
 */
using System;
using System.Data;
using System.Linq;

namespace DallaRa
{
    public class Matrimony
    {
        /// <summary>
        /// Created anew at the start of every PrepareData and PrepareResearchData run. Only the
        /// Avakhada calls in those two methods use it, and they take no chart argument, so what
        /// they describe depends on where GlobalFunction.ActiveSet points when they run.
        /// </summary>
        private Teva FObjTeva;
        /// <summary>
        /// Created on the first preparation run and kept for the life of this object. SetAstroData
        /// is called on it only for a chart whose PlanetDegreeCalcFlag is still false, and only
        /// after ActiveSet has been pointed at that chart.
        /// </summary>
        private Astronomy astronomy;
        /// <summary>
        /// Parihar flags reported through the outputs of CallManglikMatchingPrediction. That method
        /// clears both to 0 on every call, and only the branch for non-zero matching styles can set
        /// them to 1. CallMatchingConclusionCalc receives them back into these same fields through
        /// its out arguments.
        /// </summary>
        private short malePariharFlag;
        private short femalePariharFlag;
        /// <summary>
        /// Sum of the eight koot marks, Melapak[0] to Melapak[7], from the last preparation run.
        /// With the fixed tables the largest possible marks are 1, 2, 3, 4, 5, 6, 7 and 8, so the
        /// sum can reach 36. CallManglikMatchingPrediction reads it as one of the cancelling
        /// conditions.
        /// </summary>
        private float totalMarks;
        /// <summary>
        /// One-based nakshatra numbers for each partner. They are read from the set's Nakshatra
        /// array, either at index 2 or at the research sign index, and the matching routines
        /// subtract 1 from them to get stars 0–26.
        /// </summary>
        private byte maleNakshatra;
        private byte femaleNakshatra;
        /// <summary>
        /// Degrees taken from the same index as the nakshatra. The matching routines use them for
        /// the Vashya override range and, together with the nakshatra, to work out the pada.
        /// </summary>
        private double maleDegree;
        private double femaleDegree;
        /// <summary>
        /// Loop counter kept as a field and reused by many loops in this class, including
        /// FillTaraResearch and the search loops that stop early by writing to it. Each loop sets
        /// it at its own start, so its value means nothing between loops, and a loop that calls
        /// another method using it would see the counter moved.
        /// </summary>
        private byte loopIndex;
        /// <summary>
        /// Six one-based values per partner, filled by the preparation methods from the Avakhada
        /// output. The matching routines subtract 1 from them before each table lookup. Because
        /// they are fields, they keep the previous run's values until the next preparation
        /// overwrites them.
        /// </summary>
        private short[] maleKoot = new short[6];
        private short[] femaleKoot = new short[6];
        /// <summary>
        /// One-based sign numbers (1–12) for each chart position, copied from the set's Rasi array.
        /// The Manglik checks use index 0 as the ascendant sign and index 3 as Mars. The fixed
        /// matching routine reads index 2, and the research routines read the chosen sign index.
        /// All 13 slots start at 0 until a preparation run fills them.
        /// </summary>
        private byte[] maleRasi = new byte[13];
        private byte[] femaleRasi = new byte[13];

        /// <summary>
        /// Does nothing. Every field is set up lazily by the first preparation run, so a new
        /// instance has zero-filled koot and sign arrays until PrepareData or PrepareResearchData
        /// has run.
        /// </summary>
        public Matrimony()
        {
        }

        /// <summary>
        /// Loads the male and then the female chart into the class fields, scores the match, and
        /// caches the total of the eight koot marks. ActiveSet is switched to each partner in turn,
        /// so that SetAstroData and the Avakhada calculation read the right chart, and then the
        /// caller's set is put back.
        /// </summary>
        internal void PrepareData()
        {
            try
            {
                // A fresh Teva object is made on every call. Only the two Avakhada calls below use
                // it.
                FObjTeva = new Teva();
                // The lazy creation keeps a single Astronomy instance across calls on this object.
                if (astronomy == null)
                    astronomy = new Astronomy();
                byte num;
                SetClass @class = GlobalFunction.ActiveSet;
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
                // SetAstroData is skipped when the chart's PlanetDegreeCalcFlag is already true,
                // so the degrees already stored on the set are used as they are. It must run after
                // the ActiveSet switch just above, because it is given no chart to work on.
                if (!GlobalFunction.ActiveSet.PlanetDegreeCalcFlag)
                    astronomy.SetAstroData();
                // Copies every Rasi entry into the 13-slot field, so Rasi must have at most 13
                // entries. The byte counter is advanced with Convert.ToByte, which throws instead
                // of wrapping if it ever passed 255.
                for (num = 0; num < GlobalFunction.MaleSet.Rasi.Length; num = Convert.ToByte(num + 1))
                    maleRasi[num] = GlobalFunction.MaleSet.Rasi[num];
                if (GlobalFunction.gPackageType == 14)
                {
                    // Package type 14 uses the research sign choice as the index into the
                    // nakshatra and degree arrays. Every other package uses index 2.
                    maleNakshatra = GlobalFunction.MaleSet.Nakshatra[GlobalFunction.ResearchMatch_SignCalculationFlag];
                    maleDegree = GlobalFunction.MaleSet.PlanetDegree[GlobalFunction.ResearchMatch_SignCalculationFlag];
                }
                else
                {
                    // Outside package type 14 the nakshatra and degree always come from index 2.
                    // This is the same position the fixed matching routine later uses for the
                    // sign, through maleRasi[2], so all three describe one chart point.
                    maleNakshatra = GlobalFunction.MaleSet.Nakshatra[2];
                    maleDegree = GlobalFunction.MaleSet.PlanetDegree[2];
                }
                byte[] FEva;
                // The Avakhada call takes no chart argument, so it has to run after ActiveSet
                // points at the male set. Only entries 9 to 14 of its FEva output are read below.
                if (GlobalFunction.gPackageType == 14)
                    FObjTeva.CallAvakhadaCalc_Research(out FEva);
                else
                    FObjTeva.CallAvakhadaCalc(out FEva);
                // FEva holds zero-based values and is stored one-based here. maleKoot order is: 0
                // varna, 1 vashya, 2 yoni, 3 gana, 4 nadi, 5 the sixth value.
                maleKoot[3] = Convert.ToInt16(FEva[9] + 1);
                maleKoot[2] = Convert.ToInt16(FEva[10] + 1);
                maleKoot[4] = Convert.ToInt16(FEva[11] + 1);
                maleKoot[0] = Convert.ToInt16(FEva[12] + 1);
                maleKoot[1] = Convert.ToInt16(FEva[13] + 1);
                maleKoot[5] = Convert.ToInt16(FEva[14] + 1);
                // The same steps now run for the female chart. FEva is reassigned by the second
                // Avakhada call, so the male values must already have been copied out of it.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
                if (!GlobalFunction.ActiveSet.PlanetDegreeCalcFlag)
                    astronomy.SetAstroData();
                for (num = 0; num < GlobalFunction.FemaleSet.Rasi.Length; num = Convert.ToByte(num + 1))
                    femaleRasi[num] = GlobalFunction.FemaleSet.Rasi[num];
                if (GlobalFunction.gPackageType == 14)
                {
                    femaleNakshatra = GlobalFunction.FemaleSet.Nakshatra[GlobalFunction.ResearchMatch_SignCalculationFlag];
                    femaleDegree = GlobalFunction.FemaleSet.PlanetDegree[GlobalFunction.ResearchMatch_SignCalculationFlag];
                }
                else
                {
                    femaleNakshatra = GlobalFunction.FemaleSet.Nakshatra[2];
                    femaleDegree = GlobalFunction.FemaleSet.PlanetDegree[2];
                }
                if (GlobalFunction.gPackageType == 14)
                    FObjTeva.CallAvakhadaCalc_Research(out FEva);
                else
                    FObjTeva.CallAvakhadaCalc(out FEva);
                // The female side uses the same index mapping. For example, FEva[12] = 0 becomes
                // femaleKoot[0] = 1, and after the matching routine subtracts 1 this is row or
                // column 0 of a lookup table.
                femaleKoot[3] = Convert.ToInt16(FEva[9] + 1);
                femaleKoot[2] = Convert.ToInt16(FEva[10] + 1);
                femaleKoot[4] = Convert.ToInt16(FEva[11] + 1);
                femaleKoot[0] = Convert.ToInt16(FEva[12] + 1);
                femaleKoot[1] = Convert.ToInt16(FEva[13] + 1);
                femaleKoot[5] = Convert.ToInt16(FEva[14] + 1);
                // The caller's set is put back before matching, so the matching style read later
                // comes from the caller's choice and not from either partner's set. Setting @class
                // to null afterwards only drops the local reference.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = @class;
                @class = null;
                // Package type 14 passes the research sign index to CalculateResearchMatching,
                // which uses it to pick the sign from the copied rasi arrays. Every other package
                // uses CalculateMatching with the fixed index 2.
                if (GlobalFunction.gPackageType == 14)
                    CalculateResearchMatching(GlobalFunction.ResearchMatch_SignCalculationFlag);
                else
                    CalculateMatching();
                // The total is built from the eight marks written by the matching call just above,
                // so it must come after that call.
                totalMarks = 0.0f;
                // Adds Melapak[0] to Melapak[7], all eight of which the matching routine has just
                // written. The loop reuses the shared loopIndex field as its counter.
                for (loopIndex = 0; loopIndex < 8; loopIndex = Convert.ToByte(loopIndex + 1))
                    totalMarks += GlobalFunction.MaleSet.Melapak[loopIndex];
            }
            catch (Exception)
            {
            }
        }

        public bool LeoStarEvaluationData()
        {
            var flag = true;
            return flag;
        }

        /// <summary>
        /// Runs PrepareData and returns the first eight koot values shifted down by one, each
        /// koot's marks and dosha label, and the sum of the eight marks, with marks and sum
        /// formatted by the same format string. All outputs are allocated before PrepareData runs.
        /// If the loop fails part-way, the arrays still exist, unfilled slots hold 0 or null, and
        /// the total covers only the koots already read.
        /// </summary>
        public void CallAshtakootChartCalc(out short[] MaleArr, out short[] FemaleArr, out string[] Dosha,
            out string[] Melapak, out string pTotalMarks)
        {
            short num = 0;
            float num2 = 0f;
            MaleArr = new short[8];
            FemaleArr = new short[8];
            Dosha = new string[8];
            Melapak = new string[8];
            pTotalMarks = string.Empty;
            // PrepareData is outside the try, but it catches its own exceptions. So the copy loop
            // below always runs, and if preparation stopped early it reads the arrays left on
            // MaleSet by an earlier run.
            PrepareData();
            try
            {
                for (num = 0; num <= 7; num = Convert.ToInt16(num + 1))
                {
                    // The stored values are one-based and shifted to zero-based for display. Only
                    // the first eight of the nine entries are returned.
                    MaleArr[num] = Convert.ToInt16(GlobalFunction.MaleSet.MaleArr[num] - 1);
                    FemaleArr[num] = Convert.ToInt16(GlobalFunction.MaleSet.FemaleArr[num] - 1);
                    Melapak[num] = GlobalFunction.MaleSet.Melapak[num].ToString(q.ahw(340681793));
                    Dosha[num] = GlobalFunction.MaleSet.Dosha[num];
                    // The total is added up again here from Melapak instead of being read from the
                    // totalMarks field. Both sum the same eight entries.
                    num2 = Convert.ToSingle(num2 + GlobalFunction.MaleSet.Melapak[num]);
                }
            }
            catch (Exception)
            {
            }
            // The total is formatted after the try, so pTotalMarks is always set. For example,
            // marks that sum to 24.5 are formatted with the same format string used for each
            // single mark.
            pTotalMarks = num2.ToString(q.ahw(340681793));
        }

        /// <summary>
        /// Runs PrepareData, copies the nine koot values per partner and the nine-slot Value
        /// summary without any shift, copies the eight dosha labels, and then works out the two
        /// Nadi severity outputs. There is no try here, so an exception during the copy, for
        /// example from a set whose arrays have fewer than nine slots, reaches the caller.
        /// </summary>
        public void CallAshtakootChartPrediction(out short[] MaleArr, out short[] FemaleArr, out string[] Dosha,
            out short[] Value, out short NadiSeverityEffectivenessM, out short NadiSeverityEffectivenessF)
        {
            PrepareData();
            MaleArr = new short[9];
            FemaleArr = new short[9];
            Dosha = new string[8];
            Value = new short[9];
            // MaleArr and FemaleArr keep the one-based values written by the matching routine,
            // unlike CallAshtakootChartCalc, which subtracts 1. Index 8 holds the sixth
            // Avakhada-derived value.
            for (loopIndex = 0; loopIndex <= 8; loopIndex = Convert.ToByte(loopIndex + 1))
            {
                MaleArr[loopIndex] = GlobalFunction.MaleSet.MaleArr[loopIndex];
                FemaleArr[loopIndex] = GlobalFunction.MaleSet.FemaleArr[loopIndex];
                Value[loopIndex] = GlobalFunction.MaleSet.Value[loopIndex];
            }
            for (loopIndex = 0; loopIndex <= 7; loopIndex = Convert.ToByte(loopIndex + 1))
                Dosha[loopIndex] = GlobalFunction.MaleSet.Dosha[loopIndex];
            byte num;
            byte num2;
            short num3 = 0;
            // Both severity outputs start at 0 and are raised below only when their conditions
            // hold.
            NadiSeverityEffectivenessF = num3;
            NadiSeverityEffectivenessM = num3;
            // Nadi severity is reported only for matching style 0 when both Nadi values are equal.
            // In every other case both outputs stay 0.
            if (GlobalFunction.ActiveSet.OptMatchingStyle == 0 &&
                Convert.ToInt32(MaleArr[7]) == Convert.ToInt32(FemaleArr[7]))
            {
                // This is the nakshatra number (1–27), taken from the moon degree in spans of 40/3
                // degrees. Example: 100° × 3 / 40 = 7.5, floored to 7, plus 1 gives nakshatra 8.
                // Only the nakshatras listed in the switch are reported as a severity value; every
                // other nakshatra leaves 0.
                num = Convert.ToByte(Math.Floor(GlobalFunction.MaleSet.PlanetDegree[2] * 3.0 / 40.0) + 1.0);
                // The female severity uses the female set's degree at the same index. For example,
                // 350° gives 350 × 3 / 40 = 26.25, floored to 26, plus 1 gives nakshatra 27, which
                // is listed, so 27 is reported.
                num2 = Convert.ToByte(Math.Floor(GlobalFunction.FemaleSet.PlanetDegree[2] * 3.0 / 40.0) + 1.0);
                // A listed nakshatra is reported as its own number, so each output is either 0 or
                // one of 4, 5, 6, 8, 22 and 27.
                switch (num)
                {
                    case 4:
                    case 5:
                    case 6:
                    case 8:
                    case 22:
                    case 27:
                        NadiSeverityEffectivenessM = num;
                        break;
                }
                switch (num2)
                {
                    case 4:
                    case 5:
                    case 6:
                    case 8:
                    case 22:
                    case 27:
                        NadiSeverityEffectivenessF = num2;
                        break;
                }
            }
        }

        /// <summary>
        /// Scores the eight koots from the fields filled by PrepareData, using the fixed tables and
        /// the sign at index 2. Melapak receives the Varna, Vashya, Tara, Yoni, Maitri, Gana,
        /// Bhakoot and Nadi marks in that order. Dosha, MaleArr, FemaleArr and Value are then
        /// derived from those marks. Every result is written in place into MaleSet's arrays, so
        /// those arrays must already be allocated with at least nine slots. The method returns true
        /// whether or not an exception cut it short.
        /// </summary>
        private bool CalculateMatching()
        {
            try
            {
                byte[][] bhakootTable;
                int j;

                // Each lookup table is allocated as a jagged array whose shape matches the loops
                // of its fill method: 5×5 for Vashya, eight lord rows for the friend, neutral and
                // enemy lists, 14×14 for Yoni and 3×3 for Gana.
                float[][] vashyaTable = new float[5][];
                for (j = 0; j < vashyaTable.Length; j++)
                {
                    vashyaTable[j] = new float[5];
                }

                byte[][] friendTable = new byte[8][];
                for (j = 0; j < friendTable.Length; j++)
                {
                    friendTable[j] = new byte[3];
                }

                byte[][] neutralTable = new byte[8][];
                for (j = 0; j < neutralTable.Length; j++)
                {
                    neutralTable[j] = new byte[4];
                }

                byte[][] enemyTable = new byte[8][];
                for (j = 0; j < enemyTable.Length; j++)
                {
                    enemyTable[j] = new byte[3];
                }

                byte[][] yoniTable = new byte[14][];
                for (j = 0; j < yoniTable.Length; j++)
                {
                    yoniTable[j] = new byte[14];
                }

                byte[][] ganaTable = new byte[3][];
                for (j = 0; j < ganaTable.Length; j++)
                {
                    ganaTable[j] = new byte[3];
                }

                // The friend flags start at 1 and are cleared only when the two lords differ. The
                // Bhakoot part of the Value summary reads them again later.
                short maleFriend = 1;
                short femaleFriend = 1;
                short doshaFlag;
                short malePada;
                short femalePada;
                short matchedStep = 0;
                float total;
                bhakootTable = null;
                // FillBhakArr creates and fills its own 12×12 array and hands it back through the
                // ref parameter, which is why bhakootTable starts as null.
                FillBhakArr(ref bhakootTable);
                // These are local copies of the koot values. The Vashya copies may be replaced by
                // the degree override below, while maleKoot and femaleKoot themselves stay
                // unchanged.
                short maleVarna = maleKoot[0];
                short maleVashya = maleKoot[1];
                short maleYoni = maleKoot[2];
                short maleGana = maleKoot[3];
                short maleNadi = maleKoot[4];
                short maleSixth = maleKoot[5];
                short femaleVarna = femaleKoot[0];
                short femaleVashya = femaleKoot[1];
                short femaleYoni = femaleKoot[2];
                short femaleGana = femaleKoot[3];
                short femaleNadi = femaleKoot[4];
                short femaleSixth = femaleKoot[5];
                // The Vashya, Yoni and Gana tables depend on the matching style read from
                // ActiveSet, which PrepareData has just pointed back at the caller's set. The
                // three lord tables are the same under every style.
                FillVashyaTable(ref vashyaTable, GlobalFunction.ActiveSet.OptMatchingStyle);
                FillFriendTable(ref friendTable);
                FillNeutralTable(ref neutralTable);
                FillEnemyTable(ref enemyTable);
                GetYoni(ref yoniTable, GlobalFunction.ActiveSet.OptMatchingStyle);
                FillGanaTable(ref ganaTable, GlobalFunction.ActiveSet.OptMatchingStyle);
                // Signs become zero-based (0–11) to index the Bhakoot table, while RLord is given
                // the one-based sign. For example, sign 5 gives maleSign 4 and the lord of sign 5.
                short maleSign = (short)(maleRasi[2] - 1);
                short femaleSign = (short)(femaleRasi[2] - 1);
                short maleLord = Astronomy.RLord(maleRasi[2]);
                short femaleLord = Astronomy.RLord(femaleRasi[2]);
                // Stars are zero-based, 0–26, for the Tara counts and for the star comparisons in
                // the Nadi and adjacency checks below.
                short maleStar = (short)(maleNakshatra - 1);
                short femaleStar = (short)(femaleNakshatra - 1);
                // A moon degree from 255 up to (but not including) 285 forces Vashya group 1,
                // whatever the Avakhada calculation returned. The check must run before the Vashya
                // table lookup below.
                if (maleDegree >= 255.0 && maleDegree < 285.0)
                    maleVashya = 1;
                if (femaleDegree >= 255.0 && femaleDegree < 285.0)
                    femaleVashya = 1;
                // Varna gives 1 mark when the male value is not above the female value. Male 2
                // with female 3 gives 1, equal values give 1, and male 3 with female 2 gives 0.
                if (maleVarna <= femaleVarna)
                    GlobalFunction.MaleSet.Melapak[0] = 1f;
                else
                    GlobalFunction.MaleSet.Melapak[0] = 0f;
                // After the override, Vashya values are 1–5, so subtracting 1 gives a row and
                // column of the 5×5 table. For example, male 1 and female 2 read
                // vashyaTable[0][1], which is 1 in both table sets.
                GlobalFunction.MaleSet.Melapak[1] = vashyaTable[maleVashya - 1][femaleVashya - 1];
                // Each Tara count is the star difference taken modulo 9, once in each direction.
                // For example, maleStar 12 and femaleStar 5 give a male count of Modulo(7, 9) = 7.
                short maleTara = (short)Astronomy.Modulo(maleStar - femaleStar, 9.0);
                short femaleTara = (short)Astronomy.Modulo(femaleStar - maleStar, 9.0);
                GlobalFunction.MaleSet.Melapak[2] = 3f;
                // Tara starts at the full 3 marks. It drops to 1.5 when either side's count is 2,
                // 4 or 6, and to 0 only when both sides are. The order of the two checks matters,
                // because the second one overrides the first.
                if (femaleTara == 2 || femaleTara == 4 || femaleTara == 6 ||
                    maleTara == 2 || maleTara == 4 || maleTara == 6)
                    GlobalFunction.MaleSet.Melapak[2] = 1.5f;
                if ((femaleTara == 2 || femaleTara == 4 || femaleTara == 6) &&
                    (maleTara == 2 || maleTara == 4 || maleTara == 6))
                    GlobalFunction.MaleSet.Melapak[2] = 0f;
                // Yoni values 1–14 index the 14×14 table after the shift. For example, male 1 and
                // female 1 read row 0, column 0, which holds 4 in both sets.
                GlobalFunction.MaleSet.Melapak[3] = yoniTable[maleYoni - 1][femaleYoni - 1];
                // Gana values 1–3 index the 3×3 table. Male 1 with female 3 reads 1 under any
                // style except 1, and 0 under style 1; this is the only cell where the two Gana
                // sets differ.
                GlobalFunction.MaleSet.Melapak[5] = ganaTable[maleGana - 1][femaleGana - 1];
                // Nadi is all or nothing. Equal values give 0 of the 8 marks, and any difference
                // gives the full 8.
                if (maleNadi == femaleNadi)
                    GlobalFunction.MaleSet.Melapak[7] = 0f;
                else
                    GlobalFunction.MaleSet.Melapak[7] = 8f;
                // When both moon signs have the same lord, Maitri keeps the full 5 marks.
                // Otherwise friendship is worked out both ways below.
                GlobalFunction.MaleSet.Melapak[4] = 5f;
                if (maleLord == femaleLord)
                {
                    GlobalFunction.MaleSet.Melapak[4] = 5f;
                }
                else
                {
                    // From here the flags record each direction separately. maleFriend means the
                    // female lord appears in the male lord's friend row, and femaleFriend means
                    // the reverse.
                    maleFriend = 0;
                    femaleFriend = 0;
                    short maleNeutral = 0;
                    short femaleNeutral = 0;
                    short maleEnemy = 0;
                    short femaleEnemy = 0;
                    // Setting loopIndex to 3 stops the search. After the increment it becomes 4,
                    // which is past both the `<= 2` bound and the `<= 3` bound. loopIndex is a
                    // shared field, so every loop here depends on the reset done at its own start.
                    for (loopIndex = 0; loopIndex <= 2; loopIndex++)
                    {
                        // Rows are indexed by the lord number itself, so lords must be 1–7. Row 0
                        // of each list is never filled and stays all zeros.
                        if (friendTable[maleLord][loopIndex] == femaleLord)
                        {
                            maleFriend = 1;
                            loopIndex = 3;
                        }
                    }
                    for (loopIndex = 0; loopIndex <= 2; loopIndex++)
                    {
                        if (friendTable[femaleLord][loopIndex] == maleLord)
                        {
                            femaleFriend = 1;
                            loopIndex = 3;
                        }
                    }
                    for (loopIndex = 0; loopIndex <= 3; loopIndex++)
                    {
                        if (neutralTable[maleLord][loopIndex] == femaleLord)
                        {
                            maleNeutral = 1;
                            loopIndex = 3;
                        }
                    }
                    for (loopIndex = 0; loopIndex <= 3; loopIndex++)
                    {
                        if (neutralTable[femaleLord][loopIndex] == maleLord)
                        {
                            femaleNeutral = 1;
                            loopIndex = 3;
                        }
                    }
                    for (loopIndex = 0; loopIndex <= 2; loopIndex++)
                    {
                        if (enemyTable[maleLord][loopIndex] == femaleLord)
                        {
                            maleEnemy = 1;
                            loopIndex = 3;
                        }
                    }
                    for (loopIndex = 0; loopIndex <= 2; loopIndex++)
                    {
                        if (enemyTable[femaleLord][loopIndex] == maleLord)
                        {
                            femaleEnemy = 1;
                            loopIndex = 3;
                        }
                    }
                    // These checks run in a fixed order, and any later match overwrites an earlier
                    // one. Both enemies gives 0, which beats a neutral–enemy pair (0.5). That
                    // beats both neutral (3), which beats friend–enemy (1), then friend–neutral
                    // (4), then both friends (5). Reordering the checks changes the marks.
                    if (maleFriend == 1 && femaleFriend == 1)
                        GlobalFunction.MaleSet.Melapak[4] = 5f;
                    // For example, a male lord that lists the female lord as a friend, while the
                    // female lord lists the male lord as neutral, gives 4 marks unless one of the
                    // later checks also matches.
                    if ((maleNeutral == 1 && femaleFriend == 1) || (femaleNeutral == 1 && maleFriend == 1))
                        GlobalFunction.MaleSet.Melapak[4] = 4f;
                    if ((maleFriend == 1 && femaleEnemy == 1) || (femaleFriend == 1 && maleEnemy == 1))
                        GlobalFunction.MaleSet.Melapak[4] = 1f;
                    if (maleNeutral == 1 && femaleNeutral == 1)
                        GlobalFunction.MaleSet.Melapak[4] = 3f;
                    if ((maleNeutral == 1 && femaleEnemy == 1) || (femaleNeutral == 1 && maleEnemy == 1))
                        GlobalFunction.MaleSet.Melapak[4] = 0.5f;
                    if (maleEnemy == 1 && femaleEnemy == 1)
                        GlobalFunction.MaleSet.Melapak[4] = 0f;
                }
                // Matching style 1 takes Bhakoot from the coded table: the first digit of the
                // looked-up number is parsed as the marks. Any other style uses the 12×12 table of
                // 7s and 0s, indexed by zero-based male sign and female sign.
                if (GlobalFunction.ActiveSet.OptMatchingStyle == 1)
                {
                    // Row and column are worked out from the zero-based star and sign. For
                    // example, maleStar 5 with maleSign 1 gives row 5 − 2 − 0 = 3, and femaleStar
                    // 6 with femaleSign 2 gives column 6 − 4 − 0 + 6 = 8.
                    short row = (short)(maleStar - 2 * maleSign - Math.Floor(maleSign / 4.0));
                    short column = (short)(femaleStar - 2 * femaleSign - Math.Floor(femaleSign / 4.0) + 3 * femaleSign);
                    string code = GetBhakootCode(row, column, maleSign);
                    // When the code text is shorter than row, Bhakoot scores 0. For example, a
                    // stored 0 becomes the one-character text "0", so any row of 2 or more takes
                    // this branch.
                    if (code.Length < row)
                        GlobalFunction.MaleSet.Melapak[6] = 0f;
                    else
                    {
                        // Only the leading digit of the table number is used as marks. A stored 0
                        // therefore gives 0 marks.
                        var text = code.Substring(0, 1);
                        GlobalFunction.MaleSet.Melapak[6] = float.Parse(text);
                    }
                }
                else
                    GlobalFunction.MaleSet.Melapak[6] = bhakootTable[maleSign][femaleSign];
                // doshaFlag records any affliction found below. It then decides which total-marks
                // bands are used for Value[8].
                doshaFlag = 0;
                for (loopIndex = 0; loopIndex <= 7; loopIndex++)
                {
                    GlobalFunction.MaleSet.Dosha[loopIndex] = string.Empty;
                    // Only the last three koots (indices 5–7) can be flagged as a dosha, and only
                    // when they score exactly 0.
                    if (loopIndex > 4 && GlobalFunction.MaleSet.Melapak[loopIndex] == 0f)
                        GlobalFunction.MaleSet.Dosha[loopIndex] = q.ahw(340680996);
                }
                // MaleArr and FemaleArr hold what the display and prediction methods read. Index 2
                // is the Tara count, 4 the lord, 6 the one-based sign, 7 the Nadi value, and the
                // other slots the koot values, with the Vashya override already applied.
                GlobalFunction.MaleSet.MaleArr[0] = maleVarna;
                GlobalFunction.MaleSet.MaleArr[1] = maleVashya;
                GlobalFunction.MaleSet.MaleArr[2] = maleTara;
                GlobalFunction.MaleSet.MaleArr[3] = maleYoni;
                GlobalFunction.MaleSet.MaleArr[4] = maleLord;
                GlobalFunction.MaleSet.MaleArr[5] = maleGana;
                GlobalFunction.MaleSet.MaleArr[6] = maleRasi[2];
                GlobalFunction.MaleSet.MaleArr[7] = maleNadi;
                GlobalFunction.MaleSet.MaleArr[8] = maleSixth;
                GlobalFunction.MaleSet.FemaleArr[0] = femaleVarna;
                GlobalFunction.MaleSet.FemaleArr[1] = femaleVashya;
                GlobalFunction.MaleSet.FemaleArr[2] = femaleTara;
                GlobalFunction.MaleSet.FemaleArr[3] = femaleYoni;
                GlobalFunction.MaleSet.FemaleArr[4] = femaleLord;
                GlobalFunction.MaleSet.FemaleArr[5] = femaleGana;
                GlobalFunction.MaleSet.FemaleArr[6] = femaleRasi[2];
                GlobalFunction.MaleSet.FemaleArr[7] = femaleNadi;
                GlobalFunction.MaleSet.FemaleArr[8] = femaleSixth;
                // The total covers Melapak[0] to Melapak[7] once all eight marks are in place. The
                // rating bands further down compare against it.
                total = 0f;
                for (loopIndex = 0; loopIndex <= 7; loopIndex++)
                    total += GlobalFunction.MaleSet.Melapak[loopIndex];
                // (nakshatra − 1) × 40 / 3 is integer arithmetic and truncates. For nakshatra 2 it
                // gives 13 rather than 13.33. The pada is then the whole count of 10/3-degree
                // steps past that start, plus 1. Example: degree 50 in nakshatra 4 gives start 40,
                // offset 10, 10 × 3 / 10 = 3, so pada 4.
                malePada = (short)(Math.Floor((maleDegree - (maleNakshatra - 1) * 40 / 3) * 3.0 / 10.0) + 1.0);
                // The female pada uses the same formula. For example, degree 20 in nakshatra 2
                // gives start 13, offset 7, and 7 × 3 / 10 = 2.1, which is floored to 2, so pada
                // 3.
                femalePada = (short)(Math.Floor((femaleDegree - (femaleNakshatra - 1) * 40 / 3) * 3.0 / 10.0) + 1.0);
                // Value is cleared before each run, because the branches below write only some of
                // its slots.
                for (loopIndex = 0; loopIndex < 9; loopIndex++)
                    GlobalFunction.MaleSet.Value[loopIndex] = 0;
                // Value[0] and Value[1] describe a zero Gana score. Maitri marks of 4 or more
                // offset it; otherwise it counts as a dosha.
                if (GlobalFunction.MaleSet.Melapak[5] == 0f)
                {
                    // For example, Gana 0 with Maitri 5 from the same lord gives Value[0] = 2 and
                    // Value[1] = 0. Maitri 4 from different lords gives 2 and 1. Maitri 3 gives 1
                    // and 2 and records a dosha.
                    if (GlobalFunction.MaleSet.Melapak[4] >= 4f)
                    {
                        if (maleLord == femaleLord)
                        {
                            GlobalFunction.MaleSet.Value[0] = 2;
                            GlobalFunction.MaleSet.Value[1] = 0;
                        }
                        else
                        {
                            GlobalFunction.MaleSet.Value[0] = 2;
                            GlobalFunction.MaleSet.Value[1] = 1;
                        }
                    }
                    else
                    {
                        doshaFlag = 1;
                        GlobalFunction.MaleSet.Value[0] = 1;
                        GlobalFunction.MaleSet.Value[1] = 2;
                    }
                }
                // Value[2] and Value[3] describe a zero Bhakoot score. Only full Maitri (5)
                // offsets it fully; one-sided friendship only softens it.
                if (GlobalFunction.MaleSet.Melapak[6] == 0f)
                {
                    if (GlobalFunction.MaleSet.Melapak[4] == 5f)
                    {
                        if (maleLord == femaleLord)
                        {
                            GlobalFunction.MaleSet.Value[2] = 2;
                            GlobalFunction.MaleSet.Value[3] = 0;
                        }
                        else
                        {
                            GlobalFunction.MaleSet.Value[2] = 2;
                            GlobalFunction.MaleSet.Value[3] = 1;
                        }
                    }
                    else
                    {
                        doshaFlag = 1;
                        // This branch is reached only when the lords differ, because equal lords
                        // always keep Maitri at 5. So the friend flags read here are the ones just
                        // worked out from the friend lists.
                        if (maleFriend == 1 || femaleFriend == 1)
                        {
                            GlobalFunction.MaleSet.Value[2] = 2;
                            GlobalFunction.MaleSet.Value[3] = 1;
                        }
                        else
                        {
                            GlobalFunction.MaleSet.Value[2] = 1;
                            GlobalFunction.MaleSet.Value[3] = 2;
                        }
                    }
                }
                GlobalFunction.MaleSet.Value[4] = 0;
                // When Nadi scores 0, Value[4] and Value[5] record which case applied. The same
                // star and pada, or a different star and a different sign, count as a dosha. The
                // same star with a different pada, or a different star in the same sign, does not.
                if (GlobalFunction.MaleSet.Melapak[7] == 0f)
                {
                    // The four conditions cover every case. Equal stars are split on the pada and
                    // different stars on the sign, so exactly one branch fires whenever Nadi
                    // scores 0.
                    if (maleStar == femaleStar && malePada == femalePada)
                    {
                        doshaFlag = 1;
                        GlobalFunction.MaleSet.Value[4] = 1;
                        GlobalFunction.MaleSet.Value[5] = 3;
                    }
                    else if (maleStar != femaleStar && maleSign != femaleSign)
                    {
                        doshaFlag = 1;
                        GlobalFunction.MaleSet.Value[4] = 1;
                        GlobalFunction.MaleSet.Value[5] = 4;
                    }
                    else if (maleStar == femaleStar && malePada != femalePada)
                    {
                        GlobalFunction.MaleSet.Value[4] = 2;
                        GlobalFunction.MaleSet.Value[5] = 5;
                    }
                    else if (maleStar != femaleStar && maleSign == femaleSign)
                    {
                        GlobalFunction.MaleSet.Value[4] = 2;
                        GlobalFunction.MaleSet.Value[5] = 6;
                    }
                }
                // This branch fires when the Modulo result for the star difference over 27 is 1. That
                // sets Value[6] and counts as a dosha.
                if (Astronomy.Modulo(maleStar - femaleStar, 27.0) == 1.0)
                {
                    doshaFlag = 1;
                    GlobalFunction.MaleSet.Value[6] = 1;
                }
                else
                    GlobalFunction.MaleSet.Value[6] = 0;
                // The search tries offsets 2, 3 and 4 from the male sixth-koot value. The first
                // match is stored, and setting loopIndex to 4 stops the search. matchedStep stays
                // 0 when nothing matches, and then Value[7] is left at 0.
                for (loopIndex = 2; loopIndex <= 4; loopIndex++)
                {
                    // For example, maleSixth 3 tries positions 5, 6 and 7. femaleSixth 6 matches
                    // at offset 3, so matchedStep is 3 and Value[7] becomes 2.
                    short position = (short)Astronomy.Modulo(maleSixth + loopIndex, 8.0);
                    if (position == femaleSixth)
                    {
                        matchedStep = loopIndex;
                        loopIndex = 4;
                    }
                }
                if (matchedStep != 0)
                    GlobalFunction.MaleSet.Value[7] = (short)(matchedStep - 1);
                // When no dosha was found, 18–23 marks give rating 2, 23 and above give 3, and
                // below 18 gives 4. When a dosha was found the bands are stricter: 18–20 gives 1,
                // 20–25 gives 2 only when the sixth koot agrees (otherwise 1), 25 and above gives
                // 3, and below 18 gives 4.
                if (doshaFlag != 1)
                {
                    // For example, a total of 21.5 with no dosha gives rating 2. The same total
                    // with a dosha gives 2 only when the sixth-value check passes, and 1
                    // otherwise.
                    if (total >= 18f && total < 23f)
                        GlobalFunction.MaleSet.Value[8] = 2;
                    else if (total >= 23f)
                        GlobalFunction.MaleSet.Value[8] = 3;
                    else
                    {
                        GlobalFunction.MaleSet.Value[8] = 4;
                        doshaFlag = 1;
                    }
                }
                else
                {
                    doshaFlag = 0;
                    if (total >= 18f && total < 20f)
                        GlobalFunction.MaleSet.Value[8] = 1;
                    else if (total >= 20f && total < 25f)
                    {
                        if (matchedStep == 1 || maleSixth == femaleSixth)
                            GlobalFunction.MaleSet.Value[8] = 2;
                        else
                            GlobalFunction.MaleSet.Value[8] = 1;
                    }
                    else if (total >= 25f)
                        GlobalFunction.MaleSet.Value[8] = 3;
                    else
                    {
                        GlobalFunction.MaleSet.Value[8] = 4;
                        doshaFlag = 1;
                    }
                }
                // These assignments give FemaleSet the same array instances that MaleSet holds,
                // not copies. Any later write through either set is seen by both, so the female
                // set always reports the shared match result.
                GlobalFunction.FemaleSet.Melapak = GlobalFunction.MaleSet.Melapak;
                GlobalFunction.FemaleSet.Dosha = GlobalFunction.MaleSet.Dosha;
                GlobalFunction.FemaleSet.MaleArr = GlobalFunction.MaleSet.MaleArr;
                GlobalFunction.FemaleSet.FemaleArr = GlobalFunction.MaleSet.FemaleArr;
                GlobalFunction.FemaleSet.Value = GlobalFunction.MaleSet.Value;
            }
            catch (Exception)
            {
            }
            // Returns true in every case, including after an exception has been caught above.
            return true;
        }

        /// <summary>
        /// Scores with the same fixed tables and rules as CalculateMatching, but the sign, its lord
        /// and the recorded sign come from position num of the copied rasi arrays instead of
        /// position 2. PrepareData passes ResearchMatch_SignCalculationFlag as num, the same index
        /// it used for the nakshatra and degree, so all three describe one chosen chart point.
        /// </summary>
        private bool CalculateResearchMatching(byte num)
        {
            try
            {
                byte[][] bhakootTable;
                int j;

                float[][] vashyaTable = new float[5][];
                for (j = 0; j < vashyaTable.Length; j++)
                {
                    vashyaTable[j] = new float[5];
                }

                byte[][] friendTable = new byte[8][];
                for (j = 0; j < friendTable.Length; j++)
                {
                    friendTable[j] = new byte[3];
                }

                byte[][] neutralTable = new byte[8][];
                for (j = 0; j < neutralTable.Length; j++)
                {
                    neutralTable[j] = new byte[4];
                }

                byte[][] enemyTable = new byte[8][];
                for (j = 0; j < enemyTable.Length; j++)
                {
                    enemyTable[j] = new byte[3];
                }

                byte[][] yoniTable = new byte[14][];
                for (j = 0; j < yoniTable.Length; j++)
                {
                    yoniTable[j] = new byte[14];
                }

                byte[][] ganaTable = new byte[3][];
                for (j = 0; j < ganaTable.Length; j++)
                {
                    ganaTable[j] = new byte[3];
                }

                short maleFriend = 1;
                short femaleFriend = 1;
                short doshaFlag;
                short malePada;
                short femalePada;
                short matchedStep = 0;
                float total;
                bhakootTable = null;
                FillBhakArr(ref bhakootTable);
                short maleVarna = maleKoot[0];
                short maleVashya = maleKoot[1];
                short maleYoni = maleKoot[2];
                short maleGana = maleKoot[3];
                short maleNadi = maleKoot[4];
                short maleSixth = maleKoot[5];
                short femaleVarna = femaleKoot[0];
                short femaleVashya = femaleKoot[1];
                short femaleYoni = femaleKoot[2];
                short femaleGana = femaleKoot[3];
                short femaleNadi = femaleKoot[4];
                short femaleSixth = femaleKoot[5];
                FillVashyaTable(ref vashyaTable, GlobalFunction.ActiveSet.OptMatchingStyle);
                FillFriendTable(ref friendTable);
                FillNeutralTable(ref neutralTable);
                FillEnemyTable(ref enemyTable);
                GetYoni(ref yoniTable, GlobalFunction.ActiveSet.OptMatchingStyle);
                FillGanaTable(ref ganaTable, GlobalFunction.ActiveSet.OptMatchingStyle);
                // num must be 0–12 to stay inside the 13-slot rasi arrays. A value outside that
                // range throws here, before any mark is written, and the catch ends the run with
                // Melapak still holding the previous results.
                short maleSign = (short)(maleRasi[num] - 1);
                short femaleSign = (short)(femaleRasi[num] - 1);
                short maleLord = Astronomy.RLord(maleRasi[num]);
                short femaleLord = Astronomy.RLord(femaleRasi[num]);
                short maleStar = (short)(maleNakshatra - 1);
                short femaleStar = (short)(femaleNakshatra - 1);
                // The Vashya override for moon degrees 255–285 must come before the table lookup.
                if (maleDegree >= 255.0 && maleDegree < 285.0)
                    maleVashya = 1;
                if (femaleDegree >= 255.0 && femaleDegree < 285.0)
                    femaleVashya = 1;
                if (maleVarna <= femaleVarna)
                    GlobalFunction.MaleSet.Melapak[0] = 1f;
                else
                    GlobalFunction.MaleSet.Melapak[0] = 0f;
                // Under any style except 1, male Vashya 2 and female Vashya 3 read row 1, column
                // 2, which holds 1. Under style 1 the same cell holds 0.5.
                GlobalFunction.MaleSet.Melapak[1] = vashyaTable[maleVashya - 1][femaleVashya - 1];
                // The Tara counts use zero-based stars. The difference is the same as with
                // one-based numbers, so only the wrap into 0–8 matters.
                short maleTara = (short)Astronomy.Modulo(maleStar - femaleStar, 9.0);
                short femaleTara = (short)Astronomy.Modulo(femaleStar - maleStar, 9.0);
                GlobalFunction.MaleSet.Melapak[2] = 3f;
                if (femaleTara == 2 || femaleTara == 4 || femaleTara == 6 ||
                    maleTara == 2 || maleTara == 4 || maleTara == 6)
                    GlobalFunction.MaleSet.Melapak[2] = 1.5f;
                if ((femaleTara == 2 || femaleTara == 4 || femaleTara == 6) &&
                    (maleTara == 2 || maleTara == 4 || maleTara == 6))
                    GlobalFunction.MaleSet.Melapak[2] = 0f;
                GlobalFunction.MaleSet.Melapak[3] = yoniTable[maleYoni - 1][femaleYoni - 1];
                GlobalFunction.MaleSet.Melapak[5] = ganaTable[maleGana - 1][femaleGana - 1];
                // For example, Nadi values 2 and 2 score 0, while 1 and 3 score the full 8.
                if (maleNadi == femaleNadi)
                    GlobalFunction.MaleSet.Melapak[7] = 0f;
                else
                    GlobalFunction.MaleSet.Melapak[7] = 8f;
                // Maitri starts at the full 5. The lord comparison below can change it only when
                // the two lords differ.
                GlobalFunction.MaleSet.Melapak[4] = 5f;
                if (maleLord == femaleLord)
                {
                    GlobalFunction.MaleSet.Melapak[4] = 5f;
                }
                else
                {
                    maleFriend = 0;
                    femaleFriend = 0;
                    short maleNeutral = 0;
                    short femaleNeutral = 0;
                    short maleEnemy = 0;
                    short femaleEnemy = 0;
                    for (loopIndex = 0; loopIndex <= 2; loopIndex++)
                    {
                        if (friendTable[maleLord][loopIndex] == femaleLord)
                        {
                            maleFriend = 1;
                            loopIndex = 3;
                        }
                    }
                    for (loopIndex = 0; loopIndex <= 2; loopIndex++)
                    {
                        if (friendTable[femaleLord][loopIndex] == maleLord)
                        {
                            femaleFriend = 1;
                            loopIndex = 3;
                        }
                    }
                    for (loopIndex = 0; loopIndex <= 3; loopIndex++)
                    {
                        if (neutralTable[maleLord][loopIndex] == femaleLord)
                        {
                            maleNeutral = 1;
                            loopIndex = 3;
                        }
                    }
                    for (loopIndex = 0; loopIndex <= 3; loopIndex++)
                    {
                        if (neutralTable[femaleLord][loopIndex] == maleLord)
                        {
                            femaleNeutral = 1;
                            loopIndex = 3;
                        }
                    }
                    for (loopIndex = 0; loopIndex <= 2; loopIndex++)
                    {
                        if (enemyTable[maleLord][loopIndex] == femaleLord)
                        {
                            maleEnemy = 1;
                            loopIndex = 3;
                        }
                    }
                    for (loopIndex = 0; loopIndex <= 2; loopIndex++)
                    {
                        if (enemyTable[femaleLord][loopIndex] == maleLord)
                        {
                            femaleEnemy = 1;
                            loopIndex = 3;
                        }
                    }
                    // As in CalculateMatching, later checks overwrite earlier ones, so the order
                    // fixes which relation pair wins.
                    if (maleFriend == 1 && femaleFriend == 1)
                        GlobalFunction.MaleSet.Melapak[4] = 5f;
                    if ((maleNeutral == 1 && femaleFriend == 1) || (femaleNeutral == 1 && maleFriend == 1))
                        GlobalFunction.MaleSet.Melapak[4] = 4f;
                    if ((maleFriend == 1 && femaleEnemy == 1) || (femaleFriend == 1 && maleEnemy == 1))
                        GlobalFunction.MaleSet.Melapak[4] = 1f;
                    if (maleNeutral == 1 && femaleNeutral == 1)
                        GlobalFunction.MaleSet.Melapak[4] = 3f;
                    if ((maleNeutral == 1 && femaleEnemy == 1) || (femaleNeutral == 1 && maleEnemy == 1))
                        GlobalFunction.MaleSet.Melapak[4] = 0.5f;
                    if (maleEnemy == 1 && femaleEnemy == 1)
                        GlobalFunction.MaleSet.Melapak[4] = 0f;
                }
                // Style 1 uses the coded Bhakoot table with the same row and column formulas as
                // CalculateMatching. Every other style reads the 12×12 table by zero-based sign
                // from position num.
                if (GlobalFunction.ActiveSet.OptMatchingStyle == 1)
                {
                    short row = (short)(maleStar - 2 * maleSign - Math.Floor(maleSign / 4.0));
                    short column = (short)(femaleStar - 2 * femaleSign - Math.Floor(femaleSign / 4.0) + 3 * femaleSign);
                    string code = GetBhakootCode(row, column, maleSign);
                    if (code.Length < row)
                        GlobalFunction.MaleSet.Melapak[6] = 0f;
                    else
                    {
                        var text = code.Substring(0, 1);
                        GlobalFunction.MaleSet.Melapak[6] = float.Parse(text);
                    }
                }
                else
                    GlobalFunction.MaleSet.Melapak[6] = bhakootTable[maleSign][femaleSign];
                doshaFlag = 0;
                // All eight dosha labels are cleared first, so a label shows only for a koot that
                // scored 0 in this run and not one left over from an earlier pair.
                for (loopIndex = 0; loopIndex <= 7; loopIndex++)
                {
                    GlobalFunction.MaleSet.Dosha[loopIndex] = string.Empty;
                    if (loopIndex > 4 && GlobalFunction.MaleSet.Melapak[loopIndex] == 0f)
                        GlobalFunction.MaleSet.Dosha[loopIndex] = q.ahw(340680996);
                }
                GlobalFunction.MaleSet.MaleArr[0] = maleVarna;
                GlobalFunction.MaleSet.MaleArr[1] = maleVashya;
                GlobalFunction.MaleSet.MaleArr[2] = maleTara;
                GlobalFunction.MaleSet.MaleArr[3] = maleYoni;
                GlobalFunction.MaleSet.MaleArr[4] = maleLord;
                GlobalFunction.MaleSet.MaleArr[5] = maleGana;
                // The recorded sign is the one at position num. GetMatchingPred case 0 and the
                // finance condition later read this chosen sign from MaleArr[6] and FemaleArr[6].
                GlobalFunction.MaleSet.MaleArr[6] = maleRasi[num];
                GlobalFunction.MaleSet.MaleArr[7] = maleNadi;
                GlobalFunction.MaleSet.MaleArr[8] = maleSixth;
                GlobalFunction.MaleSet.FemaleArr[0] = femaleVarna;
                GlobalFunction.MaleSet.FemaleArr[1] = femaleVashya;
                GlobalFunction.MaleSet.FemaleArr[2] = femaleTara;
                GlobalFunction.MaleSet.FemaleArr[3] = femaleYoni;
                GlobalFunction.MaleSet.FemaleArr[4] = femaleLord;
                GlobalFunction.MaleSet.FemaleArr[5] = femaleGana;
                GlobalFunction.MaleSet.FemaleArr[6] = femaleRasi[num];
                GlobalFunction.MaleSet.FemaleArr[7] = femaleNadi;
                GlobalFunction.MaleSet.FemaleArr[8] = femaleSixth;
                total = 0f;
                for (loopIndex = 0; loopIndex <= 7; loopIndex++)
                    total += GlobalFunction.MaleSet.Melapak[loopIndex];
                // The pada uses integer division for the nakshatra start, as in CalculateMatching.
                // Degree 50 in nakshatra 4 gives pada 4.
                malePada = (short)(Math.Floor((maleDegree - (maleNakshatra - 1) * 40 / 3) * 3.0 / 10.0) + 1.0);
                femalePada = (short)(Math.Floor((femaleDegree - (femaleNakshatra - 1) * 40 / 3) * 3.0 / 10.0) + 1.0);
                for (loopIndex = 0; loopIndex < 9; loopIndex++)
                    GlobalFunction.MaleSet.Value[loopIndex] = 0;
                if (GlobalFunction.MaleSet.Melapak[5] == 0f)
                {
                    if (GlobalFunction.MaleSet.Melapak[4] >= 4f)
                    {
                        if (maleLord == femaleLord)
                        {
                            GlobalFunction.MaleSet.Value[0] = 2;
                            GlobalFunction.MaleSet.Value[1] = 0;
                        }
                        else
                        {
                            GlobalFunction.MaleSet.Value[0] = 2;
                            GlobalFunction.MaleSet.Value[1] = 1;
                        }
                    }
                    else
                    {
                        doshaFlag = 1;
                        GlobalFunction.MaleSet.Value[0] = 1;
                        GlobalFunction.MaleSet.Value[1] = 2;
                    }
                }
                // For example, Bhakoot 0 with Maitri 4 records a dosha. A one-sided friend gives
                // Value[2] = 2 and Value[3] = 1, and no friend at all gives 1 and 2.
                if (GlobalFunction.MaleSet.Melapak[6] == 0f)
                {
                    if (GlobalFunction.MaleSet.Melapak[4] == 5f)
                    {
                        if (maleLord == femaleLord)
                        {
                            GlobalFunction.MaleSet.Value[2] = 2;
                            GlobalFunction.MaleSet.Value[3] = 0;
                        }
                        else
                        {
                            GlobalFunction.MaleSet.Value[2] = 2;
                            GlobalFunction.MaleSet.Value[3] = 1;
                        }
                    }
                    else
                    {
                        doshaFlag = 1;
                        if (maleFriend == 1 || femaleFriend == 1)
                        {
                            GlobalFunction.MaleSet.Value[2] = 2;
                            GlobalFunction.MaleSet.Value[3] = 1;
                        }
                        else
                        {
                            GlobalFunction.MaleSet.Value[2] = 1;
                            GlobalFunction.MaleSet.Value[3] = 2;
                        }
                    }
                }
                GlobalFunction.MaleSet.Value[4] = 0;
                // For example, the same star with pada 1 for one partner and pada 3 for the other
                // gives Value[4] = 2 and Value[5] = 5 and records no dosha.
                if (GlobalFunction.MaleSet.Melapak[7] == 0f)
                {
                    if (maleStar == femaleStar && malePada == femalePada)
                    {
                        doshaFlag = 1;
                        GlobalFunction.MaleSet.Value[4] = 1;
                        GlobalFunction.MaleSet.Value[5] = 3;
                    }
                    else if (maleStar != femaleStar && maleSign != femaleSign)
                    {
                        doshaFlag = 1;
                        GlobalFunction.MaleSet.Value[4] = 1;
                        GlobalFunction.MaleSet.Value[5] = 4;
                    }
                    else if (maleStar == femaleStar && malePada != femalePada)
                    {
                        GlobalFunction.MaleSet.Value[4] = 2;
                        GlobalFunction.MaleSet.Value[5] = 5;
                    }
                    else if (maleStar != femaleStar && maleSign == femaleSign)
                    {
                        GlobalFunction.MaleSet.Value[4] = 2;
                        GlobalFunction.MaleSet.Value[5] = 6;
                    }
                }
                // For example, maleStar 6 and femaleStar 5 give Modulo(1, 27) = 1, so Value[6]
                // becomes 1 and a dosha is recorded.
                if (Astronomy.Modulo(maleStar - femaleStar, 27.0) == 1.0)
                {
                    doshaFlag = 1;
                    GlobalFunction.MaleSet.Value[6] = 1;
                }
                else
                    GlobalFunction.MaleSet.Value[6] = 0;
                // For example, maleSixth 7 tries Modulo(9, 8) = 1, then 2, then 3. The first of
                // these equal to femaleSixth decides matchedStep.
                for (loopIndex = 2; loopIndex <= 4; loopIndex++)
                {
                    short position = (short)Astronomy.Modulo(maleSixth + loopIndex, 8.0);
                    if (position == femaleSixth)
                    {
                        matchedStep = loopIndex;
                        loopIndex = 4;
                    }
                }
                if (matchedStep != 0)
                    GlobalFunction.MaleSet.Value[7] = (short)(matchedStep - 1);
                // For example, a total of 17 is below 18 in either branch and gives rating 4.
                if (doshaFlag != 1)
                {
                    if (total >= 18f && total < 23f)
                        GlobalFunction.MaleSet.Value[8] = 2;
                    else if (total >= 23f)
                        GlobalFunction.MaleSet.Value[8] = 3;
                    else
                    {
                        GlobalFunction.MaleSet.Value[8] = 4;
                        doshaFlag = 1;
                    }
                }
                else
                {
                    doshaFlag = 0;
                    if (total >= 18f && total < 20f)
                        GlobalFunction.MaleSet.Value[8] = 1;
                    else if (total >= 20f && total < 25f)
                    {
                        if (matchedStep == 1 || maleSixth == femaleSixth)
                            GlobalFunction.MaleSet.Value[8] = 2;
                        else
                            GlobalFunction.MaleSet.Value[8] = 1;
                    }
                    else if (total >= 25f)
                        GlobalFunction.MaleSet.Value[8] = 3;
                    else
                    {
                        GlobalFunction.MaleSet.Value[8] = 4;
                        doshaFlag = 1;
                    }
                }
                // FemaleSet and MaleSet now share the same arrays, so a write through one set
                // shows in the other.
                GlobalFunction.FemaleSet.Melapak = GlobalFunction.MaleSet.Melapak;
                GlobalFunction.FemaleSet.Dosha = GlobalFunction.MaleSet.Dosha;
                GlobalFunction.FemaleSet.MaleArr = GlobalFunction.MaleSet.MaleArr;
                GlobalFunction.FemaleSet.FemaleArr = GlobalFunction.MaleSet.FemaleArr;
                GlobalFunction.FemaleSet.Value = GlobalFunction.MaleSet.Value;
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>
        /// Row is the zero-based male sign and column the zero-based female sign. A cell holds 7
        /// marks or 0.
        /// </summary>
        public void FillBhakArr(ref byte[][] Bhak1)
        {
            // The outer array is replaced on every call, so whatever the caller passed in is
            // discarded. For example, male sign 3 with female sign 5 reads Bhak1[3][5], which is
            // 7, and male sign 0 with female sign 1 reads 0.
            Bhak1 = new byte[12][];
            Bhak1[0] = new byte[]
                           {
                               7, 0, 7, 7, 0, 0, 7, 0, 0, 7, 7, 0
                           };
            Bhak1[1] = new byte[]
                           {
                               0, 7, 0, 7, 7, 0, 0, 7, 0, 0, 7, 7
                           };
            Bhak1[2] = new byte[]
                           {
                               7, 0, 7, 0, 7, 7, 0, 0, 7, 0, 0, 7
                           };
            Bhak1[3] = new byte[]
                           {
                               7, 7, 0, 7, 0, 7, 7, 0, 0, 7, 0, 0
                           };
            Bhak1[4] = new byte[]
                           {
                               0, 7, 7, 0, 7, 0, 7, 7, 0, 0, 7, 0
                           };
            Bhak1[5] = new byte[]
                           {
                               0, 0, 7, 7, 0, 7, 0, 7, 7, 0, 0, 7
                           };
            Bhak1[6] = new byte[]
                           {
                               7, 0, 0, 7, 7, 0, 7, 0, 7, 7, 0, 0
                           };
            Bhak1[7] = new byte[]
                           {
                               0, 7, 0, 0, 7, 7, 0, 7, 0, 7, 7, 0
                           };
            Bhak1[8] = new byte[]
                           {
                               0, 0, 7, 0, 0, 7, 7, 0, 7, 0, 7, 7
                           };
            Bhak1[9] = new byte[]
                           {
                               7, 0, 0, 7, 0, 0, 7, 7, 0, 7, 0, 7
                           };
            Bhak1[10] = new byte[]
                            {
                                7, 7, 0, 0, 7, 0, 0, 7, 7, 0, 7, 0
                            };
            Bhak1[11] = new byte[]
                            {
                                0, 7, 7, 0, 0, 7, 0, 0, 7, 7, 0, 7
                            };
        }

        /// <summary>
        /// The 25 values are read row by row into a 5×5 grid. Opt 1 selects the first set and any
        /// other value selects the second.
        /// </summary>
        private void FillVashyaTable(ref float[][] array, byte Opt)
        {
            float[] array2 = new float[25]
                                 {
                                     2f, 1f, 1f, 0f, 1f, 1f, 2f, 0.5f, 0f, 0f, 1f, 0.5f, 2f, 1f, 1f, 0f, 0f, 1f,
                                     2f, 0f, 1f, 0f, 1f, 0f, 2f
                                 };
            float[] array3 = new float[25]
                                 {
                                     2f, 1f, 1f, 0f, 1f, 1f, 2f, 1f, 0f, 1f, 1f, 1f, 2f, 1f, 1f, 0f, 0f, 1f, 2f, 0f
                                     , 1f, 1f, 1f, 0f, 2f
                                 };
            // b walks from 0 to 24 across the flat arrays, so cell [r][c] reads element r × 5 + c.
            // For example, [1][2] reads element 7, which is 0.5 in the first set and 1 in the
            // second.
            byte b = 0;
            // If the caller's rows are missing or shorter than five, the catch stops the fill
            // where it failed and leaves the remaining cells as they were.
            try
            {
                for (byte b2 = 0; b2 <= 4; ++b2)
                {
                    for (byte b3 = 0; b3 <= 4; ++b3)
                    {
                        if (Opt == 1)
                            array[b2][b3] = array2[b];
                        else
                            array[b2][b3] = array3[b];
                        ++b;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rows 1–7 are filled by lord number and row 0 is left at zeros. A 0 entry is padding and
        /// matches no lord.
        /// </summary>
        private void FillFriendTable(ref byte[][] Category)
        {
            // Three entries per lord: lord 1 reads 2, 3 and 5, lord 2 reads 1, 4 and 0, and lord 7
            // reads 4, 6 and 0.
            byte[] array = new byte[]
                               {
                                   2, 3, 5, 1, 4, 0, 1, 2, 5, 1, 6, 0, 1, 2, 3, 4, 7, 0, 4, 6, 0
                               };
            byte b = 0;
            try
            {
                // b2 starts at 1, so the caller's array needs eight rows even though only rows 1
                // to 7 are written.
                for (byte b2 = 1; b2 <= 7; ++b2)
                {
                    for (byte b3 = 0; b3 <= 2; ++b3)
                    {
                        Category[b2][b3] = array[b];
                        ++b;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills rows 1–7 with four entries each from 28 values. For example, lord 1 reads 4, 0, 0,
        /// 0 and lord 2 reads 3, 5, 6, 7. There is no try here, so a row shorter than four throws
        /// to the caller.
        /// </summary>
        private void FillNeutralTable(ref byte[][] Category)
        {
            byte[] array = new byte[]
                               {
                                   4, 0, 0, 0, 3, 5, 6, 7, 6, 7, 0, 0, 3, 5, 7, 0, 7, 0, 0, 0, 3, 5, 0, 0, 5, 0, 0,
                                   0
                               };
            byte b = 0;
            for (byte b2 = 1; b2 <= 7; ++b2)
            {
                for (byte b3 = 0; b3 <= 3; ++b3)
                {
                    Category[b2][b3] = array[b];
                    ++b;
                }
            }
        }

        /// <summary>
        /// Fills rows 1–7 with three entries each. Lord 1 reads 6, 7, 0, lord 4 reads 2, 0, 0, and
        /// lord 2's row is all zeros, so no lord is ever found in lord 2's enemy list. There is no
        /// try here either.
        /// </summary>
        private void FillEnemyTable(ref byte[][] Category)
        {
            byte[] array = new byte[]
                               {
                                   6, 7, 0, 0, 0, 0, 4, 0, 0, 2, 0, 0, 4, 6, 0, 1, 2, 0, 1, 2, 3
                               };
            byte b = 0;
            for (byte b2 = 1; b2 <= 7; ++b2)
            {
                for (byte b3 = 0; b3 <= 2; ++b3)
                {
                    Category[b2][b3] = array[b];
                    ++b;
                }
            }
        }

        /// <summary>
        /// The 196 values fill a 14×14 grid row by row. MatchOpt 1 selects the second set.
        /// </summary>
        public void GetYoni(ref byte[][] mYoni, byte MatchOpt)
        {
            byte[] array = new byte[]
                               {
                                   4, 2, 3, 2, 2, 2, 2, 3, 0, 1, 3, 2, 2, 1, 2, 4, 3, 2, 2, 2, 2, 2, 3, 1, 2, 2, 2, 0,
                                   3, 3, 4, 2, 2, 3, 2, 3, 3, 1, 3, 0, 2, 1, 2, 2, 2, 4, 2, 2, 1, 1, 2, 2, 2, 2, 0, 2,
                                   2, 2, 2, 2, 4, 1, 1, 2, 2, 1, 0, 2, 2, 1, 2, 3, 3, 1, 1, 4, 0, 2, 2, 1, 2, 2, 2, 2,
                                   2, 3, 2, 1, 1, 0, 4, 2, 2, 2, 2, 2, 1, 2, 3, 3, 3, 1, 2, 2, 2, 4, 3, 0, 3, 2, 2, 1,
                                   0, 3, 3, 2, 2, 2, 2, 3, 4, 1, 2, 2, 2, 1, 1, 1, 1, 2, 1, 1, 2, 0, 1, 4, 1, 1, 2, 2,
                                   3, 2, 3, 2, 0, 2, 2, 3, 2, 1, 4, 2, 2, 1, 2, 2, 0, 2, 2, 2, 2, 2, 2, 1, 2, 4, 2, 2,
                                   2, 2, 2, 0, 2, 2, 1, 2, 2, 2, 2, 2, 4, 2, 1, 0, 1, 2, 1, 2, 2, 1, 1, 2, 1, 2, 2, 4
                               };
            byte[] array2 = new byte[]
                                {
                                    4, 2, 2, 1, 2, 2, 2, 3, 0, 1, 3, 2, 2, 1, 2, 4, 2, 1, 2, 2, 2, 2, 3, 1, 2, 2, 2, 0,
                                    2, 2, 4, 1, 2, 2, 2, 3, 3, 1, 2, 0, 2, 1, 1, 1, 1, 4, 1, 1, 1, 1, 1, 2, 2, 2, 0, 2,
                                    2, 2, 2, 1, 4, 1, 1, 2, 2, 1, 0, 2, 2, 1, 2, 2, 2, 1, 1, 4, 0, 2, 2, 1, 2, 2, 2, 1,
                                    2, 2, 2, 1, 1, 0, 4, 2, 2, 2, 2, 2, 1, 2, 3, 2, 3, 1, 2, 2, 2, 4, 3, 0, 2, 2, 2, 1,
                                    0, 3, 3, 1, 2, 2, 2, 3, 4, 1, 2, 2, 2, 1, 1, 1, 1, 2, 1, 1, 2, 0, 1, 4, 1, 1, 2, 1,
                                    3, 2, 2, 2, 0, 2, 2, 2, 2, 1, 4, 2, 2, 1, 2, 2, 0, 2, 2, 2, 2, 2, 2, 1, 2, 4, 2, 1,
                                    2, 2, 2, 0, 2, 2, 1, 2, 2, 2, 2, 2, 4, 2, 1, 0, 1, 2, 1, 1, 2, 1, 1, 1, 1, 1, 2, 4
                                };
            // num counts from 0 to 195 across the flat arrays, which fits in a byte, and cell
            // [r][c] reads element r × 14 + c. For example, [0][3] reads 2 in the default set and
            // 1 under MatchOpt 1. The caller's rows must each hold 14 entries, because nothing
            // here catches an overrun.
            byte num = 0;
            for (byte b = 0; b <= 13; ++b)
            {
                for (byte b2 = 0; b2 <= 13; ++b2)
                {
                    if (MatchOpt == 1)
                        mYoni[b][b2] = array2[num];
                    else
                        mYoni[b][b2] = array[num];
                    ++num;
                }
            }
        }

        /// <summary>
        /// The 9 values fill a 3×3 grid row by row. Opt 1 selects the second set.
        /// </summary>
        private void FillGanaTable(ref byte[][] Category, byte Opt)
        {
            byte[] array = new byte[]
                               {
                                   6, 6, 1, 5, 6, 0, 1, 0, 6
                               };
            byte[] array2 = new byte[]
                                {
                                    6, 6, 0, 5, 6, 0, 1, 0, 6
                                };
            // Cell [r][c] reads element r × 3 + c. The two sets differ only at [0][2], which is 1
            // in the default set and 0 when Opt is 1.
            byte num = 0;
            for (byte b = 0; b <= 2; ++b)
            {
                for (byte b2 = 0; b2 <= 2; ++b2)
                {
                    if (Opt == 1)
                        Category[b][b2] = array2[num];
                    else
                        Category[b][b2] = array[num];
                    ++num;
                }
            }
        }

        /// <summary>
        /// Turns one entry of the coded table into its decimal text, found at row × 12 + column. An
        /// entry of 777 gives "777" and an entry of 11 gives "11", so the caller's first-character
        /// read sees 7 and 1 respectively. An index outside the table throws
        /// IndexOutOfRangeException, which the catch of the calling matching routine takes.
        /// </summary>
        private string GetBhakootCode(int offset, int row, int column)
        {
            string result;
            int[] array = new int[]
                              {
                                  777, 111, 777, 777, 777, 100, 766, 677, 777, 776, 676, 677, 777, 111, 777, 777, 777,
                                  10, 776, 677, 777, 776, 676, 677, 777, 11, 777, 777, 777, 110, 777, 777, 767, 776,
                                  676, 677, 0, 777, 777, 777, 777, 777, 777, 777, 0, 776, 676, 677, 0, 677, 777, 777,
                                  777, 777, 777, 777, 0, 777, 767, 766, 0, 677, 577, 777, 777, 777, 777, 777, 0, 777,
                                  767, 766, 666, 675, 777, 111, 777, 777, 777, 111, 676, 677, 0, 766, 777, 766, 677,
                                  111, 777, 777, 777, 111, 777, 776, 0, 777, 777, 766, 667, 14, 777, 777, 777, 111,
                                  777, 777, 0, 777, 777, 766, 0, 777, 777, 777, 777, 111, 777, 776, 0, 0, 777, 766, 0,
                                  777, 777, 777, 777, 111, 777, 766, 0, 0, 777, 766, 1, 777, 777, 777, 777, 111, 777,
                                  777, 0, 0, 777, 766, 666, 676, 777, 777, 777, 777, 777, 111, 777, 777, 777, 766,
                                  666, 676, 777, 777, 777, 777, 777, 111, 777, 777, 777, 766, 677, 777, 777, 577, 777,
                                  777, 777, 111, 777, 777, 101, 766, 677, 777, 775, 777, 777, 777, 777, 111, 777, 777,
                                  11, 766, 677, 777, 777, 777, 777, 777, 777, 111, 777, 777, 0, 677, 766, 666, 776,
                                  667, 577, 777, 777, 111, 777, 777, 666, 677, 766, 666, 776, 665, 777, 100, 777, 777,
                                  777, 111, 777, 766, 677, 777, 777, 776, 677, 111, 777, 777, 777, 144, 777, 777, 766,
                                  666, 776, 667, 767, 11, 777, 777, 777, 111, 776, 677, 0, 0, 776, 667, 100, 777, 777,
                                  777, 777, 777, 777, 777, 0, 0, 777, 776, 0, 677, 777, 777, 777, 777, 777, 777, 0, 0,
                                  777, 776, 0, 677, 777, 777, 777, 777, 777, 111, 776, 676, 667, 776, 676, 666, 777,
                                  111, 777, 777, 777, 111, 777, 767, 777, 776, 676, 677, 777, 141, 777, 777, 777, 111,
                                  777, 777, 667, 777, 777, 777, 777, 11, 777, 777, 777, 777, 777, 777, 0, 0, 777, 777,
                                  0, 777, 777, 777, 777, 777, 777, 777, 0, 0, 676, 677, 10, 777, 777, 777, 777, 777,
                                  777, 777, 0, 0, 666, 666, 0, 767, 577, 777, 777, 777, 111, 111, 776, 666, 666, 666,
                                  667, 765, 777, 411, 777, 777, 111, 111, 777, 766, 666, 677, 777, 776, 677, 141, 777,
                                  777, 111, 111, 776, 666, 666, 666, 667, 767, 767, 11, 777, 777, 777, 111, 776, 666,
                                  0, 666, 667, 767, 100, 777, 777, 777, 777, 141, 777, 776, 10, 677, 777, 776, 10, 677,
                                  777, 777, 777, 111, 777, 776, 10, 677, 777, 776, 0, 677
                              };

            result = array[row * 12 + column].ToString();
            return result;
        }

        /// <summary>
        /// Mars affliction (Manglik) is worked out for both charts. The return value is 1 when only
        /// one partner is afflicted and that affliction is cancelled, and 0 otherwise. The many ref
        /// outputs carry the reasons for the display text.
        /// </summary>
        public short CallManglikMatchingPrediction(out float pMKSOBT, out short pMPARIHAR, out byte[] paramMRasi,
            out short pFPARIHAR, out byte[] paramFRasi, ref short MMPL, ref short MShlokaNo, ref short FMPL,
            ref short FShlokaNo, ref short MMPM, ref short MCDOSH, ref short MLDOSH, ref short MMPC, ref short FMPM,
            ref short FCDOSH, ref short FLDOSH, ref short FMPC, ref short FSunKet, ref short FsatPosition,
            ref short FRahPosition, ref short MSunKet, ref short MsatPosition, ref short MRahPosition,
            ref short MPariharRasi, ref short MMYuti, ref short MMExaOwnDeb, ref short MMRetrog, ref short MMCombust,
            ref short MShubhPaapGraha, ref short MJDrishti, ref short MarksAdhik, ref short PinF3611,
            ref short SinF147812, ref short RinF147812, ref short MJupVenYuti, ref short FPariharRasi,
            ref short FMYUTI, ref short fMExaOwnDeb, ref short fMRetrog, ref short fMCombust, ref short FShubhPaapGraha,
            ref short FJDrishti, ref short PinM3611, ref short SinM147812, ref short RinM147812, ref short FJupVenYuti,
            ref short[] mHouse, ref short[] fHouse, ref short MMINCHALIT, ref short FMINCHALIT)
        {
            // Planet index lists for ArePlanetsInHouses. Each number is a position in the rasi
            // arrays, and each house list holds the houses that a whole planet group must fall in.
            byte[] maleficPlanets = new byte[] {1, 7, 8, 9};
            byte[] beneficPlanets = new byte[] {2, 4, 5, 6};
            byte[] goodHouses = new byte[] {1, 4, 5, 7, 9, 10};
            byte[] upachayaHouses = new byte[] {3, 6, 11};
            short maleJupiterHouse, maleMoonHouse, femaleJupiterHouse, maleVenusHouse, femaleVenusHouse;
            short maleOk = 0;
            short femaleOk = 0;
            short maleChalitAsc, maleChalitMars, femaleChalitAsc, femaleChalitMars;
            short maleMoonManglik, femaleMoonManglik;
            short femaleMarsDignity, femaleJupiterDignity, femaleVenusDignity;
            short maleMarsDignity, maleJupiterDignity, maleVenusDignity;
            // teva.GetPlacement is given this same array for both charts. Entries 3, 5 and 6 are
            // read as the Mars, Jupiter and Venus dignity codes, and codes 1, 3 and 7 count as
            // cancelling in the tests below.
            byte[] placement = new byte[10];
            short maleCombust, maleRetro, femaleCombust, femaleRetro;
            short result = 0;
            short seventhSign;
            short maleCancel = 0;
            short femaleCancel = 0;
            short maleSunHouse, femaleSunHouse, maleSatHouse, maleRahuHouse, femaleRahuHouse, femaleKetuHouse,
                  femaleSatHouse, maleKetuHouse;
            // A one-element planet list, filled below with the seventh-sign lord, so the
            // seventh-lord test can reuse ArePlanetsInHouses with the single house 7.
            byte[] seventhLord = new byte[1];
            byte[] seventhHouse = new byte[] {7};
            Teva teva;
            House_KP houseKp;
            SetClass activeSet;
            try
            {
                teva = new Teva();
                // PrepareData refreshes maleRasi, femaleRasi and totalMarks, which every test
                // below reads.
                PrepareData();
                // The shloka and planet-position outputs are cleared on every call. Most of the
                // other ref outputs are cleared only inside the style 0 branch.
                MShlokaNo = FShlokaNo = 0;
                FsatPosition = MsatPosition = FSunKet = MSunKet = MRahPosition = FRahPosition = 0;
                // House numbers here count from the ascendant sign: Modulo(planet sign − ascendant
                // sign, 12) + 1, giving a value from 1 to 12. Index 0 is the ascendant itself.
                for (loopIndex = 0; loopIndex <= 12; loopIndex++)
                    mHouse[loopIndex] =
                        (short)(Astronomy.Modulo(maleRasi[loopIndex] - (Math.Floor(GlobalFunction.MaleSet.PlanetDegree[0] / 30.0) + 1.0), 12.0) +
                                1.0);
                maleRetro = 0;
                maleCombust = 0;
                // The male dignity codes are copied out straight after this call, because the
                // female GetPlacement call below writes into the same placement array.
                teva.GetPlacement(ref placement, maleRasi, GlobalFunction.MaleSet.PlanetDegree);
                maleMarsDignity = placement[3];
                maleJupiterDignity = placement[5];
                maleVenusDignity = placement[6];
                houseKp = new House_KP();
                // ActiveSet must point to each partner in turn while House_KP runs, and it is put
                // back afterwards.
                activeSet = GlobalFunction.ActiveSet;
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
                // houseKp.chalitRasi is read right after each CalcChalitRasi call, so the male
                // chalit ascendant and Mars signs are captured before the same object runs again
                // for the female chart.
                houseKp.CalcChalitRasi();
                maleChalitAsc = houseKp.chalitRasi[0];
                maleChalitMars = houseKp.chalitRasi[3];
                // Female houses count from the female ascendant degree. For example, an ascendant
                // at 95° gives sign 4, and a planet in sign 6 then lands in house Modulo(2, 12) +
                // 1 = 3.
                for (loopIndex = 0; loopIndex <= 12; loopIndex++)
                    fHouse[loopIndex] =
                        (short)(Astronomy.Modulo(femaleRasi[loopIndex] - (Math.Floor(GlobalFunction.FemaleSet.PlanetDegree[0] / 30.0) + 1.0), 12.0) +
                                1.0);
                femaleRetro = 0;
                femaleCombust = 0;
                teva.GetPlacement(ref placement, femaleRasi, GlobalFunction.FemaleSet.PlanetDegree);
                femaleMarsDignity = placement[3];
                femaleJupiterDignity = placement[5];
                femaleVenusDignity = placement[6];
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
                houseKp.CalcChalitRasi();
                femaleChalitAsc = houseKp.chalitRasi[0];
                femaleChalitMars = houseKp.chalitRasi[3];
                GlobalFunction.ActiveSet = null;
                // The caller's set is put back before the tests below, which read OptMatchingStyle
                // from it.
                GlobalFunction.ActiveSet = activeSet;
                activeSet = null;
                loopIndex = 0;
                // MMPL is the Mars house counted from the ascendant, MMPM counts from the Moon,
                // and MMPC counts from the chalit ascendant. Houses 1, 4, 7, 8 and 12 count as
                // affliction from each starting point.
                MMPL = Convert.ToInt16(Astronomy.Modulo(maleRasi[3] - maleRasi[0], 12.0) + 1.0);
                // For example, Mars in sign 5 and the Moon in sign 2 give MMPM = Modulo(3, 12) + 1
                // = 4, one of the afflicting houses.
                MMPM = Convert.ToInt16(Astronomy.Modulo(maleRasi[3] - maleRasi[2], 12.0) + 1.0);
                FMPL = Convert.ToInt16(Astronomy.Modulo(femaleRasi[3] - femaleRasi[0], 12.0) + 1.0);
                FMPM = Convert.ToInt16(Astronomy.Modulo(femaleRasi[3] - femaleRasi[2], 12.0) + 1.0);
                // The chalit houses use the chalit signs returned by House_KP rather than the rasi
                // arrays.
                FMPC = Convert.ToInt16(Astronomy.Modulo(femaleChalitMars - femaleChalitAsc, 12.0) + 1.0);
                MMPC = Convert.ToInt16(Astronomy.Modulo(maleChalitMars - maleChalitAsc, 12.0) + 1.0);
                // The Jupiter, Moon and Venus houses counted from the ascendant sign feed only the
                // tests of the non-zero matching styles.
                maleJupiterHouse = Convert.ToInt16(Astronomy.Modulo(maleRasi[5] - maleRasi[0], 12.0) + 1.0);
                maleMoonHouse = Convert.ToInt16(Astronomy.Modulo(maleRasi[2] - maleRasi[0], 12.0) + 1.0);
                femaleJupiterHouse = Convert.ToInt16(Astronomy.Modulo(femaleRasi[5] - femaleRasi[0], 12.0) + 1.0);
                maleVenusHouse = Convert.ToInt16(Astronomy.Modulo(maleRasi[6] - maleRasi[0], 12.0) + 1.0);
                femaleVenusHouse = Convert.ToInt16(Astronomy.Modulo(femaleRasi[6] - femaleRasi[0], 12.0) + 1.0);
                MLDOSH = (MMPL == 12 || MMPL == 1 || MMPL == 4 || MMPL == 7 || MMPL == 8) ? Convert.ToInt16(1) : Convert.ToInt16(0);
                MCDOSH = (MMPC == 12 || MMPC == 1 || MMPC == 4 || MMPC == 7 || MMPC == 8) ? Convert.ToInt16(1) : Convert.ToInt16(0);
                maleMoonManglik = (MMPM == 12 || MMPM == 1 || MMPM == 4 || MMPM == 7 || MMPM == 8) ? Convert.ToInt16(1) : Convert.ToInt16(0);
                FLDOSH = (FMPL == 12 || FMPL == 1 || FMPL == 4 || FMPL == 7 || FMPL == 8) ? Convert.ToInt16(1) : Convert.ToInt16(0);
                FCDOSH = (FMPC == 12 || FMPC == 1 || FMPC == 4 || FMPC == 7 || FMPC == 8) ? Convert.ToInt16(1) : Convert.ToInt16(0);
                femaleMoonManglik = (FMPM == 12 || FMPM == 1 || FMPM == 4 || FMPM == 7 || FMPM == 8) ? Convert.ToInt16(1) : Convert.ToInt16(0);
                // Reset on every call, so a parihar found for an earlier pair never carries over
                // to this one.
                malePariharFlag = 0;
                femalePariharFlag = 0;
                // Matching style 0 starts both partners as "ok" and clears that flag on any
                // cancelling condition. Under this style, maleOk and femaleOk equal to 1 mean no
                // cancellation was found.
                if (GlobalFunction.ActiveSet.OptMatchingStyle == 0)
                {
                    // The reason outputs are cleared only under style 0. Under other styles they
                    // keep the caller's values unless a test below assigns them.
                    MPariharRasi = MMYuti = MMExaOwnDeb = MMRetrog = MMCombust = MShubhPaapGraha = 0;
                    MJDrishti = MarksAdhik = PinF3611 = SinF147812 = RinF147812 = MJupVenYuti = 0;
                    FPariharRasi = FMYUTI = fMExaOwnDeb = fMRetrog = fMCombust = FShubhPaapGraha = 0;
                    FJDrishti = PinM3611 = SinM147812 = RinM147812 = FJupVenYuti = 0;
                    maleOk = 1;
                    femaleOk = 1;
                    if (MLDOSH == 1)
                    {
                        // These checks run in order and later matches overwrite earlier ones. For
                        // example, with Mars in house 12 in sign 4, the second house-12 test does
                        // not fire, so shloka 29 remains.
                        if (MMPL == 1 && maleRasi[3] == 1)
                        {
                            MPariharRasi = maleRasi[3];
                            MShlokaNo = 1;
                        }
                        // For example, Mars in house 1 in sign 10 gives MPariharRasi 10 and shloka
                        // 28, while the same house in sign 1 gives shloka 1.
                        if (MMPL == 1 && maleRasi[3] == 10)
                        {
                            MPariharRasi = maleRasi[3];
                            MShlokaNo = 28;
                        }
                        if (MMPL == 4 && maleRasi[3] == 8)
                        {
                            MPariharRasi = maleRasi[3];
                            MShlokaNo = 1;
                        }
                        if (MMPL == 4 && (maleRasi[3] == 1 || maleRasi[3] == 4))
                        {
                            MPariharRasi = maleRasi[3];
                            MShlokaNo = 2;
                        }
                        if (MMPL == 7 && maleRasi[3] == 2)
                        {
                            MPariharRasi = maleRasi[3];
                            MShlokaNo = 1;
                        }
                        if (MMPL == 7 && maleRasi[3] == 10)
                        {
                            MPariharRasi = maleRasi[3];
                            MShlokaNo = 27;
                        }
                        if (MMPL == 7 && (maleRasi[3] == 1 || maleRasi[3] == 4))
                        {
                            MPariharRasi = maleRasi[3];
                            MShlokaNo = 2;
                        }
                        if (MMPL == 8 && maleRasi[3] == 11)
                        {
                            MPariharRasi = maleRasi[3];
                            MShlokaNo = 1;
                        }
                        if (MMPL == 8 && maleRasi[3] == 12)
                        {
                            MPariharRasi = maleRasi[3];
                            MShlokaNo = 27;
                        }
                        if (MMPL == 12)
                        {
                            if (maleRasi[3] == 9 || maleRasi[3] == 4)
                            {
                                MPariharRasi = maleRasi[3];
                                MShlokaNo = 29;
                            }
                        }
                        if (MMPL == 12)
                        {
                            if (maleRasi[3] >= 1 && maleRasi[3] <= 3 ||
                                (maleRasi[3] == 6 || maleRasi[3] == 7 || maleRasi[3] == 8))
                            {
                                MPariharRasi = maleRasi[3];
                                MShlokaNo = 3;
                            }
                        }
                        // Any sign-based cancellation found above is enough to clear maleOk.
                        if (MPariharRasi != 0) maleOk = 0;
                        // Mars dignity codes 1, 3 and 7 cancel the affliction, and MMExaOwnDeb
                        // keeps the code that matched.
                        if (maleMarsDignity == 1 || maleMarsDignity == 3 || maleMarsDignity == 7)
                        {
                            MMExaOwnDeb = maleMarsDignity;
                            maleOk = 0;
                        }
                        if (maleCombust > 0)
                        {
                            MMCombust = maleCombust;
                            maleOk = 0;
                        }
                        if (maleRetro == 2)
                        {
                            MMRetrog = 2;
                            maleOk = 0;
                        }
                        // Mars sharing a sign with Jupiter, the Moon or Rahu also cancels it.
                        // These tests run in order and later ones overwrite MMYuti, so Mars with
                        // both Jupiter and the Moon leaves 2.
                        if (maleRasi[3] == maleRasi[5])
                        {
                            MMYuti = 5;
                            maleOk = 0;
                        }
                        if (maleRasi[3] == maleRasi[2])
                        {
                            MMYuti = 2;
                            maleOk = 0;
                        }
                        if (maleRasi[3] == maleRasi[8])
                        {
                            MMYuti = 8;
                            maleOk = 0;
                        }
                        // Jupiter and Venus in one sign cancel it only when Jupiter sits in house
                        // 1 or 7 and either of the two has dignity 1 or 3.
                        if (maleRasi[5] == maleRasi[6])
                        {
                            if (mHouse[5] == 1 || mHouse[5] == 7)
                            {
                                if (maleJupiterDignity == 1 || maleJupiterDignity == 3 ||
                                    maleVenusDignity == 1 || maleVenusDignity == 3)
                                {
                                    MJupVenYuti = 1;
                                    maleOk = 0;
                                }
                            }
                        }
                        // This is the seventh sign from the ascendant. Ascendant 3 gives Modulo(9,
                        // 12) = 9, and ascendant 6 gives Modulo(12, 12) = 0, which is then turned
                        // into 12.
                        seventhSign = Convert.ToInt16(Astronomy.Modulo(maleRasi[0] + 6, 12.0));
                        if (seventhSign == 0) seventhSign = Convert.ToInt16(12);
                        seventhLord[0] = Astronomy.RLord(Convert.ToByte(seventhSign));
                        // This cancellation holds only when all three tests pass: benefics in good
                        // houses, malefics in upachaya houses, and the seventh lord in the
                        // seventh.
                        if (ArePlanetsInHouses(beneficPlanets, goodHouses, maleRasi) &&
                            ArePlanetsInHouses(maleficPlanets, upachayaHouses, maleRasi) &&
                            ArePlanetsInHouses(seventhLord, seventhHouse, maleRasi))
                        {
                            MShubhPaapGraha = 1;
                            maleOk = 0;
                        }
                        // Jupiter in house 1, 3 or 11 together with Mars in house 7 cancels it.
                        // For example, Jupiter in house 3 and Mars in house 7 set MJDrishti.
                        if (mHouse[5] == 1 || mHouse[5] == 3 || mHouse[5] == 11)
                        {
                            if (mHouse[3] == 7)
                            {
                                MJDrishti = 1;
                                maleOk = 0;
                            }
                        }
                        // 27 or more total koot marks is treated as cancelling the affliction.
                        if (totalMarks >= 27.0f)
                        {
                            MarksAdhik = 1;
                            maleOk = 0;
                        }
                        // The female chart's planets in houses 3, 6 or 11 are used to cancel the
                        // male's affliction. PinF3611 ends up holding the last of the three that
                        // matched.
                        if (fHouse[3] == 3 || fHouse[3] == 6 || fHouse[3] == 11)
                        {
                            PinF3611 = 3;
                            maleOk = 0;
                        }
                        if (fHouse[7] == 3 || fHouse[7] == 6 || fHouse[7] == 11)
                        {
                            PinF3611 = 7;
                            maleOk = 0;
                        }
                        if (fHouse[8] == 3 || fHouse[8] == 6 || fHouse[8] == 11)
                        {
                            PinF3611 = 8;
                            maleOk = 0;
                        }
                        // A female Saturn house (slot 7) equal to the male Mars house cancels it,
                        // and so does a female Rahu house (slot 8) equal to it. Each output keeps
                        // the shared house number, for example 4 when both sit in house 4.
                        if (fHouse[7] == mHouse[3])
                        {
                            SinF147812 = fHouse[7];
                            maleOk = 0;
                        }
                        if (fHouse[8] == mHouse[3])
                        {
                            RinF147812 = fHouse[8];
                            maleOk = 0;
                        }
                    }
                    else maleOk = 0;
                    // The male block ends by setting maleOk to 0 when he has no ascendant
                    // affliction, so only an afflicted partner can later give result 1. The female
                    // block below repeats the tests for her chart and cross-checks the male chart.
                    if (FLDOSH == 1)
                    {
                        // The same sign rules apply as for the male, but the shloka numbers differ
                        // (18, 17 and 19 instead of 28, 27 and 29).
                        if (FMPL == 1 && femaleRasi[3] == 1)
                        {
                            FPariharRasi = femaleRasi[3];
                            FShlokaNo = 1;
                        }
                        if (FMPL == 1 && femaleRasi[3] == 10)
                        {
                            FPariharRasi = femaleRasi[3];
                            FShlokaNo = 18;
                        }
                        if (FMPL == 4 && femaleRasi[3] == 8)
                        {
                            FPariharRasi = femaleRasi[3];
                            FShlokaNo = 1;
                        }
                        if (FMPL == 4 && (femaleRasi[3] == 1 || femaleRasi[3] == 4))
                        {
                            FPariharRasi = femaleRasi[3];
                            FShlokaNo = 2;
                        }
                        if (FMPL == 7 && femaleRasi[3] == 2)
                        {
                            FPariharRasi = femaleRasi[3];
                            FShlokaNo = 1;
                        }
                        // For example, female Mars in house 7 in sign 10 gives FPariharRasi 10 and
                        // shloka 17.
                        if (FMPL == 7 && femaleRasi[3] == 10)
                        {
                            FPariharRasi = femaleRasi[3];
                            FShlokaNo = 17;
                        }
                        if (FMPL == 7 && (femaleRasi[3] == 1 || femaleRasi[3] == 4))
                        {
                            FPariharRasi = femaleRasi[3];
                            FShlokaNo = 2;
                        }
                        if (FMPL == 8 && femaleRasi[3] == 11)
                        {
                            FPariharRasi = femaleRasi[3];
                            FShlokaNo = 1;
                        }
                        if (FMPL == 8 && femaleRasi[3] == 12)
                        {
                            FPariharRasi = femaleRasi[3];
                            FShlokaNo = 17;
                        }
                        if (FMPL == 12)
                        {
                            if (femaleRasi[3] == 9 || femaleRasi[3] == 4)
                            {
                                FPariharRasi = femaleRasi[3];
                                FShlokaNo = 19;
                            }
                        }
                        if (FMPL == 12)
                        {
                            if (femaleRasi[3] >= 1 && femaleRasi[3] <= 3 ||
                                (femaleRasi[3] == 6 || femaleRasi[3] == 7 || femaleRasi[3] == 8))
                            {
                                FPariharRasi = femaleRasi[3];
                                FShlokaNo = 3;
                            }
                        }
                        if (FPariharRasi != 0) femaleOk = 0;
                        if (femaleMarsDignity == 1 || femaleMarsDignity == 3 || femaleMarsDignity == 7)
                        {
                            fMExaOwnDeb = femaleMarsDignity;
                            femaleOk = 0;
                        }
                        if (femaleCombust > 0)
                        {
                            fMCombust = femaleCombust;
                            femaleOk = 0;
                        }
                        if (femaleRetro == 2)
                        {
                            fMRetrog = 2;
                            femaleOk = 0;
                        }
                        if (femaleRasi[3] == femaleRasi[5])
                        {
                            FMYUTI = 5;
                            femaleOk = 0;
                        }
                        if (femaleRasi[3] == femaleRasi[2])
                        {
                            FMYUTI = 2;
                            femaleOk = 0;
                        }
                        if (femaleRasi[3] == femaleRasi[8])
                        {
                            FMYUTI = 8;
                            femaleOk = 0;
                        }
                        if (femaleRasi[5] == femaleRasi[6])
                        {
                            if (fHouse[5] == 1 || fHouse[5] == 7)
                            {
                                if (femaleJupiterDignity == 1 || femaleJupiterDignity == 3 ||
                                    femaleVenusDignity == 1 || femaleVenusDignity == 3)
                                {
                                    FJupVenYuti = 1;
                                    femaleOk = 0;
                                }
                            }
                        }
                        seventhSign = Convert.ToInt16(Astronomy.Modulo(femaleRasi[0] + 6, 12.0));
                        if (seventhSign == 0) seventhSign = Convert.ToInt16(12);
                        seventhLord[0] = Astronomy.RLord(Convert.ToByte(seventhSign));
                        // The female test calls the ref overload of ArePlanetsInHouses. It only
                        // clears femaleOk; FShubhPaapGraha keeps the 0 set at the start of this
                        // branch.
                        if (ArePlanetsInHouses(ref beneficPlanets, goodHouses, femaleRasi) &&
                            ArePlanetsInHouses(ref maleficPlanets, upachayaHouses, femaleRasi) &&
                            ArePlanetsInHouses(ref seventhLord, seventhHouse, femaleRasi))
                            femaleOk = 0;
                        if (fHouse[5] == 1 || fHouse[5] == 3 || fHouse[5] == 11)
                        {
                            if (fHouse[3] == 7)
                            {
                                FJDrishti = 1;
                                femaleOk = 0;
                            }
                        }
                        // The male chart's Mars, Saturn and Rahu houses in 3, 6 or 11 cancel the
                        // female affliction. PinM3611 keeps the last of the three that matched.
                        if (mHouse[3] == 3 || mHouse[3] == 6 || mHouse[3] == 11)
                        {
                            PinM3611 = 3;
                            femaleOk = 0;
                        }
                        if (mHouse[7] == 3 || mHouse[7] == 6 || mHouse[7] == 11)
                        {
                            PinM3611 = 7;
                            femaleOk = 0;
                        }
                        if (mHouse[8] == 3 || mHouse[8] == 6 || mHouse[8] == 11)
                        {
                            PinM3611 = 8;
                            femaleOk = 0;
                        }
                        if (mHouse[7] == fHouse[3])
                        {
                            SinM147812 = mHouse[7];
                            femaleOk = 0;
                        }
                        if (mHouse[8] == fHouse[3])
                        {
                            RinM147812 = mHouse[8];
                            femaleOk = 0;
                        }
                    }
                    else femaleOk = 0;
                    // Under style 0, both partners afflicted gives 0. When only one is afflicted,
                    // the result follows that partner's ok flag. When neither is afflicted, the
                    // result stays 0.
                    if (MLDOSH == 1 && FLDOSH == 1)
                        result = 0;
                    // For example, when only the male is afflicted, maleOk still at 1 gives result
                    // 1, and any cancelling test that cleared maleOk gives 0.
                    if (MLDOSH == 1 && FLDOSH == 0)
                        result = maleOk == 1 ? Convert.ToInt16(1) : Convert.ToInt16(0);
                    if (MLDOSH == 0 && FLDOSH == 1)
                        result = femaleOk == 1 ? Convert.ToInt16(1) : Convert.ToInt16(0);
                }
                // Other matching styles first look for a sign-based parihar. Only when Mars is in
                // none of the listed houses are the dignity, combustion, retrograde and benefic
                // checks used instead.
                if (GlobalFunction.ActiveSet.OptMatchingStyle != 0)
                {
                    if (MLDOSH == 1)
                    {
                        // A listed Mars house counts as handled even when its sign is not in the
                        // list. For example, Mars in house 4 in sign 5 leaves malePariharFlag at
                        // 0.
                        bool ruleApplied = true;
                        switch (MMPL)
                        {
                            case 1:
                                if (maleRasi[3] == 1 || maleRasi[3] == 10)
                                    malePariharFlag = 1;
                                break;
                            case 4:
                                if (maleRasi[3] == 1 || maleRasi[3] == 8 || maleRasi[3] == 4)
                                    malePariharFlag = 1;
                                break;
                            case 7:
                                if (maleRasi[3] == 1 || maleRasi[3] == 2 || maleRasi[3] == 4 || maleRasi[3] == 10)
                                    malePariharFlag = 1;
                                break;
                            case 8:
                                if (maleRasi[3] == 11 || maleRasi[3] == 12)
                                    malePariharFlag = 1;
                                break;
                            case 12:
                                if ((maleRasi[3] >= 1 && maleRasi[3] <= 4) ||
                                    maleRasi[3] == 6 || maleRasi[3] == 7 || maleRasi[3] == 8 || maleRasi[3] == 9)
                                    malePariharFlag = 1;
                                break;
                            default:
                                ruleApplied = false;
                                break;
                        }
                        if (!ruleApplied)
                        {
                            if (maleJupiterHouse == maleMoonHouse) malePariharFlag = 1;
                            if (maleJupiterHouse == MMPL) malePariharFlag = 1;
                            if (maleMarsDignity == 1 || maleMarsDignity == 3 || maleMarsDignity == 7)
                            {
                                malePariharFlag = 1;
                                MMExaOwnDeb = maleMarsDignity;
                            }
                            else
                                MMExaOwnDeb = Convert.ToInt16(0);
                            if (maleCombust > 0)
                            {
                                malePariharFlag = 1;
                                MMCombust = maleCombust;
                            }
                            else MMCombust = Convert.ToInt16(0);
                            if (maleRetro == 2)
                            {
                                malePariharFlag = 1;
                                MMRetrog = 2;
                            }
                            else MMRetrog = Convert.ToInt16(0);
                            if (maleJupiterHouse == 1 || maleJupiterHouse == 7)
                            {
                                if (maleJupiterDignity == 1 || maleJupiterDignity == 3) malePariharFlag = 1;
                            }
                            if (maleVenusHouse == 1 || maleVenusHouse == 7)
                            {
                                if (maleVenusDignity == 1 || maleVenusDignity == 3) malePariharFlag = 1;
                            }
                        }
                    }
                    if (FLDOSH == 1)
                    {
                        bool ruleApplied = true;
                        // The female switch differs from the male one: house 1 accepts only sign
                        // 1, and house 12 does not list sign 8.
                        switch (FMPL)
                        {
                            case 1:
                                if (femaleRasi[3] == 1)
                                    femalePariharFlag = 1;
                                break;
                            case 4:
                                if (femaleRasi[3] == 1 || femaleRasi[3] == 8 || femaleRasi[3] == 4)
                                    femalePariharFlag = 1;
                                break;
                            case 7:
                                if (femaleRasi[3] == 1 || femaleRasi[3] == 2 || femaleRasi[3] == 4 || femaleRasi[3] == 10)
                                    femalePariharFlag = 1;
                                break;
                            case 8:
                                if (FMPL == 8 && (femaleRasi[3] == 11 || femaleRasi[3] == 12))
                                    femalePariharFlag = 1;
                                break;
                            case 12:
                                if (FMPL == 12 &&
                                    ((femaleRasi[3] >= 1 && femaleRasi[3] <= 4) ||
                                     femaleRasi[3] == 6 || femaleRasi[3] == 7 || femaleRasi[3] == 9))
                                    femalePariharFlag = 1;
                                break;
                            default:
                                ruleApplied = false;
                                break;
                        }
                        if (!ruleApplied)
                        {
                            if (femaleJupiterHouse == FMPL) femalePariharFlag = 1;
                            if (femaleMarsDignity == 1 || femaleMarsDignity == 3 || femaleMarsDignity == 7)
                            {
                                femalePariharFlag = 1;
                                fMExaOwnDeb = femaleMarsDignity;
                            }
                            else
                                fMExaOwnDeb = Convert.ToInt16(0);
                            if (femaleCombust > 0)
                            {
                                femalePariharFlag = 1;
                                fMCombust = femaleCombust;
                            }
                            else fMCombust = Convert.ToInt16(0);
                            if (femaleRetro == 2)
                            {
                                femalePariharFlag = 1;
                                fMRetrog = 2;
                            }
                            else fMRetrog = Convert.ToInt16(0);
                            if (femaleJupiterHouse == 1 || femaleJupiterHouse == 7)
                            {
                                if (femaleJupiterDignity == 1 || femaleJupiterDignity == 3) femalePariharFlag = 1;
                            }
                            if (femaleVenusHouse == 1 || femaleVenusHouse == 7)
                            {
                                if (femaleVenusDignity == 1 || femaleVenusDignity == 3) femalePariharFlag = 1;
                            }
                            switch (femaleJupiterHouse)
                            {
                                case 1:
                                case 4:
                                case 5:
                                case 7:
                                case 9:
                                case 10:
                                    if (femaleJupiterDignity == 1 || femaleJupiterDignity == 3) femalePariharFlag = 1;
                                    break;
                            }
                        }
                    }
                    // When one partner's Mars affliction from the ascendant (houses 12, 4 or 1) is
                    // matched by the other's Mars affliction from the Moon, both ascendant
                    // afflictions are cleared.
                    if (MLDOSH == 1 && femaleMoonManglik == 1)
                    {
                        // For example, male Mars in house 4 from the ascendant, with the female
                        // Mars afflicting from her Moon, clears both flags, so the female check
                        // just below no longer applies.
                        if (MMPL == 12 || MMPL == 4 || MMPL == 1)
                        {
                            MLDOSH = 0;
                            FLDOSH = 0;
                        }
                    }
                    if (FLDOSH == 1 && maleMoonManglik == 1)
                    {
                        if (FMPL == 12 || FMPL == 4 || FMPL == 1)
                        {
                            FLDOSH = 0;
                            MLDOSH = 0;
                        }
                    }
                    // The affliction stands only when it is present both from the ascendant and
                    // from chalit, and no parihar was found.
                    if (MLDOSH == 1 && MCDOSH == 1 && malePariharFlag == 0)
                        maleCancel = 1;
                    if (FLDOSH == 1 && FCDOSH == 1 && femalePariharFlag == 0)
                        femaleCancel = 1;
                    // If the male is afflicted and his affliction still stands, the female flag is
                    // cleared. Otherwise, if the female's affliction still stands, the male flag
                    // is cleared.
                    if (MLDOSH == 1 && maleCancel == 0)
                        femaleCancel = 0;
                    else if (FLDOSH == 1 && femaleCancel == 0)
                        maleCancel = 0;
                    // When both afflictions still stand the result is 0 and the balancing checks
                    // are skipped. Otherwise the result keeps its value unless one of the branches
                    // below sets it.
                    if (maleCancel == 1 && femaleCancel == 1)
                        result = 0;
                    else
                    {
                        // These houses count from rasi[0], not from the ascendant degree used for
                        // mHouse and fHouse.
                        maleSatHouse = Convert.ToInt16(Astronomy.Modulo(maleRasi[7] - maleRasi[0], 12.0) + 1.0);
                        maleSunHouse = Convert.ToInt16(Astronomy.Modulo(maleRasi[1] - maleRasi[0], 12.0) + 1.0);
                        maleRahuHouse = Convert.ToInt16(Astronomy.Modulo(maleRasi[8] - maleRasi[0], 12.0) + 1.0);
                        maleKetuHouse = Convert.ToInt16(Astronomy.Modulo(maleRasi[9] - maleRasi[0], 12.0) + 1.0);
                        femaleSatHouse = Convert.ToInt16(Astronomy.Modulo(femaleRasi[7] - femaleRasi[0], 12.0) + 1.0);
                        femaleSunHouse = Convert.ToInt16(Astronomy.Modulo(femaleRasi[1] - femaleRasi[0], 12.0) + 1.0);
                        femaleRahuHouse = Convert.ToInt16(Astronomy.Modulo(femaleRasi[8] - femaleRasi[0], 12.0) + 1.0);
                        femaleKetuHouse = Convert.ToInt16(Astronomy.Modulo(femaleRasi[9] - femaleRasi[0], 12.0) + 1.0);
                        // A standing one-sided affliction is balanced only when the other chart
                        // has none of Saturn or Rahu in houses 1, 4, 7, 8 or 12, and has no Sun or
                        // Ketu in the afflicted partner's Mars house. The position outputs are
                        // zero-based (house − 1).
                        if (maleCancel == 1 && FLDOSH == 0)
                        {
                            // For example, female Saturn in house 7 gives result 0 and
                            // FsatPosition 6. With Saturn and Rahu both elsewhere the result is 1
                            // until the Sun and Ketu test below.
                            FsatPosition = 0;
                            if (femaleSatHouse == 12 || femaleSatHouse == 1 || femaleSatHouse == 4 || femaleSatHouse == 7 ||
                                femaleSatHouse == 8)
                            {
                                result = 0;
                                FsatPosition = (short)(femaleSatHouse - 1);
                            }
                            else
                            {
                                result = 1;
                                FRahPosition = 0;
                                if (femaleRahuHouse == 12 || femaleRahuHouse == 1 || femaleRahuHouse == 4 ||
                                    femaleRahuHouse == 7 || femaleRahuHouse == 8)
                                {
                                    result = 0;
                                    FRahPosition = (short)(femaleRahuHouse - 1);
                                }
                                else result = 1;
                            }
                            // The Sun is tested before Ketu. FSunKet records 1 or 9, the rasi
                            // positions of the Sun and Ketu used above.
                            if (result == 1)
                            {
                                FSunKet = 0;
                                if (femaleSunHouse == MMPL)
                                {
                                    FSunKet = 1;
                                    result = 0;
                                }
                                else if (femaleKetuHouse == MMPL)
                                {
                                    FSunKet = 9;
                                    result = 0;
                                }
                            }
                        }
                        // This mirrors the block above with the roles swapped. It is reached only
                        // when the female affliction still stands and the male has no ascendant
                        // affliction.
                        if (femaleCancel == 1 && MLDOSH == 0)
                        {
                            MsatPosition = 0;
                            if (maleSatHouse == 12 || maleSatHouse == 1 || maleSatHouse == 4 || maleSatHouse == 7 ||
                                maleSatHouse == 8)
                            {
                                result = 0;
                                MsatPosition = (short)(maleSatHouse - 1);
                            }
                            else
                            {
                                result = 1;
                                MRahPosition = 0;
                                if (maleRahuHouse == 12 || maleRahuHouse == 1 || maleRahuHouse == 4 ||
                                    maleRahuHouse == 7 || maleRahuHouse == 8)
                                {
                                    result = 0;
                                    MRahPosition = (short)(maleRahuHouse - 1);
                                }
                                else result = 1;
                            }
                            if (result == 1)
                            {
                                MSunKet = 0;
                                if (maleSunHouse == FMPL)
                                {
                                    MSunKet = 1;
                                    result = 0;
                                }
                                else if (maleKetuHouse == FMPL)
                                {
                                    MSunKet = 9;
                                    result = 0;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // The outputs are written even after an exception, so callers always receive the class
            // fields.
            pMKSOBT = totalMarks;
            // The rasi outputs are the field arrays themselves, not copies, so a caller that
            // changes them changes this object's state as well.
            pMPARIHAR = malePariharFlag;
            paramMRasi = maleRasi;
            pFPARIHAR = femalePariharFlag;
            paramFRasi = femaleRasi;
            return result;
        }

        /// <summary>
        /// Returns true only when every listed planet falls in one of the listed houses, and stops
        /// at the first planet that misses. An empty planet list returns false.
        /// </summary>
        private bool ArePlanetsInHouses(byte[] planets, byte[] houses, byte[] paramRasi)
        {
            int house, wanted;
            bool found = false;
            try
            {
                bool missing = false;
                for (byte planetIndex = 0; planetIndex < planets.Length; planetIndex++)
                {
                    for (byte houseIndex = 0; houseIndex < houses.Length; houseIndex++)
                    {
                        // The planet's house is recomputed for every house in the list, although
                        // it does not change inside the inner loop.
                        house = GetPlanetHouse(planets[planetIndex], paramRasi);
                        wanted = houses[houseIndex];
                        if (house == wanted)
                        {
                            found = true;
                            // missing is reset on a match, so earlier misses for the same planet
                            // do not count against it.
                            missing = false;
                            break;
                        }
                        missing = true;
                        found = false;
                    }
                    // missing is still true here only when the inner loop ran to the end without a
                    // match.
                    if (missing) return found;
                }
            }
            catch (Exception)
            {
            }
            // For example, planets {2, 4} with houses {1, 4}: planet 2 in house 4 matches, planet
            // 4 in house 3 misses every house, so the method returns false at that planet.
            return found;
        }

        /// <summary>
        /// The house counts from rasi[0]. For example, rasi[0] = 3 and a planet in sign 7 give
        /// Modulo(4, 12) + 1 = 5.
        /// </summary>
        private byte GetPlanetHouse(byte planet, byte[] paramRasi)
        {
            return Convert.ToByte(Astronomy.Modulo(paramRasi[planet] - paramRasi[0], 12.0) + 1.0);
        }

        /// <summary>
        /// This overload follows the same all-planets rule. It is the one the female checks call
        /// through ref.
        /// </summary>
        private bool ArePlanetsInHouses(ref byte[] planets, byte[] houses, byte[] paramRasi)
        {
            byte planetCount, houseCount, house, wanted;
            bool found = false;
            try
            {
                planetCount = (byte)planets.Length;
                houseCount = (byte)houses.Length;
                found = false;
                bool missing = false;
                for (byte planetIndex = 0; planetIndex < planetCount; planetIndex++)
                {
                    for (byte houseIndex = 0; houseIndex < houseCount; houseIndex++)
                    {
                        // GetPlanetHouseFromAscendant uses the same formula as GetPlanetHouse, so
                        // both overloads work out the same house for each planet.
                        house = GetPlanetHouseFromAscendant(planets[planetIndex], paramRasi);
                        wanted = houses[houseIndex];
                        if (house == wanted)
                        {
                            found = true;
                            missing = false;
                            break;
                        }
                        found = false;
                        missing = true;
                    }
                    if (missing)
                        return found;
                }
            }
            catch (Exception)
            {
            }
            return found;
        }

        private byte GetPlanetHouseFromAscendant(byte planet, byte[] paramRasi)
        {
            return Convert.ToByte(Astronomy.Modulo(paramRasi[planet] - paramRasi[0], 12.0) + 1.0);
        }

        /// <summary>
        /// Runs the Mars-affliction check and hands back its result as ConclusionFlag, then returns
        /// the mark total and a nine-slot copy of the Value summary. The many locals only receive
        /// the check's ref outputs and are dropped afterwards. The two house arrays need 13 slots
        /// because the check writes indices 0–12.
        /// </summary>
        public void CallMatchingConclusionCalc(out short ConclusionFlag, out short[] Value, out float mMKSOBT)
        {
            short mmpl = 0;
            short mShlokaNo = 0;
            short fmpl = 0;
            short fShlokaNo = 0;
            short mmpm = 0;
            short mcDosh = 0;
            short mlDosh = 0;
            short mmpc = 0;
            short fmpm = 0;
            short fcDosh = 0;
            short flDosh = 0;
            short fmpc = 0;
            short fSunKet = 0;
            short fSatPosition = 0;
            short fRahPosition = 0;
            short mSunKet = 0;
            short mSatPosition = 0;
            short mRahPosition = 0;
            short mPariharRasi = 0;
            short mmYuti = 0;
            short mmExaOwnDeb = 0;
            short mmRetrog = 0;
            short mmCombust = 0;
            short mShubhPaapGraha = 0;
            short mjDrishti = 0;
            short marksAdhik = 0;
            short pinF3611 = 0;
            short sinF147812 = 0;
            short rinF147812 = 0;
            short mJupVenYuti = 0;
            short fPariharRasi = 0;
            short fmYuti = 0;
            short fmExaOwnDeb = 0;
            short fmRetrog = 0;
            short fmCombust = 0;
            short fShubhPaapGraha = 0;
            short fjDrishti = 0;
            short pinM3611 = 0;
            short sinM147812 = 0;
            short rinM147812 = 0;
            short fJupVenYuti = 0;
            var mHouse = new short[13];
            var fHouse = new short[13];
            short mmInChalit = 0;
            short fmInChalit = 0;
            // totalMarks, the parihar flags and both rasi arrays are overwritten through out with
            // the values computed by the call.
            ConclusionFlag = CallManglikMatchingPrediction(out totalMarks, out malePariharFlag, out maleRasi,
                out femalePariharFlag, out femaleRasi, ref mmpl, ref mShlokaNo, ref fmpl, ref fShlokaNo, ref mmpm,
                ref mcDosh, ref mlDosh, ref mmpc, ref fmpm, ref fcDosh, ref flDosh, ref fmpc, ref fSunKet,
                ref fSatPosition, ref fRahPosition, ref mSunKet, ref mSatPosition, ref mRahPosition,
                ref mPariharRasi, ref mmYuti, ref mmExaOwnDeb, ref mmRetrog, ref mmCombust, ref mShubhPaapGraha,
                ref mjDrishti, ref marksAdhik, ref pinF3611, ref sinF147812, ref rinF147812, ref mJupVenYuti,
                ref fPariharRasi, ref fmYuti, ref fmExaOwnDeb, ref fmRetrog, ref fmCombust, ref fShubhPaapGraha,
                ref fjDrishti, ref pinM3611, ref sinM147812, ref rinM147812, ref fJupVenYuti, ref mHouse,
                ref fHouse, ref mmInChalit, ref fmInChalit);
            // The total is summed again from Melapak after the check, which itself ran
            // PrepareData, so it normally equals the totalMarks value just returned through out.
            mMKSOBT = 0f;
            for (loopIndex = 0; loopIndex <= 7; loopIndex = Convert.ToByte(loopIndex + 1)) mMKSOBT += GlobalFunction.MaleSet.Melapak[loopIndex];
            // Value is a new array, so later matching runs do not change what the caller received.
            Value = new short[9];
            for (loopIndex = 0; loopIndex <= 8; loopIndex = Convert.ToByte(loopIndex + 1)) Value[loopIndex] = GlobalFunction.MaleSet.Value[loopIndex];
        }

        /// <summary>
        /// Sets the prediction language and reads one text keyed by the two sign numbers. It uses
        /// the same label as case 0 of GetMatchingPred, but takes the signs from its arguments and
        /// needs no preparation run.
        /// </summary>
        public string GetLovePred(short SrNo, byte currentLangCode, int MRashi, int FRashi)
        {
            var text = string.Empty;
            GlobalFunction.SetLanguageChanges(currentLangCode);
            // PredictionDB.GetDBFieldValue takes a label and nine numeric keys. The keys this
            // lookup does not use are passed as 0, as in every lookup in this class.
            text = GlobalFunction.PredictionDB.GetDBFieldValue(q.ahw(340678807), (ushort)MRashi, (ushort)FRashi, 0, 0,
                0, 0, 0, 0, 0);
            return text;
        }

        /// <summary>
        /// Fills GlobalFunction.gPredictionText for one topic chosen by SrNo and sets
        /// PredictionFromDBFlag; nothing is returned. Cases 0–5 read the arrays written by the
        /// matching routine, cases 1–5 through the condition methods, and cases 6 and 7 ask for
        /// fixed text numbers. An SrNo above 7 changes no text but still sets the flag, while an
        /// exception skips the flag.
        /// </summary>
        public void GetMatchingPred(short SrNo, byte currentLangCode)
        {
            try
            {
                // Cases 6 and 7 use fixed shloka numbers and need no fresh koot data, so
                // PrepareData is skipped for them.
                if (SrNo < 6)
                    PrepareData();
                var array = new short[5];
                ushort num = 1;
                var text = string.Empty;
                byte num2 = 0;
                byte num3 = 0;
                // The language is set before any lookup, so every case reads text in
                // currentLangCode.
                GlobalFunction.SetLanguageChanges(currentLangCode);
                switch (SrNo)
                {
                    case 0:
                        // MaleArr[6] and FemaleArr[6] hold the one-based signs recorded by the
                        // matching routine, so this reads the same text GetLovePred would return
                        // for those two signs.
                        num2 = (byte) GlobalFunction.MaleSet.MaleArr[6];
                        num3 = (byte) GlobalFunction.MaleSet.FemaleArr[6];
                        text = q.ahw(340678807);
                        GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(text,
                            (ushort)num2, (ushort)num3, 0, 0, 0, 0, 0, 0, 0);
                        break;
                    case 1:
                        // The finance condition fills only entries 0–2, and those are exactly the
                        // three keys passed here.
                        GetMatchingFinanceCondition(out array);
                        text = q.ahw(340679035);
                        GlobalFunction.gPredictionText =
                            GlobalFunction.PredictionDB.GetDBFieldValue(text,
                                (ushort)array[0], (ushort)array[1], (ushort)array[2], 0, 0,
                                0, 0, 0, 0);
                        break;
                    case 2:
                        // The health condition fills all five entries, and all five are passed as
                        // keys.
                        GetMatchingHealthCondition(out array);
                        text = q.ahw(340678688);
                        GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(text,
                            (ushort)array[0], (ushort)array[1], (ushort)array[2],
                            (ushort)array[3], (ushort)array[4], 0, 0, 0, 0);
                        break;
                    case 3:
                        // The returned index is only used to set num here. The text is built from
                        // the condition array.
                        num = (ushort) (GetMatchingChildrenCondition(out array) + 1);
                        text = q.ahw(340679166);
                        GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(text,
                            (ushort)array[0], (ushort)array[1], (ushort)array[2], (ushort)array[3],
                            0, 0, 0, 0, 0);
                        break;
                    case 4:
                        num = (ushort) (GetMatchingInLawsFMCondition(out array) + 1);
                        text = q.ahw(340678923);
                        // num2 = 1 selects the female side's in-laws text; 0 in case 5 selects the
                        // male side's.
                        num2 = 1;
                        GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(text,
                            (ushort)array[0], (ushort)array[1], (ushort)array[2], (ushort)array[3],
                            num2, 0, 0, 0, 0);
                        break;
                    case 5:
                        num = (ushort) (GetMatchingInLawsMLCondition(out array) + 1);
                        text = q.ahw(340678923);
                        num2 = 0;
                        GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(text,
                            (ushort)array[0], (ushort)array[1], (ushort)array[2], (ushort)array[3],
                            num2, 0, 0, 0, 0);
                        break;
                    case 6:
                        // Fixed text number 33. Case 7 asks for 34 under the same label, which
                        // GetManglikCompatibilityPrediction also uses.
                        num = 33;
                        text = q.ahw(340678842);
                        num2 = 0;
                        GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(text, num, 0, 0, 0, 0, 0, 0, 0, 0);
                        break;
                    case 7:
                        num = 34;
                        text = q.ahw(340678842);
                        num2 = 0;
                        GlobalFunction.gPredictionText = GlobalFunction.PredictionDB.GetDBFieldValue(text, num, 0, 0, 0, 0, 0, 0, 0, 0);
                        break;
                }
                GlobalFunction.PredictionFromDBFlag = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds three codes for the finance text. CondArr[0] comes from which partner has Mars in
        /// house 12, CondArr[1] from the distance between the recorded signs, and CondArr[2] from
        /// the Tara pair; entries 3 and 4 stay 0. The Tara counts and signs come from the arrays
        /// written by the last matching run, so PrepareData has to run first.
        /// </summary>
        public void GetMatchingFinanceCondition(out short[] CondArr)
        {
            CondArr = new short[5];
            ushort maleMarsSign, maleAscSign, femaleMarsSign, femaleAscSign, maleMarsHouse, femaleMarsHouse, moonDistance;
            short FFinanceCon = 0;
            short FFinanceCon1 = 0;
            short FFinanceCon2 = 0;
            try
            {
                // Signs are worked out from raw degrees. For example, Mars at 200° gives
                // floor(6.67) + 1 = 7 and an ascendant at 100° gives 4, so Mars falls in house
                // Modulo(3, 12) + 1 = 4.
                maleMarsSign =
                    Convert.ToUInt16(Math.Floor(GlobalFunction.MaleSet.PlanetDegree[3]/30.0) + 1.0);
                maleAscSign =
                    Convert.ToUInt16(Math.Floor(GlobalFunction.MaleSet.PlanetDegree[0]/30.0) + 1.0);
                femaleMarsSign = Convert.ToUInt16(Math.Floor(GlobalFunction.FemaleSet.PlanetDegree[3]/30.0) + 1.0);
                femaleAscSign = Convert.ToUInt16(Math.Floor(GlobalFunction.FemaleSet.PlanetDegree[0]/30.0) + 1.0);
                maleMarsHouse = Convert.ToUInt16(Astronomy.Modulo(maleMarsSign - maleAscSign, 12.0) + 1.0);
                femaleMarsHouse = Convert.ToUInt16(Astronomy.Modulo(femaleMarsSign - femaleAscSign, 12.0) + 1.0);
                // Tara values 0/0, 1/8 and 8/1 each get their own finance case. Every other pair
                // falls into case 4.
                if (GlobalFunction.MaleSet.MaleArr[2] == 0 && GlobalFunction.MaleSet.FemaleArr[2] == 0)
                    FFinanceCon2 = 1;
                else if (GlobalFunction.MaleSet.MaleArr[2] == 1 && GlobalFunction.MaleSet.FemaleArr[2] == 8)
                    FFinanceCon2 = 2;
                else if (GlobalFunction.MaleSet.MaleArr[2] == 8 && GlobalFunction.MaleSet.FemaleArr[2] == 1)
                    FFinanceCon2 = 3;
                else FFinanceCon2 = 4;
                // This is the distance from the male moon sign to the female moon sign, from 1 to
                // 12. Distances 12, 2, 11 and 3 have their own cases; every other distance gives
                // 5.
                moonDistance =
                    Convert.ToUInt16(
                        Astronomy.Modulo(GlobalFunction.MaleSet.FemaleArr[6] - GlobalFunction.MaleSet.MaleArr[6], 12.0) + 1.0);
                if (moonDistance == 12) FFinanceCon1 = 1;
                else if (moonDistance == 2) FFinanceCon1 = 2;
                else if (moonDistance == 11) FFinanceCon1 = 3;
                else if (moonDistance == 3) FFinanceCon1 = 4;
                else FFinanceCon1 = 5;
                // For example, female Mars in house 12 with male Mars in house 5 gives 2. Both in
                // house 12, or neither, gives 1.
                if (femaleMarsHouse == 12 && maleMarsHouse != 12) FFinanceCon = 2;
                else if (maleMarsHouse == 12 && femaleMarsHouse != 12) FFinanceCon = 3;
                else FFinanceCon = 1;
            }
            catch (Exception)
            {
            }
            // The codes are written after the try, so an exception leaves 0 in any code not yet
            // reached.
            CondArr[0] = FFinanceCon;
            CondArr[1] = FFinanceCon1;
            CondArr[2] = FFinanceCon2;
        }

        /// <summary>
        /// Builds five codes for the health text from the raw degrees of both sets and from the
        /// Nadi and lord values of the last matching run. Entries 0 and 1 are the two Nadi values,
        /// entries 2 and 3 flag the index-3 sign in house 1, 4, 7, 8 or 12 from the ascendant for
        /// male and female, and entry 4 refines a shared Nadi.
        /// </summary>
        public void GetMatchingHealthCondition(out short[] ConditionArr)
        {
            ConditionArr = new short[5];
            try
            {
                // This is the nakshatra from the degree at index 2, worked out as in
                // CallAshtakootChartPrediction. For example, 20° gives floor(1.5) + 1 = 2.
                var FHealthMatchFirstLordNum =
                    Convert.ToUInt16(Math.Floor(GlobalFunction.MaleSet.PlanetDegree[2]*3.0/40.0) + 1.0);
                // The pada again uses integer division for the nakshatra start, as in the matching
                // routines.
                var FHealthMatchSecondLordNum =
                    Convert.ToUInt16(Math.Floor(
                        (GlobalFunction.MaleSet.PlanetDegree[2] - ((FHealthMatchFirstLordNum - 1)*40)/3)*3.0/10.0) + 1.0);
                // These are the ascendant sign from degree index 0 and the sign from degree index
                // 3. Their distance below decides entry 2.
                var FHealthMatchFifthLordNum =
                    Convert.ToUInt16(Math.Floor(GlobalFunction.MaleSet.PlanetDegree[0]/30.0) + 1.0);
                var FHealthMatchNineteenthLordNum =
                    Convert.ToUInt16(Math.Floor(GlobalFunction.MaleSet.PlanetDegree[3]/30.0) + 1.0);
                var FHealthMatchFirstLordNumF =
                    Convert.ToUInt16(Math.Floor(GlobalFunction.FemaleSet.PlanetDegree[2]*3.0/40.0) + 1.0);
                var FHealthMatchSecondLordNumF =
                    Convert.ToUInt16(Math.Floor(
                        (GlobalFunction.FemaleSet.PlanetDegree[2] - ((FHealthMatchFirstLordNumF - 1)*40)/3)*3.0/10.0) +
                    1.0);
                var FHealthMatchFifthLordNumF =
                    Convert.ToUInt16(Math.Floor(GlobalFunction.FemaleSet.PlanetDegree[0]/30.0) + 1.0);
                var FHealthMatchNineteenthLordNumF =
                    Convert.ToUInt16(Math.Floor(GlobalFunction.FemaleSet.PlanetDegree[3]/30.0) + 1.0);
                // For example, the index-3 sign 7 with ascendant sign 4 gives Modulo(3, 12) + 1 =
                // 4, a listed house, so entry 2 becomes 1.
                var FHealthMatchNinteenthFifthLordNum =
                    Convert.ToUInt16(Astronomy.Modulo(FHealthMatchNineteenthLordNum - FHealthMatchFifthLordNum, 12.0) + 1.0);
                // Case 1 is the default. It is refined only when both Nadi values agree.
                ConditionArr[4] = 1;
                // For example, equal Nadi with the same nakshatra and different padas gives 2, and
                // equal Nadi with different nakshatras but the same lord value from MaleArr[4]
                // gives 3. Anything else keeps 1.
                if (GlobalFunction.MaleSet.MaleArr[7] == GlobalFunction.MaleSet.FemaleArr[7])
                {
                    if (FHealthMatchFirstLordNum == FHealthMatchFirstLordNumF &&
                        FHealthMatchSecondLordNum != FHealthMatchSecondLordNumF)
                        ConditionArr[4] = 2;
                    else if (FHealthMatchFirstLordNum != FHealthMatchFirstLordNumF &&
                             GlobalFunction.MaleSet.MaleArr[4] == GlobalFunction.MaleSet.FemaleArr[4])
                        ConditionArr[4] = 3;
                }
                ConditionArr[0] = GlobalFunction.MaleSet.MaleArr[7];
                ConditionArr[1] = GlobalFunction.MaleSet.FemaleArr[7];
                switch (FHealthMatchNinteenthFifthLordNum)
                {
                    case 1:
                    case 4:
                    case 7:
                    case 8:
                    case 12:
                        ConditionArr[2] = 1;
                        break;
                    default:
                        ConditionArr[2] = 0;
                        break;
                }
                // The same variable is reused for the female distance once the male result has
                // been stored.
                FHealthMatchNinteenthFifthLordNum =
                    Convert.ToUInt16(
                        Astronomy.Modulo(FHealthMatchNineteenthLordNumF - FHealthMatchFifthLordNumF, 12.0) + 1.0);
                switch (FHealthMatchNinteenthFifthLordNum)
                {
                    case 1:
                    case 4:
                    case 7:
                    case 8:
                    case 12:
                        ConditionArr[3] = 1;
                        break;
                    default:
                        ConditionArr[3] = 0;
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Grades four child-related factors from 1 to 3 using the raw degrees of both charts,
        /// stores them in ConditionArr[0..3] and returns their combined index. The shared houses
        /// buffer is refilled by GetMaleHousePositions or GetFemaleHousePositions before each use,
        /// so each check reads the chart most recently loaded into it.
        /// </summary>
        public ushort GetMatchingChildrenCondition(out short[] ConditionArr)
        {
            short fifthHouseMarks;
            short settlement;
            short fifthLordMarks;
            short ninthFifthMarks;
            ushort num;
            ushort num2 = 0;
            var houses = new short[9];
            var maleSigns = new short[13];
            var femaleSigns = new short[13];
            ConditionArr = new short[5];
            try
            {
                // Every one of the 13 degree positions becomes a one-based sign. For example, 359°
                // gives floor(11.97) + 1 = 12.
                for (num = 0; num < 13; num = Convert.ToUInt16(num + 1))
                {
                    maleSigns[num] =
                        (short)(Math.Floor(GlobalFunction.MaleSet.PlanetDegree[num]/30.0) + 1.0);
                }
                for (num = 0; num < 13; num = Convert.ToUInt16(num + 1))
                {
                    femaleSigns[num] =
                        (short)(Math.Floor(GlobalFunction.FemaleSet.PlanetDegree[num]/30.0) + 1.0);
                }
                // settlement starts at 0 and gains one point each for: moon signs 5 or 9 apart,
                // and each chart with two or more of its first four planets in the fifth house. So
                // it ends in the range 0–3, and 0 is raised to 1.
                settlement = 0;
                // This is the distance from the male to the female sign at index 2, from 1 to 12.
                // For example, signs 3 and 7 give 5, which adds a point.
                num2 = (ushort)(Astronomy.Modulo(femaleSigns[2] - maleSigns[2], 12.0) + 1.0);
                if (num2 == 5 || num2 == 9) settlement++;
                GetMaleHousePositions(ref houses, maleSigns);
                settlement = CountFifthHouseOccupants(houses, settlement);
                GetFemaleHousePositions(ref houses, femaleSigns);
                settlement = CountFifthHouseOccupants(houses, settlement);
                if (settlement == 0) settlement = 1;
                // The male positions are loaded again because the female call just above overwrote
                // the buffer.
                GetMaleHousePositions(ref houses, maleSigns);
                fifthLordMarks = GetFifthLordScore(houses, maleSigns, femaleSigns);
                // The male fifth-lord score is counted twice before the female score is added. A
                // combined score above 4 gives grade 1, below −4 gives 3, and anything else gives
                // 2.
                fifthHouseMarks = (short)(fifthLordMarks * 2);
                GetFemaleHousePositions(ref houses, femaleSigns);
                fifthLordMarks = GetFifthLordScore(houses, maleSigns, femaleSigns);
                fifthHouseMarks += fifthLordMarks;
                if (fifthHouseMarks > 4)
                    fifthLordMarks = 1;
                else if (fifthHouseMarks < -4)
                    fifthLordMarks = 3;
                else
                    fifthLordMarks = 2;
                // fifthHouseMarks is reused for a new raw score. The index-2 sign distance still
                // held in num2 counts for one point.
                fifthHouseMarks = 0;
                if (num2 == 5 || num2 == 9) fifthHouseMarks++;
                GetFemaleHousePositions(ref houses, femaleSigns);
                if (houses[3] == 5) fifthHouseMarks++;
                if (houses[1] == 5) fifthHouseMarks++;
                if (houses[3] == 5 && houses[5] == 5) fifthHouseMarks++;
                if (houses[1] == 5 && houses[0] == 5) fifthHouseMarks++;
                if (houses[6] == 5) fifthHouseMarks -= 2;
                // num2 is reused again, now as the distance from the female houses[4] value to the
                // male sign at index 5. Distances 5, 7 and 9 cost two points.
                num2 = (ushort)(Astronomy.Modulo(maleSigns[5] - houses[4], 12.0) + 1.0);
                switch (num2)
                {
                    case 5:
                    case 7:
                    case 9:
                        fifthHouseMarks -= 2;
                        break;
                }
                // Raw scores below 2 become 1, 2–3 become 2, and 4 or more become 3.
                if (fifthHouseMarks < 2)
                    fifthHouseMarks = 1;
                else if (fifthHouseMarks < 4)
                    fifthHouseMarks = 2;
                else fifthHouseMarks = 3;
                ninthFifthMarks = 4;
                GetMaleHousePositions(ref houses, maleSigns);
                // A hit in either checked slot on the male side costs 1 and on the female side
                // costs 2. For example, hits on both sides give 4 − 1 − 2 = 1.
                if (houses[2] == 5 || houses[3] == 5) ninthFifthMarks--;
                GetFemaleHousePositions(ref houses, femaleSigns);
                if (houses[2] == 5 || houses[3] == 5) ninthFifthMarks -= 2;
                // The score starts at 4 and can lose 1 and 2, so it ends at 4, 3, 2 or 1. An
                // untouched 4 is mapped to 1, which keeps the value in 1–3.
                if (ninthFifthMarks == 4) ninthFifthMarks = 1;
                ConditionArr[0] = settlement;
                ConditionArr[1] = fifthLordMarks;
                ConditionArr[2] = fifthHouseMarks;
                ConditionArr[3] = ninthFifthMarks;
                // This mixed-radix index puts all four grades into one number. For example,
                // settlement 2, fifth lord 1, fifth house 3 and ninth–fifth 1 give 27 + 0 + 6 + 0
                // = 33.
                num2 = (ushort)((settlement - 1)*27 + (fifthLordMarks - 1)*9 +
                                (fifthHouseMarks - 1)*3 + ninthFifthMarks - 1);
            }
            catch (Exception)
            {
            }
            // If an exception cut the run short, the value returned is whatever num2 last held.
            return num2;
        }

        /// <summary>
        /// Turns a 13-entry sign array into nine house numbers counted from signs[0], in a fixed
        /// order (signs 7, 3, 8, 9, then the ascendant plus 4, then 1, 5, 2, 6) that the scoring
        /// code reads by slot. For example, signs[0] = 4 and signs[7] = 10 give houses[0] =
        /// Modulo(6, 12) + 1 = 7.
        /// </summary>
        private void GetMaleHousePositions(ref short[] houses, short[] signs)
        {
            try
            {
                houses[0] = (short)(Astronomy.Modulo(signs[7] - signs[0], 12.0) + 1.0);
                houses[1] = (short)(Astronomy.Modulo(signs[3] - signs[0], 12.0) + 1.0);
                houses[2] = (short)(Astronomy.Modulo(signs[8] - signs[0], 12.0) + 1.0);
                houses[3] = (short)(Astronomy.Modulo(signs[9] - signs[0], 12.0) + 1.0);
                // houses[4] is worked out from the ascendant plus 4, not from a planet position.
                // GetFifthLordScore passes it to RLord as a sign.
                houses[4] = (short)(Astronomy.Modulo(signs[0] + 4, 12.0) + 1.0);
                houses[5] = (short)(Astronomy.Modulo(signs[1] - signs[0], 12.0) + 1.0);
                houses[6] = (short)(Astronomy.Modulo(signs[5] - signs[0], 12.0) + 1.0);
                houses[7] = (short)(Astronomy.Modulo(signs[2] - signs[0], 12.0) + 1.0);
                houses[8] = (short)(Astronomy.Modulo(signs[6] - signs[0], 12.0) + 1.0);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds one to count when at least two of the first four house entries equal 5. Otherwise
        /// count is returned unchanged.
        /// </summary>
        private short CountFifthHouseOccupants(short[] houses, short count)
        {
            try
            {
                ushort occupants = 0;
                if (houses[0] == 5) occupants++;
                if (houses[1] == 5) occupants++;
                if (houses[2] == 5) occupants++;
                if (houses[3] == 5) occupants++;
                if (occupants >= 2) count++;
            }
            catch (Exception)
            {
            }
            return count;
        }

        /// <summary>
        /// Fills the same nine slots with the same formulas as GetMaleHousePositions, applied to
        /// whichever sign array is passed in.
        /// </summary>
        private void GetFemaleHousePositions(ref short[] houses, short[] signs)
        {
            try
            {
                houses[0] = (short)(Astronomy.Modulo(signs[7] - signs[0], 12.0) + 1.0);
                houses[1] = (short)(Astronomy.Modulo(signs[3] - signs[0], 12.0) + 1.0);
                houses[2] = (short)(Astronomy.Modulo(signs[8] - signs[0], 12.0) + 1.0);
                houses[3] = (short)(Astronomy.Modulo(signs[9] - signs[0], 12.0) + 1.0);
                houses[4] = (short)(Astronomy.Modulo(signs[0] + 4, 12.0) + 1.0);
                houses[5] = (short)(Astronomy.Modulo(signs[1] - signs[0], 12.0) + 1.0);
                houses[6] = (short)(Astronomy.Modulo(signs[5] - signs[0], 12.0) + 1.0);
                houses[7] = (short)(Astronomy.Modulo(signs[2] - signs[0], 12.0) + 1.0);
                houses[8] = (short)(Astronomy.Modulo(signs[6] - signs[0], 12.0) + 1.0);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds or removes one point per test on the nine house slots and returns the net score.
        /// The two parity tests on houses[4] can never both pass, so the score lies between −5 and
        /// 5.
        /// </summary>
        private short GetFifthLordScore(short[] houses, short[] maleSigns, short[] femaleSigns)
        {
            short marks = 0;
            try
            {
                if (houses[5] == 5)
                    marks++;
                if (houses[1] == 5)
                    marks++;
                if (houses[6] == 2)
                    marks++;
                if (Astronomy.Modulo(maleSigns[Astronomy.RLord((byte)houses[4])] - femaleSigns[0], 12.0) + 1.0 == 5.0)
                    marks++;
                // An even houses[4] adds a point and an odd one removes a point. For example,
                // houses[4] = 8 adds one.
                if (Astronomy.Modulo(houses[4], 2.0) == 0.0)
                    marks++;
                if (houses[7] == 5)
                    marks--;
                if (houses[8] == 5)
                    marks--;
                if (houses[0] == 3)
                    marks--;
                if (houses[6] == 5 && Astronomy.Modulo(femaleSigns[5], 2.0) == 1.0)
                    marks--;
                if (Astronomy.Modulo(houses[4], 2.0) == 1.0)
                    marks--;
            }
            catch (Exception)
            {
            }
            return marks;
        }

        /// <summary>
        /// Scores three lord relations in the female chart from its raw degrees, stores the three
        /// marks and their grade in ConditionArr[0..3], and returns a text index offset by 36.
        /// </summary>
        public short GetMatchingInLawsFMCondition(out short[] ConditionArr)
        {
            short lord, lord2;
            var array = new short[13];
            short num = 0;
            ConditionArr = new short[5];
            try
            {
                // Signs are worked out from all 13 female degree positions. Index 0 is the
                // ascendant sign used below.
                for (lord2 = 0; lord2 < 13; lord2 = Convert.ToInt16(lord2 + 1))
                    array[lord2] = (short)(Math.Floor(GlobalFunction.FemaleSet.PlanetDegree[lord2]/30.0) + 1.0);
                // The lord of the sign 9, 3 or 8 places from the ascendant is compared with the
                // ascendant lord, by the signs those lords occupy.
                lord = (short)(Astronomy.Modulo(array[0] + 9, 12.0) + 1.0);
                // num3 is the sign occupied by the lord of that sign, and num4 is the sign
                // occupied by the ascendant lord. For example, ascendant sign 2 gives the sign
                // Modulo(11, 12) + 1 = 12.
                var num3 = array[Astronomy.RLord((byte)lord)];
                var num4 = array[Astronomy.RLord((byte)array[0])];
                // The three relations use different rules: the first scores 1–3, and the other two
                // score 1 or 2.
                var FInLawsFMMarks10th = GetLordRelationMarks(num3, num4);
                lord = (short)(Astronomy.Modulo(array[0] + 3, 12.0) + 1.0);
                var num5 = array[Astronomy.RLord((byte)lord)];
                var num6 = array[Astronomy.RLord((byte)array[0])];
                var FInLawsFMMarks11th = GetSecondLordRelationMarks(num5, num6);
                lord = (short)(Astronomy.Modulo(array[0] + 8, 12.0) + 1.0);
                var num7 = array[Astronomy.RLord((byte)lord)];
                var num8 = array[Astronomy.RLord((byte)array[0])];
                var FInLawsFMMarksA8th = GetEighthLordRelationMarks(num7, num8);
                var FInLawsFMMarksTotalMarks =
                    (short)(FInLawsFMMarks10th + FInLawsFMMarks11th + FInLawsFMMarksA8th);
                // Every distance from 1 to 12 gives a mark, so the three marks sum to 3–7. Only a
                // sum of 7 gives 3, and every other sum gives 2.
                switch (FInLawsFMMarksTotalMarks)
                {
                    case 7:
                        FInLawsFMMarksTotalMarks = Convert.ToInt16(3);
                        break;
                    default:
                        FInLawsFMMarksTotalMarks = FInLawsFMMarksTotalMarks > 2 ? Convert.ToInt16(2) : Convert.ToInt16(1);
                        break;
                }
                // The 36 offset keeps these indices apart from the male-side ones, which start at
                // 0. For example, marks 2, 1, 2 and 2 give 36 + 12 + 0 + 3 + 1 = 52.
                num =
                    (short)(36 + (((FInLawsFMMarks10th - 1)*12) + ((FInLawsFMMarks11th - 1)*6) +
                                  ((FInLawsFMMarksA8th - 1)*3) + FInLawsFMMarksTotalMarks - 1));
                ConditionArr[0] = FInLawsFMMarks10th;
                ConditionArr[1] = FInLawsFMMarks11th;
                ConditionArr[2] = FInLawsFMMarksA8th;
                ConditionArr[3] = FInLawsFMMarksTotalMarks;
            }
            catch (Exception)
            {
            }
            // Returns 0 when an exception cut the run short.
            return num;
        }

        /// <summary>
        /// The three switches together cover all twelve distances, so the result is always 1, 2 or
        /// 3.
        /// </summary>
        private short GetLordRelationMarks(short lordSign, short ascLordSign)
        {
            short distance;
            short FInLawsFMMarks10th = 0;
            try
            {
                // For example, lord sign 7 with ascendant-lord sign 2 gives distance Modulo(5, 12)
                // + 1 = 6, which scores 3. Distance 1 scores 2, and distance 2 scores 1.
                distance = (short)(Astronomy.Modulo(lordSign - ascLordSign, 12.0) + 1.0);
                FInLawsFMMarks10th = 0;
                switch (distance)
                {
                    case 5:
                    case 6:
                    case 8:
                    case 12:
                        FInLawsFMMarks10th = Convert.ToInt16(3);
                        break;
                }
                switch (distance)
                {
                    case 3:
                    case 1:
                    case 9:
                    case 10:
                        FInLawsFMMarks10th = Convert.ToInt16(2);
                        break;
                }
                switch (distance)
                {
                    case 2:
                    case 4:
                    case 7:
                    case 11:
                        FInLawsFMMarks10th = Convert.ToInt16(1);
                        break;
                }
            }
            catch (Exception)
            {
            }
            return FInLawsFMMarks10th;
        }

        /// <summary>
        /// Distances 3, 5, 6, 8 and 12 score 2, and every other distance scores 1. For example,
        /// lord sign 4 with ascendant-lord sign 2 gives distance 3 and scores 2.
        /// </summary>
        private short GetSecondLordRelationMarks(short lordSign, short ascLordSign)
        {
            short distance;
            short FInLawsFMMarks11th = 0;
            try
            {
                distance = (short)(Astronomy.Modulo(lordSign - ascLordSign, 12.0) + 1.0);
                FInLawsFMMarks11th = Convert.ToInt16(1);
                switch (distance)
                {
                    case 5:
                    case 6:
                    case 8:
                    case 12:
                    case 3:
                        FInLawsFMMarks11th = Convert.ToInt16(2);
                        break;
                }
            }
            catch (Exception)
            {
            }
            return FInLawsFMMarks11th;
        }

        /// <summary>
        /// Uses the same distance rule as GetSecondLordRelationMarks: 2 for distances 3, 5, 6, 8
        /// and 12, otherwise 1.
        /// </summary>
        private short GetEighthLordRelationMarks(short lordSign, short ascLordSign)
        {
            short distance;
            short FInLawsFMMarksA8th = 0;
            try
            {
                distance = (short)(Astronomy.Modulo(lordSign - ascLordSign, 12.0) + 1.0);
                FInLawsFMMarksA8th = Convert.ToInt16(1);
                switch (distance)
                {
                    case 5:
                    case 6:
                    case 8:
                    case 12:
                    case 3:
                        FInLawsFMMarksA8th = Convert.ToInt16(2);
                        break;
                }
            }
            catch (Exception)
            {
            }
            return FInLawsFMMarksA8th;
        }

        /// <summary>
        /// Scores the same three lord relations as GetMatchingInLawsFMCondition, read from the male
        /// chart's degrees. The indices reach at most 35, so they stay below the female side's
        /// range, which starts at 36.
        /// </summary>
        public short GetMatchingInLawsMLCondition(out short[] ConditionArr)
        {
            short lord, lord2;
            var array = new short[13];
            short num = 0;
            ConditionArr = new short[5];
            try
            {
                for (lord2 = 0; lord2 < 13; lord2 = Convert.ToInt16(lord2 + 1))
                    array[lord2] = (short)(Math.Floor(GlobalFunction.MaleSet.PlanetDegree[lord2]/30.0) + 1.0);
                // The lord signs come from the male degrees. For example, ascendant sign 5 gives
                // the sign Modulo(14, 12) + 1 = 3.
                lord = (short)(Astronomy.Modulo(array[0] + 9, 12.0) + 1.0);
                var num3 = array[Astronomy.RLord((byte)lord)];
                var num4 = array[Astronomy.RLord((byte)array[0])];
                var FInLawsMLMarks10th = GetLordRelationMarks(num3, num4);
                lord = (short)(Astronomy.Modulo(array[0] + 3, 12.0) + 1.0);
                var num5 = array[Astronomy.RLord((byte)lord)];
                var num6 = array[Astronomy.RLord((byte)array[0])];
                var FInLawsMLMarks11th = GetSecondLordRelationMarks(num5, num6);
                lord = (short)(Astronomy.Modulo(array[0] + 8, 12.0) + 1.0);
                var num7 = array[Astronomy.RLord((byte)lord)];
                var num8 = array[Astronomy.RLord((byte)array[0])];
                var FInLawsMLMarksA8th = GetEighthLordRelationMarks(num7, num8);
                var FInLawsMLMarksTotalMarks =
                    (short)(FInLawsMLMarks10th + FInLawsMLMarks11th + FInLawsMLMarksA8th);
                switch (FInLawsMLMarksTotalMarks)
                {
                    case 7:
                        FInLawsMLMarksTotalMarks = Convert.ToInt16(3);
                        break;
                    default:
                        FInLawsMLMarksTotalMarks = FInLawsMLMarksTotalMarks > 2 ? Convert.ToInt16(2) : Convert.ToInt16(1);
                        break;
                }
                // The index has no offset here; the female-side routine adds 36.
                num =
                    (short)(((FInLawsMLMarks10th - 1)*12) + ((FInLawsMLMarks11th - 1)*6) +
                            ((FInLawsMLMarksA8th - 1)*3) + FInLawsMLMarksTotalMarks - 1);
                ConditionArr[0] = FInLawsMLMarks10th;
                ConditionArr[1] = FInLawsMLMarks11th;
                ConditionArr[2] = FInLawsMLMarksA8th;
                ConditionArr[3] = FInLawsMLMarksTotalMarks;
            }
            catch (Exception)
            {
            }
            return num;
        }

        /// <summary>
        /// Reads one text by shloka number, the number the Mars-affliction check reports through
        /// MShlokaNo and FShlokaNo, under the same label as cases 6 and 7 of GetMatchingPred. The
        /// language is not set here, so whatever language is current applies. An exception returns
        /// an empty string.
        /// </summary>
        public string GetManglikCompatibilityPrediction(short ShlokaNo)
        {
            var text = string.Empty;
            var gPredictionText = string.Empty;
            try
            {
                gPredictionText = q.ahw(340678842);
                text = GlobalFunction.PredictionDB.GetDBFieldValue(gPredictionText,
                    (ushort)ShlokaNo, 0, 0, 0, 0, 0, 0, 0, 0);
            }
            catch (Exception)
            {
            }
            return text;
        }

        /// <summary>
        /// Returns the explanation text for one koot chosen by CaseType, keyed by the values in
        /// MVal and FVal. Cases 1, 2, 3, 5, 6 and 7 use the same labels that the database routine
        /// matches for its Vashya, Tara, Yoni, Gana, Bhakoot and Nadi rows. A CaseType above 7
        /// returns an empty string.
        /// </summary>
        public string GetKootPrediction(short MVal, short FVal, byte CaseType, byte CurrentLanguageCode)
        {
            string label = string.Empty;
            string text = string.Empty;
            GlobalFunction.SetLanguageChanges(CurrentLanguageCode);
            byte house = 0;
            byte[][] friendship;
            byte firstRelation = 0;
            byte secondRelation = 0;
            Teva teva = new Teva();
            byte[] relationMarks;
            switch (CaseType)
            {
                case 0:
                    label = q.ahw(340678982);
                    text = GlobalFunction.PredictionDB.GetDBFieldValue(label, (ushort)MVal, (ushort)FVal, 0, 0, 0, 0, 0, 0, 0);
                    break;
                case 1:
                    label = q.ahw(340679376);
                    text = GlobalFunction.PredictionDB.GetDBFieldValue(label, (ushort)MVal, (ushort)FVal, 0, 0, 0, 0, 0, 0, 0);
                    break;
                case 2:
                    label = q.ahw(340679270);
                    // The Tara text is keyed by MVal + 1 only; the female value is not used.
                    text = GlobalFunction.PredictionDB.GetDBFieldValue(label, (ushort)(MVal + 1), 0, 0, 0, 0, 0, 0, 0, 0);
                    break;
                case 3:
                    label = q.ahw(340679251);
                    text = GlobalFunction.PredictionDB.GetDBFieldValue(label, (ushort)MVal, 0, 0, 0, 0, 0, 0, 0, 0);
                    break;
                case 4:
                    label = q.ahw(340679240);
                    // CallFriendShipCalc fills the friendship grid through its out parameter. For
                    // example, MVal 0 and FVal 4 read friendship[5][1] for the first relation and
                    // friendship[1][5] for the second.
                    teva.CallFriendShipCalc('P', out friendship);
                    relationMarks = new byte[] {0, 3, 2, 1, 0, 0, 0};
                    // relationMarks turns the friendship code into 3, 2 or 1; codes 0 and 4–6 give
                    // 0. The +1 on each index makes the zero-based lord values one-based.
                    firstRelation = relationMarks[friendship[FVal + 1][MVal + 1]];
                    secondRelation = relationMarks[friendship[MVal + 1][FVal + 1]];
                    text = GlobalFunction.PredictionDB.GetDBFieldValue(label, firstRelation, secondRelation, 0, 0, 0, 0, 0, 0, 0);
                    break;
                case 5:
                    label = q.ahw(340679625);
                    text = GlobalFunction.PredictionDB.GetDBFieldValue(label, (ushort)MVal, (ushort)FVal, 0, 0, 0, 0, 0, 0, 0);
                    break;
                case 6:
                    label = q.ahw(340679542);
                    // The Bhakoot text key is the sign distance, from 1 to 12.
                    house = (byte)(Astronomy.Modulo(MVal - FVal, 12.0) + 1.0);
                    // For example, MVal 3 and FVal 1 give house Modulo(2, 12) + 1 = 3, which is
                    // the only key passed.
                    text = GlobalFunction.PredictionDB.GetDBFieldValue(label, house, 0, 0, 0, 0, 0, 0, 0, 0);
                    break;
                case 7:
                    label = q.ahw(340679520);
                    text = GlobalFunction.PredictionDB.GetDBFieldValue(label, (ushort)MVal, (ushort)FVal, 0, 0, 0, 0, 0, 0, 0);
                    break;
            }
            return text;
        }

        /// <summary>
        /// Every koot is taken from weighted tables loaded from the database for the selected sign
        /// choice. Koot values are one-based, so each lookup subtracts 1. Tara uses each star's Modulo
        /// result directly as the table index.
        /// </summary>
        private bool CalculateResearchMatchingFromDatabase()
        {
            try
            {
                int num;

                // Every weight table is allocated at full size, so a table with no database row
                // keeps its zeros and lookups into it still succeed.
                float[][] bhakootTable = new float[12][];
                for (num = 0; num < bhakootTable.Length; num++)
                {
                    bhakootTable[num] = new float[12];
                }

                float[][] varnaTable = new float[4][];
                for (num = 0; num < varnaTable.Length; num++)
                {
                    varnaTable[num] = new float[4];
                }

                float[][] vashyaTable = new float[5][];
                for (num = 0; num < vashyaTable.Length; num++)
                {
                    vashyaTable[num] = new float[5];
                }

                float[][] taraTable = new float[9][];
                for (num = 0; num < taraTable.Length; num++)
                {
                    taraTable[num] = new float[9];
                }

                float[][] maitriTable = new float[7][];
                for (num = 0; num < maitriTable.Length; num++)
                {
                    maitriTable[num] = new float[7];
                }

                float[][] yoniTable = new float[14][];
                for (num = 0; num < yoniTable.Length; num++)
                {
                    yoniTable[num] = new float[14];
                }

                float[][] ganaTable = new float[3][];
                for (num = 0; num < ganaTable.Length; num++)
                {
                    ganaTable[num] = new float[3];
                }

                float[][] nadiTable = new float[3][];
                for (num = 0; num < nadiTable.Length; num++)
                {
                    nadiTable[num] = new float[3];
                }

                // The lord lists have the same shapes as in CalculateMatching and are filled by
                // the research fill methods, which hold the same values.
                byte[][] friendTable = new byte[8][];
                for (num = 0; num < friendTable.Length; num++)
                {
                    friendTable[num] = new byte[3];
                }

                byte[][] neutralTable = new byte[8][];
                for (num = 0; num < neutralTable.Length; num++)
                {
                    neutralTable[num] = new byte[4];
                }

                byte[][] enemyTable = new byte[8][];
                for (num = 0; num < enemyTable.Length; num++)
                {
                    enemyTable[num] = new byte[3];
                }

                short maleFriend = 1;
                short femaleFriend = 1;
                short doshaFlag;
                short malePada;
                short femalePada;
                short matchedStep = 0;
                float total;
                string[] tableNames;
                var selectedTable = string.Empty;
                var query = string.Empty;
                DataTable dataTable;
                string[] parts;
                int rowIndex;
                tableNames = new[]
                              {
                                  q.ahw(340680988), q.ahw(340677971), q.ahw(340680968), q.ahw(340680965),
                                  q.ahw(340678333), q.ahw(340678315), q.ahw(340678305), q.ahw(340678303),
                                  q.ahw(340681074), q.ahw(340681064)
                              };
                // The sign choice picks one of ten table names, so
                // ResearchMatch_SignCalculationFlag must be 0–9 here.
                selectedTable = tableNames[GlobalFunction.ResearchMatch_SignCalculationFlag];
                // The query text is the chosen table name placed between two fixed strings. The
                // name always comes from the fixed list above.
                query = q.ahw(340681062) + selectedTable + q.ahw(340677127);
                dataTable = DBModule.GetDataTable(query, q.ahw(340677789), true);
                parts = null;
                // Each row's text is split on '#' into table rows, and each row on ',' into float
                // cells. A row with fewer parts leaves the remaining rows as zeros.
                for (rowIndex = 0; rowIndex < dataTable.Rows.Count; rowIndex++)
                {
                    // Each row is checked against every koot label in turn, so a row whose name
                    // matches none of them is skipped. If two rows share a name, the later one
                    // wins.
                    if (dataTable.Rows[rowIndex][q.ahw(340681379)].ToString() == q.ahw(340679542))
                    {
                        parts = dataTable.Rows[rowIndex][q.ahw(340681368)].ToString().Split(new[] {'#'});
                        for (var k = 0; k < parts.Length; k++)
                        {
                            // Each '#'-separated part replaces table row k with a new array of its
                            // parsed cells, as long as the text has cells. Convert.ToSingle parses
                            // with the current culture.
                            bhakootTable[k] = (from d in parts[k].Split(new[] {','})
                                               select Convert.ToSingle(d)).ToArray();
                        }
                    }
                    if (dataTable.Rows[rowIndex][q.ahw(340681379)].ToString() == q.ahw(340687632))
                    {
                        parts = dataTable.Rows[rowIndex][q.ahw(340681368)].ToString().Split(new[] {'#'});
                        for (var k = 0; k < parts.Length; k++)
                        {
                            varnaTable[k] = (from d in parts[k].Split(new[] {','})
                                             select Convert.ToSingle(d)).ToArray();
                        }
                    }
                    if (dataTable.Rows[rowIndex][q.ahw(340681379)].ToString() == q.ahw(340679376))
                    {
                        parts = dataTable.Rows[rowIndex][q.ahw(340681368)].ToString().Split(new[] {'#'});
                        for (var k = 0; k < parts.Length; k++)
                        {
                            vashyaTable[k] = (from d in parts[k].Split(new[] {','})
                                              select Convert.ToSingle(d)).ToArray();
                        }
                    }
                    if (dataTable.Rows[rowIndex][q.ahw(340681379)].ToString() == q.ahw(340679270))
                    {
                        parts = dataTable.Rows[rowIndex][q.ahw(340681368)].ToString().Split(new[] {'#'});
                        for (var k = 0; k < parts.Length; k++)
                        {
                            taraTable[k] = (from d in parts[k].Split(new[] {','})
                                            select Convert.ToSingle(d)).ToArray();
                        }
                    }
                    if (dataTable.Rows[rowIndex][q.ahw(340681379)].ToString() == q.ahw(340679251))
                    {
                        parts = dataTable.Rows[rowIndex][q.ahw(340681368)].ToString().Split(new[] {'#'});
                        for (var k = 0; k < parts.Length; k++)
                        {
                            yoniTable[k] = (from d in parts[k].Split(new[] {','})
                                            select Convert.ToSingle(d)).ToArray();
                        }
                    }
                    if (dataTable.Rows[rowIndex][q.ahw(340681379)].ToString() == q.ahw(340681364))
                    {
                        parts = dataTable.Rows[rowIndex][q.ahw(340681368)].ToString().Split(new[] {'#'});
                        for (var k = 0; k < parts.Length; k++)
                        {
                            maitriTable[k] = (from d in parts[k].Split(new[] {','})
                                              select Convert.ToSingle(d)).ToArray();
                        }
                    }
                    if (dataTable.Rows[rowIndex][q.ahw(340681379)].ToString() == q.ahw(340679625))
                    {
                        parts = dataTable.Rows[rowIndex][q.ahw(340681368)].ToString().Split(new[] {'#'});
                        for (var k = 0; k < parts.Length; k++)
                        {
                            ganaTable[k] = (from d in parts[k].Split(new[] {','})
                                            select Convert.ToSingle(d)).ToArray();
                        }
                    }
                    if (dataTable.Rows[rowIndex][q.ahw(340681379)].ToString() == q.ahw(340679520))
                    {
                        parts = dataTable.Rows[rowIndex][q.ahw(340681368)].ToString().Split(new[] {'#'});
                        for (var k = 0; k < parts.Length; k++)
                        {
                            nadiTable[k] = (from d in parts[k].Split(new[] {','})
                                            select Convert.ToSingle(d)).ToArray();
                        }
                    }
                }
                short maleVarna = maleKoot[0];
                short maleVashya = maleKoot[1];
                short maleYoni = maleKoot[2];
                short maleGana = maleKoot[3];
                short maleNadi = maleKoot[4];
                short maleSixth = maleKoot[5];
                short femaleVarna = femaleKoot[0];
                short femaleVashya = femaleKoot[1];
                short femaleYoni = femaleKoot[2];
                short femaleGana = femaleKoot[3];
                short femaleNadi = femaleKoot[4];
                short femaleSixth = femaleKoot[5];
                FillFriendTableResearch(ref friendTable);
                FillNeutralTableResearch(ref neutralTable);
                FillEnemyTableResearch(ref enemyTable);
                short maleSign = (short)(maleRasi[GlobalFunction.ResearchMatch_SignCalculationFlag] - 1);
                short femaleSign = (short)(femaleRasi[GlobalFunction.ResearchMatch_SignCalculationFlag] - 1);
                short maleLord = Astronomy.RLord(maleRasi[GlobalFunction.ResearchMatch_SignCalculationFlag]);
                short femaleLord = Astronomy.RLord(femaleRasi[GlobalFunction.ResearchMatch_SignCalculationFlag]);
                // For example, nakshatra 10 gives index 1 and nakshatra 9 gives 0, so that pair
                // reads taraTable[1][0].
                short maleTaraIndex = (short)Astronomy.Modulo(maleNakshatra, 9.0);
                short femaleTaraIndex = (short)Astronomy.Modulo(femaleNakshatra, 9.0);
                // The Vashya override for moon degrees 255–285 must come before the table lookup.
                if (maleDegree >= 255.0 && maleDegree < 285.0)
                    maleVashya = 1;
                if (femaleDegree >= 255.0 && femaleDegree < 285.0)
                    femaleVashya = 1;
                // Varna marks now come from the 4×4 table instead of the rule used by the fixed
                // routines, where the male value must not be above the female value.
                GlobalFunction.MaleSet.Melapak[0] = varnaTable[maleVarna - 1][femaleVarna - 1];
                GlobalFunction.MaleSet.Melapak[1] = vashyaTable[maleVashya - 1][femaleVashya - 1];
                // These counts are still recorded in MaleArr[2] and FemaleArr[2], but the Tara
                // mark comes from the table lookup just below.
                short maleTara = (short)Astronomy.Modulo(maleNakshatra - femaleNakshatra, 9.0);
                short femaleTara = (short)Astronomy.Modulo(femaleNakshatra - maleNakshatra, 9.0);
                GlobalFunction.MaleSet.Melapak[2] = taraTable[maleTaraIndex][femaleTaraIndex];
                GlobalFunction.MaleSet.Melapak[3] = yoniTable[maleYoni - 1][femaleYoni - 1];
                // Lords 1–7 become rows and columns 0–6 of the 7×7 Maitri table.
                GlobalFunction.MaleSet.Melapak[4] = maitriTable[maleLord - 1][femaleLord - 1];
                GlobalFunction.MaleSet.Melapak[5] = ganaTable[maleGana - 1][femaleGana - 1];
                GlobalFunction.MaleSet.Melapak[6] = bhakootTable[maleSign][femaleSign];
                GlobalFunction.MaleSet.Melapak[7] = nadiTable[maleNadi - 1][femaleNadi - 1];
                // Here only the friend searches decide anything. The neutral and enemy loops below
                // find no result that is used.
                maleFriend = 0;
                femaleFriend = 0;
                for (loopIndex = 0; loopIndex <= 2; loopIndex++)
                {
                    if (friendTable[maleLord][loopIndex] == femaleLord)
                    {
                        maleFriend = 1;
                        loopIndex = 3;
                    }
                }
                for (loopIndex = 0; loopIndex <= 2; loopIndex++)
                {
                    if (friendTable[femaleLord][loopIndex] == maleLord)
                    {
                        femaleFriend = 1;
                        loopIndex = 3;
                    }
                }
                for (loopIndex = 0; loopIndex <= 3; loopIndex++)
                {
                    if (neutralTable[maleLord][loopIndex] == femaleLord)
                        loopIndex = 3;
                }
                for (loopIndex = 0; loopIndex <= 3; loopIndex++)
                {
                    if (neutralTable[femaleLord][loopIndex] == maleLord)
                        loopIndex = 3;
                }
                for (loopIndex = 0; loopIndex <= 2; loopIndex++)
                {
                    if (enemyTable[maleLord][loopIndex] == femaleLord)
                        loopIndex = 3;
                }
                for (loopIndex = 0; loopIndex <= 2; loopIndex++)
                {
                    if (enemyTable[femaleLord][loopIndex] == maleLord)
                        loopIndex = 3;
                }
                doshaFlag = 0;
                for (loopIndex = 0; loopIndex <= 7; loopIndex++)
                {
                    GlobalFunction.MaleSet.Dosha[loopIndex] = string.Empty;
                    // The zero-mark rule now applies to database weights, so a koot gets a dosha
                    // label only when its table cell is exactly 0.
                    if (loopIndex > 4 && GlobalFunction.MaleSet.Melapak[loopIndex] == 0f)
                        GlobalFunction.MaleSet.Dosha[loopIndex] = q.ahw(340680996);
                }
                GlobalFunction.MaleSet.MaleArr[0] = maleVarna;
                GlobalFunction.MaleSet.MaleArr[1] = maleVashya;
                GlobalFunction.MaleSet.MaleArr[2] = maleTara;
                GlobalFunction.MaleSet.MaleArr[3] = maleYoni;
                GlobalFunction.MaleSet.MaleArr[4] = maleLord;
                GlobalFunction.MaleSet.MaleArr[5] = maleGana;
                GlobalFunction.MaleSet.MaleArr[6] = maleRasi[GlobalFunction.ResearchMatch_SignCalculationFlag];
                GlobalFunction.MaleSet.MaleArr[7] = maleNadi;
                GlobalFunction.MaleSet.MaleArr[8] = maleSixth;
                GlobalFunction.MaleSet.FemaleArr[0] = femaleVarna;
                GlobalFunction.MaleSet.FemaleArr[1] = femaleVashya;
                GlobalFunction.MaleSet.FemaleArr[2] = femaleTara;
                GlobalFunction.MaleSet.FemaleArr[3] = femaleYoni;
                GlobalFunction.MaleSet.FemaleArr[4] = femaleLord;
                GlobalFunction.MaleSet.FemaleArr[5] = femaleGana;
                GlobalFunction.MaleSet.FemaleArr[6] = femaleRasi[GlobalFunction.ResearchMatch_SignCalculationFlag];
                GlobalFunction.MaleSet.FemaleArr[7] = femaleNadi;
                GlobalFunction.MaleSet.FemaleArr[8] = femaleSixth;
                total = 0f;
                for (loopIndex = 0; loopIndex <= 7; loopIndex++)
                    total += GlobalFunction.MaleSet.Melapak[loopIndex];
                // The pada is computed with the same integer-division start as in the other
                // matching routines.
                malePada = (short)(Math.Floor((maleDegree - (maleNakshatra - 1) * 40 / 3) * 3.0 / 10.0) + 1.0);
                femalePada = (short)(Math.Floor((femaleDegree - (femaleNakshatra - 1) * 40 / 3) * 3.0 / 10.0) + 1.0);
                for (loopIndex = 0; loopIndex < 9; loopIndex++)
                    GlobalFunction.MaleSet.Value[loopIndex] = 0;
                // The Gana and Bhakoot summaries keep the thresholds 4 and 5, now compared against
                // the Maitri weight from the database table.
                if (GlobalFunction.MaleSet.Melapak[5] == 0f)
                {
                    if (GlobalFunction.MaleSet.Melapak[4] >= 4f)
                    {
                        if (maleLord == femaleLord)
                        {
                            GlobalFunction.MaleSet.Value[0] = 2;
                            GlobalFunction.MaleSet.Value[1] = 0;
                        }
                        else
                        {
                            GlobalFunction.MaleSet.Value[0] = 2;
                            GlobalFunction.MaleSet.Value[1] = 1;
                        }
                    }
                    else
                    {
                        doshaFlag = 1;
                        GlobalFunction.MaleSet.Value[0] = 1;
                        GlobalFunction.MaleSet.Value[1] = 2;
                    }
                }
                if (GlobalFunction.MaleSet.Melapak[6] == 0f)
                {
                    if (GlobalFunction.MaleSet.Melapak[4] == 5f)
                    {
                        if (maleLord == femaleLord)
                        {
                            GlobalFunction.MaleSet.Value[2] = 2;
                            GlobalFunction.MaleSet.Value[3] = 0;
                        }
                        else
                        {
                            GlobalFunction.MaleSet.Value[2] = 2;
                            GlobalFunction.MaleSet.Value[3] = 1;
                        }
                    }
                    else
                    {
                        doshaFlag = 1;
                        if (maleFriend == 1 || femaleFriend == 1)
                        {
                            GlobalFunction.MaleSet.Value[2] = 2;
                            GlobalFunction.MaleSet.Value[3] = 1;
                        }
                        else
                        {
                            GlobalFunction.MaleSet.Value[2] = 1;
                            GlobalFunction.MaleSet.Value[3] = 2;
                        }
                    }
                }
                GlobalFunction.MaleSet.Value[4] = 0;
                if (GlobalFunction.MaleSet.Melapak[7] == 0f)
                {
                    if (maleTaraIndex == femaleTaraIndex && malePada == femalePada)
                    {
                        doshaFlag = 1;
                        GlobalFunction.MaleSet.Value[4] = 1;
                        GlobalFunction.MaleSet.Value[5] = 3;
                    }
                    else if (maleTaraIndex != femaleTaraIndex && maleSign != femaleSign)
                    {
                        doshaFlag = 1;
                        GlobalFunction.MaleSet.Value[4] = 1;
                        GlobalFunction.MaleSet.Value[5] = 4;
                    }
                    else if (maleTaraIndex == femaleTaraIndex && malePada != femalePada)
                    {
                        GlobalFunction.MaleSet.Value[4] = 2;
                        GlobalFunction.MaleSet.Value[5] = 5;
                    }
                    else if (maleTaraIndex != femaleTaraIndex && maleSign == femaleSign)
                    {
                        GlobalFunction.MaleSet.Value[4] = 2;
                        GlobalFunction.MaleSet.Value[5] = 6;
                    }
                }
                // This uses the tara indices, not the raw star difference as in the fixed-table
                // routines.
                if (Astronomy.Modulo(maleTaraIndex - femaleTaraIndex, 27.0) == 1.0)
                {
                    doshaFlag = 1;
                    GlobalFunction.MaleSet.Value[6] = 1;
                }
                else
                    GlobalFunction.MaleSet.Value[6] = 0;
                for (loopIndex = 2; loopIndex <= 4; loopIndex++)
                {
                    short position = (short)Astronomy.Modulo(maleSixth + loopIndex, 8.0);
                    if (position == femaleSixth)
                    {
                        matchedStep = loopIndex;
                        loopIndex = 4;
                    }
                }
                if (matchedStep != 0)
                    GlobalFunction.MaleSet.Value[7] = (short)(matchedStep - 1);
                // The rating bands are the same as in the fixed-table routines, applied to the sum
                // of database weights.
                if (doshaFlag != 1)
                {
                    if (total >= 18f && total < 23f)
                        GlobalFunction.MaleSet.Value[8] = 2;
                    else if (total >= 23f)
                        GlobalFunction.MaleSet.Value[8] = 3;
                    else
                    {
                        GlobalFunction.MaleSet.Value[8] = 4;
                        doshaFlag = 1;
                    }
                }
                else
                {
                    doshaFlag = 0;
                    if (total >= 18f && total < 20f)
                        GlobalFunction.MaleSet.Value[8] = 1;
                    else if (total >= 20f && total < 25f)
                    {
                        if (matchedStep == 1 || maleSixth == femaleSixth)
                            GlobalFunction.MaleSet.Value[8] = 2;
                        else
                            GlobalFunction.MaleSet.Value[8] = 1;
                    }
                    else if (total >= 25f)
                        GlobalFunction.MaleSet.Value[8] = 3;
                    else
                    {
                        GlobalFunction.MaleSet.Value[8] = 4;
                        doshaFlag = 1;
                    }
                }
                // FemaleSet and MaleSet now share the same result arrays, so the two sets cannot
                // differ afterwards.
                GlobalFunction.FemaleSet.Melapak = GlobalFunction.MaleSet.Melapak;
                GlobalFunction.FemaleSet.Dosha = GlobalFunction.MaleSet.Dosha;
                GlobalFunction.FemaleSet.MaleArr = GlobalFunction.MaleSet.MaleArr;
                GlobalFunction.FemaleSet.FemaleArr = GlobalFunction.MaleSet.FemaleArr;
                GlobalFunction.FemaleSet.Value = GlobalFunction.MaleSet.Value;
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>
        /// The same steps as PrepareData, but the research sign choice is always used and the marks
        /// come from the database tables.
        /// </summary>
        internal void PrepareResearchData()
        {
            try
            {
                this.FObjTeva = new Teva();
                if (this.astronomy == null)
                {
                    this.astronomy = new Astronomy();
                }
                byte num;
                SetClass @class = GlobalFunction.ActiveSet;
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
                if (!GlobalFunction.ActiveSet.PlanetDegreeCalcFlag)
                {
                    this.astronomy.SetAstroData();
                }
                num = 0;
                // Copies every Rasi entry into the 13-slot field array, as PrepareData does.
                while (num < GlobalFunction.MaleSet.Rasi.Length)
                {
                    this.maleRasi[num] = GlobalFunction.MaleSet.Rasi[num];
                    num += 1;
                }
                // The nakshatra and degree always come from the research sign index here, with no
                // package-type check.
                this.maleNakshatra = GlobalFunction.MaleSet.Nakshatra[GlobalFunction.ResearchMatch_SignCalculationFlag];
                this.maleDegree =
                    GlobalFunction.MaleSet.PlanetDegree[GlobalFunction.ResearchMatch_SignCalculationFlag];
                byte[] FEva;
                // Only the research Avakhada variant is called. The koot mapping that follows is
                // the same as in PrepareData.
                this.FObjTeva.CallAvakhadaCalc_Research(out FEva);
                this.maleKoot[3] = Convert.ToInt16(FEva[9] + 1);
                this.maleKoot[2] = Convert.ToInt16(FEva[10] + 1);
                this.maleKoot[4] = Convert.ToInt16(FEva[11] + 1);
                this.maleKoot[0] = Convert.ToInt16(FEva[12] + 1);
                this.maleKoot[1] = Convert.ToInt16(FEva[13] + 1);
                this.maleKoot[5] = Convert.ToInt16(FEva[14] + 1);
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
                if (!GlobalFunction.ActiveSet.PlanetDegreeCalcFlag)
                {
                    this.astronomy.SetAstroData();
                }
                num = 0;
                while (num < GlobalFunction.FemaleSet.Rasi.Length)
                {
                    this.femaleRasi[num] = GlobalFunction.FemaleSet.Rasi[num];
                    num += 1;
                }
                this.femaleNakshatra = GlobalFunction.FemaleSet.Nakshatra[GlobalFunction.ResearchMatch_SignCalculationFlag];
                this.femaleDegree =
                    GlobalFunction.FemaleSet.PlanetDegree[GlobalFunction.ResearchMatch_SignCalculationFlag];
                // FEva is reassigned by this second call, after the male values were already
                // copied out.
                this.FObjTeva.CallAvakhadaCalc_Research(out FEva);
                this.femaleKoot[3] = Convert.ToInt16(FEva[9] + 1);
                this.femaleKoot[2] = Convert.ToInt16(FEva[10] + 1);
                this.femaleKoot[4] = Convert.ToInt16(FEva[11] + 1);
                this.femaleKoot[0] = Convert.ToInt16(FEva[12] + 1);
                this.femaleKoot[1] = Convert.ToInt16(FEva[13] + 1);
                this.femaleKoot[5] = Convert.ToInt16(FEva[14] + 1);
                GlobalFunction.ActiveSet = null;
                // The caller's set is put back before matching. The database routine then reads
                // the sign index from the global setting, not from ActiveSet.
                GlobalFunction.ActiveSet = @class;
                @class = null;
                // totalMarks has to be added up after the database matching has filled Melapak.
                this.CalculateResearchMatchingFromDatabase();
                this.totalMarks = 0f;
                this.loopIndex = 0;
                // Adds Melapak[0] to Melapak[7] using the shared loopIndex field as the counter.
                while (this.loopIndex < 8)
                {
                    this.totalMarks += GlobalFunction.MaleSet.Melapak[this.loopIndex];
                    this.loopIndex += 1;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Selects one of three 12×12 weight tables from the research sign choice: 0, 1, or
        /// anything else.
        /// </summary>
        public void FillBhakArr_Research(ref float[][] Bhak1)
        {
            // For example, with sign choice 0, male sign 0 and female sign 2 read 3; under choice
            // 1 the same cell reads 3.5.
            Bhak1 = new float[12][];
            if (GlobalFunction.ResearchMatch_SignCalculationFlag == 0)
            {
                Bhak1[0] = new float[]
                               {
                                   2.5f, 1.5f, 3, 1.5f, 1, 3.5f, 3, 2.5f, 3.5f, 2, 1.5f,
                                   1.5f
                               };
                Bhak1[1] = new float[]
                               {
                                   3.5f, 2, 3, 2.5f, 3.5f, 2.5f, 1.5f, 2, 2, 3.5f, 1.5f, 2
                               };
                Bhak1[2] = new float[]
                               {
                                   1.5f, 2, 1, 1, 3, 3.5f, 3.5f, 3, 2.5f, 2.5f, 2, 2
                               };
                Bhak1[3] = new float[]
                               {
                                   3, 2, 2.5f, 1.5f, 2.5f, 3, 3, 3.5f, 1.5f, 2, 2.5f, 3.5f
                               };
                Bhak1[4] = new float[]
                               {
                                   3, 2, 3.5f, 1.5f, 2.5f, 2.5f, 3, 2, 1, 3, 2, 3
                               };
                Bhak1[5] = new float[]
                               {
                                   3, 2.5f, 3, 1, 1.5f, 3, 1.5f, 1.5f, 3, 1.5f, 2.5f, 2
                               };
                Bhak1[6] = new float[]
                               {
                                   3.5f, 3, 2.5f, 3, 1, 1.5f, 1.5f, 1.5f, 3, 1, 1, 2.5f
                               };
                Bhak1[7] = new float[]
                               {
                                   3, 2, 2, 3, 1, 2.5f, 3.5f, 1, 2.5f, 1.5f, 1.5f, 1.5f
                               };
                Bhak1[8] = new float[]
                               {
                                   3, 2.5f, 1, 2.5f, 2.5f, 2.5f, 2.5f, 1.5f, 2, 2, 3, 3.5f
                               };
                Bhak1[9] = new float[]
                               {
                                   3.5f, 2, 2.5f, 2, 3, 2, 2, 1, 1.5f, 1, 3.5f, 2.5f
                               };
                Bhak1[10] = new float[]
                                {
                                    1.5f, 1.5f, 2.5f, 1.5f, 1.5f, 3, 3.5f, 1, 3, 2, 1.5f, 2
                                };
                Bhak1[11] = new float[]
                                {
                                    2.5f, 1, 3.5f, 3.5f, 2, 2.5f, 3.5f, 1, 2, 2, 3.5f, 3
                                };
            }
            else if (GlobalFunction.ResearchMatch_SignCalculationFlag == 1)
            {
                Bhak1[0] = new float[]
                               {
                                   3, 2.5f, 3.5f, 3.5f, 2, 3.5f, 1, 2, 1, 3.5f, 3.5f, 2.5f
                               };
                Bhak1[1] = new float[]
                               {
                                   2, 3.5f, 2.5f, 1.5f, 2, 1.5f, 2.5f, 1, 1.5f, 1, 2, 1
                               };
                Bhak1[2] = new float[]
                               {
                                   2, 3, 2, 3.5f, 2, 3.5f, 2, 2.5f, 3.5f, 3, 2, 2
                               };
                Bhak1[3] = new float[]
                               {
                                   3.5f, 1.5f, 2, 1, 3, 3.5f, 2.5f, 2.5f, 3.5f, 1.5f, 1.5f, 3
                               };
                Bhak1[4] = new float[]
                               {
                                   1.5f, 2.5f, 1.5f, 3, 2, 2, 1.5f, 3, 3, 2.5f, 1.5f, 3.5f
                               };
                Bhak1[5] = new float[]
                               {
                                   1.5f, 3, 2, 1, 3.5f, 3, 1.5f, 1.5f, 3.5f, 2, 1.5f, 1
                               };
                Bhak1[6] = new float[]
                               {
                                   3.5f, 2, 3.5f, 2.5f, 3, 1.5f, 1, 2.5f, 3, 2.5f, 2, 2
                               };
                Bhak1[7] = new float[]
                               {
                                   2.5f, 2.5f, 3, 2.5f, 2, 2.5f, 1.5f, 1, 1, 2, 2.5f, 2
                               };
                Bhak1[8] = new float[]
                               {
                                   2, 1, 2.5f, 1.5f, 1.5f, 3.5f, 3.5f, 3, 1, 3, 2, 3
                               };
                Bhak1[9] = new float[]
                               {
                                   2.5f, 2, 1, 3, 3, 3, 2.5f, 3.5f, 1, 3.5f, 3.5f, 3
                               };
                Bhak1[10] = new float[]
                                {
                                    1.5f, 2, 1.5f, 2.5f, 1, 2, 3, 2.5f, 1, 3.5f, 1, 1.5f
                                };
                Bhak1[11] = new float[]
                                {
                                    2, 2.5f, 1.5f, 1.5f, 3.5f, 2.5f, 2, 1, 2, 3.5f, 2, 3.5f
                                };
            }
            else
            {
                Bhak1[0] = new float[]
                               {
                                   3.5f, 1.5f, 2.5f, 1, 1, 2.5f, 3.5f, 1.5f, 3, 3, 1,
                                   2
                               };
                Bhak1[1] = new float[]
                               {
                                   3, 3.5f, 3, 3.5f, 3.5f, 2.5f, 1.5f, 1.5f, 1.5f, 1.5f, 3, 1
                               };
                Bhak1[2] = new float[]
                               {
                                   2, 3, 3, 3, 2.5f, 2, 2, 2.5f, 1, 1.5f, 2, 2
                               };
                Bhak1[3] = new float[]
                               {
                                   3, 3.5f, 2.5f, 2, 1, 1.5f, 1.5f, 2.5f, 1.5f, 3.5f, 1.5f, 3.5f
                               };
                Bhak1[4] = new float[]
                               {
                                   3.5f, 3.5f, 2.5f, 1.5f, 3.5f, 1.5f, 2.5f, 1, 3.5f, 2, 1, 2.5f
                               };
                Bhak1[5] = new float[]
                               {
                                   3.5f, 1.5f, 1.5f, 2.5f, 3, 2, 3, 2.5f, 1.5f, 3.5f, 1.5f, 1.5f
                               };
                Bhak1[6] = new float[]
                               {
                                   2.5f, 2.5f, 3, 1.5f, 3, 3.5f, 2, 2.5f, 3.5f, 2.5f, 2, 3
                               };
                Bhak1[7] = new float[]
                               {
                                   3.5f, 3, 2, 2.5f, 1, 1, 1, 2, 1, 2.5f, 2, 2.5f
                               };
                Bhak1[8] = new float[]
                               {
                                   1.5f, 2.5f, 1.5f, 3.5f, 1, 3, 2, 3.5f, 2.5f, 2, 2.5f, 3.5f
                               };
                Bhak1[9] = new float[]
                               {
                                   2, 1, 1, 3, 2, 1.5f, 1.5f, 1, 2, 3.5f, 2.5f, 1.5f
                               };
                Bhak1[10] = new float[]
                                {
                                    1, 1, 1, 2.5f, 1, 3, 2, 1.5f, 3.5f, 2.5f, 1, 2
                                };
                Bhak1[11] = new float[]
                                {
                                    1, 3.5f, 1, 3, 1.5f, 1.5f, 2, 3, 3.5f, 1.5f, 2.5f, 1
                                };
            }
        }

        /// <summary>
        /// Fills a 4×4 table from one of three 16-value sets chosen by the research sign index: 0,
        /// 1, or anything else. Cell [r][c] reads element r × 4 + c, so [1][2] reads 1.5 in the
        /// first set and 3 in the other two.
        /// </summary>
        private void FillVarnaResearch(ref float[][] Category)
        {
            float[] array = new float[]
                                {
                                    2.5f, 2, 2, 2.5f, 1, 1.5f, 1.5f, 1.5f, 1, 3.5f, 3, 3.5f, 3.5f, 2, 2.5f, 3
                                };
            float[] array2 = new float[]
                                 {
                                     3.5f, 3.5f, 3, 2, 1, 1, 3, 1.5f, 2.5f, 2, 3.5f, 1.5f, 1, 1.5f, 3, 2.5f
                                 };
            float[] array3 = new float[]
                                 {
                                     2, 1, 2.5f, 1.5f, 1.5f, 3.5f, 3, 1.5f, 2.5f, 3.5f, 3, 1, 3.5f, 2.5f, 3, 2
                                 };
            byte b = 0;
            try
            {
                for (byte b2 = 0; b2 <= 3; b2 = (byte) (b2 + 1))
                {
                    for (byte b3 = 0; b3 <= 3; b3 = (byte) (b3 + 1))
                    {
                        if (GlobalFunction.ResearchMatch_SignCalculationFlag == 0)
                            Category[b2][b3] = array[b];
                        else if (GlobalFunction.ResearchMatch_SignCalculationFlag == 1)
                            Category[b2][b3] = array2[b];
                        else
                            Category[b2][b3] = array3[b];
                        b += 1;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills a nine-entry array from one of three sets chosen by the research sign index,
        /// counting with the shared loopIndex field. For example, entry 4 is 1 in the first set, 3
        /// in the second and 2 in the third.
        /// </summary>
        private void FillTaraResearch(ref float[] Category)
        {
            float[] array = new float[]
                                {
                                    3, 2.5f, 2.5f, 1.5f, 1, 2, 2, 3, 3.5f
                                };
            float[] array2 = new float[]
                                 {
                                     2, 3.5f, 1.5f, 2.5f, 3, 3, 1, 2.5f, 3.5f
                                 };
            float[] array3 = new float[]
                                 {
                                     2, 3, 2.5f, 2.5f, 2, 1.5f, 1, 1, 3.5f
                                 };
            try
            {
                for (loopIndex = 0; loopIndex <= 8; loopIndex = (byte) (loopIndex + 1))
                {
                    if (GlobalFunction.ResearchMatch_SignCalculationFlag == 0)
                        Category[loopIndex] = array[loopIndex];
                    else if (GlobalFunction.ResearchMatch_SignCalculationFlag == 1)
                        Category[loopIndex] = array2[loopIndex];
                    else
                        Category[loopIndex] = array3[loopIndex];
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills a 5×5 table from one of three 25-value sets chosen by the research sign index.
        /// Cell [r][c] reads element r × 5 + c, so [0][1] is 3.5, 1.5 or 1 depending on the set.
        /// </summary>
        private void FillVashyaResearch(ref float[][] Category)
        {
            float[] array = new float[]
                                {
                                    1.5f, 3.5f, 1.5f, 3, 1.5f, 3, 3.5f, 3.5f, 1.5f, 1, 3, 1, 2, 1, 2, 2.5f, 1.5f, 2, 1,
                                    2, 3, 3.5f, 2.5f, 2.5f, 2.5f
                                };
            float[] array2 = new float[]
                                 {
                                     2.5f, 1.5f, 1, 2, 2, 3.5f, 2, 3, 1, 1, 3, 1.5f, 3.5f, 3, 3, 1, 2.5f, 1.5f, 2.5f,
                                     2.5f, 2.5f, 3.5f, 3, 2.5f, 2
                                 };
            float[] array3 = new float[]
                                 {
                                     3.5f, 1, 1.5f, 1.5f, 3, 3.5f, 2, 3.5f, 3, 2.5f, 1, 2.5f, 2.5f, 1, 2, 3.5f, 2, 1.5f,
                                     2, 1, 3, 2, 3, 1.5f, 2
                                 };
            byte b = 0;
            try
            {
                for (byte b2 = 0; b2 <= 4; b2 = (byte) (b2 + 1))
                {
                    for (byte b3 = 0; b3 <= 4; b3 = (byte) (b3 + 1))
                    {
                        if (GlobalFunction.ResearchMatch_SignCalculationFlag == 0)
                            Category[b2][b3] = array[b];
                        else if (GlobalFunction.ResearchMatch_SignCalculationFlag == 1)
                            Category[b2][b3] = array2[b];
                        else
                            Category[b2][b3] = array3[b];
                        b += 1;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Holds the same 21 values as FillFriendTable and fills rows 1–7 the same way, so the
        /// database routine sees the same friend lists as the fixed routines.
        /// </summary>
        private void FillFriendTableResearch(ref byte[][] Category)
        {
            byte[] array = new byte[]
                               {
                                   2, 3, 5, 1, 4, 0, 1, 2, 5, 1, 6, 0, 1, 2, 3, 4, 7, 0, 4, 6, 0
                               };
            byte b = 0;
            try
            {
                for (byte b2 = 1; b2 <= 7; b2 = (byte) (b2 + 1))
                {
                    for (byte b3 = 0; b3 <= 2; b3 = (byte) (b3 + 1))
                    {
                        Category[b2][b3] = array[b];
                        b += 1;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Uses the same 28 values and row layout as FillNeutralTable. There is no try here.
        /// </summary>
        private void FillNeutralTableResearch(ref byte[][] Category)
        {
            byte[] array = new byte[]
                               {
                                   4, 0, 0, 0, 3, 5, 6, 7, 6, 7, 0, 0, 3, 5, 7, 0, 7, 0, 0, 0, 3, 5, 0, 0, 5, 0, 0, 0
                               };
            byte b = 0;
            for (byte b2 = 1; b2 <= 7; b2 = (byte) (b2 + 1))
            {
                for (byte b3 = 0; b3 <= 3; b3 = (byte) (b3 + 1))
                {
                    Category[b2][b3] = array[b];
                    b += 1;
                }
            }
        }

        /// <summary>
        /// Uses the same 21 values and row layout as FillEnemyTable.
        /// </summary>
        private void FillEnemyTableResearch(ref byte[][] Category)
        {
            byte[] array = new byte[]
                               {
                                   6, 7, 0, 0, 0, 0, 4, 0, 0, 2, 0, 0, 4, 6, 0, 1, 2, 0, 1, 2, 3
                               };
            byte b = 0;
            for (byte b2 = 1; b2 <= 7; b2 = (byte) (b2 + 1))
            {
                for (byte b3 = 0; b3 <= 2; b3 = (byte) (b3 + 1))
                {
                    Category[b2][b3] = array[b];
                    b += 1;
                }
            }
        }

        /// <summary>
        /// Fills a 14×14 table from one of three flat sets chosen by the research sign index. Cell
        /// [r][c] reads element r × 14 + c, so [0][0] is 1, 3 or 1.5 depending on the set.
        /// </summary>
        public void GetYoni_Research(ref float[][] mYoni)
        {
            float[] array = new float[]
                                {
                                    1, 2, 1, 2, 2.5f, 2, 2, 3, 1, 2.5f, 1.5f, 1.5f, 2, 1.5f, 2, 2.5f, 1, 1.5f, 1, 3,
                                    1.5f, 2, 1.5f, 1.5f, 3, 3.5f, 1.5f, 2.5f, 1, 1.5f, 1.5f, 3.5f, 3.5f, 2.5f, 2.5f, 2,
                                    3.5f, 2, 2, 1.5f, 3, 2, 1, 3, 2.5f, 1, 3.5f, 3.5f, 3.5f, 3, 1, 3.5f, 1, 3.5f, 2.5f,
                                    3, 3, 3.5f, 3.5f, 3.5f, 2, 1.5f, 1.5f, 2.5f, 1.5f, 3.5f, 1, 2.5f, 1.5f, 1, 3, 3.5f,
                                    3.5f, 1, 2, 3.5f, 1.5f, 3, 3, 1, 2, 1.5f, 1.5f, 1.5f, 2.5f, 2, 1, 3, 1, 3.5f, 1, 2.5f,
                                    3.5f, 2.5f, 1, 2.5f, 2.5f, 1, 2.5f, 2.5f, 3.5f, 1.5f, 1, 1, 1.5f, 2, 2.5f, 1.5f, 1, 2,
                                    2, 1, 3, 2, 1.5f, 3, 2.5f, 3.5f, 3.5f, 1, 3.5f, 2, 1, 2.5f, 2.5f, 3.5f, 3.5f, 2.5f,
                                    1.5f, 3, 3.5f, 2, 3.5f, 2.5f, 3.5f, 2, 3, 1, 2, 2, 3.5f, 3.5f, 1.5f, 3, 2, 1.5f, 3.5f,
                                    2.5f, 1, 3.5f, 2, 1.5f, 2.5f, 3, 2.5f, 2, 1, 1, 1.5f, 2, 2, 3, 2.5f, 2.5f, 2, 1, 2.5f,
                                    2.5f, 2, 2.5f, 2.5f, 2.5f, 3, 2.5f, 2, 3, 3, 3, 2, 3, 2.5f, 1.5f, 1.5f, 2.5f, 3, 1,
                                    1, 2, 1, 3.5f, 2.5f, 3, 3.5f, 1, 2.5f, 3
                                };
            float[] array2 = new float[]
                                 {
                                     3, 2, 2.5f, 2.5f, 3.5f, 3, 1.5f, 2.5f, 2.5f, 1.5f, 2.5f, 3, 3, 1.5f, 3.5f, 3, 1, 3, 2.5f,
                                     1, 1.5f, 1, 2.5f, 1, 3, 3.5f, 2.5f, 1, 3, 3.5f, 2, 3, 1.5f, 3.5f, 3.5f, 3.5f, 2.5f, 1,
                                     3, 1, 1, 1, 2.5f, 3, 2, 1.5f, 3, 1.5f, 1.5f, 2.5f, 3.5f, 2.5f, 2, 3, 3, 2, 2, 1.5f, 3.5f,
                                     3.5f, 3.5f, 2.5f, 2.5f, 3, 3.5f, 3.5f, 1.5f, 2.5f, 1.5f, 2.5f, 1, 3.5f, 1.5f, 2.5f, 2.5f,
                                     2.5f, 2, 2, 2.5f, 2, 1.5f, 2, 2, 1, 3.5f, 1, 1.5f, 2, 2.5f, 1.5f, 1.5f, 2, 2.5f, 3.5f,
                                     3.5f, 1, 2, 1, 1.5f, 2, 1, 2.5f, 3, 3, 3.5f, 3.5f, 1.5f, 2, 2.5f, 3.5f, 1.5f, 1.5f, 3,
                                     2.5f, 2, 3, 1.5f, 2.5f, 1, 3, 1, 3, 1.5f, 3.5f, 1.5f, 3.5f, 2, 3, 1, 2, 1, 2, 1, 1,
                                     3.5f, 2, 1, 1.5f, 3.5f, 3, 3.5f, 3, 1, 2.5f, 2, 3.5f, 3, 3, 2.5f, 2.5f, 2, 2.5f, 2, 3.5f,
                                     3, 2.5f, 2.5f, 2.5f, 1.5f, 3, 1, 3, 1, 1.5f, 1, 2, 3.5f, 2, 1, 1.5f, 2.5f, 2, 2.5f, 2,
                                     3, 3, 1.5f, 2.5f, 2, 1.5f, 2.5f, 1.5f, 3, 2, 2, 1, 2, 1, 3.5f, 1, 1, 3, 2.5f, 1, 2, 3
                                 };
            float[] array3 = new float[]
                                 {
                                     1.5f, 3.5f, 3.5f, 1.5f, 3, 2.5f, 2.5f, 1.5f, 1, 2.5f, 3.5f, 1.5f, 2.5f, 3, 2, 3, 2.5f, 1.5f
                                     , 1, 2.5f, 1, 1.5f, 1.5f, 3, 2, 2, 2.5f, 3, 1.5f, 3.5f, 2.5f, 3.5f, 2, 3, 2, 1, 2, 1,
                                     3, 1.5f, 1, 3, 2, 1.5f, 1.5f, 2.5f, 2, 2.5f, 1, 3.5f, 1, 2, 2.5f, 3, 3, 2.5f, 1.5f, 1, 3,
                                     3.5f, 1.5f, 2.5f, 1.5f, 3.5f, 1, 3.5f, 3, 3.5f, 2, 1, 2, 2.5f, 1, 3.5f, 2.5f, 1.5f, 1.5f,
                                     1.5f, 1, 1, 2.5f, 1, 2, 3.5f, 3.5f, 2.5f, 2.5f, 3.5f, 2.5f, 3.5f, 1, 2.5f, 2, 1.5f, 1, 2.5f,
                                     2, 2, 2, 2, 2, 2, 3, 3, 3, 3, 2.5f, 2, 1.5f, 1, 2.5f, 3, 3.5f, 2, 1, 3.5f, 3, 3.5f, 2,
                                     3.5f, 1.5f, 3, 2.5f, 2, 2.5f, 2, 2.5f, 3.5f, 2, 2.5f, 3.5f, 1.5f, 3.5f, 3, 2.5f, 1, 2, 3,
                                     3.5f, 3.5f, 1.5f, 3.5f, 3, 1, 3.5f, 1, 1, 3.5f, 1, 2.5f, 1.5f, 3.5f, 2.5f, 3, 1, 1.5f, 1.5f,
                                     3, 2.5f, 1.5f, 3, 3.5f, 2.5f, 1, 1, 3, 2.5f, 1, 2.5f, 1, 2.5f, 2, 2.5f, 1, 2.5f, 1, 2.5f, 2,
                                     3.5f, 1.5f, 1.5f, 2, 2, 1, 1.5f, 1, 1.5f, 2, 2.5f, 3, 2.5f, 3.5f, 1, 2, 2.5f, 1
                                 };
            byte num = 0;
            for (byte b = 0; b <= 13; b = (byte) (b + 1))
            {
                for (byte b2 = 0; b2 <= 13; b2 = (byte) (b2 + 1))
                {
                    if (GlobalFunction.ResearchMatch_SignCalculationFlag == 0)
                        mYoni[b][b2] = array[num];
                    else if (GlobalFunction.ResearchMatch_SignCalculationFlag == 1)
                        mYoni[b][b2] = array2[num];
                    else
                        mYoni[b][b2] = array3[num];
                    num += 1;
                }
            }
        }

        /// <summary>
        /// Fills a 7×7 table, one row per lord, from one of three flat sets chosen by the research
        /// sign index. For example, [0][1] reads 2.5 in the first set and 3 in the other two.
        /// </summary>
        public void GetMaitri_Research(ref float[][] mMaitri)
        {
            float[] array = new float[]
                                {
                                    1, 2.5f, 2, 1, 2, 3, 1, 2, 2, 2.5f, 3, 3, 2, 1.5f, 2.5f, 2, 2.5f, 3.5f, 1.5f, 1,
                                    3, 2.5f, 3.5f, 1, 3.5f, 3.5f, 3, 1.5f, 1.5f, 1, 2.5f, 2.5f, 2, 1.5f, 1.5f, 3, 1.5f,
                                    3.5f, 3.5f, 3, 3.5f, 2, 1, 3, 3.5f, 1.5f, 2.5f, 3, 2.5f
                                };
            float[] array2 = new float[]
                                 {
                                     1.5f, 3, 1, 2.5f, 2, 3, 2.5f, 1.5f, 1, 3.5f, 3, 1.5f, 2, 2, 1, 2.5f, 3.5f, 1, 3.5f,
                                     2.5f, 3.5f, 2, 3.5f, 2.5f, 2, 3.5f, 3.5f, 2, 1, 3.5f, 1, 1.5f, 1.5f, 2.5f, 1, 2, 2.5f,
                                     3, 2.5f, 3, 2, 3, 3, 2, 1.5f, 1.5f, 1, 1.5f, 2
                                 };
            float[] array3 = new float[]
                                 {
                                     1.5f, 3, 1.5f, 2.5f, 2, 3, 2.5f, 1.5f, 1, 3.5f, 3, 1.5f, 2, 2, 1, 2.5f, 3.5f, 1, 3.5f,
                                     2.5f, 3.5f, 2, 3.5f, 2.5f, 2, 3.5f, 3.5f, 2, 1.5f, 3.5f, 1, 1.5f, 1.5f, 2.5f, 1, 2, 2.5f,
                                     3, 2.5f, 3, 2, 3, 3, 2, 1.5f, 1.5f, 1, 2, 2
                                 };
            byte num = 0;
            for (byte b = 0; b <= 6; b = (byte) (b + 1))
            {
                for (byte b2 = 0; b2 <= 6; b2 = (byte) (b2 + 1))
                {
                    if (GlobalFunction.ResearchMatch_SignCalculationFlag == 0)
                        mMaitri[b][b2] = array[num];
                    else if (GlobalFunction.ResearchMatch_SignCalculationFlag == 1)
                        mMaitri[b][b2] = array2[num];
                    else
                        mMaitri[b][b2] = array3[num];
                    num += 1;
                }
            }
        }

        /// <summary>
        /// Fills a 3×3 table from one of three nine-value sets chosen by the research sign index.
        /// [0][0] is 3.5, 2.5 or 2 depending on the set.
        /// </summary>
        private void FillGanaResearch(ref float[][] Category)
        {
            float[] array = new float[]
                                {
                                    3.5f, 3, 1.5f, 2, 1.5f, 1, 3.5f, 2, 2.5f
                                };
            float[] array2 = new float[]
                                 {
                                     2.5f, 3.5f, 2, 1.5f, 2, 1, 3, 1, 3
                                 };
            float[] array3 = new float[]
                                 {
                                     2, 3.5f, 2.5f, 1, 3, 1.5f, 1.5f, 2.5f, 2
                                 };
            byte b = 0;
            for (byte b2 = 0; b2 <= 2; b2 = (byte) (b2 + 1))
            {
                for (byte b3 = 0; b3 <= 2; b3 = (byte) (b3 + 1))
                {
                    if (GlobalFunction.ResearchMatch_SignCalculationFlag == 0)
                        Category[b2][b3] = array[b];
                    else if (GlobalFunction.ResearchMatch_SignCalculationFlag == 1)
                        Category[b2][b3] = array2[b];
                    else
                        Category[b2][b3] = array3[b];
                    b += 1;
                }
            }
        }

        /// <summary>
        /// Fills a 3×3 table in the same way. [1][1] reads element 4, which is 2, 1 or 3 depending
        /// on the set.
        /// </summary>
        private void FillNadiResearch(ref float[][] Category)
        {
            float[] array = new float[]
                                {
                                    1, 3, 1.5f, 2.5f, 2, 1, 3.5f, 1.5f, 2.5f
                                };
            float[] array2 = new float[]
                                 {
                                     3.5f, 2, 2.5f, 3, 1, 1.5f, 1, 1.5f, 2.5f
                                 };
            float[] array3 = new float[]
                                 {
                                     1.5f, 3.5f, 1.5f, 2.5f, 3, 3.5f, 1, 2, 1
                                 };
            byte b = 0;
            for (byte b2 = 0; b2 <= 2; b2 = (byte) (b2 + 1))
            {
                for (byte b3 = 0; b3 <= 2; b3 = (byte) (b3 + 1))
                {
                    if (GlobalFunction.ResearchMatch_SignCalculationFlag == 0)
                        Category[b2][b3] = array[b];
                    else if (GlobalFunction.ResearchMatch_SignCalculationFlag == 1)
                        Category[b2][b3] = array2[b];
                    else
                        Category[b2][b3] = array3[b];
                    b += 1;
                }
            }
        }

        /// <summary>
        /// Returns zero-based koot values, marks as text, per-koot grades and the total. With
        /// multiple research sign choices, the total is the rounded average across them.
        /// </summary>
        public void CallAshtakootChartCalc_Research(out short[] MaleArr, out short[] FemaleArr, out string[] Dosha,
            out string[] Melapak, out int[][] MelapakMultiple, out string pTotalMarks)
        {
            var num = 0f;
            MaleArr = new short[8];
            FemaleArr = new short[8];
            Dosha = new string[8];
            Melapak = new string[8];
            // Eight rows of six ints, one grade per weight for each koot. It stays all zeros when
            // the multiple-sign mode is off.
            MelapakMultiple = Enumerable.Range(0, 8).Select(d => new int[6]).ToArray();
            pTotalMarks = string.Empty;
            // Weights applied to each koot's marks before grading. One grade is produced per
            // weight, which is why every grade row has six slots.
            float[] array = new float[]
                                {
                                    1, 1.5f, 2, 2.5f, 3, 3.5f
                                };
            string[] array2 = null;
            short index = 0;
            // grades is written by the delegate in the loop below and then copied row by row into
            // MelapakMultiple.
            int[][] grades = Enumerable.Range(0, 8).Select(d => new int[6]).ToArray();
            try
            {
                // When ResearchMatchVarsFlag is 0, the ordinary single-pass calculation runs and
                // MelapakMultiple is left as all zeros.
                if (GlobalFunction.ResearchMatchVarsFlag == 0)
                {
                    // The single-pass path uses PrepareData, so the package type still decides
                    // between the fixed and the research matching routine.
                    PrepareData();
                    for (index = 0; index <= 7; index++)
                    {
                        MaleArr[index] = Convert.ToInt16(GlobalFunction.MaleSet.MaleArr[index] - 1);
                        FemaleArr[index] = Convert.ToInt16(GlobalFunction.MaleSet.FemaleArr[index] - 1);
                        Melapak[index] = GlobalFunction.MaleSet.Melapak[index].ToString(q.ahw(340681793));
                        Dosha[index] = GlobalFunction.MaleSet.Dosha[index];
                        num += GlobalFunction.MaleSet.Melapak[index];
                    }
                }
                else
                {
                    // Each comma-separated entry in the multiple-sign setting is one
                    // sign-calculation choice. Each entry is written into
                    // ResearchMatch_SignCalculationFlag before PrepareResearchData runs, so the
                    // tables and koot values come from that choice. The global keeps the last
                    // entry's value after the loop ends.
                    array2 = GlobalFunction.ResearchMatch_MultipleSignCalculationFlag.Split(new[] {','});
                    var num2 = new float[8];
                    for (var num3 = 0; num3 < array2.Length; num3++)
                    {
                        // Each entry must be integer text within byte range. Convert.ToByte throws
                        // on anything else, and the catch then leaves the outputs as far as they
                        // had been filled.
                        GlobalFunction.ResearchMatch_SignCalculationFlag = Convert.ToByte(array2[num3]);
                        PrepareResearchData();
                        for (index = 0; index <= 7; index++)
                        {
                            // num2 adds up each koot's marks across all sign choices. The total is
                            // divided by the number of choices further down to give the average.
                            num2[index] += GlobalFunction.MaleSet.Melapak[index];
                            array.ForEachWithIndex(delegate(float d, int i)
                                                       {
                                                           // Each weight in array is multiplied by the koot's
                                                           // marks and graded: 3 or more gives grade 1, 2 or
                                                           // more gives grade 2, anything lower gives grade 3.
                                                           // For example, marks 1.5 with weight 2 give 3.0,
                                                           // which is grade 1. Every pass of the outer loop
                                                           // overwrites the grade, so only the last sign choice
                                                           // is kept.
                                                           grades[index][i] =
                                                               d * GlobalFunction.MaleSet.Melapak[index] >= 3 ? 1 : d * GlobalFunction.MaleSet.Melapak[index] >= 2 ? 2 : 3;
                                                       });
                        }
                    }
                    // After the loop the arrays on MaleSet hold the last sign choice's results. So
                    // the koot values, per-koot marks and dosha labels describe that choice, while
                    // the total is averaged over all choices.
                    for (index = 0; index <= 7; index++)
                    {
                        MaleArr[index] = Convert.ToInt16(GlobalFunction.MaleSet.MaleArr[index] - 1);
                        FemaleArr[index] = Convert.ToInt16(GlobalFunction.MaleSet.FemaleArr[index] - 1);
                        Melapak[index] = GlobalFunction.MaleSet.Melapak[index].ToString(q.ahw(340681793));
                        Dosha[index] = GlobalFunction.MaleSet.Dosha[index];

                        num += num2[index];
                        // Select copies the grade row into a new array for the caller.
                        MelapakMultiple[index] = grades[index].Select(result => result).ToArray();
                    }
                    // The combined marks are averaged over the number of sign choices.
                    num /= array2.Length; //average marks
                    // For example, two choices with totals 20 and 21.3 average to 20.65. Adding
                    // 0.25 gives 20.9, doubling gives 41.8, flooring gives 41, and halving gives
                    // 20.5.
                    if (array2.Length > 1)
                        num = Convert.ToSingle(Math.Floor((num + 0.25)*2.0)/2.0); //round to nearest 0.5
                }
            }
            catch (Exception)
            {
            }
            // The total is rounded to two decimals and formatted after the try, so a total string
            // is produced even when a step failed.
            pTotalMarks = string.Format(q.ahw(340681351), Math.Round((double)num, 2));
        }
    }
}

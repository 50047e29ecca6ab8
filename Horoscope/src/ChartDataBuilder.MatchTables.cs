/*
 * Builds the per-couple and per-group tables that a match research report later reads from
 * GlobalState.ReportCache. BuildMatchTables walks the cached MatchRecords two rows at a time and
 * treats each pair of rows as one couple. For each row it rebuilds the person's input set from the
 * comma-separated SubDirDetail column and derives sign, nakshatra and chart values for 13 bodies,
 * storing them in slot 0 for a male row or slot 1 otherwise. After both rows of a couple are read,
 * it runs the Ashtakoot research calculation and files the scores by couple index and by group
 * index. It works through the shared ActiveSet, MaleSet and FemaleSet and the report cache,
 * overwriting them as it goes, and it sets IsArcEnabled only once every couple is done.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using DallaRa;
using Horoscope;

public sealed partial class ChartDataBuilder

{
    /// <summary>
    /// Expects rowCount to hold two rows per couple, so every per-couple table gets rowCount / 2
    /// entries, and groupCount rows for the per-group tables. sourceTable is only handed to
    /// CacheSecondTable; all rows below are read from GlobalState.ReportCache.MatchRecords.
    /// </summary>
    public void BuildMatchTables(int rowCount, int groupCount, DataTable sourceTable)
    
    {
        // Out buffers for CallAshtakootChartCalc_Research. They are replaced on every couple and
        // read only within that couple's pass.
        short[] ScoresFirst = null;
        short[] ScoresSecond = null;
        string[] OtherTexts = null;
        string TotalText = null;
        int[][] PointTable = null;

        // Per-person work arrays, one entry per body at indexes 0 to 12; the size 13 recurs in
        // every per-person array below.
        double[] CdLonDegs = new double[13];
        int PairIdx, Slot, Cd;
        byte[] CdRashi = new byte[13];
        byte[] CdNakshatra = new byte[13];
        // GroupIdx keeps the value from the last row read, so each couple is filed under the
        // SubGroupNo of its second row.
        int GroupIdx = 0, rvCase;
        Astronomy Astro;
        Matrimony Mn;
        // Acc receives each couple's score texts through its TextValues field and its target group
        // through SeriesIndex; its methods then do the per-group series and counts.
        MatchAccumulator Acc = new MatchAccumulator();

        // Runs before any table is allocated. The loop below reads MatchRecords, not sourceTable.
        CacheSecondTable(sourceTable);
        // Per-couple tables, whose first index is the couple number InPtrCnt. Tensor tables later
        // get [2][13] (sex slot, body), Matrix tables get [2] (sex slot). For example, rowCount 10
        // gives 5 couples.
        GlobalState.ReportCache.ArcTensorTwo = new int[rowCount / 2][][];
        GlobalState.ReportCache.ArcTensorThree = new int[rowCount / 2][][];
        GlobalState.ReportCache.ArcTensorFour = new int[rowCount / 2][][];
        GlobalState.ReportCache.ArcTensorFive = new int[rowCount / 2][][];
        GlobalState.ReportCache.ArcMatrixFive = new int[rowCount / 2][];
        // One group index per couple, written only when the couple has a group.
        GlobalState.ReportCache.ArcCodes = new int[rowCount / 2];
        GlobalState.ReportCache.ArcMatrixSix = new int[rowCount / 2][];
        GlobalState.ReportCache.ArcMatrixSeven = new int[rowCount / 2][];
        GlobalState.ReportCache.ArcMatrixEight = new int[rowCount / 2][];
        GlobalState.ReportCache.ArcMatrixNine = new int[rowCount / 2][];
        GlobalState.ReportCache.ArcMatrixTen = new int[rowCount / 2][];
        GlobalState.ReportCache.ArcMatrixEleven = new int[rowCount / 2][];
        GlobalState.ReportCache.ArcMatrixTwelve = new int[rowCount / 2][];
        GlobalState.ReportCache.ArcMatrixTwentyOne = new int[rowCount / 2][];
        GlobalState.ReportCache.ArcMatrixTwentyTwo = new int[rowCount / 2][];
        // Per-group score totals with 6 columns when ResearchMatchVarsFlag is 0 and 9 otherwise.
        // This method itself adds only to columns 0 to 5, and only in the PointTable branch.
        if (GlobalFunction.ResearchMatchVarsFlag == 0)
        {
            GlobalState.ReportCache.ArcMatrixThirteen = Enumerable.Range(0, groupCount).Select(n => new[] { 0, 0, 0, 0, 0, 0 }).ToArray();
            GlobalState.ReportCache.ArcMatrixFourteen = Enumerable.Range(0, groupCount).Select(n => new[] { 0, 0, 0, 0, 0, 0 }).ToArray();
            GlobalState.ReportCache.ArcMatrixFifteen = Enumerable.Range(0, groupCount).Select(n => new[] { 0, 0, 0, 0, 0, 0 }).ToArray();
            GlobalState.ReportCache.ArcMatrixSixteen = Enumerable.Range(0, groupCount).Select(n => new[] { 0, 0, 0, 0, 0, 0 }).ToArray();
            GlobalState.ReportCache.ArcMatrixSeventeen = Enumerable.Range(0, groupCount).Select(n => new[] { 0, 0, 0, 0, 0, 0 }).ToArray();
            GlobalState.ReportCache.ArcMatrixEighteen = Enumerable.Range(0, groupCount).Select(n => new[] { 0, 0, 0, 0, 0, 0 }).ToArray();
            GlobalState.ReportCache.ArcMatrixNineteen = Enumerable.Range(0, groupCount).Select(n => new[] { 0, 0, 0, 0, 0, 0 }).ToArray();
            GlobalState.ReportCache.ArcMatrixTwenty = Enumerable.Range(0, groupCount).Select(n => new[] { 0, 0, 0, 0, 0, 0 }).ToArray();
        }
        else
        {
            GlobalState.ReportCache.ArcMatrixThirteen = Enumerable.Range(0, groupCount).Select(n => new[] { 0, 0, 0, 0, 0, 0, 0, 0, 0 }).ToArray();
            GlobalState.ReportCache.ArcMatrixFourteen = Enumerable.Range(0, groupCount).Select(n => new[] { 0, 0, 0, 0, 0, 0, 0, 0, 0 }).ToArray();
            GlobalState.ReportCache.ArcMatrixFifteen = Enumerable.Range(0, groupCount).Select(n => new[] { 0, 0, 0, 0, 0, 0, 0, 0, 0 }).ToArray();
            GlobalState.ReportCache.ArcMatrixSixteen = Enumerable.Range(0, groupCount).Select(n => new[] { 0, 0, 0, 0, 0, 0, 0, 0, 0 }).ToArray();
            GlobalState.ReportCache.ArcMatrixSeventeen = Enumerable.Range(0, groupCount).Select(n => new[] { 0, 0, 0, 0, 0, 0, 0, 0, 0 }).ToArray();
            GlobalState.ReportCache.ArcMatrixEighteen = Enumerable.Range(0, groupCount).Select(n => new[] { 0, 0, 0, 0, 0, 0, 0, 0, 0 }).ToArray();
            GlobalState.ReportCache.ArcMatrixNineteen = Enumerable.Range(0, groupCount).Select(n => new[] { 0, 0, 0, 0, 0, 0, 0, 0, 0 }).ToArray();
            GlobalState.ReportCache.ArcMatrixTwenty = Enumerable.Range(0, groupCount).Select(n => new[] { 0, 0, 0, 0, 0, 0, 0, 0, 0 }).ToArray();
        }
        // Nine floats per group; this method writes only column 8, the running sum of total
        // scores.
        GlobalState.ReportCache.RenderImages = Enumerable.Range(0, groupCount).Select(n => new[] { 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f }).ToArray();

        // Two floats per couple: [0] the row's Pa_Pair value and [1] the couple's total score.
        GlobalState.ReportCache.RenderFloats = Enumerable.Range(0, rowCount / 2).Select(n => new[] { 0f, 0f }).ToArray();
        // SampleCounts counts couples per group and is sized by SubGroupNames.Count, not groupCount.
        // Group indexes must stay below that count.
        GlobalState.ReportCache.SampleCounts = new int[GlobalState.ReportCache.SubGroupNames.Count];

        // Both sex slots are allocated for every couple, even if only one gets filled.
        for (PairIdx = 0; PairIdx < rowCount / 2; PairIdx++)
        {
            GlobalState.ReportCache.ArcTensorTwo[PairIdx] = new int[2][];
            GlobalState.ReportCache.ArcTensorThree[PairIdx] = new int[2][];
            GlobalState.ReportCache.ArcTensorFour[PairIdx] = new int[2][];
            GlobalState.ReportCache.ArcTensorFive[PairIdx] = new int[2][];
            GlobalState.ReportCache.ArcMatrixFive[PairIdx] = new int[2];
            GlobalState.ReportCache.ArcMatrixSix[PairIdx] = new int[2];
            GlobalState.ReportCache.ArcMatrixSeven[PairIdx] = new int[2];
            GlobalState.ReportCache.ArcMatrixEight[PairIdx] = new int[2];
            GlobalState.ReportCache.ArcMatrixNine[PairIdx] = new int[2];
            GlobalState.ReportCache.ArcMatrixTen[PairIdx] = new int[2];
            GlobalState.ReportCache.ArcMatrixEleven[PairIdx] = new int[2];
            GlobalState.ReportCache.ArcMatrixTwelve[PairIdx] = new int[2];
            GlobalState.ReportCache.ArcMatrixTwentyOne[PairIdx] = new int[2];
            GlobalState.ReportCache.ArcMatrixTwentyTwo[PairIdx] = new int[2];

            for (Slot = 0; Slot < 2; Slot++)
            {
                GlobalState.ReportCache.ArcTensorTwo[PairIdx][Slot] = new int[13];
                GlobalState.ReportCache.ArcTensorThree[PairIdx][Slot] = new int[13];
                GlobalState.ReportCache.ArcTensorFour[PairIdx][Slot] = new int[13];
                GlobalState.ReportCache.ArcTensorFive[PairIdx][Slot] = new int[13];
            }
        }
        // KCnt is the row cursor and InPtrCnt the couple index. KCnt advances by 2 per couple and
        // InPtrCnt by 1, so KCnt equals 2 * InPtrCnt at the start of each couple.
        int KCnt = 0;
        byte[] CdNavNumMale = new byte[13];
        byte[] CdNavNumFemale = new byte[13];
        int InPtrCnt = 0;

        // Cleared before the loop, so each stays null until the first row of that sex is read.
        GlobalFunction.MaleSet = null;
        GlobalFunction.FemaleSet = null;
        GlobalFunction.ActiveSet = null;

        Mn = new Matrimony();
        GroupIdx = 0;
        // 26 scale steps from 1 to 3.5 in steps of 0.1.
        GlobalState.ReportCache.RenderScales = new float[] { 1, 1.1f, 1.2f, 1.3f, 1.4f, 1.5f, 1.6f, 1.7f, 1.8f, 1.9f, 2, 2.1f, 2.2f, 2.3f, 2.4f, 2.5f, 2.6f, 2.7f, 2.8f, 2.9f, 3, 3.1f, 3.2f, 3.3f, 3.4f, 3.5f };
        byte[] CdSubNavynzMale = new byte[13];
        byte[] CdSubNavynzFemale = new byte[13];
        // Lookup values handed one at a time to Acc's CountMatchOfSlot methods. RAJU, PAIR, VARNA,
        // SNEH1, YONIPAIR, YAN, BHAKOOT and RASI feed the ...First methods when
        // ResearchMatchVarsFlag is 0; the other eight feed the ...Second methods.
        float[] ResearchRAJUPoints = new float[] { 0.0f, 0.5f, 1f, 3.0f, 4.0f, 5.0f };//points
        float[] ResearchASHWINI_Points = new float[] { 1.0f, 1.5f, 2f, 2.5f, 3f, 3.5f };//points
        float[] ResearchSNEH_Points = new float[] { 1.0f, 1.5f, 2f, 2.5f, 3f, 3.5f };
        float[] ResearchSNEH1_Points = new float[] { 0.0f, 1.5f, 3f };
        float[] ResearchMANSIK_Points = new float[] { 1.0f, 1.5f, 2f, 2.5f, 3f, 3.5f };
        float[] ResearchDEV_Points = new float[] { 1.0f, 1.5f, 2f, 2.5f, 3f, 3.5f };
        float[] ResearchPAIR_Points = new float[] { 0.0f, 1f };
        float[] ResearchVARNA_Points = new float[] { 0.0f, 0.5f, 1f, 2.0f };
        float[] ResearchMAGFAKT_Points = new float[] { 1.0f, 1.5f, 2f, 2.5f, 3f, 3.5f };
        float[] ResearchYONIPAIR_Points = new float[] { 0.0f, 1f, 2f, 3f, 4f };
        float[] ResearchBHAKALINSE_Points = new float[] { 1.0f, 1.5f, 2f, 2.5f, 3f, 3.5f };
        float[] ResearchYAN_Points = new float[] { 0f, 1f, 5f, 6f };
        float[] ResearchBHAKOOT_Points = new float[] { 0.0f, 6f, 7f };
        float[] ResearchTARA_Points = new float[] { 1.0f, 1.5f, 2f, 2.5f, 3f, 3.5f };
        float[] ResearchRASI_Points = new float[] { 0.0f, 8f };
        float[] ResearchSTREEDOORCHE_Points = new float[] { 1.0f, 1.5f, 2f, 2.5f, 3f, 3.5f };

        // When the multiple-sign flag holds more than one entry, the SNEH values become a copy of
        // the 26 render scales.
        if (GlobalFunction.ResearchMatch_MultipleSignCalculationFlag.Length > 1)
            ResearchSNEH_Points = GlobalState.ReportCache.RenderScales.Select(x => x).ToArray();


        // One pass per couple; the inner loop consumes exactly two rows.
        while (KCnt < rowCount)
        {
            // Row order within a couple does not matter for the per-person tables, because the sex
            // field, not rvCase, picks the slot.
            for (rvCase = 0; rvCase < 2; rvCase++)
            {
                // Fields used: 0 sex, 1 date, 2 time, 6 latitude, 7 longitude, 8 zone, 9
                // time-correction code; fields 3 to 5 are not read here. A row with fewer than 10
                // fields throws IndexOutOfRangeException.
                string[] DataArr = GlobalState.ReportCache.MatchRecords.Rows[KCnt]["SubDirDetail"].ToString().Split(',');
                // SubGroupNo is 1-based. A value of 0 gives -1, which later makes the couple skip
                // all scoring.
                GroupIdx = (int)((Convert.ToInt32(GlobalState.ReportCache.MatchRecords.Rows[KCnt]["SubGroupNo"])) - 1);
                SetClass SetIn = new SetClass();
                DtType BirthDate = new DtType();

                BirthDate.StrToDtType(DataArr[1]);
                SetIn.DOB = BirthDate;

                TmType BirthTime = new TmType();
                BirthTime.StrToTmType(DataArr[2]);
                SetIn.TOB = BirthTime;
                LatLongType LatitudeVal = new LatLongType();
                LatitudeVal.StrToLatLongType(DataArr[6]);
                SetIn.Latitude = LatitudeVal;
                LatLongType LongitudeVal = new LatLongType();
                LongitudeVal.StrToLatLongType(DataArr[7]);
                SetIn.Longitude = LongitudeVal;
                LatLongType ZoneVal = new LatLongType();
                ZoneVal.StrToLatLongType(DataArr[8]);
                SetIn.Zone = ZoneVal;
                SetIn.TCorString = DataArr[9];
                // Convert.ToChar(string) throws FormatException unless field 9 is exactly one
                // character long.
                SetIn.TCor = GlobalFunction.GetTCorValFromIndex(GlobalFunction.GetTCorListIndex(Convert.ToChar(SetIn.TCorString)));
                // Set before SetAstroData and ShowChart, which take no set argument.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = SetIn;
                // Sex 0 selects the male slot; any other value selects the female slot.
                GlobalFunction.ActiveSet.Sex = Convert.ToByte(DataArr[0]);
                Astro = new Astronomy();
                Astro.SetAstroData();
                // Longitudes come from the row's stored PlanetDegree and HelioDegree columns,
                // picked by DegreeMode, rather than from Astro.
                CdLonDegs = ParseDegreeValues(GlobalState.ReportCache.DegreeMode, GlobalState.ReportCache.MatchRecords.Rows[KCnt]["PlanetDegree"].ToString(), GlobalState.ReportCache.MatchRecords.Rows[KCnt]["HelioDegree"].ToString());

                for (Cd = 0; Cd < 13; Cd++)
                {
                    // 30 degrees per sign and 40/3 degrees per nakshatra, both 0-based. For
                    // example, 100 degrees gives sign floor(3.33) = 3 and nakshatra floor(7.5) =
                    // 7.
                    CdRashi[Cd] = (byte)Math.Floor(CdLonDegs[Cd] / 30);
                    CdNakshatra[Cd] = (byte)Math.Floor(((CdLonDegs[Cd] * 3 / 40)));
                }
                // Copies, so later edits to the work arrays on the next row do not reach
                // ActiveSet.
                GlobalFunction.ActiveSet.PlanetDegree = CdLonDegs.Select(x => (x)).ToArray();        //Actual Degrees
                GlobalFunction.ActiveSet.Rasi = CdRashi.Select(x => (x)).ToArray();
                GlobalFunction.ActiveSet.Nakshatra = CdNakshatra.Select(x => (x)).ToArray();

                byte[] BokNavamsa = new byte[13];
                byte[] CdTableRasi = new byte[13];
                byte[] CdTableNakshatra = new byte[13];
                VarshPhal IJunk = new VarshPhal();
                DallaRa.LeoChart TCPC = new DallaRa.LeoChart();

                BokNavamsa = GlobalFunction.ActiveSet.Rasi;
                // The first out array replaces BokNavamsa and becomes the Rasi stored for the
                // person, so ChartType decides which signs are recorded. The other outs and IJunk
                // are not used later in this method.
                TCPC.ShowChart(GlobalState.ReportCache.ChartType, out BokNavamsa, out CdTableRasi, out CdTableNakshatra, ref IJunk);
                if (GlobalFunction.ActiveSet.Sex == 0)  //wanted some kind of processing order, so if male, copy to first row of 2x13 arrays
                {
                    GlobalFunction.MaleSet = new SetClass();
                    // Takes inputs and calculations from ActiveSet, then replaces Rasi with the
                    // chart output.
                    GlobalFunction.MaleSet.CopyInputVars(ref GlobalFunction.ActiveSet);
                    GlobalFunction.MaleSet.CopyCalculations(ref GlobalFunction.ActiveSet);
                    GlobalFunction.MaleSet.Rasi = BokNavamsa.Select(x => x).ToArray();
                    // Body 0 is the reference, so its relative position is fixed at 1.
                    CdNavNumMale[0] = 1;
                    GlobalState.ReportCache.ArcTensorTwo[InPtrCnt][0][0] = 1;
                    GlobalState.ReportCache.ArcTensorThree[InPtrCnt][0][0] = GlobalFunction.MaleSet.Rasi[0];
                    GlobalState.ReportCache.ArcTensorFour[InPtrCnt][0][0] = GlobalFunction.MaleSet.Nakshatra[0];
                    // Nakshatra number (1-based) plus floor(sign number * 3 / 4) using integer
                    // division. For example, 100 degrees gives (7 + 1) + floor(4 * 3 / 4) = 8 + 3
                    // = 11. For degrees below 360 the sum stays at or below 36.
                    GlobalState.ReportCache.ArcTensorFive[InPtrCnt][0][0] = Convert.ToByte((byte)(Math.Floor(GlobalFunction.MaleSet.PlanetDegree[0] * 3 / 40) + 1) + Convert.ToByte(Math.Floor((double)((Convert.ToInt32(Math.Floor(GlobalFunction.MaleSet.PlanetDegree[0] / 30) + 1) * 3) / 4))));
                    for (Slot = 1; Slot <= 12; Slot++)
                    {
                        // Each body's sign counted relative to body 0's sign through
                        // ModuloOneBased with 12 signs.
                        CdNavNumMale[Slot] = (byte)CalculationHelpers.ModuloOneBased(GlobalFunction.MaleSet.Rasi[Slot] - GlobalFunction.MaleSet.Rasi[0], 12);
                        GlobalState.ReportCache.ArcTensorTwo[InPtrCnt][0][Slot] = CdNavNumMale[Slot];
                        GlobalState.ReportCache.ArcTensorThree[InPtrCnt][0][Slot] = GlobalFunction.MaleSet.Rasi[Slot];
                        GlobalState.ReportCache.ArcTensorFour[InPtrCnt][0][Slot] = GlobalFunction.MaleSet.Nakshatra[Slot];
                        GlobalState.ReportCache.ArcTensorFive[InPtrCnt][0][Slot] = Convert.ToByte((byte)(Math.Floor(GlobalFunction.MaleSet.PlanetDegree[Slot] * 3 / 40) + 1) + Convert.ToByte(Math.Floor((double)((Convert.ToInt32(Math.Floor(GlobalFunction.MaleSet.PlanetDegree[Slot] / 30) + 1) * 3) / 4))));
                    }
                    // Flag 1 when body 3's relative position is 1, 4, 7, 8 or 12, and 0 otherwise.
                    // ArcMatrixTwentyTwo keeps the raw position.
                    if (CdNavNumMale[3] == 1 || CdNavNumMale[3] == 4 || CdNavNumMale[3] == 7 || CdNavNumMale[3] == 8 || CdNavNumMale[3] == 12) { GlobalState.ReportCache.ArcMatrixTwentyOne[InPtrCnt][0] = 1; } else { GlobalState.ReportCache.ArcMatrixTwentyOne[InPtrCnt][0] = 0; }
                    GlobalState.ReportCache.ArcMatrixTwentyTwo[InPtrCnt][0] = CdNavNumMale[3];
                }
                else
                {
                    // Same steps as the male branch, written to slot 1. A couple whose two rows
                    // share a sex leaves the other slot at zero.
                    GlobalFunction.FemaleSet = new SetClass();
                    GlobalFunction.FemaleSet.CopyInputVars(ref GlobalFunction.ActiveSet);
                    GlobalFunction.FemaleSet.CopyCalculations(ref GlobalFunction.ActiveSet);
                    GlobalFunction.FemaleSet.Rasi = BokNavamsa.Select(x => x).ToArray();
                    CdNavNumFemale[0] = 1;
                    GlobalState.ReportCache.ArcTensorTwo[InPtrCnt][1][0] = 1;
                    GlobalState.ReportCache.ArcTensorThree[InPtrCnt][1][0] = GlobalFunction.FemaleSet.Rasi[0];
                    GlobalState.ReportCache.ArcTensorFour[InPtrCnt][1][0] = GlobalFunction.FemaleSet.Nakshatra[0];
                    GlobalState.ReportCache.ArcTensorFive[InPtrCnt][1][0] = Convert.ToByte((byte)(Math.Floor(GlobalFunction.FemaleSet.PlanetDegree[0] * 3 / 40) + 1) + Convert.ToByte(Math.Floor((double)((Convert.ToInt32(Math.Floor(GlobalFunction.FemaleSet.PlanetDegree[0] / 30) + 1) * 3) / 4))));
                    for (Slot = 1; Slot <= 12; Slot++)
                    {
                        CdNavNumFemale[Slot] = (byte)CalculationHelpers.ModuloOneBased(GlobalFunction.FemaleSet.Rasi[Slot] - GlobalFunction.FemaleSet.Rasi[0], 12);
                        GlobalState.ReportCache.ArcTensorTwo[InPtrCnt][1][Slot] = CdNavNumFemale[Slot];
                        GlobalState.ReportCache.ArcTensorThree[InPtrCnt][1][Slot] = GlobalFunction.FemaleSet.Rasi[Slot];
                        GlobalState.ReportCache.ArcTensorFour[InPtrCnt][1][Slot] = GlobalFunction.FemaleSet.Nakshatra[Slot];
                        GlobalState.ReportCache.ArcTensorFive[InPtrCnt][1][Slot] = Convert.ToByte((byte)(Math.Floor(GlobalFunction.FemaleSet.PlanetDegree[Slot] * 3 / 40) + 1) + Convert.ToByte(Math.Floor((double)((Convert.ToInt32(Math.Floor(GlobalFunction.FemaleSet.PlanetDegree[Slot] / 30) + 1) * 3) / 4))));
                    }
                    // Same test on body 3 as in the male branch, stored for slot 1.
                    if (CdNavNumFemale[3] == 1 || CdNavNumFemale[3] == 4 || CdNavNumFemale[3] == 7 || CdNavNumFemale[3] == 8 || CdNavNumFemale[3] == 12) { GlobalState.ReportCache.ArcMatrixTwentyOne[InPtrCnt][1] = 1; } else { GlobalState.ReportCache.ArcMatrixTwentyOne[InPtrCnt][1] = 0; }
                    GlobalState.ReportCache.ArcMatrixTwentyTwo[InPtrCnt][1] = CdNavNumFemale[3];
                }
                // Advances once per row, so after the inner loop KCnt points at the next couple's
                // first row.
                KCnt++;
            }
            // Called once per couple, after both rows have set MaleSet and FemaleSet. None of the
            // couple's data is passed as arguments.
            Mn.CallAshtakootChartCalc_Research(out ScoresFirst, out ScoresSecond, out OtherTexts, out Acc.TextValues, out PointTable, out TotalText);
            // Set before AddToSeries and the CountMatchOf calls so they act on this couple's
            // group.
            Acc.SeriesIndex = GroupIdx;
            // A negative GroupIdx skips all scoring, but InPtrCnt still advances. That couple's
            // score entries stay zero while its tensor rows stay filled.
            if (GroupIdx >= 0)
            {
                GlobalState.ReportCache.SampleCounts[GroupIdx]++;
                GlobalState.ReportCache.ArcCodes[InPtrCnt] = (byte)GroupIdx;
                // Score index mapping: 0 to Five, 1 to Six, 2 to Seven (+1), 3 to Eight, 4 to Ten
                // (+1), 5 to Nine, 6 to Eleven, 7 to Twelve. For example, a score of 0 at index 2
                // is stored as 1. Convert.ToByte throws outside 0 to 255, while the (byte) casts
                // wrap instead.
                GlobalState.ReportCache.ArcMatrixFive[InPtrCnt][0] = (byte)ScoresFirst[0];
                GlobalState.ReportCache.ArcMatrixFive[InPtrCnt][1] = (byte)ScoresSecond[0];
                GlobalState.ReportCache.ArcMatrixSix[InPtrCnt][0] = (byte)ScoresFirst[1];
                GlobalState.ReportCache.ArcMatrixSix[InPtrCnt][1] = (byte)ScoresSecond[1];
                GlobalState.ReportCache.ArcMatrixSeven[InPtrCnt][0] = Convert.ToByte(ScoresFirst[2] + 1);
                GlobalState.ReportCache.ArcMatrixSeven[InPtrCnt][1] = Convert.ToByte(ScoresSecond[2] + 1);
                GlobalState.ReportCache.ArcMatrixEight[InPtrCnt][0] = (byte)ScoresFirst[3];
                GlobalState.ReportCache.ArcMatrixEight[InPtrCnt][1] = (byte)ScoresSecond[3];
                GlobalState.ReportCache.ArcMatrixTen[InPtrCnt][0] = Convert.ToByte(ScoresFirst[4] + 1);
                GlobalState.ReportCache.ArcMatrixTen[InPtrCnt][1] = Convert.ToByte(ScoresSecond[4] + 1);
                GlobalState.ReportCache.ArcMatrixNine[InPtrCnt][0] = (byte)ScoresFirst[5];
                GlobalState.ReportCache.ArcMatrixNine[InPtrCnt][1] = (byte)ScoresSecond[5];
                GlobalState.ReportCache.ArcMatrixEleven[InPtrCnt][0] = (byte)ScoresFirst[6];
                GlobalState.ReportCache.ArcMatrixEleven[InPtrCnt][1] = (byte)ScoresSecond[6];
                GlobalState.ReportCache.ArcMatrixTwelve[InPtrCnt][0] = (byte)ScoresFirst[7];
                GlobalState.ReportCache.ArcMatrixTwelve[InPtrCnt][1] = (byte)ScoresSecond[7];

                ArrayHelpers.ForEach(Acc.TextValues, Acc.AddToSeries);
                // TotalText is parsed with the current culture and summed per group.
                GlobalState.ReportCache.RenderImages[GroupIdx][8] += Convert.ToSingle(TotalText);
                // KCnt - 2 is the couple's first row, because KCnt has already moved past both
                // rows.
                GlobalState.ReportCache.RenderFloats[InPtrCnt][0] = Convert.ToInt32(GlobalState.ReportCache.MatchRecords.Rows[KCnt - 2]["Pa_Pair"]);
                GlobalState.ReportCache.RenderFloats[InPtrCnt][1] = Convert.ToSingle(TotalText);

                // Three branches: flag 0 counts with the first point set; otherwise a multi-entry
                // sign flag sums PointTable, and a single-entry flag counts with the second point
                // set.
                if (GlobalFunction.ResearchMatchVarsFlag == 0)
                {
                    ArrayHelpers.ForEach(ResearchPAIR_Points, Acc.CountMatchOfSlot0First);
                    ArrayHelpers.ForEach(ResearchVARNA_Points, Acc.CountMatchOfSlot1First);
                    ArrayHelpers.ForEach(ResearchSNEH1_Points, Acc.CountMatchOfSlot2First);
                    ArrayHelpers.ForEach(ResearchYONIPAIR_Points, Acc.CountMatchOfSlot3First);
                    ArrayHelpers.ForEach(ResearchRAJUPoints, Acc.CountMatchOfSlot4First);
                    ArrayHelpers.ForEach(ResearchYAN_Points, Acc.CountMatchOfSlot5First);
                    ArrayHelpers.ForEach(ResearchBHAKOOT_Points, Acc.CountMatchOfSlot6First);
                    ArrayHelpers.ForEach(ResearchRASI_Points, Acc.CountMatchOfSlot7First);
                }
                else
                    if (GlobalFunction.ResearchMatch_MultipleSignCalculationFlag.Length > 1)
                    for (int mm = 0; mm < 6; mm++)
                    {
                        // PointTable rows 0 to 7 go to Thirteen, Fourteen, Nineteen, Fifteen,
                        // Seventeen, Sixteen, Eighteen and Twenty in that order, not in name
                        // order. Only the first six columns are summed.
                        GlobalState.ReportCache.ArcMatrixThirteen[GroupIdx][mm] += PointTable[0][mm];
                        GlobalState.ReportCache.ArcMatrixFourteen[GroupIdx][mm] += PointTable[1][mm];
                        GlobalState.ReportCache.ArcMatrixNineteen[GroupIdx][mm] += PointTable[2][mm];
                        GlobalState.ReportCache.ArcMatrixFifteen[GroupIdx][mm] += PointTable[3][mm];
                        GlobalState.ReportCache.ArcMatrixSeventeen[GroupIdx][mm] += PointTable[4][mm];
                        GlobalState.ReportCache.ArcMatrixSixteen[GroupIdx][mm] += PointTable[5][mm];
                        GlobalState.ReportCache.ArcMatrixEighteen[GroupIdx][mm] += PointTable[6][mm];
                        GlobalState.ReportCache.ArcMatrixTwenty[GroupIdx][mm] += PointTable[7][mm];
                    }
                else
                {
                    // Pairs each second-set point array with one slot's ...Second counting method,
                    // slot 0 to 7 in order.
                    ArrayHelpers.ForEach(ResearchMAGFAKT_Points, Acc.CountMatchOfSlot0Second);
                    ArrayHelpers.ForEach(ResearchBHAKALINSE_Points, Acc.CountMatchOfSlot1Second);
                    ArrayHelpers.ForEach(ResearchDEV_Points, Acc.CountMatchOfSlot2Second);
                    ArrayHelpers.ForEach(ResearchTARA_Points, Acc.CountMatchOfSlot3Second);
                    ArrayHelpers.ForEach(ResearchASHWINI_Points, Acc.CountMatchOfSlot4Second);
                    ArrayHelpers.ForEach(ResearchSTREEDOORCHE_Points, Acc.CountMatchOfSlot5Second);
                    ArrayHelpers.ForEach(ResearchMANSIK_Points, Acc.CountMatchOfSlot6Second);
                    ArrayHelpers.ForEach(ResearchSNEH_Points, Acc.CountMatchOfSlot7Second);
                }
            }
            // Advances once per couple, whether or not the couple was scored.
            InPtrCnt++;
        }
        // Set only after every couple is filed. ActiveSet is cleared, while MaleSet and FemaleSet
        // keep the last couple's sets.
        GlobalState.ReportCache.IsArcEnabled = true;
        GlobalFunction.ActiveSet = null;
    }
}

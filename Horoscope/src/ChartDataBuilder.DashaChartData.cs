/*
 * Builds the dasa research tables for a report. It first replaces every array in
 * GlobalState.ReportCache with a freshly sized one: b for per-record data, e for per-entry data,
 * and 10 for the arrays indexed by a dasa lord. It then walks the b rows of ResearchRecords. Each
 * row's comma-separated SubDirDetail is turned into birth settings, which feed DashasResearch to
 * get three lord indices at the event date or today's date. Those indices are stored per record
 * and tallied into one-, two- and three-level counts. Last, all Show flags are cleared and a fixed
 * series of sorting and accumulation steps runs over the filled cache.
 */
using System;
using System.Collections.Generic;
using DallaRa;
using System.Data;
using System.Linq;
using Horoscope;

#pragma warning disable CS0219 // Variable is assigned but its value is never used
#pragma warning disable CS0168 // Variable is declared but never used

public sealed partial class ChartDataBuilder
{
    /// <summary>
    /// Builds the per-chart research tables for b rows of ResearchRecords and e entries of the
    /// transit, natal and progressed tables. Every row index from 0 to b-1 must exist in
    /// ResearchRecords, and each SubDirDetail must split on commas into at least ten fields, or the
    /// loop throws.
    /// </summary>
    public void BuildChartData2(int b, int e, DataTable p)
    {
        CacheFirstTable(p);
        // Each assignment drops whatever the cache held from an earlier run, so nothing from a
        // previous report survives into this one.
        GlobalState.ReportCache.AspectMatrixOne = new int[b][];
        GlobalState.ReportCache.AspectMatrixTwo = new int[b][];
        GlobalState.ReportCache.AspectMatrixThree = new int[b][];
        GlobalState.ReportCache.RecordDasaLords = new byte[b][];
        // Sized 10 and indexed by dasaDetails[1] in the record loop, so every lord value returned
        // there must be below 10 or the increment throws.
        GlobalState.ReportCache.SignIndexList = new int[10];
        GlobalState.ReportCache.SignDegrees = new double[b];
        GlobalState.ReportCache.HouseMatrixOne = new int[b][];
        // Only the 10 outer slots exist at this point; the rows stay null until the first record
        // pass maps them through MapRow.
        GlobalState.ReportCache.AspectMatrixFour = new int[10][];
        GlobalState.ReportCache.AspectWeights = new double[b];
        GlobalState.ReportCache.AspectMatrixFive = new int[b][];
        // Like AspectMatrixFour, this has 10 null outer slots until the first record pass fills
        // them through MapTable, giving the three levels that the loop increments.
        GlobalState.ReportCache.AspectTensor = new int[10][][];
        GlobalState.ReportCache.AspectFactors = new double[b];
        GlobalState.ReportCache.AspectMatrixSix = new int[b][];
        GlobalState.ReportCache.LocalizedStrings = new Dictionary<string, string>[b];
        GlobalState.ReportCache.TransitDegrees = new double[e][];
        GlobalState.ReportCache.TransitSpeeds = new double[e][];
        GlobalState.ReportCache.TransitLatitudes = new double[e][];
        GlobalState.ReportCache.TransitTensorOne = new double[e][][];
        GlobalState.ReportCache.TransitTensorTwo = new double[e][][];
        GlobalState.ReportCache.TransitTensorThree = new double[e][][][];
        GlobalState.ReportCache.NatalWeights = new double[e];
        GlobalState.ReportCache.NatalSpeeds = new double[e];
        GlobalState.ReportCache.NatalDistances = new double[e];
        GlobalState.ReportCache.NatalOffsets = new double[e];
        GlobalState.ReportCache.NatalRatios = new double[e];
        GlobalState.ReportCache.NatalMatrix = new double[e][];
        GlobalState.ReportCache.HouseIndexList = new int[b];
        GlobalState.ReportCache.HouseMatrixTwo = new int[b][];
        GlobalState.ReportCache.HouseOffsets = new int[b];
        GlobalState.ReportCache.HouseRulers = new int[b];
        GlobalState.ReportCache.HouseMatrixThree = new int[b][];
        GlobalState.ReportCache.HouseSignList = new int[b];
        GlobalState.ReportCache.AspectOrbs = new int[b];
        GlobalState.ReportCache.HouseMatrixFour = new int[b][];
        GlobalState.ReportCache.AspectIndexes = new int[b];
        GlobalState.ReportCache.NatalTensorOne = new double[e][][][];
        GlobalState.ReportCache.NatalTensorTwo = new double[e][][][];
        GlobalState.ReportCache.NatalTensorThree = new double[e][][][];
        GlobalState.ReportCache.NatalTensorFour = new double[e][][][];
        GlobalState.ReportCache.NatalTensorFive = new double[e][][][];
        GlobalState.ReportCache.NatalTensorNine = new double[e][][][];
        GlobalState.ReportCache.NatalTensorTen = new double[e][][][];
        GlobalState.ReportCache.NatalTensorEleven = new double[e][][][];
        GlobalState.ReportCache.NatalTensorSeven = new double[e][][][];
        GlobalState.ReportCache.NatalTensorEight = new double[e][][][];
        GlobalState.ReportCache.NatalTensorTwelve = new double[e][][][];
        GlobalState.ReportCache.NatalTensorSix = new double[e][][][];
        GlobalState.ReportCache.NatalTensorThirteen = new double[e][][][];
        GlobalState.ReportCache.ProgressedMatrixOne = new double[e][][];
        GlobalState.ReportCache.ProgressedMatrixTwo = new double[e][][];
        GlobalState.ReportCache.ProgressedMatrixThree = new double[e][][];
        GlobalState.ReportCache.ProgressedMatrixFour = new double[e][][];
        GlobalState.ReportCache.ProgressedMatrixFive = new double[e][][];
        GlobalState.ReportCache.ProgressedMatrixNine = new double[e][][];
        GlobalState.ReportCache.ProgressedMatrixTen = new double[e][][];
        GlobalState.ReportCache.ProgressedMatrixEleven = new double[e][][];
        GlobalState.ReportCache.ProgressedMatrixSeven = new double[e][][];
        GlobalState.ReportCache.ProgressedMatrixEight = new double[e][][];
        GlobalState.ReportCache.ProgressedMatrixTwelve = new double[e][][];
        GlobalState.ReportCache.ProgressedMatrixSix = new double[e][][];
        GlobalState.ReportCache.ProgressedMatrixThirteen = new double[e][][];
        GlobalState.ReportCache.SolarMatrixOne = new double[e][][];
        // A fixed table of nine entries, each a comma-separated list of numbers.
        GlobalState.ReportCache.AspectOffsets = new string[]
        {
            "7",
            "7",
            "4,7,8",
            "7",
            "5,7,9",
            "7",
            "3,7,10",
            "",
            "",
        };
        // Every entry gets 3 groups of 9 doubles, all starting at zero; for e = 2 that is 2 × 3 ×
        // 9 = 54 values.
        for (int chartIndex = 0; chartIndex < e; chartIndex++)
        {
            GlobalState.ReportCache.SolarMatrixOne[chartIndex] = new double[3][];
            for (int group = 0; group < 3; group++)
            {
                GlobalState.ReportCache.SolarMatrixOne[chartIndex][group] = new double[9];
            }
        }
        // Runs after the top-level arrays above are assigned, so it works on these new outer
        // arrays rather than on the previous run's.
        AllocateJaggedArrays();
        // Holds the parsed degree values for each record; in this loop only element 2 of each row
        // is read, as the Moon degree for the dasa calculation.
        double[][] degrees = new double[b][];
        for (int row = 0; row < b; row++)
        {
            string detail = GlobalState.ReportCache.ResearchRecords.Rows[row]["SubDirDetail"].ToString();
            string[] parts = detail.Split(',');
            // The two degree columns are read through DegreeMode, so the layout of degrees[row]
            // depends on that mode.
            degrees[row] = ParseDegreeValues(GlobalState.ReportCache.DegreeMode, GlobalState.ReportCache.ResearchRecords.Rows[row]["PlanetDegree"].ToString(), GlobalState.ReportCache.ResearchRecords.Rows[row]["HelioDegree"].ToString());
            // A new Astronomy and SetClass for each record keeps one chart's birth data from
            // leaking into the next.
            var astronomy = new Astronomy();
            var settings = new SetClass();
            DtType date;
            TmType time;
            LatLongType latitude;
            LatLongType longitude;
            LatLongType zone;
            double birthDays;
            string today;
            byte[] dasaDetails;
            double moonDegree, currentDays;
            date = new DtType();
            // Fields 1 and 2 of SubDirDetail are the birth date and time, and fields 6, 7 and 8
            // are latitude, longitude and zone; fields 0, 3, 4 and 5 are not read here.
            date.StrToDtType(parts[1]);
            settings.DOB = date;
            time = new TmType();
            time.StrToTmType(parts[2]);
            settings.TOB = time;
            latitude = new LatLongType();
            latitude.StrToLatLongType(parts[6]);
            settings.Latitude = latitude;
            longitude = new LatLongType();
            longitude.StrToLatLongType(parts[7]);
            settings.Longitude = longitude;
            zone = new LatLongType();
            zone.StrToLatLongType(parts[8]);
            settings.Zone = zone;

            settings.TCorString = parts[9];
            // Convert.ToChar on a string throws unless the string is exactly one character long,
            // so field 9 must be a single character.
            settings.TCor = GlobalFunction.GetTCorValFromIndex(GlobalFunction.GetTCorListIndex(Convert.ToChar(settings.TCorString)));
            GlobalFunction.ActiveSet = null;
            // The record's settings become the active set before either day count is computed.
            // They are cleared again after the lords are tallied, so ActiveSet is null between
            // records and after the loop.
            GlobalFunction.ActiveSet = settings;
            // The birth moment is expressed as a day count so that it can be compared with
            // currentDays, the day count of the target date.
            birthDays = astronomy.Days(date, time);
            date = new DtType();
            today = DateTime.Now.ToString("dd/MM/yyyy");
            // In column mode with a EventColumnName column named, the periods are taken at the date
            // stored in that column. Otherwise today's date is used, so results change with the
            // day the report is run.
            if (GlobalState.ReportCache.ReportMode == ReportModeType.Column && GlobalState.ReportCache.EventColumnName != "")
            {
                // The event column's text must be in a form StrToDtType accepts, the same as the
                // date field in SubDirDetail.
                date.StrToDtType(GlobalState.ReportCache.ResearchRecords.Rows[row][GlobalState.ReportCache.EventColumnName].ToString());
            }
            else
            {
                date.StrToDtType(today);
            }
            time = new TmType();
            // The target moment is always noon on the chosen date, so the time of day when the
            // report runs does not move the result.
            time.StrToTmType("12:00:00");
            // The mapping runs once, on the first record, before any increment; when b is 0 the
            // loop body never runs and the 10 slots stay null.
            if (row == 0)
            {
                GlobalState.ReportCache.AspectMatrixFour = GlobalState.ReportCache.AspectMatrixFour.Select(MapRow).ToArray();
                GlobalState.ReportCache.AspectTensor = GlobalState.ReportCache.AspectTensor.Select(MapTable).ToArray();
            }
            // This array is replaced by the out argument of the next call; only elements 1 to 3 of
            // the returned array are used.
            dasaDetails = new byte[5];
            moonDegree = degrees[row][2];
            currentDays = astronomy.Days(date, time);
            var dashas = new DashasResearch();
            dashas.GetDasaDetailsForResearch(4, moonDegree, birthDays, currentDays, out dasaDetails);
            // Only the three lords at indices 1, 2 and 3 are kept per record; index 0 and anything
            // past 3 are dropped.
            GlobalState.ReportCache.RecordDasaLords[row] = new byte[3];
            GlobalState.ReportCache.RecordDasaLords[row][0] = dasaDetails[1];
            GlobalState.ReportCache.RecordDasaLords[row][1] = dasaDetails[2];
            GlobalState.ReportCache.RecordDasaLords[row][2] = dasaDetails[3];
            // The same three lords are tallied at three depths. For lords 3, 5 and 1,
            // SignIndexList[3], AspectMatrixFour[3][5] and AspectTensor[3][5][1] each rise by one,
            // so each deeper count adds up to the shallower one above it.
            GlobalState.ReportCache.SignIndexList[dasaDetails[1]]++;
            GlobalState.ReportCache.AspectMatrixFour[dasaDetails[1]][dasaDetails[2]]++;
            GlobalState.ReportCache.AspectTensor[dasaDetails[1]][dasaDetails[2]][dasaDetails[3]]++;
            GlobalFunction.ActiveSet = null;
            // Each row k begins with k+1 and then follows the single cycle 1, 2, 3, 8, 5, 7, 4, 9,
            // 6. For example, row 3 starts at 4 and continues 9, 6, 1, 2, 3, 8, 5, 7. The rows are
            // only set inside the loop, so they keep their old contents when b is 0.
            CalculationHelpers.GridRows[0] = new int[] { 1, 2, 3, 8, 5, 7, 4, 9, 6 };
            CalculationHelpers.GridRows[1] = new int[] { 2, 3, 8, 5, 7, 4, 9, 6, 1 };
            CalculationHelpers.GridRows[2] = new int[] { 3, 8, 5, 7, 4, 9, 6, 1, 2 };
            CalculationHelpers.GridRows[3] = new int[] { 4, 9, 6, 1, 2, 3, 8, 5, 7 };
            CalculationHelpers.GridRows[4] = new int[] { 5, 7, 4, 9, 6, 1, 2, 3, 8 };
            CalculationHelpers.GridRows[5] = new int[] { 6, 1, 2, 3, 8, 5, 7, 4, 9 };
            CalculationHelpers.GridRows[6] = new int[] { 7, 4, 9, 6, 1, 2, 3, 8, 5 };
            CalculationHelpers.GridRows[7] = new int[] { 8, 5, 7, 4, 9, 6, 1, 2, 3 };
            CalculationHelpers.GridRows[8] = new int[] { 9, 6, 1, 2, 3, 8, 5, 7, 4 };
        }

        // All nineteen Show flags are forced to false here, whatever they held before.
        GlobalState.ReportCache.ShowSigns = false;
        GlobalState.ReportCache.ShowChiron = false;
        GlobalState.ReportCache.ShowLilith = false;
        GlobalState.ReportCache.ShowFortune = false;
        GlobalState.ReportCache.ShowVertex = false;
        GlobalState.ReportCache.ShowPartOfSpirit = false;
        GlobalState.ReportCache.ShowAscendant = false;
        GlobalState.ReportCache.ShowMidheaven = false;
        GlobalState.ReportCache.ShowDescendant = false;
        GlobalState.ReportCache.ShowIC = false;
        GlobalState.ReportCache.ShowSun = false;
        GlobalState.ReportCache.ShowMoon = false;
        GlobalState.ReportCache.ShowVenus = false;
        GlobalState.ReportCache.ShowMercury = false;
        GlobalState.ReportCache.ShowMars = false;
        GlobalState.ReportCache.ShowJupiter = false;
        GlobalState.ReportCache.ShowSaturn = false;
        GlobalState.ReportCache.ShowUranus = false;
        GlobalState.ReportCache.ShowNeptune = false;
        // These steps run only after every record has been processed, in the order written.
        BuildPositionTables();
        SortHouseLists();
        AccumulatePlanetDegrees();
        NormalizeDegrees();
        SortSignLists();
        SortPlanetLists();
        SortPairLists();
        AccumulatePairDegrees();
        AccumulatePairDegreesB();
        AccumulateHouseDegrees();
        RepeatPlanetSortA();
        RepeatPlanetSortB();
        RepeatPlanetSortC();
        RepeatPlanetSortD();
    }
}

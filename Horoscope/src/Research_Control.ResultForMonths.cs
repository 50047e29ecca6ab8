/*
 * Builds a month-by-month research score table for one chart set and shows it in the
 * dataSampleView grid. ComputeResultOnDataForMonths loads the set's natal positions into
 * DallaRa.GlobalFunction.ActiveSet and reads the ResearchFormula rows for RuleName. While
 * SqlCache.TypeTransit is false, it also fills a 1200-entry transit cache in GlobalState.SqlCache,
 * starting from the 15th of the birth month. For each month it walks every formula row and that
 * row's enabled filters, chart types and sex indexes, parses each '#'-separated CalculationOptions
 * entry, and adds weights from GlobalState.ReportCache.ResearchVariables into one float sum that
 * becomes the month's Value. It then smooths the values, derives a 0 to 1 age factor for each
 * 12-month block, fills the remaining columns, clears ActiveSet and rebinds the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DallaRa;
using Microsoft.Win32;
using System.Windows.Threading;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Research_Control.xaml
    /// </summary>
    public partial class Research_Control : System.Windows.Controls.UserControl
    {
        #region Compute
        /// <summary>
        /// The ref dtData is always replaced with a new table, so any table the caller passed in is
        /// dropped, and the caller gets back 1200 rows, one per month from the birth month. SetNo1
        /// picks the chart set through GlobalState.SelectSet, and SmoothLevel goes to both
        /// SmoothPercentages calls. The method reads and writes shared state: ActiveSet,
        /// ReportCache.FilterFlag and FilterType, and SqlCache.TransitData. It also sets the
        /// dataSampleView grid, so two calls must not overlap.
        /// </summary>
        public void ComputeResultOnDataForMonths(ref System.Data.DataTable dtData, string RuleName, byte SetNo1, byte SmoothLevel)
        {
            // Columns: SNo counts rows from 1 and Date is the month string. Value is the rounded
            // score sum and Smooth is Value after SmoothPercentages. Age is the age factor of the
            // row's 12-month block, and ValueAge and SmoothAge are Value and Smooth multiplied by
            // that factor.
            dtData = new System.Data.DataTable();
            /////////////////////////////////////////////////
            #region Create column
            dtData.Columns.AddRange(new DataColumn[] { new DataColumn("SNo", typeof(int)), new DataColumn("Date", typeof(string)), new DataColumn("Value", typeof(double)), new DataColumn("Smooth", typeof(double)), new DataColumn("Age", typeof(double)), new DataColumn("ValueAge", typeof(double)), new DataColumn("SmoothAge", typeof(double)) });
            #endregion
            /////////////////////////////////////////////////
            int endYear = 1200, sNo = 1;
            double[] Bhavmid = new double[13];
            double[] hsca = new double[13];
            // Rasi, Bhav and Nav start as 13-entry arrays but are replaced before use. ShowChart
            // replaces Rasi for each chart type, Bhav is a projection of that Rasi, and Nav
            // becomes the ActiveSet.Nakshatra array itself.
            byte[] Rasi = new byte[13];
            byte[] Bhav = new byte[13];
            byte[] Nav = new byte[13];
            byte[] Bhavasn = new byte[13];
            byte[] Navasn = new byte[13];
            // varcalc is passed by ref to every ShowChart call on lc. The Rasi array that lc
            // returns feeds all the sign, house and ResultI lookups further down.
            DallaRa.VarshPhal varcalc = new DallaRa.VarshPhal();
            DallaRa.LeoChart lc = new DallaRa.LeoChart();
            /////////////////////////////////////////////////
            string dataLPlanet = "";
            // Day count of the birth date and time. It is the time for the heliocentric natal
            // positions and the birth-side argument of the dasha call each month.
            double DaysTotal1 = 0;
            /////////////////////////////////////////////////
            string xFilePath = @"Research\LeoResearch";
            // One ChartDataBuilder serves the whole call. It parses degree strings, maps chart
            // indexes, tracks FilterType changes, and does the smoothing and age counts at the
            // end.
            ChartDataBuilder objcalc = new ChartDataBuilder();
            objcalc.BuildResearchTable(RuleName, xFilePath, false, "");
            /////////////////////////////////////////////////
            #region calculation
            DallaRa.Astronomy objAstro = new DallaRa.Astronomy();
            // SelectSet is called before the copy, so CopyInputVars reads CurrentSet after the
            // selection. Every later read of DOB, TOB, Sex, PlanetDegree, Rasi and Nakshatra goes
            // through the fresh ActiveSet.
            GlobalState.SelectSet(SetNo1);
            //////////////////////////
            DallaRa.GlobalFunction.ActiveSet = null;
            // A new SetClass replaces any earlier ActiveSet. The method sets ActiveSet back to
            // null only at its very end, after all grid values are written.
            DallaRa.GlobalFunction.ActiveSet = new DallaRa.SetClass();
            DallaRa.GlobalFunction.ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
            // PlanetDegree is joined into dataLPlanet only after SetAstroData has run on the
            // copied inputs.
            objAstro.SetAstroData();
            //////////////////////////
            dataLPlanet = String.Join(",", DallaRa.GlobalFunction.ActiveSet.PlanetDegree);
            ///////////////////////////////////////////////////////////////////////////////
            DaysTotal1 = objAstro.Days(DallaRa.GlobalFunction.ActiveSet.DOB, DallaRa.GlobalFunction.ActiveSet.TOB);
            // Flag 2 is the argument the transit cache uses for its HelioDegree strings, so these
            // are the natal counterparts of each month's heliocentric transit values.
            double[] helioPlanetDegrees1 = objAstro.CalcPlnDegreeSayan(DaysTotal1, 2);
            // Natal geocentric and heliocentric degrees are kept as comma-joined strings, so the
            // ParseDegreeValues call that handles each transit month can combine them the same
            // way.
            string dataHPlanet1 = String.Join(",", helioPlanetDegrees1);
            /////////////////////////////////////////////////
            string oCon = "Select * from ResearchFormula where RuleName='" + (RuleName ?? string.Empty).Replace("'", "''") + "' order by RuleNo";
            // Each row of dt is one formula variable. Its SubGroupName, DataBaseOption, Sex,
            // Filter, FilterOption, ChartType, ResearchType and CalculationOptions columns drive
            // every loop of the month calculation.
            System.Data.DataTable dt = DallaRa.DBModule.GetDataTable(oCon, xFilePath, false);
            /////////////////////////////////////////////////////////////////////////////
            double result = 0;
            double[] value = new double[endYear];
            // MDADPDnex picks which of the three dasha lords in SettingValue the Dasha rules use
            // (0, 1 or 2). Only an MDADPD option sets it. Otherwise it keeps its last value across
            // options, variables and months.
            byte MDADPDnex = 0;
            // S holds the DashaPln flags and A holds the current option split at ':'. S starts
            // null and only a DashaPln option sets it. So DashaPln must come before LordPln or
            // LordPlnAspects in the first CalculationOptions string that uses them. Later rows and
            // months reuse the last S.
            string[] S = null; string[] A = null;
            // ParseDegreeValues combines the natal geocentric and heliocentric strings under
            // ReportCache.oCalc, and the result replaces ActiveSet.PlanetDegree. Rasi, Nakshatra
            // and hsca are all projected from this new array, not from the one SetAstroData
            // produced.
            DallaRa.GlobalFunction.ActiveSet.PlanetDegree = objcalc.ParseDegreeValues(GlobalState.ReportCache.oCalc, dataLPlanet, dataHPlanet1);
            /////////////////////////////
            /*array of double. index: 0-ascendant of longitude, 1-12 planet degree of longitude*/
            DallaRa.SetClass oActiveSet = DallaRa.GlobalFunction.ActiveSet;
            double[] PlanetDegree = DallaRa.GlobalFunction.ActiveSet.PlanetDegree;
            // Each degree maps to a sign number through ToSignNumberAlt1, one per entry, stored on
            // ActiveSet. The local Rasi array is separate, and ShowChart later overwrites it.
            oActiveSet.Rasi = PlanetDegree.Select(x => ToSignNumberAlt1(x)).ToArray();
            /*array of int nakshatra rasi value for first 12 planets and ascendant */
            DallaRa.SetClass oActiveSet1 = DallaRa.GlobalFunction.ActiveSet;
            double[] ActiveSet1 = DallaRa.GlobalFunction.ActiveSet.PlanetDegree;
            // One nakshatra number per PlanetDegree entry is stored on ActiveSet and becomes Nav
            // below.
            oActiveSet1.Nakshatra = ActiveSet1.Select(x => ToNakshatraNumberAlt1(x)).ToArray();
            double[] ActiveSet2 = DallaRa.GlobalFunction.ActiveSet.PlanetDegree;
            // hsca gets one value per PlanetDegree entry. Only its Moon entry is read, as
            // moonDegree for the dasha call.
            hsca = ActiveSet2.Select(x => PassThroughDegreeAlt1(x)).ToArray();
            // Nav refers to ActiveSet.Nakshatra itself, not a copy. Its natal values stay fixed
            // for all 1200 months. It feeds ResultI for FilterFlag 1 and 2, the PlnInNak rule and
            // the nakshatra-lord dasha rules.
            Nav = DallaRa.GlobalFunction.ActiveSet.Nakshatra;
            DallaRa.DtType dtBirth = new DallaRa.DtType();
            // The birth date is turned into its string form and parsed back into a DtType. Only
            // its Year and Month are used, to build dtDataBase.
            dtBirth.StrToDtType(DallaRa.GlobalFunction.ActiveSet.DOB.DateToStr());
            // GetDasaDetailsForResearch fills dashaLords through its out parameter, and entries 1
            // to 3 are then copied into SettingValue.
            byte[] dashaLords = new byte[5];
            // Index 2 is the Moon in the order the OverNatal names use (Asc 0, Sun 1, Mon 2). The
            // dasha call takes this natal degree every month.
            double moonDegree = hsca[2];
            // SettingValue[0..2] hold dashaLords[1..3], and MDADPDnex chooses one of them as the
            // lord the Dasha rules look up.
            byte[] SettingValue = new byte[3];
            #region  CalculationOptions
            int[] nCalVariablesSettings = new int[10];
            int[][] nCalVariables1Settings = new int[10][];
            int[][][] nCalVariables2Settings = new int[10][][];
            #endregion
            #region  Transit
            // Transit scratch arrays, overwritten for every Transit variable. Index 0 is the
            // transit ascendant and 1 to 12 are the bodies. TrPln holds 0-based signs, TrHL
            // 0-based 27ths of the circle, and TrHLLord the lord of that 27th. TrNkxLordx holds
            // the lord of each house counted from the transit ascendant.
            double[] varTransit = new double[13];
            byte[] TrPln = new byte[13];
            byte[] TrHL = new byte[13];
            byte[] TrHLLord = new byte[13];
            byte[] TrNkxLordx = new byte[13];
            // strTrPlanet and strTrHelio receive the cached comma-joined degree strings of the
            // current month.
            string strTrPlanet = "";
            string strTrHelio = "";
            // Day count at 12:00:00 on a month's date. The cache fill uses it first, then the main
            // loop recomputes it for each chart type.
            double DaysTotal2 = 0;
            #endregion
            // aspectParts is the split list from ReportCache.PlanetAspects for one planet. Empty
            // entries are skipped wherever it is read.
            string[] aspectParts = null;
            // FilterTypeResult is the single float every rule adds to for a month, across all
            // variables, filters, chart types and sex indexes. It is written to Value and zeroed
            // after each month.
            float FilterTypeResult = 0;
            int intval = 1;
            // sexbegin..sexend is the inclusive sexIndex range for a variable. The start values 0
            // to 2 apply only until a Sex column sets them. A row whose Sex flags match no branch
            // keeps the previous row's range.
            byte sexbegin = 0, sexend = 2, sexIndex = 2;
            ///////////////////////////////////////////////////////////////////////////////
            DallaRa.DtType dt1Month = new DallaRa.DtType();
            DallaRa.TmType tmTime = new DallaRa.TmType();
            // Every month is dated on the 15th, starting from the birth year and month, and month
            // k is dtDataBase.AddMonths(k). Day 15 exists in every month, so AddMonths never has
            // to clamp the day.
            DateTime dtDataBase = new DateTime(dtBirth.Year, dtBirth.Month, 15);
            // strMonth uses the custom format dd/MM/yyyy, in which '/' is the current culture's
            // date separator. It must equal the TrDate text of ResearchTransitTable for a cached
            // row to be used, and StrToDtType parses the same string.
            string strMonth = "";
            // Starting at -1 means the first increment in the search below makes the counter 0 for
            // row 0.
            int intDataBaseArr = -1;

            // The transit cache lives in GlobalState.SqlCache and is built only while TypeTransit
            // is false. Once it is set, later calls skip this block and read the entries as they
            // stand. That includes their dates, which were counted from the birth month of the
            // call that built them.
            if (!GlobalState.SqlCache.TypeTransit)
            {
                string sqlSelectStrTransit = "Select * from ResearchTransitTable";
                // The whole ResearchTransitTable is loaded from LeoMaster, and only its TrDate,
                // PlanetDegree and HelioDegree columns are read.
                DataTable dtDataTableTransit = DBModule.GetDataTable(sqlSelectStrTransit, "LeoMaster", true);

                // AddMonths(0) leaves dtDataBase unchanged, so the search looks for the 15th of
                // the birth month.
                strMonth = dtDataBase.AddMonths(0).ToString("dd/MM/yyyy");

                // The counter is incremented before the date test, so on a match intDataBaseArr
                // ends at that row's index. With no match it ends at Rows.Count - 1, and the copy
                // below computes each month whose date is not in the row it looks at.
                for (int i = 0; i < dtDataTableTransit.Rows.Count; i++)
                {
                    intDataBaseArr++;
                    if (dtDataTableTransit.Rows[i]["TrDate"].ToString() == strMonth)
                    {
                        break;
                    }
                }

                // A fresh TransitData replaces any earlier one, with endYear entries indexed by
                // month offset from the birth month. The main loop reads entry YearsFrom1591 for
                // month YearsFrom1591.
                GlobalState.SqlCache.TransitData = new DallaRa.TransitData();
                GlobalState.SqlCache.TransitData._TransitDataArr = new DallaRa.TransitDataArray[endYear];

                // YearsFrom1591 counts months here, 0 to 1199, both in this fill loop and in the
                // main loop.
                for (int YearsFrom1591 = 0; YearsFrom1591 < endYear; YearsFrom1591++)
                {
                    dt1Month = new DallaRa.DtType();
                    strMonth = dtDataBase.AddMonths(YearsFrom1591).ToString("dd/MM/yyyy");

                    GlobalState.SqlCache.TransitData._TransitDataArr[YearsFrom1591] = new DallaRa.TransitDataArray();
                    // Row k of the cache is row intDataBaseArr + k of ResearchTransitTable when
                    // that row holds month k's date. A month that the table lacks (the birth month
                    // not found, or the table ending before 1200 months) is computed as
                    // CreateTransitTable computes a row: at 12:00:00 on its date, PlanetDegree
                    // with geoFlag 3 and HelioDegree with geoFlag 2.
                    if (intDataBaseArr + YearsFrom1591 >= 0 && intDataBaseArr + YearsFrom1591 < dtDataTableTransit.Rows.Count && dtDataTableTransit.Rows[(int)(intDataBaseArr + YearsFrom1591)]["TrDate"].ToString() == strMonth)
                    {
                        // Cached strings are copied without parsing. ParseDegreeValues turns them
                        // into degrees only when a Transit variable needs them.
                        GlobalState.SqlCache.TransitData._TransitDataArr[YearsFrom1591].TransitDate = dtDataTableTransit.Rows[(int)(intDataBaseArr + YearsFrom1591)]["TrDate"].ToString();
                        GlobalState.SqlCache.TransitData._TransitDataArr[YearsFrom1591].TransitPlanetDegree = dtDataTableTransit.Rows[(int)(intDataBaseArr + YearsFrom1591)]["PlanetDegree"].ToString();
                        GlobalState.SqlCache.TransitData._TransitDataArr[YearsFrom1591].TransitHelioDegree = dtDataTableTransit.Rows[(int)(intDataBaseArr + YearsFrom1591)]["HelioDegree"].ToString();
                    }
                    else
                    {
                        dt1Month.StrToDtType(strMonth);
                        tmTime = new DallaRa.TmType();
                        tmTime.StrToTmType("12:00:00");
                        DaysTotal2 = objAstro.Days(dt1Month, tmTime);
                        GlobalState.SqlCache.TransitData._TransitDataArr[YearsFrom1591].TransitDate = strMonth;
                        // Joined with commas, the computed values have the same form as the
                        // strings copied from the table, so the main loop parses both alike.
                        GlobalState.SqlCache.TransitData._TransitDataArr[YearsFrom1591].TransitPlanetDegree = String.Join(",", objAstro.CalcPlnDegreeSayan(DaysTotal2, 3));
                        GlobalState.SqlCache.TransitData._TransitDataArr[YearsFrom1591].TransitHelioDegree = String.Join(",", objAstro.CalcPlnDegreeSayan(DaysTotal2, 2));
                    }
                }

                // The flag is set only after all endYear entries exist. An exception during the
                // fill therefore leaves TypeTransit false, and the next call rebuilds the whole
                // cache.
                GlobalState.SqlCache.TypeTransit = true;
            }
            ///////////////////////////////////////////////////////////////////////////////
            for (int YearsFrom1591 = 0; YearsFrom1591 < endYear; YearsFrom1591++)
                {
                    ///////////////////////////////////////////////////////////////////////////////
                    dt1Month = new DallaRa.DtType();
                    // Main loop: one output row per month, 1200 in all, in the same order and with
                    // the same dates as the transit cache entries. The noon time matches the one
                    // used for computed cache entries.
                    strMonth = dtDataBase.AddMonths(YearsFrom1591).ToString("dd/MM/yyyy");

                    // The month is parsed from the same string written to Date, so the day count
                    // and the Date column always agree.
                    dt1Month.StrToDtType(strMonth);
                    tmTime = new DallaRa.TmType();
                    tmTime.StrToTmType("12:00:00");

                    // SNo runs from 1 to 1200 across the rows added in this call.
                    DataRow row = dtData.NewRow();
                    row["SNo"] = sNo++;
                    row["Date"] = strMonth;
                    /////////////////////////////////////////////////////////////////////////////
                    for (int VariableNo = 0; VariableNo < dt.Rows.Count; VariableNo++)
                    {
                        if (dt.Rows[VariableNo]["SubGroupName"].ToString().Length > 0 && Convert.ToByte(dt.Rows[VariableNo]["DataBaseOption"]) == 0)
                            intval = dt.Rows[VariableNo]["SubGroupName"].ToString().Split(',').Length;
                        else
                            intval = GlobalState.SqlCache.FilterStrength.Count;
                        /////////////////////////////////////////////////////////////////////////////
                        if (Convert.ToBoolean(Convert.ToByte(dt.Rows[VariableNo]["Sex"].ToString().Split(',')[0])))
                        {
                            // Sex is a comma-separated flag list. When flag 0 is set, the global
                            // setting decides: LifeI gives sexIndex 0 to 1, otherwise SexFlag 0, 1
                            // or 2 gives that single index. Any other SexFlag leaves the previous
                            // range in place.
                            if (GlobalState.SqlCache.LifeI)
                            { sexbegin = 0; sexend = 1; }
                            else if (GlobalState.SqlCache.SexFlag == 0)
                            { sexbegin = 0; sexend = 0; }
                            else if (GlobalState.SqlCache.SexFlag == 1)
                            { sexbegin = 1; sexend = 1; }
                            else if (GlobalState.SqlCache.SexFlag == 2)
                            { sexbegin = 2; sexend = 2; }
                        }
                        else
                        {
                            // With flag 0 clear, the first set flag among 1 to 4 chooses the
                            // range: 1 gives 0..0, 2 gives 1..1, 3 gives 2..2 and 4 gives 0..1.
                            // The list needs at least five entries for this chain to reach flag 4.
                            if (Convert.ToBoolean(Convert.ToByte(dt.Rows[VariableNo]["Sex"].ToString().Split(',')[1])))
                            { sexbegin = 0; sexend = 0; }
                            else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[VariableNo]["Sex"].ToString().Split(',')[2])))
                            { sexbegin = 1; sexend = 1; }
                            else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[VariableNo]["Sex"].ToString().Split(',')[3])))
                            { sexbegin = 2; sexend = 2; }
                            else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[VariableNo]["Sex"].ToString().Split(',')[4])))
                            { sexbegin = 0; sexend = 1; }
                        }
                        /////////////////////////////////////////////////////////////////////////////                            
                        for (byte FilterNo = 0; FilterNo < 10; FilterNo++)
                        {
                            // FilterNo 0 to 9 is a planet index, with 0 the ascendant. It selects
                            // ResultI's source and is skipped as a partner in PlnInSgn and
                            // PlnInNak. Its flag sits at position FilterNo + 1 of the Filter list,
                            // so the list needs eleven entries. Position 0 is not read here.
                            if (Convert.ToBoolean(Convert.ToByte(dt.Rows[VariableNo]["Filter"].ToString().Split(',')[FilterNo + 1])))
                            {
                                // FilterOption decides how ResultI is formed: flag 0 copies
                                // SqlCache.FilterFlag, and flags 1 to 6 set FilterFlag 0 to 5.
                                // ReportCache.FilterFlag is shared, so with no flag set it keeps
                                // the value left by the previous filter, variable or call.
                                if (Convert.ToBoolean(Convert.ToByte(dt.Rows[VariableNo]["FilterOption"].ToString().Split(',')[0])))
                                    GlobalState.ReportCache.FilterFlag = GlobalState.SqlCache.FilterFlag;
                                else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[VariableNo]["FilterOption"].ToString().Split(',')[1])))
                                    GlobalState.ReportCache.FilterFlag = 0;
                                else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[VariableNo]["FilterOption"].ToString().Split(',')[2])))
                                    GlobalState.ReportCache.FilterFlag = 1;
                                else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[VariableNo]["FilterOption"].ToString().Split(',')[3])))
                                    GlobalState.ReportCache.FilterFlag = 2;
                                else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[VariableNo]["FilterOption"].ToString().Split(',')[4])))
                                    GlobalState.ReportCache.FilterFlag = 3;
                                else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[VariableNo]["FilterOption"].ToString().Split(',')[5])))
                                    GlobalState.ReportCache.FilterFlag = 4;
                                else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[VariableNo]["FilterOption"].ToString().Split(',')[6])))
                                    GlobalState.ReportCache.FilterFlag = 5;
                                // ChartType 0 to 5 is also the fourth index into
                                // ResearchVariables, so each enabled chart type has its own
                                // weights.
                                for (byte ChartType = 0; ChartType < 6; ChartType++)
                                {
                                    // ResultI is the third index into ResearchVariables. A
                                    // FilterFlag of 5 or more leaves it at 0.
                                    byte ResultI = 0;
                                    /////////////////////////////////////////////////////////////////////////////
                                    if (Convert.ToBoolean(Convert.ToByte(dt.Rows[VariableNo]["ChartType"].ToString().Split(',')[0])))
                                    {
                                        // When the first ChartType flag is set, the configured
                                        // filter type is used instead of the list, once, on the
                                        // first ChartType iteration; the others fall through to
                                        // continue.
                                        byte curChartType = GlobalState.SqlCache.FilterType;
                                        // ReportCache.FilterType is passed by ref, and ShowChart
                                        // below reads whatever value it holds after this call. The
                                        // return value goes to ReportCache.ChartTypeChanged.
                                        GlobalState.ReportCache.ChartTypeChanged = objcalc.UpdateIfChanged(curChartType, ref GlobalState.ReportCache.FilterType);
                                        if (ChartType > 0)
                                            continue;
                                    }
                                    else
                                    {
                                        // Otherwise a chart type runs only when its own flag, at
                                        // position ChartType + 1 of the ChartType list, is set.
                                        if (!Convert.ToBoolean(Convert.ToByte(dt.Rows[VariableNo]["ChartType"].ToString().Split(',')[ChartType + 1])))
                                            continue;
                                        // Chart index 5 goes to MapIndexToSignCode as 12, while 0
                                        // to 4 pass through unchanged. For example, ChartType 3
                                        // asks for code 3 and ChartType 5 for code 12.
                                        int chartIndex = ChartType;
                                        if (ChartType == 5)
                                            chartIndex = 12;
                                        GlobalState.ReportCache.FilterType = objcalc.MapIndexToSignCode(chartIndex);
                                    }

                                    // The day count is the same for every chart type of a month,
                                    // because dt1Month and tmTime change only per month.
                                    DaysTotal2 = objAstro.Days(dt1Month, tmTime);
                                    if (dt.Rows[VariableNo]["ResearchType"].ToString() == "Dasha")
                                    {
                                        // Dasha lords for the month come from the natal Moon
                                        // degree and the birth and month day counts. The first
                                        // argument, 4, is the same on every call.
                                        new DallaRa.DashasResearch().GetDasaDetailsForResearch((byte)4, moonDegree, DaysTotal1, DaysTotal2, out dashaLords);
                                        // SettingValue is refreshed only for Dasha variables. A
                                        // non-Dasha variable later in the same month leaves the
                                        // last values in place, and the Dasha rules read those.
                                        SettingValue[0] = dashaLords[1];
                                        SettingValue[1] = dashaLords[2];
                                        SettingValue[2] = dashaLords[3];
                                        nCalVariables1Settings = nCalVariables1Settings.Select(x => CreateBuffer10FromArrayAlt1(x)).ToArray();
                                        nCalVariables2Settings = nCalVariables2Settings.Select(x => BuildRangeProjectionAlt1(x)).ToArray();
                                        nCalVariablesSettings[dashaLords[1]]++;
                                        nCalVariables1Settings[dashaLords[1]][dashaLords[2]]++;
                                        nCalVariables2Settings[dashaLords[1]][dashaLords[2]][dashaLords[3]]++;
                                    }

                                    if (dt.Rows[VariableNo]["ResearchType"].ToString() == "Transit")
                                    {
                                        // The month's cache entry is read by the same offset the
                                        // fill loop used, so the cache must hold at least endYear
                                        // entries.
                                        strTrPlanet = GlobalState.SqlCache.TransitData._TransitDataArr[YearsFrom1591].TransitPlanetDegree;
                                        strTrHelio = GlobalState.SqlCache.TransitData._TransitDataArr[YearsFrom1591].TransitHelioDegree;

                                        // varTransit has the same layout as the natal
                                        // PlanetDegree: index 0 is the transit ascendant and 1 to
                                        // 12 are the bodies.
                                        varTransit = objcalc.ParseDegreeValues(GlobalState.ReportCache.oCalc, strTrPlanet, strTrHelio);

                                        // Per body, TrPln is the 0-based sign (30 degrees each),
                                        // TrHL the 0-based 27th of the circle (40/3 degrees each),
                                        // and TrHLLord the nLord of that 27th folded into 1 to 9.
                                        // For 100 degrees: TrPln is 3, TrHL is floor(300 / 40) =
                                        // 7, HL is 8, and nLord gets FloorRemainder(7, 9) + 1 = 8.
                                        for (int i = 0; i < 13; i++)
                                        {
                                            TrPln[i] = (byte)Math.Floor(varTransit[i] / 30d);
                                            TrHL[i] = (byte)Math.Floor(varTransit[i] * 3 / 40);
                                            byte HL = (byte)(Math.Floor(varTransit[i] * 3 / 40) + 1);
                                            TrHLLord[i] = DallaRa.Astronomy.nLord((int)CalculationHelpers.FloorRemainderFloat(HL - 1, 9f) + 1);
                                            // Lords for the ascendant and bodies 10 to 12 are
                                            // forced to 0 on every pass, and only the state after
                                            // the loop is read.
                                            TrHLLord[0] = 0; TrHLLord[10] = 0; TrHLLord[11] = 0; TrHLLord[12] = 0;
                                        }

                                        // This is the 0-based sign of the transit ascendant. For
                                        // degrees from 0 up to 360, Truncate and Floor agree and
                                        // give 0 to 11.
                                        sbyte nBirthrasi1 = Convert.ToSByte(Math.Truncate(varTransit[0] / 30d));

                                        for (int i = 1; i <= 12; i++)
                                        {
                                            // TrNkxLordx[i] is the lord of the sign that
                                            // FloorRemainder(nBirthrasi1 + i - 1, 12) + 1 gives
                                            // for house i. For example nBirthrasi1 = 3 and i = 1
                                            // give sign 4. The HL rules below use it to turn a
                                            // house number into a planet index.
                                            TrNkxLordx[i] = DallaRa.Astronomy.RLord(Convert.ToByte(CalculationHelpers.FloorRemainderFloat(nBirthrasi1 + i - 1, 12f) + 1f));
                                        }
                                    }

                                    // ShowChart replaces the local Rasi, Bhavasn and Navasn with
                                    // the chart that ReportCache.FilterType selects. From here on,
                                    // Rasi[0] is that chart's ascendant sign and Rasi[1..12] are
                                    // the bodies' signs, which the formulas below treat as 1 to
                                    // 12.
                                    lc.ShowChart(GlobalState.ReportCache.FilterType, out Rasi, out Bhavasn, out Navasn, ref varcalc);

                                    byte[] TrNkx1 = new byte[13];
                                    byte[] TrNkxLordx1 = new byte[13];

                                    // TrNkx1 gives each body's house in the chart: ModuloOneBased
                                    // of its sign minus the ascendant sign, with the ascendant
                                    // itself fixed at 1.
                                    TrNkx1[0] = 1;
                                    for (int i = 1; i <= 12; i++)
                                    {
                                        TrNkx1[i] = (byte)CalculationHelpers.ModuloOneBased(Rasi[i] - Rasi[0], 12);
                                        // TrNkxLordx1[i] is the lord of the i-th sign counted from
                                        // Rasi[0]. With Rasi[0] = 4, i = 1 gives FloorRemainder(3,
                                        // 12) + 1 = 4 and i = 12 gives FloorRemainder(14, 12) + 1
                                        // = 3. OverHouseLrd uses it to find the lord of a house.
                                        TrNkxLordx1[i] = DallaRa.Astronomy.RLord(Convert.ToByte(CalculationHelpers.FloorRemainderFloat(Rasi[0] + i - 2, 12f) + 1f));
                                    }

                                    // Bhav is Rasi passed through DecrementByteAlt2. The OverNatal
                                    // and OverHouseLrd rules add 1 back before calling Mod.
                                    Bhav = Rasi.Select(x => DecrementByteAlt2(x)).ToArray();

                                    ResultI = 0;
                                    // ResultI is taken for the filter's planet FilterNo.
                                    // FilterFlag 0 takes its sign, 1 its natal nakshatra, and 2
                                    // the nakshatra plus floor(sign * 3 / 4). For sign 5 and
                                    // nakshatra 10 that is 10 + floor(3.75) = 13.
                                    if (GlobalState.ReportCache.FilterFlag == 0)
                                        ResultI = Rasi[FilterNo];
                                    else if (GlobalState.ReportCache.FilterFlag == 1)
                                        ResultI = Nav[FilterNo];
                                    else if (GlobalState.ReportCache.FilterFlag == 2)
                                        ResultI = (byte)(Nav[FilterNo] + Convert.ToInt32(Math.Floor((double)(Rasi[FilterNo] * 3 / 4f))));
                                    else if (GlobalState.ReportCache.FilterFlag == 3)// for rasi
                                    {
                                        // FilterFlag 3 splits each sign in two by the degree
                                        // within the sign of Bhavmid[FilterNo]. Below 15 gives
                                        // Rasi * 2 - 1, otherwise Rasi * 2, so sign 5 gives 9 or
                                        // 10.
                                        int sele1 = (CalculationHelpers.FloorRemainder(Bhavmid[FilterNo], 30d) < 15) ? 1 : 2;
                                        int sele2 = (sele1 == 2) ? 0 : 1;
                                        ResultI = (byte)(Rasi[FilterNo] * 2 - sele2);
                                    }
                                    else if (GlobalState.ReportCache.FilterFlag == 4)
                                    {
                                        // for rasi
                                        int sele1 = (CalculationHelpers.FloorRemainder(Bhavmid[FilterNo], 30d) < 10) ? 1 : (CalculationHelpers.FloorRemainder(Bhavmid[FilterNo], 30d) > 10 && (CalculationHelpers.FloorRemainder(Bhavmid[FilterNo], 30d)) > 20) ? 2 : 3;
                                        // FilterFlag 4 splits a sign in three by that same degree
                                        // d. Below 10 gives Rasi * 3 - 2, above 20 gives Rasi * 3
                                        // - 1, and 10 to 20, 10 included, gives Rasi * 3. For sign
                                        // 2 these are 4, 5 and 6 in that order.
                                        int sele2 = (sele1 == 3) ? 0 : (sele1 == 2) ? 1 : 2;
                                        ResultI = (byte)(Rasi[FilterNo] * 3 - sele2);
                                    }
                                    ///////////////////////////////////////////////////
                                    sexIndex = sexbegin;
                                    // sexIndex walks sexbegin to sexend inclusive and is the fifth
                                    // index into ResearchVariables. An index is processed only
                                    // when it equals ActiveSet.Sex or is 2, so index 2 always
                                    // counts and the other of 0 and 1 is skipped. sexend is at
                                    // most 2, so the byte increment cannot wrap.
                                    while (sexIndex <= sexend)
                                    {
                                        /////////////////////////////////////////////////////////////////////////////
                                        if (sexIndex == DallaRa.GlobalFunction.ActiveSet.Sex || sexIndex == 2)
                                        {
                                            /////////////////////////////////////////////////////////////////////////////
                                            foreach (string s in dt.Rows[VariableNo]["CalculationOptions"].ToString().Split('#'))
                                            {
                                                /////////////////////////////////////////////////////////////////////////////
                                                A = s.Split(':');
                                                /////////////////////////////////////////////////////////////////////////////
                                                if (dt.Rows[VariableNo]["ResearchType"].ToString() == "Yoga")
                                                {
                                                    // Each CalculationOptions entry is Name:flags, with
                                                    // entries split at '#' and flags at ','. Flag 0
                                                    // switches the rule on, and the later flags pick
                                                    // planets. Most rules add weight[k] * weight[0] from
                                                    // one innermost array, so entry 0 of each array
                                                    // scales the entry picked by position.
                                                    if (A[0] == "PlnInSgn")
                                                        if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[0]))) //planet in sign
                                                        {
                                                            // For each flagged planet j from 0 to 9, except the
                                                            // filter's own planet, the weight is picked by j's
                                                            // sign. A[1] therefore needs eleven flags.
                                                            for (byte j = 0; j < 10; j++)
                                                                if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[j + 1])) && FilterNo != j)
                                                                    FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._YogaVariablesForResearch.PlnInSign[0][j][Rasi[j]] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._YogaVariablesForResearch.PlnInSign[0][j][0]);
                                                        }

                                                    if (A[0] == "PlnInHse")
                                                        if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[0]))) //planet in house
                                                        {
                                                             // PlnInHse picks the weight by Mod(Rasi[j], Rasi[0],
                                                             // 12, true), the planet's sign taken against the
                                                             // ascendant sign. Unlike PlnInSgn, it also includes
                                                             // the filter's own planet.
                                                             for (byte j = 0; j < 10; j++)
                                                                if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[j + 1])))
                                                                {
                                                                    byte temp2 = (byte)DallaRa.Astronomy.Mod(Rasi[j], Rasi[0], 12, true);
                                                                    FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._YogaVariablesForResearch.PlnInHse[0][j][temp2] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._YogaVariablesForResearch.PlnInHse[0][j][0]);
                                                                }
                                                        }

                                                    if (A[0] == "PlnInNak")
                                                        if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[0]))) //planet in nakshatra
                                                        {
                                                            // Same as PlnInSgn, but the weight is picked by the
                                                            // natal nakshatra Nav[j] instead of the sign.
                                                            for (byte j = 0; j < 10; j++)
                                                                if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[j + 1])) && FilterNo != j)
                                                                    FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._YogaVariablesForResearch.PlnInNak[0][j][Nav[j]] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._YogaVariablesForResearch.PlnInNak[0][j][0]);
                                                        }

                                                    // ss bounds the inner loop: for a given i, l runs
                                                    // from 0 up to 7 - i, pairing planet i + 1 with
                                                    // planets i + 2 to 8. For i = 0 that is planet 1
                                                    // with 2 to 8, and for i = 6 it is planet 7 with 8
                                                    // only. Each pair among planets 1 to 8 therefore
                                                    // appears once, enabled by A[1] position i + 1.
                                                    var ss = new[] { "0-7", "0-6", "0-5", "0-4", "0-3", "0-2", "0-1" };
                                                    for (byte i = 0; i < 7; i++)
                                                    {
                                                        if (A[0] == "PlnPlnHse")
                                                            if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[0]))) //planet in planet
                                                            {
                                                                if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[i + 1])))
                                                                {
                                                                    for (byte l = Convert.ToByte(ss[i].Split('-')[0]); l < Convert.ToByte(ss[i].Split('-')[1]); l++)
                                                                    {
                                                                        // The weight is picked by the house distance from
                                                                        // planet i + 1 to planet l + i + 2, both houses
                                                                        // taken from TrNkx1.
                                                                        int temp2 = Convert.ToByte(CalculationHelpers.ModuloOneBased(TrNkx1[l + (i + 2)] - TrNkx1[i + 1], 12));
                                                                        FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._YogaVariablesForResearch.PlnPlnHse[0][i + 1][l + (i + 2)][temp2] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._YogaVariablesForResearch.PlnPlnHse[0][i + 1][l + (i + 2)][0]);
                                                                    }
                                                                }
                                                            }

                                                        if (A[0] == "PlnPlnSgn")
                                                            if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[0]))) //planet in planet
                                                            {
                                                                if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[i + 1])))
                                                                {
                                                                    for (byte l = Convert.ToByte(ss[i].Split('-')[0]); l < Convert.ToByte(ss[i].Split('-')[1]); l++)
                                                                    {
                                                                        // Same pairing as PlnPlnHse, but with the distance
                                                                        // between the two planets' signs in Rasi.
                                                                        int temp2 = Convert.ToByte(CalculationHelpers.ModuloOneBased(Rasi[l + (i + 2)] - Rasi[i + 1], 12));
                                                                        FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._YogaVariablesForResearch.PlnPlnSgn[0][i + 1][l + (i + 2)][temp2] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._YogaVariablesForResearch.PlnPlnSgn[0][i + 1][l + (i + 2)][0]);
                                                                    }
                                                                }
                                                                
                                                            }

                                                    }



                                                    if (A[0] == "LrInSgn")
                                                        if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[0]))) //lord of house in sign
                                                        {
                                                            // LrInSgn: for house j + 1, j1 is the lord of the (j
                                                            // + 1)-th sign from the ascendant sign, so Rasi[0] =
                                                            // 4 and j = 0 give RLord(4). The weight is picked by
                                                            // that lord's sign, Rasi[j1].
                                                            for (byte j = 0; j < 12; j++)
                                                            {
                                                                byte j1 = DallaRa.Astronomy.RLord((byte)(CalculationHelpers.FloorRemainderFloat(Rasi[0] + j - 1, 12f) + 1f));
                                                                byte temp = Rasi[j1];
                                                                FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._YogaVariablesForResearch.LordOfHouseInSgn[0][j + 1][temp] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._YogaVariablesForResearch.LordOfHouseInSgn[0][j + 1][0]);
                                                            }
                                                        }

                                                    if (A[0] == "LrInHse")
                                                        if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[0]))) //lord of house in house
                                                        {
                                                            for (byte j = 0; j < 12; j++)
                                                            {
                                                                // LrInHse uses the same house lord j1 but picks the
                                                                // weight by its house, TrNkx1[j1].
                                                                byte j1 = DallaRa.Astronomy.RLord((byte)(CalculationHelpers.FloorRemainderFloat(Rasi[0] + j - 1, 12f) + 1f));
                                                                byte temp = TrNkx1[j1];
                                                                FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._YogaVariablesForResearch.LordOfHouseInHse[0][j + 1][temp] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._YogaVariablesForResearch.LordOfHouseInHse[0][j + 1][0]);
                                                            }
                                                        }

                                                }
                                                /*-------------Transit--sensitive---Start------------*/
                                                if (dt.Rows[VariableNo]["ResearchType"].ToString() == "Transit")
                                                {
                                                    // Transit rules sit in a separate if from the Yoga
                                                    // block, and the Dasha block below is the else of
                                                    // this one. Every Transit weight is indexed by
                                                    // ActiveSet.Sex, not by sexIndex. Each processed
                                                    // sexIndex therefore adds the same transit terms
                                                    // again.
                                                    if (A[0].StartsWith("OverNatal"))
                                                    {

                                                        if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[0])) && !(A[0].EndsWith("HL")))
                                                        {
                                                            // tempAsc is the natal point the transit is measured
                                                            // from, taken from the name suffix: Asc 0, Sun 1,
                                                            // Mon 2, Mar 3, Mer 4, Jup 5, Ven 6, Sat 7, Rah 8,
                                                            // Ket 9. A name with no match keeps 0.
                                                            int tempAsc = 0;
                                                            if (A[0] == "OverNatalAsc")
                                                                tempAsc = 0;
                                                            else if (A[0] == "OverNatalSun")
                                                                tempAsc = 1;
                                                            else if (A[0] == "OverNatalMon")
                                                                tempAsc = 2;
                                                            else if (A[0] == "OverNatalMar")
                                                                tempAsc = 3;
                                                            else if (A[0] == "OverNatalMer")
                                                                tempAsc = 4;
                                                            else if (A[0] == "OverNatalJup")
                                                                tempAsc = 5;
                                                            else if (A[0] == "OverNatalVen")
                                                                tempAsc = 6;
                                                            else if (A[0] == "OverNatalSat")
                                                                tempAsc = 7;
                                                            else if (A[0] == "OverNatalRah")
                                                                tempAsc = 8;
                                                            else if (A[0] == "OverNatalKet")
                                                                tempAsc = 9;
                                                            // For transit bodies 1 to 9, temp is Mod of the
                                                            // body's 1-based transit sign against the natal
                                                            // point's Bhav value plus 1, the same call form
                                                            // PlnInHse uses for houses.
                                                            for (int i = 1; i < 10; i++)
                                                            {
                                                                byte temp = (byte)DallaRa.Astronomy.Mod(Convert.ToByte(TrPln[i] + 1), Convert.ToByte(Bhav[tempAsc] + 1), 12, true);
                                                                FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._TransitVariablesForResearch.TrPlnOverPln[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][i][tempAsc][temp] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._TransitVariablesForResearch.TrPlnOverPln[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][i][tempAsc][0]);
                                                            }
                                                        }
                                                        else if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[0])) && (A[0].EndsWith("HL")))
                                                        {
                                                            int tempAsc = 0;
                                                            if (A[0] == "OverNatalAscHL")
                                                                tempAsc = 0;
                                                            else if (A[0] == "OverNatalSunHL")
                                                                tempAsc = 1;
                                                            else if (A[0] == "OverNatalMonHL")
                                                                tempAsc = 2;
                                                            else if (A[0] == "OverNatalMarHL")
                                                                tempAsc = 3;
                                                            else if (A[0] == "OverNatalMerHL")
                                                                tempAsc = 4;
                                                            else if (A[0] == "OverNatalJupHL")
                                                                tempAsc = 5;
                                                            else if (A[0] == "OverNatalVenHL")
                                                                tempAsc = 6;
                                                            else if (A[0] == "OverNatalSatHL")
                                                                tempAsc = 7;
                                                            else if (A[0] == "OverNatalRahHL")
                                                                tempAsc = 8;
                                                            else if (A[0] == "OverNatalKetHL")
                                                                tempAsc = 9;

                                                            // The HL form walks houses 1 to 12 of the transit
                                                            // chart. TrNkxLordx[i] names the planet that rules
                                                            // house i, and that planet's transit sign is used in
                                                            // place of a body's.
                                                            for (int i = 1; i <= 12; i++)
                                                            {
                                                                byte temp = (byte)DallaRa.Astronomy.Mod(Convert.ToByte(TrPln[TrNkxLordx[i]] + 1), Convert.ToByte(Bhav[tempAsc] + 1), 12, true);
                                                                FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._TransitVariablesForResearch.TrHLOverPln[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][i][tempAsc][temp] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._TransitVariablesForResearch.TrHLOverPln[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][i][tempAsc][0]);
                                                            }
                                                        }
                                                    }

                                                    if (A[0].StartsWith("OverHouseLrd"))
                                                    {
                                                        if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[0])) && !(A[0].EndsWith("HL")))
                                                        {
                                                            // tempHouse is the house number minus one, taken
                                                            // from the suffix 1 to 12. A name with no match
                                                            // keeps 0.
                                                            int tempHouse = 0;
                                                            if (A[0] == "OverHouseLrd1")
                                                                tempHouse = 0;
                                                            else if (A[0] == "OverHouseLrd2")
                                                                tempHouse = 1;
                                                            else if (A[0] == "OverHouseLrd3")
                                                                tempHouse = 2;
                                                            else if (A[0] == "OverHouseLrd4")
                                                                tempHouse = 3;
                                                            else if (A[0] == "OverHouseLrd5")
                                                                tempHouse = 4;
                                                            else if (A[0] == "OverHouseLrd6")
                                                                tempHouse = 5;
                                                            else if (A[0] == "OverHouseLrd7")
                                                                tempHouse = 6;
                                                            else if (A[0] == "OverHouseLrd8")
                                                                tempHouse = 7;
                                                            else if (A[0] == "OverHouseLrd9")
                                                                tempHouse = 8;
                                                            else if (A[0] == "OverHouseLrd10")
                                                                tempHouse = 9;
                                                            else if (A[0] == "OverHouseLrd11")
                                                                tempHouse = 10;
                                                            else if (A[0] == "OverHouseLrd12")
                                                                tempHouse = 11;
                                                            // For each transit body 1 to 9, the reference is
                                                            // Bhav of TrNkxLordx1[tempHouse + 1], the lord of
                                                            // that house in the chart from ShowChart. The weight
                                                            // row is tempHouse + 1.
                                                            for (int i = 1; i < 10; i++)
                                                            {
                                                                byte temp = (byte)DallaRa.Astronomy.Mod(Convert.ToByte(TrPln[i] + 1), Convert.ToByte(Bhav[TrNkxLordx1[tempHouse + 1]] + 1), 12, true);
                                                                FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._TransitVariablesForResearch.TrPlnOverHL[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][i][tempHouse + 1][temp] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._TransitVariablesForResearch.TrPlnOverHL[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][i][tempHouse + 1][0]);
                                                            }
                                                        }
                                                        else if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[0])) && (A[0].EndsWith("HL")))
                                                        {
                                                            int tempHouse = 0;
                                                            if (A[0] == "OverHouseLrd1HL")
                                                                tempHouse = 0;
                                                            else if (A[0] == "OverHouseLrd2HL")
                                                                tempHouse = 1;
                                                            else if (A[0] == "OverHouseLrd3HL")
                                                                tempHouse = 2;
                                                            else if (A[0] == "OverHouseLrd4HL")
                                                                tempHouse = 3;
                                                            else if (A[0] == "OverHouseLrd5HL")
                                                                tempHouse = 4;
                                                            else if (A[0] == "OverHouseLrd6HL")
                                                                tempHouse = 5;
                                                            else if (A[0] == "OverHouseLrd7HL")
                                                                tempHouse = 6;
                                                            else if (A[0] == "OverHouseLrd8HL")
                                                                tempHouse = 7;
                                                            else if (A[0] == "OverHouseLrd9HL")
                                                                tempHouse = 8;
                                                            else if (A[0] == "OverHouseLrd10HL")
                                                                tempHouse = 9;
                                                            else if (A[0] == "OverHouseLrd11HL")
                                                                tempHouse = 10;
                                                            else if (A[0] == "OverHouseLrd12HL")
                                                                tempHouse = 11;
                                                            // Both sides are lords here: the transit-chart lord
                                                            // of house i from TrNkxLordx against the ShowChart
                                                            // lord of house tempHouse + 1 from TrNkxLordx1.
                                                            for (int i = 1; i <= 12; i++)
                                                            {
                                                                byte temp = (byte)DallaRa.Astronomy.Mod(Convert.ToByte(TrPln[TrNkxLordx[i]] + 1), Convert.ToByte(Bhav[TrNkxLordx1[tempHouse + 1]] + 1), 12, true);
                                                                FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._TransitVariablesForResearch.TrHLOverHL[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][i][tempHouse + 1][temp] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._TransitVariablesForResearch.TrHLOverHL[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][i][tempHouse + 1][0]);
                                                            }
                                                        }
                                                    }

                                                    if (A[0] == "OverSgn")
                                                        if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[0])))
                                                        {
                                                            for (int i = 1; i < 10; i++)
                                                            {
                                                                // OverSgn picks the weight by the body's 1-based
                                                                // transit sign, 1 to 12, so each weight array needs
                                                                // 13 entries.
                                                                int temp = TrPln[i] + 1;
                                                                FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._TransitVariablesForResearch.TrPlnOverSgn[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][i][temp] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._TransitVariablesForResearch.TrPlnOverSgn[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][i][0]);
                                                            }
                                                        }

                                                    if (A[0] == "OverSgnLrd")
                                                        if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[0])))
                                                        {
                                                            for (int i = 1; i < 10; i++)
                                                            {
                                                                // OverSgnLrd picks the weight by RLord of that
                                                                // 1-based sign instead of the sign itself.
                                                                int temp = DallaRa.Astronomy.RLord(Convert.ToByte(TrPln[i] + 1));
                                                                FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._TransitVariablesForResearch.TrPlnOverSgnLrd[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][i][temp] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._TransitVariablesForResearch.TrPlnOverSgnLrd[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][i][0]);
                                                            }
                                                        }

                                                    if (A[0] == "OverNak")
                                                        if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[0])))
                                                        {
                                                            for (int i = 1; i < 10; i++)
                                                            {
                                                                // OverNak picks the weight by the 1-based 27th, 1 to
                                                                // 27.
                                                                int temp = TrHL[i] + 1;
                                                                FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._TransitVariablesForResearch.TrPlnOverNx[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][i][temp] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._TransitVariablesForResearch.TrPlnOverNx[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][i][0]);
                                                            }
                                                        }

                                                    if (A[0] == "OverNakLrd")
                                                        if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[0])))
                                                        {
                                                            for (int i = 1; i < 10; i++)
                                                            {
                                                                // OverNakLrd picks the weight by the lord nLord gave
                                                                // for the body's 27th. Bodies 10 to 12, whose lords
                                                                // are zeroed, are never reached because i stops at
                                                                // 9.
                                                                int temp = TrHLLord[i];
                                                                FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._TransitVariablesForResearch.TrPlnOverNxLrd[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][i][temp] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._TransitVariablesForResearch.TrPlnOverNxLrd[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][i][0]);
                                                            }
                                                        }



                                                    if (A[0] == "OverSgnHL")
                                                        if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[0])))
                                                        {
                                                            for (int i = 1; i <= 12; i++)
                                                            {
                                                                // The HL forms of OverSgn, OverSgnLrd, OverNak and
                                                                // OverNakLrd loop over houses 1 to 12. They read the
                                                                // transit values of each house's lord,
                                                                // TrNkxLordx[i], instead of body i.
                                                                int temp = TrPln[TrNkxLordx[i]] + 1;
                                                                FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._TransitVariablesForResearch.TrHLOverSgn[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][i][temp] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._TransitVariablesForResearch.TrHLOverSgn[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][i][0]);
                                                            }
                                                        }

                                                    if (A[0] == "OverSgnLrdHL")
                                                        if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[0])))
                                                        {
                                                            for (int i = 1; i <= 12; i++)
                                                            {
                                                                int temp = DallaRa.Astronomy.RLord(Convert.ToByte(TrPln[TrNkxLordx[i]] + 1));
                                                                FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._TransitVariablesForResearch.TrHLOverSgnLrd[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][i][temp] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._TransitVariablesForResearch.TrHLOverSgnLrd[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][i][0]);
                                                            }
                                                        }

                                                    if (A[0] == "OverNakHL")
                                                        if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[0])))
                                                        {
                                                            for (int i = 1; i <= 12; i++)
                                                            {
                                                                int temp = TrHL[TrNkxLordx[i]] + 1;
                                                                FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._TransitVariablesForResearch.TrHLOverNx[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][i][temp] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._TransitVariablesForResearch.TrHLOverNx[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][i][0]);
                                                            }
                                                        }

                                                    if (A[0] == "OverNakLrdHL")
                                                        if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[0])))
                                                        {
                                                            for (int i = 1; i <= 12; i++)
                                                            {
                                                                int temp = TrHLLord[TrNkxLordx[i]];
                                                                FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._TransitVariablesForResearch.TrHLOverNxLrd[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][i][temp] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._TransitVariablesForResearch.TrHLOverNxLrd[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][i][0]);
                                                            }
                                                        }
                                                }
                                                /*-------------Transit--sensitive---End------------*/
                                                /*-------------Dasha--sensitive---Start------------*/
                                                else if (dt.Rows[VariableNo]["ResearchType"].ToString() == "Dasha")
                                                {
                                                    /////////////////////////////////////////////////////////////////////////////
                                                    #region Dasha
                                                    if (A[0] == "MDADPD")
                                                    {
                                                        // The first set flag wins. Flag 0 selects
                                                        // dashaLords[1], flag 1 dashaLords[2] and flag 2
                                                        // dashaLords[3], through SettingValue. With no flag
                                                        // set, the previous MDADPDnex stays.
                                                        if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[0])))
                                                            MDADPDnex = 0;
                                                        else if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[1])))
                                                            MDADPDnex = 1;
                                                        else if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[2])))
                                                            MDADPDnex = 2;
                                                    }
                                                    /////////////////////////////////////////////////////////////////////////////
                                                    else if (A[0] == "DashaPln")
                                                    {
                                                        // S keeps the DashaPln flags as separate strings,
                                                        // one per planet from 0 to 9. The list is already
                                                        // split at ',', so S[i].Split(',')[0] below is S[i]
                                                        // itself. A sub-rule therefore runs for planet i
                                                        // when S[i] is nonzero.
                                                        S = A[1].Split(',');
                                                    }
                                                    /////////////////////////////////////////////////////////////////////////////
                                                    else if (A[0] == "LordPln")
                                                    {
                                                        // LordPln flag 0 switches the whole group on. Flags
                                                        // 1 to 9 each enable one sub-rule below, and each
                                                        // sub-rule runs once per planet whose DashaPln flag
                                                        // is set.
                                                        if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[0])))
                                                        {
                                                            if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[1])))
                                                            {
                                                                // Sub-rule 1 adds DashaLord weights keyed by the
                                                                // current dasha lords. Planet 0 always uses the lord
                                                                // MDADPDnex picks. At level 0, the first lord must
                                                                // equal i and the weight is picked by the second. At
                                                                // level 1, the first lord must be i and the second l
                                                                // + 1, picked by the third. At level 2, the second
                                                                // lord must equal i, picked by the third.
                                                                for (int i = 0; i < 10; i++)
                                                                {
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                    if (Convert.ToBoolean(Convert.ToByte(S[i].Split(',')[0])))
                                                                    {

                                                                        if (i == 0)
                                                                        {
                                                                            int temp2 = SettingValue[MDADPDnex];
                                                                            FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLord[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][i][0][temp2] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLord[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][i][0][0]);
                                                                        }
                                                                        else
                                                                        {
                                                                            if (MDADPDnex == 0 && SettingValue[0] == i)
                                                                            {
                                                                                int temp2 = SettingValue[1];
                                                                                FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLord[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][i][0][temp2] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLord[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][i][0][0]);
                                                                            }
                                                                            else if (MDADPDnex == 1)
                                                                            {
                                                                                // l + 1 runs from 1 to 9, so at most one l can match
                                                                                // the second lord.
                                                                                for (int l = 0; l < 9; l++)
                                                                                {
                                                                                    if (SettingValue[0] == i && SettingValue[1] == l + 1)
                                                                                    {
                                                                                        int temp2 = SettingValue[2];
                                                                                        FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLord[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][i][l + 1][temp2] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLord[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][i][l + 1][0]);
                                                                                    }
                                                                                }
                                                                            }
                                                                            // This test is a plain if outside the chain above,
                                                                            // but MDADPDnex 2 rules out both earlier branches.
                                                                            // At most one of the three therefore adds.
                                                                            if (MDADPDnex == 2 && SettingValue[1] == i)
                                                                            {
                                                                                int temp2 = SettingValue[2];
                                                                                FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLord[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][i][0][temp2] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLord[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][i][0][0]);
                                                                            }
                                                                        }
                                                                    }
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                }
                                                            }

                                                            /////////////////////////////////////////////////////////////////////////////
                                                            if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[2])))
                                                            {
                                                                // Sub-rule 2: Lord_of_House returns the houses the
                                                                // chosen dasha lord rules, or null. Each house x
                                                                // adds the square of DashaLord[...][j][x + 1][0].
                                                                for (int j = 0; j < 10; j++)
                                                                {
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                    if (Convert.ToBoolean(Convert.ToByte(S[j].Split(',')[0])))
                                                                    {
                                                                        int[] search = objAstro.Lord_of_House(SettingValue[MDADPDnex], Rasi, true);
                                                                        if (search != null)
                                                                        {
                                                                            ArrayHelpers.ForEachIndexed<int>(search, delegate(int x, int n)
                                                                            {
                                                                                FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLord[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][j][x + 1][0] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLord[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][j][x + 1][0]);
                                                                            });
                                                                        }
                                                                    }
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                }
                                                            }

                                                            /////////////////////////////////////////////////////////////////////////////
                                                            if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[3])))
                                                            {
                                                                // Sub-rule 3 looks at planets 1 to 7 that share the
                                                                // dasha lord's sign without being the lord. It adds
                                                                // squared DashaLord weights, under that planet's
                                                                // index i, for the houses each such planet rules.
                                                                for (int i = 1; i < 8; i++)
                                                                {
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                    if (Convert.ToBoolean(Convert.ToByte(S[i].Split(',')[0])) && SettingValue[MDADPDnex] != i && Rasi[SettingValue[MDADPDnex]] == Rasi[i])
                                                                    {
                                                                        int[] search = objAstro.Lord_of_House(i, Rasi, true);
                                                                        if (search != null)
                                                                        {
                                                                            ArrayHelpers.ForEachIndexed<int>(search, delegate(int x, int n)
                                                                            {
                                                                                FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLord[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][i][x + 1][0] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLord[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][i][x + 1][0]);
                                                                            });
                                                                        }
                                                                    }
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                }
                                                            }

                                                            /////////////////////////////////////////////////////////////////////////////
                                                            if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[4])))
                                                            {
                                                                for (int i = 0; i < 10; i++)
                                                                {
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                    if (Convert.ToBoolean(Convert.ToByte(S[i].Split(',')[0])))
                                                                    {
                                                                        // Sub-rule 4: the dasha lord's house from
                                                                        // GetHousePosition picks the DashaLordInHouses
                                                                        // weight, added once for every enabled planet i.
                                                                        int temp2 = (byte)objAstro.GetHousePosition(SettingValue[MDADPDnex], Rasi, true);
                                                                        FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLordInHouses[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][i][temp2] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLordInHouses[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][i][0]);

                                                                    }
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                }
                                                            }

                                                            /////////////////////////////////////////////////////////////////////////////
                                                            if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[5])))
                                                            {
                                                                for (int j = 0; j < 10; j++)
                                                                {
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                    if (Convert.ToBoolean(Convert.ToByte(S[j].Split(',')[0])))
                                                                    {
                                                                        // Sub-rule 5: search lists the indexes among entries
                                                                        // 0 to 9 of Rasi that share the dasha lord's sign,
                                                                        // with the lord itself removed. Each index x picks a
                                                                        // DashaLordInHouseofPlanet weight. Entry 0 is the
                                                                        // ascendant, so a lord in the ascendant sign also
                                                                        // adds at x = 0, which gives weight[0] squared.
                                                                        int[] search = ArrayHelpers.IndexesOf<byte>(Rasi.Take(10), Convert.ToByte(Rasi[SettingValue[MDADPDnex]])).Where(x => x != SettingValue[MDADPDnex]).ToArray();
                                                                        ArrayHelpers.ForEachIndexed<int>(search, delegate(int x, int n)
                                                                        {
                                                                            FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLordInHouseofPlanet[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][j][x] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLordInHouseofPlanet[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][j][0]);
                                                                        });
                                                                    }
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                }
                                                            }


                                                            /////////////////////////////////////////////////////////////////////////////
                                                            if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[6])))
                                                            {
                                                                for (int i = 0; i < 10; i++)
                                                                {
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                    if (Convert.ToBoolean(Convert.ToByte(S[i].Split(',')[0])))
                                                                    {
                                                                        // Sub-rule 6: Lord_of_Planet of the dasha lord's
                                                                        // sign picks the weight, from the same
                                                                        // DashaLordInHouseofPlanet table sub-rule 5 uses.
                                                                        int temp2 = (byte)objAstro.Lord_of_Planet(Convert.ToInt32(Rasi[SettingValue[MDADPDnex]]));
                                                                        FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLordInHouseofPlanet[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][i][temp2] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLordInHouseofPlanet[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][i][0]);
                                                                    }
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                }
                                                            }
                                                            if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[7])))
                                                            {
                                                                for (int i = 0; i < 10; i++)
                                                                {
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                    if (Convert.ToBoolean(Convert.ToByte(S[i].Split(',')[0])))
                                                                    {
                                                                        // Sub-rule 7: the nakshatra lord is PlanetOrder at
                                                                        // the dasha lord's natal nakshatra, folded into 0 to
                                                                        // 8 by FloorRemainder with 9. Nakshatra 12, for
                                                                        // example, gives PlanetOrder[3].
                                                                        int temp2 = (byte)CalculationHelpers.PlanetOrder[(int)CalculationHelpers.FloorRemainderFloat(Nav[SettingValue[MDADPDnex]], 9f)];
                                                                        FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLordInNakofPlanet[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][i][temp2] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLordInNakofPlanet[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][i][0]);
                                                                    }
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                }
                                                            }
                                                            if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[8])))
                                                            {
                                                                for (int i = 0; i < 10; i++)
                                                                {
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                    if (Convert.ToBoolean(Convert.ToByte(S[i].Split(',')[0])))
                                                                    {
                                                                        int temp = CalculationHelpers.PlanetOrder[(int)CalculationHelpers.FloorRemainderFloat(Nav[SettingValue[MDADPDnex]], 9f)];
                                                                        // Sub-rule 8 takes the same nakshatra lord and picks
                                                                        // the weight by that lord's house from
                                                                        // GetHousePosition.
                                                                        int temp2 = (byte)objAstro.GetHousePosition((byte)temp, Rasi, true);
                                                                        FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLordInNakofPlanetInHouse[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][i][temp2] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLordInNakofPlanetInHouse[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][i][0]);
                                                                    }
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                }
                                                            }
                                                            /////////////////////////////////////////////////////////////////////////////
                                                            if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[9])))
                                                            {
                                                                for (int j = 0; j < 10; j++)
                                                                {
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                    if (Convert.ToBoolean(Convert.ToByte(S[j].Split(',')[0])))
                                                                    {
                                                                        // Sub-rule 9 takes the same nakshatra lord and adds
                                                                        // squared DashaLord weights for each house it rules.
                                                                        int temp = CalculationHelpers.PlanetOrder[(int)CalculationHelpers.FloorRemainderFloat(Nav[SettingValue[MDADPDnex]], 9f)];
                                                                        int[] search = objAstro.Lord_of_House((byte)temp, Rasi, true);
                                                                        if (search != null)
                                                                        {
                                                                            ArrayHelpers.ForEachIndexed<int>(search, delegate(int x, int n)
                                                                            {
                                                                                FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLord[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][j][x + 1][0] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLord[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][j][x + 1][0]);
                                                                            });
                                                                        }
                                                                    }
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                }
                                                            }
                                                        }
                                                    }

                                                    /////////////////////////////////////////////////////////////////////////////
                                                    else if (A[0] == "LordPlnAspects")
                                                    {
                                                        // LordPlnAspects: flag 0 switches the group on, and
                                                        // flags 1 to 5 each enable a sub-rule that runs per
                                                        // enabled DashaPln planet. PlanetAspects is read at
                                                        // the dasha lord minus 1, so the lord must be at
                                                        // least 1.
                                                        if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[0])))
                                                        {
                                                            if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[1])))
                                                            {
                                                                for (int i = 0; i < 10; i++)
                                                                {
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                    if (Convert.ToBoolean(Convert.ToByte(S[i].Split(',')[0])))
                                                                    {
                                                                        // Sub-rule 1: for each aspect offset of the dasha
                                                                        // lord, the aspected house is WrapToTwelve of the
                                                                        // lord's house minus 1 plus the offset. House 3 and
                                                                        // offset 7 give WrapToTwelve(9), and that house
                                                                        // picks the AspectsHouse weight.
                                                                        aspectParts = GlobalState.ReportCache.PlanetAspects[SettingValue[MDADPDnex] - 1].Split(',');
                                                                        int temp1 = objAstro.GetHousePosition(SettingValue[MDADPDnex], Rasi, true) - 1;
                                                                        for (int j = 0; j < aspectParts.Length; j++)
                                                                            if (aspectParts[j].ToString() != "")
                                                                            {
                                                                                int temp = (byte)CalculationHelpers.WrapToTwelve(temp1 + Convert.ToInt32(aspectParts[j]));
                                                                                FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.AspectsHouse[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][i][temp] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.AspectsHouse[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][i][0]);
                                                                            }
                                                                    }
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                }
                                                            }
                                                            /////////////////////////////////////////////////////////////////////////////
                                                            if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[2])))
                                                            {
                                                                for (int j = 0; j < 10; j++)
                                                                {
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                    if (Convert.ToBoolean(Convert.ToByte(S[j].Split(',')[0])))
                                                                    {
                                                                        // Sub-rule 2 runs only for lords below 8. For each
                                                                        // aspect offset, bodies 1 to 9 whose sign equals
                                                                        // WrapToTwelve(lord's sign + offset - 1) are the
                                                                        // aspected planets. The houses each of them rules
                                                                        // add squared DashaLord weights.
                                                                        aspectParts = GlobalState.ReportCache.PlanetAspects[SettingValue[MDADPDnex] - 1].Split(',');
                                                                        for (int i = 0; i < aspectParts.Length; i++)
                                                                            if (aspectParts[i].ToString() != "" && SettingValue[MDADPDnex] < 8)
                                                                            {
                                                                                for (int l = 1; l <= 9; l++)
                                                                                    if (Rasi[l] == CalculationHelpers.WrapToTwelve(Rasi[SettingValue[MDADPDnex]] + Convert.ToInt32(aspectParts[i]) - 1))
                                                                                    {
                                                                                        int[] search = objAstro.Lord_of_House(l, Rasi, true);
                                                                                        if (search != null)
                                                                                        {
                                                                                            ArrayHelpers.ForEachIndexed<int>(search, delegate(int x, int n)
                                                                                            {
                                                                                                FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLord[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][j][x + 1][0] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLord[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][j][x + 1][0]);
                                                                                            });
                                                                                        }
                                                                                    }
                                                                            }
                                                                    }
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                }
                                                            }

                                                            /////////////////////////////////////////////////////////////////////////////
                                                            if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[3])))
                                                            {
                                                                for (int j = 0; j < 10; j++)
                                                                {
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                    if (Convert.ToBoolean(Convert.ToByte(S[j].Split(',')[0])))
                                                                    {
                                                                        // Sub-rule 3 finds the same aspected bodies k and
                                                                        // picks the AspectsPlanet weight by k.
                                                                        aspectParts = GlobalState.ReportCache.PlanetAspects[SettingValue[MDADPDnex] - 1].Split(',');
                                                                        for (int l = 0; l < aspectParts.Length; l++)
                                                                            if (aspectParts[l].ToString() != "" && SettingValue[MDADPDnex] < 8)
                                                                                for (int k = 1; k <= 9; k++)
                                                                                    if (Rasi[k] == CalculationHelpers.WrapToTwelve(Rasi[SettingValue[MDADPDnex]] + Convert.ToInt32(aspectParts[l]) - 1))
                                                                                    {
                                                                                        FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.AspectsPlanet[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][j][k] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.AspectsPlanet[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][j][0]);
                                                                                    }
                                                                    }
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                }
                                                            }

                                                            /////////////////////////////////////////////////////////////////////////////
                                                            if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[4])))
                                                            {
                                                                for (int j = 0; j < 10; j++)
                                                                {
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                    if (Convert.ToBoolean(Convert.ToByte(S[j].Split(',')[0])))
                                                                    {
                                                                        // Sub-rule 4 works the other way round. Planets 1 to
                                                                        // 7 whose aspect offsets land on the dasha lord's
                                                                        // sign, under the same WrapToTwelve test, add
                                                                        // squared DashaLord weights for the houses they
                                                                        // rule.
                                                                        for (int i = 1; i <= 7; i++)
                                                                        {
                                                                            aspectParts = GlobalState.ReportCache.PlanetAspects[i - 1].Split(',');
                                                                            for (int l = 0; l < aspectParts.Length; l++)
                                                                                if (aspectParts[l].ToString() != "" && (Rasi[SettingValue[MDADPDnex]]) == CalculationHelpers.WrapToTwelve(Rasi[i] + Convert.ToInt32(aspectParts[l]) - 1))
                                                                                {
                                                                                    int[] search = objAstro.Lord_of_House(i, Rasi, true);
                                                                                    if (search != null)
                                                                                    {
                                                                                        ArrayHelpers.ForEachIndexed<int>(search, delegate(int x, int n)
                                                                                        {
                                                                                            FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLord[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][j][x + 1][0] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.DashaLord[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][j][x + 1][0]);
                                                                                        });
                                                                                    }
                                                                                }
                                                                        }
                                                                    }
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                }
                                                            }

                                                            /////////////////////////////////////////////////////////////////////////////
                                                            if (Convert.ToBoolean(Convert.ToByte(A[1].Split(',')[5])))
                                                            {
                                                                for (int j = 0; j < 10; j++)
                                                                {
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                    if (Convert.ToBoolean(Convert.ToByte(S[j].Split(',')[0])))
                                                                    {
                                                                        // Sub-rule 5 finds the same aspecting planets i and
                                                                        // picks the AspectedByPlanet weight by i.
                                                                        for (int i = 1; i <= 7; i++)
                                                                        {
                                                                            aspectParts = GlobalState.ReportCache.PlanetAspects[i - 1].Split(',');
                                                                            for (int l = 0; l < aspectParts.Length; l++)
                                                                                if (aspectParts[l].ToString() != "" && (Rasi[SettingValue[MDADPDnex]]) == CalculationHelpers.WrapToTwelve(Rasi[i] + Convert.ToInt32(aspectParts[l]) - 1))
                                                                                {
                                                                                    FilterTypeResult = FilterTypeResult + (GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.AspectedByPlanet[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][j][i] * GlobalState.ReportCache.ResearchVariables._ResearchTypeVariables[VariableNo][FilterNo][ResultI][ChartType][sexIndex]._DashaVariablesForResearch.AspectedByPlanet[Convert.ToInt32(DallaRa.GlobalFunction.ActiveSet.Sex)][MDADPDnex][j][0]);
                                                                                }
                                                                        }
                                                                    }
                                                                    /////////////////////////////////////////////////////////////////////////////
                                                                }
                                                            }
                                                        }
                                                    }
                                                    #endregion
                                                    /*------------Dasha--sensitive---End-------------*/
                                                }
                                            }
                                        }
                                        // sexIndex advances even when the index was skipped above,
                                        // so the loop always ends after sexend.
                                        sexIndex = (byte)(sexIndex + 1);
                                    }
                                }
                            }
                        }
                    }
                    // Value is the signed sum rounded to two decimals by formatting with f2 and
                    // parsing back under the current culture. For example, 12.3456 is stored as
                    // 12.35.
                    result = FilterTypeResult;
                    value[YearsFrom1591] = Math.Abs(result);
                    row["Value"] = Convert.ToDouble(string.Format("{0:f2}", result));
                    dtData.Rows.Add(row);
                    result = 0;
                    // The sum is zeroed here, so each month starts from 0. The shared ReportCache
                    // and SqlCache values are not reset between months.
                    FilterTypeResult = 0;
                }
            #endregion
            #region calculation                
            // valuef holds the rounded Values. dtData has exactly endYear rows at this point, so
            // the loop fills every entry before SmoothPercentages smooths the series with
            // SmoothLevel.
            float[] valuef = new float[endYear];
            for (int i = 0; i < dtData.Rows.Count; i++)
            { valuef[i] = Convert.ToSingle(dtData.Rows[i]["Value"]); }
            ///////////////////////////////////////////////////////////////////////////////
            float[] fSmoothSA = objcalc.SmoothPercentages(valuef, valuef.Length, SmoothLevel);
            // CountAgeDistribution returns a jagged array read by age index for rows and by sex
            // for columns. The copy below reads column ActiveSet.Sex, so Sex must be a valid
            // column index in each row.
            float[][] fSmoothingCoef = objcalc.CountAgeDistribution(GlobalState.SqlCache.AgeTable, GlobalState.SqlCache.AgeField, false);
            // There is one entry per row of the distribution. Entries 0 and the last stay 0,
            // because the copy loop runs only from 1 to Length - 2.
            float[] fSmoothingCoefx = new float[fSmoothingCoef.Length];
            int p = 0;
            for (int i = 0; i < fSmoothingCoefx.Length; i++)
                for (int j = 0; j < 2; j++)
                {
                    p = p + Convert.ToInt32(fSmoothingCoef[i][j]);
                }
            for (int i = 1; i < fSmoothingCoefx.Length - 1; i++)
            {
                fSmoothingCoefx[i] = fSmoothingCoef[i][DallaRa.GlobalFunction.ActiveSet.Sex];
            }

            // The age series is smoothed with the same SmoothLevel, over AgeTable.Rows.Count
            // values.
            float[] fSmoothAge = objcalc.SmoothPercentages(fSmoothingCoefx, GlobalState.SqlCache.AgeTable.Rows.Count, SmoothLevel);
            ///////////////////////////////////////////////////////////////////////////////
            float[] fSmoothAgex = new float[fSmoothAge.Length + 10];
            #region
            // refch ends as the last index whose smoothed age value, divided by 1.7, exceeds 1. It
            // stays 0 when none does.
            int refch = 0;
            for (int i = 0; i < fSmoothAge.Length; i++)
            {
                // Each value is divided by 1.7, capped at 1, and otherwise rounded to two
                // decimals. For example, 2.04 becomes 1 and 0.85 becomes 0.5.
                if ((fSmoothAge[i] / (1.7)) > 1)
                    refch = i;
                fSmoothAge[i] = ((fSmoothAge[i] / (1.7)) > 1) ? 1 : Convert.ToSingle(string.Format("{0:f2}", (fSmoothAge[i] / (1.7))));
            }
            // Entries up to refch are kept, with values below 0.1 set to 0. The 11 entries after
            // refch are set to 1. The rest are the original entries from refch + 1 onward, shifted
            // right by 11 and again zeroed below 0.1. With refch = 40, entries 41 to 51 become 1
            // and entry 52 takes the old entry 41.
            for (int i = 0; i <= refch; i++)
            {
                fSmoothAgex[i] = (fSmoothAge[i] < 0.1) ? 0 : fSmoothAge[i];
            }
            for (int i = refch + 1; i <= (refch + 11); i++)
            {
                fSmoothAgex[i] = 1;
            }
            // fSmoothAgex is only 10 entries longer than fSmoothAge, so the shifted tail reads up
            // to entry Length - 2 and the last original entry is dropped. The run of ones fits
            // only while refch is at most Length - 2.
            for (int i = refch + 12; i < fSmoothAgex.Length; i++)
            {
                fSmoothAgex[i] = (fSmoothAge[i - 11] < 0.1) ? 0 : fSmoothAge[i - 11];
            }
            #endregion
            // Only the first fSmoothAge.Length entries are copied back, which cuts the shifted
            // tail off at the original length.
            for (int i = 0; i < fSmoothAge.Length; i++)
            {
                fSmoothAge[i] = fSmoothAgex[i];
            }
            int intAge = 0;
            // Each output row gets its smoothed value and the age factor of its 12-month block, so
            // row 30 uses intAge = 2. Rows reach 1199, so intAge reaches 99 and fSmoothAge must
            // hold at least 100 entries.
            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                dtData.Rows[i]["Smooth"] = Convert.ToDouble(string.Format("{0:f2}", fSmoothSA[i]));
                intAge = Convert.ToInt32(Math.Truncate((float)i / (float)12));
                dtData.Rows[i]["Age"] = Convert.ToDouble(string.Format("{0:f2}", fSmoothAge[intAge]));
                // ValueAge and SmoothAge are the plain and smoothed values weighted by the same
                // age factor, each rounded to two decimals like Value.
                dtData.Rows[i]["ValueAge"] = Convert.ToDouble(string.Format("{0:f2}", fSmoothAge[intAge] * valuef[i]));
                dtData.Rows[i]["SmoothAge"] = Convert.ToDouble(string.Format("{0:f2}", Convert.ToDouble(fSmoothSA[i]) * fSmoothAge[intAge]));
            }
            ///////////////////////////////////////////////////////////////////////////////
            DallaRa.GlobalFunction.ActiveSet = null;
            // The grid is detached from its old source before it is bound to the new table's
            // DefaultView. Setting ItemsSource has to happen on the thread that owns
            // dataSampleView, so the whole method runs there.
            dataSampleView.ItemsSource = null;
            dataSampleView.ItemsSource = dtData.DefaultView;
            #endregion
            //////////////////////
        }
        #endregion
    }
}

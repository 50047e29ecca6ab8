/*
 * Builds the research results for one named rule: it reads the rule's formula rows from
 * ResearchFormula, builds the chart table once, then runs every combination that each row's
 * comma-separated flag fields switch on. A combination is a position index n, a position-filter
 * value bv, a chart type k and a sex s. Each one refilters the chart rows into the shared working
 * table on the new HoroscopeChart held in GlobalState.ReportCache, regroups those rows through
 * ApplyFilterMode, computes counts and passes them to AddResearchRows. Settings that the rule does
 * not store are read from GlobalState.SqlCache, and some of them are read unconditionally. When
 * IsSave is set, rows for saving are written and cleared after each formula row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using DallaRa;
using System.Windows.Forms;
using Horoscope;

public sealed partial class ChartDataBuilder
{
    /// <summary>
    /// Returns the display table that AddResearchRows fills across all formula rows. If RuleName
    /// has no formula rows, the method returns a table with no columns and does nothing else. fn is
    /// passed on unchanged to DBModule.GetDataTable and LoadFormulaSettings.
    /// </summary>
    public DataTable BuildResearchTable(string RuleName, string fn,bool IsSave,string SaveType)
    {
        // From here on, astVars is the object now held in GlobalState.ReportCache, so every
        // assignment to astVars below lands in that global instance rather than in the one an
        // earlier call filled.
        GlobalState.ReportCache = null;
        GlobalState.ReportCache = new HoroscopeChart();
        var astVars = GlobalState.ReportCache;
        // HoroscopeChart makes no lists of its own: the subgroup lists that ApplyFilterMode fills
        // each pass are made here, as Fixedpagelayout.ResearchComboSelection makes SqlCache's.
        astVars.SubGroupFolderNos = new ArrayList();
        astVars.SubGroupFolderLists = new ArrayList();
        astVars.SubGroupNames = new ArrayList();
        astVars.SubGroupNumbers = new ArrayList();
        // Holds the counts array from the latest pass, which is CategoryCounts or, for Match
        // rules, SampleCounts. Each AddResearchRows call receives it.
        int[] bitValues = null;           
        // Passed by reference to every AddResearchRows call, so whatever value one call leaves
        // carries into the next pass and the next formula row instead of restarting at 1.
        long sno = 1;
        // Sex letter and selected row count, for example "F-17"; for Match rules it is reset to
        // the pair count.
        var pn2 = "";


        // Indexed by the sex loop variable s: 0 is "M", 1 is "F" and 2 is "N". The same s also
        // forms the subdirdetail prefix in the row filter below.
        var sex = new string[] { "M", "F","N" };
        // plntsNm2 supplies the filter labels and plntsNm the ResultTableOne column names used by
        // the mode 0 condition; the two arrays differ only at index 0.
        var plntsNm2 = new string[] { "L", "Sun", "Mon", "Mar", "Mer", "Jup", "Ven", "Sat", "Rah", "Ket" };
        var plntsNm = new string[] { "Asc", "Sun", "Mon", "Mar", "Mer", "Jup", "Ven", "Sat", "Rah", "Ket" };


        #region Resources
        System.Resources.ResourceManager rm = GlobalState.SetLanguageByIndex(0);
        var astChartTypeNm = GlobalState.ExpandTemplateSegments(rm.GetString("AstroChartTypeNm"), ref rm).Skip(1).Take(24).ToArray();
        var plntNm = GlobalState.ExpandTemplateSegments(rm.GetString("AstroPlanetNm3"), ref rm);

        #endregion


        // Doubling single quotes keeps a rule name that contains an apostrophe inside one SQL
        // literal, and a null RuleName becomes an empty string. Ordering by RuleNo fixes the order
        // in which formula rows are run and saved.
        string sqlStr = "Select * from ResearchFormula where RuleName='"+(RuleName ?? "").Replace("'", "''")+"' order by RuleNo";
    
        DataTable dt= DBModule.GetDataTable(sqlStr, fn, false);
        DataTable dtresult= new DataTable();
        if (dt.Rows.Count == 0) return dtresult;
        // The display table returned to the caller; nothing in this method clears it, so it
        // gathers rows from every formula row.
        dtresult.Columns.AddRange(new DataColumn[11] {new DataColumn("SNo", typeof(Int64)),
                                 new DataColumn("Filter", typeof(string)), 
                                 new DataColumn("Chart", typeof(string)), 
                                 new DataColumn("Sex",typeof(string)),
                                 new DataColumn("Graph",typeof(string)),
                                 new DataColumn("GraphValues",typeof(string)),
                                 new DataColumn("ResearchType",typeof(string)),
                                  new DataColumn("Chi",typeof(string)),
                                 new DataColumn("PV", typeof(string)),
                                 new DataColumn("Weight", typeof(string)),
                                 new DataColumn("Records", typeof(string))});

        DataTable dtresult2= new DataTable();
        if (dt.Rows.Count == 0) return dtresult2;
        // The save table, which adds rule, option and filter-index columns. When IsSave is set it
        // is written and emptied after each formula row.
        dtresult2.Columns.AddRange(new DataColumn[14] {new DataColumn("SNo", typeof(Int64)),
                                 new DataColumn("Filter", typeof(string)), 
                                 new DataColumn("Chart", typeof(string)),
                                 new DataColumn("Sex",typeof(string)),
                                 new DataColumn("Graph",typeof(string)),
                                 new DataColumn("GraphValues",typeof(string)),
                                 new DataColumn("ResearchType",typeof(string)),
                                new DataColumn("RuleNo",typeof(int)),
                                new DataColumn("CalcOpt",typeof(int)),
                                new DataColumn("SexOpt",typeof(int)),
                                new DataColumn("Weight",typeof(string)),
                                new DataColumn("CalculationOptions",typeof(string)),
                                new DataColumn("FilterIndex",typeof(int)),
                                new DataColumn("FilterOption",typeof(int))                        
        });

        var sqlCalc = "";
        // These bounds and sex settings are assigned only inside matching branches, so a row whose
        // flags match no branch reuses the values from the previous pass. At the start, charts = 1
        // and fltr = 1 run bv once with 1, and sexOption = 0 with sexloop = 1 runs s over 0 and 1.
        byte charts = 1;
        byte fltr = 1;          
        var filterNm = "";
        byte sexOption = 0;
        byte sexloop = 1;
        byte sexloop2 = 0;
        string calculationOptions="";

        var dbEnabled = false;
        // Only the first formula row decides where the database, path, event and group settings
        // come from, and they are loaded once for the whole call.
        if (Convert.ToBoolean(Convert.ToByte(dt.Rows[0]["DataBaseOption"])))
        {
            dbEnabled = true;                
        }
        // Defaults taken from the cache; the else branch resets both to 0 when the rule carries
        // its own database settings.
        var filterOption = GlobalState.SqlCache.SignCount;
        var graphOption = GlobalState.SqlCache.AspectCount;
        if (dbEnabled)
        {
            astVars.DataBaseName = GlobalState.SqlCache.DataBaseName;
            astVars.PathName = GlobalState.SqlCache.PathName;
            astVars.PathArray = GlobalState.SqlCache.PathArray;
            astVars.EventColumnName = GlobalState.SqlCache.EventColumnName;
            astVars.EventName = GlobalState.SqlCache.EventName;

            astVars.GroupName = GlobalState.SqlCache.GroupName;
            astVars.ColumnName = GlobalState.SqlCache.ColumnName;
            astVars.SubGroupName = GlobalState.SqlCache.SubGroupName;
            astVars.CategoryMode = GlobalState.SqlCache.CategoryMode;
        }
        else
        { 

        astVars.DataBaseName= dt.Rows[0]["DatabaseName"].ToString();
        astVars.PathName = dt.Rows[0]["PathName"].ToString();
        astVars.PathArray = dt.Rows[0]["PathArray"].ToString();
        astVars.EventColumnName = dt.Rows[0]["EventColumnName"].ToString();
        astVars.EventName = dt.Rows[0]["EventName"].ToString();

        astVars.GroupName = dt.Rows[0]["GroupName"].ToString();
        astVars.ColumnName = dt.Rows[0]["GroupColumnName"].ToString();
        astVars.SubGroupName = dt.Rows[0]["SubGroupName"].ToString();
        // The group index stored with the rule becomes CategoryMode, which every ApplyFilterMode
        // call below receives.
        astVars.CategoryMode = Convert.ToByte(dt.Rows[0]["GroupIndex"]);

        filterOption = 0;
        graphOption = 0;
    }
        // Flag list: if the first flag is 1, the cached degree mode is used; otherwise DegreeMode
        // becomes the index of the last later flag set to 1. If none is set, DegreeMode is left as
        // the new chart object has it.
        var calcdegree = dt.Rows[0]["Degree"].ToString().Split(',');
        if (Convert.ToBoolean(Convert.ToByte(calcdegree[0])))
        {
            astVars.DegreeMode = GlobalState.SqlCache.DegreeMode;
        }
        else
        {
            // For example, "0,0,1,1" sets DegreeMode to 1 at ii = 1 and then overwrites it with 2
            // at ii = 2, so the last set flag wins.
            for (byte ii = 0; ii < calcdegree.Length-1; ii++)
            {
                if (Convert.ToBoolean(Convert.ToByte(calcdegree[ii + 1])))
                {
                    astVars.DegreeMode = ii;
                }
            }
        }
        var yearParts1 = astVars.PathArray.Split(',');
        // The last comma-separated element of PathArray, parsed as an integer, for example 5 from
        // "x,y,5"; a non-numeric last element makes Convert.ToInt32 throw.
        var arrIter = Convert.ToInt32(yearParts1[yearParts1.Length - 1]);
        // Counts the comma-separated sub-group names before SubGroupName is overwritten inside the
        // loop; this original count is what AddResearchRows receives.
        var arrayLength = Convert.ToByte((astVars.SubGroupName).Split(',').Length);



        // Built once per call; every pass below only selects rows from this table.
        astVars.ResultTableOne = BuildChartTable(arrIter, astVars.DataBaseName, astVars.EventColumnName,astVars.DegreeMode,filterOption,graphOption);        

        astVars.ResearchRecords = new DataTable(); astVars.MatchRecords = new DataTable(); astVars.TestMatchRecords = new DataTable();
        // The three working tables get ResultTableOne's column names and types but no rows, so
        // rows copied by column name line up.
        for (int ff = 0; ff < astVars.ResultTableOne.Columns.Count; ff++)
        {
            astVars.ResearchRecords.Columns.Add(new DataColumn(astVars.ResultTableOne.Columns[ff].ColumnName, astVars.ResultTableOne.Columns[ff].DataType));
            astVars.MatchRecords.Columns.Add(new DataColumn(astVars.ResultTableOne.Columns[ff].ColumnName, astVars.ResultTableOne.Columns[ff].DataType));
            astVars.TestMatchRecords.Columns.Add(new DataColumn(astVars.ResultTableOne.Columns[ff].ColumnName, astVars.ResultTableOne.Columns[ff].DataType));
        }
        

        // Sized by the number of formula rows, cast to byte.
        astVars.FormulaTable = new FormulaTable((byte)dt.Rows.Count);

        for (byte ij = 0; ij < dt.Rows.Count; ij++)
        {
            calculationOptions = dt.Rows[ij]["CalculationOptions"].ToString();
            // Filter flags: element 0 chooses whether UseEqualHouses follows the cache or is
            // forced true, and elements 1 to 10 enable positions n = 0 to 9. For example,
            // "0,0,1,0,..." forces equal houses and runs only n = 1. The field needs at least 11
            // elements.
            var filter = dt.Rows[ij]["Filter"].ToString().Split(',');

            if (Convert.ToBoolean(Convert.ToByte(filter[0])))
            {
                if (GlobalState.SqlCache.UseEqualHouses)
                {
                    astVars.UseEqualHouses = true;
                }
                else
                {
                    astVars.UseEqualHouses = false;
                }
            }
            else
            {
                astVars.UseEqualHouses = true; 
            }

            for (byte n = 0; n < 10; n++)
            {
                var arrfilterOption = dt.Rows[ij]["Filter"].ToString().Split(',');
                if (Convert.ToBoolean(Convert.ToByte(arrfilterOption[n + 1])))
                {
                    // FilterOption flags: element 0 takes the cached mode, and otherwise the first
                    // of elements 1 to 6 that is set chooses mode 0 to 5. Modes 0 to 4 run bv from
                    // 1 to 12, 27, 36, 24 and 36 respectively.
                    if (Convert.ToBoolean(Convert.ToByte(dt.Rows[ij]["FilterOption"].ToString().Split(',')[0])))
                    {
                        // A cached mode outside 0 to 4 matches no branch here, so charts and fltr
                        // keep their previous values.
                        if (GlobalState.SqlCache.PositionFilterMode == 0)
                        {
                            charts = 12;
                            fltr = 1;
                        }
                        else if (GlobalState.SqlCache.PositionFilterMode == 1)
                        {
                            charts = 27;
                            fltr = 1;
                        }
                        else if (GlobalState.SqlCache.PositionFilterMode == 2)
                        {
                            charts = 36;
                            fltr = 1;
                        }
                        else if (GlobalState.SqlCache.PositionFilterMode == 3)
                        {
                            charts = 24;
                            fltr = 1;
                        }
                        else if (GlobalState.SqlCache.PositionFilterMode == 4)
                        {
                            charts = 36;
                            fltr = 1;
                        }
                        astVars.PositionFilterMode = GlobalState.SqlCache.PositionFilterMode;
                    }
                    else
                    {
                        if (Convert.ToBoolean(Convert.ToByte(dt.Rows[ij]["FilterOption"].ToString().Split(',')[1])))
                        {
                            astVars.PositionFilterMode = 0;
                            charts = 12;
                            fltr = 1;
                        }
                        else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[ij]["FilterOption"].ToString().Split(',')[2])))
                        {
                            astVars.PositionFilterMode = 1;
                            charts = 27;
                            fltr = 1;
                        }
                        else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[ij]["FilterOption"].ToString().Split(',')[3])))
                        {
                            astVars.PositionFilterMode = 2;
                            charts = 36;
                            fltr = 1;
                        }
                        else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[ij]["FilterOption"].ToString().Split(',')[4])))
                        {
                            astVars.PositionFilterMode = 3;
                            charts = 24;
                            fltr = 1;                                 
                        }
                        else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[ij]["FilterOption"].ToString().Split(',')[5])))
                        {
                            astVars.PositionFilterMode = 4;
                            charts = 36;
                            fltr = 1;
                        }
                        else if (Convert.ToBoolean(Convert.ToByte(dt.Rows[ij]["FilterOption"].ToString().Split(',')[6])))
                        {
                            // Both bounds are 0, so the bv loop runs exactly once with bv = 0.
                            // That skips the position condition and labels the pass "No Filter".
                            astVars.PositionFilterMode = 5;
                            charts = 0;
                            fltr = 0;
                        }
                    }

                    // Inclusive range; for example, mode 1 runs 27 passes with bv from 1 to 27.
                    for (var bv = fltr; bv <= charts; bv++)
                    {
                        // Sex flags: element 0 takes the cached choice, and otherwise elements 1
                        // to 3 choose s = 0, 1 or 2 alone, while element 4 runs both 0 and 1.
                        var sexOptions = dt.Rows[ij]["Sex"].ToString().Split(',');

                        if (Convert.ToBoolean(Convert.ToByte(sexOptions[0])))
                        {
                            if (GlobalState.SqlCache.BothSexes)
                            {
                                // Both sexes: s runs over 0 and 1, and sexloop2 = 3 tells
                                // AddResearchRows that this is the combined case.
                                sexOption =  0; sexloop = 1;  sexloop2 = 3;
                            }
                            else if (GlobalState.SqlCache.SexOption == 0)
                            {
                                sexOption = 0; sexloop = 0; sexloop2 = 0;
                            }
                            else if (GlobalState.SqlCache.SexOption == 1)
                            {
                                sexOption = 1; sexloop = 1; sexloop2 = 1;
                            }
                            else if (GlobalState.SqlCache.SexOption == 2)
                            {
                                sexOption = 2; sexloop = 2; sexloop2 = 2;
                            }

                        }
                        else if(Convert.ToBoolean(Convert.ToByte( sexOptions[1])))
                        {
                            sexOption = 0; sexloop = 0; sexloop2 = 0;
                        }
                        else if (Convert.ToBoolean(Convert.ToByte(sexOptions[2])))
                        {
                            sexOption = 1; sexloop = 1; sexloop2 = 1;
                        }
                        else if (Convert.ToBoolean(Convert.ToByte(sexOptions[3])))
                        {
                            sexOption = 2; sexloop = 2; sexloop2 = 2;
                        }
                        else if (Convert.ToBoolean(Convert.ToByte(sexOptions[4])))
                        {
                            sexOption = 0; sexloop = 1; sexloop2 = 3;
                        }

                        for (byte k = 0; k < 6; k++)
                        {
                            // ChartType flags 1 to 6 select chart types k = 0..5, with k = 5
                            // mapped to code 12. When the first flag is set, the cached score
                            // level is used once per pass, at k = 0.
                            var arrcharts = dt.Rows[ij]["ChartType"].ToString().Split(',');
                            // Default overwritten on both paths below.
                            byte k2=12;
                            if (Convert.ToBoolean(Convert.ToByte(arrcharts[0])))
                            {
                                if (k > 0) continue;
                                k2 = GlobalState.SqlCache.ChartType;
                                astVars.ShowAspects = UpdateIfChanged(k2, ref astVars.ChartType);
                            }
                            else
                            {
                                if (!Convert.ToBoolean(Convert.ToByte(arrcharts[k + 1]))) continue;
                                k2 = k;
                                // Flag 6 runs as k = 5 but maps to chart code 12.
                                if (k == 5) k2 = 12;
                                astVars.ChartType = MapIndexToSignCode(k2); 
                            }
                                                            

                            // Inclusive range, so sexOption == sexloop gives exactly one pass.
                            for (var s = sexOption; s <= sexloop; s++)
                            {
                                string strCalc;
                                // The condition and label are rebuilt from scratch for each sex
                                // pass, so nothing from an earlier combination leaks in.
                                sqlCalc = "";
                                filterNm = "";

                                // Excludes rows with a null or empty event value whenever an event
                                // column is configured.
                                if (astVars.EventColumnName.Length > 0)
                                {
                                    sqlCalc = astVars.EventColumnName + " IS NOT NULL and " + astVars.EventColumnName + "<>'' ";
                                }

                                if (bv > 0)
                                {
                                    filterNm = plntsNm2[n];
                                   if (astVars.PositionFilterMode == 0)
                                   {
                                        if (sqlCalc.Length > 0) sqlCalc = sqlCalc + " and ";
                                        filterNm = plntsNm2[n] + bv;
                                        // For example, n = 2 and bv = 5 give the condition "Mon
                                        // in(5)" and the label "Mon5".
                                        sqlCalc = sqlCalc + plntsNm[n] + " in(" + bv + ")"; 
                                   }
                                   else if (astVars.PositionFilterMode == 1)
                                   {
                                        if (sqlCalc.Length > 0) sqlCalc = sqlCalc + " and ";
                                        filterNm = "Nx" + n + "-" + bv;
                                        // For example, n = 2 and bv = 5 give "Nx2 in(5)" with the
                                        // label "Nx2-5".
                                        sqlCalc = sqlCalc + "Nx"+n+" in(" + bv + ")";
                                   }
                                    else if (astVars.PositionFilterMode == 2)
                                    {
                                        if (sqlCalc.Length > 0) sqlCalc = sqlCalc + " and ";
                                        filterNm = "Case_Nx" + n + "-" + bv;
                                        sqlCalc = sqlCalc + "Case_Nx" + n + " in(" + bv + ")";
                                    }
                                    else if (astVars.PositionFilterMode == 3 )
                                    {
                                        if (sqlCalc.Length > 0) sqlCalc = sqlCalc + " and ";
                                        // kk4 alternates 1 and 2, and the rasiNames index is
                                        // floor(bv/2 + 0.5). bv = 1 and bv = 2 both give index 1
                                        // with suffixes -1 and -2, bv = 5 and bv = 6 give index 3,
                                        // and bv = 24 gives index 12.
                                        var kk4 = bv % 2 == 0 ? 2 : 1;
                                        var deg2 = rasiNames[Convert.ToInt32(Math.Floor((bv / (double)2) +0.5))] + "-" +kk4;
                                        filterNm = "Rasi" + n + "Deg2-" + deg2;
                                        sqlCalc = sqlCalc + "Rasi" + n + "Deg2='" + deg2 + "'";
                                    }
                                    else if (astVars.PositionFilterMode == 4)
                                    {
                                        if (sqlCalc.Length > 0) sqlCalc = sqlCalc + " and ";
                                        // kk3 cycles 1, 2, 3, and the index is Round(bv/3 + 0.4).
                                        // bv = 1 gives 0.73, bv = 2 gives 1.07 and bv = 3 gives
                                        // 1.4, all rounding to 1, and bv = 36 gives 12. The sums
                                        // never end in .5, so the rounding mode does not matter.
                                        var kk3 = bv % 3 == 0 ? 3 : (bv % 3);
                                        var deg3 = rasiNames[Convert.ToInt32(Math.Round((bv / (double)3) +0.4))] + "-" + kk3;
                                        filterNm = "Rasi" + n + "Deg3-" + deg3;
                                        sqlCalc = sqlCalc + "Rasi" + n + "Deg3='" + deg3 + "'";
                                    }
                                    else if (astVars.PositionFilterMode == 5)
                                    {
                                        filterNm = "";
                                    }
                                }
                                // This count covers the event and position conditions but not the
                                // sex condition, so the label, for example "Mon5-42", can exceed
                                // the row count in pn2.
                                var drs = astVars.ResultTableOne.Select(sqlCalc);
                                if (filterNm.Length > 0)
                                {
                                    filterNm = filterNm + "-" + drs.Length;
                                }
                                else
                                {
                                    filterNm = "No Filter";
                                }
                                // s = 0 or 1 keeps rows whose subdirdetail starts with "0," or
                                // "1,". s = 2 adds no sex condition and keeps every row that
                                // passed the earlier conditions.
                                if (s < 2)
                                {
                                    if (sqlCalc.Length > 0) sqlCalc = sqlCalc + " and ";
                                    sqlCalc = sqlCalc +" subdirdetail like '"+ s + ",%'";  
                                }
                                


                                // An empty condition selects all rows; sorting by SubDirName sets
                                // the order in which rows enter the working table.
                                drs = astVars.ResultTableOne.Select(sqlCalc, "SubDirName ASC");
                                // The working table is refilled from scratch for each combination,
                                // so its contents always reflect only the current filter; UseHouseSystem
                                // is cleared so that a Match rule filters its pair rows anew below.
                                astVars.ResearchRecords.Clear();
                                astVars.UseHouseSystem = false;

                                pn2 = sex[s] + "-" + drs.Length;
                                
                                foreach (var d in drs)
                                {
                                    var dr1 = astVars.ResearchRecords.NewRow();
                                    // Copies by column name, which works because ResearchRecords
                                    // was given ResultTableOne's columns.
                                    for (int ff = 0; ff < astVars.ResearchRecords.Columns.Count; ff++)
                                    {
                                        dr1[astVars.ResearchRecords.Columns[ff].ColumnName] = d[astVars.ResearchRecords.Columns[ff].ColumnName];
                                    }
                                    astVars.ResearchRecords.Rows.Add(dr1);
                                }

                                // Only the names and numbers are reset per pass; the folder lists
                                // passed below are not cleared here.
                                astVars.SubGroupNames.Clear();
                                astVars.SubGroupNumbers.Clear();

                                // SubGroupName is rewritten below from SubGroupNames, so each later
                                // pass reads the list built by the pass before it, not the value
                                // loaded from the rule.
                                var yearParts = astVars.PathArray.Split(',');
                                var careerParts = astVars.SubGroupName.Split(',');

                                for (var careerIndex = 0; careerIndex < careerParts.Length; careerIndex++)
                                {
                                    // Subgroup indexes passed to ApplyFilterMode are 1-based, and
                                    // each call receives the last PathArray value as an integer.
                                    ApplyFilterMode(careerParts[careerIndex], careerIndex + 1, Convert.ToInt32(yearParts[yearParts.Length - 1]), ref astVars.ResearchRecords,astVars.CategoryMode,astVars.DataBaseName,ref astVars.SubGroupFolderLists, ref astVars.SubGroupFolderNos, ref astVars.SubGroupNumbers,ref astVars.SubGroupNames,astVars.ColumnName);
                                }

                                astVars.SubGroupName = "";

                                if (astVars.SubGroupNames.Count > 0)
                                {
                                    foreach (string dn in astVars.SubGroupNames)
                                    {
                                        // For example, the names "A" and "B" build "A,B," before
                                        // the trailing comma is trimmed.
                                        astVars.SubGroupName = astVars.SubGroupName + dn + ",";
                                    }
                                }
                                // Trims the trailing comma. If SubGroupNames is empty, SubGroupName
                                // stays an empty string.
                                if (astVars.SubGroupName.Length > 0)
                                    astVars.SubGroupName = astVars.SubGroupName.Substring(0, astVars.SubGroupName.Length - 1);

                                astVars.SubGroupNameCount = astVars.SubGroupNames.Count;
                                // Runs on every pass; Transit and Dasha rules add their own
                                // calculation after it on the same records.
                                BuildChartStrengths(astVars.ResearchRecords.Rows.Count, astVars.SubGroupNameCount, astVars.ResearchRecords);


                                if (dt.Rows[ij]["ResearchType"].ToString() == "Transit")
                                {
                                    BuildPlanetPositions((astVars.ResearchRecords.Rows.Count), astVars.SubGroupNameCount, astVars.ResearchRecords);
                                }


                                if (dt.Rows[ij]["ResearchType"].ToString() == "Dasha")
                                {
                                    BuildChartData2((astVars.ResearchRecords.Rows.Count), astVars.SubGroupNameCount, astVars.ResearchRecords);
                                }
                                
                                 // These defaults stand unless the Match branch below replaces
                                 // them with the pair counts.
                                 bitValues = astVars.CategoryCounts;
                                strCalc = "";
                                // The lambda appends each value it receives followed by a comma.
                                ArrayHelpers.ForEach(astVars.CategoryCounts, (n2, idx) => strCalc = strCalc + n2 + ",");


                                if (dt.Rows[ij]["ResearchType"].ToString() == "Match")
                                {
                                    // Pair rows are copied and filtered on each Match pass with this
                                    // combination's filter; UseHouseSystem, cleared with the working
                                    // table above, makes AppendPairFilter add the pair condition.
                                    if (!astVars.UseHouseSystem)
                                    {
                                        astVars.UseHouseSystem = true;

                                        // The pair condition is built on top of this pass's full
                                        // condition, including the sex prefix.
                                        var sqlStr2 = AppendPairFilter(sqlCalc);
                                        DataRow[] drs2 = astVars.ResultTableOne.Select(sqlStr2, "Pa_Pair ASC");
                                        CopyMatchingPairRows(drs2);
                                        var yearParts2 = astVars.PathArray.Split(',');
                                        // Uses the subgroup list rebuilt above in this pass, not
                                        // the one loaded from the rule.
                                        var careerParts2 = astVars.SubGroupName.Split(',');
                                        if (careerParts2.Length > 0)
                                        {
                                            for (var careerIndex2 = 0; careerIndex2 < careerParts2.Length; careerIndex2++)
                                            {
                                                ApplyFilterMode(careerParts2[careerIndex2], careerIndex2 + 1, Convert.ToInt32(yearParts2[yearParts2.Length - 1]), ref astVars.MatchRecords,astVars.CategoryMode,astVars.DataBaseName,ref astVars.SubGroupFolderLists,ref astVars.SubGroupFolderNos,ref astVars.SubGroupNumbers, ref astVars.SubGroupNames, astVars.ColumnName);
                                                // The same subgroup is also applied to the cache's
                                                // TestMatchRecords table, not only to MatchRecords.
                                                ApplyFilterMode(careerParts2[careerIndex2], careerIndex2 + 1, Convert.ToInt32(yearParts2[yearParts2.Length - 1]), ref GlobalState.SqlCache.TestMatchRecords, astVars.CategoryMode, astVars.DataBaseName, ref astVars.SubGroupFolderLists, ref astVars.SubGroupFolderNos, ref astVars.SubGroupNumbers,ref astVars.SubGroupNames, astVars.ColumnName);

                                            }
                                        }
                                        else
                                        {
                                            ApplyFilterMode("All", 1, Convert.ToInt32(yearParts2[yearParts2.Length - 1]), ref astVars.MatchRecords, astVars.CategoryMode, astVars.DataBaseName, ref astVars.SubGroupFolderLists, ref astVars.SubGroupFolderNos, ref astVars.SubGroupNumbers, ref astVars.SubGroupNames, astVars.ColumnName);
                                        }
                                    }
                                    
                                    // Runs on every Match pass.
                                    BuildMatchTables(astVars.MatchRecords.Rows.Count, astVars.SubGroupNameCount, astVars.MatchRecords);

                                    bitValues = astVars.SampleCounts;
                                    strCalc = "";

                                    ArrayHelpers.ForEach( astVars.SampleCounts, (n2, idx) => strCalc = strCalc + n2 + ",");
                                    // Integer division halves the pair row count, so 34 or 35 rows
                                    // both give 17.
                                    pn2 = sex[s] + "-" + astVars.MatchRecords.Rows.Count / 2;
                                }                                                           
                                // Removes the trailing comma. This needs at least one count; with
                                // an empty array, strCalc is empty and Substring throws.
                                strCalc = strCalc.Substring(0, strCalc.Length - 1);

                                // n, ij, k, s and bv identify the combination, while arrayLength
                                // is the subgroup count taken before the loop rewrote
                                // SubGroupName.
                                AddResearchRows( bitValues,dt.Rows[ij]["CalculationOptions"].ToString(),dt.Rows[ij]["ResearchType"].ToString(),dt.Rows[ij]["FixedArray"].ToString(), n, ref dtresult,ref sno, filterNm,strCalc,pn2,ij,k, s, bv, arrayLength, ref dtresult2,sexloop2,calculationOptions,dt.Rows[ij]["PV"].ToString());
                            }
                        }
                    }                       
                }
            }
            // Saves this formula row's rows as soon as its passes finish.
            if (IsSave)
            {
                var rf3 = new ResearchFormula();
                rf3.SaveFormula(dtresult2, SaveType);
                // Emptying the table means the next save holds only the next formula row's rows.
                dtresult2.Rows.Clear();
            }
        }

        if (IsSave)
        {
            // Runs once after all formula rows have been processed and saved.
            LoadFormulaSettings(RuleName,fn);
            var rf31 = new ResearchFormula();
            // ResearchRecords holds only the rows of the last combination processed, and the count
            // passed is the length of the last CategoryCounts.
            rf31.SetProbabilityVars(astVars.ResearchRecords, astVars.CategoryCounts.Length, SaveType, astVars.EventColumnName);
        }
        // Only the display table is returned; the save table's rows exist only while the save
        // calls run.
        return  dtresult;
    }
}

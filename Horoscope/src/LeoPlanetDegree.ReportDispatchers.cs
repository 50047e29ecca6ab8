/*
 * Routes the current tab selection of the LeoPlanetDegree control to one calculation and one
 * table, grid or chart builder. The RunStage, RunCategory and RunReportStage methods switch on
 * FirstTabNo, SecondTAbNo or both, and only pick a builder. RunPhaseDispatch first switches on
 * calcPhase and hands off to ComputeAscendantData, ComputePanchangData, ComputeEphemerisData,
 * ComputeRahuKaalData or RunReportDispatch. Those methods call a panchang routine with BirthDate,
 * store its results in instance fields through out or ref arguments, and then call a builder, so
 * the calculation comes before the build. The calculation runs only when languageChange and
 * DisplayMode are both 0; otherwise it is skipped, the fields keep what an earlier call stored,
 * and the builder still runs. Many fields, such as PlanetDegrees, DayTable and DateStrings, are
 * written by several routines, so their contents depend on which calculation ran last.
 */
using System.Windows;
using System.Windows.Controls;
using DallaRa;
using System.Windows.Markup;

namespace Horoscope
{
	/// <summary>
	/// Interaction logic for LeoPlanetDegree.xaml
	/// </summary>
    public sealed partial class LeoPlanetDegree : UserControl, IComponentConnector
    {
        /// <summary>
        /// This runs the house-related views, chosen by SecondTAbNo. Values outside 0 to 2 do nothing.
        /// </summary>
        private void RunStageA()
        {
            // The method reads SecondTAbNo and changes no field itself, so the only effect of a
            // call is the one builder it picks. Each case returns at once, so one call never
            // produces two views.
            switch (this.SecondTAbNo)
            {
                case 0:
                    // Cases 0 and 1 are separate entry points. Choosing 1 calls RenderHouseTable
                    // directly and does not run BuildHouseTable first from here.
                    this.BuildHouseTable();
                    return;
                case 1:
                    this.RenderHouseTable();
                    return;
                case 2:
                    this.RenderPanchHouseList();
                    return;
                default:
                    return;
            }
        }


        /// <summary>
        /// This runs the rasi tables. Only SecondTAbNo 0 and 1 build anything.
        /// </summary>
        private void RunStageB()
        {
            // SecondTAbNo 2 and above, and any negative value, reach default and make no call.
            switch (this.SecondTAbNo)
            {
                case 0:
                    this.RenderRasiLordTable();
                    return; 
                case 1:
                    this.RenderRasiPlanetTable();
                    return;
                default:
                    return;
            }
        }


        /// <summary>
        /// This runs the nakshatra tables, chosen by SecondTAbNo 0 to 3.
        /// </summary>
        private void RunStageC()
        {
            // Each of the four values maps to exactly one builder. A value such as 4 or -1 reaches
            // default and builds nothing.
            switch (this.SecondTAbNo)
            {
                case 0:
                    this.BuildNakshatraTable();
                    return;
                case 1:
                    this.BuildNakshatraGanaTable();
                    return;
                case 2:
                    this.BuildPadaTable();
                    return;
                case 3:
                    this.BuildGandmoolTable();
                    return;
                default:
                    return;
            }
        }


        /// <summary>
        /// BuildPanchKaranTithiTable takes a selector of 1 or 2, fixed by SecondTAbNo 1 or 2.
        /// </summary>
        private void RunStageD()
        {
            // Case 0 calls the parameterless BuildPanchKaranTable, a different method from
            // BuildPanchKaranTithiTable. The selector passed in cases 1 and 2 is a literal, not
            // SecondTAbNo, so the builder receives 1 or 2 even if these cases are renumbered.
            switch (this.SecondTAbNo)
            {
                case 0:
                    this.BuildPanchKaranTable();
                    return;
                case 1:
                    this.BuildPanchKaranTithiTable(1);
                    return;
                case 2:
                    this.BuildPanchKaranTithiTable(2);
                    return;
                default:
                    return;
            }
        }


        /// <summary>
        /// This runs the varga or degree grid. Only SecondTAbNo 0 and 1 build anything.
        /// </summary>
        private void RunStageE()
        {
            // BuildDegreeGrid2 is reached only from case 1 here. Values other than 0 and 1 make no
            // call.
            switch (this.SecondTAbNo)
            {
                case 0:
                    this.BuildVargaGrid();
                    return;
                case 1:
                    this.BuildDegreeGrid2();
                    return;
                default:
                    return;
            }
        }


        /// <summary>
        /// This runs the grids and charts for SecondTAbNo 0 to 7. Other values do nothing.
        /// </summary>
        private void RunStageF()
        {
            // Cases 0 to 2 build grids and cases 3 to 7 render charts. Each case calls one method
            // and returns, so SecondTAbNo 4, for example, produces only the friendship chart.
            switch (this.SecondTAbNo)
            {
                case 0:
                    this.BuildQuadrantGrid();
                    return;
                case 1:
                    this.BuildQuintetGrid();
                    return;
                case 2:
                    this.BuildNumberGrid();
                    return;
                case 3:
                    this.RenderYoniChart();
                    return;
                case 4:
                    this.RenderFriendshipChart();
                    return;
                case 5:
                    this.RenderTriadChart();
                    return;
                case 6:
                    this.RenderBhakootChart();
                    return;
                case 7:
                    this.RenderElementChart();
                    return;
                default:
                    return;
            }
        }


        /// <summary>
        /// This ignores SecondTAbNo and always builds the degree header.
        /// </summary>
        private void RunStageG()
        {
                this.BuildDegreeHeader();
                return;
        }


        /// <summary>
        /// This ignores SecondTAbNo and always builds the degree table.
        /// </summary>
        private void RunStageH()
        {
                this.BuildDegreeTable();
                return;
        }


        /// <summary>
        /// Creates the House_KP calculator on first use and keeps it in houseCalc, so every later
        /// call reuses the same instance instead of constructing a new one.
        /// </summary>
        private void ComputeHouses()
        {
            if (houseCalc == null)
            {
                houseCalc = new House_KP();
            }
            // KPTables runs only when languageChange and DisplayMode are both 0. In any other
            // state the six arrays keep their previous contents, and DisplayPlanetDegrees below
            // still runs on them.
            if (languageChange == 0)
            {
                if (DisplayMode == 0)
                {
                    // All six out arguments are fields, so the results replace FirstPlanetIndexes
                    // through DateNumbers. PlanetDegrees, RasiIndexes and DateNumbers are also
                    // written by several panchang calls in this class, so whichever call ran last
                    // decides what they hold.
                    houseCalc.KPTables(out FirstPlanetIndexes, out SecondPlanetIndexes, out ThirdPlanetIndexes, out RasiIndexes, out PlanetDegrees, out DateNumbers);
                }
            }
            // This runs whether or not the tables were recomputed above.
            this.DisplayPlanetDegrees();
        }


        /// <summary>
        /// Dispatches on FirstTabNo alone and never reads SecondTAbNo. The switch has no default
        /// section, so a value outside 0 to 6 leaves the switch and the method returns without a
        /// call.
        /// </summary>
        private void RunCategoryA()
        {
            switch (this.FirstTabNo)
            {
                case 0:
                    this.BuildAlphabetTable();
                    return;
                case 1:
                    this.BuildPlanetList();
                    return;
                case 2:
                    this.BuildPanchTable();
                    return;
                case 3:
                    this.BuildPlanetTable3();
                    return;
                case 4:
                    this.BuildNumberStoneTable();
                    return;
                case 5:
                    this.BuildOtherStoneTable();
                    return;
                case 6:
                    this.BuildGodMetalColorTable();
                    return;
            }
        }


        /// <summary>
        /// FirstTabNo selects the report group, and each group then switches on SecondTAbNo.
        /// </summary>
        private void RunCategoryB()
        {
            switch (this.FirstTabNo)
            {
                case 0:
                    this.RunReportStageA();
                    return;
                case 1:
                    this.RunReportStageB();
                    return;
                case 2:
                    this.RunReportStageC();
                    return;
                // FirstTabNo 3 and above, or a negative value, make no call, and SecondTAbNo is
                // then not consulted at all.
                default:
                    return;
            }
        }


        /// <summary>
        /// Several case pairs pass SecondTAbNo itself, so one builder serves two sub-options. For example,
        /// 1 and 2 both go to BuildSiddhiAmritGrid. The case order is not numeric, but each value
        /// still matches only one case.
        /// </summary>
        private void RunReportStageA()
        {
            switch (this.SecondTAbNo)
            {
                case 0:
                    this.BuildPanchYogaGrid();
                    return;
                case 1:
                case 2:
                    // BuildSiddhiAmritGrid gets the raw SecondTAbNo, 1 or 2, rather than an offset
                    // from the first case. Renumbering these tabs would change the argument it
                    // sees.
                    this.BuildSiddhiAmritGrid(this.SecondTAbNo);
                    return;
                case 3:
                case 4:
                    // The same holds here: BuildTripuskarGrid receives 3 or 4, not 0 or 1.
                    this.BuildTripuskarGrid(this.SecondTAbNo);
                    return;
                case 5:
                case 6:
                    // BuildKaranaGrid receives 5 or 6.
                    this.BuildKaranaGrid(this.SecondTAbNo);
                    return;
                case 9:
                    // Only the value 9 reaches this case, so RenderNumberedYogaPanel always
                    // receives 9 from this call site.
                    this.RenderNumberedYogaPanel(this.SecondTAbNo);
                    return;
                case 8:
                    this.BuildMuhurtaTable();
                    return;
                case 7:
                    this.RenderOthersYogaPanel();
                    return;
                default:
                    return;
            }
        }


        /// <summary>
        /// SecondTAbNo 0, 2, 3 and 4 share one panel, which receives SecondTAbNo to tell them apart.
        /// </summary>
        private void RunReportStageB()
        {
            switch (this.SecondTAbNo)
            {
                case 0:
                case 2:
                case 3:
                case 4:
                    // The panel sees 0, 2, 3 or 4 and never 1, because SecondTAbNo 1 goes to
                    // RenderPlanetYogaPanel instead.
                    this.RenderTithiYogaPanel(this.SecondTAbNo);
                    return;
                case 1:
                    this.RenderPlanetYogaPanel();
                    return;
                case 5:
                    this.BuildPanchYogaTable2();
                    return;
                default:
                    return;
            }
        }


        /// <summary>
        /// This runs the reports for SecondTAbNo 0 to 9. Other values do nothing.
        /// </summary>
        private void RunReportStageC()
        {
            switch (this.SecondTAbNo)
            {
                case 0:
                    this.BuildAvakhadaTable();
                    return;
                case 1:
                    this.BuildWeekdayTable();
                    return;
                case 2:
                    this.BuildRahukaalTable();
                    return;
                case 3:
                    this.BuildRahukaalTable2();
                    return;
                case 4:
                    this.BuildPanchKaranTable2();
                    return;
                case 5:
                    this.BuildMuhutatTable();
                    return;
                case 6:
                    this.BuildNakshatraTable2();
                    return;
                case 7:
                    this.BuildHeadingTable();
                    return;
                case 8:
                    this.BuildTithiTable();
                    return;
                case 9:
                    // BuildKaranTable here is a different method from BuildKaranTable2, which
                    // RunPlanetSubStage reaches through its case 6.
                    this.BuildKaranTable();
                    return;
                default:
                    return;
            }
        }


        /// <summary>
        /// FirstTabNo selects the body group, and cases 0 to 3 then switch on SecondTAbNo.
        /// </summary>
        private void RunCategoryC()
        {
            switch (this.FirstTabNo)
            {
                case 0:
                    this.RunPlanetSubStage();
                    return;
                case 1:
                    this.RunSunSubStage();
                    return;
                case 2:
                    this.RunMoonSubStage();
                    return;
                case 3:
                    this.RunNodeSubStage();
                    return;
                case 4:
                    // FirstTabNo 4 calls ajyg directly and does not read SecondTAbNo, unlike cases
                    // 0 to 3, which each hand off to a sub-stage.
                    this.ajyg();
                    return;
                default:
                    return;
            }
        }


        /// <summary>
        /// Handles FirstTabNo 0 of RunCategoryC. SecondTAbNo 0 to 7 pick one of eight builders, and
        /// any other value makes no call.
        /// </summary>
        private void RunPlanetSubStage()
        {
            switch (this.SecondTAbNo)
            {
                case 0:
                    this.BuildNakshatraTable3();
                    return;
                case 1:
                    this.BuildLattadiDoshTable();
                    return;
                case 2:
                    this.BuildMuhutatCombinationTable();
                    return;
                case 3:
                    this.BuildNakshatraWheelTable();
                    return;
                case 4:
                    this.BuildMuhutatTripleTable();
                    return;
                case 5:
                    this.BuildKrantiSamyaTable();
                    return;
                case 6:
                    this.BuildKaranTable2();
                    return;
                case 7:
                    this.BuildOilBathTable();
                    return;
                default:
                    return;
            }
        }


        /// <summary>
        /// Handles FirstTabNo 1 of RunCategoryC. Only SecondTAbNo 0 and 1 produce a call.
        /// </summary>
        private void RunSunSubStage()
        {
            switch (this.SecondTAbNo)
            {
                case 0:
                    this.BuildNakshatraTable4();
                    return;
                case 1:
                    this.BuildChakraTable();
                    return;
                default:
                    return;
            }
        }


        /// <summary>
        /// Handles FirstTabNo 2 of RunCategoryC. SecondTAbNo 0 to 2 map to three methods, with 2
        /// going to ajya.
        /// </summary>
        private void RunMoonSubStage()
        {
            switch (this.SecondTAbNo)
            {
                case 0:
                    this.BuildHoraTable();
                    return;
                case 1:
                    this.BuildKalashTable();
                    return;
                case 2:
                    this.ajya();
                    return;
                default:
                    return;
            }
        }


        /// <summary>
        /// Handles FirstTabNo 3 of RunCategoryC. SecondTAbNo 0 to 4 map in order to ajyb through
        /// ajyf, and any other value makes no call.
        /// </summary>
        private void RunNodeSubStage()
        {
            switch (this.SecondTAbNo)
            {
                case 0:
                    this.ajyb();
                    return;
                case 1:
                    this.ajyc();
                    return;
                case 2:
                    this.ajyd();
                    return;
                case 3:
                    this.ajye();
                    return;
                case 4:
                    this.ajyf();
                    return;
                default:
                    return;
            }
        }


        /// <summary>
        /// Cases 0 and 2 dispatch further on SecondTAbNo. The others build directly.
        /// </summary>
        private void RunCategoryD()
        {
            switch (this.FirstTabNo)
            {
                case 0:
                    this.RunAscendantSubStage();
                    return;
                case 1:
                    this.ajyn();
                    return;
                case 2:
                    this.RunYogaSubStage();
                    return;
                case 3:
                    this.ajyq();
                    return;
                case 4:
                    this.ajyr();
                    return;
                case 5:
                    this.ajys();
                    return;
                case 6:
                    this.ajyt();
                    return;
                case 7:
                    // Cases 7 to 9 call the festival table builders directly and do not read
                    // SecondTAbNo.
                    this.BuildJkFestivalTable();
                    return;
                case 8:
                    this.BuildSaurFestivalTable();
                    return;
                case 9:
                    this.BuildMiscFestivalTable();
                    return;
                default:
                    return;
            }
        }


        /// <summary>
        /// Handles FirstTabNo 0 of RunCategoryD. SecondTAbNo 0 to 5 go in order to ajyh through
        /// ajym.
        /// </summary>
        private void RunAscendantSubStage()
        {
            switch (this.SecondTAbNo)
            {
                case 0:
                    this.ajyh();
                    return;
                case 1:
                    this.ajyi();
                    return;
                case 2:
                    this.ajyj();
                    return;
                case 3:
                    this.ajyk();
                    return;
                case 4:
                    this.ajyl();
                    return;
                case 5:
                    this.ajym();
                    return;
                default:
                    return;
            }
        }


        /// <summary>
        /// Handles FirstTabNo 2 of RunCategoryD. Only SecondTAbNo 0 and 1 lead to a call, to ajyo
        /// and ajyp respectively.
        /// </summary>
        private void RunYogaSubStage()
        {
            switch (this.SecondTAbNo)
            {
                case 0:
                    this.ajyo();
                    return;
                case 1:
                    this.ajyp();
                    return;
                default:
                    return;
            }
        }


        /// <summary>
        /// Sub-groups 0 to 2 switch again on SecondTAbNo, while 3 and 4 ignore it.
        /// </summary>
        private void RunCategoryE()
        {
            // FirstTabNo is copied into num once before the switch. The nested switches still read
            // SecondTAbNo from the field.
            int num = this.FirstTabNo;
            switch (num)
            {
                case 0:
                    // Nine sub-options, 0 to 8: four tables, four charts, then BuildPlanetTable4.
                    // Every inner branch, default included, returns. C# requires this because a
                    // switch section may not fall through into the next outer case.
                    switch (this.SecondTAbNo)
                    {
                        case 0:
                            this.BuildRashmiTable();
                            return;
                        case 1:
                            this.BuildTableFirst();
                            return;
                        case 2:
                            this.BuildTableSecond();
                            return;
                        case 3:
                            this.BuildTableThird();
                            return;
                        case 4:
                            this.RenderMainChart();
                            return;
                        case 5:
                            this.RenderSecondChart();
                            return;
                        case 6:
                            this.RenderThirdChart();
                            return;
                        case 7:
                            this.RenderSimpleChart();
                            return;
                        case 8:
                            this.BuildPlanetTable4();
                            return;
                        default:
                            return;
                    }
                // Only SecondTAbNo 0 and 1 are handled in this group.
                case 1:
                    switch (this.SecondTAbNo)
                    {
                        case 0:
                            this.BuildHouseTable2();
                            return;
                        case 1:
                            this.BuildDayTable();
                            return;
                        default:
                            return;
                    }
                case 2:
                    // Three sub-options, 0 to 2, each mapped to one table.
                    switch (this.SecondTAbNo)
                    {
                        case 0:
                            this.BuildSignTable();
                            return;
                        case 1:
                            this.BuildAspectTable();
                            return;
                        case 2:
                            this.BuildElementTable();
                            return;
                        default:
                            return;
                    }
                case 3:
                    // FirstTabNo 3 and 4 build without reading SecondTAbNo.
                    this.BuildNodeTable();
                    return;
                case 4:
                    this.BuildAyanamsaTable();
                    return;
                default:
                    return;
            }
        }




        /// <summary>
        /// Call the Planet Details
        /// </summary>

        private void RunPhaseDispatch()
        {
            // calcPhase selects the calculation family, FirstTabNo the category and SecondTAbNo the sub-option.
            // Phase 4 and values outside 0 to 9 do nothing.
            switch (this.calcPhase)
            {
                // calcPhase 0 to 3 go to methods that run a calculation and then build. Cases 5
                // and 6 go to report dispatchers, and case 7 goes to ComputePanchang. Cases 8 and
                // 9 do their calculation inline below.
                case 0:
                    this.ComputeAscendantData();
                    return;
                case 1:
                    this.ComputePanchangData();
                    return;
                case 2:
                    this.ComputeEphemerisData();
                    return;
                case 3:
                    this.ComputeRahuKaalData();
                    return;
                case 5:
                    this.RunYogaReports();
                    return;
                case 6:
                    this.RunReportDispatch();
                    return;
                case 7:
                    this.ComputePanchang();
                    return;
                case 8:
                    // The Kranti Samya calculation runs only when languageChange and DisplayMode
                    // are both 0. Otherwise the call is skipped, eventTimes and moonKrantiValues
                    // keep their earlier contents, and BuildTransitTable still runs.
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            // Both out arguments are fields, so their old contents are replaced
                            // when the call returns.
                            panchang.CallKrantiSamya(this.BirthDate, out this.eventTimes, out this.moonKrantiValues);
                        }
                    }
                    this.BuildTransitTable();
                    return;
                case 9:
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            // CallEclipse returns its result instead of using out parameters. The
                            // result goes into eclipseTable, which is a different field from
                            // eclipseCalendar, the field that report case 13 sets.
                            eclipseTable = panchang.CallEclipse(this.BirthDate);
                        }
                    }
                    // This runs even when the check above skipped CallEclipse, in which case
                    // eclipseTable keeps whatever an earlier call stored.
                    this.BuildEclipseTable();
                    return;
                default:
                    return;
            }
        }


        /// <summary>
        /// Ascendant or House Cusps
        /// </summary>

        private void ComputeAscendantData()
        {
            // Each case has the same shape: run a panchang calculation for BirthDate when
            // languageChange and DisplayMode are both 0, then call one renderer. FirstTabNo
            // outside 0 to 3 makes no call.
            switch (this.FirstTabNo)
            {
                case 0:
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            // CallAscEnding takes ref rather than out, so the current contents of
                            // EventTimes and PlanetNames are passed in and may be replaced. Those
                            // fields hold whatever earlier calls, such as CallSunRise or
                            // CallSiderialTime, left in them.
                            panchang.CallAscEnding(this.BirthDate, ref this.EventTimes, ref this.PlanetNames);
                        }
                    }
                    this.BuildDegreeTable2();
                    return;
                case 1:
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            // Four fields are refilled here. PlanetDegrees and DateNumbers are
                            // shared with ComputeHouses and many other calls, so their contents
                            // depend on which calculation ran last.
                            panchang.CallSiderialTime(this.BirthDate, out this.PlanetNames, out this.PlanetDegrees, out this.Distances, out this.DateNumbers);
                        }
                    }
                    this.RenderDateAndSigns();
                    return;
                case 2:
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            // CallMidHevenTime here and CallAscTable in case 3 fill the same two
                            // fields, DateNumbers and PlanetDegrees, but their results go to
                            // different renderers.
                            panchang.CallMidHevenTime(this.BirthDate, out this.DateNumbers, out this.PlanetDegrees);
                        }
                    }
                    this.RenderSignTableWithLabels();
                    return;
                case 3:
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            panchang.CallAscTable(this.BirthDate, out this.DateNumbers, out this.PlanetDegrees);
                        }
                    }
                    this.RenderSignTable();
                    return;
                default:
                    return;
            }
        }


        /// <summary>
        /// Panchang
        /// </summary>

        private void ComputePanchangData()
        {
            // This switch has no default case. Values of FirstTabNo above 11 fall through and build
            // nothing.
            switch (this.FirstTabNo)
            {
                case 0:
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            // CallPanchang1 writes PanchangIndices, PlanetDegrees2, MoonriseText
                            // and MoonsetText. No other call in this file fills these four fields.
                            panchang.CallPanchang1(this.BirthDate, out this.PanchangIndices, out this.PlanetDegrees2, out this.MoonriseText, out this.MoonsetText);
                        }
                    }
                    this.BuildPanchangGrid();
                    return;
                case 1:
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            // The argument 1 here and 2 in CallMoonRise select the body. Both
                            // write to DayTable, so the last call decides what that array holds.
                            panchang.CallSunRise(this.BirthDate, 1, out this.DayTable, out this.EventTimes);
                        }
                    }
                    this.RenderSunrise();
                    return;
                case 2:
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            // Unlike CallSunRise, this call puts its times in PlanetTimes, so a
                            // moonrise run leaves EventTimes as the sunrise run set it.
                            panchang.CallMoonRise(this.BirthDate, 2, out this.DayTable, out this.PlanetTimes);
                        }
                    }
                    this.RenderMoonrise();
                    return;
                case 3:
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            // Cases 3 to 7 each call a different panchang routine but write the
                            // same pair, DayTable and PlanetDegrees. Only the most recent of them
                            // is reflected in those fields.
                            panchang.CallPanchTithi(this.BirthDate, out this.DayTable, out this.PlanetDegrees);
                        }
                    }
                    this.RenderTithi();
                    return;
                case 4:
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            panchang.CallPanchNakshatra(this.BirthDate, out this.DayTable, out this.PlanetDegrees);
                        }
                    }
                    this.RenderNakshatra();
                    return;
                case 5:
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            panchang.CallPanchYoga(this.BirthDate, out this.DayTable, out this.PlanetDegrees);
                        }
                    }
                    this.BuildYogaPanel();
                    return;
                case 6:
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            panchang.CallPanchKaran(this.BirthDate, out this.DayTable, out this.PlanetDegrees);
                        }
                    }
                    this.BuildKaranaPanel();
                    return;
                case 7:
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            panchang.CallPanchRasi(this.BirthDate, out this.DayTable, out this.PlanetDegrees);
                        }
                    }
                    this.BuildRasiPanel();
                    return;
                case 8:
                    if (this.languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            // Cases 8 and 9 make the same CallSunRasi call except for the
                            // selector, 1 here and 2 below. Each result is followed by a different
                            // builder.
                            panchang.CallSunRasi(this.BirthDate, 1, out this.DayTable, out this.PlanetDegrees, out this.PlanetNames);
                        }
                    }
                    this.BuildSunRasiPanel();
                    return;
                case 9:
                    if (this.languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            panchang.CallSunRasi(this.BirthDate, 2, out this.DayTable, out this.PlanetDegrees, out this.PlanetNames);
                        }
                    }
                    this.BuildSunNakshatraGrid();
                    return;
                case 10:
                    if (this.languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            panchang.CallPanchJainTithi(this.BirthDate, out this.DayTable, out this.PlanetDegrees);
                        }
                    }
                    this.BuildPanchangGrid2();
                    return;
                case 11:
                    if (this.languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            // CallPanchJainYoga writes DayTable only, so PlanetDegrees keeps the
                            // value from whichever call set it before. In case 10, by contrast,
                            // CallPanchJainTithi writes both fields.
                            panchang.CallPanchJainYoga(this.BirthDate, out this.DayTable);
                        }
                    }
                    this.BuildYogaGrid();
                    return;
            }
        }


        /// <summary>
        /// Call Ephemeries - Details of Planets 
        /// </summary>

        private void ComputeEphemerisData()
        {
            // FirstTabNo 0 is the full ephemeris. Seven output fields are filled together before
            // BuildEphemerisAllGrid runs.
            if (this.FirstTabNo == 0)
            {
                if (languageChange == 0)
                {
                    if (DisplayMode == 0)
                    {
                        // middleIndexes is written only by this call in this file. CharanValues,
                        // NakshatraNumbers, HouseIndexes and RasiIndexes are also written by
                        // CallEphemeriesOthers.
                        panchang.CallEphemeries(this.BirthDate, out this.PlanetDegrees, out this.NakshatraNumbers, out this.HouseIndexes, out this.DayNumbers, out this.middleIndexes, out this.CharanValues, out this.RasiIndexes);
                    }
                }
                this.BuildEphemerisAllGrid();
                return;
            }
            // The test splits around 14, so 14 fails both parts and reaches the ayanamsa branch at
            // the end. For example, FirstTabNo 5 enters here as is, while 15 and 16 enter only to
            // be remapped below.
            if ((this.FirstTabNo > 0 && this.FirstTabNo < 14) || (this.FirstTabNo > 14 && this.FirstTabNo < 17))
            {
                // The current OptRahu is saved before being cleared and is put back after the
                // switch. For FirstTabNo 1 to 13, the flag stays false through both the
                // calculation and the build.
                bool optRahu = GlobalFunction.OptRahu;
                GlobalFunction.OptRahu = false;
                // A value of 15 is remapped to 9 and 16 to 10, with OptRahu set. The same two body
                // indexes are reused, and the flag selects the alternate variant. This assignment
                // overwrites FirstTabNo permanently, so a later pass over this screen sees 9 or 10, not
                // the original 15 or 16.
                if (this.FirstTabNo == 15)
                {
                    this.FirstTabNo = 9;
                    GlobalFunction.OptRahu = true;
                }
                else
                {
                    if (this.FirstTabNo == 16)
                    {
                        this.FirstTabNo = 10;
                        GlobalFunction.OptRahu = true;
                    }
                }
                // In cases 1 to 8, flag and opt form a 2×4 grid. Cases 1 to 4 use flag false and 5
                // to 8 use flag true. Within each half, opt runs 3, 0, 1, 2. For example, SecondTAbNo 6
                // gives flag true and opt 0.
                bool flag = false;
                // These starting values are not passed by cases 0 and 9, which use neither local.
                // Every case from 1 to 8 assigns both locals before the call.
                byte opt = 0;
                // Values of SecondTAbNo outside 0 to 9 match no case, so nothing is computed or built.
                // OptRahu is still restored below.
                switch (this.SecondTAbNo)
                {
                    case 0:
                        if (languageChange == 0)
                        {
                            if (DisplayMode == 0)
                            {
                                // This call takes FirstTabNo itself, while the cases below pass FirstTabNo -
                                // 1. After remapping, FirstTabNo is between 1 and 13, so FirstTabNo - 1 is
                                // between 0 and 12 and the checked byte cast cannot overflow.
                                panchang.CallEphemeriesOthers(this.BirthDate, checked((byte)this.FirstTabNo), out this.AyanamsaIndex, out this.AyanamsaDegree, out this.DayNumbers, out this.PlanetDegrees, out this.NakshatraNumbers, out this.HouseIndexes, out this.CharanValues, out this.RasiIndexes, out this.PlanetIndexes);
                            }
                        }
                        // BuildEphemerisOthersGrid runs even when the call above was skipped, so
                        // it sees the fields as an earlier calculation left them.
                        this.BuildEphemerisOthersGrid();
                        break;
                    case 1:
                        flag = false;
                        opt = 3;
                        if (languageChange == 0)
                        {
                            if (DisplayMode == 0)
                            {
                                // With FirstTabNo 3 and SecondTAbNo 1, the call gets body index 2,
                                // flag false and opt 3. With FirstTabNo 15, the remap makes
                                // FirstTabNo 9, so the index is 8 and OptRahu is true during the
                                // call.
                                panchang.CallNextRasiNakshatra(this.BirthDate, checked((byte)(this.FirstTabNo - 1)), flag, opt, out this.RetroStates, out this.PlanetDegrees, out this.DateNumbers, out this.RulerIndexes, out this.NakshatraNumbers, out this.AyanamsaDegree, out this.AyanamsaIndex);
                            }
                        }
                        // Cases 1 to 8 all end in BuildDateTimeGrid. The only difference between
                        // them is the flag and opt pair passed to CallNextRasiNakshatra.
                        this.BuildDateTimeGrid();
                        break;
                    case 2:
                        flag = false;
                        opt = 0;
                        if (languageChange == 0)
                        {
                            if (DisplayMode == 0)
                            {
                                panchang.CallNextRasiNakshatra(this.BirthDate, checked((byte)(this.FirstTabNo - 1)), flag, opt, out this.RetroStates, out this.PlanetDegrees, out this.DateNumbers, out this.RulerIndexes, out this.NakshatraNumbers, out this.AyanamsaDegree, out this.AyanamsaIndex);
                            }
                        }
                        this.BuildDateTimeGrid();
                        break;
                    case 3:
                        flag = false;
                        opt = 1;
                        if (languageChange == 0)
                        {
                            if (DisplayMode == 0)
                            {
                                panchang.CallNextRasiNakshatra(this.BirthDate, checked((byte)(this.FirstTabNo - 1)), flag, opt, out this.RetroStates, out this.PlanetDegrees, out this.DateNumbers, out this.RulerIndexes, out this.NakshatraNumbers, out this.AyanamsaDegree, out this.AyanamsaIndex);
                            }
                        }
                        this.BuildDateTimeGrid();
                        break;
                    case 4:
                        flag = false;
                        opt = 2;
                        if (languageChange == 0)
                        {
                            if (DisplayMode == 0)
                            {
                                panchang.CallNextRasiNakshatra(this.BirthDate, checked((byte)(this.FirstTabNo - 1)), flag, opt, out this.RetroStates, out this.PlanetDegrees, out this.DateNumbers, out this.RulerIndexes, out this.NakshatraNumbers, out this.AyanamsaDegree, out this.AyanamsaIndex);
                            }
                        }
                        this.BuildDateTimeGrid();
                        break;
                    case 5:
                        flag = true;
                        opt = 3;
                        if (languageChange == 0)
                        {
                            if (DisplayMode == 0)
                            {
                                panchang.CallNextRasiNakshatra(this.BirthDate, checked((byte)(this.FirstTabNo - 1)), flag, opt, out this.RetroStates, out this.PlanetDegrees, out this.DateNumbers, out this.RulerIndexes, out this.NakshatraNumbers, out this.AyanamsaDegree, out this.AyanamsaIndex);
                            }
                        }
                        this.BuildDateTimeGrid();
                        break;
                    case 6:
                        flag = true;
                        opt = 0;
                        if (languageChange == 0)
                        {
                            if (DisplayMode == 0)
                            {
                                panchang.CallNextRasiNakshatra(this.BirthDate, checked((byte)(this.FirstTabNo - 1)), flag, opt, out this.RetroStates, out this.PlanetDegrees, out this.DateNumbers, out this.RulerIndexes, out this.NakshatraNumbers, out this.AyanamsaDegree, out this.AyanamsaIndex);
                            }
                        }
                        this.BuildDateTimeGrid();
                        break;
                    case 7:
                        flag = true;
                        opt = 1;
                        if (languageChange == 0)
                        {
                            if (DisplayMode == 0)
                            {
                                panchang.CallNextRasiNakshatra(this.BirthDate, checked((byte)(this.FirstTabNo - 1)), flag, opt, out this.RetroStates, out this.PlanetDegrees, out this.DateNumbers, out this.RulerIndexes, out this.NakshatraNumbers, out this.AyanamsaDegree, out this.AyanamsaIndex);
                            }
                        }
                        this.BuildDateTimeGrid();
                        break;
                    case 8:
                        flag = true;
                        opt = 2;
                        if (languageChange == 0)
                        {
                            if (DisplayMode == 0)
                            {
                                panchang.CallNextRasiNakshatra(this.BirthDate, checked((byte)(this.FirstTabNo - 1)), flag, opt, out this.RetroStates, out this.PlanetDegrees, out this.DateNumbers, out this.RulerIndexes, out this.NakshatraNumbers, out this.AyanamsaDegree, out this.AyanamsaIndex);
                            }
                        }
                        this.BuildDateTimeGrid();
                        break;
                    case 9:
                        if (languageChange == 0)
                        {
                            if (DisplayMode == 0)
                            {
                                // RetrogradeFlags is written only by this call in this file,
                                // alongside PlanetDegrees.
                                panchang.CallPlanetCombust(this.BirthDate, checked((byte)(this.FirstTabNo - 1)), out this.PlanetDegrees, out this.RetrogradeFlags);
                            }
                        }
                        // The same FirstTabNo - 1 index is passed to the grid builder, so it labels the
                        // body that CallPlanetCombust just filled in.
                        this.BuildTransitGrid(checked((byte)(this.FirstTabNo - 1)));
                        break;
                }
                // OptRahu gets back the value saved before the remap, so once this branch returns,
                // code outside this method sees the flag as it was on entry.
                GlobalFunction.OptRahu = optRahu;
                return;
            }
            // This is reached for FirstTabNo 14, for 17 and above, and for negative values.
            if (languageChange == 0)
            {
                if (DisplayMode == 0)
                {
                    // CallEphemeriesAyanamsa fills AyanamsaIndex, PlanetDegrees, DayNumbers and
                    // PlanetIndexes. BuildPlanetDegreeGrid2 then runs whether or not the call was
                    // made.
                    panchang.CallEphemeriesAyanamsa(this.BirthDate, out this.AyanamsaIndex, out this.PlanetDegrees, out this.DayNumbers, out this.PlanetIndexes);
                }
            }
            this.BuildPlanetDegreeGrid2();
        }


        /// <summary>
        /// Call Panchang Fix Call
        /// </summary>

        private void ComputeRahuKaalData()
        {
            // FirstTabNo 0 to 2 select the Rahu Kaal, Hora or Chaugharia calculation. Any other
            // value makes no call.
            switch (this.FirstTabNo)
            {
                case 0:
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            // This call fills six fields. The field degrees written here is
                            // distinct from degrees2, which cases 1 and 2 write.
                            panchang.CallPanchRahuKaal(this.BirthDate, out this.DayNumbers, out this.PlanetIndexes, out this.PlanetDegrees, out this.degrees, out this.Distances, out this.DateNumbers);
                        }
                    }
                    this.BuildRahuKaalGrid();
                    return;
                case 1:
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            // Hora and Chaugharia both write signIndexes and degrees2. Whichever
                            // of the two runs second replaces the other's output.
                            panchang.CallPanchHora(this.BirthDate, out this.signIndexes, out this.degrees2);
                        }
                    }
                    this.BuildSignTable2();
                    return;
                case 2:
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            panchang.CallPanchChaugharia(this.BirthDate, out this.signIndexes, out this.degrees2);
                        }
                    }
                    this.BuildSecondarySignTable();
                    return;
                default:
                    return;
            }
        }


        /// <summary>
        /// Call Report
        /// </summary>

        private void RunReportDispatch()
        {
            bool opt = false;
            byte opt2 = 0;
            byte opt3 = 0;
            // optRahu holds the saved OptRahu for case 6, and optRahu2 for cases 7 and 14. Sharing
            // one local between cases 7 and 14 works because a single case runs per call.
            bool optRahu;
            bool optRahu2;
            // FirstTabNo has no case for 2's siblings beyond 14. Values 15 and up, negatives and any
            // missing values return without building.
            switch (this.FirstTabNo)
            {
                case 0:
                    switch (this.SecondTAbNo)
                    {
                        case 0:
                            if (languageChange == 0)
                            {
                                if (DisplayMode == 0)
                                {
                                    // CallAscEnding1Report here and CallAscEndingReport in case 4
                                    // fill the same five fields: DateStrings, SignIndexes,
                                    // DegreeRows, Longitude and ascendantSpan. Each result goes to
                                    // a different builder.
                                    panchang.CallAscEnding1Report(this.BirthDate, out this.DateStrings, out this.SignIndexes, out this.DegreeRows, out this.Longitude, out this.ascendantSpan);
                                }
                            }
                            this.BuildPanchangGrid3();
                            return;
                        case 1:
                            if (languageChange == 0)
                            {
                                if (DisplayMode == 0)
                                {
                                    panchang.CallSiderialTimeReport(this.BirthDate, out this.PlanetNames, out this.PlanetDegrees, out this.Distances, out this.DateNumbers);
                                }
                            }
                            this.RenderBirthDetails();
                            return;
                        case 2:
                            if (languageChange == 0)
                            {
                                if (DisplayMode == 0)
                                {
                                    // SidTmBack is set to 0.0 right before this call and the one
                                    // in case 3. Cases 0, 1 and 4 leave it untouched, so any value
                                    // set elsewhere is still in place when they run.
                                    this.panchang.SidTmBack = 0.0;
                                    panchang.CallMidHevenTimeReport(this.BirthDate, out this.DateNumbers, out this.PlanetDegrees);
                                }
                            }
                            this.RenderSidTable();
                            return;
                        case 3:
                            if (languageChange == 0)
                            {
                                if (DisplayMode == 0)
                                {
                                    this.panchang.SidTmBack = 0.0;
                                    panchang.CallAscTableReport(this.BirthDate, out this.DateNumbers, out this.PlanetDegrees);
                                }
                            }
                            this.RenderBirthDetails2();
                            return;
                        case 4:
                            if (languageChange == 0)
                            {
                                if (DisplayMode == 0)
                                {
                                    panchang.CallAscEndingReport(this.BirthDate, out this.DateStrings, out this.SignIndexes, out this.DegreeRows, out this.Longitude, out this.ascendantSpan);
                                }
                            }
                            this.BuildChart2();
                            return;
                        default:
                            return;
                    }
                case 1:
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            // FirstTabNo 1 ignores SecondTAbNo. Every value leads to the same
                            // ephemeris report and RenderPlanetTable2.
                            panchang.CallEphemeriesReport(this.BirthDate, out this.DateStrings, out this.SignIndexes, out this.LongitudeRows, out this.DegreeRows, out this.Longitude);
                        }
                    }
                    this.RenderPlanetTable2();
                    return;
                case 2:
                    switch (this.SecondTAbNo)
                    {
                        case 0:
                            if (languageChange == 0)
                            {
                                if (DisplayMode == 0)
                                {
                                    // RowCount takes the return value of the report call. Like the
                                    // out fields, it keeps its previous value when the check skips
                                    // the call, and the grid is then built from those earlier
                                    // values.
                                    this.RowCount = panchang.CallPanchangReport(this.BirthDate, out this.DateStrings, out this.SignIndexes, out this.firstTimeTable, out this.secondTimeTable, out this.sunriseReportTable, out this.subLordIndices, out this.DegreeValues, out this.agnivaasaDurations, out this.SignIndexes2, out this.Degrees2, out this.ajky, out this.EndDegrees, out this.NakshatraIndexes, out this.Longitudes2, out this.DegreeRows, out this.ajle);
                                }
                            }
                            this.BuildDegreeGrid4();
                            return;
                        case 1:
                            if (languageChange == 0)
                            {
                                if (DisplayMode == 0)
                                {
                                    // This call shares DateStrings through agnivaasaDurations with
                                    // case 0. It drops sunriseReportTable and the nakshatra and
                                    // yoga fields, and adds the panchangExtraTable fields,
                                    // charanTable and EventNotes.
                                    this.RowCount = panchang.CallPanchang1Report(this.BirthDate, out this.DateStrings, out this.SignIndexes, out this.firstTimeTable, out this.secondTimeTable, out this.subLordIndices, out this.DegreeValues, out this.agnivaasaDurations, out this.panchangExtraTable1, out this.panchangExtraTable2, out this.charanTable, out this.panchangExtraTable3, out this.panchangExtraTable4, out this.panchangExtraTable5, out this.panchangExtraTable6, out this.panchangExtraTable7, out this.EventNotes);
                                }
                            }
                            this.BuildDegreeGrid5();
                            return;
                        case 2:
                            if (languageChange == 0)
                            {
                                if (DisplayMode == 0)
                                {
                                    // CallPanchang2Report fills every field written by the case 0
                                    // and case 1 calls, plus firstLabelTable and moonDetailTable.
                                    this.RowCount = panchang.CallPanchang2Report(this.BirthDate, out this.DateStrings, out this.SignIndexes, out this.firstTimeTable, out this.secondTimeTable, out this.sunriseReportTable, out this.subLordIndices, out this.DegreeValues, out this.agnivaasaDurations, out this.SignIndexes2, out this.Degrees2, out this.ajky, out this.EndDegrees, out this.NakshatraIndexes, out this.Longitudes2, out this.DegreeRows, out this.ajle, out this.panchangExtraTable1, out this.panchangExtraTable2, out this.charanTable, out this.panchangExtraTable3, out this.panchangExtraTable4, out this.panchangExtraTable5, out this.panchangExtraTable6, out this.panchangExtraTable7, out this.EventNotes, out this.firstLabelTable, out this.moonDetailTable);
                                }
                            }
                            this.BuildHoroscopeGrid();
                            return;
                        case 3:
                            if (languageChange == 0)
                            {
                                if (DisplayMode == 0)
                                {
                                    // Cases 3 to 7 each fill a small subset of fields and set
                                    // RowCount. Fields they do not write keep the values from
                                    // whichever report ran before.
                                    this.RowCount = panchang.CallTithiReport(this.BirthDate, out this.DateStrings, out this.SignIndexes, out this.subLordIndices, out this.DegreeValues, out this.agnivaasaDurations, out this.charanTable);
                                }
                            }
                            this.RenderChart();
                            return;
                        case 4:
                            if (languageChange == 0)
                            {
                                if (DisplayMode == 0)
                                {
                                    this.RowCount = panchang.CallNakshatraReport(this.BirthDate, out this.DateStrings, out this.SignIndexes, out this.SignIndexes2, out this.Degrees2);
                                }
                            }
                            this.BuildLayout5();
                            return;
                        case 5:
                            if (languageChange == 0)
                            {
                                if (DisplayMode == 0)
                                {
                                    this.RowCount = panchang.CallYogaReport(this.BirthDate, out this.DateStrings, out this.SignIndexes, out this.ajky, out this.EndDegrees);
                                }
                            }
                            this.BuildLayout6();
                            return;
                        case 6:
                            if (languageChange == 0)
                            {
                                if (DisplayMode == 0)
                                {
                                    this.RowCount = panchang.CallKaranReport(this.BirthDate, out this.DateStrings, out this.SignIndexes, out this.NakshatraIndexes, out this.Longitudes2, out this.DegreeValues);
                                }
                            }
                            this.RebuildLayout();
                            return;
                        case 7:
                            if (languageChange == 0)
                            {
                                if (DisplayMode == 0)
                                {
                                    this.RowCount = panchang.CallRasiReport(this.BirthDate, out this.DateStrings, out this.SignIndexes, out this.DegreeRows, out this.ajle);
                                }
                            }
                            this.BuildLayout7();
                            return;
                        case 8:
                            if (languageChange == 0)
                            {
                                if (DisplayMode == 0)
                                {
                                    // Cases 8, 10 and 11 make the identical CallPanchang3Report
                                    // call, including the literal false in the same position. They
                                    // differ only in the grid builder that follows.
                                    this.RowCount = panchang.CallPanchang3Report(this.BirthDate, out this.DateStrings, out this.SignIndexes, out this.firstTimeTable, out this.secondTimeTable, out this.sunriseReportTable, out this.subLordIndices, out this.DegreeValues, out this.agnivaasaDurations, out this.SignIndexes2, out this.Degrees2, out this.ajky, out this.EndDegrees, out this.NakshatraIndexes, out this.Longitudes2, out this.DegreeRows, out this.ajle, out this.panchangExtraTable1, out this.panchangExtraTable2, out this.charanTable, out this.firstLabelTable, out this.moonDetailTable, out this.EventNotes, out this.jainReportTable, false, out this.jainTithiTable, out this.jainYogaTable);
                                }
                            }
                            this.BuildPanchangGrid4();
                            return;
                        case 9:
                            if (languageChange == 0)
                            {
                                if (DisplayMode == 0)
                                {
                                    // The Jain variant takes no bool argument. It also fills
                                    // jainExtraTable and jainYogaExtraTable, which the other
                                    // CallPanchang3Report calls do not.
                                    this.RowCount = panchang.CallPanchang3ReportJain(this.BirthDate, out this.DateStrings, out this.SignIndexes, out this.firstTimeTable, out this.secondTimeTable, out this.sunriseReportTable, out this.subLordIndices, out this.DegreeValues, out this.agnivaasaDurations, out this.SignIndexes2, out this.Degrees2, out this.ajky, out this.EndDegrees, out this.NakshatraIndexes, out this.Longitudes2, out this.DegreeRows, out this.ajle, out this.panchangExtraTable1, out this.panchangExtraTable2, out this.charanTable, out this.firstLabelTable, out this.moonDetailTable, out this.EventNotes, out this.jainReportTable, out this.jainExtraTable, out this.jainTithiTable, out this.jainYogaTable, out this.jainYogaExtraTable);
                                }
                            }
                            this.BuildPanchangGrid5();
                            return;
                        case 10:
                            if (languageChange == 0)
                            {
                                if (DisplayMode == 0)
                                {
                                    this.RowCount = panchang.CallPanchang3Report(this.BirthDate, out this.DateStrings, out this.SignIndexes, out this.firstTimeTable, out this.secondTimeTable, out this.sunriseReportTable, out this.subLordIndices, out this.DegreeValues, out this.agnivaasaDurations, out this.SignIndexes2, out this.Degrees2, out this.ajky, out this.EndDegrees, out this.NakshatraIndexes, out this.Longitudes2, out this.DegreeRows, out this.ajle, out this.panchangExtraTable1, out this.panchangExtraTable2, out this.charanTable, out this.firstLabelTable, out this.moonDetailTable, out this.EventNotes, out this.jainReportTable, false, out this.jainTithiTable, out this.jainYogaTable);
                                }
                            }
                            this.BuildPanchangGrid6();
                            return;
                        case 11:
                            if (languageChange == 0)
                            {
                                if (DisplayMode == 0)
                                {
                                    this.RowCount = panchang.CallPanchang3Report(this.BirthDate, out this.DateStrings, out this.SignIndexes, out this.firstTimeTable, out this.secondTimeTable, out this.sunriseReportTable, out this.subLordIndices, out this.DegreeValues, out this.agnivaasaDurations, out this.SignIndexes2, out this.Degrees2, out this.ajky, out this.EndDegrees, out this.NakshatraIndexes, out this.Longitudes2, out this.DegreeRows, out this.ajle, out this.panchangExtraTable1, out this.panchangExtraTable2, out this.charanTable, out this.firstLabelTable, out this.moonDetailTable, out this.EventNotes, out this.jainReportTable, false, out this.jainTithiTable, out this.jainYogaTable);
                                }
                            }
                            this.BuildPanchangGrid7();
                            return;
                        default:
                            return;
                    }
                case 3:
                    switch (this.SecondTAbNo)
                    {
                        case 0:
                            if (languageChange == 0)
                            {
                                if (DisplayMode == 0)
                                {
                                    // SecondTAbNo 0 and 1 run the same CallRahuKaalReport, with
                                    // its six rahuKaalTable outputs, and differ only in the
                                    // builder.
                                    panchang.CallRahuKaalReport(this.BirthDate, out this.DateStrings, out this.SignIndexes, out this.firstTimeTable, out this.secondTimeTable, out this.sunriseReportTable, out this.rahuKaalTable1, out this.rahuKaalTable2, out this.rahuKaalTable3, out this.rahuKaalTable4, out this.rahuKaalTable5, out this.rahuKaalTable6);
                                }
                            }
                            this.BuildDegreeGrid3();
                            return;
                        case 1:
                            if (languageChange == 0)
                            {
                                if (DisplayMode == 0)
                                {
                                    panchang.CallRahuKaalReport(this.BirthDate, out this.DateStrings, out this.SignIndexes, out this.firstTimeTable, out this.secondTimeTable, out this.sunriseReportTable, out this.rahuKaalTable1, out this.rahuKaalTable2, out this.rahuKaalTable3, out this.rahuKaalTable4, out this.rahuKaalTable5, out this.rahuKaalTable6);
                                }
                            }
                            this.BuildDetailsGrid();
                            return;
                        default:
                            return;
                    }
                case 4:
                    switch (this.SecondTAbNo)
                    {
                        case 0:
                            if (languageChange == 0)
                            {
                                if (DisplayMode == 0)
                                {
                                    // CallMoonReport writes Dates rather than DateStrings. Cases
                                    // 10 to 12 also write Dates.
                                    panchang.CallMoonReport(this.BirthDate, out this.Dates, out this.firstTimeTable, out this.firstLabelTable, out this.secondTimeTable, out this.moonDetailTable);
                                }
                            }
                            this.BuildLayout3();
                            return;
                        case 1:
                            if (languageChange == 0)
                            {
                                if (DisplayMode == 0)
                                {
                                    // The selectors 1 and 2 match those in CallSunRise and
                                    // CallMoonRise in ComputePanchangData. Both report calls write
                                    // DayTable, while their times go to EventTimes or PlanetTimes
                                    // respectively.
                                    panchang.CallSunRiseReport(this.BirthDate, 1, out this.DayTable, out this.EventTimes);
                                }
                            }
                            this.BuildLayout4();
                            return;
                        case 2:
                            if (languageChange == 0)
                            {
                                if (DisplayMode == 0)
                                {
                                    panchang.CallMoonRiseReport(this.BirthDate, 2, out this.DayTable, out this.PlanetTimes);
                                }
                            }
                            this.BuildContent();
                            return;
                        default:
                            return;
                    }
                case 5:
                    switch (this.SecondTAbNo)
                    {
                        case 0:
                            if (languageChange == 0)
                            {
                                if (DisplayMode == 0)
                                {
                                    // Both sub-options make the same CallNakSubLordReport call and
                                    // differ only in BuildChart3 versus BuildChart4.
                                    panchang.CallNakSubLordReport(this.BirthDate, out this.DateStrings, out this.SignIndexes, out this.LongitudeRows, out this.DegreeRows, out this.NakshatraRows, out this.SubLordRows, out this.Longitude);
                                }
                            }
                            this.BuildChart3();
                            return;
                        case 1:
                            if (languageChange == 0)
                            {
                                if (DisplayMode == 0)
                                {
                                    panchang.CallNakSubLordReport(this.BirthDate, out this.DateStrings, out this.SignIndexes, out this.LongitudeRows, out this.DegreeRows, out this.NakshatraRows, out this.SubLordRows, out this.Longitude);
                                }
                            }
                            this.BuildChart4();
                            return;
                        default:
                            return;
                    }
                // Cases 6, 7 and 14 share one pattern. OptRahu is saved and cleared, SecondTAbNo 12 and
                // 13 are remapped to 7 and 8 with OptRahu set, and the saved value is restored
                // after the build. Only opt2 differs: 0, 1 and 4. The remap overwrites SecondTAbNo
                // permanently.
                case 6:
                    opt = false;
                    opt2 = 0;
                    optRahu = GlobalFunction.OptRahu;
                    GlobalFunction.OptRahu = false;
                    // For example, SecondTAbNo 13 becomes 8 and is passed as 9 with OptRahu true.
                    // SecondTAbNo 7 is passed as 8 with OptRahu false. So one body index can be
                    // requested with either flag value.
                    if (this.SecondTAbNo == 12)
                    {
                        this.SecondTAbNo = 7;
                        GlobalFunction.OptRahu = true;
                    }
                    else if (this.SecondTAbNo == 13)
                    {
                        this.SecondTAbNo = 8;
                        GlobalFunction.OptRahu = true;
                    }
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            // The body index passed is SecondTAbNo + 1, so SecondTAbNo 0 becomes 1. After the
                            // remap, SecondTAbNo 12 becomes 7 and is passed as 8.
                            this.RowCount = panchang.CallPlanetRasiEntry(this.BirthDate, checked((byte)(this.SecondTAbNo + 1)), opt, opt2, out this.DateStrings, out this.DegreeRows, out this.ajle, out this.SignIndexes2);
                        }
                    }
                    this.BuildLayout8();
                    // OptRahu is restored only after BuildLayout8, so the builder also runs while
                    // the flag holds the remapped setting.
                    GlobalFunction.OptRahu = optRahu;
                    return;
                case 7:
                    opt = false;
                    opt2 = 1;
                    optRahu2 = GlobalFunction.OptRahu;
                    GlobalFunction.OptRahu = false;
                    if (this.SecondTAbNo == 12)
                    {
                        this.SecondTAbNo = 7;
                        GlobalFunction.OptRahu = true;
                    }
                    else if (this.SecondTAbNo == 13)
                    {
                        this.SecondTAbNo = 8;
                        GlobalFunction.OptRahu = true;
                    }
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            this.RowCount = panchang.CallPlanetRasiEntry(this.BirthDate, checked((byte)(this.SecondTAbNo + 1)), opt, opt2, out this.DateStrings, out this.DegreeRows, out this.ajle, out this.SignIndexes2);
                        }
                    }
                    this.RenderDegreeTable();
                    GlobalFunction.OptRahu = optRahu2;
                    return;
                case 14:
                    opt = false;
                    opt2 = 4;
                    optRahu2 = GlobalFunction.OptRahu;
                    GlobalFunction.OptRahu = false;
                    if (this.SecondTAbNo == 12)
                    {
                        this.SecondTAbNo = 7;
                        GlobalFunction.OptRahu = true;
                    }
                    else if (this.SecondTAbNo == 13)
                    {
                        this.SecondTAbNo = 8;
                        GlobalFunction.OptRahu = true;
                    }
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            // CallPlanetCharanEntry takes the same arguments as
                            // CallPlanetRasiEntry and also fills charanTable.
                            this.RowCount = panchang.CallPlanetCharanEntry(this.BirthDate, checked((byte)(this.SecondTAbNo + 1)), opt, opt2, out this.DateStrings, out this.DegreeRows, out this.ajle, out this.SignIndexes2, out this.charanTable);
                        }
                    }
                    this.BuildDetailedRetroTable();
                    GlobalFunction.OptRahu = optRahu2;
                    return;
                // Unlike cases 6, 7 and 14, this case does not touch OptRahu or remap SecondTAbNo. The
                // body index is offset by 3, so SecondTAbNo 0 becomes 3.
                case 8:
                    // A checked conversion throws OverflowException when SecondTAbNo + 3 lies
                    // outside 0 to 255, that is, for SecondTAbNo below -3 or above 252.
                    opt3 = checked((byte)(this.SecondTAbNo + 3));
                    opt = true;
                    opt2 = 3;
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            // Here opt is true and opt2 is 3, where cases 6, 7 and 14 pass false
                            // with 0, 1 or 4.
                            this.RowCount = panchang.CallPlanetRasiEntry(this.BirthDate, opt3, opt, opt2, out this.DateStrings, out this.DegreeRows, out this.ajle, out this.SignIndexes2);
                        }
                    }
                    this.BuildSimpleRetroTable();
                    return;
                case 9:
                    // The index skips two values. For example, SecondTAbNo 0 to 4 map to 3 to 7, and SecondTAbNo
                    // 5 maps to 10. So 8 and 9 are never requested here.
                    if (this.SecondTAbNo < 5)
                    {
                        opt3 = checked((byte)(this.SecondTAbNo + 3));
                    }
                    else
                    {
                        opt3 = checked((byte)(this.SecondTAbNo + 5));
                    }
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            // RowCount is written here without the this qualifier, but it is the
                            // same field the other cases assign.
                            RowCount = panchang.CallPlanetCombustReport(this.BirthDate, opt3, out this.DateStrings, out this.ajle);
                        }
                    }
                    // The byte overload of RebuildLayout gets opt3 whether or not the report call
                    // ran. Case 2, sub-option 6, calls the parameterless RebuildLayout instead.
                    this.RebuildLayout(opt3);
                    return;
                case 10:
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            // Cases 10 to 12 pass the literal 16 and the same five output fields.
                            // Each therefore replaces the others' Dates, ajky, EndDegrees,
                            // SignIndexes and EndSignIndexes.
                            this.RowCount = panchang.CallGandMoolNakshatra(this.BirthDate, 16, out this.Dates, out this.ajky, out this.EndDegrees, out this.SignIndexes, out this.EndSignIndexes);
                        }
                    }
                    this.BuildLayout9();
                    return;
                case 11:
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            this.RowCount = panchang.CallBhadra(this.BirthDate, 16, out this.Dates, out this.ajky, out this.EndDegrees, out this.SignIndexes, out this.EndSignIndexes);
                        }
                    }
                    // The Bhadra and Panchak cases both call BuildTable after filling the same
                    // fields. Only the panchang routine differs between them.
                    this.BuildTable();
                    return;
                case 12:
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            this.RowCount = panchang.CallPanchak(this.BirthDate, 16, out this.Dates, out this.ajky, out this.EndDegrees, out this.SignIndexes, out this.EndSignIndexes);
                        }
                    }
                    this.BuildTable();
                    return;
                case 13:
                    if (languageChange == 0)
                    {
                        if (DisplayMode == 0)
                        {
                            // CallPanchCompleteCalendar returns its result, which is stored in
                            // eclipseCalendar for BuildCalendarGrid. The check above skips only
                            // the calculation, not the build.
                            this.eclipseCalendar = panchang.CallPanchCompleteCalendar(this.BirthDate);
                        }
                    }
                    this.BuildCalendarGrid();
                    return;
                default:
                    return;
            }
        }
    }
}

/*
 * Routes the chart control's current selection, made of a package number, a main option held in
 * calcPhase and one or two tab numbers, to the calculation and drawing step that fills the view.
 * RunSelectedTable chooses a family runner by package and, for some packages, by calcPhase. Each
 * runner picks its case from calcPhase, FirstTabNo or SecondTAbNo, creates its calculation engine
 * on first use where it keeps one on a field, lets that engine write results into this control's
 * fields through out or ref arguments, and then calls a render method. Most calculations run only
 * when languageChange and DisplayMode are both zero, so other redraws reuse the stored results.
 * Many tables write the same fields, such as PlanetDegrees, avakhadaCha and CellIndexes, so a
 * redraw without recalculation matches the table on screen only when the last calculation was for
 * that table.
 */
namespace Horoscope
{
    using DallaRa;
    using PdfSharp.Drawing;
    using PdfSharp.Pdf;
    using System;
    using System.Data.OleDb;
    using System.Drawing.Imaging;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// The entry that the option selectors run (Options.cs): the package picks the table
        /// family, calcPhase (the main option) the table. Each family here is the one whose cases
        /// match, option for option, the main options that FrmShow hands this control for that
        /// package, and which of them it hands a sub-option and a third level. Main options whose
        /// family the code does not show do nothing.
        /// </summary>
        partial void RunSelectedTable()
        {
            // The package picks the family runner, and every branch ends in return without a
            // default, so a package with no case does nothing. For example, packageType 9 or 11
            // falls through this switch and the method ends without calling anything, leaving the
            // current display as it was.
            switch (this.packageType)
            {
                case 1:
                    // Only calcPhase 5 to 9 and 11 reach a runner, and phases 0 to 4 and 10 hit
                    // the closing return. Phases 5, 6 and 7 share the Astronomy engine kept in the
                    // calculator field. Choosing phase 6 and then phase 5 therefore reuses the
                    // instance created by the first.
                    switch (this.calcPhase)
                    {
                        // Package 1's option captions (AstrologyOptNm; FrmShow.MainMenuBuilders AddAstrologyMenu gives
                        // caption n to option 3 + n up to option 10) title these tables' print pages:
                        // caption 2 (option 5) heads the shodashvarga table (LeoPrinting.TemplateElementPlacement
                        // "ShodashvargaTableHeader"), caption 3 (option 6) the shadbala pages
                        // ("Shadbal_10Header"), caption 4 (option 7) the ashtakavarga print option.
                        case 5:
                            this.RunVargaCalc();
                            return;
                        case 6:
                            this.RunStrengthCalc();
                            return;
                        case 7:
                            this.RunAshtakVargaCalc();
                            return;
                        case 8:
                            this.RunHouseKpCalc();
                            return;
                        case 9:
                            this.RunJaminiCalc();
                            return;
                        // Phase 11 shares RunRemediesCalc with package 12's phase 11, so both
                        // packages show the same remedy tables, picked by FirstTabNo and
                        // SecondTAbNo.
                        case 11:
                            this.RunRemediesCalc();
                            return;
                    }
                    return;
                case 2:
                    // Matching: option 4 hands this control its sub-options 0 and 4 (FrmShow.DisplayRefresh
                    // RefreshDisplay) and the prediction view the rest of the same list (LeoPrediction
                    // RunChartPrediction: 1 ashtakoot reading, 2 manglik, 3 conclusion, 5 koota
                    // readings, 4 nothing); the match-making family's one table is tab 0.
                    if (this.calcPhase == 4)
                    {
                        this.RunMatrimonyCalc();
                    }
                    return;
                // Packages 3 to 7 hand calcPhase to their runner without checking it here, and
                // each runner switches on it again. Package 1 is different: there the phase is
                // resolved above and the runners switch only on tabs.
                case 3:
                    this.RunVarshPhalCalc();
                    return;
                case 4:
                    this.RunPlanetDegreeCalc();
                    return;
                case 5:
                    this.RunLalKitabCalc();
                    return;
                case 6:
                    this.RunKpTableCalc();
                    return;
                case 7:
                    this.RunNumerologyCalc();
                    return;
                // Package 8 routes every phase to RunPhaseDispatch, with no calcPhase test at this
                // level.
                case 8:
                    this.RunPhaseDispatch();
                    return;
                case 10:
                    // Package 10 maps each of phases 0 to 9 to its own runner, and any other phase
                    // does nothing. Phase 0 adds further levels: DispatchDetailCalc switches on
                    // FirstTabNo, and its tab 0 switches again on SecondTAbNo.
                    switch (this.calcPhase)
                    {
                        case 0:
                            this.DispatchDetailCalc();
                            return;
                        case 1:
                            this.RunStageF();
                            return;
                        case 2:
                            this.RunStageG();
                            return;
                        case 3:
                            this.RunStageH();
                            return;
                        case 4:
                            this.ComputeHouses();
                            return;
                        case 5:
                            this.RunCategoryA();
                            return;
                        case 6:
                            this.RunCategoryB();
                            return;
                        case 7:
                            this.RunCategoryC();
                            return;
                        case 8:
                            this.RunCategoryD();
                            return;
                        case 9:
                            this.RunCategoryE();
                            return;
                    }
                    return;
                case 12:
                    // Teva: option 2 hands this control its sub-option as the tab (FrmShow.ChartOrPrediction), and
                    // its tabs are RunTevaCalc's: TevaAvakhadaOptNm titles tabs 8-10, the friendship
                    // tables P/T/F that RunTevaCalc's tabs 8-10 compute (LeoPrinting.VimsopakaAndFriendshipTables/LeoPrinting.FriendshipRelationTables).
                    if (this.calcPhase == 2)
                    {
                        this.RunTevaCalc();
                    }
                    else if (this.calcPhase == 11)
                    {
                        // Phase 11 reuses the remedies runner as package 1 does. Any other phase
                        // of package 12 falls to the return without drawing.
                        this.RunRemediesCalc();
                    }
                    return;
                case 13:
                    // Mundane: LeoTimeControl.DrawMundaneChart (package 13) hands this control
                    // option 1's sub-options 2 and up (RunMundaneCharts' cases 2-4), and FrmShow.ToolbarLayoutReset
                    // gives option 0 subs 0 and 5 and option 1 subs 0 and 1 one toolbar layout:
                    // ComputeMundane's cases are 0 and 5, RunMundaneCharts' 0 to 4.
                    if (this.calcPhase == 0)
                    {
                        this.ComputeMundane();
                    }
                    else if (this.calcPhase == 1)
                    {
                        this.RunMundaneCharts();
                    }
                    return;
            }
        }

        /// <summary>
        /// Shows one Teva or panchang table chosen by FirstTabNo, handling every tab from 0 to 14;
        /// other values leave the display unchanged. The Teva engine is created on first use and
        /// kept in the teva field, which RunVarshPhalCalc, RunPlanetDegreeCalc, RunKpTableCalc and
        /// RunLalKitabCalc also create lazily and share. Each case calls an engine method that
        /// writes results through out arguments straight into this control's fields, and then a
        /// render method that reads those fields.
        /// </summary>
        private void RunTevaCalc()
        {
            // Creating the engine only when the field is null keeps one instance across redraws.
            // Nothing in these methods resets the field, so the same Teva serves every later call
            // on this control.
            if (this.teva == null)
            {
                this.teva = new DallaRa.Teva();
            }
            switch (this.FirstTabNo)
            {
                case 0:
                    // The calculation runs only when languageChange and DisplayMode are both zero.
                    // Otherwise DispAvakhada2 redraws from whatever avakhadaCha already holds,
                    // which lets a language or display change relabel the table without
                    // recomputing. The same guard wraps every calculation in this method, so the
                    // calculation must have run once with both flags zero before a redraw with
                    // either flag set.
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.teva.CallAvakhadaCalc(out this.avakhadaCha);
                    }
                    this.DispAvakhada2();
                    return;

                case 1:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        // CallGhatakCalc writes the same avakhadaCha field as tab 0. After tab 1
                        // computes, a guarded redraw of tab 0 would show Ghatak values, so each
                        // tab has to be calculated when it is first selected.
                        this.teva.CallGhatakCalc(out this.avakhadaCha);
                    }
                    this.Render();
                    return;

                case 2:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        // PlanetDegrees is a shared result field. Tabs 2, 5 and 7 here, and the
                        // KP, Varsh, Lal Kitab and panchang calculations elsewhere in this class,
                        // overwrite it, and each render sees only what the latest call stored.
                        this.teva.CallSunPositionCalc(out this.PlanetDegrees);
                    }
                    this.RenderPlanetDegrees();
                    return;

                case 3:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        // The three outputs come from one call and RenderTaraChakra reads them
                        // together, so they are replaced as a set or, with the guard closed, kept
                        // as a set.
                        this.teva.CallTaraChakraCalc(out this.DayNumbers, out this.middleIndexes, out this.rightIndexes);
                    }
                    this.RenderTaraChakra();
                    return;

                case 4:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.teva.CallGrahTaraCalc(out this.avakhadaCha);
                    }
                    this.RenderGrahaTara();
                    return;

                case 5:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        // Birth details fill PlanetDegrees and teevaTimes for BuildLayout. The
                        // same pair of calls also serves RunVarshPhalCalc phase 2,
                        // RunPlanetDegreeCalc phase 0, and tab 4 of RunKpTableCalc phase 10 and of
                        // RunLalKitabCalc phase 5.
                        this.teva.CallBirthDetailsCalc(out this.PlanetDegrees, out this.teevaTimes);
                    }
                    this.BuildLayout();
                    return;

                case 6:
                    {
                        // Unlike teva, the Panchang engine is built fresh inside the guarded block
                        // and is dropped when the case ends. Only the fields it writes outlive it.
                        DallaRa.Panchang panchang;
                        if ((this.languageChange == 0) && (this.DisplayMode == 0))
                        {
                            // Teva supplies the first three time ranges, the Rahu Kaal start and
                            // end, a middle time and house, planet and rashi indexes. The Panchang
                            // call then works from the active chart's DOB. Both calls sit inside
                            // one guard, so ShowRahuKaal2 gets either all five ranges recomputed
                            // or all of them as stored.
                            this.teva.CallRahuKaalCalc(out this.firstRangeStart, out this.firstRangeEnd, out this.secondRangeStart, out this.secondRangeEnd, out this.thirdRangeStart, out this.thirdRangeEnd, out this.rahuKaalStartTime, out this.rahuKaalEndTime, out this.midTime, out this.houseIndex, out this.planetIndex, out this.rashiIndex);
                            panchang = new DallaRa.Panchang();
                            panchang.CallAbhijitMuhurat(GlobalFunction.ActiveSet.DOB, out this.fourthRangeStart, out this.fourthRangeEnd, out this.fifthRangeStart, out this.fifthRangeEnd);
                        }
                        this.ShowRahuKaal2();
                        return;
                    }

                case 7:
                    {
                        DallaRa.Panchang panchang1;
                        if ((this.languageChange == 0) && (this.DisplayMode == 0))
                        {
                            panchang1 = new DallaRa.Panchang();
                            // Both Panchang calls take GlobalFunction.ActiveSet.DOB, so they
                            // describe whichever chart is active when the guard is open. The
                            // Agnivaas call also writes birthNumberTwo, a field that
                            // FillNumerology writes too, so the numerology views and this table
                            // overwrite each other's value.
                            panchang1.CallPanchangCalc(GlobalFunction.ActiveSet.DOB, out this.PlanetDegrees);
                            panchang1.CallAgnivaas(GlobalFunction.ActiveSet.DOB, out this.agnivaasaDurations, out this.DegreeValues, out this.birthNumberTwo);
                        }
                        this.ShowPanchang3();
                        return;
                    }

                // Tab 14 has no calculation and no guard. ShowPanchang2 draws only from fields
                // that earlier calls left on the control.
                case 14:
                    this.ShowPanchang2();
                    return;

                case 8:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        // The same character goes to CallFriendShipCalc and to
                        // BuildFriendshipGrid, so the aspectCodes computed for one relationship
                        // kind are drawn under that kind's grid. Tabs 9 and 10 repeat the pairing
                        // with 'T' and 'F'.
                        this.teva.CallFriendShipCalc('P', out this.aspectCodes);
                    }
                    this.BuildFriendshipGrid('P');
                    return;

                case 9:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.teva.CallFriendShipCalc('T', out this.aspectCodes);
                    }
                    this.BuildFriendshipGrid('T');
                    return;

                case 10:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.teva.CallFriendShipCalc('F', out this.aspectCodes);
                    }
                    this.BuildFriendshipGrid('F');
                    return;

                case 11:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        // Aspect tabs 11 to 13 map to aspect kinds 1 to 3, the tab minus ten. For
                        // example, tab 12 calls CallAspectsCalc(2) and BuildAspectGrid(2). All
                        // three store into graha_aspect, which the Varsh Harsha Bala tab also
                        // writes.
                        this.teva.CallAspectsCalc((short)1, out this.graha_aspect);
                    }
                    this.BuildAspectGrid(1);
                    return;

                case 12:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.teva.CallAspectsCalc((short)2, out this.graha_aspect);
                    }
                    this.BuildAspectGrid(2);
                    return;

                case 13:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.teva.CallAspectsCalc((short)3, out this.graha_aspect);
                    }
                    this.BuildAspectGrid(3);
                    return;
            }
        }

        /// <summary>
        /// Package 1 phase 5: four divisional-chart tables on tabs 0 to 3, computed by the
        /// Astronomy engine in the calculator field, which RunStrengthCalc and RunAshtakVargaCalc
        /// share. Tab 0 writes sectionIndexTable, and tab 1's calculation passes none of this
        /// control's fields. Tabs 2 and 3 pass four arrays each by ref, and any other tab does
        /// nothing.
        /// </summary>
        private void RunVargaCalc()
        {
            if (this.calculator == null)
            {
                this.calculator = new DallaRa.Astronomy();
            }
            switch (this.FirstTabNo)
            {
                case 0:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.calculator.CallSaptaVargaCalc(out this.sectionIndexTable);
                    }
                    this.FillShodashvargaChart();
                    return;

                case 1:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.calculator.CallShodashVargaCalc();
                    }
                    this.FillShodashVarga();
                    return;

                case 2:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        // The arrays go by ref, so the callee receives their current contents,
                        // null included, as well as replacing them. The argument order puts
                        // column4Indexes third and column3Indexes fourth, and DisplayVargaBhedas
                        // reads them under these field names, so both sides have to change
                        // together if the order is edited.
                        this.calculator.CallVargaBhedasCalc(ref this.column1Indexes, ref this.column2Indexes, ref this.column4Indexes, ref this.column3Indexes);
                    }
                    this.DisplayVargaBhedas();
                    return;

                case 3:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        // Vimsopaka follows the same pattern: strengthColumn1 is passed last,
                        // after columns 2, 3 and 4, and DisplayVimsopakaStrength reads the fields
                        // by name.
                        this.calculator.CallVimsopakaStrengthCalc(ref this.strengthColumn2, ref this.strengthColumn3, ref this.strengthColumn4, ref this.strengthColumn1);
                    }
                    this.DisplayVimsopakaStrength();
                    return;
            }
        }

        /// <summary>
        /// Package 1 phase 6 covers three strength tables, Shadbala on tab 0, Ishta-Kashta on tab 1
        /// and Bhava Bala on tab 2, from the shared Astronomy engine. Each is drawn as a table or,
        /// when isLordMood is true, as a graph from the same data. Any other tab does nothing.
        /// </summary>
        private void RunStrengthCalc()
        {
            if (this.calculator == null)
            {
                this.calculator = new DallaRa.Astronomy();
            }
            switch (this.FirstTabNo)
            {
                case 0:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        // Tab 0 replaces EventTimes through out, and tab 1 passes the same field
                        // by ref. CallIshtaKashtaCalc therefore receives the array the Shadbala
                        // calculation stored, when tab 0 was the last to write it.
                        this.calculator.CallShadBalCalc(out this.EventTimes);
                    }
                    // The table-or-graph choice comes after the guarded calculation. Flipping
                    // isLordMood and redrawing with the guard closed switches the view over
                    // unchanged data.
                    if (!this.isLordMood)
                    {
                        this.DisplayShadbala();
                        return;
                    }
                    this.ShowShadbalaGraph();
                    return;

                case 1:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.calculator.CallIshtaKashtaCalc(ref this.EventTimes);
                    }
                    if (!this.isLordMood)
                    {
                        this.DisplayIshtaphal();
                        return;
                    }
                    this.ShowIshtaphalGraph();
                    return;

                case 2:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.calculator.CallBhavaBalaCalc();
                    }
                    if (!this.isLordMood)
                    {
                        this.DisplayBhavaBala();
                        return;
                    }
                    this.ShowBhavabalaGraph();
                    return;
            }
        }

        /// <summary>
        /// Package 1 phase 7: five Ashtakavarga views on tabs 0 to 4. Unlike the other runners,
        /// each case calls CallAshtakVargaCalc with no languageChange or DisplayMode test, so
        /// startSigns2 and ashtak8 are rebuilt on every redraw, language switches included. Each
        /// case then draws a table, or a graph when isLordMood is set.
        /// </summary>
        private void RunAshtakVargaCalc()
        {
            if (this.calculator == null)
            {
                this.calculator = new DallaRa.Astronomy();
            }
            switch (this.FirstTabNo)
            {
                case 0:
                    this.calculator.CallAshtakVargaCalc(out this.startSigns2, out this.ashtak8);
                    if (!this.isLordMood)
                    {
                        this.DisplayBeforeReduction();
                        return;
                    }
                    this.ShowSarvashtakaGraph();
                    return;

                case 1:
                    this.calculator.CallAshtakVargaCalc(out this.startSigns2, out this.ashtak8);
                    if (!this.isLordMood)
                    {
                        // SecondTAbNo selects the sub-table and is narrowed to short. The table
                        // view and the graph view of tab 1 receive the same value, so both follow
                        // the same sub-tab.
                        this.ShowPrasthaGrid((short)this.SecondTAbNo);
                        return;
                    }
                    this.ShowBhinnashtakaGraph((short)this.SecondTAbNo);
                    return;

                case 2:
                    this.calculator.CallAshtakVargaCalc(out this.startSigns2, out this.ashtak8);
                    if (!this.isLordMood)
                    {
                        this.ShowTrikonaGrid();
                        return;
                    }
                    this.ShowSarvashtakaGraph2();
                    return;

                case 3:
                    this.calculator.CallAshtakVargaCalc(out this.startSigns2, out this.ashtak8);
                    if (!this.isLordMood)
                    {
                        this.BuildEkadhipatyaView();
                        return;
                    }
                    this.BuildSarvashtakaGraph();
                    return;

                case 4:
                    this.calculator.CallAshtakVargaCalc(out this.startSigns2, out this.ashtak8);
                    if (!this.isLordMood)
                    {
                        this.BuildSodyaPindaView();
                        return;
                    }
                    this.BuildShodyaGraph();
                    return;
            }
        }

        /// <summary>
        /// Package 1 phase 8: tabs 0 to 4 each compute and draw one KP table, and tab 8 opens a
        /// second level where SecondTAbNo 0 to 7 picks a significator table. Tabs 5 to 7 and values
        /// above 8 do nothing. RunKpTableCalc holds the same calculation and render pairs keyed one
        /// level higher, so a change to one table here has its twin there to keep in step.
        /// </summary>
        private void RunHouseKpCalc()
        {
            if (this.houseCalc == null)
            {
                this.houseCalc = new DallaRa.House_KP();
            }
            int num = this.FirstTabNo;
            switch (num)
            {
                case 0:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        // CallPlanetsSubCalc replaces PlanetDegrees, avakhadaCha and
                        // transitWindows for BuildSubLordTable. The first two are shared with the
                        // Teva, Varsh and Lal Kitab tables.
                        this.houseCalc.CallPlanetsSubCalc(out this.PlanetDegrees, out this.avakhadaCha, out this.transitWindows);
                    }
                    this.BuildSubLordTable();
                    return;

                case 1:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.houseCalc.CallCuspCalc(out this.planetIndices, out this.CuspNokshtraLord, out this.firstSignIndices, out this.secondSignIndices, out this.thirdSignIndices, out this.fourthSignIndices);
                    }
                    this.BuildCuspTable();
                    return;

                case 2:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.houseCalc.CallPlanetSignCalc(out this.planetTable);
                    }
                    this.BuildPlanetSignificatorsTable();
                    return;

                case 3:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.houseCalc.CallHouseSignCalc(out this.planetTable);
                    }
                    this.BuildHouseSignificatorsTable();
                    return;

                case 4:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.houseCalc.CallRulingPlanetsCalc(out this.RulerSignIndexes);
                    }
                    this.BuildRulingPlanetsGrid();
                    return;

                // Tab 8 nests a switch on SecondTAbNo whose default returns. A sub-tab above 7
                // therefore computes nothing and leaves the display as it was.
                case 8:
                    switch (this.SecondTAbNo)
                    {
                        case 0:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                // Sub-tabs 0 to 2 all fill signMatrix and share BuildTableOfSign,
                                // which takes no argument. The renderer cannot tell them apart and
                                // draws whichever matrix was computed last.
                                this.houseCalc.CallStarOccupntCalc(out this.signMatrix);
                            }
                            this.BuildTableOfSign();
                            return;

                        case 1:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.houseCalc.CallOccupantsOfCuspCalc(out this.signMatrix);
                            }
                            this.BuildTableOfSign();
                            return;

                        case 2:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.houseCalc.CallStarOwnerCalc(out this.signMatrix);
                            }
                            this.BuildTableOfSign();
                            return;

                        case 3:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.houseCalc.CallOwnerCalc(out this.SignPlanetIndexes);
                            }
                            this.DisplayTableOfSig();
                            return;

                        case 4:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.houseCalc.CallSignStarLordCalc(out this.FirstValues, out this.SecondValues);
                            }
                            this.DisplaySignStarLord();
                            return;

                        case 5:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.houseCalc.CallOccupantsCalc(out this.Degrees, out this.RulerIndexes);
                            }
                            this.DisplayOccupants();
                            return;

                        case 6:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                // Sub-tabs 6 and 7 write the same FirstValues, SecondValues and
                                // ThirdValues, and sub-tab 4 writes the first two of them. Each
                                // render is correct only right after its own calculation, or after
                                // a guarded redraw of the same sub-tab.
                                this.houseCalc.CallDepositedInStarCalc(out this.FirstValues, out this.SecondValues, out this.ThirdValues);
                            }
                            this.DisplayDepositedInstar();
                            return;

                        case 7:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.houseCalc.DispDepositedInSub(out this.FirstValues, out this.SecondValues, out this.ThirdValues);
                            }
                            this.DisplayDepositedInSub();
                            return;

                        default:
                            return;
                    }
            }
        }

        /// <summary>
        /// Package 1 phase 9: five Jaimini tables on tabs 0 to 4 from a Jamini engine created on
        /// first use; any other tab does nothing. Tab 2 writes planetDegrees, and because C# names
        /// are case-sensitive that is a different field from the shared PlanetDegrees, so the
        /// Rashmi table is not disturbed by other tables' degree output.
        /// </summary>
        private void RunJaminiCalc()
        {
            if (this.jamini == null)
            {
                this.jamini = new DallaRa.Jamini();
            }
            switch (this.FirstTabNo)
            {
                case 0:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.jamini.CallKarakCalc(out this.KarakaIndexes);
                    }
                    this.DisplayKarakas();
                    return;

                case 1:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.jamini.CallAvasthaCalc(out this.FirstAvasthaIndexes, out this.jaiminiAvastha2, out this.ThirdAvasthaIndexes);
                    }
                    this.DisplayAvasthas();
                    return;

                case 2:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.jamini.CallRashmiCalc(out this.planetDegrees, out this.planetPercents);
                    }
                    this.DisplayRashmi();
                    return;

                case 3:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.jamini.CallPranpadaCalc(out this.signIndexes, out this.degrees2);
                    }
                    this.DisplayPranpada();
                    return;

                case 4:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        // SecondaryPlanets is also written by Lal Kitab tabs 9 and 10. Tab 9
                        // passes it by ref, so that calculation receives whatever this call or
                        // another left in it.
                        this.jamini.CallUpagrahaCalc(out this.Longitudes, out this.SignIndices, out this.PrimaryPlanets, out this.SecondaryPlanets);
                    }
                    this.DisplayUpagraha();
                    return;
            }
        }

        /// <summary>
        /// Holds the engine shared by every remedy table for both packages that reach
        /// RunRemediesCalc; it is created on first use.
        /// </summary>
        private DallaRa.Remedies remedies;

        /// <summary>
        /// Remedy tables on two levels: FirstTabNo picks the group of calls (dasha gems on 0, stone
        /// wearing on 1, Sade Sati on 2, yoga karakas on 3, Kaal Sarp on 5, favourable points on
        /// 6), and SecondTAbNo picks the table within groups 0 to 3. Tab 4 returns at once, and
        /// values above 6 match no case.
        /// </summary>
        private void RunRemediesCalc()
        {
            if (this.remedies == null)
            {
                this.remedies = new DallaRa.Remedies();
            }
            int num = this.FirstTabNo;
            switch (num)
            {
                case 0:
                    {
                        int num3 = this.SecondTAbNo;
                        switch (num3)
                        {
                            case 0:
                                if ((this.languageChange == 0) && (this.DisplayMode == 0))
                                {
                                    // DashaGems returns the number of rows, which is kept in
                                    // RowCount beside the CellIndexes it fills. With the guard
                                    // closed both keep their earlier values, so they still match
                                    // each other.
                                    this.RowCount = this.remedies.DashaGems(ref this.CellIndexes);
                                }
                                this.DisplayDashaGems();
                                return;

                            case 1:
                            case 2:
                            case 3:
                            case 4:
                            case 5:
                            case 6:
                            case 7:
                            case 8:
                            case 9:
                                // Sub-tabs 1 to 9 share one calculation that receives the sub-tab
                                // as a byte. For example, SecondTAbNo 3 calls
                                // CallDashaRemediesCalc with 3, and PrintDashaRemedies2 draws the
                                // result. The ten ref arrays carry their current contents into the
                                // call.
                                if ((this.languageChange == 0) && (this.DisplayMode == 0))
                                {
                                    this.remedies.CallDashaRemediesCalc((byte)this.SecondTAbNo, ref this.rowSignIndex, ref this.ChartValues, ref this.karakaOrder, ref this.PlanetNames, ref this.stoneIndex, ref this.stoneNote, ref this.dayIndex, ref this.remedyIndexes, ref this.markerIndexes);
                                }
                                this.PrintDashaRemedies2();
                                return;
                        }
                        return;
                    }

                case 1:
                    switch (this.SecondTAbNo)
                    {
                        case 0:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                // The five stone-wearing arrays go by ref. fingerIndexes is also
                                // passed by ref from yoga karaka sub-tab 1, so each call starts
                                // from whatever the other left there.
                                this.remedies.CallHowToWearStone0Calc(ref this.columnTwoTexts, ref this.fingerIndexes, ref this.colorIndexes, ref this.PlanetIndexes, ref this.metalIndexes);
                            }
                            this.HowToWearStone();
                            return;

                        case 1:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.remedies.CallHowToWearStone1Calc(ref this.CellIndexes);
                            }
                            this.RenderStoneWearGuideOne();
                            return;

                        case 2:
                            // Sub-tab 2 has no calculation and draws from the control's current
                            // fields.
                            this.RenderStoneWearGuideTwo();
                            return;

                        case 3:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.remedies.CallHowToWearStone3Calc(ref this.CellIndexes);
                            }
                            this.RenderStoneWearGuideThree();
                            return;

                        case 4:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.remedies.CallHowToWearStone4Calc(ref this.CellIndexes);
                            }
                            this.RenderStoneWearGuideFour();
                            return;
                    }
                    return;

                case 2:
                    {
                        int num4 = this.SecondTAbNo;
                        // Any SecondTAbNo below 4, negative values included, runs the same Sade
                        // Sati calculation and PrintSadesati2, and 4 and above do nothing. The
                        // calculation's return value is kept in gemsProgress.
                        if (num4 < 4)
                        {
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.gemsProgress = this.remedies.CallFillSadeSati();
                            }
                            this.PrintSadesati2();
                        }
                        return;
                    }

                case 3:
                    switch (this.SecondTAbNo)
                    {
                        case 0:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                // YK_YogaKarakaPlanets goes by ref into both sub-tab 0 and sub-tab
                                // 1, so the two views share one array. Sub-tab 2 instead uses
                                // avakhadaCha, ChartValues and CellIndexes, which the other tables
                                // also write.
                                this.remedies.CallYogaKarakas(ref this.YK_YogaKarakaPlanets, ref this.cycleSignsB);
                            }
                            this.PrintYogaKarakas4();
                            return;

                        case 1:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.remedies.CallYogaKarakasPlanetStrength(ref this.fingerIndexes, ref this.YK_YogaKarakaPlanets);
                            }
                            this.PrintYogaKarakas2();
                            return;

                        case 2:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.remedies.CallYogaKarakasDashaStrength(ref this.avakhadaCha, ref this.ChartValues, ref this.CellIndexes);
                            }
                            this.PrintYogaKarakasDetails();
                            return;

                        default:
                            return;
                    }

                case 5:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        // The summary fills sarpCode, kaalSarpType and padaStep by ref.
                        // RahuNakshatra is refreshed in the same guarded block, so all four come
                        // from one run.
                        this.remedies.CallKaalSarpYogaSummary(ref this.sarpCode, ref this.kaalSarpType, ref this.padaStep);
                        // The display reads Rahu's lunar mansion (1..27) as RahuNakshatra.
                        this.RahuNakshatra = GlobalFunction.ActiveSet.Nakshatra[8];
                    }
                    this.PrintKaalSarpYoga();
                    return;

                case 6:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        // ChartValues is passed by ref here, in the dasha remedies call and in the
                        // yoga karaka dasha strength call, so BuildLayout2 relies on this call
                        // having just filled it.
                        this.remedies.CallFavourablePointsCalc(ref this.ChartValues);
                    }
                    this.BuildLayout2();
                    return;

                // Tab 4 returns without calculating or redrawing.
                case 4:
                    return;
            }
        }

        /// <summary>
        /// Longevity tables keyed by FirstTabNo 0 to 12, from an Astrology engine kept in the
        /// astrology field; other values do nothing. Several tabs share a renderer and differ only
        /// in calculation: 3 and 5 share CalcPindayu and BuildCompactGrid, 7 and 8 share
        /// ShowDegreePartsTable, and 10 and 11 share BuildCenteredGrid. Tab 0 draws remarks with no
        /// calculation.
        /// </summary>
        private void RunLongevityCalc()
        {
            if (this.astrology == null)
            {
                this.astrology = new Astrology();
            }
            switch (this.FirstTabNo)
            {
                case 0:
                    this.PrintLongevityRemarks();
                    return;

                case 1:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.astrology.CalcLongivitySummary(out this.PlanetDegrees);
                    }
                    this.BuildDegreeGrid();
                    return;

                case 2:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.astrology.CalcJaimini(out this.nameIndexes, out this.signIndexes2, out this.aper);
                    }
                    this.PrintLongevityDetails();
                    return;

                case 3:
                case 5:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        // Tabs 3 and 5 run the same CalcPindayu and pass FirstTabNo among its
                        // arguments, so the calculation itself tells them apart. For tab 5 it
                        // receives 5.
                        this.astrology.CalcPindayu(out this.BaseDegree, out this.SpanDegree, out this.CycleDegree, this.FirstTabNo, out this.pindaYears, out this.ColumnTwoValues, out this.ColumnThreeValues);
                    }
                    this.BuildCompactGrid();
                    return;

                case 4:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        // Anshayu fills four degree fields and three value columns.
                        // ColumnTwoAltValues is written only here and by tabs 10 and 11.
                        this.astrology.CalcAnshayu(out this.BaseDegree, out this.LastDegreeB, out this.LastDegreeC, out this.LastDegreeA, out this.yrs, out this.ColumnTwoValues, out this.ColumnTwoAltValues, out this.ColumnThreeValues);
                    }
                    this.BuildFullGrid();
                    return;

                case 6:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.astrology.CalcGandmool(out this.pada, out this.nakshatraIndex);
                    }
                    this.RenderDetails();
                    return;

                case 7:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.astrology.CalcNavamsayu(out this.yrs, out this.ColumnTwoValues, out this.ColumnThreeValues, out this.LastDegreeA, out this.BaseDegree, out this.LastDegreeB);
                    }
                    this.ShowDegreePartsTable();
                    return;

                case 8:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        // Tabs 7, 8 and 9 pass their six outputs in the same order (yrs,
                        // ColumnTwoValues, ColumnThreeValues, LastDegreeA, BaseDegree,
                        // LastDegreeB). The two degree renderers therefore read the same fields
                        // whichever of these calculations ran.
                        this.astrology.PrakramanugatAyu(out this.yrs, out this.ColumnTwoValues, out this.ColumnThreeValues, out this.LastDegreeA, out this.BaseDegree, out this.LastDegreeB);
                    }
                    this.ShowDegreePartsTable();
                    return;

                case 9:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.astrology.Mandalayu(out this.yrs, out this.ColumnTwoValues, out this.ColumnThreeValues, out this.LastDegreeA, out this.BaseDegree, out this.LastDegreeB);
                    }
                    this.ShowDegreeTextTable();
                    return;

                case 10:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.astrology.RashmiAyu(out this.yrs, out this.ColumnTwoValues, out this.ColumnTwoAltValues, out this.ColumnThreeValues, out this.LastDegreeA, out this.BaseDegree, out this.LastDegreeB, out this.LastDegreeC);
                    }
                    this.BuildCenteredGrid();
                    return;

                case 11:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.astrology.Nakshatrayu(out this.yrs, out this.ColumnTwoValues, out this.ColumnTwoAltValues, out this.ColumnThreeValues, out this.LastDegreeA, out this.BaseDegree, out this.LastDegreeB, out this.LastDegreeC);
                    }
                    this.BuildCenteredGrid();
                    return;

                case 12:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        // Bhinnayu writes only yrs and BaseDegree. The other longevity fields keep
                        // the values of whichever tab calculated before.
                        this.astrology.Bhinnayu(out this.yrs, out this.BaseDegree);
                    }
                    this.BuildLeftGrid();
                    return;
            }
        }

        /// <summary>
        /// Package 2's match-making table. The Matrimony engine lives in the Calculator field,
        /// capital C, which is a different field from the Astronomy one in calculator. It is
        /// created before the tab is checked, so a nonzero FirstTabNo still creates it and then
        /// returns without drawing.
        /// </summary>
        private void RunMatrimonyCalc()
        {
            if (this.Calculator == null)
            {
                this.Calculator = new DallaRa.Matrimony();
            }
            int num = this.FirstTabNo;
            if (num != 0)
            {
                return;
            }
            if ((this.languageChange == 0) && (this.DisplayMode == 0))
            {
                // Values, weights, labels, names and the marks text all come from one call, so
                // BuildMatchingTable always draws a consistent set.
                this.Calculator.CallAshtakootChartCalc(out this.AshtakootValues, out this.AshtakootWeights, out this.AshtakootLabels, out this.AshtakootNames, out this.MatchingMarksText);
            }
            this.BuildMatchingTable();
        }


        /// <summary>
        /// Package 3 tables keyed by calcPhase 1 to 5, and phases 1 and 3 go one level deeper on
        /// FirstTabNo. It makes sure teva and houseCalc exist, while most calculations go through
        /// the aVarsh field. Several renders are shared with the natal tables: phase 1 tab 1 is the
        /// same Bhava Chalit call and table as RunPlanetDegreeCalc phase 2, and phase 2 is the
        /// birth details pair.
        /// </summary>
        private void RunVarshPhalCalc()
        {
            if (this.teva == null)
            {
                this.teva = new DallaRa.Teva();
            }
            if (this.houseCalc == null)
            {
                this.houseCalc = new DallaRa.House_KP();
            }
            int num = this.calcPhase;
            switch (num)
            {
                case 1:
                    {
                        int num3 = this.FirstTabNo;
                        switch (num3)
                        {
                            case 0:
                                if ((this.languageChange == 0) && (this.DisplayMode == 0))
                                {
                                    // The annual planet degrees come out through the same seven
                                    // fields, in the same order, as Teva's CallPlanetDegreeCalc,
                                    // which is what lets BuildPlanetGrid draw either one.
                                    this.aVarsh.CallVarshPlanetDegreeCalc(out this.PlanetDegrees, out this.avakhadaCha, out this.myPlanets, out this.aksansa, out this.zodiac, out this.myBase, out this.teevaTimes);
                                }
                                this.BuildPlanetGrid();
                                return;

                            case 1:
                                if ((this.languageChange == 0) && (this.DisplayMode == 0))
                                {
                                    // The cusp ends and starts, start signs and cusp sub lords
                                    // written here are the same fields RunPlanetDegreeCalc phase 2
                                    // fills, so BuildBhavaChalitTable shows whichever ran last
                                    // when the guard is closed.
                                    this.houseCalc.CallChalitDegreesCalc(out this.cuspEnds, out this.cuspStarts, out this.startSigns, out this.cuspSubLord);
                                }
                                this.BuildBhavaChalitTable();
                                return;
                        }
                        return;
                    }

                case 2:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.teva.CallBirthDetailsCalc(out this.PlanetDegrees, out this.teevaTimes);
                    }
                    this.BuildLayout();
                    return;

                case 3:
                    switch (this.FirstTabNo)
                    {
                        case 0:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                // Phase 3 tabs 1 to 3 all write CellIndexes, as do several remedy
                                // tables. Each of these renders relies on the calculation just
                                // before it.
                                this.aVarsh.CallVarshPhalPanchvargeeyaBala(out this.GridValues);
                            }
                            this.BuildBalaTable();
                            return;

                        case 1:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.aVarsh.CallVarshPhalFriendship(out this.CellIndexes);
                            }
                            this.BuildFriendshipGrid2();
                            return;

                        case 2:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.aVarsh.CallVarshPhalDwadasvarga(out this.CellIndexes);
                            }
                            this.BuildVargaGrid2();
                            return;

                        case 3:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.aVarsh.CallDwadasvargeeya(out this.CellIndexes);
                            }
                            this.BuildPositionGrid();
                            return;

                        case 4:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.aVarsh.CallShowVPAmsa(out this.Degrees3, out this.Minutes, out this.Seconds, out this.NakshatraIndexes2);
                            }
                            this.BuildBalaGrid();
                            return;

                        case 5:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                // Harsha Bala stores into graha_aspect, the field the Teva aspect
                                // tabs fill, so it replaces any aspect table computed earlier.
                                this.aVarsh.CallVarshPhalHarshaBala(out this.graha_aspect);
                            }
                            this.BuildHarshaBalaGrid();
                            return;
                    }
                    return;

                case 4:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        // PlanetIndices here is distinct from PlanetIndexes, which the
                        // stone-wearing table writes, and from planetIndices, which the cusp table
                        // writes. Each renderer reads its own spelling.
                        this.aVarsh.CallVarshphalVarsheshwar(out this.PlanetIndices, out this.Degrees4, out this.AspectIndices, out this.LagnaIndex);
                    }
                    this.BuildVpLagnaGrid();
                    return;

                case 5:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        // Sahams overwrite PlanetDegrees and teevaTimes, both also written by the
                        // birth details call. They also fill the lowercase degrees field, which is
                        // not the Degrees field used by the KP occupants table.
                        this.aVarsh.CallVarshSahams(out this.PanchangIndices, out this.PlanetDegrees, out this.degrees, out this.teevaTimes);
                    }
                    this.BuildSahamGrid();
                    return;
            }
        }

        /// <summary>
        /// Package 4's three tables are keyed by calcPhase: birth details on 0, planet degrees on 1
        /// and Bhava Chalit on 2, and other phases do nothing. Both teva and houseCalc are ensured
        /// because phases 0 and 1 use the first and phase 2 the second.
        /// </summary>
        private void RunPlanetDegreeCalc()
        {
            if (this.teva == null)
            {
                this.teva = new DallaRa.Teva();
            }
            if (this.houseCalc == null)
            {
                this.houseCalc = new DallaRa.House_KP();
            }
            switch (this.calcPhase)
            {
                case 0:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.teva.CallBirthDetailsCalc(out this.PlanetDegrees, out this.teevaTimes);
                    }
                    this.BuildLayout();
                    return;

                case 1:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.teva.CallPlanetDegreeCalc(out this.PlanetDegrees, out this.avakhadaCha, out this.myPlanets, out this.aksansa, out this.zodiac, out this.myBase, out this.teevaTimes);
                    }
                    this.BuildPlanetGrid();
                    return;

                case 2:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.houseCalc.CallChalitDegreesCalc(out this.cuspEnds, out this.cuspStarts, out this.startSigns, out this.cuspSubLord);
                    }
                    this.BuildBhavaChalitTable();
                    return;
            }
        }

        /// <summary>
        /// Package 6 is keyed by calcPhase. Phases 0 to 4 repeat RunHouseKpCalc's tabs 0 to 4,
        /// phase 9 repeats its tab 8 sub-tables, phase 13 adds the KP tables view, and phase 10
        /// shows a set of Teva tables. Phases 5 to 8, 11, 12 and any value above 13 do nothing.
        /// </summary>
        private void RunKpTableCalc()
        {
            if (this.houseCalc == null)
            {
                this.houseCalc = new DallaRa.House_KP();
            }
            if (this.teva == null)
            {
                this.teva = new DallaRa.Teva();
            }
            // One Panchang variable serves both phase 10 cases that use it. A new instance is made
            // inside each guarded block, so none carries over between calls.
            DallaRa.Panchang panchang;
            switch (this.calcPhase)
            {
                case 0:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.houseCalc.CallPlanetsSubCalc(out this.PlanetDegrees, out this.avakhadaCha, out this.transitWindows);
                    }
                    this.BuildSubLordTable();
                    return;

                case 1:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.houseCalc.CallCuspCalc(out this.planetIndices, out this.CuspNokshtraLord, out this.firstSignIndices, out this.secondSignIndices, out this.thirdSignIndices, out this.fourthSignIndices);
                    }
                    this.BuildCuspTable();
                    return;

                case 2:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.houseCalc.CallPlanetSignCalc(out this.planetTable);
                    }
                    this.BuildPlanetSignificatorsTable();
                    return;

                case 3:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.houseCalc.CallHouseSignCalc(out this.planetTable);
                    }
                    this.BuildHouseSignificatorsTable();
                    return;

                case 4:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        this.houseCalc.CallRulingPlanetsCalc(out this.RulerSignIndexes);
                    }
                    this.BuildRulingPlanetsGrid();
                    return;

                case 9:
                    {
                        // FirstTabNo here plays the part SecondTAbNo plays in RunHouseKpCalc's tab
                        // 8. For example, value 3 runs CallOwnerCalc and DisplayTableOfSig in both
                        // methods.
                        int num = this.FirstTabNo;
                        switch (num)
                        {
                            case 0:
                                if ((this.languageChange == 0) && (this.DisplayMode == 0))
                                {
                                    this.houseCalc.CallStarOccupntCalc(out this.signMatrix);
                                }
                                this.BuildTableOfSign();
                                return;

                            case 1:
                                if ((this.languageChange == 0) && (this.DisplayMode == 0))
                                {
                                    this.houseCalc.CallOccupantsOfCuspCalc(out this.signMatrix);
                                }
                                this.BuildTableOfSign();
                                return;

                            case 2:
                                if ((this.languageChange == 0) && (this.DisplayMode == 0))
                                {
                                    this.houseCalc.CallStarOwnerCalc(out this.signMatrix);
                                }
                                this.BuildTableOfSign();
                                return;

                            case 3:
                                if ((this.languageChange == 0) && (this.DisplayMode == 0))
                                {
                                    this.houseCalc.CallOwnerCalc(out this.SignPlanetIndexes);
                                }
                                this.DisplayTableOfSig();
                                return;

                            case 4:
                                if ((this.languageChange == 0) && (this.DisplayMode == 0))
                                {
                                    this.houseCalc.CallSignStarLordCalc(out this.FirstValues, out this.SecondValues);
                                }
                                this.DisplaySignStarLord();
                                return;

                            case 5:
                                if ((this.languageChange == 0) && (this.DisplayMode == 0))
                                {
                                    this.houseCalc.CallOccupantsCalc(out this.Degrees, out this.RulerIndexes);
                                }
                                this.DisplayOccupants();
                                return;

                            case 6:
                                if ((this.languageChange == 0) && (this.DisplayMode == 0))
                                {
                                    this.houseCalc.CallDepositedInStarCalc(out this.FirstValues, out this.SecondValues, out this.ThirdValues);
                                }
                                this.DisplayDepositedInstar();
                                return;

                            case 7:
                                if ((this.languageChange == 0) && (this.DisplayMode == 0))
                                {
                                    this.houseCalc.DispDepositedInSub(out this.FirstValues, out this.SecondValues, out this.ThirdValues);
                                }
                                this.DisplayDepositedInSub();
                                return;

                            default:
                                return;
                        }
                    }

                case 13:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        // KPTables fills three planet index sets, avakhadaCha, PlanetDegrees and
                        // DateNumbers in one call. The middle two overlap with the Teva and sub
                        // lord tables, so this view is right only after its own calculation.
                        this.houseCalc.KPTables(out this.FirstPlanetIndexes, out this.SecondPlanetIndexes, out this.ThirdPlanetIndexes, out this.avakhadaCha, out this.PlanetDegrees, out this.DateNumbers);
                    }
                    this.DisplayPlanetDegrees();
                    return;

                case 10:
                    // Phase 10's tab numbers differ from RunTevaCalc's. Tabs 0 to 3 match, but
                    // tabs 4, 5 and 6 here are birth details, Rahu Kaal and panchang, which are
                    // tabs 5, 6 and 7 there, and Graha Tara and the friendship and aspect tables
                    // have no case. RunLalKitabCalc phase 5 uses this same numbering.
                    switch (this.FirstTabNo)
                    {
                        case 0:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.teva.CallAvakhadaCalc(out this.avakhadaCha);
                            }
                            this.DispAvakhada2();
                            return;

                        case 1:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.teva.CallGhatakCalc(out this.avakhadaCha);
                            }
                            this.Render();
                            return;

                        case 2:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.teva.CallSunPositionCalc(out this.PlanetDegrees);
                            }
                            this.RenderPlanetDegrees();
                            return;

                        case 3:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.teva.CallTaraChakraCalc(out this.DayNumbers, out this.middleIndexes, out this.rightIndexes);
                            }
                            this.RenderTaraChakra();
                            return;

                        case 4:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.teva.CallBirthDetailsCalc(out this.PlanetDegrees, out this.teevaTimes);
                            }
                            this.BuildLayout();
                            return;

                        case 5:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                // As in RunTevaCalc, the Abhijit Muhurat call fills the fourth
                                // and fifth ranges that ShowRahuKaal2 shows.
                                this.teva.CallRahuKaalCalc(out this.firstRangeStart, out this.firstRangeEnd, out this.secondRangeStart, out this.secondRangeEnd, out this.thirdRangeStart, out this.thirdRangeEnd, out this.rahuKaalStartTime, out this.rahuKaalEndTime, out this.midTime, out this.houseIndex, out this.planetIndex, out this.rashiIndex);
                                panchang = new DallaRa.Panchang();
                                panchang.CallAbhijitMuhurat(GlobalFunction.ActiveSet.DOB, out this.fourthRangeStart, out this.fourthRangeEnd, out this.fifthRangeStart, out this.fifthRangeEnd);
                            }
                            this.ShowRahuKaal2();
                            return;

                        case 6:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                // As in RunTevaCalc, Agnivaas fills its own durations, DegreeValues
                                // and birthNumberTwo for ShowPanchang3.
                                panchang = new DallaRa.Panchang();
                                panchang.CallPanchangCalc(GlobalFunction.ActiveSet.DOB, out this.PlanetDegrees);
                                panchang.CallAgnivaas(GlobalFunction.ActiveSet.DOB, out this.agnivaasaDurations, out this.DegreeValues, out this.birthNumberTwo);
                            }
                            this.ShowPanchang3();
                            return;
                    }
                    return;

                default:
                    return;
            }
        }


        /// <summary>
        /// Package 5 is keyed by calcPhase and then FirstTabNo. Phase 0 offers Lal Kitab tabs 4 to
        /// 10, phase 3 the annual tabs 1, 2, 6 and 8, and phase 5 the same seven Teva tables as
        /// RunKpTableCalc phase 10. A new LalKitab engine is built on every call, even when the
        /// guard skips its use, while teva is kept across calls.
        /// </summary>
        private void RunLalKitabCalc()
        {
            if (this.teva == null)
            {
                this.teva = new DallaRa.Teva();
            }
            DallaRa.Panchang panchang;
            DallaRa.LalKitab lalKitab = new DallaRa.LalKitab();
            switch (this.calcPhase)
            {
                case 0:
                    switch (this.FirstTabNo)
                    {
                        case 4:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                lalKitab.CallLKPlanetPosition(ref this.aksansa, ref this.avakhadaCha);
                            }
                            this.BuildPlanetDegreeGrid();
                            return;

                        case 5:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                // The first argument selects the variant: 1 here and in phase 3
                                // tab 8, and 2 in phase 3 tab 1, all feeding
                                // BuildPlanetPositionGrid. startYear goes in as an input, and the
                                // four flag arrays come back out.
                                lalKitab.CallLKPlanetAndhaSoya((byte)1, out this.FourthFlags, out this.FirstFlags, out this.ThirdFlags, out this.Flags, this.startYear);
                            }
                            this.BuildPlanetPositionGrid();
                            return;

                        case 6:
                            // Tab 6 has no calculation. BuildHousePositionGrid draws from fields
                            // that earlier tabs set.
                            this.BuildHousePositionGrid();
                            return;

                        case 7:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                // Flags goes by ref here and comes out of CallLKPlanetAndhaSoya.
                                // The house status call therefore starts from the array a previous
                                // position tab left, if one ran.
                                lalKitab.CallLkHouseStatus(ref this.Flags);
                            }
                            this.BuildHouseStatusGrid();
                            return;

                        case 8:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                lalKitab.CallLkFriendShipTable(out this.AspectMatrix);
                            }
                            this.BuildFriendshipGrid();
                            return;

                        case 9:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                lalKitab.CallGrahaRashiPhal(ref this.SecondaryPlanets, ref this.avakhadaCha);
                            }
                            this.BuildGrahaRashiTable();
                            return;

                        case 10:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                lalKitab.CallGetLkTeva(out this.SecondaryPlanets);
                            }
                            this.BuildLalKitabTable();
                            return;
                    }
                    return;

                case 3:
                    switch (this.FirstTabNo)
                    {
                        case 1:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                lalKitab.CallLKPlanetAndhaSoya((byte)2, out this.FourthFlags, out this.FirstFlags, out this.ThirdFlags, out this.Flags, this.startYear);
                            }
                            this.BuildPlanetPositionGrid();
                            return;

                        case 2:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                // The annual house status takes avakhadaCha by ref and startYear
                                // as input. Because avakhadaCha is shared with many tables, what
                                // it holds on entry depends on which calculation ran last.
                                lalKitab.CallLkVarshHouseStatus(ref this.avakhadaCha, this.startYear);
                            }
                            this.BuildVarshHouseTable();
                            return;

                        case 6:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                lalKitab.CallLKPlanetPosition(ref this.aksansa, ref this.avakhadaCha);
                            }
                            this.BuildPlanetDegreeGrid();
                            return;

                        case 8:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                lalKitab.CallLKPlanetAndhaSoya((byte)1, out this.FourthFlags, out this.FirstFlags, out this.ThirdFlags, out this.Flags, this.startYear);
                            }
                            this.BuildPlanetPositionGrid();
                            return;
                    }
                    return;

                // The default sits before case 5 but only catches phases not listed, since case
                // order does not affect matching in a C# switch.
                default:
                    return;

                case 5:
                    switch (this.FirstTabNo)
                    {
                        case 0:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.teva.CallAvakhadaCalc(out this.avakhadaCha);
                            }
                            this.DispAvakhada2();
                            return;

                        case 1:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.teva.CallGhatakCalc(out this.avakhadaCha);
                            }
                            this.Render();
                            return;

                        case 2:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.teva.CallSunPositionCalc(out this.PlanetDegrees);
                            }
                            this.RenderPlanetDegrees();
                            return;

                        case 3:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.teva.CallTaraChakraCalc(out this.DayNumbers, out this.middleIndexes, out this.rightIndexes);
                            }
                            this.RenderTaraChakra();
                            return;

                        case 4:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.teva.CallBirthDetailsCalc(out this.PlanetDegrees, out this.teevaTimes);
                            }
                            this.BuildLayout();
                            return;

                        case 5:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                this.teva.CallRahuKaalCalc(out this.firstRangeStart, out this.firstRangeEnd, out this.secondRangeStart, out this.secondRangeEnd, out this.thirdRangeStart, out this.thirdRangeEnd, out this.rahuKaalStartTime, out this.rahuKaalEndTime, out this.midTime, out this.houseIndex, out this.planetIndex, out this.rashiIndex);
                                panchang = new DallaRa.Panchang();
                                panchang.CallAbhijitMuhurat(GlobalFunction.ActiveSet.DOB, out this.fourthRangeStart, out this.fourthRangeEnd, out this.fifthRangeStart, out this.fifthRangeEnd);
                            }
                            this.ShowRahuKaal2();
                            return;

                        case 6:
                            if ((this.languageChange == 0) && (this.DisplayMode == 0))
                            {
                                panchang = new DallaRa.Panchang();
                                panchang.CallPanchangCalc(GlobalFunction.ActiveSet.DOB, out this.PlanetDegrees);
                                panchang.CallAgnivaas(GlobalFunction.ActiveSet.DOB, out this.agnivaasaDurations, out this.DegreeValues, out this.birthNumberTwo);
                            }
                            this.ShowPanchang3();
                            return;
                    }
                    return;
            }
        }

        /// <summary>
        /// Package 7's four views all need the same FillNumerology call on the active chart's DOB
        /// and Name, and only the render differs: table, favourites layout, yantra or chart. A new
        /// Numerology engine is made on each call, and its thirteen outputs replace the stored ones
        /// whenever the guard is open.
        /// </summary>
        private void RunNumerologyCalc()
        {
            DallaRa.Numerology numerology = new DallaRa.Numerology();
            switch (this.calcPhase)
            {
                case 0:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        // birthNumberTwo is also written by the Agnivaas calculation in the
                        // panchang tables. A guarded redraw here after a panchang tab would show
                        // that value instead.
                        numerology.FillNumerology(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.Name, out this.PlanetNumber, out this.birthNumberTwo, out this.SecondaryDegree, out this.AbsoluteValues, out this.RawValues, out this.PrimaryDegree, out this.SignSequence, out this.TertiaryDegree, out this.QuaternaryDegree, out this.SpecialValue, out this.LastLabel, out this.planetLuck, out this.individualLuck);
                    }
                    this.BuildNumerologyTable();
                    return;

                case 1:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        numerology.FillNumerology(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.Name, out this.PlanetNumber, out this.birthNumberTwo, out this.SecondaryDegree, out this.AbsoluteValues, out this.RawValues, out this.PrimaryDegree, out this.SignSequence, out this.TertiaryDegree, out this.QuaternaryDegree, out this.SpecialValue, out this.LastLabel, out this.planetLuck, out this.individualLuck);
                    }
                    this.RebuildFavoritesLayout();
                    return;

                case 2:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        numerology.FillNumerology(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.Name, out this.PlanetNumber, out this.birthNumberTwo, out this.SecondaryDegree, out this.AbsoluteValues, out this.RawValues, out this.PrimaryDegree, out this.SignSequence, out this.TertiaryDegree, out this.QuaternaryDegree, out this.SpecialValue, out this.LastLabel, out this.planetLuck, out this.individualLuck);
                    }
                    this.BuildYantraGrid();
                    return;

                case 3:
                    if ((this.languageChange == 0) && (this.DisplayMode == 0))
                    {
                        numerology.FillNumerology(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.Name, out this.PlanetNumber, out this.birthNumberTwo, out this.SecondaryDegree, out this.AbsoluteValues, out this.RawValues, out this.PrimaryDegree, out this.SignSequence, out this.TertiaryDegree, out this.QuaternaryDegree, out this.SpecialValue, out this.LastLabel, out this.planetLuck, out this.individualLuck);
                    }
                    this.BuildNumerologyChart();
                    return;
            }
        }

        /// <summary>
        /// Package 10 phase 0 picks one of ten views by FirstTabNo. Tabs 4, 6, 7 and 8 call a
        /// builder directly, tab 0 opens a sub-level through RunDashaDetailCalc, and the rest go to
        /// staged runners. No case here applies the languageChange and DisplayMode guard, so
        /// whether anything is recomputed rests with the method called.
        /// </summary>
        private void DispatchDetailCalc()
        {
            switch (this.FirstTabNo)
            {
                case 0:
                    this.RunDashaDetailCalc();
                    return;

                case 1:
                    this.RunStageA();
                    return;

                case 2:
                    this.RunStageB();
                    return;

                case 3:
                    this.RunStageC();
                    return;

                case 4:
                    this.BuildPanchYogaTable();
                    return;

                case 5:
                    this.RunStageD();
                    return;

                case 6:
                    // The sub-tab is narrowed to byte and passed to BuildPanchTable, so
                    // SecondTAbNo selects its table. For example, sub-tab 2 calls
                    // BuildPanchTable(2).
                    this.BuildPanchTable((byte)this.SecondTAbNo);
                    return;

                case 7:
                    this.BuildMonthTable();
                    return;

                case 8:
                    this.BuildChart();
                    return;

                case 9:
                    this.RunStageE();
                    return;
            }
        }

        /// <summary>
        /// Tab 0 of package 10 phase 0: SecondTAbNo 0 to 5 picks one of six builders, each called
        /// with no arguments, and other values draw nothing.
        /// </summary>
        private void RunDashaDetailCalc()
        {
            switch (this.SecondTAbNo)
            {
                case 0:
                    this.BuildPlanetTable2();
                    return;

                case 1:
                    this.BuildExaltationTable();
                    return;

                case 2:
                    this.BuildExaltedTable();
                    return;

                case 3:
                    this.BuildGemsTable();
                    return;

                case 4:
                    this.BuildFriendSignTable();
                    return;

                case 5:
                    this.BuildFriendPlanetTable();
                    return;
            }
        }
    }
}

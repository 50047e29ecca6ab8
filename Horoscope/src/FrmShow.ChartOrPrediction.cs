/*
 * Prepares the form's astrology data and display area, then routes the current selection to one
 * view routine by gPackageType. GetPackageOnSelection may run the calculation first, then places
 * the chosen set in GlobalFunction.ActiveSet for the length of the call and clears it again at the
 * end, so views can only read it during dispatch. ScrollFlag picks the host panel and stretch mode
 * before the routine runs, because every routine adds its control to ContentPanel.
 * ShowChartOrPrediction handles package 12: optMain, optSub and optSubSub choose among the transit
 * chart, chart, dasha, planet-degree and prediction controls. The bkpOpt fields remember the last
 * selection, so a control is set up on every call but only re-added to the panel when the
 * selection changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using DallaRa;


namespace Horoscope
{
    public partial class FrmShow : UserControl
    {
        /// <summary>
        /// Also resets the one-shot LanguageChangeFlag and TableOnOffClick after the views have
        /// read them, and locks menus and panels when the page layout is landscape.
        /// </summary>
        public void GetPackageOnSelection()
        {
            // The calculation runs only when no day number is set or planet degrees are not yet
            // worked out, so repeat selections reuse the results already held in LocalActiveSet.
            if (LocalActiveSet.DayNum == 0 || LocalActiveSet.PlanetDegreeCalcFlag == false)
            {
                htCalulation();
            }

            // Cleared before the branches below, each of which assigns it again, so by the KPNo
            // line ActiveSet always points at one of the three sets.
            GlobalFunction.ActiveSet = null;
            // Mix-mode settings are skipped only when both gPackageType is 12 and optMain is 1,
            // the Dasha view; for example package 12 with optMain 0 still updates them.
            if(GlobalState.CalculationMode == "MixMode")
            {
                if(gPackageType != 12 || optMain != 1)
                {
                    UpdateMixModeSetting();
                }
            }
            
            // Package 2 with optMain above 3 publishes both the male and female sets; MatchSet 1
            // makes the male set active and any other value the female set.
            if (gPackageType == 2 && optMain > 3)
            {
                GlobalFunction.MaleSet = null;
                GlobalFunction.MaleSet = MaleSet;
                GlobalFunction.FemaleSet = null;
                GlobalFunction.FemaleSet = FemaleSet;
                if (MatchSet == 1)
                {
                    GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
                }
                else
                {
                    GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
                }
            }
            else
            {
                GlobalFunction.ActiveSet = LocalActiveSet;
            }
          
            // Packages 6 and 8 get a new SetClass built from LocalActiveSet's inputs, options and
            // calculations, replacing any CopiedSet left by an earlier call.
            if( gPackageType == 8 || gPackageType == 6 )
            {
                CopiedSet = new SetClass();
                CopiedSet.CopyInputVars(ref LocalActiveSet);
                CopiedSet.CopyAstroOptions(ref LocalActiveSet);
                CopiedSet.CopyCalculations(ref LocalActiveSet);                              
            }
            // KpNumber goes onto whichever set was made active, so in the two-set case it changes
            // the MaleSet or FemaleSet object itself.
            GlobalFunction.ActiveSet.KPNo = KpNumber;

            // The Astronomy helper is created once and kept; SetAstroData runs on every selection,
            // after the active set and KPNo are in place.
            if (cAstro == null)
            {
                cAstro = new Astronomy();
            }
            cAstro.SetAstroData();
            
            // Flags 0 and 1 both hide the scroll viewer and use FixedPanel, differing only in
            // stretch (Uniform keeps the aspect ratio, Fill does not) and the FlagScroll letter. A
            // value outside 0 to 3 leaves ContentPanel and FlagScroll as the previous call set
            // them.
            if (ScrollFlag == 0)
            {
                ContentScrollViewer.Visibility = Visibility.Collapsed;
                ContentPanel = FixedPanel;
                FlagScroll = "D";            
                FixedChartViewbox.Stretch = System.Windows.Media.Stretch.Uniform;                         
            }
            else if (ScrollFlag == 1)
            {
                ContentScrollViewer.Visibility = Visibility.Collapsed;
                ContentPanel = FixedPanel;
                FlagScroll = "F";
                FixedChartViewbox.Stretch = System.Windows.Media.Stretch.Fill;
            }
            else if (ScrollFlag == 2)
            {

                // Flags 2 and 3 host the report table in the visible scroll viewer; 2 allows only
                // vertical scrolling with UniformToFill, while 3 allows both directions with Fill.
                ReportTableViewbox.Stretch = System.Windows.Media.Stretch.UniformToFill;
                
                ContentScrollViewer.Visibility = Visibility.Visible;
                ContentScrollViewer.CanContentScroll = true;
                FlagScroll = "V";
                ContentScrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                ContentScrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
                ContentPanel = ReportTablePanel;

            }
            else if (ScrollFlag == 3)
            {
                
                ReportTableViewbox.Stretch = System.Windows.Media.Stretch.Fill;
                ContentScrollViewer.Visibility = Visibility.Visible;
                ContentScrollViewer.CanContentScroll = true;
                FlagScroll = "H";
                ContentScrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                ContentScrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                ContentPanel = ReportTablePanel;
            }

            // Each package number maps to one routine; numbers with no case, such as 16, render
            // nothing, but the clean-up below still runs.
            switch (gPackageType)
            {
                case 1:
                    RefreshContent();                      
                    break;

                case 2:
                    RefreshDisplay();                    
                    break;

                case 3:
                    RefreshVarshData();                    
                    break;

                case 4:
                    RefreshDisplayWithSub();                    
                    break;

                case 5:
                    ShowSelectedView();                    
                    break;

                case 6:
                    RenderPrintableOutput();                    
                    break;

                case 7:
                    ShowMainView();                    
                    break;

                case 8:
                    RefreshView();                    
                    break;

                case 9:
                    ShowMuhurat();                    
                    break;

                case 10:
                    ApplyPlanetSelection();                    
                    break;

                case 11:
                    ShowPrintView();                    
                    break;

                case 12:
                    ShowChartOrPrediction();
                    break;

                case 13:
                    RebuildDisplay();                    
                    break;

                case 14:
                    ShowResearchModule();
                    break;

                case 15:
                    UpdatePredictionView();
                    break;

                case 17:
                    ShowStatisticsModule();
                    break;
            }

          
            GlobalFunction.ActiveSet = null;
            // Both flags act once: the views read them during dispatch, and a value of 1 is reset
            // here so the next selection does not repeat it. Other nonzero values are kept.
            if (LanguageChangeFlag == 1)
            {
                LanguageChangeFlag = 0;
            }

            if (TableOnOffClick == 1)
            {
                TableOnOffClick = 0;
            }

            // Runs after rendering, so the content is built first and then the menus are emptied
            // and the panels disabled.
            if (Fixedpagelayout.IsLandscape)
            {
                HeaderMenuItem.Items.Clear();
                ReportTablePanel.IsEnabled = false;
                ContentPanel.IsEnabled = false;
                ContentGrid.IsEnabled = false;
                Filemenu.Items.Clear();
            }
        }

        /// <summary>
        /// TableOn is read by the Dasha and planet-degree branches of ShowChartOrPrediction, so it
        /// must be set before GetPackageOnSelection runs.
        /// </summary>
        public bool SetTableON
        {
          
            get { return TableOn; }
            set { TableOn = value; }
        }

        /// <summary>
        /// chartWidth and chartHeight size the transit and normal charts in ShowChartOrPrediction,
        /// and only take effect on the next selection.
        /// </summary>
        public double SetChartWidth
        {
             
            get { return chartWidth; }
            set { chartWidth = value; }
        }
        public double SetChartHeight
        {
           
            get { return chartHeight; }
            set { chartHeight = value; }
        }

        /// <summary>
        /// Every handled case compares the current options with the bkpOpt values, which are only
        /// updated at the end. A control is therefore reconfigured on each call, but the panels are
        /// cleared and it is re-added only when the selection differs from the previous call.
        /// </summary>
        private void ShowChartOrPrediction()
        {
            switch (optMain)
            {              
                // optSub 27 shows the transit chart, optSub 30 draws chart 62 with the KP drawing,
                // and any other optSub draws the chart picked through MapSignCode.
                case 0: //Chart  
                        //Get Transit Chart
                    if(optSub == 27 )
                    {
                        // The transit chart control is created once and reused, so its own state
                        // carries over between calls.
                        if (TransitChartView == null)
                        {
                            TransitChartView = new LeoTransitChart();
                        }

                        TransitChartView.Name = ("LeoTrChart");
                        TransitChartView.SetLanguageId(LanguageCode);
                        TransitChartView.SetRefreshMode(LanguageChangeFlag);

                        // The chart gets its own copy of the current calculations, inputs and
                        // options before it is sized and drawn, and it recalculates from that
                        // copy.
                        TransitChartView.PlanetSet.CopyCalculations(ref LocalActiveSet);
                        TransitChartView.PlanetSet.CopyInputVars(ref LocalActiveSet);
                        TransitChartView.PlanetSet.CopyAstroOptions(ref LocalActiveSet);
                        TransitChartView.SetChartWidth(chartWidth);
                        TransitChartView.SetChartHeight(chartHeight);
                        TransitChartView.SetOriginX(0);
                        TransitChartView.SetOriginY(0);
                        TransitChartView.SetChartStyle(ChartType);
                        TransitChartView.SetAdjustDirection(0);
                        TransitChartView.SetAdjustUnit(2);
                        TransitChartView.LoadInput(LocalActiveSet.Rasi);
                        TransitChartView.ShowChartView();
                        TransitChartView.UpdateChartBorder();
                        TransitChartView.BuildChart();
                        TransitChartView.UpdateTransitDegrees();
                        TransitChartView.RecalculateChart();
                        // GetDateText is read after RecalculateChart and split on '/' as day,
                        // month and year (index 0, 1, 2). Text with fewer than three parts throws
                        // IndexOutOfRangeException, and non-numeric parts throw FormatException.
                        string[] dtTransit = TransitChartView.GetDateText().Split('/');
                        // The flag is raised only around this programmatic assignment and lowered
                        // right after, so anything that reads dateChangeFlag while SelectedDate
                        // changes sees it as set.
                        dateChangeFlag = true;
                        dtpckrTransitDate.SelectedDate = new DateTime(Convert.ToInt32(dtTransit[2]), Convert.ToInt32(dtTransit[1]), Convert.ToInt32(dtTransit[0]));
                        dateChangeFlag = false;

                        if (optMain != bkpOptMain || optSub != bkpOptSub)
                        {
                            ContentGrid.Children.Clear();
                            ContentPanel.Children.Clear();
                            ContentPanel.Children.Add(TransitChartView);
                        }
                    }
                    else if(optSub == 30)
                    {

                        // The KP view always uses chart number 62, whatever lChartNo held before.
                        lChartNo = 62;
                        if (chartView == null)
                        {
                            chartView = new LeoChart();
                        }

                        if (optSub > 1)
                        {
                            RowsResetFlag = false;
                        }

                        chartView.SetDesignWidth(chartWidth);
                        chartView.SetDesignHeight(chartHeight);
                        chartView.SetOriginX(0d);
                        chartView.SetOriginY(0d);
                        chartView.SetPackageType(gPackageType);

                        // The design table is cleared when a current display flag equals the new
                        // value about to be assigned below. For example, ShowPlanets true with
                        // RowsResetFlag true clears the rows.
                        if (chartView.ShowPlanets == RowsResetFlag || chartView.ShowLabels == SecondaryResetFlag)
                        {
                            GlobalState.ChartDesignTable.Rows.Clear();
                        }

                        chartView.ShowPlanets = RowsResetFlag;
                        chartView.ShowAspects = RowsResetFlag;
                        chartView.ShowLabels = SecondaryResetFlag;
                        // Theme, language, layout and transit flag are re-sent only when the
                        // selection or a setting differs from what the view reports, but
                        // DrawKpChart runs on every call.
                        if (optMain != bkpOptMain || optSub != bkpOptSub || chartView.GetChartLayout() != ChartType || chartView.GetLanguage() != LanguageCode || chartView.GetColorScheme() != GlobalState.DisplayColorScheme)
                        {
                            chartView.UseAltTheme = false;
                            chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                            chartView.SetLanguage(LanguageCode);
                            chartView.SetChartLayout(ChartType);
                            chartView.SetTransitFlag(LanguageChangeFlag);
                        }        
                        chartView.DrawKpChart(lChartNo);
                        if (optMain != bkpOptMain || optSub != bkpOptSub)
                        {
                           
                            ContentGrid.Children.Clear();
                            ContentPanel.Children.Clear();
                            ContentPanel.Children.Add(chartView);
                        }
                    }
                    else
                    {
                        if (chartView == null)
                        {
                            chartView = new LeoChart();
                        }

                        // optSub 0 or 1 leaves RowsResetFlag as it was; higher values turn planets
                        // and aspects off below.
                        if (optSub > 1)
                        {
                            RowsResetFlag = false;
                        }

                        chartView.SetDesignWidth(chartWidth);
                        chartView.SetDesignHeight(chartHeight);
                        chartView.SetOriginX(0d);
                        chartView.SetOriginY(0d);
                        chartView.SetPackageType(gPackageType);

                        if (chartView.ShowPlanets == RowsResetFlag || chartView.ShowLabels == SecondaryResetFlag)
                        {
                            GlobalState.ChartDesignTable.Rows.Clear();
                        }

                        chartView.ShowPlanets = RowsResetFlag;
                        chartView.ShowAspects = RowsResetFlag;
                        chartView.ShowLabels = SecondaryResetFlag;

                        // lChartNo is only recomputed here; when nothing has changed, SetChartType
                        // reuses the number from the previous call. A change of optSubSub alone
                        // also re-sends the rotation.
                        if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub || chartView.GetChartLayout() != ChartType || chartView.GetLanguage() != LanguageCode || chartView.GetColorScheme() != GlobalState.DisplayColorScheme)
                        {
                            lChartNo = MapSignCode(optSub);
                            chartView.UseAltTheme = false;
                            chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                            chartView.SetLanguage(LanguageCode);
                            chartView.SetChartLayout(ChartType);
                            chartView.SetTransitFlag(LanguageChangeFlag);
                            chartView.SetRotation(optSubSub);
                        }

                        chartView.SetChartType(lChartNo);

                        if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub)
                        {
                            ContentGrid.Children.Clear();
                            ContentPanel.Children.Clear();
                            ContentPanel.Children.Add(chartView);
                        }
                    }
                   
                    break;

                // The dasha control receives every setting on each call, including the current
                // date, level and the optSub dasha choice; only hosting depends on a selection
                // change.
                case 1:     //Dasha
                    //GET DASHA
                    #region Dasha
                    if (lDasha == null)
                    {
                        lDasha = new LeoDashaDisplay();
                    }

                    lDasha.setTableFlag = TableOn;              
                    lDasha.SetLocalPackage = gPackageType;
                    lDasha.SetCalcSetting = settingType;
                    lDasha.SetDashaLevel = DashaLevel;
                    lDasha.SetDashaDate = CurrentDate;
                    lDasha.SetNextSet = NextSet;
                    lDasha.SetLocalLanguage = LanguageCode;
                    lDasha.SetLanguageChange = LanguageChangeFlag;
                    lDasha.SetDashaName = optSub;

                    //Main change
                    if (optMain != bkpOptMain || optSub != bkpOptSub)
                    {
                        ContentGrid.Children.Clear();
                        ContentPanel.Children.Clear();
                        ContentPanel.Children.Add(lDasha);
                    }
                    #endregion
                    break;

                // optMain 2 and 4 share this code; SetDispType(optMain) is what tells the
                // planet-degree view which of the two it shows.
                case 2: ///Planet Position Planet Position
                       //Get Tables              
                case 4: ///Planet Position Ayanamsam


                    if (planetDegreeView == null)
                    {
                        planetDegreeView = new LeoPlanetDegree();
                    }

                    planetDegreeView.SetLayout(TableOn);
                    planetDegreeView.DisplayMode = TableOnOffClick;
                    planetDegreeView.SetPckage(gPackageType);
                    planetDegreeView.SetLang(LanguageCode);
                    planetDegreeView.SetLanguageChange(LanguageChangeFlag);
                    planetDegreeView.cntrlFlag = false;

                    planetDegreeView.SetDispType(optMain);

                    // changeFlag is true before SetPackageOption here, while the optMain 11 path
                    // sets it false for that call and true only before DivisionalSelection.
                    planetDegreeView.changeFlag = true;
                    planetDegreeView.SetPackageOption(optSub);

                    if (optMain != bkpOptMain || optSub != bkpOptSub)
                    {
                        ContentGrid.Children.Clear();
                        ContentPanel.Children.Clear();
                        ContentPanel.Children.Add(planetDegreeView);
                    }
                    break;

                // optMain 3 draws nothing and leaves the current content in place, but the bkpOpt
                // values are still updated afterwards.
                case 3:
                  //don't remove this Break;
                    break;

                case 11:

                    // && binds tighter than ||, so the first test is optSub 0 with optSubSub below
                    // 11. The planet-degree table also covers optSub 1 below 5, optSub 2 below 4,
                    // any optSub 3 or 6, and optSub 5 with 0. Anything else, for example optSub 4
                    // or optSub 1 with 5, goes to the prediction view.
                    if (optSub == 0 && optSubSub < 11 || (optSub == 1 && (optSubSub < 5)) || (optSub == 2 && (optSubSub < 4))
                        || (optSub == 3) || (optSub == 5 && optSubSub == 0) || (optSub == 6))
                    {
                            if (planetDegreeView == null)
                            {
                                planetDegreeView = new LeoPlanetDegree();
                            }

                            planetDegreeView.SetLayout(TableOn);
                            planetDegreeView.DisplayMode = TableOnOffClick;
                            planetDegreeView.SetPckage(gPackageType);
                            planetDegreeView.SetLang(LanguageCode);
                            planetDegreeView.SetLanguageChange(LanguageChangeFlag);
                            planetDegreeView.cntrlFlag = false;

                            planetDegreeView.SetDispType(optMain);
                            planetDegreeView.changeFlag = false;

                            planetDegreeView.SetPackageOption(optSub);
                            planetDegreeView.changeFlag = true;

                            planetDegreeView.DivisionalSelection(optSubSub);

                        if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub)
                        {
                            ContentGrid.Children.Clear();
                            ContentPanel.Children.Clear();
                            ContentPanel.Children.Add(planetDegreeView);
                        }
                    }
                    else
                    {
                        // The prediction view is hosted in ContentGrid rather than ContentPanel,
                        // and the scroll viewer is collapsed afterwards. This overrides the
                        // visible viewer that ScrollFlag 2 or 3 chose.
                        if (predictionView == null)
                        {
                            predictionView = new LeoPrediction();
                        }

                        predictionView.SetPackageType(gPackageType);
                        predictionView.AyanamsaValue = TemplateWidth;
                        predictionView.SetLanguageCode(LanguageCode);
                        predictionView.SetDisplayMode(LanguageChangeFlag);
                        // Each enabled flag is set to false while its selector is applied, and
                        // secondaryEnabled is set to true before the tertiary selector.
                        predictionView.primaryEnabled = false;
                        predictionView.SetPrimarySelector(optMain);
                        predictionView.SetRawValue(CouncilIndex);
                        predictionView.secondaryEnabled = false;
                        predictionView.SetSecondarySelector(optSub);
                        predictionView.secondaryEnabled = true;
                        predictionView.SetTertiarySelector(optSubSub);
                        if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub)
                        {
                            ContentPanel.Children.Clear();
                            ContentGrid.Children.Clear();
                            ContentGrid.Children.Add(predictionView);
                        }
                        ContentScrollViewer.Visibility = Visibility.Collapsed;
                    }

                    break;
                case 10:
                    if (predictionView == null)
                    {
                        predictionView = new LeoPrediction();
                    }
                    predictionView.SetPackageType(gPackageType);
                    predictionView.AyanamsaValue = TemplateWidth;
                    predictionView.SetLanguageCode(LanguageCode);
                    predictionView.SetDisplayMode(LanguageChangeFlag);
                    // ActiveYear is narrowed to short; in the default unchecked context, values
                    // outside the short range keep only their low 16 bits.
                    predictionView.SetVariant((short)ActiveYear);
                    predictionView.primaryEnabled = false;
                    predictionView.SetPrimarySelector(optMain);
                    predictionView.SetRawValue(CouncilIndex);
                    // The secondary selector is applied with secondaryEnabled true for optSub 0 or
                    // 3 and false otherwise. The tertiary selector is sent only for optSub 1 or 2,
                    // after setting it true. For example, optSub 2 gives false, then true and the
                    // tertiary value, while optSub 0 gives true and no tertiary call.
                    if (optSub == 0 || optSub == 3)
                    {
                        predictionView.secondaryEnabled = true;
                    }
                    else
                    {
                        predictionView.secondaryEnabled = false;
                    }
                    predictionView.SetSecondarySelector(optSub);
                    if (optSub == 1 || optSub == 2)
                    {
                        predictionView.secondaryEnabled = true;
                        predictionView.SetTertiarySelector(optSubSub);
                    }
                    if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub)
                    {
                        ContentPanel.Children.Clear();
                        ContentGrid.Children.Clear();
                        ContentGrid.Children.Add(predictionView);
                    }
                    ContentScrollViewer.Visibility = Visibility.Collapsed;
                    break;
            }

            // Updated after every case, including unhandled optMain values, so the next call
            // compares against this selection.
            bkpOptMain = optMain;
            bkpOptSub = optSub;
            bkpOptSubSub = optSubSub;

            // Checks whatever prediction view any earlier call created, even when the current
            // optMain showed another control. A view whose FromDatabase is true is made read-only
            // and shows the edit button labelled "EditON", with accessFlag reset to 0.
            if (predictionView != null && predictionView.FromDatabase)
            {
                EditButton2.Visibility = Visibility.Visible;
                if (predictionView == null)
                {
                    predictionView = new LeoPrediction();
                }
                predictionView.PredictionTextBox.IsReadOnly = true;
                predictionView.PredictionTextBox.Focusable = false;
                accessFlag = 0;
                CancelButton.Visibility = Visibility.Collapsed;
                EditButton2.Content = "EditON";
            }
            else
            {
                // Without a prediction view from the database, both edit controls stay hidden.
                EditButton2.Visibility = Visibility.Collapsed;
                CancelButton.Visibility = Visibility.Collapsed;
            }
        }
    }
}

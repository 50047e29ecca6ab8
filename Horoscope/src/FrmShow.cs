/*
 * Picks the view for the current three-level menu selection (optMain, optSub, optSubSub),
 * configures it from the form's package, language, table and chart settings, and puts it on
 * screen. The planet degree table, bar graph, chart and prediction views are each kept in a field,
 * created on first use and reconfigured on later calls; the LeoTimeControl for optMain 13 is
 * instead created fresh on every call. The bkp fields hold the selection from the previous call. A
 * view is swapped into ContentPanel, or into ContentGrid for predictions, only when the selection
 * differs; otherwise the instance already shown is updated in place. After the switch the backups
 * are overwritten, and the edit and cancel buttons are set from the prediction view's FromDatabase
 * flag.
 */
using System.Windows;
using System.Windows.Controls;
using DallaRa;

namespace Horoscope
{
    public partial class FrmShow : UserControl
    {
        /// <summary>
        /// Expects optMain, optSub, optSubSub and the display settings to be up to date before the
        /// call. An optMain that no case matches leaves the content as it is, but it is still
        /// stored as the new backup, so the next call treats it as the previous selection.
        /// </summary>
        private void RefreshContent()
        {
            // The outer switch keys on optMain, and optSub, sometimes with optSubSub, then picks
            // the view. Many branches repeat the same planet degree setup, so a change to that
            // setup has to be made in every copy.
            switch (optMain)
            {
                case 3:
                    // Only optSub 10 under optMain 3 looks at optSubSub. Every other optSub goes
                    // to the else branch, which ignores optSubSub both in the setup and in the
                    // change test.
                    if (optSub == 10)
                    {
                        // optSubSub 0 shows the planet degree table and 1 through 4 show the bar
                        // graph in one of its modes. Any other value configures nothing and leaves
                        // the current content in place.
                        if (optSubSub == 0)
                        {
                            // The view is created once and kept in the field, so later refreshes
                            // reconfigure the same instance. A setting assigned in one branch
                            // carries over into other branches that don't assign it.
                            if (planetDegreeView == null) //Planet Degree and Header
                                planetDegreeView = new LeoPlanetDegree();
                            // Layout and display mode come from TableOn and TableOnOffClick and
                            // are applied on every call, even when the selection is unchanged, so
                            // toggling the table takes effect without rebuilding the panel.
                            planetDegreeView.SetLayout(TableOn);
                            planetDegreeView.DisplayMode = TableOnOffClick;

                            planetDegreeView.SetLocalPackage(gPackageType);
                            planetDegreeView.SetLocalLanguage(LanguageCode);
                            planetDegreeView.SetLanguageChange(LanguageChangeFlag);
                            planetDegreeView._IsAqua = afge;
                            planetDegreeView._IsForDropDown = false;
                            planetDegreeView.SetOptMain(optMain);
                            // _IsForUserEvents is false while SetOptSub runs and is turned back on
                            // before SetOptSubSub, so the flag is true only for the last selector
                            // applied. Branches that stop at SetOptSub set it to true before that
                            // call instead.
                            planetDegreeView._IsForUserEvents = false;
                            planetDegreeView.SetOptSub(optSub);
                            planetDegreeView._IsForUserEvents = true;
                            planetDegreeView.SetOptSubSub(optSubSub);
                            // The view is swapped in only when one of the three selection levels
                            // differs from the previous call. For example, going from 3/10/2 to
                            // 3/10/0 puts the table in, while repeating 3/10/0 leaves the panel
                            // alone and relies on the setters above to update the view.
                            if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub)
                            {
                                // Both containers are cleared because predictions live in
                                // ContentGrid and every other view in ContentPanel. Clearing only
                                // one would leave the old view showing next to the new one.
                                ContentGrid.Children.Clear();
                                ContentPanel.Children.Clear();
                                ContentPanel.Children.Add(planetDegreeView);
                            }
                        }
                        else if (optSubSub == 2 || optSubSub == 3)
                        {
                            // One LeoBarGraph instance serves all four bar graph sub-options. Its
                            // mode is set through SetLineBarGraphType and _OptSubSubIndex, and
                            // those assignments must stay ahead of the Call method that follows
                            // them.
                            if (barGraphView == null)
                                barGraphView = new LeoBarGraph();
                            barGraphView.SetLocalPackage = gPackageType;
                            barGraphView.SetLocalLanguage = LanguageCode;
                            barGraphView.SetLanguageChange = LanguageChangeFlag;
                            // optSubSub 2 and 3 share line-bar type 1 and CallForceZ, and only
                            // _OptSubSubIndex tells them apart.
                            barGraphView.SetLineBarGraphType = 1;
                            barGraphView._OptSubSubIndex = (byte)optSubSub;
                            barGraphView.CallForceZ();
                            // Switching between optSubSub 2 and 3 still counts as a change, so the
                            // same instance is removed and added back.
                            if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub)
                            {
                                ContentGrid.Children.Clear();
                                ContentPanel.Children.Clear();
                                ContentPanel.Children.Add(barGraphView);
                            }
                        }
                        else if (optSubSub == 1)
                        {
                            if (barGraphView == null)
                                barGraphView = new LeoBarGraph();
                            barGraphView.SetLocalPackage = gPackageType;
                            barGraphView.SetLocalLanguage = LanguageCode;
                            barGraphView.SetLanguageChange = LanguageChangeFlag;
                            // optSubSub 1 uses line-bar type 2 together with CallForceOnEarth.
                            barGraphView.SetLineBarGraphType = 2;
                            barGraphView._OptSubSubIndex = (byte)optSubSub;
                            barGraphView.CallForceOnEarth();
                            if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub)
                            {
                                ContentGrid.Children.Clear();
                                ContentPanel.Children.Clear();
                                ContentPanel.Children.Add(barGraphView);
                            }
                        }
                        else if (optSubSub == 4)
                        {
                            if (barGraphView == null)
                                barGraphView = new LeoBarGraph();
                            barGraphView.SetLocalPackage = gPackageType;
                            barGraphView.SetLocalLanguage = LanguageCode;
                            barGraphView.SetLanguageChange = LanguageChangeFlag;
                            // optSubSub 4 also uses type 2, but calls CallForcePlanetLongitude.
                            barGraphView.SetLineBarGraphType = 2;
                            barGraphView._OptSubSubIndex = (byte)optSubSub;
                            barGraphView.CallForcePlanetLongitude();
                            if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub)
                            {
                                ContentGrid.Children.Clear();
                                ContentPanel.Children.Clear();
                                ContentPanel.Children.Add(barGraphView);
                            }
                        }
                    }
                    else
                    {
                        // This is the same setup as the optSubSub 0 branch, except that
                        // SetOptSubSub is not called and _IsForUserEvents is already true when
                        // SetOptSub runs.
                        if (planetDegreeView == null) //Planet Degree and Header
                            planetDegreeView = new LeoPlanetDegree();
                        planetDegreeView.SetLayout(TableOn);
                        planetDegreeView.DisplayMode = TableOnOffClick;

                        planetDegreeView.SetLocalPackage(gPackageType);
                        planetDegreeView.SetLocalLanguage(LanguageCode);
                        planetDegreeView.SetLanguageChange(LanguageChangeFlag);
                        planetDegreeView._IsAqua = afge;
                        planetDegreeView._IsForDropDown = false;
                        planetDegreeView.SetOptMain(optMain);
                        planetDegreeView._IsForUserEvents = true;
                        planetDegreeView.SetOptSub(optSub);
                        // Only optMain and optSub are compared here, so a change in optSubSub
                        // alone does not rebuild the panel.
                        if (optMain != bkpOptMain || optSub != bkpOptSub)
                        {
                            ContentGrid.Children.Clear();
                            ContentPanel.Children.Clear();
                            ContentPanel.Children.Add(planetDegreeView);
                        }
                    }
                    break;
                // optMain 4, 5, 6 and 15 share this block, which ignores optSubSub entirely.
                case 4:
                case 5:
                case 6:
                case 15:
                    {
                        if (planetDegreeView == null) //Planet Degree and Header
                            planetDegreeView = new LeoPlanetDegree();
                        planetDegreeView.SetLayout(TableOn);
                        planetDegreeView.DisplayMode = TableOnOffClick;

                        planetDegreeView.SetLocalPackage(gPackageType);
                        planetDegreeView.SetLocalLanguage(LanguageCode);
                        planetDegreeView.SetLanguageChange(LanguageChangeFlag);
                        planetDegreeView._IsAqua = afge;
                        planetDegreeView._IsForDropDown = false;
                        planetDegreeView.SetOptMain(optMain);
                        planetDegreeView._IsForUserEvents = true;
                        planetDegreeView.SetOptSub(optSub);
                        // Moving between two of these cases, for example from optMain 4 to 5 with
                        // the same optSub, counts as a change and adds the same instance back.
                        if (optMain != bkpOptMain || optSub != bkpOptSub)
                        {
                            ContentGrid.Children.Clear();
                            ContentPanel.Children.Clear();
                            ContentPanel.Children.Add(planetDegreeView);
                        }
                        break;
                    }
                case 7:
                    // optSub 0 and 1 show either a chart or the planet degree table, depending on
                    // gAstakvargaChartFlag. optSub 2, 3 and 4 always show the table, and any other
                    // optSub changes nothing.
                    switch (optSub)
                    {
                        case 0:
                            {
                                // When gAstakvargaChartFlag is set, a LeoChart with chart number
                                // 70 is shown; otherwise the planet degree table is shown.
                                if (gAstakvargaChartFlag)
                                {
                                    if (chartView == null)
                                        chartView = new LeoChart();
                                    // lChartNo is not local to this method, so the value set here
                                    // remains after the call.
                                    lChartNo = 70;

                                    // Size and origin are applied on every call, so the chart
                                    // follows the current chartWidth and chartHeight.
                                    chartView.SetDesignWidth(chartWidth);
                                    chartView.SetDesignHeight(chartHeight);
                                    chartView.SetOriginX(0);
                                    chartView.SetOriginY(0);

                                    chartView.SetPackageType(gPackageType);
                                    // Theme, colour scheme, language, layout and transit flag are
                                    // pushed only when the selection changed, or when the chart's
                                    // layout, language or colour scheme no longer matches the
                                    // form's. Because of that second test, a colour scheme change
                                    // in GlobalState is picked up on the next refresh even with
                                    // the same selection.
                                    if (optMain != bkpOptMain || optSub != bkpOptSub || chartView.GetChartLayout() != ChartType ||
                                        chartView.GetLanguage() != LanguageCode || chartView.GetColorScheme() != GlobalState.DisplayColorScheme)
                                    {
                                        chartView.UseAltTheme = false;
                                        chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                                        chartView.SetLanguage(LanguageCode);
                                        chartView.SetChartLayout(ChartType);
                                        // SetTransitFlag receives LanguageChangeFlag, the same
                                        // value the other views get through their language-change
                                        // setters.
                                        chartView.SetTransitFlag(LanguageChangeFlag);
                                    }
                                    // SetChartType runs on every call, after the conditional
                                    // block, so the chart number is applied with whatever theme
                                    // and language that block left in place.
                                    chartView.SetChartType(lChartNo);
                                    // Unlike optSub 1 below, this swap test ignores optSubSub.
                                    if (optMain != bkpOptMain || optSub != bkpOptSub)
                                    {
                                        ContentGrid.Children.Clear();

                                        ContentPanel.Children.Clear();
                                        ContentPanel.Children.Add(chartView);
                                    }
                                }
                                else
                                {
                                    if (planetDegreeView == null) //Planet Degree and Header
                                        planetDegreeView = new LeoPlanetDegree();
                                    planetDegreeView.SetLayout(TableOn);
                                    planetDegreeView.DisplayMode = TableOnOffClick;

                                    planetDegreeView.SetLocalPackage(gPackageType);
                                    planetDegreeView.SetLocalLanguage(LanguageCode);
                                    planetDegreeView.SetLanguageChange(LanguageChangeFlag);
                                    planetDegreeView._IsAqua = afge;
                                    planetDegreeView._IsForDropDown = false;
                                    planetDegreeView.SetOptMain(optMain);
                                    planetDegreeView._IsForUserEvents = true;
                                    planetDegreeView.SetOptSub(optSub);
                                    if (optMain != bkpOptMain || optSub != bkpOptSub)
                                    {
                                        ContentGrid.Children.Clear();
                                        ContentPanel.Children.Clear();
                                        ContentPanel.Children.Add(planetDegreeView);
                                    }
                                }
                                break;
                            }
                        case 1:
                            {
                                if (gAstakvargaChartFlag)
                                {
                                    if (chartView == null)
                                        chartView = new LeoChart();
                                    chartView.SetDesignWidth(chartWidth);
                                    chartView.SetDesignHeight(chartHeight);
                                    chartView.SetOriginX(0);
                                    chartView.SetOriginY(0);
                                    // Unlike the other chart branches, this one resets UseAltTheme
                                    // on every call rather than only inside the change block.
                                    chartView.UseAltTheme = false;
                                    // PrasthaNo maps optSubSub to a chart number: 0 gives 78, 1 to
                                    // 7 give 71 to 77, and 8 gives 70. Any other value keeps the
                                    // byte cast of optSubSub itself, so optSubSub 3 gives 73 and 9
                                    // gives 9.
                                    PrasthaNo = (byte)optSubSub;
                                    if (optSubSub == 0) PrasthaNo = 78;
                                    if (optSubSub > 0 && optSubSub < 8) PrasthaNo = (byte)(70 + optSubSub);
                                    if (optSubSub == 8) PrasthaNo = 70;
                                    lChartNo = PrasthaNo;
                                    chartView.SetPackageType(gPackageType);
                                    if (optMain != bkpOptMain || optSub != bkpOptSub || chartView.GetChartLayout() != ChartType ||
                                        chartView.GetLanguage() != LanguageCode || chartView.GetColorScheme() != GlobalState.DisplayColorScheme)
                                    {
                                        chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                                        chartView.SetLanguage(LanguageCode);
                                        chartView.SetChartLayout(ChartType);
                                        chartView.SetTransitFlag(LanguageChangeFlag);
                                    }
                                    chartView.SetChartType(lChartNo);
                                    // This chart branch includes optSubSub in its swap test, so
                                    // picking another sub-option adds the chart back.
                                    if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub)
                                    {
                                        ContentGrid.Children.Clear();
                                        ContentPanel.Children.Clear();
                                        ContentPanel.Children.Add(chartView);
                                    }
                                }
                                else
                                {
                                    // With the chart flag off, the table also receives optSubSub,
                                    // using the false-then-true _IsForUserEvents sequence.
                                    if (planetDegreeView == null) //Planet Degree and Header
                                        planetDegreeView = new LeoPlanetDegree();
                                    planetDegreeView.SetLayout(TableOn);
                                    planetDegreeView.DisplayMode = TableOnOffClick;

                                    planetDegreeView.SetLocalPackage(gPackageType);
                                    planetDegreeView.SetLocalLanguage(LanguageCode);
                                    planetDegreeView.SetLanguageChange(LanguageChangeFlag);
                                    planetDegreeView._IsAqua = afge;
                                    planetDegreeView._IsForDropDown = false;
                                    planetDegreeView.SetOptMain(optMain);
                                    planetDegreeView._IsForUserEvents = false;
                                    planetDegreeView.SetOptSub(optSub);
                                    planetDegreeView._IsForUserEvents = true;
                                    planetDegreeView.SetOptSubSub(optSubSub);
                                    if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub)
                                    {
                                        ContentGrid.Children.Clear();
                                        ContentPanel.Children.Clear();
                                        ContentPanel.Children.Add(planetDegreeView);
                                    }
                                }
                                break;
                            }
                        case 2:
                        case 3:
                        case 4:
                            {
                                // These table branches never assign _IsAqua, so the view keeps
                                // whatever value the last branch that assigned it left behind.
                                if (planetDegreeView == null) //Planet Degree and Header
                                    planetDegreeView = new LeoPlanetDegree();
                                planetDegreeView.SetLayout(TableOn);
                                planetDegreeView.DisplayMode = TableOnOffClick;

                                planetDegreeView.SetLocalPackage(gPackageType);
                                planetDegreeView.SetLocalLanguage(LanguageCode);
                                planetDegreeView.SetLanguageChange(LanguageChangeFlag);
                                planetDegreeView._IsForDropDown = false;
                                planetDegreeView.SetOptMain(optMain);
                                planetDegreeView._IsForUserEvents = true;
                                planetDegreeView.SetOptSub(optSub);
                                if (optMain != bkpOptMain || optSub != bkpOptSub)
                                {
                                    ContentGrid.Children.Clear();

                                    ContentPanel.Children.Clear();
                                    ContentPanel.Children.Add(planetDegreeView);
                                }
                                break;
                            }
                    }
                    break;
                case 8:
                    // optSub 0 to 4 and 8 show the planet degree table and optSub 5 to 7 show
                    // charts. Any other optSub changes nothing.
                    switch (optSub)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                            {
                                if (planetDegreeView == null) //Planet Degree and Header
                                    planetDegreeView = new LeoPlanetDegree();
                                planetDegreeView.SetLayout(TableOn);
                                planetDegreeView.DisplayMode = TableOnOffClick;

                                planetDegreeView.SetLocalPackage(gPackageType);
                                planetDegreeView.SetLocalLanguage(LanguageCode);
                                planetDegreeView.SetLanguageChange(LanguageChangeFlag);
                                planetDegreeView._IsForDropDown = false;
                                planetDegreeView.SetOptMain(optMain);
                                planetDegreeView._IsForUserEvents = true;
                                planetDegreeView.SetOptSub(optSub);
                                if (optMain != bkpOptMain || optSub != bkpOptSub)
                                {
                                    ContentGrid.Children.Clear();
                                    ContentPanel.Children.Clear();
                                    ContentPanel.Children.Add(planetDegreeView);
                                }
                                break;
                            }
                        case 5:
                            {
                                // optSub 5, 6 and 7 differ only in the chart number passed to
                                // SetChartType: 0, 62 and 9.
                                if (chartView == null)
                                    chartView = new LeoChart();
                                lChartNo = 0;

                                chartView.SetDesignWidth(chartWidth);
                                chartView.SetDesignHeight(chartHeight);
                                chartView.SetOriginX(0);
                                chartView.SetOriginY(0);

                                chartView.SetPackageType(gPackageType);
                                if (optMain != bkpOptMain || optSub != bkpOptSub || chartView.GetChartLayout() != ChartType ||
                                    chartView.GetLanguage() != LanguageCode || chartView.GetColorScheme() != GlobalState.DisplayColorScheme)
                                {
                                    chartView.UseAltTheme = false;
                                    chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                                    chartView.SetLanguage(LanguageCode);
                                    chartView.SetChartLayout(ChartType);
                                    chartView.SetTransitFlag(LanguageChangeFlag);
                                }
                                chartView.SetChartType(lChartNo);
                                if (optMain != bkpOptMain || optSub != bkpOptSub)
                                {
                                    ContentGrid.Children.Clear();
                                    ContentPanel.Children.Clear(); ContentPanel.Children.Add(chartView);
                                }
                                break;
                            }
                        case 6:
                            {
                                if (chartView == null)
                                    chartView = new LeoChart();

                                chartView.SetDesignWidth(chartWidth);
                                chartView.SetDesignHeight(chartHeight);
                                chartView.SetOriginX(0);
                                chartView.SetOriginY(0);

                                chartView.SetPackageType(gPackageType);
                                if (optMain != bkpOptMain || optSub != bkpOptSub || chartView.GetChartLayout() != ChartType ||
                                    chartView.GetLanguage() != LanguageCode || chartView.GetColorScheme() != GlobalState.DisplayColorScheme)
                                {
                                    chartView.UseAltTheme = false;
                                    chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                                    chartView.SetLanguage(LanguageCode);
                                    chartView.SetChartLayout(ChartType);
                                    chartView.SetTransitFlag(LanguageChangeFlag);
                                }
                                // The number is passed directly here, so lChartNo keeps whatever
                                // value an earlier call left in it.
                                chartView.SetChartType(62);
                                if (optMain != bkpOptMain || optSub != bkpOptSub)
                                {
                                    ContentGrid.Children.Clear();
                                    ContentPanel.Children.Clear(); ContentPanel.Children.Add(chartView);
                                }
                                break;
                            }
                        case 7:
                            {
                                if (chartView == null)
                                    chartView = new LeoChart();
                                lChartNo = 9;

                                chartView.SetDesignWidth(chartWidth);
                                chartView.SetDesignHeight(chartHeight);
                                chartView.SetOriginX(0);
                                chartView.SetOriginY(0);

                                chartView.SetPackageType(gPackageType);
                                if (optMain != bkpOptMain || optSub != bkpOptSub || chartView.GetChartLayout() != ChartType ||
                                    chartView.GetLanguage() != LanguageCode || chartView.GetColorScheme() != GlobalState.DisplayColorScheme)
                                {
                                    chartView.UseAltTheme = false;
                                    chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                                    chartView.SetLanguage(LanguageCode);
                                    chartView.SetChartLayout(ChartType);
                                    chartView.SetTransitFlag(LanguageChangeFlag);
                                }
                                chartView.SetChartType(lChartNo);
                                if (optMain != bkpOptMain || optSub != bkpOptSub)
                                {
                                    ContentGrid.Children.Clear();
                                    ContentPanel.Children.Clear(); ContentPanel.Children.Add(chartView);
                                }
                                break;
                            }
                        case 8:
                            {
                                // optSub 8 is the only table branch under optMain 8 that passes
                                // optSubSub and compares it in the swap test.
                                if (planetDegreeView == null) //Planet Degree and Header
                                    planetDegreeView = new LeoPlanetDegree();
                                planetDegreeView.SetLayout(TableOn);
                                planetDegreeView.DisplayMode = TableOnOffClick;

                                planetDegreeView.SetLocalPackage(gPackageType);
                                planetDegreeView.SetLocalLanguage(LanguageCode);
                                planetDegreeView.SetLanguageChange(LanguageChangeFlag);
                                planetDegreeView._IsForDropDown = false;
                                planetDegreeView.SetOptMain(optMain);
                                planetDegreeView._IsForUserEvents = false;
                                planetDegreeView.SetOptSub(optSub);
                                planetDegreeView._IsForUserEvents = true;
                                planetDegreeView.SetOptSubSub(optSubSub);
                                if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub)
                                {
                                    ContentGrid.Children.Clear();
                                    ContentPanel.Children.Clear();
                                    ContentPanel.Children.Add(planetDegreeView);
                                }
                                break;
                            }
                    }
                    break;
                case 9:
                    // This follows the optMain 8 pattern for optSub 0 to 6, with chart number 82
                    // for optSub 5 and 81 for optSub 6. Any other optSub changes nothing.
                    switch (optSub)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                            {
                                if (planetDegreeView == null) //Planet Degree and Header
                                    planetDegreeView = new LeoPlanetDegree();
                                planetDegreeView.SetLayout(TableOn);
                                planetDegreeView.DisplayMode = TableOnOffClick;

                                planetDegreeView.SetLocalPackage(gPackageType);
                                planetDegreeView.SetLocalLanguage(LanguageCode);
                                planetDegreeView.SetLanguageChange(LanguageChangeFlag);
                                planetDegreeView._IsForDropDown = false;
                                planetDegreeView.SetOptMain(optMain);
                                planetDegreeView._IsForUserEvents = true;
                                planetDegreeView.SetOptSub(optSub);
                                if (optMain != bkpOptMain || optSub != bkpOptSub)
                                {
                                    ContentGrid.Children.Clear();
                                    ContentPanel.Children.Clear();
                                    ContentPanel.Children.Add(planetDegreeView);
                                }
                                break;
                            }
                        case 5:
                            {
                                if (chartView == null)
                                    chartView = new LeoChart();
                                lChartNo = 82;

                                chartView.SetDesignWidth(chartWidth);
                                chartView.SetDesignHeight(chartHeight);
                                chartView.SetOriginX(0);
                                chartView.SetOriginY(0);

                                chartView.SetPackageType(gPackageType);
                                if (optMain != bkpOptMain || optSub != bkpOptSub || chartView.GetChartLayout() != ChartType ||
                                    chartView.GetLanguage() != LanguageCode || chartView.GetColorScheme() != GlobalState.DisplayColorScheme)
                                {
                                    chartView.UseAltTheme = false;
                                    chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                                    chartView.SetLanguage(LanguageCode);
                                    chartView.SetChartLayout(ChartType);
                                    chartView.SetTransitFlag(LanguageChangeFlag);
                                }
                                chartView.SetChartType(lChartNo);
                                if (optMain != bkpOptMain || optSub != bkpOptSub)
                                {
                                    ContentGrid.Children.Clear();
                                    ContentPanel.Children.Clear(); ContentPanel.Children.Add(chartView);
                                }
                                break;
                            }
                        case 6:
                            {
                                if (chartView == null)
                                    chartView = new LeoChart();
                                lChartNo = 81;

                                chartView.SetDesignWidth(chartWidth);
                                chartView.SetDesignHeight(chartHeight);
                                chartView.SetOriginX(0);
                                chartView.SetOriginY(0);

                                chartView.SetPackageType(gPackageType);
                                if (optMain != bkpOptMain || optSub != bkpOptSub || chartView.GetChartLayout() != ChartType ||
                                    chartView.GetLanguage() != LanguageCode || chartView.GetColorScheme() != GlobalState.DisplayColorScheme)
                                {
                                    chartView.UseAltTheme = false;
                                    chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                                    chartView.SetLanguage(LanguageCode);
                                    chartView.SetChartLayout(ChartType);
                                    chartView.SetTransitFlag(LanguageChangeFlag);
                                }
                                chartView.SetChartType(lChartNo);
                                if (optMain != bkpOptMain || optSub != bkpOptSub)
                                {
                                    ContentGrid.Children.Clear();
                                    ContentPanel.Children.Clear(); ContentPanel.Children.Add(chartView);
                                }
                                break;
                            }
                    }
                    break;
                case 10:
                    // Only optSub 3, 4 and 5 are configured. Every optSub, handled or not, ends
                    // with the scroll viewer collapsed after this inner switch.
                    switch (optSub)
                    {
                        case 4:
                            // The prediction view is kept in a field like the other views, but it
                            // is hosted in ContentGrid rather than ContentPanel.
                            if (predictionView == null)
                                predictionView = new LeoPrediction();
                            predictionView.SetPackageType(gPackageType);
                            // AyanamsaValue takes TemplateWidth as it stands, and SetVariant takes
                            // ActiveYear cast to short.
                            predictionView.AyanamsaValue = TemplateWidth;
                            predictionView.SetLanguageCode(LanguageCode);
                            predictionView.SetDisplayMode(LanguageChangeFlag);
                            predictionView.SetVariant((short)ActiveYear);
                            // primaryEnabled is switched off before SetPrimarySelector. Every
                            // prediction branch toggles an enabled flag around its selector calls
                            // in this way, so the flag value at each call is part of the setup.
                            predictionView.primaryEnabled = false;
                            predictionView.SetPrimarySelector(optMain);
                            predictionView.SetRawValue(CouncilIndex);
                            // With optSub fixed at 4 in this case, the first test leaves
                            // secondaryEnabled false for SetSecondarySelector. The second test
                            // then turns it on before SetTertiarySelector receives optSubSub.
                            if (optSub == 0)
                            { predictionView.secondaryEnabled = true; }
                            else
                            { predictionView.secondaryEnabled = false; }
                            predictionView.SetSecondarySelector(optSub);
                            if (optSub > 0 && optSub != 3)
                            {
                                predictionView.secondaryEnabled = true;
                                predictionView.SetTertiarySelector(optSubSub);
                            }
                            // ContentPanel is emptied first, then ContentGrid is reset so it holds
                            // only the prediction view.
                            if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub)
                            {
                                ContentPanel.Children.Clear();
                                ContentGrid.Children.Clear();
                                ContentGrid.Children.Add(predictionView);
                            }

                            break;

                        // optSub 3 clears both containers on every call, whatever the previous
                        // selection was. It then hands over to DasaReading and
                        // BuildPlanetPrediction, and adds BuildDashaPrediction only when
                        // AntarLevel is 2.
                        case 3:
                            ContentGrid.Children.Clear();
                            ContentPanel.Children.Clear();

                            // HeaderMenuItem is passed by ref, so DasaReading can replace the
                            // field's value.
                            DasaReading(ref HeaderMenuItem);
                            BuildPlanetPrediction();
                            if (AntarLevel == 2)
                            {
                                BuildDashaPrediction();
                            }
                            break;

                        // optSub 5 mirrors optSub 4, but it sets secondaryEnabled to true before
                        // SetSecondarySelector and never calls SetTertiarySelector.
                        case 5:
                            if (predictionView == null)
                                predictionView = new LeoPrediction();
                            predictionView.SetPackageType(gPackageType);
                            predictionView.AyanamsaValue = TemplateWidth;
                            predictionView.SetLanguageCode(LanguageCode);
                            predictionView.SetDisplayMode(LanguageChangeFlag);
                            predictionView.SetVariant((short)ActiveYear);
                            predictionView.primaryEnabled = false;
                            predictionView.SetPrimarySelector(optMain);
                            predictionView.SetRawValue(CouncilIndex);
                            predictionView.secondaryEnabled = true;
                            predictionView.SetSecondarySelector(optSub);
                            if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub)
                            {
                                ContentPanel.Children.Clear();
                                ContentGrid.Children.Clear();
                                ContentGrid.Children.Add(predictionView);
                            }
                            break;
                    }
                    // This runs for every optSub under optMain 10, including the ones the inner
                    // switch does not handle.
                    ContentScrollViewer.Visibility = Visibility.Collapsed;
                    break;
                case 11:
                    // The planet degree table is used for optSub 0; optSub 1 with optSubSub below
                    // 5; optSub 2 with optSubSub below 4; optSub 3; optSub 5 with optSubSub 0; and
                    // optSub 6. Every other combination goes to the prediction view. For example,
                    // 11/1/4 shows the table, while 11/1/5 and 11/4 with any optSubSub show the
                    // prediction.
                    if (optSub == 0 || (optSub == 1 && optSubSub < 5) ||
                        (optSub == 2 && optSubSub < 4) || (optSub == 3) ||
                        (optSub == 5 && optSubSub == 0) ||
                        (optSub == 6))
                    {
                        if (planetDegreeView == null) //Planet Degree and Header
                            planetDegreeView = new LeoPlanetDegree();
                        planetDegreeView.SetLayout(TableOn);
                        planetDegreeView.DisplayMode = TableOnOffClick;

                        planetDegreeView.SetLocalPackage(gPackageType);
                        planetDegreeView.SetLocalLanguage(LanguageCode);
                        planetDegreeView.SetLanguageChange(LanguageChangeFlag);
                        planetDegreeView._IsForDropDown = false;
                        planetDegreeView.SetOptMain(optMain);
                        planetDegreeView._IsForUserEvents = false;
                        planetDegreeView.SetOptSub(optSub);
                        planetDegreeView._IsForUserEvents = true;
                        planetDegreeView.SetOptSubSub(optSubSub);
                        if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub)
                        {
                            ContentGrid.Children.Clear();
                            ContentPanel.Children.Clear();
                            ContentPanel.Children.Add(planetDegreeView);
                        }
                    }
                    else
                    {
                        // Unlike optMain 10, this path does not call SetVariant, and the tertiary
                        // selector always receives optSubSub.
                        if (predictionView == null)
                            predictionView = new LeoPrediction();
                        predictionView.SetPackageType(gPackageType);
                        predictionView.AyanamsaValue = TemplateWidth;
                        predictionView.SetLanguageCode(LanguageCode);
                        predictionView.SetDisplayMode(LanguageChangeFlag);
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
                        // The scroll viewer is collapsed only on this prediction path, not when
                        // the table is chosen.
                        ContentScrollViewer.Visibility = Visibility.Collapsed;
                    }
                    break;
                // optMain 12 always uses the prediction view. Apart from passing optSub to
                // SetSecondarySelector, it ignores optSub.
                case 12:
                    if (predictionView == null)
                        predictionView = new LeoPrediction();
                    predictionView.SetPackageType(gPackageType);
                    predictionView.AyanamsaValue = TemplateWidth;
                    predictionView.SetLanguageCode(LanguageCode);
                    predictionView.SetDisplayMode(LanguageChangeFlag);
                    predictionView.SetRawValue(CouncilIndex);
                    predictionView.primaryEnabled = false;
                    predictionView.SetPrimarySelector(optMain);
                    predictionView.secondaryEnabled = false;
                    predictionView.SetSecondarySelector(optSub);
                    predictionView.secondaryEnabled = false;
                    // optSubSub is remapped before it reaches the tertiary selector: 0 becomes 2,
                    // 2 becomes 3, and any other value passes through. So 1 stays 1 and 3 stays 3,
                    // which means both 2 and 3 end up as 3.
                    if (optSubSub == 0)
                        predictionView.SetTertiarySelector(2);
                    else if (optSubSub == 2)
                        predictionView.SetTertiarySelector(3);
                    else
                        predictionView.SetTertiarySelector(optSubSub);
                    // ShowYogaPrediction runs on every call, before the swap test. YogaData is
                    // passed by ref, so the call can replace the field's value.
                    predictionView.ShowYogaPrediction(ref YogaData);
                    if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub)
                    {
                        ContentPanel.Children.Clear();
                        ContentGrid.Children.Clear();
                        ContentGrid.Children.Add(predictionView);
                    }
                    ContentScrollViewer.Visibility = Visibility.Collapsed;
                    break;
                case 13:
                    // A new LeoTimeControl is created on every call and replaces the field's
                    // previous reference.
                    leotransit = new LeoTimeControl();
                    // The package is fixed at 1 here instead of gPackageType.
                    leotransit.SetLocalPackage = 1;
                    leotransit.SetLocalLanguage = LanguageCode;
                    leotransit.SetLanguageChange = LanguageChangeFlag;
                    // Calculations, input variables and astro options are copied from
                    // LocalActiveSet into the control's TransitActiveSet in three separate calls.
                    leotransit.TransitActiveSet.CopyCalculations(ref LocalActiveSet);
                    leotransit.TransitActiveSet.CopyInputVars(ref LocalActiveSet);
                    leotransit.TransitActiveSet.CopyAstroOptions(ref LocalActiveSet);
                    // Setting bkpOptMain to -1 forces the swap test below to pass, because optMain
                    // is 13 here and cannot equal -1. This happens when the new control's
                    // lActiveSetNo differs from the form's, compared before the form's value is
                    // copied in on the next lines.
                    if (lActiveSetNo != leotransit.lActiveSetNo) bkpOptMain = -1;
                    // _eventDate is overwritten only when _eventDateForStatistics is not empty;
                    // otherwise it stays as the new control set it.
                    if (_eventDateForStatistics != "")
                        leotransit._eventDate = _eventDateForStatistics;
                    leotransit.lActiveSetNo = lActiveSetNo;

                    leotransit.SetChartType = ChartType;
                    leotransit.SetChartWidth = chartWidth;
                    leotransit.SetChartHeight = chartHeight;
                    leotransit.SetChartX = 0;
                    leotransit.SetChartY = 0;
                    // When LanguageChangeFlag is 0, automatic start is turned off and the
                    // control's timer is stopped. For any other value, the timer is left as the
                    // new control set it up.
                    if (LanguageChangeFlag == 0)
                    {
                        leotransit.SetAutoStartFlag = false;
                        leotransit.timer.Stop();


                    }


                    // A table toggle click or a language change also forces the panel to be
                    // rebuilt, using the same -1 on bkpOptMain.
                    if (TableOnOffClick == 1 || LanguageChangeFlag == 1) bkpOptMain = -1;
                    leotransit.TableON = TableOn;
                    leotransit.SetTransitHseOption = TransitHseOption;
                    // optSub and optSubSub are passed straight through to the control, with no
                    // separate setup per sub-option in this branch.
                    leotransit.SetSelectionSubIndex = optSub;
                    leotransit.SetSelectionSubSubIndex = optSubSub;
                    if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub)
                    {
                        ContentGrid.Children.Clear();
                        ContentPanel.Children.Clear();
                        ContentPanel.Children.Add(leotransit);
                    }
                    break;


                // optMain 14 uses optSub and optSubSub only in the swap test, not to configure the
                // graph.
                case 14:
                    if (barGraphView == null)
                        barGraphView = new LeoBarGraph();
                    barGraphView.SetLocalPackage = gPackageType;
                    barGraphView.SetLocalLanguage = LanguageCode;
                    barGraphView.SetLanguageChange = LanguageChangeFlag;

                    barGraphView.SetGraphCategory = lGraphCategory;
                    barGraphView.SetAstroGraphType = lAstroGraphType;
                    barGraphView.SetLineBarGraphType = LineBarGraphType;
                    // BirthDate sets the graph's calculation date, and the two day-count setters
                    // are fixed at 2 and 15.
                    barGraphView.SetGraphCalcDateTime = BirthDate;
                    barGraphView.SetAddNoOfDaysInMonth = 2;
                    barGraphView.SetMonthlyGraphNoOfDays = 15;
                    // DrawMonthlyChart runs on every call after the settings above, so all of
                    // those setters must stay ahead of it.
                    barGraphView.DrawMonthlyChart();
                    if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub)
                    {
                        ContentGrid.Children.Clear();
                        ContentPanel.Children.Clear();
                        ContentPanel.Children.Add(barGraphView);
                    }
                    break;
            }
            // The backups are saved after the switch, so the next call compares against this
            // selection. A -1 forced in the optMain 13 branch is overwritten here, so it affects
            // that one call only.
            bkpOptMain = optMain;
            bkpOptSub = optSub;
            bkpOptSubSub = optSubSub;
            // predictionView survives across selections, so this test can see a prediction view
            // from an earlier selection even while another view is showing.
            if (predictionView != null && predictionView.FromDatabase == true)
            {
                EditButton2.Visibility = Visibility.Visible;
                // When the prediction came from the database, its text box becomes read-only and
                // unfocusable, affy is reset to 0, and the edit button is shown while the cancel
                // button is hidden.
                predictionView.PredictionTextBox.IsReadOnly = true;
                predictionView.PredictionTextBox.Focusable = false;
                affy = 0;
                CancelButton.Visibility = Visibility.Collapsed;
                if (gPackageType == 0)
                    EditButton2.Content = "EditON";
                else
                    EditButton2.Content = "EditON";
            }
            else
            {
                // Otherwise both the edit and cancel buttons are hidden, which includes the case
                // where predictionView has never been created.
                EditButton2.Visibility = Visibility.Collapsed;
                CancelButton.Visibility = Visibility.Collapsed;
            }
        }
    }
}

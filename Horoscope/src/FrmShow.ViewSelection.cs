/*
 * Picks which child view FrmShow displays from the selector fields optMain, optSub and optSubSub,
 * configures it from the form's shared settings, and swaps it into ContentPanel or ContentGrid.
 * ShowSelectedView, ShowMainView and ApplyPlanetSelection each map the selectors to a LeoChart,
 * LeoPlanetDegree, LeoDashaDisplay or LeoPrediction held in a field, creating it on first use and
 * reusing it afterwards. They compare the selectors with bkpOptMain, bkpOptSub and bkpOptSubSub
 * and replace the container contents only when a selector they check has changed
 * (ApplyPlanetSelection also when TableOnOffClick is not 0), then copy the current selectors into
 * those fields. ShowPrintView shows the PrintControl instead and sets the bkp fields to -1, so the
 * next selection call treats the selection as changed unless a selector itself holds -1. The three
 * write-only properties store print options that ShowPrintView passes on, so they must be set
 * before it runs.
 */
#pragma warning disable
using System;
using System.Linq;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Data.SqlClient;
using System.Resources;
using System.Printing;
#pragma warning restore
namespace Horoscope
{
    public partial class FrmShow : System.Windows.Controls.UserControl
	{
        /// <summary>
        /// Shows the view for the current optMain/optSub pair: a numbered LeoChart, the
        /// planet-degree table, the dasha display or prediction text. Reused views get their
        /// settings pushed on every matching call, but the containers are cleared and refilled only
        /// when the selection differs from the stored bkp values, so an unchanged selection updates
        /// the reused view without re-adding it. Unlisted optMain or optSub values leave the
        /// display as it is and still update the bkp fields.
        /// </summary>
        private void ShowSelectedView()
        {
            // S_F and E_F bracket the chart-type name added to the header; language codes 1, 3 and
            // 9 use the alternative strings assigned below instead of plain parentheses.
            string S_F = "(", E_F = ")";
            if (LanguageCode == 1 || LanguageCode == 3 || LanguageCode == 9)
            {
                S_F = "¼";
                E_F = "½";
            }
            // The template's segments after the first are the chart-type names, and at most three
            // are kept, so DallaRa.GlobalFunction.OptLKCalc must be 0, 1 or 2 wherever this array
            // is indexed. Any other value throws IndexOutOfRangeException.
            string[] L_Ayanamsa = GlobalState.ExpandTemplateSegments(languageResources.GetString("AstroChartTypeNm"), ref languageResources).Skip(1).Take(3).ToArray();
            // optMain selects the view family; within optMain 0 and 3, optSub picks the specific
            // chart, table, dasha or prediction view.
            switch (optMain)
            {
                case 0:
                    switch (optSub)
                    {
                        case 0:
                            // The bracketed chart-type name picked by OptLKCalc is added after two
                            // spaces to the existing Header content. Only this branch and optMain
                            // 3/optSub 3 touch the header.
                            HeaderMenuItem.Header = HeaderMenuItem.Header + "  " + S_F + L_Ayanamsa[DallaRa.GlobalFunction.OptLKCalc] + E_F;
                            // The LeoChart is created once and kept in chartView, so every chart
                            // branch in this file reuses the same control and only changes its
                            // settings and chart number.
                            if (chartView == null) chartView = new LeoChart();
                            // lChartNo holds the number passed to SetChartType below; each chart
                            // branch sets its own value.
                            lChartNo = 31;
                            // Size, origin and package type are pushed on every call, whether or
                            // not the selection changed.
                            chartView.SetDesignWidth(chartWidth);
                            chartView.SetDesignHeight(chartHeight);
                            chartView.SetOriginX(0);
                            chartView.SetOriginY(0);
                            chartView.SetPackageType(gPackageType);
                            // Theme, language, layout and transit flag are reapplied only when the
                            // selection changed or the chart reports a layout, language or color
                            // scheme different from the form's current ones. Example: LanguageCode
                            // going from 1 to 2 with the same optMain and optSub makes
                            // GetLanguage() differ, so this block runs.
                            if (optMain != bkpOptMain || optSub != bkpOptSub || chartView.GetChartLayout() != ChartType
                                || chartView.GetLanguage() != LanguageCode || chartView.GetColorScheme() != GlobalState.DisplayColorScheme)
                            {
                                // UseAltTheme is set to false each time this block runs, ahead of
                                // the color scheme.
                                chartView.UseAltTheme = false;
                                chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                                chartView.SetLanguage(LanguageCode);
                                chartView.SetChartLayout(ChartType);
                                chartView.SetTransitFlag(this.LanguageChangeFlag);
                            }
                            // Called on every call, after the settings above, even when the
                            // selection is unchanged.
                            chartView.SetChartType(lChartNo);
                            // Both containers are cleared before the chart is added to
                            // ContentPanel, so nothing held in ContentGrid (prediction or print)
                            // is left beside it. Skipped when the selection is unchanged, leaving
                            // the current content in place.
                            if (optMain != bkpOptMain || optSub != bkpOptSub)
                            {
                                ContentGrid.Children.Clear();
                                ContentPanel.Children.Clear();
                                ContentPanel.Children.Add(chartView);
                            }
                            break;
                        // optSub 1 uses chart number 0 and, unlike optSub 0, leaves the header
                        // alone; the remaining steps match the optSub 0 branch.
                        case 1:
                            if (chartView == null) chartView = new LeoChart();
                            lChartNo = 0;
                            chartView.SetDesignWidth(chartWidth);
                            chartView.SetDesignHeight(chartHeight);
                            chartView.SetOriginX(0);
                            chartView.SetOriginY(0);
                            chartView.SetPackageType(gPackageType);
                            if (optMain != bkpOptMain || optSub != bkpOptSub || chartView.GetChartLayout() != ChartType
                                || chartView.GetLanguage() != LanguageCode || chartView.GetColorScheme() != GlobalState.DisplayColorScheme)
                            {
                                chartView.UseAltTheme = false;
                                chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                                chartView.SetLanguage(LanguageCode);
                                chartView.SetChartLayout(ChartType);
                                chartView.SetTransitFlag(this.LanguageChangeFlag);
                            }
                            chartView.SetChartType(lChartNo);
                            if (optMain != bkpOptMain || optSub != bkpOptSub)
                            {
                                ContentGrid.Children.Clear();
                                ContentPanel.Children.Clear();
                                ContentPanel.Children.Add(chartView);
                            }
                            break;
                        // optSub 2 and 3 repeat the same chart setup with chart numbers 32 and 64.
                        case 2:
                            if (chartView == null) chartView = new LeoChart();
                            lChartNo = 32;
                            chartView.SetDesignWidth(chartWidth);
                            chartView.SetDesignHeight(chartHeight);
                            chartView.SetOriginX(0);
                            chartView.SetOriginY(0);
                            chartView.SetPackageType(gPackageType);
                            if (optMain != bkpOptMain || optSub != bkpOptSub || chartView.GetChartLayout() != ChartType
                                || chartView.GetLanguage() != LanguageCode || chartView.GetColorScheme() != GlobalState.DisplayColorScheme)
                            {
                                chartView.UseAltTheme = false;
                                chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                                chartView.SetLanguage(LanguageCode);
                                chartView.SetChartLayout(ChartType);
                                chartView.SetTransitFlag(this.LanguageChangeFlag);
                            }
                            chartView.SetChartType(lChartNo);
                            if (optMain != bkpOptMain || optSub != bkpOptSub)
                            {
                                ContentGrid.Children.Clear();
                                ContentPanel.Children.Clear();
                                ContentPanel.Children.Add(chartView);
                            }
                            break;
                        case 3:
                            if (chartView == null) chartView = new LeoChart();
                            lChartNo = 64;
                            chartView.SetDesignWidth(chartWidth);
                            chartView.SetDesignHeight(chartHeight);
                            chartView.SetOriginX(0);
                            chartView.SetOriginY(0);
                            chartView.SetPackageType(gPackageType);
                            if (optMain != bkpOptMain || optSub != bkpOptSub || chartView.GetChartLayout() != ChartType
                                || chartView.GetLanguage() != LanguageCode || chartView.GetColorScheme() != GlobalState.DisplayColorScheme)
                            {
                                chartView.UseAltTheme = false;
                                chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                                chartView.SetLanguage(LanguageCode);
                                chartView.SetChartLayout(ChartType);
                                chartView.SetTransitFlag(this.LanguageChangeFlag);
                            }
                            chartView.SetChartType(lChartNo);
                            if (optMain != bkpOptMain || optSub != bkpOptSub)
                            {
                                ContentGrid.Children.Clear();
                                ContentPanel.Children.Clear();
                                ContentPanel.Children.Add(chartView);
                            }
                            break;
                        // optSub 4 through 10 all show the planet-degree table; the view receives
                        // optMain and optSub through ajob and ajod, so one shared LeoPlanetDegree
                        // serves every one of these sub-selections.
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                            // Created once and reused. Layout, display mode, package, language and
                            // language-change flag are copied from the form's fields before the
                            // selectors are passed.
                            if (planetDegreeView == null) planetDegreeView = new LeoPlanetDegree();
                            planetDegreeView.SetLayout(TableOn);
                            planetDegreeView.DisplayMode = TableOnOffClick;
                            planetDegreeView.ajnz(gPackageType);
                            planetDegreeView.ajnw(LanguageCode);
                            planetDegreeView.ajny(LanguageChangeFlag);
                            planetDegreeView.SetStartYear((short)ActiveYear);
                            // aiza is set to false before ajob and aiyz to true before ajod; each
                            // flag is assigned right before the call it precedes, so the value in
                            // force at each call depends on this order.
                            planetDegreeView.aiza = false;
                            planetDegreeView.ajob(optMain);
                            planetDegreeView.aiyz = true;
                            planetDegreeView.ajod(optSub);
                            if (optMain != bkpOptMain || optSub != bkpOptSub)
                            {
                                ContentGrid.Children.Clear();
                                ContentPanel.Children.Clear();
                                ContentPanel.Children.Add(planetDegreeView);
                            }
                            break;
                        // optSub 11 shows the dasha display with SetDashaName fixed at 11; dasha
                        // level, next set and calculation setting come from the form's fields.
                        case 11:
                            if (lDasha == null) lDasha = new LeoDashaDisplay();
                            lDasha.setTableFlag = TableOn;
                            lDasha.SetLocalPackage = gPackageType;
                            lDasha.SetCalcSetting = settingType;
                            lDasha.SetDashaLevel = DashaLevel;
                            lDasha.SetNextSet = NextSet;
                            lDasha.SetLocalLanguage = LanguageCode;
                            lDasha.SetLanguageChange = LanguageChangeFlag;
                            lDasha.SetDashaName = 11;
                            if (optMain != bkpOptMain || optSub != bkpOptSub)
                            {
                                ContentGrid.Children.Clear();
                                ContentPanel.Children.Clear();
                                ContentPanel.Children.Add(lDasha);
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                // optMain 1 and 2 share one prediction setup; only the selector values passed
                // below differ between them.
                case 1:
                case 2:
                    if (predictionView == null) predictionView = new LeoPrediction();
                    predictionView.SetPackageType(gPackageType);
                    predictionView.AyanamsaValue = TemplateWidth;
                    predictionView.SetLanguageCode(LanguageCode);
                    predictionView.SetDisplayMode(LanguageChangeFlag);
                    predictionView.SetVariant((short)ActiveYear);
                    predictionView.SetRawValue(CouncilIndex);
                    // primaryEnabled is false for the primary selector call and secondaryEnabled
                    // true for the secondary one, each flag set right before its call.
                    predictionView.primaryEnabled = false;
                    predictionView.SetPrimarySelector(optMain);
                    predictionView.secondaryEnabled = true;
                    predictionView.SetSecondarySelector(optSub);
                    // ContentPanel is cleared as well, so only the prediction view remains in
                    // either container.
                    if (optMain != bkpOptMain || optSub != bkpOptSub)
                    {
                        ContentPanel.Children.Clear();
                        ContentGrid.Children.Clear();
                        ContentGrid.Children.Add(predictionView);
                    }
                    break;
                // optMain 3 mixes view types: optSub 0 is prediction text with a third selector,
                // 1, 2, 6 and 8 are planet-degree tables, 3, 4 and 7 are charts, and 5 is the
                // dasha display.
                case 3:
                    switch (optSub)
                    {
                        case 0:
                            if (predictionView == null) predictionView = new LeoPrediction();
                            predictionView.SetPackageType(gPackageType);
                            predictionView.AyanamsaValue = TemplateWidth;
                            predictionView.SetLanguageCode(LanguageCode);
                            predictionView.SetDisplayMode(LanguageChangeFlag);
                            predictionView.SetVariant((short)ActiveYear);
                            predictionView.SetRawValue(CouncilIndex);
                            // The enable flags go false, false, then true across the primary,
                            // secondary and tertiary selector calls, each assigned right before
                            // the call it precedes.
                            predictionView.primaryEnabled = false;
                            predictionView.SetPrimarySelector(optMain);
                            predictionView.secondaryEnabled = false;
                            predictionView.SetSecondarySelector(optSub);
                            predictionView.secondaryEnabled = true;
                            predictionView.SetTertiarySelector(optSubSub);
                            // This is the only branch of ShowSelectedView that also compares
                            // optSubSub, so changing just the third selector replaces the content
                            // here.
                            if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub)
                            {
                                ContentPanel.Children.Clear();
                                ContentGrid.Children.Clear();
                                ContentGrid.Children.Add(predictionView);
                            }
                            break;
                        case 1:
                        case 2:
                        case 6:
                        case 8:
                            if (planetDegreeView == null) planetDegreeView = new LeoPlanetDegree();
                            planetDegreeView.SetLayout(TableOn);
                            planetDegreeView.DisplayMode = TableOnOffClick;
                            planetDegreeView.ajnz(gPackageType);
                            planetDegreeView.ajnw(LanguageCode);
                            planetDegreeView.ajny(LanguageChangeFlag);
                            planetDegreeView.SetStartYear((short)ActiveYear);
                            planetDegreeView.aiza = false;
                            planetDegreeView.ajob(optMain);
                            planetDegreeView.aiyz = true;
                            planetDegreeView.ajod(optSub);
                            if (optMain != bkpOptMain || optSub != bkpOptSub)
                            {
                                ContentGrid.Children.Clear();
                                ContentPanel.Children.Clear();
                                ContentPanel.Children.Add(planetDegreeView);
                            }
                            break;
                        // optSub 3 and 4 call SetVarshYear with ActiveYear before SetChartType;
                        // the other chart branches of this method do not set it.
                        case 3:
                            HeaderMenuItem.Header = HeaderMenuItem.Header + "  " + S_F + L_Ayanamsa[DallaRa.GlobalFunction.OptLKCalc] + E_F;
                            if (chartView == null) chartView = new LeoChart();
                            lChartNo = 33;
                            chartView.SetDesignWidth(chartWidth);
                            chartView.SetDesignHeight(chartHeight);
                            chartView.SetOriginX(0);
                            chartView.SetOriginY(0);
                            chartView.SetPackageType(gPackageType);
                            if (optMain != bkpOptMain || optSub != bkpOptSub || chartView.GetChartLayout() != ChartType
                                || chartView.GetLanguage() != LanguageCode || chartView.GetColorScheme() != GlobalState.DisplayColorScheme)
                            {
                                chartView.UseAltTheme = false;
                                chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                                chartView.SetLanguage(LanguageCode);
                                chartView.SetChartLayout(ChartType);
                                chartView.SetTransitFlag(this.LanguageChangeFlag);
                            }
                            chartView.SetVarshYear((short)ActiveYear);
                            chartView.SetChartType(lChartNo);
                            if (optMain != bkpOptMain || optSub != bkpOptSub)
                            {
                                ContentGrid.Children.Clear();
                                ContentPanel.Children.Clear();
                                ContentPanel.Children.Add(chartView);
                            }
                            break;
                        case 4:
                            if (chartView == null) chartView = new LeoChart();
                            lChartNo = 34;
                            chartView.SetDesignWidth(chartWidth);
                            chartView.SetDesignHeight(chartHeight);
                            chartView.SetOriginX(0);
                            chartView.SetOriginY(0);
                            chartView.SetPackageType(gPackageType);
                            if (optMain != bkpOptMain || optSub != bkpOptSub || chartView.GetChartLayout() != ChartType
                                || chartView.GetLanguage() != LanguageCode || chartView.GetColorScheme() != GlobalState.DisplayColorScheme)
                            {
                                chartView.UseAltTheme = false;
                                chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                                chartView.SetLanguage(LanguageCode);
                                chartView.SetChartLayout(ChartType);
                                chartView.SetTransitFlag(this.LanguageChangeFlag);
                            }
                            chartView.SetVarshYear((short)ActiveYear);
                            chartView.SetChartType(lChartNo);
                            if (optMain != bkpOptMain || optSub != bkpOptSub)
                            {
                                ContentGrid.Children.Clear();
                                ContentPanel.Children.Clear();
                                ContentPanel.Children.Add(chartView);
                            }
                            break;
                        // Same dasha setup as optMain 0/optSub 11, including SetDashaName 11.
                        case 5:
                            if (lDasha == null) lDasha = new LeoDashaDisplay();
                            lDasha.setTableFlag = TableOn;
                            lDasha.SetLocalPackage = gPackageType;
                            lDasha.SetCalcSetting = settingType;
                            lDasha.SetDashaLevel = DashaLevel;
                            lDasha.SetNextSet = NextSet;
                            lDasha.SetLocalLanguage = LanguageCode;
                            lDasha.SetLanguageChange = LanguageChangeFlag;
                            lDasha.SetDashaName = 11;
                            if (optMain != bkpOptMain || optSub != bkpOptSub)
                            {
                                ContentGrid.Children.Clear();
                                ContentPanel.Children.Clear();
                                ContentPanel.Children.Add(lDasha);
                            }
                            break;
                        // optSub 7 uses chart number 31, the same as optMain 0/optSub 0, but
                        // without adding the header text.
                        case 7:
                            if (chartView == null) chartView = new LeoChart();
                            lChartNo = 31;
                            chartView.SetDesignWidth(chartWidth);
                            chartView.SetDesignHeight(chartHeight);
                            chartView.SetOriginX(0);
                            chartView.SetOriginY(0);
                            chartView.SetPackageType(gPackageType);
                            if (optMain != bkpOptMain || optSub != bkpOptSub || chartView.GetChartLayout() != ChartType
                                || chartView.GetLanguage() != LanguageCode || chartView.GetColorScheme() != GlobalState.DisplayColorScheme)
                            {
                                chartView.UseAltTheme = false;
                                chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                                chartView.SetLanguage(LanguageCode);
                                chartView.SetChartLayout(ChartType);
                                chartView.SetTransitFlag(this.LanguageChangeFlag);
                            }
                            chartView.SetChartType(lChartNo);
                            if (optMain != bkpOptMain || optSub != bkpOptSub)
                            {
                                ContentGrid.Children.Clear();
                                ContentPanel.Children.Clear();
                                ContentPanel.Children.Add(chartView);
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                // optMain 4 enables only the primary selector and compares only optMain, so
                // changing optSub alone never replaces the content.
                case 4:
                    if (predictionView == null) predictionView = new LeoPrediction();
                    predictionView.SetPackageType(gPackageType);
                    predictionView.AyanamsaValue = TemplateWidth;
                    predictionView.SetLanguageCode(LanguageCode);
                    predictionView.SetDisplayMode(LanguageChangeFlag);
                    predictionView.SetVariant((short)ActiveYear);
                    predictionView.SetRawValue(CouncilIndex);
                    predictionView.primaryEnabled = true;
                    predictionView.SetPrimarySelector(optMain);
                    if (optMain != bkpOptMain)
                    {
                        ContentPanel.Children.Clear();
                        ContentGrid.Children.Clear();
                        ContentGrid.Children.Add(predictionView);
                    }
                    break;
                // optMain 5 shows the planet-degree table for any optSub, with the same setup as
                // the optMain 0 table branches.
                case 5:
                    if (planetDegreeView == null) planetDegreeView = new LeoPlanetDegree();
                    planetDegreeView.SetLayout(TableOn);
                    planetDegreeView.DisplayMode = TableOnOffClick;
                    planetDegreeView.ajnz(gPackageType);
                    planetDegreeView.ajnw(LanguageCode);
                    planetDegreeView.ajny(LanguageChangeFlag);
                    planetDegreeView.SetStartYear((short)ActiveYear);
                    planetDegreeView.aiza = false;
                    planetDegreeView.ajob(optMain);
                    planetDegreeView.aiyz = true;
                    planetDegreeView.ajod(optSub);
                    if (optMain != bkpOptMain || optSub != bkpOptSub)
                    {
                        ContentGrid.Children.Clear();
                        ContentPanel.Children.Clear();
                        ContentPanel.Children.Add(planetDegreeView);
                    }
                    break;
                default:
                    break;
            }
            // The bkp fields are updated even when no branch matched, so the next call compares
            // against this selection.
            bkpOptMain = optMain;
            bkpOptSub = optSub;
            bkpOptSubSub = optSubSub;
            // predictionView stays in its field after another view replaces it, so this test
            // depends on whether a prediction view exists and on its FromDatabase value, not on
            // which view is shown now. When true, EditButton2 appears labelled EditON, the text
            // box is locked against editing and focus, affy goes back to 0 and Cancel is hidden.
            if (predictionView != null && predictionView.FromDatabase)
            {
                EditButton2.Visibility = System.Windows.Visibility.Visible;
                if (predictionView == null) predictionView = new LeoPrediction();
                predictionView.PredictionTextBox.IsReadOnly = true;
                predictionView.PredictionTextBox.Focusable = false;
                affy = 0;
                CancelButton.Visibility = Visibility.Collapsed;
                EditButton2.Content = "EditON";
            }
            else
            {
                // Without a database-backed prediction both edit controls are hidden.
                EditButton2.Visibility = System.Windows.Visibility.Collapsed;
                CancelButton.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Maps optMain alone to a view family with a different mapping from ShowSelectedView: 0 to
        /// 3 are planet-degree tables, 4 and 6 to 8 are prediction text, 5 is a chart. It shares
        /// the bkp fields with ShowSelectedView and ApplyPlanetSelection, so its change checks
        /// compare against whatever selection any of them stored last.
        /// </summary>
        private void ShowMainView()
        {
            switch (optMain)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    // aiza is set to true before ajob and no sub-selector call follows, unlike the
                    // table branches of ShowSelectedView.
                    if (planetDegreeView == null) planetDegreeView = new LeoPlanetDegree();
                    planetDegreeView.SetLayout(TableOn);
                    planetDegreeView.DisplayMode = TableOnOffClick;
                    planetDegreeView.ajnz(gPackageType);
                    planetDegreeView.ajnw(LanguageCode);
                    planetDegreeView.ajny(LanguageChangeFlag);
                    planetDegreeView.aiza = true;
                    planetDegreeView.ajob(optMain);
                    if (optMain != bkpOptMain)
                    {
                        ContentGrid.Children.Clear();
                        ContentPanel.Children.Clear();
                        ContentPanel.Children.Add(planetDegreeView);
                    }
                    break;
                // Same prediction setup as ShowSelectedView but without SetVariant, so ActiveYear
                // is not passed on here.
                case 4:
                    if (predictionView == null) predictionView = new LeoPrediction();
                    predictionView.SetPackageType(gPackageType);
                    predictionView.AyanamsaValue = TemplateWidth;
                    predictionView.SetLanguageCode(LanguageCode);
                    predictionView.SetDisplayMode(LanguageChangeFlag);
                    predictionView.SetRawValue(CouncilIndex);
                    predictionView.primaryEnabled = false;
                    predictionView.SetPrimarySelector(optMain);
                    predictionView.secondaryEnabled = true;
                    predictionView.SetSecondarySelector(optSub);
                    if (optMain != bkpOptMain || optSub != bkpOptSub)
                    {
                        ContentPanel.Children.Clear();
                        ContentGrid.Children.Clear();
                        ContentGrid.Children.Add(predictionView);
                    }
                    break;
                case 5:
                    if (chartView == null) chartView = new LeoChart();
                    // optSub is overwritten with 33, so the checks below see optSub as changed
                    // unless bkpOptSub already held 33, and bkpOptSub becomes 33 at the end of
                    // this call.
                    optSub = 33;
                    chartView.SetDesignWidth(chartWidth);
                    chartView.SetDesignHeight(chartHeight);
                    chartView.SetOriginX(0);
                    chartView.SetOriginY(0);
                    chartView.SetPackageType(gPackageType);
                    // Clears the shared GlobalState.ChartDesignTable and turns off planets,
                    // aspects and labels on the reused chart; none of the chart branches in this
                    // file set them back to true.
                    GlobalState.ChartDesignTable.Rows.Clear();
                    chartView.ShowPlanets = false;
                    chartView.ShowAspects = false;
                    chartView.ShowLabels = false;
                    // Also compares optSubSub. lChartNo is set from MapSignCode(33) only inside
                    // this block; when nothing changed, SetChartType below receives whatever
                    // lChartNo last held, possibly from a ShowSelectedView branch.
                    if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub || chartView.GetChartLayout() != ChartType
                        || chartView.GetLanguage() != LanguageCode || chartView.GetColorScheme() != GlobalState.DisplayColorScheme)
                    {
                        lChartNo = MapSignCode(optSub);
                        chartView.UseAltTheme = false;
                        chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                        chartView.SetLanguage(LanguageCode);
                        chartView.SetChartLayout(ChartType);
                        chartView.SetTransitFlag(this.LanguageChangeFlag);
                        // Rotation is reset to 0 only in this branch.
                        chartView.SetRotation(0);
                    }
                    chartView.SetChartType(lChartNo);
                    if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub)
                    {
                        ContentGrid.Children.Clear();
                        ContentPanel.Children.Clear();
                        ContentPanel.Children.Add(chartView);
                    }
                    break;
                // optMain 6 to 8 enable only the primary selector yet still compare optSub when
                // deciding whether to replace the content.
                case 6:
                case 7:
                case 8:
                    if (predictionView == null) predictionView = new LeoPrediction();
                    predictionView.SetPackageType(gPackageType);
                    predictionView.AyanamsaValue = TemplateWidth;
                    predictionView.SetLanguageCode(LanguageCode);
                    predictionView.SetDisplayMode(LanguageChangeFlag);
                    predictionView.SetRawValue(CouncilIndex);
                    predictionView.primaryEnabled = true;
                    predictionView.SetPrimarySelector(optMain);
                    if (optMain != bkpOptMain || optSub != bkpOptSub)
                    {
                        ContentPanel.Children.Clear();
                        ContentGrid.Children.Clear();
                        ContentGrid.Children.Add(predictionView);
                    }
                    break;
                default:
                    break;
            }
            bkpOptMain = optMain;
            bkpOptSub = optSub;
            bkpOptSubSub = optSubSub;
            if (predictionView != null && predictionView.FromDatabase)
            {
                EditButton2.Visibility = System.Windows.Visibility.Visible;
                if (predictionView == null) predictionView = new LeoPrediction();
                predictionView.PredictionTextBox.IsReadOnly = true;
                predictionView.PredictionTextBox.Focusable = false;
                affy = 0;
                CancelButton.Visibility = Visibility.Collapsed;
                EditButton2.Content = "EditON";
            }
            else
            {
                EditButton2.Visibility = System.Windows.Visibility.Collapsed;
                CancelButton.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Updates the planet-degree table for the current selectors; every branch uses
        /// LeoPlanetDegree. Unlike the other two methods it configures the view only inside the
        /// change check, so with an unchanged selection and TableOnOffClick at 0 nothing is pushed
        /// to the view.
        /// </summary>
        private void ApplyPlanetSelection()
        {
            // iCalibrate stays 0, so TableOnOffClick != iCalibrate is true for any nonzero
            // TableOnOffClick. Example: TableOnOffClick 1 with an unchanged selection still
            // reconfigures and re-adds the table on every call.
            int iCalibrate = 0;
            switch (optMain)
            {
                case 0:
                    // optSub values other than 0 to 9 match no case and leave the display
                    // unchanged.
                    switch (optSub)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                        case 5:
                        case 6:
                        case 9:
                            // These sub-selections pass all three selectors, with aiyz false
                            // before ajod and true before ajof.
                            if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub || TableOnOffClick != iCalibrate)
                            {
                                if (planetDegreeView == null) planetDegreeView = new LeoPlanetDegree();
                                planetDegreeView.SetLayout(TableOn);
                                planetDegreeView.DisplayMode = TableOnOffClick;
                                planetDegreeView.ajnz(gPackageType);
                                planetDegreeView.ajnw(LanguageCode);
                                planetDegreeView.ajny(LanguageChangeFlag);
                                planetDegreeView.aiza = false;
                                planetDegreeView.ajob(optMain);
                                planetDegreeView.aiyz = false;
                                planetDegreeView.ajod(optSub);
                                planetDegreeView.aiyz = true;
                                planetDegreeView.ajof(optSubSub);
                                ContentGrid.Children.Clear();
                                ContentPanel.Children.Clear();
                                ContentPanel.Children.Add(planetDegreeView);
                            }
                            break;
                        // 4, 7 and 8 stop at the second selector and do not compare optSubSub.
                        case 4:
                        case 7:
                        case 8:
                            if (optMain != bkpOptMain || optSub != bkpOptSub || TableOnOffClick != iCalibrate)
                            {
                                if (planetDegreeView == null) planetDegreeView = new LeoPlanetDegree();
                                planetDegreeView.SetLayout(TableOn);
                                planetDegreeView.DisplayMode = TableOnOffClick;
                                planetDegreeView.ajnz(gPackageType);
                                planetDegreeView.ajnw(LanguageCode);
                                planetDegreeView.ajny(LanguageChangeFlag);
                                planetDegreeView.aiza = false;
                                planetDegreeView.ajob(optMain);
                                planetDegreeView.aiyz = true;
                                planetDegreeView.ajod(optSub);
                                ContentGrid.Children.Clear();
                                ContentPanel.Children.Clear();
                                ContentPanel.Children.Add(planetDegreeView);
                            }
                            break;
                    }
                    break;
                case 1:
                case 6:
                case 7:
                    if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub || TableOnOffClick != iCalibrate)
                    {
                        if (planetDegreeView == null) planetDegreeView = new LeoPlanetDegree();
                        planetDegreeView.SetLayout(TableOn);
                        planetDegreeView.DisplayMode = TableOnOffClick;
                        planetDegreeView.ajnz(gPackageType);
                        planetDegreeView.ajnw(LanguageCode);
                        planetDegreeView.ajny(LanguageChangeFlag);
                        planetDegreeView.aiza = false;
                        planetDegreeView.ajob(optMain);
                        planetDegreeView.aiyz = false;
                        planetDegreeView.ajod(optSub);
                        planetDegreeView.aiyz = true;
                        planetDegreeView.ajof(optSubSub);
                        ContentGrid.Children.Clear();
                        ContentPanel.Children.Clear();
                        ContentPanel.Children.Add(planetDegreeView);
                    }
                    break;
                case 2:
                case 3:
                case 4:
                    // optMain 2 to 4 pass only optMain, with aiza true, and react only to optMain
                    // or TableOnOffClick changing.
                    if (optMain != bkpOptMain || TableOnOffClick != iCalibrate)
                    {
                        if (planetDegreeView == null) planetDegreeView = new LeoPlanetDegree();
                        planetDegreeView.SetLayout(TableOn);
                        planetDegreeView.DisplayMode = TableOnOffClick;
                        planetDegreeView.ajnz(gPackageType);
                        planetDegreeView.ajnw(LanguageCode);
                        planetDegreeView.ajny(LanguageChangeFlag);
                        planetDegreeView.aiza = true;
                        planetDegreeView.ajob(optMain);
                        ContentGrid.Children.Clear();
                        ContentPanel.Children.Clear();
                        ContentPanel.Children.Add(planetDegreeView);
                    }
                    break;
                case 5:
                    if (optMain != bkpOptMain || optSub != bkpOptSub || TableOnOffClick != iCalibrate)
                    {
                        if (planetDegreeView == null) planetDegreeView = new LeoPlanetDegree();
                        planetDegreeView.SetLayout(TableOn);
                        planetDegreeView.DisplayMode = TableOnOffClick;
                        planetDegreeView.ajnz(gPackageType);
                        planetDegreeView.ajnw(LanguageCode);
                        planetDegreeView.ajny(LanguageChangeFlag);
                        planetDegreeView.aiza = false;
                        planetDegreeView.ajob(optMain);
                        planetDegreeView.aiyz = true;
                        planetDegreeView.ajod(optSub);
                        ContentGrid.Children.Clear();
                        ContentPanel.Children.Clear();
                        ContentPanel.Children.Add(planetDegreeView);
                    }
                    break;
                case 8:
                    if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub || TableOnOffClick != iCalibrate)
                    {
                        if (planetDegreeView == null) planetDegreeView = new LeoPlanetDegree();
                        planetDegreeView.SetLayout(TableOn);
                        planetDegreeView.DisplayMode = TableOnOffClick;
                        planetDegreeView.ajnz(gPackageType);
                        planetDegreeView.ajnw(LanguageCode);
                        planetDegreeView.ajny(LanguageChangeFlag);
                        planetDegreeView.aiza = false;
                        planetDegreeView.ajob(optMain);
                        // aiyz takes opposite values before ajod and ajof, chosen by optSub.
                        // Example: optSub 0 or 2 gives false then true; optSub 1, 3 or higher
                        // gives true then false. A negative optSub matches neither test, so aiyz
                        // keeps its previous value for both calls.
                        if (optSub == 0 || optSub == 2) planetDegreeView.aiyz = false;
                        else if (optSub == 1 || optSub >= 3) planetDegreeView.aiyz = true;
                        planetDegreeView.ajod(optSub);
                        if (optSub == 0 || optSub == 2) planetDegreeView.aiyz = true;
                        else if (optSub == 1 || optSub >= 3) planetDegreeView.aiyz = false;
                        planetDegreeView.ajof(optSubSub);
                        ContentGrid.Children.Clear();
                        ContentPanel.Children.Clear();
                        ContentPanel.Children.Add(planetDegreeView);
                    }
                    break;
                case 9:
                    if (optMain != bkpOptMain || optSub != bkpOptSub || optSubSub != bkpOptSubSub || TableOnOffClick != iCalibrate)
                    {
                        if (planetDegreeView == null) planetDegreeView = new LeoPlanetDegree();
                        planetDegreeView.SetLayout(TableOn);
                        planetDegreeView.DisplayMode = TableOnOffClick;
                        planetDegreeView.ajnz(gPackageType);
                        planetDegreeView.ajnw(LanguageCode);
                        planetDegreeView.ajny(LanguageChangeFlag);
                        planetDegreeView.aiza = false;
                        planetDegreeView.ajob(optMain);
                        // Same flip as optMain 8 with the split at 3: optSub below 3 gives false
                        // then true, optSub 3 and above gives true then false.
                        if (optSub < 3) planetDegreeView.aiyz = false;
                        else planetDegreeView.aiyz = true;
                        planetDegreeView.ajod(optSub);
                        if (optSub < 3) planetDegreeView.aiyz = true;
                        else planetDegreeView.aiyz = false;
                        planetDegreeView.ajof(optSubSub);
                        ContentGrid.Children.Clear();
                        ContentPanel.Children.Clear();
                        ContentPanel.Children.Add(planetDegreeView);
                    }
                    break;
            }
            // Stored unconditionally, including for optMain values that matched no case.
            bkpOptMain = optMain;
            bkpOptSub = optSub;
            bkpOptSubSub = optSubSub;
        }

        /// <summary>
        /// Write-only; the value is kept in lastPrintIndex and handed to PrintControl.MuPrintFlag
        /// the next time ShowPrintView runs.
        /// </summary>
        public int SetMuPrintFlag
        {
            set { lastPrintIndex = value; }
        }
        
        /// <summary>
        /// Kept in displayCancelFlag; the print control gets it only when ShowPrintView next copies
        /// it, not when this setter runs.
        /// </summary>
        public bool SetDisplayCancelFlag
        {
            set { displayCancelFlag = value; }
        }

        /// <summary>
        /// Kept in displayPrintFlag and copied into the print control by the next ShowPrintView.
        /// </summary>
        public bool SetDisplayPrintFlag
        {
            set { displayPrintFlag = value; }
        }

        /// <summary>
        /// Shows the print control in ContentGrid. Setting the bkp fields to -1 makes the next
        /// ShowSelectedView, ShowMainView or ApplyPlanetSelection see the selection as changed and
        /// put its own view back.
        /// </summary>
        private void ShowPrintView()
        {
            bkpOptMain = -1;
            bkpOptSub = -1;
            bkpOptSubSub = -1;
            // PrintControl is created once; SetDetailIndex is copied only at creation, so later
            // changes to the form's SetDetailIndex do not reach the existing control.
            if (this.PCnt == null)
            {
                this.PCnt = new PrintControl();
                this.PCnt.Name = "frmPrintBirth";
                this.PCnt.SetDetailIndex = SetDetailIndex;
            }
            // The close button is hidden first and shown again only when the control's detail
            // index is 3.
            CloseButton.Visibility = System.Windows.Visibility.Collapsed;
            if (PCnt.SetDetailIndex == 3)
            {
                CloseButton.Visibility = System.Windows.Visibility.Visible;
            }
            PCnt.SetLanguageCode = LanguageCode;
            // Convert.ToInt32 on a button's Content returns 0 for null and throws FormatException
            // for string content that is not an integer. Native1Button's content feeds both
            // SetNoOnLoad and SetNative1; CloseButton's content supplies SetNative2.
            PCnt.SetNoOnLoad = Convert.ToInt32(Native1Button.Content);
            PCnt.SetNative1 = Convert.ToInt32(Native1Button.Content);
            PCnt.SetNative2 = Convert.ToInt32(CloseButton.Content);
            // The language-change flag is always 1 here, while the views above receive
            // LanguageChangeFlag.
            PCnt.SetLanguageChangeFlag = 1;
            PCnt.MuPrintFlag = lastPrintIndex;
            PCnt.SetDisplayCancelFlag = displayCancelFlag;
            PCnt.SetDisplayPrintFlag = displayPrintFlag;
            PCnt.layoutViewbox.Stretch = System.Windows.Media.Stretch.Fill;
            PCnt.IsTimeToolOn = IsTimeToolOn;
            // Runs last, after every setting above is in place, with the control's own detail
            // index.
            PCnt.SetDesireDetail(PCnt.SetDetailIndex);
            // With the time tool on, the control is configured but not placed, so whatever is in
            // the containers stays shown.
            if (!IsTimeToolOn)
            {
                ContentPanel.Children.Clear();
                ContentGrid.Children.Clear();
                ContentGrid.Children.Add(PCnt);
            }
        }
    }
}

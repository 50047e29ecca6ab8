/*
 * Chooses which child view to show in the form's content area from the current selection fields
 * (optMain, optSub, and in some branches optSubSub or listSubOption), then configures that view
 * and mounts it. The child views are a chart, a dasha table, a planet-degree table, a prediction
 * view and a panchang/transit view. Each view is created on first use and kept in a field, so
 * later calls reuse the instance and only push fresh settings into it. A view is swapped into
 * ContentPanel or ContentGrid only when the selection differs from the bkpOpt* fields, which every
 * method overwrites at its end for the next call to compare against. RefreshDisplay and
 * RefreshDisplayWithSub then set the edit buttons from the prediction view's FromDatabase flag.
 * RenderPrintableOutput instead switches the ayanamsa globals to their printing values,
 * recalculates, builds the view, then restores the globals and recalculates again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Xps;
using System.Printing;

using PdfSharp;
using PdfSharp.Pdf;
using DallaRa;
using Horoscope;

namespace Horoscope
{
    public partial class FrmShow : System.Windows.Controls.UserControl
    {
    /// <summary>
    /// Main refresh path for the top-level option buttons: optMain picks the view family and optSub
    /// the item inside it. Any optMain outside 0–5 matches no case, so the content stays as it was,
    /// but the bkpOpt* fields are still overwritten below.
    /// </summary>
    private void RefreshDisplay()
		{

            switch (optMain)
			{
                case 0:
				{
						// The chart is built once and then reused, so settings pushed on an
						// earlier call stay on the instance until they are overwritten here.
						if(chartView == null)				
						{
                            chartView = new LeoChart();
						}
                        // Size and origin are reapplied on every call, even when nothing else
                        // changed, so the chart follows the current chartWidth/chartHeight.
                        chartView.SetDesignWidth(this.chartWidth);
                        chartView.SetDesignHeight(this.chartHeight);
                        chartView.SetOriginX(0);
                        chartView.SetOriginY(0);
                        chartView.SetPackageType(gPackageType);
                        // Restyling runs only when the selection moved or the chart's own layout,
                        // language or color scheme no longer matches the form. lChartNo is
                        // recomputed only inside this block, so on an unchanged selection the
                        // value from the previous call is passed to SetChartType below.
                        if (optMain != bkpOptMain || optSub != bkpOptSub || chartView.GetChartLayout() != ChartType || chartView.GetLanguage() != LanguageCode || chartView.GetColorScheme() != GlobalState.DisplayColorScheme)
                        {
                            chartView.UseAltTheme = false;
                            chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                            // The chart number is derived from optSub through MapSignCode, and
                            // only when this block runs.
                            lChartNo = MapSignCode(optSub);
                            chartView.SetLanguage(LanguageCode);
                            chartView.SetChartLayout(ChartType);
                            chartView.SetTransitFlag(LanguageChangeFlag);
                        }
                        // Called on every refresh, with either the freshly mapped lChartNo or the
                        // one kept from an earlier call.
                        chartView.SetChartType(lChartNo);

                        // Both containers are cleared before the chart is added, so only one view
                        // is ever mounted. When the selection is unchanged the already-mounted
                        // chart is left in place and only its settings above are refreshed.
                        if (optMain != bkpOptMain || optSub != bkpOptSub)
                        {
                            ContentGrid.Children.Clear();
                            ContentPanel.Children.Clear();
                            ContentPanel.Children.Add(chartView);
                        }
                }
					break;
				// Dasha table: optSub is passed straight through as the dasha name index with no
				// remapping, unlike RefreshDisplayWithSub.
				case 2:
				{	if(lDasha == null)
					{
                        lDasha = new LeoDashaDisplay();
					}
                    // All dasha settings are pushed on every call, so changes to TableOn,
                    // DashaLevel, NextSet or language apply even when the view is not remounted.
                    lDasha.setTableFlag = this.TableOn;
                    lDasha.SetLocalPackage = gPackageType;
                    lDasha.SetCalcSetting = settingType;
                    lDasha.SetDashaLevel = this.DashaLevel;
                    lDasha.SetNextSet = this.NextSet;
                    lDasha.SetLocalLanguage = LanguageCode;
                    lDasha.SetLanguageChange =LanguageChangeFlag;                   
                    lDasha.SetDashaName = optSub;

                    if (optMain != bkpOptMain || optSub != bkpOptSub)
					{
						ContentGrid.Children.Clear();
						ContentPanel.Children.Clear();
						ContentPanel.Children.Add(lDasha);
					}
                }
					break;
				// Options 1 and 3 share one planet-degree view. The view tells them apart through
				// SetUserButton(optMain), and optSub selects the single table item shown.
				case 1 : case 3:
				{
						 if (planetDegreeView == null)
						{
                             planetDegreeView = new LeoPlanetDegree();
						}
                        planetDegreeView.SetLayout(this.TableOn);
                        planetDegreeView.DisplayMode = TableOnOffClick;
                        planetDegreeView.SetLocalPackage(gPackageType);
                        planetDegreeView.SetLocalLanguage(LanguageCode);
                        planetDegreeView.SetLanguageChangeFlag(LanguageChangeFlag);
                        // KP data is switched off here, whereas RefreshDisplayWithSub and the KP
                        // branches of RenderPrintableOutput switch it on for the same shared
                        // instance. Each caller must therefore set it explicitly.
                        planetDegreeView.PlanetDataWithKP = false;
                        planetDegreeView.SetUserButton(optMain);
                        planetDegreeView.DisplayOnlySlectedTableItem = true;
                        planetDegreeView.SetUserInput(optSub);

                        if (optMain != bkpOptMain || optSub != bkpOptSub)
						{
							ContentGrid.Children.Clear();
							ContentPanel.Children.Clear();
							ContentPanel.Children.Add(planetDegreeView);
						}
                }
					break;
				case 4:
				{					
						// Option 4 branches on optSub. A value of 0 or 4 gives the planet-degree
						// table, 5 gives the prediction view driven by three selectors, and any
						// other value gives the prediction view driven by two.
						if(optSub ==0 )
						{
							if(planetDegreeView == null)				
							{
                                planetDegreeView = new LeoPlanetDegree();
							}
                            // Only this branch pushes the KP-group flag. Because the instance is
                            // shared, the flag keeps whatever value was last set when other
                            // branches reuse it.
                            planetDegreeView.ShowKPgrp = this.showKpGroup;
                            planetDegreeView.SetLayout(this.TableOn);
                            planetDegreeView.DisplayMode = TableOnOffClick;
                            planetDegreeView.SetLocalPackage(gPackageType);
                            planetDegreeView.SetLocalLanguage(LanguageCode);
                            planetDegreeView.SetLanguageChangeFlag(LanguageChangeFlag);
                            planetDegreeView.PlanetDataWithKP = false;
                            planetDegreeView.SetUserButton(optMain);
                            planetDegreeView.DisplayOnlySlectedTableItem = true;
                            planetDegreeView.SetUserInput(optSub);

                            if (optMain != bkpOptMain || optSub != bkpOptSub)
							{
								ContentGrid.Children.Clear();
								ContentPanel.Children.Clear();
								ContentPanel.Children.Add(planetDegreeView);
							}
						}
						else if(optSub == 4 )
						{
							if(planetDegreeView == null)				
							{
                                planetDegreeView = new LeoPlanetDegree();
							}
                            
                            planetDegreeView.SetLayout(this.TableOn);
                            planetDegreeView.DisplayMode = TableOnOffClick;
                            // Both byte values are read from the buttons' Content through
                            // Convert.ToByte. The content must convert to a number from 0 to 255,
                            // otherwise Convert throws a FormatException or an OverflowException.
                            planetDegreeView.Retro = Convert.ToByte(Native1Button.Content);
                            planetDegreeView.FemalePersonIndex = Convert.ToByte(CloseButton.Content);
                            // The varshPhal setting is pushed only in this optSub 4 branch of the
                            // planet-degree view.
                            planetDegreeView.SetVarshPhal(this.varshPhal);
                            planetDegreeView.SetLocalPackage(gPackageType);
                            planetDegreeView.SetLocalLanguage(LanguageCode);
                            planetDegreeView.SetLanguageChangeFlag(LanguageChangeFlag);
                            planetDegreeView.PlanetDataWithKP = false;
                            planetDegreeView.SetUserButton(optMain);
                            planetDegreeView.DisplayOnlySlectedTableItem = true;
                            planetDegreeView.SetUserInput(optSub);

                            if (optMain != bkpOptMain || optSub != bkpOptSub)
							{
								ContentGrid.Children.Clear();
								ContentPanel.Children.Clear();
								ContentPanel.Children.Add(planetDegreeView);
							}
						}
						else if(optSub == 5)
						{
							if(predictionView==null)
							{
                                predictionView = new LeoPrediction();
							}
                            // Only this branch sets a tertiary selector. secondaryEnabled is false
                            // while SetSecondarySelector runs and is switched to true only before
                            // SetTertiarySelector, whereas the other prediction branches leave it
                            // true for the secondary call. Keep this ordering of flags and
                            // setters.
                            predictionView.SetPackageType(gPackageType);
                            predictionView.AyanamsaValue = this.TemplateWidth;
                            predictionView.SetLanguageCode(LanguageCode);
                            predictionView.SetDisplayMode(LanguageChangeFlag);
                            predictionView.SetRawValue(CouncilIndex);
                            predictionView.primaryEnabled = false;
                            predictionView.SetPrimarySelector(optMain);
                            predictionView.secondaryEnabled = false;
                            predictionView.SetSecondarySelector(optSub);
                            predictionView.secondaryEnabled = true;
                            predictionView.SetTertiarySelector(optSubSub);

                            // The swap test ignores optSubSub, so a change of only the third
                            // selector updates the prediction view through SetTertiarySelector
                            // without remounting it. Unlike the other views, the prediction view
                            // is mounted in ContentGrid rather than ContentPanel.
                            if (optMain != bkpOptMain || optSub != bkpOptSub)
							{
								ContentPanel.Children.Clear();
								ContentGrid.Children.Clear();
                                ContentGrid.Children.Add(predictionView);
							}
						}
						else
						{
							// Fallback for every remaining optSub value under option 4, using only
							// the primary and secondary selectors.
							if(predictionView==null)
							{
                                predictionView = new LeoPrediction();
							}
                            predictionView.SetPackageType(gPackageType);
                            predictionView.AyanamsaValue = this.TemplateWidth;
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
						}
                }
					break;
				// Option 5 configures the prediction view the same way as the two-selector
				// fallback of option 4.
				case 5:
				{
						if(predictionView==null)
						{
                            predictionView = new LeoPrediction();
						}
                        predictionView.SetPackageType(gPackageType);
                        predictionView.AyanamsaValue = this.TemplateWidth;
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
                }
					break;
			}
            // These must be written after the switch, because every case compares against the
            // previous selection. Storing them earlier would suppress every remount.
            bkpOptMain = optMain;
            bkpOptSub = optSub;
            bkpOptSubSub = optSubSub;

            // predictionView may still be null here, because the switch above creates it only
            // for the prediction views. It is tested for null before FromDatabase is read.
            if (predictionView != null && predictionView.FromDatabase == true)
            {
                // predictionView is kept after the user moves to a chart or table, so the
                // FromDatabase flag of the last prediction still decides these buttons whichever
                // view is showing. A database-backed text starts locked: it is read-only and not
                // focusable, editMode is reset to 0 and the button offers "EditON".
                EditButton2.Visibility = Visibility.Visible;
                if (predictionView == null)
                {
                    predictionView = new LeoPrediction();
                }
                predictionView.PredictionTextBox.IsReadOnly = true;
                predictionView.PredictionTextBox.Focusable = false;
                editMode = 0;
                CancelButton.Visibility = Visibility.Collapsed;
                EditButton2.Content = "EditON";                
            }
            else
            {
                // When there is no prediction view, or its text did not come from the database,
                // both edit buttons are hidden.
                EditButton2.Visibility = Visibility.Collapsed;
                CancelButton.Visibility = Visibility.Collapsed;
            }
		}

/// <summary>
/// Variant refresh for the sub-option layout, where optMain values mean something different from
/// RefreshDisplay. Values 0–2 give the planet-degree view with KP data, 3 gives a chart, 4 a dasha
/// table, 5 a prediction view fed by listSubOption, and 6 does nothing.
/// </summary>
private void RefreshDisplayWithSub()
        {
            switch (optMain)
            {
                case 0: case 1: case 2:
                    {
                        if (planetDegreeView == null)
                        {
                            planetDegreeView = new LeoPlanetDegree();
                        }
                        // In this mode the planet-degree view shows KP data and gets no
                        // SetUserInput or DisplayOnlySlectedTableItem call, so both keep whatever
                        // earlier calls left on the shared instance.
                        planetDegreeView.SetLayout(this.TableOn);
                        planetDegreeView.DisplayMode = TableOnOffClick;
                        planetDegreeView.SetLocalPackage(gPackageType);
                        planetDegreeView.SetLocalLanguage(LanguageCode);
                        planetDegreeView.SetLanguageChangeFlag(LanguageChangeFlag);
                        planetDegreeView.PlanetDataWithKP = true;
                        planetDegreeView.SetUserButton(optMain);

                        // Only optMain is compared, since optSub has no effect on this view.
                        if (optMain != bkpOptMain)
                        {
                            ContentGrid.Children.Clear();
                            ContentPanel.Children.Clear();
                            ContentPanel.Children.Add(planetDegreeView);
                        }
                    }
                    break;
                case 3:
                    {
                        {
                            //0-'D1',1-'D2',2-'D3'
                            if (optSub == 0)
                            {
                                // Unlike RefreshDisplay, lChartNo is recomputed on every call from
                                // a fixed table. For example, optSub 1 gives 65 and optSub 2 gives
                                // 64, while any value other than 0, 1 or 2, including a negative
                                // one, falls through to 9.
                                lChartNo = 0;
                            }
                            else if (optSub == 1)
                            {
                                lChartNo = 65;
                            }
                            else if (optSub == 2)
                            {
                                lChartNo = 64;
                            }
                            else
                            { lChartNo = 9; }

                            if (chartView == null)
                            {
                                chartView = new LeoChart();
                            }
                            chartView.SetDesignWidth(this.chartWidth);
                            chartView.SetDesignHeight(this.chartHeight);
                            chartView.SetOriginX(0);
                            chartView.SetOriginY(0);
                            chartView.SetPackageType(gPackageType);
                            if (optMain != bkpOptMain || optSub != bkpOptSub || chartView.GetChartLayout() != ChartType || chartView.GetLanguage() != LanguageCode || chartView.GetColorScheme() != GlobalState.DisplayColorScheme)
                            {
                                chartView.UseAltTheme = false;
                                chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                                chartView.SetLanguage(LanguageCode);
                                chartView.SetChartLayout(ChartType);
                                chartView.SetTransitFlag(LanguageChangeFlag);
                            }
                            // The mapped number is applied on every call, even when the restyling
                            // block above was skipped.
                            chartView.SetChartType(lChartNo);

                            if (optMain != bkpOptMain || optSub != bkpOptSub)
                            {
                                ContentGrid.Children.Clear();
                                ContentPanel.Children.Clear();
                                ContentPanel.Children.Add( chartView);
                            }
                        }
                    }
                    break;
                case 4:
                    {
                        if (lDasha == null)
                        {
                            lDasha = new LeoDashaDisplay();
                        }
                        // The optSub field itself is rewritten, not a local copy. A value of 1
                        // becomes 7, 0 is left as 0, and any other value, including an earlier 7,
                        // passes through unchanged, so calling again keeps 7.
                        if (optSub == 0) { optSub = 0; }
                        else if (optSub == 1) { optSub = 7; }
                        lDasha.setTableFlag = this.TableOn;
                        lDasha.SetLocalPackage = gPackageType;
                        lDasha.SetCalcSetting = settingType;
                        lDasha.SetDashaLevel = this.DashaLevel;
                        lDasha.SetNextSet = this.NextSet;
                        lDasha.SetLocalLanguage = LanguageCode;
                        lDasha.SetLanguageChange = LanguageChangeFlag;
                        lDasha.SetDashaName = optSub;

                        // bkpOptSub was last set from listSubOption (see below), so this test
                        // compares the remapped optSub with the previous call's listSubOption.
                        if (optMain != bkpOptMain || optSub != bkpOptSub)
                        {
                            ContentGrid.Children.Clear();
                            ContentPanel.Children.Clear();
                            ContentPanel.Children.Add(lDasha);
                        }
                    }
                    break;
                case 5:
                    {

                        if (predictionView == null)
                        {
                            predictionView = new LeoPrediction();
                        }
                        // The secondary selector comes from listSubOption rather than optSub, and
                        // the swap test and bkpOptSub use it too.
                        predictionView.SetPackageType(gPackageType);
                        predictionView.AyanamsaValue = this.TemplateWidth;
                        predictionView.SetLanguageCode(LanguageCode);
                        predictionView.SetDisplayMode(LanguageChangeFlag);
                        predictionView.primaryEnabled = false;
                        predictionView.SetPrimarySelector(optMain);
                        predictionView.SetRawValue(CouncilIndex);
                        predictionView.secondaryEnabled = true;
                        predictionView.SetSecondarySelector(listSubOption);

                        if (optMain != bkpOptMain || listSubOption != bkpOptSub)
                        {
                            ContentPanel.Children.Clear();
                            ContentGrid.Children.Clear();
                            ContentGrid.Children.Add( predictionView);
                        }
                    }
                    break;
                // Option 6 matches a case but does nothing, so the current content stays mounted
                // while the backups below still change.
                case 6:
                    break;
            }
            bkpOptMain = optMain;
            // This stores listSubOption, not optSub. The optSub comparisons in this method and in
            // RefreshDisplay therefore test against it on the next call.
            bkpOptSub = listSubOption;
            bkpOptSubSub = optSubSub;

            // The same edit-button rule as in RefreshDisplay, so the FromDatabase flag of the last
            // prediction shown governs the buttons here as well.
            if (predictionView != null && predictionView.FromDatabase == true)
            {
                EditButton2.Visibility = Visibility.Visible;
                if (predictionView == null)
                {
                    predictionView = new LeoPrediction();
                }
                predictionView.PredictionTextBox.IsReadOnly = true;
                predictionView.PredictionTextBox.Focusable = false;
                editMode = 0;
                CancelButton.Visibility = Visibility.Collapsed;
                EditButton2.Content = "EditON";
            }
            else
            {
                EditButton2.Visibility = Visibility.Collapsed;
                CancelButton.Visibility = Visibility.Collapsed;
            }
        }
/// <summary>
/// Builds the view for the printable layout. Its optMain numbering (0–13) is separate from the
/// on-screen methods, and it leaves the edit buttons untouched.
/// </summary>
private void RenderPrintableOutput()
        {
            // The panchang/transit view is created only here and before the switch, because case
            // 12 uses it without its own null check.
            if (panchangTransitView == null)
            {
                panchangTransitView = new PanchangTransit();
            }

            //store existing value temporarily.
            Byte bType = DallaRa.GlobalFunction.OptAyanamsaIndex;
            Char cType = DallaRa.GlobalFunction.OptAyanamsaName;
            DallaRa.GlobalFunction.OptAyanamsaIndex = DallaRa.GlobalFunction.OptAyanamsaIndexForPrinting;
            DallaRa.GlobalFunction.OptAyanamsaName = DallaRa.GlobalFunction.OptAyanamsaNameForPrinting;

            // The planet-degree flag is cleared and the astro data recalculated, so every view
            // built in the switch reads positions computed with the printing ayanamsa.
            DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            astronomy.SetAstroData();
            switch (optMain)
            {
                // Cases 5–8 each show a chart with a fixed chart number: 0, 65, 62 and 9. Only
                // optMain takes part in the restyle and swap tests because optSub is not used.
                case 5:
                    {
                        if (chartView == null)
                        {
                            chartView = new LeoChart();
                        }
                        lChartNo = Convert.ToByte(0);

                        chartView.SetDesignWidth(this.chartWidth);
                        chartView.SetDesignHeight(this.chartHeight);
                        chartView.SetOriginX(0);
                        chartView.SetOriginY(0);
                        chartView.SetPackageType(gPackageType);
                        if (optMain != bkpOptMain || chartView.GetChartLayout() != ChartType || chartView.GetLanguage() != LanguageCode || chartView.GetColorScheme() != GlobalState.DisplayColorScheme)
                        {
                            chartView.UseAltTheme = false;
                            chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                            chartView.SetLanguage(LanguageCode);
                            chartView.SetChartLayout(ChartType);
                            chartView.SetTransitFlag(LanguageChangeFlag);
                        }
                        chartView.SetChartType(lChartNo);

                        if (optMain != bkpOptMain)
                        {
                            ContentGrid.Children.Clear();
                            ContentPanel.Children.Clear();
                            ContentPanel.Children.Add(chartView);
                        }
                    }
                    break;
                case 6:
                    {
                        if (chartView == null)
                        {
                            chartView = new LeoChart();
                        }
                        // The same chart instance as case 5 is reused, so only the chart number
                        // and any settings changed since the last call differ.
                        lChartNo = Convert.ToByte(65);
                        chartView.SetDesignWidth(this.chartWidth);
                        chartView.SetDesignHeight(this.chartHeight);
                        chartView.SetOriginX(0);
                        chartView.SetOriginY(0);
                        chartView.SetPackageType(gPackageType);
                        if (optMain != bkpOptMain || chartView.GetChartLayout() != ChartType || chartView.GetLanguage() != LanguageCode || chartView.GetColorScheme() != GlobalState.DisplayColorScheme)
                        {
                            chartView.UseAltTheme = false;
                            chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                            chartView.SetLanguage(LanguageCode);
                            chartView.SetChartLayout(ChartType);
                            chartView.SetTransitFlag(LanguageChangeFlag);
                        }
                        chartView.SetChartType(lChartNo);

                        if (optMain != bkpOptMain)
                        {
                            ContentGrid.Children.Clear();
                            ContentPanel.Children.Clear();
                            ContentPanel.Children.Add(chartView);
                        }
                    }
                    break;
                case 7:
                    {
                        if (chartView == null)
                        {
                            chartView = new LeoChart();
                        }
                        lChartNo = Convert.ToByte(62);
                        chartView.SetDesignWidth(this.chartWidth);
                        chartView.SetDesignHeight(this.chartHeight);
                        chartView.SetOriginX(0);
                        chartView.SetOriginY(0);
                        chartView.SetPackageType(gPackageType);
                        if (optMain != bkpOptMain || chartView.GetChartLayout() != ChartType || chartView.GetLanguage() != LanguageCode || chartView.GetColorScheme() != GlobalState.DisplayColorScheme)
                        {
                            chartView.UseAltTheme = false;
                            chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                            chartView.SetLanguage(LanguageCode);
                            chartView.SetChartLayout(ChartType);
                            chartView.SetTransitFlag(LanguageChangeFlag);
                        }
                        chartView.SetChartType(lChartNo);

                        if (optMain != bkpOptMain)
                        {
                            ContentGrid.Children.Clear();
                            ContentPanel.Children.Clear();
                            ContentPanel.Children.Add(chartView);
                        }
                    }
                    break;
                case 8:
                    {
                        if (chartView == null)
                        {
                            chartView = new LeoChart();
                        }
                        lChartNo = Convert.ToByte(9);
                        chartView.SetDesignWidth(this.chartWidth);
                        chartView.SetDesignHeight(this.chartHeight);
                        chartView.SetOriginX(0);
                        chartView.SetOriginY(0);
                        chartView.SetPackageType(gPackageType);
                        if (optMain != bkpOptMain || chartView.GetChartLayout() != ChartType || chartView.GetLanguage() != LanguageCode || chartView.GetColorScheme() != GlobalState.DisplayColorScheme)
                        {
                            chartView.UseAltTheme = false;
                            chartView.SetColorScheme(GlobalState.DisplayColorScheme);
                            chartView.SetLanguage(LanguageCode);
                            chartView.SetChartLayout(ChartType);
                            chartView.SetTransitFlag(LanguageChangeFlag);
                        }
                        chartView.SetChartType(lChartNo);

                        if (optMain != bkpOptMain)
                        {
                            ContentGrid.Children.Clear();
                            ContentPanel.Children.Clear();
                            ContentPanel.Children.Add(chartView);
                        }
                    }
                    break;
                // Case 11 configures the dasha table exactly as RefreshDisplay does, with optSub
                // used unmapped as the dasha name.
                case 11:
                    {
                        if (lDasha == null)
                        {
                            lDasha = new LeoDashaDisplay();
                        }
                        lDasha.setTableFlag = this.TableOn;
                        lDasha.SetLocalPackage = gPackageType;
                        lDasha.SetCalcSetting = settingType;
                        lDasha.SetDashaLevel = this.DashaLevel;
                        lDasha.SetNextSet = this.NextSet;
                        lDasha.SetLocalLanguage = LanguageCode;
                        lDasha.SetLanguageChange = LanguageChangeFlag;
                        lDasha.SetDashaName = optSub;

                        if (optMain != bkpOptMain || optSub != bkpOptSub)
                        {
                            ContentGrid.Children.Clear();
                            ContentPanel.Children.Clear();
                            ContentPanel.Children.Add(lDasha);
                        }
                    }
                    break;
                // These options share the planet-degree view with KP data on, keyed only by
                // optMain. SetUserInput is not called, so the selected item left from earlier
                // calls stays on the shared instance.
                case 0: case 1: case 2: case 3: case 4: case 13:
                    {
                        if (planetDegreeView == null)
                        {
                            planetDegreeView = new LeoPlanetDegree();
                        }
                        planetDegreeView.SetLayout(this.TableOn);
                        planetDegreeView.DisplayMode = TableOnOffClick;
                        planetDegreeView.SetLocalPackage(gPackageType);
                        planetDegreeView.SetLocalLanguage(LanguageCode);
                        planetDegreeView.SetLanguageChangeFlag(LanguageChangeFlag);
                        planetDegreeView.PlanetDataWithKP = true;
                        planetDegreeView.SetUserButton(optMain);

                        if (optMain != bkpOptMain)
                        {
                            ContentGrid.Children.Clear();
                            ContentPanel.Children.Clear();
                            ContentPanel.Children.Add(planetDegreeView);
                        }
                    }
                    break;
                // Options 9 and 10 show the planet-degree view without KP data and limited to the
                // item chosen by optSub, so optSub joins the swap test.
                case 9:
                case 10:
                    {
                        if (planetDegreeView == null)
                        {
                            planetDegreeView = new LeoPlanetDegree();
                        }
                        planetDegreeView.SetLayout(this.TableOn);
                        planetDegreeView.DisplayMode = TableOnOffClick;
                        planetDegreeView.SetLocalPackage(gPackageType);
                        planetDegreeView.SetLocalLanguage(LanguageCode);
                        planetDegreeView.SetLanguageChangeFlag(LanguageChangeFlag);
                        planetDegreeView.PlanetDataWithKP = false;
                        planetDegreeView.SetUserButton(optMain);
                        planetDegreeView.DisplayOnlySlectedTableItem = true;
                        planetDegreeView.SetUserInput(optSub);

                        if (optMain != bkpOptMain || optSub != bkpOptSub)
                        {
                            ContentGrid.Children.Clear();
                            ContentPanel.Children.Clear();
                            ContentPanel.Children.Add(planetDegreeView);
                        }
                    }
                    break;
                case 12:
                    {
                        // The panchang view receives the package, language and date, then the
                        // form's CopiedSet passed by reference to three copy calls in the order
                        // astro options, calculations, input variables.
                        panchangTransitView.SetPackageKind(gPackageType);
                        panchangTransitView.SetLanguageCode(LanguageCode);
                        panchangTransitView.SetDateType(this.CurrentDate);
                        panchangTransitView.FirstmAPanchangComps.CopyAstroOptions(ref CopiedSet);
                        panchangTransitView.FirstmAPanchangComps.CopyCalculations(ref CopiedSet);
                        panchangTransitView.FirstmAPanchangComps.CopyInputVars(ref CopiedSet);
                        panchangTransitView.SetDisplayMode(LanguageChangeFlag);
                        // optMain and optSub are passed as chart index and chart type, and
                        // UpdateVisibility runs only after every setter so it sees the full
                        // configuration.
                        panchangTransitView.SetChartIndex(optMain);
                        panchangTransitView.SetChartType(optSub);

                        panchangTransitView.UpdateVisibility();

                        if (optMain != bkpOptMain || optSub != bkpOptSub)
                        {
                            ContentGrid.Children.Clear();
                            ContentPanel.Children.Clear();
                            ContentPanel.Children.Add(panchangTransitView);
                        }
                    }
                    break;
            }
            //Restore AyanamsaSetting, aType
            DallaRa.GlobalFunction.OptAyanamsaIndex = bType;
            DallaRa.GlobalFunction.OptAyanamsaName = cType;

            DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            astronomy.SetAstroData();

            
            // The backups are written only after the restore, and they record this printing
            // selection, so the next on-screen refresh compares against it and normally remounts
            // its view.
            bkpOptMain = optMain;
            bkpOptSub = optSub;
            bkpOptSubSub = optSubSub;
        }
}
}

/*
 * Pushes chart option changes from the global DallaRa.GlobalFunction settings into every open
 * FrmShow hosted in HostGrid and redraws each one. Each redraw is wrapped in the static
 * FrmShow.OuterCall flag, and the print forms, page flags and printing options window are
 * refreshed afterwards. RestoreDefaults copies the default values held in GlobalState back into
 * the global options, clears the calculation flags of every chart set and then reapplies
 * everything through ApplyChartOptions. The rest loads help XPS manuals into the document viewer,
 * asks before saving options to the database, and switches the page setup between portrait and
 * landscape.
 */
using System;
using System.IO;
using System.Windows;
using CityDB;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.Windows.Controls;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Fixedpagelayout.xaml
    /// </summary>
    

    public sealed partial class Fixedpagelayout : Window
    {
       
       // To handle option Chart Style change
        
        public void ApplyChartStyle(int p)
        {
            // acsp is true only while LeoPrinting.SelectedTheme is being assigned. If that
            // assignment leads back into this method, the nested call returns here instead of
            // applying the style a second time.
            if (acsp)
            {
                return;
            }

            DallaRa.GlobalFunction.OptChartStyle = (byte)p;
            acsp = true;

            // The theme number is one above the chart style, so style 0 selects theme 1.
            LeoPrinting.SelectedTheme = (byte)(p+1);

            acsp = false;

            // Only FrmShow children whose gPackageType is above zero are updated. Other children
            // are left alone. Each chart's ChartType is likewise set to the style plus one.
            for (int aa = 0; aa < HostGrid.Children.Count; aa++)
            {
                if (HostGrid.Children[aa].GetType() == typeof(FrmShow))
                {
                    int gt1 = ((FrmShow)HostGrid.Children[aa]).optMain;
                    int gt2 = ((FrmShow)HostGrid.Children[aa]).optSub;
                    int gt3 = ((FrmShow)HostGrid.Children[aa]).optSubSub;
                    byte gtr = ((FrmShow)HostGrid.Children[aa]).gPackageType;

                    // need to call always , not only when chart is open
                    if (gtr > 0)
                    {
                        ((FrmShow)HostGrid.Children[aa]).ChartStyle = DallaRa.GlobalFunction.OptChartStyle;
                        ((FrmShow)HostGrid.Children[aa]).ChartType = (byte)(DallaRa.GlobalFunction.OptChartStyle + 1);
                        // OuterCall is raised only for the duration of CallShow and lowered
                        // straight afterwards, so later CallShow calls made elsewhere do not see
                        // it set.
                        FrmShow.OuterCall = true;
                        ((FrmShow)HostGrid.Children[aa]).CallShow();
                        FrmShow.OuterCall = false;
                    }
                }
            }

            // The print forms and page flags are refreshed after every open chart has been
            // redrawn. Printed pages then use the style that was just applied.
            RefreshPrintForms(1);
            ResetPageFlags();

            // PrintingOptions can be null when that window is not open; the controls are synced last so they
            // reflect the values already applied.
            if (PrintingOptions != null)
            {
                PrintingOptions.SyncControlsToSettings();
            }
        }




        // Reset the calculation flags of every chart set
        void ResetPlanetCalcFlags()
        {
            // Sets are selected by number from 1 up to Count inclusive. Each SelectSet makes that
            // set the CurrentSet whose flags are cleared.
            int gtn = GlobalState.SetCharts.Count;
            for (int ik = 1; ik <= gtn; ik++)
            {
                DallaRa.SetClass gtSet = new DallaRa.SetClass();
                GlobalState.SelectSet(ik);
                gtSet = GlobalState.CurrentSet;
                // Both flags are cleared on every set. RestoreDefaults relies on this before
                // ApplyChartOptions redraws the charts with the restored options.
                gtSet.PlanetDegreeCalcFlag = false;
                gtSet.ForceCalcFlag = false;
            }
        }

        // to handle option changed
        public void ApplyChartOptions()
        {

            // For each open chart, the current global options are copied into the chart's own
            // properties and its LocalActiveSet before CallShow redraws it, so the redraw uses the
            // new values.
            for (int aa = 0; aa < HostGrid.Children.Count; aa++)
            {
                if (HostGrid.Children[aa].GetType() == typeof(FrmShow))
                {
                    int gt1 = ((FrmShow)HostGrid.Children[aa]).optMain;
                    int gt2 = ((FrmShow)HostGrid.Children[aa]).optSub;
                    int gt3 = ((FrmShow)HostGrid.Children[aa]).optSubSub;
                    byte gtr = ((FrmShow)HostGrid.Children[aa]).gPackageType;

                    // need to call always , not only when chart is open
                    if (gtr > 0)
                    {
                        ((FrmShow)HostGrid.Children[aa]).ChartStyle = DallaRa.GlobalFunction.OptChartStyle;
                        ((FrmShow)HostGrid.Children[aa]).ChartType = (byte)(DallaRa.GlobalFunction.OptChartStyle + 1);
                        ((FrmShow)HostGrid.Children[aa]).bkpOptMain = -1;

                        ((FrmShow)HostGrid.Children[aa]).LocalActiveSet.AshtakVargaCalcFlag = false;

                        ((FrmShow)HostGrid.Children[aa]).SetOptAshtakVarga = DallaRa.GlobalFunction.OptAshtakVarga;
                        ((FrmShow)HostGrid.Children[aa]).SetOptAstPaddhatiType = DallaRa.GlobalFunction.OptAstPaddhatiType;
                        ((FrmShow)HostGrid.Children[aa]).SetOptAstPlanetOrder = DallaRa.GlobalFunction.OptAstPlanetOrd;
                        ((FrmShow)HostGrid.Children[aa]).SetOptAstRasiOrder = DallaRa.GlobalFunction.OptAstRasiOrd;
                        ((FrmShow)HostGrid.Children[aa]).SetOptAstHouseAsPer = DallaRa.GlobalFunction.OptAstHouse;
                        ((FrmShow)HostGrid.Children[aa]).LocalActiveSet.OptMatchingStyle = DallaRa.GlobalFunction.OptMatchingStyle;
                        ((FrmShow)HostGrid.Children[aa]).LocalActiveSet.OptVarshphalMethod = DallaRa.GlobalFunction.OptVarshphalMethod;

                        FrmShow.OuterCall = true;
                        ((FrmShow)HostGrid.Children[aa]).CallShow();
                        FrmShow.OuterCall = false;
                    }
                }
            }

            RefreshPrintForms(0);
            ResetPageFlags();
            // Unlike ApplyChartStyle, this path refreshes print forms with 0 and also calls
            // ShowPrintingOptions(0) before syncing the controls.
            ShowPrintingOptions(0);

            if (PrintingOptions != null)
            {
                PrintingOptions.SyncControlsToSettings();
            }
        }


        /// <summary>
        /// Handles the defaults button. If any step throws, the message and the handler name are
        /// shown. Options already assigned before the failure keep their new values.
        /// </summary>
        void RestoreDefaults(object sender, RoutedEventArgs e)
        {
            try
            {
                // General
                DallaRa.GlobalFunction.OptCalculationMode = GlobalState.DisplayFlagSet;


                // 1 Paddhati
                DallaRa.GlobalFunction.OptAyanamsaName = GlobalState.AyanamsaCode;
                DallaRa.GlobalFunction.OptAyanamsaIndex = GlobalState.AyanamsaIndex;
                DallaRa.GlobalFunction.OptAshtakVarga = GlobalState.ShowAshtakVarga;
                DallaRa.GlobalFunction.OptRahu = GlobalState.ShowRahu;
                DallaRa.GlobalFunction.OptUNP = GlobalState.ShowUNP;


                // 2 Chart
                DallaRa.GlobalFunction.OptChartStyle = GlobalState.ChartStyleIndex;
                DallaRa.GlobalFunction.OptAstPaddhatiType = GlobalState.PaddhatiType;

                //3 kundali matching
                DallaRa.GlobalFunction.OptMatchingStyle = GlobalState.MatchingStyleIndex;

                // 4. Varshphal
                DallaRa.GlobalFunction.OptVarshphalMethod = GlobalState.VarshphalMethodIndex;

                // 5. Ashtak Varga
                DallaRa.GlobalFunction.OptAstPlanetOrd = GlobalState.AstPlanetOrder;
                DallaRa.GlobalFunction.OptAstRasiOrd = GlobalState.AstRasiOrder;
                DallaRa.GlobalFunction.OptAstHouse = GlobalState.AstHouseOrder;

                // 6. Calendar, combustion and Ashtottari
                DallaRa.GlobalFunction.OptCalanderMode = GlobalState.CalendarModeIndex;
                DallaRa.GlobalFunction.OptCombustionMode = GlobalState.CombustionModeIndex;
                DallaRa.GlobalFunction.OptAshtottariMode = GlobalState.AshtottariModeIndex;

                // The order matters here: the option state is loaded from the restored globals,
                // then every set's calculation flags are cleared, and only then are the charts
                // redrawn with the new options.
                LoadOptionsState();
                ResetPlanetCalcFlags();
                ApplyChartOptions();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "cmdDefaults_Click()");
            }
        }


        
        private void LoadHelpDocument(int xx)
        {
            Exception ex;
            // Manuals are read from a Help\Manuals folder under the install folder.
            string gg = Path.Combine(GlobalState.InstallFolder, "Help", "Manuals");
            try
            {
                // Values 0 to 4 each pick one manual. Any other value leaves the viewer's current
                // document unchanged.
                switch (xx)
                {
                    case 0: // Hindi Hand book
                        documentViewer.Document = new XpsDocument(Path.Combine(gg, "LeoStarHindi.xps"), FileAccess.Read).GetFixedDocumentSequence();
                        break;
                    case 1: // English Hand book
                        documentViewer.Document = new XpsDocument(Path.Combine(gg, "LeoStarEnglish.xps"), FileAccess.Read).GetFixedDocumentSequence();
                        break;
                    case 2: // Release Notes
                        documentViewer.Document = new XpsDocument(Path.Combine(gg, "ReleaseNotes.xps"), FileAccess.Read).GetFixedDocumentSequence();
                        break;
                    case 3: // Language Translator
                        documentViewer.Document = new XpsDocument(Path.Combine(gg, "LanguageTranslator.xps"), FileAccess.Read).GetFixedDocumentSequence();
                        break;
                    case 4: //Varshphal
                        documentViewer.Document = new XpsDocument(Path.Combine(gg, "Forecast.xps"), FileAccess.Read).GetFixedDocumentSequence();
                        break;
                }
            }
            catch (Exception tth)
            {
                // A missing or unreadable file throws while the XpsDocument is opened. The error
                // is shown and the viewer keeps its previous document.
                ex = tth;
                MessageBox.Show(ex.Message);
            }
}



        #region "Document Tabs"

        
        
        // Save Options Button
        void ConfirmSaveOptions(object sender, RoutedEventArgs e)
        {
            // The options are written to the database only when the user answers Yes.
            if (MessageBox.Show("Save Options?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                GlobalState.SaveAstroOptionsToDatabase();
            }
        }
        #endregion


        #region "Default Option"
        public void SetPortraitLayout()
        {
            // Both orientation methods put PageHostGrid at z-index 0, load the named page setup,
            // and then rebuild the page layout from it.
            Panel.SetZIndex(PageHostGrid, 0);
            IsLandscape = true;
            LoadPageSetup("Portrait");
            BuildPageLayout();
        }

        private void OnLandscapeSelected(object sender, RoutedEventArgs e)
        {
            Panel.SetZIndex(PageHostGrid, 0);
            IsLandscape = true;
            LoadPageSetup("Landscape");
            BuildPageLayout();
        }
        #endregion


    }
}

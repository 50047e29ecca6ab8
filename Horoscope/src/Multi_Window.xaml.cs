/*
 * Shows master-data editors one at a time inside the window's contentGrid and keeps the shown
 * editor in step with the window's language and colours. The Show handlers clear contentGrid and
 * add a single view. ApplyCurrentMasterColor and ApplyCurrentMasterLanguage rely on that: they
 * look only at the child at index 0 and refresh it by exact type. LoadLanguageStrings splits
 * resource strings with GlobalState.ExpandTemplateSegments to fill the package, language and
 * option arrays and to relabel ribbon and menu controls. The template methods read template names
 * from usertemplate in LeoMaster for the current packageType, fill the combos while
 * isLoadingTemplates is set, copy a picked template into the package's own layout, and save
 * through a routine chosen by package (14, 17 or any other).
 */
using System;
using System.Collections;
using System.Data;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Net.Mime;
using Microsoft.Win32;
using CityDB;
using System.Drawing.Printing;
using DallaRa;
using System.Text;
using System.Diagnostics.Eventing.Reader;
using System.Resources;


// Page_Master is the page-size master Page_Setup (its LoadPageMasterColors and MastersChangeLanguage).
using Page_Master = Horoscope.Page_Setup;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Fixedpagelayout.xaml
    /// </summary>
    public sealed partial class Fixedpagelayout : Window
    {
        /// <summary>
        /// Puts a Horary_Master in contentGrid, replacing whatever view was there, unless a
        /// Horary_Master is already the first child.
        /// </summary>
        private void ShowHoraryMaster(object sender, RoutedEventArgs e)
        {
            // The check compares exact runtime types, so a subclass of Horary_Master would not
            // match. When the view is already shown the handler returns, so repeated clicks keep
            // the existing instance and its edits instead of building a new one.
            if (this.contentGrid.Children.Count > 0)
                if (this.contentGrid.Children[0].GetType() == typeof(Horary_Master))
                    return;
            // Clearing all children keeps contentGrid down to one view at index 0.
            // ApplyCurrentMasterColor and ApplyCurrentMasterLanguage look only at that index.
            this.contentGrid.Children.Clear();
            // The new control takes the window's current LanguageCode at construction, so it
            // starts in the same language as the rest of the window.
            Horary_Master dbc = new Horary_Master() { LanguageCode = LanguageCode, SetDisplayCancelFlag = true };
            // LoadData runs with true here and with false when the language changes. The data is
            // loaded before the control joins the visual tree.
            dbc.LoadData(true);
            this.contentGrid.Children.Add((UIElement)dbc);
        }//End of private void ShowHoraryMaster
        /// <summary>
        /// Shows the DataSyncronization view in contentGrid. It uses the same first-child type
        /// check as the other Show handlers, so a second click while the view is shown does
        /// nothing.
        /// </summary>
        private void ShowDataSyncView(object sender, RoutedEventArgs e)
        {
            if (this.contentGrid.Children.Count > 0)
                if (this.contentGrid.Children[0].GetType() == typeof(DataSyncronization))
                    return;
            // Clearing and adding the view happen inside a DisposableScope. The using block
            // disposes the scope when the block exits, including when the DataSyncronization
            // constructor throws.
            using (DisposableScope cWaitCursor = new DisposableScope())
            {
                this.contentGrid.Children.Clear();
                this.contentGrid.Children.Add((UIElement)new DataSyncronization());
            }
        }//End of private void ShowDataSyncView
        /// <summary>
        /// Shows a MassOfPlanets view in contentGrid unless one is already the first child. Only
        /// LanguageCode is passed in. No load call is made here, unlike the Horary_Master path.
        /// </summary>
        private void ShowMassOfPlanetsView(object sender, RoutedEventArgs e)
        {
            if (this.contentGrid.Children.Count > 0)
                if (this.contentGrid.Children[0].GetType() == typeof(MassOfPlanets))
                    return;
            this.contentGrid.Children.Clear();
                // ApplyCurrentMasterLanguage has no MassOfPlanets branch, so this view keeps the
                // language it was created with until it is replaced. ApplyCurrentMasterColor does
                // recolour it.
                MassOfPlanets massOfPlanets = new MassOfPlanets {LanguageCode = LanguageCode};
            this.contentGrid.Children.Add((UIElement)massOfPlanets);
        }//End of private void ShowMassOfPlanetsView
        /// <summary>
        /// Resets the layout only by rebuilding the ayanamsa menus through PopulateAyanamsaMenus.
        /// No other state of the window is touched.
        /// </summary>
        protected internal void ResetPageLayout()
        {
            this.PopulateAyanamsaMenus();
        }
        //End of ResetPageLayout
        private void ApplyCurrentMasterColor()
        {
            // With an empty contentGrid nothing happens. Otherwise the first child's exact type
            // picks a single colour method, and each branch returns after calling it. A view whose
            // type is not listed, or a subclass of a listed type, gets no colour refresh.
            // Page_Master here is the Page_Setup alias declared above, so it matches Page_Setup
            // instances.
            if (contentGrid.Children.Count > 0)
            {
                if (contentGrid.Children[0].GetType() == typeof(Astrologer_Master))
                {
                    Astrologer_Master objControl = (Astrologer_Master)contentGrid.Children[0];
                    objControl.SetAstroMasterColor();
                    return;
                }
                if (contentGrid.Children[0].GetType() == typeof(Ayanamsa_Master))
                {
                    Ayanamsa_Master objControl = (Ayanamsa_Master)contentGrid.Children[0];
                    objControl.ApplyColors();
                    return;
                }
                if (contentGrid.Children[0].GetType() == typeof(Ganesh_Master))
                {
                    Ganesh_Master objControl = (Ganesh_Master)contentGrid.Children[0];
                    objControl.ApplyBrushes();
                    return;
                }
                if (contentGrid.Children[0].GetType() == typeof(Font_Master))
                {
                    Font_Master objControl = (Font_Master)contentGrid.Children[0];
                    objControl.ApplyColors();
                    return;
                }
                if (contentGrid.Children[0].GetType() == typeof(MassOfPlanets))
                {
                    MassOfPlanets objControl = (MassOfPlanets)contentGrid.Children[0];
                    objControl.SetControlsColor();
                    return;
                }
                if (contentGrid.Children[0].GetType() == typeof(Colour_Master))
                {
                    Colour_Master objControl = (Colour_Master)contentGrid.Children[0];
                    objControl.SetColourMasterColor();
                    return;
                }
                if (contentGrid.Children[0].GetType() == typeof(ChartStyleMaster))
                {
                    ChartStyleMaster objControl = (ChartStyleMaster)contentGrid.Children[0];
                    objControl.SetControlsColor();
                    return;
                }
                if (contentGrid.Children[0].GetType() == typeof(Page_Binding))
                {
                    Page_Binding objControl = (Page_Binding)contentGrid.Children[0];
                    objControl.ApplyTheme();
                    return;
                }
                if (contentGrid.Children[0].GetType() == typeof(PageDesign_SetUpMaster))
                {
                    PageDesign_SetUpMaster objControl = (PageDesign_SetUpMaster)contentGrid.Children[0];
                    objControl.SetDesignSetupFormLabelsColors();
                    return;
                }
                if (contentGrid.Children[0].GetType() == typeof(Page_Master))
                {
                    Page_Master objControl = (Page_Master)contentGrid.Children[0];
                    objControl.LoadPageMasterColors();
                    return;
                }
                if (contentGrid.Children[0].GetType() == typeof(Model_Master))
                {
                    Model_Master objControl = (Model_Master)contentGrid.Children[0];
                    objControl.ApplyColors();
                    return;
                }
                if (contentGrid.Children[0].GetType() == typeof(Horary_Master))
                {
                    Horary_Master objControl = (Horary_Master)contentGrid.Children[0];
                    objControl.SetHoraryMasterColor();
                    return;
                }
                if (contentGrid.Children[0].GetType() == typeof(Muhurta_Master))
                {
                    Muhurta_Master objControl = (Muhurta_Master)contentGrid.Children[0];
                    objControl.SetMuhurtaMasterColor();
                    return;
                }
                if (contentGrid.Children[0].GetType() == typeof(Transit_Master))
                {
                    Transit_Master objControl = (Transit_Master)contentGrid.Children[0];
                    objControl.ApplyTheme();
                    return;
                }
                if (contentGrid.Children[0].GetType() == typeof(Festival_Master))
                {
                    Festival_Master objControl = (Festival_Master)contentGrid.Children[0];
                    objControl.SetControlsColor();
                    return;
                }
                if (contentGrid.Children[0].GetType() == typeof(TCorrection))
                {
                    TCorrection objControl = (TCorrection)contentGrid.Children[0];
                    objControl.SetColor();
                    return;
                }
            }
        }
        /// <summary>
        /// Moves the first child of contentGrid to the window's current LanguageCode. Only
        /// Astrologer_Master, Ayanamsa_Master, Ganesh_Master, Font_Master, Colour_Master,
        /// Page_Binding, Page_Setup, Model_Master, Horary_Master and Muhurta_Master have branches.
        /// Any other view, such as MassOfPlanets or TCorrection, and an empty grid, are left
        /// unchanged.
        /// </summary>
        private void ApplyCurrentMasterLanguage()
        {
            if (contentGrid.Children.Count > 0)
            {
                // In every branch the control's LanguageCode is assigned before its refresh method
                // is called, so the refresh runs on a control that already holds the window's
                // code. Each branch returns after its own type is handled.
                if (contentGrid.Children[0].GetType() == typeof(Astrologer_Master))
                {
                    Astrologer_Master objControl = (Astrologer_Master)contentGrid.Children[0];
                    objControl.LanguageCode = LanguageCode;
                    objControl.ChangeLanguage();
                    // Astrologer_Master needs two steps: ChangeLanguage, then
                    // ControlFillingFunctions. Both run in that order after the code is set.
                    objControl.ControlFillingFunctions();
                    return;
                }
                if (contentGrid.Children[0].GetType() == typeof(Ayanamsa_Master))
                {
                    Ayanamsa_Master objControl = (Ayanamsa_Master)contentGrid.Children[0];
                    objControl.LanguageCode = LanguageCode;
                    objControl.ApplyLanguage();
                    return;
                }
                if (contentGrid.Children[0].GetType() == typeof(Ganesh_Master))
                {
                    Ganesh_Master objControl = (Ganesh_Master)contentGrid.Children[0];
                    objControl.LanguageCode = LanguageCode;
                    objControl.LoadResources();
                    return;
                }
                if (contentGrid.Children[0].GetType() == typeof(Font_Master))
                {
                    Font_Master objControl = (Font_Master)contentGrid.Children[0];
                    objControl.LanguageCode = LanguageCode;
                    // Font_Master reinitialises its resources before it reloads its font lists, so
                    // the lists are rebuilt after the resources for the new code are in place.
                    objControl.InitializeResources();
                    objControl.LoadFontLists();
                    return;
                }
                if (contentGrid.Children[0].GetType() == typeof(Colour_Master))
                {
                    Colour_Master objControl = (Colour_Master)contentGrid.Children[0];
                    objControl.LanguageCode = LanguageCode;
                    objControl.ChangeLanguage();
                    return;
                }
                if (contentGrid.Children[0].GetType() == typeof(Page_Binding))
                {
                    Page_Binding objControl = (Page_Binding)contentGrid.Children[0];
                    objControl.LanguageCode = LanguageCode;
                    objControl.ApplyLanguage();
                    return;
                }
                if (contentGrid.Children[0].GetType() == typeof(Page_Master))
                {
                    Page_Master objControl = (Page_Master)contentGrid.Children[0];
                    objControl.LanguageCode = LanguageCode;
                    // Page_Setup, through the Page_Master alias, is refreshed with
                    // MastersChangeLanguage(false).
                    objControl.MastersChangeLanguage(false);
                    return;
                }
                if (contentGrid.Children[0].GetType() == typeof(Model_Master))
                {
                    Model_Master objControl = (Model_Master)contentGrid.Children[0];
                    objControl.LanguageCode = LanguageCode;
                    objControl.ApplyLanguage();
                    return;
                }
                if (contentGrid.Children[0].GetType() == typeof(Horary_Master))
                {
                    Horary_Master objControl = (Horary_Master)contentGrid.Children[0];
                    objControl.LanguageCode = LanguageCode;
                    // Horary_Master is refreshed by calling LoadData again, this time with false,
                    // where ShowHoraryMaster passes true.
                    objControl.LoadData(false);
                    return;
                }
                if (contentGrid.Children[0].GetType() == typeof(Muhurta_Master))
                {
                    Muhurta_Master objControl = (Muhurta_Master)contentGrid.Children[0];
                    objControl.LanguageCode = LanguageCode;
                    objControl.ChangeLanguage();
                    return;
                }
            }
        }
        /// <summary>
        /// Fills the window's string arrays and control captions from resourceManager. Each
        /// resource string is turned into a string array by GlobalState.ExpandTemplateSegments and
        /// then read by fixed position, so every index used below must exist in that resource's
        /// segments or the method throws IndexOutOfRangeException. resourceManager is passed by ref
        /// on each call.
        /// </summary>
        public void LoadLanguageStrings()
        {
            string[] PackageStr = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBPackageTypeNm"), ref resourceManager);
            // PackageNames has one entry per installed package code, in the same order as
            // GlobalState.InstalledPackageTypes. Leading whitespace is trimmed from each name.
            PackageNames = new string[GlobalState.InstalledPackageTypes.Length];
            for (int i = 0; i < GlobalState.InstalledPackageTypes.Length; i++)
            {
                // The codes in InstalledPackageTypes are 1-based, so code 3 reads PackageStr[2].
                // Every code must be between 1 and PackageStr.Length.
                PackageNames[i] = PackageStr[GlobalState.InstalledPackageTypes[i] - 1].TrimStart();
            }
            // PackageNames1 leaves out codes 11, 14 and 16. packageid leaves out only code 11, so
            // the two do not line up by index. For example, codes {3, 11, 14} give PackageNames1 =
            // [PackageStr[2]] and packageid = [3, 14, 0].
            PackageNames1 = new System.Collections.ArrayList();
            packageid = new byte[GlobalState.InstalledPackageTypes.Length];

            // m counts the codes copied into packageid. packageid has InstalledPackageTypes.Length
            // slots, so any slots past m stay 0.
            int m = 0;

            for (int i = 0; i < GlobalState.InstalledPackageTypes.Length; i++)
            {

                // Code 11 adds nothing to PackageNames1 or packageid and does not advance m.
                if (GlobalState.InstalledPackageTypes[i] != 11)
                {
                    // Codes 14 and 16 are left out of the name list, but the packageid assignment
                    // after this block still records them.
                    if (GlobalState.InstalledPackageTypes[i] != 14 && GlobalState.InstalledPackageTypes[i] != 16)
                    {
                        PackageNames1.Add(PackageStr[GlobalState.InstalledPackageTypes[i] - 1].TrimStart());

                    }
                    packageid[m] = GlobalState.InstalledPackageTypes[i];
                    m++;
                }
            }
            // InstalledLanguageNameIndexes are used as 0-based indexes into LangNames, unlike the 1-based
            // package codes above.
            string[] LangNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("LanguageStr"), ref resourceManager);
            LanguageNames = new string[GlobalState.InstalledLanguageNameIndexes.Length];

            // Example: InstalledLanguageNameIndexes {0, 2} give LanguageNames = [LangNames[0],
            // LangNames[2]], with leading whitespace trimmed.
            for (int index = 0; index < GlobalState.InstalledLanguageNameIndexes.Length; ++index)
                LanguageNames[index] = LangNames[(int)GlobalState.InstalledLanguageNameIndexes[index]].TrimStart();
            // These arrays are kept whole in fields, so other code can index into them later. Each
            // one is rebuilt from its own resource key every time this method runs.
            LabelTypes = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBChartLabelNm"), ref resourceManager);
            OptionsLLStr = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroOptConstantStr"), ref resourceManager);
            AstroControlPlanets = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroPlanetNm"), ref resourceManager);
            AstroControlPlanets3LeoGuj = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroPlanetNm3LeoGuj1"), ref resourceManager);
            AstroControlPlanets3 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroPlanetNm3"), ref resourceManager);
            astmpcls1 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroChartStyleNm"), ref resourceManager);
            MatchingBIrthChartStyle = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroMatchingStyleNm"), ref resourceManager);
            AstroUranusNeptunePluto = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroUNPVisibleNm"), ref resourceManager);
            RahuKetu = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroRahuNm"), ref resourceManager);
            ChartStyleStr = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroVarshPhalMethodNm"), ref resourceManager);
            AstroDisplayStr = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroDisplay"), ref resourceManager);
            AstroCombustOptn = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroCombustOption"), ref resourceManager);
            AstroAshtottariAd = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroAshtottariOption"), ref resourceManager);
            AstroCalTypeNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroCalendarTypeNm"), ref resourceManager);
            // Several controls share one resource segment. Here MiStripBtn and MiNorth_Info both
            // show ModalMasterStr[1], and the GlobalHomeStr lines that follow do the same.
            MiStripBtn.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("ModalMasterStr"), ref resourceManager)[1];
            MiNorth_Info.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("ModalMasterStr"), ref resourceManager)[1];
            MiAstoStripBtn.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHomeStr"), ref resourceManager)[1];
            MiSouth_Info.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHomeStr"), ref resourceManager)[1];
            MMRibBarBtnCul.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHomeStr"), ref resourceManager)[1];
            MMRibBtnSthiti.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHomeStr"), ref resourceManager)[1];
            // Each of these lines re-expands its resource string, so the same key can be split
            // many times in one pass. The segment number is the only thing that picks the caption.
            MMRibBtnStyle.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHeaders"), ref resourceManager)[14];
            RiBtnLanguage.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("FMLang"), ref resourceManager)[0];
            RiBtnDesignSetUp.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalDesignStr"), ref resourceManager)[16];
            RiBtnBinding.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalDesignStr"), ref resourceManager)[17];
            AstrologersBtn.Label = GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalDesignStr"), ref resourceManager)[18];
            RiBtnAyanamsa.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHomeStr"), ref resourceManager)[7];
            RiBtnSaveChange.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHomeStr"), ref resourceManager)[7];
            MiAyanamsa.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHomeStr"), ref resourceManager)[5].Trim();
            MiGanesh.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHomeStr"), ref resourceManager)[6];
            MbBtnGanesh.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHeaders"), ref resourceManager)[9];
            MbBtnSettings.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHeaders"), ref resourceManager)[13];
            ChartTab.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHeaders"), ref resourceManager)[12];
            // MbBtnProduct gets a caption only when package code 17 is installed. PackageStr[16]
            // follows the same 1-based mapping as the package loop above: 17 - 1 = 16. Without
            // code 17 the header keeps whatever it had before.
            for (int index = 0; index < GlobalState.InstalledPackageTypes.Length; ++index)
            {
                if (GlobalState.InstalledPackageTypes[index] == (byte)17)
                    MbBtnProduct.Header = (Object)PackageStr[16];
            }
            MiClearCache.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHomeStr"), ref resourceManager)[9];
            MbBtnLog.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHomeStr"), ref resourceManager)[9];
            MbBtnStrip.Label = GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHomeStr"), ref resourceManager)[11];
            MbBtnCityDash.Label = GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHomeStr"), ref resourceManager)[12];
            MiCityDash.Label = GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHomeStr"), ref resourceManager)[12];
            MiLog.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHomeStr"), ref resourceManager)[13];
            homeRibbonTab.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHeaders"), ref resourceManager)[0];
            MbBtnSample.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHeaders"), ref resourceManager)[2];
            MbBtnCustomize.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalDesignStr"), ref resourceManager)[5];
            RiBtnNew.Label = GlobalState.ExpandTemplateSegments(resourceManager.GetString("New"), ref resourceManager)[0];
            RiBtnRename.Label = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Rename"), ref resourceManager)[0];
            RiBtnSave.Label = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Save"), ref resourceManager)[0];
            RiBtnDelete.Label = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Delete"), ref resourceManager)[0];
            RiBtnContacts.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("FMLang"), ref resourceManager)[0];
            RiBtnHelp.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHeaders"), ref resourceManager)[5];
            // RiBtnHome reads from the resource manager returned for "Hindi", not from
            // resourceManager. Its label therefore does not follow LanguageCode.
            ResourceManager ResMng1 = GlobalState.GetLanguageResourceManager("Hindi");
            RiBtnHome.Label = GlobalState.ExpandTemplateSegments(ResMng1.GetString("GlobalHeaders"), ref ResMng1)[5];
            RiBtnAdd.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("Add"), ref resourceManager)[0];
            MbBtnMasters.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHeaders"), ref resourceManager)[4];
            RiBtnOptionLeoStarPro.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHeaders"), ref resourceManager)[1];
            MbBtnCalculation.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalOptionStr"), ref resourceManager)[2];
            RiBtnLoadSavedData.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalOptionStr"), ref resourceManager)[2];
            LoadSaveBtn.Label = GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalOptionStr"), ref resourceManager)[0];
            SingleChartBtn.Label = GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalOptionStr"), ref resourceManager)[1];
            RiBtnDasa.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("DasaOptNm"), ref resourceManager)[3];
            RiBtnCalculat.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalOptionStr"), ref resourceManager)[6];
            MiCalculation.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("Calc"), ref resourceManager)[0];
            MiChartStyle.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("ChartMasterStr"), ref resourceManager)[3];
            // MiChartColor gets the fixed text "Style" instead of a resource segment, so it reads
            // the same in every language.
            MiChartColor.Header = "Style";
            MiMuuratNature.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("MuhuratNature"), ref resourceManager)[6];
            MiFontStyle.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroOptStringsNm"), ref resourceManager)[7];
            MiExecuteHistory.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroOptStringsNm"), ref resourceManager)[5];
            MiDrawSchool.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroOptStringsNm"), ref resourceManager)[2];
            MiAyanamsaSpica.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroOptStringsNm"), ref resourceManager)[3];
            MiNakshtraCircle.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroOptStringsNm"), ref resourceManager)[6];
            RiBtnLeoProduct.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBPackageTypeNm"), ref resourceManager)[4];
            RiBtnSettings.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalOptionStr"), ref resourceManager)[5];
            MiDatabasePath.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroOptStringsNm"), ref resourceManager)[0];
            MiDatabaseFldPath.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroOptStringsNm"), ref resourceManager)[0];
            RibBtnSettingDewArun.Label = GlobalState.ExpandTemplateSegments(resourceManager.GetString("ControlStr"), ref resourceManager)[1];
            MiZoom.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroOptStringsNm"), ref resourceManager)[4];
            MaBtnVarsh.Content = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalOptionStr"), ref resourceManager)[6];
            MiAvakhadaNatureStr.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroOptStringsNm"), ref resourceManager)[12];
            RiBtnHelp3.Label = GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalOptionStr"), ref resourceManager)[1];
            HomeTab.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHeaders"), ref resourceManager)[5];
            MiDatabaseTab.Header = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHeaders"), ref resourceManager)[11];
            RiBtnHelp1.Content = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHeaders"), ref resourceManager)[6];
            MiLanguageLabel.Content = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("FMLang"), ref resourceManager)[0];
            MiContactsLabel.Content = (Object)GlobalState.ExpandTemplateSegments(resourceManager.GetString("FMLang"), ref resourceManager)[0];
            // From here the method expands each resource string once into a local array and then
            // assigns captions by index from those locals.
            string[] MiStripBtns = GlobalState.ExpandTemplateSegments(resourceManager.GetString("ModalMasterStr"), ref resourceManager);
            string[] resControlsNm = GlobalState.ExpandTemplateSegments(resourceManager.GetString("ResControlsNm"), ref resourceManager);
            string[] MMRibBarBtnCuls = GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHomeStr"), ref resourceManager);
            string[] sexNm = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroSexNm"), ref resourceManager);
            string[] Str2 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBMastersNm"), ref resourceManager);
            string[] Str1 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("MuhuratSet"), ref resourceManager);
            string[] mastersStr = GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalMasterStr"), ref resourceManager);
            string[] Str = GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHeaders"), ref resourceManager);
            string[] astmpcls = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstrologerMasterStr"), ref resourceManager);
            string[] Str4 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("GaneshMasterStr"), ref resourceManager);
            string[] str1 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("ChartMasterStr"), ref resourceManager);
            string[] Str5 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("PrinterMasterStr"), ref resourceManager);
            string[] Str6 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("PageMasterStr"), ref resourceManager);
            string[] Str7 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("PageSetupStr"), ref resourceManager);
            string[] Str8 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("HoraryControlsStrings"), ref resourceManager);
            string[] Str9 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("MuhuratMaster"), ref resourceManager);
            string[] str2 = GlobalState.ExpandTemplateSegments(resourceManager.GetString("MuTransitStr"), ref resourceManager);
            // The masters ribbon takes its group headers and button labels from fixed positions.
            // For example, mastersStr[8] labels both MaMuhuratMasterListsTemp and MaBtnTemplates,
            // and mastersStr[9] labels both MaLPrinterBtn and MaBtnPrint.
            MaVoAstroMaster.Header = (Object)Str[3];
            MaVoAstroMasterStr.Header = (Object)mastersStr[0];
            MaVoAstroMasterGaneshMaster.Label = Str4[0];
            MaVoChartMasterBtn.Label = str1[0];
            MaVoAstrologerMasterBtn.Label = astmpcls[0];
            MaVoAstroMasterHora.Label = Str2[3];  
            MaVoAstroMasterMuhurta.Label = Str2[2];
            MaBtnTranist.Label = mastersStr[5];
            MaBtnVarsh.Label = mastersStr[4];
            MaVoChartMasterStr.Header = (Object)mastersStr[1];
            MaVoChartMasterLagnaDasaBtn.Label = Str2[0];
            MaVoChartMasterMahaDasaBtn.Label = Str2[1];
            MaBtnBodies.Label = mastersStr[6];
            MaVoNarayanBalaBtn.Header = (Object)mastersStr[2];
            MaVoAplyaMethodBtn.Header = (Object)mastersStr[3];
            MaBtnControls.Label = mastersStr[7];
            MaMuhuratMasterListsTemp.Header = (Object)mastersStr[8];
            MaBtnTemplates.Label = mastersStr[8];
            MaLPrinterBtn.Header = (Object)mastersStr[9];
            MaBtnPrint.Label = mastersStr[9];
            MaVoPageMasterBasicPageBtn.Label = Str6[0];
            MaVoPageMasterPageSetUpBtn.Label = Str7[0];
            MaVoPageMasterModelText.Label = MiStripBtns[0];
            MaVoHoraryCntrlSwitchBtn.Label = Str8[0];
            MaVofontMasterBtn.Label = Str9[0];
            MaVoTransitFont.Label = str2[0];
            // These captions use this.resourceManager explicitly. It is the same field the earlier
            // calls use, and it is still passed by ref.
            MaBtnDesktopLock.Content = (Object)GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("GlobalDesignStr"), ref this.resourceManager)[6];
            MaBtnMobileLock.Content = (Object)GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("GlobalDesignStr"), ref this.resourceManager)[7];  
            RiBtnDesignSetUP.Label = GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("GlobalDesignStr"), ref this.resourceManager)[9];
            MOCC_Momentum_Temp1.Label = GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("GlobalDesignStr"), ref this.resourceManager)[9];
            RiBtnAddDsetToLibrary.Label = GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("GlobalDesignStr"), ref this.resourceManager)[10];
            MOCC_Momentum_Temp.Label = GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("GlobalDesignStr"), ref this.resourceManager)[10];
            LockDruatInterval.Label = GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("GlobalDesignStr"), ref this.resourceManager)[11];
            LockDruatInterval1.Label = GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("GlobalDesignStr"), ref this.resourceManager)[11];
            MaBtnPageSetup.Label = GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("GlobalDesignStr"), ref this.resourceManager)[12];
            MaBtnPrnPageSetup.Label = GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("GlobalDesignStr"), ref this.resourceManager)[12];
            RiBtnAdd.Header = (Object)GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("GlobalDesignStr"), ref this.resourceManager)[8];
string[] str3 = GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("PrnPrintPageNm"), ref this.resourceManager);
// RiBtnOption takes the first TimeToolStr segment.
RiBtnOption.Label = GlobalState.ExpandTemplateSegments(this.resourceManager.GetString("TimeToolStr"), ref this.resourceManager)[0];
        }
        //End of LoadLanguageStrings
        private void LoadTemplateNames()
        {
            // Lists the distinct template names for the current packageType whose DisplayFlag is
            // at least GlobalState.MinDisplayFlag, in name order. Both values are numbers joined
            // straight into the SQL text.
            string query = "select distinct templatename from usertemplate where package=" + packageType + " and DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by templatename";
            // The query goes to the LeoMaster database through DBModule.GetDataTable.
            DataTable templates = DBModule.GetDataTable(query, "LeoMaster", true);
            // Setting isLoadingTemplates before the combos are cleared and refilled makes
            // OnTemplateSelectionChanged return at once for any selection change raised during the
            // rebuild.
            isLoadingTemplates = true;
            TemplateCombo.Items.Clear();
            StyleCombo.Items.Clear();
            for (int i = 0; i < templates.Rows.Count; i++)
            {
                TemplateCombo.Items.Add(templates.Rows[i][0]);
                StyleCombo.Items.Add(templates.Rows[i][0]);
            }
            // When no templates exist, both combos are left empty with no selection, and
            // NameTextBox and StyleText keep their previous text. Otherwise the first name is
            // selected in both combos and copied into both text boxes.
            if (templates.Rows.Count > 0)
            {
                TemplateCombo.SelectedIndex = 0;
                StyleCombo.SelectedIndex = 0;
                NameTextBox.Text = TemplateCombo.SelectedItem.ToString();
                StyleText.Text = StyleCombo.SelectedItem.ToString();
            }
            // The flag is cleared only after the selections are set, so the initial pick does not
            // trigger the selection handler's work.
            isLoadingTemplates = false;
        }
        //End of LoadTemplateNames
        private void LoadTemplatesForSelection(int selectedIndex)
        {
            // Rebuilds TemplateListCombo and selects the row at selectedIndex. When rows exist,
            // selectedIndex must be between 0 and the row count minus one. With -1, SelectedItem
            // would be null and the ToString call below would throw.
            string query;
            // Package 14 also filters by research_type, taken from the text of FontComboBox's
            // selected item with single quotes doubled so the value stays one SQL literal.
            // FontComboBox must have a selection here, or the ToString call throws.
            if (packageType == 14)
                query = "select distinct templatename from usertemplate where package=" + packageType + " and research_type='" + FontComboBox.SelectedItem.ToString().Replace("'", "''") + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by TemplateName";
            else
                query = "select distinct templatename from usertemplate where package=" + packageType + "  and DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by templatename";
            // Other packages use the same name query as LoadTemplateNames. The ordering column is
            // written TemplateName in one query and templatename in the other, and the spelling
            // differs only in case.
            DataTable templates = DBModule.GetDataTable(query, "LeoMaster", true);
            isLoadingTemplates = true;
            TemplateListCombo.Items.Clear();
            for (int i = 0; i < templates.Rows.Count; i++)
            {
                TemplateListCombo.Items.Add(templates.Rows[i][0]);
            }
            // With an empty result TemplateListCombo stays empty and TemplateListText keeps its
            // old text.
            if (templates.Rows.Count > 0)
            {
                TemplateListCombo.SelectedIndex = selectedIndex;
                TemplateListText.Text = TemplateListCombo.SelectedItem.ToString();
            }
            // The guard covers only the rebuild and the initial selection, so later user choices
            // reach OnTemplateSelectionChanged.
            isLoadingTemplates = false;
        }
        //End of LoadTemplatesForSelection
        private void OnTemplateSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The isLoadingTemplates guard stops this handler from running during the programmatic
            // rebuilds and during its own updates below. It returns when the flag is already set.
            if (isLoadingTemplates)
                return;
            // The flag stays set while the other combos are updated, so the selection changes
            // those updates raise do not call back into this handler.
            isLoadingTemplates = true;
            TemplateListText.Text = TemplateListCombo.SelectedItem.ToString();
            // The package decides where the chosen template is copied. Package 14 goes to
            // ResearchLayout, 17 to LayoutControls, and any other package to this window's own
            // template and style combos. TemplateListCombo must have a selection, or the ToString
            // calls throw.
            if (packageType == 14)
            {
                ResearchLayout.ResearchTypeCombo.SelectedItem = FontComboBox.SelectedItem.ToString();
                // The target combo's ItemsSource is set to null and then to TemplateListCombo's
                // ItemsSource. After that the selection is copied over as the item's text.
                ResearchLayout.TemplateCombo.ItemsSource = null;
                ResearchLayout.TemplateCombo.ItemsSource = TemplateListCombo.ItemsSource;
                ResearchLayout.TemplateCombo.SelectedItem = TemplateListCombo.SelectedItem.ToString();
                ResearchLayout.TemplateNameText.Text = ResearchLayout.TemplateCombo.SelectedItem.ToString();
                // LoadTemplate runs while the flag is still set, so selection changes it causes
                // are ignored by this handler.
                LoadTemplate();
            }
            else if (packageType == 17)
            {
                LayoutControls.TemplateCombo.ItemsSource = null;
                LayoutControls.TemplateCombo.ItemsSource = TemplateListCombo.ItemsSource;
                LayoutControls.TemplateCombo.SelectedItem = TemplateListCombo.SelectedItem.ToString();
                LayoutControls.TemplateNameText.Text = LayoutControls.TemplateCombo.SelectedItem.ToString();
                // Package 17 loads its grid through LoadTemplateGrid2 instead of LoadTemplate.
                LoadTemplateGrid2();
            }
            else
            {
                // The default path first sets both filter combos to the item chosen in
                // FontComboBox. It then picks the template by setting Text on TemplateCombo and
                // StyleCombo before reading their SelectedItem into the name boxes.
                FilterCombo.SelectedItem = FontComboBox.SelectedItem.ToString();
                StyleFilterCombo.SelectedItem = FontComboBox.SelectedItem.ToString();
                TemplateCombo.ItemsSource = null;
                TemplateCombo.ItemsSource = TemplateListCombo.ItemsSource;
                TemplateCombo.Text = TemplateListCombo.SelectedItem.ToString();
                NameTextBox.Text = TemplateCombo.SelectedItem.ToString();
                StyleCombo.ItemsSource = null;
                StyleCombo.ItemsSource = TemplateListCombo.ItemsSource;
                StyleCombo.Text = TemplateListCombo.SelectedItem.ToString();
                StyleText.Text = TemplateCombo.SelectedItem.ToString();
                // The template grid is reloaded only after both name boxes hold the selected name.
                LoadTemplateGrid();
            }
            // The flag is cleared only after every copy and load is done, so the next user
            // selection is handled normally.
            isLoadingTemplates = false;
        }
        //End of OnTemplateSelectionChanged
        private void OnSaveTemplateClicked(object sender, RoutedEventArgs e)
        {
            // Asks for confirmation with a Windows Forms box that has OK and Cancel buttons.
            // Button2, Cancel, is the default button, so pressing Enter straight away cancels the
            // save.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("Do you want to save this template", "Save", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
            // Only Cancel stops the save. Any other result continues.
            if (result == System.Windows.Forms.DialogResult.Cancel)
                return;
            // Only an exactly empty name is rejected. A name made of spaces passes this check and
            // is saved as it is.
            if (TemplateListText.Text == "")
            {
                System.Windows.MessageBox.Show("Template name can't blank");
                return;
            }
            // Saving follows the same package split as OnTemplateSelectionChanged: SaveTemplate2
            // for 14, SaveTemplate3 for 17, and SaveTemplate for any other package.
            if (packageType == 14)
                SaveTemplate2();
            else if (packageType == 17)
                SaveTemplate3();
            else
                SaveTemplate();
            // The modified flag is cleared only after the save call returns. If the save throws,
            // the flag stays set and the lists are not reloaded.
            isTemplateModified = false;
            // Both template lists are reloaded after the save, so a newly saved name appears in
            // the combos.
            LoadTemplateList();
            LoadTemplateNames2();
        }
        //End of OnSaveTemplateClicked
    }//End of class Fixedpagelayout
}

//end of namespace Horoscope

/*
 * Holds print-option settings and fills this WPF panel's labels, tab headers and combo boxes with
 * text for the chosen language. SetLanguageIndex is the entry point: it calls ReloadResources,
 * which swaps the resource manager through GlobalState, resets the font sizes, then runs
 * LoadLocalizedText. LoadLocalizedText splits delimited resource strings with
 * GlobalState.ExpandTemplateSegments and assigns the pieces to controls by fixed position, then
 * applies theme colors and fonts. The localized name arrays and resourceManager stay null until
 * the first language load. Static fields such as PageFrom, HeaderText and the page text arrays are
 * shared by every instance of the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Data;
using System.Resources;
using DallaRa;
using System.Diagnostics;
using Microsoft.Win32;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.Windows;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for PrintingOpt.xaml
    /// </summary>
    public sealed partial class LeoPrintingOpt : UserControl
    {
        #region Variables

        byte languageIndex, printMode;
        /// <summary>
        /// Null until SetLanguageIndex runs. LoadLocalizedText passes it by ref to every
        /// ExpandTemplateSegments call, so that call is able to replace it.
        /// </summary>
        ResourceManager resourceManager;
        /// <summary>
        /// These arrays and the ones below are filled only by LoadLocalizedText, and each language
        /// change replaces them with new arrays.
        /// </summary>
        string[] packageTypeNames, languageNames, planetOrderNames, rasiOrderNames, houseAsPerNames;
        string[] chartStyleNames, optConstantNames, combustOptions, ashtottariOptions, calendarTypeNames;
        string[] rahuNames, matchingStyleNames, varshphalMethodNames, planetNames;
        /// <summary>
        /// Holds the first segment of the expanded "Comma" resource.
        /// </summary>
        string commaText;
        short rangeStart, rangeEnd;
        byte selectedOption;

        public ContextMenu contextMenu;
        bool autoRefresh = true;
        /// <summary>
        /// packageType starts at 12 and labelFontSize at 20 until a setter or a language load changes
        /// them.
        /// </summary>
        int previewDelay = 500; byte packageType = 12;
        /// <summary>
        /// inputFontSize starts at 12, but ReloadResources sets it to 11 for every language.
        /// </summary>
        int labelFontSize = 20; int inputFontSize = 12;

        /// <summary>
        /// Static, so one value is shared by all instances of this panel.
        /// </summary>
        public static string LastChartName = "";

        FrmShow showForm, previewForm;

        /// <summary>
        /// Set to true only while LoadLocalizedText refills marginCombo and calculationCombo, and
        /// set back to false right after each.
        /// </summary>
        bool isLoading;
        int selectedRow;

        public bool IsPrinting;
        ShowHoro showHoro;
        string selectedChart = "";
        string accountingText = "";
        string accountingDb = "LeoAccounting";
        int copies = 1;
        byte pageFormat = 1;
        byte headerStyle = 1;
        byte footerStyle = 2;

        LeoPrinting printing;
        List<FixedPage> pages = new List<FixedPage>();
        double imageWidth = 200;
        double imageHeight = 300;
        double logoWidth = 100;
        double logoHeight = 100;
        /// <summary>
        /// These static page, header and footer values are shared by every instance, not kept per
        /// panel.
        /// </summary>
        public static int PageFrom = 0, PageTo = 0;
        public static string HeaderText = "", FooterText = "";
        public static byte[] HeaderImage, FooterImage;
        string selectedPrinter = "";
        string[] pageSizes = new string[2];
        int currentPage = 1;
        string outputPath;

        double zoom;
        DataTable chartTable;
        ToolTip toolTip;

        private bool printHeader = true;
        private bool printFooter = true;
        /// <summary>
        /// Both margin arrays hold four strings, and pageSizes above holds two.
        /// </summary>
        string[] frontMargins = new string[4];
        string[] backMargins = new string[4];
        string headerColor = "Blue";
        string footerColor = "Blue";

        int layoutMode, leftPadding, rightPadding, topPadding, rowCount, columnCount, cellHeight, bottomPadding, totalPages;

        string[] cellHeaders, cellEntries;

        /// <summary>
        /// The outer arrays have two slots each, and their inner arrays stay null until assigned.
        /// </summary>
        static string[][][] pageTexts = new string[2][][];
        static string[][][] pageTitles = new string[2][][];
        static double scaleX = 0, scaleY = 0, offsetX = 0, offsetY = 0;

        string[] selectedCharts;
        object[] leftItems, rightItems;

        int maxCharts = 8;
        /// <summary>
        /// Its length of 8 equals the starting value of maxCharts.
        /// </summary>
        string[] chartTitles = new string[8];
        int chartCount, chartIndex;

        bool optionFlag1, optionFlag2, optionFlag3;
        bool optionFlag4, optionFlag5, optionFlag6;
        bool optionFlag7, optionFlag8, optionFlag9;
        bool optionFlag10, optionFlag11, optionFlag12, optionFlag13;
        int pageCount;
        bool hasTotalPagesOverride;
        double bottomBorderWidth, topBorderWidth, topInset, bottomInset, lineWidth;
        ProcessStartInfo pdfProcessInfo;
        bool isExporting;
        bool isCancelled;
        bool isPreviewReady;
        int searchIndex, searchCount;

        string lastSearch = "", imageName = "";

        #endregion Variables

        public LeoPrintingOpt()
        {
            // Must run first, because the named controls used below are created here.
            InitializeComponent();
            // Exact, case-sensitive match. In "MixMode" homeTextBox becomes read-only and eight
            // buttons are disabled. Otherwise they keep the state set in the XAML.
            if (GlobalState.CalculationMode == "MixMode")
            {
                homeTextBox.IsReadOnly = true; photoButton.IsEnabled = false; printButton.IsEnabled = false;
                exportButton.IsEnabled = false; saveButton.IsEnabled = false; cancelButton.IsEnabled = false;
                applyButton.IsEnabled = false; resetButton.IsEnabled = false; closeButton.IsEnabled = false;
            }
        }

        public byte GetLanguageIndex()
        {
            return this.languageIndex;
        }

        /// <summary>
        /// There is no range check here. Every call reruns the whole reload and rebinds the combo
        /// boxes, even when the index is unchanged.
        /// </summary>
        public void SetLanguageIndex(byte h)
        {
            languageIndex = h;
            ReloadResources();
        }

        public byte GetPrintMode()
        {
            return this.printMode;
        }

        /// <summary>
        /// Only stores the value. Nothing on the panel is refreshed.
        /// </summary>
        public void SetPrintMode(byte h)
        {
            printMode = h;
        }

        /// <summary>
        /// The package type is also copied into DallaRa.GlobalFunction.gPackageType, so it becomes
        /// a global setting shared beyond this panel.
        /// </summary>
        public void SetPackageType(byte h)
        {
            packageType = h;
            DallaRa.GlobalFunction.gPackageType = packageType;
        }

        /// <summary>
        /// This size holds only until the next language change, since ReloadResources sets
        /// labelFontSize again.
        /// </summary>
        public void SetLabelFontSize(int h)
        {
            labelFontSize = h;
        }

        private void ReloadResources()
        {
            // The manager returned for the new index is what LoadLocalizedText reads every string
            // from, so this call has to come before it.
            resourceManager = GlobalState.SetLanguageByIndex(languageIndex);
            GlobalState.BuildControlFontScheme();
            // Languages 0 and 11 get label font size 11; every other language gets 15. The input
            // font size is 11 either way. This runs on every language change, so any size set earlier
            // through SetLabelFontSize is overwritten.
            if (languageIndex == 0 || languageIndex == 11)
            {
                labelFontSize = 11;
                inputFontSize = 11;
            }
            else
            {
                labelFontSize = 15;
                inputFontSize = 11;
            }
            LoadLocalizedText();
        }

        private void LoadLocalizedText()
        {
            // planetNames receives the expanded "AstroPlanetNm" list unchanged, with no filtering
            // or trimming.
            planetNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroPlanetNm"), ref resourceManager);
            string[] packageNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBPackageTypeNm"), ref resourceManager);

            // The result has one entry per code in InstalledPackageTypes, in that order, not one per
            // name in the resource string, so entries can be reordered or dropped.
            packageTypeNames = new string[GlobalState.InstalledPackageTypes.Length];

            for (int i = 0; i < GlobalState.InstalledPackageTypes.Length; i++)
            {
                // InstalledPackageTypes holds 1-based codes, so each is shifted down by one to index
                // the resource list; a code of 0 or one past the list's length throws
                // IndexOutOfRangeException.
                packageTypeNames[i] = packageNames[GlobalState.InstalledPackageTypes[i] - 1].TrimStart();
            }

            string[] allLanguageNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("LanguageStr"), ref resourceManager);
            languageNames = new string[GlobalState.InstalledLanguageNameIndexes.Length];
            for (int i = 0; i < GlobalState.InstalledLanguageNameIndexes.Length; i++)
            {
                // InstalledLanguageNameIndexes are used as 0-based indexes into the expanded "LanguageStr"
                // list, unlike the 1-based codes used for package names above.
                languageNames[i] = allLanguageNames[GlobalState.InstalledLanguageNameIndexes[i]].TrimStart();
            }

            // The page names become the items of marginCombo.
            string[] pageNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("PrnPrintPageNm"), ref resourceManager);
            this.isLoading = true;
            marginCombo.ItemsSource = null;
            marginCombo.ItemsSource = pageNames;
            // A PrintOption of 0 or 1 selects that entry. Any value of 2 or more falls back to
            // entry 0.
            if (GlobalState.PrintOption < 2)
            { marginCombo.SelectedIndex = GlobalState.PrintOption; }
            else { marginCombo.SelectedIndex = 0; }
            this.isLoading = false;

            string[] chartTypeNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroChartTypeNm"), ref resourceManager);
            // Drops the first chart type name and keeps at most the next three. For names
            // [A,B,C,D,E] the list is [B,C,D].
            string[] chartTypes = chartTypeNames.Skip(1).Take(3).ToArray();
            this.isLoading = true;
            calculationCombo.ItemsSource = null;
            calculationCombo.ItemsSource = chartTypes;
            // OptLKCalc indexes the trimmed list, so 0 selects the second resource name. A value
            // of 3 or more, or past a shorter list, throws IndexOutOfRangeException. Because
            // selection is by value, the first of any duplicate strings is chosen.
            calculationCombo.SelectedItem = chartTypes[DallaRa.GlobalFunction.OptLKCalc];
            this.isLoading = false;

            // "GlobalPrintingStr" must expand to at least 33 segments, since index 32 is read
            // below. Indexes 2 to 4 are not read here.
            string[] labels = GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalPrintingStr"), ref resourceManager);

            globalLabel.Content = labels[0];
            // These three buttons all get the same fifth segment of "frmPhotoLabel". The resource
            // is expanded again for each one.
            globalButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("frmPhotoLabel"), ref resourceManager)[4];
            photoButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("frmPhotoLabel"), ref resourceManager)[4];
            printButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("frmPhotoLabel"), ref resourceManager)[4];

            optionsLabel1.Content = labels[1];
            homeLabel5.Content = labels[19];
            optionsLabel2.Content = labels[5];
            homeLabel8.Content = labels[6];
            previewLabel1.Content = labels[8];
            optionsLabel8.Content = labels[9];
            exportButton.Content = labels[10];
            saveButton.Content = labels[11];
            cancelButton.Content = labels[12];
            closeButton.Content = labels[13];
            previewLabel2.Content = labels[14];
            progressLabel1.Content = labels[15];
            optionsLabel6.Content = labels[16];
            optionsLabel7.Content = labels[17];
            optionsLabel4.Content = labels[18];

            resetButton.Content = labels[20];
            homeTab.Header = labels[21];
            optionsTab.Header = labels[7];
            astroTab.Header = GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalOptionStr"), ref resourceManager)[4];
            chartNameLabel.Content = labels[22];
            homeLabel3.Content = labels[23];
            homeLabel4.Content = labels[24];
            birthDateLabel.Content = labels[25];
            homeLabel9.Content = labels[26];
            optionsLabel3.Content = labels[27];
            optionsLabel5.Content = labels[28];
            optionsLabel10.Content = labels[29];
            optionsLabel9.Content = labels[30];
            astroLabel13.Content = labels[31];
            astroLabel14.Content = labels[32];

            // Reuses labels for "GlobalHomeStr", which needs at least 7 segments because index 6
            // is read.
            labels = GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalHomeStr"), ref resourceManager);

            homeLabel.Content = labels[0];
            homeLabel2.Content = labels[2];
            homeLabel6.Content = labels[5];
            homeLabel7.Content = labels[6];
            // Uses the fifth raw segment of "DBPackageTypeNm", trimmed at both ends. This does not
            // go through the InstalledPackageTypes mapping used for packageTypeNames.
            packageLabel.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBPackageTypeNm"), ref resourceManager)[4].Trim();

            labels = GlobalState.ExpandTemplateSegments(resourceManager.GetString("PrinterMasterStr"), ref resourceManager);
            printerLabel.Content = labels[1];

            // Only the first segment of the "City" resource is used, as the text of
            // previewLabel10.
            labels = GlobalState.ExpandTemplateSegments(resourceManager.GetString("City"), ref resourceManager);
            previewLabel10.Content = labels[0];

            // Segments 1 to 4 are read, so "HoraryControlsStrings" needs at least 5. Segment 0 is
            // skipped.
            labels = GlobalState.ExpandTemplateSegments(resourceManager.GetString("HoraryControlsStrings"), ref resourceManager);
            progressLabel2.Content = labels[1];
            progressLabel3.Content = labels[2];
            progressLabel4.Content = labels[3];
            progressLabel5.Content = labels[4];

            // Segment 2 of "MuhuratStr" is skipped. previewLabel7 and previewLabel8 take segments
            // 3 and 4, and previewLabel5 takes segment 5.
            labels = GlobalState.ExpandTemplateSegments(resourceManager.GetString("MuhuratStr"), ref resourceManager);
            previewLabel3.Content = labels[0];
            previewLabel4.Content = labels[1];
            previewLabel7.Content = labels[3];
            previewLabel8.Content = labels[4];
            previewLabel5.Content = labels[5];

            // Unlike the two combo boxes above, isLoading is not raised around this selection.
            colorSchemeCombo.SelectedItem = GlobalState.DisplayColorScheme;

            // These name lists are only stored here. None of them is bound to a control in this
            // method.
            planetOrderNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBPlanetOrder"), ref resourceManager);
            rasiOrderNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBRasiOrder"), ref resourceManager);
            houseAsPerNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBHouseAsPer"), ref resourceManager);
            chartStyleNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroChartStyleNm"), ref resourceManager);
            optConstantNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroOptConstantStr"), ref resourceManager);
            combustOptions = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroCombustOption"), ref resourceManager);
            ashtottariOptions = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroAshtottariOption"), ref resourceManager);
            calendarTypeNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroCalendarTypeNm"), ref resourceManager);
            rahuNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroRahuNm"), ref resourceManager);

            chartMasterLabel.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("ChartMasterStr"), ref resourceManager)[3];

            astroLabel9.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstrologyOptNm"), ref resourceManager)[4];
            // "AstroOptConstantStr" is expanded three more times here, although optConstantNames
            // already holds the same expansion. Segments 6 to 8 feed three labels.
            astroLabel11.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroOptConstantStr"), ref resourceManager)[6];
            astroLabel10.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroOptConstantStr"), ref resourceManager)[7];
            astroLabel12.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroOptConstantStr"), ref resourceManager)[8];
            astroLabel3.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("GlobalOptionStr"), ref resourceManager)[5];
            astroLabel2.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroOptStringsNm"), ref resourceManager)[0];
            astroLabel7.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroOptStringsNm"), ref resourceManager)[5];
            astroLabel8.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroOptStringsNm"), ref resourceManager)[6];
            astroLabel1.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroOptStringsNm"), ref resourceManager)[2];
            astroLabel5.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Calc"), ref resourceManager)[0];
            astroLabel6.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DasaOptNm"), ref resourceManager)[3];
            astroLabel4.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("MuhuratNature"), ref resourceManager)[6];

            matchingStyleNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroMatchingStyleNm"), ref resourceManager);
            varshphalMethodNames = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroVarshPhalMethodNm"), ref resourceManager);
            // Only the first segment of "Comma" is kept.
            commaText = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Comma"), ref resourceManager)[0];

            // Colors and fonts are applied last, after all text and items have been set for the
            // new language.
            ApplyThemeColors();
            ApplyFontsByLanguage();
        }
    }
}

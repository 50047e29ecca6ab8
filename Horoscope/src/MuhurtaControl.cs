/*
 * Shows muhurta results in a WPF panel, in one of several view modes: a header menu, a detail
 * grid, a date or time bar graph, a chart, or a print layout. A host first supplies the tables,
 * process object, chart bytes, language code and viewMode through the Get/Set pairs, and then
 * calls RefreshDisplay. RefreshDisplay rebuilds the header through UpdateSummaryHeader and then
 * fills either detailStack or dayPanel for the current viewMode. ReloadLanguage is the only place
 * that assigns resources and fontSettings, so it has to run before any display call. Choosing an
 * item in the type menu sets cycleState and hands it up to the enclosing FrmMuhurat.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Data;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for MuhurtaControl.xaml
    /// </summary>
    public sealed partial class MuhurtaControl : UserControl
    {
        // Fields that the pieces read and set and that none of them declared.
        private Grid listGrid;
        private int selectedTimeIndex;
        private int detailEntryIndex;
        private int pageStartRow;
        private int pageRowCount;
        private int apxe;
        // The weekday, sign and karan names that LoadLanguage reads into dayNames, SignNames and
        // karanNames ("AstroDayNm", "AstroRasiNm", "AstroKaranNm"), under the names the detail
        // pieces read them.
        private string[] strAstroRasiNm => SignNames;
        private string[] strKaran => karanNames;

        /// <summary>
        /// InitializeComponent creates the named elements (radMenu1, placeMenuItem, navPanel and
        /// the panels) that every display method touches, so none of those methods works until
        /// construction has finished.
        /// </summary>
        public MuhurtaControl()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// The process object handed to the bar graph in view modes 4 and 5; this control only
        /// passes it on.
        /// </summary>
        DallaRa.MuhurtaProcess muhurtaProcess;
        /// <summary>
        /// The date table. Column 0 of the row at dayIndex is the date text in the header for view
        /// modes 2, 3, 5 and 7, and its row count is the first number of the "(count / totalCount)"
        /// label.
        /// </summary>
        System.Data.DataTable MuhurtaTable;
        /// <summary>
        /// The time table. Columns 0 and 1 of the row at miTimeSelectedIndex give the start and end
        /// shown in view mode 3, and the table is passed to the bar graph in modes 4 and 5.
        /// </summary>
        System.Data.DataTable hourTable;
        /// <summary>
        /// The date table handed to the bar graph in view mode 4, in place of MuhurtaTable, which
        /// mode 5 uses.
        /// </summary>
        System.Data.DataTable mdPrintDateTable;
        /// <summary>
        /// Created on the first refresh in view mode 3 and reused afterwards, so every refresh
        /// applies all of its settings again.
        /// </summary>
        LeoChart mcLine;
        /// <summary>
        /// One graph is shared by view modes 4 and 5 and created on first use; each refresh sets
        /// its graph type and tables again, so switching modes does not keep old settings.
        /// </summary>
        LeoBarGraph barGraph;
        /// <summary>
        /// The row of MuhurtaTable whose date heads the header; it must be a valid row index
        /// whenever viewMode is 2, 3, 5 or 7.
        /// </summary>
        int dayIndex = 0;
        /// <summary>
        /// The row of hourTable shown in the view mode 3 header; it is read only when hourTable has
        /// at least one row.
        /// </summary>
        int miTimeSelectedIndex = 0;
        int spareNumberA = 1;
        int MuhurtaIndex = 1;
        /// <summary>
        /// Record numbers handed to the bar graph; while this is null, view modes 4 and 5 return
        /// early and leave the day panel hidden and empty.
        /// </summary>
        int[] detailRecordNos;
        byte[] barGraphData;
        /// <summary>
        /// Planet-sign bytes given to the chart in view mode 3; while null, that mode shows nothing
        /// below the header.
        /// </summary>
        byte[] chartData;
        /// <summary>
        /// The second number of the "(rows / total)" label in the headers of view modes 1 and 2,
        /// set directly by the host.
        /// </summary>
        public int totalCount;
        /// <summary>
        /// Passed to the print control as SetNative1 in ShowBirthPrint; nativeValue2 goes to
        /// SetNative2 in the same way.
        /// </summary>
        int nativeValue1 = 1;
        int nativeValue2 = 2;
        /// <summary>
        /// Selects what is built. In UpdateSummaryHeader, 0 shows a plain heading and 1 to 7 each
        /// have their own header. In RefreshDisplay, 1, 2, 6 and 7 build a detail grid, 3 a chart,
        /// and 4 and 5 a bar graph. Values 0 and above 7 have no case there, so the panels are only
        /// hidden and cleared.
        /// </summary>
        public byte viewMode;
        /// <summary>
        /// The language code. It is passed to SetLanguageByIndex in ReloadLanguage and to each
        /// child control. Codes 0 and 11 keep the full text size for data runs, while other codes
        /// get a smaller size.
        /// </summary>
        public byte Category;
        public byte extraFlag;
        /// <summary>
        /// A value of 1 set through SetLanguageChange reloads the language at once. The same byte
        /// is also passed as the bar graph's language change and as the chart's transit flag.
        /// </summary>
        public byte LanguageChangeFlag;
        public int detailSetting = 1;
        /// <summary>
        /// Font families and sizes from BuildControlFontScheme; it stays null until ReloadLanguage
        /// runs, and the header and menu builders read it.
        /// </summary>
        ThemePalette fontSettings;
        /// <summary>
        /// The type selection. Values 1, 2 and 3 match menu items 0, 1 and 2, and 0 matches the
        /// last item. GetTypeLabel maps it back to a label, and in view mode 1 the value 3 picks
        /// BuildTimeGrid over RenderTable.
        /// </summary>
        byte cycleState = 1;
        /// <summary>
        /// The layout number passed to the chart's SetChartLayout on each view mode 3 refresh.
        /// </summary>
        byte chartStyle = 1;
        /// <summary>
        /// The set that RefreshWithActiveSet installs as the global active set for the length of
        /// one refresh.
        /// </summary>
        DallaRa.SetClass mcSetData = new DallaRa.SetClass();

        public DallaRa.SetClass GetActiveSet()
        {
            return mcSetData;
        }
        public void SetActiveSet(DallaRa.SetClass value)
        {
            mcSetData = value;
        }
        public byte GetLanguageCode()
        {
            return Category;
        }
        public void SetLanguageCode(byte value)
        {
            Category = value;
        }
        /// <summary>
        /// Storing 1 calls ReloadLanguage immediately, so SetLanguageCode must come first for the
        /// new language to be loaded. Any other value is only stored.
        /// </summary>
        public void SetLanguageChange(byte value)
        {
            LanguageChangeFlag = value;
            if (LanguageChangeFlag == 1) ReloadLanguage();
        }
        public void SetDateTable (DataTable value)
        {
            MuhurtaTable = value;
        }
        public void SetTimeTable (DataTable value)
        {
            hourTable = value;
        }
        public void SetMuhurtaProcess (DallaRa.MuhurtaProcess value)
        {
            muhurtaProcess = value;
        }
        public byte GetSelectedType()
        {
            return cycleState;
        }
        /// <summary>
        /// Only stores the value; the header label follows it on the next UpdateSummaryHeader, and
        /// the menu items do not change.
        /// </summary>
        public void SetSelectedType(byte value)
        {
            cycleState = value;
        }
        public void SetBarGraphData(byte[] value)
        {
            barGraphData = value;
        }

        public void SetChartData(byte[] value)
        {
            chartData = value;
        }
        public int GetDateIndex()
        {
            return dayIndex;
        }
        public void SetDateIndex(int value)
        {
            dayIndex = value;
        }
        public int GetTimeIndex()
        {
            return miTimeSelectedIndex;
        }
        public void SetTimeIndex(int value)
        {
            miTimeSelectedIndex = value;
        }
        public void SetDetailRecordNos(int[] value)
        {
            detailRecordNos = value;
        }

        public int GetSpareNumberA()
        {
            return spareNumberA;
        }
        public void SetSpareNumberA(int value)
        {
            spareNumberA = value;
        }
        /// <summary>
        /// SpareNumberB reads and writes MuhurtaIndex, not a field with a matching name.
        /// </summary>
        public int GetSpareNumberB()
        {
            return MuhurtaIndex;
        }
        public void SetSpareNumberB(int value)
        {
            MuhurtaIndex = value;
        }
        public int GetNativeValue1()
        {
            return nativeValue1;
        }
        public void SetNativeValue1(int value)
        {
            nativeValue1 = value;
        }
        public int GetNativeValue2()
        {
            return nativeValue2;
        }
        public void SetNativeValue2(int value)
        {
            nativeValue2 = value;
        }
        /// <summary>
        /// The current language's resources. They are passed by ref to every ExpandTemplateSegments
        /// call, so such a call is able to replace this reference.
        /// </summary>
        System.Resources.ResourceManager resources;
        String[] OptionLabels;
        String[] NatureLabels;
        String[] packageTypeNames;
        String[] packageTypeNames3;
        String[] categoryNames;
        String[] languageNames3;
        String[] chartLabels;
        String[] constantNames;
        String[] PlanetLabels;
        String[] yogaStrings;
        String[] yogaTextsShort;
        String[] planetNames;
        String[] planetNamesAlt;
        String[] astroTypes;
        String[] yesNoNames;
        String[] optionNames;
        String[] placeNames;
        String[] fmLanguageNames;
        String[] vpYogaNames;
        String[] buttonLabels;
        String[] LookupNames;
        String[] SignNames;
        String[] signNames3;
        String[] dayNames;
        String[] karanNames;
        String[] pakshaNames3;
        String[] yogaNames;
        String[] panchKaranTithiNames3;
        String[] nakshatraNames;

        String Separator, minusText;
        // The grid that the list builders fill (listGrid), under the name under which RefreshDisplay shows it.
        Grid grdForm => listGrid;

        /// <summary>
        /// Created on the first ShowBirthPrint and reused by later calls.
        /// </summary>
        PrintControl convertPrint;
        /// <summary>
        /// The design width and height given to the chart on each view mode 3 refresh; change them
        /// before calling RefreshDisplay for them to take effect.
        /// </summary>
        double mdStackWidth = 250;
        double mdStackHeight = 180;
        /// <summary>
        /// The font size for data runs (dates, counts, times). It is recomputed from the language
        /// code at the start of every UpdateSummaryHeader.
        /// </summary>
        int CellFontSize = 12;
        int spareCount;
        int miPrintEnFontSize = 15;
        int selectedItemIndex;
        byte spareFlag;

        /// <summary>
        /// Rebuilds the header strip for the current viewMode. All four header elements are hidden
        /// first, and each mode then shows only what it needs, so a mode switch never leaves the
        /// previous mode's menu or buttons visible. For example, viewMode 1 with 12 table rows and
        /// a totalCount of 40 sets radMenu1's header to the type label followed by "(12 / 40)".
        /// </summary>
        private void UpdateSummaryHeader()
        {
            radMenu1.Visibility = Visibility.Collapsed;
            placeMenuItem.Visibility = Visibility.Collapsed;
            navPanel.Visibility = Visibility.Collapsed;
            muhuratButton.Visibility = Visibility.Collapsed;

            // Built fresh on each call so that runs from an earlier mode never carry over into the
            // new header.
            TextBlock tbText = new TextBlock();

            // Languages 0 and 11 use the full size-15 text size for data runs, and all other
            // languages use it minus three; the int cast drops any fraction.
            if (Category == 0 || Category == 11)
                CellFontSize = (int)fontSettings.TextSize15;
            else
                CellFontSize = (int)(fontSettings.TextSize15 - 3);
            // Mode 0 shows only the plain heading, entry 7 of GlobalHeaders, and navPanel stays
            // hidden.
            if (viewMode == 0)
            {
                placeMenuItem.Visibility = Visibility.Visible;
                placeMenuItem.Header = GlobalState.ExpandTemplateSegments(resources.GetString("GlobalHeaders"), ref resources)[7];
                placeMenuItem.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                placeMenuItem.FontFamily = fontSettings.TextFamily15;
                placeMenuItem.FontSize = fontSettings.TextSize15;
            }
            else if (viewMode == 1)
            {
                // In mode 1 the type menu itself becomes the header, so the user can open it again
                // to switch type.
                radMenu1.Visibility = Visibility.Visible;

                Run contrlTextL = new Run();
                contrlTextL.FontFamily = fontSettings.TextFamily15;
                contrlTextL.Text = GetTypeLabel();
                contrlTextL.FontSize = (double)fontSettings.TextSize15;
                contrlTextL.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                tbText.Inlines.Add(contrlTextL);

                Run contrlTextT = new Run();
                contrlTextT.FontFamily = fontSettings.TextFamily25;
                // The table's row count over totalCount; MuhurtaTable must be set before mode 1 or
                // 2 is shown.
                contrlTextT.Text = "(" + MuhurtaTable.Rows.Count.ToString () + " / " + totalCount.ToString() + ")";
                contrlTextT.FontSize = (double)CellFontSize;
                contrlTextT.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                tbText.Inlines.Add(contrlTextT);
                
                radMenu1.Header = tbText;
                navPanel.Visibility = Visibility.Visible;
            }
            else if (viewMode > 1)
            {
                placeMenuItem.Visibility = Visibility.Visible;

                // Mode 2 puts the date, type label and count into one header: the date and count
                // use the data font and the label uses the label font.
                if (viewMode == 2)
                {
                    Run contrlTextD = new Run();
                    contrlTextD.FontFamily = fontSettings.TextFamily25;
                    contrlTextD.Text = MuhurtaTable.Rows[dayIndex][0].ToString();
                    contrlTextD.FontSize = CellFontSize;
                    contrlTextD.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                    tbText.Inlines.Add(contrlTextD);

                    Run contrlTextL = new Run();
                    contrlTextL.FontFamily = fontSettings.TextFamily15;
                    contrlTextL.Text = " " + GetTypeLabel();
                    contrlTextL.FontSize = (double)fontSettings.TextSize15;
                    contrlTextL.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                    tbText.Inlines.Add(contrlTextL);

                    Run contrlTextT = new Run();
                    contrlTextT.FontFamily = fontSettings.TextFamily25;
                    contrlTextT.Text = "(" + MuhurtaTable.Rows.Count.ToString () + " / " + totalCount.ToString() + ")";
                    contrlTextT.FontSize = (double)CellFontSize;
                    contrlTextT.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                    tbText.Inlines.Add(contrlTextT);

                    placeMenuItem.Header = tbText;
                    navPanel.Visibility = Visibility.Visible;
                }
                else if (viewMode == 3)
                {
                    // With no time rows, the header is cleared rather than reading row
                    // miTimeSelectedIndex, which an empty table does not have.
                    if (hourTable.Rows.Count > 0)
                    {
                        Run contrlTextD = new Run();
                        contrlTextD.FontFamily = fontSettings.TextFamily25;
                        contrlTextD.Text = MuhurtaTable.Rows[dayIndex][0].ToString();
                        contrlTextD.FontSize = CellFontSize;
                        contrlTextD.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                        tbText.Inlines.Add(contrlTextD);

                        Run contrlTextL = new Run();
                        contrlTextL.FontFamily = fontSettings.TextFamily15;
                        contrlTextL.Text = " " + GlobalState.ExpandTemplateSegments(resources.GetString("Time"), ref resources)[0];
                        contrlTextL.FontSize = (double)fontSettings.TextSize15;
                        contrlTextL.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                        tbText.Inlines.Add(contrlTextL);

                        Run contrlTextT = new Run();
                        contrlTextT.FontFamily = fontSettings.TextFamily25;
                        // The start and end of the selected slot, from columns 0 and 1, are joined
                        // with " - " after a colon.
                        contrlTextT.Text = ": " + hourTable .Rows[miTimeSelectedIndex][0].ToString () + " - " + hourTable.Rows[miTimeSelectedIndex][1].ToString();
                        contrlTextT.FontSize = (double)CellFontSize;
                        contrlTextT.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                        tbText.Inlines.Add(contrlTextT);
                        placeMenuItem.Header = tbText;
                    }
                    else
                    {
                        placeMenuItem.Header = "";
                        placeMenuItem.FontFamily = fontSettings.TextFamily15;
                        placeMenuItem.FontSize = fontSettings.TextSize15;
                        placeMenuItem.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                    }
                    navPanel.Visibility = Visibility.Visible;

                }
                else if (viewMode == 4)
                {
                    // Mode 4 shows the date label plus button label 3, and mode 6 below uses label
                    // 4. Modes 5 and 7 pair the time label with the same two labels.
                    placeMenuItem.Header = GlobalState.ExpandTemplateSegments(resources.GetString("Date"), ref resources)[0] + " " + buttonLabels[3];
                    placeMenuItem.FontFamily = fontSettings.TextFamily15;
                    placeMenuItem.FontSize = fontSettings.TextSize15;
                    placeMenuItem.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                    navPanel.Visibility = Visibility.Visible;

                }
                else if (viewMode == 5)
                {
                    // Mode 5 leaves navPanel hidden, unlike modes 4, 6 and 7.
                    Run contrlTextD = new Run();
                    contrlTextD.FontFamily = fontSettings.TextFamily25;
                    contrlTextD.Text = MuhurtaTable.Rows[dayIndex][0].ToString() + " ";
                    contrlTextD.FontSize = (double)CellFontSize;
                    contrlTextD.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                    tbText.Inlines.Add(contrlTextD);


                    Run contrlTextL = new Run();
                    contrlTextL.FontFamily = fontSettings.TextFamily15;
                    contrlTextL.Text = GlobalState.ExpandTemplateSegments(resources.GetString("Time"), ref resources)[0] + " " + buttonLabels[3];
                    contrlTextL.FontSize = (double)fontSettings.TextSize15; ;
                    contrlTextL.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                    tbText.Inlines.Add(contrlTextL);

                    placeMenuItem.Header = tbText;
                }
                else if (viewMode == 6)
                {
                    // Only modes 6 and 7 make muhuratButton visible.
                    placeMenuItem.Header = GlobalState.ExpandTemplateSegments(resources.GetString("Date"), ref resources)[0] + " " + buttonLabels[4];
                    placeMenuItem.FontFamily = fontSettings.TextFamily15;
                    placeMenuItem.FontSize = fontSettings.TextSize15;
                    placeMenuItem.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                    navPanel.Visibility = Visibility.Visible;
                    muhuratButton.Visibility = Visibility.Visible;
                }
                else if (viewMode == 7)
                {
                    Run contrlTextL = new Run();
                    contrlTextL.FontFamily = fontSettings.TextFamily25;
                    contrlTextL.Text = MuhurtaTable.Rows[dayIndex][0].ToString() + " ";
                    contrlTextL.FontSize = (double)CellFontSize;
                    contrlTextL.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                    tbText.Inlines.Add(contrlTextL);


                    Run contrlTextT = new Run();
                    contrlTextT.FontFamily = fontSettings.TextFamily15;
                    contrlTextT.Text = GlobalState.ExpandTemplateSegments(resources.GetString("Time"), ref resources)[0] + " " + buttonLabels[4];
                    contrlTextT.FontSize = (double)fontSettings.TextSize15; ;
                    contrlTextT.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

                    tbText.Inlines.Add(contrlTextT);
                    placeMenuItem.Header = tbText;

                    navPanel.Visibility = Visibility.Visible;
                    muhuratButton.Visibility = Visibility.Visible;
                }
            }
        }
        /// <summary>
        /// The order matters. The resource manager comes first because LoadStringTables reads from
        /// it. The font scheme must exist before LoadStringTables, because its last step,
        /// BuildTypeMenu, styles the menu items with it. ApplyBrushTheme also needs fontSettings
        /// for the button font.
        /// </summary>
        public void ReloadLanguage()
        {
            resources = GlobalState.SetLanguageByIndex (Category);
            fontSettings = GlobalState.BuildControlFontScheme();
            LoadStringTables();
            ApplyBrushTheme();
        }
        /// <summary>
        /// Uses theme colour 14 for backgrounds and colour 15 for text, read when called, so a
        /// scheme change shows only after the next ReloadLanguage.
        /// </summary>
        private void ApplyBrushTheme()
        {
            backgroundBorder.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            radMenu1.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            leftButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            nextButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            placeMenuItem.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            muhuratButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            radMenu1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            leftButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            nextButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            muhuratButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            muhuratButton.FontFamily = fontSettings.TextFamily15;
            muhuratButton.FontSize = fontSettings.TextSize15;
        }
        /// <summary>
        /// Fills every label array from the current resources. Each resource string is split into a
        /// list by ExpandTemplateSegments, and entries are picked by position, so the order of
        /// entries in each resource decides what each index means.
        /// </summary>
        public void LoadStringTables()
        {
            String[] lcDBPackTypeNm = GlobalState.ExpandTemplateSegments(resources.GetString("DBPackageTypeNm"), ref resources);
            packageTypeNames = new String[GlobalState.InstalledPackageTypes.Length];
            packageTypeNames3 = new String[GlobalState.InstalledPackageTypes.Length];
            for (int i = 0; i < GlobalState.InstalledPackageTypes.Length; i++)
            {
                // InstalledPackageTypes holds 1-based codes, so each code is shifted down by one to
                // index the resource list. A code of 1 reads entry 0.
                packageTypeNames[i] = lcDBPackTypeNm[GlobalState.InstalledPackageTypes[i] - 1].TrimStart(new Char[] { });
                // The entry at the same position from DBPackageTypeNm3 keeps packageTypeNames3
                // aligned with packageTypeNames and InstalledPackageTypes.
                packageTypeNames3[i] = GlobalState.ExpandTemplateSegments (resources.GetString("DBPackageTypeNm3"), ref resources)[GlobalState.InstalledPackageTypes[i] - 1].TrimStart(new Char[] { });
            }
            String[] lcDBLanguageNms = GlobalState.ExpandTemplateSegments(resources.GetString("LanguageStr"), ref resources);
            categoryNames = new String[GlobalState.InstalledLanguageNameIndexes.Length];
            languageNames3 = new String[GlobalState.InstalledLanguageNameIndexes.Length];
            for (int i = 0; i < GlobalState.InstalledLanguageNameIndexes.Length; i++)
            {
                // InstalledLanguageNameIndexes is used directly as a 0-based index into the language names,
                // with no shift.
                categoryNames[i] = lcDBLanguageNms[(int)GlobalState.InstalledLanguageNameIndexes[i]].TrimStart(new Char[] { });
                // languageNames3 uses the same unshifted index into LanguageStr3, so both arrays
                // stay aligned with InstalledLanguageNameIndexes.
                languageNames3[i] = GlobalState.ExpandTemplateSegments(resources.GetString("LanguageStr3"), ref resources)[(int)GlobalState.InstalledLanguageNameIndexes[i]].TrimStart(new Char[] { });
            }
            chartLabels = GlobalState.ExpandTemplateSegments (resources.GetString("DBChartLabelNm"), ref resources);
            constantNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroOptConstantStr"), ref resources);
            PlanetLabels = GlobalState.ExpandTemplateSegments(resources.GetString("AstroPlanetNm"), ref resources);
            yogaStrings = GlobalState.ExpandTemplateSegments(resources.GetString("DBYogaStr"), ref resources);

            planetNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroPlanetNm3"), ref resources);
            planetNamesAlt = GlobalState.ExpandTemplateSegments(resources.GetString("AstroPlanetNm3LeoGuj1"), ref resources);
            astroTypes = GlobalState.ExpandTemplateSegments(resources.GetString("AstroType"), ref resources);
            yesNoNames = GlobalState.ExpandTemplateSegments (resources.GetString("AstroYesNoNm"), ref resources);
            optionNames = GlobalState.ExpandTemplateSegments(resources.GetString("SizeStr"), ref resources);
           
            // ScrollStr entries 1 to 4 form placeNames, while entry 0 goes to fmLanguageNames
            // below.
            placeNames = new String[4] { GlobalState.ExpandTemplateSegments(resources.GetString("ScrollStr"), ref resources)[1],
                GlobalState.ExpandTemplateSegments(resources.GetString("ScrollStr"), ref resources)[2], GlobalState.ExpandTemplateSegments(resources.GetString("ScrollStr"), ref resources)[3],
                GlobalState.ExpandTemplateSegments(resources.GetString ("ScrollStr"), ref resources)[4] };
            fmLanguageNames = new String[2] { GlobalState.ExpandTemplateSegments(resources.GetString("FMLang"), ref resources)[0],
                GlobalState.ExpandTemplateSegments(resources.GetString("ScrollStr"), ref resources)[0]};
            vpYogaNames = GlobalState.ExpandTemplateSegments (resources.GetString("AstroVPYogaNm"), ref resources);
            // yogaTextsShort takes DBYogaStr entries from index 3 onward, so a six-entry list
            // fills all three slots: 3 goes to 0, 4 to 1 and 5 to 2.
            yogaTextsShort = new String[3];

            byte m = 0;
            for (int l = 3; l < yogaStrings.Length; l++)
            {
                yogaTextsShort[m] = yogaStrings[l];
                m++;
            }

            // MuhuratTabContrlText supplies the menu labels (0, 1, 8, 2), the header suffixes (3,
            // 4) and the button text (9).
            buttonLabels = GlobalState.ExpandTemplateSegments(resources.GetString("MuhuratTabContrlText"), ref resources);
            LookupNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroDayNm3"), ref resources);
            SignNames = GlobalState.ExpandTemplateSegments (resources.GetString ("AstroRasiNm"), ref resources);
            signNames3 = GlobalState.ExpandTemplateSegments(resources.GetString("AstroRasiNm3"), ref resources);
            dayNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroDayNm"), ref resources);

            karanNames =  GlobalState.ExpandTemplateSegments (resources.GetString("AstroKaranNm"), ref resources);
            pakshaNames3 = GlobalState.ExpandTemplateSegments(resources.GetString("AstroPakshaNm3"), ref resources);
            yogaNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroYogaNm"), ref resources);
            nakshatraNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroNakshatraNm"), ref resources);
            panchKaranTithiNames3 = GlobalState.ExpandTemplateSegments(resources.GetString("PanchKaranTithiNm3"), ref resources);

            Separator = GlobalState.ExpandTemplateSegments(resources.GetString("Comma"), ref resources)[0];
            minusText = GlobalState.ExpandTemplateSegments(resources.GetString("Minus"), ref resources)[0];

            // BuildTypeMenu runs last because it reads buttonLabels and fontSettings, which are
            // both in place by this point.
            muhuratButton.Content = buttonLabels[9];
            BuildTypeMenu();
        }

        public byte GetChartStyle()
        {
            return chartStyle;
        }
        public void SetChartStyle(byte value)
        {
            chartStyle = value;
        }

        /// <summary>
        /// Rebuilds the type menu from scratch, so calling it again after a language change
        /// replaces the old labels rather than adding to them. Item tags 0 to 3 map to cycleState
        /// 1, 2, 3 and 0 in the click handler, which is the reverse of GetTypeLabel.
        /// </summary>
        private void BuildTypeMenu()
        {
            radMenu1.Items.Clear();
            // The menu order is labels 0, 1, 8, 2; each tag is the position in this array, not the
            // label's index.
            String[] chkItems = new String[4] { buttonLabels[0], buttonLabels[1], buttonLabels[8], buttonLabels[2] };

            for (int i = 0; i < chkItems.Length; i++)
            {
                MenuItem item = new MenuItem();
                item.Header = chkItems[i];
                item.Tag = i;
                item.FontFamily = fontSettings.TextFamily15;
                item.FontSize = fontSettings.TextSize15;
                item.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                item.Click += (s, e) =>
                {
                    // The wait cursor covers the parent's SetDateMode call and is removed once it
                    // returns.
                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                    int indexNo = Convert.ToInt32((s as MenuItem).Tag);
                    if (indexNo == 0) cycleState = 1;
                    else if (indexNo == 1) cycleState = 2;
                    else if (indexNo == 2) cycleState = 3;
                    else cycleState = 0;

                    // The chosen item's header becomes the menu header at once. The parent is
                    // reached by walking up through Grid, Viewbox and ScrollViewer to FrmMuhurat,
                    // so the control must sit in exactly that nesting, or the casts throw.
                    radMenu1.Header = (s as MenuItem).Header;
                    ((FrmMuhurat)((ScrollViewer)((Viewbox)((Grid)this.Parent).Parent).Parent).Parent).SetDateMode(cycleState);

                    System.Windows.Input.Mouse.OverrideCursor = null;
                };
                radMenu1.Items.Add(item);
            }
        }

        /// <summary>
        /// Maps cycleState to the label of the menu item that sets it. Any value other than 1, 2 or
        /// 3 gives label 2, which is the one cycleState 0 comes from.
        /// </summary>
        private String GetTypeLabel()
        {
            String chkStr = "";
            switch (cycleState)
            {
                case 1:
                    chkStr = buttonLabels[0];
                    break;
                case 2:
                    chkStr = buttonLabels[1];
                    break;
                case 3:
                    chkStr = buttonLabels[8];
                    break;
                default:
                    chkStr = buttonLabels[2];
                    break;

            }
            return chkStr;
        }

        /// <summary>
        /// Replaces the other views with a print control in bottomGrid: the graph, detail and day
        /// panels are hidden and cleared, and the header is rebuilt. Detail index 3 is stored on
        /// the control and then applied through SetDesireDetail after the language, native values
        /// and flags are in place.
        /// </summary>
        public void ShowBirthPrint(String rpValue)
        {
            graphScrollViewer.Visibility = Visibility.Collapsed;
            detailStack.Visibility = Visibility.Collapsed;
            dayPanel.Visibility = Visibility.Collapsed;
            chartViewbox.Visibility = Visibility.Collapsed;
            UpdateSummaryHeader();
            bottomGrid.Visibility = Visibility.Visible;
            // bottomGrid is cleared before the add, so the reused print control is detached first;
            // WPF would reject adding an element that already has a parent.
            dayPanel.Children.Clear();
            detailStack.Children.Clear();
            bottomGrid.Children.Clear();

            // Reusing one control means each call resets its settings rather than building a new
            // one.
            if (convertPrint == null) convertPrint = new PrintControl ();

            convertPrint.Name = "frmPrintBirth";
            convertPrint.MuhurtaDisplayFlag = true;
            convertPrint.SetDetailIndex = 3;
            convertPrint.SetLanguageCode = Category;
            
            convertPrint.SetNative1 = nativeValue1;
            convertPrint.SetNative2 = nativeValue2;
      
            convertPrint.SetLanguageChangeFlag  = 1;
            convertPrint.MuPrintFlag  = 0;
            convertPrint.SetDisplayCancelFlag  = false;
            convertPrint.SetDisplayPrintFlag  = false;

            // Fill stretches the print layout to the grid without keeping its aspect ratio.
            convertPrint.layoutViewbox.Stretch = Stretch.Fill;

            convertPrint.SetDesireDetail(convertPrint.SetDetailIndex);
            bottomGrid.Children.Add(convertPrint);
        }

        /// <summary>
        /// Installs mcSetData as the global active set only for the length of RefreshDisplay, so
        /// code that runs during the refresh reads this control's set; it is cleared again
        /// afterwards.
        /// </summary>
        internal void RefreshWithActiveSet()
        {
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = mcSetData;
            RefreshDisplay();
            // Clearing it afterwards keeps this control's set from being seen by code that runs
            // outside this refresh.
            DallaRa.GlobalFunction.ActiveSet = null;

        }

        public double GetChartWidth()
        {
            return mdStackWidth;
        }
        public void SetChartWidth(double value)
        {
            mdStackWidth = value;
        }
        public double GetChartHeight()
        {
            return mdStackHeight;
        }
        public void SetChartHeight(double value)
        {
            mdStackHeight = value;
        }

        /// <summary>
        /// Hides and clears the detail and day panels, rebuilds the header, then fills one panel
        /// for the current viewMode. bottomGrid is left as it is.
        /// </summary>
        public void RefreshDisplay()
        {
            graphScrollViewer.Visibility = Visibility.Collapsed;
            detailStack.Visibility = Visibility.Collapsed;
            dayPanel.Visibility = Visibility.Collapsed;

            UpdateSummaryHeader();

            dayPanel.Children.Clear();
            detailStack.Children.Clear();

            switch (viewMode)
            {

                case 1:
                case 2:
                case 6:
                case 7:
                    BuildDetailView();
                    // grdForm is the listGrid that the builder just filled; detailStack was
                    // cleared above, so the grid is not added twice.
                    detailStack.Children.Add(this.grdForm);
                    detailStack.Visibility = Visibility.Visible;
                    graphScrollViewer.Visibility = Visibility.Visible;
                    graphScrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                    break;
                case 4:
                    // Without record numbers the method returns after the clearing above, so the
                    // day panel stays hidden.
                    if (detailRecordNos == null) return;
                    if (barGraph == null) barGraph = new LeoBarGraph();
                    // Mode 4 graphs dates with graph type 6, mdPrintDateTable and
                    // CallMuhurtaDateGraph, after BuildGradeRows; mode 5 below graphs times with
                    // type 7, MuhurtaTable and CallMuhurtaTimeGraph.
                    BuildGradeRows();
                    barGraph.SetLocalPackage = 9;
                    barGraph.SetLocalLanguage = Category;
                    barGraph.SetLanguageChange = LanguageChangeFlag;
                    barGraph.SetGraphCategory = 2;
                    barGraph.SetAstroGraphType = 6;
                    barGraph.SetLineBarGraphType = 1;
                    barGraph.SetMuClassObject = muhurtaProcess;
                    barGraph.SetMuDateTable = mdPrintDateTable;
                    barGraph.SetMuTimeTable = hourTable;
                    barGraph.DetailRecordNo = this.detailRecordNos;
                    barGraph.CallMuhurtaDateGraph();
                    dayPanel.Children.Add(barGraph);
                    dayPanel.Visibility = Visibility.Visible;

                    break;
                case 5:
                    // Mode 5 uses the same early return as mode 4, but skips BuildGradeRows and
                    // passes MuhurtaTable as the date table.
                    if (detailRecordNos == null) return;
                    if (barGraph == null) barGraph = new LeoBarGraph();
                    barGraph.SetLocalPackage = 9;
                    barGraph.SetLocalLanguage = Category;
                    barGraph.SetLanguageChange = LanguageChangeFlag;
                    barGraph.SetGraphCategory = 2;
                    barGraph.SetAstroGraphType = 7;
                    barGraph.SetLineBarGraphType = 1;
                    barGraph.SetMuClassObject = muhurtaProcess;
                    barGraph.SetMuDateTable = MuhurtaTable;
                    barGraph.SetMuTimeTable = hourTable;
                    barGraph.DetailRecordNo = this.detailRecordNos;
                    barGraph.CallMuhurtaTimeGraph();
                    dayPanel.Children.Add(barGraph);
                    dayPanel.Visibility = Visibility.Visible;

                    break;
                case 3:
                    // The size, colour scheme, package, language and layout are applied before the
                    // planet-sign bytes, and the chart type is set last.
                    if (chartData == null) return;
                    if (mcLine == null) mcLine = new LeoChart();
                    mcLine.SetDesignWidth(mdStackWidth);
                    mcLine.SetDesignHeight(mdStackHeight);
                    mcLine.UseAltTheme = false;
                    mcLine.SetColorScheme(GlobalState.DisplayColorScheme);
                    mcLine.SetPackageType(9);
                    mcLine.SetLanguage(Category);
                    mcLine.SetChartLayout(chartStyle);
                    mcLine.SetTransitFlag(LanguageChangeFlag);
                    mcLine.SetPlanetSigns(chartData);
                    mcLine.SetChartType(1);

                    dayPanel.Children.Add(mcLine);
                    dayPanel.Visibility = Visibility.Visible;

                    break;
            }
        }

        /// <summary>
        /// Picks the builder that fills listGrid. In mode 1, cycleState 3 gives the time grid and
        /// any other value gives the table; modes 2, 7 and 6 each have their own builder.
        /// RefreshDisplay calls this only for modes 1, 2, 6 and 7.
        /// </summary>
        private void BuildDetailView()
        {
            switch (viewMode)
            {
                case 1:
                    if (cycleState == 3) BuildTimeGrid();
                    else RenderTable();
                    break;
                case 2:
                    BuildRuleGrid();
                    break;
                case 7:
                    BuildAlfLayout();
                    break;
                case 6:
                    BuildMuhurtaLayout();
                    break;
            }
        }

        /// <summary>
        /// Code 0 gives green, 2 blue and 3 orange (255, 120, 0); code 1 and every other code fall
        /// through to red (240, 0, 0).
        /// </summary>
        private System.Windows.Media.Color GetColorByCode(byte category)
        {
            System.Windows.Media.Color colorSelect;

            switch (category)
            {
                case 0:
                    colorSelect = System.Windows.Media.Colors.Green;
                    break;
                case 2:
                    colorSelect = System.Windows.Media.Colors.Blue;
                    break;
                case 3:
                    colorSelect = System.Windows.Media.Color.FromRgb((byte)255, (byte)120, (byte)0);
                    break;
                default:
                    colorSelect = System.Windows.Media.Color.FromRgb((byte)240, (byte)0, (byte)0);
                    break;
            }
            return colorSelect;
        }
    }
}

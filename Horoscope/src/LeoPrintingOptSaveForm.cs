/*
 * Shows a dialog that compares one saved printing style, found by GlobalState.PrintingStyleName,
 * with the program's current print and astrology settings, and lets the user choose option by
 * option what the style should store. The caller sets mAstTypeID and calls InitializeForm to load
 * localised texts, colours and fonts, then calls LoadPrintingStyle to read the stored row and give
 * each option button its starting state, colour and cycle limits. Each click handler moves its own
 * option through stored value, default marker and current setting, using the state and limit
 * fields that the load set. Save turns those states into one row of GlobalState.PrintingStyleTable
 * and inserts or updates it, while Delete copies the style's rows to the LeoUser connection and
 * then removes them. Save and Delete set SaveYN to 1 before closing, and Cancel sets it to 0.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Resources;

using DallaRa;
using System.Data;


namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrintingOptSaveForm.xaml
    /// </summary>
    public sealed partial class LeoPrintingOptSaveForm : Window
    {
        /// <summary>
        /// Set by the caller before InitializeForm. It selects the resource language and the button
        /// font size and family; 0 and 11 get full-size button text.
        /// </summary>
        public byte mAstTypeID;
        /// <summary>
        /// The caller reads this after the dialog closes. It is 1 after a save or delete and 0
        /// after cancel. A declined overwrite leaves it unchanged.
        /// </summary>
        public byte SaveYN;
        /// <summary>mAstTypeID and SaveYN under the names LeoPrintingOpt (btnOptSave_Click) uses.</summary>
        public byte pagetype { get => mAstTypeID; set => mAstTypeID = value; }
        /// <summary>
        /// SaveCancel is a second name for SaveYN and shares its backing field, so a value written
        /// through either name is read back through the other.
        /// </summary>
        public byte SaveCancel { get => SaveYN; set => SaveYN = value; }

        /// <summary>
        /// Builds only the XAML controls. Texts, colours, fonts and option states stay unset until
        /// the caller runs InitializeForm and then LoadPrintingStyle.
        /// </summary>
        public LeoPrintingOptSaveForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// For each option, this holds the state the cycle falls back to after passing its upper
        /// bound: 0 = stored value, 1 = default. LoadPrintingStyle sets it to 1 when there is no
        /// stored row or the stored value is already the default, so state 0 is then never reached.
        /// </summary>
        byte ChartStyleColor, PaperColor, PrintColorColor, PaperSideColor,
                                LanguageCodeColor, WindowsPrinterColor, PrintBorderColor,
                                PrintFontColor, DisplayThemeColor, DisplayBorderColor,
                                TableFormatColor,
                                RahuColor, AyanamsaColor, CombustColor, CalenderColor,
                                AstottariColor, MatchingStyleColor, VarshphalColor, AshtakavargaColor,
                                PlanetOrderColor, RasiOrderColor, AsPerColor, ChartDBColor, MoveHouseDBColor,
                                AyanamsaColorForKP, StylesForChartDesignColor, EndPageColor, AddToPageNoColor;
        /// <summary>
        /// Header and button font sizes, computed in InitializeForm from the language type.
        /// </summary>
        double ButtonFdHeight, HeaderFdHeight;
        /// <summary>
        /// Assigned in InitializeForm from the language that mAstTypeID selects, and passed by
        /// reference to every ExpandTemplateSegments call in LoadTextsToControls.
        /// </summary>
        System.Resources.ResourceManager rm;
        ThemePalette objPris;
 
        /// <summary>
        /// Display texts per option, indexed by the same numbers stored in the database columns.
        /// MultipleAyanamsaForKPAyan holds four combined labels indexed by the Ashtakvarga id 0..3.
        /// </summary>
        string[] StrChartStyle, StrMatch, StrRahu, StrVarshphalMethod, StrCombust, StrAshtottari, StrCalander, StrPlanetOrder, StrRasiOrder, StrHouseAsPer, StrAyanamsaForKPAyan, MultipleAyanamsaForKPAyan;
        /// <summary>
        /// StrSide is indexed by printer type 0 or 1, StrPrintPage by paper side, and ArrCulture in
        /// parallel with GlobalState.InstalledLanguageNameIndexes.
        /// </summary>
        string[] StrPrintPage, StrSide, ArrCulture;
        /// <summary>
        /// Label shown when a numeric option is on its default (stored value 100).
        /// </summary>
        string StrYesNO;
        /// <summary>
        /// Holds the addToPageNo text passed to LoadPrintingStyle. BtnAddtoNo_Click shows it in
        /// state 2, and Save then stores whatever text the button displays.
        /// </summary>
        string AddToPageNostr;
        /// <summary>
        /// Current Ashtakvarga id, paper side and printer type passed to LoadPrintingStyle. These
        /// are used as the third cycle state and written on save.
        /// </summary>
        int mAshtakID;
        /// <summary>
        /// Paper side given to LoadPrintingStyle. It indexes StrPrintPage when the paper-side
        /// button is in state 2 and is written to the PaperSide column in that state.
        /// </summary>
        int WhichSide;
        /// <summary>
        /// Printer type given to LoadPrintingStyle. It indexes StrSide, which has two entries, so
        /// it must be 0 or 1, and it is written to PrinterType when that option is in state 2.
        /// </summary>
        int WindowsPrinter;
        /// <summary>
        /// Position of the current GlobalState.LanguageIndex within InstalledLanguageCodes, and so
        /// within ArrCulture. It picks the language name to display; Save writes LanguageIndex
        /// itself, not this position.
        /// </summary>
        int WhichLanguage;
        /// <summary>
        /// The stored style row for GlobalState.PrintingStyleName. It may hold no rows, so every
        /// Rows[0] read below depends on the cycle never reaching state 0 in that case.
        /// </summary>
        DataTable dtPrintingOpt;
        /// <summary>
        /// Each option has a pair of fields. The ...YN field is the current cycle state (0 = stored
        /// value, 1 = default, 2 = current setting). The ...ForPrintYN field is the highest state
        /// the cycle may reach before wrapping. Example: when the stored value equals the current
        /// setting, the limits are 0 and 1, so the button alternates between stored and default.
        /// When it differs, the button cycles through 0, 1 and 2.
        /// </summary>
        byte mChartStyleYN;
        /// <summary>
        /// Cycle limit for ChartStyleButton. Once mChartStyleYN passes this value, it wraps back to
        /// ChartStyleColor.
        /// </summary>
        byte mChartStyleForPrintYN;
        /// <summary>
        /// Paper pair, with fallback PaperColor. Save does not read mPaperYN; it stores the text
        /// PaperButton shows. The state therefore decides only what the button displays, and
        /// through that what gets saved.
        /// </summary>
        byte mPaperYN;
        byte mPaperForPrintYN;
        /// <summary>
        /// Display colour pair. Its fallback field is DisplayThemeColor, not a name built from
        /// DisplayColor. As with Paper, Save stores the button text.
        /// </summary>
        byte mDisplayColorYN;
        byte mDisplayColorForPrintYN;
        /// <summary>
        /// Display border pair, with fallback DisplayBorderColor. Save stores DisplayBorderButton's
        /// text.
        /// </summary>
        byte mDisplayBorderYN;
        byte mDisplayBorderForPrintYN;

        /// <summary>
        /// End page pair, with fallback EndPageColor. Save stores EndPageButton's text, so state 1
        /// saves the literal "Default".
        /// </summary>
        byte mEndPageYN;
        byte mEndPageForPrintYN;
        /// <summary>
        /// Ayanamsa pair, with fallback AyanamsaColor. Unlike the other text columns, Save derives
        /// the Ayanamsa value from this state: the stored value, the text "Default", or a
        /// one-character code.
        /// </summary>
        byte mAyanamsaYN;
        byte mAyanamsaForPrintYN;
        /// <summary>
        /// KP ayanamsa pair, with fallback AyanamsaColorForKP. Save handles it like the Ayanamsa
        /// pair but writes to the ForKPAyan column.
        /// </summary>
        byte mForKPAyanYN;
        byte mForKPAyanForPrintYN;
        /// <summary>
        /// Paper side pair, with fallback PaperSideColor. Save writes the stored byte, 100 or
        /// WhichSide, depending on the state.
        /// </summary>
        byte mPaperSideYN;
        byte mPaperSideForPrintYN;
        /// <summary>
        /// Print colour pair, with fallback PrintColorColor. Save stores PrintColorButton's text.
        /// </summary>
        byte mPrintColorYN;
        byte mPrintColorForPrintYN;
        /// <summary>
        /// Print font pair, with fallback PrintFontColor. Save stores PrintFontButton's text.
        /// </summary>
        byte mPrintFontYN;
        byte mPrintFontForPrintYN;
        /// <summary>
        /// Language pair, with fallback LanguageCodeColor. Save writes the stored code, 100 or
        /// GlobalState.LanguageIndex.
        /// </summary>
        byte mLanguageCodeYN;
        byte mLanguageCodeForPrintYN;
        /// <summary>
        /// Print border pair, with fallback PrintBorderColor. Save stores PrintBorderButton's text.
        /// </summary>
        byte mPrintBorderYN;
        byte mPrintBorderForPrintYN;
        /// <summary>
        /// Table format pair, with fallback TableFormatColor. State 2 saves
        /// LeoPrinting.GetBordersEnabled as 1 or 0.
        /// </summary>
        byte mTableFormatYN;
        byte mTableFormatForPrintYN;
        /// <summary>
        /// Add-to-page-number pair, with fallback AddToPageNoColor. Save stores AddToPageButton's
        /// text.
        /// </summary>
        byte mAddToPageNoYN;
        byte mAddToPageNoForPrintYN;
        /// <summary>
        /// Rahu pair, with fallback RahuColor. State 2 saves GlobalFunction.OptRahu as 1 or 0.
        /// </summary>
        byte mRahuYN;
        byte mRahuForPrintYN;
        /// <summary>
        /// Combust pair, with fallback CombustColor. State 2 saves
        /// GlobalFunction.OptCombustionMode.
        /// </summary>
        byte mCombustYN;
        byte mCombustForPrintYN;
        /// <summary>
        /// Calendar pair, with fallback CalenderColor. The fields and the database column keep the
        /// spelling Calender.
        /// </summary>
        byte mCalenderYN;
        byte mCalenderForPrintYN;
        /// <summary>
        /// Ashtottari pair. Its fallback field is spelled AstottariColor, and state 2 saves
        /// GlobalFunction.OptAshtottariMode.
        /// </summary>
        byte mAshtottariYN;
        byte mAshtottariForPrintYN;
        /// <summary>
        /// Matching style pair, with fallback MatchingStyleColor. State 2 saves
        /// GlobalFunction.OptMatchingStyle.
        /// </summary>
        byte mMatchingStyleYN;
        byte mMatchingStyleForPrintYN;
        /// <summary>
        /// Varshphal pair, with fallback VarshphalColor. State 2 saves
        /// GlobalFunction.OptVarshphalMethod.
        /// </summary>
        byte mVarshphalYN;
        byte mVarshphalForPrintYN;
        /// <summary>
        /// Ashtakvarga pair. Its fallback field is spelled AshtakavargaColor, and state 2 saves
        /// mAshtakID.
        /// </summary>
        byte mAshtakvargaYN;
        byte mAshtakvargaForPrintYN;
        /// <summary>
        /// Planet order pair, with fallback PlanetOrderColor. State 2 saves
        /// GlobalFunction.OptAstPlanetOrd.
        /// </summary>
        byte mPlanetOrderYN;
        byte mPlanetOrderForPrintYN;
        /// <summary>
        /// Rasi order pair, with fallback RasiOrderColor. State 2 saves
        /// GlobalFunction.OptAstRasiOrd.
        /// </summary>
        byte mRasiOrderYN;
        byte mRasiOrderForPrintYN;
        /// <summary>
        /// House-as-per pair. Its fallback field is AsPerColor, and state 2 saves
        /// GlobalFunction.OptAstHouse.
        /// </summary>
        byte mHouseAsPerYN;
        byte mHouseAsPerForPrintYN;
        /// <summary>
        /// Chart degree pair. Its fallback field is ChartDBColor, and state 2 saves
        /// GlobalState.ShowChartDegrees as 1 or 0.
        /// </summary>
        byte mChartDegYN;
        byte mChartDegForPrintYN;
        /// <summary>
        /// House degree pair. Its fallback field is MoveHouseDBColor, and state 2 saves
        /// GlobalState.ShowHouseDegrees as 1 or 0.
        /// </summary>
        byte mHouseDegYN;
        byte mHouseDegForPrintYN;
        /// <summary>
        /// Chart design pair, with fallback StylesForChartDesignColor. Save stores
        /// ChartDesignButton's text.
        /// </summary>
        byte mStylesForChartDesignYN;
        byte mStylesForChartDesignForPrintYN;
        /// <summary>
        /// Printer type pair. Its fallback field is WindowsPrinterColor, and state 2 saves
        /// WindowsPrinter.
        /// </summary>
        byte mWindowsPrinterYN;
        byte mWindowsPrinterForPrintYN;
 

        /// <summary>
        /// Must run before LoadPrintingStyle. It loads the resource manager and the text arrays
        /// that LoadPrintingStyle indexes into.
        /// </summary>
        public void InitializeForm()
        {
            // The resource manager has to exist before LoadTextsToControls, which reads every
            // string through it.
            rm = GlobalState.SetLanguageByIndex(mAstTypeID);
            // The returned scheme is kept in objPris. The sizes, families and colours applied
            // below are read from GlobalState.FontScheme.
            objPris = GlobalState.BuildControlFontScheme();

         
            // Types other than 0 and 11 use button text 4 points smaller than the header. For
            // example, a TextSize03 of 16 gives 12-point buttons.
            if (mAstTypeID == 0 || mAstTypeID == 11)
            {
                // Types 0 and 11 give the header and the buttons the same size. For example, a
                // TextSize03 of 14 gives 14 for both.
                HeaderFdHeight = GlobalState.FontScheme.TextSize03;
                ButtonFdHeight = GlobalState.FontScheme.TextSize03;
            }
            else
            {
                HeaderFdHeight = GlobalState.FontScheme.TextSize03;
                ButtonFdHeight = GlobalState.FontScheme.TextSize03 - 4;
            }

            // Captions are filled first and restyled afterwards. The arrays this call fills are
            // what LoadPrintingStyle later indexes to label the option buttons.
            LoadTextsToControls();
            ApplyColorsToProperty();
            // ApplyFontAttributesToProperty reads ButtonFdHeight, so it has to follow the size
            // branch above. If it ran earlier, ButtonFdHeight would still hold its initial value
            // of 0.
            ApplyFontAttributesToProperty();
        }

        /// <summary>
        /// Fills the option text arrays and all captions. Each resource string is split into
        /// segments by ExpandTemplateSegments, and the fixed indices below pick individual
        /// segments. A resource with fewer segments throws IndexOutOfRange.
        /// </summary>
        private void LoadTextsToControls()
        {
            // StrChartStyle is indexed by GlobalFunction.OptChartStyle in LoadPrintingStyle and by
            // the stored ChartStyle byte in btnChartStyle_Click. The resource needs a segment for
            // every value either can hold, other than the 100 marker.
            StrChartStyle = GlobalState.ExpandTemplateSegments(rm.GetString("AstroChartStyleNm"), ref rm);
            // StrMatch is indexed by OptMatchingStyle in LoadPrintingStyle and by the stored
            // MatchingStyle value in BtnMatching_Click.
            StrMatch = GlobalState.ExpandTemplateSegments(rm.GetString("AstroMatchingStyleNm"), ref rm);
            // StrRahu is read two ways: segment 0 is shown when the Rahu option is true and
            // segment 1 when it is false, both at load and in BtnRahu_Click.
            StrRahu = GlobalState.ExpandTemplateSegments(rm.GetString("AstroRahuNm"), ref rm);
            // StrVarshphalMethod is indexed by OptVarshphalMethod and by the stored Varshphal
            // value.
            StrVarshphalMethod = GlobalState.ExpandTemplateSegments(rm.GetString("AstroVarshPhalMethodNm"), ref rm);
            // StrCombust is indexed by OptCombustionMode and by the stored Combust value.
            StrCombust = GlobalState.ExpandTemplateSegments(rm.GetString("AstroCombustOption"), ref rm);
            // StrAshtottari is indexed by OptAshtottariMode and by the stored Ashtottari value.
            StrAshtottari = GlobalState.ExpandTemplateSegments(rm.GetString("AstroAshtottariOption"), ref rm);
            // StrCalander is indexed by OptCalanderMode and by the stored Calender value.
            StrCalander = GlobalState.ExpandTemplateSegments(rm.GetString("AstroCalendarTypeNm"), ref rm);
            
            // The planet order, rasi order and house arrays are indexed by OptAstPlanetOrd,
            // OptAstRasiOrd and OptAstHouse, and in state 0 by the matching stored columns.
            StrPlanetOrder = GlobalState.ExpandTemplateSegments(rm.GetString("DBPlanetOrder"), ref rm);
            StrRasiOrder = GlobalState.ExpandTemplateSegments(rm.GetString("DBRasiOrder"), ref rm);
            StrHouseAsPer = GlobalState.ExpandTemplateSegments(rm.GetString("DBHouseAsPer"), ref rm);
           
            // Only segments 0 to 3 of this resource feed the combined labels below. Segments 6, 7
            // and 8 of the same resource are split again further down and used as captions.
            StrAyanamsaForKPAyan = GlobalState.ExpandTemplateSegments(rm.GetString("AstroOptConstantStr"), ref rm);
            // Builds four combined labels from segments 0 and 1 crossed with segments 2 and 3, in
            // the order [1-2, 1-3, 0-2, 0-3]. The stored Ashtakvarga id 0..3 indexes this order,
            // so reordering it changes what saved styles display.
            MultipleAyanamsaForKPAyan = new string[] { StrAyanamsaForKPAyan[1] + " - " + StrAyanamsaForKPAyan[2], StrAyanamsaForKPAyan[1] + " - " + StrAyanamsaForKPAyan[3], StrAyanamsaForKPAyan[0] + " - " + StrAyanamsaForKPAyan[2], StrAyanamsaForKPAyan[0] + " - " + StrAyanamsaForKPAyan[3] };

            // Segment 11 is the text shown for a numeric option left on its default.
            StrYesNO = GlobalState.ExpandTemplateSegments(rm.GetString("AstroOptStringsNm"), ref rm)[11];
 
            // Indexed by paper side: the paperSide argument at load, WhichSide in state 2, and the
            // stored PaperSide value in state 0.
            StrPrintPage = GlobalState.ExpandTemplateSegments(rm.GetString("PrnPrintPageNm"), ref rm);
            // Printer type labels, indexed by the printer type value 0 or 1. They are not
            // localised.
            StrSide = new string[] { "Simplex", "Duplex" };
            // Language names, indexed by the values held in InstalledLanguageNameIndexes rather
            // than by position.
            string[] strLanguage = GlobalState.ExpandTemplateSegments(rm.GetString("LanguageStr"), ref rm);
           

            // ArrCulture[i] is the language name for InstalledLanguageNameIndexes[i]; each code is used as an
            // index into the language strings. LoadPrintingStyle and BtnLanguage_Click index
            // ArrCulture with positions found in InstalledLanguageCodes, so the two code arrays must
            // keep the same length and order.
            ArrCulture = new string[GlobalState.InstalledLanguageNameIndexes.Length];
            // Example: if InstalledLanguageNameIndexes is {0, 3}, ArrCulture gets strLanguage[0]
            // at position 0 and strLanguage[3] at position 1.
            for (int i = 0; i < GlobalState.InstalledLanguageNameIndexes.Length; i++)
            {
                // TrimStart removes leading spaces left by segment splitting.
                ArrCulture[i] = strLanguage[(int)GlobalState.InstalledLanguageNameIndexes[i]].TrimStart();                 
            }

            // Holds the captions for the printing half of the form. The fixed indices below pick
            // labels out of it, and index 23 becomes the title.
            string[] strPrintingStyleForm = GlobalState.ExpandTemplateSegments(rm.GetString("GlobalPrintingStr"), ref rm);
            PaperLabel.Content = strPrintingStyleForm[1];
            EndPageLabel.Content = strPrintingStyleForm[19]; 
            PaperSideLabel.Content = strPrintingStyleForm[5];
            DisplayBorderLabel.Content = strPrintingStyleForm[9];
            PrintBorderLabel.Content = strPrintingStyleForm[16];
            DisplayColorLabel.Content = strPrintingStyleForm[17];
            PrintColorLabel.Content = strPrintingStyleForm[18];
            PrintFontLabel.Content = strPrintingStyleForm[28];
            AddToPageLabel.Content = strPrintingStyleForm[29];
            TableFormatLabel.Content = strPrintingStyleForm[30];
            ChartDegLabel.Content = strPrintingStyleForm[31];
            HouseDegLabel.Content = strPrintingStyleForm[32];
            PrinterTypeLabel.Content = strPrintingStyleForm[27]; 
            // The language, chart style and Ashtakvarga captions come from other resources. Each
            // is split again only to pick one segment.
            LanguageLabel.Content = GlobalState.ExpandTemplateSegments(rm.GetString("GlobalHomeStr"), ref rm)[2];
            ChartStyleLabel.Content = GlobalState.ExpandTemplateSegments(rm.GetString("ChartMasterStr"), ref rm)[3];
            ChartDesignLabel.Content = strPrintingStyleForm[24];
            TitleLabel.Content = strPrintingStyleForm[23];

            AshtakvargaLabel.Content = GlobalState.ExpandTemplateSegments(rm.GetString("AstrologyOptNm"), ref rm)[4];

            // Same resource as StrAyanamsaForKPAyan, split again here; segments 6 to 8 are the
            // planet order, rasi order and house captions.
            PlanetOrderLabel.Content = GlobalState.ExpandTemplateSegments(rm.GetString("AstroOptConstantStr"), ref rm)[6];
            RasiOrderLabel.Content = GlobalState.ExpandTemplateSegments(rm.GetString("AstroOptConstantStr"), ref rm)[7];
            HouseAsPerLabel.Content = GlobalState.ExpandTemplateSegments(rm.GetString("AstroOptConstantStr"), ref rm)[8];

            // Segment 5 of GlobalOptionStr is the KP ayanamsa caption. Segment 4, read at the end
            // of this method, is the options header.
            KpAyanamsaLabel.Content = GlobalState.ExpandTemplateSegments(rm.GetString("GlobalOptionStr"), ref rm)[5];

            // AyanamsaLabel, MatchingStyleLabel, VarshphalLabel and RahuLabel take segments 0, 5,
            // 6 and 2 of AstroOptStringsNm, the same resource whose segment 11 became StrYesNO.
            AyanamsaLabel.Content = GlobalState.ExpandTemplateSegments(rm.GetString("AstroOptStringsNm"), ref rm)[0];
            MatchingStyleLabel.Content = GlobalState.ExpandTemplateSegments(rm.GetString("AstroOptStringsNm"), ref rm)[5];
            VarshphalLabel.Content = GlobalState.ExpandTemplateSegments(rm.GetString("AstroOptStringsNm"), ref rm)[6];
            RahuLabel.Content = GlobalState.ExpandTemplateSegments(rm.GetString("AstroOptStringsNm"), ref rm)[2];
 
            // The calendar, Ashtottari and combust captions each come from a different resource,
            // at segments 0, 3 and 6.
            CalendarLabel.Content = GlobalState.ExpandTemplateSegments(rm.GetString("Calc"), ref rm)[0];
            AshtottariLabel.Content = GlobalState.ExpandTemplateSegments(rm.GetString("DasaOptNm"), ref rm)[3];
            CombustLabel.Content = GlobalState.ExpandTemplateSegments(rm.GetString("MuhuratNature"), ref rm)[6];
            // The Save, Delete and Cancel captions each use only the first segment of their
            // resource.
            SaveButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("Save"), ref rm)[0];
            DeleteButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("Delete"), ref rm)[0];
            CancelButton.Content = GlobalState.ExpandTemplateSegments(rm.GetString("Cancel"), ref rm)[0];
            // The printing header reuses strPrintingStyleForm, which was loaded above.
            PrintingHeaderLabel.Content = strPrintingStyleForm[7];
            OptionsHeaderLabel.Content = GlobalState.ExpandTemplateSegments(rm.GetString("GlobalOptionStr"), ref rm)[4];
        }                  

        /// <summary>
        /// All labels share the window background. The buttons' theme background set here is
        /// replaced by green or red in LoadPrintingStyle for every option button.
        /// </summary>
        private void ApplyColorsToProperty()
        {

            // The window, the headers and the labels all use ThemeColor01 as background, so the
            // labels blend into the form.
            this.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);            

            // Both headers get ThemeColor03 text. The other labels get ThemeColor05 below.
            PrintingHeaderLabel.Foreground = OptionsHeaderLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

            // The chained assignment gives one SolidColorBrush instance to every label in the
            // chain, not a separate brush per label.
            PrintingHeaderLabel.Background = OptionsHeaderLabel.Background = TitleLabel.Background = StyleNameLabel.Background = ChartDesignLabel.Background = AyanamsaLabel.Background = KpAyanamsaLabel.Background = ChartStyleLabel.Background = PaperLabel.Background = PaperSideLabel.Background = PrinterTypeLabel.Background = LanguageLabel.Background = PrintColorLabel.Background = PrintFontLabel.Background = PrintBorderLabel.Background = DisplayColorLabel.Background = DisplayBorderLabel.Background = TableFormatLabel.Background = AddToPageLabel.Background = EndPageLabel.Background = RahuLabel.Background = CombustLabel.Background = CalendarLabel.Background = AshtottariLabel.Background = MatchingStyleLabel.Background = VarshphalLabel.Background = AshtakvargaLabel.Background = RasiOrderLabel.Background = PlanetOrderLabel.Background = HouseAsPerLabel.Background = ChartDegLabel.Background = HouseDegLabel.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);

            // ThemeColor05 is the text colour of every option caption and of the title and
            // style-name labels.
            TitleLabel.Foreground = StyleNameLabel.Foreground = ChartDesignLabel.Foreground = AyanamsaLabel.Foreground = KpAyanamsaLabel.Foreground = ChartStyleLabel.Foreground = PaperLabel.Foreground = PaperSideLabel.Foreground = PrinterTypeLabel.Foreground = LanguageLabel.Foreground = PrintColorLabel.Foreground = PrintFontLabel.Foreground = PrintBorderLabel.Foreground = DisplayColorLabel.Foreground = DisplayBorderLabel.Foreground = TableFormatLabel.Foreground = AddToPageLabel.Foreground = EndPageLabel.Foreground = RahuLabel.Foreground = CombustLabel.Foreground = CalendarLabel.Foreground = AshtottariLabel.Foreground = MatchingStyleLabel.Foreground = VarshphalLabel.Foreground = AshtakvargaLabel.Foreground = RasiOrderLabel.Foreground = PlanetOrderLabel.Foreground = HouseAsPerLabel.Foreground = ChartDegLabel.Foreground = HouseDegLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

            // Save, Delete and Cancel are in both button chains. LoadPrintingStyle does not
            // recolour them, so they keep these theme colours.
            ChartDesignButton.Foreground = AyanamsaButton.Foreground = KpAyanamsaButton.Foreground = ChartStyleButton.Foreground = PaperButton.Foreground = PaperSideButton.Foreground = PrinterTypeButton.Foreground = LanguageButton.Foreground = PrintColorButton.Foreground = PrintFontButton.Foreground = PrintBorderButton.Foreground = DisplayColorButton.Foreground = DisplayBorderButton.Foreground = TableFormatButton.Foreground = AddToPageButton.Foreground = EndPageButton.Foreground = RahuButton.Foreground = CombustButton.Foreground = CalendarButton.Foreground = AshtottariButton.Foreground = MatchingStyleButton.Foreground = VarshphalButton.Foreground = AshtakvargaButton.Foreground = RasiOrderButton.Foreground = PlanetOrderButton.Foreground = HouseAsPerButton.Foreground = ChartDegButton.Foreground = HouseDegButton.Foreground = SaveButton.Foreground = DeleteButton.Foreground = CancelButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            // Every option button starts with this ThemeColor14 brush until LoadPrintingStyle
            // assigns green or red.
            ChartDesignButton.Background = AyanamsaButton.Background = KpAyanamsaButton.Background = ChartStyleButton.Background = PaperButton.Background = PaperSideButton.Background = PrinterTypeButton.Background = LanguageButton.Background = PrintColorButton.Background = PrintFontButton.Background = PrintBorderButton.Background = DisplayColorButton.Background = DisplayBorderButton.Background = TableFormatButton.Background = AddToPageButton.Background = EndPageButton.Background = RahuButton.Background = CombustButton.Background = CalendarButton.Background = AshtottariButton.Background = MatchingStyleButton.Background = VarshphalButton.Background = AshtakvargaButton.Background = RasiOrderButton.Background = PlanetOrderButton.Background = HouseAsPerButton.Background = ChartDegButton.Background = HouseDegButton.Background = SaveButton.Background = DeleteButton.Background = CancelButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
        }

        /// <summary>
        /// Option buttons that show names or free text use ButtonFdHeight. Buttons whose text comes
        /// from the option arrays use the fixed TextSize03.
        /// </summary>
        private void ApplyFontAttributesToProperty()
        {
            // Both headers use TextFamily06 at TextSize06 in bold. The title uses the same family
            // at TextSize04.
            PrintingHeaderLabel.FontFamily = GlobalState.FontScheme.TextFamily06; 
            PrintingHeaderLabel.FontSize = GlobalState.FontScheme.TextSize06;
            PrintingHeaderLabel.FontWeight = FontWeights.Bold;
            OptionsHeaderLabel.FontFamily = GlobalState.FontScheme.TextFamily06; 
            OptionsHeaderLabel.FontSize = GlobalState.FontScheme.TextSize06;
            OptionsHeaderLabel.FontWeight = FontWeights.Bold;
            TitleLabel.FontFamily = GlobalState.FontScheme.TextFamily06; 
            TitleLabel.FontSize = GlobalState.FontScheme.TextSize04;
            TitleLabel.FontWeight = FontWeights.Bold;
            // StyleNameLabel shows the user-entered style name, so it uses TextFamily25, like the
            // buttons that show names.
            StyleNameLabel.FontFamily = GlobalState.FontScheme.TextFamily25;
            StyleNameLabel.FontSize = GlobalState.FontScheme.TextSize04;
            StyleNameLabel.FontWeight = FontWeights.Bold;
            ChartDesignLabel.FontFamily = GlobalState.FontScheme.TextFamily03;
            ChartDesignLabel.FontSize = GlobalState.FontScheme.TextSize03;
            // ChartDesignButton shows a chart style name or "Default", so it uses ButtonFdHeight
            // and is 4 points smaller for types other than 0 and 11.
            ChartDesignButton.FontFamily = GlobalState.FontScheme.TextFamily25; 
            ChartDesignButton.FontSize = ButtonFdHeight;
            AyanamsaLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            AyanamsaLabel.FontSize = GlobalState.FontScheme.TextSize03;
            AyanamsaButton.FontFamily = GlobalState.FontScheme.TextFamily25; 
            AyanamsaButton.FontSize = ButtonFdHeight;
            KpAyanamsaLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            KpAyanamsaLabel.FontSize = GlobalState.FontScheme.TextSize03;
            KpAyanamsaButton.FontFamily = GlobalState.FontScheme.TextFamily25; 
            KpAyanamsaButton.FontSize = ButtonFdHeight;
            ChartStyleLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            ChartStyleLabel.FontSize = GlobalState.FontScheme.TextSize03;
            // ChartStyleButton shows entries of StrChartStyle, so it uses the label family at
            // TextSize03 and is not reduced for other types.
            ChartStyleButton.FontFamily = GlobalState.FontScheme.TextFamily03; 
            ChartStyleButton.FontSize = GlobalState.FontScheme.TextSize03;
            PaperLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            PaperLabel.FontSize = GlobalState.FontScheme.TextSize03;
            PaperButton.FontFamily = GlobalState.FontScheme.TextFamily25; 
            PaperButton.FontSize = ButtonFdHeight;
            PaperSideLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            PaperSideLabel.FontSize = GlobalState.FontScheme.TextSize03;
            // PaperSideButton shows StrPrintPage or StrYesNO text and stays at TextSize03.
            PaperSideButton.FontFamily = GlobalState.FontScheme.TextFamily03; 
            PaperSideButton.FontSize = GlobalState.FontScheme.TextSize03;
            PrinterTypeLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            PrinterTypeLabel.FontSize = GlobalState.FontScheme.TextSize03;
            // PrinterTypeButton shows "Simplex", "Duplex" or "Default" and follows ButtonFdHeight.
            PrinterTypeButton.FontFamily = GlobalState.FontScheme.TextFamily25; 
            PrinterTypeButton.FontSize = ButtonFdHeight;
            LanguageLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            LanguageLabel.FontSize = GlobalState.FontScheme.TextSize03;
            // The language button shows language names in their own script, so some types need a
            // specific font to render them.
            if (mAstTypeID == 13)
            {
                // Type 13 gets BhashitaComplex, type 5 UnicodeTelugu, and every other type Arial
                // Unicode MS; the family is created by name.
                LanguageButton.FontFamily = new FontFamily("BhashitaComplex");
            }
            else if (mAstTypeID == 5)
            {
                LanguageButton.FontFamily = new FontFamily("UnicodeTelugu");
            }
            else
            {
                LanguageButton.FontFamily = new FontFamily("Arial Unicode MS");
            }

            // Whichever family was picked above, the language button size follows ButtonFdHeight.
            LanguageButton.FontSize = ButtonFdHeight;
            PrintColorLabel.FontFamily = GlobalState.FontScheme.TextFamily03;
            PrintColorLabel.FontSize = GlobalState.FontScheme.TextSize03;
            PrintColorButton.FontFamily = GlobalState.FontScheme.TextFamily25; 
            PrintColorButton.FontSize = ButtonFdHeight;
            PrintFontLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            PrintFontLabel.FontSize = GlobalState.FontScheme.TextSize03;
            PrintFontButton.FontFamily = GlobalState.FontScheme.TextFamily25; 
            PrintFontButton.FontSize = ButtonFdHeight;
            PrintBorderLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            PrintBorderLabel.FontSize = GlobalState.FontScheme.TextSize03;
            PrintBorderButton.FontFamily = GlobalState.FontScheme.TextFamily25; 
            PrintBorderButton.FontSize = ButtonFdHeight;
            DisplayColorLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            DisplayColorLabel.FontSize = GlobalState.FontScheme.TextSize03;
            DisplayColorButton.FontFamily = GlobalState.FontScheme.TextFamily25; 
            DisplayColorButton.FontSize = ButtonFdHeight;
            DisplayBorderLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            DisplayBorderLabel.FontSize = GlobalState.FontScheme.TextSize03;
            DisplayBorderButton.FontFamily = GlobalState.FontScheme.TextFamily25; 
            DisplayBorderButton.FontSize = ButtonFdHeight;
            TableFormatLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            TableFormatLabel.FontSize = GlobalState.FontScheme.TextSize03;
            TableFormatButton.FontFamily = GlobalState.FontScheme.TextFamily25; 
            TableFormatButton.FontSize = ButtonFdHeight;
            AddToPageLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            AddToPageLabel.FontSize = GlobalState.FontScheme.TextSize03;
            AddToPageButton.FontFamily = GlobalState.FontScheme.TextFamily25; 
            AddToPageButton.FontSize = ButtonFdHeight;
            EndPageLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            EndPageLabel.FontSize = GlobalState.FontScheme.TextSize03;
            EndPageButton.FontFamily = GlobalState.FontScheme.TextFamily25; 
            EndPageButton.FontSize = ButtonFdHeight;
            RahuLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            RahuLabel.FontSize = GlobalState.FontScheme.TextSize03;
            // From here to HouseAsPerButton, the astrology option buttons show localised array
            // text and keep TextFamily03 at TextSize03.
            RahuButton.FontFamily = GlobalState.FontScheme.TextFamily03; 
            RahuButton.FontSize = GlobalState.FontScheme.TextSize03;
            CombustLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            CombustLabel.FontSize = GlobalState.FontScheme.TextSize03;
            CombustButton.FontFamily = GlobalState.FontScheme.TextFamily03; 
            CombustButton.FontSize = GlobalState.FontScheme.TextSize03;
            CalendarLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            CalendarLabel.FontSize = GlobalState.FontScheme.TextSize03;
            CalendarButton.FontFamily = GlobalState.FontScheme.TextFamily03; 
            CalendarButton.FontSize = GlobalState.FontScheme.TextSize03;
            AshtottariLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            AshtottariLabel.FontSize = GlobalState.FontScheme.TextSize03;
            AshtottariButton.FontFamily = GlobalState.FontScheme.TextFamily03; 
            AshtottariButton.FontSize = GlobalState.FontScheme.TextSize03;
            MatchingStyleLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            MatchingStyleLabel.FontSize = GlobalState.FontScheme.TextSize03;
            MatchingStyleButton.FontFamily = GlobalState.FontScheme.TextFamily03; 
            MatchingStyleButton.FontSize = GlobalState.FontScheme.TextSize03;
            VarshphalLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            VarshphalLabel.FontSize = GlobalState.FontScheme.TextSize03;
            VarshphalButton.FontFamily = GlobalState.FontScheme.TextFamily03; 
            VarshphalButton.FontSize = GlobalState.FontScheme.TextSize03;
            AshtakvargaLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            AshtakvargaLabel.FontSize = GlobalState.FontScheme.TextSize03;
            AshtakvargaButton.FontFamily = GlobalState.FontScheme.TextFamily03; 
            AshtakvargaButton.FontSize = GlobalState.FontScheme.TextSize03;
            RasiOrderLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            RasiOrderLabel.FontSize = GlobalState.FontScheme.TextSize03;
            RasiOrderButton.FontFamily = GlobalState.FontScheme.TextFamily03; 
            RasiOrderButton.FontSize = GlobalState.FontScheme.TextSize03;
            PlanetOrderLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            PlanetOrderLabel.FontSize = GlobalState.FontScheme.TextSize03;
            PlanetOrderButton.FontFamily = GlobalState.FontScheme.TextFamily03; 
            PlanetOrderButton.FontSize = GlobalState.FontScheme.TextSize03;
            HouseAsPerLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            HouseAsPerLabel.FontSize = GlobalState.FontScheme.TextSize03;
            HouseAsPerButton.FontFamily = GlobalState.FontScheme.TextFamily03; 
            HouseAsPerButton.FontSize = GlobalState.FontScheme.TextSize03;
            ChartDegLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            ChartDegLabel.FontSize = GlobalState.FontScheme.TextSize03;
            // The degree buttons show "True", "False" or "Default" and follow ButtonFdHeight, like
            // the other name and text buttons.
            ChartDegButton.FontFamily = GlobalState.FontScheme.TextFamily25; 
            ChartDegButton.FontSize = ButtonFdHeight;
            HouseDegLabel.FontFamily = GlobalState.FontScheme.TextFamily03; 
            HouseDegLabel.FontSize = GlobalState.FontScheme.TextSize03;
            HouseDegButton.FontFamily = GlobalState.FontScheme.TextFamily25; 
            HouseDegButton.FontSize = ButtonFdHeight;
            // Save, Delete and Cancel keep TextSize03 for every language type.
            SaveButton.FontFamily = GlobalState.FontScheme.TextFamily03; 
            SaveButton.FontSize = GlobalState.FontScheme.TextSize03;
            DeleteButton.FontFamily = GlobalState.FontScheme.TextFamily03; 
            DeleteButton.FontSize = GlobalState.FontScheme.TextSize03;
            CancelButton.FontFamily = GlobalState.FontScheme.TextFamily03; 
            CancelButton.FontSize = GlobalState.FontScheme.TextSize03;
        }

        /// <summary>
        /// Reads the stored style and sets each option button's starting state, colour and cycle
        /// limits. addToPageNo, ashtakId, paperSide and printerType are the current settings, used
        /// as state 2 and compared with the stored row. ashtakId must be 0..3, and paperSide and
        /// printerType must index StrPrintPage and StrSide.
        /// </summary>
        public void LoadPrintingStyle(string addToPageNo, int ashtakId, int paperSide, int printerType)
        {
            // Only single quotes are doubled. The name is matched with LIKE, so a '%' or '_' in it
            // acts as a pattern character.
            string strSql = "Select * from PrintingStyle where StyleName like '" + (GlobalState.PrintingStyleName ?? "").Replace("'", "''") + "'";
            // dtPrintingOpt keeps this result for the dialog's lifetime. Every click handler and
            // Save read Rows[0] from it, so the database is not queried again until Save or
            // Delete.
            dtPrintingOpt = DBModule.GetDataTable(strSql, "LeoMaster", true);
            // The four arguments are kept in fields because the click handlers and Save need them
            // after this method returns.
            AddToPageNostr = addToPageNo;
            mAshtakID = ashtakId;
            WhichSide = paperSide;
            WindowsPrinter = printerType;
            // Shows the style name beside the title.
            StyleNameLabel.Content = GlobalState.PrintingStyleName;

            // Styles for chart design
            if (dtPrintingOpt.Rows.Count > 0)
            {
                // Each option below follows the same scheme. If the stored value is the default,
                // the button starts at state 1 (green) with limits 1 and 2. If the stored value
                // equals the current setting, it starts at 0 (green) with limits 0 and 1.
                // Otherwise it starts at 2 (red) with limits 0 and 2. With no stored row it starts
                // red with limits 1 and 2.
                if (dtPrintingOpt.Rows[0]["StylesForChartDesign"].ToString() == "Default")
                {
                    // Example: a stored "Default" gives state 1 with fallback 1 and limit 2, so
                    // clicks go 1 → 2 → 1 and state 0 never comes up.
                    ChartDesignButton.Content = "Default";
                    ChartDesignButton.Background = new SolidColorBrush(Colors.Green);
                    StylesForChartDesignColor = 1;
                    mStylesForChartDesignForPrintYN = 2;
                    mStylesForChartDesignYN = 1;
                }
                else if (dtPrintingOpt.Rows[0]["StylesForChartDesign"].ToString() == GlobalState.ChartStyleName)
                {
                    // The stored name equals GlobalState.ChartStyleName, so the limits are 0 and
                    // 1, and clicks alternate between the stored name and "Default".
                    ChartDesignButton.Content = GlobalState.ChartStyleName;
                    ChartDesignButton.Background = new SolidColorBrush(Colors.Green);
                    StylesForChartDesignColor = 0;
                    mStylesForChartDesignForPrintYN = 1;
                    mStylesForChartDesignYN = 0;
                }
                else
                {
                    // The stored name differs. The button starts red on the current name, and
                    // clicks go 2 → 0 (stored, green) → 1 → 2, because 3 passes the limit and
                    // wraps to fallback 0.
                    ChartDesignButton.Content = GlobalState.ChartStyleName;
                    ChartDesignButton.Background = new SolidColorBrush(Colors.Red);
                    StylesForChartDesignColor = 0;
                    mStylesForChartDesignForPrintYN = 2;
                    mStylesForChartDesignYN = 2;
                }
            }
            else
            {
                // There is no stored style, so state 0 must be unreachable: the fallback is 1 and
                // the upper limit 2.
                ChartDesignButton.Content = GlobalState.ChartStyleName;
                ChartDesignButton.Background = new SolidColorBrush(Colors.Red);
                StylesForChartDesignColor = 1;
                mStylesForChartDesignForPrintYN = 2;
                mStylesForChartDesignYN = 2;
            }

            // Chart style
            if (dtPrintingOpt.Rows.Count > 0)
            {
                // In numeric columns, 100 marks "use the default" rather than a real option index.
                if (Convert.ToByte(dtPrintingOpt.Rows[0]["ChartStyle"]) == 100)
                {
                    // Convert.ToByte throws if the column holds DBNull or a value above 255, so a
                    // stored row must have this column filled.
                    ChartStyleButton.Content = StrYesNO;
                    ChartStyleButton.Background = new SolidColorBrush(Colors.Green);
                    ChartStyleColor = 1;
                    mChartStyleForPrintYN = 2;
                    mChartStyleYN = 1;
                }
                else if (Convert.ToByte(dtPrintingOpt.Rows[0]["ChartStyle"]) == GlobalFunction.OptChartStyle)
                {
                    // OptChartStyle indexes StrChartStyle here, so it must be below the number of
                    // segments in the chart style resource.
                    ChartStyleButton.Content = StrChartStyle[GlobalFunction.OptChartStyle];
                    ChartStyleButton.Background = new SolidColorBrush(Colors.Green);
                    ChartStyleColor = 0;
                    mChartStyleForPrintYN = 1;
                    mChartStyleYN = 0;
                }
                else
                {
                    // Red here means the stored chart style is neither the 100 marker nor the
                    // current style, and the button offers the current one.
                    ChartStyleButton.Content = StrChartStyle[GlobalFunction.OptChartStyle];
                    ChartStyleButton.Background = new SolidColorBrush(Colors.Red);
                    ChartStyleColor = 0;
                    mChartStyleForPrintYN = 2;
                    mChartStyleYN = 2;
                }
            }
            else
            {
                // With no stored row, the current chart style is shown in red, and clicks go 2 → 1
                // → 2, since the fallback is 1.
                ChartStyleButton.Content = StrChartStyle[GlobalFunction.OptChartStyle];
                ChartStyleButton.Background = new SolidColorBrush(Colors.Red);
                ChartStyleColor = 1;
                mChartStyleForPrintYN = 2;
                mChartStyleYN = 2;
            }

            // Paper
            if (dtPrintingOpt.Rows.Count > 0)
            {
                // Paper is the one text option whose match with the current value is tested before
                // the "Default" check. This matters only when PageName is itself "Default": the
                // button then starts at state 0 with limits 0 and 1.
                if (dtPrintingOpt.Rows[0]["Paper"].ToString() == GlobalState.PageName)
                {
                    PaperButton.Content = GlobalState.PageName;
                    PaperButton.Background = new SolidColorBrush(Colors.Green);
                    PaperColor = 0;
                    mPaperForPrintYN = 1;
                    mPaperYN = 0;
                }
                else if (dtPrintingOpt.Rows[0]["Paper"].ToString() == "Default")
                {
                    // The stored text is shown, which in this branch is always "Default".
                    PaperButton.Content = dtPrintingOpt.Rows[0]["Paper"].ToString();
                    PaperButton.Background = new SolidColorBrush(Colors.Green);
                    PaperColor = 1;
                    mPaperForPrintYN = 2;
                    mPaperYN = 1;
                }
                else
                {
                    PaperButton.Content = GlobalState.PageName;
                    PaperButton.Background = new SolidColorBrush(Colors.Red);
                    PaperColor = 0;
                    mPaperForPrintYN = 2;
                    mPaperYN = 2;
                }
            }
            else
            {
                // With no stored row, the current page name is shown in red, and clicks alternate
                // between it and "Default".
                PaperButton.Content = GlobalState.PageName;
                PaperButton.Background = new SolidColorBrush(Colors.Red);
                PaperColor = 1;
                mPaperForPrintYN = 2;
                mPaperYN = 2;
            }

            // Paper side
            if (dtPrintingOpt.Rows.Count > 0)
            {
                // The no-row branch starts this option at state 1 (default), unlike string
                // options, which start at 2. Save then writes 100 unless the user clicks.
                if (Convert.ToInt32(dtPrintingOpt.Rows[0]["PaperSide"]) == 100)
                {
                    // For paper side, the default state shows StrYesNO, while printer type below
                    // shows the literal "Default".
                    PaperSideButton.Content = StrYesNO;
                    PaperSideButton.Background = new SolidColorBrush(Colors.Green);
                    PaperSideColor = 1;
                    mPaperSideForPrintYN = 2;
                    mPaperSideYN = 1;
                }
                else if (Convert.ToInt32(dtPrintingOpt.Rows[0]["PaperSide"]) == paperSide)
                {
                    // StrPrintPage[paperSide] needs paperSide to be within the print page
                    // resource's segments.
                    PaperSideButton.Content = StrPrintPage[paperSide];
                    PaperSideButton.Background = new SolidColorBrush(Colors.Green);
                    PaperSideColor = 0;
                    mPaperSideForPrintYN = 1;
                    mPaperSideYN = 0;
                }
                else
                {
                    PaperSideButton.Content = StrPrintPage[paperSide];
                    PaperSideButton.Background = new SolidColorBrush(Colors.Red);
                    PaperSideColor = 0;
                    mPaperSideForPrintYN = 2;
                    mPaperSideYN = 2;
                }
            }
            else
            {
                // This starts at state 1, so the default label is shown even though the colour is
                // red.
                PaperSideButton.Content = StrYesNO;
                PaperSideButton.Background = new SolidColorBrush(Colors.Red);
                PaperSideColor = 1;
                mPaperSideForPrintYN = 2;
                mPaperSideYN = 1;
            }

            // Printer type
            if (dtPrintingOpt.Rows.Count > 0)
            {
                // A stored PrinterType of 100 shows "Default"; 0 or 1 indexes StrSide.
                if (Convert.ToInt32(dtPrintingOpt.Rows[0]["PrinterType"]) == 100)
                {
                    // The default marker for printer type shows the literal "Default", matching
                    // what btnPrintWinPrinter_Click shows in state 1.
                    PrinterTypeButton.Content = "Default";
                    PrinterTypeButton.Background = new SolidColorBrush(Colors.Green);
                    WindowsPrinterColor = 1;
                    mWindowsPrinterForPrintYN = 2;
                    mWindowsPrinterYN = 1;
                }
                else if (Convert.ToInt32(dtPrintingOpt.Rows[0]["PrinterType"]) == printerType)
                {
                    // printerType must be 0 or 1 here, because StrSide holds only "Simplex" and
                    // "Duplex".
                    PrinterTypeButton.Content = StrSide[printerType];
                    PrinterTypeButton.Background = new SolidColorBrush(Colors.Green);
                    WindowsPrinterColor = 0;
                    mWindowsPrinterForPrintYN = 1;
                    mWindowsPrinterYN = 0;
                }
                else
                {
                    PrinterTypeButton.Content = StrSide[printerType];
                    PrinterTypeButton.Background = new SolidColorBrush(Colors.Red);
                    WindowsPrinterColor = 0;
                    mWindowsPrinterForPrintYN = 2;
                    mWindowsPrinterYN = 2;
                }
            }
            else
            {
                // With no stored row, this starts at state 1 like PaperSide, so Save writes 100
                // unless the user clicks. A first click moves to state 2 and shows StrSide of the
                // printer type.
                PrinterTypeButton.Content = "Default";
                PrinterTypeButton.Background = new SolidColorBrush(Colors.Red);
                WindowsPrinterColor = 1;
                mWindowsPrinterForPrintYN = 2;
                mWindowsPrinterYN = 1;
            }

            // Print colour
            if (dtPrintingOpt.Rows.Count > 0)
            {
                // Print colour follows the usual text-option order: "Default" first, then equality
                // with GlobalState.PrintColorScheme.
                if (dtPrintingOpt.Rows[0]["PrintColor"].ToString() == "Default")
                {
                    PrintColorButton.Content = "Default";
                    PrintColorButton.Background = new SolidColorBrush(Colors.Green);
                    PrintColorColor = 1;
                    mPrintColorForPrintYN = 2;
                    mPrintColorYN = 1;
                }
                else if (dtPrintingOpt.Rows[0]["PrintColor"].ToString() == GlobalState.PrintColorScheme)
                {
                    PrintColorButton.Content = GlobalState.PrintColorScheme;
                    PrintColorButton.Background = new SolidColorBrush(Colors.Green);
                    PrintColorColor = 0;
                    mPrintColorForPrintYN = 1;
                    mPrintColorYN = 0;
                }
                else
                {
                    PrintColorButton.Content = GlobalState.PrintColorScheme;
                    PrintColorButton.Background = new SolidColorBrush(Colors.Red);
                    PrintColorColor = 0;
                    mPrintColorForPrintYN = 2;
                    mPrintColorYN = 2;
                }
            }
            else
            {
                // With no stored row, the current scheme is shown in red at state 2. Because the
                // fallback is 1, clicks alternate between the scheme and "Default".
                PrintColorButton.Content = GlobalState.PrintColorScheme;
                PrintColorButton.Background = new SolidColorBrush(Colors.Red);
                PrintColorColor = 1;
                mPrintColorForPrintYN = 2;
                mPrintColorYN = 2;
            }

            // Finds the ArrCulture position for the current language. The last match wins, and if
            // nothing matches, WhichLanguage keeps its previous value (0 on first load).
            for (int p = 0; p < GlobalState.InstalledLanguageCodes.Length; p++)
            {
                // Example: with InstalledLanguageCodes {0, 2, 5} and LanguageIndex 5,
                // WhichLanguage becomes 2 and ArrCulture[2] is the name shown.
                if (GlobalState.InstalledLanguageCodes[p] == GlobalState.LanguageIndex)
                {
                    WhichLanguage = p;
                }
            }

            // Language
            if (dtPrintingOpt.Rows.Count > 0)
            {
                // LanguageCode stores the language index itself, not the ArrCulture position, so
                // the comparison uses LanguageIndex while the display uses WhichLanguage.
                if (Convert.ToInt32(dtPrintingOpt.Rows[0]["LanguageCode"]) == 100)
                {
                    // Unlike most numeric options, the language default shows the literal
                    // "Default" rather than StrYesNO.
                    LanguageButton.Content = "Default";
                    LanguageButton.Background = new SolidColorBrush(Colors.Green);
                    LanguageCodeColor = 1;
                    mLanguageCodeForPrintYN = 2;
                    mLanguageCodeYN = 1;
                }
                else if (Convert.ToInt32(dtPrintingOpt.Rows[0]["LanguageCode"]) == GlobalState.LanguageIndex)
                {
                    // The stored code matched LanguageIndex, so the name at WhichLanguage is also
                    // the stored language's name.
                    LanguageButton.Content = ArrCulture[WhichLanguage];
                    LanguageButton.Background = new SolidColorBrush(Colors.Green);
                    LanguageCodeColor = 0;
                    mLanguageCodeForPrintYN = 1;
                    mLanguageCodeYN = 0;
                }
                else
                {
                    LanguageButton.Content = ArrCulture[WhichLanguage];
                    LanguageButton.Background = new SolidColorBrush(Colors.Red);
                    LanguageCodeColor = 0;
                    mLanguageCodeForPrintYN = 2;
                    mLanguageCodeYN = 2;
                }
            }
            else
            {
                // With no stored row, the current language's name is shown in red, cycling between
                // it (state 2) and "Default" (state 1).
                LanguageButton.Content = ArrCulture[WhichLanguage];
                LanguageButton.Background = new SolidColorBrush(Colors.Red);
                LanguageCodeColor = 1;
                mLanguageCodeForPrintYN = 2;
                mLanguageCodeYN = 2;
            }

            // Print font
            if (dtPrintingOpt.Rows.Count > 0)
            {
                // Print font compares the stored text with GlobalState.PrintFontScheme after the
                // "Default" check.
                if (dtPrintingOpt.Rows[0]["PrintFont"].ToString() == "Default")
                {
                    PrintFontButton.Content = "Default";
                    PrintFontButton.Background = new SolidColorBrush(Colors.Green);
                    PrintFontColor = 1;
                    mPrintFontForPrintYN = 2;
                    mPrintFontYN = 1;
                }
                else if (dtPrintingOpt.Rows[0]["PrintFont"].ToString() == GlobalState.PrintFontScheme)
                {
                    // The comparison is C# string equality, which is ordinal and case-sensitive,
                    // so "Arial" and "arial" count as different and give the red branch.
                    PrintFontButton.Content = GlobalState.PrintFontScheme;
                    PrintFontButton.Background = new SolidColorBrush(Colors.Green);
                    PrintFontColor = 0;
                    mPrintFontForPrintYN = 1;
                    mPrintFontYN = 0;
                }
                else
                {
                    PrintFontButton.Content = GlobalState.PrintFontScheme;
                    PrintFontButton.Background = new SolidColorBrush(Colors.Red);
                    PrintFontColor = 0;
                    mPrintFontForPrintYN = 2;
                    mPrintFontYN = 2;
                }
            }
            else
            {
                PrintFontButton.Content = GlobalState.PrintFontScheme;
                PrintFontButton.Background = new SolidColorBrush(Colors.Red);
                PrintFontColor = 1;
                mPrintFontForPrintYN = 2;
                mPrintFontYN = 2;
            }

            // Print border
            if (dtPrintingOpt.Rows.Count > 0)
            {
                // Print border uses the same scheme, compared against GlobalState.PrintBorderName.
                if (dtPrintingOpt.Rows[0]["PrintBorder"].ToString() == "Default")
                {
                    PrintBorderButton.Content = "Default";
                    PrintBorderButton.Background = new SolidColorBrush(Colors.Green);
                    PrintBorderColor = 1;
                    mPrintBorderForPrintYN = 2;
                    mPrintBorderYN = 1;
                }
                else if (dtPrintingOpt.Rows[0]["PrintBorder"].ToString() == GlobalState.PrintBorderName)
                {
                    PrintBorderButton.Content = GlobalState.PrintBorderName;
                    PrintBorderButton.Background = new SolidColorBrush(Colors.Green);
                    PrintBorderColor = 0;
                    mPrintBorderForPrintYN = 1;
                    mPrintBorderYN = 0;
                }
                else
                {
                    PrintBorderButton.Content = GlobalState.PrintBorderName;
                    PrintBorderButton.Background = new SolidColorBrush(Colors.Red);
                    PrintBorderColor = 0;
                    mPrintBorderForPrintYN = 2;
                    mPrintBorderYN = 2;
                }
            }
            else
            {
                PrintBorderButton.Content = GlobalState.PrintBorderName;
                PrintBorderButton.Background = new SolidColorBrush(Colors.Red);
                PrintBorderColor = 1;
                mPrintBorderForPrintYN = 2;
                mPrintBorderYN = 2;
            }

            // Display colour
            if (dtPrintingOpt.Rows.Count > 0)
            {
                // Display colour is compared with DisplayColorSchemeAlt, and the same property
                // supplies the state-2 text in BtnDispTheme_Click.
                if (dtPrintingOpt.Rows[0]["DisplayColor"].ToString() == "Default")
                {
                    DisplayColorButton.Content = "Default";
                    DisplayColorButton.Background = new SolidColorBrush(Colors.Green);
                    DisplayThemeColor = 1;
                    mDisplayColorForPrintYN = 2;
                    mDisplayColorYN = 1;
                }
                else if (dtPrintingOpt.Rows[0]["DisplayColor"].ToString() == GlobalState.DisplayColorSchemeAlt)
                {
                    // Green here shows the scheme name from GlobalState, which equals the stored
                    // text.
                    DisplayColorButton.Content = GlobalState.DisplayColorSchemeAlt;
                    DisplayColorButton.Background = new SolidColorBrush(Colors.Green);
                    DisplayThemeColor = 0;
                    mDisplayColorForPrintYN = 1;
                    mDisplayColorYN = 0;
                }
                else
                {
                    DisplayColorButton.Content = GlobalState.DisplayColorSchemeAlt;
                    DisplayColorButton.Background = new SolidColorBrush(Colors.Red);
                    DisplayThemeColor = 0;
                    mDisplayColorForPrintYN = 2;
                    mDisplayColorYN = 2;
                }
            }
            else
            {
                DisplayColorButton.Content = GlobalState.DisplayColorSchemeAlt;
                DisplayColorButton.Background = new SolidColorBrush(Colors.Red);
                DisplayThemeColor = 1;
                mDisplayColorForPrintYN = 2;
                mDisplayColorYN = 2;
            }

            // Display border
            if (dtPrintingOpt.Rows.Count > 0)
            {
                // Display border uses the same scheme, compared against
                // GlobalState.DisplayBorderName.
                if (dtPrintingOpt.Rows[0]["DisplayBorder"].ToString() == "Default")
                {
                    DisplayBorderButton.Content = "Default";
                    DisplayBorderButton.Background = new SolidColorBrush(Colors.Green);
                    DisplayBorderColor = 1;
                    mDisplayBorderForPrintYN = 2;
                    mDisplayBorderYN = 1;
                }
                else if (dtPrintingOpt.Rows[0]["DisplayBorder"].ToString() == GlobalState.DisplayBorderName)
                {
                    DisplayBorderButton.Content = GlobalState.DisplayBorderName;
                    DisplayBorderButton.Background = new SolidColorBrush(Colors.Green);
                    DisplayBorderColor = 0;
                    mDisplayBorderForPrintYN = 1;
                    mDisplayBorderYN = 0;
                }
                else
                {
                    DisplayBorderButton.Content = GlobalState.DisplayBorderName;
                    DisplayBorderButton.Background = new SolidColorBrush(Colors.Red);
                    DisplayBorderColor = 0;
                    mDisplayBorderForPrintYN = 2;
                    mDisplayBorderYN = 2;
                }
            }
            else
            {
                // With no stored row, the current display border name starts in red at state 2
                // with fallback 1.
                DisplayBorderButton.Content = GlobalState.DisplayBorderName;
                DisplayBorderButton.Background = new SolidColorBrush(Colors.Red);
                DisplayBorderColor = 1;
                mDisplayBorderForPrintYN = 2;
                mDisplayBorderYN = 2;
            }

            // Table format
            if (dtPrintingOpt.Rows.Count > 0)
            {
                // The 100 check comes first because Convert.ToBoolean treats any nonzero value,
                // including 100, as true.
                if (Convert.ToInt32(dtPrintingOpt.Rows[0]["TableFormat"]) == 100)
                {
                    // The default shows the literal "Default" for TableFormat and both degree
                    // options, whereas the numeric astrology options show StrYesNO.
                    TableFormatButton.Content = "Default";
                    TableFormatButton.Background = new SolidColorBrush(Colors.Green);
                    TableFormatColor = 1;
                    mTableFormatForPrintYN = 2;
                    mTableFormatYN = 1;
                }
                else if (Convert.ToBoolean(dtPrintingOpt.Rows[0]["TableFormat"]) == LeoPrinting.GetBordersEnabled())
                {
                    // A stored 0 or 1 is read as false or true. For example, a stored 1 with
                    // borders enabled lands here in green. The texts "True" and "False" are not
                    // localised.
                    TableFormatButton.Content = LeoPrinting.GetBordersEnabled() ? "True" : "False";
                    TableFormatButton.Background = new SolidColorBrush(Colors.Green);
                    TableFormatColor = 0;
                    mTableFormatForPrintYN = 1;
                    mTableFormatYN = 0;
                }
                else
                {
                    TableFormatButton.Content = LeoPrinting.GetBordersEnabled() ? "True" : "False";
                    TableFormatButton.Background = new SolidColorBrush(Colors.Red);
                    TableFormatColor = 0;
                    mTableFormatForPrintYN = 2;
                    mTableFormatYN = 2;
                }
            }
            else
            {
                // With no stored row, this starts at state 1 showing "Default" in red, so Save
                // writes 100 unless the user clicks.
                TableFormatButton.Content = "Default";
                TableFormatButton.Background = new SolidColorBrush(Colors.Red);
                TableFormatColor = 1;
                mTableFormatForPrintYN = 2;
                mTableFormatYN = 1;
            }

            // Add to page number
            if (dtPrintingOpt.Rows.Count > 0)
            {
                // AddToPageNo is stored as text and compared as a string with the value passed in.
                if (dtPrintingOpt.Rows[0]["AddToPageNo"].ToString() == "Default")
                {
                    AddToPageButton.Content = "Default";
                    AddToPageButton.Background = new SolidColorBrush(Colors.Green);
                    AddToPageNoColor = 1;
                    mAddToPageNoForPrintYN = 2;
                    mAddToPageNoYN = 1;
                }
                else if (dtPrintingOpt.Rows[0]["AddToPageNo"].ToString() == addToPageNo)
                {
                    // Example: stored "1" and addToPageNo "1" match, but stored "01" would not,
                    // because both sides are compared as plain text.
                    AddToPageButton.Content = addToPageNo;
                    AddToPageButton.Background = new SolidColorBrush(Colors.Green);
                    AddToPageNoColor = 0;
                    mAddToPageNoForPrintYN = 1;
                    mAddToPageNoYN = 0;
                }
                else
                {
                    AddToPageButton.Content = addToPageNo;
                    AddToPageButton.Background = new SolidColorBrush(Colors.Red);
                    AddToPageNoColor = 0;
                    mAddToPageNoForPrintYN = 2;
                    mAddToPageNoYN = 2;
                }
            }
            else
            {
                // With no stored row, this starts at state 1, so the button shows "Default" and
                // Save would store that text.
                AddToPageButton.Content = "Default";
                AddToPageButton.Background = new SolidColorBrush(Colors.Red);
                AddToPageNoColor = 1;
                mAddToPageNoForPrintYN = 2;
                mAddToPageNoYN = 1;
            }

            // End page
            if (dtPrintingOpt.Rows.Count > 0)
            {
                // End page uses the usual text-option order, compared against
                // GlobalState.EndPageName.
                if (dtPrintingOpt.Rows[0]["EndPage"].ToString() == "Default")
                {
                    EndPageButton.Content = "Default";
                    EndPageButton.Background = new SolidColorBrush(Colors.Green);
                    EndPageColor = 1;
                    mEndPageForPrintYN = 2;
                    mEndPageYN = 1;
                }
                else if (dtPrintingOpt.Rows[0]["EndPage"].ToString() == GlobalState.EndPageName)
                {
                    EndPageButton.Content = GlobalState.EndPageName;
                    EndPageButton.Background = new SolidColorBrush(Colors.Green);
                    EndPageColor = 0;
                    mEndPageForPrintYN = 1;
                    mEndPageYN = 0;
                }
                else
                {
                    EndPageButton.Content = GlobalState.EndPageName;
                    EndPageButton.Background = new SolidColorBrush(Colors.Red);
                    EndPageColor = 0;
                    mEndPageForPrintYN = 2;
                    mEndPageYN = 2;
                }
            }
            else
            {
                // With no stored row, this starts at state 2 on EndPageName, so Save stores that
                // name unless the user clicks to "Default".
                EndPageButton.Content = GlobalState.EndPageName;
                EndPageButton.Background = new SolidColorBrush(Colors.Red);
                EndPageColor = 1;
                mEndPageForPrintYN = 2;
                mEndPageYN = 2;
            }

            // Ayanamsa
            if (dtPrintingOpt.Rows.Count > 0)
            {
                if (dtPrintingOpt.Rows[0]["Ayanamsa"].ToString() == "Default")
                {
                    AyanamsaButton.Content = "Default";
                    AyanamsaButton.Background = new SolidColorBrush(Colors.Green);
                    AyanamsaColor = 1;
                    mAyanamsaForPrintYN = 2;
                    mAyanamsaYN = 1;
                }
                else if (dtPrintingOpt.Rows[0]["Ayanamsa"].ToString() == GlobalFunction.OptAyanamsaName.ToString())
                {
                    // The match uses the text of OptAyanamsaName, but the label comes from
                    // AyanamsaNames at OptAyanamsaIndex. Save's state 2 writes
                    // Astronomy.GetAyanamsaChar of that index, so the two forms have to agree for
                    // a freshly saved style to reload in green.
                    AyanamsaButton.Content = GlobalState.AyanamsaNames[GlobalFunction.OptAyanamsaIndex];
                    AyanamsaButton.Background = new SolidColorBrush(Colors.Green);
                    AyanamsaColor = 0;
                    mAyanamsaForPrintYN = 1;
                    mAyanamsaYN = 0;
                }
                else
                {
                    AyanamsaButton.Content = GlobalState.AyanamsaNames[GlobalFunction.OptAyanamsaIndex];
                    AyanamsaButton.Background = new SolidColorBrush(Colors.Red);
                    AyanamsaColor = 0;
                    mAyanamsaForPrintYN = 2;
                    mAyanamsaYN = 2;
                }
            }
            else
            {
                // There is no stored row, so this starts at state 1 and would save "Default"
                // unless clicked.
                AyanamsaButton.Content = "Default";
                // Red with "Default" tells the user that no stored value exists. A first click
                // moves to state 2 and shows the current ayanamsa name.
                AyanamsaButton.Background = new SolidColorBrush(Colors.Red);
                AyanamsaColor = 1;
                mAyanamsaForPrintYN = 2;
                mAyanamsaYN = 1;
            }

            // Ayanamsa for KP
            if (dtPrintingOpt.Rows.Count > 0)
            {
                if (dtPrintingOpt.Rows[0]["ForKPAyan"].ToString() == "Default")
                {
                    KpAyanamsaButton.Content = "Default";
                    KpAyanamsaButton.Background = new SolidColorBrush(Colors.Green);
                    AyanamsaColorForKP = 1;
                    mForKPAyanForPrintYN = 2;
                    mForKPAyanYN = 1;
                }
                else if (dtPrintingOpt.Rows[0]["ForKPAyan"].ToString() == GlobalFunction.OptAyanamsaNameForPrinting.ToString())
                {
                    // The KP option uses the ForPrinting variants of the same name and index pair
                    // for both the comparison and the label.
                    KpAyanamsaButton.Content = GlobalState.AyanamsaNames[GlobalFunction.OptAyanamsaIndexForPrinting];
                    KpAyanamsaButton.Background = new SolidColorBrush(Colors.Green);
                    AyanamsaColorForKP = 0;
                    mForKPAyanForPrintYN = 1;
                    mForKPAyanYN = 0;
                }
                else
                {
                    KpAyanamsaButton.Content = GlobalState.AyanamsaNames[GlobalFunction.OptAyanamsaIndexForPrinting];
                    KpAyanamsaButton.Background = new SolidColorBrush(Colors.Red);
                    AyanamsaColorForKP = 0;
                    mForKPAyanForPrintYN = 2;
                    mForKPAyanYN = 2;
                }
            }
            else
            {
                // With no stored row, this starts at state 1, like the Ayanamsa option above.
                KpAyanamsaButton.Content = "Default";
                KpAyanamsaButton.Background = new SolidColorBrush(Colors.Red);
                AyanamsaColorForKP = 1;
                mForKPAyanForPrintYN = 2;
                mForKPAyanYN = 1;
            }

            // Rahu
            if (dtPrintingOpt.Rows.Count > 0)
            {
                if (Convert.ToInt32(dtPrintingOpt.Rows[0]["Rahu"]) == 100)
                {
                    // The 100 check comes before the boolean test for the same reason as with
                    // TableFormat: Convert.ToBoolean would read 100 as true.
                    RahuButton.Content = StrYesNO;
                    RahuButton.Background = new SolidColorBrush(Colors.Green);
                    RahuColor = 1;
                    mRahuForPrintYN = 2;
                    mRahuYN = 1;
                }
                else if (Convert.ToBoolean(dtPrintingOpt.Rows[0]["Rahu"]) == GlobalFunction.OptRahu)
                {
                    // The stored 0 or 1 equals OptRahu here, and the label is picked from StrRahu
                    // according to OptRahu.
                    RahuButton.Content = GlobalFunction.OptRahu ? StrRahu[0] : StrRahu[1];
                    RahuButton.Background = new SolidColorBrush(Colors.Green);
                    RahuColor = 0;
                    mRahuForPrintYN = 1;
                    mRahuYN = 0;
                }
                else
                {
                    RahuButton.Content = GlobalFunction.OptRahu ? StrRahu[0] : StrRahu[1];
                    RahuButton.Background = new SolidColorBrush(Colors.Red);
                    RahuColor = 0;
                    mRahuForPrintYN = 2;
                    mRahuYN = 2;
                }
            }
            else
            {
                // With no stored row, StrYesNO is shown in red at state 1. The numeric astrology
                // options from Combust to HouseAsPer all start this way without a row.
                RahuButton.Content = StrYesNO;
                RahuButton.Background = new SolidColorBrush(Colors.Red);
                RahuColor = 1;
                mRahuForPrintYN = 2;
                mRahuYN = 1;
            }

            // Combust
            if (dtPrintingOpt.Rows.Count > 0)
            {
                if (Convert.ToInt32(dtPrintingOpt.Rows[0]["Combust"]) == 100)
                {
                    CombustButton.Content = StrYesNO;
                    CombustButton.Background = new SolidColorBrush(Colors.Green);
                    CombustColor = 1;
                    mCombustForPrintYN = 2;
                    mCombustYN = 1;
                }
                else if (Convert.ToInt32(dtPrintingOpt.Rows[0]["Combust"]) == GlobalFunction.OptCombustionMode)
                {
                    // OptCombustionMode is both the value compared with the stored column and the
                    // index into StrCombust.
                    CombustButton.Content = StrCombust[GlobalFunction.OptCombustionMode];
                    CombustButton.Background = new SolidColorBrush(Colors.Green);
                    CombustColor = 0;
                    mCombustForPrintYN = 1;
                    mCombustYN = 0;
                }
                else
                {
                    CombustButton.Content = StrCombust[GlobalFunction.OptCombustionMode];
                    CombustButton.Background = new SolidColorBrush(Colors.Red);
                    CombustColor = 0;
                    mCombustForPrintYN = 2;
                    mCombustYN = 2;
                }
            }
            else
            {
                CombustButton.Content = StrYesNO;
                CombustButton.Background = new SolidColorBrush(Colors.Red);
                CombustColor = 1;
                mCombustForPrintYN = 2;
                mCombustYN = 1;
            }

            // Calendar
            if (dtPrintingOpt.Rows.Count > 0)
            {
                if (Convert.ToInt32(dtPrintingOpt.Rows[0]["Calender"]) == 100)
                {
                    CalendarButton.Content = StrYesNO;
                    CalendarButton.Background = new SolidColorBrush(Colors.Green);
                    CalenderColor = 1;
                    mCalenderForPrintYN = 2;
                    mCalenderYN = 1;
                }
                else if (Convert.ToInt32(dtPrintingOpt.Rows[0]["Calender"]) == GlobalFunction.OptCalanderMode)
                {
                    // OptCalanderMode indexes StrCalander, so it must lie within the calendar
                    // resource's segments.
                    CalendarButton.Content = StrCalander[GlobalFunction.OptCalanderMode];
                    CalendarButton.Background = new SolidColorBrush(Colors.Green);
                    CalenderColor = 0;
                    mCalenderForPrintYN = 1;
                    mCalenderYN = 0;
                }
                else
                {
                    CalendarButton.Content = StrCalander[GlobalFunction.OptCalanderMode];
                    CalendarButton.Background = new SolidColorBrush(Colors.Red);
                    CalenderColor = 0;
                    mCalenderForPrintYN = 2;
                    mCalenderYN = 2;
                }
            }
            else
            {
                CalendarButton.Content = StrYesNO;
                CalendarButton.Background = new SolidColorBrush(Colors.Red);
                CalenderColor = 1;
                mCalenderForPrintYN = 2;
                mCalenderYN = 1;
            }

            // Ashtottari
            if (dtPrintingOpt.Rows.Count > 0)
            {
                if (Convert.ToInt32(dtPrintingOpt.Rows[0]["Ashtottari"]) == 100)
                {
                    AshtottariButton.Content = StrYesNO;
                    AshtottariButton.Background = new SolidColorBrush(Colors.Green);
                    AstottariColor = 1;
                    mAshtottariForPrintYN = 2;
                    mAshtottariYN = 1;
                }
                else if (Convert.ToInt32(dtPrintingOpt.Rows[0]["Ashtottari"]) == GlobalFunction.OptAshtottariMode)
                {
                    // OptAshtottariMode indexes StrAshtottari in both the green and the red
                    // branch.
                    AshtottariButton.Content = StrAshtottari[GlobalFunction.OptAshtottariMode];
                    AshtottariButton.Background = new SolidColorBrush(Colors.Green);
                    AstottariColor = 0;
                    mAshtottariForPrintYN = 1;
                    mAshtottariYN = 0;
                }
                else
                {
                    AshtottariButton.Content = StrAshtottari[GlobalFunction.OptAshtottariMode];
                    AshtottariButton.Background = new SolidColorBrush(Colors.Red);
                    AstottariColor = 0;
                    mAshtottariForPrintYN = 2;
                    mAshtottariYN = 2;
                }
            }
            else
            {
                AshtottariButton.Content = StrYesNO;
                AshtottariButton.Background = new SolidColorBrush(Colors.Red);
                AstottariColor = 1;
                mAshtottariForPrintYN = 2;
                mAshtottariYN = 1;
            }

            // Matching style
            if (dtPrintingOpt.Rows.Count > 0)
            {
                if (Convert.ToInt32(dtPrintingOpt.Rows[0]["MatchingStyle"]) == 100)
                {
                    MatchingStyleButton.Content = StrYesNO;
                    MatchingStyleButton.Background = new SolidColorBrush(Colors.Green);
                    MatchingStyleColor = 1;
                    mMatchingStyleForPrintYN = 2;
                    mMatchingStyleYN = 1;
                }
                else if (Convert.ToInt32(dtPrintingOpt.Rows[0]["MatchingStyle"]) == GlobalFunction.OptMatchingStyle)
                {
                    // OptMatchingStyle indexes StrMatch in both the green and the red branch.
                    MatchingStyleButton.Content = StrMatch[GlobalFunction.OptMatchingStyle];
                    MatchingStyleButton.Background = new SolidColorBrush(Colors.Green);
                    MatchingStyleColor = 0;
                    mMatchingStyleForPrintYN = 1;
                    mMatchingStyleYN = 0;
                }
                else
                {
                    MatchingStyleButton.Content = StrMatch[GlobalFunction.OptMatchingStyle];
                    MatchingStyleButton.Background = new SolidColorBrush(Colors.Red);
                    MatchingStyleColor = 0;
                    mMatchingStyleForPrintYN = 2;
                    mMatchingStyleYN = 2;
                }
            }
            else
            {
                MatchingStyleButton.Content = StrYesNO;
                MatchingStyleButton.Background = new SolidColorBrush(Colors.Red);
                MatchingStyleColor = 1;
                mMatchingStyleForPrintYN = 2;
                mMatchingStyleYN = 1;
            }

            // Varshphal
            if (dtPrintingOpt.Rows.Count > 0)
            {
                if (Convert.ToInt32(dtPrintingOpt.Rows[0]["Varshphal"]) == 100)
                {
                    VarshphalButton.Content = StrYesNO;
                    VarshphalButton.Background = new SolidColorBrush(Colors.Green);
                    VarshphalColor = 1;
                    mVarshphalForPrintYN = 2;
                    mVarshphalYN = 1;
                }
                else if (Convert.ToInt32(dtPrintingOpt.Rows[0]["Varshphal"]) == GlobalFunction.OptVarshphalMethod)
                {
                    // OptVarshphalMethod indexes StrVarshphalMethod in both the green and the red
                    // branch.
                    VarshphalButton.Content = StrVarshphalMethod[GlobalFunction.OptVarshphalMethod];
                    VarshphalButton.Background = new SolidColorBrush(Colors.Green);
                    VarshphalColor = 0;
                    mVarshphalForPrintYN = 1;
                    mVarshphalYN = 0;
                }
                else
                {
                    VarshphalButton.Content = StrVarshphalMethod[GlobalFunction.OptVarshphalMethod];
                    VarshphalButton.Background = new SolidColorBrush(Colors.Red);
                    VarshphalColor = 0;
                    mVarshphalForPrintYN = 2;
                    mVarshphalYN = 2;
                }
            }
            else
            {
                VarshphalButton.Content = StrYesNO;
                VarshphalButton.Background = new SolidColorBrush(Colors.Red);
                VarshphalColor = 1;
                mVarshphalForPrintYN = 2;
                mVarshphalYN = 1;
            }

            // Ashtakvarga
            if (dtPrintingOpt.Rows.Count > 0)
            {
                if (Convert.ToInt32(dtPrintingOpt.Rows[0]["Ashtakvarga"]) == 100)
                {
                    AshtakvargaButton.Content = StrYesNO;
                    AshtakvargaButton.Background = new SolidColorBrush(Colors.Green);
                    AshtakavargaColor = 1;
                    mAshtakvargaForPrintYN = 2;
                    mAshtakvargaYN = 1;
                }
                else if (Convert.ToInt32(dtPrintingOpt.Rows[0]["Ashtakvarga"]) == ashtakId)
                {
                    // ashtakId must be 0..3 because MultipleAyanamsaForKPAyan has four entries.
                    // For example, ashtakId 2 shows segment 0 joined to segment 2.
                    AshtakvargaButton.Content = MultipleAyanamsaForKPAyan[ashtakId];
                    AshtakvargaButton.Background = new SolidColorBrush(Colors.Green);
                    AshtakavargaColor = 0;
                    mAshtakvargaForPrintYN = 1;
                    mAshtakvargaYN = 0;
                }
                else
                {
                    AshtakvargaButton.Content = MultipleAyanamsaForKPAyan[ashtakId];
                    AshtakvargaButton.Background = new SolidColorBrush(Colors.Red);
                    AshtakavargaColor = 0;
                    mAshtakvargaForPrintYN = 2;
                    mAshtakvargaYN = 2;
                }
            }
            else
            {
                // With no stored row, this starts at state 1 on StrYesNO. The label for ashtakId
                // appears only after a click to state 2.
                AshtakvargaButton.Content = StrYesNO;
                AshtakvargaButton.Background = new SolidColorBrush(Colors.Red);
                AshtakavargaColor = 1;
                mAshtakvargaForPrintYN = 2;
                mAshtakvargaYN = 1;
            }

            // Rasi order
            if (dtPrintingOpt.Rows.Count > 0)
            {
                if (Convert.ToInt32(dtPrintingOpt.Rows[0]["RasiOrder"]) == 100)
                {
                    RasiOrderButton.Content = StrYesNO;
                    RasiOrderButton.Background = new SolidColorBrush(Colors.Green);
                    RasiOrderColor = 1;
                    mRasiOrderForPrintYN = 2;
                    mRasiOrderYN = 1;
                }
                else if (Convert.ToInt32(dtPrintingOpt.Rows[0]["RasiOrder"]) == GlobalFunction.OptAstRasiOrd)
                {
                    // OptAstRasiOrd indexes StrRasiOrder, so it must lie within that resource's
                    // segments.
                    RasiOrderButton.Content = StrRasiOrder[GlobalFunction.OptAstRasiOrd];
                    RasiOrderButton.Background = new SolidColorBrush(Colors.Green);
                    RasiOrderColor = 0;
                    mRasiOrderForPrintYN = 1;
                    mRasiOrderYN = 0;
                }
                else
                {
                    RasiOrderButton.Content = StrRasiOrder[GlobalFunction.OptAstRasiOrd];
                    RasiOrderButton.Background = new SolidColorBrush(Colors.Red);
                    RasiOrderColor = 0;
                    mRasiOrderForPrintYN = 2;
                    mRasiOrderYN = 2;
                }
            }
            else
            {
                RasiOrderButton.Content = StrYesNO;
                RasiOrderButton.Background = new SolidColorBrush(Colors.Red);
                RasiOrderColor = 1;
                mRasiOrderForPrintYN = 2;
                mRasiOrderYN = 1;
            }

            // Planet order
            if (dtPrintingOpt.Rows.Count > 0)
            {
                if (Convert.ToInt32(dtPrintingOpt.Rows[0]["PlanetOrder"]) == 100)
                {
                    PlanetOrderButton.Content = StrYesNO;
                    PlanetOrderButton.Background = new SolidColorBrush(Colors.Green);
                    PlanetOrderColor = 1;
                    mPlanetOrderForPrintYN = 2;
                    mPlanetOrderYN = 1;
                }
                else if (Convert.ToInt32(dtPrintingOpt.Rows[0]["PlanetOrder"]) == GlobalFunction.OptAstPlanetOrd)
                {
                    // OptAstPlanetOrd indexes StrPlanetOrder, so it must lie within that
                    // resource's segments.
                    PlanetOrderButton.Content = StrPlanetOrder[GlobalFunction.OptAstPlanetOrd];
                    PlanetOrderButton.Background = new SolidColorBrush(Colors.Green);
                    PlanetOrderColor = 0;
                    mPlanetOrderForPrintYN = 1;
                    mPlanetOrderYN = 0;
                }
                else
                {
                    PlanetOrderButton.Content = StrPlanetOrder[GlobalFunction.OptAstPlanetOrd];
                    PlanetOrderButton.Background = new SolidColorBrush(Colors.Red);
                    PlanetOrderColor = 0;
                    mPlanetOrderForPrintYN = 2;
                    mPlanetOrderYN = 2;
                }
            }
            else
            {
                PlanetOrderButton.Content = StrYesNO;
                PlanetOrderButton.Background = new SolidColorBrush(Colors.Red);
                PlanetOrderColor = 1;
                mPlanetOrderForPrintYN = 2;
                mPlanetOrderYN = 1;
            }

            // House as per
            if (dtPrintingOpt.Rows.Count > 0)
            {
                if (Convert.ToInt32(dtPrintingOpt.Rows[0]["HouseAsPer"]) == 100)
                {
                    HouseAsPerButton.Content = StrYesNO;
                    HouseAsPerButton.Background = new SolidColorBrush(Colors.Green);
                    AsPerColor = 1;
                    mHouseAsPerForPrintYN = 2;
                    mHouseAsPerYN = 1;
                }
                else if (Convert.ToInt32(dtPrintingOpt.Rows[0]["HouseAsPer"]) == GlobalFunction.OptAstHouse)
                {
                    // OptAstHouse indexes StrHouseAsPer, so it must lie within that resource's
                    // segments.
                    HouseAsPerButton.Content = StrHouseAsPer[GlobalFunction.OptAstHouse];
                    HouseAsPerButton.Background = new SolidColorBrush(Colors.Green);
                    AsPerColor = 0;
                    mHouseAsPerForPrintYN = 1;
                    mHouseAsPerYN = 0;
                }
                else
                {
                    HouseAsPerButton.Content = StrHouseAsPer[GlobalFunction.OptAstHouse];
                    HouseAsPerButton.Background = new SolidColorBrush(Colors.Red);
                    AsPerColor = 0;
                    mHouseAsPerForPrintYN = 2;
                    mHouseAsPerYN = 2;
                }
            }
            else
            {
                HouseAsPerButton.Content = StrYesNO;
                HouseAsPerButton.Background = new SolidColorBrush(Colors.Red);
                AsPerColor = 1;
                mHouseAsPerForPrintYN = 2;
                mHouseAsPerYN = 1;
            }

            // Chart degree
            if (dtPrintingOpt.Rows.Count > 0)
            {
                if (Convert.ToInt32(dtPrintingOpt.Rows[0]["ChartDeg"]) == 100)
                {
                    ChartDegButton.Content = "Default";
                    ChartDegButton.Background = new SolidColorBrush(Colors.Green);
                    ChartDBColor = 1;
                    mChartDegForPrintYN = 2;
                    mChartDegYN = 1;
                }
                else if (Convert.ToBoolean(dtPrintingOpt.Rows[0]["ChartDeg"]) == GlobalState.ShowChartDegrees)
                {
                    // A stored ChartDeg of 1 or 0 is compared as a boolean with ShowChartDegrees.
                    // For example, a stored 0 with ShowChartDegrees false gives a green "False".
                    ChartDegButton.Content = GlobalState.ShowChartDegrees ? "True" : "False";
                    ChartDegButton.Background = new SolidColorBrush(Colors.Green);
                    ChartDBColor = 0;
                    mChartDegForPrintYN = 1;
                    mChartDegYN = 0;
                }
                else
                {
                    ChartDegButton.Content = GlobalState.ShowChartDegrees ? "True" : "False";
                    ChartDegButton.Background = new SolidColorBrush(Colors.Red);
                    ChartDBColor = 0;
                    mChartDegForPrintYN = 2;
                    mChartDegYN = 2;
                }
            }
            else
            {
                // With no stored row, this starts at state 1 showing "Default". Both degree
                // options start this way.
                ChartDegButton.Content = "Default";
                ChartDegButton.Background = new SolidColorBrush(Colors.Red);
                ChartDBColor = 1;
                mChartDegForPrintYN = 2;
                mChartDegYN = 1;
            }

            // House degree
            if (dtPrintingOpt.Rows.Count > 0)
            {
                if (Convert.ToInt32(dtPrintingOpt.Rows[0]["HouseDeg"]) == 100)
                {
                    HouseDegButton.Content = "Default";
                    HouseDegButton.Background = new SolidColorBrush(Colors.Green);
                    MoveHouseDBColor = 1;
                    mHouseDegForPrintYN = 2;
                    mHouseDegYN = 1;
                }
                else if (Convert.ToBoolean(dtPrintingOpt.Rows[0]["HouseDeg"]) == GlobalState.ShowHouseDegrees)
                {
                    // House degree mirrors chart degree, comparing the stored 0 or 1 with
                    // ShowHouseDegrees.
                    HouseDegButton.Content = GlobalState.ShowHouseDegrees ? "True" : "False";
                    HouseDegButton.Background = new SolidColorBrush(Colors.Green);
                    MoveHouseDBColor = 0;
                    mHouseDegForPrintYN = 1;
                    mHouseDegYN = 0;
                }
                else
                {
                    HouseDegButton.Content = GlobalState.ShowHouseDegrees ? "True" : "False";
                    HouseDegButton.Background = new SolidColorBrush(Colors.Red);
                    MoveHouseDBColor = 0;
                    mHouseDegForPrintYN = 2;
                    mHouseDegYN = 2;
                }
            }
            else
            {
                // With no stored row, house degree starts at state 1 in red, so Save writes 100
                // unless the user clicks.
                HouseDegButton.Content = "Default";
                HouseDegButton.Background = new SolidColorBrush(Colors.Red);
                MoveHouseDBColor = 1;
                mHouseDegForPrintYN = 2;
                mHouseDegYN = 1;
            }
        }
 
        /// <summary>
        /// All option click handlers share one pattern. They advance the state by one and wrap to
        /// the fallback (the ...Color field) once it passes the ...ForPrintYN limit. Then they show
        /// the stored value in green (state 0), the default (state 1, green only if the stored
        /// value is the default), or the current setting in red (state 2). Example with fallback 0
        /// and limit 2: 0 → 1 → 2 → 0.
        /// </summary>
        private void btnEndPage_Click(object sender, RoutedEventArgs e)
        {
            // Increment before checking the limit. Checking first would show the same state twice
            // in a row.
            mEndPageYN += 1;
            // Before the increment the state is at most its limit of 2, so it reaches at most 3
            // before wrapping and the byte cannot overflow.
            if (mEndPageYN > mEndPageForPrintYN)
            {
                mEndPageYN = EndPageColor;
            }

            // State 0 is reachable only when the fallback is 0, which LoadPrintingStyle sets only
            // when a row exists. That keeps Rows[0] from being read on an empty table.
            if (mEndPageYN == 0)
            {
                //Save Printing Options
                EndPageButton.Content = dtPrintingOpt.Rows[0]["EndPage"].ToString();
                EndPageButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mEndPageYN == 1)
            {
                //Default
                EndPageButton.Content = "Default";
                // State 1 is green only when the stored text is "Default". With no row, or with a
                // different stored value, it is red, marking a change from what is stored.
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (dtPrintingOpt.Rows[0]["EndPage"].ToString() == "Default")
                    {
                        // Global Options
                        EndPageButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        EndPageButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    EndPageButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                // Print Styles
                EndPageButton.Content = GlobalState.EndPageName;
                // State 2 is always red. It is reachable only when the stored value differs from
                // the current one or no row exists, because matching values cap the cycle at 1.
                EndPageButton.Background = new SolidColorBrush(Colors.Red);
            }
        }
         
        /// <summary>
        /// Printer type cycle. State 0 converts the stored PrinterType and uses it to index
        /// StrSide, so it needs a stored 0 or 1. A stored 100 sets the fallback to 1, which keeps
        /// state 0 out of the cycle.
        /// </summary>
        private void btnPrintWinPrinter_Click(object sender, RoutedEventArgs e)
        {
            mWindowsPrinterYN += 1;
            if (mWindowsPrinterYN > mWindowsPrinterForPrintYN)
            {
                mWindowsPrinterYN = WindowsPrinterColor;
            }

            // When this branch runs, a row exists and its PrinterType is not 100, since both
            // conditions were needed for the fallback to be 0.
            if (mWindowsPrinterYN == 0)
            {
                //Save Printing Options
                PrinterTypeButton.Content = StrSide[Convert.ToInt32(dtPrintingOpt.Rows[0]["PrinterType"])];
                PrinterTypeButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mWindowsPrinterYN == 1)
            {
                //Default
                PrinterTypeButton.Content = "Default";
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (Convert.ToInt32(dtPrintingOpt.Rows[0]["PrinterType"]) == 100)
                    {
                        // Global Options
                        PrinterTypeButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        PrinterTypeButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    PrinterTypeButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                //Print Styles
                PrinterTypeButton.Content = StrSide[WindowsPrinter];
                PrinterTypeButton.Background = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// Print colour cycle. State 0 shows the stored text exactly as saved, and state 2 shows
        /// GlobalState.PrintColorScheme.
        /// </summary>
        private void btnPrintColor_Click(object sender, RoutedEventArgs e)
        {
 
            mPrintColorYN += 1;
            if (mPrintColorYN > mPrintColorForPrintYN)
            {
                mPrintColorYN = PrintColorColor;
            }

            if (mPrintColorYN == 0)
            {
                //Save Printing Options
                PrintColorButton.Content = dtPrintingOpt.Rows[0]["PrintColor"].ToString();
                PrintColorButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mPrintColorYN == 1)
            {
                //Default
                PrintColorButton.Content = "Default";
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (dtPrintingOpt.Rows[0]["PrintColor"].ToString() == "Default")
                    {
                        // Global Options
                        PrintColorButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        PrintColorButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    PrintColorButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                // Print Styles
                PrintColorButton.Content = GlobalState.PrintColorScheme;
                PrintColorButton.Background = new SolidColorBrush(Colors.Red);
            }

        }

        /// <summary>
        /// Language cycle. State 0 searches InstalledLanguageCodes for the stored code and shows
        /// the ArrCulture name at that position. If no installed code matches, the button keeps the
        /// text and colour it had before the click.
        /// </summary>
        private void BtnLanguage_Click(object sender, RoutedEventArgs e)
        {
 
            mLanguageCodeYN += 1;
            if (mLanguageCodeYN > mLanguageCodeForPrintYN)
            {
                mLanguageCodeYN = LanguageCodeColor;
            }

            if (mLanguageCodeYN == 0)
            {
                //Save Printing Options
                for (int z = 0; z < GlobalState.InstalledLanguageCodes.Length; z++)
                {
                    // Convert.ToByte throws for a stored code above 255 or DBNull. If codes
                    // repeat, the last matching position sets the text.
                    if (GlobalState.InstalledLanguageCodes[z] == Convert.ToByte(dtPrintingOpt.Rows[0]["LanguageCode"]))
                    {
                        LanguageButton.Content = ArrCulture[z];
                        LanguageButton.Background = new SolidColorBrush(Colors.Green);
                    }
                }
            }
            else if (mLanguageCodeYN == 1)
            {
                //Default
                LanguageButton.Content = "Default";
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (Convert.ToInt32(dtPrintingOpt.Rows[0]["LanguageCode"]) == 100)
                    {
                        // Global Options
                        LanguageButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        LanguageButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    LanguageButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                // Print Styles
                LanguageButton.Content = ArrCulture[WhichLanguage];
                LanguageButton.Background = new SolidColorBrush(Colors.Red);
            }

        }

        /// <summary>
        /// Print font cycle. State 0 shows the stored text, and state 2 shows
        /// GlobalState.PrintFontScheme.
        /// </summary>
        private void BtnPrintFont_Click(object sender, RoutedEventArgs e)
        {
 
            mPrintFontYN += 1;
            if (mPrintFontYN > mPrintFontForPrintYN)
            {
                mPrintFontYN = PrintFontColor;
            }

            if (mPrintFontYN == 0)
            {
                //Save Printing Options
                PrintFontButton.Content = dtPrintingOpt.Rows[0]["PrintFont"].ToString();
                PrintFontButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mPrintFontYN == 1)
            {
                //Default

                PrintFontButton.Content = "Default";
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (dtPrintingOpt.Rows[0]["PrintFont"].ToString() == "Default")
                    {
                        // Global Options
                        PrintFontButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        PrintFontButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    PrintFontButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                // Print Styles
                PrintFontButton.Content = GlobalState.PrintFontScheme;
                PrintFontButton.Background = new SolidColorBrush(Colors.Red);
            }
        }

        
        /// <summary>
        /// Print border cycle. State 0 shows the stored text, and state 2 shows
        /// GlobalState.PrintBorderName.
        /// </summary>
        private void BtnPrintBorder_Click(object sender, RoutedEventArgs e)
        {
 
            mPrintBorderYN += 1;
            if (mPrintBorderYN > mPrintBorderForPrintYN)
            {
                mPrintBorderYN = PrintBorderColor;
            }

            if (mPrintBorderYN == 0)
            {
                //Save Printing Options
                PrintBorderButton.Content = dtPrintingOpt.Rows[0]["PrintBorder"].ToString();
                PrintBorderButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mPrintBorderYN == 1)
            {
                //Default
                PrintBorderButton.Content = "Default";
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (dtPrintingOpt.Rows[0]["PrintBorder"].ToString() == "Default")
                    {
                        // Global Options
                        PrintBorderButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        PrintBorderButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    PrintBorderButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                // Print Styles
                PrintBorderButton.Content = GlobalState.PrintBorderName;
                PrintBorderButton.Background = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// Display colour cycle. State 2 shows GlobalState.DisplayColorSchemeAlt, the value
        /// LoadPrintingStyle compared against.
        /// </summary>
        private void BtnDispTheme_Click(object sender, RoutedEventArgs e)
        {
 
            mDisplayColorYN += 1;
            if (mDisplayColorYN > mDisplayColorForPrintYN)
            {
                mDisplayColorYN = DisplayThemeColor;
            }

            if (mDisplayColorYN == 0)
            {
                //Save Printing Options
                DisplayColorButton.Content = dtPrintingOpt.Rows[0]["DisplayColor"].ToString();
                DisplayColorButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mDisplayColorYN == 1)
            {
                //Default
                DisplayColorButton.Content = "Default";
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (dtPrintingOpt.Rows[0]["DisplayColor"].ToString() == "Default")
                    {
                        // Global Options
                        DisplayColorButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        DisplayColorButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    DisplayColorButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                // Print Styles
                DisplayColorButton.Content = GlobalState.DisplayColorSchemeAlt;
                DisplayColorButton.Background = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// Display border cycle. State 2 shows GlobalState.DisplayBorderName, the value
        /// LoadPrintingStyle compared against.
        /// </summary>
        private void BtnDisplayBorder_Click(object sender, RoutedEventArgs e)
        {
 
            mDisplayBorderYN += 1;
            if (mDisplayBorderYN > mDisplayBorderForPrintYN)
            {
                mDisplayBorderYN = DisplayBorderColor;
            }

            if (mDisplayBorderYN == 0)
            {
                //Save Printing Options
                DisplayBorderButton.Content = dtPrintingOpt.Rows[0]["DisplayBorder"].ToString();
                DisplayBorderButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mDisplayBorderYN == 1)
            {
                //Default
                DisplayBorderButton.Content = "Default";
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (dtPrintingOpt.Rows[0]["DisplayBorder"].ToString() == "Default")
                    {
                        // Global Options
                        DisplayBorderButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        DisplayBorderButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    DisplayBorderButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                // Print Styles
                DisplayBorderButton.Content = GlobalState.DisplayBorderName;
                DisplayBorderButton.Background = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// Add-to-page cycle. State 2 shows AddToPageNostr, the addToPageNo argument kept from
        /// LoadPrintingStyle, because there is no global setting to read it from.
        /// </summary>
        private void BtnAddtoNo_Click(object sender, RoutedEventArgs e)
        {

            mAddToPageNoYN += 1;
            if (mAddToPageNoYN > mAddToPageNoForPrintYN)
            {
                mAddToPageNoYN = AddToPageNoColor;
            }

            if (mAddToPageNoYN == 0)
            {
                //Save Printing Options
                AddToPageButton.Content = dtPrintingOpt.Rows[0]["AddToPageNo"].ToString();
                AddToPageButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mAddToPageNoYN == 1)
            {
                //Default
                AddToPageButton.Content = "Default";
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (dtPrintingOpt.Rows[0]["AddToPageNo"].ToString() == "Default")
                    {
                        // Global Options
                        AddToPageButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        AddToPageButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    AddToPageButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                // Print Styles
                AddToPageButton.Content = AddToPageNostr;
                AddToPageButton.Background = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// Chart design cycle. State 0 shows the stored style name, and state 2 shows
        /// GlobalState.ChartStyleName.
        /// </summary>
        private void BtnChartDesignOption_Click(object sender, RoutedEventArgs e)
        {

            mStylesForChartDesignYN += 1;
            if (mStylesForChartDesignYN > mStylesForChartDesignForPrintYN)
            {
                mStylesForChartDesignYN = StylesForChartDesignColor;
            }

            if (mStylesForChartDesignYN == 0)
            {
                //Save Printing Options
                ChartDesignButton.Content = dtPrintingOpt.Rows[0]["StylesForChartDesign"].ToString();
                ChartDesignButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mStylesForChartDesignYN == 1)
            {
                //Default
                ChartDesignButton.Content = "Default";
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (dtPrintingOpt.Rows[0]["StylesForChartDesign"].ToString() == "Default")
                    {
                        // Global Options
                        ChartDesignButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        ChartDesignButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    ChartDesignButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                // Print Styles
                ChartDesignButton.Content = GlobalState.ChartStyleName;
                ChartDesignButton.Background = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// Table format cycle. State 0 reads the stored 0 or 1 as a boolean. It cannot be 100
        /// there, because a stored 100 makes the fallback 1.
        /// </summary>
        private void BtnTableFormat_Click(object sender, RoutedEventArgs e)
        {
 
            mTableFormatYN += 1;
            if (mTableFormatYN > mTableFormatForPrintYN)
            {
                mTableFormatYN = TableFormatColor;
            }

            if (mTableFormatYN == 0)
            {
                //Save Printing Options
                TableFormatButton.Content = Convert.ToBoolean(dtPrintingOpt.Rows[0]["TableFormat"]) == true ? "True" : "False";
                TableFormatButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mTableFormatYN == 1)
            {
                //Default
                TableFormatButton.Content = "Default";
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    // The default check uses the integer 100, not the boolean reading, which would
                    // be true for 100.
                    if (Convert.ToInt32(dtPrintingOpt.Rows[0]["TableFormat"]) == 100)
                    {
                        // Global Options
                        TableFormatButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        TableFormatButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    TableFormatButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                //Print Options
                TableFormatButton.Content = LeoPrinting.GetBordersEnabled() == true ? "True" : "False";
                TableFormatButton.Background = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// Paper cycle. State 0 shows the stored paper text, and state 2 shows
        /// GlobalState.PageName.
        /// </summary>
        private void BtnPaper_Click(object sender, RoutedEventArgs e)
        {
 
            mPaperYN += 1;
            if (mPaperYN > mPaperForPrintYN)
            {
                mPaperYN = PaperColor;
            }

            if (mPaperYN == 0)
            {
                //Save Printing Options
                PaperButton.Content = dtPrintingOpt.Rows[0]["Paper"].ToString();
                PaperButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mPaperYN == 1)
            {
                //Default
                PaperButton.Content = "Default";
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (dtPrintingOpt.Rows[0]["Paper"].ToString() == "Default")
                    {
                        // Global Options
                        PaperButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        PaperButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    PaperButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                // Print Styles
                PaperButton.Content = GlobalState.PageName;
                PaperButton.Background = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// Paper-side cycle. State 1 shows StrYesNO rather than "Default", and state 2 shows
        /// StrPrintPage[WhichSide].
        /// </summary>
        private void BtnPaperSide_Click(object sender, RoutedEventArgs e)
        {

            mPaperSideYN += 1;
            if (mPaperSideYN > mPaperSideForPrintYN)
            {
                mPaperSideYN = PaperSideColor;
            }

            if (mPaperSideYN == 0)
            {
                //Save Printing Options
                PaperSideButton.Content = StrPrintPage[Convert.ToInt32(dtPrintingOpt.Rows[0]["PaperSide"])];
                PaperSideButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mPaperSideYN == 1)
            {
                //Default
                PaperSideButton.Content = StrYesNO;
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (Convert.ToInt32(dtPrintingOpt.Rows[0]["PaperSide"]) == 100)
                    {
                        // Global Options
                        PaperSideButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        PaperSideButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    PaperSideButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                // Print Styles
                PaperSideButton.Content = StrPrintPage[WhichSide];
                PaperSideButton.Background = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// Rahu cycle. States 0 and 2 both map a boolean onto StrRahu: index 0 for true and 1 for
        /// false.
        /// </summary>
        private void BtnRahu_Click(object sender, RoutedEventArgs e)
        {

            mRahuYN += 1;
            if (mRahuYN > mRahuForPrintYN)
            {
                mRahuYN = RahuColor;
            }

            if (mRahuYN == 0)
            {
                //Save Printing Options
                RahuButton.Content = Convert.ToBoolean(dtPrintingOpt.Rows[0]["Rahu"]) == true ? StrRahu[0] : StrRahu[1];
                RahuButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mRahuYN == 1)
            {
                //Default
                RahuButton.Content = StrYesNO;
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (Convert.ToInt32(dtPrintingOpt.Rows[0]["Rahu"]) == 100)
                    {
                        // Global Options
                        RahuButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        RahuButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    RahuButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                //Print Options
                RahuButton.Content = GlobalFunction.OptRahu == true ? StrRahu[0] : StrRahu[1];
                RahuButton.Background = new SolidColorBrush(Colors.Red);
            }

        }

        /// <summary>
        /// Ayanamsa cycle. State 0 turns the stored one-character code back into an index with
        /// Astronomy.GetAyanamsaIndex and shows that entry of AyanamsaNames. Convert.ToChar on a
        /// string throws unless the text is exactly one character; a stored "Default" never reaches
        /// that branch, because it sets the fallback to 1.
        /// </summary>
        private void BtnAyanamsaOpt_Click(object sender, RoutedEventArgs e)
        {

            mAyanamsaYN += 1;
            if (mAyanamsaYN > mAyanamsaForPrintYN)
            {
                mAyanamsaYN = AyanamsaColor;
            }

            if (mAyanamsaYN == 0)
            {
                //Save Printing Options
                byte ayanamsaIndex = (byte)new Astronomy().GetAyanamsaIndex(Convert.ToChar(dtPrintingOpt.Rows[0]["Ayanamsa"].ToString()));
                AyanamsaButton.Content = GlobalState.AyanamsaNames[ayanamsaIndex];
                AyanamsaButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mAyanamsaYN == 1)
            {
                //Default
                AyanamsaButton.Content = "Default";
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (dtPrintingOpt.Rows[0]["Ayanamsa"].ToString() == "Default")
                    {
                        // Global Options
                        AyanamsaButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        AyanamsaButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    AyanamsaButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                //Print Options
                AyanamsaButton.Content = GlobalState.AyanamsaNames[GlobalFunction.OptAyanamsaIndex];
                AyanamsaButton.Background = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// Same decoding as BtnAyanamsaOpt_Click, applied to ForKPAyan, with state 2 showing the
        /// name at OptAyanamsaIndexForPrinting.
        /// </summary>
        private void BtnAyanamsaForKPOpt_Click(object sender, RoutedEventArgs e)
        {

            mForKPAyanYN += 1;
            if (mForKPAyanYN > mForKPAyanForPrintYN)
            {
                mForKPAyanYN = AyanamsaColorForKP;
            }

            if (mForKPAyanYN == 0)
            {
                //Save Printing Options
                byte ayanamsaIndex = (byte)new Astronomy().GetAyanamsaIndex(Convert.ToChar(dtPrintingOpt.Rows[0]["ForKPAyan"].ToString()));
                KpAyanamsaButton.Content = GlobalState.AyanamsaNames[ayanamsaIndex];
                KpAyanamsaButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mForKPAyanYN == 1)
            {
                //Default
                KpAyanamsaButton.Content = "Default";
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (dtPrintingOpt.Rows[0]["ForKPAyan"].ToString() == "Default")
                    {
                        // Global Options
                        KpAyanamsaButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        KpAyanamsaButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    KpAyanamsaButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                //Print Options
                KpAyanamsaButton.Content = GlobalState.AyanamsaNames[GlobalFunction.OptAyanamsaIndexForPrinting];
                KpAyanamsaButton.Background = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// Combust cycle. State 0 uses the stored value to index StrCombust; that value is never
        /// 100 when state 0 is reachable.
        /// </summary>
        private void BtnCombustOpt_Click(object sender, RoutedEventArgs e)
        {

            mCombustYN += 1;
            if (mCombustYN > mCombustForPrintYN)
            {
                mCombustYN = CombustColor;
            }

            if (mCombustYN == 0)
            {
                //Save Printing Options
                CombustButton.Content = StrCombust[Convert.ToInt32(dtPrintingOpt.Rows[0]["Combust"])];
                CombustButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mCombustYN == 1)
            {
                //Default
                CombustButton.Content = StrYesNO;
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (Convert.ToInt32(dtPrintingOpt.Rows[0]["Combust"]) == 100)
                    {
                        // Global Options
                        CombustButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        CombustButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    CombustButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                //Print Options
                CombustButton.Content = StrCombust[GlobalFunction.OptCombustionMode];
                CombustButton.Background = new SolidColorBrush(Colors.Red);
            }

        }

        /// <summary>
        /// Calendar cycle. State 0 indexes StrCalander with the stored Calender value, and state 2
        /// with OptCalanderMode.
        /// </summary>
        private void BtnCalander_Click(object sender, RoutedEventArgs e)
        {

            mCalenderYN += 1;
            if (mCalenderYN > mCalenderForPrintYN)
            {
                mCalenderYN = CalenderColor;
            }

            if (mCalenderYN == 0)
            {
                //Save Printing Options
                CalendarButton.Content = StrCalander[Convert.ToInt32(dtPrintingOpt.Rows[0]["Calender"])];
                CalendarButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mCalenderYN == 1)
            {
                //Default
                CalendarButton.Content = StrYesNO;
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (Convert.ToInt32(dtPrintingOpt.Rows[0]["Calender"]) == 100)
                    {
                        // Global Options
                        CalendarButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        CalendarButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    CalendarButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                //Print Options
                CalendarButton.Content = StrCalander[GlobalFunction.OptCalanderMode];
                CalendarButton.Background = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// Ashtottari cycle. State 0 indexes StrAshtottari with the stored value, and state 2 with
        /// OptAshtottariMode.
        /// </summary>
        private void BtnAstottari_Click(object sender, RoutedEventArgs e)
        {
 
            mAshtottariYN += 1;
            if (mAshtottariYN > mAshtottariForPrintYN)
            {
                mAshtottariYN = AstottariColor;
            }

            if (mAshtottariYN == 0)
            {
                //Save Printing Options
                AshtottariButton.Content = StrAshtottari[Convert.ToInt32(dtPrintingOpt.Rows[0]["Ashtottari"])];
                AshtottariButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mAshtottariYN == 1)
            {
                //Default
                AshtottariButton.Content = StrYesNO;
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (Convert.ToInt32(dtPrintingOpt.Rows[0]["Ashtottari"]) == 100)
                    {
                        // Global Options
                        AshtottariButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        AshtottariButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    AshtottariButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                //Print Options
                AshtottariButton.Content = StrAshtottari[GlobalFunction.OptAshtottariMode];
                AshtottariButton.Background = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// Matching style cycle. State 0 indexes StrMatch with the stored value, and state 2 with
        /// OptMatchingStyle.
        /// </summary>
        private void BtnMatching_Click(object sender, RoutedEventArgs e)
        {

            mMatchingStyleYN += 1;
            if (mMatchingStyleYN > mMatchingStyleForPrintYN)
            {
                mMatchingStyleYN = MatchingStyleColor;
            }

            if (mMatchingStyleYN == 0)
            {
                //Save Printing Options
                MatchingStyleButton.Content = StrMatch[Convert.ToInt32(dtPrintingOpt.Rows[0]["MatchingStyle"])];
                MatchingStyleButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mMatchingStyleYN == 1)
            {
                //Default
                MatchingStyleButton.Content = StrYesNO;
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (Convert.ToInt32(dtPrintingOpt.Rows[0]["MatchingStyle"]) == 100)
                    {
                        // Global Options
                        MatchingStyleButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        MatchingStyleButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    MatchingStyleButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                //Print Options
                MatchingStyleButton.Content = StrMatch[GlobalFunction.OptMatchingStyle];
                MatchingStyleButton.Background = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// Varshphal cycle. State 0 indexes StrVarshphalMethod with the stored value, and state 2
        /// with OptVarshphalMethod.
        /// </summary>
        private void BtnVarshphal_Click(object sender, RoutedEventArgs e)
        {

            mVarshphalYN += 1;
            if (mVarshphalYN > mVarshphalForPrintYN)
            {
                mVarshphalYN = VarshphalColor;
            }

            if (mVarshphalYN == 0)
            {
                //Save Printing Options
                VarshphalButton.Content = StrVarshphalMethod[Convert.ToInt32(dtPrintingOpt.Rows[0]["Varshphal"])];
                VarshphalButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mVarshphalYN == 1)
            {
                //Default
                VarshphalButton.Content = StrYesNO;
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (Convert.ToInt32(dtPrintingOpt.Rows[0]["Varshphal"]) == 100)
                    {
                        // Global Options
                        VarshphalButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        VarshphalButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    VarshphalButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                //Print Options
                VarshphalButton.Content = StrVarshphalMethod[GlobalFunction.OptVarshphalMethod];
                VarshphalButton.Background = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// Planet order cycle. State 0 indexes StrPlanetOrder with the stored value, and state 2
        /// with OptAstPlanetOrd.
        /// </summary>
        private void BtnPlanetOrder_Click(object sender, RoutedEventArgs e)
        {
 
            mPlanetOrderYN += 1;
            if (mPlanetOrderYN > mPlanetOrderForPrintYN)
            {
                mPlanetOrderYN = PlanetOrderColor;
            }

            if (mPlanetOrderYN == 0)
            {
                //Save Printing Options
                PlanetOrderButton.Content = StrPlanetOrder[Convert.ToInt32(dtPrintingOpt.Rows[0]["PlanetOrder"])];
                PlanetOrderButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mPlanetOrderYN == 1)
            {
                //Default
                PlanetOrderButton.Content = StrYesNO;
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (Convert.ToInt32(dtPrintingOpt.Rows[0]["PlanetOrder"]) == 100)
                    {
                        // Global Options
                        PlanetOrderButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        PlanetOrderButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    PlanetOrderButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                //Print Options
                PlanetOrderButton.Content = StrPlanetOrder[GlobalFunction.OptAstPlanetOrd];
                PlanetOrderButton.Background = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// Ashtakvarga cycle. State 0 needs a stored value of 0..3 to index
        /// MultipleAyanamsaForKPAyan, and state 2 shows the label for mAshtakID.
        /// </summary>
        private void BtnAshtakvarga_Click(object sender, RoutedEventArgs e)
        {
 
            mAshtakvargaYN += 1;
            if (mAshtakvargaYN > mAshtakvargaForPrintYN)
            {
                mAshtakvargaYN = AshtakavargaColor;
            }

            if (mAshtakvargaYN == 0)
            {
                //Save Printing Options
                AshtakvargaButton.Content = MultipleAyanamsaForKPAyan[Convert.ToInt32(dtPrintingOpt.Rows[0]["Ashtakvarga"])];
                AshtakvargaButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mAshtakvargaYN == 1)
            {
                //Default
                AshtakvargaButton.Content = StrYesNO;
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (Convert.ToInt32(dtPrintingOpt.Rows[0]["Ashtakvarga"]) == 100)
                    {
                        // Global Options
                        AshtakvargaButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        AshtakvargaButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    AshtakvargaButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                //Print Options
                AshtakvargaButton.Content = MultipleAyanamsaForKPAyan[mAshtakID];
                AshtakvargaButton.Background = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// Rasi order cycle. State 0 indexes StrRasiOrder with the stored value, and state 2 with
        /// OptAstRasiOrd.
        /// </summary>
        private void BtnRasiOrder_Click(object sender, RoutedEventArgs e)
        {
 
            mRasiOrderYN += 1;
            if (mRasiOrderYN > mRasiOrderForPrintYN)
            {
                mRasiOrderYN = RasiOrderColor;
            }

            if (mRasiOrderYN == 0)
            {
                //Save Printing Options
                RasiOrderButton.Content = StrRasiOrder[Convert.ToInt32(dtPrintingOpt.Rows[0]["RasiOrder"])];
                RasiOrderButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mRasiOrderYN == 1)
            {
                //Default
                RasiOrderButton.Content = StrYesNO;
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (Convert.ToInt32(dtPrintingOpt.Rows[0]["RasiOrder"]) == 100)
                    {
                        // Global Options
                        RasiOrderButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        RasiOrderButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    RasiOrderButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                //Print Options
                RasiOrderButton.Content = StrRasiOrder[GlobalFunction.OptAstRasiOrd];
                RasiOrderButton.Background = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// House-as-per cycle. State 0 indexes StrHouseAsPer with the stored value, and state 2
        /// with OptAstHouse.
        /// </summary>
        private void BtnHouseAsPer_Click(object sender, RoutedEventArgs e)
        {
 
            mHouseAsPerYN += 1;
            if (mHouseAsPerYN > mHouseAsPerForPrintYN)
            {
                mHouseAsPerYN = AsPerColor;
            }

            if (mHouseAsPerYN == 0)
            {
                //Save Printing Options
                HouseAsPerButton.Content = StrHouseAsPer[Convert.ToInt32(dtPrintingOpt.Rows[0]["HouseAsPer"])];
                HouseAsPerButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mHouseAsPerYN == 1)
            {
                //Default
                HouseAsPerButton.Content = StrYesNO;
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (Convert.ToInt32(dtPrintingOpt.Rows[0]["HouseAsPer"]) == 100)
                    {
                        // Global Options
                        HouseAsPerButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        HouseAsPerButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    HouseAsPerButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                //Print Options
                HouseAsPerButton.Content = StrHouseAsPer[GlobalFunction.OptAstHouse];
                HouseAsPerButton.Background = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// Chart degree cycle. States 0 and 2 show "True" or "False", from the stored 0 or 1 and
        /// from ShowChartDegrees respectively.
        /// </summary>
        private void BtnChartDeg_Click(object sender, RoutedEventArgs e)
        {
 
            mChartDegYN += 1;
            if (mChartDegYN > mChartDegForPrintYN)
            {
                mChartDegYN = ChartDBColor;
            }

            if (mChartDegYN == 0)
            {
                //Save Printing Options
                ChartDegButton.Content = Convert.ToBoolean(dtPrintingOpt.Rows[0]["ChartDeg"]) == true ? "True" : "False";
                ChartDegButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mChartDegYN == 1)
            {
                //Default
                ChartDegButton.Content = "Default";
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (Convert.ToInt32(dtPrintingOpt.Rows[0]["ChartDeg"]) == 100)
                    {
                        // Global Options
                        ChartDegButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        ChartDegButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    ChartDegButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                //Print Options
                ChartDegButton.Content = GlobalState.ShowChartDegrees == true ? "True" : "False";
                ChartDegButton.Background = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// House degree cycle. States 0 and 2 show "True" or "False", from the stored 0 or 1 and
        /// from ShowHouseDegrees respectively.
        /// </summary>
        private void BtnHouseDeg_Click(object sender, RoutedEventArgs e)
        {
 
            mHouseDegYN += 1;
            if (mHouseDegYN > mHouseDegForPrintYN)
            {
                mHouseDegYN = MoveHouseDBColor;
            }

            if (mHouseDegYN == 0)
            {
                //Save Printing Options
                HouseDegButton.Content = Convert.ToBoolean(dtPrintingOpt.Rows[0]["HouseDeg"]) == true ? "True" : "False";
                HouseDegButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mHouseDegYN == 1)
            {
                //Default
                HouseDegButton.Content = "Default";
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (Convert.ToInt32(dtPrintingOpt.Rows[0]["HouseDeg"]) == 100)
                    {
                        // Global Options
                        HouseDegButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        HouseDegButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    HouseDegButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                //Print Options
                HouseDegButton.Content = GlobalState.ShowHouseDegrees == true ? "True" : "False";
                HouseDegButton.Background = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// Chart style cycle. State 0 reads the column with Convert.ToByte and the default check
        /// with Convert.ToInt32; both read the same ChartStyle value.
        /// </summary>
        private void btnChartStyle_Click(object sender, RoutedEventArgs e)
        {
 
            mChartStyleYN += 1;
            if (mChartStyleYN > mChartStyleForPrintYN)
            {
                mChartStyleYN = ChartStyleColor;
            }

            if (mChartStyleYN == 0)
            {
                //Save Printing Options
                ChartStyleButton.Content = StrChartStyle[Convert.ToByte(dtPrintingOpt.Rows[0]["ChartStyle"])];
                ChartStyleButton.Background = new SolidColorBrush(Colors.Green);
            }
            else if (mChartStyleYN == 1)
            {
                //Default
                ChartStyleButton.Content = StrYesNO;
                if (dtPrintingOpt.Rows.Count > 0)
                {
                    if (Convert.ToInt32(dtPrintingOpt.Rows[0]["ChartStyle"]) == 100)
                    {
                        // Global Options
                        ChartStyleButton.Background = new SolidColorBrush(Colors.Green);
                    }
                    else
                    {
                        ChartStyleButton.Background = new SolidColorBrush(Colors.Red);
                    }
                }
                else
                {
                    ChartStyleButton.Background = new SolidColorBrush(Colors.Red);
                }
            }
            else
            {
                //Print Options
                ChartStyleButton.Content = StrChartStyle[GlobalFunction.OptChartStyle];
                ChartStyleButton.Background = new SolidColorBrush(Colors.Red);
            }
        }

        /// <summary>
        /// Builds one row from the cycle states and either inserts it or overwrites the existing
        /// style of the same name. Numeric columns get the stored value (state 0), 100 (state 1) or
        /// the current setting (state 2). String columns take the button text as shown, so
        /// "Default" or the displayed name is what gets stored.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
 
            // Nothing is written unless the user confirms. Answering No leaves the dialog open
            // with every state unchanged.
            if (MessageBox.Show("Do you want to save this Printing Style?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // The existence check uses the same LIKE match as the load, so overwrite decisions
                // follow the same name matching.
                string strSql = "Select count(*) from PrintingStyle where StyleName like '" + (GlobalState.PrintingStyleName ?? "").Replace("'", "''") + "'";
                // isExist counts the rows matching the name. Any count above 0 leads to the
                // overwrite question below.
                var isExist = Convert.ToInt32(DBModule.GetExecuteScalar(strSql, "LeoMaster", true));
                // PrintingStyleTable is cleared first so it holds exactly this one row when
                // UpdatePrintingStyles or InsertPrintingStyles reads it.
                GlobalState.PrintingStyleTable.Rows.Clear();
                // NewRow takes the column layout of PrintingStyleTable, so every column name
                // assigned below must exist in that table.
                System.Data.DataRow dr = GlobalState.PrintingStyleTable.NewRow();
                // Button content is stored directly. For these string columns, the state is
                // carried by the displayed text rather than by the ...YN field.
                dr["DisplayColor"] = DisplayColorButton.Content;
                // StyleName comes from GlobalState rather than a control: the same name the load
                // and the existence check used.
                dr["StyleName"] = GlobalState.PrintingStyleName;
                dr["Paper"] = PaperButton.Content;
                dr["EndPage"] = EndPageButton.Content;                

                // Example: mChartStyleYN 0 with a stored 3 writes 3, state 1 writes 100, and state
                // 2 writes OptChartStyle. State 0 occurs only when a row exists, so Rows[0] can be
                // read.
                if (mChartStyleYN == 0)
                {
                    dr["ChartStyle"] = Convert.ToByte(dtPrintingOpt.Rows[0]["ChartStyle"]);
                }
                else if (mChartStyleYN == 1)
                {
                    dr["ChartStyle"] = 100;
                }
                else
                {
                    dr["ChartStyle"] = GlobalFunction.OptChartStyle;
                }

                if (mPaperSideYN == 0)
                {
                    dr["PaperSide"] = Convert.ToByte(dtPrintingOpt.Rows[0]["PaperSide"]);
                }
                else if (mPaperSideYN == 1)
                {
                    dr["PaperSide"] = 100;
                }
                else
                {
                    // State 2 writes WhichSide, the paper side given at load, not a value read
                    // from a control.
                    dr["PaperSide"] = WhichSide;
                }

                // Print colour and print font, like the other text columns, store the text shown,
                // so state 1 stores the literal "Default".
                dr["PrintColor"] = PrintColorButton.Content;
                dr["PrintFont"] = PrintFontButton.Content;
                if (mLanguageCodeYN == 0)
                {
                    dr["LanguageCode"] = Convert.ToByte(dtPrintingOpt.Rows[0]["LanguageCode"]);
                }
                else if (mLanguageCodeYN == 1)
                {
                    dr["LanguageCode"] = 100;
                }
                else
                {
                    // State 2 stores the language index itself. WhichLanguage is only the display
                    // position and is not written.
                    dr["LanguageCode"] = GlobalState.LanguageIndex;
                }

                dr["PrintBorder"] = PrintBorderButton.Content;
                if (mTableFormatYN == 0)
                {
                    // State 0 writes the stored byte back unchanged, so a stored 0 or 1 stays as
                    // it was.
                    dr["TableFormat"] = Convert.ToByte(dtPrintingOpt.Rows[0]["TableFormat"]);
                }
                else if (mTableFormatYN == 1)
                {
                    dr["TableFormat"] = 100;
                }
                else
                {
                    // Boolean options are written as 1 or 0 so that 100 stays free as the default
                    // marker.
                    dr["TableFormat"] = LeoPrinting.GetBordersEnabled() == true ? 1 : 0;
                }

                // Stored as the text shown: AddToPageNostr in state 2, "Default" in state 1, and
                // the stored text in state 0.
                dr["AddToPageNo"] = AddToPageButton.Content;

                if (mRahuYN == 0)
                {
                    dr["Rahu"] = Convert.ToByte(dtPrintingOpt.Rows[0]["Rahu"]);
                }
                else if (mRahuYN == 1)
                {
                    dr["Rahu"] = 100;
                }
                else
                {
                    // OptRahu true is written as 1 and false as 0, matching the Convert.ToBoolean
                    // read in LoadPrintingStyle.
                    dr["Rahu"] = GlobalFunction.OptRahu ? 1 : 0;
                }

                if (mAyanamsaYN == 0)
                {
                    // State 0 copies the stored object as it is, with no conversion, unlike the
                    // numeric columns.
                    dr["Ayanamsa"] = dtPrintingOpt.Rows[0]["Ayanamsa"];
                }
                else if (mAyanamsaYN == 1)
                {
                    // The ayanamsa default marker is the text "Default", because this column holds
                    // a character code rather than a number.
                    dr["Ayanamsa"] = "Default";
                }
                else
                {
                    // The ayanamsa is stored as its one-character code, the same form read back
                    // with Convert.ToChar in the click handler.
                    dr["Ayanamsa"] = Astronomy.GetAyanamsaChar((int)GlobalFunction.OptAyanamsaIndex);
                }

                if (mForKPAyanYN == 0)
                {
                    dr["ForKPAyan"] = dtPrintingOpt.Rows[0]["ForKPAyan"];
                }
                else if (mForKPAyanYN == 1)
                {
                    dr["ForKPAyan"] = "Default";
                }
                else
                {
                    // The KP column gets the character for OptAyanamsaIndexForPrinting, the index
                    // whose name the button showed in state 2.
                    dr["ForKPAyan"] = Astronomy.GetAyanamsaChar((int)GlobalFunction.OptAyanamsaIndexForPrinting);
                }

                if (mCombustYN == 0)
                {
                    dr["Combust"] = Convert.ToByte(dtPrintingOpt.Rows[0]["Combust"]);
                }
                else if (mCombustYN == 1)
                {
                    dr["Combust"] = 100;
                }
                else
                {
                    // The mode values are written as they are, and LoadPrintingStyle later
                    // compares them with the same GlobalFunction fields.
                    dr["Combust"] = GlobalFunction.OptCombustionMode;
                }

                //Calendar
                if (mCalenderYN == 0)
                {
                    dr["Calender"] = Convert.ToByte(dtPrintingOpt.Rows[0]["Calender"]);
                }
                else if (mCalenderYN == 1)
                {
                    dr["Calender"] = 100;
                }
                else
                {
                    // As with Combust, state 2 writes the mode the calendar label was taken from,
                    // so the saved style reloads green while the mode is unchanged.
                    dr["Calender"] = GlobalFunction.OptCalanderMode;
                }

                //Ashtottari
                if (mAshtottariYN == 0)
                {
                    dr["Ashtottari"] = Convert.ToByte(dtPrintingOpt.Rows[0]["Ashtottari"]);
                }
                else if (mAshtottariYN == 1)
                {
                    dr["Ashtottari"] = 100;
                }
                else
                {
                    dr["Ashtottari"] = GlobalFunction.OptAshtottariMode;
                }

                //Matching
                if (mMatchingStyleYN == 0)
                {
                    dr["MatchingStyle"] = Convert.ToByte(dtPrintingOpt.Rows[0]["MatchingStyle"]);
                }
                else if (mMatchingStyleYN == 1)
                {
                    dr["MatchingStyle"] = 100;
                }
                else
                {
                    dr["MatchingStyle"] = GlobalFunction.OptMatchingStyle;
                }

                //Varshphal
                if (mVarshphalYN == 0)
                {
                    dr["Varshphal"] = Convert.ToByte(dtPrintingOpt.Rows[0]["Varshphal"]);
                }
                else if (mVarshphalYN == 1)
                {
                    dr["Varshphal"] = 100;
                }
                else
                {
                    dr["Varshphal"] = GlobalFunction.OptVarshphalMethod;
                }

                //Ashtakvarga
                if (mAshtakvargaYN == 0)
                {
                    dr["Ashtakvarga"] = Convert.ToByte(dtPrintingOpt.Rows[0]["Ashtakvarga"]);
                }
                else if (mAshtakvargaYN == 1)
                {
                    dr["Ashtakvarga"] = 100;
                }
                else
                {
                    // State 2 stores mAshtakID, the ashtakId from load. Reading it back indexes
                    // MultipleAyanamsaForKPAyan, so it must stay in 0..3.
                    dr["Ashtakvarga"] = mAshtakID;
                }

                //Planet Order

                if (mPlanetOrderYN == 0)
                {
                    dr["PlanetOrder"] = Convert.ToByte(dtPrintingOpt.Rows[0]["PlanetOrder"]);
                }
                else if (mPlanetOrderYN == 1)
                {
                    dr["PlanetOrder"] = 100;
                }
                else
                {
                    dr["PlanetOrder"] = GlobalFunction.OptAstPlanetOrd;
                }

                //RasiOrder
                if (mRasiOrderYN == 0)
                {
                    dr["RasiOrder"] = Convert.ToByte(dtPrintingOpt.Rows[0]["RasiOrder"]);
                }
                else if (mRasiOrderYN == 1)
                {
                    dr["RasiOrder"] = 100;
                }
                else
                {
                    dr["RasiOrder"] = GlobalFunction.OptAstRasiOrd;
                }

                //HouseAsPer
                if (mHouseAsPerYN == 0)
                {
                    dr["HouseAsPer"] = Convert.ToByte(dtPrintingOpt.Rows[0]["HouseAsPer"]);
                }
                else if (mHouseAsPerYN == 1)
                {
                    dr["HouseAsPer"] = 100;
                }
                else
                {
                    dr["HouseAsPer"] = GlobalFunction.OptAstHouse;
                }

                //ChartDeg
                if (mChartDegYN == 0)
                {
                    dr["ChartDeg"] = Convert.ToByte(dtPrintingOpt.Rows[0]["ChartDeg"]);
                }
                else if (mChartDegYN == 1)
                {
                    dr["ChartDeg"] = 100;
                }
                else
                {
                    // The boolean degree flags are stored as 1 or 0, like TableFormat and Rahu.
                    dr["ChartDeg"] = GlobalState.ShowChartDegrees == true ? 1 : 0;
                }

                //HouseDeg
                if (mHouseDegYN == 0)
                {
                    dr["HouseDeg"] = Convert.ToByte(dtPrintingOpt.Rows[0]["HouseDeg"]);
                }
                else if (mHouseDegYN == 1)
                {
                    dr["HouseDeg"] = 100;
                }
                else
                {
                    dr["HouseDeg"] = GlobalState.ShowHouseDegrees == true ? 1 : 0;
                }

                // DisplayFlag does not depend on any button: every saved style gets
                // GlobalState.MinDisplayFlag.
                dr["DisplayFlag"] = GlobalState.MinDisplayFlag;
                // Display border and chart design are stored from their button text, like the
                // other text columns.
                dr["DisplayBorder"] = DisplayBorderButton.Content;
                dr["StylesForChartDesign"] = ChartDesignButton.Content;

                if (mWindowsPrinterYN == 0)
                {
                    // PrinterType follows the same three-way rule, and state 2 writes
                    // WindowsPrinter, which is 0 or 1.
                    dr["PrinterType"] = Convert.ToByte(dtPrintingOpt.Rows[0]["PrinterType"]);
                }
                else if (mWindowsPrinterYN == 1)
                {
                    dr["PrinterType"] = 100;
                }
                else
                {
                    dr["PrinterType"] = WindowsPrinter;
                }

                // The row is added before the existence branch, so both UpdatePrintingStyles and
                // InsertPrintingStyles find it in PrintingStyleTable.
                GlobalState.PrintingStyleTable.Rows.Add(dr);
                // When the user declines to overwrite, the dialog stays open with SaveYN unchanged
                // and the table still holding the built row.
                if (isExist > 0)
                {
                    if (MessageBox.Show("Record with the same name already exists. Overwrite it?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        // Yes overwrites the stored style through UpdatePrintingStyles, then falls
                        // through to set SaveYN and close.
                        GlobalState.UpdatePrintingStyles();
                    }
                    else
                    {
                        // Re-applies the current style name before returning.
                        GlobalState.SetPrintingStyleName(GlobalState.PrintingStyleName);
                        // Returning here skips SaveYN and Close, so the user can change options
                        // and save again.
                        return;
                    }
                }
                else
                {
                    // A name with no matching row is inserted as a new style.
                    GlobalState.InsertPrintingStyles();
                }
                
                // If UpdatePrintingStyles or InsertPrintingStyles throws, this line is not reached
                // and SaveYN keeps its earlier value.
                SaveYN = 1; 
                Close();
            }
        }

        /// <summary>
        /// Cancel writes nothing to the database and reports 0 through SaveYN.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {

            SaveYN = 0; 
            Close();
        }

        /// <summary>
        /// Deletes the style and keeps a copy of each deleted row in the PrintingStyle table on the
        /// "LeoUser" connection, marked with RecordType "Del".
        /// </summary>
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
 
            // The read-back, the delete and the copies all run only after confirmation.
            if (MessageBox.Show("Do you want to Delete this Print Style?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                //Record Out To Recycle
                var strRecordType = "Del";
                // The timestamp is built without zero padding: year/month/day hour:minute:second,
                // for example 9 minutes past shows as ":9:" rather than ":09:".
                var strModifyDate = (DateTime.Now.Year).ToString() + "/" + (DateTime.Now.Month).ToString() + "/" + (DateTime.Now.Day).ToString() + " " + (DateTime.Now.Hour).ToString() + ":" + (DateTime.Now.Minute).ToString() + ":" + (DateTime.Now.Second).ToString();
                // The parameter names, the value array and the rows to copy are declared here and
                // filled below.
                string[] strSplitValue;
                DataTable dtRecord;
                object[] Params;

                // Ensures the recycle-side PrintingStyle table exists before rows are copied into
                // it.
                DBModule.CreateTable("PrintingStyle");

                // The rows are read before the delete so their values can still be copied
                // afterwards. Swapping these two steps would leave nothing to copy.
                var strSql = "select * from PrintingStyle where StyleName like '" + (GlobalState.PrintingStyleName ?? "").Replace("'", "''") + "'";
                // Reads on the LeoMaster connection, the same connection the form loaded the style
                // from.
                dtRecord = DBModule.GetDataTable(strSql, "LeoMaster", true);

                strSql = "Delete from PrintingStyle where StyleName like '" + (GlobalState.PrintingStyleName ?? "").Replace("'", "''") + "'";
                // Removes every row matching the name on LeoMaster. dtRecord already holds their
                // values for the copies below.
                DBModule.GetExecuteNonQuery(strSql, "LeoMaster", true);

                // There are 33 placeholders, matching the 33 columns. The last three (ModifyDate,
                // RecordType, NewName) are not taken from the stored row.
                strSql = "insert into PrintingStyle(DisplayColor,StyleName,Paper,EndPage,ChartStyle,PaperSide,PrintColor,PrintFont,PrintBorder,TableFormat,AddToPageNo,Rahu,Ayanamsa,ForKPAyan,Combust,Calender,Ashtottari,MatchingStyle,Varshphal,Ashtakvarga,PlanetOrder,RasiOrder,HouseAsPer,ChartDeg,HouseDeg,DisplayFlag,DisplayBorder,StylesForChartDesign,PrinterType,LanguageCode,ModifyDate,RecordType,NewName) values (@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19,@p20,@p21,@p22,@p23,@p24,@p25,@p26,@p27,@p28,@p29,@p30,@p31,@p32,@p33)";
                // Placeholder names @p1..@p33 line up with Params[0..32] by position.
                strSplitValue = new string[33];
                // One Params array is refilled for each row, so each insert call sees only that
                // row's values.
                Params = new object[33];

                for (int i = 0; i < strSplitValue.Length; i++)
                {
                    // Example: i = 0 gives "@p1" and i = 32 gives "@p33".
                    strSplitValue[i] = "@p" + Convert.ToString(i + 1);
                }

                // Every row that matched the LIKE pattern is copied, so a pattern matching several
                // styles copies all of them.
                for (int iPlan = 0; iPlan < dtRecord.Rows.Count; iPlan++)
                {
                    // Params[0] to Params[29] copy the stored columns in the order of the insert's
                    // column list.
                    Params[0] = dtRecord.Rows[iPlan]["DisplayColor"];
                    Params[1] = dtRecord.Rows[iPlan]["StyleName"];
                    Params[2] = dtRecord.Rows[iPlan]["Paper"];
                    Params[3] = dtRecord.Rows[iPlan]["EndPage"];
                    Params[4] = dtRecord.Rows[iPlan]["ChartStyle"];
                    Params[5] = dtRecord.Rows[iPlan]["PaperSide"];
                    Params[6] = dtRecord.Rows[iPlan]["PrintColor"];
                    Params[7] = dtRecord.Rows[iPlan]["PrintFont"];
                    Params[8] = dtRecord.Rows[iPlan]["PrintBorder"];
                    Params[9] = dtRecord.Rows[iPlan]["TableFormat"];
                    Params[10] = dtRecord.Rows[iPlan]["AddToPageNo"];
                    Params[11] = dtRecord.Rows[iPlan]["Rahu"];
                    Params[12] = dtRecord.Rows[iPlan]["Ayanamsa"];
                    Params[13] = dtRecord.Rows[iPlan]["ForKPAyan"];
                    Params[14] = dtRecord.Rows[iPlan]["Combust"];
                    Params[15] = dtRecord.Rows[iPlan]["Calender"];
                    Params[16] = dtRecord.Rows[iPlan]["Ashtottari"];
                    Params[17] = dtRecord.Rows[iPlan]["MatchingStyle"];
                    Params[18] = dtRecord.Rows[iPlan]["Varshphal"];
                    Params[19] = dtRecord.Rows[iPlan]["Ashtakvarga"];
                    Params[20] = dtRecord.Rows[iPlan]["PlanetOrder"];
                    Params[21] = dtRecord.Rows[iPlan]["RasiOrder"];
                    Params[22] = dtRecord.Rows[iPlan]["HouseAsPer"];
                    Params[23] = dtRecord.Rows[iPlan]["ChartDeg"];
                    Params[24] = dtRecord.Rows[iPlan]["HouseDeg"];
                    Params[25] = dtRecord.Rows[iPlan]["DisplayFlag"];
                    Params[26] = dtRecord.Rows[iPlan]["DisplayBorder"];
                    Params[27] = dtRecord.Rows[iPlan]["StylesForChartDesign"];
                    Params[28] = dtRecord.Rows[iPlan]["PrinterType"];
                    Params[29] = dtRecord.Rows[iPlan]["LanguageCode"];
                    // Every copied row gets the same timestamp, built once before the loop.
                    Params[30] = strModifyDate;
                    Params[31] = strRecordType;
                    // NewName is left empty for a deletion.
                    Params[32] = "";

                    // Each row is inserted separately on LeoUser, with the name list and the
                    // values passed in matching order.
                    DBModule.GetExecuteNonQuery(strSql, strSplitValue, Params, "LeoUser", true, "LeoStar");

                }

                // Delete reports 1 like a save, so the caller handles it as a change to the stored
                // styles.
                SaveYN = 1;
                // If no row matched, the delete and the copy loop do nothing, but SaveYN is still
                // 1 when the dialog closes.
                Close();
            }
        }
    }
}

/*
 * Applies the screen's theme colours and holds the state and alias members used by a WPF
 * printing-options control. ApplyThemeColors reads the current palette through
 * ChartData.ChartPalette, a by-reference alias of GlobalState.ThemeColors. It gives each named
 * XAML element new SolidColorBrush instances chosen by the element's role: header, label, value
 * text, input, button or border. The horary question (category, question, planet and house codes)
 * lives in internal static fields, so there is one copy for the whole process, whichever instance
 * or caller sets it. The get-only alias properties map alternative names onto backing members and
 * re-read them on each access, so they cannot drift from them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// Логика взаимодействия для LeoPrintingOpt.xaml
    /// </summary>
    public sealed partial class LeoPrintingOpt : UserControl
    {
        /// <summary>The theme colours that this screen reads as ChartData.ChartPalette: GlobalState.ThemeColors.</summary>
        private static class ChartData
        {
            /// <summary>
            /// Returns a reference to the GlobalState.ThemeColors storage location rather than a
            /// copy of its value. Each ChartData.ChartPalette.X read therefore fetches member X
            /// from whatever palette is stored there at that moment. Assigning through the returned
            /// reference writes straight into GlobalState.ThemeColors. The language only allows
            /// this because ThemeColors is a variable that can be returned by ref, not a plain
            /// value-returning property.
            /// </summary>
            public static ref ThemePalette ChartPalette => ref GlobalState.ThemeColors;
        }
        // Another name of a member below, under which some pieces read it: the context menu of the
        // birth buttons, which Fixedpagelayout hands in.
        internal ContextMenu BirthContextMenu { get => birthContextMenu; set { birthContextMenu = value; contextmenushow = value; } }
        // The horary question to print (category id and text, question number and text, planet
        // and house codes), shared with horary_master and FrmShow under these names.
        public static int UsrHoraryById { get => horaryCategoryId; set => horaryCategoryId = value; }
        /// <summary>
        /// Like every UsrHorary property, this is static and passes straight through to a static
        /// field with no check or conversion. There is one value per process, and an assignment
        /// from any caller replaces it for all readers. A null string is stored and returned as
        /// given.
        /// </summary>
        public static string UsrHoraryByStr { get => horaryCategoryText; set => horaryCategoryText = value; }
        /// <summary>
        /// No range check is made on the question number; any int is stored unchanged. Until
        /// something assigns it, the backing field reads 0, the default for a static int.
        /// </summary>
        public static int UsrHoraryQNum { get => horaryQuestionNo; set => horaryQuestionNo = value; }
        /// <summary>
        /// The question text is kept apart from the number above, and nothing here keeps the two
        /// consistent. A caller that changes one must also set the other if they are meant to
        /// match.
        /// </summary>
        public static string UsrHoraryQStr { get => horaryQuestionText; set => horaryQuestionText = value; }
        /// <summary>
        /// The getter hands out the stored array itself, not a copy. Changing an element through it
        /// changes the planet codes that every other reader sees, while assigning a new array swaps
        /// the reference for all of them. Before the first assignment the field is null, so
        /// indexing the result then throws NullReferenceException.
        /// </summary>
        public static byte[] UsrHoraryPNumArray { get => horaryPlanetCodes; set => horaryPlanetCodes = value; }
        /// <summary>
        /// Same sharing rule as UsrHoraryPNumArray: the house-code array is held by reference in
        /// one static field. It starts null until assigned.
        /// </summary>
        public static byte[] UsrHoraryHNumArray { get => horaryHouseCodes; set => horaryHouseCodes = value; }
        // The model combo and the list of chosen models (PageList).
        public ComboBox cbModelName => ania;
        /// <summary>
        /// tbPrnQueue, like cbModelName, is a get-only expression-bodied property. It reads its
        /// backing control field on each access and has no setter, so callers can work with the
        /// control but cannot replace it under this name.
        /// </summary>
        public TextBox tbPrnQueue => anib;
        // The pieces read under the names below what PrintingOpt.xaml.cs (the same class) loads
        // under its own names: an option name list of LoadLocalizedText, the list separator
        // ("Comma"), the loading guard, the language and the accounting database. Properties over
        // those fields below.
        // Fields that the pieces read and set and that none of them declared.
        private bool updatingControls;
        private LeoPrinting printPreview;
        private object[] angi;
        private int angm;
        private FrmShow birthPanel2;
        private int layoutPageCount;
        private object[] angh;
        private FrmShow frm;
        private FrmShow birthPanel1;
        private string[] bindingMargins;
        private int sheetCount;
        /// <summary>
        /// loading has no storage of its own: each read returns the current isLoading value, so it
        /// always agrees with it. Being get-only, it cannot be assigned; the guard is switched by
        /// writing isLoading.
        /// </summary>
        private bool loading => isLoading;
        private string[] anfy;
        private System.Data.DataTable horaryQuestions;
        private bool andb;
        private bool singleSided;
        private string[] bindingPageSize;
        private byte andd;
        private bool angz;
        private bool angy;
        private System.Resources.ResourceManager andi;
        private bool twoSided;
        private int anee;
        private int duplexMode;
        private bool angt;
        private bool angs;
        private byte languageCode;
        private bool angn;
        /// <summary>
        /// The horary fields are internal static, so code in the same assembly can read and write
        /// them directly as well as through the UsrHorary properties. Since those properties add no
        /// logic, both routes have exactly the same effect.
        /// </summary>
        internal static byte[] horaryPlanetCodes;
        private int currentpage;
        /// <summary>
        /// Backing field returned by the BirthContextMenu getter. The property's setter stores the
        /// same menu here and in contextmenushow in one step.
        /// </summary>
        private ContextMenu birthContextMenu;
        /// <summary>
        /// Default 0 until assigned, like the other static int horary field; it is read and written
        /// through UsrHoraryById.
        /// </summary>
        internal static int horaryCategoryId;
        internal static byte[] horaryHouseCodes;
        private double paperWidth;
        private double paperHeight;
        private bool angr;
        private byte baseSetNo;
        private ShowHoro printWindow;
        private int andc;
        internal static int horaryQuestionNo;
        private short numericValue;
        private byte currentSetNo;
        private string[] packageNames;
        private string paperName;
        private double aneu;
        private int anfk;
        private int angj;
        private string[] angl;
        private int anhn;
        private int anho;
        private byte alternateSetNo;
        private double anew;
        private ToolTip printerToolTip;
        private string[][][] anga;
        private string[][][] angb;
        private string[] angg;
        private bool angv;
        private bool angu;
        private bool angw;
        private bool anhl;
        private string stringOption;
        private string textValue;
        /// <summary>
        /// Get-only alias: each read returns the current accountingDb string, so a change to
        /// accountingDb is seen here at once. There is no setter.
        /// </summary>
        private string accountDbName => accountingDb;
        private int serialNo;
        private System.Collections.Generic.IEnumerable<byte> progressCodes;
        private System.Collections.Generic.IEnumerable<byte> progressIndexes;
        /// <summary>
        /// Get-only alias of commaText, re-read on each access, so the separator used under this
        /// name is always the one most recently stored in commaText.
        /// </summary>
        private string listSeparator => commaText;
        private int anem;
        private int anfs;
        private int anfp;
        private int anfn;
        private bool anfr;
        private int anfo;
        private bool anft;
        private int angk;
        private bool ango;
        /// <summary>
        /// Returns languageIndex on every read. The separate languageCode field above is a
        /// different variable, and setting one does not change the other.
        /// </summary>
        private byte LangCode => languageIndex;
        private int intPkgNo;
        private int intPkgNoOld;
        /// <summary>
        /// Receives the same ContextMenu whenever BirthContextMenu is set, so after such a set both
        /// fields refer to one menu object. Writing either field directly leaves the other as it
        /// was.
        /// </summary>
        private ContextMenu contextmenushow;
        private short initialNumericValue;
        private string progressValue1;
        private string progressValue2;
        /// <summary>
        /// Returns the planetNames array reference itself, not a copy. Element changes made through
        /// optionNames are changes to that same array, while assigning a new array to planetNames
        /// is seen by the next read here.
        /// </summary>
        private string[] optionNames => planetNames;
        internal bool anep;
        private double anes;
        private double anet;
        private double anev;
        private System.Collections.Generic.List<System.Windows.Documents.FixedPage> aner;
        /// <summary>
        /// Read and written through UsrHoraryQStr; null until assigned.
        /// </summary>
        internal static string horaryQuestionText;
        /// <summary>
        /// Read and written through UsrHoraryByStr; null until assigned.
        /// </summary>
        internal static string horaryCategoryText;
        private double andg;
        private int anfm;
        private double angc;
        private double angd;
        private double ange;
        private double angf;
        private bool angq;
        private int printtype;

        #region Методы

        /// <summary>
        /// Must run after InitializeComponent, because the named XAML elements it touches are
        /// fields filled in by that call and are null before it, which would throw
        /// NullReferenceException here. Each brush is built from the palette colours as they stand
        /// during this call. Color is a value type, so the brush keeps its own copy, and a later
        /// change to GlobalState.ThemeColors does not reach the controls until this method runs
        /// again.
        /// </summary>
        private void ApplyThemeColors()
        {
            // The control and its root panel both take the palette Background. Each assignment in
            // this method builds a new brush, so no two properties share a brush instance, and
            // changing one element's brush later affects no other element.
            Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            rootPanel.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            // The three birth-frame borders and the progress border set only BorderBrush from
            // BorderColor. Their backgrounds are left untouched here.
            birthFrame1Border.BorderBrush = new SolidColorBrush(ChartData.ChartPalette.BorderColor);
            birthFrame2Border.BorderBrush = new SolidColorBrush(ChartData.ChartPalette.BorderColor);
            birthFrame3Border.BorderBrush = new SolidColorBrush(ChartData.ChartPalette.BorderColor);
            progressBorder.BorderBrush = new SolidColorBrush(ChartData.ChartPalette.BorderColor);
            // Section headers and the preview and progress titles use HeaderForeground over the
            // palette Background. For example, chartHeader, optionsHeader, astroHeader,
            // previewLabel1, previewLabel2 and progressLabel1 all get this pair, which sets them
            // apart from the ordinary labels below.
            chartHeader.Foreground = new SolidColorBrush(ChartData.ChartPalette.HeaderForeground);
            chartHeader.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            optionsHeader.Foreground = new SolidColorBrush(ChartData.ChartPalette.HeaderForeground);
            optionsHeader.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroHeader.Foreground = new SolidColorBrush(ChartData.ChartPalette.HeaderForeground);
            astroHeader.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            previewLabel1.Foreground = new SolidColorBrush(ChartData.ChartPalette.HeaderForeground);
            previewLabel1.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            previewLabel2.Foreground = new SolidColorBrush(ChartData.ChartPalette.HeaderForeground);
            previewLabel2.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            progressLabel1.Foreground = new SolidColorBrush(ChartData.ChartPalette.HeaderForeground);
            progressLabel1.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            // Plain labels use LabelForeground over Background. The same pair is used for
            // chartMasterLabel further down, even though it sits among the inputs.
            optionsLabel8.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            optionsLabel8.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            optionsLabel6.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            optionsLabel6.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroLabel13.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            astroLabel13.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroLabel14.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            astroLabel14.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            chartLabel10.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            chartLabel10.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            optionsLabel7.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            optionsLabel7.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            optionsLabel4.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            optionsLabel4.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            optionsLabel5.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            optionsLabel5.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            chartLabel6.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            chartLabel6.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            chartLabel8.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            chartLabel8.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            chartLabel9.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            chartLabel9.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            chartLabel3.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            chartLabel3.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            // Buttons are the only elements here that take ButtonBackground instead of the palette
            // Background; their text uses ButtonForeground. globalButton and localButton get this
            // pair here, and the action buttons get it at the end.
            globalButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            globalButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            localButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            localButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            chartLabel2.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            chartLabel2.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            homeLabel.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            homeLabel.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            optionsLabel1.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            optionsLabel1.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            printerLabel.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            printerLabel.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            chartLabel11.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            chartLabel11.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            optionsLabel2.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            optionsLabel2.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            optionsLabel3.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            optionsLabel3.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            chartLabel7.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            chartLabel7.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            // previewText1 and previewText2 take LabelForeground, like the labels, even though
            // they are text fields in the preview area.
            previewText1.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            previewText1.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            previewText2.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            previewText2.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            previewLabel3.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            previewLabel3.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            // From previewText3 on, every preview text and progress text uses ValueForeground,
            // which separates the shown values from their LabelForeground captions. For example,
            // previewLabel3 is drawn in LabelForeground while previewText3 beside it is drawn in
            // ValueForeground.
            previewText3.Foreground = new SolidColorBrush(ChartData.ChartPalette.ValueForeground);
            previewText3.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            previewLabel4.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            previewLabel4.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            previewText4.Foreground = new SolidColorBrush(ChartData.ChartPalette.ValueForeground);
            previewText4.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            previewLabel5.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            previewLabel5.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            previewText5.Foreground = new SolidColorBrush(ChartData.ChartPalette.ValueForeground);
            previewText5.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            previewLabel6.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            previewLabel6.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            previewText6.Foreground = new SolidColorBrush(ChartData.ChartPalette.ValueForeground);
            previewText6.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            previewLabel7.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            previewLabel7.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            previewText7.Foreground = new SolidColorBrush(ChartData.ChartPalette.ValueForeground);
            previewText7.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            previewLabel8.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            previewLabel8.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            previewText8.Foreground = new SolidColorBrush(ChartData.ChartPalette.ValueForeground);
            previewText8.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            previewLabel10.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            previewLabel10.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            previewText10.Foreground = new SolidColorBrush(ChartData.ChartPalette.ValueForeground);
            previewText10.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            previewLabel9.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            previewLabel9.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            previewText9.Foreground = new SolidColorBrush(ChartData.ChartPalette.ValueForeground);
            previewText9.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            // progressLabel2 to progressLabel5 are captions in LabelForeground, and each is paired
            // with a progressText in ValueForeground, following the same caption-and-value pattern
            // as the preview rows.
            progressLabel2.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            progressLabel2.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            progressText1.Foreground = new SolidColorBrush(ChartData.ChartPalette.ValueForeground);
            progressText1.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            progressLabel3.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            progressLabel3.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            progressText2.Foreground = new SolidColorBrush(ChartData.ChartPalette.ValueForeground);
            progressText2.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            progressLabel4.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            progressLabel4.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            progressText3.Foreground = new SolidColorBrush(ChartData.ChartPalette.ValueForeground);
            progressText3.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            progressLabel5.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            progressLabel5.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            progressText4.Foreground = new SolidColorBrush(ChartData.ChartPalette.ValueForeground);
            progressText4.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            // Input controls take InputForeground over Background. These are the combo boxes, the
            // chartNameBox text box, birthDatePicker and printerCombo, so entered or chosen values
            // read differently from captions and shown values.
            birthTimeCombo.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            birthTimeCombo.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            optionsComboBox6.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            optionsComboBox6.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            optionsComboBox7.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            optionsComboBox7.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            optionsComboBox4.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            optionsComboBox4.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            fontCombo.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            fontCombo.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroComboBox13.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            astroComboBox13.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroComboBox14.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            astroComboBox14.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            duplexCombo.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            duplexCombo.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            optionsComboBox8.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            optionsComboBox8.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            chartComboBox10.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            chartComboBox10.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            chartNameBox.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            chartNameBox.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            // chartMasterLabel, chartLabel4 and chartLabel5 are captions among the inputs, so they
            // use LabelForeground rather than InputForeground.
            chartMasterLabel.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            chartMasterLabel.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            chartLabel5.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            chartLabel5.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            chartLabel4.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            chartLabel4.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroLabel10.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            astroLabel10.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroLabel11.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            astroLabel11.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroLabel9.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            astroLabel9.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroLabel12.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            astroLabel12.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroLabel1.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            astroLabel1.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroLabel3.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            astroLabel3.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroLabel2.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            astroLabel2.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroLabel4.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            astroLabel4.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroLabel5.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            astroLabel5.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroLabel6.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            astroLabel6.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroLabel7.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            astroLabel7.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroLabel8.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            astroLabel8.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            optionsLabel9.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            optionsLabel9.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            chartLabel12.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            chartLabel12.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            optionsLabel10.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            optionsLabel10.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            chartLabel1.Foreground = new SolidColorBrush(ChartData.ChartPalette.LabelForeground);
            chartLabel1.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            chartStyleCombo.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            chartStyleCombo.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            chartComboBox5.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            chartComboBox5.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            chartComboBox4.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            chartComboBox4.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroComboBox10.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            astroComboBox10.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroComboBox11.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            astroComboBox11.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroComboBox9.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            astroComboBox9.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroComboBox12.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            astroComboBox12.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroComboBox1.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            astroComboBox1.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroComboBox3.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            astroComboBox3.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroComboBox2.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            astroComboBox2.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroComboBox4.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            astroComboBox4.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroComboBox5.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            astroComboBox5.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroComboBox6.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            astroComboBox6.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            // matchingStyleCombo is grouped with the astro combos and gets the same
            // InputForeground over Background pair.
            matchingStyleCombo.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            matchingStyleCombo.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            astroComboBox8.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            astroComboBox8.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            chartComboBox6.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            chartComboBox6.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            chartComboBox3.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            chartComboBox3.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            chartTypeCombo.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            chartTypeCombo.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            optionsComboBox1.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            optionsComboBox1.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            marginCombo.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            marginCombo.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            chartComboBox8.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            chartComboBox8.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            chartComboBox9.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            chartComboBox9.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            chartComboBox1.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            chartComboBox1.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            chartComboBox7.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            chartComboBox7.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            chartComboBox2.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            chartComboBox2.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            optionsComboBox9.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            optionsComboBox9.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            // birthDatePicker gets only its Foreground and Background set here. Parts drawn by its
            // template, such as the drop-down calendar, get no colour from this method.
            birthDatePicker.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            birthDatePicker.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            printerCombo.Foreground = new SolidColorBrush(ChartData.ChartPalette.InputForeground);
            printerCombo.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            // chartInfoText and imagePathBox show values, so they use ValueForeground like the
            // preview and progress texts, not InputForeground.
            chartInfoText.Foreground = new SolidColorBrush(ChartData.ChartPalette.ValueForeground);
            chartInfoText.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            imagePathBox.Foreground = new SolidColorBrush(ChartData.ChartPalette.ValueForeground);
            imagePathBox.Background = new SolidColorBrush(ChartData.ChartPalette.Background);
            // The action buttons get the same ButtonForeground over ButtonBackground pair as
            // globalButton and localButton.
            closeButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            closeButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            cancelButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            cancelButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            saveButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            saveButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            printButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            printButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            chartButton1.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            chartButton1.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            chartButton2.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            chartButton2.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            exportButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            exportButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            previewButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            previewButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
            loadButton.Foreground = new SolidColorBrush(ChartData.ChartPalette.ButtonForeground);
            // Each assignment sets a different property or a different element, so their order has
            // no effect. A newly added named element gets no theme colour until it has its own
            // pair of lines here, with the palette member chosen by its role.
            loadButton.Background = new SolidColorBrush(ChartData.ChartPalette.ButtonBackground);
        }

        #endregion // Методы
    }
}

/*
 * Sets up a WPF user control that lays out printed pages, and holds its shared state:
 * language-driven label arrays, font sizes, page geometry and the two chart data sets it prints
 * from. A language is chosen from ChartType, and then LoadResourceStrings expands resource keys
 * into the string arrays held in the fields. A language must therefore be selected before those
 * arrays are read. LoadSetData pulls the male and female sets from GlobalState by index, runs the
 * astronomy calculation for each, picks WorkingSet by SelectedPerson and copies the static print
 * options onto it. LoadPageSetup reads a semicolon-separated page-size record from the database
 * and derives the usable width and height from it. Much of the state is static or lives in
 * GlobalState and GlobalFunction, so calls here change values that other code also sees.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using CityDB;
using DallaRa;

namespace Horoscope
{
	public sealed partial class LeoPrinting : UserControl, IComponentConnector
	{
		/// <summary>
		/// Most of the label arrays from here through HouseNames2 are filled by LoadResourceStrings
		/// from the current LanguageResources. They hold whatever that method last assigned, so
		/// they follow the language chosen at that time.
		/// </summary>
		private string[] PlanetNames;

		private string[] PlanetNames2;

		private string[] PlanetNamesAlt;

		private string[] SignNames;

		private string[] HouseNames;

		private string[] RasiNames;

		private string[] RetroNames;

		private string[] CombustNames;

		private string[] CombustOptions;

		private string[] PlacementNamesMedium;

		private string[] NakshatraNames;

		private string[] planetNames;

		private string[] NakshatraNames2;

		private string[] NakshatraNames3;

		private string[] TimeUnitLabels;

		private string[] StarNames;

		private string[] ChaughariaNames;

		private string[] AyanamsaNames;

		private string[] MiscStrings;

		private string[] YogaNames;

		private string[] KaranNames;

		private string[] DashaNames;

		private string[] DashaAbbrevs;

		private string[] GanNames;

		private string[] NadiNames;

		private string[] PlanetNames3;

		private string[] SignNames2;

		private string[] VargaNames;

		private string[] HeaderLabels;

		private string[] Latitudes;

		private string[] HeaderTexts;

		private string[] YoniNames;

		private string[] AlphabetNames;

		private string[] AlphabetNamesMale;

		private string[] AlphabetNamesFemale;

		private string[] YunjaNames;

		private string[] HansakNames;

		private string[] PayaNames;

		private string[] FestivalNames;

		private string[] DayNames;

		private string[] WeekdayNames;

		private string[] AyanNames;

		private string[] SexNames;

		private string[] GolaNames;

		private string[] SeasonNames;

		private string[] PakshaNames;

		private string[] signNames;

		private string[] RashiNamesOne;

		private string[] RashiNamesTwo;

		private string[] RashiNamesThree;

		private string[] SignAbbreviations;

		private string[] KarakNames;

		private string[] PlanetNames4;

		private string[] AvasthaNames;

		private string[] DeeptadiNames;

		private string[] SayanadiNames;

		private string[] UpagrahaNames;

		private string[] UpagrahaNamesMedium;

		private string[] GemAreaNames;

		private string[] StoneNames;

		private string[] ColorNames;

		private string[] CerealNames;

		private string[] ItemNames;

		private string[] LiquidNames;

		private string[] MetalNames;

		private string[] Ranks;

		private string[] RemedyTimeNames;

		private string[] PlanetMantraShortNames;

		private string[] DonationItemNames;

		private string[] SadesatiResultNames;

		private string[] SadesatiAreaNames;

		private string[] KaalSarpYogaNames;

		private string[] SpareNameListA;

		private string[] SpareNameListB;

		private string[] SpareNameListC;

		private string[] FavColorNames;

		private string[] SpareNameListD;

		private string[] SpareNameListE;

		private string[] LongevityStrings;

		private string[] PackageNames;

		private string[] YesNoNames;

		private string[] SpareNameListF;

		private string[] GrahaRasiNames;

		private string[] SpareNameListI;

		private string[] MonthNamesShort;

		private string[] MonthNames;

		private string[] SpareNameListJ;

		private string[] SpareNameListK;

		private string[] SpareNameListL;

		private string[] SpareNameListM;

		private string[] SpareNameListN;

		private string[] SpareNameListO;

		private string[] SpareNameListP;

		private string[] HouseNames2;

		private string MonthTitle;

		/// <summary>
		/// Each of these single-symbol strings is the first element of its expanded resource, not a
		/// whole array.
		/// </summary>
		private string DateSeparator;

		private string Comma;

		private string Plus;

		private string Separator;

		private string Colon;

		private string Dot;

		private string[] HeadingLabels;

		private string[] PlanetNamesKrutidev;

		private string[] PakshaNamesShort;

		private string[] PakshaTableNames;

		private string[] SignNames3;

		private string[] AyanNamesShort;

		private string[] RahuNames;

		private string[] AlternateMonthNames;

		private string[] SpareNameListQ;

		private string[] DayNamesShort;

		private FontFamily MainFont = new FontFamily("LeoPalmHindi");

		private FontFamily AltFont = new FontFamily("LeoPalmHindi01K010");

		/// <summary>
		/// Fixed starting sizes in whole units. Nothing in the methods shown here changes them.
		/// </summary>
		private int BaseSize = 20;

		private int HeaderFontBase = 32;

		private int TitleFontBase = 26;

		private int SmallFontSize = 20;

		private int CaptionFontSize = 20;

		private int NoteFontSize = 16;

		private int DetailFontSize = 16;

		private int SubHeaderFontSize = 24;

		private int LargeFontSize = 28;

		private int BannerFontSize = 34;

		private int SectionFontSize = 24;

		private int BaseCaptionSize = 24;

		private int ValueBaseSize = 20;

		private int CellFontSize = 20;

		private ThemePalette Fonts;

		private byte FontIndex;

		private byte ChartType;

		/// <summary>
		/// Set slots handed to GlobalState.SelectSet by LoadSetData, defaulting to slots 1 and 2.
		/// Change them through the setters before LoadSetData runs, or they have no effect.
		/// </summary>
		private int MaleSetIndex = 1;

		private int FemaleSetIndex = 2;

		/// <summary>
		/// ApplyActiveSet uses this to choose the working set: 1 selects MaleSet, and any other
		/// value selects FemaleSet.
		/// </summary>
		private byte SelectedPerson = 1;

		/// <summary>
		/// These statics are shared by every instance. ApplyAstroOptions copies the planet, rasi,
		/// house, paddhati and ashtakvarga options onto WorkingSet, so a later change reaches the
		/// set only when that method runs again.
		/// </summary>
		public static byte SelectedTheme = 1;

		public static byte PlanetOrderOption = 0;

		public static byte RasiOrderOption = 0;

		public static byte HouseOption = 0;

		public static byte PaddhatiOption = 0;

		public static bool AshtakVargaOption = false;

		private byte printMode;

		private byte PageSizeCode;

		/// <summary>
		/// These start as fresh objects and are replaced by LoadSetData with the sets GlobalState
		/// returns. WorkingSet then refers to the same object as MaleSet or FemaleSet, so
		/// ApplyAstroOptions also writes into that set.
		/// </summary>
		private SetClass MaleSet = new SetClass();

		private SetClass WorkingSet = new SetClass();

		private SetClass FemaleSet = new SetClass();

		private SetClass SpareSetData = new SetClass();

		/// <summary>
		/// LoadPageSetup fills PageWidth, PageHeight and these four fields from fields 1 to 6 of
		/// the page-size record, in the order PageWidth, PageHeight, MarginLeft, ActiveOffsetY,
		/// LeftMargin, MarginBottom.
		/// </summary>
		private double MarginLeft;

		private double ActiveOffsetY;

		private double LeftMargin;

		private double MarginBottom;

		private double BlockHeight;

		private double FooterHeight;

		private double ColumnGap;

		private double BindingWidth;

		private double PageWidth;

		private double PageHeight;

		/// <summary>
		/// ColumnGap2 and PrintableHeight are derived in LoadPageSetup from the fields above.
		/// DefaultOffsetX and DefaultOffsetY copy MarginLeft and ActiveOffsetY.
		/// </summary>
		private double ColumnGap2;

		private double PrintableHeight;

		private double DefaultOffsetX;

		private double DefaultOffsetY;

		private string PaperName = "";

		private PageContent CurrentPageContent;

		private FixedPage Page;

		/// <summary>
		/// PageNumber counts from 1, while CurrentPageIndex counts from 0. SetCurrentPage keeps the
		/// two in step.
		/// </summary>
		private int PageNumber = 1;

		private int CurrentPageIndex;

		/// <summary>
		/// Assigned by InitializeLanguage or SelectResourceByLanguage. LoadResourceStrings reads it
		/// and passes it by ref to every ExpandTemplateSegments call.
		/// </summary>
		private ResourceManager LanguageResources;

		/// <summary>
		/// Rebuilt for each set in ApplyActiveSet. After that method it holds the object built
		/// while MaleSet was active.
		/// </summary>
		private Astronomy Astronomy;

		private VarshPhal varshPhal;

		private int MonthOffset = 1;

		private int ChartYear;

		private int ChartMonth;

		private Hashtable PageLabels;

		private string PageLabelPrefix = "";

		private int PageNumber2;

		private int ColumnCounter;

		private int RowCounter;

		private int ItemCounter;

		private DtType ToDate = default(DtType);

		private TmType ToTime = default(TmType);

		private DtType FromDate = default(DtType);

		private TmType FromTime = default(TmType);

		private string ReportDatabaseName = "LeoAccounting";

		private int PrintStage = 1;

		private int EndPage = 1;

		private int RecordCount;

		private DataTable PrintTable;

		private int PageIndex;

		public bool IsPrinting;

		public int PageIndex2;

		private string ReportTitle = "";

		public List<FixedPage> PageList = new List<FixedPage>();

		private double marginLeft;

		private double marginTop;

		private double marginRight;

		private double marginBottom;

		private double moveHeadingX;

		private double moveHeadingY;

		private int Offset;

		private string BorderValue = "";

		private int RepeatCount;

		public int PageNumber3 = 0;

		public static int ChartStyleA = 0;

		public static int ChartStyleB = 0;

		private int BaseOffset;

		private string FooterText = "";

		private int SmallFontSize2;

		private int TitleFontSize;

		private int TitleFontSize2;

		private int HeadingFontSize;

		private int LabelFontSize;

		private int HeaderFontSize;

		private int FooterFontSize;

		private int AdjustedFontSize;

		private int BodyFontSize;

		private int OverflowState;

		private FontFamily PredictionFont = new FontFamily("LeoPalmHindi");

		private double EmptyLineCount;

		private int LineSpacing = 22;

		public static bool HasMoreText = false;

		private double FontScale = 1.0;

		private int MonthNumber;

		private Prediction PredictionData;

		private double LineSpacing2;

		private double Longitude;

		private double BlockHeight2;

		private TextBlock PredictionBlock = new TextBlock();

		private StackPanel SectionStack;

		private StackPanel ContentPanel;

		private Color FirstLineColor = default(Color);

		private Color AccentColor = default(Color);

		private Color TextColor = default(Color);

		private Color BackColor = default(Color);

		private FontDefinition ChoicePanelA;

		private FontDefinition ChoicePanelB;

		private FontDefinition ChoicePanelC;

		private FontDefinition ChoicePanelD;

		public static bool IsPreview = false;

		private Dashas DashaData;

		/// <summary>
		/// Four parallel arrays of 13 strings each, allocated when the control is created.
		/// </summary>
		private string[] LordStrings = new string[13];

		private string[] PeriodStrings = new string[13];

		private string[] DateStrings = new string[13];

		private string[] TimeStrings = new string[13];

		private short DashaLevel = 0;

		private double[] DashaResults;

		private int DashaCount;

		private bool HasEmptyDate = false;

		private byte ByteCode = 0;

		private char Marker;

		private short Year;

		private short StartYear;

		private int MonthOffset2;

		private bool IsDisabled = false;

		private Grid MainGrid;

		private int GridIndex;

		private int RowCount = 5;

		private int ColCount = 5;

		private int MaxRows = 5;

		private int MaxCols = 5;

		private MuhurtaProcess muhurtaProcess;

		private byte dateMode;

		private DataTable dateTable;

		private DataTable timeTable;

		private int MuhurtaResult;

		private int ColIndex;

		private int bestTimeIndex;

		private byte[] timeBuffer;

		private byte[] kundliBuffer;

		private int[] timeIndexes;

		private int CurrentIndex = 1;

		private int recordResult = 1;

		private SetClass activeSet = new SetClass();

		private Country Country;

		private StateCode SelectedState;

		private int CategoryIndex;

		private int subIndex;

		private DtType StartDate;

		private DtType EndDate;

		private string StartText;

		private string EndText;

		private int RangeStart;

		private int RangeEnd;

		private int RangeStep;

		private int RangeCount;

		private int RangeRow;

		private int RangeColumn;

		/// <summary>
		/// These fixed English lists do not come from the resources, so they stay the same whatever
		/// language is selected.
		/// </summary>
		private string[] MonthAbbreviations = new string[]
		{
			"Jan",
			"Feb",
			"Mar",
			"Apr",
			"May",
			"Jun",
			"Jul",
			"Aug",
			"Sep",
			"Oct",
			"Nov",
			"Dec"
		};

		private string[] HinduMonthNames = new string[]
		{
			"Chaitra",
			"Vaisakha",
			"Jyestha",
			"Asadha",
			"Sravana",
			"Bhadra",
			"Asvina",
			"Kartika",
			"Margshirsh",
			"Pausa",
			"Magha",
			"Phalguna"
		};

		private string[] ZodiacNames = new string[]
		{
			"Aries",
			"Taurus",
			"Gemini",
			"Cancer",
			"Leo",
			"Virgo",
			"Libra",
			"Scorpio",
			"Sagittarius",
			"Capricorn",
			"Aquarius",
			"Pisces"
		};

		private string[] PakshaLetters = new string[]
		{
			"K",
			"S"
		};

		private string[] MarkerSymbols = new string[]
		{
			"+",
			"*"
		};

		/// <summary>
		/// Twelve signs and twelve houses, held as fields rather than literals.
		/// </summary>
		private int SignCount = 12;

		private int HouseCount = 12;

		private Hashtable LabelTable = new Hashtable();

		private int CellLeft;

		private int CellTop;

		private int CellWidth;

		private int CellHeight;

		private string HeaderLine1 = "";

		private string HeaderLine2 = "";

		private double BoxLeft;

		private double BoxTop;

		private double BoxRight;

		private double BoxBottom;

		private double BoxCenterX;

		private double BoxCenterY;

		public byte OptionFlag;

		private byte OptionFlag2;

		private string ReportName = "";

		private string ReportSubtitle = "";

		public string ReportTextValue = "";

		private byte layoutMode = 1;

		private string modelName = "";

		private string CurrentKey = "";

		private string KeyPrefix = "";

		private string KeySuffix = "";

		private int StartRow = 1;

		private int ColumnSpan = 2;

		private int CategoryNo = 1;

		private int GroupNo = 1;

		private string GroupName = "";

		private int LayoutIndex;

		private int Padding;

		private int LabelHeight;

		private int BoxWidth;

		private int BoxHeight;

		private double ColumnCount = 2500.0;

		private double MaxHeight = 2000.0;

		private double BoxMinWidth = 820.0;

		private double pageHeight = 1120.0;

		private string ChartTitle = "";

		private string FontList = "";

		private string SelectedFontName = "";

		private string WarningText = "";

		private string ExportPath = "";

		private ArrayList RenderedKeys = new ArrayList();

		private byte[] SignSet;

		private byte[] HouseSet;

		private double PageWidth2;

		private double PageHeight2;

		private double WidthScale;

		private double HeightScale;

		private double ScaleX;

		private double ScaleY;

		private double ScaleWidth;

		private double ScaleHeight;

		private string[] ExtraNames;

		private bool IsReady;

		private bool HasData;

		private int MaxPages;

		private int RenderPass = 1;

		private Email_Composer EmailComposer;

		/// <summary>
		/// InitializeComponent must run first, because it creates the buttons referenced below. In
		/// "MixMode" the save, export, mail and edit buttons are disabled. Print, close and the
		/// page buttons keep their XAML state.
		/// </summary>
		public LeoPrinting()
		{
			this.InitializeComponent();
			if (GlobalState.CalculationMode == "MixMode")
			{
				this.SaveButton.IsEnabled = false;
				this.ExportButton.IsEnabled = false;
				this.MailButton.IsEnabled = false;
				this.EditButton.IsEnabled = false;
			}
		}

		public static byte DefaultCopies = 1;

		private static bool IsBusy = false;

		private static double SavedLeft = 0.0;

		private static double SavedTop = 0.0;

		private static double SavedRight = 0.0;

		private static double SavedBottom = 0.0;

		/// <summary>
		/// Requires LanguageResources to be set already. Fills the label arrays and symbol strings
		/// from it, then rebuilds PackageNames in installed-package order. Calling it again after a
		/// language change replaces every array it assigns.
		/// </summary>
		public void LoadResourceStrings()
		{
			// Each key is looked up in LanguageResources and its text expanded into an array. A
			// key missing from the resources makes GetString return null, and that null is passed
			// to the helper. Because the manager goes in by ref, the helper is able to replace
			// LanguageResources, and every later line would then read from the replacement.
			this.MonthNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("DBMonthNm"), ref this.LanguageResources);
			this.PlanetNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroPlanetNm"), ref this.LanguageResources);
			this.PlanetNames2 = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroPlanetNm3"), ref this.LanguageResources);
			this.PlanetNamesAlt = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroPlanetNm2"), ref this.LanguageResources);
			this.SignNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroRasiNm3"), ref this.LanguageResources);
			this.HouseNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroRasiNm2"), ref this.LanguageResources);
			this.RasiNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroRasiNm"), ref this.LanguageResources);
			this.RetroNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroRetroNm"), ref this.LanguageResources);
			this.CombustNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroCombustNm"), ref this.LanguageResources);
			this.CombustOptions = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroCombustOption"), ref this.LanguageResources);
			this.PlacementNamesMedium = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroPlacementNm2"), ref this.LanguageResources);
			this.NakshatraNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroPlacementNm"), ref this.LanguageResources);
			this.NakshatraNames2 = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroNakshatraNm3"), ref this.LanguageResources);
			this.NakshatraNames3 = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroNakshatraNm"), ref this.LanguageResources);
			this.AyanamsaNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroAyanamsaNm"), ref this.LanguageResources);
			this.MiscStrings = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("DBMiscStrNm"), ref this.LanguageResources);
			this.YogaNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroYogaNm"), ref this.LanguageResources);
			this.KaranNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroKaranNm"), ref this.LanguageResources);
			this.DashaNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroYoginiNm"), ref this.LanguageResources);
			this.DashaAbbrevs = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroYoginiNm1"), ref this.LanguageResources);
			this.GanNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroGanNm"), ref this.LanguageResources);
			this.NadiNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroNadiNm"), ref this.LanguageResources);
			this.PlanetNames3 = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroVaranNm"), ref this.LanguageResources);
			this.SignNames2 = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroVashyaNm"), ref this.LanguageResources);
			this.VargaNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroVargaNm"), ref this.LanguageResources);
			this.YoniNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroYoniNm"), ref this.LanguageResources);
			this.AlphabetNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroAlphabetNm"), ref this.LanguageResources);
			this.AlphabetNamesMale = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroAlphabetNmM"), ref this.LanguageResources);
			this.AlphabetNamesFemale = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroAlphabetNmF"), ref this.LanguageResources);
			this.YunjaNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroYunjaNm"), ref this.LanguageResources);
			this.HansakNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroHansakNm"), ref this.LanguageResources);
			this.PayaNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroPayaNm"), ref this.LanguageResources);
			this.FestivalNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroMahNm"), ref this.LanguageResources);
			this.SignNames3 = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("DBMahNm3"), ref this.LanguageResources);
			this.DayNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroDayNm"), ref this.LanguageResources);
			this.WeekdayNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroDayNm3"), ref this.LanguageResources);
			this.DayNamesShort = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("DayNm2"), ref this.LanguageResources);
			this.TimeUnitLabels = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroHourNm"), ref this.LanguageResources);
			this.AyanNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroAyanNm"), ref this.LanguageResources);
			this.SexNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroSexNm"), ref this.LanguageResources);
			this.GolaNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroGolaNm"), ref this.LanguageResources);
			this.SeasonNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroSeasonNm"), ref this.LanguageResources);
			this.StarNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroTaraNm1"), ref this.LanguageResources);
			this.ChaughariaNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroChaughariaNm"), ref this.LanguageResources);
			this.PakshaNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroPakshaNm"), ref this.LanguageResources);
			this.PakshaNamesShort = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroPakshaNm3"), ref this.LanguageResources);
			this.PakshaTableNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("TablesPakshaNm"), ref this.LanguageResources);
			this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroMiscStr"), ref this.LanguageResources);
			this.signNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroAspectNm"), ref this.LanguageResources);
			this.RashiNamesOne = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroVargaBhedShadNm"), ref this.LanguageResources);
			this.RashiNamesTwo = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroVargaBhedDasaNm"), ref this.LanguageResources);
			this.RashiNamesThree = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroVargaBhedShodaNm"), ref this.LanguageResources);
			// Plain numerals 1 to 15, the same in every language and not read from resources.
			this.SignAbbreviations = new string[]
			{
				"1",
				"2",
				"3",
				"4",
				"5",
				"6",
				"7",
				"8",
				"9",
				"10",
				"11",
				"12",
				"13",
				"14",
				"15"
			};
			this.KarakNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroCharKarakaNm"), ref this.LanguageResources);
			this.PlanetNames4 = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroSthirKarakaNm"), ref this.LanguageResources);
			this.AvasthaNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroBaladiNm"), ref this.LanguageResources);
			this.DeeptadiNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroDeeptadiNm"), ref this.LanguageResources);
			this.SayanadiNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroSayanadiNm"), ref this.LanguageResources);
			this.UpagrahaNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroUpagrahaNm"), ref this.LanguageResources);
			this.UpagrahaNamesMedium = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroUpagrahaNm2"), ref this.LanguageResources);
			this.planetNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroPlacementNm3"), ref this.LanguageResources);
			this.GemAreaNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroAstRatnaAreaNm"), ref this.LanguageResources);
			this.ColorNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("DBPlanetMantraNm"), ref this.LanguageResources);
			this.MetalNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroRemMetalNm"), ref this.LanguageResources);
			this.Ranks = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroRemFingerNm"), ref this.LanguageResources);
			this.RemedyTimeNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroRemTimeNm"), ref this.LanguageResources);
			this.PlanetMantraShortNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("DBPlanetMantraSmallNm"), ref this.LanguageResources);
			this.DonationItemNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroItemToDonateNm"), ref this.LanguageResources);
			this.SadesatiResultNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroSadesatiResultNm"), ref this.LanguageResources);
			this.SadesatiAreaNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroSadesatiAreaNm"), ref this.LanguageResources);
			this.KaalSarpYogaNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("DBKaalSarpYogaNm"), ref this.LanguageResources);
			this.LongevityStrings = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("LongevityStrNm"), ref this.LanguageResources);
			this.YesNoNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroYesNoNm"), ref this.LanguageResources);
			this.MonthNamesShort = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroMonthNm3"), ref this.LanguageResources);
			this.AlternateMonthNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroMonthNm1"), ref this.LanguageResources);
			this.HouseNames2 = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroHouseNm"), ref this.LanguageResources);
			this.HeadingLabels = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("DBYogaStrKrutidev"), ref this.LanguageResources);
			this.PlanetNamesKrutidev = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroPlanetNm3Krutidev"), ref this.LanguageResources);
			this.AyanNamesShort = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroAyanNm3"), ref this.LanguageResources);
			this.RahuNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroRahuNm"), ref this.LanguageResources);
			// Only element 0 of each expansion is kept. If the expansion returns an empty array,
			// this line throws IndexOutOfRangeException and the remaining fields stay unassigned.
			this.DateSeparator = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Separator"), ref this.LanguageResources)[0];
			this.Comma = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Comma"), ref this.LanguageResources)[0];
			this.Plus = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Plus"), ref this.LanguageResources)[0];
			this.Separator = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Minus"), ref this.LanguageResources)[0];
			this.Colon = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Colon"), ref this.LanguageResources)[0];
			this.Dot = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Dot"), ref this.LanguageResources)[0];
			string[] array = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPackageNm3"), ref this.LanguageResources);
			// PackageNames is rebuilt in the order given by GlobalState.InstalledPackageTypes. The
			// codes are 1-based, so a code of 3 takes element 2 of the resource list. A code of 0,
			// or one larger than the list, throws IndexOutOfRangeException.
			string[] array2 = new string[GlobalState.InstalledPackageTypes.Length];
			for (int i = 0; i < GlobalState.InstalledPackageTypes.Length; i++)
			{
				// TrimStart with an empty character array strips leading white space, so " Basic"
				// becomes "Basic".
				array2[i] = array[GlobalState.InstalledPackageTypes[i] - 1].TrimStart(new char[0]);
			}
			this.PackageNames = array2;
		}

		/// <summary>
		/// Builds new brushes from GlobalState.FontScheme on every call, so it must run after the
		/// scheme is set. The combo box takes colours 20 and 19, the labels take 05, and every
		/// button takes 15 on 14. PageBox.Foreground is assigned twice; the later ThemeColor05
		/// brush is the one that stays.
		/// </summary>
		public void ApplyControlColors()
		{
			this.PrinterCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
			this.PrinterCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
			this.PageBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
			this.PageBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
			this.PageLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			this.DateLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			this.PageBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			this.PrintButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
			this.PrintButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
			this.SaveButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
			this.SaveButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
			this.EditButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
			this.EditButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
			this.CloseButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
			this.CloseButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
			this.MailButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
			this.MailButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
			this.ExportButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
			this.ExportButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
			this.PrevButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
			this.PrevButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
			this.NextButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
			this.NextButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
		}

		/// <summary>
		/// The order matters here. ChartType picks the resource manager first, because
		/// LoadResourceStrings reads it. Fonts are loaded before the strings, and the colours are
		/// applied last.
		/// </summary>
		private void InitializeLanguage()
		{
			this.LanguageResources = GlobalState.SetLanguageByIndex(this.ChartType);
			// Single quotes in the language name are doubled so that the SQL literal stays closed.
			// Only font rows whose schselect is 1 or more count, ordered by schselect, and the
			// returned value is stored as FontList.
			this.FontList = GlobalState.GetFirstDataValue("Select schname from fontmaster where schlang='" + Convert.ToString(GlobalState.TableLangName).Replace("'", "''") + "' and schselect>=1 order by schselect");
			this.LoadPrintFonts();
			this.LoadResourceStrings();
			this.ApplyControlColors();
		}

		/// <summary>
		/// Switches the resource manager by ChartType and reloads the label arrays. Unlike
		/// InitializeLanguage, it does not reload fonts or reapply colours. Values 1 to 12 map to
		/// named languages; 0 and anything above 12 fall to English, while 4, for example, gives
		/// Tamil.
		/// </summary>
		private void SelectResourceByLanguage()
		{
			switch (this.ChartType)
			{
			default:
				this.LanguageResources = GlobalState.GetLanguageResourceManager("English");
				break;
			case 1:
				this.LanguageResources = GlobalState.GetLanguageResourceManager("Hindi");
				break;
			case 2:
				this.LanguageResources = GlobalState.GetLanguageResourceManager("Gujarati");
				break;
			case 3:
				this.LanguageResources = GlobalState.GetLanguageResourceManager("Marathi");
				break;
			case 4:
				this.LanguageResources = GlobalState.GetLanguageResourceManager("Tamil");
				break;
			case 5:
				this.LanguageResources = GlobalState.GetLanguageResourceManager("Telugu");
				break;
			case 6:
				this.LanguageResources = GlobalState.GetLanguageResourceManager("Thai");
				break;
			case 7:
				this.LanguageResources = GlobalState.GetLanguageResourceManager("Bengali");
				break;
			case 8:
				this.LanguageResources = GlobalState.GetLanguageResourceManager("Punjabi");
				break;
			case 9:
				this.LanguageResources = GlobalState.GetLanguageResourceManager("Nepali");
				break;
			case 10:
				this.LanguageResources = GlobalState.GetLanguageResourceManager("Oriya");
				break;
			case 11:
				this.LanguageResources = GlobalState.GetLanguageResourceManager("Spanish");
				break;
			case 12:
				this.LanguageResources = GlobalState.GetLanguageResourceManager("Malayalam");
				break;
			}
			this.LoadResourceStrings();
		}

		/// <summary>
		/// Plain accessors for the set slots that LoadSetData reads.
		/// </summary>
		public int GetMaleSetIndex()
		{
			return this.MaleSetIndex;
		}

		public void SetMaleSetIndex(int value)
		{
			this.MaleSetIndex = value;
		}

		public int GetFemaleSetIndex()
		{
			return this.FemaleSetIndex;
		}

		public void SetFemaleSetIndex(int value)
		{
			this.FemaleSetIndex = value;
		}

		/// <summary>
		/// Loads the male set and then the female set, and runs the calculations through
		/// ApplyActiveSet. Each GlobalState.SelectSet call replaces GlobalState.CurrentSet, so each
		/// read must come directly after its own SelectSet.
		/// </summary>
		private void LoadSetData()
		{
			this.MaleSet = null;
			GlobalState.SelectSet(this.MaleSetIndex);
			// The set is also published to GlobalFunction, where code outside this class can reach
			// it.
			this.MaleSet = GlobalState.CurrentSet;
			GlobalFunction.MaleSet = this.MaleSet;
			this.FemaleSet = null;
			GlobalState.SelectSet(this.FemaleSetIndex);
			this.FemaleSet = GlobalState.CurrentSet;
			GlobalFunction.FemaleSet = this.FemaleSet;
			this.ApplyActiveSet();
		}

		/// <summary>
		/// Runs the astronomy calculation once for each set by making it GlobalFunction.ActiveSet
		/// during the call. It then chooses WorkingSet and copies the print options onto it. Both
		/// MaleSet and FemaleSet must be non-null, or setting the flag throws.
		/// </summary>
		private void ApplyActiveSet()
		{
			GlobalFunction.MaleSet = null;
			GlobalFunction.MaleSet = this.MaleSet;
			GlobalFunction.FemaleSet = null;
			GlobalFunction.FemaleSet = this.FemaleSet;
			GlobalFunction.ActiveSet = null;
			// The female set is calculated first and the male set second. Because of this order,
			// the Astronomy field ends up holding the male set's object.
			GlobalFunction.ActiveSet = this.FemaleSet;
			// The flag is cleared right before it is tested, so the calculation branch runs on
			// every call and a set is never reused as already calculated.
			GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
			if (!GlobalFunction.ActiveSet.PlanetDegreeCalcFlag)
			{
				this.Astronomy = new Astronomy();
				this.Astronomy.SetAstroData();
			}
			GlobalFunction.ActiveSet = null;
			GlobalFunction.ActiveSet = null;
			GlobalFunction.ActiveSet = this.MaleSet;
			GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
			if (!GlobalFunction.ActiveSet.PlanetDegreeCalcFlag)
			{
				this.Astronomy = new Astronomy();
				this.Astronomy.SetAstroData();
			}
			// GlobalState.CurrentSet receives WorkingSet as it stood before this call reselects
			// it. That is the previous working set, or the initial empty object on the first call.
			GlobalState.CurrentSet = this.WorkingSet;
			// ActiveSet is left null once both calculations finish.
			GlobalFunction.ActiveSet = null;
			// SelectedPerson 1 selects MaleSet; any other value selects FemaleSet. The choice is a
			// shared reference, not a copy.
			if (this.SelectedPerson == 1)
			{
				this.WorkingSet = null;
				this.WorkingSet = this.MaleSet;
			}
			else
			{
				this.WorkingSet = null;
				this.WorkingSet = this.FemaleSet;
			}
			this.ApplyAstroOptions();
		}

		/// <summary>
		/// Copies the current global and static options onto WorkingSet, which must not be null.
		/// The dasha date is set to today's day, month and year from the system clock.
		/// </summary>
		private void ApplyAstroOptions()
		{
			this.WorkingSet.OptMatchingStyle = GlobalFunction.OptMatchingStyle;
			this.WorkingSet.OptVarshphalMethod = GlobalFunction.OptVarshphalMethod;
			this.WorkingSet.OptSunRise = GlobalFunction.OptSunRise;
			this.WorkingSet.OptAshtakVarga = LeoPrinting.AshtakVargaOption;
			this.WorkingSet.OptAstPaddhatiType = LeoPrinting.PaddhatiOption;
			this.WorkingSet.OptDashaDate.Day = DateTime.Now.Day;
			this.WorkingSet.OptDashaDate.Month = DateTime.Now.Month;
			this.WorkingSet.OptDashaDate.Year = DateTime.Now.Year;
			this.WorkingSet.OptAstPlanetOrd = LeoPrinting.PlanetOrderOption;
			this.WorkingSet.OptAstRasiOrd = LeoPrinting.RasiOrderOption;
			this.WorkingSet.OptAstHouse = LeoPrinting.HouseOption;
			// Reset to false on every call, after the new options are in place.
			this.WorkingSet.AshtakVargaCalcFlag = false;
		}

		/// <summary>
		/// No range check is made. SetCurrentPage(3) gives index 2, and 0 gives index -1.
		/// </summary>
		public void SetCurrentPage(int pageNumber)
		{
			this.PageNumber = pageNumber;
			this.CurrentPageIndex = this.PageNumber - 1;
		}

		/// <summary>
		/// Looks up the PageSize value for a paper name and page type in LeoMaster, then splits it
		/// on ';' into page size and margins. It derives the usable width and height from those
		/// values. Any failure is shown in a message box and not passed to the caller, which
		/// continues with whatever fields were set before the error.
		/// </summary>
		private void LoadPageSetup(string paperName, string pageType)
		{
			try
			{
				string[] queryParts = new string[5];
				// Quotes are doubled and null names become empty strings. Because LIKE is used,
				// any % or _ in a name acts as a wildcard.
				queryParts[0] = "Select distinct PageSize from PageDesign_SetUpMaster where PaperName like '";
				queryParts[1] = (paperName ?? "").Replace("'", "''");
				queryParts[2] = "' and PageType like '";
				queryParts[3] = (pageType ?? "").Replace("'", "''");
				queryParts[4] = "'";
				string query = string.Concat(queryParts);
				object executeScalar = DBModule.GetExecuteScalar(query, "LeoMaster", true);
				// A null scalar makes ToString throw. The catch below handles it, and no page
				// fields have changed at that point.
				string pageSize = executeScalar.ToString();
				// PaperName is stored before parsing, so it changes even if a later field fails to
				// convert.
				this.PaperName = paperName;
				string[] parts = pageSize.Split(new char[]
				{
					';'
				});
				// The loop starts at 1, so parts[0] is never read. Parts beyond index 6 are
				// ignored, and with fewer parts the missing fields keep their previous values.
				for (byte field = 1; field < parts.Length; field++)
				{
					string value = parts[field];
					switch (field)
					{
					case 1:
						// Convert.ToSingle parses with the current culture. Text that is not a
						// number throws FormatException, which leaves the fields before it already
						// updated.
						this.PageWidth = Convert.ToSingle(value);
						break;
					case 2:
						this.PageHeight = Convert.ToSingle(value);
						break;
					case 3:
						this.MarginLeft = Convert.ToSingle(value);
						break;
					case 4:
						this.ActiveOffsetY = Convert.ToSingle(value);
						break;
					case 5:
						this.LeftMargin = Convert.ToSingle(value);
						break;
					case 6:
						this.MarginBottom = Convert.ToSingle(value);
						break;
					}
				}
				// Usable width subtracts MarginLeft and the field-4 value from the page width. For
				// "X;800;1100;40;30;20;25" that gives 800 - (40 + 30) = 730.
				this.ColumnGap2 = Convert.ToSingle(this.PageWidth - (this.MarginLeft + this.ActiveOffsetY));
				// Height subtracts the fields 5 and 6 values plus ColumnGap, BlockHeight,
				// FooterHeight and BindingWidth as they stand at call time. With those four at
				// zero, the example gives 1100 - (20 + 25) = 1055.
				this.PrintableHeight = Convert.ToSingle(this.PageHeight - (this.LeftMargin + this.MarginBottom + this.ColumnGap + this.BlockHeight + this.FooterHeight + this.BindingWidth));
				// The default offsets start at MarginLeft and ActiveOffsetY: 40 and 30 in the
				// example.
				this.DefaultOffsetX = this.MarginLeft;
				this.DefaultOffsetY = this.ActiveOffsetY;
			}
			catch (Exception ex)
			{
				// The message carries a fixed method label. Nothing is rethrown, so callers cannot
				// tell that the setup failed.
				MessageBox.Show(ex.Message + " SetPageSetupControls()");
			}
		}
	}
}

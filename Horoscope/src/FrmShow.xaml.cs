using System.Collections;
using System.Linq;
using System.Data;
using System.Windows.Controls;
using System.Windows.Markup;
using DallaRa;

namespace Horoscope
{
	public partial class FrmShow : UserControl, IComponentConnector
	{
		/// <summary>
		/// Static, so one value is shared by every FrmShow instance and kept until the application
		/// exits. Any instance or outside caller that sets it changes it for all open views.
		/// </summary>
		public static bool OuterCall = false;
		/// <summary>
		/// Static like OuterCall, so one instance's chart mode is seen by every other instance. It
		/// starts at 0 for the whole application.
		/// </summary>
		internal static byte SharedChartMode = 0;

		private DallaRa.DtType primaryDate;
		private DallaRa.DtType secondaryDate;
		/// <summary>
		/// gPackageType and temppackageType both start at 4, so they agree until one of them is
		/// changed.
		/// </summary>
		public byte gPackageType = 4;
		public byte temppackageType = 4;
		internal System.Windows.Controls.StackPanel ContentPanel;
		public int ScrollFlag = 0;
		private int BirthGroupCode;
		private int pageEnd = 0;
		internal int ActiveYear;
		private bool isLoaded = false;
		private int menuFontSize;
		private int columnCount;
		/// <summary>
		/// These index arrays are null until assigned. Reading them before then throws
		/// NullReferenceException.
		/// </summary>
		private int[] planetIndexes;
		private int[] EventType;
		private int[] signIndexes;

		public byte optSub;
		public byte optSubSub;
		public byte optMain;
		private string selectedPackageName;
		public DallaRa.DtType BirthDate;
		private byte chartKind;
		private DallaRa.Yogas YogaData;
		private string SelectedHeader;
		private string[][] PlanetStatus;
		public byte lActiveSetNo;
		public byte MatchSet;
		private DallaRa.Astronomy lAstroMatch;
		public DallaRa.SetClass LocalActiveSet;
		public DallaRa.SetClass LocalVarshSet;
		private DallaRa.SetClass MaleSet;
		private DallaRa.SetClass FemaleSet;
		private int pendingIndex;
		private int pendingCount;
		public byte gMaleSetNo;
		public byte gFemaleSetNo;
		private DallaRa.DtType minDate;
		private DallaRa.DtType gMatchDOBFemale;
		private bool isDirty;
		private DallaRa.DtType lastDate;
		private DallaRa.TmType timeValue;
		public byte LanguageCode;
		public byte PackageMenuLangCode;
		private int CouncilIndex;
		private ThemePalette fontSettings;
		public byte LanguageChangeFlag;

		private System.Resources.ResourceManager YogaLsttResourceManager;
		/// <summary>
		/// The label arrays below are null until filled. Any lookup by index before loading throws,
		/// and an index past the end throws IndexOutOfRangeException.
		/// </summary>
		private string[] packageNames;
		private string[] signNames;
		private string[] RR;
		private string[] nakshatraNames;
		private string[] yogaNames;
		private string[] RMD;
		private string[] planetNames;
		private string[] karanaNames;
		private string[] SubSubLabels;
		private string[] SNSU;
		private string[] weekdayNames;
		private string[] menuTexts;
		private string[] RSD;
		private string[] tooltipTexts;
		private string[] SNU;
		private string[] footerTexts;
		private string[] errorMessages;
		private string[] dayNames;
		private string[] gemNames;
		private string[] colorNames;
		private string[] metalNames;
		private string[] directionNames;
		private string[] rulingPlanetNames;
		private string[] elementNames;
		private string[] mahNames;
		private string[] additionalNames;
		private string[] signLordNames;
		private string[] karakaNames;
		private string[] SubGroupNames;
		private string[] NakshatraNames;

		private string dateFormat;
		private string headerLabel;
		private string HouseSeparator;
		private string durationText;

		public  LeoDashaDisplay lDasha;
		private LeoPlanetDegree planetDegreeView;
		private LeoChart chartView;
		private LeoPrediction predictionView;
		private LeoBarGraph barGraphView;
		private DallaRa.SetClass CopiedSet;
		private DallaRa.SetClass lMatchFemaleSet;
		public byte lChartNo;
		public LeoTimeControl leotransit;
		private LeoTransitChart TransitChartView;
		public byte TableOnOffClick;
		private bool TableOn;
		private double chartWidth;
		private double chartHeight;
		/// <summary>
		/// The backups are int while optMain, optSub and optSubSub are byte. Restoring them needs
		/// an explicit cast, and only values from 0 to 255 come back unchanged.
		/// </summary>
		public int bkpOptMain;
		public int bkpOptSub;
		public int bkpOptSubSub;	
		public PrintControl PCnt;
		private int lastPrintIndex;
		private bool displayCancelFlag;
		private bool displayPrintFlag = false;
		public int SetDetailIndex = 0;
		public bool IsTimeToolOn = true;
		private PanchangTransit pT;
		internal DallaRa.DtType CurrentDate;
		private DallaRa.Panchang lPanchang;
		private int ZoomedSetDetailComboIndex = 0;
		public int eventVal;
		public int eventCat;
		public int eventID;
		public int groupID;
		public string eventText;
		public string PanchangFestivalStr;
		private DtType backUpSetDatesFrmTime;
		bool MaleMangalsFlag = false;
		private int backUpMaleMangals;
		private int calendarTithi;
		private int calendarSaka;
		private int calendarAdhik;
		private int calendarPaksha;
		private DataTable tbForEventStatistics;
		/// <summary>
		/// These two flags start at 1, while the other int fields in this class start at 0.
		/// </summary>
		private int chooseChartRadioFlag_M = 1;
		private int chooseChartRadioFlag_F = 1;
		private int lunarLeapFlag;
		private bool IsGochar2;
		private DallaRa.VarshPhal varshPhal;
		private int FilterOrder;
		private YogaOnParticulars lYogaClass;
		public Research_Control Rescon;
		public Research_Control ResconDataGrid;
		public int optsubsubsubPlanet;
		public int optsubsubsubPlanet_M;
		public bool DoCalculationFlag = false;
		public double TemplateHeight = 0;
		public double TemplateWidth = 0;
		private MundaneChart MundaneChart1;
		private double DayNumber;
		private string ScrollDate;
		private string BackUpScrollDate;
		private int backUp_ScriptPercentile;
		private int savedIndex;
		/// <summary>
		/// The initializer is DallaRa.SetType.Rasi, so that member must stay assignable to short
		/// for this line to compile.
		/// </summary>
		public short settingType = DallaRa.SetType.Rasi;
		public byte ChartStyle;
		private string[] ChartStyleNames;
		public byte ChartType;
		/// <summary>
		/// sbyte, so it can hold a negative step. Its range is -128 to 127, and values outside that
		/// wrap when cast in.
		/// </summary>
		public sbyte NextSet;
		public byte DashaLevel;
		public byte PrasthaNo;
		public int lAstroGraphType;
		public int lGraphCategory;
		public byte KpNumber;
		public int GraphIndex;
		private byte OtherCalcFlag;
		private bool isDashaVisible;
		private byte prasthaLevel;
		private byte astroMethod;
		private byte VargaSelectedRow;
		private int vargaIndex;
		public bool gAstakvargaChartFlag;
		public int TableChartGraphCounter;
		internal byte PrevSetNo;
		internal byte AntarLevel;
		private string[] yogaTexts;
		private byte dashaSelected;
		private DallaRa.Dashas dashaData;
		public bool dateChangeFlag;
		/// <summary>
		/// The default is the line-graph type, and the constant must fit in a byte.
		/// </summary>
		public byte LineBarGraphType = LeoBarGraph.LEO_LINE_BAR_GRAPH_TYPE_LINE;

		public string FlagScroll = "";
		private System.Windows.Media.FontFamily MangalVartamanFontFamily;
		private ToolTip tooltip;
		public int optOnOff;
		private bool isTooltipShown = false;

		/// <summary>
		/// Static, so one table is shared by every instance and is null until some instance assigns
		/// it. A reload from one view replaces what the others read.
		/// </summary>
		internal static System.Data.DataTable DT;
		internal ArrayList ConnectionTimeZoneNames;
		private string sTransitTimeAtPlace;
		private string sTransitTime;
		private string sTransitZoneNameForTS;
		private int timeCounter;
		private bool isChartReady = false;
		private int chartStep;
		private BirthDetails objBirthDetails;
		private int optOnOffPackage;
		private string birthPlace;
		private bool RowsResetFlag;
		private int birthYear;
		public bool IsBusy;
		private byte calcMode;
		private int calcStep;
		private bool dateChanged;
		private bool isCalcRunning;
		private bool tempFlagHd = false;
		private bool SecondaryResetFlag;
		private int calcIndex;
		private bool isLoading;
		public int TransitHseOption;
		public string _groupName;
		public string _subGroupName;
		private int groupIndex;
		private int subGroupIndex;
		public string _eventDateForStatistics;
		private string birthDate;
		private string birthTime;
		private bool isEventSaved = false;
		private Research_Control chartControl;
		/// <summary>
		/// Jagged arrays: each row must be allocated on its own, and rows can differ in length.
		/// Code that walks them must check each row's Length.
		/// </summary>
		private double[][] ResultMatrix;
		private DataRow[] dr;
		private DataTable dataTable_forDetails;
		private int rangeStart;
		private int rangeEnd;
		private int totalRows;
		private bool isLargeRange;
		private bool isGraphMode;
		private bool isStatisticVisible;
		private bool isStatisticExported;
		private bool isStatisticBusy;
		private bool isDataLoaded;
		private string selectedMonthLabel;
		private DtType pairStart;
		private DtType backUp_gFemaleDOB;
		private float pairOffset;
		private float[][] dataGrid;
		private float statisticOffset;
		private int pageSize;
		private int statisticColumnTotal;
		private double[][] percentageValues;
		private string valueColumn;
		private bool isStatisticLocked;
		private DallaRa.SetClass primarySet;
		private DallaRa.SetClass secondarySet;
		// Fields that the pieces use and that no piece declares.
		// The pieces read the shared chart data (GlobalState.ChartData) as plain ChartData.
		private static HoroscopeChart ChartData => GlobalState.ChartData;
		internal int accessFlag;
		internal int ActiveMonth;
		internal DallaRa.Astronomy panchangAstro;
		internal System.Resources.ResourceManager languageResources;
		internal string[] afco;
		internal DallaRa.SetClass predictionSet;
		internal Horoscope.PanchangTransit dasaTransitView;
		internal DallaRa.Panchang calendarPanchang;
		internal int calendarSamvat;
		internal bool fillSubEventsFlag;
		internal DataTable subEventsTable;
		internal int subEventRow;
		internal int selectedMonth;
		internal bool isFillingPeriodList;
		internal int dashaNameCode;
		internal Horoscope.MundaneChart mundaneChartView;
		internal string mundaneTableName;
		internal string mundaneColumnName;
		internal int mundaneStrength;
		internal int mundaneCouncilNo;
		internal int shownViewKind;
		internal ToolTip borderToolTip;
		internal string affs;
		internal string afft;
		internal int package4Option;
		internal int affy;
		internal DataTable resultTotalsTable;
		internal bool bFirstCall;
		internal Horoscope.BirthDetails BirthDetailsForm;
		internal System.Resources.ResourceManager CalendarTypeData;
		internal DallaRa.Astronomy cAstro;
		internal System.Windows.Media.FontFamily ChakraFontFamily;
		internal DataTable ChartTable;
		internal System.Resources.ResourceManager cLanguage;
		internal string[] DashaDetails;
		internal int detailMode;
		internal int EditButtonClicked;
		internal int editMode;
		internal byte G_PartyNo;
		internal string[] G_PartyStr;
		internal string gHoraryStr;
		internal int gHouseNo;
		internal string gPlanetStr;
		internal DataTable graphTable;
		internal ArrayList HistoryList;
		internal bool isSetGraph;
		internal int listSubOption;
		internal DallaRa.DtType lunarDate;
		internal int lunarMonth;
		internal bool m_blnflag;
		internal DataTable MainHRrecords;
		internal DallaRa.Astronomy objAstro;
		internal byte OptAstHouseAsPer;
		internal byte OptAstPaddhatiType;
		internal byte OptAstRasiOrder;
		internal DallaRa.Panchang panchang;
		internal Horoscope.PanchangTransit panchangTransitView;
		internal DallaRa.Panchang Pnc;
		internal System.Resources.ResourceManager resourceManager;
		internal bool showDegreeGraph;
		internal bool SInit;
		internal int startVarshYear;
		internal int stepCounter;
		internal DataRow[] sortedResultRows;
		internal DataTable TableGraphComb;
		internal bool afge;
		internal bool showKpGroup;
		internal System.Windows.Media.FontFamily GlobalFormat;
		internal int calendarMonth;
		internal DallaRa.DtType samvatDate;
		internal DallaRa.DtType maxDate;
		internal DallaRa.DtType latestDate;
		internal DallaRa.DtType ResultEndDateTime;
		internal DallaRa.Astronomy astronomy;
		internal DallaRa.Panchang timeSettings;
		internal PanchangTransit pt;
		internal string[] grahaNames;
		internal string[] OptionCaptions;
		internal DallaRa.DtType intPeriodForSum;
		internal DallaRa.DtType pairLength;
		internal string[] RedoFont;
		// Label lists of FrmShow.MenusAndBackwardClicks's menus (languages, scroll options, the yoga checked/unchecked words);
		// no resource key in the sources names them, so they start empty.
		internal string[] languageMenuLabels = new string[0];
		internal string[] scrollMenuLabels = new string[0];
		internal string[] yogaStateWords = new string[0];

		/// <summary>
		/// FrmShow's own package numbering (gPackageType). From the pieces that test the same
		/// package/option pairs with numbers: BhavaModules = 1 and Muhurtha = 15 (FrmShow.MenuClicksAndQuestions:222 =
		/// FrmShow.MainMenuBuilders.cs:43), SharvashtakvargaModules = 3 and Chakra = 5 (FrmShow.MenuClicksAndQuestions:343 =
		/// FrmShow.MainMenuBuilders.cs:356-359), Panchang = Horocard = 8 ("gPackageType != 8 || optMain != 7 // not
		/// a horo card" beside "Horocard && optMain == 7"). The other three are tested by no numbered
		/// twin: they hold 0, the value of "no package chosen", so their special cases stay off.
		/// </summary>
		internal enum PackageType : byte
		{
			BhavaModules = 1,
			SharvashtakvargaModules = 3,
			Chakra = 5,
			Panchang = 8,
			Horocard = 8,
			Muhurtha = 15,
			HoraModules = 0,
			BaleshaHoraModules = 0,
			HoraScopeModules = 0
		}
		// The research chart table and its sorted rows of the Home piece (ShowRecordChart, BuildChart).
		internal DataTable dataTable;
		internal DataRow[] arr;
		// The panchang transit view of package 8 option 4 (pt), as the date-step handlers of FrmShow.ToolbarButtonHandlers name it.
		private PanchangTransit relStrengthView => pt;
		// FrmShow.EditGraphAndPaging's twin of FrmShow.DateStepsAndBirthDetails's package-8 date step (optMain 4: pt.RecalculateFromSelection).
		private PanchangTransit VRPObj => pt;

		// Names that the main window (Fixedpagelayout) uses on FrmShow under another name.
		public int SetScrollFlag { get { return ScrollFlag; } set { ScrollFlag = value; } }
		public byte SetMatchSet { get { return MatchSet; } set { MatchSet = value; } }
		/// <summary>The maha dasha row chosen (saved and restored with optSubSub and AntarLevel).</summary>
		public byte MahaLevel { get { return dashaSelected; } set { dashaSelected = value; } }
		/// <summary>The font size that the main window keeps for its views (GlobalState.DefaultFontSize).</summary>
		public int SetFontSize { get; set; }
		/// <summary>The picker of CurrentDate (package 15 saves its date).</summary>
		public DatePicker DatePickerControl => CurrentDatePicker;
		/// <summary>The birth-date picker that the main window sets from its own.</summary>
		public DatePicker sDateList => ListDatePicker;

		/// <summary>
		/// Package 2 with an option above 3 works on the male/female pair: takes the sets numbered
		/// gMaleSetNo and gFemaleSetNo and redraws.
		/// </summary>
		public void CallAfterMatchingSetChanged()
		{
			MaleSet = (DallaRa.SetClass)GlobalState.SetCharts[(int)gMaleSetNo];
			FemaleSet = (DallaRa.SetClass)GlobalState.SetCharts[(int)gFemaleSetNo];
			GetPackageOnSelection();
		}

		// The view is redrawn under these names in other pieces; GetPackageOnSelection (FrmShow.ChartOrPrediction)
		// rebuilds the display for the current package and options.
		private void ShowResult() => GetPackageOnSelection();
		private void RefreshChart() => GetPackageOnSelection();
		private void RefreshChartView() => GetPackageOnSelection();
		// A header sub-option picked (FrmShow.OptionMouseDown OnOptionMouseDown): redraw, as the other option clicks do.
		private void ShowH() => GetPackageOnSelection();
		/// <summary>
		/// The language resources and font scheme of LanguageCode, set first as every screen's
		/// ChangeLanguage sets them (astrologer_master, cPersonalDetails, Colour_Master). The pieces
		/// read the one resource manager under several names (languageResources, resourceManager, cLanguage).
		/// The label lists whose key the other screens name for the same use are loaded as they load
		/// them: the installed packages' names in InstalledPackageTypes order (PrintingOpt,
		/// MuhurtaControl), the chart styles, the planets, and the planet order, house system and
		/// sign order captions (Fixedpagelayout's ribbon); the paddhati and Ashtakavarga captions
		/// (Fixedpagelayout's paddhati menu), the dasha lords (LeoPrintingEditingForm's dasha
		/// headers), the first ten bodies, the months and lunar months (LeoPlanetDegree, MundaneChart),
		/// the chart and table captions, the yoga view's three captions (DBYogaStr from entry 3, as
		/// MuhurtaControl copies them), the houses, and the date, list and dasha-lord separators
		/// (LeoPrintingEditingForm, LeoPrintingOpt). The toggle captions, graph types, karaka and sign
		/// menus have no key in another screen and read FrmShow's own. languageMenuLabels, scrollMenuLabels, yogaStateWords, afco,
		/// footerTexts, tooltipTexts, RedoFont and durationText are read only by methods that nothing
		/// calls and stay as they are.
		/// </summary>
		private void ChangeLanguage()
		{
			languageResources = GlobalState.SetLanguageByIndex(LanguageCode);
			resourceManager = languageResources;
			cLanguage = languageResources;
			fontSettings = GlobalState.BuildControlFontScheme();
			string[] packageTypeNames = GlobalState.ExpandTemplateSegments(languageResources.GetString("DBPackageTypeNm"), ref languageResources);
			packageNames = GlobalState.InstalledPackageTypes.Select(code => packageTypeNames[code - 1].TrimStart()).ToArray();
			ChartStyleNames = GlobalState.ExpandTemplateSegments(languageResources.GetString("AstroChartStyleNm"), ref languageResources);
			planetNames = GlobalState.ExpandTemplateSegments(languageResources.GetString("AstroPlanetNm"), ref languageResources);
			colorNames = GlobalState.ExpandTemplateSegments(languageResources.GetString("DBPlanetOrder"), ref languageResources);
			directionNames = GlobalState.ExpandTemplateSegments(languageResources.GetString("DBHouseAsPer"), ref languageResources);
			metalNames = GlobalState.ExpandTemplateSegments(languageResources.GetString("DBRasiOrder"), ref languageResources);
			OptionCaptions = GlobalState.ExpandTemplateSegments(languageResources.GetString("AstroOptConstantStr"), ref languageResources);
			DashaDetails = planetNames;
			grahaNames = planetNames;
			elementNames = GlobalState.ExpandTemplateSegments(languageResources.GetString("DBMonthNm"), ref languageResources);
			mahNames = GlobalState.ExpandTemplateSegments(languageResources.GetString("AstroMahNm"), ref languageResources);
			yogaNames = GlobalState.ExpandTemplateSegments(languageResources.GetString("DBChartLabelNm"), ref languageResources);
			SubSubLabels = GlobalState.ExpandTemplateSegments(languageResources.GetString("DBYogaStr"), ref languageResources).Skip(3).ToArray();
			SubGroupNames = GlobalState.ExpandTemplateSegments(languageResources.GetString("AstroHouseNm"), ref languageResources);
			rulingPlanetNames = GlobalState.ExpandTemplateSegments(languageResources.GetString("FrmShowRulingPlanetNm"), ref languageResources);
			menuTexts = GlobalState.ExpandTemplateSegments(languageResources.GetString("FrmShowMenuTexts"), ref languageResources);
			karakaNames = GlobalState.ExpandTemplateSegments(languageResources.GetString("FrmShowKarakaNm"), ref languageResources);
			signLordNames = GlobalState.ExpandTemplateSegments(languageResources.GetString("FrmShowSignLordNm"), ref languageResources);
			dateFormat = GlobalState.ExpandTemplateSegments(languageResources.GetString("Separator"), ref languageResources)[0];
			HouseSeparator = GlobalState.ExpandTemplateSegments(languageResources.GetString("Comma"), ref languageResources)[0];
			headerLabel = GlobalState.ExpandTemplateSegments(languageResources.GetString("Minus"), ref languageResources)[0];
		}

		// FrmShow.MenusAndBackwardClicks's set button (second set) reloads the sets as FrmShow.ToolbarButtonHandlers's Native1Button does.
		private void ReloadSets()
		{
			if (gPackageType == 2 && optMain > 3)
			{
				LoadMatchPackage();
			}
			else
			{
				LoadSinglePackage();
			}
		}
		private void RunOuterCalculation() => ShowResult();
		// Native1Button (FrmShow.ToolbarButtonHandlers) moves to the next set as the main window's set menu does
		// (Fixedpagelayout.DateStepAndPageTabs): the male/female pair for package 2 above option 3, else the active set.
		private void LoadMatchPackage() => CallAfterMatchingSetChanged();
		private void LoadSinglePackage() => CallAfterSetChange();

		/// <summary>
		/// The positions of LocalActiveSet, computed while the global ActiveSet points to it and
		/// cleared again after, as CallOnTimeTool does (GetPackageOnSelection runs it when the set
		/// has no day number or its degrees are not computed yet).
		/// </summary>
		private void htCalulation()
		{
			DallaRa.GlobalFunction.ActiveSet = LocalActiveSet;
			if (objAstro == null)
			{
				objAstro = new DallaRa.Astronomy();
			}
			objAstro.SetAstroData();
			LocalActiveSet.InitReq = false;
			DallaRa.GlobalFunction.ActiveSet = null;
		}

		/// <summary>
		/// The series chart of the research rows (dataTable): the Home piece draws it as BuildChart,
		/// which already handles both the record and the test-record options.
		/// </summary>
		private void DrawSeriesChart(ref Research_Control researchControl, int startRow, int endRow, bool researchStyle, bool isLineChart)
		{
			BuildChart(ref researchControl, startRow, endRow, researchStyle, isLineChart);
		}

		/// <summary>
		/// The set menu of the main window, opened from this view's set buttons: mode 1 (btnSet)
		/// changes the active set, any other mode the second (female) set.
		/// </summary>
		public void CalculationOnSetChange(int value, int mode)
		{
			if (mode == 1)
			{
				SetCurrentActiveSetNo = (byte)value;
				CallAfterSetChange();
			}
			else
			{
				SetFemaleSetNo = (byte)value;
				CallAfterMatchingSetChanged();
			}
		}

		// The states of FrmShow.ResearchTotalCharts's result totals: the counts a Research_Control computation returns
		// (Numerators) and gives out (Denominators), each factor label written as "label part/whole"
		// as their sibling MatchDbTestTotalState.FormatPair (FrmShow.RowScalingAndCounts) writes it.
		private class FractionState
		{
			public int[] Numerators;
			public int[] Denominators;

			public string FormatFraction(string label, int index)
			{
				return label + " " + Numerators[index] + "/" + Denominators[index];
			}
		}

		private sealed class GrandTotalState : FractionState { }

		private sealed class ScoreFormatter : FractionState { }

		private sealed class DtRecordState : FractionState { }

		private sealed class DtTestRecordState : FractionState { }

		private sealed class CountFormatter : FractionState { }

		/// <summary>
		/// The selectors of FrmShow.RowScalingAndCounts's GetCountRow01..28: the same per-row
		/// average against Owner.Totals[Index] as their twelve siblings in FrmShow.AccessorContexts
		/// (CountRowSelector02, 05, 07, ...), under the Evaluate name that FrmShow.RowScalingAndCounts calls.
		/// </summary>
		private sealed partial class Accessors
		{
			// The contexts of FrmShow.RowTallyAccessors's Accessors methods, with the body of their
			// siblings in FrmShow.AccessorContexts: the ...Ratio/Row/Project...Context mappings divide by
			// Owner.Totals[Index] (as CountRatioCalculator, LevelRatioCalculator, PlainRowContext,
			// ProjectLookupContext, ... do), and the ForEachIntSignal writers store into
			// Owner.ColumnValues[Index] (as IntSignalCContext, IntSignalGContext, IntSignalHContext do).
			/// <summary>The share of value in Owner.Totals[Index] (0 while the total is 0).</summary>
			internal class TotalShare
			{
				public Accessors Owner;
				public int Index;

				public double Evaluate(double value)
				{
					if (Owner.Totals[Index] > 0)
					{
						return value / Owner.Totals[Index];
					}
					return 0d;
				}
			}
			internal sealed class SubRowContext : TotalShare { }
			internal sealed class CountRatio : TotalShare { }
			internal sealed class PhaseRatio : TotalShare { }
			internal sealed class BucketRatio : TotalShare { }
			internal sealed class BaseRatio : TotalShare { }
			internal sealed class CycleRatio : TotalShare { }
			internal sealed class MassRatio : TotalShare { }
			internal sealed class DepthRatio : TotalShare { }
			internal sealed class LevelRatio : TotalShare { }
			internal sealed class BiasRatio : TotalShare { }
			internal sealed class ProjectRulerContext : TotalShare { }
			internal sealed class ProjectHouseContext : TotalShare { }
			internal sealed class ProjectSetContext : TotalShare { }
			internal sealed class IntSignalContext
			{
				public Accessors Owner;
				public int Index;

				public void WriteValue(int value, int column)
				{
					Owner.ColumnValues[Index][column] = value;
				}
			}
			internal sealed class IntSignalBContext
			{
				public Accessors Owner;
				public int Index;

				public void WriteScore(int value, int column)
				{
					Owner.ColumnValues[Index][column] = value;
				}
			}
			internal sealed class ColumnValueStore
			{
				public Accessors Owner;
				public int Index;

				public void WriteValue(int value, int column)
				{
					Owner.ColumnValues[Index][column] = value;
				}
			}
			internal sealed class IntSignalEContext
			{
				public Accessors Owner;
				public int Index;

				public void WriteValue(int value, int column)
				{
					Owner.ColumnValues[Index][column] = value;
				}
			}
			internal sealed class IndexValueStore
			{
				public Accessors Owner;
				public int Index;

				public void WriteValue(int value, int column)
				{
					Owner.ColumnValues[Index][column] = value;
				}
			}

			// The rest of FrmShow.RowTallyAccessors's contexts, by the family their names share with FrmShow.AccessorContexts's:
			// ...RatioScorer as the ratio calculators (/ Owner.Totals[Index]), Percent.../GainPercent
			// as PercentRatioCalculator (/ Owner.Totals[Index] * 100), ProjectRaw...Context as most
			// of the ProjectRowRaw series (/ ChartData.SampleCounts[Index] * 100).
			internal sealed class FourthRatioScorer : TotalShare { }
			internal sealed class FifthRatioScorer : TotalShare { }
			internal sealed class GainPercent
			{
				public Accessors Owner;
				public int Index;

				public double Evaluate(double value)
				{
					if (Owner.Totals[Index] > 0)
					{
						return value / Owner.Totals[Index] * 100d;
					}
					return 0d;
				}
			}
			internal sealed class PercentShare
			{
				public Accessors Owner;
				public int Index;

				public double Evaluate(double value)
				{
					if (Owner.Totals[Index] > 0)
					{
						return value / Owner.Totals[Index] * 100d;
					}
					return 0d;
				}
			}
			internal sealed class PercentBucket
			{
				public Accessors Owner;
				public int Index;

				public double Evaluate(double value)
				{
					if (Owner.Totals[Index] > 0)
					{
						return value / Owner.Totals[Index] * 100d;
					}
					return 0d;
				}
			}
			internal sealed class PercentScorer
			{
				public Accessors Owner;
				public int Index;

				public double Percentage(double value)
				{
					if (Owner.Totals[Index] > 0)
					{
						return value / Owner.Totals[Index] * 100d;
					}
					return 0d;
				}
			}
			internal sealed class PercentTotalScorer
			{
				public Accessors Owner;
				public int Index;

				public double Percentage(double value)
				{
					if (Owner.Totals[Index] > 0)
					{
						return value / Owner.Totals[Index] * 100d;
					}
					return 0d;
				}
			}
			internal sealed class ProjectRawFourContext
			{
				public Accessors Owner;
				public int Index;

				public double Evaluate(double value)
				{
					if (ChartData.SampleCounts[Index] > 0)
					{
						return value / ChartData.SampleCounts[Index] * 100d;
					}
					return 0d;
				}
			}
			internal sealed class ProjectRawFiveContext
			{
				public Accessors Owner;
				public int Index;

				public double Evaluate(double value)
				{
					if (ChartData.SampleCounts[Index] > 0)
					{
						return value / ChartData.SampleCounts[Index] * 100d;
					}
					return 0d;
				}
			}
			internal sealed class ProjectRawTenContext
			{
				public Accessors Owner;
				public int Index;

				public double Evaluate(double value)
				{
					if (ChartData.SampleCounts[Index] > 0)
					{
						return value / ChartData.SampleCounts[Index] * 100d;
					}
					return 0d;
				}
			}
			internal sealed class ProjectRawThirteenContext
			{
				public Accessors Owner;
				public int Index;

				public double Evaluate(double value)
				{
					if (ChartData.SampleCounts[Index] > 0)
					{
						return value / ChartData.SampleCounts[Index] * 100d;
					}
					return 0d;
				}
			}

			internal sealed class CountRowSelector01 : TotalShare { }
			internal sealed class CountRowSelector03 : TotalShare { }
			internal sealed class CountRowSelector04 : TotalShare { }
			internal sealed class CountRowSelector06 : TotalShare { }
			internal sealed class CountRowSelector10 : TotalShare { }
			internal sealed class CountRowSelector11 : TotalShare { }
			internal sealed class CountRowSelector12 : TotalShare { }
			internal sealed class CountRowSelector14 : TotalShare { }
			internal sealed class CountRowSelector15 : TotalShare { }
			internal sealed class CountRowSelector16 : TotalShare { }
			internal sealed class CountRowSelector17 : TotalShare { }
			internal sealed class CountRowSelector21 : TotalShare { }
			internal sealed class CountRowSelector25 : TotalShare { }
			internal sealed class CountRowSelector28 : TotalShare { }
		}

		public FrmShow()
		{
			// This must run before any use of the named elements of FrmShow.xaml. Without it, every
			// named control stays null.
			this.InitializeComponent();
		}
	}
}

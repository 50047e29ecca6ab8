using System.Collections;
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
		private FontSettings fontSettings;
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
		private int eventTotal;
		private int eventPage;
		private int eventSortOrder;
		private int eventFilterIndex;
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

		/// <summary>
		/// These element fields are filled when InitializeComponent connects the named XAML
		/// elements. Until then they are null, so no code may touch them before the constructor has
		/// run it.
		/// </summary>
		internal Grid MainGrid;
		internal Border MainBorder;
		internal ContextMenu MainContextMenu;
		internal Grid HeaderGrid;
		internal StackPanel HeaderPanel;
		internal Button Native1Button;
		internal Button CloseButton;
		internal Menu TopMenu;
		internal MenuItem TopMenuItem;
		internal Menu SideMenu;
		internal MenuItem SideMenuItem;
		internal Menu ThirdMenu;
		internal MenuItem ThirdMenuItem;
		internal TextBlock CaptionText;
		internal Viewbox ChartViewbox2;
		internal StackPanel ChartPanel;
		internal TextBlock InfoText;
		internal Menu FourthMenu;
		internal MenuItem HeaderMenuItem;
		internal StackPanel NavigationPanel;
		internal DatePicker BirthDatePicker;
		internal Button PreviousButton;
		internal Button NextButton;
		internal Button ResetButton2;
		internal Label TitleLabel;
		internal Button PrintButton;
		internal Button SaveButton;
		internal Button ExportButton2;
		internal Button ClearButton2;
		internal StackPanel FooterPanel;
		internal ComboBox ModeComboBox;
		internal Menu ViewMenu;
		internal MenuItem OptionsMenuItem;
		internal Button ExportButton;
		internal Button RefreshButton;
		internal ComboBox MuhuratComboBox;
		internal Button MuhuratToggleButton;
		internal Button LoadButton;
		internal Button ChartStyleButton;
		internal Button SettingsButton;
		internal Button HelpButton;
		internal Button AboutButton;
		internal ComboBox SetCombo;
		internal Button AddButton;
		internal Button RemoveButton;
		internal Button EditButton;
		internal Button MoveUpButton;
		internal Button MoveDownButton;
		internal Button CopyButton;
		internal Button PasteButton;
		internal Button UndoButton;
		internal Button RedoButton;
		internal Button ClearButton;
		internal TextBox SearchBox;
		internal TextBox FilterBox;
		internal Button SearchButton;
		internal ComboBox ResearchTableList;
		internal ComboBox DeleteTableList;
		internal ComboBox DayCombo;
		internal ComboBox HourCombo;
		internal Viewbox ChartViewbox;
		internal Button PlayButton;
		internal Button StopButton;
		internal Border ChartBorder;
		internal Viewbox ListViewbox;
		internal Grid ListGrid;
		internal WrapPanel ListWrapPanel;
		internal StackPanel LowerPanel;
		internal Button ListFirstButton;
		internal Button ListPrevButton;
		internal Button ListNextButton;
		internal Button ListLastButton;
		internal Button ListAddButton;
		internal Button ListDeleteButton;
		internal Button ListEditButton;
		internal Button ListSaveButton;
		internal Button ListCancelButton;
		internal Button EditButton2;
		internal Button CancelButton;
		internal Button ListRefreshButton;
		internal DatePicker ListDatePicker;
		internal Menu BottomMenu;
		internal MenuItem ListMenuItem;
		internal TextBox HouseTextBox;
		internal TextBox ListNoteBox;
		internal StackPanel ListFooterPanel;
		internal Button FooterPrevButton;
		internal Button FooterNextButton;
		internal Button FooterOkButton;
		internal DatePicker EventDatePicker;
		internal Button FromButton;
		internal Button ToButton;
		internal ComboBox ReportCombo;
		internal Button CountButton;
		internal Button ResetButton;
		internal Button ShiftForwardButton;
		internal Button CollapseButton;
		internal Button SaveFileButton;
		internal StackPanel ReportPanel;
		internal Menu RuleMenu;
		internal MenuItem RuleMenuItem;
		internal Border ReportBorder;
		internal StackPanel ReportHeaderPanel;
		internal StackPanel RuleListPanel;
		internal Label RuleLabel;
		internal DatePicker ReportStartPicker;
		internal Label FromLabel;
		internal DatePicker ToDatePicker;
		internal Label ToLabel;
		internal StackPanel FilterPanel;
		internal Label ReportFilterLabel;
		internal ComboBox MonthComboBox;
		internal StackPanel ReportFooterPanel;
		internal Button RefreshViewButton;
		internal Button ReportExportButton;
		internal Button PageUpButton;
		internal Button ReportSaveButton;
		internal Button ReportCloseButton;
		internal Label ReportStatusLabel;
		internal Button PageNextButton;
		internal Button ReportZoomOutButton;
		internal Button ReportFitButton;
		internal Button ReportResetButton;
		internal Label OutputLabel;
		internal StackPanel ReportRowPanel;
		internal Button ReportRowAddButton;
		internal Button ReportRowRemoveButton;
		internal StackPanel ReportColumnPanel;
		internal Button ReportColAddButton;
		internal Button ZoomOutButton;
		internal Button OpenChartButton;
		internal Button ReportColMoveRightButton;
		internal Button ReportColSortButton;
		internal StackPanel StatusPanel;
		internal TextBlock ReportSummaryBlock;
		internal Grid ContentGrid;
		internal ContextMenu ReportContextMenu;
		internal Viewbox FixedChartViewbox;
		internal StackPanel FixedPanel;
		internal ContextMenu ReportTableContextMenu;
		internal ScrollViewer ContentScrollViewer;
		internal Viewbox ReportTableViewbox;
		internal StackPanel ReportTablePanel;
		internal ContextMenu ReportChartContextMenu;
		internal ScrollViewer PeekScrollViewer;
		internal Viewbox ReportChartViewbox;
		internal StackPanel ReportChartPanel;
		internal ContextMenu DetailContextMenu;
		internal TextBlock ReportLegendBlock;

		public FrmShow()
		{
			// This must run before any use of the element fields above. Without it, every named
			// control stays null.
			this.InitializeComponent();
		}
	}
}

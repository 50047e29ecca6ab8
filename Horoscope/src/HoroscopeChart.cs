/*
 * Holds one chart and research session's state as public fields: data tables, display and filter
 * switches, per-record byte tables and many numeric arrays. It also copies chosen groups of those
 * fields from another instance. Each copy method takes the source by ref, calls no other method,
 * and overwrites only its own group, so callers can run any subset in any order while every other
 * field keeps its value. Text fields, string arrays and ArrayLists are shared by reference, and
 * switches and counts are copied by value. The remaining arrays get a new outer array through
 * Select and ToArray, but any inner arrays stay shared with the source. A null array in one of
 * those groups makes Select throw ArgumentNullException after the fields assigned before it have
 * already been replaced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Media;

using Horoscope;

public sealed partial class HoroscopeChart
{
	/// <summary>
	/// None of the copy methods in this file carries ResultTableOne, ResearchRecords, MatchRecords,
	/// TestMatchRecords, TestRecords or ExportTable across, so a chart filled through them keeps
	/// its own tables.
	/// </summary>
	public DataTable ResultTableOne;

	public DataTable ResearchRecords;

	public DataTable MatchRecords;

	public DataTable TestMatchRecords;

	public DataTable TestRecords;

	public string ChartTitle;

	public ResearchGenderEnum ResearchGender;

	public DisplayMode ChartDisplayMode;

	public int BirthYear;

	public int BirthMonth;

	/// <summary>
	/// HouseCusps and PlanetPositions are not copied by any method in this file.
	/// </summary>
	public float[][] HouseCusps;

	public float[][] PlanetPositions;

	public string BirthPlace;

	public string DashaHouseRasi;

	public bool IsDaylightSaving;

	public DallaRa.TransitData Transits;

	public DallaRa.FormulaTable FormulaTable;

	public int SignCount;

	public int AspectCount;

	public byte ZoneHours;

	public byte ZoneMinutes;

	public bool UseHouseSystem;

	public int FirstPlanetIndex;

	public int SecondPlanetIndex;

	public int ChartStyle;

	public int ChartRadius;

	public int[] SignIndexes;

	public int[] HouseIndexes;

	public float[] PlanetLongitudes;

	public float[] PlanetLatitudes;

	public int HouseCount;

	public int[] AspectTypes;

	public ArrayList NotesList;

	public ArrayList EventList;

	public string DataBaseName;

	public string ColumnName;

	public string GroupName;

	public string SubGroupName;

	// The research run's event: its name, the suffix of the "PD_"/"PDHelio_" columns, and its date column
	// ("Ev_" + name, EventColumnName).
	public string EventName;

	public string EventColumnName;

	public string LagnaRashiFilter;

	public string PathName;

	public string PathArray;

	// The data file last opened; where DataBaseName differs from it, Fixedpagelayout.RibbonCommands clears the
	// saved column, group and event choices.
	public string LastDataBaseName;

	public string[] ColumnNameList;

	public string[] EventColumnList;

	/// <summary>
	/// CopyTextFields copies this by value while it shares SubGroupNames, so a later Add to that
	/// list changes the list in both charts but neither chart's count.
	/// </summary>
	public int SubGroupNameCount;

	public byte ChartType;

	/// <summary>
	/// An untyped ArrayList that CopyTextFields shares between charts; each element must be cast by
	/// whoever reads it.
	/// </summary>
	public ArrayList SubGroupNames;

	public ArrayList SubGroupNumbers;

	// Per subgroup, as AssignSubGroupByDirectory (ApplyFilterMode) records them: the folder number of
	// the subgroup, and the comma list of it and its child folders.
	public ArrayList SubGroupFolderNos;

	public ArrayList SubGroupFolderLists;

	public string Heading;

	public string Subheading;

	public string IntroText;

	public string OutroText;

	public string FooterText;

	public string LabelOne;

	public string LabelTwo;

	public string LabelThree;

	public string LabelFour;

	public string LabelFive;

	public string LabelSix;

	public string LabelSeven;

	/// <summary>
	/// CopyTextFields copies this string with the text fields, and CopyByteFields copies
	/// PositionFilterOn. PositionFilterPlanet and PositionFilterMode are not copied by either.
	/// </summary>
	public string PositionFilterValue;

	public string[] SymbolNames;

	public string[] SignNames;

	/// <summary>The fixed entries listed before the chart columns of a data file (Fixedpagelayout.SecondGridTemplateSave), as
	/// Fixedpagelayout.RibbonCommands's twin loop reads them; nothing fills them.</summary>
	public string[] PlanetNames;

	/// <summary>
	/// An array of System.Windows.Media.Color values that no copy method in this file touches.
	/// </summary>
	public Color[] SubGroupColors;

	// The grouping that ApplyFilterMode counts the records by: 0 sex, 1 folder, 2 field value, 3 all.
	public byte CategoryMode;

	/// <summary>
	/// Copied by value with CategoryMode in CopyByteFields.
	/// </summary>
	public byte DegreeMode;

	/// <summary>
	/// Not copied by CopyByteFields, unlike the other position filter switch, PositionFilterOn.
	/// </summary>
	public byte PositionFilterPlanet;

	/// <summary>
	/// Not copied by any method here, while ColorIndexSeven is copied by CopyByteFields.
	/// </summary>
	public byte ColorIndexFour;

	public byte PositionFilterMode;

	// The research screen's sex choice (0 Male, 1 Female, 2 Both; ResearchUserControl's SubGroupComboBox).
	public byte SexOption;

	public byte ColorIndexSeven;

	/// <summary>
	/// No copy method in this file carries ShowPlanets, so a copied chart keeps its own value.
	/// </summary>
	public bool ShowPlanets;

	public bool ShowAspects;

	public bool ShowHouses;

	public bool ShowSigns;

	/// <summary>
	/// Copied by CopyDoubleAndIntFields rather than CopyFlagFields, so copying every display switch
	/// needs both methods, plus CopyByteFields for ShowAspects and ShowHouses.
	/// </summary>
	public bool ShowNodes;

	public bool ShowChiron;

	public bool ShowLilith;

	public bool ShowFortune;

	public bool ShowVertex;

	public bool ShowPartOfSpirit;

	public bool ShowAscendant;

	public bool ShowMidheaven;

	public bool ShowDescendant;

	public bool ShowIC;

	public bool ShowSun;

	public bool ShowMoon;

	public bool ShowMercury;

	public bool ShowVenus;

	public bool ShowMars;

	public bool ShowJupiter;

	public bool ShowSaturn;

	public bool ShowUranus;

	public bool ShowNeptune;

	/// <summary>
	/// Copied by value in CopyByteFields.
	/// </summary>
	public bool PositionFilterOn;

	public bool UseSidereal;

	/// <summary>
	/// Copied together with SexOption by CopyByteFields; nothing in this file derives one from the
	/// other.
	/// </summary>
	public bool BothSexes;

	/// <summary>
	/// Copied with UseSidereal in CopyByteFields.
	/// </summary>
	public bool UseEqualHouses;

	public bool ShowMinorAspects;

	public bool ShowConjunction;

	public bool ShowSextile;

	public bool ShowSquare;

	public bool ShowTrine;

	public bool ShowOpposition;

	public bool ShowQuincunx;

	public bool ShowSemisextile;

	public bool ShowQuintile;

	public bool ShowBiquintile;

	public bool ShowSesquiquadrate;

	public bool ShowSemiquare;

	public bool ShowSeptile;

	public bool ShowNovile;

	public bool ShowDecile;

	public bool ShowTredecile;

	public bool ShowParallel;

	public bool ShowContraparallel;

	/// <summary>
	/// CopyDateAndArrayFields gives this a new array holding the same strings; strings cannot be
	/// changed in place, so edits to either chart's array stay separate.
	/// </summary>
	public string[] PlanetNameList;

	/// <summary>
	/// A byte array copied element by element, so the copy is independent. For example, setting
	/// RecordGenders[0] = 1 on the copy leaves the source's value as it was.
	/// </summary>
	public byte[] RecordGenders;

	/// <summary>
	/// Copied by value in CopyDateAndArrayFields, while SampleCounts goes through
	/// CopyIntFieldsAndFlags, so the two counts can come from different copy calls.
	/// </summary>
	public int[] CategoryCounts;

	public int[] SampleCounts;

	public int[] DegreeCodes;

	/// <summary>
	/// DateTime is a struct, so the new array from CopyDateAndArrayFields holds independent values.
	/// </summary>
	public DateTime[] EventDates;

	public string[] EventNames;

	/// <summary>
	/// For jagged fields like this, the copy gets a new outer array but the same rows. With three
	/// rows, assigning DegreeTables[0] = new double[5] on the copy leaves the source alone. Writing
	/// DegreeTables[0][1] = 7 changes both charts.
	/// </summary>
	public double[][] DegreeTables;

	public string[] AspectOffsets;

	/// <summary>
	/// CopyDateAndArrayFields copies only the outer array, so the byte rows are the source's own
	/// and a write to RecordSigns[i][j] shows in both charts.
	/// </summary>
	public byte[][] RecordSigns;

	public byte[][] RecordNakshatras;

	// The lord (nLord) of each body's nakshatra for each record (ChartDataBuilder.StrengthsAndPositions).
	public byte[][] RecordNakshatraLords;

	/// <summary>
	/// SymbolBytesFour through SymbolBytesSeven follow the same outer-copy rule in
	/// CopyDateAndArrayFields.
	/// </summary>
	public byte[][] SymbolBytesFour;

	public byte[][] SymbolBytesFive;

	public byte[][] SymbolBytesSix;

	public byte[][] SymbolBytesSeven;

	// The lords of the three dasa levels of the current period for each record (ChartDataBuilder.DashaChartData),
	// 1-based planet numbers; the tallies file a row under them.
	public byte[][] RecordDasaLords;

	/// <summary>
	/// An int array copied element by element in CopyCalculationFields, so it is independent of the
	/// source.
	/// </summary>
	public int[] SignIndexList;

	public double[] SignDegrees;

	/// <summary>
	/// The HouseMatrix fields are copied by CopyCalculationFields with new outer arrays and shared
	/// rows.
	/// </summary>
	public int[][] HouseMatrixOne;

	public int[][] HouseMatrixTwo;

	public int[] HouseIndexList;

	public int[] HouseOffsets;

	public int[][] HouseMatrixThree;

	public int[] HouseRulers;

	public int[] HouseSignList;

	public int[][] HouseMatrixFour;

	public int[] AspectOrbs;

	public int[] AspectIndexes;

	public int[][] AspectMatrixOne;

	public int[][] AspectMatrixTwo;

	public int[][] AspectMatrixThree;

	public int[][] AspectMatrixFour;

	public double[] AspectWeights;

	public int[][] AspectMatrixFive;

	/// <summary>
	/// Only the outermost level is new after CopyCalculationFields; both inner levels stay the
	/// source's arrays.
	/// </summary>
	public int[][][] AspectTensor;

	public double[] AspectFactors;

	public int[][] AspectMatrixSix;

	/// <summary>
	/// This five-level array is copied only at its outermost level by CopyDateAndArrayFields, so
	/// ChartTensorOne[a] is the same int[][][][] object in both charts and every deeper write is
	/// seen by both.
	/// </summary>
	public int[][][][][] ChartTensorOne;

	public int[][][][][] ChartTensorTwo;

	/// <summary>
	/// The Transit arrays are copied by CopyCalculationFields with new outer arrays and shared
	/// rows.
	/// </summary>
	public double[][] TransitDegrees;

	public double[][] TransitSpeeds;

	public double[][] TransitLatitudes;

	public double[][][] TransitTensorOne;

	public double[][][] TransitTensorTwo;

	/// <summary>
	/// Only the top level of this four-level array is new after copying; all deeper arrays are
	/// shared.
	/// </summary>
	public double[][][][] TransitTensorThree;

	public double[] NatalWeights;

	public double[] NatalSpeeds;

	public double[] NatalDistances;

	public double[] NatalOffsets;

	public double[] NatalRatios;

	public double[][] NatalMatrix;

	/// <summary>
	/// NatalTensorOne through NatalTensorThirteen are all copied by CopyCalculationFields, each
	/// with only its outer array new.
	/// </summary>
	public double[][][][] NatalTensorOne;

	public double[][][][] NatalTensorTwo;

	public double[][][][] NatalTensorThree;

	public double[][][][] NatalTensorFour;

	public double[][][][] NatalTensorFive;

	public double[][][][] NatalTensorSix;

	public double[][][][] NatalTensorSeven;

	public double[][][][] NatalTensorEight;

	public double[][][][] NatalTensorNine;

	public double[][][][] NatalTensorTen;

	public double[][][][] NatalTensorEleven;

	public double[][][][] NatalTensorTwelve;

	public double[][][][] NatalTensorThirteen;

	/// <summary>
	/// CopyCalculationFields copies ProgressedMatrixOne through ProgressedMatrixThirteen.
	/// </summary>
	public double[][][] ProgressedMatrixOne;

	public double[][][] ProgressedMatrixTwo;

	public double[][][] ProgressedMatrixThree;

	public double[][][] ProgressedMatrixFour;

	public double[][][] ProgressedMatrixFive;

	public double[][][] ProgressedMatrixSix;

	public double[][][] ProgressedMatrixSeven;

	public double[][][] ProgressedMatrixEight;

	public double[][][] ProgressedMatrixNine;

	public double[][][] ProgressedMatrixTen;

	public double[][][] ProgressedMatrixEleven;

	public double[][][] ProgressedMatrixTwelve;

	public double[][][] ProgressedMatrixThirteen;

	/// <summary>
	/// No copy method in this file carries ProgressedMatrixFourteen or ProgressedMatrixFifteen.
	/// </summary>
	public double[][][] ProgressedMatrixFourteen;

	public double[][][] ProgressedMatrixFifteen;

	/// <summary>
	/// SolarTensorOne and SolarTensorTwo are not copied here. SolarMatrixOne is copied by
	/// CopyCalculationFields and the SolarDegrees arrays by CopyDateAndArrayFields.
	/// </summary>
	public double[][][][] SolarTensorOne;

	public double[][][][] SolarTensorTwo;

	public double[][][] SolarMatrixOne;

	/// <summary>
	/// Copied by value at the end of CopyCalculationFields, together with SolarMonth.
	/// </summary>
	public int SolarYear;

	public int SolarMonth;

	public double[][] SolarDegreesOne;

	public double[][] SolarDegreesTwo;

	public double[][] SolarDegreesThree;

	/// <summary>
	/// Copied by CopyDateAndArrayFields; the int[][] elements stay shared with the source.
	/// </summary>
	public int[][][] LunarTensorOne;

	public int[][][] LunarTensorTwo;

	/// <summary>
	/// An array of dictionaries that no copy method in this file touches.
	/// </summary>
	public Dictionary<string, string>[] LocalizedStrings;

	/// <summary>
	/// The Arc fields are split across two methods: CopyDoubleAndIntFields copies ArcDegrees
	/// through ArcMatrixFour, and CopyIntFieldsAndFlags copies IsArcEnabled and ArcTensorTwo
	/// through ArcMatrixTwentyTwo.
	/// </summary>
	public double[][] ArcDegrees;

	public byte[][] ArcBytesOne;

	public byte[][] ArcBytesTwo;

	public byte[][] ArcBytesThree;

	public byte[][] ArcBytesFour;

	public byte[][] ArcBytesFive;

	public double[][] ArcValues;

	public int[] ArcIndexes;

	public double[] ArcFactors;

	public int[][] ArcMatrixOne;

	public int[][] ArcMatrixTwo;

	public double[] ArcOffsets;

	public int[][] ArcMatrixThree;

	public int[][][] ArcTensorOne;

	public double[] ArcSpeeds;

	public int[][] ArcMatrixFour;

	public bool IsArcEnabled;

	public int[][][] ArcTensorTwo;

	public int[][][] ArcTensorThree;

	public int[][][] ArcTensorFour;

	public int[][][] ArcTensorFive;

	/// <summary>
	/// Copied by CopyIntFieldsAndFlags, with the float rows shared.
	/// </summary>
	public float[][] RenderImages;

	public int[][] ArcMatrixFive;

	public int[][] ArcMatrixSix;

	public int[][] ArcMatrixSeven;

	public int[][] ArcMatrixEight;

	public int[][] ArcMatrixNine;

	public int[][] ArcMatrixTen;

	public int[][] ArcMatrixEleven;

	public int[][] ArcMatrixTwelve;

	public int[][] ArcMatrixThirteen;

	public int[][] ArcMatrixFourteen;

	public int[][] ArcMatrixFifteen;

	public int[][] ArcMatrixSixteen;

	public int[][] ArcMatrixSeventeen;

	public int[][] ArcMatrixEighteen;

	public int[][] ArcMatrixNineteen;

	public int[][] ArcMatrixTwenty;

	public int[][] ArcMatrixTwentyOne;

	public int[][] ArcMatrixTwentyTwo;

	/// <summary>
	/// An int array copied element by element in CopyIntFieldsAndFlags, so it is independent of the
	/// source.
	/// </summary>
	public int[] ArcCodes;

	public float[][] RenderFloats;

	/// <summary>
	/// A float array copied element by element, so it is independent; RenderFloats keeps shared
	/// rows.
	/// </summary>
	public float[] RenderScales;

	public DataTable ExportTable;

	/// <summary>
	/// Plain assignments, so strings, string arrays and ArrayLists end up as the same objects the
	/// source holds. Adding to SubGroupNames or replacing an element of ColumnNameList afterwards is
	/// visible through both charts. The source must not be null, or the first access throws
	/// NullReferenceException. The ref modifier lets the caller's variable be passed through, but
	/// no method in this class assigns to it.
	/// </summary>
	public void CopyTextFields(ref HoroscopeChart source) {
		DataBaseName = source.DataBaseName;
		ColumnName = source.ColumnName;
		GroupName = source.GroupName;
		SubGroupName = source.SubGroupName;
		EventName = source.EventName;
		EventColumnName = source.EventColumnName;
		LagnaRashiFilter = source.LagnaRashiFilter;
		DashaHouseRasi = source.DashaHouseRasi;
		PathName = source.PathName;
		PathArray = source.PathArray;
		LastDataBaseName = source.LastDataBaseName;
		// ColumnNameList and EventColumnList are assigned without the Select/ToArray step used elsewhere, so
		// these arrays stay shared.
		ColumnNameList = source.ColumnNameList;
		EventColumnList = source.EventColumnList;
		// A plain int copy, taken at the moment of the call.
		SubGroupNameCount = source.SubGroupNameCount;
		ChartType = source.ChartType;
		SubGroupNames = source.SubGroupNames;
		SubGroupNumbers = source.SubGroupNumbers;
		SubGroupFolderNos = source.SubGroupFolderNos;
		SubGroupFolderLists = source.SubGroupFolderLists;
		Heading = source.Heading;
		Subheading = source.Subheading;
		IntroText = source.IntroText;
		OutroText = source.OutroText;
		FooterText = source.FooterText;
		LabelOne = source.LabelOne;
		LabelTwo = source.LabelTwo;
		LabelThree = source.LabelThree;
		LabelFour = source.LabelFour;
		LabelFive = source.LabelFive;
		LabelSix = source.LabelSix;
		LabelSeven = source.LabelSeven;
		PositionFilterValue = source.PositionFilterValue;
	}

	/// <summary>
	/// Copies four byte settings (CategoryMode, DegreeMode, SexOption, ColorIndexSeven) and six
	/// bool switches by value, so later edits on either chart stay separate. A null source throws
	/// NullReferenceException before anything is assigned.
	/// </summary>
	public void CopyByteFields(ref HoroscopeChart source) {
		CategoryMode = source.CategoryMode;
		DegreeMode = source.DegreeMode;
		ShowAspects = source.ShowAspects;
		ShowHouses = source.ShowHouses;
		SexOption = source.SexOption;
		ColorIndexSeven = source.ColorIndexSeven;
		PositionFilterOn = source.PositionFilterOn;
		UseSidereal = source.UseSidereal;
		BothSexes = source.BothSexes;
		UseEqualHouses = source.UseEqualHouses;
	}

	/// <summary>
	/// Copies the body and aspect display switches by value; ShowPlanets, ShowNodes, ShowAspects
	/// and ShowHouses are not among them. No field is assigned when the source is null, since the
	/// first read throws.
	/// </summary>
	public void CopyFlagFields(ref HoroscopeChart source) {
		ShowSigns = source.ShowSigns;
		ShowChiron = source.ShowChiron;
		ShowLilith = source.ShowLilith;
		ShowFortune = source.ShowFortune;
		ShowVertex = source.ShowVertex;
		ShowPartOfSpirit = source.ShowPartOfSpirit;
		ShowAscendant = source.ShowAscendant;
		ShowMidheaven = source.ShowMidheaven;
		ShowDescendant = source.ShowDescendant;
		ShowIC = source.ShowIC;
		ShowSun = source.ShowSun;
		ShowMoon = source.ShowMoon;
		ShowMercury = source.ShowMercury;
		ShowVenus = source.ShowVenus;
		ShowMars = source.ShowMars;
		ShowJupiter = source.ShowJupiter;
		ShowSaturn = source.ShowSaturn;
		ShowUranus = source.ShowUranus;
		ShowNeptune = source.ShowNeptune;
		ShowMinorAspects = source.ShowMinorAspects;
		ShowConjunction = source.ShowConjunction;
		ShowSextile = source.ShowSextile;
		ShowSquare = source.ShowSquare;
		ShowTrine = source.ShowTrine;
		ShowOpposition = source.ShowOpposition;
		ShowQuincunx = source.ShowQuincunx;
		ShowSemisextile = source.ShowSemisextile;
		ShowQuintile = source.ShowQuintile;
		ShowBiquintile = source.ShowBiquintile;
		ShowSesquiquadrate = source.ShowSesquiquadrate;
		ShowSemiquare = source.ShowSemiquare;
		ShowSeptile = source.ShowSeptile;
		ShowNovile = source.ShowNovile;
		ShowDecile = source.ShowDecile;
		ShowTredecile = source.ShowTredecile;
		ShowParallel = source.ShowParallel;
		ShowContraparallel = source.ShowContraparallel;
	}

	/// <summary>
	/// Each line runs an identity Select and then ToArray, which builds a new outer array of the
	/// same length and order. Plain value elements become independent copies, while array elements
	/// stay shared. A null source array makes Select throw ArgumentNullException, and the lines
	/// above it have already run.
	/// </summary>
	public void CopyDateAndArrayFields(ref HoroscopeChart source) {
		PlanetNameList = Enumerable.ToArray(Enumerable.Select(source.PlanetNameList, (string _) => _));
		RecordGenders = Enumerable.ToArray(Enumerable.Select(source.RecordGenders, (byte _) => _));
		CategoryCounts = Enumerable.ToArray(Enumerable.Select(source.CategoryCounts, (int _) => _));
		EventDates = Enumerable.ToArray(Enumerable.Select(source.EventDates, (DateTime _) => _));
		EventNames = Enumerable.ToArray(Enumerable.Select(source.EventNames, (string _) => _));
		// From here on the elements are arrays, so only the outer array is new and each row is the
		// source's own object.
		DegreeTables = Enumerable.ToArray(Enumerable.Select(source.DegreeTables, (double[] _) => _));
		RecordSigns = Enumerable.ToArray(Enumerable.Select(source.RecordSigns, (byte[] _) => _));
		RecordNakshatras = Enumerable.ToArray(Enumerable.Select(source.RecordNakshatras, (byte[] _) => _));
		RecordNakshatraLords = Enumerable.ToArray(Enumerable.Select(source.RecordNakshatraLords, (byte[] _) => _));
		SymbolBytesFour = Enumerable.ToArray(Enumerable.Select(source.SymbolBytesFour, (byte[] _) => _));
		SymbolBytesFive = Enumerable.ToArray(Enumerable.Select(source.SymbolBytesFive, (byte[] _) => _));
		SymbolBytesSix = Enumerable.ToArray(Enumerable.Select(source.SymbolBytesSix, (byte[] _) => _));
		SymbolBytesSeven = Enumerable.ToArray(Enumerable.Select(source.SymbolBytesSeven, (byte[] _) => _));
		SolarDegreesOne = Enumerable.ToArray(Enumerable.Select(source.SolarDegreesOne, (double[] _) => _));
		SolarDegreesTwo = Enumerable.ToArray(Enumerable.Select(source.SolarDegreesTwo, (double[] _) => _));
		SolarDegreesThree = Enumerable.ToArray(Enumerable.Select(source.SolarDegreesThree, (double[] _) => _));
		LunarTensorOne = Enumerable.ToArray(Enumerable.Select(source.LunarTensorOne, (int[][] _) => _));
		LunarTensorTwo = Enumerable.ToArray(Enumerable.Select(source.LunarTensorTwo, (int[][] _) => _));
		// The two deepest-nested fields still get just one new level.
		ChartTensorOne = Enumerable.ToArray(Enumerable.Select(source.ChartTensorOne, (int[][][][] _) => _));
		ChartTensorTwo = Enumerable.ToArray(Enumerable.Select(source.ChartTensorTwo, (int[][][][] _) => _));
	}

	/// <summary>
	/// Copies ShowNodes by value first, then the first half of the Arc arrays. Because ShowNodes
	/// comes first, it is already updated if a later Select throws on a null array.
	/// </summary>
	public void CopyDoubleAndIntFields(ref HoroscopeChart source) {
		ShowNodes = source.ShowNodes;
		// ArcValues, ArcMatrixOne through ArcMatrixFour and ArcTensorOne share their rows with the
		// source, while ArcIndexes, ArcFactors, ArcOffsets and ArcSpeeds are independent value
		// copies.
		ArcDegrees = Enumerable.ToArray(Enumerable.Select(source.ArcDegrees, (double[] _) => _));
		ArcBytesOne = Enumerable.ToArray(Enumerable.Select(source.ArcBytesOne, (byte[] _) => _));
		ArcBytesTwo = Enumerable.ToArray(Enumerable.Select(source.ArcBytesTwo, (byte[] _) => _));
		ArcBytesThree = Enumerable.ToArray(Enumerable.Select(source.ArcBytesThree, (byte[] _) => _));
		ArcBytesFour = Enumerable.ToArray(Enumerable.Select(source.ArcBytesFour, (byte[] _) => _));
		ArcBytesFive = Enumerable.ToArray(Enumerable.Select(source.ArcBytesFive, (byte[] _) => _));
		ArcValues = Enumerable.ToArray(Enumerable.Select(source.ArcValues, (double[] _) => _));
		ArcIndexes = Enumerable.ToArray(Enumerable.Select(source.ArcIndexes, (int _) => _));
		ArcFactors = Enumerable.ToArray(Enumerable.Select(source.ArcFactors, (double _) => _));
		ArcMatrixOne = Enumerable.ToArray(Enumerable.Select(source.ArcMatrixOne, (int[] _) => _));
		ArcMatrixTwo = Enumerable.ToArray(Enumerable.Select(source.ArcMatrixTwo, (int[] _) => _));
		ArcOffsets = Enumerable.ToArray(Enumerable.Select(source.ArcOffsets, (double _) => _));
		ArcMatrixThree = Enumerable.ToArray(Enumerable.Select(source.ArcMatrixThree, (int[] _) => _));
		ArcTensorOne = Enumerable.ToArray(Enumerable.Select(source.ArcTensorOne, (int[][] _) => _));
		ArcSpeeds = Enumerable.ToArray(Enumerable.Select(source.ArcSpeeds, (double _) => _));
		ArcMatrixFour = Enumerable.ToArray(Enumerable.Select(source.ArcMatrixFour, (int[] _) => _));
	}

	/// <summary>
	/// Copies the aspect, house, transit, natal and progressed arrays, plus RecordDasaLords and
	/// SolarMatrixOne, each with a new outer array. SolarYear and SolarMonth come last.
	/// </summary>
	public void CopyCalculationFields(ref HoroscopeChart source) {
		AspectOffsets = Enumerable.ToArray(Enumerable.Select(source.AspectOffsets, (string _) => _));
		// Unlike the other per-record byte tables, this one is copied here and not in
		// CopyDateAndArrayFields.
		RecordDasaLords = Enumerable.ToArray(Enumerable.Select(source.RecordDasaLords, (byte[] _) => _));
		SignIndexList = Enumerable.ToArray(Enumerable.Select(source.SignIndexList, (int _) => _));
		SignDegrees = Enumerable.ToArray(Enumerable.Select(source.SignDegrees, (double _) => _));
		HouseMatrixOne = Enumerable.ToArray(Enumerable.Select(source.HouseMatrixOne, (int[] _) => _));
		HouseMatrixTwo = Enumerable.ToArray(Enumerable.Select(source.HouseMatrixTwo, (int[] _) => _));
		HouseIndexList = Enumerable.ToArray(Enumerable.Select(source.HouseIndexList, (int _) => _));
		HouseOffsets = Enumerable.ToArray(Enumerable.Select(source.HouseOffsets, (int _) => _));
		HouseMatrixThree = Enumerable.ToArray(Enumerable.Select(source.HouseMatrixThree, (int[] _) => _));
		HouseRulers = Enumerable.ToArray(Enumerable.Select(source.HouseRulers, (int _) => _));
		HouseSignList = Enumerable.ToArray(Enumerable.Select(source.HouseSignList, (int _) => _));
		HouseMatrixFour = Enumerable.ToArray(Enumerable.Select(source.HouseMatrixFour, (int[] _) => _));
		AspectOrbs = Enumerable.ToArray(Enumerable.Select(source.AspectOrbs, (int _) => _));
		AspectIndexes = Enumerable.ToArray(Enumerable.Select(source.AspectIndexes, (int _) => _));
		AspectMatrixOne = Enumerable.ToArray(Enumerable.Select(source.AspectMatrixOne, (int[] _) => _));
		AspectMatrixTwo = Enumerable.ToArray(Enumerable.Select(source.AspectMatrixTwo, (int[] _) => _));
		AspectMatrixThree = Enumerable.ToArray(Enumerable.Select(source.AspectMatrixThree, (int[] _) => _));
		AspectMatrixFour = Enumerable.ToArray(Enumerable.Select(source.AspectMatrixFour, (int[] _) => _));
		AspectWeights = Enumerable.ToArray(Enumerable.Select(source.AspectWeights, (double _) => _));
		AspectMatrixFive = Enumerable.ToArray(Enumerable.Select(source.AspectMatrixFive, (int[] _) => _));
		AspectTensor = Enumerable.ToArray(Enumerable.Select(source.AspectTensor, (int[][] _) => _));
		AspectFactors = Enumerable.ToArray(Enumerable.Select(source.AspectFactors, (double _) => _));
		AspectMatrixSix = Enumerable.ToArray(Enumerable.Select(source.AspectMatrixSix, (int[] _) => _));
		TransitDegrees = Enumerable.ToArray(Enumerable.Select(source.TransitDegrees, (double[] _) => _));
		TransitSpeeds = Enumerable.ToArray(Enumerable.Select(source.TransitSpeeds, (double[] _) => _));
		TransitLatitudes = Enumerable.ToArray(Enumerable.Select(source.TransitLatitudes, (double[] _) => _));
		TransitTensorOne = Enumerable.ToArray(Enumerable.Select(source.TransitTensorOne, (double[][] _) => _));
		TransitTensorTwo = Enumerable.ToArray(Enumerable.Select(source.TransitTensorTwo, (double[][] _) => _));
		TransitTensorThree = Enumerable.ToArray(Enumerable.Select(source.TransitTensorThree, (double[][][] _) => _));
		NatalWeights = Enumerable.ToArray(Enumerable.Select(source.NatalWeights, (double _) => _));
		NatalSpeeds = Enumerable.ToArray(Enumerable.Select(source.NatalSpeeds, (double _) => _));
		NatalDistances = Enumerable.ToArray(Enumerable.Select(source.NatalDistances, (double _) => _));
		NatalOffsets = Enumerable.ToArray(Enumerable.Select(source.NatalOffsets, (double _) => _));
		NatalRatios = Enumerable.ToArray(Enumerable.Select(source.NatalRatios, (double _) => _));
		NatalMatrix = Enumerable.ToArray(Enumerable.Select(source.NatalMatrix, (double[] _) => _));
		NatalTensorOne = Enumerable.ToArray(Enumerable.Select(source.NatalTensorOne, (double[][][] _) => _));
		NatalTensorTwo = Enumerable.ToArray(Enumerable.Select(source.NatalTensorTwo, (double[][][] _) => _));
		NatalTensorThree = Enumerable.ToArray(Enumerable.Select(source.NatalTensorThree, (double[][][] _) => _));
		NatalTensorFour = Enumerable.ToArray(Enumerable.Select(source.NatalTensorFour, (double[][][] _) => _));
		NatalTensorFive = Enumerable.ToArray(Enumerable.Select(source.NatalTensorFive, (double[][][] _) => _));
		NatalTensorSix = Enumerable.ToArray(Enumerable.Select(source.NatalTensorSix, (double[][][] _) => _));
		NatalTensorSeven = Enumerable.ToArray(Enumerable.Select(source.NatalTensorSeven, (double[][][] _) => _));
		NatalTensorEight = Enumerable.ToArray(Enumerable.Select(source.NatalTensorEight, (double[][][] _) => _));
		NatalTensorNine = Enumerable.ToArray(Enumerable.Select(source.NatalTensorNine, (double[][][] _) => _));
		NatalTensorTen = Enumerable.ToArray(Enumerable.Select(source.NatalTensorTen, (double[][][] _) => _));
		NatalTensorEleven = Enumerable.ToArray(Enumerable.Select(source.NatalTensorEleven, (double[][][] _) => _));
		NatalTensorTwelve = Enumerable.ToArray(Enumerable.Select(source.NatalTensorTwelve, (double[][][] _) => _));
		NatalTensorThirteen = Enumerable.ToArray(Enumerable.Select(source.NatalTensorThirteen, (double[][][] _) => _));
		ProgressedMatrixOne = Enumerable.ToArray(Enumerable.Select(source.ProgressedMatrixOne, (double[][] _) => _));
		ProgressedMatrixTwo = Enumerable.ToArray(Enumerable.Select(source.ProgressedMatrixTwo, (double[][] _) => _));
		ProgressedMatrixThree = Enumerable.ToArray(Enumerable.Select(source.ProgressedMatrixThree, (double[][] _) => _));
		ProgressedMatrixFour = Enumerable.ToArray(Enumerable.Select(source.ProgressedMatrixFour, (double[][] _) => _));
		ProgressedMatrixFive = Enumerable.ToArray(Enumerable.Select(source.ProgressedMatrixFive, (double[][] _) => _));
		ProgressedMatrixSix = Enumerable.ToArray(Enumerable.Select(source.ProgressedMatrixSix, (double[][] _) => _));
		ProgressedMatrixSeven = Enumerable.ToArray(Enumerable.Select(source.ProgressedMatrixSeven, (double[][] _) => _));
		ProgressedMatrixEight = Enumerable.ToArray(Enumerable.Select(source.ProgressedMatrixEight, (double[][] _) => _));
		ProgressedMatrixNine = Enumerable.ToArray(Enumerable.Select(source.ProgressedMatrixNine, (double[][] _) => _));
		ProgressedMatrixTen = Enumerable.ToArray(Enumerable.Select(source.ProgressedMatrixTen, (double[][] _) => _));
		ProgressedMatrixEleven = Enumerable.ToArray(Enumerable.Select(source.ProgressedMatrixEleven, (double[][] _) => _));
		ProgressedMatrixTwelve = Enumerable.ToArray(Enumerable.Select(source.ProgressedMatrixTwelve, (double[][] _) => _));
		ProgressedMatrixThirteen = Enumerable.ToArray(Enumerable.Select(source.ProgressedMatrixThirteen, (double[][] _) => _));
		SolarMatrixOne = Enumerable.ToArray(Enumerable.Select(source.SolarMatrixOne, (double[][] _) => _));
		// Because these two assignments follow every array, an ArgumentNullException from any
		// earlier Select leaves them unchanged.
		SolarYear = source.SolarYear;
		SolarMonth = source.SolarMonth;
	}

	/// <summary>
	/// Copies IsArcEnabled by value before any array, then the second half of the Arc fields and
	/// the Render arrays.
	/// </summary>
	public void CopyIntFieldsAndFlags(ref HoroscopeChart source) {
		IsArcEnabled = source.IsArcEnabled;
		SampleCounts = Enumerable.ToArray(Enumerable.Select(source.SampleCounts, (int _) => _));
		ArcTensorTwo = Enumerable.ToArray(Enumerable.Select(source.ArcTensorTwo, (int[][] _) => _));
		ArcTensorThree = Enumerable.ToArray(Enumerable.Select(source.ArcTensorThree, (int[][] _) => _));
		ArcTensorFour = Enumerable.ToArray(Enumerable.Select(source.ArcTensorFour, (int[][] _) => _));
		ArcTensorFive = Enumerable.ToArray(Enumerable.Select(source.ArcTensorFive, (int[][] _) => _));
		RenderImages = Enumerable.ToArray(Enumerable.Select(source.RenderImages, (float[] _) => _));
		ArcMatrixFive = Enumerable.ToArray(Enumerable.Select(source.ArcMatrixFive, (int[] _) => _));
		ArcMatrixSix = Enumerable.ToArray(Enumerable.Select(source.ArcMatrixSix, (int[] _) => _));
		ArcMatrixSeven = Enumerable.ToArray(Enumerable.Select(source.ArcMatrixSeven, (int[] _) => _));
		ArcMatrixEight = Enumerable.ToArray(Enumerable.Select(source.ArcMatrixEight, (int[] _) => _));
		ArcMatrixNine = Enumerable.ToArray(Enumerable.Select(source.ArcMatrixNine, (int[] _) => _));
		ArcMatrixTen = Enumerable.ToArray(Enumerable.Select(source.ArcMatrixTen, (int[] _) => _));
		ArcMatrixEleven = Enumerable.ToArray(Enumerable.Select(source.ArcMatrixEleven, (int[] _) => _));
		ArcMatrixTwelve = Enumerable.ToArray(Enumerable.Select(source.ArcMatrixTwelve, (int[] _) => _));
		ArcMatrixThirteen = Enumerable.ToArray(Enumerable.Select(source.ArcMatrixThirteen, (int[] _) => _));
		ArcMatrixFourteen = Enumerable.ToArray(Enumerable.Select(source.ArcMatrixFourteen, (int[] _) => _));
		ArcMatrixFifteen = Enumerable.ToArray(Enumerable.Select(source.ArcMatrixFifteen, (int[] _) => _));
		ArcMatrixSixteen = Enumerable.ToArray(Enumerable.Select(source.ArcMatrixSixteen, (int[] _) => _));
		// The assignment order here matters only when a source array is null: every field above
		// the null one is already replaced and every field below keeps its old value.
		ArcMatrixTwenty = Enumerable.ToArray(Enumerable.Select(source.ArcMatrixTwenty, (int[] _) => _));
		ArcMatrixSeventeen = Enumerable.ToArray(Enumerable.Select(source.ArcMatrixSeventeen, (int[] _) => _));
		ArcMatrixEighteen = Enumerable.ToArray(Enumerable.Select(source.ArcMatrixEighteen, (int[] _) => _));
		ArcMatrixNineteen = Enumerable.ToArray(Enumerable.Select(source.ArcMatrixNineteen, (int[] _) => _));
		ArcCodes = Enumerable.ToArray(Enumerable.Select(source.ArcCodes, (int _) => _));
		ArcMatrixTwentyOne = Enumerable.ToArray(Enumerable.Select(source.ArcMatrixTwentyOne, (int[] _) => _));
		ArcMatrixTwentyTwo = Enumerable.ToArray(Enumerable.Select(source.ArcMatrixTwentyTwo, (int[] _) => _));
		// New outer array with shared float rows, whereas RenderScales on the next line is an
		// independent value copy.
		RenderFloats = Enumerable.ToArray(Enumerable.Select(source.RenderFloats, (float[] _) => _));
		RenderScales = Enumerable.ToArray(Enumerable.Select(source.RenderScales, (float _) => _));
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

/// <summary>
/// The members of the shared research data (GlobalState.ReportCache, SqlCache, ChartData,
/// ChartData2) that Research_Control, its Research/OutHoro pieces and ResearchCalcSaveControl
/// read, typed from how those pieces use them. A short name written as { get => X; set => X = value; }
/// is the HoroscopeChart field X that stands at its place in the declaration order (as DegreeOption and ChartRows
/// below): the pieces set the value under one name and read it under the other.
/// </summary>
public sealed partial class HoroscopeChart
{
    // The research run's options, each copied from SqlCache to ReportCache per filter.
    public int FilterFlag;
    public int FilterMode;
    public int FilterOption;
    public int GenderOption;
    public int ResultOption;
    public int SetSex;
    public int SexFlag;
    public int SubGroupCount;
    public bool BothGenders;
    public bool CalculationPending;
    public bool LifeI;
    public bool OptionDayWise;
    public bool SelectBothChartType;
    public bool TransitFileRead;
    public bool TypeTransit;

    // Chart kinds and degree modes (a code of ChartDataBuilder.MapIndexToSignCode; each is
    // handed to ParseDegreeValues or by ref to UpdateIfChanged, whose answer is the flag).
    // The chart kind: ChartDataBuilder.MatchTables, ChartDataBuilder.ResearchTable and ChartDataBuilder.ResearchSummaryTable set and read it as ChartType, the research
    // control and ChartDataBuilder.StrengthsAndPositions as ChartTypeToken.
    public ref byte ChartTypeToken => ref ChartType;
    public byte FilterType;
    // The degree mode that the record view (Research_Control.ResultOnRecords) hands ParseDegreeValues where its
    // twins (Research_Control.SavedTableGrandTotal, ChartDataBuilder.WeightedResearchTable) hand DegreeMode.
    public byte DegreeOption { get => DegreeMode; set => DegreeMode = value; }
    public byte DegreeType;
    public byte GrahaMaanaMode;
    public byte oCalc;
    public bool ChartAvailable;
    public bool ChartChanged;
    public bool ChartTypeChanged;
    public bool ChartTypeFlag;
    public bool FullChart;

    // Column and field names of the saved charts' tables.
    public string AgeField;
    public string AgeOnDateField;
    public string DateColumn;
    // The grids' double-click (OutHoro SaveSelectedSet, Research_Control.MatchTableAndChart ShowSelectedChart) reads
    // the research screen's event choice as Research_Control.SetAndDtResults/Research_Control.MatchSetAndColumnHelpers read EventName/EventColumnName, and gives each record the
    // screen's data path and its folder numbers (PathName, PathArray) as the set's group.
    public string GroupEventDate;
    public string groupName { get => PathName; set => PathName = value; }
    public string groupPathArray { get => PathArray; set => PathArray = value; }
    public string GroupPathArraySel { get => PathArray; set => PathArray = value; }
    public string GroupSelName { get => PathName; set => PathName = value; }
    public string TransitSuffix;
    public string ruleNo;
    public int ruleSetNo;

    // Tables of saved charts, packets, matches and results.
    public DataTable AgeTable;
    // The grouped records of a research run (ResearchRecords), which Research_Control.SavedTableGrandTotal and Research_Control.ResultOnRecords
    // select after BuildResearchTable as Research_Control.SetAndDtResults selects ResearchRecords.
    public DataTable ChartRows { get => ResearchRecords; set => ResearchRecords = value; }
    // The records of a research pass (ResearchRecords), as the tallies read them.
    public DataTable ChartTable { get => ResearchRecords; set => ResearchRecords = value; }
    public DataTable SearchMatchList;
    public DataTable sfo;

    // Lists of subgroups, databases, packets and filters (counted and indexed as objects).
    public ArrayList DatabaseNames;
    public ArrayList FilterStrength;
    // The selected subgroups, which FrmShow.ResearchTotalCharts's twin charts count as SubGroupNumbers.
    public ArrayList SubGroups { get => SubGroupNumbers; set => SubGroupNumbers = value; }
    public ArrayList rwy;
    public ArrayList rwz;

    // Aspect offsets of each planet, each a comma list (ChartDataBuilder.BuildChartData2 fills them).
    public string[] AspectDegrees { get => AspectOffsets; set => AspectOffsets = value; }
    public string[] AspectRules { get => AspectOffsets; set => AspectOffsets = value; }
    public string[] PlanetAspects { get => AspectOffsets; set => AspectOffsets = value; }

    public DallaRa.FormulaTable ResearchVariables;
    // The rule's formula table that LoadFormulaSettings fills.
    public DallaRa.FormulaTable ResearchVariableSet;
    public DallaRa.TransitData TransitData;

    public int[] FillAstroResult;
    public int[] PrcResult;
    public int[][][][][] HouseCounts;
    public int[][][][][] SignCounts;
    // The sign of each body per record (RecordSigns), as ChartDataBuilder.AspectLordAndSignCounters (RepeatStateD) reads it.
    public byte[][] ChartSigns { get => RecordSigns; set => RecordSigns = value; }
    public byte[][] HouseLords;
    public object[][] sfm;

    // The filter of Research_Control.FillResearchFilter: the query (FilterQuery) on the data file
    // (DataBaseName), the record count (FilterRecordCount) and one entry per record.
    public string FilterQuery;
    public int FilterRecordCount;
    public int rwj;
    public bool rzi;
    public bool IsTransitOverHouseLordFilled;
    public bool IsTransitOverPlanetFilled;
    public bool IsTransitOverSignFilled;
    public bool IsTransitOverHouseFilled;
    public bool rzo;
    public string[] saj;
    public DateTime[] sao;
    public string[] sap;
    public double[][] RecordDegrees;
    public byte[][] RecordHouseLords;
    public byte[][] TransitSigns;
    /// <summary>The per-record lookups of FillResearchFilter (Research_Control.AspectAndLordClosures fills them).</summary>
    public Dictionary<string, string>[] Lookups;

    // Tallies per subgroup, chart kind, planet and sign.
    public double[][][] sdj;
    public double[][][] sdk;
    public double[][][][] sdl;
    public double[][][][] sdm;

    // Members that Fixedpagelayout, FrmShow, Home and LeoBarGraph read.
    // The saved research settings: the one row of ResearchData, which Fixedpagelayout.ColorsViewsAndPageTabs reads
    // under these names and Fixedpagelayout.RecalculationAndResearchSave (SaveResearchData) writes back from the fields
    // they stand for (each named after its ResearchData column; Dasha_House_Rasi = DashaHouseRasi).
    public ref string DefaultDBName => ref DataBaseName;
    public string DefaultColumnName { get => ColumnName; set => ColumnName = value; }
    public string DefaultGroupName { get => GroupName; set => GroupName = value; }
    public string DefaultSubGroupName { get => SubGroupName; set => SubGroupName = value; }
    public string DefaultEventName { get => EventName; set => EventName = value; }
    public string DefaultEventColumnName { get => EventColumnName; set => EventColumnName = value; }
    public string DefaultDasaName { get => DashaHouseRasi; set => DashaHouseRasi = value; }
    // The matching runs of Research_Control.MatchSetAndColumnHelpers read the pairs (SubGroupNo > 0, by Pa_Pair) of the main
    // and the test share, which FillPairRows splits into MatchRecords and TestMatchRecords and
    // Fixedpagelayout.RecalculationAndResearchSave groups with ApplyFilterMode; the event name and column they pass on as
    // EventDate (ResearchFormula.GetResultOnMatchTable) are EventName/EventColumnName's.
    /// <summary>The subgroup colours (SubGroupColors), which the research graphs fill with.</summary>
    public System.Windows.Media.Color[] GrpColor { get => SubGroupColors; set => SubGroupColors = value; }
    public System.Windows.Media.Color[] FillColor { get => SubGroupColors; set => SubGroupColors = value; }
    /// <summary>Whether the report view shows its extra display (DisplayMode.On/Off).</summary>
    public DisplayMode ViewMode { get => ChartDisplayMode; set => ChartDisplayMode = value; }
    public string msDataBaseName;
    public string DbName;
    public int tmpLngAstrForceGridIndex;
    public int FrameActionIndex;
    public int FrameActionMode;
    public int LastFrameActionIndex;
    public string[] LayoutOptions;
    /// <summary>The schemas of the long and short saved-chart tables (Home copies column types from them).</summary>
    public DataTable LongTableSchema;
    public DataTable ShortTableSchema;
    // The statistics graph's scale (LeoBarGraph): the per-series weights, the largest multiplier
    // met, and a fixed (ScaleMode 1) or custom (ScaleMode 2) multiplier.
    public string WeightList;
    public int MaxScale;
    public int ScaleMode;
    public int FixedScale;
    public int CustomScale;
    // FrmShow.LabelAndBufferHelpers/FrmShow.RowScalingAndCounts's tallies: the basis row (sba), the rows of three tallies (TransitDegrees, TransitSpeeds, TransitLatitudes),
    // one per slot (TransitTensorOne), which ChartDataBuilder.BuildChartData2 makes, and the slot table of each
    // row (IndexTable).
    public double[] sba;
    public byte[][] IndexTable;
}

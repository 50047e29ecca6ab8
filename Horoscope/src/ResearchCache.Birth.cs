using System.Collections;
using System.Collections.Generic;
using System.Data;

    /// <summary>
    /// The members of the shared research and chart data (GlobalState.ReportCache, SqlCache, ChartData,
    /// ChartData2) that BirthDetails, ChartDataBuilder, LeoChart, FrmShow and LeoPrediction read, typed
    /// from how those pieces use them.
    /// </summary>
    public sealed partial class HoroscopeChart
    {
        public float[][] AgeValues;
        public string[] CategoryOptions;
        public string[] DefaultColumnCodes;
        public DataTable FilteredTable;
        // BuildChartData makes the counters that BuildGroupCounters fills as PrimaryCounters and SecondaryCounters, and per
        // record the lists that Research_Control.FillResearchFilter fills as RecordDegrees, RecordGenders and RecordSigns
        // (degrees, sex code, 0-based signs), the nakshatras that BuildPositionTables reads as
        // RecordNakshatras and the house lords that BuildGroupCounters refills as RecordHouseLords.
        public System.DateTime[] RecordDates;
        public string[] RecordNames;
        public string[] RecordPlaces;
        public DataTable Records;
        public int ResearchMode;
        public DataTable ResultTable;
        public byte rxn;
        public int SignDivisionMode;
        public int ryo;
        public bool ryr;
        public bool rys;
        public bool ryt;
        public bool ryu;
        public bool ryv;
        public bool ryw;
        public bool ryx;
        public bool ryy;
        public bool ryz;
        public bool rza;
        public bool rzb;
        public bool rzc;
        public bool rzd;
        public bool rze;
        public bool rzf;
        public bool rzg;
        public bool rzh;
        public bool rzp;
        public byte[][] sav;
        public byte[][] saw;
        public byte[][] say;
        public int[][][][][] PrimaryCounters;
        public int[][][][][] SecondaryCounters;
        public double[][] sdq;
        public double[][] sdr;
        public double[][] sds;
        public int[][][] sdt;
        public int[][][] sdu;
        public double[][] TransitPlanetDegrees;
        public byte[][] TransitNakshatras;
        public byte[][] TransitNakshatraLords;
        public byte[][] sea;
        public byte[][] TransitHouseLords;
        public double[][] sec;
        public DataTable SecondaryTable;
        public int[] sed;
        public double[] see;
        public int[][] sef;
        public int[][] seg;
        public double[] seh;
        public int[][] sei;
        public int[][][] sej;
        public double[] sek;
        public int[][] sel;
        public float[][] SmoothedAgeValues;
        // The subgroup names ("All" included) and folder lists of a research pass, which
        // ApplyFilterMode puts in SubGroupNames and SubGroupFolderLists, and the field it groups by (ColumnName).
        public ArrayList SubGroupLabels { get => SubGroupNames; set => SubGroupNames = value; }
        public ArrayList SubgroupFilters;
        public ArrayList LimitedSubgroups;
        public ArrayList CategoryValues { get => SubGroupNames; set => SubGroupNames = value; }
        public int ryp;
        public int SelectedSlot;
        public int DashaLevel;
        public byte DisplayMode;
        public int RangeEnd;
        public int RangeStart;
        public string SearchCriteria;
        public int SearchExtraValue;
        public int SearchMode;
        public bool SignsCalculated;
        public double[][][][] AspectCounts;
        public double[][][][] DashaTally;
        public double[][][][] HousePositionTally;
        public double[][][][] HouseTallies;
        public double[][][][] LordAspectTally;
        public double[][][][] NakshatraTallies;
        public byte[][] PlanetSigns;
        public int[][] RowValuesFirst;
        public int[][] RowValuesSecond;
        public int[][] RowValuesThird;
        public float[][][] sep;
        public float[][] ser;
        public int[][] sfb;
        public int[][] sfc;
        public int[][] sfd;
        public int[][] sfe;
        public int[][] sff;
        public int[][] sfg;
        public int[][] sfh;
        public int[][] sfi;
        public byte[][] SignTable;
        public double[][][][] SignTallies;
        public double[][][] SignTally;
        public double[][][] SignTallyAlt;
        public double[] szd;
        public double[] sze;
        public double[] szf;
        public int[][] szh;
        public int[][] szj;
        public int[] szk;

        // Read by the ChartDataBuilder pieces only; no piece fills them (typed from their reads).
        public byte[][] SlotIndexes;
        public byte[][] sbd;
        public byte[][] sbj;
        public int[] sfl;
        public int[][] ses;
        public int[][] seu;
        public int[][] sev;
        public int[][] sew;
        public int[][] sex;
        public int[][] sey;
        public int[][] sez;
        public int[][] sfa;
        public int[][] syu;
        public int[][] syv;
        public int[][] syw;
        public int[][] syx;
        public int[][] syy;
        public int[][] sza;
        // The degree mode that ChartDataBuilder.DashaChartData hands ParseDegreeValues as DegreeMode.
        public double[][] FirstSeries;
        public double[][] SecondSeries;
        public double[][] ThirdSeries;
        public string CategoryFieldName { get => ColumnName; set => ColumnName = value; }
        public global::ChartDataBuilder.ReportModeType ReportMode;
        public double[][][][] ResearchTallyA;
        public double[][][][] ResearchTallyB;
        public double[][][][] ResearchTallyC;
        public double[][][][] ResearchTallyD;
        public double[][][][] ResearchTallyE;
        public double[][][][] ResearchTallyF;
        public double[][][][] ResearchTallyG;
        public double[][][][] ResearchTallyH;
        public double[][][][] ResearchTallyI;
        public double[][][][] ResearchTallyJ;
    }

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
        public string[] AspectOffsets;
        // The sample count of each subgroup; FrmShow.17's twins of FrmShow.18's readers read it as sam.
        public int[] BlockPowers { get => sam; set => sam = value; }
        public int[] CategoryCounts;
        public int CategoryMode;
        public string[] CategoryOptions;
        public string[] DefaultColumnCodes;
        public DataTable FilteredTable;
        public int[][][][][] PrimaryCounters;
        public System.DateTime[] RecordDates;
        public double[][] RecordDegrees;
        public byte[] RecordGenders;
        public byte[][] RecordHouseLords;
        public byte[][] RecordNakshatras;
        public string[] RecordNames;
        public string[] RecordPlaces;
        public DataTable Records;
        public byte[][] RecordSigns;
        public int ResearchMode;
        public DataTable ResultTable;
        // The subgroup names, a comma list (CareerText, at rxd's place in the declaration order).
        public string rxd { get => CareerText; set => CareerText = value; }
        public byte rxn;
        public int ryn;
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
        public byte[][] sau;
        public byte[][] sav;
        public byte[][] saw;
        public byte[][] say;
        public int[][][][][] sbv;
        public int[][][][][] sbw;
        public double[][] sdq;
        public double[][] sdr;
        public double[][] sds;
        public int[][][] sdt;
        public int[][][] sdu;
        public double[][] sdw;
        public byte[][] sdy;
        public byte[][] sdz;
        public byte[][] sea;
        public byte[][] seb;
        public double[][] sec;
        public int[][][][][] SecondaryCounters;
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
        public ArrayList SubGroupLabels;
        public ArrayList SubgroupFilters;
        public ArrayList LimitedSubgroups;
        public ArrayList CategoryValues;
        public ArrayList CategoryDirectories;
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
        public byte SubGroupIndex;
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
        public byte[][] RowCategoryKeys;
        public byte[][] PlanetSlots;
        public byte[][] SelectedPlanets;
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
        public byte ryk;
        public double[][] FirstSeries;
        public double[][] SecondSeries;
        public double[][] ThirdSeries;
        public string CategoryFieldName;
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

        // The seven copy steps that ChartDataBuilder's koota analysis calls under their short
        // names: HoroscopeChart's Copy* methods, in their declaration order.
        public void skk(ref HoroscopeChart source) => CopyTextFields(ref source);
        public void skl(ref HoroscopeChart source) => CopyByteFields(ref source);
        public void skm(ref HoroscopeChart source) => CopyFlagFields(ref source);
        public void skn(ref HoroscopeChart source) => CopyDateAndArrayFields(ref source);
        public void sko(ref HoroscopeChart source) => CopyDoubleAndIntFields(ref source);
        public void skp(ref HoroscopeChart source) => CopyCalculationFields(ref source);
        public void skq(ref HoroscopeChart source) => CopyIntFieldsAndFlags(ref source);
    }

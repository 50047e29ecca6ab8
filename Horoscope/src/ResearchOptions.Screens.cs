using System.Collections;
using System.Data;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// The members of the shared research options that the yoga and rule-editor screens read
    /// (YogaOnParticularsUserControl, RuleEditorMaster, frmRuleEditor); typed from their use.
    /// </summary>
    public sealed partial class ResearchOptions
    {
        /// <summary>The chosen yoga display style (YogaOnParticularsUserControl's style combo).</summary>
        public byte StyleIndex;
        /// <summary>The two values of a yoga condition, as entered on YogaOnParticularsUserControl.</summary>
        public int FirstValue;
        public int SecondValue;
        /// <summary>
        /// The research result table (one row per chart: PlanetDegree, Rasi, Nakshatra, ... as
        /// Fixedpagelayout.PalmDataRows/Fixedpagelayout.ChartDataAndLoginDetails fill and read it; RuleEditorMaster and frmRuleEditor read rules from it).
        /// </summary>
        public System.Data.DataTable ResultTable = new System.Data.DataTable();
        /// <summary>The rows of the open folder that FillPalmRowsSimple turns into ResultTable (Fixedpagelayout.SavedStateAndGroupLists passes HouseTable).</summary>
        public DataTable SubDirTable { get => HouseTable; set => HouseTable = value; }
        /// <summary>The column of ResultTable that holds a rule's input text (RuleEditorMaster).</summary>
        public string RuleInputColumn = string.Empty;
        /// <summary>The sub-group names that frmRuleEditor lists in resolve mode 1.</summary>
        public ArrayList SubGroupNames = new ArrayList();

        // The statistics screen (Fixedpagelayout.SecondGridTemplateSave, Fixedpagelayout.SavedStateAndGroupLists, Fixedpagelayout.ZodiacFilterAndStatisticsRules, Fixedpagelayout.PalmDataRows, Fixedpagelayout.ChartDataAndLoginDetails, FrmShow.ToolbarButtonHandlers, LeoBarGraph): its saved row of
        // StatisticsData (DataBaseName, ColumnName, GroupName, SubGroupName, EventName,
        // EventColumnName, LagnaRashiFilter, PathName, PathArray, SubGroupColors, in that order, as
        // Fixedpagelayout.SavedStateAndGroupLists reads it and Fixedpagelayout.ZodiacFilterAndStatisticsRules writes it back).
        public string DataBaseName = string.Empty;
        public string ColumnName = string.Empty;
        public string GroupName = string.Empty;
        public string SubGroupName = string.Empty;
        /// <summary>The event's name, the column name after its prefix: its degrees stand in column "PD_" + EventName (the event combo's text).</summary>
        public string EventName = string.Empty;
        /// <summary>
        /// The event column of the data table (its date is the event date), or "" for no event
        /// (Fixedpagelayout.PalmDataRows/Fixedpagelayout.ChartDataAndLoginDetails, RuleEditorMaster, FrmShow.ToolbarButtonHandlers; Fixedpagelayout.SavedStateAndGroupLists: EventColumnList[event combo index]).
        /// </summary>
        public string EventColumnName = string.Empty;
        public string LagnaRashiFilter = string.Empty;
        public string PathName = string.Empty;
        public string PathArray = string.Empty;
        /// <summary>The series colours of the statistics graph (LeoBarGraph.CallDrawStatistics).</summary>
        public Color[] SubGroupColors = new Color[0];
        /// <summary>The open file whose settings are shown (a change of DataBaseName clears them).</summary>
        public string LastDataBaseName = string.Empty;
        public string ThemeName = string.Empty;

        // Column lists of the open data file (index 0 of EventColumnList is "No Event").
        public string[] ColumnNameList = new string[0];
        public string[] EventColumnList = new string[0];

        // The filtered tables and their row lists (ChartDataBuilder.ApplyFilterMode fills them by ref).
        public DataTable HouseTable = new DataTable();
        public DataTable DashaTable = new DataTable();
        public DataTable YogaTable = new DataTable();
        public ArrayList AspectRows = new ArrayList();
        public ArrayList HouseRows = new ArrayList();
        public ArrayList SubGroupNumbers = new ArrayList();
        public ArrayList SubGroupNameList = new ArrayList();
        public ArrayList PlanetRows = new ArrayList();
        /// <summary>The filter of each tab (index = tab number), as ApplyFilterMode returned it.</summary>
        public ArrayList CustomRules = new ArrayList();
        public int[] ColumnWidths;
        public int Precision;
        public int ImageWidth;
        public int ImageHeight;

        // View choices (combo indexes; CategoryMode is ApplyFilterMode's selection type, ExportFormat
        // the chart code kept by ChartDataBuilder.UpdateIfChanged, ShowChartMode the LeoChart.ShowChart chart).
        public byte CategoryMode;
        // The statistics screen's position filter (Fixedpagelayout.ZodiacFilterAndStatisticsRules): its planet and its mode (0 sign,
        // 1 nakshatra, 2 nakshatra+sign, 3 sign halves, 4 sign thirds).
        public byte PositionFilterPlanet;
        public byte PositionFilterMode;
        public byte TextSize;
        public byte ExportFormat;
        public byte ShowChartMode;
        public bool ShowAspects;
        public bool ShowDashas;
        public bool ShowDegrees;
        public bool ShowHouses;
        public bool ShowNakshatras;
        public bool ShowRetrograde;

        /// <summary>One entry per row of ResultTable: the chart values that Fixedpagelayout.ChartDataAndLoginDetails's RebuildChartData computes.</summary>
        public DataBuffers[] RowChartBuffers;
        // Copied one to the other by RebuildChartData; nothing else reads them (type open).
        public int zfw;
        public int zfz;

        /// <summary>
        /// Clears the statistics settings, tables and lists, as when the statistics control is
        /// first created (Fixedpagelayout.StyleAndAyanamsaGalleries).
        /// </summary>
        public void Reset()
        {
            DataBaseName = ColumnName = GroupName = SubGroupName = EventName = EventColumnName = string.Empty;
            LagnaRashiFilter = PathName = PathArray = LastDataBaseName = ThemeName = string.Empty;
            SubGroupColors = new Color[0];
            ColumnNameList = new string[0];
            EventColumnList = new string[0];
            HouseTable = new DataTable();
            DashaTable = new DataTable();
            YogaTable = new DataTable();
            AspectRows = new ArrayList();
            HouseRows = new ArrayList();
            SubGroupNumbers = new ArrayList();
            SubGroupNameList = new ArrayList();
            PlanetRows = new ArrayList();
            CustomRules = new ArrayList();
            ColumnWidths = null;
            RowChartBuffers = null;
        }
    }
}

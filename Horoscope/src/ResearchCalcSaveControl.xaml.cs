using System.Windows;
using System.Data.SqlClient;
using System.Windows.Controls;
using Microsoft.Win32;


namespace Horoscope
{
    public sealed partial class ResearchCalcSaveControl : System.Windows.Window
    {
        // Fields that the pieces read and set and that none of them declared.
        private ChartDataBuilder researchData = new ChartDataBuilder();
        // The saved rules: the table and database the research runs read them back from
        // (ChartDataBuilder.BuildResearchTable: ResearchFormula in Research\LeoResearch).
        private string RuleTableName = "ResearchFormula";
        private string ruleDatabasePath = "Research\\LeoResearch";
        private string databaseName;
        private string pathName;
        private string pathArray;
        private int directoryNumber;
        private bool isUpdating;
        private string savedRuleName;
        private string subGroupNames;
        private string eventName;
        private string eventColumnName;
        private string groupName;
        private string groupColumnName;
        private string groupIndex;
        private bool Limit;
        private Grid rowPreview;
        private bool previewisupdating;
        private int selectedPreview;
        private string selectedObjectName;
        private string selectedObjectCategory;
        private string selectedReportName;
        private string selectedReportCategory;
        private string[] groupColumns;
        private string[] eventColumns;
        // Set by Fixedpagelayout.ShowSaveDialog before the window opens (the research screen's
        // set and sub-set indexes, and the date and time modes of its date type).
        public int FirstIndex;
        public int SecondIndex;
        public int DateMode;
        public int TimeMode;

        public ResearchCalcSaveControl()
        {
            InitializeComponent();
        }
        // Names the pieces also use for the same values.
        private ChartDataBuilder researchdata { get { return researchData; } }
        // The record list (the current directory) and record type (the data file) that the
        // preview piece hands to researchdata.GetSubDirectoryOptions(dirNo, dataDir, ...).
        private int getRecordlist { get { return directoryNumber; } }
        private string selectedRecordType { get { return databaseName; } }
        // The categories of the preview's object and technique combos, in step with their items
        // (ResearchCalcSaveControl.GroupSelection); no piece fills them.
        private string[] CommonObjectCategory;
        private string[] CommonReportCategory;

        /// <summary>
        /// Window for defining and saving a research rule. All of its state is held in fields: a
        /// few plain values first, then the controls it reads and sets. The class is sealed, so no
        /// subclass can add to or override its behaviour. None of the fields has an initializer, so
        /// each starts at its type's default: null for references, 0 for numbers and false for
        /// bools.
        /// </summary>
        private string sqlstr;
        private ChartDataBuilder rd;
        /// <summary>
        /// LoadedCount, mode, rl and rlast are public fields, not properties. Any caller can write
        /// any int to them, negative values included, and nothing runs when one changes. Each reads
        /// 0 until something assigns it.
        /// </summary>
        public int LoadedCount;
        public int mode;
        public int rl;
        public int rlast;
        /// <summary>
        /// Starts false and is not derived from TelNum. The two only agree when they are assigned
        /// together.
        /// </summary>
        private bool isTelNumOk;
        private string TelNum;
        /// <summary>
        /// These strings start null. Concatenating one adds nothing ("a" + null is "a"), but
        /// calling a method on it, such as Length or Trim, throws NullReferenceException until it
        /// is assigned.
        /// </summary>
        private string naplan;
        private string nop;
        private string nf;
        /// <summary>
        /// Starts at 0, like every other int field here.
        /// </summary>
        private int ger;
        private string skyp;
        private string skyp1;
        /// <summary>
        /// Both arrays are null until assigned. Reading Length or indexing before then throws
        /// NullReferenceException instead of behaving as if empty.
        /// </summary>
        private string[] ril;
        private string[] ril1;

        /// <summary>
        /// The four filter strings start null. A null and an empty string are different values, so
        /// code that tests one of these with == "" does not see an unassigned field as empty.
        /// string.IsNullOrEmpty covers both cases.
        /// </summary>
        private string filterAspNs;
        private string filterAspHNs;
        private string filterRightOpt;
        private string filterLeftOpt;

        /// <summary>
        /// byte holds only 0 to 255. In an unchecked context, incrementing 255 wraps to 0, and
        /// (byte)(250 + 10) is 4. In a checked context the same steps throw OverflowException. An
        /// int result must be cast back before it can be stored here.
        /// </summary>
        private byte len;

    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using PlanetDegreeCalc;

namespace DallaRa
{
    /// <summary>
    /// The engine's shared state (the chart sets, the options, the prediction text) and the
    /// look-ups that every part calls.
    /// </summary>
    public static partial class GlobalFunction
    {
        // ---- chart sets ----
        public static SetClass ActiveSet = new SetClass();
        public static SetClass MaleSet = new SetClass();
        public static SetClass FemaleSet = new SetClass();
        public static SetClass VarshPhalSet = new SetClass();
        public static SetClass TransitChartSet = new SetClass();

        // ---- options ----
        public static byte OptAyanamsaIndex;
        public static char OptAyanamsaName = 'L';
        public static byte OptAyanamsaIndexForPrinting;
        public static char OptAyanamsaNameForPrinting = 'L';
        public static bool OptCalculationMode;
        public static byte OptCalanderMode;
        public static bool OptRahu;
        public static bool OptUNP;
        public static byte OptChartStyle;
        public static byte OptMatchingStyle;
        public static byte OptVarshphalMethod;
        public static byte OptCombustionMode;
        public static byte OptAshtottariMode;
        public static byte OptAstRasiOrd = 1;
        public static byte OptAstPlanetOrd = 1;
        public static byte OptAstHouse;
        public static byte OptAstPaddhatiType;
        public static bool OptAshtakVarga;
        public static bool OptSunRise;
        public static byte OptLKCalc;

        /// <summary>0: positions through the ephemeris (SwissEph); 1: through the engine's own SunCalculation (SunCalc).</summary>
        public static int ModernCalculationFlag;
        public static double Lmt;
        public static double Lmt1;

        // ---- prediction text and language ----
        public static string gPredictionText = string.Empty;
        public static byte PredictionFontFamily;
        public static bool PredictionFromDBFlag;
        public static bool PredictionEditFlag;
        public static string PredictionEditText = string.Empty;
        public static string PredictionUpdateQueryStr = string.Empty;
        public static string TableLangName = "English";
        public static string LanguageName = "English";
        public static string LanguageFileName = string.Empty;
        public static int LanguageFontCode;
        public static int LanguageFileFontCode = -1;
        public static long gPackageType;
        public static DataTable dtHeaderTable = new DataTable();
        public static DataTable dtMaster = new DataTable();
        public static string MCharstring = string.Empty;
        public static ushort[] Offset = new ushort[0];
        public static LanguageTextLoader LanguageLoader = new LanguageTextLoader();
        public static PredictionReader PredictionDB = new PredictionReader();
        public static int[] Lk = new int[12];

        /// <summary>The prediction font families (PredictionFontFamily).</summary>
        public static class LeoFontFamily
        {
            public const byte Body = 1;
            public const byte Heading = 2;
        }

        /// <summary>The package types that gPackageType holds (6 is KP, as House_KP compares).</summary>
        public static class packageType
        {
            public const long PLANET_DETAILS = 1;
        }

        public static class PackageList
        {
            public const long DB_Demo = 0;
        }

        // ---- research, varshphal, dasha ----
        public static byte ResearchMatch_SignCalculationFlag;
        public static string ResearchMatch_MultipleSignCalculationFlag = string.Empty;
        public static int ResearchMatchVarsFlag;
        public static bool VarshPhalLocalDateFlag;
        public static short CurrentVarshYear;
        public static short PrevVarshYear;
        public static int LKVarshYear;
        public static DateTime Dashadate = DateTime.Now;
        public static bool DBMassOfPlanetChanged;
        public static bool CalcBlocked;
        public static bool CalcDisabled;
        public static int IModeRunTest;

        // ---- databases ----
        public static string SetDBPath = "DataBase";
        public static string SetDBPassword = string.Empty;
        public static string ConnectionStringNagpur = "PanchangData";
        public static string sds_main_db = "PanchangData";
        public static int LocationIdNagpur = 1;
        public static string TimezoneNagpur = "05:30:00";
        internal static string DataBaseFolder = "DataBase";

        // ---- ephemeris ----
        internal static pdStructure EphemerisInput;
        public static pdStructure SweTime;
        /// <summary>Julian day of day number 0 (midnight UT of 1 January 2000).</summary>
        public static double DayOffset = 2451544.5;
        internal static string[] HouseSystemLetters = { "P" };
        internal static string[] TimeScaleNames = { "ut" };
        internal static bool aor;
        internal static bool aos;
        internal static int aot = 500;
        internal static int apn;
        /// <summary>
        /// Epochs of the table ayanamsas (year, month, day for each index), their values at the
        /// epoch (AyanamsaEpochValues, degrees) and their rates (AyanamsaDailyRates, degrees a day). Index 0 is unused.
        /// </summary>
        internal static int[] AyanamsaEpochs = { 2000, 1, 1, 2000, 1, 1 };
        internal static double[] AyanamsaEpochValues = { 0, 23.853 };
        internal static double[] AyanamsaDailyRates = { 0, 50.29 / 3600 / 365.25 };

        public static int[] MonthDays = { 0, 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

        // ---- small helpers ----
        public static bool LeapYear(int Year)
        {
            return (Year % 4 == 0 && Year % 100 != 0) || Year % 400 == 0;
        }

        /// <summary>Sets February of MonthDays for the year.</summary>
        public static void CalcMonthDays(int Year)
        {
            MonthDays[2] = LeapYear(Year) ? 29 : 28;
        }

        /// <summary>Carries a day or month past its end into the next month or year, and back.</summary>
        public static void NormalDate(ref int Day, ref int Month, ref int Year)
        {
            while (Month > 12) { Month -= 12; Year++; }
            while (Month < 1) { Month += 12; Year--; }
            CalcMonthDays(Year);
            while (Day > MonthDays[Month])
            {
                Day -= MonthDays[Month];
                Month++;
                if (Month > 12) { Month = 1; Year++; CalcMonthDays(Year); }
            }
            while (Day < 1)
            {
                Month--;
                if (Month < 1) { Month = 12; Year--; CalcMonthDays(Year); }
                Day += MonthDays[Month];
            }
        }

        public static double TruncateDivide(double Value, int Divisor)
        {
            return Math.Truncate(Value / Divisor);
        }

        /// <summary>The index of a direction letter in the direction labels: N, S, E, W.</summary>
        public static byte DirectionLbl(char Direction)
        {
            switch (char.ToUpper(Direction))
            {
                case 'S': return 1;
                case 'E': return 2;
                case 'W': return 3;
                default: return 0;
            }
        }

        /// <summary>The direction letter of a label index.</summary>
        public static char DirectionLbl(byte Index)
        {
            return "NSEW"[Index % 4];
        }

        // ---- time corrections ----
        /// <summary>
        /// The time-correction codes and the hours they add to the clock time (as Days adds TCor):
        /// S standard 0, D daylight saving -1, W war time -1, H half hour -0.5, N -1, E -2; L (local
        /// mean time) depends on the place and gives 0 here.
        /// </summary>
        private static readonly char[] TCorCodes = { 'S', 'D', 'W', 'H', 'N', 'E', 'L' };
        private static readonly double[] TCorValues = { 0, -1, -1, -0.5, -1, -2, 0 };

        /// <summary>The index of a time-correction code in TCorCodes (0 for an unknown code).</summary>
        public static int GetTCorListIndex(char Code)
        {
            int i = Array.IndexOf(TCorCodes, char.ToUpper(Code));
            return i < 0 ? 0 : i;
        }

        /// <summary>The hours that a time-correction index adds.</summary>
        public static double GetTCorValFromIndex(int Index)
        {
            return (Index >= 0 && Index < TCorValues.Length) ? TCorValues[Index] : 0;
        }

        // ---- prediction look-ups ----
        /// <summary>The prediction database of the table language.</summary>
        public static string PredictionDBName
        {
            get { return "Leo" + TableLangName; }
        }

        private static string Lookup(string SQLString, string[] Names, object[] Values, string DataBaseName)
        {
            object o = DBModule.GetExecuteScalar(SQLString, Names, Values, DataBaseName, true);
            return (o == null || o == DBNull.Value) ? string.Empty : o.ToString();
        }

        /// <summary>The text of a key from the Descriptions table of LeoMaster.</summary>
        public static string GetDesc(string Key)
        {
            string s = Lookup("select Value from Descriptions where Key=@p1", new string[] { "@p1" }, new object[] { Key }, "LeoMaster");
            return s == string.Empty ? Key : s;
        }

        /// <summary>Header Index of a prediction table from the TableHeader table of the prediction database.</summary>
        public static string GetTable_Header(string TableName, int LangType, int Index)
        {
            return GetTable_Header(TableName, "Header", LangType, Index);
        }

        public static string GetTable_Header(string TableName, string Column, int LangType, int Index)
        {
            return Lookup("select [" + Column + "] from TableHeader where TableName=@p1 and Idx=@p2", new string[] { "@p1", "@p2" }, new object[] { TableName, Index }, PredictionDBName);
        }

        /// <summary>Note Index of a prediction table, from the TableNotes table of the prediction database.</summary>
        public static string GetTable_Notes(string TableName, int LangType, int Index)
        {
            return Lookup("select Notes from TableNotes where TableName=@p1 and Idx=@p2", new string[] { "@p1", "@p2" }, new object[] { TableName, Index }, PredictionDBName);
        }

        /// <summary>Runs a prediction query on the prediction database and leaves the text in gPredictionText.</summary>
        public static void GetUserPrediction(string SQLString, string Column, int LangType)
        {
            DataTable dt = DBModule.GetDataTable(SQLString, PredictionDBName, true);
            gPredictionText = string.Empty;
            if (dt.Rows.Count > 0)
                gPredictionText = dt.Columns.Contains(Column) ? dt.Rows[0][Column].ToString() : dt.Rows[0][0].ToString();
        }

        /// <summary>
        /// As GetUserPrediction, for the column of a table; LangType gets the font of the table
        /// language.
        /// </summary>
        public static void GetUserPredictionWithColumnName(string SQLString, string TableName, string Column, ref string LangType, int Lang)
        {
            GetUserPrediction(SQLString, Column, Lang);
            LangType = TableLangName;
        }

        public static void GetShlokas(string TableName, ushort Index, ushort ShlokaIndex, int LangType)
        {
            gPredictionText = PredictionDB.GetDBFieldValue(TableName, Index, ShlokaIndex, 0, 0, 0, 0, 0, 0, 0);
        }

        public static string GetShlokasMeaning(string TableName, ushort Index, ushort ShlokaIndex, int LangType)
        {
            return PredictionDB.GetDBFieldValue(TableName + "_Meaning", Index, ShlokaIndex, 0, 0, 0, 0, 0, 0, 0);
        }

        public static void GetNakshatraPrediction(string TableName, ushort Nakshatra, ushort Pada, ushort Index, int LangType)
        {
            gPredictionText = PredictionDB.GetDBFieldValue(TableName, Nakshatra, Pada, Index, 0, 0, 0, 0, 0, 0);
        }

        public static void GetPayaVicharPrediction(string TableName, ushort Index, int LangType)
        {
            gPredictionText = PredictionDB.GetDBFieldValue(TableName, Index, 0, 0, 0, 0, 0, 0, 0, 0);
        }

        public static void GetSunMoonMarsPrediction(string TableName, int Index, int SubIndex, int LangType)
        {
            gPredictionText = PredictionDB.GetDBFieldValue(TableName, (ushort)Index, (ushort)SubIndex, 0, 0, 0, 0, 0, 0, 0);
        }

        /// <summary>Writes the edited prediction (PredictionEditText) with PredictionUpdateQueryStr, its @p1 the text in the stored form of the mode.</summary>
        public static void UpdatePrediction(string Text, int EncodingMode)
        {
            object value = Text;
            if (EncodingMode == 1)
                value = DBModule.GetEncodedBytes(Text);
            else if (EncodingMode == 2)
                value = DBModule.GetCompressedBytes(Text);
            DBModule.GetExecuteNonQuery(PredictionUpdateQueryStr, new string[] { "@p1" }, new object[] { value }, PredictionDBName, true);
        }

        /// <summary>Loads the header table (dtHeaderTable) of a prediction table of a language database.</summary>
        public static void GetConnectionForTable(string TableName, string Language)
        {
            dtHeaderTable = DBModule.GetDataTable("select * from TableHeader where TableName=@TableName", new[] { "@TableName" }, new object[] { TableName }, "Leo" + Language, true);
            TableLangName = Language;
        }

        /// <summary>Sets the table language of a language code.</summary>
        public static void SetLanguageChanges(int LanguageCode)
        {
            TableLangName = DBModule.GetLangDBName(LanguageCode).Substring(3);
        }

        // ---- muhurta and horary masters ----
        /// <summary>Loads the muhurta categories (MuhurthaMaster of LeoMaster) into dtMaster.</summary>
        public static void GetConnectionForMuhurta()
        {
            dtMaster = DBModule.GetDataTable("select * from MuhurthaMaster", "LeoMaster", true);
        }

        public static void GetCategoryFromMuhurtha(int LanguageCode, ref DataTable Categories)
        {
            Categories = DBModule.GetDataTable("select * from MuhurthaMaster where SubIndex=0 order by CategoryIndex", "LeoMaster", true);
        }

        public static void GetSubCategoryFromMuhurtha(int LanguageCode, ref DataTable SubCategories, byte CategoryIndex)
        {
            SubCategories = DBModule.GetDataTable("select * from MuhurthaMaster where CategoryIndex=@CategoryIndex and SubIndex>0 order by SubIndex", new[] { "@CategoryIndex" }, new object[] { CategoryIndex }, "LeoMaster", true);
        }

        public static void GetCategory_SubCatFromMuhurtha(int LanguageCode, ref DataTable Rows, int Category, int SubCategory)
        {
            Rows = DBModule.GetDataTable("select * from MuhurthaMaster where CategoryIndex=@Category and SubIndex=@SubCategory", new[] { "@Category", "@SubCategory" }, new object[] { Category, SubCategory }, "LeoMaster", true);
        }

        public static void GetCategoryFromHMaster(ref DataTable Categories, int LanguageCode)
        {
            Categories = DBModule.GetDataTable("select distinct CategoryNo, Category from HoraryMaster where LanguageCode=@LanguageCode order by CategoryNo", new[] { "@LanguageCode" }, new object[] { LanguageCode }, "LeoMaster", true);
        }

        /// <summary>The category names alone, in category order (horary_master's list, LeoPrintingOpt).</summary>
        public static void GetCategoryFromHMaster(ref System.Collections.ArrayList Categories, int LanguageCode)
        {
            DataTable table = null;
            GetCategoryFromHMaster(ref table, LanguageCode);
            Categories = new System.Collections.ArrayList();
            foreach (DataRow row in table.Rows)
                Categories.Add(row["Category"].ToString());
        }

        public static void GetQuestionsFromHMaster(int CategoryNo, ref DataTable Questions, int LanguageCode)
        {
            Questions = DBModule.GetDataTable("select * from HoraryMaster where CategoryNo=@CategoryNo and LanguageCode=@LanguageCode", new[] { "@CategoryNo", "@LanguageCode" }, new object[] { CategoryNo, LanguageCode }, "LeoMaster", true);
        }

        /// <summary>Adds (Mode 0) or updates (Mode 1) a horary question; gives the rows written.</summary>
        public static int SaveDataToHoraryMaster(int Mode, string Category, string Question, string House, string Planet, int CategoryNo, int LanguageCode)
        {
            string sql = Mode == 0
                ? "insert into HoraryMaster(Category,Question,House,Planet,CategoryNo,LanguageCode) values(@p1,@p2,@p3,@p4,@p5,@p6)"
                : "update HoraryMaster set House=@p3, Planet=@p4 where Category=@p1 and Question=@p2 and CategoryNo=@p5 and LanguageCode=@p6";
            return DBModule.GetExecuteNonQuery(sql, new string[] { "@p1", "@p2", "@p3", "@p4", "@p5", "@p6" }, new object[] { Category, Question, House, Planet, CategoryNo, LanguageCode }, "LeoMaster", true);
        }

        /// <summary>
        /// Works out the values of a prediction key for a year: the key's rows of the
        /// PredictionKeys table of LeoMaster, each value in Values under its number.
        /// </summary>
        public static void CalcPredictionKeysVars(string Key, int KeyInput, int Year, ref Hashtable Values, ref int ValueCount, ref byte PIndex)
        {
            DataTable dt = DBModule.GetDataTable("select Value from PredictionKeys where Key=@Key and KeyInput=@KeyInput", new[] { "@Key", "@KeyInput" }, new object[] { Key, KeyInput }, "LeoMaster", true);
            ValueCount = dt.Rows.Count;
            for (int i = 0; i < dt.Rows.Count; i++)
                Values[i] = dt.Rows[i][0];
            PIndex = (byte)(ValueCount > 0 ? ((Year % ValueCount) + 1) : 0);
        }

        /// <summary>For positions: the sign (1..12) of the degree of the planet KeyInput.</summary>
        /// <summary>The same with the positions as the dasha planets' numbers (LeoPrinting.FestivalTextAndPredictionQueries).</summary>
        public static void CalcPredictionKeysVars(string Key, int KeyInput, short[] Positions, double[] Degrees, ref byte PIndex)
        {
            CalcPredictionKeysVars(Key, KeyInput, Positions == null ? null : Array.ConvertAll(Positions, p => (double)p), Degrees, ref PIndex);
        }

        public static void CalcPredictionKeysVars(string Key, int KeyInput, double[] Positions, double[] Degrees, ref byte PIndex)
        {
            double[] d = Degrees ?? Positions;
            PIndex = (d != null && KeyInput >= 0 && KeyInput < d.Length) ? (byte)(Math.Floor(d[KeyInput] / 30.0) + 1) : (byte)0;
        }
    }

    /// <summary>
    /// Reads prediction texts from a table of the prediction database by up to nine keys: the
    /// row whose K1..K9 match, its Text column.
    /// </summary>
    public class PredictionReader
    {
        public string GetDBFieldValue(string TableName, ushort K1, ushort K2, ushort K3, ushort K4, ushort K5, ushort K6, ushort K7, ushort K8, ushort K9)
        {
            ushort[] k = { K1, K2, K3, K4, K5, K6, K7, K8, K9 };
            string[] names = new string[9];
            object[] values = new object[9];
            string where = string.Empty;
            for (int i = 0; i < 9; i++)
            {
                names[i] = "@k" + (i + 1);
                values[i] = (int)k[i];
                where += (i == 0 ? "" : " and ") + "K" + (i + 1) + "=@k" + (i + 1);
            }
            object o = DBModule.GetExecuteScalar("select Text from [" + TableName + "] where " + where, names, values, GlobalFunction.PredictionDBName, true);
            return (o == null || o == DBNull.Value) ? string.Empty : o.ToString();
        }

        internal string GetCloudSnakeString(string TableName, string ColumnName, int Index)
        {
            object o = DBModule.GetExecuteScalar("select [" + ColumnName + "] from [" + TableName + "] where Idx=@p1", new string[] { "@p1" }, new object[] { Index }, GlobalFunction.PredictionDBName, true);
            return (o == null || o == DBNull.Value) ? string.Empty : o.ToString();
        }

        internal string GetSamvatsarString(int Strength, string TableName, string ColumnName, int CouncilNo)
        {
            return GetDBFieldValue(TableName, (ushort)Strength, (ushort)CouncilNo, 0, 0, 0, 0, 0, 0, 0);
        }

        internal string GetSaptnadiPrediction(int Nadi, int Planet)
        {
            return GetDBFieldValue("Saptnadi", (ushort)Nadi, (ushort)Planet, 0, 0, 0, 0, 0, 0, 0);
        }

        internal string GetNakshatraData(int Chain)
        {
            return GetCloudSnakeString("NakshatraData", "Text", Chain);
        }

        internal string GetPlanetOnRasiPrediction(int Planet, int Rasi)
        {
            return GetDBFieldValue("PlanetOnRasi", (ushort)Planet, (ushort)Rasi, 0, 0, 0, 0, 0, 0, 0);
        }

        internal string GetPlanetOnNakshatraPrediction(int Planet, int Nakshatra)
        {
            return GetDBFieldValue("PlanetOnNakshatra", (ushort)Planet, (ushort)Nakshatra, 0, 0, 0, 0, 0, 0, 0);
        }
    }

    /// <summary>
    /// Loads the text of the language file (LanguageFileName, from the LanguageText table of
    /// LeoMaster) and the offsets of its entries, for Compression's character-table codes.
    /// </summary>
    public class LanguageTextLoader
    {
        private DataTable rows = new DataTable();

        public void LoadLanguageTextFile()
        {
            rows = DBModule.GetDataTable("select Text from LanguageText where Language=@Language order by Idx", new[] { "@Language" }, new object[] { GlobalFunction.LanguageFileName }, "LeoMaster", true);
        }

        /// <summary>MCharstring holds the entries one after another; Offset[i] is where entry i starts (1-based).</summary>
        public void BuildCharstringTableFile()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            ushort[] off = new ushort[rows.Rows.Count + 1];
            for (int i = 0; i < rows.Rows.Count; i++)
            {
                off[i] = (ushort)(sb.Length + 1);
                sb.Append(rows.Rows[i][0].ToString());
            }
            off[rows.Rows.Count] = (ushort)(sb.Length + 1);
            GlobalFunction.MCharstring = sb.ToString();
            GlobalFunction.Offset = off;
        }
    }
}

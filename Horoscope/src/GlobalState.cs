using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// The main program's shared state: the program-wide values that every screen reads and sets
    /// (user and sign-in state, language and package codes, chosen styles, the chart sets), and the
    /// small helpers that go with them. The members whose types live in
    /// files that are not yet in the build stand in the other GlobalState.*.cs pieces.
    /// </summary>
    public static partial class GlobalState
    {
        // ---- start, install and sign-in ----

        /// <summary>The command-line mode, as App.OnStartup leaves it (ad.aex of the first argument).</summary>
        public static string ReportMode;
        /// <summary>The program's folder, which holds DataBase, Horoscope and Programs.</summary>
        public static string InstallFolder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        public static string ExecutablePath;
        public static string StartupPath;
        public static string BirthPath;
        public static string InstallNote;
        public static long InstallTicks;
        public static long LaunchTicks;
        public static int[] LicenseCodes;
        public static string ServiceToken;
        public static string SelectedStyleName;
        /// <summary>"MixMode" (demo), "DualMode", or empty for the full program.</summary>
        public static string CalculationMode = string.Empty;
        public static string ChartFontName;
        public static string PackageType;
        public static DateTime SessionStartTime = DateTime.Now;
        public static string LastErrorText = string.Empty;

        /// <summary>Mobile number of the signed-in user (LoginDetail.MobileNo); empty when signed out.</summary>
        public static string CurrentUserName = string.Empty;
        /// <summary>Name of the signed-in user (LoginDetail.Name).</summary>
        public static string CurrentUserState = string.Empty;
        /// <summary>E-mail of the signed-in user (LoginDetail.EmailID).</summary>
        public static string CurrentUserCity = string.Empty;
        public static string StartPageName;
        /// <summary>LoginDetail.LoginStatus: 1 once signed in.</summary>
        public static int DatabasePort;
        /// <summary>LoginDetail.IsCloudSelected: 1 when the cloud data file is used, 0 the local one.</summary>
        public static int LoginAttempts;
        public static int neg;
        /// <summary>The current cloud data file, as the sign-in service names it.</summary>
        public static string ServerMessage = string.Empty;
        public static bool IsConnected;

        /// <summary>The cloud data server; a setting (SignInDatabaseServer) points it at a machine.</summary>
        public static string DatabaseServerAddress = ConfigurationManager.AppSettings["SignInDatabaseServer"] ?? "localhost";

        /// <summary>The cloud data connection, in the form that LoginScreen builds it.</summary>
        public static string DatabaseConnectionString
        {
            get { return "Network Library=DBMSSOCN;Data Source=" + DatabaseServerAddress + ";initial catalog=<DATABASE_NAME>;user id=<DB_USER>;password=<DB_PASSWORD>;"; }
        }

        /// <summary>Whether a network is up, as the sign-in and cloud screens test it before posting.</summary>
        public static bool IsInternetConnected()
        {
            try
            {
                return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>The fields of the install file, split at separator; empty when the file is missing.</summary>
        public static string[] ReadInstallFileFields(string path, char separator)
        {
            if (!File.Exists(path))
            {
                return new string[0];
            }
            return File.ReadAllText(path).Trim().Split(separator);
        }

        /// <summary>
        /// Reads the install file's serial number (field 4 of install.txt, as the start reads it) into
        /// InstallNote. The installed language and package codes keep their defaults: where the
        /// installed program records them is not in the sources.
        /// </summary>
        public static void LoadInstallCode()
        {
            string[] fields = ReadInstallFileFields(Path.Combine(InstallFolder, "install.txt"), '#');
            if (fields.Length > 4)
            {
                InstallNote = fields[4];
            }
        }

        /// <summary>Starts a program of the suite with its arguments.</summary>
        public static void LaunchFile(string fileName, string arguments, bool wait)
        {
            System.Diagnostics.Process p = System.Diagnostics.Process.Start(fileName, arguments);
            if (wait && p != null)
            {
                p.WaitForExit();
            }
        }

        // ---- language ----

        /// <summary>Language names by language code, as DBModule.GetLangDBName and the resource
        /// switches name them.</summary>
        private static readonly string[] LanguageNames = { "English", "Hindi", "Gujarati", "Marathi", "Tamil", "Telugu", "Thai", "Bengali", "Punjabi", "Nepali", "Oriya", "Spanish", "Malayalam" };

        /// <summary>The base name of the one language resource that the program ships (English).</summary>
        public const string ResourceBaseName = "Horoscope.English";
        private static ResourceManager resourceManager;

        /// <summary>Installed language codes, in the order the language lists show them.</summary>
        public static byte[] InstalledLanguageCodes = { 0, 1 };
        /// <summary>Installed language codes, as indexes into the LanguageStr list.</summary>
        public static byte[] InstalledLanguageNameIndexes = { 0, 1 };
        /// <summary>Installed package types (1-based indexes into DBPackageTypeNm).</summary>
        public static byte[] InstalledPackageTypes = { 1 };
        /// <summary>The current language code.</summary>
        public static byte LanguageIndex;
        /// <summary>The language name that fontmaster.schlang holds for the current tables.</summary>
        public static string TableLangName = "English";
        public static byte ActiveTabIndex;

        /// <summary>The separator of the items of one resource string.</summary>
        public static string SegmentSeparator = "|";

        /// <summary>
        /// The items of a resource string: the text split at SegmentSeparator. A null text (a key
        /// that the resource lacks) gives no items. resources is left as it is, or set to the
        /// current language's resources when null.
        /// </summary>
        public static string[] ExpandTemplateSegments(string text, ref ResourceManager resources)
        {
            if (resources == null)
            {
                resources = GetCurrentResourceManager();
            }
            if (text == null)
            {
                return new string[0];
            }
            return text.Split(new string[] { SegmentSeparator }, StringSplitOptions.None);
        }

        public static string[] SplitLines(string text, ref ResourceManager resources)
        {
            return ExpandTemplateSegments(text, ref resources);
        }

        public static string IntToLanguageName(int code)
        {
            return (code >= 0 && code < LanguageNames.Length) ? LanguageNames[code] : LanguageNames[0];
        }

        public static byte LanguageNameToCode(string name)
        {
            int i = Array.IndexOf(LanguageNames, (name ?? string.Empty).Trim());
            return (byte)(i < 0 ? 0 : i);
        }

        public static byte LanguageNameToInt(string name)
        {
            return LanguageNameToCode(name);
        }

        /// <summary>The resources of a language: the program ships the English resource, which stands
        /// for every language.</summary>
        public static ResourceManager GetLanguageResourceManager(string languageName)
        {
            if (resourceManager == null)
            {
                resourceManager = new ResourceManager(ResourceBaseName, typeof(GlobalState).Assembly);
            }
            return resourceManager;
        }

        public static ResourceManager GetResourceManager(int languageCode)
        {
            return GetLanguageResourceManager(IntToLanguageName(languageCode));
        }

        public static ResourceManager GetCurrentResourceManager()
        {
            return GetResourceManager(LanguageIndex);
        }

        /// <summary>Makes a language current and returns its resources.</summary>
        public static ResourceManager SetLanguageByIndex(int languageCode)
        {
            LanguageIndex = (byte)languageCode;
            TableLangName = IntToLanguageName(languageCode);
            return GetCurrentResourceManager();
        }

        /// <summary>Back to the first installed language.</summary>
        public static void ResetLanguage()
        {
            SetLanguageByIndex(InstalledLanguageCodes[0]);
        }

        /// <summary>Text shown in a language: the text as it is (the program's digits are the same in
        /// every language it ships).</summary>
        public static string AppendText(string text, int languageCode)
        {
            return text ?? string.Empty;
        }

        /// <summary>A number's text left-padded with zeros to width, shown in a language.</summary>
        public static string AppendTextWithPadding(string text, int width, int languageCode)
        {
            return AppendText((text ?? string.Empty).PadLeft(width, '0'), languageCode);
        }

        public static string AppendSegment(string text, int languageCode)
        {
            return AppendText(text, languageCode);
        }

        // ---- text of stored data ----

        public static string BytesToAsciiString(byte[] data)
        {
            StringBuilder sb = new StringBuilder(data.Length);
            foreach (byte b in data)
            {
                sb.Append((char)b);
            }
            return sb.ToString();
        }

        /// <summary>An "Encoded" value of the data tables.</summary>
        public static string DecodeBytesToString(byte[] data)
        {
            return DBModule.DecodeString(BytesToAsciiString(data));
        }

        /// <summary>An "Encoding+Compression" value of the data tables.</summary>
        public static string DecompressEnglishString(byte[] data)
        {
            return Compression.DecompressEngString(data);
        }

        // ---- display and printing choices ----

        public static string ChartStyleName;
        public static string FontSchemeName;
        public static string DisplayColorScheme;
        public static string DisplayColorSchemeAlt;
        public static string DisplayBorderName;
        public static string PrintBorderName;
        public static string PrintColorScheme;
        public static string PrintFontScheme;
        public static string PrintingStyleName;
        public static string EndPageName;
        public static string PageName;
        public static string ModelName;
        public static string PrinterName;
        public static string ExtraLabel;
        public static string nav = string.Empty;
        public static string NetworkShareHost;
        public static string SearchKeyword = string.Empty;
        public static int DefaultFontSize;
        public static byte MinDisplayFlag;
        public static byte MinPrintFlag;
        public static int BitFieldWidth;
        public static int ReportPageIndex;
        public static int ReportPageCount;
        public static int PageOffsetX;
        public static int OptionFlags;
        public static int RowCount;
        public static int ResearchGraphScaleMode;
        public static int PrintOption;
        public static int DisplayIndex;
        public static int FontMapperSourceFontIndex;
        public static int FontMapperDestFontIndex;
        public static int TranslatorSourceFontIndex;
        public static byte ActiveSetNo;
        /// <summary>Height of the ribbon.</summary>
        public static double MaxLineLength;
        public static double HouseCount;
        public static double RasiCount;
        public static double PlanetCount;
        public static double NakshatraCount;
        public static bool ShowHouseDegrees;
        public static bool ShowChartDegrees;
        public static bool IsEditMode;
        public static bool IsCalcRunning;
        public static bool CompactMode;
        public static bool ShowGrid;
        public static bool ShowLegend;
        public static bool UseSiderealZodiac;
        public static string[] AyanamsaNames = new string[0];
        public static string[] MuhuratNativeNames = new string[0];
        public static string[] OutputFieldNames = new string[0];
        /// <summary>The keys under which ConfigRecord.Serialize/Parse store its 12 fields (indices 0..11 in
        /// their order there); named after the fields, since the sources hold no other names.</summary>
        public static string[] PrintTemplateNames = { "Title", "Artist", "Album", "Genre", "Comment", "Tags", "Url", "Source", "Target", "Owner", "Region", "Label" };
        public static string[] PlanetTypeNames = new string[0];
        public static List<string> PrintableChartNames = new List<string>();
        /// <summary>Days of each month, by month number (index 0 unused); February is set for the year.</summary>
        public static int[] DaysInMonth = { 0, 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
        /// <summary>The default picture (a blank placeholder image) shown where a record has none.</summary>
        public static byte[] DefaultPhoto = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

        /// <summary>Dash pattern of a stored line style: Solid, Dash, Dot or DashDot.</summary>
        public static DoubleCollection GetDashArray(string style)
        {
            switch (style)
            {
                case "Dash":
                    return new DoubleCollection(new double[] { 4, 3 });
                case "Dot":
                    return new DoubleCollection(new double[] { 1, 2 });
                case "DashDot":
                    return new DoubleCollection(new double[] { 4, 2, 1, 2 });
                default:
                    return new DoubleCollection();
            }
        }

        /// <summary>The first column of the first row of a LeoMaster query, or empty.</summary>
        public static string GetFirstDataValue(string sql)
        {
            object o = DBModule.GetExecuteScalar(sql, "LeoMaster", true);
            return (o == null || o == DBNull.Value) ? string.Empty : o.ToString();
        }

        // ---- the report texts of the muhurta and search screens ----

        public static string LastSqlText;
        public static string ChartTitleText;
        public static string ChartNameText;
        public static string ChartTypeText;
        public static string ChartSizeText;
        public static string ChartColorText;
        public static string ChartDetailText;
        public static string ChartLabelText;
        public static string ChartStyleText;
        public static string DefaultTimeText;
        public static string ChartSourceText;
        public static string ChartNoteText;
        private static string muhurtaString = string.Empty;

        public static string GetMuhurtaString()
        {
            return muhurtaString;
        }

        public static void SaveMuhurtaString(string text)
        {
            muhurtaString = text ?? string.Empty;
        }

        // ---- default place and the astrology option defaults ----

        public static string CountryName;
        public static string CountryCode;
        public static string StateName;
        public static string StateCode;
        public static string CityName;
        public static string DistrictName;
        public static string TCorDescription;
        public static LatLongType BirthLatitude;
        public static LatLongType BirthLongitude;
        public static LatLongType BirthZone;
        /// <summary>Direction indexes (DirectionLabels) of the latitude, longitude and zone shown.</summary>
        public static byte LatitudeDirection;
        public static byte LongitudeDirection;
        public static byte ZoneDirection;
        public static byte LatitudeDirectionIndex;
        public static byte LongitudeDirectionIndex;
        public static byte ZoneDirectionIndex;

        public static bool DisplayFlagSet;
        public static char AyanamsaCode = 'L';
        public static byte AyanamsaIndex;
        public static bool ShowAshtakVarga;
        public static bool ShowRahu;
        public static bool ShowUNP;
        public static byte ChartStyleIndex;
        public static byte PaddhatiType;
        public static byte MatchingStyleIndex;
        public static byte VarshphalMethodIndex;
        public static byte AstPlanetOrder;
        public static byte AstRasiOrder;
        public static byte AstHouseOrder;
        public static byte CalendarModeIndex;
        public static byte CombustionModeIndex;
        public static byte AshtottariModeIndex;

        /// <summary>Index of a direction letter in DirectionLabels (N, S, E, W).</summary>
        public static byte DirectionCharToByte(char direction)
        {
            return GlobalFunction.DirectionLbl(direction);
        }

        // ---- chart sets ----

        /// <summary>The set that SelectSet chose.</summary>
        public static SetClass CurrentSet;
        /// <summary>Chart sets by set number (SetClass).</summary>
        public static Hashtable SetCharts = new Hashtable();
        /// <summary>Copies of the sets' inputs by set number (SetClass).</summary>
        public static Hashtable SetObjects = new Hashtable();
        /// <summary>Birth details text of each set by set number, as BirthDetails writes it.</summary>
        public static Hashtable SetDetails = new Hashtable();
        public static Hashtable SetBuffers = new Hashtable();
        /// <summary>The chart-set list that the set menus show, one entry a set in SetDetails.</summary>
        public static List<LabelPair> SetEntries = new List<LabelPair>();
        public static ArrayList SetNames = new ArrayList();
        public static ArrayList SetGroups = new ArrayList();

        public static void SelectSet(int setNo)
        {
            CurrentSet = (SetClass)SetCharts[setNo];
        }

        public static void InitializeSets()
        {
            SetCharts.Clear();
            SetObjects.Clear();
            SetDetails.Clear();
            SetBuffers.Clear();
            SetEntries.Clear();
            SetNames.Clear();
            SetGroups.Clear();
            CurrentSet = null;
        }

        /// <summary>
        /// Rebuilds SetEntries from SetDetails (keys 1..Count), as the main window lists the sets:
        /// label the set number, caption name, sex (F for 1, else M), date, time, city and the
        /// country named by its code.
        /// </summary>
        public static void BuildSetList()
        {
            CityDB.Country countries = new CityDB.Country(15026574);
            SetEntries.Clear();
            for (int i = 0; i < SetDetails.Count; i++)
            {
                string[] f = SetDetails[i + 1].ToString().Split(',');
                LabelPair entry = new LabelPair();
                entry.SetLabel((i + 1).ToString());
                entry.SetCaption(f[0] + "," + (Convert.ToInt32(f[1]) == 1 ? "F" : "M") + "," + f[2] + "," + f[3] + "," + f[4] + "," + countries.GetCountryOnCountryCode(f[7]));
                SetEntries.Add(entry);
            }
        }

        /// <summary>
        /// Builds CurrentSet from the birth details text of a set (Name, Sex, date, time, city,
        /// state, district, country code, latitude, longitude, zone, time correction, then group id
        /// and group name$path, then after "#$#" the Varshphal place in the same order) and keeps it
        /// in SetCharts under the same number.
        /// </summary>
        public static void LoadSetFromDetails(int setNo)
        {
            string text = Convert.ToString(SetDetails[setNo]);
            string[] parts = text.Split(new string[] { "#$#" }, StringSplitOptions.None);
            string[] f = parts[0].Split(',');
            SetClass set = new SetClass();
            set.Name = f[0];
            set.Sex = Convert.ToByte(f[1]);
            set.DOB.StrToDtType(f[2]);
            set.TOB.StrToTmType(f[3]);
            set.City = f[4];
            set.State = f[5];
            set.District = f[6];
            set.CountryCode = f[7];
            set.Latitude.StrToLatLongType(f[8]);
            set.Longitude.StrToLatLongType(f[9]);
            set.Zone.StrToLatLongType(f[10]);
            set.TCorString = f[11];
            if (f.Length > 13)
            {
                set.GroupId = Convert.ToInt32(f[12]);
                string[] group = f[13].Split('$');
                set.GroupName = group[0];
                set.GroupPathArray = group.Length > 1 ? group[1] : string.Empty;
            }
            if (parts.Length > 1)
            {
                string[] v = parts[1].Split(',');
                set.VarshCity = v[0];
                set.VarshState = v[1];
                set.VarshDistrict = v[2];
                set.VarshCountryCode = v[3];
                set.VarshLatitude.StrToLatLongType(v[4]);
                set.VarshLongitude.StrToLatLongType(v[5]);
                set.VarshZone.StrToLatLongType(v[6]);
                set.VarshTCorString = v[7];
            }
            else
            {
                set.CopyLocalCityToVarshCity();
            }
            SetCharts[setNo] = set;
            CurrentSet = set;
        }

        // ---- tables that the chart and print screens fill ----

        public static DataTable ChartDesignTable = new DataTable();
        public static DataTable ChalitDesignTable = new DataTable();
        public static DataTable CuspDesignTable = new DataTable();
        public static DataTable SingleChartDesignTable = new DataTable();
        public static DataTable ShortDesignTable = new DataTable();
        public static DataTable DesignLookupTable = new DataTable();
        public static DataTable BorderDesignTable = new DataTable();
        public static DataTable ChartPopulationTable = new DataTable();
        public static DataTable ChalitPopTable = new DataTable();
        public static DataTable CuspPopTable = new DataTable();
        public static DataTable SingleChartPopulationTable = new DataTable();
        public static DataTable ShortPopTable = new DataTable();
        public static DataTable DesignLookupPopTable = new DataTable();
        public static DataTable HouseChartPopTable = new DataTable();
        public static DataTable PrintingStyleTable = new DataTable();

        /// <summary>A query of a database by name whose values are parameters (@p1, @p2, ... in order).</summary>
        internal static DataTable Query(string dataBaseName, string sql, params object[] values)
        {
            string[] names = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                names[i] = "@p" + (i + 1);
            }
            return DBModule.GetDataTable(sql, names, values, dataBaseName, true);
        }
    }
}

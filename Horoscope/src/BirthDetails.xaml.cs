/*
 * Code-behind for a birth-details screen. It keeps a person's chart inputs and screen state in
 * fields, and lets the user browse and save records in a SQL Server table, UsersData. A group is
 * tracked three ways that must stay in step. DirNo (mirrored in selectedGroupId and
 * ActiveSet.GroupId) is the current group number, groupPath is the comma-separated chain of group
 * numbers, and groupName is the matching backslash path shown in PathTextBox. Listing queries fill
 * nameComboBox with every entry of the group and DirectoryCombo with the backslash-prefixed
 * subgroups; picking a subgroup descends one level and the up action trims both chains.
 * SaveData_InCloud flattens ActiveSet into one comma-separated detail line.
 */
using DallaRa;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Management;
using System.Resources;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for BirthDetails.xaml
    /// </summary>
    public sealed partial class BirthDetails : UserControl
    {
        /// <summary>Loads BirthDetails.xaml (its named elements and handlers).</summary>
        public BirthDetails()
        {
            InitializeComponent();
        }

        public static int preActiveSetRefNo = 1;
        public static int DefaultLevel = 1;

        private bool canContinue;
        private int freeLimit;
        private CalculationHelpers locationStore;
        internal bool IsYearChangeHandled;
        internal bool IsYearWatching;
        private LatLongType latitude;
        private LatLongType longitude;
        private LatLongType zone;
        private DtType currentDate;
        /// <summary>
        /// Static, so this and the other static fields below are shared by every BirthDetails
        /// instance rather than held per screen.
        /// </summary>
        private static TmType birthTime;
        private static TmType displayTime;
        private int calendarStep;
        private int lastField;
        private int previousField;
        private bool calendarTypeReady;
        private bool isDstEnabled;
        private bool isSouthern;
        private bool isWestern;
        private bool indianCalendarEnabled;
        private static double sunLongitude;
        private static double moonLongitude;
        private static double ascendantDegree;
        private static int calendarType;
        private static int indianMonth;
        private static int tithiNumber;
        private static int sakaYear;
        private static int marsSignIndex;
        private static int jupiterSignIndex;
        private static int monthDays;
        private static int mahAdhikIndex;
        private static int leapMonthIndex;
        private static int adjustStep;
        internal bool isBce;
        internal bool IsUpdatingDay;
        internal bool IsUpdatingMonth;
        internal bool isCityLoaded;
        private string countryText;
        private string dateTimeText;
        private string cityText;
        private int cycleYear;
        private int minuteValue;
        private int nationalYear;
        private int nakshatraIndex;
        private double latitudeDegrees;
        private double longitudeDegrees;
        private string defaultYearText;
        private int latitudeMinutes;
        private int displayYear;
        private int tithiAdhikCode;
        private string moonTimeText;
        public static DataTable GeoDataTable;
        private byte entryNo;
        private Astronomy astronomy;
        public SetClass ActiveSet;
        private CityDB.Country CountryRecords;
        private CityDB.StateCode StateLookup;
        private CityDB.GlobalCityVar CityData;
        internal bool IsLoadingRecord;
        private string[] signNames;
        private string[] lunarMonthNames;
        private string[] houseNames;
        private string[] aspectNames;
        private string[] adhikMonthNames;
        private string[] modalityNames;
        private string[] calendarLabels;
        private string[] dateOptionNames;
        private string[] eraLabels;
        private string[] colorNames;
        private string[] adhikLabels;
        private string[] metalNames;
        private string[] sexLabels;
        private string[] meridiemLabels;
        private string savedFileName;
        private string pathCache;
        private string dateSeparator;
        private byte displayMode;
        private int zoomLevel;
        private int chartSize;
        private byte colorScheme;
        private ResourceManager resourceManager;
        private ThemePalette theme;
        private Hashtable cachedEntries;
        public string BirthPlace;
        public string SelectedCountryCode;
        public string BirthState;
        public string TimeCorrectionCode;
        public string PersonName;
        public string PersonEmail;
        public string PersonPhone;
        public string Notes;
        public string Gender;
        public string ChartTitle;
        private byte chartType;
        private double timeCorrectionValue;
        internal int selectedGroupId;
        internal int selectedSubGroupId;
        private bool isEditMode;
        private bool isGroupChanged;
        private ArrayList directoryEntries;
        /// <summary>
        /// Comma-separated chain of group numbers, one per level, ending with the current DirNo.
        /// Descending appends ",DirNo" and going up removes the last segment, so it must keep one
        /// segment per backslash segment of groupName.
        /// </summary>
        private string groupPath;
        /// <summary>
        /// Backslash path of group names shown in PathTextBox. Each descent appends a subgroup name
        /// that itself begins with a backslash, so the segments line up with those of groupPath.
        /// </summary>
        private string groupName;
        private string rootGroupName;
        public int DirNo;
        /// <summary>
        /// Reused list bound to nameComboBox; the listing methods clear and refill this same
        /// instance.
        /// </summary>
        private ArrayList subDirNames;
        private bool isFirstLoad;
        public string DataFileName;
        public string CountryName;
        public string DetailLine2;
        public string DetailThree;
        public string DetailFour;
        public string DetailFive;
        public string DetailSix;
        public string DetailLine7;
        public string DetailEight;
        public string DetailNine;
        private byte[] imageBytes;
        /// <summary>
        /// Comma-separated detail line built by SaveData_InCloud; it is reset to empty whenever a
        /// subgroup is entered.
        /// </summary>
        private string subDirDetail;
        private bool IsCountryLoading;
        private bool isCityLoading;
        private DataTable subDirTable;
        private bool isDirty;
        private string dataFolder;
        private string dataFilePath;
        private bool isSaved;
        private bool PhotoChanged;
        private Dictionary<string, string> ResearchData;
        private byte[] imageBuffer;
        private string imagePath;
        private DataTable cityTable;
        private bool isConnected;
        public TextBox activeTextBox;
        private bool isAutoUpdate;
        private TmType GhatiTime;
        private TmType enteredTime;
        internal DtType enteredDate;
        private short editField;
        public bool IsHosted;
        private byte printMode;
        private int ellipseCount;
        private sbyte signDirection;
        private bool isPrinting;
        private bool isDragging;
        private int pageIndex;
        private OpenFileDialog openDialog;
        private SaveFileDialog saveDialog;
        private PrintDialog printDialog;
        private ChartStyle imageEditor = new ChartStyle();
        private ChartStyle chartStyle;
        private int columnIndex;
        private int rowIndex;
        private double startX;
        private double startY;
        private double strokeWidth;
        private double scaleFactor;
        private System.Windows.Shapes.Path chartPath;
        private bool isDrawing;
        private bool isPanning;
        /// <summary>
        /// Indexed by the GlobalState direction indices when a coordinate is written out, so each
        /// stored index must be a valid position in this array.
        /// </summary>
        private string[] DirectionLabels;
        public bool IsLoadingDetails;
        private int meridiemIndex;
        private bool isMenuOpen;
        private ContextMenu gridContextMenu;
        private DataTable savedDataTable;
        private DateTime birthDateTime;
        private DateTime fromDate;
        private DateTime toDate;
        private byte filterMode;
        private bool isCellSelected;
        private DataGridCellInfo lastSelectedCell;
        /// <summary>
        /// The shared data that the pieces read as ChartData: the members that GlobalState holds
        /// are handed through, the rest only BirthDetails reads.
        /// </summary>
        private static class ChartData
        {
            /// <summary>
            /// These members return refs, so reading or assigning through ChartData reads or writes
            /// the GlobalState field itself, not a copy.
            /// </summary>
            public static ref ConfigRecord IdGenerator => ref GlobalState.IdGenerator;
            public static ref byte LatitudeDirectionIndex => ref GlobalState.LatitudeDirectionIndex;
            public static ref byte LongitudeDirectionIndex => ref GlobalState.LongitudeDirectionIndex;
            public static ref byte ZoneDirectionIndex => ref GlobalState.ZoneDirectionIndex;
            public static string[] SplitLines(string text, ref System.Resources.ResourceManager resources) => GlobalState.SplitLines(text, ref resources);
            public static ref byte[] DefaultPhoto => ref GlobalState.DefaultPhoto;
            /// <summary>
            /// Unlike the other members this dictionary is held by ChartData itself and is not
            /// forwarded to GlobalState.
            /// </summary>
            public static System.Collections.Generic.Dictionary<int, string> DefaultInfoDictionary = new System.Collections.Generic.Dictionary<int, string>();
            /// <summary>
            /// Refers to GlobalState.LoginAttempts; OnChangeDirPath treats any nonzero value as
            /// cloud mode and lists the group from the database instead of locally.
            /// </summary>
            public static ref int CloudMode => ref GlobalState.LoginAttempts;
            public static bool LoadDefaultInfo;
        }
        // Fields that the pieces use and that no piece declares.
        internal bool aaba;
        internal string aabl;
        internal string aabo;
        internal string aabr;
        internal byte[] loadedPhotoBytes;
        internal bool researchUpdatePending;
        internal string aace;
        internal TextBox aach;
        internal int aaco;
        internal bool suppressCalendarSelection;
        internal bool suppressBoxTextChanged;
        internal int aact;
        internal ContextMenu pathContextMenu;
        internal System.DateTime filterEndDate;
        internal System.DateTime recordDate;
        internal int am_pm;
        internal byte[] BufferImgSaved;
        internal bool callDatePicker;
        internal string DetailLine3;
        internal string DetailLine6;
        internal string DetailLine9;
        internal string DispSubDirNamePath;
        internal bool isSaveMessageShown;
        internal bool isValidInput;
        internal bool m_fromSetControlScreen;
        internal byte[] originalImageBytes;
        internal string queryText;
        internal DallaRa.DtType calendarDate;
        internal DallaRa.DtType m_DOBT;
        internal DallaRa.TmType m_TOBTA;
        internal DallaRa.TmType clockBoxTime;
        internal TextBox CalendarTextBox;
        internal DataTable m_DateTable;
        internal byte[] savedImageBuffer;
        private bool displayCancelFlag;
        private bool displayPrintFlag;

        // Members that other screens call on BirthDetails.
        /// <summary>Set by the print screen that hosts this one.</summary>
        public void SetDisplayCancelFlag(bool flag) { displayCancelFlag = flag; }
        public void SetDisplayPrintFlag(bool flag) { displayPrintFlag = flag; }

        /// <summary>
        /// A finder window (name search, group manager, tree, birthday finder) has put the chosen
        /// record's name and group in GlobalFunction.ActiveSet: list that group and show the record.
        /// </summary>
        public void OnChangeName()
        {
            // The group is listed first, so the name set below can be found among the newly bound
            // nameComboBox items.
            OnChangeDirPath();
            nameTextBox.Text = GlobalFunction.ActiveSet.Name;
            // IsLoadingRecord is held true only while SelectedItem is set and cleared straight
            // after; the record is then shown explicitly by DisplayInfoDetails.
            IsLoadingRecord = true;
            nameComboBox.SelectedItem = nameTextBox.Text;
            IsLoadingRecord = false;
            DisplayInfoDetails();
        }

        /// <summary>
        /// A set picked from the PathTextBox menu that fillbirthdata builds (Tag = the set's number):
        /// that set is loaded into ActiveSet and shown, as SetScreenForOnlineData loads entryNo.
        /// </summary>
        private void birthItemnew_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Convert.ToByte throws if the Tag holds a value outside 0 to 255, so set numbers must
            // fit in a byte.
            entryNo = Convert.ToByte(((MenuItem)sender).Tag);
            ActiveSet = new SetClass();
            GlobalState.SelectSet(entryNo);
            // A fresh SetClass receives the selected set's inputs, so no values from the record
            // shown before carry over.
            ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
            SetControlsFromActiveSetVarsOnLoad();
        }

        /// <summary>
        /// After the photo is deleted the photo to save is the default one again (the next lines of
        /// btnDelete_Click show GlobalState.DefaultPhoto; the save compares imageBuffer with it).
        /// </summary>
        private void PaintImage()
        {
            // Clone gives imageBuffer its own array, so later edits to the buffer cannot change
            // the shared default photo.
            imageBuffer = (byte[])GlobalState.DefaultPhoto.Clone();
        }

        /// <summary>The city list of the chosen country (cmbCity_GotFocus, while no state is listed).</summary>
        private void LoadCity() => FillCityOnCountryCode();

        /// <summary>A finder window has chosen a group (GlobalFunction.ActiveSet): list it.</summary>
        public void OnChangeDirPath()
        {
            SetClass chosen = GlobalFunction.ActiveSet;
            // The group number, name and path are copied both into ActiveSet and into the screen's
            // own fields, so later descents and the up action start from the chosen group.
            ActiveSet.GroupId = chosen.GroupId;
            ActiveSet.GroupName = chosen.GroupName;
            ActiveSet.GroupPathArray = chosen.GroupPathArray;
            // DirNo and selectedGroupId are set to the same number here, as every other group
            // change below also does.
            DirNo = chosen.GroupId;
            selectedGroupId = DirNo;
            groupName = chosen.GroupName;
            groupPath = chosen.GroupPathArray;
            PathTextBox.Text = groupName;
            if (ChartData.CloudMode != 0)
                FileReadOnDirNo_OnCloud();
            else
                FileReadOnDirNo();
        }

        private void SetScreenForOnlineData()
        {
            ActiveSet = new SetClass();
            GlobalState.SelectSet(entryNo);
            ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
            // A set without a group name gets two backslashes plus GlobalState.ServerMessage, the
            // same two-backslash root form that FileRead_OnCloud gives rootGroupName.
            if (ActiveSet.GroupName == "")
            {
                ActiveSet.GroupName = "\\\\" + GlobalState.ServerMessage;
            }
            
            // Controls are filled before the name selection below, so nameTextBox.Text already
            // holds the loaded set's name when it is matched against the listed items.
            SetControlsFromActiveSetVarsOnLoad();

            // The group is taken from the loaded set, so the listing that follows shows that set's
            // group.
            DirNo = ActiveSet.GroupId;
            FileReadOnDirNo_OnCloud();
            IsLoadingRecord = true;
            nameComboBox.SelectedItem = nameTextBox.Text;
            IsLoadingRecord = false;
        }


        /// <summary>
        /// Lists the root group of a data source. It records the source name in DataFileName, lists
        /// the entries of the current DirNo and sets rootGroupName, so it must run before the
        /// trimming in OnClickUp_ForCloud can use them.
        /// </summary>
        private void FileRead_OnCloud(string sharingPathOrUserMobile)
        {
            try
            {
                DataFileName = sharingPathOrUserMobile;
                subDirNames.Clear();
                ArrayList subDirName = new ArrayList();
                string cmdStr = "Select SubDirName from UsersData where UserMobile=@UserMobile and DirNo=@DirNo order by SubDirName";

                SqlConnection cdxx = new SqlConnection(GlobalState.DatabaseConnectionString);
                SqlDataAdapter sdax = new SqlDataAdapter(cmdStr, GlobalState.DatabaseConnectionString);
                // A null current user name is sent as an empty string, so the query still runs and
                // matches only rows whose UserMobile is empty.
                sdax.SelectCommand.Parameters.AddWithValue("@UserMobile", GlobalState.CurrentUserName ?? "");
                sdax.SelectCommand.Parameters.AddWithValue("@DirNo", DirNo);
                DataTable dtx = new DataTable();
                sdax.Fill(dtx);
                for(int i = 0; i < dtx.Rows.Count; i++)
                {
                    // Every entry name goes into the name list. Those starting with a backslash
                    // are subgroups and are also collected for DirectoryCombo, so a subgroup
                    // appears in both lists.
                    subDirNames.Add(dtx.Rows[i]["SubDirName"]);
                    if (dtx.Rows[i]["SubDirName"].ToString().StartsWith(@"\"))
                    {
                        subDirName.Add(dtx.Rows[i]["SubDirName"]);
                    }                    
                }

                // Both lists are sorted again on the client with the default string comparer, so
                // the shown order can differ from the SQL ORDER BY.
                subDirNames.Sort();
                subDirName.Sort();
                IsLoadingRecord = true;
                // ItemsSource is cleared before being set again, because subDirNames is the same
                // instance each time and assigning an unchanged reference would not make the combo
                // box rebuild its items.
                nameComboBox.ItemsSource = null;
                nameComboBox.ItemsSource = subDirNames;
                DirectoryCombo.ItemsSource = null;
                DirectoryCombo.ItemsSource = subDirName;
                IsLoadingRecord = false;

                // rootGroupName is the two-backslash root path of the source, for example "Family"
                // gives \\Family.
                rootGroupName = @"\\" + DataFileName;
                isFirstLoad = false;
            }
            catch (Exception exp)
            {
                // Any failure is shown in a message box tagged with the routine name. Because
                // subDirNames was cleared before the query, the name list can be left empty.
                MessageBox.Show(exp.Message + " FileRead()");
            }
        }

        /// <summary>
        /// Relists the entries of the current DirNo exactly as FileRead_OnCloud does, but leaves
        /// DataFileName, rootGroupName and isFirstLoad untouched. It is the call used after every
        /// change of group.
        /// </summary>
        private void FileReadOnDirNo_OnCloud()
        {
            try
            {
                subDirNames.Clear();
                ArrayList subDirName = new ArrayList();
                string cmdStr = "Select DirNo,SubDirName from UsersData where UserMobile=@UserMobile and DirNo=@DirNo order by SubDirName";

                SqlConnection cdxx = new SqlConnection(GlobalState.DatabaseConnectionString);
                SqlDataAdapter sdax = new SqlDataAdapter(cmdStr, GlobalState.DatabaseConnectionString);
                sdax.SelectCommand.Parameters.AddWithValue("@UserMobile", GlobalState.CurrentUserName ?? "");
                sdax.SelectCommand.Parameters.AddWithValue("@DirNo", DirNo);
                DataTable dtx = new DataTable();
                sdax.Fill(dtx);                
                for (int i = 0; i < dtx.Rows.Count; i++)
                {
                    subDirNames.Add(dtx.Rows[i]["SubDirName"]);
                    if (dtx.Rows[i]["SubDirName"].ToString().StartsWith(@"\"))
                    {
                        subDirName.Add(dtx.Rows[i]["SubDirName"]);
                    }
                }
                subDirNames.Sort();
                subDirName.Sort();
                IsLoadingRecord = true;
                nameComboBox.ItemsSource = null;
                nameComboBox.ItemsSource = subDirNames;
                DirectoryCombo.ItemsSource = null;
                DirectoryCombo.ItemsSource = subDirName;
                IsLoadingRecord = false;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message + " FileReadOnDirNo()");
            }
        }

        private void OnSelectName_Cloud()
        {
            // Throws if nothing is selected, so it needs a selected item in nameComboBox.
            string selectedName = nameComboBox.SelectedItem.ToString();

            // A name starting with a backslash is a subgroup and is entered; any other name is a
            // record and is shown.
            if (selectedName.StartsWith(@"\"))
            {
                string cmdStr = "Select SubDirNo from UsersData where UserMobile=@UserMobile and DirNo=@DirNo and SubDirName like @SubDirName";
                SqlConnection cdxx = new SqlConnection(GlobalState.DatabaseConnectionString);
                cdxx.Open();
                SqlCommand sdax = new SqlCommand();
                sdax.Connection = cdxx;
                sdax.CommandType = CommandType.Text;
                sdax.CommandText = cmdStr;
                sdax.Parameters.AddWithValue("@UserMobile", GlobalState.CurrentUserName ?? "");
                sdax.Parameters.AddWithValue("@DirNo", DirNo);
                sdax.Parameters.AddWithValue("@SubDirName", selectedName);
                // The subgroup's own number, read from the SubDirNo column, becomes the new
                // current group. ExecuteScalar returns only the first row's value if several names
                // match.
                DirNo = Convert.ToInt32(sdax.ExecuteScalar().ToString());
                cdxx.Close();
                selectedGroupId = DirNo;
                ActiveSet.GroupId = selectedGroupId;
                FileReadOnDirNo_OnCloud();

                subDirDetail = "";
                // Both chains grow together. For example, with groupName \\Family and groupPath 0,
                // entering \Kids numbered 17 gives \\Family\Kids and 0,17.
                groupName += selectedName;
                PathTextBox.Text = groupName;
                PathTextBox.CaretIndex = PathTextBox.Text.Length;
                PathTextBox.ScrollToEnd();
                PathTextBox.Focus();
                PathTextBox.SelectionStart = PathTextBox.Text.Length;

                groupPath = groupPath + "," + DirNo;
                ActiveSet.GroupPathArray = groupPath;
                ActiveSet.GroupName = groupName;
            }
            else
            {
                nameTextBox.Text = selectedName;
                nameTextBox.CaretIndex = nameTextBox.Text.Length;
                nameTextBox.ScrollToEnd();
                nameTextBox.Focus();
                nameTextBox.SelectionStart = nameTextBox.Text.Length;

                // The record's details are loaded for the name now in nameTextBox, within the
                // current DirNo.
                DisplayInfoDetails();
            }
            // Runs for both subgroups and records, after the group or record change above.
            ActiveSet.CopyLocalCityToVarshCity();
        }



        /// <summary>
        /// Returns the detail line (SubDirDetail), Buffer and BufferImg columns for the entry
        /// selected in nameComboBox within the current group. It needs a selected item and yields
        /// an empty table when nothing matches.
        /// </summary>
        private System.Data.DataTable DisplayInfo_ForCloud()
        {
            string str = "Select SubDirDetail,Buffer,BufferImg from UsersData where UserMobile=@UserMobile and DirNo=@DirNo and SubDirName like @SubDirName";

            SqlConnection cdxx = new SqlConnection(GlobalState.DatabaseConnectionString);
            SqlDataAdapter sdax = new SqlDataAdapter(str, GlobalState.DatabaseConnectionString);
            sdax.SelectCommand.Parameters.AddWithValue("@UserMobile", GlobalState.CurrentUserName ?? "");
            sdax.SelectCommand.Parameters.AddWithValue("@DirNo", DirNo);
            sdax.SelectCommand.Parameters.AddWithValue("@SubDirName", nameComboBox.SelectedItem.ToString());
            DataTable dtx = new DataTable();
            sdax.Fill(dtx);
            return dtx;
        }


        /// <summary>
        /// Enters a subgroup picked in DirectoryCombo by the same steps as the subgroup branch of
        /// OnSelectName_Cloud. A picked item that does not start with a backslash changes nothing.
        /// </summary>
        private void OnClickGroup_ForCloud()
        {
            string subDirName = DirectoryCombo.SelectedItem.ToString();
            if (subDirName.StartsWith(@"\"))
            {
                string str = "Select SubDirNo from UsersData where UserMobile=@UserMobile and DirNo=@DirNo and SubDirName like @SubDirName";

                SqlConnection cdxx = new SqlConnection(GlobalState.DatabaseConnectionString);
                cdxx.Open();
                SqlCommand sdax = new SqlCommand();
                sdax.Connection = cdxx;
                sdax.CommandType = CommandType.Text;
                sdax.CommandText = str;
                sdax.Parameters.AddWithValue("@UserMobile", GlobalState.CurrentUserName ?? "");
                sdax.Parameters.AddWithValue("@DirNo", DirNo);
                sdax.Parameters.AddWithValue("@SubDirName", subDirName);
                DirNo = Convert.ToInt32(sdax.ExecuteScalar().ToString());
                cdxx.Close();
                selectedGroupId = DirNo;
                ActiveSet.GroupId = selectedGroupId;
                FileReadOnDirNo_OnCloud();

                subDirDetail = "";
                groupName += subDirName;
                PathTextBox.Text = groupName;
                PathTextBox.CaretIndex = PathTextBox.Text.Length;
                PathTextBox.ScrollToEnd();
                PathTextBox.Focus();
                PathTextBox.SelectionStart = PathTextBox.Text.Length;

                groupPath = groupPath + "," + DirNo;
                ActiveSet.GroupPathArray = groupPath;
                ActiveSet.GroupName = groupName;
            }
        }

        /// <summary>
        /// Moves one level up by dropping the last segment of both groupName and groupPath; at
        /// DirNo 0 nothing happens.
        /// </summary>
        private void OnClickUp_ForCloud()
        {
            int x = nameComboBox.Items.Count;

            if (DirNo > 0)
            {
                // With no data source name recorded, it is taken from the second backslash segment
                // of the path text. For example \\Family\Kids becomes \Family\Kids after
                // Substring(1), splits into "", "Family", "Kids", and gives Family; that root is
                // then listed before trimming.
                if (DataFileName == "")
                {
                    DataFileName = PathTextBox.Text.Substring(1).Split(new Char[] { '\\' })[1];
                    FileRead_OnCloud(DataFileName);
                    // After FileRead_OnCloud the current group is restored from ActiveSet.GroupId
                    // and listed again.
                    DirNo = ActiveSet.GroupId;
                    FileReadOnDirNo_OnCloud();
                }

                // Example: groupName \\Family\Kids\Small and groupPath 0,17,23 become
                // \\Family\Kids and 0,17, and DirNo becomes 17, the new last number.
                groupName = groupName.Substring(0, groupName.LastIndexOf(@"\"));
                groupPath = groupPath.Substring(0, groupPath.LastIndexOf(","));
                string[] temp = groupPath.Split(new Char[] { ',' });
                DirNo = Convert.ToInt32(temp[temp.Length - 1]);
                selectedGroupId = DirNo;
                ActiveSet.GroupId = selectedGroupId;
                FileReadOnDirNo_OnCloud();
                PathTextBox.Text = groupName;
                PathTextBox.CaretIndex = PathTextBox.Text.Length;
                PathTextBox.ScrollToEnd();
                PathTextBox.Focus();
                PathTextBox.SelectionStart = PathTextBox.Text.Length;

                ActiveSet.GroupPathArray = groupPath;
                // The group name is taken from the text box just set, so ActiveSet matches what is
                // shown.
                ActiveSet.GroupName = PathTextBox.Text;
            }
        }


        private void SaveData_InCloud()
        {
            string str = "";

            // Nothing is built or saved while the name box is empty.
            if (nameTextBox.Text != "")
            {
                StringBuilder sb = new StringBuilder();

                // Field order of the saved line is sex, date, time, country code, state code,
                // city, latitude, longitude, zone and time correction, each followed by a comma,
                // so the line ends with a comma.
                sb.Append(ActiveSet.Sex.ToString() + ",");

                if (ActiveSet.BCFlag)
                {
                    // For a BCE set the year written out is one less than the stored year, for
                    // example 100 is saved as 99. The stored year is restored right after, so
                    // ActiveSet itself is left unchanged.
                    ActiveSet.DOB.Year = ActiveSet.DOB.Year - 1;
                    sb.Append(ActiveSet.DOB.DateToStr() + ",");
                    ActiveSet.DOB.Year = ActiveSet.DOB.Year + 1;
                }
                else
                {
                    sb.Append(ActiveSet.DOB.DateToStr() + ",");
                }
                sb.Append(ActiveSet.TOB.TimeToStrFull() + ",");

                sb.Append(ActiveSet.CountryCode + ",");
                sb.Append(ActiveSet.StateCode + ",");
                sb.Append(ActiveSet.City + ",");

                // Each coordinate becomes degrees:minutes:seconds:direction, padded to at least
                // two digits. For example 5°3′9″ gives 05:03:09 followed by the label chosen by
                // GlobalState.LatitudeDirectionIndex; a value of 100 or more keeps all its digits.
                str = string.Format("{0:D2}:", ActiveSet.Latitude.Deg) + string.Format("{0:D2}:", ActiveSet.Latitude.Min) + string.Format("{0:D2}", ActiveSet.Latitude.Sec) + ":" + DirectionLabels[GlobalState.LatitudeDirectionIndex];
                sb.Append(str + ",");

                // The direction label comes from the index in GlobalState, not from ActiveSet, so
                // that index must already match the longitude being saved.
                str = string.Format("{0:D2}:", ActiveSet.Longitude.Deg) + string.Format("{0:D2}:", ActiveSet.Longitude.Min) + string.Format("{0:D2}", ActiveSet.Longitude.Sec) + ":" + DirectionLabels[GlobalState.LongitudeDirectionIndex];
                sb.Append(str + ",");

                str = string.Format("{0:D2}:", ActiveSet.Zone.Deg) + string.Format("{0:D2}:", ActiveSet.Zone.Min) + string.Format("{0:D2}", ActiveSet.Zone.Sec) + ":" + DirectionLabels[GlobalState.ZoneDirectionIndex];
                sb.Append(str + ",");

                sb.Append(ActiveSet.TCorString + ",");

                // The detail line is kept in subDirDetail, and the save call below stores it under
                // the name typed in nameTextBox.
                subDirDetail = sb.ToString();

                FileSave_OnCloud(nameTextBox.Text);
            }
        }
    }
}

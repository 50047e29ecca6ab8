/*
 * Holds the state of a fixed-page layout window for charts and runs a licence check when the
 * window is built. The constructor builds the UI, hooks chart-tab closing and a one-second timer,
 * and then calls ValidateLicense, whose 1-or-0 result becomes stateFlag1. ValidateLicense reads a
 * digit string from the install file, gets reference strings from ValidationData and reads licence
 * text from the database. It splits that text, decodes and deciphers the second part through
 * DeriveHashedKey, and compares the outcome with the reference strings. Most other fields are
 * shared state used by members of the partial class that are not in this file.
 */
using Horoscope;
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
	public sealed partial class Fixedpagelayout : Window, global::System.Windows.Markup.IComponentConnector
	{
		/// <summary>
		/// Set only by the constructor, to true when ValidateLicense returns 1.
		/// </summary>
		private bool stateFlag1 = false;
		private string stateText1 = "";
		private int stateValue1 = 0;
		private byte packageNumber = 0;
		private byte selectedPackageNumber = 0;
		private byte optionByte3 = 0;
		private byte optionByte4 = 0;
		private byte optionByte5 = 0;
		private int splitterThickness = 0;
		public Hashtable LookupTable1;
		public Hashtable LookupTable2;
		public Hashtable ChartStateTable;
		public Hashtable ChartOptionTable;
		private int gridRowCount = 0;
		private int gridColumnCount = 0;
		public static string SharedText = "";
		private string extraOptions = "";
		private DataTable templateSaveTable;
		private DataTable detailTable;
		private double PageHeight;
		private double PageWidth;
		private double layoutValue1;
		private double screenWidth;
		private double rowScale;
		private double columnScale;
		private FrmShow showWindow;
		private Point DragOrigin;
		private Point dragLastPoint;
		/// <summary>
		/// These drag fields are static, so every instance of this window shares them.
		/// </summary>
		private static int DragValue1;
		private static int DragValue2;
		private static int DragRow;
		private static int DragColumn;
		private static int DragValue3;
		private static int DragValue4;
		private static int DragValue5;
		private static int DragColumnSpan;
		private Grid DragGrid;
		private string[] textItems1;
		private int HeadingFontSize = 0;
		public byte LanguageCode = (byte)0;
		private int BodyFontSize = 0;
		private int DefaultFontSize = 0;
		private bool isUpdating = false;
		public byte SelectionSource = (byte)0;
		private ThemePalette Fonts;
		private ResourceManager resourceManager;
		private string[] textItems2;
		private string[] textItems3;
		private string[] textItems4;
		private string[] textItems5;
		private string[] textItems6;
		private string[] textItems7;
		private string[] textItems8;
		private string[] textItems9;
		private string[] textItems10;
		private string[] textItems11;
		private string[] textItems12;
		private string[] textItems13;
		private string[] textItems14;
		private string[] textItems15;
		private string[] textItems16;
		private string[] textItems17;
		private ArrayList packageNameList;
		private byte[] packageCodes;
		private bool stateFlag2 = false;
		private bool stateFlag3 = false;
		public Grid HostGrid;
		private bool stateFlag4 = false;
		private ContextMenu gridContextMenu;
		private double[] valueArray;
		/// <summary>
		/// The canvas position starts at -500 on both axes and is shared by all instances because
		/// it is static.
		/// </summary>
		public static int canvasLeft = -500;
		public static int canvasWidth = 0;
		public static int canvasTop = -500;
		public static int canvasHeight = 0;
		private Label infoLabel;
		private FrmShow showWindow2;
		public byte DisplayLanguageCode = (byte)0;
		private int stateValue5 = 0;
		public static int CurrentYear = 0;
		public LeoPrintingOpt PrintingOptions;
		public byte CurrentFocusedSetNo = (byte)0;
		public byte PrintSetNo = (byte)0;
		public byte PrintAlternateSetNo = (byte)0;
		private bool stateFlag5 = false;
		private bool stateFlag6 = false;
		private YogaOnParticularsUserControl yogaControl;
		private char separatorChar = '\0';
		private bool stateFlag7 = false;
		private bool stateFlag8 = false;
		private bool stateFlag9 = false;
		private bool stateFlag10 = false;
		private byte optionByte6 = (byte)0;
		private byte optionByte7 = (byte)0;
		private byte optionByte8 = (byte)0;
		private bool stateFlag11 = false;
		private byte optionByte9;
		private byte optionByte10;
		private byte optionByte11;
		private byte optionByte12;
		private byte optionByte13;
		private byte optionByte14;
		private byte optionByte15;
		private byte optionByte16;
		private bool stateFlag12 = false;
		private string[] textItems18;
		private string[] textItems19;
		private string[] textItems20;
		private string[] textItems21;
		private ArrayList itemList2;
		public static bool IsLandscape = false;
		private byte optionByte17 = (byte)0;
		private double marginLeft;
		private double marginRight;
		private double marginTop;
		private double marginBottom;
		private double layoutValue3;
		private double layoutValue4;
		private double scaleFactor = 1.0;
		private double layoutValue5;
		private double layoutValue6;
		private double layoutValue7;
		private double printWidth;
		private double layoutValue9;
		private FixedDocument fixedDocument;
		private PageContent pageContent;
		private FixedPage fixedPage;
		private double layoutValue10;
		private double layoutValue11;
		private double layoutValue12;
		private double layoutValue13;
		private double widthUnits;
		private double layoutValue14;
		private double layoutValue15;
		private double layoutValue16;
		private Color textColor1 = Colors.Black;
		private Color textColor2 = Colors.Black;
		private Color textColor3 = Colors.Black;
		private Color textColor4 = Colors.Black;
		private FontDefinition fontDef1;
		private FontDefinition fontDef2;
		private FontDefinition fontDef3;
		private FontDefinition fontDef4;
		private string headerTitle = "";
		private string headerText;
		private int languageIndex = 0;
		private int stateValue7 = 0;
		private int stateValue8 = 0;
		private byte previousValue = (byte)1;
		private int optionOnOff = 0;
		private ContextMenu SplitterContextMenu;
		private static int sharedValue1 = 0;
		private static int sharedValue2 = 0;
		private static int sharedValue3 = 0;
		private CloseableTabItem closeableTab1;
		private static TabItem sharedTab1;
		public int ActiveIndex;
		private PredictionMasterUserControl masterControl;
		private ResearchUserControl researchControl;
		private DataTable dataTable2;
		private DataTable dataTable3;
		private int currentRow;
		private string stateText4;
		private DataTable pageRows;
		private string stateText5;
		private string stateText6;
		private int stateValue10;
		private byte optionByte18;
		private DataTable SourceTable;
		private bool spaceDelimited = false;
		private string TableName;
		private string stateText7;
		private string[] encodingList;
		private string[] varsList;
		private string[] extraList;
		private string[] textItems22;
		private string query;
		private int fontEditState;
		private int encodingEditState;
		private int varsEditState;
		private int contentEditState;
		private FontMapper translator;
		private bool tableOn = false;
		private Email_Composer emailComposer;
		private string lastSavedFile;
		private bool SuppressEvents = true;
		private bool stateFlag13 = false;
		private string DataFileName;
		private string chartKey;
		private bool datesReady = false;
		private ArrayList DatabaseFiles;
		private string SubDirNoList;
		private string CurrentPath;
		private string stateText8;
		public int DirNo;
		private string currentPath;
		private string currentPathArray;
		public int FileIndex;
		private bool browseMode = false;
		private bool IsDirectoryMode = false;
		private ChartDataBuilder calculator;
		private string[] columnItems;
		private string[] genderItems;
		private DataTable dataTable4;
		private static int TabCounter = 0;
		private CloseableTabItem currentTab;
		private static TabItem sharedTab2;
		public Grid ChartGrid;
		private DataTable LayoutTable;
		private int RowCount;
		private int ColumnCount;
		public bool IsPending = false;
		private bool stateFlag14 = false;
		private System.Timers.Timer refreshTimer;
		private int DateOffsetSign = 0;
		private int CurrentTabIndex = 0;
		private int DateOffsetUnit = 0;
		private bool IsRibbonCollapsed = false;
		private static int TabCounter2 = 0;
		private CloseableTabItem CurrentTab;
		private static TabItem DraggedTab;
		public Grid ChartGrid2;
		private int RowCount2;
		private int ColumnCount2;
		private DataTable templateTable;
		private bool hasCachedRows;
		private DataTable chartDataTable;

		// The window starts only behind the licence check: OnWindowLoaded shuts the program down
		// unless ValidateLicense validated the licence here.
		public Fixedpagelayout()
		{
			InitializeComponent();
			// A chart tab's close button raises CloseTab, which bubbles up to the window.
			this.AddHandler(CloseableTabItem.CloseTabEvent, new RoutedEventHandler(OnChartTabClosed));
			// The ribbon clock (ToggleClock starts and stops it) ticks each second.
			refreshTimer = new System.Timers.Timer(1000);
			// System.Timers.Timer raises Elapsed on a thread-pool thread, so OnTimerElapsed does
			// not run on the UI thread.
			refreshTimer.Elapsed += OnTimerElapsed;
			string status = "";
			// The status string is thrown away; only whether the result equals 1 is kept.
			stateFlag1 = ValidateLicense(ref status) == 1;
		}

		/// <summary>
		/// Returns 1 with status "Validated" when the licence matches; any early exit returns 0 and
		/// leaves status as "Error". The order is fixed: check the install digits, call
		/// BuildDbPassword, fetch the two reference strings, read the licence from the database,
		/// decode it, decipher it and compare.
		/// </summary>
		private int ValidateLicense(ref string status)
		{
			string[] installFields = null;
			status = "Error";
			int result = 0;
			// If the file read fails or there are fewer than five fields, the exception is
			// swallowed and LastErrorText keeps its earlier value.
			try
			{
				installFields = GlobalState.ReadInstallFileFields(Path.Combine(GlobalState.InstallFolder, "install.txt"), '#');
				GlobalState.LastErrorText = installFields[4];
			}
			catch (Exception)
			{
			}
			// Any value shorter than eight characters is replaced by a fixed digit string, so the
			// check below then sees ten characters.
			if (GlobalState.LastErrorText.Length < 8)
			{
				GlobalState.LastErrorText = "5550123456";
			}
			bool flag = true;
			if (GlobalState.LastErrorText.Length > 0)
			{
				// Each character must be an ASCII digit (48 to 57, '0' to '9'). For example
				// "12345678" passes, while "1234-567" fails at '-' and the method returns 0.
				for (int i = 0; i < GlobalState.LastErrorText.Length; i++)
				{
					byte b2 = Convert.ToByte(GlobalState.LastErrorText[i]);
					if (b2 < 48 || b2 > 57)
					{
						flag = false;
						break;
					}
				}
			}
			else
			{
				flag = false;
			}
			if (!flag)
			{
				return 0;
			}
			// This runs before the ValidationData reads and the database read below, so those
			// reads happen after BuildDbPassword has been called with the service token.
			BuildDbPassword(GlobalState.ServiceToken);
			string left = ValidationData.xm();
			string right = ValidationData.xn();
			// Rejects only when both reference strings are shorter than five characters; one long
			// enough string lets the check go on.
			if (left.Length < 5 && right.Length < 5)
			{
				return 0;
			}
			string licenseText = GlobalState.GetLicenseTextFromDb();
			string[] separator = new string[1]
			{
				"#;$"
			};
			// The licence text is split on the three-character separator "#;$". Part 0 carries a
			// numeric suffix and part 1 is a Base64Url-encoded UTF-8 payload. Fewer than two parts
			// means failure.
			string[] parts = licenseText.Split(separator, StringSplitOptions.None);
			if (parts.Length < 2)
			{
				return 0;
			}
			string text3 = parts[0];
			string text2 = parts[1];
			byte[] bytes = Base64UrlEncoder.DecodeBase64Url(text2);
			text2 = Encoding.UTF8.GetString(bytes);
			int num2 = 0;
			string x2 = "";
			try
			{
				// The last eight characters of part 0 become the seed. For example "ABCD00001234"
				// gives "00001234", which gives 1234. If part 0 has eight or fewer characters, x2
				// stays "", Convert.ToInt32 throws, the catch swallows it and the seed stays 0.
				if (text3.Length > 8)
				{
					x2 = text3.Substring(text3.Length - 8, 8);
				}
				num2 = Convert.ToInt32(x2);
			}
			catch (Exception)
			{
			}
			// DeriveHashedKey returns "" if deciphering throws.
			text2 = DeriveHashedKey(text2, num2);
			result = 0;
			// The deciphered text is split on the same "#;$" separator. Field 0 is compared with
			// left and field 1 with right.
			if (text2.ToLower() != "error")
			{
				string[] key = text2.Split(separator, StringSplitOptions.None);
				int num3 = 0;
				// The prefix length is the shorter of key[0] and left. For example key[0]
				// "ABCDEFG" and left "ABCDE" compare their first five characters.
				if (key[0].Length > left.Length)
				{
					num3 = left.Length;
				}
				else
				{
					num3 = key[0].Length;
				}
				string a2 = key[0].Substring(0, num3);
				string a3 = left.Substring(0, num3);
				// Either test is enough: a prefix match on the first field, or an exact match of
				// the second field with right when a second field exists.
				if (a2 == a3 || (key.Length > 1 && key[1] == right))
				{
					result = 1;
					status = "Validated";
				}
			}
			return result;
		}

		/// <summary>
		/// Turns seed into an eight-digit zero-padded salt and passes it with fixed parameters to
		/// KeyDeriver. It returns deriver.ws(cipherText), or "" when constructing or deciphering
		/// throws.
		/// </summary>
		private string DeriveHashedKey(string cipherText, int seed)
		{
			string result = "";
			string passPhrase = "PASSPHRASE_PLACEHOLDER";
			string initVector = "IV-PLACEHOLDER16";
			int passwordIterations = 1;
			int keySize = 8;
			int keySize2 = 256;
			string hashAlgorithm = "SHA1";
			string salt = "";
			int initialKeySizeForInstall = 1;
			try
			{
				// For example seed 1234 gives "00001234", and seed 0 gives "00000000". PadLeft
				// pads a negative value too, so -5 gives "000000-5".
				salt = Convert.ToString(seed).PadLeft(8, '0');
				KeyDeriver deriver = new KeyDeriver(passPhrase, initVector, passwordIterations, keySize, keySize2, hashAlgorithm, salt, initialKeySizeForInstall);
				result = deriver.ws(cipherText);
			}
			catch (Exception)
			{
			}
			return result;
		}
	}
}

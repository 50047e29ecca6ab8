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
		private bool stateFlag1 = false;
		private string stateText1 = "";
		private int stateValue1 = 0;
		private byte optionByte1 = 0;
		private byte optionByte2 = 0;
		private byte optionByte3 = 0;
		private byte optionByte4 = 0;
		private byte optionByte5 = 0;
		private int stateValue2 = 0;
		public Hashtable LookupTable1;
		public Hashtable LookupTable2;
		public Hashtable ChartStateTable;
		public Hashtable ChartOptionTable;
		private int stateValue3 = 0;
		private int stateValue4 = 0;
		public static string SharedText = "";
		private string extraOptions = "";
		private DataTable dataTable1;
		private DataTable detailTable;
		private double PageHeight;
		private double PageWidth;
		private double layoutValue1;
		private double screenWidth;
		private double rowScale;
		private double layoutValue2;
		private FrmShow showWindow;
		private Point DragOrigin;
		private Point dragLastPoint;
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
		private FontSettings Fonts;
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
		private ArrayList itemList1;
		private byte[] byteBuffer;
		private bool stateFlag2 = false;
		private bool stateFlag3 = false;
		public Grid HostGrid;
		private bool stateFlag4 = false;
		private ContextMenu gridContextMenu;
		private double[] valueArray;
		public static int canvasLeft = -500;
		public static int canvasWidth = 0;
		public static int canvasTop = -500;
		public static int canvasHeight = 0;
		private Label infoLabel;
		private FrmShow showWindow2;
		public byte DisplayOption1 = (byte)0;
		private int stateValue5 = 0;
		public static int CurrentYear = 0;
		public LeoPrintingOpt PrintingOptions;
		public byte DisplayOption2 = (byte)0;
		public byte DisplayOption3 = (byte)0;
		public byte DisplayOption4 = (byte)0;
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
		private double layoutValue8;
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
		private string stateText2 = "";
		private string stateText3;
		private int stateValue6 = 0;
		private int stateValue7 = 0;
		private int stateValue8 = 0;
		private byte previousValue = (byte)1;
		private int stateValue9 = 0;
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
		internal Grid MainLayoutGrid;
		internal Microsoft.Windows.Controls.Ribbon.Ribbon MainRibbon;
		internal Microsoft.Windows.Controls.Ribbon.RibbonTab homeRibbonTab;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ChartRibbonGroup;
		internal ComboBox StyleFilterCombo;
		internal ComboBox StyleCombo;
		internal TextBox StyleText;
		internal ComboBox layoutComboBox;
		internal ComboBox LanguageComboBox;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton BirthYearSplitButton;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory FirstYearCategory;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton YearSplitButton;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory YearGalleryCategory;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton AyanamsaSplitButton;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory AyanamsaGalleryCategory;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton1;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup OptionsRibbonGroup;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup1;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup2;
		internal Label label1;
		internal ComboBox comboBox1;
		internal Label label2;
		internal ComboBox comboBox2;
		internal TextBox NameTextBox;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup3;
		internal Label label3;
		internal ComboBox OptionComboBox;
		internal Label label4;
		internal ComboBox comboBox3;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup4;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton splitButton1;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory galleryCategory1;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup5;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton splitButton2;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory YearGallery;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup6;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton splitButton3;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory galleryCategory2;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup7;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton AyanamsaSplitButtonMain;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory AyanamsaGallery;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup8;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton2;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup9;
		internal Button button1;
		internal Label label5;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton3;
		internal StackPanel stackPanel1;
		internal Button SlotButton1;
		internal Button SlotButton2;
		internal Button SlotButton3;
		internal Button SlotButton4;
		internal Button SlotButton5;
		internal Button SlotButton6;
		internal TextBox OffsetTextBox;
		internal Button button2;
		internal Button button3;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup10;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton4;
		internal Microsoft.Windows.Controls.Ribbon.RibbonTab ribbonTab1;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup11;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton5;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup12;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton6;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup13;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton AyanamsaSplitButtonSecondary;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory galleryCategory3;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup14;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton splitButton4;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory galleryCategory4;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup15;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton splitButton5;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory galleryCategory5;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup16;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton splitButton6;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory galleryCategory6;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup17;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton splitButton7;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory galleryCategory7;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup18;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton splitButton8;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory galleryCategory8;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup19;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton splitButton9;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory galleryCategory9;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup20;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton splitButton10;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory galleryCategory10;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup21;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton splitButton11;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory galleryCategory11;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup22;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton splitButton12;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory galleryCategory12;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup23;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton splitButton13;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory galleryCategory13;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup24;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton splitButton14;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory galleryCategory14;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup25;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton splitButton15;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory galleryCategory15;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup26;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton splitButton16;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory galleryCategory16;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton splitButton17;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory galleryCategory17;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton splitButton18;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory galleryCategory18;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton splitButton19;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory galleryCategory19;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup27;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton7;
		internal Microsoft.Windows.Controls.Ribbon.RibbonTab ribbonTab2;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup28;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton8;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton9;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton10;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton11;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton12;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup29;
		internal Label label6;
		internal ComboBox FontComboBox;
		internal Label label7;
		internal ComboBox comboBox4;
		internal TextBox textBox1;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup30;
		internal Label label8;
		internal ComboBox comboBox5;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup31;
		internal Label label9;
		internal Label label10;
		internal ComboBox comboBox6;
		internal ComboBox ColumnComboBox;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton13;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton14;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton15;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton16;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton17;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton18;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton19;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton20;
		internal TextBox textBox2;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup32;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton DaySplitButton;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory galleryCategory20;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton MonthSplitButton;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory galleryCategory21;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton FontSizeButton;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory galleryCategory22;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton21;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup33;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton splitButton20;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory galleryCategory23;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup34;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton splitButton21;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory FontGalleryCategory;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup35;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup36;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton22;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton23;
		internal Microsoft.Windows.Controls.Ribbon.RibbonTab ribbonTab3;
		internal Microsoft.Windows.Controls.Ribbon.RibbonTab ribbonTab4;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup37;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton24;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton25;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton26;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSeparator ribbonSeparator1;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton27;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSeparator ribbonSeparator2;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton28;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton29;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSeparator ribbonSeparator3;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton30;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton31;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSeparator ribbonSeparator4;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton32;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup38;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton33;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton34;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup39;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton35;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSeparator ribbonSeparator5;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton36;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSeparator ribbonSeparator6;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton37;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSeparator ribbonSeparator7;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton38;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup40;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton39;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup41;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton40;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup42;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton41;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSeparator ribbonSeparator8;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton42;
		internal Microsoft.Windows.Controls.Ribbon.RibbonSeparator ribbonSeparator9;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton43;
		internal Microsoft.Windows.Controls.Ribbon.RibbonTab ribbonTab5;
		internal StackPanel stackPanel2;
		internal Microsoft.Windows.Controls.Ribbon.RibbonTab ChartTab;
		internal StackPanel stackPanel3;
		internal Microsoft.Windows.Controls.Ribbon.RibbonTab ribbonTab6;
		internal StackPanel stackPanel4;
		internal Microsoft.Windows.Controls.Ribbon.RibbonTab ribbonTab7;
		internal StackPanel stackPanel5;
		internal Microsoft.Windows.Controls.Ribbon.RibbonTab HomeTab;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup43;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton44;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton45;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup44;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton46;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup45;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton47;
		internal Microsoft.Windows.Controls.Ribbon.RibbonGroup ribbonGroup46;
		internal Microsoft.Windows.Controls.Ribbon.RibbonButton ribbonButton48;
		internal Microsoft.Windows.Controls.Ribbon.RibbonTab ribbonTab8;
		internal Grid grid1;
		internal Button button4;
		internal Button button5;
		internal Button button6;
		internal Viewbox viewbox1;
		internal Grid grid2;
		internal Label label11;
		internal System.Windows.Controls.Primitives.Popup SetPopup;
		internal System.Windows.Controls.Primitives.Popup popup1;
		internal TabControl ChartTabControl;
		internal TabControl GraphTabs;
		internal TabControl tabControl1;
		internal TabControl tabControl2;
		internal Grid contentGrid;
		internal Grid grid3;
		internal Grid grid4;
		internal Grid grid5;
		internal GridSplitter gridSplitter1;
		internal GridSplitter gridSplitter2;
		internal GridSplitter gridSplitter3;
		internal GridSplitter gridSplitter4;
		internal GridSplitter gridSplitter5;
		internal GridSplitter gridSplitter6;
		internal Grid AccountPanel;
		internal Grid settingsGrid;
		internal Grid grid6;
		internal DocumentViewer documentViewer;
		internal Grid grid7;
		internal Grid grid8;
		internal Label label12;
		internal ComboBox columnCombo;
		internal Label label13;
		internal ComboBox comboBox7;
		internal Label label14;
		internal ComboBox comboBox8;
		internal Border border1;
		internal ScrollViewer scrollViewer1;
		internal TextBlock textBlock1;
		internal Label label15;
		internal TextBox fontTextBox;
		internal ComboBox fontCombo;
		internal Button fontEditButton;
		internal Label label16;
		internal TextBox encodingTextBox;
		internal ComboBox encodingCombo;
		internal Button encodingEditButton;
		internal Label label17;
		internal TextBox varsTextBox;
		internal ComboBox varsCombo;
		internal Button varsEditButton;
		internal Label label18;
		internal ComboBox contentCombo;
		internal Button contentEditButton;
		internal RichTextBox previewRichTextBox;
		internal FlowDocument previewDocument;
		internal Border contentBorder;
		internal TextBlock previewTextBlock;
		internal Button contentApplyButton;
		internal Button button7;
		internal RichTextBox ResultBox;
		internal FlowDocument resultDocument;
		internal Grid grid9;
		internal StackPanel stackPanel6;
		internal Button button8;
		internal Button button9;
		internal Button button10;
		internal Button button11;
		private bool isInitialized = false;

		private int ValidateLicense(ref string status)
		{
			string[] installFields = null;
			status = "Error";
			int result = 0;
			try
			{
				installFields = GlobalState.ReadInstallFileFields(Path.Combine(GlobalState.InstallFolder, "install.txt"), '#');
				GlobalState.LastErrorText = installFields[4];
			}
			catch (Exception)
			{
			}
			if (GlobalState.LastErrorText.Length < 8)
			{
				GlobalState.LastErrorText = "5550123456";
			}
			bool flag = true;
			if (GlobalState.LastErrorText.Length > 0)
			{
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
			BuildDbPassword(GlobalState.ServiceToken);
			string left = ValidationData.xm();
			string right = ValidationData.xn();
			if (left.Length < 5 && right.Length < 5)
			{
				return 0;
			}
			string licenseText = GlobalState.GetLicenseTextFromDb();
			string[] separator = new string[1]
			{
				"#;$"
			};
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
				if (text3.Length > 8)
				{
					x2 = text3.Substring(text3.Length - 8, 8);
				}
				num2 = Convert.ToInt32(x2);
			}
			catch (Exception)
			{
			}
			text2 = DeriveHashedKey(text2, num2);
			result = 0;
			if (text2.ToLower() != "error")
			{
				string[] key = text2.Split(separator, StringSplitOptions.None);
				int num3 = 0;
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
				if (a2 == a3 || (key.Length > 1 && key[1] == right))
				{
					result = 1;
					status = "Validated";
				}
			}
			return result;
		}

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

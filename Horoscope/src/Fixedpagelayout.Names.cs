using System.Collections;
using System.Data;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// The names under which the pieces of Fixedpagelayout read its fields and named elements. The
    /// obfuscator named the members in order (acoq onwards: the fields as Fixedpagelayout.cs declares
    /// them, then the elements in the order of Fixedpagelayout.xaml, ending at viewModeButton), and some
    /// pieces keep those names; others name the host grid of the chart windows, the research and
    /// yoga panels and the chart palette otherwise. Each name here stands for the one member that
    /// Fixedpagelayout.cs or Fixedpagelayout.xaml declares.
    /// </summary>
    public sealed partial class Fixedpagelayout
    {
        private bool acoq { get { return stateFlag1; } set { stateFlag1 = value; } }
        private string acor { get { return stateText1; } set { stateText1 = value; } }
        private int acos { get { return stateValue1; } set { stateValue1 = value; } }
        private Hashtable acoz { get { return LookupTable1; } set { LookupTable1 = value; } }
        private Hashtable acpa { get { return LookupTable2; } set { LookupTable2 = value; } }
        private double acpl { get { return layoutValue1; } set { layoutValue1 = value; } }
        private static int acps { get { return DragValue1; } set { DragValue1 = value; } }
        private static int acpt { get { return DragValue2; } set { DragValue2 = value; } }
        private static int acpy { get { return DragValue5; } set { DragValue5 = value; } }
        private bool acrc { get { return stateFlag2; } set { stateFlag2 = value; } }
        private bool acrd { get { return stateFlag3; } set { stateFlag3 = value; } }
        private bool acrf { get { return stateFlag4; } set { stateFlag4 = value; } }
        private double[] acrh { get { return valueArray; } set { valueArray = value; } }
        private FrmShow acrn { get { return showWindow2; } set { showWindow2 = value; } }
        private int acrp { get { return stateValue5; } set { stateValue5 = value; } }
        private bool acrv { get { return stateFlag5; } set { stateFlag5 = value; } }
        private bool acsp { get { return stateFlag12; } set { stateFlag12 = value; } }
        private ArrayList acsu { get { return itemList2; } set { itemList2 = value; } }
        private double actb { get { return layoutValue3; } set { layoutValue3 = value; } }
        private double actc { get { return layoutValue4; } set { layoutValue4 = value; } }
        private double acte { get { return layoutValue5; } set { layoutValue5 = value; } }
        private double actf { get { return layoutValue6; } set { layoutValue6 = value; } }
        private double actg { get { return layoutValue7; } set { layoutValue7 = value; } }
        private double acti { get { return layoutValue9; } set { layoutValue9 = value; } }
        private double actm { get { return layoutValue10; } set { layoutValue10 = value; } }
        private double actn { get { return layoutValue11; } set { layoutValue11 = value; } }
        private double acto { get { return layoutValue12; } set { layoutValue12 = value; } }
        private double actp { get { return layoutValue13; } set { layoutValue13 = value; } }
        private double actr { get { return layoutValue14; } set { layoutValue14 = value; } }
        private double acts { get { return layoutValue15; } set { layoutValue15 = value; } }
        private double actt { get { return layoutValue16; } set { layoutValue16 = value; } }
        private Color actu { get { return textColor1; } set { textColor1 = value; } }
        private Color actv { get { return textColor2; } set { textColor2 = value; } }
        private Color actw { get { return textColor3; } set { textColor3 = value; } }
        private Color actx { get { return textColor4; } set { textColor4 = value; } }
        private FontDefinition acty { get { return fontDef1; } set { fontDef1 = value; } }
        private FontDefinition actz { get { return fontDef2; } set { fontDef2 = value; } }
        private FontDefinition acua { get { return fontDef3; } set { fontDef3 = value; } }
        private FontDefinition acub { get { return fontDef4; } set { fontDef4 = value; } }
        private int acuf { get { return stateValue7; } set { stateValue7 = value; } }
        private int acug { get { return stateValue8; } set { stateValue8 = value; } }
        private static int acuk { get { return sharedValue1; } set { sharedValue1 = value; } }
        private static int acul { get { return sharedValue2; } set { sharedValue2 = value; } }
        private static int acum { get { return sharedValue3; } set { sharedValue3 = value; } }
        private CloseableTabItem acun { get { return closeableTab1; } set { closeableTab1 = value; } }
        private static TabItem acuo { get { return sharedTab1; } set { sharedTab1 = value; } }
        private DataTable acut { get { return dataTable3; } set { dataTable3 = value; } }
        private string acuy { get { return stateText6; } set { stateText6 = value; } }
        private int acuz { get { return stateValue10; } set { stateValue10 = value; } }
        private byte acva { get { return optionByte18; } set { optionByte18 = value; } }
        private string acve { get { return stateText7; } set { stateText7 = value; } }
        private string acwa { get { return stateText8; } set { stateText8 = value; } }
        private int acxe { get { return ColumnCount2; } set { ColumnCount2 = value; } }
        private Button acze { get { return SlotButton1; } set { SlotButton1 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonSeparator aden { get { return PageSeparator3; } set { PageSeparator3 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonSeparator adev { get { return HorarySeparator1; } set { HorarySeparator1 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonSeparator adex { get { return HorarySeparator2; } set { HorarySeparator2 = value; } }
        private Grid _Grid { get { return HostGrid; } set { HostGrid = value; } }
        private Grid LayoutGrid { get { return HostGrid; } set { HostGrid = value; } }
        private Grid grdWindows { get { return HostGrid; } set { HostGrid = value; } }
        private Grid pagePanel { get { return HostGrid; } set { HostGrid = value; } }
        private ResearchUserControl UC1 { get { return researchControl; } set { researchControl = value; } }
        private ResearchUserControl _frmParent { get { return researchControl; } set { researchControl = value; } }
        private YogaOnParticularsUserControl LayoutControls { get { return yogaControl; } set { yogaControl = value; } }

        // Fixedpagelayout.FixedPageWithHeader names the page host grid RibbonBar (the other pieces: PageHostGrid, PageHostGrid).
        private Grid RibbonBar { get { return PageHostGrid; } set { PageHostGrid = value; } }
        /// <summary>The delegate that ShowStatistics hands to each chart window (cached by Fixedpagelayout.ChartDataAndLoginDetails).</summary>
        private System.Action<FrmShow> formAction;

        /// <summary>Fixedpagelayout.WindowLoadAndColorSchemes's name for recolouring the ribbon after a scheme change (ApplyThemeColors).</summary>
        private void ApplyRibbonColors()
        {
            ApplyThemeColors();
        }

        // The names of Fixedpagelayout.RibbonHandlersAndMasters (and of Fixedpagelayout.LayoutGridMergeAndFonts, Fixedpagelayout.RecalculationAndResearchSave, Fixedpagelayout.FixedPageWithHeader, MyFixedpageLayout1, .Members) for
        // the same fields: each is read where an obfuscated piece reads the field named on the right
        // (e.g. Fixedpagelayout.TemplateListAndSets `packageNumber == 14 ... package=" + packageNumber` = Fixedpagelayout.RibbonHandlersAndMasters `packageNumber`; Fixedpagelayout.PanelGridSizeControls `languageIndex =
        // layoutComboBox.SelectedIndex` = Fixedpagelayout.RibbonHandlersAndMasters `languageIndex`; Fixedpagelayout.WindowLoadAndColorSchemes BuildChartGrid fills HostGrid with
        // gridRowCount rows and gridColumnCount columns = Fixedpagelayout.RibbonHandlersAndMasters EqualizeGrid's pageGrid, gridRowCount, gridColumnCount).
        private int usageLimit { get { return stateValue1; } set { stateValue1 = value; } }
        private bool isSyncingSelection { get { return stateFlag2; } set { stateFlag2 = value; } }
        private bool isLoadingTemplates { get { return stateFlag2; } set { stateFlag2 = value; } }
        private string tableName { get { return TableName; } set { TableName = value; } }
        private int pageWidth { get { return stateValue10; } set { stateValue10 = value; } }
        private string notesText { get { return stateText6; } set { stateText6 = value; } }
        private FrmShow activeTemplate { get { return showWindow; } set { showWindow = value; } }
        private FrmShow CurrentChart { get { return showWindow; } set { showWindow = value; } }
        private Hashtable ChartLayoutTable { get { return LookupTable1; } set { LookupTable1 = value; } }
        private ResearchUserControl kpPageLayout { get { return researchControl; } set { researchControl = value; } }
        private YogaOnParticularsUserControl statisticsControl { get { return yogaControl; } set { yogaControl = value; } }
        private Grid pageGrid { get { return HostGrid; } set { HostGrid = value; } }
        private int TotalRow { get { return gridRowCount; } set { gridRowCount = value; } }
        private int TotalColumn { get { return gridColumnCount; } set { gridColumnCount = value; } }
        private string q1 { get { return query; } set { query = value; } }
        private byte SchemeLanguageCode { get { return LanguageCode; } set { LanguageCode = value; } }
        private byte languageCode { get { return LanguageCode; } set { LanguageCode = value; } }
        // Fixedpagelayout.HostGridRemoveAndSplit/Fixedpagelayout.SecondGridRowInsert (row/column pickers, splitter width, chart language), Fixedpagelayout.FixedPageWithHeader, Fixedpagelayout.ResearchComboSelection, MyFixedpageLayout1:
        // read where Fixedpagelayout.WindowLoadAndColorSchemes/Fixedpagelayout.ChartGridRowInsert/Fixedpagelayout.ChartGridColumnInsertRowRemove read RowComboBox, gridRowCount/gridColumnCount (HostGrid's rows and columns), acxe (ChartGrid2's
        // columns), splitterThickness (the splitter thickness), DisplayLanguageCode (the charts' language), acpl/columnScale, DirNo;
        // acuv and previewFontCombo are two more of the obfuscator's names (stateText4; the XAML's previewFontCombo).
        private ComboBox cmbDelRow { get { return RowComboBox; } set { RowComboBox = value; } }
        private ComboBox cmb_row { get { return RowComboBox; } set { RowComboBox = value; } }
        private int RR { get { return gridRowCount; } set { gridRowCount = value; } }
        private int RC { get { return gridColumnCount; } set { gridColumnCount = value; } }
        private int grid_col { get { return ColumnCount2; } set { ColumnCount2 = value; } }
        private int spq { get { return splitterThickness; } set { splitterThickness = value; } }
        private int _GridLine { get { return splitterThickness; } set { splitterThickness = value; } }
        private int gSplitter { get { return splitterThickness; } set { splitterThickness = value; } }
        private byte lncd { get { return DisplayLanguageCode; } set { DisplayLanguageCode = value; } }
        private byte _LanguageCode { get { return DisplayLanguageCode; } set { DisplayLanguageCode = value; } }
        private double screenHeight { get { return layoutValue1; } set { layoutValue1 = value; } }
        private int SelectedDirectory { get { return DirNo; } set { DirNo = value; } }
        private string acuv { get { return stateText4; } set { stateText4 = value; } }
        // Multi_Window's names: its template loaders read packageType, TemplateCombo, TemplateListText where
        // Fixedpagelayout.TemplateListAndSets reads packageNumber, TemplateComboBox, TemplateNameBox; its package lists packageid and PackageNames1 are Fixedpagelayout.TemplateListAndSets's packageCodes and packageNameList;
        // ResearchLayout is the package-14 control (Fixedpagelayout.TemplateListAndSets researchControl).
        private byte packageType { get { return packageNumber; } set { packageNumber = value; } }
        private ComboBox TemplateCombo { get { return TemplateComboBox; } set { TemplateComboBox = value; } }
        private TextBox TemplateListText { get { return TemplateNameBox; } set { TemplateNameBox = value; } }
        private ResearchUserControl ResearchLayout { get { return researchControl; } set { researchControl = value; } }
        private byte[] packageid { get { return packageCodes; } set { packageCodes = value; } }
        private ArrayList PackageNames1 { get { return packageNameList; } set { packageNameList = value; } }
        // The package-14 tabs (Fixedpagelayout.RecalculationAndResearchSave, Fixedpagelayout.ColorsViewsAndPageTabs with ChartGrid and the research control) are Fixedpagelayout.ChartGridTemplateLoad's TableTabs with its
        // currentTab/sharedTab2 (the package-17 ones, Fixedpagelayout.DateStepAndPageTabs's ReportTabs with CurrentTab/DraggedTab); Fixedpagelayout.RecalculationAndResearchSave/Fixedpagelayout.ColorsViewsAndPageTabs's
        // chart-button context menu is Fixedpagelayout.DateStepAndPageTabs/Fixedpagelayout.ChartGridTemplateLoad's gridContextMenu; Fixedpagelayout.ColorsViewsAndPageTabs's OpenAccount is raised around the list
        // refills as Fixedpagelayout.TemplateListAndSets's acrc.
        private TabControl MainTabControl { get { return TableTabs; } set { TableTabs = value; } }
        private TabControl TabWindow1 { get { return TableTabs; } set { TableTabs = value; } }
        private static TabItem itemDraggPart { get { return sharedTab2; } set { sharedTab2 = value; } }
        private ContextMenu cnWindow { get { return gridContextMenu; } set { gridContextMenu = value; } }
        private ContextMenu setContextMenu { get { return gridContextMenu; } set { gridContextMenu = value; } }
        private bool OpenAccount { get { return stateFlag2; } set { stateFlag2 = value; } }
        // Fixedpagelayout.TabsClosingAndTableLists's page tabs (OnPageTabClick, which AddTab attaches to each "Tab_N"/"Grd_N" page) are
        // AddTab's acun, acum, HostGrid and the page flags acoz (Fixedpagelayout.ChartDataAndLoginDetails clears acoz[acun's number] after
        // ResetPageFlags as Fixedpagelayout.TabsClosingAndTableLists clears htSelected[SourceTab's number]). Fixedpagelayout.StyleAndAyanamsaGalleries's tab
        // handler raises WorkArea to z-index 999/0 and shows PrintPanel for the print page where Fixedpagelayout.PanelGridSizeControls
        // does so with PageHostGrid and printGrid.
        private CloseableTabItem SourceTab { get { return closeableTab1; } set { closeableTab1 = value; } }
        private static int btnClickCount { get { return sharedValue3; } set { sharedValue3 = value; } }
        private Hashtable htSelected { get { return LookupTable1; } set { LookupTable1 = value; } }
        private Grid CurrentGrid { get { return HostGrid; } set { HostGrid = value; } }
        private Grid WorkArea { get { return PageHostGrid; } set { PageHostGrid = value; } }
        private Grid PrintPanel { get { return printGrid; } set { printGrid = value; } }
        // Fixedpagelayout.TabsClosingAndTableLists's table editor: its font list and size list are the XAML's previewFontCombo and
        // widthCombo (Fixedpagelayout.RibbonHandlersAndMasters reads the size as Convert.ToInt32(widthCombo.SelectedItem) into acuz, as Fixedpagelayout.TabsClosingAndTableLists
        // reads FontSizeCombo into tablesizeid); the table's font name predSelections is what
        // PredictionSelectedTableWindow58 saves as TableFont (acuv).
        private ComboBox FontSizeCombo { get { return widthCombo; } set { widthCombo = value; } }
        private ComboBox PredictionFontCombo { get { return previewFontCombo; } set { previewFontCombo = value; } }
        private int tablesizeid { get { return stateValue10; } set { stateValue10 = value; } }
        private string predSelections { get { return stateText4; } set { stateText4 = value; } }
        // MyFixedpageLayout1's male and female set buttons (their Content is the set number) are Fixedpagelayout.PanelGridSizeControls's RowsButton
        // and ColumnsButton, whose Content OnRowsClick/OnColumnsClick read as the set number.
        private Button btnmale { get { return RowsButton; } set { RowsButton = value; } }
        private Button btnfemale { get { return ColumnsButton; } set { ColumnsButton = value; } }
        // Fixedpagelayout.FixedPageWithHeader's print page builder is Fixedpagelayout.FixedPageFromChartGrid's (obfuscated) one: the same header (headerTitle/headerText, AddHeaderBlock(printWidth)),
        // scales (acpl/columnScale), row and column counts (RowCount/ColumnCount) and viewer (documentViewer); its male and
        // female set captions are the set buttons above.
        private int rowCount { get { return RowCount; } set { RowCount = value; } }
        private int columnCount { get { return ColumnCount; } set { ColumnCount = value; } }
        private DocumentViewer PageViewer { get { return documentViewer; } set { documentViewer = value; } }
        private Button MaleSetLabel { get { return RowsButton; } set { RowsButton = value; } }
        private Button FemaleSetLabel { get { return ColumnsButton; } set { ColumnsButton = value; } }
        // The span group as Fixedpagelayout.LanguageFonts (rowsLabel, columnsLabel, RowsComboBox, ColumnComboBox) and .xaml.cs
        // (columnLabel1, columnLabel2, columnValue, ColumnComboBox, then columnItem1..8) list it: the XAML's
        // SpanRibbonGroup in its order (RowLabel, ColumnLabel, RowComboBox, ColumnComboBox, the 8 buttons).
        // .xaml.cs's sign buttons are highlighted by DateOffsetSign 0/1 as Fixedpagelayout.RibbonHandlersAndMasters highlights AddOffsetButton/
        // SubtractOffsetButton.
        private Label rowsLabel { get { return RowLabel; } set { RowLabel = value; } }
        private Label columnsLabel { get { return ColumnLabel; } set { ColumnLabel = value; } }
        private ComboBox RowsComboBox { get { return RowComboBox; } set { RowComboBox = value; } }
        private Label columnLabel1 { get { return RowLabel; } set { RowLabel = value; } }
        private Label columnLabel2 { get { return ColumnLabel; } set { ColumnLabel = value; } }
        private ComboBox columnValue { get { return RowComboBox; } set { RowComboBox = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonButton columnItem1 { get { return InsertRowButton; } set { InsertRowButton = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonButton columnItem2 { get { return InsertColumnButton; } set { InsertColumnButton = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonButton columnItem3 { get { return RemoveRowButton; } set { RemoveRowButton = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonButton columnItem4 { get { return RemoveColumnButton; } set { RemoveColumnButton = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonButton columnItem5 { get { return MergeRowButton; } set { MergeRowButton = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonButton columnItem6 { get { return MergeColumnButton; } set { MergeColumnButton = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonButton columnItem7 { get { return RemoveRowSpanButton; } set { RemoveRowSpanButton = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonButton columnItem8 { get { return RemoveColumnSpanButton; } set { RemoveColumnSpanButton = value; } }
        private Button firstSignButton { get { return AddOffsetButton; } set { AddOffsetButton = value; } }
        private Button secondSignButton { get { return SubtractOffsetButton; } set { SubtractOffsetButton = value; } }
        // Clock toggle (Fixedpagelayout.RibbonHandlersAndMasters ToggleClock): the flag declared beside the refresh timer it starts and stops.
        private bool isClockRunning { get { return stateFlag14; } set { stateFlag14 = value; } }
        /// <summary>Set while the pages hold unsaved changes: the Closing handler (Fixedpagelayout.TabsClosingAndTableLists) saves them and shuts
        /// down; CloseApplication (Fixedpagelayout.RibbonHandlersAndMasters, promptOnClose) clears it before its own shutdown.</summary>
        private bool m_Modified;
        private bool promptOnClose { get { return m_Modified; } set { m_Modified = value; } }

        // Other pieces' names for elements of Fixedpagelayout.xaml (.xaml.cs lists the tab controls as
        // ChartTabControl, GraphTabs, Secondary, Tertiary: the XAML's four in order; its caption/combo/
        // edit rows column, font, encoding, vars, extra are the XAML's column, font, encoding, vars,
        // content rows, as the fields extraList and contentEditState name the same row).
        private TabControl SecondaryTabControl { get { return TableTabs; } set { TableTabs = value; } }
        private TabControl TertiaryTabControl { get { return ReportTabs; } set { ReportTabs = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonSplitButton FontSchemeButton { get { return FontSplitButton; } set { FontSplitButton = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGroup chartRibbonGroup { get { return ChartRibbonGroup; } set { ChartRibbonGroup = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGroup pageSetupGroup { get { return PageSetupGroup; } set { PageSetupGroup = value; } }
        private Grid previewGrid { get { return PreviewGrid; } set { PreviewGrid = value; } }
        private Label optionLabel { get { return OptionLabel; } set { OptionLabel = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory ayanamsaGallery { get { return AyanamsaGallery; } set { AyanamsaGallery = value; } }
        private Label columnLabel { get { return tableColumnLabel; } set { tableColumnLabel = value; } }
        private Label columnCaption { get { return tableColumnLabel; } set { tableColumnLabel = value; } }
        private Label fontCaption { get { return fontCaptionLabel; } set { fontCaptionLabel = value; } }
        private Label encodingCaption { get { return encodingLabel; } set { encodingLabel = value; } }
        private Label varsCaption { get { return varsLabel; } set { varsLabel = value; } }
        private Label extraCaption { get { return contentLabel; } set { contentLabel = value; } }
        private ComboBox extraCombo { get { return contentCombo; } set { contentCombo = value; } }
        private Button extraEditButton { get { return contentEditButton; } set { contentEditButton = value; } }
        private ComboBox cmbCloneTemplate { get { return TemplateListCombo; } set { TemplateListCombo = value; } }
        private TextBox cmbCloneTemplateName { get { return TemplateNameBox; } set { TemplateNameBox = value; } }

        // Fixedpagelayout.OptionGalleries builds one option gallery per astro option; the XAML holds the options tab's
        // split buttons and categories as numbered slots (the decompiled Connect names them no
        // otherwise): the galleries take them in the order Fixedpagelayout.OptionGalleries builds them, the chart style
        // (Fixedpagelayout.OptionGalleries chartStyleMenu, Fixedpagelayout.StyleAndAyanamsaGalleries ChartStyleButton/ChartStyleGallery) the 14th.
        private Microsoft.Windows.Controls.Ribbon.RibbonSplitButton varshphalMethodMenu { get { return OptionSplitButton1; } set { OptionSplitButton1 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory varshphalMethodGallery { get { return OptionCategory1; } set { OptionCategory1 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonSplitButton matchingStyleMenu { get { return OptionSplitButton2; } set { OptionSplitButton2 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory matchingStyleGallery { get { return OptionCategory2; } set { OptionCategory2 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonSplitButton planetOrderMenu { get { return OptionSplitButton3; } set { OptionSplitButton3 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory planetOrderGallery { get { return OptionCategory3; } set { OptionCategory3 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonSplitButton rasiOrderMenu { get { return OptionSplitButton4; } set { OptionSplitButton4 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory rasiOrderGallery { get { return OptionCategory4; } set { OptionCategory4 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonSplitButton houseMenu { get { return OptionSplitButton5; } set { OptionSplitButton5 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory houseGallery { get { return OptionCategory5; } set { OptionCategory5 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonSplitButton rahuMenu { get { return OptionSplitButton6; } set { OptionSplitButton6 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory rahuGallery { get { return OptionCategory6; } set { OptionCategory6 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonSplitButton calculationMenu { get { return OptionSplitButton7; } set { OptionSplitButton7 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory calculationGallery { get { return OptionCategory7; } set { OptionCategory7 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonSplitButton unpMenu { get { return OptionSplitButton8; } set { OptionSplitButton8 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory unpGallery { get { return OptionCategory8; } set { OptionCategory8 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonSplitButton calculationModeMenu { get { return OptionSplitButton9; } set { OptionSplitButton9 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory calculationModeGallery { get { return OptionCategory9; } set { OptionCategory9 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonSplitButton paddhatiMenu { get { return OptionSplitButton10; } set { OptionSplitButton10 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory paddhatiGallery { get { return OptionCategory10; } set { OptionCategory10 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonSplitButton combustionModeMenu { get { return OptionSplitButton11; } set { OptionSplitButton11 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory combustionModeGallery { get { return OptionCategory11; } set { OptionCategory11 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonSplitButton calanderModeMenu { get { return OptionSplitButton12; } set { OptionSplitButton12 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory calanderModeGallery { get { return OptionCategory12; } set { OptionCategory12 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonSplitButton ashtottariModeMenu { get { return OptionSplitButton13; } set { OptionSplitButton13 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory ashtottariModeGallery { get { return OptionCategory13; } set { OptionCategory13 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonSplitButton chartStyleMenu { get { return OptionSplitButton14; } set { OptionSplitButton14 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonSplitButton ChartStyleButton { get { return OptionSplitButton14; } set { OptionSplitButton14 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory ChartStyleGallery { get { return OptionCategory14; } set { OptionCategory14 = value; } }
        /// <summary>The option names that Fixedpagelayout.OptionGalleries loads from the language resource and its galleries show.</summary>
        private string[] astroConstantNames, planetOrderNames, rasiOrderNames, houseOrderNames, rahuNames, unpNames,
            calculationModeNames, combustionModeNames, calanderModeNames, ashtottariModeNames, matchingStyleNames,
            varshphalMethodNames, ChartStyleNames;
        private string[] chartStyleNames { get { return ChartStyleNames; } set { ChartStyleNames = value; } }

        /// <summary>
        /// Fixedpagelayout.OptionGalleries came from the astro options form (its messages name frmAstroOptions_Load):
        /// the window copies of the engine's options that its builders read, and the chart window it
        /// refreshes, which is this window.
        /// </summary>
        private bool optCalculationMode, optAshtakVarga, optRahu, optSunRise, optUnp;
        private char optAyanamsaName;
        private int modernCalculationFlag;
        private byte optChartStyle, optPaddhatiType, optMatchingStyle, optVarshphalMethod, optPlanetOrder, optRasiOrder,
            optHouse, optCalanderMode, optCombustionMode, optAshtottariMode;
        private Fixedpagelayout chartWindow { get { return this; } }

        /// <summary>The palette of the ribbon and panels, as some pieces name it.</summary>
        private static class ChartData
        {
            public static ThemePalette ChartPalette { get { return GlobalState.ThemeColors; } }
        }

        // The ribbon's tabs carry the names Fixedpagelayout.StyleAndAyanamsaGalleries's OnRibbonTabSelectionChanged looks up
        // ("Home", "print", "Help", "RBMasters", "RTPredictionMaster", "RBStatistics", "RBResearch",
        // "RTUtilities", "tempDesign"): Help is the tab F1 selects before loading the help document
        // (Fixedpagelayout.RibbonCommands HandleF1Key, once HomeTab); RBResearch is shown for package code 14 (Fixedpagelayout.WindowLoadAndColorSchemes, once ChartTab),
        // RBStatistics for code 17 and selected with the package-17 list (Fixedpagelayout.WindowLoadAndColorSchemes/Fixedpagelayout.TemplateListAndSets/Fixedpagelayout.ChartDataAndLoginDetails RBStatistics); RBMasters holds
        // the masters; tempDesign the template/design groups (the handler's design branch sets FontComboBox).
        // print (print, hidden in grid and compact mode), RTPredictionMaster and RTUtilities (RTUtilities, hidden
        // by HideRibbonTabs) were the remaining tabs in order; nothing in the sources tells more.
        private Microsoft.Windows.Controls.Ribbon.RibbonTab homeRibbonTab { get { return Home; } set { Home = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonTab HomeTab { get { return Help; } set { Help = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonTab ChartTab { get { return RBResearch; } set { RBResearch = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGroup MastersGroup { get { return MasterGroup; } set { MasterGroup = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGroup ChartGroup { get { return ChartRibbonGroup; } set { ChartRibbonGroup = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGroup DesignGroup { get { return TemplateRibbonGroup; } set { TemplateRibbonGroup = value; } }
        // The handler's help page is where Fixedpagelayout.ChartOptionsAndOrientation LoadHelpDocument loads the manuals (documentViewer in documentGrid); its
        // other-package selector is the template combo that LoadTemplateNames fills with the same list as
        // StyleCombo (Fixedpagelayout.RibbonHandlersAndMasters/Fixedpagelayout.TemplateListAndSets pass its index to LoadTemplatesForSelection as the handler passes ChartSelector's).
        private Grid HelpPanel { get { return documentGrid; } set { documentGrid = value; } }
        private DocumentViewer HelpViewer { get { return documentViewer; } set { documentViewer = value; } }
        private ComboBox ChartSelector { get { return TemplateComboBox; } set { TemplateComboBox = value; } }
        // The handler's views are the package numbers: in its design branch currentView 14 and 17 pick the
        // research and statistics controls exactly where Fixedpagelayout.RibbonHandlersAndMasters tests packageNumber 14 and 17; the view
        // it returns to is the package chosen in the package list (Fixedpagelayout.TemplateListAndSets selectedPackageNumber). 11 is the print form's package
        // type (Fixedpagelayout.LanguageAndSetNumbers). The print forms are built on the first visit to the print tab and when stale.
        private byte currentView { get { return packageNumber; } set { packageNumber = value; } }
        private byte previousView { get { return selectedPackageNumber; } set { selectedPackageNumber = value; } }
        private readonly byte researchView = 14, statisticsView = 17, reportView = 11;
        private bool printFormsBuilt, printFormsStale;

        // Multi_Window's LoadLanguageStrings loads the astro option names under the names of the options
        // form; Fixedpagelayout.OptionGalleries's galleries read the same resource lists under its own names
        // (AstroVarshPhalMethodNm, AstroMatchingStyleNm, AstroRahuNm, AstroUNPVisibleNm, AstroCombustOption,
        // AstroAshtottariOption, AstroCalendarTypeNm, AstroChartStyleNm, AstroOptConstantStr).
        private string[] ChartStyleStr { get { return varshphalMethodNames; } set { varshphalMethodNames = value; } }
        private string[] MatchingBIrthChartStyle { get { return matchingStyleNames; } set { matchingStyleNames = value; } }
        private string[] RahuKetu { get { return rahuNames; } set { rahuNames = value; } }
        private string[] AstroUranusNeptunePluto { get { return unpNames; } set { unpNames = value; } }
        private string[] AstroCombustOptn { get { return combustionModeNames; } set { combustionModeNames = value; } }
        private string[] AstroAshtottariAd { get { return ashtottariModeNames; } set { ashtottariModeNames = value; } }
        private string[] AstroCalTypeNames { get { return calanderModeNames; } set { calanderModeNames = value; } }
        private string[] astmpcls1 { get { return ChartStyleNames; } set { ChartStyleNames = value; } }
        private string[] OptionsLLStr { get { return astroConstantNames; } set { astroConstantNames = value; } }
        /// <summary>Resource lists LoadLanguageStrings loads that no piece reads under another name.</summary>
        private string[] LabelTypes, AstroControlPlanets, AstroControlPlanets3, AstroControlPlanets3LeoGuj, AstroDisplayStr;
        /// <summary>The installed packages' and languages' display names (LoadLanguageStrings); MyFixedpageLayout1
        /// binds the package combos (StyleFilterCombo, IndexComboBox) to RowsIndex and the five language combos to
        /// PackageIndex.</summary>
        private string[] PackageNames, LanguageNames;
        private string[] RowsIndex { get { return PackageNames; } set { PackageNames = value; } }
        private string[] PackageIndex { get { return LanguageNames; } set { LanguageNames = value; } }
        private bool isTemplateModified;

        // MyFixedpageLayout1's names: its page grid (LoadPageCharts fills it as Fixedpagelayout.WindowLoadAndColorSchemes BuildChartGrid fills HostGrid),
        // the ribbon whose height it takes off the page, its size/count/page galleries (FillSizeGallery sets
        // DaySplitButton's label, FillCountGallery MonthSplitButton's, FillPageGallery FontSizeButton's, whose
        // categories the XAML holds), the font-scheme button (FontSplitButton, labelled with FontSchemeName), the
        // template list and package it queries UserTemplate with (as LoadTemplateNames: TemplateComboBox, packageNumber), the row
        // picker (set with ColumnComboBox to the clicked chart's row/column), the package list combo (bound
        // with StyleFilterCombo), the two language combos beside OptionComboBox/LanguageComboBox/layoutComboBox
        // (order between them unknown), the charts' language (DisplayLanguageCode) and option flag (optionOnOff, as Fixedpagelayout.FixedPageFromChartGrid/Fixedpagelayout.ChartGridTemplateLoad).
        private Grid NormalLayoutGrd { get { return HostGrid; } set { HostGrid = value; } }
        private Microsoft.Windows.Controls.Ribbon.Ribbon ribbon1 { get { return MainRibbon; } set { MainRibbon = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory sizeRed { get { return DayGalleryCategory; } set { DayGalleryCategory = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory sizecgap { get { return MonthGalleryCategory; } set { MonthGalleryCategory = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory sizecgap2 { get { return FontSizeGalleryCategory; } set { FontSizeGalleryCategory = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonSplitButton cbopackage { get { return FontSplitButton; } set { FontSplitButton = value; } }
        private ComboBox cbotemplates { get { return TemplateComboBox; } set { TemplateComboBox = value; } }
        private byte currentModule { get { return packageNumber; } set { packageNumber = value; } }
        private ComboBox cboRows { get { return RowComboBox; } set { RowComboBox = value; } }
        private ComboBox IndexComboBox { get { return PackageComboBox; } set { PackageComboBox = value; } }
        private ComboBox cboBGColor { get { return ChartLanguageComboBox; } set { ChartLanguageComboBox = value; } }
        private ComboBox cbocolour { get { return TemplateLanguageComboBox; } set { TemplateLanguageComboBox = value; } }
        private byte langindex { get { return DisplayLanguageCode; } set { DisplayLanguageCode = value; } }
        private int showparam { get { return optionOnOff; } set { optionOnOff = value; } }
        /// <summary>Where the last chart was clicked (OnChartMouseDown), with its row span and the grid's size.</summary>
        private Point CurrentChartGridClickPoint;
        private int CurChartCurRowSpan, totRowCount, totColCount;

        // Fixedpagelayout.FixedPageWithHeader's print page (as Fixedpagelayout.FixedPageFromChartGrid's): PageDesign is "label,splitterThickness,fontsize,flag" (Fixedpagelayout.FixedPageFromChartGrid), so layoutOption is splitterThickness;
        // the layout type it tests for 14/16 is the package number; the option flag is optionOnOff; the header is the
        // package's name (Fixedpagelayout.FixedPageFromChartGrid takes it from DBPackageTypeNm, the package list's names) and the name text
        // beside the template list.
        private int layoutOption { get { return splitterThickness; } set { splitterThickness = value; } }
        private byte layoutType { get { return packageNumber; } set { packageNumber = value; } }
        private ComboBox SelectionCombo { get { return PackageComboBox; } set { PackageComboBox = value; } }
        private TextBox SelectionTextBox { get { return NameTextBox; } set { NameTextBox = value; } }
        /// <summary>The set numbers on the print page, each once; the ScreenMaster size the astro grid is drawn at.</summary>
        private ArrayList printSetNumbers;
        private double screenSizeWidth, screenSizeHeight;

        // Fixedpagelayout.TabsClosingAndTableLists mirrors Fixedpagelayout.TemplateListAndSets's package list: TemplatePackage/TemplateName are the package codes and names
        // (packageCodes, packageNameList), cbo_packagename the package combo (PackageComboBox), TemplatePackageType the package chosen (packageNumber)
        // and packagecode the selected one (selectedPackageNumber = packageNumber); its two template combos and the name box are the
        // pairs LoadTemplateNames fills (TemplateComboBox/NameTextBox, StyleCombo/StyleText). Its tab
        // controls after ChartTabControl are the package-14 and package-17 ones (TableTabs, ReportTabs), and
        // PageLanguage the charts' language (DisplayLanguageCode; .audit_fixed reads TabData's PageLanguage into DisplayLanguageCode).
        private byte[] TemplatePackage { get { return packageCodes; } set { packageCodes = value; } }
        private ArrayList TemplateName { get { return packageNameList; } set { packageNameList = value; } }
        private ComboBox cbo_packagename { get { return PackageComboBox; } set { PackageComboBox = value; } }
        private byte TemplatePackageType { get { return packageNumber; } set { packageNumber = value; } }
        private byte packagecode { get { return selectedPackageNumber; } set { selectedPackageNumber = value; } }
        private ComboBox cbo_userTemplateName { get { return TemplateComboBox; } set { TemplateComboBox = value; } }
        private ComboBox cboutl { get { return StyleCombo; } set { StyleCombo = value; } }
        private TextBox txtoth { get { return StyleText; } set { StyleText = value; } }
        private TabControl tabview2 { get { return TableTabs; } set { TableTabs = value; } }
        private TabControl tabview3 { get { return ReportTabs; } set { ReportTabs = value; } }
        private byte PageLanguage { get { return DisplayLanguageCode; } set { DisplayLanguageCode = value; } }
        /// <summary>Raised while Fixedpagelayout.TabsClosingAndTableLists syncs the combos from a tab; m_isChecked is never raised in the sources.</summary>
        private bool m_AddControlsAtRunTime, m_isChecked;
        /// <summary>The prediction table's schema lists, its order-by columns and header table name (Fixedpagelayout.TabsClosingAndTableLists, .Members).</summary>
        private DataTable dtTablesSchema, dtpredcolumns, dtpredsource;
        private string orderByExpr, predstr;

        // Fixedpagelayout.ColorsViewsAndPageTabs's names: the focused set (assigned to the charts' SetCurrentActiveSetNo as Fixedpagelayout.LanguageAndSetNumbers assigns
        // CurrentFocusedSetNo), the template package (as packageNumber), the research grid that ToggleGridChartView swaps with
        // GraphTabs (the package-14 tab control), and the path's last entry, which Fixedpagelayout.RecalculationAndResearchSave passes to
        // ApplyFilterMode where ChartDataBuilder passes the path array's last entry (as Fixedpagelayout.ColorsViewsAndPageTabs reads LoadLimit).
        private byte mPackage { get { return packageNumber; } set { packageNumber = value; } }
        private TabControl grdWindow { get { return TableTabs; } set { TableTabs = value; } }
        private int LoadLimit;
        private int FilterMode { get { return LoadLimit; } set { LoadLimit = value; } }
        /// <summary>Never raised in the sources: the header is taken from the page text whenever it is given.</summary>
        private bool blnSetHeader;

        // Names other screens use on the main window: BirthDetails re-enables the chart panel (HostGrid, as Fixedpagelayout.TemplateListAndSets
        // does when the set popup closes) and records the entry and a name change; LeoPrintAccount shows its
        // document in the main viewer (documentViewer); horary_master re-enables the chart tabs.
        internal Grid ControlPanel { get { return HostGrid; } set { HostGrid = value; } }
        internal int selNum;
        internal bool NameChange;
        internal DocumentViewer pdfViewer { get { return documentViewer; } set { documentViewer = value; } }
        internal TabControl CombinedChart_TabControl { get { return ChartTabControl; } set { ChartTabControl = value; } }
        // The chart panel that the set popup disables (Fixedpagelayout.LanguageAndSetNumbers HostGrid) is rowsGrid in Fixedpagelayout.StyleAndAyanamsaGalleries.
        private Grid rowsGrid { get { return HostGrid; } set { HostGrid = value; } }
        // Fixedpagelayout.StyleAndAyanamsaGalleries's print-ayanamsa and style galleries take the options tab's two free slots.
        private Microsoft.Windows.Controls.Ribbon.RibbonSplitButton PrintAyanamsaButton { get { return OptionSplitButton15; } set { OptionSplitButton15 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory PrintAyanamsaGallery { get { return OptionCategory15; } set { OptionCategory15 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonSplitButton StyleMenuButton { get { return OptionSplitButton16; } set { OptionSplitButton16 = value; } }
        private Microsoft.Windows.Controls.Ribbon.RibbonGalleryCategory StyleGallery { get { return OptionCategory16; } set { OptionCategory16 = value; } }

        /// <summary>Fixedpagelayout.SavedStateAndGroupLists's name for showing the statistics control's first levelCount rows with the given items
        /// (Fixedpagelayout.YogaLevelRows ShowLevelRows).</summary>
        private void ApplyLayoutMode(int levelCount, string[] items)
        {
            ShowLevelRows(levelCount, items);
        }
        // Fixedpagelayout.LanguageFonts's ApplyLanguageFonts ends with the statistics control's fonts (LayoutControls elsewhere).
        private YogaOnParticularsUserControl layoutControls { get { return yogaControl; } set { yogaControl = value; } }
        // LeoPrintingOpt.PdfPagesAndOptionChanges UpdateRibbonLabels copies each printing option's choice onto the main window's
        // option button: print ayanamsa (anki) 15, chart style (OptChartStyle) 14, StyleMaster style
        // (ChartStyleName) 16, Rahu (OptRahu) 6, varshphal method 1, combustion 11, ashtottari 13, calendar 12,
        // matching style 2, planet order 3, rasi order 4, house 5, paddhati 10 (the slots Fixedpagelayout.OptionGalleries builds them in).
        internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton btnAyanGrouprints { get { return OptionSplitButton15; } set { OptionSplitButton15 = value; } }
        internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton btnPStyleOnly { get { return OptionSplitButton14; } set { OptionSplitButton14 = value; } }
        internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton btnPStyle { get { return OptionSplitButton16; } set { OptionSplitButton16 = value; } }
        internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton btnStyleDisplayTalbes { get { return OptionSplitButton6; } set { OptionSplitButton6 = value; } }
        internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton btnAyanGroups { get { return OptionSplitButton1; } set { OptionSplitButton1 = value; } }
        internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton btnAstComnbutionTypes { get { return OptionSplitButton11; } set { OptionSplitButton11 = value; } }
        internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton btnstylelogics { get { return OptionSplitButton13; } set { OptionSplitButton13 = value; } }
        internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton btnPaddhatis { get { return OptionSplitButton12; } set { OptionSplitButton12 = value; } }
        internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton btnPrnAshtkStyles { get { return OptionSplitButton2; } set { OptionSplitButton2 = value; } }
        internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton btnAstPlanetOrds { get { return OptionSplitButton3; } set { OptionSplitButton3 = value; } }
        internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton btnAstRasiOrds { get { return OptionSplitButton4; } set { OptionSplitButton4 = value; } }
        internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton btnAstHouses { get { return OptionSplitButton5; } set { OptionSplitButton5 = value; } }
        internal Microsoft.Windows.Controls.Ribbon.RibbonSplitButton btnAstPadhatiMethods { get { return OptionSplitButton10; } set { OptionSplitButton10 = value; } }
    }
}

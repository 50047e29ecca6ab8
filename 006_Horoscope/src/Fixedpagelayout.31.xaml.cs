using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using Serialization = System.Windows.Xps.Serialization;
using System.IO.Packaging;
using System.Windows.Documents;
using System.Windows.Documents.Serialization;
using System.Printing;
using System.Diagnostics;

using System.Xml;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Xps;
using System.Management;
using System.Data;
using System.Threading;
using Microsoft.Win32;
using Microsoft.Windows.Controls.Ribbon;
using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.AcroForms;

using DallaRa;
using Newtonsoft.Json;

using System.Data.SQLite;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Fixedpagelayout.xaml
    /// </summary>
    public sealed partial class Fixedpagelayout : Window, IComponentConnector
    {
        /// <summary>
        /// Each connection id matches one named element in the XAML. Every case returns, so
        /// isInitialized is set only for an id with no case.
        /// </summary>
        void IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((Fixedpagelayout)target).Loaded += OnWindowLoaded;
                    ((Fixedpagelayout)target).Closing += OnWindowClosing;
                    ((Fixedpagelayout)target).KeyDown += HandleF1Key;
                    ((Fixedpagelayout)target).SizeChanged += HandleSizeChanged;
                    return;
                case 2:
                    MainLayoutGrid = (Grid)target;
                    return;
                case 3:
                    MainRibbon = (Microsoft.Windows.Controls.Ribbon.Ribbon)target;
                    MainRibbon.SelectionChanged += OnRibbonTabSelectionChanged;
                    MainRibbon.MouseDoubleClick += HandleEmptyClick;
                    return;
                case 4:
                    homeRibbonTab = (RibbonTab)target;
                    return;
                case 5:
                    ChartRibbonGroup = (RibbonGroup)target;
                    return;
                case 6:
                    ((RibbonButton)target).Click += ReloadNameLists;
                    return;
                case 7:
                    StyleFilterCombo = (ComboBox)target;
                    StyleFilterCombo.SelectionChanged += OnStyleFilterChanged;
                    return;
                case 8:
                    StyleCombo = (ComboBox)target;
                    StyleCombo.SelectionChanged += OnStyleChanged;
                    return;
                case 9:
                    StyleText = (TextBox)target;
                    StyleText.MouseDoubleClick += OnSizeTextMouseDown;
                    return;
                case 10:
                    layoutComboBox = (ComboBox)target;
                    layoutComboBox.SelectionChanged += OnLayoutChanged;
                    return;
                case 11:
                    ((Image)target).MouseLeftButtonDown += LaunchOnScreenKeyboard;
                    return;
                case 12:
                    LanguageComboBox = (ComboBox)target;
                    LanguageComboBox.SelectionChanged += OnLanguageSelectionChanged;
                    return;
                case 13:
                    BirthYearSplitButton = (RibbonSplitButton)target;
                    BirthYearSplitButton.PreviewMouseLeftButtonDown += OnGalleryMouseDown;
                    return;
                case 14:
                    FirstYearCategory = (RibbonGalleryCategory)target;
                    return;
                case 15:
                    YearSplitButton = (RibbonSplitButton)target;
                    YearSplitButton.PreviewMouseLeftButtonDown += OnYearGalleryLoaded;
                    return;
                case 16:
                    YearGalleryCategory = (RibbonGalleryCategory)target;
                    return;
                case 17:
                    AyanamsaSplitButton = (RibbonSplitButton)target;
                    return;
                case 18:
                    AyanamsaGalleryCategory = (RibbonGalleryCategory)target;
                    return;
                case 19:
                    CollapseRibbonButton = (RibbonButton)target;
                    CollapseRibbonButton.Click += ToggleRibbonCollapse;
                    return;
                case 20:
                    OptionsRibbonGroup = (RibbonGroup)target;
                    return;
                case 21:
                    PageRibbonGroup = (RibbonGroup)target;
                    return;
                case 22:
                    ((Image)target).MouseLeftButtonDown += RefreshPageSelection;
                    return;
                case 23:
                    PackageRibbonGroup = (RibbonGroup)target;
                    return;
                case 24:
                    PackageLabel = (Label)target;
                    return;
                case 25:
                    PackageComboBox = (ComboBox)target;
                    PackageComboBox.SelectionChanged += OnPackageSelectionChanged;
                    return;
                case 26:
                    ((Image)target).MouseLeftButtonDown += RefreshPageSelection;
                    return;
                case 27:
                    TemplateLabel = (Label)target;
                    return;
                case 28:
                    TemplateComboBox = (ComboBox)target;
                    TemplateComboBox.SelectionChanged += OnTemplateComboChanged;
                    return;
                case 29:
                    NameTextBox = (TextBox)target;
                    NameTextBox.MouseDoubleClick += OnSizeTextMouseDown;
                    return;
                case 30:
                    LanguageRibbonGroup = (RibbonGroup)target;
                    return;
                case 31:
                    ((Image)target).MouseLeftButtonDown += LaunchOnScreenKeyboard;
                    return;
                case 32:
                    OptionLabel = (Label)target;
                    return;
                case 33:
                    OptionComboBox = (ComboBox)target;
                    OptionComboBox.SelectionChanged += OnOptionSelectionChanged;
                    return;
                case 34:
                    ChartLanguageLabel = (Label)target;
                    return;
                case 35:
                    ChartLanguageComboBox = (ComboBox)target;
                    ChartLanguageComboBox.SelectionChanged += OnChartLanguageChanged;
                    return;
                case 36:
                    StartYearGroup = (RibbonGroup)target;
                    return;
                case 37:
                    StartYearSplitButton = (RibbonSplitButton)target;
                    StartYearSplitButton.PreviewMouseLeftButtonDown += OnStartYearGalleryMouseDown;
                    return;
                case 38:
                    StartYearCategory = (RibbonGalleryCategory)target;
                    return;
                case 39:
                    YearRibbonGroup = (RibbonGroup)target;
                    return;
                case 40:
                    YearGallerySplitButton = (RibbonSplitButton)target;
                    YearGallerySplitButton.PreviewMouseLeftButtonDown += OnYearGalleryMouseDown;
                    return;
                case 41:
                    YearGallery = (RibbonGalleryCategory)target;
                    return;
                case 42:
                    SystemRibbonGroup = (RibbonGroup)target;
                    return;
                case 43:
                    SystemSplitButton = (RibbonSplitButton)target;
                    return;
                case 44:
                    SystemGalleryCategory = (RibbonGalleryCategory)target;
                    return;
                case 45:
                    AyanamsaRibbonGroup = (RibbonGroup)target;
                    return;
                case 46:
                    AyanamsaSplitButtonMain = (RibbonSplitButton)target;
                    return;
                case 47:
                    AyanamsaGallery = (RibbonGalleryCategory)target;
                    return;
                case 48:
                    OrientationRibbonGroup = (RibbonGroup)target;
                    return;
                case 49:
                    LandscapeRibbonButton = (RibbonButton)target;
                    LandscapeRibbonButton.Click += OnLandscapeSelected;
                    return;
                case 50:
                    DateOffsetGroup = (RibbonGroup)target;
                    return;
                case 51:
                    SetNumberButton = (Button)target;
                    SetNumberButton.Click += CycleSetNumber;
                    return;
                case 52:
                    SetNumberLabel = (Label)target;
                    return;
                case 53:
                    ClockButton = (RibbonButton)target;
                    ClockButton.Click += ToggleClock;
                    return;
                case 54:
                    OffsetUnitPanel = (StackPanel)target;
                    return;
                case 55:
                    SlotButton1 = (Button)target;
                    SlotButton1.Click += SelectYearUnit;
                    return;
                case 56:
                    SlotButton2 = (Button)target;
                    SlotButton2.Click += SelectMonthUnit;
                    return;
                case 57:
                    SlotButton3 = (Button)target;
                    SlotButton3.Click += SelectDayUnit;
                    return;
                case 58:
                    SlotButton4 = (Button)target;
                    SlotButton4.Click += SelectHourUnit;
                    return;
                case 59:
                    SlotButton5 = (Button)target;
                    SlotButton5.Click += SelectMinuteUnit;
                    return;
                case 60:
                    SlotButton6 = (Button)target;
                    SlotButton6.Click += SelectSecondUnit;
                    return;
                case 61:
                    OffsetTextBox = (TextBox)target;
                    return;
                case 62:
                    AddOffsetButton = (Button)target;
                    AddOffsetButton.Click += OnAddOffsetClick;
                    return;
                case 63:
                    SubtractOffsetButton = (Button)target;
                    SubtractOffsetButton.Click += OnSubtractOffsetClick;
                    return;
                case 64:
                    RibbonToggleGroup = (RibbonGroup)target;
                    return;
                case 65:
                    CollapseRibbonButton2 = (RibbonButton)target;
                    CollapseRibbonButton2.Click += ToggleRibbonCollapse;
                    return;
                case 66:
                    OptionsRibbonTab = (RibbonTab)target;
                    return;
                case 67:
                    ReloadOptionsGroup = (RibbonGroup)target;
                    return;
                case 68:
                    ReloadOptionsButton = (RibbonButton)target;
                    ReloadOptionsButton.Click += ReloadOptions;
                    return;
                case 69:
                    SaveOptionsGroup = (RibbonGroup)target;
                    return;
                case 70:
                    SaveOptionsButton = (RibbonButton)target;
                    SaveOptionsButton.Click += ConfirmSaveOptions;
                    return;
                case 71:
                    AyanamsaSecondaryGroup = (RibbonGroup)target;
                    return;
                case 72:
                    AyanamsaSplitButtonSecondary = (RibbonSplitButton)target;
                    return;
                case 73:
                    AyanamsaSecondaryCategory = (RibbonGalleryCategory)target;
                    return;
                case 74:
                    OptionGroup1 = (RibbonGroup)target;
                    return;
                case 75:
                    OptionSplitButton1 = (RibbonSplitButton)target;
                    return;
                case 76:
                    OptionCategory1 = (RibbonGalleryCategory)target;
                    return;
                case 77:
                    OptionGroup2 = (RibbonGroup)target;
                    return;
                case 78:
                    OptionSplitButton2 = (RibbonSplitButton)target;
                    return;
                case 79:
                    OptionCategory2 = (RibbonGalleryCategory)target;
                    return;
                case 80:
                    OptionGroup3 = (RibbonGroup)target;
                    return;
                case 81:
                    OptionSplitButton3 = (RibbonSplitButton)target;
                    return;
                case 82:
                    OptionCategory3 = (RibbonGalleryCategory)target;
                    return;
                case 83:
                    OptionGroup4 = (RibbonGroup)target;
                    return;
                case 84:
                    OptionSplitButton4 = (RibbonSplitButton)target;
                    return;
                case 85:
                    OptionCategory4 = (RibbonGalleryCategory)target;
                    return;
                case 86:
                    OptionGroup5 = (RibbonGroup)target;
                    return;
                case 87:
                    OptionSplitButton5 = (RibbonSplitButton)target;
                    return;
                case 88:
                    OptionCategory5 = (RibbonGalleryCategory)target;
                    return;
                case 89:
                    OptionGroup6 = (RibbonGroup)target;
                    return;
                case 90:
                    OptionSplitButton6 = (RibbonSplitButton)target;
                    return;
                case 91:
                    OptionCategory6 = (RibbonGalleryCategory)target;
                    return;
                case 92:
                    OptionGroup7 = (RibbonGroup)target;
                    return;
                case 93:
                    OptionSplitButton7 = (RibbonSplitButton)target;
                    return;
                case 94:
                    OptionCategory7 = (RibbonGalleryCategory)target;
                    return;
                case 95:
                    OptionGroup8 = (RibbonGroup)target;
                    return;
                case 96:
                    OptionSplitButton8 = (RibbonSplitButton)target;
                    return;
                case 97:
                    OptionCategory8 = (RibbonGalleryCategory)target;
                    return;
                case 98:
                    OptionGroup9 = (RibbonGroup)target;
                    return;
                case 99:
                    OptionSplitButton9 = (RibbonSplitButton)target;
                    return;
                case 100:
                    OptionCategory9 = (RibbonGalleryCategory)target;
                    return;
                case 101:
                    OptionGroup10 = (RibbonGroup)target;
                    return;
                case 102:
                    OptionSplitButton10 = (RibbonSplitButton)target;
                    return;
                case 103:
                    OptionCategory10 = (RibbonGalleryCategory)target;
                    return;
                case 104:
                    OptionGroup11 = (RibbonGroup)target;
                    return;
                case 105:
                    OptionSplitButton11 = (RibbonSplitButton)target;
                    return;
                case 106:
                    OptionCategory11 = (RibbonGalleryCategory)target;
                    return;
                case 107:
                    OptionGroup12 = (RibbonGroup)target;
                    return;
                case 108:
                    OptionSplitButton12 = (RibbonSplitButton)target;
                    return;
                case 109:
                    OptionCategory12 = (RibbonGalleryCategory)target;
                    return;
                case 110:
                    OptionGroup13 = (RibbonGroup)target;
                    return;
                case 111:
                    OptionSplitButton13 = (RibbonSplitButton)target;
                    return;
                case 112:
                    OptionCategory13 = (RibbonGalleryCategory)target;
                    return;
                case 113:
                    OptionSplitButton14 = (RibbonSplitButton)target;
                    return;
                case 114:
                    OptionCategory14 = (RibbonGalleryCategory)target;
                    return;
                case 115:
                    OptionSplitButton15 = (RibbonSplitButton)target;
                    return;
                case 116:
                    OptionCategory15 = (RibbonGalleryCategory)target;
                    return;
                case 117:
                    OptionSplitButton16 = (RibbonSplitButton)target;
                    return;
                case 118:
                    OptionCategory16 = (RibbonGalleryCategory)target;
                    return;
                case 119:
                    DefaultsGroup = (RibbonGroup)target;
                    return;
                case 120:
                    RestoreDefaultsButton = (RibbonButton)target;
                    RestoreDefaultsButton.Click += RestoreDefaults;
                    return;
                case 121:
                    TemplateRibbonTab = (RibbonTab)target;
                    return;
                case 122:
                    TemplateRibbonGroup = (RibbonGroup)target;
                    return;
                case 123:
                    NewTemplateButton = (RibbonButton)target;
                    NewTemplateButton.Click += OnNewTemplateClick;
                    return;
                case 124:
                    RenameTemplateButton = (RibbonButton)target;
                    RenameTemplateButton.Click += OnRenameTemplateClick;
                    return;
                case 125:
                    SaveTemplateButton = (RibbonButton)target;
                    SaveTemplateButton.Click += OnSaveTemplateClicked;
                    return;
                case 126:
                    DeleteTemplateButton = (RibbonButton)target;
                    DeleteTemplateButton.Click += OnDeleteTemplateClick;
                    return;
                case 127:
                    EqualizeGridButton = (RibbonButton)target;
                    EqualizeGridButton.Click += EqualizeGrid;
                    return;
                case 128:
                    ResearchRibbonGroup = (RibbonGroup)target;
                    return;
                case 129:
                    ResearchTypeLabel = (Label)target;
                    return;
                case 130:
                    FontComboBox = (ComboBox)target;
                    FontComboBox.SelectionChanged += OnResearchTypeChanged;
                    return;
                case 131:
                    ((Image)target).MouseLeftButtonDown += OpenNamedTemplate;
                    return;
                case 132:
                    TemplateListLabel = (Label)target;
                    return;
                case 133:
                    TemplateListCombo = (ComboBox)target;
                    TemplateListCombo.SelectionChanged += OnTemplateSelectionChanged;
                    return;
                case 134:
                    TemplateNameBox = (TextBox)target;
                    TemplateNameBox.MouseDoubleClick += OpenNamedTemplate;
                    return;
                case 135:
                    TemplateLanguageGroup = (RibbonGroup)target;
                    return;
                case 136:
                    TemplateLanguageLabel = (Label)target;
                    return;
                case 137:
                    TemplateLanguageComboBox = (ComboBox)target;
                    TemplateLanguageComboBox.SelectionChanged += OnTemplateLanguageChanged;
                    return;
                case 138:
                    SpanRibbonGroup = (RibbonGroup)target;
                    return;
                case 139:
                    RowLabel = (Label)target;
                    return;
                case 140:
                    ColumnLabel = (Label)target;
                    return;
                case 141:
                    RowComboBox = (ComboBox)target;
                    return;
                case 142:
                    ColumnComboBox = (ComboBox)target;
                    return;
                case 143:
                    InsertRowButton = (RibbonButton)target;
                    InsertRowButton.Click += ConfirmInsertRow;
                    return;
                case 144:
                    InsertColumnButton = (RibbonButton)target;
                    InsertColumnButton.Click += ConfirmInsertColumn;
                    return;
                case 145:
                    RemoveRowButton = (RibbonButton)target;
                    RemoveRowButton.Click += ConfirmRemoveRow;
                    return;
                case 146:
                    RemoveColumnButton = (RibbonButton)target;
                    RemoveColumnButton.Click += ConfirmRemoveColumn;
                    return;
                case 147:
                    MergeRowButton = (RibbonButton)target;
                    MergeRowButton.Click += ConfirmMergeRow;
                    return;
                case 148:
                    MergeColumnButton = (RibbonButton)target;
                    MergeColumnButton.Click += ConfirmMergeColumn;
                    return;
                case 149:
                    RemoveRowSpanButton = (RibbonButton)target;
                    RemoveRowSpanButton.Click += RemoveRowSpan;
                    return;
                case 150:
                    RemoveColumnSpanButton = (RibbonButton)target;
                    RemoveColumnSpanButton.Click += RemoveColumnSpan;
                    return;
                case 151:
                    SpanTextBox = (TextBox)target;
                    return;
                case 152:
                    DateRibbonGroup = (RibbonGroup)target;
                    return;
                case 153:
                    DaySplitButton = (RibbonSplitButton)target;
                    DaySplitButton.PreviewMouseLeftButtonDown += OnDayGalleryMouseDown;
                    return;
                case 154:
                    DayGalleryCategory = (RibbonGalleryCategory)target;
                    return;
                case 155:
                    MonthSplitButton = (RibbonSplitButton)target;
                    MonthSplitButton.PreviewMouseLeftButtonDown += EnsureCountGallery;
                    return;
                case 156:
                    MonthGalleryCategory = (RibbonGalleryCategory)target;
                    return;
                case 157:
                    FontSizeButton = (RibbonSplitButton)target;
                    FontSizeButton.PreviewMouseLeftButtonDown += OnFontSizeGalleryMouseDown;
                    return;
                case 158:
                    FontSizeGalleryCategory = (RibbonGalleryCategory)target;
                    return;
                case 159:
                    TableViewButton = (RibbonButton)target;
                    TableViewButton.Click += ToggleTableView;
                    return;
                case 160:
                    SchemeRibbonGroup = (RibbonGroup)target;
                    return;
                case 161:
                    SchemeSplitButton = (RibbonSplitButton)target;
                    SchemeSplitButton.PreviewMouseLeftButtonDown += OnSchemeGalleryMouseDown;
                    return;
                case 162:
                    SchemeGalleryCategory = (RibbonGalleryCategory)target;
                    return;
                case 163:
                    FontRibbonGroup = (RibbonGroup)target;
                    return;
                case 164:
                    FontSplitButton = (RibbonSplitButton)target;
                    FontSplitButton.PreviewMouseLeftButtonDown += LoadFontsIfEmpty;
                    return;
                case 165:
                    FontGalleryCategory = (RibbonGalleryCategory)target;
                    return;
                case 166:
                    PageSetupGroup = (RibbonGroup)target;
                    return;
                case 167:
                    OrientationGroup = (RibbonGroup)target;
                    return;
                case 168:
                    PortraitButton = (RibbonButton)target;
                    PortraitButton.Click += OnPortraitSelected;
                    return;
                case 169:
                    LandscapeButton = (RibbonButton)target;
                    LandscapeButton.Click += OnLandscapeSelected;
                    return;
                case 170:
                    PageRibbonTab = (RibbonTab)target;
                    return;
                case 171:
                    MasterRibbonTab = (RibbonTab)target;
                    return;
                case 172:
                    MasterGroup = (RibbonGroup)target;
                    return;
                case 173:
                    GaneshMasterButton = (RibbonButton)target;
                    GaneshMasterButton.Click += ShowGaneshMaster;
                    return;
                case 174:
                    DataMasterButton = (RibbonButton)target;
                    DataMasterButton.Click += ShowDataMaster;
                    return;
                case 175:
                    DataSyncButton = (RibbonButton)target;
                    DataSyncButton.Click += ShowDataSyncView;
                    return;
                case 176:
                    MasterSeparator1 = (RibbonSeparator)target;
                    return;
                case 177:
                    GraphViewButton = (RibbonButton)target;
                    GraphViewButton.Click += ToggleGraphView;
                    return;
                case 178:
                    MasterSeparator2 = (RibbonSeparator)target;
                    return;
                case 179:
                    AstrologerMasterButton = (RibbonButton)target;
                    AstrologerMasterButton.Click += ShowAstrologerMaster;
                    return;
                case 180:
                    TextPageMasterButton = (RibbonButton)target;
                    TextPageMasterButton.Click += ShowTextPageMaster;
                    return;
                case 181:
                    MasterSeparator3 = (RibbonSeparator)target;
                    return;
                case 182:
                    AyanamsaMasterButton = (RibbonButton)target;
                    AyanamsaMasterButton.Click += ShowAyanamsaMaster;
                    return;
                case 183:
                    MassOfPlanetsButton = (RibbonButton)target;
                    MassOfPlanetsButton.Click += ShowMassOfPlanetsView;
                    return;
                case 184:
                    MasterSeparator4 = (RibbonSeparator)target;
                    return;
                case 185:
                    ChartStyleMasterButton = (RibbonButton)target;
                    ChartStyleMasterButton.Click += ShowChartStyleMaster;
                    return;
                case 186:
                    DisplayMasterGroup = (RibbonGroup)target;
                    return;
                case 187:
                    ColourMasterButton = (RibbonButton)target;
                    ColourMasterButton.Click += ShowColourMaster;
                    return;
                case 188:
                    FontMasterButton = (RibbonButton)target;
                    FontMasterButton.Click += ShowFontMaster;
                    return;
                case 189:
                    PageMasterGroup = (RibbonGroup)target;
                    return;
                case 190:
                    PageBindingButton = (RibbonButton)target;
                    PageBindingButton.Click += ShowPageBinding;
                    return;
                case 191:
                    PageSeparator1 = (RibbonSeparator)target;
                    return;
                case 192:
                    PageDesignSetupButton = (RibbonButton)target;
                    PageDesignSetupButton.Click += ShowPageDesignSetup;
                    return;
                case 193:
                    PageSeparator2 = (RibbonSeparator)target;
                    return;
                case 194:
                    PageMasterButton = (RibbonButton)target;
                    PageMasterButton.Click += ShowPageMaster;
                    return;
                case 195:
                    PageSeparator3 = (RibbonSeparator)target;
                    return;
                case 196:
                    ModelMasterButton = (RibbonButton)target;
                    ModelMasterButton.Click += ShowModelMaster;
                    return;
                case 197:
                    FestivalGroup = (RibbonGroup)target;
                    return;
                case 198:
                    FestivalMasterButton = (RibbonButton)target;
                    FestivalMasterButton.Click += ShowFestivalMaster;
                    return;
                case 199:
                    CorrectionGroup = (RibbonGroup)target;
                    return;
                case 200:
                    TimeCorrectionButton = (RibbonButton)target;
                    TimeCorrectionButton.Click += ShowTimeCorrection;
                    return;
                case 201:
                    HoraryGroup = (RibbonGroup)target;
                    return;
                case 202:
                    HoraryMasterButton = (RibbonButton)target;
                    HoraryMasterButton.Click += ShowHoraryMaster;
                    return;
                case 203:
                    HorarySeparator1 = (RibbonSeparator)target;
                    return;
                case 204:
                    MuhurtaMasterButton = (RibbonButton)target;
                    MuhurtaMasterButton.Click += ShowMuhurtaMaster;
                    return;
                case 205:
                    HorarySeparator2 = (RibbonSeparator)target;
                    return;
                case 206:
                    TransitMasterButton = (RibbonButton)target;
                    TransitMasterButton.Click += ShowTransitMaster;
                    return;
                case 207:
                    ReportRibbonTab = (RibbonTab)target;
                    return;
                case 208:
                    ReportPanel = (StackPanel)target;
                    return;
                case 209:
                    ChartTab = (RibbonTab)target;
                    return;
                case 210:
                    ChartPanel = (StackPanel)target;
                    return;
                case 211:
                    TableRibbonTab = (RibbonTab)target;
                    return;
                case 212:
                    TablePanel = (StackPanel)target;
                    return;
                case 213:
                    GraphRibbonTab = (RibbonTab)target;
                    return;
                case 214:
                    GraphPanel = (StackPanel)target;
                    return;
                case 215:
                    HomeTab = (RibbonTab)target;
                    return;
                case 216:
                    PanelGroup = (RibbonGroup)target;
                    return;
                case 217:
                    PanelOneButton = (RibbonButton)target;
                    PanelOneButton.Click += SwitchToPanelOne;
                    return;
                case 218:
                    PanelZeroButton = (RibbonButton)target;
                    PanelZeroButton.Click += SwitchToPanelZero;
                    return;
                case 219:
                    AboutGroup = (RibbonGroup)target;
                    return;
                case 220:
                    AboutButton = (RibbonButton)target;
                    AboutButton.Click += ShowAbout;
                    return;
                case 221:
                    HelpGroup = (RibbonGroup)target;
                    return;
                case 222:
                    HelpButton = (RibbonButton)target;
                    HelpButton.Click += ShowHelp;
                    return;
                case 223:
                    UpdateGroup = (RibbonGroup)target;
                    return;
                case 224:
                    CheckUpdateButton = (RibbonButton)target;
                    CheckUpdateButton.Click += CheckForUpdate;
                    return;
                case 225:
                    HelpRibbonTab = (RibbonTab)target;
                    return;
                case 226:
                    PageHostGrid = (Grid)target;
                    PageHostGrid.SizeChanged += OnSizeChanged;
                    return;
                case 227:
                    RowsButton = (Button)target;
                    RowsButton.Click += OnRowsClick;
                    return;
                case 228:
                    ColumnsButton = (Button)target;
                    ColumnsButton.Click += OnColumnsClick;
                    return;
                case 229:
                    OpenButton = (Button)target;
                    OpenButton.Click += OnOpenClick;
                    return;
                case 230:
                    PageViewbox = (Viewbox)target;
                    return;
                case 231:
                    PreviewGrid = (Grid)target;
                    PreviewGrid.SizeChanged += OnPreviewGridSizeChanged;
                    return;
                case 232:
                    StatusLabel = (Label)target;
                    return;
                case 233:
                    SetPopup = (Popup)target;
                    return;
                case 234:
                    InfoPopup = (Popup)target;
                    return;
                case 235:
                    ChartTabControl = (TabControl)target;
                    return;
                case 236:
                    GraphTabs = (TabControl)target;
                    return;
                case 237:
                    TableTabs = (TabControl)target;
                    return;
                case 238:
                    ReportTabs = (TabControl)target;
                    return;
                case 239:
                    contentGrid = (Grid)target;
                    return;
                case 240:
                    graphGrid = (Grid)target;
                    return;
                case 241:
                    chartHostGrid = (Grid)target;
                    return;
                case 242:
                    tableHostGrid = (Grid)target;
                    return;
                case 243:
                    splitter1 = (GridSplitter)target;
                    return;
                case 244:
                    splitter2 = (GridSplitter)target;
                    return;
                case 245:
                    splitter3 = (GridSplitter)target;
                    return;
                case 246:
                    splitter4 = (GridSplitter)target;
                    return;
                case 247:
                    splitter5 = (GridSplitter)target;
                    return;
                case 248:
                    splitter6 = (GridSplitter)target;
                    return;
                case 249:
                    AccountPanel = (Grid)target;
                    return;
                case 250:
                    settingsGrid = (Grid)target;
                    return;
                case 251:
                    documentGrid = (Grid)target;
                    return;
                case 252:
                    documentViewer = (DocumentViewer)target;
                    return;
                case 253:
                    tableEditorGrid = (Grid)target;
                    return;
                case 254:
                    tableOptionsGrid = (Grid)target;
                    return;
                case 255:
                    tableColumnLabel = (Label)target;
                    return;
                case 256:
                    columnCombo = (ComboBox)target;
                    columnCombo.SelectionChanged += OnColumnSelectionChanged;
                    return;
                case 257:
                    fontLabel = (Label)target;
                    return;
                case 258:
                    previewFontCombo = (ComboBox)target;
                    previewFontCombo.SelectionChanged += OnPreviewFontChanged;
                    return;
                case 259:
                    widthLabel = (Label)target;
                    return;
                case 260:
                    widthCombo = (ComboBox)target;
                    widthCombo.SelectionChanged += OnWidthChanged;
                    return;
                case 261:
                    tableBorder = (Border)target;
                    return;
                case 262:
                    tableScrollViewer = (ScrollViewer)target;
                    return;
                case 263:
                    tableTextBlock = (TextBlock)target;
                    return;
                case 264:
                    fontCaptionLabel = (Label)target;
                    return;
                case 265:
                    fontTextBox = (TextBox)target;
                    return;
                case 266:
                    fontCombo = (ComboBox)target;
                    fontCombo.SelectionChanged += OnFontChanged;
                    return;
                case 267:
                    fontEditButton = (Button)target;
                    fontEditButton.Click += ToggleFontEdit;
                    return;
                case 268:
                    encodingLabel = (Label)target;
                    return;
                case 269:
                    encodingTextBox = (TextBox)target;
                    return;
                case 270:
                    encodingCombo = (ComboBox)target;
                    encodingCombo.SelectionChanged += OnEncodingChanged;
                    return;
                case 271:
                    encodingEditButton = (Button)target;
                    encodingEditButton.Click += ToggleEncodingEdit;
                    return;
                case 272:
                    varsLabel = (Label)target;
                    return;
                case 273:
                    varsTextBox = (TextBox)target;
                    return;
                case 274:
                    varsCombo = (ComboBox)target;
                    varsCombo.SelectionChanged += OnVarsChanged;
                    return;
                case 275:
                    varsEditButton = (Button)target;
                    varsEditButton.Click += ToggleVarsEdit;
                    return;
                case 276:
                    contentLabel = (Label)target;
                    return;
                case 277:
                    contentCombo = (ComboBox)target;
                    return;
                case 278:
                    contentEditButton = (Button)target;
                    contentEditButton.Click += ToggleContentEdit;
                    return;
                case 279:
                    previewRichTextBox = (RichTextBox)target;
                    return;
                case 280:
                    previewDocument = (FlowDocument)target;
                    return;
                case 281:
                    contentBorder = (Border)target;
                    return;
                case 282:
                    previewTextBlock = (TextBlock)target;
                    return;
                case 283:
                    contentApplyButton = (Button)target;
                    contentApplyButton.Click += UpdateHeaders;
                    return;
                case 284:
                    notesEditButton = (Button)target;
                    notesEditButton.Click += OnSecondPlaceholderClick;
                    return;
                case 285:
                    ResultBox = (RichTextBox)target;
                    return;
                case 286:
                    notesDocument = (FlowDocument)target;
                    return;
                case 287:
                    printGrid = (Grid)target;
                    return;
                case 288:
                    printButtonPanel = (StackPanel)target;
                    return;
                case 289:
                    printButton = (Button)target;
                    printButton.Click += PrintDocumentPreview;
                    return;
                case 290:
                    emailButton = (Button)target;
                    emailButton.Click += OnEmailClick;
                    return;
                case 291:
                    pdfButton = (Button)target;
                    pdfButton.Click += OnPdfClick;
                    return;
                case 292:
                    viewModeButton = (Button)target;
                    viewModeButton.Click += OnViewModeClick;
                    return;
            }
            isInitialized = true;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a single-quoted SQL literal. For
        /// example, O'Neil becomes O''Neil. A null value converts to an empty string.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Doubles closing brackets so the name can sit inside [ ] as an identifier. For example,
        /// a]b becomes a]]b. A null name becomes an empty string.
        /// </summary>
        private static string SqlName(string name)
        {
            return (name ?? "").Replace("]", "]]");
        }

        /// <summary>
        /// promptOnClose is cleared before Shutdown so that the Closing handler sees it unset while
        /// this window is closed by the shutdown.
        /// </summary>
        private void CloseApplication()
        {
            promptOnClose = false;
            Application.Current.Shutdown();
        }

        private void OnStyleFilterChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdating)
                return;
            // The active template is dropped before the package changes. A template grid reloads
            // only if the list has entries.
            activeTemplate = null;
            packageNumber = packageCodes[StyleFilterCombo.SelectedIndex];
            selectedPackageNumber = packageNumber;
            SyncPackageSelection();
            if (TemplateComboBox.Items.Count > 0)
                LoadTemplateGrid();
        }

        /// <summary>
        /// Guarded against re-entry because setting the Text of the sibling combos can raise their
        /// selection handlers.
        /// </summary>
        private void OnStyleChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isSyncingSelection)
                return;
            isSyncingSelection = true;
            NameTextBox.Text = StyleCombo.SelectedItem.ToString();
            StyleText.Text = StyleCombo.SelectedItem.ToString();
            TemplateNameBox.Text = StyleCombo.SelectedItem.ToString();
            TemplateListCombo.Text = StyleCombo.SelectedItem.ToString();
            TemplateComboBox.Text = StyleCombo.SelectedItem.ToString();
            LoadTemplateGrid();
            isSyncingSelection = false;
        }

        private void OnTemplateComboChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isSyncingSelection)
                return;
            // A new Form1 is created on every template selection and serves only to run the key
            // and usage checks below.
            Form1 keyForm = new Form1();
            int usage = 0;
            // The counter and key checks run only for this style name combined with DualMode. The
            // second block below runs independently for the other style name.
            if (GlobalState.SelectedStyleName == "UsbLocalkeyy")
            {
                if (GlobalState.CalculationMode == "DualMode")
                {
                    GlobalState.PageOffsetX++;
                    usage = keyForm.UpdateUsageCount(1);
                    // The online sync is tried when the usage count is a multiple of 10. When
                    // usageLimit is itself a multiple of 10, the second test is true on every
                    // selection, so a sync is tried on each one.
                    if (usage % 10 == 0 || usageLimit % 10 == 0)
                    {
                        if (GlobalState.IsInternetConnected())
                        {
                            // Only this exact literal returned by SyncOnlineLicense counts as a
                            // successful sync. Any other string leaves the counters as they are.
                            if (keyForm.SyncOnlineLicense(GlobalState.SelectedStyleName) == "sucess")
                            {
                                // After a successful sync, both the in-memory counter and the
                                // stored usage count are reset. UpdateUsageCount(0) returns the
                                // value stored after the reset.
                                GlobalState.PageOffsetX = 0;
                                usage = keyForm.UpdateUsageCount(0);
                            }
                        }
                    }
                    // The limit applies to either counter, the stored one or the in-memory one,
                    // whichever reaches usageLimit first.
                    if (usage >= usageLimit || GlobalState.PageOffsetX >= usageLimit)
                    {
                        // This loop runs on the UI thread and blocks the window until a connection
                        // exists or the user presses Cancel. The 500 ms sleep only spaces out the
                        // repeated prompts.
                        bool waiting = true;
                        while (waiting)
                        {
                            if (!GlobalState.IsInternetConnected())
                            {
                                MessageBoxResult answer = MessageBox.Show("Internet Connection is required, Connect & Press OK", "Confirmation", MessageBoxButton.OKCancel);
                                if (answer == MessageBoxResult.OK)
                                    waiting = true;
                                else if (answer == MessageBoxResult.Cancel)
                                    waiting = false;
                                Thread.Sleep(500);
                            }
                            else
                            {
                                waiting = false;
                            }
                        }
                        // The connection is checked again after the loop because Cancel also ends
                        // it. Without a connection here, the application shuts down.
                        if (!GlobalState.IsInternetConnected())
                        {
                            CloseApplication();
                            return;
                        }
                        if (keyForm.SyncOnlineLicense(GlobalState.SelectedStyleName) == "sucess")
                        {
                            // After a sync at the limit, the in-memory counter is set to 1, not 0,
                            // unlike the periodic sync above.
                            GlobalState.PageOffsetX = 1;
                            usage = keyForm.UpdateUsageCount(0);
                        }
                        else
                        {
                            CloseApplication();
                            return;
                        }
                    }
                    else if (usage > usageLimit - 50 || GlobalState.PageOffsetX > usageLimit - 50)
                    {
                        if (usage % 5 == 0)
                        {
                            if (!GlobalState.IsInternetConnected())
                                MessageBox.Show("Program needs internet connection & will run for limited horoscopes", "Warning !");
                            if (GlobalState.IsInternetConnected())
                            {
                                if (keyForm.SyncOnlineLicense(GlobalState.SelectedStyleName) == "sucess")
                                {
                                    GlobalState.PageOffsetX = 1;
                                    usage = keyForm.UpdateUsageCount(0);
                                }
                            }
                        }
                    }
                    // ChartFontName selects which key check runs. Any value other than the three
                    // listed falls through to the USB key check. A result of -1 from a check
                    // closes the application.
                    if (GlobalState.ChartFontName == "Flas")
                    {
                        if (keyForm.CheckFlashKey() == -1)
                        {
                            CloseApplication();
                            return;
                        }
                    }
                    else if (GlobalState.ChartFontName == "Imod")
                    {
                        if (keyForm.GetKeyOption("Opt2") != "true")
                        {
                            CloseApplication();
                            return;
                        }
                    }
                    else if (GlobalState.ChartFontName == "Hasp")
                    {
                        if (keyForm.CheckHaspKey() == -1)
                        {
                            CloseApplication();
                            return;
                        }
                    }
                    else if (keyForm.CheckUsbKey() == -1)
                    {
                        CloseApplication();
                        return;
                    }
                }
            }
            if (GlobalState.SelectedStyleName == "InternetKeyy")
            {
                if (!GlobalState.IsInternetConnected())
                {
                    // Without a connection, this style switches the calculation mode to MixMode
                    // instead of closing the application.
                    GlobalState.CalculationMode = "MixMode";
                }
                else if (GlobalState.ChartFontName == "Imod" && keyForm.GetKeyOption("Opt2") != "true")
                {
                    CloseApplication();
                    return;
                }
            }
            // isSyncingSelection stays set while the sibling controls are updated, so the
            // selection handlers reached through these updates return early instead of running the
            // key checks again.
            isSyncingSelection = true;
            NameTextBox.Text = TemplateComboBox.SelectedItem.ToString();
            StyleText.Text = StyleCombo.SelectedItem.ToString();
            TemplateNameBox.Text = TemplateComboBox.SelectedItem.ToString();
            TemplateListCombo.Text = TemplateComboBox.SelectedItem.ToString();
            LoadTemplateGrid();
            isSyncingSelection = false;
        }

        private void OnChartLanguageChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdating)
                return;
            LanguageCode = GlobalState.PlanetOrderAltCodes[ChartLanguageComboBox.SelectedIndex];
            languageIndex = ChartLanguageComboBox.SelectedIndex;
            ApplyLanguage(LanguageCode);
            ResetPageFlags();
            RefreshPrintForms(0);
            ShowPrintingOptions(1);
            SelectionSource = 1;
            LoadLayoutState();
            // isUpdating is held while the other language combos are set, so their handlers return
            // early instead of re-applying the language. SelectionSource is 1 only while the
            // layout state loads.
            isUpdating = true;
            TemplateLanguageComboBox.SelectedIndex = languageIndex;
            layoutComboBox.SelectedIndex = languageIndex;
            isUpdating = false;
            SelectionSource = 0;
        }

        private void OnStartYearGalleryMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The gallery is filled on first open only. Later opens reuse the items.
            if (StartYearCategory.Items.Count == 0)
                PopulateFirstYearGallery();
        }

        private void OnYearGalleryMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (YearGallery.Items.Count == 0)
                FillYearGallery();
        }

        private void ToggleClock(object sender, RoutedEventArgs e)
        {
            isClockRunning = !isClockRunning;
            if (isClockRunning)
            {
                // The label text holds several segments: index 1 is shown while the timer runs,
                // and index 0 while it is stopped.
                ClockButton.Label = GlobalState.ExpandTemplateSegments(resourceManager.GetString("TimeToolStr"), ref resourceManager)[1];
                refreshTimer.Start();
                return;
            }
            ClockButton.Label = GlobalState.ExpandTemplateSegments(resourceManager.GetString("TimeToolStr"), ref resourceManager)[0];
            refreshTimer.Stop();
        }

        private void SelectHourUnit(object sender, RoutedEventArgs e)
        {
            // Units run from 4 for hours to 6 for seconds. ApplySlotColors highlights the slot
            // with the same number.
            DateOffsetUnit = 4;
            ApplySlotColors(4);
        }

        private void SelectSecondUnit(object sender, RoutedEventArgs e)
        {
            DateOffsetUnit = 6;
            ApplySlotColors(6);
        }

        private void OnAddOffsetClick(object sender, RoutedEventArgs e)
        {
            // With this style and no connection, the application closes before any offset is
            // applied.
            if (GlobalState.SelectedStyleName == "InternetKeyy" && !GlobalState.IsInternetConnected())
            {
                CloseApplication();
                return;
            }
            // A sign of 0 means add and 1 means subtract. The wait cursor is cleared after
            // ApplyDateOffset returns.
            DateOffsetSign = 0;
            SubtractOffsetButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.NormalForeground);
            SubtractOffsetButton.Background = new SolidColorBrush(GlobalState.ThemeColors.NormalBackground);
            AddOffsetButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.SelectedForeground);
            AddOffsetButton.Background = new SolidColorBrush(GlobalState.ThemeColors.SelectedBackground);
            Mouse.OverrideCursor = Cursors.Wait;
            ApplyDateOffset();
            Mouse.OverrideCursor = null;
        }

        private void OnSubtractOffsetClick(object sender, RoutedEventArgs e)
        {
            if (GlobalState.SelectedStyleName == "InternetKeyy" && !GlobalState.IsInternetConnected())
            {
                CloseApplication();
                return;
            }
            DateOffsetSign = 1;
            AddOffsetButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.NormalForeground);
            AddOffsetButton.Background = new SolidColorBrush(GlobalState.ThemeColors.NormalBackground);
            SubtractOffsetButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.SelectedForeground);
            SubtractOffsetButton.Background = new SolidColorBrush(GlobalState.ThemeColors.SelectedBackground);
            Mouse.OverrideCursor = Cursors.Wait;
            ApplyDateOffset();
            Mouse.OverrideCursor = null;
        }

        private void ReloadOptions(object sender, RoutedEventArgs e)
        {
            // Options are reloaded from the database before the dependent flags and chart options
            // are recomputed from them.
            GlobalState.LoadAstroOptionsFromDatabase();
            LoadOptionsState();
            ResetPlanetCalcFlags();
            ApplyChartOptions();
        }

        /// <summary>
        /// Builds year/month/day followed by the full time. Month and day are not zero-padded, so
        /// text ordering of these values does not follow date order. DateTime.Now is read
        /// separately for each field.
        /// </summary>
        private static string CurrentModifyDate()
        {
            DtType date = new DtType();
            TmType time = new TmType();
            date.Day = DateTime.Now.Day;
            date.Month = DateTime.Now.Month;
            date.Year = DateTime.Now.Year;
            time.Hour = DateTime.Now.Hour;
            time.Minute = DateTime.Now.Minute;
            time.Second = DateTime.Now.Second;
            return date.Year + "/" + date.Month + "/" + date.Day + " " + time.TimeToStrFull();
        }

        /// <summary>
        /// Writes one copy of a UserTemplate row into the LeoUser database as a history record.
        /// recordType marks the operation, and newName holds the new name on rename or an empty
        /// string on delete. Numeric columns are inserted unquoted, so they must already hold
        /// numeric text.
        /// </summary>
        private static void BackupTemplateRow(DataRow row, object templateName, string modifyDate, string recordType, string newName)
        {
            string query = "insert into UserTemplate(screenheight,screenwidth,package,templatename,row,rowheight,column,columnwidth,rowspan,columnspan,setno,packageno,languagecode,optmain,optsub,optsubsub,extraoptions,Pagedesign,DisplayFlag,ModifyDate,Research_Type,RecordType,NewName) values("
                + row["screenheight"] + "," + row["screenwidth"] + "," + row["package"] + ",'" + SqlText(templateName) + "',"
                + row["row"] + "," + row["rowheight"] + "," + row["column"] + "," + row["columnwidth"] + ","
                + row["rowspan"] + "," + row["columnspan"] + ",'" + SqlText(row["setno"]) + "',"
                + row["packageno"] + "," + row["languagecode"] + "," + row["optmain"] + "," + row["optsub"] + "," + row["optsubsub"] + ",'"
                + SqlText(row["extraoptions"]) + "','" + SqlText(row["PageDesign"]) + "'," + row["DisplayFlag"] + ",'"
                + SqlText(modifyDate) + "','" + SqlText(row["Research_Type"]) + "','" + SqlText(recordType) + "','" + SqlText(newName) + "')";
            DBModule.GetExecuteNonQuery(query, "LeoUser", true, "LeoStar");
        }

        private void OnRenameTemplateClick(object sender, RoutedEventArgs e)
        {
            string recordType = "Ren";
            string modifyDate = CurrentModifyDate();
            string oldName = TemplateListCombo.SelectedItem.ToString();
            if (MessageBox.Show("Do you want to Rename this Template?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                return;
            string newName = TemplateNameBox.Text;
            // The name test uses LIKE, so % and _ in the new name act as wildcards when checking
            // for an existing template in this package.
            string countQuery = "Select count(*) from UserTemplate where templatename like '" + SqlText(newName) + "' and Package=" + packageNumber;
            if (Convert.ToInt32(DBModule.GetExecuteScalar(countQuery, "LeoMaster", true)) != 0)
            {
                MessageBox.Show("Name Already exists. Please select a new name.", "Exists", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            // The rename runs before the history copy. The rows are then re-read under the new
            // name, so each copy carries the current column values together with the old name.
            DBModule.GetExecuteNonQuery("Update UserTemplate set templatename=@p1, modifydate=@p2 where templatename like @p3",
                new string[] { "@p1", "@p2", "@p3" }, new object[] { newName, modifyDate, oldName }, "LeoMaster", true);
            DataTable templateRows = DBModule.GetDataTable("Select * from [UserTemplate]  where templatename like '" + SqlText(newName) + "'", "LeoMaster", true);
            for (int i = 0; i < templateRows.Rows.Count; i++)
                BackupTemplateRow(templateRows.Rows[i], oldName, modifyDate, recordType, newName);

            // Package 14 and package 17 have their own template lists. Every other package uses
            // the common list.
            if (packageNumber == 14)
                LoadTemplates();
            else if (packageNumber == 17)
                LoadTemplateNames3();
            else
                LoadTemplateNames();

            string namesQuery = "select distinct templatename from usertemplate where package=" + packageNumber + "  and DisplayFlag>=" + GlobalState.MinDisplayFlag + " order by templatename";
            DataTable names = DBModule.GetDataTable(namesQuery, "LeoMaster", true);
            // The list is rebuilt under isSyncingSelection so that clearing and refilling it does
            // not trigger template loading.
            isSyncingSelection = true;
            TemplateListCombo.Items.Clear();
            for (int i = 0; i < names.Rows.Count; i++)
                TemplateListCombo.Items.Add(names.Rows[i][0]);
            isSyncingSelection = false;
        }

        private void OnDeleteTemplateClick(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.DialogResult answer = System.Windows.Forms.MessageBox.Show("Do you want to delete this template", "Delete", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
            if (answer == System.Windows.Forms.DialogResult.Cancel)
                return;
            // The rows are read before the delete so their history copies can still be written.
            // CreateTable is called before the copies are inserted.
            string modifyDate = CurrentModifyDate();
            string selectQuery = "Select * from UserTemplate where templatename like '" + SqlText(TemplateNameBox.Text) + "' and package=" + packageNumber;
            DataTable templateRows = DBModule.GetDataTable(selectQuery, "LeoMaster", true);
            DBModule.CreateTable("UserTemplate");
            for (int i = 0; i < templateRows.Rows.Count; i++)
                BackupTemplateRow(templateRows.Rows[i], templateRows.Rows[i]["templatename"], modifyDate, "Del", "");
            // The delete is limited to the current package. The history copies above keep each
            // row's own templatename.
            DBModule.GetExecuteNonQuery("delete from UserTemplate where templatename like @p1 and package=@p2",
                new string[] { "@p1", "@p2" }, new object[] { TemplateNameBox.Text, packageNumber }, "LeoMaster", true);
            TemplateNameBox.Text = "";
            // Each package clears and rebuilds its own grid and list. The name box and combo
            // resets are wrapped in isSyncingSelection so that the cleared selections do not
            // reload a template.
            if (packageNumber == 14)
            {
                ClearPageGrid();
                BuildDefaultGrid();
                LoadTemplates();
                isSyncingSelection = true;
                kpPageLayout.TemplateNameTextBox.Text = "";
                kpPageLayout.TemplateComboBox.SelectedIndex = -1;
                isSyncingSelection = false;
            }
            else if (packageNumber == 17)
            {
                ClearGrid();
                BuildGridDefinitions();
                LoadTemplateNames3();
                isSyncingSelection = true;
                LayoutControls.TemplateNameTextBox.Text = "";
                LayoutControls.TemplateComboBox.SelectedIndex = -1;
                isSyncingSelection = false;
            }
            else
            {
                ClearContent();
                BuildChartGrid();
                LoadTemplateNames();
                isSyncingSelection = true;
                NameTextBox.Text = "";
                TemplateComboBox.SelectedIndex = -1;
                StyleCombo.SelectedIndex = -1;
                isSyncingSelection = false;
            }
            LoadTemplatesForSelection(0);
            isSyncingSelection = true;
            TemplateNameBox.Text = "";
            TemplateListCombo.SelectedIndex = -1;
            isSyncingSelection = false;
        }

        private void EqualizeGrid(object sender, RoutedEventArgs e)
        {
            // Star sizes are relative, so giving every row the same value gives equal shares. For
            // example, ActualHeight 600 with 4 rows gives each row 150*, which is a quarter of the
            // height. Package 16 falls into neither branch.
            if (packageNumber != 14 && packageNumber != 16)
            {
                for (int row = 0; row < gridRowCount; row++)
                    pageGrid.RowDefinitions[row].Height = new GridLength(pageGrid.ActualHeight / gridRowCount, GridUnitType.Star);
                for (int column = 0; column < gridColumnCount; column++)
                    pageGrid.ColumnDefinitions[column].Width = new GridLength(pageGrid.ActualWidth / gridColumnCount, GridUnitType.Star);
            }
            // Package 14 sizes ChartGrid using its own RowCount and ColumnCount.
            if (packageNumber == 14)
            {
                for (int row = 0; row < RowCount; row++)
                    ChartGrid.RowDefinitions[row].Height = new GridLength(ChartGrid.ActualHeight / RowCount, GridUnitType.Star);
                for (int column = 0; column < ColumnCount; column++)
                    ChartGrid.ColumnDefinitions[column].Width = new GridLength(ChartGrid.ActualWidth / ColumnCount, GridUnitType.Star);
            }
        }

        /// <summary>
        /// Makes sure a tab exists for the package before its template loader runs. Each package
        /// checks its own table and uses its own loader.
        /// </summary>
        private void OpenNamedTemplate(object sender, MouseButtonEventArgs e)
        {
            TemplateListCombo.SelectedItem = TemplateNameBox.Text;
            if (packageNumber == 14)
            {
                if (ChartStateTable.Count == 0)
                    AddPageTab();
                LoadTemplate();
                return;
            }
            if (packageNumber == 17)
            {
                if (ChartOptionTable.Count == 0)
                    CreateNewTab();
                LoadTemplateGrid2();
                return;
            }
            if (ChartLayoutTable.Count == 0)
                AddTab();
            LoadTemplateGrid();
        }

        private void OnTemplateLanguageChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdating)
                return;
            LanguageCode = GlobalState.PlanetOrderAltCodes[TemplateLanguageComboBox.SelectedIndex];
            languageIndex = TemplateLanguageComboBox.SelectedIndex;
            ApplyLanguage(LanguageCode);
            ResetPageFlags();
            UpdateTabFlags();
            UpdatePageStates();
            RefreshPrintForms(0);
            ShowPrintingOptions(1);
            SelectionSource = 1;
            LoadLayoutState();
            // Same guard as the chart language handler. The research list and fonts are refreshed
            // before the guard is released, so the font combo's handler is not triggered by the
            // refresh.
            isUpdating = true;
            ChartLanguageComboBox.SelectedIndex = languageIndex;
            layoutComboBox.SelectedIndex = languageIndex;
            RefreshResearchItems();
            // Packages 14 and 16 use the heading font for the research combo. All others use the
            // body font.
            if (packageNumber == 14 || packageNumber == 16)
            {
                FontComboBox.FontFamily = Fonts.HeadingFontFamily;
                FontComboBox.FontSize = HeadingFontSize;
            }
            else
            {
                FontComboBox.FontFamily = Fonts.BodyFontFamily;
                FontComboBox.FontSize = BodyFontSize;
            }
            isUpdating = false;
            SelectionSource = 0;
        }

        private void RemoveRowSpan(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.DialogResult answer = System.Windows.Forms.MessageBox.Show("Do you want to Remove Span of Row-" + RowComboBox.SelectedItem.ToString() + " Col- " + ColumnComboBox.SelectedItem.ToString(), "Span", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
            if (answer == System.Windows.Forms.DialogResult.Cancel)
                return;
            // Each package has its own span removal. Packages other than 14 and 17 share the last
            // path.
            if (packageNumber == 14)
            {
                InsertRow2();
                return;
            }
            if (packageNumber == 17)
            {
                AddRowSplitter();
                return;
            }
            InsertChart();
        }

        private void RemoveColumnSpan(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.DialogResult answer = System.Windows.Forms.MessageBox.Show("Do you want to Remove Span of Row-" + RowComboBox.SelectedItem.ToString() + " Col- " + ColumnComboBox.SelectedItem.ToString(), "Span", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
            if (answer == System.Windows.Forms.DialogResult.Cancel)
                return;
            if (packageNumber == 14)
            {
                InsertColumn3();
                return;
            }
            if (packageNumber == 17)
            {
                AddColumnSplitter();
                return;
            }
            BuildGridSplitters();
        }

        private void OnDayGalleryMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (DayGalleryCategory.Items.Count == 0)
                FillSizeGallery();
        }

        private void OnFontSizeGalleryMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (FontSizeGalleryCategory.Items.Count == 0)
                FillPageGallery();
        }

        private void OnPortraitSelected(object sender, RoutedEventArgs e)
        {
            Panel.SetZIndex(PageHostGrid, 0);
            IsLandscape = true;
            LoadPageSetup("Portrait");
            BuildPageLayout();
        }

        private void ShowDataMaster(object sender, RoutedEventArgs e)
        {
            // The screen is rebuilt only when a different screen is in front. Clicking the current
            // screen's button again keeps its state.
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(Data_MasterNew))
                return;
            contentGrid.Children.Clear();
            contentGrid.Children.Add(new Data_MasterNew { LanguageCode = LanguageCode });
        }

        private void ToggleGraphView(object sender, RoutedEventArgs e)
        {
            // The graph grid and the graph tabs are always shown alternately.
            if (graphGrid.Visibility == Visibility.Collapsed)
            {
                graphGrid.Visibility = Visibility.Visible;
                GraphTabs.Visibility = Visibility.Collapsed;
                return;
            }
            graphGrid.Visibility = Visibility.Collapsed;
            GraphTabs.Visibility = Visibility.Visible;
        }

        private void ShowAstrologerMaster(object sender, RoutedEventArgs e)
        {
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(Astrologer_Master))
                return;
            contentGrid.Children.Clear();
            contentGrid.Children.Add(new Astrologer_Master { LanguageCode = LanguageCode });
        }

        private void ShowTextPageMaster(object sender, RoutedEventArgs e)
        {
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(TextPage_Master))
                return;
            contentGrid.Children.Clear();
            // This screen always gets language 0 rather than the selected language.
            contentGrid.Children.Add(new TextPage_Master { LanguageCode = 0 });
        }

        private void ShowAyanamsaMaster(object sender, RoutedEventArgs e)
        {
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(Ayanamsa_Master))
                return;
            contentGrid.Children.Clear();
            contentGrid.Children.Add(new Ayanamsa_Master { LanguageCode = LanguageCode });
        }

        private void ShowChartStyleMaster(object sender, RoutedEventArgs e)
        {
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(ChartStyleMaster))
                return;
            contentGrid.Children.Clear();
            contentGrid.Children.Add(new ChartStyleMaster { LanguageCode = LanguageCode });
        }

        private void ShowPageBinding(object sender, RoutedEventArgs e)
        {
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(Page_Binding))
                return;
            contentGrid.Children.Clear();
            contentGrid.Children.Add(new Page_Binding { LanguageCode = 0 });
        }

        private void ShowPageDesignSetup(object sender, RoutedEventArgs e)
        {
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(PageDesign_SetUpMaster))
                return;
            contentGrid.Children.Clear();
            contentGrid.Children.Add(new PageDesign_SetUpMaster { LanguageCode = 0 });
        }

        private void ShowModelMaster(object sender, RoutedEventArgs e)
        {
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(Model_Master))
                return;
            contentGrid.Children.Clear();
            contentGrid.Children.Add(new Model_Master { LanguageCode = LanguageCode });
        }

        private void ShowFestivalMaster(object sender, RoutedEventArgs e)
        {
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(Festival_Master))
                return;
            using (new DisposableScope())
            {
                contentGrid.Children.Clear();
                contentGrid.Children.Add(new Festival_Master());
            }
        }

        private void ShowTimeCorrection(object sender, RoutedEventArgs e)
        {
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(TCorrection))
                return;
            using (new DisposableScope())
            {
                contentGrid.Children.Clear();
                contentGrid.Children.Add(new TCorrection());
            }
        }

        private void ShowMuhurtaMaster(object sender, RoutedEventArgs e)
        {
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(Muhurta_Master))
                return;
            contentGrid.Children.Clear();
            contentGrid.Children.Add(new Muhurta_Master { LanguageCode = LanguageCode });
        }

        private void ShowTransitMaster(object sender, RoutedEventArgs e)
        {
            if (contentGrid.Children.Count > 0 && contentGrid.Children[0].GetType() == typeof(Transit_Master))
                return;
            using (new DisposableScope())
            {
                contentGrid.Children.Clear();
                contentGrid.Children.Add(new Transit_Master { LanguageCode = 0 });
            }
        }

        private void ShowAbout(object sender, RoutedEventArgs e)
        {
            AboutBox about = new AboutBox(this);
            about.Title = "About Leostar";
            about.ShowDialog();
        }

        private void ShowHelp(object sender, RoutedEventArgs e)
        {
            LoadHelpDocument(2);
        }

        private void CheckForUpdate(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show(this, "Would you like to check for update? This would require an Internet connection.", "Check for update", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                return;
            // latestVersion stays null if the download or parse fails, because every exception is
            // swallowed below. Version.CompareTo(null) returns a positive value, so a failed check
            // reports that no upgrade is available.
            Version latestVersion = null;
            string downloadUrl = string.Empty;
            XmlTextReader reader = null;
            using (new DisposableScope())
            {
                try
                {
                    reader = new XmlTextReader("http://updates.example/app_version.xml");
                    // No resolver and ignored DTDs mean the reader fetches no external entities or
                    // DTDs while parsing the downloaded file.
                    reader.XmlResolver = null;
                    reader.DtdProcessing = DtdProcessing.Ignore;
                    reader.MoveToContent();
                    string elementName = string.Empty;
                    // Only a document whose root element has this name is read. Each text node is
                    // assigned to the most recent element start seen, so only text directly inside
                    // version and url is used.
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "leostar")
                    {
                        while (reader.Read())
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                elementName = reader.Name;
                            }
                            else if (reader.NodeType == XmlNodeType.Text && reader.HasValue)
                            {
                                switch (elementName)
                                {
                                    case "version":
                                        // A malformed version string throws here and is caught
                                        // below, which leaves latestVersion null.
                                        latestVersion = new Version(reader.Value);
                                        break;
                                    case "url":
                                        downloadUrl = reader.Value;
                                        break;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }
            Version currentVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            if (currentVersion.CompareTo(latestVersion) < 0)
            {
                if (MessageBox.Show(this, "An upgrade is available. Would you like to purchase software upgrade?", "New version detected", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    Uri downloadUri;
                    // Only an absolute http or https address from the file is opened in the
                    // browser. Any other value is ignored without a message.
                    if (Uri.TryCreate(downloadUrl, UriKind.Absolute, out downloadUri)
                        && (downloadUri.Scheme == Uri.UriSchemeHttp || downloadUri.Scheme == Uri.UriSchemeHttps))
                        Process.Start(downloadUri.AbsoluteUri);
                }
            }
            else
            {
                MessageBox.Show(this, "You have latest software. No upgrade is available.", "No upgrade needed", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        private void OnPreviewGridSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // More than two preview columns stretch the page to fill. Otherwise the aspect ratio
            // is kept.
            if (PreviewGrid.ColumnDefinitions.Count > 2)
            {
                PageViewbox.Stretch = Stretch.Fill;
                return;
            }
            PageViewbox.Stretch = Stretch.Uniform;
        }

        private void OnPreviewFontChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdating)
                return;
            notesDocument.FontFamily = new FontFamily(previewFontCombo.SelectedItem.ToString());
        }

        private void OnWidthChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdating)
                return;
            pageWidth = Convert.ToInt32(widthCombo.SelectedItem);
            notesText = "";
            // Every block must be a Paragraph whose first inline is a Run. Any other content fails
            // the casts. Only the first run of each paragraph is kept, and lines are joined with
            // CRLF with no trailing break.
            for (int i = 0; i < notesDocument.Blocks.Count; i++)
            {
                notesText += ((Run)((Paragraph)notesDocument.Blocks.ElementAt(i)).Inlines.FirstInline).Text;
                if (i < notesDocument.Blocks.Count - 1)
                    notesText += "\r\n";
            }
            RenderPage();
            LoadTable(tableName);
        }

        private void ToggleFontEdit(object sender, RoutedEventArgs e)
        {
            // fontEditState toggles between 0 (text view) and 1 (combo view). The button caption
            // names the action available next.
            if (fontEditState == 0)
            {
                fontTextBox.Visibility = Visibility.Collapsed;
                fontCombo.Visibility = Visibility.Visible;
                fontEditState++;
                fontEditButton.Content = "Back";
                // The combo is synced to the text value under isUpdating, so its change handler
                // does not write to the database. An empty text clears the selection.
                isUpdating = true;
                if (fontTextBox.Text.Length > 0)
                    fontCombo.SelectedItem = fontTextBox.Text;
                else
                    fontCombo.SelectedIndex = -1;
                isUpdating = false;
                return;
            }
            fontTextBox.Visibility = Visibility.Visible;
            fontCombo.Visibility = Visibility.Collapsed;
            fontEditState = 0;
            fontEditButton.Content = "Edit";
        }

        /// <summary>
        /// Writes the value into the selected column of the row whose TableInfo matches, in the
        /// database chosen in masterControl.
        /// </summary>
        private void UpdateTableInfoValue(string tableInfo, string value)
        {
            query = "Update [" + SqlName(tableName) + "] set [" + SqlName(columnCombo.SelectedItem.ToString()) + "]=@p2 where TableInfo=@p1";
            DBModule.GetExecuteNonQuery(query, new string[] { "@p1", "@p2" }, new object[] { tableInfo, value }, masterControl.DatabaseComboBox.SelectedItem.ToString(), true);
        }

        private void OnEncodingChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdating)
                return;
            if (encodingCombo.SelectedItem.ToString() != encodingTextBox.Text)
            {
                if (MessageBox.Show("This Process may take few seconds. Do you want to continue?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                {
                    UpdateTableInfoValue("Encoding", encodingCombo.SelectedItem.ToString());
                    encodingTextBox.Text = encodingCombo.SelectedItem.ToString();
                    return;
                }
                // Declining restores the stored value under isUpdating so this handler is not
                // re-entered.
                isUpdating = true;
                encodingCombo.SelectedItem = encodingTextBox.Text;
                isUpdating = false;
            }
        }

        private void ToggleEncodingEdit(object sender, RoutedEventArgs e)
        {
            // Same toggle as the font editor: 0 shows the text box and 1 shows the combo. The sync
            // is guarded by isUpdating.
            if (encodingEditState == 0)
            {
                encodingTextBox.Visibility = Visibility.Collapsed;
                encodingCombo.Visibility = Visibility.Visible;
                encodingEditState++;
                encodingEditButton.Content = "Back";
                isUpdating = true;
                if (encodingTextBox.Text.Length > 0)
                    encodingCombo.SelectedItem = encodingTextBox.Text;
                else
                    encodingCombo.SelectedIndex = -1;
                isUpdating = false;
                return;
            }
            encodingTextBox.Visibility = Visibility.Visible;
            encodingCombo.Visibility = Visibility.Collapsed;
            encodingEditState = 0;
            encodingEditButton.Content = "Edit";
        }

        private void OnVarsChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isUpdating)
                return;
            // Index 2 skips the availability check and saves directly. Otherwise Yes runs the
            // check, No saves without checking, and Cancel restores the previous value.
            if (varsCombo.SelectedItem.ToString() != varsTextBox.Text && varsCombo.SelectedIndex != 2)
            {
                MessageBoxResult answer = MessageBox.Show("It may take some time To check Vars are Available or Not. Do you want to check it?", "Confirm", MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation);
                if (answer == MessageBoxResult.Yes)
                {
                    if (NeedsTranslation())
                    {
                        if (MessageBox.Show("Vars are available. Do you want to Update it?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            UpdateTableInfoValue("Vars", varsCombo.SelectedItem.ToString());
                            varsTextBox.Text = varsCombo.SelectedItem.ToString();
                        }
                        return;
                    }
                    MessageBox.Show("Vars are not available");
                    // The revert is done under isUpdating so that restoring the selection does not
                    // re-enter this handler.
                    isUpdating = true;
                    varsCombo.SelectedItem = varsTextBox.Text;
                    isUpdating = false;
                    return;
                }
                if (answer == MessageBoxResult.No)
                {
                    UpdateTableInfoValue("Vars", varsCombo.SelectedItem.ToString());
                    varsTextBox.Text = varsCombo.SelectedItem.ToString();
                    return;
                }
                isUpdating = true;
                varsCombo.SelectedItem = varsTextBox.Text;
                isUpdating = false;
                return;
            }
            UpdateTableInfoValue("Vars", varsCombo.SelectedItem.ToString());
            varsTextBox.Text = varsCombo.SelectedItem.ToString();
        }

        /// <summary>
        /// Inserts the heading row if none exists, otherwise updates it. Both the table name and
        /// the column name come from the current selections.
        /// </summary>
        private void SaveHeading(string heading, string notes)
        {
            string database = masterControl.DatabaseComboBox.SelectedItem.ToString();
            string countQuery = "Select count(*) from [" + SqlName(tableName) + "] where TableInfo='" + SqlText(heading) + "'";
            int count = Convert.ToInt32(DBModule.GetExecuteScalar(countQuery, database, true));
            string sql;
            if (count == 0)
                sql = "Insert into [" + SqlName(tableName) + "](TableInfo,[" + SqlName(columnCombo.SelectedItem.ToString()) + "]) values(@p1,@p2)";
            else
                sql = "Update [" + SqlName(tableName) + "] set [" + SqlName(columnCombo.SelectedItem.ToString()) + "]=@p2 where TableInfo=@p1";
            DBModule.GetExecuteNonQuery(sql, new string[] { "@p1", "@p2" }, new object[] { heading, notes }, database, true);
        }

        private void UpdateHeaders(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("Update Headers?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) != MessageBoxResult.Yes)
                return;
            string heading = "";
            string notes = "";
            string database = masterControl.DatabaseComboBox.SelectedItem.ToString();
            // All existing Heading and Notes rows are removed first, so the table ends up holding
            // only the headings present in the editor.
            DBModule.GetExecuteNonQuery("delete from [" + SqlName(tableName) + "] where TableInfo like 'Heading%'", database, true);
            DBModule.GetExecuteNonQuery("delete from [" + SqlName(tableName) + "] where TableInfo like 'Notes%'", database, true);
            for (int i = 0; i < previewDocument.Blocks.Count; i++)
            {
                string line = ((Run)((Paragraph)previewDocument.Blocks.ElementAt(i)).Inlines.FirstInline).Text;
                // A line starting with #* opens a new heading, and the previous heading is saved
                // with the notes gathered so far, which may be empty. The text after the marker,
                // trimmed, becomes the heading.
                if (line.StartsWith("#*"))
                {
                    if (heading.Length > 0)
                        SaveHeading(heading, notes);
                    heading = line.Substring(2).Trim();
                    notes = "";
                }
                else
                {
                    // A blank-line separator is added only once the notes exceed 3 characters. For
                    // example, lines "ab" and "cd" join as "abcd", while "abcd" and "ef" become
                    // "abcd", a blank line, then "ef". Lines before the first heading are gathered
                    // but never saved.
                    if (notes.Length > 3)
                        notes += "\r\n\r\n";
                    notes += line;
                }
            }
            // Unlike earlier headings, the last heading is saved only when it has notes.
            if (heading.Length > 0 && notes.Length > 0)
                SaveHeading(heading, notes);
            LoadTable(tableName);
        }

        private void OnEmailClick(object sender, RoutedEventArgs e)
        {
            OpenEmailComposer("");
        }

        private void OnPdfClick(object sender, RoutedEventArgs e)
        {
            SaveDocumentAsXps("PDF");
        }
    }
}

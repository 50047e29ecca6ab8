/*
 * Drives a WPF window that lists and previews edited prediction texts. A language code picks a
 * ResourceManager whose strings fill the localized name arrays, and the shared GlobalState font
 * scheme supplies the colors and fonts of the window's controls. LoadModelList expands the
 * comma-separated modelNames through the ModelMaster and PageMaster tables into the page combo.
 * LoadPredictionList then fills serial, name and date combos from EditedPrediction rows.
 * ShowPredictionText narrows BaseQuery to the chosen trio to show one text. PageName, ItemIndex
 * and BaseQuery carry state between these steps, so they must run in that order.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DallaRa;
using System.Resources;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPrintingEditingForm : Window
    {
        // Fields that the pieces read and set and that none of them declared.
        private TextBlock PredictionTextBlock;
        private TextBlock SecondaryTextBlock;
        private static Func<System.Drawing.FontFamily, bool> FontFilter;
        private static Func<System.Drawing.FontFamily, string> FontNameSelector;
        // The pieces read the language code under one more name.
        private byte gLanguage { get { return lxtLanguageCode; } }

        public string PageName;

        #region Fields

        private byte lxtLanguageCode;
        private int titleSize;
        private int headerSize;
        private int labelSize;
        private int nakshatraIndex;
        private int tithiIndex;
        private int yogaIndex;
        private int detailSize;
        private int rashiIndex;
        private int varnaIndex;
        private int vaarIndex;
        private int footerSize;
        private int ghatiIndex;
        private int hourIndex;
        private int monthIndex;
        private string GroupName;
        private string CommandText;
        private string BaseQuery;
        private ThemePalette chartValues;
        /// <summary>
        /// Declared with new, so inside this class Resources means this ResourceManager and hides
        /// the window's own resource dictionary; use base.Resources to reach the WPF one.
        /// </summary>
        private new ResourceManager Resources;
        private string fontPath;
        private string chartFilePath;
        /// <summary>
        /// Localized package names, one per entry of GlobalState.InstalledPackageTypes and in the
        /// same order, rebuilt by ApplyLocalizedStyling on each language change.
        /// </summary>
        private string[] PackageNos;
        private string[] PlanetNames;
        private string[] SignNames;
        private string[] HousePositions;
        private string[] RasiNames;
        private string[] PlanetNames2;
        private string[] MonthNames;
        private string[] SignNames2;
        /// <summary>
        /// The single-symbol strings from here to dotSign each hold only the first segment of their
        /// resource, as picked in ApplyLocalizedStyling.
        /// </summary>
        private string DateSeparator;
        private string ListSeparator;
        private string plusSign;
        private string minusSign;
        private string Separator;
        private string dotSign;
        public string modelNames;
        /// <summary>
        /// Page entries collected by LoadModelList through AddPredictionEntry and bound to
        /// PageComboBox; a new list is made on each load.
        /// </summary>
        private ArrayList entries;
        private DtType MonthStartDate;
        private TmType MonthStartTime;
        private DtType MonthEndDate;
        private TmType MonthEndTime;
        private int MonthIndex;
        private int birthMonth;
        private int birthYear;
        private byte calendarType;
        private Astronomy Ephemeris;
        private SetClass growAstro;
        private SetClass chartSet;
        private SetClass femaleSet;
        private SetClass locationSet;
        /// <summary>
        /// Page index parsed from a "[n]" suffix on a page name; it is part of the EditedPrediction
        /// filter in LoadPredictionList.
        /// </summary>
        public int ItemIndex;
        public int MonthOffset;
        private byte calcMode;
        private int PredictionYear;
        private int DasaOffset;
        private int NatalSign;
        private int MonthIndex2;
        private VarshPhal VarshPhalReader;
        private short PredictionYear2;
        // The edited predictions' database: LeoPrinting reads EditedPrediction from it (LeoPrinting.RotatedHeadersAndEditedText).
        private string ConnectionString = "LeoPredictionEditor";
        private int FontSizeLevel;
        /// <summary>
        /// Held true while combo lists are rebound, so code that checks it can tell the resulting
        /// selection changes are programmatic.
        /// </summary>
        private bool IsUpdating;
        private bool IsEditing;
        private string ReportText;
        private string ImageSource;
        private bool IsEditingSecondary;

        #endregion Fields

        public LeoPrintingEditingForm()
        {
            InitializeComponent();
        }

        #region Methods

        /// <summary>
        /// Stores the language code and reloads the localized strings and styling at once, so it
        /// must be called before anything reads the name arrays.
        /// </summary>
        public void SetLanguageCode(byte b)
        {

            lxtLanguageCode = b;
            LoadResources();
        }

        /// <summary>
        /// Gets the resource manager from GlobalState by index rather than through the switch in
        /// ApplyLanguageResources, rebuilds chartValues from the current scheme, and then restyles
        /// the controls.
        /// </summary>
        private void LoadResources()
        {
            Resources = GlobalState.SetLanguageByIndex(lxtLanguageCode);
            chartValues = GlobalState.BuildControlFontScheme();
            ApplyLocalizedStyling();


        }

        /// <summary>
        /// Codes 1 to 12 each map to one named language; any other value, including 0 and anything
        /// above 12, falls back to English.
        /// </summary>
        private void ApplyLanguageResources()
        {
            switch (lxtLanguageCode)
            {
                case 1: Resources = GlobalState.GetLanguageResourceManager("Hindi");
                    break;
                case 2: Resources = GlobalState.GetLanguageResourceManager("Gujarati");
                    break;
                case 3: Resources = GlobalState.GetLanguageResourceManager("Marathi");
                    break;
                case 4: Resources = GlobalState.GetLanguageResourceManager("Tamil");
                    break;
                case 5: Resources = GlobalState.GetLanguageResourceManager("Telugu");
                    break;
                case 6: Resources = GlobalState.GetLanguageResourceManager("Thai");
                    break;
                case 7: Resources = GlobalState.GetLanguageResourceManager("Bengali");
                    break;
                case 8: Resources = GlobalState.GetLanguageResourceManager("Punjabi");
                    break;
                case 9: Resources = GlobalState.GetLanguageResourceManager("Nepali");
                    break;
                case 10: Resources = GlobalState.GetLanguageResourceManager("Oriya");
                    break;
                case 11: Resources = GlobalState.GetLanguageResourceManager("Spanish");
                    break;
                case 12: Resources = GlobalState.GetLanguageResourceManager("Malayalam");
                    break;
                default: Resources = GlobalState.GetLanguageResourceManager("English"); break;
            }
            ApplyLocalizedStyling();
        }

        /// <summary>
        /// Stores the path, then loads color settings from it into GlobalState.DefaultScheme; this
        /// changes shared state and does not restyle this window's controls.
        /// </summary>
        public void SetFontPath(string b)
        {
            fontPath = b;
            ApplyFontPath();
        }

        private void ApplyFontPath()
        {
            GlobalState.DefaultScheme = GlobalState.LoadColorSettings(fontPath);
        }

        public void SetChartFile(string b)
        {
            chartFilePath = b;
            LoadChartFile();

        }

        /// <summary>
        /// Sets the global scheme name, applies it and rebuilds chartValues, then copies its text
        /// sizes into the int fields. The casts drop any fraction, so a size of 12.5 is stored as
        /// 12. Because the scheme lives in GlobalState, other windows that read it see the change
        /// too.
        /// </summary>
        private void LoadChartFile()
        {

            GlobalState.FontSchemeName = chartFilePath;
            GlobalState.ApplyFontScheme();
            chartValues = GlobalState.BuildControlFontScheme();
            rashiIndex = (int)chartValues.TextSize11;
            varnaIndex = (int)chartValues.TextSize04;
            vaarIndex = (int)chartValues.TextSize09;
            titleSize = (int)chartValues.TextSize05;
            headerSize = (int)chartValues.TextSize08;
            labelSize = (int)chartValues.TextSize06;
            nakshatraIndex = (int)chartValues.TextSize26;
            hourIndex = (int)chartValues.TextSize25;
            footerSize = (int)chartValues.TextSize12;
            tithiIndex = (int)chartValues.TextSize01;
            detailSize = (int)chartValues.TextSize13;
            yogaIndex = (int)chartValues.TextSize03;
            ghatiIndex = (int)chartValues.TextSize02;
            monthIndex = (int)chartValues.TextSize07;
        }

        /// <summary>
        /// Needs Resources to be set first, since every array here comes from it; the brushes and
        /// fonts are read from GlobalState.FontScheme at the time of the call.
        /// </summary>
        private void ApplyLocalizedStyling()
        {
            // InstalledPackageTypes holds 1-based positions in the package list, so a type of 2
            // picks packageNames[1]; each value must be between 1 and packageNames.Length.
            string[] packageNames = GlobalState.ExpandTemplateSegments(Resources.GetString("PrnPackageNm3"), ref Resources);
            string[] temp = new string[GlobalState.InstalledPackageTypes.Length];
            for (int i = 0; i < GlobalState.InstalledPackageTypes.Length; i++)
            {
                temp[i] = packageNames[GlobalState.InstalledPackageTypes[i] - 1].TrimStart();
            }
            PackageNos = temp;
            MonthNames = GlobalState.ExpandTemplateSegments(Resources.GetString("DBMonthNm"), ref Resources);
            SignNames2 = GlobalState.ExpandTemplateSegments(Resources.GetString("AstroDayNm"), ref Resources);
            PlanetNames = GlobalState.ExpandTemplateSegments(Resources.GetString("AstroPlanetNm"), ref Resources);
            SignNames = GlobalState.ExpandTemplateSegments(Resources.GetString("AstroPlanetNm3"), ref Resources);
            HousePositions = GlobalState.ExpandTemplateSegments(Resources.GetString("AstroHouseNm"), ref Resources);
            RasiNames = GlobalState.ExpandTemplateSegments(Resources.GetString("AstroRasiNm"), ref Resources);
            PlanetNames2 = GlobalState.ExpandTemplateSegments(Resources.GetString("AstroRasiNm3"), ref Resources);
            // Each of these resources is split the same way as the name lists, but only the first
            // segment is kept as the symbol.
            DateSeparator = GlobalState.ExpandTemplateSegments(Resources.GetString("Separator"), ref Resources)[0];
            ListSeparator = GlobalState.ExpandTemplateSegments(Resources.GetString("Comma"), ref Resources)[0];
            plusSign = GlobalState.ExpandTemplateSegments(Resources.GetString("Plus"), ref Resources)[0];
            minusSign = GlobalState.ExpandTemplateSegments(Resources.GetString("Minus"), ref Resources)[0];
            Separator = GlobalState.ExpandTemplateSegments(Resources.GetString("Colon"), ref Resources)[0];
            dotSign = GlobalState.ExpandTemplateSegments(Resources.GetString("Dot"), ref Resources)[0];
            // Combo boxes take ThemeColor20 on ThemeColor19, buttons ThemeColor15 on ThemeColor14,
            // labels ThemeColor05, headers and the title ThemeColor03, and value blocks
            // ThemeColor10.
            PageComboBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            PageComboBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            SerialNumberComboBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            SerialNumberComboBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            NameComboBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            NameComboBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            ModifyDateComboBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            ModifyDateComboBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            SaveButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            SaveButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            DiscardButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            DiscardButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            DecreaseFontButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            DecreaseFontButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            IncreaseFontButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            IncreaseFontButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            EditToggleButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            EditToggleButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            DeleteButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            DeleteButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            FontFamilyLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            NameLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            SrNoLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            PageNameLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            FontSizeLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            SecondaryNameBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            SecondaryLabelBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            ModifyDateLabelBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            PageLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            HeaderBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            SubHeaderBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            PageIndexBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            TitleBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            PredictionNameBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            FontFamilyBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            ModifyDateBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            FontComboBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            FontComboBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            //Predictions
            PredictionTextBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            PreviewDocument.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor27);
            // The preview font size follows FontSizeLevel, so a later change to that field shows
            // only after this method runs again.
            PreviewDocument.FontSize = FontSizeLevel;
            //Assigning FontFamilies
            PageComboBox.FontFamily = GlobalState.FontScheme.TextFamily25;
            SerialNumberComboBox.FontFamily = GlobalState.FontScheme.TextFamily25;
            NameComboBox.FontFamily = GlobalState.FontScheme.TextFamily25;
            ModifyDateComboBox.FontFamily = GlobalState.FontScheme.TextFamily25;
            SaveButton.FontFamily = GlobalState.FontScheme.TextFamily25;
            DiscardButton.FontFamily = GlobalState.FontScheme.TextFamily25;
            FontFamilyLabel.FontFamily = GlobalState.FontScheme.TextFamily25;
            NameLabel.FontFamily = GlobalState.FontScheme.TextFamily25;
            SrNoLabel.FontFamily = GlobalState.FontScheme.TextFamily25;
            PageNameLabel.FontFamily = GlobalState.FontScheme.TextFamily25;
            FontSizeLabel.FontFamily = GlobalState.FontScheme.TextFamily25;
            SecondaryNameBlock.FontFamily = GlobalState.FontScheme.TextFamily25;
            SecondaryLabelBlock.FontFamily = GlobalState.FontScheme.TextFamily25;
            ModifyDateLabelBlock.FontFamily = GlobalState.FontScheme.TextFamily25;
            HeaderBlock.FontFamily = GlobalState.FontScheme.TextFamily25;
            PageIndexBlock.FontFamily = GlobalState.FontScheme.TextFamily25;
            TitleBlock.FontFamily = GlobalState.FontScheme.TextFamily25;
            PageLabel.FontFamily = GlobalState.FontScheme.TextFamily25;
            PredictionNameBlock.FontFamily = GlobalState.FontScheme.TextFamily25;
            FontFamilyBlock.FontFamily = GlobalState.FontScheme.TextFamily25;
            ModifyDateBlock.FontFamily = GlobalState.FontScheme.TextFamily25;
            FontComboBox.FontFamily = GlobalState.FontScheme.TextFamily25;

        }
        /// <summary>
        /// Needs modelNames to be set before the call. Each comma-separated model name is looked up
        /// in ModelMaster; the first matching row's Value is a semicolon list of page names. Each
        /// page is then looked up in PageMaster, and each semicolon part of its Value goes to
        /// AddPredictionEntry. Models or pages with no matching row are skipped.
        /// </summary>
        public void LoadModelList()
        {


            entries = new ArrayList();
            string[] temp = modelNames.Split(',');
            LoadSets();
            DataTable dataReader = new DataTable();

            for (int i = 0; i < temp.Length; i++)
            {
                // Only models whose DisplayFlag is at least GlobalState.MinDisplayFlag are found;
                // the model name is escaped before it is placed inside the quotes.
                CommandText = "Select [value] from ModelMaster where ModelName like '" + EscapeSqlText(temp[i]) + "' and DisplayFlag>=" + GlobalState.MinDisplayFlag;

                dataReader = DallaRa.DBModule.GetDataTable(CommandText, "LeoMaster", true);
                if (dataReader.Rows.Count != 0)
                {
                    string[] array = dataReader.Rows[0]["Value"].ToString().Split(';');
                    // ItemIndex is reset for each page, so a page without a suffix never inherits
                    // the index of the page before it.
                    ItemIndex = 0;
                    for (int j = 0; j < array.Length; j++)
                    {
                        ItemIndex = 0;
                        // A page written as "Name[3]" splits at the bracket into "Name" and "3]";
                        // dropping the last character leaves "3", so ItemIndex becomes 3 and the
                        // page is looked up as "Name".
                        if (array[j].Contains("["))
                        {
                            string[] temp1 = array[j].Split('[');
                            array[j] = temp1[0];
                            ItemIndex = Convert.ToInt32(temp1[1].Substring(0, temp1[1].Length - 1));
                        }
                        CommandText = "Select * from PageMaster where PageName like '" + EscapeSqlText(array[j]) + "'";
                        DataTable pagereader = new DataTable();
                        pagereader = DallaRa.DBModule.GetDataTable(CommandText, "LeoMaster", true);
                        if (pagereader.Rows.Count > 0)
                        {
                            string[] page = pagereader.Rows[0]["Value"].ToString().Split(';');
                            for (int k = 0; k < page.Length; k++)
                            {
                                AddPredictionEntry(page[k], array[j]);
                            }
                        }
                    }
                }
            }

            // The binding is cleared before the new list is set, and IsUpdating stays raised until
            // the first item is selected.
            IsUpdating = true;
            PageComboBox.ItemsSource = null;
            PageComboBox.ItemsSource = entries;
            PageComboBox.SelectedIndex = 0;
            IsUpdating = false;
            // The block shows the DasaOffset number, and the prediction name comes from chartSet
            // as set up by LoadSets.
            FontFamilyBlock.Text = DasaOffset.ToString();
            PredictionNameBlock.Text = chartSet.Name;

            // Written as dd/MM/yyyy, the same day/month/year slash layout that LoadPredictionList
            // splits when it sorts modify dates.
            ModifyDateBlock.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
            MonthOffset = 0;
            ItemIndex = 0;
            // The selected entry is parsed for a "[n]" suffix just as in the loop above, and both
            // ItemIndex and MonthOffset take the number; SetTransitSign runs only when the list
            // has an entry to select.
            if (PageComboBox.SelectedItem != null)
            {
                PageName = PageComboBox.SelectedItem.ToString().Trim();
                if (PageName.Contains("["))
                {
                    string[] temp1 = PageName.Split('[');
                    PageName = temp1[0];
                    ItemIndex = Convert.ToInt32(temp1[1].Substring(0, temp1[1].Length - 1));
                    MonthOffset = ItemIndex;
                }
                SetTransitSign(PredictionYear2);
            }
        }

        /// <summary>
        /// Builds BaseQuery from PageName, the language code and ItemIndex, and keeps it for
        /// ShowPredictionText, which appends its own filters to it. LoadModelList or a caller must
        /// set PageName and ItemIndex first.
        /// </summary>
        private void LoadPredictionList()
        {

            
            PageIndexBlock.Text = PageName;
            BaseQuery = "Select * from EditedPrediction where PageName like '" + EscapeSqlText(PageName) + "'" + " and LanguageCode=" + lxtLanguageCode + " and PageIndex=" + ItemIndex;
            string strCommand = BaseQuery;

            DataTable dataReader = DallaRa.DBModule.GetDataTable(strCommand, ConnectionString, false);
            ArrayList srList = new ArrayList();
            ArrayList nameList = new ArrayList();
            ArrayList dateList = new ArrayList();
            // Collects each distinct SrNo, Name and ModifyDate across the matching rows;
            // duplicates are dropped by value, so the three combos can have different lengths.
            for (int i = 0; i < dataReader.Rows.Count; i++)
            {
                if (!srList.Contains(Convert.ToInt32(dataReader.Rows[i]["SrNo"])))
                {
                    srList.Add(Convert.ToInt32(dataReader.Rows[i]["SrNo"]));
                }
                if (!nameList.Contains(dataReader.Rows[i]["Name"].ToString()))
                {
                    nameList.Add(dataReader.Rows[i]["Name"].ToString());
                }
                if (!dateList.Contains(dataReader.Rows[i]["ModifyDate"].ToString()))
                {
                    dateList.Add(dataReader.Rows[i]["ModifyDate"].ToString());
                }
            }

            // Serial numbers are boxed ints and sort numerically; names sort as strings with the
            // default comparer.
            srList.Sort(); nameList.Sort();
            DateTime clcDateObj = new DateTime(), dateToChk = new DateTime();
            string[] temp;
            // Sorts the date strings from earliest to latest with a selection-style pass. Each
            // string is split on '/' into day, month and year parts, and a later entry that is not
            // after the current one is swapped forward. So an earlier date moves ahead of a later
            // one, and a string not in that three-part layout throws during parsing.
            for (int i = 0; i < dateList.Count; i++)
            {
                string tempdate = dateList[i].ToString();
                temp = tempdate.Split('/');
                clcDateObj = new DateTime(Convert.ToInt32(temp[2]), Convert.ToInt32(temp[1]), Convert.ToInt32(temp[0]));
                for (int j = i + 1; j < dateList.Count; j++)
                {
                    string tempdate1 = dateList[j].ToString();
                    temp = tempdate1.Split('/');
                    dateToChk = new DateTime(Convert.ToInt32(temp[2]), Convert.ToInt32(temp[1]), Convert.ToInt32(temp[0]));
                    if (dateToChk.CompareTo(clcDateObj) <= 0)   // swap the two values
                    {
                        string temporaryStrDate = dateList[j].ToString();
                        dateList[j] = dateList[i];
                        dateList[i] = temporaryStrDate;
                        string tempdate2 = dateList[i].ToString();
                        temp = tempdate2.Split('/');
                        // After a swap, the compared date is parsed again from the new value at
                        // position i, so the rest of the inner loop compares against the current
                        // minimum.
                        clcDateObj = new DateTime(Convert.ToInt32(temp[2]), Convert.ToInt32(temp[1]), Convert.ToInt32(temp[0]));
                    }
                }
            }
            IsUpdating = true;
            SerialNumberComboBox.ItemsSource = null;
            SerialNumberComboBox.ItemsSource = srList;
            SerialNumberComboBox.SelectedIndex = 0;
            NameComboBox.ItemsSource = null;
            NameComboBox.ItemsSource = nameList;
            NameComboBox.SelectedIndex = 0;
            ModifyDateComboBox.ItemsSource = null;
            ModifyDateComboBox.ItemsSource = dateList;
            // After the ascending sort, the last entry is the latest modify date, so the newest
            // edit is selected by default.
            if (dateList.Count > 0)
            {
                ModifyDateComboBox.SelectedItem = dateList[dateList.Count - 1].ToString();
            }
            else
            {
                ModifyDateComboBox.SelectedIndex = 0;
            }
            IsUpdating = false;

            // The preview is emptied before any text is loaded, so a page with no edited rows
            // shows a blank document.
            PreviewDocument.Blocks.Clear();


            // The date handler is called directly only when rows exist, and only after IsUpdating
            // is cleared, so it runs once with the combos already filled.
            if (dataReader.Rows.Count > 0)
            {
                OnModifyDateSelectionChanged(null, null);
            }
        }

        /// <summary>
        /// Needs BaseQuery from LoadPredictionList and a selection in the serial, name and date
        /// combos. It narrows the query to that trio and shows the first matching row's Text.
        /// </summary>
        private void ShowPredictionText()
        {
            string strComm1 = BaseQuery + " and SrNo=" + Convert.ToInt32(SerialNumberComboBox.SelectedItem) + " and Name like '" + EscapeSqlText(NameComboBox.SelectedItem.ToString()) + "' and modifyDate like '" +
                              EscapeSqlText(ModifyDateComboBox.SelectedItem.ToString()) + "'";
            DataTable dataReader = DallaRa.DBModule.GetDataTable(strComm1, ConnectionString, false);
            PreviewDocument.Blocks.Clear();
            if (dataReader.Rows.Count > 0)
            {
                // The same text goes to RenderTranslation and also into the preview as one plain
                // paragraph; the editor becomes focusable and writable only when a row is found.
                RenderTranslation(dataReader.Rows[0]["Text"].ToString());
                PreviewDocument.Blocks.Add(new Paragraph(new Run(dataReader.Rows[0]["Text"].ToString())));
                EditorRichTextBox.Focusable = true;
                EditorRichTextBox.IsReadOnly = false;

            }
        }

        #endregion Methods
    }
}

/*
 * Collects the place, date range, time slots and two natives for an auspicious-time search, and
 * stores them as one comma-separated record. InitializeBirthDetails builds the lists, loads
 * country data and replays a saved record through LoadSavedMuhurta. OnGenerateClick and
 * OnPrintClick read the screen back into cSet, write a record in the same field order and pass it
 * to an enclosing FrmMuhurat or Fixedpagelayout. Country, state and city choices cascade, and the
 * city, state or country time-correction identifier feeds UpdateTimeCorrection. Handlers also fire
 * on changes made in code, so boolean loading flags are raised around those changes to stop
 * re-entry. SetLanguage must load resMan and the name arrays before InitializeBirthDetails runs.
 */
#pragma warning disable 1591

using System;
using DallaRa;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Horoscope {
    
    
    /// <summary>
    /// Birth and place details for the auspicious-time search
    /// </summary>
    public sealed partial class MuhuratBirthDetails : System.Windows.Controls.UserControl {
        /// <summary>
        /// Builds only the XAML-defined controls. cSet, the country, state and city objects and the
        /// localized lists are created later, by SetLanguage and InitializeBirthDetails.
        /// </summary>
        public MuhuratBirthDetails() {
            InitializeComponent();
        }

        
        /// <summary>
        /// Controls the output part of OnGenerateClick: the record is built and sent on only while
        /// this is true. Every failed check in that method sets it to false before shutting the
        /// application down.
        /// </summary>
        private bool licenseValid;
        
        private CalculationHelpers calcHelpers;

        /// <summary>
        /// Saved auspicious-time settings, comma separated
        /// </summary>
        public string muhurtaData;

        /// <summary>
        /// Number of the first stored chart set. LoadSavedMuhurta selects it in GlobalState and
        /// copies its inputs and calculations into primarySet, and OnGenerateClick passes it to the
        /// print layout as a byte. It must be set before InitializeBirthDetails for the loaded set
        /// to follow it.
        /// </summary>
        private int primaryIndex;

        /// <summary>
        /// Number of the second stored chart set. It is loaded into secondarySet the same way and
        /// passed to the print layout as the alternate set number.
        /// </summary>
        private int secondaryIndex;

        /// <summary>
        /// Calculator used by option 1 of the native updates (SetAstroData) and by the date
        /// handlers (Days). Callers point DallaRa.GlobalFunction.ActiveSet at the wanted set just
        /// before each call and clear it afterwards.
        /// </summary>
        private DallaRa.Astronomy astronomy;

        /// <summary>
        /// Current settings set
        /// </summary>
        public DallaRa.SetClass cSet;

        /// <summary>
        /// Copy of the first stored chart set. Its Name feeds the name-based sign lookup and its
        /// Rasi and Nakshatra arrays the chart-based one. Its Sex is written into the settings
        /// record and read back from it.
        /// </summary>
        private DallaRa.SetClass primarySet;

        /// <summary>
        /// Copy of the second stored chart set, used the same way as primarySet for the second
        /// native.
        /// </summary>
        private DallaRa.SetClass secondarySet;

        /// <summary>
        /// Country lists. CountryName, CountryCode and CountryData are indexed in parallel by the
        /// country combo's SelectedIndex, and each CountryData entry has the form
        /// 'zone#time-correction identifier'.
        /// </summary>
        private CityDB.Country countryDb;

        /// <summary>
        /// State lookup for the countries listed in its CountryCode. InitializeStateArray must run
        /// for the current country before names, codes or 'zone#identifier' data are read from it.
        /// </summary>
        private CityDB.StateCode stateDb;

        /// <summary>
        /// City list currently loaded. GlobalCityName and GlobalCityData are parallel, and each
        /// data entry has the form 'state#district#latitude#longitude#time-correction identifier'.
        /// Every loader replaces it through a ref copy, and clearing gCode forces the next
        /// one-letter reload in OnCityTextChanged.
        /// </summary>
        private CityDB.GlobalCityVar cityVar;
        
        internal bool loaded;

        /// <summary>
        /// Short sign names. LoadNativeOptions and the native updates index them 0–11, and
        /// GetNameRasi indexes them by code/9.
        /// </summary>
        private string[] rasiNames3;

        private string[] mahNames;

        private string[] tamilMahNames;

        private string[] keralaMahNames;

        private string[] pakshaNames;

        private string[] rasiNames;

        private string[] planetNames;

        private string[] monthNames3;

        private string[] miscStrings;

        private string[] dayNames;

        private string[] adhikNames;

        private string[] mahNames3;

        private string[] shortSexNames;

        /// <summary>
        /// Short star names. They are indexed 0–26 by the native formulas and by code/4 in
        /// GetNameRasi.
        /// </summary>
        private string[] nakshatraNames3;

        private string comma;

        /// <summary>
        /// Localized text placed between a sign name and a star name in the native captions.
        /// </summary>
        private string separator;

        /// <summary>
        /// Localized text placed after the '1' or '2' that starts each native caption.
        /// </summary>
        private string minus;

        /// <summary>
        /// Language index passed to GlobalState.SetLanguageByIndex. It is also the first field of
        /// every settings record and selects the language of the category and sub-category texts
        /// read from the database.
        /// </summary>
        private byte languageCode;

        /// <summary>
        /// Point size of the input boxes and place combos. UpdateLanguage fixes it at 9 instead of
        /// taking a size from the font scheme.
        /// </summary>
        private int textFontSize;

        /// <summary>
        /// Language last applied. SetLanguage compares against it so that resources are reloaded
        /// only on a real change. It starts at 0, so SetLanguage(0) on a new control loads nothing.
        /// </summary>
        private byte currentLanguage;

        private ThemePalette fonts;

        /// <summary>
        /// Resource manager for the current language. Almost every caption, list and direction
        /// label is read through it, so SetLanguage must load it before InitializeBirthDetails or
        /// any handler runs.
        /// </summary>
        private System.Resources.ResourceManager resMan;

        /// <summary>
        /// 0 = show results in the muhurat window, 1 = show printing options
        /// </summary>
        public int outputMode;

        /// <summary>
        /// Last committed place values. ReadScreenToSet copies the codes (country, state and time
        /// correction) back into cSet from these fields and not from the combos, so every path that
        /// changes them has to update these fields too.
        /// </summary>
        private string prevCountry;

        /// <summary>
        /// Country code that ReadScreenToSet writes into cSet; set on country changes, city
        /// changes, restores and loads.
        /// </summary>
        private string prevCountryCode;

        private string prevCity;

        private string prevState;

        /// <summary>
        /// State code that ReadScreenToSet writes into cSet; set when a state is chosen or resolved
        /// from a city or a saved record.
        /// </summary>
        private string prevStateCode;

        private string prevDistrict;

        /// <summary>
        /// One-letter correction code that ReadScreenToSet writes into cSet.TCorString;
        /// OnTimeCorrectionChanged keeps it in step with the list.
        /// </summary>
        private string prevTimeCorrCode;

        /// <summary>
        /// Hour offset that matches prevTimeCorrCode; written by OnTimeCorrectionChanged and
        /// UpdateLocation.
        /// </summary>
        private double prevTimeCorrValue;

        /// <summary>
        /// Raised while the country selection is changed in code, so OnCountryChanged does not
        /// reload cities and zone for that change.
        /// </summary>
        private bool countryLoading;

        /// <summary>
        /// Raised around code-driven changes to the city list or city text. OnCitySelectionChanged
        /// and OnCityTextChanged return at once while it is set, which stops them from re-entering
        /// each other.
        /// </summary>
        private bool cityLoading;

        private System.Data.DataTable stateTable;

        /// <summary>
        /// Raised around code-driven changes to the state list, so OnStateSelectionChanged does not
        /// clear the state or reload cities.
        /// </summary>
        private bool stateLoading;

        /// <summary>
        /// Rows built from cityVar in the same order. A city combo index is therefore also a row
        /// index here and an index into cityVar's arrays, and the Id column holds that index.
        /// </summary>
        private System.Data.DataTable cityTable;

        /// <summary>
        /// Start of the search range parsed from the settings record; UpdateDates shows it in the
        /// start picker.
        /// </summary>
        private DallaRa.DtType startDate;

        /// <summary>
        /// End of the search range parsed from the settings record; UpdateDates shows it in the end
        /// picker.
        /// </summary>
        private DallaRa.DtType endDate;

        /// <summary>
        /// Text of the saved start slot, read from fromTimes at the stored index.
        /// </summary>
        private string fromTimeName;

        private string toTimeName;

        /// <summary>
        /// Category index kept in the settings record. A value above 0 reselects the category after
        /// a reload; otherwise LoadCategories takes the combo's current value.
        /// </summary>
        private int selectedCategory;

        /// <summary>
        /// Sub-category index kept in the settings record. It follows the same above-0 rule in
        /// LoadSubCategories, and OnCategoryChanged resets it to 1.
        /// </summary>
        private int selectedSubCategory;

        /// <summary>
        /// Raised while the category and sub-category lists are rebound, so OnCategoryChanged and
        /// OnSubCategoryChanged do not reset slots and dates.
        /// </summary>
        private bool categoryLoading;

        /// <summary>
        /// Sub-categories of the current category, with their default from/to slot texts and a
        /// Period in months. Its rows follow the combo order, so handlers index it with the combo's
        /// SelectedIndex.
        /// </summary>
        private System.Data.DataTable subCategoryTable;

        /// <summary>
        /// While this is set, the from and to combos can be moved independently. Otherwise
        /// OnFromTimeChanged and OnToTimeChanged keep the end index from dropping below the start
        /// index.
        /// </summary>
        private bool timeSlotLoading;

        /// <summary>
        /// End-slot texts. A sub-category's ToTime is matched against them to find the index to
        /// select, and a saved index reads the slot name from here.
        /// </summary>
        private string[] toTimes;

        /// <summary>
        /// Start-slot texts. A sub-category's FromTime is matched against them, and a saved index
        /// reads the slot name from here.
        /// </summary>
        private string[] fromTimes;

        /// <summary>
        /// Sign index (0–11) of the first native that is written into the settings record; -1 when
        /// option 0 is chosen.
        /// </summary>
        private int primaryRasi;

        /// <summary>
        /// Sign index (0–11) of the second native; -1 for option 0.
        /// </summary>
        private int secondaryRasi;

        /// <summary>
        /// Star index (0–26) of the first native; -1 for option 0.
        /// </summary>
        private int primaryNakshatra;

        /// <summary>
        /// Star index (0–26) of the second native; -1 for option 0.
        /// </summary>
        private int secondaryNakshatra;

        /// <summary>
        /// Raised while the native lists are filled or restored, so the native selection handlers
        /// do not recompute in between.
        /// </summary>
        private bool nativeLoading;

        /// <summary>
        /// Raised while the start date is set in code, so OnStartDateChanged skips its range check
        /// and its time-correction update.
        /// </summary>
        private bool startDateLocked;

        /// <summary>
        /// Raised while the end date is set in code, so OnEndDateChanged skips its range check.
        /// </summary>
        private bool endDateLocked;

        /// <summary>
        /// Characters appended to the latitude and longitude text when a city is added, indexed by
        /// the GlobalState direction indexes.
        /// </summary>
        private string[] directionSuffixes;

        private bool closePopupVisible;

        private bool generateVisible;

        /// <summary>
        /// Raised while code rewrites the hour, minute or second box, so the TextChanged handlers
        /// do not move focus to the next box.
        /// </summary>
        private bool autoTimeChange;

        /// <summary>
        /// Loads the saved settings string into the screen
        /// </summary>
        private void LoadSavedMuhurta() {
            // The record starts with the language code, and this parse rejects a non-numeric one
            // with FormatException. The next line drops that field, so Str_arry[0] is the
            // category.
            Convert.ToInt32(muhurtaData.Substring(0, muhurtaData.IndexOf(",")));
            string Str = muhurtaData.Substring(muhurtaData.IndexOf(",") + 1);
            // These are the same two global values the date handlers set before calling
            // astronomy.Days. The second is always 2000 below the first.
            DallaRa.GlobalFunction.Lmt = 12964D; DallaRa.GlobalFunction.Lmt1 = DallaRa.GlobalFunction.Lmt - 2000D;
            // Layout after the split: 0 category, 1 sub-category, 2–4 latitude, longitude and zone
            // as deg:min:sec with a trailing direction letter, 5 correction hours, 6–7 start and
            // end dates, 8–9 slot indexes, 10–12 first native's sign, star and sex, 13–15 the
            // second native's, 16–17 native combo indexes, and optionally 18 the place block.
            string[] Str_arry = Str.Split(',');
            selectedCategory = Convert.ToInt32(Str_arry[0]);
            selectedSubCategory = Convert.ToInt32(Str_arry[1]);
            // Latitude
            string[] Latti_arry = Str_arry[2].Split(':'); cSet.Latitude.Deg = Convert.ToInt32(Latti_arry[0]); cSet.Latitude.Min = Convert.ToInt32(Latti_arry[1]); cSet.Latitude.Sec = Convert.ToInt32(Latti_arry[2].Substring(0, Latti_arry[2].Length - 1)); cSet.Latitude.Direction = Convert.ToChar(Latti_arry[2].Substring(Latti_arry[2].Length - 1, 1));
            // Longitude
            string[] Longi_arry = Str_arry[3].Split(':'); cSet.Longitude.Deg = Convert.ToInt32(Longi_arry[0]); cSet.Longitude.Min = Convert.ToInt32(Longi_arry[1]); cSet.Longitude.Sec = Convert.ToInt32(Longi_arry[2].Substring(0, Longi_arry[2].Length - 1)); cSet.Longitude.Direction = Convert.ToChar(Longi_arry[2].Substring(Longi_arry[2].Length - 1, 1));
            // Time Zone
            string[] tmZone_arry1 = Str_arry[4].Split(':'); cSet.Zone.Deg = Convert.ToInt32(tmZone_arry1[0]); cSet.Zone.Min = Convert.ToInt32(tmZone_arry1[1]); cSet.Zone.Sec = Convert.ToInt32(tmZone_arry1[2].Substring(0, tmZone_arry1[2].Length - 1)); cSet.Zone.Direction = Convert.ToChar(tmZone_arry1[2].Substring(tmZone_arry1[2].Length - 1, 1));
            // A whole number, because the writers pass cSet.TCor through Convert.ToSByte.
            cSet.TCor = Convert.ToDouble(Str_arry[5]);
            // Parses the day/month/year text that the writers build from the pickers without zero
            // padding.
            startDate.StrToDtType(Str_arry[6]); endDate.StrToDtType(Str_arry[7]);
            // Slot names are read from fromTimes and toTimes by the stored index; an index beyond
            // their length throws.
            fromTimeName = fromTimes[Convert.ToInt32(Str_arry[8])];
            toTimeName = toTimes[Convert.ToInt32(Str_arry[9])];
            // Raised so that both saved selections are applied as stored, and OnFromTimeChanged or
            // OnToTimeChanged do not clamp one to the other in between.
            timeSlotLoading = true;
            fromTimeCombo.SelectedIndex = Convert.ToInt32(Str_arry[8]); toTimeCombo.SelectedIndex = Convert.ToInt32(Str_arry[9]);
            timeSlotLoading = false;
            // SelectSet points GlobalState.CurrentSet at set primaryIndex, its inputs and
            // calculations are copied into primarySet, and CurrentSet is then cleared. This has to
            // come before the native updates below, which read primarySet.
            GlobalState.SelectSet(primaryIndex); primarySet.CopyInputVars(ref GlobalState.CurrentSet); primarySet.CopyCalculations(ref GlobalState.CurrentSet); GlobalState.CurrentSet = null;
            // Loads the second stored chart into secondarySet the same way.
            GlobalState.SelectSet(secondaryIndex); secondarySet.CopyInputVars(ref GlobalState.CurrentSet); secondarySet.CopyCalculations(ref GlobalState.CurrentSet); GlobalState.CurrentSet = null;
            // Leaves GlobalState.CurrentSet as a new set that holds only this form's input values.
            GlobalState.CurrentSet = new DallaRa.SetClass(); GlobalState.CurrentSet.CopyInputVars(ref cSet);

            // The sex values are assigned after the set copies above, so the saved values replace
            // the ones copied from the chart sets.
            primaryRasi = Convert.ToSByte(Str_arry[10]); primaryNakshatra = Convert.ToSByte(Str_arry[11]); primarySet.Sex = Convert.ToByte(Str_arry[12]); secondaryRasi = Convert.ToSByte(Str_arry[13]); secondaryNakshatra = Convert.ToSByte(Str_arry[14]); secondarySet.Sex = Convert.ToByte(Str_arry[15]);
            // Raised so that selecting the native combos does not fire their handlers. The update
            // methods are called directly instead and replace the sign and star values just read
            // with those computed for the option.
            nativeLoading = true;
            primaryMuhuratCombo.SelectedIndex = Convert.ToInt32(Str_arry[16]); UpdatePrimaryNative(Convert.ToInt32(Str_arry[16]));
            secondaryMuhuratCombo.SelectedIndex = Convert.ToInt32(Str_arry[17]); UpdateSecondaryNative(Convert.ToInt32(Str_arry[17]));
            nativeLoading = false;
            // A record without a 19th field leaves country, state and city as cSet already holds
            // them.
            if (Str_arry.Length > 18)
            {
                // The place block is joined with '#' so that it stays one comma field: country
                // code#state#city#district#correction code. Fewer than five parts throws.
                string[] place_arry = Str_arry[18].Split('#');
                //----place code---------------------
                cSet.CountryCode = place_arry[0]; cSet.State = place_arry[1]; cSet.City = place_arry[2]; cSet.District = place_arry[3]; cSet.TCorString = place_arry[4];
                //----zone detecting---------------------
                string tcden = countryDb.GetZoneOnCountryCode(place_arry[0]); UpdateLocation(cSet.CountryCode, Str_arry[2], Str_arry[3], tcden, cSet.City, cSet.State, cSet.TCorString);
            }
            // Selects the list entry for the saved code. If the index changes,
            // OnTimeCorrectionChanged recomputes cSet.TCor from the code and replaces the number
            // read from field 5.
            SelectTimeCorrection(cSet.TCorString);
            // Date of Muhurat check
            UpdateDates();
        }
        /// <summary>
        /// Prepares the control and loads the saved settings
        /// </summary>
        public void InitializeBirthDetails() {
            // Change Theme color of Muhurat Birth Details
            ApplyColorTheme();
            // Both lists are built from resMan, so the language must already be loaded.
            // LoadNativeOptions also needs rasiNames3 and nakshatraNames3 from
            // LoadResourceStrings.
            LoadNativeOptions();
            LoadTimeSlots();
            // The muhurta data source is opened only while dtMaster is empty. LoadSubCategories
            // later reads its FromTime, ToTime and Period columns.
            if (DallaRa.GlobalFunction.dtMaster.Rows.Count == 0) { DallaRa.GlobalFunction.GetConnectionForMuhurta(); }
            // A new set that defaults to India. LoadCountries selects the country by this name and
            // reads the code back from the list.
            cSet = new DallaRa.SetClass(); cSet.Country = "India"; cSet.CountryCode = "Ind.";
            // The lookup objects and database path have to exist before LoadCountries.
            // LoadCountries has to run before LoadSavedMuhurta, whose UpdateLocation looks
            // countries up in countryDb and selects them in the combo.
            countryDb = new CityDB.Country(15026574); cityVar = new CityDB.GlobalCityVar(); stateDb = new CityDB.StateCode(); DallaRa.DBModule.DBPath = DallaRa.GlobalFunction.SetDBPath; DallaRa.DBModule.DBPassword = DallaRa.GlobalFunction.SetDBPassword; CityDB.GlobalCityVar.CityFileExists = true; LoadCountries(); LoadSavedMuhurta();
        }

        public int GetPrimaryIndex()
        {
            return primaryIndex;
        }

        public void SetPrimaryIndex(int value)
        {
            // Only stores the number; the set is loaded the next time InitializeBirthDetails runs.
            primaryIndex = value;
        }

        public int GetSecondaryIndex()
        {
            return secondaryIndex;
        }

        public void SetSecondaryIndex(int value)
        {
            secondaryIndex = value;
        }
        
        /// <summary>
        /// Fills the country combo box
        /// </summary>
        private void LoadCountries() {
            // Raised so the assignments below do not fire OnCountryChanged, which would reload the
            // cities.
            countryLoading = true;
            // CountryName and CountryCode are parallel, so the code is read at the index the name
            // selection produced. If cSet.Country is not in the list, SelectedIndex is -1 and the
            // indexing throws.
            countryCombo.ItemsSource = null; countryCombo.ItemsSource = countryDb.CountryName; countryCombo.SelectedItem = cSet.Country; cSet.CountryCode = countryDb.CountryCode[countryCombo.SelectedIndex]; UpdateCountryZone();
            countryLoading = false;
        }


        /// <summary>
        /// Takes the zone and time correction of the selected country
        /// </summary>
        private void UpdateCountryZone()
        {
            // Country Zone # Time correction
            string[] cnm = countryDb.CountryData[countryCombo.SelectedIndex].ToString().Split('#');
            // cnm[0] is the country's zone; it overwrites cSet.Zone and the zone box.
            cSet.Zone.StrToLatLongType(cnm[0]); zoneBox.Text = cSet.Zone.LatLongToStrShort();
            // ZoneDirection is the index of the zone's direction label; latitude and longitude use
            // LatitudeDirection and LongitudeDirection the same way.
            GlobalState.ZoneDirection = DallaRa.GlobalFunction.DirectionLbl(cSet.Zone.Direction);
            // DirectionLabels is one resource split into segments, and the zone direction index
            // picks the segment shown.
            zoneDirBox.Text = GlobalState.ExpandTemplateSegments(resMan.GetString("DirectionLabels"), ref resMan)[GlobalState.ZoneDirection];
            // Stored as the lowest-priority identifier. UpdateTimeCorrection uses it only when
            // neither the city nor the state supplies one.
            cSet.CountryTimeCorr = cnm[1];
        }
        /// <summary>
        /// Applies the theme colours
        /// </summary>
        public void ApplyColorTheme()
        {
            // ThemeColor01 paints the backgrounds, 14 and 15 the action buttons, 04 and 05 the
            // caption buttons, 09 and 10 the inputs and combos, and 19 and 20 the time-correction
            // combo. New brushes are made on every call, so calling it again repaints everything
            // with the current scheme.
            rootGrid.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01); muhuratGrid.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            generateButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15); cancelButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15); printButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15); addCityButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15); saveLocationButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            generateButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14); cancelButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14); printButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14); addCityButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14); saveLocationButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            stateButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); districtButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); timeCorrButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); latitudeButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); longitudeButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); zoneButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); dateButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            primaryInfoBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); secondaryInfoBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); primaryMuhuratCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); secondaryMuhuratCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            timeButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); cityButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); countryButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            stateButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04); districtButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04); timeCorrButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04); latitudeButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04); longitudeButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04); zoneButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04); dateButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            primaryInfoBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); secondaryInfoBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); primaryMuhuratCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); secondaryMuhuratCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
            timeButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04); cityButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04); countryButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            countryCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); categoryCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); subCategoryCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); fromTimeCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); toTimeCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); startDatePicker.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); endDatePicker.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); stateBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); stateCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); districtBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); cityBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); cityCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); cityBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); latitudeBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); longitudeBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); zoneBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); latitudeDirBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); longitudeDirBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); zoneDirBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            latitudeDirBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); longitudeDirBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); zoneDirBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
            txtHH.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); hourLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); txtmm.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); minuteLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10); txtSS.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
            meridianButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05); meridianButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor04);
            placeFinderButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15); placeFinderButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            countryCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); categoryCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); subCategoryCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); fromTimeCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); toTimeCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); startDatePicker.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); endDatePicker.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); stateBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); stateCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); districtBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); cityBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); cityCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); cityBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); latitudeBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); longitudeBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09); zoneBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
            tcorCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20); tcorCombo.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
        }

        /// <summary>
        /// Applies fonts and localized captions
        /// </summary>
        private void ApplyFonts() {
            // ---------- Fonts-----------------
            dateButton.FontFamily = fonts.TextFamily21; dateButton.FontSize = fonts.TextSize21; timeButton.FontFamily = fonts.TextFamily21; timeButton.FontSize = fonts.TextSize21; cityButton.FontFamily = fonts.TextFamily21; cityButton.FontSize = fonts.TextSize21; countryButton.FontFamily = fonts.TextFamily21; countryButton.FontSize = fonts.TextSize21; stateButton.FontFamily = fonts.TextFamily21; stateButton.FontSize = fonts.TextSize21; districtButton.FontFamily = fonts.TextFamily21; districtButton.FontSize = fonts.TextSize21; timeCorrButton.FontFamily = fonts.TextFamily21; timeCorrButton.FontSize = fonts.TextSize21; latitudeButton.FontFamily = fonts.TextFamily21; latitudeButton.FontSize = fonts.TextSize21; longitudeButton.FontFamily = fonts.TextFamily21; longitudeButton.FontSize = fonts.TextSize21; zoneButton.FontFamily = fonts.TextFamily21; zoneButton.FontSize = fonts.TextSize21;
            // Coordinate boxes use scheme family 25 at textFontSize instead of a scheme size.
            latitudeBox.FontFamily = fonts.TextFamily25; latitudeBox.FontSize = textFontSize; longitudeBox.FontFamily = fonts.TextFamily25; longitudeBox.FontSize = textFontSize; zoneBox.FontFamily = fonts.TextFamily25; zoneBox.FontSize = textFontSize;
            // The direction boxes beside the coordinates use scheme family and size 23.
            latitudeDirBox.FontFamily = fonts.TextFamily23; latitudeDirBox.FontSize = fonts.TextSize23; longitudeDirBox.FontFamily = fonts.TextFamily23; longitudeDirBox.FontSize = fonts.TextSize23; zoneDirBox.FontFamily = fonts.TextFamily23; zoneDirBox.FontSize = fonts.TextSize23;
            cityBox.FontFamily = fonts.TextFamily25; cityBox.FontSize = textFontSize; stateBox.FontFamily = fonts.TextFamily25; stateBox.FontSize = textFontSize; districtBox.FontFamily = fonts.TextFamily25; districtBox.FontSize = textFontSize; countryCombo.FontFamily = fonts.TextFamily25; countryCombo.FontSize = textFontSize; cityCombo.FontFamily = fonts.TextFamily25; cityCombo.FontSize = textFontSize; stateCombo.FontFamily = fonts.TextFamily25; stateCombo.FontSize = textFontSize; startDatePicker.FontFamily = fonts.TextFamily25; startDatePicker.FontSize = textFontSize; endDatePicker.FontFamily = fonts.TextFamily25; endDatePicker.FontSize = textFontSize; txtHH.FontFamily = fonts.TextFamily25; txtHH.FontSize = textFontSize; txtmm.FontFamily = fonts.TextFamily25; txtmm.FontSize = textFontSize; txtSS.FontFamily = fonts.TextFamily25; txtSS.FontSize = textFontSize; meridianButton.FontFamily = fonts.TextFamily25; meridianButton.FontSize = textFontSize;
            // The correction, category, sub-category and slot combos use scheme family and size
            // 14.
            tcorCombo.FontFamily = fonts.TextFamily14; tcorCombo.FontSize = fonts.TextSize14; categoryCombo.FontFamily = fonts.TextFamily14; categoryCombo.FontSize = fonts.TextSize14; subCategoryCombo.FontFamily = fonts.TextFamily14; subCategoryCombo.FontSize = fonts.TextSize14; fromTimeCombo.FontFamily = fonts.TextFamily14; fromTimeCombo.FontSize = fonts.TextSize14; toTimeCombo.FontFamily = fonts.TextFamily14; toTimeCombo.FontSize = fonts.TextSize14;
            generateButton.FontFamily = fonts.TextFamily21; generateButton.FontSize = fonts.TextSize21; placeFinderButton.FontFamily = fonts.TextFamily21; placeFinderButton.FontSize = fonts.TextSize21; cancelButton.FontFamily = fonts.TextFamily21; cancelButton.FontSize = fonts.TextSize21; printButton.FontFamily = fonts.TextFamily21; printButton.FontSize = fonts.TextSize21; primaryInfoBox.FontFamily = fonts.TextFamily21; primaryInfoBox.FontSize = fonts.TextSize21; primaryMuhuratCombo.FontFamily = fonts.TextFamily21; primaryMuhuratCombo.FontSize = fonts.TextSize21; secondaryInfoBox.FontFamily = fonts.TextFamily21; secondaryInfoBox.FontSize = fonts.TextSize21; secondaryMuhuratCombo.FontFamily = fonts.TextFamily21; secondaryMuhuratCombo.FontSize = fonts.TextSize21;
            // ------------------Text-------------
            dateButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("Date"), ref resMan)[0]; timeButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("Time"), ref resMan)[0]; cityButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("City"), ref resMan)[0]; countryButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("Country"), ref resMan)[0]; stateButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("State"), ref resMan)[0]; districtButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("District"), ref resMan)[0]; timeCorrButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("TimeCorrection"), ref resMan)[0]; zoneButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("Zone"), ref resMan)[0]; latitudeButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("Latitude"), ref resMan)[0]; longitudeButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("Longitude"), ref resMan)[0];
            // Each direction box shows the DirectionLabels segment chosen by its GlobalState
            // index. The generate and print captions come from fixed positions, 8 and 10, of
            // shared header resources.
            latitudeDirBox.Text = GlobalState.ExpandTemplateSegments(resMan.GetString("DirectionLabels"), ref resMan)[GlobalState.LatitudeDirection]; longitudeDirBox.Text = GlobalState.ExpandTemplateSegments(resMan.GetString("DirectionLabels"), ref resMan)[GlobalState.LongitudeDirection]; zoneDirBox.Text = GlobalState.ExpandTemplateSegments(resMan.GetString("DirectionLabels"), ref resMan)[GlobalState.ZoneDirection]; generateButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("GlobalHeaders"), ref resMan)[8]; placeFinderButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("PlaceFinder"), ref resMan)[0]; cancelButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("Cancel"), ref resMan)[0]; printButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("GlobalPrintingStr"), ref resMan)[10];
        }
        /// <summary>
        /// Localizes the captions and direction labels
        /// </summary>
        private void LocalizeLabels() {
            // Labels
            dateButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("Date"), ref resMan)[0]; timeButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("Time"), ref resMan)[0]; cityButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("City"), ref resMan)[0]; countryButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("Country"), ref resMan)[0];
            // The three direction indexes are recomputed from cSet before the labels below read
            // them.
            GlobalState.LatitudeDirection = DallaRa.GlobalFunction.DirectionLbl(cSet.Latitude.Direction); GlobalState.LongitudeDirection = DallaRa.GlobalFunction.DirectionLbl(cSet.Longitude.Direction); GlobalState.ZoneDirection = DallaRa.GlobalFunction.DirectionLbl(cSet.Zone.Direction); stateButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("State"), ref resMan)[0]; districtButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("District"), ref resMan)[0]; timeCorrButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("TimeCorrection"), ref resMan)[0]; zoneButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("Zone"), ref resMan)[0]; latitudeButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("Latitude"), ref resMan)[0]; longitudeButton.Content = GlobalState.ExpandTemplateSegments(resMan.GetString("Longitude"), ref resMan)[0];
            // Ends with UpdateTimeCorrection, which needs a selected date in startDatePicker.
            latitudeDirBox.Text = GlobalState.ExpandTemplateSegments(resMan.GetString("DirectionLabels"), ref resMan)[GlobalState.LatitudeDirection]; longitudeDirBox.Text = GlobalState.ExpandTemplateSegments(resMan.GetString("DirectionLabels"), ref resMan)[GlobalState.LongitudeDirection]; zoneDirBox.Text = GlobalState.ExpandTemplateSegments(resMan.GetString("DirectionLabels"), ref resMan)[GlobalState.ZoneDirection]; UpdateTimeCorrection();
        }
        /// <summary>
        /// Loads the localized astrological names
        /// </summary>
        public void LoadResourceStrings() {
            // Each resource is one string that ExpandTemplateSegments splits into an array, and
            // single-value items keep element 0. Among these, this form reads rasiNames3,
            // nakshatraNames3, separator and minus.
            pakshaNames = GlobalState.ExpandTemplateSegments(resMan.GetString("AstroPakshaNm"), ref resMan); tamilMahNames = GlobalState.ExpandTemplateSegments(resMan.GetString("DBTamilMahNm"), ref resMan); keralaMahNames = GlobalState.ExpandTemplateSegments(resMan.GetString("DBKeralaMahNm"), ref resMan); planetNames = GlobalState.ExpandTemplateSegments(resMan.GetString("AstroPlanetNm"), ref resMan); rasiNames3 = GlobalState.ExpandTemplateSegments(resMan.GetString("AstroRasiNm3"), ref resMan); rasiNames = GlobalState.ExpandTemplateSegments(resMan.GetString("AstroRasiNm"), ref resMan); mahNames = GlobalState.ExpandTemplateSegments(resMan.GetString("AstroMahNm"), ref resMan); monthNames3 = GlobalState.ExpandTemplateSegments(resMan.GetString("AstroMonthNm3"), ref resMan); miscStrings = GlobalState.ExpandTemplateSegments(resMan.GetString("AstroMiscStr"), ref resMan); dayNames = GlobalState.ExpandTemplateSegments(resMan.GetString("AstroDayNm"), ref resMan); adhikNames = GlobalState.ExpandTemplateSegments(resMan.GetString("AstroAdhikNm"), ref resMan); mahNames3 = GlobalState.ExpandTemplateSegments(resMan.GetString("DBMahNm3"), ref resMan); shortSexNames = GlobalState.ExpandTemplateSegments(resMan.GetString("AstroShortSexNm"), ref resMan); nakshatraNames3 = GlobalState.ExpandTemplateSegments(resMan.GetString("AstroNakshatraNm3"), ref resMan); comma = GlobalState.ExpandTemplateSegments(resMan.GetString("Comma"), ref resMan)[0]; separator = GlobalState.ExpandTemplateSegments(resMan.GetString("Separator"), ref resMan)[0]; minus = GlobalState.ExpandTemplateSegments(resMan.GetString("Minus"), ref resMan)[0];
        }

        /// <summary>
        /// Sets the display language
        /// </summary>
        public void SetLanguage(byte value)
        {
            languageCode = value;
            // Only a real change reloads, because UpdateLanguage rebinds the correction list and
            // sets the fonts of every control again.
            if (currentLanguage != languageCode)
            {
                UpdateLanguage();
                // Recorded after the reload, so if UpdateLanguage throws, the old language stays
                // recorded and a later call tries again.
                currentLanguage = languageCode;
            }
        }

        /// <summary>
        /// Reloads resources for the current language
        /// </summary>
        private void UpdateLanguage() {
            // resMan is replaced first because every later step reads it. The correction list is
            // rebound as a whole; its positions are the 0–5 indexes that SelectTimeCorrection and
            // OnTimeCorrectionChanged map to D, T, H, L, S and W.
            resMan = GlobalState.SetLanguageByIndex(languageCode); fonts = GlobalState.BuildControlFontScheme(); textFontSize = 9; LoadResourceStrings(); tcorCombo.ItemsSource = null; tcorCombo.ItemsSource = GlobalState.ExpandTemplateSegments(resMan.GetString("AstroTimeCorNm"), ref resMan); ApplyFonts();
        }
        /// <summary>
        /// Generates the auspicious times from the screen values
        /// </summary>
        private void OnGenerateClick(object sender, RoutedEventArgs e) {
            // ReadScreenToSet must run first so that cSet holds the box coordinates and the
            // committed codes before they are written out. The GlobalState text slots then get
            // category, sub-category, both dates as dd/MM/yyyy, slot texts, city, time and native
            // captions. A picker with no date or a slot with no selection throws here.
            ReadScreenToSet(); GlobalState.LastSqlText = categoryCombo.Text.ToString(); GlobalState.ChartTitleText = subCategoryCombo.Text.ToString(); GlobalState.ChartNameText = startDatePicker.SelectedDate.Value.ToString("dd/MM/yyyy"); GlobalState.ChartTypeText = endDatePicker.SelectedDate.Value.ToString("dd/MM/yyyy"); GlobalState.ChartDetailText = fromTimeCombo.SelectedItem.ToString(); GlobalState.ChartLabelText = toTimeCombo.SelectedItem.ToString(); GlobalState.ChartStyleText = cSet.City; GlobalState.DefaultTimeText = cSet.TOB.TimeToStrFull(); GlobalState.ChartSizeText = primaryInfoBox.Text; GlobalState.ChartColorText = secondaryInfoBox.Text;
            // Runs the check objects. Any failure below clears licenseValid, shuts the application
            // down and returns before anything is saved.
            LicenseChecker loadingform = new LicenseChecker(); loadingform.xku((int)GlobalState.InstallTicks);
            if (loadingform.xky() == -1) { System.Windows.Application.Current.Shutdown(); licenseValid = false; return; }
            Form1 f1 = new Form1();
            // GlobalState.ChartFontName chooses which second check applies; any value other than
            // the four named uses aept.
            if (GlobalState.ChartFontName == "Flas")
            { if (f1.aepr() == -1) { licenseValid = false; System.Windows.Application.Current.Shutdown(); return; } }
            else if (GlobalState.ChartFontName == "Imod") { if (f1.aepl("Opt2") != "true") { licenseValid = false; System.Windows.Application.Current.Shutdown(); return; } }
            else if (GlobalState.ChartFontName == "Card") { if (f1.aeps() == -1) { licenseValid = false; System.Windows.Application.Current.Shutdown(); return; } if (loadingform.xld() == -1) { licenseValid = false; System.Windows.Application.Current.Shutdown(); return; } }
            else if (GlobalState.ChartFontName == "Hasp")
            { if (f1.aeqb() == -1) { licenseValid = false; System.Windows.Application.Current.Shutdown(); return; } }
            else
            { if (f1.aept() == -1) { licenseValid = false; System.Windows.Application.Current.Shutdown(); return; } }
            if (licenseValid)
            {
                string dtstr = "";
                // Outside MixMode the record uses the picked dates. Its field order must match
                // what LoadSavedMuhurta reads after dropping the leading language code.
                if (GlobalState.CalculationMode != "MixMode")
                {
                    // When both slots are chosen, their indexes are stored; otherwise the record
                    // stores 2 and 6 as the slot indexes.
                    if (fromTimeCombo.SelectedIndex >= 0 && toTimeCombo.SelectedIndex >= 0)
                    {
                        // Coordinates go through LatLongToStrMuhurat, whose text LoadSavedMuhurta
                        // splits on ':' with the direction as the last character. Dates are
                        // written day/month/year without padding, and the place block is joined
                        // with '#'.
                        dtstr = languageCode.ToString() + "," + selectedCategory.ToString() + "," + selectedSubCategory.ToString() + "," + cSet.Latitude.LatLongToStrMuhurat() + "," + cSet.Longitude.LatLongToStrMuhurat() + "," + cSet.Zone.LatLongToStrMuhurat() + "," + Convert.ToSByte(cSet.TCor) + "," +
                            startDatePicker.SelectedDate.Value.Day + "/" + startDatePicker.SelectedDate.Value.Month + "/" + startDatePicker.SelectedDate.Value.Year + "," + endDatePicker.SelectedDate.Value.Day + "/" + endDatePicker.SelectedDate.Value.Month + "/" + endDatePicker.SelectedDate.Value.Year + "," + fromTimeCombo.SelectedIndex + "," + toTimeCombo.SelectedIndex + "," + primaryRasi + "," + primaryNakshatra + "," +
                            primarySet.Sex + "," + secondaryRasi + "," + secondaryNakshatra + "," + secondarySet.Sex + "," + primaryMuhuratCombo.SelectedIndex.ToString() + "," + secondaryMuhuratCombo.SelectedIndex.ToString() + "," + cSet.CountryCode + "#" + cSet.State + "#" + cSet.City + "#" + cSet.District + "#" + cSet.TCorString;
                    }
                    else
                    {
                        dtstr = languageCode.ToString() + "," + selectedCategory.ToString() + "," + selectedSubCategory.ToString() + "," + cSet.Latitude.LatLongToStrMuhurat() + "," + cSet.Longitude.LatLongToStrMuhurat() + "," + cSet.Zone.LatLongToStrMuhurat() + "," + Convert.ToSByte(cSet.TCor) + "," +
                              startDatePicker.SelectedDate.Value.Day + "/" + startDatePicker.SelectedDate.Value.Month + "/" + startDatePicker.SelectedDate.Value.Year + "," + endDatePicker.SelectedDate.Value.Day + "/" + endDatePicker.SelectedDate.Value.Month + "/" + endDatePicker.SelectedDate.Value.Year + ",2,6," + primaryRasi + "," + primaryNakshatra + "," +
                              primarySet.Sex + "," + secondaryRasi + "," + secondaryNakshatra + "," + secondarySet.Sex + "," + primaryMuhuratCombo.SelectedIndex.ToString() + "," + secondaryMuhuratCombo.SelectedIndex.ToString() + "," + cSet.CountryCode + "#" + cSet.State + "#" + cSet.City + "#" + cSet.District + "#" + cSet.TCorString;

                    }
                    // Stores the record through GlobalState.SaveMuhurtaString.
                    GlobalState.SaveMuhurtaString(dtstr);
                }
                // In MixMode a message is shown and both dates are replaced by fixed ones. That
                // record is saved and replayed into the form, so the pickers show the fixed range.
                if (GlobalState.CalculationMode == "MixMode")
                {
                    System.Windows.MessageBox.Show("Program is in Demo Mode. Date cannot be changed.");
                    if (fromTimeCombo.SelectedIndex >= 0 && toTimeCombo.SelectedIndex >= 0)
                    {
                        dtstr = languageCode.ToString() + "," + selectedCategory.ToString() + "," + selectedSubCategory.ToString() + "," + cSet.Latitude.LatLongToStrMuhurat() + "," + cSet.Longitude.LatLongToStrMuhurat() + "," + cSet.Zone.LatLongToStrMuhurat() + "," + Convert.ToSByte(cSet.TCor) + "," +
                                    "1/1/2021,1/4/2021," + fromTimeCombo.SelectedIndex + "," + toTimeCombo.SelectedIndex + "," + primaryRasi + "," + primaryNakshatra + "," +
                                    primarySet.Sex + "," + secondaryRasi + "," + secondaryNakshatra + "," + secondarySet.Sex + "," + primaryMuhuratCombo.SelectedIndex.ToString() + "," + secondaryMuhuratCombo.SelectedIndex.ToString() + "," + cSet.CountryCode + "#" + cSet.State + "#" + cSet.City + "#" + cSet.District + "#" + cSet.TCorString;
                    }
                    else
                    {
                        dtstr = languageCode.ToString() + "," + selectedCategory.ToString() + "," + selectedSubCategory.ToString() + "," + cSet.Latitude.LatLongToStrMuhurat() + "," + cSet.Longitude.LatLongToStrMuhurat() + "," + cSet.Zone.LatLongToStrMuhurat() + "," + Convert.ToSByte(cSet.TCor) + "," +
                             "1/1/2021,1/4/2021,2,6," + primaryRasi + "," + primaryNakshatra + "," +
                              primarySet.Sex + "," + secondaryRasi + "," + secondaryNakshatra + "," + secondarySet.Sex + "," + primaryMuhuratCombo.SelectedIndex.ToString() + "," + secondaryMuhuratCombo.SelectedIndex.ToString() + "," + cSet.CountryCode + "#" + cSet.State + "#" + cSet.City + "#" + cSet.District + "#" + cSet.TCorString;

                    }
                    GlobalState.SaveMuhurtaString(dtstr);
                    // Replaying the record through LoadSavedMuhurta and then LoadCategories resets
                    // the pickers, slots, natives and categories to what was stored.
                    muhurtaData = dtstr; LoadSavedMuhurta(); LoadCategories(true);
                }
                // Mode 0 sends the record to the FrmMuhurat that contains this control and
                // recomputes the results there.
                if (outputMode == 0)
                {
                    // The wait cursor covers the recompute and is cleared on the normal return.
                    Mouse.OverrideCursor = Cursors.Wait;
                    FrmMuhurat newmh = ArrayHelpers.FindAncestor<FrmMuhurat>(this);
                    newmh.SetLocationData(dtstr);
                    newmh.RefreshMuhurat();
                    Mouse.OverrideCursor = null;
                    return;
                }
                // Mode 1 hands the focused, printed and alternate set numbers, as bytes, to the
                // enclosing Fixedpagelayout and opens its printing options.
                if (outputMode == 1)
                {
                    Fixedpagelayout MtvsC = ArrayHelpers.FindAncestor<Fixedpagelayout>(this); 
                    MtvsC.CurrentFocusedSetNo = (byte)primaryIndex;
                    MtvsC.PrintSetNo = (byte)primaryIndex;
                    MtvsC.PrintAlternateSetNo = (byte)secondaryIndex;
                    MtvsC.ShowPrintingOptions(0);
                }


            }

        }
        /// <summary>
        /// Updates country, state, coordinates and time correction from stored values
        /// </summary>
        private void UpdateLocation (string cocd,string sLat,string sLong,string tcien,string ctynm, string sttenm, string tCorenm)
        {
        //-------start---Updating Country Block-------
        countryLoading = true; countryCombo.SelectedItem = countryDb.GetCountryOnCountryCode(cocd); countryLoading = false; cSet.CountryCode = cocd; cSet.Country = countryCombo.Text; prevCountry = countryCombo.Text; prevCountryCode = cocd; cityLoading = true; cityCombo.DataContext = null; cityBox.Text = ctynm; cityLoading = false;
        // A scratch value used for latitude, then longitude, then the state zone. Only the boxes
        // and the direction indexes take its results; cSet.Latitude and cSet.Longitude keep the
        // values LoadSavedMuhurta parsed.
        DallaRa.LatLongType coord = default(DallaRa.LatLongType);
        coord.StrToLatLongType(sLat);
        // Any direction other than 'S' is shown as north, so a missing or unknown letter becomes
        // 'N'.
        if (coord.Direction != 'S') { coord.Direction = 'N'; }
        this.latitudeBox.Text = coord.LatLongToStrShort();
        GlobalState.LatitudeDirection = DallaRa.GlobalFunction.DirectionLbl(coord.Direction);
        coord.StrToLatLongType(sLong);
        // In the same way, any longitude direction other than 'W' becomes 'E'.
        if (coord.Direction != 'W') { coord.Direction = 'E'; }
        this.longitudeBox.Text = coord.LatLongToStrShort();
        GlobalState.LongitudeDirection = DallaRa.GlobalFunction.DirectionLbl(coord.Direction);
        // Cleared before the optional state lookup below fills them again.
        stateBox.Text = ""; districtBox.Text = "";
        // Sets the country's zone and correction identifier. A state found below may overwrite the
        // zone.
        UpdateCountryZone();//-----End

        //-----start state loading ------
        if (sttenm.Length > 0)
        {
            // sttenm may hold a state name or a state code. The name lookup is tried first; an
            // empty result makes the code treat the value as a code, convert it to a name and look
            // the code up again.
            stateDb.InitializeStateArray(cSet.CountryCode, 15026574);
            prevStateCode = stateDb.GetStateCodeOnStateName(sttenm);
            if (prevStateCode == "")
            {
                sttenm = stateDb.GetStateNameOnStateCode(sttenm);
                prevStateCode = stateDb.GetStateCodeOnStateName(sttenm);
            }
            stateBox.Text = sttenm;
            // A selection is made only when the list has items, and stateLoading keeps
            // OnStateSelectionChanged from reloading cities.
            if (stateBox.Text != "" && stateCombo.Items.Count > 0)
            {
                stateLoading = true;
                stateCombo.SelectedItem = stateBox.Text;
                stateLoading = false;
            }

            // State data has the form 'zone#correction identifier'.
            string ctt1 = stateDb.GetStateData(stateBox.Text);//----reading state time correction

            string[] tcen = ctt1.Split('#');
            // A state without both parts leaves the country's zone in place.
            if (tcen.Length > 1)
            {
                coord.StrToLatLongType(tcen[0]);
                // Directions other than 'W' are taken as 'E', as for longitude.
                if (coord.Direction != 'W') { coord.Direction = 'E'; }
                this.zoneBox.Text = coord.LatLongToStrShort();
                GlobalState.ZoneDirection = DallaRa.GlobalFunction.DirectionLbl(coord.Direction);
                cSet.StateTimeCorr = tcen[1]; //state Tcorr
            }
        }
        else
        {
            this.stateLoading = true;
            this.stateCombo.ItemsSource = null;
            this.stateLoading = false;
        }
        //-----end state loading ------
        cSet.Zone.StrToLatLongType(zoneBox.Text + ":" + DallaRa.GlobalFunction.DirectionLbl(GlobalState.ZoneDirection));
        // Convert.ToChar needs a one-character code, and an empty or longer string throws
        // FormatException. A changed index raises OnTimeCorrectionChanged, which recomputes
        // cSet.TCor.
        this.tcorCombo.SelectedIndex = DallaRa.GlobalFunction.GetTCorListIndex(Convert.ToChar(tCorenm));
        // Replaces the offset that OnTimeCorrectionChanged stored with the value the list gives
        // for this index.
        prevTimeCorrValue = DallaRa.GlobalFunction.GetTCorValFromIndex(tcorCombo.SelectedIndex);
        prevTimeCorrCode = tCorenm;
        }

    public string GetSelectedCityName()
    {
        // SelectionBoxItem is the row view shown in the closed combo, and column 0 is Name as
        // BuildCityTable lays it out. Returns an empty string when nothing is shown.
        DataRowView drv = cityCombo.SelectionBoxItem as DataRowView;
        return (drv != null) ? drv.Row.ItemArray[0].ToString() : string.Empty;
    }

        /// <summary>
        /// Select the name in the City Combo bx
        /// </summary>
        /// <param name="cNm"></param>
        public void SelectCityName(string cNm)
        {
            // Whether this matches depends on how the combo compares a string with its DataRowView
            // items. SyncCitySelection checks the outcome with GetSelectedCityName.
            cityCombo.SelectedItem = cNm;
        }

        /// <summary>
        /// Takes state, district and coordinates of the selected city
        /// </summary>
        private void UpdateCityDetails() {
            // Holds the state name to show; it stays empty if no state is resolved.
            string tst = "";
            // With no city selected, the first one is taken. The flag is raised around the
            // assignment, so the selection handler does not run for it.
            if (cityCombo.SelectedIndex < 0) { cityLoading = true; cityCombo.SelectedIndex = 0; cityLoading = false; }
            // The entry is split into state, district, latitude, longitude and correction
            // identifier.
            string[] cm = cityVar.GlobalCityData[cityCombo.SelectedIndex].ToString().Split('#');

            // Only countries known to the state lookup resolve states. For the rest, cm[0] is
            // stored as the state code with no state name.
            if (stateDb.CountryCode.Contains(cSet.CountryCode)) 
            {
                // cm[0] may be a state name or a code. If the name lookup fails, it is treated as
                // a code and converted to a name; if the lookup succeeds, cm[0] is replaced by the
                // code. In both cases cSet.StateCode ends up holding the code.
                if (cm[0] != "")
                {
                    stateDb.InitializeStateArray(cSet.CountryCode, 15026574);
                    prevStateCode = stateDb.GetStateCodeOnStateName(cm[0]);
                    if (prevStateCode == "")
                    {
                        tst = stateDb.GetStateNameOnStateCode(cm[0]);
                        prevStateCode = cm[0];
                    }
                    else
                    {
                        tst = cm[0];
                        cm[0] = prevStateCode;
                    }
                    stateBox.Text = tst;
                    if (stateBox.Text != "" && stateCombo.Items.Count > 0)
                    {
                        stateLoading = true;
                        stateCombo.SelectedItem = stateBox.Text;
                        stateLoading = false;
                    }
              
                    stateLoading = true;
                    cSet.State = stateBox.Text;
                    cSet.StateCode = cm[0];
                    stateLoading = false;
                    string ctt1 = stateDb.GetStateData(stateBox.Text);//----reading state time correction
                    // The zone label is looked up before ZoneDirection is recomputed, so at this
                    // point it reflects the previous direction. Lines 680–681 set it again from
                    // the new zone.
                    cSet.Zone.StrToLatLongType(ctt1.Split('#')[0]); zoneBox.Text = cSet.Zone.LatLongToStrShort(); zoneDirBox.Text = GlobalState.ExpandTemplateSegments(resMan.GetString("DirectionLabels"), ref resMan)[GlobalState.ZoneDirection]; GlobalState.ZoneDirection = DallaRa.GlobalFunction.DirectionLbl(cSet.Zone.Direction);
                    // Needs '#' in the state data. The second part becomes the state-level
                    // identifier, which ranks between city and country in UpdateTimeCorrection.
                    cSet.StateTimeCorr = ctt1.Split('#')[1];
                }
                else
                {
                    // An empty state field clears the state and moves the state combo to entry 0,
                    // which OnStateSelectionChanged treats as no state. stateLoading stops that
                    // handler from reloading cities here.
                    stateBox.Text = ""; stateLoading = true;
                    if (stateCombo.Items.Count > 0)
                        stateCombo.SelectedIndex = 0;
                    stateLoading = false;
                    cSet.StateTimeCorr = "";
                    cSet.StateCode = cm[0];
                    cSet.State = "";
                    prevStateCode = cSet.StateCode;
                }
            }
            else
            {
                cSet.StateCode = cm[0];
                prevStateCode = cSet.StateCode;
                cSet.State ="";
                stateBox.Text = "";
                cSet.StateTimeCorr = "";
            }



            // Fields 1–3 give the district and coordinates, and cm needs at least five parts for
            // cm[4] below.
            districtBox.Text = cm[1]; cSet.District = districtBox.Text;
            cSet.Latitude.StrToLatLongType(cm[2]); cSet.Longitude.StrToLatLongType(cm[3]);
            latitudeBox.Text = cSet.Latitude.LatLongToStrShort(); longitudeBox.Text = cSet.Longitude.LatLongToStrShort();
            // The zone shown is whatever cSet.Zone now holds: the state zone if one was read
            // above, otherwise the previous zone.
            zoneBox.Text = cSet.Zone.LatLongToStrShort();
            GlobalState.LatitudeDirection = DallaRa.GlobalFunction.DirectionLbl(cSet.Latitude.Direction);
            GlobalState.LongitudeDirection = DallaRa.GlobalFunction.DirectionLbl(cSet.Longitude.Direction);
            GlobalState.ZoneDirection = DallaRa.GlobalFunction.DirectionLbl(cSet.Zone.Direction);
            latitudeDirBox.Text = GlobalState.ExpandTemplateSegments(resMan.GetString("DirectionLabels"), ref resMan)[GlobalState.LatitudeDirection]; longitudeDirBox.Text = GlobalState.ExpandTemplateSegments(resMan.GetString("DirectionLabels"), ref resMan)[GlobalState.LongitudeDirection]; zoneDirBox.Text = GlobalState.ExpandTemplateSegments(resMan.GetString("DirectionLabels"), ref resMan)[GlobalState.ZoneDirection];
            // The city-level identifier takes priority over the state and country ones in
            // UpdateTimeCorrection.
            cSet.CityTimeCorr = cm[4];// (Direct from City List) TimeCorrection Identifier

        }
        /// <summary>
        /// Finds the time correction valid on the start date
        /// </summary>
        private void UpdateTimeCorrection()
        {
            string cityTcorIndn, actIndn=string.Empty;
            // Throws if the start picker has no date. The identifier lookup is made for this date,
            // so changing the start date can change the code.
            string strDate = startDatePicker.SelectedDate.Value.ToString("dd/MM/yyyy");
            // Try to get it from City, then from State, then from Country, otherwise it is assumed as Standard.
            if (cSet.CityTimeCorr.Length > 0) { cityTcorIndn = cSet.CityTimeCorr; } else if (cSet.StateTimeCorr.Length > 0) { cityTcorIndn = cSet.StateTimeCorr; } else if (cSet.CountryTimeCorr.Length > 0) { cityTcorIndn = cSet.CountryTimeCorr; } else { cityTcorIndn = string.Empty; }
            // Starts as the longitude text and is passed by ref, so GetTimeCorrectionCode can
            // replace it. When no identifier exists the call is skipped and it keeps the longitude
            // text.
            string updatedCoord = cSet.Longitude.LatLongToStr2();
            // Now pass the Date and long values to get dst else std
            CityDB.TimeCorrection tmCorr = new CityDB.TimeCorrection();
            // The first non-empty identifier among city, state and country is used. No identifier,
            // or an empty answer from the lookup, gives 'S'.
            if (cityTcorIndn.Length > 0) { actIndn = tmCorr.GetTimeCorrectionCode(cityTcorIndn, strDate, cSet.Longitude.StrDeg(), ref updatedCoord, false); } else { actIndn = "S"; } if (actIndn == "") { actIndn = "S"; }
            // Any non-empty coordinate text left here becomes the stored and shown zone, together
            // with its direction label.
            if (updatedCoord.Length > 0)
            {
                cSet.Zone.StrToLatLongType(updatedCoord);
                zoneBox.Text = cSet.Zone.LatLongToStrShort(); GlobalState.ZoneDirection = DallaRa.GlobalFunction.DirectionLbl(cSet.Zone.Direction); zoneDirBox.Text = GlobalState.ExpandTemplateSegments(resMan.GetString("DirectionLabels"), ref resMan)[GlobalState.ZoneDirection];
            }
            // Both the code and the list are updated. A changed list index recomputes cSet.TCor
            // through OnTimeCorrectionChanged.
            cSet.TCorString = actIndn;
            SelectTimeCorrection(actIndn);
        }
        /// <summary>
        /// Selects the time correction entry for the given code
        /// </summary>
        private void SelectTimeCorrection(string TCorCode) {
            // Fixed mapping D→0, T→1, H→2, L→3, S→4, W→5, and any other code →4. Spaces are
            // trimmed first, so ' L ' selects 3. OnTimeCorrectionChanged holds the reverse
            // mapping, so both must change together.
            string TcorVal = TCorCode.Trim(); switch (TcorVal) { case "D": tcorCombo.SelectedIndex = 0; break; case "T": tcorCombo.SelectedIndex = 1; break; case "H": tcorCombo.SelectedIndex = 2; break; case "L": tcorCombo.SelectedIndex = 3; break; case "S": tcorCombo.SelectedIndex = 4; break; case "W": tcorCombo.SelectedIndex = 5; break; default: tcorCombo.SelectedIndex = 4; break; }
        }
        /// <summary>
        /// Loads the cities of India or the USA beginning with the given letter
        /// </summary>
        /// <param name="minmax"></param>
        private void LoadCitiesByLetter(string minmax) {
            // Only 'Ind.' and 'USA' have lists by letter. For any other code, and for 'x' or
            // anything outside a–z, cityVar is left unchanged; callers pass lower-case letters.
            if (cSet.CountryCode == "Ind.")
            {
                // Each list object loads its letter and copies itself into cityVar by ref,
                // replacing the previous list. The numeric argument is the same for every loader.
                if (minmax == "a") { CityDB.CityIndiaA c = new CityDB.CityIndiaA(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
                else if (minmax == "b") { CityDB.CityIndiaB c = new CityDB.CityIndiaB(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
                else if (minmax == "c") { CityDB.CityIndiaC c = new CityDB.CityIndiaC(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
                else if (minmax == "d") { CityDB.CityIndiaD c = new CityDB.CityIndiaD(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
                else if (minmax == "e") { CityDB.CityIndiaE c = new CityDB.CityIndiaE(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
                else if (minmax == "f") { CityDB.CityIndiaF c = new CityDB.CityIndiaF(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
                else if (minmax == "g") { CityDB.CityIndiaG c = new CityDB.CityIndiaG(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
                else if (minmax == "h") { CityDB.CityIndiaH c = new CityDB.CityIndiaH(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
                else if (minmax == "i") { CityDB.CityIndiaI c = new CityDB.CityIndiaI(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
                else if (minmax == "j") { CityDB.CityIndiaJ c = new CityDB.CityIndiaJ(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
                else if (minmax == "k") { CityDB.CityIndiaK c = new CityDB.CityIndiaK(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
                else if (minmax == "l") { CityDB.CityIndiaL c = new CityDB.CityIndiaL(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
                else if (minmax == "m") { CityDB.CityIndiaM c = new CityDB.CityIndiaM(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
                else if (minmax == "n") { CityDB.CityIndiaN c = new CityDB.CityIndiaN(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
                else if (minmax == "o") { CityDB.CityIndiaO c = new CityDB.CityIndiaO(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
                else if (minmax == "p") { CityDB.CityIndiaP c = new CityDB.CityIndiaP(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
                else if (minmax == "q") { CityDB.CityIndiaQ c = new CityDB.CityIndiaQ(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
                else if (minmax == "r") { CityDB.CityIndiaR c = new CityDB.CityIndiaR(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
                else if (minmax == "s") { CityDB.CityIndiaS c = new CityDB.CityIndiaS(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
                else if (minmax == "t") { CityDB.CityIndiaT c = new CityDB.CityIndiaT(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
                else if (minmax == "u") { CityDB.CityIndiaU c = new CityDB.CityIndiaU(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
                else if (minmax == "v") { CityDB.CityIndiaV c = new CityDB.CityIndiaV(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
                else if (minmax == "w") { CityDB.CityIndiaW c = new CityDB.CityIndiaW(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
                else if (minmax == "y") { CityDB.CityIndiaY c = new CityDB.CityIndiaY(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
                else if (minmax == "z") { CityDB.CityIndiaZ c = new CityDB.CityIndiaZ(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
            }
            else if (cSet.CountryCode == "USA")
            {
                // Same set of letters as for India, using the USA loaders.
                if (minmax == "a") { CityDB.CityUSAA c = new CityDB.CityUSAA(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
                else if (minmax == "b") { CityDB.CityUSAB c = new CityDB.CityUSAB(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
                else if (minmax == "c") { CityDB.CityUSAC c = new CityDB.CityUSAC(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
                else if (minmax == "d") { CityDB.CityUSAD c = new CityDB.CityUSAD(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
                else if (minmax == "e") { CityDB.CityUSAE c = new CityDB.CityUSAE(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
                else if (minmax == "f") { CityDB.CityUSAF c = new CityDB.CityUSAF(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
                else if (minmax == "g") { CityDB.CityUSAG c = new CityDB.CityUSAG(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
                else if (minmax == "h") { CityDB.CityUSAH c = new CityDB.CityUSAH(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
                else if (minmax == "i") { CityDB.CityUSAI c = new CityDB.CityUSAI(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
                else if (minmax == "j") { CityDB.CityUSAJ c = new CityDB.CityUSAJ(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
                else if (minmax == "k") { CityDB.CityUSAK c = new CityDB.CityUSAK(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
                else if (minmax == "l") { CityDB.CityUSAL c = new CityDB.CityUSAL(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
                else if (minmax == "m") { CityDB.CityUSAM c = new CityDB.CityUSAM(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
                else if (minmax == "n") { CityDB.CityUSAN c = new CityDB.CityUSAN(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
                else if (minmax == "o") { CityDB.CityUSAO c = new CityDB.CityUSAO(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
                else if (minmax == "p") { CityDB.CityUSAP c = new CityDB.CityUSAP(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
                else if (minmax == "q") { CityDB.CityUSAQ c = new CityDB.CityUSAQ(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
                else if (minmax == "r") { CityDB.CityUSAR c = new CityDB.CityUSAR(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
                else if (minmax == "s") { CityDB.CityUSAS c = new CityDB.CityUSAS(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
                else if (minmax == "t") { CityDB.CityUSAT c = new CityDB.CityUSAT(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
                else if (minmax == "u") { CityDB.CityUSAU c = new CityDB.CityUSAU(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
                else if (minmax == "v") { CityDB.CityUSAV c = new CityDB.CityUSAV(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
                else if (minmax == "w") { CityDB.CityUSAW c = new CityDB.CityUSAW(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
                else if (minmax == "y") { CityDB.CityUSAY c = new CityDB.CityUSAY(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
                else if (minmax == "z") { CityDB.CityUSAZ c = new CityDB.CityUSAZ(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
            }
        }
        /// <summary>
        /// Fills the state combo box for the current country
        /// </summary>
        private void LoadStates()
        {
            // Lists states only for countries the state lookup knows and selects entry 0 under
            // stateLoading; for other countries the combo is emptied.
            if(stateDb.CountryCode.Contains(cSet.CountryCode))
            { stateDb.InitializeStateArray(cSet.CountryCode, 15026574); stateLoading = true; stateCombo.ItemsSource = null; stateCombo.ItemsSource = stateDb.GetStateName(); stateCombo.SelectedIndex = 0; stateLoading = false; }
            else
            { this.stateLoading = true; this.stateCombo.ItemsSource = null; this.stateLoading = false;
            }
        }
        /// <summary>
        /// Loads the cities of the selected state
        /// </summary>
        private void LoadStateCities() {
            // The loader is chosen by exact country code. A code outside these six leaves cityVar
            // as it was, so the previous list is rebuilt.
            CityDB.CityAstr ca;CityDB.CityCanada cc;CityDB.CityIndia ci;CityDB.CityUSA cs;CityDB.CityDroc cd;CityDB.CityFed cfed;
            if (cSet.CountryCode == "Astr") { ca = new CityDB.CityAstr(); ca.InitializeCityArray(cSet.StateCode, 15026574); ca.CopyCityData(ref cityVar); }
            else if (cSet.CountryCode == "Can.") { cc = new CityDB.CityCanada(); cc.InitializeCityArray(cSet.StateCode, 15026574); cc.CopyCityData(ref cityVar); }
            else if (cSet.CountryCode == "Ind.") { ci = new CityDB.CityIndia(); ci.InitializeCityArray(cSet.StateCode, 15026574); ci.CopyCityData(ref cityVar); }
            else if (cSet.CountryCode == "USA") { cs = new CityDB.CityUSA(); cs.InitializeCityArray(cSet.StateCode, 15026574); cs.CopyCityData(ref cityVar); }
            else if (cSet.CountryCode == "Droc") { cd = new CityDB.CityDroc(); cd.InitializeCityArray(cSet.StateCode, 15026574); cd.CopyCityData(ref cityVar); }
            else if (cSet.CountryCode == "F.S.") { cfed = new CityDB.CityFed(); cfed.InitializeCityArray(cSet.StateCode, 15026574); cfed.CopyCityData(ref cityVar); }
            // Rebuilding under cityLoading keeps OnCitySelectionChanged from firing while
            // ItemsSource is replaced.
            cityLoading = true;
            BuildCityTable();
            cityLoading = false;
            // Keeps the typed city if the new list has it; otherwise the first entry is taken.
            SyncCitySelection();
            // If there is still no selection, index 0 is requested directly.
            if (cityCombo.SelectedIndex < 0) { this.cityLoading = true; this.cityCombo.SelectedIndex = 0; this.cityLoading = false; }
            string[] R = cityVar.GlobalCityData[cityCombo.SelectedIndex].ToString().Split('#');
            // Entries with fewer than five fields leave district, coordinates and the city
            // identifier unchanged. The zone is not touched here; OnStateSelectionChanged set it
            // from the state.
            if (R.Length >= 5)
            {
                districtBox.Text = R[1];
                cSet.District = districtBox.Text;
                cSet.Latitude.StrToLatLongType(R[2]);
                cSet.Longitude.StrToLatLongType(R[3]);
                this.latitudeBox.Text = cSet.Latitude.LatLongToStrShort();
                this.longitudeBox.Text = cSet.Longitude.LatLongToStrShort();
                GlobalState.LatitudeDirection = DallaRa.GlobalFunction.DirectionLbl(cSet.Latitude.Direction);
                GlobalState.LongitudeDirection = DallaRa.GlobalFunction.DirectionLbl(cSet.Longitude.Direction);
                this.latitudeDirBox.Text = GlobalState.ExpandTemplateSegments(resMan.GetString("DirectionLabels"), ref resMan)[GlobalState.LatitudeDirection];
                this.longitudeDirBox.Text = GlobalState.ExpandTemplateSegments(resMan.GetString("DirectionLabels"), ref resMan)[GlobalState.LongitudeDirection];
                cSet.CityTimeCorr = R[4];// (Direct from City List) TimeCorrection Identifier
            }
        }
        /// <summary>
        /// Loads the cities of the current country
        /// </summary>
        private void LoadCountryCities() {

         // The loader is chosen by the first letter of the lower-cased code, with shared groups
         // d–h, j–l, o–p, q–r and v–z. 'ind.' and 'usa' are split off their letter groups and load
         // only their 'a' list. A code starting with any other character loads nothing.
         if (cSet.CountryCode.ToLower().StartsWith("a")) { CityDB.CityA c = new CityDB.CityA(); c.InitializeCityAArray(cSet.CountryCode, 15026574); c.CopyCityAData(ref cityVar); }
         else if (cSet.CountryCode.ToLower().StartsWith("b")) { CityDB.CityB c = new CityDB.CityB(); c.InitializeCityBArray(cSet.CountryCode, 15026574); c.CopyCityBData(ref cityVar); }
         else if (cSet.CountryCode.ToLower().StartsWith("c")) { CityDB.CityC c = new CityDB.CityC(); c.InitializeCityCArray(cSet.CountryCode, 15026574); c.CopyCityCData(ref cityVar); }
         else if (cSet.CountryCode.ToLower().StartsWith("d") || cSet.CountryCode.ToLower().StartsWith("e") || cSet.CountryCode.ToLower().StartsWith("f") || cSet.CountryCode.ToLower().StartsWith("g") || cSet.CountryCode.ToLower().StartsWith("h")) { CityDB.CityD c = new CityDB.CityD(); c.InitializeCityDArray(cSet.CountryCode, 15026574); c.CopyCityDData(ref cityVar); }
         else if (cSet.CountryCode.ToLower().StartsWith("i") && (!cSet.CountryCode.ToLower().StartsWith("ind.")))  { CityDB.CityI c = new CityDB.CityI(); c.InitializeCityIArray(cSet.CountryCode, 15026574); c.CopyCityIData(ref cityVar); }
         else if (cSet.CountryCode.ToLower().StartsWith("ind."))  { CityDB.CityIndiaA c = new CityDB.CityIndiaA(); c.InitializeCityInArray(15026574); c.CopyCityInData(ref cityVar); }
         else if(cSet.CountryCode.ToLower().StartsWith("j") || cSet.CountryCode.ToLower().StartsWith("k") || cSet.CountryCode.ToLower().StartsWith("l"))
         { CityDB.CityJ c = new CityDB.CityJ(); c.InitializeCityJArray(cSet.CountryCode, 15026574); c.CopyCityJData(ref cityVar); }
         else if (cSet.CountryCode.ToLower().StartsWith("m")) { CityDB.CityM c = new CityDB.CityM(); c.InitializeCityMArray(cSet.CountryCode, 15026574); c.CopyCityMData(ref cityVar); }
         else if (cSet.CountryCode.ToLower().StartsWith("n")) { CityDB.CityN c = new CityDB.CityN(); c.InitializeCityNArray(cSet.CountryCode, 15026574); c.CopyCityNData(ref cityVar); }
         else if (cSet.CountryCode.ToLower().StartsWith("o") || cSet.CountryCode.ToLower().StartsWith("p")) { CityDB.CityO c = new CityDB.CityO(); c.InitializeCityOArray(cSet.CountryCode, 15026574); c.CopyCityOData(ref cityVar); }
         else if (cSet.CountryCode.ToLower().StartsWith("q") || cSet.CountryCode.ToLower().StartsWith("r")) { CityDB.CityQ c = new CityDB.CityQ(); c.InitializeCityQArray(cSet.CountryCode, 15026574); c.CopyCityQData(ref cityVar); }
         else if (cSet.CountryCode.ToLower().StartsWith("s")) { CityDB.CityS c = new CityDB.CityS(); c.InitializeCitySArray(cSet.CountryCode, 15026574); c.CopyCitySData(ref cityVar); }
         else if (cSet.CountryCode.ToLower().StartsWith("t")) { CityDB.CityT c = new CityDB.CityT(); c.InitializeCityTArray(cSet.CountryCode, 15026574); c.CopyCityTData(ref cityVar); }
         else if (cSet.CountryCode.ToLower().StartsWith("u") && (!cSet.CountryCode.ToLower().StartsWith("usa"))) { CityDB.CityU c = new CityDB.CityU(); c.InitializeCityUArray(cSet.CountryCode, 15026574); c.CopyCityUData(ref cityVar); }
         else if (cSet.CountryCode.ToLower().StartsWith("usa")) { CityDB.CityUSAA c = new CityDB.CityUSAA(); c.InitializeCityUSAArray(15026574); c.CopyCityUSAData(ref cityVar); }
         else if (cSet.CountryCode.ToLower().StartsWith("v") || cSet.CountryCode.ToLower().StartsWith("w") || cSet.CountryCode.ToLower().StartsWith("x") || cSet.CountryCode.ToLower().StartsWith("y") || cSet.CountryCode.ToLower().StartsWith("z")) { CityDB.CityV c = new CityDB.CityV(); c.InitializeCityVArray(cSet.CountryCode, 15026574); c.CopyCityVData(ref cityVar); }
         // The table is rebuilt even when no loader matched, so it then shows whatever cityVar
         // already held.
         cityLoading = true;
         BuildCityTable();
         cityLoading = false;
        }
        /// <summary>
        /// Selects the typed city in the city list
        /// </summary>
        private void SyncCitySelection()
        {
            // Does nothing when the list is empty.
            if (cityCombo.Items.Count > 0)
            {
                // cityLoading stops the selection and text handlers from reacting while the name
                // is matched and written back.
                cityLoading = true;
                SelectCityName(cityBox.Text);
                // Without an exact match the first city is selected, and its name replaces the box
                // text on the lines below.
                if (cityBox.Text != GetSelectedCityName())
                {
                    cityCombo.SelectedIndex = 0;
                }
                cSet.City = GetSelectedCityName();
                cityBox.Text = cSet.City;
                cityLoading = false;
            }
        }
        /// <summary>
        /// City selection changed
        /// </summary>
        private void OnCitySelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (cityLoading) { return; }
            cityLoading = true;
            // Reads the name from cityTable by the combo index, which works because the table and
            // the combo keep the same row order.
            cSet.City = cityTable.Rows[cityCombo.SelectedIndex]["Name"].ToString();
            cityBox.Text = cSet.City;
            prevCountryCode = cSet.CountryCode;
            // The flag is dropped before the detail updates, which change other controls.
            cityLoading = false;
            // The details must be read first, because UpdateTimeCorrection uses the CityTimeCorr
            // they set.
            UpdateCityDetails();
            UpdateTimeCorrection();
       }

        /// <summary>
        /// Builds the city table for the city combo box
        /// </summary>
        private void BuildCityTable() {
            // A new table on every call, so rows from earlier lists never remain.
            cityTable = new System.Data.DataTable();
            System.Data.DataColumnCollection c = cityTable.Columns;
            c.AddRange(new System.Data.DataColumn[] { new System.Data.DataColumn("Name", typeof(string)),
                new System.Data.DataColumn("Id", typeof(int)),
                new System.Data.DataColumn("District", typeof(string)),new System.Data.DataColumn("State", typeof(string)),
                new System.Data.DataColumn("Latitude", typeof(string)),new System.Data.DataColumn("Longitude", typeof(string)) });
            // GlobalCityName and GlobalCityData must have equal counts, and each data entry needs
            // at least four '#' parts or the indexing throws.
            for (int i = 0; i < cityVar.GlobalCityName.Count; i++)
            {
                System.Data.DataRow row = cityTable.NewRow();
                // Id is the position in cityVar, which SelectedValuePath exposes as the combo's
                // SelectedValue.
                row["Id"] = i; row["Name"] = cityVar.GlobalCityName[i];
                string[] c1 = cityVar.GlobalCityData[i].ToString().Split('#');
                row["State"] = c1[0];
                row["District"] = c1[1];
                row["Latitude"] = c1[2];
                row["Longitude"] = c1[3];
                cityTable.Rows.Add(row);
            }
            // Clearing ItemsSource first resets the selection, which is why callers wrap this call
            // in cityLoading.
            cityCombo.ItemsSource = null;
            cityCombo.SelectedValuePath = "Id";
            cityCombo.ItemsSource = cityTable.DefaultView;
        }

        /// <summary>
        /// State selection changed
        /// </summary>
        private void OnStateSelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (stateLoading) { return; }
            // Entry 0 stands for no state: state and district are cleared and cities are reloaded
            // for the whole country. For India and the USA they are reloaded for the first letter
            // of the typed city, so the city box must not be empty.
            if (stateCombo.SelectedIndex == 0)
            {
                stateBox.Text = "";
                districtBox.Text = "";
                cSet.State = ""; cSet.StateCode = ""; cSet.District = "";
                // SyncCitySelection then looks for the typed city in the country-wide list.
                if (cSet.CountryCode != "Ind." && cSet.CountryCode != "USA") { LoadCountryCities(); SyncCitySelection(); return; }
                LoadCitiesByLetter(cityBox.Text.Substring(0, 1).ToLower());
                cityLoading = true;
                BuildCityTable();
                SelectCityName(cityBox.Text);
                cityLoading = false;
                return;
            }
                // Any other entry sets the state name and code, then reads 'zone#identifier' for
                // that index to set the zone and the state-level identifier.
                stateBox.Text = stateCombo.SelectedItem.ToString();
                cSet.State = stateBox.Text;
                cSet.StateCode = stateDb.GetStateCode(stateCombo.SelectedIndex);
                prevStateCode = cSet.StateCode;
                stateDb.GetStateData(stateCombo.SelectedIndex);
                string strst = stateDb.GetStateData(stateCombo.SelectedIndex);
                cSet.Zone.StrToLatLongType(strst.Split('#')[0]); zoneBox.Text = cSet.Zone.LatLongToStrShort(); GlobalState.ZoneDirection = DallaRa.GlobalFunction.DirectionLbl(cSet.Zone.Direction); zoneDirBox.Text = GlobalState.ExpandTemplateSegments(resMan.GetString("DirectionLabels"), ref resMan)[GlobalState.ZoneDirection];
                cSet.StateTimeCorr = strst.Split('#')[1];
                // The state's city list and the first city's details are loaded last, after the
                // state zone is in place.
                LoadStateCities();
        }


       /// <summary>
       /// Time correction selection changed
       /// </summary>
       private void OnTimeCorrectionChanged(object sender, SelectionChangedEventArgs e) {
            // Maps the list index back to a letter and an hour offset: D and W give -1, T -2, H
            // -0.5 and S 0. Any other index, including -1 after the list is cleared, falls back to
            // S and 0.
            switch (tcorCombo.SelectedIndex)
            {
                case 0: cSet.TCorString = "D"; cSet.TCor = -1D; break;
                case 1: cSet.TCorString = "T"; cSet.TCor = -2d; break;
                case 2: cSet.TCorString = "H"; cSet.TCor = -0.5D; break;
                // For L the offset is (zone − longitude)/15 in degrees, read from the current
                // values. For example, zone 82.5 and longitude 78 give 0.3.
                case 3: cSet.TCorString = "L"; cSet.dZone = cSet.Zone.StrDeg(); cSet.dLongitude = cSet.Longitude.StrDeg(); cSet.TCor = (cSet.dZone - cSet.dLongitude) / 15d; break;
                case 4: cSet.TCorString = "S"; cSet.TCor = 0D; break;
                case 5: cSet.TCorString = "W"; cSet.TCor = -1D; break;
                default: cSet.TCorString = "S"; cSet.TCor = 0D; break;
            }
            // ReadScreenToSet copies prevTimeCorrCode back into cSet, so this choice is kept
            // through the screen read on generate.
            prevTimeCorrCode = cSet.TCorString;
            prevTimeCorrValue = cSet.TCor;
        }
        private void OnLatitudeDirClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Toggles the latitude index between 0 and 1, and any other value becomes 0. The index
            // picks a DirectionLabels segment, and ReadScreenToSet turns it back into a direction.
            if (GlobalState.LatitudeDirection == 0) { GlobalState.LatitudeDirection = 1; } else GlobalState.LatitudeDirection = 0;
            latitudeDirBox.Text = GlobalState.ExpandTemplateSegments(resMan.GetString("DirectionLabels"), ref resMan)[GlobalState.LatitudeDirection].ToString();
        }
        private void OnLongitudeDirClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Longitude toggles between 2 and 3, and any other value becomes 2.
            if (GlobalState.LongitudeDirection == 2) { GlobalState.LongitudeDirection = 3; } else GlobalState.LongitudeDirection = 2;
            longitudeDirBox.Text = GlobalState.ExpandTemplateSegments(resMan.GetString("DirectionLabels"), ref resMan)[GlobalState.LongitudeDirection];
        }
        private void OnZoneDirClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The zone uses the same 2/3 pair as longitude.
            if (GlobalState.ZoneDirection == 2) { GlobalState.ZoneDirection = 3; } else GlobalState.ZoneDirection = 2;
            zoneDirBox.Text = GlobalState.ExpandTemplateSegments(resMan.GetString("DirectionLabels"), ref resMan)[GlobalState.ZoneDirection];
        }
        /// <summary>
        /// Function to show(load) the Categories in Muhurat Window 
        /// </summary>
        public void LoadCategories(bool gMuThrough)
        {
            //-----------------------Creating Category Combobox ----------------
            int j = 0; System.Data.DataTable dtblMhCategory = new System.Data.DataTable();
            // Rows keep the order the database returns. A name is dropped only when it equals the
            // last name kept, so A, A, B, A yields A, B, A. An empty table throws at Rows[0].
            DallaRa.GlobalFunction.GetCategoryFromMuhurtha(languageCode, ref dtblMhCategory);
            // Sized for the case with no repeats; the filled part is copied into arrays of the
            // exact length afterwards.
            string[] CategoryNames = new string[dtblMhCategory.Rows.Count];
            string[] CategoryIndexes = new string[dtblMhCategory.Rows.Count];
            CategoryNames[j] = dtblMhCategory.Rows[0]["Category"].ToString();
            CategoryIndexes[j] = dtblMhCategory.Rows[0]["CategoryIndex"].ToString();
            j++;
            // Starts at row 0 again, which equals the first kept name and so adds nothing.
            for (int i = 0; i < dtblMhCategory.Rows.Count; i++)
            {
                if (dtblMhCategory.Rows[i]["Category"].ToString() != CategoryNames[j - 1])
                {
                    CategoryNames[j] = dtblMhCategory.Rows[i]["Category"].ToString();
                    CategoryIndexes[j] = dtblMhCategory.Rows[i]["CategoryIndex"].ToString();
                    j++;
                }
            }
            string[] CategoryNam = new string[j];
            string[] CategoryIndx = new string[j];
            for (int i = 0; i < j; i++)
            {
                CategoryNam[i] = CategoryNames[i];
                CategoryIndx[i] = CategoryIndexes[i];
            }
            //create 2 columns
            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add("Category", typeof(string));
            dt.Columns.Add("CategoryIndex", typeof(string));
            //add data to rows
            for (int i = 0; i < CategoryNam.Length; i++)
            {
                System.Data.DataRow newRow = dt.NewRow();
                newRow[0] = CategoryNam[i];
                newRow[1] = CategoryIndx[i];
                dt.Rows.Add(newRow);
            }
            // categoryLoading stops OnCategoryChanged from resetting the sub-category while the
            // list is rebound and the saved value selected.
            categoryLoading = true;
            this.categoryCombo.ItemsSource = null;
            this.categoryCombo.DisplayMemberPath = "Category";
            this.categoryCombo.SelectedValuePath = "CategoryIndex";
            this.categoryCombo.ItemsSource = dt.DefaultView;
            // A saved category above 0 is reselected by value. Otherwise the combo's current value
            // is taken, which is 0 when nothing is selected, because Convert.ToInt32 of null
            // returns 0.
            if (selectedCategory > 0) { this.categoryCombo.SelectedValue = selectedCategory; }
            else { selectedCategory = Convert.ToInt32(categoryCombo.SelectedValue); }
            categoryLoading = false;
            //--------------------Calling SubCategory Combobox for First Category ------------------
            LoadSubCategories(selectedCategory,gMuThrough);
            // Copies captions into the GlobalState text slots. This needs dates in both pickers
            // and a selection in both slot combos, because a null SelectedItem throws here.
            GlobalState.LastSqlText = categoryCombo.Text.ToString(); GlobalState.ChartTitleText = subCategoryCombo.Text.ToString(); GlobalState.ChartNameText = startDatePicker.SelectedDate.Value.ToString("dd/MM/yyyy"); GlobalState.ChartTypeText = endDatePicker.SelectedDate.Value.ToString("dd/MM/yyyy"); GlobalState.ChartDetailText = fromTimeCombo.SelectedItem.ToString(); GlobalState.ChartLabelText = toTimeCombo.SelectedItem.ToString(); GlobalState.ChartStyleText = cSet.City; GlobalState.ChartSizeText = primaryInfoBox.Text; GlobalState.ChartColorText = secondaryInfoBox.Text;
        }
        /// <summary>
        /// Loads the sub-categories of the given category
        /// </summary>
        private void LoadSubCategories(int Melomuhurtha_Selected_Index, bool swap_)
        {
            // Columns hold the display text, sub index, category, default from/to slot texts and
            // Period in months.
            subCategoryTable = new System.Data.DataTable(); subCategoryTable.Columns.Add("SubCategory", typeof(string)); subCategoryTable.Columns.Add("SubIndex", typeof(string));
            subCategoryTable.Columns.Add("CategoryIndex", typeof(string)); subCategoryTable.Columns.Add("FromTime", typeof(string)); subCategoryTable.Columns.Add("ToTime", typeof(string)); subCategoryTable.Columns.Add("Period", typeof(string));
            // Names come from the localized query; times and periods come from dtMaster filtered
            // by category and sorted by subIndex. The two are paired by position, so both must
            // list sub-categories in the same order, and the localized table needs at least as
            // many rows.
            System.Data.DataTable dtblMhSubCategory = new System.Data.DataTable(); DallaRa.GlobalFunction.GetSubCategoryFromMuhurtha(languageCode, ref dtblMhSubCategory, (byte)Melomuhurtha_Selected_Index); System.Data.DataRow[] rows1 = DallaRa.GlobalFunction.dtMaster.Select("categoryindex=" + Melomuhurtha_Selected_Index, "subIndex ASC");
            for (int i = 0; i < rows1.Length; i++)
            {
                System.Data.DataRow newRow = subCategoryTable.NewRow();
                newRow[0] = dtblMhSubCategory.Rows[i]["SubCategory"].ToString(); newRow[1] = dtblMhSubCategory.Rows[i]["SubIndex"].ToString(); newRow[2] = Melomuhurtha_Selected_Index;
                newRow[3] = rows1[i]["FromTime"].ToString(); newRow[4] = rows1[i]["ToTime"].ToString(); newRow[5] = rows1[i]["Period"].ToString(); subCategoryTable.Rows.Add(newRow);
            }
            // Rebinding under categoryLoading keeps OnSubCategoryChanged from resetting slots and
            // dates.
            categoryLoading = true; this.subCategoryCombo.ItemsSource = null; this.subCategoryCombo.DisplayMemberPath = "SubCategory"; this.subCategoryCombo.SelectedValuePath = "SubIndex"; this.subCategoryCombo.ItemsSource = subCategoryTable.DefaultView;
            // Same rule as for categories: a saved value above 0 is reselected, otherwise the
            // current value, 0 if none, is kept.
            if (selectedSubCategory > 0) { this.subCategoryCombo.SelectedValue = selectedSubCategory; }
            else { selectedSubCategory = Convert.ToInt32(subCategoryCombo.SelectedValue); }
            categoryLoading = false;
        }

        /// <summary>
        /// Shows the stored start and end dates
        /// </summary>
        private void UpdateDates() {
            // The locks keep OnStartDateChanged and OnEndDateChanged from range-checking or
            // recomputing the correction while the saved dates are shown. The DateTime constructor
            // throws on a stored day, month or year that is not valid.
            ApplyBirthDetailsToForm(); startDateLocked = true; startDatePicker.SelectedDate = new DateTime(startDate.Year, startDate.Month, startDate.Day); startDateLocked = false; endDateLocked = true;
            endDatePicker.SelectedDate = new DateTime(endDate.Year, endDate.Month, endDate.Day);
            endDateLocked = false;
        }
        /// <summary>
        /// Shows the place details of the current set
        /// </summary>
        public void ApplyBirthDetailsToForm() {
            // countryLoading keeps OnCountryChanged from reloading cities while the name is shown.
            countryLoading = true; countryCombo.Text = cSet.Country; countryLoading = false;
                // The state list is dropped, and OnStateComboGotFocus refills it when the combo is
                // next entered empty.
                stateBox.Text = cSet.State; stateLoading = true; stateCombo.ItemsSource = null;
                stateLoading = false;
                districtBox.Text = cSet.District;
                cityLoading = true;
                // Clearing gCode makes OnCityTextChanged reload the letter list the next time a
                // single letter is typed.
                cityCombo.DataContext = null; cityVar.gCode = ""; cityBox.Text = cSet.City;
                cityLoading = false;
            // Convert.ToChar needs a one-character TCorString, and setting the index may raise
            // OnTimeCorrectionChanged.
            latitudeBox.Text = cSet.Latitude.LatLongToStrShort(); longitudeBox.Text = cSet.Longitude.LatLongToStrShort(); zoneBox.Text = cSet.Zone.LatLongToStrShort(); GlobalState.LatitudeDirection = DallaRa.GlobalFunction.DirectionLbl(cSet.Latitude.Direction); GlobalState.LongitudeDirection = DallaRa.GlobalFunction.DirectionLbl(cSet.Longitude.Direction); GlobalState.ZoneDirection = DallaRa.GlobalFunction.DirectionLbl(cSet.Zone.Direction); tcorCombo.SelectedIndex = DallaRa.GlobalFunction.GetTCorListIndex(Convert.ToChar(cSet.TCorString)); latitudeDirBox.Text = GlobalState.ExpandTemplateSegments(resMan.GetString("DirectionLabels"), ref resMan)[GlobalState.LatitudeDirection]; longitudeDirBox.Text = GlobalState.ExpandTemplateSegments(resMan.GetString("DirectionLabels"), ref resMan)[GlobalState.LongitudeDirection]; zoneDirBox.Text = GlobalState.ExpandTemplateSegments(resMan.GetString("DirectionLabels"), ref resMan)[GlobalState.ZoneDirection];
            // for land mark
            prevCity = cSet.City; prevCountry = cSet.Country; prevCountryCode = cSet.CountryCode; prevDistrict = cSet.District; prevState = cSet.State; prevStateCode = cSet.StateCode; prevTimeCorrCode = cSet.TCorString;
        }
        /// <summary>
        /// Copies the screen values into the current set
        /// </summary>
        private void ReadScreenToSet() {
            // The time is rebuilt from the three boxes joined by ':', and the place names come
            // straight from their boxes.
            cSet.TOB.StrToTmType(txtHH.Text + ":" + txtmm.Text + ":" + txtSS.Text);cSet.Country = countryCombo.Text; cSet.City = cityBox.Text; cSet.State = stateBox.Text; cSet.District = districtBox.Text;
            // The boxes hold only numbers, so each coordinate is the box text plus the direction
            // that DirectionLbl gives for the current GlobalState index.
            cSet.Longitude.StrToLatLongType(longitudeBox.Text + ":" + DallaRa.GlobalFunction.DirectionLbl(GlobalState.LongitudeDirection));
            cSet.Latitude.StrToLatLongType(latitudeBox.Text + ":" + DallaRa.GlobalFunction.DirectionLbl(GlobalState.LatitudeDirection));
            cSet.Zone.StrToLatLongType(zoneBox.Text + ":" + DallaRa.GlobalFunction.DirectionLbl(GlobalState.ZoneDirection));
            // The codes come from the prev* fields and not from the combos, so the last committed
            // country, state and correction are written out.
            cSet.CountryCode = prevCountryCode;
            cSet.StateCode = prevStateCode;
            cSet.TCorString = prevTimeCorrCode;
        }
        /// <summary>
        /// Fills the from and to time slot lists
        /// </summary>
        private void LoadTimeSlots() {
            // The slot texts are resource segments, and their positions are the indexes stored in
            // the settings record. timeSlotLoading stops the clamping handlers during the rebind.
            timeSlotLoading = true; fromTimeCombo.ItemsSource = null; fromTimeCombo.ItemsSource = GlobalState.ExpandTemplateSegments(resMan.GetString("MuFromTime"), ref resMan); toTimeCombo.ItemsSource = null; toTimeCombo.ItemsSource = GlobalState.ExpandTemplateSegments(resMan.GetString("MuToTime"), ref resMan); timeSlotLoading = false;
        }
        /// <summary>
        /// Fills the two native selection lists
        /// </summary>
        private void LoadNativeOptions() {
            // A local copy read here, separate from the field of the same name.
            string separator = GlobalState.ExpandTemplateSegments(resMan.GetString("Separator"), ref resMan)[0];
            nativeLoading = true; this.primaryMuhuratCombo.Items.Clear(); this.secondaryMuhuratCombo.Items.Clear();
            GlobalState.MuhuratNativeNames = GlobalState.ExpandTemplateSegments(resMan.GetString("MuhuratNativeNm"), ref resMan);
            // The three fixed options are added as names 0, 2 and 1. Combo index 1 therefore shows
            // name 2 and index 2 shows name 1, matching the captions the native updates write for
            // cases 1 and 2.
            this.primaryMuhuratCombo.Items.Add(GlobalState.MuhuratNativeNames[0]); this.primaryMuhuratCombo.Items.Add(GlobalState.MuhuratNativeNames[2]); this.primaryMuhuratCombo.Items.Add(GlobalState.MuhuratNativeNames[1]);
            this.secondaryMuhuratCombo.Items.Add(GlobalState.MuhuratNativeNames[0]); this.secondaryMuhuratCombo.Items.Add(GlobalState.MuhuratNativeNames[2]); this.secondaryMuhuratCombo.Items.Add(GlobalState.MuhuratNativeNames[1]);
            int caI = 0; int natI = 0;
            // 36 sign/star pairs follow the three fixed options, so combo index = i + 3.
            for (byte i = 0; i <= 35; i++)// From Arry of 36 Combination
            {
                caI = Convert.ToInt32(i / 3);
                // With integer division, caI = i/3 and natI = i − i/3 + i/12. i = 0, 1, 2 give
                // (0,0), (0,1), (0,2); i = 3 gives (1,2); i = 12 gives (4,9); i = 35 gives
                // (11,26). So 12 sign names and 27 star names are needed.
                natI = (i - Convert.ToInt32((i) / 3) + Convert.ToInt32(i / 12));
                primaryMuhuratCombo.Items.Add(rasiNames3[caI] + separator + nakshatraNames3[natI]); secondaryMuhuratCombo.Items.Add(rasiNames3[caI] + separator + nakshatraNames3[natI]);
            }
            nativeLoading = false;
        }
        /// <summary>
        /// Updates the first native from the selected option
        /// </summary>
        /// <param name="caIndex"></param>
        private void UpdatePrimaryNative(int caIndex) {
            // Reloads the native names on every call and records the chosen index as text in
            // GlobalState.ChartNoteText.
            GlobalState.MuhuratNativeNames = GlobalState.ExpandTemplateSegments(resMan.GetString("MuhuratNativeNm"), ref resMan); GlobalState.ChartNoteText = caIndex.ToString(); string telugu31nw = string.Empty; int telugu31s = 0;
            switch (caIndex)
            {
                // Option 1 reads sign and star from the first chart: the set is made active,
                // astronomy fills its values, and the 1-based Rasi[2] and Nakshatra[2] become
                // 0-based indexes.
                case 1:
                    DallaRa.GlobalFunction.ActiveSet = null;
                    DallaRa.GlobalFunction.ActiveSet = primarySet;
                    astronomy.SetAstroData();
                    primaryInfoBox.Text = "1" + minus + GlobalState.MuhuratNativeNames[2] + " " + rasiNames3[primarySet.Rasi[2] - 1] + separator + nakshatraNames3[primarySet.Nakshatra[2] - 1];
                    primaryRasi = primarySet.Rasi[2] - 1; primaryNakshatra = primarySet.Nakshatra[2] - 1;
                    // ActiveSet is cleared again so it does not stay pointing at primarySet.
                    DallaRa.GlobalFunction.ActiveSet = null;
                    break;
                // Option 2 derives both from the set's name. GetNameRasi returns a 0-based code,
                // and integer division gives sign = code/9 and star = code/4; for example, code 74
                // gives sign 8 and star 18.
                case 2:
                    GetNameRasi(primarySet.Name, ref telugu31nw, out telugu31s); primaryInfoBox.Text = "1" + minus + GlobalState.MuhuratNativeNames[1] + " " + telugu31nw;
                    primaryRasi = Convert.ToInt32((telugu31s - telugu31s % 9) / 9); primaryNakshatra = Convert.ToInt32((telugu31s - telugu31s % 4) / 4);
                    break;
                // Option 0 means no native; both indexes are -1 and are written that way into the
                // settings record.
                case 0:
                    primaryInfoBox.Text = "1" + minus + " " + GlobalState.MuhuratNativeNames[0]; primaryRasi = -1; primaryNakshatra = -1;
                    break;
                // Options from 3 upward reverse the LoadNativeOptions formula with iTemp = index −
                // 3. For example, index 15 gives iTemp 12, sign 4 and star 9.
                default:
                    int iTemp = caIndex - 3; primaryRasi = Convert.ToInt32(iTemp / 3); primaryNakshatra = iTemp - Convert.ToInt32(iTemp / 3) + Convert.ToInt32(iTemp / 12);
                    primaryInfoBox.Text = "1" + minus + " " + rasiNames3[primaryRasi] + separator + nakshatraNames3[primaryNakshatra];
                    break;
            }
        }
      

        /// <summary>
        /// Updates the second native from the selected option
        /// </summary>
        /// <param name="caIndex"></param>
        private void UpdateSecondaryNative(int caIndex) {
            // Works like UpdatePrimaryNative for the second native, with the '2' prefix,
            // secondarySet, secondaryInfoBox and GlobalState.ChartSourceText.
            GlobalState.MuhuratNativeNames = GlobalState.ExpandTemplateSegments(resMan.GetString("MuhuratNativeNm"), ref resMan); GlobalState.ChartSourceText = caIndex.ToString(); string telugu31nw = string.Empty; int telugu31s = 0;
            switch (caIndex)
            {
                case 1:
                    DallaRa.GlobalFunction.ActiveSet = null;
                    DallaRa.GlobalFunction.ActiveSet = secondarySet;
                    astronomy.SetAstroData();
                    secondaryInfoBox.Text = "2" + minus + GlobalState.MuhuratNativeNames[2] + " " + rasiNames3[secondarySet.Rasi[2] - 1] + separator + nakshatraNames3[secondarySet.Nakshatra[2] - 1];
                    secondaryRasi = secondarySet.Rasi[2] - 1; secondaryNakshatra = secondarySet.Nakshatra[2] - 1;
                    DallaRa.GlobalFunction.ActiveSet = null;
                    break;
                case 2:
                    GetNameRasi(secondarySet.Name, ref telugu31nw, out telugu31s); secondaryInfoBox.Text = "2" + minus + GlobalState.MuhuratNativeNames[1] + " " + telugu31nw;
                    // Same divisions as for the first native: code 107 gives sign 11 and star 26,
                    // the last entries.
                    secondaryRasi = Convert.ToInt32((telugu31s - telugu31s % 9) / 9); secondaryNakshatra = Convert.ToInt32((telugu31s - telugu31s % 4) / 4);
                    break;
                case 0:
                    secondaryInfoBox.Text = "2" + minus + " " + GlobalState.MuhuratNativeNames[0]; secondaryRasi = -1; secondaryNakshatra = -1;
                    break;
                default:
                    int iTemp = caIndex - 3; secondaryRasi = Convert.ToInt32(iTemp / 3); secondaryNakshatra = iTemp - Convert.ToInt32(iTemp / 3) + Convert.ToInt32(iTemp / 12);
                    secondaryInfoBox.Text = "2" + minus + " " + rasiNames3[secondaryRasi] + separator + nakshatraNames3[secondaryNakshatra];
                    break;
            }
        }
        /// <summary>
        /// Finds sign and star from the first letters of a name
        /// </summary>
        private void GetNameRasi(string teluguName, ref string siritaRasi, out int sirtiRasi) {
            String siri = string.Empty, siri1 = string.Empty; int temp = 0;
            // An empty name yields code 0, which the callers turn into sign 0 and star 0.
            if (teluguName.Length == 0) { siritaRasi = rasiNames3[0] + separator + nakshatraNames3[0]; sirtiRasi = temp; return; }
            // Upper-casing sends 'a' and 'A' down the same branch.
            teluguName = teluguName.ToUpper();
            String siri2 = teluguName.Substring(0, 1);
            // siri gets the first two letters only when the name is longer than two, and siri1 the
            // first three only when it is longer than three. Shorter names get a single space,
            // which no table entry matches.
            if (teluguName.Length > 2) { siri = teluguName.Substring(0, 2); } else { siri = " "; }
            if (teluguName.Length > 3) { siri1 = teluguName.Substring(0, 3); } else { siri1 = " "; }
            // Maps the first letter to (character code − 64) × 10 + 2100, so 'A' (65) gives 2110
            // and 'Z' (90) gives 2360. Cases 2370–2420 come from codes 91–96, which follow 'Z'.
            // Any other character matches no case and leaves temp at the computed value.
            temp = Convert.ToChar(siri2); temp = (temp - 64) * 10 + 2100;
            switch (temp)
            {
                case 2110:// A
                    temp = NameCodeA(siri2);
                    break;
                case 2120:// B
                    temp = NameCodeB(siri, siri1);
                    break;
                case 2130:// C
                    temp = NameCodeC(siri, siri1);
                    break;
                case 2140:// D
                    temp = NameCodeD(siri2, siri);
                    break;
                case 2150:// E
                    temp = NameCodeE(siri2);
                    break;
                case 2160:// F
                    temp = NameCodeF();
                    break;
                case 2170:// G
                    temp = NameCodeG(siri2, siri);
                    break;
                case 2180:// H
                    temp = NameCodeH(siri2, siri);
                    break;
                case 2190:// I
                    temp = NameCodeI();
                    break;
                case 2200:// J
                    temp = NameCodeJ(siri2, siri);
                    break;
                case 2210:// K
                    // The K code reads the letters after the K: the second letter, then two and
                    // three letters from there.
                    temp = NameCodeK(teluguName.Length > 1 ? teluguName.Substring(1, 1) : " ", teluguName.Length > 2 ? teluguName.Substring(1, 2) : " ", teluguName.Length > 3 ? teluguName.Substring(1, 3) : " ");
                    break;
                case 2220:// L
                    temp = NameCodeL(siri2, siri);
                    break;
                case 2230:// M
                    temp = NameCodeM(siri2, siri);
                    break;
                case 2240:// N
                    temp = NameCodeN(siri2, siri);
                    break;
                case 2250:// O
                    temp = NameCodeO(siri2);
                    break;
                case 2260:// P
                    temp = NameCodeP(siri2, siri);
                    break;
                case 2270: // Q
                    temp = NameCodeQ(siri2, siri);
                    break;
                case 2280: // R
                    temp = NameCodeR(siri2, siri);
                    break;
                case 2290: // S
                    temp = NameCodeS(siri2, siri);
                    break;
                case 2300: // T
                    temp = NameCodeT(siri2, siri);
                    break;
                case 2310: // U
                    temp = NameCodeU();
                    break;
                case 2320: // V
                    temp = NameCodeV(siri2, siri);
                    break;
                case 2330: // W
                    temp = NameCodeW(siri2, siri);
                    break;
                case 2340: // X
                    temp = NameCodeX();
                    break;
                case 2350: // Y
                    temp = NameCodeY(siri2, siri);
                    break;
                case 2360: // Z
                    temp = NameCodeZ(siri2, siri);
                    break;
                case 2370:
                    temp = NameCode27();
                    break;
                case 2380:
                    temp = NameCode28(siri2, siri);
                    break;
                case 2390:
                    temp = NameCode29(siri2, siri);
                    break;
                case 2400:
                    temp = NameCode30(siri2, siri);
                    break;
                case 2410:
                    temp = NameCode31(siri2, siri);
                    break;
                case 2420:
                    temp = NameCode32(siri2, siri);
                    break;
            }
            // The tables are 1-based, and subtracting 1 gives the 0-based code that callers divide
            // by 9 and 4.
            temp = temp - 1;
            sirtiRasi = temp;
            // Builds the caption with the same divisions. For example, code 9 from NameCodeA
            // becomes 8, which gives sign 0 and star 2.
            siritaRasi = rasiNames3[(temp - temp % 9) / 9].ToString() + separator + nakshatraNames3[(temp - temp % 4) / 4].ToString();
        }
        /// <summary>
        /// Returns 12 for 'I', 'E' or 'Y', 13 for 'U', and 9 for anything else.
        /// </summary>
        private int NameCodeA(string teluguName1) {
            switch (teluguName1)
            {
                case "I":
                case "E":
                case "Y":
                    return 12;
                case "U":
                    return 13;
                default:
                    return 09;
            }
        }
        /// <summary>
        /// First key: HI 76, HU 77, HO 82 (77 if the second key is HOO), HE 81 (76 for HEE).
        /// Otherwise the second key decides: HAI 81, HAU 82, and anything else 75.
        /// </summary>
        private int NameCodeB(string teluguName2, string teluguName3) {
            switch (teluguName2)
            {
                case "HI":
                    return 76;
                case "HU":
                    return 77;
                case "HO":
                    if (teluguName3 == "HOO") { return 77; }
                    return 82;
                case "HE":
                    if (teluguName3 == "HEE") { return 76; }
                    return 81;
            }
            if (teluguName3 == "HAI") { return 81; }
            if (teluguName3 == "HAU") { return 82; }
            return 75;
        }
        /// <summary>
        /// First key: HI 108, HE 2 (108 for HEE), HU 1, HO 3 (1 for HOO). Otherwise HAI 2, HAU 3,
        /// and anything else 107.
        /// </summary>
        private int NameCodeC(string teluguName2, string teluguName3)
        {
            switch (teluguName2)
            {
                case "HI":
                    return 108;
                case "HE":
                    if (teluguName3 == "HEE") { return 108; }
                    return 2;
                case "HU":
                    return 1;
                case "HO":
                    if (teluguName3 == "HOO") { return 1; }
                    return 3;
            }
            if (teluguName3 == "HAI") { return 2; }
            if (teluguName3 == "HAU") { return 3; }
            return 107;
        }
        /// <summary>
        /// First argument H 80, I 33, U 34, E 35 (33 if the second is EE), O 36 (34 if OO).
        /// Otherwise AI 35, AU 36, and anything else 32.
        /// </summary>
        private int NameCodeD(string teluguName1, string teluguName2)
        {
            switch (teluguName1)
            {
                case "H":
                    return 80;
                case "I":
                    return 33;
                case "E":
                    if (teluguName2 == "EE") { return 33; }
                    return 35;
                case "U":
                    return 34;
                case "O":
                    if (teluguName2 == "OO") { return 34; }
                    return 36;
            }
            if (teluguName2 == "AI") { return 35; }
            if (teluguName2 == "AU") { return 36; }
            return 32;
        }
        /// <summary>
        /// Returns 10 for "E" and 12 for anything else.
        /// </summary>
        private int NameCodeE(string teluguName1)
        {
            if (teluguName1 == "E") { return 10; }
            return 12;
        }
        /// <summary>
        /// Always 79, whatever the name.
        /// </summary>
        private int NameCodeF()
        {
            return 79;
        }
        /// <summary>
        /// First argument H 22, I 90, U 91, E 92 (90 if EE), O 93 (91 if OO). Otherwise AI 92, AU
        /// 93, and anything else 89.
        /// </summary>
        private int NameCodeG(string teluguName1, string teluguName2)
        {
            switch (teluguName1)
            {
                case "H":
                    return 22;
                case "I":
                    return 90;
                case "E":
                    if (teluguName2 == "EE") { return 90; }
                    return 92;
                case "U":
                    return 91;
                case "O":
                    if (teluguName2 == "OO") { return 91; }
                    return 93;
            }
            if (teluguName2 == "AI") { return 92; }
            if (teluguName2 == "AU") { return 93; }
            return 89;

        }
        /// <summary>
        /// First argument I 28, U 29, E 30 (28 if EE), O 31 (29 if OO). Otherwise AI 30, AU 32, and
        /// anything else 27.
        /// </summary>
        private int NameCodeH(string teluguName1, string teluguName2)
        {
            switch (teluguName1)
            {
                case "I":
                    return 28;
                case "E":
                    if (teluguName2 == "EE") { return 28; }
                    return 30;
                case "U":
                    return 29;
                case "O":
                    if (teluguName2 == "OO") { return 29; }
                    return 31;
            }
            if (teluguName2 == "AI") { return 30; }
            if (teluguName2 == "AU") { return 32; }
            return 27;
        }
        /// <summary>
        /// Always 10.
        /// </summary>
        private int NameCodeI()
        {
            return 10;
        }
        /// <summary>
        /// First argument H 103, I 84, E 83 (84 if EE); anything else 83.
        /// </summary>
        private int NameCodeJ(string teluguName1, string teluguName2)
        {
            switch (teluguName1)
            {
                case "H":
                    return 103;
                case "I":
                    return 84;
                case "E":
                    if (teluguName2 == "EE") { return 84; }
                    return 83;
            }
            return 83;
        }
        /// <summary>
        /// Letter after K: O 26 (21 if OO), I 20, U 21, E 25 (20 if EE). H uses the pairs HI 85, HU
        /// 86, HE 87 (85 for HEE), HO 88 (86 for HOO), otherwise 85. For other letters the tests
        /// are AI 25, AU 26, HAI 87, HAU 88, and otherwise 19.
        /// </summary>
        private int NameCodeK(string teluguName1, string teluguName2, string teluguName3)
        {
            switch (teluguName1)
            {
                case "O":
                    if (teluguName2 == "OO") { return 21; }
                    return 26;
                case "I":
                    return 20;
                case "U":
                    return 21;
                case "H":
                    if (teluguName2 == "HI") { return 85; }
                    if (teluguName2 == "HU") { return 86; }
                    if (teluguName2 == "HE") { if (teluguName3 == "HEE") { return 85; } return 87; }
                    if (teluguName2 == "HO") { if (teluguName3 == "HOO") { return 86; } return 88; }
                    return 85;
                case "E":
                    if (teluguName2 == "EE") { return 20; }
                    return 25;
            }
            if (teluguName2 == "AI") { return 25; }
            if (teluguName2 == "AU") { return 26; }
            if (teluguName3 == "HAI") { return 87; }
            if (teluguName3 == "HAU") { return 88; }
            return 19;
        }
        /// <summary>
        /// First argument I 5, U 6, E 7 (5 if EE), O 8 (6 if OO). Otherwise AI 7, AU 8, and
        /// anything else 4.
        /// </summary>
        private int NameCodeL(string teluguName1, string teluguName2)
        {
            switch (teluguName1)
            {
                case "I":
                    return 5;
                case "U":
                    return 6;
                case "E":
                    if (teluguName2 == "EE") { return 5; }
                    return 7;
                case "O":
                    if (teluguName2 == "OO") { return 6; }
                    return 8;
            }
            if (teluguName2 == "AI") { return 7; }
            if (teluguName2 == "AU") { return 8; }
            return 04;
        }
        /// <summary>
        /// First argument I 38, U 39, E 40 (38 if EE), O 41. Otherwise AI 40, AU 41, and anything
        /// else 37.
        /// </summary>
        private int NameCodeM(string teluguName1, string teluguName2)
        {
            switch (teluguName1)
            {
                case "I":
                    return 38;
                case "U":
                    return 39;
                case "E":
                    if (teluguName2 == "EE") { return 38; }
                    return 40;
                case "O":
                    if (teluguName1 == "OO") { return 39; }
                    return 41;
            }
            if (teluguName2 == "AI") { return 40; }
            if (teluguName2 == "AU") { return 41; }
            return 37;
        }
        /// <summary>
        /// First argument I 66, U 67, E 68 (66 if EE), O 69 (67 if OO). Otherwise AI 68, AU 69, and
        /// anything else 65.
        /// </summary>
        private int NameCodeN(string teluguName1, string teluguName2)
        {
            switch (teluguName1)
            {
                case "I":
                    return 66;
                case "U":
                    return 67;
                case "E":
                    if (teluguName2 == "EE") { return 66; }
                    return 68;
                case "O":
                    if (teluguName2 == "OO") { return 67; }
                    return 69;
            }
            if (teluguName2 == "AI") { return 68; }
            if (teluguName2 == "AU") { return 69; }
            return 65;
        }
        /// <summary>
        /// Returns 11 for "U" and 13 for anything else.
        /// </summary>
        private int NameCodeO(string teluguName1)
        {
            if (teluguName1 == "U") { return 11; }
            return 13;
        }
        /// <summary>
        /// First argument H 79, I 48, U 49, E 53 (48 if EE), O 54 (49 if OO). Otherwise AI 53, AU
        /// 54, and anything else 47.
        /// </summary>
        private int NameCodeP(string teluguName1, string teluguName2)
        {
            switch (teluguName1)
            {
                case "H":
                    return 79;
                case "I":
                    return 48;
                case "U":
                    return 49;
                case "E":
                    if (teluguName2 == "EE") { return 48; }
                    return 53;
                case "O":
                    if (teluguName2 == "OO") { return 49; }
                    return 54;
            }
            if (teluguName2 == "AI") { return 53; }
            if (teluguName2 == "AU") { return 54; }
            return 47;
        }
        /// <summary>
        /// First argument I 20, E 25 (20 if EE), U 21 (26 if UO), O 26 (21 if OO). Otherwise AI 25,
        /// AU 26, and anything else 19.
        /// </summary>
        private int NameCodeQ(string teluguName1, string teluguName2)
        {
            switch (teluguName1)
            {
                case "I":
                    return 20;
                case "E":
                    if (teluguName2 == "EE") { return 20; }
                    return 25;
                case "U":
                    if (teluguName2 == "UO") { return 26; }
                    return 21;
                case "O":
                    if (teluguName2 == "OO") { return 21; }
                    return 26;
            }
            if (teluguName2 == "AI") { return 25; }
            if (teluguName2 == "AU") { return 26; }
            return 19;
        }
        /// <summary>
        /// First argument I 56, U 57, E 58 (56 if EE), O 59 (57 if OO). Otherwise AI 58, AU 59, and
        /// anything else 55.
        /// </summary>
        private int NameCodeR(string teluguName1, string teluguName2)
        {
            switch (teluguName1)
            {
                case "I":
                    return 56;
                case "E":
                    if (teluguName2 == "EE") { return 56; }
                    return 58;
                case "U":
                    return 57;
                case "O":
                    if (teluguName2 == "OO") { return 57; }
                    return 59;
            }
            if (teluguName2 == "AI") { return 58; }
            if (teluguName2 == "AU") { return 59; }
            return 55;
        }
        /// <summary>
        /// First argument H 50, I 95, U 96, E 97 (95 if EE), O 98 (96 if OO). Otherwise AI 97, AU
        /// 98, and anything else 94.
        /// </summary>
        private int NameCodeS(string teluguName1, string teluguName2)
        {
            switch (teluguName1)
            {
                case "H":
                    return 50;
                case "I":
                    return 95;
                case "E":
                    if (teluguName2 == "EE") { return 95; }
                    return 97;
                case "U":
                    return 96;
                case "O":
                    if (teluguName2 == "OO") { return 96; }
                    return 98;
            }
            if (teluguName2 == "AI") { return 97; }
            if (teluguName2 == "AU") { return 98; }
            return 94;
        }
        /// <summary>
        /// First argument H 52, I 43, U 44, E 45 (43 if EE), O 46 (44 if OO). Otherwise AI 45, AU
        /// 46, and anything else 42.
        /// </summary>
        private int NameCodeT(string teluguName1, string teluguName2)
        {
            switch (teluguName1)
            {
                case "H":
                    return 52;
                case "I":
                    return 43;
                case "U":
                    return 44;
                case "E":
                    if (teluguName2 == "EE") { return 43; }
                    return 45;
                case "O":
                    if (teluguName2 == "OO") { return 44; }
                    return 46;
            }
            if (teluguName2 == "AI") { return 45; }
            if (teluguName2 == "AU") { return 46; }
            return 42;
        }
        /// <summary>
        /// Always 11.
        /// </summary>
        private int NameCodeU()
        {
            return 11;
        }
        /// <summary>
        /// First argument I 15, U 16, E 17 (15 if EE), O 18 (16 if OO). Otherwise AI 17, AU 18, and
        /// anything else 14.
        /// </summary>
        private int NameCodeV(string teluguName1, string teluguName2)
        {
            switch (teluguName1)
            {
                case "I":
                    return 15;
                case "E":
                    if (teluguName2 == "EE") { return 15; }
                    return 17;
                case "U":
                    return 16;
                case "O":
                    if (teluguName2 == "OO") { return 16; }
                    return 18;
            }
            if (teluguName2 == "AI") { return 17; }
            if (teluguName2 == "AU") { return 18; }
            return 14;
        }
        /// <summary>
        /// Same table as NameCodeV.
        /// </summary>
        private int NameCodeW(string teluguName1, string teluguName2)
        {
            switch (teluguName1)
            {
                case "I":
                    return 15;
                case "E":
                    if (teluguName2 == "EE") { return 15; }
                    return 17;
                case "U":
                    return 16;
                case "O":
                    if (teluguName2 == "OO") { return 16; }
                    return 18;
            }
            if (teluguName2 == "AI") { return 17; }
            if (teluguName2 == "AU") { return 18; }
            return 14;
        }
        /// <summary>
        /// Always 103.
        /// </summary>
        private int NameCodeX()
        {
            return 103;
        }
        /// <summary>
        /// First argument I 71, U 72, E 73 (71 if EE), O 74 (72 if OO). Otherwise AI 73, AU 74, and
        /// anything else 70.
        /// </summary>
        private int NameCodeY(string teluguName1, string teluguName2)
        {
            switch (teluguName1)
            {
                case "I":
                    return 71;
                case "E":
                    if (teluguName2 == "EE") { return 71; }
                    return 73;
                case "U":
                    return 72;
                case "O":
                    if (teluguName2 == "OO") { return 72; }
                    return 74;
            }
            if (teluguName2 == "AI") { return 73; }
            if (teluguName2 == "AU") { return 74; }
            return 70;
        }
        /// <summary>
        /// First argument H 103, I 84; otherwise 84 if the second is EE, else 83.
        /// </summary>
        private int NameCodeZ(string teluguName1, string teluguName2)
        {
            switch (teluguName1)
            {
                case "H":
                    return 103;
                case "I":
                    return 84;
            }
            if (teluguName2 == "EE") { return 84; }
            return 83;
        }
        /// <summary>
        /// Always 24.
        /// </summary>
        private int NameCode27()
        {
            return 24;
        }
        /// <summary>
        /// First argument H 78, I 100, U 101, E 105 (100 if EE), O 106 (101 if OO). Otherwise AI
        /// 105, AU 106, and anything else 96.
        /// </summary>
        private int NameCode28(string teluguName1, string teluguName2)
        {
            switch (teluguName1)
            {
                case "H":
                    return 78;
                case "I":
                    return 100;
                case "U":
                    return 101;
                case "E":
                    if (teluguName2 == "EE") { return 100; }
                    return 105;
                case "O":
                    if (teluguName2 == "OO") { return 101; }
                    return 106;
            }
            if (teluguName2 == "AI") { return 105; }
            if (teluguName2 == "AU") { return 106; }
            return 96;
        }
        /// <summary>
        /// Always 51; the arguments are not read.
        /// </summary>
        private int NameCode29(string teluguName1, string teluguName2)
        {
            return 51;
        }
        /// <summary>
        /// Always 50; the arguments are not read.
        /// </summary>
        private int NameCode30(string teluguName1, string teluguName2)
        {
            return 50;
        }
        /// <summary>
        /// First argument H 102, I 61, U 62, E 63 (61 if EE), O 64 (62 if OO). Otherwise AI 63, AU
        /// 64, and anything else 60.
        /// </summary>
        private int NameCode31(string teluguName1, string teluguName2)
        {
            switch (teluguName1)
            {
                case "H":
                    return 102;
                case "I":
                    return 61;
                case "U":
                    return 62;
                case "E":
                    if (teluguName2 == "EE") { return 61; }
                    return 63;
                case "O":
                    if (teluguName2 == "OO") { return 62; }
                    return 64;
            }
            if (teluguName2 == "AI") { return 63; }
            if (teluguName2 == "AU") { return 64; }
            return 60;
        }
        /// <summary>
        /// Always 104; the arguments are not read.
        /// </summary>
        private int NameCode32(string teluguName1, string teluguName2)
        {
            return 104;
        }
        /// <summary>
        /// From time changed
        /// </summary>
        private void OnFromTimeChanged(object sender, SelectionChangedEventArgs e) {
            // Moving the start past the end drags the end along: start 5 with end 3 sets the end
            // to 5. This is skipped while timeSlotLoading is set, so restores can set both freely.
            if ((!timeSlotLoading) && (toTimeCombo.SelectedIndex < fromTimeCombo.SelectedIndex))
            { toTimeCombo.SelectedIndex = fromTimeCombo.SelectedIndex; }
        }
        /// <summary>
        /// To time changed
        /// </summary>
        private void OnToTimeChanged(object sender, SelectionChangedEventArgs e) {
            // Moving the end before the start pulls the start back to the end's index.
            if ((!timeSlotLoading) && (toTimeCombo.SelectedIndex < fromTimeCombo.SelectedIndex))
            {fromTimeCombo.SelectedIndex = toTimeCombo.SelectedIndex;}
            }
        /// <summary>
        /// Sub-category changed
        /// </summary>
        private void OnSubCategoryChanged(object sender, SelectionChangedEventArgs e) {
            if (categoryLoading)
                return;
            // The sub index comes from the SubIndex column through SelectedValuePath.
            selectedSubCategory  = Convert.ToInt32(subCategoryCombo.SelectedValue);
            // Raised so that setting both slots here does not trigger the from/to clamping.
            timeSlotLoading = true;
            int tempIndx = 0;
            // Every slot is checked without stopping, so the last match wins, and no match leaves
            // index 0.
            for (int i = 0; i < fromTimes.Length; i++)
            {
                if (subCategoryTable.Rows[subCategoryCombo.SelectedIndex]["FromTime"].ToString() == fromTimes[i])
                {
                    tempIndx = i;
                }
            }            
            fromTimeCombo.SelectedIndex = tempIndx;
            tempIndx = 0;
            for (int i = 0; i < toTimes.Length; i++)
            {
                if (subCategoryTable.Rows[subCategoryCombo.SelectedIndex]["ToTime"].ToString() == toTimes[i])
                {
                    tempIndx = i;
                 }
            }
            toTimeCombo.SelectedIndex = tempIndx;
            timeSlotLoading = false;
            // The start date is reset to today under the lock, so OnStartDateChanged skips its
            // range check and correction update for it.
            startDateLocked=true;
            startDatePicker.SelectedDate = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
            startDateLocked=false;
            // The end date is set without a lock, so OnEndDateChanged range-checks it. A Period of
            // '3' puts it three months after today.
            endDatePicker.SelectedDate = startDatePicker.SelectedDate.Value.AddMonths(Convert.ToInt32(subCategoryTable.Rows[subCategoryCombo.SelectedIndex]["Period"].ToString()));
        }
        /// <summary>
        /// Category changed
        /// </summary>
        private void OnCategoryChanged(object sender, SelectionChangedEventArgs e) {
            if (categoryLoading) return;
            // A new category always starts at sub-category 1, which LoadSubCategories then
            // reselects.
            selectedSubCategory = 1;
            selectedCategory = Convert.ToInt32(categoryCombo.SelectedValue);
            LoadSubCategories(selectedCategory, false);
            // The end is DisplayDate plus the Period of the selected sub-category, so it follows
            // the month shown in the start picker.
            endDatePicker.SelectedDate = startDatePicker.DisplayDate.AddMonths(Convert.ToInt32(subCategoryTable.Rows[subCategoryCombo.SelectedIndex]["Period"].ToString()));
        }
        /// <summary>
        /// Adds or deletes a user city
        /// </summary>
        private void OnAddCityClick(object sender, RoutedEventArgs e) {
            // Each check may rewrite its own box. Any value reported out of range cancels the
            // add/delete dialog completely.
            if (IsValueOutOfBounds(1)||IsValueOutOfBounds(2)||IsValueOutOfBounds(3))
                return;
            // directionSuffixes is indexed by the current direction indexes, so the saved
            // coordinate carries the direction shown on screen.
            string latVal = latitudeBox.Text+ directionSuffixes[GlobalState.LatitudeDirection].ToString();
            string longVal = longitudeBox.Text + directionSuffixes[GlobalState.LongitudeDirection].ToString();
            // Yes adds the city, No offers deletion, and Cancel, the default, does nothing.
            MessageBoxResult sure = MessageBox.Show("You want to add this City?", "City Dialog", MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Cancel);
            if (sure == MessageBoxResult.Yes)
            {
                // The stored name gets a trailing '*', and every value passes through SqlQuote so
                // that single quotes in names stay inside their literals.
                string strSQL = "insert into [NewCityAdded]([Place],[district],[Latitude],[Longitude],[country code],[State Code]) Values('" + SqlQuote(cityBox.Text.Trim()) + "*','" + SqlQuote(districtBox.Text) + "','" + SqlQuote(latVal) + "','" + SqlQuote(longVal) + "','" + SqlQuote(cSet.CountryCode) + "','" + SqlQuote(stateBox.Text) + "')";
                CityDB.NewAdditionOnCity City1 = new CityDB.NewAdditionOnCity();
                City1.ExecuteNonQuery(strSQL);
                MessageBox.Show("City Added!!!!!!!!!!");
                // The list is dropped and gCode cleared before the refresh. The box then shows the
                // starred name so the refresh can select the new entry.
                cityLoading = true;
                cityCombo.ItemsSource = null;
                cityVar.gCode = "";
                cityBox.Text = cityBox.Text.Trim() + "*";
                cityLoading = false;
                RefreshCitiesAfterEdit();
            }
            else if (sure == MessageBoxResult.No)
            {
                sure = MessageBox.Show("You want to delete this City?", "City Dialog", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                if (sure == MessageBoxResult.Yes)
                {
                    // Deletes rows whose Place equals the trimmed box text. Added names are stored
                    // with '*', so the box must show the starred name to match one.
                    string strSQL = "delete from [NewCityAdded] where [Place]='" + SqlQuote(cityBox.Text.Trim()) + "'";
                    CityDB.NewAdditionOnCity City1 = new CityDB.NewAdditionOnCity();
                    City1.ExecuteNonQuery(strSQL);
                    MessageBox.Show("City Deleted!!!!!!!!!!");
                    cityLoading = true;
                    cityCombo.ItemsSource = null;
                    cityVar.gCode = "";
                    // Leaves only the first letter, so the refresh reloads that letter's list and
                    // selects its first city.
                    cityBox.Text = cityBox.Text.Substring(0, 1);
                    cityLoading = false;
                    RefreshCitiesAfterEdit();
                }
            }
        }

        /// <summary>
        /// Escapes a value for use inside a quoted SQL literal
        /// </summary>
        private static string SqlQuote(string value)
        {
            // Doubling a quote is the SQL rule for a quote inside a quoted literal, so it's
            // becomes it''s. Null becomes an empty string.
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Reloads the city list after a city was added or deleted
        /// </summary>
        private void RefreshCitiesAfterEdit()
        {
            // The choice is made by the displayed country name and not the code; only 'India' and
            // 'U.S.A.' reload by letter.
            if ((countryCombo.Text == "India") || (countryCombo.Text == "U.S.A."))
            {
                string strLetter = cityBox.Text.Substring(0, 1).ToLower();
                LoadCitiesByLetter(strLetter);
                cityLoading = true; BuildCityTable();
                // Selects the first row whose name starts with the box text, ignoring case, while
                // cityLoading keeps the selection handler from running.
                for (int i = 0; i < cityTable.Rows.Count; i++)
                {
                    if (cityTable.Rows[i]["Name"].ToString().ToLower().StartsWith(cityBox.Text.ToLower()))
                    { cityCombo.SelectedIndex = i; break; }
                }
                cityLoading = false;
            }
            else
            {
               // LoadCountryCities rebuilds cityTable itself, so only the search follows.
               LoadCountryCities();
                cityLoading = true;
                for (int i = 0; i < cityTable.Rows.Count; i++)
                {
                    if (cityTable.Rows[i]["Name"].ToString().ToLower().StartsWith(cityBox.Text.ToLower()))
                    { cityCombo.SelectedIndex = i; break; }
                }
                cityLoading = false;
            }
        }
        /// <summary>
        /// Checks latitude (1), longitude (2) or zone (3) for out-of-range values
        /// </summary>
        /// <param name="abrv"></param>
        /// <returns></returns>
        private bool IsValueOutOfBounds(byte abrv) {
            string[] estr = null;
            if (abrv == 1)
            {
                // Expects degrees and minutes separated by ':'. Empty parts count as 00, and parts
                // that are not numbers throw FormatException.
                estr = latitudeBox.Text.Split(':');
                if (estr.Length > 1)
                {
                    if (estr[0] == "") { estr[0] = "00"; }
                    if (estr[1] == "") { estr[1] = "00"; }

                    // Degrees of 90 or more with minutes above 0 reset the box to 90:00 and report
                    // out of range, as for '90:30'. Minutes above 59 with fewer than 90 degrees
                    // are cut to 59 without a report: '45:75' becomes '45:59'.
                    if ((Convert.ToInt32(estr[0]) > 90 && (Convert.ToInt32(estr[1]) > 0)) || (Convert.ToInt32(estr[0]) == 90 && (Convert.ToInt32(estr[1]) > 0)))
                    { latitudeBox.Text = "90:00"; return true; }
                    else if (Convert.ToInt32(estr[0]) < 90 && Convert.ToInt32(estr[1]) > 59)
                    { latitudeBox.Text = estr[0] + ":59"; }
                }
                else
                {
                    // Without a colon, only whole degrees above 90 are rejected.
                    if (estr[0] == "") estr[0] = "00";
                    if ((Convert.ToInt32(estr[0]) > 90))
                    { latitudeBox.Text = "90:00"; return true; }
                }
            }
            else if (abrv == 2)
            {
                estr = longitudeBox.Text.Split(':');
                if (estr.Length > 1)
                {
                    if (estr[0] == "") { estr[0] = "00"; }
                    if (estr[1] == "") { estr[1] = "00"; }
                    // Longitude applies the same rules to the absolute degrees with a limit of
                    // 180, so '-180:10' resets to 180:00 and reports out of range.
                    if ((Math.Abs(Convert.ToInt32(estr[0])) > 180 && Convert.ToInt32(estr[1]) > 0) || (Math.Abs(Convert.ToInt32(estr[0])) == 180 && Convert.ToInt32(estr[1]) > 0))
                    { longitudeBox.Text = "180:00"; return true; }
                    else if (Math.Abs(Convert.ToInt32(estr[0])) < 180 && Convert.ToInt32(estr[1]) > 59)
                    { longitudeBox.Text = estr[0] + ":59"; }
                }
                else
                {
                    if (estr[0] == "") estr[0] = "00";
                    if ((Math.Abs(Convert.ToInt32(estr[0])) > 180))
                    { longitudeBox.Text = "180:00"; return true; }
                }
            }
            else
            {
                // The zone uses the longitude limits: absolute degrees, 180, and minutes cut to
                // 59.
                estr = zoneBox.Text.Split(':');
                if (estr[0] == "") { estr[0] = "00"; }
                if (estr.Length > 1)
                {
                    if (estr[0] == "") { estr[0] = "00"; }
                    if (estr[1] == "") { estr[1] = "00"; }
                    if ((Math.Abs(Convert.ToInt32(estr[0])) > 180 && Convert.ToInt32(estr[1]) > 0) || (Math.Abs(Convert.ToInt32(estr[0])) == 180 && Convert.ToInt32(estr[1]) > 0))
                    { zoneBox.Text = "180:00"; return true; }
                    else if (Math.Abs(Convert.ToInt32(estr[0])) < 180 && Convert.ToInt32(estr[1]) > 59)
                    { zoneBox.Text = estr[0] + ":59"; }
                }
                else
                {
                    if (estr[0] == "") estr[0] = "00";
                    if ((Math.Abs(Convert.ToInt32(estr[0])) > 180))
                    { zoneBox.Text = "180:00"; return true; }
                }
            }
            // Reached when every value is in range or only the minutes were cut, so the caller
            // goes on.
            return false;

        }
        /// <summary>
        /// Shows or hides the cancel button
        /// </summary>
        public void SetClosePopupVisible(bool value)
        {
            closePopupVisible = value;
            if (closePopupVisible)
            { cancelButton.Visibility = Visibility.Visible; return; }
            cancelButton.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Shows or hides the print button
        /// </summary>
        public void SetGenerateVisible(bool value)
        {
            generateVisible  = value;
            if (generateVisible) { printButton.Visibility = Visibility.Visible; return; }
            printButton.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// First native option changed
        /// </summary>
        private void OnPrimaryNativeChanged(object sender, SelectionChangedEventArgs e) {
            // Skipped while LoadNativeOptions fills the list or LoadSavedMuhurta restores a
            // choice; those paths call the update directly.
            if (nativeLoading) return;
            UpdatePrimaryNative(primaryMuhuratCombo.SelectedIndex);
        }

        /// <summary>
        /// Second native option changed
        /// </summary>
        private void OnSecondaryNativeChanged(object sender, SelectionChangedEventArgs e) {
            if (nativeLoading) return;
            UpdateSecondaryNative(secondaryMuhuratCombo.SelectedIndex);
        }

        private string FormatNumber(int i, bool isHour)
        {
            string str = string.Empty;
            // Hours get two digits (7 → '07'), anything else four (7 → '0007').
            if (isHour) { str = i.ToString("00"); }
            else { str = i.ToString("0000"); }
            return str;
        }      
        private void OnMeridianClick(object sender, RoutedEventArgs e)
        {
            // int.Parse throws if the hour box is empty or not a number.
            int temp = int.Parse(txtHH.Text);
            // Keeps OnHourTextChanged from moving focus to the minutes while the hour is
            // rewritten.
            autoTimeChange = true;
            // Hours that IsBetween places in 0..11 get 12 added, so 09 becomes 21. Other hours are
            // reduced with CalculationHelpers.FloorRemainder of hour + 12 by 12.
            txtHH.Text = ArrayHelpers.IsBetween<int, int, int>(temp, 0, 11) ? FormatNumber(temp + 12, true) : FormatNumber((int)CalculationHelpers.FloorRemainder(temp + 12d, 12d), true);
            temp = int.Parse(txtHH.Text);
            meridianButton.Content = temp > 11 ? "PM" : "AM";
            autoTimeChange = false;
        }


        private void OnTimeBoxGotFocus(object sender, RoutedEventArgs e)
        {
            // Selecting all the text lets the next keystrokes replace the field.
            object senderObj = sender;
            ((TextBox)senderObj).SelectAll();
        }
        private void OnTimeBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // <Up>, <Down>, <Left>, <Right> move between or change the hour, minute and second fields
            e.Handled = ArrayHelpers.IsBlockedTimeKey(e);
            // Set before the rewrite below so the TextChanged handlers do not move focus.
            autoTimeChange = true;
            // Only the arrow keys are handled here; any other key gets only the IsBlockedTimeKey
            // decision made above.
            if (ArrayHelpers.ContainsInAny<Key>(e.Key, new Key[] { Key.Left, Key.Right, Key.Up, Key.Down }))
            {
                // The sender's Name decides which field Up and Down change and where Left and
                // Right move focus.
                string tbx = ((TextBox)sender).Name;
                // Empty fields count as 00 so the DateTime below can be built. An hour above 23,
                // or a minute or second above 59, makes the constructor throw.
                if (string.IsNullOrEmpty(txtHH.Text)) { txtHH.Text = "00"; meridianButton.Content = "AM"; }
                if (string.IsNullOrEmpty(txtmm.Text)) txtmm.Text = "00";
                if (string.IsNullOrEmpty(txtSS.Text)) txtSS.Text = "00";
                DateTime calcDt = startDatePicker.SelectedDate.Value;
                int hou = int.Parse(txtHH.Text), min = int.Parse(txtmm.Text), sec = int.Parse(txtSS.Text);
                // Built on the start date so that field arithmetic carries over: Up on seconds at
                // 10:59:59 gives 11:00:00, and Down on hours at 00 gives 23. Only the time is
                // written back.
                DateTime dt = new DateTime(calcDt.Year, calcDt.Month, calcDt.Day, hou, min, sec);
                switch (e.Key)
                {
                    default: break;
                    case Key.Left:
                        switch (tbx)
                        {
                            case "txtmm": txtHH.Focus(); break;
                            case "txtSS": txtmm.Focus(); break;
                        }
                        break;
                    case Key.Right:
                        switch (tbx)
                        {
                            case "txtHH": txtmm.Focus(); break;
                            case "txtmm": txtSS.Focus(); break;
                        }
                        break;
                    case Key.Up:
                        switch (tbx)
                        {
                            case "txtHH": dt = dt.AddHours(1d); break;
                            case "txtmm": dt = dt.AddMinutes(1d); break;
                            case "txtSS": dt = dt.AddSeconds(1d); break;
                        }
                        break;
                    case Key.Down:
                        switch (tbx)
                        {
                            case "txtHH": dt = dt.AddHours(-1d); break;
                            case "txtmm": dt = dt.AddMinutes(-1d); break;
                            case "txtSS": dt = dt.AddSeconds(-1d); break;
                        }
                        break;
                }
                // All three boxes are rewritten with two digits, and the meridian follows the
                // hour: 12 and above shows PM.
                txtHH.Text = dt.Hour.ToString("00");
                meridianButton.Content = dt.Hour > 11 ? "PM" : "AM";
                txtmm.Text = dt.Minute.ToString("00");
                txtSS.Text = dt.Second.ToString("00");
            }
            autoTimeChange = false;
        }
        private void OnHourLostFocus(object sender, RoutedEventArgs e)
        {
            int temp = 0;
            autoTimeChange = true;
            if (int.TryParse(txtHH.Text, out temp))
            {
                // Negative hours become 00 AM.
                if (temp < 0) { txtHH.Text = "00"; meridianButton.Content = "AM"; }
                // Hours above 23 roll over from 23. For example, 25 becomes 23:mm:ss plus 2 hours,
                // which is 01 with minutes and seconds kept. int.Parse throws if those boxes are
                // not numbers.
                if (temp > 23)
                {
                    int min = 0, sec = 0, hou = 0;
                    min = int.Parse(txtmm.Text);
                    sec = int.Parse(txtSS.Text);
                    DateTime calcDt = startDatePicker.SelectedDate.Value;
                    hou = temp - 23;
                    DateTime dt = new DateTime(calcDt.Year, calcDt.Month, calcDt.Day, 23, min, sec);
                    dt = dt.AddHours(hou);
                    txtHH.Text = dt.Hour.ToString("00");
                    meridianButton.Content = dt.Hour > 11 ? "PM" : "AM";
                    txtmm.Text = dt.Minute.ToString("00");
                    txtSS.Text = dt.Second.ToString("00");
                }
                // Reads the box again, since the branches may have changed it, and pads it to two
                // digits.
                temp = int.Parse(txtHH.Text);
                txtHH.Text = temp.ToString("00");
                meridianButton.Content = temp > 11 ? "PM" : "AM";
            }
            else { txtHH.Text = "00"; meridianButton.Content = "AM"; }
            autoTimeChange = false;

        }
        private void OnHourTextChanged(object sender, TextChangedEventArgs e)
        {
            // Rewrites made in code set autoTimeChange, so focus only moves on typing.
            if (autoTimeChange)
                return;
            // Two typed digits move focus to the minutes, and leaving the hour box fires
            // OnHourLostFocus, which normalizes the hour.
            if (txtHH.Text.Length == 2) { txtmm.Focus(); }
        }
        private void OnMinuteLostFocus(object sender, RoutedEventArgs e)
        {
            int temp = 0; autoTimeChange = true;
            if (int.TryParse(txtmm.Text, out temp))
            {
                // Clamps to 0–59 (75 becomes 59) and pads to two digits; text that is not a number
                // becomes 00.
                if (temp < 0) { txtmm.Text = "00"; }
                if (temp > 59) { txtmm.Text = "59"; }
                temp = int.Parse(txtmm.Text);
                txtmm.Text = temp.ToString("00");
            }
            else { txtmm.Text = "00"; }
            autoTimeChange = false;
        }
        private void OnMinuteTextChanged(object sender, TextChangedEventArgs e)
        {
            if (autoTimeChange)
                return;
            // Two typed digits move focus to the seconds box.
            if (txtmm.Text.Length == 2) { txtSS.Focus(); }
        }
        private void OnSecondLostFocus(object sender, RoutedEventArgs e)
        {
            int temp = 0; autoTimeChange = true;
            if (int.TryParse(txtSS.Text, out temp))
            {
                // Clamps to 0–59 and pads to two digits; text that is not a number becomes 00.
                if (temp < 0) { txtSS.Text = "00"; }
                if (temp > 59) { txtSS.Text = "59"; }
                temp = int.Parse(txtSS.Text);
                txtSS.Text = temp.ToString("00");
            }
            else txtSS.Text = "00";
            autoTimeChange = false;
        }
        private void OnSecondTextChanged(object sender, TextChangedEventArgs e)
        {
            if (autoTimeChange)
                return;
            // The seconds box has no next field, so two digits normalize it in place. The
            // lost-focus handler does not read its sender or arguments, hence the nulls.
            if (txtSS.Text.Length == 2) { OnSecondLostFocus(null, null); }
        }

        private void OnTimeButtonClick(object sender, RoutedEventArgs e)
        {
            // Swaps between the slot panel and the time grid, so exactly one of them is visible
            // afterwards.
            if (timeSlotPanel.Visibility == Visibility.Visible)
            {
                timeSlotPanel.Visibility = Visibility.Collapsed;
                timeGrid.Visibility = Visibility.Visible;
            }
            else
            {
                timeSlotPanel.Visibility = Visibility.Visible;
                timeGrid.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Start date changed; keeps it within the ephemeris range
        /// </summary>
        private void OnStartDateChanged(object sender, SelectionChangedEventArgs e) {
            // Skipped for changes made in code under startDateLocked.
            if (startDateLocked) return;
            DallaRa.DtType dt = new DallaRa.DtType();
            // SelectedDate.Value throws if the picker has been cleared.
            DateTime muDate = startDatePicker.SelectedDate.Value; double dayFromArry = 0;
            // The file header is read once per run, and IsCalcRunning records that it has been
            // read.
            if (!GlobalState.IsCalcRunning) { GlobalState.AstroFileAccessor.ReadFileHeader(); GlobalState.IsCalcRunning = true; }
            DallaRa.DtType startDt = new DallaRa.DtType(), endDt = new DallaRa.DtType();
            // astronomy.Days works on the active set, so cSet is made active for the call and
            // cleared right afterwards.
            DallaRa.GlobalFunction.ActiveSet = null; DallaRa.GlobalFunction.ActiveSet = cSet;
            // StDateN1 and EndDateN1 are the first and last day numbers the data covers; they are
            // converted here into dates for the limits.
            startDt.NumToDateType(GlobalState.AstroFileAccessor.TH.StDateN1); endDt.NumToDateType(GlobalState.AstroFileAccessor.TH.EndDateN1);
            dt.Day = muDate.Day; dt.Month = muDate.Month; dt.Year = muDate.Year; DallaRa.GlobalFunction.Lmt = 12964D; DallaRa.GlobalFunction.Lmt1 = DallaRa.GlobalFunction.Lmt - 2000D;
            // The chosen date at 12:00:00 is converted to the same day-number scale so it can be
            // compared with the limits.
            DallaRa.TmType tem = new DallaRa.TmType(); tem.StrToTmType("12:00:00"); dayFromArry = astronomy.Days(dt, tem);
            DallaRa.GlobalFunction.ActiveSet = null; // Range Checking:--
            // Outside the covered range, the picker's DisplayDate is moved to the nearer limit,
            // under the lock.
            if (dayFromArry < GlobalState.AstroFileAccessor.TH.StDateN1)
            {
                dt.Day = startDt.Day; dt.Month = startDt.Month; dt.Year = startDt.Year; muDate = new DateTime(dt.Year, dt.Month, dt.Day);
                startDateLocked = true; startDatePicker.DisplayDate = muDate; startDateLocked = false;
            }
            else if (dayFromArry > GlobalState.AstroFileAccessor.TH.EndDateN1)
            {
                dt.Day = endDt.Day; dt.Month = endDt.Month; dt.Year = endDt.Year;
                muDate = new DateTime(dt.Year, dt.Month, dt.Day); startDateLocked = true;
                startDatePicker.DisplayDate = muDate; startDateLocked = false;
            }
            // A start after the end pulls the end up to the start, under the lock so that
            // OnEndDateChanged does not check it again.
            if (startDatePicker.SelectedDate.HasValue && endDatePicker.SelectedDate.HasValue && startDatePicker.SelectedDate.Value > endDatePicker.SelectedDate.Value)
            {
                endDateLocked = true; endDatePicker.SelectedDate = startDatePicker.SelectedDate; endDateLocked = false;
            }
            // The correction code depends on the start date, so it is looked up again.
            UpdateTimeCorrection();
        }
        /// <summary>
        /// End date changed; keeps it within the ephemeris range
        /// </summary>
        private void OnEndDateChanged(object sender, SelectionChangedEventArgs e) {
            // Same range check as OnStartDateChanged, for the end picker and without the
            // correction update.
            if (endDateLocked) return;
            DallaRa.DtType dt = new DallaRa.DtType();
            DateTime muDate = endDatePicker.SelectedDate.Value; double dayFromArry = 0;
            if (!GlobalState.IsCalcRunning) { GlobalState.AstroFileAccessor.ReadFileHeader(); GlobalState.IsCalcRunning = true; } DallaRa.GlobalFunction.ActiveSet = null; DallaRa.GlobalFunction.ActiveSet = cSet;
            DallaRa.DtType startDt = new DallaRa.DtType(), endDt = new DallaRa.DtType();
            startDt.NumToDateType(GlobalState.AstroFileAccessor.TH.StDateN1); endDt.NumToDateType(GlobalState.AstroFileAccessor.TH.EndDateN1);
            dt.Day = muDate.Day; dt.Month = muDate.Month; dt.Year = muDate.Year; DallaRa.GlobalFunction.Lmt = 12964D; DallaRa.GlobalFunction.Lmt1 = DallaRa.GlobalFunction.Lmt - 2000D;
            DallaRa.TmType tem = new DallaRa.TmType();tem.StrToTmType("12:00:00"); dayFromArry = astronomy.Days(dt, tem);
            DallaRa.GlobalFunction.ActiveSet = null; // Range Checking:--
            if (dayFromArry < GlobalState.AstroFileAccessor.TH.StDateN1)
            {
                dt.Day = startDt.Day; dt.Month = startDt.Month; dt.Year = startDt.Year;
                muDate = new DateTime(dt.Year, dt.Month, dt.Day); endDateLocked = true;
                endDatePicker.DisplayDate = muDate; endDateLocked = false;
            }
            else if (dayFromArry > GlobalState.AstroFileAccessor.TH.EndDateN1)
            {
                dt.Day = endDt.Day; dt.Month = endDt.Month; dt.Year = endDt.Year;
                muDate = new DateTime(dt.Year, dt.Month, dt.Day);
                endDateLocked = true; endDatePicker.DisplayDate = muDate; endDateLocked = false;
            }
            // If the end now falls before the start, the end is set to the start date.
            if (startDatePicker.SelectedDate.HasValue && endDatePicker.SelectedDate.HasValue && startDatePicker.SelectedDate.Value > endDatePicker.SelectedDate.Value)
            {
                endDateLocked = true; endDatePicker.SelectedDate = startDatePicker.SelectedDate; endDateLocked = false;
            }
        }
        /// <summary>
        /// Country selection changed
        /// </summary>
        private void OnCountryChanged(object sender, SelectionChangedEventArgs e) {
            if (countryLoading) return;
            // The code comes from the parallel code list at the selected index and is committed to
            // prevCountryCode for ReadScreenToSet. The states are cleared, the country's cities
            // are loaded and matched to the typed city, and then city details and correction
            // follow. Each step reads what the previous one set.
            cSet.CountryCode = countryDb.CountryCode[countryCombo.SelectedIndex]; cSet.Country = countryCombo.SelectedItem.ToString(); prevCountryCode = cSet.CountryCode; UpdateCountryZone(); stateLoading = true; stateCombo.ItemsSource = null; stateLoading = false; LoadCountryCities(); SyncCitySelection(); UpdateCityDetails(); UpdateTimeCorrection();
        }
        /// <summary>
        /// Loads the city list when the city combo box is entered empty
        /// </summary>
        private void OnCityComboGotFocus(object sender, RoutedEventArgs e) {
            // Acts only when the list is empty. For India and U.S.A. (by displayed name) it loads
            // the list for the first letter of the typed city, which must not be empty; other
            // countries load their whole list. The first name starting with the typed text is then
            // selected under cityLoading.
            if (cityCombo.Items.Count == 0) { if (countryCombo.Text == "India" || countryCombo.Text == "U.S.A.") { string strLetter = cityBox.Text.Substring(0, 1).ToLower(); LoadCitiesByLetter(strLetter); cityLoading = true; BuildCityTable(); for (int i = 0; i < cityTable.Rows.Count; i++) { if (cityTable.Rows[i]["Name"].ToString().ToLower().StartsWith(cityBox.Text.ToLower())) { cityCombo.SelectedIndex = i; break; } } cityLoading = false; } else { LoadCountryCities(); cityLoading = true; for (int i = 0; i < cityTable.Rows.Count; i++) { if (cityTable.Rows[i]["Name"].ToString().ToLower().StartsWith(cityBox.Text.ToLower())) { cityCombo.SelectedIndex = i; break; } } cityLoading = false; } }
        }
        /// <summary>
        /// Finds the typed city in the city list
        /// </summary>
        private void OnCityTextChanged(object sender, TextChangedEventArgs e)
        {
            // Ignores text that code sets.
            if (cityLoading) return; 
            // A line break in the text cuts the text at that point and ends the handler; the
            // resulting change is ignored under cityLoading.
            if (cityBox.Text.IndexOf("\r\n") > 0) { cityLoading = true; cityBox.Text = cityBox.Text.Substring(0, cityBox.Text.IndexOf("\r\n")); cityLoading = false; return; }
            // sle holds the text the selection is compared with later. It becomes the full city
            // name when the typed prefix matches only one city.
            string sle = this.cityBox.Text; 
            // A single letter loads that letter's list only when it differs from gCode, then
            // selects the first city.
            if (cityBox.Text.Length == 1) { string strLetter = this.cityBox.Text.Substring(0, 1).ToLower(); 
                if (cityVar.gCode != strLetter) { LoadCitiesByLetter(strLetter);  this.cityLoading = true; BuildCityTable(); cityCombo.SelectedIndex = 0; this.cityLoading = false; } 
            }
            else if (cityBox.Text.Length > 1) { 
                this.cityLoading = true; 
                // Finds the first city whose name starts with the text, ignoring case.
                for (int i = 0; i < cityTable.Rows.Count; i++) { 
                    if (cityTable.Rows[i]["Name"].ToString().ToLower().IndexOf(cityBox.Text.ToLower()) == 0) 
                    { 
                        cityCombo.SelectedIndex = i; int a = 0; 
                        // Counts consecutive matches from that row. If the first row that does not
                        // match comes after exactly one match, that city is selected and its full
                        // name kept in sle, so a prefix such as 'ab' that fits one name completes
                        // it.
                        for (int j = i; j < cityTable.Rows.Count; j++) 
                        { 
                            if (cityTable.Rows[j]["Name"].ToString().ToLower().StartsWith(cityBox.Text.ToLower())) { a++; } 
                            else if (a == 1) { cityCombo.SelectedIndex = j - 1; sle = cityTable.Rows[cityCombo.SelectedIndex]["Name"].ToString(); break; } 
                        } 
                        break; 
                    } 
                } 
                this.cityLoading = false; 
            }
            // When the selected name equals sle, ignoring case, the box is completed with it and
            // the caret moved to the end. This happens for a unique prefix or a name typed in
            // full.
            if(cityBox.Text.Length>0)
            {
            string city=GetSelectedCityName();
            if (city.ToLower() == sle.ToLower())  // This condition is for arrow Keys
            { this.cityLoading = true; cityBox.Text=cSet.City = city;
                cityBox.CaretIndex = cityBox.Text.Length; cityBox.ScrollToEnd(); cityBox.Focus(); this.cityBox.SelectionStart = this.cityBox.Text.Length;
                prevCountryCode = cSet.CountryCode; this.cityLoading = false;
                // Coordinates and the city's correction identifier are read from cityVar at the
                // selected index. UpdateCityDetails and UpdateTimeCorrection then refresh state,
                // zone and correction.
                string[] R=cityVar.GlobalCityData[cityCombo.SelectedIndex].ToString().Split('#');
                cSet.Latitude.StrToLatLongType(R[2]);
                cSet.Longitude.StrToLatLongType(R[3]);
                this.latitudeBox.Text = cSet.Latitude.LatLongToStrShort();
                this.longitudeBox.Text = cSet.Longitude.LatLongToStrShort();
                this.zoneBox.Text = cSet.Zone.LatLongToStrShort();
                GlobalState.LatitudeDirection = DallaRa.GlobalFunction.DirectionLbl(cSet.Latitude.Direction);
                GlobalState.LongitudeDirection = DallaRa.GlobalFunction.DirectionLbl(cSet.Longitude.Direction);
                GlobalState.ZoneDirection = DallaRa.GlobalFunction.DirectionLbl(cSet.Zone.Direction);
                this.latitudeDirBox.Text = GlobalState.ExpandTemplateSegments(resMan.GetString("DirectionLabels"), ref resMan)[GlobalState.LatitudeDirection];
                this.longitudeDirBox.Text = GlobalState.ExpandTemplateSegments(resMan.GetString("DirectionLabels"), ref resMan)[GlobalState.LongitudeDirection];
                this.zoneDirBox.Text = GlobalState.ExpandTemplateSegments(resMan.GetString("DirectionLabels"), ref resMan)[GlobalState.ZoneDirection];
                cSet.CityTimeCorr = R[4];// (City From TextBox) TimeCorrection Identifier
                UpdateCityDetails(); UpdateTimeCorrection();
                // Calls CopyLocalCityToVarshCity on cSet once the place is complete.
                cSet.CopyLocalCityToVarshCity();
                }
            }
        }
        /// <summary>
        /// Loads the state list when the state combo box is entered empty
        /// </summary>
        private void OnStateComboGotFocus(object sender, RoutedEventArgs args) {
            // Fills the state list only when it is empty and the country has states, then
            // reselects the state shown in stateBox. stateLoading keeps OnStateSelectionChanged
            // from reloading cities.
            if (stateCombo.Items.Count == 0) { if (stateDb.CountryCode.Contains(cSet.CountryCode)) { stateDb.InitializeStateArray(cSet.CountryCode, 15026574); stateLoading = true; stateCombo.ItemsSource = null; stateCombo.ItemsSource = stateDb.GetStateName(); if (stateBox.Text != "") { stateCombo.SelectedItem = stateBox.Text; } stateLoading = false; } else { this.stateLoading = true; this.stateCombo.ItemsSource = null; this.stateLoading = false; } }
        }
        /// <summary>
        /// Stores the current place as the default place
        /// </summary>
        private void OnSaveLocationClick(object sender, RoutedEventArgs e) {
            // Copies the place, coordinates, zone and correction code from cSet into GlobalState
            // and saves them; OnRestoreLocationClick reads the same fields back. The values are
            // the ones last committed to cSet, not read again from the boxes.
            GlobalState.CountryName = cSet.Country; GlobalState.CountryCode = cSet.CountryCode; GlobalState.StateName = cSet.State; GlobalState.StateCode = cSet.StateCode; GlobalState.CityName = cSet.City; GlobalState.DistrictName = cSet.District; GlobalState.BirthLatitude = cSet.Latitude; GlobalState.BirthLongitude = cSet.Longitude; GlobalState.BirthZone = cSet.Zone; GlobalState.TCorDescription = cSet.TCorString; GlobalState.SaveAstroOptionsToDatabase();
        }
        /// <summary>
        /// Saves the settings and shows the printing options
        /// </summary>
        private void OnPrintClick(object sender, RoutedEventArgs e) {
            // Reads the screen first, as OnGenerateClick does, then fills the caption slots.
            ReadScreenToSet(); GlobalState.LastSqlText = categoryCombo.Text.ToString(); GlobalState.ChartTitleText = subCategoryCombo.Text.ToString(); GlobalState.ChartNameText = startDatePicker.SelectedDate.Value.ToString("dd/MM/yyyy"); GlobalState.ChartTypeText = endDatePicker.SelectedDate.Value.ToString("dd/MM/yyyy"); GlobalState.ChartStyleText = cSet.City; GlobalState.DefaultTimeText = cSet.TOB.TimeToStrFull();
            string dtstr;
            // Same record layout and 2/6 slot default as OnGenerateClick. On this path the record
            // with the picked dates is saved in every mode.
            if (fromTimeCombo.SelectedIndex >= 0 && toTimeCombo.SelectedIndex >= 0)
            {
                dtstr = languageCode.ToString() + "," + selectedCategory.ToString() + "," + selectedSubCategory.ToString() + "," + cSet.Latitude.LatLongToStrMuhurat() + "," + cSet.Longitude.LatLongToStrMuhurat() + "," + cSet.Zone.LatLongToStrMuhurat() + "," + Convert.ToSByte(cSet.TCor) + "," +
                startDatePicker.SelectedDate.Value.Day + "/" + startDatePicker.SelectedDate.Value.Month + "/" + startDatePicker.SelectedDate.Value.Year + "," + endDatePicker.SelectedDate.Value.Day + "/" + endDatePicker.SelectedDate.Value.Month + "/" + endDatePicker.SelectedDate.Value.Year + "," + fromTimeCombo.SelectedIndex + "," + toTimeCombo.SelectedIndex + "," + primaryRasi + "," + primaryNakshatra + "," +
                primarySet.Sex + "," + secondaryRasi + "," + secondaryNakshatra + "," + secondarySet.Sex + "," + primaryMuhuratCombo.SelectedIndex.ToString() + "," + secondaryMuhuratCombo.SelectedIndex.ToString() + "," + cSet.CountryCode + "#" + cSet.State + "#" + cSet.City + "#" + cSet.District + "#" + cSet.TCorString;
            }
            else
            {
                dtstr = languageCode.ToString() + "," + selectedCategory.ToString() + "," + selectedSubCategory.ToString() + "," + cSet.Latitude.LatLongToStrMuhurat() + "," + cSet.Longitude.LatLongToStrMuhurat() + "," + cSet.Zone.LatLongToStrMuhurat() + "," + Convert.ToSByte(cSet.TCor) + "," +
                    startDatePicker.SelectedDate.Value.Day + "/" + startDatePicker.SelectedDate.Value.Month + "/" + startDatePicker.SelectedDate.Value.Year + "," + endDatePicker.SelectedDate.Value.Day + "/" + endDatePicker.SelectedDate.Value.Month + "/" + endDatePicker.SelectedDate.Value.Year + ",2,6," + primaryRasi + "," + primaryNakshatra + "," +
                    primarySet.Sex + "," + secondaryRasi + "," + secondaryNakshatra + "," + secondarySet.Sex + "," + primaryMuhuratCombo.SelectedIndex.ToString() + "," + secondaryMuhuratCombo.SelectedIndex.ToString() + "," + cSet.CountryCode + "#" + cSet.State + "#" + cSet.City + "#" + cSet.District + "#" + cSet.TCorString;
            }
            GlobalState.SaveMuhurtaString(dtstr);
            // In MixMode that record is then overwritten by one with fixed dates, and the form is
            // reloaded from it.
            if (GlobalState.CalculationMode == "MixMode")
            {
                System.Windows.MessageBox.Show("Program is in Demo Mode. Date cannot be changed.");
                if (fromTimeCombo.SelectedIndex >= 0 && toTimeCombo.SelectedIndex >= 0)
                {
                    dtstr = languageCode.ToString() + "," + selectedCategory.ToString() + "," + selectedSubCategory.ToString() + "," + cSet.Latitude.LatLongToStrMuhurat() + "," + cSet.Longitude.LatLongToStrMuhurat() + "," + cSet.Zone.LatLongToStrMuhurat() + "," + Convert.ToSByte(cSet.TCor) + "," +
                    "1/1/2011,1/3/2011," + fromTimeCombo.SelectedIndex + "," + toTimeCombo.SelectedIndex + "," + primaryRasi + "," + primaryNakshatra + "," +
                    primarySet.Sex + "," + secondaryRasi + "," + secondaryNakshatra + "," + secondarySet.Sex + "," + primaryMuhuratCombo.SelectedIndex.ToString() + "," + secondaryMuhuratCombo.SelectedIndex.ToString() + "," + cSet.CountryCode + "#" + cSet.State + "#" + cSet.City + "#" + cSet.District + "#" + cSet.TCorString;
                }
                else
                {
                    dtstr = languageCode.ToString() + "," + selectedCategory.ToString() + "," + selectedSubCategory.ToString() + "," + cSet.Latitude.LatLongToStrMuhurat() + "," + cSet.Longitude.LatLongToStrMuhurat() + "," + cSet.Zone.LatLongToStrMuhurat() + "," + Convert.ToSByte(cSet.TCor) + "," +
                    "1/1/2011,1/3/2011,2,6," + primaryRasi + "," + primaryNakshatra + "," +
                    primarySet.Sex + "," + secondaryRasi + "," + secondaryNakshatra + "," + secondarySet.Sex + "," + primaryMuhuratCombo.SelectedIndex.ToString() + "," + secondaryMuhuratCombo.SelectedIndex.ToString() + "," + cSet.CountryCode + "#" + cSet.State + "#" + cSet.City + "#" + cSet.District + "#" + cSet.TCorString;
                }
                GlobalState.SaveMuhurtaString(dtstr);
                muhurtaData = dtstr; LoadSavedMuhurta();
                LoadCategories(true);

            }
            // Shows the enclosing layout's printing options and prints under a wait cursor, using
            // GlobalState's display and print schemes.
            Fixedpagelayout vsLayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this); 
            vsLayout.ShowPrintingOptions(0); Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            vsLayout.PrintingOptions.PrintHoroscope(GlobalState.DisplayColorSchemeAlt, GlobalState.DisplayBorderName, GlobalState.PrintFontScheme);
            Mouse.OverrideCursor = null;
        }
        /// <summary>
        /// Closes the hosting popup
        /// </summary>
        private void OnCancelClick(object sender, RoutedEventArgs e) {
            // Acts only inside a popup: the popup is closed and the enclosing layout's HostGrid is
            // enabled again.
            if (ArrayHelpers.FindAncestor<System.Windows.Controls.Primitives.Popup>(this) != null) {
                ArrayHelpers.FindAncestor<System.Windows.Controls.Primitives.Popup>(this).IsOpen = false;
                ArrayHelpers.FindAncestor<Fixedpagelayout>(this).HostGrid.IsEnabled = true;
            }
        }
        /// <summary>
        /// Restores the default place
        /// </summary>
        private void OnRestoreLocationClick(object sender, RoutedEventArgs e) {
            // Puts the saved default place into the boxes, cSet and the prev* codes under the
            // loading flags. The city and state identifiers are cleared, so the next
            // UpdateTimeCorrection uses the country's identifier.
            countryLoading = true; countryCombo.Text = GlobalState.CountryName; countryLoading = false; cSet.Country = GlobalState.CountryName; cSet.CountryCode = GlobalState.CountryCode; prevCountryCode = GlobalState.CountryCode; UpdateCountryZone(); cityLoading = true; cityCombo.ItemsSource = null; cityVar.gCode = ""; cityBox.Text = GlobalState.CityName; cityLoading = false; districtBox.Text = GlobalState.DistrictName; stateBox.Text = GlobalState.StateName; prevStateCode = GlobalState.StateCode; latitudeBox.Text = GlobalState.BirthLatitude.LatLongToStrShort(); GlobalState.LongitudeDirection = GlobalState.DirectionCharToByte(GlobalState.BirthLongitude.Direction); GlobalState.LatitudeDirection = GlobalState.DirectionCharToByte(GlobalState.BirthLatitude.Direction); GlobalState.ZoneDirection = GlobalState.DirectionCharToByte(GlobalState.BirthZone.Direction); cSet.CityTimeCorr = ""; cSet.StateTimeCorr = ""; longitudeBox.Text = GlobalState.BirthLongitude.LatLongToStrShort(); zoneBox.Text = GlobalState.BirthZone.LatLongToStrShort(); prevTimeCorrCode = GlobalState.TCorDescription;
        }
        /// <summary>
        /// Opens the place finder
        /// </summary>
        private void OnPlaceFinderClick(object sender, RoutedEventArgs e) {
            // In compact mode only a message is shown.
            if (!GlobalState.CompactMode)
            {
                PlaceFinder testWindow = new PlaceFinder();
                // The finder needs either of the two local city database files in the data folder,
                // or an internet connection.
                if (System.IO.File.Exists(DallaRa.GlobalFunction.SetDBPath + "\\LeoCity1.db") || System.IO.File.Exists(DallaRa.GlobalFunction.SetDBPath + "\\LeoCity2.db") || CalculationHelpers.IsInternetConnected())
                {
                    // The form is hidden, and the finder gets the language code and flag 2 and is
                    // placed in row 1 of placeFinderGrid.
                    contentViewbox.Visibility = Visibility.Collapsed;
                    testWindow.SetLanguageCode = languageCode;
                    testWindow.FromWhereCalledFlag = 2;
                    Grid.SetRow(testWindow, 1);
                    placeFinderGrid.Children.Add(testWindow);
                    return;
                }
                MessageBox.Show("Please Copy the CityDataBase from your CD to LeoStar\\DataBase\\, OR Connect the Internet");
                return;
            }
            MessageBox.Show("Available on Prof. Version only ");

        }
    }
}


namespace Horoscope
{
    /// <summary>
    /// The names under which PrintControl sets MuhuratBirthDetails' members: GMainframe the saved
    /// muhurta settings (muhurtaData), MuPrintFlag the output mode (outputMode), cellGrid the grid
    /// that holds the form and the place finder (placeFinderGrid).
    /// </summary>
    public sealed partial class MuhuratBirthDetails
    {
        public string GMainframe { get { return muhurtaData; } set { muhurtaData = value; } }
        public int MuPrintFlag { get { return outputMode; } set { outputMode = value; } }
        /// <summary>
        /// Read-only, so other code can reach the grid but not replace it.
        /// </summary>
        internal System.Windows.Controls.Grid cellGrid { get { return placeFinderGrid; } }
    }
}

#pragma warning restore 1591

/*
 * Shows one Gregorian month as a grid of day cells filled with panchang data for a chosen place,
 * next to a festival list for the chosen year. On load, the stored place is copied into
 * iSetClassActive and the country and city lists are filled from CityDB. DisplayCalendar then has
 * DallaRa.Panchang fill the al* Hashtables, and calendarProcessTest turns those into cell labels.
 * Changes to country, city, month or year rerun the place lookups, push the controls into
 * iSetClassActive through setDC and redraw. Festival and holiday tables come from the LeoMaster
 * database. The m_bIn* and IsTimeCorrection flags keep handlers from reacting to the code's own
 * control changes.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CityDB;
using DallaRa;


namespace DrariVo
{
    //******************************************************* Calendar ************************************************************
    public partial class FrmCalendar : UserControl
    {
        /// <summary>
        /// Written by SharedState.SetLanguage through a ref argument. A value of 0 selects the
        /// English festival names and the smaller font sizes in this control; any other value
        /// selects the FestivalNameH column and the larger sizes.
        /// </summary>
        public byte LanguageCode;
        /// <summary>
        /// Backing value for SetLanguageChangeFlag. Storing 1 through that property reloads every
        /// language-dependent text and redraws; any other value is only stored.
        /// </summary>
        public byte LanguageChangeFlag;
        /// <summary>
        /// iCityChanged is raised and lowered inside GetStateDistrictOnCity. While IsTimeCorrection
        /// is true, cmbMonth_SelectedIndexChanged returns at once; the code raises it around its
        /// own year changes so that one explicit redraw follows them.
        /// </summary>
        bool iCityChanged, IsTimeCorrection;
        /// <summary>
        /// Time-correction code picked by CheckTimeCorrection, or "S" when no lookup gives one. It
        /// is copied into iTCorString, which setDC hands to the astronomy settings.
        /// </summary>
        string iTimeCorrection = string.Empty;
        /// <summary>
        /// Working coordinates parsed from the '#'-separated city, state and country data. The zone
        /// is overwritten in turn by the country data, the state data and the time-correction
        /// lookup, so whichever of those runs last decides what cmbZone shows.
        /// </summary>
        LatLongType iLatitude, iLongitude, iZone;
        /// <summary>
        /// Font for translated text. SharedState.SetLanguage replaces this default, while the city,
        /// country and coordinate fields keep a fixed "LeoPalmEng01" family.
        /// </summary>
        System.Windows.Media.FontFamily LangFontFamily = new System.Windows.Media.FontFamily("LeopalmEng01");
        /// <summary>
        /// Resource manager of the active language, set by SharedState.SetLanguage. Every name list
        /// read from it is a single string split on m_sComma.
        /// </summary>
        ResourceManager m_rm;
        /// <summary>
        /// Font sizes for cells and labels. initializeLanguage overwrites all of them, and
        /// m_DaySize is passed to SharedState.SetLanguage by ref.
        /// </summary>
        int m_Size = 20; int m_DaySize = 20; int m_DayTextSize = 18; int m_DayNmTextSize = 16; int m_DayCellTextSize = 16;
        /// <summary>
        /// Filled together by Panchang.CallPanchang3Report and read by calendarProcessTest with int
        /// keys counting up from 0. alAstroDay maps each key to a day of the month. When two
        /// consecutive keys carry the same day number, that day has a second tithi or nakshatra,
        /// held under the later key.
        /// </summary>
        Hashtable alAstroDay, alVara, alSunset, alSunrise, alJulianDay, alKF, alPaksha, alTiStart, alNakshatra, alNakshatraEnd,
            alYoga, alYogaEnd, alKarana, alKaranaEnd, alRasi, alRasiEnd, alSunRasi, alSunRasiEnd, alMS, alRitu, alAyanamsa,
            alSunriseGatival, alMasa, alRahuStart, alRahuEnd;
        /// <summary>
        /// iCountryCode comes from the country list, and iCCode is copied from it when a city is
        /// taken. iStateCode is field 0 of the city data. CheckTimeCorrection tries the three
        /// time-correction codes in the order city, state, country.
        /// </summary>
        string iCountryCode = string.Empty, m_sStateCode = string.Empty, iStateCode = string.Empty, iCCode = string.Empty,
            iTimeCorrCode = string.Empty, iCityTimeCorrCode = string.Empty, iTCorString = string.Empty;
        /// <summary>
        /// Direction labels indexed by DirToInt: N 0, S 1, E 2, W 3. displayTitle replaces this
        /// default with the localized "DirectionLabels" resource, split on m_sComma.
        /// </summary>
        string m_sSelectDir = "N,S,E,W";
        string istateName = string.Empty, m_sStatusMessageHeader = string.Empty, iCountryTimeCorrCode = string.Empty;
        /// <summary>
        /// Separator read from the "Comma" resource in displayTitle and used for every Split of a
        /// resource list.
        /// </summary>
        string m_sComma;
        /// <summary>
        /// Indexes 0 to 3 from DirToInt for latitude, longitude and zone. setDC turns them back
        /// into labels through GlobalFunction.DirectionLbl.
        /// </summary>
        byte m_bLatDir, m_bLongDir, m_bZoneDir;
        /// <summary>
        /// Re-entrancy guards. Each is raised while the code itself changes the month, country,
        /// city or festival control and lowered afterwards; the matching handler returns early
        /// while its guard is up.
        /// </summary>
        bool m_bInControlChange, m_bInCountryChange, m_bInCityChange, m_bInFestivalChange;
        /// <summary>
        /// Shared city buffer that every CityDB loader copies into by ref. GlobalCityName[i] and
        /// GlobalCityData[i] describe the same city. The data is '#'-separated: state code in field
        /// 0, district in 1, latitude in 2, longitude in 3 and the city time-correction code in 4.
        /// </summary>
        CityDB.GlobalCityVar globalCityVarMgr;
        /// <summary>
        /// State list. GetStateDistrictOnCity consults it only for countries listed in its
        /// CountryCode collection.
        /// </summary>
        CityDB.StateCode stateCodeVarMgr;
        /// <summary>
        /// Country lists. CountryName, CountryCode and CountryData are read with the same
        /// cmbCountry index; CountryData holds the zone and the country time-correction code,
        /// separated by '#'.
        /// </summary>
        CityDB.Country countryVarMgr;
        /// <summary>
        /// Settings handed to the DallaRa library by assigning them to GlobalFunction.ActiveSet
        /// before SetAstroData or CallPanchang3Report.
        /// </summary>
        SetClass iSetClassActive;
        /// <summary>
        /// Month names from the "AstroMonthNm3" resource. displayFestivalList indexes them by
        /// Gregorian month minus one when it formats dates.
        /// </summary>
        string[] strmuhurta;
        /// <summary>
        /// panMgr and p_InDOB are reused by every redraw. DisplayCalendar sets p_InDOB to day 1 of
        /// the shown month.
        /// </summary>
        DallaRa.Panchang panMgr = new DallaRa.Panchang();
        DtType p_InDOB = new DtType();


        /// <summary>
        /// Rows follow buffer order and Id equals the row index, so a cmbCity index is also an
        /// index into GlobalCityData.
        /// </summary>
        DataTable dtCityTable = new DataTable();
        /// <summary>
        /// dtEvents holds the sub-events of the cmbLF choice. dtFestivalTable holds every festival
        /// date of the selected year and feeds the day cells. dtHolidayTable holds holiday dates,
        /// whose day numbers are drawn red.
        /// </summary>
        DataTable dtEvents, dtFestivalTable, dtHolidayTable;
        string strSql = "";
        /// <summary>
        /// Maps each festival-list entry to the database table holding its dates. It is filled
        /// once, in initializeFestivalCalendar.
        /// </summary>
        Hashtable htFestival = new Hashtable();
        /// <summary>
        /// Three-letter English month abbreviations, matched by getMonth against the dates stored
        /// in the festival tables.
        /// </summary>
        string[] emonth = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };
        /// <summary>
        /// Only builds the XAML tree and sets the shared background. All data loading waits for the
        /// Loaded event.
        /// </summary>
        public FrmCalendar()
        {
            InitializeComponent();
            Background = SharedState.ScreenBackground;
        }
        /// <summary>
        /// initializeControl must run before initializeLanguage, because displayTitle fills the
        /// coordinate fields from iSetClassActive. SetControlsColor ends by calling
        /// cmbMonth_SelectedIndexChanged, which returns at this point because cmbYear has no text
        /// until FillYear and the year assignment below.
        /// </summary>
        private void calendarUserControl_Loaded(Object c, RoutedEventArgs e)
        {
            iSetClassActive = new SetClass();
            initializeControl();
            initializeLanguage();
            SetControlsColor();
            // The guard keeps the month handler from redrawing before the year, place and festival
            // data exist. IsTimeCorrection does the same for the year assignment.
            m_bInControlChange = true;
            cmbMonth.SelectedIndex = DateTime.Now.Month - 1;
            m_bInControlChange = false;
            IsTimeCorrection = true;
            FillYear();
            cmbYear.Text = DateTime.Now.Year.ToString();
            IsTimeCorrection = false;
            globalCityVarMgr = new CityDB.GlobalCityVar();
            stateCodeVarMgr = new CityDB.StateCode();
            countryVarMgr = new CityDB.Country(15026574);
            // DBModule needs its path and password before FillCountryName and the city loads
            // below read the city database.
            DallaRa.DBModule.DBPath = DallaRa.GlobalFunction.SetDBPath;
            DallaRa.DBModule.DBPassword = DallaRa.GlobalFunction.SetDBPassword;
            // FillCountryName picks the country named in iSetClassActive and reads its zone.
            // FillCityOnCountryCode then loads that country's cities and selects the first, while
            // the city guard holds off cmbCity_SelectedIndexChanged.
            FillCountryName();
            m_bInCityChange = true;
            FillCityOnCountryCode();
            m_bInCityChange = false;
            m_bInCityChange = true;
            // Emptying the city list means cmbCity_GotFocus later sees zero items. It then reloads
            // the list and selects the row matching the name in txtCity.
            cmbCity.ItemsSource = null;
            m_bInCityChange = false;
            // City, state and coordinates are taken from GlobalFunction.ActiveSet. Each direction
            // character is turned by DirToInt into an index into the split direction labels, so a
            // character other than N, S, E or W throws here.
            txtCity.Text = GlobalFunction.ActiveSet.City;
            istateName = GlobalFunction.ActiveSet.State;
            m_sStateCode = GlobalFunction.ActiveSet.StateCode;
            cmbLatitude.Text = GlobalFunction.ActiveSet.Latitude.LatLongToStr1();
            m_bLatDir = DirToInt(GlobalFunction.ActiveSet.Latitude.Direction);
            txtLatDirection.Text = m_sSelectDir.Split(new string[] { m_sComma }, StringSplitOptions.None)[m_bLatDir];
            cmbLongitude.Text = GlobalFunction.ActiveSet.Longitude.LatLongToStr1();
            m_bLongDir = DirToInt(GlobalFunction.ActiveSet.Longitude.Direction);
            txtLongDirection.Text = m_sSelectDir.Split(new string[] { m_sComma }, StringSplitOptions.None)[m_bLongDir];
            cmbZone.Text = GlobalFunction.ActiveSet.Zone.LatLongToStr1();
            m_bZoneDir = DirToInt(GlobalFunction.ActiveSet.Zone.Direction);
            txtZoneDirection.Text = m_sSelectDir.Split(new string[] { m_sComma }, StringSplitOptions.None)[m_bZoneDir];
            // iLatitude, iLongitude and iZone start from the stored set. The country, state and
            // city lookups replace them when the place changes.
            iLatitude = GlobalFunction.ActiveSet.Latitude; iLongitude = GlobalFunction.ActiveSet.Longitude; iZone = GlobalFunction.ActiveSet.Zone;
            iTimeCorrection = GlobalFunction.ActiveSet.TCorString;
            txtCity.Focus();
            // The festival and holiday tables must exist before DisplayCalendar, because
            // calendarProcessTest selects from dtFestivalTable and dtHolidayTable for every cell.
            initializeFestivalCalendar();
            DisplayCalendar();
        }
        /// <summary>
        /// Copies the stored location into iSetClassActive, with coordinates parsed from their
        /// LatLongToStrFull text. Dates it to the 1st of the current month at 12:00:00. Installs it
        /// as GlobalFunction.ActiveSet only for the Astronomy.SetAstroData call, then clears
        /// ActiveSet to null.
        /// </summary>
        private void initializeControl()
        {
            iSetClassActive.Latitude.StrToLatLongType(GlobalFunction.ActiveSet.Latitude.LatLongToStrFull());
            iSetClassActive.Longitude.StrToLatLongType(GlobalFunction.ActiveSet.Longitude.LatLongToStrFull());
            iSetClassActive.Zone.StrToLatLongType(GlobalFunction.ActiveSet.Zone.LatLongToStrFull());
            iSetClassActive.City = GlobalFunction.ActiveSet.City;
            iSetClassActive.Country = GlobalFunction.ActiveSet.Country;
            iSetClassActive.CountryCode = GlobalFunction.ActiveSet.CountryCode;
            iSetClassActive.District = GlobalFunction.ActiveSet.District;
            iSetClassActive.State = GlobalFunction.ActiveSet.State;
            iSetClassActive.StateCode = GlobalFunction.ActiveSet.StateCode;
            iSetClassActive.TCorString = GlobalFunction.ActiveSet.TCorString;
            iSetClassActive.DOB.Day = 1;
            iSetClassActive.DOB.Month = DateTime.Now.Month;
            iSetClassActive.DOB.Year = DateTime.Now.Year;
            iSetClassActive.TOB.StrToTmType("12:00:00");
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = iSetClassActive;
            DallaRa.Astronomy aMgr = new DallaRa.Astronomy();
            aMgr.SetAstroData();
            DallaRa.GlobalFunction.ActiveSet = null;
        }
        /// <summary>
        /// Rebuilds iSetClassActive from what the controls show. Each coordinate string is the
        /// combo text, then ":00:", then the label DirectionLbl gives for the stored direction
        /// index. The date is day 1 of the selected month and year at 12:00:00.
        /// PlanetDegreeCalcFlag is switched off before SetAstroData runs with the set installed as
        /// ActiveSet.
        /// </summary>
        private void setDC()
        {
            iSetClassActive.Latitude.StrToLatLongType(cmbLatitude.Text + ":00:" + DallaRa.GlobalFunction.DirectionLbl(m_bLatDir));
            iSetClassActive.Longitude.StrToLatLongType(cmbLongitude.Text + ":00:" + DallaRa.GlobalFunction.DirectionLbl(m_bLongDir));
            iSetClassActive.Zone.StrToLatLongType(cmbZone.Text + ":00:" + DallaRa.GlobalFunction.DirectionLbl(m_bZoneDir));
            iSetClassActive.City = txtCity.Text;
            iSetClassActive.Country = cmbCountry.Text;
            iSetClassActive.CountryCode = iCCode;
            iSetClassActive.StateCode = iStateCode;
            iSetClassActive.TCorString = iTCorString;
            iSetClassActive.DOB.Day = 1;
            iSetClassActive.DOB.Month = cmbMonth.SelectedIndex + 1;
            // Convert.ToInt32 throws on empty or non-numeric year text. The month handler checks
            // for empty text before it calls here.
            iSetClassActive.DOB.Year = Convert.ToInt32(cmbYear.Text);
            iSetClassActive.TOB.StrToTmType("12:00:00");
            iSetClassActive.PlanetDegreeCalcFlag = false;
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = iSetClassActive;
            DallaRa.Astronomy aMgr = new DallaRa.Astronomy();
            aMgr.SetAstroData();
            DallaRa.GlobalFunction.ActiveSet = null;
        }
        /// <summary>
        /// Clears every child of the parent panel, which removes this control together with any
        /// siblings. The parent must be a Panel, or the cast throws.
        /// </summary>
        private void btnClose_Click(Object c, RoutedEventArgs e)
        {
            ((Panel)this.Parent).Children.Clear();
        }
        /// <summary>
        /// Each step reads what the step before it set. GetCountryData sets the zone and the
        /// country code, FillCityOnCountryCode loads cities and selects the first, and
        /// GetStateDistrictOnCity reads that city's data. CheckTimeCorrection picks the code from
        /// those results, then setDC and DisplayCalendar redraw. Looking up the code by
        /// SelectedIndex relies on CountryCode being in the same order as CountryName.
        /// </summary>
        private void cmbCountry_SelectedIndexChanged(Object c, SelectionChangedEventArgs e)
        {
            if (m_bInCountryChange) return;
            iCountryCode = countryVarMgr.CountryCode[cmbCountry.SelectedIndex];
            GetCountryData();
            FillCityOnCountryCode();
            DisplayCityDetails();
            GetStateDistrictOnCity();
            CheckTimeCorrection();
            // CheckTimeCorrection has already called setDC; this call repeats it with the same
            // control values.
            setDC();
            DisplayCalendar();
        }
        /// <summary>
        /// Also called directly, with null arguments it never reads, by the navigation buttons and
        /// SetControlsColor. It returns while either guard is up or while the month or year text is
        /// empty. Otherwise it refreshes iSetClassActive, rebuilds the year's festival and holiday
        /// tables and the side list, and redraws.
        /// </summary>
        private void cmbMonth_SelectedIndexChanged(Object c, SelectionChangedEventArgs e)
        {
            if (IsTimeCorrection || m_bInControlChange) return;
            if (string.IsNullOrEmpty(cmbMonth.Text) || string.IsNullOrEmpty(cmbYear.Text))
                return;
            setDC();
            getFestivals();
            displayFestivalList();
            DisplayCalendar();
        }
        /// <summary>
        /// The row name goes into txtCity under the city guard, so the text-changed handler does
        /// not react, and the country code is committed. State, coordinates and time correction are
        /// then recomputed before the redraw. A SelectedIndex of -1 makes the row lookup throw, and
        /// the catch shows the message with the handler name.
        /// </summary>
        private void cmbCity_SelectedIndexChanged(Object c, SelectionChangedEventArgs e)
        {
            try
            {
                if (m_bInCityChange) return;
                m_bInCityChange = true;
                m_sStatusMessageHeader = dtCityTable.Rows[cmbCity.SelectedIndex]["Name"].ToString();
                txtCity.Text = m_sStatusMessageHeader;
                iCCode = iCountryCode;
                m_bInCityChange = false;
                GetStateDistrictOnCity();
                CheckTimeCorrection();
                setDC();
                DisplayCalendar();
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message + " cmbCity_SelectedIndexChanged()");
            }
        }
        /// <summary>
        /// When the city list is empty, refills it and selects the first row whose name starts with
        /// txtCity, ignoring case. India and U.S.A. are loaded per initial letter, so the first
        /// character of txtCity picks the CityDB class; an empty txtCity makes Substring throw, and
        /// the catch below shows it. Other countries reload the whole country list.
        /// </summary>
        private void cmbCity_GotFocus(Object c, RoutedEventArgs e)
        {
            try
            {
                if (cmbCity.Items.Count == 0)
                {
                    if (cmbCountry.Text == "India" || cmbCountry.Text == "U.S.A.")
                    {
                        string sTempStr = txtCity.Text.Substring(0, 1).ToLower();
                        FillIndiaUSACity(sTempStr);
                        m_bInCityChange = true;
                        FillCityTable();
                        // The selection is made under the city guard, so no lookup or redraw
                        // follows. The place is committed later by the text or selection handlers.
                        for (int i = 0; i < dtCityTable.Rows.Count; i++)
                        {
                            if (dtCityTable.Rows[i]["Name"].ToString().ToLower().StartsWith(txtCity.Text.ToLower()))
                            {
                                cmbCity.SelectedIndex = i;
                                break;
                            }
                        }
                        m_bInCityChange = false;
                    }
                    else
                    {
                        FillCityOnCountryCode();
                        m_bInCityChange = true;
                        for (int i = 0; i < dtCityTable.Rows.Count; i++)
                        {
                            if (dtCityTable.Rows[i]["Name"].ToString().ToLower().StartsWith(txtCity.Text.ToLower()))
                            {
                                cmbCity.SelectedIndex = i;
                                break;
                            }
                        }
                        m_bInCityChange = false;
                    }
                }
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message + " cmbCity_GotFocus()");
            }
        }
        /// <summary>
        /// Typeahead for the city box. A single character reloads the per-letter city list when
        /// needed. Two or more characters select the first matching row, and when exactly one row
        /// matches, that row's full name becomes sData. When the selected name equals sData, the
        /// city is committed: coordinates from the city data, then state, time correction, setDC
        /// and a redraw.
        /// </summary>
        private void cmbCity_TextChanged(Object c, TextChangedEventArgs e)
        {
            string sData = "";
            int i, iR1, iCount;

            try
            {
                if (m_bInCityChange) return;

                // A line break found after position 0 cuts the text at the first "\r\n" under the
                // guard, then returns. The guard keeps this handler from reacting to that edit.
                if (txtCity.Text.IndexOf("\r\n") > 0)
                {
                    m_bInCityChange = true;
                    txtCity.Text = txtCity.Text.Substring(0, txtCity.Text.IndexOf("\r\n"));
                    m_bInCityChange = false;
                    return;

                }

                sData = txtCity.Text;
                // A single character is compared with globalCityVarMgr.gCode, and only a different
                // letter reloads. FillIndiaUSACity loads nothing for codes other than "Ind." and
                // "USA", so for those countries the table is rebuilt from the buffer as it stands.
                if (txtCity.Text.Length == 1)
                {

                    string sTempStr = txtCity.Text.Substring(0, 1).ToLower();


                    if (sTempStr != globalCityVarMgr.gCode)
                    {
                        FillIndiaUSACity(sTempStr);
                        m_bInCityChange = true;
                        FillCityTable();
                        cmbCity.SelectedIndex = 0;
                        m_bInCityChange = false;
                    }

                }
                else if (txtCity.Text.Length > 1)
                {
                    m_bInCityChange = true;
                    // Finds the first row whose name begins with the text, then counts the run of
                    // consecutive rows that start with it. When a non-matching row ends a run of
                    // exactly one, that single row is selected and its name becomes sData. Example
                    // with rows Pune, Puri, Purnia: "Pun" gives a run of one, so Pune is taken;
                    // "Pu" gives a run of three, and sData stays "Pu". A run that reaches the last
                    // row ends the inner loop without setting sData.
                    for (i = 0; i < dtCityTable.Rows.Count; i++)
                    {
                        if (dtCityTable.Rows[i]["Name"].ToString().ToLower().IndexOf(txtCity.Text.ToLower()) == 0)
                        {
                            cmbCity.SelectedIndex = i;
                            iCount = 0;
                            iR1 = i;
                            for (int j = iR1; j < dtCityTable.Rows.Count; j++)
                            {
                                if (dtCityTable.Rows[j]["Name"].ToString().ToLower().StartsWith(txtCity.Text.ToLower()))
                                {
                                    iCount++;
                                    continue;
                                }
                                else if (iCount == 1)
                                {
                                    cmbCity.SelectedIndex = j - 1;
                                    sData = dtCityTable.Rows[j - 1]["Name"].ToString();
                                    break;
                                }

                            }
                            break;
                        }
                    }
                    m_bInCityChange = false;
                }
                // The commit happens only when the selected row's full name equals sData, ignoring
                // case. A prefix that still matches several cities moves the selection but
                // triggers no lookup or redraw.
                if (txtCity.Text.Length > 0)
                {
                    string Name1 = cmbCityText;
                    if (Name1.ToLower() == sData.ToLower())
                    {
                        m_bInCityChange = true;
                        m_sStatusMessageHeader = Name1;
                        txtCity.Text = m_sStatusMessageHeader;
                        iCCode = iCountryCode;
                        m_bInCityChange = false;
                        // GlobalCityData is read with the combo index, which FillCityTable keeps
                        // equal to the buffer index. Fields 2, 3 and 4 hold latitude, longitude
                        // and the city time-correction code; the zone is shown from iZone as it
                        // stood before the state lookup below.
                        string[] result1 = globalCityVarMgr.GlobalCityData[cmbCity.SelectedIndex].ToString().Split(new char[] { '#' });
                        iLatitude.StrToLatLongType(result1[2]); iLongitude.StrToLatLongType(result1[3]);
                        cmbLatitude.Text = iLatitude.LatLongToStr1(); cmbLongitude.Text = iLongitude.LatLongToStr1();
                        cmbZone.Text = iZone.LatLongToStr1();
                        m_bLatDir = DirToInt(iLatitude.Direction); m_bLongDir = DirToInt(iLongitude.Direction); m_bZoneDir = DirToInt(iZone.Direction);
                        txtLatDirection.Text = m_sSelectDir.Split(new string[] { m_sComma }, StringSplitOptions.None)[m_bLatDir];
                        txtLongDirection.Text = m_sSelectDir.Split(new string[] { m_sComma }, StringSplitOptions.None)[m_bLongDir];
                        txtZoneDirection.Text = m_sSelectDir.Split(new string[] { m_sComma }, StringSplitOptions.None)[m_bZoneDir];
                        iCityTimeCorrCode = result1[4];
                        GetStateDistrictOnCity();
                        CheckTimeCorrection();
                        setDC();
                        DisplayCalendar();
                    }
                }
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message + " cmbCity_TextChanged()");
            }
        }
        /// <summary>
        /// SharedState.SetLanguage fills the language code, resource manager, font family and
        /// m_DaySize by ref. The size fields are then set per language; cell text, for example, is
        /// 22 in English and 25 otherwise. The font scheme is read before fonts and colours load,
        /// and displayTitle applies the new texts. Any exception is shown with the method name
        /// taken from the current stack frame.
        /// </summary>
        internal void initializeLanguage()
        {
            try
            {
                SharedState.SetLanguage(ref LanguageCode, ref m_rm, ref LangFontFamily, ref m_DaySize);
                if (LanguageCode == 0)
                {
                    m_Size = 22;
                    m_DayCellTextSize = 22;
                    m_DayTextSize = 14;
                    m_DayNmTextSize = 14;
                }
                else
                {
                    m_Size = 30;
                    m_DayCellTextSize = 25;
                    m_DayTextSize = 16;
                    m_DayNmTextSize = 14;
                }
                // The scheme name is read from the fontmaster row for the active language whose
                // schselect is at least 1.
                SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
                SharedState.LoadFonts();
                SharedState.LoadColours();
                displayTitle();
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// m_sComma is read first because every Split below depends on it. The seven weekday
        /// headers, field labels, direction labels and coordinate texts follow, so "AstroDayNm"
        /// must hold at least seven entries.
        /// </summary>
        private void displayTitle()
        {
            string[] DayNm;
            try
            {
                m_sComma = m_rm.GetString("Comma");
                m_sSelectDir = m_rm.GetString("DirectionLabels");
                DayNm = m_rm.GetString("AstroDayNm").Split(new string[] { m_sComma }, StringSplitOptions.None);
                label1.Content = DayNm[0]; label2.Content = DayNm[1]; label3.Content = DayNm[2]; label4.Content = DayNm[3]; label5.Content = DayNm[4]; label6.Content = DayNm[5]; label7.Content = DayNm[6];
                label12.Content = m_rm.GetString("Year1");
                label11.Content = m_rm.GetString("Month1");
                label27.Content = m_rm.GetString("City");
                label28.Content = m_rm.GetString("Country");
                label18.Content = m_rm.GetString("Latitude");
                label21.Content = m_rm.GetString("Longitude");
                label24.Content = m_rm.GetString("Zone");
                cmbLatitude.Text = iSetClassActive.Latitude.LatLongToStr1();
                m_bLatDir = DirToInt(iSetClassActive.Latitude.Direction);
                txtLatDirection.Text = m_sSelectDir.Split(new string[] { m_sComma }, StringSplitOptions.None)[m_bLatDir];
                cmbLongitude.Text = iSetClassActive.Longitude.LatLongToStr1();
                m_bLongDir = DirToInt(iSetClassActive.Longitude.Direction);
                txtLongDirection.Text = m_sSelectDir.Split(new string[] { m_sComma }, StringSplitOptions.None)[m_bLongDir];
                cmbZone.Text = iSetClassActive.Zone.LatLongToStr1();
                m_bZoneDir = DirToInt(iSetClassActive.Zone.Direction);
                txtZoneDirection.Text = m_sSelectDir.Split(new string[] { m_sComma }, StringSplitOptions.None)[m_bZoneDir];
                strmuhurta = m_rm.GetString("AstroMonthNm3").Split(new string[] { m_sComma }, StringSplitOptions.None);
                // The month list is replaced with localized names while the guard is up. The old
                // index is kept, and -1 (nothing chosen yet) becomes 0, so a language switch keeps
                // the shown month.
                int bIndex = cmbMonth.SelectedIndex;
                m_bInControlChange = true;
                cmbMonth.ItemsSource = m_rm.GetString("DBMonthNm").Split(new string[] { m_sComma }, StringSplitOptions.None);
                cmbMonth.SelectedIndex = (bIndex == -1) ? 0 : bIndex;
                m_bInControlChange = false;
                setControlFont();
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Translated labels and direction texts get LangFontFamily at m_DayTextSize. The city,
        /// country, coordinate and festival-list fields always use the "LeoPalmEng01" family at
        /// m_DayNmTextSize, whatever the language.
        /// </summary>
        private void setControlFont()
        {
            try
            {
                label12.FontFamily = LangFontFamily;
                label12.FontSize = (double)m_DayTextSize;
                cmbMonth.FontFamily = LangFontFamily;
                cmbMonth.FontSize = (double)m_DayTextSize;
                label11.FontFamily = LangFontFamily;
                label11.FontSize = (double)m_DayTextSize;
                cmbYear.FontFamily = LangFontFamily;
                cmbYear.FontSize = (double)m_DayTextSize;
                label27.FontFamily = LangFontFamily;
                label27.FontSize = (double)m_DayTextSize;
                cmbCity.FontFamily = new FontFamily("LeoPalmEng01");
                cmbCity.FontSize = (double)m_DayNmTextSize;
                txtCity.FontFamily = new FontFamily("LeoPalmEng01");
                txtCity.FontSize = (double)m_DayNmTextSize;
                label28.FontFamily = LangFontFamily;
                label28.FontSize = (double)m_DayTextSize;
                cmbCountry.FontFamily = new FontFamily("LeoPalmEng01");
                cmbCountry.FontSize = (double)m_DayNmTextSize;
                label29.FontFamily = new FontFamily("LeoPalmEng01");
                label29.FontSize = (double)m_DayNmTextSize;
                label18.FontFamily = LangFontFamily;
                label18.FontSize = (double)m_DayTextSize;
                cmbLatitude.FontFamily = new FontFamily("LeoPalmEng01");
                cmbLatitude.FontSize = (double)m_DayNmTextSize;
                txtLatDirection.FontFamily = LangFontFamily;
                txtLatDirection.FontSize = (double)m_DayTextSize;
                label21.FontFamily = LangFontFamily;
                label21.FontSize = (double)m_DayTextSize;
                cmbLongitude.FontFamily = new FontFamily("LeoPalmEng01");
                cmbLongitude.FontSize = (double)m_DayNmTextSize;
                txtLongDirection.FontFamily = LangFontFamily;
                txtLongDirection.FontSize = (double)m_DayTextSize;
                label24.FontFamily = LangFontFamily;
                label24.FontSize = (double)m_DayTextSize;
                cmbZone.FontFamily = new FontFamily("LeoPalmEng01");
                cmbZone.FontSize = (double)m_DayNmTextSize;
                txtZoneDirection.FontFamily = LangFontFamily;
                txtZoneDirection.FontSize = (double)m_DayTextSize;
                label1.FontFamily = LangFontFamily;
                label1.FontSize = (double)m_DayTextSize;
                label2.FontFamily = LangFontFamily;
                label2.FontSize = (double)m_DayTextSize;
                label3.FontFamily = LangFontFamily;
                label3.FontSize = (double)m_DayTextSize;
                label4.FontFamily = LangFontFamily;
                label4.FontSize = (double)m_DayTextSize;
                label5.FontFamily = LangFontFamily;
                label5.FontSize = (double)m_DayTextSize;
                label6.FontFamily = LangFontFamily;
                label6.FontSize = (double)m_DayTextSize;
                label7.FontFamily = LangFontFamily;
                label7.FontSize = (double)m_DayTextSize;
                cmbLF.FontFamily = new FontFamily("LeoPalmEng01");
                cmbLF.FontSize = (double)m_DayNmTextSize;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + " " + new StackFrame().GetMethod().Name);
            }
        }
        /// <summary>
        /// Offers the years 1900 to 2100: Enumerable.Range(1900, 201) yields 201 ints. SelectedItem
        /// is therefore a boxed int, which Convert.ToInt32 reads directly and the navigation
        /// buttons set with time.Year.
        /// </summary>
        private void FillYear()
        {
            cmbYear.Items.Clear();
            cmbYear.ItemsSource = Enumerable.Range(1900, 201);
        }
        /// <summary>
        /// Adds a label to a cell of the given grid.
        /// </summary>
        private Label AddCellLabel(Grid grid, FontFamily fontFamily, double fontSize, Brush foreground, object content, int row, int column)
        {
            Label l4 = new Label();
            l4.FontFamily = fontFamily;
            l4.FontSize = fontSize;
            // A null foreground leaves the label's default brush; calendarProcessTest passes null
            // for its empty padding labels.
            if (foreground != null)
                l4.Foreground = foreground;
            l4.Content = content;
            Grid.SetRow(l4, row);
            Grid.SetColumn(l4, column);
            grid.Children.Add(l4);
            return l4;
        }
        /// <summary>
        /// Formats the time stored for a key, or returns the given text when it is zero or missing.
        /// </summary>
        private string GetTimeText(Hashtable htTimes, int key, string zeroText, string missingText)
        {
            string sTime = missingText;
            if (htTimes.Contains(key))
            {
                // Returns zeroText when the stored value is exactly 0, missingText when the key is
                // absent, and the TmType time string otherwise. Because of the Math.Abs test, a
                // negative value is formatted like a positive one. Example: an absent key with
                // missingText "" gives ""; a stored 0 with zeroText "---" gives "---".
                if (Math.Abs(Convert.ToDouble(htTimes[key])) > 0)
                    sTime = new TmType().TimeStr(Convert.ToDouble(htTimes[key]));
                else
                    sTime = zeroText;
            }
            return sTime;
        }
        /// <summary>
        /// Draws the day cells from the al* tables without recalculating them; cell i (1-based) is
        /// found by the name "calendarUserControl1" + i. Each cell gets its day number, a grid2
        /// block with moon sign, sunset and a sunrise value, and a grid3 block with nakshatra,
        /// tithi and festival rows. A key that shares its day number with the next key adds a
        /// second nakshatra or tithi to the same cell.
        /// </summary>
        private void calendarProcessTest()
        {
            int cYear = Convert.ToInt32(cmbYear.SelectedItem);
            int iMonth = cmbMonth.SelectedIndex + 1;
            int iDay = 1;
            int iD, iM, iInd, iCount, TempCounter, iCol, iRow, iFontSize;
            string strmonth, StartDayStr;
            string[] sAstroMonthNm, sTablesPakshaNm, sPanchKaranTithiNm, sMiscStr, sAstroNakshatraNm, sAstroMasaNm;
            DateTime oToday;
            CalendarUserControl TempControl1;
            TmType t;
            DataRow[] drFestivals;
            Label l4;

            DateTime.DaysInMonth(cYear, iMonth);
            strmonth = cYear.ToString() + "/" + iMonth.ToString() + "/" + iDay.ToString();
            // The first cell used is iD = day of week + 1, so a Sunday 1st lands in cell 1 and a
            // Saturday 1st in cell 7. Example: when the 1st is a Wednesday, DayOfWeek is 3, iD is
            // 4, and cells 1 to 3 stay blank.
            oToday = Convert.ToDateTime(strmonth);
            iD = Convert.ToInt32(oToday.DayOfWeek) + 1;
            sAstroMonthNm = m_rm.GetString("AstroMahNm").Split(new string[] { m_sComma }, StringSplitOptions.None);
            sTablesPakshaNm = m_rm.GetString("TablesPakshaNm").Split(new string[] { m_sComma }, StringSplitOptions.None);
            sPanchKaranTithiNm = m_rm.GetString("PanchKaranTithiNm").Split(new string[] { m_sComma }, StringSplitOptions.None);
            sMiscStr = m_rm.GetString("PanchCalMiscStr").Split(new string[] { m_sComma }, StringSplitOptions.None);
            StartDayStr = "";
            sAstroNakshatraNm = m_rm.GetString("AstroNakshatraNm").Split(new string[] { m_sComma }, StringSplitOptions.None);
            sAstroMasaNm = m_rm.GetString("AstroRasiNm").Split(new string[] { m_sComma }, StringSplitOptions.None);
            // Every day cell is reset first: its day label is cleared and collapsed, both grids
            // are emptied, grid3 loses its rows and the background turns white. Cells before iD
            // and after the last day therefore show nothing.
            for (int i = 1; i <= Enumerable.Count<CalendarUserControl>(Enumerable.OfType<CalendarUserControl>(cd.Children)); i++)
            {
                CalendarUserControl c2 = (CalendarUserControl)LogicalTreeHelper.FindLogicalNode(cd, "calendarUserControl1" + i.ToString());
                c2.label1.Content = "";
                c2.grid2.Children.Clear();
                c2.grid3.Children.Clear();
                c2.grid3.RowDefinitions.Clear();
                c2.Background = System.Windows.Media.Brushes.White;
                c2.label1.Visibility = System.Windows.Visibility.Collapsed;
            }
            // iDay is the key into the al* tables, starting at 0. iInd holds the day number of the
            // cell being drawn, 1 for the first; below it is used to skip a key already shown as a
            // second entry.
            iDay = 0; iM = 0; iInd = 1;

            for (int i = iD; i <= Enumerable.Count<CalendarUserControl>(Enumerable.OfType<CalendarUserControl>(cd.Children)); i++)
            {
                iCount = 0;
                TempCounter = 0;
                iCol = 0;
                iRow = 0;
                TempControl1 = (CalendarUserControl)LogicalTreeHelper.FindLogicalNode(cd, "calendarUserControl1" + i.ToString());
                // The day number is drawn black here and turned red further down for holidays and
                // for the first column.
                TempControl1.label1.Content = alAstroDay[iDay].ToString();
                TempControl1.label1.Foreground = System.Windows.Media.Brushes.Black;
                TempControl1.label1.Visibility = System.Windows.Visibility.Visible;
                // moon sign and the time it ends
                if (alRasi.Contains(iDay))
                    StartDayStr = sAstroMasaNm[Convert.ToInt32(alRasi[iDay])];
                else
                    StartDayStr = "--  ";
                // grid2 row 0 shows the moon-sign name from the "AstroRasiNm" list and its end
                // time. Row 1 shows the second misc label with sunset, and row 2 the first misc
                // label with alSunriseGatival passed through Convert.ToInt32, which rounds.
                // Missing keys show "--  ".
                AddCellLabel(TempControl1.grid2, LangFontFamily, (double)m_Size, new SolidColorBrush(Colors.Blue), StartDayStr, iRow, iCol);
                StartDayStr = GetTimeText(alRasiEnd, iDay, "--  ", "--  ");
                iCol++;
                AddCellLabel(TempControl1.grid2, new FontFamily("LeoPalmEng01"), (double)m_DayCellTextSize, new SolidColorBrush(Colors.Blue), StartDayStr, iRow, iCol);
                iRow++;
                iCol = 0;
                AddCellLabel(TempControl1.grid2, LangFontFamily, (double)m_Size, new SolidColorBrush(Colors.Red), sMiscStr[1], iRow, iCol);
                t = new TmType();
                if (alSunset.Contains(iDay))
                    StartDayStr = t.TimeStr(Convert.ToDouble(alSunset[iDay]));
                else
                    StartDayStr = "--  ";
                iCol++;
                AddCellLabel(TempControl1.grid2, new FontFamily("LeoPalmEng01"), (double)m_DayCellTextSize, new SolidColorBrush(Colors.Red), StartDayStr, iRow, iCol);
                iRow++;
                iCol = 0;
                AddCellLabel(TempControl1.grid2, LangFontFamily, (double)m_Size, new SolidColorBrush(Colors.Black), sMiscStr[0], iRow, iCol);
                iCol++;
                AddCellLabel(TempControl1.grid2, new FontFamily("LeoPalmEng01"), (double)m_DayCellTextSize, new SolidColorBrush(Colors.Black), Convert.ToInt32(alSunriseGatival[iDay]).ToString(), iRow, iCol);
                iFontSize = m_Size + 3;
                // grid3 row 0 holds the nakshatra in columns 0 and 1, with names three points
                // larger than in grid2. iCount is the current grid3 row and TempCounter the
                // current column.
                TempControl1.grid3.RowDefinitions.Add(new RowDefinition());
                // nakshatra of the day
                if (alNakshatra.Contains(iDay))
                    StartDayStr = sAstroNakshatraNm[Convert.ToInt32(alNakshatra[iDay])];
                else
                    StartDayStr = "";
                TempCounter = 0;
                AddCellLabel(TempControl1.grid3, LangFontFamily, (double)iFontSize, new SolidColorBrush(Colors.Green), StartDayStr, iCount, TempCounter);
                StartDayStr = GetTimeText(alNakshatraEnd, iDay, "--  ", "--  ");
                TempCounter++;
                AddCellLabel(TempControl1.grid3, new FontFamily("LeoPalmEng01"), (double)m_DayCellTextSize, new SolidColorBrush(Colors.Green), StartDayStr, iCount, TempCounter);
                // When the next key has the same day number, the day has a second nakshatra. It
                // goes into columns 2 and 3 of row 0 only if its end time is non-zero, and a new
                // row then begins. At the last key, iDay + 1 is not in the Hashtable, so the
                // lookup gives null, Convert.ToInt32 turns that into 0, and the test fails.
                if (Convert.ToInt32(alAstroDay[iDay]) == Convert.ToInt32(alAstroDay[iDay + 1]))
                {
                    iM = iDay + 1;
                    StartDayStr = "";
                    if (alNakshatraEnd.Contains(iM) && Math.Abs(Convert.ToDouble(alNakshatraEnd[iM])) > 0 && alNakshatra.Contains(iM))
                        StartDayStr = sAstroNakshatraNm[Convert.ToInt32(alNakshatra[iM])];
                    if (StartDayStr != "")
                    {
                        TempCounter++;
                        AddCellLabel(TempControl1.grid3, LangFontFamily, (double)iFontSize, new SolidColorBrush(Colors.Green), StartDayStr, iCount, TempCounter);
                        StartDayStr = GetTimeText(alNakshatraEnd, iM, "--  ", "");
                        TempCounter++;
                        AddCellLabel(TempControl1.grid3, new FontFamily("LeoPalmEng01"), (double)m_DayCellTextSize, new SolidColorBrush(Colors.Green), StartDayStr, iCount, TempCounter);
                        TempControl1.grid3.RowDefinitions.Add(new RowDefinition());
                        iCount++;
                        TempCounter = 0;
                    }
                }
                // Decides where the tithi goes. If the same day also has a second tithi start and
                // row 0 is still current, the tithi continues on row 0 one column further right.
                // In every other case one grid3 row is added and the column returns to 0.
                if (Convert.ToInt32(alAstroDay[iDay]) == Convert.ToInt32(alAstroDay[iDay + 1]) && alTiStart.Contains(iDay + 1) && iCount == 0)
                {
                    TempCounter++;
                }
                else
                {
                    if ((!alTiStart.Contains(iDay) || !alTiStart.Contains(iDay + 1)) && iCount == 0)
                    {
                        TempControl1.grid3.RowDefinitions.Add(new RowDefinition());
                        iCount++;
                        TempCounter = 0;
                    }
                    else if (iCount >= 0)
                    {
                        TempControl1.grid3.RowDefinitions.Add(new RowDefinition());
                        iCount++;
                        TempCounter = 0;
                    }
                }
                // tithi of the day
                if (iCount > 0)
                {
                    // On a row of its own, the tithi starts with the lunar month name from
                    // "AstroMahNm", indexed by alMS. On row 0 that name is left out.
                    AddCellLabel(TempControl1.grid3, LangFontFamily, (double)iFontSize, new SolidColorBrush(Colors.Red), sAstroMonthNm[Convert.ToInt32(alMS[iDay])], iCount, TempCounter);
                    TempCounter++;
                }
                // For an alPaksha value of 15, one column is skipped and entry 14 of
                // "PanchKaranTithiNm" is shown when alKF is 0, entry 15 otherwise. For any other
                // value v, the paksha name from "TablesPakshaNm" indexed by alKF is shown (only on
                // a row of its own), followed by entry v - 1. Example: alPaksha 5 with alKF 1, on
                // its own row, shows TablesPakshaNm[1] and then PanchKaranTithiNm[4].
                if (Convert.ToInt32(alPaksha[iDay]) == 15)
                {
                    TempCounter++;
                    if (Convert.ToInt32(alKF[iDay]) == 0)
                        StartDayStr = sPanchKaranTithiNm[14];
                    else
                        StartDayStr = sPanchKaranTithiNm[15];
                    AddCellLabel(TempControl1.grid3, LangFontFamily, (double)iFontSize, new SolidColorBrush(Colors.Red), StartDayStr, iCount, TempCounter);
                }
                else
                {
                    if (iCount > 0)
                    {
                        AddCellLabel(TempControl1.grid3, LangFontFamily, (double)iFontSize, new SolidColorBrush(Colors.Red), sTablesPakshaNm[Convert.ToInt32(alKF[iDay])], iCount, TempCounter);
                        TempCounter++;
                    }
                    AddCellLabel(TempControl1.grid3, LangFontFamily, (double)iFontSize, new SolidColorBrush(Colors.Red), sPanchKaranTithiNm[Convert.ToInt32(alPaksha[iDay]) - 1], iCount, TempCounter);
                }
                // Tithi start time: "---" for a stored 0, and an empty string when the key is
                // absent.
                StartDayStr = GetTimeText(alTiStart, iDay, "---", "");
                TempCounter++;
                AddCellLabel(TempControl1.grid3, new FontFamily("LeoPalmEng01"), (double)m_DayCellTextSize, new SolidColorBrush(Colors.Red), StartDayStr, iCount, TempCounter);
                // second tithi starting on the same day
                if (Convert.ToInt32(alAstroDay[iDay]) == Convert.ToInt32(alAstroDay[iDay + 1]) && alPaksha.Contains(iDay + 1))
                {
                    // The second tithi always gets a new row. Its month name comes from the later
                    // key when present, otherwise from the current one. For a value of 15 the
                    // column moves by two, so the name lands where the tithi name sits after a
                    // paksha name.
                    iM = iDay + 1;
                    TempControl1.grid3.RowDefinitions.Add(new RowDefinition());
                    iCount++;
                    TempCounter = 0;
                    if (alMS.Contains(iM))
                        StartDayStr = sAstroMonthNm[Convert.ToInt32(alMS[iM])];
                    else
                        StartDayStr = sAstroMonthNm[Convert.ToInt32(alMS[iDay])];
                    AddCellLabel(TempControl1.grid3, LangFontFamily, (double)iFontSize, new SolidColorBrush(Colors.Red), StartDayStr, iCount, TempCounter);
                    if (Convert.ToInt32(alPaksha[iM]) == 15)
                    {
                        TempCounter++;
                        TempCounter++;
                        if (Convert.ToInt32(alKF[iM]) == 0)
                            StartDayStr = sPanchKaranTithiNm[14];
                        else
                            StartDayStr = sPanchKaranTithiNm[15];
                        AddCellLabel(TempControl1.grid3, LangFontFamily, (double)iFontSize, new SolidColorBrush(Colors.Red), StartDayStr, iCount, TempCounter);
                    }
                    else
                    {
                        TempCounter++;
                        AddCellLabel(TempControl1.grid3, LangFontFamily, (double)iFontSize, new SolidColorBrush(Colors.Red), sTablesPakshaNm[Convert.ToInt32(alKF[iM])], iCount, TempCounter);
                        TempCounter++;
                        AddCellLabel(TempControl1.grid3, LangFontFamily, (double)iFontSize, new SolidColorBrush(Colors.Red), sPanchKaranTithiNm[Convert.ToInt32(alPaksha[iM]) - 1], iCount, TempCounter);
                    }
                    StartDayStr = GetTimeText(alTiStart, iM, "---", "");
                    TempCounter++;
                    AddCellLabel(TempControl1.grid3, new FontFamily("LeoPalmEng01"), (double)m_DayCellTextSize, new SolidColorBrush(Colors.Red), StartDayStr, iCount, TempCounter);
                }
                // festivals of the day
                drFestivals = dtFestivalTable.Select("Year=" + cYear + " and Month=" + iMonth + " and Day=" + Convert.ToInt32(alAstroDay[iDay]), "Year ASC,Month ASC,Day ASC");
                if (drFestivals.Length > 0)
                {
                    for (int k = 0; k < drFestivals.Length; k++)
                    {
                        TempControl1.grid3.RowDefinitions.Add(new RowDefinition());
                        iCount++;
                        TempCounter = 0;
                        if (LanguageCode == 0)
                            StartDayStr = drFestivals[k]["FestivalName"].ToString();
                        else
                            StartDayStr = drFestivals[k]["FestivalNameH"].ToString();
                        l4 = AddCellLabel(TempControl1.grid3, LangFontFamily, (double)iFontSize, new SolidColorBrush(SharedState.Theme.TextForeground), StartDayStr, iCount, TempCounter);
                        Grid.SetColumnSpan(l4, 6);
                    }
                }
                // Any holiday row on this date turns the day number red.
                drFestivals = dtHolidayTable.Select("Year=" + cYear + " and Month=" + iMonth + " and Day=" + Convert.ToInt32(alAstroDay[iDay]), "Year ASC,Month ASC,Day ASC");
                if (drFestivals.Length > 0)
                    TempControl1.label1.Foreground = System.Windows.Media.Brushes.Red;
                // Cells 1, 8, 15, 22 and 29 form the first column, which holds Sundays given how
                // iD is computed, and always get a red day number.
                switch (i)
                {
                    case 1:
                    case 8:
                    case 15:
                    case 22:
                    case 29:
                        TempControl1.label1.Foreground = System.Windows.Media.Brushes.Red;
                        break;
                }
                // Moves to the next key, then skips one more when that key repeats iInd, because
                // its second tithi or nakshatra is already in this cell. Example: if keys 0 and 1
                // are both day 1, iDay becomes 1 after the first cell, matches iInd 1, and moves
                // on to 2.
                iDay++;
                if (iInd == Convert.ToInt32(alAstroDay[iDay]))
                    iDay++;
                // Puts empty labels into the grid3 rows after the last used one, up to row 4, so
                // cells with fewer lines still get filler content.
                for (int k1 = iCount + 1; k1 < 5; k1++)
                {
                    TempCounter = 0;
                    AddCellLabel(TempControl1.grid3, LangFontFamily, (double)m_Size, null, "", k1, TempCounter);
                }
                // Stops once the key passes the last index. This relies on the keys running from 0
                // to Count - 1 without gaps.
                iInd = Convert.ToInt32(alAstroDay[iDay]);
                if (iDay > alAstroDay.Count - 1)
                    return;
                // After cell 35, drawing wraps to cell 1 because the loop increment follows.
                // Example: a 31-day month starting on a Saturday puts day 29 in cell 35, then days
                // 30 and 31 in cells 1 and 2, which were left blank before iD.
                if (i >= 35)
                    i = 0;
            }
        }
        /// <summary>
        /// Installs iSetClassActive as GlobalFunction.ActiveSet and leaves it set afterwards. Asks
        /// Panchang for the month starting on day 1 of the selected month and year; every al* table
        /// is replaced through its out argument before calendarProcessTest draws. cmbYear and
        /// cmbMonth must both hold a selection.
        /// </summary>
        private void DisplayCalendar()
        {
            int cYear = Convert.ToInt32(cmbYear.SelectedItem);
            int iMonth = cmbMonth.SelectedIndex + 1;
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = iSetClassActive;
            p_InDOB.Day = 1;
            p_InDOB.Month = iMonth;
            p_InDOB.Year = cYear;
            panMgr.CallPanchang3Report(p_InDOB, out alAstroDay, out alVara, out alSunset, out alSunrise, out alJulianDay,
                out alKF, out alPaksha, out alTiStart, out alNakshatra, out alNakshatraEnd, out alYoga, out alYogaEnd,
                out alKarana, out alKaranaEnd, out alRasi, out alRasiEnd, out alSunRasi, out alSunRasiEnd, out alMS,
                out alRitu, out alAyanamsa, out alSunriseGatival, out alMasa, false, out alRahuStart, out alRahuEnd);
            calendarProcessTest();
        }
        /// <summary>
        /// Loads country names under the country guard and selects the one matching
        /// iSetClassActive.Country. Reads its code at the same index, then its zone and
        /// time-correction data. The guard keeps cmbCountry_SelectedIndexChanged from running the
        /// full country-change sequence during setup.
        /// </summary>
        private void FillCountryName()
        {
            try
            {
                m_bInCountryChange = true;
                cmbCountry.ItemsSource = null;
                cmbCountry.ItemsSource = countryVarMgr.CountryName;
                cmbCountry.SelectedIndex = countryVarMgr.GetCountryIndexOnCountryName(iSetClassActive.Country);
                iCountryCode = countryVarMgr.CountryCode[cmbCountry.SelectedIndex];
                GetCountryData();
                m_bInCountryChange = false;
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message + " FillCountry()");
            }
        }
        private void GetCountryData()
        {
            try
            {
                // CountryData for the selected index is '#'-separated: field 0 is the zone text,
                // parsed into iZone; field 1 is the country time-correction code.
                string[] result = countryVarMgr.CountryData[cmbCountry.SelectedIndex].ToString().Split(new char[] { '#' });
                string sZone = result[0];
                iZone.StrToLatLongType(sZone);
                cmbZone.Text = iZone.LatLongToStr1();
                txtZoneDirection.Text = m_sSelectDir.Split(new string[] { m_sComma }, StringSplitOptions.None)[m_bZoneDir];
                m_bZoneDir = DirToInt(iZone.Direction);
                iCountryTimeCorrCode = result[1];
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message + " GetCountryData()");
            }
        }
        /// <summary>
        /// Chooses a CityDB loader by the first letter of the lower-cased country code. Letters
        /// share loaders in the groups d-h, j-l, o-p, q-r and v-z; the prefixes "ind." and "usa" go
        /// to the India and USA loaders for the letter a. A code that matches no branch loads
        /// nothing, and the table is rebuilt from the buffer as it stands. The first city is then
        /// selected under the city guard, so no lookup or redraw runs here.
        /// </summary>
        private void FillCityOnCountryCode()
        {
            try
            {
                string sCode = iCountryCode.ToLower();
                if (sCode.StartsWith("a"))
                {
                    CityDB.CityA cityMgr = new CityDB.CityA();
                    cityMgr.InitializeCityAArray(iCountryCode, 15026574);
                    cityMgr.CopyCityAData(ref globalCityVarMgr);
                }
                else if (sCode.StartsWith("b"))
                {
                    CityDB.CityB cityMgr = new CityDB.CityB();
                    cityMgr.InitializeCityBArray(iCountryCode, 15026574);
                    cityMgr.CopyCityBData(ref globalCityVarMgr);
                }
                else if (sCode.StartsWith("c"))
                {
                    CityDB.CityC cityMgr = new CityDB.CityC();
                    cityMgr.InitializeCityCArray(iCountryCode, 15026574);
                    cityMgr.CopyCityCData(ref globalCityVarMgr);
                }
                else if (sCode.StartsWith("d") || sCode.StartsWith("e") || sCode.StartsWith("f") || sCode.StartsWith("g") || sCode.StartsWith("h"))
                {
                    CityDB.CityD cityMgr = new CityDB.CityD();
                    cityMgr.InitializeCityDArray(iCountryCode, 15026574);
                    cityMgr.CopyCityDData(ref globalCityVarMgr);
                }
                else if (sCode.StartsWith("i") && !sCode.StartsWith("ind."))
                {
                    // Example: "Ind." lower-cases to "ind.", fails this test because of the
                    // exclusion, and falls through to the India branch. Any other code starting
                    // with i uses CityI; in the same way, "usa" codes skip the u branch below.
                    CityDB.CityI cityMgr = new CityDB.CityI();
                    cityMgr.InitializeCityIArray(iCountryCode, 15026574);
                    cityMgr.CopyCityIData(ref globalCityVarMgr);
                }
                else if (sCode.StartsWith("ind."))
                {
                    CityDB.CityIndiaA cityMgr = new CityDB.CityIndiaA();
                    cityMgr.InitializeCityInArray(15026574);
                    cityMgr.CopyCityInData(ref globalCityVarMgr);
                }
                else if (sCode.StartsWith("j") || sCode.StartsWith("k") || sCode.StartsWith("l"))
                {
                    CityDB.CityJ cityMgr = new CityDB.CityJ();
                    cityMgr.InitializeCityJArray(iCountryCode, 15026574);
                    cityMgr.CopyCityJData(ref globalCityVarMgr);
                }
                else if (sCode.StartsWith("m"))
                {
                    CityDB.CityM cityMgr = new CityDB.CityM();
                    cityMgr.InitializeCityMArray(iCountryCode, 15026574);
                    cityMgr.CopyCityMData(ref globalCityVarMgr);
                }
                else if (sCode.StartsWith("n"))
                {
                    CityDB.CityN cityMgr = new CityDB.CityN();
                    cityMgr.InitializeCityNArray(iCountryCode, 15026574);
                    cityMgr.CopyCityNData(ref globalCityVarMgr);
                }
                else if (sCode.StartsWith("o") || sCode.StartsWith("p"))
                {
                    CityDB.CityO cityMgr = new CityDB.CityO();
                    cityMgr.InitializeCityOArray(iCountryCode, 15026574);
                    cityMgr.CopyCityOData(ref globalCityVarMgr);
                }
                else if (sCode.StartsWith("q") || sCode.StartsWith("r"))
                {
                    CityDB.CityQ cityMgr = new CityDB.CityQ();
                    cityMgr.InitializeCityQArray(iCountryCode, 15026574);
                    cityMgr.CopyCityQData(ref globalCityVarMgr);
                }
                else if (sCode.StartsWith("s"))
                {
                    CityDB.CityS cityMgr = new CityDB.CityS();
                    cityMgr.InitializeCitySArray(iCountryCode, 15026574);
                    cityMgr.CopyCitySData(ref globalCityVarMgr);
                }
                else if (sCode.StartsWith("t"))
                {
                    CityDB.CityT cityMgr = new CityDB.CityT();
                    cityMgr.InitializeCityTArray(iCountryCode, 15026574);
                    cityMgr.CopyCityTData(ref globalCityVarMgr);
                }
                else if (sCode.StartsWith("u") && !sCode.StartsWith("usa"))
                {
                    CityDB.CityU cityMgr = new CityDB.CityU();
                    cityMgr.InitializeCityUArray(iCountryCode, 15026574);
                    cityMgr.CopyCityUData(ref globalCityVarMgr);
                }
                else if (sCode.StartsWith("usa"))
                {
                    CityDB.CityUSAA cityMgr = new CityDB.CityUSAA();
                    cityMgr.InitializeCityUSAArray(15026574);
                    cityMgr.CopyCityUSAData(ref globalCityVarMgr);
                }
                else if (sCode.StartsWith("v") || sCode.StartsWith("w") || sCode.StartsWith("x") || sCode.StartsWith("y") || sCode.StartsWith("z"))
                {
                    CityDB.CityV cityMgr = new CityDB.CityV();
                    cityMgr.InitializeCityVArray(iCountryCode, 15026574);
                    cityMgr.CopyCityVData(ref globalCityVarMgr);
                }
                m_bInCityChange = true;
                FillCityTable();
                cmbCity.SelectedIndex = 0;
                m_bInCityChange = false;
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message + " FillCityOnCountryCode()");
            }
        }
        /// <summary>
        /// Builds a DataTable from the buffer with Name as the first column, so cmbCityText can
        /// read column 0 as the name. Id is the buffer index and becomes the SelectedValuePath.
        /// Each data string needs at least four '#' fields, or the split indexing throws.
        /// </summary>
        private void FillCityTable()
        {
            dtCityTable = new DataTable();
            dtCityTable.Columns.AddRange(new DataColumn[] { new DataColumn("Name", typeof(string)), new DataColumn("Id", typeof(int)), new DataColumn("District", typeof(string)), new DataColumn("State", typeof(string)), new DataColumn("Latitude", typeof(string)), new DataColumn("Longitude", typeof(string)) });
            DataRow dr;
            for (int i = 0; i < globalCityVarMgr.GlobalCityName.Count; i++)
            {
                dr = dtCityTable.NewRow();
                dr["Id"] = i;
                dr["Name"] = globalCityVarMgr.GlobalCityName[i];
                string[] result = globalCityVarMgr.GlobalCityData[i].ToString().Split(new char[] { '#' });
                dr["State"] = result[0];
                dr["District"] = result[1];
                dr["Latitude"] = result[2];
                dr["Longitude"] = result[3];
                dtCityTable.Rows.Add(dr);
            }
            cmbCity.ItemsSource = null;
            cmbCity.SelectedValuePath = "Id";
            cmbCity.ItemsSource = dtCityTable.DefaultView;
        }
        /// <summary>
        /// Under the city guard, passes txtCity's text to the cmbCityText setter, reads the
        /// selected row's name back, and selects the first city when the two differ. txtCity then
        /// shows the selected row's name.
        /// </summary>
        private void DisplayCityDetails()
        {
            try
            {
                if (cmbCity.Items.Count > 0)
                {
                    m_bInCityChange = true;
                    cmbCityText = txtCity.Text;
                    if (txtCity.Text != cmbCityText)
                        cmbCity.SelectedIndex = 0;
                    m_sStatusMessageHeader = cmbCityText;
                    txtCity.Text = m_sStatusMessageHeader;
                    m_bInCityChange = false;
                }
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message + " DisplayCityDetails()");
            }
        }
        /// <summary>
        /// Reads the selected city's data. When the country has a state list and the city has a
        /// state code, loads that country's states and takes the zone from field 0 and the state
        /// time-correction code from field 1 of the state data. Otherwise the state code is stored
        /// as it is and the state code for time correction is cleared. Latitude, longitude and the
        /// city correction code then come from fields 2, 3 and 4. A SelectedIndex of -1 throws, and
        /// the catch shows the message.
        /// </summary>
        private void GetStateDistrictOnCity()
        {
            try
            {
                string[] result = globalCityVarMgr.GlobalCityData[cmbCity.SelectedIndex].ToString().Split(new char[] { '#' });
                if (stateCodeVarMgr.CountryCode.Contains(iCountryCode))
                {
                    if (result[0] != "")
                    {
                        stateCodeVarMgr.InitializeStateArray(iCountryCode, 15026574);
                        iCityChanged = true;
                        m_sStateCode = result[0];
                        iStateCode = m_sStateCode;
                        iCityChanged = false;
                        string sStateData = stateCodeVarMgr.GetStateData(stateCodeVarMgr.GetStateNameOnStateCode(result[0]));
                        iZone.StrToLatLongType(sStateData.Split(new char[] { '#' })[0]);
                        cmbZone.Text = iZone.LatLongToStr1();
                        txtZoneDirection.Text = m_sSelectDir.Split(new string[] { m_sComma }, StringSplitOptions.None)[m_bZoneDir];
                        m_bZoneDir = DirToInt(iZone.Direction);
                        iTimeCorrCode = sStateData.Split(new char[] { '#' })[1];
                    }
                    else
                    {
                        iTimeCorrCode = "";
                        m_sStateCode = result[0];
                        iStateCode = m_sStateCode;
                    }
                }
                else
                {
                    m_sStateCode = result[0];
                    iStateCode = m_sStateCode;
                    iTimeCorrCode = "";
                }
                iLatitude.StrToLatLongType(result[2]); iLongitude.StrToLatLongType(result[3]);
                cmbLatitude.Text = iLatitude.LatLongToStr1(); cmbLongitude.Text = iLongitude.LatLongToStr1();
                cmbZone.Text = iZone.LatLongToStr1();
                m_bLatDir = DirToInt(iLatitude.Direction); m_bLongDir = DirToInt(iLongitude.Direction); m_bZoneDir = DirToInt(iZone.Direction);
                txtLatDirection.Text = m_sSelectDir.Split(new string[] { m_sComma }, StringSplitOptions.None)[m_bLatDir];
                txtLongDirection.Text = m_sSelectDir.Split(new string[] { m_sComma }, StringSplitOptions.None)[m_bLongDir];
                txtZoneDirection.Text = m_sSelectDir.Split(new string[] { m_sComma }, StringSplitOptions.None)[m_bZoneDir];
                iCityTimeCorrCode = result[4];
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message + " GetStateDistrictOnCity()");
            }
        }
        /// <summary>
        /// Takes the first non-empty time-correction code in the order city, state, country. Asks
        /// CityDB.TimeCorrection for the code that applies on day 1 of the selected month and year
        /// at this longitude. sZone starts as the longitude text and comes back through ref; a
        /// non-empty result replaces the zone. With no code at any level, or an empty answer, the
        /// code is "S". Ends by storing the code and calling setDC.
        /// </summary>
        private void CheckTimeCorrection()
        {
            try
            {
                string sTCode = string.Empty;
                string sTimeCorrCode;
                string sZone;
                // Day-first date string; for March, for example, it is "1/3/" followed by the
                // year.
                string sDate = "1" + "/" + Convert.ToString(Convert.ToInt32(cmbMonth.SelectedIndex + 1)) + "/" + cmbYear.SelectedItem.ToString();
                if (iCityTimeCorrCode.Length > 0)
                    sTimeCorrCode = iCityTimeCorrCode;
                else if (iTimeCorrCode.Length > 0)
                    sTimeCorrCode = iTimeCorrCode;
                else if (iCountryTimeCorrCode.Length > 0)
                    sTimeCorrCode = iCountryTimeCorrCode;
                else
                    sTimeCorrCode = string.Empty;
                sZone = iLongitude.LatLongToStr2();
                CityDB.TimeCorrection tcMgr = new CityDB.TimeCorrection();
                if (sTimeCorrCode.Length > 0)
                {
                    sTCode = tcMgr.GetTimeCorrectionCode(sTimeCorrCode, sDate, iLongitude.StrDeg(), ref sZone, false);
                }
                else
                {
                    // With no code at any level, sZone is emptied, so the zone update below is
                    // skipped and the current zone stays.
                    sTCode = "S";
                    sZone = "";
                }
                if (sTCode == "")
                    sTCode = "S";
                if (sZone.Length > 0)
                {
                    iZone.StrToLatLongType(sZone);
                    cmbZone.Text = iZone.LatLongToStr1();
                    txtZoneDirection.Text = m_sSelectDir.Split(new string[] { m_sComma }, StringSplitOptions.None)[m_bZoneDir];
                    m_bZoneDir = DirToInt(iZone.Direction);
                }
                iTimeCorrection = sTCode;
                iTCorString = iTimeCorrection;
                setDC();
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message + " CheckTimeCorrection()");
            }
        }
        /// <summary>
        /// Maps the upper-case direction letters to the indexes used with the direction label list:
        /// N 0, S 1, E 2, W 3. Any other character, lower case included, throws an Exception with
        /// "Direction not found".
        /// </summary>
        private byte DirToInt(char direction)
        {
            byte dir = 0;
            switch (direction)
            {
                case 'N':
                    dir = 0;
                    break;
                case 'S':
                    dir = 1;
                    break;
                case 'E':
                    dir = 2;
                    break;
                case 'W':
                    dir = 3;
                    break;
                default:
                    throw new Exception("Direction not found");
            }
            return dir;
        }
        /// <summary>
        /// Loads one per-letter city class into the shared buffer, but only when the country code
        /// is exactly "Ind." or "USA". A letter with no case, such as "x", a digit or any other
        /// character, leaves the buffer unchanged. sLetter must already be lower case.
        /// </summary>
        private void FillIndiaUSACity(string sLetter)
        {
            try
            {
                if (iCountryCode == "Ind.")
                {
                    switch (sLetter)
                    {
                        case "a": { CityDB.CityIndiaA cityMgr = new CityDB.CityIndiaA(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                        case "b": { CityDB.CityIndiaB cityMgr = new CityDB.CityIndiaB(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                        case "c": { CityDB.CityIndiaC cityMgr = new CityDB.CityIndiaC(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                        case "d": { CityDB.CityIndiaD cityMgr = new CityDB.CityIndiaD(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                        case "e": { CityDB.CityIndiaE cityMgr = new CityDB.CityIndiaE(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                        case "f": { CityDB.CityIndiaF cityMgr = new CityDB.CityIndiaF(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                        case "g": { CityDB.CityIndiaG cityMgr = new CityDB.CityIndiaG(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                        case "h": { CityDB.CityIndiaH cityMgr = new CityDB.CityIndiaH(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                        case "i": { CityDB.CityIndiaI cityMgr = new CityDB.CityIndiaI(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                        case "j": { CityDB.CityIndiaJ cityMgr = new CityDB.CityIndiaJ(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                        case "k": { CityDB.CityIndiaK cityMgr = new CityDB.CityIndiaK(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                        case "l": { CityDB.CityIndiaL cityMgr = new CityDB.CityIndiaL(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                        case "m": { CityDB.CityIndiaM cityMgr = new CityDB.CityIndiaM(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                        case "n": { CityDB.CityIndiaN cityMgr = new CityDB.CityIndiaN(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                        case "o": { CityDB.CityIndiaO cityMgr = new CityDB.CityIndiaO(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                        case "p": { CityDB.CityIndiaP cityMgr = new CityDB.CityIndiaP(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                        case "q": { CityDB.CityIndiaQ cityMgr = new CityDB.CityIndiaQ(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                        case "r": { CityDB.CityIndiaR cityMgr = new CityDB.CityIndiaR(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                        case "s": { CityDB.CityIndiaS cityMgr = new CityDB.CityIndiaS(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                        case "t": { CityDB.CityIndiaT cityMgr = new CityDB.CityIndiaT(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                        case "u": { CityDB.CityIndiaU cityMgr = new CityDB.CityIndiaU(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                        case "v": { CityDB.CityIndiaV cityMgr = new CityDB.CityIndiaV(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                        case "w": { CityDB.CityIndiaW cityMgr = new CityDB.CityIndiaW(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                        case "y": { CityDB.CityIndiaY cityMgr = new CityDB.CityIndiaY(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                        case "z": { CityDB.CityIndiaZ cityMgr = new CityDB.CityIndiaZ(); cityMgr.InitializeCityInArray(15026574); cityMgr.CopyCityInData(ref globalCityVarMgr); break; }
                    }
                }
                else if (iCountryCode == "USA")
                {
                    switch (sLetter)
                    {
                        case "a": { CityDB.CityUSAA cityMgr = new CityDB.CityUSAA(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                        case "b": { CityDB.CityUSAB cityMgr = new CityDB.CityUSAB(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                        case "c": { CityDB.CityUSAC cityMgr = new CityDB.CityUSAC(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                        case "d": { CityDB.CityUSAD cityMgr = new CityDB.CityUSAD(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                        case "e": { CityDB.CityUSAE cityMgr = new CityDB.CityUSAE(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                        case "f": { CityDB.CityUSAF cityMgr = new CityDB.CityUSAF(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                        case "g": { CityDB.CityUSAG cityMgr = new CityDB.CityUSAG(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                        case "h": { CityDB.CityUSAH cityMgr = new CityDB.CityUSAH(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                        case "i": { CityDB.CityUSAI cityMgr = new CityDB.CityUSAI(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                        case "j": { CityDB.CityUSAJ cityMgr = new CityDB.CityUSAJ(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                        case "k": { CityDB.CityUSAK cityMgr = new CityDB.CityUSAK(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                        case "l": { CityDB.CityUSAL cityMgr = new CityDB.CityUSAL(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                        case "m": { CityDB.CityUSAM cityMgr = new CityDB.CityUSAM(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                        case "n": { CityDB.CityUSAN cityMgr = new CityDB.CityUSAN(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                        case "o": { CityDB.CityUSAO cityMgr = new CityDB.CityUSAO(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                        case "p": { CityDB.CityUSAP cityMgr = new CityDB.CityUSAP(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                        case "q": { CityDB.CityUSAQ cityMgr = new CityDB.CityUSAQ(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                        case "r": { CityDB.CityUSAR cityMgr = new CityDB.CityUSAR(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                        case "s": { CityDB.CityUSAS cityMgr = new CityDB.CityUSAS(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                        case "t": { CityDB.CityUSAT cityMgr = new CityDB.CityUSAT(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                        case "u": { CityDB.CityUSAU cityMgr = new CityDB.CityUSAU(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                        case "v": { CityDB.CityUSAV cityMgr = new CityDB.CityUSAV(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                        case "w": { CityDB.CityUSAW cityMgr = new CityDB.CityUSAW(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                        case "y": { CityDB.CityUSAY cityMgr = new CityDB.CityUSAY(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                        case "z": { CityDB.CityUSAZ cityMgr = new CityDB.CityUSAZ(); cityMgr.InitializeCityUSAArray(15026574); cityMgr.CopyCityUSAData(ref globalCityVarMgr); break; }
                    }
                }
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message + " FillIndiaUSACity()");
            }
        }
        /// <summary>
        /// The getter returns the Name column of the selected row, or an empty string when nothing
        /// is selected or the item is not a DataRowView. The setter passes the value straight to
        /// SelectedItem.
        /// </summary>
        public string cmbCityText
        {
            get
            {
                DataRowView drv = cmbCity.SelectedItem as DataRowView;

                if (drv == null)
                    return string.Empty;

                return drv.Row.ItemArray[0].ToString();
            }
            set
            {
                cmbCity.SelectedItem = value;
            }
        }
        /// <summary>
        /// Loads the colour set for SharedState.ColourScheme into SharedState.Theme and paints
        /// labels, fields and buttons from it; festival cells built later also read Theme. The
        /// closing call to the month handler redraws with the new colours, or returns early when a
        /// guard is up or the month or year text is empty.
        /// </summary>
        public void SetControlsColor()
        {
            SharedState.Theme = SharedState.GetColourSet(SharedState.ColourScheme);
            label11.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            label12.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            label27.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            label28.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            label29.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            label18.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            label21.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            label24.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            stackPanel2.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            stackPanel1.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            stackPanel4.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            cmbMonth.Foreground = new SolidColorBrush(SharedState.Theme.TextForeground);
            cmbYear.Foreground = new SolidColorBrush(SharedState.Theme.TextForeground);
            cmbCity.Foreground = new SolidColorBrush(SharedState.Theme.TextForeground);
            txtCity.Foreground = new SolidColorBrush(SharedState.Theme.TextForeground);
            cmbCountry.Foreground = new SolidColorBrush(SharedState.Theme.TextForeground);
            button3.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            button3.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            button2.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            button2.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            button1.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            button1.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            button4.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            button4.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            button5.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            button5.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            //Textboxes
            cmbLatitude.Foreground = new SolidColorBrush(SharedState.Theme.TextForeground);
            txtLatDirection.Foreground = new SolidColorBrush(SharedState.Theme.TextForeground);
            cmbLongitude.Foreground = new SolidColorBrush(SharedState.Theme.TextForeground);
            txtLongDirection.Foreground = new SolidColorBrush(SharedState.Theme.TextForeground);
            cmbZone.Foreground = new SolidColorBrush(SharedState.Theme.TextForeground);
            txtZoneDirection.Foreground = new SolidColorBrush(SharedState.Theme.TextForeground);
            //lableControls
            label1.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            label1.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            label2.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            label2.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            label3.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            label3.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            label4.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            label4.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            label5.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            label5.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            label6.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            label6.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            label7.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            label7.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            cmbLF.Foreground = new SolidColorBrush(SharedState.Theme.TextForeground);
            cmbMonth_SelectedIndexChanged(null, null);
        }
        /// <summary>
        /// Storing 1 reloads language texts and fonts, rebuilds the festival and holiday tables and
        /// the side list, and redraws the cells. The redraw uses calendarProcessTest on the al*
        /// tables already held, without a new Panchang run.
        /// </summary>
        public byte SetLanguageChangeFlag
        {
            get
            {
                return this.LanguageChangeFlag;
            }
            set
            {
                LanguageChangeFlag = value;
                if (LanguageChangeFlag == 1)
                {
                    initializeLanguage();
                    getFestivals();
                    displayFestivalList();
                    calendarProcessTest();
                }
            }
        }
        /// <summary>
        /// Registers the festival categories with their tables, lists the names sorted, and selects
        /// index 0 under the festival guard. Hashtable.Add throws on a key already present, so a
        /// second call on the same control throws. Afterwards getFestivals builds the tables the
        /// day cells use.
        /// </summary>
        private void initializeFestivalCalendar()
        {
            htFestival.Add("All Festivals", "Festival_All_Delhi");
            htFestival.Add("Ekadashi Vrat", "Festival_Ekadashi_Delhi");
            htFestival.Add("Pradosh Vrat", "Festival_Pradosh_Delhi");
            htFestival.Add("Masik GaneshChaturthi", "Festival_GaneshChaturthi_Delhi");
            htFestival.Add("Rasi Sankranti", "Festival_Sankranti_Delhi");
            htFestival.Add("Amavasya", "Festival_Amavasya_Delhi");
            htFestival.Add("Masik Durgashtami", "Festival_Durgashtami_Delhi");
            htFestival.Add("Masik Kalashtami", "Festival_Kalashtami_Delhi");
            htFestival.Add("Masik Shivaratri", "Festival_Shivaratri_Delhi");
            htFestival.Add("Purnima Vrat", "Festival_Purnima_Delhi");
            htFestival.Add("Shri Satyanarayana Vrat", "Festival_Satyanarayan_Delhi");
            htFestival.Add("Jain-Imp Parv", "Festival_Jain_Delhi");
            htFestival.Add("Sikkha Parv", "Festival_Sikkha_Delhi");
            htFestival.Add("Christian Festivals", "Festival_Christian_Delhi");
            htFestival.Add("Muslim Month", "Festival_MuslimMonth_Delhi");
            htFestival.Add("Muslim Festivals", "Festival_Muslim_Delhi");
            htFestival.Add("Rohini Vrat", "Festival_RohiniVrat_Delhi");
            htFestival.Add("Masik Ashtami Tithi", "Festival_JainAshtami_Delhi");
            htFestival.Add("Masik Chodas Tithi", "Festival_JainChodas_Delhi");

            ArrayList alContent1 = new ArrayList();

            alContent1.Add("All Festivals");
            alContent1.Add("Ekadashi Vrat");
            alContent1.Add("Pradosh Vrat");
            alContent1.Add("Masik GaneshChaturthi");
            alContent1.Add("Rasi Sankranti");
            alContent1.Add("Amavasya");
            alContent1.Add("Masik Durgashtami");
            alContent1.Add("Masik Kalashtami");
            alContent1.Add("Masik Shivaratri");
            alContent1.Add("Purnima Vrat");
            alContent1.Add("Shri Satyanarayana Vrat");
            alContent1.Add("Jain-Imp Parv");
            alContent1.Add("Sikkha Parv");
            alContent1.Add("Christian Festivals");
            alContent1.Add("Muslim Month");
            alContent1.Add("Muslim Festivals");
            alContent1.Add("Rohini Vrat");
            alContent1.Add("Masik Ashtami Tithi");
            alContent1.Add("Masik Chodas Tithi");

            // With the default comparer, "All Festivals" sorts before "Amavasya" and every other
            // entry, so index 0 is the all-festivals list.
            alContent1.Sort();

            m_bInFestivalChange = true;
            cmbLF.Items.Clear();

            for (int i = 0; i < alContent1.Count; i++)
            {
                cmbLF.Items.Add(alContent1[i].ToString());
            }

            if (cmbLF.Items.Count > 0)
                cmbLF.SelectedIndex = 0;

            m_bInFestivalChange = false;

            // Called by hand because the guard suppressed the selection event; it fills dtEvents
            // and draws the side list.
            cmbLF_SelectedIndexChanged(null, null);

            getFestivals();
        }
        /// <summary>
        /// Returns the month number of a three-letter English month name.
        /// </summary>
        private int getMonth(string sMonth)
        {
            // An unknown or differently cased name gives 1: "Mar" returns 3, but "mar" returns 1.
            int Month = 1;

            for (int i = 0; i < emonth.Length; i++)
            {
                if (emonth[i] == sMonth)
                {
                    Month = i + 1;
                    break;
                }
            }

            return Month;
        }
        /// <summary>
        /// Reloads the chosen category's events and rebuilds the side list. The day cells are
        /// untouched, since they always show all festivals.
        /// </summary>
        private void cmbLF_SelectedIndexChanged(Object c, SelectionChangedEventArgs e)
        {
            if (m_bInFestivalChange) return;

            makeFestivalsCondition();
            displayFestivalList();
        }
        /// <summary>
        /// Finds the Events row whose Name matches the selection, with single quotes doubled, and
        /// turns its '#'-separated SubEvents into a comma list for an IN query on EventMaster.
        /// Example: "12#15#" becomes "12,15" once the trailing comma is cut. With no matching
        /// Events row, Rows[0] throws.
        /// </summary>
        private void makeFestivalsCondition()
        {
            string s_Festival;
            s_Festival = cmbLF.SelectedItem.ToString();
            strSql = "Select * from [Events] where [Name] like '" + s_Festival.Replace("'", "''") + "'";
            DataTable dt = DallaRa.DBModule.GetDataTable(strSql, "LeoMaster", true);
            string eventIds = dt.Rows[0]["SubEvents"].ToString().Replace('#', ',');
            if (eventIds.EndsWith(","))
                eventIds = eventIds.Substring(0, eventIds.Length - 1);
            strSql = "Select EventID,EventName,EventCategory,EventVal, EventText,EventTextH from EventMaster where EventID in (" + eventIds + ")";
            dtEvents = DallaRa.DBModule.GetDataTable(strSql, "LeoMaster", true);
        }
        /// <summary>
        /// Always uses the "All Festivals" events and the Festival_All_Delhi table, whatever cmbLF
        /// shows. Each event's EventText, with spaces turned into underscores, names a column of
        /// the year's row; that column holds comma-separated dates such as "5 Mar", optionally
        /// followed by a year. Each date becomes a dtFestivalTable row, and a date without a year
        /// gets the selected year. getHolidays runs at the end, so both tables cover the same year.
        /// </summary>
        private void getFestivals()
        {
            string s_Festival = "All Festivals";
            strSql = "Select * from [Events] where [Name] like '" + s_Festival + "'";
            DataTable dt = DallaRa.DBModule.GetDataTable(strSql, "LeoMaster", true);
            DataTable dtAllEvents = new DataTable();
            string eventIds = dt.Rows[0]["SubEvents"].ToString().Replace('#', ',');
            if (eventIds.EndsWith(","))
                eventIds = eventIds.Substring(0, eventIds.Length - 1);
            strSql = "Select EventID,EventName,EventCategory,EventVal, EventText,EventTextH from EventMaster where EventID in (" + eventIds + ")";
            dtAllEvents = DallaRa.DBModule.GetDataTable(strSql, "LeoMaster", true);
            DataRow dr1;
            // Day holds the selected year, used both in the query and for dates that carry no
            // year.
            int Day = Convert.ToInt32(cmbYear.SelectedItem.ToString());
            dtFestivalTable = new DataTable();
            dtFestivalTable.Columns.AddRange(new DataColumn[] { new DataColumn("FestivalName", typeof(string)), new DataColumn("FestivalNameH", typeof(string)), new DataColumn("Day", typeof(int)), new DataColumn("Month", typeof(int)), new DataColumn("Year", typeof(int)), new DataColumn("EventVal", typeof(string)) });
            string[] sArr, aString;
            Hashtable hEventDates = new Hashtable();
            Hashtable iEventsVal = new Hashtable();
            DataTable dtFestDays = new DataTable();
            string tableName = "Festival_All_Delhi";
            hEventDates = new Hashtable();
            for (int i = 0; i < dtAllEvents.Rows.Count; i++)
            {
                hEventDates.Add(dtAllEvents.Rows[i]["EventText"].ToString(), dtAllEvents.Rows[i]["EventText"].ToString().Replace(' ', '_'));
            }
            strSql = "select * from " + tableName + " where Year=" + Day;
            dtFestDays = DallaRa.DBModule.GetDataTable(strSql, "LeoMaster", true);
            for (int i = 0; i < dtAllEvents.Rows.Count; i++)
            {
                // The event whose text is "All" has no column of its own and is skipped.
                if (dtAllEvents.Rows[i]["EventText"].ToString() != "All")
                {
                    aString = hEventDates[dtAllEvents.Rows[i]["EventText"].ToString()].ToString().Split(new Char[] { ',' });
                    for (int j = 0; j < aString.Length; j++)
                    {
                        // Only row 0 of the year query is read, so the table needs a row for that
                        // year, or Rows[0] throws.
                        string test1 = dtFestDays.Rows[0][aString[j].Replace("[", "").Replace("]", "")].ToString();
                        if (test1 != "")
                        {
                            string[] aDates = test1.Split(new Char[] { ',' });

                            for (int k = 0; k < aDates.Length; k++)
                            {
                                if (aDates[k] != "")
                                {
                                    sArr = aDates[k].Split(new Char[] { ' ' });

                                    dr1 = dtFestivalTable.NewRow();
                                    dr1["FestivalName"] = dtAllEvents.Rows[i]["EventText"].ToString();
                                    dr1["FestivalNameH"] = dtAllEvents.Rows[i]["EventTextH"].ToString();
                                    dr1["Day"] = Convert.ToInt32(sArr[0]);
                                    dr1["Month"] = getMonth(sArr[1]);
                                    if (sArr.Length == 3)
                                    {
                                        dr1["Year"] = Convert.ToInt32(sArr[2]);
                                    }
                                    else
                                    {
                                        dr1["Year"] = Day;
                                    }
                                    dr1["EventVal"] = iEventsVal[aString[j].Replace("[", "").Replace("]", "")];

                                    dtFestivalTable.Rows.Add(dr1);
                                }

                            }
                        }
                    }
                }

            }
            getHolidays();
        }
        /// <summary>
        /// Adds a bordered text cell to the festival list grid.
        /// </summary>
        private void AddFestivalCell(Grid grid, int row, int column, Brush background, Thickness thickness, FontFamily fontFamily, Brush foreground, HorizontalAlignment alignment, string text)
        {
            Border border = new Border();
            // A null background leaves the border's default; the border colour always comes from
            // the current theme.
            if (background != null)
                border.Background = background;
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Stretch;
            border.BorderThickness = thickness;
            border.BorderBrush = new SolidColorBrush(SharedState.Theme.LabelForeground);
            TextBlock block = new TextBlock();
            block.FontSize = 12;
            block.FontFamily = fontFamily;
            block.Foreground = foreground;
            Grid.SetRow(border, row);
            Grid.SetColumn(border, column);
            block.HorizontalAlignment = alignment;
            block.VerticalAlignment = VerticalAlignment.Center;
            block.Text = text;
            border.Child = block;
            grid.Children.Add(border);
        }
        /// <summary>
        /// Builds the side list for the cmbLF category and the selected year. Each branch fills
        /// hEventDates, which maps an event text to the bracketed columns holding its dates. Some
        /// branches also fill hEventVal, which maps a column name to the text shown in place of the
        /// festival name. The category table's row for the year is then expanded into dtFestival
        /// rows, sorted, and drawn into a two-column grid placed in stackPanel5.
        /// </summary>
        private void displayFestivalList()
        {
            int iYear = Convert.ToInt32(cmbYear.SelectedItem.ToString());
            DataRow dr1;
            bool bShowEventVal = false;
            DataTable dtFestival = new DataTable();
            dtFestival.Columns.AddRange(new DataColumn[] { new DataColumn("FestivalName", typeof(string)), new DataColumn("FestivalNameH", typeof(string)), new DataColumn("Day", typeof(int)), new DataColumn("Month", typeof(int)), new DataColumn("Year", typeof(int)), new DataColumn("EventVal", typeof(string)) });
            string[] sArr, aString, aDates;
            Hashtable hEventDates = new Hashtable();
            Hashtable hEventVal = new Hashtable();
            DataTable dtFestDays = new DataTable();
            string sFestival = cmbLF.SelectedItem.ToString();
            string tableName = htFestival[sFestival].ToString();
            stackPanel5.Children.Clear();
            ResourceManager rmEnglish = Globals.GetResourceManager("English");
            string[] sAstroMonthNm = m_rm.GetString("AstroMahNm").Split(new string[] { m_sComma }, StringSplitOptions.None);
            string[] sAstroPakshaNm = m_rm.GetString("AstroPakshaNm").Split(new string[] { m_sComma }, StringSplitOptions.None);
            string[] sMuslimMonthNm = m_rm.GetString("PrnMuslimMonthNm").Split(new string[] { m_sComma }, StringSplitOptions.None);
            // Muslim month column names come from the English resource, split on a plain ','. The
            // names shown come from the active language, and the two lists are paired by index.
            string[] sMuslimMonthKeys = rmEnglish.GetString("PrnMuslimMonthNm").Split(new char[] { ',' });
            // Thirteen month keys, with Pausa1 as a second Pausa column. iMonthIndex maps both
            // Pausa keys to name 9, so "Pausa1_0_S" shows sAstroMonthNm[9] followed by the first
            // paksha name.
            string[] sMonthKeys = { "Chaitra", "Vaisakha", "Jyestha", "Asadha", "Sravana", "Bhadra", "Asvina", "Kartika", "Margshirsh", "Pausa", "Pausa1", "Magha", "Phalguna" };
            int[] iMonthIndex = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 9, 10, 11 };
            // These categories show festival names, and each event's column is its own text with
            // spaces turned into underscores.
            if (sFestival == "All Festivals" || sFestival == "Jain-Imp Parv" || sFestival == "Sikkha Parv" || sFestival == "Christian Festivals" || sFestival == "Muslim Festivals")
            {
                bShowEventVal = false;
                hEventDates = new Hashtable();
                for (int i = 0; i < dtEvents.Rows.Count; i++)
                {
                    hEventDates.Add(dtEvents.Rows[i]["EventText"].ToString(), dtEvents.Rows[i]["EventText"].ToString().Replace(' ', '_'));
                }
            }
            else if (sFestival == "Ekadashi Vrat")
            {
                // Each Ekadashi name maps to fixed month columns, with an S or K suffix and _0 and
                // _1 variants of each month; Putrada and Safala read both Pausa columns.
                bShowEventVal = false;
                hEventDates = new Hashtable();
                hEventDates.Add("Kamda(Sarveshaam)", "[Chaitra_0_S],[Chaitra_1_S]");
                hEventDates.Add("Papmochani", "[Chaitra_0_K],[Chaitra_1_K]");
                hEventDates.Add("Mohini", "[Vaisakha_0_S],[Vaisakha_1_S]");
                hEventDates.Add("Varuthini", "[Vaisakha_0_K],[Vaisakha_1_K]");
                hEventDates.Add("Nirjala", "[Jyestha_0_S],[Jyestha_1_S]");
                hEventDates.Add("Apara", "[Jyestha_0_K],[Jyestha_1_K]");
                hEventDates.Add("Dev Shayan", "[Asadha_0_S],[Asadha_1_S]");
                hEventDates.Add("Yogini", "[Asadha_0_K],[Asadha_1_K]");
                hEventDates.Add("Pavitra", "[Sravana_0_S],[Sravana_1_S]");
                hEventDates.Add("Kamda(Sabka)", "[Sravana_0_K],[Sravana_1_K]");
                hEventDates.Add("Padma", "[Bhadra_0_S],[Bhadra_1_S]");
                hEventDates.Add("Aja", "[Bhadra_0_K],[Bhadra_1_K]");
                hEventDates.Add("Papankusha", "[Asvina_0_S],[Asvina_1_S]");
                hEventDates.Add("Indira", "[Asvina_0_K],[Asvina_1_K]");
                hEventDates.Add("Dev Prabodhini", "[Kartika_0_S],[Kartika_1_S]");
                hEventDates.Add("Rama", "[Kartika_0_K],[Kartika_1_K]");
                hEventDates.Add("Mokshda", "[Margshirsh_0_S],[Margshirsh_1_S]");
                hEventDates.Add("Utpatti", "[Margshirsh_0_K],[Margshirsh_1_K]");
                hEventDates.Add("Putrada", "[Pausa_0_S],[Pausa_1_S],[Pausa1_0_S],[Pausa1_1_S]");
                hEventDates.Add("Safala", "[Pausa_0_K],[Pausa_1_K],[Pausa1_0_K],[Pausa1_1_K]");
                hEventDates.Add("Jaya", "[Magha_0_S],[Magha_1_S]");
                hEventDates.Add("Shatatila", "[Magha_0_K],[Magha_1_K]");
                hEventDates.Add("Amalki", "[Phalguna_0_S],[Phalguna_1_S]");
                hEventDates.Add("Vijaya", "[Phalguna_0_K],[Phalguna_1_K]");
            }
            else if (sFestival == "Rasi Sankranti")
            {
                // Each Sankranti reads the single column named after its sign.
                bShowEventVal = false;
                hEventDates = new Hashtable();
                hEventDates.Add("Mesh Sankranti", "[Aries]");
                hEventDates.Add("Vrash Sankranti", "[Taurus]");
                hEventDates.Add("Mithun Sankranti", "[Gemini]");
                hEventDates.Add("Kark Sankranti", "[Cancer]");
                hEventDates.Add("Singh Sankranti", "[Leo]");
                hEventDates.Add("Kanya Sankranti", "[Virgo]");
                hEventDates.Add("Tula Sankranti", "[Libra]");
                hEventDates.Add("Vrashchik Sankranti", "[Scorpio]");
                hEventDates.Add("Dhanu Sankranti", "[Sagittarius]");
                hEventDates.Add("Makar Sankranti", "[Capricorn]");
                hEventDates.Add("Kumbha Sankranti", "[Aquarius]");
                hEventDates.Add("Meen Sankranti", "[Pisces]");
            }
            else if (sFestival == "Masik GaneshChaturthi" || sFestival == "Pradosh Vrat" || sFestival == "Masik Chodas Tithi" || sFestival == "Masik Ashtami Tithi")
            {
                // Events ending in "(Shukla)" or "(S)" read every _S month column; those ending in
                // "(Krishna)" or "(K)" read every _K column. The list shows the month and paksha
                // name instead of the event name.
                bShowEventVal = true;
                hEventDates = new Hashtable();
                for (int i = 0; i < dtEvents.Rows.Count; i++)
                {
                    if (dtEvents.Rows[i]["EventText"].ToString().EndsWith("(Shukla)") || dtEvents.Rows[i]["EventText"].ToString().EndsWith("(S)"))
                    {
                        hEventDates.Add(dtEvents.Rows[i]["EventText"].ToString(), "[Chaitra_0_S],[Chaitra_1_S],[Vaisakha_0_S],[Vaisakha_1_S],[Jyestha_0_S],[Jyestha_1_S],[Asadha_0_S],[Asadha_1_S],[Sravana_0_S],[Sravana_1_S],[Bhadra_0_S],[Bhadra_1_S],[Asvina_0_S],[Asvina_1_S],[Kartika_0_S],[Kartika_1_S],[Margshirsh_0_S],[Margshirsh_1_S],[Pausa_0_S],[Pausa_1_S],[Pausa1_0_S],[Pausa1_1_S],[Magha_0_S],[Magha_1_S],[Phalguna_0_S],[Phalguna_1_S]");
                    }
                    else if (dtEvents.Rows[i]["EventText"].ToString().EndsWith("(Krishna)") || dtEvents.Rows[i]["EventText"].ToString().EndsWith("(K)"))
                    {
                        hEventDates.Add(dtEvents.Rows[i]["EventText"].ToString(), "[Chaitra_0_K],[Chaitra_1_K],[Vaisakha_0_K],[Vaisakha_1_K],[Jyestha_0_K],[Jyestha_1_K],[Asadha_0_K],[Asadha_1_K],[Sravana_0_K],[Sravana_1_K],[Bhadra_0_K],[Bhadra_1_K],[Asvina_0_K],[Asvina_1_K],[Kartika_0_K],[Kartika_1_K],[Margshirsh_0_K],[Margshirsh_1_K],[Pausa_0_K],[Pausa_1_K],[Pausa1_0_K],[Pausa1_1_K],[Magha_0_K],[Magha_1_K],[Phalguna_0_K],[Phalguna_1_K]");
                    }
                }
                for (int m = 0; m < sMonthKeys.Length; m++)
                {
                    hEventVal.Add(sMonthKeys[m] + "_0_S", sAstroMonthNm[iMonthIndex[m]] + " " + sAstroPakshaNm[0]);
                    hEventVal.Add(sMonthKeys[m] + "_1_S", sAstroMonthNm[iMonthIndex[m]] + " " + sAstroPakshaNm[0]);
                    hEventVal.Add(sMonthKeys[m] + "_0_K", sAstroMonthNm[iMonthIndex[m]] + " " + sAstroPakshaNm[1]);
                    hEventVal.Add(sMonthKeys[m] + "_1_K", sAstroMonthNm[iMonthIndex[m]] + " " + sAstroPakshaNm[1]);
                }
            }
            else if (sFestival == "Muslim Month")
            {
                // Every event reads all Muslim month columns, joined with the trailing comma cut
                // off. The text shown is the localized month name for the column.
                bShowEventVal = true;
                hEventDates = new Hashtable();
                string sMonthList = "";
                for (int k = 0; k < sMuslimMonthKeys.Length; k++)
                {
                    sMonthList = sMonthList + "[" + sMuslimMonthKeys[k] + "],";
                }
                sMonthList = sMonthList.Substring(0, sMonthList.Length - 1);
                for (int i = 0; i < dtEvents.Rows.Count; i++)
                {
                    hEventDates.Add(dtEvents.Rows[i]["EventText"].ToString(), sMonthList);
                }
                for (int k = 0; k < sMuslimMonthNm.Length; k++)
                {
                    hEventVal.Add(sMuslimMonthKeys[k], sMuslimMonthNm[k]);
                }
            }
            else
            {
                // The remaining categories read every month column without a paksha suffix and
                // show only the month name.
                bShowEventVal = true;
                hEventDates = new Hashtable();
                for (int i = 0; i < dtEvents.Rows.Count; i++)
                {
                    hEventDates.Add(dtEvents.Rows[i]["EventText"].ToString(), "[Pausa_0],[Pausa_1],[Magha_0],[Magha_1],[Phalguna_0],[Phalguna_1],[Chaitra_0],[Chaitra_1],[Vaisakha_0],[Vaisakha_1],[Jyestha_0],[Jyestha_1],[Asadha_0],[Asadha_1],[Sravana_0],[Sravana_1],[Bhadra_0],[Bhadra_1],[Asvina_0],[Asvina_1],[Kartika_0],[Kartika_1],[Margshirsh_0],[Margshirsh_1],[Pausa1_0],[Pausa1_1]");
                }
                for (int m = 0; m < sMonthKeys.Length; m++)
                {
                    hEventVal.Add(sMonthKeys[m] + "_0", sAstroMonthNm[iMonthIndex[m]]);
                    hEventVal.Add(sMonthKeys[m] + "_1", sAstroMonthNm[iMonthIndex[m]]);
                }
            }
            // The table name comes from htFestival, and Rows[0] below needs a row for the selected
            // year. Hashtable.Add in the branches above throws if two events share the same
            // EventText.
            strSql = "select * from " + tableName + " where Year=" + iYear;
            dtFestDays = DallaRa.DBModule.GetDataTable(strSql, "LeoMaster", true);
            for (int i = 0; i < dtEvents.Rows.Count; i++)
            {
                if (dtEvents.Rows[i]["EventText"].ToString() != "All")
                {
                    // Brackets are stripped to get the column name, which also keys hEventVal. A
                    // date with three space-separated parts takes its own year; otherwise it gets
                    // the selected year.
                    aString = hEventDates[dtEvents.Rows[i]["EventText"].ToString()].ToString().Split(new char[] { ',' });
                    for (int j = 0; j < aString.Length; j++)
                    {
                        string test1 = dtFestDays.Rows[0][aString[j].Replace("[", "").Replace("]", "")].ToString();
                        if (test1 != "")
                        {
                            aDates = test1.Split(new char[] { ',' });
                            for (int k = 0; k < aDates.Length; k++)
                            {
                                if (aDates[k] != "")
                                {
                                    sArr = aDates[k].Split(new char[] { ' ' });
                                    dr1 = dtFestival.NewRow();
                                    dr1["FestivalName"] = dtEvents.Rows[i]["EventText"].ToString();
                                    dr1["FestivalNameH"] = dtEvents.Rows[i]["EventTextH"].ToString();
                                    dr1["Day"] = Convert.ToInt32(sArr[0]);
                                    dr1["Month"] = getMonth(sArr[1]);
                                    if (sArr.Length == 3)
                                        dr1["Year"] = Convert.ToInt32(sArr[2]);
                                    else
                                        dr1["Year"] = iYear;
                                    dr1["EventVal"] = hEventVal[aString[j].Replace("[", "").Replace("]", "")];
                                    dtFestival.Rows.Add(dr1);
                                }
                            }
                        }
                    }
                }
            }
            // Only dates in the selected year or later are listed, ordered by year, month and day.
            DataRow[] drFestivals = dtFestival.Select("Year>=" + iYear, "Year ASC,Month ASC,Day ASC");
            string sDate = string.Empty;
            int iRow = -1;
            Grid grdFestival = new Grid();
            // Fixed layout: 215 wide, with a 145 name column and a 70 date column, plus a header
            // row 30 high carrying the literal captions "FestivalName" and "FestivalDate".
            grdFestival.Width = 215;
            grdFestival.Background = System.Windows.Media.Brushes.White;
            TextBlock block;
            ColumnDefinition cd1 = new ColumnDefinition();
            cd1.Width = new GridLength(145);
            grdFestival.ColumnDefinitions.Add(cd1);
            cd1 = new ColumnDefinition();
            cd1.Width = new GridLength(70);
            grdFestival.ColumnDefinitions.Add(cd1);
            grdFestival.RowDefinitions.Add(new RowDefinition());
            iRow++;
            grdFestival.RowDefinitions[0].Height = new GridLength(30);
            AddFestivalCell(grdFestival, iRow, 0, new SolidColorBrush(SharedState.Theme.LabelBackground), new Thickness(0.5), new FontFamily("LeoPalmEng01"), new SolidColorBrush(SharedState.Theme.LabelForeground), HorizontalAlignment.Left, "FestivalName");
            AddFestivalCell(grdFestival, iRow, 1, new SolidColorBrush(SharedState.Theme.LabelBackground), new Thickness(0.5), new FontFamily("LeoPalmEng01"), new SolidColorBrush(SharedState.Theme.LabelForeground), HorizontalAlignment.Right, "FestivalDate");
            for (int i = 0; i < drFestivals.Length; i++)
            {
                // Example: Day 5, Month 3 gives "05 ", then strmuhurta[2], then the year padded to
                // four digits.
                sDate = string.Format("{0:D2} {1} {2:D4}", Convert.ToInt32(drFestivals[i]["Day"]), strmuhurta[Convert.ToInt32(drFestivals[i]["Month"]) - 1], Convert.ToInt32(drFestivals[i]["Year"]));
                grdFestival.RowDefinitions.Add(new RowDefinition());
                iRow++;
                string sName;
                // Categories with bShowEventVal show the derived month or paksha text. The others
                // show the English name when LanguageCode is 0, and FestivalNameH otherwise.
                if (!bShowEventVal)
                {
                    if (LanguageCode == 0)
                        sName = drFestivals[i]["FestivalName"].ToString();
                    else
                        sName = drFestivals[i]["FestivalNameH"].ToString();
                }
                else
                {
                    sName = drFestivals[i]["EventVal"].ToString();
                }
                AddFestivalCell(grdFestival, iRow, 0, null, new Thickness(0, 0, 0.25, 0.5), LangFontFamily, new SolidColorBrush(SharedState.Theme.TextForeground), HorizontalAlignment.Left, sName);
                AddFestivalCell(grdFestival, iRow, 1, null, new Thickness(0.25, 0, 0, 0.5), LangFontFamily, new SolidColorBrush(SharedState.Theme.TextForeground), HorizontalAlignment.Right, sDate);
            }
            stackPanel5.Children.Clear();
            // iRow counts data rows, with the header at 0. With fewer than 35, blank rows are
            // added until iRow reaches 35 and the view stretches to fill without scrolling; for
            // example, 10 festivals get 25 blank rows. Otherwise the view keeps its proportions
            // and scrolls vertically.
            if (iRow < 35)
            {
                viewbox2.Stretch = Stretch.Fill;
                scrollViewer1.Visibility = Visibility.Visible;
                scrollViewer1.CanContentScroll = true;
                scrollViewer1.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                scrollViewer1.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
                for (int i = iRow; i < 35; i++)
                {
                    grdFestival.RowDefinitions.Add(new RowDefinition());
                    iRow++;
                    block = new TextBlock();
                    block.FontSize = 12;
                    block.FontFamily = new FontFamily("LeoPalmEng01");
                    block.Foreground = new SolidColorBrush(SharedState.Theme.TextForeground);
                    Grid.SetRow(block, iRow);
                    Grid.SetColumn(block, 0);
                    block.HorizontalAlignment = HorizontalAlignment.Left;
                    block.VerticalAlignment = VerticalAlignment.Center;
                    block.Text = " ";
                    grdFestival.Children.Add(block);
                }
            }
            else
            {
                viewbox2.Stretch = Stretch.UniformToFill;
                scrollViewer1.Visibility = Visibility.Visible;
                scrollViewer1.CanContentScroll = true;
                scrollViewer1.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                scrollViewer1.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
            }
            stackPanel5.Children.Add(grdFestival);
        }
        /// <summary>
        /// Fills dtHolidayTable for the selected year from the FestiveHolidays events and the
        /// Festival_FestiveHoliday_Delhi table. Unlike getFestivals, each column is read as one
        /// "day Mon" date split on spaces rather than as a comma list, and every row gets the
        /// selected year. calendarProcessTest uses these rows only to turn day numbers red.
        /// </summary>
        private void getHolidays()
        {
            int iYear = Convert.ToInt32(cmbYear.SelectedItem.ToString());
            dtHolidayTable = new DataTable();
            dtHolidayTable.Columns.AddRange(new DataColumn[] { new DataColumn("FestivalName", typeof(string)), new DataColumn("FestivalNameH", typeof(string)), new DataColumn("Day", typeof(int)), new DataColumn("Month", typeof(int)), new DataColumn("Year", typeof(int)) });
            string[] sArr, aString;
            Hashtable hEventDates = new Hashtable();
            DataTable dtFestDays = new DataTable();
            string tableName = "Festival_FestiveHoliday_Delhi";
            strSql = "Select * from [Events] where [Name] like 'FestiveHolidays'";
            DataTable dt = DallaRa.DBModule.GetDataTable(strSql, "LeoMaster", true);
            string eventIds = dt.Rows[0]["SubEvents"].ToString().Replace('#', ',');
            if (eventIds.EndsWith(","))
                eventIds = eventIds.Substring(0, eventIds.Length - 1);
            DataTable dtHolidayEvents = new DataTable();
            strSql = "Select EventID,EventName,EventCategory,EventVal, EventText,EventTextH from EventMaster where EventID in (" + eventIds + ")";
            dtHolidayEvents = DallaRa.DBModule.GetDataTable(strSql, "LeoMaster", true);
            hEventDates = new Hashtable();
            DataRow dr1;
            for (int i = 0; i < dtHolidayEvents.Rows.Count; i++)
            {
                hEventDates.Add(dtHolidayEvents.Rows[i]["EventText"].ToString(), dtHolidayEvents.Rows[i]["EventText"].ToString().Replace(' ', '_'));
            }
            strSql = "select * from " + tableName + " where Year=" + iYear;
            dtFestDays = DallaRa.DBModule.GetDataTable(strSql, "LeoMaster", true);
            for (int i = 0; i < dtHolidayEvents.Rows.Count; i++)
            {
                aString = hEventDates[dtHolidayEvents.Rows[i]["EventText"].ToString()].ToString().Split(new char[] { ',' });
                for (int j = 0; j < aString.Length; j++)
                {
                    string test1 = dtFestDays.Rows[0][aString[j].Replace("[", "").Replace("]", "")].ToString();
                    if (test1 != "")
                    {
                        sArr = test1.Split(new char[] { ' ' });
                        dr1 = dtHolidayTable.NewRow();
                        dr1["FestivalName"] = dtHolidayEvents.Rows[i]["EventText"].ToString();
                        dr1["FestivalNameH"] = dtHolidayEvents.Rows[i]["EventTextH"].ToString();
                        dr1["Day"] = Convert.ToInt32(sArr[0]);
                        dr1["Month"] = getMonth(sArr[1]);
                        dr1["Year"] = iYear;
                        dtHolidayTable.Rows.Add(dr1);
                    }
                }
            }
        }
        /// <summary>
        /// Builds day 1 of the shown month and steps it back one year, which keeps the month. Sets
        /// the month under m_bInControlChange and the year under IsTimeCorrection so neither
        /// triggers a redraw, then calls the month handler once.
        /// </summary>
        private void btnPrvYr_Click(Object c, RoutedEventArgs e)
        {
            int iMonth1 = Convert.ToInt32(cmbMonth.SelectedIndex + 1);
            int year = Convert.ToInt32(cmbYear.SelectedItem.ToString());
            DateTime time;
            time = new DateTime(year, iMonth1, 1);
            time = time.AddYears(-1);
            m_bInControlChange = true;
            cmbMonth.SelectedIndex = time.Month - 1;
            m_bInControlChange = false;
            IsTimeCorrection = true;
            cmbYear.SelectedItem = time.Year;
            IsTimeCorrection = false;
            cmbMonth_SelectedIndexChanged(null, null);
        }
        private void btnPrevMonth_Click(Object c, RoutedEventArgs e)
        {
            int iMonth1 = Convert.ToInt32(cmbMonth.SelectedIndex + 1);
            int year = Convert.ToInt32(cmbYear.SelectedItem.ToString());
            DateTime time;
            time = new DateTime(year, iMonth1, 1);

            // Stepping back from January rolls the year: January of year Y becomes December of Y -
            // 1. Both combos change before the single redraw.
            time = time.AddMonths(-1);
            m_bInControlChange = true;
            cmbMonth.SelectedIndex = time.Month - 1;
            m_bInControlChange = false;

            IsTimeCorrection = true;
            cmbYear.SelectedItem = time.Year;
            IsTimeCorrection = false;
            cmbMonth_SelectedIndexChanged(null, null);
        }
        private void btnNextMonth_Click(Object c, RoutedEventArgs e)
        {
            int iMonth1 = Convert.ToInt32(cmbMonth.SelectedIndex + 1);
            int year = Convert.ToInt32(cmbYear.SelectedItem.ToString());
            DateTime time;
            time = new DateTime(year, iMonth1, 1);

            // December of year Y becomes January of Y + 1. Both combos change under their guards
            // before the one handler call.
            time = time.AddMonths(1);
            m_bInControlChange = true;
            cmbMonth.SelectedIndex = time.Month - 1;
            m_bInControlChange = false;
            IsTimeCorrection = true;
            cmbYear.SelectedItem = time.Year;
            IsTimeCorrection = false;
            cmbMonth_SelectedIndexChanged(null, null);
        }
        private void btnNextYr_Click(Object c, RoutedEventArgs e)
        {
            int iMonth1 = Convert.ToInt32(cmbMonth.SelectedIndex + 1);
            int year = Convert.ToInt32(cmbYear.SelectedItem.ToString());
            DateTime time;
            time = new DateTime(year, iMonth1, 1);
            // Same pattern as the previous-year button in the other direction; the month stays the
            // same.
            time = time.AddYears(1);
            m_bInControlChange = true;
            cmbMonth.SelectedIndex = time.Month - 1;
            m_bInControlChange = false;
            IsTimeCorrection = true;
            cmbYear.SelectedItem = time.Year;
            IsTimeCorrection = false;
            cmbMonth_SelectedIndexChanged(null, null);
        }
    }
}

/*
 * Drives the place-of-birth state and city pickers and the ghati time converter of the
 * birth-details form. The state picker loads its list on first focus and, when a state is chosen,
 * fills zone, time-correction and city data into ActiveSet. The ghati panel copies date and time
 * of birth from ActiveSet and computes ghati from the clock time, or the reverse, using sunrise
 * from the astronomy helper. It shows both forms in the entry boxes. The shared fields editField,
 * am_pm, isAutoUpdate and m_fromSetControlScreen decide which field the reset button clears and
 * which way each conversion runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for BirthDetails.xaml
    /// </summary>
    public sealed partial class BirthDetails : UserControl
    {
        #region ---------Code For Place of Birth-----------
        #region City Search

        /// <summary>
        /// Rebuilds cityTable from the parallel lists CityData.GlobalCityName and
        /// CityData.GlobalCityData, using the list position as Id. The result is bound to
        /// StateCombo, which selects by that Id.
        /// </summary>
        void FillCityTable()
        {
            // A new table is made on every call, so rows from an earlier fill never remain.
            cityTable = new DataTable();
            DataColumnCollection Cols = cityTable.Columns;
            DataColumn[] dcH = {
            new DataColumn("Name", typeof(string)),
            new DataColumn("Id", typeof(Int32)),
            new DataColumn("District", typeof(string)),
            new DataColumn("State", typeof(string)),
            new DataColumn("Latitude", typeof(string)),
            new DataColumn("Longitude", typeof(string))
        };
            Cols.AddRange(dcH);
            // Each data string must hold at least four '#'-separated segments, in the order state,
            // district, latitude, longitude. A shorter string throws IndexOutOfRangeException
            // here. Latitude and longitude stay as text in the table.
            for (int i = 0; i < CityData.GlobalCityName.Count; ++i)
            {
                DataRow dh = cityTable.NewRow();
                dh["Id"] = i;
                dh["Name"] = CityData.GlobalCityName[i];
                string str = CityData.GlobalCityData[i].ToString();
                string[] s = str.Split('#');
                dh["State"] = s[0];
                dh["District"] = s[1];
                dh["Latitude"] = s[2];
                dh["Longitude"] = s[3];
                cityTable.Rows.Add(dh);
            }
            // ItemsSource is cleared first so the combo drops its old view before it binds the new
            // one.
            StateCombo.ItemsSource = null;
            StateCombo.SelectedValuePath = "Id";
            StateCombo.ItemsSource = cityTable.DefaultView;
        }

        /// <summary>
        /// Reacts to a choice in CityBox. Index 0 clears the state fields and loads cities for the
        /// whole country. Any other index loads that state's zone and time correction, then its
        /// cities.
        /// </summary>
        private void cmbState_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // cmbState_GotFocus raises isDirty while it repopulates CityBox, so selection changes
            // raised by that refill are ignored here.
            if (isDirty == true)
            {
                return;
            }
            try
            {
                // Index 0 of CityBox is handled as the no-state entry.
                if (CityBox.SelectedIndex == 0)/* Dusra Country*/
                {
                    LongitudeBox.Text = "";
                    ZoneBox.Text = "";
                    ActiveSet.State = "";
                    ActiveSet.StateCode = "";
                    ActiveSet.District = "";
                    // For the codes "Ind." and "USA", cities are loaded by the first letter of the
                    // typed city name. An empty CityTextBox makes Substring throw, and the catch
                    // below reports it.
                    if (ActiveSet.CountryCode == "Ind." || ActiveSet.CountryCode == "USA")
                    {
                        FillIndiaUSACity(CityTextBox.Text.Substring(0, 1).ToLower());
                        // isCityLoading stays raised while the table is rebuilt and the typed city
                        // is reselected, and is lowered afterwards.
                        isCityLoading = true;
                        FillCityTable();
                        SelectCityByName(CityTextBox.Text);
                        isCityLoading = false;
                    }
                    else
                    {
                        FillCityOnCountryCode();
                        DisplayCityDetails();
                    }
                }
                else
                {
                    // LongitudeBox holds the selected state name, and cmbState_GotFocus later
                    // reselects from that text.
                    LongitudeBox.Text = CityBox.SelectedItem.ToString();
                    ActiveSet.State = LongitudeBox.Text;
                    ActiveSet.StateCode = StateLookup.GetStateCode(CityBox.SelectedIndex);
                    BirthState = ActiveSet.StateCode;
                    // The state data string is '#'-separated. Segment 0 is parsed as the zone and
                    // segment 1 is stored as StateTimeCorr.
                    string data = StateLookup.GetStateData(CityBox.SelectedIndex);
                    ActiveSet.Zone.StrToLatLongType(StateLookup.GetStateData(CityBox.SelectedIndex).Split('#')[0]);
                    txtStateZone.Text = ActiveSet.Zone.LatLongToStrShort();
                    GlobalState.ZoneDirection = DallaRa.GlobalFunction.DirectionLbl(ActiveSet.Zone.Direction);
                    // The localized direction labels are indexed by the zone's direction value, so
                    // the resource must have an entry for every value DirectionLbl can return.
                    DirectionLabelBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[(int)GlobalState.ZoneDirection];
                    ActiveSet.StateTimeCorr = data.Split('#')[1];
                    FillCityOnState();
                }
                // The time-correction check runs after both branches have updated ActiveSet, and
                // only then is the local city copied to the Varsh city, so the copy carries the
                // new values.
                CheckTimeCorrection();
                ActiveSet.CopyLocalCityToVarshCity();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message + " cmbState_SelectedIndexChanged()");
            }
        }

        /// <summary>
        /// Fills CityBox with state names on first focus, and only while the box is empty. A
        /// country not listed in StateLookup.CountryCode leaves the box with no items.
        /// </summary>
        private void cmbState_GotFocus(object sender, RoutedEventArgs e)
        {
            if (CityBox.Items.Count == 0)
            {
                if (StateLookup.CountryCode.Contains(ActiveSet.CountryCode))
                {
                    StateLookup.InitializeStateArray(ActiveSet.CountryCode, 15026574);
                    // isDirty stays raised during the refill so cmbState_SelectionChanged ignores
                    // the selections it causes, including the reselection of the saved state name.
                    isDirty = true;
                    CityBox.ItemsSource = null;
                    CityBox.ItemsSource = StateLookup.GetStateName();
                    if (LongitudeBox.Text != "")
                    {
                        CityBox.SelectedItem = LongitudeBox.Text;
                    }
                    isDirty = false;
                }
                else
                {
                    isDirty = true;
                    CityBox.ItemsSource = null;
                    isDirty = false;
                }
            }
        }
        #endregion

        #region select Date From Calender
        /// <summary>
        /// Stores YearBox's text in countryText and shows only the month view before the calendar
        /// is loaded.
        /// </summary>
        private void btnCalendar_Click(object sender, RoutedEventArgs e)
        {

            countryText = YearBox.Text;
            this.MonthBorder.Visibility = Visibility.Visible;
            this.AlternateViewbox.Visibility = Visibility.Collapsed;
            this.CalendarPanel.Visibility = Visibility.Collapsed;
            this.DatePanel.Visibility = Visibility.Collapsed;
            this.ChartPanel.Visibility = Visibility.Collapsed;
            LoadCalendar();
        }

        //------------------ Date ---------------

        private void combMonth_GotFocus(object sender, RoutedEventArgs e)
        {
            // Each GotFocus handler in this group records in calendarStep which calendar field was
            // entered last: 1 date, 2 month, 4 samvat, 5 saka, 7 mah, 8 tithi, 10 paksha, 11
            // kaliyuga.
            calendarStep = 2;
        }

        private void txtDay_GotFocus(object sender, RoutedEventArgs e)
        {
            // Entering the day box locks WeekdayTextBox against typing.
            this.WeekdayTextBox.IsReadOnly = true;
        }
        #endregion

        #region Code For NavSamvat
        private void txtSamvat_GotFocus(object sender, RoutedEventArgs e)
        {
            // Entering samvat also locks SakaTextBox.
            calendarStep = 4;
            this.SakaTextBox.IsReadOnly = true;
        }
        private void txtKaliyuga_GotFocus(object sender, RoutedEventArgs e)
        {
            // Entering kaliyuga also locks VikramTextBox.
            calendarStep = 11;
            this.VikramTextBox.IsReadOnly = true;
        }

        private void txtSaka_GotFocus(object sender, RoutedEventArgs e)
        {
            // Entering saka also locks KaliTextBox.
            calendarStep = 5;
            this.KaliTextBox.IsReadOnly = true;
        }

        private void combMah_GotFocus(object sender, RoutedEventArgs e)
        {
            calendarStep = 7;
        }

        private void combTithi_GotFocus(object sender, RoutedEventArgs e)
        {
            calendarStep = 8;
        }

        private void cmbDate_GotFocus(object sender, RoutedEventArgs e)
        {
            calendarStep = 1;
            // Clears the cached date table as well, so it is built again for the next date lookup.
            m_DateTable = null;
        }

        private void combPaksha_GotFocus(object sender, RoutedEventArgs e)
        {
            calendarStep = 10;
        }
        #endregion
        #endregion

        #region code for IIT
        /// <summary>
        /// Shows the ghati panel and hides the other views. SetActiveVarsFromControls runs before
        /// Ghati_Load so ActiveSet reflects what is typed on the form.
        /// </summary>
        private void btTime_Click(object sender, RoutedEventArgs e)
        {
            this.CalendarPanel.Visibility = Visibility.Visible;
            this.AlternateViewbox.Visibility = Visibility.Collapsed;
            this.MonthBorder.Visibility = Visibility.Collapsed;
            this.DatePanel.Visibility = Visibility.Collapsed;
            this.ChartPanel.Visibility = Visibility.Collapsed;
            SetActiveVarsFromControls();
            Ghati_Load();
        }
        /// <summary>
        /// Loads the ghati panel from ActiveSet. It computes ghati from the clock time of birth,
        /// fills every box, and leaves editField at 1 so the reset button targets ghati hours
        /// first.
        /// </summary>
        private void Ghati_Load()
        {
            try
            {
                m_DOBT = ActiveSet.DOB;
                m_TOBTA = ActiveSet.TOB;
                displayTime = ActiveSet.TOB;
                DateTime dt;
                // A year of zero or less is handled as no date entered, and today's date is used
                // instead.
                if (m_DOBT.Year <= 0)
                {
                    dt = DateTime.Now;
                }
                else
                {
                    dt = new DateTime(m_DOBT.Year, m_DOBT.Month, m_DOBT.Day);
                }
                LatLongType orgLat = ActiveSet.Latitude;
                LatLongType orgLon = ActiveSet.Longitude;
                LatLongType orgZone = ActiveSet.Zone;
                SetGhatiControlsAsPerLanguage();
                // ConvertTime does nothing unless isAutoUpdate is set, so this must be raised
                // before the conversion below.
                isAutoUpdate = true;
                ActiveSet.dLatitude = orgLat.StrDeg();
                ActiveSet.dLongitude = orgLon.StrDeg();
                ActiveSet.dZone = orgZone.StrDeg();
                ActiveSet.dTCor = latitudeDegrees = ActiveSet.TCor;
                // TotCor is the time correction minus the zone-to-longitude gap in hours, at 15
                // degrees per hour. For example, with TCor 0, dZone 82.5 and dLongitude 77.0: 0 -
                // 5.5 / 15 = -0.3667.
                ActiveSet.TotCor = latitudeDegrees - (ActiveSet.dZone - ActiveSet.dLongitude) / 15;
                // callDatePicker stays raised only while BirthCalendar's dates are set from code,
                // and is lowered afterwards.
                callDatePicker = true;
                BirthCalendar.DisplayDate = dt;
                BirthCalendar.SelectedDate = dt;
                callDatePicker = false;
                // Clock to ghati first, then all boxes are filled (mode 0), so the boxes show the
                // freshly converted ghati.
                ConvertTime(true);
                SetGhatiControlsFromVar(0);
                editField = 1;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message + "Ghati_Loda()");
            }
        }
        /// <summary>
        /// Public entry that repeats Ghati_Load's steps without changing which panels are visible.
        /// </summary>
        public void CallGhatiInit()
        {
            try
            {
                m_DOBT = ActiveSet.DOB;
                m_TOBTA = ActiveSet.TOB;
                displayTime = ActiveSet.TOB;
                DateTime dt;
                if (m_DOBT.Year <= 0)
                {
                    dt = DateTime.Now;
                }
                else
                {
                    dt = new DateTime(m_DOBT.Year, m_DOBT.Month, m_DOBT.Day);
                }
                LatLongType orgLat = ActiveSet.Latitude;
                LatLongType orgLon = ActiveSet.Longitude;
                LatLongType orgZone = ActiveSet.Zone;
                SetGhatiControlsAsPerLanguage();
                isAutoUpdate = true;
                ActiveSet.dLatitude = orgLat.StrDeg();
                ActiveSet.dLongitude = orgLon.StrDeg();
                ActiveSet.dZone = orgZone.StrDeg();
                ActiveSet.dTCor = latitudeDegrees = ActiveSet.TCor;
                ActiveSet.TotCor = latitudeDegrees - (ActiveSet.dZone - ActiveSet.dLongitude) / 15;
                callDatePicker = true;
                BirthCalendar.DisplayDate = dt;
                BirthCalendar.SelectedDate = dt;
                callDatePicker = false;
                ConvertTime(true);
                SetGhatiControlsFromVar(0);
                // editField 7 matches no case in btnValue_Click, so a later reset there clears no
                // field and only recomputes ghati from the clock time.
                editField = 7;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message + "Ghati_Loda()");
            }
        }


        /// <summary>
        /// Applies theme colors to the ghati panel. The background uses color 01, labels 05, entry
        /// boxes 10 on 09, and buttons 15 on 14. A fresh brush is made for every property.
        /// </summary>
        private void SetGhatiColor()
        {
            try
            {
                brdGhati.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
                calWeekLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

                lblHourStr.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                lblGhtStr.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                calDayLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                calHintLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                calHeaderLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                calFooterLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                calNoteLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                calTimeLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

                GhatiHoursBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                HoursBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                txtMMin.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                GhatiMinutesBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                txtMSec.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                GhatiSecondsBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                GhatiHoursBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
                HoursBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
                txtMMin.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
                GhatiMinutesBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
                txtMSec.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
                GhatiSecondsBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);

                calResetButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                calZoneButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                EnteredMeridiemButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                calTimeButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

                calResetButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
                calZoneButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
                EnteredMeridiemButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
                calTimeButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

                zoomInButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                zoomInButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

                zoomOutButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                zoomOutButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

                zoomResetButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                zoomResetButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

                panLeftButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                panLeftButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

                rotateLeftButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                rotateLeftButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

                panRightButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                panRightButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

                panDownButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                panDownButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

                panUpButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                panUpButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

                saveChartButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                saveChartButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

                deleteChartButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                deleteChartButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

                loadChartButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                loadChartButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

                renameChartButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
                renameChartButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

                chartLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                zoomSlider.BorderBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message + " SetGhatiColor()");
            }
        }
        
        /// <summary>
        /// Adds a zone offset of dZone / 360 of a day to a day-fraction value, keeps only the
        /// fractional part and scales it to hours. Example: hrs 0.25 with dZone 90 gives 0.25 +
        /// 0.25 + 1e-6 = 0.500001, which is about 12.00002 hours.
        /// </summary>
        private double TimeStr1(double hrs)
        {
            // The 1e-6 nudge lifts values that fall just under a whole number by rounding error,
            // so Floor does not lose a whole unit.
            double i = hrs + ActiveSet.dZone / 360 + 1e-6;
            return ((i - Math.Floor(i)) * 24);
        }
        private void SetGhatiControlsAsPerLanguage()
        {
            try
            {
                // The resource string must expand to at least nine segments. Segment 4 is used for
                // both the hint and the header label, and a shorter list throws, which the catch
                // reports.
                string[] s = GlobalState.ExpandTemplateSegments(resourceManager.GetString("GhatiStrings"), ref resourceManager);
                calWeekLabel.Content = s[0];
                lblHourStr.Content = s[1];
                lblGhtStr.Content = s[2];
                calDayLabel.Content = s[3];
                calHintLabel.Content = s[4];
                calHeaderLabel.Content = s[4];
                calFooterLabel.Content = s[5];
                calNoteLabel.Content = s[6];
                calZoneButton.Content = s[7];
                calResetButton.Content = s[8];
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message + "SetGhatiControlsAsPerLanguage()");
            }
        }

        /// <summary>
        /// Converts between clock time and ghati. With true, m_TOBTA gives GhatiTime. With false,
        /// GhatiTime gives m_TOBTA. Nothing changes unless isAutoUpdate is set.
        /// </summary>
        private void ConvertTime(bool isIIT)
        {
            try
            {
                // ActiveSet is published to the static GlobalFunction.ActiveSet for the astronomy
                // calls below and cleared again at the end.
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = ActiveSet;
                if (isAutoUpdate == true)
                {
                    if (isIIT == true)     //IIT
                    {
                        // Clock time is converted unless the hour is 24 with nonzero minutes or
                        // seconds. In that case GhatiTime keeps its old value.
                        if (m_TOBTA.Hour != 24 || (m_TOBTA.Minute <= 0 && m_TOBTA.Second <= 0))
                        {
                            DallaRa.GlobalFunction.Lmt1 = 10964;
                            TmType tmOb;
                            tmOb.Hour = 12;
                            tmOb.Minute = tmOb.Second = 0;
                            tmOb.Extra = 0;
                            // Sunrise is taken for the birth date evaluated at 12:00:00.
                            double d = astronomy.Days(m_DOBT, tmOb);
                            double v = astronomy.SunRise(d);
                            // Ghati counts from sunrise at 2.5 ghati per hour. Example: birth 10.0
                            // h, sunrise 6.0 h gives (10 - 6) * 2.5 = 10 ghati. A birth before
                            // sunrise gives a negative value, which is wrapped by 60: birth 5.0 h
                            // gives -2.5 + 60 = 57.5.
                            double tot = (m_TOBTA.StrToDec() - this.TimeStr1(v)) * 2.5 + 1e-5;
                            if (tot < 0)
                            {
                                tot = tot + 60;
                            }
                            string tim;
                            locationStore.FormatHourMinuteSecondFloor(tot, out tim);
                            GhatiTime.StrToTmType(tim);
                        }
                    }
                    else
                    {
                        TmType tempTm = new TmType();
                        tempTm.Hour = tempTm.Minute = tempTm.Second = 0;
                        // Here the day count is taken at midnight and half a day is added before
                        // sunrise is computed.
                        double p1 = astronomy.Days(m_DOBT, tempTm) + 0.5;
                        double v = astronomy.SunRise(p1);
                        // This is the inverse of the clock-to-ghati step: hours = ghati / 2.5 +
                        // sunrise. Example: 10 ghati with sunrise 6.0 h gives 4 + 6 = 10.0 h. A
                        // sum of 24 or more wraps back by 24.
                        double p = GhatiTime.StrToDec() / 2.5 + this.TimeStr1(v);
                        if (p >= 24)
                        {
                            p = p - 24;
                        }
                        string tim;
                        locationStore.FormatHourMinuteSecondFloor(p, out tim);
                        m_TOBTA.StrToTmType(tim);
                    }
                }
                DallaRa.GlobalFunction.ActiveSet = null;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message + "ConvertTime()");
            }
        }

        /// <summary>
        /// Writes the converted values to the boxes. m_Check 0 fills both sets, 1 fills only the
        /// ghati boxes and 2 fills only the clock boxes. It then refreshes the sunrise label.
        /// </summary>
        private void SetGhatiControlsFromVar(short m_Check)
        {
            try
            {
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = ActiveSet;
                // Any new writes to the boxes belong between raising this flag and lowering it
                // below.
                m_fromSetControlScreen = true;
                if (m_Check == 0 || m_Check == 2)
                {

                    // The hour box shows the 24-hour value in either case. Only the meridiem label
                    // and am_pm change, PM from hour 12 upward.
                    if (m_TOBTA.Hour > 11)
                    {
                        HoursBox.Text = (m_TOBTA.Hour).ToString();
                        EnteredMeridiemButton.Content = meridiemLabels[2];
                        am_pm = 1;
                    }
                    else
                    {
                        HoursBox.Text = (m_TOBTA.Hour).ToString();
                        EnteredMeridiemButton.Content = meridiemLabels[1];
                        am_pm = 0;
                    }
                    txtMMin.Text = (m_TOBTA.Minute).ToString();
                    txtMSec.Text = (m_TOBTA.Second).ToString();

                }
                if (m_Check == 0 || m_Check == 1)
                {
                    GhatiHoursBox.Text = (GhatiTime.Hour).ToString();
                    GhatiMinutesBox.Text = (GhatiTime.Minute).ToString();
                    GhatiSecondsBox.Text = (GhatiTime.Second).ToString();
                }
                m_fromSetControlScreen = false;

                // Sunrise is computed as in ConvertTime's clock-to-ghati step: birth date at
                // 12:00:00, with Lmt1 set first.
                DallaRa.TmType tm;
                tm.Hour = 12;
                tm.Minute = tm.Second = 0;
                tm.Extra = 0;
                DallaRa.GlobalFunction.Lmt1 = 10964;
                double dt = astronomy.Days(m_DOBT, tm);
                double tot = astronomy.SunRise(dt);
                // The label joins resource segment 2, savedFileName and the sunrise time string,
                // with every ':' in that time replaced by savedFileName.
                calTimeLabel.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("lSeasons"), ref resourceManager)[2] + savedFileName + displayTime.TimeStrFull(tot).Replace(":", savedFileName);
                DallaRa.GlobalFunction.ActiveSet = null;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message + "SetGhatiControlsFromVar()");
            }
        }

        /// <summary>
        /// Each focus handler in this group records the entered field in editField for
        /// btnValue_Click: 1 ghati hours, 2 pal, 3 vipal, 5 clock minutes, 6 clock seconds.
        /// </summary>
        private void gtxtSec_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                editField = 6;
                return;
            }
            catch (Exception err3)
            {
                MessageBox.Show(err3.Message + "txtSec_GotFocus()");
            }
        }

        private void gtxtMin_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                editField = 5;
                return;
            }
            catch (Exception err2)
            {
                MessageBox.Show(err2.Message + "txtMin_GotFocus()");
            }
        }

        private void txtGhati_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                editField = 1;
                return;
            }
            catch (Exception err1)
            {
                MessageBox.Show(err1.Message + "txtGhati_GotFocus()");
            }
        }

        private void txtPal_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                editField = 2;
                return;
            }
            catch (Exception err2)
            {
                MessageBox.Show(err2.Message + "txtPal_GotFocus()");
            }
        }

        private void txtVipal_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                editField = 3;
                return;
            }
            catch (Exception err3)
            {
                MessageBox.Show(err3.Message + "txtVipal_GotFocus()");
            }
        }

        /// <summary>
        /// Toggles AM and PM by adding or subtracting 12 on the hour box. For example, 9 becomes 21
        /// and 21 becomes 9. Then ghati is recomputed from the new clock time.
        /// </summary>
        private void btnAPM_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                m_fromSetControlScreen = true;
                if (am_pm == 0) //Make it PM
                {
                    am_pm = 1;
                    EnteredMeridiemButton.Content = meridiemLabels[2];
                    // Convert.ToInt32 throws on non-numeric box text, and the catch reports it
                    // before any state is changed.
                    ellipseCount = Convert.ToInt32(HoursBox.Text) + 12;
                    HoursBox.Text = ellipseCount.ToString();
                    m_TOBTA.Hour = ellipseCount;
                }
                else
                {
                    am_pm = 0;
                    EnteredMeridiemButton.Content = meridiemLabels[1];
                    ellipseCount = Convert.ToInt32(HoursBox.Text) - 12;
                    HoursBox.Text = ellipseCount.ToString();
                    m_TOBTA.Hour = ellipseCount;
                }
                m_fromSetControlScreen = false;
                // The clock changed, so the conversion runs clock to ghati and only the ghati
                // boxes are refreshed (mode 1), leaving the hour just typed in place.
                ConvertTime(true);
                SetGhatiControlsFromVar(1);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message + " btnAPM_Click()");
            }
        }

        /// <summary>
        /// Clears the field named by editField to zero and focuses its box, then recomputes the
        /// other representation.
        /// </summary>
        private void btnValue_Click(object sender, RoutedEventArgs e)
        {
            short m_State = 0;
            try
            {
                m_fromSetControlScreen = true;
                m_State = editField;
                switch (m_State)
                {
                    case 1:
                        GhatiTime.Hour = 0;
                        GhatiHoursBox.Text = GhatiTime.Hour.ToString();
                        GhatiHoursBox.Focus();
                        break;
                    case 2:
                        GhatiTime.Minute = 0;
                        GhatiMinutesBox.Text = GhatiTime.Minute.ToString();
                        GhatiMinutesBox.Focus();
                        break;
                    case 3:
                        GhatiTime.Second = 0;
                        GhatiSecondsBox.Text = GhatiTime.Second.ToString();
                        GhatiSecondsBox.Focus();
                        break;
                    case 4:
                        m_TOBTA.Hour = 0;
                        HoursBox.Text = m_TOBTA.Hour.ToString();
                        HoursBox.Focus();
                        break;
                    case 5:
                        m_TOBTA.Minute = 0;
                        txtMMin.Text = m_TOBTA.Minute.ToString();
                        txtMMin.Focus();
                        break;
                    case 6:
                        m_TOBTA.Second = 0;
                        txtMSec.Text = m_TOBTA.Second.ToString();
                        txtMSec.Focus();
                        break;
                }
                m_fromSetControlScreen = false;
                // Fields 1 to 3 are ghati parts, so the clock is recomputed from ghati and only
                // the clock boxes refresh (mode 2). Any other value, including 0 or 7, where no
                // field was cleared, recomputes ghati from the clock and refreshes only the ghati
                // boxes.
                if (editField < 4)
                {
                    ConvertTime(false);
                    SetGhatiControlsFromVar(2);
                }
                else
                {
                    ConvertTime(true);
                    SetGhatiControlsFromVar(1);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message + "txtValue_GotFocus()");
            }
        }
        #endregion
    }

}

/*
 * Converts between regional solar, national and Gregorian calendar dates, and handles the calendar
 * dialog of the birth details control, plus startup, new-record defaults and saving of chart sets.
 * The combo, text and button handlers write into shared fields such as currentDate, calendarType,
 * adjustStep and calendarStep, then call GregorianToIndian, CalendarSetGregorian, ValuesUpDown or
 * CalendarComputeAndSetIndian to recompute and redisplay. Boolean fields such as
 * calendarTypeReady, isSouthern, isDstEnabled, isWestern and IsYearWatching are cleared while code
 * fills a control, so the matching handler returns early instead of reacting to its own update.
 * OnInitialUpdate must run before NewRecord, because NewRecord decodes and copies
 * GlobalState.DefaultPhoto and uses CityData, which OnInitialUpdate creates.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Resources;
using System.Linq;
using System.Data;
using System.Drawing;

using DallaRa;
using CityDB;
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for BirthDetails.xaml
    /// </summary>
    public sealed partial class BirthDetails : UserControl
    {
        /// <summary>
        /// Finds the Gregorian date on which a solar month begins and returns that date moved
        /// forward by activeday - 1. It starts from a day-number guess, refines it until the Sun's
        /// longitude matches the month's target, then snaps the result to the day start for the
        /// current calendarType. If anything throws, the error is shown and the unchanged copy of
        /// currentDate is returned.
        /// </summary>
        DtType CalendarSolarToGregorian(int activeday, int activemonth, int activeyear)
        {
            DtType activedate;
            // Starting value, and also the value returned when an exception is caught.
            activedate = currentDate;
            try
            {
                double sun, LonSub;

                short tt;

                // Makes the active set available to GlobalFunction; btnOk_Click and
                // btnCancel_Click clear it again.
                if (GlobalFunction.ActiveSet == null)
                {
                    GlobalFunction.ActiveSet = ActiveSet;
                }
                // Calendar types 3 and 4 count their months one place later, so the month is
                // shifted before the target longitude is worked out.
                if (calendarType == 3 || calendarType == 4)
                {
                    activemonth = activemonth + 1;
                }
                // First guess in days. The year offset is scaled by a sidereal year of 365.2564
                // days, and each month adds 30.5 days. For month 2 the remainder is 0, so the
                // guess is (year - 2057) * 365.2564 + 104. For month 3 the guess grows by 30.5
                // days.
                sun = (activeyear - 2057) * 365.2564 + 104 + 30.5 * CalculationHelpers.FloorRemainderFloat(activemonth - 2, 12f);
                // Target solar longitude, at 30 degrees per month. Month 2 aims at 0 degrees and
                // month 3 at 30 degrees. The ascendantDegree field is reused here as scratch
                // storage, and its value is overwritten again below.
                ascendantDegree = CalculationHelpers.FloorRemainderFloat(activemonth - 2, 12f) * 30f;

                sunLongitude = astronomy.CalcDegree(1, sun);
                LonSub = sunLongitude - ascendantDegree;
                // Up to ten refinement passes. Each pass moves the day number by the remaining
                // angle times 365.2564/360, which is about 1.0146 days per degree.
                tt = 1;
                while (tt <= 10)
                {
                    sun = sun - LonSub * 365.2564 / 360;
                    sunLongitude = astronomy.CalcDegree(1, sun);
                    LonSub = sunLongitude - ascendantDegree;
                    // Keeps the error between -180 and 180 degrees, so a target near 0 is
                    // approached through the short way round rather than through a full turn.
                    if (LonSub > 180)
                    {
                        LonSub = LonSub - 360;
                    }
                    else if (LonSub < -180)
                    {
                        LonSub = LonSub + 360;
                    }
                    // Once the error is below 0.0001 degrees, tt becomes 99, and the increment
                    // below takes it past 10, which ends the loop early.
                    if (Math.Abs(LonSub) < 0.0001)
                    {
                        tt = 99;
                    }
                    tt = (short)(tt + 1);
                }
                // Picks the civil day that counts as the month's first day. Type 2 uses the day
                // after the midnight of the ingress. Type 5 uses that midnight itself. Any type
                // not listed uses the sunrise of the ingress day.
                if (calendarType == 2)
                {
                    sun = MidNight(sun) + 1;
                }
                else if (calendarType == 3)
                {
                    // Type 3 starts the day at sunset. If that sunset comes after the ingress it
                    // is used directly; otherwise the day number one later is used.
                    ascendantDegree = astronomy.SunSet(sun);
                    if (ascendantDegree > sun)
                    {
                        sun = ascendantDegree;
                    }
                    else
                    {
                        sun = ascendantDegree + 1;
                    }
                }
                else if (calendarType == 4)
                {
                    ascendantDegree = astronomy.SunRise(sun);
                    // Type 4 starts the day at sunrise, but allows 0.3 day of slack, so an ingress
                    // up to 0.3 day after sunrise still counts for that sunrise.
                    if (ascendantDegree + 0.3 > sun)
                    {
                        sun = ascendantDegree;
                    }
                    else
                    {
                        sun = ascendantDegree + 1;
                    }
                }
                else if (calendarType == 5)
                {
                    sun = MidNight(sun);
                }
                else
                {
                    sun = astronomy.SunRise(sun);
                }
                // Day 1 adds nothing to the month start, and day 15 adds 14 days.
                double bg = sun + activeday - 1;
                activedate.NumToDateType(bg);
            }
            catch (Exception bc)
            {
                MessageBox.Show(bc.Message + "CalendarSolarToGregorian()");
            }
            return activedate;
        }

        /// <summary>
        /// Refills the labels and combo boxes of the calendar dialog in the current language. It
        /// takes the first segment of each expanded resource string as a label's text.
        /// </summary>
        private void SetCalendarControlsAsPerLanguage()
        {
            string[] st = null;
            string calendarTypeText;
            string[] calendarTypeNames;
            try
            {
                GregorianLabel.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Gragorian"), ref resourceManager)[0];
                DayLabel.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Day1"), ref resourceManager)[0];
                HinduMonthLabel.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Samvat"), ref resourceManager)[0];
                PakshaLabel.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Paksha"), ref resourceManager)[0];
                DateLabel2.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Date"), ref resourceManager)[0];
                HinduYearLabel.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Kaliyuga"), ref resourceManager)[0];
                KaliLabel.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Mah"), ref resourceManager)[0];
                OkButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("OK"), ref resourceManager)[0];
                CancelButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Cancel"), ref resourceManager)[0];
                CalcLabel.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Calc"), ref resourceManager)[0];
                CalcTitleLabel.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Calc"), ref resourceManager)[0];
                calendarTypeText = resourceManager.GetString("AstroCalendarTypeNm");
                // The resource string expands into one entry per calendar type, and the list is
                // indexed by calendarType.
                calendarTypeNames = GlobalState.ExpandTemplateSegments(calendarTypeText, ref resourceManager);
                st = calendarTypeNames;
                // Kept false while the combo is filled, so CalcUserCmbo_SelectionChanged ignores
                // the selection changes this causes.
                calendarTypeReady = false;
                CalendarTypeCombo.Items.Clear();
                foreach (string s in st)
                {
                    CalendarTypeCombo.Items.Add(s);
                }
                // Shows the current type. If calendarType is past the end of the list, this throws
                // and the catch below reports it.
                CalendarTypeCombo.Text = st[calendarType];
                calendarTypeReady = true;

                IsUpdatingMonth = false;
                st = dateOptionNames;
                DateOptionsCombo.Items.Clear();
                foreach (string s in st)
                {
                    DateOptionsCombo.Items.Add(s);
                }
                IsUpdatingMonth = true;

                // Kept false so combMah_SelectionChanged ignores changes while the month list is
                // being rebuilt.
                isDstEnabled = false;
                st = lunarMonthNames;
                HinduMonthComboBox.Items.Clear();
                foreach (string s in st)
                {
                    HinduMonthComboBox.Items.Add(s);
                }
                isDstEnabled = true;

                // Kept false so combPaksha_SelectionChanged ignores changes while PakshaCombo is
                // being rebuilt.
                isWestern = false;
                st = adhikMonthNames;
                PakshaCombo.Items.Clear();
                foreach (string s in st)
                {
                    PakshaCombo.Items.Add(s);
                }
                isWestern = true;
            }
            catch (Exception bc)
            {
                MessageBox.Show(bc.Message + "SetCalendarControlsAsPerLanguage()");
            }
        }

        /// <summary>
        /// Returns the length of month astvar, counted from 1 to 12. Month 1 gets a leap day when
        /// activeyear - 57 is a Gregorian leap year. For example, 2081 gives 2024, which divides by
        /// 4 but not by 100, so month 1 has 31 days. A month outside 1 to 12 hits the catch and
        /// returns 0.
        /// </summary>
        private short DaysOfMah(int astvar, int activeyear)
        {
            short jiu, pp;
            short[] hjk = new short[] { 30, 31, 31, 31, 31, 31, 30, 30, 30, 30, 30, 30 };
            pp = 0;
            try
            {
                jiu = hjk[astvar - 1];
                if (astvar == 1)
                {
                    pp = (short)(activeyear - 57);

                    if (pp % 400 == 0)
                    {
                        jiu = (short)(jiu + 1);
                    }
                    else if (pp % 100 != 0 && pp % 4 == 0)
                    {
                        jiu = (short)(jiu + 1);
                    }
                }
                pp = jiu;
            }
            catch (Exception bc)
            {
                MessageBox.Show(bc.Message + "DaysOfMah()");
            }
            return pp;
        }


        /// <summary>
        /// Maps a national calendar date to a Gregorian date. The Gregorian year is activeyear -
        /// 57, national month 1 falls in March, and each month starts on the day in hjk. Only
        /// activeyear and activemonth are read to place the month; activeday is added as an offset.
        /// </summary>
        DtType NationalToGregorian(ref int activeday, ref int activemonth, ref int activeyear)
        {
            short[] hjk = new short[] { 22, 21, 22, 22, 23, 23, 23, 23, 22, 22, 21, 20 };
            short ll;
            DtType KaliYuga;
            KaliYuga = default(DtType);
            try
            {
                // Month offset. National month 10 maps to 12 (December), and month 11 maps to 13,
                // which wraps to January of the next year.
                ll = 3;
                KaliYuga.Year = activeyear - 57;
                KaliYuga.Month = (short)(ll + (activemonth - 1));
                if (KaliYuga.Month > 12)
                {
                    KaliYuga.Month = (short)(KaliYuga.Month - 12);
                    KaliYuga.Year = (short)(KaliYuga.Year + 1);
                }
                KaliYuga.Day = hjk[activemonth - 1];
                // In a leap year month 1 begins one day earlier, on March 21 instead of March 22.
                if (activemonth == 1 && CalculationHelpers.IsLeapYear(KaliYuga.Year))
                {
                    KaliYuga.Day = (short)(KaliYuga.Day - 1);
                }
                // Worked example: month 1, day 15 of 2081 gives year 2024, a leap year, so the day
                // is 21 + 15 - 1 = 35. March has 31 days, so the date rolls over to April 4.
                KaliYuga.Day = (short)(KaliYuga.Day + activeday - 1);
                if (CalculationHelpers.IsLeapYear(KaliYuga.Year))
                {
                    GlobalState.DaysInMonth[2] = 29;
                }
                // February's length in GlobalState.DaysInMonth is brought up to date for this year
                // before it is looked up below. This matters for month 12, which maps to February
                // of the next year.
                CalculationHelpers.UpdateFebruaryDays(KaliYuga.Year);
                int activemaxdays = Convert.ToInt32(GlobalState.DaysInMonth[KaliYuga.Month]);
                // Carries over into the next month at most once. December carries over to January
                // of the next year.
                if (KaliYuga.Day > activemaxdays)
                {
                    KaliYuga.Day = (short)(KaliYuga.Day - activemaxdays);
                    KaliYuga.Month = (short)(KaliYuga.Month + 1);
                    if (KaliYuga.Month > 12)
                    {
                        KaliYuga.Month = (short)(1);
                        KaliYuga.Year = (short)(KaliYuga.Year + 1);
                    }
                }
            }
            catch (Exception bc)
            {
                MessageBox.Show(bc.Message + "NationalToGregorian()");
            }
            return KaliYuga;
        }

        /// <summary>
        /// Moves the date by as many steps as separate the newly picked number from tithiNumber.
        /// For example, with tithiNumber 3, picking the seventh item gives a step of 4. If the step
        /// is zero, nothing happens.
        /// </summary>
        private void combTithi_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // CalcUserCmbo_SelectionChanged clears this flag while it repopulates
                // AdhikComboBox.
                if (isSouthern == false)
                {
                    return;
                }
                int la = AdhikComboBox.SelectedIndex + 1 - tithiNumber;
                adjustStep = la;
                if (adjustStep == 0)
                {
                    return;
                }
                previousField = calendarStep;
                // For calendar types above 5 the step is applied at calendarStep 10, and the
                // previous calendarStep is put back afterwards.
                if (calendarType > 5)
                {
                    calendarStep = 10;
                }
                ValuesUpDown();
                calendarStep = previousField;
            }
            catch (Exception bc)
            {
                MessageBox.Show(bc.Message + "combTithi_SelectedIndexChanged()");
            }
        }



        private void combMah_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (isDstEnabled == false)
                {
                    return;
                }
                // The combo's index is zero-based, but indianMonth counts from 1.
                indianMonth = HinduMonthComboBox.SelectedIndex + 1;
                CalendarComputeAndSetIndian();
            }
            catch (Exception bc)
            {
                MessageBox.Show(bc.Message + "combMah_SelectedIndexChanged()");
            }
        }
        private void combPaksha_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (isWestern == false)
                {
                    return;
                }
                // Picking the half that is already current does nothing.
                if (leapMonthIndex == PakshaCombo.SelectedIndex + 1)
                {
                    return;
                }
                // Switching halves moves the date by 15 steps. The move is backward from half 1 in
                // type 6 or from half 2 in type 7, and forward in every other case.
                if ((calendarType == 6 && leapMonthIndex == 1) || (calendarType == 7 && leapMonthIndex == 2))
                {
                    adjustStep = -15;
                }
                else
                {
                    adjustStep = 15;
                }
                ValuesUpDown();
            }
            catch (Exception bc)
            {
                MessageBox.Show(bc.Message + "combPaksha_SelectedIndexChanged()");
            }
        }

        private void ctxtYear_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // IsYearWatching is cleared first, so that the Text assignments below do not
                // re-enter this handler.
                if (IsYearWatching)
                {
                    IsYearWatching = false;
                    IsYearChangeHandled = false;
                    // An empty box is reset to defaultYearText, and the date is not recomputed in
                    // that case.
                    if (YearTextBox.Text == "")
                    {
                        YearTextBox.Text = defaultYearText;
                    }
                    else
                    {
                        // Years outside -9999 to 9999 are replaced by the default. Text that is
                        // not a number throws here and is reported by the catch.
                        if (Convert.ToInt32(YearTextBox.Text) > 9999 || Convert.ToInt32(YearTextBox.Text) < (-9999))
                        {
                            YearTextBox.Text = defaultYearText;
                        }
                        int enteredYear = Int32.Parse(YearTextBox.Text);
                        currentDate.Year = enteredYear;
                        if (isBce == true)
                        {
                            // BCE years are stored with a year 0. For example, 1 BCE is stored as
                            // 0 and 100 BCE as -99. btnOk_Click reverses this when it displays the
                            // year.
                            currentDate.Year = 1 - currentDate.Year;
                        }
                        GregorianToIndian();
                        CalendarSetGregorian();
                    }
                }
            }
            catch (Exception bc)
            {
                MessageBox.Show(bc.Message + "ctxtYear_TextChanged()");
            }
        }


        /// <summary>
        /// Switches the calendar type to the selected index, then recomputes and redisplays the
        /// date in that calendar.
        /// </summary>
        private void CalcUserCmbo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int adhikCount;
            try
            {
                if (calendarTypeReady == false)
                {
                    return;
                }
                int selectedCalendarType = this.CalendarTypeCombo.SelectedIndex;
                calendarType = selectedCalendarType;
                // Clearing isSouthern makes combTithi_SelectionChanged ignore the rebuild and the
                // Text assignment below.
                isSouthern = false;
                // Types 6 and up list the numbers 1 to 15 in AdhikComboBox.
                if (calendarType >= 6)
                {
                    adhikCount = 15;
                    AdhikComboBox.Items.Clear();
                    for (int adhikNumber = 1; adhikNumber <= adhikCount; adhikNumber++)
                    {
                        AdhikComboBox.Items.Add(adhikNumber);
                    }
                }
                AdhikComboBox.Text = tithiNumber.ToString();
                isSouthern = true;
                GregorianToIndian();
                CalendarSetGregorian();
                // Types below 6 show NationalMonthLabel on grid row 10 and DayOfWeekLabel on row
                // 11; other types swap the two rows.
                if (calendarType < 6)
                {
                    NationalMonthLabel.SetValue(Grid.RowProperty, 10);
                    DayOfWeekLabel.SetValue(Grid.RowProperty, 11);
                }
                else
                {
                    NationalMonthLabel.SetValue(Grid.RowProperty, 11);
                    DayOfWeekLabel.SetValue(Grid.RowProperty, 10);
                }

            }
            catch (Exception bc)
            {
                MessageBox.Show(bc.Message + "combCalendarType_SelectedIndexChanged()");
            }
        }

        /// <summary>
        /// Copies the date chosen in the calendar dialog into the active set and the birth date
        /// boxes, then closes the dialog panels.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            CalendarTextBox = null;

            GlobalFunction.ActiveSet = null;

            ActiveSet.DOB = currentDate;
            // IsLoadingDetails stays true while the date boxes are written.
            IsLoadingDetails = true;
            dayTextBox.Text = ActiveSet.DOB.Day.ToString("00");
            monthTextBox.Text = ActiveSet.DOB.Month.ToString("00");
            if (isBce == true )
            {
                // Reverses the stored BCE numbering for display, so a stored 0 shows as "0001"
                // with the label from eraLabels[4].
                YearBox.Text =(1- ActiveSet.DOB.Year).ToString("0000");
                ActiveSet.BCFlag = true;
                EraButton.Content = eraLabels[4];
            }
            else
            {
                YearBox.Text = ActiveSet.DOB.Year.ToString("0000");
                ActiveSet.BCFlag = false;
                EraButton.Content = eraLabels[3];
            }
            IsLoadingDetails = false;
            CheckTimeCorrection();
            ChartPanel.Visibility = Visibility.Collapsed;
            LocationViewbox.Visibility = Visibility.Collapsed;
            CalendarPanel.Visibility = Visibility.Collapsed;
            DatePanel.Visibility = Visibility.Collapsed;
            AlternateViewbox.Visibility = Visibility.Visible;


        }

        /// <summary>
        /// Closes the calendar dialog without changing the active set's birth date.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            CalendarTextBox = null;
            GlobalFunction.ActiveSet = null;

            LocationViewbox.Visibility = Visibility.Collapsed;
            CalendarPanel.Visibility = Visibility.Collapsed;
            DatePanel.Visibility = Visibility.Collapsed;
            AlternateViewbox.Visibility = Visibility.Visible;

            ChartPanel.Visibility = Visibility.Collapsed;
        }

        private void cmbDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                int selectedDay;
                if (IsUpdatingDay == false)
                {
                    return;
                }
                // The index is zero-based, so the first item is day 1.
                selectedDay = DateCombo.SelectedIndex + 1;
                currentDate.Day = selectedDay;
                GregorianToIndian();
                CalendarSetGregorian();
                // Later moves from the dialog start again at step field 1.
                calendarStep = 1;
            }
            catch (Exception bc)
            {
                MessageBox.Show(bc.Message + "combDate_selectedIndexChanged()");
            }
        }

        /// <summary>
        /// Moves the date by one step at calendarStep 8, forward when tithiAdhikCode is 1 and
        /// backward otherwise. The handler leaves calendarStep at 8 afterwards.
        /// </summary>
        private void btntithiAdhik_Click(object sender, RoutedEventArgs e)
        {
            if (tithiAdhikCode == 1)
            {
                adjustStep = 1;
            }
            else
            {
                adjustStep = -1;
            }
            calendarStep = 8;
            ValuesUpDown();
        }

        private void btnMahAdhik_Click(object sender, RoutedEventArgs e)
        {
            // A move of 30 steps at calendarStep 10, forward when mahAdhikIndex is 1 or 4 and
            // backward otherwise. The previous calendarStep is restored after the move.
            if (mahAdhikIndex == 1 || mahAdhikIndex == 4)
            {
                adjustStep = 30;
            }
            else
            {
                adjustStep = -30;
            }
            previousField = calendarStep;
            calendarStep = 10;
            ValuesUpDown();
            calendarStep = previousField;
        }


        /// <summary>
        /// Loads the default photo, sets India as the default country, creates the country, city
        /// and state lookups, and passes the database path and password to DBModule. It then fills
        /// the country list and rebuilds the set objects. If the image is missing or any step
        /// throws, the remaining steps are skipped and the error is shown.
        /// </summary>
        public void OnInitialUpdate()
        {
            try
            {
                // The default photo is loaded as JPEG bytes into DefaultPhoto, then copied into both
                // imageBuffer and originalImageBytes so that each starts with its own copy.
                Byte[] Nullbuf = null;
                GlobalState.DefaultPhoto = Nullbuf;
                using (var ms = new MemoryStream())
                {
                    // The image is re-encoded as JPEG, whatever its content was on disk.
                    using (Bitmap defaultImage = new Bitmap(GlobalFunction.SetDBPath + "\\Images\\Common.jpg"))
                    {
                        defaultImage.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                        GlobalState.DefaultPhoto = ms.ToArray();
                    }
                }

                imageBuffer = new byte[(GlobalState.DefaultPhoto.Length)];
                originalImageBytes = new byte[(GlobalState.DefaultPhoto.Length)];

                for (long i = 0; i <= (GlobalState.DefaultPhoto.Length) - 1; i++)
                {
                    imageBuffer[i] = (GlobalState.DefaultPhoto[i]);
                    originalImageBytes[i] = (GlobalState.DefaultPhoto[i]);
                }

                entryNo = 1;

                ActiveSet.Country = "India";
                ActiveSet.CountryCode = "Ind.";
                CountryRecords = new Country(15026574);
                CityData = new GlobalCityVar();
                StateLookup = new StateCode();

                // DBModule gets its path and password before FillCountry and
                // SetBirthDetailsOnInitialtoDisplay run.
                DallaRa.DBModule.DBPath = GlobalFunction.SetDBPath;

                DallaRa.DBModule.DBPassword = GlobalFunction.SetDBPassword;

                GlobalCityVar.CityFileExists = true; // true: CityDB file is present;

                FillCountry();
                SetBirthDetailsOnInitialtoDisplay();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + " OnInitialUpdate()");
            }
        }



        /// <summary>
        /// Rebuilds GlobalState.SetObjects with one new SetClass per chart set, each copied from
        /// GlobalState.CurrentSet after SelectSet(i). Only keys from 1 up to the number of entries
        /// in SetCharts are visited. ActiveSet is left pointing at the last set copied.
        /// </summary>
        private void SetBirthDetailsOnInitialtoDisplay()
        {
            GlobalState.SetObjects.Clear();
            for (int i = 1; i <= GlobalState.SetCharts.Count; i++)
            {
                if (GlobalState.SetCharts.ContainsKey(i))
                {                   
                    GlobalState.SelectSet(i);
                    ActiveSet = null;
                    ActiveSet = new SetClass();
                    ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
                    GlobalState.SetObjects.Add(i, ActiveSet);
                }
            }
            GlobalState.BuildSetList();
        }

        /// <summary>
        /// Replaces every row of the setdetails table in the LeoMaster database with one row per
        /// chart set. Each row holds the set number, a text line of the set's details, and its
        /// buffer text. The SetObjects rebuild works the same way as in
        /// SetBirthDetailsOnInitialtoDisplay.
        /// </summary>
        private void SetBirthDetailstoDisplay()                                    
        {
            string Buffer = ""; string tempsql = "";
            GlobalState.SetObjects.Clear();

            string qry = "delete from setdetails";

            tempsql = qry;
            DBModule.GetExecuteNonQuery(tempsql, "LeoMaster", true);
            // The parameter names @p1 to @p3 are built once and reused for every insert; only the
            // values change on each pass.
            object[] paramValues = new object[3];
            string[] paramNames = new string[3];
            for (int i1 = 0; i1 < 3; i1++)
            {
                paramNames[i1] = "@p" + (i1 + 1).ToString();
            }


            for (int i = 1; i <= GlobalState.SetCharts.Count; i++)
            {
                if (GlobalState.SetCharts.ContainsKey(i))
                {
                    // A set with no entry in SetBuffers is stored with an empty buffer.
                    if (GlobalState.SetBuffers.ContainsKey(i))
                    {
                        Buffer = GlobalState.SetBuffers[i].ToString();
                    }
                    else
                    {
                        Buffer = "";
                    }

                    GlobalState.SelectSet(i);
                    ActiveSet = null;
                    ActiveSet = new SetClass();
                    ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
                    GlobalState.SetObjects.Add(i, ActiveSet);
                    // The birth fields are joined by commas, then "$" and the group path, then
                    // "#$#" followed by the comma-separated Varsh location fields.
                    string SetData = ActiveSet.Name + "," + ActiveSet.Sex.ToString() + "," + ActiveSet.DOB.DateToStr() + "," + ActiveSet.TOB.TimeToStrFull() + ","
                                        + ActiveSet.City + "," + ActiveSet.State + "," + ActiveSet.District + "," + ActiveSet.CountryCode + ","
                                        + ActiveSet.Latitude.LatLongToStrFull() + "," + ActiveSet.Longitude.LatLongToStrFull() + "," +
                                        ActiveSet.Zone.LatLongToStrFull() + "," + ActiveSet.TCorString + "," + ActiveSet.GroupId.ToString() + "," + ActiveSet.GroupName + "$" + ActiveSet.GroupPathArray +
                                "#$#" + ActiveSet.VarshCity + "," + ActiveSet.VarshState + "," + ActiveSet.VarshDistrict + "," + ActiveSet.VarshCountryCode + ","
                                        + ActiveSet.VarshLatitude.LatLongToStrFull() + "," + ActiveSet.VarshLongitude.LatLongToStrFull() + "," +
                                        ActiveSet.VarshZone.LatLongToStrFull() + "," + ActiveSet.VarshTCorString;

                    tempsql = "insert into setdetails (setno,setdetails,SetBuffer) values(@p1,@p2,@p3)";
                                  
                    paramValues[0] = i;
                    paramValues[1] = SetData;
                    paramValues[2] = Buffer;
                    DBModule.GetExecuteNonQuery(tempsql, paramNames, paramValues, "LeoMaster", true);
                }
            }           
            GlobalState.BuildSetList();
        }


        /// <summary>
        /// Starts a blank record. The date and time come from the current clock, and the location
        /// comes from the defaults in GlobalState. The default photo is loaded, and then the
        /// controls and the active set are brought in line.
        /// </summary>
        private void NewRecord()
        {
            ActiveSet = null;
            ActiveSet = new SetClass();

            PathTextBox.Text = "";
            IsLoadingDetails = true;
            dayTextBox.Text = System.DateTime.Now.Day.ToString("00");
            monthTextBox.Text = System.DateTime.Now.Month.ToString("00");
            YearBox.Text = System.DateTime.Now.Year.ToString("0000");
            hourTextBox.Text = System.DateTime.Now.Hour.ToString("00");
            // Hours 12 to 23 select index 1, so 14:00 gives 1 and 09:00 gives 0. The label is read
            // one place further on in meridiemLabels.
            meridiemIndex = System.DateTime.Now.Hour > 11 ? 1 : 0;
            BirthMeridiemButton.Content = meridiemLabels[meridiemIndex + 1];
            minuteTextBox.Text = System.DateTime.Now.Minute.ToString("00");
            secondTextBox.Text = System.DateTime.Now.Second.ToString("00");
            IsLoadingDetails = false;
            nameTextBox.Text = string.Empty;
            // IsCountryLoading and, below, isCityLoading are kept true while the country and city
            // controls are written.
            IsCountryLoading = true;
            CountryCombo.Text = GlobalState.CountryName;
            IsCountryLoading = false;
            ActiveSet.Country = GlobalState.CountryName;
            ActiveSet.CountryCode = GlobalState.CountryCode;
            SelectedCountryCode = GlobalState.CountryCode;
            GetCountryData();
            isCityLoading = true;
            StateCombo.ItemsSource = null;
            CityData.gCode = ""; // Country from Combo Box
            CityTextBox.Text = GlobalState.CityName;
            isCityLoading = false;
            ZoneBox.Text = GlobalState.DistrictName;
            LongitudeBox.Text = GlobalState.StateName;
            BirthState = GlobalState.StateCode;
            LatitudeBox.Text = GlobalState.BirthLatitude.LatLongToStrShort();
            GlobalState.LongitudeDirection = GlobalState.DirectionCharToByte(GlobalState.BirthLongitude.Direction);
            GlobalState.LatitudeDirection = GlobalState.DirectionCharToByte(GlobalState.BirthLatitude.Direction);
            GlobalState.ZoneDirection = GlobalState.DirectionCharToByte(GlobalState.BirthZone.Direction);
            ActiveSet.CityTimeCorr = "";
            ActiveSet.StateTimeCorr = "";
            LongitudeBox2.Text = GlobalState.BirthLongitude.LatLongToStrShort();
            ZoneTextBox.Text = GlobalState.BirthZone.LatLongToStrShort();
            TimeCorrectionCode = GlobalState.TCorDescription;
            DetailLine2 = DetailLine3 = CountryName = DetailFour = "";
            DetailFive = "";
            DetailLine6 = "";
            DetailLine7 = "";
            DetailEight = "";
            DetailLine9 = "";
            // The image control gets a bitmap decoded from DefaultPhoto. Then imageBuffer and
            // originalImageBytes each get their own copy of those bytes.
            MemoryStream memoryStream = new MemoryStream(GlobalState.DefaultPhoto);
            Bitmap images;
            using (memoryStream)
            {
                images = new Bitmap(memoryStream);
                BirthImage.Source = ArrayHelpers.BitmapToImageSource(images);
            }

            imageBuffer = new byte[GlobalState.DefaultPhoto.Length];
            originalImageBytes = new byte[GlobalState.DefaultPhoto.Length];
            for (long i = 0; i <= GlobalState.DefaultPhoto.Length - 1; i++)
            {
                imageBuffer[i] = GlobalState.DefaultPhoto[i];
                originalImageBytes[i] = GlobalState.DefaultPhoto[i];
            }

            GlobalState.DataServerInfoValue.Reset("");
            // The order matters: the active set is read from the controls, the time correction is
            // checked, the birth location is copied to the Varsh location, and only then are the
            // controls refreshed from the active set.
            SetActiveVarsFromControls();
            CheckTimeCorrection();
            ActiveSet.CopyLocalCityToVarshCity();
            SetControlsFromActiveSetVars();
        }


        /// <summary>
        /// Resets the location fields to the defaults in GlobalState, like NewRecord, but keeps the
        /// current ActiveSet, date, time and photo. It finishes with SetDefaultInfo.
        /// </summary>
        private void Setdefault()
        {
            IsCountryLoading = true;
            CountryCombo.Text = GlobalState.CountryName;
            IsCountryLoading = false;

            ActiveSet.Country = GlobalState.CountryName;
            ActiveSet.CountryCode = GlobalState.CountryCode;
            SelectedCountryCode = GlobalState.CountryCode;
            GetCountryData();
            isCityLoading = true;
            StateCombo.ItemsSource = null;
            CityData.gCode = ""; // Country from Combo Box
            CityTextBox.Text = GlobalState.CityName;
            isCityLoading = false;
            ZoneBox.Text = GlobalState.DistrictName;
            LongitudeBox.Text = GlobalState.StateName;
            BirthState = GlobalState.StateCode;

            LatitudeBox.Text = GlobalState.BirthLatitude.LatLongToStrShort();
            GlobalState.LongitudeDirection = GlobalState.DirectionCharToByte(GlobalState.BirthLongitude.Direction);
            GlobalState.LatitudeDirection = GlobalState.DirectionCharToByte(GlobalState.BirthLatitude.Direction);
            GlobalState.ZoneDirection = GlobalState.DirectionCharToByte(GlobalState.BirthZone.Direction);
            ActiveSet.CityTimeCorr = "";
            ActiveSet.StateTimeCorr = "";
            LongitudeBox2.Text = GlobalState.BirthLongitude.LatLongToStrShort();
            ZoneTextBox.Text = GlobalState.BirthZone.LatLongToStrShort();
            TimeCorrectionCode = GlobalState.TCorDescription;
            DetailLine2 = DetailLine3 = CountryName = DetailFour = "";
            DetailFive = "";
            DetailLine6 = "";
            DetailLine7 = "";
            DetailEight = "";
            DetailLine9 = "";
            SetActiveVarsFromControls();
            CheckTimeCorrection();

            ActiveSet.CopyLocalCityToVarshCity();
            SetControlsFromActiveSetVars();
            SetDefaultInfo();
        }
        private void btnAddnew_Click(object sender, RoutedEventArgs e)
        {
        }

        private void savebirthdata()
        {
            try
            {
                // With LoginAttempts at 0 the data is saved locally; otherwise it is saved to the
                // cloud while the wait cursor is shown.
                if (GlobalState.LoginAttempts == 0)
                {
                    SaveData_InLocal();
                }
                else
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    SaveData_InCloud();
                    Mouse.OverrideCursor = null;
                }
            }
            catch (Exception bc)
            {
                MessageBox.Show(bc.Message + " ptbSave_Click()");
            }
        }
    }
}

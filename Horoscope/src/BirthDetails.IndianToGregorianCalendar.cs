/*
 * Converts between the Gregorian date in currentDate and a set of solar or lunar calendar fields
 * (month, day count and three year numbers) inside the BirthDetails control, and handles the
 * buttons that step those fields. The solar path finds the moment the value from
 * astronomy.CalcDegree(1, …) last crossed a multiple of 30 degrees by repeated correction, then
 * counts days from that moment, with the day boundary chosen by calendarType. The lunar path
 * searches the same way for a target sun longitude and then for a target moon–sun difference. The
 * buttons set adjustStep from calendarStep, and ValuesUpDown applies it to one field. The result
 * then flows back through either GregorianToIndian and CalendarSetGregorian or
 * CalendarComputeAndSetIndian and IndianToGregorian. Methods with try blocks catch every exception
 * and show its message with a label appended instead of rethrowing.
 */
using DallaRa;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using Brushes = System.Windows.Media.Brushes;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for BirthDetails.xaml
    /// </summary>
    public sealed partial class BirthDetails : System.Windows.Controls.UserControl
    {
        #region Methods
        /// <summary>
        /// Fills nakshatraIndex, indianMonth, tithiNumber, monthDays and the three year fields
        /// (marsSignIndex, sakaYear, jupiterSignIndex) from currentDate and birthTime. It finds the
        /// start of the current 30-degree segment of the solar longitude, snaps that moment to the
        /// calendarType's day boundary, and counts whole days from it. It then repeats the search
        /// for the next segment to get the month length.
        /// </summary>
        private void GregorianToSolar()
        {
            double day = 0;
            DtType DC = default;
            TmType t = default;
            try
            {
                GlobalFunction.ActiveSet ??= ActiveSet;
                DC = currentDate;
                t = birthTime;
                ActiveSet.OptSunRise = false;
                // day becomes the reference moment of the chosen date, moved to the type's
                // boundary: midnight for 2, sunset for 3, sunrise plus 0.3 for 4, the next
                // midnight for 5, otherwise the sunrise after the next day starts.
                day = astronomy.Days(currentDate, birthTime);
                if (calendarType == 2)
                    day = MidNight(day);
                else if (calendarType == 3)
                    day = astronomy.SunSet(day);
                else if (calendarType == 4)
                    day = astronomy.SunRise(day) + 0.3;
                else if (calendarType == 5)
                    day = MidNight(day) + 1d;
                else
                    day = astronomy.SunRise(day + 1d);
                var epoch = day;
                sunLongitude = astronomy.CalcDegree(1, epoch);
                // ascendantDegree temporarily holds the segment index 0..11. l is how far, in
                // degrees, the sun is past that segment's start. For example, a longitude of 75.5
                // gives segment 2 and l = 15.5.
                ascendantDegree = Math.Floor(sunLongitude / 30d);
                var l = sunLongitude - (ascendantDegree * 30d);
                // Each pass steps back l degrees at 365.25/360 days per degree, so 15.5 degrees
                // moves back about 15.73 days. It then remeasures and wraps l into -180..180 so a
                // crossing of 0/360 does not send the step a year away. Setting k to 99 ends the
                // loop once the error is under 0.0001 degree. After at most 10 passes epoch is the
                // segment start.
                for (var k = 1; k <= 10; k++)
                {
                    epoch -= l * 365.25 / 360d;
                    sunLongitude = astronomy.CalcDegree(1, epoch);
                    l = sunLongitude - (ascendantDegree * 30d);
                    if (l > 180d)
                        l -= 360d;
                    else if (l < -180d)
                        l += 360d;
                    if (Math.Abs(l) < .0001)
                        k = 99;
                }
                // The segment-start moment is formatted into dateTimeText before epoch is moved to
                // a day boundary below.
                DC.NumToDateType(epoch);
                dateTimeText = DC.DateToStr() + " " + t.TimeStrFull(epoch);
                nakshatraIndex = (int)ascendantDegree;
                var f = 0;
                // Snaps the segment start to the day on which that segment is counted. For type 3,
                // a start after that day's sunset counts from the following sunset, and f = 1 adds
                // one extra day to the count. For type 4, a start less than 18 minutes (epoch -
                // sunrise)*60 after sunrise is counted from the previous sunrise. The default
                // branch uses the last sunrise at or before the start.
                if (calendarType == 2)
                {
                    epoch = MidNight(epoch);
                }
                else if (calendarType == 3)
                {
                    var sunset = astronomy.SunSet(epoch);
                    if (epoch > sunset)
                        epoch = sunset + 1;
                    else
                        epoch = sunset;
                    f = 1;
                }
                else if (calendarType == 4)
                {
                    var sunset = astronomy.SunRise(epoch);
                    if ((epoch - sunset) * 60d < 18d)
                        sunset = astronomy.SunRise(sunset - 0.5);
                    epoch = sunset + 0.3;
                }
                else if (calendarType == 5)
                    epoch = MidNight(epoch);
                else
                {
                    var sunset = astronomy.SunRise(epoch);
                    if (sunset > epoch)
                        epoch = sunset - 1;
                    else
                        epoch = sunset;
                }
                // Day count in the segment: (reference - start) + 0.5 (+1 for type 3), floored.
                // For example, 12.3 days becomes 12. A result of 0 is raised to 1, so tithiNumber
                // is at least 1.
                l = day - epoch;
                l += (.5 + f);
                tithiNumber = Convert.ToInt32(Math.Floor(l));
                if (tithiNumber == 0)
                    tithiNumber = 1;
                // marsSignIndex is the Gregorian year plus 57. It is lowered by one when
                // indianMonth is 1 in the non-3/4 types, and when the Gregorian month is before
                // June while indianMonth is past 6.
                marsSignIndex = currentDate.Year + 57;
                if (calendarType == 3 || calendarType == 4)
                    indianMonth = Convert.ToInt32(CalculationHelpers.FloorRemainder(ascendantDegree, 12d) + 1d);
                else
                {
                    indianMonth = Convert.ToInt32(CalculationHelpers.FloorRemainder(ascendantDegree + 1d, 12d) + 1d);
                    if (indianMonth == 1)
                        marsSignIndex -= 1;
                }
                if (currentDate.Month < 6 && indianMonth > 6)
                    marsSignIndex -= 1;
                // These offsets match Saka() for the same calendarType and indianMonth, so editing
                // any one year field later can rebuild the others.
                if (calendarType == 4)
                {
                    sakaYear = marsSignIndex - 881;
                    if (indianMonth < 5)
                        sakaYear -= 1;
                }
                else if (calendarType == 2)
                    sakaYear = marsSignIndex - 650;
                else
                    sakaYear = marsSignIndex - 135;
                jupiterSignIndex = Kaliyuga(marsSignIndex);
                day = epoch;
                // sunLongitude is now close to the current segment's start, so adding 31 and
                // flooring gives the next segment's index. For example, 60 degrees gives 91/30,
                // which floors to 3. l starts near -30, so the first pass moves forward about 30.4
                // days.
                ascendantDegree = Math.Floor((sunLongitude + 31d) / 30d);
                l = sunLongitude - (ascendantDegree * 30d);
                for (var k = 1; k <= 10; k++)
                {
                    epoch -= l * 365.25 / 360d;
                    sunLongitude = astronomy.CalcDegree(1, epoch);
                    l = sunLongitude - (ascendantDegree * 30d);
                    if (l > 180d)
                        l = 360d - l;
                    else if (l < -180d)
                        l += 360d;
                    if (Math.Abs(l) < .0001)
                        k = 99;
                }
                // Applies the same boundary snapping as above to the next segment's start, so the
                // difference below is measured between like boundaries.
                f = 0;
                if (calendarType == 2)
                    epoch = MidNight(epoch);
                else if (calendarType == 3)
                {
                    var sunset = astronomy.SunSet(epoch);
                    if (epoch > sunset)
                        epoch = sunset + 1;
                    else
                        epoch = sunset;
                    f = 1;
                }
                else if (calendarType == 4)
                {
                    var sunset = astronomy.SunRise(epoch);
                    if ((epoch - sunset) * 60d < 18d)
                        sunset = astronomy.SunRise(sunset - .5);
                    epoch = sunset + .3;
                }
                else if (calendarType == 5)
                    epoch = MidNight(epoch);
                else
                {
                    var sunset = astronomy.SunRise(epoch);
                    if (sunset > epoch)
                        epoch = sunset - 1;
                    else
                        epoch = sunset;
                }
                // day holds the snapped start of the current segment. Adding 0.5 before truncating
                // rounds the span to the nearest whole day count, which CalendarSetIndian uses to
                // size the day list.
                monthDays = (int)(epoch - day + .5);
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(e.Message + "GregorianToSolar()");
            }
        }

        /// <summary>
        /// Shifts b by an offset built from ActiveSet.dZone/360 and latitudeDegrees/24, floors to a
        /// whole day, and removes the offset again. This returns the day-number value of the
        /// boundary at or before b in that shifted frame.
        /// </summary>
        private double MidNight(double b) => Math.Floor(b + ActiveSet.dZone / 360.0 - latitudeDegrees / 24.0) - ActiveSet.dZone / 360.0 + latitudeDegrees / 24.0;

        /// <summary>
        /// Writes the computed calendar fields into the labels, combo boxes and text boxes. Types
        /// below 6 offer days 1..monthDays. Other types offer 1..15 and also show new-moon text and
        /// the leap-month selection. The isSouthern, isWestern and isDstEnabled flags are cleared
        /// while controls are filled and set again afterwards, so anything reading them during the
        /// update sees false.
        /// </summary>
        private void CalendarSetIndian()
        {
            try
            {
                GlobalFunction.ActiveSet ??= ActiveSet;
                SakaLabel.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Saka"), ref resourceManager)[0];
                isSouthern = false;
                if (calendarType < 6)
                {
                    AdhikComboBox.Items.Clear();
                    for (var n = 0; n < monthDays; n++)
                        AdhikComboBox.Items.Add(n + 1);
                    // Type 0 builds its heading from resource templates and DBMonthNm indexed by
                    // minuteValue - 1, so minuteValue must be at least 1. Types 1..5 use
                    // modalityNames[nakshatraIndex], and displayMode 0 keeps dateTimeText
                    // unchanged.
                    if (calendarType == 0)
                        NationalMonthLabel.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Mah"), ref resourceManager)[0] + " " + GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroStartPauseNm"), ref resourceManager)[0] + " " + savedFileName + " " + cycleYear + " " + GlobalState.ExpandTemplateSegments(resourceManager.GetString("DBMonthNm"), ref resourceManager)[minuteValue - 1];
                    else if (calendarType > 0 && calendarType < 6)
                        if (displayMode == 0)
                            NationalMonthLabel.Content = calendarLabels[1] + " in " + modalityNames[nakshatraIndex] + " " + dateTimeText;
                        else
                            NationalMonthLabel.Content = calendarLabels[1] + " " + modalityNames[nakshatraIndex] + " " + dateTimeText.Replace("/", dateSeparator).Replace(":", savedFileName);
                    if (calendarType == 2)
                        SakaLabel.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("San"), ref resourceManager)[0];
                    else if (calendarType == 4)
                        SakaLabel.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Kollam"), ref resourceManager)[0];
                }
                else
                {
                    AdhikComboBox.Items.Clear();
                    for (var n = 0; n < 15; n++)
                        AdhikComboBox.Items.Add(n + 1);
                    NationalLabel.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Tithi"), ref resourceManager)[0] + GlobalState.ExpandTemplateSegments(resourceManager.GetString("Ending"), ref resourceManager)[0] + savedFileName + " " + cityText.Replace(":", savedFileName);
                    NationalMonthLabel.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("NewMoon"), ref resourceManager)[0] + " " + savedFileName + " " + dateTimeText.Replace("/", dateSeparator).Replace(":", savedFileName) + " " + signNames[(int)ascendantDegree] + " " + moonTimeText.Replace("/", dateSeparator).Replace(":", savedFileName);
                    isWestern = false;
                    // Requires leapMonthIndex to be at least 1. isWestern is false only while
                    // PakshaCombo.Text is assigned.
                    PakshaCombo.Text = adhikMonthNames[leapMonthIndex - 1];
                    isWestern = true;
                    ShowHidetithiAdhik();
                    ShowHideMahAdhik();
                }
                // tithiNumber must lie between 1 and the number of items just added for this index
                // to be valid.
                AdhikComboBox.SelectedIndex = tithiNumber - 1;
                isSouthern = true;
                SakaTextBox.Text = marsSignIndex.ToString();
                VikramTextBox.Text = jupiterSignIndex.ToString();
                KaliTextBox.Text = sakaYear.ToString();
                isDstEnabled = false;
                HinduMonthComboBox.Items.Clear();
                string name;
                // The month list and the selected name come from the same array, chosen by
                // calendarType, and indianMonth must be 1..12.
                for (var s = 0; s < 12; s++)
                {
                    if (calendarType == 3)
                        name = houseNames[s];
                    else if (calendarType == 4)
                        name = aspectNames[s];
                    else
                        name = lunarMonthNames[s];
                    HinduMonthComboBox.Items.Add(name);
                }
                if (calendarType == 3)
                    name = houseNames[indianMonth - 1];
                else if (calendarType == 4)
                    name = aspectNames[indianMonth - 1];
                else
                    name = lunarMonthNames[indianMonth - 1];
                HinduMonthComboBox.Text = name;
                isDstEnabled = true;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + "CalendarSetIndian()");
            }
        }

        /// <summary>
        /// Adds a fixed 3044 to a marsSignIndex value. CalendarComputeAndSetIndian subtracts the
        /// same 3044 to go back.
        /// </summary>
        private int Kaliyuga(int b) => b + 3044;

        /// <summary>
        /// Sets adjustStep to +1 for the field named by calendarStep, then lets ValuesUpDown apply
        /// it. When field 7 is active and calendarType is above 5, it applies the step as field 10
        /// with 30 and then restores calendarStep to 7. previousField is recorded first so the
        /// restore happens.
        /// </summary>
        private void btnUp1_Click(object b, RoutedEventArgs e)
        {
            previousField = calendarStep;
            adjustStep = 0;
            if (calendarStep <= 2 || (calendarStep > 5 && calendarStep < 10 && calendarStep != 7))
                adjustStep = 1;
            else if (calendarStep == 7)
            {
                if (calendarType > 5)
                {
                    previousField = calendarStep;
                    adjustStep = 30;
                    calendarStep = 10;
                }
                else
                    adjustStep = 1;
            }
            else if (calendarStep == 10)
                adjustStep = 15;
            else if ((calendarStep > 2 && calendarStep < 6) || calendarStep == 11)
                adjustStep += 1;
            ValuesUpDown();
            if (previousField == 7)
                calendarStep = previousField;
        }

        /// <summary>
        /// The larger step: 5 for fields 1, 8 and 9, 6 for fields 2 and 7, 1 for field 6, 15 for
        /// field 10 and 10 for fields 3..5 and 11, all negative here.
        /// </summary>
        private void btnDown10_Click(object b, RoutedEventArgs e)
        {
            adjustStep = 0;
            if (calendarStep == 1 || calendarStep == 8 || calendarStep == 9)
                adjustStep = -5;
            else if (calendarStep == 2 || calendarStep == 7)
                adjustStep = -6;
            else if (calendarStep == 6 && calendarStep != 3)
                adjustStep = -1;
            else if (calendarStep == 10)
                adjustStep = -15;
            else if ((calendarStep > 2 && calendarStep < 6) || calendarStep == 11)
                adjustStep -= 10;
            ValuesUpDown();
        }

        /// <summary>
        /// Mirror of btnUp1_Click with negative steps, including the field 7 to field 10 redirect
        /// with -30 for calendarType above 5.
        /// </summary>
        private void btnDown1_Click(object b, RoutedEventArgs e)
        {
            adjustStep = 0;
            previousField = calendarStep;
            if (calendarStep <= 2 || (calendarStep > 5 && calendarStep < 10 && calendarStep != 7))
                adjustStep = -1;
            else if (calendarStep == 7)
            {
                if (calendarType > 5)
                {
                    previousField = calendarStep;
                    adjustStep = -30;
                    calendarStep = 10;
                }
                else
                    adjustStep = -1;
            }
            else if (calendarStep == 10)
                adjustStep = -15;
            else if ((calendarStep > 2 && calendarStep < 6) || calendarStep == 11)
                adjustStep -= 1;
            ValuesUpDown();
            if (previousField == 7)
                calendarStep = previousField;
        }

        /// <summary>
        /// Replaces only the date part of currentDate with today's date, keeping birthTime. It then
        /// recomputes and redisplays through the Gregorian path.
        /// </summary>
        void cbtnNow_Click(object b, RoutedEventArgs e)
        {
            try
            {
                var dt = DateTime.Now;
                currentDate.Year = dt.Year;
                currentDate.Month = dt.Month;
                currentDate.Day = dt.Day;
                GregorianToIndian();
                CalendarSetGregorian();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + "pictureBox1_Click()");
            }
        }

        /// <summary>
        /// Mirror of btnDown10_Click with positive steps.
        /// </summary>
        private void btnUp10_Click(object b, RoutedEventArgs e)
        {
            adjustStep = 0;
            if (calendarStep == 1 || calendarStep == 8 || calendarStep == 9)
                adjustStep = 5;
            else if (calendarStep == 2 || calendarStep == 7)
                adjustStep = 6;
            else if (calendarStep == 6 && calendarStep != 3)
                adjustStep = 1;
            else if (calendarStep == 10)
                adjustStep = 15;
            else if ((calendarStep > 2 && calendarStep < 6) || calendarStep == 11)
                adjustStep += 10;
            ValuesUpDown();
        }


        /// <summary>
        /// Makes the step buttons act on the Gregorian year by setting calendarStep to 3.
        /// </summary>
        private void ctxtYear_GotFocus(object b, RoutedEventArgs e)
        {
            calendarStep = 3;
            aach = YearTextBox;
        }

        /// <summary>
        /// Applies adjustStep to the field chosen by calendarStep, normalizes the date and updates
        /// the date controls. Gregorian fields (1, 2, 3, 8, 10) are then reconverted through
        /// GregorianToIndian. Other fields go through CalendarComputeAndSetIndian. Fields 6 and 9
        /// change no value but still trigger the recompute.
        /// </summary>
        private void ValuesUpDown()
        {
            try
            {
                lastField = calendarStep;
                GlobalFunction.ActiveSet ??= ActiveSet;
                switch (lastField)
                {
                    case 1:
                        currentDate.Day += adjustStep;
                        break;

                    case 2:
                        currentDate.Month += adjustStep;
                        break;

                    case 3:
                        currentDate.Year += adjustStep;
                        break;

                    case 4:
                        marsSignIndex += adjustStep;
                        break;

                    case 5:
                        sakaYear += adjustStep;
                        break;

                    case 7:
                        indianMonth += adjustStep;
                        break;

                    case 8:
                        currentDate.Day += adjustStep;
                        break;

                    // Field 10 moves by adjustStep days and then corrects so the new date lands on
                    // the same tithiNumber offset by adjustStep. The difference between
                    // astronomy.moon1 and astronomy.earth at that sunrise is reduced to 0..360 and
                    // divided by 12, and the cast keeps the integer 0..29.
                    case 10:
                        var mjd = astronomy.Days(currentDate, birthTime);
                        var epoch = astronomy.SunRise(mjd + adjustStep);
                        ascendantDegree = (int)(CalculationHelpers.FloorRemainder(astronomy.moon1(epoch) - astronomy.earth(epoch), 360) / 12d);
                        // The day correction is (tithiNumber - 1 + adjustStep - that index) mod
                        // 15, mapped into -7..7. For example, tithiNumber 5, step 15 and index 17
                        // give 2, so Day moves by 17.
                        ascendantDegree = CalculationHelpers.FloorRemainder(tithiNumber - 1 + adjustStep - ascendantDegree, 15d);
                        if (ascendantDegree > 7d)
                            ascendantDegree -= 15d;
                        currentDate.Day += adjustStep + (int)ascendantDegree;
                        // A correction of exactly 1 is rechecked at the new date's sunrise. Day is
                        // backed off by one if a positive remainder is still found.
                        if (ascendantDegree == 1d)
                        {
                            mjd = astronomy.Days(currentDate, birthTime);
                            epoch = astronomy.SunRise(mjd);
                            ascendantDegree = (int)(CalculationHelpers.FloorRemainder(astronomy.moon1(epoch) - astronomy.earth(epoch), 360d) / 12d);
                            ascendantDegree = CalculationHelpers.FloorRemainder(tithiNumber - 1 + adjustStep - ascendantDegree, 15d);
                            if (ascendantDegree > 0d)
                                currentDate.Day -= 1;
                        }
                        break;

                    case 6:
                    case 9:
                        break;

                    case 11:
                        jupiterSignIndex += adjustStep;
                        break;
                }
                // With isBce set, Year is turned into 1 - Year before NormalizeDate and turned
                // back after, so 5 becomes -4 and then 5 again. Carrying between days, months and
                // years therefore runs on a continuous year count.
                if (isBce)
                    currentDate.Year = 1 - currentDate.Year;
                CalculationHelpers.NormalizeDate(ref currentDate.Day, ref currentDate.Month, ref currentDate.Year);
                // SelectedItem matches by value, so the normalized Day and Month must be among the
                // combo items.
                DateCombo.SelectedItem = currentDate.Day;
                DateOptionsCombo.SelectedItem = currentDate.Month;
                if (isBce)
                {
                    currentDate.Year = 1 - currentDate.Year;
                    EraButton2.Content = eraLabels[4];
                }
                else
                    EraButton2.Content = eraLabels[3];
                YearTextBox.Text = Convert.ToString(currentDate.Year);
                if (lastField == 3 || lastField == 1 || lastField == 2 || lastField == 8 || lastField == 10)
                {
                    CalculationHelpers.NormalizeDate(ref currentDate.Day, ref currentDate.Month, ref currentDate.Year);
                    GregorianToIndian();
                    CalendarSetGregorian();
                }
                else
                    CalendarComputeAndSetIndian();
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(e.Message + "numericUpDown1_ValueChanged()");
            }
        }

        /// <summary>
        /// Ignored unless IsUpdatingMonth is true. Otherwise the list index 0..11 becomes month
        /// 1..12 and the date is normalized and reconverted.
        /// </summary>
        private void combMonth_SelectionChanged(object b, SelectionChangedEventArgs e)
        {
            try
            {
                if (!IsUpdatingMonth)
                    return;
                currentDate.Month = DateOptionsCombo.SelectedIndex + 1;
                CalculationHelpers.NormalizeDate(ref currentDate.Day, ref currentDate.Month, ref currentDate.Year);
                GregorianToIndian();
                CalendarSetGregorian();
            }
            catch (Exception e1)
            {
                System.Windows.MessageBox.Show(e1.Message + "combMonth_SelectedIndexChanged()");
            }
        }

        /// <summary>
        /// Keeps the three year numbers consistent with whichever one was edited: 4 drives the
        /// other two from marsSignIndex, 11 derives marsSignIndex by subtracting 3044, and 5
        /// derives it through Samvat. Other fields leave them as they are before IndianToGregorian
        /// runs.
        /// </summary>
        private void CalendarComputeAndSetIndian()
        {
            try
            {
                if (!indianCalendarEnabled)
                    return;
                if (calendarStep == 4)
                {
                    jupiterSignIndex = Kaliyuga(marsSignIndex);
                    sakaYear = Saka(marsSignIndex);
                }
                else if (calendarStep == 11)
                {
                    marsSignIndex = jupiterSignIndex - 3044;
                    sakaYear = Saka(marsSignIndex);
                }
                else if (calendarStep == 5)
                {
                    marsSignIndex = Samvat(sakaYear);
                    jupiterSignIndex = Kaliyuga(marsSignIndex);
                }
                IndianToGregorian();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + "CalendarComputeAndSetIndian()");
            }
        }

        /// <summary>
        /// Maps marsSignIndex to sakaYear using the same offsets as GregorianToSolar: -650 for type
        /// 2, -881 for type 4 (one less when indianMonth is below 5) and -135 otherwise.
        /// </summary>
        private int Saka(int b)
        {
            var n = 0;
            try
            {
                if (calendarType == 2)
                    n = b - 650;
                else if (calendarType == 4)
                {
                    n = b - 881;
                    if (indianMonth < 5)
                        n -= 1;
                }
                else
                    n = b - 135;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + "Saka()");
            }
            return n;
        }

        /// <summary>
        /// Inverse of Saka for the same calendarType and indianMonth. For example, type 4 with
        /// month 3 gives Saka(2080) = 1198 and Samvat(1198) = 2080.
        /// </summary>
        private int Samvat(int b)
        {
            var n = 0;
            try
            {
                if (calendarType == 2)
                    n = b + 650;
                else if (calendarType == 4)
                {
                    n = b + 881;
                    if (indianMonth < 5)
                        n++;
                }
                else
                    n = b + 135;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + "Samvat()");
            }
            return n;
        }

        /// <summary>
        /// Carries indianMonth into the year once in each direction, so 0 becomes 12 of the
        /// previous marsSignIndex and 13 becomes 1 of the next. This covers the ±1 month steps. It
        /// then converts with the routine for calendarType and recomputes every field from the
        /// resulting Gregorian date.
        /// </summary>
        private void IndianToGregorian()
        {
            try
            {
                if (!indianCalendarEnabled)
                    return;
                if (indianMonth < 1)
                {
                    indianMonth += 12;
                    marsSignIndex -= 1;
                }
                else if (indianMonth > 12)
                {
                    indianMonth -= 12;
                    marsSignIndex += 1;
                }
                if (calendarType == 0)
                    currentDate = NationalToGregorian(ref tithiNumber, ref indianMonth, ref marsSignIndex);
                else if (calendarType <= 5)
                    currentDate = CalendarSolarToGregorian(tithiNumber, indianMonth, marsSignIndex);
                else if (calendarType > 5)
                    currentDate = CalendarLunarToGregorian();
                // Recomputing from the new date replaces the edited values with ones derived from
                // that date, so the controls show a consistent set.
                GregorianToIndian();
                CalendarSetGregorian();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + "IndianTogregorian()");
            }
        }

        /// <summary>
        /// Turns marsSignIndex, indianMonth, tithiNumber and leapMonthIndex into a Gregorian date
        /// for calendarType 6 and above. It reads and may update mahAdhikIndex. The return value
        /// starts as currentDate and is still returned if an exception is caught.
        /// </summary>
        private DtType CalendarLunarToGregorian()
        {
            double mjd = default, l = default;
            short k;
            double sun, moo, guess;
            var res = currentDate;
            try
            {
                GlobalFunction.ActiveSet ??= ActiveSet;
                if (calendarType == 6)
                {
                    // The first guess counts 365.2564 days per year from 2057 plus a fixed day
                    // offset and 30.5 days per month from month 2 (type 6) or month 8 (other
                    // types). For type 6, month 1 with leapMonthIndex 1 moves back one year.
                    mjd = (marsSignIndex - 2057) * 365.2564 + 104d + 30.5 * CalculationHelpers.FloorRemainderFloat(indianMonth - 2, 12f);
                    if (indianMonth == 1)
                        if (leapMonthIndex == 1)
                            mjd -= 365.256;
                }
                else
                    mjd = (marsSignIndex - 2057) * 365.2564 + 290d + 30.5 * CalculationHelpers.FloorRemainderFloat(indianMonth - 8, 12f);
                // Target solar longitude is ((indianMonth - 2) mod 12) * 30, so month 5 targets 90
                // degrees. The loop converges the same way as in GregorianToSolar.
                ascendantDegree = CalculationHelpers.FloorRemainderFloat(indianMonth - 2, 12f) * 30f;
                sunLongitude = astronomy.CalcDegree(1, mjd);
                l = sunLongitude - ascendantDegree;
                for (k = 1; k <= 10; k++)
                {
                    mjd -= l * 365.2564 / 360d;
                    sunLongitude = astronomy.CalcDegree(1, mjd);
                    l = sunLongitude - ascendantDegree;
                    if (l > 180)
                        l -= 360;
                    else if (l < -180)
                        l += 360;
                    if (Math.Abs(l) < .0001)
                        k = 99;
                }
                moonLongitude = astronomy.CalcDegree(2, mjd);
                // sun holds the moon-minus-sun difference, 0..360, at the moment the target
                // longitude is reached. moo keeps that moment as the starting point for the later
                // search.
                sun = CalculationHelpers.FloorRemainder(moonLongitude - sunLongitude, 360d);
                moo = mjd;
                // When mahAdhikIndex is 0 and that difference is under 30, the next 30-degree
                // boundary is checked. l = -30 makes the first step go forward. If the difference
                // there is under 60, mahAdhikIndex is set to 1, which persists in the field.
                if (mahAdhikIndex == 0)
                    if (sun < 30d)
                    {
                        ascendantDegree = CalculationHelpers.FloorRemainder(ascendantDegree + 30d, 360d);
                        l = -30d;
                        for (k = 1; k <= 10; k++)
                        {
                            mjd -= l * 365.2564 / 360d;
                            sunLongitude = astronomy.CalcDegree(1, mjd);
                            l = sunLongitude - ascendantDegree;
                            if (l > 180d)
                                l -= 360d;
                            else if (l < -180d)
                                l += 360d;
                            if (Math.Abs(l) < .0001)
                                k = 99;
                        }
                        moonLongitude = astronomy.CalcDegree(2, mjd);
                        l = CalculationHelpers.FloorRemainder(moonLongitude - sunLongitude, 360d);
                        if (l < 60d)
                            mahAdhikIndex = 1;
                    }
                // Target moon–sun difference is 12 degrees per day of tithiNumber, shifted by 180
                // per leapMonthIndex step: subtracted for type 6 and added otherwise. For example,
                // type 7, tithiNumber 3 and leapMonthIndex 2 give 204.
                if (calendarType == 6)
                    ascendantDegree = (tithiNumber - 1) * 12 - (leapMonthIndex - 1) * 180;
                else
                    ascendantDegree = (tithiNumber - 1) * 12 + (leapMonthIndex - 1) * 180;
                // The extra -360 (and another for mahAdhikIndex 2) makes the first step large and
                // forward, at 29.53 days per 360 degrees of difference.
                l = sun - ascendantDegree - 360d;
                if (mahAdhikIndex == 2)
                    l -= 360d;
                mjd = moo;
                for (k = 1; k <= 10; k++)
                {
                    mjd -= l * 29.53 / 360d;
                    sunLongitude = astronomy.CalcDegree(1, mjd);
                    moonLongitude = astronomy.CalcDegree(2, mjd);
                    l = -CalculationHelpers.FloorRemainder(sunLongitude - moonLongitude, 360d) - ascendantDegree;
                    if (l > 180d)
                        l = 360d - l;
                    else if (l < -180d)
                        l += 360d;

                    if (Math.Abs(l) < .0001)
                        k = 99;
                }
                // The date reported is the sunrise after the converged moment plus one day,
                // converted by NumToDateType into res.
                guess = astronomy.SunRise(mjd) + 1d;
                res.NumToDateType(guess);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message + "CalendarLunarToGregorian()");
            }
            return res;
        }
        #endregion
    }

}

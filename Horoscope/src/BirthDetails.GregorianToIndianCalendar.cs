/*
 * Converts the date held in currentDate and the time in birthTime into one of several Indian
 * calendar forms and fills the calendar dialog's controls with the result. GregorianToIndian
 * dispatches on calendarType to the national, solar or one of two lunar conversions, and then
 * calls CalendarSetIndian. The lunar path searches for a tithi ending time with TithiEnding and
 * for the conjunction with NewMoon. Both of these shift their day argument by ref and also
 * overwrite the shared sunLongitude and moonLongitude fields. Results pass between methods only
 * through instance fields such as indianMonth, tithiNumber, leapMonthIndex, tithiAdhikCode,
 * mahAdhikIndex, marsSignIndex and sakaYear, so a conversion has to run before ShowHidetithiAdhik
 * or ShowHideMahAdhik reads them.
 */
using DallaRa;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Horoscope
{
    public sealed partial class BirthDetails : UserControl
    {
        #region Private methods

        /// <summary>
        /// Paints the calendar dialog from GlobalState.ThemeColors, with a new brush for each
        /// assignment: labels use ThemeColor05, input boxes ThemeColor10 on ThemeColor09, buttons
        /// ThemeColor15 on ThemeColor14, and the two date combos ThemeColor20 on ThemeColor09. An
        /// exception stops the remaining assignments and is shown in a message box with the method
        /// name appended.
        /// </summary>
        private void SetCalenderDialogColor()
        {
            try
            {
                MainGrid2.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor01);
                CalcLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
                DayLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
                HinduMonthLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
                PakshaLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
                DateLabel2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
                HinduYearLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
                KaliLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
                SakaLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
                CalcTitleLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
                TithiAdhikLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
                MahAdhikInfoLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
                AdhikMonthLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
                WeekdayTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                VikramTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                KaliTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                SakaTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                YearTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                HinduMonthComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                CalendarTypeCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                PakshaCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                AdhikComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                WeekdayTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);
                VikramTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);
                KaliTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);
                SakaTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);
                HinduMonthComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);
                PakshaCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);
                AdhikComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);
                // EraButton2, aaie and aaid get the same button colors as TithiAdhikButton and
                // MahAdhikButton further down.
                EraButton2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
                aaie.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
                aaid.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
                GregorianLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
                DateCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor20);
                DateOptionsCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor20);
                DayOfWeekLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
                NationalMonthLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
                NationalLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
                TithiAdhikButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
                MahAdhikButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
                MahAdhikButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
                TithiAdhikButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
                DateOptionsCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);
                DateCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);
                EraButton2.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
                aaie.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
                aaid.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
            }
            catch (Exception X_in_exc)
            {
                System.Windows.MessageBox.Show(X_in_exc.Message + "SetCalenderDialogColor()");
            }
        }


        /// <summary>
        /// Shows Gregorian calendar date in calendar from currentDate
        /// </summary>
        private void CalendarSetGregorian()
        {
            try
            {
                // Year numbering includes a year 0, so year 0 is shown as 1 with the BCE label and
                // year -1 as 2; positive years are shown unchanged.
                if (currentDate.Year < 1)
                {
                    isBce = true;
                    displayYear = 1 - currentDate.Year;
                }
                else
                {
                    isBce = false;
                    displayYear = currentDate.Year;
                }
                YearTextBox.Text = Convert.ToString(displayYear);
                // IsUpdatingMonth is false only while the month combo's text is set here, and it
                // is set back to true afterwards whatever it was before.
                IsUpdatingMonth = false;
                DateOptionsCombo.Text = dateOptionNames[currentDate.Month - 1];
                IsUpdatingMonth = true;
                // eraLabels[4] is the label for years before 1 and eraLabels[3] the label for the
                // rest.
                if (isBce == true)
                {
                    EraButton2.Content = eraLabels[4];
                }
                else
                {
                    EraButton2.Content = eraLabels[3];
                }
                // The day list is rebuilt from GlobalState.DaysInMonth, which is indexed by the
                // 1-based month, with IsUpdatingDay held false until the day has been selected
                // again.
                IsUpdatingDay = false;
                DateCombo.Items.Clear();
                for (int i = 0; i < GlobalState.DaysInMonth[currentDate.Month]; i++)
                {
                    DateCombo.Items.Add(i + 1);
                }

                // The weekday is refreshed before the day index is restored, and SelectedIndex is
                // Day - 1 because the list holds 1 to the month length in order.
                ShowDayOfWeek();
                DateCombo.SelectedIndex = currentDate.Day - 1;
                IsUpdatingDay = true;
            }

            catch (Exception X_in_exc)
            {
                System.Windows.MessageBox.Show(X_in_exc.Message + "CalendarSetGregorian()");
            }
        }


        /// <summary>
        /// Displays day of week when called
        /// </summary>
        private void ShowDayOfWeek()
        {
            try
            {
                // dZone and the astronomy routines are reached through
                // DallaRa.GlobalFunction.ActiveSet, so this control's own ActiveSet is installed
                // first whenever the global one is empty.
                if (DallaRa.GlobalFunction.ActiveSet == null)
                {
                    DallaRa.GlobalFunction.ActiveSet = ActiveSet;	// This form can run independently
                }

                // Days gives a day count for the date and time, and the weekday is (count - 1)
                // reduced modulo 7 and then truncated; for example 10.3 gives 9.3 mod 7 = 2.3,
                // which selects colorNames[2].
                double temp = astronomy.Days(currentDate, birthTime);
                int wDay = (int)CalculationHelpers.FloorRemainder((temp - 1), 7);
                WeekdayTextBox.Text = colorNames[wDay];
                // temp is reused here and now holds the sunrise moment of that day instead of the
                // day count.
                temp = astronomy.SunRise(temp);		// SunRise
                // The third segment of the expanded lSeasons resource is used as the caption, and
                // savedFileName is placed both after it and in place of every ':' in the sunrise
                // time.
                DayOfWeekLabel.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("lSeasons"), ref resourceManager)[2] + " " + savedFileName + " " + displayTime.TimeStrFull(temp).Replace(":", savedFileName);
            }

            catch (Exception X_in_exc)
            {
                System.Windows.MessageBox.Show(X_in_exc.Message + "ShowDayOfWeek()");
            }
        }


        /// <summary>
        /// Gregorian to Indian, Calls specific conversion method
        /// </summary>
        private void GregorianToIndian()
        {
            try
            {
                // Each conversion can also be called on its own, so each one repeats this
                // ActiveSet fallback.
                if (DallaRa.GlobalFunction.ActiveSet == null)
                {
                    DallaRa.GlobalFunction.ActiveSet = ActiveSet;
                }

                // Types up to 5 (national and solar) hide the paksha and adhika controls, while
                // types 6 and above show them.
                if (calendarType <= 5)
                {
                    CalendarFormHideOptControls();
                }
                else
                {
                    CalendarFormShowOptControls();
                }

                // 0 selects the national form, 1 to 5 the solar forms, 6 the Chaitradi form, and
                // any other value the Kartikadi form.
                if (calendarType == 0)
                {
                    GregorianToNational();
                }
                else if (calendarType <= 5)
                {
                    GregorianToSolar();
                }
                else if (calendarType == 6)
                {
                    GregorianToChaitradi();
                }
                else 
                {
                    GregorianToKartikadi();
                }

                // CalendarSetIndian runs after whichever branch was taken, so it reads the fields
                // that branch has just written.
                CalendarSetIndian();

            }
            catch (Exception X_in_exc)
            {
                System.Windows.MessageBox.Show(X_in_exc.Message + "GregorianToIndian()");
            }
        }


        /// <summary>
        /// Calls method to write Kartikadi date. 
        /// Adjusts the values according to the calendar.
        /// </summary>
        private void GregorianToChaitradi()
        {
            try
            {
                if (DallaRa.GlobalFunction.ActiveSet == null)
                {
                    DallaRa.GlobalFunction.ActiveSet = ActiveSet;	// This form can run independantly
                }

                // The Kartikadi computation is reused as is; it already tests calendarType == 6
                // internally, which moves the month boundary to the following new moon for the
                // second half of the lunar month.
                GregorianToKartikadi();

                // Months 1 to 7 from the Kartikadi result fall in the next year of this reckoning,
                // so both year counters are raised by one.
                if (indianMonth < 8)
                {
                    marsSignIndex++;
                    sakaYear++;
                }

                // In the second half (leapMonthIndex 2) the month moves forward by one and wraps,
                // so 5 becomes 6 and 12 becomes 1.
                if (leapMonthIndex == 2)
                {
                    indianMonth = indianMonth % 12 + 1;
                }

                // jupiterSignIndex is derived again here because marsSignIndex may have changed
                // after GregorianToKartikadi set it.
                jupiterSignIndex = Kaliyuga(marsSignIndex);
            }
            catch (Exception X_in_exc)
            {
                System.Windows.MessageBox.Show(X_in_exc.Message + "GregorianToChaitradi()");
            }
        }


        /// <summary>
        /// Formats the Tithi finish time given in hours
        /// </summary>
        private string TithiEndingTime(double x_in_t)
        {
            // Formats an hour count such as the tithi ending time as hours, minutes and seconds by
            // way of CalculationHelpers.FormatHourMinuteSecondRound.
            string x_out = "";
            new CalculationHelpers().FormatHourMinuteSecondRound(x_in_t, out x_out);
            return x_out;
        }

        /// <summary>
        /// Finds and formats all values for Kartikadi date. 
        /// </summary>
        private void GregorianToKartikadi()
        {
            double j, fJd, fTts, fTTs, fJ, fTw, fNl, fSign;
            int fGt;
            TmType T1;
            DtType D1;
            try
            {
                if (DallaRa.GlobalFunction.ActiveSet == null)
                {
                    DallaRa.GlobalFunction.ActiveSet = ActiveSet;	// This form can run independantly
                }

                // D1 starts from currentDate and later receives the date of the new moon; T1
                // formats that moment's time.
                T1 = birthTime;
                D1 = currentDate;

                // Both outputs are reset on every run, so a result left from an earlier date never
                // remains if no adhika case is found.
                moonTimeText = "";
                tithiAdhikCode = 0;

                // Within this method ascendantDegree first holds the moon-minus-sun elongation in
                // degrees in the range 0 to 360, then that value divided by 12, and from the
                // NewMoon call on the sun's longitude and finally its sign index.
                j = astronomy.Days(currentDate, birthTime);
                fJd = astronomy.SunRise(j);
                //Compute the longitudes of sun and moon at sunrise on julian day fJd
                ascendantDegree = CalculationHelpers.FloorRemainder(astronomy.CalcDegree(2, fJd) - astronomy.CalcDegree(1, fJd), 360d);

                // TithiEnding moves fTts forward from sunrise to the moment the elongation reaches
                // the next multiple of 12 degrees.
                fTts = fJd;
                TithiEnding(ref fTts, ascendantDegree);

                // The ending moment becomes hours as the day fraction times 24 plus dZone / 15;
                // for example a fraction of 0.25 with dZone 0 gives 6.0, and 24 is added when the
                // end lies before fJd.
                if (fTts < fJd)
                {
                    fTTs = (fTts - System.Math.Floor(fTts)) * 24 + DallaRa.GlobalFunction.ActiveSet.dZone / 15.0 + 24.0;
                }
                else
                {
                    fTTs = (fTts - System.Math.Floor(fTts)) * 24 + DallaRa.GlobalFunction.ActiveSet.dZone / 15.0;
                }

                cityText = TithiEndingTime(fTTs);
                // Dividing by 12 gives the tithi count as a fraction; for example 100 degrees
                // gives 8.33, so tithiNumber is 8 (range 0 to 29) with 0.33 of it elapsed.
                ascendantDegree = ascendantDegree / 12.0;
                tithiNumber = Convert.ToInt32(System.Math.Floor(ascendantDegree));	// Calc tithi

                // With less than 0.2 of the tithi elapsed at sunrise, the next sunrise is tested:
                // if the same tithi is still running there, it spans two sunrises (code 1) and no
                // single ending time is shown.
                if (ascendantDegree - tithiNumber < 0.2)
                {
                    fTw = astronomy.SunRise(j + 1.0);
                    fNl = CalculationHelpers.FloorRemainder(astronomy.CalcDegree(2, fTw) - astronomy.CalcDegree(1, fTw), 360d) / 12.0;
                    fGt = Convert.ToInt32(System.Math.Floor(fNl));
                    if (tithiNumber == fGt)
                    {
                        tithiAdhikCode = 1;
                        cityText = " ---";
                    }
                }
                else if (ascendantDegree - tithiNumber > 0.8)
                {
                    // With more than 0.8 elapsed, the previous sunrise is tested first; the same
                    // tithi there gives code 2.
                    fTw = astronomy.SunRise(j - 1.0);
                    fNl = CalculationHelpers.FloorRemainder(astronomy.CalcDegree(2, fTw) - astronomy.CalcDegree(1, fTw), 360d) / 12.0;
                    fGt = Convert.ToInt32(System.Math.Floor(fNl));
                    if (tithiNumber == fGt)
                    {
                        tithiAdhikCode = 2;
                    }
                    else
                    {
                        // Otherwise, if the next sunrise is already two tithis ahead (mod 30, e.g.
                        // 8 now and 10 next), the tithi between them touches no sunrise; code 3
                        // appends its end, searched from half a day after the first end.
                        fTw = astronomy.SunRise(j + 1.0);
                        fNl = CalculationHelpers.FloorRemainder(astronomy.CalcDegree(2, fTw) - astronomy.CalcDegree(1, fTw), 360d) / 12.0;
                        fGt = Convert.ToInt32(System.Math.Floor(fNl));

                        if (tithiNumber == CalculationHelpers.FloorRemainderFloat(fGt - 2, 30f))
                        {
                            tithiAdhikCode = 3;
                            fTts = fTts + 0.5;
                            fNl = CalculationHelpers.FloorRemainder(astronomy.CalcDegree(2, fTts) - astronomy.CalcDegree(1, fTts), 360d);
                            TithiEnding(ref fTts, fNl);
                            if (fTts < fTw)
                            {
                                fTTs = (fTts - System.Math.Floor(fTts)) * 24 + DallaRa.GlobalFunction.ActiveSet.dZone / 15.0 + 24.0;
                            }
                            else
                            {
                                fTTs = (fTts - System.Math.Floor(fTts)) * 24 + DallaRa.GlobalFunction.ActiveSet.dZone / 15.0;
                            }
                            cityText = cityText + " - " + TithiEndingTime(fTTs);
                        }
                    }
                }
                // Multiplying by 12 again restores the full elongation for the new moon search.
                ascendantDegree = ascendantDegree * 12.0d;

                // For Chaitradi a second-half elongation is made negative, for example 200 becomes
                // -160, so NewMoon searches forward to the following conjunction instead of back
                // to the preceding one.
                if ((calendarType == 6) && (ascendantDegree >= 180))
                {
                    ascendantDegree = ascendantDegree - 360;
                }

                // NewMoon leaves fJd at the conjunction and ascendantDegree at the sun's longitude
                // there.
                NewMoon(ref fJd, ref ascendantDegree);	// Calc actual Kartikadi date D1
                D1.NumToDateType(fJd);

                // moonTimeText receives the sun's position inside its 30-degree sign, and
                // dateTimeText the date and time of the conjunction.
                locationStore.FormatSignedHms(CalculationHelpers.FloorRemainder(ascendantDegree, 30), out moonTimeText);
                dateTimeText = D1.DateToStr() + " " + T1.TimeStrFull(fJd);

                // fJ is the degree within the sign (0 to 30) and ascendantDegree becomes the sign
                // index 0 to 11; for example 47.5 degrees gives fJ 17.5 and index 1.
                fJ = CalculationHelpers.FloorRemainder(ascendantDegree, 30);
                ascendantDegree = System.Math.Floor(ascendantDegree / 30);

                // mahAdhikIndex ends as 0 to 5: 1 or 2 for an adhika month found one conjunction
                // away, plus 3 when the opposite conjunction also lands at the sign edge, which
                // ShowHideMahAdhik maps to its own labels.
                mahAdhikIndex = 0;
                if (fJ < 3)	// Chandra adhika months - 0 to 3 degrees
                {
                    // Passing -360 makes NewMoon's first step move about one lunar month forward,
                    // so the next conjunction is checked; if the sun is then past 27 degrees, both
                    // conjunctions fall in the same sign.
                    fSign = -360.0;
                    fTw = fJd;

                    NewMoon(ref fJd, ref fSign);
                    if (CalculationHelpers.FloorRemainder(fSign, 30) > 27)
                    {
                        mahAdhikIndex = 1;
                    }

                    // Only Chaitradi also checks the previous conjunction from the saved moment
                    // fTw, so a result of 4 can only arise for calendarType 6.
                    if (calendarType == 6)
                    {
                        fJd = fTw;
                        fSign = 360;

                        NewMoon(ref fJd, ref fSign);
                        if (CalculationHelpers.FloorRemainder(fSign, 30) > 27)
                        {
                            mahAdhikIndex = mahAdhikIndex + 3;	// Chandra kshaya also added
                        }
                    }
                }
                else if (fJ > 27)
                {
                    // When the sun is past 27 degrees, +360 steps one month back to the previous
                    // conjunction; a sun below 3 degrees there sets 2, and only calendarType 7
                    // adds the forward check, so 5 only arises for it.
                    fSign = 360;
                    fTw = fJd;

                    NewMoon(ref fJd, ref fSign);
                    if (CalculationHelpers.FloorRemainder(fSign, 30) < 3)
                    {
                        mahAdhikIndex = 2;
                    }

                    if (calendarType == 7)
                    {
                        fJd = fTw;
                        fSign = -360.0;
                        NewMoon(ref fJd, ref fSign);
                        if (CalculationHelpers.FloorRemainder(fSign, 30) < 3)
                        {
                            mahAdhikIndex = mahAdhikIndex + 3;	// Chandra kshaya also added
                        }
                    }
                }

                // The 0 to 29 tithi splits into a half index 0 or 1 and a day 1 to 15; for example
                // 20 gives half 1 and day 6, and after the increment below leapMonthIndex is 1 or
                // 2.
                leapMonthIndex = Convert.ToInt32(System.Math.Floor(tithiNumber / 15.0));
                tithiNumber = tithiNumber - leapMonthIndex * 15 + 1;
                // In the second half of Chaitradi the month takes the sign index itself, and
                // otherwise the index one higher, wrapped to 0 to 11 before the increment below
                // makes it 1 to 12.
                if ((calendarType == 6) && (leapMonthIndex == 1))
                {
                    indianMonth = (int)ascendantDegree % 12;
                }
                else
                {
                    indianMonth = ((int)ascendantDegree + 1) % 12;
                }

                // The year counter starts at the Gregorian year plus 56 and gains one when both
                // the 0-based month and currentDate.Month exceed 6; for example 2000 gives 2056,
                // or 2057, and sakaYear 1921 or 1922.
                marsSignIndex = currentDate.Year + 56;
                if ((indianMonth > 6) && (currentDate.Month > 6))
                {
                    marsSignIndex++;
                }
                indianMonth++;
                leapMonthIndex++;
                sakaYear = marsSignIndex - 135;
                jupiterSignIndex = Kaliyuga(marsSignIndex);
            }
            catch (Exception X_in_exc)
            {
                System.Windows.MessageBox.Show(X_in_exc.Message + "GregorianToKartikadi()");
            }
        }


        /// <summary>
        /// Method that computes the New Moon and also the Tithi.
        /// </summary>
        private void NewMoon(ref double b, ref double e)
        {
            // Iterates on moment b until the moon-minus-sun elongation is within 0.0001 degrees of
            // zero, stopping after 10 steps at most; e comes in as the starting gap and goes out
            // as the sun's longitude at the final b.
            if (DallaRa.GlobalFunction.ActiveSet == null)
            {
                DallaRa.GlobalFunction.ActiveSet = ActiveSet;
            }

            for (int i = 1; i <= 10; i++)
            {
                // A positive gap moves b back in time and a negative gap moves it forward, so
                // callers passing +360 or -360 jump about one lunar month back or forward.
                b = b - e * 29.53 / 360;
                sunLongitude = astronomy.CalcDegree(1, b);
                moonLongitude = astronomy.CalcDegree(2, b);
                e = moonLongitude - sunLongitude;
                // Wrapping the gap into -180 to 180 makes each step aim at the nearest conjunction
                // instead of one about a month away.
                if (e > 180)
                {
                    e = e - 360;
                }
                else if (e < -180.0)
                {
                    e = e + 360;
                }
                // Setting i to 99 is the loop's early exit once the gap is small enough;
                // sunLongitude and moonLongitude stay as computed at the last b.
                if (System.Math.Abs(e) < 0.0001)
                {
                    i = 99;
                }
            }
            // Callers read the returned e as the sun's longitude at the conjunction, not as the
            // remaining gap.
            e = sunLongitude;
        }

        /// <summary>
        /// Method that computes the time at which the tithi ends
        /// </summary>
        private void TithiEnding(ref double b, double e)
        {
            if (DallaRa.GlobalFunction.ActiveSet == null)
            {
                DallaRa.GlobalFunction.ActiveSet = ActiveSet;	// This form can run independantly
            }
            // y is the completed tithi count from the starting elongation, and f is the distance
            // to the next 12-degree boundary; for example e = 100 gives y = 8 and f = 96 - 100 +
            // 12 = 8.
            double y = (int)(e / 12d);
            double f = y * 12.0 - e + 12.0;

            for (int i = 1; i <= 10; i++)
            {
                // b moves forward only through the ref argument, and e is a by-value copy, so the
                // caller's elongation is unchanged.
                b = b + f * 29.53 / 360;
                sunLongitude = astronomy.CalcDegree(1, b);
                moonLongitude = astronomy.CalcDegree(2, b);
                e = CalculationHelpers.FloorRemainder(moonLongitude - sunLongitude, 360.0);
                f = y * 12.0 - e + 12.0;
                // When the target is the 360-degree boundary and the elongation has wrapped past
                // it, for example y = 29 and e = 2, f becomes 358 and is turned into -2 so the
                // next step goes back.
                if (f > 180.0)
                {
                    f = f - 360.0;
                }

                if (System.Math.Abs(f) < 0.0001)
                {
                    i = 99;
                }
            }
        }


        private void ShowHidetithiAdhik()
        {
            try
            {
                // Shows the tithi adhika state found by GregorianToKartikadi: codes 1 and 2 show
                // the button with adhikLabels[3] or [4], and code 3 shows the label instead; any
                // other value changes nothing here.
                int i = tithiAdhikCode;
                if (i == 0)
                {
                    TithiAdhikButton.Visibility = System.Windows.Visibility.Collapsed;
                    TithiAdhikLabel.Visibility = System.Windows.Visibility.Collapsed;
                }
                else if (i == 1)
                {
                    TithiAdhikButton.Visibility = System.Windows.Visibility.Visible;
                    TithiAdhikButton.Content = adhikLabels[3];
                    TithiAdhikLabel.Visibility = System.Windows.Visibility.Collapsed;
                }
                else if (i == 2)
                {
                    TithiAdhikButton.Visibility = System.Windows.Visibility.Visible;
                    TithiAdhikButton.Content = adhikLabels[4];
                    TithiAdhikLabel.Visibility = System.Windows.Visibility.Collapsed;
                }
                else if (i == 3)
                {
                    TithiAdhikButton.Visibility = System.Windows.Visibility.Collapsed;
                    TithiAdhikLabel.Visibility = System.Windows.Visibility.Visible;
                    // tithiNumber is 1 to 15 here, so mod 15 plus 1 gives the following day of the
                    // half, wrapping 15 to 1; for example 5 shows 6.
                    TithiAdhikLabel.Content = Convert.ToString(CalculationHelpers.FloorRemainderFloat(tithiNumber, 15f) + 1f) + " " + adhikLabels[2];
                }
            }
            catch (Exception X_in_exc)
            {
                System.Windows.MessageBox.Show(X_in_exc.Message + "CalendarShowHideAdhik()");
            }
        }


        private void ShowHideMahAdhik()
        {
            try
            {
                // Maps mahAdhikIndex 0 to 5 onto the button, the info label and the month label;
                // values above 5 change nothing.
                int i = mahAdhikIndex;
                if (i == 0)
                {
                    MahAdhikButton.Visibility = System.Windows.Visibility.Collapsed;
                    MahAdhikInfoLabel.Visibility = System.Windows.Visibility.Collapsed;
                    AdhikMonthLabel.Visibility = System.Windows.Visibility.Collapsed;
                }
                else if (i == 1)
                {
                    MahAdhikButton.Visibility = System.Windows.Visibility.Visible;
                    MahAdhikButton.Content = "1";
                    MahAdhikInfoLabel.Visibility = System.Windows.Visibility.Collapsed;
                    AdhikMonthLabel.Visibility = System.Windows.Visibility.Collapsed;
                    // The suffix picks adhikLabels[5] or [6] by half, and Chaitradi and Kartikadi
                    // pick them in opposite order for values 1 and 2.
                    if (calendarType == 6)
                    {
                        if (leapMonthIndex == 1)
                        {
                            MahAdhikButton.Content = MahAdhikButton.Content + " - " + adhikLabels[6];
                        }
                        else if (leapMonthIndex == 2)
                        {
                            MahAdhikButton.Content = MahAdhikButton.Content + " - " + adhikLabels[5];
                        }
                    }
                    else if (calendarType == 7)
                    {
                        MahAdhikButton.Content = MahAdhikButton.Content + " - " + adhikLabels[6];
                    }
                }

                else if (i == 2)
                {
                    MahAdhikButton.Visibility = System.Windows.Visibility.Visible;
                    MahAdhikButton.Content = "2";
                    MahAdhikInfoLabel.Visibility = System.Windows.Visibility.Collapsed;
                    AdhikMonthLabel.Visibility = System.Windows.Visibility.Collapsed;
                    if (calendarType == 6)
                    {
                        if (leapMonthIndex == 1)
                        {
                            MahAdhikButton.Content = MahAdhikButton.Content + " - " + adhikLabels[5];
                        }
                        else if (leapMonthIndex == 2)
                        {
                            MahAdhikButton.Content = MahAdhikButton.Content + " - " + adhikLabels[6];
                        }
                    }
                    else if (calendarType == 7)
                    {
                        MahAdhikButton.Content = MahAdhikButton.Content + " - " + adhikLabels[5];
                    }
                }
                else if (i == 3)
                {
                    // Value 3 means both neighbouring conjunctions were at the sign edge, so the
                    // month label and the info label are shown and the button is hidden.
                    MahAdhikButton.Visibility = System.Windows.Visibility.Collapsed;
                    MahAdhikInfoLabel.Visibility = System.Windows.Visibility.Visible;
                    AdhikMonthLabel.Visibility = System.Windows.Visibility.Visible;

                    if (leapMonthIndex == 1)
                    {
                        AdhikMonthLabel.Content = adhikLabels[5];
                    }
                    else if (leapMonthIndex == 2)
                    {
                        AdhikMonthLabel.Content = adhikLabels[6];
                    }

                    if (calendarType == 6)
                    {
                        // indianMonth is 1 to 12; Chaitradi offsets it by -2 and Kartikadi by 0
                        // before reducing mod 12, so for example indianMonth 1 gives index 11
                        // under Chaitradi and indianMonth 12 gives index 0 under Kartikadi.
                        MahAdhikInfoLabel.Content = adhikLabels[2] + " - " + metalNames[(int)CalculationHelpers.FloorRemainderFloat(indianMonth - 2, 12)];
                    }
                    else if (calendarType == 7)
                    {
                        MahAdhikInfoLabel.Content = adhikLabels[2] + " - " + metalNames[(int)CalculationHelpers.FloorRemainderFloat(indianMonth, 12)];
                    }
                }
                else if (i == 4)
                {
                    // Value 4 comes only from the Chaitradi path, so the -2 offset is used without
                    // testing calendarType; value 5 below comes only from the Kartikadi path and
                    // uses offset 0.
                    MahAdhikButton.Visibility = System.Windows.Visibility.Visible;
                    MahAdhikButton.Content = "1";
                    MahAdhikInfoLabel.Visibility = System.Windows.Visibility.Visible;
                    AdhikMonthLabel.Visibility = System.Windows.Visibility.Collapsed;
                    MahAdhikInfoLabel.Content = adhikLabels[2] + " - " + metalNames[(int)CalculationHelpers.FloorRemainderFloat(indianMonth - 2, 12)];
                    if (leapMonthIndex == 1)
                    {
                        MahAdhikButton.Content = MahAdhikButton.Content + " - " + adhikLabels[6];
                    }
                    else if (leapMonthIndex == 2)
                    {
                        MahAdhikButton.Content = MahAdhikButton.Content + " - " + adhikLabels[6];
                    }
                }
                else if (i == 5)
                {
                    MahAdhikButton.Visibility = System.Windows.Visibility.Visible;
                    MahAdhikButton.Content = "2";
                    MahAdhikInfoLabel.Visibility = System.Windows.Visibility.Visible;
                    AdhikMonthLabel.Visibility = System.Windows.Visibility.Collapsed;
                    MahAdhikInfoLabel.Content = adhikLabels[2] + " - " + metalNames[(int)CalculationHelpers.FloorRemainderFloat(indianMonth, 12)];
                    if (leapMonthIndex == 1)
                    {
                        MahAdhikButton.Content = MahAdhikButton.Content + " - " + adhikLabels[5];
                    }
                    else if (leapMonthIndex == 2)
                    {
                        MahAdhikButton.Content = MahAdhikButton.Content + " - " + adhikLabels[6];
                    }
                }
            }
            catch (Exception X_in_exc)
            {
                System.Windows.MessageBox.Show(X_in_exc.Message + "CalendarShowHideAdhik()");
            }
        }



        /// <summary>
        /// Hides the additional lunar calendar options like Paksha and Adhika
        /// </summary>
        private void CalendarFormHideOptControls()
        {
            try
            {
                // AdhikMonthLabel is not touched here.
                PakshaCombo.Visibility = System.Windows.Visibility.Collapsed;
                PakshaLabel.Visibility = System.Windows.Visibility.Collapsed;
                NationalLabel.Visibility = System.Windows.Visibility.Collapsed;

                TithiAdhikButton.Visibility = System.Windows.Visibility.Collapsed;
                TithiAdhikLabel.Visibility = System.Windows.Visibility.Collapsed;

                MahAdhikButton.Visibility = System.Windows.Visibility.Collapsed;
                MahAdhikInfoLabel.Visibility = System.Windows.Visibility.Collapsed;
            }
            catch (Exception X_in_exc)
            {
                System.Windows.MessageBox.Show(X_in_exc.Message + "CalendarFormHideOptControls()");
            }
        }


        /// <summary>
        /// Shows the additional lunar calendar options like Paksha and Adhika
        /// </summary>
        private void CalendarFormShowOptControls()
        {
            try
            {
                // Every optional control is made visible here.
                NationalLabel.Visibility = System.Windows.Visibility.Visible;
                PakshaLabel.Visibility = System.Windows.Visibility.Visible;
                PakshaCombo.Visibility = System.Windows.Visibility.Visible;

                TithiAdhikButton.Visibility = System.Windows.Visibility.Visible;
                TithiAdhikLabel.Visibility = System.Windows.Visibility.Visible;

                MahAdhikButton.Visibility = System.Windows.Visibility.Visible;
                MahAdhikInfoLabel.Visibility = System.Windows.Visibility.Visible;
            }
            catch (Exception X_in_exc)
            {
                System.Windows.MessageBox.Show(X_in_exc.Message + "CalendarFormShowOptControls()");
            }
        }


        /// <summary>
        /// Converts Gregorian date to National Era
        /// </summary>
        private void GregorianToNational()
        {
            int[] months;
            try
            {
                if (DallaRa.GlobalFunction.ActiveSet == null)
                {
                    DallaRa.GlobalFunction.ActiveSet = ActiveSet;	// This form can run independently
                }

                // Each entry is the Gregorian day of the month, counted from March at index 0, on
                // which that national month begins; in a leap year the first one starts a day
                // earlier.
                months = new int[] { 22, 21, 22, 22, 23, 23, 23, 23, 22, 22, 21, 20 };
                // The absolute year is tested, so negative years use the leap rule of their
                // magnitude.
                if (CalculationHelpers.IsLeapYear(System.Math.Abs(currentDate.Year)))
                {
                    //Leap year
                    months[0] = months[0] - 1;
                }

                // Maps the Gregorian month to a 0-based index with March as 0: January gives 10
                // and December gives 9.
                indianMonth = (currentDate.Month + 9) % 12;

                // On or after the start day the date is in the month that starts there; for
                // example 25 March in a common year gives day 25 - 22 + 1 = 4 of month 1.
                if (currentDate.Day >= months[indianMonth])
                {
                    tithiNumber = currentDate.Day - months[indianMonth] + 1;
                    indianMonth++;
                }
                else
                {
                    // Before the start day, the count runs from the previous month's start; for
                    // example 10 March with DaysInMonth[2] = 28 gives 10 + 28 - 20 + 1 = 19 of
                    // month 12.
                    CalculationHelpers.UpdateFebruaryDays(System.Math.Abs(currentDate.Year));
                    tithiNumber = currentDate.Day + GlobalState.DaysInMonth[(currentDate.Month + 10) % 12 + 1] - months[(currentDate.Month + 8) % 12] + 1;
                    indianMonth = (indianMonth + 11) % 12 + 1;
                }

                // The year is the Gregorian year plus 57, one less when a month after 6 falls in a
                // Gregorian month before June, and sakaYear is that value minus 135.
                marsSignIndex = currentDate.Year + 57;
                if ((indianMonth > 6) && (currentDate.Month < 6))
                {
                    marsSignIndex--;
                }

                sakaYear = marsSignIndex - 135;
                // Months 1 to 6 have 31 days and the rest 30, except month 1 of a common year,
                // which has 30.
                monthDays = 30;
                if (indianMonth < 7)
                {
                    monthDays = 31;
                    if ((!CalculationHelpers.IsLeapYear(System.Math.Abs(currentDate.Year))) && (indianMonth == 1))
                    {
                        monthDays = 30;
                    }
                }
                // cycleYear becomes the Gregorian day on which the national month began, which can
                // be zero or negative (for example 10 - 19 + 1 = -8), and is passed with the month
                // and year to NormalizeDate.
                cycleYear = currentDate.Day - tithiNumber + 1;
                minuteValue = currentDate.Month;
                nationalYear = currentDate.Year;

                CalculationHelpers.NormalizeDate(ref cycleYear, ref minuteValue, ref nationalYear);
                jupiterSignIndex = Kaliyuga(marsSignIndex);
            }
            catch (Exception X_in_exc)
            {
                System.Windows.MessageBox.Show(X_in_exc.Message + "GregorianToNational()");
            }
        }

        #endregion Private methods
    }
}

/*
 * Handles stepping, typing and confirming a birth date and time, which can be entered on a 24-hour
 * clock or in ghati, pala and vipala. editField names the active field: 1 to 3 are the ghati
 * boxes, 4 to 6 are hours, minutes and seconds, and 7 is the calendar date. The one-step and
 * ten-step buttons move that field with wraparound, and typed clock values arrive through the
 * TextChanged handlers; both paths then call ConvertTime and SetGhatiControlsFromVar. The flags
 * suppressBoxTextChanged and suppressCalendarSelection stop writes made in code from re-entering
 * those handlers. OK and Cancel either store the result in ActiveSet and switch panels or hand the
 * values to an enclosing LeoTimeControl, and other handlers set the time correction and exchange
 * stored chart entries.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Accept date and time of birth details in hours or ghati - pala - vipala.
    /// BirthDetails.xaml.cs code-behind for BirthDetails.xaml control
    /// </summary>
    public sealed partial class BirthDetails : UserControl
    {
        /// <summary>
        /// Hours box gets focus - sets editField = 4
        /// </summary>
        private void gtxtHrs_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Focusing the hours box sets editField to 4, so the next step button press lands
                // in case 4 of the Call...Calc methods and changes clockBoxTime.Hour.
                this.editField = 4;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "txtHrs_GotFocus()");
            }
        }

        /// <summary>
        /// OK button clicked
        /// </summary>
        private void gbtnOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Hour 24 is accepted only as exactly 24:00:00. A time such as 24:00:01 or
                // 24:30:00 stops here with a message, and nothing is committed or hidden.
                if (clockBoxTime.Hour == 24)
                {
                    if (clockBoxTime.Minute > 0 || clockBoxTime.Second > 0)
                    {
                        MessageBox.Show("Invalid Time in Hours"); return;
                    }
                }

                // IsHosted chooses the branch. One stores a standalone chart's date and time in
                // ActiveSet; the other passes the values to the LeoTimeControl that contains this
                // control.
                if (IsHosted == false)						// new chart
                {
                    // Convert.ToDateTime on the boxed nullable SelectedDate gives
                    // DateTime.MinValue when no date is picked. The date then reaches calendarDate
                    // as dd/MM/yyyy text, the same layout the year-step date cases use.
                    DateTime CachedDate = Convert.ToDateTime(BirthCalendar.SelectedDate);
                    calendarDate.StrToDtType(CachedDate.ToString("dd/MM/yyyy"));
                    this.ActiveSet.DOB = this.calendarDate;
                    // The time is rebuilt by joining the three clock boxes with colons. For
                    // example 9, 5 and 30 give "9:5:30", so StrToTmType receives the parts
                    // unpadded, just as they were typed or stepped.
                    displayTime.StrToTmType(HoursBox.Text + ":" + aais.Text + ":" + aait.Text);
                    this.ActiveSet.TOB = displayTime;
                    // IsLoadingDetails is raised only while the display boxes below are filled
                    // from ActiveSet, and it is lowered before the panels switch.
                    this.IsLoadingDetails = true;
                    hourTextBox.Text = this.ActiveSet.TOB.Hour.ToString("00");
                    // meridiemIndex is 1 for hours 12 to 23, and also for 24, and 0 otherwise.
                    // Adding 1 picks meridiemLabels[1] or [2], the same two slots that
                    // gtxtHrs_TextChanged uses for the entry button.
                    if (this.ActiveSet.TOB.Hour > 11)
                    { this.meridiemIndex = 1; }
                    else
                    { this.meridiemIndex = 0; }
                    BirthMeridiemButton.Content = meridiemLabels[meridiemIndex + 1];
                    minuteTextBox.Text = this.ActiveSet.TOB.Minute.ToString("00");
                    secondTextBox.Text = this.ActiveSet.TOB.Second.ToString("00");
                    // The display boxes are zero-padded: day and month to two digits and year to
                    // four, so a year of 7 shows as 0007.
                    dayTextBox.Text = this.ActiveSet.DOB.Day.ToString("00");
                    monthTextBox.Text = this.ActiveSet.DOB.Month.ToString("00");
                    YearBox.Text = this.ActiveSet.DOB.Year.ToString("0000");
                    this.IsLoadingDetails = false;
                    // After the entry, calendar and chart panels are collapsed, AlternateViewbox
                    // is the only one of these panels left visible.
                    this.CalendarPanel.Visibility = Visibility.Collapsed;
                    this.aags.Visibility = Visibility.Collapsed;
                    this.DatePanel.Visibility = Visibility.Collapsed;
                    this.AlternateViewbox.Visibility = Visibility.Visible;
                    this.ChartPanel.Visibility = Visibility.Collapsed;
                }
                else									// Transit form
                {
                    // The transit branch turns the same calendar and clock inputs into
                    // calendarDate and displayTime but does not write ActiveSet here. The host
                    // receives them as its BTN_Date and BTN_Time captions before DrawTransitChart
                    // runs.
                    DateTime dt = Convert.ToDateTime(BirthCalendar.SelectedDate);
                    this.calendarDate.StrToDtType(dt.ToString("dd/MM/yyyy"));
                    // FindAncestor searches upward from this control. Every call on tt below needs
                    // a LeoTimeControl above it, and any exception thrown on the way ends in the
                    // catch's message box.
                    LeoTimeControl tt = ArrayHelpers.FindAncestor<LeoTimeControl>(this);
                    displayTime.StrToTmType(HoursBox.Text + ":" + aais.Text + ":" + aait.Text);
                    this.ChartPanel.Visibility = Visibility.Collapsed;
                    this.CalendarPanel.Visibility = Visibility.Collapsed;
                    this.aags.Visibility = Visibility.Collapsed;
                    this.DatePanel.Visibility = Visibility.Collapsed;
                    this.AlternateViewbox.Visibility = Visibility.Collapsed;
                    // All five local panels are collapsed before the host's
                    // ControlVisibilityManager runs. The captions are set after that, and the
                    // transit chart is drawn last.
                    tt.ControlVisibilityManager();
                    tt.BTN_Date.Content = this.calendarDate.DateToStr();
                    tt.BTN_Time.Content = displayTime.TimeToStrFull();
                    tt.DrawTransitChart();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "btnOK_Click()");
            }
        }

        /// <summary>
        /// Cancel button clicked - restores label values
        /// </summary>
        void gbtnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel commits nothing from the boxes or the calendar. There is no try block here,
            // so an exception raised in this handler is not turned into a message box as in the
            // other handlers.
            this.CalendarPanel.Visibility = Visibility.Collapsed;
            this.aags.Visibility = Visibility.Collapsed;
            this.DatePanel.Visibility = Visibility.Collapsed;
            this.ChartPanel.Visibility = Visibility.Collapsed;
            this.ChartPanel.Visibility = Visibility.Collapsed;
            if (IsHosted == false)
            {
                this.AlternateViewbox.Visibility = Visibility.Visible;			// main form
            }
            else														// transit form
            {
                // In the transit host, the form collapses its own AlternateViewbox as well. It
                // then calls ControlVisibilityManager and SetValues on the enclosing
                // LeoTimeControl, in that order.
                LeoTimeControl zz = ArrayHelpers.FindAncestor<LeoTimeControl>(this);
                this.AlternateViewbox.Visibility = Visibility.Collapsed;
                zz.ControlVisibilityManager();
                zz.SetValues();
            }
        }

        //===================== controls ghati pala vipala dates in input form

        /// <summary>
        /// button Cancel 1st page
        /// return to report page or date panel
        /// </summary>
        private void btncanc_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // entryNo records pageIndex as a byte before any branch runs, so it changes even
                // on report pages 2 and 3. btnchaneg_Click later reads entryNo as DefaultLevel.
                this.entryNo = (byte)this.pageIndex;
                // Report pages 2 and 3 do nothing here apart from the entryNo update. Page 0
                // closes the popup and re-enables HostGrid, and every other page returns to the date
                // panel.
                if (GlobalState.ReportPageIndex != 3 && GlobalState.ReportPageIndex != 2)
                {
                    if (GlobalState.ReportPageIndex == 0)
                    {
                        ArrayHelpers.FindAncestor<System.Windows.Controls.Primitives.Popup>(this).IsOpen = false;
                        ArrayHelpers.FindAncestor<Fixedpagelayout>(this).HostGrid.IsEnabled = true;
                        // On page 0 the next ReportPageIndex depends on ExtraLabel. "print" moves
                        // to page 3 and also sets ReportPageCount to 3; any other label moves to
                        // page 2. Any exception in this handler is discarded without a message.
                        if (GlobalState.ExtraLabel == "print")
                        { GlobalState.ReportPageIndex = 3; GlobalState.ReportPageCount = 3; }
                        else
                        { GlobalState.ReportPageIndex = 2; }
                    }
                    else
                    {
                        this.DatePanel.Visibility = Visibility.Visible;
                        this.AlternateViewbox.Visibility = Visibility.Collapsed;
                        this.ChartPanel.Visibility = Visibility.Collapsed;
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// decrement time by 10 years
        /// </summary>
        private void btndown10Year_Click(object sender, RoutedEventArgs e)
        {
            // The click handler only wraps the step. A failure, such as non-numeric text in the
            // active box making Convert.ToSByte throw, is shown with the handler's name appended.
            try { CallDown10YearCalc(); }
            catch (Exception ex)
            { MessageBox.Show(ex.Message + " btndown10Year_Click()"); }
        }

        /// <summary>
        /// decrement time by 10 years
        /// called from clock
        /// </summary>
        private void CallDown10YearCalc()
        {
            // suppressBoxTextChanged stays true while the boxes are rewritten so the TextChanged handlers return
            // early. Without it, each Text assignment would convert the time again from a
            // half-updated state.
            this.suppressBoxTextChanged = true;

            // Each time case reads the active box, moves it down by 10, writes the text back and
            // copies the number into GhatiTime or clockBoxTime. A value too small to lose 10 wraps
            // to the top of its range instead of carrying. For example, 25 ghatis become 15, but 7
            // become 59, not 57.
            switch (this.editField)
            {
                case 1:		// Ghatis
                    // signDirection is a shared sbyte holding the value being stepped. The box
                    // text must be an integer within the sbyte range for Convert.ToSByte,
                    // otherwise the step throws before the box is changed.
                    this.signDirection = Convert.ToSByte(GhatiHoursBox.Text);
                    if (this.signDirection > 9)
                    { this.signDirection = Convert.ToSByte(this.signDirection - 10); GhatiHoursBox.Text = this.signDirection.ToString(); }
                    else
                    { this.signDirection = 59; GhatiHoursBox.Text = "59"; this.editField = 1; }
                    // GhatiTime holds the numeric copy of the three ghati boxes and clockBoxTime
                    // that of the three clock boxes. Each case writes only the one part it
                    // stepped.
                    this.GhatiTime.Hour = Convert.ToInt32(GhatiHoursBox.Text);
                    break;

                case 2:		// Palas
                    // When palas wrap to 59, editField becomes 1, so the next press steps ghatis
                    // instead. The higher field itself is not decremented.
                    this.signDirection = Convert.ToSByte(GhatiMinutesBox.Text);
                    if (this.signDirection > 9)
                    { this.signDirection = Convert.ToSByte(this.signDirection - 10); GhatiMinutesBox.Text = this.signDirection.ToString(); }
                    else
                    { this.signDirection = 59; GhatiMinutesBox.Text = "59"; this.editField = 1; this.GhatiTime.Minute = Convert.ToInt32(GhatiMinutesBox.Text); }
                    this.GhatiTime.Minute = Convert.ToInt32(GhatiMinutesBox.Text);
                    break;

                case 3:		// Vipalas
                    // When vipalas wrap to 59, editField moves to 2, the palas box, so further
                    // presses act one unit up.
                    this.signDirection = Convert.ToSByte(GhatiSecondsBox.Text);
                    if (this.signDirection > 9)
                    { this.signDirection = Convert.ToSByte(this.signDirection - 10); GhatiSecondsBox.Text = this.signDirection.ToString(); }
                    else
                    { this.signDirection = 59; GhatiSecondsBox.Text = "59"; this.editField = 2; this.GhatiTime.Second = Convert.ToInt32(GhatiSecondsBox.Text); }
                    this.GhatiTime.Second = Convert.ToInt32(GhatiSecondsBox.Text);
                    break;

                case 4:		// Hours
                    this.signDirection = Convert.ToSByte(HoursBox.Text);
                    // Hours use their own range. 15 steps to 5, but any hour from 0 to 9 wraps to
                    // 23. The result goes to clockBoxTime.Hour, not to GhatiTime.
                    if (this.signDirection > 9)
                    { this.signDirection = Convert.ToSByte(this.signDirection - 10); HoursBox.Text = this.signDirection.ToString(); }
                    else
                    { this.signDirection = 23; HoursBox.Text = "23"; this.editField = 4; }
                    this.clockBoxTime.Hour = Convert.ToInt32(HoursBox.Text);
                    break;

                case 5:		// Minutes
                    // When minutes wrap to 59, editField becomes 4 (hours); seconds in the next
                    // case move it to 5 (minutes). In both cases the larger unit's box keeps its
                    // value.
                    this.signDirection = Convert.ToSByte(aais.Text);
                    if (this.signDirection > 9)
                    { this.signDirection = Convert.ToSByte(this.signDirection - 10); aais.Text = this.signDirection.ToString(); }
                    else
                    { this.signDirection = 59; aais.Text = "59"; this.editField = 4; this.clockBoxTime.Minute = Convert.ToInt32(aais.Text); }
                    this.clockBoxTime.Minute = Convert.ToInt32(aais.Text);
                    break;

                case 6:		// Seconds
                    this.signDirection = Convert.ToSByte(aait.Text);
                    if (this.signDirection > 9)
                    { this.signDirection = Convert.ToSByte(this.signDirection - 10); aait.Text = this.signDirection.ToString(); }
                    else
                    { this.signDirection = 59; aait.Text = "59"; this.editField = 5; this.clockBoxTime.Second = Convert.ToInt32(aait.Text); }
                    this.clockBoxTime.Second = Convert.ToInt32(aait.Text);
                    break;

                // The date steps from SelectedDate, or DisplayDate when nothing is selected, by
                // whole years. AddYears moves 29 February to 28 February in a non-leap year.
                case 7:		// Date of birth
                    DateTime d = this.BirthCalendar.SelectedDate ?? this.BirthCalendar.DisplayDate;
                    DateTime CachedDate = d.AddYears(-10).Date;
                    // suppressCalendarSelection makes monthCalendar1_SelectedDatesChanged return early, so setting
                    // DisplayDate and SelectedDate does not re-enter the date handler. It is
                    // cleared straight after both assignments.
                    this.suppressCalendarSelection = true;
                    this.BirthCalendar.DisplayDate = CachedDate;
                    this.BirthCalendar.SelectedDate = CachedDate;
                    this.suppressCalendarSelection = false;
                    // The date reaches calendarDate as dd/MM/yyyy text, so StrToDtType must read that
                    // layout.
                    this.calendarDate.StrToDtType(this.BirthCalendar.DisplayDate.ToString("dd/MM/yyyy"));
                    break;

                default:
                    break;
            }
            this.suppressBoxTextChanged = false;
            // The follow-up call reads editField as it stands after any wrap. Values below 4, the
            // ghati side, pass false and 2; values of 4 and above, including the date case 7, pass
            // true and 1.
            if (this.editField < 4)
            { this.ConvertTime(false); this.SetGhatiControlsFromVar(2); }
            else
            { this.ConvertTime(true); this.SetGhatiControlsFromVar(1); }
        }

        /// <summary>
        /// decrement hrs, mins, etc. by one
        /// </summary>
        private void btndown1Year_Click(object sender, RoutedEventArgs e)
        {
            // Like btndown10Year_Click, this only wraps CallDown1YearCalc and reports any
            // exception with the handler's name.
            try { CallDown1YearCalc(); }
            catch (Exception ex)
            { MessageBox.Show(ex.Message + " btndown1Year_Click()"); }
        }

        /// <summary>
        /// decrement hrs, mins, etc. by one
        /// called from clock
        /// </summary>
        private void CallDown1YearCalc()
        {
            this.suppressBoxTextChanged = true;

            // Single downward steps subtract 1, so 12 becomes 11. At 0 they wrap to the top of the
            // range: ghatis, palas, vipalas, minutes and seconds become 59, and hours become 23.
            // On a wrap, editField moves the same way as in the ten-step method.
            switch (this.editField)
            {
                case 1:		// Ghatis
                    this.signDirection = Convert.ToSByte(GhatiHoursBox.Text);
                    if (this.signDirection > 0)
                    { this.signDirection--; GhatiHoursBox.Text = this.signDirection.ToString(); }
                    else
                    { this.signDirection = 59; GhatiHoursBox.Text = "59"; this.editField = 1; }
                    this.GhatiTime.Hour = Convert.ToInt32(GhatiHoursBox.Text);
                    break;

                case 2:		// Palas
                    this.signDirection = Convert.ToSByte(GhatiMinutesBox.Text);
                    if (this.signDirection > 0)
                    { this.signDirection--; GhatiMinutesBox.Text = this.signDirection.ToString(); }
                    else
                    { this.signDirection = 59; GhatiMinutesBox.Text = "59"; this.editField = 1; this.GhatiTime.Minute = Convert.ToInt32(GhatiMinutesBox.Text); }
                    this.GhatiTime.Minute = Convert.ToInt32(GhatiMinutesBox.Text);
                    break;

                case 3:		// Vipalas
                    this.signDirection = Convert.ToSByte(GhatiSecondsBox.Text);
                    if (this.signDirection > 0)
                    { this.signDirection--; GhatiSecondsBox.Text = this.signDirection.ToString(); }
                    else
                    { this.signDirection = 59; GhatiSecondsBox.Text = "59"; this.editField = 2; this.GhatiTime.Second = Convert.ToInt32(GhatiSecondsBox.Text); }
                    this.GhatiTime.Second = Convert.ToInt32(GhatiSecondsBox.Text);
                    break;

                case 4:		// Hours
                    this.signDirection = Convert.ToSByte(HoursBox.Text);
                    if (this.signDirection > 0)
                    { this.signDirection--; HoursBox.Text = this.signDirection.ToString(); }
                    else
                    { this.signDirection = 23; HoursBox.Text = "23"; this.editField = 4; }
                    this.clockBoxTime.Hour = Convert.ToInt32(HoursBox.Text);
                    break;

                case 5:		// Minutes
                    this.signDirection = Convert.ToSByte(aais.Text);
                    if (this.signDirection > 0)
                    { this.signDirection--; aais.Text = this.signDirection.ToString(); }
                    else
                    { this.signDirection = 59; aais.Text = "59"; this.editField = 4; this.clockBoxTime.Minute = Convert.ToInt32(aais.Text); }
                    this.clockBoxTime.Minute = Convert.ToInt32(aais.Text);
                    break;

                case 6:		// Seconds
                    this.signDirection = Convert.ToSByte(aait.Text);
                    if (this.signDirection > 0)
                    { this.signDirection--; aait.Text = this.signDirection.ToString(); }
                    else
                    { this.signDirection = 59; aait.Text = "59"; this.editField = 5; this.clockBoxTime.Second = Convert.ToInt32(aait.Text); }
                    this.clockBoxTime.Second = Convert.ToInt32(aait.Text);
                    break;

                case 7:		// Date of birth
                    // The date moves back one year, using the same suppressed calendar writes and
                    // dd/MM/yyyy hand-off as the ten-year case. Only the AddYears argument
                    // differs.
                    DateTime d = this.BirthCalendar.SelectedDate ?? this.BirthCalendar.DisplayDate;
                    DateTime CachedDate = d.AddYears(-1).Date;
                    this.suppressCalendarSelection = true;
                    this.BirthCalendar.DisplayDate = CachedDate;
                    this.BirthCalendar.SelectedDate = CachedDate;
                    this.suppressCalendarSelection = false;
                    this.calendarDate.StrToDtType(this.BirthCalendar.DisplayDate.ToString("dd/MM/yyyy"));
                    break;

                default:
                    break;
            }

            this.suppressBoxTextChanged = false;
            // As in the other step methods, suppressBoxTextChanged is cleared before ConvertTime,
            // so typing in the boxes is handled again afterwards.
            if (this.editField < 4)
            { this.ConvertTime(false); this.SetGhatiControlsFromVar(2); }
            else
            { this.ConvertTime(true); this.SetGhatiControlsFromVar(1); }
        }

        /// <summary>
        /// set date or time to now
        /// </summary>
        private void btnNowDate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.editField == 7)
                {
                    // With suppressCalendarSelection set, assigning today's date does not run the selection handler.
                    // The return skips the clock update, so only the date changes.
                    this.suppressCalendarSelection = true;
                    this.BirthCalendar.DisplayDate = DateTime.Now;
                    this.BirthCalendar.SelectedDate = DateTime.Now;
                    this.suppressCalendarSelection = false;
                    return;
                }
                // For any editField other than 7, the current local hour, minute and second go
                // into clockBoxTime. The text boxes are not written here, and
                // SetGhatiControlsFromVar receives 0 rather than the 1 or 2 used by the step
                // methods.
                DateTime dn = DateTime.Now;
                this.clockBoxTime.Hour = dn.Hour;
                this.clockBoxTime.Minute = dn.Minute;
                this.clockBoxTime.Second = dn.Second;
                this.ConvertTime(true);
                this.SetGhatiControlsFromVar(0);
            }
            catch (Exception ex)
            { MessageBox.Show(ex.Message + " btnNowDate_Click()"); }
        }

        /// <summary>
        /// increment hrs, mins, etc. by one
        /// </summary>
        private void btnUP1Year_Click(object sender, RoutedEventArgs e)
        {
            // Wraps CallUp1YearCalc so that an exception, for example from unparsable box text, is
            // shown with this handler's name.
            try
            { CallUp1YearCalc(); }
            catch (Exception ex)
            { MessageBox.Show(ex.Message + " btnUp1Year_Click()"); }
        }

        /// <summary>
        /// increment hrs, mins, etc. by one
        /// called from clock
        /// </summary>
        private void CallUp1YearCalc()
        {
            this.suppressBoxTextChanged = true;

            // Single upward steps add 1 and wrap past the top back to 0: 59 ghatis, palas,
            // vipalas, minutes or seconds become 0, and 23 hours become 0. On a wrap, ghatis and
            // hours stay active, palas move editField to 1, vipalas to 2, minutes to 4 and seconds
            // to 5.
            switch (this.editField)
            {
                case 1:		// Ghatis
                    this.signDirection = Convert.ToSByte(GhatiHoursBox.Text);
                    if (this.signDirection < 59)
                    { this.signDirection++; GhatiHoursBox.Text = this.signDirection.ToString(); }
                    else
                    { GhatiHoursBox.Text = "0"; this.editField = 1; }
                    this.GhatiTime.Hour = Convert.ToInt32(GhatiHoursBox.Text);
                    break;

                case 2:		// Palas
                    this.signDirection = Convert.ToSByte(GhatiMinutesBox.Text);
                    if (this.signDirection < 59)
                    { this.signDirection++; GhatiMinutesBox.Text = this.signDirection.ToString(); }
                    else
                    { GhatiMinutesBox.Text = "0"; this.editField = 1; this.GhatiTime.Minute = Convert.ToInt32(GhatiMinutesBox.Text); }
                    this.GhatiTime.Minute = Convert.ToInt32(GhatiMinutesBox.Text);
                    break;

                case 3:		// Vipalas
                    this.signDirection = Convert.ToSByte(GhatiSecondsBox.Text);
                    if (this.signDirection < 59)
                    { this.signDirection++; GhatiSecondsBox.Text = this.signDirection.ToString(); }
                    else
                    {
                        this.signDirection = 0; GhatiSecondsBox.Text = "0";
                        this.editField = 2;
                        this.GhatiTime.Second = Convert.ToInt32(GhatiSecondsBox.Text);
                    }
                    this.GhatiTime.Second = Convert.ToInt32(GhatiSecondsBox.Text);
                    break;

                case 4:		// Hours
                    this.signDirection = Convert.ToSByte(HoursBox.Text);
                    if (this.signDirection < 23)
                    { this.signDirection++; HoursBox.Text = this.signDirection.ToString(); }
                    else
                    {
                        this.signDirection = 0; HoursBox.Text = "0";
                        this.editField = 4;
                    }
                    this.clockBoxTime.Hour = Convert.ToInt32(HoursBox.Text);
                    break;

                case 5:		// Minutes
                    this.signDirection = Convert.ToSByte(aais.Text);
                    if (this.signDirection < 59)
                    { this.signDirection++; aais.Text = this.signDirection.ToString(); }
                    else
                    { aais.Text = "0"; this.editField = 4; this.clockBoxTime.Minute = Convert.ToInt32(aais.Text); }
                    this.clockBoxTime.Minute = Convert.ToInt32(aais.Text);
                    break;

                case 6:		// Seconds
                    this.signDirection = Convert.ToSByte(aait.Text);
                    if (this.signDirection < 59)
                    { this.signDirection++; aait.Text = this.signDirection.ToString(); }
                    else
                    { this.signDirection = 0; aait.Text = "0"; this.editField = 5; this.clockBoxTime.Second = Convert.ToInt32(aait.Text); }
                    this.clockBoxTime.Second = Convert.ToInt32(aait.Text);
                    break;

                case 7:		// Date of birth
                    // The date moves forward one year. The four date cases in the step methods
                    // differ only in the AddYears argument: -10, -1, +1 and +10.
                    DateTime d = this.BirthCalendar.SelectedDate ?? this.BirthCalendar.DisplayDate;
                    DateTime CachedDate = d.AddYears(1).Date;
                    this.suppressCalendarSelection = true;
                    this.BirthCalendar.DisplayDate = CachedDate;
                    this.BirthCalendar.SelectedDate = CachedDate;
                    this.suppressCalendarSelection = false;
                    this.calendarDate.StrToDtType(this.BirthCalendar.DisplayDate.ToString("dd/MM/yyyy"));
                    break;

                default:
                    break;
            }

            this.suppressBoxTextChanged = false;
            if (this.editField < 4)
            { this.ConvertTime(false); this.SetGhatiControlsFromVar(2); }
            else
            { this.ConvertTime(true); this.SetGhatiControlsFromVar(1); }
        }

        /// <summary>
        /// increment time by 10
        /// </summary>
        private void btnUp10Year_Click(object b, RoutedEventArgs e)
        {
            // Wraps CallUp10YearCalc and shows any exception with this handler's name.
            try { CallUp10YearCalc(); }
            catch (Exception ex)
            { MessageBox.Show(ex.Message + " btnUp10Year_Click()"); }
        }

        /// <summary>
        /// increment time by 10
        /// </summary>
        private void CallUp10YearCalc()
        {
            this.suppressBoxTextChanged = true;

            // Ten-step upward changes add 10 only while the result stays in range; otherwise they
            // reset to 0, not to the remainder. For example, 48 palas become 58, but 49 become 0
            // rather than 59.
            switch (this.editField)
            {
                // Ghatis
                case 1:
                    this.signDirection = Convert.ToSByte(GhatiHoursBox.Text);
                    if (this.signDirection < 49)
                    { this.signDirection = Convert.ToSByte(this.signDirection + 10); GhatiHoursBox.Text = this.signDirection.ToString(); }
                    else
                    { GhatiHoursBox.Text = "0"; this.editField = 1; }
                    this.GhatiTime.Hour = Convert.ToInt32(GhatiHoursBox.Text);
                    break;

                // Palas
                case 2:
                    this.signDirection = Convert.ToSByte(GhatiMinutesBox.Text);
                    if (this.signDirection < 49)
                    { this.signDirection = Convert.ToSByte(this.signDirection + 10); GhatiMinutesBox.Text = this.signDirection.ToString(); }
                    else
                    { GhatiMinutesBox.Text = "0"; this.editField = 1; this.GhatiTime.Minute = Convert.ToInt32(GhatiMinutesBox.Text); }
                    this.GhatiTime.Minute = Convert.ToInt32(GhatiMinutesBox.Text);
                    break;

                // Vipalas
                case 3:
                    this.signDirection = Convert.ToSByte(GhatiSecondsBox.Text);
                    if (this.signDirection < 49)
                    { this.signDirection = Convert.ToSByte(this.signDirection + 10); GhatiSecondsBox.Text = this.signDirection.ToString(); }
                    else
                    { this.signDirection = 0; GhatiSecondsBox.Text = "0"; this.editField = 2; this.GhatiTime.Second = Convert.ToInt32(GhatiSecondsBox.Text); }
                    this.GhatiTime.Second = Convert.ToInt32(GhatiSecondsBox.Text);
                    break;

                // Hours
                case 4:
                    this.signDirection = Convert.ToSByte(HoursBox.Text);
                    // Hours add 10 only below 13. So 12 becomes 22, while any hour from 13 to 23
                    // resets to 0.
                    if (this.signDirection < 13)
                    { this.signDirection = Convert.ToSByte(this.signDirection + 10); HoursBox.Text = this.signDirection.ToString(); }
                    else
                    { this.signDirection = 0; HoursBox.Text = "0"; this.editField = 4; }
                    this.clockBoxTime.Hour = Convert.ToInt32(HoursBox.Text);
                    break;

                // Minutes
                case 5:
                    this.signDirection = Convert.ToSByte(aais.Text);
                    // Minutes at 49 or more reset to 0 and, unlike the one-step and down-ten
                    // cases, leave editField unchanged. Seconds in the next case behave the same
                    // way.
                    if (this.signDirection < 49)
                    { this.signDirection = Convert.ToSByte(this.signDirection + 10); aais.Text = this.signDirection.ToString(); }
                    else
                    { aais.Text = "0"; this.clockBoxTime.Minute = Convert.ToInt32(aais.Text); }
                    this.clockBoxTime.Minute = Convert.ToInt32(aais.Text);
                    break;

                // Seconds
                case 6:
                    this.signDirection = Convert.ToSByte(aait.Text);
                    if (this.signDirection < 49)
                    { this.signDirection = Convert.ToSByte(this.signDirection + 10); aait.Text = this.signDirection.ToString(); }
                    else
                    { this.signDirection = 0; aait.Text = "0"; this.clockBoxTime.Second = Convert.ToInt32(aait.Text); }
                    this.clockBoxTime.Second = Convert.ToInt32(aait.Text);
                    break;

                // Date of birth
                case 7:
                    DateTime d = this.BirthCalendar.SelectedDate ?? this.BirthCalendar.DisplayDate;
                    DateTime CachedDate = d.AddYears(10).Date;
                    this.suppressCalendarSelection = true;
                    this.BirthCalendar.DisplayDate = CachedDate;
                    this.BirthCalendar.SelectedDate = CachedDate;
                    this.suppressCalendarSelection = false;
                    this.calendarDate.StrToDtType(this.BirthCalendar.DisplayDate.ToString("dd/MM/yyyy"));
                    break;

                default:
                    break;
            }

            this.suppressBoxTextChanged = false;
            if (this.editField < 4)
            { this.ConvertTime(false); this.SetGhatiControlsFromVar(2); }
            else
            { this.ConvertTime(true); this.SetGhatiControlsFromVar(1); }
        }

        /// <summary>
        /// Calendar date changed - selectors
        /// </summary>
        private void monthCalendar1_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Changes made in code while suppressCalendarSelection is set are ignored. Only a pick by the user
                // makes the date the active field.
                if (this.suppressCalendarSelection == true) return;
                this.editField = 7;		// date of birth
                // SelectedDate.Value throws InvalidOperationException when the selection has been
                // cleared. The catch then shows the message, and editField has already become 7 by
                // that point.
                DateTime? dt = this.BirthCalendar.SelectedDate;
                // set cached date
                DateTime dtx = dt.Value;
                this.calendarDate.StrToDtType(dtx.ToString("dd/MM/yyyy"));
                // Calls SetGhatiControlsFromVar(1)
                this.ConvertTime(true);
                this.SetGhatiControlsFromVar(1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " monthCalendar1_DateChanged()");
            }
        }

        /// <summary>
        /// image failed to load - shows a test message
        /// </summary>
        private void Image_ImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            // Shows a fixed message box whenever an image in this control fails to load. The
            // exception details carried in e are not used.
            MessageBox.Show("test");
        }

        /// <summary>
        /// set time display to pm for hour > 11 hrs
        /// </summary>
        private void gtxtHrs_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Edits made in code during a step are skipped because of suppressBoxTextChanged. An empty box is
                // skipped so that clearing a box while typing does not throw.
                if (this.suppressBoxTextChanged == true)
                    return;
                if (HoursBox.Text == "")
                    return;
                // An out-of-range hour keeps the previous clockBoxTime.Hour, but the meridiem and the
                // conversion below still run on the text that was typed.
                if (Convert.ToInt32(HoursBox.Text) >= 0 && Convert.ToInt32(HoursBox.Text) < 24)
                {
                    this.clockBoxTime.Hour = Convert.ToInt32(HoursBox.Text);
                }
                // The meridiem follows the typed number even when it is out of range. 13 gives
                // meridiemLabels[2] and aaco 1, 11 gives meridiemLabels[1] and aaco 0, and 30
                // still selects the second label.
                if (Convert.ToInt32(HoursBox.Text) > 11)
                {
                    EnteredMeridiemButton.Content = meridiemLabels[2];
                    this.aaco = 1;
                }
                else
                {
                    EnteredMeridiemButton.Content = meridiemLabels[1];
                    this.aaco = 0;
                }
                // Typed hours take the same branch as the step methods for editField 4 and above:
                // ConvertTime(true) followed by SetGhatiControlsFromVar(1).
                this.ConvertTime(true);
                this.SetGhatiControlsFromVar(1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// minutes changed
        /// </summary>
        private void gtxtMin_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (this.suppressBoxTextChanged == true)
                    return;
                if (aais.Text == "")
                    return;
                // Minutes outside 0-59 leave clockBoxTime.Minute unchanged, but the conversion still runs.
                if (Convert.ToInt32(aais.Text) >= 0 && Convert.ToInt32(aais.Text) < 60)
                {
                    // Text that is not a number makes Convert.ToInt32 throw; the catch reports the
                    // bare exception message, with no handler name.
                    this.clockBoxTime.Minute = Convert.ToInt32(aais.Text);
                }
                this.ConvertTime(true);
                this.SetGhatiControlsFromVar(1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// seconds changed
        /// </summary>
        private void gtxtSec_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (this.suppressBoxTextChanged == true)
                    return;
                if (aait.Text == "")
                    return;
                // Seconds outside 0-59 leave clockBoxTime.Second unchanged, but the conversion still runs.
                if (Convert.ToInt32(aait.Text) >= 0 && Convert.ToInt32(aait.Text) < 60)
                {
                    this.clockBoxTime.Second = Convert.ToInt32(aait.Text);
                }
                this.ConvertTime(true);
                this.SetGhatiControlsFromVar(1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Set time correction
        /// comboBox changed event handler
        /// </summary>
        private void cmbTimeCorr_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // SelectedIndex is -1 when nothing is selected. That falls to the default, giving
                // code S with correction 0, the same as index 4.
                int ComboIndex = TimeCorrectionCombo.SelectedIndex;
                switch (ComboIndex)
                {
                    // Indexes 0 to 5 map to the codes D, T, H, L, S and W. Their corrections are
                    // -1, -2, -0.5, a computed value, 0 and -1, so D and W share -1.
                    case 0:
                        this.ActiveSet.TCorString = "D";
                        this.ActiveSet.TCor = -1.0f;
                        break;
                    case 1:
                        this.ActiveSet.TCorString = "T";
                        this.ActiveSet.TCor = -2.0f;
                        break;
                    case 2:
                        this.ActiveSet.TCorString = "H";
                        this.ActiveSet.TCor = -0.5f;
                        break;
                    case 3:
                        this.ActiveSet.TCorString = "L";
                        // Only L computes its value. Zone and longitude are first converted with
                        // StrDeg and stored in ActiveSet, then their difference is divided by 15.
                        // For example, a zone of 82.5 and a longitude of 77.5 give 5 / 15 = 0.333,
                        // and a longitude larger than the zone gives a negative value.
                        this.ActiveSet.dZone = this.ActiveSet.Zone.StrDeg();
                        this.ActiveSet.dLongitude = this.ActiveSet.Longitude.StrDeg();
                        this.ActiveSet.TCor = (this.ActiveSet.dZone - this.ActiveSet.dLongitude) / 15.0;
                        break;
                    case 4:
                        this.ActiveSet.TCorString = "S";
                        this.ActiveSet.TCor = 0;
                        break;
                    case 5:
                        this.ActiveSet.TCorString = "W";
                        this.ActiveSet.TCor = -1.0f;
                        break;
                    default:
                        this.ActiveSet.TCorString = "S";
                        this.ActiveSet.TCor = 0;
                        break;
                }
                // After whichever case ran, the code and value are copied from ActiveSet into
                // TimeCorrectionCode and timeCorrectionValue, so both places hold the same pair.
                this.TimeCorrectionCode = this.ActiveSet.TCorString;
                this.timeCorrectionValue = this.ActiveSet.TCor;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " SetTimeCorrectionCombo()");
            }
        }

        /// <summary>
        /// New chart / chart change
        /// button Change clicked
        /// </summary>
        private void btnchaneg_Click(object sender, RoutedEventArgs e)
        {
            // DefaultLevel comes from entryNo, which btncanc_Click sets from pageIndex and which
            // this handler later sets to aact. Entries are exchanged only when the keys differ,
            // SetDetails contains DefaultLevel, and the two detail strings differ as text.
            DefaultLevel = this.entryNo;
            if (DefaultLevel != aact && GlobalState.SetDetails.ContainsKey(DefaultLevel)
                && GlobalState.SetDetails[DefaultLevel].ToString() != GlobalState.SetDetails[aact].ToString())
            {
                // CopyAstroOptions, CopyCalculations and CopyInputVars run in the same order at
                // three stages. First between setcs1 and the aact chart, then between the aact and
                // DefaultLevel charts, and finally between the DefaultLevel chart and setcs1.
                DallaRa.SetClass setcs1 = new DallaRa.SetClass();
                // Both SetDetails strings are read before either entry is written. As a result,
                // aact receives the DefaultLevel text, and DefaultLevel receives the earlier aact
                // text.
                string strValue = GlobalState.SetDetails[DefaultLevel].ToString();
                string cstrValue = GlobalState.SetDetails[aact].ToString();
                DallaRa.SetClass SC1 = (DallaRa.SetClass)GlobalState.SetCharts[aact];
                setcs1.CopyAstroOptions(ref SC1);
                setcs1.CopyCalculations(ref SC1);
                setcs1.CopyInputVars(ref SC1);
                SC1 = null;
                SC1 = (DallaRa.SetClass)GlobalState.SetCharts[DefaultLevel];
                ((DallaRa.SetClass)GlobalState.SetCharts[aact]).CopyAstroOptions(ref SC1);
                ((DallaRa.SetClass)GlobalState.SetCharts[aact]).CopyCalculations(ref SC1);
                ((DallaRa.SetClass)GlobalState.SetCharts[aact]).CopyInputVars(ref SC1);
                GlobalState.SetDetails[aact] = strValue;
                SC1 = null;
                ((DallaRa.SetClass)GlobalState.SetCharts[DefaultLevel]).CopyAstroOptions(ref setcs1);
                ((DallaRa.SetClass)GlobalState.SetCharts[DefaultLevel]).CopyCalculations(ref setcs1);
                ((DallaRa.SetClass)GlobalState.SetCharts[DefaultLevel]).CopyInputVars(ref setcs1);
                GlobalState.SetDetails[DefaultLevel] = cstrValue;
            }
            // Whether or not anything was exchanged, entryNo is set to aact before
            // SetBirthDetailstoDisplay runs. DatePanel then becomes the only one of these three
            // panels shown.
            this.entryNo = (byte)aact;
            this.SetBirthDetailstoDisplay();
            this.DatePanel.Visibility = Visibility.Visible;
            this.AlternateViewbox.Visibility = Visibility.Collapsed;
            this.ChartPanel.Visibility = Visibility.Collapsed;

        }

        /// <summary>
        /// Exit clicked
        /// </summary>
        private void btnexit_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}

/*
 * Advances and checks the selected date of a FrmShow view and rebuilds the shown package from it;
 * a few option toggles and a title builder sit alongside. OnDateStepClick picks a step from
 * gPackageType and the optMain/optSub/optSubSub selectors, applies it to CurrentDate (or to
 * BirthDate and ListDatePicker in one mode), clamps the result into minDate..maxDate and writes it
 * to calMain. OnDatePickerChanged handles the reverse path: it copies a picked date into
 * CurrentDate and dispatches to the matching refresh. Both raise dateChangeFlag around their own
 * picker writes, so OnDatePickerChanged returns early for them. When LocalActiveSet.BCFlag is set,
 * CurrentDate.Year and the picker year are mapped to each other by 1 - Year.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.Win32;
using MessageBox = System.Windows.MessageBox;
using DallaRa;
using System.Windows.Markup;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for FrmShow.xaml
    /// </summary>
    public partial class FrmShow : UserControl, IComponentConnector
	{
		/// <summary>
		/// Handles the forward-step button, and the first matching branch wins. The first three
		/// branches return after their own refresh, while gPackageType 8 falls through to the
		/// shared tail, which writes calMain, refreshes the month selector and view, and resets
		/// pt.ForwardStep and pt.ForwardFlag.
		/// </summary>
		private void OnDateStepClick(object sender, RoutedEventArgs e)
		{
			// The bounds are built as DateTime values from year, month and day so they compare
			// directly with the picker values below.
			DateTime minDtType = new DateTime(minDate.Year, minDate.Month, minDate.Day);
			DateTime maxDtType = new DateTime(maxDate.Year, maxDate.Month, maxDate.Day);

			int daysInMonth;
			// This mode steps ListDatePicker and BirthDate rather than calMain and CurrentDate.
			if (gPackageType == 1 && optMain == 14)
			{
				DateTime dateTime = default(DateTime);
				// optSubSub 0 adds one day, 1 adds two days, 2 and 3 add one month and 4 adds one
				// year. AddMonths keeps the day inside the target month, so 31 January becomes 28
				// or 29 February. Any other value leaves dateTime at default(DateTime), which the
				// checks below then compare with the bounds.
				if (optSubSub == 0)
				{
					dateTime = ListDatePicker.SelectedDate.Value.AddDays(1.0);
				}
				else if (optSubSub == 1)
				{
					dateTime = ListDatePicker.SelectedDate.Value.AddDays(2.0);
				}
				else if (optSubSub == 2)
				{
					dateTime = ListDatePicker.SelectedDate.Value.AddMonths(1);
				}
				else if (optSubSub == 3)
				{
					dateTime = ListDatePicker.SelectedDate.Value.AddMonths(1);
				}
				else if (optSubSub == 4)
				{
					dateTime = ListDatePicker.SelectedDate.Value.AddYears(1);
				}
				// The stepped date is clamped into minDtType..maxDtType. Each branch writes
				// ListDatePicker with dateChangeFlag raised and copies its day, month and year
				// into BirthDate, so BirthDate always matches the picker here.
				if (dateTime.CompareTo(minDtType) < 0)
				{
					dateChangeFlag = true;
					ListDatePicker.SelectedDate = new DateTime(minDate.Year, minDate.Month, minDate.Day);
					BirthDate.Day = ListDatePicker.SelectedDate.Value.Day;
					BirthDate.Month = ListDatePicker.SelectedDate.Value.Month;
					BirthDate.Year = ListDatePicker.SelectedDate.Value.Year;
					dateChangeFlag = false;
				}
				else if (dateTime.CompareTo(maxDtType) > 0)
				{
					dateChangeFlag = true;
					ListDatePicker.SelectedDate = new DateTime(maxDate.Year, maxDate.Month, maxDate.Day);
					BirthDate.Day = ListDatePicker.SelectedDate.Value.Day;
					BirthDate.Month = ListDatePicker.SelectedDate.Value.Month;
					BirthDate.Year = ListDatePicker.SelectedDate.Value.Year;
					dateChangeFlag = false;
				}
				else
				{
					dateChangeFlag = true;
					ListDatePicker.SelectedDate = dateTime;
					BirthDate.Day = ListDatePicker.SelectedDate.Value.Day;
					BirthDate.Month = ListDatePicker.SelectedDate.Value.Month;
					BirthDate.Year = ListDatePicker.SelectedDate.Value.Year;
					dateChangeFlag = false;
				}
				GetPackageOnSelection();
				return;
			}
			// Only the year advances here, with no clamping, and calMain is written without
			// raising dateChangeFlag, so OnDatePickerChanged, if it handles this change, treats it
			// like a user pick.
			if (gPackageType == 14 && optMain == 11)
			{
				DateTime dateTime3 = default(DateTime);
				if (optSub == 0)
				{
					dateTime3 = calMain.SelectedDate.Value.AddYears(1);
				}
				else if (optSub == 1)
				{
					dateTime3 = calMain.SelectedDate.Value.AddYears(1);
				}
				calMain.SelectedDate = dateTime3;
				return;
			}
			if (gPackageType != 8)
			{
				// Package 15 steps calMain by one calendar day through DateTime, so month and
				// leap-year rollover come from the framework, and the result is copied back into
				// CurrentDate without clamping.
				if (gPackageType == 15)
				{
					DateTime dateTime2 = calMain.SelectedDate.Value.AddDays(1.0);
					dateChangeFlag = true;
					calMain.SelectedDate = dateTime2;
					dateChangeFlag = false;
					CurrentDate.Day = calMain.SelectedDate.Value.Day;
					CurrentDate.Month = calMain.SelectedDate.Value.Month;
					CurrentDate.Year = calMain.SelectedDate.Value.Year;
					GetPackageOnSelection();
				}
				else
				{
					// Other non-8 packages step CurrentDate by hand. With MonthDays[2] at 28, day
					// 28 February becomes 29, exceeds it and rolls over to 1 March; 31 December
					// rolls over to 1 January of the next year.
					CurrentDate.Day++;
					// UpdateFebruaryDays is called for the current year before MonthDays is read,
					// and MonthDays is indexed by the 1-based month number.
					CalculationHelpers.UpdateFebruaryDays(CurrentDate.Year);
					daysInMonth = CalculationHelpers.MonthDays[CurrentDate.Month];
					if (CurrentDate.Day > daysInMonth)
					{
						CurrentDate.Day -= daysInMonth;
						CurrentDate.Month++;
						if (CurrentDate.Month > 12)
						{
							CurrentDate.Year++;
							CurrentDate.Month = 1;
						}
					}
					dateChangeFlag = true;
					// OnDatePickerChanged applies the same 1 - Year mapping back, so internal year
					// -99 is shown as picker year 100 and reads back as -99. DateTime accepts only
					// years 1 to 9999, so the mapped year must land in that range.
					if (LocalActiveSet.BCFlag)
					{
						calMain.SelectedDate = new DateTime(1 - CurrentDate.Year, CurrentDate.Month, CurrentDate.Day);
					}
					else
					{
						calMain.SelectedDate = new DateTime(CurrentDate.Year, CurrentDate.Month, CurrentDate.Day);
					}
					dateChangeFlag = false;
					// The clamp runs after the write, so an out-of-range step sets calMain once
					// and then replaces it with the bound, both times under dateChangeFlag.
					if (calMain.SelectedDate.Value.CompareTo(minDtType) < 0)
					{
						dateChangeFlag = true;
						calMain.SelectedDate = new DateTime(minDate.Year, minDate.Month, minDate.Day);
						CurrentDate.Day = calMain.SelectedDate.Value.Day;
						CurrentDate.Month = calMain.SelectedDate.Value.Month;
						CurrentDate.Year = calMain.SelectedDate.Value.Year;
						dateChangeFlag = false;
					}
					else if (calMain.SelectedDate.Value.CompareTo(maxDtType) > 0)
					{
						dateChangeFlag = true;
						calMain.SelectedDate = new DateTime(maxDate.Year, maxDate.Month, maxDate.Day);
						CurrentDate.Day = calMain.SelectedDate.Value.Day;
						CurrentDate.Month = calMain.SelectedDate.Value.Month;
						CurrentDate.Year = calMain.SelectedDate.Value.Year;
						dateChangeFlag = false;
					}
					GetPackageOnSelection();
				}
				return;
			}
			// Package 8 path: dayStep is added to CurrentDate.Day, except in branches that move
			// the month or year directly, which set it to 0.
			int dayStep = 0;
			// optMain 4 leaves CurrentDate untouched and calls pt.RecalculateFromSelection with
			// pt.ForwardFlag at 1, or at 0 in MixMode. The tail below sets ForwardStep and
			// ForwardFlag back to 0, so the flag is raised only for this call.
			if (optMain == 4)
			{
				pt.ForwardFlag = 1;
				if (GlobalState.CalculationMode == "MixMode")
				{
					pt.ForwardFlag = 0;
				}
				pt.RecalculateFromSelection();
			}
			else if (optMain == 2 && optSub > 3 && optSub < 14 && optSubSub == 9)
			{
				// optSub 5 moves one year and the other values from 4 to 13 move six years; the
				// day is then cut to the month's length. For example, 29 February becomes 28
				// February when the new year's February has 28 days.
				dayStep = 0;
				if (optSub == 5)
				{
					CurrentDate.Year++;
				}
				else
				{
					CurrentDate.Year += 6;
				}
				CalculationHelpers.UpdateFebruaryDays(CurrentDate.Year);
				if (CurrentDate.Day > CalculationHelpers.MonthDays[CurrentDate.Month])
				{
					CurrentDate.Day = CalculationHelpers.MonthDays[CurrentDate.Month];
				}
			}
			else
			{
				// Day steps for the remaining selector combinations; any combination not listed
				// steps 10 days.
				if (optMain == 1 && optSub == 0 || (optMain == 2 && optSub == 0) || (optMain == 3 && optSub > 0) || optMain == 7)
				{
					dayStep = 1;
				}
				else if (optMain == 1 && (optSub == 3 || optSub == 10))
				{
					dayStep = 8;
				}
				else if (optMain == 1 && optSub == 4)
				{
					dayStep = 8;
				}
				else if (optMain == 1 && optSub == 5)
				{
					dayStep = 7;
				}
				else if (optMain == 1 && optSub == 6)
				{
					dayStep = 3;
				}
				else if (optMain == 1 && optSub == 8)
				{
					dayStep = 0;
					// Month jumps keep dayStep at 0. optSub 8 adds nine months, so month 7 becomes
					// 16 and wraps to month 4 of the next year; optSub 9 adds four months the same
					// way.
					CurrentDate.Month += 9;
					if (CurrentDate.Month > 12)
					{
						CurrentDate.Year++;
						CurrentDate.Month -= 12;
					}
				}
				else if (optMain == 1 && optSub == 9)
				{
					dayStep = 0;
					CurrentDate.Month += 4;
					if (CurrentDate.Month > 12)
					{
						CurrentDate.Year++;
						CurrentDate.Month -= 12;
					}
				}
				else if (optMain == 0)
				{
					// optMain 0 with optSub 2 or more changes Pnc.SidTmBack instead of the date
					// and leaves dayStep at 0.
					if (optSub == 0)
					{
						dayStep = 3;
					}
					else if (optSub == 1)
					{
						dayStep = 10;
					}
					else if (isChartReady)
					{
						// Snaps SidTmBack down to a multiple of 0.4 hours, adds 0.4 and wraps at
						// 24. For 5.0: 5.0 * 60 / 24 = 12.5 truncates to 12, and (12 * 24 + 24) /
						// 60 = 5.2.
						Pnc.SidTmBack = ((int)(Pnc.SidTmBack * 60.0 / 24.0) * 24 + 24) / 60.0 % 24.0;
					}
					else
					{
						// Without a ready chart the step is on multiples of 4 hours: 5 gives 1 * 4
						// + 4 = 8, and 22 gives 24 % 24 = 0.
						Pnc.SidTmBack = ((int)(Pnc.SidTmBack / 4.0) * 4 + 4) % 24;
					}
				}
				else if (optMain == 2 && optSubSub > 0 && optSubSub < 9)
				{
					// These optSubSub values reload CurrentDate from Pnc.bakDOB with no day step,
					// then add 0.0005 to Pnc.MyDaysBkp for optSub 1 or 0.01 otherwise.
					dayStep = 0;
					if (optSubSub > 0)
					{
						CurrentDate = Pnc.bakDOB;
					}
					if (optSub == 1)
					{
						Pnc.MyDaysBkp += 0.0005;
					}
					else
					{
						Pnc.MyDaysBkp += 0.01;
					}
				}
				else
				{
					dayStep = 10;
				}
				// Rollover handles one month boundary: day 25 of a 30-day month plus 10 is 35,
				// minus 30 gives day 5 of the next month, and month 13 wraps to January of the
				// next year.
				CurrentDate.Day += dayStep;
				CalculationHelpers.UpdateFebruaryDays(CurrentDate.Year);
				int monthDays = CalculationHelpers.MonthDays[CurrentDate.Month];
				if (CurrentDate.Day > monthDays)
				{
					CurrentDate.Day -= monthDays;
					CurrentDate.Month++;
					if (CurrentDate.Month > 12)
					{
						CurrentDate.Year++;
						CurrentDate.Month = 1;
					}
				}
				// In MixMode the year is capped at 2020 after stepping, before SetPanchangData2
				// reads CurrentDate.
				if (GlobalState.CalculationMode == "MixMode" && CurrentDate.Year > 2020)
				{
					CurrentDate.Year = 2020;
				}
				SetPanchangData2();
			}
			// Shared tail, also reached by optMain 4. The picker is written with the BC mapping
			// under dateChangeFlag, so OnDatePickerChanged returns at once for this write.
			dateChangeFlag = true;
			if (LocalActiveSet.BCFlag)
			{
				calMain.SelectedDate = new DateTime(1 - CurrentDate.Year, CurrentDate.Month, CurrentDate.Day);
			}
			else
			{
				calMain.SelectedDate = new DateTime(CurrentDate.Year, CurrentDate.Month, CurrentDate.Day);
			}
			dateChangeFlag = false;
			// RefreshView is skipped for optMain 4, which already recalculated through pt above.
			planetDegreeView.ForceRun = true;
			RefreshMonthSelector();
			if (optMain != 4)
			{
				RefreshView();
			}
			pt.ForwardStep = 0;
			pt.ForwardFlag = 0;
		}

		/// <summary>
		/// Handles a date picked in calMain; writes made by this class under dateChangeFlag return
		/// at once. After clamping and copying the date into CurrentDate, it dispatches on
		/// gPackageType and optMain, and the first matching case returns.
		/// </summary>
		private void OnDatePickerChanged(object sender, SelectionChangedEventArgs e)
		{
			if (dateChangeFlag)
			{
				return;
			}
			DateTime minDtType = new DateTime(minDate.Year, minDate.Month, minDate.Day);
			DateTime maxDtType = new DateTime(maxDate.Year, maxDate.Month, maxDate.Day);
			int extra1;
			int extra2;
			int extra3;
			// Package 8 is the only type not clamped to minDate..maxDate here.
			if (gPackageType != 8)
			{
				if (calMain.SelectedDate.Value.CompareTo(minDtType) < 0)
				{
					dateChangeFlag = true;
					calMain.SelectedDate = new DateTime(minDate.Year, minDate.Month, minDate.Day);
					CurrentDate.Day = calMain.SelectedDate.Value.Day;
					CurrentDate.Month = calMain.SelectedDate.Value.Month;
					CurrentDate.Year = calMain.SelectedDate.Value.Year;
					dateChangeFlag = false;
				}
				else if (calMain.SelectedDate.Value.CompareTo(maxDtType) > 0)
				{
					dateChangeFlag = true;
					calMain.SelectedDate = new DateTime(maxDate.Year, maxDate.Month, maxDate.Day);
					CurrentDate.Day = calMain.SelectedDate.Value.Day;
					CurrentDate.Month = calMain.SelectedDate.Value.Month;
					CurrentDate.Year = calMain.SelectedDate.Value.Year;
					dateChangeFlag = false;
				}
			}
			// CurrentDate is copied from the picker in every case, then the year is turned back
			// with 1 - Year when BCFlag is set.
			CurrentDate.Day = calMain.SelectedDate.Value.Day;
			CurrentDate.Month = calMain.SelectedDate.Value.Month;
			CurrentDate.Year = calMain.SelectedDate.Value.Year;
			if (LocalActiveSet.BCFlag)
			{
				CurrentDate.Year = 1 - CurrentDate.Year;
			}
			planetDegreeView.ForceRun = true;
			// Packages 12 and 15 rebuild through GetPackageOnSelection and return before the
			// MixMode check, so those types still take a new date in MixMode. For package 12,
			// optMain 1 sets settingType to 2, and optMain 0 with optSub 27 also passes the date
			// to TransitChartView as dd/MM/yyyy text before recalculating it.
			if (gPackageType == 12)
			{
				if (optMain == 1)
				{
					settingType = 2;
				}
				else if (optMain == 0 && optSub == 27)
				{
					TransitChartView.SetDateText(calMain.SelectedDate.Value.ToString("dd/MM/yyyy"));
					TransitChartView.RecalculateTransit();
				}
				GetPackageOnSelection();
				return;
			}
			if (gPackageType == 15)
			{
				GetPackageOnSelection();
				return;
			}
			// In MixMode the pick is undone: CurrentDate is reloaded from primaryDate's string
			// form, the picker is reset to it under dateChangeFlag, and a message box reports that
			// the date cannot change.
			if (GlobalState.CalculationMode == "MixMode")
			{
				CurrentDate.StrToDtType(primaryDate.DateToStr());
				dateChangeFlag = true;
				calMain.SelectedDate = new DateTime(CurrentDate.Year, CurrentDate.Month, CurrentDate.Day);
				dateChangeFlag = false;
				MessageBox.Show("Program is in Demo Mode. Date cannot be changed.");
				return;
			}
			// This combination hands off to ShowResearchModule and skips SetPanchangData2 and
			// RefreshView.
			if (gPackageType == 14 && optMain == 11)
			{
				ShowResearchModule();
				return;
			}
			// GetMah needs Pnc and GlobalFunction.ActiveSet, so a missing Pnc is created and a
			// null ActiveSet is filled from LocalActiveSet. GetMah writes ActiveMonth, its other
			// outputs are dropped, and RefreshMonthSelector then moves comboBox1 to that month.
			if (gPackageType == 8 && optMain == 7 && optSubSub == 3)
			{
				if (Pnc == null)
				{
					Pnc = new Panchang();
				}
				if (GlobalFunction.ActiveSet == null)
				{
					GlobalFunction.ActiveSet = LocalActiveSet;
				}
				Pnc.GetMah(CurrentDate, out ActiveMonth, out extra1, out extra2, out extra3);
				RefreshMonthSelector();
			}
			else if (gPackageType == 8 && optMain == 7 && optSubSub == 5)
			{
				UpdateFestivalDisplay();
			}
			SetPanchangData2();
			// optMain 4 recalculates through pt instead of calling RefreshView, as in
			// OnDateStepClick.
			if (optMain == 4)
			{
				pt.RecalculateFromSelection();
				return;
			}
			RefreshView();
		}

		/// <summary>
		/// Moves comboBox1 to the current month while SInit is held true, so code that checks SInit
		/// can tell these index changes came from here. For optSubSub 1 the index is the 0-based
		/// Gregorian month, so March gives 2. For optSubSub 3 it is ActiveMonth - 1, followed by
		/// ConvertLunarToGregorian. Any other mode changes nothing.
		/// </summary>
		private void RefreshMonthSelector()
		{
			SInit = true;
			if (optMain == 7)
			{
				if (optSubSub == 1)
				{
					comboBox1.SelectedIndex = CurrentDate.Month - 1;
				}
				else if (optSubSub == 3)
				{
					comboBox1.SelectedIndex = ActiveMonth - 1;
					ConvertLunarToGregorian();
				}
			}
			SInit = false;
		}

		/// <summary>
		/// Hosts one BirthDetails instance in ContentPanel, creating it on first use and reusing it
		/// afterwards, so its state carries over between openings. It is bound to
		/// GlobalFunction.TransitChartSet, marked as hosted and set up through CallGhatiInit; then
		/// both ContentPanel and ContentGrid are emptied before it is added.
		/// </summary>
		private void ShowBirthDetailsPrimary(object sender, RoutedEventArgs e)
		{
			if (BirthDetailsForm == null)
			{
				BirthDetailsForm = new BirthDetails();
			}
			BirthDetailsForm.CalendarPanel.Visibility = Visibility.Visible;
			BirthDetailsForm.AlternateViewbox.Visibility = Visibility.Collapsed;
			BirthDetailsForm.btnTimeMatch.Visibility = Visibility.Collapsed;
			BirthDetailsForm.DatePanel.Visibility = Visibility.Collapsed;
			BirthDetailsForm.SetLanguage(LanguageCode);
			BirthDetailsForm.ActiveSet = GlobalFunction.TransitChartSet;
			BirthDetailsForm.IsHosted = true;
			BirthDetailsForm.CallGhatiInit();
			ContentPanel.Children.Clear();
			ContentGrid.Children.Clear();
			ContentPanel.Children.Add(BirthDetailsForm);
		}

		/// <summary>
		/// Performs the same steps as ShowBirthDetailsPrimary on the same shared BirthDetailsForm.
		/// </summary>
		private void ShowBirthDetailsAlt(object sender, RoutedEventArgs e)
		{
			if (BirthDetailsForm == null)
			{
				BirthDetailsForm = new BirthDetails();
			}
			BirthDetailsForm.CalendarPanel.Visibility = Visibility.Visible;
			BirthDetailsForm.AlternateViewbox.Visibility = Visibility.Collapsed;
			BirthDetailsForm.btnTimeMatch.Visibility = Visibility.Collapsed;
			BirthDetailsForm.DatePanel.Visibility = Visibility.Collapsed;
			BirthDetailsForm.SetLanguage(LanguageCode);
			BirthDetailsForm.ActiveSet = GlobalFunction.TransitChartSet;
			BirthDetailsForm.IsHosted = true;
			BirthDetailsForm.CallGhatiInit();
			ContentPanel.Children.Clear();
			ContentGrid.Children.Clear();
			ContentPanel.Children.Add(BirthDetailsForm);
		}

		/// <summary>
		/// Toggles OptAstPlanetOrd between 0 and 1, labels ListEditButton with colorNames at that
		/// index and rebuilds the package, so colorNames needs at least two entries.
		/// </summary>
		private void OnPlanetOrdClick(object sender, RoutedEventArgs e)
		{
			LocalActiveSet.OptAstPlanetOrd++;
			if (LocalActiveSet.OptAstPlanetOrd > 1)
			{
				LocalActiveSet.OptAstPlanetOrd = 0;
			}
			ListEditButton.Content = colorNames[(int)LocalActiveSet.OptAstPlanetOrd];
			GetPackageOnSelection();
		}

		/// <summary>
		/// Cycles OptAstHouse through 0, 1, 2 and back to 0 and labels ListCancelButton from
		/// directionNames at that index. It clears AshtakVargaCalcFlag before GetPackageOnSelection
		/// rebuilds with the new house setting.
		/// </summary>
		private void OnHouseClick(object sender, RoutedEventArgs e)
		{
			LocalActiveSet.OptAstHouse++;
			if (LocalActiveSet.OptAstHouse > 2)
			{
				LocalActiveSet.OptAstHouse = 0;
			}
			ListCancelButton.Content = directionNames[(int)LocalActiveSet.OptAstHouse];
			LocalActiveSet.AshtakVargaCalcFlag = false;
			GetPackageOnSelection();
		}

		/// <summary>
		/// Builds a title from optMain, optSub and optSubSub, followed by a language suffix with no
		/// separator. For example, optMain 6, optSub 2, optSubSub 4 and LanguageCode 1 give
		/// "Panchang-NakshatraHindi". Unmatched selectors add nothing, so optMain 0 with
		/// LanguageCode 0 gives just "Eng".
		/// </summary>
		private string BuildPackageTitle()
		{
			string text = "";
			if (optMain == 6)
			{
				if (optSub == 0)
				{
					// optSub 0, 1 and 2 append while later branches assign; both start the same
					// way because text begins empty.
					text += "Ascendant";
					if (optSubSub == 0)
					{
						text += "-Asc Ending";
					}
					else if (optSubSub == 1)
					{
						text += "-Sid. Time";
					}
					else if (optSubSub == 2)
					{
						text += "-Ten House";
					}
					else if (optSubSub == 3)
					{
						text += "-Asc Table";
					}
				}
				else if (optSub == 1)
				{
					text += "Ephemeries";
				}
				else if (optSub == 2)
				{
					text += "Panchang";
					if (optSubSub == 0)
					{
						text += "-Table1";
					}
					else if (optSubSub == 1)
					{
						text += "-Table2";
					}
					else if (optSubSub == 2)
					{
						text += "-Table3";
					}
					else if (optSubSub == 8)
					{
						text += "-Table4";
					}
					else if (optSubSub == 9)
					{
						text += "-Table5";
					}
					else if (optSubSub == 10)
					{
						text += "-Table6";
					}
					else if (optSubSub == 11)
					{
						text += "-Table7";
					}
					else if (optSubSub == 3)
					{
						text += "-Tithi";
					}
					else if (optSubSub == 4)
					{
						text += "-Nakshatra";
					}
					else if (optSubSub == 5)
					{
						text += "-Yoga";
					}
					else if (optSubSub == 6)
					{
						text += "-Karan";
					}
					else if (optSubSub == 7)
					{
						text += "-Rasi";
					}
				}
				else if (optSub == 3)
				{
					text = "RahuKaal";
					if (optSubSub == 0)
					{
						text += "-Table1";
					}
					else if (optSubSub == 1)
					{
						text += "-Table2";
					}
				}
				else if (optSub == 4)
				{
					text = "Rise/Set";
					if (optSubSub == 0)
					{
						text += "-Sun-Moon";
					}
					else if (optSubSub == 1)
					{
						text += "-Sun";
					}
					else if (optSubSub == 2)
					{
						text += "-Moon";
					}
				}
				else if (optSub == 5)
				{
					text = "Planet(Nak/SubLord)";
					if (optSubSub == 0)
					{
						text += "-Table1";
					}
					else if (optSubSub == 1)
					{
						text += "-Table2";
					}
				}
				else if (optSub == 6)
				{
					text = "Rasi Entry";
					if (optSubSub == 0)
					{
						text += "-Sun";
					}
					else if (optSubSub == 1)
					{
						text += "-Moon";
					}
					else if (optSubSub == 2)
					{
						text += "-Mars";
					}
					else if (optSubSub == 3)
					{
						text += "-Mercury";
					}
					else if (optSubSub == 4)
					{
						text += "-Jupiter";
					}
					else if (optSubSub == 5)
					{
						text += "-Venus";
					}
					else if (optSubSub == 6)
					{
						text += "-Saturn";
					}
					else if (optSubSub == 7)
					{
						text += "-Rahu";
					}
					else if (optSubSub == 8)
					{
						text += "-Ketu";
					}
					else if (optSubSub == 9)
					{
						text += "-Uranus";
					}
					else if (optSubSub == 10)
					{
						text += "-Neptune";
					}
					else if (optSubSub == 11)
					{
						text += "-Pluto";
					}
				}
				else if (optSub == 7)
				{
					text = "Nakshatra Entry";
					if (optSubSub == 0)
					{
						text += "-Sun";
					}
					else if (optSubSub == 1)
					{
						text += "-Moon";
					}
					else if (optSubSub == 2)
					{
						text += "-Mars";
					}
					else if (optSubSub == 3)
					{
						text += "-Mercury";
					}
					else if (optSubSub == 4)
					{
						text += "-Jupiter";
					}
					else if (optSubSub == 5)
					{
						text += "-Venus";
					}
					else if (optSubSub == 6)
					{
						text += "-Saturn";
					}
					else if (optSubSub == 7)
					{
						text += "-Rahu";
					}
					else if (optSubSub == 8)
					{
						text += "-Ketu";
					}
					else if (optSubSub == 9)
					{
						text += "-Uranus";
					}
					else if (optSubSub == 10)
					{
						text += "-Neptune";
					}
					else if (optSubSub == 11)
					{
						text += "-Pluto";
					}
				}
				else if (optSub == 14)
				{
					text = "Charan Entry";
					if (optSubSub == 0)
					{
						text += "-Sun";
					}
					else if (optSubSub == 1)
					{
						text += "-Moon";
					}
					else if (optSubSub == 2)
					{
						text += "-Mars";
					}
					else if (optSubSub == 3)
					{
						text += "-Mercury";
					}
					else if (optSubSub == 4)
					{
						text += "-Jupiter";
					}
					else if (optSubSub == 5)
					{
						text += "-Venus";
					}
					else if (optSubSub == 6)
					{
						text += "-Saturn";
					}
					else if (optSubSub == 7)
					{
						text += "-Rahu";
					}
					else if (optSubSub == 8)
					{
						text += "-Ketu";
					}
					else if (optSubSub == 9)
					{
						text += "-Uranus";
					}
					else if (optSubSub == 10)
					{
						text += "-Neptune";
					}
					else if (optSubSub == 11)
					{
						text += "-Pluto";
					}
				}
				else if (optSub == 8)
				{
					// Retrogression and PlanetCombust list no Sun or Moon, so optSubSub 0 is Mars
					// here, unlike the Rasi, Nakshatra and Charan lists above.
					text = "Retrogression";
					if (optSubSub == 0)
					{
						text += "-Mars";
					}
					else if (optSubSub == 1)
					{
						text += "-Mercury";
					}
					else if (optSubSub == 2)
					{
						text += "-Jupiter";
					}
					else if (optSubSub == 3)
					{
						text += "-Venus";
					}
					else if (optSubSub == 4)
					{
						text += "-Saturn";
					}
					else if (optSubSub == 5)
					{
						text += "-Uranus";
					}
					else if (optSubSub == 6)
					{
						text += "-Neptune";
					}
					else if (optSubSub == 7)
					{
						text += "-Pluto";
					}
				}
				else if (optSub == 9)
				{
					text = "PlanetCombust";
					if (optSubSub == 0)
					{
						text += "-Mars";
					}
					else if (optSubSub == 1)
					{
						text += "-Mercury";
					}
					else if (optSubSub == 2)
					{
						text += "-Jupiter";
					}
					else if (optSubSub == 3)
					{
						text += "-Venus";
					}
					else if (optSubSub == 4)
					{
						text += "-Saturn";
					}
					else if (optSubSub == 5)
					{
						text += "-Uranus";
					}
					else if (optSubSub == 6)
					{
						text += "-Neptune";
					}
					else if (optSubSub == 7)
					{
						text += "-Pluto";
					}
				}
				else if (optSub == 10)
				{
					text = "Gandmool";
				}
				else if (optSub == 11)
				{
					text = "Bhadra";
				}
				else if (optSub == 12)
				{
					text = "Panchak";
				}
			}
			else if (optMain == 3)
			{
				text = "RahuKaal";
				if (optSub == 1)
				{
					text += "-Hora";
				}
				else if (optSub == 2)
				{
					text += "Chaugharia";
				}
			}
			else if (optMain == 5)
			{
				text = "Yoga";
				if (optSub == 0)
				{
					text += "-Sarvarth Siddhi Yoga";
				}
				else if (optSub == 1)
				{
					text += "-Siddhi Yoga";
				}
				else if (optSub == 2)
				{
					text += "-Amrit Yoga";
				}
				else if (optSub == 3)
				{
					text += "-Tripuskar Yoga";
				}
				else if (optSub == 4)
				{
					text += "-Dwipuskar Yoga";
				}
				else if (optSub == 5)
				{
					text += "-Amrit Sidhi Yoga";
				}
				else if (optSub == 6)
				{
					text += "-Ravi Pushya Yoga";
				}
				else if (optSub == 7)
				{
					text += "-Guru Pushya Yoga";
				}
				else if (optSub == 8)
				{
					text += "-RajPrad Yoga";
				}
				else if (optSub == 9)
				{
					text += "-Prashast Yoga";
				}
				else if (optSub == 10)
				{
					text += "-Mrityu Yoga";
				}
				else if (optSub == 11)
				{
					text += "-Kaal Yoga";
				}
				else if (optSub == 12)
				{
					text += "-Dagdha Yoga";
				}
				else if (optSub == 13)
				{
					text += "-Vish Yoga";
				}
				else if (optSub == 14)
				{
					text += "-Hutashan Yoga";
				}
				else if (optSub == 15)
				{
					text += "-Yamghant Yoga";
				}
			}
			else if (optMain == 7)
			{
				text = "Festival";
				if (optSubSub == 0)
				{
					text += "-All";
				}
				else if (optSubSub == 1)
				{
					text += "-Datewise";
				}
				else if (optSubSub == 2)
				{
					text += "-Monthwise";
				}
				else if (optSubSub == 3)
				{
					text += "-Yearwise";
				}
			}
			// LanguageCode 0 to 12 picks the suffix; any other value leaves the title without one.
			if (LanguageCode == 0)
			{
				text += "Eng";
			}
			else if (LanguageCode == 1)
			{
				text += "Hindi";
			}
			else if (LanguageCode == 2)
			{
				text += "Guj";
			}
			else if (LanguageCode == 3)
			{
				text += "Marathi";
			}
			else if (LanguageCode == 4)
			{
				text += "Tamil";
			}
			else if (LanguageCode == 5)
			{
				text += "Telgu";
			}
			else if (LanguageCode == 6)
			{
				text += "Thai";
			}
			else if (LanguageCode == 7)
			{
				text += "Bengali";
			}
			else if (LanguageCode == 8)
			{
				text += "Punjabi";
			}
			else if (LanguageCode == 9)
			{
				text += "Nepali";
			}
			else if (LanguageCode == 10)
			{
				text += "Oriya";
			}
			else if (LanguageCode == 11)
			{
				text += "Spanish";
			}
			else if (LanguageCode == 12)
			{
				text += "Malayalam";
			}
			return text;
		}
	}

}

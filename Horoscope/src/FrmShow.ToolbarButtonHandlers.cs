using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using DallaRa;
#nullable disable
namespace Horoscope;

public partial class FrmShow : UserControl, IComponentConnector
{
	private void Native1Button_Click(object sender, RoutedEventArgs e)
	{
		if (!Fixedpagelayout.IsLandscape)
		{
			pendingIndex++;
			if (pendingIndex > GlobalState.SetDetails.Count)
			{
				pendingIndex = 1;
			}
			((ContentControl)Native1Button).Content = (object)pendingIndex.ToString();
			lActiveSetNo = (byte)pendingIndex;
			MatchSet = 1;
			gMaleSetNo = lActiveSetNo;
			GlobalState.ActiveSetNo = lActiveSetNo;
			if (gPackageType != 0)
			{
				Mouse.OverrideCursor = Cursors.Wait;
				if (gPackageType == 2 && optMain > 3)
				{
					LoadMatchPackage();
				}
				else
				{
					LoadSinglePackage();
				}
				if (gPackageType == 1 && ((optMain == 11 && optSub == 0) || optMain == 12))
				{
					if (optMain != 12)
					{
						OuterCall = true;
					}
					RunOuterCalculation();
					OuterCall = false;
				}
				if (gPackageType == 3)
				{
					GlobalFunction.VarshPhalSet = null;
				}
				SetStartVarshYear = LocalActiveSet.DOB.Year;
				GlobalFunction.VarshPhalLocalDateFlag = false;
				bkpOptMain = -1;
				bkpOptSub = -1;
				bkpOptSubSub = -1;
				if (gPackageType == 3 && optMain == 8)
				{
					GlobalFunction.PrevVarshYear = 0;
					RunOuterCalculation();
					GlobalFunction.PrevVarshYear = GlobalFunction.CurrentVarshYear;
					OuterCall = false;
				}
				GetPackageOnSelection();
				Mouse.OverrideCursor = null;
			}
		}
	}

	private void ExportButton_Click(object sender, RoutedEventArgs e)
	{
		if (!Fixedpagelayout.IsLandscape)
		{
			GlobalState.ChartDesignTable.Rows.Clear();
			if (calcIndex == 0)
			{
				calcIndex = 1;
			}
			else
			{
				calcIndex = 0;
			}
			SetChartIndex(calcIndex);
			GetPackageOnSelection();
			if (SecondaryResetFlag)
			{
				((ContentControl)ExportButton).Content = (object)rulingPlanetNames[1];
			}
			else
			{
				((ContentControl)ExportButton).Content = (object)rulingPlanetNames[2];
			}
		}
	}

	private void DegreeToggleButton_Click(object sender, RoutedEventArgs e)
	{
		if (!Fixedpagelayout.IsLandscape)
		{
			if (planetDegreeView == null)
			{
				planetDegreeView = new LeoPlanetDegree();
			}
			showDegreeGraph = !showDegreeGraph;
			if (!showDegreeGraph)
			{
				((UIElement)PlanetDegreeCombo).Visibility = Visibility.Hidden;
				((ContentControl)DegreeToggleButton).Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("MuhuratTabContrlText"), ref resourceManager)[3];
			}
			else
			{
				((ContentControl)DegreeToggleButton).Content = (object)rulingPlanetNames[1];
			}
			if (gPackageType == 1 && optMain == 6 && (optSub == 0 || optSub == 2) && showDegreeGraph)
			{
				((UIElement)PlanetDegreeCombo).Visibility = Visibility.Visible;
			}
			GetPackageOnSelection();
		}
	}

	private void LoadButton_Click(object sender, RoutedEventArgs e)
	{
		if (!Fixedpagelayout.IsLandscape)
		{
			if (planetDegreeView == null)
			{
				planetDegreeView = new LeoPlanetDegree();
			}
			if (TableChartGraphCounter == 0)
			{
				TableChartGraphCounter = 1;
				gAstakvargaChartFlag = true;
				ResetLayout();
				((ContentControl)LoadButton).Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("MuhuratTabContrlText"), ref resourceManager)[3];
			}
			else if (TableChartGraphCounter == 1)
			{
				TableChartGraphCounter = 2;
				gAstakvargaChartFlag = false;
				showDegreeGraph = true;
				planetDegreeView.ShowGraph = showDegreeGraph;
				ResetLayout();
				((ContentControl)LoadButton).Content = (object)yogaNames[1];
			}
			else if (TableChartGraphCounter == 2)
			{
				TableChartGraphCounter = 0;
				((ContentControl)LoadButton).Content = (object)yogaNames[0];
				gAstakvargaChartFlag = false;
				showDegreeGraph = false;
				planetDegreeView.ShowGraph = showDegreeGraph;
			}
			bkpOptMain = -1;
			GetPackageOnSelection();
		}
	}

	private void AboutButton_Click(object sender, RoutedEventArgs e)
	{
		if (!Fixedpagelayout.IsLandscape)
		{
			controlclose();
		}
	}

	private void CopyButton_Click(object sender, RoutedEventArgs e)
	{
		isStatisticVisible = !isStatisticVisible;
		if (isStatisticVisible)
		{
			((ContentControl)CopyButton).Content = (object)"Short";
		}
		else
		{
			((ContentControl)CopyButton).Content = (object)"Detail";
		}
		ShowResearchModule();
	}

	private void UndoButton_Click(object sender, RoutedEventArgs e)
	{
		byte fnt = 10;
		if (SearchBox.Text != "" && !byte.TryParse(SearchBox.Text, out fnt))
		{
			MessageBox.Show("Enter a number from 0 to 255.");
			return;
		}
		if (optMain == 1)
		{
			if (optSub == 0)
			{
				isStatisticBusy = !isStatisticBusy;
				if (isStatisticBusy)
				{
					ChartDataBuilder builder = new ChartDataBuilder();
					GlobalState.ChartData.SmoothedAgeValues = builder.SmoothPairedPercentages(GlobalState.ChartData.AgeValues, GlobalState.ChartData.AgeTable.Rows.Count, fnt);
					DrawAgeChart(GlobalState.ChartData.SmoothedAgeValues);
				}
				else
				{
					DrawAgeChart(GlobalState.ChartData.AgeValues);
				}
			}
			else if (optSub == 6 || optSub == 11)
			{
				ShowMonthlyChart(fnt, true);
			}
		}
		else if (optMain == 6 && (optSub == 3 || optSub == 8))
		{
			ShowMonthlyChart(fnt, true);
		}
		else if (optMain == 4)
		{
			Research_Control researchControl = ArrayHelpers.FindParent<Research_Control>(this);
			researchControl.PairedGraphAfterSmooth(ref graphTable, dataGrid, fnt, pairStart, pairLength, pairOffset);
			DrawPairedBarChart(ref researchControl, rangeStart, rangeEnd, true, selectedMonthLabel, graphTable);
		}
	}

	private void RedoButton_Click(object sender, RoutedEventArgs e)
	{
		isStatisticLocked = !isStatisticLocked;
		if (isStatisticLocked)
		{
			DrawAshtakootChart2(ref chartControl, rangeStart, rangeEnd, false, graphTable);
		}
		else
		{
			DrawAshtakootChart2(ref chartControl, rangeStart, rangeEnd, true, graphTable);
		}
	}

	private void SearchButton_Click(object sender, RoutedEventArgs e)
	{
		Mouse.OverrideCursor = Cursors.Wait;
		DoCalculationFlag = true;
		((Control)SearchButton).Background = (Brush)new SolidColorBrush(GlobalState.ThemeColors.ThemeColor16);
		ShowResearchModule();
		Mouse.OverrideCursor = null;
	}

	private void DayCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		if (isLoading)
		{
			return;
		}
		if (DayCombo.SelectedIndex == 0)
		{
			DataTable valueTable = new DataTable();
			valueTable.Columns.AddRange(new DataColumn[4]
			{
				new DataColumn("SNo", typeof(int)),
				new DataColumn("FromDate", typeof(string)),
				new DataColumn("ToDate", typeof(string)),
				new DataColumn("Value", typeof(string))
			});
			DataTable smoothTable = new DataTable();
			smoothTable.Columns.AddRange(new DataColumn[4]
			{
				new DataColumn("SNo", typeof(int)),
				new DataColumn("FromDate", typeof(string)),
				new DataColumn("ToDate", typeof(string)),
				new DataColumn("Value", typeof(string))
			});
			AddPeakRanges(graphTable, "ValueAge", valueTable);
			AddPeakRanges(graphTable, "SmoothAge", smoothTable);
			DataTable peakTable = new DataTable();
			peakTable.Columns.AddRange(new DataColumn[7]
			{
				new DataColumn("SNo", typeof(int)),
				new DataColumn("From_Val", typeof(string)),
				new DataColumn("To_Val", typeof(string)),
				new DataColumn("Value", typeof(string)),
				new DataColumn("From_Smooth", typeof(string)),
				new DataColumn("To_Smooth", typeof(string)),
				new DataColumn("SmoothVal", typeof(string))
			});
			int commonCount = valueTable.Rows.Count;
			if (commonCount > smoothTable.Rows.Count)
			{
				commonCount = smoothTable.Rows.Count;
			}
			int serialNo = 1;
			for (int i = 0; i < commonCount; i++)
			{
				DataRow row = peakTable.NewRow();
				row["SNo"] = serialNo;
				row["From_Val"] = valueTable.Rows[i]["FromDate"];
				row["To_Val"] = valueTable.Rows[i]["ToDate"];
				row["Value"] = valueTable.Rows[i]["Value"];
				row["From_Smooth"] = smoothTable.Rows[i]["FromDate"];
				row["To_Smooth"] = smoothTable.Rows[i]["ToDate"];
				row["SmoothVal"] = smoothTable.Rows[i]["Value"];
				peakTable.Rows.Add(row);
				serialNo++;
			}
			if (commonCount < smoothTable.Rows.Count)
			{
				for (int i = commonCount; i < smoothTable.Rows.Count; i++)
				{
					DataRow row = peakTable.NewRow();
					row["SNo"] = serialNo;
					row["From_Val"] = "";
					row["To_Val"] = "";
					row["Value"] = "";
					row["From_Smooth"] = smoothTable.Rows[i]["FromDate"];
					row["To_Smooth"] = smoothTable.Rows[i]["ToDate"];
					row["SmoothVal"] = smoothTable.Rows[i]["Value"];
					peakTable.Rows.Add(row);
					serialNo++;
				}
			}
			if (commonCount < valueTable.Rows.Count)
			{
				for (int i = commonCount; i < valueTable.Rows.Count; i++)
				{
					DataRow row = peakTable.NewRow();
					row["SNo"] = serialNo;
					row["From_Val"] = valueTable.Rows[i]["FromDate"];
					row["To_Val"] = valueTable.Rows[i]["ToDate"];
					row["Value"] = valueTable.Rows[i]["Value"];
					row["From_Smooth"] = "";
					row["To_Smooth"] = "";
					row["SmoothVal"] = "";
					peakTable.Rows.Add(row);
					serialNo++;
				}
			}
			chartControl.ControlVisibility((UIElement)chartControl.PeekTableHost, (byte)1);
			chartControl.Show_HidePeekTable(true);
			chartControl.Disp_PeekTable(peakTable);
			return;
		}
		chartControl.Show_HidePeekTable(false);
		chartControl.ControlVisibility((UIElement)chartControl.PeekTableHost, (byte)1);
		if (DayCombo.SelectedIndex == 1)
		{
			selectedMonthLabel = "SmoothAge";
		}
		else if (DayCombo.SelectedIndex == 2)
		{
			selectedMonthLabel = "ValueAge";
		}
		else if (DayCombo.SelectedIndex == 3)
		{
			selectedMonthLabel = "Age";
		}
		else if (DayCombo.SelectedIndex == 4)
		{
			selectedMonthLabel = "Smooth";
		}
		else if (DayCombo.SelectedIndex == 5)
		{
			selectedMonthLabel = "Value";
		}
		if (optMain == 1 || optMain == 6)
		{
			DrawMonthlyBarChart(ref chartControl, rangeStart, rangeEnd, true, selectedMonthLabel, graphTable, false);
		}
		else if (optMain == 4)
		{
			DrawPairedBarChart(ref chartControl, rangeStart, rangeEnd, true, selectedMonthLabel, graphTable);
		}
	}

	private void HourCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		if (!isLoading)
		{
			valueColumn = HourCombo.SelectedItem.ToString();
			RefreshChartView();
		}
	}

	private void StopButton_Click(object sender, RoutedEventArgs e)
	{
		isGraphMode = !isGraphMode;
		RefreshChartView();
	}

	private void ListFirstButton_Click(object sender, RoutedEventArgs e)
	{
		if ((gPackageType == 12 && optMain == 1) || (gPackageType == 2 && optMain == 2) || (gPackageType == 3 && optMain == 6) || (gPackageType == 5 && ((optMain == 0 && optSub == 11) || (optMain == 3 && optSub == 5))))
		{
			DashaLevel++;
			if (DashaLevel > 5)
			{
				DashaLevel = 5;
			}
			settingType = 1;
		}
		else
		{
			CouncilIndex++;
		}
		GetPackageOnSelection();
	}

	private void ListPrevButton_Click(object sender, RoutedEventArgs e)
	{
		if ((gPackageType == 12 && optMain == 1) || (gPackageType == 2 && optMain == 2) || (gPackageType == 3 && optMain == 6) || (gPackageType == 5 && ((optMain == 0 && optSub == 11) || (optMain == 3 && optSub == 5))))
		{
			DashaLevel--;
			if (DashaLevel < 1)
			{
				DashaLevel = 1;
			}
			settingType = 1;
		}
		else
		{
			CouncilIndex--;
		}
		GetPackageOnSelection();
	}

	private void ListLastButton_Click(object sender, RoutedEventArgs e)
	{
		NextSet = 1;
		settingType = 0;
		GetPackageOnSelection();
	}

	private void ListSaveButton_Click(object sender, RoutedEventArgs e)
	{
		LocalActiveSet.OptAstRasiOrd++;
		if (LocalActiveSet.OptAstRasiOrd > 1)
		{
			LocalActiveSet.OptAstRasiOrd = 0;
		}
		((ContentControl)ListSaveButton).Content = (object)metalNames[(int)LocalActiveSet.OptAstRasiOrd];
		GetPackageOnSelection();
	}

	private void FooterNextButton_Click(object sender, RoutedEventArgs e)
	{
		DateTime minimum = new DateTime(minDate.Year, minDate.Month, minDate.Day);
		DateTime maximum = new DateTime(maxDate.Year, maxDate.Month, maxDate.Day);
		int daysInMonth;
		if (gPackageType == 1 && optMain == 14)
		{
			DateTime shifted = default(DateTime);
			if (optSubSub == 0)
			{
				shifted = ListDatePicker.SelectedDate.Value.AddDays(-7.0);
			}
			else if (optSubSub == 1)
			{
				shifted = ListDatePicker.SelectedDate.Value.AddDays(-7.0);
			}
			else if (optSubSub == 2)
			{
				shifted = ListDatePicker.SelectedDate.Value.AddYears(-1);
			}
			else if (optSubSub == 3)
			{
				shifted = ListDatePicker.SelectedDate.Value.AddYears(-1);
			}
			else if (optSubSub == 4)
			{
				shifted = ListDatePicker.SelectedDate.Value.AddYears(-10);
			}
			if (shifted.CompareTo(minimum) < 0)
			{
				dateChangeFlag = true;
				ListDatePicker.SelectedDate = new DateTime(minDate.Year, minDate.Month, minDate.Day);
				BirthDate.Day = ListDatePicker.SelectedDate.Value.Day;
				BirthDate.Month = ListDatePicker.SelectedDate.Value.Month;
				BirthDate.Year = ListDatePicker.SelectedDate.Value.Year;
				dateChangeFlag = false;
			}
			else if (shifted.CompareTo(maximum) > 0)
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
				ListDatePicker.SelectedDate = shifted;
				BirthDate.Day = ListDatePicker.SelectedDate.Value.Day;
				BirthDate.Month = ListDatePicker.SelectedDate.Value.Month;
				BirthDate.Year = ListDatePicker.SelectedDate.Value.Year;
				dateChangeFlag = false;
			}
			GetPackageOnSelection();
			return;
		}
		if (gPackageType == 14 && optMain == 11)
		{
			DateTime shifted = default(DateTime);
			if (optSub == 0)
			{
				shifted = CurrentDatePicker.SelectedDate.Value.AddYears(-10);
			}
			else if (optSub == 1)
			{
				shifted = CurrentDatePicker.SelectedDate.Value.AddYears(-10);
			}
			CurrentDatePicker.SelectedDate = shifted;
			return;
		}
		if (gPackageType == 8)
		{
			sbyte[] steps = new sbyte[12] { 1, 2, 3, 4, 5, 6, 10, 12, 15, 20, 30, 60 };
			if (optMain == 4)
			{
				relStrengthView.StepDirection = -1;
				if (GlobalState.CalculationMode == "MixMode")
				{
					relStrengthView.StepDirection = 0;
				}
				relStrengthView.Recalculate();
			}
			else if (optMain == 2 && optSub > 3 && optSub < 14 && optSubSub == 9)
			{
				if (optSub == 5)
				{
					CurrentDate.Year = CurrentDate.Year - 1;
				}
				else
				{
					CurrentDate.Year = CurrentDate.Year - 6;
				}
				CalculationHelpers.UpdateFebruaryDays(CurrentDate.Year);
				daysInMonth = CalculationHelpers.MonthDays[CurrentDate.Month];
				if (CurrentDate.Day > daysInMonth)
				{
					CurrentDate.Day = daysInMonth;
				}
			}
			else if (optMain == 2 && optSubSub > 4 && optSubSub < 9)
			{
				CurrentDate.Year = CurrentDate.Year - 5;
			}
			else if (optMain == 6 && optSub >= 6 && optSub < 13)
			{
				CurrentDate.Year = CurrentDate.Year - 1;
			}
			else if (optMain == 6 && optSub == 0 && (optSubSub == 2 || optSubSub == 3))
			{
				chartStep--;
				if (chartStep < 0)
				{
					chartStep = 0;
				}
				timeSettings.MinNextSet = steps[chartStep];
			}
			else
			{
				if (optMain == 1 && (optSub == 8 || optSub == 9))
				{
					CurrentDate.Year = CurrentDate.Year - 1;
				}
				else if (optMain == 0 && optSub > 1)
				{
					if (isChartReady)
					{
						timeSettings.SidTmBack = ((int)((double)timeSettings.SidTmBack * 60.0 / 24.0) * 24 / 60 - 4) % 24;
					}
					else
					{
						timeSettings.SidTmBack = ((int)((double)timeSettings.SidTmBack / 4.0) * 4 - 12) % 24;
					}
				}
				else
				{
					CurrentDate.Month = CurrentDate.Month - 1;
				}
				if (CurrentDate.Month <= 0)
				{
					CurrentDate.Month = 12 + CurrentDate.Month;
					CurrentDate.Year = CurrentDate.Year - 1;
				}
				CalculationHelpers.UpdateFebruaryDays(CurrentDate.Year);
				daysInMonth = CalculationHelpers.MonthDays[CurrentDate.Month];
				if (CurrentDate.Day > daysInMonth)
				{
					CurrentDate.Day = daysInMonth;
				}
				if (GlobalState.CalculationMode == "MixMode" && CurrentDate.Year < 2020)
				{
					CurrentDate.Year = 2020;
				}
				SetPanchangData2();
			}
			if (optMain == 7 && optSubSub == 3)
			{
				lunarMonth--;
				if (lunarMonth <= 0)
				{
					lunarMonth = 12 + lunarMonth;
				}
				lunarLeapFlag = 1;
			}
			// A year step from 29 February lands on the 28th in a common year.
			CalculationHelpers.UpdateFebruaryDays(CurrentDate.Year);
			daysInMonth = CalculationHelpers.MonthDays[CurrentDate.Month];
			if (CurrentDate.Day > daysInMonth)
			{
				CurrentDate.Day = daysInMonth;
			}
			dateChangeFlag = true;
			if (LocalActiveSet.BCFlag)
			{
				CurrentDatePicker.SelectedDate = new DateTime(1 - CurrentDate.Year, CurrentDate.Month, CurrentDate.Day);
			}
			else
			{
				CurrentDatePicker.SelectedDate = new DateTime(CurrentDate.Year, CurrentDate.Month, CurrentDate.Day);
			}
			dateChangeFlag = false;
			planetDegreeView.ForceRun = true;
			RefreshMonthSelector();
			if (optMain != 4)
			{
				RefreshView();
			}
			relStrengthView.StepDirection = 0;
			return;
		}
		if (gPackageType == 15)
		{
			DateTime shifted = CurrentDatePicker.SelectedDate.Value.AddMonths(-1);
			dateChangeFlag = true;
			CurrentDatePicker.SelectedDate = shifted;
			dateChangeFlag = false;
			CurrentDate.Day = CurrentDatePicker.SelectedDate.Value.Day;
			CurrentDate.Month = CurrentDatePicker.SelectedDate.Value.Month;
			CurrentDate.Year = CurrentDatePicker.SelectedDate.Value.Year;
			GetPackageOnSelection();
			return;
		}
		CurrentDate.Month = CurrentDate.Month - 1;
		if (CurrentDate.Month <= 0)
		{
			CurrentDate.Month = 12 + CurrentDate.Month;
			CurrentDate.Year = CurrentDate.Year - 1;
		}
		CalculationHelpers.UpdateFebruaryDays(CurrentDate.Year);
		daysInMonth = CalculationHelpers.MonthDays[CurrentDate.Month];
		if (CurrentDate.Day > daysInMonth)
		{
			CurrentDate.Day = daysInMonth;
		}
		dateChangeFlag = true;
		if (LocalActiveSet.BCFlag)
		{
			CurrentDatePicker.SelectedDate = new DateTime(1 - CurrentDate.Year, CurrentDate.Month, CurrentDate.Day);
		}
		else
		{
			CurrentDatePicker.SelectedDate = new DateTime(CurrentDate.Year, CurrentDate.Month, CurrentDate.Day);
		}
		dateChangeFlag = false;
		if (CurrentDatePicker.SelectedDate.Value.CompareTo(minimum) < 0)
		{
			dateChangeFlag = true;
			CurrentDatePicker.SelectedDate = new DateTime(minDate.Year, minDate.Month, minDate.Day);
			CurrentDate.Day = CurrentDatePicker.SelectedDate.Value.Day;
			CurrentDate.Month = CurrentDatePicker.SelectedDate.Value.Month;
			CurrentDate.Year = CurrentDatePicker.SelectedDate.Value.Year;
			dateChangeFlag = false;
		}
		else if (CurrentDatePicker.SelectedDate.Value.CompareTo(maximum) > 0)
		{
			dateChangeFlag = true;
			CurrentDatePicker.SelectedDate = new DateTime(maxDate.Year, maxDate.Month, maxDate.Day);
			CurrentDate.Day = CurrentDatePicker.SelectedDate.Value.Day;
			CurrentDate.Month = CurrentDatePicker.SelectedDate.Value.Month;
			CurrentDate.Year = CurrentDatePicker.SelectedDate.Value.Year;
			dateChangeFlag = false;
		}
		GetPackageOnSelection();
	}

	private void FromButton_Click(object sender, RoutedEventArgs e)
	{
		DateTime now = DateTime.Now;
		int day = now.Day;
		CurrentDate.Day = day;
		now = DateTime.Now;
		int month = now.Month;
		CurrentDate.Month = month;
		CurrentDate.Year = DateTime.Now.Year;
		if (GlobalState.CalculationMode == "MixMode")
		{
			CurrentDate.Day = primaryDate.Day;
			CurrentDate.Month = primaryDate.Month;
			CurrentDate.Year = primaryDate.Year;
		}
		planetDegreeView.ForceRun = true;
		dateChangeFlag = true;
		CurrentDatePicker.SelectedDate = new DateTime(CurrentDate.Year, CurrentDate.Month, CurrentDate.Day);
		dateChangeFlag = false;
		if ((gPackageType == 12 && optMain == 1) || gPackageType == 15)
		{
			if (GlobalState.CalculationMode == "MixMode")
			{
				CurrentDate.Day = DateTime.Now.Day;
				CurrentDate.Month = DateTime.Now.Month;
				CurrentDate.Year = DateTime.Now.Year;
				dateChangeFlag = true;
				CurrentDatePicker.SelectedDate = new DateTime(CurrentDate.Year, CurrentDate.Month, CurrentDate.Day);
				dateChangeFlag = false;
			}
			settingType = 1;
			GlobalFunction.Dashadate = DateTime.Now;
			GetPackageOnSelection();
		}
		else if (gPackageType == 8)
		{
			SetPanchangData2();
			if (optMain == 4)
			{
				relStrengthView.Recalculate();
			}
			else
			{
				RefreshView();
			}
		}
	}

	private void StepForwardButton_Click(object sender, RoutedEventArgs e)
	{
		DateTime minimum = new DateTime(minDate.Year, minDate.Month, minDate.Day);
		DateTime maximum = new DateTime(maxDate.Year, maxDate.Month, maxDate.Day);
		int daysInMonth;
		if (gPackageType == 1 && optMain == 14)
		{
			DateTime shifted = default(DateTime);
			if (optSubSub == 0)
			{
				shifted = ListDatePicker.SelectedDate.Value.AddDays(7.0);
			}
			else if (optSubSub == 1)
			{
				shifted = ListDatePicker.SelectedDate.Value.AddDays(7.0);
			}
			else if (optSubSub == 2)
			{
				shifted = ListDatePicker.SelectedDate.Value.AddYears(1);
			}
			else if (optSubSub == 3)
			{
				shifted = ListDatePicker.SelectedDate.Value.AddYears(1);
			}
			else if (optSubSub == 4)
			{
				shifted = ListDatePicker.SelectedDate.Value.AddYears(10);
			}
			if (shifted.CompareTo(minimum) < 0)
			{
				dateChangeFlag = true;
				ListDatePicker.SelectedDate = new DateTime(minDate.Year, minDate.Month, minDate.Day);
				BirthDate.Day = ListDatePicker.SelectedDate.Value.Day;
				BirthDate.Month = ListDatePicker.SelectedDate.Value.Month;
				BirthDate.Year = ListDatePicker.SelectedDate.Value.Year;
				dateChangeFlag = false;
			}
			else if (shifted.CompareTo(maximum) > 0)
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
				ListDatePicker.SelectedDate = shifted;
				BirthDate.Day = ListDatePicker.SelectedDate.Value.Day;
				BirthDate.Month = ListDatePicker.SelectedDate.Value.Month;
				BirthDate.Year = ListDatePicker.SelectedDate.Value.Year;
				dateChangeFlag = false;
			}
			GetPackageOnSelection();
			return;
		}
		if (gPackageType == 14 && optMain == 11)
		{
			DateTime shifted = default(DateTime);
			if (optSub == 0)
			{
				shifted = CurrentDatePicker.SelectedDate.Value.AddYears(10);
			}
			else if (optSub == 1)
			{
				shifted = CurrentDatePicker.SelectedDate.Value.AddYears(10);
			}
			CurrentDatePicker.SelectedDate = shifted;
			return;
		}
		if (gPackageType == 8)
		{
			sbyte[] steps = new sbyte[12] { 1, 2, 3, 4, 5, 6, 10, 12, 15, 20, 30, 60 };
			if (optMain == 4)
			{
				relStrengthView.StepDirection = 1;
				if (GlobalState.CalculationMode == "MixMode")
				{
					relStrengthView.StepDirection = 0;
				}
				relStrengthView.Recalculate();
			}
			else if (optMain == 2 && optSub > 3 && optSub < 14 && optSubSub == 9)
			{
				if (optSub == 5)
				{
					CurrentDate.Year = CurrentDate.Year + 1;
				}
				else
				{
					CurrentDate.Year = CurrentDate.Year + 6;
				}
				CalculationHelpers.UpdateFebruaryDays(CurrentDate.Year);
				daysInMonth = CalculationHelpers.MonthDays[CurrentDate.Month];
				if (CurrentDate.Day > daysInMonth)
				{
					CurrentDate.Day = daysInMonth;
				}
			}
			else if (optMain == 2 && optSubSub > 4 && optSubSub < 9)
			{
				CurrentDate.Year = CurrentDate.Year + 5;
			}
			else if (optMain == 6 && optSub >= 6 && optSub < 13)
			{
				CurrentDate.Year = CurrentDate.Year + 1;
			}
			else if (optMain == 6 && optSub == 0 && (optSubSub == 2 || optSubSub == 3))
			{
				chartStep++;
				if (chartStep >= steps.Length)
				{
					chartStep = steps.Length - 1;
				}
				timeSettings.MinNextSet = steps[chartStep];
			}
			else
			{
				if (optMain == 1 && (optSub == 8 || optSub == 9))
				{
					CurrentDate.Year = CurrentDate.Year + 1;
				}
				else if (optMain == 0 && optSub > 1)
				{
					if (isChartReady)
					{
						timeSettings.SidTmBack = ((int)((double)timeSettings.SidTmBack * 60.0 / 24.0) * 24 / 60 + 4) % 24;
					}
					else
					{
						timeSettings.SidTmBack = ((int)((double)timeSettings.SidTmBack / 4.0) * 4 + 12) % 24;
					}
				}
				else
				{
					CurrentDate.Month = CurrentDate.Month + 1;
				}
				if (CurrentDate.Month > 12)
				{
					CurrentDate.Month = CurrentDate.Month - 12;
					CurrentDate.Year = CurrentDate.Year + 1;
				}
				CalculationHelpers.UpdateFebruaryDays(CurrentDate.Year);
				daysInMonth = CalculationHelpers.MonthDays[CurrentDate.Month];
				if (CurrentDate.Day > daysInMonth)
				{
					CurrentDate.Day = daysInMonth;
				}
				if (GlobalState.CalculationMode == "MixMode" && CurrentDate.Year > 2020)
				{
					CurrentDate.Year = 2020;
				}
				SetPanchangData2();
			}
			if (optMain == 7 && optSubSub == 3)
			{
				lunarMonth++;
				if (lunarMonth > 12)
				{
					lunarMonth -= 12;
				}
				lunarLeapFlag = 2;
				lunarDate.Day = lunarDate.Day + 1;
				daysInMonth = CalculationHelpers.MonthDays[lunarDate.Month];
				if (lunarDate.Day > daysInMonth)
				{
					lunarDate.Day = lunarDate.Day - daysInMonth;
					lunarDate.Month = lunarDate.Month + 1;
					if (lunarDate.Month > 12)
					{
						lunarDate.Year = lunarDate.Year + 1;
						lunarDate.Month = 1;
					}
				}
				CurrentDate = lunarDate;
			}
			// A year step from 29 February lands on the 28th in a common year.
			CalculationHelpers.UpdateFebruaryDays(CurrentDate.Year);
			daysInMonth = CalculationHelpers.MonthDays[CurrentDate.Month];
			if (CurrentDate.Day > daysInMonth)
			{
				CurrentDate.Day = daysInMonth;
			}
			dateChangeFlag = true;
			if (LocalActiveSet.BCFlag)
			{
				CurrentDatePicker.SelectedDate = new DateTime(1 - CurrentDate.Year, CurrentDate.Month, CurrentDate.Day);
			}
			else
			{
				CurrentDatePicker.SelectedDate = new DateTime(CurrentDate.Year, CurrentDate.Month, CurrentDate.Day);
			}
			dateChangeFlag = false;
			planetDegreeView.ForceRun = true;
			RefreshMonthSelector();
			if (optMain != 4)
			{
				RefreshView();
			}
			relStrengthView.StepDirection = 0;
			return;
		}
		if (gPackageType == 15)
		{
			DateTime shifted = CurrentDatePicker.SelectedDate.Value.AddMonths(1);
			dateChangeFlag = true;
			CurrentDatePicker.SelectedDate = shifted;
			dateChangeFlag = false;
			CurrentDate.Day = CurrentDatePicker.SelectedDate.Value.Day;
			CurrentDate.Month = CurrentDatePicker.SelectedDate.Value.Month;
			CurrentDate.Year = CurrentDatePicker.SelectedDate.Value.Year;
			GetPackageOnSelection();
			return;
		}
		CurrentDate.Month = CurrentDate.Month + 1;
		if (CurrentDate.Month > 12)
		{
			CurrentDate.Month = CurrentDate.Month - 12;
			CurrentDate.Year = CurrentDate.Year + 1;
		}
		CalculationHelpers.UpdateFebruaryDays(CurrentDate.Year);
		daysInMonth = CalculationHelpers.MonthDays[CurrentDate.Month];
		if (CurrentDate.Day > daysInMonth)
		{
			CurrentDate.Day = daysInMonth;
		}
		dateChangeFlag = true;
		if (LocalActiveSet.BCFlag)
		{
			CurrentDatePicker.SelectedDate = new DateTime(1 - CurrentDate.Year, CurrentDate.Month, CurrentDate.Day);
		}
		else
		{
			CurrentDatePicker.SelectedDate = new DateTime(CurrentDate.Year, CurrentDate.Month, CurrentDate.Day);
		}
		dateChangeFlag = false;
		if (CurrentDatePicker.SelectedDate.Value.CompareTo(minimum) < 0)
		{
			dateChangeFlag = true;
			CurrentDatePicker.SelectedDate = new DateTime(minDate.Year, minDate.Month, minDate.Day);
			CurrentDate.Day = CurrentDatePicker.SelectedDate.Value.Day;
			CurrentDate.Month = CurrentDatePicker.SelectedDate.Value.Month;
			CurrentDate.Year = CurrentDatePicker.SelectedDate.Value.Year;
			dateChangeFlag = false;
		}
		else if (CurrentDatePicker.SelectedDate.Value.CompareTo(maximum) > 0)
		{
			dateChangeFlag = true;
			CurrentDatePicker.SelectedDate = new DateTime(maxDate.Year, maxDate.Month, maxDate.Day);
			CurrentDate.Day = CurrentDatePicker.SelectedDate.Value.Day;
			CurrentDate.Month = CurrentDatePicker.SelectedDate.Value.Month;
			CurrentDate.Year = CurrentDatePicker.SelectedDate.Value.Year;
			dateChangeFlag = false;
		}
		GetPackageOnSelection();
	}

	private void CollapseButton_Click(object sender, RoutedEventArgs e)
	{
		if (gPackageType == 8 && optMain == 4)
		{
			relStrengthView.YearStepDirection = 1;
			if (GlobalState.CalculationMode == "MixMode")
			{
				relStrengthView.YearStepDirection = 0;
			}
			relStrengthView.Recalculate();
		}
		else if (optMain == 2 && optSub > 3 && optSub < 14 && optSubSub == 9)
		{
			if (optSub == 5)
			{
				CurrentDate.Year = CurrentDate.Year + 2;
			}
			else
			{
				CurrentDate.Year = CurrentDate.Year + 12;
			}
		}
		else if ((gPackageType == 8 && optMain == 2 && optSubSub > 4 && optSubSub < 9) || (optMain == 1 && (optSub == 8 || optSub == 9)) || (optMain == 6 && (optSub == 7 || optSub == 6)) || optMain == 5)
		{
			CurrentDate.Year = CurrentDate.Year + 10;
		}
		else if (gPackageType == 8 && optMain == 0 && optSub > 1)
		{
			if (!isChartReady)
			{
				return;
			}
			isChartReady = false;
			timeSettings.MinNextSet = 10;
			timeSettings.SidTmBack = (int)((double)timeSettings.SidTmBack / 4.0) * 4 % 24;
		}
		else if (gPackageType == 8 && optMain == 7 && optSubSub == 5)
		{
			stepCounter++;
			((ContentControl)CounterButton).Content = (object)stepCounter;
		}
		else if (gPackageType == 8 && optMain == 7 && optSubSub == 4)
		{
			CurrentDate.Year = CurrentDate.Year + 20;
		}
		else if (gPackageType == 15)
		{
			DateTime shifted = CurrentDatePicker.SelectedDate.Value.AddYears(1);
			dateChangeFlag = true;
			CurrentDatePicker.SelectedDate = shifted;
			dateChangeFlag = false;
			CurrentDate.Day = CurrentDatePicker.SelectedDate.Value.Day;
			CurrentDate.Month = CurrentDatePicker.SelectedDate.Value.Month;
			CurrentDate.Year = CurrentDatePicker.SelectedDate.Value.Year;
		}
		else
		{
			CurrentDate.Year = CurrentDate.Year + 1;
		}
		if (CurrentDate.Year > 9999)
		{
			CurrentDate.Year = 9999;
		}
		if (GlobalState.CalculationMode == "MixMode" && CurrentDate.Year > 2020)
		{
			CurrentDate.Year = 2020;
		}
		// A year step from 29 February lands on the 28th in a common year.
		CalculationHelpers.UpdateFebruaryDays(CurrentDate.Year);
		if (CurrentDate.Day > CalculationHelpers.MonthDays[CurrentDate.Month])
		{
			CurrentDate.Day = CalculationHelpers.MonthDays[CurrentDate.Month];
		}
		dateChangeFlag = true;
		if (LocalActiveSet.BCFlag)
		{
			CurrentDatePicker.SelectedDate = new DateTime(1 - CurrentDate.Year, CurrentDate.Month, CurrentDate.Day);
		}
		else
		{
			CurrentDatePicker.SelectedDate = new DateTime(CurrentDate.Year, CurrentDate.Month, CurrentDate.Day);
		}
		dateChangeFlag = false;
		if (gPackageType == 8)
		{
			planetDegreeView.ForceRun = true;
			RefreshMonthSelector();
			if (optMain != 4)
			{
				RefreshView();
			}
			relStrengthView.YearStepDirection = 0;
			return;
		}
		DateTime minimum = new DateTime(minDate.Year, minDate.Month, minDate.Day);
		DateTime maximum = new DateTime(maxDate.Year, maxDate.Month, maxDate.Day);
		if (CurrentDatePicker.SelectedDate.Value.CompareTo(minimum) < 0)
		{
			dateChangeFlag = true;
			CurrentDatePicker.SelectedDate = new DateTime(minDate.Year, minDate.Month, minDate.Day);
			CurrentDate.Day = CurrentDatePicker.SelectedDate.Value.Day;
			CurrentDate.Month = CurrentDatePicker.SelectedDate.Value.Month;
			CurrentDate.Year = CurrentDatePicker.SelectedDate.Value.Year;
			dateChangeFlag = false;
		}
		else if (CurrentDatePicker.SelectedDate.Value.CompareTo(maximum) > 0)
		{
			dateChangeFlag = true;
			CurrentDatePicker.SelectedDate = new DateTime(maxDate.Year, maxDate.Month, maxDate.Day);
			CurrentDate.Day = CurrentDatePicker.SelectedDate.Value.Day;
			CurrentDate.Month = CurrentDatePicker.SelectedDate.Value.Month;
			CurrentDate.Year = CurrentDatePicker.SelectedDate.Value.Year;
			dateChangeFlag = false;
		}
		GetPackageOnSelection();
	}

	private void SaveTextButton_Click(object sender, RoutedEventArgs e)
	{
		string text = BuildPackageTitle();
		if (text.Contains("/"))
		{
			text = text.Replace('/', '_');
		}
		StreamWriter streamWriter = new StreamWriter(GlobalState.InstallFolder + "\\DataBase\\" + text + ".txt");
		((TextWriter)streamWriter).WriteLine(planetDegreeView.ExportText);
		((TextWriter)streamWriter).Close();
		MessageBox.Show(GlobalState.InstallFolder + "\\DataBase\\" + text + ".txt file is completed!!!!");
	}

	private void MonthComboBox_SelectionChanged(object s, SelectionChangedEventArgs e)
	{
                if (!isLoading)
                {
                    GetPackageOnSelection();
                }
            }

	private void ReportBackButton_Click(object sender, RoutedEventArgs e)
	{
		if (subGroupIndex > 100)
		{
			subGroupIndex -= 100;
		}
		else
		{
			subGroupIndex = 1;
		}
		((ContentControl)ReportStatusLabel).Content = (object)subGroupIndex.ToString();
		ProcessAllRules(null, null);
	}

	private void ReportNextButton_Click(object sender, RoutedEventArgs e)
	{
		if (subGroupIndex < groupIndex)
		{
			subGroupIndex++;
		}
		((ContentControl)ReportStatusLabel).Content = (object)subGroupIndex.ToString();
		ProcessAllRules(null, null);
	}

	private void ReportZoomOutButton_Click(object sender, RoutedEventArgs e)
	{
		if (subGroupIndex < groupIndex - 10)
		{
			subGroupIndex += 10;
		}
		else
		{
			subGroupIndex = groupIndex;
		}
		((ContentControl)ReportStatusLabel).Content = (object)subGroupIndex.ToString();
		ProcessAllRules(null, null);
	}

	private void ReportResetButton_Click(object sender, RoutedEventArgs e)
	{
		subGroupIndex = groupIndex;
		((ContentControl)ReportStatusLabel).Content = (object)subGroupIndex.ToString();
		ProcessAllRules(null, null);
	}

	private void OutputLabel_MouseUp(object sender, MouseButtonEventArgs e)
	{
		string text = "";
		int index = Convert.ToInt32(((ContentControl)ReportStatusLabel).Content) - 1;
		string text2 = GlobalState.ServiceClient.SubDirTable.Rows[index]["SubDirName"].ToString();
		text = ((GlobalState.ServiceClient.EventColumnName != "") ? GlobalState.ServiceClient.SubDirTable.Rows[index][GlobalState.ServiceClient.EventColumnName].ToString() : "");
		string text3 = GlobalState.ServiceClient.SubDirTable.Rows[index]["SubDirDetail"].ToString();
		Fixedpagelayout fixedpagelayout = ArrayHelpers.FindAncestor<Fixedpagelayout>(this);
		_eventDateForStatistics = text;
		fixedpagelayout.SaveSetData(text2, text, text3, Convert.ToInt32(((ContentControl)Native1Button).Content));
	}

	private void ReportRowAddButton_Click(object sender, RoutedEventArgs e)
	{
		for (int i = 0; i < ContentPanel.Children.Count; i++)
		{
			if (!(ContentPanel.Children[i].GetType() == typeof(RuleEditorMaster)))
			{
				continue;
			}
			RuleEditorMaster ruleEditorMaster2 = (RuleEditorMaster)(object)ContentPanel.Children[i];
			DataRowView dataRowView = (DataRowView)((Selector)ruleEditorMaster2.RulesGrid).SelectedItem;
			DataView dataView = (DataView)ruleEditorMaster2.RulesGrid.ItemsSource;
			int num3 = ruleEditorMaster2.RulesGrid.SelectedIndex;
			if (dataRowView == null || num3 < 1)
			{
				continue;
			}
			DataRow[] array = dataView.Table.Select("RuleNo>0", dataView.Sort);
			if (num3 >= array.Length)
			{
				continue;
			}
			int num2 = Convert.ToInt32(((DataRow)array[num3])["RuleNo"]);
			int num4 = Convert.ToInt32(((DataRow)array[num3 - 1])["RuleNo"]);
			string sql = "Update StatisticsRulesMaster set RuleNo=-1 where RuleNo=" + num2;
			DBModule.GetExecuteNonQuery(sql, "LeoMaster", true);
			sql = "Update StatisticsRulesMaster set RuleNo=" + num2 + " where RuleNo=" + num4;
			DBModule.GetExecuteNonQuery(sql, "LeoMaster", true);
			sql = "Update StatisticsRulesMaster set RuleNo=" + num4 + " where RuleNo=-1";
			DBModule.GetExecuteNonQuery(sql, "LeoMaster", true);
			ruleEditorMaster2._setNo = Convert.ToInt32(((ContentControl)ReportStatusLabel).Content);
			ruleEditorMaster2._sortOn = dataView.Sort;
			ruleEditorMaster2.FillGridWithProcess();
			((Selector)ruleEditorMaster2.RulesGrid).SelectedIndex = num3 - 1;
		}
	}

	private void ReportRowRemoveButton_Click(object sender, RoutedEventArgs e)
	{
		for (int i = 0; i < ContentPanel.Children.Count; i++)
		{
			if (!(ContentPanel.Children[i].GetType() == typeof(RuleEditorMaster)))
			{
				continue;
			}
			RuleEditorMaster ruleEditorMaster2 = (RuleEditorMaster)(object)ContentPanel.Children[i];
			DataRowView dataRowView = (DataRowView)((Selector)ruleEditorMaster2.RulesGrid).SelectedItem;
			DataView dataView = (DataView)ruleEditorMaster2.RulesGrid.ItemsSource;
			int num3 = ruleEditorMaster2.RulesGrid.SelectedIndex;
			if (dataRowView == null || num3 < 0)
			{
				continue;
			}
			DataRow[] array = dataView.Table.Select("RuleNo>0", dataView.Sort);
			if (num3 + 1 >= array.Length)
			{
				continue;
			}
			int num2 = Convert.ToInt32(((DataRow)array[num3])["RuleNo"]);
			int num4 = Convert.ToInt32(((DataRow)array[num3 + 1])["RuleNo"]);
			string sql = "Update StatisticsRulesMaster set RuleNo=-1 where RuleNo=" + num2;
			DBModule.GetExecuteNonQuery(sql, "LeoMaster", true);
			sql = "Update StatisticsRulesMaster set RuleNo=" + num2 + " where RuleNo=" + num4;
			DBModule.GetExecuteNonQuery(sql, "LeoMaster", true);
			sql = "Update StatisticsRulesMaster set RuleNo=" + num4 + " where RuleNo=-1";
			DBModule.GetExecuteNonQuery(sql, "LeoMaster", true);
			ruleEditorMaster2._setNo = Convert.ToInt32(((ContentControl)ReportStatusLabel).Content);
			ruleEditorMaster2._sortOn = dataView.Sort;
			ruleEditorMaster2.FillGridWithProcess();
			((Selector)ruleEditorMaster2.RulesGrid).SelectedIndex = num3 + 1;
		}
	}

	private void ReportColAddButton_Click(object sender, RoutedEventArgs e)
	{
		int num2 = rangeStart + Convert.ToInt32(pageSize / 2);
		if (pageSize >= statisticColumnTotal)
		{
			pageSize = Convert.ToInt32(pageSize / statisticOffset);
			if (num2 - Convert.ToInt32(pageSize / 2) > 1)
			{
				rangeStart = num2 - Convert.ToInt32(pageSize / 2);
				rangeEnd = num2 + Convert.ToInt32(pageSize / 2);
			}
			else
			{
				rangeStart = 1;
				rangeEnd = rangeStart + pageSize;
			}
			if ((optMain == 1 && optSub == 3) || (optMain == 6 && optSub == 2))
			{
				BuildChart(ref chartControl, rangeStart, rangeEnd, true, isGraphMode);
			}
			else if ((optMain == 1 && optSub == 6) || (optMain == 6 && optSub == 3))
			{
				DrawMonthlyBarChart(ref chartControl, rangeStart, rangeEnd, true, selectedMonthLabel, graphTable, isGraphMode);
			}
			else if (optMain == 4 && optSub == 0)
			{
				DrawPairedBarChart(ref chartControl, rangeStart, rangeEnd, true, selectedMonthLabel, graphTable);
			}
			else if (optMain == 5)
			{
				if (optSub == 3)
				{
					DrawGrandTotalChart(ref chartControl, rangeStart, rangeEnd, true, isGraphMode);
				}
				else if (optSub == 4)
				{
					DrawTestTotalChart(ref chartControl, rangeStart, rangeEnd, true, isGraphMode);
				}
			}
		}
	}

	private void ReportColRemoveButton_Click(object sender, RoutedEventArgs e)
	{
		int num2 = rangeStart + Convert.ToInt32(pageSize / 2);
		if (Convert.ToInt32(pageSize * statisticOffset) > totalRows)
		{
			pageSize = totalRows;
		}
		else
		{
			pageSize = Convert.ToInt32(pageSize * statisticOffset);
		}
		rangeStart = num2 - Convert.ToInt32(pageSize / 2);
		if (rangeStart < 1)
		{
			rangeStart = 1;
		}
		rangeEnd = rangeStart + pageSize;
		if (rangeEnd > totalRows)
		{
			rangeEnd = totalRows;
			rangeStart = totalRows - pageSize;
			if (rangeStart < 1)
			{
				rangeStart = 1;
			}
		}
		if ((optMain == 1 && optSub == 3) || (optMain == 6 && optSub == 2))
		{
			BuildChart(ref chartControl, rangeStart, rangeEnd, true, isGraphMode);
		}
		else if ((optMain == 1 && optSub == 6) || (optMain == 6 && optSub == 3))
		{
			DrawMonthlyBarChart(ref chartControl, rangeStart, rangeEnd, true, selectedMonthLabel, graphTable, isGraphMode);
		}
		else if (optMain == 4 && optSub == 0)
		{
			DrawPairedBarChart(ref chartControl, rangeStart, rangeEnd, true, selectedMonthLabel, graphTable);
		}
		else if (optMain == 5)
		{
			if (optSub == 3)
			{
				DrawGrandTotalChart(ref chartControl, rangeStart, rangeEnd, true, isGraphMode);
			}
			else if (optSub == 4)
			{
				DrawTestTotalChart(ref chartControl, rangeStart, rangeEnd, true, isGraphMode);
			}
		}
	}

	private static void AddPeakRanges(DataTable source, string columnName, DataTable target)
	{
		string fromDate = "";
		string toDate = "";
		float firstValue = 0f;
		float lastValue = 0f;
		float peakValue = 0f;
		int serialNo = 1;
		for (int i = 0; i < source.Rows.Count; i++)
		{
			float value = Convert.ToSingle(source.Rows[i][columnName]);
			if (value > 0f)
			{
				if (value > firstValue && firstValue == 0f)
				{
					firstValue = value;
					fromDate = source.Rows[i]["Date"].ToString();
				}
				else if (value > lastValue && lastValue < peakValue)
				{
					AddPeakRow(target, serialNo, fromDate, toDate, peakValue);
					serialNo++;
					lastValue = 0f;
					peakValue = 0f;
					toDate = "";
					firstValue = value;
					fromDate = source.Rows[i]["Date"].ToString();
				}
				else if (value >= peakValue)
				{
					peakValue = value;
					lastValue = value;
					toDate = source.Rows[i]["Date"].ToString();
				}
				else if (value < peakValue && lastValue >= value)
				{
					lastValue = value;
					toDate = source.Rows[i]["Date"].ToString();
				}
				else
				{
					AddPeakRow(target, serialNo, fromDate, toDate, peakValue);
					serialNo++;
					lastValue = 0f;
					peakValue = 0f;
					toDate = "";
					firstValue = value;
					fromDate = source.Rows[i]["Date"].ToString();
				}
			}
			else if (toDate != "" && peakValue > 0f)
			{
				AddPeakRow(target, serialNo, fromDate, toDate, peakValue);
				serialNo++;
				firstValue = 0f;
				lastValue = 0f;
				peakValue = 0f;
				toDate = "";
			}
		}
		// A range still open when the data ends is added as the zero row would have added it.
		if (toDate != "" && peakValue > 0f)
		{
			AddPeakRow(target, serialNo, fromDate, toDate, peakValue);
		}
	}

	private static void AddPeakRow(DataTable target, int serialNo, string fromDate, string toDate, float peakValue)
	{
		DataRow row = target.NewRow();
		row["SNo"] = serialNo;
		row["FromDate"] = fromDate;
		row["ToDate"] = toDate;
		row["Value"] = peakValue;
		target.Rows.Add(row);
	}
}

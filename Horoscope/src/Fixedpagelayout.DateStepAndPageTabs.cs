/*
 * Keeps the chart tabs of this window in step with the birth-data sets held in GlobalState. A date
 * offset typed by the user shifts one set's stored date and time, and the set is recalculated. The
 * shared stores SetDetails, SetCharts and SetObjects are all keyed by set number, and the entry
 * list is rebuilt from them. Each report tab owns a grid whose name ends in the same counter value
 * as the tab's name, and ChartGrid2 always points at the selected tab's grid. Batch updates of
 * FrmShow controls set the static FrmShow.OuterCall flag around their loop and clear it afterward.
 */
using CityDB;
using Microsoft.VisualBasic.CompilerServices;
using System;
using Microsoft.VisualBasic.CompilerServices;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
	public sealed partial class Fixedpagelayout : Window, IComponentConnector
	{
		/// <summary>
		/// Calls CallShow on every FrmShow in ChartGrid whose gPackageType is 14 and leaves all
		/// other children untouched; the loop bound is taken once, so an empty grid gives -1 and
		/// the loop ends at once.
		/// </summary>
		public void RefreshCharts3()
		{
			FrmShow.OuterCall = true;
			checked
			{
				int num = ChartGrid.Children.Count - 1;
				int num2 = 0;
				while (true)
				{
					int num3 = num2;
					int num4 = num;
					if (num3 > num4)
					{
						break;
					}
					// The comparison is on the exact runtime type, so a control derived from
					// FrmShow is not matched.
					if (ChartGrid.Children[num2].GetType() == typeof(FrmShow))
					{
						byte gPackageType = ((FrmShow)(object)ChartGrid.Children[num2]).gPackageType;
						if (gPackageType == 14)
						{
							((FrmShow)(object)ChartGrid.Children[num2]).CallShow();
						}
					}
					num2++;
				}
				FrmShow.OuterCall = false;
			}
		}

		/// <summary>
		/// Forces a fresh layout pass on each size change of the window.
		/// </summary>
		private void HandleSizeChanged(object sender, SizeChangedEventArgs e)
		{
			UpdateLayout();
		}

		/// <summary>
		/// Shifts the set chosen by CurrentTabIndex by the typed amount, rewrites its stored
		/// record, recalculates it and refreshes the lists; IsPending is raised here and not
		/// cleared in this method.
		/// </summary>
		private void ApplyDateOffset()
		{
			IsPending = true;
			// A set must already exist for CurrentTabIndex, and the DateTime constructor throws if
			// the stored parts do not form a valid date.
			SetClass setClass = (SetClass)GlobalState.SetCharts[(object)CurrentTabIndex];
			DateTime value = new DateTime(setClass.DOB.Year, setClass.DOB.Month, setClass.DOB.Day, setClass.TOB.Hour, setClass.TOB.Minute, setClass.TOB.Second);
			// Empty, non-numeric or out-of-range text leaves the date as it is. The ribbon clock
			// reaches here each second, so the message is shown only while the clock is stopped.
			int num;
			if (!int.TryParse(OffsetTextBox.Text, out num))
			{
				if (!isClockRunning)
				{
					MessageBox.Show("Enter only Numerics.");
				}
				return;
			}
			// DateOffsetSign 0 adds and any other value subtracts; units 1 to 6 are years, months,
			// days, hours, minutes and seconds, and any other unit leaves the date as it is while
			// the record is still rewritten and recalculated. For example, 31 Jan 2000 with unit 2
			// and text "1" gives 29 Feb 2000, because AddMonths clamps to the last day of the
			// month; text "-2" with sign 0 and unit 3 moves two days back.
			if (DateOffsetSign == 0)
			{
				if (DateOffsetUnit == 1)
				{
					value = value.AddYears(num);
				}
				else if (DateOffsetUnit == 2)
				{
					value = value.AddMonths(num);
				}
				else if (DateOffsetUnit == 3)
				{
					value = value.AddDays(num);
				}
				else if (DateOffsetUnit == 4)
				{
					value = value.AddHours(num);
				}
				else if (DateOffsetUnit == 5)
				{
					value = value.AddMinutes(num);
				}
				else if (DateOffsetUnit == 6)
				{
					value = value.AddSeconds(num);
				}
			}
			else if (DateOffsetUnit == 1)
			{
				value = value.AddYears(-num);
			}
			else if (DateOffsetUnit == 2)
			{
				value = value.AddMonths(-num);
			}
			else if (DateOffsetUnit == 3)
			{
				value = value.AddDays(-num);
			}
			else if (DateOffsetUnit == 4)
			{
				value = value.AddHours(-num);
			}
			else if (DateOffsetUnit == 5)
			{
				value = value.AddMinutes(-num);
			}
			else if (DateOffsetUnit == 6)
			{
				value = value.AddSeconds(-num);
			}
			// Milliseconds were never read into value, so only whole seconds are written back.
			setClass.DOB.Day = value.Day;
			setClass.DOB.Month = value.Month;
			setClass.DOB.Year = value.Year;
			setClass.TOB.Hour = value.Hour;
			setClass.TOB.Minute = value.Minute;
			setClass.TOB.Second = value.Second;
			// The record is written as comma-separated fields with the group path after a "$";
			// RebuildEntryList reads name, sex, date, time, city and country code back by
			// position, so the field order must not change, and a comma in the name or city is
			// written as a semicolon so that it does not split the field.
			string str = setClass.Name?.Replace(',', ';') + "," + Conversions.ToString(setClass.Sex) + "," + setClass.DOB.DateToStr() + "," + setClass.TOB.TimeToStrFull() + "," + setClass.City?.Replace(',', ';') + "," + setClass.State + "," + setClass.District + "," + setClass.CountryCode + "," + setClass.Latitude.LatLongToStrFull() + "," + setClass.Longitude.LatLongToStrFull() + "," + setClass.Zone.LatLongToStrFull() + "," + setClass.TCorString + "," + setClass.GroupId.ToString() + "," + setClass.GroupName + "$" + setClass.GroupPathArray;
			GlobalState.SetNames.Add((object)Conversions.ToByte(CurrentTabIndex));
			// Each store has this set number removed before it is added again, so none of the Add
			// calls finds an existing entry for the key.
			GlobalState.SetDetails.Remove((object)CurrentTabIndex);
			GlobalState.SetDetails.Add((object)CurrentTabIndex, (object)str);
			GlobalState.SetCharts.Remove((object)CurrentTabIndex);
			GlobalState.SetObjects.Remove((object)CurrentTabIndex);
			// The calculation flags are reset and InitReq is raised before the new Astronomy run,
			// and ActiveSet holds this set only while SetAstroData runs.
			setClass.ReSetAllCalcFlag();
			setClass.InitReq = true;
			setClass.PlanetDegreeCalcFlag = false;
			GlobalFunction.ActiveSet = null;
			GlobalFunction.ActiveSet = setClass;
			Astronomy astronomy = new Astronomy();
			astronomy.SetAstroData();
			GlobalFunction.ActiveSet = null;
			GlobalState.SetCharts.Add((object)CurrentTabIndex, (object)setClass);
			setClass = null;
			// Conversions.ToByte throws OverflowException if CurrentTabIndex is above 255. The
			// object stored in SetObjects is a fresh SetClass filled from GlobalState.CurrentSet,
			// not the same object that SetCharts holds.
			GlobalState.SelectSet(Conversions.ToByte(CurrentTabIndex));
			setClass = null;
			setClass = new SetClass();
			setClass.CopyInputVars(ref GlobalState.CurrentSet);
			GlobalState.SetObjects.Add((object)CurrentTabIndex, (object)setClass);
			// The entry list and value grid are rebuilt from the updated stores before the focused
			// set number and page flags are reset.
			RebuildEntryList();
			RebuildValueGrid();
			CurrentFocusedSetNo = Conversions.ToByte(CurrentTabIndex);
			ResetPageFlags();
			ApplyTimeToolState();
		}

		/// <summary>
		/// Rebuilds SetEntries from the SetDetails records, one label pair per set, labelled with
		/// its 1-based number; SetDetails must hold keys 1 to Count with no gaps, because each
		/// record is looked up by position.
		/// </summary>
		private void RebuildEntryList()
		{
			// The Country instance turns the country code in field 7 into the country name shown
			// in the caption.
			Country country = new Country(15026574);
			GlobalState.SetEntries.Clear();
			checked
			{
				int num = GlobalState.SetDetails.Count - 1;
				for (int num2 = 0; num2 <= num; num2++)
				{
					string text = Convert.ToString(GlobalState.SetDetails[(object)(num2 + 1)]);
					char[] separator = new char[1] { ',' };
					// The fields are read by position: 0 name, 1 sex, 2 date, 3 time, 4 city and 7
					// country code; state, district, coordinates, zone and group are left out of
					// the caption.
					string[] array = text.Split(separator);
					string text2 = "M";
					// A sex field of 1 shows "F" and any other number shows "M";
					// Conversions.ToInteger throws on text that is not a number.
					if (Conversions.ToInteger(array[1]) == 1)
					{
						text2 = "F";
					}
					LabelPair labelPair = new LabelPair();
					labelPair.SetLabel(Conversions.ToString(num2 + 1));
					labelPair.SetCaption(array[0] + "," + text2 + "," + array[2] + "," + array[3] + "," + array[4] + "," + country.GetCountryOnCountryCode(array[7]));
					GlobalState.SetEntries.Add(labelPair);
				}
			}
		}

		/// <summary>
		/// First paints all six unit buttons in the normal colours (15 on 14), then paints only the
		/// button numbered optNo in the selected colours (17 on 16); an optNo outside 1 to 6 leaves
		/// every button in the normal colours.
		/// </summary>
		private void ApplySlotColors(byte optNo)
		{
			acze.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
			SlotButton2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
			SlotButton3.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
			SlotButton4.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
			SlotButton5.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
			SlotButton6.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
			acze.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
			SlotButton2.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
			SlotButton3.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
			SlotButton4.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
			SlotButton5.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
			SlotButton6.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
			if (optNo == 1)
			{
				acze.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor17);
				acze.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor16);
			}
			else if (optNo == 2)
			{
				SlotButton2.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor17);
				SlotButton2.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor16);
			}
			else if (optNo == 3)
			{
				SlotButton3.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor17);
				SlotButton3.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor16);
			}
			else if (optNo == 4)
			{
				SlotButton4.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor17);
				SlotButton4.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor16);
			}
			else if (optNo == 5)
			{
				SlotButton5.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor17);
				SlotButton5.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor16);
			}
			else if (optNo == 6)
			{
				SlotButton6.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor17);
				SlotButton6.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor16);
			}
		}

		/// <summary>
		/// Steps the set number and wraps it back to 1 past the count of SetObjects; with three
		/// sets, 3 becomes 4 and then 1, and with no sets it still shows 1.
		/// </summary>
		private void CycleSetNumber(object sender, RoutedEventArgs e)
		{
			CurrentTabIndex++;
			if (CurrentTabIndex > GlobalState.SetObjects.Count)
			{
				CurrentTabIndex = 1;
			}
			SetNumberButton.Content = CurrentTabIndex.ToString();
		}

		/// <summary>
		/// Each unit selector stores its unit code in DateOffsetUnit and highlights the button with
		/// the same number, so the code and the highlighted button stay paired.
		/// </summary>
		private void SelectYearUnit(object sender, RoutedEventArgs e)
		{
			DateOffsetUnit = 1;
			ApplySlotColors(1);
		}

		private void SelectMonthUnit(object sender, RoutedEventArgs e)
		{
			DateOffsetUnit = 2;
			ApplySlotColors(2);
		}

		private void SelectDayUnit(object sender, RoutedEventArgs e)
		{
			DateOffsetUnit = 3;
			ApplySlotColors(3);
		}

		/// <summary>
		/// Minutes are unit 5 and highlight button five.
		/// </summary>
		private void SelectMinuteUnit(object sender, RoutedEventArgs e)
		{
			DateOffsetUnit = 5;
			ApplySlotColors(5);
		}

		/// <summary>
		/// Both name combos get the typed name, and both design tables lose their rows before the
		/// template grid is loaded; a tab is added first when acoz is empty.
		/// </summary>
		private void ReloadNameLists(object sender, RoutedEventArgs e)
		{
			TemplateComboBox.SelectedItem = NameTextBox.Text;
			StyleCombo.SelectedItem = NameTextBox.Text;
			GlobalState.ChalitDesignTable.Rows.Clear();
			GlobalState.ChartDesignTable.Rows.Clear();
			if (acoz.Count == 0)
			{
				AddTab();
			}
			LoadTemplateGrid();
		}

		/// <summary>
		/// When collapsed, the ribbon height is set to MaxLineLength and then to NaN, which WPF
		/// treats as automatic sizing, and only the options group is shown. When expanded, the
		/// ribbon is fixed at 70 and only the chart group is shown.
		/// </summary>
		private void ToggleRibbonCollapse(object sender, RoutedEventArgs e)
		{
			IsRibbonCollapsed = !IsRibbonCollapsed;
			if (IsRibbonCollapsed)
			{
				MainLayoutGrid.RowDefinitions[0].Height = GridLength.Auto;
				MainRibbon.Height = GlobalState.MaxLineLength;
				MainRibbon.Height = double.NaN;
				ChartRibbonGroup.Visibility = Visibility.Collapsed;
				OptionsRibbonGroup.Visibility = Visibility.Visible;
			}
			else
			{
				MainLayoutGrid.RowDefinitions[0].Height = GridLength.Auto;
				MainRibbon.Height = 70.0;
				ChartRibbonGroup.Visibility = Visibility.Visible;
				OptionsRibbonGroup.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Puts the "+" tab at the front under the name "TabNew". CreateNewTab and LoadSavedTabs
		/// find it by that name and insert before it, so it must exist before they run and it ends
		/// up last: [+] becomes [Tab_1, +], then [Tab_1, Tab_2, +].
		/// </summary>
		private void AddNewTabButton3()
		{
			TabItem tabItem = new TabItem();
			tabItem.MouseUp += OnNewTabClicked;
			tabItem.Name = "TabNew";
			tabItem.Header = "+";
			ReportTabs.Items.Insert(0, tabItem);
		}

		private void OnNewTabClicked(object sender, MouseButtonEventArgs e)
		{
			TabItem tabItem = (TabItem)sender;
			// MouseUp is wired only to the "+" tab here, and the name check keeps any other sender
			// from creating a tab.
			if (tabItem.Name == "TabNew")
			{
				CreateNewTab();
			}
		}

		/// <summary>
		/// TabCounter2 gives each tab a unique suffix shared by "Tab_n" and "Grd_n"; OnTabSelected
		/// splits on '_' to recover it as both the grid name and the ChartOptionTable key, so the
		/// naming pattern must stay in step.
		/// </summary>
		private void CreateNewTab()
		{
			TabCounter2++;
			CurrentTab = new CloseableTabItem();
			CurrentTab.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
			CurrentTab.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			CurrentTab.FontFamily = Fonts.TextFamily25;
			CurrentTab.MouseUp += OnTabSelected;
			CurrentTab.PreviewMouseLeftButtonDown += OnTabMouseDown;
			CurrentTab.MouseLeftButtonUp += ReorderTab2;
			// A "Blank" header tells OnTabSelected not to load a template grid for this tab.
			CurrentTab.Header = "Blank";
			CurrentTab.Name = "Tab_" + Conversions.ToString(TabCounter2);
			Grid grid = new Grid();
			grid.Name = "Grd_" + Conversions.ToString(TabCounter2);
			CurrentTab.Content = grid;
			TabItem tabItem = (TabItem)LogicalTreeHelper.FindLogicalNode(ReportTabs, "TabNew");
			ReportTabs.Items.Insert(ReportTabs.Items.IndexOf(tabItem), CurrentTab);
			ChartGrid2 = null;
			ChartGrid2 = (Grid)LogicalTreeHelper.FindLogicalNode(CurrentTab, grid.Name);
			CurrentTab.IsSelected = true;
			// A new tab starts with option state 0, so selecting it does not re-apply settings
			// until something sets the entry to 1.
			ChartOptionTable.Add((object)TabCounter2, (object)0);
		}

		/// <summary>
		/// On mouse-up over a tab, moves the tab pressed in OnTabMouseDown to the release tab's
		/// index, measured after removal. In [A,B,C,+], dropping C on A gives [C,A,B,+], and
		/// dropping A on C gives [B,A,C,+].
		/// </summary>
		private void ReorderTab2(object sender, MouseButtonEventArgs e)
		{
			TabItem tabItem = (TabItem)sender;
			if (tabItem != DraggedTab)
			{
				int num = ReportTabs.Items.IndexOf(DraggedTab);
				ReportTabs.Items.RemoveAt(num);
				int num2 = ReportTabs.Items.IndexOf(tabItem);
				ReportTabs.Items.Insert(num2, DraggedTab);
			}
		}

		private void OnTabMouseDown(object sender, MouseButtonEventArgs e)
		{
			// The preview event fires on press, before the tab handles the click, so the dragged
			// tab is known by the time mouse-up arrives.
			DraggedTab = (TabItem)sender;
		}

		/// <summary>
		/// Creates one tab per TabData row of package type 17, headed by its TemplateName and
		/// tagged 17, or a single Blank tab when there are no rows; ChartGrid2 is pointed at the
		/// first row's grid.
		/// </summary>
		private void LoadSavedTabs()
		{
			string cmdStr = "select * from TabData where PackageType=17";
			DataTable dataTable = new DataTable();
			dataTable = DBModule.GetDataTable(cmdStr, "LeoMaster", true);
			checked
			{
				if (dataTable.Rows.Count > 0)
				{
					int num = dataTable.Rows.Count - 1;
					for (int i = 0; i <= num; i++)
					{
						TabCounter2++;
						CurrentTab = new CloseableTabItem();
						CurrentTab.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
						CurrentTab.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
						CurrentTab.FontFamily = Fonts.TextFamily25;
						CurrentTab.MouseUp += OnTabSelected;
						CurrentTab.PreviewMouseLeftButtonDown += OnTabMouseDown;
						CurrentTab.MouseLeftButtonUp += ReorderTab2;
						CurrentTab.Header = dataTable.Rows[i]["TemplateName"].ToString();
						CurrentTab.Name = "Tab_" + Conversions.ToString(TabCounter2);
						CurrentTab.Tag = 17;
						Grid grid = new Grid();
						grid.Name = "Grd_" + Conversions.ToString(TabCounter2);
						CurrentTab.Content = grid;
						TabItem tabItem = (TabItem)LogicalTreeHelper.FindLogicalNode(ReportTabs, "TabNew");
						ReportTabs.Items.Insert(ReportTabs.Items.IndexOf(tabItem), CurrentTab);
						if (i == 0)
						{
							ChartGrid2 = null;
							ChartGrid2 = (Grid)LogicalTreeHelper.FindLogicalNode(CurrentTab, grid.Name);
						}
						ChartOptionTable.Add((object)TabCounter2, (object)0);
					}
					// Selecting "Tab_1" relies on TabCounter2 being 0 before the loop, so that the
					// first row got that name. The header must contain a '/', because the part
					// after it fills the template combo and text while acrc is raised.
					CurrentTab = (CloseableTabItem)LogicalTreeHelper.FindLogicalNode(ReportTabs, "Tab_1");
					CurrentTab.IsSelected = true;
					acrc = true;
					yogaControl.DetailsSecondCombo.SelectedItem = CurrentTab.Header.ToString().Split('/')[1];
					yogaControl.ayev.Text = CurrentTab.Header.ToString().Split('/')[1];
					acrc = false;
				}
				else
				{
					CreateNewTab();
				}
			}
		}

		/// <summary>
		/// Makes the clicked tab current and finds its grid from the name suffix; "Tab_3" gives
		/// grid "Grd_3" and ChartOptionTable key 3. The wait cursor is cleared at the end.
		/// </summary>
		private void OnTabSelected(object sender, MouseButtonEventArgs e)
		{
			CloseableTabItem closeableTabItem = (CloseableTabItem)sender;
			CurrentTab = closeableTabItem;
			ChartGrid2 = null;
			ChartGrid2 = (Grid)LogicalTreeHelper.FindLogicalNode(closeableTabItem, "Grd_" + closeableTabItem.Name.Split('_')[1]);
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				// Only a header of the form "A/B" is handled, and only when ayev has text and acrd
				// is clear. A is selected in ayer and FontComboBox, both template lists are
				// refilled, and B is selected, with isUpdating and acrc raised while this runs.
				if (yogaControl.ayev.Text != "" && !acrd && closeableTabItem.Header.ToString().Split('/').Length == 2)
				{
					isUpdating = true;
					acrc = true;
					string text = closeableTabItem.Header.ToString().Split('/')[0];
					yogaControl.ayer.SelectedItem = text;
					FontComboBox.SelectedItem = text;
					// The query lists each template name once for this package, keeping names
					// whose DisplayFlag is at least MinDisplayFlag, in name order.
					string cmdStr = "select distinct templatename from usertemplate where package=" + packageNumber.ToString() + " and DisplayFlag>=" + GlobalState.MinDisplayFlag.ToString() + " order by TemplateName";
					DataTable dataTable = new DataTable();
					dataTable = DBModule.GetDataTable(cmdStr, "LeoMaster", true);
					yogaControl.DetailsSecondCombo.Items.Clear();
					TemplateListCombo.Items.Clear();
					checked
					{
						int num = dataTable.Rows.Count - 1;
						for (int i = 0; i <= num; i++)
						{
							yogaControl.DetailsSecondCombo.Items.Add(dataTable.Rows[i][0]);
							TemplateListCombo.Items.Add(dataTable.Rows[i][0]);
						}
						yogaControl.DetailsSecondCombo.SelectedItem = closeableTabItem.Header.ToString().Split('/')[1];
						yogaControl.ayev.Text = closeableTabItem.Header.ToString().Split('/')[1];
						TemplateListCombo.SelectedItem = closeableTabItem.Header.ToString().Split('/')[1];
						TemplateNameBox.Text = closeableTabItem.Header.ToString().Split('/')[1];
						acrc = false;
						isUpdating = false;
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			// An empty grid is filled from its template only once, when the tab is first selected,
			// and never for a Blank tab.
			if (ChartGrid2.Children.Count <= 0 && CurrentTab.Header.ToString() != "Blank")
			{
				LoadTemplateGrid2();
			}
			// An option state of 1 marks settings waiting for this tab; they are applied to its
			// charts once and the state goes back to 0.
			if (Conversions.ToInteger(ChartOptionTable[(object)Conversions.ToInteger(closeableTabItem.Name.Split('_')[1])]) == 1)
			{
				ApplySettingsToCharts();
				ApplyLanguageToView();
				ChartOptionTable[(object)Conversions.ToInteger(closeableTabItem.Name.Split('_')[1])] = 0;
			}
			Mouse.OverrideCursor = null;
		}

		/// <summary>
		/// Copies the global chart options into each FrmShow in ChartGrid2 with a non-zero
		/// gPackageType and triggers its recalculation; charts with package 0 are skipped.
		/// </summary>
		public void ApplySettingsToCharts()
		{
			FrmShow.OuterCall = true;
			checked
			{
				int num = ChartGrid2.Children.Count - 1;
				for (int i = 0; i <= num; i++)
				{
					if (ChartGrid2.Children[i].GetType() != typeof(FrmShow))
					{
						continue;
					}
					byte gPackageType = ((FrmShow)(object)ChartGrid2.Children[i]).gPackageType;
					if (gPackageType <= 0)
					{
						continue;
					}
					byte setMaleSetNo = ((FrmShow)(object)ChartGrid2.Children[i]).SetMaleSetNo;
					byte setFemaleSetNo = ((FrmShow)(object)ChartGrid2.Children[i]).SetFemaleSetNo;
					// Set numbers above the current count of sets fall back to the sets chosen in
					// RowsButton (the male one) and ColumnsButton (the female one).
					if (Convert.ToByte(setMaleSetNo) > GlobalState.SetCharts.Count)
					{
						// RowsButton and ColumnsButton must hold numbers from 0 to 255, or
						// Convert.ToByte throws.
						setMaleSetNo = Convert.ToByte(RowsButton.Content);
					}
					if (Convert.ToByte(setFemaleSetNo) > GlobalState.SetCharts.Count)
					{
						setFemaleSetNo = Convert.ToByte(ColumnsButton.Content);
					}
					byte optMain = ((FrmShow)(object)ChartGrid2.Children[i]).optMain;
					((FrmShow)(object)ChartGrid2.Children[i]).SetMaleSetNo = setMaleSetNo;
					((FrmShow)(object)ChartGrid2.Children[i]).SetFemaleSetNo = setFemaleSetNo;
					((FrmShow)(object)ChartGrid2.Children[i]).Native1Button.ContextMenu = gridContextMenu;
					((FrmShow)(object)ChartGrid2.Children[i]).CloseButton.ContextMenu = gridContextMenu;
					((FrmShow)(object)ChartGrid2.Children[i]).ChartStyle = GlobalFunction.OptChartStyle;
					((FrmShow)(object)ChartGrid2.Children[i]).ChartType = (byte)(GlobalFunction.OptChartStyle + 1);
					((FrmShow)(object)ChartGrid2.Children[i]).LocalActiveSet.AshtakVargaCalcFlag = false;
					((FrmShow)(object)ChartGrid2.Children[i]).SetOptAshtakVarga = GlobalFunction.OptAshtakVarga;
					((FrmShow)(object)ChartGrid2.Children[i]).SetOptAstPaddhatiType = GlobalFunction.OptAstPaddhatiType;
					((FrmShow)(object)ChartGrid2.Children[i]).SetOptAstPlanetOrder = GlobalFunction.OptAstPlanetOrd;
					((FrmShow)(object)ChartGrid2.Children[i]).SetOptAstRasiOrder = GlobalFunction.OptAstRasiOrd;
					((FrmShow)(object)ChartGrid2.Children[i]).SetOptAstHouseAsPer = GlobalFunction.OptAstHouse;
					((FrmShow)(object)ChartGrid2.Children[i]).LocalActiveSet.OptMatchingStyle = GlobalFunction.OptMatchingStyle;
					((FrmShow)(object)ChartGrid2.Children[i]).LocalActiveSet.OptVarshphalMethod = GlobalFunction.OptVarshphalMethod;
					((FrmShow)(object)ChartGrid2.Children[i])._groupName = yogaControl.ayey.SelectedItem.ToString();
					((FrmShow)(object)ChartGrid2.Children[i])._subGroupName = yogaControl.SignSecondCombo.SelectedItem.ToString();
					// For package 2 with optMain above 3, the chart is refreshed from the male and
					// female set numbers just written, and its active set number is left
					// unchanged.
					if (gPackageType == 2 && optMain > 3)
					{
						((FrmShow)(object)ChartGrid2.Children[i]).CallAfterMatchingSetChanged();
						continue;
					}
					byte setCurrentActiveSetNo = ((FrmShow)(object)ChartGrid2.Children[i]).SetCurrentActiveSetNo;
					// The active set number falls back to the RowsButton set in the same way as
					// the male set above.
					if (Convert.ToByte(setCurrentActiveSetNo) > GlobalState.SetCharts.Count)
					{
						setCurrentActiveSetNo = Convert.ToByte(RowsButton.Content);
					}
					((FrmShow)(object)ChartGrid2.Children[i]).SetCurrentActiveSetNo = setCurrentActiveSetNo;
					((FrmShow)(object)ChartGrid2.Children[i]).CallAfterSetChange();
				}
				FrmShow.OuterCall = false;
			}
		}

		/// <summary>
		/// Applies the display language and theme colours to the charts and splitters in ChartGrid2
		/// only, then recolours every tab, the "+" tab included, and the tab control itself. Charts
		/// in other tabs get these settings only when their tab is selected while its
		/// ChartOptionTable entry is 1.
		/// </summary>
		private void ApplyLanguageToView()
		{
			checked
			{
				int num = ChartGrid2.Children.Count - 1;
				for (int i = 0; i <= num; i++)
				{
					if (ChartGrid2.Children[i].GetType() == typeof(FrmShow))
					{
						((FrmShow)(object)ChartGrid2.Children[i]).LanguageCode = DisplayLanguageCode;
						((FrmShow)(object)ChartGrid2.Children[i]).SetLanguageChangeFlag = 1;
						((FrmShow)(object)ChartGrid2.Children[i]).SetShowColor();
					}
					if (ChartGrid2.Children[i].GetType() == typeof(GridSplitter))
					{
						((GridSplitter)(object)ChartGrid2.Children[i]).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
					}
				}
				int num2 = ReportTabs.Items.Count - 1;
				for (int j = 0; j <= num2; j++)
				{
					((TabItem)ReportTabs.Items[j]).Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
					((TabItem)ReportTabs.Items[j]).Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
				}
				ReportTabs.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
				ReportTabs.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
			}
		}
	}
}

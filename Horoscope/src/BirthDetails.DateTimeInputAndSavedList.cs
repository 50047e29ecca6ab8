/*
 * Handles entry of a birth date and time through separate day, month, year, hour, minute and
 * second text boxes, backed by a date picker, an AM/PM button, era and calendar switches, and a
 * list of saved records. The shared flag IsLoadingDetails is raised whenever a handler rewrites
 * the boxes itself, so the TextChanged handlers neither move focus nor normalise again while it is
 * set. Typing a full field moves focus onward, and each LostFocus handler clamps and pads its box;
 * month and year then recheck the day. Arrow keys step the time through a DateTime, so carries
 * reach the date boxes. btnList_Click sets a one-day range that FillSavedDataList then applies to
 * the saved records.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
	public sealed partial class BirthDetails : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
	{
		/// <summary>
		/// Four typed year digits trigger normalisation at once, without waiting for focus to
		/// leave. Normalising also rechecks the day, so Feb 29 falls back to 28 as soon as a
		/// non-leap year is completed.
		/// </summary>
		private void txtYYYY_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			if (!this.IsLoadingDetails)
			{
				if (this.YearBox.Text.Length == 4)
				{
					this.txtYYYY_LostFocus(null, null);
				}
			}
		}

		/// <summary>
		/// Only a day above the month's length is lowered; for example, 31 with month 04 and year
		/// 2023 becomes 30. The day is fixed before CheckTimeCorrection and
		/// SetActiveVarsFromControls run, so both read a valid date.
		/// </summary>
		private void DateValidation()
		{
			int num = int.Parse(this.dayTextBox.Text);
			int num1 = int.Parse(this.monthTextBox.Text);
			int num2 = int.Parse(this.YearBox.Text);
			int num3 = DateTime.DaysInMonth(num2, num1);
			if (num > num3)
			{
				this.dayTextBox.Text = num3.ToString("00");
			}
			this.CheckTimeCorrection();
			this.SetActiveVarsFromControls();
		}

		private void txtTime_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			// The flag stays raised for the whole handler, so the box rewrites below do not fire
			// the auto-advance in the TextChanged handlers.
			e.Handled = ArrayHelpers.IsBlockedTimeKey(e);
			this.IsLoadingDetails = true;
			// All four arrow keys rebuild the full date and time, even though Left and Right only
			// move focus. Empty time boxes count as 00 so that the DateTime can be built.
			if (e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Down)
			{
				string name = ((System.Windows.Controls.TextBox)sender).Name;
				if (string.IsNullOrEmpty(this.hourTextBox.Text))
				{
					this.hourTextBox.Text = "00";
					this.meridiemIndex = 0;
				}
				if (string.IsNullOrEmpty(this.minuteTextBox.Text))
				{
					this.minuteTextBox.Text = "00";
				}
				if (string.IsNullOrEmpty(this.secondTextBox.Text))
				{
					this.secondTextBox.Text = "00";
				}
				int num = int.Parse(this.dayTextBox.Text);
				int num1 = int.Parse(this.monthTextBox.Text);
				int num2 = int.Parse(this.YearBox.Text);
				int num3 = int.Parse(this.hourTextBox.Text);
				int num4 = int.Parse(this.minuteTextBox.Text);
				int num5 = int.Parse(this.secondTextBox.Text);
				DateTime dateTime = new DateTime(num2, num1, num, num3, num4, num5);
				// The sender's Name picks the field. Up and Down go through DateTime arithmetic,
				// so carries cross every unit: one second up from 31 Dec 2020 23:59:59 gives 01
				// Jan 2021 00:00:00, and all six boxes are rewritten.
				switch (e.Key)
				{
					case Key.Left:
					{
						string str = name;
						if (str != null)
						{
							if (str == "txtmm")
							{
								this.hourTextBox.Focus();
								break;
							}
							else if (str == "txtSS")
							{
								this.minuteTextBox.Focus();
								break;
							}
						}
						break;
					}
					case Key.Right:
					{
						string s = name;
						if (s != null)
						{
							if (s == "txtHH")
							{
								this.minuteTextBox.Focus();
								break;
							}
							else if (s == "txtmm")
							{
								this.secondTextBox.Focus();
								break;
							}
						}
						break;
					}
					case Key.Up:
					{
						string str1 = name;
						if (str1 != null)
						{
							if (str1 == "txtHH")
							{
								dateTime = dateTime.AddHours(1);
								break;
							}
							else if (str1 == "txtmm")
							{
								dateTime = dateTime.AddMinutes(1);
								break;
							}
							else if (str1 == "txtSS")
							{
								dateTime = dateTime.AddSeconds(1);
								break;
							}
						}
						break;
					}
					case Key.Down:
					{
						string str2 = name;
						if (str2 != null)
						{
							if (str2 == "txtHH")
							{
								dateTime = dateTime.AddHours(-1);
								break;
							}
							else if (str2 == "txtmm")
							{
								dateTime = dateTime.AddMinutes(-1);
								break;
							}
							else if (str2 == "txtSS")
							{
								dateTime = dateTime.AddSeconds(-1);
								break;
							}
						}
						break;
					}
				}
				this.dayTextBox.Text = dateTime.Day.ToString("00");
				this.monthTextBox.Text = dateTime.Month.ToString("00");
				this.YearBox.Text = dateTime.Year.ToString("0000");
				this.hourTextBox.Text = dateTime.Hour.ToString("00");
				// Hours 12 to 23 give index 1, and hours 0 to 11 give index 0.
				this.meridiemIndex = (dateTime.Hour > 11 ? 1 : 0);
				this.minuteTextBox.Text = dateTime.Minute.ToString("00");
				this.secondTextBox.Text = dateTime.Second.ToString("00");
			}
			// The label array is read at index + 1, so index 0 shows element 1 and index 1 shows
			// element 2. This runs for every key, not only the arrows.
			this.BirthMeridiemButton.Content = this.meridiemLabels[this.meridiemIndex + 1];
			this.IsLoadingDetails = false;
		}

		private void txtHH_LostFocus(object sender, System.Windows.RoutedEventArgs e)
		{
			int num = 0;
			this.IsLoadingDetails = true;
			if (int.TryParse(this.hourTextBox.Text, out num))
			{
				if (num < 0)
				{
					this.hourTextBox.Text = "00";
					this.meridiemIndex = 0;
				}
				// An hour above 23 is not clamped but rolls forward from 23:00 on the entered
				// date. For example, 30 on 10 Jan adds 7 hours and gives 06 on 11 Jan, so the date
				// boxes can change too.
				if (num > 23)
				{
					int num1 = int.Parse(this.minuteTextBox.Text);
					int num2 = int.Parse(this.secondTextBox.Text);
					int num3 = int.Parse(this.dayTextBox.Text);
					int num4 = int.Parse(this.monthTextBox.Text);
					int num5 = int.Parse(this.YearBox.Text);
					int num6 = num - 23;
					DateTime dateTime = new DateTime(num5, num4, num3, 23, num1, num2);
					dateTime = dateTime.AddHours((double)num6);
					this.dayTextBox.Text = dateTime.Day.ToString("00");
					this.monthTextBox.Text = dateTime.Month.ToString("00");
					this.YearBox.Text = dateTime.Year.ToString("0000");
					this.hourTextBox.Text = dateTime.Hour.ToString("00");
					this.meridiemIndex = (dateTime.Hour > 11 ? 1 : 0);
					this.minuteTextBox.Text = dateTime.Minute.ToString("00");
					this.secondTextBox.Text = dateTime.Second.ToString("00");
				}
				// The box is read again because the branches above may have replaced it. This also
				// pads single digits, so "7" becomes "07".
				num = int.Parse(this.hourTextBox.Text);
				this.hourTextBox.Text = num.ToString("00");
				this.meridiemIndex = (num > 11 ? 1 : 0);
			}
			else
			{
				this.hourTextBox.Text = "00";
				this.meridiemIndex = 0;
			}
			this.BirthMeridiemButton.Content = this.meridiemLabels[this.meridiemIndex + 1];
			this.IsLoadingDetails = false;
		}

		/// <summary>
		/// Two hour digits move focus to the minutes. The move fires the hour LostFocus, which
		/// normalises the value.
		/// </summary>
		private void txtHH_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			if (!this.IsLoadingDetails && this.hourTextBox.Text.Length == 2)
			{
				this.minuteTextBox.Focus();
			}
		}

		private void txtmm_LostFocus(object sender, System.Windows.RoutedEventArgs e)
		{
			int num = 0;
			this.IsLoadingDetails = true;
			// Minutes are clamped rather than carried, unlike hours: "75" becomes "59", "-3"
			// becomes "00", "7" becomes "07", and text that is not a number becomes "00".
			if (int.TryParse(this.minuteTextBox.Text, out num))
			{
				if (num < 0)
				{
					this.minuteTextBox.Text = "00";
				}
				if (num > 59)
				{
					this.minuteTextBox.Text = "59";
				}
				num = int.Parse(this.minuteTextBox.Text);
				this.minuteTextBox.Text = num.ToString("00");
			}
			else
			{
				this.minuteTextBox.Text = "00";
			}
			this.IsLoadingDetails = false;
		}

		private void txtmm_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			if (!this.IsLoadingDetails && this.minuteTextBox.Text.Length == 2)
			{
				this.secondTextBox.Focus();
			}
		}

		private void txtSS_LostFocus(object sender, System.Windows.RoutedEventArgs e)
		{
			int num = 0;
			this.IsLoadingDetails = true;
			// Seconds follow the same clamp as minutes: out-of-range values stop at 00 or 59 and
			// never carry into the minutes.
			if (int.TryParse(this.secondTextBox.Text, out num))
			{
				if (num < 0)
				{
					this.secondTextBox.Text = "00";
				}
				if (num > 59)
				{
					this.secondTextBox.Text = "59";
				}
				num = int.Parse(this.secondTextBox.Text);
				this.secondTextBox.Text = num.ToString("00");
			}
			else
			{
				this.secondTextBox.Text = "00";
			}
			this.IsLoadingDetails = false;
		}

		private void txtSS_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			// Seconds are the last field with no next box to focus, so two digits normalise the
			// box directly instead.
			if (!this.IsLoadingDetails && this.secondTextBox.Text.Length == 2)
			{
				this.txtSS_LostFocus(null, null);
			}
		}

		/// <summary>
		/// Pads to two or four digits: 7 gives "07" with twoDigits set and "0007" without it.
		/// </summary>
		private string NumberToString(int value, bool twoDigits)
		{
			string str;
			if (twoDigits)
			{
				str = value.ToString("00");
			}
			else
			{
				str = value.ToString("0000");
			}
			return str;
		}

		private void btnTAPM_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// Toggles the half of the day. Hours 0 to 11 gain 12 (9 becomes 21), and other hours
			// go through FloorRemainder(hour + 12, 12). The new hour is then read back to set the
			// meridiem index and the label.
			int num = int.Parse(this.hourTextBox.Text);
			this.IsLoadingDetails = true;
			this.hourTextBox.Text = (ArrayHelpers.IsBetween<int, int, int>(num, 0, 11) ? this.NumberToString(num + 12, true) : this.NumberToString((int)CalculationHelpers.FloorRemainder((double)(num + 12), (double)12), true));
			num = int.Parse(this.hourTextBox.Text);
			this.meridiemIndex = (num > 11 ? 1 : 0);
			this.BirthMeridiemButton.Content = this.meridiemLabels[this.meridiemIndex + 1];
			this.IsLoadingDetails = false;
		}

		private void dtp_SelectedDateChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			// The flag check stops this handler from rewriting the boxes when dtp_CalendarOpened
			// sets SelectedDate itself. An empty selection leaves the boxes unchanged.
			if ((this.IsLoadingDetails ? false : this.BirthDatePicker.SelectedDate.HasValue))
			{
				DateTime value = this.BirthDatePicker.SelectedDate.Value;
				this.IsLoadingDetails = true;
				this.dayTextBox.Text = this.NumberToString(value.Day, true);
				this.monthTextBox.Text = this.NumberToString(value.Month, true);
				this.YearBox.Text = this.NumberToString(value.Year, false);
				this.IsLoadingDetails = false;
			}
		}

		private void dtp_CalendarOpened(object sender, System.Windows.RoutedEventArgs e)
		{
			int num = int.Parse(this.dayTextBox.Text);
			int num1 = int.Parse(this.monthTextBox.Text);
			int num2 = int.Parse(this.YearBox.Text);
			// The picker opens on the date typed in the boxes. Its display date is set two days
			// later, while the selection itself is the typed date.
			DateTime dateTime = new DateTime(num2, num1, num);
			this.BirthDatePicker.DisplayDate = dateTime.AddDays(2);
			this.IsLoadingDetails = true;
			this.BirthDatePicker.SelectedDate = new DateTime?(dateTime);
			this.IsLoadingDetails = false;
		}

		private void btCountry_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.Setdefault();
		}

		private void btnADBC_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// The year text is stored in countryText before the calendar view replaces the date
			// panels.
			this.countryText = this.YearBox.Text;
			this.aags.Visibility = System.Windows.Visibility.Visible;
			this.ChartPanel.Visibility = System.Windows.Visibility.Collapsed;
			this.AlternateViewbox.Visibility = System.Windows.Visibility.Collapsed;
			this.CalendarPanel.Visibility = System.Windows.Visibility.Collapsed;
			this.DatePanel.Visibility = System.Windows.Visibility.Collapsed;
			this.LoadCalendar();
		}

		private void btnADBCCalander_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// Toggling the era maps the year by 1 - year, so year 1 becomes 0 and 5 becomes -4,
			// and the same mapping reverses the change. Both steps are reset before ValuesUpDown
			// recomputes.
			this.isBce = !this.isBce;
			BirthDetails.adjustStep = 0;
			this.currentDate.Year = 1 - this.currentDate.Year;
			this.calendarStep = 1;
			this.ValuesUpDown();
		}

		private void btnTreeview_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// The global active set is cleared and then set to this control's set before the
			// finder is built and reads it. Each click adds a new finder to row 1 of contentGrid.
			DallaRa.GlobalFunction.ActiveSet = null;
			DallaRa.GlobalFunction.ActiveSet = this.ActiveSet;
			BirthDayFinder level = new BirthDayFinder();
			level.ApplyLanguage(this.displayMode);
			level.LoadForm();
			System.Windows.Controls.Grid.SetRow(level, 1);
			this.contentGrid.Children.Add(level);
		}

		private void btCityfinder_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			PlaceFinder placeFinder = new PlaceFinder();
			// The finder opens if either local city database file exists or an internet connection
			// is found; otherwise a message is shown and nothing is added to the grid.
			if (!(File.Exists(string.Concat(DallaRa.GlobalFunction.SetDBPath, "\\LeoCity1.db")) ? true : File.Exists(string.Concat(DallaRa.GlobalFunction.SetDBPath, "\\LeoCity2.db"))) && !CalculationHelpers.IsInternetConnected())
			{
				System.Windows.MessageBox.Show("Please Copy the CityDataBase from your CD to LeoStar\\DataBase\\, OR Connect the Internet");
				return;
			}
			this.AlternateViewbox.Visibility = System.Windows.Visibility.Collapsed;
			placeFinder.SetLanguageCode = this.displayMode;
			placeFinder.FromWhereCalledFlag = 1;
			System.Windows.Controls.Grid.SetRow(placeFinder, 1);
			this.contentGrid.Children.Add(placeFinder);
		}

		private void txtName_GotFocus(object sender, System.Windows.RoutedEventArgs e)
		{
			GlobalState.RefreshDisplayTab();
		}

		private void txtName_LostFocus(object sender, System.Windows.RoutedEventArgs e)
		{
			GlobalState.ResetDisplayTab();
		}

		private void btnstretch_Click(object sender, System.Windows.RoutedEventArgs e)
		{
		}

		private void btnUniform_Click(object sender, System.Windows.RoutedEventArgs e)
		{
		}

		/// <summary>
		/// After the image is cleared, the image shown is the bitmap decoded from the bytes held in
		/// GlobalState.DefaultPhoto.
		/// </summary>
		private void btnDelete_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// Only a Yes answer clears the image. After the editor is cleared and repainted, the
			// displayed image is replaced from the stored default photo bytes.
			if (System.Windows.MessageBox.Show("Do you want to Delete this Image?", "Confirm", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Exclamation) == System.Windows.MessageBoxResult.Yes)
			{
				this.imageEditor.ClearImage();
				this.PaintImage();
				using (MemoryStream memoryStream = new MemoryStream(GlobalState.DefaultPhoto))
				{
					System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(memoryStream);
					this.birthImage.Source = ArrayHelpers.BitmapToImageSource(bitmap);
				}
			}
		}

		private void ctxtYear_LostFocus(object sender, System.Windows.RoutedEventArgs e)
		{
			// An empty box is restored to defaultYearText with no recalculation. A value outside
			// -9999 to 9999 is also restored to the default, but the calendar is then recomputed.
			if (this.YearTextBox.Text == "")
			{
				this.YearTextBox.Text = this.defaultYearText;
				return;
			}
			if (this.YearTextBox.Text != "")
			{
				if (Convert.ToInt32(this.YearTextBox.Text) > 9999 || Convert.ToInt32(this.YearTextBox.Text) < -9999)
				{
					this.YearTextBox.Text = this.defaultYearText;
				}
				this.currentDate.Year = int.Parse(this.YearTextBox.Text);
				// In BCE mode the typed year is converted with 1 - year; for example, 100 becomes
				// -99. This happens before the Gregorian date is converted to the Indian calendar
				// and the Gregorian display is refreshed.
				if (this.isBce)
				{
					this.currentDate.Year = 1 - this.currentDate.Year;
				}
				this.GregorianToIndian();
				this.CalendarSetGregorian();
			}
		}

		public void fillbirthdata()
		{
			// The context menu is rebuilt from scratch each time. Entry j is paired with
			// SetObjects[j + 1], so the object list is read one position ahead. With no entries no
			// menu is built, and PathTextBox keeps its previous ContextMenu.
			for (int i = 0; i < GlobalState.SetEntries.Count; i++)
			{
				this.pathContextMenu = new ContextMenu();
				for (int j = 0; j < GlobalState.SetEntries.Count; j++)
				{
					System.Windows.Controls.MenuItem menuItem = new System.Windows.Controls.MenuItem()
					{
						Header = string.Concat(new string[] { GlobalState.SetEntries[j].GetLabel(), " - ", ((DallaRa.SetClass)GlobalState.SetObjects[j + 1]).GroupName, "- ", ((DallaRa.SetClass)GlobalState.SetObjects[j + 1]).Name }),
						Name = string.Concat("lbl", i.ToString()),
						Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03),
						Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor02),
						FontFamily = this.theme.TextFamily25,
						FontSize = 15,
						Tag = GlobalState.SetEntries[j].GetLabel()
					};
					// Each item's Tag holds the entry label for the click handler to read; the
					// header shows the label, group name and name.
					menuItem.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.birthItemnew_PreviewMouseLeftButtonDown);
					this.pathContextMenu.Items.Add(menuItem);
					this.PathTextBox.ContextMenu = this.pathContextMenu;
				}
			}
		}

		private void textCategory_PreviewMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// A right button press rebuilds the menu just before it opens, so the menu reflects
			// the current entries.
			this.fillbirthdata();
		}

		private void btnList_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.RightPanel.Visibility = System.Windows.Visibility.Visible;
			this.AlternateViewbox.Visibility = System.Windows.Visibility.Collapsed;
			// The filter covers today only: the range starts at midnight and ends at the next
			// midnight, which is excluded.
			this.birthDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
			this.filterEndDate = this.birthDateTime.AddDays(1);
			// isCellSelected is true only while the picker's date is assigned, so any handler
			// checking it during that assignment sees true.
			this.isCellSelected = true;
			this.datePicker.SelectedDate = new DateTime?(this.birthDateTime);
			this.isCellSelected = false;
			// Mode 0 highlights the first tab through ColorChangeOnSelection before the list is
			// filled.
			this.filterMode = 0;
			this.ColorChangeOnSelection();
			this.FillSavedDataList();
		}

		private void ColorChangeOnSelection()
		{
			// Any non-zero mode highlights historyClearButton with colours 17 and 16 and gives the
			// first tab 15 and 14; mode 0 reverses the pairs.
			if (this.filterMode != 0)
			{
				this.historyClearButton.Foreground = new SolidColorBrush(this.theme.ThemeColor17);
				this.historyClearButton.Background = new SolidColorBrush(this.theme.ThemeColor16);
				this.firstTabButton.Foreground = new SolidColorBrush(this.theme.ThemeColor15);
				this.firstTabButton.Background = new SolidColorBrush(this.theme.ThemeColor14);
			}
			else
			{
				this.firstTabButton.Foreground = new SolidColorBrush(this.theme.ThemeColor17);
				this.firstTabButton.Background = new SolidColorBrush(this.theme.ThemeColor16);
				this.historyClearButton.Foreground = new SolidColorBrush(this.theme.ThemeColor15);
				this.historyClearButton.Background = new SolidColorBrush(this.theme.ThemeColor14);
			}
		}

		/// <summary>
		/// Lists saved records whose EntryDate falls in the range from birthDateTime up to, but not
		/// including, filterEndDate.
		/// </summary>
		private void FillSavedDataList()
		{
			string str;
			string str1 = "LeoSaveData";
			str = "LeoData";
			// Every record is read from the LeoData table of the LeoSaveData database, and the
			// date filter is applied in memory.
			DataTable dataTable = DallaRa.DBModule.GetDataTable(string.Concat("Select * from [", str, "]"), str1, false);
			this.savedDataTable = new DataTable();
			this.savedDataTable.Columns.AddRange(new DataColumn[] { new DataColumn("SNo", typeof(int)), new DataColumn("Name", typeof(string)), new DataColumn("BirthDetail", typeof(string)), new DataColumn("DOB", typeof(string)), new DataColumn("TOB", typeof(string)), new DataColumn("Place", typeof(string)), new DataColumn("LatLong", typeof(string)), new DataColumn("DirPath", typeof(string)), new DataColumn("DirName", typeof(string)), new DataColumn("EntryDt", typeof(string)) });
			string dobText = "";
			// SNo counts only the records that pass the filter, starting at 1.
			int num1 = 1;
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				// The date part of EntryDate is read as year/month/day; for example, "2021/03/05
				// 10:22:01" gives 5 March 2021.
				string[] strArrays = dataTable.Rows[i]["EntryDate"].ToString().Split(new char[] { ' ' });
				string[] strArrays1 = strArrays;
				this.recordDate = new DateTime(Convert.ToInt32(strArrays1[0].Split(new char[] { '/' })[0]), Convert.ToInt32(strArrays1[0].Split(new char[] { '/' })[1]), Convert.ToInt32(strArrays1[0].Split(new char[] { '/' })[2]));
				if (this.recordDate.CompareTo(this.birthDateTime) >= 0 && this.recordDate.CompareTo(this.filterEndDate) < 0)
				{
					// BirthDetail is split on commas. Field 1 holds the date, field 2 the time,
					// fields 3 to 6 the place and fields 7 to 10 the coordinates. A dotted date is
					// read as day.month.year and padded, so "05.03.1990" becomes "1990-03-05".
					if (dataTable.Rows[i]["BirthDetail"].ToString().Split(new char[] { ',' })[1].Contains<char>('.'))
					{
						dobText = string.Format("{0:D4}-{1:D2}-{2:D2}", Convert.ToInt32(dataTable.Rows[i]["BirthDetail"].ToString().Split(new char[] { ',' })[1].Split(new char[] { '.' })[2]), Convert.ToInt32(dataTable.Rows[i]["BirthDetail"].ToString().Split(new char[] { ',' })[1].Split(new char[] { '.' })[1]), Convert.ToInt32(dataTable.Rows[i]["BirthDetail"].ToString().Split(new char[] { ',' })[1].Split(new char[] { '.' })[0]));
					}
					else
					{
						// A slash date has its parts reversed without padding, so "5/3/1990"
						// becomes "1990/3/5".
						string[] strArrays2 = new string[] { dataTable.Rows[i]["BirthDetail"].ToString().Split(new char[] { ',' })[1].Split(new char[] { '/' })[2], null, null, null, null };
						strArrays2[1] = "/";
						strArrays2[2] = dataTable.Rows[i]["BirthDetail"].ToString().Split(new char[] { ',' })[1].Split(new char[] { '/' })[1];
						strArrays2[3] = "/";
						strArrays2[4] = dataTable.Rows[i]["BirthDetail"].ToString().Split(new char[] { ',' })[1].Split(new char[] { '/' })[0];
						dobText = string.Concat(strArrays2);
					}
					DataRow dataRow = this.savedDataTable.NewRow();
					dataRow["SNo"] = num1++;
					dataRow["Name"] = dataTable.Rows[i]["Name"];
					dataRow["BirthDetail"] = dataTable.Rows[i]["BirthDetail"];
					dataRow["DOB"] = dobText;
					dataRow["TOB"] = dataTable.Rows[i]["BirthDetail"].ToString().Split(new char[] { ',' })[2];
					DataRow dataRow1 = dataRow;
					string str2 = "Place";
					string[] strArrays3 = new string[] { dataTable.Rows[i]["BirthDetail"].ToString().Split(new char[] { ',' })[3], ",", dataTable.Rows[i]["BirthDetail"].ToString().Split(new char[] { ',' })[4], ",", dataTable.Rows[i]["BirthDetail"].ToString().Split(new char[] { ',' })[5], ",", dataTable.Rows[i]["BirthDetail"].ToString().Split(new char[] { ',' })[6] };
					dataRow1[str2] = string.Concat(strArrays3);
					DataRow dataRow2 = dataRow;
					string str3 = "LatLong";
					string[] strArrays4 = new string[] { dataTable.Rows[i]["BirthDetail"].ToString().Split(new char[] { ',' })[7], ",", dataTable.Rows[i]["BirthDetail"].ToString().Split(new char[] { ',' })[8], ",", dataTable.Rows[i]["BirthDetail"].ToString().Split(new char[] { ',' })[9], ",", dataTable.Rows[i]["BirthDetail"].ToString().Split(new char[] { ',' })[10] };
					dataRow2[str3] = string.Concat(strArrays4);
					dataRow["EntryDt"] = dataTable.Rows[i]["EntryDate"];
					dataRow["DirPath"] = dataTable.Rows[i]["DirPath"];
					// The DirName column is filled from the DirArray field.
					dataRow["DirName"] = dataTable.Rows[i]["DirArray"];
					this.savedDataTable.Rows.Add(dataRow);
				}
			}
			DataView dataView = new DataView(this.savedDataTable);
			DataTable dataTable1 = new DataTable();
			// The shown grid omits BirthDetail and DirPath and orders the columns as listed.
			// ItemsSource is cleared first, so the grid binds to the new view.
			dataTable1 = dataView.ToTable(false, new string[] { "SNo", "Name", "DOB", "TOB", "Place", "DirName", "LatLong", "EntryDt" });
			this.aake.ItemsSource = null;
			this.aake.ItemsSource = dataTable1.DefaultView;
		}

		private void GridSavedDatalist_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
		}

		private void btnlistClose_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// Reverses btnList_Click, hiding the list and showing the alternate view again.
			this.RightPanel.Visibility = System.Windows.Visibility.Collapsed;
			this.AlternateViewbox.Visibility = System.Windows.Visibility.Visible;
		}

		private void btnlistSelect_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.OnClickOK();
		}
		/// <summary>
		/// Two typed digits of the day move focus to the month box, as the hour box does for the
		/// minutes.
		/// </summary>
		private void txtDD_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			if (!this.IsLoadingDetails && this.dayTextBox.Text.Length == 2)
			{
				this.monthTextBox.Focus();
			}
		}

		/// <summary>
		/// Two typed digits of the month move focus to the year box.
		/// </summary>
		private void txtMM_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			if (!this.IsLoadingDetails && this.monthTextBox.Text.Length == 2)
			{
				this.YearBox.Focus();
			}
		}

		/// <summary>
		/// The day is clamped to 1 .. the days of the entered month and year, and zero-padded, as
		/// the minute box is clamped to 0 to 59. Text that is not a number gives 01.
		/// </summary>
		private void txtDD_LostFocus(object sender, System.Windows.RoutedEventArgs e)
		{
			this.IsLoadingDetails = true;
			int day;
			// Text that is not a number, or a value below 1, becomes day 1.
			if (!int.TryParse(this.dayTextBox.Text, out day) || day < 1)
			{
				day = 1;
			}
			int month, year;
			// DateTime.DaysInMonth accepts only months 1 to 12 and years 1 to 9999, so the exact
			// month length is used only inside those ranges; otherwise 31 is the cap. For example,
			// 31 in February becomes 28 in 2023 and 29 in 2024.
			if (int.TryParse(this.monthTextBox.Text, out month) && month >= 1 && month <= 12 && int.TryParse(this.YearBox.Text, out year) && year >= 1 && year <= 9999)
			{
				day = Math.Min(day, DateTime.DaysInMonth(year, month));
			}
			else
			{
				day = Math.Min(day, 31);
			}
			this.dayTextBox.Text = day.ToString("00");
			this.IsLoadingDetails = false;
		}

		/// <summary>
		/// The month is clamped to 1 to 12 and zero-padded; the day is then checked again against
		/// the month's length.
		/// </summary>
		private void txtMM_LostFocus(object sender, System.Windows.RoutedEventArgs e)
		{
			this.IsLoadingDetails = true;
			int month;
			if (!int.TryParse(this.monthTextBox.Text, out month) || month < 1)
			{
				month = 1;
			}
			// For example, "13" becomes "12", and "0" or text that is not a number becomes "01".
			this.monthTextBox.Text = Math.Min(month, 12).ToString("00");
			this.IsLoadingDetails = false;
			// The flag is lowered before the day handler runs; that handler raises and lowers it
			// again itself.
			this.txtDD_LostFocus(null, null);
		}

		/// <summary>
		/// The year is kept within 1 to 9999 (a BC year is entered as a positive number and flagged
		/// by the era button) and written with four digits; the day is then checked again, since
		/// February depends on the year. Text that is not a number gives the current year.
		/// </summary>
		private void txtYYYY_LostFocus(object sender, System.Windows.RoutedEventArgs e)
		{
			this.IsLoadingDetails = true;
			int year;
			// For example, "0", "10000" or text that is not a number gives the current year, and
			// "85" is written as "0085".
			if (!int.TryParse(this.YearBox.Text, out year) || year < 1 || year > 9999)
			{
				year = DateTime.Now.Year;
			}
			this.YearBox.Text = year.ToString("0000");
			this.IsLoadingDetails = false;
			this.txtDD_LostFocus(null, null);
		}
	}
}

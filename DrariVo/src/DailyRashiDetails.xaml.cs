/*
 * A WPF user control shows the daily prediction for one zodiac sign on a chosen date: the sign's
 * name and image, the prediction text read from a per-language database, and the date with its
 * weekday name. SetStartValue loads language resources, fonts and colours and fills the name
 * arrays. SetRasiindex then sets the sign and today's date and calls GetData. GetData asks
 * Panchang for a case number and a sign, turns that sign into a house count from the chosen sign,
 * and looks up the prediction text by case and house. The Prev and Next buttons move the date and
 * hand it to the date picker, whose change handler reloads the data.
 */
using System;
using System.Data;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using DallaRa;

namespace DrariVo
{
	public sealed partial class DailyRashiDetails : UserControl, IComponentConnector
	{
		public DailyRashiDetails()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Read once when the control is built; bttim_Click indexes it 0 to 11 to build file names.
		/// </summary>
		string[] signNamesEnglish = SharedState.SignNamesEnglish;

		/// <summary>
		/// Set by btnClose_Click; nothing in this class reads it.
		/// </summary>
		internal bool _IsClosed;
		private ScreenTheme languageFont;

		private ResourceManager resMan;

		private System.Windows.Media.FontFamily languageFontFamily;

		/// <summary>
		/// languageCode, resMan, languageFontFamily and fontSize are passed by ref to
		/// SharedState.SetLanguage in SetStartValue; btShow reads its strings from resMan after
		/// that call.
		/// </summary>
		internal byte languageCode;

		private int fontSize;

		private int selectedRasi;

		private string[] rasiNames;
		private string[] dayNames;
		private string comma;
		private string separator;
		/// <summary>
		/// Set only while dpDate_SelectedDateChanged runs GetData.
		/// </summary>
		private bool loadingData;
		private static DateTime selectedDate;

		private void Control_Loaded(Object sender, System.Windows.RoutedEventArgs e)
		{
			Background = SharedState.ScreenBackground;
		}

		public int GetRasiindex()
		{
			return (selectedRasi);
		}

		public void SetRasiindex(int rasiIndex)
		{
			selectedRasi = rasiIndex;
			// selectedDate is static, so the chosen date is shared by every instance of this control.
			DailyRashiDetails.selectedDate = DateTime.Now;
			GetData();
		}

		void GetData()
		{
			string rrPath, rrRashiImage, rrRasi;
			int i;

			try
			{
				// selectedRasi is 1-based (1 to 12) and rasiNames is 0-based. rasiNames, dayNames, separator and languageFont are
				// filled by SetStartValue, which must run before any load.
				kgRashiNm.Content = rasiNames[selectedRasi - 1];
				// Combined with the file name below into a pack URI for an image in the
				// application's resources. Example: selectedRasi = 5 gives
				// ".../Image/Rashinew/Leo.png".
				rrPath = "pack://application:,,,/Image/Rashinew/";
				rrRashiImage = "";
				switch (selectedRasi)
				{
				case 1:
					rrRasi = rrRashiImage + "Aries.png";
					break;
				case 2:
					rrRasi = rrRashiImage + "Taurus.png";
					break;
				case 3:
					rrRasi = rrRashiImage + "Gemini.png";
					break;
				case 4:
					rrRasi = rrRashiImage + "Cancer.png";
					break;
				case 5:
					rrRasi = rrRashiImage + "Leo.png";
					break;
				case 6:
					rrRasi = rrRashiImage + "Virgo.png";
					break;
				case 7:
					rrRasi = rrRashiImage + "Libra.png";
					break;
				case 8:
					rrRasi = rrRashiImage + "Scorpio.png";
					break;
				case 9:
					rrRasi = rrRashiImage + "Sagittarius.png";
					break;
				case 10:
					rrRasi = rrRashiImage + "Capricorn.png";
					break;
				case 11:
					rrRasi = rrRashiImage + "Aquarius.png";
					break;
				case 12:
					rrRasi = rrRashiImage + "Pisces.png";
					break;
				default:
					rrRasi = rrRashiImage + ".png";
					break;
				}

				kgRashiImage.Source = new BitmapImage(new Uri(rrPath + rrRasi));
				int tempRs = selectedRasi;
				int tvHouseNo = 0;
				// The chart setting uses a fixed latitude, longitude and zone with no time
				// correction, so the result depends only on the date, taken at noon.
				SetClass setClassTemp = new SetClass();
				setClassTemp.Latitude.StrToLatLongType("28:39:00:N");
				setClassTemp.Longitude.StrToLatLongType("77:13:00:E");
				setClassTemp.Zone.StrToLatLongType("82:30:00:E");
				setClassTemp.TCor = 0.0;
				setClassTemp.TCorString = "S";

				// Formatting with the invariant culture makes the text handed to StrToDtType
				// independent of the system culture's date format.
				setClassTemp.DOB.StrToDtType(DailyRashiDetails.selectedDate.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture));
				setClassTemp.TOB.StrToTmType("12:00:00");
				Astronomy setAstroTemp = new Astronomy();
				GlobalFunction.ActiveSet = null;
				// ActiveSet holds the temporary set only around the Panchang call and is cleared
				// again right after it.
				GlobalFunction.ActiveSet = setClassTemp;
				byte chalaNo = 0;

				Panchang panchangTemp;
				panchangTemp = new Panchang();
				// Both outputs are used with + 1 below: caseNo + 1 selects the case row, and
				// chalaNo + 1 is compared with 1-based sign numbers.
				int caseNo = panchangTemp.CallNextRasiNakshatraDailyPrediction(setClassTemp.DOB, out chalaNo);

				GlobalFunction.ActiveSet = null;
				// Counts houses from the chosen sign (counted as house 1) forward to sign chalaNo
				// + 1, wrapping from 12 to 1. Example: selectedRasi = 3 and chalaNo = 4 give tvHouseNo = 3.
				// If no sign matches, the count ends at 12.
				for (i = 0; i < 12; i++)
				{
					tvHouseNo = tvHouseNo + 1;
					if (tempRs == Convert.ToInt32(chalaNo + 1))
					{
						break;
					}
					else
					{
						if (tempRs == 12)
						{
							tempRs = 1;
						}
						else
						{
							tempRs = tempRs + 1;
						}
					}
				}
				GlobalFunction.GetConnectionForTable("dailypredictiontext", SharedState.LanguageName);
				// The query is built from two integers. Example: caseNo = 2 and tvHouseNo = 3 give
				// "... where cases=3 and houseno=3".
				string btQuery = "select [Prediction] from dailypredictiontext where cases=" + (caseNo + 1) + " and houseno=" + tvHouseNo;
				object rePrediction = DBModule.GetExecuteScalar(btQuery, "Leo" + SharedState.LanguageName, true);
				string doPrediction = "";
				//'Encoding information
				DataTable dtEncodeFlag = DBModule.GetDataTable("Select * from dailypredictiontext_Header", "Leo" + SharedState.LanguageName, true);
				if (!(rePrediction == null))
				{
					DataRow[] drDTEncodeFlag = dtEncodeFlag.Select("TableInfo='Encoding'");
					doPrediction = "";
					if (drDTEncodeFlag[0]["Prediction"].ToString() == "Encoded")
					{
						// Each byte becomes one character through Chr, and the resulting string is
						// then passed to DecodeString.
						byte[] btTemp = (byte[])rePrediction;
						for (i = 0; i < btTemp.Length; i++)
						{
							doPrediction = doPrediction + Microsoft.VisualBasic.Strings.Chr(btTemp[i]);
						}
						doPrediction = DBModule.DecodeString(doPrediction);
					}
					else if (drDTEncodeFlag[0]["Prediction"].ToString() == "Encoding+Compression")
					{
						byte[] btTemp = (byte[])rePrediction;
						doPrediction = Compression.DecompressEngString(btTemp);
					}
					else
					{
						// Each byte is turned into a character one by one, with no further
						// decoding.
						byte[] btTemp = (byte[])rePrediction;
						for (i = 0; i < btTemp.Length; i++)
						{
							doPrediction = doPrediction + Microsoft.VisualBasic.Strings.Chr(btTemp[i]);
						}
					}
				}
				else
				{
					// When the query finds no row, the prediction box is cleared.
					doPrediction = String.Empty;
				}
				//'End of Encoding information
				if (GlobalFunction.PredictionFontFamily == 1)
				{
					tbPrediction.FontFamily = languageFont.PredictionFont1;
				}
				else if (GlobalFunction.PredictionFontFamily == 2)
				{
					tbPrediction.FontFamily = languageFont.PredictionFont2;
				}


				tbPrediction.Text = doPrediction;
				//'Date and day of weeek
				int dayno = 0;

				// Sunday leaves dayno at 0, so dayNames must list day names starting from Sunday and
				// hold at least 7 entries.
				if (DailyRashiDetails.selectedDate.DayOfWeek == DayOfWeek.Monday)
				{
					dayno = 1;
				}
				else if (DailyRashiDetails.selectedDate.DayOfWeek == DayOfWeek.Tuesday)
				{
					dayno = 2;
				}
				else if (DailyRashiDetails.selectedDate.DayOfWeek == DayOfWeek.Wednesday)
				{
					dayno = 3;
				}
				else if (DailyRashiDetails.selectedDate.DayOfWeek == DayOfWeek.Thursday)
				{
					dayno = 4;
				}
				else if (DailyRashiDetails.selectedDate.DayOfWeek == DayOfWeek.Friday)
				{
					dayno = 5;
				}
				else if (DailyRashiDetails.selectedDate.DayOfWeek == DayOfWeek.Saturday)
				{
					dayno = 6;
				}
				// Shows the date as dd/MM/yyyy with each "/" replaced by the resource Separator,
				// followed by two spaces and the day name.
				kgDateDay.Content = DailyRashiDetails.selectedDate.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture).Replace("/", separator.ToString()) + "  " + dayNames[dayno];
			}
			catch (Exception ex)
			{
				// Any failure during the load is shown in a message box, and the fields already
				// updated keep their new values.
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Must run before SetRasiindex, because GetData reads rasiNames, dayNames, separator and
		/// languageFont, which are set here.
		/// </summary>
		internal void SetStartValue()
		{
			Background = SharedState.ScreenBackground;
			SharedState.SetLanguage(ref  languageCode, ref  resMan, ref  languageFontFamily, ref  fontSize);
			// Doubling any single quote in the language name keeps it inside the SQL string
			// literal.
			SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + (SharedState.LanguageName ?? "").Replace("'", "''") + "' and schselect>=1");
			SharedState.LoadColours();
			languageFont = SharedState.LoadColours();

			kgMonthName.FontFamily = languageFont.it;
			kgRashiNm.FontFamily = languageFont.LabelFont;
			kgRashiNm.FontSize = languageFont.LabelFontSize;
			kgDateDay.FontFamily = languageFont.LabelFont;
			kgDateDay.FontSize = languageFont.LabelFontSize;

			bttim.FontFamily = languageFont.ButtonFont;
			bttim.FontSize = languageFont.ButtonFontSize;

			btPrev.FontFamily = languageFont.ButtonFont;
			btPrev.FontSize = languageFont.ButtonFontSize;

			btNext.FontFamily = languageFont.ButtonFont;
			btNext.FontSize = languageFont.ButtonFontSize;

			btnClose.FontSize = languageFont.ButtonFontSize;
			setColor();
			btShow();
		}

		/// <summary>
		/// Every list is split on the localized Comma string. DailyPredictionStr must yield at
		/// least 17 parts, since index 16 is read, and AstroRasiNm needs 12 names for bttim_Click.
		/// </summary>
		private void btShow()
		{
			comma = resMan.GetString("Comma");
			separator = resMan.GetString("Separator");
			rasiNames = (resMan.GetString("AstroRasiNm")).Split(new string[] { comma }, StringSplitOptions.None);
			//'Day values
			dayNames = (resMan.GetString("AstroDayNm")).Split(new string[] { comma }, StringSplitOptions.None);
			//'Button;s name
			kgMonthName.Content = resMan.GetString("DailyPredictionStr").Split(new string[] { comma }, StringSplitOptions.None)[3];
			btPrev.Content = resMan.GetString("DailyPredictionStr").Split(new string[] { comma }, StringSplitOptions.None)[4];
			btNext.Content = resMan.GetString("DailyPredictionStr").Split(new string[] { comma }, StringSplitOptions.None)[5];
			bttim.Content = resMan.GetString("DailyPredictionStr").Split(new string[] { comma }, StringSplitOptions.None)[16];
		}

		private void setColor()
		{
			// The colour set for the current ColourScheme is stored in SharedState.Theme, and new
			// brushes are made from it for each label, button and the prediction box.
			SharedState.Theme = SharedState.GetColourSet(SharedState.ColourScheme);
			kgMonthName.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelForeground);
			kgMonthName.Background = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelBackground);
			kgRashiNm.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelForeground);
			kgRashiNm.Background = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelBackground);
			kgDateDay.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelForeground);
			kgDateDay.Background = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelBackground);
			tbPrediction.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.TextForeground);
			tbPrediction.Background = new System.Windows.Media.SolidColorBrush(SharedState.Theme.TextBackground);

			btPrev.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelForeground);
			btPrev.Background = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelBackground);
			btNext.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelForeground);
			btNext.Background = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelBackground);
			bttim.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelForeground);
			bttim.Background = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelBackground);
			btnClose.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelForeground);
			btnClose.Background = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelBackground);
		}

		private void dpDate_CalendarOpened(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// Also fires when Prev or Next assign a new date to the picker, so those buttons reload
		/// the data through this handler.
		/// </summary>
		private void dpDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
		{
			// While loadingData is set, date changes do not start another load.
			if (loadingData)
			{
				return;
			}
			if (dpDate.SelectedDate.HasValue)
			{
				DailyRashiDetails.selectedDate = dpDate.SelectedDate.Value;
				loadingData = true;
				GetData();
				loadingData = false;
			}
		}

		private void bttim_Click(object sender, RoutedEventArgs e)
		{
			int i = 0;
			// Starts as the displayed sign name, so it is used unchanged when no localized name
			// matches.
			string fileName = kgRashiNm.Content.ToString();
			// Maps the localized sign name back to its English name by position, so signNamesEnglish
			// must follow the same order as rasiNames. With no match, the displayed name is used.
			for (i = 0; i < 12; i++)
			{
				if (kgRashiNm.Content.ToString() == rasiNames[i])
				{
					fileName = signNamesEnglish[i];
					break;
				}
			}
			StringBuilder sbPrediction = new StringBuilder();
			StreamWriter swPrediction;
			// A date chosen in the picker takes over from the stored static date.
			if (dpDate.SelectedDate.HasValue)
			{
				DailyRashiDetails.selectedDate = dpDate.SelectedDate.Value;
			}
			// Month and day are not zero-padded, so the name has the form SignName-year-month-day
			// with one- or two-digit parts.
			fileName = fileName + "-" + Convert.ToString(DailyRashiDetails.selectedDate.Year) + "-" + Convert.ToString(DailyRashiDetails.selectedDate.Month) + "-" + Convert.ToString(DailyRashiDetails.selectedDate.Day);
			// Spaces are removed so that a sign name with a space still gives a single word.
			fileName = fileName.Replace(" ", "");
			if (MessageBox.Show("Do you want to create text file ?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
			{
				sbPrediction.Append(tbPrediction.Text);
				// With append set to false, an existing file of the same name is overwritten; the
				// text is written in UTF-16.
				swPrediction = new StreamWriter(SharedState.MainPath + "\\DataBase\\" + fileName + ".txt", false, Encoding.Unicode);
				swPrediction.WriteLine(sbPrediction);
				swPrediction.Close();
				MessageBox.Show(SharedState.MainPath + "\\DataBase\\" + fileName + ".txt file is completed!!!!");
			}
		}

		private void btnClose_Click(object sender, RoutedEventArgs e)
		{
			// Clearing the parent's children removes this control from view; Parent must be a
			// Panel, or the cast throws.
			_IsClosed = true;
			((System.Windows.Controls.Panel)Parent).Children.Clear();
		}

		private void btPrev_Click(object sender, RoutedEventArgs e) // Handles btPrev.Click
		{
			// Moves the shared date back one day; assigning it to the picker raises
			// SelectedDateChanged, which reloads the data.
			DailyRashiDetails.selectedDate = DailyRashiDetails.selectedDate.AddDays(-1);
			dpDate.SelectedDate = DailyRashiDetails.selectedDate;
		}

		private void btNext_Click(object sender, RoutedEventArgs e)
		{
			// Moves the shared date forward one day and reloads through the picker's change
			// handler in the same way.
			DailyRashiDetails.selectedDate = DailyRashiDetails.selectedDate.AddDays(1);
			dpDate.SelectedDate = DailyRashiDetails.selectedDate;
		}
	}
}

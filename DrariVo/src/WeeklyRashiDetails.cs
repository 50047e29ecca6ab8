/*
 * Shows a weekly prediction for one chosen sign, picked by a year, a month and one of four week
 * slots. InitControl must run first: it loads language strings, fonts and colours and fills the
 * year, month and week combo boxes, and only after that can InitSelected set the sign and call
 * UpdateValue. UpdateValue builds a chart set for a fixed place and the chosen week's start day,
 * and asks Panchang for one sign value. It combines that value with one read from a month table,
 * counting both from the chosen sign, and then loads the matching text from the database. Three
 * changing flags stop the selection handlers from recomputing while code moves the combo boxes,
 * and Pre_Click and Next_Click step through the weeks with rollover before making one UpdateValue
 * call.
 */
using System ;
using System.Data ;
using System.IO ;
using System.Linq ;
using System.Resources ;
using System.Text ;
using System.Runtime.CompilerServices ;
using System.Windows ;
using System.Windows.Controls ;
using System.Windows.Media ;
using System.Windows.Media.Imaging ;
using Microsoft.VisualBasic ;
using Microsoft.VisualBasic.CompilerServices ;
using DallaRa ;

namespace DrariVo
{
    public sealed partial class WeeklyRashiDetails : UserControl
    {
        public WeeklyRashiDetails()
        {
            InitializeComponent();
        }

        private string[] rasiFileNames;
        private string[] monthFileNames;
        private string[] weekFileNames;
        string[] weekNames ;
        string[] monthNames ;
        /// <summary>
        /// 1-based sign number, 1 to 12; UpdateValue indexes rasiNames with selectedRasi - 1 and
        /// picks the sign image from it.
        /// </summary>
        private int selectedRasi;
        internal bool isClosed;
        private ScreenTheme fontSettings;
        private ResourceManager resManager;
        private FontFamily fontFamily;
        internal byte languageType;
        private int fontSize;
        /// <summary>
        /// Set while code changes the month, year or week selection, so that the matching
        /// SelectionChanged handler returns without calling UpdateValue; cleared once the change is
        /// done.
        /// </summary>
        private bool monthChanging;
        private bool yearChanging;
        private bool weekChanging;
        private string[] rasiNames;
        private string[] dayNames;
        /// <summary>
        /// Read from resources in LoadData; every list string (signs, days, months, week names,
        /// labels) is split on it, so LoadData must run before LoadMonth.
        /// </summary>
        private string commaSeparator;
        private string separator;
        private bool isLoaded;
        private static DateTime selectedDate;

        public int GetSelectedRasi()
        {
            return selectedRasi;
        }
        
        /// <summary>
        /// Sets the sign and recomputes the text; InitControl must have run first so that rasiNames
        /// and the combo boxes are filled.
        /// </summary>
        public void InitSelected(int value)
        {
            selectedRasi = value;
            selectedDate = DateTime.Now;
            UpdateValue();
        }
        
        /// <summary>
        /// Recomputes the whole display from selectedRasi and the current year, month and week
        /// selections; any exception is shown in a message box and the prediction text keeps its
        /// earlier value.
        /// </summary>
        private void UpdateValue()
        {
            try
            {
                MyRashi.Content = (object)rasiNames[(selectedRasi - 1)];
                string str = "pack://application:,,,/Image/Rashinew/";
                string rasiImage = "";
                // Maps the 1-based sign number to an image file name under the pack URI.
                switch (selectedRasi)
                {
                    case 1:
                        rasiImage = "Aries";
                        break;
                    case 2:
                        rasiImage = "Taurus";
                        break;
                    case 3:
                        rasiImage = "Gemini";
                        break;
                    case 4:
                        rasiImage = "Cancer";
                        break;
                    case 5:
                        rasiImage = "Leo";
                        break;
                    case 6:
                        rasiImage = "Virgo";
                        break;
                    case 7:
                        rasiImage = "Libra";
                        break;
                    case 8:
                        rasiImage = "Scorpio";
                        break;
                    case 9:
                        rasiImage = "Sagittarius";
                        break;
                    case 10:
                        rasiImage = "Capricorn";
                        break;
                    case 11:
                        rasiImage = "Aquarius";
                        break;
                    case 12:
                        rasiImage = "Pisces";
                        break;
                }
                imgRasi.Source = new BitmapImage(new Uri(str + rasiImage + ".png"));
                // The chart set always uses the same place, zone and noon time; only the date
                // follows the selection.
                SetClass newSet = new SetClass();
                newSet.Latitude.StrToLatLongType("28:39:00:N");
                newSet.Longitude.StrToLatLongType("77:13:00:E");
                newSet.Zone.StrToLatLongType("82:30:00:E");
                newSet.TCor = 0.0;
                newSet.TCorString = "S";
                newSet.TOB.StrToTmType("12:00:00");
                
                // Each entry holds two numbers per month, with index 0 for January. Weeks 1 and 2
                // take the number before the colon and weeks 3 and 4 the one after it: for March
                // (index 2), week 3 reads "11:12" and gives 12.
                string[] IntDate = { "9:10", "10:11", "11:12", "12:1", "1:2", "2:3", "3:4", "4:5", "5:6", "6:7", "7:8", "8:9" };
                int SunDate = 0;
                int MoonDate = 0;
                // Week slot index 0 to 3 gives day 1, 8, 16 or 23 of the chosen month; with no
                // slot selected the date fields are not set here and SunDate stays 0.
                if (cmbselect.SelectedIndex == 0)
                {
                    newSet.DOB.Day = 1;
                    newSet.DOB.Year = Convert.ToInt32(cboYear.SelectedItem);
                    newSet.DOB.Month = cboMonth.SelectedIndex + 1;
                    SunDate = Convert.ToInt32(IntDate[newSet.DOB.Month - 1].Split(':')[0]);
                 
                }
                else if (cmbselect.SelectedIndex == 1)
                {
                    newSet.DOB.Day = 8;
                    newSet.DOB.Year = Convert.ToInt32(cboYear.SelectedItem);
                    newSet.DOB.Month = cboMonth.SelectedIndex + 1;
                    SunDate = Convert.ToInt32(IntDate[newSet.DOB.Month - 1].Split(':')[0]);
                 
                }
                else if (cmbselect.SelectedIndex == 2)
                {
                    newSet.DOB.Day = 16;
                    newSet.DOB.Year = Convert.ToInt32(cboYear.SelectedItem);
                    newSet.DOB.Month = cboMonth.SelectedIndex + 1;
                    SunDate = Convert.ToInt32(IntDate[newSet.DOB.Month - 1].Split(':')[1]);
                 
                }
                else if (cmbselect.SelectedIndex == 3)
                {
                    newSet.DOB.Day = 23;
                    newSet.DOB.Year = Convert.ToInt32(cboYear.SelectedItem);
                    newSet.DOB.Month = cboMonth.SelectedIndex + 1;
                    SunDate = Convert.ToInt32(IntDate[newSet.DOB.Month - 1].Split(':')[1]);
                  
                }
                // The new set is placed in the shared GlobalFunction.ActiveSet only around the
                // Panchang call and is cleared again right after it.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = newSet;
                byte go = 0;
                Panchang panchang = new Panchang();
                panchang. CallNextRasiNakshatraDailyPrediction(newSet.DOB, out go);
                // Counts SunDate from the selected sign and brings it into 1 to 12. SunDate 1 with
                // selectedRasi 5 gives 1-1-4 = -4, DumpData(-4, 12) = 8, result 9; SunDate 9 with
                // selectedRasi 3 gives 6, result 7.
                SunDate = (int)DumpData(SunDate - 1-(selectedRasi-1),12) + 1;
                // go is filled by the call above through out and is reduced the same way, counted
                // from the selected sign.
                MoonDate = (int)DumpData(go-(selectedRasi-1), 12) + 1;
                GlobalFunction.ActiveSet = null;
                GlobalFunction.GetConnectionForTable("dailypredictiontext", SharedState.LanguageName);
                // Both values are ints, so the query text is built from numbers only; the scalar
                // call returns the Prediction of the first matching sun/moon pair.
                string strSQL = "select [Prediction] from weeklypredictiontext where sunsign=" + SunDate + " and moonsign=" + MoonDate + "";
                object obj = DBModule.GetExecuteScalar(strSQL, "Leo" + SharedState.LanguageName, true);

                string ret = "";
                // The header table says how the Prediction bytes are stored; its row with
                // TableInfo 'Encoding' selects one of three branches below.
                DataTable Table = DBModule.GetDataTable("Select * from dailypredictiontext_Header", "Leo" + SharedState.LanguageName, true);
                if (obj != null)
                {
                    
                    DataRow[] Rows = Table.Select("TableInfo='Encoding'");
                    ret = "";
                    if (Rows[0]["Prediction"].ToString() == "Encoded")
                    {
                        // Each byte becomes one character through Strings.Chr, and the joined
                        // string is then passed to DBModule.DecodeString.
                        byte[] res = (byte[])obj;
                        for (int i = 0; i <= res.Length - 1; i++)
                        {
                            ret += Strings.Chr(res[i]);
                        }
                        ret = DBModule.DecodeString(ret);
                    }
                    else if (Rows[0]["Prediction"].ToString() == "Encoding+Compression")
                    {
                        // Compressed bytes go straight to the decompressor, without the per-byte
                        // character conversion.
                        Byte[] objCompress = (Byte[])obj;
                        ret =Compression.DecompressEngString(objCompress);
                    }
                    else
                    {
                        // Any other header value means the bytes are shown after only the per-byte
                        // character conversion.
                        byte[] res = (byte[])obj;
                        for (int i = 0; i <= res.Length - 1; i++)
                        {
                            ret += Strings.Chr(res[i]);
                        }
                    }
                }
                else
                {
                    // No matching row leaves the prediction box empty.
                    ret = string.Empty;
                }
                
                // Font choice 1 or 2 picks one of the theme's prediction fonts; any other value
                // keeps the current font.
                if (GlobalFunction.PredictionFontFamily == 1)
                {
                    txt_Pre.FontFamily = fontSettings.PredictionFont1;
                }
                else if (GlobalFunction.PredictionFontFamily == 2)
                {
                    txt_Pre.FontFamily = fontSettings.PredictionFont2;
                }
                txt_Pre.Text = ret;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        
        /// <summary>
        /// Floor-based remainder, so the result lies in [0, intValue) even for negative input,
        /// unlike the % operator: DumpData(-4, 12) = -4 - (-1)*12 = 8, and DumpData(14, 12) = 2.
        /// </summary>
        private double DumpData(double IntData, double intValue)
        {
            return IntData - Math.Floor(IntData / intValue) * intValue;
        }
        
        private void WeeklyRashiDetailsClose(object sender, RoutedEventArgs e)
        {
            // Marks the control closed and empties the parent, which must be a Panel; this removes
            // this control together with any siblings.
            isClosed=true;
            ((Panel)Parent).Children.Clear();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.Background = SharedState.ScreenBackground;
        }
      
        /// <summary>
        /// Must run before InitSelected, and in this order: SetLanguage and SetColor need
        /// fontSettings, and LoadData sets commaSeparator and the name lists that LoadMonth and
        /// UpdateValue split and index.
        /// </summary>
        internal void InitControl()
        {
            this.Background = SharedState.ScreenBackground;
            SharedState.SetLanguage(ref languageType, ref resManager, ref fontFamily, ref fontSize);
            // Single quotes in the language name are doubled before the name goes into the SQL
            // text.
            SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + (SharedState.LanguageName ?? "").Replace("'", "''") + "' and schselect>=1");
            SharedState.LoadColours();
            // The ScreenTheme kept here supplies the fonts used by SetLanguage and by the
            // prediction box in UpdateValue.
            fontSettings = SharedState.LoadColours();
            SetLanguage();
            SetColor();
            LoadData();
            LoadMonth();
        }
        /// <summary>
        /// Fills the years 2010 to 2050 and the month list, and selects the current year and month
        /// while the flags are raised so no handler calls UpdateValue; then it builds the week
        /// list.
        /// </summary>
        private void LoadMonth()
        {
            yearChanging = true;
            int i;
            for (i = 2010; i <= 2050; i++)
            {
                cboYear.Items.Add(i);
            }
            cboYear.SelectedItem = DateTime.Now.Year;
            yearChanging = false;
            // monthNames holds the same split as the month list, so cboMonth.Text can be matched against
            // monthNames[i] when saving.
            monthNames = resManager.GetString("DBMonthNm").Split(new string[] { commaSeparator }, StringSplitOptions.None);
            monthChanging = true;
            cboMonth.ItemsSource = resManager.GetString("DBMonthNm").Split(new string[] { commaSeparator }, StringSplitOptions.None);
            cboMonth.SelectedIndex = DateTime.Now.Month - 1;
            monthChanging = false;
            FillWeekMonth();
        }
        private void FillWeekMonth()
        {
            // Only the first four week names are added to the list.
            weekNames = resManager.GetString("WeekNoStr").Split(new string[] { commaSeparator }, StringSplitOptions.None);
            weekChanging = true;
            DateTime.DaysInMonth(Convert.ToInt32(cboYear.SelectedItem), cboMonth.SelectedIndex + 1);
            cmbselect.Items.Clear();
            cmbselect.Items.Add(weekNames[0]);
            cmbselect.Items.Add(weekNames[1]);
            cmbselect.Items.Add(weekNames[2]);
            cmbselect.Items.Add(weekNames[3]);
            // Today's day picks the slot using the same bounds that UpdateValue uses as start
            // days: day 20 is at least 16 and below 23, so it gives slot index 2.
            int cday = DateTime.Now.Day;
            if (cday >= 1 && cday < 8)
            {
                cmbselect.SelectedIndex = 0;
            }
            else if (cday >= 8 && cday < 16)
            {
                cmbselect.SelectedIndex = 1;
            }
            else if (cday >= 16 && cday < 23)
            {
                cmbselect.SelectedIndex = 2;
            }
            else if(cday>=23)
            {
                cmbselect.SelectedIndex = 3;
            }
            weekChanging = false;
        }
        /// <summary>
        /// Rebuilds the week list with fixed English labels, the last one ending at the month's
        /// length (February 2024 gives "Week 4 (23-29)"), and restores the slot index that was
        /// selected before the list was cleared.
        /// </summary>
        private void AssignWeekOfMonth()
        {
            weekChanging = true;
            int days = DateTime.DaysInMonth(Convert.ToInt32(cboYear.SelectedItem), cboMonth.SelectedIndex + 1);
            int day1 = cmbselect.SelectedIndex;
            
            cmbselect.Items.Clear();
            cmbselect.Items.Add("Week 1 (1-7)");
            cmbselect.Items.Add("Week 2 (8-15)");
            cmbselect.Items.Add("Week 3 (16-22)");
            cmbselect.Items.Add("Week 4 (23-" + days.ToString() + ")");
            
            cmbselect.SelectedIndex = day1;
            weekChanging = false;
        }
        private void LoadData()
        {
            commaSeparator = resManager.GetString("Comma");
            separator = resManager.GetString("Separator");
            
            rasiNames = resManager.GetString("AstroRasiNm").Split(new string[] { commaSeparator }, StringSplitOptions.None);
            dayNames = resManager.GetString("AstroDayNm").Split(new string[] { commaSeparator }, StringSplitOptions.None);
            // DailyPredictionStr is one resource string split on commaSeparator; the labels come
            // from fixed positions 11, 4, 5 and 16, so that list must hold at least 17 entries.
            lblGoodDay.Content = resManager.GetString("DailyPredictionStr").Split(new string[] { commaSeparator }, StringSplitOptions.None)[11];
            cbPre.Content = resManager.GetString("DailyPredictionStr").Split(new string[] { commaSeparator }, StringSplitOptions.None)[4];
            cbNext.Content = resManager.GetString("DailyPredictionStr").Split(new string[] { commaSeparator }, StringSplitOptions.None)[5];
            cmdSave.Content = resManager.GetString("DailyPredictionStr").Split(new string[] { commaSeparator }, StringSplitOptions.None)[16];

        }
        /// <summary>
        /// Copies the label and button fonts and sizes from fontSettings onto the controls;
        /// cmdClose gets only a size.
        /// </summary>
        private void SetLanguage()
        {
            lblGoodDay.FontFamily = fontSettings.LabelFont;
                        
            MyRashi.FontFamily = fontSettings.LabelFont;
            MyRashi.FontSize = fontSettings.LabelFontSize;

            cboMonth.FontFamily = fontSettings.LabelFont;
            cboMonth.FontSize = fontSettings.LabelFontSize;
            cmbselect.FontFamily = fontSettings.LabelFont;
            cmbselect.FontSize = fontSettings.LabelFontSize;

            cmdSave.FontFamily = fontSettings.ButtonFont;
            cmdSave.FontSize = fontSettings.ButtonFontSize;
            cbPre.FontFamily = fontSettings.ButtonFont;
            cbPre.FontSize = fontSettings.ButtonFontSize;
            cbNext.FontFamily = fontSettings.ButtonFont;
            cbNext.FontSize = fontSettings.ButtonFontSize;
            cmdClose.FontSize = fontSettings.ButtonFontSize;
          
        }
        private void SetColor()
        {
            // Loads the colour set for the current scheme into SharedState.Theme, then paints the
            // labels and buttons with the label colours and the prediction box with the text
            // colours.
            SharedState.Theme = SharedState.GetColourSet(SharedState.ColourScheme);
            lblGoodDay.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelForeground);
            lblGoodDay.Background = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelBackground);
            MyRashi.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelForeground);
            MyRashi.Background = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelBackground);
            txt_Pre.Foreground= new System.Windows.Media.SolidColorBrush(SharedState.Theme.TextForeground);
            txt_Pre.Background= new System.Windows.Media.SolidColorBrush(SharedState.Theme.TextBackground);
            cmdSave.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelForeground);
            cmdSave.Background = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelBackground);
            cbPre.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelForeground);
            cbPre.Background = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelBackground);
            cbNext.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelForeground);
            cbNext.Background = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelBackground);
            cmdClose.Foreground = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelForeground);
            cmdClose.Background = new System.Windows.Media.SolidColorBrush(SharedState.Theme.LabelBackground);
        }
        /// <summary>
        /// Steps back one week slot: slot 0 wraps to slot 3 of the previous month, and January
        /// wraps to December of the previous year item. All three flags are raised so each combo
        /// change stays silent, and UpdateValue runs once at the end.
        /// </summary>
        private void Pre_Click(object sender, RoutedEventArgs e)
        {
            yearChanging = true;
            monthChanging = true;
            weekChanging = true;
            if (cmbselect.SelectedIndex ==  0)
            {
                cmbselect.SelectedIndex = 3;
                if (cboMonth.SelectedIndex ==  0)
                {
                    cboMonth.SelectedIndex =  11;
                    cboYear.SelectedIndex = cboYear.SelectedIndex - 1;
                }
                else
                {
                    cboMonth.SelectedIndex = cboMonth.SelectedIndex - 1;
                }
            }
            else
            {
                cmbselect.SelectedIndex = cmbselect.SelectedIndex - 1;
            }
            UpdateValue();
            yearChanging = false;
            monthChanging = false;
            weekChanging = false;
        }
        /// <summary>
        /// Mirrors Pre_Click: slot 3 wraps to slot 0 of the next month, and December wraps to
        /// January of the next year item.
        /// </summary>
        private void Next_Click(object sender, RoutedEventArgs e)
        {

            yearChanging = true;
            monthChanging = true;
            weekChanging = true;
            if (cmbselect.SelectedIndex == 3)
            {
                cmbselect.SelectedIndex = 0;
                if (cboMonth.SelectedIndex == 11)
                {
                    cboMonth.SelectedIndex = 0;
                    cboYear.SelectedIndex = cboYear.SelectedIndex + 1;
                }
                else
                {
                    cboMonth.SelectedIndex = cboMonth.SelectedIndex + 1;
                }
            }
            else
            {
                cmbselect.SelectedIndex = cmbselect.SelectedIndex + 1;
            }
            UpdateValue();
            yearChanging = false;
            monthChanging = false;
            weekChanging = false;
        }
        /// <summary>
        /// Each of the three handlers ignores changes made while its own flag is set, and otherwise
        /// recomputes the text.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (monthChanging == true)
                return;
            UpdateValue();
        }
        private void ComboBox_SelectionChanged1(object sender, SelectionChangedEventArgs e)
        {
            if (yearChanging == true)
                return;
            UpdateValue();
        }
        private void ComboBox_SelectionChanged2(object sender, SelectionChangedEventArgs e)
        {
            if (weekChanging == true)
                return;
            UpdateValue();
        }
        /// <summary>
        /// After a Yes answer, writes the current prediction text to a file under MainPath\DataBase
        /// named sign-year-month-week, with spaces removed.
        /// </summary>
        private void cmdSave_Click(object sender, RoutedEventArgs e)
        {
            string by = "", date = "";
            // The displayed sign name is the fallback; a match in rasiNames swaps in the entry at
            // the same index of rasiFileNames.
            string strrasi = MyRashi.Content.ToString();
            for (int i = 0; i < 12; i++)
            {
                if (MyRashi.Content.ToString() == rasiNames[i])
                {
                    strrasi = rasiFileNames[i];
                    break;
                }
            }
            // The month and week parts stay empty when no name matches, which leaves an empty
            // segment between the dashes.
            for (int i = 0; i < 12; i++)
            {
                if (cboMonth.Text == monthNames[i])
                {
                    by = monthFileNames[i];
                    break;
                }
            }
            for (int i = 0; i < 12; i++)
            {
                if (cmbselect.Text == weekNames[i])
                {
                    date = weekFileNames[i];
                    break;
                }
            }
            StringBuilder my = new StringBuilder();
            StreamWriter sw;
            strrasi = strrasi + "-" + cboYear.Text.Trim() + "-" + by + "-" + date;
            strrasi = strrasi.Replace(" ", "");
            if (MessageBox.Show("Do you want to create text file ?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
            {
                my.Append(txt_Pre.Text);
                // append is false, so an existing file with the same name is overwritten; the text
                // is written as UTF-16 (Encoding.Unicode) and followed by a line break.
                sw = new StreamWriter(SharedState.MainPath + "\\DataBase\\" + strrasi + ".txt", false, System.Text.Encoding.Unicode);
                sw.WriteLine(my);
                sw.Close();
                MessageBox.Show(SharedState.MainPath + "\\DataBase\\" + strrasi + ".txt file is completed!!!!");
            }
        }
    }
}

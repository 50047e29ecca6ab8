/*
 * Shows a monthly prediction for one of twelve zodiac signs in a WPF user control. InitControl
 * must run first: it loads the language resources, fonts and colours, then fills the year and
 * month lists. SetSelectedRashi stores the sign and calls ShowPrediction, which sets the sign's
 * caption and image and fills the text box from GetPredictionText. The month and year lists and
 * the previous and next buttons call ShowPrediction again. GetPredictionText runs the prediction
 * calculation for the chosen month and year, then turns seven database rows of bytes into headed
 * paragraphs, and SaveButton_Click writes the shown text to a Unicode file.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Resources;
using DallaRa;
using System.Windows.Threading;
using System.Data;
using Microsoft.VisualBasic;
using System.IO;




namespace DrariVo
{
    public sealed partial class MonthlyRashiDetails : UserControl
    {
        public MonthlyRashiDetails()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Month captions split from the DBMonthNm resource; SaveButton_Click compares the month
        /// box text with the first twelve entries.
        /// </summary>
        private string[] monthNames;
        private string[] rashiFileNames;
        private string[] monthFileNames;
        public int GetSelectedRashi()
        { return selectedRashi; }
        /// <summary>
        /// Stores the 1-based sign, stamps the static lastSelectedAt, which every instance shares,
        /// and redraws at once. InitControl must already have filled rashiNames, the combo boxes
        /// and fontSet.
        /// </summary>
        public void SetSelectedRashi(int c)
        {
            selectedRashi = c;
            lastSelectedAt = DateTime.Now;
            ShowPrediction();
        }
        /// <summary>
        /// 1-based sign number; GetPredictionText treats 0 as "no sign" and returns only a line break.
        /// </summary>
        private int selectedRashi; internal bool isClosed = false;
        /// <summary>
        /// Set by InitControl from SharedState.LoadColours; ApplyFonts and ShowPrediction read its
        /// fonts, so neither may run before it.
        /// </summary>
        ScreenTheme fontSet;
        System.Resources.ResourceManager resourceManager = null;
        FontFamily fontFamily = null; internal byte languageCode = 0;
        int fontSetting = 0;
        /// <summary>
        /// While set, the selection-changed handlers return early, so code that changes both boxes
        /// in one navigation step draws the prediction once rather than once per box.
        /// </summary>
        bool suppressMonthChange = false, suppressYearChange = false, preparingWeeks = false;

        string[] rashiNames, dayNames;
        /// <summary>
        /// comma is the delimiter on which every resource list is split, so LoadCaptions must set
        /// it before any split.
        /// </summary>
        private string comma, separator;

        bool isInitialized = false;
        private static DateTime lastSelectedAt;

        /// <summary>
        /// Any exception is shown in a message box instead of propagating; a selectedRashi of 0,
        /// for example, makes rashiNames[-1] throw and ends up there.
        /// </summary>
        private void ShowPrediction()
        {
            try
            {
                // selectedRashi is 1-based, so sign 1 reads rashiNames[0].
                RashiLabel.Content = rashiNames[selectedRashi - 1];
                string imagePath = "pack://application:,,,/Image/Rashinew/";
                string imageName = "";
                // Maps the sign number to an English image file name, whatever language rashiNames
                // is in.
                switch (selectedRashi)
                {
                    case 1: imageName = "Aries"; break;
                    case 2: imageName = "Taurus"; break;
                    case 3: imageName = "Gemini"; break;
                    case 4: imageName = "Cancer"; break;
                    case 5: imageName = "Leo"; break;
                    case 6: imageName = "Virgo"; break;
                    case 7: imageName = "Libra"; break;
                    case 8: imageName = "Scorpio"; break;
                    case 9: imageName = "Sagittarius"; break;
                    case 10: imageName = "Capricorn"; break;
                    case 11: imageName = "Aquarius"; break;
                    case 12: imageName = "Pisces"; break;
                }
                RashiImage.Source = new BitmapImage(new Uri(imagePath + imageName + ".png"));

                // Month index 0 to 11 becomes month 1 to 12, and the year is the boxed int in
                // YearComboBox. The label text is passed so that GetPredictionText can reject an
                // empty name.
                string prediction = GetPredictionText(RashiLabel.Content.ToString(), MonthComboBox.SelectedIndex + 1, Convert.ToInt32(YearComboBox.SelectedItem), SharedState.LanguageName);
                // A font choice of 0 is written back as 1 in the shared GlobalFunction field, so
                // font 1 is the default; any value other than 1 or 2 leaves the text box font
                // unchanged.
                if (DallaRa.GlobalFunction.PredictionFontFamily == 0) DallaRa.GlobalFunction.PredictionFontFamily = 1;
                if (DallaRa.GlobalFunction.PredictionFontFamily == 1) PredictionTextBox.FontFamily = fontSet.PredictionFont1;
                else if (DallaRa.GlobalFunction.PredictionFontFamily == 2) PredictionTextBox.FontFamily = fontSet.PredictionFont2;


                PredictionTextBox.Text = prediction;


            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);

            }
            return;
        }
        /// <summary>
        /// Floor-based remainder whose result has the sign of b, unlike the % operator: Modulo(-1,
        /// 12) = -1 - floor(-1/12)*12 = -1 + 12 = 11.
        /// </summary>
        private double Modulo(double a, double b) { return a - Math.Floor(a / b) * b; }

        /// <summary>
        /// The order matters: SetLanguage loads resourceManager, which every later step reads, and
        /// LoadCaptions sets comma, which FillYearsAndMonths needs for splitting.
        /// </summary>
        internal void InitControl()
        {
            this.Background = SharedState.ScreenBackground;
            SharedState.SetLanguage(ref languageCode, ref resourceManager, ref fontFamily, ref fontSetting);
            // Reads the selected font scheme name for the current language from fontmaster into
            // SharedState.FontScheme before the fonts are loaded.
            SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
            SharedState.LoadFonts();
            fontSet = SharedState.LoadColours();
            ApplyFonts();
            ApplyColors();
            LoadCaptions();
            FillYearsAndMonths();
        }
        /// <summary>
        /// Relies on resourceManager and comma, which the earlier InitControl steps set.
        /// </summary>
        private void FillYearsAndMonths()
        {
            // Year changes are suppressed while the list is built and the current year is
            // selected, so the handler does not call ShowPrediction during setup.
            suppressYearChange = true;
            // Offers 2010 to 2050 inclusive, 41 items. SelectedItem is the current year as a boxed
            // int, which matches an item only while that year is inside the range.
            for (int year = 2010; year <= 2050; year++)
                YearComboBox.Items.Add(year); YearComboBox.SelectedItem = DateTime.Now.Year; suppressYearChange = false;
            monthNames = resourceManager.GetString("DBMonthNm").Split(new string[] { comma }, StringSplitOptions.None);
            // Suppressed so that setting the index below does not call ShowPrediction before a
            // sign has been chosen.
            suppressMonthChange = true;

            // The month box gets its own split of the same resource string, so its indices line up
            // with monthNames.
            MonthComboBox.ItemsSource = resourceManager.GetString("DBMonthNm").Split(new string[] { comma }, StringSplitOptions.None);
            MonthComboBox.SelectedIndex = DateTime.Now.Month - 1;
            suppressMonthChange = false;
            PrepareWeeks();


        }
        private void PrepareWeeks()
        {
            string[] weekNumbers = resourceManager.GetString("WeekNoStr").Split(new string[] { comma }, StringSplitOptions.None);
            preparingWeeks = true;

            // Days in the chosen month: 29 for February 2024 and 28 for February 2023.
            int daysInMonth = System.DateTime.DaysInMonth(Convert.ToInt32(YearComboBox.SelectedItem), MonthComboBox.SelectedIndex + 1);

            preparingWeeks = false;
        }

        private void LoadCaptions()
        {
            // The delimiter is itself a resource, so each language can split its lists on its own
            // separator.
            comma = resourceManager.GetString("Comma");
            separator = resourceManager.GetString("Separator");
            rashiNames = resourceManager.GetString("AstroRasiNm").Split(new string[] { comma }, StringSplitOptions.None);
            dayNames = resourceManager.GetString("AstroDayNm").Split(new string[] { comma }, StringSplitOptions.None);
            // The title and the buttons take fixed positions in the DailyPredictionStr list, which
            // is split again for each caption.
            TitleLabel.Content = resourceManager.GetString("DailyPredictionStr").Split(new string[] { comma }, StringSplitOptions.None)[13];
            PreviousButton.Content = resourceManager.GetString("DailyPredictionStr").Split(new string[] { comma }, StringSplitOptions.None)[4];
            NextButton.Content = resourceManager.GetString("DailyPredictionStr").Split(new string[] { comma }, StringSplitOptions.None)[5];

            SaveButton.Content = resourceManager.GetString("DailyPredictionStr").Split(new string[] { comma }, StringSplitOptions.None)[16];



        }

       

        private void ApplyFonts()
        {
            RashiLabel.FontFamily = TitleLabel.FontFamily = fontSet.LabelFont;
            MonthComboBox.FontFamily = fontSet.LabelFont;
            SaveButton.FontFamily = NextButton.FontFamily = PreviousButton.FontFamily = fontSet.ButtonFont;
            CloseButton.FontSize = SaveButton.FontSize = NextButton.FontSize = PreviousButton.FontSize = fontSet.ButtonFontSize;
            RashiLabel.FontSize = MonthComboBox.FontSize = fontSet.LabelFontSize;
        }

        private void ApplyColors()
        {
            // Reloads the colour set for SharedState.ColourScheme before any brush is built from it.
            SharedState.Theme = SharedState.GetColourSet(SharedState.ColourScheme);
            // Each control gets a new brush. The label colours go to the title, the sign label and
            // all four buttons; the text colours go only to the prediction box.
            TitleLabel.Foreground =  new SolidColorBrush(SharedState.Theme.LabelForeground);
            TitleLabel.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            RashiLabel.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            RashiLabel.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            PredictionTextBox.Foreground = new SolidColorBrush(SharedState.Theme.TextForeground);
            PredictionTextBox.Background = new SolidColorBrush(SharedState.Theme.TextBackground);
            SaveButton.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            SaveButton.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            PreviousButton.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            PreviousButton.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            NextButton.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            NextButton.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
            CloseButton.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            CloseButton.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

        }


        /// <summary>
        /// Steps back one month, wrapping from January to December of the previous year. Both
        /// guards stay on while the boxes change, so ShowPrediction runs once, at the end.
        /// </summary>
        private void PreviousButton_Click(object sender, RoutedEventArgs e)
        {
            suppressYearChange = true;
            suppressMonthChange = true;
            preparingWeeks = true;
            // Index 0 is January, so it becomes 11 and the year index drops by one: January 2020
            // goes to December 2019.
            if (MonthComboBox.SelectedIndex == 0)
            {
                MonthComboBox.SelectedIndex = 11;
                YearComboBox.SelectedIndex--;
            }
            else MonthComboBox.SelectedIndex--;

            ShowPrediction();
            suppressYearChange = false;
            suppressMonthChange = false;
        }

        /// <summary>
        /// Returns seven headed paragraphs separated by blank lines plus a final line break. It
        /// returns an empty string if any of the seven lookups finds no row, and only a line break
        /// when rashiName is empty or selectedRashi is 0. The month and year parameters drive the
        /// calculation, while the SetClass date reads the combo boxes directly.
        /// </summary>
        internal string GetPredictionText(string rashiName, int month, int year, string language)
        {
            string result = "";
            string query = "";
            string text = "";
            // Any language other than English, compared case-insensitively, is treated as Hindi,
            // so the later en/hi check always passes.
            if (language.ToLower() == "english")
            {
                language = "en";
            }
            else
            {
                language = "hi";
            }
            if ((rashiName != "") && ((selectedRashi != 0)))
            {
                if (((language == "en") || (language == "hi")))
                {
                    string[] headings;
                    if ((language == "hi"))
                    {
                        headings = new string[7] { "स्वास्थ्य  ", "धन-सम्पत्ति  ", "कार्य व्यवसाय  ", "करियर एवं प्रतियोगी परीक्षा  ", "यात्रा  ", "परिवार एवं समाज  ", "संतान  " };
                    }
                    else
                    {
                        headings = new string[] { "Health : ", "Finance : ", "Profession : ", "Education : ", "Travel : ", "Family : ", "Children : ", "Relation : " };
                    }
                    byte planet = 0;
                    byte sign = 0;
                    byte[] cases = new byte[8];
                    Prediction prediction = new Prediction(); 
                    try
                    {
                        // Builds a settings object for noon on the 1st of the selected month, with
                        // fixed coordinates, and installs it as the shared
                        // GlobalFunction.ActiveSet before the calculation runs.
                        SetClass setObj = new SetClass();
                        setObj.Latitude.StrToLatLongType("28:39:00:N");
                        setObj.Longitude.StrToLatLongType("77:13:00:E");
                        setObj.Zone.StrToLatLongType("82:30:00:E");
                        setObj.TCor = 0.0;
                        setObj.TCorString = "S";
                        setObj.TOB.StrToTmType("12:00:00");
                        setObj.DOB.Day = 1;
                        setObj.DOB.Year = Convert.ToInt32(YearComboBox.SelectedItem);
                        setObj.DOB.Month = MonthComboBox.SelectedIndex + 1;
                        Astronomy astronomy = new Astronomy();
                        GlobalFunction.ActiveSet = null;
                        GlobalFunction.ActiveSet = setObj;
                        // Fills planet, sign and one case byte per area through ref parameters. If
                        // it throws, they keep their zero values and the lookups below run with
                        // those.
                        prediction.MahPredictionCalcRashiphal(month, year, selectedRashi, ref planet, ref sign, ref cases);
                        
                    }
                    catch (Exception ErEx)
                    {
                        string messg = ErEx.Message;
                    }

                    var table = new DataTable();
                    result = "";

                    // Areas 1 to 7 use heading i-1 and case byte i-1; area 3, for example, uses
                    // headings[2] and cases[2].
                    for (int i = 1; i <= 7; i++)
                    {
                        // Every value in the query comes from the calculation as a number, and sex
                        // is fixed at 0.
                        query = "select text from MahPhal where area=" + i + " and planet=" + planet + " and [sign]=" + sign + " and [case]=" + cases[i - 1] + " and sex=0";

                        // The database name is a fixed prefix joined to the current language name.
                        table = DallaRa.DBModule.GetDataTable(query, "Leo" + SharedState.LanguageName, true);
                        // A single missing area discards everything built so far and returns an
                        // empty string.
                        if (table.Rows.Count <= 0)
                        {
                            string empty = "";
                            return empty;
                        }
                        text = "";
                        // The text column holds raw bytes, and each byte becomes one character
                        // through Strings.Chr.
                        byte[] bytes = (byte[])table.Rows[0]["text"];

                        for (int j = 0; j < bytes.Length; j++)
                        {
                            text = text + Strings.Chr(bytes[j]);
                        }
                        if (language == "hi")
                        {
                            // Leading whitespace is trimmed so that each paragraph starts right
                            // after its heading.
                            result = result + headings[i - 1] + text.TrimStart() + "\r\n\r\n";
                        }
                        else
                        {
                            result = result + headings[i - 1] + text.TrimStart() + "\r\n\r\n";
                        }
                    }

                }
            }
            // A line break is always appended, so even the no-sign case returns a non-empty
            // string.
            result = result + "\r\n";
            return result;
        }

        /// <summary>
        /// Matches lower-case English names exactly; any other string, a capitalised name included,
        /// gives 0.
        /// </summary>
        private int GetRashiNumber(string rashiName)
        {
            switch (rashiName)
            {
                case "aries": return 1;
                case "taurus": return 2;
                case "gemini": return 3;
                case "cancer": return 4;
                case "leo": return 5;
                case "virgo": return 6;
                case "libra": return 7;
                case "scorpio": return 8;
                case "sagittarius": return 9;
                case "capricorn": return 10;
                case "aquarius": return 11;
                case "pisces": return 12;
            }
            return 0;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Background = SharedState.ScreenBackground;
        }

        /// <summary>
        /// Skipped while code is changing the year itself; otherwise a user's pick redraws the
        /// prediction.
        /// </summary>
        private void YearComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (suppressYearChange)
            {
                return;
            }

            ShowPrediction();
        }

        /// <summary>
        /// Skipped while code is changing the month itself; otherwise a user's pick redraws the
        /// prediction.
        /// </summary>
        private void MonthComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (suppressMonthChange)
            {
                return;
            }

            ShowPrediction();
        }

        /// <summary>
        /// Builds the file name as sign-year-month with spaces removed. After a Yes answer it
        /// writes the text box content into the DataBase folder under SharedState.MainPath,
        /// replacing any file of that name.
        /// </summary>
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            string strT = "";
            int intI = 0;
            string fileName = RashiLabel.Content.ToString();
            for (intI = 0; intI < 12; intI++)
            {
                // Only the first twelve names are compared; with no match, the displayed name
                // itself stays as the file name.
                if (RashiLabel.Content.ToString() == rashiNames[intI])
                {
                    fileName = rashiFileNames[intI];
                    break;
                }
            }
            for (intI = 0; intI < 12; intI++)
            {
                if (MonthComboBox.Text == monthNames[intI])
                {
                    strT = monthFileNames[intI];
                    break;
                }
            }
            StringBuilder str1 = new StringBuilder();
            StreamWriter sw;
            fileName = fileName + "-" + YearComboBox.Text.Trim() + "-" + strT;
            fileName = fileName.Replace(" ", "");

            MessageBoxResult result = MessageBox.Show("Do you want to create text file ?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
            if (result == MessageBoxResult.Yes)
            {
                str1.Append(PredictionTextBox.Text);
                // Encoding.Unicode writes UTF-16 little-endian, and WriteLine adds a line break
                // after the text.
                sw = new StreamWriter(SharedState.MainPath + "\\DataBase\\" + fileName + ".txt", false, Encoding.Unicode);
                sw.WriteLine(str1);


                sw.Close();
                MessageBox.Show(SharedState.MainPath + "\\DataBase\\" + fileName + ".txt file is completed!!!!");
            }
        }

        /// <summary>
        /// Steps forward one month, wrapping from December to January of the next year, so December
        /// 2020 goes to January 2021. The guards keep the handlers from drawing before the single
        /// ShowPrediction call.
        /// </summary>
        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            suppressYearChange = true;
            suppressMonthChange = true;
            if (MonthComboBox.SelectedIndex == 11)
            {
                MonthComboBox.SelectedIndex = 0;
                YearComboBox.SelectedIndex++;
            }
            else MonthComboBox.SelectedIndex++;
            ShowPrediction();
            suppressYearChange = false;
            suppressMonthChange = false;

        }

        /// <summary>
        /// Sets isClosed, then clears every child of the parent Panel, which removes this control
        /// along with any siblings.
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            isClosed = true;
            ((Panel)this.Parent).Children.Clear();
        }
    }
}

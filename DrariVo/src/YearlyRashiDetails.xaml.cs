/*
 * Shows the yearly prediction for one zodiac sign: the sign's localized name, its picture, and a
 * text built from database columns for the year chosen in a combo box, with a button that saves
 * that text to a file. When the control loads, InitControl applies language, fonts and colours and
 * fills the year list, and a caller then sets the sign through SetSelectedRashi. Every later
 * change of sign or year runs LoadPrediction, which takes the sign number from selectedRashi and
 * the year from yearCombo and asks GetPredictionText for the text. The suppressYearChange flag
 * keeps the combo's SelectionChanged handler from loading a second time while code itself moves
 * the selection.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Resources;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows.Threading;
using DallaRa;
using System.Management;
using CityDB;
using System.Security.Cryptography;
using Microsoft.Win32.SafeHandles;
using System.Security.AccessControl;
using System.Security.Principal;
using System.IO.Pipes;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Linq;
using Microsoft.VisualBasic;


namespace DrariVo
{
    /// <summary>
    /// Interaction logic for YearlyRashiDetails.xaml
    /// </summary>
    public sealed partial class YearlyRashiDetails : UserControl
    {
        /// <summary>
        /// Transliterated sign names in the same order as rashiNames, so entry i belongs to sign i
        /// + 1; only BtDaily_Click reads them, to name the saved file.
        /// </summary>
        private string[] rashiFileNames;
        /// <summary>
        /// Sign number from 1 to 12 as passed to SetSelectedRashi; both LoadPrediction and
        /// GetPredictionText read it from here rather than taking it as an argument.
        /// </summary>
        private int selectedRashi;
        internal bool cancelled;
        private ScreenTheme fontSet;
        private ResourceManager thisResourceManager;
        private System.Windows.Media.FontFamily fontFamily;
        internal byte languageCode;
        private int fontSize;
        /// <summary>
        /// True while code changes yearCombo's selection itself, so yearCombo_SelectionChanged
        /// returns at once instead of loading the prediction.
        /// </summary>
        private bool suppressYearChange;
        private string[] rashiNames;
        private string[] dayNames;
        /// <summary>
        /// Token taken from the resource string "Comma" and used as the separator for every
        /// list-valued resource string split in this class.
        /// </summary>
        private string comma;
        private string separator;
        /// <summary>
        /// Static, so it holds the time of the latest SetSelectedRashi call across every instance
        /// of the control.
        /// </summary>
        private static DateTime lastOpened;

        public int GetSelectedRashi()
        {
            return selectedRashi;
        }
        /// <summary>
        /// Call only after the control has loaded, because InitControl supplies the sign names,
        /// fonts and year list. Before that, the load ends in the catch of LoadPrediction.
        /// </summary>
        public void SetSelectedRashi(int n)
        {
            this.selectedRashi = n;
            lastOpened = DateTime.Now;
            this.LoadPrediction();
        }

        private void LoadPrediction() 
        {
            string strtemp = "";
            string signName;

            try
            {
                // rashiNames is zero-based while the sign number starts at 1, so sign 5 reads entry
                // 4.
                rashiNameLabel.Content = rashiNames[selectedRashi-1];

                string strpath;
                strpath = "pack://application:,,,/Image/Rashinew/";
                // The English name picks the image file and, in GetPredictionText, only has to be
                // non-empty; for a number outside 1 to 12 it stays empty.
                switch (selectedRashi)
                {
                    case 1:
                        signName = "Aries";
                        break;
                    case 2:
                        signName = "Taurus";
                        break;
                    case 3:
                        signName = "Gemini";
                        break;
                    case 4:
                        signName = "Cancer";
                        break;
                    case 5:
                        signName = "Leo";
                        break;
                    case 6:
                        signName = "Virgo";
                        break;
                    case 7:
                        signName = "Libra";
                        break;
                    case 8:
                        signName = "Scorpio";
                        break;
                    case 9:
                        signName = "Sagittarius";
                        break;
                    case 10:
                        signName = "Capricorn";
                        break;
                    case 11:
                        signName = "Aquarius";
                        break;
                    case 12:
                        signName = "Pisces";
                        break;
                    default:
                        signName = "";
                        break;
                }


                rashiImage.Source = new BitmapImage(new Uri(strpath + signName + ".png"));

                // Builds a year/month/day string such as "2024/01/01" from the selected year;
                // GetPredictionText uses only its year part.
                string dbdate = yearCombo.SelectedItem + "/01/01";
                strtemp = this.GetPredictionText(signName, dbdate, SharedState.LanguageName);
                // A stored choice of 0 counts as 1, so the first prediction font is the default;
                // any value other than 1 or 2 leaves the text box font as it was.
                if (GlobalFunction.PredictionFontFamily == 0)
                    GlobalFunction.PredictionFontFamily = 1;

                if (GlobalFunction.PredictionFontFamily == 1)
                    yearlypredtext.FontFamily = fontSet.PredictionFont1;
                else if (GlobalFunction.PredictionFontFamily == 2)
                    yearlypredtext.FontFamily = fontSet.PredictionFont2;

                yearlypredtext.Text = strtemp;
            }

            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Floored remainder that takes the sign of the divisor, unlike the % operator:
        /// FnModulus(-30, 360) gives -30 - (-1 × 360) = 330, and FnModulus(370, 360) gives 10. A
        /// divisor of 0 yields NaN.
        /// </summary>
        private double FnModulus(double TT, double TT1)
        {
            return TT - (Math.Floor(TT / TT1) * TT1);
        }

        public YearlyRashiDetails()
        {
            this.suppressYearChange = false;
            this.rashiFileNames = new string[] { "mesh", "vrishabha", "mithuna", "karka", "singh", " kanya", "tula ", "vrishchika", "dhanu", "makara", "kumbha", "meena" };
            // The XAML elements created here are only filled later, when the Loaded event calls
            // InitControl.
            this.InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded fires each time the control enters a visual tree, and each time it reruns
            // InitControl.
            InitControl();
            Background = SharedState.ScreenBackground;
        }

        private void yearCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // PreviousYear and NextYear set the flag and load explicitly, and FillListAndComboBox
            // sets it so that no load happens before a sign is chosen.
            if (suppressYearChange)
            {
                return;
            }
            LoadPrediction();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the parent's children removes this control together with every sibling; the
            // parent must be a Panel or the cast throws, and cancelled stays set on the detached
            // control.
            this.cancelled = true;
            ((Panel)base.Parent).Children.Clear();
        }

        /// <summary>
        /// Order matters here. SetLanguage supplies the resource manager that LoadCaptions reads, fontSet
        /// must be set before FillTextBlock reads it, and LoadCaptions sets the comma token that
        /// FillListAndComboBox splits on.
        /// </summary>
        internal void InitControl()
        {
            this.Background = SharedState.ScreenBackground;

            // Fills languageCode, fontFamily and fontSize along with the resource manager through
            // its ref arguments.
            SharedState.SetLanguage(ref languageCode, ref thisResourceManager, ref fontFamily, ref fontSize);
            // Picks the scheme name from fontmaster whose schlang equals the current language name
            // and whose schselect is 1 or more.
            SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
            SharedState.LoadFonts();
            // ScreenTheme is a struct, so fontSet is a copy; later changes to the returned theme
            // reach it only through its array and decoration references.
            this.fontSet = SharedState.LoadColours();
            this.FillTextBlock();
            this.FillColors();
            this.LoadCaptions();
            this.FillListAndComboBox();
        }

        private void FillListAndComboBox()
        {
            this.suppressYearChange = true;
            // Appends 41 years, 2010 through 2050, as boxed ints without clearing first, so each
            // run of InitControl adds the range again.
            for (int i = 2010; i <= 2050; i++)
            {
                this.yearCombo.Items.Add(i);
            }
            // The boxed current year matches an item by value, so it becomes selected when it lies
            // within 2010 to 2050.
            this.yearCombo.SelectedItem = DateTime.Now.Year;
            this.suppressYearChange = false;
            string[] thisMonth = this.thisResourceManager.GetString("AstroMonthNm3").Split(new string[]
            {
                this.comma
            }, StringSplitOptions.None);
        }

        private void LoadCaptions()
        {
            // Read before any split below, since every one of them separates entries on this
            // token.
            this.comma = this.thisResourceManager.GetString("Comma");
            this.separator = this.thisResourceManager.GetString("Separator");
            this.rashiNames = this.thisResourceManager.GetString("AstroRasiNm").Split(new string[]
            {
                this.comma
            }, StringSplitOptions.None);
            this.dayNames = this.thisResourceManager.GetString("AstroDayNm").Split(new string[]
            {
                this.comma
            }, StringSplitOptions.None);
            // titleLabel, previousButton, nextButton and saveButton take entries 15, 4, 5 and 16
            // of the same list, so DailyPredictionStr needs at least 17 entries; with fewer, the
            // IndexOutOfRangeException is not caught here and leaves InitControl.
            this.titleLabel.Content = this.thisResourceManager.GetString("DailyPredictionStr").Split(new string[]
            {
                this.comma
            }, StringSplitOptions.None)[15];
            
           
            this.previousButton.Content = this.thisResourceManager.GetString("DailyPredictionStr").Split(new string[]
            {
                this.comma
            }, StringSplitOptions.None)[4];
            this.nextButton.Content = this.thisResourceManager.GetString("DailyPredictionStr").Split(new string[]
            {
                this.comma
            }, StringSplitOptions.None)[5];
            this.saveButton.Content = this.thisResourceManager.GetString("DailyPredictionStr").Split(new string[]
            {
                this.comma
            }, StringSplitOptions.None)[16];
        }

        private void FillTextBlock()
        {
            
            // Only labels and buttons are set here; the prediction text box gets its font in
            // LoadPrediction, and titleLabel keeps the size given in XAML.
            this.titleLabel.FontFamily = this.fontSet.LabelFont;
           

            this.rashiNameLabel.FontFamily = this.fontSet.LabelFont;
           
            
            this.rashiNameLabel.FontSize = this.fontSet.LabelFontSize;



            this.saveButton.FontFamily = this.fontSet.ButtonFont;
            this.saveButton.FontSize = this.fontSet.ButtonFontSize;

            this.previousButton.FontFamily = this.fontSet.ButtonFont;
            this.previousButton.FontSize = this.fontSet.ButtonFontSize;

            this.nextButton.FontFamily = this.fontSet.ButtonFont;
            this.nextButton.FontSize = this.fontSet.ButtonFontSize;

            // closeButton takes the button size but keeps the font family it has in XAML.
            this.closeButton.FontSize = this.fontSet.ButtonFontSize;
        }

        private void FillColors()
        {
            // Overwrites the shared SharedState.Theme from the current ColourScheme before any
            // brush below reads it.
            SharedState.Theme = SharedState.GetColourSet(SharedState.ColourScheme);
            this.titleLabel.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            this.titleLabel.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);


            this.rashiNameLabel.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            this.rashiNameLabel.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            this.yearlypredtext.Foreground = new SolidColorBrush(SharedState.Theme.TextForeground);
            this.yearlypredtext.Background = new SolidColorBrush(SharedState.Theme.TextBackground);

             
            this.saveButton.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            this.saveButton.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);


            this.previousButton.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            this.previousButton.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            this.nextButton.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            this.nextButton.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);

            this.closeButton.Foreground = new SolidColorBrush(SharedState.Theme.LabelForeground);
            this.closeButton.Background = new SolidColorBrush(SharedState.Theme.LabelBackground);
        }



        private void PreviousYear(object sender, RoutedEventArgs e)
        {
            // With the flag set, yearCombo_SelectionChanged skips its own load, so the prediction
            // is loaded exactly once by the explicit call below.
            this.suppressYearChange = true;
            int selectedIndex = this.yearCombo.SelectedIndex;
            // At the first entry the new index is -1, which leaves no year selected.
            this.yearCombo.SelectedIndex = selectedIndex - 1;

            this.LoadPrediction();

            this.suppressYearChange = false;

        }

        private void NextYear(object sender, RoutedEventArgs e)
        {
            // Same pattern as PreviousYear, moving one entry forward.
            this.suppressYearChange = true; ;
            int selectedIndex = this.yearCombo.SelectedIndex;
            this.yearCombo.SelectedIndex = selectedIndex + 1;
            this.LoadPrediction();
            this.suppressYearChange = false;
        }

        /// <summary>
        /// The file name is the transliterated sign plus the year: sign 6 and 2024 give
        /// "kanya-2024.txt" once spaces are removed. If the label text matches no entry of
        /// rashiNames, the localized label text is used instead.
        /// </summary>
        private void BtDaily_Click(object sender, RoutedEventArgs e)
        {
            
            int i = 0;
            string str = rashiNameLabel.Content.ToString();

            i = 0;
            // Scans exactly 12 entries, so rashiNames must hold at least 12.
            for (; i < 12; i++)
                if (rashiNameLabel.Content.ToString() == rashiNames[i])
                {
                    str = rashiFileNames[i];
                    break;
                }

            StringBuilder sb1 = new StringBuilder();
            // The year comes from the combo's displayed text, trimmed, so sign 1 and 2030 give
            // "mesh-2030".
            str = str + "-" + this.yearCombo.Text.Trim();
            str = str.Replace(" ", "");
            MessageBoxResult result = System.Windows.MessageBox.Show("Do you want to create text file ?", "Question", System.Windows.MessageBoxButton.YesNo,
             System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.Yes);
            if (result == System.Windows.MessageBoxResult.Yes)
            {
                sb1.Append(yearlypredtext.Text);
                
               
                // Overwrites any file with the same name, since append is false, and writes UTF-16
                // text through Encoding.Unicode; WriteLine adds a line break after the text.
                StreamWriter sw3 = new StreamWriter(SharedState.MainPath + "\\DataBase\\" + str + ".txt", false, Encoding.Unicode);
                sw3.WriteLine(sb1);
                sw3.Close();

                System.Windows.MessageBox.Show(SharedState.MainPath + "\\DataBase\\" + str + ".txt file is completed!!!!");
            }
        }

        internal string GetPredictionText(string signName, string dbdate, string language_flag)
        {

            string result = "", strqry = "";
            int ascendantno = 0;
            DateTime dt;

            // Any language name other than "English" maps to "hi", so the language test below is
            // always true.
            if (language_flag == "English")
                language_flag = "en";
            else
                language_flag = "hi";

            try
            {
                // The query key comes from the field selectedRashi, not from signName.
                ascendantno = selectedRashi;
                if (signName != "" && ascendantno != 0)
                {
                    if (language_flag == "en" || language_flag == "hi")
                    {
                        dt = Convert.ToDateTime(dbdate);
                        // Both branches build the same query, keyed by sign number and the year of
                        // dbdate: sign 5 for 2024 selects rows with ascendant=5 and year 2024.
                        strqry = (language_flag == "hi") ? "select * from yearlypredictionnew where ascendant=" + ascendantno + " and year in(" + dt.Year + ")" : "select * from yearlypredictionnew where ascendant=" + ascendantno + " and year in(" + dt.Year + ")";

                        // The second argument joins a fixed prefix with the language name; only
                        // the first returned row is read below.
                        System.Data.DataTable dataTable1 = DallaRa.DBModule.GetDataTable(strqry, "Leo" + SharedState.LanguageName, true);
                        // When no row matches, the method returns an empty string without the
                        // trailing line break that every other path adds.
                        if (dataTable1.Rows.Count <= 0)
                        {
                            return "";
                        }

                        string summary = "";
                        string work = "";
                        string wealth = "";
                        string family = "";
                        string children = "";
                        string health = "";
                        string career = "";
                        string travel = "";
                        string religion = "";

                        // Columns text and text1 through text8 hold bytes, and each byte becomes
                        // one character through Strings.Chr. A null column fails the cast; the
                        // catch swallows it and the method returns only a line break.
                        byte[] bytes = (byte[])dataTable1.Rows[0]["text"];

                        for (int i = 0; i < bytes.Length; i++)
                        {
                            summary = summary + Strings.Chr((int)bytes[i]);
                        }

                        bytes = (byte[])dataTable1.Rows[0]["text1"];

                        for (int i = 0; i < bytes.Length; i++)
                        {
                            work = work + Strings.Chr((int)bytes[i]);
                        }


                        bytes = (byte[])dataTable1.Rows[0]["text2"];

                        for (int i = 0; i < bytes.Length; i++)
                        {
                            wealth = wealth + Strings.Chr((int)bytes[i]);
                        }

                        bytes = (byte[])dataTable1.Rows[0]["text3"];

                        for (int i = 0; i < bytes.Length; i++)
                        {
                            family = family + Strings.Chr((int)bytes[i]);
                        }

                        bytes = (byte[])dataTable1.Rows[0]["text4"];

                        for (int i = 0; i < bytes.Length; i++)
                        {
                            children = children + Strings.Chr((int)bytes[i]);
                        }

                        bytes = (byte[])dataTable1.Rows[0]["text5"];

                        for (int i = 0; i < bytes.Length; i++)
                        {
                            health = health + Strings.Chr((int)bytes[i]);
                        }

                        bytes = (byte[])dataTable1.Rows[0]["text6"];

                        for (int i = 0; i < bytes.Length; i++)
                        {
                            career = career + Strings.Chr((int)bytes[i]);
                        }

                        bytes = (byte[])dataTable1.Rows[0]["text7"];

                        for (int i = 0; i < bytes.Length; i++)
                        {
                            travel = travel + Strings.Chr((int)bytes[i]);
                        }

                        bytes = (byte[])dataTable1.Rows[0]["text8"];

                        for (int i = 0; i < bytes.Length; i++)
                        {
                            religion = religion + Strings.Chr((int)bytes[i]);
                        }

                        // The summary comes first, then eight headed sections for work, wealth,
                        // family, children, health, career, travel and religious deeds, each after
                        // a blank line; TrimStart drops leading whitespace from every part.
                        if (language_flag == "hi")
                        { 
                            result = summary.TrimStart() + "\r\n\r\nकार्य व्यवसाय़ Â " + work.TrimStart() + "\r\n\r\nधन सम्पत्ति Â " + wealth.TrimStart() + "\r\n\r\nपरिवार एवं समाज Â " + family.TrimStart() + "\r\n\r\nसंतान Â " + children.TrimStart() + "\r\n\r\nस्वास्थ्य Â " + health.TrimStart() + "\r\n\r\nकरियर एवं प्रतियोगी परीक्षा Â " + career.TrimStart() + "\r\n\r\nयात्रा Â " + travel.TrimStart() + "\r\n\r\nधर्म कार्य एवं ग्रह शान्ति Â " + religion.TrimStart() + "\r\n\r\n";
                        }
                        else {
                            result = summary.TrimStart() + "\r\n\r\nWork, Profession : " + work.TrimStart() + "\r\n\r\nWealth, Property : " + wealth.TrimStart() + "\r\n\r\nFamily & Society : " + family.TrimStart() + "\r\n\r\nChildren : " + children.TrimStart() + "\r\n\r\nHealth : " + health.TrimStart() + "\r\n\r\nCareer & Competition : " + career.TrimStart() + "\r\n\r\nTravel & Transfer : " + travel.TrimStart() + "\r\n\r\nReligious Deeds & Propitiation of Planets : " + religion.TrimStart() + "\r\n\r\n";
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // Every path that reaches here, including a caught exception or an empty sign name,
            // ends with exactly one line break.
            result = result + "\r\n";
            return result;
                
        }

        /// <summary>
        /// Maps lower-case English sign names to 1 through 12 and anything else to 0; the match is
        /// case-sensitive, so "Leo" as LoadPrediction spells it gives 0.
        /// </summary>
        private int rashiindex(string fg1)
        {
            string c = fg1;
            switch (c)
            {
                case "aries":
                    return 1;
                case "taurus":
                    return 2;
                case "gemini":
                    return 3;
                case "cancer":
                    return 4;
                case "leo":
                    return 5;
                case "virgo":
                    return 6;
                case "libra":
                    return 7;
                case "scorpio":
                    return 8;
                case "sagittarius":
                    return 9;
                case "capricorn":
                    return 10;
                case "aquarius":
                    return 11;
                case "pisces":
                    return 12;
                default:
                    return 0;
            }
        }
    }
}

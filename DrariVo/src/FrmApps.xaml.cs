/*
 * Hosts a menu panel that swaps a content area, maingrid, between daily, weekly, monthly and
 * yearly prediction views, a love calculator and a bio page, and opens app and channel links in a
 * browser. On load it sets the language, font scheme and colours through SharedState, labels the
 * menu from one separated resource string, then reopens the page whose number
 * SharedState.Page_Name holds. Each page method writes its own number back into
 * SharedState.Page_Name, so a later load reopens the same page. The four prediction views are kept
 * in fields, so a nonzero LanguageChangeFlag refreshes the existing view instead of building a new
 * one. The link handlers look up a URL from SoftwareUrlLoader by section name and fall back to a
 * built-in address.
 */
namespace DrariVo {
    using CityDB;
    using DallaRa;
    using Microsoft.Win32;
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Resources;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// Interaction logic for FrmApps.xaml
    /// </summary>
    public partial class FrmApps : UserControl {
        /// <summary>
        /// Filled by SharedState.SetLanguage through its ref argument. It supplies the menu text
        /// and the info box text, so Application_Loade must have run before CheckLanguageSetting or
        /// InformationBox can use it.
        /// </summary>
        private ResourceManager rm;
        private bool flag = false;
        /// <summary>
        /// LanguageCode is handed to every child page. LanguageChangeFlag chooses between building
        /// a fresh prediction view (0) and refreshing the cached one (nonzero). The click handlers
        /// reset it to 0; nothing in this class sets it to any other value.
        /// </summary>
        public byte LanguageCode, LanguageChangeFlag;
        /// <summary>
        /// Starting font only; SetLanguage replaces it through the ref argument before any label
        /// uses it.
        /// </summary>
        FontFamily LanguageFont = new FontFamily("LeopalmEng01");
        /// <summary>
        /// All menu labels take their size from FontSize. languageFontSize is the value that
        /// SetLanguage writes.
        /// </summary>
        int FontSize = 20;
        int languageFontSize = 20;
        /// <summary>
        /// Cached prediction views stay null until their page is first opened. The refresh branch
        /// of each click method creates a view if it is still null.
        /// </summary>
        DailyPrediction dailyPredictionWindow;
        WeeklyPrediction weeklyPredictionWindow;
        MonthlyPrediction monthlyPredictionWindow;
        YearlyPrediction yearlyPredictionWindow;
        public FrmApps() {
            this.InitializeComponent();
            // The background is read once, at construction, so a later reassignment of
            // SharedState.ScreenBackground does not reach an existing instance.
            this.Background = SharedState.ScreenBackground;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            // WPF can raise Loaded more than once, for example when the control is re-attached,
            // and each time the whole setup and page restore runs again.
            this.Application_Loade();
        }

        /// <summary>
        /// Occurs when [loaded].
        /// </summary>
        internal void Application_Loade() {
            try {
                // This must run first: it fills LanguageCode, rm, LanguageFont and languageFontSize
                // by reference, and CheckLanguageSetting reads rm and LanguageFont.
                SharedState.SetLanguage(ref this.LanguageCode, ref this.rm, ref this.LanguageFont, ref this.languageFontSize);
                // Picks the font scheme name for the current language from rows whose schlang
                // equals SharedState.LanguageName and whose schselect is 1 or more. Single quotes
                // in the name are doubled so it stays inside the SQL literal, and "" + turns a
                // null name into an empty one.
                string strFontName = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + ("" + SharedState.LanguageName).Replace("'", "''") + "' and schselect>=1");
                SharedState.FontScheme = strFontName;
                SharedState.LoadFonts();
                SharedState.LoadColours();
                CheckLanguageSetting();
                // Reopens the page last recorded: 1 daily, 2 love calculator, 3 bio, 4 weekly, 5
                // monthly, 6 yearly. Any other value, such as 0, leaves maingrid as it is. The two
                // event handlers are called with null arguments, which they never read. The
                // prediction methods use the current LanguageChangeFlag, so a nonzero flag here
                // refreshes cached views rather than replacing them.
                if (SharedState.Page_Name == 1) { 
                    this.DailyPredictionClick();
                } else if (SharedState.Page_Name == 2) {
                    this.LoveCalDetails(null, null);
                } else if (SharedState.Page_Name == 3) {
                    this.BioClick(null, null);
                } else if (SharedState.Page_Name == 4) {
                    this.WeeklyPredictionClick();
                } else if (SharedState.Page_Name == 5) {
                    this.MonthlyPredictionClick();
                } else if (SharedState.Page_Name == 6) {
                    this.YearlyPredictionClick();
                }
            } catch (Exception ex) {
                // A failure at any step skips the steps after it and shows the exception message
                // with the current method's name, which is taken from the current stack frame.
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Checks the language setting.
        /// </summary>
        private void CheckLanguageSetting() {
            try {
                // All the menu text comes from the resource DailyPredictionStr, split on the
                // separator stored in the Comma resource. The indices used below reach 14, so the
                // string needs at least 15 parts. With fewer parts, the index error lands in the
                // catch, and no labels, fonts or colours are applied.
                string comma = rm.GetString("Comma");
                string section = rm.GetString("DailyPredictionStr");
                string[] cmsection = new string[] { comma };
                string[] secArr = section.Split(cmsection, StringSplitOptions.None);
                // Entries 7 and 9 are replaced with fixed text, so those two labels ignore the
                // resource string. English text is used when LanguageCode is 0, and the fixed
                // strings below are used for any other code.
                if (LanguageCode == 0) {
                    secArr[9] = "YouTube Channel";
                    secArr[7] = "iPhone Apps";
                } else {
                    secArr[9] = ";wVÓwc p¢uy";
                    secArr[7] = "vkbZ&Q®u ,si";
                }
                // Only entries 0, 1, 2, 6–10, 12 and 14 are shown; entries 3–5, 11 and 13 are
                // never used.
                lbldaily.Content = secArr[0];
                lblweekly.Content = secArr[10];
                lblLCDetails.Content = secArr[2];
                lblHCDetails.Content = secArr[1];
                lblAndroidApps.Content = secArr[6];
                lblIPhoneApps.Content = secArr[7];
                lblPrice.Content = secArr[8];
                lblYouTubeChannel.Content = secArr[9];
                lblmonthly.Content = secArr[12];
                lblyearly.Content = secArr[14];
                // Fonts and colours are applied only after every label text is set, so an
                // exception in the text step leaves them unstyled.
                ImplementFontSettingToControls();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Implements the font setting to controls.
        /// </summary>
        private void ImplementFontSettingToControls() {
            try {
                // Every label gets the same font family and the same size, FontSize, whatever the
                // language.
                lbldaily.FontFamily = this.LanguageFont;
                lbldaily.FontSize = this.FontSize;
                lblweekly.FontFamily = this.LanguageFont;
                lblweekly.FontSize = this.FontSize;
                lblmonthly.FontFamily = this.LanguageFont;
                lblmonthly.FontSize = this.FontSize;
                lblyearly.FontFamily = this.LanguageFont;
                lblyearly.FontSize = this.FontSize;
                lblLCDetails.FontFamily = this.LanguageFont;
                lblLCDetails.FontSize = this.FontSize;
                lblHCDetails.FontFamily = this.LanguageFont;
                lblHCDetails.FontSize = this.FontSize;
                lblAndroidApps.FontFamily = this.LanguageFont;
                lblAndroidApps.FontSize = this.FontSize;
                lblIPhoneApps.FontSize = this.FontSize;
                lblIPhoneApps.FontFamily = this.LanguageFont;
                lblPrice.FontSize = this.FontSize;
                lblPrice.FontFamily = this.LanguageFont;
                lblYouTubeChannel.FontSize = this.FontSize;
                lblYouTubeChannel.FontFamily = this.LanguageFont;

                // The colour set chosen by SharedState.ColourScheme is also stored in SharedState.Theme, not only applied here.
                ScreenTheme xmlRd = SharedState.Theme = SharedState.GetColourSet(SharedState.ColourScheme);
                // Labels take both foreground and background from the theme, while their
                // surrounding grids take only the background, so each label and its grid show one
                // matching colour. A new brush is made for every property.
                lbldaily.Foreground = new SolidColorBrush(xmlRd.LabelForeground);
                lblweekly.Foreground = new SolidColorBrush(xmlRd.LabelForeground);
                lblmonthly.Foreground = new SolidColorBrush(xmlRd.LabelForeground);
                lblyearly.Foreground = new SolidColorBrush(xmlRd.LabelForeground);
                lblLCDetails.Foreground = new SolidColorBrush(xmlRd.LabelForeground);
                lblHCDetails.Foreground = new SolidColorBrush(xmlRd.LabelForeground);
                lbldaily.Background = new SolidColorBrush(xmlRd.LabelBackground);
                lblweekly.Background = new SolidColorBrush(xmlRd.LabelBackground);
                lblmonthly.Background = new SolidColorBrush(xmlRd.LabelBackground);
                lblyearly.Background = new SolidColorBrush(xmlRd.LabelBackground);
                grdDaily.Background = new SolidColorBrush(xmlRd.LabelBackground);
                grdWeekly.Background = new SolidColorBrush(xmlRd.LabelBackground);
                grdMonthly.Background = new SolidColorBrush(xmlRd.LabelBackground);
                grdYearly.Background = new SolidColorBrush(xmlRd.LabelBackground);
                lblLCDetails.Background = new SolidColorBrush(xmlRd.LabelBackground);
                grdLCDetails.Background = new SolidColorBrush(xmlRd.LabelBackground);
                lblHCDetails.Background = new SolidColorBrush(xmlRd.LabelBackground);
                grdHCDetails.Background = new SolidColorBrush(xmlRd.LabelBackground);
                lblAndroidApps.Background = new SolidColorBrush(xmlRd.LabelBackground);
                lblAndroidApps.Foreground = new SolidColorBrush(xmlRd.LabelForeground);
                grdAndroidApps.Background = new SolidColorBrush(xmlRd.LabelBackground);
                lblIPhoneApps.Background = new SolidColorBrush(xmlRd.LabelBackground);
                lblIPhoneApps.Foreground = new SolidColorBrush(xmlRd.LabelForeground);
                grdIPhoneApps.Background = new SolidColorBrush(xmlRd.LabelBackground);
                lblPrice.Background = new SolidColorBrush(xmlRd.LabelBackground);
                lblPrice.Foreground = new SolidColorBrush(xmlRd.LabelForeground);
                grdPrice.Background = new SolidColorBrush(xmlRd.LabelBackground);
                lblYouTubeChannel.Background = new SolidColorBrush(xmlRd.LabelBackground);
                lblYouTubeChannel.Foreground = new SolidColorBrush(xmlRd.LabelForeground);
                grdYoutubeChannel.Background = new SolidColorBrush(xmlRd.LabelBackground);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Handles the MouseLeftButtonDown event of the DailyPrediction control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void DailyPrediction(object sender, MouseButtonEventArgs e) {
            // A user click always resets the flag to 0, so the view is rebuilt from scratch and
            // not refreshed in place.
            this.LanguageChangeFlag = 0;
            this.DailyPredictionClick();
        }

        /// <summary>
        /// Handles the MouseLeftButtonDown event of the WeeklyPrediction control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void WeeklyPrediction(object sender, MouseButtonEventArgs e) {
            this.LanguageChangeFlag = 0;
            this.WeeklyPredictionClick();
        }

        /// <summary>
        /// Handles the MouseLeftButtonDown event of the MonthlyPrediction control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void MonthlyPrediction(object sender, MouseButtonEventArgs e) {
            this.LanguageChangeFlag = 0;
            this.MonthlyPredictionClick();
        }

        /// <summary>
        /// Handles the MouseLeftButtonDown event of the YearlyPrediction control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void YearlyPrediction(object sender, MouseButtonEventArgs e) {
            this.LanguageChangeFlag = 0;
            this.YearlyPredictionClick();
        }

        /// <summary>
        /// Dailies the prediction click.
        /// </summary>
        private void DailyPredictionClick() {
            // The page number is recorded before anything else, so Application_Loade reopens this
            // page on the next load even if the build below fails.
            SharedState.Page_Name = 1;
            if (this.LanguageChangeFlag == 0) {
                // Clearing maingrid removes the page shown before. The new view also replaces the
                // cached field, so a selection made in the old daily view is dropped.
                maingrid.Children.Clear();
                this.dailyPredictionWindow = new DailyPrediction();
                this.dailyPredictionWindow.languageId = this.LanguageCode;
                // displayMode and languageId are set before LooadData so the view loads in the
                // current language.
                this.dailyPredictionWindow.displayMode = this.LanguageChangeFlag;
                this.dailyPredictionWindow.LooadData();
                maingrid.Children.Add(this.dailyPredictionWindow);
            } else {
                // Refresh path: the cached view is reused, or created if missing, and maingrid is
                // not touched. Only the language and data of whatever view the field holds are
                // reloaded.
                if (this.dailyPredictionWindow == null){ this.dailyPredictionWindow = new DailyPrediction();}
                this.dailyPredictionWindow.languageId = this.LanguageCode;
                this.dailyPredictionWindow.displayMode = this.LanguageChangeFlag;
                this.dailyPredictionWindow.LooadData();
                // Passing the view's own selectedRashi re-renders the selection the user already made,
                // now in the new language; with none made (0) there is nothing to re-render.
                if (this.dailyPredictionWindow.selectedRashi > 0) { this.dailyPredictionWindow.Intialize(this.dailyPredictionWindow.selectedRashi); }
            }

        }

        /// <summary>
        /// Weeklies the prediction click.
        /// </summary>
        private void WeeklyPredictionClick() {
            // Same pattern as the daily page, with the weekly view's own member names; the page
            // number 4 is recorded for Application_Loade.
            SharedState.Page_Name = 4;
            if (this.LanguageChangeFlag == 0) {
                maingrid.Children.Clear();
                this.weeklyPredictionWindow = new WeeklyPrediction();
                this.weeklyPredictionWindow.LanguageCode = this.LanguageCode;
                this.weeklyPredictionWindow.CurrentPageFlag = this.LanguageChangeFlag;
                this.weeklyPredictionWindow.ChangeLanguage();
                maingrid.Children.Add(this.weeklyPredictionWindow);
            } else {
                if (this.weeklyPredictionWindow == null){ this.weeklyPredictionWindow = new WeeklyPrediction();}
                this.weeklyPredictionWindow.LanguageCode = this.LanguageCode;
                this.weeklyPredictionWindow.CurrentPageFlag = this.LanguageChangeFlag;
                this.weeklyPredictionWindow.ChangeLanguage();
                // There is no guard on RashiIndex, unlike the daily page's check that
                // selectedRashi is above 0, so DrawPanel is called with whatever index the cached
                // view holds.
                this.weeklyPredictionWindow.DrawPanel(this.weeklyPredictionWindow.RashiIndex);
            }
        }

        /// <summary>
        /// Monthlies the prediction click.
        /// </summary>
        private void MonthlyPredictionClick() {
            // Same build-or-refresh pattern as the daily page; page number 5 is recorded.
            SharedState.Page_Name = 5;
            if (this.LanguageChangeFlag == 0) {
                maingrid.Children.Clear();
                this.monthlyPredictionWindow = new MonthlyPrediction();
                this.monthlyPredictionWindow.languageCode = this.LanguageCode;
                this.monthlyPredictionWindow.languageChangeFlag = this.LanguageChangeFlag;
                this.monthlyPredictionWindow.UpdateLanguage();
                maingrid.Children.Add(this.monthlyPredictionWindow);
            } else {
                // The monthly view is reused if cached, and its language is updated before its
                // current selection is redrawn below.
                if (this.monthlyPredictionWindow == null){ this.monthlyPredictionWindow = new MonthlyPrediction();}
                this.monthlyPredictionWindow.languageCode = this.LanguageCode;
                this.monthlyPredictionWindow.languageChangeFlag = this.LanguageChangeFlag;
                this.monthlyPredictionWindow.UpdateLanguage();
                // m_rashi is the monthly view's current selection, re-rendered after the language
                // change.
                this.monthlyPredictionWindow.SetDetailValues(this.monthlyPredictionWindow.m_rashi);
            }

        }

        /// <summary>
        /// Yearlies the prediction click.
        /// </summary>
        private void YearlyPredictionClick() {
            // Same build-or-refresh pattern; page number 6 is recorded.
            SharedState.Page_Name = 6;
            if (this.LanguageChangeFlag == 0) {
                maingrid.Children.Clear();
                this.yearlyPredictionWindow = new YearlyPrediction();
                this.yearlyPredictionWindow.languageCode = this.LanguageCode;
                this.yearlyPredictionWindow.languageChangeFlag = this.LanguageChangeFlag;
                this.yearlyPredictionWindow.Prop_Load();
                maingrid.Children.Add(this.yearlyPredictionWindow);
            } else {
                // The yearly view is reused if cached, and Prop_Load runs again with the new
                // language before the details are rebuilt.
                if (this.yearlyPredictionWindow == null) { this.yearlyPredictionWindow = new YearlyPrediction(); }
                this.yearlyPredictionWindow.languageCode = this.LanguageCode;
                this.yearlyPredictionWindow.languageChangeFlag = this.LanguageChangeFlag;
                this.yearlyPredictionWindow.Prop_Load();
                // selectedRashi is the yearly view's current selection, re-rendered after the language
                // change.
                this.yearlyPredictionWindow.GetMoreDetails(this.yearlyPredictionWindow.selectedRashi);
            }

        }

        /// <summary>
        /// Loves the cal details.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void LoveCalDetails(object sender, MouseButtonEventArgs e) {
            // The love calculator is built anew on every call and never cached, so it has no
            // refresh branch, and LanguageChangeFlag has no effect on it.
            SharedState.Page_Name = 2;
            maingrid.Children.Clear();
            LoveCalculatorDetails loveCalculator = new LoveCalculatorDetails();
            loveCalculator.languageCode = this.LanguageCode;
            // languageCode is assigned before InitializeComp is called, and the control is added
            // to maingrid only afterwards.
            loveCalculator.InitializeComp();
            maingrid.Children.Add(loveCalculator);
        }

        /// <summary>
        /// Bios the specified sender.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void BioClick(object sender, MouseButtonEventArgs e) {
            SharedState.Page_Name = 3;
            maingrid.Children.Clear();
            // Like the love calculator, the bio page is rebuilt on each call and never cached;
            // frreset runs after LanguageCode is set and before the page is shown.
            FrmBio frmbio = new FrmBio();
            frmbio.LanguageCode = this.LanguageCode;
            frmbio.frreset();
            maingrid.Children.Add(frmbio);
        }

        /// <summary>
        /// Handles the MouseLeftButtonDown event of the lblAndroidApps control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void lblAndroidApps_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // This fallback address is kept when there is no network or when SoftwareUrlLoader has
            // no "androidapps" section.
            string uri = "https://apps.example/android/developer";
            if (CheckInternet()) {
                // URLs are loaded lazily on first use and then kept in SoftwareUrlLoader's static
                // arrays. WebUrls is read with the same index as SectionNames.
                if (SoftwareUrlLoader.SectionNames == null) { SoftwareUrlLoader.LoadUrls(); }
                if (SoftwareUrlLoader.SectionNames.Length > 0) {
                    // The loop does not stop at a match, so if a section name appears twice, the
                    // last matching URL wins.
                    for (int i = 0; i < SoftwareUrlLoader.SectionNames.Length; i++) {
                        if (SoftwareUrlLoader.SectionNames[i] == "androidapps")
                            uri = SoftwareUrlLoader.WebUrls[i];
                    }
                }
            }
            OpenInBrowser(uri);
        }

        /// <summary>
        /// Handles the MouseLeftButtonDown event of the lblIPhoneApps control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void lblIPhoneApps_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // Fallback address, replaced by the "iphoneapps" section's URL when the network is
            // available and that section exists.
            string uri = "https://apps.example/iphone/leo-star";
            if (CheckInternet()) {
                if (SoftwareUrlLoader.SectionNames == null) { SoftwareUrlLoader.LoadUrls(); }
                if (SoftwareUrlLoader.SectionNames.Length > 0) {
                    for (int i = 0; i < SoftwareUrlLoader.SectionNames.Length; i++) {
                        if (SoftwareUrlLoader.SectionNames[i] == "iphoneapps")
                            uri = SoftwareUrlLoader.WebUrls[i];
                    }
                }
            }
            // OpenInBrowser checks the network again and shows a message instead, so no address,
            // fallback included, is opened while offline.
            OpenInBrowser(uri);
        }

        /// <summary>
        /// Handles the MouseLeftButtonDown event of the lblYouTubeChannel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void lblYouTubeChannel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // Fallback address, replaced by the last "youtubechannel" section's URL when one is
            // found.
            string uri = "https://video.example/c/AstroChannel";
            if (CheckInternet()) {
                if (SoftwareUrlLoader.SectionNames == null) { SoftwareUrlLoader.LoadUrls(); }
                if (SoftwareUrlLoader.SectionNames.Length > 0) {
                    for (int i = 0; i < SoftwareUrlLoader.SectionNames.Length; i++) {
                        if (SoftwareUrlLoader.SectionNames[i] == "youtubechannel")
                            uri = SoftwareUrlLoader.WebUrls[i];
                    }
                }
            }
            OpenInBrowser(uri);
        }

        private void vbPrice_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // This link is fixed and is not looked up in SoftwareUrlLoader.
            this.OpenInBrowser("https://apps.example/iphone/leostar-horoscope");
        }

        /// <summary>
        /// Opens the in browser.
        /// </summary>
        /// <param name="uri">The URI.</param>
        private void OpenInBrowser(string uri) {
            // Reads the installed-browser list from the registry, trying the 32-bit view on 64-bit
            // Windows first and then the native key. It prefers Chrome, then Firefox, then Opera,
            // by exact subkey name, and otherwise hands the URI straight to Process.Start.
            if (CheckInternet()) {
                try {
                    RegistryKey clients, browserskey;
                    clients = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Clients\StartMenuInternet");
                    if (clients == null)
                        clients = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Clients\StartMenuInternet");
                    browserskey = clients;
                    // If neither registry key exists, clients is null and this call throws. The
                    // catch below then opens the URI through Process.Start.
                    string[] browsers = browserskey.GetSubKeyNames();
                    if (browsers.Length > 0) {
                        // This is LINQ Contains on the name array, an exact case-sensitive
                        // comparison, so a browser registered under any other spelling falls
                        // through to the plain Process.Start branch.
                        if (browsers.Contains("Google Chrome")) {
                            (new Process { StartInfo = new ProcessStartInfo("chrome", uri) }).Start();
                        } else if (browsers.Contains("FIREFOX.EXE")) {
                            (new Process { StartInfo = new ProcessStartInfo("FIREFOX.EXE", uri) }).Start();
                        } else if (browsers.Contains("Opera")) {
                            (new Process { StartInfo = new ProcessStartInfo("Opera", uri) }).Start();
                        } else {
                            Process.Start(uri);
                        }
                    } else {
                        Process.Start(uri);
                    }
                } catch (Exception ex) {
                    // Any failure in the branch above, whether a missing key or a browser that
                    // fails to start, ends here. An exception thrown by this Process.Start is not
                    // caught in this method.
                    Process.Start(uri);
                }
            } else {
                MessageBox.Show("No Internet Connection !");
            }
        }

        /// <summary>
        /// Checks the internet.
        /// </summary>
        /// <returns></returns>
        private bool CheckInternet() {
            // GetIsNetworkAvailable only reports whether some network connection is up. It does
            // not test that the internet or the link's host can be reached.
            if (NetworkInterface.GetIsNetworkAvailable()) {
                return true;
            } else {
                return false;
            }
        }

        private void InformationBox(object sender, RoutedEventArgs e) {
            // Shows the infoBio resource text in the current language. ShowDialog blocks until the
            // user closes the box.
            MyMessageBox objMsbox = new MyMessageBox();
            objMsbox.lang = this.LanguageCode;
            objMsbox.SetTextBoxText(rm.GetString("infoBio"));
            objMsbox.ShowDialog();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e) {
            // Precondition: the parent must be a Grid, or the cast throws. Clearing its children
            // removes this control along with anything else in that grid.
            Grid frmApps = (Grid)this.Parent;
            frmApps.Children.Clear();
        }
    }
}

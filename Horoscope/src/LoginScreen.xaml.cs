/*
 * Drives a WPF panel that signs a user in to a web API, keeps that session in the local LeoMaster
 * store, and moves tree-shaped rows between per-file local databases and a SQL Server copy. Login,
 * registration and password reset post form-encoded text through CalculationHelpers.PostApiRequest
 * and read a JSON reply whose Status of 1 means success. GlobalState carries the session across
 * the program: DatabasePort 1 marks a signed-in user, and LoginAttempts selects cloud mode (1) or
 * local mode (0), which many data actions check before they run. The currentFile field names the
 * local database that every query targets; LoadFiles, SelectDefaultFile and the combo box handler
 * set it, and suppressEvents stops programmatic rebinding from firing the selection and radio
 * handlers. ApplyFonts depends on the theme that SetLanguage loads, so SetLanguage has to run
 * first.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using DallaRa;
using Newtonsoft;
using Newtonsoft.Json;

namespace Horoscope
{
    ///
    /// Interaction logic for LoginScreen.xaml
    ///

    public sealed partial class LoginScreen : UserControl
    {
        /// <summary>
        /// Language index passed to GlobalState.SetLanguageByIndex here, and passed to
        /// GroupManager.ApplyDisplayMode when the group manager opens.
        /// </summary>
        public byte Language;
        /// <summary>
        /// Font set built by GlobalState.BuildControlFontScheme in ApplyLanguage. It stays null
        /// until then, and ApplyFonts reads TextFamily25 from it.
        /// </summary>
        private ThemePalette theme;
        private ResourceManager resourceManager;

        /// <summary>
        /// Supplies PostApiRequest for every web call in this screen. Its static Label also holds
        /// the folder that the constructor sets and that the local file paths are built from.
        /// </summary>
        private CalculationHelpers helpers = new CalculationHelpers();
        /// <summary>
        /// Point size that ApplyFonts gives to nearly every control; only RegisterTitleText uses a
        /// fixed 16 instead.
        /// </summary>
        private int fontSize = 14;
        /// <summary>
        /// The selected path with one leading backslash, taken as currentPath without its first
        /// character. GetLocalEntries and DownloadCloudData copy it into savedDirNamePath.
        /// </summary>
        private string dirNamePath = "";
        /// <summary>
        /// Items bound to GroupComboBox in local mode. Each item is a file name with two
        /// backslashes in front, so a Main.db file is listed as two backslashes followed by Main.
        /// </summary>
        private ArrayList fileList = new ArrayList();
        /// <summary>
        /// Reset to "0" by LoadFiles and SelectDefaultFile whenever a file is loaded, and copied
        /// into savedDirNoPath before the tree is read.
        /// </summary>
        private string dirNoPath = "0";
        /// <summary>
        /// Two backslashes plus the file name after a combo selection; LoadFiles and
        /// SelectDefaultFile clear it to an empty string.
        /// </summary>
        private string currentPath = "";
        private string rootPath;
        /// <summary>
        /// DirNo from which the tree queries start. GroupComboBox_SelectionChanged resets it to 0
        /// each time a file is picked.
        /// </summary>
        private int currentDirNo;
        /// <summary>
        /// Sub-directory names for the combo box. LoadSubDirectories fills it with only those names
        /// that begin with a backslash.
        /// </summary>
        private ArrayList subDirList = new ArrayList();
        private bool isRootLevel = false;
        /// <summary>
        /// Selected database name with all backslashes removed. Queries reach that database as Data
        /// followed by a backslash and this name, and file operations add .db to it.
        /// </summary>
        private string currentFile = "";
        private string selectedPath;
        /// <summary>
        /// Set around programmatic ItemsSource and radio changes so that
        /// GroupComboBox_SelectionChanged and LocalRadio_Checked return early. Rebinding clears the
        /// selection, and without the flag the combo handler would call ToString on a null item.
        /// </summary>
        private bool suppressEvents = false;
        private bool subDirsLoaded = false;
        public bool IsReady = false;
        /// <summary>
        /// File that LocalRadio_Checked hands to SwitchFile. The initial "*" passes through
        /// LoadFiles unchanged into currentFile, and GroupButton_Click refuses that value.
        /// </summary>
        public string DefaultFile = "*";
        /// <summary>
        /// Copies of currentFile, dirNamePath and dirNoPath, taken by GetLocalEntries and
        /// DownloadCloudData before they read or replace the tree.
        /// </summary>
        private string savedFileName = "";
        private string savedDirNamePath = "";
        private string savedDirNoPath = "";
        /// <summary>
        /// Code returned by the forgot-password request. VerifyOtpButton_Click compares the typed
        /// code with it, and SubmitResetButton_Click sends it back as the code field.
        /// </summary>
        private string otpCode = "";

        public LoginScreen()
        {
            InitializeComponent();
            // CalculationHelpers.Label is static, so this assignment sets the folder for every
            // user of that class. LoadFiles and DeleteLocalData build their file paths from it.
            CalculationHelpers.Label = GlobalFunction.SetDBPath;
        }

        ///
        /// Sets the language and initializes the controls
        ///

        public void SetLanguage(byte language) 
        {
            // The index is stored before ApplyLanguage reads it. Calling this again with another
            // index restyles every control.
            this.Language = language;
            ApplyLanguage();
        }

        /// <summary>
        /// Loads the resources and the font set for Language, then restyles the controls. The theme
        /// has to be built before ApplyFonts, which reads theme.TextFamily25 and would fail on a
        /// null theme. ApplyColors reads GlobalState.FontScheme directly rather than the theme
        /// field.
        /// </summary>
        private void ApplyLanguage() {
            this.resourceManager = GlobalState.SetLanguageByIndex(this.Language);
            this.theme = GlobalState.BuildControlFontScheme();
            ApplyFonts();
            ApplyColors();
        }

        ///
        /// This function sets colors of the controls
        ///

        private void ApplyColors() {
            // Colours follow one scheme. Buttons use ThemeColor14 behind ThemeColor15 text, the
            // radios and the path and group boxes use 02 behind 03, labels use 05, and input boxes
            // use 19 behind 20. Each call creates fresh brushes, so the repeat calls from
            // SwitchFile and SelectDefaultFile replace the earlier ones.
            this.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
            this.OpenBirthButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            this.OpenBirthButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            this.LoginButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            this.LoginButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            this.LogoutButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            this.LogoutButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            this.GroupButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            this.GroupButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            this.BirthButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            this.BirthButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            this.RegisterButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            this.RegisterButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            this.RegisterCancelButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            this.RegisterCancelButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            this.RegisterSubmitButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            this.RegisterSubmitButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            this.DownloadButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            this.DownloadButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            this.UploadButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            this.UploadButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            this.SyncButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            this.SyncButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            this.AccountButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            this.AccountButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            this.DeleteCloudButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            this.DeleteCloudButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            this.DeleteLocalButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            this.DeleteLocalButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            this.ClearLogButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            this.ClearLogButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            this.RenameButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            this.RenameButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);

            this.CloudRadio.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            this.CloudRadio.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor02);

            this.LocalRadio.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            this.LocalRadio.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor02);

            this.GroupComboBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            this.PathBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            this.PathBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor02);
            this.GroupComboBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor02);

            this.UsernameLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            this.PasswordLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

            this.ForgotPasswordText.Foreground = new SolidColorBrush(Colors.Blue);

            this.VerifyOtpButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            this.VerifyOtpButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            this.CloseForgotButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            this.CloseForgotButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            this.SubmitResetButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            this.SubmitResetButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
            this.CancelResetButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
            this.CancelResetButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);

            this.UsernameBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            this.UsernameBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            this.LoginPasswordBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            this.LoginPasswordBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            this.NewPasswordBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            this.NewPasswordBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            this.ConfirmPasswordBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            this.ConfirmPasswordBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            this.OtpBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            this.OtpBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            this.NameBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            this.NameBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            this.MobileBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            this.MobileBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            this.EmailBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            this.EmailBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            this.RegPasswordBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            this.RegPasswordBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            this.RegConfirmBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor19);
            this.RegConfirmBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);

            this.UserNameText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            this.MobileText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
            this.EmailText.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
        }

        ///
        /// This function sets font properties of the controls
        ///

        private void ApplyFonts() {
            // Every text control gets the theme's TextFamily25 and the fontSize field. The size is
            // cast to double because FontSize is a double property.
            this.TitleText.FontFamily = this.theme.TextFamily25;
            this.TitleText.FontSize = (double)this.fontSize;

            this.OpenBirthButton.FontFamily = this.theme.TextFamily25;
            this.OpenBirthButton.FontSize = (double)this.fontSize;

            this.LoginButton.FontFamily = this.theme.TextFamily25;
            this.LoginButton.FontSize = (double)this.fontSize;

            this.LogoutButton.FontFamily = this.theme.TextFamily25;
            this.LogoutButton.FontSize = (double)this.fontSize;

            this.GroupButton.FontFamily = this.theme.TextFamily25;
            this.GroupButton.FontSize = (double)this.fontSize;

            this.BirthButton.FontFamily = this.theme.TextFamily25;
            this.BirthButton.FontSize = (double)this.fontSize;
            this.RegisterButton.FontFamily = this.theme.TextFamily25;
            this.RegisterButton.FontSize = (double)this.fontSize;

            this.RegisterCancelButton.FontFamily = this.theme.TextFamily25;
            this.RegisterCancelButton.FontSize = (double)this.fontSize;
            this.RegisterSubmitButton.FontFamily = this.theme.TextFamily25;
            this.RegisterSubmitButton.FontSize = (double)this.fontSize;

            this.ForgotPasswordText.FontFamily = this.theme.TextFamily25;
            this.ForgotPasswordText.FontSize = (double)this.fontSize;

            this.DownloadButton.FontSize = (double)this.fontSize;
            this.DownloadButton.FontFamily = this.theme.TextFamily25;

            this.UploadButton.FontSize = (double)this.fontSize;
            this.UploadButton.FontFamily = this.theme.TextFamily25;

            this.SyncButton.FontSize = (double)this.fontSize;
            this.SyncButton.FontFamily = this.theme.TextFamily25;

            this.AccountButton.FontSize = (double)this.fontSize;
            this.AccountButton.FontFamily = this.theme.TextFamily25;

            this.DeleteCloudButton.FontSize = (double)this.fontSize;
            this.DeleteCloudButton.FontFamily = this.theme.TextFamily25;

            this.DeleteLocalButton.FontSize = (double)this.fontSize;
            this.DeleteLocalButton.FontFamily = this.theme.TextFamily25;

            this.ClearLogButton.FontSize = (double)this.fontSize;
            this.ClearLogButton.FontFamily = this.theme.TextFamily25;

            this.RenameButton.FontSize = (double)this.fontSize;
            this.RenameButton.FontFamily = this.theme.TextFamily25;

            this.CloudRadio.FontFamily = this.theme.TextFamily25;
            this.CloudRadio.FontSize = (double)this.fontSize;

            this.LocalRadio.FontFamily = this.theme.TextFamily25;
            this.LocalRadio.FontSize = (double)this.fontSize;

            this.GroupComboBox.FontFamily = this.theme.TextFamily25;
            this.PathBox.FontFamily = this.theme.TextFamily25;
            this.PathBox.FontSize = (double)this.fontSize;
            this.GroupComboBox.FontSize = (double)this.fontSize;

            this.UsernameLabel.FontSize = (double)this.fontSize;
            this.UsernameLabel.FontFamily = this.theme.TextFamily25;
            this.PasswordLabel.FontSize = (double)this.fontSize;
            this.PasswordLabel.FontFamily = this.theme.TextFamily25;
            this.OtpLabel.FontSize = (double)this.fontSize;
            this.OtpLabel.FontFamily = this.theme.TextFamily25;
            this.NewPasswordLabel.FontSize = (double)this.fontSize;
            this.NewPasswordLabel.FontFamily = this.theme.TextFamily25;
            this.ConfirmPasswordLabel.FontSize = (double)this.fontSize;
            this.ConfirmPasswordLabel.FontFamily = this.theme.TextFamily25;

            this.UsernameBox.FontSize = (double)this.fontSize;
            this.UsernameBox.FontFamily = this.theme.TextFamily25;
            this.LoginPasswordBox.FontSize = (double)this.fontSize;
            this.LoginPasswordBox.FontFamily = this.theme.TextFamily25;
            this.OtpBox.FontSize = (double)this.fontSize;
            this.OtpBox.FontFamily = this.theme.TextFamily25;
            this.NewPasswordBox.FontSize = (double)this.fontSize;
            this.NewPasswordBox.FontFamily = this.theme.TextFamily25;
            this.ConfirmPasswordBox.FontSize = (double)this.fontSize;
            this.ConfirmPasswordBox.FontFamily = this.theme.TextFamily25;

            this.VerifyOtpButton.FontFamily = this.theme.TextFamily25;
            this.VerifyOtpButton.FontSize = (double)this.fontSize;
            this.CloseForgotButton.FontFamily = this.theme.TextFamily25;
            this.CloseForgotButton.FontSize = (double)this.fontSize;
            this.SubmitResetButton.FontFamily = this.theme.TextFamily25;
            this.SubmitResetButton.FontSize = (double)this.fontSize;
            this.CancelResetButton.FontFamily = this.theme.TextFamily25;
            this.CancelResetButton.FontSize = (double)this.fontSize;

            // The register title is the only control given a fixed size, 16, instead of fontSize.
            this.RegisterTitleText.FontSize = 16;
            this.RegisterTitleText.FontFamily = this.theme.TextFamily25;
            this.NameLabel.FontSize = (double)this.fontSize;
            this.NameLabel.FontFamily = this.theme.TextFamily25;
            this.MobileLabel.FontSize = (double)this.fontSize;
            this.MobileLabel.FontFamily = this.theme.TextFamily25;
            this.EmailLabel.FontSize = (double)this.fontSize;
            this.EmailLabel.FontFamily = this.theme.TextFamily25;
            this.RegPasswordLabel.FontSize = (double)this.fontSize;
            this.RegPasswordLabel.FontFamily = this.theme.TextFamily25;
            this.RegConfirmLabel.FontSize = (double)this.fontSize;
            this.RegConfirmLabel.FontFamily = this.theme.TextFamily25;

            this.NameBox.FontSize = (double)this.fontSize;
            this.NameBox.FontFamily = this.theme.TextFamily25;
            this.MobileBox.FontSize = (double)this.fontSize;
            this.MobileBox.FontFamily = this.theme.TextFamily25;
            this.EmailBox.FontSize = (double)this.fontSize;
            this.EmailBox.FontFamily = this.theme.TextFamily25;
            this.RegPasswordBox.FontSize = (double)this.fontSize;
            this.RegPasswordBox.FontFamily = this.theme.TextFamily25;
            this.RegConfirmBox.FontSize = (double)this.fontSize;
            this.RegConfirmBox.FontFamily = this.theme.TextFamily25;

            this.UserNameText.FontFamily = this.theme.TextFamily25;
            this.UserNameText.FontSize = (double)this.fontSize;
            this.MobileText.FontFamily = this.theme.TextFamily25;
            this.MobileText.FontSize = (double)this.fontSize;
            this.EmailText.FontFamily = this.theme.TextFamily25;
            this.EmailText.FontSize = (double)this.fontSize;
        }

        ///
        /// This internal function checks if user has internet connection
        ///

        [DllImport("wininet.dll")]
        private static extern bool InternetGetConnectedState(
            out int description, int reservedValue);

        ///
        /// This public function check if user has internet connection
        ///

        public static bool IsOnline() {
            int desc;
            // Calls the Windows wininet InternetGetConnectedState. The connection flags written to
            // desc are ignored, and only the boolean result is returned. A true result reflects
            // Windows' view of the machine's connection, not whether the API server answers, so
            // callers still check the reply text.
            return InternetGetConnectedState(out desc, 0);
        }

        ///
        /// When login button is clicked then log in on the server and save the login details locally
        ///

        private void LoginButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            // Login runs only when IsOnline reports a connection. When offline, it shows a message
            // and changes nothing.
            bool flag = IsOnline();

            if (flag == true) {
                Mouse.OverrideCursor = Cursors.Wait;

                string s = "username=" + UsernameBox.Text + "&password=" + LoginPasswordBox.Password;
                string webFileContent = this.helpers.PostApiRequest("GetLoginDetail", s);
                // An empty reply, or one that starts with "error", is shown as it is and the
                // method returns. The wait cursor is reset first because the reset at the end of
                // the method is skipped on this path.
                if (webFileContent.Length == 0 || webFileContent.StartsWith("error")) {
                    Mouse.OverrideCursor = null;
                    MessageBox.Show(webFileContent);
                    return;
                }
                // Login replies are a JSON array. Element 0 carries Status and Message, and on
                // success element 1 carries the user record.
                var jsonObject = JsonConvert.DeserializeObject(webFileContent);
                var jsonResult = (Newtonsoft.Json.Linq.JArray)jsonObject;

                // Status 1 means success. Any other value shows the server's Message and leaves
                // the stored login data untouched.
                int response = (int)((Newtonsoft.Json.Linq.JObject)jsonResult[0]).GetValue("Status");
                string responseMessage = (string)((Newtonsoft.Json.Linq.JObject)jsonResult[0]).GetValue("Message");

                if (response == 1) {
                    // The user record is copied into GlobalState as written: Email goes into
                    // CurrentUserCity and StartPageName, Mobile into CurrentUserName, and Name
                    // into CurrentUserState. Later code relies on this mapping; for example,
                    // CurrentUserName is the mobile number that sync, upload and delete send or
                    // match against UserMobile.
                    GlobalState.CurrentUserCity = (string)((Newtonsoft.Json.Linq.JObject)jsonResult[1]).GetValue("Email");
                    GlobalState.CurrentUserName = (string)((Newtonsoft.Json.Linq.JObject)jsonResult[1]).GetValue("Mobile");
                    GlobalState.CurrentUserState = (string)((Newtonsoft.Json.Linq.JObject)jsonResult[1]).GetValue("Name");

                    // DatabasePort set to 1 is the signed-in flag that RefreshLoginView tests, and
                    // LogoutButton_Click sets it back to 0.
                    GlobalState.DatabasePort = 1;
                    GlobalState.StartPageName = (string)((Newtonsoft.Json.Linq.JObject)jsonResult[1]).GetValue("Email");

                    // LoginDetail is cleared before the insert, so the table holds only the row
                    // this sign-in writes.
                    string cmds = "Delete from LoginDetail";
                    DBModule.GetExecuteNonQuery(cmds, "LeoMaster", true);

                    // Parameter names @p1 to @p5 are generated to match the placeholders in order.
                    // valueArray fills them as Name, MobileNo, EmailID, LoginStatus and
                    // IsCloudSelected, and LoginAttempts is stored as the cloud choice.
                    cmds = "insert into LoginDetail(Name,MobileNo,EmailID,LoginStatus,IsCloudSelected) values(@p1,@p2,@p3,@p4,@p5)";
                    string[] pNamesArr = new string[5];
                    for (int i = 0; i < pNamesArr.Length; i++) {
                        pNamesArr[i] = "@p" + (i + 1);
                    }

                    object[] valueArray = new Object[pNamesArr.Length];
                    valueArray[0] = GlobalState.CurrentUserState;
                    valueArray[1] = GlobalState.CurrentUserName;
                    valueArray[2] = GlobalState.CurrentUserCity;
                    valueArray[3] = GlobalState.DatabasePort;
                    valueArray[4] = GlobalState.LoginAttempts;

                    DBModule.GetExecuteNonQuery(cmds, pNamesArr, valueArray, "LeoMaster", true);
                    RefreshLoginView(); // bind login details
                } else {
                    MessageBox.Show(responseMessage);
                }

                Mouse.OverrideCursor = null;
            } else {
                MessageBox.Show("Please check your Internet Connection");
            }
        }

        ///
        /// This public function set login detail on control
        ///

        public void RefreshLoginView() {
            // Chooses the view from GlobalState alone, so it needs no arguments after login, after
            // logout or at start-up. DatabasePort 1 shows MainPanel filled with name, mobile and
            // email; any other value shows the login form.
            if (GlobalState.DatabasePort == 1) {
                MainPanel.Visibility = Visibility.Visible; // Login Panel
                LoginViewbox.Visibility = Visibility.Collapsed; // Login Form

                // Bind Loign Detail
                this.UserNameText.Text = GlobalState.CurrentUserState; // Name 
                this.MobileText.Text = GlobalState.CurrentUserName; // Mobile
                this.EmailText.Text = GlobalState.CurrentUserCity; // EmailID

                if (GlobalState.LoginAttempts == 1) {
                    // suppressEvents wraps the radio change so LocalRadio_Checked returns early.
                    // The stored mode is shown without rewriting LoginDetail or switching files.
                    suppressEvents = true;
                    CloudRadio.IsChecked = true;
                    suppressEvents = false;
                } else {
                    suppressEvents = true;
                    LocalRadio.IsChecked = true;
                    suppressEvents = false;
                }
            } else {
                MainPanel.Visibility = Visibility.Collapsed;
                LoginViewbox.Visibility = Visibility.Visible;
            }
        }

        ///
        /// When sync button is clicked
        ///

        private void SyncButton_Click(object sender, RoutedEventArgs e) {
            SyncData();
        }

        ///
        /// This function synchronizes the local data with the server
        ///

        private void SyncData() {
            // check if cloud is selected then only proceed
            if (GlobalState.LoginAttempts == 1) {
                // Sync runs only in local mode, that is, when LoginAttempts is not 1, because it
                // replaces the local tables with the server's reply.
                MessageBox.Show("Please select 'Use Local Data'");
                return;
            }
            
            // confirm for proceed
            MessageBoxResult res = MessageBox.Show("Do you want to start process?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (res == MessageBoxResult.Yes) {
                bool flag = IsOnline();

                //If due to any error like under maintenance server gives some error, no deletion of Log file will occur
                if (flag == true) {
                    Mouse.OverrideCursor = Cursors.Wait;

                    // Get all directories
                    DirectoryEntry[] tableInternalDataArray = this.GetLocalEntries();
                    LogEntry[] tableInternalDataLogArray = this.GetLogEntries();

                    // The local subtree from GetLocalEntries is sent as JSON in the list field.
                    // GetLocalEntries also rewrites any '%' in SubDirDetail to ':' in the local
                    // database before the tree is sent.
                    string usersData = JsonConvert.SerializeObject(tableInternalDataArray);
                    string usersDataLog = JsonConvert.SerializeObject(tableInternalDataLogArray);

                    // CurrentUserName, the mobile number stored at login, is sent as username.
                    string webContent = "username=" + GlobalState.CurrentUserName + "&list=" + usersData + "&deletelist=" + usersDataLog;

                    // post to server and get response
                    string content = this.helpers.PostApiRequest("SynchAppdata", webContent);

                    // proceed when server response has some data
                    if (content.Length > 2 && !content.StartsWith("error")) {
                        // This block is reached only when the reply is longer than two characters
                        // and is not an error. An empty JSON array [] has exactly two characters,
                        // so it ends in Sync failed.
                        var jsonObject = JsonConvert.DeserializeObject(content);
                        var jsonResult = (Newtonsoft.Json.Linq.JArray)jsonObject;

                        int response = (int)((Newtonsoft.Json.Linq.JObject)jsonResult[0]).GetValue("Status");
                        string responseMessage = (string)((Newtonsoft.Json.Linq.JObject)jsonResult[0]).GetValue("Message");

                        // proceed when reposnse is fine
                        if (response == 1) {
                            // Element 1 of the reply is the server's row list. On Status 1 it
                            // fully replaces the local data.
                            var jsonUserResult = (Newtonsoft.Json.Linq.JArray)jsonResult[1];

                            //clear LeoPalmData Table
                            string cmds = "Delete From LeoPalmData";
                            // LeoPalmData and LeoPalmDataLog are both emptied before the inserts,
                            // so the rows from the reply never pile up on top of old ones.
                            DBModule.GetExecuteNonQuery(cmds, "Data\\" + currentFile, false);

                            //clear LeoPalmDataLog Table
                            cmds = "Delete From LeoPalmDataLog";
                            DBModule.GetExecuteNonQuery(cmds, "Data\\" + currentFile, false);

                            cmds = "Insert into LeoPalmData(DirNo,SubDirNo,SubDirName,SubDirDetail,Buffer,ModifyDate) values(@p1,@p2,@p3,@p4,@p5,@p6)";
                            // Each reply row is inserted with its DirNo, SubDirNo, SubDirName,
                            // SubDirDetail, Buffer and ModifyDate. The BufferImg column is not
                            // written.
                            for (int i = 0; i < jsonUserResult.Count; i++) {
                                string[] pNamesArr1 = new string[6];
                                for (int k = 0; k < pNamesArr1.Length; k++) {
                                    pNamesArr1[k] = "@p" + (k + 1);
                                }

                                object[] valueArray1 = new Object[pNamesArr1.Length];

                                valueArray1[0] = (int)((Newtonsoft.Json.Linq.JObject)jsonUserResult[i]).GetValue("DirNo");
                                valueArray1[1] = (int)((Newtonsoft.Json.Linq.JObject)jsonUserResult[i]).GetValue("SubDirNo");
                                valueArray1[2] = (string)((Newtonsoft.Json.Linq.JObject)jsonUserResult[i]).GetValue("SubDirName");
                                valueArray1[3] = (string)((Newtonsoft.Json.Linq.JObject)jsonUserResult[i]).GetValue("SubDirDetail");
                                valueArray1[4] = (string)((Newtonsoft.Json.Linq.JObject)jsonUserResult[i]).GetValue("Buffer");
                                valueArray1[5] = (string)((Newtonsoft.Json.Linq.JObject)jsonUserResult[i]).GetValue("ModifyDate");

                                DBModule.GetExecuteNonQuery(cmds, pNamesArr1, valueArray1, "Data\\" + currentFile, false);
                            }

                            MessageBox.Show("Done..");
                        } else {
                            MessageBox.Show(responseMessage);
                        }
                    } else {
                        MessageBox.Show("Sync failed.");
                    }

                    Mouse.OverrideCursor = null;
                } else {
                    MessageBox.Show("Please check your Internet Connection");
                }
            }
        }

        /// <summary>
        /// This button and BirthButton open the same birth-details view through OpenBirthDetails.
        /// </summary>
        private void OpenBirthButton_Click(object sender, RoutedEventArgs e) {
            OpenBirthDetails();
        }

        private void BirthButton_Click(object sender, RoutedEventArgs e) {
            OpenBirthDetails();
        }

        private void OpenBirthDetails() {
            // The calls below use both results, so this screen has to be hosted inside a
            // BirthDetails within a FrmShow.
            BirthDetails birthDetails = ArrayHelpers.FindAncestor<BirthDetails>(this);

            FrmShow frmShow = ArrayHelpers.FindAncestor<FrmShow>(this);
            birthDetails.AlternateViewbox.Visibility = Visibility.Visible;

            // Cloud mode shows the cloud save button and local mode shows the cloud open button,
            // so exactly one of the two is visible.
            if (GlobalState.LoginAttempts == 1) {
                birthDetails.cloudSaveButton.Visibility = Visibility.Visible;
                birthDetails.cloudOpenButton.Visibility = Visibility.Collapsed;
            } else {
                birthDetails.cloudSaveButton.Visibility = Visibility.Collapsed;
                birthDetails.cloudOpenButton.Visibility = Visibility.Visible;
            }

            // The active set index comes from Native1Button's content, so that content must be
            // numeric text from 0 to 255 for Convert.ToByte to succeed.
            birthDetails.SetActiveSetIndex(System.Convert.ToByte(frmShow.Native1Button.Content));

            // GlobalState.neg holds the mode the birth details were last loaded for. The file is
            // reloaded only when LoginAttempts differs from it, and neg is then updated so that
            // reopening in the same mode skips the reload. In local mode, currentFile is first
            // passed on through NetworkShareHost.
            if (GlobalState.neg != GlobalState.LoginAttempts) {
                if (GlobalState.LoginAttempts == 1) {
                    birthDetails.Init_File_OnCloud();
                } else {
                    GlobalState.NetworkShareHost = currentFile;
                    birthDetails.Init_File_OnLocal();
                }

                GlobalState.neg = GlobalState.LoginAttempts;
            }

            // Removing this control from contentGrid closes the login screen and leaves the birth
            // details on show.
            birthDetails.contentGrid.Children.Remove(this);
        }

        ///
        /// When any item is selected from Directory(File) then bind sub directory
        ///

        private void GroupComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Guard for programmatic rebinding: setting ItemsSource to null clears the selection
            // and raises this event with no item selected.
            if (suppressEvents == true) {
                return;
            }

            // Example: selecting the item made of two backslashes and Main gives currentFile Main
            // and currentPath two backslashes plus Main. It also gives dirNamePath one backslash
            // plus Main, and currentDirNo 0.
            this.currentFile = this.GroupComboBox.SelectedItem.ToString().Replace("\\", "").Trim();
            this.currentPath = "\\\\" + this.currentFile;
            this.PathBox.Text = this.currentPath;
            this.selectedPath = this.currentPath;
            this.dirNamePath = this.currentPath.Substring(1);
            this.currentDirNo = 0;
        }

        /// <summary>
        /// Lists the children of currentDirNo in the given file and swaps them into GroupComboBox.
        /// Only names that start with a backslash are kept, and the list is sorted again after
        /// filtering. rootPath becomes two backslashes plus the file, and isRootLevel drops to
        /// false.
        /// </summary>
        public void LoadSubDirectories(string file) {
            subDirsLoaded = true;
            this.subDirList.Clear();
            string sql = "Select SubDirName from LeoPalmData where DirNo=" + this.currentDirNo + " order by SubDirName";
            DataTable dtSubDirUser = DBModule.GetDataTable(sql, "Data\\" + file, false);

            for (int i = 0; i < dtSubDirUser.Rows.Count; i++) {
                if (dtSubDirUser.Rows[i]["SubDirName"].ToString().StartsWith("\\")) {
                    this.subDirList.Add(dtSubDirUser.Rows[i]["SubDirName"]);
                }
            }

            this.subDirList.Sort();
            suppressEvents = true;
            this.GroupComboBox.ItemsSource = null;
            this.GroupComboBox.ItemsSource = this.subDirList;
            this.rootPath = "\\\\" + file;
            suppressEvents = false;
            isRootLevel = false;
        }

        ///
        /// bind all database files into dropdown
        ///

        private void LoadFiles(string file) {
            // Builds the file list from every .db file in the Data folder under
            // CalculationHelpers.Label. Example: a path ending in Data and Main.db splits on
            // backslashes to Main.db, then on '.' to Main, and is listed as two backslashes plus
            // Main. A name with more dots, such as a.b.db, is listed as a.
            string text = CalculationHelpers.Label + "//Data";
            string[] files = Directory.GetFiles(text, "*.db");
            fileList.Clear();

            foreach (string item in files) {
                string[] array = item.Split(new Char[] { '\\' });
                fileList.Add("\\\\" + array[array.Length - 1].Split(new Char[] { '.' })[0]);
            }

            // Sorting happens before the combo box is rebound under suppressEvents. If file is not
            // in the list, no item ends up selected, but PathBox and currentFile still take it,
            // with the backslashes stripped from currentFile.
            fileList.Sort();
            suppressEvents = true;
            GroupComboBox.ItemsSource = null;
            GroupComboBox.ItemsSource = fileList;
            GroupComboBox.SelectedItem = file;
            suppressEvents = false;
            isRootLevel = true;
            PathBox.Text = file;
            currentPath = "";
            dirNoPath = "0";
            currentFile = file.Replace("\\", "");
        }

        ///
        /// This public function calls when user change the 'File' from setting module
        ///

        public void SwitchFile(string file) {
            // Starts from a new, empty list and clears suppressEvents before LoadFiles runs;
            // LoadFiles sets the flag again around its own rebinding. The colours are reapplied
            // afterwards.
            this.fileList = new ArrayList();
            suppressEvents = false;
            this.LoadFiles(file);
            ApplyColors();
        }

        ///
        /// This public function calls when user clear all data or delete database
        ///

        public void SelectDefaultFile() {
            // The combo box holds a single entry: two backslashes plus GlobalState.ServerMessage,
            // which FetchServerMessage or a cloud rename sets before this runs. Selecting index 0
            // under suppressEvents makes GroupComboBox.Text that entry, and PathBox copies it.
            // currentFile copies it too, without the backslashes.
            fileList.Clear();
            fileList.Add("\\\\" + GlobalState.ServerMessage);
            fileList.Sort();
            suppressEvents = true;
            GroupComboBox.ItemsSource = null;
            GroupComboBox.ItemsSource = fileList;
            GroupComboBox.SelectedIndex = 0;
            suppressEvents = false;
            isRootLevel = true;
            PathBox.Text = GroupComboBox.Text;
            currentPath = "";
            dirNoPath = "0";
            currentFile = GroupComboBox.Text.Replace("\\", "");
            ApplyColors();
        }

        /// <summary>
        /// Depth-first walk. For each child row of dirNo with SubDirNo above 0, it appends that
        /// SubDirNo and a comma to list, then recurses into that child. The tree must have no
        /// cycles, because a SubDirNo that leads back to an ancestor would recurse without end.
        /// </summary>
        private void CollectSubDirNos(int dirNo, ref string list) {
            string sql = "Select * from LeoPalmData where DirNo=" + dirNo + " and SubDirNo>0 order by SubDirName";
            DataTable tbl = new DataTable();
            tbl = DBModule.GetDataTable(sql, "Data\\" + currentFile, false);

            for (int i = 0; i < tbl.Rows.Count; i++) {
                list = list + tbl.Rows[i]["SubDirNo"].ToString() + ",";
                CollectSubDirNos(System.Convert.ToInt32(tbl.Rows[i]["SubDirNo"]), ref list);
            }
        }

        ///
        /// This internal function returs all directories and sub directories
        ///

        internal DirectoryEntry[] GetLocalEntries() {
            // Returns the rows of the subtree under currentDirNo in currentFile. Example: DirNo 0
            // has children 5 and 7, and 5 has child 9. The walk builds 0,5,9,7 (with the trailing
            // comma removed), and one query then fetches DirNo in (0,5,9,7). With no children, it
            // falls back to the rows whose DirNo is currentDirNo.
            string text = "";
            this.savedFileName = currentFile;
            this.savedDirNamePath = this.dirNamePath;
            this.savedDirNoPath = this.dirNoPath;
            string variable = "";

            string sql = "Select * from LeoPalmData where DirNo=" + this.currentDirNo + " and SubDirNo>0 order by SubDirName";
            DataTable tbl = new DataTable();
            tbl = DBModule.GetDataTable(sql, "Data\\" + currentFile, false);

            if (tbl.Rows.Count > 0) {
                text = text + (variable + this.currentDirNo) + ",";

                for (int i = 0; i < tbl.Rows.Count; i++) {
                    text = text + (tbl.Rows[i]["SubDirNo"].ToString() + ",");
                    CollectSubDirNos(System.Convert.ToInt32(tbl.Rows[i]["SubDirNo"]), ref text);
                }

                // Removes the trailing comma left by the last append so the IN list parses.
                text = text.Substring(0, text.Length - 1);
                sql = "Select * from LeoPalmData where DirNo in (" + text + ") order by SubDirName";
                tbl = new DataTable();
                tbl = DBModule.GetDataTable(sql, "Data\\" + currentFile, false);
            } else {
                sql = "Select * from LeoPalmData where DirNo=" + this.currentDirNo + " order by SubDirName";
                tbl = new DataTable();
                tbl = DBModule.GetDataTable(sql, "Data\\" + currentFile, false);
            }

            // define the structure in which particular row will hold values
            DirectoryEntry[] tableInternalDataArray = new DirectoryEntry[tbl.Rows.Count];

            for (int i = 0; i < tbl.Rows.Count; i++) {
                string text2 = tbl.Rows[i]["SubDirDetail"].ToString();

                // due to xml error(in desktop) insert ':' here in place of '%' (where '%' contain in detail)
                if (text2.Contains('%')) {
                    // The corrected text is written back to the row, matched on DirNo, SubDirNo
                    // and SubDirName. Reading the tree therefore changes the local database, and
                    // the returned entry carries the same corrected text.
                    text2 = text2.Replace('%', ':');
                    sql = "Update LeoPalmData set SubDirDetail=@p1 where DirNo=@p2 and SubDirNo=@p3 and SubDirName=@p4";
                    string[] pNamesArr = new string[4];
                    for (int k = 0; k < pNamesArr.Length; k++) {
                        pNamesArr[k] = "@p" + (k + 1);
                    }

                    object[] valueArray = new object[pNamesArr.Length];
                    valueArray[0] = text2;
                    valueArray[1] = System.Convert.ToInt32(tbl.Rows[i]["DirNo"]);
                    valueArray[2] = System.Convert.ToInt32(tbl.Rows[i]["SubDirNo"]);
                    valueArray[3] = tbl.Rows[i]["SubDirName"].ToString();
                    DBModule.GetExecuteNonQuery(sql, pNamesArr, valueArray, "Data\\" + currentFile, false);
                }

                // Only DirNo, SubDirNo, SubDirName, SubDirDetail and ModifyDate are set on each
                // entry; Buffer and BufferImg are not copied.
                tableInternalDataArray[i] = new DirectoryEntry();
                tableInternalDataArray[i].DirNo = System.Convert.ToInt32(tbl.Rows[i]["DirNo"]);
                tableInternalDataArray[i].SubDirNo = System.Convert.ToInt32(tbl.Rows[i]["SubDirNo"]);
                tableInternalDataArray[i].SubDirName = tbl.Rows[i]["SubDirName"].ToString();
                tableInternalDataArray[i].SubDirDetail = text2;
                tableInternalDataArray[i].ModifyDate = tbl.Rows[i]["ModifyDate"].ToString();
            }

            return tableInternalDataArray;
        }

        internal LogEntry[] GetLogEntries() {
            string text = "Select * from LeoPalmDataLog order by SubDirName";
            DataTable tbl = new DataTable();
            tbl = DBModule.GetDataTable(text, "Data\\" + currentFile, false);

            return new LogEntry[0];
        }

        ///
        /// download cloud data into the local database
        ///

        private void DownloadCloudData() {
            // used for sql query
            string cmds;

            // The download needs a connection, local mode (LoginAttempts 0) and a non-empty
            // PathBox.
            bool flag = IsOnline();

            if (flag == true) {
                // proceed only when user is selecting local data
                if (GlobalState.LoginAttempts == 0) {
                    // return when database file name is null
                    if (this.PathBox.Text == "") {
                        MessageBox.Show("Please select same filename.");
                        return;
                    } else {
                        // get main db and selected db
                        GlobalState.FetchServerMessage();

                        // When the file shown is not the server's file, a database named after
                        // ServerMessage is created with both tables, and currentFile switches to
                        // it. These steps run before the confirmation below. The comparison uses
                        // two backslashes plus ServerMessage, the form the combo box shows.
                        if (this.PathBox.Text != "\\\\" + GlobalState.ServerMessage) {
                            // create datafile if not exists
                            string path = GlobalState.InstallFolder + "\\DataBase\\Data\\" + GlobalState.ServerMessage.Replace("\\", "") + ".db";
                            DBModule.CreateSqLiteDB(path);

                            //create table in datafile
                            cmds = "CREATE TABLE LeoPalmData(DirNo NUMERIC,SubDirName TEXT,SubDirNo NUMERIC,SubDirDetail TEXT,Buffer TEXT,BufferImg BLOB,ModifyDate TEXT)";
                            string str = "Data\\" + GlobalState.ServerMessage.Replace("\\", "");

                            DBModule.GetExecuteNonQuery(cmds, str, false);

                            //create table LeoPlamDataLog in datafile
                            cmds = "CREATE TABLE LeoPalmDataLog(DirNo NUMERIC,SubDirName TEXT,SubDirNo NUMERIC,SubDirDetail TEXT,Buffer TEXT,BufferImg BLOB,ModifyDate TEXT,Remark TEXT,Action Text)";
                            str = "Data\\" + GlobalState.ServerMessage.Replace("\\", "");

                            DBModule.GetExecuteNonQuery(cmds, str, false);

                            this.currentFile = GlobalState.ServerMessage;
                        }

                        // confirm for backup
                        MessageBoxResult msgResult = MessageBox.Show("Local Data will be deleted, Download anyway?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question);
                        if (msgResult == MessageBoxResult.Yes) {
                            Mouse.OverrideCursor = Cursors.Wait;

                            this.savedFileName = currentFile;
                            this.savedDirNamePath = this.dirNamePath;
                            this.savedDirNoPath = this.dirNoPath;

                            // data to be inserted in local database
                            DataTable dtLocalData = new DataTable();

                            int DirNo = 0;

                            // get data from table [UsersData]
                            SqlConnection cnn;
                            string connectionstring = "Network Library=DBMSSOCN;Data Source=" + GlobalState.DatabaseServerAddress + ";initial catalog=<DATABASE_NAME>;user id=<DB_USER>;password=<DB_PASSWORD>;";

                            cnn = new SqlConnection(connectionstring);
                            // Cloud rows are read directly from SQL Server: UsersData rows for the
                            // signed-in mobile number with DirNo above -1, the same filter
                            // DeleteCloudData uses. SqlDataAdapter.Fill opens and closes the
                            // connection itself.
                            string fupdtUserData = "select * from [dbo].[UsersData] where UserMobile=@mobile and DirNo>-1";

                            SqlDataAdapter sqlda = new SqlDataAdapter(fupdtUserData, cnn);
                            sqlda.SelectCommand.Parameters.AddWithValue("@mobile", GlobalState.CurrentUserName ?? "");
                            sqlda.Fill(dtLocalData);

                            // clear database
                            string cmd = "delete from [LeoPalmData]";
                            // The local LeoPalmData table is emptied first, so the download
                            // replaces the local rows instead of merging with them. LeoPalmDataLog
                            // is left as it is.
                            DBModule.GetExecuteNonQuery(cmd, "Data\\" + this.currentFile, false);

                            // Insert into db
                            for (int i = 0; i < dtLocalData.Rows.Count; i++) {
                                // Each cloud row is copied with any '%' in SubDirDetail turned
                                // into ':', the same substitution GetLocalEntries applies.
                                DirNo = System.Convert.ToInt32(dtLocalData.Rows[i]["DirNo"]);

                                cmd = "insert into LeoPalmData(DirNo,SubDirName,SubDirNo,SubDirDetail,ModifyDate,Buffer) values(@p1,@p2,@p3,@p4,@p5,@p6)";
                                string[] pNamesArr = new string[6];
                                for (int i1 = 0; i1 < pNamesArr.Length; i1++) {
                                    pNamesArr[i1] = "@p" + (i1 + 1);
                                }

                                object[] valueArray = new Object[pNamesArr.Length];

                                valueArray[0] = DirNo;
                                valueArray[1] = dtLocalData.Rows[i]["SubDirName"];
                                valueArray[2] = dtLocalData.Rows[i]["SubDirNo"];
                                valueArray[3] = dtLocalData.Rows[i]["SubDirDetail"].ToString().Replace('%', ':');
                                valueArray[4] = dtLocalData.Rows[i]["ModifyDate"];
                                valueArray[5] = dtLocalData.Rows[i]["Buffer"];

                                DBModule.GetExecuteNonQuery(cmd, pNamesArr, valueArray, "Data\\" + this.currentFile, false);
                            }

                            // clean-up
                            MessageBox.Show("Done..");
                            Mouse.OverrideCursor = null;
                        }
                    }
                } else {
                    MessageBox.Show("Please select 'Use Local Data'");
                    return;
                }
            }
        }

        ///
        /// Upload Local db to cloud
        ///

        private void UploadLocalData() {
            // The upload needs a connection and local mode. After the user confirms, UploadToCloud
            // does the work.
            bool flag = IsOnline();

            if (flag == true) {
                // return if cloud data is selected
                if (GlobalState.LoginAttempts == 1) {
                    MessageBox.Show("Please select 'Use Local Data'");
                    return;
                }

                // confirm for upload
                MessageBoxResult msgResult = MessageBox.Show("Cloud Data will be deleted, upload anyway?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (msgResult == MessageBoxResult.Yes) {
                    this.UploadToCloud();
                }
            }
        }

        /// <summary>
        /// Stages the whole local subtree as one JSON row in TableInternalData, keyed by the mobile
        /// number, and closes the connection. It then calls UploadUserData_FromDesktop with the
        /// same mobile number and with currentFile as rootfile. The insert runs before the API
        /// call, which carries only the mobile number and the file name, not the data.
        /// </summary>
        private void UploadToCloud() {
            Mouse.OverrideCursor = Cursors.Wait;

            DirectoryEntry[] tableInternalDataArray = this.GetLocalEntries();
            string usersData = JsonConvert.SerializeObject(tableInternalDataArray);

            // building database connection
            SqlConnection cnn;
            string connectionstring = "Network Library=DBMSSOCN;Data Source=" + GlobalState.DatabaseServerAddress + ";initial catalog=<DATABASE_NAME>;user id=<DB_USER>;password=<DB_PASSWORD>;";

            cnn = new SqlConnection(connectionstring);
            cnn.Open();

            // store local data for upload
            string cmds = "Insert into TableInternalData(UserMobile,UserData,DeletedData) values(@mobile,@data,'')";
            SqlCommand CMD = new SqlCommand(cmds, cnn);
            CMD.Parameters.AddWithValue("@mobile", GlobalState.CurrentUserName ?? "");
            CMD.Parameters.AddWithValue("@data", usersData);
            CMD.ExecuteNonQuery();
            cnn.Close();

            string content = "mobileno=" + GlobalState.CurrentUserName + "&rootfile=" + this.currentFile;
            string webFileContent = this.helpers.PostApiRequest("UploadUserData_FromDesktop", content);

            // Only a non-empty reply that is not an error shows its Message. Otherwise the method
            // ends with only the cursor reset.
            if (webFileContent.Length > 0) {
                if (!webFileContent.StartsWith("error")) {
                    var jsonObject = JsonConvert.DeserializeObject(webFileContent);
                    var jsonResult = (Newtonsoft.Json.Linq.JArray)jsonObject;

                    int response = (int)((Newtonsoft.Json.Linq.JObject)jsonResult[0]).GetValue("Status");
                    string responseMessage = (string)((Newtonsoft.Json.Linq.JObject)jsonResult[0]).GetValue("Message");

                    MessageBox.Show(responseMessage);
                }
            }

            Mouse.OverrideCursor = null;
        }

        private void DeleteCloudButton_Click(object sender, RoutedEventArgs e) {
            DeleteCloudData();
        }

        ///
        /// Delete cloud data
        ///

        private void DeleteCloudData() {
            // Deletes every UsersData row for the current mobile number with DirNo above -1, the
            // set that DownloadCloudData reads. This action does not check cloud or local mode.
            bool flag = IsOnline();

            if (flag == true) {
                // confirm for deletion when online
                MessageBoxResult msgResult = MessageBox.Show("Cloud Data will be deleted?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (msgResult == MessageBoxResult.Yes) {
                    Mouse.OverrideCursor = Cursors.Wait;

                    SqlConnection con;
                    string connectionstring = "Network Library=DBMSSOCN;Data Source=" + GlobalState.DatabaseServerAddress + ";initial catalog=<DATABASE_NAME>;user id=<DB_USER>;password=<DB_PASSWORD>;";

                    con = new SqlConnection(connectionstring);
                    con.Open();

                    SqlCommand myCmd = new SqlCommand();
                    myCmd.Connection = con;

                    string sql = "Delete from UsersData where UserMobile=@mobile and DirNo > -1";
                    myCmd.CommandText = sql;
                    myCmd.Parameters.AddWithValue("@mobile", GlobalState.CurrentUserName ?? "");
                    myCmd.ExecuteNonQuery();
                    con.Close();

                    MessageBox.Show("Cloud Data is deleted successfully.");
                    Mouse.OverrideCursor = null;
                }
            }
        }

        private void DeleteLocalButton_Click(object sender, RoutedEventArgs e) {
            DeleteLocalData();
        }

        ///
        /// Delete Local db file
        ///

        private void DeleteLocalData() {
            // Runs only in local mode with a file shown. After the user confirms, it deletes
            // currentFile.db from the Data folder under CalculationHelpers.Label, the folder
            // LoadFiles lists. A missing file is skipped without a message, and the combo list is
            // not refreshed.
            if (GlobalState.LoginAttempts == 0) {
                // return when database file is null
                if (this.PathBox.Text == "") {
                    MessageBox.Show("Please select same filename.");
                    return;
                }
            } else {
                MessageBox.Show("Please select 'Use Local Data'");
                return;
            }

            MessageBoxResult msgResult = MessageBox.Show("Local Data will be deleted?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (msgResult == MessageBoxResult.Yes) {
                string str = CalculationHelpers.Label + "\\Data\\" + this.currentFile + ".db";
                if (File.Exists(str)) {
                    File.Delete(str);
                    MessageBox.Show("Done.");
                }
            }
        }

        ///
        /// DownLoad Cloud detail into local data
        ///

        private void DownloadButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            this.DownloadCloudData();
        }

        ///
        /// This method is for upload data
        ///

        private void UploadButton_Click(object sender, RoutedEventArgs e) {
            this.UploadLocalData();
        }

        ///
        /// After user select the Cloud option
        ///

        private void CloudRadio_Checked(object sender, RoutedEventArgs e) {
            // Stores the cloud choice in LoginDetail, sets LoginAttempts to 1, refreshes
            // ServerMessage, and narrows the file list to that single server file.
            Mouse.OverrideCursor = Cursors.Wait;
            string cmds = "Update LoginDetail set IsCloudSelected = 1";

            DBModule.GetExecuteNonQuery(cmds, "LeoMaster", true);

            GlobalState.LoginAttempts = 1;
            GlobalState.FetchServerMessage();
            this.SelectDefaultFile();

            Mouse.OverrideCursor = null;
        }

        ///
        /// After user select the Local option
        ///

        private void LocalRadio_Checked(object sender, System.Windows.RoutedEventArgs e) {
            // Returns while RefreshLoginView is restoring the stored choice, so showing the view
            // does not rewrite LoginDetail or reload files.
            if (suppressEvents) {
                return;
            }

            Mouse.OverrideCursor = Cursors.Wait;
            string cmds = "Update LoginDetail set IsCloudSelected = 0";

            DBModule.GetExecuteNonQuery(cmds, "LeoMaster", true);

            // change database to use later for com purpose
            GlobalState.LoginAttempts = 0;
            // Local mode reloads the on-disk file list with DefaultFile selected. If DefaultFile
            // is still "*", currentFile becomes "*" and the group manager will not open.
            this.SwitchFile(this.DefaultFile);

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// In cloud mode, asks the server to clear the user's log and shows its Message. In local
        /// mode, deletes every LeoPalmDataLog row in currentFile without showing a message.
        /// </summary>
        private void ClearTransactionLog() {
            Mouse.OverrideCursor = Cursors.Wait;

            // clear local database
            if (GlobalState.LoginAttempts == 1) {
                string content = "username=" + GlobalState.CurrentUserName;

                string webFileContent = this.helpers.PostApiRequest("ClearLogFile", content);
                if (webFileContent.Length > 0 && !webFileContent.StartsWith("error")) {
                    var jsonObject = JsonConvert.DeserializeObject(webFileContent);
                    var jsonResult = (Newtonsoft.Json.Linq.JArray)jsonObject;

                    int response = (int)((Newtonsoft.Json.Linq.JObject)jsonResult[0]).GetValue("Status");
                    string responseMessage = (string)((Newtonsoft.Json.Linq.JObject)jsonResult[0]).GetValue("Message");
                    MessageBox.Show(responseMessage);
                }
            } else {
                string cmds = "delete from [LeoPalmDataLog]";
                DBModule.GetExecuteNonQuery(cmds, "Data\\" + currentFile, false);
            }

            Mouse.OverrideCursor = null;
        }

        ///
        /// Clear transaction file
        ///

        private void ClearLogButton_Click(object sender, RoutedEventArgs e) {
            // confirm from the user
            MessageBoxResult msgResult = MessageBox.Show("Do you want to clear Transaction File?", "Confirm", MessageBoxButton.YesNo, MessageBoxImage.Question);
            // The confirmation happens here; ClearTransactionLog itself asks nothing before
            // clearing.
            if (msgResult == MessageBoxResult.Yes) {
                this.ClearTransactionLog();
            }
        }

        ///
        /// Rename Local db file
        ///

        private void RenameButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            // Any backslashes are removed from the typed name. The result becomes the new local
            // path, or in cloud mode the new server file name.
            string[] vs = new string[] { "Enter the New Name of the 'File'.", "Rename File" };
            DialogOutcome popup = InputDialog.fwe(vs);

            if (popup.Result == MessageBoxResult.OK) {
                Mouse.OverrideCursor = Cursors.Wait;
                string fileName = popup.Message.Replace("\\", "");
                string str = GlobalState.InstallFolder + "\\DataBase\\Data\\" + fileName + ".db";

                // if user selected cloud to rename cloud file
                if (GlobalState.LoginAttempts == 1) {
                    // Cloud renames happen on the server. On Status 1, the reply's Message is
                    // taken as the new ServerMessage, and SelectDefaultFile shows it.
                    bool flag = IsOnline();

                    if (flag == true) {
                        string content = "username=" + GlobalState.CurrentUserName + "&newfilename=" + fileName;

                        string webFileContent = this.helpers.PostApiRequest("RenameCurrentFileName", content);
                        if (webFileContent.Length > 0 && !webFileContent.StartsWith("error")) {
                            var jsonObject = JsonConvert.DeserializeObject(webFileContent);
                            var jsonResult = (Newtonsoft.Json.Linq.JArray)jsonObject;

                            int response = (int)((Newtonsoft.Json.Linq.JObject)jsonResult[0]).GetValue("Status");
                            string responseMessage = (string)((Newtonsoft.Json.Linq.JObject)jsonResult[0]).GetValue("Message");

                            if (response == 1) {
                                GlobalState.ServerMessage = responseMessage;
                                MessageBox.Show("File Renamed.");

                                // re-render
                                this.SelectDefaultFile();
                            } else {
                                MessageBox.Show(responseMessage);
                            }
                        }
                    }
                } else {
                    // A local rename moves currentFile.db to the new name under InstallFolder,
                    // DataBase, Data, then reloads the list with two backslashes plus the new name
                    // selected. FileInfo.MoveTo throws IOException if that name already exists,
                    // and a missing source file is skipped without a message.
                    string databaseFile = GlobalState.InstallFolder + "\\DataBase\\Data\\" + this.currentFile + ".db";
                    FileInfo fi = new FileInfo(databaseFile);
                    if (fi.Exists) {
                        fi.MoveTo(str);
                        MessageBox.Show("File Renamed.");
                        this.SwitchFile("\\\\" + fileName);
                    }
                }

                Mouse.OverrideCursor = null;
            }
        }

        ///
        /// Open the group manager for the selected file
        ///

        private void GroupButton_Click(object sender, RoutedEventArgs e) {
            // Refuses when no file is chosen, or when currentFile is still the "*" value that came
            // from DefaultFile.
            if (currentFile.Length == 0 || currentFile == "*") {
                MessageBox.Show("Please select any Group.");
                return;
            }

            LoginViewbox.Visibility = Visibility.Collapsed;
            MainPanel.Visibility = Visibility.Collapsed;
            GroupViewbox.Visibility = Visibility.Visible;
            // Setting Child to null first detaches any manager left from an earlier visit before
            // the new one is attached.
            GroupViewbox.Child = null;

            // The manager gets the close and info buttons but not search or OK. Its databaseName,
            // lastIndex and language are all set before LoadRootPath and RefreshView run.
            GroupManager manager = new GroupManager();
            manager.closeButton.Visibility = Visibility.Visible;
            manager.infoButton.Visibility = Visibility.Visible;
            manager.searchButton.Visibility = Visibility.Collapsed;
            manager.okButton.Visibility = Visibility.Collapsed;
            manager.databaseName = currentFile;
            manager.lastIndex = 1;
            manager.ApplyDisplayMode(Language);
            manager.LoadRootPath();
            manager.RefreshView();
            GroupViewbox.Child = manager;
        }

        ///
        /// Log out and clear the stored login details
        ///

        private void LogoutButton_Click(object sender, RoutedEventArgs e) {
            // Removes the stored login row, clears the user fields and sets DatabasePort to 0, so
            // RefreshLoginView falls back to the login form. The cloud or local choice in
            // LoginAttempts is left unchanged.
            Mouse.OverrideCursor = Cursors.Wait;
            string cmds = "Delete from LoginDetail";
            DBModule.GetExecuteNonQuery(cmds, "LeoMaster", true);

            GlobalState.CurrentUserCity = "";
            GlobalState.CurrentUserName = "";
            GlobalState.DatabasePort = 0;
            GlobalState.CurrentUserState = "";

            UsernameBox.Text = "";
            LoginPasswordBox.Password = "";
            RefreshLoginView();
            Mouse.OverrideCursor = null;
        }

        ///
        /// open register form
        ///

        private void RegisterButton_Click(object sender, RoutedEventArgs e) {
            // Only the register form stays visible, and its fields are cleared every time it
            // opens.
            this.RegisterViewbox.Visibility = Visibility.Visible; // Register Form
            LoginViewbox.Visibility = Visibility.Collapsed;
            MainPanel.Visibility = Visibility.Collapsed;
            GroupViewbox.Visibility = Visibility.Collapsed;

            // Clear Register form for next time
            NameBox.Text = "";
            MobileBox.Text = "";
            EmailBox.Text = "";
            RegPasswordBox.Password = "";
            RegConfirmBox.Password = "";
        }

        ///
        /// close register form
        ///

        private void RegisterCancelButton_Click(object sender, RoutedEventArgs e) {
            this.RegisterViewbox.Visibility = Visibility.Collapsed;
            LoginViewbox.Visibility = Visibility.Visible;
            MainPanel.Visibility = Visibility.Collapsed;
            GroupViewbox.Visibility = Visibility.Collapsed;
        }

        ///
        /// Register a new user after OTP verification
        ///

        private void RegisterSubmitButton_Click(object sender, RoutedEventArgs e) {
            // The checks run in order and stop at the first failure: name; mobile present, then
            // valid; email present, then valid; both passwords present; then the passwords match.
            if (NameBox.Text == "") {
                MessageBox.Show("Name should not be blank");
                return;
            }

            if (MobileBox.Text == "") {
                MessageBox.Show("Mobile Number should not be blank");
                return;
            }

            if (IsValidMobile(MobileBox.Text) == false) {
                MessageBox.Show("Mobile Number is not valid");
                return;
            }

            if (EmailBox.Text == "") {
                MessageBox.Show("EMail ID should not be blank");
                return;
            }

            if (IsValidEmail(EmailBox.Text) == false) {
                MessageBox.Show("EMailID is not valid");
                return;
            }

            if (RegPasswordBox.Password == "") {
                MessageBox.Show("Password should not be blank");
                return;
            }

            if (RegConfirmBox.Password == "") {
                MessageBox.Show("Confirm Password should not be blank");
                return;
            }

            if (RegPasswordBox.Password != RegConfirmBox.Password && RegPasswordBox.Password != "") {
                MessageBox.Show("Password and Confirmation doesn't match. Please check.");
                return;
            }

            bool flag = IsOnline();

            if (flag == true) {
                // Step one asks the server for an OTP for this mobile and email. On Status 1, the
                // reply's Message is the code itself, which is compared here with what the user
                // types.
                string content = "mobile=" + MobileBox.Text.Trim() + "&email=" + EmailBox.Text.Trim();
                string webFileContent = this.helpers.PostApiRequest("GetOTPForDesktop_Registration", content);

                if (webFileContent.Length > 0 && !webFileContent.StartsWith("error")) {
                    var jsonObject = JsonConvert.DeserializeObject(webFileContent);
                    var jsonResult = (Newtonsoft.Json.Linq.JArray)jsonObject;

                    int response = (int)((Newtonsoft.Json.Linq.JObject)jsonResult[0]).GetValue("Status");
                    string responseMessage = (string)((Newtonsoft.Json.Linq.JObject)jsonResult[0]).GetValue("Message");

                    if (response == 1) {
                        string[] vs = new string[] { "Enter OTP, that you recieved in Mobile or EMail.", "OTP Verification" };
                        DialogOutcome popup = InputDialog.fwe(vs);

                        if (popup.Result == MessageBoxResult.OK) {
                            Mouse.OverrideCursor = Cursors.Wait;
                            string otp = popup.Message;

                            int enteredOtp;
                            int sentOtp;
                            // Both sides are parsed as integers, so leading zeros and surrounding
                            // spaces in the typed code do not matter: 0123 and 123 both parse to
                            // 123 and match. Non-numeric input fails TryParse and counts as a
                            // wrong code.
                            if (int.TryParse(otp.Trim(), out enteredOtp) && int.TryParse(responseMessage, out sentOtp) && enteredOtp == sentOtp) {
                                content = "mobileno=" + MobileBox.Text.Trim() + "&emailid=" + EmailBox.Text.Trim()
                                    + "&password=" + RegPasswordBox.Password.Trim() + "&name=" + NameBox.Text.Trim()
                                    + "&otp=" + responseMessage + "&OTPSendTo=mobile";
                                // Step two sends the registration with the server's code and
                                // OTPSendTo=mobile. The reply's Message is shown whatever its
                                // Status is.
                                webFileContent = this.helpers.PostApiRequest("ForDesktop_RegistrationDetails", content);

                                if (webFileContent.Length > 0 && !webFileContent.StartsWith("error")) {
                                    jsonObject = JsonConvert.DeserializeObject(webFileContent);
                                    jsonResult = (Newtonsoft.Json.Linq.JArray)jsonObject;

                                    response = (int)((Newtonsoft.Json.Linq.JObject)jsonResult[0]).GetValue("Status");
                                    string registerMessage = (string)((Newtonsoft.Json.Linq.JObject)jsonResult[0]).GetValue("Message");
                                    MessageBox.Show(registerMessage);
                                }
                            } else {
                                MessageBox.Show("Wrong OTP.");
                            }
                        }
                    } else {
                        MessageBox.Show(responseMessage);
                    }
                } else {
                    MessageBox.Show(webFileContent);
                }

                Mouse.OverrideCursor = null;
            }
        }

        // Verify E-Mail
        private bool IsValidEmail(string email) {
            if (string.IsNullOrEmpty(email)) {
                return false;
            }

            string p = "^([\\w\\.\\-]+)@([\\w\\-]+)((\\.(\\w){2,3})+)$";
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(p);
            System.Text.RegularExpressions.Match match = regex.Match(email);

            if (match.Success) return true;

            return false;
        }

        // Verify Mobile No
        private bool IsValidMobile(string mobile) {
            // Accepts ten digits grouped 3, 3 and 4, with optional parentheses around the first
            // group and an optional dash, dot or space after each of the first two groups.
            // Example: (123) 456-7890 and 1234567890 both match, while a leading + with a country
            // code makes the match fail.
            var cmd = "^\\(?([0-9]{3})\\)?[-. ]?([0-9]{3})[-. ]?([0-9]{4})$";

            if (mobile != null) {
                return System.Text.RegularExpressions.Regex.IsMatch(mobile, cmd);
            }
            return false;
        }

        ///
        /// Reset password creation
        ///

        private void ForgotPasswordText_MouseUp(object sender, MouseButtonEventArgs e) {
            // The username box must hold a valid mobile number, checked the same way as in
            // registration.
            if (UsernameBox.Text == "") {
                MessageBox.Show("Please enter registered mobile no.");
                return;
            }

            if (IsValidMobile(UsernameBox.Text) == false) {
                MessageBox.Show("Mobile Number is not valid");
                return;
            }

            bool flag = IsOnline();

            if (flag == true) {
                Mouse.OverrideCursor = Cursors.Wait;

                string content = "username=" + UsernameBox.Text.Trim();
                string webFileContent = this.helpers.PostApiRequest("ForgotPassword_ForDesktop", content);

                // wortk on web only when response is fine
                if (webFileContent.Length > 0) {
                    if (!webFileContent.StartsWith("error")) {
                        Mouse.OverrideCursor = null;

                        // Unlike the login and registration replies, this reply is a single JSON
                        // object rather than an array, so Status and Message are read from it
                        // directly.
                        var jsonObject = JsonConvert.DeserializeObject(webFileContent);
                        int response = (int)((Newtonsoft.Json.Linq.JObject)jsonObject).GetValue("Status");
                        string responseMessage = (string)((Newtonsoft.Json.Linq.JObject)jsonObject).GetValue("Message");

                        if (response == 1) {
                            // On Status 1, the Message is the reset code. It is kept in otpCode,
                            // and the popup opens at the OTP step with its fields cleared.
                            this.otpCode = responseMessage;

                            OtpBox.Text = "";
                            NewPasswordBox.Password = "";
                            ConfirmPasswordBox.Password = "";

                            // open popup view for reset password 
                            ForgotPanel.Visibility = Visibility.Visible;
                            OtpPanel.Visibility = Visibility.Visible;
                            ResetPanel.Visibility = Visibility.Collapsed;
                        } else {
                            MessageBox.Show(responseMessage);
                        }
                    }
                }
            }
        }

        // verify the entered OTP
        private void VerifyOtpButton_Click(object sender, RoutedEventArgs e) {
            // Plain string comparison after trimming the typed text, so 0123 does not match 123
            // here, unlike the numeric check in registration.
            if (this.OtpBox.Text.Trim() == this.otpCode) {
                this.OtpPanel.Visibility = Visibility.Collapsed;
                this.ResetPanel.Visibility = Visibility.Visible;
            } else {
                MessageBox.Show("Wrong OTP.");
            }
        }

        // close verification popup
        private void CloseForgotButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            this.ForgotPanel.Visibility = Visibility.Collapsed;
        }
        
        ///
        /// save after setting new password
        ///

        private void SubmitResetButton_Click(object sender, RoutedEventArgs e) {
            // Only the match between the two passwords is checked here. The trimmed new password
            // and the stored otpCode are sent with the username from the login form.
            if (NewPasswordBox.Password.Trim() != ConfirmPasswordBox.Password.Trim()) {
                MessageBox.Show("Password dose not match with Confirm Password");
                return;
            }

            Mouse.OverrideCursor = Cursors.Wait;

            string strpassword = NewPasswordBox.Password.Trim();
            string content = "username=" + UsernameBox.Text.Trim() + "&password=" + strpassword.Trim() + "&code=" + this.otpCode;
            string webFileContent = this.helpers.PostApiRequest("ResetPassword", content);

            if (webFileContent.Length > 0) {
                if (!webFileContent.StartsWith("error")) {

                    // The reply is a single JSON object, as in the forgot-password step. All three
                    // panels close afterwards whatever the Status.
                    var jsonObject = JsonConvert.DeserializeObject(webFileContent);
                    int response = (int)((Newtonsoft.Json.Linq.JObject)jsonObject).GetValue("Status");
                    string responseMessage = (string)((Newtonsoft.Json.Linq.JObject)jsonObject).GetValue("Message");

                    MessageBox.Show(responseMessage);
                }
            }

            Mouse.OverrideCursor = null;

            // close both popup
            ForgotPanel.Visibility = Visibility.Collapsed;
            OtpPanel.Visibility = Visibility.Collapsed;
            ResetPanel.Visibility = Visibility.Collapsed;
        }

        ///
        /// close all popups
        ///

        private void CancelResetButton_Click(object sender, RoutedEventArgs e) {
            this.ForgotPanel.Visibility = Visibility.Collapsed;
            this.OtpPanel.Visibility = Visibility.Collapsed;
            this.ResetPanel.Visibility = Visibility.Collapsed;
        }

        // BirthDetails.SavedListFiltersAndPaging hands over the file it has loaded: the file the screen switches back to when
        // local data is chosen (SwitchFile(DefaultFile)).
        public string aori { get { return DefaultFile; } set { DefaultFile = value; } }
        // GroupManager, on closing, hides the login form and the host the manager was shown in
        // (GroupViewbox, whose Child this screen sets to it) and shows the main panel again.
        internal Viewbox LoginPanel { get { return LoginViewbox; } set { LoginViewbox = value; } }
        internal Viewbox ContentHost { get { return GroupViewbox; } set { GroupViewbox = value; } }
    }
}

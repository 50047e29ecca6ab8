/*
 * Shows version details in a WPF user control, records a do-not-disturb request with the remote
 * activation service, and downloads a newer release in the background with a progress bar.
 * ShowDownloadNewVersionInf asks the service for release info and stores its fields in instance
 * fields, which the download handler later reads, so it has to run before a download starts.
 * ChangeLanguage picks the resource manager and font size from LanguageCode, reloads shared fonts
 * and colours, then applies family and size to the labels. The close and update buttons both end
 * by clearing every child of the parent Panel, which removes this control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Web.Services;

namespace DrariVo
{
    /// <summary>
    /// Interaction logic for VersionInfoMessage.xaml
    /// </summary>
    public partial class VersionInfoMessage : UserControl
    {
        public VersionInfoMessage()
        {
            InitializeComponent();
        }

        string EmailID;
        string MobilePhone;
        string UserName;
        string UserOTP;
        /// <summary>
        /// Passed as the last argument to both remote service calls in this class.
        /// </summary>
        string Opt1;
        int ActivationCode;
        /// <summary>
        /// Mirrors the do-not-disturb checkbox; btnUpdateStatus_Click sends the request only when
        /// this is true.
        /// </summary>
        bool DndCheckStatus = false;
        bool ExitForm = false;
        /// <summary>
        /// Filled by position from the service reply in ShowDownloadNewVersionInf; the download
        /// handler reads version_no and small_file_url.
        /// </summary>
        string software_name, release_date, version_no, small_file_url;

        /// <summary>
        /// ChangeLanguage replaces this initial value with an English or Hindi family.
        /// </summary>
        FontFamily fontf = new FontFamily("LeoPalmEng01");
        /// <summary>
        /// Selects the language in ChangeLanguage: 1 through 9 choose Hindi, and any other value, 0
        /// included, falls to English.
        /// </summary>
        public byte LanguageCode;
        public byte LanguageChangeFlag = 0;


        /// <summary>
        /// Starts at 20 and is replaced by 8 (English) or 10 (Hindi) in ChangeLanguage before
        /// SetFontChanges applies it.
        /// </summary>
        int font_size = 20;
        System.Resources.ResourceManager resourceMan;
        bool BeforeInit = true;
        /// <summary>
        /// Separator text read from the "Comma" resource and used to split the multi-part resource
        /// strings.
        /// </summary>
        string strComma;

        /// <summary>
        /// Returns true only when SharedState.acg is non-empty, the reply is not "Error", its first field is
        /// "LeoStarEval" and the release date is later than SharedState.abo. Every other path returns false.
        /// </summary>
        bool ShowDownloadNewVersionInf()
        {
            bool ShowDownloadLink = false;
            if (SharedState.acg.Length > 0)
            {
                remotehost.LeoStarActivationService objservice = new remotehost.LeoStarActivationService();
                string SoftwareInf = objservice.GetLeoStarEvalReleaseInfo("LeoStarEval", SharedState.acg, Opt1);
                if (SoftwareInf != "Error")
                {
                    string[] separators = new string[] { "#;$" };
                    // The multi-character separator is matched whole, so "A#;$B#;$C#;$D" gives
                    // four parts. A reply with fewer than four parts throws
                    // IndexOutOfRangeException on the next lines, and nothing here catches it.
                    string[] SoftwareInfArray = SoftwareInf.Split(separators, StringSplitOptions.None);
                    software_name = SoftwareInfArray[0];
                    release_date = SoftwareInfArray[1];
                    version_no = SoftwareInfArray[2];
                    small_file_url = SoftwareInfArray[3];


                    if (software_name == "LeoStarEval")
                    {
                        // Convert.ToDateTime parses with the current culture, so text in another
                        // format throws FormatException.
                        DateTime dtLicenceKeyDate = Convert.ToDateTime(release_date);
                        DateTime dtCurrentSystemDate = Convert.ToDateTime(SharedState.abo);
                        // A result below zero means SharedState.abo falls before the release date,
                        // so a newer release exists.
                        if (DateTime.Compare(dtCurrentSystemDate, dtLicenceKeyDate) < 0)
                        {
                            ShowDownloadLink = true;
                        }
                    }
                }
                else
                {
                    ShowDownloadLink = false;
                }

            }

            return ShowDownloadLink;
        }

        internal void ChangeLanguage()
        {
            // For example, LanguageCode 3 sets Hindi with size 10, while 0 or 12 sets English with
            // size 8.
            switch (LanguageCode)
            {
                default:
                    SharedState.LanguageName = "English";
                    resourceMan = Globals.GetResourceManager(SharedState.LanguageName);
                    fontf = new FontFamily("LeopalmEng01");
                    font_size = 8;
                    break;
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                    SharedState.LanguageName = "Hindi";
                    resourceMan = Globals.GetResourceManager(SharedState.LanguageName);
                    fontf = new FontFamily("LeoPalmHindi01K010");
                    font_size = 10;
                    break;
            }

            // The query embeds SharedState.LanguageName, so the switch must set it first. SetLanguageChanges runs
            // last because it reads the resourceMan chosen there.
            SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
            SharedState.LoadFonts();
            SharedState.LoadColours();
            SetLanguageChanges();
        }

        private void SetLanguageChanges()
        {

            // Must be read before the splits below, which use it as their separator; a missing
            // resource key makes GetString return null.
            strComma = resourceMan.GetString("Comma");


            string[] UserStr = resourceMan.GetString("UserStr").Split(new string[] { strComma }, StringSplitOptions.None);
            string[] UserStrTop = resourceMan.GetString("UserStrTop").Split(new string[] { strComma }, StringSplitOptions.None);
            string[] UserStrBot = resourceMan.GetString("UserStrBot").Split(new string[] { strComma }, StringSplitOptions.None);

            // Runs after the resource lookups, so a failed lookup above stops the font update.
            SetFontChanges();
        }

        private void SetFontChanges()
        {
            // Family comes from SharedState.Theme.jo, except lblAvilableVerDt and the download button, which
            // use SharedState.Theme.ButtonFont.
            this.lblCurrentVer.FontFamily = SharedState.Theme.jo;
            // Every control gets the same font_size, chosen by language in ChangeLanguage.
            this.lblCurrentVer.FontSize = font_size;


            this.lblCurrentVerName.FontFamily = SharedState.Theme.jo;
            this.lblCurrentVerName.FontSize = font_size;

            this.lblVerDate.FontFamily = SharedState.Theme.jo;
            this.lblVerDate.FontSize = font_size;

            this.lblVersionDate.FontFamily = SharedState.Theme.jo;
            this.lblVersionDate.FontSize = font_size;

            this.lblAvilableVer.FontFamily = SharedState.Theme.jo;
            this.lblAvilableVer.FontSize = font_size;
      
            this.lblAvilableVersion.FontFamily = SharedState.Theme.jo;
            this.lblAvilableVersion.FontSize = font_size;
          

            this.lblAvilableVerDt.FontFamily = SharedState.Theme.ButtonFont;
            this.lblAvilableVerDt.FontSize = font_size;

            this.btnDownloadSoftware.FontFamily = SharedState.Theme.ButtonFont;
            this.btnDownloadSoftware.FontSize = font_size;

            this.lblAvilableVersionDate.FontFamily = SharedState.Theme.jo;
            this.lblAvilableVersionDate.FontSize = font_size;





        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            ((Panel)this.Parent).Children.Clear();
       
        }

        private void btnUpdateStatus_Click(object sender, RoutedEventArgs e)
        {
            // Returns before any service call or flag change when no network is reported.
            if (CheckNet() == false)
            {
                MessageBox.Show("No Internet !");
                return;
            }
            // Set before and regardless of the DND check, so it is true even when no request is
            // sent.
            SharedState.aca = true;
            if (DndCheckStatus == true)
            {
                remotehost.LeoStarActivationService objservice = new remotehost.LeoStarActivationService();
                string ReplyText = objservice.SaveLeoStarEvalDndStatus(SharedState.acg, Opt1);
                // Only a "Done" reply shows a message; any other reply closes the control
                // silently.
                if (ReplyText == "Done")
                {

                    MessageBox.Show("Request Updated Successfully !");
                }

            }
            ((Panel)this.Parent).Children.Clear();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void btnDownloadNewVersion_Click(object sender, RoutedEventArgs e)
        {
            if (CheckNet() == false)
            {
                MessageBox.Show("No Internet !");
                return;
            }
            try
            {
                progressBar1.Visibility = System.Windows.Visibility.Visible;
                String URI = small_file_url;
                // A version "1.2.3" gives the file name "leostarevalsmall_V123.rar"; fewer than
                // three parts throws IndexOutOfRangeException, which the catch below shows.
                string[] Vnum = version_no.Split('.');
                // A relative name, so the file is saved in the process's current working
                // directory.
                string SourceCodeFileName = "leostarevalsmall_V" + Vnum[0] + Vnum[1] + Vnum[2] + ".rar";
                using (System.Net.WebClient Client = new System.Net.WebClient())
                {
                    Client.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(wc_DownloadProgressChanged);
                    Client.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(wc_DownloadFileCompleted);
                    // Returns at once; transfer errors then arrive through e.Error in the
                    // completion handler, not through the catch block.
                    Client.DownloadFileAsync(new System.Uri(URI), SourceCodeFileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        void wc_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
              // WebClient raises this event through the synchronization context of the thread that
              // started the download, here the UI thread, so the bar can be set directly.
              this.progressBar1.Value = e.ProgressPercentage;
   
        }

        private void wc_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            this.progressBar1.Visibility = System.Windows.Visibility.Collapsed;
            // An error shows its message; a cancelled download shows nothing; only a clean finish
            // reports success.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
            }
            else if (!e.Cancelled)
            {
                MessageBox.Show("Download Completed Successfully !");
            }
        }

        bool CheckNet()
        {
            bool b;
            // Reports only that some network interface is up, not that the activation service or
            // download host can be reached.
            if (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
            {
                b = true;
            }
            else
            {
                b = false;
            }
            return b;
        }

        private void chkDnd_Checked(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable; GetValueOrDefault gives false for both unchecked and null, so
            // only a checked box sets the flag to true.
            if (chkDnd.IsChecked.GetValueOrDefault() && chkDnd.IsChecked.HasValue)
            {
                DndCheckStatus = true;
            }
            else
            {
                DndCheckStatus = false;
            }
        }
    }

}

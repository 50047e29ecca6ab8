 /*
  * A WPF user control that lets a user compose and send a message with an optional file
  * attachment. The constructor binds a PageViewModel as DataContext, applies the shared background
  * and runs LanguageSetting. LanguageSetting picks a resource manager and font size from
  * LanguageCode; UIRegister then fills the captions from one delimited resource string, and
  * RegisterFont styles them. The address box is checked when it loses focus and again at send
  * time, where a successful send clears the form through ResetEmail.
  */
 using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Text.RegularExpressions;
using System.Globalization;

namespace DrariVo
{
    /// <summary>
    /// Interaction logic for Email_Composer.xaml
    /// </summary>
    public partial class Email_Composer : UserControl
    {
        /// <summary>
        /// Set by DomainMapper when the domain cannot be converted to ASCII; IsValidEmail resets it
        /// before each check and reads it right after the replace, so it only describes the latest
        /// call.
        /// </summary>
        private bool idnInvalid;
        /// <summary>
        /// The constructor calls LanguageSetting before a caller can assign this field, so at
        /// construction it is 0 and the English branch runs; after changing it, LanguageSetting
        /// must be called again.
        /// </summary>
        public byte LanguageCode;
        FontFamily font = new FontFamily("LeopalmEng01");
        /// <summary>
        /// Starting size; LanguageSetting replaces it, and RegisterFont applies it to every
        /// caption.
        /// </summary>
        int fontsize = 20;
        /// <summary>
        /// Assigned in LanguageSetting and read by UIRegister, so UIRegister must run after it.
        /// </summary>
        System.Resources.ResourceManager rm;
        /// <summary>
        /// Holds the separator string read from the "Comma" resource.
        /// </summary>
        string language;

        public Email_Composer()
        {
            InitializeComponent();
            this.DataContext = new PageViewModel();
            this.Background = SharedState.ScreenBackground;
            LanguageSetting();

        }

        /// <summary>
        /// Blank or whitespace-only text leaves the current styling alone; a valid address restores
        /// the default look, and an invalid one turns the box red with a tooltip.
        /// </summary>
        private void txtEmail_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtEmail.Text.Trim()))
            {
                string email = txtEmail.Text;
                if (IsValidEmail(email))
                {

                    // ClearValue, rather than assigning brushes, lets the box fall back to its
                    // style or inherited values.
                    txtEmail.ClearValue(TextBox.BorderBrushProperty);
                    txtEmail.ToolTip = null;
                    txtEmail.ClearValue(TextBox.BackgroundProperty);
                    txtEmail.ClearValue(TextBox.ForegroundProperty);
                    return;
                }

                txtEmail.BorderBrush = Brushes.Red;
                txtEmail.ToolTip = "Enter valid Email Id";

                txtEmail.Background = Brushes.Red;
                txtEmail.Foreground = Brushes.White;
            }
        }

        /// <summary>
        /// Checks run in order: name, subject, connection, then confirmation. The first failure
        /// shows a message and stops, moving focus to the empty box where there is one.
        /// </summary>
        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(txtID.Text.Trim()))
            {
                MessageBox.Show("Please enter your Name", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                txtID.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtSubject.Text.Trim()))
            {
                MessageBox.Show("Please enter a Subject", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                txtSubject.Focus();
                return;
            }
            if (Functions.NetConnection())
            {
                if (MessageBoxResult.Yes == MessageBox.Show("Are you sure you want to send this email", "Send Email", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No))
                {
                    // Both fixed recipients always receive the message. The user's address is
                    // added only if valid, with the typed name as display name; an invalid address
                    // is left out rather than blocking the send.
                    List<KeyValuePair<string, string>> lstOFRecepients = new List<KeyValuePair<string, string>>
                        {
                            new KeyValuePair<string,string>("mail@mailhost.example", "Head Office"),
                            new KeyValuePair<string,string>("contact@mailhost.example", "Head Office Tech Support")
                        };

                    if (IsValidEmail(txtEmail.Text))
                        lstOFRecepients.Add(new KeyValuePair<string, string>(txtEmail.Text, txtID.Text));

                    string SMTPClient = "smtp.gmail.com";
                    int Port = 567;
                    bool useSSL = true;
                    bool isAuthentication = true;
                    string FromName = "Customer Care";
                    string UserName = "no-reply@mailhost.example";
                    // The password comes from the "SmtpPassword" key in the application settings.
                    string password = System.Configuration.ConfigurationManager.AppSettings["SmtpPassword"];

                    string EmailBody = Globals.VendorName + "_____" + txtSubject.Text + "_____" + txtEmail.Text;
                    List<string> Imagepath;

                    // The attachment list holds at most one path and is null when no file is
                    // chosen.
                    if (!string.IsNullOrEmpty(txtImage.Text))
                    {
                        Imagepath = new List<string>();
                        Imagepath.Add(txtImage.Text);
                    }
                    else
                    {
                        Imagepath = null;
                    }

                    // The form is cleared only when SendEmailWithImage returns true, so typed
                    // content survives a failed send.
                    if (Functions.SendEmailWithImage(SMTPClient, Port, useSSL, isAuthentication, FromName, UserName, password, lstOFRecepients, EmailBody, Imagepath, ((PageViewModel)this.DataContext).Text))
                        ResetEmail();
                }
            }
            else
            {
                MessageBox.Show("Internet not connected", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            // The default button is No, so pressing Enter does not clear the form.
            if (MessageBoxResult.Yes == MessageBox.Show("Are you sure you want to reset this email", "Reset", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No))
            {
                ResetEmail();
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {

            // Removes this control from the Children of the Grid that SearchVisualTree.FindElement
            // returns for it.
            SearchVisualTree.FindElement<Grid>(this).Children.Remove(this);
        }

        internal void LanguageSetting()
        {
            try
            {
                // Codes 1 to 9 all select the Hindi resources and size 18; any other value,
                // including 0, selects English at size 12.
                switch (LanguageCode)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9: // Hindi
                        {
                            string LanguageChange = "Hindi";
                            SharedState.LanguageName = LanguageChange;
                            rm = Globals.GetResourceManager(LanguageChange);
                            font = new FontFamily("LeoPalmHindi01K010");
                            fontsize = 18;
                            break;
                        }

                    default: // English
                        {
                            SharedState.LanguageName = "English";
                            rm = Globals.GetResourceManager("English");
                            font = new FontFamily("LeopalmEng01");
                            fontsize = 12;
                            break;
                        }
                }
                // The font scheme is looked up by language name, then fonts and colours load
                // before UIRegister, so the theme fonts read in RegisterFont are in place.
                SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
                SharedState.LoadFonts();
                SharedState.LoadColours();
                UIRegister();
            }

            catch (Exception ex)
            {
                // Shows the error text with the name of the current method.
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        void UIRegister()
        {
            try
            {

                // The "Comma" resource is the separator for splitting "EmailStr", which needs at
                // least 12 pieces in the order assigned below. With fewer pieces, the index error
                // is caught, later captions keep their old text and RegisterFont is skipped.
                language = rm.GetString("Comma");
                string[] Comma = rm.GetString("EmailStr").Split(new string[] { language }, StringSplitOptions.None);
                lblFrom.Content = Comma[0];
                lblDear.Content = Comma[1];
                lblEmail.Content = Comma[2];
                lblName.Content = Comma[3];
                txtRecipient.Text = Comma[4];
                lblTo.Content = Comma[5];
                lblFile.Content = Comma[6];
                btnBrowse.Content = Comma[7];
                bvbrows.Content = Comma[8];
                btnSend.Content = Comma[9];
                btnReset.Content = Comma[10];
                btnClose.Content = Comma[11];

                RegisterFont();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        void RegisterFont()
        {
            try
            {

                // Labels get the theme label font, the recipient text the prediction font and
                // buttons the button font, all at the language's font size.
                lblFrom.FontFamily = SharedState.Theme.LabelFont;
                lblFrom.FontSize = fontsize;
                lblDear.FontFamily = SharedState.Theme.LabelFont;
                lblDear.FontSize = fontsize;

                lblEmail.FontFamily = SharedState.Theme.LabelFont;
                lblEmail.FontSize = fontsize;
                lblName.FontFamily = SharedState.Theme.LabelFont;
                lblName.FontSize = fontsize;
                lblTo.FontFamily = SharedState.Theme.LabelFont;
                lblTo.FontSize = fontsize;
                lblName.FontFamily = SharedState.Theme.LabelFont;
                lblName.FontSize = fontsize;
                lblFile.FontFamily = SharedState.Theme.LabelFont;
                lblFile.FontSize = fontsize;

                txtRecipient.FontFamily = SharedState.Theme.PredictionFont1;
                txtRecipient.FontSize = fontsize;

                btnBrowse.FontFamily = SharedState.Theme.ButtonFont;
                btnBrowse.FontSize = fontsize;
                bvbrows.FontFamily = SharedState.Theme.ButtonFont;
                bvbrows.FontSize = fontsize;
                btnSend.FontFamily = SharedState.Theme.ButtonFont;
                btnSend.FontSize = fontsize;
                btnReset.FontFamily = SharedState.Theme.ButtonFont;
                btnReset.FontSize = fontsize;
                btnClose.FontFamily = SharedState.Theme.ButtonFont;
                btnClose.FontSize = fontsize;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        private void ResetEmail()
        {
            txtID.Text = "";
            txtEmail.Text = "";
            txtSubject.Text = "";
            txtImage.Text = "";
            // Empties the message body held in the mailbody control; focus then returns to the
            // name box.
            mailbody.richTextBox.Document.Blocks.Clear();
            txtID.Focus();
        }

        public bool IsValidEmail(string strIn)
        {
            this.idnInvalid = false;
            if (String.IsNullOrEmpty(strIn))
                return false;

            // Use IdnMapping class to convert Unicode domain names.
            strIn = Regex.Replace(strIn, @"(@)(.+)$", this.DomainMapper);
            // The replace above rewrites everything after the first @ to its ASCII form. The
            // pattern then requires a local part that is either quoted or starts and ends with a
            // letter or digit with no doubled dots. The domain must be a bracketed dotted-number
            // literal or labels ending in a 2 to 17 character suffix, case-insensitive.
            if (this.idnInvalid)
                return false;

            // Return true if strIn is in valid e-mail format.
            return Regex.IsMatch(strIn,
                   @"^(?(" + "\"" + @")(" + "\"" + @"[^" + "\"" + @"]+?" + "\"" + @"@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))" +
                   @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9]{2,17}))$",
                   RegexOptions.IgnoreCase);
        }

        private string DomainMapper(Match match)
        {
            // IdnMapping class with default property values.
            IdnMapping idn = new IdnMapping();

            // Group 1 is the @ and group 2 the rest of the address.
            string domainName = match.Groups[2].Value;
            try
            {
                domainName = idn.GetAscii(domainName);
            }
            catch (ArgumentException)
            {
                // The domain is returned unchanged so the replace still completes, and
                // IsValidEmail then returns false from the flag.
                idnInvalid = true;
            }
            return match.Groups[1].Value + domainName;
        }

        private void bvbrows_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            // Show open file dialog box
            Nullable<bool> result = dlg.ShowDialog();

            // Process open file dialog box results 
            if (result == true)
            {
                // Only a confirmed choice changes the path; cancelling keeps any earlier
                // selection.
                txtImage.Text = dlg.FileName;
                bvbrows.IsEnabled = true;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Clears the attachment path so the next send goes without a file, and disables
            // bvbrows.
            txtImage.Text = "";
            bvbrows.IsEnabled = false;
        }


    }
}

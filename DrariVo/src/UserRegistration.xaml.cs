/*
 * Provides the registration panel that activates an evaluation copy against a remote activation
 * service in three steps: request an OTP, optionally resend it, then activate with it. Each step
 * checks network availability and the form fields. It then builds a request key from the machine
 * id, the machine number and a numeric key taken from the mobile number. On a verified activation
 * it stores an encoded activation record, a serial and encoded license text, closes the panel and
 * launches the main program. ChangeLanguage must run before the labels are restyled, since it sets
 * the resource manager and font size they use.
 */
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.VisualBasic;

namespace DrariVo
{
    public partial class UserRegistration : UserControl
    {
        public UserRegistration()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Field values are copied from the text boxes at the start of each button handler, so they
        /// reflect the last click rather than live input.
        /// </summary>
        private string EmailID;
        private string MobilePhone;
        private string UserName;
        private string UserOTP;
        private string Opt1;
        private FontFamily fontf;
        /// <summary>
        /// A caller sets LanguageCode before calling ChangeLanguage. Codes 1 through 9 select
        /// Hindi; any other value, including the default 0, selects English.
        /// </summary>
        public byte LanguageCode;
        public byte LanguageChangeFlag;
        /// <summary>
        /// Stays 0 until ChangeLanguage sets it to 10 for Hindi or 8 for English. SetFontChanges
        /// applies it to every label and button.
        /// </summary>
        private int font_size;
        private ResourceManager resourceMan;
        private string strComma;

        /// <summary>
        /// Sets the shared language name, resources and size, then looks up the font scheme row for
        /// that language before restyling the controls.
        /// </summary>
        internal void ChangeLanguage()
        {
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
                case 9:
                    SharedState.LanguageName = "Hindi";
                    resourceMan = Globals.GetResourceManager("Hindi");
                    fontf = new FontFamily("LeoPalmHindi01K010");
                    font_size = 10;
                    break;
                default:
                    SharedState.LanguageName = "English";
                    resourceMan = Globals.GetResourceManager("English");
                    fontf = new FontFamily("LeopalmEng01");
                    font_size = 8;
                    break;
            }

            // The language name is concatenated into the query, so only the two fixed names chosen
            // above reach it. Rows must have schselect of at least 1.
            SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=1");
            SharedState.LoadFonts();
            SharedState.LoadFonts();
            SetLanguageChanges();
        }

        /// <summary>
        /// resourceMan must already be set by ChangeLanguage; the comma string is read from the
        /// selected language's resources.
        /// </summary>
        private void SetLanguageChanges()
        {
            strComma = resourceMan.GetString("Comma");
            SetFontChanges();
        }

        /// <summary>
        /// Labels take the theme label font and buttons the theme button font; all share the same
        /// size.
        /// </summary>
        private void SetFontChanges()
        {
            lblUserRegistration.FontFamily = SharedState.Theme.LabelFont;
            lblUserRegistration.FontSize = font_size;
            lblRester.FontFamily = SharedState.Theme.LabelFont;
            lblRester.FontSize = font_size;
            lblName.FontFamily = SharedState.Theme.LabelFont;
            lblName.FontSize = font_size;
            lblEmail.FontFamily = SharedState.Theme.LabelFont;
            lblEmail.FontSize = font_size;
            lblMobile.FontFamily = SharedState.Theme.LabelFont;
            lblMobile.FontSize = font_size;
            lblOtp.FontFamily = SharedState.Theme.LabelFont;
            lblOtp.FontSize = font_size;
            btnGetOpt.FontFamily = SharedState.Theme.ButtonFont;
            btnGetOpt.FontSize = font_size;
            btnResendOpt.FontFamily = SharedState.Theme.ButtonFont;
            btnResendOpt.FontSize = font_size;
            btnActivateSoftware.FontFamily = SharedState.Theme.ButtonFont;
            btnActivateSoftware.FontSize = font_size;
            lblNote1.FontFamily = SharedState.Theme.LabelFont;
            lblNote2.FontFamily = SharedState.Theme.LabelFont;
            lblNote1.FontSize = font_size;
            lblNote2.FontSize = font_size;
        }

        /// <summary>
        /// Flags the child as closed, then empties the parent panel, which removes this control and
        /// any siblings. The parent must be a Panel or the cast throws.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Globals.ChildClosed = true;
            ((Panel)this.Parent).Children.Clear();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void btnGetOpt_Click(object sender, RoutedEventArgs e)
        {
            // The network check only tells whether any interface is up; it does not confirm the
            // service is reachable.
            if (!CheckNet())
            {
                MessageBox.Show("No Internet !");
                return;
            }
            UserName = txtName.Text;
            EmailID = txtEmail.Text;
            MobilePhone = txtMobile.Text;
            if (UserName.Length == 0)
            {
                MessageBox.Show("Enter Name");
                return;
            }
            if (EmailID.Length == 0)
            {
                MessageBox.Show("Enter Email ID");
                return;
            }
            // A mobile number under 10 characters is rejected, so the key derivation below always
            // sees more than 8 characters.
            if (MobilePhone.Length < 10)
            {
                MessageBox.Show("Enter Mobile No");
                return;
            }

            string machineId = Security.GetMachineId();
            long machineNumber = Security.GetMachineNumber();
            int mobileLength = MobilePhone.Length;
            int mobileKey = 0;
            if (mobileLength > 8)
            {
                // The last eight characters are parsed as a decimal number; for 9876543210 the key
                // is 76543210. The same key encodes the request and later decodes the reply.
                mobileKey = Convert.ToInt32(MobilePhone.Substring(mobileLength - 8, 8));
            }
            // The request joins machine id and machine number with the "#;$" separator. It is then
            // encoded with the mobile key and sent as UTF-8 Base64, and the other handlers build
            // it the same way.
            string requestKey = machineId + "#;$" + Convert.ToString(machineNumber);
            requestKey = Security.EncodeRequest(requestKey, mobileKey);
            requestKey = Base64Helper.ToBase64(Encoding.UTF8.GetBytes(requestKey));

            DrariVo.remotehost.LeoStarActivationService service = new DrariVo.remotehost.LeoStarActivationService();
            string result = service.RegisterLeoStarEvaluationSoftware(UserName, EmailID, MobilePhone, requestKey, Opt1);
            // Only the exact reply "registered" counts as success; any other text shows a generic
            // error.
            if (result == "registered")
            {
                MessageBox.Show("OTP has been Sent to your Contacts!");
                return;
            }
            MessageBox.Show("Registration Error!");
        }

        /// <summary>
        /// Activation also needs the OTP, and repeats the same validation and request-key
        /// derivation as the OTP request.
        /// </summary>
        private void btnActivateSoftware_Click(object sender, RoutedEventArgs e)
        {
            if (!CheckNet())
            {
                MessageBox.Show("No Internet !");
                return;
            }
            UserName = txtName.Text;
            EmailID = txtEmail.Text;
            MobilePhone = txtMobile.Text;
            UserOTP = txtOtp.Text;
            if (UserName.Length == 0)
            {
                MessageBox.Show("Enter Name");
                return;
            }
            if (EmailID.Length == 0)
            {
                MessageBox.Show("Enter Email ID");
                return;
            }
            if (MobilePhone.Length < 10)
            {
                MessageBox.Show("Enter Mobile No");
                return;
            }
            if (UserOTP.Length == 0)
            {
                MessageBox.Show("Enter OTP");
                return;
            }

            string machineId = Security.GetMachineId();
            long machineNumber = Security.GetMachineNumber();
            int mobileLength = MobilePhone.Length;
            int mobileKey = 0;
            if (mobileLength > 8)
            {
                mobileKey = Convert.ToInt32(MobilePhone.Substring(mobileLength - 8, 8));
            }
            string requestKey = machineId + "#;$" + Convert.ToString(machineNumber);
            requestKey = Security.EncodeRequest(requestKey, mobileKey);
            requestKey = Base64Helper.ToBase64(Encoding.UTF8.GetBytes(requestKey));

            DrariVo.remotehost.LeoStarActivationService service = new DrariVo.remotehost.LeoStarActivationService();
            string result = service.ActivateLeoStarEvaluationSoftware(MobilePhone, UserOTP, requestKey, Opt1);
            // A reply beginning with "Error" is shown to the user as is; anything else is treated
            // as an encoded payload.
            if (!result.StartsWith("Error"))
            {
                result = Encoding.UTF8.GetString(Base64Helper.FromBase64(result));
                result = Security.DecodeText(result, mobileKey);
                // The decoded reply must split into phone, machine id and machine number, in that
                // order, and each part must equal the local value before anything is saved.
                string[] parts = result.Split(new string[] { "#;$" }, StringSplitOptions.None);
                if (parts[0] == MobilePhone && parts[1] == machineId && parts[2] == Convert.ToString(machineNumber))
                {
                    try
                    {
                        // The activation record uses "#$*" as its separator and is encoded with
                        // the mobile key. It is stored behind the plain phone number and a "#",
                        // which is what a reader needs to rebuild the key.
                        string activation = "ActivationDone#$*" + parts[0] + "#$*" + parts[1] + "#$*" + parts[2];
                        activation = Security.EncodeText(activation, mobileKey);
                        activation = MobilePhone + "#" + activation;
                        // Save failures are swallowed so that the serial, license text and launch
                        // still proceed.
                        LicenseStore.SaveActivation(activation);
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        LicenseStore.SaveSerial("110-120-105-1000");
                    }
                    catch (Exception)
                    {
                    }

                    string licenseInfo = "Sample Software (P) Ltd.##ActivationDone#110-120-105-1000#1, Main Road,#Block A,#Sample City-000000,#Country#0000000000#Not-Registered#mail@vendor.example";
                    StringBuilder encodedInfo = new StringBuilder();
                    for (int i = 0; i < licenseInfo.Length; i++)
                    {
                        byte code = Convert.ToByte(licenseInfo[i]);
                        // Each character code is raised by (i + 20) mod 49. Index 0 adds 20, index
                        // 29 adds 0, and index 30 adds 1, so the shift cycles every 49 characters.
                        // Convert.ToByte requires every character to be below 256.
                        encodedInfo.Append(Strings.ChrW(code + (i + 20) % 49));
                    }
                    Globals.WriteLicenseInfo(encodedInfo.ToString());
                    // After the status is set, the panel is removed before the main program
                    // starts. The program's arguments are encoded with the fixed key 1000, not the
                    // mobile key.
                    Globals.ProcessStatus = "ProcessComplete";
                    MessageBox.Show("Registration Done");
                    Globals.ChildClosed = true;
                    ((Panel)this.Parent).Children.Clear();
                    Globals.RunProgram(Path.Combine(SharedState.MainPath, "Programs", "Leostar.exe"), Security.EncodeText(Globals.CommandArgs, 1000), false);
                    return;
                }
                MessageBox.Show("Error in Registration !");
                return;
            }
            MessageBox.Show(result + " !");
        }

        /// <summary>
        /// Unlike the other handlers, this one reads the fields before the network check and never
        /// checks the OTP box.
        /// </summary>
        private void btnResendOpt_Click(object sender, RoutedEventArgs e)
        {
            UserName = txtName.Text;
            EmailID = txtEmail.Text;
            MobilePhone = txtMobile.Text;
            UserOTP = txtOtp.Text;
            if (!CheckNet())
            {
                MessageBox.Show("No Internet !");
                return;
            }
            if (UserName.Length == 0)
            {
                MessageBox.Show("Enter Name");
                return;
            }
            if (EmailID.Length == 0)
            {
                MessageBox.Show("Enter Email ID");
                return;
            }
            if (MobilePhone.Length < 10)
            {
                MessageBox.Show("Enter Mobile No");
                return;
            }

            string machineId = Security.GetMachineId();
            long machineNumber = Security.GetMachineNumber();
            int mobileLength = MobilePhone.Length;
            int mobileKey = 0;
            if (mobileLength > 8)
            {
                mobileKey = Convert.ToInt32(MobilePhone.Substring(mobileLength - 8, 8));
            }
            string requestKey = machineId + "#;$" + Convert.ToString(machineNumber);
            requestKey = Security.EncodeRequest(requestKey, mobileKey);
            requestKey = Base64Helper.ToBase64(Encoding.UTF8.GetBytes(requestKey));

            DrariVo.remotehost.LeoStarActivationService service = new DrariVo.remotehost.LeoStarActivationService();
            string result = service.ResendOtpLeoStarEvalaluationSoftware(MobilePhone, requestKey, Opt1);
            // Any reply other than the exact text "Error" is treated as success, which is looser
            // than the prefix test used by activation.
            if (result != "Error")
            {
                MessageBox.Show("OTP Sent To Your Contacts !");
                return;
            }
            MessageBox.Show("OTP Error !");
        }

        private bool CheckNet()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}

/*
 * Implements a WPF registration panel that collects a name, email, mobile number and one-time
 * code, and activates the software through a remote activation service. btnGetOpt_Click first asks
 * the service whether a payment exists for the mobile and email, which sets CurrentStatus to
 * "MixMode" or "PaidMode" and fills OrderNumber and OrderDate. It then requests an OTP through the
 * matching service call, which also returns SoftwareSerial. btnActivateSoftware_Click later
 * branches on CurrentStatus and sends the order details, hardware string, serial and OTP. A
 * decrypted ten-field reply reporting "Activation Done" is written into LeoStandardMenu statics,
 * local storage, the registry and a database, and the application restarts, so the handlers depend
 * on being clicked in order and share state through instance fields.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media ;
using System.Resources;
using System.Threading ;
using System.Linq ;
using System.Globalization ;
using Microsoft.VisualBasic ;
using System.Text;
using Microsoft.Win32;
using System.IO ;
using System.Management;
using System.Data;
using System.Windows.Controls.Primitives ;
using System.Windows.Media.Effects ;
using System.Windows.Markup ;
using System.Windows.Input ;
using System.Data.SQLite ;
using System.Security ;
using System.Security.Cryptography ;
using System.Net.Security ;
using System.Net.NetworkInformation ;

namespace DrariVo
{
    /// <summary>
    /// Interaction logic for UserRegistrationImode.xaml
    /// </summary>
    public partial class UserRegistrationImode : UserControl
    {


        /// <summary>
        /// Builds the XAML-defined controls. Language and fonts are not applied here;
        /// ChangeLanguage must be called separately.
        /// </summary>
        public UserRegistrationImode()
        {
            InitializeComponent();
        }
        string EmailID;
        string MobilePhone;
        string UserName;
        /// <summary>
        /// Opt1 and Opt2 are assigned only in btnGetOpt_Click and are reused by btnResendOpt_Click,
        /// so a resend before any Get OTP click passes a null Opt1.
        /// </summary>
        string UserOTP, Opt1, Opt2;

        int ActivationCode;
        /// <summary>
        /// Holds "MixMode" or "PaidMode" as decided by CheckImodePaymentStatus.
        /// btnActivateSoftware_Click sends every value other than "MixMode", including null when
        /// Get OTP was never clicked, to ActivatePaidSoftware.
        /// </summary>
        string CurrentStatus;
        internal static int ProtectCode = 796532187;
        /// <summary>
        /// Filled by CheckImodePaymentStatus and by the free-registration reply, then sent back in
        /// every activation request. These fields are never reset between clicks, so values from an
        /// earlier lookup remain if a later one finds nothing.
        /// </summary>
        string OrderNumber = "", OrderDate = "";
        /// <summary>
        /// Serial returned when the OTP is requested. The activation methods send it back, and they
        /// also use its length to cut EntryNo out of the serial the service returns.
        /// </summary>
        string SoftwareSerial;
        bool SaveFlag = false;
        string myKey, MessageStr;
        string UserOtp;

        internal static string TxtDBPass = "YOUR_DB_PASSWORD";


        /// <summary>
        /// The Result fields hold the fields of the decrypted activation payload. They are instance
        /// fields, so a payload without exactly ten fields leaves the previous values in place.
        /// </summary>
        string ResultSerial, ResultHardwarePara;
        string ResultPackageName, ResultPackageCalc, ResultPackagePred, ResultLanguageCode, ResultEndingDate;
        string ResultActivationDate, ResultActivationResult, ResultKeyMode, ResultKeyId;


        FontFamily fontf;
        /// <summary>
        /// LanguageCode selects the resource set in ChangeLanguage: 1 to 9 select Hindi, and 0 or
        /// any value of 10 or more falls to English.
        /// </summary>
        public byte LanguageCode = 0, LanguageChangeFlag = 0;
        int font_size;
        ResourceManager resourceMan;
        bool BeforeInit = true;
        string strComma;

        /// <summary>
        /// Picks the resource manager, font and font size for LanguageCode. It then looks up the
        /// selected font scheme name for that language in the fontmaster table and closes the
        /// reader and connection before applying the texts and fonts.
        /// </summary>
        internal void ChangeLanguage()
        {
            switch (LanguageCode)
            {
                default:
                    LeoStandardMenu.LanguageName = "English";
                    resourceMan = Globals.GetResourceManager("English");
                    fontf = new FontFamily("LeopalmEng01");
                    // font_size is assigned only here (8 or 10), so SetFontChanges relies on this
                    // method having run first.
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
                    LeoStandardMenu.LanguageName = "Hindi";
                    resourceMan = Globals.GetResourceManager("Hindi");
                    fontf = new FontFamily("LeoPalmHindi01K010");
                    font_size = 10;
                    break;
            }


            // The query matches rows whose schselect is 1 or more for the chosen language name,
            // and the scalar result goes to LeoStandardMenu.SelectedPath.
            LeoStandardMenu.SelectedPath = LeoStandardMenu.GetScalarValue("Select schname from fontmaster where schlang='" + LeoStandardMenu.LanguageName + "' and schselect>=1");
            LeoStandardMenu.CloseReader();
            LeoStandardMenu.CloseConnection();
            SetLanguageChanges();
        }

        /// <summary>
        /// Reads the separator string from the resources and splits three resource strings on it,
        /// keeping empty entries, before handing over to SetFontChanges.
        /// </summary>
        private void SetLanguageChanges()
        {
            strComma = resourceMan.GetString("Comma");
            string[] strtotaltop = resourceMan.GetString("UserStr").Split(new string[] { strComma }, StringSplitOptions.None);
            string[] strtopholder = resourceMan.GetString("UserStrTop").Split(new string[] { strComma }, StringSplitOptions.None);
            string[] strbottomholder = resourceMan.GetString("UserStrBot").Split(new string[] { strComma }, StringSplitOptions.None);
            SetFontChanges();
        }

        /// <summary>
        /// Labels always get the LeopalmEng font and the three buttons always get LeoHindi01,
        /// whatever language was picked. Only the size follows font_size.
        /// </summary>
        private void SetFontChanges()
        {
            lblUserRegistration.FontFamily = LeoStandardMenu.Fonts.LeopalmEng;
            lblUserRegistration.FontSize = this.font_size;
            lblRester.FontFamily = LeoStandardMenu.Fonts.LeopalmEng;
            lblRester.FontSize = this.font_size;
            lblName.FontFamily = LeoStandardMenu.Fonts.LeopalmEng;
            lblName.FontSize = this.font_size;
            lblEmail.FontFamily = LeoStandardMenu.Fonts.LeopalmEng;
            lblEmail.FontSize = this.font_size;
            lblMobile.FontFamily = LeoStandardMenu.Fonts.LeopalmEng;
            lblMobile.FontSize = this.font_size;
            lblOtp.FontFamily = LeoStandardMenu.Fonts.LeopalmEng;
            lblOtp.FontSize = this.font_size;
            btnGetOpt.FontFamily = LeoStandardMenu.Fonts.LeoHindi01;
            btnGetOpt.FontSize = this.font_size;
            btnResendOpt.FontFamily = LeoStandardMenu.Fonts.LeoHindi01;
            btnResendOpt.FontSize = this.font_size;
            btnActivateSoftware.FontFamily = LeoStandardMenu.Fonts.LeoHindi01;
            btnActivateSoftware.FontSize = this.font_size;
            lblNote1.FontFamily = LeoStandardMenu.Fonts.LeopalmEng;
            lblNote2.FontFamily = LeoStandardMenu.Fonts.LeopalmEng;
            lblNote1.FontSize = this.font_size;
            lblNote2.FontSize = this.font_size;

        }

        /// <summary>
        /// Closes the panel by setting ReturnToMenu and emptying the parent container. The cast
        /// requires this control to be hosted directly in a Panel.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {

            LeoStandardMenu.ReturnToMenu = true;

            ((Panel)this.Parent).Children.Clear();


        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }


        /// <summary>
        /// Asks the service for the payment status of a mobile/email pair and returns "PaidMode"
        /// only when a record exists that is not the evaluation package. Every failure path returns
        /// "MixMode". As a side effect it fills OrderNumber and OrderDate from the first two
        /// '#'-separated fields.
        /// </summary>
        string CheckImodePaymentStatus(string MobileNo, string Emailid)
        {

            string myKey1 = "YOUR_PAYMENT_SERVICE_KEY";
            string SoftMode = "MixMode";
            try
            {
                SoftMode = "MixMode";
                remotehost.LeoStarActivationService LResult = new remotehost.LeoStarActivationService();
                // A reply of exactly "Error" skips decryption and leaves SoftMode at "MixMode".
                string Result = LResult.CheckPaymentStatus(MobileNo, Emailid, myKey1);
                if (Result != "Error")
                {
                    // The reply is decrypted with a fixed integer key before being split on '#'.
                    Result = CryptoHelper.DecryptWithKey(Result, 810617);
                    if (Result.Length > 0)
                    {
                        string[] strResult = Result.Split('#');
                        // The first field is checked for "paymentnotfound", but "Expired" is
                        // compared against the whole decrypted string. Reading field index 3 needs
                        // at least four fields, and any exception thrown here is swallowed,
                        // leaving "MixMode".
                        if (strResult[0] == "paymentnotfound" || Result == "Expired")
                        {
                            SoftMode = "MixMode";
                        }
                        else if (strResult[3] == "LeoStar-I Evaluation")
                        {
                            SoftMode = "MixMode";
                            OrderNumber = strResult[0];
                            OrderDate = strResult[1];
                        }
                        else
                        {
                            SoftMode = "PaidMode";
                            OrderNumber = strResult[0];
                            OrderDate = strResult[1];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            // OrderDate is parsed as US month/day/year and rewritten as day/month/year with a
            // two-digit day and month. A parse failure keeps the original text.
            if (OrderDate.Length > 0)
            {
                try
                {
                    CultureInfo Fr = new CultureInfo("en-US");

                    DateTime dt = Convert.ToDateTime(OrderDate, Fr);
                    OrderDate = Convert.ToString(dt.Day).PadLeft(2, '0') + "/" + Convert.ToString(dt.Month).PadLeft(2, '0') + "/" + dt.Year;
                }
                catch (Exception ex)
                {

                }
            }
            return SoftMode;
        }












        /// <summary>
        /// Requests an OTP. It waits for connectivity, validates the inputs and checks the payment
        /// status. It then either registers for evaluation mode (after the user confirms) or asks
        /// for a paid-mode activation OTP, storing SoftwareSerial from the reply.
        /// </summary>
        private void btnGetOpt_Click(object sender, RoutedEventArgs e)
        {


            bool tryAgain = true;

            CurrentStatus = "MixMode";


            // Loops while the user keeps answering Yes to the retry prompt, pausing half a second
            // between checks. Answering No ends the loop, and the check after it then aborts the
            // handler.
            while (tryAgain)
            {
                if (!LeoStandardMenu.IsInternetAvailable())
                {
                    MessageBoxResult messageBoxResult = MessageBox.Show("No Internet, Retry (Yes/No)?", "Internet Error", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (messageBoxResult == MessageBoxResult.Yes)
                    {
                        tryAgain = true;
                    }
                    else
                    {
                        tryAgain = false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                else
                {
                    tryAgain = false;
                }
            }


            if (!LeoStandardMenu.IsInternetAvailable())
            {
                return;
            }


            UserName = txtName.Text; ;
            EmailID = txtEmail.Text;
            MobilePhone = txtMobile.Text;

            if (UserName.Length == 0)
            {
                MessageBox.Show("Enter Name");
                return;
            }
            else if (EmailID.Length == 0)
            {
                MessageBox.Show("Enter Email ID");
                return;
            }
            else if (MobilePhone.Length < 10)
            {
                MessageBox.Show("Enter Mobile No");
                return;
            }

            // Sets CurrentStatus, OrderNumber and OrderDate, all of which
            // btnActivateSoftware_Click later depends on.
            CurrentStatus = CheckImodePaymentStatus(MobilePhone, EmailID);

            Opt1 = "YOUR_ACTIVATION_SERVICE_KEY"; ;
            Opt2 = "YOUR_ACTIVATION_SERVICE_KEY"; ;


            if (CurrentStatus == "MixMode")
            {
                string MessageStr = "Payment Not Found! Verify your details. Click YES for Evaluation Mode";
                string MessageTitle = "Payment Verification Informarion";
                MessageBoxButton messageBoxButton = MessageBoxButton.YesNoCancel;
                MessageBoxImage messageBoxImage = MessageBoxImage.Warning;
                MessageBoxResult messageBoxResult1 = MessageBox.Show(MessageStr, MessageTitle, messageBoxButton, messageBoxImage, MessageBoxResult.Yes);
                bool ReturnFlag = false;

                // Only Yes continues into evaluation registration. No and Cancel both abort, and
                // closing a YesNoCancel box with its close button also returns Cancel.
                switch (messageBoxResult1)
                {

                    case MessageBoxResult.Cancel:
                        ReturnFlag = true;
                        break;
                    case MessageBoxResult.Yes:
                        ReturnFlag = false;
                        break;
                    case MessageBoxResult.No:
                        ReturnFlag = true;
                        break;

                }
                if (ReturnFlag) return;


            }


            if (CurrentStatus == "MixMode")
            {
                string SaveStr, RegisterStr;

                string HardwarePara = CryptoHelper.GetHardwarePara();

                // The request is the order number, order date, hardware string, mobile and email
                // joined with "#$*" and encrypted as one string. When no payment was found, the
                // two order fields are empty or left over from an earlier lookup.
                SaveStr = OrderNumber + "#$*" + OrderDate + "#$*" + HardwarePara + "#$*" + MobilePhone + "#$*" + EmailID;
                SaveStr = CryptoHelper.EncryptString(SaveStr);

                remotehost.LeoStarActivationService RegisterDemoSoftware = new remotehost.LeoStarActivationService();

                RegisterStr = RegisterDemoSoftware.RegisterLeoStarImodeFreeSoftwareV2(SaveStr, Opt1, Opt2);
                if (RegisterStr.Contains("#$*"))
                {
                    string a = "#$*";
                    // The reply is expected as status, serial, order number and order date,
                    // separated by "#$*". Success requires the status "registered" and a non-empty
                    // serial.
                    string[] RegisterResult = RegisterStr.Split(new[] { a }, StringSplitOptions.None);
                    if (RegisterResult.Length > 1)
                    {
                        MessageStr = RegisterResult[0];
                        SoftwareSerial = RegisterResult[1];
                        OrderNumber = RegisterResult[2];
                        OrderDate = RegisterResult[3];
                    }
                    if (RegisterResult[0] == "registered" && SoftwareSerial.Length > 0)
                    {
                        MessageBox.Show("OTP has been Sent to your Mobile & Email");
                    }
                    else
                    {
                        MessageBox.Show("Registration Error!");
                    }
                }
            }
            else
            {
                string ActivationResult, KeyStr;
                Opt1 = "YOUR_ACTIVATION_SERVICE_KEY";
                Opt2 = "YOUR_ACTIVATION_SERVICE_KEY";


                ActivationResult = "";


                string HardwarePara = CryptoHelper.GetHardwarePara();
                // Same payload layout as the evaluation request, sent to the paid
                // activation-registration call.
                KeyStr = OrderNumber + "#$*" + OrderDate + "#$*" + HardwarePara + "#$*" + MobilePhone + "#$*" + EmailID;
                KeyStr = CryptoHelper.EncryptString(KeyStr);
                remotehost.LeoStarActivationService PaidRegister = new remotehost.LeoStarActivationService();
                string PaidRegisterStr = PaidRegister.LeoStarImodeActivationRegistration(KeyStr, Opt1, Opt2);
                if (PaidRegisterStr != "Error")
                {
                    // A reply without a separator is treated as a bare status with no serial. Only
                    // "Done" counts as success, and a reply of exactly "Error" shows no message at
                    // all.
                    string[] PaidRegisterResult = PaidRegisterStr.Split(new string[] { "#$*" }, StringSplitOptions.None);
                    if (PaidRegisterResult.Length > 1)
                    {
                        ActivationResult = PaidRegisterResult[0];
                        SoftwareSerial = PaidRegisterResult[1];
                    }
                    else
                    {
                        ActivationResult = PaidRegisterResult[0];
                        SoftwareSerial = "";
                    }
                    if (ActivationResult == "Done")
                    {
                        MessageBox.Show("OTP sent to your registered Mobile & Email");
                    }
                    else
                    {
                        MessageBox.Show("Error ! Unable to Get OTP");
                    }
                }

            }
        }


        /// <summary>
        /// Validates the form and runs the activation that matches CurrentStatus, showing a wait
        /// cursor meanwhile. Every early return resets the cursor to Arrow first.
        /// </summary>
        private void btnActivateSoftware_Click(object sender, RoutedEventArgs e)
        {

            // CheckNet only reports whether any network interface is up, not whether the service
            // is reachable.
            if (!CheckNet())
            {
                MessageBox.Show("No Internet !");
                return;
            }


            Mouse.OverrideCursor = Cursors.Wait;

            UserName = txtName.Text; ;
            EmailID = txtEmail.Text;
            MobilePhone = txtMobile.Text;
            UserOTP = txtOtp.Text;

            if (UserName.Length == 0)
            {
                Mouse.OverrideCursor = Cursors.Arrow;
                MessageBox.Show("Enter Name");
                return;
            }
            else if (EmailID.Length == 0)
            {
                Mouse.OverrideCursor = Cursors.Arrow;
                MessageBox.Show("Enter Email ID");
                return;
            }
            else if (MobilePhone.Length < 10)
            {
                Mouse.OverrideCursor = Cursors.Arrow;
                MessageBox.Show("Enter Mobile No");
                return;
            }
            else if (UserOTP.Length == 0)
            {
                Mouse.OverrideCursor = Cursors.Arrow;
                MessageBox.Show("Enter OTP");
                return;
            }

            // The user details must be copied into the shared statics before activating, because
            // the registration payload built after a successful activation reads them from
            // LeoStandardMenu.
            LeoStandardMenu.UserName = UserName;
            LeoStandardMenu.UserEmail = EmailID;
            LeoStandardMenu.UserMobile = MobilePhone;

            if (CurrentStatus == "MixMode")
            {
                ActivateMixModeSoftware();
            }
            else
            {
                ActivatePaidSoftware();
            }

            Mouse.OverrideCursor = Cursors.Arrow;
        }


        /// <summary>
        /// Formats the local current date as day/month/year with a two-digit day and month and a
        /// four-digit year.
        /// </summary>
        private string GetCurrentDate()
        {
            var ResultStr = string.Concat(string.Format("{0:00}", DateTime.Now.Day), "/", string.Format("{0:00}", DateTime.Now.Month), "/", DateTime.Now.Year);
            return ResultStr;
        }































        /// <summary>
        /// Completes an evaluation-mode activation. It sends the order data, hardware string,
        /// serial and OTP, then decodes the two-part reply into the ten payload fields. When the
        /// service reports "Activation Done" and the returned hardware string matches this machine,
        /// it stores the activation everywhere and restarts the application.
        /// </summary>
        private void ActivateMixModeSoftware()
        {
            string DemoSerial = "YOUR_ACTIVATION_SERVICE_KEY";
            string CurSerial = "YOUR_ACTIVATION_SERVICE_SECRET";
            LeoStandardMenu.ActivationResult = "Error";

            UserOtp = txtOtp.Text;
            if (UserOtp.Length == 0)
            {
                MessageBox.Show("Please enter OTP");
                return;
            }

            string CurrentHardwarePara = CryptoHelper.GetHardwarePara();

            // Field order is order number, order date, current hardware string, serial and OTP,
            // joined with "#$*" and encrypted as one string.
            string ActivationSaveStr = OrderNumber + "#$*" + OrderDate + "#$*" + CurrentHardwarePara + "#$*" + SoftwareSerial + "#$*" + UserOtp;
            ActivationSaveStr = CryptoHelper.EncryptString(ActivationSaveStr);

            remotehost.LeoStarActivationService ActivateSoftware = new remotehost.LeoStarActivationService();

            string ActivateStr = ActivateSoftware.ActivateLeoStarImodeFreeSoftwareV2(ActivationSaveStr, DemoSerial, CurSerial);
            string ActivateResult = "";
            string AccessCode = "";
            string DecryptKey = "";
            string[] ActivateArray = { "#$*" };

            // A reply without "#$*" has no access code and ends with "Activation Error !". With
            // the separator, only the first two parts are used.
            if (ActivateStr.Contains("#$*"))
            {
                string[] ActivateStrAll = ActivateStr.Split(ActivateArray, StringSplitOptions.None);
                ActivateResult = ActivateStrAll[0];
                AccessCode = ActivateStrAll[1];
            }
            else
            {
                ActivateResult = ActivateStr;
                AccessCode = "";
            }

            if (AccessCode.Length == 0)
            {
                MessageBox.Show("Activation Error !");
                return;
            }
            // The first part decrypts to a "#$*" list whose first field is the serial that the
            // rest of the method uses.
            ActivateResult = CryptoHelper.DecryptString(ActivateResult);
            string[] ActivateResultArray = ActivateResult.Split(ActivateArray, StringSplitOptions.None);
            ResultSerial = ActivateResultArray[0];
            int SerialCode = SoftwareSerial.Length;
            // EntryNo is the last four characters followed by the three before the separator,
            // using SoftwareSerial's length as the offset, so both serials must be the same
            // length. For a 16-character serial "101-202-303-4040" this gives "4040" + "303" =
            // 4040303, which then decrypts the access code.
            int EntryNo = Convert.ToInt32(ResultSerial.Substring(SerialCode - 4, 4) + ResultSerial.Substring(SerialCode - 8, 3));

            DecryptKey = CryptoHelper.DecryptWithKey(AccessCode, EntryNo);


            if (DecryptKey.Length > 0)
            {
                string[] DecryptArray = { "#$*" };
                string[] ResultArray = DecryptKey.Split(DecryptArray, StringSplitOptions.None);
                // Only a payload with exactly ten fields is unpacked, and ResultKeyId must parse
                // as a long.
                if (ResultArray.Length == 10)
                {
                    ResultHardwarePara = ResultArray[0];
                    ResultPackageName = ResultArray[1];
                    ResultPackageCalc = ResultArray[2];
                    ResultPackagePred = ResultArray[3];
                    ResultLanguageCode = ResultArray[4];
                    ResultEndingDate = ResultArray[5];
                    ResultActivationDate = ResultArray[6];
                    ResultActivationResult = ResultArray[7];
                    ResultKeyMode = ResultArray[8];
                    ResultKeyId = ResultArray[9];
                    LeoStandardMenu.PublicKeyId = Convert.ToInt64(ResultKeyId);
                }

                // The serial is read as four numeric groups at offsets 0, 4, 8 and 12, which
                // assumes the "NNN-NNN-NNN-NNNN" layout. A non-digit group makes Convert.ToInt32
                // throw.
                if (ResultActivationResult == "Activation Done")
                {
                    LeoStandardMenu.SerialKeyPara[0] = Convert.ToInt32(ResultSerial.Substring(0, 3));
                    LeoStandardMenu.SerialKeyPara[1] = Convert.ToInt32(ResultSerial.Substring(4, 3));
                    LeoStandardMenu.SerialKeyPara[2] = Convert.ToInt32(ResultSerial.Substring(8, 3));
                    LeoStandardMenu.SerialKeyPara[3] = Convert.ToInt32(ResultSerial.Substring(12, 4));
                    LeoStandardMenu.Key1 = 27429;
                    LeoStandardMenu.Key2 = 11401;
                    LeoStandardMenu.CHKey = LResult.GetCPU(ResultHardwarePara);
                    LeoStandardMenu.Key1Show = LeoStandardMenu.Key1;
                    LeoStandardMenu.Key2Show = LeoStandardMenu.Key2;
                    LeoStandardMenu.Key3Show = LeoStandardMenu.CHKey;
                    LeoStandardMenu.SPKey = "YOUR_DECRYPT_KEY";
                    LeoStandardMenu.ProtectCode = Convert.ToInt64(796532187);
                    LeoStandardMenu.DecyptKey = LeoStandardMenu.SPKey;
                    LeoStandardMenu.LastDate = GetCurrentDate();
                    LeoStandardMenu.Hn = "LeoStar";
                    LeoStandardMenu.EndDate = "00000000";
                    LeoStandardMenu.LatDate = "00000000";
                    LeoStandardMenu.RecCnt = 2;
                    LeoStandardMenu.IdNo = 4;
                    LeoStandardMenu.CalcPara = ResultPackageCalc;
                    LeoStandardMenu.PredPara = ResultPackagePred;
                    LeoStandardMenu.LanguageCode = (ResultLanguageCode);


                    // Falls back to the working directory when no main path has been set, and uses
                    // the same path for documents.
                    if (LeoStandardMenu.Main_Path.Length == 0)
                    {
                        LeoStandardMenu.Main_Path = Directory.GetCurrentDirectory();
                    }

                    LeoStandardMenu.DocPath = LeoStandardMenu.Main_Path;
                    LeoStandardMenu.ActivationMode = "IModePaid";

                    // A failure while saving the path only clears the hosting panel; the method
                    // still carries on with the remaining steps.
                    try
                    {
                        LResult.Save_Path();
                    }
                    catch (Exception msg)
                    {
                        ((Panel)this.Parent).Children.Clear();
                    }

                    // The mode is first set to "IModePaid" for Save_Path and then switched to
                    // "IModeDemo" for the rest of this evaluation flow. ActivatePaidSoftware
                    // leaves it at "IModePaid".
                    LeoStandardMenu.ActivationMode = "IModeDemo";

                    // Everything below runs only when the hardware string returned by the service
                    // equals this machine's. Otherwise the method returns without a message and
                    // without restarting.
                    if (CurrentHardwarePara == ResultHardwarePara)
                    {
                        // Each persistence step has its own try block, so a failure in one still
                        // lets the later ones run.
                        try
                        {
                            string msg1;
                            msg1 = LResult.ReadActivationMode();
                            msg1 = CryptoHelper.DeLetter(msg1, EntryNo);
                            LResult.SaveActivationMode(msg1, "");


                        }
                        catch (Exception eee)
                        {

                        }

                        try
                        {
                            string MBPara;
                            // The stored record is the serial, hardware string, registration date,
                            // activation date, ending date and a fixed tag, joined with "#$*" and
                            // transformed with EntryNo before saving.
                            MBPara = ResultSerial + "#$*" + CurrentHardwarePara + "#$*" + CryptoHelper.GetRegDate() + "#$*" + ResultActivationDate + "#$*" + ResultEndingDate + "#$*" + "LeoStarIMode";
                            MBPara = CryptoHelper.DeLetter(MBPara, EntryNo);
                            LResult.SaveMisPath(MBPara);

                            string ToBePara;
                            ToBePara = MobilePhone + "#;$" + EmailID + "#;$" + UserName;
                            LResult.SaveAdminPath(ToBePara);
                        }
                        catch (Exception es)
                        {

                        }

                        try
                        {
                            LResult.SaveSltUserLoggingByDate(ResultSerial);
                        }
                        catch (Exception er)
                        {

                        }

                        try
                        {
                            SaveKeyModeToLocalDb(ResultKeyMode, ResultSerial);
                        }
                        catch (Exception eee)
                        {

                        }

                        try
                        {
                            SaveKeyModeToUserReg(ResultKeyMode, ResultSerial);
                        }
                        catch (Exception eee)
                        {

                        }
                        // Counts the '1' flags in the language code: "1100" gives 2 and stays
                        // "Bilingual", while "1101" gives 3 and becomes "Multilingual".
                        int LanguageNos = ResultLanguageCode.ToCharArray().Count(c => c == '1');
                        string LangCode = "Bilingual";
                        if (LanguageNos > 2)
                        {
                            LangCode = "Multilingual";
                        }

                        string act_regsn_data;
                        int act_regsn_data_len;
                        string act_regsn_data_crypt;


                        act_regsn_data = LeoStandardMenu.UserName + "##" + "ActivationDone" + "#" + ResultSerial + "#" + LeoStandardMenu.UserEmail + "#" + LeoStandardMenu.UserMobile + "####" + ResultPackageName + "#" + LangCode + "#";

                        act_regsn_data_len = act_regsn_data.Length;
                        act_regsn_data_crypt = string.Empty;

                        // Shifts each character's code by (i + 20) mod 49. For example, 'A' (65)
                        // at index 0 becomes 'U' (85), and the shift drops back to 0 at index 29.
                        // The payload must contain only characters up to U+00FF, because
                        // Convert.ToByte throws for larger code points.
                        for (int i = 0; i < act_regsn_data_len; i++)
                        {
                            byte ll = Convert.ToByte(Convert.ToChar(act_regsn_data.Substring(i, 1)));
                            act_regsn_data_crypt = act_regsn_data_crypt + Strings.ChrW(ll + ((i + 20) % 49));
                        }
                        LeoStandardMenu.SendRegistrationData(act_regsn_data_crypt);




                        // Marks the process complete in the shared statics before the restart, so
                        // later code can tell that activation succeeded.
                        LeoStandardMenu.ActivationResult = "ProcessComplete";
                        LeoStandardMenu.ActivationMsg = "ActivationDone";
                        LeoStandardMenu.OneTimeSoftwareSerial = ResultSerial;
                        try
                        {
                            LResult obj = new LResult();
                            obj.LeoAssetBookProcess(0);
                        }
                        catch (Exception err)
                        {
                        }


                        ((Panel)this.Parent).Children.Clear();
                        // Application.Restart starts a new instance of the executable, and the WPF
                        // Shutdown that follows ends the current one.
                        System.Windows.Forms.Application.Restart();

                        Application.Current.Shutdown();


                    }
                }

            }


        }


        /// <summary>
        /// Paid-mode counterpart of ActivateMixModeSoftware, with the same request layout, reply
        /// decoding and persistence steps. It calls the paid activation service instead, and it
        /// keeps ActivationMode at "IModePaid" after saving the path.
        /// </summary>
        private void ActivatePaidSoftware()
        {
            string DemoSerial = "YOUR_ACTIVATION_SERVICE_KEY";
            string CurSerial = "YOUR_ACTIVATION_SERVICE_SECRET";
            LeoStandardMenu.ActivationResult = "Error";

            UserOtp = txtOtp.Text;
            if (UserOtp.Length == 0)
            {
                MessageBox.Show("Please enter OTP");
                return;
            }

            string CurrentHardwarePara = CryptoHelper.GetHardwarePara();

            string ActivationSaveStr = OrderNumber + "#$*" + OrderDate + "#$*" + CurrentHardwarePara + "#$*" + SoftwareSerial + "#$*" + UserOtp;
            ActivationSaveStr = CryptoHelper.EncryptString(ActivationSaveStr);

            remotehost.LeoStarActivationService ActivateSoftware = new remotehost.LeoStarActivationService();
            // The reply uses the same "encrypted serial part#$*access code" layout as the
            // evaluation call.
            string ActivateStr = ActivateSoftware.LeoStarImodeActivation_V3_02(ActivationSaveStr, DemoSerial, CurSerial);
            string ActivateResult = "";
            string AccessCode = "";
            string DecryptKey = "";
            string[] ActivateArray = { "#$*" };

            if (ActivateStr.Contains("#$*"))
            {
                string[] ActivateStrAll = ActivateStr.Split(ActivateArray, StringSplitOptions.None);
                ActivateResult = ActivateStrAll[0];
                AccessCode = ActivateStrAll[1];
            }
            else
            {
                ActivateResult = ActivateStr;
                AccessCode = "";
            }

            if (AccessCode.Length == 0)
            {
                MessageBox.Show("Activation Error !");
                return;
            }
            ActivateResult = CryptoHelper.DecryptString(ActivateResult);
            string[] ActivateResultArray = ActivateResult.Split(ActivateArray, StringSplitOptions.None);
            ResultSerial = ActivateResultArray[0];
            int SerialCode = SoftwareSerial.Length;
            // Same derivation as in evaluation mode: for "101-202-303-4040", EntryNo is 4040303,
            // the key for the access code and for the stored records.
            int EntryNo = Convert.ToInt32(ResultSerial.Substring(SerialCode - 4, 4) + ResultSerial.Substring(SerialCode - 8, 3));

            DecryptKey = CryptoHelper.DecryptWithKey(AccessCode, EntryNo);


            if (DecryptKey.Length > 0)
            {
                string[] DecryptArray = { "#$*" };
                string[] ResultArray = DecryptKey.Split(DecryptArray, StringSplitOptions.None);
                if (ResultArray.Length == 10)
                {
                    ResultHardwarePara = ResultArray[0];
                    ResultPackageName = ResultArray[1];
                    ResultPackageCalc = ResultArray[2];
                    ResultPackagePred = ResultArray[3];
                    ResultLanguageCode = ResultArray[4];
                    ResultEndingDate = ResultArray[5];
                    ResultActivationDate = ResultArray[6];
                    ResultActivationResult = ResultArray[7];
                    ResultKeyMode = ResultArray[8];
                    ResultKeyId = ResultArray[9];
                    LeoStandardMenu.PublicKeyId = Convert.ToInt64(ResultKeyId);
                }

                // ResultActivationResult is an instance field, so if this reply did not have ten
                // fields it still holds the value from any earlier activation attempt.
                if (ResultActivationResult == "Activation Done")
                {
                    LeoStandardMenu.SerialKeyPara[0] = Convert.ToInt32(ResultSerial.Substring(0, 3));
                    LeoStandardMenu.SerialKeyPara[1] = Convert.ToInt32(ResultSerial.Substring(4, 3));
                    LeoStandardMenu.SerialKeyPara[2] = Convert.ToInt32(ResultSerial.Substring(8, 3));
                    LeoStandardMenu.SerialKeyPara[3] = Convert.ToInt32(ResultSerial.Substring(12, 4));
                    LeoStandardMenu.Key1 = 27429;
                    LeoStandardMenu.Key2 = 11401;
                    LeoStandardMenu.CHKey = LResult.GetCPU(ResultHardwarePara);
                    LeoStandardMenu.Key1Show = LeoStandardMenu.Key1;
                    LeoStandardMenu.Key2Show = LeoStandardMenu.Key2;
                    LeoStandardMenu.Key3Show = LeoStandardMenu.CHKey;
                    LeoStandardMenu.SPKey = "YOUR_DECRYPT_KEY";
                    LeoStandardMenu.ProtectCode = Convert.ToInt64(796532187);
                    LeoStandardMenu.DecyptKey = LeoStandardMenu.SPKey;
                    LeoStandardMenu.LastDate = GetCurrentDate();
                    LeoStandardMenu.Hn = "LeoStar";
                    LeoStandardMenu.EndDate = "00000000";
                    LeoStandardMenu.LatDate = "00000000";
                    LeoStandardMenu.RecCnt = 2;
                    LeoStandardMenu.IdNo = 4;
                    LeoStandardMenu.CalcPara = ResultPackageCalc;
                    LeoStandardMenu.PredPara = ResultPackagePred;
                    LeoStandardMenu.LanguageCode = (ResultLanguageCode);


                    if (LeoStandardMenu.Main_Path.Length == 0)
                    {
                        LeoStandardMenu.Main_Path = Directory.GetCurrentDirectory();
                    }

                    LeoStandardMenu.DocPath = LeoStandardMenu.Main_Path;
                    LeoStandardMenu.ActivationMode = "IModePaid";

                    try
                    {
                        LResult.Save_Path();
                    }
                    catch (Exception msg)
                    {
                        ((Panel)this.Parent).Children.Clear();
                    }

                    // Persistence, the registration report and the restart happen only when the
                    // returned hardware string equals this machine's.
                    if (CurrentHardwarePara == ResultHardwarePara)
                    {
                        try
                        {
                            string msg1;
                            msg1 = LResult.ReadActivationMode();
                            msg1 = CryptoHelper.DeLetter(msg1, EntryNo);
                            LResult.SaveActivationMode(msg1, "");


                        }
                        catch (Exception eee)
                        {

                        }

                        try
                        {
                            string MBPara;
                            MBPara = ResultSerial + "#$*" + CurrentHardwarePara + "#$*" + CryptoHelper.GetRegDate() + "#$*" + ResultActivationDate + "#$*" + ResultEndingDate + "#$*" + "LeoStarIMode";
                            MBPara = CryptoHelper.DeLetter(MBPara, EntryNo);
                            LResult.SaveMisPath(MBPara);

                            string ToBePara;
                            ToBePara = MobilePhone + "#;$" + EmailID + "#;$" + UserName;
                            LResult.SaveAdminPath(ToBePara);
                        }
                        catch (Exception es)
                        {

                        }

                        try
                        {
                            LResult.SaveSltUserLoggingByDate(ResultSerial);
                        }
                        catch (Exception er)
                        {

                        }

                        try
                        {
                            SaveKeyModeToLocalDb(ResultKeyMode, ResultSerial);
                        }
                        catch (Exception eee)
                        {

                        }

                        try
                        {
                            SaveKeyModeToUserReg(ResultKeyMode, ResultSerial);
                        }
                        catch (Exception eee)
                        {

                        }
                        // More than two '1' flags in the language code marks the package as
                        // "Multilingual"; otherwise it is "Bilingual".
                        int LanguageNos = ResultLanguageCode.ToCharArray().Count(c => c == '1');
                        string LangCode = "Bilingual";
                        if (LanguageNos > 2)
                        {
                            LangCode = "Multilingual";
                        }

                        string act_regsn_data;
                        int act_regsn_data_len;
                        string act_regsn_data_crypt;


                        act_regsn_data = LeoStandardMenu.UserName + "##" + "ActivationDone" + "#" + ResultSerial + "#" + LeoStandardMenu.UserEmail + "#" + LeoStandardMenu.UserMobile + "####" + ResultPackageName + "#" + LangCode + "#";

                        act_regsn_data_len = act_regsn_data.Length;
                        act_regsn_data_crypt = string.Empty;

                        // Same per-character shift of (i + 20) mod 49 as in evaluation mode, so
                        // the receiver can reverse it by index.
                        for (int i = 0; i < act_regsn_data_len; i++)
                        {
                            byte ll = Convert.ToByte(Convert.ToChar(act_regsn_data.Substring(i, 1)));
                            act_regsn_data_crypt = act_regsn_data_crypt + Strings.ChrW(ll + ((i + 20) % 49));
                        }
                        LeoStandardMenu.SendRegistrationData(act_regsn_data_crypt);




                        LeoStandardMenu.ActivationResult = "ProcessComplete";
                        LeoStandardMenu.ActivationMsg = "ActivationDone";
                        LeoStandardMenu.OneTimeSoftwareSerial = ResultSerial;
                        try
                        {
                            LResult obj = new LResult();
                            obj.LeoAssetBookProcess(0);
                        }
                        catch (Exception err)
                        {
                        }


                        ((Panel)this.Parent).Children.Clear();
                        System.Windows.Forms.Application.Restart();

                        Application.Current.Shutdown();


                    }
                }

            }


        }


        /// <summary>
        /// Stores the key mode through LResult.SaveKeyMode. It returns "sucess" or "error" from
        /// that call, or "Error" when an exception occurs. The stored value is the encoded serial,
        /// then "#$*", then the key mode plus PublicKeyId + EntryNo transformed with EntryNo.
        /// </summary>
        private string SaveKeyModeToLocalDb(string SoftMode, string SoftSerial)
        {
            var ReturnResult = "Error";
            try
            {
                string Head1 = TextEncoder.Encode(Encoding.UTF8.GetBytes(SoftSerial));
                int EntryNo = 0;
                // EntryNo is the fourth dash group plus the third. For "101-202-303-4040" that is
                // 4040 + 303 = 4343, and serials of ten characters or fewer use 0.
                if (SoftSerial.Length > 10)
                {
                    string[] SwSerial_Split = SoftSerial.Split('-');
                    EntryNo = Convert.ToInt32(SwSerial_Split[3]);
                    EntryNo = EntryNo + Convert.ToInt32(SwSerial_Split[2]);
                }

                // PublicKeyId must already be set from the activation payload, because it is added
                // to EntryNo here.
                SoftMode = SoftMode + "#$*" + Convert.ToString(LeoStandardMenu.PublicKeyId + EntryNo);
                SoftMode = CryptoHelper.EncodeLetter(SoftMode, EntryNo);
                string Head2 = Head1 + "#$*" + SoftMode;

                bool CR = LResult.SaveKeyMode(Head2);
                if (CR)
                {
                    ReturnResult = "sucess";
                }
                else
                {
                    ReturnResult = "error";
                }


            }
            catch (Exception e)
            {

            }


            return ReturnResult;

        }


        /// <summary>
        /// Builds the same value as SaveKeyModeToLocalDb and writes it to the DbPath value of a
        /// per-user registry key. CreateSubKey opens the key or creates it if missing, and the
        /// method returns "sucess" only after the write.
        /// </summary>
        private string SaveKeyModeToUserReg(string SoftMode, string SoftSerial)
        {
            var ReturnResult = "Error";
            try
            {
                string Head1 = TextEncoder.Encode(Encoding.UTF8.GetBytes(SoftSerial));
                int EntryNo = 0;
                if (SoftSerial.Length > 10)
                {
                    string[] SwSerial_Split = SoftSerial.Split('-');
                    EntryNo = Convert.ToInt32(SwSerial_Split[3]);
                    EntryNo = EntryNo + Convert.ToInt32(SwSerial_Split[2]);
                }

                SoftMode = SoftMode + "#$*" + Convert.ToString(LeoStandardMenu.PublicKeyId + EntryNo);
                SoftMode = CryptoHelper.EncodeLetter(SoftMode, EntryNo);
                string Head2 = Head1 + "#$*" + SoftMode;
                try
                {
                    RegistryKey key;
                    key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\JalvaNo\\LeoStari");
                    key.SetValue("DbPath", Head2);
                    key.Close();
                    ReturnResult = "sucess";
                }
                catch (Exception msg)
                {
                }

            }
            catch (Exception e)
            {

            }


            return ReturnResult;

        }








        /// <summary>
        /// Asks the service to resend the OTP for the entered mobile. It sends this machine's
        /// hardware string and registration date, transformed with a key taken from the mobile
        /// number and then text-encoded.
        /// </summary>
        private void btnResendOpt_Click(object sender, RoutedEventArgs e)
        {

            UserName = txtName.Text; ;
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
            else if (EmailID.Length == 0)
            {
                MessageBox.Show("Enter Email ID");
                return;
            }
            else if (MobilePhone.Length < 10)
            {
                MessageBox.Show("Enter Mobile No");
                return;
            }

            string CurrentHardwarePara = CryptoHelper.GetHardwarePara();
            long Exdate = CryptoHelper.GetRegDate();


            // EntryNo is the last eight characters of the mobile parsed as an integer, so
            // "9876543210" gives 76543210. Numbers of eight characters or fewer use 0, and a
            // non-digit among the last eight makes Convert.ToInt32 throw.
            int LPlen = MobilePhone.Length;
            string lhead2 = "";
            int EntryNo = 0;
            if (LPlen > 8)
            {
                lhead2 = MobilePhone.Substring(LPlen - 8, 8);
                EntryNo = Convert.ToInt32(lhead2);
            }
            string TransferData = CurrentHardwarePara + "#;$" + Convert.ToString(Exdate);
            TransferData = CryptoHelper.EncodeLetter(TransferData, EntryNo);
            TransferData = TextEncoder.Encode(Encoding.UTF8.GetBytes(TransferData));


            remotehost.LeoStarActivationService LActivate = new remotehost.LeoStarActivationService();
            // Opt1 comes from the most recent Get OTP click. Only a reply of exactly "Error" is
            // treated as failure.
            string LErrorCount = LActivate.ResendOtpLeoStarEvalaluationSoftware(MobilePhone, TransferData, Opt1);
            if (LErrorCount != "Error")
            {
                MessageBox.Show("OTP Sent To Your Contacts !");

            }
            else
            {
                MessageBox.Show("OTP Error !");
            }
        }










        /// <summary>
        /// Returns NetworkInterface.GetIsNetworkAvailable unchanged, which is true when any
        /// non-loopback interface is up.
        /// </summary>
        private bool CheckNet()
        {
            bool isNetAvailable;
            isNetAvailable = NetworkInterface.GetIsNetworkAvailable();
            if (isNetAvailable)
            {
                isNetAvailable = true;
            }
            else
            {
                isNetAvailable = false;
            }


            return isNetAvailable;

        }




        /// <summary>
        /// Removes '(', ')' and '-' but keeps every other character, including spaces, then cuts
        /// the result to ten characters. For example, "(98)7654-32105" becomes "98765432105" and
        /// then "9876543210".
        /// </summary>
        private string CheckMobile(string MobileNo)
        {

            int FLength = MobileNo.Length;
            var ReturnNo = "";
            for (int i = 0; i < FLength; i++)
            {
                if (MobileNo.Substring(i, 1) == "(")
                {
                    ReturnNo = ReturnNo + "";
                }
                else if (MobileNo.Substring(i, 1) == ")")
                {
                    ReturnNo = ReturnNo + "";
                }
                else if (MobileNo.Substring(i, 1) == "-")
                {
                    ReturnNo = ReturnNo + "";
                }
                else
                {
                    ReturnNo = ReturnNo + MobileNo.Substring(i, 1);
                }
            }
            if (ReturnNo.Length > 10)
            {
                ReturnNo = ReturnNo.Substring(0, 10);
            }
            return ReturnNo;
        }


        /// <summary>
        /// Marks the text-input event as handled whenever the typed text contains a character other
        /// than 0-9, so "5" is accepted and "a" is dropped.
        /// </summary>
        private void PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9]");
            e.Handled = regex.IsMatch(e.Text);
        }





    }
}

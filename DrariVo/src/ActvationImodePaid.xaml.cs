/*
 * Runs a paid activation in two round trips to the remote activation service. GetOtp_Click, or
 * ResendOtp_Click, which sends the identical request, registers the user and keeps the returned
 * status and contact. Activate_Click then sends the typed OTP with that kept contact, derives a
 * numeric key from the reply's first part and uses it to unpack the second part into eight license
 * fields. On "Activation Done" those fields go into SharedState, several b methods are called, an
 * encoded record is passed to SharedState.afr and the application restarts. ApplyLanguage
 * separately picks resources and fonts from languageCode.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Net.NetworkInformation;

namespace DrariVo
{
	/// <summary>
	/// Interaction logic for ActvationImodePaid.xaml
	/// </summary>
	public partial class ActvationImodePaid : UserControl
	{
		public ActvationImodePaid()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Five values are joined with the "#$*" delimiter and transformed by cm.bbs before
		/// sending, and the reply is split on the same delimiter. A reply of exactly "Error" leaves
		/// registrationStatus and registeredContact unchanged and shows nothing. Activate_Click
		/// needs registeredContact from here, both in its request and to pick the key digits.
		/// </summary>
		private void GetOtp_Click(object sender, RoutedEventArgs e)
		{
			string machineCode = cm.bbf();
			string request = SharedState.ade + "#$*" + SharedState.adf + "#$*" + machineCode + "#$*" + SharedState.acg + "#$*" + SharedState.acf;
			request = cm.bbs(request);
			DrariVo.remotehost.LeoStarActivationService service = new DrariVo.remotehost.LeoStarActivationService();
			string response = service.LeoStarImodeActivationRegistration(request, serviceLogin, servicePassword);
			if (response != "Error")
			{
				string[] parts = response.Split(new string[] { "#$*" }, StringSplitOptions.None);
				// A reply with no delimiter yields a single part, so the contact becomes empty.
				if (parts.Length > 1)
				{
					registrationStatus = parts[0];
					registeredContact = parts[1];
				}
				else
				{
					registrationStatus = parts[0];
					registeredContact = "";
				}
				
			    // Only the exact string "Done" counts as success; any other status shows the error
			    // text.
			    if (registrationStatus == "Done")
				{
					otpStatusLabel.Content = "Outside India OTP sent to your registered Email only";
					MessageBox.Show("OTP sent to your registered Mobile & Email");
				}
				else
				{
					otpStatusLabel.Content = "Error ! Unable to Get OTP";
					MessageBox.Show("Error ! Unable to Get OTP");
				}
			}
		}
		/// <summary>
		/// serviceLogin and servicePassword are passed as the credential arguments of every service
		/// call in this class.
		/// </summary>
		string servicePassword;
		bool activationFlag;
		string activationMessage;
		string serviceLogin;
		string registrationStatus;
		string registeredContact;
		string otp;
		internal static int activationCode = 796532187;
		internal static string activationKey = "PLACEHOLDER_ACTIVATION_KEY";

		/// <summary>
		/// Codes 1 through 9 select Hindi resources with font size 10; any other value, including
		/// 0, selects English with size 8. The steps after the switch must follow it, because the
		/// query uses LanguageName and ApplyFonts, reached through LoadLanguageStrings, reads
		/// languageFontSize.
		/// </summary>
		internal void ApplyLanguage()
		{
			switch (languageCode)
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
					{
						SharedState.LanguageName = "Hindi";
						languageResources = Globals.GetResourceManager("Hindi");
						languageFont = new FontFamily("LeoPalmHindi01K010");
						languageFontSize = 10;
						break;
					}
				default:
					{
						SharedState.LanguageName = "English";
						languageResources = Globals.GetResourceManager("English");
						languageFont = new FontFamily("LeopalmEng01");
						languageFontSize = 8;
						break;
					}
			}
			SharedState.FontScheme = SharedState.GetScalarValue("Select schname from fontmaster where schlang='" + SharedState.LanguageName + "' and schselect>=" + 1);
			SharedState.LoadFonts();
			SharedState.LoadColours();
			LoadLanguageStrings();
		}
		string serialNumber;
		string machineId;
		string registeredName;
		string licenseInfo1;
		string licenseInfo2;
		string languageFlags;
		string licenseInfo3;
		string licenseInfo4;
		string activationStatus;
		/// <summary>
		/// Each resource string is split on the separator read from the "Comma" resource. If a
		/// resource name is missing, ResourceManager.GetString returns null and the Split call
		/// throws.
		/// </summary>
		private void LoadLanguageStrings()
		{
			separator = languageResources.GetString("Comma");
			string userString = languageResources.GetString("UserStr");
			string[] userItems = userString.Split(new string[] { separator }, StringSplitOptions.None);
			string userStringTop = languageResources.GetString("UserStrTop");
			string[] userTopItems = userStringTop.Split(new string[] { separator }, StringSplitOptions.None);
			string userStringBottom = languageResources.GetString("UserStrBot");
			string[] userBottomItems = userStringBottom.Split(new string[] { separator }, StringSplitOptions.None);
			ApplyFonts();
		}
		/// <summary>
		/// The font family comes from SharedState.Theme.jo, not from languageFont; only the size
		/// follows the chosen language.
		/// </summary>
		private void ApplyFonts()
		{
			titleLabel.FontFamily = SharedState.Theme.jo;
			titleLabel.FontSize = languageFontSize;
			field1Label.FontFamily = SharedState.Theme.jo;
			field1Label.FontSize = languageFontSize;
			field2Label.FontFamily = SharedState.Theme.jo;
			field2Label.FontSize = languageFontSize;
			field3Label.FontFamily = SharedState.Theme.jo;
			field3Label.FontSize = languageFontSize;
		}
		private FontFamily languageFont;
		public byte languageCode;
		public byte languageVariant;
		private int languageFontSize;
		private System.Resources.ResourceManager languageResources;
		private bool resourcesLoaded;
		private string separator;


		/// <summary>
		/// The cast assumes the parent is a Panel and throws InvalidCastException otherwise.
		/// Clearing its children also removes this control.
		/// </summary>
		private void Skip_Click(object sender, RoutedEventArgs e)
		{
			SharedState.abz = true;
			((Panel)this.Parent).Children.Clear();
		}
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
		}
		private void CheckInternet_Click(object sender, RoutedEventArgs e)
		{

			if (IsInternetAvailable())
			{
				
			}
			else
			{
				MessageBox.Show("No Internet !");
			}
		}
		private void Back_Click(object sender, RoutedEventArgs e)
		{
			((Panel)this.Parent).Children.Clear();
		}
		/// <summary>
		/// NetworkInterface.GetIsNetworkAvailable only reports whether some network interface is
		/// up; no host is contacted.
		/// </summary>
		private bool IsInternetAvailable()
		{
			if (NetworkInterface.GetIsNetworkAvailable())
			{
				
				return true;
			}
			else
			{
				
				return false;
			}
		}
		/// <summary>
		/// Same request, parsing and messages as GetOtp_Click.
		/// </summary>
		private void ResendOtp_Click(object sender, RoutedEventArgs e)
		{
			string machineCode = cm.bbf();
			string request = SharedState.ade + "#$*" + SharedState.adf + "#$*" + machineCode + "#$*" + SharedState.acg + "#$*" + SharedState.acf;
			request = cm.bbs(request);
			DrariVo.remotehost.LeoStarActivationService service = new DrariVo.remotehost.LeoStarActivationService();
			string response = service.LeoStarImodeActivationRegistration(request, serviceLogin, servicePassword);
			if (response != "Error")
			{
				string[] parts = response.Split(new string[] { "#$*" }, StringSplitOptions.None);
				if (parts.Length > 1)
				{
					registrationStatus = parts[0];
					registeredContact = parts[1];
				}
				else
				{
					registrationStatus = parts[0];
					registeredContact = "";
				}

				if (registrationStatus == "Done")
				{
				    otpStatusLabel.Content = "Outside India OTP sent to your registered Email only";
					MessageBox.Show("OTP sent to your registered Mobile & Email");
				}
				else
				{
					otpStatusLabel.Content = "Error ! Unable to Get OTP";
					MessageBox.Show("Error ! Unable to Get OTP");
				}
			}
		}
		/// <summary>
		/// Day and month are padded to two digits and the year is not, so day 5 of month 3 gives
		/// "05/03/" followed by the year.
		/// </summary>
		private string GetTodayDate()
		{
			DateTime now = DateTime.Now;
			string str = string.Format("{0:00}", now.Day) + "/" + string.Format("{0:00}", now.Month) + "/" + now.Year;
			return str;
		}
		/// <summary>
		/// SharedState.aet is set to "Error" first and stays so unless the full success path
		/// reaches "ProcessComplete". An empty OTP returns before any network call.
		/// </summary>
		private void Activate_Click(object sender, EventArgs e)
		{
			string errorStatus = "Error";
			SharedState.aet = errorStatus;
			otp = otpTextBox.Text;
			if (otp.Length == 0)
			{
				MessageBox.Show("Please enter OTP");
				return;
			}
			string localMachineId = cm.bbf();
			string request = SharedState.ade + "#$*" + SharedState.adf + "#$*" + localMachineId + "#$*" + registeredContact + "#$*" + otp;
			request = cm.bbs(request);
			DrariVo.remotehost.LeoStarActivationService service = new DrariVo.remotehost.LeoStarActivationService();
			string licenseData = "";
			string serialPart;
			string licensePart;
			string response = service.LeoStarImodeActivation(request, serviceLogin, servicePassword);
			// A reply without the delimiter leaves licensePart empty, which ends with "Activation
			// Error !".
			if (response.Contains("#$*"))
			{
				string[] responseParts = response.Split(new string[] { "#$*" }, StringSplitOptions.None);
				serialPart = responseParts[0];
				licensePart = responseParts[1];
			}
			else
			{
				serialPart = response;
				licensePart = "";
			}

			if (licensePart.Length == 0)
			{
				MessageBox.Show("Activation Error !");
				return;
			}
			else
			{
				serialPart = cm.bbt(serialPart);
				string[] serialItems = serialPart.Split(new string[] { "#$*" }, StringSplitOptions.None);
				serialNumber = serialItems[0];
				int contactLength = registeredContact.Length;
				// With contact length L, the key is the four characters at L-4 followed by the
				// three at L-8. For L = 10 and serial "1234567890123456", that gives "7890" +
				// "345", which is 7890345. An L below 8 throws ArgumentOutOfRangeException and
				// non-digits throw FormatException.
				int licenseKey = Convert.ToInt32(serialNumber.Substring(contactLength - 4, 4) + serialNumber.Substring(contactLength - 8, 3));
				licenseData = cm.bbu(licensePart, licenseKey);
				if (licenseData.Length > 0)
				{
					string[] licenseItems = licenseData.Split(new string[] { "#$*" }, StringSplitOptions.None);
					// Any other field count leaves the fields at their earlier values, null on a
					// first attempt, so the status check below fails.
					if (licenseItems.Length == 8)
					{
						machineId = licenseItems[0];
						registeredName = licenseItems[1];
						licenseInfo1 = licenseItems[2];
						licenseInfo2 = licenseItems[3];
						languageFlags = licenseItems[4];
						licenseInfo3 = licenseItems[5];
						licenseInfo4 = licenseItems[6];
						activationStatus = licenseItems[7];
					}
					if (activationStatus == "Activation Done")
					{
						// The serial must have at least 16 characters; indexes 3, 7 and 11 are
						// skipped. For example, "123-456-789-0123" gives 123, 456, 789 and 123.
						SharedState.aab[0] = Convert.ToInt32(serialNumber.Substring(0, 3));
						SharedState.aab[1] = Convert.ToInt32(serialNumber.Substring(4, 3));
						SharedState.aab[2] = Convert.ToInt32(serialNumber.Substring(8, 3));
						SharedState.aab[3] = Convert.ToInt32(serialNumber.Substring(12, 4));
						SharedState.aae = 27429;
						SharedState.aaf = 11401;
						SharedState.aac = b.dc(machineId);
						SharedState.aah = SharedState.aae;
						SharedState.aai = SharedState.aaf;
						SharedState.aaj = SharedState.aac;
						SharedState.aam = "PLACEHOLDER_SECRET";
						SharedState.aad = 796532187L;
						SharedState.abx = SharedState.aam;
						SharedState.aaw = GetTodayDate();
						SharedState.aal = "LeoStar";
						SharedState.aas = "00000000";
						SharedState.aat = "00000000";
						SharedState.aau = 2;
						SharedState.aav = 4;
						SharedState.aaq = licenseInfo1;
						SharedState.aar = licenseInfo2;
						SharedState.aan = languageFlags;
						// An empty MainPath falls back to the current directory, and DocPath then
						// follows MainPath.
						if (SharedState.MainPath.Length == 0)
						{
							SharedState.MainPath = System.IO.Directory.GetCurrentDirectory();
						}
						SharedState.DocPath = SharedState.MainPath;
						SharedState.acs = "IModePaid";
						// If b.dq throws, the control is removed from its parent, but the method
						// keeps running.
						try
						{
							b.dq();
						}
						catch (Exception ex)
						{
							((Panel)this.Parent).Children.Clear();
						}
						// The remaining steps run only when the machine id returned by the server
						// equals the local cm.bbf value. Otherwise the method ends with no
						// message.
						if (localMachineId == machineId)
						{
							string storedData;
							// Each b call has its own try block that swallows failures, so later
							// steps still run.
							try
							{
							    storedData = b.da();
                                storedData = cm.bbv(storedData, licenseKey);
                                b.er(storedData, "");
							}
							catch (Exception ex)
							{
							}
							try
							{
								// Six fields are joined with "#$*" and transformed by cm.bbv with
								// the same licenseKey used for the license data.
								storedData = serialNumber + "#$*" + localMachineId + "#$*" + cm.bbr() + "#$*" + licenseInfo4 + "#$*" + licenseInfo3 + "#$*" + "LeoStarIMode";
								storedData = cm.bbv(storedData, licenseKey);
								b.ea(storedData);
								try
								{
									// The user details use a different delimiter, "#;$".
									string userDetails = SharedState.acg + "#;$" + SharedState.acf + "#;$" + SharedState.ace;
									b.eb(userDetails);
								}
								catch (Exception ex)
								{
								}
							}
							catch (Exception ex)
							{
							}
							try
							{
								b.dz(serialNumber);
							}
							catch (Exception ex)
							{
							}
							// Counts the '1' characters in languageFlags: three or more gives
							// "Multilingual", and zero to two stays "Bilingual".
							int languageCount = languageFlags.ToCharArray().Where((flag) => flag == '1').Count();
							string languageMode = "Bilingual";
							if (languageCount > 2)
							{
								languageMode = "Multilingual";
							}
							string activationRecord = SharedState.ace + "##ActivationDone#" + serialNumber + "#" + SharedState.acf + "#" + SharedState.acg + "####" + registeredName + "#" + languageMode + "#";
							int recordLength = activationRecord.Length;
							string encodedRecord = string.Empty;
							byte charCode;
							// Each character is shifted by (index + 20) % 49. Index 0 adds 20, so
							// 'A' (65) becomes 85, index 28 adds 48, and index 29 wraps back to 0.
							// Convert.ToByte throws OverflowException for any character above 255.
							for (int index = 0; index < recordLength; index++)
							{
								charCode = Convert.ToByte(Convert.ToChar(activationRecord.Substring(index, 1)));
								encodedRecord += Microsoft.VisualBasic.Strings.ChrW(charCode + ((index + 20) % 49));
							}
							SharedState.afr(encodedRecord);
							SharedState.aet = "ProcessComplete";
							SharedState.aes = "ActivationDone";
							SharedState.aer = serialNumber;
							((Panel)this.Parent).Children.Clear();
							// The restart runs first, and then Shutdown ends the current WPF
							// application.
							System.Windows.Forms.Application.Restart();

							Application.Current.Shutdown();
						}
					}
				}
			}
		}


	}
}

/*
 * Hosts an email form that sends the body editor's content, with optional attachments, over SMTP,
 * and it restyles and relabels itself from GlobalState. SetLanguage stores a language index and
 * runs ReloadResources, which loads resources, rebuilds the font scheme and then fills labels and
 * fonts, in that order. Send_Click checks the name, the subject and the network, asks for
 * confirmation, and then builds a MailMessage step by step, with each step reporting its own
 * error. IsValidEmail and DomainMapper share the _invalid flag. Close_Click removes the control
 * from whichever host HostType names.
 */
using System;
using DallaRa;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using System.Globalization;
using System.Resources;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Documents;
using System.Windows.Input;
using System.Drawing.Printing;
using System.Net.Mail;
using System.Net;
using System.Text;

namespace Horoscope
{
	/// <summary>
	/// Interaction logic for Email_Composer.xaml
	/// </summary>
	public sealed partial class Email_Composer : UserControl
	{
		public Email_Composer()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Set by DomainMapper when IDN conversion of the domain fails, because a MatchEvaluator
		/// can only return the replacement string; IsValidEmail clears it before each check and
		/// reads it after the replace.
		/// </summary>
		bool _invalid; 
		FontFamily Font = (FontFamily)new FontFamilyConverter().ConvertFromString("Arial Unicode MS");
		private byte _languageIndex;
		/// <summary>
		/// Size, in device-independent units, that ApplyFonts gives to every label and button it
		/// styles.
		/// </summary>
		int _FontSize = 12;
		/// <summary>
		/// Read only by Close_Click: 1 means the control is removed from a Fixedpagelayout's
		/// documentGrid, and any other value selects the LeoPrinting path.
		/// </summary>
		public byte HostType;
		private ResourceManager _resources;
		string _labelText = null; 

		/// <summary>
		/// Makes a new SolidColorBrush for each property from the current GlobalState.FontScheme
		/// colors. Labels get the label color, text boxes get the entry colors and buttons get the
		/// command colors. It must be called again after the scheme changes.
		/// </summary>
		public void ApplyColors()
		{
            TitleLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.TextLabelForeground);
            ToLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.TextLabelForeground);
            NameLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.TextLabelForeground);
            EmailLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.TextLabelForeground);
            SubjectLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.TextLabelForeground);
            AttachmentLabel.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.TextLabelForeground);
            ToTextBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.EntryForeground);
            ToTextBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.EntryBackground);
            NameTextBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.EntryForeground);
            NameTextBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.EntryBackground);
            EmailTextBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.EntryForeground);
            EmailTextBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.EntryBackground);
            SubjectTextBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.EntryForeground);
            SubjectTextBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.EntryBackground);
            AttachmentsTextBox.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.EntryForeground);
            AttachmentsTextBox.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.EntryBackground);
            BrowseButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
            BrowseButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
            RemoveAttachmentButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
            RemoveAttachmentButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
            SendButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
            SendButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
            CloseButton.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.CommandButtonForeground);
            CloseButton.Background = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.CommandButtonBackground);
        }

        public byte GetLanguageIndex()
		{
			return this._languageIndex;
		}
        
		public void SetLanguage(byte b)
		{
            // The index is stored before the reload because ReloadResources reads _languageIndex
            // to choose the resource set.
            this._languageIndex = b;
			this.ReloadResources();
		}

		private void Textboxname_LostFocus(object sender, RoutedEventArgs e)
		{
			// Whitespace-only input is skipped, so an empty field keeps its current styling and is
			// never marked invalid.
			if (!string.IsNullOrEmpty(EmailTextBox.Text.Trim()))
			{
				var emailid = EmailTextBox.Text;
				if (this.IsValidEmail(emailid))
				{
					// Clearing the local values lets the style's defaults return, which undoes the
					// red styling from an earlier failed check.
					EmailTextBox.ClearValue(Border.BorderBrushProperty);
					EmailTextBox.ToolTip = null;
					EmailTextBox.ClearValue(TextBox.BackgroundProperty);
					EmailTextBox.ClearValue(TextBox.ForegroundProperty);
				}
				else
				{
					EmailTextBox.BorderBrush = Brushes.Red;
					EmailTextBox.ToolTip = "Enter valid Email Id";
					EmailTextBox.Background = Brushes.Red;
					EmailTextBox.Foreground = Brushes.White;
				}
			}
		}

		private void Browse_Click(object sender, RoutedEventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			bool? result = openFileDialog.ShowDialog();
			if (result == true)
			{
				// A comma always goes before the new path, even when the box is empty. For
				// example, choosing C:\a.txt into an empty box gives ",C:\a.txt". Send_Click then
				// splits on commas and skips the empty first entry.
				AttachmentsTextBox.Text = AttachmentsTextBox.Text + "," + openFileDialog.FileName;
				RemoveAttachmentButton.IsEnabled = true;
			}
		}

        private void RemoveAttachment_Click(object sender, RoutedEventArgs e)
		{
			// Every listed attachment is removed at once, not just the last one that was added.
			AttachmentsTextBox.Text = "";
			RemoveAttachmentButton.IsEnabled = false;
		}

		private void Send_Click(object sender, RoutedEventArgs e)
		{
			string[] emailto = null;
            MailMessage msgpro = new MailMessage();
			// The name is checked before the subject, so when both are empty only the name error
			// shows and focus moves to NameTextBox.
			if (string.IsNullOrEmpty(NameTextBox.Text.Trim()))
			{
				MessageBox.Show("Please enter your Name", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                NameTextBox.Focus();
				return;
			}
			if (string.IsNullOrEmpty(SubjectTextBox.Text.Trim()))
			{
				MessageBox.Show("Please enter a Subject", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                SubjectTextBox.Focus();
				return;
			}
			if (ConnectionChecker.IsNetworkAvailable())
			{
				// The default result is No, so pressing Enter on this prompt cancels the send.
				if (MessageBoxResult.Yes == MessageBox.Show("Are you sure you want to send this email", "Send Email", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No))
				{
					try
					{
						try
						{
							// The sender address is fixed; the user's typed name is only the
							// display name, encoded as UTF-8.
							msgpro.From = new MailAddress("no-reply@mailer.example", NameTextBox.Text, System.Text.Encoding.UTF8);
							try
							{
								if (this.ToTextBox.Text.Contains(","))
								{
									emailto = Array.ConvertAll(ToTextBox.Text.Split(new char[] {','}), s => s.Trim());
									for (int i = 0; i < emailto.Length; i++)
									{
										if (IsValidEmail(emailto[i].ToString()))
										{
											msgpro.To.Add(emailto[i].ToString());
										}
									}
								}
								else
								{
									// With no comma, the raw text is added without IsValidEmail. A
									// malformed address makes Add throw, the catch below shows a
									// message, and the method goes on to the send step.
									msgpro.To.Add(ToTextBox.Text);
								}
							}
							catch (Exception ex)
							{
								MessageBox.Show("Error in Email From. Error :" + ex.Message);
							}
							msgpro.Subject = SubjectTextBox.Text;
							try
							{
								if (AttachmentsTextBox.Text.Contains(","))
								{
									var list = AttachmentsTextBox.Text;
									string[] arr = list.Split(new char[] {','});
									for (int i = 0; i < arr.Length; i++)
									{
										if (arr[i].ToString() != "")
										{
											// Attachment opens the file at this path. If a path is
											// missing, Add throws, the catch reports it, and the
											// entries after it are not added.
											msgpro.Attachments.Add(new Attachment(arr[i]));
										}
									}
								}
								else if (!string.IsNullOrEmpty(AttachmentsTextBox.Text.Trim()))
								{
									msgpro.Attachments.Add(new Attachment(AttachmentsTextBox.Text));
								}
							}
							catch (Exception ex)
							{
								MessageBox.Show("Error in Email Attachment. Error :" + ex.Message);
							}
							msgpro.Body = BodyEditor.Text;
							// The body is sent as HTML, so the editor's Text is taken as markup
							// rather than escaped.
							msgpro.IsBodyHtml = true;

							try
							{
								// The wait cursor is reset in both the success and the failure
								// branch, so a failed send does not leave it stuck.
								Mouse.OverrideCursor = Cursors.Wait;
								SmtpClient client = new SmtpClient();
								client.Host = "smtp.gmail.com";
								client.Port = 587;
								client.EnableSsl = true;
								// The SMTP password is read from the SmtpPassword key in the
								// application's appSettings; if that key is absent, the credential
								// has a null password and the send fails in the catch below.
								client.Credentials = new NetworkCredential("no-reply@mailer.example", System.Configuration.ConfigurationManager.AppSettings["SmtpPassword"]);
								client.Send(msgpro);
								MessageBox.Show("Message Sent");
								Mouse.OverrideCursor = null;
							}
							catch (Exception ex)
							{
								Mouse.OverrideCursor = null;
								MessageBox.Show("Error in Sending Mail. Error :" + ex.Message);
							}
						}
						catch (Exception ex)
						{
							MessageBox.Show(ex.Message);
						}
					}
					catch (Exception ex)
					{
						MessageBox.Show("Message Sending Failed Error :" + ex.Message);
					}
				}
			}
			else
			{
				MessageBox.Show("Internet not connected", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

        private string GetRichTextBoxText(RichTextBox b)
		{
			// The range covers the whole FlowDocument, so the result is plain text with paragraph
			// breaks and no formatting.
			TextRange textRange = new TextRange(b.Document.ContentStart, b.Document.ContentEnd);
			return textRange.Text;
		}

		private void Reset_Click(object sender, RoutedEventArgs e)
		{
            if (System.Windows.MessageBoxResult.Yes == System.Windows.MessageBox.Show("Are you sure you want to reset this email", "Reset", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.No))
			{
				this.ClearFields();
			}
		}

        private void Close_Click(object sender, RoutedEventArgs e)
		{
			// HostType 1 means the composer sits in a Fixedpagelayout's documentGrid panel. Any other
			// value means a LeoPrinting host, where DocumentHost is shown again before the composer is
			// removed.
			if (this.HostType == 1)
			{
                // FindAncestor walks up the visual tree to the host; removing this control from
                // the panel's Children closes the composer.
                UIElementCollection children = ArrayHelpers.FindAncestor<Fixedpagelayout>(this).documentGrid.Children;
				children.Remove(this);
			}
			else
			{
				ArrayHelpers.FindAncestor<LeoPrinting>(this).DocumentHost.Visibility = System.Windows.Visibility.Visible;
				ArrayHelpers.FindAncestor<LeoPrinting>(this).LayoutRoot.Children.Remove(this);
			}
		}
        
		internal void ReloadResources()
		{
			try
			{
                // The steps must run in this order. LoadLabels reads the _resources set here, and
                // ApplyFonts, called from LoadLabels, reads the FontScheme built on the next line.
                this._resources = GlobalState.SetLanguageByIndex(this._languageIndex);
                GlobalState.BuildControlFontScheme();
                LoadLabels();
			}
			catch (Exception ex)
			{
				// A StackFrame with no arguments describes this method, so the message ends with
				// "ReloadResources".
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		private void LoadLabels()
		{
			try
			{
				// The EmailStr resource is split into an array of segments, and fixed positions
				// map to controls. It needs at least 12 entries; a shorter array throws
				// IndexOutOfRangeException, which the catch shows as a message.
				string[] array = GlobalState.ExpandTemplateSegments(this._resources.GetString("EmailStr"), ref this._resources);
				TitleLabel.Content = array[0];
				NameLabel.Content = array[1];
				EmailLabel.Content = array[2];
				ToLabel.Content = array[3];
				SubjectLabel.Content = array[5];
				AttachmentLabel.Content = array[6];
				BrowseButton.Content = array[7];
				RemoveAttachmentButton.Content = array[8];
				SendButton.Content = array[9];
				ResetButton.Content = array[10];
				CloseButton.Content = array[11];
				
				// Fonts are applied after the labels because new label content keeps the control's
				// FontFamily, and the scheme may have changed with the language.
				this.ApplyFonts();
				return;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		private void ApplyFonts()
		{
			try
			{
				// The title uses its own scheme font, the field labels share another, and the
				// buttons share a third; every one of them gets _FontSize.
				TitleLabel.FontFamily = GlobalState.FontScheme.zby;
				TitleLabel.FontSize = (double)this._FontSize;
				NameLabel.FontFamily = GlobalState.FontScheme.zbj;
				NameLabel.FontSize = (double)this._FontSize;
				EmailLabel.FontFamily = GlobalState.FontScheme.zbj;
				EmailLabel.FontSize = (double)this._FontSize;
				ToLabel.FontFamily = GlobalState.FontScheme.zbj;
				ToLabel.FontSize = (double)this._FontSize;
				SubjectLabel.FontFamily = GlobalState.FontScheme.zbj;
				SubjectLabel.FontSize = (double)this._FontSize;
				ToLabel.FontFamily = GlobalState.FontScheme.zbj;
				ToLabel.FontSize = (double)this._FontSize;
				AttachmentLabel.FontFamily = GlobalState.FontScheme.zbj;
				AttachmentLabel.FontSize = (double)this._FontSize;
				ToTextBox.FontSize = (double)this._FontSize;
				BrowseButton.FontFamily = GlobalState.FontScheme.zct;
				BrowseButton.FontSize = (double)this._FontSize;
				RemoveAttachmentButton.FontFamily = GlobalState.FontScheme.zct;
				RemoveAttachmentButton.FontSize = (double)this._FontSize;
				SendButton.FontFamily = GlobalState.FontScheme.zct;
				SendButton.FontSize = (double)this._FontSize;
				ResetButton.FontFamily = GlobalState.FontScheme.zct;
				ResetButton.FontSize = (double)this._FontSize;
				CloseButton.FontFamily = GlobalState.FontScheme.zct;
				CloseButton.FontSize = (double)this._FontSize;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
			}
		}

		private void ClearFields()
		{
			this.NameTextBox.Text = "";
			this.EmailTextBox.Text = "";
			this.SubjectTextBox.Text = "";
			this.AttachmentsTextBox.Text = "";
			// The body editor is cleared by removing all blocks from its FlowDocument, which also
			// drops any formatting.
			BodyEditor.EditorBox.Document.Blocks.Clear();
            NameTextBox.Focus();
		}

		public bool IsValidEmail(string strIn)
		{
			_invalid = false;
			if (string.IsNullOrEmpty(strIn))
			{
				return false;
			}
			strIn = Regex.Replace(strIn, @"(@)(.+)$", new MatchEvaluator(this.DomainMapper));
			if (_invalid)
			{
				return false;
			}
			// The local part is either quoted text or starts and ends with an alphanumeric
			// character and has no two dots in a row. The domain is either an IPv4 address in
			// brackets or dot-separated labels ending in a 2 to 17 character alphanumeric
			// top-level part. Case is ignored.
			return Regex.IsMatch(strIn, @"^(?("")(""[^""]+?""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9]{2,17}))$", RegexOptions.IgnoreCase);
		}

		private string DomainMapper(Match match)
		{
			var idn = new IdnMapping();
			// Group 1 is the "@" and group 2 is everything after it, to the end of the string.
			string domainName = match.Groups[2].Value;
			try
			{
				domainName = idn.GetAscii(domainName);
			}
			catch (ArgumentException)
			{
				_invalid = true;
			}
			// If conversion failed, the original domain is put back unchanged; the caller rejects
			// the address through _invalid, not through this return value.
			return match.Groups[1].Value + domainName;
		}
	}
}

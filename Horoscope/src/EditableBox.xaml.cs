/*
 * A user control that edits a rich-text remark for a numbered set and a two-line caption shown in
 * a chosen font and size. LoadRemark reads the set's details from LeoMaster, finds the directory
 * record, parses its buffer into the shared GlobalState.DataServerInfoValue and loads that
 * object's Title part into the editor as RTF. SaveButton_Click puts the editor's RTF back into
 * Title and updates that record. StoreFormat joins the caption settings with "*$*" and keeps them
 * in GlobalState.SetBuffers under setNo, and SetSavedFormat passes such a string back to the
 * controls through ApplySavedFormat. The isLoading flag stops the combo handlers from acting while
 * lists or selections are set in code.
 */
namespace Horoscope
{
	using System;
	using System.Data;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Documents;
	using System.Windows.Media;
	using System.Windows.Markup;
	using System.Windows.Threading;
	using System.Printing;
	using System.IO;
	using System.IO.Packaging;
	using System.IO.Compression;
	using DallaRa;
	using System.Text;


	/// <summary>
	/// Interaction logic for EditableBox.xaml
	/// </summary>
	public sealed partial class EditableBox : UserControl
	{
		public EditableBox()
		{
			InitializeComponent();
		}

		// Passed and to be Passed..
		private ThemePalette fontScheme; int setNo;
		/// <summary>
		/// dirNo stays 0 until LoadRemark reads a directory number, and SaveButton_Click saves only
		/// when it is above 0.
		/// </summary>
		private string savedFormat; private int dirNo;
		/// <summary>
		/// dirPath comes from field 13 of the first '$' section of SetDetails, and setDetailsExtra
		/// is the second section.
		/// </summary>
		private string dirPath; private string setDetailsExtra;
		// Local Entities...

		private string dataFolder = "";
		private string subDirName = ""; private string remarkText = "";
		/// <summary>
		/// The bufferPart fields keep the other parts of the parsed record buffer, so saving the
		/// remark writes them back unchanged.
		/// </summary>
		private string bufferPart4 = ""; private string bufferPart3 = "";
		private string bufferPart2 = ""; private string bufferPart5 = "";
		private string bufferPart6 = ""; private string bufferPart7 = "";
		private string bufferPart8 = ""; private string bufferPart9 = "";
		/// <summary>
		/// previewFontSize is the caption point size, and the decrease button never takes it below
		/// 1.
		/// </summary>
		private bool isLoading = false; private int previewFontSize = 1;

		/// <summary>
		/// Holds the last caption string built by StoreFormat.
		/// </summary>
		private string currentFormat = "";

		/// <summary>
		/// Both font combos get the same list, so one family name is valid in either.
		/// </summary>
		public void PopulateFontLists()
		{
			// Generate fonts to the combobox...
			isLoading = true;
			fontFamilyCombo.Items.Clear();
			previewFontCombo.Items.Clear();
			foreach (FontFamily family in Fonts.SystemFontFamilies)
			{
				string familyName = family.ToString();
				// Only system families whose names start with "LeoPalm" are listed.
				if (!familyName.StartsWith("LeoPalm")) continue;

				fontFamilyCombo.Items.Add(family.ToString());
				previewFontCombo.Items.Add(family.ToString());
			}
			fontFamilyCombo.SelectedIndex = 0;
			previewFontCombo.SelectedIndex = 0;

			PopulateFontSizes();

			isLoading = false;
		}

		/// <summary>
		/// Sizes are stored as strings because FontSizeCombo_SelectionChanged casts SelectedItem to
		/// string; index 0 selects "8".
		/// </summary>
		private void PopulateFontSizes()
		{
			// FlowDocument Font Size..
			fontSizeCombo.Items.Clear();
			fontSizeCombo.Items.Add("8");
			fontSizeCombo.Items.Add("9");
			fontSizeCombo.Items.Add("10");
			fontSizeCombo.Items.Add("11");
			fontSizeCombo.Items.Add("12");
			fontSizeCombo.Items.Add("14");
			fontSizeCombo.Items.Add("16");
			fontSizeCombo.Items.Add("18");
			fontSizeCombo.Items.Add("20");
			fontSizeCombo.Items.Add("22");
			fontSizeCombo.Items.Add("24");
			fontSizeCombo.Items.Add("26");
			fontSizeCombo.Items.Add("28");
			fontSizeCombo.Items.Add("36");
			fontSizeCombo.Items.Add("48");
			fontSizeCombo.Items.Add("72");
			fontSizeCombo.SelectedIndex = 0;
		}

		public void LoadFontSettings()
		{
			// Takes the first English scheme with schselect at least 1, in schselect order, and
			// applies it globally before the colours below are read from it.
			GlobalState.FontSchemeName = GlobalState.GetFirstDataValue("Select schname from fontmaster where schlang='English' and schselect>=1 order by schselect");
			GlobalState.ApplyFontScheme();
			fontScheme = GlobalState.BuildControlFontScheme();
			previewFontCombo.FontFamily = fontScheme.TextFamily25;
			previewFontCombo.FontSize = fontScheme.TextSize25;

			previewLabel.FontFamily = fontScheme.TextFamily25;
			secondLabel.FontFamily = fontScheme.TextFamily25;
			previewFontCombo.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
			firstLineBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
			secondLineBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor20);
			previewLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			secondLabel.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
		}

		private void SaveButton_Click(object sender, RoutedEventArgs e)
		{
			byte[] rtfBytes; MemoryStream rtfStream = new MemoryStream();
			
			// The whole document, not just the selection, is saved as RTF.
			TextRange documentRange = new TextRange(contentEditor.Document.ContentStart, contentEditor.Document.ContentEnd);
			documentRange.Save(rtfStream, DataFormats.Rtf);
			rtfBytes = rtfStream.ToArray();
			// The RTF bytes are decoded as ASCII into text; LoadRemark reverses this with
			// ASCII.GetBytes.
			remarkText = System.Text.Encoding.ASCII.GetString(rtfBytes);

			string query = "";

			if (dirNo > 0)
			{
				// Title gets the new remark, and every other part is refilled from the fields
				// LoadRemark kept, because StoreFormat may have reparsed the shared object since
				// then.
				GlobalState.DataServerInfoValue.Title = remarkText;
				GlobalState.DataServerInfoValue.Artist = bufferPart2;
				GlobalState.DataServerInfoValue.Album = bufferPart3;
				GlobalState.DataServerInfoValue.Genre = bufferPart4;

				GlobalState.DataServerInfoValue.Source = bufferPart5;
				GlobalState.DataServerInfoValue.Target = bufferPart6;
				GlobalState.DataServerInfoValue.Owner = bufferPart7;
				GlobalState.DataServerInfoValue.Region = bufferPart8;
				GlobalState.DataServerInfoValue.Label = bufferPart9;

				string buffer = GlobalState.DataServerInfoValue.Serialize();

				// Single quotes are doubled for the SQL literals; SubDirName is matched with LIKE,
				// so % or _ in the name act as wildcards.
				query = "Update LeoPalmData Set Buffer='" + (buffer ?? "").Replace("'", "''") + "' where DirNo=" +
					dirNo + " and SubDirName like '" + (subDirName ?? "").Replace("'", "''") + "'";
				DBModule.GetExecuteNonQuery(query, @"Data\" + dataFolder, false);

				MessageBox.Show("Saved.....");
				return;
			}
			MessageBox.Show("Firstly, save this User Data to the Directory, then save this remark.");
		}

		public int GetSetNo()
		{
			return setNo;
		}

		public void SetSetNo(int value)
		{
			setNo = value;
		}

		public string GetSavedFormat()
		{
			return savedFormat;
		}

		public void SetSavedFormat(string value)
		{
			savedFormat = value;
			ApplySavedFormat();
		}

		private void LoadRemark()
		{
			string remark = "";
			// SetDetails is split on '$', and its first section is a comma list: field 0 is the
			// subdirectory name, field 12 the directory number and field 13 the path.
			string query = "Select SetDetails from SetDetails where SetNo=" + setNo;
			object result = DBModule.GetExecuteScalar(query, "LeoMaster", true);
			if (result == null) return;
			string details = result.ToString();

			char[] sectionSeparator = { '$' };
			string[] sections = details.Split(sectionSeparator);

			string[] fields = sections[0].Split(',');
			subDirName = fields[0];

			// With 12 or fewer fields the set has no directory record, so the else branch clears
			// dirNo and saving stays blocked.
			if (fields.Length > 12)
			{
				dirNo = Convert.ToInt32(fields[12]);

				dirPath = fields[13];
				setDetailsExtra = sections[1];

				if (dirPath != "")
				{
					// The folder is the text from the third character up to the next backslash, so
					// "..Folder\Sub" gives "Folder".
					dataFolder = dirPath.Substring(2).Split('\\')[0];

					query = "Select Buffer from LeoPalmData where DirNo=" + dirNo +
						" and SubDirName like '" + subDirName.Replace("'", "''") + "'";
					DataTable bufferTable = DBModule.GetDataTable(query, @"Data\" + dataFolder, false);

					// When no row matches, the editor is emptied but remarkText and the bufferPart
					// fields keep their earlier values.
					if (bufferTable.Rows.Count <= 0)
					{
						contentEditor.Document.Blocks.Clear();
						return;
					}

					GlobalState.DataServerInfoValue.Parse(bufferTable.Rows[0]["Buffer"].ToString());

					bufferPart2 = GlobalState.DataServerInfoValue.Artist;
					bufferPart3 = GlobalState.DataServerInfoValue.Album;
					bufferPart4 = GlobalState.DataServerInfoValue.Genre;

					remarkText = GlobalState.DataServerInfoValue.Title;

					bufferPart5 = GlobalState.DataServerInfoValue.Source;
					bufferPart6 = GlobalState.DataServerInfoValue.Target;
					bufferPart7 = GlobalState.DataServerInfoValue.Owner;
					bufferPart8 = GlobalState.DataServerInfoValue.Region;
					bufferPart9 = GlobalState.DataServerInfoValue.Label;

					remark = GlobalState.DataServerInfoValue.Title;

					contentEditor.Document.Blocks.Clear();
					// An empty Title leaves the editor blank.
					if (remark.Length > 0)
					{
						contentEditor.Selection.Load(new MemoryStream(System.Text.Encoding.ASCII.GetBytes(remark)), DataFormats.Rtf);
						TextRange documentRange = new TextRange(contentEditor.Document.ContentStart, contentEditor.Document.ContentEnd);
						documentRange.ApplyPropertyValue(FlowDocument.ForegroundProperty, new SolidColorBrush(GlobalState.FontScheme.ThemeColor27));
						
						// GetPropertyValue returns DependencyProperty.UnsetValue for mixed fonts,
						// so the cast gives null and the family combo is left as it was. isLoading
						// is not raised here, so these assignments fire the handlers, which apply
						// the same family and size to the selection again.
						FontFamily selectionFamily = contentEditor.Selection.GetPropertyValue(
							Control.FontFamilyProperty) as FontFamily;
						if (selectionFamily != null) fontFamilyCombo.SelectedItem = selectionFamily.Source;
						fontSizeCombo.SelectedItem = Convert.ToString(contentEditor.Selection.GetPropertyValue(
							Control.FontSizeProperty));
					}
				}
			}
			else
			{
				dirNo = 0;
				dirPath = "";
				setDetailsExtra = "";
			}
		}

		private void FontFamilyCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (isLoading)
			{
				return;
			}

			string familyName = (string)fontFamilyCombo.SelectedItem;
			if (familyName != null)
			{
				// Applies only to the editor's current selection or typing position.
				contentEditor.Selection.ApplyPropertyValue(Control.FontFamilyProperty, familyName);
			}
		}

		private void FontSizeCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (isLoading)
			{
				return;
			}

			string fontSize = (string)fontSizeCombo.SelectedItem;
			if (fontSize != null)
			{
				contentEditor.Selection.ApplyPropertyValue(Control.FontSizeProperty, fontSize);
			}
		}

		public void SetPrintButtonVisibility(Visibility visibility)
		{
			printButton.Visibility = visibility;
		}

		private void PreviewFontCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (isLoading)
			{
				return;
			}

			// A new caption font restyles both lines and is stored right away.
			secondLineBox.FontFamily = new FontFamily(previewFontCombo.SelectedItem.ToString());
			firstLineBox.FontFamily = new FontFamily(previewFontCombo.SelectedItem.ToString());
			StoreFormat();
		}

		private void IncreaseSizeButton_Click(object sender, RoutedEventArgs e)
		{
			// There is no upper limit on the caption size.
			previewFontSize++;
			firstLineBox.FontSize = previewFontSize;
			secondLineBox.FontSize = previewFontSize;
			StoreFormat();
		}

		private void DecreaseSizeButton_Click(object sender, RoutedEventArgs e)
		{
			if (previewFontSize > 1)
			{
				previewFontSize--;
			}
			firstLineBox.FontSize = previewFontSize;
			secondLineBox.FontSize = previewFontSize;
			StoreFormat();
		}

		private void PrintButton_Click(object sender, RoutedEventArgs e)
		{
			// Printing is handed to the nearest PrintControl ancestor of this control.
			PrintControl printControl = ArrayHelpers.FindAncestor<PrintControl>(this);
			printControl.CallSave();
		}

		private void StoreFormat()
		{
			string separator = "*$*";
			string[] formatParts = new string[7];

			// Builds "font*$*size*$*first*$*second", for example "F*$*18*$*A*$*B", which is the
			// layout that ApplySavedFormat splits.
			formatParts[0] = previewFontCombo.SelectedItem.ToString();
			formatParts[1] = separator;
			formatParts[2] = previewFontSize.ToString();
			formatParts[3] = separator;
			formatParts[4] = firstLineBox.Text;
			formatParts[5] = separator;
			formatParts[6] = secondLineBox.Text;
			currentFormat = string.Concat(formatParts);

			// The caption is stored in the same shared part that holds the remark. The shared
			// object is first reloaded with this set's stored buffer, so parts held from another
			// record are not serialized under this set.
			if (GlobalState.SetBuffers.ContainsKey(setNo))
			{
				GlobalState.DataServerInfoValue.Parse(GlobalState.SetBuffers[setNo].ToString());
			}
			// Title receives the caption, and the serialized object is then stored for setNo,
			// added if the key is absent.
			GlobalState.DataServerInfoValue.Title = currentFormat;
			if (GlobalState.SetBuffers.ContainsKey(setNo))
			{
				GlobalState.SetBuffers[setNo] = GlobalState.DataServerInfoValue.Serialize();
			}
			else GlobalState.SetBuffers.Add(setNo, GlobalState.DataServerInfoValue.Serialize());
		}

		private void SaveSetBuffer()
		{
			// Expects StoreFormat to have created an entry for setNo; the buffer is written to
			// SetDetails.SetBuffer with quotes doubled.
			string buffer = GlobalState.SetBuffers[setNo].ToString();
			string query;
			object[] queryParts = new object[4];
			queryParts[0] = "Update setdetails set SetBuffer='";
			queryParts[1] = buffer.Replace("'", "''");
			queryParts[2] = "' where setno=";
			queryParts[3] = setNo;
			query = string.Concat(queryParts);
			DBModule.GetExecuteNonQuery(query, "LeoMaster", true);
		}

		private void ApplySavedFormat()
		{
			string separator = "*$*";

			// Also expects a SetBuffers entry for setNo, and reloads the shared object from it.
			GlobalState.DataServerInfoValue.Parse(GlobalState.SetBuffers[setNo].ToString());

			string[] parts = savedFormat.Split(new string[] { separator }, StringSplitOptions.None);
			// With at least two parts the caption is restored. Parts 2 and 3 are read as well, so
			// a stored string has four parts.
			if (parts.Length > 1)
			{
				// isLoading stops StoreFormat from running while the text boxes still hold the old
				// caption.
				isLoading = true;
				previewFontCombo.SelectedItem = parts[0];
				isLoading = false;

				// For "F*$*18*$*A*$*B" the size is 18, and the lines become "A" and "B".
				previewFontSize = Convert.ToInt32(parts[1]);

				secondLineBox.FontFamily = new FontFamily(previewFontCombo.SelectedItem.ToString());
				firstLineBox.FontFamily = new FontFamily(previewFontCombo.SelectedItem.ToString());
				firstLineBox.FontSize = previewFontSize;
				secondLineBox.FontSize = previewFontSize;
				firstLineBox.Text = parts[2];
				secondLineBox.Text = parts[3];
				return;
			}


			// When the format string has no separator, the caption falls back to the first font,
			// size 18 and empty lines.
			isLoading = true;
			previewFontCombo.SelectedIndex = 0;
			isLoading = false;

			previewFontSize = 18;

			secondLineBox.FontFamily = new FontFamily(previewFontCombo.SelectedItem.ToString());
			firstLineBox.FontFamily = new FontFamily(previewFontCombo.SelectedItem.ToString());
			firstLineBox.FontSize = previewFontSize;
			secondLineBox.FontSize = previewFontSize;
			firstLineBox.Text = ""; secondLineBox.Text = "";
		}

		private void FirstLineBox_LostFocus(object sender, RoutedEventArgs e)
		{
			// The caption is stored again whenever either box loses focus.
			StoreFormat();
		}

		private void SecondLineBox_LostFocus(object sender, RoutedEventArgs e)
		{
			GlobalState.ResetDisplayTab();
			StoreFormat();
		}

		private void LineBox_GotFocus(object sender, RoutedEventArgs e)
		{
			GlobalState.RefreshDisplayTab();
		}

		private void SecondLineBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			// The caption is also stored on each edit of the second line, so SetBuffers follows it
			// as the user types.
			StoreFormat();
		}
	}
}

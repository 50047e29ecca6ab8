/*
 * Saves, overwrites, renames and deletes birth records and directories on the server from the name
 * and path fields, and rebuilds the in-memory chart sets when the form starts up. FileSave_OnCloud
 * uses the text typed as a name. A leading backslash makes it a directory operation; otherwise it
 * is a record operation. Each choice posts a query string through
 * CalculationHelpers.PostApiRequest and then reloads the listing with FileRead_OnCloud. The init
 * methods renumber GlobalState.SetCharts from 1 and serialise each set into GlobalState.SetDetails
 * before loading the root listing. The shared fields DirNo, groupName and groupPath hold the
 * current directory, and the directory branches push and pop them in step.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Data.Common;
using System.Windows;
using System.Windows.Input;

namespace Horoscope {
	//----------------------------------CLOUD--------------------------------------------------//
	//-----------------------------------------------------------------------------------------//
	public partial class BirthDetails {
		/// <summary>
		/// The match against existing combo items ignores case and surrounding spaces. For example,
		/// " Ram " matches "ram". Any exception is caught and shown in a message box with "
		/// FileSave()" appended, so the caller never sees it.
		/// </summary>
		private void FileSave_OnCloud(string bx) {	//To save data by name on cloud
			bool boxExists = false;
			CalculationHelpers mtemp = new CalculationHelpers();
			try {
				isSaveMessageShown = false;
				for (int i = 0; i < nameComboBox.Items.Count; i++) {
					if (nameComboBox.Items[i].ToString().ToLower().Trim() == bx.ToLower().Trim()) {
						boxExists = true;
						break;
					}
				}
				string xy;
				// An existing name goes to the overwrite-or-delete prompt. Yes overwrites the
				// record, No offers deletion, and Cancel does nothing.
				if (boxExists) {
					if (bx.StartsWith("\\")) {
						System.Windows.Forms.MessageBox.Show("DIR with this name already exist.......");
						return;
					}
					System.Windows.Forms.DialogResult result4 = System.Windows.Forms.MessageBox.Show("Record with the same name already exist.\r\nOverwrite it....", "Confirm", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
					if (result4 == System.Windows.Forms.DialogResult.Yes) {
						GlobalState.DataServerInfoValue.GenerateId();
						Mouse.OverrideCursor = Cursors.Wait;
						xy = "username=" + GlobalState.CurrentUserName
							+ "&dirno=" + DirNo
							+ "&subdirno=0&subdirname=" + bx
							+ "&subdirdetail=" + subDirDetail
							+ "&file=" + GlobalState.ServerMessage;
						mtemp.PostApiRequest("UpdateUserDataOnDir_FromRoot0", xy);
						PhotoChanged = false;
						// PhotoChanged is set only when both buffers have the same length and a
						// byte differs. Buffers of different lengths leave it false.
						if (imageBuffer.Length == savedImageBuffer.Length) {
							for (long i = 0; i < (long)imageBuffer.Length; i++) {
								if (imageBuffer[i] != savedImageBuffer[i]) {
									PhotoChanged = true;
									break;
								}
							}
						}
						FileRead_OnCloud(DataFileName);
						nameComboBox.SelectedItem = nameTextBox.Text;
						isSaveMessageShown = true;
						Mouse.OverrideCursor = null;
						return;
					}
					if (result4 != System.Windows.Forms.DialogResult.No)
						return;
					// A second confirmation guards the delete. The delete request sends
					// nameTextBox.Text, not bx.
					if (MessageBox.Show("Do you want to Delete this record?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) != MessageBoxResult.Yes)
						return;
					Mouse.OverrideCursor = Cursors.Wait;
					xy = "username=" + GlobalState.CurrentUserName
						+ "&dirno=" + DirNo
						+ "&subdirno=0&subdirname=" + nameTextBox.Text
						+ "&file=" + GlobalState.ServerMessage;
					mtemp.PostApiRequest("DeleteUserDataOnSelection_FromRoot0", xy);
					FileRead_OnCloud(DataFileName);
					nameTextBox.Text = "";
					Mouse.OverrideCursor = null;
					return;
				}
				// A path of "*" or empty means no root has been chosen, so nothing is posted.
				if (PathTextBox.Text != "*" && PathTextBox.Text != "") {
					if (bx.StartsWith("\\")) {
						string[] rc = PathTextBox.Text.Split('\\');
						// The name without its leading backslash is compared with the last path
						// segment. Typing "\B" while in "\\host\A\B" matches and offers
						// create-or-delete for the current directory.
						if (rc[rc.Length - 1].ToLower() == nameTextBox.Text.Substring(1).ToLower()) {
							System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("Press 'Yes' to create new Directory.\r\nPress 'No' to Delete the current directory.", "Message", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
							// After Yes, and after Cancel, control falls through to the shared
							// photo reset and reload after this branch.
							if (result == System.Windows.Forms.DialogResult.Yes) {
								subDirDetail = "";
								Mouse.OverrideCursor = Cursors.Wait;
								xy = "username=" + GlobalState.CurrentUserName
									+ "&dirno=" + DirNo
									+ "&subdirno=10&subdirname=" + bx
									+ "&subdirdetail=" + subDirDetail
									+ "&file=" + GlobalState.ServerMessage;
								mtemp.PostApiRequest("SaveUserDataOnDir_FromRoot0", xy);
								Mouse.OverrideCursor = null;
							}
							else if (result == System.Windows.Forms.DialogResult.No) {
								Mouse.OverrideCursor = Cursors.Wait;
								xy = "username=" + GlobalState.CurrentUserName
									+ "&dirno=" + DirNo
									+ "&file=" + GlobalState.ServerMessage;
								mtemp.PostApiRequest("DeleteDirOnDirSelection_FromRoot0", xy);
								// This pops one level in step from both the display path and the
								// id path. For example, groupPath "0,5,12" becomes "0,5" and DirNo
								// becomes 5. groupName "\\host\A\B" becomes "\\host\A".
								groupName = groupName.Substring(0, groupName.LastIndexOf("\\"));
								groupPath = groupPath.Substring(0, groupPath.LastIndexOf(","));
								string[] array = groupPath.Split(',');
								DirNo = Convert.ToInt32(array[array.Length - 1]);
								FileRead_OnCloud(DataFileName);
								PathTextBox.Text = groupName;
								PathTextBox.CaretIndex = PathTextBox.Text.Length;
								PathTextBox.ScrollToEnd();
								_ = PathTextBox.Focus();
								PathTextBox.SelectionStart = PathTextBox.Text.Length;
								nameTextBox.Text = "";
								Mouse.OverrideCursor = null;
								return;
							}
						}
						else {
							System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("Press 'Yes' to create new Directory.\r\nPress 'No' to rename the current directory.", "Message", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
							if (result == System.Windows.Forms.DialogResult.Yes) {
								subDirDetail = "";
								Mouse.OverrideCursor = Cursors.Wait;
								xy = "username=" + GlobalState.CurrentUserName
									+ "&dirno=" + DirNo
									+ "&subdirno=10&subdirname=" + bx
									+ "&subdirdetail=" + subDirDetail
									+ "&file=" + GlobalState.ServerMessage;
								mtemp.PostApiRequest("SaveUserDataOnDir_FromRoot0", xy);
								Mouse.OverrideCursor = null;
							}
							else if (result == System.Windows.Forms.DialogResult.No) {
								Mouse.OverrideCursor = Cursors.Wait;
								// The rename request needs the parent as dirno and the renamed
								// directory as subdirno. The current DirNo is kept in num while
								// the code moves to the parent, then it is restored.
								int num = 0;
								num = DirNo;
								groupName = groupName.Substring(0, groupName.LastIndexOf("\\"));
								groupPath = groupPath.Substring(0, groupPath.LastIndexOf(","));
								string[] array2 = groupPath.Split(',');
								DirNo = Convert.ToInt32(array2[array2.Length - 1]);
								xy = "username=" + GlobalState.CurrentUserName
									+ "&dirno=" + DirNo
									+ "&subdirno=" + num
									+ "&subdirname=" + bx
									+ "&file=" + GlobalState.ServerMessage;
								mtemp.PostApiRequest("UpdateDirNameOnDirSelection_FromRoot0", xy);
								DirNo = num;
								selectedGroupId = DirNo;
								ActiveSet.GroupId = selectedGroupId;
								// This re-enters the renamed directory. Its id goes back onto
								// groupPath, and bx, which starts with a backslash, becomes the
								// new last segment of groupName.
								groupPath = groupPath + "," + DirNo;
								groupName += bx;
								PathTextBox.Text = groupName;
								PathTextBox.CaretIndex = PathTextBox.Text.Length;
								PathTextBox.ScrollToEnd();
								_ = PathTextBox.Focus();
								PathTextBox.SelectionStart = PathTextBox.Text.Length;
								FileRead_OnCloud(DataFileName);
								nameTextBox.Text = "";
								Mouse.OverrideCursor = null;
								return;
							}
						}
					}
					else {
						// Here PhotoChanged means the photo differs from GlobalState.DefaultPhoto.
						// If the lengths differ, PhotoChanged keeps whatever value it had before.
						if (imageBuffer.Length == GlobalState.DefaultPhoto.Length) {
							PhotoChanged = false;
							for (long i = 0; i < (long)imageBuffer.Length; i++) {
								if (imageBuffer[i] != GlobalState.DefaultPhoto[i]) {
									PhotoChanged = true;
									break;
								}
							}
						}
						// An empty combo means no record is selected, so the only choice is to
						// save a new record. No branch in this block reaches the shared reload
						// after the else.
						if (nameComboBox.Text == "") {
							System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("Do you want to save this record.", "Message", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
							if (result == System.Windows.Forms.DialogResult.OK) {
								Mouse.OverrideCursor = Cursors.Wait;
								GlobalState.DataServerInfoValue.GenerateId();
								// A photo still equal to the default is replaced by a one-byte
								// buffer before saving.
								if (!PhotoChanged)
									imageBuffer = new byte[1];
								xy = "username=" + GlobalState.CurrentUserName
									+ "&dirno=" + DirNo
									+ "&subdirno=0&subdirname=" + bx
									+ "&subdirdetail=" + subDirDetail
									+ "&file=" + GlobalState.ServerMessage;
								mtemp.PostApiRequest("SaveUserDataOnDir_FromRoot0", xy);
								isSaveMessageShown = true;
								FileRead_OnCloud(DataFileName);
								nameComboBox.Text = nameTextBox.Text;
								Mouse.OverrideCursor = null;
							}
							return;
						}
						// Yes saves under bx as a separate record. No sends the selected combo
						// name as oldname, so the server renames that record to bx.
						System.Windows.Forms.DialogResult result4 = System.Windows.Forms.MessageBox.Show("Press 'Yes' to save this record as new record.\r\nPress 'No' to overwrite this record with the current record.", "Message", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
						if (result4 == System.Windows.Forms.DialogResult.Yes) {
							Mouse.OverrideCursor = Cursors.Wait;
							GlobalState.DataServerInfoValue.GenerateId();
							if (!PhotoChanged)
								imageBuffer = new byte[1];
							xy = "username=" + GlobalState.CurrentUserName
								+ "&dirno=" + DirNo
								+ "&subdirno=0&subdirname=" + bx
								+ "&subdirdetail=" + subDirDetail
								+ "&file=" + GlobalState.ServerMessage;
							mtemp.PostApiRequest("SaveUserDataOnDir_FromRoot0", xy);
							isSaveMessageShown = true;
							Mouse.OverrideCursor = null;
						}
						else if (result4 == System.Windows.Forms.DialogResult.No) {
							if (nameComboBox.Text != "") {
								Mouse.OverrideCursor = Cursors.Wait;
								xy = "username=" + GlobalState.CurrentUserName
									+ "&dirno=" + DirNo
									+ "&oldname=" + nameComboBox.Text
									+ "&subdirname=" + bx
									+ "&subdirdetail=" + subDirDetail
									+ "&file=" + GlobalState.ServerMessage;
								mtemp.PostApiRequest("RenameDataOnSelection_FromRoot0", xy);
								isSaveMessageShown = true;
								Mouse.OverrideCursor = null;
							}
							else {
								System.Windows.Forms.MessageBox.Show("No record found for overwriting");
							}
						}
						else {
							// Cancel leaves without the reload below.
							return;
						}
					}
					// Refills imageBuffer from GlobalState.DefaultPhoto after a save, so the next
					// comparison starts from the same bytes.
					if (PhotoChanged) {
						PhotoChanged = false;
						imageBuffer = new byte[GlobalState.DefaultPhoto.Length];
						for (long i = 0; i < (long)GlobalState.DefaultPhoto.Length; i++) {
							imageBuffer[i] = GlobalState.DefaultPhoto[i];
						}
					}
					// After every save path that falls through to here, the listing is reloaded
					// and the combo shows the typed name.
					FileRead_OnCloud(DataFileName);
					nameComboBox.Text = nameTextBox.Text;
				}
				else {
					MessageBox.Show("Select Root File First, then click 'Save'.");
				}
			} catch (Exception ex) {
				MessageBox.Show(ex.Message + " FileSave()");
			}
		}
	  //--------------------------------transactionLog------------------------------------------------//
		private void RemoveDeletedRecord_FromCloud(int IVAL1, string IVAL2, int IVAL3) {
			try {
				// The log step matches SubDirName with LIKE, so wildcard characters in IVAL2 can
				// log more rows than the exact-match delete below removes.
				string sql = "Insert into UserDataDeleteLog(UserMobile,DirNo,SubDirName,SubDirNo,SubDirDetail,ModifyDate,Action) select UserMobile, DirNo,SubDirName,SubDirNo,SubDirDetail,@modifyDate,'Delete' from UsersData where UserMobile=@userMobile and DirNo=@dirNo and SubDirName like @subDirName and SubDirNo=@subDirNo";
				string IVAL4 = GlobalState.DatabaseConnectionString;
				using (var cons = new SqlConnection(IVAL4)) {
					cons.Open();
					using (var cmds = new SqlCommand()) {
						cmds.Connection = cons;
						cmds.CommandType = CommandType.Text;
						cmds.CommandText = sql;
						_ = cmds.Parameters.AddWithValue("@modifyDate", modifydate());
						_ = cmds.Parameters.AddWithValue("@userMobile", GlobalState.CurrentUserName);
						_ = cmds.Parameters.AddWithValue("@dirNo", IVAL1);
						_ = cmds.Parameters.AddWithValue("@subDirName", IVAL2);
						_ = cmds.Parameters.AddWithValue("@subDirNo", IVAL3);
						_ = cmds.ExecuteNonQuery();
						// The same command object is reused. Its parameters are cleared first so
						// the log statement's names do not remain on it.
						sql = "Delete from UsersData where UserMobile=@p1 and DirNo=@p2 and subdirno=@p3 and subdirname=@p4";
						// The names @p1 to @p4 pair with array2 by index, so the value order must
						// follow the placeholders in the SQL.
						string[] array = new string[4];
						for (int i = 0; i < array.Length; i++) {
							array[i] = "@p" + (i + 1);
						}
						object[] array2 = new object[array.Length];
						array2[0] = GlobalState.CurrentUserName;
						// The delete uses IVAL1, so both statements act on the same
						// folder.
						array2[1] = IVAL1;
						array2[2] = IVAL3;
						array2[3] = IVAL2;
						cmds.CommandType = CommandType.Text;
						cmds.CommandText = sql;
						cmds.Parameters.Clear();
						for (int i = 0; i < array.Length; i++) {
							_ = cmds.Parameters.AddWithValue(array[i], array2[i]);
						}
						_ = cmds.ExecuteNonQuery();
						cons.Close();
					}
				}
			}
			catch (Exception ex) {
				MessageBox.Show(ex.Message + " RemoveDeletedRecord()");
			}
		}
		private void UserControl_Loaded(object sender, RoutedEventArgs e) {
			SetControlsColor();
			// entryNo counts from 1, while grid indexes start at 0.
			ResultsGrid.SelectedIndex = entryNo - 1;
			DatePanel.Width = 330.0;
			RightPanel.Width = 330.0;
		}
		/// <summary>
		/// This runs only when GlobalState.LoginAttempts is exactly 1. Any other value leaves all
		/// state untouched.
		/// </summary>
		public void Init_File_OnCloud() {
			if (GlobalState.LoginAttempts == 1) {
				GlobalState.SetObjects.Clear();
				int num;
				// The loop visits keys 1 to the current count and skips any that are missing. Each
				// copied set has its group fields reset to the root and its name blanked.
				for (num = 1; num <= GlobalState.SetCharts.Count; num++) {
					if (GlobalState.SetCharts.ContainsKey(num)) {
						GlobalState.SelectSet(num);
						ActiveSet = null;
						ActiveSet = new DallaRa.SetClass();
						ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
						ActiveSet.GroupName = "";
						ActiveSet.GroupId = 0;
						ActiveSet.GroupPathArray = "0";
						ActiveSet.Name = "";
						GlobalState.SetObjects.Add(num, ActiveSet);
					}
				}
				// Both collections are cleared before they are refilled. This makes the rebuilt
				// keys run from 1 to SetObjects.Count in the same order as SetObjects.
				GlobalState.SetDetails.Clear();
				GlobalState.SetCharts.Clear();
				int i = 1;
				while (i <= GlobalState.SetObjects.Count) {
					ActiveSet = null;
					ActiveSet = new DallaRa.SetClass();
					GlobalState.CurrentSet = (DallaRa.SetClass)GlobalState.SetObjects[i];
					ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
					// CurrentSet is set to null after each copy. It is next set by the
					// SelectSet(entryNo) call after the loop.
					GlobalState.CurrentSet = null;
					// Fields are joined with commas, and commas inside Name and City become ";" so
					// they don't split a field. "$" separates GroupName from GroupPathArray, and
					// "#$#" starts the varsh fields. After the reset above, every entry contains
					// ",0,$0#$#".
					string value =
						ActiveSet.Name?.Replace(',', ';') + ","
						+ ActiveSet.Sex + ","
						+ ActiveSet.DOB.DateToStr() + ","
						+ ActiveSet.TOB.TimeToStrFull() + ","
						+ ActiveSet.City?.Replace(',', ';') + ","
						+ ActiveSet.State + ","
						+ ActiveSet.District + ","
						+ ActiveSet.CountryCode + ","
						+ ActiveSet.Latitude.LatLongToStrFull() + ","
						+ ActiveSet.Longitude.LatLongToStrFull() + ","
						+ ActiveSet.Zone.LatLongToStrFull() + ","
						+ ActiveSet.TCorString + ","
						+ ActiveSet.GroupId + ","
						+ ActiveSet.GroupName + "$"
						+ ActiveSet.GroupPathArray + "#$#"
						+ ActiveSet.VarshCity + ","
						+ ActiveSet.VarshState + ","
						+ ActiveSet.VarshDistrict + ","
						+ ActiveSet.VarshCountryCode + ","
						+ ActiveSet.VarshLatitude.LatLongToStrFull() + ","
						+ ActiveSet.VarshLongitude.LatLongToStrFull() + ","
						+ ActiveSet.VarshZone.LatLongToStrFull() + ","
						+ ActiveSet.VarshTCorString;
					GlobalState.SetDetails.Add(i, value);
					GlobalState.SetCharts.Add(i, ActiveSet);
					ActiveSet = null;
					i++;
				}
				ActiveSet = new DallaRa.SetClass();
				GlobalState.SelectSet(entryNo);
				ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
				// The active set starts at the server root. It has GroupId 0 and path "0",
				// matching DirNo 0, so later directory pushes and pops start from that root.
				ActiveSet.GroupName = @"\\" + GlobalState.ServerMessage;
				ActiveSet.GroupId = 0;
				ActiveSet.GroupPathArray = "0";
				DirNo = 0;
				PathTextBox.Text = @"\\" + GlobalState.ServerMessage;
				// The listing is read before SetControlsFromActiveSetVarsOnLoad fills the controls
				// from the active set.
				FileRead_OnCloud(GlobalState.ServerMessage);
				SetControlsFromActiveSetVarsOnLoad();
			}
		}
		/// <summary>
		/// This does the same rebuild as Init_File_OnCloud but has no LoginAttempts check. It roots
		/// the path at GlobalState.NetworkShareHost and reads the listing with FileRead.
		/// </summary>
		public void Init_File_OnLocal() {
			GlobalState.SetObjects.Clear();
			int num;
			for (num = 1; num <= GlobalState.SetCharts.Count; num++) {
				if (GlobalState.SetCharts.ContainsKey(num)) {
					GlobalState.SelectSet(num);
					ActiveSet = null;
					ActiveSet = new DallaRa.SetClass();
					ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
					ActiveSet.GroupName = "";
					ActiveSet.GroupId = 0;
					ActiveSet.GroupPathArray = "0";
					ActiveSet.Name = "";
					GlobalState.SetObjects.Add(num, ActiveSet);
				}
			}
			GlobalState.SetDetails.Clear();
			GlobalState.SetCharts.Clear();
			int i = 1;
			while (i <= GlobalState.SetObjects.Count) {
				ActiveSet = null;
				ActiveSet = new DallaRa.SetClass();
				GlobalState.CurrentSet = (DallaRa.SetClass)GlobalState.SetObjects[i];
				ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
				GlobalState.CurrentSet = null;
				string value =
					ActiveSet.Name?.Replace(',', ';') + ","
					+ ActiveSet.Sex + ","
					+ ActiveSet.DOB.DateToStr() + ","
					+ ActiveSet.TOB.TimeToStrFull() + ","
					+ ActiveSet.City?.Replace(',', ';') + ","
					+ ActiveSet.State + ","
					+ ActiveSet.District + ","
					+ ActiveSet.CountryCode + ","
					+ ActiveSet.Latitude.LatLongToStrFull() + ","
					+ ActiveSet.Longitude.LatLongToStrFull() + ","
					+ ActiveSet.Zone.LatLongToStrFull() + ","
					+ ActiveSet.TCorString + ","
					+ ActiveSet.GroupId + ","
					+ ActiveSet.GroupName + "$"
					+ ActiveSet.GroupPathArray + "#$#"
					+ ActiveSet.VarshCity + ","
					+ ActiveSet.VarshState + ","
					+ ActiveSet.VarshDistrict + ","
					+ ActiveSet.VarshCountryCode + ","
					+ ActiveSet.VarshLatitude.LatLongToStrFull() + ","
					+ ActiveSet.VarshLongitude.LatLongToStrFull() + ","
					+ ActiveSet.VarshZone.LatLongToStrFull() + ","
					+ ActiveSet.VarshTCorString;
				GlobalState.SetDetails.Add(i, value);
				GlobalState.SetCharts.Add(i, ActiveSet);
				ActiveSet = null;
				i++;
			}
			ActiveSet = new DallaRa.SetClass();
			GlobalState.SelectSet(entryNo);
			ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
			ActiveSet.GroupName = @"\\" + GlobalState.NetworkShareHost;
			ActiveSet.GroupId = 0;
			ActiveSet.GroupPathArray = "0";
			DirNo = 0;
			PathTextBox.Text = @"\\" + GlobalState.NetworkShareHost;
			FileRead(GlobalState.NetworkShareHost);
			SetControlsFromActiveSetVarsOnLoad();
		}
		private void loadset1() {
			ActiveSet = new DallaRa.SetClass();
			GlobalState.SelectSet(entryNo);
			ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
			SetControlsFromActiveSetVarsOnLoad();
			// A text of just "\\" is 2 characters long, so at least one character after it is
			// needed to name a data file. For example, "\\host\A" gives Substring(1) "\host\A",
			// which splits into "", "host" and "A", and index 1 gives "host".
			if (PathTextBox.Text.Length > 2) {
				DataFileName = PathTextBox.Text.Substring(1).Split('\\')[1];
				FileRead(DataFileName);
				// DirNo comes from the saved set's GroupId, so FileReadOnDirNo lists that set's
				// directory.
				DirNo = ActiveSet.GroupId;
				FileReadOnDirNo();
				// IsLoadingRecord is true only while the combo selection changes.
				IsLoadingRecord = true;
				nameComboBox.SelectedItem = nameTextBox.Text;
				IsLoadingRecord = false;
				DisplayImage();
			}
			TimeCorrectionCode = ActiveSet.TCorString;
			SetTimeCorrectionCombo(ActiveSet.TCorString);
		}
		private void LoadCalendar() {
			DallaRa.GlobalFunction.ActiveSet = null;
			DallaRa.GlobalFunction.ActiveSet = ActiveSet;
			zone = ActiveSet.Zone;
			latitude = ActiveSet.Latitude;
			longitude = ActiveSet.Longitude;
			currentDate = ActiveSet.DOB;
			// When BCFlag is set, a positive year is converted once to the numbering with a year
			// zero, so 100 BCE becomes 1 - 100 = -99. The check for a positive year stops a year
			// already at zero or below from being converted again.
			isBce = ActiveSet.BCFlag;
			if (isBce) {
				if (currentDate.Year > 0) {
					currentDate.Year = 1 - currentDate.Year;
				}
			}
			if (isBce)
				EraButton2.Content = eraLabels[4];
			else
				EraButton2.Content = eraLabels[3];
			// The calendar always starts at 12:00:00, whatever the set's birth time is.
			birthTime.Hour = 12;
			birthTime.Minute = 0;
			birthTime.Second = 0;
			DallaRa.GlobalFunction.Lmt = 12964.0;
			// Lmt1 is always Lmt minus 2000, which gives 10964 here.
			DallaRa.GlobalFunction.Lmt1 = DallaRa.GlobalFunction.Lmt - 2000.0;
			latitudeDegrees = ActiveSet.TCor;
			ActiveSet.dZone = zone.StrDeg();
			ActiveSet.dLongitude = longitude.StrDeg();
			// dZone and dLongitude are set on the two lines above this one. Their difference in
			// degrees is divided by 15 because 15 degrees equals one hour. For example, with dZone
			// 82.5 and dLongitude 77.2, 0.353 is subtracted from latitudeDegrees.
			longitudeDegrees = latitudeDegrees - (ActiveSet.dZone - ActiveSet.dLongitude) / 15.0;
			ActiveSet.dLatitude = latitude.StrDeg();
			SetCalendarControlsAsPerLanguage();
			// The date is normalised before the Indian and Gregorian calendar steps so both start
			// from a valid day, month and year.
			CalculationHelpers.NormalizeDate(ref currentDate.Day, ref currentDate.Month, ref currentDate.Year);
			GregorianToIndian();
			CalendarSetGregorian();
		}
	}
}

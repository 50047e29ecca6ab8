/*
 * Lets the user browse birth-record databases and their nested groups, filter the names under the
 * current group by a substring, and pick one record to hand back to the enclosing BirthDetails
 * view. The group combo box first lists the .db files in the data folder; once one is chosen, it
 * lists the subgroups of the current level. The current position is held in p_DirNo, p_DirPath,
 * p_PathArray and strSubPath, which selecting a group extends and the back button trims together.
 * Each search walks the LeoPalmData tree recursively into dtbSearch, then copies the matches in
 * name order, with serial numbers, into dtbExcel, which the grid and the buttons read. SetLanguage
 * must run before InitializeTables, because ControlStyleSetting reads the resource manager and
 * font scheme that LoadLanguage sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DallaRa;
using Microsoft.Win32;

namespace Horoscope
{
	public sealed partial class FrmNameSearch : UserControl
	{
		public FrmNameSearch()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Filled by each search: child group number to parent group number. okButton_Click follows
		/// it upward to rebuild the path of the picked record.
		/// </summary>
		private Hashtable hshDirSubDir;

		/// <summary>
		/// Filled by each search: group number to group name without its leading backslash,
		/// starting with the group the search began at.
		/// </summary>
		private Hashtable hshSubDirDirSubDir;

		private ArrayList aryTreeView;

		private string strSubPath;

		private ArrayList aryDatabases;

		private ArrayList aryGrouping;

		/// <summary>
		/// Current location as "\\database\\group\\subgroup"; empty while the database list is
		/// shown.
		/// </summary>
		private string p_DirPath;

		/// <summary>
		/// Comma-separated group numbers from the root "0" to the current group, e.g. "0,4,9"; it
		/// keeps one entry per segment of p_DirPath.
		/// </summary>
		private string p_PathArray;

		/// <summary>
		/// Name of the current level with its leading backslash; at database level it equals
		/// p_DirPath.
		/// </summary>
		private string p_DirName;

		private string strGroupRoot;

		private int p_DirNo;

		private DataTable dtbSearch;

		private DataTable dtbExcel;

		private bool blnTextChange;

		/// <summary>
		/// Set around every ItemsSource reset of the combo box so that
		/// groupComboBox_SelectionChanged ignores the selection events those resets raise.
		/// </summary>
		private bool blnCmbEvent;

		/// <summary>
		/// True while the combo box lists databases, false while it lists subgroups; it decides
		/// which branch groupComboBox_SelectionChanged takes.
		/// </summary>
		private bool blnCmbTree;

		private byte languageCode;

		private int Sourstyle;

		private int Deststyle;

		private ThemePalette fontScheme;

		private ResourceManager myResourcesManager2;

		private int count;

		private int rowNo;

		public bool selectionCommitted;

		private DataGridCellInfo _previousCellInfo;

		private bool blnSelectionChange;

		private static int count1 = 0;

		private static int count2 = 0;

		private static DataRowView chosedRow;

		private int rowno;

		/// <summary>
		/// Accumulator that PathSetting prepends to on each recursive step; it must be emptied
		/// before each top-level call.
		/// </summary>
		private string strNavPath;

		/// <summary>
		/// Database name without backslashes or extension, used to open "Data\\" + name, or "All"
		/// when no database is chosen.
		/// </summary>
		private string selectedPath;

		/// <summary>
		/// Whether the subgroup list for the current database has been loaded, so the back and
		/// selection handlers load it at most once.
		/// </summary>
		private bool blnLoaded;

		public void SetLanguage(byte bln)
		{
			languageCode = bln;
			LoadLanguage();
		}

		private void LoadLanguage()
		{
			myResourcesManager2 = GlobalState.SetLanguageByIndex(languageCode);
			fontScheme = GlobalState.BuildControlFontScheme();
			// Languages 0 and 11 use 11-point buttons; every other language gets 15-point buttons,
			// while the other controls stay at 11.
			if (languageCode == 0 || languageCode == 11)
			{
				Sourstyle = 11;
				Deststyle = 11;
			}
			else
			{
				Sourstyle = 15;
				Deststyle = 11;
			}
			ControlStyleSetting();
			ColorChange();
		}

		private void ColorChange()
		{
			base.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor01);
			okButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
			manageGroupsButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
			cancelButton.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor14);
			okButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
			manageGroupsButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
			cancelButton.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor15);
			groupComboBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			pathTextBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
			pathTextBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor02);
			groupComboBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor02);
			selectedPathTextBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
			searchTextBox.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
			resultGrid.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
			selectedPathTextBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
			resultGrid.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
			searchTextBox.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor09);
			resultGrid.Background = this.Background;
			resultGrid.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
		}

		private void ControlStyleSetting()
		{
			cancelButton.Content = GlobalState.ExpandTemplateSegments(myResourcesManager2.GetString("Cancel"), ref myResourcesManager2)[0];
			okButton.Content = GlobalState.ExpandTemplateSegments(myResourcesManager2.GetString("OK"), ref myResourcesManager2)[0];
			pathTextBox.FontFamily = fontScheme.TextFamily25;
			selectedPathTextBox.FontFamily = fontScheme.TextFamily25;
			resultGrid.FontFamily = fontScheme.TextFamily25;
			groupComboBox.FontFamily = fontScheme.TextFamily25;
			manageGroupsButton.FontFamily = fontScheme.TextFamily25;
			pathTextBox.FontSize = Deststyle;
			selectedPathTextBox.FontSize = Deststyle;
			resultGrid.FontSize = Deststyle;
			groupComboBox.FontSize = Deststyle;
			manageGroupsButton.FontSize = Deststyle;
			okButton.FontFamily = fontScheme.TextFamily24;
			cancelButton.FontFamily = fontScheme.TextFamily24;
			okButton.FontSize = Sourstyle;
			cancelButton.FontSize = Sourstyle;
			searchTextBox.FontFamily = fontScheme.TextFamily25;
			searchTextBox.FontSize = Deststyle;
		}

		public void InitializeTables()
		{
			// dtbExcel mirrors dtbSearch with SrNo prepended, so every ItemArray index read from
			// dtbExcel is one higher than the matching dtbSearch column (DirNo at 7, DirName at
			// 8).
			aryDatabases = new ArrayList();
			aryGrouping = new ArrayList();
			hshDirSubDir = new Hashtable();
			hshSubDirDirSubDir = new Hashtable();
			aryTreeView = new ArrayList();
			dtbSearch = new DataTable();
			dtbSearch.Columns.AddRange(new DataColumn[18]
			{
				new DataColumn("Name", typeof(string)),
				new DataColumn("DOB", typeof(string)),
				new DataColumn("TOB", typeof(string)),
				new DataColumn("Place", typeof(string)),
				new DataColumn("Country", typeof(string)),
				new DataColumn("EntryDate", typeof(string)),
				new DataColumn("DirNo", typeof(int)),
				new DataColumn("DirName", typeof(string)),
				new DataColumn("Buffer", typeof(string)),
				new DataColumn("EntryTime", typeof(string)),
				new DataColumn("Sex", typeof(int)),
				new DataColumn("State", typeof(string)),
				new DataColumn("Lat", typeof(string)),
				new DataColumn("Long", typeof(string)),
				new DataColumn("Zone", typeof(string)),
				new DataColumn("TCor", typeof(string)),
				new DataColumn("DirPath", typeof(string)),
				new DataColumn("PathArray", typeof(string))
			});
			dtbExcel = new DataTable();
			dtbExcel.Columns.AddRange(new DataColumn[19]
			{
				new DataColumn("SrNo", typeof(int)),
				new DataColumn("Name", typeof(string)),
				new DataColumn("DOB", typeof(string)),
				new DataColumn("TOB", typeof(string)),
				new DataColumn("Place", typeof(string)),
				new DataColumn("Country", typeof(string)),
				new DataColumn("EntryDate", typeof(string)),
				new DataColumn("DirNo", typeof(int)),
				new DataColumn("DirName", typeof(string)),
				new DataColumn("Buffer", typeof(string)),
				new DataColumn("EntryTime", typeof(string)),
				new DataColumn("Sex", typeof(int)),
				new DataColumn("State", typeof(string)),
				new DataColumn("Lat", typeof(string)),
				new DataColumn("Long", typeof(string)),
				new DataColumn("Zone", typeof(string)),
				new DataColumn("TCor", typeof(string)),
				new DataColumn("DirPath", typeof(string)),
				new DataColumn("PathArray", typeof(string))
			});
			// No remembered group means starting from the database list; otherwise the last active
			// group is restored from ActiveSet and its names are listed at once.
			if (GlobalFunction.ActiveSet.GroupName == "")
			{
				ListByCategory();
			}
			if (GlobalFunction.ActiveSet.GroupName != "")
			{
				p_PathArray = GlobalFunction.ActiveSet.GroupPathArray;
				// GroupName is stored as "\\" + p_DirPath, so dropping one character recovers
				// p_DirPath, e.g. "\\\\Db1\\Family" gives "\\Db1\\Family", strSubPath
				// "Db1,Family", selectedPath "Db1" and p_DirName "\\Family".
				p_DirPath = GlobalFunction.ActiveSet.GroupName.Substring(1, GlobalFunction.ActiveSet.GroupName.Length - 1);
				p_DirNo = GlobalFunction.ActiveSet.GroupId;
				strSubPath = p_DirPath.Substring(1, p_DirPath.Length - 1).Replace('\\', ',');
				string[] array = strSubPath.Split(',');
				selectedPath = array[0];
				pathTextBox.Text = GlobalFunction.ActiveSet.GroupName;
				p_DirName = "\\" + array[array.Length - 1];
				blnLoaded = false;
				blnCmbEvent = true;
				groupComboBox.ItemsSource = null;
				blnCmbEvent = false;
				blnTextChange = true;
			}
			resultGrid.ItemsSource = null;
			selectedPathTextBox.Text = "";
			ColorChange();
			ControlStyleSetting();
			if (GlobalFunction.ActiveSet.GroupName != "")
			{
				ListSearchData("");
			}
		}

		private void ListSearchData(string p_Search)
		{
			// Rebuilds both tables for the current group, then rebinds the grid; the row count it
			// returns is not used here.
			List_Category_SubCategory_Name(p_Search);
			int num = ListDisplayGrid();
			blnTextChange = false;
		}

		private void List_Category_SubCategory_Name(string p_Search)
		{
			// All maps are cleared first because Hashtable.Add throws ArgumentException on a key
			// that is already present.
			dtbSearch.Clear();
			hshSubDirDirSubDir.Clear();
			hshDirSubDir.Clear();
			aryTreeView.Clear();
			count = 0;
			string value = p_DirName.Substring(1);
			hshSubDirDirSubDir.Add(p_DirNo, value);
			aryTreeView.Add(p_DirNo);
			IterateNamesForSearch(p_DirNo, value, p_Search);
			DataRow newRow;
			// Matches are sorted by name and numbered from 1 in that order, so SrNo is both the
			// grid's first column and the key the selection handlers look up in dtbExcel.
			DataRow[] rows = dtbSearch.Select("DirNo>=" + p_DirNo, "Name Asc");
			dtbExcel.Clear();
			foreach (DataRow item in rows)
			{
				count++;
				newRow = dtbExcel.NewRow();
				newRow["SrNo"] = count;
				newRow["Name"] = item.ItemArray[0];
				newRow["DOB"] = item.ItemArray[1];
				newRow["TOB"] = item.ItemArray[2];
				newRow["Place"] = item.ItemArray[3];
				newRow["Country"] = item.ItemArray[4];
				newRow["EntryDate"] = item.ItemArray[5];
				newRow["DirNo"] = item.ItemArray[6];
				newRow["DirName"] = item.ItemArray[7];
				newRow["Buffer"] = item.ItemArray[8];
				newRow["EntryTime"] = item.ItemArray[9];
				newRow["Sex"] = item.ItemArray[10];
				newRow["State"] = item.ItemArray[11];
				newRow["Lat"] = item.ItemArray[12];
				newRow["Long"] = item.ItemArray[13];
				newRow["Zone"] = item.ItemArray[14];
				newRow["TCor"] = item.ItemArray[15];
				newRow["DirPath"] = item.ItemArray[16];
				newRow["PathArray"] = item.ItemArray[17];
				dtbExcel.Rows.Add(newRow);
			}
		}

		/// <summary>
		/// Depth-first walk from one group: a SubDirName starting with a backslash is a subgroup
		/// and is recursed into by its SubDirNo, and any other row is a person whose SubDirDetail
		/// holds comma-separated fields (sex, date, time, country, state, place, latitude,
		/// longitude, zone, time correction). Rows with an empty name or fewer than two detail
		/// fields are deleted from the database, and an unreadable ModifyDate is rewritten.
		/// </summary>
		private void IterateNamesForSearch(int p_DirNo, string p_Path, string p_Search)
		{
			DataRow val;
			int num;
			string text;
			string text5;
			string text2;
			string value;
			string cmdtext = "Select DirNo ,SubDirName,SubDirNo ,SubDirDetail ,ModifyDate,buffer from LeoPalmData where DirNo=" + p_DirNo;
			DataTable dataTable = DBModule.GetDataTable(cmdtext, "Data\\" + selectedPath, false);
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				if (dataTable.Rows[i]["SubDirName"].ToString().StartsWith("\\"))
				{
					text = dataTable.Rows[i]["SubDirName"].ToString();
					num = Convert.ToInt32(dataTable.Rows[i]["SubDirNo"]);
					// A SubDirNo reached twice would make this Add throw, which ends the whole
					// search.
					hshDirSubDir.Add(num, p_DirNo);
					aryTreeView.Add(num);
					text5 = text.Substring(1);
					hshSubDirDirSubDir.Add(num, text5);
					IterateNamesForSearch(num, text5, p_Search);
					continue;
				}
				text = dataTable.Rows[i]["SubDirName"].ToString();
				if (text.Length == 0)
				{
					cmdtext = "delete from LeoPalmData where DirNo=" + p_DirNo + " and SubDirName='" + dataTable.Rows[i]["SubDirName"].ToString().Replace("'", "''") + "' and SubDirNo=" + Convert.ToInt32(dataTable.Rows[i]["SubDirNo"]);
					DBModule.GetExecuteNonQuery(cmdtext, "Data\\" + selectedPath, false);
					continue;
				}
				// A name is kept when it contains the search text case-insensitively; empty search
				// text keeps every name.
				if (!(text.ToLower().Contains(p_Search.ToLower()) || p_Search.Length == 0))
				{
					continue;
				}
				text2 = dataTable.Rows[i]["SubDirDetail"].ToString();
				string[] array = text2.Split(',');
				string[] array2 = null;
				try
				{
					array2 = array[1].Split('/');
				}
				catch (Exception)
				{
					cmdtext = "delete from LeoPalmData where DirNo=" + p_DirNo + " and SubDirName='" + dataTable.Rows[i]["SubDirName"].ToString().Replace("'", "''") + "' and SubDirNo=" + Convert.ToInt32(dataTable.Rows[i]["SubDirNo"]);
					DBModule.GetExecuteNonQuery(cmdtext, "Data\\" + selectedPath, false);
					continue;
				}
				bool flag = false;
				// The birth date is day/month/year, and a leading minus on the year marks a
				// negative year.
				if (array2[2].StartsWith("-"))
				{
					array2[2] = array2[2].Substring(1);
					flag = true;
				}
				// The date is reversed and zero-padded: "5/3/1990" gives "1990/03/05", while
				// "5/3/-300" gives "0300-03-05", with dashes as the only sign of the negative
				// year.
				value = ((!flag) ? $"{Convert.ToInt32(array2[2]):D4}/{Convert.ToInt32(array2[1]):D2}/{Convert.ToInt32(array2[0]):D2}" : $"{Convert.ToInt32(array2[2]):D4}-{Convert.ToInt32(array2[1]):D2}-{Convert.ToInt32(array2[0]):D2}");
				// ModifyDate is expected as "dd/MM/yyyy HH:mm:ss" or with dashes in the date; a
				// missing time part falls back to 12:00:00.
				array2 = dataTable.Rows[i]["ModifyDate"].ToString().Split(' ');
				string[] array3 = array2[0].ToString().Replace('-', '/').Split('/');
				string[] array4 = new string[3];
				if (array2.Length < 2)
				{
					array4 = "12:00:00".Split(':');
				}
				else
				{
					array4 = array2[1].Split(':');
				}
				DateTime dateTime = default(DateTime);
				try
				{
					dateTime = new DateTime(Convert.ToInt32(array3[2]), Convert.ToInt32(array3[1]), Convert.ToInt32(array3[0]), Convert.ToInt32(array4[0]), Convert.ToInt32(array4[1]), Convert.ToInt32(array4[2]));
				}
				catch (Exception)
				{
					// An unreadable entry date becomes 1 Jan 2000 12:00:00 and is written back in
					// the dd/MM/yyyy HH:mm:ss form that the parsing above reads.
					dateTime = new DateTime(2000, 1, 1, 12, 0, 0);
					cmdtext = "update LeoPalmData set ModifyDate='" + dateTime.ToString("dd/MM/yyyy HH:mm:ss") + "' where DirNo=" + p_DirNo + " and SubDirName='" + dataTable.Rows[i]["SubDirName"].ToString().Replace("'", "''") + "' and SubDirNo=" + Convert.ToInt32(dataTable.Rows[i]["SubDirNo"]);
					DBModule.GetExecuteNonQuery(cmdtext, "Data\\" + selectedPath, false);
				}
				val = dtbSearch.NewRow();
				val["DirNo"] = p_DirNo;
				val["DirName"] = p_Path;
				val["Name"] = text;
				val["DOB"] = value;
				val["TOB"] = array[2];
				val["Place"] = array[5];
				val["Country"] = array[3];
				val["Buffer"] = dataTable.Rows[i]["Buffer"];
				val["EntryDate"] = dateTime.ToString("yyyy/MM/dd HH:mm:ss");
				// array2 now holds the ModifyDate parts, so this checks whether that date carried
				// a time.
				if (array2.Length < 2)
				{
					val["EntryTime"] = "12:00:00";
				}
				else
				{
					val["EntryTime"] = array2[1];
				}
				val["Sex"] = array[0];
				val["State"] = array[4];
				val["Lat"] = array[6];
				val["Long"] = array[7];
				val["Zone"] = array[8];
				val["TCor"] = array[9];
				dtbSearch.Rows.Add(val);
			}
		}

		private int ListDisplayGrid()
		{
			int num = 0;
			if (dtbSearch.Rows.Count > 0)
			{
				resultGrid.ItemsSource = null;
				DataView dataView = new DataView(dtbExcel);
				// Only the seven display columns are projected; distinct rows cannot merge because
				// SrNo is unique per row.
				DataTable itemsSource = dataView.ToTable(true, "SrNo", "Name", "DOB", "TOB", "Place", "Country", "EntryDate");
				resultGrid.ItemsSource = itemsSource.DefaultView;
				num = dtbExcel.Rows.Count;
				return num;
			}
			resultGrid.ItemsSource = null;
			// The empty-category message is shown only with an empty search box, so typing a
			// filter that matches nothing does not raise a message box.
			if (searchTextBox.Text.Length == 0)
			{
				MessageBox.Show("There is no data in this category !");
			}
			return 0;
		}

		/// <summary>
		/// Looks up the group of the row with the given SrNo and reports whether that same group
		/// holds a row named value.
		/// </summary>
		private bool CompareData(int SrNo, string value)
		{
			bool result = false;
			DataRow[] array = dtbExcel.Select("SrNo=" + SrNo);
			if (array.Length > 0)
			{
				int num = Convert.ToInt32(array[0].ItemArray[7]);
				array = dtbExcel.Select("DirNo=" + num + " and Name='" + value + "'");
				if (array.Length > 0)
				{
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Lists the subgroups directly under p_DirNo in the given database, rebinds the combo box
		/// to them, and switches it to subgroup mode.
		/// </summary>
		private void ListByGroup_Name(string selectedPath)
		{
			blnLoaded = true;
			aryGrouping.Clear();
			string cmdtext = "Select SubDirName from LeoPalmData where DirNo=" + p_DirNo + " order by SubDirName";
			DataTable dataTable = DBModule.GetDataTable(cmdtext, "Data\\" + selectedPath, false);
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				if (dataTable.Rows[i]["SubDirName"].ToString().StartsWith("\\"))
				{
					aryGrouping.Add(dataTable.Rows[i]["SubDirName"]);
				}
			}
			aryGrouping.Sort();
			blnCmbEvent = true;
			groupComboBox.ItemsSource = null;
			groupComboBox.ItemsSource = aryGrouping;
			// Root label in the form "\\\\database".
			strGroupRoot = "\\\\" + selectedPath;
			blnCmbEvent = false;
			blnCmbTree = false;
		}

		private void btnGroupPath_Click(object sender, RoutedEventArgs e)
		{
			// The group manager needs a concrete database; the database list level ("All") is
			// refused.
			if (selectedPath.Length == 0 || selectedPath == "All")
			{
				MessageBox.Show("Please select any Group.");
				return;
			}
			groupPanelViewbox.Visibility = Visibility.Collapsed;
			groupManagerHost.Visibility = Visibility.Visible;
			groupManagerHost.Child = null;
			GroupManager child = new GroupManager();
			child.closeButton.Visibility = Visibility.Collapsed;
			child.infoButton.Visibility = Visibility.Collapsed;
			child.searchButton.Visibility = Visibility.Visible;
			child.okButton.Visibility = Visibility.Visible;
			child.databaseName = selectedPath;
			child.lastIndex = 0;
			child.ApplyDisplayMode(languageCode);
			// The current position is written to ActiveSet before LoadActivePath and RefreshView
			// run on the new manager.
			GlobalFunction.ActiveSet.GroupId = p_DirNo;
			GlobalFunction.ActiveSet.GroupName = "\\" + p_DirPath;
			GlobalFunction.ActiveSet.GroupPathArray = p_PathArray;
			child.LoadActivePath();
			child.RefreshView();
			groupManagerHost.Child = child;
		}

		/// <summary>
		/// Builds the full path of a group by following parent links in the database up to group 0,
		/// prepending each SubDirName to strNavPath. For example, group 9 "\\B" under 4 "\\A" under
		/// 0 gives "\\\\Db1\\A\\B". The result of the recursive call is ignored because the path is
		/// carried in the field.
		/// </summary>
		private string PathSetting(int DirNo)
		{
			if (DirNo > 0)
			{
				string cmdtext = "select dirno,subdirname from leopalmdata where subdirno=" + DirNo;
				DataTable dataTable = DBModule.GetDataTable(cmdtext, "Data\\" + selectedPath, false);
				if (dataTable.Rows.Count > 0)
				{
					strNavPath = dataTable.Rows[0]["subdirname"].ToString() + strNavPath;
					PathSetting(Convert.ToInt32(dataTable.Rows[0]["dirno"]));
				}
			}
			return "\\\\" + selectedPath + strNavPath;
		}

		private void dgridSearch_CurrentCellChanged(object sender, EventArgs e)
		{
		}

		private void backButton_Click(object sender, RoutedEventArgs e)
		{
			resultGrid.ItemsSource = null;
			selectedPathTextBox.Text = "";
			// Above group level, goes up one step by trimming the last segment of the path, the
			// number list and strSubPath together; at database level it returns to the database
			// list.
			if (p_DirNo > 0)
			{
				if (!blnLoaded)
				{
					LoadGroupsFor(selectedPath);
				}
				p_DirPath = p_DirPath.Substring(0, p_DirPath.LastIndexOf("\\"));
				p_PathArray = p_PathArray.Substring(0, p_PathArray.LastIndexOf(","));
				strSubPath = strSubPath.Substring(0, strSubPath.LastIndexOf(","));
				string[] array = p_PathArray.Split(',');
				// The new current group is the last number left, e.g. "0,4,9" trims to "0,4",
				// giving p_DirNo 4; trimming "0,4" leaves "0", which returns to database level.
				p_DirNo = Convert.ToInt32(array[array.Length - 1]);
				IterateTree();
				blnTextChange = true;
				pathTextBox.Text = p_DirPath;
				// At database level p_DirPath has a single segment, so p_DirName becomes the
				// database name with its backslash, as when a database is first chosen.
				p_DirName = p_DirPath.Substring(p_DirPath.LastIndexOf("\\"));
				ListSearchData(searchTextBox.Text);
			}
			else
			{
				ListByCategory();
			}
		}

		private void ListByCategory()
		{
			CalculationHelpers.Label = GlobalFunction.SetDBPath;
			string path = CalculationHelpers.Label + "//Data";
			// Each "*.db" file in the Data folder is one database, shown as "\\\\" plus the file
			// name up to its first dot, e.g. "Family.db" gives "\\\\Family".
			string[] files = Directory.GetFiles(path, "*.db");
			aryDatabases.Clear();
			string[] array;
			for (int i = 0; i <= files.Length - 1; i++)
			{
				array = files[i].Split('\\');
				aryDatabases.Add("\\\\" + array[array.Length - 1].Split('.')[0]);
			}
			aryDatabases.Sort();
			blnCmbEvent = true;
			groupComboBox.ItemsSource = null;
			groupComboBox.ItemsSource = aryDatabases;
			blnCmbEvent = false;
			blnCmbTree = true;
			pathTextBox.Text = "All";
			p_DirPath = "";
			// Resets the position to the root: no path, number list "0", and no database chosen.
			p_PathArray = "0";
			selectedPath = "All";
		}

		/// <summary>
		/// Same query and combo box update as ListByGroup_Name; this is the public entry point used
		/// when switching databases or lazily loading a database's groups.
		/// </summary>
		public void LoadGroupsFor(string selectedPath)
		{
			blnLoaded = true;
			aryGrouping.Clear();
			string cmdtext = "Select SubDirName from LeoPalmData where DirNo=" + p_DirNo + " order by SubDirName";
			DataTable dataTable = DBModule.GetDataTable(cmdtext, "Data\\" + selectedPath, false);
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				if (dataTable.Rows[i]["SubDirName"].ToString().StartsWith("\\"))
				{
					aryGrouping.Add(dataTable.Rows[i]["SubDirName"]);
				}
			}
			aryGrouping.Sort();
			blnCmbEvent = true;
			groupComboBox.ItemsSource = null;
			groupComboBox.ItemsSource = aryGrouping;
			strGroupRoot = "\\\\" + selectedPath;
			blnCmbEvent = false;
			blnCmbTree = false;
		}

		/// <summary>
		/// Rebinds the combo box to the subgroups of p_DirNo without changing the mode, the root
		/// label or blnLoaded.
		/// </summary>
		private void IterateTree()
		{
			aryGrouping.Clear();
			string cmdtext = "Select SubDirName from LeoPalmData where DirNo=" + p_DirNo + " order by SubDirName";
			DataTable dataTable = DBModule.GetDataTable(cmdtext, "Data\\" + selectedPath, false);
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				if (dataTable.Rows[i]["SubDirName"].ToString().StartsWith("\\"))
				{
					aryGrouping.Add(dataTable.Rows[i]["SubDirName"]);
				}
			}
			aryGrouping.Sort();
			blnCmbEvent = true;
			groupComboBox.ItemsSource = null;
			groupComboBox.ItemsSource = aryGrouping;
			blnCmbEvent = false;
		}

		private void groupComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Resetting ItemsSource raises this event with no selected item; the flag skips those
			// calls before SelectedItem.ToString() runs.
			if (blnCmbEvent)
			{
				return;
			}
			resultGrid.ItemsSource = null;
			selectedPathTextBox.Text = "";
			if (blnCmbTree)
			{
				// Choosing a database strips the "\\\\" prefix, lists its top-level groups and
				// resets the position to that database with group number 0.
				selectedPath = groupComboBox.SelectedItem.ToString().Replace("\\", "").Trim();
				LoadGroupsFor(selectedPath);
				p_DirPath = "\\" + selectedPath;
				pathTextBox.Text = p_DirPath;
				p_DirName = p_DirPath;
				strSubPath = p_DirPath.Substring(1);
				// p_DirNo is reset only after LoadGroupsFor has queried with the old value.
				p_DirNo = 0;
				blnTextChange = true;
			}
			else
			{
				if (!blnLoaded)
				{
					LoadGroupsFor(selectedPath);
				}
				p_DirName = groupComboBox.SelectedItem.ToString();
				if (p_DirName.StartsWith("\\"))
				{
					// Finds the chosen subgroup's number under the current group, then descends
					// into it. For example, at "\\Db1" with "0", choosing "\\A" numbered 4 gives
					// "\\Db1\\A" and "0,4". Quotes are doubled for SQL, but LIKE still treats %
					// and _ in the name as wildcards.
					string cmdtext = "Select SubDirNo from LeoPalmData where DirNo=" + p_DirNo + " and SubDirName like '" + p_DirName.Replace("'", "''") + "'";
					p_DirNo = Convert.ToInt32(DBModule.GetExecuteScalar(cmdtext, "Data\\" + selectedPath, false));
					IterateTree();
					p_DirPath += p_DirName;
					p_PathArray = p_PathArray + "," + p_DirNo;
					pathTextBox.Text = p_DirPath;
					strSubPath = strSubPath + "," + p_DirName.Substring(1);
				}
				blnTextChange = true;
			}
			ListSearchData(searchTextBox.Text);
		}

		private void searchTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Each keystroke re-walks the whole subtree from the database, so a wait cursor is
			// shown during the rebuild.
			Mouse.OverrideCursor = Cursors.Wait;
			ListSearchData(searchTextBox.Text);
			Mouse.OverrideCursor = null;
		}

		private void resultGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (blnSelectionChange)
			{
				return;
			}
			DataGridCellInfo currentCell = resultGrid.CurrentCell;
			// Clicking where no cell is current restores the last valid cell, so the shown path
			// and the OK button keep the earlier selection.
			if (!currentCell.IsValid)
			{
				resultGrid.CurrentCell = _previousCellInfo;
			}
			selectedPathTextBox.Text = "";
			currentCell = resultGrid.CurrentCell;
			if (!(currentCell.Item is DataRowView))
			{
				return;
			}
			chosedRow = (DataRowView)currentCell.Item;
			// Column 0 of the grid row is SrNo, the key used to find the full record in dtbExcel.
			count1 = Convert.ToInt32(chosedRow.Row[0]);
			count2 = resultGrid.CurrentCell.Column.DisplayIndex;
			_previousCellInfo = resultGrid.CurrentCell;
			rowNo = Convert.ToInt32(chosedRow.Row[0]);
			DataRow[] array = dtbExcel.Select("SrNo=" + rowNo);
			if (array.Length > 0)
			{
				// The group name is shown first and is replaced by the full path when the group
				// number is not negative.
				selectedPathTextBox.Text = array[0].ItemArray[8].ToString();
				rowno = Convert.ToInt32(array[0].ItemArray[7]);
				if (rowno >= 0)
				{
					strNavPath = "";
					selectedPathTextBox.Text = PathSetting(rowno);
				}
			}
		}

		/// <summary>
		/// Swaps this control for a BirthDayFinder in the same BirthDetails grid row and shows the
		/// alternate view box.
		/// </summary>
		private void birthFinderButton_Click(object sender, RoutedEventArgs e)
		{
			BirthDetails FindParent = ArrayHelpers.FindAncestor<BirthDetails>(this);
			FindParent.AlternateViewbox.Visibility = Visibility.Visible;
			BirthDayFinder child = new BirthDayFinder();
			child.ApplyLanguage(languageCode);
			child.LoadForm();
			Grid.SetRow(child, 1);
			FindParent.contentGrid.Children.Add(child);
			FindParent.contentGrid.Children.Remove(this);
		}

		private void cancelButton_Click(object sender, RoutedEventArgs e)
		{
			BirthDetails FindParent = ArrayHelpers.FindAncestor<BirthDetails>(this);
			FindParent.contentGrid.Children.Remove(this);
		}

		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			BirthDetails FindParent = ArrayHelpers.FindAncestor<BirthDetails>(this);
			// Uses the last valid cell so that a click elsewhere does not lose the pick; with no
			// item, the control just closes without changing ActiveSet.
			resultGrid.CurrentCell = _previousCellInfo;
			DataGridCellInfo currentCell = resultGrid.CurrentCell;
			if (currentCell.Item != null)
			{
				selectionCommitted = true;
				chosedRow = (DataRowView)resultGrid.CurrentCell.Item;
				rowNo = Convert.ToInt32(chosedRow.Row[0]);
				int num = 0;
				string text = "";
				string text2 = "";
				DataRow[] array = dtbExcel.Select("SrNo=" + rowNo);
				if (array.Length > 0)
				{
					num = Convert.ToInt32(array[0].ItemArray[7]);
					// If the record's group is not already on the current path, it is the start of
					// the segment to append. The loop then prepends each parent found in
					// hshDirSubDir until it reaches a group on the path. For example, with "0,4",
					// a record in 9 "C" under 7 "B" under 4 gives "\\B\\C" and ",7,9", making the
					// path "0,4,7,9". A record in the current group adds nothing, because the
					// search's starting group has no parent entry.
					if (("," + p_PathArray + ",").IndexOf("," + num + ",") < 0)
					{
						text = "\\" + array[0].ItemArray[8].ToString();
						text2 = "," + num;
					}
					while (true)
					{
						if (!hshDirSubDir.ContainsKey(num))
						{
							break;
						}
						num = Convert.ToInt32(hshDirSubDir[num]);
						if (("," + p_PathArray + ",").IndexOf("," + num + ",") >= 0)
						{
							p_DirPath += text;
							p_PathArray += text2;
							break;
						}
						text = "\\" + hshSubDirDirSubDir[num] + text;
						text2 = "," + num + text2;
					}
					// Name is column 1 and DirNo column 7 of dtbExcel; GroupName gets the extra
					// leading backslash that InitializeTables strips when reading it back.
					GlobalFunction.ActiveSet.Name = array[0].ItemArray[1].ToString();
					GlobalFunction.ActiveSet.GroupId = Convert.ToInt32(array[0].ItemArray[7]);
					GlobalFunction.ActiveSet.GroupName = "\\" + p_DirPath;
					GlobalFunction.ActiveSet.GroupPathArray = p_PathArray;
				}
				FindParent.OnChangeName();
			}
			FindParent.contentGrid.Children.Remove(this);
		}
	}
}

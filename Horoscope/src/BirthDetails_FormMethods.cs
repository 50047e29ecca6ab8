/*
 * Event handlers and helpers for the birth-details control that keep the location pickers, group
 * navigation and date and time fields in step with ActiveSet. Choosing a country or state loads a
 * CityDB table into CityData and rebuilds the city list with FillCityTable. A city is then picked,
 * and its zone, coordinates and time correction are copied into ActiveSet and the text boxes. The
 * selection handlers check isCityLoading, IsCountryLoading or IsLoadingRecord first and return
 * early while the flag is set, so changes the code makes itself do not re-run them. Group browsing
 * walks numbered directories in the LeoPalmData table, tracking DirNo, a backslash-joined
 * groupName and a comma-joined groupPath that the Up button pops; a GlobalState.LoginAttempts of
 * zero selects the local path and any other value the cloud path.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.TextFormatting;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using WF = System.Windows.Forms;

namespace Horoscope
{
    public sealed partial class BirthDetails : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// Loads the cities for the current state and then fills the zone, latitude, longitude and
        /// time-correction fields from the chosen city's record.
        /// </summary>
        private void FillCityOnState()
            {
                try
                {
                    // Country codes are matched exactly, case included, against six values. Each
                    // branch builds its own CityDB class for ActiveSet.StateCode and copies its
                    // table into CityData by ref. If no code matches, CityData keeps whatever was
                    // loaded before.
                    if (ActiveSet.CountryCode == "Astr")
                    {
                        CityDB.CityAstr oState = new CityDB.CityAstr();
                        oState.InitializeCityArray(ActiveSet.StateCode, 15026574);
                        oState.CopyCityData(ref CityData);
                    }
                    else if (ActiveSet.CountryCode == "Can.")
                    {
                        CityDB.CityCanada oState = new CityDB.CityCanada();
                        oState.InitializeCityArray(ActiveSet.StateCode, 15026574);
                        oState.CopyCityData(ref CityData);
                    }
                    else if (ActiveSet.CountryCode == "Ind.")
                    {
                        CityDB.CityIndia oState = new CityDB.CityIndia();
                        oState.InitializeCityArray(ActiveSet.StateCode, 15026574);
                        oState.CopyCityData(ref CityData);
                    }
                    else if (ActiveSet.CountryCode == "USA")
                    {
                        CityDB.CityUSA oState = new CityDB.CityUSA();
                        oState.InitializeCityArray(ActiveSet.StateCode, 15026574);
                        oState.CopyCityData(ref CityData);
                    }
                    else if (ActiveSet.CountryCode == "Droc")
                    {
                        CityDB.CityDroc oState = new CityDB.CityDroc();
                        oState.InitializeCityArray(ActiveSet.StateCode, 15026574);
                        oState.CopyCityData(ref CityData);
                    }
                    else if (ActiveSet.CountryCode == "F.S.")
                    {
                        CityDB.CityFed oState = new CityDB.CityFed();
                        oState.InitializeCityArray(ActiveSet.StateCode, 15026574);
                        oState.CopyCityData(ref CityData);
                    }

                    // isCityLoading is held true while the list is rebuilt, so
                    // cmbCity_SelectionChanged returns at once instead of reading rows from a
                    // half-filled table.
                    isCityLoading = true;
                    FillCityTable();
                    isCityLoading = false;
                    DisplayCityDetails();
                    // A negative index would make the GlobalCityData lookup below throw, so the
                    // first city is chosen. This is done under the guard so the city handler does
                    // not run.
                    if (StateCombo.SelectedIndex < 0)
                    {
                        isCityLoading = true;
                        StateCombo.SelectedIndex = 0;
                        isCityLoading = false;
                    }
                    // The combo's selected index is used directly as the position in
                    // CityData.GlobalCityData, so the combo's items and that array must stay in
                    // the same order.
                    string cityRecord = this.CityData.GlobalCityData[StateCombo.SelectedIndex].ToString();
                    // A record is '#'-separated: field 1 is the zone or district, fields 2 and 3
                    // are latitude and longitude text, and field 4 is the time correction. For
                    // example, "a#b#c#d#e" splits into 5 fields and passes the check; a record
                    // with fewer fields leaves every location field unchanged.
                    string[] cityFields = cityRecord.Split(new char[] { '#' });
                    if (cityFields.Length >= 5)
                    {
                        ZoneBox.Text = cityFields[1];
                        ActiveSet.District = ZoneBox.Text;
                        ActiveSet.Latitude.StrToLatLongType(cityFields[2]);
                        ActiveSet.Longitude.StrToLatLongType(cityFields[3]);
                        LatitudeBox.Text = ActiveSet.Latitude.LatLongToStrShort();
                        LongitudeBox2.Text = ActiveSet.Longitude.LatLongToStrShort();
                        GlobalState.LatitudeDirection = DallaRa.GlobalFunction.DirectionLbl(ActiveSet.Latitude.Direction);
                        GlobalState.LongitudeDirection = DallaRa.GlobalFunction.DirectionLbl(ActiveSet.Longitude.Direction);
                        // The "DirectionLabels" resource is expanded into an indexable set of
                        // labels, and the direction index from DirectionLbl picks the label shown
                        // beside each coordinate.
                        LatitudeDirectionBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[GlobalState.LatitudeDirection];
                        LongitudeDirectionBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[GlobalState.LongitudeDirection];
                        ActiveSet.CityTimeCorr = cityFields[4];
                    }
                }
                catch (Exception ex)
                {
                    // Any failure is shown to the user with the method name added, and the method
                    // returns with whatever fields were already updated.
                    MessageBox.Show(ex.Message + " FillCityOnState()");
                }
            }

        /// <summary>
        /// Runs when the user picks a country. It reloads the city list for that country and then
        /// refreshes the derived location and time-correction values.
        /// </summary>
        private void cmbCountry_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
            {
                try
                {
                    if (IsCountryLoading == true)
                    {
                        return;
                    }

                    // CountryRecords.CountryCode is read by the combo's selected index, so it must
                    // hold the codes in the same order as the combo items.
                    ActiveSet.CountryCode = CountryRecords.CountryCode[CountryCombo.SelectedIndex];
                    ActiveSet.Country = CountryCombo.SelectedItem.ToString();
                    SelectedCountryCode = ActiveSet.CountryCode;

                    GetCountryData();
                    isDirty = true;
                    // isDirty is raised only while the old city source is cleared, and it is
                    // lowered again straight away.
                    CityBox.ItemsSource = null;
                    isDirty = false;
                    // The new city list must be loaded before DisplayCityDetails selects a city
                    // and GetStateDistrictOnCity and CheckTimeCorrection read it, so these calls
                    // must stay in this order.
                    FillCityOnCountryCode();
                    DisplayCityDetails();
                    GetStateDistrictOnCity();
                    CheckTimeCorrection();
                    ActiveSet.CopyLocalCityToVarshCity();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + " cmbCountry_SelectedIndexChanged()");
                }
            }

        /// <summary>
        /// Chooses a CityDB table by the first letter of the lowercased country code, loads that
        /// country's cities into CityData, and rebuilds the city list.
        /// </summary>
        private void FillCityOnCountryCode()
        {
            try
            {
                if (ActiveSet.CountryCode.ToLower().StartsWith("a") == true)
                {
                    CityDB.CityA oCt = new CityDB.CityA();
                    oCt.InitializeCityAArray(ActiveSet.CountryCode, 15026574);
                    oCt.CopyCityAData(ref CityData);
                }
                else if (ActiveSet.CountryCode.ToLower().StartsWith("b") == true)
                {
                    CityDB.CityB oCt = new CityDB.CityB();
                    oCt.InitializeCityBArray(ActiveSet.CountryCode, 15026574);
                    oCt.CopyCityBData(ref CityData);
                }
                else if (ActiveSet.CountryCode.ToLower().StartsWith("c") == true)
                {
                    CityDB.CityC oCt = new CityDB.CityC();
                    oCt.InitializeCityCArray(ActiveSet.CountryCode, 15026574);
                    oCt.CopyCityCData(ref CityData);
                }
                else if (ActiveSet.CountryCode.ToLower().StartsWith("d") == true || ActiveSet.CountryCode.ToLower().StartsWith("e") == true || ActiveSet.CountryCode.ToLower().StartsWith("f") == true || ActiveSet.CountryCode.ToLower().StartsWith("g") == true || ActiveSet.CountryCode.ToLower().StartsWith("h") == true)
                {
                    CityDB.CityD oCt = new CityDB.CityD();
                    oCt.InitializeCityDArray(ActiveSet.CountryCode, 15026574);
                    oCt.CopyCityDData(ref CityData);
                }
                else if (ActiveSet.CountryCode.ToLower().StartsWith("i") == true && ActiveSet.CountryCode.ToLower().StartsWith("ind.") != true)
                {
                    CityDB.CityI oCt = new CityDB.CityI();
                    oCt.InitializeCityIArray(ActiveSet.CountryCode, 15026574);
                    oCt.CopyCityIData(ref CityData);
                }
                else if (ActiveSet.CountryCode.ToLower().StartsWith("ind.") == true)
                {
                    CityDB.CityIndiaA oCt = new CityDB.CityIndiaA();
                    // Unlike the letter groups, this class and the USA one are initialized without
                    // the country code.
                    oCt.InitializeCityInArray(15026574);
                    oCt.CopyCityInData(ref CityData);
                }
                else if (ActiveSet.CountryCode.ToLower().StartsWith("j") == true || ActiveSet.CountryCode.ToLower().StartsWith("k") == true || ActiveSet.CountryCode.ToLower().StartsWith("l") == true)
                {
                    CityDB.CityJ oCt = new CityDB.CityJ();
                    oCt.InitializeCityJArray(ActiveSet.CountryCode, 15026574);
                    oCt.CopyCityJData(ref CityData);
                }
                else if (ActiveSet.CountryCode.ToLower().StartsWith("m") == true)
                {
                    CityDB.CityM oCt = new CityDB.CityM();
                    oCt.InitializeCityMArray(ActiveSet.CountryCode, 15026574);
                    oCt.CopyCityMData(ref CityData);
                }
                else if (ActiveSet.CountryCode.ToLower().StartsWith("n") == true)
                {
                    CityDB.CityN oCt = new CityDB.CityN();
                    oCt.InitializeCityNArray(ActiveSet.CountryCode, 15026574);
                    oCt.CopyCityNData(ref CityData);
                }
                else if (ActiveSet.CountryCode.ToLower().StartsWith("o") == true || ActiveSet.CountryCode.ToLower().StartsWith("p") == true)
                {
                    CityDB.CityO oCt = new CityDB.CityO();
                    oCt.InitializeCityOArray(ActiveSet.CountryCode, 15026574);
                    oCt.CopyCityOData(ref CityData);
                }
                else if (ActiveSet.CountryCode.ToLower().StartsWith("q") == true || ActiveSet.CountryCode.ToLower().StartsWith("r") == true)
                {
                    CityDB.CityQ oCt = new CityDB.CityQ();
                    oCt.InitializeCityQArray(ActiveSet.CountryCode, 15026574);
                    oCt.CopyCityQData(ref CityData);
                }
                else if (ActiveSet.CountryCode.ToLower().StartsWith("s") == true)
                {
                    CityDB.CityS oCt = new CityDB.CityS();
                    oCt.InitializeCitySArray(ActiveSet.CountryCode, 15026574);
                    oCt.CopyCitySData(ref CityData);
                }
                else if (ActiveSet.CountryCode.ToLower().StartsWith("t") == true)
                {
                    CityDB.CityT oCt = new CityDB.CityT();
                    oCt.InitializeCityTArray(ActiveSet.CountryCode, 15026574);
                    oCt.CopyCityTData(ref CityData);
                }
                else if (ActiveSet.CountryCode.ToLower().StartsWith("u") == true && ActiveSet.CountryCode.ToLower().StartsWith("usa") != true)
                {
                    CityDB.CityU oCt = new CityDB.CityU();
                    oCt.InitializeCityUArray(ActiveSet.CountryCode, 15026574);
                    oCt.CopyCityUData(ref CityData);
                }
                else if (ActiveSet.CountryCode.ToLower().StartsWith("usa") == true)
                {
                    CityDB.CityUSAA oCt = new CityDB.CityUSAA();
                    oCt.InitializeCityUSAArray(15026574);
                    oCt.CopyCityUSAData(ref CityData);
                }
                else if (ActiveSet.CountryCode.ToLower().StartsWith("v") == true || ActiveSet.CountryCode.ToLower().StartsWith("w") == true || ActiveSet.CountryCode.ToLower().StartsWith("x") == true || ActiveSet.CountryCode.ToLower().StartsWith("y") == true || ActiveSet.CountryCode.ToLower().StartsWith("z") == true)
                {
                    CityDB.CityV oCt = new CityDB.CityV();
                    oCt.InitializeCityVArray(ActiveSet.CountryCode, 15026574);
                    oCt.CopyCityVData(ref CityData);
                }
                // A code whose first character is not a letter a–z matches no branch. CityData is
                // then left as it was, but the list is still rebuilt from it under the city guard.
                isCityLoading = true;
                FillCityTable();
                isCityLoading = false;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " FillCityOnCountryCode()");
            }
        }

        /// <summary>
        /// Tries to keep the city already in CityTextBox; if that name cannot be selected, it falls
        /// back to the first city, then writes the result back.
        /// </summary>
        private void DisplayCityDetails()
            {
                try
                {
                    if (StateCombo.Items.Count > 0)
                    {
                        // The guard stops the selection changes below from starting
                        // cmbCity_SelectionChanged.
                        isCityLoading = true;
                        SelectCityByName(CityTextBox.Text);
                        // The check against the name actually selected shows whether
                        // SelectCityByName took effect; if not, index 0 is used.
                        if (CityTextBox.Text != GetSelectedCityName())
                        {
                            StateCombo.SelectedIndex = 0;
                        }

                        ActiveSet.City = GetSelectedCityName();
                        CityTextBox.Text = ActiveSet.City;
                        isCityLoading = false;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + " DisplayCityDetails()");
                }
            }

        /// <summary>
        /// Reads the first column of the row shown in the combo's selection box. Returns "" when
        /// that item is not a DataRowView, for example when nothing is selected.
        /// </summary>
        public string GetSelectedCityName()
            {
                return (StateCombo.SelectionBoxItem is DataRowView rowView) ? rowView.Row.ItemArray[0].ToString() : "";
            }

        /// <summary>
        /// Assigns the name string itself as the selected item; DisplayCityDetails compares names
        /// afterwards to see whether a matching item was selected.
        /// </summary>
        public void SelectCityByName(string cityName)
            {
                StateCombo.SelectedItem = cityName;
            }

        private void txtName_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
            {
            }

        /// <summary>
        /// Toggles chartType: 0 becomes 1, and any other value becomes 0.
        /// </summary>
        private void SexLabel_Click()
            {
                try
                {
                    if (chartType == 0)
                    {
                        chartType = 1;
                    }
                    else
                    {
                        chartType = 0;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + " SexLabel_Click()");
                }
            }

        /// <summary>
        /// The toggle runs first, so the button label taken from sexLabels and the value stored in
        /// ActiveSet.Sex both show the new state.
        /// </summary>
        private void btnSex_Click(object sender, System.Windows.RoutedEventArgs e)
            {
                SexLabel_Click();
                DatabaseCreateButton.Content = (sexLabels[chartType]);
                ActiveSet.Sex = chartType;
            }

        private void btnAD_Click(object sender, System.Windows.RoutedEventArgs e)
            {
            }

        /// <summary>
        /// Handles a user's city choice. It copies the city name from the matching cityTable row
        /// and then recomputes the district and time correction.
        /// </summary>
        private void cmbCity_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
            {
                try
                {
                    if (isCityLoading == true)
                    {
                        return;
                    }
                    // The guard is raised while CityTextBox is written and lowered before the
                    // follow-up calls, which may change the city controls themselves.
                    isCityLoading = true;
                    // A SelectedIndex of -1 makes this row lookup throw, which ends in the message
                    // box below.
                    ActiveSet.City = cityTable.Rows[StateCombo.SelectedIndex]["Name"].ToString();
                    CityTextBox.Text = ActiveSet.City;
                    SelectedCountryCode = ActiveSet.CountryCode;
                    isCityLoading = false;
                    GetStateDistrictOnCity();
                    CheckTimeCorrection();
                    ActiveSet.CopyLocalCityToVarshCity();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + " cmbCity_SelectedIndexChanged()");
                }
            }

        /// <summary>
        /// Returns at once while a record is being loaded. Otherwise it picks the local or cloud
        /// path, keeping the wait cursor up only during the cloud call.
        /// </summary>
        private void cmbName_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
            {
                if (IsLoadingRecord == true)
                {
                    return;
                }

                if (GlobalState.LoginAttempts == 0)
                {
                    OnSelectName_Local();
                    return;
                }

                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                OnSelectName_Cloud();
                System.Windows.Input.Mouse.OverrideCursor = null;
            }

        /// <summary>
        /// On the first load, the selection names a data file to open. Afterwards, an item starting
        /// with a backslash opens a subgroup, and any other item is a stored name whose details are
        /// shown.
        /// </summary>
        private void OnSelectName_Local()
            {
                if (isFirstLoad == true)
                {
                    // Backslashes and outer spaces are removed to get the file name; for example,
                    // "\Family " becomes "Family". Unlike OnClickGroup_ForLocal, this path leaves
                    // DirNo and groupPath unchanged.
                    DataFileName = nameComboBox.SelectedItem.ToString().Replace("\\", "").Trim();
                    FileRead(DataFileName);
                    PathTextBox.Text = rootGroupName;
                    PathTextBox.CaretIndex = PathTextBox.Text.Length;
                    PathTextBox.ScrollToEnd();
                    PathTextBox.Focus();
                    PathTextBox.SelectionStart = PathTextBox.Text.Length;
                    groupName = rootGroupName;
                    return;
                }

                string selectedName = nameComboBox.SelectedItem.ToString();

                if (selectedName.StartsWith("\\") == true)
                {
                    // Looks up the child directory number under the current DirNo. Single quotes
                    // in the name are doubled so they stay inside the SQL string literal.
                    string query = "Select SubDirNo from LeoPalmData" + " where DirNo=" + DirNo +
                               " and SubDirName like '" + selectedName.Replace("'", "''") + "'";
                    DirNo = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(query, @"Data\" + DataFileName, false));
                    selectedGroupId = DirNo;
                    ActiveSet.GroupId = selectedGroupId;
                    FileReadOnDirNo();
                    subDirDetail = "";
                    // The selected name already starts with a backslash, so appending it extends
                    // the displayed path; for example, "\Root" plus "\Sub" gives "\Root\Sub".
                    groupName += selectedName;
                    PathTextBox.Text = groupName;
                    PathTextBox.CaretIndex = PathTextBox.Text.Length;
                    PathTextBox.ScrollToEnd();
                    PathTextBox.Focus();
                    PathTextBox.SelectionStart = PathTextBox.Text.Length;
                    // groupPath records every DirNo from the root as a comma list; for example,
                    // "0" becomes "0,12". OnClickUp_ForLocal removes the last entry to go back up.
                    groupPath = groupPath + "," + DirNo;
                    ActiveSet.GroupPathArray = groupPath;
                    ActiveSet.GroupName = groupName;
                }
                else
                {
                    nameTextBox.Text = selectedName;
                    nameTextBox.CaretIndex = nameTextBox.Text.Length;
                    nameTextBox.ScrollToEnd();
                    nameTextBox.Focus();
                    nameTextBox.SelectionStart = nameTextBox.Text.Length;
                    DisplayInfoDetails();
                }

                // Reached only after the subgroup or name branch, because the first-load branch
                // returns early.
                ActiveSet.CopyLocalCityToVarshCity();
            }

        /// <summary>
        /// Same guard and local-or-cloud split as cmbName_SelectionChanged, but for the group
        /// combo.
        /// </summary>
        private void cmbCategory_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
            {
                if (IsLoadingRecord == true)
                {
                    return;
                }

                if (GlobalState.LoginAttempts == 0)
                {
                    OnClickGroup_ForLocal();
                    return;
                }

                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                OnClickGroup_ForCloud();
                System.Windows.Input.Mouse.OverrideCursor = null;
            }

        /// <summary>
        /// On the first load, opens the chosen data file at the root group. Afterwards, only items
        /// starting with a backslash are acted on, and other items are ignored.
        /// </summary>
        private void OnClickGroup_ForLocal()
            {
                if (isFirstLoad == true)
                {
                    DataFileName = DirectoryCombo.SelectedItem.ToString().Replace("\\", "").Trim();
                    FileRead(DataFileName);
                    PathTextBox.Text = rootGroupName;
                    PathTextBox.CaretIndex = PathTextBox.Text.Length;
                    PathTextBox.ScrollToEnd();
                    PathTextBox.Focus();
                    PathTextBox.SelectionStart = PathTextBox.Text.Length;
                    groupName = rootGroupName;
                    // The root group is DirNo 0, so the path list starts as "0", and later levels
                    // are appended to it.
                    DirNo = 0;
                    selectedGroupId = DirNo;
                    ActiveSet.GroupId = selectedGroupId;
                    FileReadOnDirNo();
                    subDirDetail = "";
                    groupPath = DirNo.ToString();
                    ActiveSet.GroupPathArray = groupPath;
                    ActiveSet.GroupName = groupName;
                    return;
                }

                string selectedName = DirectoryCombo.SelectedItem.ToString();
                if (selectedName.StartsWith("\\") == true)
                {
                    // Finds the child group in the same way as OnSelectName_Local and then extends
                    // groupName and groupPath by one level.
                    string query = "Select SubDirNo from LeoPalmData" + " where DirNo=" + DirNo +
                                " and SubDirName like '" + selectedName.Replace("'", "''") + "'";
                    DirNo = Convert.ToInt32(DallaRa.DBModule.GetExecuteScalar(query, @"Data\" + DataFileName, false));
                    selectedGroupId = DirNo;
                    ActiveSet.GroupId = selectedGroupId;
                    FileReadOnDirNo();
                    subDirDetail = "";
                    groupName += selectedName;
                    PathTextBox.Text = groupName;
                    PathTextBox.CaretIndex = PathTextBox.Text.Length;
                    PathTextBox.ScrollToEnd();
                    PathTextBox.Focus();
                    PathTextBox.SelectionStart = PathTextBox.Text.Length;
                    groupPath = groupPath + "," + DirNo;
                    ActiveSet.GroupPathArray = groupPath;
                    ActiveSet.GroupName = groupName;
                }
            }

        /// <summary>
        /// Any exception from either the local or the cloud path is dropped silently, and the view
        /// stays as it was.
        /// </summary>
        private void btnup_Click(object sender, System.Windows.RoutedEventArgs e)
            {
                try
                {
                    if (GlobalState.LoginAttempts == 0)
                    {
                        OnClickUp_ForLocal();
                        return;
                    }

                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                    OnClickUp_ForCloud();
                    System.Windows.Input.Mouse.OverrideCursor = null;
                }
                catch (Exception)
                {
                    return;
                }
            }

        /// <summary>
        /// Moves one group level up. At the root (DirNo not above 0), the list of root data files
        /// is shown instead.
        /// </summary>
        private void OnClickUp_ForLocal()
            {
            int Count = nameComboBox.Items.Count;
                if (DirNo > 0)
                {
                    if (DataFileName == "")
                    {
                        // When no file is open, the file name is rebuilt from the path shown. For
                        // example, "\Root\Family\Sub" loses its first character and splits into
                        // Root, Family and Sub, so "Family" is taken.
                        DataFileName = PathTextBox.Text.Substring(1).Split(new char[] { '\\' })[1];
                        FileRead(DataFileName);
                        DirNo = ActiveSet.GroupId;
                        FileReadOnDirNo();
                    }

                    // Cuts the last level from both paths. For example, groupPath "0,12,30"
                    // becomes "0,12", DirNo becomes 12, and "\Root\A\B" becomes "\Root\A". A
                    // groupPath with no comma makes Substring throw, which btnup_Click drops.
                    groupName = groupName.Substring(0, groupName.LastIndexOf(@"\"));
                    groupPath = groupPath.Substring(0, groupPath.LastIndexOf(","));
                    string[] pathParts = groupPath.Split(new char[] { ',' });
                    DirNo = Convert.ToInt32(pathParts[pathParts.Length - 1]);
                    selectedGroupId = DirNo;
                    ActiveSet.GroupId = selectedGroupId;
                    FileReadOnDirNo();
                    PathTextBox.Text = groupName;
                    PathTextBox.CaretIndex = PathTextBox.Text.Length;
                    PathTextBox.ScrollToEnd();
                    PathTextBox.Focus();
                    PathTextBox.SelectionStart = PathTextBox.Text.Length;
                    ActiveSet.GroupPathArray = groupPath;
                    ActiveSet.GroupName = PathTextBox.Text;
                }
                else
                {
                    FillRootFiles();
                }
            }

        private void GridBirthlist_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
            {
            }

        /// <summary>
        /// Fills the date and time boxes from the system clock, then parses them into ActiveSet.DOB
        /// and ActiveSet.TOB.
        /// </summary>
        private void btnNow_Click(object sender, System.Windows.RoutedEventArgs e)
            {
                // IsLoadingDetails stays true while the boxes are written, and DOB and TOB are
                // parsed only once all of them hold the new values.
                IsLoadingDetails = true;
                dayTextBox.Text = DateTime.Now.Date.Day.ToString("00");
                monthTextBox.Text = DateTime.Now.Date.Month.ToString("00");
                YearBox.Text = DateTime.Now.Year.ToString("0000");
                hourTextBox.Text = DateTime.Now.Hour.ToString("00");
                // The hour box holds the 24-hour value. The meridiem index is 0 for hours 0–11 and
                // 1 for hours 12–23, and the label is read at index plus one; for example, 15:05
                // shows meridiemLabels[2].
                meridiemIndex = DateTime.Now.Hour <= 11 ? 0 : 1;
                BirthMeridiemButton.Content = meridiemLabels[meridiemIndex + 1];
                minuteTextBox.Text = DateTime.Now.Minute.ToString("00");
                secondTextBox.Text = DateTime.Now.Second.ToString("00");
                IsLoadingDetails = false;
                // The parsers receive "dd/MM/yyyy" and "HH:mm:ss" strings built from the
                // zero-padded boxes.
                ActiveSet.DOB.StrToDtType(dayTextBox.Text + "/" + monthTextBox.Text + "/" + YearBox.Text);
                ActiveSet.TOB.StrToTmType(hourTextBox.Text + ":" + minuteTextBox.Text + ":" + secondTextBox.Text);
                // The BC flag is cleared because the date now comes from the clock.
                ActiveSet.BCFlag = false;
                CheckTimeCorrection();
            }

        /// <summary>
        /// Shows only the alternate view, then reloads the entry numbered entryNo into a new
        /// ActiveSet and sets the controls from it.
        /// </summary>
        private void btnEdit_Click(object sender, System.Windows.RoutedEventArgs e)
            {
                DatePanel.Visibility = System.Windows.Visibility.Collapsed;
                DetailPanel.Visibility = System.Windows.Visibility.Collapsed;
                CalendarPanel.Visibility = System.Windows.Visibility.Collapsed;
                AlternateViewbox.Visibility = System.Windows.Visibility.Visible;
                ChartPanel.Visibility = System.Windows.Visibility.Collapsed;
                GlobalState.SetDetails[(int)entryNo].ToString();
                ActiveSet = null;
                // ActiveSet must be replaced and filled from GlobalState.CurrentSet before
                // SetControlsFromActiveSetVars runs. Otherwise the controls would show values left
                // over from the previous set.
                ActiveSet = new DallaRa.SetClass();
                GlobalState.SelectSet(entryNo);
                ActiveSet.CopyInputVars(ref GlobalState.CurrentSet);
                SetControlsFromActiveSetVars();
                CheckTimeCorrection();
            }

    }
}

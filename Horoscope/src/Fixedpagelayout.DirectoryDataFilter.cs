/*
 * Loads a chart database into shared tables on GlobalState.SqlCache, lets the user move through
 * its sub-folders, and turns combo-box choices into row filters for the chart window. LoadFile
 * records the key and calls LoadDirNoData, which builds ResultTableOne, gives four empty side
 * tables the same columns, and lists the sub-folders in PageSelectComboBox. UpdateSelection reads
 * the birth combos into the position-filter settings, then calls BuildFilteredRows to split and
 * filter the rows, and ApplySelections to put the saved filter strings back onto the controls. The
 * SuppressEvents flag is raised around each change the code makes to a control itself, so that
 * UpdateSelection and OnSelectionChanged return at once instead of running again.
 */
using System;
using System.Reflection;
using System.Windows;
using Microsoft.Win32;
using System.Data;
using System.Data.SQLite;
using System.Windows.Controls;
using PdfSharp;
using System.Diagnostics;
using DallaRa;
using System.Collections;
using System.Windows.Input;


namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Fixedpagelayout.xaml
    /// </summary>
    public sealed partial class Fixedpagelayout : Window
    {
        /// <summary>
        /// Empties the twelve odd-numbered planet and house combos and writes "0" into the thirteen
        /// count labels beside them. It leaves the cached tables and the filter strings in
        /// GlobalState untouched.
        /// </summary>
        private void ResetDisplay()
        {
            // isUpdating is true only while the item sources are being cleared, and it goes back
            // to false before the labels are written.
            isUpdating = true;
            researchControl.PlanetOneComboBox.ItemsSource = null;
            researchControl.PlanetThreeComboBox.ItemsSource = null;
            researchControl.PlanetFiveComboBox.ItemsSource = null;
            researchControl.PlanetSevenComboBox.ItemsSource = null;
            researchControl.PlanetNineComboBox.ItemsSource = null;
            researchControl.PlanetElevenComboBox.ItemsSource = null;
            researchControl.HouseOneComboBox.ItemsSource = null;
            researchControl.HouseThreeComboBox.ItemsSource = null;
            researchControl.HouseFiveComboBox.ItemsSource = null;
            researchControl.HouseSevenComboBox.ItemsSource = null;
            researchControl.HouseNineComboBox.ItemsSource = null;
            researchControl.HouseElevenComboBox.ItemsSource = null;
            isUpdating = false;
            Label subGroupLabel = researchControl.ExtraOneLabel;
            Label firstLabel = researchControl.PlanetTwoLabel;
            Label secondLabel = researchControl.PlanetFourLabel;
            Label thirdLabel = researchControl.PlanetSixLabel;
            Label planetEightLabel = researchControl.PlanetEightLabel;
            Label planetTenLabel = researchControl.PlanetTenLabel;
            Label planetTwelveLabel = researchControl.PlanetTwelveLabel;
            Label houseTwoLabel = researchControl.HouseTwoLabel;
            Label houseFourLabel = researchControl.HouseFourLabel;
            Label houseSixLabel = researchControl.HouseSixLabel;
            Label houseEightLabel = researchControl.HouseEightLabel;
            Label houseTenLabel = researchControl.HouseTenLabel;
            Label houseTwelveLabel = researchControl.HouseTwelveLabel;
            string zeroText = "0";
            object houseTenContent = "0";
            object otherContent = "0";
            houseTwelveLabel.Content = zeroText;
            houseTenLabel.Content = houseTenContent;
            // A chained assignment passes the same value along the whole chain, so every label on
            // this line shows "0". Together with the two lines above, all thirteen labels end with
            // the same text.
            subGroupLabel.Content = firstLabel.Content = secondLabel.Content = thirdLabel.Content = planetEightLabel.Content = planetTenLabel.Content = planetTwelveLabel.Content = houseTwoLabel.Content = houseFourLabel.Content = houseSixLabel.Content = houseEightLabel.Content = otherContent;
        }

        /// <summary>
        /// Makes fileName the current chart key, opens its top folder (index 0) and leaves browse
        /// mode. LoadDirNoData catches its own errors, so a failure while building the tables shows
        /// that method's message and not the " FileRead()" one.
        /// </summary>
        private void LoadFile(string fileName)
        {
            try
            {
                // LoadDirNoData reads chartKey and FileIndex, so both have to be set before the
                // call below.
                chartKey = fileName;
                FileIndex = 0;
                // The previous DataBaseName value is kept in LastDataBaseName before it is overwritten with the
                // new key.
                GlobalState.SqlCache.LastDataBaseName = GlobalState.SqlCache.DataBaseName;
                GlobalState.SqlCache.DataBaseName = chartKey;
                LoadDirNoData();
                // The verbatim string holds two backslashes, so a key "K" gives acwa the value
                // \\K.
                acwa = @"\\" + chartKey;
                browseMode = false;
            }
            catch (Exception exc)
            { MessageBox.Show(exc.Message + " FileRead()"); }
        }

        /// <summary>
        /// Rebuilds ResultTableOne for the folder numbered FileIndex in the chart chartKey, using
        /// the current DegreeMode. It gives ResearchRecords, TestRecords, MatchRecords and
        /// TestMatchRecords the same columns but no rows, and fills PageSelectComboBox with the
        /// sorted sub-folder names. Every table that BuildFilteredRows reads is replaced here.
        /// </summary>
        private void LoadDirNoData()
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // The builder is created only once and then reused on each later call.
                // ApplySelections and BuildFilteredRows also use it, so this method has to run
                // before either of them.
                if (calculator == null)
                    calculator = new ChartDataBuilder();

                GlobalState.SqlCache.ResultTableOne = new DataTable();
                // The four tables below copy their column names and types from this table. Because
                // the columns match by name, BuildFilteredRows can copy values cell by cell
                // between them.
                GlobalState.SqlCache.ResultTableOne = calculator.BuildChartTable(FileIndex, chartKey, GlobalState.SqlCache.DegreeMode);
                GlobalState.SqlCache.ResearchRecords = new DataTable();
                GlobalState.SqlCache.TestRecords = new DataTable();
                GlobalState.SqlCache.MatchRecords = new DataTable();

                GlobalState.SqlCache.TestMatchRecords = new DataTable();
                for (int i = 0; i < GlobalState.SqlCache.ResultTableOne.Columns.Count; i++)
                {
                    GlobalState.SqlCache.ResearchRecords.Columns.Add(new DataColumn(GlobalState.SqlCache.ResultTableOne.Columns[i].ColumnName, GlobalState.SqlCache.ResultTableOne.Columns[i].DataType));
                    GlobalState.SqlCache.TestRecords.Columns.Add(new DataColumn(GlobalState.SqlCache.ResultTableOne.Columns[i].ColumnName, GlobalState.SqlCache.ResultTableOne.Columns[i].DataType));
                    GlobalState.SqlCache.MatchRecords.Columns.Add(new DataColumn(GlobalState.SqlCache.ResultTableOne.Columns[i].ColumnName, GlobalState.SqlCache.ResultTableOne.Columns[i].DataType));
                    GlobalState.SqlCache.TestMatchRecords.Columns.Add(new DataColumn(GlobalState.SqlCache.ResultTableOne.Columns[i].ColumnName, GlobalState.SqlCache.ResultTableOne.Columns[i].DataType));
                }

                string sqlCmd = "";
                Mouse.OverrideCursor = null;
                ArrayList subDirList = new ArrayList();
                // FileIndex is an int, so the text built here holds only digits. For example,
                // FileIndex 4 gives "... where DirNo=4 order by SubDirName".
                sqlCmd = "Select SubDirName from LeoPalmData where DirNo=" + FileIndex + " order by SubDirName";
                // The database path is relative, "Data\" followed by the key. A regular string
                // turns "\\" into one backslash.
                DataTable NDT = DallaRa.DBModule.GetDataTable(sqlCmd, "Data\\" + chartKey, false);

                // Only names that start with a backslash are kept, and the others are dropped
                // without any message. The ArrayList is sorted again with the default comparer, so
                // the SQL order is not the one that finally shows.
                for (int i = 0; i < NDT.Rows.Count; i++)
                    if (NDT.Rows[i]["SubDirName"].ToString().StartsWith("\\"))
                        subDirList.Add(NDT.Rows[i]["SubDirName"]);
                subDirList.Sort();

                // The list is cleared and then set again while SuppressEvents is true. Any handler
                // that checks the flag therefore ignores the selection changes that the new source
                // causes.
                SuppressEvents = true;
                researchControl.PageSelectComboBox.ItemsSource = null;
                researchControl.PageSelectComboBox.ItemsSource = subDirList;
                SuppressEvents = false;
            }
            catch (Exception exc)
            { MessageBox.Show(exc.Message + " FileReadOnDirNo()"); }
        }

        /// <summary>
        /// Moves one folder level up when a sub-folder is open, or shows the directory list when at
        /// the top. Either way it then publishes the path to GlobalState, rebuilds the column lists
        /// and puts the saved filter selections back. Any exception, including those from
        /// ApplySelections, ends in the message box below.
        /// </summary>
        public void NavigateDirectory()
        {
            try
            {
                // FileIndex above 0 means a sub-folder is open, so going up one level is possible. At 0
                // the directory list is shown instead.
                if (FileIndex > 0)
                {
                    // With no key set, the key is taken from the path box. "\X\Key\Y" drops its
                    // first character to become "X\Key\Y", and item 1 of the split, "Key", becomes
                    // the key. A path with fewer than two parts throws and ends in the catch.
                    if (chartKey == "")
                    {
                        chartKey = researchControl.PageNumberTextBox.Text.Substring(1).Split('\\')[1];
                        LoadFile(chartKey);
                        FileIndex = 0;
                        LoadDirNoData();
                    }

                    // The path text and the comma list of folder numbers are trimmed together and
                    // must stay in step. Example: "\A\B" with "0,4,9" becomes "\A" with "0,4", and
                    // FileIndex becomes 4.
                    currentPath = currentPath.Substring(0, currentPath.LastIndexOf(@"\"));
                    // If either string has no separator, LastIndexOf returns -1 and Substring
                    // throws. The catch below then shows the error, and the path is left as it
                    // was.
                    currentPathArray = currentPathArray.Substring(0, currentPathArray.LastIndexOf(","));
                    string[] numarray = currentPathArray.Split(',');
                    // The last number left in the list becomes the folder to load. Convert.ToInt32
                    // throws on an empty or non-numeric item.
                    FileIndex = Convert.ToInt32(numarray[numarray.Length - 1]);
                    LoadDirNoData();
                    // The caret, scroll position and selection start are all moved to the end so
                    // that the deepest part of a long path stays visible and editing continues
                    // from there.
                    researchControl.PageNumberTextBox.Text = currentPath;
                    researchControl.PageNumberTextBox.CaretIndex = researchControl.PageNumberTextBox.Text.Length;
                    researchControl.PageNumberTextBox.ScrollToEnd();
                    researchControl.PageNumberTextBox.Focus();
                    researchControl.PageNumberTextBox.SelectionStart = researchControl.PageNumberTextBox.Text.Length;
                }
                else
                { LoadDirectoryList(); }

                // Both values are published even on the LoadDirectoryList branch, where this
                // method does not change them.
                GlobalState.SqlCache.PathArray = currentPathArray;
                GlobalState.SqlCache.PathName = currentPath;

                // These two run after the tables have been rebuilt, so they work on the new
                // folder's rows.
                RebuildColumnLists();
                ApplySelections();
            }
            catch (Exception exc)
            {
                // A new StackFrame with no arguments describes the frame where it was created. The
                // method name it gives is added to the message in place of a fixed label.
                MessageBox.Show(exc.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Restores control state from the cached filter strings. It sets the birth option check
        /// box, the birth combos and the sub-group combo from LagnaRashiFilter, state and day from
        /// GroupName and EventName, and the twelve odd-numbered combos from SubGroupName. It has no
        /// catch, so a malformed entry throws back to the caller.
        /// </summary>
        public void ApplySelections()
        {
            // LagnaRashiFilter holds entries of the form "Key:value" joined by '#'. An entry whose key
            // is Auto or Lagna but has no ':' throws when parts[1] is read.
            string[] entries = GlobalState.SqlCache.LagnaRashiFilter.Split('#');
            // Entries are handled in order, and a later entry with the same key overwrites what an
            // earlier one set. An empty filter string splits into one empty entry that matches no
            // key. Keys that are not recognised are skipped.
            query = "";
            // IsConnected is true only while the entries are being applied, and it goes back to
            // false once the loop ends.
            GlobalState.IsConnected = true;
            foreach (string entry in entries)
            {
                string[] parts = entry.Split(':');
                if (parts[0] == "Auto")
                    researchControl.BirthOptionCheckBox.IsChecked = (parts[1] == "1" ? true : false);

                if (parts[0] == "Lagna")
                {
                    GlobalState.SqlCache.PositionFilterOn = true;
                    // If the Lagna value has only one number, the else branch reads item 1, which
                    // does not exist, and throws.
                    researchControl.BirthYearComboBox.SelectedIndex = Convert.ToInt32(parts[1].Split(',')[0]);
                    // A Lagna value with three or more numbers sets year, month and BirthDayComboBox in that
                    // order. With two numbers, month is forced to 0 and the second number goes to
                    // BirthDayComboBox.
                    if (parts[1].Split(',').Length > 2)
                    {
                        researchControl.BirthMonthComboBox.SelectedIndex = Convert.ToInt32(parts[1].Split(',')[1]);
                        researchControl.BirthDayComboBox.SelectedIndex = Convert.ToInt32(parts[1].Split(',')[2]);
                    }
                    else
                    {
                        researchControl.BirthMonthComboBox.SelectedIndex = 0;
                        researchControl.BirthDayComboBox.SelectedIndex = Convert.ToInt32(parts[1].Split(',')[1]);
                    }
                }
                // Male, Female and Both map to sub-group indices 0, 1 and 2. The label shows
                // whatever ProcessSubGroups returns for that index.
                if (parts[0] == "Male")
                {
                    researchControl.SubGroupComboBox.SelectedIndex = 0;
                    researchControl.SubGroupLabel.Content = ProcessSubGroups(0);
                }
                if (parts[0] == "Female")
                {
                    researchControl.SubGroupComboBox.SelectedIndex = 1;
                    researchControl.SubGroupLabel.Content = ProcessSubGroups(1);
                }
                if (parts[0] == "Both")
                {
                    researchControl.SubGroupComboBox.SelectedIndex = 2;
                    researchControl.SubGroupLabel.Content = ProcessSubGroups(2);
                }
            }
            GlobalState.IsConnected = false;
            // This replaces whatever BirthOptionLabel held before, including the row count that
            // UpdateSelection wrote just before calling this method.
            researchControl.BirthOptionLabel.Content = researchControl.SubGroupLabel.Content;
            researchControl.StateComboBox.SelectedItem = GlobalState.SqlCache.GroupName;
            researchControl.DayComboBox.SelectedItem = GlobalState.SqlCache.EventName;
            // SubGroupName is a comma list whose Nth item selects the Nth combo in this fixed order.
            // A list longer than 12 matches no case and sets nothing.
            if (GlobalState.SqlCache.SubGroupName.Length > 0)
            {
                // Split always returns at least one item, so a non-empty SubGroupName always
                // reaches the switch. For example, "A,B,C" is case 3 and sets PlanetOne to A,
                // PlanetThree to B and PlanetFive to C.
                string[] CitiesList = GlobalState.SqlCache.SubGroupName.Split(',');
                if (CitiesList.Length > 0)
                {
                    switch (CitiesList.Length)
                    {
                        // Each case n sets the first n combos in the fixed order and leaves the
                        // combos after them with their earlier selection, because none of them are
                        // cleared.
                        case 1:
                            {
                                researchControl.PlanetOneComboBox.SelectedItem = CitiesList[0];
                                break;
                            }
                        case 2:
                            {
                                researchControl.PlanetOneComboBox.SelectedItem = CitiesList[0];
                                researchControl.PlanetThreeComboBox.SelectedItem = CitiesList[1];
                                break;
                            }
                        case 3:
                            {
                                researchControl.PlanetOneComboBox.SelectedItem = CitiesList[0];
                                researchControl.PlanetThreeComboBox.SelectedItem = CitiesList[1];
                                researchControl.PlanetFiveComboBox.SelectedItem = CitiesList[2];
                                break;
                            }
                        case 4:
                            {
                                researchControl.PlanetOneComboBox.SelectedItem = CitiesList[0];
                                researchControl.PlanetThreeComboBox.SelectedItem = CitiesList[1];
                                researchControl.PlanetFiveComboBox.SelectedItem = CitiesList[2];
                                researchControl.PlanetSevenComboBox.SelectedItem = CitiesList[3];
                                break;
                            }
                        case 5:
                            {
                                researchControl.PlanetOneComboBox.SelectedItem = CitiesList[0];
                                researchControl.PlanetThreeComboBox.SelectedItem = CitiesList[1];
                                researchControl.PlanetFiveComboBox.SelectedItem = CitiesList[2];
                                researchControl.PlanetSevenComboBox.SelectedItem = CitiesList[3];
                                researchControl.PlanetNineComboBox.SelectedItem = CitiesList[4];
                                break;
                            }
                        case 6:
                            {
                                researchControl.PlanetOneComboBox.SelectedItem = CitiesList[0];
                                researchControl.PlanetThreeComboBox.SelectedItem = CitiesList[1];
                                researchControl.PlanetFiveComboBox.SelectedItem = CitiesList[2];
                                researchControl.PlanetSevenComboBox.SelectedItem = CitiesList[3];
                                researchControl.PlanetNineComboBox.SelectedItem = CitiesList[4];
                                researchControl.PlanetElevenComboBox.SelectedItem = CitiesList[5];
                                break;
                            }
                        case 7:
                            {
                                researchControl.PlanetOneComboBox.SelectedItem = CitiesList[0];
                                researchControl.PlanetThreeComboBox.SelectedItem = CitiesList[1];
                                researchControl.PlanetFiveComboBox.SelectedItem = CitiesList[2];
                                researchControl.PlanetSevenComboBox.SelectedItem = CitiesList[3];
                                researchControl.PlanetNineComboBox.SelectedItem = CitiesList[4];
                                researchControl.PlanetElevenComboBox.SelectedItem = CitiesList[5];
                                researchControl.HouseOneComboBox.SelectedItem = CitiesList[6];
                                break;
                            }
                        case 8:
                            {
                                researchControl.PlanetOneComboBox.SelectedItem = CitiesList[0];
                                researchControl.PlanetThreeComboBox.SelectedItem = CitiesList[1];
                                researchControl.PlanetFiveComboBox.SelectedItem = CitiesList[2];
                                researchControl.PlanetSevenComboBox.SelectedItem = CitiesList[3];
                                researchControl.PlanetNineComboBox.SelectedItem = CitiesList[4];
                                researchControl.PlanetElevenComboBox.SelectedItem = CitiesList[5];
                                researchControl.HouseOneComboBox.SelectedItem = CitiesList[6];
                                researchControl.HouseThreeComboBox.SelectedItem = CitiesList[7];
                                break;
                            }
                        case 9:
                            {
                                researchControl.PlanetOneComboBox.SelectedItem = CitiesList[0];
                                researchControl.PlanetThreeComboBox.SelectedItem = CitiesList[1];
                                researchControl.PlanetFiveComboBox.SelectedItem = CitiesList[2];
                                researchControl.PlanetSevenComboBox.SelectedItem = CitiesList[3];
                                researchControl.PlanetNineComboBox.SelectedItem = CitiesList[4];
                                researchControl.PlanetElevenComboBox.SelectedItem = CitiesList[5];
                                researchControl.HouseOneComboBox.SelectedItem = CitiesList[6];
                                researchControl.HouseThreeComboBox.SelectedItem = CitiesList[7];
                                researchControl.HouseFiveComboBox.SelectedItem = CitiesList[8];
                                break;
                            }
                        case 10:
                            {
                                researchControl.PlanetOneComboBox.SelectedItem = CitiesList[0];
                                researchControl.PlanetThreeComboBox.SelectedItem = CitiesList[1];
                                researchControl.PlanetFiveComboBox.SelectedItem = CitiesList[2];
                                researchControl.PlanetSevenComboBox.SelectedItem = CitiesList[3];
                                researchControl.PlanetNineComboBox.SelectedItem = CitiesList[4];
                                researchControl.PlanetElevenComboBox.SelectedItem = CitiesList[5];
                                researchControl.HouseOneComboBox.SelectedItem = CitiesList[6];
                                researchControl.HouseThreeComboBox.SelectedItem = CitiesList[7];
                                researchControl.HouseFiveComboBox.SelectedItem = CitiesList[8];
                                researchControl.HouseSevenComboBox.SelectedItem = CitiesList[9];
                                break;
                            }
                        case 11:
                            {
                                researchControl.PlanetOneComboBox.SelectedItem = CitiesList[0];
                                researchControl.PlanetThreeComboBox.SelectedItem = CitiesList[1];
                                researchControl.PlanetFiveComboBox.SelectedItem = CitiesList[2];
                                researchControl.PlanetSevenComboBox.SelectedItem = CitiesList[3];
                                researchControl.PlanetNineComboBox.SelectedItem = CitiesList[4];
                                researchControl.PlanetElevenComboBox.SelectedItem = CitiesList[5];
                                researchControl.HouseOneComboBox.SelectedItem = CitiesList[6];
                                researchControl.HouseThreeComboBox.SelectedItem = CitiesList[7];
                                researchControl.HouseFiveComboBox.SelectedItem = CitiesList[8];
                                researchControl.HouseSevenComboBox.SelectedItem = CitiesList[9];
                                researchControl.HouseNineComboBox.SelectedItem = CitiesList[10];
                                break;
                            }
                        case 12:
                            {
                                researchControl.PlanetOneComboBox.SelectedItem = CitiesList[0];
                                researchControl.PlanetThreeComboBox.SelectedItem = CitiesList[1];
                                researchControl.PlanetFiveComboBox.SelectedItem = CitiesList[2];
                                researchControl.PlanetSevenComboBox.SelectedItem = CitiesList[3];
                                researchControl.PlanetNineComboBox.SelectedItem = CitiesList[4];
                                researchControl.PlanetElevenComboBox.SelectedItem = CitiesList[5];
                                researchControl.HouseOneComboBox.SelectedItem = CitiesList[6];
                                researchControl.HouseThreeComboBox.SelectedItem = CitiesList[7];
                                researchControl.HouseFiveComboBox.SelectedItem = CitiesList[8];
                                researchControl.HouseSevenComboBox.SelectedItem = CitiesList[9];
                                researchControl.HouseNineComboBox.SelectedItem = CitiesList[10];
                                researchControl.HouseElevenComboBox.SelectedItem = CitiesList[11];
                                break;
                            }
                    }
                }
            }
            else if (GlobalState.SqlCache.CategoryMode == 3)
            {
                // This runs only when SubGroupName is empty and CategoryMode is 3. ResearchRecords
                // is passed by ref, so the call can replace the table itself and not only its
                // rows.
                researchControl.ExtraOneLabel.Content = calculator.AssignSubGroupToAll(ref GlobalState.SqlCache.ResearchRecords);
            }
        }

        /// <summary>
        /// Turns the birth combos into the shared position-filter settings (planet, mode, value, on
        /// flag and ColorIndexFour), rebuilds the filtered rows, shows their count, and then calls
        /// ApplySelections.
        /// </summary>
        public void UpdateSelection()
        {
            // Each change that this method makes to BirthDayComboBox is wrapped in SuppressEvents,
            // so a nested call stops here and does not recurse.
            if (SuppressEvents)
                return;
            #region Bhavas&Others
            // Item 0 is "None" and items 1 to 12 are the sign abbreviations, so a Rasi value
            // between 1 and 12 indexes its abbreviation directly.
            string[] numarray = new string[] { "None", "Ari", "Tau", "Gem", "Can", "Leo", "Vir", "Lib", "Sco", "Sag", "Cap", "Aqu", "Pis" };
            #endregion
            int num;
            // With no selection, SelectedIndex is -1. In the default unchecked context the cast
            // turns it into 255, and that value is then used as an array index below.
            GlobalState.SqlCache.PositionFilterPlanet = (byte)researchControl.BirthYearComboBox.SelectedIndex;
            int value;
            // In auto mode the sign, nakshatra or division index is worked out from the current
            // chart set for the chosen planet and pushed into BirthDayComboBox. In manual mode the user's BirthDayComboBox
            // choice is taken as it stands.
            if (researchControl.BirthOptionCheckBox.IsChecked.Value)
            {
                GlobalState.SqlCache.PositionFilterOn = true;
                GlobalState.SqlCache.PositionFilterMode = (byte)researchControl.BirthMonthComboBox.SelectedIndex;
                #region Basics
                // Modes above 4 match no branch. PositionFilterValue then keeps its old value and
                // BirthDayComboBox is not moved.
                if (GlobalState.SqlCache.PositionFilterMode == 0)
                {
                    GlobalState.SqlCache.PositionFilterValue = GlobalState.CurrentSet.Rasi[GlobalState.SqlCache.PositionFilterPlanet].ToString();
                    SuppressEvents = true;
                    researchControl.BirthDayComboBox.SelectedIndex =
                        GlobalState.CurrentSet.Rasi[GlobalState.SqlCache.PositionFilterPlanet];
                    SuppressEvents = false;
                }
                else if (GlobalState.SqlCache.PositionFilterMode == 1)
                {
                    GlobalState.SqlCache.PositionFilterValue = GlobalState.CurrentSet.Nakshatra[GlobalState.SqlCache.PositionFilterPlanet].ToString();
                    SuppressEvents = true;
                    researchControl.BirthDayComboBox.SelectedIndex =
                        GlobalState.CurrentSet.Nakshatra[GlobalState.SqlCache.PositionFilterPlanet];
                    SuppressEvents = false;
                }
                else if (GlobalState.SqlCache.PositionFilterMode == 2)
                {
                    // Rasi*3 is an integer, and the division by 4f is done in floating point
                    // before the floor. For example, Nakshatra 5 and Rasi 6 give 18/4 = 4.5, whose
                    // floor is 4, so num is 9.
                    num = GlobalState.CurrentSet.Nakshatra[GlobalState.SqlCache.PositionFilterPlanet] + Convert.ToInt32(Math.Floor((double)((GlobalState.CurrentSet.Rasi[GlobalState.SqlCache.PositionFilterPlanet] * 3) / 4f)));
                    GlobalState.SqlCache.PositionFilterValue = num.ToString();
                    SuppressEvents = true;
                    researchControl.BirthDayComboBox.SelectedIndex = num;
                    SuppressEvents = false;
                }
                #endregion
                #region Navamsha
                else if (GlobalState.SqlCache.PositionFilterMode == 3)
                {
                    // PdMod30 is 1 when FloorRemainder returns less than 15 and 2 otherwise. For
                    // example, a result of 12 gives 1.
                    int PdMod30 = CalculationHelpers.FloorRemainder((double)GlobalState.CurrentSet.PlanetDegree[GlobalState.SqlCache.PositionFilterPlanet], 30) < 15 ? 1 : 2;

                    GlobalState.SqlCache.PositionFilterValue = numarray[GlobalState.CurrentSet.Rasi[GlobalState.SqlCache.PositionFilterPlanet]] + "-" + PdMod30.ToString();
                    // Each sign takes two slots that end at Rasi*2. For Rasi 3 and PdMod30 1, num
                    // is 1 and the index is 5, with the value "Gem-1". For PdMod30 2 the index is
                    // 6. Rasi 1 starts at index 1, which keeps index 0 free.
                    num = PdMod30 == 2 ? 0 : 1;
                    SuppressEvents = true;
                    researchControl.BirthDayComboBox.SelectedIndex = (GlobalState.CurrentSet.Rasi[GlobalState.SqlCache.PositionFilterPlanet] * 2) - num;
                    SuppressEvents = false;
                }
                #endregion
                #region Decanate
                else if (GlobalState.SqlCache.PositionFilterMode == 4)
                {
                    // The remainder is split at 10 and 20 into thirds numbered 1, 2 and 3.
                    // FloorRemainder is called up to three times on the same degree.
                    int PdMod30 = CalculationHelpers.FloorRemainder((double)GlobalState.CurrentSet.PlanetDegree[GlobalState.SqlCache.PositionFilterPlanet], 30) < 10 ? 1 :
                            (CalculationHelpers.FloorRemainder((double)GlobalState.CurrentSet.PlanetDegree[GlobalState.SqlCache.PositionFilterPlanet], 30) >= 10 && CalculationHelpers.FloorRemainder((double)GlobalState.CurrentSet.PlanetDegree[GlobalState.SqlCache.PositionFilterPlanet], 30) < 20) ? 2 : 3;
                    value = PdMod30;
                    GlobalState.SqlCache.PositionFilterValue = numarray[GlobalState.CurrentSet.Rasi[GlobalState.SqlCache.PositionFilterPlanet]] + "-" + value.ToString();
                    // Each sign takes three slots that end at Rasi*3. For Rasi 2 with third 3, num
                    // is 0 and the index is 6 ("Tau-3"). With third 1, num is 2 and the index is 4
                    // ("Tau-1"). Index 0 again stays free.
                    num = value == 3 ? 0 : (value == 2 ? 1 : 2);
                    SuppressEvents = true;
                    researchControl.BirthDayComboBox.SelectedIndex =
                        (GlobalState.CurrentSet.Rasi[GlobalState.SqlCache.PositionFilterPlanet] * 3) - num;
                    SuppressEvents = false;
                }
                #endregion
                // This is read after BirthDayComboBox has been set, so it stores the computed index and not
                // the previous choice.
                GlobalState.SqlCache.ColorIndexFour = (byte)researchControl.BirthDayComboBox.SelectedIndex;
            }
            else
            {
                // Index 0 in BirthDayComboBox means no criterion is chosen, so the filter flag is turned off.
                if (researchControl.BirthDayComboBox.SelectedIndex > 0)
                {
                    GlobalState.SqlCache.PositionFilterOn = true;
                    // Modes 0 to 2 store the index as a number. Higher modes store the item's
                    // text, which matches auto mode, where modes 3 and 4 store text and not a
                    // number.
                    if (researchControl.BirthMonthComboBox.SelectedIndex < 3)
                        GlobalState.SqlCache.PositionFilterValue = researchControl.BirthDayComboBox.SelectedIndex.ToString();
                    else
                        GlobalState.SqlCache.PositionFilterValue = researchControl.BirthDayComboBox.SelectedItem.ToString();
                }
                else
                    GlobalState.SqlCache.PositionFilterOn = false;

                // An index of -1 wraps to 255 in the byte cast, just as it does in the auto
                // branch.
                GlobalState.SqlCache.ColorIndexFour = (byte)researchControl.BirthDayComboBox.SelectedIndex;
            }

            // The row count goes into the label first, but ApplySelections then overwrites that
            // label with the sub-group text.
            researchControl.BirthOptionLabel.Content = BuildFilteredRows();
            ApplySelections();
        }

        /// <summary>
        /// Entry point for selection changes. The same SuppressEvents test is made again inside
        /// UpdateSelection.
        /// </summary>
        public void OnSelectionChanged()
        {
            if (SuppressEvents)
                return;
            UpdateSelection();
        }


        /// <summary>
        /// Splits the rows of ResultTableOne between ResearchRecords and TestRecords, then
        /// narrows ResearchRecords with the filter from BuildFilterSql. Returns the number of rows
        /// left in ResearchRecords, which callers show as the match count.
        /// </summary>
        private int BuildFilteredRows()
        {
            // The clause is read before any table is changed. An empty clause skips the final
            // filter pass, so ResearchRecords keeps the split order.
            string whereClause = calculator.BuildFilterSql();
            string temp = "";

            DataRow[] RowsToCopy;

            // Both side tables are emptied first so they hold only this pass's rows.
            // MatchRecords is left as it is here, because in the house-system branch
            // FillPairRows supplies it.
            GlobalState.SqlCache.TestRecords.Clear();
            GlobalState.SqlCache.TestMatchRecords.Clear();

            // An empty filter expression makes DataTable.Select return every row of
            // ResultTableOne.
            RowsToCopy = GlobalState.SqlCache.ResultTableOne.Select(temp);

            // Only ResearchRecords is refilled on both branches. In the house-system branch
            // TestRecords stays empty after the clear above.
            GlobalState.SqlCache.ResearchRecords.Rows.Clear();

            // j counts the rows taken in the current phase 1, k counts the rows taken in phase 2,
            // and lft is the current phase. Every split starts in phase 1.
            int j = 0;
            int k = 0;
            int lft = 1;

            // In the house-system branch, row i of ResearchRecords is copied from RowsToCopy[i]
            // once for each row in MatchRecords. MatchRecords must therefore never have
            // more rows than RowsToCopy, or the indexing throws.
            if (GlobalState.SqlCache.UseHouseSystem)
            {
                // FillPairRows is given the full row set before the loop reads MatchRecords, so
                // the loop's row count comes from that call.
                calculator.FillPairRows(RowsToCopy);
                for (int i = 0; i < GlobalState.SqlCache.MatchRecords.Rows.Count; i++)
                {
                    DataRow dr = GlobalState.SqlCache.ResearchRecords.NewRow();
                    for (int k1 = 0; k1 < GlobalState.SqlCache.ResearchRecords.Columns.Count; k1++)
                        dr[GlobalState.SqlCache.ResearchRecords.Columns[k1].ColumnName] = RowsToCopy[i][GlobalState.SqlCache.ResearchRecords.Columns[k1].ColumnName];
                    GlobalState.SqlCache.ResearchRecords.Rows.Add(dr);
                }
            }
            else
            {
                // lft switches between two phases. In phase 1 rows go to ResearchRecords and j
                // counts them up to SignCount. In phase 2 rows go to TestRecords and k counts
                // them up to AspectCount. With SignCount 2 and AspectCount 1 the rows go Two, Two,
                // Five, Two, Two, Five and so on. The row that ends phase 2 lands in Two and
                // counts as j = 1 of the next phase 1.
                for (int i = 0; i < RowsToCopy.Length; i++)
                {
                    // With SignCount 0, every row switches straight to phase 2. With AspectCount
                    // 1, the rows then alternate: row 0 goes to TestRecords, row 1 ends phase 2
                    // and goes to ResearchRecords, row 2 goes to TestRecords, and so on.
                    if (lft == 1)
                    {
                        j++;
                        if (GlobalState.SqlCache.SignCount > 0)
                        {
                            if (j == GlobalState.SqlCache.SignCount + 1)
                            {
                                j = 0;
                                lft = 2;
                            }
                        }
                        else
                            lft = 2;
                    }
                    // This check is not an else, so a row that has just ended phase 1 is handled
                    // by phase 2 in the same pass.
                    if (lft == 2)
                    {
                        k++;
                        // When AspectCount is 0, phase 2 hands straight back to phase 1. Each row
                        // then goes to ResearchRecords and is also copied into TestRecords
                        // below.
                        if (GlobalState.SqlCache.AspectCount > 0)
                        {
                            // The row that reaches AspectCount + 1 resets k and adds 1 to j. It
                            // then falls through to the ResearchRecords copy as the first row of
                            // the next phase 1.
                            if (k == GlobalState.SqlCache.AspectCount + 1)
                            {
                                k = 0;
                                j++;
                                lft = 1;
                            }
                            else
                            {
                                DataRow dr0 = GlobalState.SqlCache.TestRecords.NewRow();
                                for (int k1 = 0; k1 < GlobalState.SqlCache.TestRecords.Columns.Count; k1++)
                                    dr0[GlobalState.SqlCache.TestRecords.Columns[k1].ColumnName] = RowsToCopy[i][GlobalState.SqlCache.TestRecords.Columns[k1].ColumnName];
                                GlobalState.SqlCache.TestRecords.Rows.Add(dr0);
                                // Rows taken into TestRecords skip the copy into
                                // ResearchRecords.
                                continue;
                            }
                        }
                        else
                            lft = 1;
                    }
                    // Values are copied by column name, which works because LoadDirNoData gave
                    // ResearchRecords the same columns as ResultTableOne.
                    DataRow dr = GlobalState.SqlCache.ResearchRecords.NewRow();
                    for (int k1 = 0; k1 < GlobalState.SqlCache.ResearchRecords.Columns.Count; k1++)
                        dr[GlobalState.SqlCache.ResearchRecords.Columns[k1].ColumnName] = RowsToCopy[i][GlobalState.SqlCache.ResearchRecords.Columns[k1].ColumnName];
                    GlobalState.SqlCache.ResearchRecords.Rows.Add(dr);

                    // With no aspect count set, TestRecords mirrors ResearchRecords row for
                    // row.
                    if (GlobalState.SqlCache.AspectCount == 0)
                    {
                        DataRow dr0 = GlobalState.SqlCache.TestRecords.NewRow();
                        for (int k1 = 0; k1 < GlobalState.SqlCache.ResearchRecords.Columns.Count; k1++)
                            dr0[GlobalState.SqlCache.ResearchRecords.Columns[k1].ColumnName] = RowsToCopy[i][GlobalState.SqlCache.ResearchRecords.Columns[k1].ColumnName];
                        GlobalState.SqlCache.TestRecords.Rows.Add(dr0);
                    }
                }
            }




            // The filter runs against a copy, because ResearchRecords is cleared before its rows
            // are refilled. Rows selected from the copy stay readable after the clear. The result
            // is ordered by SubDirName.
            if (whereClause.Length > 0)
            {
                DataTable dt = new DataTable();
                dt = GlobalState.SqlCache.ResearchRecords.Copy();
                // An invalid clause, or a table without a SubDirName column, throws here. The
                // method has no catch, so the exception goes back to its caller.
                RowsToCopy = dt.Select(whereClause, "SubDirName ASC");
                GlobalState.SqlCache.ResearchRecords.Clear();

                for (int i = 0; i < RowsToCopy.Length; i++)
                {
                    DataRow dr = GlobalState.SqlCache.ResearchRecords.NewRow();
                    for (int k1 = 0; k1 < GlobalState.SqlCache.ResearchRecords.Columns.Count; k1++)
                        dr[GlobalState.SqlCache.ResearchRecords.Columns[k1].ColumnName] = RowsToCopy[i][GlobalState.SqlCache.ResearchRecords.Columns[k1].ColumnName];
                    GlobalState.SqlCache.ResearchRecords.Rows.Add(dr);
                }
            }

            // This counts the rows left after the split and after the filter, if one was applied.
            return GlobalState.SqlCache.ResearchRecords.Rows.Count;
        }

        /// <summary>
        /// Brings UseEqualHouses in line with BothSexes and then recomputes the selection.
        /// ReadCheckboxOption is what sets BothSexes from the check box.
        /// </summary>
        public void ApplyOptionState()
        {
            // Turning BothSexes off also turns off equal houses and silently resets BirthDayComboBox to 0. In
            // manual mode, UpdateSelection then clears the filter flag.
            if (GlobalState.SqlCache.BothSexes)
                GlobalState.SqlCache.UseEqualHouses = true;
            else
            {
                GlobalState.SqlCache.UseEqualHouses = false;
                SuppressEvents = true;
                researchControl.BirthDayComboBox.SelectedIndex = 0;
                SuppressEvents = false;
            }
            // If a caller has SuppressEvents set at this point, UpdateSelection returns at once
            // and the new house setting has no effect until the next update.
            UpdateSelection();
        }

        /// <summary>
        /// Copies the check box state into BothSexes and does nothing else. IsChecked.Value throws
        /// if the box is in its indeterminate (null) state.
        /// </summary>
        public void ReadCheckboxOption()
        {
            if (researchControl.BirthFlagCheckBox.IsChecked.Value)
                GlobalState.SqlCache.BothSexes = true;
            else
                GlobalState.SqlCache.BothSexes = false;
        }

        /// <summary>
        /// Chooses the degree mode from the four radio buttons, recomputes the sign number of each
        /// body in every row of ResultTableOne, and then splits and filters the rows again.
        /// </summary>
        public void RecalculatePlanetSigns()
        {
            double[] PlanetDegrees = null;
            // If no radio button is checked, DegreeMode keeps its previous value.
            if (researchControl.OptionOneRadio.IsChecked.Value)
                GlobalState.SqlCache.DegreeMode = 0;
            else if (researchControl.OptionTwoRadio.IsChecked.Value)
                GlobalState.SqlCache.DegreeMode = 1;
            else if (researchControl.OptionThreeRadio.IsChecked.Value)
                GlobalState.SqlCache.DegreeMode = 2;
            else if (researchControl.OptionFourRadio.IsChecked.Value)
                GlobalState.SqlCache.DegreeMode = 3;

            // A new builder is created here, and not the shared calculator, so this loop does not
            // depend on LoadDirNoData having run.
            ChartDataBuilder Planet = new ChartDataBuilder();
            for (int count = 0; count < GlobalState.SqlCache.ResultTableOne.Rows.Count; count++)
            {
                // The parsed array has to hold at least ten values: index 0 is the ascendant and
                // indexes 1 to 9 are the bodies written below.
                PlanetDegrees = Planet.ParseDegreeValues(GlobalState.SqlCache.DegreeMode, GlobalState.SqlCache.ResultTableOne.Rows[count]["PlanetDegree"].ToString(), GlobalState.SqlCache.ResultTableOne.Rows[count]["HelioDegree"].ToString());
                // The sign is the 30-degree segment plus one. For example, 0 gives 1, 45 gives
                // floor(1.5)+1 = 2, and 359.9 gives 12.
                GlobalState.SqlCache.ResultTableOne.Rows[count]["Asc"] = (int)(Math.Floor(PlanetDegrees[0] / 30) + 1);
                GlobalState.SqlCache.ResultTableOne.Rows[count]["Sun"] = (int)(Math.Floor(PlanetDegrees[1] / 30) + 1);
                GlobalState.SqlCache.ResultTableOne.Rows[count]["Mon"] = (int)(Math.Floor(PlanetDegrees[2] / 30) + 1);
                GlobalState.SqlCache.ResultTableOne.Rows[count]["Mar"] = (int)(Math.Floor(PlanetDegrees[3] / 30) + 1);
                GlobalState.SqlCache.ResultTableOne.Rows[count]["Mer"] = (int)(Math.Floor(PlanetDegrees[4] / 30) + 1);
                GlobalState.SqlCache.ResultTableOne.Rows[count]["Jup"] = (int)(Math.Floor(PlanetDegrees[5] / 30) + 1);
                GlobalState.SqlCache.ResultTableOne.Rows[count]["Ven"] = (int)(Math.Floor(PlanetDegrees[6] / 30) + 1);
                GlobalState.SqlCache.ResultTableOne.Rows[count]["Sat"] = (int)(Math.Floor(PlanetDegrees[7] / 30) + 1);
                GlobalState.SqlCache.ResultTableOne.Rows[count]["Rah"] = (int)(Math.Floor(PlanetDegrees[8] / 30) + 1);
                GlobalState.SqlCache.ResultTableOne.Rows[count]["Ket"] = (int)(Math.Floor(PlanetDegrees[9] / 30) + 1);
                // AcceptChanges commits the whole table and is called once for each row, so the
                // edits are committed as the loop goes.
                GlobalState.SqlCache.ResultTableOne.AcceptChanges();

            }
            // The returned count is discarded here, so BirthOptionLabel is not updated by this
            // call. ApplySelections then restores the control state over the rebuilt rows.
            BuildFilteredRows();
            ApplySelections();
        }

        /// <summary>
        /// Copies the chosen page into the text box and then loads the template. The whole step is
        /// skipped while acrc is true.
        /// </summary>
        public void RefreshSelectedText()
        {
            if (acrc)
                return;
            // With nothing selected, SelectedItem is null. ToString then throws, and this method
            // has no catch.
            researchControl.PageTextBox.Text = researchControl.PageComboBox.SelectedItem.ToString();
            LoadTemplate();
        }
    }
}

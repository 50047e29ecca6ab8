/*
 * Handles saving and setup for the birth-details panel. On save, btnsave_Click may create a log
 * table, copies the on-screen values into ActiveSet, and then calls savebirthdata.
 * SaveData_InLocal either creates a new SQLite file, when the name begins with two backslashes, or
 * flattens ActiveSet into one comma-separated record that it leaves in subDirDetail before calling
 * FileSave. FillCountry and GetCountryData load the selected country's zone and time correction
 * and set GlobalState.ZoneDirection, which the save later reads to label the zone. GetAllDirNo
 * walks directory rows recursively, and SetControlsColor paints the controls from the current
 * theme.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data;
using DallaRa;
using CityDB;
using System.Resources;


namespace Horoscope
{
    public sealed partial class BirthDetails : UserControl
    {
        #region Save in Database

        /// <summary>
        /// The name box decides what happens here. Text beginning with two backslashes creates a
        /// database file instead of saving, other non-empty text saves the birth record, and empty
        /// text does nothing. The record is built from ActiveSet, so the controls must already have
        /// been copied into it.
        /// </summary>
        void SaveData_InLocal()
        {
            string connectionstrfile = string.Empty;

            // The verbatim string is two backslash characters, so a name such as \\Clients is
            // taken as a request for a new database rather than as a person's name. If the user
            // answers No, nothing is created and nothing is saved.
            if (nameTextBox.Text.StartsWith(@"\\"))
            {
                if (MessageBox.Show("Do you want to create a Database with this name?", "Confirm",
                                                MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Every backslash is stripped from the name to form the file name, so
                    // \\Clients becomes Clients.db inside the install folder's DataBase\Data
                    // directory.
                    string lpalmdb = (GlobalState.InstallFolder + "\\DataBase\\Data\\" + nameTextBox.Text.Replace(@"\", "") + ".db");
                    DBModule.CreateSqLiteDB(lpalmdb);
                    // The new file gets the LeoPalmData table that GetAllDirNo queries. Its
                    // columns match those of the log table made in createLogTable, minus Remark
                    // and Action.
                    string commandstr = "CREATE TABLE LeoPalmData(DirNo NUMERIC,SubDirName TEXT,SubDirNo NUMERIC,SubDirDetail TEXT,Buffer TEXT,BufferImg BLOB,ModifyDate TEXT)";
                    // The connection string is relative: Data\ followed by the stripped name. This
                    // is the same form GetAllDirNo builds from DataFileName, and the table is
                    // created through it right after the file.
                    connectionstrfile = @"Data\" + nameTextBox.Text.Replace(@"\", "");
                    DBModule.GetExecuteNonQuery(commandstr, connectionstrfile, false);
                    MessageBox.Show("Database is created at the location :-" + lpalmdb);
                }
            }
            else if(nameTextBox.Text.Trim()!="" || nameTextBox.Text.Length>0)
            {
                // Any non-empty name reaches here, including whitespace-only text, because the
                // length test alone satisfies the condition. Each field is followed by a comma as
                // it is appended.
                StringBuilder inputstr = new StringBuilder();
                // The field order is fixed: sex, date, time, country code, state code, city,
                // latitude, longitude, zone and time correction, ten fields in all.
                inputstr.Append(ActiveSet.Sex.ToString() + ",");
                if (ActiveSet.BCFlag == true)
                {
                    // While BCFlag is set, the date is written with a year one lower than the one
                    // held, and then the year is restored so ActiveSet is left as it was. For
                    // example, a held year of 500 is saved as 499.
                    ActiveSet.DOB.Year = ActiveSet.DOB.Year - 1;
                    inputstr.Append(ActiveSet.DOB.DateToStr() + ",");
                    ActiveSet.DOB.Year = ActiveSet.DOB.Year + 1;
                }
                else
                    inputstr.Append(ActiveSet.DOB.DateToStr() + ",");
                inputstr.Append(ActiveSet.TOB.TimeToStrFull() + ",");
                inputstr.Append(ActiveSet.CountryCode + ",");
                inputstr.Append(ActiveSet.StateCode + ",");
                inputstr.Append(ActiveSet.City + ",");

                // Degrees, minutes and seconds are zero-padded to at least two digits, then joined
                // with ':' and followed by the direction label at the index held in
                // GlobalState.LatitudeDirection. For example, 5°3'9" gives "05:03:09:" plus that
                // label.
                string lat = string.Format("{0:D2}", ActiveSet.Latitude.Deg) + ":" + string.Format("{0:D2}", ActiveSet.Latitude.Min) + ":" + string.Format("{0:D2}", ActiveSet.Latitude.Sec) + ":" + DirectionLabels[(int)GlobalState.LatitudeDirection];

                inputstr.Append(lat + ",");
                // The longitude's direction label is taken from the index held in
                // GlobalState.LongitudeDirection. If either of these two global values is cast to an
                // index outside DirectionLabels, this line throws.
                string longt = string.Format("{0:D2}", ActiveSet.Longitude.Deg) + ":" + string.Format("{0:D2}", ActiveSet.Longitude.Min) + ":" + string.Format("{0:D2}", ActiveSet.Longitude.Sec) + ":" + DirectionLabels[(int)GlobalState.LongitudeDirection];
                inputstr.Append(longt + ",");
                // The zone's direction index is read from GlobalState.ZoneDirection.
                // GetCountryData sets that value from the zone's direction, so the country has to
                // be loaded before a save.
                string zone = string.Format("{0:D2}", ActiveSet.Zone.Deg) + ":" + string.Format("{0:D2}", ActiveSet.Zone.Min) + ":" + string.Format("{0:D2}", ActiveSet.Zone.Sec) + ":" + DirectionLabels[(int)GlobalState.ZoneDirection];
                inputstr.Append(zone + ",");

                 // The time correction is the last field but still gets a comma, so splitting the
                 // finished record on commas yields an empty eleventh element.
                 inputstr.Append(ActiveSet.TCorString + ",");

                // The finished record is left in the shared subDirDetail field rather than passed
                // as an argument, so it must be assigned before FileSave is called with the name
                // text.
                subDirDetail = inputstr.ToString();
                FileSave(nameTextBox.Text);
                // The pending flag is cleared only after UpdateResearchRecords returns, so the
                // update runs once for a save that finds the flag set.
                if(researchUpdatePending==true)
                {
                    UpdateResearchRecords();
                    researchUpdatePending = false;
                }
                
            }
            
           

                       
        }

        /// <summary>
        /// Collects a directory number and, depth first, every number reachable below it into Dno
        /// as a comma-separated list. Child rows are those under DirNo whose SubDirName begins with
        /// a backslash; SQLite's LIKE has no default escape character, so the pattern matches a
        /// leading backslash. Each child's SubDirNo is fully visited before the next sibling. For
        /// example, if 1 holds 4 and 7, and 4 holds 9, starting from an empty string gives
        /// "1,4,9,7,".
        /// </summary>
        void GetAllDirNo(ref string Dno, int DirNo)
        {
            string cmStr = "Select * from LeoPalmData where DirNo=" + DirNo + " and SubDirName like '\\%'";
            DataTable dt = DBModule.GetDataTable(cmStr, @"Data\" + DataFileName, false);
            // The current number is appended before its children, so parents always come before
            // their descendants, and every entry, the last included, ends with a comma.
            Dno = Dno + DirNo + ",";
            int sbno = 0;
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    sbno = Convert.ToInt32(dt.Rows[i]["SubDirNo"]);
                    GetAllDirNo(ref Dno, sbno);
                }
            }
        }

        /// <summary>
        /// Makes sure the LeoPalmDataLog table exists in the open data file. It reads the file's
        /// table list and creates the table only when no entry with that name is found, so repeated
        /// calls leave an existing log untouched.
        /// </summary>
        void createLogTable()
        {
            DataTable dt = DBModule.GetDataTableSchema("Tables", @"Data//" + DataFileName, false);
            // DataTable.Select filters the schema rows on Table_Name, and an empty result means
            // the table is absent.
            if (dt.Select("Table_Name ='LeoPalmDataLog' ").Length < 1)
            {
                DBModule.GetExecuteNonQuery("CREATE TABLE LeoPalmDataLog(DirNo NUMERIC,SubDirName TEXT,SubDirNo NUMERIC,SubDirDetail TEXT,Buffer TEXT,BufferImg BLOB,ModifyDate TEXT,Remark TEXT,Action Text)", @"Data//" + DataFileName, false);
            }
        }
        public void btnsave_Click(object sender, RoutedEventArgs e)
        {

            // The log table is checked only when LoginAttempts is zero; for any other value the
            // save goes ahead without that check.
            if (GlobalState.LoginAttempts == 0)
            {
                createLogTable();
            }

            // The controls are copied into ActiveSet first so that savebirthdata works from the
            // values now on screen, not from those left by an earlier load.
            SetActiveVarsFromControls();
            savebirthdata();

        }
        #endregion

        #region Set Country Code & Time

        /// <summary>
        /// Rebinds the country list, selects ActiveSet.Country, and derives the country code and
        /// zone from that selection. CountryName, CountryCode and CountryData are read by the same
        /// index, so they must stay in the same order. Any exception is shown in a message box with
        /// the method name appended.
        /// </summary>
        private void FillCountry()
        {
            try
            {
                // IsCountryLoading stays true across the rebinding and selection and is set back
                // to false only after GetCountryData returns. The catch block leaves it as it is.
                IsCountryLoading = true;
                // Clearing ItemsSource first makes the combo regenerate its items even when the
                // same list instance is assigned again.
                CountryCombo.ItemsSource = null;
                CountryCombo.ItemsSource = CountryRecords.CountryName;
                CountryCombo.SelectedItem = ActiveSet.Country;
                // SelectedIndex is -1 when ActiveSet.Country is not among the names, and that
                // index is then passed to this lookup.
                ActiveSet.CountryCode = CountryRecords.CountryCode[CountryCombo.SelectedIndex];
                SelectedCountryCode = ActiveSet.CountryCode;
                GetCountryData();
                IsCountryLoading = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " FillCountry()");
            }
        }


        /// <summary>
        /// Reads the selected country's entry and splits it on '#'. The first part is parsed into
        /// ActiveSet.Zone, whose short text goes to aagh.Text, and the second part becomes
        /// ActiveSet.CountryTimeCorr. An entry of the form A#B gives zone text A and correction B.
        /// Parts after a second '#' are ignored, and an entry with no '#' makes arr[1] throw, which
        /// the catch reports.
        /// </summary>
        private void GetCountryData()
        {

            try
            {
                string str = CountryRecords.CountryData[CountryCombo.SelectedIndex].ToString();
                char[] splitter = { '#' };
                string[] arr = str.Split(splitter);
                string str1 = arr[0];
                string str2 = arr[1];
                ActiveSet.Zone.StrToLatLongType(str1);
                aagh.Text = ActiveSet.Zone.LatLongToStrShort();
                // The zone's direction is stored in ZoneDirection. That same value later picks
                // the zone's label both in the display box below and in the saved record.
                GlobalState.ZoneDirection = GlobalFunction.DirectionLbl(ActiveSet.Zone.Direction);
                // The DirectionLabels resource string is expanded into a list of labels and
                // indexed by the zone direction. If that index is outside the list, this line
                // throws after ZoneDirection has already been updated, and CountryTimeCorr keeps
                // its old value.
                DirectionLabelBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[(int)GlobalState.ZoneDirection];
                ActiveSet.CountryTimeCorr = str2;
            }
            catch (Exception ex2)
            {

                MessageBox.Show(ex2.Message + " GetCountryData()");
            }


        }

        /// <summary>
        /// Performs only the time-correction part of GetCountryData: it sets
        /// ActiveSet.CountryTimeCorr from the text after '#'. The zone, its display and
        /// GlobalState.ZoneDirection stay unchanged, so a save after only this call labels the zone
        /// with whichever direction was stored last.
        /// </summary>
        private void GetCountryDataOnDisplay()
        {

            try
            {
                string str = CountryRecords.CountryData[CountryCombo.SelectedIndex].ToString();
                char[] splitter = { '#' };
                string[] arr = str.Split(splitter);
                string str1 = arr[0];
                string str2 = arr[1];
                ActiveSet.CountryTimeCorr = str2;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " GetCountryData()");
            }


        }
        #endregion


        #region Set Control Colors

        /// <summary>
        /// Paints each listed control with brushes made from GlobalState.ThemeColors at the moment
        /// of the call. Each brush holds its own copy of the color value, so this method must run
        /// again for a theme change to show.
        /// </summary>
        public void SetControlsColor()
        {
            // for Datagrid
            ResultsGrid.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor01);
            ResultsGrid.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
            // The font size of 15 is fixed here and does not come from the theme.
            ResultsGrid.FontSize = 15;
            //for PaliG
            aake.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor01);
            aake.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
            // The history navigation buttons use ThemeColor15 text on ThemeColor14, the same
            // pairing the bottom toolbar buttons use below.
            HistoryFirstButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
            HistoryPrevButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
            HistoryDeleteButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
            HistoryAddButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
            HistoryEditButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
            HistoryFirstButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
            HistoryPrevButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
            HistoryDeleteButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
            HistoryAddButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
            HistoryEditButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);

            //birth data
            MainGrid.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor01);
            LocationGrid.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor01);

            //sett bottom button
            //foreground
            ResultsSaveButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
            ResultsPrintButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
            ResultsCopyButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
            ChartInfoButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
            ChartExportButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
            ChartSaveButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
            ChartPrintButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
            ChartCopyButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
            aagr.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
            ChartRefreshButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
            ResultsEditButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
            ResultsRefreshButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
            ResultsDeleteButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
            ChartSettingsButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
            ChartHelpButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
            HistoryNextButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
            HistoryLastButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
            //Background
            ResultsSaveButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
            ResultsPrintButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
            ResultsCopyButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
            ChartInfoButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
            ChartExportButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
            ChartSaveButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
            ChartPrintButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
            ChartCopyButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
            aagr.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
            ChartRefreshButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
            ResultsEditButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
            ResultsRefreshButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
            ResultsDeleteButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
            ChartSettingsButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
            ChartHelpButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
            HistoryNextButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
            HistoryLastButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);
            //birth details
            PathTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
            PathTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor02);

            DirectoryCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
            DirectoryCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);

            // The buttons beside the entry fields use ThemeColor05 on ThemeColor04, a different
            // pair from the toolbar buttons.
            CityButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            LatitudeButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            aage.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            CityPickButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            ZoneButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            aagg.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            LocationBrowseButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            DatabaseOpenButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            DatabaseBrowseButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            CountryButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            SexButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            EraButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            BirthMeridiemButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            DatabaseCreateButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);

            DatabaseCreateButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor04);
            BirthMeridiemButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor04);
            CityButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor04);
            LatitudeButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor04);
            aage.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor04);
            CityPickButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor04);
            ZoneButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor04);
            aagg.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor04);
            LocationBrowseButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor04);
            DatabaseOpenButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor04);
            DatabaseBrowseButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor04);
            CountryButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor04);
            SexButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor04);
            EraButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor04);

            // Entry boxes, combos and labels take ThemeColor10 text, and the backgrounds set
            // further down use ThemeColor09.
            nameComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

            nameTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

            CountryCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

            LongitudeBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

            CityBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

            ZoneBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

            CityTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

            StateCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

            CityTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

            dayTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

            FirstNameLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

            monthTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

            LastNameLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

            YearBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

            hourTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

            DateLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
            
            minuteTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
            
            TimeLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
            
            secondTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

            LatitudeBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

            LongitudeBox2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

            aagh.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

            LatitudeDirectionBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

            LongitudeDirectionBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

            DirectionLabelBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

            
            //back ground

            LatitudeDirectionBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);

            LongitudeDirectionBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);

            DirectionLabelBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);

            nameComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);

            nameTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);

            CountryCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);

            LongitudeBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);

            CityBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);

            ZoneBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);

            CityTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);

            StateCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);

            CityTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);

            DatabaseBorder.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);

            aafe.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);

            LatitudeBox.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);

            LongitudeBox2.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);

            aagh.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor09);
            // The date picker's calendar takes its style from LanguageHelpers rather than from a
            // brush.
            BirthDatePicker.CalendarStyle = LanguageHelpers.CalendarStyle();
            TimeCorrectionCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor19);
            TimeCorrectionCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor20);
            // Two further color setters, SetGhatiColor and SetCalenderDialogColor, run every time
            // this method runs, after the brushes above are assigned.
            SetGhatiColor();
            SetCalenderDialogColor();
            // StateButton uses the toolbar pairing of ThemeColor15 on ThemeColor14, not the 05/04
            // pair given to the other field buttons.
            StateButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor15);
            StateButton.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor14);

        }
        #endregion

    }
}

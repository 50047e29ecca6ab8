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

        void SaveData_InLocal()
        {
            string connectionstrfile = string.Empty;

            // A name starting with two backslashes means "create a new data file" rather than
            // "save a birth record". No birth data is written on this branch.
            if (nameTextBox.Text.StartsWith(@"\\"))
            {
                if (MessageBox.Show("Do you want to create a Database with this name?", "Confirm",
                                                MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The file name is the text with every backslash removed, so "\\Charts"
                    // becomes "Charts.db" under the install folder's DataBase\Data directory.
                    string lpalmdb = (GlobalState.InstallFolder + "\\DataBase\\Data\\" + nameTextBox.Text.Replace(@"\", "") + ".db");
                    DBModule.CreateSqLiteDB(lpalmdb);
                    // A new data file gets only the LeoPalmData table here. The LeoPalmDataLog
                    // table is added later by createLogTable on save.
                    string commandstr = "CREATE TABLE LeoPalmData(DirNo NUMERIC,SubDirName TEXT,SubDirNo NUMERIC,SubDirDetail TEXT,Buffer TEXT,BufferImg BLOB,ModifyDate TEXT)";
                    // This path is relative and has no ".db" extension, unlike lpalmdb above. The
                    // CREATE TABLE is run through this path, so it must lead to the same file that
                    // CreateSqLiteDB has just made.
                    connectionstrfile = @"Data\" + nameTextBox.Text.Replace(@"\", "");
                    DBModule.GetExecuteNonQuery(commandstr, connectionstrfile, false);
                    MessageBox.Show("Database is created at the location :-" + lpalmdb);
                }
            }
            else if(nameTextBox.Text.Trim()!="" || nameTextBox.Text.Length>0)
            {
                StringBuilder inputstr = new StringBuilder();
                // The record is one comma-separated string in this order: sex, date, time, country
                // code, state code, city, latitude, longitude, zone, time correction. Every field,
                // the last one included, ends with a trailing comma. Any reader that splits this
                // string depends on this order.
                inputstr.Append(ActiveSet.Sex.ToString() + ",");
                if (ActiveSet.BCFlag == true)
                {
                    // The stored date is one year less than ActiveSet.DOB when BCFlag is set, and
                    // the year is put back right after. For example, a DOB year of 500 is written
                    // as 499. Anything that reads DOB between these two lines sees the shifted
                    // year.
                    ActiveSet.DOB.Year = ActiveSet.DOB.Year - 1;
                    inputstr.Append(ActiveSet.DOB.DateToStr() + ",");
                    ActiveSet.DOB.Year = ActiveSet.DOB.Year + 1;
                }
                else
                    inputstr.Append(ActiveSet.DOB.DateToStr() + ",");
                inputstr.Append(ActiveSet.TOB.TimeToStrFull() + ",");
                inputstr.Append(ActiveSet.CountryCode + ",");
                inputstr.Append(ActiveSet.StateCode + ",");
                // A comma inside the city text would add one more field and shift every later
                // field when the string is split.
                inputstr.Append(ActiveSet.City + ",");

                // Degrees, minutes and seconds are zero-padded to at least two digits, then joined
                // with ':' and followed by the direction label at the index held in
                // GlobalState.PageMarginUnit. For example, 5°3'9" gives "05:03:09:" plus that
                // label.
                string lat = string.Format("{0:D2}", ActiveSet.Latitude.Deg) + ":" + string.Format("{0:D2}", ActiveSet.Latitude.Min) + ":" + string.Format("{0:D2}", ActiveSet.Latitude.Sec) + ":" + DirectionLabels[(int)GlobalState.PageMarginUnit];

                inputstr.Append(lat + ",");
                // The longitude's direction label is taken from the index held in
                // GlobalState.ChartRotation. If either of these two global values is cast to an
                // index outside DirectionLabels, this line throws.
                string longt = string.Format("{0:D2}", ActiveSet.Longitude.Deg) + ":" + string.Format("{0:D2}", ActiveSet.Longitude.Min) + ":" + string.Format("{0:D2}", ActiveSet.Longitude.Sec) + ":" + DirectionLabels[(int)GlobalState.ChartRotation];
                inputstr.Append(longt + ",");
                // The zone's direction index is read from GlobalState.PlanetIconSize.
                // GetCountryData sets that value from the zone's direction, so the country has to
                // be loaded before a save.
                string zone = string.Format("{0:D2}", ActiveSet.Zone.Deg) + ":" + string.Format("{0:D2}", ActiveSet.Zone.Min) + ":" + string.Format("{0:D2}", ActiveSet.Zone.Sec) + ":" + DirectionLabels[(int)GlobalState.PlanetIconSize];
                inputstr.Append(zone + ",");

                 inputstr.Append(ActiveSet.TCorString + ",");

                // The record is handed to FileSave through the subDirDetail field and not as an
                // argument. So it must be assigned before the call.
                subDirDetail = inputstr.ToString();
                FileSave(nameTextBox.Text);
                // UpdateResearchRecords runs only once per set flag. The flag is cleared after the
                // save so that a later save does not repeat it.
                if(aaca==true)
                {
                    UpdateResearchRecords();
                    aaca = false;
                }
                
            }
            
           

                       
        }

        /// <summary>
        /// This walks the directory tree depth-first. It appends DirNo and then, for each child row
        /// whose SubDirName starts with a backslash, recurses on that row's SubDirNo. For example,
        /// root 1 with children 4 and 7, where 4 has child 9, gives "1,4,9,7,". A child that points
        /// back to an ancestor makes the recursion endless.
        /// </summary>
        void GetAllDirNo(ref string Dno, int DirNo)
        {
            // In LIKE, the pattern '\%' matches names that begin with a backslash. The backslash
            // is not an escape here because no ESCAPE clause is given.
            string cmStr = "Select * from LeoPalmData where DirNo=" + DirNo + " and SubDirName like '\\%'";
            DataTable dt = DBModule.GetDataTable(cmStr, @"Data\" + DataFileName, false);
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

        void createLogTable()
        {
            // The table list is read first, so the log table is created only when it is absent. A
            // repeat CREATE TABLE on an existing table would fail.
            DataTable dt = DBModule.GetDataTableSchema("Tables", @"Data//" + DataFileName, false);
            if (dt.Select("Table_Name ='LeoPalmDataLog' ").Length < 1)
            {
                DBModule.GetExecuteNonQuery("CREATE TABLE LeoPalmDataLog(DirNo NUMERIC,SubDirName TEXT,SubDirNo NUMERIC,SubDirDetail TEXT,Buffer TEXT,BufferImg BLOB,ModifyDate TEXT,Remark TEXT,Action Text)", @"Data//" + DataFileName, false);
            }
        }
        public void btnsave_Click(object sender, RoutedEventArgs e)
        {

            // The log table is checked for only while LoginAttempts is 0.
            if (GlobalState.LoginAttempts == 0)
            {
                createLogTable();
            }

            // The control values must be copied into ActiveSet before savebirthdata reads them.
            SetActiveVarsFromControls();
            savebirthdata();

        }
        #endregion

        #region Set Country Code & Time

        private void FillCountry()
        {
            try
            {
                // IsCountryLoading stays true while the list and selection are reset. This lets
                // the selection handlers tell a programmatic change from a user's choice. If an
                // exception occurs, the catch below leaves the flag set to true.
                IsCountryLoading = true;
                CountryCombo.ItemsSource = null;
                CountryCombo.ItemsSource = CountryRecords.CountryName;
                CountryCombo.SelectedItem = ActiveSet.Country;
                // CountryName and CountryCode are parallel lists, so the selected index picks the
                // code. If ActiveSet.Country is not in the list, SelectedIndex is -1 and the
                // indexer throws, which ends up in the catch.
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


        private void GetCountryData()
        {

            try
            {
                // Each CountryData entry is "zone#timecorrection". An entry without '#' makes
                // arr[1] throw, and the message is then shown.
                string str = CountryRecords.CountryData[CountryCombo.SelectedIndex].ToString();
                char[] splitter = { '#' };
                string[] arr = str.Split(splitter);
                string str1 = arr[0];
                string str2 = arr[1];
                ActiveSet.Zone.StrToLatLongType(str1);
                aagh.Text = ActiveSet.Zone.LatLongToStrShort();
                // The zone's direction is stored in PlanetIconSize. That same value later picks
                // the zone's label both in the display box below and in the saved record.
                GlobalState.PlanetIconSize = GlobalFunction.DirectionLbl(ActiveSet.Zone.Direction);
                DirectionLabelBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[(int)GlobalState.PlanetIconSize];
                ActiveSet.CountryTimeCorr = str2;
            }
            catch (Exception ex2)
            {

                MessageBox.Show(ex2.Message + " GetCountryData()");
            }


        }

        /// <summary>
        /// This is the same parse as GetCountryData, but it sets only the time correction. Zone,
        /// labels and the global direction are left unchanged.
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
                // The message names GetCountryData, not this method.
                MessageBox.Show(ex.Message + " GetCountryData()");
            }


        }
        #endregion


        #region Set Control Colors

        /// <summary>
        /// Every control gets a new brush from the current ThemeColors. Calling this again after
        /// the theme changes repaints the panel.
        /// </summary>
        public void SetControlsColor()
        {
            // for Datagrid
            ResultsGrid.Background = new SolidColorBrush(GlobalState.ThemeColors.yys);
            ResultsGrid.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yyu);
            ResultsGrid.FontSize = 15;
            //for PaliG
            aake.Background = new SolidColorBrush(GlobalState.ThemeColors.yys);
            aake.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);
            HistoryFirstButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzg);
            HistoryPrevButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzg);
            HistoryDeleteButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzg);
            HistoryAddButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzg);
            HistoryEditButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzg);
            HistoryFirstButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yzf);
            HistoryPrevButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yzf);
            HistoryDeleteButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yzf);
            HistoryAddButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yzf);
            HistoryEditButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yzf);

            //birth data
            MainGrid.Background = new SolidColorBrush(GlobalState.ThemeColors.yys);
            LocationGrid.Background = new SolidColorBrush(GlobalState.ThemeColors.yys);

            //sett bottom button
            //foreground
            ResultsSaveButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzg);
            ResultsPrintButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzg);
            ResultsCopyButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzg);
            ChartInfoButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzg);
            ChartExportButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzg);
            ChartSaveButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzg);
            ChartPrintButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzg);
            ChartCopyButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzg);
            aagr.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzg);
            ChartRefreshButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzg);
            ResultsEditButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzg);
            ResultsRefreshButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzg);
            ResultsDeleteButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzg);
            ChartSettingsButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzg);
            ChartHelpButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzg);
            HistoryNextButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzg);
            HistoryLastButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzg);
            //Background
            ResultsSaveButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yzf);
            ResultsPrintButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yzf);
            ResultsCopyButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yzf);
            ChartInfoButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yzf);
            ChartExportButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yzf);
            ChartSaveButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yzf);
            ChartPrintButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yzf);
            ChartCopyButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yzf);
            aagr.Background = new SolidColorBrush(GlobalState.ThemeColors.yzf);
            ChartRefreshButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yzf);
            ResultsEditButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yzf);
            ResultsRefreshButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yzf);
            ResultsDeleteButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yzf);
            ChartSettingsButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yzf);
            ChartHelpButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yzf);
            HistoryNextButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yzf);
            HistoryLastButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yzf);
            //birth details
            PathTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yyu);
            PathTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.yyt);

            DirectoryCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);
            DirectoryCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.yza);

            CityButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yyw);
            LatitudeButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yyw);
            aage.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yyw);
            CityPickButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yyw);
            ZoneButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yyw);
            aagg.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yyw);
            LocationBrowseButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yyw);
            DatabaseOpenButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yyw);
            DatabaseBrowseButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yyw);
            CountryButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yyw);
            SexButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yyw);
            EraButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yyw);
            BirthMeridiemButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yyw);
            DatabaseCreateButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yyw);

            DatabaseCreateButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yyv);
            BirthMeridiemButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yyv);
            CityButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yyv);
            LatitudeButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yyv);
            aage.Background = new SolidColorBrush(GlobalState.ThemeColors.yyv);
            CityPickButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yyv);
            ZoneButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yyv);
            aagg.Background = new SolidColorBrush(GlobalState.ThemeColors.yyv);
            LocationBrowseButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yyv);
            DatabaseOpenButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yyv);
            DatabaseBrowseButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yyv);
            CountryButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yyv);
            SexButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yyv);
            EraButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yyv);

            nameComboBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);

            nameTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);

            CountryCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);

            LongitudeBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);

            CityBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);

            ZoneBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);

            CityTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);

            StateCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);

            CityTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);

            dayTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);

            FirstNameLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);

            monthTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);

            LastNameLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);

            YearBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);

            hourTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);

            DateLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);
            
            minuteTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);
            
            TimeLabel.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);
            
            secondTextBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);

            LatitudeBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);

            LongitudeBox2.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);

            aagh.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);

            LatitudeDirectionBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);

            LongitudeDirectionBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);

            DirectionLabelBox.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzb);

            
            //back ground

            LatitudeDirectionBox.Background = new SolidColorBrush(GlobalState.ThemeColors.yza);

            LongitudeDirectionBox.Background = new SolidColorBrush(GlobalState.ThemeColors.yza);

            DirectionLabelBox.Background = new SolidColorBrush(GlobalState.ThemeColors.yza);

            nameComboBox.Background = new SolidColorBrush(GlobalState.ThemeColors.yza);

            nameTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.yza);

            CountryCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.yza);

            LongitudeBox.Background = new SolidColorBrush(GlobalState.ThemeColors.yza);

            CityBox.Background = new SolidColorBrush(GlobalState.ThemeColors.yza);

            ZoneBox.Background = new SolidColorBrush(GlobalState.ThemeColors.yza);

            CityTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.yza);

            StateCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.yza);

            CityTextBox.Background = new SolidColorBrush(GlobalState.ThemeColors.yza);

            DatabaseBorder.Background = new SolidColorBrush(GlobalState.ThemeColors.yza);

            aafe.Background = new SolidColorBrush(GlobalState.ThemeColors.yza);

            LatitudeBox.Background = new SolidColorBrush(GlobalState.ThemeColors.yza);

            LongitudeBox2.Background = new SolidColorBrush(GlobalState.ThemeColors.yza);

            aagh.Background = new SolidColorBrush(GlobalState.ThemeColors.yza);
            BirthDatePicker.CalendarStyle = LanguageHelpers.CalendarStyle();
            TimeCorrectionCombo.Background = new SolidColorBrush(GlobalState.ThemeColors.yzk);
            TimeCorrectionCombo.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzl);
            SetGhatiColor();
            SetCalenderDialogColor();
            StateButton.Foreground = new SolidColorBrush(GlobalState.ThemeColors.yzg);
            StateButton.Background = new SolidColorBrush(GlobalState.ThemeColors.yzf);

        }
        #endregion

    }
}

/*
 * Loads a saved birth record, picked in the saved-records grid, into the entry controls, and
 * drives the date filter and paging for that grid. OnClickOK reads the row at lastSelectedCell,
 * looks it up by SNo in savedDataTable, and parses its comma-separated BirthDetail string into the
 * day, month, year, time, place and time-correction controls. It then sets the default photo,
 * updates ActiveSet and closes the list. The filter handlers set filterMode, birthDateTime and
 * filterEndDate, then refill the list through FillSavedDataList. btnLogin_Click opens a
 * LoginScreen inside contentGrid.
 */
using System;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    public sealed partial class BirthDetails : UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Runs only when the grid has an ItemsSource. Any failure while parsing the record, such
        /// as a BirthDetail with too few fields, is caught below and shown in a message box, so the
        /// list then stays open.
        /// </summary>
        private void OnClickOK()
        {
            try
            {
                if (this.aake.ItemsSource != null)
                {
                    // The grid's current cell can be lost when focus moves to a button, so the
                    // cell saved by GridSavedDatalist_SelectionChanged is restored before the row
                    // is read.
                    this.aake.CurrentCell = this.lastSelectedCell; // Last selected cell
                    DataGridCellInfo dataGridCellInfo = this.aake.CurrentCell;
                    DataRowView dataRowView = (DataRowView)dataGridCellInfo.Item;
                    if (dataRowView != null)
                    {
                        int sNo = Convert.ToInt32(dataRowView.Row[0]);  // SNo
                        int id = 0;
                        // The match on SNo in savedDataTable supplies the full record (DirPath,
                        // DirName, BirthDetail), which the visible row may not hold.
                        DataRow[] dataRows = this.savedDataTable.Select("SNo=" + sNo);
                        if (dataRows.Length > 0)
                        {
                            // The group id is the number after the last comma, for example DirPath
                            // "0,3,7" gives id 7.
                            if (dataRows[0]["DirPath"].ToString().LastIndexOf(",") >= 0)  // Take Directory (1- user saved records in ROOT - DirPath column has no comma 2- user saved records in FOLDER - DirPath column has comma)
                            { id = Convert.ToInt32(dataRows[0]["DirPath"].ToString().Substring(dataRows[0]["DirPath"].ToString().LastIndexOf(",") + 1)); }
                            else { id = 0; }
                            DallaRa.GlobalFunction.ActiveSet = null;
                            DallaRa.GlobalFunction.ActiveSet = this.ActiveSet;
                            DallaRa.GlobalFunction.ActiveSet.Name = dataRows[0]["Name"].ToString();
                            DallaRa.GlobalFunction.ActiveSet.GroupId = id;
                            DallaRa.GlobalFunction.ActiveSet.GroupName = dataRows[0]["DirName"].ToString();
                            DallaRa.GlobalFunction.ActiveSet.GroupPathArray = dataRows[0]["DirPath"].ToString();

                            this.selectedGroupId = id;
                            // Clearing the sub-group id forces the data file to be chosen again
                            // from the new directory path.
                            this.selectedSubGroupId = 0; //File id will be reset due to change of dir name
                            this.groupName = DallaRa.GlobalFunction.ActiveSet.GroupName;
                            this.groupPath = DallaRa.GlobalFunction.ActiveSet.GroupPathArray;
                            this.PathTextBox.Text = DallaRa.GlobalFunction.ActiveSet.GroupName;
                            this.PathTextBox.CaretIndex = this.PathTextBox.Text.Length;
                            this.PathTextBox.ScrollToEnd();
                            this.PathTextBox.Focus();
                            this.PathTextBox.SelectionStart = this.PathTextBox.Text.Length;

                            this.subDirDetail = dataRows[0]["BirthDetail"].ToString();

                            this.nameTextBox.Text = dataRows[0]["Name"].ToString();
                            this.nameTextBox.CaretIndex = this.nameTextBox.Text.Length;
                            this.nameTextBox.ScrollToEnd();
                            this.nameTextBox.Focus();
                            this.nameTextBox.SelectionStart = this.nameTextBox.Text.Length;
                            // Fields used below: 0 is the chart type, 1 the date, 2 the time, 3, 4
                            // and 6 to 9 go to GetCountryOnCountryCode, and 10 is the
                            // time-correction code.
                            string[] array = this.subDirDetail.Split(new char[] { ',' });
                            string[] array2 = array[1].Split(new char[] { '/' });
                            string[] array3 = array[2].Split(new char[] { ':' });
                            this.ActiveSet.BCFlag = false;
                            // A date that does not split into three parts on '/' is split on '.'
                            // instead and marks the record as BC.
                            if (array2.Length < 3)
                            {
                                array2 = array[1].Split(new[] { '.' });
                                this.ActiveSet.BCFlag = true; // To resolve -ve dates...
                            }
                            this.IsLoadingDetails = true;   // To block event against textbox change
                            // For example "12/3/1990" fills day "12", month "03" and year "1990",
                            // since each part is parsed as a number and then padded.
                            this.dayTextBox.Text = Convert.ToInt32(array2[0]).ToString("00");  // (used Convert due to skip year '05' which mentioned as '5' as string text
                            this.monthTextBox.Text = Convert.ToInt32(array2[1]).ToString("00");  // To make 2 digits through loading, user has been skipped any one...
                            this.YearBox.Text = Convert.ToInt32(array2[2]).ToString("0000");
                            if (this.ActiveSet.BCFlag == true) { this.EraButton.Content = this.eraLabels[4]; }
                            else { this.EraButton.Content = this.eraLabels[3]; }

                            this.hourTextBox.Text = Convert.ToInt32(array3[0]).ToString("00");
                            // Hours 12 to 23 pick meridiemIndex 1, hours 0 to 11 pick 0, so 13
                            // shows meridiemLabels[2] and 7 shows meridiemLabels[1].
                            this.meridiemIndex = Convert.ToInt32(this.hourTextBox.Text) > 11 ? 1 : 0;
                            this.BirthMeridiemButton.Content = this.meridiemLabels[this.meridiemIndex + 1];
                            this.minuteTextBox.Text = Convert.ToInt32(array3[1]).ToString("00");
                            // A time stored without seconds, such as "7:5", loads as hour "07",
                            // minute "05" and second "00".
                            if (array3.Length == 3) { this.secondTextBox.Text = Convert.ToInt32(array3[2]).ToString("00"); }
                            else { this.secondTextBox.Text = "00"; }
                            // The loading flag is lowered before GetCountryOnCountryCode, so
                            // control changes from here on raise their usual events.
                            this.IsLoadingDetails = false;
                            GetCountryOnCountryCode(array[6], array[7], array[8], array[9], array[3], array[4], array[10]);
                            this.chartType = Convert.ToByte(array[0]);
                            // chartType, taken from field 0, is used directly as an index into
                            // sexLabels.
                            this.DatabaseCreateButton.Content = this.sexLabels[(int)this.chartType];
                            this.TimeCorrectionCode = array[10];
                            this.ActiveSet.TCorString = this.TimeCorrectionCode;
                            SetTimeCorrectionCombo(this.TimeCorrectionCode);
                            // Read from ActiveSet.TCor only after TCorString and the combo have
                            // been set from field 10.
                            this.timeCorrectionValue = this.ActiveSet.TCor;
                            // Set the controls before calling SetActiveVar...().
                            if (this.PathTextBox.Text.Length > 2)
                            {
                                // The data file name is the second segment of the path, so
                                // "\Family\Cousins" gives "Cousins"; the path must hold at least
                                // two segments, or the index throws into the catch below.
                                this.DataFileName = this.PathTextBox.Text.Substring(1).Split(new[] { '\\' })[1];
                                FileRead(this.DataFileName);

                                this.DirNo = this.ActiveSet.GroupId;
                                FileReadOnDirNo();
                                // IsLoadingRecord is raised only while the name combo's selection
                                // is set in code, and lowered right after.
                                this.IsLoadingRecord = true;
                                this.nameComboBox.SelectedItem = this.nameTextBox.Text;
                                this.IsLoadingRecord = false;

                                DisplayImage();
                            }
                            else
                            {
                                // A path of two characters or fewer is taken as a ROOT record, so
                                // the root files are listed and the name combo is emptied.
                                this.FillRootFiles(); //For ROOT Records
                                this.IsLoadingRecord = true;
                                this.nameComboBox.ItemsSource = null;
                                this.IsLoadingRecord = false;
                            }

                            // These detail strings are cleared on every load, so no text from a
                            // previously shown record carries over.
                            this.CountryName = "";
                            this.DetailLine2 = "";
                            this.aabl = "";
                            this.DetailFour = "";
                            this.DetailFive = "";
                            this.aabo = "";
                            this.DetailLine7 = "";
                            this.DetailEight = "";
                            this.aabr = "";

                            // GlobalState.DefaultPhoto must hold a readable bitmap, or the Bitmap
                            // constructor throws. The stream is disposed whether or not decoding
                            // succeeds.
                            MemoryStream memoryStream = new MemoryStream(GlobalState.DefaultPhoto);
                            try
                            {
                                System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(memoryStream);
                                this.BirthImage.Source = ArrayHelpers.BitmapToBitmapImage(bitmap);
                            }
                            finally
                            {
                                memoryStream.Dispose();
                            }

                            // Both buffers get their own element-by-element copy, so later edits
                            // to either one do not change GlobalState.DefaultPhoto.
                            this.imageBuffer = new byte[GlobalState.DefaultPhoto.Length];
                            this.loadedPhotoBytes = new byte[GlobalState.DefaultPhoto.Length];
                            for (long num = 0L; num < (long)GlobalState.DefaultPhoto.Length; num += 1L)
                            {
                                this.imageBuffer[(int)num] = GlobalState.DefaultPhoto[(int)num];
                                this.loadedPhotoBytes[(int)num] = GlobalState.DefaultPhoto[(int)num];
                            }

                            // Runs after every control above has been filled, so the active values
                            // come from the loaded record.
                            this.SetActiveVarsFromControls();

                            GlobalState.UseSiderealZodiac = false;

                            // Runs after the zodiac flag is reset and the active values are set.
                            this.CheckTimeCorrection();
                        }
                    }
                    else
                    {
                        // No row under the saved cell: the list is closed and nothing is loaded.
                        this.btnlistClose_Click(null, null);
                        return;
                    }
                    // Reached after a load, and also when no savedDataTable row matched the SNo,
                    // in which case the list closes with nothing loaded.
                    this.btnlistClose_Click(null, null);
                }
            }
            catch (Exception ex)
            {
                // The method name is appended so the message shows where the failure came from.
                MessageBox.Show(ex.Message + " btnOK_Click()");
            }
        }

        // Events of the BirthDetails
        private void dtpickFilter_SelectedDateChanged(object b, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // isCellSelected is raised by the paging buttons while they set SelectedDate in code,
            // so this handler skips the refill and the button runs FilterChange itself, once.
            if (this.isCellSelected)
            {
                return;
            }
            else
            {
                this.FilterChange();
            }
        }
        private void FilterChange()
        {
            // The filter range runs from birthDateTime up to but not including filterEndDate. Mode 0 covers
            // one day. Mode 1 covers the whole month, for example 1 March up to 1 April.
            // SelectedDate must have a value, or .Value throws.
            if (this.filterMode == 0)
            {
                this.birthDateTime = this.datePicker.SelectedDate.Value;
                this.filterEndDate = this.birthDateTime.AddDays(1.0);
            }
            else
            {
                // For example any date in March 2024 gives a range from 1 March 2024 up to 1 April
                // 2024.
                this.birthDateTime = new DateTime(this.datePicker.SelectedDate.Value.Year, this.datePicker.SelectedDate.Value.Month, 1);
                this.filterEndDate = this.birthDateTime.AddMonths(1);
            }
            this.FillSavedDataList();
        }
        /// <summary>
        /// Daily mode: the list shows records for the picked day only.
        /// </summary>
        private void btnDailyFilter_Click(object b, RoutedEventArgs e)
        {
            this.filterMode = 0;
            this.ColorChangeOnSelection();
            this.FilterChange();
        }
        /// <summary>
        /// Monthly mode: the list shows records for the whole month of the picked date.
        /// </summary>
        private void btnMonthlyFilter_Click(object b, RoutedEventArgs e)
        {
            this.filterMode = 1;
            this.ColorChangeOnSelection();
            this.FilterChange();
        }
        /// <summary>
        /// Steps back by the larger unit: one year in monthly mode, one month in daily mode.
        /// FilterChange then rebuilds the range from the new picked date.
        /// </summary>
        private void btnlistPrev10_Click(object b, RoutedEventArgs e)
        {
            this.isCellSelected = true;
            if (this.filterMode == 1)
            {
                this.datePicker.SelectedDate = new DateTime?(this.birthDateTime.AddYears(-1));
            }
            else
            {
                this.datePicker.SelectedDate = new DateTime?(this.birthDateTime.AddMonths(-1));
            }
            this.isCellSelected = false;
            this.FilterChange();
        }
        /// <summary>
        /// Steps back by one unit: a month in monthly mode, a day in daily mode.
        /// </summary>
        private void btnlistPrev1_Click(object b, RoutedEventArgs e)
        {
            this.isCellSelected = true;
            if (this.filterMode == 1)
            {
                this.datePicker.SelectedDate = new DateTime?(this.birthDateTime.AddMonths(-1));
            }
            else
            {
                this.datePicker.SelectedDate = new DateTime?(this.birthDateTime.AddDays(-1.0));
            }
            this.isCellSelected = false;
            this.FilterChange();
        }
        /// <summary>
        /// Steps forward by one unit: a month in monthly mode, a day in daily mode.
        /// </summary>
        private void btnlistNext1_Click(object b, RoutedEventArgs e)
        {
            this.isCellSelected = true;
            if (this.filterMode == 1)
            {
                this.datePicker.SelectedDate = new DateTime?(this.birthDateTime.AddMonths(1));
            }
            else
            {
                this.datePicker.SelectedDate = new DateTime?(this.birthDateTime.AddDays(1.0));
            }
            this.isCellSelected = false;
            this.FilterChange();
        }
        /// <summary>
        /// Steps forward by the larger unit: one year in monthly mode, one month in daily mode.
        /// </summary>
        private void btnlistNext10_Click(object b, RoutedEventArgs e)
        {
            this.isCellSelected = true;
            if (this.filterMode == 1)
            {
                this.datePicker.SelectedDate = new DateTime?(this.birthDateTime.AddYears(1));
            }
            else
            {
                this.datePicker.SelectedDate = new DateTime?(this.birthDateTime.AddMonths(1));
            }
            this.isCellSelected = false;
            this.FilterChange();
        }
        /// <summary>
        /// Keeps lastSelectedCell on the most recent valid cell; when the grid reports an invalid
        /// cell, the saved one is put back, so OnClickOK always has a cell to read.
        /// </summary>
        private void GridSavedDatalist_SelectionChanged(object b, SelectionChangedEventArgs e)
        {
            if (!this.aake.CurrentCell.IsValid)
            {
                this.aake.CurrentCell = this.lastSelectedCell;
            }
            this.lastSelectedCell = this.aake.CurrentCell;
        }
        /// <summary>
        /// The range set here in either branch is rebuilt by FilterChange at the end from today's
        /// date and the current filterMode, so the list shows today's day or today's month.
        /// </summary>
        private void btnNowFilter_Click(object b, RoutedEventArgs e)
        {
            this.isCellSelected = true;
            if (this.filterMode == 1)
            {
                this.birthDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                this.filterEndDate = this.birthDateTime.AddDays(1.0);
                this.datePicker.SelectedDate = new DateTime?(this.birthDateTime);
            }
            else
            {
                this.birthDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                this.filterEndDate = this.birthDateTime.AddMonths(1);
                this.datePicker.SelectedDate = new DateTime?(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day));
            }
            this.isCellSelected = false;
            this.FilterChange();
        }
        private void btnLogin_Click(object b, RoutedEventArgs e) //Login btn - Login screen open
        {
            // The shared GlobalFunction.ActiveSet is assigned this control's ActiveSet before the
            // login screen opens.
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = this.ActiveSet;
            this.AlternateViewbox.Visibility = Visibility.Collapsed;
            LoginScreen loginScreen = new LoginScreen();
            // With no login attempts yet, the screen switches to the current data file, prefixed
            // with two backslashes; otherwise it selects its default file.
            if (GlobalState.LoginAttempts == 0)
            {
                loginScreen.aori = "\\\\" + this.DataFileName;
                loginScreen.SwitchFile("\\\\" + this.DataFileName);
            }
            else
            {
                loginScreen.SelectDefaultFile();
            }
            loginScreen.SetLanguage(this.displayMode);
            loginScreen.RefreshLoginView();
            // The login screen is placed in row 1 of contentGrid, after the alternate view is
            // collapsed.
            System.Windows.Controls.Grid.SetRow(loginScreen, 1);
            this.contentGrid.Children.Add(loginScreen);
        }
    }
}

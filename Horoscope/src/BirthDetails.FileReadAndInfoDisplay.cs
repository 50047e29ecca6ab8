/*
 * Loads horoscope chart records from the local `*.db` files under the `Data` folder into this
 * control's combos and fields. `FillRootFiles` lists the database files themselves. `FileRead`
 * lists the record names stored under the current `DirNo` in one chosen file. `DisplayInfoDetails`
 * reads the selected record and spreads its comma-separated detail string over the date, time and
 * place boxes. It also decodes the record's buffer into nine detail lines, loads its photo or the
 * default one, and passes the lines to an enclosing `PrintControl`. `DisplayImage` repeats only
 * the buffer and photo part. Several loading flags are raised just around programmatic changes to
 * combos and boxes and lowered right after.
 */
#region Using_derectives

using CityDB;
using DallaRa;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

#endregion Using_derectives

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for BirthDetails.xaml
    /// </summary>
    public sealed partial class BirthDetails : UserControl
    {
        /// <summary>
        /// Fills the record lists for one database file. `DbStr` becomes `DataFileName`, which the
        /// later record queries in this control use to build the `Data\` path. Errors are shown in
        /// a message box tagged " FileRead()".
        /// </summary>
        private void FileRead(string DbStr)
        {
            try
            {
                DataFileName = DbStr;

                // The list is cleared first so records from a previously opened file don't remain
                // in the list.
                subDirNames.Clear();
                ArrayList arrsubfolders = new ArrayList();
                // Only names stored under the current `DirNo` are returned, already ordered by the
                // query and sorted again below.
                string Path = "Select SubDirName from LeoPalmData where DirNo=" + DirNo + " order by SubDirName";
                System.Data.DataTable datatable = DBModule.GetDataTable(Path, "Data\\" + DataFileName, false);
                for (int i = 0; i < datatable.Rows.Count; i++)
                {
                    subDirNames.Add(datatable.Rows[i]["SubDirName"]);
                    // Every name goes to the name combo, but only names beginning with a single
                    // backslash also go to the directory combo, so the directory list is a subset
                    // of the name list.
                    if (datatable.Rows[i]["SubDirName"].ToString().StartsWith("\\"))
                        arrsubfolders.Add(datatable.Rows[i]["SubDirName"]);
                }

                // Both lists are sorted with the default comparer of their elements before being
                // bound.
                subDirNames.Sort();
                arrsubfolders.Sort();

                // The flag is raised only while the item sources are swapped. Setting
                // `ItemsSource` to null first makes each combo drop its old binding before the new
                // list is attached.
                IsLoadingRecord = true;

                nameComboBox.ItemsSource = null;
                nameComboBox.ItemsSource = subDirNames;

                DirectoryCombo.ItemsSource = null;
                DirectoryCombo.ItemsSource = arrsubfolders;

                IsLoadingRecord = false;

                // Stores the path as two backslashes plus the file name, e.g. `Family` gives
                // `\\Family`. `DisplayInfoDetails` later splits a path of this shape to recover
                // the file name.
                DispSubDirNamePath = @"\\" + DataFileName;
                isFirstLoad = false;
            }
            catch (Exception Ex) { System.Windows.MessageBox.Show(Ex.Message + " FileRead()"); }
        }

        /// <summary>
        /// Shows the available database files instead of records, binding the same sorted list to
        /// both combos. It also resets the path box to "*" and the group fields to empty and "0".
        /// </summary>
        private void FillRootFiles()
        {
            string Path = GlobalFunction.SetDBPath + "/Data";
            // Only files with the `.db` extension directly in the `Data` folder are listed.
            // Subfolders are not searched.
            string[] FileNames = Directory.GetFiles(Path, "*.db");

            directoryEntries.Clear();
            foreach (string FileName in FileNames)
            {
                // The full path is split on backslashes and the last piece is the file name.
                // Everything from its first dot on is dropped, so `C:\App\Data\my.chart.db`
                // becomes `my`.
                string[] fNames = FileName.Split('\\');
                // Each entry gets the two-backslash prefix, matching the form `FileRead` stores in
                // `DispSubDirNamePath`.
                directoryEntries.Add(@"\\" + fNames[fNames.Length - 1].Split('.')[0]);
            }
            directoryEntries.Sort();

            IsLoadingRecord = true;
            nameComboBox.ItemsSource = null;
            nameComboBox.ItemsSource = directoryEntries;

            DirectoryCombo.ItemsSource = null;
            DirectoryCombo.ItemsSource = directoryEntries;

            IsLoadingRecord = false;
            // Marks the root-level view. `FileRead` sets this back to false once a file's records
            // are shown.
            isFirstLoad = true;
            PathTextBox.Text = "*";

            groupName = "";
            groupPath = "0";
        }

        /// <summary>
        /// Normalises a coordinate string of the form degrees, minutes, optional seconds and a
        /// trailing direction letter into `DD:MM:SS` plus that letter. For example, "12:5:30N"
        /// gives "12:05:30N" and "77%35E" gives "77:35:00E". Any parse error is swallowed and the
        /// values parsed so far are kept. Null or empty input therefore returns "00:00:00N".
        /// </summary>
        public string Check_LatLong(string str)
        {
            int dat1 = 0, dat2 = 0, dat3 = 0;
            char dir = 'N';
            string[] date;
            try
            {
                // The last character is always taken as the direction, whatever it is. The
                // remaining text is treated as the numbers.
                dir = Convert.ToChar(str.Substring(str.Length - 1, 1));
                // `%` serves as an alternative separator, but only when the string contains no
                // colon at all.
                if (!str.Contains(":"))
                    str = str.Replace('%', ':');

                // The direction letter is cut off before splitting, so "12:30:N" splits into "12",
                // "30" and an empty third field.
                date = str.Substring(0, str.Length - 1).Split(new[] { ':' });
                // One to three fields fill degrees, minutes and seconds, and missing parts become
                // zero. A fourth field is ignored. Five or more fields match no case and give
                // zeros with the original direction.
                switch (date.Length)
                {
                    case 1:
                        dat1 = Convert.ToInt32(date[0]);
                        dat2 = 0;
                        dat3 = 0;
                        break;

                    case 2:
                        dat1 = Convert.ToInt32(date[0]);
                        dat2 = Convert.ToInt32(date[1]);
                        dat3 = 0;
                        break;

                    case 3:
                        dat1 = Convert.ToInt32(date[0]);
                        dat2 = Convert.ToInt32(date[1]);
                        // An empty seconds field, as in "12:30:N", counts as zero instead of
                        // failing the conversion.
                        if (date[2] != "")
                            dat3 = Convert.ToInt32(date[2]);
                        else
                            dat3 = 0;
                        break;

                    // With four fields only the first three are used, the same as the three-field
                    // case.
                    case 4:
                        dat1 = Convert.ToInt32(date[0]);
                        dat2 = Convert.ToInt32(date[1]);
                        if (date[2] != "")
                            dat3 = Convert.ToInt32(date[2]);
                        else
                            dat3 = 0;
                        break;
                }
            }
            catch (Exception)
            {
            }
            // D2 pads each value to at least two digits, so 5 becomes "05". Values of 100 or more
            // keep all their digits.
            return string.Format("{0:D2}:{1:D2}:{2:D2}{3}", dat1, dat2, dat3, dir);
        }

        /// <summary>
        /// Applies a record's place data to the country, city, latitude, longitude, zone and
        /// time-correction controls. Every exception is swallowed, so a failure part way leaves the
        /// controls set so far in place.
        /// </summary>
        private void GetCountryOnCountryCode(string countrycode, string lat, string lon, string Sdt, string Sdt2, string stateName, string UTCOffset)
        {
            try
            {
                IsCountryLoading = true;
                // The loading flag is raised only while the selection is changed. `BirthPlace` is
                // then read from the combo's text after that selection.
                CountryCombo.SelectedItem = CountryRecords.GetCountryOnCountryCode(countrycode);
                IsCountryLoading = false;
                ActiveSet.CountryCode = countrycode;
                BirthPlace = CountryCombo.Text;
                SelectedCountryCode = countrycode;
                isCityLoading = true;
                StateCombo.ItemsSource = null;
                CityTextBox.Text = Sdt2;
                isCityLoading = false;
                // All three coordinate strings are normalised to `DD:MM:SS` plus a letter before
                // they are parsed into a `LatLongType`.
                lat = Check_LatLong(lat);
                lon = Check_LatLong(lon);
                Sdt = Check_LatLong(Sdt);

                LatLongType val = new LatLongType();

                val.StrToLatLongType(lat);
                // Any direction other than 'S' is forced to 'N', so an unknown or missing letter
                // shows as north. Longitude and zone below default to 'E' unless the letter is
                // 'W'.
                if (val.Direction != 'S')
                    val.Direction = 'N';
                LatitudeBox.Text = val.LatLongToStrShort();
                ChartData.LatitudeDirectionIndex = GlobalFunction.DirectionLbl(val.Direction);
                // The direction label comes from the `DirectionLabels` resource split into lines
                // and indexed by the direction index just stored.
                LatitudeDirectionBox.Text = ChartData.SplitLines(resourceManager.GetString("DirectionLabels"), ref resourceManager)[(int)ChartData.LatitudeDirectionIndex];

                val.StrToLatLongType(lon);
                if (val.Direction != 'W')
                    val.Direction = 'E';
                LongitudeBox2.Text = val.LatLongToStrShort();
                ChartData.LongitudeDirectionIndex = GlobalFunction.DirectionLbl(val.Direction);
                LongitudeDirectionBox.Text = ChartData.SplitLines(resourceManager.GetString("DirectionLabels"), ref resourceManager)[(int)ChartData.LongitudeDirectionIndex];
                // `LongitudeBox` is cleared here and later holds the state name when one is given,
                // as the code below shows.
                LongitudeBox.Text = "";
                ZoneBox.Text = "";
                val.StrToLatLongType(Sdt);
                if (val.Direction != 'W')
                    val.Direction = 'E';
                TimeZoneBox.Text = val.LatLongToStrShort();
                ChartData.ZoneDirectionIndex = GlobalFunction.DirectionLbl(val.Direction);
                DirectionLabelBox.Text = ChartData.SplitLines(resourceManager.GetString("DirectionLabels"), ref resourceManager)[(int)ChartData.ZoneDirectionIndex];

                // The state time correction is cleared before `GetCountryDataOnDisplay` runs. It
                // is set again only if the state data below supplies one.
                ActiveSet.StateTimeCorr = "";
                GetCountryDataOnDisplay();
                // With a state name, the state table for the country is loaded and the name is
                // resolved to a state code.
                if (stateName.Length > 0)
                {
                    StateLookup.InitializeStateArray(ActiveSet.CountryCode, 15026574);
                    BirthState = StateLookup.GetStateCodeOnStateName(stateName);
                    // If no code matches, the value is treated as a state code: it is turned into
                    // a name and looked up again. This way the record may hold either a state name
                    // or a state code.
                    if (BirthState == "")
                    {
                        stateName = StateLookup.GetStateNameOnStateCode(stateName);
                        BirthState = StateLookup.GetStateCodeOnStateName(stateName);
                    }

                    LongitudeBox.Text = stateName;
                    // The state is selected in `CityBox` only when that combo has items, with
                    // `isDirty` raised just around the selection.
                    if (LongitudeBox.Text != "" && CityBox.Items.Count > 0)
                    {
                        isDirty = true;
                        CityBox.SelectedItem = LongitudeBox.Text;
                        isDirty = false;
                    }

                    // State data is a `#`-separated string. Its first part is a zone that
                    // overrides the country zone shown above, and its second part becomes
                    // `StateTimeCorr`. With fewer than two parts the country values stay.
                    string SdtValue = StateLookup.GetStateData(LongitudeBox.Text);
                    string[] SdtValues = SdtValue.Split(new[] { '#' });
                    if (SdtValues.Length > 1)
                    {
                        val.StrToLatLongType(SdtValues[0]);
                        if (val.Direction != 'W')
                            val.Direction = 'E';
                        TimeZoneBox.Text = val.LatLongToStrShort();
                        ChartData.ZoneDirectionIndex = GlobalFunction.DirectionLbl(val.Direction);
                        ActiveSet.StateTimeCorr = SdtValues[1];
                    }
                }
                else
                {
                    // Without a state, the state time correction is cleared and `CityBox` loses
                    // its items.
                    ActiveSet.StateTimeCorr = "";
                    isDirty = true;
                    CityBox.ItemsSource = null;
                    isDirty = false;
                }

                // `Convert.ToChar` requires `UTCOffset` to be exactly one character. Anything else
                // throws, which the empty catch swallows, leaving the time-correction controls
                // unchanged.
                TimeCorrectionCombo.SelectedIndex = GlobalFunction.GetTCorListIndex(Convert.ToChar(UTCOffset));
                timeCorrectionValue = GlobalFunction.GetTCorValFromIndex(TimeCorrectionCombo.SelectedIndex);
                TimeCorrectionCode = UTCOffset;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Loads the record selected in `nameComboBox` into every field of the control. Afterwards
        /// it updates the active settings, the time correction and the enclosing print panel, in
        /// that order. Any failure is reported in a message box tagged " DisplayInfoDetails()".
        /// </summary>
        public void DisplayInfoDetails()
        {
            try
            {
                // The file name is recovered from the path box. For example, `\\Family` becomes
                // `\Family` after dropping the first character, splits into "" and "Family", and
                // index 1 gives `Family`. With "*" from `FillRootFiles` the split has one element,
                // so indexing throws and the catch reports it.
                var str = PathTextBox.Text.Substring(1);
                DataFileName = str.Split(new[] { '\\' })[1];
                System.Data.DataTable datatable;
                // A nonzero `CloudMode` reads the record through the cloud path, and otherwise
                // through the local database file.
                if (ChartData.CloudMode != 0)
                    datatable = DisplayInfo_ForCloud();
                else
                    datatable = DisplayInfo_ForLocal();
                // The first row is read directly, so a query with no rows throws here and ends in
                // the catch.
                subDirDetail = datatable.Rows[0]["SubDirDetail"].ToString();

                nameTextBox.Text = nameComboBox.SelectedItem.ToString();
                nameTextBox.CaretIndex = nameTextBox.Text.Length;
                nameTextBox.ScrollToEnd();
                nameTextBox.Focus();
                nameTextBox.SelectionStart = nameTextBox.Text.Length;
                // The detail string is comma-separated. Field 0 is the chart type, 1 the date, 2
                // the time, 3 the country code, 4 the state, 5 the city, 6 latitude, 7 longitude,
                // 8 the zone and 9 the time-correction code. At least ten fields are needed, or an
                // index throws.
                var strarray = subDirDetail.Split(new[] { ',' });
                // Date as day/month/year
                var dateParts = strarray[1].Split(new[] { '/' });
                // Time as hour:minute:second
                string[] timeParts = strarray[2].Split(new[] { ':' });

                IsLoadingDetails = true;

                dayTextBox.Text = Convert.ToInt32(dateParts[0]).ToString("00");
                monthTextBox.Text = Convert.ToInt32(dateParts[1]).ToString("00");

                // A negative year marks a BC date: the box shows its absolute value padded to four
                // digits, so -500 gives "0500" with `BCFlag` set.
                if (Convert.ToInt32(dateParts[2]) < 0)
                {
                    YearBox.Text = Math.Abs(Convert.ToInt32(dateParts[2])).ToString("0000");
                    ActiveSet.BCFlag = true;
                }
                else
                {
                    YearBox.Text = Convert.ToInt32(dateParts[2]).ToString("0000");
                    ActiveSet.BCFlag = false;
                }
                if (ActiveSet.BCFlag)
                    EraButton.Content = eraLabels[4];
                else
                    EraButton.Content = eraLabels[3];

                hourTextBox.Text = Convert.ToInt32(timeParts[0]).ToString("00");

                // The hour stays in 24-hour form in the box. Hours 12 to 23 pick meridiem index 1,
                // and the button label is taken one slot further along, so 14 gives index 1 and
                // label slot 2.
                meridiemIndex = Convert.ToInt32(hourTextBox.Text) > 11 ? 1 : 0;
                BirthMeridiemButton.Content = meridiemLabels[meridiemIndex + 1];

                minuteTextBox.Text = Convert.ToInt32(timeParts[1]).ToString("00");

                // Seconds are optional in the stored time. "10:30" shows seconds as "00".
                if (timeParts.Length == 3)
                    secondTextBox.Text = Convert.ToInt32(timeParts[2]).ToString("00");
                else
                    secondTextBox.Text = "00";

                IsLoadingDetails = false;

                // Arguments are passed out of field order: the city (field 5) goes to `Sdt2` and
                // the state (field 4) goes to `stateName`.
                GetCountryOnCountryCode(strarray[3], strarray[6], strarray[7], strarray[8], strarray[5], strarray[4], strarray[9]);
                // The chart type byte indexes `sexLabels` directly, so a value beyond that array
                // throws and is reported by the catch.
                chartType = Convert.ToByte(strarray[0]);
                DatabaseCreateButton.Content = sexLabels[chartType];
                CountryName = "";
                DetailLine2 = "";
                DetailLine3 = "";
                DetailFour = "";
                DetailFive = "";
                DetailLine6 = "";
                DetailLine7 = "";
                DetailEight = "";
                DetailLine9 = "";
                // The record's buffer is decoded into the nine detail strings and the decoded list
                // is cached in `DefaultInfoDictionary` under `entryNo`. If there is no row, a
                // cached entry for the same `entryNo` is decoded instead.
                if (datatable.Rows.Count > 0)
                {
                    ChartData.IdGenerator.getData_Buffer(datatable.Rows[0]["Buffer"].ToString());
                    CountryName = ChartData.IdGenerator.getData_Buffer_1;
                    DetailLine2 = ChartData.IdGenerator.getData_Buffer_2;
                    DetailLine3 = ChartData.IdGenerator.getData_Buffer_3;
                    DetailFour = ChartData.IdGenerator.getData_Buffer_Dispose;
                    DetailFive = ChartData.IdGenerator.getData_Buffer_5;
                    DetailLine6 = ChartData.IdGenerator.getData_Buffer_6;
                    DetailLine7 = ChartData.IdGenerator.getData_Buffer_7;
                    DetailEight = ChartData.IdGenerator.getData_Buffer_8;
                    DetailLine9 = ChartData.IdGenerator.getData_Buffer_9;

                    // The cache entry is replaced when present and added otherwise, so each
                    // `entryNo` keeps only the most recently loaded value.
                    if (ChartData.DefaultInfoDictionary.ContainsKey((int)entryNo))
                        ChartData.DefaultInfoDictionary[(int)entryNo] = ChartData.IdGenerator.A_setBufferData_ListStr();
                    else
                        ChartData.DefaultInfoDictionary.Add((int)entryNo, ChartData.IdGenerator.A_setBufferData_ListStr());
                }
                else if (ChartData.DefaultInfoDictionary.ContainsKey((int)entryNo))
                {
                    ChartData.IdGenerator.getData_Buffer(ChartData.DefaultInfoDictionary[(int)entryNo].ToString());
                    CountryName = ChartData.IdGenerator.getData_Buffer_1;
                    DetailLine2 = ChartData.IdGenerator.getData_Buffer_2;
                    DetailLine3 = ChartData.IdGenerator.getData_Buffer_3;
                    DetailFour = ChartData.IdGenerator.getData_Buffer_Dispose;
                    DetailFive = ChartData.IdGenerator.getData_Buffer_5;
                    DetailLine6 = ChartData.IdGenerator.getData_Buffer_6;
                    DetailLine7 = ChartData.IdGenerator.getData_Buffer_7;
                    DetailEight = ChartData.IdGenerator.getData_Buffer_8;
                    DetailLine9 = ChartData.IdGenerator.getData_Buffer_9;
                }
                // Database null becomes a 2-byte buffer and an empty value a 1-byte buffer. Both
                // are far below the 100-byte threshold below, so both fall back to the default
                // photo.
                if (System.DBNull.Value == datatable.Rows[0]["BufferImg"])
                {
                    imageBuffer = new byte[2];
                }
                else if (datatable.Rows[0]["BufferImg"].ToString() == "")
                {
                    imageBuffer = new byte[1];
                }
                else
                {
                    imageBuffer = (byte[])datatable.Rows[0]["BufferImg"];
                }

                BufferImgSaved = imageBuffer;
                // Only buffers longer than 100 bytes are decoded as images. In that case
                // `imageBuffer` and `BufferImgSaved` refer to the same array.
                if (imageBuffer.Length > 100)
                {
                    using (var ms = new MemoryStream(imageBuffer))
                    {
                        var bitmap = new Bitmap(ms);
                        BirthImage.Source = PageFinder.ToImageSource(bitmap);
                    }
                }
                else
                {
                    using (var ms = new MemoryStream(ChartData.DefaultPhoto))
                    {
                        var bitmap = new Bitmap(ms);
                        BirthImage.Source = PageFinder.ToImageSource(bitmap);
                    }

                    // For the default photo, both fields receive separate copies of
                    // `DefaultPhoto`, so changing one array leaves the other and the default
                    // unchanged.
                    imageBuffer = new byte[ChartData.DefaultPhoto.Length];
                    BufferImgSaved = new byte[ChartData.DefaultPhoto.Length];
                    for (long i = 0; i < ChartData.DefaultPhoto.Length; i++)
                    {
                        imageBuffer[i] = ChartData.DefaultPhoto[i];
                        BufferImgSaved[i] = ChartData.DefaultPhoto[i];
                    }
                }

                // The active settings are taken from the controls only after all of them have been
                // filled above. Running this earlier would capture the previous record.
                SetActiveVarsFromControls();
                ChartData.LoadDefaultInfo = false;
                CheckTimeCorrection();
                SetDefaultInfo();
                LoadInfoandResearchDetails();
            }
            catch (Exception Ex) { System.Windows.MessageBox.Show(Ex.Message + " DisplayInfoDetails()"); }
        }

        /// <summary>
        /// Returns the `SubDirDetail`, `Buffer` and `BufferImg` columns of the selected record in
        /// the current file and `DirNo`. Single quotes in the name are doubled so the name stays
        /// inside the SQL string literal.
        /// </summary>
        private System.Data.DataTable DisplayInfo_ForLocal()
        {
            var path = "Select SubDirDetail,Buffer,BufferImg from LeoPalmData where DirNo=" + DirNo + " and SubDirName like '" + nameComboBox.SelectedItem.ToString().Replace("'", "''") + "'";
            var datatable = DBModule.GetDataTable(path, "Data\\" + DataFileName, false);
            return datatable;
        }

        /// <summary>
        /// Returns the query stored by `LoadInfoandResearchDetails` when the control isn't hosted
        /// directly in a `StackPanel`.
        /// </summary>
        public string GetQueryText()
        {
            return queryText;
        }

        /// <summary>
        /// Stores the query text returned by `GetQueryText`. It is set by
        /// `LoadInfoandResearchDetails`.
        /// </summary>
        public void SetQueryText(string query)
        {
            this.queryText = query;
        }

        public string GetDataFilePath()
        {
            return dataFilePath;
        }

        public void SetDataFilePath(string path)
        {
            this.dataFilePath = path;
        }

        /// <summary>
        /// When the control's parent is exactly a `StackPanel`, it copies the detail lines to the
        /// ancestor `PrintControl` and has that panel load the selected record's full row.
        /// Otherwise it only stores that query and the data file path for callers to fetch later.
        /// </summary>
        private void LoadInfoandResearchDetails()
        {
            // The type test is exact equality, so a parent of a type derived from `StackPanel`
            // takes the else branch.
            if (this.Parent != null && this.Parent.GetType() == typeof(StackPanel))
            {
                PrintControl parentActivePanel = PageFinder.FindAncestor<PrintControl>(this);
                parentActivePanel.subTitleTextBox.Text = DetailLine2;
                parentActivePanel.contentTextTwo.Text = DetailLine3;
                parentActivePanel.titleTextBox.Text = CountryName;
                parentActivePanel.contentTextThree.Text = DetailFive;
                parentActivePanel.contentTextFour.Text = DetailLine6;
                parentActivePanel.timeTextBox.Text = DetailLine7;
                parentActivePanel.contentTextFive.Text = DetailEight;
                parentActivePanel.contentTextSix.Text = DetailLine9;

                // The panel's dictionary is copied into `ResearchData` before `FillDictionary`
                // runs, so `ResearchData` holds the contents from before this record.
                ResearchData = new Dictionary<string, string>(parentActivePanel.datadictionary);
                parentActivePanel.FillDictionary("Select * from LeoPalmData where DirNo=" + DirNo + " and SubDirName like '" + nameComboBox.SelectedItem.ToString().Replace("'", "''") + "'", "Data\\" + DataFileName);
            }
            else
            {
                // The query is the same one the panel branch passes to `FillDictionary`, kept here
                // with its path for later use.
                SetQueryText("Select * from LeoPalmData where DirNo=" + DirNo + " and SubDirName like '" + nameComboBox.SelectedItem.ToString().Replace("'", "''") + "'");
                SetDataFilePath("Data\\" + DataFileName);
            }
        }

        /// <summary>
        /// Copies the current detail lines into the ancestor `PrintControl`'s text boxes, but only
        /// when the parent is exactly a `StackPanel`. In any other host it does nothing.
        /// </summary>
        private void SetDefaultInfo()
        {
            if (this.Parent != null && this.Parent.GetType() == typeof(StackPanel))
            {
                PrintControl parentActivePanel = PageFinder.FindAncestor<PrintControl>(this);
                parentActivePanel.subTitleTextBox.Text = DetailLine2;
                parentActivePanel.contentTextTwo.Text = DetailLine3;
                parentActivePanel.titleTextBox.Text = CountryName;
                parentActivePanel.contentTextThree.Text = DetailFive;
                parentActivePanel.contentTextFour.Text = DetailLine6;
                parentActivePanel.timeTextBox.Text = DetailLine7;
                parentActivePanel.contentTextFive.Text = DetailEight;
                parentActivePanel.contentTextSix.Text = DetailLine9;
            }
        }

        /// <summary>
        /// Reloads only the selected record's buffer details and photo, without touching the date,
        /// time or place fields. It then updates `ActiveSet.img` and the print panel.
        /// </summary>
        private void DisplayImage()
        {
            try
            {
                // With no selected record there is nothing to query, so the method returns and
                // leaves all fields as they were.
                if (nameComboBox.SelectedItem == null)
                    return;

                var Path = "Select BufferImg,Buffer from LeoPalmData where DirNo=" + DirNo + " and SubDirName like '" + nameComboBox.SelectedItem.ToString().Replace("'", "''") + "'";
                System.Data.DataTable datatable = DBModule.GetDataTable(Path, "Data\\" + DataFileName, false);

                CountryName = "";
                DetailLine2 = "";
                DetailLine3 = "";
                DetailFour = "";
                DetailFive = "";
                DetailLine6 = "";
                DetailLine7 = "";
                DetailEight = "";
                DetailLine9 = "";

                // Unlike `DisplayInfoDetails`, an empty result is handled here: the detail lines
                // stay empty unless `DefaultInfoDictionary` holds an entry for `entryNo`.
                if (datatable.Rows.Count > 0)
                {
                    ChartData.IdGenerator.getData_Buffer(datatable.Rows[0]["Buffer"].ToString());
                    CountryName = ChartData.IdGenerator.getData_Buffer_1;
                    DetailLine2 = ChartData.IdGenerator.getData_Buffer_2;
                    DetailLine3 = ChartData.IdGenerator.getData_Buffer_3;
                    DetailFour = ChartData.IdGenerator.getData_Buffer_Dispose;
                    DetailFive = ChartData.IdGenerator.getData_Buffer_5;
                    DetailLine6 = ChartData.IdGenerator.getData_Buffer_6;
                    DetailLine7 = ChartData.IdGenerator.getData_Buffer_7;
                    DetailEight = ChartData.IdGenerator.getData_Buffer_8;
                    DetailLine9 = ChartData.IdGenerator.getData_Buffer_9;

                    if (ChartData.DefaultInfoDictionary.ContainsKey((int)entryNo))
                        ChartData.DefaultInfoDictionary[(int)entryNo] = ChartData.IdGenerator.A_setBufferData_ListStr();
                    else
                        ChartData.DefaultInfoDictionary.Add((int)entryNo, ChartData.IdGenerator.A_setBufferData_ListStr());
                }
                else if (ChartData.DefaultInfoDictionary.ContainsKey((int)entryNo))
                {
                    ChartData.IdGenerator.getData_Buffer(ChartData.DefaultInfoDictionary[(int)entryNo].ToString());
                    CountryName = ChartData.IdGenerator.getData_Buffer_1;
                    DetailLine2 = ChartData.IdGenerator.getData_Buffer_2;
                    DetailLine3 = ChartData.IdGenerator.getData_Buffer_3;
                    DetailFour = ChartData.IdGenerator.getData_Buffer_Dispose;
                    DetailFive = ChartData.IdGenerator.getData_Buffer_5;
                    DetailLine6 = ChartData.IdGenerator.getData_Buffer_6;
                    DetailLine7 = ChartData.IdGenerator.getData_Buffer_7;
                    DetailEight = ChartData.IdGenerator.getData_Buffer_8;
                    DetailLine9 = ChartData.IdGenerator.getData_Buffer_9;
                }

                // Use the stored image when present, else the default photo
                if (datatable.Rows.Count == 0 || System.DBNull.Value == datatable.Rows[0]["BufferImg"])
                {
                    // A missing row is treated like a database null, and so it falls back to the
                    // default photo.
                    imageBuffer = new byte[2];
                }
                else if (datatable.Rows[0]["BufferImg"].ToString() == "")
                {
                    imageBuffer = new byte[1];
                }
                else
                {
                    imageBuffer = (byte[])datatable.Rows[0]["BufferImg"];
                }

                // As in `DisplayInfoDetails`, a buffer longer than 100 bytes is shared by both
                // fields, while the default photo is copied separately into each.
                BufferImgSaved = imageBuffer;
                if (imageBuffer.Length > 100)
                {
                    using (var ms = new MemoryStream(imageBuffer))
                    {
                        var bitmap = new Bitmap(ms);
                        BirthImage.Source = PageFinder.ToImageSource(bitmap);
                    }
                }
                else
                {
                    using (var ms = new MemoryStream(ChartData.DefaultPhoto))
                    {
                        var bitmap = new Bitmap(ms);
                        BirthImage.Source = PageFinder.ToImageSource(bitmap);
                    }

                    imageBuffer = new byte[ChartData.DefaultPhoto.Length];
                    BufferImgSaved = new byte[ChartData.DefaultPhoto.Length];
                    for (long i = 0; i < ChartData.DefaultPhoto.Length; i++)
                    {
                        imageBuffer[i] = ChartData.DefaultPhoto[i];
                        BufferImgSaved[i] = ChartData.DefaultPhoto[i];
                    }
                }
                // `ActiveSet.img` is rebuilt from whichever image was just displayed, either the
                // record's photo or the default one.
                ActiveSet.img = PageFinder.ToBitmap(BirthImage.Source as BitmapSource);

                // The print panel is updated only after the detail lines and image are set, so it
                // receives this record's values.
                SetDefaultInfo();
                LoadInfoandResearchDetails();
            }
            catch (Exception Ex)
            {
                System.Windows.MessageBox.Show(Ex.Message + " DisplayInfoDetails()");
            }
        }
    }
}

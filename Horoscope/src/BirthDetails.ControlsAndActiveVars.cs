/*
 * Moves one birth record between the shared ActiveSet object and the BirthDetails form controls,
 * in both directions. Four loaders fill the form from ActiveSet: a full refresh, a place-only
 * refresh, a load-time fill, and a fill that also re-runs the city lookup.
 * SetActiveVarsFromControls does the reverse: it parses the text boxes back into ActiveSet after a
 * longitude/zone sanity check. Several loaders raise a loading flag around programmatic control
 * changes and lower it straight after. FileReadOnDirNo refills the name and directory combo boxes
 * from the database rows for the current DirNo.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for BirthDetails.xaml
    /// </summary>
    public sealed partial class BirthDetails : UserControl
    {
        /// <summary>
        /// Refreshes every section of the form from ActiveSet: group path, name, identifiers,
        /// captions, country and state, city, date, time, coordinates, time correction, photo and
        /// chart-type label. Unlike the two ActiveSetVars loaders, it does not copy ActiveSet.Sex
        /// into chartType, so the chart-type caption at the end uses whatever chartType already
        /// holds. It also leaves isEditMode untouched.
        /// </summary>
        internal void SetControlsFromVars()
        {
            try
            {
                // After the text is set, the caret and selection start are placed at the end and
                // the box is scrolled so the tail of a long path stays visible. Because
                // nameTextBox is focused a few lines later, keyboard focus finishes on the name
                // box, not here.
                PathTextBox. Text = ActiveSet.GroupName;
                PathTextBox.CaretIndex = PathTextBox.Text.Length;
                PathTextBox.ScrollToEnd();
                PathTextBox.Focus();
                PathTextBox.SelectionStart = PathTextBox.Text.Length;

                // IsLoadingRecord is true only while nameComboBox is unbound, so anything that
                // reads the flag during that change sees true. The list is cleared here;
                // FileReadOnDirNo is what fills it again.
                IsLoadingRecord = true;
                nameComboBox.ItemsSource = null;
                IsLoadingRecord = false;

                // Same end-of-text caret, scroll and focus treatment as the path box.
                nameTextBox. Text = ActiveSet.Name;
                nameTextBox.CaretIndex = nameTextBox.Text.Length;
                nameTextBox.ScrollToEnd();
                nameTextBox.Focus();
                nameTextBox.SelectionStart = nameTextBox.Text.Length;

                // These fields hold the record's identifiers and group path while the form is
                // open. SetActiveVarsFromControls copies them back into ActiveSet, so they must
                // match the record being displayed.
                PersonName= ActiveSet.GroupName;
                selectedGroupId = ActiveSet.GroupId;
                selectedSubGroupId= ActiveSet.CustId;
                SelectedCountryCode= ActiveSet.CountryCode;
                BirthState = ActiveSet.StateCode;
                DirNo = ActiveSet.GroupId;
                groupPath= ActiveSet.GroupPathArray;
                groupName = ActiveSet.GroupName;

                // Each caption is the first segment (index 0) of the expanded resource string for
                // that key.
                LocationBrowseButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Name"), ref resourceManager)[0];
                DatabaseOpenButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Date"), ref resourceManager)[0];
                DatabaseBrowseButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Time"), ref resourceManager)[0];
                CountryButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("City"), ref resourceManager)[0];
                SexButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Country"), ref resourceManager)[0];

                // IsCountryLoading is true only while the country text is assigned, then cleared
                // again before the state text is written.
                IsCountryLoading = true;
                CountryCombo.Text = ActiveSet.Country;
                IsCountryLoading = false;
                LongitudeBox.Text = ActiveSet.State;


                // Begin State
                if (StateLookup.CountryCode.Contains(ActiveSet.CountryCode))
                {
                    // The state table for this country code is built first, because GetStateName
                    // on the next lines reads from it. The branch is only taken for codes that
                    // StateLookup.CountryCode contains.
                    StateLookup.InitializeStateArray(ActiveSet.CountryCode, 15026574);

                    isDirty = true;
                    // ItemsSource is cleared before it is reassigned so the combo box rebinds even
                    // when the same collection comes back. isDirty stays true across the whole
                    // rebind and selection, and is reset afterwards.
                    this.CityBox.ItemsSource = null;
                    this.CityBox.ItemsSource = StateLookup.GetStateName();
                    this.CityBox.SelectedItem = ActiveSet.State;
                    isDirty = false;
                }
                else
                {
                    // For a country with no state table, the state list is left empty. The state
                    // text already written to LongitudeBox still shows the stored value.
                    isDirty = true;
                    this.CityBox.ItemsSource = null;
                    isDirty = false;
                }
                // End State

                ZoneBox.Text = ActiveSet.District;

                // isCityLoading covers clearing StateCombo and writing the stored city name, and
                // is lowered right after.
                isCityLoading = true;
                StateCombo.ItemsSource = null;
                CityTextBox.Text = ActiveSet.City;
                isCityLoading = false;

                // Date of Birth
                IsLoadingDetails = true;

                // Day and month are zero-padded to two digits, so day 5 shows as "05".
                dayTextBox.Text = ActiveSet.DOB.Day.ToString("00");
                monthTextBox.Text = ActiveSet.DOB.Month.ToString("00");

                // Years of zero or less are shown as a positive count with the era button
                // switched. Year 0 shows as 0001 and year -99 shows as 0100, using 1 minus the
                // year. BCFlag is set here so that SetActiveVarsFromControls applies the reverse
                // conversion when saving.
                if (ActiveSet.DOB.Year<= 0)
                {
                    YearBox.Text = (1 - ActiveSet.DOB.Year).ToString("0000");
                    ActiveSet.BCFlag = true;
                    EraButton.Content = eraLabels[4];
                }
                else
                {
                    YearBox.Text = ActiveSet.DOB.Year.ToString("0000");
                    ActiveSet.BCFlag = false;
                    EraButton.Content = eraLabels[3];
                }

                // Time of Birth
                hourTextBox.Text = ActiveSet.TOB.Hour.ToString("00");
                // The hour box keeps the 24-hour value; only the button label depends on it. Hours
                // 0 to 11 pick meridiemLabels[1] and hours 12 to 23 pick meridiemLabels[2]. For
                // example, 14:30 shows "14" with the second label.
                meridiemIndex = ActiveSet.TOB.Hour <= 11 ? 0 : 1;
                BirthMeridiemButton.Content = meridiemLabels[meridiemIndex + 1];
                minuteTextBox.Text = ActiveSet.TOB.Minute.ToString("00");
                secondTextBox.Text = ActiveSet.TOB.Second.ToString("00");

                IsLoadingDetails = false;

                // Place of Birth
                LatitudeBox.Text = ActiveSet.Latitude.LatLongToStrShort();
                LongitudeBox2.Text = ActiveSet.Longitude.LatLongToStrShort();
                ZoneValueBox.Text = ActiveSet.Zone.LatLongToStrShort();

                // The direction of each coordinate is converted by DirectionLbl into an index held
                // in GlobalState. That index selects the direction label further down, and it is
                // read back when the form is saved.
                GlobalState.LatitudeDirection = DallaRa.GlobalFunction.DirectionLbl(ActiveSet.Latitude.Direction);
                GlobalState.LongitudeDirection = DallaRa.GlobalFunction.DirectionLbl(ActiveSet.Longitude.Direction);
                GlobalState.ZoneDirection = DallaRa.GlobalFunction.DirectionLbl(ActiveSet.Zone.Direction);

                // Convert.ToChar(string) throws unless TCorString holds exactly one character. In
                // that case the catch below reports the error and every assignment after this line
                // is skipped.
                TimeCorrectionCombo.SelectedIndex = DallaRa.GlobalFunction.GetTCorListIndex(Convert.ToChar(ActiveSet.TCorString));

                // With no stored photo, the previous image stays on screen. The load variants
                // instead show a default image built from GlobalState.DefaultPhoto.
                if (ActiveSet.img!= null)
                {
                    BirthImage.Source = ArrayHelpers.ToImageSource(ActiveSet.img);
                }

                CityButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("State"), ref resourceManager)[0];
                LatitudeButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("District"), ref resourceManager)[0];
                TimeCorrectionButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("TimeCorrection"), ref resourceManager)[0];
                ZoneCaptionButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Zone"), ref resourceManager)[0];
                CityPickButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Latitude"), ref resourceManager)[0];
                ZoneButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Longitude"), ref resourceManager)[0];

                // The same DirectionLabels resource is expanded once per coordinate, and the
                // stored direction index picks which segment each box shows.
                LatitudeDirectionBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[GlobalState.LatitudeDirection];
                LongitudeDirectionBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[GlobalState.LongitudeDirection];
                DirectionLabelBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[GlobalState.ZoneDirection];

                // chartType is used as the index into the expanded AstroShortSexNm segments, so it
                // must fall within the number of segments that resource yields.
                DatabaseCreateButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroShortSexNm"), ref resourceManager)[chartType];
            }
            catch (System.Exception ex)
            {
                // Any exception ends the refresh at the failing step. Controls already set keep
                // their new values, and the method name is appended to the message shown.
                MessageBox.Show(ex.Message +" SetControlsFromVars()");
            }
        }

        /// <summary>
        /// Refreshes only the place part of the form from ActiveSet: country and state codes,
        /// country, state list, district, city, coordinates, directions, time correction, photo and
        /// the place captions. Name, group, date, time and the chart-type caption are left as they
        /// are.
        /// </summary>
        internal void SetCityControlsFromVars()
        {
            try
            {
                SelectedCountryCode = ActiveSet.CountryCode;
                BirthState = ActiveSet.StateCode;

                IsCountryLoading = true;
                CountryCombo.Text = ActiveSet.Country;
                IsCountryLoading = false;
                LongitudeBox.Text = ActiveSet.State;


                // Begin State
                if (StateLookup.CountryCode.Contains(ActiveSet.CountryCode))
                {
                    StateLookup.InitializeStateArray(ActiveSet.CountryCode, 15026574);

                    isDirty = true;
                    this.CityBox.ItemsSource = null;
                    this.CityBox.ItemsSource = StateLookup.GetStateName();
                    this.CityBox.SelectedItem = ActiveSet.State;
                    isDirty = false;
                }
                else
                {
                    isDirty = true;
                    this.CityBox.ItemsSource = null;
                    isDirty = false;
                }
                // End State

                ZoneBox.Text = ActiveSet.District;

                isCityLoading = true;
                StateCombo.ItemsSource = null;
                CityTextBox.Text = ActiveSet.City;
                isCityLoading = false;

                // Place of Birth
                LatitudeBox.Text = ActiveSet.Latitude.LatLongToStrShort();
                LongitudeBox2.Text = ActiveSet.Longitude.LatLongToStrShort();
                ZoneValueBox.Text = ActiveSet.Zone.LatLongToStrShort();

                GlobalState.LatitudeDirection = DallaRa.GlobalFunction.DirectionLbl(ActiveSet.Latitude.Direction);
                GlobalState.LongitudeDirection = DallaRa.GlobalFunction.DirectionLbl(ActiveSet.Longitude.Direction);
                GlobalState.ZoneDirection = DallaRa.GlobalFunction.DirectionLbl(ActiveSet.Zone.Direction);

                TimeCorrectionCombo.SelectedIndex = DallaRa.GlobalFunction.GetTCorListIndex(Convert.ToChar(ActiveSet.TCorString));

                // When the record has no photo, the image already on screen is kept.
                if (ActiveSet.img != null)
                {
                    BirthImage.Source = ArrayHelpers.ToImageSource(ActiveSet.img);
                }

                CityButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("State"), ref resourceManager)[0];
                LatitudeButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("District"), ref resourceManager)[0];
                TimeCorrectionButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("TimeCorrection"), ref resourceManager)[0];
                ZoneCaptionButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Zone"), ref resourceManager)[0];
                CityPickButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Latitude"), ref resourceManager)[0];
                ZoneButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Longitude"), ref resourceManager)[0];

                LatitudeDirectionBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[GlobalState.LatitudeDirection];
                LongitudeDirectionBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[GlobalState.LongitudeDirection];
                DirectionLabelBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[GlobalState.ZoneDirection];
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + " SetControlsFromVars()");
            }
        }

        /// <summary>
        /// Fills the whole form from ActiveSet when a record is first shown. It differs from
        /// SetControlsFromVars in four ways: it takes chartType from ActiveSet.Sex, leaves the
        /// state list empty, clears CityData.gCode, and shows the default photo when the record has
        /// none.
        /// </summary>
        internal void SetControlsFromActiveSetVarsOnLoad()
        {
            try
            {
                // BirthDetails Control
                isEditMode = false;
                // isEditMode is false only while the path box is filled, scrolled and focused, and
                // is set back to true before the name box is touched.
                PathTextBox.Text = ActiveSet.GroupName;
                PathTextBox.CaretIndex = PathTextBox.Text.Length;
                PathTextBox.ScrollToEnd();
                PathTextBox.Focus();
                PathTextBox.SelectionStart = PathTextBox.Text.Length;
                isEditMode = true;

                nameTextBox.Text = ActiveSet.Name;
                nameTextBox.CaretIndex = nameTextBox.Text.Length;
                nameTextBox.ScrollToEnd();
                nameTextBox.Focus();
                nameTextBox.SelectionStart = nameTextBox.Text.Length;

                PersonName = ActiveSet.GroupName;
                selectedGroupId = ActiveSet.GroupId;
                selectedSubGroupId = ActiveSet.CustId;
                SelectedCountryCode = ActiveSet.CountryCode;
                BirthState = ActiveSet.StateCode;
                // chartType is refreshed from the record here, so the chart-type caption at the
                // end matches the loaded record.
                chartType = ActiveSet.Sex;
                DirNo = selectedGroupId;
                groupPath = ActiveSet.GroupPathArray;
                groupName = ActiveSet.GroupName;

                LocationBrowseButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Name"), ref resourceManager)[0];
                DatabaseOpenButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Date"), ref resourceManager)[0];
                DatabaseBrowseButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Time"), ref resourceManager)[0];
                CountryButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("City"), ref resourceManager)[0];
                SexButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Country"), ref resourceManager)[0];

                IsCountryLoading = true;
                CountryCombo.Text = ActiveSet.Country;
                IsCountryLoading = false;
                LongitudeBox.Text = ActiveSet.State;

                // Start State
                isDirty = true;
                // The state list is emptied without consulting StateLookup, so only the stored
                // state text in LongitudeBox is shown after loading.
                this.CityBox.ItemsSource = null;
                isDirty = false;
                // End State

                ZoneBox.Text = ActiveSet.District;

                isCityLoading = true;
                StateCombo.ItemsSource = null;
                // CityData.gCode is reset before the city text is written while isCityLoading is
                // raised.
                CityData.gCode = "";
                CityTextBox.Text = ActiveSet.City;
                isCityLoading = false;

                // Date of Birth
                IsLoadingDetails = true;

                dayTextBox.Text = ActiveSet.DOB.Day.ToString("00");
                monthTextBox.Text = ActiveSet.DOB.Month.ToString("00");

                if (ActiveSet.DOB.Year <= 0)
                {
                    YearBox.Text = (1 - ActiveSet.DOB.Year).ToString("0000");
                    ActiveSet.BCFlag = true;
                    EraButton.Content = eraLabels[4];
                }
                else
                {
                    YearBox.Text = ActiveSet.DOB.Year.ToString("0000");
                    ActiveSet.BCFlag = false;
                    EraButton.Content = eraLabels[3];
                }

                // Time of Birth
                hourTextBox.Text = ActiveSet.TOB.Hour.ToString("00");
                meridiemIndex = ActiveSet.TOB.Hour <= 11 ? 0 : 1;
                BirthMeridiemButton.Content = meridiemLabels[meridiemIndex + 1];
                minuteTextBox.Text = ActiveSet.TOB.Minute.ToString("00");
                secondTextBox.Text = ActiveSet.TOB.Second.ToString("00");

                IsLoadingDetails = false;

                // Place of Birth
                LatitudeBox.Text = ActiveSet.Latitude.LatLongToStrShort();
                LongitudeBox2.Text = ActiveSet.Longitude.LatLongToStrShort();
                ZoneValueBox.Text = ActiveSet.Zone.LatLongToStrShort();

                GlobalState.LatitudeDirection = DallaRa.GlobalFunction.DirectionLbl(ActiveSet.Latitude.Direction);
                GlobalState.LongitudeDirection = DallaRa.GlobalFunction.DirectionLbl(ActiveSet.Longitude.Direction);
                GlobalState.ZoneDirection = DallaRa.GlobalFunction.DirectionLbl(ActiveSet.Zone.Direction);

                TimeCorrectionCombo.SelectedIndex = DallaRa.GlobalFunction.GetTCorListIndex(Convert.ToChar(ActiveSet.TCorString));

                if (ActiveSet.img == null)
                {
                    // The default photo bytes are wrapped in a stream, and a GDI+ bitmap is built
                    // from it. The bitmap is converted inside the using block because a GDI+
                    // bitmap needs its source stream open while it is read; the stream is disposed
                    // once the conversion returns.
                    using (MemoryStream ImageDataStream = new MemoryStream(GlobalState.DefaultPhoto))
                    {
                        System.Drawing.Bitmap ImageFile = new System.Drawing.Bitmap(ImageDataStream);
                        BirthImage.Source = ArrayHelpers.ToImageSource(ImageFile);
                    }
                }
                else
                {
                    BirthImage.Source = ArrayHelpers.ToImageSource(ActiveSet.img);
                }

                CityButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("State"), ref resourceManager)[0];
                LatitudeButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("District"), ref resourceManager)[0];
                TimeCorrectionButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("TimeCorrection"), ref resourceManager)[0];
                ZoneCaptionButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Zone"), ref resourceManager)[0];
                CityPickButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Latitude"), ref resourceManager)[0];
                ZoneButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Longitude"), ref resourceManager)[0];

                LatitudeDirectionBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[GlobalState.LatitudeDirection];
                LongitudeDirectionBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[GlobalState.LongitudeDirection];
                DirectionLabelBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[GlobalState.ZoneDirection];

                DatabaseCreateButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroShortSexNm"), ref resourceManager)[chartType];

            }
            catch (System.Exception ex)
            {
                // Reports the error with the method label and leaves the remaining controls as
                // they were.
                MessageBox.Show(ex.Message + " SetControlsFromActiveSetVars()");
            }
        }

        /// <summary>
        /// Same as the load-time fill, except that it also runs the city focus handler and the
        /// state/district lookup for the stored city while isCityLoading is true.
        /// </summary>
        internal void SetControlsFromActiveSetVars()
        {
            try
            {
                // BirthDetails Control
                isEditMode = false;
                PathTextBox.Text = ActiveSet.GroupName;
                PathTextBox.CaretIndex = PathTextBox.Text.Length;
                PathTextBox.ScrollToEnd();
                PathTextBox.Focus();
                PathTextBox.SelectionStart = PathTextBox.Text.Length;
                isEditMode = true;

                nameTextBox.Text = ActiveSet.Name;
                nameTextBox.CaretIndex = nameTextBox.Text.Length;
                nameTextBox.ScrollToEnd();
                nameTextBox.Focus();
                nameTextBox.SelectionStart = nameTextBox.Text.Length;

                PersonName = ActiveSet.GroupName;
                selectedGroupId = ActiveSet.GroupId;
                selectedSubGroupId = ActiveSet.CustId;
                SelectedCountryCode = ActiveSet.CountryCode;
                BirthState = ActiveSet.StateCode;
                chartType = ActiveSet.Sex;
                DirNo = selectedGroupId;
                groupPath = ActiveSet.GroupPathArray;
                groupName = ActiveSet.GroupName;

                LocationBrowseButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Name"), ref resourceManager)[0];
                DatabaseOpenButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Date"), ref resourceManager)[0];
                DatabaseBrowseButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Time"), ref resourceManager)[0];
                CountryButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("City"), ref resourceManager)[0];
                SexButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Country"), ref resourceManager)[0];

                IsCountryLoading = true;
                CountryCombo.Text = ActiveSet.Country;
                IsCountryLoading = false;
                LongitudeBox.Text = ActiveSet.State;

                // Start State
                isDirty = true;
                this.CityBox.ItemsSource = null;
                isDirty = false;
                // End State

                ZoneBox.Text = ActiveSet.District;

                isCityLoading = true;
                StateCombo.ItemsSource = null;
                CityData.gCode = "";
                CityTextBox.Text = ActiveSet.City;
                // The focus handler is called directly with null sender and arguments, so it must
                // not depend on either. GetStateDistrictOnCity then runs for the city just written
                // to CityTextBox, still inside the isCityLoading window.
                cmbCity_GotFocus(null, null);
                GetStateDistrictOnCity();
                isCityLoading = false;

                // Date of Birth
                IsLoadingDetails = true;

                dayTextBox.Text = ActiveSet.DOB.Day.ToString("00");
                monthTextBox.Text = ActiveSet.DOB.Month.ToString("00");

                if (ActiveSet.DOB.Year <= 0)
                {
                    YearBox.Text = (1 - ActiveSet.DOB.Year).ToString("0000");
                    ActiveSet.BCFlag = true;
                    EraButton.Content = eraLabels[4];
                }
                else
                {
                    YearBox.Text = ActiveSet.DOB.Year.ToString("0000");
                    ActiveSet.BCFlag = false;
                    EraButton.Content = eraLabels[3];
                }

                // Time of Birth
                hourTextBox.Text = ActiveSet.TOB.Hour.ToString("00");
                meridiemIndex = ActiveSet.TOB.Hour <= 11 ? 0 : 1;
                BirthMeridiemButton.Content = meridiemLabels[meridiemIndex + 1];
                minuteTextBox.Text = ActiveSet.TOB.Minute.ToString("00");
                secondTextBox.Text = ActiveSet.TOB.Second.ToString("00");

                IsLoadingDetails = false;

                // Place of Birth
                LatitudeBox.Text = ActiveSet.Latitude.LatLongToStrShort();
                LongitudeBox2.Text = ActiveSet.Longitude.LatLongToStrShort();
                ZoneValueBox.Text = ActiveSet.Zone.LatLongToStrShort();

                GlobalState.LatitudeDirection = DallaRa.GlobalFunction.DirectionLbl(ActiveSet.Latitude.Direction);
                GlobalState.LongitudeDirection = DallaRa.GlobalFunction.DirectionLbl(ActiveSet.Longitude.Direction);
                GlobalState.ZoneDirection = DallaRa.GlobalFunction.DirectionLbl(ActiveSet.Zone.Direction);

                TimeCorrectionCombo.SelectedIndex = DallaRa.GlobalFunction.GetTCorListIndex(Convert.ToChar(ActiveSet.TCorString));

                if (ActiveSet.img == null)
                {
                    using (MemoryStream ImageDataStream = new MemoryStream(GlobalState.DefaultPhoto))
                    {
                        System.Drawing.Bitmap ImageFile = new System.Drawing.Bitmap(ImageDataStream);
                        BirthImage.Source = ArrayHelpers.ToImageSource(ImageFile);
                    }
                }
                else
                {
                    BirthImage.Source = ArrayHelpers.ToImageSource(ActiveSet.img);
                }

                CityButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("State"), ref resourceManager)[0];
                LatitudeButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("District"), ref resourceManager)[0];
                TimeCorrectionButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("TimeCorrection"), ref resourceManager)[0];
                ZoneCaptionButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Zone"), ref resourceManager)[0];
                CityPickButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Latitude"), ref resourceManager)[0];
                ZoneButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("Longitude"), ref resourceManager)[0];

                LatitudeDirectionBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[GlobalState.LatitudeDirection];
                LongitudeDirectionBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[GlobalState.LongitudeDirection];
                DirectionLabelBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[GlobalState.ZoneDirection];

                DatabaseCreateButton.Content = GlobalState.ExpandTemplateSegments(resourceManager.GetString("AstroShortSexNm"), ref resourceManager)[chartType];

            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message + " SetControlsFromActiveSetVars()");
            }
        }

        /// <summary>
        /// Returns the control's top-left corner in screen coordinates expressed in
        /// device-independent units.
        /// </summary>
        private Point GetControlPosition(UserControl c)
        {

            // Translate the control's location to screen.
            Point ret = c.PointToScreen(new Point(0, 0));
            // PointToScreen and FromVisual both need the control to be connected to a presentation
            // source, that is, shown in a window. Otherwise PointToScreen throws, and a null
            // source would fail on the next line.
            PresentationSource source = PresentationSource.FromVisual(c);
            // PointToScreen yields device pixels, and TransformFromDevice scales them back to WPF
            // units. At 144 DPI (scale 1.5), a screen point of (300, 150) becomes (200, 100).
            return source.CompositionTarget.TransformFromDevice.Transform(ret);
        }

        /// <summary>
        /// Copies the form's values into ActiveSet, but only after a longitude/zone plausibility
        /// check. isValidInput is false only when the user declines the warning. Parsing errors go
        /// to the catch instead, and any fields already written stay written.
        /// </summary>
        private void SetActiveVarsFromControls()
        {
            // A scratch SetClass parses longitude, latitude and zone for the check, so ActiveSet
            // is not modified when the user backs out.
            DallaRa.SetClass SCls = new DallaRa.SetClass();
            try
            {
                // Each coordinate is parsed from the box text followed by ":" and the direction
                // text that DirectionLbl produces from the stored direction index.
                SCls.Longitude.StrToLatLongType(LongitudeBox2.Text + ":" + DallaRa.GlobalFunction.DirectionLbl(GlobalState.LongitudeDirection));
                SCls.Latitude.StrToLatLongType(LatitudeBox.Text + ":" + DallaRa.GlobalFunction.DirectionLbl(GlobalState.LatitudeDirection));
                SCls.Zone.StrToLatLongType(ZoneValueBox.Text + ":" + DallaRa.GlobalFunction.DirectionLbl(GlobalState.ZoneDirection));

                isValidInput = true;
                // Compares only the Deg parts: the zone must lie within 30 degrees of the
                // longitude. With zone 82 the accepted range is 52 to 112, so longitude 77 passes
                // and longitude 120 raises the warning.
                if ((SCls.Zone.Deg - 30) <= SCls.Longitude.Deg && (SCls.Zone.Deg + 30) >= SCls.Longitude.Deg)
                {
                }
                else
                {
                    // The prompt defaults to No. Answering No returns before any ActiveSet field
                    // changes; answering Yes continues with the save.
                    if (MessageBox.Show("Value of Longitude or Zone is not Correct. Are you sure to continue?", "Warning", MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) == MessageBoxResult.No)
                    {
                        isValidInput = false;
                        return;
                    }
                }
                
                // Store UI values to Source Class Variables
                ActiveSet.Name = nameTextBox.Text.Trim();

                // BCFlag was set when the record was loaded and reverses the displayed era year. A
                // BC entry of 0100 is stored as 1 - 100 = -99, the inverse of the loading formula.
                // A year box that is not numeric makes Convert.ToInt32 throw into the catch.
                if (ActiveSet.BCFlag)
                {
                    ActiveSet.DOB.StrToDtType(dayTextBox.Text + "/" + monthTextBox.Text + "/" + Convert.ToString(1 - Convert.ToInt32(YearBox.Text)));
                }
                else
                {
                    ActiveSet.DOB.StrToDtType(dayTextBox.Text + "/" + monthTextBox.Text + "/" + YearBox.Text);
                }
                // The time is rebuilt from the three boxes as "hh:mm:ss" before parsing.
                ActiveSet.TOB.StrToTmType(hourTextBox.Text + ":" + minuteTextBox.Text + ":" + secondTextBox.Text);

                ActiveSet.Country = CountryCombo.Text;
                ActiveSet.City = CityTextBox.Text;
                ActiveSet.State = LongitudeBox.Text;
                ActiveSet.District = ZoneBox.Text;

                ActiveSet.Longitude.StrToLatLongType(LongitudeBox2.Text + ":" + DallaRa.GlobalFunction.DirectionLbl(GlobalState.LongitudeDirection));
                ActiveSet.Latitude.StrToLatLongType(LatitudeBox.Text + ":" + DallaRa.GlobalFunction.DirectionLbl(GlobalState.LatitudeDirection));
                ActiveSet.Zone.StrToLatLongType(ZoneValueBox.Text + ":" + DallaRa.GlobalFunction.DirectionLbl(GlobalState.ZoneDirection));

                // The displayed image is stored back into the record, so the default photo shown
                // for a record without one is saved as its image.
                ActiveSet.img = ArrayHelpers.ToBitmap((BitmapSource)BirthImage.Source);

                // GroupName is assigned twice in this method; the later assignment from groupName
                // is the value that remains.
                ActiveSet.GroupName = PathTextBox.Text;
                ActiveSet.GroupId = selectedGroupId;
                ActiveSet.CustId = selectedSubGroupId;
                ActiveSet.CountryCode = SelectedCountryCode;
                ActiveSet.StateCode = BirthState;
                ActiveSet.Sex = chartType;
                ActiveSet.TCorString = TimeCorrectionCode;
                ActiveSet.TCor = timeCorrectionValue;
                ActiveSet.GroupPathArray = groupPath;
                ActiveSet.GroupName = groupName;
            }
            catch (System.Exception ex)
            {
                // Reports the failing step. Fields written before the failure keep their new
                // values, and isValidInput keeps the value it had at that point.
                MessageBox.Show(ex.Message + " SetActiveVarsFromControls()");
            }
        }

        /// <summary>
        /// Reloads the sub-entry names stored under the current DirNo and binds them to the two
        /// combo boxes. DirNo must be set first; the loaders take it from ActiveSet.GroupId.
        /// </summary>
        private void FileReadOnDirNo()
        { 
            ArrayList DirSubDirList;
            string Qry;
            DataTable dtable;
            try
            {
                // subDirNames is cleared first so that repeated calls do not accumulate entries
                // from an earlier directory.
                subDirNames.Clear();

                DirSubDirList = new ArrayList();

                // DirNo is concatenated into the query text. The rows come from the LeoPalmData
                // table in the database file under the Data folder named by DataFileName.
                Qry = "Select DirNo,SubDirName from LeoPalmData where DirNo=" + DirNo + "" + " order by SubDirName";
                dtable = DBModule.GetDataTable(Qry, "Data\\" + DataFileName, false);

                Int32 Count = 0;
                while (Count < dtable.Rows.Count)
                {
                    subDirNames.Add(dtable.Rows[Count]["SubDirName"]);
                    // Every name goes into subDirNames, and names that begin with a backslash also
                    // go into the directory list. For rows "Alpha", "\Family" and "Beta", the name
                    // list gets all three and the directory list gets only "\Family".
                    if (dtable.Rows[Count]["SubDirName"].ToString().StartsWith("\\"))
                    {
                        DirSubDirList.Add(dtable.Rows[Count]["SubDirName"]);
                    }
                    Count += 1;
                }

                // Both lists are sorted again with the default .NET comparer, so their final order
                // comes from that comparison rather than the database ORDER BY.
                subDirNames.Sort();
                DirSubDirList.Sort();

                // Both combos are unbound and rebound while IsLoadingRecord is true, and the flag
                // is reset once both lists are in place.
                IsLoadingRecord = true;
                nameComboBox.ItemsSource = null;
                nameComboBox.ItemsSource = subDirNames;
                DirectoryCombo.ItemsSource = null;
                DirectoryCombo.ItemsSource = DirSubDirList;
                IsLoadingRecord = false;
            }
            catch (System.Exception ex)
            {
                // Any query or binding error is shown with the method label, and the combos keep
                // whatever binding they had reached.
                MessageBox.Show(ex.Message + " FileReadOnDirNo()");
            }
        }
    }
}

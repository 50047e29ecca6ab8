/*
 * Turns typed city text into a chosen place record, then fills the birth-location fields and the
 * time-correction choice from it. txtCityNew_TextChanged loads the city set for the first letter
 * typed and narrows the list to a unique prefix match. When the selected name equals the text, it
 * writes the record's coordinates, then calls GetStateDistrictOnCity and CheckTimeCorrection in
 * that order. Each record in CityData.GlobalCityData is a '#'-separated string, read at the same
 * index as StateCombo.SelectedIndex. The flags isCityLoading and isDirty are raised around changes
 * made from code, and isCityLoading makes the text handler return at once. Every method catches
 * its own exceptions and reports them in a message box with the method's name.
 */
using System;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Data;

using DallaRa;
using CityDB;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for BirthDetails.xaml
    /// </summary>

    public sealed partial class BirthDetails : UserControl
    {
        /// <summary>
        /// Runs on every edit of CityTextBox. A one-character text picks that letter's city set. A
        /// longer text moves StateCombo to the first row whose name starts with it. Once
        /// GetSelectedCityName returns a name equal to InitialCity, ignoring case, the place is
        /// committed to ActiveSet and the form.
        /// </summary>
        private void txtCityNew_TextChanged(object sender, TextChangedEventArgs e)
        {
            string InitialCity = null, Code = null;
            int i = 0, matchCount = 0, j = 0;
            try
            {
                // Changes made by this method set isCityLoading first, so the nested TextChanged
                // they raise stops here and the lookup does not run again.
                if (isCityLoading) return;
                // When Enter adds a line break after at least one character, the text is cut back
                // to what came before it, and nothing else is done for that edit.
                if (CityTextBox.Text.IndexOf("\r\n") > 0) //Path of Enter Pressed
                {
                    isCityLoading = true;
                    CityTextBox.Text = CityTextBox.Text.Substring(0, CityTextBox.Text.IndexOf("\r\n"));
                    isCityLoading = false;
                    return;
                }
                // InitialCity starts as the typed text and is replaced by a full row name only
                // when the prefix has exactly one match in the scan below.
                InitialCity = CityTextBox.Text;
                // The first letter decides which city set is in memory. The set is reloaded only
                // when CityData.gCode differs from that letter, so later keystrokes reuse it.
                if (CityTextBox.Text.Length == 1)
                {
                    string tChar = CityTextBox.Text.Substring(0, 1).ToLower();
                    if (CityData.gCode != tChar)
                    {
                        // Only "Ind." and "USA" have per-letter sets; for other countries
                        // FillIndiaUSACity changes nothing and FillCityTable still runs.
                        FillIndiaUSACity(tChar);
                        isCityLoading = true;
                        FillCityTable();
                        // The selection is reset to the first row while isCityLoading is true, so
                        // the reset does not re-enter this handler.
                        StateCombo.SelectedIndex = 0;
                        isCityLoading = false;
                    }
                }
                if (CityTextBox.Text.Length > 1)
                {
                    isCityLoading = true;
                    // Rows are matched by lowercased prefix, and the first matching row i is
                    // selected. Counting then runs from i down the table, and if the row after a
                    // single match does not match, j - 1 is that match and its full name becomes
                    // InitialCity. Example: with rows "Pune", "Puri" and text "pun", matchCount is
                    // 1 at Pune, Puri fails, and InitialCity becomes "Pune". With two or more
                    // matches the count passes 1, so InitialCity stays the typed text.
                    for (i = 0; i < cityTable.Rows.Count; i++)
                    {
                        if (cityTable.Rows[i]["Name"].ToString().ToLower().IndexOf(CityTextBox.Text.ToLower()) == 0)
                        {
                            StateCombo.SelectedIndex = i;
                            for (matchCount = 0, j = i; j < cityTable.Rows.Count; j++)
                            {
                                if (cityTable.Rows[j]["Name"].ToString().ToLower().StartsWith(CityTextBox.Text.ToLower()))
                                    matchCount += 1;
                                else if (matchCount == 1)
                                {
                                    StateCombo.SelectedIndex = j - 1;
                                    InitialCity = cityTable.Rows[StateCombo.SelectedIndex]["Name"].ToString();
                                    break;
                                }
                            }
                            // Only the first matching row is used; the outer scan ends here
                            // whether or not a unique match was found.
                            break;
                        }
                    }
                    isCityLoading = false;
                }

                if (CityTextBox.Text.Length > 0)
                {
                    // The commit below runs only when the selected name equals InitialCity. An
                    // ambiguous prefix therefore leaves the text as typed and ActiveSet unchanged.
                    Code = GetSelectedCityName();
                    if (Code.ToLower() == InitialCity.ToLower())
                    {
                        isCityLoading = true;
                        // The box gets the row's own spelling and the caret moves to the end, so
                        // typing continues after the completed name.
                        CityTextBox.Text = ActiveSet.City = Code;

                        CityTextBox.CaretIndex = CityTextBox.Text.Length;
                        CityTextBox.ScrollToEnd();
                        CityTextBox.Focus();
                        CityTextBox.SelectionStart = CityTextBox.Text.Length;

                        SelectedCountryCode = ActiveSet.CountryCode;
                        isCityLoading = false;

                        // The record at StateCombo.SelectedIndex is split on '#' into state,
                        // district, latitude, longitude and city time correction, as fields 0 to
                        // 4.
                        string strGetData = CityData.GlobalCityData[StateCombo.SelectedIndex].ToString();
                        string[] zStrData = strGetData.Split('#');

                        // Latitude and longitude are parsed from fields 2 and 3 here.
                        // GetStateDistrictOnCity reads the same record again and repeats these
                        // steps.
                        ActiveSet.Latitude.StrToLatLongType(zStrData[2]);
                        ActiveSet.Longitude.StrToLatLongType(zStrData[3]);

                        LatitudeBox.Text = ActiveSet.Latitude.LatLongToStrShort();
                        LongitudeBox2.Text = ActiveSet.Longitude.LatLongToStrShort();
                        txtTimeZone.Text = ActiveSet.Zone.LatLongToStrShort();

                        GlobalState.LatitudeDirection = GlobalFunction.DirectionLbl(ActiveSet.Latitude.Direction);// Direction
                        GlobalState.LongitudeDirection = GlobalFunction.DirectionLbl(ActiveSet.Longitude.Direction);
                        GlobalState.ZoneDirection = GlobalFunction.DirectionLbl(ActiveSet.Zone.Direction);

                        // DirectionLabels is expanded into an array and indexed by each direction
                        // value from GlobalFunction.DirectionLbl, giving one label per box.
                        LatitudeDirectionBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[(int)GlobalState.LatitudeDirection];
                        LongitudeDirectionBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[(int)GlobalState.LongitudeDirection];
                        DirectionLabelBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[(int)GlobalState.ZoneDirection];

                        ActiveSet.CityTimeCorr = zStrData[4];

                        // Order matters: GetStateDistrictOnCity sets the zone and StateTimeCorr,
                        // which CheckTimeCorrection then reads together with CityTimeCorr. The
                        // finished place is copied last by CopyLocalCityToVarshCity.
                        GetStateDistrictOnCity();
                        CheckTimeCorrection();
                        ActiveSet.CopyLocalCityToVarshCity();
                    }
                }
            }
            catch (Exception Ex)
            {
                // Any failure, such as a record with fewer than five fields, is reported here and
                // leaves the fields set before it in place.
                MessageBox.Show(Ex.Message + " cmbCity_TextChanged()");
            }
        }

        /// <summary>
        /// Fills state, district, coordinates, zone and city time correction from the selected
        /// record. For countries listed in StateLookup.CountryCode, field 0 may hold either a state
        /// name or a state code. The method works out both, shows the name, stores the code, and
        /// takes the zone and state time correction from the state's data. For other countries
        /// field 0 is kept as the code, with no name.
        /// </summary>
        private void GetStateDistrictOnCity()
        {
            string strState = "";

            try
            {
                // A negative index cannot be used on GlobalCityData, so the first record is
                // selected instead, under isCityLoading.
                if (StateCombo.SelectedIndex < 0)
                {
                    isCityLoading = true;//Technique to avoid event
                    StateCombo.SelectedIndex = 0;
                    isCityLoading = false;
                }
                // The record is split again here, so this method gets its fields whether or not
                // the caller parsed it already.
                string[] zStrData = CityData.GlobalCityData[StateCombo.SelectedIndex].ToString().Split('#');
                if (StateLookup.CountryCode.Contains(ActiveSet.CountryCode))
                {
                    // An empty field 0 means the record has no state. The else branch then clears
                    // the state fields and selects the first state entry.
                    if (zStrData[0] != "")
                    {
                        StateLookup.InitializeStateArray(ActiveSet.CountryCode, 15026574);
                        // The country's state table is loaded first, then field 0 is tried as a
                        // name. An empty result means field 0 was a code, so the name is looked up
                        // from it. Otherwise field 0 was a name and is swapped for its code.
                        // Either way strState ends as the name, and zStrData[0] and BirthState as
                        // the code.
                        BirthState = StateLookup.GetStateCodeOnStateName(zStrData[0]); //For Display Label
                        if (BirthState == "")
                        {
                            strState = StateLookup.GetStateNameOnStateCode(zStrData[0]);
                            BirthState = zStrData[0];
                        }
                        else
                        {
                            strState = zStrData[0];// 1st Rectified co-ordinates (From City CSV)
                            zStrData[0] = BirthState;
                        }
                        // LongitudeBox shows the state name, and CityBox, which holds the state
                        // list, is moved to that name when it has items.
                        LongitudeBox.Text = strState;

                        if (LongitudeBox.Text != "")
                        {
                            if (CityBox.Items.Count > 0)
                            {
                                isDirty = true;
                                CityBox.SelectedItem = LongitudeBox.Text;
                                isDirty = false;
                            }
                        }
                        isDirty = true;
                        ActiveSet.State = LongitudeBox.Text;
                        ActiveSet.StateCode = zStrData[0];
                        isDirty = false;

                        // State data is "zone#timeCorrection". The part before '#' sets the zone.
                        // The part after it is stored when a '#' is present, and StateTimeCorr is
                        // cleared otherwise.
                        string zoneState = StateLookup.GetStateData(LongitudeBox.Text);
                        ActiveSet.Zone.StrToLatLongType(zoneState.Split('#')[0]);
                        txtTimeZone.Text = ActiveSet.Zone.LatLongToStrShort();
                        DirectionLabelBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[(int)GlobalState.ZoneDirection];
                        GlobalState.ZoneDirection = GlobalFunction.DirectionLbl(ActiveSet.Zone.Direction);

                        if (zoneState.Contains('#'))
                            ActiveSet.StateTimeCorr = zoneState.Split('#')[1].ToString();// saves for Time correction process
                        else
                            ActiveSet.StateTimeCorr = "";
                    }
                    else
                    {
                        // With no state in the record, StateTimeCorr is cleared, so
                        // CheckTimeCorrection falls through to the country value when CityTimeCorr
                        // is empty.
                        LongitudeBox.Text = "";
                        isDirty = true;
                        if (CityBox.Items.Count > 0)
                        {
                            CityBox.SelectedIndex = 0;
                        }
                        isDirty = false;

                        ActiveSet.StateTimeCorr = "";
                        ActiveSet.StateCode = zStrData[0];
                        ActiveSet.State = "";
                        BirthState = ActiveSet.StateCode;
                    }
                }
                else
                {
                    // Countries without a state table keep field 0 only as a code and get no state
                    // time correction.
                    ActiveSet.StateCode = zStrData[0];// 1st Rectified co-ordinates (From City CSV)
                    BirthState = ActiveSet.StateCode;
                    ActiveSet.State = "";
                    LongitudeBox.Text = "";
                    ActiveSet.StateTimeCorr = "";
                }
                // These steps run in every branch: district from field 1, coordinates from fields
                // 2 and 3, and city time correction from field 4.
                ZoneBox.Text = zStrData[1];
                ActiveSet.District = ZoneBox.Text;
                ActiveSet.Latitude.StrToLatLongType(zStrData[2]); // saves for Time correction process
                ActiveSet.Longitude.StrToLatLongType(zStrData[3]); // saves for Time correction process

                LatitudeBox.Text = ActiveSet.Latitude.LatLongToStrShort();
                LongitudeBox2.Text = ActiveSet.Longitude.LatLongToStrShort();
                txtTimeZone.Text = ActiveSet.Zone.LatLongToStrShort();

                // Directions are recomputed after the zone may have changed above, so the zone
                // label matches the state's zone.
                GlobalState.LatitudeDirection = GlobalFunction.DirectionLbl(ActiveSet.Latitude.Direction);// Direction
                GlobalState.LongitudeDirection = GlobalFunction.DirectionLbl(ActiveSet.Longitude.Direction);
                GlobalState.ZoneDirection = GlobalFunction.DirectionLbl(ActiveSet.Zone.Direction);

                LatitudeDirectionBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[(int)GlobalState.LatitudeDirection];
                LongitudeDirectionBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[(int)GlobalState.LongitudeDirection];
                DirectionLabelBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[(int)GlobalState.ZoneDirection];

                ActiveSet.CityTimeCorr = zStrData[4];
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + " GetStateDistrictOnCity()");
            }
        }

        /// <summary>
        /// Chooses the time-correction code for the birth date and place. The source string is the
        /// first non-empty one of CityTimeCorr, StateTimeCorr and CountryTimeCorr.
        /// TimeCorrection.GetTimeCorrectionCode turns it into a one-letter code and may rewrite
        /// strLongDeg, which then becomes the zone.
        /// </summary>
        public void CheckTimeCorrection()
        {
            var strCity = string.Empty;
            try
            {
                // The date is passed as day/month/year text taken straight from the three boxes,
                // joined with '/'.
                string strBirthDate = dayTextBox.Text + "/" + monthTextBox.Text + "/" + YearBox.Text;

                // City data wins over state data, and state data over country data. With all three
                // empty, no lookup is made and the code is "S".
                strCity = ActiveSet.CityTimeCorr.Length > 0 ? ActiveSet.CityTimeCorr :
                ActiveSet.StateTimeCorr.Length > 0 ? ActiveSet.StateTimeCorr :
                ActiveSet.CountryTimeCorr.Length > 0 ? ActiveSet.CountryTimeCorr : string.Empty;

                // The new TimeCorrection gets ActiveSet.BCFlag before GetTimeCorrectionCode is
                // called.
                var City = new CityDB.TimeCorrection();
                City.BCFlag = ActiveSet.BCFlag;

                // strLongDeg starts as the longitude text and is passed by ref, so the lookup can
                // replace it. When no lookup runs, it keeps the longitude text, and the zone below
                // is parsed from that text.
                var strLongDeg = ActiveSet.Longitude.LatLongToStr2().ToString();
                string timeCorrectionCode;
                if (strCity.Length > 0)
                    timeCorrectionCode = City.GetTimeCorrectionCode(strCity, strBirthDate, ActiveSet.Longitude.StrDeg(), ref strLongDeg, false);
                else
                    timeCorrectionCode = "S";

                // An empty code from the lookup is treated like having no data and becomes "S".
                if (timeCorrectionCode == "")
                    timeCorrectionCode = "S";

                // The zone is updated only when strLongDeg is non-empty; an empty result leaves
                // the zone as GetStateDistrictOnCity set it.
                if (strLongDeg.Length > 0)
                {
                    ActiveSet.Zone.StrToLatLongType(strLongDeg.ToString());
                    txtTimeZone.Text = ActiveSet.Zone.LatLongToStrShort();
                    GlobalState.ZoneDirection = GlobalFunction.DirectionLbl(ActiveSet.Zone.Direction);
                    DirectionLabelBox.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabels"), ref resourceManager)[(int)GlobalState.ZoneDirection];
                }

                // The code is kept in ActiveSet.TCorString and TimeCorrectionCode, then shown in
                // the combo.
                ActiveSet.TCorString = timeCorrectionCode;
                TimeCorrectionCode = ActiveSet.TCorString;

                SetTimeCorrectionCombo(timeCorrectionCode);
            }
            catch (Exception Ex)
            {
                MessageBox.Show($"{Ex.Message} CheckTimeCorrection()");
            }
        }

        /// <summary>
        /// Maps a one-letter code to a combo position: D, T, H, L, S and W give 0 to 5. Surrounding
        /// spaces are trimmed first. Any other text selects 4, the same entry as "S", and a null
        /// code ends in the message box.
        /// </summary>
        private void SetTimeCorrectionCombo(string zTCor)
        {
            try
            {
                string iTCor = zTCor.Trim();
                switch (iTCor)
                {
                    case "D":
                        TimeCorrectionCombo.SelectedIndex = 0;
                        break;
                    case "T":
                        TimeCorrectionCombo.SelectedIndex = 1;
                        break;
                    case "H":
                        TimeCorrectionCombo.SelectedIndex = 2;
                        break;
                    case "L":
                        TimeCorrectionCombo.SelectedIndex = 3;
                        break;
                    case "S":
                        TimeCorrectionCombo.SelectedIndex = 4;
                        break;
                    case "W":
                        TimeCorrectionCombo.SelectedIndex = 5;
                        break;
                    default:
                        TimeCorrectionCombo.SelectedIndex = 4;
                        break;
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show($"{Ex.Message} SetTimeCorrectionCombo()");
            }
        }

        /// <summary>
        /// Loads the city set for one letter into CityData, passed by ref, for the country codes
        /// "Ind." and "USA" only. Each letter has its own class with its own init and copy calls,
        /// and the first matching letter returns at once. A letter with no branch, such as "x", or
        /// any other country leaves CityData unchanged.
        /// </summary>
        private void FillIndiaUSACity(string initialChar)
        {
            try
            {
                if (ActiveSet.CountryCode == "Ind.")
                {
                    if (initialChar == "a") { CityIndiaA cities = new CityIndiaA(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                    if (initialChar == "b") { CityIndiaB cities = new CityIndiaB(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                    if (initialChar == "c") { CityIndiaC cities = new CityIndiaC(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                    if (initialChar == "d") { CityIndiaD cities = new CityIndiaD(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                    if (initialChar == "e") { CityIndiaE cities = new CityIndiaE(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                    if (initialChar == "f") { CityIndiaF cities = new CityIndiaF(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                    if (initialChar == "g") { CityIndiaG cities = new CityIndiaG(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                    if (initialChar == "h") { CityIndiaH cities = new CityIndiaH(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                    if (initialChar == "i") { CityIndiaI cities = new CityIndiaI(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                    if (initialChar == "j") { CityIndiaJ cities = new CityIndiaJ(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                    if (initialChar == "k") { CityIndiaK cities = new CityIndiaK(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                    if (initialChar == "l") { CityIndiaL cities = new CityIndiaL(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                    if (initialChar == "m") { CityIndiaM cities = new CityIndiaM(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                    if (initialChar == "n") { CityIndiaN cities = new CityIndiaN(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                    if (initialChar == "o") { CityIndiaO cities = new CityIndiaO(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                    if (initialChar == "p") { CityIndiaP cities = new CityIndiaP(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                    if (initialChar == "q") { CityIndiaQ cities = new CityIndiaQ(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                    if (initialChar == "r") { CityIndiaR cities = new CityIndiaR(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                    if (initialChar == "s") { CityIndiaS cities = new CityIndiaS(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                    if (initialChar == "t") { CityIndiaT cities = new CityIndiaT(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                    if (initialChar == "u") { CityIndiaU cities = new CityIndiaU(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                    if (initialChar == "v") { CityIndiaV cities = new CityIndiaV(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                    if (initialChar == "w") { CityIndiaW cities = new CityIndiaW(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                    if (initialChar == "y") { CityIndiaY cities = new CityIndiaY(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                    if (initialChar == "z") { CityIndiaZ cities = new CityIndiaZ(); cities.InitializeCityInArray(15026574); cities.CopyCityInData(ref CityData); return; }
                }
                else if (ActiveSet.CountryCode == "USA")
                {
                    // The USA sets use the InitializeCityUSAArray and CopyCityUSAData pair instead
                    // of the India methods, for the same letters.
                    if (initialChar == "a") { CityUSAA cities = new CityUSAA(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                    if (initialChar == "b") { CityUSAB cities = new CityUSAB(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                    if (initialChar == "c") { CityUSAC cities = new CityUSAC(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                    if (initialChar == "d") { CityUSAD cities = new CityUSAD(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                    if (initialChar == "e") { CityUSAE cities = new CityUSAE(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                    if (initialChar == "f") { CityUSAF cities = new CityUSAF(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                    if (initialChar == "g") { CityUSAG cities = new CityUSAG(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                    if (initialChar == "h") { CityUSAH cities = new CityUSAH(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                    if (initialChar == "i") { CityUSAI cities = new CityUSAI(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                    if (initialChar == "j") { CityUSAJ cities = new CityUSAJ(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                    if (initialChar == "k") { CityUSAK cities = new CityUSAK(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                    if (initialChar == "l") { CityUSAL cities = new CityUSAL(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                    if (initialChar == "m") { CityUSAM cities = new CityUSAM(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                    if (initialChar == "n") { CityUSAN cities = new CityUSAN(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                    if (initialChar == "o") { CityUSAO cities = new CityUSAO(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                    if (initialChar == "p") { CityUSAP cities = new CityUSAP(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                    if (initialChar == "q") { CityUSAQ cities = new CityUSAQ(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                    if (initialChar == "r") { CityUSAR cities = new CityUSAR(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                    if (initialChar == "s") { CityUSAS cities = new CityUSAS(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                    if (initialChar == "t") { CityUSAT cities = new CityUSAT(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                    if (initialChar == "u") { CityUSAU cities = new CityUSAU(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                    if (initialChar == "v") { CityUSAV cities = new CityUSAV(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                    if (initialChar == "w") { CityUSAW cities = new CityUSAW(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                    if (initialChar == "y") { CityUSAY cities = new CityUSAY(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                    if (initialChar == "z") { CityUSAZ cities = new CityUSAZ(); cities.InitializeCityUSAArray(15026574); cities.CopyCityUSAData(ref CityData); return; }
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + " FillIndiaUSACity()");
            }
        }

        /// <summary>
        /// Fills CityBox with the state names of the current country when StateLookup.CountryCode
        /// lists it, and selects the first name; otherwise the list is cleared. ItemsSource is set
        /// to null before the new list is assigned, so the new list replaces the old even if it is
        /// the same object. isDirty is held true around both changes.
        /// </summary>
        private void FillStateOnCountryCode()
        {
            try
            {
                if (StateLookup.CountryCode.Contains(ActiveSet.CountryCode))
                {
                    StateLookup.InitializeStateArray(ActiveSet.CountryCode, 15026574);
                    isDirty = true;
                    CityBox.ItemsSource = null;
                    CityBox.ItemsSource = StateLookup.GetStateName();
                    CityBox.SelectedIndex = 0;
                    isDirty = false;
                }
                else
                {
                    isDirty = true;
                    CityBox.ItemsSource = null;
                    isDirty = false;
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message + " FillStateOnCountryCode()");
            }
        }
    }
}

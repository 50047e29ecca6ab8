/*
 * Loads, holds and displays the settings of one muhurta sub-category through the screen's combo
 * boxes and check-box grid. FillGroupCombo and FillMuhurtaCombo bind the category and sub-category
 * combos, and a sub-category choice calls GetSettings. GetSettings merges two database rows into a
 * 37-slot string array, which StringtoMV turns into the FieldBuffers instance MuhurtaValues;
 * MVtoString writes the same positional layout back out. MV is a second copy made from
 * MuhurtaValues when settings are loaded. cmdOptions_Click picks one buffer of MuhurtaValues by
 * SetMode and pushes its values onto CheckBoxes, check controls and dropdowns, using the LabelSets
 * and CheckBoxes that FillMuhurtaOptions builds on first load.
 */
using DallaRa;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
    public partial class Muhurta_Master : UserControl
    {
        /// <summary>
        /// Reloads the settings for the current categoryIndex and the sub-category now selected in
        /// ComboBox2, then resets the option list to its first entry.
        /// </summary>
        private void cmbSubCategory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // isSyncing is raised while ComboBox2 is rebound or set in code, so reloading is
            // skipped until a real selection is made.
            if (isSyncing) return;

            // SelectedValue comes from the SubIndex column, which FillMuhurtaCombo stores as a
            // string, so it is converted here; a null value converts to 0.
            calendarType = Convert.ToInt32(ComboBox2.SelectedValue);
            MuhurtaValues = GetSettings((byte)categoryIndex, (byte)calendarType);
            MuhurtaValues.Clone(out MV);
            // MV is rebuilt from the string form of MuhurtaValues, replacing the clone assigned on
            // the line above; this is the same MVtoString/StringtoMV round trip used in the
            // refresh path of FillMuhurtaOptions.
            MV = StringtoMV(MVtoString(MuhurtaValues));
            ComboBox3.SelectedIndex = 0;
            // The handler is called directly because setting SelectedIndex to 0 raises no
            // SelectionChanged when ComboBox3 is already at 0; the call makes the option panel
            // show the new settings in every case.
            cmbMuOptions_SelectionChanged(null, null);
        }

        /// <summary>
        /// Stores the chosen period in MuhurtaValues.Mode. MVtoString writes Mode to slot 6, the
        /// slot GetSettings fills from the Period column.
        /// </summary>
        private void cmbTimePeriod_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Returns while ignoreTimeChanges is set, so the time combos can be filled in code
                // without changing the settings.
                if (ignoreTimeChanges) return;
                // Convert.ToByte throws when the item text is not a whole number from 0 to 255,
                // and the catch below then applies the fallback.
                byte period = Convert.ToByte(cmbTimePeriod.SelectedItem);
                MuhurtaValues.Mode = period;
            }
            catch (Exception)
            {
                // Any conversion failure falls back to a Mode of 1.
                int period = 1;
                MuhurtaValues.Mode = (byte)period;
            }
        }

        /// <summary>
        /// Stores the end time and keeps the start time from coming after it. ShortSuffix is slot 5
        /// of the MVtoString layout, the slot filled from ToTime, and ShortRate is slot 4, filled
        /// from FromTime.
        /// </summary>
        private void cmbToTime_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ignoreTimeChanges) return;
            MuhurtaValues.ShortSuffix = cmbToTime.SelectedItem.ToString();
            // Positions in the two combos are compared, not the time texts. For example, if To is
            // moved to index 3 while From sits at index 5, From is pulled back to index 3 and
            // ShortRate takes that item's text.
            if (cmbToTime.SelectedIndex < cmbFromTime.SelectedIndex)
            {
                cmbFromTime.SelectedIndex = cmbToTime.SelectedIndex;
                MuhurtaValues.ShortRate = cmbFromTime.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// Shows the settings of one option group, chosen by SetMode. The usual pattern calls
        /// SetNewModeInArray on the group's buffer and then SetProperty with CheckBoxes, the same
        /// buffer, ApplyButton, a label set and the same two numbers in reverse order. The larger
        /// number is the buffer's last index, which holds the group's mode byte in the cases that
        /// read it directly. The smaller number (1 to 4) matches the Category that the special
        /// cases give their check controls.
        /// </summary>
        private void cmdOptions_Click(object sender, RoutedEventArgs e)
        {
            // A SetMode value without a case changes nothing. Each case touches only its own
            // buffer, so other groups keep their values.
            switch (SetMode)
            {
                default:
                    break;
                case 0:
                    SetNewModeInArray(ref MuhurtaValues.Buffer28A, 1, 27);
                    SetProperty(ref CheckBoxes, MuhurtaValues.Buffer28A, ref ApplyButton, LabelSets[0], 27, 1);
                    break;
                case 1:
                    SetNewModeInArray(ref MuhurtaValues.Buffer31, 1, 30);
                    SetProperty(ref CheckBoxes, MuhurtaValues.Buffer31, ref ApplyButton, LabelSets[1], 30, 1);
                    break;
                case 2:
                    SetNewModeInArray(ref MuhurtaValues.Buffer12, 1, 11);
                    SetProperty(ref CheckBoxes, MuhurtaValues.Buffer12, ref ApplyButton, LabelSets[2], 11, 1);
                    break;
                case 3:
                    SetNewModeInArray(ref MuhurtaValues.Buffer28B, 1, 27);
                    SetProperty(ref CheckBoxes, MuhurtaValues.Buffer28B, ref ApplyButton, LabelSets[3], 27, 1);
                    break;
                case 4:
                    SetNewModeInArray(ref MuhurtaValues.Buffer8B, 1, 7);
                    SetProperty(ref CheckBoxes, MuhurtaValues.Buffer8B, ref ApplyButton, LabelSets[4], 7, 1);
                    break;
                case 5:
                    SetNewModeInArray(ref MuhurtaValues.Buffer13E, 1, 12);
                    SetProperty(ref CheckBoxes, MuhurtaValues.Buffer13E, ref ApplyButton, LabelSets[5], 12, 1);
                    break;
                // SetMode 27 uses LabelSets[6], so from SetMode 6 to 24 the label set index is
                // SetMode plus one (6 gives LabelSets[7], 24 gives LabelSets[25]), and SetMode 28
                // uses LabelSets[27]. Any new case must follow the LabelSets order built in
                // FillMuhurtaOptions.
                case 27:
                    SetNewModeInArray(ref MuhurtaValues.Buffer13F, 2, 12);
                    SetProperty(ref CheckBoxes, MuhurtaValues.Buffer13F, ref ApplyButton, LabelSets[6], 12, 2);
                    break;
                case 6:
                    SetNewModeInArray(ref MuhurtaValues.Buffer13C, 1, 12);
                    SetProperty(ref CheckBoxes, MuhurtaValues.Buffer13C, ref ApplyButton, LabelSets[7], 12, 1);
                    break;
                case 7:
                    SetNewModeInArray(ref MuhurtaValues.Buffer11B, 1, 9);
                    SetProperty(ref CheckBoxes, MuhurtaValues.Buffer11B, ref ApplyButton, LabelSets[8], 9, 1);
                    break;
                case 8:
                    SetNewModeInArray(ref MuhurtaValues.Buffer14, 1, 12);
                    SetProperty(ref CheckBoxes, MuhurtaValues.Buffer14, ref ApplyButton, LabelSets[9], 12, 1);
                    break;
                case 9:
                    SetNewModeInArray(ref MuhurtaValues.Buffer14B, 1, 12);
                    SetProperty(ref CheckBoxes, MuhurtaValues.Buffer14B, ref ApplyButton, LabelSets[10], 12, 1);
                    break;
                case 10:
                    SetNewModeInArray(ref MuhurtaValues.Buffer5B, 2, 4);
                    SetProperty(ref CheckBoxes, MuhurtaValues.Buffer5B, ref ApplyButton, LabelSets[11], 4, 2);
                    break;
                case 28:
                    SetNewModeInArray(ref MuhurtaValues.Buffer5C, 2, 4);
                    SetProperty(ref CheckBoxes, MuhurtaValues.Buffer5C, ref ApplyButton, LabelSets[27], 4, 2);
                    break;
                case 11:
                    SetNewModeInArray(ref MuhurtaValues.Buffer7B, 2, 6);
                    SetProperty(ref CheckBoxes, MuhurtaValues.Buffer7B, ref ApplyButton, LabelSets[12], 6, 2);
                    break;
                case 12:
                    // Buffer5A keeps its mode byte in element 6. Each check control takes that
                    // mode as Index and 2 as Category. CompareWith becomes 4 when the mode is 4,
                    // and otherwise takes the control's own stored element (0 for ColorCheck3, 3
                    // for RashiCombination).
                    SetNewModeInArray(ref MuhurtaValues.Buffer5A, 2, 6);
                    // The button colour follows the mode byte through ColorMaster, so mode 4 and
                    // any value above 3 show black.
                    ApplyButton.Foreground = ColorMaster(MuhurtaValues.Buffer5A[6]);
                    ColorCheck3.Index = MuhurtaValues.Buffer5A[6];
                    ColorCheck3.Category = 2;
                    if (MuhurtaValues.Buffer5A[6] == 4) ColorCheck3.CompareWith = 4; else ColorCheck3.CompareWith = MuhurtaValues.Buffer5A[0];
                    RashiCombination.Index = MuhurtaValues.Buffer5A[6];
                    RashiCombination.Category = 2;
                    if (MuhurtaValues.Buffer5A[6] == 4) RashiCombination.CompareWith = 4; else RashiCombination.CompareWith = MuhurtaValues.Buffer5A[3];
                    break;
                case 13:
                    SetNewModeInArray(ref MuhurtaValues.Buffer7, 2, 6);
                    SetProperty(ref CheckBoxes, MuhurtaValues.Buffer7, ref ApplyButton, LabelSets[14], 6, 2);
                    break;
                case 14:
                    // Buffer27 keeps its mode byte in element 26. Elements 0 to 5 set the
                    // CompareWith of six check controls. After that, each group of four elements
                    // (from 6 to 24) gives one check control its CompareWith, two dropdowns their
                    // raw index, and a third combo its index minus one.
                    SetNewModeInArray(ref MuhurtaValues.Buffer27, 2, 26);
                    ApplyButton.Foreground = ColorMaster(MuhurtaValues.Buffer27[26]);
                    PlanetHouse.Index = MuhurtaValues.Buffer27[26];
                    PlanetHouse.Category = 2;
                    if (MuhurtaValues.Buffer27[26] == 4) PlanetHouse.CompareWith = 4; else PlanetHouse.CompareWith = MuhurtaValues.Buffer27[0];
                    ColorCheck6.Index = MuhurtaValues.Buffer27[26];
                    ColorCheck6.Category = 2;
                    if (MuhurtaValues.Buffer27[26] == 4) ColorCheck6.CompareWith = 4; else ColorCheck6.CompareWith = MuhurtaValues.Buffer27[1];
                    MoonHouse.Index = MuhurtaValues.Buffer27[26];
                    MoonHouse.Category = 2;
                    if (MuhurtaValues.Buffer27[26] == 4) MoonHouse.CompareWith = 4; else MoonHouse.CompareWith = MuhurtaValues.Buffer27[2];
                    MarsHouse.Index = MuhurtaValues.Buffer27[26];
                    MarsHouse.Category = 2;
                    if (MuhurtaValues.Buffer27[26] == 4) MarsHouse.CompareWith = 4; else MarsHouse.CompareWith = MuhurtaValues.Buffer27[3];
                    JupiterHouse.Index = MuhurtaValues.Buffer27[26];
                    JupiterHouse.Category = 2;
                    if (MuhurtaValues.Buffer27[26] == 4) JupiterHouse.CompareWith = 4; else JupiterHouse.CompareWith = MuhurtaValues.Buffer27[4];
                    VenusHouse.Index = MuhurtaValues.Buffer27[26];
                    VenusHouse.Category = 2;
                    if (MuhurtaValues.Buffer27[26] == 4) VenusHouse.CompareWith = 4; else VenusHouse.CompareWith = MuhurtaValues.Buffer27[5];
                    // isResultShown is true only while the dropdown indices are assigned, and it
                    // is reset to false after each group.
                    isResultShown = true;
                    ddlMoonPlanetHouse.SelectedIndex = MuhurtaValues.Buffer27[6];
                    ddlSunPlanetHouse.SelectedIndex = MuhurtaValues.Buffer27[7];
                    // The third value of a group is stored one-based. A stored 3 selects index 2,
                    // and a stored 0 gives -1, which leaves the combo with no selection.
                    ComboBox7.SelectedIndex = MuhurtaValues.Buffer27[8] - 1;
                    isResultShown = false;
                    // The groups continue the same pattern with elements 9, 13, 17 and 21 for the
                    // checks and the three elements after each for the dropdowns, ending at
                    // element 24. Element 25 is not read here.
                    AyanamsaCheck.Index = MuhurtaValues.Buffer27[26];
                    AyanamsaCheck.Category = 2;
                    if (MuhurtaValues.Buffer27[26] == 4) AyanamsaCheck.CompareWith = 4; else AyanamsaCheck.CompareWith = MuhurtaValues.Buffer27[9];
                    isResultShown = true;
                    ddlMarsPlanetHouse.SelectedIndex = MuhurtaValues.Buffer27[10];
                    ddlMercuryPlanetHouse.SelectedIndex = MuhurtaValues.Buffer27[11];
                    cmbMercuryPlanetHouseTotal.SelectedIndex = MuhurtaValues.Buffer27[12] - 1;
                    isResultShown = false;
                    JupiterHouseCheck.Index = MuhurtaValues.Buffer27[26];
                    JupiterHouseCheck.Category = 2;
                    if (MuhurtaValues.Buffer27[26] == 4) JupiterHouseCheck.CompareWith = 4; else JupiterHouseCheck.CompareWith = MuhurtaValues.Buffer27[13];
                    isResultShown = true;
                    ddlJupiterPlanetHouse.SelectedIndex = MuhurtaValues.Buffer27[14];
                    ddlVenusPlanetHouse.SelectedIndex = MuhurtaValues.Buffer27[15];
                    ComboBox13.SelectedIndex = MuhurtaValues.Buffer27[16] - 1;
                    isResultShown = false;
                    SaturnHouse.Index = MuhurtaValues.Buffer27[26];
                    SaturnHouse.Category = 2;
                    if (MuhurtaValues.Buffer27[26] == 4) SaturnHouse.CompareWith = 4; else SaturnHouse.CompareWith = MuhurtaValues.Buffer27[17];
                    isResultShown = true;
                    ddlSaturnPlanetHouse.SelectedIndex = MuhurtaValues.Buffer27[18];
                    ddlRahuPlanetHouse.SelectedIndex = MuhurtaValues.Buffer27[19];
                    cmbRahuPlanetHouseTotal.SelectedIndex = MuhurtaValues.Buffer27[20] - 1;
                    isResultShown = false;
                    KetuHouse.Index = MuhurtaValues.Buffer27[26];
                    KetuHouse.Category = 2;
                    if (MuhurtaValues.Buffer27[26] == 4) KetuHouse.CompareWith = 4; else KetuHouse.CompareWith = MuhurtaValues.Buffer27[21];
                    isResultShown = true;
                    ddlKetuHouse.SelectedIndex = MuhurtaValues.Buffer27[22];
                    ddlLagnaHouse.SelectedIndex = MuhurtaValues.Buffer27[23];
                    cmbLagnaHouseTotal.SelectedIndex = MuhurtaValues.Buffer27[24] - 1;
                    isResultShown = false;
                    break;
                case 15:
                    // Buffer10 is the only buffer passed with 4 as its smaller number.
                    SetNewModeInArray(ref MuhurtaValues.Buffer10, 4, 9);
                    SetProperty(ref CheckBoxes, MuhurtaValues.Buffer10, ref ApplyButton, LabelSets[16], 9, 4);
                    break;
                case 16:
                    // Buffer32A follows the Buffer27 pattern but uses Category 3, keeps its mode
                    // byte in element 31, and adds MercuryHouse at element 5. Every later group is
                    // therefore shifted up by one element, and an aspect group takes elements 26
                    // to 29.
                    SetNewModeInArray(ref MuhurtaValues.Buffer32A, 3, 31);
                    ApplyButton.Foreground = ColorMaster(MuhurtaValues.Buffer32A[31]);
                    PlanetHouse.Index = MuhurtaValues.Buffer32A[31];
                    PlanetHouse.Category = 3;
                    if (MuhurtaValues.Buffer32A[31] == 4) PlanetHouse.CompareWith = 4; else PlanetHouse.CompareWith = MuhurtaValues.Buffer32A[0];
                    ColorCheck6.Index = MuhurtaValues.Buffer32A[31];
                    ColorCheck6.Category = 3;
                    if (MuhurtaValues.Buffer32A[31] == 4) ColorCheck6.CompareWith = 4; else ColorCheck6.CompareWith = MuhurtaValues.Buffer32A[1];
                    MoonHouse.Index = MuhurtaValues.Buffer32A[31];
                    MoonHouse.Category = 3;
                    if (MuhurtaValues.Buffer32A[31] == 4) MoonHouse.CompareWith = 4; else MoonHouse.CompareWith = MuhurtaValues.Buffer32A[2];
                    MarsHouse.Index = MuhurtaValues.Buffer32A[31];
                    MarsHouse.Category = 3;
                    if (MuhurtaValues.Buffer32A[31] == 4) MarsHouse.CompareWith = 4; else MarsHouse.CompareWith = MuhurtaValues.Buffer32A[3];
                    JupiterHouse.Index = MuhurtaValues.Buffer32A[31];
                    JupiterHouse.Category = 3;
                    if (MuhurtaValues.Buffer32A[31] == 4) JupiterHouse.CompareWith = 4; else JupiterHouse.CompareWith = MuhurtaValues.Buffer32A[4];
                    MercuryHouse.Index = MuhurtaValues.Buffer32A[31];
                    MercuryHouse.Category = 3;
                    if (MuhurtaValues.Buffer32A[31] == 4) MercuryHouse.CompareWith = 4; else MercuryHouse.CompareWith = MuhurtaValues.Buffer32A[5];
                    VenusHouse.Index = MuhurtaValues.Buffer32A[31];
                    VenusHouse.Category = 3;
                    if (MuhurtaValues.Buffer32A[31] == 4) VenusHouse.CompareWith = 4; else VenusHouse.CompareWith = MuhurtaValues.Buffer32A[6];
                    isResultShown = true;
                    ddlMoonPlanetHouse.SelectedIndex = MuhurtaValues.Buffer32A[7];
                    ddlSunPlanetHouse.SelectedIndex = MuhurtaValues.Buffer32A[8];
                    ComboBox7.SelectedIndex = MuhurtaValues.Buffer32A[9] - 1;
                    isResultShown = false;
                    AyanamsaCheck.Index = MuhurtaValues.Buffer32A[31];
                    AyanamsaCheck.Category = 3;
                    if (MuhurtaValues.Buffer32A[31] == 4) AyanamsaCheck.CompareWith = 4; else AyanamsaCheck.CompareWith = MuhurtaValues.Buffer32A[10];
                    isResultShown = true;
                    ddlMarsPlanetHouse.SelectedIndex = MuhurtaValues.Buffer32A[11];
                    ddlMercuryPlanetHouse.SelectedIndex = MuhurtaValues.Buffer32A[12];
                    cmbMercuryPlanetHouseTotal.SelectedIndex = MuhurtaValues.Buffer32A[13] - 1;
                    isResultShown = false;
                    JupiterHouseCheck.Index = MuhurtaValues.Buffer32A[31];
                    JupiterHouseCheck.Category = 3;
                    if (MuhurtaValues.Buffer32A[31] == 4) JupiterHouseCheck.CompareWith = 4; else JupiterHouseCheck.CompareWith = MuhurtaValues.Buffer32A[14];
                    isResultShown = true;
                    ddlJupiterPlanetHouse.SelectedIndex = MuhurtaValues.Buffer32A[15];
                    ddlVenusPlanetHouse.SelectedIndex = MuhurtaValues.Buffer32A[16];
                    ComboBox13.SelectedIndex = MuhurtaValues.Buffer32A[17] - 1;
                    isResultShown = false;
                    SaturnHouse.Index = MuhurtaValues.Buffer32A[31];
                    SaturnHouse.Category = 3;
                    if (MuhurtaValues.Buffer32A[31] == 4) SaturnHouse.CompareWith = 4; else SaturnHouse.CompareWith = MuhurtaValues.Buffer32A[18];
                    isResultShown = true;
                    ddlSaturnPlanetHouse.SelectedIndex = MuhurtaValues.Buffer32A[19];
                    ddlRahuPlanetHouse.SelectedIndex = MuhurtaValues.Buffer32A[20];
                    cmbRahuPlanetHouseTotal.SelectedIndex = MuhurtaValues.Buffer32A[21] - 1;
                    isResultShown = false;
                    KetuHouse.Index = MuhurtaValues.Buffer32A[31];
                    KetuHouse.Category = 3;
                    if (MuhurtaValues.Buffer32A[31] == 4) KetuHouse.CompareWith = 4; else KetuHouse.CompareWith = MuhurtaValues.Buffer32A[22];
                    isResultShown = true;
                    ddlKetuHouse.SelectedIndex = MuhurtaValues.Buffer32A[23];
                    ddlLagnaHouse.SelectedIndex = MuhurtaValues.Buffer32A[24];
                    cmbLagnaHouseTotal.SelectedIndex = MuhurtaValues.Buffer32A[25] - 1;
                    isResultShown = false;
                    // The aspect group is the same check-plus-three-combos pattern: element 26
                    // gives AspectCheck its CompareWith, elements 27 and 28 set the two aspect
                    // combos, and element 29 minus one sets the total combo. Element 30 is not
                    // read here.
                    AspectCheck.Index = MuhurtaValues.Buffer32A[31];
                    AspectCheck.Category = 3;
                    if (MuhurtaValues.Buffer32A[31] == 4) AspectCheck.CompareWith = 4; else AspectCheck.CompareWith = MuhurtaValues.Buffer32A[26];
                    isResultShown = true;
                    AspectCombo01.SelectedIndex = MuhurtaValues.Buffer32A[27];
                    AspectCombo02.SelectedIndex = MuhurtaValues.Buffer32A[28];
                    AspectComboTotal.SelectedIndex = MuhurtaValues.Buffer32A[29] - 1;
                    isResultShown = false;
                    break;
                case 17:
                    SetNewModeInArray(ref MuhurtaValues.Buffer13B, 1, 12);
                    SetProperty(ref CheckBoxes, MuhurtaValues.Buffer13B, ref ApplyButton, LabelSets[18], 12, 1);
                    break;
                case 18:
                    SetNewModeInArray(ref MuhurtaValues.Buffer13A, 1, 12);
                    SetProperty(ref CheckBoxes, MuhurtaValues.Buffer13A, ref ApplyButton, LabelSets[19], 12, 1);
                    break;
                case 19:
                    SetNewModeInArray(ref MuhurtaValues.Buffer13D, 1, 12);
                    SetProperty(ref CheckBoxes, MuhurtaValues.Buffer13D, ref ApplyButton, LabelSets[20], 12, 1);
                    break;
                case 20:
                    SetNewModeInArray(ref MuhurtaValues.Buffer11, 1, 10);
                    SetProperty(ref CheckBoxes, MuhurtaValues.Buffer11, ref ApplyButton, LabelSets[21], 10, 1);
                    break;
                case 21:
                    SetNewModeInArray(ref MuhurtaValues.Buffer8, 1, 7);
                    SetProperty(ref CheckBoxes, MuhurtaValues.Buffer8, ref ApplyButton, LabelSets[22], 7, 1);
                    break;
                case 22:
                    SetNewModeInArray(ref MuhurtaValues.Buffer21, 2, 20);
                    SetProperty(ref CheckBoxes, MuhurtaValues.Buffer21, ref ApplyButton, LabelSets[23], 20, 2);
                    break;
                case 23:
                    // Buffer5D keeps its mode byte in element 4. ColorCheck1 compares with element
                    // 0 and ColorCheck2 with element 3, and both become 4 when the mode is 4.
                    SetNewModeInArray(ref MuhurtaValues.Buffer5D, 2, 4);
                    ApplyButton.Foreground = ColorMaster(MuhurtaValues.Buffer5D[4]);
                    ColorCheck1.Index = MuhurtaValues.Buffer5D[4];
                    ColorCheck1.Category = 2;
                    if (MuhurtaValues.Buffer5D[4] == 4) ColorCheck1.CompareWith = 4; else ColorCheck1.CompareWith = MuhurtaValues.Buffer5D[0];
                    ColorCheck2.Index = MuhurtaValues.Buffer5D[4];
                    ColorCheck2.Category = 2;
                    if (MuhurtaValues.Buffer5D[4] == 4) ColorCheck2.CompareWith = 4; else ColorCheck2.CompareWith = MuhurtaValues.Buffer5D[3];
                    break;
                case 24:
                    SetNewModeInArray(ref MuhurtaValues.Buffer27B, 2, 26);
                    SetProperty(ref CheckBoxes, MuhurtaValues.Buffer27B, ref ApplyButton, LabelSets[25], 26, 2);
                    break;
            }
        }

        /// <summary>
        /// Maps a group's mode byte to the apply button colour: 0 red, 1 orange, 2 green, 3 blue,
        /// and any other value (including 4) black.
        /// </summary>
        private Brush ColorMaster(byte Index)
        {
            switch (Index)
            {
                default:
                    return Brushes.Black;
                case 0:
                    return Brushes.Red;
                case 1:
                    return Brushes.Orange;
                case 2:
                    return Brushes.Green;
                case 3:
                    return Brushes.Blue;
            }
        }

        /// <summary>
        /// Binds the category combo to the categories returned for the current LanguageCode. The
        /// combo shows the Category column and uses CategoryIndex as its value.
        /// </summary>
        private void FillGroupCombo()
        {
            DataTable DtData = new DataTable();
            GlobalFunction.GetCategoryFromMuhurtha(LanguageCode, ref DtData);
            // IsComboLoading is held while the items are swapped. ItemsSource is cleared before
            // the paths change, so the old view is never shown with the new paths.
            IsComboLoading = true;
            cmbCategoryIndex.ItemsSource = null;
            cmbCategoryIndex.DisplayMemberPath = "Category";
            cmbCategoryIndex.SelectedValuePath = "CategoryIndex";
            cmbCategoryIndex.ItemsSource = DtData.DefaultView;
            IsComboLoading = false;
        }

        /// <summary>
        /// Builds a two-column table of sub-category names and indices for one category and binds
        /// it to ComboBox2.
        /// </summary>
        private void FillMuhurtaCombo(byte CategoryIndex)
        {
            DataTable DtAll = new DataTable();
            DataTable DtData = new DataTable();
            DtData.Columns.Add("SubCategory", typeof(string));
            DtData.Columns.Add("SubIndex", typeof(string));
            GlobalFunction.GetSubCategoryFromMuhurtha(LanguageCode, ref DtAll, CategoryIndex);
            // The master table is loaded on demand the first time it is found empty.
            if (GlobalFunction.dtMaster.Rows.Count == 0) GlobalFunction.GetConnectionForMuhurta();
            // Only the number of matching master rows is used. It decides how many rows are
            // copied, while the names and indices come from DtAll at the same positions, so DtAll
            // must have at least that many rows.
            DataRow[] dr = GlobalFunction.dtMaster.Select("categoryindex=" + CategoryIndex, "subIndex ASC");
            for (int i = 0; i < dr.Length; i++)
            {
                DataRow dataRow = DtData.NewRow();
                dataRow[0] = DtAll.Rows[i]["SubCategory"].ToString();
                dataRow[1] = DtAll.Rows[i]["SubIndex"].ToString();
                DtData.Rows.Add(dataRow);
            }
            // isSyncing makes cmbSubCategory_SelectionChanged return while ComboBox2 is rebound,
            // so the rebind does not reload settings.
            isSyncing = true;
            ComboBox2.ItemsSource = null;
            ComboBox2.DisplayMemberPath = "SubCategory";
            ComboBox2.SelectedValuePath = "SubIndex";
            ComboBox2.ItemsSource = DtData.DefaultView;
            isSyncing = false;
        }

        /// <summary>
        /// Fills ComboBox3 with 29 option names in display order and then either restores the
        /// current selection (refresh path) or sets up the screen's lookup data on first load. Any
        /// exception is caught and shown in a message box.
        /// </summary>
        private void FillMuhurtaOptions()
        {
            try
            {
                // The expanded MuOptionStr must supply at least 30 entries, because index 29 is
                // read below.
                string[] muType = GlobalState.ExpandTemplateSegments(Resources.GetString("MuOptionStr"), ref Resources);
                // The option names are placed in display order, not resource order. For example,
                // display position 8 shows muType[26].
                string[] array = new string[29]
                {
          muType[0],
          muType[1],
          muType[2],
          muType[3],
          muType[4],
          muType[5],
          muType[6],
          muType[7],
          muType[26],
          muType[15],
          muType[17],
          muType[25],
          muType[13],
          muType[24],
          muType[11],
          muType[29],
          muType[12],
          muType[8],
          muType[9],
          muType[10],
          muType[19],
          muType[18],
          muType[20],
          muType[16],
          muType[14],
          muType[21],
          muType[22],
          muType[27],
          muType[28]
                };
                // Runs parallel to the display array: ComboBox3 position i pairs with
                // dataIndexes[i]. The values include 27 and 28, which are also SetMode cases in
                // cmdOptions_Click. The two arrays must be reordered together.
                dataIndexes = new int[29]
                {
          0,
          1,
          2,
          3,
          4,
          5,
          27,
          6,
          24,
          14,
          16,
          23,
          12,
          22,
          10,
          28,
          11,
          7,
          8,
          9,
          18,
          17,
          19,
          15,
          13,
          20,
          21,
          25,
          26
                };
                // IsOptionsLoading is held while ComboBox3's items are cleared and re-added one by
                // one.
                IsOptionsLoading = true;
                ComboBox3.Items.Clear();
                for (int i = 0; i < array.Length; i++)
                    ComboBox3.Items.Add(array[i]);
                IsOptionsLoading = false;
                // The refresh path rebinds the combos and reloads settings but keeps the existing
                // LabelSets and CheckBoxes, so it relies on a first load having built them.
                if (isRefreshing)
                {
                    FillGroupCombo();
                    // Both flags are raised around each selection made in code and dropped
                    // afterwards. FillMuhurtaCombo sets and clears isSyncing itself, so the flags
                    // are raised again after it returns.
                    IsComboLoading = true;
                    isSyncing = true;
                    cmbCategoryIndex.SelectedValue = categoryIndex;
                    IsComboLoading = false;
                    isSyncing = false;
                    FillMuhurtaCombo((byte)categoryIndex);
                    IsComboLoading = true;
                    isSyncing = true;
                    ComboBox2.SelectedValue = calendarType;
                    // Settings are read directly here because isSyncing stops
                    // cmbSubCategory_SelectionChanged from doing it when ComboBox2.SelectedValue
                    // is set.
                    MuhurtaValues = GetSettings((byte)categoryIndex, (byte)calendarType);
                    MuhurtaValues.Clone(out MV);
                    MV = StringtoMV(MVtoString(MuhurtaValues));
                    ComboBox3.SelectedIndex = 0;
                    IsComboLoading = false;
                    isSyncing = false;
                }
                else
                {
                    // LabelSets order is what cmdOptions_Click indexes. Entries 5, 6, 7 and 19
                    // share the same sign names, and entries 9, 10, 18 and 20 share the
                    // moon-in-house texts.
                    LabelSets = new string[28][]
                    {
              GlobalState.ExpandTemplateSegments(Resources.GetString("AstroNakshatraNm3"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("MuOptTithi"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("AstroKaranNm"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("AstroYogaNm"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("AstroDayNm"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("AstroRasiNm3"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("AstroRasiNm3"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("AstroRasiNm3"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("AstroTaraNm1"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("MuOptMoonInHouse"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("MuOptMoonInHouse"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("MuOptSpecialChk"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("MuOptYatraChk"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("MuOptPlnCombust"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("MuOptYogaInAus"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("MuOptTithiInAus"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("MuOptYogaAus"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("MuOptTithiAus"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("MuOptMoonInHouse"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("AstroRasiNm3"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("MuOptMoonInHouse"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("MuOptChaughariaRahu"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("MuOptHora"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("MuOptAllSpecial"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("MuOptEclipse"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("MuOptMahPakshCh"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("MuOptMahPakshKar"), ref Resources),
              GlobalState.ExpandTemplateSegments(Resources.GetString("MuOptVastuChk"), ref Resources)
                    };
                    // Only direct ColorCheckBox children of CheckBoxGrid are collected, in child
                    // order; SetProperty receives this list in cmdOptions_Click.
                    CheckBoxes = CheckBoxGrid.Children.OfType<ColorCheckBox>().ToList();
                    // MuhurtaValues is initialised before the combos are filled, so it holds a
                    // value during that step; it is replaced by the GetSettings result below.
                    MuhurtaValues.Initialize();
                    FillGroupCombo();
                    byte CatIndex = (byte)categoryIndex;
                    FillMuhurtaCombo(CatIndex);
                    byte SubIndex = (byte)calendarType;
                    IsComboLoading = true;
                    isSyncing = true;
                    cmbCategoryIndex.SelectedValue = categoryIndex;
                    ComboBox2.SelectedValue = calendarType;
                    MuhurtaValues = GetSettings(CatIndex, SubIndex);
                    // On this path MV is only cloned, without the string round trip that the
                    // refresh path and the sub-category handler apply.
                    MuhurtaValues.Clone(out MV);
                    ComboBox3.SelectedIndex = 0;
                    IsComboLoading = false;
                    isSyncing = false;
                }
            }
            catch (Exception ex)
            {
                // The message includes the name of this method, taken from the current stack
                // frame.
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Builds the settings for one category and sub-category from two single-row lookups,
        /// merged by position into the 37-slot layout that MVtoString also produces, then parsed by
        /// StringtoMV. Both queries must return at least one row, because Rows[0] is read directly.
        /// </summary>
        private FieldBuffers GetSettings(byte Category, byte SubCategory)
        {
            DataTable dataTable1 = new DataTable();
            GlobalFunction.GetCategory_SubCatFromMuhurtha(LanguageCode, ref dataTable1, Category, SubCategory);
            // Every cell of the first row becomes a string; database nulls become empty strings.
            string[] str1 = ((IEnumerable<object>)dataTable1.Rows[0].ItemArray).Select<object, string>((Func<object, string>)(p => p.ToString())).ToArray<string>();
            // Language codes 0, 4, 5 and 6 read InfoE, and all others read InfoH, both under the
            // alias Info. With 35 selected columns, the merged array below gets 37 slots.
            DataTable dataTable2 = DBModule.GetDataTable("Select CategoryIndex,SubIndex,FromTime,ToTime,Period,Nakshatra,Tithi,Karan,Yoga,Vaar,SunInSign,TaraBala,ChandraBala,SuryaBala,VivahSpecial,YatraSpecialCheck,PlanetCombust,InauspiciousYoga,InauspiciousTithi,AuspiciousYoga,AuspiciousTithi,MoonInHouse,LagnaNature,PlanetInHouse,Chaugharia,Hora,RahuKaal,[Direction_TimeSetting],MoonInSign," + (LanguageCode == 0 || LanguageCode == 4 || LanguageCode == 5 || LanguageCode == 6 ? "InfoE as Info" : "InfoH as Info") + ",SpecialCheck,Eclipse,MahPaksh,SunInSign_Sayan,VastuSpecial from muhurthaaccess where categoryindex=" + Category + " and subindex=" + SubCategory, "LeoMaster", true);
            string[] str2 = ((IEnumerable<object>)dataTable2.Rows[0].ItemArray).Select<object, string>((Func<object, string>)(p => p.ToString())).ToArray<string>();
            // The first str1.Length slots take the lookup row. The first two columns of the second
            // row (CategoryIndex, SubIndex) are skipped, and column k lands in slot k+2. So
            // FromTime (column 2) goes to slot 4 (ShortRate), Nakshatra (column 5) goes to slot 7
            // (Buffer28A), and Info (column 29) goes to slot 31 (Label2).
            string[] strArray = new string[str2.Length + 2];
            for (int index = 0; index < str1.Length; ++index)
                strArray[index] = str1[index];
            // Starting at slot 4 assumes the first row fills slots 0 to 3. Any extra columns in it
            // are overwritten here.
            for (int index = 2; index < str2.Length; ++index)
                strArray[index + 2] = str2[index];
            return StringtoMV(strArray);
        }

        /// <summary>
        /// On load, applies the current language and colours, and disables chkInformation when the
        /// calculation mode is MixMode.
        /// </summary>
        private void Muhurta_Master_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                ChangeLanguage();
                SetMuhurtaMasterColor();
                if (GlobalState.CalculationMode == "MixMode") chkInformation.IsEnabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Writes a FieldBuffers into the 37-slot positional layout that GetSettings feeds to
        /// StringtoMV. Each buffer is joined with commas, so {1,0,2} becomes "1,0,2". The parameter
        /// MV hides the field of the same name, so the argument is what gets written. Slots 28 and
        /// 29 (Buffer2B, Buffer2) fall where GetSettings places RahuKaal and Direction_TimeSetting.
        /// </summary>
        private string[] MVtoString(FieldBuffers MV)
        {
            return new string[37]
            {
        MV.Flag.ToString(),
        MV.Label1,
        MV.Status.ToString(),
        MV.Label3.ToString(),
        MV.ShortRate,
        MV.ShortSuffix,
        MV.Mode.ToString(),
        string.Join(",", MV.Buffer28A),
        string.Join(",", MV.Buffer31),
        string.Join(",", MV.Buffer12),
        string.Join(",", MV.Buffer28B),
        string.Join(",", MV.Buffer8B),
        string.Join(",", MV.Buffer13E),
        string.Join(",", MV.Buffer11B),
        string.Join(",", MV.Buffer14),
        string.Join(",", MV.Buffer14B),
        string.Join(",", MV.Buffer5B),
        string.Join(",", MV.Buffer7B),
        string.Join(",", MV.Buffer5A),
        string.Join(",", MV.Buffer7),
        string.Join(",", MV.Buffer27),
        string.Join(",", MV.Buffer10),
        string.Join(",", MV.Buffer32A),
        string.Join(",", MV.Buffer13B),
        string.Join(",", MV.Buffer13A),
        string.Join(",", MV.Buffer13D),
        string.Join(",", MV.Buffer11),
        string.Join(",", MV.Buffer8),
        string.Join(",", MV.Buffer2B),
        string.Join(",", MV.Buffer2),
        string.Join(",", MV.Buffer13C),
        MV.Label2,
        string.Join(",", MV.Buffer21),
        string.Join(",", MV.Buffer5D),
        string.Join(",", MV.Buffer27B),
        string.Join(",", MV.Buffer13F),
        string.Join(",", MV.Buffer5C)
            };
        }
    }
}

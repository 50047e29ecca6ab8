/*
 * Keeps the muhurta editor's controls and the shared MuhurtaValues buffers in step, in both
 * directions. The click handlers copy the checked radio of a group into a fixed slot of a buffer.
 * SetCheckBoxes goes the other way: it rebinds the checkbox list and ApplyButton to one group's
 * buffer and label set, restores the set radios from that buffer and toggles three grids.
 * SetLanguageChanges loads captions from resource strings and ends by calling
 * SetMuhurtaMasterFont, which applies the font scheme and then refreshes checkbox values and
 * option lists. SetNewModeInArray moves one byte of a buffer through a small cycle of codes chosen
 * by a mode.
 */
using System;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
    public partial class Muhurta_Master : UserControl
    {
        /// <summary>
        /// Stores the 0-based position of the checked one of the five direction radios in
        /// Buffer2[0]; for example, DirectionRadio3 checked gives 2. The chain stops at the first
        /// checked radio, and if none is checked Buffer2[0] keeps its old value.
        /// </summary>
        private void rdDir4_Click(object sender, RoutedEventArgs e)
        {
            if (DirectionRadio1.IsChecked == true) { MuhurtaValues.Buffer2[0] = 0; } 
            else if (DirectionRadio2.IsChecked == true) { MuhurtaValues.Buffer2[0] = 1; }
            else if (DirectionRadio3.IsChecked == true) { MuhurtaValues.Buffer2[0] = 2; }
            else if (DirectionRadio4.IsChecked == true) { MuhurtaValues.Buffer2[0] = 3; }
            else if (DirectionRadio5.IsChecked == true) { MuhurtaValues.Buffer2[0] = 4; }
        }

        /// <summary>
        /// Uses the same pattern for the nine-way set, writing 0 to 8 into Buffer2[1], so both
        /// direction choices share Buffer2 but never the same slot. As with the five-way set, when
        /// no radio is checked the slot is left unchanged.
        /// </summary>
        private void rdDir8_Click(object sender, RoutedEventArgs e)
        {
            if (Direction8Radio1.IsChecked == true) { MuhurtaValues.Buffer2[1] = 0; }
            else if (Direction8Radio2.IsChecked == true) { MuhurtaValues.Buffer2[1] = 1; }
            else if (Direction8Radio3.IsChecked == true) { MuhurtaValues.Buffer2[1] = 2; }
            else if (Direction8Radio4.IsChecked == true) { MuhurtaValues.Buffer2[1] = 3; }
            else if (Direction8Radio5.IsChecked == true) { MuhurtaValues.Buffer2[1] = 4; }
            else if (Direction8Radio6.IsChecked == true) { MuhurtaValues.Buffer2[1] = 5; }
            else if (Direction8Radio7.IsChecked == true) { MuhurtaValues.Buffer2[1] = 6; }
            else if (Direction8Radio8.IsChecked == true) { MuhurtaValues.Buffer2[1] = 7; }
            else if (Direction8Radio9.IsChecked == true) { MuhurtaValues.Buffer2[1] = 8; }
        }

        /// <summary>
        /// Writes the set choice A, B or C as the codes 1, 2 or 3 (1-based, unlike the direction
        /// handlers) into a slot of the buffer picked by SetMode. SetMode values other than 6, 7
        /// and 8 write nothing.
        /// </summary>
        private void rdSet_Click(object sender, RoutedEventArgs e)
        {
            // SetMode is read at click time, so each click writes into whichever buffer SetMode
            // names at that moment.
            switch (SetMode)
            {
                // SetMode 6 targets Buffer11B[10], the slot SetCheckBoxes reads back for group 7.
                // In the same way, SetMode 7 pairs with group 8 (Buffer14[13]) and SetMode 8 with
                // group 9 (Buffer14B[13]). Change both sides together when renumbering.
                case 6:
                    if (FirstPanelRadioA.IsChecked == true) { MuhurtaValues.Buffer11B[10] = 1; }
                    else if (FirstPanelRadioB.IsChecked == true) { MuhurtaValues.Buffer11B[10] = 2; }
                    else if (FirstPanelRadioC.IsChecked == true) { MuhurtaValues.Buffer11B[10] = 3; }
                    break;
                case 7:
                    if (FirstPanelRadioA.IsChecked == true) { MuhurtaValues.Buffer14[13] = 1; }
                    else if (FirstPanelRadioB.IsChecked == true) { MuhurtaValues.Buffer14[13] = 2; }
                    else if (FirstPanelRadioC.IsChecked == true) { MuhurtaValues.Buffer14[13] = 3; }
                    break;
                case 8:
                    if (FirstPanelRadioA.IsChecked == true) { MuhurtaValues.Buffer14B[13] = 1; }
                    else if (FirstPanelRadioB.IsChecked == true) { MuhurtaValues.Buffer14B[13] = 2; }
                    else if (FirstPanelRadioC.IsChecked == true) { MuhurtaValues.Buffer14B[13] = 3; }
                    break;
            }
        }

        /// <summary>
        /// Rebinds the shared CheckBoxes list and ApplyButton to one group's buffer and label set,
        /// then shows only the side grids that group needs. Group numbers are not LabelSets
        /// indexes: group 6 uses LabelSets[7] and group 27 uses LabelSets[6]. From group 7 on, the
        /// label index is group + 1, except group 28, which uses LabelSets[27].
        /// </summary>
        private void SetCheckBoxes(byte group)
        {
            // Every checkbox passes through CollapseCheckBox before any binding, so the switch
            // below always starts from the same reset state, whatever group was shown before.
            // Groups with no case (12, 14, 16, 23, 25 and 26 within 0 to 28) get only this reset.
            CheckBoxes.ForEach(CollapseCheckBox);
            switch (group)
            {
                // The last two arguments vary by group (27 and 1 here, 9 and 4 for group 15) and
                // are passed to SetProperty as they are, together with the matching MuhurtaValues
                // buffer.
                case 0: SetProperty(ref CheckBoxes, MuhurtaValues.Buffer28A, ref ApplyButton, LabelSets[0], 27, 1); break;
                case 1: SetProperty(ref CheckBoxes, MuhurtaValues.Buffer31, ref ApplyButton, LabelSets[1], 30, 1); break;
                case 2: SetProperty(ref CheckBoxes, MuhurtaValues.Buffer12, ref ApplyButton, LabelSets[2], 11, 1); break;
                case 3: SetProperty(ref CheckBoxes, MuhurtaValues.Buffer28B, ref ApplyButton, LabelSets[3], 27, 1); break;
                case 4: SetProperty(ref CheckBoxes, MuhurtaValues.Buffer8B, ref ApplyButton, LabelSets[4], 7, 1); break;
                case 5: SetProperty(ref CheckBoxes, MuhurtaValues.Buffer13E, ref ApplyButton, LabelSets[5], 12, 1); break;
                // Case 27 sits among the low groups but is bound to LabelSets[6] with a final
                // argument of 2. Groups 0 to 6 all pass 1.
                case 27: SetProperty(ref CheckBoxes, MuhurtaValues.Buffer13F, ref ApplyButton, LabelSets[6], 12, 2); break;
                case 6: SetProperty(ref CheckBoxes, MuhurtaValues.Buffer13C, ref ApplyButton, LabelSets[7], 12, 1); break;
                // Groups 7 to 9 also restore the A/B/C set radios from the buffer slot that
                // rdSet_Click writes, here Buffer11B[10]. A stored value outside 1 to 3, such as
                // 0, checks no radio, so the radios keep whatever was checked for the previous
                // group.
                case 7: SetProperty(ref CheckBoxes, MuhurtaValues.Buffer11B, ref ApplyButton, LabelSets[8], 9, 1);
                    switch (MuhurtaValues.Buffer11B[10])
                    {
                        case 1: FirstPanelRadioA.IsChecked = true; break;
                        case 2: FirstPanelRadioB.IsChecked = true; break;
                        case 3: FirstPanelRadioC.IsChecked = true; break;
                    }
                    break;
                // Group 8 reads its set code from Buffer14[13], with the same 1 to 3 mapping.
                case 8: SetProperty(ref CheckBoxes, MuhurtaValues.Buffer14, ref ApplyButton, LabelSets[9], 12, 1);
                    switch (MuhurtaValues.Buffer14[13])
                    {
                        case 1: FirstPanelRadioA.IsChecked = true; break;
                        case 2: FirstPanelRadioB.IsChecked = true; break;
                        case 3: FirstPanelRadioC.IsChecked = true; break;
                    }
                    break;
                // Group 9 reads its set code from Buffer14B[13].
                case 9: SetProperty(ref CheckBoxes, MuhurtaValues.Buffer14B, ref ApplyButton, LabelSets[10], 12, 1);
                    switch (MuhurtaValues.Buffer14B[13])
                    {
                        case 1: FirstPanelRadioA.IsChecked = true; break;
                        case 2: FirstPanelRadioB.IsChecked = true; break;
                        case 3: FirstPanelRadioC.IsChecked = true; break;
                    }
                    break;
                // Groups 10 and 28 bind different buffers and label sets but pass the same
                // trailing pair, 4 and 2.
                case 10: SetProperty(ref CheckBoxes, MuhurtaValues.Buffer5B, ref ApplyButton, LabelSets[11], 4, 2); break;
                case 28: SetProperty(ref CheckBoxes, MuhurtaValues.Buffer5C, ref ApplyButton, LabelSets[27], 4, 2); break;
                case 11: SetProperty(ref CheckBoxes, MuhurtaValues.Buffer7B, ref ApplyButton, LabelSets[12], 6, 2); break;
                case 13: SetProperty(ref CheckBoxes, MuhurtaValues.Buffer7, ref ApplyButton, LabelSets[14], 6, 2); break;
                case 15: SetProperty(ref CheckBoxes, MuhurtaValues.Buffer10, ref ApplyButton, LabelSets[16], 9, 4); break;
                case 17: SetProperty(ref CheckBoxes, MuhurtaValues.Buffer13B, ref ApplyButton, LabelSets[18], 12, 1); break;
                case 18: SetProperty(ref CheckBoxes, MuhurtaValues.Buffer13A, ref ApplyButton, LabelSets[19], 12, 1); break;
                case 19: SetProperty(ref CheckBoxes, MuhurtaValues.Buffer13D, ref ApplyButton, LabelSets[20], 12, 1); break;
                case 20: SetProperty(ref CheckBoxes, MuhurtaValues.Buffer11, ref ApplyButton, LabelSets[21], 10, 1); break;
                case 21: SetProperty(ref CheckBoxes, MuhurtaValues.Buffer8, ref ApplyButton, LabelSets[22], 7, 1); break;
                case 22: SetProperty(ref CheckBoxes, MuhurtaValues.Buffer21, ref ApplyButton, LabelSets[23], 20, 2); break;
                case 24: SetProperty(ref CheckBoxes, MuhurtaValues.Buffer27B, ref ApplyButton, LabelSets[25], 26, 2); break;
            }

            // SetModeGrid shows only for groups 7, 8 and 9, the three groups that restore set
            // radios above. CalendarGrid shows only for group 24, and Muhurta_Grid only for group
            // 14, which has no checkbox binding.
            SetModeGrid.Visibility  = group > 6 && group < 10 ? Visibility.Visible : Visibility.Collapsed;
            CalendarGrid.Visibility = group==24 ? Visibility.Visible : Visibility.Collapsed;
            Muhurta_Grid.Visibility = group==14 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Fills captions from resource strings. Each lookup goes through
        /// GlobalState.ExpandTemplateSegments, which returns an array; captions that need a single
        /// string take element 0.
        /// </summary>
        private void SetLanguageChanges()
        {
            try
            {
                // Resources is passed by ref to each expansion call, so every later lookup uses
                // whatever instance the previous call leaves in that field.
                FirstDayLabel.Content  = GlobalState.ExpandTemplateSegments(Resources.GetString("MuhuratMaster"), ref Resources)[0];
                // MuhuratStr must yield at least 19 segments, because indexes 0 to 18 are read
                // below. A shorter array throws IndexOutOfRangeException. The catch turns that
                // into a message box, but the captions set before the failure keep their new text.
                string[] str      = GlobalState.ExpandTemplateSegments(Resources.GetString("MuhuratStr"), ref Resources);

                // Segments 0 to 6 go to the headings and item labels in order, and segment 7 goes
                // to the direction heading.
                FirstTimeLabel.Content    = str[0];
                ThirdTitleLabel.Content   = str[1];
                FourthTitleLabel.Content  = str[2];
                ItemLabel4.Content        = str[3];
                ItemLabel5.Content        = str[4];
                ItemLabel6.Content        = str[5];
                ItemLabel7.Content        = str[6];

                DirectionLabel.Content    = str[7];
                DirectionRadio1.Content   = str[8];
                DirectionRadio2.Content   = str[9];
                DirectionRadio3.Content   = str[10];
                DirectionRadio4.Content   = str[11];
                DirectionRadio5.Content   = str[12];
                // The nine-way radios reuse segments 8 to 12 for their first five captions, so
                // both direction sets show the same wording there. Only segments 13 to 16 belong
                // to the nine-way set alone.
                Direction8Radio1.Content  = str[8];
                Direction8Radio2.Content  = str[9];
                Direction8Radio3.Content  = str[10];
                Direction8Radio4.Content  = str[11];
                Direction8Radio5.Content  = str[12];
                Direction8Radio6.Content  = str[13];
                Direction8Radio7.Content  = str[14];
                Direction8Radio8.Content  = str[15];
                Direction8Radio9.Content  = str[16];

                // Add, Delete and Exit come from their own resource keys, while But_Delete and
                // But_Change take segments 17 and 18 of MuhuratStr. It is But_Remove, not
                // But_Delete, that gets the "Delete" resource.
                But_Add.Content          = GlobalState.ExpandTemplateSegments(Resources.GetString("Add"), ref Resources)[0];
                But_Remove.Content      = GlobalState.ExpandTemplateSegments(Resources.GetString("Delete"), ref Resources)[0];
                But_Delete.Content      = str[17];
                But_Change.Content      = str[18];
                But_Exit.Content        = GlobalState.ExpandTemplateSegments(Resources.GetString("Exit"), ref Resources)[0];

                // MuhuratSet needs at least three segments, one per set radio, in the order of the
                // codes 1 to 3 that rdSet_Click stores.
                string[] set            = GlobalState.ExpandTemplateSegments(Resources.GetString("MuhuratSet"), ref Resources);
                FirstPanelRadioA.Content = set[0];
                FirstPanelRadioB.Content = set[1];
                FirstPanelRadioC.Content = set[2];

                string[] newDateTimeOptions
                                         = GlobalState.ExpandTemplateSegments(Resources.GetString("AstroCalendarTypeNm"), ref Resources);
                // Only segments 6 and 7 of AstroCalendarTypeNm are used, each shown twice: radios
                // 1 and 3 share segment 6, and radios 2 and 4 share segment 7.
                CalendarRadio1.Content   = newDateTimeOptions[6];
                CalendarRadio2.Content   = newDateTimeOptions[7];
                CalendarRadio3.Content   = newDateTimeOptions[6];
                CalendarRadio4.Content   = newDateTimeOptions[7];

                // MuhurtaLegend must supply at least five segments, one for each info label.
                string[] muhurtaLeg      = GlobalState.ExpandTemplateSegments(Resources.GetString("MuhurtaLegend"), ref Resources);
                InfoLabel01.Content      = muhurtaLeg[0];
                InfoLabel02.Content      = muhurtaLeg[1];
                InfoLabel03.Content      = muhurtaLeg[2];
                InfoLabel04.Content      = muhurtaLeg[3];
                InfoLabel05.Content      = muhurtaLeg[4];

                // Fonts are applied only after every caption is set. If any lookup above throws,
                // this call is skipped, and the font scheme, checkbox values and option lists are
                // not refreshed.
                SetMuhurtaMasterFont();
            }
            catch (Exception ex)
            {
                // new StackFrame() with no arguments describes the current frame, so the message
                // ends with this method's name.
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Applies the shared GlobalState.FontScheme to the control's elements, then refreshes
        /// checkbox values and option lists. Sizes come from two sources. The headings, direction
        /// and set radios, buttons and ComboBox1 to ComboBox4 take BaseFontSize. The panel radios,
        /// hora radios, ColorCheck captions, calendar radios and the remaining combos take
        /// FontScheme.TextFontSize.
        /// </summary>
        private void SetMuhurtaMasterFont()
        {
            try
            {
                // Only the first heading uses TitleFont. The other headings and ItemLabel7 use
                // LabelFont, and ItemLabel4 to ItemLabel6 use TextFont.
                FirstDayLabel.FontFamily    = GlobalState.FontScheme.TitleFont;
                FirstDayLabel.FontSize      = BaseFontSize;

                FirstTimeLabel.FontFamily   = GlobalState.FontScheme.LabelFont;
                FirstTimeLabel.FontSize     = BaseFontSize;
                ThirdTitleLabel.FontFamily  = GlobalState.FontScheme.LabelFont;
                ThirdTitleLabel.FontSize    = BaseFontSize;
                FourthTitleLabel.FontFamily = GlobalState.FontScheme.LabelFont;
                FourthTitleLabel.FontSize   = BaseFontSize;
                ItemLabel4.FontFamily       = GlobalState.FontScheme.TextFont;
                ItemLabel4.FontSize         = BaseFontSize;
                ItemLabel5.FontFamily       = GlobalState.FontScheme.TextFont;
                ItemLabel5.FontSize         = BaseFontSize;
                ItemLabel6.FontFamily       = GlobalState.FontScheme.TextFont;
                ItemLabel6.FontSize         = BaseFontSize;
                ItemLabel7.FontFamily       = GlobalState.FontScheme.LabelFont;
                ItemLabel7.FontSize         = BaseFontSize;
                DirectionLabel.FontFamily   = GlobalState.FontScheme.LabelFont;
                DirectionLabel.FontSize     = BaseFontSize;

                // The legend labels get a family but no size, so they keep whatever size they
                // already have.
                InfoLabel01.FontFamily      = GlobalState.FontScheme.TextFont;
                InfoLabel02.FontFamily      = GlobalState.FontScheme.TextFont;
                InfoLabel03.FontFamily      = GlobalState.FontScheme.TextFont;
                InfoLabel04.FontFamily      = GlobalState.FontScheme.TextFont;
                InfoLabel05.FontFamily      = GlobalState.FontScheme.TextFont;

                // ApplyButton and the first four combos use ComboFont, while the later combos use
                // TextFont.
                ApplyButton.FontFamily      = GlobalState.FontScheme.ComboFont;
                ApplyButton.FontSize        = BaseFontSize;
                ComboBox1.FontFamily        = GlobalState.FontScheme.ComboFont;
                ComboBox1.FontSize          = BaseFontSize;
                ComboBox2.FontFamily        = GlobalState.FontScheme.ComboFont;
                ComboBox2.FontSize          = BaseFontSize;
                ComboBox3.FontFamily        = GlobalState.FontScheme.ComboFont;
                ComboBox3.FontSize          = BaseFontSize;
                ComboBox4.FontFamily        = GlobalState.FontScheme.ComboFont;
                ComboBox4.FontSize          = BaseFontSize;

                DirectionRadio1.FontFamily  = GlobalState.FontScheme.TextFont;
                DirectionRadio1.FontSize    = BaseFontSize;
                DirectionRadio2.FontFamily  = GlobalState.FontScheme.TextFont;
                DirectionRadio2.FontSize    = BaseFontSize;
                DirectionRadio3.FontFamily  = GlobalState.FontScheme.TextFont;
                DirectionRadio3.FontSize    = BaseFontSize;
                DirectionRadio4.FontFamily  = GlobalState.FontScheme.TextFont;
                DirectionRadio4.FontSize    = BaseFontSize;
                DirectionRadio5.FontFamily  = GlobalState.FontScheme.TextFont;
                DirectionRadio5.FontSize    = BaseFontSize;
                Direction8Radio1.FontFamily = GlobalState.FontScheme.TextFont;
                Direction8Radio1.FontSize   = BaseFontSize;
                Direction8Radio2.FontFamily = GlobalState.FontScheme.TextFont;
                Direction8Radio2.FontSize   = BaseFontSize;
                Direction8Radio3.FontFamily = GlobalState.FontScheme.TextFont;
                Direction8Radio3.FontSize   = BaseFontSize;
                Direction8Radio4.FontFamily = GlobalState.FontScheme.TextFont;
                Direction8Radio4.FontSize   = BaseFontSize;
                Direction8Radio5.FontFamily = GlobalState.FontScheme.TextFont;
                Direction8Radio5.FontSize   = BaseFontSize;
                Direction8Radio6.FontFamily = GlobalState.FontScheme.TextFont;
                Direction8Radio6.FontSize   = BaseFontSize;
                Direction8Radio7.FontFamily = GlobalState.FontScheme.TextFont;
                Direction8Radio7.FontSize   = BaseFontSize;
                Direction8Radio9.FontFamily = GlobalState.FontScheme.TextFont;
                Direction8Radio9.FontSize   = BaseFontSize;
                Direction8Radio8.FontFamily = GlobalState.FontScheme.TextFont;
                Direction8Radio8.FontSize   = BaseFontSize;

                FirstPanelRadioA.FontFamily = GlobalState.FontScheme.TextFont;
                FirstPanelRadioA.FontSize   = BaseFontSize;
                FirstPanelRadioB.FontFamily = GlobalState.FontScheme.TextFont;
                FirstPanelRadioB.FontSize   = BaseFontSize;
                FirstPanelRadioC.FontFamily = GlobalState.FontScheme.TextFont;
                FirstPanelRadioC.FontSize   = BaseFontSize;

                But_Add.FontFamily          = GlobalState.FontScheme.ButtonFont;
                But_Add.FontSize            = BaseFontSize;
                But_Remove.FontFamily      = GlobalState.FontScheme.ButtonFont;
                But_Remove.FontSize        = BaseFontSize;
                But_Delete.FontFamily      = GlobalState.FontScheme.ButtonFont;
                But_Delete.FontSize        = BaseFontSize;
                But_Change.FontFamily      = GlobalState.FontScheme.ButtonFont;
                But_Change.FontSize        = BaseFontSize;
                But_Exit.FontFamily        = GlobalState.FontScheme.ButtonFont;
                But_Exit.FontSize          = BaseFontSize;

                // FifthPanel radios A to H take the scheme's TextFontSize rather than
                // BaseFontSize.
                FifthPanelRadioA.FontFamily = GlobalState.FontScheme.TextFont;
                FifthPanelRadioA.FontSize   = GlobalState.FontScheme.TextFontSize;
                FifthPanelRadioB.FontFamily = GlobalState.FontScheme.TextFont;
                FifthPanelRadioB.FontSize   = GlobalState.FontScheme.TextFontSize;
                FifthPanelRadioC.FontFamily = GlobalState.FontScheme.TextFont;
                FifthPanelRadioC.FontSize   = GlobalState.FontScheme.TextFontSize;
                FifthPanelRadioD.FontFamily = GlobalState.FontScheme.TextFont;
                FifthPanelRadioD.FontSize   = GlobalState.FontScheme.TextFontSize;
                FifthPanelRadioE.FontFamily = GlobalState.FontScheme.TextFont;
                FifthPanelRadioE.FontSize   = GlobalState.FontScheme.TextFontSize;
                FifthPanelRadioF.FontFamily = GlobalState.FontScheme.TextFont;
                FifthPanelRadioF.FontSize   = GlobalState.FontScheme.TextFontSize;
                FifthPanelRadioG.FontFamily = GlobalState.FontScheme.TextFont;
                FifthPanelRadioG.FontSize   = GlobalState.FontScheme.TextFontSize;
                FifthPanelRadioH.FontFamily = GlobalState.FontScheme.TextFont;
                FifthPanelRadioH.FontSize   = GlobalState.FontScheme.TextFontSize;

                // ColorCheck controls are styled through their Caption element, not through the
                // control itself.
                ColorCheck1.Caption.FontFamily = GlobalState.FontScheme.TextFont;
                ColorCheck1.Caption.FontSize   = GlobalState.FontScheme.TextFontSize;
                ColorCheck2.Caption.FontFamily = GlobalState.FontScheme.TextFont;
                ColorCheck2.Caption.FontSize   = GlobalState.FontScheme.TextFontSize;

                // The hora radios are set in the order 1–4, 9–12, 5–8, 13–16. All sixteen get the
                // same family and size, so the order has no effect.
                HoraRadio01.FontFamily      = GlobalState.FontScheme.TextFont;
                HoraRadio01.FontSize        = GlobalState.FontScheme.TextFontSize;
                HoraRadio02.FontFamily      = GlobalState.FontScheme.TextFont;
                HoraRadio02.FontSize        = GlobalState.FontScheme.TextFontSize;
                HoraRadio03.FontFamily      = GlobalState.FontScheme.TextFont;
                HoraRadio03.FontSize        = GlobalState.FontScheme.TextFontSize;
                HoraRadio04.FontFamily      = GlobalState.FontScheme.TextFont;
                HoraRadio04.FontSize        = GlobalState.FontScheme.TextFontSize;
                HoraRadio09.FontFamily      = GlobalState.FontScheme.TextFont;
                HoraRadio09.FontSize        = GlobalState.FontScheme.TextFontSize;
                HoraRadio10.FontFamily      = GlobalState.FontScheme.TextFont;
                HoraRadio10.FontSize        = GlobalState.FontScheme.TextFontSize;
                HoraRadio11.FontFamily      = GlobalState.FontScheme.TextFont;
                HoraRadio11.FontSize        = GlobalState.FontScheme.TextFontSize;
                HoraRadio12.FontFamily      = GlobalState.FontScheme.TextFont;
                HoraRadio12.FontSize        = GlobalState.FontScheme.TextFontSize;
                HoraRadio05.FontFamily      = GlobalState.FontScheme.TextFont;
                HoraRadio05.FontSize        = GlobalState.FontScheme.TextFontSize;
                HoraRadio06.FontFamily      = GlobalState.FontScheme.TextFont;
                HoraRadio06.FontSize        = GlobalState.FontScheme.TextFontSize;
                HoraRadio07.FontFamily      = GlobalState.FontScheme.TextFont;
                HoraRadio07.FontSize        = GlobalState.FontScheme.TextFontSize;
                HoraRadio08.FontFamily      = GlobalState.FontScheme.TextFont;
                HoraRadio08.FontSize        = GlobalState.FontScheme.TextFontSize;
                HoraRadio13.FontFamily      = GlobalState.FontScheme.TextFont;
                HoraRadio13.FontSize        = GlobalState.FontScheme.TextFontSize;
                HoraRadio14.FontFamily      = GlobalState.FontScheme.TextFont;
                HoraRadio14.FontSize        = GlobalState.FontScheme.TextFontSize;
                HoraRadio15.FontFamily      = GlobalState.FontScheme.TextFont;
                HoraRadio15.FontSize        = GlobalState.FontScheme.TextFontSize;
                HoraRadio16.FontFamily      = GlobalState.FontScheme.TextFont;
                HoraRadio16.FontSize        = GlobalState.FontScheme.TextFontSize;

                ColorCheck3.Caption.FontFamily = GlobalState.FontScheme.TextFont;
                ColorCheck3.Caption.FontSize   = GlobalState.FontScheme.TextFontSize;
                ColorCheck4.Caption.FontFamily = GlobalState.FontScheme.TextFont;
                ColorCheck4.Caption.FontSize   = GlobalState.FontScheme.TextFontSize;

                // The calendar radios get the same scheme values in reverse order. Their captions
                // are shared in pairs by SetLanguageChanges.
                CalendarRadio4.FontFamily   = GlobalState.FontScheme.TextFont;
                CalendarRadio4.FontSize     = GlobalState.FontScheme.TextFontSize;
                CalendarRadio2.FontFamily   = GlobalState.FontScheme.TextFont;
                CalendarRadio2.FontSize     = GlobalState.FontScheme.TextFontSize;
                CalendarRadio3.FontFamily   = GlobalState.FontScheme.TextFont;
                CalendarRadio3.FontSize     = GlobalState.FontScheme.TextFontSize;
                CalendarRadio1.FontFamily   = GlobalState.FontScheme.TextFont;
                CalendarRadio1.FontSize     = GlobalState.FontScheme.TextFontSize;

                ColorCheck5.Caption.FontFamily  = GlobalState.FontScheme.TextFont;
                ColorCheck5.Caption.FontSize    = GlobalState.FontScheme.TextFontSize;
                ColorCheck6.Caption.FontFamily  = GlobalState.FontScheme.TextFont;
                ColorCheck6.Caption.FontSize    = GlobalState.FontScheme.TextFontSize;
                ColorCheck7.Caption.FontFamily  = GlobalState.FontScheme.TextFont;
                ColorCheck7.Caption.FontSize    = GlobalState.FontScheme.TextFontSize;
                ColorCheck8.Caption.FontFamily  = GlobalState.FontScheme.TextFont;
                ColorCheck8.Caption.FontSize    = GlobalState.FontScheme.TextFontSize;
                ColorCheck9.Caption.FontFamily  = GlobalState.FontScheme.TextFont;
                ColorCheck9.Caption.FontSize    = GlobalState.FontScheme.TextFontSize;
                ColorCheck10.Caption.FontFamily = GlobalState.FontScheme.TextFont;
                ColorCheck10.Caption.FontSize   = GlobalState.FontScheme.TextFontSize;

                // This block and the next two give TextFont and TextFontSize to three columns of
                // combos: ComboBox5 to ComboBox17 in steps of 3 plus AspectCombo01, then ComboBox6
                // to ComboBox18 plus AspectCombo02, then ComboBox7 to ComboBox19 plus
                // AspectCombo03.
                ComboBox5.FontFamily        = GlobalState.FontScheme.TextFont;
                ComboBox5.FontSize          = GlobalState.FontScheme.TextFontSize;
                ComboBox8.FontFamily        = GlobalState.FontScheme.TextFont;
                ComboBox8.FontSize          = GlobalState.FontScheme.TextFontSize;
                ComboBox11.FontFamily       = GlobalState.FontScheme.TextFont;
                ComboBox11.FontSize         = GlobalState.FontScheme.TextFontSize;
                ComboBox14.FontFamily       = GlobalState.FontScheme.TextFont;
                ComboBox14.FontSize         = GlobalState.FontScheme.TextFontSize;
                ComboBox17.FontFamily       = GlobalState.FontScheme.TextFont;
                ComboBox17.FontSize         = GlobalState.FontScheme.TextFontSize;
                AspectCombo01.FontFamily    = GlobalState.FontScheme.TextFont;
                AspectCombo01.FontSize      = GlobalState.FontScheme.TextFontSize;

                ComboBox6.FontFamily        = GlobalState.FontScheme.TextFont;
                ComboBox6.FontSize          = GlobalState.FontScheme.TextFontSize;
                ComboBox9.FontFamily        = GlobalState.FontScheme.TextFont;
                ComboBox9.FontSize          = GlobalState.FontScheme.TextFontSize;
                ComboBox12.FontFamily       = GlobalState.FontScheme.TextFont;
                ComboBox12.FontSize         = GlobalState.FontScheme.TextFontSize;
                ComboBox15.FontFamily       = GlobalState.FontScheme.TextFont;
                ComboBox15.FontSize         = GlobalState.FontScheme.TextFontSize;
                ComboBox18.FontFamily       = GlobalState.FontScheme.TextFont;
                ComboBox18.FontSize         = GlobalState.FontScheme.TextFontSize;
                AspectCombo02.FontFamily    = GlobalState.FontScheme.TextFont;
                AspectCombo02.FontSize      = GlobalState.FontScheme.TextFontSize;

                AspectCombo03.FontFamily    = GlobalState.FontScheme.TextFont;
                ComboBox19.FontFamily       = GlobalState.FontScheme.TextFont;
                ComboBox16.FontFamily       = GlobalState.FontScheme.TextFont;
                ComboBox13.FontFamily       = GlobalState.FontScheme.TextFont;
                ComboBox10.FontFamily       = GlobalState.FontScheme.TextFont;
                ComboBox7.FontFamily        = GlobalState.FontScheme.TextFont;
                AspectCombo03.FontSize      = GlobalState.FontScheme.TextFontSize;
                ComboBox19.FontSize         = GlobalState.FontScheme.TextFontSize;
                ComboBox16.FontSize         = GlobalState.FontScheme.TextFontSize;
                ComboBox13.FontSize         = GlobalState.FontScheme.TextFontSize;
                ComboBox10.FontSize         = GlobalState.FontScheme.TextFontSize;
                ComboBox7.FontSize          = GlobalState.FontScheme.TextFontSize;

                // Language codes 0, 4, 5 and 6 use the button font for the notes box. Every other
                // code restores BaseFontFamily, the language's face. The size is set to BaseFontSize in every branch.
                if (LanguageCode == 0)
                {
                    NotesTextBox.FontFamily = GlobalState.FontScheme.ButtonFont;
                }
                else if (LanguageCode == 4 || LanguageCode == 5 || LanguageCode == 6)
                {
                    NotesTextBox.FontFamily = GlobalState.FontScheme.ButtonFont;
                }
                else
                {
                    NotesTextBox.FontFamily = BaseFontFamily;
                }
                NotesTextBox.FontSize = BaseFontSize;
                // ToList copies the grid's ColorCheckBox children into a List so that List.ForEach
                // can be used. Every ColorCheckBox in CheckBoxGrid passes through
                // SetCheckBoxFirstValue, and only after all of them have done so, through
                // SetCheckBoxSecondValue.
                CheckBoxGrid.Children.OfType<ColorCheckBox>().ToList().ForEach(SetCheckBoxFirstValue);
                CheckBoxGrid.Children.OfType<ColorCheckBox>().ToList().ForEach(SetCheckBoxSecondValue);
                // FillMuhurtaOptions runs last, after the fonts and checkbox values. An exception
                // in any step is caught below and reported with the method name, and every step
                // after the failing one is skipped.
                FillMuhurtaOptions();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " " + new System.Diagnostics.StackFrame().GetMethod().Name);
            }
        }

        /// <summary>
        /// Moves values[index] one step along a cycle picked by mode. Codes outside that cycle, and
        /// any mode other than 1 to 4, leave the byte unchanged. An index beyond the array throws
        /// IndexOutOfRangeException.
        /// </summary>
        private void SetNewModeInArray(ref byte[] values, byte mode, byte index)
        {
            switch (mode)
            {
                case 1:
                    // Mode 1 cycles 0 → 4 → 1 → 0: starting from 1, three calls give 0, then 4,
                    // then 1 again. Codes 2 and 3 are listed only so that they stay as they are.
                    switch (values[index])
                    {
                        case 2: break;
                        case 3: break;
                        case 0: values[index] = 4; break;
                        case 1: values[index] = 0; break;
                        case 4: values[index] = 1; break;
                    }
                    break;
                // Mode 2 toggles between 0 and 4. Any other code, including 1, 2 and 3, stays put.
                case 2:
                    switch (values[index])
                    {
                        case 0: values[index] = 4; break;
                        case 4: values[index] = 0; break;
                    }
                    break;
                // Mode 3 cycles 2 → 3 → 4 → 2: a byte holding 3 becomes 4, then 2 on the next
                // call, then 3.
                case 3:
                    switch (values[index])
                    {
                        case 3: values[index] = 4; break;
                        case 4: values[index] = 2; break;
                        case 2: values[index] = 3; break;
                    }
                    break;
                // Mode 4 toggles between 2 and 4 and leaves 3 in place, so unlike mode 3 it never
                // moves from 2 or 4 to 3.
                case 4:
                    switch (values[index])
                    {
                        case 3: break;
                        case 4: values[index] = 2; break;
                        case 2: values[index] = 4; break;
                    }
                    break;
            }
        }
    }
}

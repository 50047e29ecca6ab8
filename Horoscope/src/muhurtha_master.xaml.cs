/*
 * Handlers that copy a Muhurta form's checkbox, radio-button and combo-box choices into shared
 * byte buffers on MuhurtaValues as the user edits them. SetMode selects the target: when it is 14
 * a row goes to Buffer27, otherwise to Buffer32A one slot higher, while the remaining handlers
 * write only Buffer32A or only Buffer5A. Each of the first five rows takes four consecutive slots
 * (checkbox, month, paksha, tithi), at Buffer27[5..24] or Buffer32A[6..25], and a sixth row uses
 * Buffer32A[26..29]. The two calendar radio buttons record 0 or 1 in the slot after the rows and
 * rotate the month combos.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Horoscope {
    public partial class Muhurta_Master : UserControl {
        /// <summary>
        /// Row 1 flag slot; rows 2 to 5 below follow the same pattern at every fourth index
        /// (Buffer27 5, 9, 13, 17, 21 or Buffer32A 6, 10, 14, 18, 22).
        /// </summary>
        void chk39_MouseLeftButtonDown(object b, MouseButtonEventArgs e) { if (SetMode == 14) MuhurtaValues.Buffer27[5] = aprw.IfSelected(); else MuhurtaValues.Buffer32A[6] = aprw.IfSelected(); }
        void chk40_MouseLeftButtonDown(object b, MouseButtonEventArgs e) { if (SetMode == 14) MuhurtaValues.Buffer27[9] = AyanamsaCheck.IfSelected(); else MuhurtaValues.Buffer32A[10] = AyanamsaCheck.IfSelected(); }
        void chk41_MouseLeftButtonDown(object b, MouseButtonEventArgs e) { if (SetMode == 14) MuhurtaValues.Buffer27[13] = apsg.IfSelected(); else MuhurtaValues.Buffer32A[14] = apsg.IfSelected(); }
        void chk42_MouseLeftButtonDown(object b, MouseButtonEventArgs e) { if (SetMode == 14) MuhurtaValues.Buffer27[17] = apsl.IfSelected(); else MuhurtaValues.Buffer32A[18] = apsl.IfSelected(); }
        void chk43_MouseLeftButtonDown(object b, MouseButtonEventArgs e) { if (SetMode == 14) MuhurtaValues.Buffer27[21] = apsq.IfSelected(); else MuhurtaValues.Buffer32A[22] = apsq.IfSelected(); }
        /// <summary>
        /// The sixth row has no SetMode branch, so its flag is written to Buffer32A[26] even when
        /// SetMode is 14.
        /// </summary>
        void chk44_MouseLeftButtonDown(object b, MouseButtonEventArgs e) { MuhurtaValues.Buffer32A[26] = AspectCheck.IfSelected(); }
        /// <summary>
        /// Buffer5A holds separate settings: flags at 0 and 3 and radio-group codes at 1, 2, 4 and
        /// 5.
        /// </summary>
        void chk45_MouseLeftButtonDown(object b, MouseButtonEventArgs e) { MuhurtaValues.Buffer5A[0] = ColorCheck3.IfSelected(); }
        void chk46_MouseLeftButtonDown(object b, MouseButtonEventArgs e) { MuhurtaValues.Buffer5A[3] = aprf.IfSelected(); }
        /// <summary>
        /// Each radio group stores a 1-based code, 1 to 4, for the option chosen; this group writes
        /// Buffer5A[1], and rbJupCmbst3 and rbJupCmbst4 further down complete it.
        /// </summary>
        void rbJupCmbst1_Checked(object b, RoutedEventArgs e) { MuhurtaValues.Buffer5A[1] = 1; }
        void rbJupCmbst2_Checked(object b, RoutedEventArgs e) { MuhurtaValues.Buffer5A[1] = 2; }
        void rbVenCmbst1_Checked(object b, RoutedEventArgs e) { MuhurtaValues.Buffer5A[4] = 1; }
        void rbVenCmbst2_Checked(object b, RoutedEventArgs e) { MuhurtaValues.Buffer5A[4] = 2; }
        void rbVenCmbst3_Checked(object b, RoutedEventArgs e) { MuhurtaValues.Buffer5A[4] = 3; }
        void rbVenCmbst4_Checked(object b, RoutedEventArgs e) { MuhurtaValues.Buffer5A[4] = 4; }
        void rbJupCmbst3_Checked(object b, RoutedEventArgs e) { MuhurtaValues.Buffer5A[1] = 3; }
        void rbJupCmbst4_Checked(object b, RoutedEventArgs e) { MuhurtaValues.Buffer5A[1] = 4; }
        /// <summary>
        /// The two "After" groups write Buffer5A[2] for Jupiter and Buffer5A[5] for Venus, each
        /// with codes 1 to 4.
        /// </summary>
        void rbJupCmbstAfter1_Checked(object b, RoutedEventArgs e) { MuhurtaValues.Buffer5A[2] = 1; }
        void rbJupCmbstAfter2_Checked(object b, RoutedEventArgs e) { MuhurtaValues.Buffer5A[2] = 2; }
        void rbJupCmbstAfter3_Checked(object b, RoutedEventArgs e) { MuhurtaValues.Buffer5A[2] = 3; }
        void rbJupCmbstAfter4_Checked(object b, RoutedEventArgs e) { MuhurtaValues.Buffer5A[2] = 4; }
        void rbVenCmbstAfter1_Checked(object b, RoutedEventArgs e) { MuhurtaValues.Buffer5A[5] = 1; }
        void rbVenCmbstAfter2_Checked(object b, RoutedEventArgs e) { MuhurtaValues.Buffer5A[5] = 2; }
        void rbVenCmbstAfter3_Checked(object b, RoutedEventArgs e) { MuhurtaValues.Buffer5A[5] = 3; }
        void rbVenCmbstAfter4_Checked(object b, RoutedEventArgs e) { MuhurtaValues.Buffer5A[5] = 4; }

        void cmbMah1_SelectionChanged(object b, SelectionChangedEventArgs e) {
            // The combo handlers ignore changes while isResultShown is set, so selections made
            // while a result is displayed leave the buffers unchanged.
            if (isResultShown) return;
            // The month is stored as the raw 0-based index; with no selection, SelectedIndex is
            // -1, and the unchecked cast stores 255.
            if (SetMode == 14) MuhurtaValues.Buffer27[6] = (byte)aprx.SelectedIndex;
            else MuhurtaValues.Buffer32A[7] = (byte)aprx.SelectedIndex;
        }

        void cmbPaksh1_SelectionChanged(object b, SelectionChangedEventArgs e) {
            if (isResultShown) return;
            if (SetMode == 14) MuhurtaValues.Buffer27[7] = (byte)apry.SelectedIndex;
            else MuhurtaValues.Buffer32A[8] = (byte)apry.SelectedIndex;
        }

        void cmbTithi1_SelectionChanged(object b, SelectionChangedEventArgs e) {
            if (isResultShown) return;
            // Tithi is stored 1-based, so the first entry becomes 1; with no selection -1 + 1
            // gives 0.
            if (SetMode == 14) MuhurtaValues.Buffer27[8] = (byte)(ComboBox7.SelectedIndex + 1);
            else MuhurtaValues.Buffer32A[9] = (byte)(ComboBox7.SelectedIndex + 1);
        }

        void cmbMah2_SelectionChanged(object b, SelectionChangedEventArgs e) {
            if (isResultShown) return;
            if (SetMode == 14) MuhurtaValues.Buffer27[10] = (byte)apsc.SelectedIndex;
            else MuhurtaValues.Buffer32A[11] = (byte)apsc.SelectedIndex;
        }

        void cmbPaksh2_SelectionChanged(object b, SelectionChangedEventArgs e) {
            if (isResultShown) return;
            if (SetMode == 14) MuhurtaValues.Buffer27[11] = (byte)apsd.SelectedIndex;
            else MuhurtaValues.Buffer32A[12] = (byte)apsd.SelectedIndex;
        }

        void cmbTithi2_SelectionChanged(object b, SelectionChangedEventArgs e) {
            if (isResultShown) return;
            if (SetMode == 14) MuhurtaValues.Buffer27[12] = (byte)(apse.SelectedIndex + 1);
            else MuhurtaValues.Buffer32A[13] = (byte)(apse.SelectedIndex + 1);
        }

        void cmbMah3_SelectionChanged(object b, SelectionChangedEventArgs e) {
            if (isResultShown) return;
            if (SetMode == 14) MuhurtaValues.Buffer27[14] = (byte)apsh.SelectedIndex;
            else MuhurtaValues.Buffer32A[15] = (byte)apsh.SelectedIndex;
        }

        void cmbPaksh3_SelectionChanged(object b, SelectionChangedEventArgs e) {
            if (isResultShown) return;
            if (SetMode == 14) MuhurtaValues.Buffer27[15] = (byte)apsi.SelectedIndex;
            else MuhurtaValues.Buffer32A[16] = (byte)apsi.SelectedIndex;
        }

        void cmbTithi3_SelectionChanged(object b, SelectionChangedEventArgs e) {
            if (isResultShown) return;
            if (SetMode == 14) MuhurtaValues.Buffer27[16] = (byte)(ComboBox13.SelectedIndex + 1);
            else MuhurtaValues.Buffer32A[17] = (byte)(ComboBox13.SelectedIndex + 1);
        }

        void cmbMah4_SelectionChanged(object b, SelectionChangedEventArgs e) {
            if (isResultShown) return;
            if (SetMode == 14) MuhurtaValues.Buffer27[18] = (byte)(apsm.SelectedIndex);
            else MuhurtaValues.Buffer32A[19] = (byte)(apsm.SelectedIndex);
        }

        void cmbPaksh4_SelectionChanged(object b, SelectionChangedEventArgs e) {
            if (isResultShown) return;
            if (SetMode == 14) MuhurtaValues.Buffer27[19] = (byte)apsn.SelectedIndex;
            else MuhurtaValues.Buffer32A[20] = (byte)apsn.SelectedIndex;
        }

        void cmbTithi4_SelectionChanged(object b, SelectionChangedEventArgs e) {
            if (isResultShown) return;
            if (SetMode == 14) MuhurtaValues.Buffer27[20] = (byte)(apso.SelectedIndex + 1);
            else MuhurtaValues.Buffer32A[21] = (byte)(apso.SelectedIndex + 1);
        }

        void cmbMah5_SelectionChanged(object b, SelectionChangedEventArgs e) {
            if (isResultShown) return;
            if (SetMode == 14) MuhurtaValues.Buffer27[22] = (byte)(apsr.SelectedIndex);
            else MuhurtaValues.Buffer32A[23] = (byte)(apsr.SelectedIndex);
        }

        void cmbPaksh5_SelectionChanged(object b, SelectionChangedEventArgs e) {
            if (isResultShown) return;
            if (SetMode == 14) MuhurtaValues.Buffer27[23] = (byte)apss.SelectedIndex;
            else MuhurtaValues.Buffer32A[24] = (byte)apss.SelectedIndex;
        }

        void cmbTithi5_SelectionChanged(object b, SelectionChangedEventArgs e) {
            if (isResultShown) return;
            if (SetMode == 14) MuhurtaValues.Buffer27[24] = (byte)(apst.SelectedIndex + 1);
            else MuhurtaValues.Buffer32A[25] = (byte)(apst.SelectedIndex + 1);
        }

        /// <summary>
        /// Row 6 month, paksha and tithi go only to Buffer32A[27], [28] and [29], whatever SetMode
        /// is.
        /// </summary>
        void cmbMah6_SelectionChanged(object b, SelectionChangedEventArgs e) {
            if (isResultShown) return;
            MuhurtaValues.Buffer32A[27] = (byte)apsw.SelectedIndex;
        }

        void cmbPaksh6_SelectionChanged(object b, SelectionChangedEventArgs e) {
            if (isResultShown) return;
            MuhurtaValues.Buffer32A[28] = (byte)AspectCombo02.SelectedIndex;
        }

        void cmbTithi6_SelectionChanged(object b, SelectionChangedEventArgs e) {
            if (isResultShown) return;
            MuhurtaValues.Buffer32A[29] = (byte)(apsy.SelectedIndex + 1);
        }

        /// <summary>
        /// Selecting the Chaitradi calendar records 0 in the calendar slot, Buffer27[25] or
        /// Buffer32A[30], then moves month combos forward by one.
        /// </summary>
        void rdUserChaitradi_Checked(object b, RoutedEventArgs e) {
            // Skipped while IsUpdating is set, so neither the calendar slot nor any month combo
            // changes.
            if (IsUpdating) return;
            if (SetMode == 14) MuhurtaValues.Buffer27[25] = 0;
            else MuhurtaValues.Buffer32A[30] = 0;
            // A row's month shifts only when its paksha combo is on its second entry (index 1);
            // rows on any other paksha keep their month.
            int by = 0;
            if (apry.SelectedIndex == 1) {
                by = aprx.SelectedIndex + 1;
                // Wraps past the twelfth month: index 11 gives 12, which becomes 0.
                if (by > 11) by = 0;
                // Only the combo's SelectedIndex is set here; the month buffer slot is not written
                // directly by this method, so it follows only through that combo's
                // SelectionChanged handler, which does nothing while isResultShown is set.
                aprx.SelectedIndex = by;
            }
            if (apsd.SelectedIndex == 1) {
                by = apsc.SelectedIndex + 1;
                if (by > 11) by = 0;
                apsc.SelectedIndex = by;
            }
            if (apsi.SelectedIndex == 1) {
                by = apsh.SelectedIndex + 1;
                if (by > 11) by = 0;
                apsh.SelectedIndex = by;
            }
            if (apsn.SelectedIndex == 1) {
                by = apsm.SelectedIndex + 1;
                if (by > 11) by = 0;
                apsm.SelectedIndex = by;
            }
            if (apss.SelectedIndex == 1) {
                by = apsr.SelectedIndex + 1;
                if (by > 11) by = 0;
                apsr.SelectedIndex = by;
            }
            // The sixth row is rotated only while apsu is visible, and its paksha is read from
            // AspectCombo02 rather than a control in the aps sequence.
            if (apsu.Visibility == Visibility.Visible && AspectCombo02.SelectedIndex == 1) {
                by = apsw.SelectedIndex + 1;
                if (by > 11) by = 0;
                apsw.SelectedIndex = by;
            }
        }

        /// <summary>
        /// Selecting the Kartikadi calendar records 1 in the same calendar slot and applies the
        /// reverse shift, moving each affected month combo back by one.
        /// </summary>
        void rdUserKartikadi_Checked(object b, RoutedEventArgs e) {
            if (IsUpdating) return;
            if (SetMode == 14) MuhurtaValues.Buffer27[25] = 1;
            else MuhurtaValues.Buffer32A[30] = 1;
            int by = 0;
            if (apry.SelectedIndex == 1) {
                by = aprx.SelectedIndex - 1;
                // Wraps below the first month: index 0 gives -1, which becomes 11, so switching
                // Chaitradi then Kartikadi returns a row to its starting month when its paksha is
                // on index 1 both times.
                if (by < 0) by = 11;
                aprx.SelectedIndex = by;
            }
            if (apsd.SelectedIndex == 1) {
                by = apsc.SelectedIndex - 1;
                if (by < 0) by = 11;
                apsc.SelectedIndex = by;
            }
            if (apsi.SelectedIndex == 1) {
                by = apsh.SelectedIndex - 1;
                if (by < 0) by = 11;
                apsh.SelectedIndex = by;
            }
            if (apsn.SelectedIndex == 1) {
                by = apsm.SelectedIndex - 1;
                if (by < 0) by = 11;
                apsm.SelectedIndex = by;
            }
            if (apss.SelectedIndex == 1) {
                by = apsr.SelectedIndex - 1;
                if (by < 0) by = 11;
                apsr.SelectedIndex = by;
            }
            // The same visibility and AspectCombo02 conditions as in the Chaitradi handler gate
            // the sixth row here.
            if (apsu.Visibility == Visibility.Visible && AspectCombo02.SelectedIndex == 1) {
                by = apsw.SelectedIndex - 1;
                if (by < 0) by = 11;
                apsw.SelectedIndex = by;
            }
        }
    }
}

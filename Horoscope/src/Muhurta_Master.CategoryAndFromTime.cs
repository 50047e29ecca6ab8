/*
 * Handles three kinds of input on the muhurta settings control. A checkbox click writes that box's
 * selected state into one MuhurtaValues buffer chosen by SetMode. A category change reloads the
 * muhurta combo and the stored settings for that category. A from-time change records the time and
 * keeps the to-time from falling before it. All three work on the shared MuhurtaValues object,
 * which the category handler replaces, so later tick and time edits land in the newly loaded
 * settings.
 */
using System;
using System.Data.SQLite;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace Horoscope
{
	public partial class Muhurta_Master : UserControl
    {
        void chk_MouseLeftButtonDown(Object b, MouseButtonEventArgs e)
        {
            // The box number is whatever follows the first three characters of its name, made
            // zero-based: a name ending in 12 gives index 11. The same index reads the state back
            // from CheckBoxes.
            Byte index = Convert.ToByte(Convert.ToByte((b as ColorCheckBox).Name.Substring(3)) - 1);
            // SetMode picks the target buffer; index / 5 and index % 5 split the index into a row
            // of five and a position within that row.
            switch (SetMode)
            {
                case 0:
                    MuhurtaValues.Buffer28A[index] = CheckBoxes[index].IfSelected();
                    break;
                case 1:
                    MuhurtaValues.Buffer31[index] = CheckBoxes[index].IfSelected();
                    break;
                case 2:
                    // Position 0 of each row fills the first slots by row and other positions go
                    // six slots later: index 10 writes slot 2, index 11 writes slot 8.
                    if (index % 5 == 0)
                        MuhurtaValues.Buffer12[index / 5] = CheckBoxes[index].IfSelected();

                    else
                        MuhurtaValues.Buffer12[index / 5 + 6] = CheckBoxes[index].IfSelected();
                    break;
                case 3:
                    MuhurtaValues.Buffer28B[index] = CheckBoxes[index].IfSelected();
                    break;
                case 4:
                    // Rows count from 1 here: index 5 writes slot 0, and index 6 writes slot 1 + 3
                    // = 4.
                    if (index % 5 == 0)
                        MuhurtaValues.Buffer8B[Convert.ToInt32(index / 5) - 1] = CheckBoxes[index].IfSelected();
                    else
                        MuhurtaValues.Buffer8B[Convert.ToInt32(index / 5) + 3] = CheckBoxes[index].IfSelected();
                    break;
                case 5:
                    // From row 1 on, positions 0, 2 and 4 of a row map to three consecutive slots:
                    // index 5, 7 and 9 give 0, 1 and 2, and index 10 gives 3. Odd positions round
                    // down onto the slot before them.
                    MuhurtaValues.Buffer13E[(Convert.ToInt32(index / 5 - 1) * 3) + (index % 5 / 2)] = CheckBoxes[index].IfSelected();
                    break;
                case 27:
                    MuhurtaValues.Buffer13F[(Convert.ToInt32(index / 5 - 1) * 3) + (index % 5 / 2)] = CheckBoxes[index].IfSelected();
                    break;
                case 6:
                    MuhurtaValues.Buffer13C[(Convert.ToInt32(index / 5 - 1) * 3) + (index % 5 / 2)] = CheckBoxes[index].IfSelected();
                    break;
                case 7:
                    if (index % 5 == 0)
                        MuhurtaValues.Buffer11B[Convert.ToInt32(index / 5)] = CheckBoxes[index].IfSelected();
                    else
                        MuhurtaValues.Buffer11B[Convert.ToInt32(index / 5) + 5] = CheckBoxes[index].IfSelected();
                    break;
                case 8:
                    MuhurtaValues.Buffer14[(Convert.ToInt32(index / 5 - 1) * 3) + (index % 5 / 2)] = CheckBoxes[index].IfSelected();
                    break;
                case 9:
                    MuhurtaValues.Buffer14B[(Convert.ToInt32(index / 5 - 1) * 3) + (index % 5 / 2)] = CheckBoxes[index].IfSelected();
                    break;
                case 10:
                    MuhurtaValues.Buffer5B[index / 5] = CheckBoxes[index].IfSelected();
                    break;
                case 28:
                    MuhurtaValues.Buffer5C[index / 5] = CheckBoxes[index].IfSelected();
                    break;
                case 11:
                    MuhurtaValues.Buffer7B[index / 5] = CheckBoxes[index].IfSelected();
                    break;
                case 13:
                    MuhurtaValues.Buffer7[index / 5] = CheckBoxes[index].IfSelected();
                    break;
                case 15:
                    if (index % 5 == 0)
                        MuhurtaValues.Buffer10[Convert.ToInt32(index / 5)] = CheckBoxes[index].IfSelected();
                    else
                        MuhurtaValues.Buffer10[Convert.ToInt32(index / 5) + 5] = CheckBoxes[index].IfSelected();
                    break;
                case 17:
                    MuhurtaValues.Buffer13B[(Convert.ToInt32(index / 5 - 1) * 3) + (index % 5 / 2)] = CheckBoxes[index].IfSelected();
                    break;
                case 18:
                    MuhurtaValues.Buffer13A[(Convert.ToInt32(index / 5 - 1) * 3) + (index % 5 / 2)] = CheckBoxes[index].IfSelected();
                    break;
                case 19:
                    MuhurtaValues.Buffer13D[(Convert.ToInt32(index / 5 - 1) * 3) + (index % 5 / 2)] = CheckBoxes[index].IfSelected();
                    break;
                case 20:
                    // Three slot groups: position 0 gives row - 1, position 2 gives row + 3, and
                    // any other position gives row + 6, so index 5 writes 0, index 7 writes 4 and
                    // index 9 writes 7.
                    if (index % 5 == 0)
                        MuhurtaValues.Buffer11[Convert.ToInt32(index / 5) - 1] = CheckBoxes[index].IfSelected();
                    else if (index % 5 == 2)
                        MuhurtaValues.Buffer11[Convert.ToInt32(index / 5) + 3] = CheckBoxes[index].IfSelected();
                    else
                        MuhurtaValues.Buffer11[Convert.ToInt32(index / 5) + 6] = CheckBoxes[index].IfSelected();
                    break;
                case 21:
                    if (index % 5 == 0)
                        MuhurtaValues.Buffer8[Convert.ToInt32(index / 5) - 1] = CheckBoxes[index].IfSelected();
                    else
                        MuhurtaValues.Buffer8[Convert.ToInt32(index / 5) + 3] = CheckBoxes[index].IfSelected();
                    break;
                case 22:
                    // The formula reduces to index minus its row number: index 12 is row 2, so 10
                    // + (2 - 2) writes slot 10.
                    MuhurtaValues.Buffer21[Convert.ToInt32(Convert.ToInt32(Math.Floor(index / 5.0) * 5) + (index % 5 - Math.Floor(index / 5.0)))] = CheckBoxes[index].IfSelected();
                    break;
                // These modes, and any mode not listed, change no buffer on a click.
                case 12:
                case 14:
                case 16:
                case 23:
                case 25:
                case 26:
                    break;
                case 24:
                    MuhurtaValues.Buffer27B[index] = CheckBoxes[index].IfSelected();
                    break;
            };
        }

		private void cmbCategory_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// While IsComboLoading is set, the handler does nothing and leaves the category,
			// combos and settings as they are.
			if (IsComboLoading)
				return;

			isSyncing = true;

			categoryIndex = Convert.ToInt32(cmbCategory.SelectedValue);

			// The muhurta combo is refilled for the new category before its first entry is
			// selected and the settings are loaded.
			FillMuhurtaCombo((Byte)categoryIndex);
			ComboBox2.SelectedIndex = 0;

			// Loads the stored settings for the chosen category, replacing the object that
			// checkbox clicks write into.
			MuhurtaValues = GetSettings((Byte)categoryIndex, 1);
			MuhurtaValues.Clone(out MV);

			// MV is rebuilt through a string round trip, so it does not share buffers with
			// MuhurtaValues and later ticks leave the stored selection unchanged.
			MV = StringtoMV(MVtoString(MuhurtaValues));

			ComboBox3.SelectedIndex = 0;

			// Cleared only after every reset above, so isSyncing stays true for the whole update.
			isSyncing = false;
		}

        private void cmbFromTime_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!ignoreTimeChanges)
            {
                // The from-time text is stored before the range check, so it is kept even when the
                // to-time needs no change.
                MuhurtaValues.ShortRate = cmbFromTime.SelectedItem.ToString();
                // When the to-time would be earlier, it is moved up to the from-time and its text
                // is stored too, so this handler never leaves a backward range.
                if (cmbToTime.SelectedIndex < cmbFromTime.SelectedIndex)
                {
                    cmbToTime.SelectedIndex = cmbFromTime.SelectedIndex;
                    MuhurtaValues.ShortSuffix = cmbToTime.SelectedItem.ToString();
                }
            }
        }
	}
}

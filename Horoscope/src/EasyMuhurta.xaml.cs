/*
 * Part of the Muhurta_Master user control; it lays out a grid of colour check boxes and records
 * the user's choices in a shared FieldBuffers object. SetProperty takes a label list, a byte
 * buffer and a count, shows that many boxes at slots chosen by the count, and reads the buffer
 * entry just past the per-box values as a group setting for font size, weights and the apply
 * button's colour. StringtoMV turns a row of stored text fields into a FieldBuffers object of byte
 * arrays. The click and check handlers write single choices back into arrays of MuhurtaValues, so
 * those arrays must already be long enough. The help button swaps the content grid for an XPS
 * viewer, and the close button swaps it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;
using System.Windows.Controls.Primitives;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Muhurta_Master.xaml
    /// </summary>
    public partial class Muhurta_Master : UserControl
    {
        /// <summary>
        /// Shows r labelled boxes in a 30-slot grid read as rows of five (slot = row * 5 + column),
        /// with the placement chosen by r. Each shown box gets s[i] as text and val[i] as weight,
        /// unless val[r] is 4, in which case every shown box gets weight 4. val[r] also sets the
        /// font size of all 30 boxes and the button colour, and o sets their font weight, so val
        /// needs at least r + 1 entries.
        /// </summary>
        private void SetProperty(ref List<ColorCheckBox> LstBools, byte[] val, ref Button btnlbl, string[] s, byte r, byte o)
        {
            #region New
                byte x1 = 5;
                byte j = 0;
                // Resets all 30 boxes through the CheckBoxes field before any are shown, so a slot
                // that the branch below does not place stays hidden; the callers in this file pass
                // CheckBoxes itself as LstBools.
                for (byte i = 0; i < 30; i++)
                {
                    CheckBoxes[i].Visibility = Visibility.Collapsed;
                    CheckBoxes[i].SettingFontSize(val[r]);
                    CheckBoxes[i].SettingFontWeight(o);
                }
                if (r < 7)
                {
                    // Up to six items go down column 0: slots 0, 5, 10 and so on.
                    for (byte i = 0; i < r; i++)
                    {
                        LstBools[i * x1].Visibility = Visibility.Visible;
                        LstBools[i * x1].Text = s[i];
                        if (val[r] == 4) LstBools[i * x1].SettingWeight(4);
                        else LstBools[i * x1].SettingWeight(val[i]);
                    }
                }
                else if (r == 7)
                {
                    // Seven items: four in column 0 of rows 1 to 4 (slots 5, 10, 15, 20), then the
                    // last three in column 3 of rows 1 to 3; for i = 4 the slot is 25 - 20 + 3 =
                    // 8, then 13 and 18.
                    for (byte i = 0; i < 4; i++)
                    {
                        LstBools[(i + 1) * x1].Visibility = Visibility.Visible;
                        LstBools[(i + 1) * x1].Text = s[i];
                        if (val[r] == 4) LstBools[(i + 1) * x1].SettingWeight(4);
                        else LstBools[(i + 1) * x1].SettingWeight(val[i]);
                    }
                    for (byte i = 4; i < r; i++)
                    {
                        LstBools[(i + 1) * x1 - (4 * x1)+ 3].Visibility = Visibility.Visible;
                        LstBools[(i + 1) * x1 - (4 * x1)+ 3].Text = s[i];
                        if (val[r] == 4) LstBools[(i + 1) * x1 - (4 * x1) +3].SettingWeight(4);
                        else LstBools[(i + 1) * x1 - (4 * x1) +3].SettingWeight(val[i]);
                    }
                }
                else if (r == 9)
                {
                    // Nine items: five down column 0 (slots 0 to 20), then four down column 3,
                    // where i = 5 gives 25 - 25 + 3 = 3, followed by 8, 13 and 18.
                    for (byte i = 0; i < 5; i++)
                    {
                        LstBools[i * x1].Visibility = Visibility.Visible;
                        LstBools[i * x1].Text = s[i];
                        if (val[r] == 4) LstBools[i * x1].SettingWeight(4);
                        else LstBools[i * x1].SettingWeight(val[i]);
                    }
                    for (byte i = 5; i < r; i++)
                    {
                        LstBools[i * x1 - (5 * x1) + 3].Visibility = Visibility.Visible;
                        LstBools[i * x1 - (5 * x1) + 3].Text = s[i];
                        if (val[r] == 4) LstBools[i * x1 - (5 * x1) + 3].SettingWeight(4);
                        else LstBools[i * x1 - (5 * x1) + 3].SettingWeight(val[i]);
                    }
                }
                else if (r == 10)
                {
                    // Ten items in three columns: four in column 0 (slots 5 to 20), three in
                    // column 2 (i = 4 gives 25 - 20 + 2 = 7, then 12 and 17) and three in column 4
                    // (i = 7 gives 40 - 30 - 1 = 9, then 14 and 19).
                    for (byte i = 0; i < 4; i++)
                    {
                        LstBools[(i + 1) * x1].Visibility = Visibility.Visible;
                        LstBools[(i + 1) * x1].Text = s[i];
                        if (val[r] == 4) LstBools[(i + 1) * x1].SettingWeight(4);
                        else LstBools[(i + 1) * x1].SettingWeight(val[i]);
                    }
                    for (byte i = 4; i < 7; i++)
                    {
                        LstBools[(i + 1) * x1 - (4 * x1) + 2].Visibility = Visibility.Visible;
                        LstBools[(i + 1) * x1 - (4 * x1) + 2].Text = s[i];
                        if (val[r] == 4) LstBools[(i + 1) * x1 - (4 * x1) + 2].SettingWeight(4);
                        else LstBools[(i + 1) * x1 - (4 * x1) + 2].SettingWeight(val[i]);
                    }
                    for (byte i = 7; i < r; i++)
                    {
                        LstBools[(i + 1) * x1 - (6 * x1) - 1].Visibility = Visibility.Visible;
                        LstBools[(i + 1) * x1 - (6 * x1) - 1].Text = s[i];
                        if (val[r] == 4) LstBools[(i + 1) * x1 - (6 * x1) - 1].SettingWeight(4);
                        else LstBools[(i + 1) * x1 - (6 * x1) - 1].SettingWeight(val[i]);
                    }
                }
                else if (r == 11)
                {
                    // Eleven items: six down column 0 (slots 0 to 25), then five in column 3,
                    // where i = 6 gives 30 - 25 - 2 = 3, then 8, 13, 18 and 23.
                    for (byte i = 0; i < 6; i++)
                    {
                        LstBools[i * x1].Visibility = Visibility.Visible;
                        LstBools[i * x1].Text = s[i];
                        if (val[r] == 4) LstBools[i * x1].SettingWeight(4);
                        else LstBools[i * x1].SettingWeight(val[i]);
                    }
                    for (byte i = 6; i < r; i++)
                    {
                        LstBools[i * x1 - (5 * x1) - 2].Visibility = Visibility.Visible;
                        LstBools[i * x1 - (5 * x1) - 2].Text = s[i];
                        if (val[r] == 4) LstBools[i * x1 - (5 * x1) - 2].SettingWeight(4);
                        else LstBools[i * x1 - (5 * x1) - 2].SettingWeight(val[i]);
                    }
                }
                else if (r == 12)
                {
                    // Twelve items fill columns 0, 2 and 4 of rows 1 to 4 at slot 5 * i + 2 * k,
                    // left to right and then down; j walks s and val in that order, so s[3] lands
                    // on slot 10.
                    j = 0;
                    for (byte i = 1; i <= 4; i++)
                    {
                        for (byte k = 0; k < 3; k++)
                        {
                            LstBools[x1 * i + k * 2].Visibility = Visibility.Visible;
                            LstBools[x1 * i + k * 2].Text = s[j];
                            if (val[r] == 4) LstBools[x1 * i + k * 2].SettingWeight(4);
                            else LstBools[x1 * i + k * 2].SettingWeight(val[j]);
                            j++;
                        }
                    }
                }
                else if (r == 20)
                {
                    // Twenty items: the first sixteen fill columns 0 to 3 of rows 0 to 3 at slot 5
                    // * i + k (k % 4 equals k while k is at most 3), and j counts them from 0 to
                    // 15.
                    j = 0;
                    for (byte i = 0; i < 4; i++)
                    {
                        for (byte k = 0; k <= 3; k++)
                        {
                            LstBools[x1 * i + k % 4].Visibility = Visibility.Visible;
                            LstBools[x1 * i + k % 4].Text = s[j];
                            if (val[r] == 4) LstBools[x1 * i + k % 4].SettingWeight(4);
                            else LstBools[x1 * i + k % 4].SettingWeight(val[j]);
                            j++;
                        }
                    }
                    for (byte i = 16; i < r; i++)
                    {
                        // The last four items, i from 16 to 19, go to slot i + 4, so s[16] starts
                        // row 4 at slot 20 and s[19] ends at 23.
                        LstBools[i + 8 - 4].Visibility = Visibility.Visible;
                        LstBools[i + 8 - 4].Text = s[i];
                        if (val[r] == 4) LstBools[i + 8 - 4].SettingWeight(4);
                        else LstBools[i + 8 - 4].SettingWeight(val[i]);
                    }
                }
                else if (r == 26)
                {
                    // With r = 26 only the first 25 items are shown, in slots 0 to 24. The group
                    // flag is still read from val[26], so val[25] is never used here.
                    for (byte i = 0; i < r - 1; i++)
                    {
                        LstBools[i].Visibility = Visibility.Visible;
                        LstBools[i].Text = s[i];
                        if (val[r] == 4) LstBools[i].SettingWeight(4);
                        else LstBools[i].SettingWeight(val[i]);
                    }
                }
                else
                {
                    // Any other r shows the first r items in slots 0 to r - 1, which fits the grid
                    // only while r is at most 30.
                    for (byte i = 0; i < r; i++)
                    {
                        LstBools[i].Visibility = Visibility.Visible;
                        LstBools[i].Text = s[i];
                        if (val[r] == 4) LstBools[i].SettingWeight(4);
                        else LstBools[i].SettingWeight(val[i]);
                    }
                }
                // The colour comes from ColorMaster on the same group value, so it follows val[r]
                // whether or not the per-box weights were overridden.
                btnlbl.Foreground = ColorMaster(val[r]);
            #endregion
        }
        /// <summary>
        /// Builds a FieldBuffers from the stored text fields, by position. At least 32 fields are required.
        /// If there are more than 32, fields 32 to 36 must all be present. Any comma list item that
        /// is not a whole number from 0 to 255, including an empty item, makes Convert.ToByte
        /// throw, so one bad field fails the whole load.
        /// </summary>
        private FieldBuffers StringtoMV(string[] MuStr)
        {
            #region New
            FieldBuffers muhurtaValues = new FieldBuffers();
                // Initialize runs before any field is set from the text, so the five late buffers
                // keep whatever it gave them when the row has only 32 fields.
                muhurtaValues.Initialize();
                // Fields 0, 2 and 6 are single numbers read with Convert.ToByte; fields 1, 3, 4, 5
                // and 31 are copied as plain text.
                muhurtaValues.Flag = Convert.ToByte(MuStr[00]);
                muhurtaValues.Label1 = MuStr[01];
                muhurtaValues.Status = Convert.ToByte(MuStr[02]);
                muhurtaValues.Label3 = MuStr[03];
                muhurtaValues.ShortRate = MuStr[04];
                muhurtaValues.ShortSuffix = MuStr[05];
                muhurtaValues.Mode = Convert.ToByte(MuStr[06]);
                // Each list field is split on commas and every item is converted, so the text
                // "1,0,4" yields the three-byte array {1, 0, 4}; the array holds as many bytes as
                // the text had items.
                string[] temp = MuStr[07].ToString().Split(',');
                muhurtaValues.Buffer28A = temp.Select(s => Convert.ToByte(s)).ToArray();
                temp = MuStr[08].ToString().Split(',');
                muhurtaValues.Buffer31 = temp.Select(s => Convert.ToByte(s)).ToArray();
                temp = MuStr[09].ToString().Split(',');
                muhurtaValues.Buffer12 = temp.Select(s => Convert.ToByte(s)).ToArray();
                temp = MuStr[10].ToString().Split(',');
                muhurtaValues.Buffer28B = temp.Select(s => Convert.ToByte(s)).ToArray();
                temp = MuStr[11].ToString().Split(',');
                muhurtaValues.Buffer8B = temp.Select(s => Convert.ToByte(s)).ToArray();
                temp = MuStr[12].ToString().Split(',');
                muhurtaValues.Buffer13E = temp.Select(s => Convert.ToByte(s)).ToArray();
                temp = MuStr[13].ToString().Split(',');
                muhurtaValues.Buffer11B = temp.Select(s => Convert.ToByte(s)).ToArray();
                temp = MuStr[14].ToString().Split(',');
                muhurtaValues.Buffer14 = temp.Select(s => Convert.ToByte(s)).ToArray();
                temp = MuStr[15].ToString().Split(',');
                muhurtaValues.Buffer14B = temp.Select(s => Convert.ToByte(s)).ToArray();
                temp = MuStr[16].ToString().Split(',');
                muhurtaValues.Buffer5B = temp.Select(s => Convert.ToByte(s)).ToArray();
                temp = MuStr[17].ToString().Split(',');
                muhurtaValues.Buffer7B = temp.Select(s => Convert.ToByte(s)).ToArray();
                temp = MuStr[18].ToString().Split(',');
                muhurtaValues.Buffer5A = temp.Select(s => Convert.ToByte(s)).ToArray();
                temp = MuStr[19].ToString().Split(',');
                muhurtaValues.Buffer7 = temp.Select(s => Convert.ToByte(s)).ToArray();
                temp = MuStr[20].ToString().Split(',');
                muhurtaValues.Buffer27 = temp.Select(s => Convert.ToByte(s)).ToArray();
                temp = MuStr[21].ToString().Split(',');
                muhurtaValues.Buffer10 = temp.Select(s => Convert.ToByte(s)).ToArray();
                temp = MuStr[22].ToString().Split(',');
                muhurtaValues.Buffer32A = temp.Select(s => Convert.ToByte(s)).ToArray();
                temp = MuStr[23].ToString().Split(',');
                muhurtaValues.Buffer13B = temp.Select(s => Convert.ToByte(s)).ToArray();
                temp = MuStr[24].ToString().Split(',');
                muhurtaValues.Buffer13A = temp.Select(s => Convert.ToByte(s)).ToArray();
                temp = MuStr[25].ToString().Split(',');
                muhurtaValues.Buffer13D = temp.Select(s => Convert.ToByte(s)).ToArray();
                temp = MuStr[26].ToString().Split(',');
                muhurtaValues.Buffer11 = temp.Select(s => Convert.ToByte(s)).ToArray();
                temp = MuStr[27].ToString().Split(',');
                muhurtaValues.Buffer8 = temp.Select(s => Convert.ToByte(s)).ToArray();
                temp = MuStr[28].ToString().Split(',');
                muhurtaValues.Buffer2B = temp.Select(s => Convert.ToByte(s)).ToArray();
                temp = MuStr[29].ToString().Split(',');
                muhurtaValues.Buffer2 = temp.Select(s => Convert.ToByte(s)).ToArray();
                temp = MuStr[30].ToString().Split(',');
                muhurtaValues.Buffer13C = temp.Select(s => Convert.ToByte(s)).ToArray();
                // Field 31 is text again, placed after the list fields 7 to 30.
                muhurtaValues.Label2 = MuStr[31];
                // The five later buffers are loaded only in this branch, among them Buffer5D and
                // Buffer27B, which the handlers below index into.
                if (MuStr.Length > 32)
                {
                    temp = MuStr[32].ToString().Split(',');
                    muhurtaValues.Buffer21 = temp.Select(s => Convert.ToByte(s)).ToArray();
                    temp = MuStr[33].ToString().Split(',');
                    muhurtaValues.Buffer5D = temp.Select(s => Convert.ToByte(s)).ToArray();
                    temp = MuStr[34].ToString().Split(',');
                    muhurtaValues.Buffer27B = temp.Select(s => Convert.ToByte(s)).ToArray();
                    temp = MuStr[35].ToString().Split(',');
                    muhurtaValues.Buffer13F = temp.Select(s => Convert.ToByte(s)).ToArray();
                    temp = MuStr[36].ToString().Split(',');
                    muhurtaValues.Buffer5C = temp.Select(s => Convert.ToByte(s)).ToArray();
                }
                return muhurtaValues;
            #endregion
        }
        private void chk32_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            #region NEW
                // Slot 0 of Buffer5D in the shared MuhurtaValues mirrors ColorCheck1's selection;
                // slots 1 and 2 take the radio choices below and slot 3 the apqu selection, so
                // these handlers need Buffer5D to have at least four entries.
                MuhurtaValues.Buffer5D[0] = ColorCheck1.IfSelected();
            #endregion
        }
        private void chk31_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            #region NEW
                MuhurtaValues.Buffer5D[3] = apqu.IfSelected();
            #endregion
        }
        private void rbFullEcp1_Checked(object sender, RoutedEventArgs e)
        {
            // The four rbFullEcp buttons store 1 to 4 in Buffer5D[1], so the value is the number
            // of the last button checked, counted from 1, not a zero-based index.
            MuhurtaValues.Buffer5D[1] = 1;
        }
        private void rbFullEcp2_Checked(object sender, RoutedEventArgs e)
        {
            MuhurtaValues.Buffer5D[1] = 2;
        }
        private void rbFullEcp3_Checked(object sender, RoutedEventArgs e)
        {
            MuhurtaValues.Buffer5D[1] = 3;
        }
        private void rbFullEcp4_Checked(object sender, RoutedEventArgs e)
        {
            MuhurtaValues.Buffer5D[1] = 4;
        }
        private void rbPartEcp1_Checked(object sender, RoutedEventArgs e)
        {
            // The rbPartEcp buttons do the same in Buffer5D[2], which keeps the full and partial
            // choices in separate slots.
            MuhurtaValues.Buffer5D[2] = 1;
        }
        private void rbPartEcp2_Checked(object sender, RoutedEventArgs e)
        {
            MuhurtaValues.Buffer5D[2] = 2;
        }
        private void rbPartEcp3_Checked(object sender, RoutedEventArgs e)
        {
            MuhurtaValues.Buffer5D[2] = 3;
        }
        private void rbPartEcp4_Checked(object sender, RoutedEventArgs e)
        {
            MuhurtaValues.Buffer5D[2] = 4;
        }
        private void rdChaitradi_Checked(object sender, RoutedEventArgs e)
        {
            // Returns without re-laying out the grid while IsUpdating is set.
            if (IsUpdating) return;
            // r = 26 selects the 25-box branch of SetProperty, with Buffer27B as values and font
            // weight 2, so Buffer27B needs at least 27 entries, entry 26 being the group flag.
            // Only the label set differs from rdKartikadi: LabelSets[25] here, LabelSets[26]
            // there.
            SetProperty(ref CheckBoxes, MuhurtaValues.Buffer27B, ref ApplyButton, LabelSets[25], 26, 2);
        }
        private void rdKartikadi_Checked(object sender, RoutedEventArgs e)
        {
            if (IsUpdating) return;
            // Same layout, values and weights as rdChaitradi; switching between the two buttons
            // changes only the box labels.
            SetProperty(ref CheckBoxes, MuhurtaValues.Buffer27B, ref ApplyButton, LabelSets[26], 26, 2);
        }

        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            #region New
            // The help file is looked up under Help\Manuals in the install folder.
            string FPath = Path.Combine(GlobalState.InstallFolder, "Help", "Manuals");
                // The XPS file is opened for reading only, and its fixed document sequence is
                // handed to apto for display.
                apto.Document = new XpsDocument(Path.Combine(FPath, "MuhuratHelp.xps"), FileAccess.Read).GetFixedDocumentSequence();
                // aptp and aptn are shown and ContentGrid is collapsed, so the help view takes the
                // place of the form instead of sitting over it.
                aptp.Visibility = Visibility.Visible;
                aptn.Visibility = Visibility.Visible;
                ContentGrid.Visibility = Visibility.Collapsed;
            #endregion
        }
        private void btnPrnScrClose_Click(object sender, RoutedEventArgs e)
        {
            #region New
            // Undoes the visibility changes made by btnHelp_Click; apto keeps the loaded document.
            aptp.Visibility = Visibility.Collapsed;
                aptn.Visibility = Visibility.Collapsed;
                ContentGrid.Visibility = Visibility.Visible;
            #endregion
        }
        private void chk33_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            #region New         
            // When SetMode is 14 these check boxes write into Buffer27 instead of Buffer32A, so
            // the same five boxes feed different buffers depending on the mode at click time.
            if (SetMode == 14)
            {
                    MuhurtaValues.Buffer27[0] = aprp.IfSelected();
            }
            else MuhurtaValues.Buffer32A[0] = aprp.IfSelected();

                #endregion
        }
        private void chk34_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            #region New
            if (SetMode == 14)
            {
                    // Same routing as chk33, at index 1 of whichever buffer SetMode selects.
                    MuhurtaValues.Buffer27[1] = ColorCheck6.IfSelected();
            }
            else MuhurtaValues.Buffer32A[1] = ColorCheck6.IfSelected();

                #endregion
        }
        private void chk35_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            #region New
            if (SetMode == 14)
            {
                    // Index 2 of Buffer27 or Buffer32A, chosen by SetMode as above.
                    MuhurtaValues.Buffer27[2] = aprr.IfSelected();
            }
            else MuhurtaValues.Buffer32A[2] = aprr.IfSelected();
                #endregion
        }
        private void chk36_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            #region New
            if (SetMode == 14)
            {
                    // Index 3 of the buffer that SetMode selects.
                    MuhurtaValues.Buffer27[3] = aprs.IfSelected();
            }
            else MuhurtaValues.Buffer32A[3] = aprs.IfSelected();
                #endregion
        }
        private void chk37_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            #region New
            if (SetMode == 14)
            {
                    // Index 4, the last of the five mode-routed slots.
                    MuhurtaValues.Buffer27[4] = aprt.IfSelected();
            }
            else MuhurtaValues.Buffer32A[4] = aprt.IfSelected();
                #endregion
        }
        private void chk38_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            #region New
            // chk38 has no mode switch: its selection always goes to Buffer32A[5], so Buffer32A
            // needs at least six entries.
            MuhurtaValues.Buffer32A[5] = apru.IfSelected();
            #endregion
        }

    }
}
